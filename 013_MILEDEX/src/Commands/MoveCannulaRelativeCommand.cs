/*
 * Cannula move by a signed Distance, able to tell whether that move goes inwards for the hatch or
 * reagent direction.
 */
using System;

namespace MILEDEX.Commands {
	public class MoveCannulaRelativeCommand : MoveCannulaCommand {
        public int Distance;
		public bool SetHatchIdle;
		public uint  ChangeNotificationPattern;

        /// <summary>
        /// The sign of Distance is read through the static orientation flag for the direction. For
        /// example, DirectionHatchMotor with VialHatchPositionDecreasingInwards true and Distance
        /// -200 gives true. Distance 0 is never inwards, and the X or Z direction throws.
        /// </summary>
        public bool MovingInwards() {
            switch (this.direction) {
                case MovementDirection.DirectionHatchMotor:
                    if (VialHatchPositionDecreasingInwards)
                        return Distance < 0;
                    else
                        return Distance > 0;
                case MovementDirection.DirectionReaMotor:
                    if (ReagentPositionDecreasingInwards)
                        return Distance < 0;
                    else
                        return Distance > 0;
                default:
                    throw new System.ApplicationException("Not defined");            
            }
        }

		protected override void AssignTo(Command dest) {
			((dest as MoveCannulaRelativeCommand)).ChangeNotificationPattern = this.ChangeNotificationPattern;
			((dest as MoveCannulaRelativeCommand)).Distance = this.Distance;
			((dest as MoveCannulaRelativeCommand)).SetHatchIdle = this.SetHatchIdle;
			base.AssignTo(dest);
		}

		// true if position for user in 'IN' position will be decreased.
        public static bool ReagentPositionDecreasingInwards = true;
        public static bool VialHatchPositionDecreasingInwards = true;
	}
}
