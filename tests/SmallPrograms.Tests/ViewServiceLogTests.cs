/*
 * Runs the service log viewer on a three-line log. A separate serial peer process listens on COM2:
 * and writes whatever it receives to a temporary capture file. The test checks that two identical
 * lines are merged with a repeat count, and that command and error numbers are decoded. Pressing
 * Print must send the merged lines, without the decoded text, to the peer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using ViewServiceLog;
using Xunit;

namespace SmallPrograms.Tests
{
	public class ViewServiceLogTests : IClassFixture<DeviceFolders>
	{
		//________________________________________________________________________________
		/// <summary>
		/// The service log viewer merges repeated lines, decodes command and error, and Print sends
		/// the merged lines to the XE-50 on COM2: (the capturing serial peer here).
		/// </summary>
		[Fact]
		public void RepeatsAreMergedDecodedAndPrinted()
		{
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer"));
			string capture = Path.GetTempFileName();
			// The peer gets the port name and the capture file path as its arguments.
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(stubs, "serialpeer"), "COM2: " + capture);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = Environment.CurrentDirectory;
			using (new SavedPaths("/NAND Store/MCU/LogFile.txt"))
			using (Process peer = Process.Start(info))
			{
				try
				{
					// Reading one line blocks until the peer prints it, so the test does not go on
					// before the peer has written that line.
					peer.StandardOutput.ReadLine();
					File.WriteAllText("/NAND Store/MCU/LogFile.txt", "260101 10:00\t1\t4\n260101 10:00\t1\t4\n260101 10:05\t5\t10\n");
					FormViewServiceLog form = new FormViewServiceLog();
					form.Show();
					ListBox list = form.Controls.OfType<ListBox>().Single();
					Assert.Equal(new string[] { "260101 10:00 1 4 (2x) - GoToHomeX | Position sensor timeout. Possibly a FPGA error.",
						"260101 10:05 5 10 - MoveRelativeZ | Encoder timeout" }, list.Items.Cast<object>().Select(item => item.ToString()));

					form.Controls.OfType<ColoredButton>().Single(button => button.Text == "Print").DoClick();
					// The printer port is closed, and the test waits 300 ms, so the printed bytes
					// reach the capture file before the peer is killed.
					FormViewServiceLog.myPrinter.Close();
					form.Dispose();
					Thread.Sleep(300);
				}
				finally
				{
					peer.Kill();
					// The peer runs in the current directory, so this removes any file named COM2:
					// left there.
					File.Delete("COM2:");
				}
			}
			string printed = Encoding.ASCII.GetString(File.ReadAllBytes(capture));
			Assert.Contains("260101 10:00 1 4 (2x)\n", printed);
			// The printed lines keep the date, time, numbers and repeat count, but not the decoded
			// text. A line without a repeat count ends in a space before the newline.
			Assert.Contains("260101 10:05 5 10 \n", printed);
		}
	}
}
