/*
 * Abstract base for cannula moves: it adds a direction to Ramp and Speed, decodes it from its
 * name, and copies it before the base fields.
 */
namespace MILEDEX.Commands {
	public abstract class MoveCannulaCommand : RunMotorCommand {
		public MovementDirection direction;

		protected override void AssignTo(Command dest) {
			((dest as MoveCannulaCommand)).direction = this.direction;
			base.AssignTo(dest);
		}

		internal override void DecodeSpecial(string fieldName, string theValue) {
			if (fieldName == "direction") {
				this.direction =
					MovementDirectionDecoder.DecodeMovementDirection(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}

	}
}
