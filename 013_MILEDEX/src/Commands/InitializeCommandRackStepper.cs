/*
 * InitializeCommand variant carrying six reagent and vial rack positions as uint fields, which
 * CommandFactory reads and writes directly without DecodeSpecial.
 */
using MILEDEX.TcpTunnel;

namespace MILEDEX.Commands {
	public class InitializeCommandRackStepper : InitializeCommand {
		public uint reagentMixPosition;
		public uint reagentAnalysisPosition;
		public uint reagentLoadPosition;
		public uint vialAnalysisPosition;
		public uint vialLoadPosition;
		public uint vialLockPosition;

		/// <summary>
		/// InitializeCommand adds no AssignTo, so base here reaches Command's, which copies
		/// MethodNo and errorcode after the six positions.
		/// </summary>
		protected override void AssignTo(Command dest) {
			((dest as InitializeCommandRackStepper)).reagentMixPosition = this.reagentMixPosition;
			((dest as InitializeCommandRackStepper)).reagentAnalysisPosition = this.reagentAnalysisPosition;
			((dest as InitializeCommandRackStepper)).reagentLoadPosition = this.reagentLoadPosition;
			((dest as InitializeCommandRackStepper)).vialAnalysisPosition = this.vialAnalysisPosition;
			((dest as InitializeCommandRackStepper)).vialLoadPosition = this.vialLoadPosition;
			((dest as InitializeCommandRackStepper)).vialLockPosition = this.vialLockPosition;
			base.AssignTo(dest);
		}

	}
}
