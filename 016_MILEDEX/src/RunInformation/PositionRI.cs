namespace MILEDEX.RunInformation
{
	public enum BottlePositionStatus
	{
		mounted,
		Vacant
	}

	/// <summary>
	/// Base class for the RI:s about a vial or bottle position.
	/// </summary>
	public abstract class PositionRI : RunInfo
	{
		public int Position;
		public bool IsEmpty;
	}

	/// <summary>
	/// The content or the presence of a bottle position has changed.
	/// </summary>
	public class BottlePositionRI : PositionRI
	{
		public MILEDEX.ViewLibrary.DataClasses.AbstractBottleInfo Content;
		public bool PartOfReagentSet;
		public BottlePositionStatus bottlePositionStatus = BottlePositionStatus.mounted;
	}
}
