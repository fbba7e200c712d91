/*
 * Singleton manager that queues system-level work packages with the scheduler and runs them when
 * they come back through PerformAction. These cover initialization, version query, database
 * maintenance, needle and syringe change, transport mode and the wash-waste check. Every new
 * package is added to _activeWPs under its lock before RequestWork is called with this manager,
 * and PerformAction removes it again before executing it by type. Flags and fields carry state
 * from a request to its execution: _isAboutToClean, _isCheckingStatusWashWaste and
 * theReplaceSyringeWP are cleared in PerformAction, while lastChangeNeedleWP and
 * lastTransportModeWP keep a started package until a later call continues it. DoCheckStatus drives
 * the periodic wash-waste check, database cleaning and uptime update.
 */
using System;
using MILEDEX.DeviceProxies;
using MILEDEX.WorkPackages;
using MILEDEX.RunInformation;

using MILEDEX.Common;
using MILEDEX.Scheduling;
using MILEDEX.Commands;
using MILEDEX.CannulaStop;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.Scheduling
{
	/// <summary>
	/// GeneralManager holds utility functions for the system.
	/// </summary>
	internal class GeneralManager : ActiveManager
	{
        private const int MINUTES_TO_FIRST_DB_CLEANING = 60;
        /// <summary>
        /// CheckIfToCleanDatabase queues maintenance only once more than this many minutes have
        /// passed since lastCheckOldDataPerformed.
        /// </summary>
        private const int MINUTES_BETWEEN_DB_CLEANING = 10;
        private const uint NO_OF_SWEEPS_ON_INITIALIZATION_WEEK = 4;
        private const uint NO_OF_WASHES_ON_INITIALIZATION_WEEK = 4;
        private const uint NO_OF_SWEEPS_ON_INITIALIZATION_HOUR = 1;
        private const uint NO_OF_WASHES_ON_INITIALIZATION_HOUR = 5;
        private const uint NO_OF_WASHES_ON_INITIALIZATION_MINIMUM = 2;
        private const int INITIALIZATION_RETRY_PAUSE_MS = 3000;
	    /// <summary>
	    /// Starts 50 minutes in the future, so the first cleaning is requested once more than 10
	    /// further minutes pass, about 60 minutes after construction.
	    /// </summary>
	    private DateTime lastCheckOldDataPerformed = DateTime.Now.AddMinutes(50.0);
        
		#region Time handling
		/// <summary>
		/// Shifts the last-check timestamp by the same amount as the clock jump, so a clock change
		/// neither triggers nor delays cleaning by itself.
		/// </summary>
		internal override void TimeChanged(System.TimeSpan newTimeMinusOldTime)
		{
			base.TimeChanged(newTimeMinusOldTime);
			lastCheckOldDataPerformed = lastCheckOldDataPerformed.Add(newTimeMinusOldTime);
		}
        #endregion
        #region WorkPackage Handling
        private MILEDEX.DeviceProxies.Machine theMachine = MILEDEX.DeviceProxies.Machine.GetUniqueInstance();

        /// <summary>
        /// MaxValue means no limit: CheckIfToCleanDatabase then passes DateTime.MinValue for that
        /// age limit instead of computing one.
        /// </summary>
        internal System.TimeSpan RemoveOldDataTimeLimit = System.TimeSpan.MaxValue;
        internal System.TimeSpan ReduceOldDataTimeLimit = System.TimeSpan.MaxValue;
        #endregion
		#region Version methods

		/// <summary>
		/// Queues a version query; GetVersionWP builds the reply and dispatches it to the view when
		/// it executes.
		/// </summary>
		internal void GetVersion()
		{
			GetVersionWP wp = new GetVersionWP();
			lock(_activeWPs)
			{
				_activeWPs.Add(wp);
			}
			theScheduler.RequestWork(wp, this);
        }
        #endregion
		#region Singleton
		static private GeneralManager uniqueInstance;

		private GeneralManager()
		{
		}

		/// <summary>
		/// Creates the single instance on first call and returns the same object afterwards.
		/// </summary>
		static internal GeneralManager GetUniqueInstance()
		{
			if (uniqueInstance == null)
			{
				uniqueInstance = new GeneralManager();
			}
			return uniqueInstance;
		}
		#endregion

		#region WorkPackage Handling

		/// <summary>
		/// Holding a list of all active workpackages;
		/// </summary>
		private System.Collections.Generic.List<MILEDEX.WorkPackages.WorkPackage> _activeWPs = new System.Collections.Generic.List<MILEDEX.WorkPackages.WorkPackage>();

        /// <summary>
        /// Queues hardware initialization; if it throws, PerformAction waits and calls this again,
        /// so initialization is retried until it succeeds.
        /// </summary>
        internal void InitializeSystem()
        {
            InitializationWP wp = new InitializationWP();
            lock (_activeWPs)
            {
                _activeWPs.Add(wp);
            }
            theScheduler.RequestWork(wp, this);
        }
		/// <summary>
		/// Clean database
		/// </summary>
		internal void CleanDatabase(DateTime ageLimitDataReduction, DateTime ageLimitDataRemoval)
		{
			DBMaintenanceWP wp = new DBMaintenanceWP(ageLimitDataReduction, ageLimitDataRemoval);
			lock (_activeWPs)
			{
				_activeWPs.Add(wp);
			}
			theScheduler.RequestWork(wp, this);
		}
		/// <summary>
		/// Remove all patient data
		/// </summary>
		internal void RemoveAllPatientData()
		{
			DBMaintenanceWP wp = new DBMaintenanceWP(true);
			lock (_activeWPs)
			{
				_activeWPs.Add(wp);
			}
			theScheduler.RequestWork(wp, this);
		}

        private bool _isAboutToClean = false;
        /// <summary>
        /// Asks for at most one pending maintenance package: _isAboutToClean is set here and
        /// cleared only after the package runs. Example: with ReduceOldDataTimeLimit at 30 days,
        /// data older than now minus 30 days is passed as the reduction limit.
        /// </summary>
        private void CheckIfToCleanDatabase()
        {
            if (_isAboutToClean)
            {
                return;
            }
            // lastCheckOldDataPerformed is updated when the maintenance package executes, not when
            // it is queued, so the 10-minute interval counts from the last run.
            TimeSpan timeSinceCheck = System.DateTime.Now.Subtract(lastCheckOldDataPerformed);
            if (timeSinceCheck.TotalMinutes > MINUTES_BETWEEN_DB_CLEANING)
            {
                _isAboutToClean = true;
                DateTime reduceOldDataLimit = DateTime.MinValue;
                if (ReduceOldDataTimeLimit != System.TimeSpan.MaxValue)
                {
                    reduceOldDataLimit = System.DateTime.Now.Subtract(ReduceOldDataTimeLimit);
                }
                DateTime removeOldDataLimit = DateTime.MinValue;
                if (RemoveOldDataTimeLimit != System.TimeSpan.MaxValue)
                {
                    removeOldDataLimit = System.DateTime.Now.Subtract(RemoveOldDataTimeLimit);
                }
                CleanDatabase(reduceOldDataLimit, removeOldDataLimit);
            }
        }
		#endregion

        #region Change needle handling
        internal CannulaStop.XYZPosition CannulaChangePosition;
        private WorkPackages.ChangeNeedleWP lastChangeNeedleWP;

        /* Change needle handling */		
	    internal void ChangeNeedle(bool begin)
        {
            ChangeNeedle(begin, null);
        }
        internal void ChangeNeedle(bool begin, string rackCode)
		{
			DoChangeNeedle(begin, false, rackCode);
		}
		internal void CancelChangeNeedle(string rackCode)
		{
			DoChangeNeedle(false, true, rackCode);
		}
		/// <summary>
		/// Each call queues a new ChangeNeedleWP. A begin call keeps it in lastChangeNeedleWP; an
		/// end or cancel call continues that stored package and clears it. The third constructor
		/// argument is false only for cancel.
		/// </summary>
		private void DoChangeNeedle(bool begin, bool cancel, string rackCode)
		{
            WorkPackages.ChangeNeedleWP wp = new WorkPackages.ChangeNeedleWP(rackCode, begin, !cancel, this.CannulaChangePosition);
            // Only a normal end (not begin, not cancel) tells the calibration manager that the
            // cannula was replaced.
            if (!begin && !cancel)
            {
                theMachine.theCalibrationManager.CannulaReplaced();
            }

			lock (_activeWPs)
			{
				_activeWPs.Add(wp);
			}
			theScheduler.RequestWork(wp, this);
            if (begin)
            {
                lastChangeNeedleWP = wp;
            }
            else
            {
                if (lastChangeNeedleWP != null)
                {
                    lastChangeNeedleWP.Continue();
                    lastChangeNeedleWP = null;
                }
            }
        }
        #endregion

        #region ReplaceSyringes handling
        private MILEDEX.WorkPackages.ReplaceSyringeWP theReplaceSyringeWP;

		/// <summary>
		/// Returns false when the request cannot be served. Continuing needs an existing package
		/// that is not preparing or ending; starting needs no package in progress.
		/// theReplaceSyringeWP is cleared after it executes, which allows the next start.
		/// </summary>
		internal bool ReplaceSyringes(bool continueExecution, bool adjustOnly)
		{
			if (continueExecution)
			{
				if ((theReplaceSyringeWP == null) || 
					(theReplaceSyringeWP.CurrentState == ReplaceSyringeWP.WorkpackageState.wpsPreparingAdjust) ||
                    (theReplaceSyringeWP.CurrentState == ReplaceSyringeWP.WorkpackageState.wpsPreparingReplace) ||
					(theReplaceSyringeWP.CurrentState == ReplaceSyringeWP.WorkpackageState.wpsEnding))
				{
					return false;
				}
				theReplaceSyringeWP.Continue();
			}
			else
			{
				if (theReplaceSyringeWP != null)
				{
					return false;
				}
				theReplaceSyringeWP = new ReplaceSyringeWP(adjustOnly);
				lock (_activeWPs)
				{
					_activeWPs.Add(theReplaceSyringeWP);
				}
				theScheduler.RequestWork(theReplaceSyringeWP, this);
			}
			return true;
		}
		#endregion

        #region TransportMode Handling
	    private WorkPackages.TransportModeWP lastTransportModeWP;
		internal void TransportMode(TransportModeEnum transportMode)
		{
            TransportMode(transportMode, null);
		}
        /// <summary>
        /// With a rack code the rack-specific constructor is used; noOfPumpsInARow is passed either
        /// way.
        /// </summary>
        internal void TransportMode(TransportModeEnum transportMode, string rackCode)
		{
            MILEDEX.WorkPackages.TransportModeWP wp;
            if (rackCode != null)
            {
                wp = new WorkPackages.TransportModeWP(rackCode, this.noOfPumpsInARow);
            }
            else
            {
                wp = new WorkPackages.TransportModeWP(this.noOfPumpsInARow);
            }
			wp.TransportMode = transportMode;

			lock (_activeWPs)
			{
				// Unloading withdraws every pending transport-mode package from the scheduler and
				// the list first. The loop runs backwards so RemoveAt does not shift entries not
				// yet visited.
				if (transportMode == TransportModeEnum.UnLoadRack)
				{
					// withdraw all pending TransportMode requests
					for (int i = _activeWPs.Count - 1; i >= 0; i--)
					{
						MILEDEX.WorkPackages.WorkPackage wpTemp = _activeWPs[i] as MILEDEX.WorkPackages.WorkPackage;
						if (wpTemp is MILEDEX.WorkPackages.TransportModeWP)
						{
							theScheduler.WithdrawRequest(wpTemp);
							_activeWPs.RemoveAt(i);
						}
					}
				}
				_activeWPs.Add(wp);
			}
			theScheduler.RequestWork(wp, this);
            // The previously stored package is continued after the new one is queued. The new one
            // is kept unless this is an unload, and while one is kept DoCheckStatus queues no
            // wash-waste check.
            lock (this)
            {
                if (lastTransportModeWP != null)
                {
                    lastTransportModeWP.Continue();
                }
                if (transportMode == TransportModeEnum.UnLoadRack)
                {
                    lastTransportModeWP = null;
                }
                else
                {
                    lastTransportModeWP = wp;
                }
            }
		}
        #endregion

        internal int noOfPumpsInARow = 300;

		/// <summary>
		/// Removes the package from the active list before running it, then dispatches on its type
		/// so that each kind can reset its own manager state afterwards.
		/// </summary>
		public override void PerformAction(WorkPackages.WorkPackage aWorkPackage)
		{
			lock (_activeWPs)
			{
				_activeWPs.Remove(aWorkPackage);
			}
            if (aWorkPackage is MILEDEX.WorkPackages.CheckStatusWashWasteWP)
            {
                try
                {
                    // Exceptions from the wash-waste check are swallowed; the flag is cleared in
                    // any case, so the next DoCheckStatus can queue another.
                    try
                    {
                        aWorkPackage.Execute();
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    _isCheckingStatusWashWaste = false;
                }
            }
            else if (aWorkPackage is MILEDEX.WorkPackages.DBMaintenanceWP)
            {
                try
                {
                    // Set before Execute, so a failing maintenance run still restarts the cleaning
                    // interval; its exception is not caught here.
                    this.lastCheckOldDataPerformed = System.DateTime.Now;
                    aWorkPackage.Execute();
                }
                finally
                {
                    this._isAboutToClean = false;
                }
            }
            else if (aWorkPackage is MILEDEX.WorkPackages.InitializationWP)
            {
                try
                {
                    // After initialization, queues an offset measurement and washes chosen by
                    // downtime: over 7 days since shutdown gives 4 sweeps and 4 washes, over 1
                    // hour gives 1 sweep and 5 washes, otherwise 2 washes. It then starts the
                    // periodic managers and re-enables vial detector polling.
                    aWorkPackage.Execute();
                    Machine.HasInitializedHW = true;
                    MeasureOffsetWP measureOffsetWP = new MeasureOffsetWP();
                    measureOffsetWP.Priority = 7395;
                    lock (this._activeWPs)
                    {
                        this._activeWPs.Add(measureOffsetWP);
                    }
                    base.theScheduler.RequestWork(measureOffsetWP, this);
                    DateTime shutdown = theMachine.ShutdownTimestamp;
                    if (shutdown.AddDays(7.0) < DateTime.Now)
                    {
                        this.theMachine.theMrMuscle.RequestWash(NO_OF_SWEEPS_ON_INITIALIZATION_WEEK, true);
                        this.theMachine.theMrMuscle.RequestWash(NO_OF_WASHES_ON_INITIALIZATION_WEEK, false);
                    }
                    else if (shutdown.AddHours(1.0) < DateTime.Now)
                    {
                        this.theMachine.theMrMuscle.RequestWash(NO_OF_SWEEPS_ON_INITIALIZATION_HOUR, true);
                        this.theMachine.theMrMuscle.RequestWash(NO_OF_WASHES_ON_INITIALIZATION_HOUR, false);
                    }
                    else
                    {
                        this.theMachine.theMrMuscle.RequestWash(NO_OF_WASHES_ON_INITIALIZATION_MINIMUM, false);
                    }
                    CalibrationManager.GetUniqueInstance().Start(500, 60000);
                    RackManager.GetUniqueInstance().Start(2000, 60000);
                    TemperatureManager.GetUniqueInstance().Start(20000, 10000);
                    CellTemperatureManager.GetUniqueInstance().Start(20000, 10000);
                    
                    QCManager.GetUniqueInstance().Start(40000, 60000);

                    GeneralManager.GetUniqueInstance().Start(15000, 10000);
                    MrMuscle.GetUniqueInstance().Start(60000, 30000);


                    this.theMachine.theVialDetector.InhibitPolling(false, false);
                }
                catch
                {
                    // Any exception in the sequence above, including after some managers were
                    // started, leads to a 3-second pause and a new InitializationWP.
                    System.Threading.Thread.Sleep(INITIALIZATION_RETRY_PAUSE_MS);
                    this.InitializeSystem();
                }
            }
            else if (aWorkPackage is MILEDEX.WorkPackages.ChangeNeedleWP)
            {
                try
                {
                    aWorkPackage.Execute();
                }
                catch
                {
                }
            }
            else if (aWorkPackage is MILEDEX.WorkPackages.ReplaceSyringeWP)
            {
                try
                {
                    // Runs the stored field rather than aWorkPackage; clearing it in finally lets
                    // ReplaceSyringes start a new one even after a failure.
                    theReplaceSyringeWP.Execute();
                }
                finally
                {
                    theReplaceSyringeWP = null;
                }
            }
            else if (aWorkPackage is MILEDEX.WorkPackages.TransportModeWP)
            {
                // Moving the positioner right updates total uptime with true before the package
                // runs.
                if ((aWorkPackage as MILEDEX.WorkPackages.TransportModeWP).TransportMode == TransportModeEnum.eTransportMovePositionerRight)
                {
                    theMachine.UpdateTotalUptime(true);
                }
                aWorkPackage.Execute();
            }
            else
            {
                aWorkPackage.Execute();
            }
		}
        #region CheckStatus
        private bool _isCheckingStatusWashWaste;

		/// <summary>
		/// lock(this) is shared with TransportMode, so lastTransportModeWP is read consistently
		/// here. Cleaning and the uptime update run on every call, outside the lock.
		/// </summary>
		protected override void DoCheckStatus()
		{
			lock(this)
			{
                if (!_isCheckingStatusWashWaste && lastTransportModeWP == null)
				{
					_isCheckingStatusWashWaste = true;
					MILEDEX.WorkPackages.CheckStatusWashWasteWP wp = new WorkPackages.CheckStatusWashWasteWP();
					lock (_activeWPs)
					{
						_activeWPs.Add(wp);
					}
					theScheduler.RequestWork(wp, this);
				}
            }
            CheckIfToCleanDatabase();
            theMachine.UpdateTotalUptime(false);
		}

        #endregion
	}
}
