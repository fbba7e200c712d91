using System;
using System.IO;
using System.Collections;

namespace IscusTest
{
	/// <summary>
	/// Summary description for MCU.
	/// </summary>
	/// 
	public class MCUConfiguration
	{
		#region Content of MCUConfiguration
		
		/*MCUConfiguration.ini content shows stepper motor position & encoder data
			[StepperMotor]
			DefaultReferencePosition=0, , , , , 	<- X position
			DefaultReferencePosition=0, , , , , 	<- start point
			DefaultReferencePosition=0, , , , , 	<- start point
			DefaultReferencePosition=0, , , , , 	<- start point
			DefaultReferencePosition=0, , , , , 	<- Rtr (Bottle rack)
			DefaultReferencePosition=0, , , , , 	<- vial position
			DefaultReferencePosition=0, , , , , 	<- dummy data for vial position

			[QuadratureEncoder]
			DefaultReferencePosition=0, , , , , 	<- X encoder part
			DefaultReferencePosition=0, , , , , 	<- start point
			DefaultReferencePosition=0, , , , , 	<- start point
			DefaultReferencePosition=0, , , , , 	<- start point
			DefaultReferencePosition=0, , , , , 	<- Rtr (Bottle rack)
			DefaultReferencePosition=0, , , , , 	<- vial encoder
			DefaultReferencePosition=0, , , , , 	<- dummy data for vial encoder 
		*/
		#endregion

		/*	NAND Store\MCU\MCUConfiguration.ini
		[General]
		ModuleName=MCU
		Version=4
		Revision=073
		SerialNumber=3000
		NumberStackPointers=5
		StackPointerWhoUsesIt=IDLE_STACK,MAIN_STACK,, ,
		StackPointerUnused=SEC_STACK
		StackPointerRemark=, ,GESTARTET NACH DEM AUSGANG AUS DER MAIN LOOP, ,
		StackPointerAdress= 0xF70750, 0xFE0900, 0x   0000, 0x   0000,0x   0000
		[MCUSpecific]
		CalibratedTemperature=38
		CalibratedReferenceTemperature=21
		MCURAMStorage= 0x FFFFFFFF
		HardwareVersion=0
		HardwareRevision=0
		ANALOG_SENSOR_MULT_CFG=0
		ANALOG_SENSOR_ADD_CFG=0
		PERIODIC_LOG_TIMER=5000
		ANALOG_MAX=50
		ANALOG_MIN=30
		ANALOG_A_CHANNEL=,,,,,,,,,
		ANALOG_D_CHANNEL=,,,,,,,,,
		VALID_CYLINDER_IO_BUFFER=0
		CYLINDER_DIFF_COMPENSATION=0
		[StepperMotor]
		DefaultReferencePosition=234804, ----, -----, -------, -----, 118860
		DefaultReferencePosition=239373,  -16500,   23700,    28500, 116000
		Description=XPosition, ZUpPosition, ZDownPosition, PPosition, WPosition
		DefaultReferencePosition=0, 3620, 4750, 200, 900
		Description=- xVALID_MOTOR_POSITIONS_START, ZTOP, ... ,, - xVALID_MOTOR_POSITIONS_END
		DefaultReferencePosition=0, , , , , 118860
		ABSOLUTE POSITION VIALS=-560, -----, -----, ---, -----, 117650
		[QuadratureEncoder]
		DefaultReferencePosition=234804, -----, -----, -------, ------, 122621
		DefaultReferencePosition=234068,  -16249,   -4335,     9864, 114868
		Description=XPosition, ZUpPosition, ZDownPosition, PPosition, WPosition
		DefaultReferencePosition=233260,  10, 108, 72, 116
		Description=- xVALID_MOTOR_POSITIONS_START, ZTOP, ... ,, - xVALID_MOTOR_POSITIONS_END
		DefaultReferencePosition=0, , , , ,
		ABSOLUTE POSITION VIALS=234804, -----, -----, -------, -----, 122621
		[Parameters]
		FirstTryToAccessEEPROM=3
		[CradleMoveSegments]
		Crad_01=102, 879, 2364,40, 75
	*/
		public enum Motor {X, Z, Pipettor, Wash, Reagent, Vial};
		public enum PositionInFile {Elsewhere, StepperMotor, QuadratureEncoder};
		public enum SortOfPosition {MotorPosition, EncoderPosition};

		public int XEncoderDiff {
			get{
				return _XDiff;
			}
			set {
				_XDiff = value;
			}
		}
		public int VialEncoderDiff {
			get{
				return _VialDiff;
			}
			set {
				_VialDiff = value;
			}
		}
		public ArrayList theLines;
		private string[] item;
		private uint XPosition = 0;
		private uint XEncoder = 0;
		private uint VialPosition = 0;
		private uint VialEncoder = 0;
		private int _XDiff = 0;
		private int _VialDiff = 0;
		private int IndexToPosition = -1;
		private int IndexToEncoder = -1;
		/// <summary>
		/// Loads the whole configuration file from the fixed path at construction. A missing file
		/// throws here.
		/// </summary>
		public MCUConfiguration()
		{

			if(this.theLines != null) {
				this.theLines.Clear();
			} else {
				this.theLines = new ArrayList();
			}

			StreamReader SR = File.OpenText(@"\NAND Store\MCU\MCUConfiguration.ini");
			string S;
			while ((S=SR.ReadLine())!=null)
			{
				theLines.Add(S);
			}
			SR.Close();

		}

