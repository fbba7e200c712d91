/*
 * A MoveCannulaCommand with no fields beyond direction, Ramp and Speed.
 */
namespace MILEDEX.Commands {
	public class GoToHomeCannulaCommand : MoveCannulaCommand {
	}
}
