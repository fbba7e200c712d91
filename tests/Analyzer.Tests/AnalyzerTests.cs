using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Iscus;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.DatabaseAdminCe;
using Xunit;

namespace Analyzer.Tests
{
	/// <summary>
	/// The device around the analyzer: \NAND Store as it was found (kept aside and put back at the
	/// end), no database in it, and the serial devices on COM1: (vial detector) and COM2: (printer)
	/// served by stubs/SerialPeer in the working folder.
	/// </summary>
	public class Device : IDisposable
	{
		public const string NAND_STORE = "/NAND Store";
		public const string DATABASE = @"\NAND Store\MCU\IscusDB.sdf";
		readonly string kept = Path.Combine(Path.GetTempPath(), "AnalyzerTests.NAND");
		readonly Process[] peers = new Process[2];

		public Device()
		{
			Directory.CreateDirectory(NAND_STORE + "/MCU");
			Copy(NAND_STORE, kept);
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer"));
			for (int i = 0; i < peers.Length; i++)
			{
				ProcessStartInfo info = new ProcessStartInfo(Path.Combine(stubs, "serialpeer"), "COM" + (i + 1) + ": /dev/null");
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				peers[i] = Process.Start(info);
				peers[i].StandardOutput.ReadLine();
			}
		}

		/// <summary>
		/// A first start: the database is not there yet.
		/// </summary>
		public void RemoveDatabase()
		{
			IscusDBAdmin.GetUniqueInstance().TotalCloseConnection(false);
			File.Delete(DATABASE);
		}

		public static int TotalStartups()
		{
			return (int)IscusDBAdmin.GetUniqueInstance().GetSingle("Machine", "TotalStartups");
		}

		/// <summary>
		/// Polls until the condition holds, at most five minutes; a database still being written
		/// counts as not yet.
		/// </summary>
		public static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddMinutes(5);
			while (true)
			{
				try
				{
					if (condition())
						return;
				}
				catch (Exception)
				{
				}
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(500);
			}
		}

		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
			{
				string target = Path.Combine(to, Path.GetFileName(file));
				File.Copy(file, target, true);
				File.SetLastWriteTime(target, File.GetLastWriteTime(file));
			}
			foreach (string folder in Directory.GetDirectories(from))
			{
				Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
			}
		}

		public void Dispose()
		{
			foreach (Process peer in peers)
			{
				peer.Kill();
			}
			IscusDBAdmin.GetUniqueInstance().TotalCloseConnection(false);
			foreach (string folder in Directory.GetDirectories(NAND_STORE))
				Directory.Delete(folder, true);
			foreach (string file in Directory.GetFiles(NAND_STORE))
				File.Delete(file);
			Copy(kept, NAND_STORE);
			Directory.Delete(kept, true);
		}
	}

	public class AnalyzerTests : IClassFixture<Device>
	{
		readonly Device device;

		public AnalyzerTests(Device aDevice)
		{
			device = aDevice;
		}

		//________________________________________________________________________________
		/// <summary>
		/// A first start with no argument creates the database, whose GuiCode gives the user GUI,
		/// builds the core on the ISCUS stand-in, whose initialization completes (it counts the
		/// start-up); closing the GUI ends the program with the core thread stopped.
		/// </summary>
		[Fact]
		public void AFirstStartInitializesTheInstrumentUnderTheUserGuiAndClosingStopsTheCore()
		{
			device.RemoveDatabase();
			MethodInfo main = typeof(IscusBuilder).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			Thread program = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
			program.Start();

			Device.WaitFor(() => FormYesNo.aFormToInvokeOn != null && Device.TotalStartups() == 1);
			Form gui = FormYesNo.aFormToInvokeOn;
			Assert.IsType<MILEDEX.UserGUI.FormInitial>(gui);

			gui.Invoke(new MethodInvoker(gui.Close));
			Assert.True(program.Join(60000));
			Assert.False(CoreLoader.CoreThread.IsAlive);
		}

		//________________________________________________________________________________
		/// <summary>
		/// Argument 0 opens the service GUI whatever the database says, and with
		/// Machine.SimulatorAdapter set the instrument is the simulator PC named in
		/// RemoteTunnelHost.txt (stubs/IscusSimulator), on which the initialization completes.
		/// </summary>
		[Fact]
		public void ArgumentZeroOpensTheServiceGuiAndTheSimulatorAdapterInitializesThroughTheSimulator()
		{
			device.RemoveDatabase();
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			Assert.True(db.InitiateDatabase());
			db.UpdateMachine(db.GetMachineSerialNo(), "SimulatorAdapter", System.Data.SqlDbType.Bit, true);
			File.WriteAllText(Device.NAND_STORE + "/MCU/RemoteTunnelHost.txt", "127.0.0.2\n");
			File.Delete(Device.NAND_STORE + "/MCU/LogFile.txt");
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			Process simulator = Start(Path.Combine(bin, "IscusSimulator.exe") + " 127.0.0.2");
			Process analyzer = Start(Path.Combine(bin, "Iscus.exe") + " 0");
			try
			{
				Device.WaitFor(() => Device.TotalStartups() == 1);
				Assert.Contains("Service start-up", File.ReadAllText(Device.NAND_STORE + "/MCU/LogFile.txt"));
			}
			finally
			{
				analyzer.Kill();
				simulator.Kill();
			}
		}

		static Process Start(string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", arguments);
			info.UseShellExecute = false;
			return Process.Start(info);
		}
	}
}
