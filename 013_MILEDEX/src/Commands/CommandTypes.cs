using System;

using MILEDEX.Common;

namespace MILEDEX.Commands
{
	/// <summary>Delegate used for Command Listeners</summary>
	public delegate void CommandListenerDelegate(Command aCommand);

	public enum SyringeMotor { pipettingSyringe, washSyringe };
	public enum MovementDirection { DirectionX, DirectionZ, DirectionReaMotor, DirectionHatchMotor };
	/// <summary>
	/// Rack and vial errors of a rack move that the caller reports in its own dialog.
	/// </summary>
	public enum Errors : uint { E_DROP_RACK = Command.RACK_NOT_OK, E_DROP_SAMPLE = Command.VIAL_NOT_OK };
	/// <summary>
	/// The wavelength values are set explicitly, Black 0, VIS 1 and UV 2, so their numbers stay
	/// fixed even if the members are reordered.
	/// </summary>
	public enum WavelengthNames { WavelengthBlack = 0, WavelengthVIS = 1, WavelengthUV = 2 };

	/// <summary>
	/// Motors in the MILEDEX instrument
	/// </summary>
	public enum Motors
	{
		DirectionXMotor,
		DirectionZMotor,
		PipettingSyringeMotor,
		WashSyringeMotor,
		ReagentHolderMotor,
		VialHolderMotor
	};

}
