/*
 * Drives the instrument's racks, cannula axes, syringes, wash valve, waste pump and detector from
 * a test form: each method builds one command object, fills in speed, ramp and target, runs it and
 * then reads its errorcode. VialMotor and XZ report failures in message boxes and push display
 * changes to the form through Invoke, while MechanicalTestMotors hands the error code back to its
 * caller instead. XZ keeps its move target, step count and last read X position in static fields,
 * so its composite moves set aPos or steps before they call GoToX, MoveZ or MoveZCannula.
 * DetectorSignal reads 240 detector samples, streams them as tab-separated text over TCP and shows
 * the same lines in a results dialog.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using MILEDEX.Commands;
using MILEDEX.Common;

namespace IscusTest
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
        public partial class VialMotor
        {
            /// <summary>
            /// Rack 2 is the vial rack; MechanicalTestMotors.RackMotor uses rack 1. Failures only show a message
            /// and never stop the caller.
            /// </summary>
            public static void MoveToLockPosition()
            {
                // Rack number 2 is the vial rack, moved with the vial rack speed and ramp; the
                // other moves in this class follow the same pattern and differ only in target
                // position and message title.
                MoveRackCommand cmd = new MoveRackCommand();
                cmd.RackNo = 2;
                cmd.Speed = speedVialRack;
                cmd.Ramp = rampVialRack;
                cmd.theRackPosition = RackPosition_enum.lock_position;
                RunCommand(cmd);

                // A nonzero code is cast to ErrorCodes so the message shows the enum name instead
                // of a bare number; the method then returns normally.
                if (cmd.errorcode != 0)
                {
                    MessageBox.Show(((ErrorCodes)cmd.errorcode).ToString(), "Vials to Lock Position error");
                }
            }

            public static void MoveToLoadPosition()
            {
                MoveRackCommand cmd = new MoveRackCommand();
                cmd.RackNo = 2;
                cmd.Speed = speedVialRack;
                cmd.Ramp = rampVialRack;
                cmd.theRackPosition = RackPosition_enum.load_position;
                RunCommand(cmd);

                if (cmd.errorcode != 0)
                {
                    MessageBox.Show(((ErrorCodes)cmd.errorcode).ToString(), "Vials to Load Position error");
                }
            }

            public static void MoveToAnalysisPosition()
            {
                MoveRackCommand cmd = new MoveRackCommand();
                cmd.RackNo = 2;
                cmd.Speed = speedVialRack;
                cmd.Ramp = rampVialRack;
                cmd.theRackPosition = RackPosition_enum.analysis_position;
                RunCommand(cmd);

                if (cmd.errorcode != 0)
                {
                    MessageBox.Show(((ErrorCodes)cmd.errorcode).ToString(), "Vials to Analysis Position error");
                }

                // The move command reports which vial positions changed; Invoke runs the dynamic
                // update on the form's UI thread, which needs myForm set by the constructor first.
                myForm.Invoke(new UpdateStatusControlVialsDelegate(myForm.UpdateStatusControlVialsDynamic), new Object[] { cmd.ChangeNotificationPattern });

                // The status query for set 2 runs even when the move failed, and its own errorcode
                // is not looked at before its pattern is shown.
                GetVialStatusCommand gr = new GetVialStatusCommand();
                gr.ReagentSet = 2;
                RunCommand(gr);

                myForm.Invoke(new UpdateStatusControlVialsDelegate(myForm.UpdateStatusControlVialsStatic), new Object[] { gr.StatusPattern });
            }

            public static void GoToHome()
            {
                GoToHomeCannulaCommand cmd = new GoToHomeCannulaCommand();
                // Homing of the vial rack goes through the cannula home command with the hatch
                // motor direction, but with the vial rack speed and ramp.
                cmd.direction = MovementDirection.DirectionHatchMotor;
                cmd.Ramp = rampVialRack;
                cmd.Speed = speedVialRack;

                RunCommand(cmd);

                if (cmd.errorcode != 0)
                {
                    MessageBox.Show(((ErrorCodes)cmd.errorcode).ToString(), "Vial/Hatch home - position error");
                }
            }

            /// <summary>
            /// The move methods are static but use myForm, so an instance must be built once before
            /// MoveToAnalysisPosition is called.
            /// </summary>
            public VialMotor(Form1 aForm)
            {
                myForm = aForm;
            }
        }
        
        public class DetectorSignal
        {
            public static void GetDetectorSignal()
            {
                // NoOfReadings and both arrays use the same count of 240, so each reading has a
                // matching timestamp at the same index.
                GetMeasurementCommand cmd = new GetMeasurementCommand();
                cmd.NoOfReadings = 240;
                cmd.Values = new uint[240];
                cmd.Times = new uint[240];
                DoRunCommand(cmd);

                if (cmd.errorcode == 0)
                {
                    // The TCP connection is made on the first successful read and kept in dc for
                    // later calls, so the greeting line with the connect time is sent only once.
                    if (dc == null)
                    {
                        dc = new TcpDataDispatchCentral();
                        dc.SetRemoteHost("analysis-host.example", 12000, String.Format("IscusTest connected {0}\r\n", DateTime.Now.ToString()));
                    }
                    // The column header goes out first, matching the three fields written for each
                    // sample below.
                    string s = "mVolt\tCounts\tmsec\r\n";
                    dc.SendText(s);

                    double result = 0;
                    uint T0 = 0, T = 0;
                    ResultsForm form = new ResultsForm();
                    form.textBoxResults.Text = "";
                    for (int i = 0; i < cmd.Values.GetLength(0); i++)
                    {
                        // The raw count is converted to millivolts and rounded to four decimals,
                        // e.g. 1.234567 becomes 12345.67, rounds to 12346 and gives 1.2346.
                        result = CA.DoubleFromDetector(cmd.Values[i]);
                        result = Math.Round(result * 10000) / 10000;
                        // The first sample's time becomes the zero point, so the msec column
                        // counts from the start of the series; e.g. times 5000, 5020, 5040 give 0,
                        // 20, 40.
                        if (T0 == 0)
                        {
                            T0 = (uint)cmd.Times[0];
                        }
                        T = (uint)(cmd.Times[i] - T0);
                        s = String.Format("{0:F4}\t{1}\t{2}\r\n", result.ToString(), cmd.Values[i].ToString(), T.ToString());
                        dc.SendText(s);
                        form.textBoxResults.Text += s;
                    }
                    s = "End of transfer\r\n";
                    dc.SendText(s);
                    // ShowDialog is modal, so the caller blocks until the results dialog is
                    // closed, after the whole series has been sent.
                    form.ShowDialog();
                }
                else
                { 
                    MessageBox.Show(((ErrorCodes)cmd.errorcode).ToString(), "Detector Signal error");
                }
            }
        }
	
		public class XZ
		{
            /// <summary>
            /// Shared by every static XZ method for Invoke calls; it is set by the constructor, so
            /// one XZ must exist before red-alert updates are shown.
            /// </summary>
            public static Form1 theForm;

            public XZ(Form1 aForm)
            {
                Form1.XZ.theForm = aForm;
            }

            public enum AlertPanel
            {
                X, Z, Both
            };

            /// <summary>
            /// When Form1.useRedAlert is false the form is never touched, so the move methods can
            /// run without an XZ instance.
            /// </summary>
            public static void RedAlert(AlertPanel alertPanel)
            {
                if (Form1.useRedAlert)
                {
                    theForm.Invoke(new UpdateRedAlertDelegate(theForm.UpdateRedAlert), new Object[] { (alertPanel == AlertPanel.X) ? 0 : 1 + ((alertPanel == AlertPanel.Z) ? 2 : 0)
                                                                                                                                   + ((alertPanel == AlertPanel.Both) ? 3 : 0), true });
                }
            }
            
            /// <summary>
            /// Panel value 3 with false clears the alert set by RedAlert before a move.
            /// </summary>
            public static void ResetRedAlert()
            {
                if (Form1.useRedAlert)
                {
                    theForm.Invoke(new UpdateRedAlertDelegate(theForm.UpdateRedAlert), new Object[] { 3, false });
                }
            }

            /// <summary>
            /// Calibration is followed by a position read so CurrentX matches the motor, which
            /// GoToX relies on for its relative distance.
            /// </summary>
            public static void Calibrate()
            {
                RedAlert(AlertPanel.Both);
                CalibrateCommand cmdCal = new CalibrateCommand();

                RunCommand(cmdCal);

                CheckError(Motors.DirectionXMotor, (ErrorCodes)cmdCal.errorcode, "Calibrate command error");

                GetMotorPositionCommand cmd1 = new GetMotorPositionCommand();
                cmd1.motor = Motors.DirectionXMotor;

                RunCommand(cmd1);

                CurrentX = cmd1.Position;

                ResetRedAlert();
            }
		
			/// <summary>
			/// After homing, X is read back into CurrentX rather than assumed to be zero.
			/// </summary>
			public static void GoToHomeX()
			{
				RedAlert(AlertPanel.X);
				GoToHomeCannulaCommand cmdHome = new GoToHomeCannulaCommand();
				cmdHome.direction = MovementDirection.DirectionX;
				cmdHome.Speed = speedX;
				cmdHome.Ramp = rampX;
                
				RunCommand(cmdHome);

                CheckError(Motors.DirectionXMotor, (ErrorCodes)cmdHome.errorcode, "X Home error");

				GetMotorPositionCommand cmd1 = new GetMotorPositionCommand();
				cmd1.motor = Motors.DirectionXMotor;

				RunCommand(cmd1);

				CurrentX = cmd1.Position;

				ReportPosition(Motors.DirectionXMotor);

				ResetRedAlert();
			}

			public static void GoToX()
			{
                // The shared lock keeps two threads from driving stepper motors at once through
                // these methods; the same lock object guards the Z moves.
                lock (OnlyOneStepperMotorAtTheTimeConstraint)
                {
                    RedAlert(AlertPanel.X);
                    MoveCannulaRelativeCommand cmdMove = new MoveCannulaRelativeCommand();
                    cmdMove.direction = MovementDirection.DirectionX;
                    // The distance is computed in uint and cast to int, so a target below CurrentX
                    // still gives a negative move: aPos 1411072 with CurrentX 1469440 wraps to
                    // 4294908928, which the cast turns into -58368.
                    cmdMove.Distance = (int)(aPos - CurrentX);
                    cmdMove.Speed = speedX;
                    cmdMove.Ramp = rampX;

                    RunCommand(cmdMove);

                    CheckError(Motors.DirectionXMotor, (ErrorCodes)cmdMove.errorcode, "X Move error");

                    GetMotorPositionCommand cmd1 = new GetMotorPositionCommand();
                    cmd1.motor = Motors.DirectionXMotor;

                    RunCommand(cmd1);

                    CurrentX = cmd1.Position;

                    ReportPosition(Motors.DirectionXMotor);

                    ResetRedAlert();
                }
			}
		
			/// <summary>
			/// Z homing and the relative Z moves do not read the position back; only X is cached in
			/// CurrentX.
			/// </summary>
			public static void GoToHomeZ()
			{
                lock (OnlyOneStepperMotorAtTheTimeConstraint)
                {
                    RedAlert(AlertPanel.Z);
                    GoToHomeCannulaCommand cmdHome = new GoToHomeCannulaCommand();
                    cmdHome.direction = MovementDirection.DirectionZ;
                    cmdHome.Speed = speedZ;
                    cmdHome.Ramp = rampZ;

                    RunCommand(cmdHome);

                    CheckError(Motors.DirectionZMotor, (ErrorCodes)cmdHome.errorcode, "Z Home error");

                    ReportPosition(Motors.DirectionZMotor);

                    ResetRedAlert();
                }
			}
		
			public static void MoveZ()
			{
                lock (OnlyOneStepperMotorAtTheTimeConstraint)
                {
                    RedAlert(AlertPanel.Z);
                    MoveCannulaRelativeCommand cmdMove = new MoveCannulaRelativeCommand();
                    cmdMove.direction = MovementDirection.DirectionZ;
                    cmdMove.Speed = speedZ;
                    cmdMove.Ramp = rampZ;
                    // The distance comes from the static steps field, so callers set steps just
                    // before calling; a positive or negative value picks the direction.
                    cmdMove.Distance = steps;

                    RunCommand(cmdMove);

                    CheckError(Motors.DirectionZMotor, (ErrorCodes)cmdMove.errorcode, "Z Move error");

                    ReportPosition(Motors.DirectionZMotor);

                    ResetRedAlert();
                }
			}

			public static void MoveZCannula()
			{
                lock (OnlyOneStepperMotorAtTheTimeConstraint)
                {
                    RedAlert(AlertPanel.Z);
                    MoveCannulaToCannulaSensorCommand cmdMove = new MoveCannulaToCannulaSensorCommand();
                    cmdMove.Speed = speedZ;
                    cmdMove.Ramp = rampZ;
                    // steps is cast to uint here; the composite moves always set it to 0 before
                    // this call.
                    cmdMove.Distance = (uint)steps;

                    RunCommand(cmdMove);

                    CheckError(Motors.DirectionZMotor, (ErrorCodes)cmdMove.errorcode, "Z Move to Sensor error");

                    ReportPosition(Motors.DirectionZMotor);

                    ResetRedAlert();
                }
			}

			/// <summary>
			/// Inputs and state shared by the XZ moves: aPos is the X target, reagentNr and aVial
			/// pick a position, steps is the Z distance and CurrentX the last X read back from the
			/// motor.
			/// </summary>
			public static uint aPos = 0;
			public static uint reagentNr = 1;
			public static uint aVial = 1;
			public static int steps = 0;
			public static uint CurrentX = 0;
		
			/// <summary>
			/// Z is homed first so the cannula is raised before X travels, then it goes down to the
			/// cannula sensor and a further 106240 steps.
			/// </summary>
			public static void GoToReagent()
			{
				RedAlert(AlertPanel.Both);
				GoToHomeZ();

				// Reagent positions 1 to 5 lie 58368 steps apart, from 1469440 down to 1235968;
				// any other number leaves X where it is, but the Z descent below still runs.
				switch (reagentNr)
				{
					case 1:
						aPos = 1469440;
						GoToX();
						break;
					case 2:
						aPos = 1411072;
						GoToX();
						break;
					case 3:
						aPos = 1352704;
						GoToX();
						break;
					case 4:
						aPos = 1294336;
						GoToX();
						break;
					case 5:
						aPos = 1235968;
						GoToX();
						break;
				}

				// Setting steps to 0 makes the sensor move use a zero distance, and the fixed Z
				// move that follows is then read from steps.
				steps = 0;
				MoveZCannula();
                steps = 106240;
                MoveZ();

				ResetRedAlert();

			}

			/// <summary>
			/// The same sequence as GoToReagent with one fixed X target.
			/// </summary>
			public static void GoToCalibrator()
			{
				RedAlert(AlertPanel.Both);
				GoToHomeZ();

				aPos = 1177600;
				GoToX();

				steps = 0;
				MoveZCannula();
                steps = 106240;
                MoveZ();

				ResetRedAlert();
			}

			public static void GoToVial()
			{
				RedAlert(AlertPanel.Both);
				GoToHomeZ();

				// Vial positions 1 to 4 lie 28160 steps apart, from 1475840 down to 1391360; other
				// values skip the X move.
				switch (aVial)
				{
					case 1:
						aPos = 1475840;
						GoToX();
						break;
					case 2:
						aPos = 1447680;
						GoToX();
						break;
					case 3:
						aPos = 1419520;
						GoToX();
						break;
					case 4:
						aPos = 1391360;
						GoToX();
						break;
				}

				steps = 0;
				MoveZCannula();
                // The Z move after the sensor is 13000 steps here, not the 106240 used for
                // reagents, calibrator and wash bin.
                steps = 13000;
                MoveZ();

				ResetRedAlert();
			}

			/// <summary>
			/// The same home, move X, sensor, fixed Z sequence as the reagent moves, with the wash
			/// bin X target.
			/// </summary>
			public static void GoToWashBin()
			{
				RedAlert(AlertPanel.Both);
				GoToHomeZ();

				aPos = 1016320;

				GoToX();

				steps = 0;
				MoveZCannula();
                steps = 106240;
                MoveZ();

				ResetRedAlert();
			}

		}

		
        /// <summary>
        /// Each method runs one command through DoRunCommand with no message box and returns the
        /// command's error code cast to ErrorCodes, so the caller decides how to react.
        /// </summary>
        public class MechanicalTestMotors
        {
            /// <summary>
            /// Uses the same X speed and ramp as XZ.GoToHomeX but does not read back or cache the
            /// position.
            /// </summary>
            public static ErrorCodes GoToHomeX()
            {
                GoToHomeCannulaCommand cmd = new GoToHomeCannulaCommand();
                cmd.direction = MovementDirection.DirectionX;
                cmd.Speed = speedX;
                cmd.Ramp = rampX;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }

            public static ErrorCodes GoToHomeZ()
            {
                GoToHomeCannulaCommand cmd = new GoToHomeCannulaCommand();
                cmd.direction = MovementDirection.DirectionZ;
                cmd.Speed = speedZ;
                cmd.Ramp = rampZ;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }

            public static ErrorCodes GoToHomeSyr()
            {
                GoToHomeSyringeCommand cmd = new GoToHomeSyringeCommand();
                cmd.Speed = speedSyr;
                cmd.Ramp = rampSyr;
                cmd.theSyringeMotor = SyringeMotor.pipettingSyringe;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }

            public static ErrorCodes GoToHomeWash()
            {
                GoToHomeSyringeCommand cmd = new GoToHomeSyringeCommand();
                cmd.Speed = speedWash;
                cmd.Ramp = rampWash;
                cmd.theSyringeMotor = SyringeMotor.washSyringe;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }

            /// <summary>
            /// true sets the valve for loading the wash syringe; false sets the other position.
            /// </summary>
            public static ErrorCodes WashValve(Boolean toLoadPosition)
            {
                SetWashValveCommand cmd = new SetWashValveCommand();
                cmd.loadingWashSyringe = toLoadPosition;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }

            /// <summary>
            /// Rack 1 with the reagent rack speed and a fixed ramp of 500, unlike the configurable
            /// ramps used for the other motors.
            /// </summary>
            public static ErrorCodes RackMotor(RackPosition_enum position)
            {
                MoveRackCommand cmd = new MoveRackCommand();
                cmd.RackNo = 1;
                cmd.Speed = speedReagentRack;
                cmd.Ramp = 500;
                cmd.theRackPosition = position;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }

            /// <summary>
            /// Rack 2 with the vial rack speed and the same fixed ramp of 500.
            /// </summary>
            public static ErrorCodes VialMotor(RackPosition_enum position)
            {
                MoveRackCommand cmd = new MoveRackCommand();
                cmd.RackNo = 2;
                cmd.Speed = speedVialRack;
                cmd.Ramp = 500;
                cmd.theRackPosition = position;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public static ErrorCodes Mix()
            {
                MixReagentCommand cmd = new MixReagentCommand();
                // Mixing runs at twice the reagent rack speed and tilts 5 times.
                cmd.Speed = speedReagentRack * 2;
                cmd.Tilts = 5;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public static ErrorCodes SetWaveLength(WavelengthNames wavelength)
            {
                SetWavelengthCommand cmd = new SetWavelengthCommand();
                cmd.theWavelength = wavelength;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            /// <summary>
            /// Unlike XZ.GoToX, this reads the current X from the motor each time instead of
            /// trusting a cache. A failed position read returns its error code without moving;
            /// otherwise the move's error code is returned.
            /// </summary>
            public static ErrorCodes GoToX(uint position)
            {
                // The position is read fresh each time, so this works without the cached CurrentX
                // in XZ.
                int cPos;
                GetMotorPositionCommand cmd1 = new GetMotorPositionCommand();
                cmd1.motor = Motors.DirectionXMotor;
                DoRunCommand(cmd1);
                if (cmd1.errorcode != 0)
                {
                    return (ErrorCodes)cmd1.errorcode;
                }
                cPos = (int)cmd1.Position;

                MoveCannulaRelativeCommand cmd = new MoveCannulaRelativeCommand();
                cmd.direction = MovementDirection.DirectionX;
                // The signed difference gives the direction: target 1000 from position 1500 moves
                // -500.
                cmd.Distance = (int)position - cPos;
                cmd.Speed = speedX;
                cmd.Ramp = rampX;
                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public static ErrorCodes MoveZ(int steps)
            {
                MoveCannulaRelativeCommand cmd = new MoveCannulaRelativeCommand();
                cmd.direction = MovementDirection.DirectionZ;
                cmd.Speed = speedZ;
                cmd.Ramp = rampZ;
                cmd.Distance = steps;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            /// <summary>
            /// A zero distance is passed to the sensor move, the same value XZ.MoveZCannula sends.
            /// </summary>
            public static ErrorCodes MoveZCannula()
            {
                MoveCannulaToCannulaSensorCommand cmd = new MoveCannulaToCannulaSensorCommand();
                cmd.Speed = speedZ;
                cmd.Ramp = rampZ;
                cmd.Distance = 0;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public static ErrorCodes Aspirate(int steps)
            {
                AspirateCommand cmd = new AspirateCommand();
                cmd.Ramp = rampSyr;
                cmd.Speed = speedSyr;
                // steps is cast to uint, so callers pass a non-negative count; the direction comes
                // from the command type, aspirate or dispense.
                cmd.Steps = (uint)steps;

                cmd.theSyringeMotor = SyringeMotor.pipettingSyringe;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public static ErrorCodes Dispense(int steps)
            {
                DispenseCommand cmd = new DispenseCommand();
                cmd.Ramp = rampSyr;
                cmd.Speed = speedSyr;
                cmd.Steps = (uint)steps;
                cmd.theSyringeMotor = SyringeMotor.pipettingSyringe;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public static ErrorCodes AspirateWash(int steps)
            {
                AspirateCommand cmd = new AspirateCommand();
                cmd.Ramp = rampWash;
                cmd.Speed = speedWash;
                cmd.Steps = (uint)steps;
                cmd.theSyringeMotor = SyringeMotor.washSyringe;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public static ErrorCodes DispenseWash(int steps)
            {
                DispenseCommand cmd = new DispenseCommand();
                cmd.Ramp = rampWash;
                cmd.Speed = speedWash;
                cmd.Steps = (uint)steps;
                cmd.theSyringeMotor = SyringeMotor.washSyringe;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            /// <summary>
            /// The waste pump uses its own speed and a fixed ramp of 500.
            /// </summary>
            public static ErrorCodes RunWastePump()
            {
                RunWastePumpCommand cmd = new RunWastePumpCommand();
                cmd.Ramp = 500;
                cmd.Speed = speedWaste;

                DoRunCommand(cmd);

                return (ErrorCodes)cmd.errorcode;
            }


            public MechanicalTestMotors()
            {
            }
        }
    
        /// <summary>
        /// Delegate types for Invoke calls that run form updates on the UI thread from the threads
        /// driving the commands.
        /// </summary>
        public delegate void UpdateMixDelegate(Boolean analysisButton);
        public delegate void ToggleLogDelegate(Boolean on);
        public delegate void UpdateBottlePositionDelegate(Int32 vial, Boolean empty);
        public delegate void UpdateVialPositionDelegate(Int32 vial, Boolean empty);
        public delegate void SetFilterDelegate(WavelengthNames theFilter);
        public delegate void UpdateStatusControlVialsDelegate(UInt32 pattern);
        public delegate void UpdateRedAlertDelegate(int panel, bool red);
        public delegate void UpdateRedAlertSyringeDelegate(int panel, bool red);
    }
}
