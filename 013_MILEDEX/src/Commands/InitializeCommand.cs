using MILEDEX.Instrument;

namespace MILEDEX.Commands {
	public class InitializeCommand : ControlCommand {
	}
}
