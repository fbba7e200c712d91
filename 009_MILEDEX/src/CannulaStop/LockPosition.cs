using MILEDEX.DeviceProxies;
using MILEDEX.WorkPackages;

namespace MILEDEX.CannulaStop
{
	/// <summary>
	/// Summary description for LockPosition.
	/// </summary>
	internal class LockPosition : SensorPosition
	{
		/// <summary>
		/// Adds nothing to SensorPosition; it exists as a separate type.
		/// </summary>
		public LockPosition() : base()
		{
		}
	}
}
