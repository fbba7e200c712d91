/*
 * Maps a direction name received as text to its MovementDirection value; any other name throws.
 */
using System;

namespace MILEDEX.Commands {
	public class MovementDirectionDecoder {
		public static MovementDirection DecodeMovementDirection(string movementDirection) {
			switch (movementDirection) {
				case "DirectionX":
					return MovementDirection.DirectionX;
				case "DirectionZ":
					return MovementDirection.DirectionZ;
				case "DirectionReaMotor":
					return MovementDirection.DirectionReaMotor;
				case "DirectionHatchMotor":
					return MovementDirection.DirectionHatchMotor;
				default:
					// Also reached for names that differ only in case.
					throw new System.ApplicationException("Unknown movement direction");
			}
		}
	}
}
