/*
 * Numeric error codes for the instrument's motors, doors, sensors and configuration file, with 0
 * meaning no error. The file also declares a delegate type for fan change notifications.
 */
using System;

namespace IscusTest
{
	public enum ErrorCodes
	{
		NoError = 0,
		ParamsOutOfRange = 1,
		HomeSwitch = 2,
		PositionError = 3,
		PositionTimeout = 4,
		CannulaSensor = 5,
		ReagentDoor = 6,
		ReagentNotInserted = 7,
		VialDoor = 8,
		VialNotInserted = 9,
		//Occurs when the motor does not stop whithin the expected time frame
		EncoderTimeout = 10,
		//overshoot or position error
		DeviationInPosition = 11,
		MotorXActive = 12,
		MotorZActive = 13,
		MotorSyrActive = 14,
		VialsInLoadPosition = 15,
		ReagentRackInLoadPosition = 16,
		ApplicationError = 17,
		ZHomeNotActivated = 18,
		ConfigFileError = 19,
		ConfigFileNotFound = 20,
		HomeNotActivated = 21,
		WashPumpIsActive = 22,
		DCMotorIsActive = 23,
		UndefinedCombinationOfSensors = 24,
		TooManyAnalogInputs = 25,
		ConfigFileError2 = 26
	};

	/// <summary>
	/// The signature matches the standard sender and EventArgs handler pattern.
	/// </summary>
	public delegate void ChangedFanEvent (object sender, EventArgs e);
}
