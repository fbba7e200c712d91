/*
 * Connects the user interface to the instrument core as a single shared instance. Many public
 * methods forward a call to a Machine subsystem, the DBController or another core singleton, and
 * some apply a setting to live hardware objects while also storing it in the database. Run
 * information flows the other way: DispatchRunInformation queues each item, and at most one
 * thread-pool worker at a time drains the queue into the single attached IView. The queue object
 * is the lock for the queue, the dispatching flag and the worker's read of the view. Build must
 * run before any method that uses theMachine, and StartCore starts the core loader and then a
 * worker to deliver items queued before a view attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;

using MILEDEX.Common;
using MILEDEX.Commands;
using MILEDEX.Chemistry;
using MILEDEX.RunInformation;
using MILEDEX.Calculations;
using MILEDEX.AutoControlSamples;
using MILEDEX.CannulaStop;
using MILEDEX.Data;
using MILEDEX.DeviceProxies;
using MILEDEX.SeriesBase;
using MILEDEX.Scheduling;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.ViewLibrary.Delegates;

namespace MILEDEX.CoreLibrary
{
	/// <summary>
	/// This singleton provides the interface between the core and the view
	/// classes.
	/// </summary>
	class ViewFacade : IViewController
	{
		/// <summary>
		/// We need to share runinfos between core and ui to avoid races.
		/// </summary>
                private Queue runInfoQueue = new Queue();
                /// <summary>
                /// True from the moment a dispatch worker is queued until that worker finds nothing
                /// left to deliver. It is read and written only under the runInfoQueue lock, which
                /// keeps at most one worker draining the queue. Competing workers could otherwise
                /// deliver items out of order.
                /// </summary>
                private bool dispatching = false;

		/// <summary>
		/// Holds the single instance handed out by GetUniqueInstance; the private constructor
		/// leaves creation to that method.
		/// </summary>
		private static ViewFacade uniqueInstance;
		/// <summary>
		/// The one attached view, or null when none is attached. While it is null, queued run
		/// information stays in the queue. The dispatch worker reads it under the queue lock, and
		/// DispatchRunInformation checks it before starting a worker.
		/// </summary>
		private IView theIView; // as in Bridge pattern
		/// <summary>
		/// Assigned only in Build. Every method that reaches a Machine subsystem through this field
		/// needs Build to have run first, or it dereferences null.
		/// </summary>
		private Machine theMachine;
		/// <summary>
		/// Assigned in Build and reassigned by the database maintenance methods and SetGUI.
		/// CreateBlankDatabase, ForceCloseDatabase and UnlockDatabase fetch the controller
		/// themselves, so they do not depend on Build.
		/// </summary>
		private DBController theDBController;
	
		/// <summary>
		/// Returns the shared instance and creates it on the first call. A new instance has no
		/// machine, database controller or view until Build and AttachObserver are called.
		/// </summary>
		public static ViewFacade GetUniqueInstance()
		{
			if ( uniqueInstance == null )
			{
				uniqueInstance = new ViewFacade();
			}
			return uniqueInstance;
		}

		/// <summary>
		/// Private so that instances only come from GetUniqueInstance. It sets nothing; Build and
		/// AttachObserver fill the fields later.
		/// </summary>
		private ViewFacade()
                {
                        
                }

		/// <summary>
		/// Drains the queue on a pool thread until it is empty or no view is attached. Each item is taken under the queue
		/// lock, but DispatchInfo is called outside it, so the core can keep enqueueing while the
		/// view handles an item. Items reach the view in the order they were queued.
		/// </summary>
		private void DoDispatchRunInfo(object state)
                {
			// One worker keeps looping so that it delivers every item queued while it runs,
			// instead of one worker being started per item.
			while (true)
			{
				// Both locals are reset on each pass so an item from the previous pass is not
				// delivered again when the queue turns out to be empty.
				RunInfo runInfo = null;
				IView view = null;

				lock (runInfoQueue)
				{
					// The view is copied into a local inside the lock and used after the lock is
					// released. A DetachObserver that runs in between cannot null the reference
					// this pass is about to call.
					view = theIView;
					// Nothing is dequeued while no view is attached, so the items wait in the
					// queue for a later worker.
					if (runInfoQueue.Count > 0 && null != view)
						runInfo = runInfoQueue.Dequeue() as RunInfo;
					// The flag is cleared in the same lock that found nothing to do. An enqueue
					// that arrives right after therefore sees dispatching as false and starts a
					// new worker, so no item is left stranded.
					if (null == runInfo)
						dispatching = false;
				}

				if (null == runInfo)
				{
					return;
				}
				// Called outside the lock so a slow view does not block the core from enqueueing
				// more items. The view receives the call on a thread-pool thread.
				view.DispatchInfo(runInfo);
			}
                }

		/// <summary>
		/// ViewFacade dispatches DispatchInfo to all IView. Implements observer pattern.
		/// </summary>
		public void DispatchRunInformation( RunInfo runInfo )
                {
			// Enqueueing and the worker check take the same lock as DoDispatchRunInfo. A worker
			// therefore cannot exit between this enqueue and the dispatching test and leave this
			// item behind.
			lock (runInfoQueue)
			{
				runInfoQueue.Enqueue(runInfo);

				// A worker is started only when none is running and a view is
				// attached. Items queued while no view is attached wait until StartCore starts a
				// worker or a later item does.
				if ((null != theIView) && !dispatching)
				{
					// Set before the work item is queued, so a second call made before the worker
					// starts does not queue another worker.
					dispatching = true;
					// DoDispatchRunInfo ignores its state argument, which is null here.
					ThreadPool.QueueUserWorkItem(new WaitCallback(DoDispatchRunInfo));
				}
			}
                }

		/// <summary>
		/// Required to be implemented by the IViewController interface.
		/// </summary>
		public void DetachObserver( IView anObserver )
                {
			// Only the currently attached view is removed. Detaching any other observer leaves
			// both the view and the error subscription unchanged.
			if (theIView.Equals(anObserver))
			{
				// A worker that is running stops at its next pass and leaves the remaining items
				// queued until a view is attached again.
				theIView = null;
				// unregister error handling
				// This doesn't need to happen when the core is "DeSingletonized" since errors 
				// generally shuts down the system before this needs to happen.
				Machine.GetUniqueInstance().theErrorHandler.OnIscusError -= 
					new IscusErrorDelegate( anObserver.Error );	
			}
                }

		/// <summary>
		/// Required to be implemented by the IViewController interface.
		/// </summary>
		public void AttachObserver( IView anObserver )
		{
			// Replaces any earlier view outright; an earlier view's error subscription is removed
			// only through DetachObserver. Attaching does not start a worker by itself, so items
			// already queued wait for the next DispatchRunInformation or StartCore.
			theIView = anObserver;
			// Hands the view this controller so that the view can call back into the core.
			anObserver.AttachViewController(this);
			// register error handling
			Machine.GetUniqueInstance().theErrorHandler.OnIscusError += 
				new IscusErrorDelegate( anObserver.Error );	
		}
	
		/// <summary>
		/// Binds the facade to the machine and database singletons. It has to run before the many
		/// methods that dereference theMachine or theDBController.
		/// </summary>
		internal void Build()
		{
			theMachine = Machine.GetUniqueInstance();         
			theDBController = DBController.GetUniqueInstance();
		}

		/// <summary>
		/// Starts the core and then makes sure a dispatch worker runs for any run information
		/// queued before this point.
		/// </summary>
		public void StartCore()
                {
                        CoreLoader coreLoader = CoreLoader.GetUniqueInstance();
                        coreLoader.Start();
			// Start core dispatch activity thread (if the ui happend
			// to launch between the time when a job was queued up).
			lock (runInfoQueue)
			{
				// Unlike DispatchRunInformation, this starts a worker without checking for a view.
				// If none is attached, the worker finds nothing to deliver, clears the flag and
				// exits at once.
				if (!dispatching)
				{
					dispatching = true;
					ThreadPool.QueueUserWorkItem(new WaitCallback(DoDispatchRunInfo));
				}
			}
                }

		/// <summary>
		/// Fetches the database controller itself, so it works even if Build has not run.
		/// </summary>
		public void CreateBlankDatabase()
		{
			theDBController = DBController.GetUniqueInstance();
			theDBController.CreateBlankDatabase();
		}

                /// <summary>
                /// Fetches the controller itself, like CreateBlankDatabase.
                /// </summary>
                public void ForceCloseDatabase()
                {
			theDBController = DBController.GetUniqueInstance();
			theDBController.ForceCloseDatabase();
			// Blocks the caller for half a second after the close call returns.
			Thread.Sleep(500);
                }

		/// <summary>
		/// Fetches the controller itself before unlocking, so it works even if Build has not run.
		/// </summary>
		public void UnlockDatabase()
		{
			theDBController = DBController.GetUniqueInstance();
			theDBController.UnlockDatabase();
		}

		/// <summary>
		/// Writes the value straight into the GuiCode column of the machine row, keyed by
		/// theMachine.SerialNo. It therefore still needs Build, and it does not change the running
		/// Machine object.
		/// </summary>
		public void SetGUI(int nextGUI)
                {
                        theDBController = DBController.GetUniqueInstance();
                        theDBController.UpdateMachine(theMachine.SerialNo, "GuiCode", 
				System.Data.SqlDbType.Int, nextGUI);
                }
                
		/// <summary>
		/// Shorthand that passes false for the CLIA flag and for all three control-level checks,
		/// together with the given auto-control interval.
		/// </summary>
		public void SetUsageFilter(MILEDEX.ViewLibrary.Enumerations.UsageFilter filter, TimeSpan interval)
                {
			this.SetUsageFilter(filter, false, false, false, false, interval);
                }

		/// <summary>
		/// Stores the filter first, then updates the in-memory machine value, then the QC manager's
		/// usage flags and its auto-control strategy. The enum is kept as its integer value both in
		/// the database and on the machine.
		/// </summary>
		public void SetUsageFilter(MILEDEX.ViewLibrary.Enumerations.UsageFilter filter, bool CLIAIsActive,
		  bool checkLowControls, bool checkNormalControls, bool checkElevatedControls,
		  TimeSpan interval)
		{
			theDBController.UpdateMachine(theMachine.SerialNo, "UsageFilter",
				System.Data.SqlDbType.Int, (int) filter);
			theMachine.UsageFilter = (int)filter;
			theMachine.theQCManager.SetUsage(CLIAIsActive, checkLowControls, checkNormalControls, 
			  checkElevatedControls);
			theMachine.theQCManager.SetAutoControlStrategy(interval);
		}

                /// <summary>
                /// Maps the stored integer back onto the enum. Only two values are recognised;
                /// every other value is treated as unset.
                /// </summary>
                public MILEDEX.ViewLibrary.Enumerations.UsageFilter GetUsageFilter()
                {
                        int filter = theMachine.UsageFilter;
			switch( filter )
                        {
                                case (int) MILEDEX.ViewLibrary.Enumerations.UsageFilter.C_LIA_CHECK:
                                        return MILEDEX.ViewLibrary.Enumerations.UsageFilter.C_LIA_CHECK;
                                case (int) MILEDEX.ViewLibrary.Enumerations.UsageFilter.CLIA:
                                        return MILEDEX.ViewLibrary.Enumerations.UsageFilter.CLIA;
                                // Any other stored value, including one never set, is replaced by
                                // storing C_LIA_CHECK with a six-hour interval and all control
                                // checks off. Reading the filter can therefore write to the
                                // database and reset the QC settings.
                                default:
                                        // Default value should be noCLIACheck
					this.SetUsageFilter(MILEDEX.ViewLibrary.Enumerations.UsageFilter.C_LIA_CHECK, 
						new TimeSpan(6,0,0));
					return MILEDEX.ViewLibrary.Enumerations.UsageFilter.C_LIA_CHECK;
                        }
		}


		/// <summary>
		/// Passes DateTime.MinValue first and the limit second. ReduceDataRecords swaps the two
		/// positions, so the two methods differ only in which CleanDatabase argument carries the
		/// limit.
		/// </summary>
		public void DeleteOldRecords(DateTime timeLimit)
		{
			theMachine.theGeneralManager.CleanDatabase(DateTime.MinValue, timeLimit);
		}


		/// <summary>
		/// The mirror of DeleteOldRecords: here the limit is the first argument and
		/// DateTime.MinValue the second.
		/// </summary>
		public void ReduceDataRecords(DateTime timeLimit)
		{
			theMachine.theGeneralManager.CleanDatabase(timeLimit, DateTime.MinValue);
		}

		public void RemoveAllPatientData()
		{
			theMachine.theGeneralManager.RemoveAllPatientData();
		}


		public void RefreshCalibratorTypes(string fileName)
                {
			theDBController.RefreshCalibratorTypes(fileName);
		}

		/// <summary>
		/// The isUSA flag is passed through unchanged to choose which set of nominal levels the
		/// database controller returns.
		/// </summary>
		public List<string> GetNominalControlLevels(bool isUSA)
		{
			return theDBController.GetNominalControlLevels( isUSA );
		}

	        public void UpdateLowControlsConstraint()
		{
			theDBController.UpdateLowControlsConstraints();
		}

                /// <summary>
                /// Aborts running work packages before touching any rack holder. It then opens or
                /// closes only the first holder whose CodeAndShellOrder equals the module's numeric
                /// value. When no holder matches, the abort has still happened and nothing else
                /// does.
                /// </summary>
                private void DoMoveRack(MILEDEX.ViewLibrary.Enumerations.RackModule rackHolderCode, bool eject, string rackCode)
                {
			theMachine.theScheduler.AbortRunningWorkPackages();
                        foreach (RackHolder rackHolder in theMachine.theRackHolders)
                        {
                                if (rackHolder.CodeAndShellOrder == (uint)rackHolderCode)
                                {
                                        // The rack code is used only when closing; the open calls
                                        // pass null.
                                        if (eject)
                                                rackHolder.Open();
                                        else
                                        {
                                                rackHolder.Close(rackCode);
                                        }
                                        break;
                                }
                        }
                }
		                
		public int NoOfVials()
		{
			return theMachine.theRackManager.NoOfVials;
		}

		/// <summary>
		/// Translates the machine's hardware version into the view's enum. A version not listed
		/// leaves MachineVersion at the value a new Hardware object starts with.
		/// </summary>
		public Hardware GetHardware()
		{
			Hardware theHardware = new Hardware();
			switch ( theMachine.Hardware )
			{
				case ISCUSHardwareVersion.hwvOldISCUS:
					theHardware.MachineVersion = MachineHardwareEnum.XE50;
					break;
				case ISCUSHardwareVersion.hwvFORSCUS:
					theHardware.MachineVersion = MachineHardwareEnum.HS12;
					break;
				case ISCUSHardwareVersion.hwvNewISCUS:
					theHardware.MachineVersion = MachineHardwareEnum.NOVA_PLUS;
					break;
				default:
					break;
			}
			// Vial and bottle position counts are copied whatever the hardware version is.
			theHardware.NoOfVials = theMachine.theRackManager.NoOfVials;
			theHardware.NoOfBottlePositions = theMachine.NoOfBottlePositions;
			return theHardware;
		}

		/// <summary>
		/// Returns the value through an out parameter rather than a return value. The matching
		/// setter writes straight to the machine property, with no range check here.
		/// </summary>
		public void GetCellTemperatureOffset(out double value)
		{
			value = theMachine.CellTemperatureOffset;
		}

		public void SetCellTemperatureOffset(double value)
		{
			theMachine.CellTemperatureOffset = value;
		}

		/// <summary>
		/// Same out-parameter pattern as GetCellTemperatureOffset, for the lower temperature
		/// threshold.
		/// </summary>
		public void GetCellTemperatureTooLow(out double value)
		{
			value = theMachine.CellTemperatureTooLow;
		}

		public void SetCellTemperatureTooLow(double value)
		{
			theMachine.CellTemperatureTooLow = value;
		}

		/// <summary>
		/// Same out-parameter pattern, for the upper temperature threshold.
		/// </summary>
		public void GetCellTemperatureTooHigh(out double value)
		{
			value = theMachine.CellTemperatureTooHigh;
		}

		public void SetCellTemperatureTooHigh(double value)
		{
			theMachine.CellTemperatureTooHigh = value;
		}

		public void SetDataStructureHidden(bool value)
		{
			theMachine.DataStructureHidden = value;
		}

		/// <summary>
		/// Forwards the raw integer to the temperature manager's ForceFan property without
		/// interpreting it.
		/// </summary>
		public void SetForceFan(Int32 value)
		{
			theMachine.theTemperatureManager.ForceFan = value;
		}
		
		public UInt32 GetFanSpeed()
		{
			return theMachine.theFan.CurrentSpeed;
		}

		/// <summary>
		/// Finds the holder by CodeAndShellOrder. When no holder matches, it throws instead of
		/// returning false.
		/// </summary>
		public bool RackHolderIsEjected(RackModule queriedRack)
		{
			foreach (RackHolder rackHolder in theMachine.theRackHolders)
			{
				if (rackHolder.CodeAndShellOrder == (uint)queriedRack)
				{
					return rackHolder.IsEjected();
				}
			}
			throw new Exception("ReagentSet not known");
		}

		/// <summary>
		/// Goes through DoMoveRack, so running work packages are aborted before the sample rack
		/// holder opens.
		/// </summary>
		public void OpenVialRack()
		{
			this.DoMoveRack(RackModule.SAMPLE_RACK, true, null);
		}

		/// <summary>
		/// Cancelling goes through the rack manager with a fixed number rather than through
		/// DoMoveRack, so it does not abort work packages. CancelOpenReagentRack passes 1 where
		/// this passes 2.
		/// </summary>
		public bool CancelOpenVialRack()
                {
			return theMachine.theRackManager.CancelOpenRackHolder(2);
		}

                /// <summary>
                /// Closes with an empty rack code, whereas CloseReagentRack forwards the caller's
                /// code.
                /// </summary>
                public void CloseVialRack()
                {
			this.DoMoveRack(RackModule.SAMPLE_RACK, false, "");
                }
                
		/// <summary>
		/// Like OpenVialRack, this aborts running work packages through DoMoveRack before ejecting
		/// the reagent holder.
		/// </summary>
		public void OpenReagentRack()
                {
			this.DoMoveRack(MILEDEX.ViewLibrary.Enumerations.RackModule.Reagent, 
				true, null);
                }

                public bool CancelOpenReagentRack()
		{
			return theMachine.theRackManager.CancelOpenRackHolder(1);
		}

                public void CloseReagentRack(string rackCode)
                {
			this.DoMoveRack(MILEDEX.ViewLibrary.Enumerations.RackModule.Reagent, 
				false, rackCode);
                }

                /// <summary>
                /// Returns false when no reagent holder exists instead of throwing, unlike
                /// RackHolderIsEjected. The holder's presence check is given null.
                /// </summary>
                public bool ReagentRackIsPhysicallyPresent()
                {
			foreach (RackHolder rackHolder in theMachine.theRackHolders)
                        {
                                if (rackHolder.CodeAndShellOrder == 
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.Reagent)
                                {
                                        return rackHolder.RackIsPhysicallyPresent(null);
                                }
                        }
                        return false;
		}


		/// <summary>
		/// Uses RackManager.GetUniqueInstance rather than theMachine, so it does not rely on Build.
		/// </summary>
		public string CurrentReagentSetCode()
		{
			return RackManager.GetUniqueInstance().CurrentReagentSetCode(
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.Reagent);
		}

		/// <summary>
		/// The return value and all three out values come directly from the rack manager for the
		/// reagent module.
		/// </summary>
		public bool CurrentReagentSet(out DateTime expireDate, out uint typeCode, 
			out uint individualCode)
		{
			return RackManager.GetUniqueInstance().CurrentReagentSet(
				(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.Reagent,
				out expireDate, out typeCode, out individualCode);
		}

		/// <summary>
		/// Resets both containers in one call: the wash container first, then the waste container.
		/// </summary>
		public void FluidsChanged()
		{
			theMachine.theWashContainer.Fill();
			theMachine.theWasteContainer.Empty();
		}

		public void ChangeNeedle(bool begin)
		{
			theMachine.theGeneralManager.ChangeNeedle(begin);
                }

		/// <summary>
		/// Both ChangeNeedle overloads forward begin unchanged; only this one supplies a rack code.
		/// </summary>
		public void ChangeNeedle(bool begin, string rackCode)
		{
			theMachine.theGeneralManager.ChangeNeedle(begin, rackCode);
		}

		public void CancelChangeNeedle(string rackCode)
		{
			theMachine.theGeneralManager.CancelChangeNeedle(rackCode);
		}

		/// <summary>
		/// Writes the general manager's field directly, with no range check on the count.
		/// </summary>
		public void SetNoOfPumpsInARow(int pumpsInARow)
		{
			theMachine.theGeneralManager.noOfPumpsInARow = pumpsInARow;
		}

       
               /// <summary>
               /// Only LoadRack aborts running work packages before the transport mode changes. The
               /// overload that takes a rack code never aborts.
               /// </summary>
               public void TransportMode(TransportModeEnum transportMode)
                {
			if (transportMode == TransportModeEnum.LoadRack) // Aborted normal operation
			{
				this.AbortRunningWorkPackages();
			}
			theMachine.theGeneralManager.TransportMode(transportMode);
                }
		
		public void TransportMode(TransportModeEnum transportMode, string rackCode)
		{
			theMachine.theGeneralManager.TransportMode(transportMode, rackCode);
		}

		/// <summary>
		/// Stops vial detection, suspends the scheduler and then aborts it, in that order. With
		/// waitForAllWPToFinish set, it checks every 100 ms until no work package is running and
		/// blocks the caller with no timeout.
		/// </summary>
		public void SuspendAllWorkpackages(bool waitForAllWPToFinish)
		{
			theMachine.theVialDetector.Stop();
			theMachine.theScheduler.Suspend();
			theMachine.theScheduler.Abort();
			if (waitForAllWPToFinish)
			{
				while (theMachine.theScheduler.NoOfRunningWorkPackages() > 0)
				{
					System.Threading.Thread.Sleep(100);
				}
			}
		}

		/// <summary>
		/// Only resumes the scheduler. The vial detector stopped by SuspendAllWorkpackages is not
		/// restarted here.
		/// </summary>
		public void ResumeAllWorkpackages()
		{
			theMachine.theScheduler.Resume();
		}

		/// <summary>
		/// The argument is the signed difference of new time minus old time, so setting the clock
		/// back gives a negative span.
		/// </summary>
		public void TimeChanged(TimeSpan newTimeMinusOldTime)
		{
			theMachine.TimeChanged(newTimeMinusOldTime);
		}

                /// <summary>
                /// Builds one flag per detector vial, indexed by VialNumber minus 1. Positions
                /// without a microvial stay false, and only the sample rack holder's vial locations
                /// are scanned.
                /// </summary>
                public bool[] AnalyzedVials(bool baseOnlyOnBlocked)
                {
			bool [] analyzedVials = new bool[this.theMachine.theVialDetector.VialCount];
			for (int i=0; i < analyzedVials.Length; i++)
				analyzedVials[i] = false;
			// In blocked-only mode, a vial counts as analyzed when its waiting analysis count is
			// at most its number of blocked analytes. For example, 2 waiting with 2 blocked gives
			// true, and 3 waiting with 2 blocked gives false.
			if (baseOnlyOnBlocked)
			{
			    foreach (RackHolder rackHolder in this.theMachine.theRackHolders)
			    {
				if (rackHolder.CodeAndShellOrder == 
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				{
					foreach (VialLocation loc in 
						((Rack)rackHolder.theRack).fVialLocations)
					{
						if (loc.theMicrovial != null)
						    analyzedVials[loc.VialNumber-1] = 
							loc.theMicrovial.GetWaitingAnalysisCount() <= 
							loc.BlockedAnalytesAsStringArray().Length;

					}
				}
			    }
			    return analyzedVials;
			}
			else
			{
			    // presentAnalytes is fixed at 1, so the threshold is the number of available
			    // analytes minus one. With 5 analytes, a vial reads as analyzed once 4 or fewer
			    // analyses are waiting.
			    int presentAnalytes = 1;
			    int nAnalytes = Analyte.availableAnalytes.Count;
			    foreach (RackHolder rackHolder in this.theMachine.theRackHolders)
			    {
				if (rackHolder.CodeAndShellOrder == 
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				{
					foreach (VialLocation loc in 
						((Rack)rackHolder.theRack).fVialLocations)
					{
						if (loc.theMicrovial != null)
							analyzedVials[loc.VialNumber-1] = 
								loc.theMicrovial.GetWaitingAnalysisCount() <=
								(nAnalytes - presentAnalytes);
					}
				}
			    }
			    return analyzedVials;
			}
		}

		public ArrayList GetControlSamples(DateTime limit)
		{
			return theDBController.GetControlSamples(limit);
		}

		public void ResetMachine()
		{
			theMachine.ResetComputer();
		}

		/// <summary>
		/// Returns the MrMuscle result unchanged; the one-argument overload below asks for exactly
		/// one wash.
		/// </summary>
		public bool RequestWash(uint noOfWashes, bool sweepCell)
		{
			return theMachine.theMrMuscle.RequestWash(noOfWashes, sweepCell);
		}

		public bool RequestWash(bool sweepCell)
		{
			return theMachine.theMrMuscle.RequestWash(1, sweepCell);
		}


		public bool CancelWash()
                {
			return theMachine.theMrMuscle.CancelWash();
                }


                public void RequestEmptyWashBin()
                {
			theMachine.theMrMuscle.RequestEmptyWashBin();
                }

		#region IViewController Members

		/// <summary>
		/// The analyte is looked up by its code before being handed to the QC manager, and the
		/// level string passes through unchanged.
		/// </summary>
		public void RepeatAutoControlsNow(string analyteCode, string level)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			theMachine.theQCManager.RepeatAutoControlsNow(theAnalyte, level);
			// refreshes GUI state.
			theMachine.theQCManager.ForceCheckStatus();
		}

		/// <summary>
		/// The RunAutoControlsNow overloads pass analyte and level, analyte only, or nothing to the
		/// matching QC manager call. Each one then forces a status check.
		/// </summary>
		public void RunAutoControlsNow(string analyteCode, string level)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			theMachine.theQCManager.RunAutoControlsNow(theAnalyte, level);
			// refreshes GUI state.
			theMachine.theQCManager.ForceCheckStatus();
		}

		public void RunAutoControlsNow(string analyteCode)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			theMachine.theQCManager.RunAutoControlsNow(theAnalyte);
			// refreshes GUI state.
			theMachine.theQCManager.ForceCheckStatus();
		}

		public void RunAutoControlsNow()
		{
			theMachine.theQCManager.RunAutoControlsNow();
			// refreshes GUI state.
			theMachine.theQCManager.ForceCheckStatus();
		}
		
		public void RunAutoControlsOnReagentChange(bool runOnReagentChange)
		{
			theMachine.theQCManager.RunAutoControlsOnReagentChange = runOnReagentChange;
		}

		public void SetAutoControlInterval(TimeSpan interval)
		{
			theMachine.theQCManager.autoControlStrategy.SetInterval(interval);
		}

		/// <summary>
		/// Returns the value read back from the data handler after setting it, so the caller sees
		/// what the property actually holds.
		/// </summary>
		public bool SetASTMQC( bool single )
		{
			theMachine.theDataHandler.ASTMQC = single;
			return theMachine.theDataHandler.ASTMQC;
		}


                public void AbortRunningWorkPackages()
                {
                        theMachine.theScheduler.AbortRunningWorkPackages();
                }

                public bool WorkingWithMDSample(string analyteCode)
                {
                        return this.theMachine.theScheduler.WorkingWithMDSample(analyteCode );
                }


		/// <summary>
		/// The approval is applied to the auto-control strategy for the given analyte and level.
		/// </summary>
		public void SetAutoControlApproval(string analyteCode, string level, bool approved)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			this.theMachine.theQCManager.autoControlStrategy.SetAutoControlApproval(theAnalyte, 
				level, approved);
		}
 
                /// <summary>
                /// Applies the delay to the live calibration manager and stores it. GetGlucoseDelay
                /// reads only the stored value.
                /// </summary>
                public void SetGlucoseDelay(uint delay)
		{
			theMachine.theCalibrationManager.SetGlucoseDelay( delay );
			theDBController.SetGlucoseDelay( delay );
		}

		public uint GetGlucoseDelay()
                {
			return theDBController.GetGlucoseDelay();
		}
 
                /// <summary>
                /// Shorthand that applies the speed without storing it, though the glucose delay
                /// side effect still happens.
                /// </summary>
                public uint SetSyringeSpeed(uint speed)
                {
			return this.SetSyringeSpeed( speed, false );
                }

	   
                /// <summary>
                /// Besides setting the aspirate speed, this always resets the glucose delay: a
                /// speed below 800 gives 112, and 800 or above gives 96. That delay is written to
                /// the database even when toDB is false; for example, speed 750 stores a delay of
                /// 112.
                /// </summary>
                public uint SetSyringeSpeed(uint speed, bool toDB)
                {
			this.theMachine.thePipettingPump.SpeedAspirate = speed;
			if ( speed < 800 )
			{
				theMachine.theCalibrationManager.SetGlucoseDelay( 112 );
				theDBController.SetGlucoseDelay( 112 );
			}
			else
			{
				theMachine.theCalibrationManager.SetGlucoseDelay( 96 );
				theDBController.SetGlucoseDelay( 96 );
			}
			// With toDB set, the return value comes from the database controller; otherwise the
			// requested speed is returned as given.
			if ( toDB )
			{
				return theDBController.SetSyringeSpeed( speed );
			}
			else
			{
				return speed;
			}
		}


 		public uint SetSyringeSpeedLow(uint speed)
		{
			return this.SetSyringeSpeedLow( speed, false );
		}

		// Speed used for transport of liquids from a vial or reagent.
		// High+need more time than Low speed.
 		public uint SetSyringeSpeedLow(uint speed, bool toDB)
                {
			// Sets SpeedLow only; unlike SetSyringeSpeed, the glucose delay is left unchanged.
			this.theMachine.thePipettingPump.SpeedLow = speed;
			if ( toDB )
			{
				return theDBController.SetSyringeSpeedLow( speed );
			}
			else
			{
				return speed;
			}
		}




                /// <summary>
                /// Reads from the database, not from the pump, so a speed applied without toDB is
                /// not reflected here.
                /// </summary>
                public uint GetSyringeSpeed()
                {
			return theDBController.GetSyringeSpeed();
		}
 
                /// <summary>
                /// Also reads the database, so it reports the last stored low speed rather than the
                /// live pump value.
                /// </summary>
                public uint GetSyringeSpeedLow()
                {
			return theDBController.GetSyringeSpeedLow();
		}

                public uint SetSyringeRamp(uint ramp)
                {
			return this.SetSyringeRamp( ramp, false );
		}
	   
                /// <summary>
                /// Follows the SetSyringeSpeed pattern without the glucose delay side effect: the
                /// ramp goes to the pump, and it is stored only with toDB.
                /// </summary>
                public uint SetSyringeRamp(uint ramp, bool toDB)
                {
			this.theMachine.thePipettingPump.RampAspirate = ramp;
			if ( toDB )
			{
				return theDBController.SetSyringeRamp( ramp );
			}
			else
			{
				return ramp;
			}
		}


                public uint SetSyringeRampLow(uint ramp)
                {
			return this.SetSyringeRampLow( ramp, false );
                }

                /// <summary>
                /// Same pattern for the low-speed ramp: the pump is always updated, and the
                /// database only with toDB.
                /// </summary>
                public uint SetSyringeRampLow(uint ramp, bool toDB)
                {
			this.theMachine.thePipettingPump.RampLow = ramp;
			if ( toDB )
			{
				return theDBController.SetSyringeRampLow( ramp );
			}
			else
			{
				return ramp;
			}
		}


                /// <summary>
                /// Like the speed getters, this reads the stored ramp rather than the pump.
                /// </summary>
                public uint GetSyringeRamp()
                {
			return theDBController.GetSyringeRamp();
		}
 
                public uint GetSyringeRampLow()
                {
			return theDBController.GetSyringeRampLow();
		}

 		public uint SetSyringeSize(uint size)
		{
			return this.SetSyringeSize( size, false );
		}
		                    
                /// <summary>
                /// Applies the size to both the pipetting pump and the rinse pump so they match;
                /// only storing the value depends on toDB.
                /// </summary>
                public uint SetSyringeSize(uint size, bool toDB)
                {
			this.theMachine.thePipettingPump.PipettingSyringeSize = size;
			this.theMachine.theRinsePump.PipettingSyringeSize = size;
			if ( toDB )
			{
				return theDBController.SetSyringeSize( size );
			}
			else
			{
				return size;
			}
		}

		/// <summary>
		/// Unlike the speed and ramp getters, this reads the live pipetting pump instead of the
		/// database.
		/// </summary>
		public uint GetSyringeSize()
                {
                        return this.theMachine.thePipettingPump.PipettingSyringeSize;
                }


                /// <summary>
                /// Sets the tip volume only on the pipetting pump and never stores it here.
                /// </summary>
                public void SetTipVolume(uint volume)
                {
			this.theMachine.thePipettingPump.TipVolume = volume;
		}

		public void SetWastePumpSpeedHigh(uint speed)
		{
			this.SetWastePumpSpeedHigh(speed, false );
		}

		/// <summary>
		/// Only the high speed takes the caller's value. With saveInDatabase, the low speed and the
		/// current speed are both set to 80 and 80 is stored as the waste pump speed, so the
		/// caller's value is not the one stored.
		/// </summary>
		public void SetWastePumpSpeedHigh(uint speed, bool saveInDatabase)
		{
			this.theMachine.theReturnPump.SpeedHigh = speed;
			if ( saveInDatabase )
			{
				theMachine.theReturnPump.SpeedLow = 80;
				theMachine.theReturnPump.Speed = 80; // run default speed
				theDBController.SetWastePumpSpeed( 80 );
			}
		}

                public void AppendActivityInfo()
                {
                        this.theMachine.AppendActivityInfo();
                }
          
                /// <summary>
                /// Accepts only sizes 5 through 19. Any other size is ignored silently, leaving
                /// both the cell and the stored parameter unchanged.
                /// </summary>
                public void SetAirgapSize(uint size)
                {
			if ( size >= 5 && size < 20 )
			{
				// The cell is updated before the machine parameter is written. SetMachineParameter
				// parses the string back to an int for the database.
				this.theMachine.measurementDevice.theCell.AirGapVolume = size;
				// I had to make airgap into a machine parameter because 
				// Gui needs it during the glucose test in service
				this.SetMachineParameter(MachineParameter.AirGapVolume, size.ToString());
			}
		}

		public uint GetAirgapSize()
                {
			return this.theMachine.measurementDevice.theCell.AirGapVolume;
		}

                /// <summary>
                /// Only CONTROL_SAMPLE maps to true; every other position type is stored as false.
                /// The database and the data handler receive the same flag, the database first.
                /// </summary>
                public void SetVialPositionType(int vialNumber, VialPositionTypeEnum vialPosType)
                {
			theDBController.SetVialType((int)vialNumber, ((uint)vialPosType ==  (uint)VialPositionTypeEnum.CONTROL_SAMPLE) ? true : false);
			theMachine.theDataHandler.SetVialType((int)vialNumber, ((uint)vialPosType ==  (uint)VialPositionTypeEnum.CONTROL_SAMPLE) ? true : false);
		}
                
		/// <summary>
		/// Searches the data handler's known vial locations in order; the first match decides, and
		/// no match throws.
		/// </summary>
		public VialPositionTypeEnum GetVialPositionType(int vialNumber)
                {
			foreach (VialLocation theVL in theMachine.theDataHandler.knownVialLocations)
				if (theVL.VialNumber == (int)vialNumber)
					return (theVL.ControlSample ? VialPositionTypeEnum.CONTROL_SAMPLE : VialPositionTypeEnum.PatientVial);
			throw new ApplicationException(string.Format("Could not find vial number {0}", vialNumber));
		}


                /// <summary>
                /// Sets a static offset shared by every VialLocation. For the two named vial types
                /// it is parsed from a stored machine parameter, and for any other type it is reset
                /// to 0. int.Parse throws if the stored value is null or not a number.
                /// </summary>
                public void SetVialType(MILEDEX.WinCEControls.VialTypeEnum vialType)
		{
			switch( vialType )
			{	
				case MILEDEX.WinCEControls.VialTypeEnum.vtPreclinicalVials_ETH:
					MILEDEX.CannulaStop.VialLocation.StepsAfterSensorVialTypeOffset
						= int.Parse( this.GetMachineParameter(MachineParameter.SensorOffsetETH));
					break;
				case MILEDEX.WinCEControls.VialTypeEnum.vtPreclinicalVials_Chromacol:
					MILEDEX.CannulaStop.VialLocation.StepsAfterSensorVialTypeOffset
						= int.Parse( this.GetMachineParameter(MachineParameter.SensorOffsetChromacol ));
					break;
				default:
					MILEDEX.CannulaStop.VialLocation.StepsAfterSensorVialTypeOffset = 0;
					break;
			}
		}
		
		public MILEDEX.WinCEControls.VialTypeEnum GetCurrentVialType()
		{
			throw new ApplicationException("Not implemented yet");
		}

                /// <summary>
                /// Chooses the detector by hardware. The old hardware version gets its automatic
                /// detector or its manual one built with 4, and every other version gets the other
                /// family's automatic detector or its manual one built with 16. The previous
                /// detector object is replaced by assignment.
                /// </summary>
                public void SetVialDetection(bool automatic)
                {
                        switch( this.theMachine.Hardware )
                        {
                                case ISCUSHardwareVersion.hwvOldISCUS:
                                        if ( automatic )
						this.theMachine.theVialDetector = 
							VialDetector_ISCUS.GetUniqueInstance();
                                        else
                                                this.theMachine.theVialDetector =
							VialDetector_Manual_ISCUS.GetUniqueInstance(4);
                                        break;
                                default:
                                        if ( automatic )
						this.theMachine.theVialDetector = 
							VialDetector_FORSCUS.GetUniqueInstance();
                                        else
                                                this.theMachine.theVialDetector =
							VialDetector_Manual_FORSCUS.GetUniqueInstance(16);
                                        break;
                        }
                        // The chosen detector is started whichever branch picked it.
                        theMachine.theVialDetector.Start();
                }


                /// <summary>
                /// Marks the first known vial location with this number as blocked or unblocked. An
                /// unknown number throws.
                /// </summary>
                public void SetVialPositionBlocked(int vialNumber, bool isBlocked)
                {
			foreach (VialLocation theVL in theMachine.theDataHandler.knownVialLocations)
				if (theVL.VialNumber == (int)vialNumber)
				{
					theVL.Blocked = isBlocked;
					return;
				}
			throw new ApplicationException(string.Format("Could not find vial number {0}", vialNumber));
		}

		/// <summary>
		/// Sends a manual presence update to whichever detector SetVialDetection last installed.
		/// </summary>
		public void SetVialPresence(int vialPosition, bool present)
                {
                        theMachine.theVialDetector.SendManualUpdate(vialPosition, present);
                }

		/// <summary>
		/// When the new content matches the current one (no bottle on an empty position, or the
		/// same solution type), the core is left unchanged and only a BottlePositionRI goes to the
		/// view. Otherwise the start time is reset, then the calibration manager and QC manager are
		/// told, in that order, and the rack manager rechecks its status.
		/// </summary>
		public void UpdateBottlePosition(int positionNo, AbstractBottleInfo newContent)
		{
			BottlePosition theBottlePosition = theMachine.GetBottlePosition(positionNo);

			if ((theBottlePosition.PresentSolution == null && newContent is BottleInfo_No_Bottle) || 
			  (theBottlePosition.PresentSolution != null && 
			   theBottlePosition.PresentSolution.SameSolutionType(newContent)))
			{
				BottlePositionRI bpRI = new BottlePositionRI();
				bpRI.Position = positionNo;
				bpRI.Content = newContent.Clone() as AbstractBottleInfo;
				this.DispatchRunInformation(bpRI);
				return;
			}

			theBottlePosition.StartUsage = System.DateTime.Now;
			theMachine.theCalibrationManager.UpdateBottlePosition( theBottlePosition, newContent );
			theMachine.theQCManager.UpdateBottlePosition( theBottlePosition, newContent );
			theMachine.theRackManager.ForceCheckStatus();
			// Clearing a position zeroes its sensor steps and clears its database row.
			// PresentSolution is set to null only after the calibration and QC managers were
			// called with the position.
			if (newContent is BottleInfo_No_Bottle)
			{
				theBottlePosition.SetStepsAfterSensor((uint)0);
				DBController.GetUniqueInstance().UpdateBottlePosition_NoBottle(positionNo);
				theBottlePosition.PresentSolution = null;
			}
			BottlePositionRI posInfo = new BottlePositionRI();
			posInfo.Position = positionNo;
			posInfo.Content = newContent.Clone() as AbstractBottleInfo;
			// The view is notified on both paths, and always last, after any core change.
			this.DispatchRunInformation(posInfo);
		}

                /// <summary>
                /// Searches only the sample rack holder's vial locations. An unknown vial number
                /// returns silently, while an unknown analyte code throws once the vial is found.
                /// use set to true unblocks the analyte; false blocks it.
                /// </summary>
                public void SetAnalyseForAnalyte(int positionNo, string analyteCode, bool use)
                {
			Analyte theAnalyte;
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
                                        if (theRackHolder.CodeAndShellOrder == 
						(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
                                foreach (VialLocation theVial in
						((Rack)theRackHolder.theRack).fVialLocations)
                                        if (theVial.VialNumber.Equals(positionNo))
					{
						theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
						if (theAnalyte == null)
							throw new ApplicationException(String.Format(
							  "No matching analyte was found for analyte code {0}",
							  analyteCode));
						if (use) theVial.UnBlockAnalyte(theAnalyte);
						else     theVial.BlockAnalyte(theAnalyte);
						return;
					}
		}

                /// <summary>
                /// Uses the same search as SetAnalyseForAnalyte, but an unknown vial number throws
                /// instead of returning.
                /// </summary>
                public bool GetAnalyseForAnalyte(int positionNo, string analyteCode)
                {
			Analyte theAnalyte;
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
				if (theRackHolder.CodeAndShellOrder == 
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				foreach (VialLocation theVial in
					((Rack)theRackHolder.theRack).fVialLocations)
					if (theVial.VialNumber.Equals(positionNo))
					{
						theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
						return theVial.AnalyteShallBeAnalyzed(theAnalyte);
					}
			throw new ApplicationException("Could not find vial location in " +
				"GetAnalyseForAnalyte( int positionNo, string analyteCode). Code: 3k4j389"
				);
		}

		/// <summary>
		/// Searches the sample rack in the same way, returns the vial's blocked analytes as
		/// strings, and throws for an unknown vial.
		/// </summary>
		public string [] GetBlockedAnalytesForVialPosition(int positionNo)
		{
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
				if (theRackHolder.CodeAndShellOrder == 
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				foreach (VialLocation theVial in
					((Rack)theRackHolder.theRack).fVialLocations)
					if (theVial.VialNumber.Equals(positionNo))
					{
						return theVial.BlockedAnalytesAsStringArray();
					}
			throw new ApplicationException("Could not find vial location in " +
				"GetAnalyseForAnalyte( int positionNo, string analyteCode). Code: 3k4j389"
				);
		}

		/// <summary>
		/// An empty position yields a BottleInfo_No_Bottle rather than null.
		/// </summary>
		public AbstractBottleInfo GetBottleInfo(int position)
		{
			BottlePosition theBottlePosition = theMachine.GetBottlePosition(position);
			if (theBottlePosition.PresentSolution != null)
				return theBottlePosition.PresentSolution.CreateBottleInfo();
			else return new BottleInfo_No_Bottle();
		}


		/// <summary>
		/// For a reagent composite, it looks through the present reagents for one whose type code
		/// matches the bottle's composite type. Remaining tests are the remaining volume divided by
		/// the per-injection volume for that type's linearity interval, using integer division:
		/// 1000 with 40 per injection gives 25. Calibrators and auto control samples report the
		/// start time plus the calibrator type's life as the second date, with zero tests.
		/// </summary>
		public BottleExtendedInfo GetBottleExtendedInfo(int position)
		{
			BottlePosition theBottlePosition = theMachine.GetBottlePosition(position);
			if (theBottlePosition.PresentSolution != null)
			{
				string reagentTypeCode = "";
				// Begins as the time the position started being used; the calibrator branches add
				// the type's life to it.
				DateTime expireDate = theBottlePosition.StartUsage;
				expireDate.AddDays(1);
				uint remainingVolume = theBottlePosition.PresentSolution.RemainingVolume;
				uint remainingTests = 0;
				if (theBottlePosition.PresentSolution is ReagentComposite)
				{
					List<Reagent> reagents = 
						CalibrationManager.GetUniqueInstance().GetPresentAnalytes(true);
					foreach (Reagent theReagent in reagents)
					{
						// The cast and the type lookup do not depend on the loop variable, so
						// every pass compares the same bottle type code against a different
						// present reagent.
						ReagentComposite theRC = theBottlePosition.PresentSolution as
						  ReagentComposite;
						reagentTypeCode = theRC.theReagentCompositeType.Code;
						ReagentType rt = ReagentType.GetReagentTypeFromCode(
							reagentTypeCode);
						if (rt != null && rt.Code.Equals(theReagent.theReagentType.Code))
						{
							uint volumePerSample = 
							  theRC.theReagentCompositeType.GetVolumePerInjection(
								rt.theLinearityInterval);
							// A per-injection volume of zero reports 0 tests instead of dividing
							// by zero.
							if (volumePerSample > 0)
								remainingTests = remainingVolume / volumePerSample;
							else 
								remainingTests = 0;
							return new BottleExtendedInfo(rt.Code, expireDate, 
								remainingVolume, theReagent.ObtainedExpireDate, 
								remainingTests);
						}
					}
				}
				else if (theBottlePosition.PresentSolution is Calibrator)
				{
					// Calibrator bottles are reported under the fixed type code Calibrator1,
					// whatever calibrator is in the position.
					reagentTypeCode = "Calibrator1";
					CalibratorType ct = 
						CalibratorType.GetCalibratorTypeFromCode(reagentTypeCode);
					return new BottleExtendedInfo( reagentTypeCode, 
						expireDate, remainingVolume, expireDate.Add(ct.Life), 0 );
				}
				else if (theBottlePosition.PresentSolution is AutoControlSample)
				{
					AutoControlSample acs = theBottlePosition.PresentSolution 
						as AutoControlSample;
					reagentTypeCode = acs.theCalibratorType.Code;
					CalibratorType ct =
						CalibratorType.GetCalibratorTypeFromCode(reagentTypeCode);
					return new BottleExtendedInfo( reagentTypeCode, 
						expireDate, remainingVolume, 
						expireDate.Add(ct.Life), 0 );
				}
			}
			// Reached for empty positions, for other kinds of solution, and for a composite whose
			// type matches no present reagent. It reports Unknown with the current time and zero
			// volume.
			return new BottleExtendedInfo("Unknown", System.DateTime.Now, 0, 
				System.DateTime.Now, 0);
		}

		/// <summary>
		/// ConvertAll with an identity delegate builds a new list holding the same positions.
		/// Sorting that list by BottleNumber leaves the machine's own list order untouched, and
		/// result[i] then follows ascending bottle number.
		/// </summary>
		public AbstractBottleInfo[] GetBottlesInfo()
		{
			List<BottlePosition> allBottlePositions = 
				theMachine.theBottlePositions.ConvertAll<BottlePosition>(
				  delegate(BottlePosition input) { return input; } );
			allBottlePositions.Sort(new InternalComparer());
			AbstractBottleInfo[] result = new AbstractBottleInfo[allBottlePositions.Count];

			for (int i = 0; i < allBottlePositions.Count; i++)
			{
				BottlePosition theBottlePosition = allBottlePositions[i];
				if (theBottlePosition.PresentSolution != null)
				{
					result[i] = theBottlePosition.PresentSolution.CreateBottleInfo();
				}
				else
				{
					result[i] = new BottleInfo_No_Bottle();
				}
			}
			return result;
		}

		/// <summary>
		/// Orders bottle positions by BottleNumber, ascending; GetBottlesInfo uses it to sort its
		/// copy of the list.
		/// </summary>
		private class InternalComparer : IComparer<BottlePosition>
		{
			#region IComparer<BottlePosition> Members

			public int Compare(BottlePosition x, BottlePosition y)
			{
				return x.BottleNumber.CompareTo( y.BottleNumber );
			}

			#endregion
		}

		public void Recalibrate()
		{
			CalibrationManager.GetUniqueInstance().Recalibrate();
		}

		public void Recalibrate(string analyteCode)
		{
			CalibrationManager.GetUniqueInstance().Recalibrate(analyteCode);
		}

		public void ResetHistory()
                {
			CalibrationManager.GetUniqueInstance().ResetHistory();
		}

		/// <summary>
		/// Refuses while the scheduler is working with a sample for this analyte and returns false
		/// without resetting. True means the reset was passed to the calibration manager.
		/// </summary>
		public bool ResetHistory(string analyteCode)
                {
			if (theMachine.theScheduler.WorkingWithMDSample(analyteCode))
				return false;
			CalibrationManager.GetUniqueInstance().ResetHistory( analyteCode );
			return true;
		}

		/// <summary>
		/// The rack-changing flag is read from the rack manager just before the calibration status
		/// list is fetched.
		/// </summary>
		public ArrayList GetCalibrationStatus(out bool rackIsAboutToChange)
		{
			rackIsAboutToChange = RackManager.GetUniqueInstance().RackIsChanging;
			return CalibrationManager.GetUniqueInstance().GetCalibrationStatus();
		}

		/// <summary>
		/// Uses the first reagent type for the analyte and lists the names of its linearity
		/// interval settings in their stored order.
		/// </summary>
		public string[] GetLinearityIntervals(string analyteCode)
		{
			List<string> linearityIntervals = new List<string>();
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			ReagentType theReagent = 
			  ReagentType.GetFirstReagentTypeFromAnalyte( theAnalyte );
			foreach (ReagentTypeLinearityIntervalSetting rtlis
				in theReagent.theReagentTypeLinearityIntervalSettings )
			{
				linearityIntervals.Add(rtlis.theLinearityInterval.Name);
			}
			return linearityIntervals.ToArray();
		}

		/// <summary>
		/// Returns the name unchanged on success. An interval the calibration manager rejects
		/// raises an ApplicationException that names the interval and the reagent type code.
		/// </summary>
		public string SetLinearityInterval(string analyteCode, string linearityInterval)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			ReagentType theReagentType = 
				ReagentType.GetFirstReagentTypeFromAnalyte( theAnalyte );
			if (theMachine.theCalibrationManager.SetLinearityInterval(theReagentType,
				linearityInterval))
			{
				return linearityInterval;
			}
			else
				throw new ApplicationException(
				  String.Format("Linearity interval {0} not found for " +
				  "reagent type {1}. Error code: ap783", 
				  linearityInterval, theReagentType.Code));
		}

		/// <summary>
		/// Same as SetLinearityInterval but for the default interval, with its own error code in
		/// the message.
		/// </summary>
		public string SetDefaultLinearityInterval(string analyteCode, string linearityInterval)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			ReagentType theReagentType = 
				ReagentType.GetFirstReagentTypeFromAnalyte( theAnalyte );
			if (theMachine.theCalibrationManager.SetDefaultLinearityInterval(theReagentType,
				linearityInterval))
				return linearityInterval;
			else
				throw new ApplicationException(
				  String.Format("Linearity interval {0} not found for " +
				  "reagent type {1}. Error code: ap8894", 
				  linearityInterval, theReagentType.Code));
		}

		/// <summary>
		/// Reports the interval currently set on the first reagent type for the analyte.
		/// </summary>
		public string GetLinearityInterval(string analyteCode)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			ReagentType theReagent = 
			  ReagentType.GetFirstReagentTypeFromAnalyte( theAnalyte );
			return theReagent.theLinearityInterval.Name;
		}

		/// <summary>
		/// The maximum allowed interval is twice the new interval from 60 minutes up, and a fixed
		/// two hours below that. For example, 90 minutes gives 180, 30 minutes gives 120, and 60
		/// gives 120 either way. Intervals of one minute or less change nothing.
		/// </summary>
		public void SetTemporaryCalibrationInterval(TimeSpan newInterval)
		{
			try
			{
				TimeSpan newMaxInterval;
				if (newInterval.TotalMinutes >= 60)
					newMaxInterval = TimeSpan.FromMinutes(newInterval.TotalMinutes * 2);
				else newMaxInterval = TimeSpan.FromHours(2);
				// Every available reagent type gets the same pair of values. The empty catch
				// swallows any exception, so types updated before a failure keep their new values.
				if (newInterval.TotalMinutes > 1)
					foreach( ReagentType reagentType in ReagentType.availableReagentTypes )
					{
						reagentType.CalibrationInterval = newInterval;
						reagentType.MaxAllowedCalibrationInterval = newMaxInterval;
					}
			}
			catch {}

		}

                public uint GetPyruvatePreclinicalLinearityLimit()
                {
			return theMachine.theDBController.GetPyruvatePreclinicalLinearityLimit();
		}

                public void SetPyruvatePreclinicalLinearityLimit(uint level)
                {
			theMachine.theDBController.SetPyruvatePreclinicalLinearityLimit(level);
		}

		public void SetLactateCalibratorResponseUpperLimit(double upperLimit)
                {
			theMachine.theDBController.SetLactateCalibratorResponseUpperLimit(upperLimit);
		}


		/// <summary>
		/// Collects the analyte code of each reagent the calibration manager reports as present.
		/// Codes repeat if two present reagents share an analyte.
		/// </summary>
		public string [] GetPresentAnalytes()
		{
			List<string> codes = new List<string>();
			
			foreach (Reagent reagent in 
				CalibrationManager.GetUniqueInstance().GetPresentAnalytes(true))
			{
				codes.Add(reagent.theReagentType.theAnalyte.Code);
			}

			return codes.ToArray();
		}


		public string GetRackCode()
                {
                        return theMachine.theRackManager.GetRackCode();
                }
                

		/// <summary>
		/// Return the speed of the reagent rack module
		/// </summary>
		/// <returns>Speed of the reagent rack module.</returns>
		public uint GetReagentRackSpeed()
                {
			// Read from the stored machine parameter, not from the cannula. uint.Parse throws if
			// the stored value is not a valid unsigned number.
			return uint.Parse(this.GetMachineParameter(MachineParameter.SpeedRea));
		}

		/// <summary>
		/// Set the speed of the reagent rack module
		/// </summary>
		/// <param name="speed">Speed of the reagent rack module.</param>
		public void SetReagentRackSpeed(uint speed)
		{
			// Put this parameter in the database
			this.SetMachineParameter(MachineParameter.SpeedRea, speed.ToString());
			// Then transfer this new parameter to the cannula
			this.theMachine.theCannula.SpeedRea = speed;
		}

		public bool UseCalibrator(uint calibratorType)
		{
			return theDBController.UseCalibrator(calibratorType);
		}

		public uint GetCalibratorType()
		{
			return theDBController.GetCalibratorType();
		}

		public void SetMMRC_LEVEL(double ammrc_level)
		{
			this.theMachine.theAnalysisManager.mmrc_level = ammrc_level;
		}

		public double GetMMRC_LEVEL()
		{
			return this.theMachine.theAnalysisManager.mmrc_level;
		}

		public void SetMinMaxInIntervalCheck(bool aMinMaxCheck)
		{
			this.theMachine.theAnalysisManager.MinMaxInIntervalCheck = aMinMaxCheck;
		}

		public bool GetMinMaxCheck()
		{
			return this.theMachine.theAnalysisManager.MinMaxInIntervalCheck;
		}

		/// <summary>
		/// Silently does nothing when no sample rack vial has that number.
		/// </summary>
		public void SetCatheterLocation(uint vialPosition, string newCatheterLocation)
		{
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
				if (theRackHolder.CodeAndShellOrder == 
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
					foreach (VialLocation theVial in
						((Rack)theRackHolder.theRack).fVialLocations)
						if (theVial.VialNumber == vialPosition)
						{
							theVial.CatheterLocation = newCatheterLocation;
							return;
						}
		}

		/// <summary>
		/// Returns an empty string rather than null for an unknown vial.
		/// </summary>
		public string GetCatheterLocation(uint vialPosition)
		{
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
				if (theRackHolder.CodeAndShellOrder == 
					(uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
					foreach (VialLocation theVial in
						((Rack)theRackHolder.theRack).fVialLocations)
						if (theVial.VialNumber == vialPosition)
						{
							return theVial.CatheterLocation;
						}
			return "";
		}

		public string[] GetCatheterLocations()
		{
			return theDBController.GetCatheterLocations();
		}

		/// <summary>
		/// Any exception from the database controller is swallowed, so a failed add is not reported
		/// to the caller.
		/// </summary>
		public void AddCatheterLocation(string locationName)
		{
			try
			{
				theDBController.AddCatheterLocation( locationName );
			}
			catch
			{
			}
		}

		public bool DeleteCatheterLocation( string locationName )
		{
			return theDBController.DeleteCatheterLocation( locationName );
		}

		public PatientAdmission GetActiveAdmission()
		{
			return null;
		}

		/// <summary>
		/// Returns the first active admission whose PatientID equals the given ID, or null if none
		/// does.
		/// </summary>
		public PatientAdmission GetActiveAdmission(string patientID)
		{
			foreach (PatientAdmission pa in this.theMachine.theDataHandler.ActivePatientAdmissions)
				if (pa.PatientID == patientID)
					return pa;
			return null;
		}

		public PatientAdmission[] GetActiveAdmissions()
		{
			return this.theMachine.theDataHandler.ActivePatientAdmissions;
		}

		public PatientAdmission BeginNewAdmission(int[] vialPositionNumbers)
		{
			return this.theMachine.theDataHandler.BeginNewPatientAdmission(vialPositionNumbers);
		}

		public void ReassignVialLocations(PatientAdmission patAdm, int[] newVialPositionNumbers)
		{
			this.theMachine.theDataHandler.ReassignVialLocations(patAdm, newVialPositionNumbers);
		}

		public void EndPatientAdmission(PatientAdmission patAdm, bool synchronously)
		{
			this.theMachine.theDataHandler.EndPatientAdmission(patAdm, synchronously);
		}

		public void DeleteAdmission(Guid admissionGuid)
		{
			this.theMachine.theDataHandler.DeleteAdmission(admissionGuid);
		}
		public void DeletePatient(string aPatientID)
		{
			this.theMachine.theDataHandler.DeletePatient( aPatientID );
		}

		public void UpdatePatient(string currentPatientID, Patient newPatientInfo)
		{
			this.theMachine.theDataHandler.UpdatePatient(currentPatientID, newPatientInfo);
		}

		/// <summary>
		/// Read from the database controller, unlike GetActiveAdmissions, which comes from the data
		/// handler.
		/// </summary>
		public PatientAdmission[] GetAllAdmissions()
		{
			return this.theDBController.GetAllAdmissions();
		}

		public PatientAdmission[] GetAllAdmissions(string patientID)
		{
			return this.theDBController.GetAllAdmissions(patientID);
		}

		public Patient[] GetAllPatients()
		{
			return this.theMachine.theDataHandler.GetAllPatients();
		}

		public void UpdateAdmission(PatientAdmission patAdm, Patient aPatient, 
			string admissionNote, bool onlyActive)
		{
			this.theMachine.theDataHandler.SetPatientForAdmission(patAdm, aPatient, admissionNote, onlyActive);
		}

		/// <summary>
		/// Shorthand that passes true for onlyActive.
		/// </summary>
		public void UpdateAdmission(PatientAdmission patAdm, Patient aPatient, 
			string admissionNote)
		{
			this.theMachine.theDataHandler.SetPatientForAdmission( 
				patAdm, aPatient, admissionNote, true );
		}

		public void SetIncludeAllAdmissionsForPatient(bool includeAll)
		{
			this.theMachine.theDataHandler.IncludeAllAdmissionsForPatient = includeAll;
		}

		public bool GetIncludeAllAdmissionsForPatient()
		{
			return this.theMachine.theDataHandler.IncludeAllAdmissionsForPatient;
		}

		public void LoadAdmission(int admissionDBCode)
		{
			this.theMachine.theDataHandler.LoadAdmission( admissionDBCode );
		}

		public string[] GetActiveCatheterLocations()
		{
			return this.theMachine.theDataHandler.GetActiveCatheterLocations();
		}

		public string[] GetActiveCatheterLocations( string pi )
		{
			return this.theMachine.theDataHandler.GetActiveCatheterLocations(pi);
		}

		public string[] GetActiveAnalyteCodes()
		{
			return this.theMachine.theDataHandler.GetActiveAnalyteCodes();
		}


                /// <summary>
                /// Keeps, in list order, the available analytes that are enabled for the machine's
                /// current usage filter.
                /// </summary>
                public string [] GetAllAnalyteCodes()
                {
			List<String> result = new List<string>();
			
			foreach (Analyte analyte in Analyte.availableAnalytes)
				if (analyte.Enabled(this.theMachine.UsageFilter))
					result.Add(analyte.Code);
			return result.ToArray();
                }


		/// <summary>
		/// Stores the count first and then sets it on the analyte looked up by that same name used
		/// as a code.
		/// </summary>
		public void UpdateAnalyteAnalysisInjections(string analyteName, int noOfInjections)
		{
			this.theDBController.UpdateAnalyteAnalysisInjections(analyteName, 
			  noOfInjections);
			Analyte.GetAnalyteFromCode(analyteName).AnalysisInjections = noOfInjections;
		}


		/// <summary>
		/// Reads the database, so it reflects the stored count rather than the analyte object.
		/// </summary>
		public int GetAnalyteAnalysisInjections( string analyteName )
		{
			return this.theDBController.GetAnalyteAnalysisInjections(analyteName);
		}


		public Series GetSeries(PatientIdentifier patIdent, string catheterLocation,
			string analyteCode)
		{
			return this.theMachine.theDataHandler.GetSeries(
				patIdent, catheterLocation, analyteCode);
		}


		public EventSeries GetEventSeries(PatientIdentifier patIdent)
		{
			return this.theMachine.theDataHandler.GetEventSeries(patIdent);
		}

		public void AddEvent(PatientIdentifier patIdent, DateTime timestamp, string text )
		{
			this.theMachine.theDataHandler.AddEvent( patIdent, timestamp, text );
		}

		public void ModifyEvent(PatientIdentifier patIdent, DateTime timestamp, 
			string text, DateTime newTimeStamp, string newText )
		{
			this.theMachine.theDataHandler.ModifyEvent(patIdent, timestamp, text, 
				newTimeStamp, newText);
		}
		

		public bool DeleteEvent(PatientIdentifier patIdent, DateTime timestamp, 
			string text)
		{
			return this.theMachine.theDataHandler.DeleteEvent(patIdent, timestamp, text);
		}


		public void SetMDMeasurementHidden(int recording, DateTime measurementTime, 
			uint attempt, bool hidden)
		{
			this.theDBController.SetMDMeasurementHidden(recording, measurementTime, 
				attempt, hidden);
		}


		public void SetDisplayUnitForAnalyte(string analyteCode, string newUnit,
			bool reload)
		{
			this.theMachine.theDataHandler.SetDisplayUnitForAnalyte(analyteCode, 
				newUnit, reload);
		}

		public void ReloadSeriesFromDB()
		{
			this.theMachine.theDataHandler.ReloadSeriesFromDB();
		}

		public void ReloadEventSeriesFromDB()
		{
			this.theMachine.theDataHandler.ReloadEventSeriesFromDB();
		}


		/// <summary>
		/// Copies unit names in the order of Unit.availableUnits.
		/// </summary>
		public string[] GetUnits()
		{
			string [] results = new string[Unit.availableUnits.Count];
			for (int i=0; i<results.Length; i++)
			{
				Unit theUnit = Unit.availableUnits[i];
				results[i] = theUnit.Name;
			}
			return results;
		}

		/// <summary>
		/// An unknown analyte code gives an empty string.
		/// </summary>
		public string GetDisplayUnitForAnalyte(string analyteCode)
		{
			Analyte theAnalyte = Analyte.GetAnalyteFromCode( analyteCode );
			if (theAnalyte != null)
				return theAnalyte.PresentationUnit.Name;
			else return "";
		}

		public double GetConversionFactor(string fromUnit, string toUnit, 
			string analyteCode)
		{
			return Unit.Convert( fromUnit, toUnit, analyteCode );
		}


		/// <summary>
		/// Sets the timestamp on the microvial when one is present, and on the vial location in
		/// every case once the vial is found. Unknown numbers are ignored.
		/// </summary>
		public void SetSampleDateTime(int vialPositionNo, DateTime newTimestamp)
		{
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
			{
				if (theRackHolder.CodeAndShellOrder == (uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				{
					foreach (VialLocation theVial in ((Rack)theRackHolder.theRack).fVialLocations)
					{
						if (theVial.VialNumber == vialPositionNo)
						{
							if ((theVial.theMicrovial != null))
							{
								theVial.theMicrovial.Timestamp = newTimestamp;
							}
							theVial.TimeStamp = newTimestamp;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// The microvial receives the ID only when it is an MDSample; the vial location always gets
		/// it once the vial is found.
		/// </summary>
		public void SetVialID(int vialPositionNo, string aVialID)
		{
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
			{
				if (theRackHolder.CodeAndShellOrder == (uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				{
					foreach (VialLocation theVial in ((Rack)theRackHolder.theRack).fVialLocations)
					{
						if (theVial.VialNumber == vialPositionNo)
						{
							if ((theVial.theMicrovial != null) && (theVial.theMicrovial is MDSample))
							{
								((MDSample)(theVial.theMicrovial)).VialID = aVialID;
							}
							theVial.VialID = aVialID;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the vial location is updated, and unknown vial numbers are ignored.
		/// </summary>
		public void SetOperatorIdentity(int vialPositionNo, string operatorIdentity)
		{
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
			{
				if (theRackHolder.CodeAndShellOrder == (uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				{
					foreach (VialLocation theVial in ((Rack)theRackHolder.theRack).fVialLocations)
					{
						if (theVial.VialNumber == vialPositionNo)
						{
							theVial.operatorIdentity = operatorIdentity;
							return;
						}
					}
				}
			}
		}
		/// <summary>
		/// Falls back to the current time when no sample rack holder exists.
		/// </summary>
		public DateTime GetVialRackEjectRequestTime()
		{
			foreach (RackHolder theRackHolder in this.theMachine.theRackHolders)
			{
				if (theRackHolder.CodeAndShellOrder == (uint)MILEDEX.ViewLibrary.Enumerations.RackModule.SAMPLE_RACK)
				{
					return theRackHolder.RackChangeRequestTime;
				}
			}
			return DateTime.Now;
			
		}


		public Series GetRatio(PatientIdentifier patIdent, string catheter, string ratioCode,
			string analyteName1, string analyteName2, int timeWindow)
		{
			return this.theMachine.theDataHandler.GetRatio(patIdent, catheter, ratioCode,
				analyteName1, analyteName2, timeWindow);
		}


		public void AddRatioCalculator(string ratioCode, string analyteName1, 
			string analyteName2, int timeWindow)
		{
			this.theMachine.theDataHandler.AddRatioCalculator(ratioCode, analyteName1,
				analyteName2, timeWindow );
		}


		public bool DeleteRatioCalculator(string ratioCode, string analyteName1,
			string analyteName2)
		{
			return this.theMachine.theDataHandler.DeleteRatioCalculator( ratioCode,
				analyteName1, analyteName2	);
		}


		public void SetAnalysisOrder(AnalysisOrder theAnalysisOrder)
		{
			this.theMachine.theAnalysisManager.SetAnalysisOrder(theAnalysisOrder);
		}

		/// <summary>
		/// Turns each progress callback into a RemovableMediaProgressRI and sends it through the
		/// same queue as other run information, so progress reaches the view on the dispatch
		/// worker.
		/// </summary>
		private void OnRemovableMediaProgress(int position, int estimatedTotal)
		{
			this.DispatchRunInformation(new RemovableMediaProgressRI(position, estimatedTotal));
		}


		/// <summary>
		/// Shorthand that saves to a normal folder, not a hidden one.
		/// </summary>
		public void SavePatientAdmissionsToFiles(PatientAdmission[] patientAdmissions,
			string folderPath, bool SendProgress)
		{
			this.SavePatientAdmissionsToFiles(patientAdmissions, folderPath, SendProgress, false);
		}


		/// <summary>
		/// The progress handler is attached only for this call and removed in the finally block, so
		/// it is unsubscribed even when saving throws. Removing with a new delegate instance works
		/// because delegate equality compares target and method.
		/// </summary>
		public void SavePatientAdmissionsToFiles(PatientAdmission[] patientAdmissions,
			string folderPath, bool SendProgress, bool inHiddenFolder)
		{
			if (SendProgress)
				this.theMachine.theRemovableMediaHandler.OnRemovableMediaProgress += 
					new RemovableMediaProgressDelegate(this.OnRemovableMediaProgress);
			try
			{
				this.theMachine.theRemovableMediaHandler.SavePatientAdmissionsToRM(
				  patientAdmissions, folderPath, inHiddenFolder);
			}
			finally
			{
				if (SendProgress)
					theMachine.theRemovableMediaHandler.OnRemovableMediaProgress -= 
						new RemovableMediaProgressDelegate(this.OnRemovableMediaProgress);
			}
		}

		public void SavePatientEventsToFile(EventSeries eventSeries, string folderPath,
			Patient aPatient)
		{
			this.theMachine.theRemovableMediaHandler.SavePatientEventsToRM(eventSeries, 
				folderPath, aPatient, false);
		}

		public void SavePatientEventsToFile(EventSeries eventSeries, string folderPath,
			Patient aPatient, bool inHiddenFolder)
		{
			this.theMachine.theRemovableMediaHandler.SavePatientEventsToRM(eventSeries, 
				folderPath, aPatient, inHiddenFolder);
		}

		/// <summary>
		/// Uses the same subscribe, try, finally and unsubscribe pattern as the save method, so
		/// progress events stop when the read ends.
		/// </summary>
		public void ReadPatientAdmissionsFromFile(string fileName, bool SendProgress)
		{
			if (SendProgress)
			{
				this.theMachine.theRemovableMediaHandler.OnRemovableMediaProgress += 
					new RemovableMediaProgressDelegate(this.OnRemovableMediaProgress);
			}
			try
			{
				this.theMachine.theRemovableMediaHandler.ReadPatientAdmissionsFromRM( fileName);
			}
			finally
			{
				if (SendProgress)
					theMachine.theRemovableMediaHandler.OnRemovableMediaProgress -= 
						new RemovableMediaProgressDelegate(this.OnRemovableMediaProgress);
			}
		}

		public void ReadPatientEventsFromFile(string filename)
		{
			this.theMachine.theRemovableMediaHandler.ReadPatientEventsFromRM(filename);
		}

		public bool ScanForAdmissionData(string fileName, out PatientAdmission adm, out Patient pat)
		{
			return this.theMachine.theRemovableMediaHandler.ScanForAdmissionData(fileName, out adm, out pat );
		}

		public bool SetAdmissionsFinal(string fileName, bool final)
		{
			return this.theMachine.theRemovableMediaHandler.SetAdmissionsFinal(fileName, final);
		}

		/// <summary>
		/// Passes the machine serial number along with the host and port.
		/// </summary>
		public void SetRemoteLogHost(string remoteHost, int port)
		{
			MILEDEX.Common.LogMaster.SetRemoteLogHost( remoteHost, port, this.GetSerialNo() );
		}

		public void SetRemoteClient(string remoteClient, int port, ExportProtocolEnum eProt)
		{
			this.theMachine.theDataHandler.SetRemoteClient(remoteClient, port, eProt);
		}

		public void GetRemoteClient(out string remoteClient, out int port, out ExportProtocolEnum eProt)
		{
			this.theMachine.theDataHandler.GetRemoteClient( out remoteClient, out port, out eProt);
		}


		public void SendEventsToRemote(Patient pat, PatientAdmission patAdm, string totalMessage)
		{
			this.theMachine.theDataHandler.SendEventsToRemote(pat, patAdm, totalMessage);
		}

		// This is a public function into the Core so that Gui can know the exactly format of the events stream
		public string BuildEventList(Patient pat)
		{
			return this.theMachine.theDataHandler.BuildEventList( pat, false );
		}

		// This is a public function into the Core so that Gui can know the exactly format of the events stream
		public string BuildEventList(Patient pat, bool forceXMLFormatted )
		{
			return this.theMachine.theDataHandler.BuildEventList( pat, forceXMLFormatted );
		}

		public void SendStringToRemote(string line)
		{
			this.theMachine.theDataHandler.SendStringToRemote( line );
		}

                /// <summary>
                /// A null or empty root falls back to a default path. It returns false when the
                /// resulting root equals the current one, so true means the root actually changed.
                /// </summary>
                public bool SetRemovableMediaRoot(string root)
                {
			if (root == null || root.Equals(""))
			   root = "\\SDMEM\\";
			if (root.Equals(PatientXMLDataHandler.RemovableMediaRoot))
				return false;
			PatientXMLDataHandler.RemovableMediaRoot = root;
			return true;
		}

		/// <summary>
		/// The cell repeatability flag is always false here, while ResetCellRepeatability passes
		/// false for every other test and only its own flag.
		/// </summary>
		public void ResetProductionTest( bool runOpticalTest, bool runRepeatabilityWithVials_0_2_ul, 
			bool runRepeatabilityWithVials_0_5_ul, bool runCarryOver, bool runGlucose, bool autoFillVials )
		{
			this.theMachine.theProductionManager.Reset(
				runOpticalTest, 
				runRepeatabilityWithVials_0_5_ul, runRepeatabilityWithVials_0_2_ul, 
				runCarryOver, runGlucose, false, autoFillVials );
		}

		// Load settings for production test runs
		public void ResetCellRepeatability( bool runCellRepeatability)
		{
			this.theMachine.theProductionManager.Reset(false, false, false, false, false, 
			  runCellRepeatability, false );
		}

		public void RunSetupTests( bool performValidation)
		{
			this.theMachine.theProductionManager.PerformSetupTests( performValidation );
		}

		public void RunXZRModuleTest( uint iterations, bool detailed )
		{
			this.theMachine.theProductionManager.RunXZRModuleTest( iterations, detailed );
		}

		public void AbortXZRModuleTest()
		{
			this.theMachine.theProductionManager.AbortXZRModuleTest();
		}

		public void RunSyringeModuleTest( uint iterations )
		{
			this.theMachine.theProductionManager.RunSyringeModuleTest( iterations );
		}

		public void AbortSyringeModuleTest()
		{
			this.theMachine.theProductionManager.AbortSyringeModuleTest();
		}

		public void RunGotoAllPositions( uint rounds )
		{
			this.theMachine.theProductionManager.RunGotoAllPositions( rounds );
		}

		public string GetSerialNo()
		{
			return this.theMachine.SerialNo;
		}

		public void SetSerialNo(string serialNo)
		{
			this.theMachine.SerialNo = serialNo;
		}
              
		/// <summary>
               /// Specifies if the v30 air gaps/interruptions should be shown when exported
               /// to RM.
               /// </summary>
               public void SetShowAirGapIssues(bool showAirGapIssues)
               {
                       this.theMachine.ShowAirGapIssues = showAirGapIssues;
               }

		
		public void SetProcessAirGapIssues(bool processAirGapIssues)
		{
			this.theMachine.ProcessAirGapIssues = processAirGapIssues;
		}

		public bool GetShowAirGapIssues()
		{
			return this.theMachine.ShowAirGapIssues;
		}

		public bool GetProcessAirGapIssues()
		{
			return this.theMachine.ProcessAirGapIssues;
		}

		public uint GetSensors()
		{
			return this.theMachine.GetSensors();
		}

		public uint GetVialSensors()
		{
			return this.theMachine.GetVialSensors();
		}

		public uint GetBottleSensors()
		{	
			return this.theMachine.GetBottleSensors();
		}

		/// <summary>
		/// Applies the flag to both the pipetting pump and the rinse pump together.
		/// </summary>
		public void AllowSyringesErrorCheck( bool doAllowErrorCheck )
                {
			this.theMachine.thePipettingPump.AllowErrorCheck = doAllowErrorCheck;
			this.theMachine.theRinsePump.AllowErrorCheck = doAllowErrorCheck;
		}

		/// <summary>
		/// visibleLight chooses the VIS wavelength; otherwise the UV wavelength is used.
		/// </summary>
		public void LedAmplificationTest(bool visibleLight, bool active)
        {
			if (visibleLight)
				this.theMachine.theProductionManager.LedAmplificationTest( WavelengthNames.WavelengthVIS, active );
			else
				this.theMachine.theProductionManager.LedAmplificationTest( WavelengthNames.WavelengthUV, active );
		}


		public void RunDevelopmentTest(uint noOfTestToStart, string[] args)
		{
			theMachine.theProductionManager.RunDevelopmentTest(noOfTestToStart, args);
		}


		public void StopDevelopmentTest()
		{
			theMachine.theProductionManager.StopDevelopmentTest();
		}

                public void ResetServiceWarning()
                {
                        DBController.GetUniqueInstance().SetServicePerformed();
                }

		public void AddRequestToBackupDB()
                {
                        DBController.GetUniqueInstance().AddRequestToBackupDB();
                }                

		public XYZPositionInfo[] GetXYZPositions()
		{
			return theDBController.GetXYZPositions();
		}

		public XYZPositionInfo GetXYZPosition(string name)
		{
			return theDBController.GetXYZPosition(name);
		}

		public void SetXYZPosition(XYZPositionInfo value)
		{
			theDBController.SetXYZPosition(value);
		}

		/// <summary>
		/// Maps a parameter to its database column name. Most names match the enum member, but
		/// several differ, such as LastService, GUICode and the cycle counters. Unmapped parameters
		/// give null, which GetMachineParameter passes straight to the database controller.
		/// </summary>
		private string GetColumnName(MachineParameter param)
		{
			string columnName;
			switch(param)
			{
				// If the terms are changed in any way then they also must be changed in the DB
				case MachineParameter.ManufactureDate:
					columnName = "ManufactureDate";
					break;					
				case MachineParameter.ShipmentDate:
					columnName = "ShipmentDate";
					break;					
				case MachineParameter.LastService:
					columnName = "ServiceLastService";
					break;
				case MachineParameter.ServiceWarningTime:
					columnName = "ServiceWarningTime";
					break;
				case MachineParameter.ServiceIntervalTime:
					columnName = "ServiceIntervalTime";
					break;
				case MachineParameter.ServiceWarningUse:
					columnName = "ServiceWarningUse";
					break;
				case MachineParameter.ServiceIntervalUse:
					columnName = "ServiceIntervalUse";
					break;
				case MachineParameter.TotalAnalysisCycles:
					columnName = "UptimeAnalysisCycles";
					break;
				case MachineParameter.TotalRinseCycles:
					columnName = "UptimeRinseCycles";
					break;
				case MachineParameter.NoOfCleaningWithRacks:
					columnName = "UptimeCleaningRacks";
					break;
				case MachineParameter.TotalUptime:
					columnName = "TotalUptime";
					break;
				case MachineParameter.TotalStartups:
					columnName = "TotalStartups";
					break;
				case MachineParameter.FactorPipettordeciulTouStep:
					columnName = "FactorPipettordeciulTouStep";
					break;
				case MachineParameter.FactorWashdeciulTouStep:
					columnName = "FactorWashdeciulTouStep";
					break;
				case MachineParameter.CenterVolume:
					columnName = "CenterVolume";
					break;
				case MachineParameter.AirGapVolume:
					columnName = "AirGapVolume";
					break;
				case MachineParameter.OffsetX:
					columnName = "OffsetX";
					break;
				case MachineParameter.WashbinPosition:
					columnName = "WashbinPosition";
					break;
				case MachineParameter.AboveWashbinPosition:
					columnName = "AboveWashbinPosition";
					break;
				case MachineParameter.WasteContainerCapacity:
					columnName = "WasteContainerCapacity";
					break;
				case MachineParameter.WasteContainerRemainingVolume:
					columnName = "WasteContainerRemainingVolume";
					break;
				case MachineParameter.CapacityUntilWasteSensor:
					columnName = "WasteCyclesAfterSensor";
					break;
				case MachineParameter.WashContainerCapacity:
					columnName = "WashContainerCapacity";
					break;
				case MachineParameter.WashContainerRemainingVolume:
					columnName = "WashContainerRemainingVolume";
					break;
				case MachineParameter.CapacityUntilWashSensor:
					columnName = "WashCyclesAfterSensor";
					break;
				case MachineParameter.OffsetVIS:
					columnName = "OffsetVIS";
					break;
				case MachineParameter.OffsetUV:
					columnName = "OffsetUV";
					break;
				case MachineParameter.GUICode:
					columnName = "GuiCode";
					break;
				case MachineParameter.SimulatorDAQ:
					columnName = "SimulatorAdapter";
					break;
				case MachineParameter.FlushVolume:
					columnName = "FlushVolume";
					break;
				case MachineParameter.AutoDeleteTime:
					columnName = "AutoDeleteTime";
					break;
				case MachineParameter.ZSensorOffset:
					columnName = "ZSensorOffset";
					break;
				case MachineParameter.RemoteDataClientPort:
					columnName = "RemoteDataClientPort";
					break;
				case MachineParameter.RemoteDataClient:
					columnName = "RemoteDataClient";
					break;
				case MachineParameter.RemoteDataClientExportProtocol:
					columnName = "RemoteDataClientExportProtocol";
					break;
				case MachineParameter.SpeedX:
					columnName = "SpeedX";
					break;
				case MachineParameter.RampX:
					columnName = "RampX";
					break;
				case MachineParameter.SpeedZ:
					columnName = "SpeedZ";
					break;
				case MachineParameter.SpeedRea:
					columnName = "SpeedRea";
					break;
				case MachineParameter.RampZ:
					columnName = "RampZ";
					break;
				case MachineParameter.SpeedPipettingAspirate:
					columnName = "SpeedPipettingAspirate";
					break;
				case MachineParameter.RampPipettingAspirate:
					columnName = "RampPipettingAspirate";
					break;
				case MachineParameter.SpeedPipettingDispense:
					columnName = "SpeedPipettingDispense";
					break;
				case MachineParameter.RampPipettingDispense:
					columnName = "RampPipettingDispense";
					break;
				case MachineParameter.SpeedPipettingLow:
					columnName = "SpeedPipettingLow";
					break;
				case MachineParameter.RampPipettingLow:
					columnName = "RampPipettingLow";
					break;
				case MachineParameter.SpeedPipettingVerySlow:
					columnName = "SpeedPipettingVerySlow";
					break;
				case MachineParameter.RampPipettingVerySlow:
					columnName = "RampPipettingVerySlow";
					break;
				case MachineParameter.SpeedWashAspirate:
					columnName = "SpeedWashAspirate";
					break;
				case MachineParameter.RampWashAspirate:
					columnName = "RampWashAspirate";
					break;
				case MachineParameter.SpeedWashDispense:
					columnName = "SpeedWashDispense";
					break;
				case MachineParameter.RampWashDispense:
					columnName = "RampWashDispense";
					break;
				case MachineParameter.SpeedReturnPump:
					columnName = "SpeedReturnPump";
					break;
				case MachineParameter.RampReturnPump:
					columnName = "RampReturnPump";
					break;
				case MachineParameter.ZSensorEmptyPos:
					columnName = "ZSensorEmptyPos";
					break;
                case MachineParameter.SensorOffsetChromacol:
                    columnName = "SensorOffsetChromacol";
                    break;
                case MachineParameter.SensorOffsetETH:
                    columnName = "SensorOffsetETH";
                    break;
                case MachineParameter.KitVersion:
                    columnName = "KitVersion";
                    break;
				default:
					columnName = null;
					break;
			}
			return columnName;
		}

		/// <summary>
		/// Gives the column type that SetMachineParameter uses to parse the string value.
		/// Parameters without a case here, such as KitVersion and the two sensor offsets, can be
		/// read through GetMachineParameter, but SetMachineParameter throws for them.
		/// </summary>
		private SqlDbType GetSqlDbType(MachineParameter param)
		{
			SqlDbType type;
			switch(param)
			{
				// If the terms are changed in any way then they also must be changed in the database
				case MachineParameter.ManufactureDate:
				case MachineParameter.ShipmentDate:
				case MachineParameter.LastService:
					type = SqlDbType.DateTime;
					break;
				case MachineParameter.AutoDeleteTime:
				case MachineParameter.ServiceWarningTime:
				case MachineParameter.ServiceIntervalTime:
				case MachineParameter.TotalUptime:
					type = SqlDbType.BigInt;
					break;
				case MachineParameter.GUICode:
				case MachineParameter.FlushVolume:
				case MachineParameter.CenterVolume:
				case MachineParameter.AirGapVolume:
				case MachineParameter.ZSensorEmptyPos:
				case MachineParameter.SpeedX:
				case MachineParameter.SpeedRea:
				case MachineParameter.SpeedZ:
				case MachineParameter.SpeedPipettingAspirate:
				case MachineParameter.SpeedPipettingDispense:
				case MachineParameter.SpeedPipettingLow:
				case MachineParameter.SpeedPipettingVerySlow:
				case MachineParameter.SpeedWashAspirate:
				case MachineParameter.SpeedWashDispense:
				case MachineParameter.SpeedReturnPump:
				case MachineParameter.RampX:
				case MachineParameter.RampZ:
				case MachineParameter.RampPipettingAspirate:
				case MachineParameter.RampPipettingDispense:
				case MachineParameter.RampPipettingLow:
				case MachineParameter.RampPipettingVerySlow:
				case MachineParameter.RampWashAspirate:
				case MachineParameter.RampWashDispense:
				case MachineParameter.RampReturnPump:
				case MachineParameter.ServiceWarningUse:
				case MachineParameter.ServiceIntervalUse:
				case MachineParameter.TotalAnalysisCycles:
				case MachineParameter.TotalRinseCycles:
				case MachineParameter.NoOfCleaningWithRacks: 
				case MachineParameter.WashbinPosition:
				case MachineParameter.AboveWashbinPosition:
				case MachineParameter.WasteContainerCapacity:
				case MachineParameter.WasteContainerRemainingVolume:
				case MachineParameter.CapacityUntilWasteSensor:
				case MachineParameter.WashContainerCapacity:
				case MachineParameter.WashContainerRemainingVolume:
				case MachineParameter.CapacityUntilWashSensor:
				case MachineParameter.OffsetX:
				case MachineParameter.OffsetVIS:
				case MachineParameter.OffsetUV:
				case MachineParameter.ZSensorOffset:
				case MachineParameter.RemoteDataClientPort: 
				case MachineParameter.RemoteDataClientExportProtocol:
                case MachineParameter.TotalStartups:
					type = SqlDbType.Int;
					break;
				case MachineParameter.FactorPipettordeciulTouStep:
				case MachineParameter.FactorWashdeciulTouStep:
					type = SqlDbType.Float;
					break;
				case MachineParameter.SimulatorDAQ:
					type = SqlDbType.Bit;
					break;
				case MachineParameter.RemoteDataClient:
					type = SqlDbType.NVarChar;
					break;
				default:
					throw new ApplicationException("Unknown SqlDbType. Code: amls1289");
			}
			return type;
		}

		/// <summary>
		/// TotalUptime bypasses the database and returns the machine's live uptime as a tick count
		/// string; one second is 10000000 ticks. Every other parameter is read from the column
		/// GetColumnName gives.
		/// </summary>
		public string GetMachineParameter(MachineParameter param)
		{
			if (param == MachineParameter.TotalUptime)
				return theMachine.TotalUptime.Ticks.ToString();
			return theDBController.GetMachineParameter(this.GetColumnName(param));
		}

		/// <summary>
		/// Parses the string according to the parameter's SQL type and writes it to the machine row
		/// found by the serial number stored in the database, unlike SetGUI, which keys on
		/// theMachine.SerialNo. A parse failure throws before anything is written.
		/// </summary>
		public void SetMachineParameter(MachineParameter param, string value)
		{
			SqlDbType sqlType = this.GetSqlDbType(param);
			object parsedValue = null;

			switch(sqlType)
			{
				// The parse calls use the current culture, so date and decimal formats follow the
				// system settings. The listed types with no parse leave the value null, but
				// GetSqlDbType never returns them.
				case SqlDbType.Int:
					parsedValue = int.Parse(value);
					break;
				case SqlDbType.BigInt:
					parsedValue = long.Parse(value);
					break;
				case SqlDbType.DateTime:
					parsedValue = DateTime.Parse(value);
					break;
				case SqlDbType.NVarChar:
					parsedValue = value;
					break;
				case SqlDbType.Bit:
					parsedValue = bool.Parse(value);
					break;
				case SqlDbType.Float:
					parsedValue = double.Parse(value);
					break;
				case SqlDbType.Binary:
				case SqlDbType.Char:
				case SqlDbType.Decimal:
				case SqlDbType.Image:
				case SqlDbType.Money:
				case SqlDbType.NChar:
				case SqlDbType.NText:
				case SqlDbType.Real:
				case SqlDbType.SmallDateTime:
				case SqlDbType.SmallInt:
				case SqlDbType.SmallMoney:
				case SqlDbType.Text:
				case SqlDbType.Timestamp:
				case SqlDbType.TinyInt:
				case SqlDbType.UniqueIdentifier:
				case SqlDbType.VarBinary:
				case SqlDbType.VarChar:
				default:
					break;
			}

			theDBController.UpdateMachine(theDBController.GetMachineSerialNo(), 
				GetColumnName(param), sqlType, parsedValue);
		}

		
		/// <summary>
		/// Converts the minutes to a TimeSpan on the calibration manager; the value is not stored
		/// in the database here.
		/// </summary>
		public void SetSecondCalibrationDelay( int minutes )
		{
			this.theMachine.theCalibrationManager.RACK_INSERTION_RECALIBRATION_TIME = 
				TimeSpan.FromMinutes( minutes );
		}
		
		/// <summary>
		/// The same cycle count goes to both the wash and the waste container.
		/// </summary>
		public void SetRinsingFluidWarning(uint times)
		{
			this.theMachine.theWashContainer.NoOfCyclesAfterSensorActivation = times;
			this.theMachine.theWasteContainer.NoOfCyclesAfterSensorActivation = times;
		}

		public void TransmitDatabase(string machineIdentifier, OnTableXmlDataDelegate xmlCallback,
			OnDbTransmitProgressDelegate progressCallback)
		{
			this.theDBController.TransmitDatabase(machineIdentifier, xmlCallback, progressCallback);
		}

		public void StopTransmitDatabase()
		{
			this.theDBController.StopTransmitDatabase();
		}

		public ProductionTestCaseInfo[] GetProductionTestCases(int productionTest)
		{
			return this.theDBController.GetProductionTestCases( productionTest );
		}

		public ProductionTestInfo[] GetProductionTests(string serialNo)
		{
			return this.theDBController.GetProductionTests(serialNo);
		}

		public string[] GetServiceLog()
		{
			return LogMaster.GetServiceLog();
		}

		public void ClearServiceLog()
		{
			LogMaster.ClearServiceLog();
		}

		public void XZOffsetAdjust( bool start, XZOffsetAdjustMode mode )
		{
			this.theMachine.theProductionManager.XZOffsetAdjust(start, mode);
		}

		public bool VialOffsetAdjust(bool start)
		{
			return this.theMachine.theProductionManager.VialOffsetAdjust( start );
		}

		public bool HatchOffsetAdjust(bool start)
		{
			return this.theMachine.theProductionManager.HatchOffsetAdjust( start );
		}

		public bool VialLockPositionAdjust(bool start)
		{
			return this.theMachine.theProductionManager.VialLockPositionAdjust( start );
		}

		public void TestVialLockPosition()
		{
			this.theMachine.theProductionManager.TestVialLockPosition();
		}
	
		public bool ReagentAnalysisPositionAdjust(bool start)
		{
			return this.theMachine.theProductionManager.ReagentAnalysisPositionAdjust( start );
		}

		public void MoveHolderPosition(int delta_uSteps)
		{
			this.theMachine.theProductionManager.MoveHolderPosition( delta_uSteps );
		}

		public void MoveHolderPosition(bool reagent, int delta_uSteps)
		{
			this.theMachine.theProductionManager.MoveHolderPosition( reagent, delta_uSteps);
		}


		public bool ReagentMixPositionAdjust(bool start)
		{
			return this.theMachine.theProductionManager.ReagentMixPositionAdjust( start );
		}

		public void TestReagentMixPosition()
		{
			this.theMachine.theProductionManager.TestReagentMixPosition();
		}


		public bool DoorOpenPositionsAdjust(bool reagent, bool start)
		{
			return this.theMachine.theProductionManager.DoorOpenPositionsAdjust( 
				reagent, start );
		}

		/// <summary>
		/// Reads the stored rack holder positions, adds the signed offset to the stored x value,
		/// and sets the result as a single motor position.
		/// </summary>
		public void SetVialOffset(int offset)
		{
			uint vCanister;
			uint vWashbin;
			uint vAboveWashbin;
			uint x;
			uint y;
			uint z;
			this.theDBController.GetRackHolderPositions(out vCanister, out vWashbin,
				out vAboveWashbin, out x, out y, out z );

			// Widening to long before adding lets a negative offset subtract from the unsigned x
			// without wrapping; x 1200 with offset -50 gives 1150.
			int xNewValue = (int)((long)x+offset);

			this.theMachine.theProductionManager.SetStepperMotorPosition(
				new StepperMotorPosition[] { StepperMotorPosition.ToppedOut_Rack1MoveOut }, 
				new int[] { xNewValue }
			);
		}
        
		public void SetStepperMotorPosition(
			StepperMotorPosition[] motorPositions, int[] newValues)
		{
			this.theMachine.theProductionManager.SetStepperMotorPosition(
				 motorPositions, newValues);
		}

		/// <summary>
		/// Wraps the single position and value in one-element arrays for the array overload.
		/// </summary>
		public void SetStepperMotorPosition(
			StepperMotorPosition motorPosition, int newValue)
		{
			this.theMachine.theProductionManager.SetStepperMotorPosition(
				new StepperMotorPosition[] { motorPosition }, 
				new int[] { newValue });
		}

		/// <summary>
		/// Applies the offset to the production manager first and then stores it in the OffsetX
		/// column keyed by the machine serial number. GetXOffset reads it back from the production
		/// manager.
		/// </summary>
		public void SetXOffset(int newOffset)
		{
			this.theMachine.theProductionManager.SetXOffset(newOffset);
			this.theDBController.UpdateMachine(theMachine.SerialNo, "OffsetX",
				System.Data.SqlDbType.Int, newOffset);
		}


		public int GetXOffset()
		{
			return this.theMachine.theProductionManager.GetXOffset();
		}

	
		/// <summary>
		/// Only the first position's x is applied to the machine; both positions are stored in
		/// full.
		/// </summary>
		public void SetReagent1Pos(XYZPositionInfo reagent1, XYZPositionInfo reagent1Pierce)
		{
			this.theMachine.theProductionManager.SetReagent1Pos( reagent1.XPosition );
			this.theDBController.SetXYZPosition( reagent1 );
			this.theDBController.SetXYZPosition( reagent1Pierce );
		}


		/// <summary>
		/// Both washbin positions must share the same x, or it throws before anything changes. That
		/// x goes to the cannula's two washbin locations and the production manager, and both
		/// positions are stored.
		/// </summary>
		public void SetWashbinPos(XYZPositionInfo washBin, 
			XYZPositionInfo aboveWashBin)
		{
			if (washBin.XPosition != aboveWashBin.XPosition)
				throw new ApplicationException("Different x positions - not allowed");
			this.theMachine.theCannula.theWashBinLocation.SetXPosition(washBin.XPosition);
			this.theMachine.theCannula.theAboveWashBinLocation.SetXPosition(
				aboveWashBin.XPosition);
			this.theMachine.theProductionManager.SetWashbinPos( washBin.XPosition );
			this.theDBController.SetXYZPosition(washBin);
			this.theDBController.SetXYZPosition(aboveWashBin);
			// The same x is copied into each listed named position; VialLock is included only on
			// the old hardware version.
			this.theDBController.UpdateXYZPosition_X(
				"Normal", (int)washBin.XPosition);
			this.theDBController.UpdateXYZPosition_X(
				"ReagentAnalysis", (int)washBin.XPosition);
			this.theDBController.UpdateXYZPosition_X(
				"VialAnalysis", (int)washBin.XPosition);
			this.theDBController.UpdateXYZPosition_X(
				"ReagentLoad", (int)washBin.XPosition);
			this.theDBController.UpdateXYZPosition_X(
				"VialLoad", (int)washBin.XPosition);
			this.theDBController.UpdateXYZPosition_X(
				"ReagentMix", (int)washBin.XPosition);
			if (this.theMachine.Hardware == ISCUSHardwareVersion.hwvOldISCUS)
			this.theDBController.UpdateXYZPosition_X(
				"VialLock", (int)washBin.XPosition);
		}


		/// <summary>
		/// Same order as SetXOffset: the production manager is updated first, then the
		/// ZSensorOffset column.
		/// </summary>
		public void SetZOffset(int newOffset)
		{
			this.theMachine.theProductionManager.SetZOffset(newOffset);
			this.theDBController.UpdateMachine(theMachine.SerialNo, "ZSensorOffset",
				System.Data.SqlDbType.Int, newOffset);
		}


		public int GetZOffset()
		{
			return this.theMachine.theProductionManager.GetZOffset();
		}

		public void MeasureZTriggerEmptyPos()
		{
			this.theMachine.theProductionManager.MeasureZTriggerEmptyPos();
		}

		public void GetCalibrationFactors(string analyteCode, 
		  out double[] factorsMean,	out double[] factors1, out double[] factors2, 
		  out DateTime[] calibrationTimes, out bool[] calibrationSuccess,
		  out CalibrationOutcome[] calibrationStatus)
		{
			this.theMachine.theCalibrationManager.GetCalibrationFactors(
				Analyte.GetAnalyteFromCode ( analyteCode ), out factorsMean, out factors1, 
				out factors2, out calibrationTimes, out calibrationSuccess, 
				out calibrationStatus );
		}

		/// <summary>
		/// Like the first overload, and it also returns the blank and calibrator injection counts
		/// from the calibration manager.
		/// </summary>
		public void GetCalibrationFactors(string analyteCode, 
		  out double[] factorsMean,	out double[] factors1, out double[] factors2, 
		  out DateTime[] calibrationTimes, out bool[] calibrationSuccess,
		  out CalibrationOutcome[] calibrationStatus, 
		  out int blankInjections, out int calibratorInjections)
		{
			this.theMachine.theCalibrationManager.GetCalibrationFactors(
				Analyte.GetAnalyteFromCode ( analyteCode ), 
				out factorsMean, out factors1, 
				out factors2, out calibrationTimes, out calibrationSuccess, 
				out calibrationStatus, out blankInjections, out calibratorInjections );

		}

		public WaterValueData[] GetWaterValues(bool includeCalibrations, 
			bool includeMdMeasurements, bool includeControl)
		{
			return theMachine.theDBController.GetWaterValues( includeCalibrations, 
				includeMdMeasurements, includeControl );
		}


		/// <summary>
		/// residuals is set to null first so it has a value when the catch or the default case
		/// returns an empty array. Calibration and blank curves go through the first reagent type
		/// for the analyte and differ only in the boolean passed. Any exception yields an empty
		/// array.
		/// </summary>
		public AbsorptionData[] GetAbsorptionCurve( AbsorptionCurveEnum curve, 
			string analyteCode, uint previous, out ResidualData[] residuals )
		{
			residuals = null;
			try
			{
				switch(curve)
				{
					case AbsorptionCurveEnum.CALIBRATION:
						ReagentType type = ReagentType.GetFirstReagentTypeFromAnalyte(
							Analyte.GetAnalyteFromCode(analyteCode ));
						return theMachine.theDBController.GetAbsorptionCurve_Calibration(true, 
							type, previous, out residuals);
					case AbsorptionCurveEnum.BLANK:
						ReagentType type2 = ReagentType.GetFirstReagentTypeFromAnalyte(
							Analyte.GetAnalyteFromCode(analyteCode ));
						return theMachine.theDBController.GetAbsorptionCurve_Calibration(false, 
							type2, previous, out residuals);
					case AbsorptionCurveEnum.MD:
						return theMachine.theDBController.GetAbsorptionCurve_MDSamples(
							Analyte.GetAnalyteFromCode(analyteCode), previous, 
							out residuals);
					case AbsorptionCurveEnum.CONTROL:
						return theMachine.theDBController.GetAbsorptionCurve_Controls(
							Analyte.GetAnalyteFromCode(analyteCode), previous, 
							out residuals);
					default:
						return new AbsorptionData[0];
				}
			}
			catch 
			{
				return new AbsorptionData[0];
			} 
		}

		/// <summary>
		/// For each stored factor, passes B, C and D, in that order, as A_0, A_1 and A_2 to
		/// PolynomialFit.FindOptimum, and writes the result into theCalibrationFactor. It searches
		/// for a maximum when the reagent type uses the extreme max and for a minimum otherwise.
		/// The array returned by the database controller is modified in place and returned.
		/// </summary>
		public CalibrationFactor[] GetCalibrationDrift(string analyteCode)
		{
			ReagentType rt = ReagentType.GetFirstReagentTypeFromAnalyte(
				Analyte.GetAnalyteFromCode(analyteCode));
			CalibrationFactor[] cal_data = theMachine.theDBController.GetCalibrationDrift(rt);
			foreach (CalibrationFactor cf in cal_data)
			{
				double A_0 = cf.B;
				double A_1 = cf.C;
				double A_2 = cf.D;
				OptimumEnum optEnum = 
					rt.UseExtremeMax ?
					OptimumEnum.SearchMax :
					OptimumEnum.SearchMin;

				cf.theCalibrationFactor =  
					PolynomialFit.FindOptimum(A_0, A_1, A_2, optEnum);
			}
			return cal_data;
		}

		public bool ReplaceSyringes( bool continueExecution, bool adjustOnly )
		{
			return theMachine.theGeneralManager.ReplaceSyringes( 
				continueExecution, adjustOnly );
		}


		public void ScanAdConverter(bool active, uint timeSlot, int sleepTimeInMs)
		{
			theMachine.theProductionManager.ScanAdConverter( active, 
				timeSlot, sleepTimeInMs );
		}

		public void ManualControl(bool active)
		{
			theMachine.theProductionManager.ManualControl( active );
		}

		public void ManualControl_Valve(bool openRinseToCannula)
		{
			theMachine.theProductionManager.ManualControl_Valve( openRinseToCannula );
		}

		public void ManualControl_MotorIdle(MotorsEnum motor)
		{
			theMachine.theProductionManager.ManualControl_MotorIdle( motor );
		}

		public void ManualControl_MotorHome(MotorsEnum motor)
		{
			theMachine.theProductionManager.ManualControl_MotorHome( motor);
		}

		public void ManualControl_Syringe( bool pipetting, int aspirateVolume )
		{
			theMachine.theProductionManager.ManualControl_Syringe( pipetting, aspirateVolume );
		}

		public void ManualControl_SyringeHome(bool pipetting)
		{
			theMachine.theProductionManager.ManualControl_SyringeHome( pipetting );
		}

		public void ManualControl_Reset()
		{
			theMachine.theProductionManager.ManualControl_Reset();
		}

		public void ManualControl_LoopZ(int count)
		{
			theMachine.theProductionManager.ManualControl_LoopZ(count);
		}

		public void ManualControl_LoopX(int count)
		{
			theMachine.theProductionManager.ManualControl_LoopX(count);
		}

                public void OverrideSensor(SensorEnum theSensor, bool doOverride)
                {
                        theMachine.OverrideSensor(theSensor, doOverride);
                }

                public bool GetOverriddenSensor(SensorEnum theSensor)
                {
                        return theMachine.GetOverriddenSensor(theSensor);
                }

                
		/// <summary>
		/// This will pierce all bottles on the reagent rack.
		/// </summary>
		public void PierceAllBottles()
		{
			theMachine.theRackManager.PierceAllBottles();
		}

		public void UpdateDetectionLimit(string reagentTypeName, string li, double value)
		{
			theDBController.UpdateDetectionLimit( reagentTypeName, li, value);
		}

		public double GetDetectionLimit(string reagentTypeName, string li)
		{
			return theDBController.GetDetectionLimit(reagentTypeName, li);
		}

		public StringBuilder GetDetectionLimits(string linearityIntervalOrAnalyte)
		{
			return theDBController.GetDetectionLimits( linearityIntervalOrAnalyte );
		}

		public StringBuilder GetDetectionLimits()
		{
			return theDBController.GetDetectionLimits();
		}

		#endregion

                #region IViewController Members


		public void UpdateReagentVolumes(string reagentType, string linearityinterval, 
			int sampleVolume, int reagentVolume)
		{
			theDBController.UpdateReagentVolumes(reagentType, linearityinterval, 
				sampleVolume, reagentVolume );
		}

		public int[] GetSampleReagentVolumes(string reagentType, string linearityinterval)
		{
			return theDBController.GetSampleReagentVolumes(reagentType, 
				linearityinterval);
		}

		public StringBuilder GetSampleReagentVolumes(string linearityIntervalOrAnalyte)
		{
			return theDBController.GetSampleReagentVolumes(linearityIntervalOrAnalyte);
		}

		public StringBuilder GetSampleReagentVolumes()
		{
			return theDBController.GetSampleReagentVolumes();
		}



		public void UpdateReagentCapacity(string reagentType, uint capacity)
		{
			theDBController.UpdateReagentCapacity( reagentType, capacity);
		}

		public void SetReagentsLife(int life)
		{
			theDBController.SetReagentsLife(life);
		}

		public int GetReagentLife(string reagentType)
		{
			return theDBController.GetReagentLife(reagentType);
		}


		#endregion

		#region IViewController Members


		/// <summary>
		/// Prefixes T only when the lot contains no T anywhere, so 123 becomes T123 while 1T2 stays
		/// as it is. Reagent codes must match one of the listed strings exactly, and any other code
		/// is ignored.
		/// </summary>
		public void SetReagentLot(string reagentCode, string Lot)
		{
			if ( Lot.IndexOf("T") < 0 )
				Lot = "T" + Lot;	// Minimum a T

			switch( reagentCode )
			{
				case "Glucose":
					this.theMachine.ReagentGlucose.Lot = Lot;
					break;
				case "Lactate":
					this.theMachine.ReagentLactate.Lot = Lot;
					break;
				case "Pyruvate":
					this.theMachine.ReagentPyruvate.Lot = Lot;
					break;
				case "Glycerol":
					this.theMachine.ReagentGlycerol.Lot = Lot;
					break;
				case "Glutamate":
					this.theMachine.ReagentGlutamate.Lot = Lot;
					break;
				case "ControlSamples":
					this.theMachine.ControlSamples.Lot = Lot;
					break;
				case "CalibratorA":
					this.theMachine.CalibratorA.Lot = Lot;
					break;
				case "CalibratorB":
					this.theMachine.CalibratorB.Lot = Lot;
					break;
				default:
					break;
			}
		}

		#endregion
	}
}
