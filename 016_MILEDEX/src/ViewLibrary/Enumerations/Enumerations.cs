namespace MILEDEX.ViewLibrary.Enumerations
{
	/// <summary>
	/// Stored as an int in Machine.UsageFilter. C_LIA_CHECK (0) runs without CLIA checks and is
	/// the default; an analyte is enabled while its own filter value is at least the machine's.
	/// </summary>
	public enum UsageFilter
	{
		C_LIA_CHECK = 0,
		CLIA = 1
	}

	/// <summary>
	/// The values are the rack holder codes (RackHolder.CodeAndShellOrder): 1 holds the reagent
	/// rack, 2 the sample (vial) rack.
	/// </summary>
	public enum RackModule
	{
		Reagent = 1,
		SAMPLE_RACK = 2
	}

	/// <summary>
	/// The three steps of transport mode: LoadRack moves the racks out and waits, UnLoadRack
	/// parks the cannula in the shutdown lock position, eTransportMovePositionerRight goes back
	/// to normal operation.
	/// </summary>
	public enum TransportModeEnum
	{
		LoadRack,
		UnLoadRack,
		eTransportMovePositionerRight
	}

	public enum VialPositionTypeEnum
	{
		PatientVial,
		CONTROL_SAMPLE
	}

	/// <summary>
	/// The protocol of the remote data client; the database stores it as 0, 1 and 2 in this
	/// order.
	/// </summary>
	public enum ExportProtocolEnum
	{
		XML,
		MILEDEXExt,
		ASTM
	}

	public enum XZOffsetAdjustMode
	{
		IscusX,
		Reagent,
		Wash
	}

	/// <summary>
	/// The stepper motor positions that can be adjusted and applied
	/// (ApplyStepperMotorPositionWP).
	/// </summary>
	public enum StepperMotorPosition
	{
		Reagent,
		reaLoadPos,
		Mixing,
		ToppedOut_Rack1MoveOut,
		vialLoadPos,
		VialLock,
		Hatch,
		hatchOpenPos_reagent,
		hatchOpenPos_vial
	}

	/// <summary>
	/// Approved is the default value; AcceptedOutliers and AcceptedSuspectBlanks mark a calibration
	/// accepted despite outliers or suspect blanks.
	/// </summary>
	public enum CalibrationOutcome
	{
		Approved = 0,
		TimeZeroOffsetError,
		InitialAbsorbanceTooLow,
		InitialAbsorbanceTooHigh,
		MaxAbsorbanceTooLow,
		MaxAbsorbanceTooHigh,
		CalibratorResponseTooLow,
		CalibratorResponseTooHigh,
		CalibrationFactorTooHigh,
		CalibratorResponseDeviationTooLarge,
		MMRCtooLarge,
		FailedMMRC,
		FailedRes2Sum,
		FailedRes2SumNorm,
		IllegalCalibrationConcentration,
		MinMaxCheckFails,
		AcceptedOutliers,
		AcceptedSuspectBlanks
	}

	public enum AbsorptionCurveEnum
	{
		CALIBRATION,
		BLANK,
		MD,
		CONTROL
	}

	public enum MotorsEnum
	{
		MOTOR_X_AXIS,
		MOTOR_Z_AXIS,
		MOTOR_REAGENT_WHEEL,
		MOTOR_HATCH,
		MOTOR_PIPETTING_PUMP,
		MOTOR_RINSE_PUMP
	}

	/// <summary>
	/// The binary sensors of the wash and waste containers that can be overridden.
	/// </summary>
	public enum SensorEnum
	{
		Wash_Waste_Door,
		Wash_empty,
		WasteBottlePresent,
		WasteFull,
		WashBottlePresent
	}

	/// <summary>
	/// The Machine table parameters reachable through Get/SetMachineParameter; ViewFacade maps
	/// each one to its column.
	/// </summary>
	public enum MachineParameter
	{
		ManufactureDate,
		ShipmentDate,
		LastService,
		ServiceWarningTime,
		ServiceIntervalTime,
		ServiceWarningUse,
		ServiceIntervalUse,
		TotalAnalysisCycles,
		TotalRinseCycles,
		NoOfCleaningWithRacks,
		TotalUptime,
		TotalStartups,
		FactorPipettordeciulTouStep,
		FactorWashdeciulTouStep,
		CenterVolume,
		AirGapVolume,
		OffsetX,
		WashbinPosition,
		AboveWashbinPosition,
		WasteContainerCapacity,
		WasteContainerRemainingVolume,
		CapacityUntilWasteSensor,
		WashContainerCapacity,
		WashContainerRemainingVolume,
		CapacityUntilWashSensor,
		OffsetVIS,
		OffsetUV,
		GUICode,
		SimulatorDAQ,
		FlushVolume,
		AutoDeleteTime,
		ZSensorOffset,
		RemoteDataClientPort,
		RemoteDataClient,
		RemoteDataClientExportProtocol,
		SpeedX,
		RampX,
		SpeedZ,
		SpeedRea,
		RampZ,
		SpeedPipettingAspirate,
		RampPipettingAspirate,
		SpeedPipettingDispense,
		RampPipettingDispense,
		SpeedPipettingLow,
		RampPipettingLow,
		SpeedPipettingVerySlow,
		RampPipettingVerySlow,
		SpeedWashAspirate,
		RampWashAspirate,
		SpeedWashDispense,
		RampWashDispense,
		SpeedReturnPump,
		RampReturnPump,
		ZSensorEmptyPos,
		SensorOffsetChromacol,
		SensorOffsetETH,
		KitVersion
	}

	/// <summary>
	/// Stored as an int with each auto-control sample; Inactive (0) writes no result.
	/// </summary>
	public enum AutoControlResultEnum
	{
		Inactive = 0,
		FailedCode,
		ResultOK,
		ResultTooLow,
		ResultTooHigh
	}

	/// <summary>
	/// The three hardware versions: XE50 the old 4-vial ISCUS without extra bottle positions, HS12
	/// FORSCUS, NOVA_PLUS the new ISCUS with bottle positions. NotSet when none is known.
	/// </summary>
	public enum MachineHardwareEnum
	{
		NotSet = 0,
		XE50,
		HS12,
		NOVA_PLUS
	}
}
