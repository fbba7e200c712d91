namespace MILEDEX.CannulaStop
{
	/// <summary>
	/// Summary description for AirPosition.
	/// </summary>
	internal class AirPosition : XYZPosition
	{
		/// <summary>
		/// Adds nothing to XYZPosition.
		/// </summary>
		public AirPosition()
		{
		}
	}
}
