using System;

namespace MILEDEX.Common
{
	////////////////////////////////////////////////////////////
	// Main Enum Constants
	

	public enum RackHolders_enum
	{
		rackholder_Washbin = 0,
		rackholder_Reagent = 1,
		rackholder_Vial = 2,
		rackholder_Custom = 3,
	}
	
	public enum LabelType : int
	{
		None = 0, 
		QuestionMark = 1, 
		ExclamationMark = 2, 
		Dynamic = 3 
	}
	

	/// <summary>
	/// Zu welchem Motor-Code soll das Command
	/// geschickt werden: 
	/// Als Reference-Port gilt dann die HardwareID
	/// aus der HARDWARE.xml
	/// </summary>
	public enum MotorCodes_enum
	{
		motorCode_REA_Motor = 1, 
		motorCode_Hatch_Motor = 2
	}

	/// <summary>
	/// Represents the enumerated value "RackPosition" 
	/// from the XmlSchema "XmlConstants.xsd". 
	/// </summary>
	public enum RackPosition_enum : int
	{
		load_position,
		analysis_position,
		mix_position,
		lock_position,
		unknown_position
	}

	/// <summary>Types of ISCUS Hardware versions (From Hardware.xml)</summary>
	public enum ISCUSHardwareVersion
	{
		/// <summary>Old hardware (From Hardware.xml)</summary>
		hwvOldISCUS = 1, 
		/// <summary>FOR ISCUS hardware (From Hardware.xml)</summary>
		hwvFORSCUS = 2, 
		/// <summary>New ISCUS 2007 hardware (From Hardware.xml)</summary>
		hwvNewISCUS = 4
	}

}
