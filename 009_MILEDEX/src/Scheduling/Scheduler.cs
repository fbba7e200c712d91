/*
 * Runs work packages on pool threads in the order the prioritizer gives. RequestWork queues a
 * package, and a single thread in MainLoop takes candidates from the prioritizer and asks each
 * issuer to PrepareAction. It hands accepted packages to WPThreadContainer on the ThreadPool.
 * Completion, unlocked resources, new requests and aborts all call CheckQueue, which flags a
 * restart and signals _SyncGuard so the loop re-ranks from a fresh Reset. The prioritizer object
 * is also the lock for every call on it, so AttachSchedulePrioritizer must run before any other
 * member. Suspend, Resume and Abort steer the loop through _Suspended and _Aborted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MILEDEX.Common;
using MILEDEX.DeviceProxies;
using MILEDEX.IscusErrors;
using MILEDEX.RunInformation;
using MILEDEX.WorkPackages;
using MILEDEX.Exceptions;

namespace MILEDEX.Scheduling
{
	internal class Scheduler
	{
		#region static attributes
		/// <summary>
		/// Unique instance of Scheduler.
		/// </summary>
		private static Scheduler uniqueInstance;
		#endregion

		#region constants
		private const int WAIT_BETWEEN_LOOPS_MS = 100;
		#endregion

		#region attributes
		/// <summary>
		/// The run time instance of a specific SchedulePrioritizer.
		/// </summary>
		private SchedulePrioritizer theSchedulePrioritizer;

		/// <summary>
		/// Guarded by locking the list itself; its Count decides when an aborted MainLoop may
		/// return.
		/// </summary>
		private List<WorkPackage> _CurrentlyExecutingWorkPackages = new List<WorkPackage>();
		/// <summary>
		/// Auto-reset, so a Set made while the loop is busy stays signalled until the next WaitOne
		/// instead of being lost.
		/// </summary>
		private AutoResetEvent _SyncGuard = new AutoResetEvent(false);
		internal ManualResetEvent SchedulerIdle = new ManualResetEvent(false);
		/// <summary>
		/// Starts signalled; while Suspend holds it reset, MainLoop blocks before taking its next
		/// candidate.
		/// </summary>
		private ManualResetEvent _Suspended = new ManualResetEvent(true);
		private bool _shallRestart;
		private bool _Aborted;
		#endregion

		/// <summary>
		/// Initializes the Scheduler class.
		/// </summary>
		private Scheduler()
		{

		}

		#region methods
		internal void AttachSchedulePrioritizer(SchedulePrioritizer aSchedulePrioritizer)
		{
			theSchedulePrioritizer = aSchedulePrioritizer;
		}

		internal void ChangePriority(WorkPackage aWorkPackage)
		{
			lock (theSchedulePrioritizer)
			{
				theSchedulePrioritizer.PriorityChanged();
			}
		}

		internal void WithdrawRequest(WorkPackage aWorkPackage)
		{
			// Set before removal, so a package already on a pool thread skips PerformAction,
			// though its locks are still released and its completion callback still runs.
			aWorkPackage.HasBeenWithdrawn = true;
			lock (theSchedulePrioritizer)
				theSchedulePrioritizer.RemoveWorkPackage(aWorkPackage);
		}

		internal void RequestWork(WorkPackage aWorkPackage, IWorkPackageHandler issuer)
		{
			aWorkPackage.theIssuer = issuer;
			if (_Aborted)
				return;
			lock (theSchedulePrioritizer)
			{
				aWorkPackage.ResetAbortFlag();
				theSchedulePrioritizer.AddWorkPackage(aWorkPackage);
			}
			CheckQueue();
		}

		private bool ShallRestart
		{
			get
			{
				lock (this)
				{
					return _shallRestart;
				}
			}
			set
			{
				lock (this)
				{
					_shallRestart = value;
				}
			}
		}

		/// <summary>
		/// Runs on the pool thread; re-checking the queue lets packages waiting for this one's
		/// resources be reconsidered.
		/// </summary>
		private void WorkPackageCompleted(WorkPackage wp)
		{
			lock (_CurrentlyExecutingWorkPackages)
				_CurrentlyExecutingWorkPackages.Remove(wp);
			CheckQueue();
		}

		private void AResourceHasBeenUnlocked()
		{
			CheckQueue();
		}

		/// <summary>
		/// Only flags and signals; a call while a candidate is being prepared makes the loop
		/// release that candidate and restart from Reset.
		/// </summary>
		internal void CheckQueue()
		{
			ShallRestart = true;
			_SyncGuard.Set();
		}

		/// <summary>
		/// Returns only after Abort, once no candidate remains and no package is running.
		/// </summary>
		internal void MainLoop()
		{
			WorkPackage wp;
			while (true)
			{
				lock (theSchedulePrioritizer)
				{
					theSchedulePrioritizer.Reset();
					ShallRestart = false;
				}
				do
				{
					_Suspended.WaitOne();
					lock (theSchedulePrioritizer)
					{
						wp = theSchedulePrioritizer.Next();
					}
					if (wp == null)
					{
						if (_Aborted && NoOfRunningWorkPackages() == 0)
							return;
						SchedulerIdle.Set();
						try
						{
							LogMaster.AddToLog(2ul, "Scheduler Idle...");
							Thread.Sleep(WAIT_BETWEEN_LOOPS_MS);
							// Leaves the inner loop with wp null, so the outer loop calls Reset
							// before asking again.
							_SyncGuard.WaitOne();
						}
						finally
						{
							SchedulerIdle.Reset();
						}
					}
					else
					{
						LogMaster.AddToLog(2ul, "Before PrepareAction for " + wp);
						// PrepareAction presumably takes the resource locks; the locks are
						// released again below when aborting or if a restart was requested meanwhile.
						if (wp.theIssuer.PrepareAction(wp))
						{
							// wp stays non-null here and when PrepareAction refuses, so the inner
							// loop takes the next candidate without a Reset.
							if (_Aborted)
							{
								// Aborting: the package is not started, so its locks are given back.
								LockMechanism.UnlockAll(wp);
							}
							else if (ShallRestart)
							{
								LockMechanism.UnlockAll(wp);
								wp = null;
								Thread.Sleep(500); // give some time to manager to decide what to do otherwise without this sleep we loop very fast
							}
							else
							{
								// Moved to the running list before the pool thread starts, so its
								// completion callback finds it there.
								lock (theSchedulePrioritizer)
								{
									theSchedulePrioritizer.RemoveWorkPackage(wp);
								}
								lock (_CurrentlyExecutingWorkPackages)
								{
									_CurrentlyExecutingWorkPackages.Add(wp);
								}
								WPThreadContainer wpContainer = new WPThreadContainer(wp, WorkPackageCompleted, new ResourceUnlockedEvent(AResourceHasBeenUnlocked));
								ThreadPool.QueueUserWorkItem(wpContainer.StartWorkPackageThread);
								LogMaster.AddToLog(2ul, "Starting " + wp);
								wp = null;
							}
						}
					}
				} while (wp != null);
			}
		}

		private class WPThreadContainer
		{
			private WorkPackage _wp;
			private WorkPackageHandlerResultCallback _callback;

			public WPThreadContainer(WorkPackage aWP, WorkPackageHandlerResultCallback aCallback, ResourceUnlockedEvent resourceUnlockedCallback)
			{
				_wp = aWP;
				_wp.resourceUnlockedCallback += resourceUnlockedCallback;
				_callback += aCallback;
			}

			/// <summary>
			/// The inner finally frees the locks before any catch runs, and the completion callback
			/// runs after every handled outcome, keeping the running list accurate.
			/// </summary>
			public void StartWorkPackageThread(object o)
			{
				try
				{
				    try
				    {
				        if (!_wp.HasBeenWithdrawn)
				            _wp.theIssuer.PerformAction(_wp);
				    } finally
				    {
				        LockMechanism.UnlockAll(_wp);
				    }
				}
				catch (WorkPackageAbortedException)
				{
					// nothing to do here!
				}
				catch (NoReagentException nre)
				{
				    // A missing reagent is reported at ErrorReport level; any other exception is
				    // reported at ShutDown level.
				    IscusError noReagentError = new NoReagentError(nre.AnalyteCode) { ErrorLevel = ErrorLevelEnumeration.ErrorReport };
                    Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(noReagentError, this, 0);
					LogMaster.AddToLog(1ul, "Reagent removed : Workpackage="+_wp+", error="+ nre);
				}
				catch (Exception e)
				{
					IscusWorkpackagePerformActionException exception = new IscusWorkpackagePerformActionException();
					exception.ErrorLevel = ErrorLevelEnumeration.ShutDown;
					exception.WorkpackageClass = _wp.ToString();
					exception.ExceptionMessage = e.ToString();
					Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(exception, this, 0);
					LogMaster.AddToLog(1ul, "Unhandled SW exception in Manager.PerformAction(..) : Workpackage=" + _wp + ", error=" + e);
				}
				_callback(_wp);
			}
		}

		public void Suspend()
		{
			_Suspended.Reset();
		}

		public void Resume()
		{
			_Suspended.Set();
			// Also clears an abort, so RequestWork accepts packages again.
			_Aborted = false;
		}

		public int NoOfRunningWorkPackages()
		{
			int retVal;
			lock (_CurrentlyExecutingWorkPackages)
				retVal = _CurrentlyExecutingWorkPackages.Count;
			return retVal;
		}

		public bool WorkingWithMDSample(string analyteCode)
		{
			int loop;
			lock (_CurrentlyExecutingWorkPackages)
			{
				for (loop = 0; loop < _CurrentlyExecutingWorkPackages.Count; loop++)
				{
					if (_CurrentlyExecutingWorkPackages[loop] is MDSampleInjectionWP
						&& ((MDSampleInjectionWP)_CurrentlyExecutingWorkPackages[loop]).theAnalyte.Code.Equals(analyteCode))
						return true;
				}
			}
			return false;
		}

		public void Abort()
		{
			_Aborted = true;
			// Wakes an idle main loop, so that it sees the abort and returns.
			CheckQueue();
		}

		/// <summary>
		/// Queued packages are not touched; only running ones get Abort.
		/// </summary>
		public void AbortRunningWorkPackages()
		{
			lock (_CurrentlyExecutingWorkPackages)
			{
				foreach (WorkPackage wp in _CurrentlyExecutingWorkPackages)
				{
					wp.Abort();
				}
			}
			CheckQueue();
		}

		#endregion

		#region static methods
		/// <summary>
		/// Returns the unique instance of Scheduler.
		/// </summary>
		/// <returns>An instance of Scheduler</returns>
		internal static Scheduler GetUniqueInstance()
		{
			if (uniqueInstance == null)
				uniqueInstance = new Scheduler();
			return uniqueInstance;
		}
		#endregion
	}
}
