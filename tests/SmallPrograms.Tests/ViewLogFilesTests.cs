using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SmallPrograms.Tests
{
	public class ViewLogFilesTests : IClassFixture<DeviceFolders>
	{
		//________________________________________________________________________________
		/// <summary>
		/// ViewLogFiles opens on the air gap log of the internal store and adds its summary:
		/// the cycles it spans and the share of each air gap status.
		/// </summary>
		[Fact]
		public void AirGapLogIsShownWithItsSummary()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			using (new SavedPaths("/NAND Store/MCU/AirGapLog.txt"))
			{
				File.WriteAllText("/NAND Store/MCU/AirGapLog.txt",
					"260101 10:00\t100\tAirgap OK\n260101 11:00\t120\tDouble airgap\n260101 12:00\t149\tAirgap OK\n");
				ViewLogFiles.ViewLogFiles form = new ViewLogFiles.ViewLogFiles();
				string text = form.Controls["tbLogfile"].Text;
				form.Dispose();
				Thread.CurrentThread.CurrentCulture = culture;

				Assert.Contains("260101 11:00\t120\tDouble airgap", text);
				Assert.Contains("Time interval = 260101 10:00 - 260101 12:00", text);
				Assert.Contains("Cycles = 50\tAirgap OK=2 (66.7 %)\tDouble=1 (33.3 %)\tNo=0 (0.0 %)", text);
			}
		}
	}
}
