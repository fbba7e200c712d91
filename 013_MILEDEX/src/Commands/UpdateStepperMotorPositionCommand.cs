/*
 * Command naming one stepper-motor position and a new uint value for it; AssignTo copies both onto
 * another instance, and DecodeSpecial parses the position name.
 */
using MILEDEX.Common;

namespace MILEDEX.Commands
{
	/// <summary>Sorry, no documentation was extracted for this command.</summary>
	public class UpdateStepperMotorPositionCommand : Command
	{

		public enum MotorPosition
		{
			unknown,
			reagentMixPosition,
			reagentAnalysisPosition,
			reagentLoadPosition,
			vialAnalysisPosition,
			vialLoadPosition,
			vialLockPosition,
		}

		public UpdateStepperMotorPositionCommand()
			: base()
		{
			// Same as the default, since unknown is the enum's first member, value 0.
			MotorPositionToChange = UpdateStepperMotorPositionCommand.MotorPosition.unknown;
		}
		public MotorPosition MotorPositionToChange;
		public uint NewValue;

		protected override void AssignTo(Command dest)
		{
			((UpdateStepperMotorPositionCommand)dest).MotorPositionToChange = MotorPositionToChange;
			((UpdateStepperMotorPositionCommand)dest).NewValue = NewValue;
			base.AssignTo(dest);
		}

		internal override void DecodeSpecial(string fieldName, string theValue)
		{
			if (fieldName == "MotorPositionToChange")
			{
				// Enum.Parse is case-sensitive and also takes numbers: "4" gives
				// vialAnalysisPosition, while an unmatched name throws ArgumentException.
				MotorPositionToChange = (MotorPosition)System.Enum.Parse(typeof(MotorPosition), theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}
	}
}
