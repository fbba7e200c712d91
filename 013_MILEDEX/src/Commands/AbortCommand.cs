/*
 * A ControlCommand with no fields of its own; CommandFactory.GetInstance selects it by its type
 * name alone.
 */
namespace MILEDEX.Commands {
	public class AbortCommand : ControlCommand {
	}
}
