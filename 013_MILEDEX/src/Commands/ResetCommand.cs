namespace MILEDEX.Commands
{
	/// <summary>Sorry, no documentation was extracted for this command.</summary>
	public class ResetCommand : ControlCommand
	{
		/// <summary>
		/// This command adds no fields and takes all behaviour from ControlCommand.
		/// </summary>
		public ResetCommand()
			: base()
		{
		}
	}
}
