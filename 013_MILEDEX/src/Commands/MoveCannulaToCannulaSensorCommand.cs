/*
 * Cannula move carrying an unsigned Distance, copied before the base direction, Ramp and Speed
 * fields.
 */
namespace MILEDEX.Commands {
	public class MoveCannulaToCannulaSensorCommand : MoveCannulaCommand {
		public uint Distance;

		protected override void AssignTo(Command dest) {
			((dest as MoveCannulaToCannulaSensorCommand)).Distance = this.Distance;
			base.AssignTo(dest);
		}
	}
}
