using System;

namespace MILEDEX.Commands
{
	/// <summary>Sorry, no documentation was extracted for this command.</summary>
	public class SetWashValveCommand : Command
	{
		public Boolean loadingWashSyringe;

		/// <summary>
		/// This copies the valve flag and then lets the base class copy the fields it shares.
		/// </summary>
		protected override void AssignTo(Command dest)
		{
			((SetWashValveCommand)dest).loadingWashSyringe = loadingWashSyringe;
			base.AssignTo(dest);
		}
	}
}
