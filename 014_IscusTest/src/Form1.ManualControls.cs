/*
 * Drives the manual test screen. Main reads optional command-line switches into static settings
 * and starts the form. Quick actions build one hardware command, send it through DoRunCommand and
 * report the result with CheckError. Slower motor moves store their target in a static field of a
 * helper class, such as Syringe.steps, which Syringe.Aspirate reads, and then start a new thread
 * on that helper's method, so the field must be set before Start. GoToVial and GoToWashBin chain
 * MechanicalTestMotors moves through DoBreak, which logs failures, lets pending UI events run and
 * ends the sequence when a stop was requested.
 */
using System;
using System.Windows.Forms;
using MILEDEX.Commands;
using MILEDEX.AdapterLibrary;
using Microsoft.WindowsCE.Forms;
using MILEDEX;
using System.Threading;

namespace IscusTest
{
	public partial class Form1 : System.Windows.Forms.Form
	{
	
		/// <summary>
		/// The first argument is upper-cased and compared with TEST, AUTOSTART and SCREENTEST, so
		/// it sets at most one of the three flags, and any other word sets none. Later arguments
		/// are positional: interval, device, main board, detector and play interval. For example,
		/// "test 600" sets automatedTest and an interval of 600. A non-numeric interval or play
		/// interval makes int.Parse throw before the form is created.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if(args.Length>0)
			{
				automatedTest=args[0].ToUpper()=="TEST";
				autoStart=args[0].ToUpper()=="AUTOSTART";
				autoTestPicture=args[0].ToUpper().Equals("SCREENTEST");
				if(args.Length>1)interval=int.Parse(args[1]);
				if(args.Length>2)Device=args[2].ToString();
				if(args.Length>3)MainBoard=args[3].ToString();
				if(args.Length>4)Detector=args[4].ToString();
				if(args.Length>5)playInterval=int.Parse(args[5]);
			}

			// Application.Run blocks on this thread until the form closes, so the static settings
			// above are in place before Form1_Load runs.
			Application.Run(new Form1());
		}
		#region


