/*
 * Runs the bench's mechanical and diagnostic tests through a partial Form1. Motor sequences move
 * X, Z, the syringes, valves and racks through MechanicalTestMotors, and each step is wrapped in
 * DoBreak; a true result from DoBreak abandons the rest of the sequence. The isTesting and
 * tryingToBreak flags connect the Test button to the running loops. A timer polls the remote host
 * text, the RS232 timeout, temperatures and binary inputs. The AD log loop keeps running while
 * IsLogging stays true, and Application.DoEvents lets a second button click clear that flag.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.Xml;
using MILEDEX.AdapterLibrary;
using MILEDEX.Commands;
using MILEDEX.Calculations;
using IscusAdapter;
using MILEDEX;

using System.Text;
using MILEDEX.Common;
using MILEDEX.WinCEControls;
using MILEDEX.Printer.XE_50;

using System.Xml.Xsl;

namespace IscusTest
{
	partial class Form1
	{
		#region recording macro

		/// <summary>
		/// Setting this to true clears MacroString, so every new recording starts empty. Setting it
		/// to false keeps the recorded text.
		/// </summary>
		internal static bool RecordingMacro
		{
			get { return Form1.recordingMacro; }
			set 
			{
				if (value == true)
					Form1.MacroString = "";
				Form1.recordingMacro = value; 
			}
		}

		/// <summary>
		/// Returns true only if s parses as XML, deserializes to a command and DoRunCommand
		/// completes. An empty string returns false without trying, and any exception on the way is
		/// swallowed and also gives false.
		/// </summary>
		static bool CheckAndRun(string s)
		{
			if(s.Length > 0) 
			{
				try 
				{
					// Loading s into an XmlDocument first makes non-XML text throw here, before
					// CommandFactory sees it.
					XmlDocument xDoc = new XmlDocument();
					xDoc.LoadXml(s);
					int A = 0;
					MILEDEX.Commands.Command theCommand = MILEDEX.Commands.CommandFactory.DeSerialize(s, out A);
					DoRunCommand(theCommand);
					return true;
				} 
				catch
				{
				}
			}
			return false;
		}


		#endregion // recording macro

		// BEGIN ZENRARIO CODE

		public bool GoToReagent(int aReagent)
		{
			// Homes Z first so the cannula is raised before any X travel. A reagent number outside
			// 1–5 skips the X move but leaves result true, so Z is still lowered at the current X
			// position.
			if (DoBreak("GoToHomeZ in GoToReagent", MechanicalTestMotors.GoToHomeZ()))
				return false;
			bool result = true;
			switch (aReagent)
			{
				case 1:
					// The reagent X targets step down by 58368 counts each: 1469440 − 58368 =
					// 1411072 for reagent 2, and so on down to 1235968 for reagent 5.
					result = !DoBreak("GoToX reagent 1", MechanicalTestMotors.GoToX(1469440));
					break;
				case 2:
					result = !DoBreak("GoToX reagent 2", MechanicalTestMotors.GoToX(1411072));
					break;
				case 3:
					result = !DoBreak("GoToX reagent 3", MechanicalTestMotors.GoToX(1352704));
					break;
				case 4:
					result = !DoBreak("GoToX reagent 4", MechanicalTestMotors.GoToX(1294336));
					break;
				case 5:
					result = !DoBreak("GoToX reagent 5", MechanicalTestMotors.GoToX(1235968));
					break;
			}
			if (!result)
				return false;
			// MoveZCannula runs before the fixed MoveZ, so the final depth is the MoveZCannula
			// position plus 106240 counts.
			if (DoBreak("MoveZCannula", MechanicalTestMotors.MoveZCannula()))
				return false;
			if (DoBreak("MoveZ into reagent", MechanicalTestMotors.MoveZ(106240))) // 1.9 mm
				return false;
			return true;
		}
		/// <summary>
		/// Follows the same home‑Z, X, cannula, Z order as GoToReagent. Its X target, 1177600, is
		/// one more 58368-count step past reagent 5.
		/// </summary>
		public bool GoToCalibrator()
		{
			if (DoBreak("GoToHomeZ in GoToCalibrator", MechanicalTestMotors.GoToHomeZ()))
				return false;
			if (DoBreak("GoToX calibrator", MechanicalTestMotors.GoToX(1177600)))
				return false;
			if (DoBreak("MoveZCannula", MechanicalTestMotors.MoveZCannula()))
				return false;
			if (DoBreak("MoveZ into calibrator", MechanicalTestMotors.MoveZ(106240))) // 1.9 mm
				return false;
			return true;
		}
		/// <summary>
		/// Alternates between reagents 1 and 3 and repeats for as long as GoToWashBin returns true.
		/// A failed reagent move returns at once.
		/// </summary>
		private void CannulaSensorTest()
		{
			buttonMechanicalTest.Text = "Stop";
			buttonMechanicalTest.Refresh();
			isTesting = true;
			do
			{
				if (!GoToReagent(1))
					return;
				if (!GoToReagent(3))
					return;
			} while (GoToWashBin());
		}
		/// <summary>
		/// Homes Z, the vial rack, X, the syringe and the wash syringe before setting isTesting. It
		/// then repeats the outer loop without limit, with 10 middle iterations of 10 inner
		/// pipetting cycles each, so 100 aspirate-and-wash cycles run per outer pass.
		/// </summary>
		private void DoTest()
		{
			buttonMechanicalTest.Text = "Stop";
			buttonMechanicalTest.Refresh();
			AddToLog("");
			AddToLog("Mechanical test started");
            if (DoBreak("GoToHomeZ", MechanicalTestMotors.GoToHomeZ()))
                return;
            if (DoBreak("Move vial rack to load position", MechanicalTestMotors.VialMotor(RackPosition_enum.load_position)))
                return;
            if (DoBreak("GoToHomeX", MechanicalTestMotors.GoToHomeX()))
				return;
			if (!GoToWashBin())
				return;
			if (DoBreak("GoToHomeSyr", MechanicalTestMotors.GoToHomeSyr()))
				return;
			if (DoBreak("Empty wash syringe", MechanicalTestMotors.GoToHomeWash()))
				return;
			if (DoBreak("Wash valve to load position", MechanicalTestMotors.WashValve(true)))
				return;
			// The flag is set only after initialisation succeeds. From here on, a button click
			// requests a stop instead of starting a new test.
			isTesting = true;
			int outerLoopCounter = 1;
			do
			{
				AddToLog(String.Format("---------------------- Outer loop, iteration {0} ----------------------", outerLoopCounter));
				outerLoopCounter++;
				// Each outer pass brings the reagent rack to load position and mixes once before
				// the 100 cycles start.
				if (DoBreak("Reagent rack to load position", MechanicalTestMotors.RackMotor(RackPosition_enum.load_position)))
					return;
				if (DoBreak("Mixing", MechanicalTestMotors.Mix()))
					return;
				for (int middleLoopCounter = 0; middleLoopCounter < 10; middleLoopCounter ++)
				{
					AddToLog(String.Format(" Middle loop, iteration {0}", middleLoopCounter + 1));
					if (DoBreak("Move vial rack to load position", MechanicalTestMotors.VialMotor(RackPosition_enum.load_position)))
						return;
					if (DoBreak("Move vial rack to analysis position", MechanicalTestMotors.VialMotor(RackPosition_enum.analysis_position)))
						return;
					for (int innerLoop = 0; innerLoop < 10; innerLoop++)
					{
						AddToLog(String.Format("  Inner loop, iteration {0}", innerLoop + 1));
						if (DoBreak("Wavelength=VIS", MechanicalTestMotors.SetWaveLength(WavelengthNames.WavelengthVIS)))
							return;
						if (DoBreak("Wash valve to load position", MechanicalTestMotors.WashValve(true)))
							return;
						if (!GoToVial(1))
							return;
						if (!GoToReagent(1))
							return;
						if (DoBreak("Aspirate 50 ul", MechanicalTestMotors.Aspirate((int)500)))
							return;
						if (!GoToWashBin())
							return;
						// Switches to black and empties the pipetting syringe at the wash bin. It
						// then aspirates wash liquid, switches the valve, pushes the liquid out
						// and runs the waste pump. The valve goes back to load position at the
						// start of the next cycle.
						if (DoBreak("Wavelength=Black", MechanicalTestMotors.SetWaveLength(WavelengthNames.WavelengthBlack)))
							return;
						if (DoBreak("GoToHomeSyr", MechanicalTestMotors.GoToHomeSyr()))
							return;
						if (DoBreak("Aspirate 300 ul wash", MechanicalTestMotors.AspirateWash((int)3000)))
							return;
						if (DoBreak("Wash valve to wash", MechanicalTestMotors.WashValve(false)))
							return;
						if (DoBreak("Empty wash syringe", MechanicalTestMotors.GoToHomeWash()))
							return;
						if (DoBreak("Waste pump", MechanicalTestMotors.RunWastePump()))
							return;
					}
					// Passes NoError, so whether the loop stops depends only on DoBreak itself.
					// This gives a stop check after every 10 inner cycles.
					if (DoBreak("", ErrorCodes.NoError))
						return;
				}
			} while (!DoBreak("", ErrorCodes.NoError));
		}
		/// <summary>
		/// Runs the whole test synchronously, then clears both flags and restores the button text.
		/// This happens however DoTest returned, and the abort line is logged on every return.
		/// </summary>
		private void Test(object sender, System.EventArgs e)
		{
			DoTest();
			tryingToBreak = false;
			isTesting = false;
			buttonMechanicalTest.Text = "Test";
			AddToLog("Test aborted by user");
		}

		/// <summary>
		/// A single button serves as start and stop. A click while testing only sets tryingToBreak,
		/// and further clicks are ignored until Test clears that flag. Invoke runs Test
		/// synchronously on the form's thread.
		/// </summary>
		private void buttonMechanicalTest_Click(object sender, System.EventArgs e)
		{
			if (tryingToBreak)
				return;

			if (isTesting)
			{
				tryingToBreak = true;
				return;
			}
			Invoke(new EventHandler(Test));
		}
		/// <summary>
		/// Fills the shared speed/ramp dialog before ShowDialog. A defRamp of 0 hides the ramp
		/// controls and leaves their range and value untouched, so callers without a ramp pass 0.
		/// </summary>
		private void SetSpeedRampControls(string motorDescription, int minSpeed, int maxSpeed, int minRamp, int maxRamp, uint defSpeed, uint defRamp)
		{
			formSpeedRamp.sipNumericUpDownSpeed.Minimum = minSpeed;
			formSpeedRamp.sipNumericUpDownSpeed.Maximum = maxSpeed;
			formSpeedRamp.sipNumericUpDownSpeed.Value = (int)defSpeed;
			// For example, the waste pump passes 0 here, so its dialog title reads "Speed for
			// Waste pump" and shows only the speed box.
			if (defRamp == 0)
			{
				formSpeedRamp.Text = "Speed for " + motorDescription;
				formSpeedRamp.sipNumericUpDownRamp.Visible = false;
				formSpeedRamp.transparentLabelRamp.Visible = false;
			}
			else
			{
				formSpeedRamp.Text = "Speed and Ramp for " + motorDescription;
				formSpeedRamp.sipNumericUpDownRamp.Visible = true;
				formSpeedRamp.transparentLabelRamp.Visible = true;
				formSpeedRamp.sipNumericUpDownRamp.Minimum = minRamp;
				formSpeedRamp.sipNumericUpDownRamp.Maximum = maxRamp;
				formSpeedRamp.sipNumericUpDownRamp.Value = (int)defRamp;
			}
		}

		private void buttonZSpeedRamp_Click(object sender, System.EventArgs e)
		{
			SetSpeedRampControls("Z", 50, 2000, 100, 30000, speedZ, rampZ);
			if (formSpeedRamp.ShowDialog() == DialogResult.OK)
			{
				// Values are copied back only on OK; Cancel leaves speedZ and rampZ unchanged.
				speedZ = (uint)formSpeedRamp.sipNumericUpDownSpeed.Value;
				rampZ = (uint)formSpeedRamp.sipNumericUpDownRamp.Value;
			}
		}

		private void buttonXSpeedRamp_Click(object sender, System.EventArgs e)
		{
			SetSpeedRampControls("X", 50, 2000, 100, 30000, speedX, rampX);
			if (formSpeedRamp.ShowDialog() == DialogResult.OK)
			{
				speedX = (uint)formSpeedRamp.sipNumericUpDownSpeed.Value;
				rampX = (uint)formSpeedRamp.sipNumericUpDownRamp.Value;
			}
		}

		private void buttonSyrSpeedRamp_Click(object sender, System.EventArgs e)
		{
			// The syringe allows speeds from 1 to 6000, a wider range than the 50–2000 used for X
			// and Z.
			SetSpeedRampControls("Syringe", 1, 6000, 100, 30000, speedSyr, rampSyr);
			if (formSpeedRamp.ShowDialog() == DialogResult.OK)
			{
				speedSyr = (uint)formSpeedRamp.sipNumericUpDownSpeed.Value;
				rampSyr = (uint)formSpeedRamp.sipNumericUpDownRamp.Value;
			}
		}

		private void buttonWashSpeedRamp_Click(object sender, System.EventArgs e)
		{
			SetSpeedRampControls("Wash", 50, 2400, 100, 30000, speedWash, rampWash);
			if (formSpeedRamp.ShowDialog() == DialogResult.OK)
			{
				speedWash = (uint)formSpeedRamp.sipNumericUpDownSpeed.Value;
				rampWash = (uint)formSpeedRamp.sipNumericUpDownRamp.Value;
			}
		}

		/// <summary>
		/// The vial and reagent racks share one dialog. The result is written to both sets of
		/// fields, so the two racks always hold equal speed and ramp after OK.
		/// </summary>
		private void buttonVialRackSpeed_Click(object sender, System.EventArgs e)
		{
			SetSpeedRampControls("Vial/Reagent rack", 0, 600, 100, 30000, speedVialRack, rampVialRack);
			if (formSpeedRamp.ShowDialog() == DialogResult.OK)
			{
				speedVialRack = (uint)formSpeedRamp.sipNumericUpDownSpeed.Value;
				speedReagentRack = speedVialRack;
				rampVialRack = (uint)formSpeedRamp.sipNumericUpDownRamp.Value;
				rampReagentRack = rampVialRack;
			}
		}

		private void buttonWasteSpeed_Click(object sender, System.EventArgs e)
		{
			// Only the speed is read back, because the ramp controls were hidden by the 0 default
			// ramp.
			SetSpeedRampControls("Waste pump", 0, 100, 100, 30000, speedWaste, 0);
			if (formSpeedRamp.ShowDialog() == DialogResult.OK)
			{
				speedWaste = (uint)formSpeedRamp.sipNumericUpDownSpeed.Value;
			}
		}

		private void buttonPrint_Click(object sender, EventArgs e)
		{
            // Sends a title line, five passes of byte values 65 through 122, the current time and
            // three line feeds. The byte loop ends because 123 still fits in a byte.
            try
            {
                if (printer != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    printer.PrintLine("Iscus Printer Test");
                    for (byte i = 65; i < 123; i++)
                        printer.PutByte(i);
                    for (byte i = 65; i < 123; i++)
                        printer.PutByte(i);
                    for (byte i = 65; i < 123; i++)
                        printer.PutByte(i);
                    for (byte i = 65; i < 123; i++)
                        printer.PutByte(i);
                    for (byte i = 65; i < 123; i++)
                        printer.PutByte(i);
                    printer.PrintLine(DateTime.Now.ToString());
                    printer.LineFeed();
                    printer.LineFeed();
                    printer.LineFeed();
                }
                else
                {
                    MessageBox.Show("Printer not activated");
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset here before the message box so the box is not shown under a
                // wait cursor. finally resets it again on every path.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Printer error: " + ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// act on remote host string change
			if (RemoteHostString == this.textRemoteHost.Text)
			{
				// Each tick where the text box matches RemoteHostString refreshes this timestamp.
				// An edit is therefore overwritten only after it has differed for more than 10
				// seconds.
				LastTimeForGoodRemoteHostString = DateTime.Now;
			}
			if (RemoteHostString != this.textRemoteHost.Text && DateTime.Now > LastTimeForGoodRemoteHostString.AddSeconds(10))
			{
				// The restored value is marked in light green.
				this.textRemoteHost.Text = RemoteHostString;
				this.textRemoteHost.BackColor = Color.LightGreen;
			}

			// - begin automated test
			if (automatedTest && programStartTime.AddSeconds(5) < DateTime.Now)
			{
				// Clearing the flag first makes the automated test start only once, 5 seconds
				// after programStartTime.
				automatedTest = false;
				buttonMechanicalTest_Click(sender, e);
			}

			// - check rs232 timeout
			if (comm != null && RS232DateTime.AddSeconds(5) < DateTime.Now)
			{
				// If RS232DateTime has not been refreshed for 5 seconds, the adapter connection is
				// disposed. Setting comm to null stops this check from firing again on later
				// ticks.
				comm.Dispose();
				comm = null;
				MessageBox.Show("RS232 timeout, please check adapter");
			}
			if (checkBoxAutoreadTemperature.Checked)
			{
				// Selects the chassis temperature source before reading one value from it. The
				// reading is shown in hundredths of a degree, so 2347 is displayed as 23.5 °C.
				ConfigMeasureCommand configMeasureCommand = new ConfigMeasureCommand();
				configMeasureCommand.aMeasurementSource = MeasurementSource.chassis_temperature_sensor;
				DoRunCommand(configMeasureCommand);
				GetMeasurementCommand getMeasureCommand = new GetMeasurementCommand();
				getMeasureCommand.Values = new uint[1];
				getMeasureCommand.Times = new uint[1];
				getMeasureCommand.theMeasurementSource = MeasurementSource.chassis_temperature_sensor;
				DoRunCommand(getMeasureCommand);
				if (getMeasureCommand.errorcode == (uint)ErrorCodes.NoError)
				{
					this.checkBoxAutoreadTemperature.Text = String.Format("Measurement Cell Temperature = {0} °C", (getMeasureCommand.Values[0] / 100.0).ToString("F1"));
				}
			}

			if (cbTemperatureSerial.Checked)
			{
				// The serial temperature is requested at most every 2 seconds. The last known
				// value is shown on every tick in tenths of a degree, so 253 is displayed as 25.3
				// °C.
				if (DateTime.Now > LastTemperatureRequest.AddSeconds(2))
				{
					theVialDetector.AskForTemperature();
					LastTemperatureRequest = DateTime.Now;
				}
				this.cbTemperatureSerial.Text = String.Format("Temperature = {0} °C", (theVialDetector.Temperature / 10.0).ToString());
			}

			if (!checkBoxBinaryIn.Checked)
				return;
			GetBinaryInCommand getBinaryInCommand = new GetBinaryInCommand();
			DoRunCommand(getBinaryInCommand);
			if (getBinaryInCommand.errorcode != (uint)ErrorCodes.NoError)
				return;
			uint pattern = getBinaryInCommand.ValuePattern;
			// Exchanges the vial-home and rack-not-ok bits before display. Bits 0 and 5 are
			// cleared and the other pattern is added back, which works as a swap only while both
			// patterns lie within those two bits.
			bool swap = ((pattern & Parameters.VIAL_HOME_POSITION_PATTERN) != 0);
			bool swap1 = ((pattern & Parameters.RACK_NOT_OK_PATTERN) != 0);
			pattern &= 0xFFFFFFDE;
			if (swap)
				pattern += Parameters.RACK_NOT_OK_PATTERN;
			if (swap1)
				pattern += Parameters.VIAL_HOME_POSITION_PATTERN;
			StringBuilder stringBuilder = new StringBuilder();
			// Writes bit 0 first, with a space after every fourth bit. A pattern of 0x11 therefore
			// starts "1000 1000 0000".
			for (int i = 0; i < 32; i++)
			{
				if ((pattern & (1 << i)) > 0)
					stringBuilder.Append("1");
				else
					stringBuilder.Append("0");
				if (i % 4 == 3)
					stringBuilder.Append(" ");
			}
			labelSensorStatus.Text = stringBuilder.ToString();

			// The timer is disabled before the noise test or test picture starts so later ticks do
			// not start them again. Both checks are reached only when binary-in display is on and
			// the read succeeded.
			if (autoStart == true)
			// - begin automated test
			{
				timer1.Enabled = false;
				btnNoise_Click(sender, e);
			}
			if (autoTestPicture == true)
			// - begin automated test
			{
				timer1.Enabled = false;
				btnShowTestImage_Click(sender, e);
			}
		}




		private void buttonIscusMix_Click(object sender, System.EventArgs e)
		{
			// Mixes at twice the reagent rack speed with 3 tilts and a 5000 timeout. CheckError
			// shows a message box only if the command reports an error.
			MixReagentCommand mixReagentCommand = new MixReagentCommand();
			mixReagentCommand.Speed = speedReagentRack * 2;
			mixReagentCommand.Tilts = 3;
			mixReagentCommand.Timeout = 5000;
			DoRunCommand(mixReagentCommand);
			ErrorCodes errorCode = CheckError(Motors.DirectionZMotor, (ErrorCodes)mixReagentCommand.errorcode, "Mix error");
		}

		private void numericUpDownLCDBacklight_ValueChanged(object sender, System.EventArgs e)
		{
			// backlight is only set with button
		}

		/// <summary>
		/// The percentage sent to CA is a darkness value: 100 is darkest and 0 is brightest. Each
		/// button is disabled at its end of the range.
		/// </summary>
		private void DoSetLCDBacklight(uint percentage)
		{
			buttonLCDDarker.Enabled = percentage != 100;
			buttonLCDLighter.Enabled = percentage != 0;
			ErrorCodes errorCode = (ErrorCodes)CA.SetLCDBackLight(percentage);
			if (errorCode != ErrorCodes.NoError)
				MessageBox.Show(errorCode.ToString(), "SetLCDBacklight Error");
			// The value read back goes into the local parameter, not into LCDBacklight. It is
			// shown as brightness: a read value of 30 displays "LCDBacklight = 70%".
			errorCode = (ErrorCodes)CA.GetLCDBackLight(ref percentage);
			if (errorCode == ErrorCodes.NoError)
			{ 
				this.labelLCDBacklight.Text = String.Format("LCDBacklight = {0}%", 100 - percentage);
			}
			else
			{
				MessageBox.Show(errorCode.ToString(), "GetLCDBacklight Error");
			}
		}

		private void buttonLCDDarker_Click(object sender, System.EventArgs e)
		{
			// make lcd backlight darker
			if (LCDBacklight <= 90)
				LCDBacklight += 10;
			else
				LCDBacklight = 100;
			DoSetLCDBacklight(LCDBacklight);
		}

		private void buttonLCDLighter_Click(object sender, System.EventArgs e)
		{
			// make lcd backlight lighter
			if (LCDBacklight >= 10)
				LCDBacklight -= 10;
			else
				LCDBacklight = 0;
			DoSetLCDBacklight(LCDBacklight);
		}

		private void numericUpDownSampleFactor_ValueChanged(object sender, System.EventArgs e)
		{
			// Stores the new sample factor in CA, then re-applies the current source through the
			// combo handler so the change takes effect. A source is chosen first if none is
			// selected.
			CA.sampleFactor = (uint)this.numericUpDownSampleFactor.Value;
			if (this.comboBoxSource.SelectedIndex < 0)
				this.comboBoxSource.SelectedIndex = 4; // temperature
			comboBoxSource_SelectedIndexChanged(sender, e);
		}

		private void buttonStatusSyringePump_Click(object sender, System.EventArgs e)
		{
			GetMotorPositionCommand getMotorPositionCommand = new GetMotorPositionCommand();
			getMotorPositionCommand.motor = MILEDEX.Commands.Motors.PipettingSyringeMotor;
			DoRunCommand(getMotorPositionCommand);
			// Deviation is Position − Encoder × 38.4. For example, Position 3840 with Encoder 99
			// gives 3840 − 3801.6 = 38.4.
			double deviation = getMotorPositionCommand.Position - getMotorPositionCommand.Encoder * 38.4;
			MessageBox.Show("Syringe-position = " + getMotorPositionCommand.Position 
				+ "\nSyringe-encoder = " + getMotorPositionCommand.Encoder 
				+"\nDeviation = " + deviation.ToString("F1"), "Syringe-motor");
		}

		private void buttonWashPumpStatus_Click(object sender, System.EventArgs e)
		{
			GetMotorPositionCommand getMotorPositionCommand = new GetMotorPositionCommand();
			getMotorPositionCommand.motor = MILEDEX.Commands.Motors.WashSyringeMotor;
			DoRunCommand(getMotorPositionCommand);
			double deviation = getMotorPositionCommand.Position - getMotorPositionCommand.Encoder * 38.4;
			MessageBox.Show("Wash Pump-position = " + getMotorPositionCommand.Position 
				+ "\nWash Pump-encoder = " + getMotorPositionCommand.Encoder 
				+ "\nDeviation = " + deviation.ToString("F1"), "Wash Pump-motor");
		}

		/// <summary>
		/// Returns errorCode unchanged and shows a message only when it is not NoError. For
		/// DeviationInPosition it first reads the motor's position and encoder, and appends them
		/// and their deviation, using the same 38.4 factor.
		/// </summary>
		private static ErrorCodes CheckError(Motors motor, ErrorCodes errorCode, string text)
		{
			string errorString = errorCode.ToString();
			if (errorCode == ErrorCodes.DeviationInPosition)
			{
				GetMotorPositionCommand getMotorPositionCommand = new GetMotorPositionCommand();
				getMotorPositionCommand.motor = motor;
				DoRunCommand(getMotorPositionCommand);
				double deviation = getMotorPositionCommand.Position - getMotorPositionCommand.Encoder * 38.4;
				errorString = errorString + "\nMotor-position = " + getMotorPositionCommand.Position
					+ "\nEncoder = " + getMotorPositionCommand.Encoder
					+ "\nDeviation = " + deviation.ToString("F1");
			}
			if (errorCode != ErrorCodes.NoError)
				MessageBox.Show(errorString, text);
			return errorCode;
		}

		private void checkBoxAutoreadTemperature_CheckStateChanged(object sender, EventArgs e)
		{
			// Restores the short caption when auto-read is switched off, because the tick only
			// writes the caption while the box is checked.
			if (!checkBoxAutoreadTemperature.Checked)
				checkBoxAutoreadTemperature.Text = "Temp";
		}

		private void Form1_Closing(object sender, CancelEventArgs e)
		{
			// The timer is stopped first so no tick can use the printer or the dc connection while
			// they close.
			this.timer1.Enabled = false;
			if (printer != null)
			{
				printer.Close();
			}
			if (dc != null)
				dc.Close();
		}
		private void buttonReset_Click(object sender, EventArgs e)
		{
			ResetCommand resetCommand = new MILEDEX.Commands.ResetCommand();
			DoRunCommand(resetCommand);
		}

		public void SetFilter(WavelengthNames theFilter)
		{
			// Any other wavelength leaves the radio buttons as they are.
			switch (theFilter)
			{
				case WavelengthNames.WavelengthBlack:
					rbBlack.Checked = true;
					break;
				case WavelengthNames.WavelengthVIS:
					rbVIS.Checked = true;
					break;
				case WavelengthNames.WavelengthUV:
					rbUV.Checked = true;
					break;
			}
		}

		public void ToggleLog(bool on)
		{
			this.IsLogging = on;
		}

		/// <summary>
		/// Reads one value per pass until IsLogging turns false. Each reading becomes 1000 × log10
		/// of its ratio to the first reading, and a fit runs over a sliding window of the last 30
		/// samples. The list gets one entry per successful read. Res2Sum is NaN for the first 29
		/// entries and holds the fit residual after that.
		/// </summary>
		public List<Res2SumObject> NoiseRes2Sums(int measurementCycles, MeasurementSource measurementSource)
		{
			uint xi = 0;
			double[] measurements = new double[30];
			uint[] times = new uint[30];
			uint[] xt = new uint[30];
			List<Res2SumObject> ret = new List<Res2SumObject>();
			buttonLogAD.Text = "Stop Log";
			PolynomialFit poly = new PolynomialFit();
			GetMeasurementCommand getMeasureCommand = new GetMeasurementCommand();
			getMeasureCommand.Values = new uint[1];
			getMeasureCommand.Times = new uint[1];
			getMeasureCommand.theMeasurementSource = measurementSource;
			double measurementX;
			uint startTime = 0;
			uint time = 0;
			// This becomes the first measurement (xi == 0). Every stored value is relative to it,
			// so the first sample always stores log10(1) × 1000 = 0.
			double filterStartValue = 1;
			int countGood = 0;
			int countMedium = 0;
			int countBad = 0;
			// A residual sum up to 0.01 counts as good, up to 0.02 as medium, and above that as
			// bad.
			double limitGood = 0.01;
			double limitMedium = 0.02;

			if (dc != null)
			{
				dc.SendText("msec\tVolt\tCounts\r\n");
			}

			uint logRead = 0;
			DateTime endWait = DateTime.Now;
			while (this.IsLogging)
			{


				endWait = DateTime.Now;
				DoRunCommand(getMeasureCommand);
				if (getMeasureCommand.errorcode == (uint)ErrorCodes.NoError)
				{
					measurementX = CA.DoubleFromDetector(getMeasureCommand.Values[0]);
					if (startTime == 0)
					{
						startTime = getMeasureCommand.Times[0];
					}
					// Times are made relative to the first successful reading's device time.
					time = getMeasureCommand.Times[0] - startTime;
					int i;
					// The sliding branch starts from the 31st good reading. After the 30th
					// reading, xi is 29 but ret.Count is exactly 29 at the check, so the 30th goes
					// through the else branch.
					if (xi == 29 && ret.Count > 29)
					{
						xt[0] = 0;
						// Shifts the window left by one and rebuilds xt relative to the new oldest
						// time. This keeps the fit's time axis starting at 0.
						for (i = 0; i < 29; i++)
						{
							measurements[i] = measurements[i + 1];
							times[i] = (uint)times[i + 1];
							xt[i] = (uint)(times[i] - times[0]);
						}
						// A non-positive ratio cannot take a logarithm, so it is stored as 1000
						// instead.
						if (measurementX / filterStartValue > 0)
						{
							measurements[xi] = 1000 * Math.Log10(measurementX / filterStartValue);
						}
						else
						{
							measurements[xi] = 1000;
						}
						times[xi] = (uint)time;
						xt[xi] = (uint)(time - times[0]);
						poly.FindABCD(measurements, xt);

						Res2SumObject aResultSample = new Res2SumObject(time, measurementX, getMeasureCommand.Values[0], poly.Res2Sum);
						ret.Add(aResultSample);

						// Only readings in the sliding branch are graded. The first fitted sample,
						// made in the else branch, is not counted.
						if (poly.Res2Sum <= limitGood)
							++countGood;
						else if (poly.Res2Sum <= limitMedium)
							++countMedium;
						else
							++countBad;

						// Goes through Invoke so the counters are updated on formR2S's own thread. A log
						// started from this form's Start Log button has no formR2S.
						if (formR2S != null)
						{
							formR2S.Invoke(new FormR2S.UpdateCounterDelegate(formR2S.UpdateCounter), new object[] { logRead });
							formR2S.Invoke(new FormR2S.SetPrognosisFieldsDelegate(formR2S.SetPrognosisFields), new object[] { countGood, countMedium, countBad });
						}

						if (dc != null)
						{
							dc.SendText(String.Format("{0}\t{1:F4}\t{2}\t{3}\r\n", time.ToString(), measurementX.ToString(), getMeasureCommand.Values[0].ToString(), poly.Res2Sum.ToString("F4")));
						}
					}
					else
					{
						if (xi == 0)
							filterStartValue = measurementX;
						if (measurementX / filterStartValue > 0)
						{
							measurements[xi] = 1000 * Math.Log10(measurementX / filterStartValue);
						}
						else
						{
							measurements[xi] = 1000;
						}
						times[xi] = (uint)time;
						xt[xi] = (uint)(time - times[0]);
						// Readings 1 to 29 fill the window without a fit and get a NaN residual.
						// The 30th fills index 29 and gets the first fit.
						if (xi < 29)
						{
							++xi;
							Res2SumObject aResultSample = new Res2SumObject(time, measurementX, getMeasureCommand.Values[0], double.NaN);
							ret.Add(aResultSample);
							if (dc != null)
							{
								dc.SendText(String.Format("{0}\t{1:F4}\t{2}\r\n", time.ToString(), measurementX.ToString(), getMeasureCommand.Values[0].ToString()));
							}
						}
						else
						{
							xi = 29;
							poly.FindABCD(measurements, xt);

							Res2SumObject aResultSample = new Res2SumObject(time, measurementX, getMeasureCommand.Values[0], poly.Res2Sum);
							ret.Add(aResultSample);

							if (dc != null)
							{
								dc.SendText(String.Format("{0}\t{1:F4}\t{2}\t{3}\r\n", time.ToString(), measurementX.ToString(), getMeasureCommand.Values[0].ToString(), poly.Res2Sum.ToString("F4")));
							}
						}
					}
				}
				else
				{
					if (dc != null)
						dc.SendText("Error:" + getMeasureCommand.errorcode.ToString() + "\r\n");
				}
				// Failed reads also count toward logRead. A measurementCycles value of 0 means the
				// loop runs until IsLogging is cleared elsewhere.
				++logRead;
				if (logRead >= measurementCycles && measurementCycles > 0)
				{
					this.IsLogging = false;
				}
				// Sample factors above 999 pace the loop to that many milliseconds per read,
				// counted from endWait. Smaller values give no wait and just one DoEvents call.
				// DoEvents is what lets a Stop Log click reach buttonLogAD_Click during the loop.
				if (this.numericUpDownSampleFactor.Value > 999)
				{
					while (DateTime.Now < endWait.AddMilliseconds((uint)this.numericUpDownSampleFactor.Value))
					{
						Application.DoEvents();
					}
				}
				else
				{
					Application.DoEvents();
				}
			}
			if (dc != null)
			{
				dc.SendText(String.Format("Logging stopped {0}\r\n", DateTime.Now.ToString()));
			}
            if (formR2S != null)
            {
                formR2S.ActivateForm();
            }
			return ret;
		}

		/// <summary>
		/// The first click sets IsLogging and stays inside NoiseRes2Sums until logging ends. A
		/// second click, handled through DoEvents in that loop, clears the flag and restores the
		/// button text. The first call then returns and reports the results.
		/// </summary>
		private void buttonLogAD_Click(object sender, EventArgs e)
		{
			this.IsLogging = !this.IsLogging;
			if (this.IsLogging)
			{
				if (this.comboBoxSource.SelectedIndex < 0)
					this.comboBoxSource.SelectedIndex = 4; // temperature
				// Combo text that matches no case keeps the detector signal default.
				MeasurementSource aMeasurementSource = MeasurementSource.detector_signal_sensor;
				switch (this.comboBoxSource.SelectedItem.ToString())
				{
					case "Detector Signal":
						aMeasurementSource = MeasurementSource.detector_signal_sensor;
						break;
					case "Detector Temperature":
						aMeasurementSource = MeasurementSource.detector_temperature_sensor;
						break;
					case "0 Volt":
						aMeasurementSource = MeasurementSource.voltage_0;
						break;
					case "5 Volt":
						aMeasurementSource = MeasurementSource.voltage_5;
						break;
					case "24 Volt":
						aMeasurementSource = MeasurementSource.voltage_24;
						break;
					case "Reference Voltage":
						aMeasurementSource = MeasurementSource.voltage_reference;
						break;
					case "Chassies Temperature":
						aMeasurementSource = MeasurementSource.chassis_temperature_sensor;
						break;
				}
				List<Res2SumObject> theResult = this.NoiseRes2Sums(0, aMeasurementSource);
				string stringResult = "";
				double countedSum = 0;
				double maxSum = Double.MinValue;
				int countedItems = 0;

				// NaN entries from the 29 warm-up samples are skipped. The mean and maximum cover
				// only fitted entries, and maxSum starts at Double.MinValue so the first fitted
				// value replaces it.
				for (int i = 0; i < theResult.Count; i++)
				{
					if (double.IsNaN(theResult[i].Res2Sum))
						continue;
					++countedItems;
					if (theResult[i].Res2Sum > maxSum)
						maxSum = theResult[i].Res2Sum;
					countedSum = countedSum + theResult[i].Res2Sum;
				}
				countedSum = countedSum / countedItems;
				stringResult = stringResult + String.Format("Mean = {0}\r\nMax = {1}\r\n", countedSum.ToString("F4"), maxSum.ToString("F4"));

				if (dc != null)
				{
					dc.SendText(stringResult);
					dc.SendText("\r\n");
				}
				// The summary box is shown only if at least one reading succeeded, but the summary
				// is sent to dc in every case.
				if (theResult.Count > 0)
				{
					MessageBox.Show(stringResult);
				}
			}
			else
			{
				buttonLogAD.Text = "Start Log";
			}
		}
	}
}
