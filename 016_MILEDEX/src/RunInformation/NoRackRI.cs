namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Used to indicate that there is no rack inside the analyzer.
	/// </summary>
	public class NoRackRI : RackRI
	{
	}
}
