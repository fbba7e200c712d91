namespace MILEDEX.UserGUI
{
	public enum AddToLogfileEnum
	{
		Always,
		Never,
		RuledByCLIA
	}

	/// <summary>
	/// The numeric values are fixed explicitly, so their order must not change.
	/// </summary>
	internal enum AnalysingVial
	{//CLIA 88
		IsAnalying = 0 ,	//	"The vial cannot be removed as it is analyzing."
		IsReady = 1 ,		//	"The vial can be removed as it is not analyzing."
		DontCare = 2 ,		//	"Check if the vial can be removed from the running status"
	}

	public enum CLIAControls
	{
		AutoControls,
		Microvials
	}


	public enum CLIAIsActive
	{//CLIA 88
		Unknown,
		Yes,
		No
	}

	/// <summary>
	/// The numeric values are fixed explicitly. None is 3, not 0.
	/// </summary>
	public enum ChangeDialogStatus
	{
		AtLeastOnePatientRegistered = 0,
		NoPatientRegistered = 1,
		TwoPatientIDsIdentical = 2,
		None = 3
	}

	public enum ChangeIDEnum
	{
		Ask,
		RuledByCLIA
	}

}
