using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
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
	/// The device around the analyzer: its folders as they were found (kept aside and put back at the
	/// end), and the XE-50 printer on COM2: served by stubs/SerialPeer in the working folder.
	/// </summary>
	public class Device : DeviceFolders
	{
		public const string NAND_STORE = "/NAND Store";
		public const string DATABASE = @"\NAND Store\MCU\IscusDB.sdf";
		readonly Process printer;

		public Device()
		{
			printer = Printer(Environment.CurrentDirectory);
		}

		public static Process Printer(string folder)
		{
			string peer = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer/serialpeer"));
			ProcessStartInfo info = new ProcessStartInfo(peer, "COM2: /dev/null");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = folder;
			Process printer = Process.Start(info);
			printer.StandardOutput.ReadLine();
			return printer;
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

		public override void Dispose()
		{
			printer.Kill();
			IscusDBAdmin.GetUniqueInstance().TotalCloseConnection(false);
			base.Dispose();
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
		/// A first start with no argument creates the database, whose GuiCode gives the user GUI;
		/// the core is built on the ISCUS stand-in and its initialization completes (it counts the
		/// start-up); closing the GUI ends the program with the core thread stopped.
		/// </summary>
		[Fact]
		public void AFirstStartRunsTheInitializationUnderTheUserGuiAndClosingStopsTheCore()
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
			Assert.True(CoreLoader.CoreThread.Join(300000));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Argument 0 opens the service GUI whatever the database's GuiCode says, and the
		/// initialization completes on the ISCUS stand-in.
		/// </summary>
		[Fact]
		public void ArgumentZeroOpensTheServiceGuiAndInitializesTheInstrument()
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

		//________________________________________________________________________________
		/// <summary>
		/// With a remote log host in the stored parameters, the user GUI's "User start-up" line
		/// reaches it.
		/// </summary>
		[Fact]
		public void TheUserStartUpLineReachesTheRemoteLogHost()
		{
			TcpListener host = new TcpListener(IPAddress.Loopback, 0);
			host.Start();
			string parameters = Device.NAND_STORE + "/IscusParameters.xml";
			File.WriteAllText(parameters, string.Format("<IscusParameters><SendLogToHost>True</SendLogToHost><RemoteLogHost>127.0.0.1</RemoteLogHost><RemoteLogPort>{0}</RemoteLogPort></IscusParameters>", ((IPEndPoint)host.LocalEndpoint).Port));
			string folder = Path.Combine(Path.GetTempPath(), "AnalyzerTests.Process");
			Directory.CreateDirectory(folder);
			Process printer = Device.Printer(folder);
			Process analyzer = Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Iscus.exe") + " 1", folder);
			try
			{
				Device.WaitFor(() => host.Pending());
				using (TcpClient log = host.AcceptTcpClient())
				{
					NetworkStream stream = log.GetStream();
					MemoryStream received = new MemoryStream();
					byte[] buffer = new byte[4096];
					Device.WaitFor(delegate
					{
						while (stream.DataAvailable)
							received.Write(buffer, 0, stream.Read(buffer, 0, buffer.Length));
						return Encoding.Unicode.GetString(received.ToArray()).Contains("User start-up");
					});
				}
			}
			finally
			{
				analyzer.Kill();
				printer.Kill();
				host.Stop();
				File.Delete(parameters);
				Directory.Delete(folder, true);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// With Machine.UsageFilter 1 (CLIA) the user GUI starts and the initialization completes.
		/// </summary>
		[Fact]
		public void TheUserGuiStartsUnderTheCLIAUsageFilter()
		{
			device.RemoveDatabase();
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			Assert.True(db.InitiateDatabase());
			db.UpdateMachine(db.GetMachineSerialNo(), "UsageFilter", SqlDbType.Int, 1);
			RunAnalyzer("1", "User start-up");
		}

		//________________________________________________________________________________
		/// <summary>
		/// An export client configured on the device (Machine.RemoteDataClient, XML) is kept at a
		/// start whose stored parameters send no data, and the client connects to it.
		/// </summary>
		[Fact]
		public void TheExportClientOfTheDeviceConnectsAtTheNextStart()
		{
			device.RemoveDatabase();
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			Assert.True(db.InitiateDatabase());
			TcpListener host = new TcpListener(IPAddress.Loopback, 0);
			host.Start();
			try
			{
				db.UpdateMachine(db.GetMachineSerialNo(), "RemoteDataClient", SqlDbType.NVarChar, "127.0.0.1");
				db.UpdateMachine(db.GetMachineSerialNo(), "RemoteDataClientPort", SqlDbType.Int, ((IPEndPoint)host.LocalEndpoint).Port);
				RunAnalyzer("1", "User start-up");

				Assert.Equal("127.0.0.1", db.GetSingle("Machine", "RemoteDataClient"));
				Assert.True(host.Server.Poll(60000000, SelectMode.SelectRead));
				using (TcpClient client = host.AcceptTcpClient())
				{
					byte[] buffer = new byte[4096];
					int read = client.GetStream().Read(buffer, 0, buffer.Length);
					Assert.Contains("<Connection>Open</Connection>", Encoding.Unicode.GetString(buffer, 0, read));
				}
			}
			finally
			{
				host.Stop();
			}
		}

		/// <summary>
		/// Iscus.exe as its own process, in a folder with its own printer, till its GUI has logged
		/// its start and the initialization has counted the start-up.
		/// </summary>
		static void RunAnalyzer(string argument, string startUp)
		{
			File.Delete(Device.NAND_STORE + "/MCU/LogFile.txt");
			string folder = Path.Combine(Path.GetTempPath(), "AnalyzerTests.Process");
			Directory.CreateDirectory(folder);
			Process printer = Device.Printer(folder);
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
				printer.Kill();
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
