/*
 * A ControlCommand with no fields of its own; InitializeCommandRackStepper extends it with rack
 * positions.
 */
namespace MILEDEX.Commands {
	public class InitializeCommand : ControlCommand {
	}
}
