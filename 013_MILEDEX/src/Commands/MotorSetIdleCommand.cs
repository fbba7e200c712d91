/*
 * RunMotorCommand naming one motor, whose enum name is decoded through MotorDecoder; AssignTo also
 * copies Ramp and Speed through base.
 */
namespace MILEDEX.Commands {
	public class MotorSetIdleCommand : RunMotorCommand {
		public Motors motor;

		protected override void AssignTo(Command dest) {
			((dest as MotorSetIdleCommand)).motor = this.motor;
			base.AssignTo(dest);
		}

		internal override void DecodeSpecial(string fieldName, string theValue) {
			if (fieldName == "motor") {
				this.motor = MotorDecoder.DecodeMotor(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}
	}
}
