using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IscusAdapter;
using IscusTest;
using MILEDEX.Commands;
using Xunit;

namespace IscusTest.Tests
{
	/// <summary>
	/// The printer port COM2: that Form1 opens, served by stubs/SerialPeer in the working folder.
	/// </summary>
	public class PrinterPeer : IDisposable
	{
		public readonly string Capture = Path.GetTempFileName();
		private Process peer;

		public PrinterPeer()
		{
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer"));
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(stubs, "serialpeer"), "COM2: " + Capture);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = Environment.CurrentDirectory;
			peer = Process.Start(info);
			peer.StandardOutput.ReadLine();
		}

		public void Dispose()
		{
			peer.Kill();
		}
	}

	/// <summary>
	/// The jobs of the hardware test program, run through Form1's own controls and handlers on the
	/// ISCUS board stand-in. The form is not shown: its Load starts the serial vial detector, which
	/// can't run here (Mono never raises SerialPort.DataReceived).
	/// </summary>
	public class Form1Tests : IClassFixture<PrinterPeer>
	{
		private readonly PrinterPeer printer;

		public Form1Tests(PrinterPeer printer)
		{
			this.printer = printer;
		}

		//________________________________________________________________________________
		/// <summary>
		/// A Form1 with its window handle, so that the motor threads can Invoke on it; the serial
		/// temperature box is unticked, as there is no vial detector.
		/// </summary>
		static Form1 NewForm()
		{
			Form1 form = new Form1();
			IntPtr handle = form.Handle;
			Get<CheckBox>(form, "cbTemperatureSerial").Checked = false;
			return form;
		}

		static T Get<T>(Form1 form, string field)
		{
			return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Click(Form1 form, string handler)
		{
			typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		/// <summary>
		/// Pumps the form's messages until the motor thread a handler started has ended.
		/// </summary>
		static void Finish(Form1 form, string thread)
		{
			Thread motorThread = Get<Thread>(form, thread);
			while (motorThread.IsAlive)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		static uint Position(Motors motor)
		{
			GetMotorPositionCommand command = new GetMotorPositionCommand();
			command.motor = motor;
			new CoreAdapter().RunCommand(command);
			return command.Position;
		}

		//________________________________________________________________________________
		/// <summary>
		/// X "Move To" moves the X motor by the tenths of a millimetre entered, 256 steps each.
		/// </summary>
		[Fact]
		public void XMoveToMovesTheXMotorByTheDistanceEntered()
		{
			Form1 form = NewForm();
			uint before = Position(Motors.DirectionXMotor);
			Get<NumericUpDown>(form, "numericUpDownXmm").Value = 10;
			Click(form, "btnMoveXTo_Click");
			Finish(form, "threadXZMotor");
			Assert.Equal(before + 2560, Position(Motors.DirectionXMotor));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Analysis pump "Aspirate" draws the volume entered: 100 ul are 72566 steps of the 500 ul
		/// syringe.
		/// </summary>
		[Fact]
		public void AspirateDrawsTheVolumeEnteredWithThePipettingSyringe()
		{
			Form1 form = NewForm();
			uint before = Position(Motors.PipettingSyringeMotor);
			Get<NumericUpDown>(form, "numericUpDownAnalysisPump").Value = 100;
			Click(form, "btnAspirate_Click");
			Finish(form, "threadSyrMotor");
			Assert.Equal(before + 72566, Position(Motors.PipettingSyringeMotor));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Hatch "Open" takes the vial rack to the load position that "Initialize" handed to the
		/// instrument (entered in hundreds of steps).
		/// </summary>
		[Fact]
		public void OpenMovesTheVialRackToTheLoadPositionInitialized()
		{
			Form1 form = NewForm();
			Get<NumericUpDown>(form, "numericUpDownVialLoadPosition").Value = 9100;
			Click(form, "buttonInitialize_Click");
			Get<RadioButton>(form, "rbVialLoad").Checked = true;
			Finish(form, "threadVialsMotor");
			Assert.Equal(910000u, Position(Motors.VialHolderMotor));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Hatch "Close" shows, one StatusControl a vial, the vials present and those that changed
		/// while the hatch was open.
		/// </summary>
		[Fact]
		public void CloseShowsTheVialsPresentAndChanged()
		{
			string data = Path.GetTempFileName();
			File.WriteAllText(data, "vials 0x800\n");
			Environment.SetEnvironmentVariable("ISCUS_DATA", data);
			Form1 form = NewForm();
			Get<RadioButton>(form, "rbVialLoad").Checked = true;
			Finish(form, "threadVialsMotor");
			File.WriteAllText(data, "vials 0x1800 # vial 2 put in\n");
			Get<RadioButton>(form, "rbVialAnalysis").Checked = true;
			Finish(form, "threadVialsMotor");
			StatusControl[] vials = Get<StatusControl[]>(form, "statusControlVials");
			Assert.Equal(new bool[] { true, true, false, false }, Array.ConvertAll(vials, v => v.StaticStatus));
			Assert.Equal(new bool[] { false, true, false, false }, Array.ConvertAll(vials, v => v.DynamicStatus));
		}

		//________________________________________________________________________________
		/// <summary>
		/// The detector log (Start Log, Noise) reads the detector once per cycle, also past the first
		/// 30-reading fit window when no noise form is open.
		/// </summary>
		[Fact]
		public void DetectorLogReadsTheDetectorEveryCycle()
		{
			string data = Path.GetTempFileName();
			File.WriteAllText(data, "detector 2.165\n");
			Environment.SetEnvironmentVariable("ISCUS_DATA", data);
			Form1 form = NewForm();
			Get<NumericUpDown>(form, "numericUpDownSampleFactor").Value = 125;
			form.ToggleLog(true);
			List<Res2SumObject> log = form.NoiseRes2Sums(31, MeasurementSource.detector_signal_sensor);
			Assert.Equal(31, log.Count);
			Assert.All(log, sample => Assert.Equal(2250000u, sample.Value));
		}

		//________________________________________________________________________________
		/// <summary>
		/// "Printer Test" prints its title and five runs of 'A' to 'z' on the printer port.
		/// </summary>
		[Fact]
		public void PrinterTestPrintsTheAlphabetFiveTimes()
		{
			Form1 form = NewForm();
			long start = new FileInfo(printer.Capture).Length;
			Click(form, "buttonPrint_Click");
			Thread.Sleep(300);
			byte[] all = File.ReadAllBytes(printer.Capture);
			string printed = Encoding.ASCII.GetString(all, (int)start, all.Length - (int)start);
			StringBuilder alphabet = new StringBuilder();
			for (char c = 'A'; c <= 'z'; c++)
				alphabet.Append(c);
			string five = alphabet.ToString();
			five = five + five + five + five + five;
			Assert.Contains("Iscus Printer Test\n" + five, printed);
		}

		//________________________________________________________________________________
		/// <summary>
		/// "Record" keeps the commands a button sends and "Play" sends them again once per cycle
		/// until it is clicked a second time.
		/// </summary>
		[Fact]
		public void PlayRepeatsTheRecordedAspirateEveryCycle()
		{
			Form1 form = NewForm();
			Get<NumericUpDown>(form, "numericUpDownAnalysisPump").Value = 10;
			Click(form, "buttonRecordMacro_Click");
			Click(form, "btnAspirate_Click");
			Finish(form, "threadSyrMotor");
			Click(form, "buttonRecordMacro_Click");
			uint before = Position(Motors.PipettingSyringeMotor);
			System.Windows.Forms.Timer stop = new System.Windows.Forms.Timer();
			stop.Interval = 300;
			stop.Tick += delegate { stop.Stop(); Click(form, "buttonPlayMacro_Click"); };
			stop.Start();
			Click(form, "buttonPlayMacro_Click");
			uint cycles = uint.Parse(Get<Label>(form, "lblCycles").Text);
			Assert.True(cycles > 0);
			Assert.Equal(before + cycles * 7256, Position(Motors.PipettingSyringeMotor));
		}
	}
}
