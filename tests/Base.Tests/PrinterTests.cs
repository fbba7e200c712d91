using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using MILEDEX.Printer.XE_50;
using Xunit;

namespace Base.Tests
{
	public class PrinterTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// PrintLine with word wrap breaks a long text between words at 32 characters (8 pt), and each
		/// line reaches the printer after its symbol set commands.
		/// </summary>
		[Fact]
		public void LongLineIsWrappedBetweenWords()
		{
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer"));
			string capture = Path.GetTempFileName();
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(stubs, "serialpeer"), "COM7: " + capture);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = Environment.CurrentDirectory;
			using (Process peer = Process.Start(info))
			{
				try
				{
					peer.StandardOutput.ReadLine();
					PrintCommands printer = new PrintCommands(7);
					printer.PrintLine("the quick brown fox jumps over the lazy dog again and again", true);
					printer.Close();
					Thread.Sleep(300);
				}
				finally
				{
					peer.Kill();
				}
			}
			string printed = Encoding.ASCII.GetString(File.ReadAllBytes(capture)).Replace("\x1b!f1C\x1b!f1D", "");
			Assert.Equal("the quick brown fox jumps over\nthe lazy dog again and again\n", printed);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A word that fills the line to exactly 32 characters stays on that line, which is sent
		/// whole without a line feed (the printer wraps a full line itself); the next words start
		/// the next line.
		/// </summary>
		[Fact]
		public void WordThatFillsTheLineExactlyEndsThatLine()
		{
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer"));
			string capture = Path.GetTempFileName();
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(stubs, "serialpeer"), "COM7: " + capture);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = Environment.CurrentDirectory;
			using (Process peer = Process.Start(info))
			{
				try
				{
					peer.StandardOutput.ReadLine();
					PrintCommands printer = new PrintCommands(7);
					printer.PrintLine("the quick brown fox jumps over a lazy dog", true);
					printer.Close();
					Thread.Sleep(300);
				}
				finally
				{
					peer.Kill();
				}
			}
			string printed = Encoding.ASCII.GetString(File.ReadAllBytes(capture));
			Assert.Equal("\x1b!f1C\x1b!f1Dthe quick brown fox jumps over a\x1b!f1C\x1b!f1Dlazy dog\n", printed);
		}
	}
}
