using MILEDEX.Common;

namespace MILEDEX.Commands
{
	/// <summary>
	/// Sorry, no documentation was extracted for this command.
	/// </summary>
	public class RunWastePumpCommand : RunMotorCommand
	{
	}
}
