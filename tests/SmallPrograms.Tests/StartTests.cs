using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using Start;
using Xunit;

namespace SmallPrograms.Tests
{
	public class StartTests : IClassFixture<DeviceFolders>
	{
		//________________________________________________________________________________
		/// <summary>
		/// The launcher lists the applications of Alternate\Start.ini on its boot medium (the
		/// folder above its own) with $PrimaryDevice$ put in, and Run starts the one selected.
		/// </summary>
		[Fact]
		public void ApplicationsOfStartIniAreListedAndRun()
		{
			string medium = Path.GetDirectoryName(Path.GetDirectoryName(typeof(FormApplicationSelector).Assembly.Location));
			string ran = Path.Combine(medium, "ran.txt");
			Directory.CreateDirectory(Path.Combine(medium, "Alternate"));
			File.WriteAllText(Path.Combine(medium, "Alternate/Start.ini"), "[Start]\nApplication1=/usr/bin/touch|$PrimaryDevice$/ran.txt@Touch\n");
			File.Delete(ran);
			using (new SavedPaths("/NAND Store/MCU/HostCalls.txt"))
			{
				FormApplicationSelector form = new FormApplicationSelector();
				form.Show();
				ListBox list = form.Controls.OfType<ListBox>().Single();
				Assert.Equal("Touch - /usr/bin/touch " + ran, list.Items.Cast<object>().Single().ToString());

				form.Controls.OfType<ColoredButton>().Single(button => button.Text == "Run").DoClick();
				form.Dispose();
				Stopwatch waited = Stopwatch.StartNew();
				while (!File.Exists(ran) && waited.ElapsedMilliseconds < 10000)
				{
					System.Threading.Thread.Sleep(100);
				}
				Assert.True(File.Exists(ran));
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Start_Iscus counts down, then starts the touch screen calibration (recorded by the
		/// OS_Access stand-in) and closes.
		/// </summary>
		[Fact]
		public void CountdownEndsInTouchCalibration()
		{
			using (new SavedPaths("/NAND Store/MCU/HostCalls.txt"))
			{
				File.Delete("/NAND Store/MCU/HostCalls.txt");
				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(MILEDEX.Start_Iscus.Form1).Assembly.Location + "\"");
				info.UseShellExecute = false;
				info.EnvironmentVariables["MONO_IOMAP"] = "all";
				using (Process startIscus = Process.Start(info))
				{
					Assert.True(startIscus.WaitForExit(30000));
				}
				Assert.Contains("StartToutchCalibration", File.ReadAllText("/NAND Store/MCU/HostCalls.txt"));
			}
		}
	}
}
