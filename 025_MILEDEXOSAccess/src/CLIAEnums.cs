namespace MILEDEX.OSAccess
{
	/// <summary>
	/// What an operator is asked to authorize. The analyzer sends it to the CLIA module in the low
	/// byte of the request's WParam, and the module sends it back with the answer.
	/// </summary>
	public enum AuthorizeCathegory
	{
		Administrator,
		AccessControlSettingsApplication,
		AccessQualityAssuranceApplication,
		AccessPrintingApplication,
		AccessSamplePrintingApplication,
		CopyApplication,
		DataBaseApplication,
		NormalSamplesRunApplication,
		BatchSamplesRunApplication,
		CarriageActionReagentCalibrators,
		ChangeAnalyserOnlineOrOfflineApplication,
		AccessEventsSettingsApplication,
		CarriageActionError,
		CarriageActionWarning,
		AccessServiceApplication,
		ChangeExternalStatusApplication
	}

	/// <summary>
	/// Outcome of checking a user name and password against the CLIA users.
	/// </summary>
	public enum AuthorizeResult
	{
		aurAuthorizeOK,
		ausAccountLocked,
		ausPasswordOld,
		ausPrivilegesOld,
		aurPasswordOld
	}

	/// <summary>
	/// The kind of an event entry in the CLIA log (001), and what the analyzer did to an event
	/// (017): Add, Change, Delete.
	/// </summary>
	public enum TypeOfEvent
	{
		TypeEventUnClassified,
		TypeEventMachineStart,
		TypeEventReminder,
		TypeEventDate,
		Add,
		Change,
		Delete
	}

	/// <summary>
	/// Position of each quoted field in a measurement line of the CLIA log.
	/// </summary>
	public enum CLIALogIndex
	{
		LogTime,
		UserID,
		ISCUSID,
		ProbeOrPosition,
		PatientID,
		Name,
		Analyte,
		Dilution,
		OriginalSampleDate,
		SampleDate,
		Result,
		Unit,
		ReagentOrCalibratorLot,
		ReadValue,
		ReagentInfo
	}

	/// <summary>
	/// Which analyses are refused while the controls are not within their levels.
	/// </summary>
	public enum PreventSelection
	{
		AnalyseAlways,
		PreventNormalAnalyses,
		PreventBatchAnalyses,
		PreventBoth
	}

	public enum ControlLevelType
	{
		Min,
		Nominal,
		Max
	}

	public enum GlucoseUnitEnum
	{
		mg_dL,
		GLU_UNIT_MMOLL
	}

	/// <summary>
	/// Event numbers the analyzer sends to the CLIA module (WParam of message 1065).
	/// </summary>
	public enum ActionIDEnum
	{
		SET_CLIA_UNITS = 12
	}
}
