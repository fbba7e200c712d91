namespace MILEDEX.Commands {
	/// <summary>
	/// Base class for control commands
	/// Only needed to make the CommandFactory
	/// </summary>
	public abstract class ControlCommand : Command {
	}
}
