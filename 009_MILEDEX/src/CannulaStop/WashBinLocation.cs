using MILEDEX.DeviceProxies;

namespace MILEDEX.CannulaStop
{
	/// <summary>
	/// Summary description for WashBinLocation.
	/// </summary>
	internal class WashBinLocation : SensorPosition
	{
		#region Construction
		/// <summary>
		/// Specialisation of <see cref="MILEDEX.CannulaStop.SensorPosition"/> used for goto a wash bin stop.
		/// </summary>
		public WashBinLocation() 
		{
		}

		#endregion

	}
}
