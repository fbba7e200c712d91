/*
 * Syringe motor command that carries a step count for one of two syringes, reports that count in
 * microlitres, and can keep its own failure out of the service log.
 */
using System;

namespace MILEDEX.Commands {
	public class AspirateCommand : RunMotorCommand {
		public SyringeMotor theSyringeMotor;
        public uint Steps;
		public static double Factor_Pipettor_ul_To_uStep = 7256.692914; // uStep/ul
		public static double Factor_Wash_ul_To_uStep = 3628.346457;   // uStep/ul
		/// <summary>
		/// Steps is divided by the factor for the chosen syringe and rounded to 4 decimals, or NaN
		/// for any other motor. The wash factor is exactly half the pipettor factor, so the same
		/// Steps reads as twice the microlitres on the wash syringe.
		/// </summary>
		public double Debug_uL {
			get {
				switch (theSyringeMotor) {
					case SyringeMotor.pipettingSyringe:
						return Math.Round(Steps / Factor_Pipettor_ul_To_uStep, 4);
					case SyringeMotor.washSyringe:
						return Math.Round(Steps / Factor_Wash_ul_To_uStep, 4);
					default:
						return double.NaN;
				}
			}
			set { }
		}

		/// <summary>
		/// This field is private, so CommandFactory.Serialize, which writes public fields only,
		/// skips it, and a command received through the tunnel keeps true.
		/// </summary>
		private bool _allowErrorCheck = true;
		public bool AllowErrorCheck {
			get {
				return _allowErrorCheck;
			}
			set {
				_allowErrorCheck = value;
			}
		}

		protected override void AssignTo(Command dest) {
			((dest as AspirateCommand)).theSyringeMotor = this.theSyringeMotor;
			((dest as AspirateCommand)).Steps = this.Steps;
			((dest as AspirateCommand)).AllowErrorCheck = this.AllowErrorCheck;
 			base.AssignTo(dest);
		}

		internal override void DecodeSpecial(string fieldName, string theValue) {
			if (fieldName == "theSyringeMotor") {
				this.theSyringeMotor = SyringeMotorDecoder.DecodeSyringeMotor(theValue);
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
