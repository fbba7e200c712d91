/*
 * Schedules maintenance work as a singleton manager: washes, washbin emptying, a system clean for
 * each rack holding cleaning fluids, and a standing keep-washbin-empty task. Each request is
 * created here, added to _activeWorkPackages under its lock, and then handed to the base
 * scheduler, which later calls PerformAction. PerformAction removes the package from the list
 * before executing it, so the list holds only packages still pending. A failed wash is requested
 * again after a pause, an aborted CleanSystemWP is requested again, and DoCheckStatus forces a
 * batch of washes after 24 hours without one.
 */
using System;
using System.Collections.Generic;

using MILEDEX.DeviceProxies;
using MILEDEX.WorkPackages;
using MILEDEX.CannulaStop;

namespace MILEDEX.Scheduling
{
    class MrMuscle : ActiveManager
    {
        //Some maintenance packages need to be done regularily
        protected TimeSpan WAIT_BETWEEN_FORCED_WASH = TimeSpan.FromHours(24);
        protected const int WAIT_BETWEEN_RETRIES = 10000;//10 sec
        protected const int WAIT_BETWEEN_RETRIES_ABORT = 1000;//1 sec
        /// <summary>
        /// Set at construction, so the first forced wash comes 24 hours after startup unless a wash
        /// succeeds sooner.
        /// </summary>
        protected DateTime LastWash = DateTime.Now;


        private List<WorkPackage> _activeWorkPackages = new List<WorkPackage>();

        #region Singleton
        private static MrMuscle uniqueInstance;
        private MrMuscle()
        {
        }

        #endregion Singleton

        #region RackContainingWorkpackages

        private List<CleaningFluid> GetCleaningFluids(Rack aRack)
        {
            List<CleaningFluid> result = new List<CleaningFluid>();
            ServiceComposite sc;
            foreach (ServiceCompositeLocation loc in aRack.fServiceCompositeLocations)
            {
                sc = loc.theServiceComposite;
                if (sc != null && sc is CleaningFluid)
                    result.Add((CleaningFluid)sc);
            }
            return result;
        }
        #endregion RackContainingWorkpackages

        #region External Methods
        /// <summary>
        /// Removing the package first means the retry through RequestWash below counts only other
        /// pending washes. A failed wash therefore does not block its own repeat, but another
        /// pending wash of the same kind does.
        /// </summary>
        public override void PerformAction(WorkPackage aWorkPackage)
        {
            lock (_activeWorkPackages)
            {
                _activeWorkPackages.Remove(aWorkPackage);
            }

            if (aWorkPackage is WashWP)
            {
                try
                {
                    aWorkPackage.Execute();
                    // LastWash takes the package's Timestamp, not the current time.
                    LastWash = aWorkPackage.Timestamp;
                }
                catch (Exception x)
                {
                    // An aborted wash is retried after 1 second and any other failure after 10
                    // seconds; the exception is not rethrown.
                    if (x is WorkPackageAbortedException)
                    {
                        System.Threading.Thread.Sleep(WAIT_BETWEEN_RETRIES_ABORT);
                    }
                    else
                    {   
                        System.Threading.Thread.Sleep(WAIT_BETWEEN_RETRIES);
                    }
                    RequestWash(1, (aWorkPackage as WashWP).SweepCell); //repeat the wash
                }
            }
            else
            {
                aWorkPackage.Execute();
            }
        }