		/// <summary>
		/// Takes the first DefaultReferencePosition line in [StepperMotor] or [QuadratureEncoder]
		/// and remembers its line index for WriteToFile.
		/// </summary>
		public uint GetAPosition(SortOfPosition sortOfPosition, Motor motor) {
			PositionInFile positionInFile = PositionInFile.Elsewhere;
			int positionIndex = -1;
			for (int j=0; j < this.theLines.Count; j++) {
				string theString = this.theLines[j].ToString();
				if(theString.StartsWith("[")) {
					if(theString.StartsWith("[StepperMotor]")) {
						positionInFile = PositionInFile.StepperMotor;
					} else if(theString.StartsWith("[QuadratureEncoder]")) { 
						positionInFile = PositionInFile.QuadratureEncoder;
					} else {
						positionInFile = PositionInFile.Elsewhere;
					}
				}
				else if(((sortOfPosition == SortOfPosition.MotorPosition) && (positionInFile == PositionInFile.StepperMotor)) || ((sortOfPosition == SortOfPosition.EncoderPosition) && (positionInFile == PositionInFile.QuadratureEncoder)))
				{
					if(theString.StartsWith("DefaultReferencePosition"))
					{
						if(positionInFile == PositionInFile.StepperMotor) {
							IndexToPosition = j;
						} else {
							IndexToEncoder = j;
						}
						this.item = theString.Split(',');
						positionIndex = j;
						break;
					}
				}

			}
			// Thrown when the section or its DefaultReferencePosition line is missing.
			if(positionIndex < 0)
			{
				throw new System.Exception("Error in MCUConfiguration.ini");
			}
			// Strips the 25 characters of "DefaultReferencePosition=" to leave the first value.
			this.item[0] = this.item[0].Remove(0,25);
			// "DefaultReferencePosition=%ld, %ld, %ld, %ld, %ld");
			switch(motor)
			{
				// Only X (field 0) and Vial (field 5) are read. Other motors return 0. The line
				// must have at least six fields, and uint.Parse rejects negative or blank values.
				case Motor.X:
					return uint.Parse(this.item[0]);
				case Motor.Vial:
					return uint.Parse(this.item[5]);
			}
			return 0;
		}
		
		public uint GetXPosition() {
			XPosition = this.GetAPosition(SortOfPosition.MotorPosition, Motor.X);
			return XPosition;
		}
		public uint GetXEncoder() {
			XEncoder = this.GetAPosition(SortOfPosition.EncoderPosition, Motor.X);
			return XEncoder;
		}
		public uint GetVialPosition() {
			VialPosition = this.GetAPosition(SortOfPosition.MotorPosition, Motor.Vial);
			return VialPosition;
		}
		public uint GetVialEncoder() {
			VialEncoder = this.GetAPosition(SortOfPosition.EncoderPosition, Motor.Vial);
			return VialEncoder;
		}

		/// <summary>
		/// Only lines whose index an earlier Get call recorded are changed. Without those calls
		/// both indexes stay -1 and the file is copied unchanged.
		/// </summary>
		public bool WriteToFile(string fileName)
		{
			try {
				if(fileName == null) {
					// note there is a nifty setup on the analyzer which disables writing to the user file area
					fileName = "\\NAND Store\\MCU\\MCUConfiguration.mod";
				}
				// CreateText overwrites an existing file.
				StreamWriter SW=File.CreateText(fileName);
				try
				{
					int i = -1;
					string strLine;
					foreach (string s in theLines)
					{
						i += 1;
						if(i == this.IndexToPosition) {
							string[] segments = s.Split(',');
							segments[0] = segments[0].Remove(0,25);
							// Motor steps move by the encoder difference times 38.4, rounded.
							// Example: XEncoderDiff 10 adds 384 to the stepper value.
							segments[0] = (int.Parse(segments[0]) + System.Math.Round(this.XEncoderDiff*38.4)).ToString();
							segments[5] = (int.Parse(segments[5]) + System.Math.Round(this.VialEncoderDiff*38.4)).ToString();
							strLine = "DefaultReferencePosition=" + segments[0];
							for (int k = 1; k < 6; k++) {
								strLine += "," + segments[k];
							}
						} else if (i == this.IndexToEncoder) {
							string[] segments = s.Split(',');
							segments[0] = segments[0].Remove(0,25);
							// Encoder line moves by the raw difference, e.g. 10 adds 10.
							segments[0] = (int.Parse(segments[0]) + this.XEncoderDiff).ToString();
							segments[5] = (int.Parse(segments[5]) + this.VialEncoderDiff).ToString();
							strLine = "DefaultReferencePosition=" + segments[0];
							for (int k = 1; k < 6; k++) {
								strLine += "," + segments[k];
							}
						} else {
							strLine = s;
						}
						SW.WriteLine (strLine);
						
					}
					// Any parse or write failure gives false; the file may then be partly written.
					return true;
				}
				catch
				{
					return false;
				}
				finally
				{
					SW.Close();
				}
			} catch {
				return false;
			}
		}
	}
}
