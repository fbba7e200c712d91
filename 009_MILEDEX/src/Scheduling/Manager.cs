using System;
using System.Collections.Generic;

using MILEDEX.WorkPackages;
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.AdapterLibrary;
using Core_Iscus.Calculations;
using MILEDEX.CannulaStop;
using MILEDEX.Common;

namespace MILEDEX.Scheduling
{
    /// <summary>
    /// Base for scheduler work handlers. Each instance stays registered so that global suspend and
    /// resume reach it.
    /// </summary>
    abstract class Manager : IWorkPackageHandler
    {
        internal enum ManagerStates { managerState_normal, managerState_production };
        internal static ManagerStates State = ManagerStates.managerState_normal;
        protected Scheduler theScheduler = Scheduler.GetUniqueInstance();
        protected ViewFacade theViewController = ViewFacade.GetUniqueInstance();

        /// <summary>
        /// The list is never pruned and has no locking, so managers stay alive for the whole
        /// process.
        /// </summary>
        private static List<Manager> _managers = new List<Manager>();
        protected Manager()
        {
            //Track all created Managers.
            //Suspend(...) and Resume() will affect all!
            _managers.Add(this);
        }

        internal virtual void Suspend()
        {
            //Implementation could be added in derived classes
            //when needed for a particular Manager
        }
        internal virtual void Resume()
        {
            //Implementation could be added in derived classes
            //when needed for a particular Manager
        }
        internal static void SuspendAll()
        {
            foreach (Manager aManager in _managers)
            {
                aManager.Suspend();
            }
        }
        internal static void ResumeAll()
        {
            foreach (Manager aManager in _managers)
            {
                aManager.Resume();
            }
        }
        internal virtual void TimeChanged(TimeSpan newTimeMinusOldTime)
        {
            //Implementation could be added in derived classes
            //when needed for a particular Manager
        }


        #region IWorkPackageHandler Members

        public abstract void PerformAction(WorkPackage aWorkPackage);

        /// <summary>
        /// A package is started only if it gets its lock.
        /// </summary>
        public virtual bool PrepareAction(WorkPackage aWorkPackage)
        {
            return aWorkPackage.RequestLock();
        }

        public virtual void WorkPackageAborted(WorkPackage aWorkPackage)
        {
        }
        #endregion
    }

}
