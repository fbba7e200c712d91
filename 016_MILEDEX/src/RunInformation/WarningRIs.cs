using System;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Base class for the warnings that a reagent is running out.
	/// </summary>
	public abstract class ReagentWarningRI : WarningRI
	{
		public string ReagentCode;
	}

	/// <summary>
	/// The reagent expires within RemainingTime.
	/// </summary>
	public class ReagentWarningTimeRI : ReagentWarningRI
	{
		public TimeSpan RemainingTime;
	}

	/// <summary>
	/// Few injections are left in the bottle.
	/// </summary>
	public class ReagentWarningVolumeRI : ReagentWarningRI
	{
		public string ReagentCompositeCode;
		public uint RemainingVolume;
		public uint RemainingInjections;
	}

	/// <summary>
	/// UnderDetectionCount samples in a row were below the detection limit: the vials may be
	/// empty.
	/// </summary>
	public class EmptyVialsWarningRI : WarningRI
	{
		public int UnderDetectionCount;
	}
}
