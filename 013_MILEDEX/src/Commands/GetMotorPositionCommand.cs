/*
 * Command naming one motor and holding its encoder and position counts as uints.
 */
namespace MILEDEX.Commands {
	public class GetMotorPositionCommand : Command {
		public uint Encoder;
		public uint Position;
		public Motors motor;

		protected override void AssignTo(Command dest) {
			((dest as GetMotorPositionCommand)).Encoder = this.Encoder;
			((dest as GetMotorPositionCommand)).Position = this.Position;
			((dest as GetMotorPositionCommand)).motor = this.motor;
			base.AssignTo(dest);
		}

		/// <summary>
		/// The motor enum arrives as its name text and is mapped by MotorDecoder; other fields
		/// throw in base.
		/// </summary>
		internal override void DecodeSpecial(string fieldName, string theValue) {
			if (fieldName == "motor") {
				this.motor = MotorDecoder.DecodeMotor(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}
	}
}
