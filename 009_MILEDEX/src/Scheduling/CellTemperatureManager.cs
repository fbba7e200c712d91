/*
 * Keeps at most one cell temperature measurement queued with the scheduler. DoCheckStatus creates
 * a MeasureMentCellTemperatureWP with the low and high limits whenever the manager is not
 * suspended and none is pending. PerformAction runs that package and clears the pending flag so
 * the next check can queue another. Suspend withdraws any measurement still queued.
 */
using System;
using System.Collections.Generic;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.WorkPackages;

namespace MILEDEX.Scheduling
{
    /// <summary>
    /// Summary description for CellTemperatureManager.
    /// </summary>
    internal class CellTemperatureManager : ActiveManager
    {
        private static CellTemperatureManager uniqueInstance;

        /// <summary>
        /// Creates the single instance on the first call and returns that same instance afterwards.
        /// </summary>
        internal static CellTemperatureManager GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new CellTemperatureManager();
            }
            return uniqueInstance;
        }

        private CellTemperatureManager()
        {
        }

        // Konstanta föremål
        public double CellTemperatureTooHigh = 38.4;
        /// <summary>
        /// Passed with CellTemperatureTooHigh as the low and high limits of each new measurement
        /// package, so a change applies from the next package.
        /// </summary>
        public double CellTemperatureTooLow = 36.4;

        private bool _suspended = false;
        /// <summary>
        /// True from queueing until the package finishes or is withdrawn; it stops DoCheckStatus
        /// from queueing a second measurement.
        /// </summary>
        private bool _tempMeasurementInQueue = false;

        /// <summary>
        /// Sets the flag before withdrawing, so a check that runs afterwards queues nothing until
        /// Resume.
        /// </summary>
        internal override void Suspend()
        {
            _suspended = true;
            DoRemoveWPForCellTemperatureMeasurement();
            base.Suspend();
        }

        internal override void Resume()
        {
            _suspended = false;
            base.Resume();
        }

        private List<WorkPackage> _activeWorkPackages = new List<WorkPackage>();
        public System.DateTime LastWPTime
        {
            get { return _lastWPTime; }
            set { _lastWPTime = value; }
        }
        /// <summary>
        /// Starts one day before the instance was created.
        /// </summary>
        private DateTime _lastWPTime = DateTime.Now.Subtract(TimeSpan.FromDays(1)); // Init time in the past

        /// <summary>
        /// Walks backward so RemoveAt indices stay valid, withdrawing each removed package's
        /// scheduler request and then clearing the queued flag.
        /// </summary>
        private void DoRemoveWPForCellTemperatureMeasurement()
        {
            lock (_activeWorkPackages)
            {
                for (int k = _activeWorkPackages.Count - 1; k >= 0; k--)
                {
                    WorkPackage aWP = _activeWorkPackages[k];
                    if (aWP is MeasureMentCellTemperatureWP)
                    {
                        theScheduler.WithdrawRequest(aWP);
                        _activeWorkPackages.RemoveAt(k);
                    }
                }
                _tempMeasurementInQueue = false;
            }
        }

        private void QueueMeasureMentCellTemperatureWP(MeasureMentCellTemperatureWP wp)
        {
            lock (this._activeWorkPackages)
            {
                _activeWorkPackages.Add(wp);
            }

            theScheduler.RequestWork(wp, this);
        }

        /// <summary>
        /// Exceptions from the measurement are swallowed. On success and failure alike, the finally
        /// removes the package and clears the flag so DoCheckStatus can queue the next one. Other
        /// package types are ignored.
        /// </summary>
        public override void PerformAction(WorkPackage aWorkPackage)
        {
            if (aWorkPackage is MeasureMentCellTemperatureWP)
            {
                try
                {
                    aWorkPackage.Execute();
                    return;
                }
                catch
                {
                }
                finally
                {
                    lock (_activeWorkPackages)
                    {
                        _activeWorkPackages.Remove(aWorkPackage);
                    }
                    lock (this)
                    {
                        _tempMeasurementInQueue = false;
                    }
                }
            }
        }


        /// <summary>
        /// The flag is tested and set under lock(this), so two concurrent checks cannot both queue
        /// a package.
        /// </summary>
        protected override void DoCheckStatus()
        {
            lock (this)
            {
                if (_suspended)
                    return;
                if (_tempMeasurementInQueue)
                    return;
                _tempMeasurementInQueue = true;
                MeasureMentCellTemperatureWP newWP = new MeasureMentCellTemperatureWP(CellTemperatureTooLow,
                                                                                      CellTemperatureTooHigh);
                QueueMeasureMentCellTemperatureWP(newWP);
            }
        }
    }
}
