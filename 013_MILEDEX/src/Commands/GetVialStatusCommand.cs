/*
 * Command carrying a vial status pattern and a reagent set number, both uints copied by AssignTo.
 */
namespace MILEDEX.Commands {
	public class GetVialStatusCommand : Command {
		public uint StatusPattern;
		public uint ReagentSet;
		protected override void AssignTo(Command dest) {
			((dest as GetVialStatusCommand)).StatusPattern = this.StatusPattern;
			((dest as GetVialStatusCommand)).ReagentSet = this.ReagentSet;
			base.AssignTo(dest);
		}
	}
}
