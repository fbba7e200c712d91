using System;

using MILEDEX.Commands;
using MILEDEX.CoreLibrary;

namespace MILEDEX.DeviceProxies
{
	/// <summary>
	/// Device class that the fan hands to MachineController.RunCommand in the place of its
	/// retry count.
	/// </summary>
	internal enum DeviceClass { InstrumentControllerDevice }

	/// <summary>
	/// Encapsulate the Fan functionality
	/// </summary>
	internal class Fan: DeviceProxy
	{
		#region Constants

		/// <summary>
		/// No. of Time in ms to wait when starting the Fan
		/// </summary>
		private const int WAIT_FOR_FAN_TO_START_TIME_MS = 250;

		/// <summary>
		/// Max allowed speed of fan
		/// </summary>
		internal const UInt32 FAN_MAX_SPEED = 100;

		#endregion
		#region Attributes
		/// <summary>
		/// Keep track of the current speed
		/// </summary>
		private UInt32 _currentSpeed;
		#endregion Attributes
		#region Properties

		/// <summary>
		/// Getter for current fan speed
		/// </summary>
		internal UInt32 CurrentSpeed
		{
				// Holds the last speed sent. Setting the same value sends nothing.
				get
				{
					return _currentSpeed;
				}

				set
				{
					if (_currentSpeed != value)
					{
						HardwareCommandResult result = HardwareCommandResult.All_OK;
						SetFanCommand com = new SetFanCommand();
						//Jump start if fan is currently off
						if ( _currentSpeed == 0 )
						{
							com.Speed = FAN_MAX_SPEED;
							MachineController.GetUniqueInstance().
								RunCommand(com, (UInt32) DeviceClass.InstrumentControllerDevice, 
								ref result);
							// Wait 250 ms to allow it to start before any other command is sent
							System.Threading.Thread.Sleep(WAIT_FOR_FAN_TO_START_TIME_MS);
						}

						com.Speed = value;

						MachineController.GetUniqueInstance().
							RunCommand(com, (UInt32)DeviceClass.InstrumentControllerDevice,
														 ref result);

						// Stored even if the command failed, because the result code is never
						// checked.
						_currentSpeed = value;
					}
				}
		}
		#endregion Properties
	}
}
