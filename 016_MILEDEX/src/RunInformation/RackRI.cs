using System;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Base class for the RI:s about a rack; the rack fills the fields it has (Rack.UpdateRackRI).
	/// </summary>
	public abstract class RackRI : RunInfo
	{
		public uint TypeCode;
		public uint IndividualCode;
		public DateTime ExpireDate;
		public DateTime FirstUsage;
		public bool HasBeenMixed;
		public bool HasBeenPierced;
		public bool IsProductionRack;
	}

	/// <summary>
	/// A rack has been inserted. RackAllowed is false when the rack code is not known.
	/// </summary>
	public class RackInsertedRI : RackRI
	{
		public bool RackAllowed;

		public RackInsertedRI(bool rackAllowed)
		{
			RackAllowed = rackAllowed;
		}
	}

	/// <summary>
	/// A rack holder has moved out (Ejected) or in. Code is the rack holder code (1 reagent,
	/// 2 vial).
	/// </summary>
	public class RackHolderRI : RunInfo
	{
		public uint Code;
		public bool Ejected;
	}
}
