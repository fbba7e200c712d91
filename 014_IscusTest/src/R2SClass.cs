/*
 * A results table with seven string columns: a time label plus mean and maximum readings for
 * Black, VIS and UV. The constructor prefills 20 numbered rows with empty readings, followed by a
 * "Total" row and a "Noise" row, so the table always starts with 22 rows.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IscusTest {
	internal class R2SClass : DataTable
	{
		public R2SClass(string theName) : base(theName) {
			Columns.Add(new DataColumn(TableTime, Type.GetType("System.String")));
			Columns.Add(new DataColumn(BlackMean, Type.GetType("System.String")));
			Columns.Add(new DataColumn(VISMean, Type.GetType("System.String")));
			Columns.Add(new DataColumn(UVMean, Type.GetType("System.String")));
			Columns.Add(new DataColumn(BlackMax, Type.GetType("System.String")));
			Columns.Add(new DataColumn(VISMax, Type.GetType("System.String")));
			Columns.Add(new DataColumn(UVMax, Type.GetType("System.String")));

			// The rows are labelled 1 to 20, and each reading cell is set to an empty string
			// rather than left null.
			for (int i = 0; i < 20; i++) {
				DataRow dr = NewRow();
				dr[TableTime] = i + 1;
				dr[BlackMean] = "";
				dr[VISMean] = "";
				dr[UVMean] = "";
				dr[BlackMax] = "";
				dr[VISMax] = "";
				dr[UVMax] = "";
				Rows.Add(dr);
			}
			// Only the Time cell is set in the two summary rows, so their reading cells remain
			// DBNull.
			DataRow totalRow = NewRow();
			totalRow[TableTime] = "Total";
			Rows.Add(totalRow);

			DataRow noiseRow = NewRow();
			noiseRow[TableTime] = "Noise";
			Rows.Add(noiseRow);

			
		}
		public static string BlackMean = "BlackMean";
		public static string VISMean = "VISMean";
		public static string UVMean = "UVMean";
		public static string BlackMax = "BlackMax";
		public static string VISMax = "VISMax";
		public static string UVMax = "UVMax";
		public static string TableTime = "Time";
	}
}
