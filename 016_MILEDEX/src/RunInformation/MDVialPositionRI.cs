namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Position RI related to a vial in MD.
	/// </summary>
	public class MDVialPositionRI : PositionRI
	{
	}
}
