using System;
using System.Data;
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
		static Process[] peers;

		public Device()
		{
			Directory.CreateDirectory(NAND_STORE + "/MCU");
			Copy(NAND_STORE, kept);
			// The program's vial detector goes on writing to COM1: after Main has returned, so
			// these peers stay till this process ends.
			peers = SerialPeers(Environment.CurrentDirectory);
		}

		/// <summary>
		/// stubs/SerialPeer on COM1: and COM2: in the folder; each ends when its input closes.
		/// </summary>
		public static Process[] SerialPeers(string folder)
		{
			string peer = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer/serialpeer"));
			Process[] peers = new Process[2];
			for (int i = 0; i < peers.Length; i++)
			{
				ProcessStartInfo info = new ProcessStartInfo("/bin/sh", "-c \"" + peer + " COM" + (i + 1) + ": /dev/null & cat >/dev/null; kill $!\"");
				info.UseShellExecute = false;
				info.RedirectStandardInput = true;
				info.RedirectStandardOutput = true;
				info.WorkingDirectory = folder;
				peers[i] = Process.Start(info);
				peers[i].StandardOutput.ReadLine();
			}
			return peers;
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
		/// With no argument the database's GuiCode gives the user GUI; the core is built on the
		/// ISCUS stand-in and its initialization completes (it counts the start-up); closing the
		/// GUI ends the program with the core thread stopped. The machine is the ISCUS (vial
		/// detection through the instrument): the FORSCUS detector's serial read never returns
		/// under Mono, and this process must end.
		/// </summary>
		[Fact]
		public void TheUserGuiRunsTheInitializationAndClosingStopsTheCore()
		{
			device.RemoveDatabase();
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			Assert.True(db.InitiateDatabase());
			db.UpdateMachine(db.GetMachineSerialNo(), "Hardware", SqlDbType.Int, 1);
			MethodInfo main = typeof(IscusBuilder).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			Thread program = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
			program.Start();

			Device.WaitFor(() => FormYesNo.aFormToInvokeOn != null && Device.TotalStartups() == 1);
			Form gui = FormYesNo.aFormToInvokeOn;
			Assert.IsType<MILEDEX.UserGUI.FormInitial>(gui);

			gui.Invoke(new MethodInvoker(gui.Close));
			Assert.True(program.Join(60000));
			Assert.True(CoreLoader.CoreThread.Join(300000));
		}

		//________________________________________________________________________________
		/// <summary>
		/// A first start creates the database; argument 0 opens the service GUI whatever its
		/// GuiCode says, and the initialization completes on the ISCUS stand-in.
		/// </summary>
		[Fact]
		public void AFirstStartWithArgumentZeroOpensTheServiceGuiAndInitializesTheInstrument()
		{
			device.RemoveDatabase();
			RunAnalyzer("0", "Service start-up");
		}

		//________________________________________________________________________________
		/// <summary>
		/// With Machine.SimulatorAdapter set the instrument is the simulator PC named in
		/// RemoteTunnelHost.txt (stubs/IscusSimulator), through which the initialization completes.
		/// </summary>
		[Fact]
		public void TheSimulatorAdapterInitializesThroughTheSimulator()
		{
			device.RemoveDatabase();
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			Assert.True(db.InitiateDatabase());
			db.UpdateMachine(db.GetMachineSerialNo(), "SimulatorAdapter", SqlDbType.Bit, true);
			File.WriteAllText(Device.NAND_STORE + "/MCU/RemoteTunnelHost.txt", "127.0.0.2\n");
			Process simulator = Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IscusSimulator.exe") + " 127.0.0.2", Environment.CurrentDirectory);
			try
			{
				RunAnalyzer("", "User start-up");
			}
			finally
			{
				simulator.Kill();
			}
		}

		/// <summary>
		/// Iscus.exe as its own process, in a folder with its own serial devices, till its GUI has
		/// logged its start and the initialization has counted the start-up.
		/// </summary>
		static void RunAnalyzer(string argument, string startUp)
		{
			File.Delete(Device.NAND_STORE + "/MCU/LogFile.txt");
			string folder = Path.Combine(Path.GetTempPath(), "AnalyzerTests.Process");
			Directory.CreateDirectory(folder);
			Process[] peers = Device.SerialPeers(folder);
			Process analyzer = Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Iscus.exe") + " " + argument, folder);
			try
			{
				// The database is read only once the GUI is up, so it is whole by then.
				Device.WaitFor(() => File.Exists(Device.NAND_STORE + "/MCU/LogFile.txt") && File.ReadAllText(Device.NAND_STORE + "/MCU/LogFile.txt").Contains(startUp));
				Device.WaitFor(() => Device.TotalStartups() == 1);
			}
			finally
			{
				analyzer.Kill();
				foreach (Process peer in peers)
					peer.StandardInput.Close();
				Directory.Delete(folder, true);
			}
		}

		static Process Start(string arguments, string folder)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", arguments);
			info.UseShellExecute = false;
			info.WorkingDirectory = folder;
			return Process.Start(info);
		}
	}
}
