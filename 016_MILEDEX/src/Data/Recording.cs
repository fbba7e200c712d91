using System;

namespace MILEDEX.Data
{
	/// <summary>
	/// The measurements of one analyte at one catheter location within an admission (a row of
	/// the Recording table).
	/// </summary>
	public class Recording
	{
		public int IdentityDB;
		public int AdmissionCodeDB;
		public string AnalyteCode = "";
		public string CatheterLocation = "";
		public DateTime StartTime;
	}
}
