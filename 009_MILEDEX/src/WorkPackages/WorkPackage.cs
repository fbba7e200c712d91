/*
 * Base class for scheduled units of device work. RequestLock lets a package lock the resources it
 * needs, and Execute runs the subclass's DoExecute, sending the machine to a safe haven on
 * failure. Abort sets a flag that becomes a WorkPackageAbortedException when a subclass calls
 * CheckForAbortAndThrowIfSo; Execute then hands the package back to its issuer. Priority bases
 * 1020 apart group packages by kind, and Clone copies the common fields into a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;
using MILEDEX.Exceptions;
using MILEDEX.Scheduling;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// Base class for all work packages handled by the scheduler.
    /// </summary>
    internal abstract class WorkPackage : ICloneable
    {
        protected const int WAIT_BETWEEN_RETRIES_IN_GO_TO_SAFE_HAVEN = 10000;
        /// <summary>
        /// Spacing between priority bands: 0, 1020, 2040 and so on up to 10200 for Transport. This
        /// leaves room for an offset inside a band, such as AnalysisManager adding 255 to the
        /// MDSamples base of 4080.
        /// </summary>
        private const int INTERVAL_FACTOR = 1020;

        internal const int PRIORITY_BASE_Normal = 0;
        internal const int PRIORITY_BASE_Wash = 1 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_AutoControls = 2 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_Calibrations = 3 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_MDSamples = 4 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_ControlSamples = 5 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_MixPierce = 6 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_ProductionTest = 7 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_MoveRacks = 8 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_ChangeCannula = 9 * INTERVAL_FACTOR;
        internal const int PRIORITY_BASE_Transport = 10 * INTERVAL_FACTOR;

        /// <summary>
        /// Set by Abort and cleared by ResetAbortFlag. It has an effect only when DoExecute calls
        /// CheckForAbortAndThrowIfSo.
        /// </summary>
        protected bool _abort;
        internal IWorkPackageHandler theIssuer;
        internal ResourceUnlockedEvent resourceUnlockedCallback;
        internal int Priority;
        protected bool _hasBeenWithdrawn;
        /// <summary>
        /// Counts every safe-haven attempt over the package's life and is never reset, so retry
        /// delays carry over between GotoSafeHaven calls.
        /// </summary>
        private int _GoToSafeHavenCount;

        /// <summary>
        /// Starts at 1; AnalysisManager increments it on each retry or further injection.
        /// </summary>
        internal uint AttemptNo = 1;
        internal DateTime Timestamp = DateTime.Now;

        protected WorkPackage()
        {
        }

        protected abstract void DoExecute();

        protected virtual bool DoAbort_Pre()
        {
            return true;
        }

        protected virtual void DoAbort_Post()
        {
        }

        protected void CheckForAbortAndThrowIfSo()
        {
            if (_abort)
                throw new WorkPackageAbortedException();
        }

        /// <summary>
        /// A subclass can veto the abort by returning false from DoAbort_Pre. In that case the flag
        /// stays unset and DoAbort_Post is not called.
        /// </summary>
        internal void Abort()
        {
            if (DoAbort_Pre())
            {
                _abort = true;
                DoAbort_Post();
            }
        }

        internal void ResetAbortFlag()
        {
            _abort = false;
        }

        protected virtual void DoClone(WorkPackage wp)
        {
            throw new Exception("Not implemented for this workpackage type");
        }

        /// <summary>
        /// Requires a public parameterless constructor on the runtime type. Only the issuer,
        /// attempt number, timestamp and priority are copied here; DoClone must copy the rest, and
        /// the base version throws.
        /// </summary>
        public object Clone()
        {
            WorkPackage wp = GetType().GetConstructor(Type.EmptyTypes).Invoke(null) as WorkPackage;
            wp.theIssuer = theIssuer;
            wp.AttemptNo = AttemptNo;
            wp.Timestamp = Timestamp;
            wp.Priority = Priority;
            DoClone(wp);
            return wp;
        }

        protected virtual void DoWithdrawWorkpackage()
        {
        }

        internal bool HasBeenWithdrawn
        {
            get
            {
                lock (this)
                {
                    return _hasBeenWithdrawn;
                }
            }
            set
            {
                // DoWithdrawWorkpackage runs only on a change from false to true; setting true
                // again does nothing.
                if (_hasBeenWithdrawn != value)
                {
                    _hasBeenWithdrawn = value;
                    if (_hasBeenWithdrawn)
                        DoWithdrawWorkpackage();
                }
            }
        }

        protected virtual bool CheckDependentOnRack(Rack aRack)
        {
            return false;
        }

        internal bool DependentOnRack(Rack aRack)
        {
            return CheckDependentOnRack(aRack);
        }

        protected virtual bool CheckDependentOnSample(Sample aSample)
        {
            return false;
        }

        internal bool DependentOnSample(Sample aSample)
        {
            return CheckDependentOnSample(aSample);
        }

        protected virtual bool DoRequestLock(List<LockableResource> items)
        {
            // A null list means there is nothing to lock, and the call succeeds.
            return items == null || LockMechanism.LockItems(items, this);
        }

        protected void FlagResourceUnlocked()
        {
            if (resourceUnlockedCallback != null)
                resourceUnlockedCallback.Invoke();
        }

        /// <summary>
        /// Any exception while locking is reported as false, the same as a lock that could not be
        /// obtained.
        /// </summary>
        internal bool RequestLock()
        {
            try
            {
                return DoRequestLock(new List<LockableResource>());
            }
            catch
            {
                return false;
            }
        }

        internal bool RequestLock(List<LockableResource> items)
        {
            try
            {
                return DoRequestLock(items);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// An abort moves to the safe haven marked as aborted, pauses 500 ms, is handed back
        /// through the issuer's WorkPackageAborted and is rethrown. AirGapIssueException is
        /// rethrown without a safe-haven move. Any other exception moves to the safe haven and is
        /// rethrown.
        /// </summary>
        internal void Execute()
        {
            try
            {
                DoExecute();
            }
            catch (WorkPackageAbortedException)
            {
                GotoSafeHaven(true);
                Thread.Sleep(500);
                theIssuer.WorkPackageAborted(this);
                throw;
            }
            catch (AirGapIssueException)
            {
                throw;
            }
            catch (Exception)
            {
                GotoSafeHaven(false);
                throw;
            }
        }

        protected virtual void DoGotoSafeHaven(bool aborted)
        {
        }

        public int GoToSafeHavenCount
        {
            get { return _GoToSafeHavenCount; }
        }

        /// <summary>
        /// Retries DoGotoSafeHaven until it succeeds, with no upper bound. Failures at counts 1 and
        /// 2 retry at once; from count 3 on, each failure sleeps 10000 ms before the next attempt.
        /// </summary>
        public void GotoSafeHaven(bool aborted)
        {
            while (true)
            {
                try
                {
                    _GoToSafeHavenCount++;
                    DoGotoSafeHaven(aborted);
                    break;
                }
                catch
                {
                    if (GoToSafeHavenCount > 2)
                        Thread.Sleep(WAIT_BETWEEN_RETRIES_IN_GO_TO_SAFE_HAVEN);
                }
            }
        }
    }
}
