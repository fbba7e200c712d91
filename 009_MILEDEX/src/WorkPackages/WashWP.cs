using System.Collections.Generic;
using MILEDEX.DeviceProxies;
using MILEDEX.Exceptions;

namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// The WP that initiate the Wash operation, using WashVirtualDevice methods.
	/// </summary>
	internal class WashWP : WorkPackage
	{
		private Machine theMachine = Machine.GetUniqueInstance();

		/// <summary>
		/// Set only when the wash failed needing user interaction, so the cannula stays put for the
		/// technician.
		/// </summary>
		private bool skipGoToSafeHaven = false;

		/// <summary>
		/// The Wash operation prescribes different Wash commands depending on if it should clean the cell,
		/// sweep or sweep and renew the cell.
		/// </summary>
		internal bool SweepCell = false;

		protected override bool DoRequestLock(List<LockableResource> items)
		{
			// Every pump, the valve and the cannula the wash sequence drives are locked together
			// so no other work package can move them mid-wash.
			items.Add(theMachine.theWashValve);
			items.Add(theMachine.theRinsePump);
			items.Add(theMachine.thePipettingPump);
			items.Add(theMachine.theReturnPump);
			items.Add(theMachine.theCannula);
			return base.DoRequestLock(items);
		}

		protected override void DoGotoSafeHaven(bool aborted)
		{
			// An abort always sends the cannula to safe haven, even after a user-interaction
			// failure.
			if (aborted || !skipGoToSafeHaven)
				theMachine.theCannula.GoToSafeHaven(aborted);
		}

		protected override bool DoAbort_Pre()
		{
			// Only raises the flag; the wash stops at its next abort check, not at once.
			WashVirtualDevice.GetUniqueInstance().Abort();
			return base.DoAbort_Pre();
		}

		protected override void DoExecute()
		{
			try
			{
				WashVirtualDevice.GetUniqueInstance().WashSystem(SweepCell);
			}
			catch (System.Exception e)
			{
				// Marks the skip before rethrowing so DoGotoSafeHaven sees it.
				if (e is UserInteractionNeededErrorException)
					skipGoToSafeHaven = true;
				throw e;
			}
		}
	}
}
