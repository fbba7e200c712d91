/*
 * Command naming a syringe motor, with a switch that can keep its failure out of the service log.
 */
namespace MILEDEX.Commands {
	public class GoToHomeSyringeCommand : RunMotorCommand {
		public SyringeMotor theSyringeMotor;

		/// <summary>
		/// This field is internal, not public, so CommandFactory.Serialize skips it and a received
		/// command keeps true.
		/// </summary>
		internal bool _allowErrorCheck = true;
		public bool AllowErrorCheck {
			get {
				return _allowErrorCheck;
			}
			set {
				_allowErrorCheck = value;
			}
		}

		protected override void AssignTo(Command dest) {
			((dest as GoToHomeSyringeCommand)).theSyringeMotor = this.theSyringeMotor;
			((dest as GoToHomeSyringeCommand)).AllowErrorCheck = this.AllowErrorCheck;
			base.AssignTo(dest);
		}

		/// <summary>
		/// Special handling of decode XML field modifications
		/// Handles SyringeMotor enum
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="theValue"></param>
		internal override void DecodeSpecial(string fieldName, string theValue) {
			if (fieldName == "theSyringeMotor") {
				this.theSyringeMotor =
					SyringeMotorDecoder.DecodeSyringeMotor(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}

		/// <summary>
		/// When AllowErrorCheck is false, AddErrorToServiceLog returns false even though errorcode
		/// shows a failure.
		/// </summary>
		protected override bool DoAddErrorToServiceLog() {
			return this.AllowErrorCheck;
		}
	}
}
