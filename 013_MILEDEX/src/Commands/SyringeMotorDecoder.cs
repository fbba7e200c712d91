/*
 * Maps a syringe-motor name to its enum by exact, case-sensitive match; any other string,
 * including null, throws ApplicationException.
 */
using System;

using MILEDEX.Commands;

namespace MILEDEX.Commands
{
	/// <summary>Syringe Motor Decoder</summary>
	public class SyringeMotorDecoder
	{
		public static SyringeMotor DecodeSyringeMotor(string syringeMotor)
		{
			switch (syringeMotor)
			{
				case "pipettingSyringe": return SyringeMotor.pipettingSyringe;
				case "washSyringe": return SyringeMotor.washSyringe;
			}
			throw new ApplicationException("Unknown syringe motor");
		}
	}
}
