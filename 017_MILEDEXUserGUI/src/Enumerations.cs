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


	/// <summary>
	/// The dialogs FormInitial switches between; FormStatus records the last one shown.
	/// </summary>
	public enum DialogForm
	{
		DialogFormInitial,
		DialogFormPatient,
		DialogFormActions,
		DialogFormGraphs,
		DialogFormCassetteCode,
		DialogFormBatchNew,
		DialogFormForscusVials,
		DialogFormIscusParameters,
		DialogFormDateTime,
		DialogFormDatabase,
		DialogFormOverride,
		DialogFormEvents,
		DialogFormTransportMode,
		DialogFormPrint,
		DialogFormMDPoints,
		DialogFormLogfile,
		DialogFormControlSamples,
		DialogFormChangeNeedle
	}

	/// <summary>
	/// The form that the shared on-screen keyboard (FormSIP) is filling in.
	/// </summary>
	public enum SIPforEnum
	{
		Patient,
		Scaling,
		Catheter,
		Network,
		ControlQuestion,
		ReagCassCode,
		Events,
		VialID,
		VialIDbatch,
		CatheterfromPatient
	}

	/// <summary>
	/// The main screens whose name the background header shows.
	/// </summary>
	public enum ForscusForms
	{
		FormPatient,
		FormActions,
		FormGraphs
	}

	public enum UserVerifyForm
	{
		FormReplaceCannula
	}

	public enum ListboxItemFormat
	{
		IDNameDate,
		NameIDDate,
		DateIDName
	}

	public enum GraphWindow
	{
		AllGraphs,
		Graph1,
		Graph2,
		Graph3
	}

	public enum TrueFalseDontCare
	{
		True,
		False,
		DontCare
	}

	public enum NormalIntervalComparisonEnum
	{
		PointIsWithinNormalInterval,
		PointIsBelowNormalInterval,
		PointIsAboveNormalInterval
	}

	/// <summary>
	/// Together (int.MinValue + 1) the usage filter with which FormPrint prints without CLIA
	/// authorization, the value FormActions, FormCassetteCode and FormEvents compare with.
	/// </summary>
	[System.Flags]
	public enum GraphPageContents
	{
		DetailResume = 1,
		ShowUsageWhenRunning = int.MinValue
	}

	public enum RunInfoTypeClassIndex
	{
		Error
	}
}
