/*
 * Locks the return pump, then makes it pump ten times in a row through ForcePump, with no other
 * steps or checks.
 */
using System.Collections.Generic;
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;

namespace MILEDEX.WorkPackages
{
    class EmptyWashBinWP : WorkPackage
    {
        private Machine theMachine = Machine.GetUniqueInstance();
        private const int NO_OF_PUMPS_IN_A_ROW = 10;

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            items.Add(theMachine.theReturnPump);
            return base.DoRequestLock(items);
        }

        protected override void DoExecute()
        {
            theMachine.theReturnPump.ForcePump(NO_OF_PUMPS_IN_A_ROW);
        }
    }
}
