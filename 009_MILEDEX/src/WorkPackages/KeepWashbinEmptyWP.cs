/*
 * Runs the return pump with ForcePump(10, true) while holding the return pump and the A/D
 * converter. Pump errors are swallowed and there is no safe-haven move.
 */
using MILEDEX.DeviceProxies;

namespace MILEDEX.WorkPackages
{
	internal class KeepWashbinEmptyWP : WorkPackage
	{
		protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
        {
			items.Add(theMachine.theReturnPump );
			items.Add(theMachine.theADConverter );
            return base.DoRequestLock(items);
        }

        MILEDEX.DeviceProxies.Machine theMachine = MILEDEX.DeviceProxies.Machine.GetUniqueInstance();

		protected override void DoGotoSafeHaven(bool aborted)
		{
		}

		protected override bool DoAbort_Pre()
		{
			return base.DoAbort_Pre ();
		}

		protected override void DoExecute()
		{	
                try
                {
                    theMachine.theReturnPump.ForcePump(10, true);
                }
                catch
                {}
		}
	}
}
