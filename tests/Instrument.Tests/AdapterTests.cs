using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IscusAdapter;
using MILEDEX.Adapter;
using MILEDEX.Commands;
using MILEDEX.Common;
using Xunit;

namespace Instrument.Tests
{
	public class AdapterTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// Points the ISCUS stand-in at a new data file holding the given lines.
		/// </summary>
		static string UseDataFile(params string[] lines)
		{
			string path = Path.GetTempFileName();
			File.WriteAllLines(path, lines);
			Environment.SetEnvironmentVariable("ISCUS_DATA", path);
			return path;
		}

		static uint Position(CoreAdapter adapter, Motors motor)
		{
			GetMotorPositionCommand g = new GetMotorPositionCommand();
			g.motor = motor;
			adapter.RunCommand(g);
			Assert.Equal(0u, g.errorcode);
			return g.Position;
		}

		//________________________________________________________________________________
		/// <summary>
		/// A relative X move on the instrument moves the motor by the distance asked.
		/// </summary>
		[Fact]
		public void MoveCannulaRelativeMovesTheMotorByTheDistance()
		{
			CoreAdapter adapter = new CoreAdapter();
			uint before = Position(adapter, Motors.DirectionXMotor);
			MoveCannulaRelativeCommand move = new MoveCannulaRelativeCommand();
			move.direction = MovementDirection.DirectionX;
			move.Distance = 3840;
			adapter.RunCommand(move);
			Assert.Equal(0u, move.errorcode);
			Assert.Equal(before + 3840, Position(adapter, Motors.DirectionXMotor));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Each measurement source reads its own channel of the instrument, converted to counts.
		/// </summary>
		[Theory]
		[InlineData(MeasurementSource.detector_signal_sensor, "detector", 2.165, 2250000u)]
		[InlineData(MeasurementSource.detector_temperature_sensor, "detectortemp", 1.0, 7565u)]
		[InlineData(MeasurementSource.chassis_temperature_sensor, "temp", 1.0, 7565u)]
		[InlineData(MeasurementSource.voltage_reference, "ref", 1.3125, 2250000u)]
		[InlineData(MeasurementSource.voltage_5, "5v", 1.3125, 2250000u)]
		[InlineData(MeasurementSource.voltage_24, "24v", 1.3125, 2250000u)]
		[InlineData(MeasurementSource.voltage_0, "0v", 1.3125, 2250000u)]
		public void GetMeasurementReturnsTheInstrumentReadings(MeasurementSource source, string channel, double volts, uint counts)
		{
			UseDataFile(channel + " " + volts.ToString(System.Globalization.CultureInfo.InvariantCulture));
			GetMeasurementCommand g = new GetMeasurementCommand();
			g.theMeasurementSource = source;
			g.NoOfReadings = 2;
			new CoreAdapter().RunCommand(g);
			Assert.Equal(0u, g.errorcode);
			Assert.Equal(counts, g.Values[0]);
		}

		//________________________________________________________________________________
		/// <summary>
		/// The vial rack goes to the lock and analysis positions that the rack-stepper
		/// initialization handed to the adapter.
		/// </summary>
		[Fact]
		public void MoveRackTakesTheVialRackToItsInitializedPositions()
		{
			Environment.SetEnvironmentVariable("ISCUS_DATA", null);
			CoreAdapter adapter = new CoreAdapter();
			InitializeCommandRackStepper init = new InitializeCommandRackStepper();
			init.vialAnalysisPosition = 20000;
			init.vialLockPosition = 30000;
			adapter.RunCommand(init);
			Assert.Equal(0u, init.errorcode);
			foreach (RackPosition_enum target in new RackPosition_enum[] { RackPosition_enum.lock_position, RackPosition_enum.analysis_position })
			{
				MoveRackCommand move = new MoveRackCommand();
				move.RackNo = 2;
				move.theRackPosition = target;
				adapter.RunCommand(move);
				Assert.Equal(0u, move.errorcode);
				Assert.Equal(target == RackPosition_enum.lock_position ? 30000u : 20000u, Position(adapter, Motors.VialHolderMotor));
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// An analyzer that started before, exited once the simulator had answered it: its tunnel
		/// (this machine's first address, port 12345) sends a command and takes the answer.
		/// </summary>
		static void AnswerAnEarlierAnalyzer()
		{
			IPAddress address = IPAddress.Parse(MILEDEXListener.LocalAddresses()[0]);
			TcpListener tunnel = new TcpListener(address, 12345);
			tunnel.Start();
			using (TcpClient sender = new TcpClient(new IPEndPoint(address, 0)))
			{
				// The simulator says it listens before its listener thread has bound the port.
				for (int i = 0; !sender.Connected; i++)
				{
					try { sender.Connect("127.0.0.2", 12345); }
					catch (SocketException) { if (i == 100) throw; System.Threading.Thread.Sleep(100); }
				}
				byte[] command = Encoding.Unicode.GetBytes(CommandFactory.Serialize(new GetBinaryInCommand(), 0));
				sender.GetStream().Write(command, 0, command.Length);
				Task<TcpClient> accepted = tunnel.AcceptTcpClientAsync();
				Assert.True(accepted.Wait(30000));
				using (TcpClient answer = accepted.Result)
				{
					Assert.True(answer.GetStream().Read(new byte[4096], 0, 4096) > 0);
				}
			}
			tunnel.Stop();
		}

		//________________________________________________________________________________
		/// <summary>
		/// In simulator mode a command goes through the tunnel to the simulator PC, which runs it
		/// on its instrument and sends back the results; the detector counts give their volts as
		/// on the instrument (1.85 V is 0, 2.48 V is 5).
		/// </summary>
		[Fact]
		public void RemoteHWAdapterGetsTheSimulatorsReply()
		{
			string dataFile = UseDataFile("detector 1.85 2.48");
			// The simulator on 127.0.0.2, as README starts it: the tunnel listens on this machine's first address, which may be 127.0.0.1.
			ProcessStartInfo start = new ProcessStartInfo("mono", "IscusSimulator.exe 127.0.0.2");
			start.WorkingDirectory = Path.GetDirectoryName(typeof(AdapterTests).Assembly.Location);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["ISCUS_DATA"] = dataFile;
			using (Process simulator = Process.Start(start))
			{
				try
				{
					Assert.StartsWith("IscusSimulator listening", simulator.StandardOutput.ReadLine());
					AnswerAnEarlierAnalyzer();
					RemoteHWAdapter adapter = new RemoteHWAdapter("127.0.0.2");
					GetMeasurementCommand g = new GetMeasurementCommand();
					g.theMeasurementSource = MeasurementSource.detector_signal_sensor;
					g.NoOfReadings = 3;
					Assert.True(Task.Run(() => adapter.RunCommand(g)).Wait(60000));
					Assert.Equal(0u, g.errorcode);
					Assert.Equal(new uint[] { 1500000, 3000000, 1500000 }, g.Values);
					Assert.Equal(5.0, adapter.DoubleFromDetector(g.Values[1]), 6);
				}
				finally
				{
					simulator.Kill();
				}
			}
		}
	}
}
