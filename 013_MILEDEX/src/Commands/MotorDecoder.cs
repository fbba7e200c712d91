/*
 * Maps a motor name to its Motors value for the DecodeSpecial overrides that receive an enum field
 * as text.
 */
using System;

namespace MILEDEX.Commands {
	public class MotorDecoder {
		public static Motors DecodeMotor(string motor) {
			switch (motor) {
				case "DirectionXMotor":
					return Motors.DirectionXMotor;
				case "DirectionZMotor":
					return Motors.DirectionZMotor;
				case "PipettingSyringeMotor":
					return Motors.PipettingSyringeMotor;
				case "WashSyringeMotor":
					return Motors.WashSyringeMotor;
				case "ReagentHolderMotor":
					return Motors.ReagentHolderMotor;
				case "VialHolderMotor":
					return Motors.VialHolderMotor;
			}
			// Reached for any name outside the switch, including variants that differ only in
			// case.
			throw new System.ApplicationException("Unknown motor");
		}
	}
}
