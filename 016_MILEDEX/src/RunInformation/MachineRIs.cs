using System;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Initialization of the machine has started (Ready false) or ended (Ready true, with
	/// Success).
	/// </summary>
	public class InitializingRI : RunInfo
	{
		public bool Ready;
		public bool Success;
	}

	public class VersionInfoRI : RunInfo
	{
		public string HardwareVersion;
		public string SoftwareVersion;
	}

	/// <summary>
	/// The state of the transport mode work package once it has done its step.
	/// </summary>
	public class TransportModeRI : RunInfo
	{
		public TransportModeEnum transportMode;

		public TransportModeRI(TransportModeEnum aTransportMode)
		{
			transportMode = aTransportMode;
		}
	}

	/// <summary>
	/// A step of transport mode failed.
	/// </summary>
	public class TransportModeErrorRI : RunInfo
	{
		public TransportModeEnum transportMode;

		public TransportModeErrorRI(TransportModeEnum aTransportMode)
		{
			transportMode = aTransportMode;
		}
	}

	/// <summary>
	/// The cannula is in the change position (Finished false) or back after the change.
	/// </summary>
	public class ChangeNeedleRI : RunInfo
	{
		public bool Finished;

		public ChangeNeedleRI(bool finished)
		{
			Finished = finished;
		}
	}

	/// <summary>
	/// The step the syringe replacement has reached. The values up to completed are those of the
	/// work package's states.
	/// </summary>
	public class ReplaceSyringeRI : RunInfo
	{
		public enum ReplacementState
		{
			waitFluidBottles = 1,
			waitNewFluidwasteBottles = 2,
			waitNewLevelDetectorCannula = 3,
			waitDone = 4,
			completed = 5,
			rsCancelled = 6
		}

		public ReplacementState State;

		public ReplaceSyringeRI(ReplacementState state)
		{
			State = state;
		}
	}

	/// <summary>
	/// The steps of cleaning the system with a cleaning rack.
	/// </summary>
	public class CleanSystemRI : RunInfo
	{
		public enum CleaningState
		{
			Start,
			CleaningFluidToWashbin,
			Waiting,
			WashingCell,
			Done
		}

		public CleaningState CurrentState;
	}

	/// <summary>
	/// The wash bin was not empty after the given number of pumpings in a row.
	/// </summary>
	public class ReturnPumpRI : RunInfo
	{
		public uint NoOfConsecutiveNonEmptyWashBin;

		public ReturnPumpRI(uint noOfConsecutiveNonEmptyWashBin)
		{
			NoOfConsecutiveNonEmptyWashBin = noOfConsecutiveNonEmptyWashBin;
		}
	}

	public class ServiceStatusRI : RunInfo
	{
		public DateTime LastService;
		public DateTime ServiceScheduled;
		public TimeSpan ServiceInterval;

		public ServiceStatusRI(DateTime lastService, DateTime serviceScheduled, TimeSpan serviceInterval)
		{
			LastService = lastService;
			ServiceScheduled = serviceScheduled;
			ServiceInterval = serviceInterval;
		}
	}

	public enum MaintenanceType
	{
		ControlSample
	}

	/// <summary>
	/// The database maintenance has deleted NoOfRecords records of the given type.
	/// </summary>
	public class MaintenanceDoneRI : RunInfo
	{
		public int NoOfRecords;
		public MaintenanceType Type;

		public MaintenanceDoneRI(int noOfRecords, MaintenanceType type)
		{
			NoOfRecords = noOfRecords;
			Type = type;
		}
	}

	/// <summary>
	/// The status the view shows as the current operation; its value is the index of the image.
	/// </summary>
	public class SimpleStatusRI : StatusInformationRI
	{
		public enum StatusString
		{
			NoOperation = 0,
			soFILLSY,
			soDISPSY,
			sPipettorMove,
			sPipettorAspirate,
			STR_MoveCannula,
			SweepCellIsComplete,
			StatusXXXADW_Conversion,
			assayIsFinishedWindowInfo,
			assayIsDoneWindowInfo,
			EquilibratingThermistor
		}

		public StatusString Status;
	}
}