		// this sets up the wavelengths
		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// CheckedChanged fires both for the button being cleared and for the one being set, so the
		/// Checked test lets only the newly selected wavelength send a command. ReportWavelength
		/// runs only when the error code is 0, so the display keeps the last wavelength the
		/// hardware accepted.
		/// </summary>
		private void rbBlack_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rbBlack.Checked )
			{
				SetWavelengthCommand aSetWavelengthCommand = new SetWavelengthCommand();
				aSetWavelengthCommand.theWavelength = WavelengthNames.WavelengthBlack;
				DoRunCommand(aSetWavelengthCommand);
				CheckError(Motors.DirectionXMotor,(ErrorCodes)aSetWavelengthCommand.errorcode, "Wavelength Black error");
				if(aSetWavelengthCommand.errorcode==0)
					ReportWavelength(aSetWavelengthCommand.theWavelength);
			}
		}

		/// <summary>
		/// Same sequence as the black wavelength for VIS. The error is checked against the X motor,
		/// as it is for all three wavelength buttons.
		/// </summary>
		private void rbVIS_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rbVIS.Checked )
			{
				SetWavelengthCommand aSetWavelengthCommand = new SetWavelengthCommand();
				aSetWavelengthCommand.theWavelength = WavelengthNames.WavelengthVIS;
				DoRunCommand(aSetWavelengthCommand);
				CheckError(Motors.DirectionXMotor, (ErrorCodes)aSetWavelengthCommand.errorcode, "Wavelength VIS error");
				if(aSetWavelengthCommand.errorcode==0)
					ReportWavelength(aSetWavelengthCommand.theWavelength);
			}

		}

		private void rbUV_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rbUV.Checked )
			{
				SetWavelengthCommand aSetWavelengthCommand = new SetWavelengthCommand();
				aSetWavelengthCommand.theWavelength = WavelengthNames.WavelengthUV;
				DoRunCommand(aSetWavelengthCommand);
				CheckError(Motors.DirectionXMotor, (ErrorCodes)aSetWavelengthCommand.errorcode, "Wavelength UV error"); 
				if(aSetWavelengthCommand.errorcode==0)
					ReportWavelength(aSetWavelengthCommand.theWavelength);
			}
		}

		/// <summary>
		/// The backlight is set first. Then choosing index 4 in the source list raises
		/// comboBoxSource_SelectedIndexChanged, which sends a measurement configuration before vial
		/// detection starts. The vial detector is fetched as a single shared instance, started,
		/// then called with InhibitPolling(false, false), and the static VialDetectionStarted flag
		/// is set. theForm is stored last; static code such as PlayMacro reaches the form through
		/// it.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			DoSetLCDBacklight(100);
			// use the Signal Source combo box on the Optics tab
			this.comboBoxSource.SelectedIndex=4;
			// Start detecting vials
			theVialDetector =VialDetector_FORSCUS.GetUniqueInstance(this);
			theVialDetector.Start();
			theVialDetector.InhibitPolling(false, false);
			VialDetector.VialDetectionStarted = true;
			theForm=this;
		}
		#endregion


		#region rack
		/// <summary>
		/// Each rack handler starts its move on a new thread and stores it in the thread field,
		/// which therefore always holds the most recently started move. The click returns at once,
		/// without waiting for the motor.
		/// </summary>
		private void rbVialLock_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbVialLock.Checked)
			{
				this.threadVialsMotor=new Thread(new ThreadStart(VialMotor.MoveToLockPosition));
				this.threadVialsMotor.Start();
			}
		}

		private void rbVialLoad_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbVialLoad.Checked)
			{
				if (rbVialLoad.Checked)
				{
					this.threadVialsMotor=new Thread(new ThreadStart(VialMotor.MoveToLoadPosition));
					this.threadVialsMotor.Start();
				}
			}
		}

		private void rbVialAnalysis_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbVialAnalysis.Checked)
			{
				this.threadVialsMotor=new Thread(new ThreadStart(VialMotor.MoveToAnalysisPosition));
				this.threadVialsMotor.Start();
			}
		}

		/// <summary>
		/// The IsMixing guard stops this handler from starting a move while RackMotor.Mix is
		/// running. Mix sets the flag for its whole run and calls UpdateMixControls between its own
		/// moves.
		/// </summary>
		private void rbMix_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RackMotor.IsMixing)return;
			if(rbMix.Checked)
			{
				if (rbMix.Checked)
				{
					this.threadReagentRackMotor=new Thread(new ThreadStart(RackMotor.MoveToMixPosition));
					this.threadReagentRackMotor.Start();
				}
			}
		}

		private void rbAnalysis_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RackMotor.IsMixing)return;
			if(rbAnalysis.Checked)
			{
				this.threadReagentRackMotor=new Thread(new ThreadStart(RackMotor.MoveToAnalysisPosition));
				this.threadReagentRackMotor.Start();					
			}
		}

		private void rbLoad_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbLoad.Checked)
			{
				this.threadReagentRackMotor=new Thread(new ThreadStart(RackMotor.MoveToLoadPosition));
				this.threadReagentRackMotor.Start();
			}
		}
		#endregion

		#region Fan
		/// <summary>
		/// The speed sent is the fan control's percent when the fan is on and 0 when it is off, so
		/// one command both sets the speed and stops the fan. The value comes from fanControl1, not
		/// from the control that raised the event.
		/// </summary>
		private void numericUpDownFan_ValueChanged(object sender, System.EventArgs e)
		{
			SetFanCommand aSetFanCommand = new SetFanCommand();
			if(fanControl1.On == true) 
			{
				aSetFanCommand.Speed = (uint)fanControl1.Percent;
			}
			else
			{
				aSetFanCommand.Speed = 0;
			}
			DoRunCommand(aSetFanCommand);
			CheckError(Motors.DirectionXMotor, (ErrorCodes)aSetFanCommand.errorcode, "Fan error");
		}
		#endregion

		#region vials motor
		private void button1_Click(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region X/Z motors
		/// <summary>
		/// The numeric value is scaled by 512 and truncated toward zero: 2.5 gives 1280. The result
		/// is stored in the static XZ.steps before the thread running XZ.MoveZ starts.
		/// </summary>
		private void btnMoveZTo_Click(object sender, System.EventArgs e)
		{
			XZ.steps=(int)(this.numericUpDownZmm.Value*((decimal)512));
			this.threadXZMotor=new Thread(new ThreadStart(XZ.MoveZ));
			this.threadXZMotor.Start();
		}

		private void btnMoveZToHome_Click(object sender, System.EventArgs e)
		{
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToHomeZ));
			this.threadXZMotor.Start();
		}

		private void btnMoveXTo_Click(object sender, System.EventArgs e)
		{
			// Unlike Z, the X target is relative: the value times 256 is added to XZ.CurrentX to
			// form the absolute XZ.aPos. For example, 10 with CurrentX at 100000 gives 102560. A
			// negative input makes the decimal-to-uint cast throw OverflowException before any
			// thread starts.
			XZ.aPos=(uint)(((decimal)256)*this.numericUpDownXmm.Value)+XZ.CurrentX;
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToX));
			this.threadXZMotor.Start();
		}

		private void btnMoveXToHome_Click(object sender, System.EventArgs e)
		{
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToHomeX));
			this.threadXZMotor.Start();
		}

		/// <summary>
		/// The vial number is stored in XZ.aVial before the thread starts. A negative value throws
		/// in the decimal-to-uint cast.
		/// </summary>
		private void btnGoToVial_Click(object sender, System.EventArgs e)
		{
			XZ.aVial=(uint)this.numericUpDownGoToVial.Value;
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToVial));
			this.threadXZMotor.Start();
		}

		/// <summary>
		/// Same pattern as the vial button, with the reagent number stored in XZ.reagentNr.
		/// </summary>
		private void btnGoToReagent_Click(object sender, System.EventArgs e)
		{
			XZ.reagentNr=(uint)this.numericUpDownGoToReagent.Value;
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToReagent));
			this.threadXZMotor.Start();
		}


		private void btnGoToCalibrator_Click(object sender, System.EventArgs e)
		{
			// The calibrator target is the absolute X 4600*256 = 1177600, the same value as the
			// Calibration entry in the defined-position list.
			XZ.aPos=4600*256; //CalibratorX;
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToCalibrator));
			this.threadXZMotor.Start();
		}

		#endregion

		#region Wash/waste motor
		private void btnFlush_Click(object sender, System.EventArgs e)
		{
			// washWasteMotor is an instance, unlike the static helpers, so the thread's delegate
			// is bound to that object.
			this.threadWashWasteMotor=new Thread(new ThreadStart(this.washWasteMotor.DoPump));
			this.threadWashWasteMotor.Start();
		}

		#endregion

		#region Analysis syringe motor
		private void btnAspirate_Click(object sender, System.EventArgs e)
		{
			// The volume is converted to steps with MotorFactorSyr and truncated. Syringe.Aspirate
			// sends through RunCommand rather than DoRunCommand, so an odd step count reaches the
			// hardware unchanged.
			Syringe.steps=(uint)(((double)this.numericUpDownAnalysisPump.Value)*MotorFactorSyr);
			this.threadSyrMotor=new Thread(new ThreadStart(Syringe.Aspirate));
			this.threadSyrMotor.Start();
		}

		private void btnDispense_Click(object sender, System.EventArgs e)
		{
			Syringe.steps=(uint)(((double)this.numericUpDownAnalysisPump.Value)*MotorFactorSyr);
			this.threadSyrMotor=new Thread(new ThreadStart(Syringe.Dispense));
			this.threadSyrMotor.Start();
		}

		private void btnEmptySyringe_Click(object sender, System.EventArgs e)
		{
			this.threadSyrMotor=new Thread(new ThreadStart(Syringe.GoToHomeSyr));
			this.threadSyrMotor.Start();
		}

		private void numericUpDownZmm_ValueChanged(object sender, System.EventArgs e)
		{
		
		}

		private void numericUpDownAnalysisPump_ValueChanged(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		#region Detector

		private void btnStartReading_Click(object sender, System.EventArgs e)
		{
		}


		private void btnGetReading_Click(object sender, System.EventArgs e)
		{
			// The reading runs on its own thread, so the UI stays responsive while the detector is
			// read.
			this.threadDetectorSignal = new Thread(new ThreadStart(DetectorSignal.GetDetectorSignal));
			this.threadDetectorSignal.Start();

		}

		#endregion

		#region Encoder Status
		/// <summary>
		/// Deviation is the reported position minus 38.4 times the encoder count. For example,
		/// position 3900 with encoder 100 shows 60.0. Errors are left to DoRunCommand's own message
		/// box.
		/// </summary>
		private void btnStatusX_Click(object sender, System.EventArgs e)
		{
			GetMotorPositionCommand command= new GetMotorPositionCommand();
			command.motor=Motors.DirectionXMotor;
			DoRunCommand(command);
		
			double diff=command.Position-38.4*command.Encoder;
			string text="X-position = "+command.Position.ToString()+"\nX-encoder = "+command.Encoder.ToString()+"\nDeviation = "+diff.ToString("F1");
			MessageBox.Show(text,"X-motor");
		}

		/// <summary>
		/// Same readout and deviation formula as the X motor, for Z.
		/// </summary>
		private void btnStatusZ_Click(object sender, System.EventArgs e)
		{
			GetMotorPositionCommand command= new GetMotorPositionCommand();
			command.motor=Motors.DirectionZMotor;
			DoRunCommand(command);

			double diff=command.Position-38.4*command.Encoder;
			string text="Z-position = "+command.Position.ToString()+"\nZ-encoder = "+command.Encoder.ToString()+"\nDeviation = "+diff.ToString("F1");
			MessageBox.Show(text,"Z-motor");

		}
		#endregion

		private void buttonGoToWashBin_Click(object sender, System.EventArgs e)
		{
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToWashBin));
			this.threadXZMotor.Start();
		}

		/// <summary>
		/// The version string is shown after the error check, whatever the error code was.
		/// </summary>
		private void buttonGetVersion_Click(object sender, System.EventArgs e)
		{
			GetVersionCommand command= new GetVersionCommand();
			DoRunCommand(command);
			CheckError(Motors.DirectionXMotor, (ErrorCodes)command.errorcode, "Get Version error");
			MessageBox.Show(command.HardwareVersionString,"GetVersionCommand");
		}

		/// <summary>
		/// Each line ANDs one mask from Parameters with ValuePattern and prints True when any of
		/// the mask's bits are set. Entries 8 to 15 are fixed labels with no bit tested.
		/// </summary>
		private void buttonGetBinaryIn_Click(object sender, System.EventArgs e)
		{
			GetBinaryInCommand command= new GetBinaryInCommand();
			DoRunCommand(command);
			string text="";
			text+="1. Rack Not OK = "+((command.ValuePattern & Parameters.RACK_NOT_OK_PATTERN)!=0).ToString()+"\r\n";
			text+="2. Motor X Home = "+((command.ValuePattern & Parameters.X_HOME_POSITION_PATTERN)!=0).ToString()+"\r\n";
			text+="3. Cannula Sensor = "+((command.ValuePattern & Parameters.CANNULA_SENSOR_PATTERN)!=0).ToString()+"\r\n";
			text+="4. Motor Z Top = "+((command.ValuePattern & Parameters.Z_TOP_POSITION_PATTERN)!=0).ToString()+"\r\n";
			text+="5. Reagent Rack = "+((command.ValuePattern & Parameters.RACK_POSITION_SENSOR_PATTERN)!=0).ToString()+"\r\n";
			text+="6. Hatch home position = "+((command.ValuePattern & Parameters.VIAL_HOME_POSITION_PATTERN)!=0).ToString()+"\r\n";
			text+="7. Reagent home position = "+((command.ValuePattern & Parameters.REAGENT_HOME_POSITION_PATTERN)!=0).ToString()+"\r\n";
			text+="8."+"\r\n";
			text+="9."+"\r\n";
			text+="10."+"\r\n";
			text+="11."+"\r\n";
			text+="12. Not used"+"\r\n";
			text+="13. Not used"+"\r\n";
			text+="14. Not used"+"\r\n";
			text+="15. Not used"+"\r\n";
			text+="16. Syringe empty = "+((command.ValuePattern & Parameters.SYRINGE_HOME_POSITION_PATTERN)!=0).ToString()+"\r\n";
			text+="17. Waste Bottle = "+((command.ValuePattern & Parameters.WASTE_BOTTLE_PATTERN)!=0).ToString()+"\r\n";
			text+="18. Wash Bottle = "+((command.ValuePattern & Parameters.WASH_BOTTLE_PATTERN)!=0).ToString()+"\r\n";
			text+="19. Wash/waste handle sensor = "+((command.ValuePattern & Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN)!=0).ToString()+"\r\n";
			text+="20. Wash Home Position = "+((command.ValuePattern & Parameters.WASH_HOME_POSITION_PATTERN)!=0).ToString()+"\r\n";
			text+="21. Wash bottle empty = "+((command.ValuePattern & Parameters.WASH_EMPTY_PATTERN)!=0).ToString()+"\r\n";
			text+="22. Waste Full= "+((command.ValuePattern & Parameters.WASTE_FULL_PATTERN)!=0).ToString()+"\r\n";
			text+="23. Wash bin empty= "+((command.ValuePattern & Parameters.WASHBIN_EMPTY_PATTERN)!=0).ToString()+"\r\n";
			text+="24. Unused 1 = "+((command.ValuePattern & Parameters.UNUSED1_PATTERN)!=0).ToString()+"\r\n";
			text+="25. Unused 2 = "+((command.ValuePattern & Parameters.UNUSED2_PATTERN)!=0).ToString()+"\r\n";
			
			MessageBox.Show(text,"Binary In");
		}

		#region Wash syringe motor
		private void buttonAspirateWash_Click(object sender, System.EventArgs e)
		{
			WashSyringe.steps=(uint)(((double)this.numericUpDownWashPumpVolume.Value)*MotorFactorWash);
			this.threadWashMotor=new Thread(new ThreadStart(WashSyringe.Aspirate));
			this.threadWashMotor.Start();
		}

		private void buttonDispenseWash_Click(object sender, System.EventArgs e)
		{
			WashSyringe.steps=(uint)(((double)this.numericUpDownWashPumpVolume.Value)*MotorFactorWash);
			this.threadWashMotor=new Thread(new ThreadStart(WashSyringe.Dispense));
			this.threadWashMotor.Start();
		}

		private void buttonEmptyWash_Click(object sender, System.EventArgs e)
		{
			this.threadWashMotor=new Thread(new ThreadStart(WashSyringe.GoToHomeWashSyr));
			this.threadWashMotor.Start();
		}
		#endregion

		private void buttonSetGain_Click(object sender, System.EventArgs e)
		{
		}

		// sets the wash valve to dispensing wash liquid
		//			or filling the syringe
		private void checkBoxWashValve_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Checked sends loadingWashSyringe true and unchecked sends false. Flush drives the
			// same command in code.
			SetWashValveCommand command= new SetWashValveCommand();
			command.loadingWashSyringe=checkBoxWashValve.Checked;
			DoRunCommand(command);
			CheckError(Motors.DirectionXMotor, (ErrorCodes)command.errorcode, "Valve Change error");
		}

		/// <summary>
		/// The time slot comes from numericUpDownSampleFactor, and the source from the text of the
		/// selected item. A text that matches no case leaves aMeasurementSource at the command's
		/// default value.
		/// </summary>
		private void comboBoxSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ConfigMeasureCommand aCommand = new ConfigMeasureCommand();
			aCommand.TimeSlot = (uint)numericUpDownSampleFactor.Value;
			switch(comboBoxSource.SelectedItem.ToString())
			{
				case "Detector Signal":
				aCommand.aMeasurementSource = MeasurementSource.detector_signal_sensor;		
				break;
				case "Detector Temperature":
				aCommand.aMeasurementSource = MeasurementSource.detector_temperature_sensor;		
				break;
				case "0 Volt":
				aCommand.aMeasurementSource = MeasurementSource.voltage_0;		
				break;
				case "5 Volt":
				aCommand.aMeasurementSource = MeasurementSource.voltage_5;		
				break;
				case "24 Volt":
				aCommand.aMeasurementSource = MeasurementSource.voltage_24;		
				break;
				case "Reference Voltage":
				aCommand.aMeasurementSource = MeasurementSource.voltage_reference;		
				break;
				case "Chassies Temperature":
				aCommand.aMeasurementSource = MeasurementSource.chassis_temperature_sensor;		
				break;
			}
			DoRunCommand(aCommand);
			CheckError(Motors.DirectionXMotor, (ErrorCodes)aCommand.errorcode, "Config Measurement error");
		}

		private void panel6_GotFocus(object sender, System.EventArgs e)
		{
		}

		private void panel4_GotFocus(object sender, System.EventArgs e)
		{
		}

		private void buttonMix_Click(object sender, System.EventArgs e)
		{
			this.threadReagentRackMotor=new Thread(new ThreadStart(RackMotor.Mix));
			this.threadReagentRackMotor.Start();
		}

		/// <summary>
		/// An empty selection is replaced with index 4, which also raises
		/// comboBoxSource_SelectedIndexChanged and reconfigures the measurement before this read.
		/// Values and Times are one-element arrays, and only Values[0] is shown.
		/// </summary>
		private void buttonGetAnalogSignal_Click(object sender, System.EventArgs e)
		{
			// use the Signal Source combo box on the Optics tab
			if (comboBoxSource.SelectedIndex<0)
				comboBoxSource.SelectedIndex=4;
			GetMeasurementCommand aCommand = new GetMeasurementCommand();
			aCommand.Values=new uint[1];
			aCommand.Times=new uint[1];
			switch(comboBoxSource.SelectedItem.ToString())
			{
				case "Detector Signal":
					aCommand.theMeasurementSource = MeasurementSource.detector_signal_sensor;		
					break;
				case "Detector Temperature":
					aCommand.theMeasurementSource = MeasurementSource.detector_temperature_sensor;		
					break;
				case "0 Volt":
					aCommand.theMeasurementSource = MeasurementSource.voltage_0;		
					break;
				case "5 Volt":
					aCommand.theMeasurementSource = MeasurementSource.voltage_5;		
					break;
				case "24 Volt":
					aCommand.theMeasurementSource = MeasurementSource.voltage_24;		
					break;
				case "Reference Voltage":
					aCommand.theMeasurementSource = MeasurementSource.voltage_reference;		
					break;
				case "Chassies Temperature":
					aCommand.theMeasurementSource = MeasurementSource.chassis_temperature_sensor;		
					break;
			}
			DoRunCommand(aCommand);//Get the Analog Measurement from the mcu
			if(aCommand.errorcode==0)
			{
				MessageBox.Show(aCommand.Values[0].ToString(), "Reading");
			}
			else
			{
				CheckError(Motors.DirectionXMotor, (ErrorCodes)aCommand.errorcode, "Get Measurement error");
			}
		}

		/// <summary>
		/// The load positions are the control values times 100, so 12 gives 1200. The mix position
		/// is its control times WashSyringeSize, and the analysis and lock positions come from form
		/// properties. The wait cursor covers only the blocking DoRunCommand. timer1 is enabled
		/// afterwards whatever the error code.
		/// </summary>
		private void buttonInitialize_Click(object sender, System.EventArgs e)
		{
			buttonInitialize.BackColor=buttonCalibrate.BackColor;
			Cursor.Current=Cursors.WaitCursor;
			InitializeCommandRackStepper aInitializeCommand=new InitializeCommandRackStepper();
			aInitializeCommand.reagentAnalysisPosition=ReagentAnalysisPosition;
			aInitializeCommand.reagentLoadPosition=(uint)this.numericUpDownReagentLoadPosition.Value*100;
			aInitializeCommand.reagentMixPosition=(uint)this.numericUpDownMixPosition.Value*WashSyringeSize;
			aInitializeCommand.vialLoadPosition=(uint)this.numericUpDownVialLoadPosition.Value*100;
			aInitializeCommand.vialAnalysisPosition=this.VialAnalysisPosition;
			aInitializeCommand.vialLockPosition=this.VialLockPosition;
			DoRunCommand(aInitializeCommand);
			Cursor.Current=Cursors.Default;
			CheckError(Motors.DirectionXMotor, (ErrorCodes)aInitializeCommand.errorcode, "Initialize command error");

			this.timer1.Enabled=true;
		}

		/// <summary>
		/// Calibration uses the same X/Z thread field as the other X and Z moves.
		/// </summary>
		private void buttonCalibrate_Click(object sender, System.EventArgs e)
		{
			this.threadXZMotor=new Thread(new ThreadStart(XZ.Calibrate));
			this.threadXZMotor.Start();
		}

		private void btnMoveToSensor_Click(object sender, System.EventArgs e)
		{
			this.threadXZMotor=new Thread(new ThreadStart(XZ.MoveZCannula));
			this.threadXZMotor.Start();
		}

		/// <summary>
		/// The combo index picks an absolute X target. Vials 1 to 4 step down by 28160 each,
		/// reagents 1 to 5 by 58368 each, and vials 1A to 12A by 28160 each starting at 1363200.
		/// Vial 10A shares 1109760 with Wash Bin, and Vial 12A shares 1053440 with Wash Slot. An
		/// index with no case, such as -1, leaves XZ.aPos at its earlier value and still starts the
		/// move.
		/// </summary>
		private void buttonMoveToDefinedPosition_Click(object sender, System.EventArgs e)
		{
			int v=comboBoxDefinedPosition.SelectedIndex;
			switch (v)
			{
				case 0:		//Vial 1
					XZ.aPos=1475840;
					break;
				case 1:		//Vial 2
					XZ.aPos=1447680;
					break;
				case 2:		//Vial 3
					XZ.aPos=1419520;
					break;
				case 3:		//Vial 4
					XZ.aPos=1391360;
					break;
				case 4:		//Reagent 1 (when crossing border)
					XZ.aPos=1016320;
					break;
				case 5:		//Calibration
					XZ.aPos=1177600;
					break;
				case 6:		//Reagent 1
					XZ.aPos=1469440;
					break;
				case 7:		//Reagent 2
					XZ.aPos=1411072;
					break;
				case 8:		//Reagent 3
					XZ.aPos=1352704;
					break;
				case 9:		//Reagent 4
					XZ.aPos=1294336;
					break;
				case 10:		//Reagent 5
					XZ.aPos=1235968;
					break;
				case 11:		//Wash Bin
					XZ.aPos=1109760;
					break;
				case 12:		//Wash Slot
					XZ.aPos=1053440;
					break;
				case 13:		//Vial 1A
					XZ.aPos=1363200;
					break;
				case 14:		//Vial 2A
					XZ.aPos=1335040;
					break;
				case 15:		//Vial 3A
					XZ.aPos=1306880;
					break;
				case 16:		//Vial 4A
					XZ.aPos=1278720;
					break;
				case 17:		//Vial 5A
					XZ.aPos=1250560;
					break;
				case 18:		//Vial 6A
					XZ.aPos=1222400;
					break;
				case 19:		//Vial 7A
					XZ.aPos=1194240;
					break;
				case 20:		//Vial 8A
					XZ.aPos=1166080;
					break;
				case 21:		//Vial 9A
					XZ.aPos=1137920;
					break;
				case 22:		//Vial 10A
					XZ.aPos=1109760;
					break;
				case 23:		//Vial 11A
					XZ.aPos=1081600;
					break;
				case 24:		//Vial 12A
					XZ.aPos=1053440;
					break;
			}
			this.threadXZMotor=new Thread(new ThreadStart(XZ.GoToX));
			this.threadXZMotor.Start();
		}

		/// <summary>
		/// AppendText is tried first, and CreateText is the fallback when it throws. Any failure in
		/// the fallback or in the write reaches the outer catch and is shown in a message box
		/// rather than thrown. An empty string is written without a timestamp, giving a blank line.
		/// Other text gets the current short date and long time in front. The finally closes the
		/// writer even when WriteLine fails.
		/// </summary>
		private void AddToLog(string s)
		{
		try
			{ 
			System.IO.TextWriter w;
			try
			{
				//Open existing file, Open the file adding the text to it 
				w=System.IO.File.AppendText("\\NAND Store\\MCU\\logfile.txt");
			}
			catch
			{
				//If File doesn't exist, create it
				w=System.IO.File.CreateText("\\NAND Store\\MCU\\logfile.txt");
			}
			try
			{
				if (s!="") s = DateTime.Now.ToShortDateString() + " "+DateTime.Now.ToLongTimeString() + " " + s;
				w.WriteLine(s);
			}
			finally
			{
				w.Close();
			}

			}
			catch (Exception ex)
			{
				MessageBox.Show("Logfile error " + ex.Message);
			}
		}


		// This is called by every method after DoRunCommand, that's where the form
		// is set in 'processing' state and the test doesn't respond to the 'stop'
		// button during a DoRunCommand, so whenever we return, we check if we need to break off
		// (and return true if we do,)
		// optionally, our caller passes us an ErrorCode, which has just been returned
		// by a DoRunCommand, which we log if there is an error.
		private bool DoBreak(string commandName, ErrorCodes e)
		{
			// A code of 0 means success, so only failures are written to the log, indented by
			// three spaces.
			if (e!=0)
				AddToLog ("   "+commandName + ": " + e.ToString());

			// DoEvents lets a pending click on the stop button run, which is what can set
			// tryingToBreak during a sequence. Refresh repaints the form before the flag is
			// checked.
			Application.DoEvents();
			this.Refresh();
			// A break consumes the request and leaves test mode, so the next DoBreak returns false
			// unless stop is pressed again.
			if (tryingToBreak)
			{
				tryingToBreak=false;
				isTesting=false;
				this.buttonMechanicalTest.Text="Test";
				return true;
			}
			return false;
		}

		// Go to specified vial and center needle (assuming that we start at cross section)
		public bool GoToVial(int aVial)
		{
			// Z is homed before any X move. A vial outside 1 to 4 skips the X move with b still
			// true, so the needle goes down at the current X.
			if (DoBreak("GoToHomeZ in GoToVial", MechanicalTestMotors.GoToHomeZ()))
				return false;
			bool b=true;
			switch (aVial)
			{
				case 1:
					// These X targets equal the Vial 1 to Vial 4 entries of the defined-position
					// list.
					b=!DoBreak("GoToX vial 1", MechanicalTestMotors.GoToX(1475840));
					break;
				case 2:
					b=!DoBreak("GoToX vial 2", MechanicalTestMotors.GoToX(1447680));
					break;
				case 3:
					b=!DoBreak("GoToX vial 3", MechanicalTestMotors.GoToX(1419520));
					break;
				case 4:
					b=!DoBreak("GoToX vial 4", MechanicalTestMotors.GoToX(1391360));
					break;
			}
			if (!b)
				return false;
			if (DoBreak("MoveZCannula", MechanicalTestMotors.MoveZCannula()))
				return false;
			// MoveZ(13000) runs only after MoveZCannula; a break at any step returns false and
			// leaves the motors where the last finished step put them.
			if (DoBreak("MoveZ into vial", MechanicalTestMotors.MoveZ(13000)))
				return false;
			return true;
		}

		// go to wash-bin
		public bool GoToWashBin()
		{
			if (DoBreak("GoToHomeZ in GoToWashBin", MechanicalTestMotors.GoToHomeZ()))
				return false;
			// XZ.aPos is set as a side effect to 3970*256 = 1016320, the same value as index 4 of
			// the defined-position list. The wash-bin button on the form uses XZ.GoToWashBin
			// instead.
			XZ.aPos=3970*256; //WashBinX;
			if (DoBreak("GoToX in GoToWashBin", MechanicalTestMotors.GoToX(XZ.aPos)))
				return false;
			if (DoBreak("MoveZCannula", MechanicalTestMotors.MoveZCannula()))
				return false;
			// The final Z move of 106240 runs only after the cannula move completes without a
			// break.
			if (DoBreak("MoveZ into wash bin", MechanicalTestMotors.MoveZ(106240)))
				return false;
			return true;
		}

}		
}
