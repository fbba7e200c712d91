using MILEDEX.Common;

namespace MILEDEX.Commands
{
	/// <summary>Sorry, no documentation was extracted for this command.</summary>
	public class SetFanCommand : Command
	{
		public uint Speed;

		/// <summary>
		/// Only Speed is copied before the base class copies the fields it shares.
		/// </summary>
		protected override void AssignTo(Command dest)
		{
			((SetFanCommand)dest).Speed = Speed;
			base.AssignTo(dest);
		}
	}
}