        internal static MrMuscle GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new MrMuscle();
            }
            return uniqueInstance;
        }
        #endregion External Methods
        /// <summary>
        /// Only CleanSystemWP packages are put back on the list and requested again; other aborted
        /// packages are dropped.
        /// </summary>
        public override void WorkPackageAborted(WorkPackage aWorkPackage)
        {
            if (aWorkPackage is CleanSystemWP)
            {
                lock (_activeWorkPackages)
                {
                    _activeWorkPackages.Add(aWorkPackage);
                }
                theScheduler.RequestWork(aWorkPackage, this);
            }
        }

        /// <summary>
        /// Builds at most one CleanSystemWP for the rack, holding its hypochlorite and nitric acid
        /// fluids. If there are several fluids of one type, the last one found wins, and a rack
        /// without cleaning fluids requests nothing.
        /// </summary>
        internal void AddRack(Rack aRack)
        {
            List<CleaningFluid> fluids = GetCleaningFluids(aRack);
            CleanSystemWP cswp = null;

            foreach (CleaningFluid cf in fluids)
            {
                if (cswp == null)
                {
                    cswp = new CleanSystemWP();
                    cswp.theRack = aRack;
                }
                switch (cf.FluidType)
                {
                    case CleaningFluid.CleaningFluidType.cftHypoclorite:
                        cswp.hypoclorite = cf;
                        break;
                    case CleaningFluid.CleaningFluidType.cftNitricAcid:
                        cswp.nitricAcid = cf;
                        break;
                }
            }
            if (cswp != null)
            {
                lock (_activeWorkPackages)
                {
                    _activeWorkPackages.Add(cswp);
                }
                base.theScheduler.RequestWork(cswp, this);
            }
        }

        internal void ReleaseRack(Rack aRack)
        {
            lock (_activeWorkPackages)
            {
                // Iterates backwards so that removing an entry does not shift the entries still to
                // visit; CancelWash uses the same pattern.
                for (int i = _activeWorkPackages.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _activeWorkPackages[i];
                    if (wp is CleanSystemWP && ((CleanSystemWP)wp).theRack == aRack)
                    {
                        theScheduler.WithdrawRequest(wp);
                        _activeWorkPackages.Remove(wp);
                    }
                }
            }
        }

        internal void CellNeedsWash()
        {
            if (!WashVirtualDevice.GetUniqueInstance().IsWashing)
            {
                RequestWash(1, false);
            }
        }

        /// <summary>
        /// Tops the pending washes of the given kind up to noOfWashes: each pass counts them,
        /// returns false once the count reaches noOfWashes, and otherwise adds one. For example,
        /// asking for 10 with 3 pending adds 7 and then returns false. Asking for 1 with none
        /// pending adds 1 and returns true, and asking for 0 adds nothing and returns true.
        /// </summary>
        internal bool RequestWash(uint noOfWashes, bool sweepCell)
        {
            for (int i = 0; i < (int)noOfWashes; i++)
            {
                WorkPackage wp = new WashWP();
                (wp as WashWP).SweepCell = sweepCell;
                wp.Priority = 1275;

                lock (_activeWorkPackages)
                {
                    //Determine if there is a wash of the desired type (sweepCell or not) already existing
                    uint internalWashPackages = 0;
                    foreach (WorkPackage p in _activeWorkPackages)
                    {
                        if (p is WashWP && (p as WashWP).SweepCell == sweepCell)
                        {
                            internalWashPackages++;
                            if (internalWashPackages >= noOfWashes)
                                return false;
                        }
                    }
                    _activeWorkPackages.Add(wp);
                }
                theScheduler.RequestWork(wp, this);
            }
            return true;
        }

        internal bool CancelWash()
        {
            bool cancelled = false;

            lock (_activeWorkPackages)
            {
                for (int i = _activeWorkPackages.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _activeWorkPackages[i];
                    if (wp is WashWP)
                    {
                        theScheduler.WithdrawRequest(wp);
                        _activeWorkPackages.Remove(wp);
                        cancelled = true;
                    }
                }
            }

            return cancelled;
        }

        /// <summary>
        /// Unlike a wash, this does not check for a package already pending, so each call queues
        /// another one.
        /// </summary>
        internal void RequestEmptyWashBin()
        {
            WorkPackage wp = new EmptyWashBinWP();
            wp.Priority = 1275;//less then Pierces
            lock (_activeWorkPackages)
            {
                _activeWorkPackages.Add(wp);
            }
            this.theScheduler.RequestWork(wp, this);
        }

        protected override void DoCheckStatus()
        {
            DateTime now = DateTime.Now;

            // If more than 24 hours have passed since the last wash, this requests up to 10
            // non-sweep washes and restarts the interval.
            if (now.Subtract(LastWash) > WAIT_BETWEEN_FORCED_WASH)
            {
                RequestWash(10, false);
                LastWash = DateTime.Now;
            }

            // Adds a KeepWashbinEmptyWP only when none is on the list, so at most one is pending.
            WorkPackage wp = new KeepWashbinEmptyWP();

            lock (_activeWorkPackages)
            {
                if (_activeWorkPackages.Exists(new Predicate<WorkPackage>(p => p is KeepWashbinEmptyWP)))
                    return;
                _activeWorkPackages.Add(wp);
            }
            this.theScheduler.RequestWork(wp, this);
        }
    }
}
