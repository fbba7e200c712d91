namespace MILEDEX.DeviceProxies
{
	/// <summary>
	/// Wash waste container - abstract base class of the Wash and Waste containers.
	/// </summary>
	abstract class AbstractWashWasteContainer : SensorDeviceProxy
	{

		protected override void DoHardwareOn()
		{
			// Both hardware on and off set the same fixed level of 255.
			SensorLevel = 255; // Hard coded in HW
		}

		protected override void DoHardwareOff()
		{ 
			SensorLevel = 255; // Hard coded in HW
		}

		protected override void DoUnCalAction()
		{
		}

		protected override void DoCalAction()
		{
		}

	}

}
