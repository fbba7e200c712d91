/*
 * A ControlCommand with no fields of its own, identified on the wire only by its type name.
 */
namespace MILEDEX.Commands {
	public class CalibrateCommand : ControlCommand {
	}
}
