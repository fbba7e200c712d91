/*
 * Holds the shared motion settings and the nested helper classes whose static methods run syringe,
 * pump and rack moves, mostly on worker threads started by form handlers. Each helper builds a
 * command from the shared speed and ramp fields and sends it through RunCommand, which appends the
 * serialized command to MacroString while recording and then passes it to CA. DoRunCommand, used
 * by handlers, also rounds odd steps down, logs and shows errors. Helpers reach the form through
 * static fields set by their constructors and marshal UI updates with Invoke.
 */
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data;
using System.IO.Ports;
using System.Threading;
using MILEDEX.Common;
using MILEDEX.Commands;
using MILEDEX.WinCEControls;
using System.Net.Sockets;

namespace IscusTest
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private static object OnlyOneStepperMotorAtTheTimeConstraint = new object();
		public static uint SyrSyringeSize = 500;
		public static uint LCDBacklight = 0;
		/// <summary>
		/// Speed and ramp values are read each time a helper builds a command. Aspirate, Dispense
		/// and btnSetXZGear change some of them at run time, and later moves pick up the new
		/// values.
		/// </summary>
		public static uint speedZ = 300;
		public static uint speedX = 600;		
		public static uint speedSyr = 400;		
		public static uint speedWash = 945;		
		public static uint speedVialRack = 150;		
		public static uint speedReagentRack = 150;		

		/// <summary> specifies sine curverature of start and endspeed </summary>
		public static uint rampVialRack = 5000;
		/// <summary> specifies sine curverature of start and endspeed </summary>
		public static uint rampReagentRack = 5000;
		public static uint speedWaste = 80;	
		public static uint rampZ = 7000;		
		public static uint rampX = 10000;		
		public static uint rampSyr = 10000;		
		public static uint rampWash = 10000;		
		public static WavelengthNames currentFilter = WavelengthNames.WavelengthBlack;
		public static bool useRedAlert = true;
		/// <summary>
		/// Set only by Main from the TEST argument; Form1_GotFocus adds a test-mode suffix to the
		/// title when it is true.
		/// </summary>
		private static bool automatedTest = false;

		public static bool autoStart = false; // Decides wether automatic wash after automatic measure
		public static bool autoTestPicture = false;	// If a calibration is in the middle, make a picture after timeout in the measure
		public static int interval = 43230;		// Decides the wash interval, default three times per 24 hours
		public static String Device = "SMD";		//Distinguishes between different devices like Claros, Spider, Iscus
		public static String MainBoard = "";		//Will show the type of mainboard (Iscus1, or 2)
		public static string Detector = "Battery";
		public static int playInterval = 60;		// Recording interval when playing a macro
		private static DateTime programStartTime = DateTime.MinValue;
		private static bool runningMacro = false;
		/// <summary>
		/// Collects serialized commands while recording. PlayMacro splits this text back into
		/// commands at each XML start header.
		/// </summary>
		internal static string MacroString = "";			// Variables for recording macros
		/// <summary>
		/// The class has only static behaviour. Its constructor's one effect is to set the shared
		/// theForm that RedAlert and ResetRedAlert invoke on, so an instance must exist before any
		/// syringe move runs.
		/// </summary>
		public class Syringe
		{
			public enum AlertPanelSyringe {Syringe, WashSyringe, Both};
			public static Form1 theForm;

			public Syringe(Form1 aForm)
			{
				theForm = aForm;
			}

			/// <summary>
			/// The panel enum maps to a code: Syringe 1, WashSyringe 2, Both 3. The code is passed
			/// with true to UpdateRedAlertSyringe through Invoke, which runs it on the form's
			/// thread while the worker waits. Nothing happens when useRedAlert is false.
			/// </summary>
			public static void RedAlert(AlertPanelSyringe alertPanel)
			{
				if(useRedAlert)
					theForm.Invoke(new UpdateRedAlertSyringeDelegate(theForm.UpdateRedAlertSyringe), new object[]{(int) (alertPanel==AlertPanelSyringe.Syringe?1:0)+(alertPanel==AlertPanelSyringe.WashSyringe?2:0)+(alertPanel==AlertPanelSyringe.Both?3:0), true});
			}
			
			public static void ResetRedAlert()
			{
				if(useRedAlert)
					theForm.Invoke(new UpdateRedAlertSyringeDelegate(theForm.UpdateRedAlertSyringe), new object[]{3, false});
			}

			static uint _steps = 0;
			public static uint steps
			{
				get { return _steps; }
				set { _steps = value; }
			}
			
			/// <summary>
			/// Each syringe action keeps one order: raise the alert, build the command with
			/// speedSyr and rampSyr, run it, check the error against the pipetting motor, report
			/// the position, then clear the alert. ResetRedAlert always passes code 3, so it also
			/// clears a wash-syringe alert raised at the same time.
			/// </summary>
			public static void GoToHomeSyr()
			{
				RedAlert(AlertPanelSyringe.Syringe);
				GoToHomeSyringeCommand command = new GoToHomeSyringeCommand();
				command.Speed = Form1.speedSyr;
				command.Ramp = Form1.rampSyr;
				command.theSyringeMotor = SyringeMotor.pipettingSyringe;

				Form1.RunCommand(command);
				CheckError(Motors.PipettingSyringeMotor, (ErrorCodes) command.errorcode, "Syringe Home error");
				ReportPosition(Motors.PipettingSyringeMotor);
				ResetRedAlert();
			}

			/// <summary>
			/// Reads Syringe.steps, which the caller sets before starting the thread. The count
			/// goes through RunCommand without the even rounding in DoRunCommand.
			/// </summary>
			public static void Aspirate()
			{
				RedAlert(AlertPanelSyringe.Syringe);
				AspirateCommand command = new AspirateCommand();
				command.Ramp = Form1.rampSyr;
				command.Speed = Form1.speedSyr;
				command.Steps = Syringe.steps;
				command.theSyringeMotor = SyringeMotor.pipettingSyringe;
				Form1.RunCommand(command);
				CheckError(Motors.PipettingSyringeMotor, (ErrorCodes) command.errorcode, "Syringe Aspirate error");
				ReportPosition(Motors.PipettingSyringeMotor);
				ResetRedAlert();
			}

			public static void Dispense()
			{
				RedAlert(AlertPanelSyringe.Syringe);
				DispenseCommand command = new DispenseCommand();
				command.Ramp = Form1.rampSyr;
				command.Speed = Form1.speedSyr;
				command.Steps = Syringe.steps;
				command.theSyringeMotor = SyringeMotor.pipettingSyringe;
				Form1.RunCommand(command);
				CheckError(Motors.PipettingSyringeMotor, (ErrorCodes) command.errorcode, "Syringe Dispense error");
				ReportPosition(Motors.PipettingSyringeMotor);
				ResetRedAlert();
			}
		}
		
		/// <summary>
		/// Mirrors Syringe for the wash motor, using speedWash and rampWash, and borrows Syringe's
		/// alert methods. Those methods rely on Syringe.theForm, not on this class's own theForm.
		/// </summary>
		public class WashSyringe
		{
			public static Form1 theForm;

			public WashSyringe(Form1 aForm)
			{
				theForm = aForm;
			}

			static uint _steps = 0;
			public static uint steps
			{
				get { return _steps; }
				set { _steps = value; }
			}

			public static void GoToHomeWashSyr()
			{
				Syringe.RedAlert(Form1.Syringe.AlertPanelSyringe.WashSyringe);
				GoToHomeSyringeCommand command = new GoToHomeSyringeCommand();
				command.Speed = Form1.speedWash;
				command.Ramp = Form1.rampWash;
				command.theSyringeMotor = SyringeMotor.washSyringe;

				Form1.RunCommand(command);
				CheckError(Motors.WashSyringeMotor, (ErrorCodes) command.errorcode, "Wash Home error");
				ReportPosition(Motors.WashSyringeMotor);
				Syringe.ResetRedAlert();
			}

			public static void Aspirate()
			{
				Syringe.RedAlert(Form1.Syringe.AlertPanelSyringe.WashSyringe);
				AspirateCommand command = new AspirateCommand();
				command.Ramp = Form1.rampWash;
				command.Speed = Form1.speedWash;
				command.Steps = WashSyringe.steps;
				command.theSyringeMotor = SyringeMotor.washSyringe;
				Form1.RunCommand(command);
				CheckError(Motors.WashSyringeMotor, (ErrorCodes) command.errorcode, "Wash Aspirate error");
				ReportPosition(Motors.WashSyringeMotor);
				Syringe.ResetRedAlert();
			}

			public static void Dispense()
			{
				Syringe.RedAlert(Form1.Syringe.AlertPanelSyringe.WashSyringe);
				DispenseCommand command = new DispenseCommand();
				command.Ramp = Form1.rampWash;
				command.Speed = Form1.speedWash;
				command.Steps = WashSyringe.steps;
				command.theSyringeMotor = SyringeMotor.washSyringe;
				Form1.RunCommand(command);
				CheckError(Motors.WashSyringeMotor, (ErrorCodes) command.errorcode, "Wash Dispense error");
				ReportPosition(Motors.WashSyringeMotor);
				Syringe.ResetRedAlert();
			}

			public static void AspirateToReducePlay()
			{
			}
		}

		/// <summary>
		/// DoPump sets only a fixed ramp of 500 and speedWaste on the command. A nonzero error code
		/// is shown in a message box from whichever thread runs DoPump.
		/// </summary>
		public class WashWasteMotor
		{
			static uint _steps = 300;
			public static uint Steps
			{
				get { return _steps; }
				set { _steps = value; }
			}

			public void DoPump()
			{
				RunWastePumpCommand command = new RunWastePumpCommand();
				command.Ramp = 500;
				command.Speed = Form1.speedWaste;

				Form1.RunCommand(command);
				if(command.errorcode != 0)
					MessageBox.Show(String.Format("Waste pump gave error code {0}", command.errorcode));
			}
		}
		
		/// <summary>
		/// Position records the last commanded rack place: 1 after home or analysis, 2 after load,
		/// 3 after mix. It is read only to decide whether to check the rack sensor.
		/// </summary>
		public class RackMotor
		{
			static bool _IsMixing = false;
			public static bool IsMixing
			{
				get { return _IsMixing; }
				set { _IsMixing = value; }
			}

			static uint Position = 0;
			static Form1 myForm;
			public static void GoToHome()
			{
				GoToHomeCannulaCommand command = new GoToHomeCannulaCommand();
				command.direction = MovementDirection.DirectionReaMotor;

				command.Ramp = rampReagentRack;
				command.Speed = speedReagentRack;

				Form1.RunCommand(command);
				if(command.errorcode != 0)
					MessageBox.Show(((ErrorCodes) command.errorcode).ToString(), "Reagent Rack to Analysis Position error");
	
				GetBinaryInCommand command2 = new GetBinaryInCommand();
				Form1.RunCommand(command2);
				// The rack sensor is tested only when arriving from the load position, Position 2.
				// If the sensor bit is clear there, "No Reagent Rack" is shown.
				if(Position == 2 && (command2.ValuePattern & MILEDEX.AdapterLibrary.Parameters.RACK_POSITION_SENSOR_PATTERN) != MILEDEX.AdapterLibrary.Parameters.RACK_POSITION_SENSOR_PATTERN)
					MessageBox.Show("No Reagent Rack", "Message");

				Position = 1;

			}

			public static void MoveToAnalysisPosition()
			{
				MoveRackCommand command = new MoveRackCommand();
				command.RackNo = 1;
				command.Speed = speedReagentRack;
				command.Ramp = rampReagentRack;
				command.theRackPosition = RackPosition_enum.analysis_position;

				Form1.RunCommand(command);
				if(command.errorcode != 0)
					MessageBox.Show(((ErrorCodes) command.errorcode).ToString(), "Reagent Rack to Analysis Position error");
	
				GetBinaryInCommand command2 = new GetBinaryInCommand();
				Form1.RunCommand(command2);
				if(Position == 2 && (command2.ValuePattern & MILEDEX.AdapterLibrary.Parameters.RACK_POSITION_SENSOR_PATTERN) != MILEDEX.AdapterLibrary.Parameters.RACK_POSITION_SENSOR_PATTERN)
					MessageBox.Show("No Reagent Rack", "Message");

				Position = 1;
			}

			public static void MoveToLoadPosition()
			{
				MoveRackCommand command = new MoveRackCommand();
				command.RackNo = 1;
				command.Speed = speedReagentRack;
				command.Ramp = rampReagentRack;
				command.theRackPosition = RackPosition_enum.load_position;

				Form1.RunCommand(command);
				if(command.errorcode != 0)
					MessageBox.Show(((ErrorCodes) command.errorcode).ToString(), "Reagent Rack to Load Position error");
				Position = 2;
			}

			public static void MoveToMixPosition()
			{
				MoveRackCommand command = new MoveRackCommand();
				command.RackNo = 1;
				command.Speed = speedReagentRack;
				command.Ramp = rampReagentRack;
				command.theRackPosition = RackPosition_enum.mix_position;

				Form1.RunCommand(command);
				if(command.errorcode != 0)
					MessageBox.Show(((ErrorCodes) command.errorcode).ToString(), "Reagent Rack to Mix Position error");
				Position = 3;
			}


			/// <summary>
			/// Mix starts at the analysis position, then makes five round trips to mix and back,
			/// eleven rack moves in all. UpdateMixControls is invoked with false after each mix
			/// move and with true after each analysis move. It uses myForm, which only the
			/// constructor sets. IsMixing stays true for the whole run, so the rack radio handlers
			/// hold off.
			/// </summary>
			public static void Mix()
			{
				IsMixing = true;
				MoveToAnalysisPosition();
				myForm.Invoke(new UpdateMixDelegate(myForm.UpdateMixControls), new object[]{true});
				System.Threading.Thread.Sleep(1);
				
				for(int i=0;i<5;i++)
				{
					MoveToMixPosition();
					myForm.Invoke(new UpdateMixDelegate(myForm.UpdateMixControls), new object[]{false});
					System.Threading.Thread.Sleep(1);
					MoveToAnalysisPosition();
					myForm.Invoke(new UpdateMixDelegate(myForm.UpdateMixControls), new object[]{true});
					System.Threading.Thread.Sleep(1);
				}
				IsMixing = false;
			}

			public RackMotor(Form1 aForm)
			{
				myForm = aForm;
			}
		}
		
		public partial class VialMotor 
		{
			static Form1 myForm;
		}
		/// <summary>
		/// Uses the same deviation formula as the X and Z readouts: position minus 38.4 times the
		/// encoder count.
		/// </summary>
		private void buttonStatusReagentRack_Click(object sender, System.EventArgs e)
		{
			GetMotorPositionCommand command = new GetMotorPositionCommand();
			command.motor = Motors.ReagentHolderMotor;
			DoRunCommand(command);
			double delta = command.Position-(command.Encoder*38.4);
			MessageBox.Show("Reagent-position = " + command.Position + "\nR-encoder = " + command.Encoder + "\nDeviation = " + delta.ToString("F1"), "Reagent-motor");
		}

		private void button1_Click_1(object sender, System.EventArgs e)
		{
			GetMotorPositionCommand command = new GetMotorPositionCommand();
			command.motor = Motors.VialHolderMotor;
			DoRunCommand(command);
			double delta = command.Position-(command.Encoder*38.4);
			MessageBox.Show("Vial-position = " + command.Position + "\nV-encoder = " + command.Encoder + "\nDeviation = " + delta.ToString("F1"), "Vial-motor");
		}

		/// <summary>
		/// Sends MotorSetIdleCommand for the wash syringe motor. The other idle buttons do the same
		/// for their own motors.
		/// </summary>
		private void buttonWashIdle_Click(object sender, System.EventArgs e)
		{
			MotorSetIdleCommand command = new MotorSetIdleCommand();
			command.motor = Motors.WashSyringeMotor;
			DoRunCommand(command);
		}

		private void buttonPipettingSetIdle_Click(object sender, System.EventArgs e)
		{
			MotorSetIdleCommand command = new MotorSetIdleCommand();
			command.motor = Motors.PipettingSyringeMotor;
			DoRunCommand(command);
		}

		/// <summary>
		/// timer1 takes the old recording state before the toggle, so starting a recording stops
		/// the timer and ending it restarts the timer. Playback is disabled while recording.
		/// </summary>
		private void buttonRecordMacro_Click(object sender, System.EventArgs e)
		{
			timer1.Enabled = RecordingMacro;
			RecordingMacro = !RecordingMacro;

			panelRecordMacro.BackColor = RecordingMacro? Color.Red : Color.Silver;
			buttonPlayMacro.Enabled =!RecordingMacro;
		}

		private void buttonPlayMacro_Click(object sender, System.EventArgs e)
		{
			PlayMacro();
		}

		/// <summary>
		/// Works as a toggle. When a macro is running, it only clears runningMacro, which ends the
		/// loop of the earlier call still on the stack; that earlier call lets this click through
		/// with DoEvents. Otherwise the macro is split with the header expression. A token that
		/// starts with XML_START_HEADER first runs the text gathered so far and then starts a new
		/// command, and other tokens are appended. The whole macro repeats until stopped, and each
		/// pass is counted in lblCycles.
		/// </summary>
		static void PlayMacro()
		{
			if(runningMacro)
			{
				runningMacro = false;
				theForm.buttonPlayMacro.Text = "Play";
				theForm.lblCycles.Text = String.Format("{0}", theForm.cycles);
			}
			else if(!recordingMacro && MacroString.Length > 0)
			{
				string commandText = "";
				Regex theRegex = new Regex(XML_START_HEADER_REGULAR_EXPRESSION);
				String[] tokens = theRegex.Split(MacroString);

				runningMacro = true;
				theForm.buttonPlayMacro.Text = "Stop";
				theForm.lblCycles.Text = "0";
				Application.DoEvents();
				while(runningMacro)
				{
					for(int i=0; i<tokens.Length; i++)
					{
						if(tokens[i].StartsWith(XML_START_HEADER))
						{
							CheckAndRun(commandText);
							Application.DoEvents();
							commandText = tokens[i];
						}
						else
							commandText += tokens[i];
					}
						
					// After the last token, the final gathered command is run. If CheckAndRun
					// returns false, the text is kept and runs again at the first header of the
					// next cycle.
					if(commandText.StartsWith(XML_START_HEADER))
						if(CheckAndRun(commandText))
							commandText = "";
					theForm.cycles++;
					theForm.lblCycles.Text = String.Format("{0}", theForm.cycles);

					Application.DoEvents();
				}
			}
		}
		/// <summary>
		/// Every helper and DoRunCommand send through here. While recording, the serialized command
		/// is appended before it is sent, so a command that then fails is still recorded.
		/// </summary>
		private static void RunCommand(Command aCommand)
		{
			if(recordingMacro)
			{
				MacroString += CommandFactory.Serialize(aCommand, 0);
			}
			CA.RunCommand(aCommand);
		}

		/// <summary>
		/// Odd distances and step counts are decremented to even before sending, so 301 becomes
		/// 300. Each command is logged once with one level value, logged again with a second value
		/// if it failed, and then shown in a message box on the calling thread.
		/// </summary>
		private static void DoRunCommand(Command aCommand)
		{
			if(aCommand is MoveCannulaRelativeCommand)
			{
				if(((MoveCannulaRelativeCommand) aCommand).Distance % 2 != 0)
					((MoveCannulaRelativeCommand) aCommand).Distance--;
			}
			else if(aCommand is AspirateCommand)
			{
				if(((AspirateCommand) aCommand).Steps % 2 != 0)
					((AspirateCommand) aCommand).Steps--;
			}
			else if(aCommand is DispenseCommand)
			{
				if(((DispenseCommand) aCommand).Steps % 2 != 0)
					((DispenseCommand) aCommand).Steps--;
			}

			RunCommand(aCommand);
			LogMaster.AddToLogXml(1048576, aCommand.CreateLogEntryXml());
			if(aCommand.errorcode != 0)
			{
				LogMaster.AddToLogXml(524288, aCommand.CreateLogEntryXml());
				MessageBox.Show(String.Format("{0}, error = {1}", aCommand.ToString(), aCommand.errorcode));
			}
		}

		private void buttonZSetIdle_Click(object sender, System.EventArgs e)
		{
			MotorSetIdleCommand command = new MotorSetIdleCommand();
			command.motor = Motors.DirectionZMotor;
			DoRunCommand(command);
		}

		private void buttonXSetIdle_Click(object sender, System.EventArgs e)
		{
			MotorSetIdleCommand command = new MotorSetIdleCommand();
			command.motor = Motors.DirectionXMotor;
			DoRunCommand(command);
		}

		private void buttonVialSetIdle_Click(object sender, System.EventArgs e)
		{
			MotorSetIdleCommand command = new MotorSetIdleCommand();
			command.motor = Motors.VialHolderMotor;
			DoRunCommand(command);
		}

		private void buttonReagentSetIdle_Click(object sender, System.EventArgs e)
		{
			MotorSetIdleCommand command = new MotorSetIdleCommand();
			command.motor = Motors.ReagentHolderMotor;
			DoRunCommand(command);
		}

		/// <summary>
		/// Runs on the serial port's event thread and gathers text until a newline arrives. It then
		/// disposes the port and compares the whole buffer with ATestString. The test passes only
		/// when the buffer, up to and including that newline, matches the sent string exactly.
		/// </summary>
		private void comm_OnComm(object sender, SerialDataReceivedEventArgs e)
		{
			byte[] dataReceived = new ASCIIEncoding().GetBytes(comm.ReadExisting());
			CommBuffer += new ASCIIEncoding().GetString(dataReceived, 0, dataReceived.Length);

			// When a CR is received the reception is over
			if(CommBuffer.IndexOf('\n') >= 0)
			{
				comm.Dispose();
				comm=null;
				if(CommBuffer == ATestString)
					MessageBox.Show("RS232 port OK");
				else
					MessageBox.Show(String.Format("Error in RS232 port. {0} received as {1}",ATestString, CommBuffer));
				CommBuffer = "";
			}
		}

		/// <summary>
		/// Any earlier port is disposed before a new one is opened on COM1 at 38400 baud, 8 data
		/// bits, no parity and one stop bit, with RTS and DTR raised. The handler is attached
		/// before Open and the write, so the reply is caught.
		/// </summary>
		private void buttonRS232Test_Click(object sender, System.EventArgs e)
		{
			if(comm != null)
			{
				comm.Dispose();
			}
			comm = new SerialPort("COM1:");
			comm.Handshake = Handshake.None;
			comm.BaudRate = 38400;
			comm.DataBits = 8;
			comm.Parity = Parity.None;
			comm.StopBits = StopBits.One;
			comm.RtsEnable = true;
			comm.DtrEnable = true;
			comm.DataReceived += new SerialDataReceivedEventHandler(comm_OnComm);
			RS232DateTime = DateTime.Now;
			comm.Open();
			byte[] utf8bytes = new ASCIIEncoding().GetBytes(ATestString);
			comm.Write(utf8bytes, 0, utf8bytes.Length);
		}

		private void buttonResetPrinter_Click(object sender, System.EventArgs e)
		{

			printer.ResetDTR();
		}

		private void buttonResetRTS_Click(object sender, System.EventArgs e)
		{
			printer.ResetRTS();
		}

		private void checkBoxDTR_Click(object sender, System.EventArgs e)
		{
		}

		private void checkBoxRTS_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// programStartTime is reset each time the form gains focus.
		/// </summary>
		private void Form1_GotFocus(object sender, System.EventArgs e)
		{
			programStartTime = DateTime.Now;
			if(automatedTest)
				this.Text = this.Text + " - TEST MODE";
		}

		private void btnVialRackHome_Click(object sender, System.EventArgs e)
		{
			threadVialsMotor = new Thread(new ThreadStart(VialMotor.GoToHome));
			threadVialsMotor.Start();
		}

		private void btnReagentHome_Click(object sender, System.EventArgs e)
		{
			threadReagentRackMotor= new Thread(new ThreadStart(RackMotor.GoToHome));
			threadReagentRackMotor.Start();
		}

		/// <summary>
		/// Maps bottle numbers 1 to 8 to the eight reagent status controls. Any other number
		/// returns null, which SetBottlePosition treats as nothing to change.
		/// </summary>
		private ReagentVialStatus GetReagentVial(int bottleNr)
		{
			switch(bottleNr)
			{
				case 1:
					return reagentVialStatus1;
				case 2:
					return reagentVialStatus2;
				case 3:
					return reagentVialStatus3;
				case 4:
					return reagentVialStatus4;
				case 5:
					return reagentVialStatus5;
				case 6:
					return reagentVialStatus6;
				case 7:
					return reagentVialStatus7;
				case 8:
					return reagentVialStatus8;
				default:
					return null;
			}
		}

		/// <summary>
		/// Maps vial positions 1 to 16 to their status controls. Any other position returns null.
		/// </summary>
		public VialStatus FindVialStatus(int vialPosition)
		{
			switch(vialPosition)
			{
				case 1:
					return vialStatus1;
				case 2:
					return vialStatus2;
				case 3:
					return vialStatus3;
				case 4:
					return vialStatus4;
				case 5:
					return vialStatus5;
				case 6:
					return vialStatus6;
				case 7:
					return vialStatus7;
				case 8:
					return vialStatus8;
				case 9:
					return vialStatus9;
				case 10:
					return vialStatus10;
				case 11:
					return vialStatus11;
				case 12:
					return vialStatus12;
				case 13:
					return vialStatus13;
				case 14:
					return vialStatus14;
				case 15:
					return vialStatus15;
				case 16:
					return vialStatus16;
				default:
					return null;
			}
		}
		/// <summary>
		/// A position changes only when it maps to a control and does not exceed the detector's
		/// VialCount; for example, position 10 with a VialCount of 8 is ignored. Empty marks
		/// NoVial, and anything else marks Vial.
		/// </summary>
		public void SetVialPosition(int position, bool empty)
		{
			VialStatus vialStatus = FindVialStatus(position);
			if(vialStatus != null)
			{
				if(position >=0 && position <= theVialDetector.VialCount)
					if(empty == true)
						vialStatus.Status = VialStatusEnum.NoVial;
					else
						vialStatus.Status = VialStatusEnum.Vial;
			}
		}

		/// <summary>
		/// Bottles 1 to 8 are mapped, limited by BottleCount. Empty sets NotUsed, otherwise Closed.
		/// </summary>
		public void SetBottlePosition(int position, bool empty)
		{
			ReagentVialStatus bottleStatus = GetReagentVial(position);
			if(bottleStatus != null)
			{
				if(position >=0 && position <= theVialDetector.BottleCount)
					if(empty == true)
						bottleStatus.Status = ReagentStatus.NotUsed;
					else
						bottleStatus.Status = ReagentStatus.Closed;
			}
		}

		private void cbTemperatureSerial_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(!cbTemperatureSerial.Checked)
				cbTemperatureSerial.Text = "Serial Temperature";
		}
				
		/// <summary>
		/// Any existing dispatcher is closed before a new one targets the typed host on port 12000
		/// with a timestamped greeting. The green background shows the text has been applied.
		/// </summary>
		private void btnSetRemoteHost_Click(object sender, System.EventArgs e)
		{
			if(dc != null)
			{
				dc.Close();
			}
			dc = new TcpDataDispatchCentral();
			dc.SetRemoteHost(textRemoteHost.Text, 12000, DateTime.Now.ToString() + " - IscusTest Hello" + "\r\n");
			RemoteHostString = textRemoteHost.Text;
			textRemoteHost.BackColor = Color.LightGreen;
		}

		private void textRemoteHost_TextChanged(object sender, System.EventArgs e)
		{
			// Each edit records the time and turns the box coral until the host is applied again.
			LastTimeForGoodRemoteHostString = DateTime.Now;
			textRemoteHost.BackColor = Color.LightCoral;
		}

		/// <summary>
		/// The noise form is created once and then reused. In autostart mode it is activated with
		/// the interval taken from the command line.
		/// </summary>
		private void btnNoise_Click(object sender, System.EventArgs e)
		{
			if(formR2S == null)
				formR2S = new FormR2S(this);
			if(autoStart)
				formR2S.ActivateForm(interval);
			else
				formR2S.ActivateForm();
		}

		private void btnShowTestImage_Click(object sender, System.EventArgs e)
		{
			FormTestImage formTestImage = new FormTestImage();
			formTestImage.ShowDialog();
		}

		/// <summary>
		/// The gear flag is flipped first. The rack stepper is then initialised with the reagent
		/// positions and rack speed for that type: 500 for the new type, 150 for the old. The vial
		/// positions come from the same sources as buttonInitialize. The finally re-enables the
		/// panel and timer1 and writes captions for the selected type, even if the command throws.
		/// </summary>
		private void btnSetXZGear_Click(object sender, System.EventArgs e)
		{
			XZGearOldType = !XZGearOldType;
			try
			{
				panelSetXZGear.BackColor = Color.Red;
				lblXZGear.Text = "Resetting ...";
				btnSetXZGear.Text = "...";
				panelSetXZGear.Enabled = false;
				btnSetXZGear.Visible = false;
				Application.DoEvents();
				Cursor.Current = Cursors.WaitCursor;

				InitializeCommandRackStepper command = new InitializeCommandRackStepper();
				if(XZGearOldType == false)
				{
					command.reagentAnalysisPosition = 1135496;
					command.reagentLoadPosition = 1182288;
					command.reagentMixPosition = 1039504;
					command.vialLoadPosition =  ((uint) numericUpDownVialLoadPosition.Value)*100;
					command.vialAnalysisPosition = VialAnalysisPosition;
					command.vialLockPosition = VialLockPosition;
					speedReagentRack = 500;
				}
				else if(XZGearOldType == true)
				{
					command.reagentAnalysisPosition = 1125000;
					command.reagentLoadPosition = 1140000;
					command.reagentMixPosition = 1086416;
					command.vialLoadPosition =  ((uint) numericUpDownVialLoadPosition.Value)*100;
					command.vialAnalysisPosition = VialAnalysisPosition;
					command.vialLockPosition = VialLockPosition;
					speedReagentRack = 150;
				}
				DoRunCommand(command);
				Cursor.Current = Cursors.Default;
				CheckError(Motors.DirectionXMotor, (ErrorCodes) command.errorcode, "Initialize command error");
			}
			finally
			{
				timer1.Enabled = true;
				if(XZGearOldType == true)
				{
					btnSetXZGear.Text = "Set New XZ Gear";
					lblXZGear.Text = "Old type XZ Gear selected";
				}
				else
				{
					btnSetXZGear.Text = "Set Old XZ Gear";
					lblXZGear.Text = "New type XZ Gear selected";
				}
				panelSetXZGear.BackColor = Color.LawnGreen; 
				panelSetXZGear.Enabled = true;
				btnSetXZGear.Visible = true;
				if(fanControl1.On == true)
					fanControl1.On = true;
			}
		}

		/// <summary>
		/// Overwrites the shared speedSyr and rampSyr, so later manual syringe moves use these
		/// values too. Syringe.Aspirate then runs on the calling thread, not on a new one.
		/// </summary>
		public void Aspirate(uint speed, uint ramp, uint volume)
		{
			speedSyr = speed;
			rampSyr = ramp;
			Syringe.steps = (uint) ((double) volume*MotorFactorSyr);
			Syringe.Aspirate();
		}

		public void Dispense(uint speed, uint ramp, uint volume)
		{
			speedSyr = speed;
			rampSyr = ramp;
			Syringe.steps = (uint) ((double) volume*MotorFactorSyr);
			Syringe.Dispense();
		}

		/// <summary>
		/// Order matters: set the valve to loading, aspirate the volume from
		/// numericUpDownWashPumpVolume, set the valve to dispensing, empty by homing the wash
		/// syringe, set the valve back to loading, then start the waste pump. Only the waste pump
		/// runs on its own thread; every earlier step blocks the caller.
		/// </summary>
		public void Flush()
		{
			SetWashValveCommand command = new SetWashValveCommand();
			command.loadingWashSyringe = true;
			DoRunCommand(command);

			WashSyringe.steps = (uint) ((double) numericUpDownWashPumpVolume.Value*MotorFactorWash);
			WashSyringe.Aspirate();
			command.loadingWashSyringe = false;
			DoRunCommand(command);
			WashSyringe.GoToHomeWashSyr();
			command.loadingWashSyringe = true;
			DoRunCommand(command);
			RunWastePump();
		}

		/// <summary>
		/// Starts the same instance pump method as the flush button, on the shared thread field.
		/// </summary>
		public void RunWastePump()
		{
			threadWashWasteMotor = new Thread(new ThreadStart(washWasteMotor.DoPump));
			threadWashWasteMotor.Start();
		}

		private void btnDevelopmentForm_Click(object sender, System.EventArgs e)
		{
			// A new development form is created on each click and shown modally, so this handler
			// returns only when that form closes.
			formDevelopment = new frmDevelopment(this);
			formDevelopment.ShowDialog();
		}

	}
}
