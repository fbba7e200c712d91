/*
 * Decides when each loaded reagent needs a calibration, turns each calibration into a chain of
 * blank and calibrator injection work packages, and reports calibration status and results to the
 * view, the database and the data handler. Racks and custom bottles are registered through
 * AddRack, ReleaseRack and UpdateBottlePosition, which keep the reagent, calibrator and
 * active-package lists current and withdraw work that depends on removed material. DoCheckStatus
 * checks every reagent, queues CallContainer entries, and runs them after releasing the mutex.
 * Each entry creates a Calibration through AddCalibrationWorkPackages. PerformAction executes the
 * packages, and InjectionCompleted picks the next injection or finishes the calibration. Most
 * lists are guarded by the shared Mutex, while the pending-call list is guarded by a lock on the
 * list object itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.IscusErrors;
using MILEDEX.Exceptions;
using MILEDEX.DeviceProxies;
using MILEDEX.Chemistry;
using MILEDEX.Common;
using MILEDEX.CannulaStop;
using MILEDEX.WorkPackages;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.Scheduling
{
	internal class CalibrationManager : ActiveManager
	{
		/// <summary>
		/// Kept as class constants; the injection retry limit applied in PerformAction is a literal
		/// of its own.
		/// </summary>
		private const int MAXIMUM_ALLOWED_NO_OF_PROCESS_ERRORS_FOR_INJECTIONS = 2;
		private const byte CALIBRATION_INVALID_PRIORITY_BOOST = 10;

		/// <summary>
		/// Guards the reagent, calibrator, request and active-package lists. A .NET Mutex can be
		/// taken again by the thread that owns it, so methods holding it can call GetCalibrator,
		/// ShouldRecalibrate or GetCalibrationStatus, which take it again.
		/// </summary>
		private Mutex mut = new Mutex();
		/// <summary>
		/// Calibrations chosen by DoCheckStatus but not yet started. ReleaseRack and
		/// UpdateBottlePosition drop entries whose rack or sample goes away. Access locks the list
		/// instance itself, not the mutex.
		/// </summary>
		private List<CallContainer> addCalibrationWorkPackagesCallList = new List<CallContainer>();
		
		/// <summary>
		/// Reagents whose obtained expiry falls within this span of now produce a
		/// ReagentWarningTimeRI on each status check.
		/// </summary>
		internal TimeSpan ReagentExpireWarningTime = new TimeSpan(6, 0, 0); // 6 hours
		/// <summary>
		/// A reagent that already has a valid calibration is recalibrated once after it has been
		/// loaded this long; zero or less turns this off.
		/// </summary>
		internal TimeSpan RACK_INSERTION_RECALIBRATION_TIME = new TimeSpan(0, 40, 0); // 40 minutes
		
		/// <summary>
		/// Number of finished, failed calibrations in a row that ShouldStopCalibrating accepts
		/// before it stops calibrating a reagent; with 1, the second failure stops it.
		/// </summary>
		internal int MaximumCalibrationRetries = 1;
		
		private List<Reagent> theReagents = new List<Reagent>();
		private List<Calibrator> theCalibrators = new List<Calibrator>();
		private Machine theMachine = Machine.GetUniqueInstance();

		protected List<WorkPackage> activeWPs = new List<WorkPackage>();
		/// <summary>
		/// Reagents with a calibration in progress. Membership blocks a new request in
		/// ShouldRecalibrate and is polled by ForceCalibrationSynchronous.
		/// </summary>
		protected List<Reagent> requestedReagentCalibrations = new List<Reagent>();
		/// <summary>
		/// Reagent types whose default linearity interval is "PreClinical" instead of "Normal";
		/// AddRack reads it and SetDefaultLinearityInterval edits it.
		/// </summary>
		private List<ReagentType> LowLinearReagents = new List<ReagentType>();
		/// <summary>
		/// Calibrations timestamped at or before this moment are not counted as valid and end the
		/// failure count in ShouldStopCalibrating.
		/// </summary>
		private DateTime cannulaReplaceTime = DateTime.MinValue;
		private List<Reagent> userRequestedReagentCalibrations = new List<Reagent>();
		/// <summary>
		/// Reagents calibrated through ForceCalibrationSynchronous that are not in theReagents;
		/// CalibratorAndReagentStillPresent accepts these too.
		/// </summary>
		private List<Reagent> theReagents_ForcedCalib = new List<Reagent>();
		internal ICalibrationFactory theCalibrationFactory;

		internal BlankSample theBlankSample;		
		
		#region Unique instance (singleton pattern)
		private static CalibrationManager uniqueInstance;
		private CalibrationManager() { }

		/// <summary>
		/// Creates the single instance on first call; CallContainer.DoCall and
		/// CreateCalibratorInjectionWP reach the manager through this method.
		/// </summary>
		internal static CalibrationManager GetUniqueInstance()
		{
			if (uniqueInstance == null)
				uniqueInstance = new CalibrationManager();

			return uniqueInstance;
		}
		#endregion
		
		#region Interface		
		
		/// <summary>
		/// Shifts stored times by the clock change so that elapsed-time checks still measure real
		/// time. Example: the clock is set forward 2 hours, so an insertion at 10:00 becomes 12:00
		/// and its 40-minute recalibration still falls 40 real minutes after loading.
		/// </summary>
		internal override void TimeChanged(TimeSpan newTimeMinusOldTime)
		{
			base.TimeChanged(newTimeMinusOldTime);

			mut.WaitOne();
			try
			{
				// InsertionTime set to MaxValue marks a reagent whose insertion recalibration has
				// already been triggered, so that value and its seal time are left alone.
				foreach (Reagent reagent in theReagents)
					if (reagent.InsertionTime != DateTime.MaxValue)
					{
						reagent.InsertionTime = reagent.InsertionTime.Add(newTimeMinusOldTime);
						if (reagent.SealBreakageTime != DateTime.MinValue)
							reagent.SealBreakageTime = reagent.SealBreakageTime.Add(newTimeMinusOldTime);
					}

				foreach (RackHolder rh in theMachine.theRackHolders)
					if (rh.theRack != null && rh.theRack is ReagentSet)
						((ReagentSet)rh.theRack).FirstUsage = ((ReagentSet)rh.theRack).FirstUsage.Add(newTimeMinusOldTime);

				// A backward jump calls for a full recalibration when twice its size exceeds any
				// reagent's calibration interval. Example: set back 3 hours with a 4-hour interval
				// gives 6 h > 4 h, so Recalibrate runs once and the loop stops.
				if (newTimeMinusOldTime.Ticks < 0)
				{
					foreach (Reagent reagent in theReagents)
						if (Math.Abs(2 * newTimeMinusOldTime.Ticks) > reagent.theReagentType.CalibrationInterval.Ticks)
						{
							Recalibrate();
							break;
						}
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}
		
		/// <summary>
		/// Adds a package to activeWPs only once, so re-requests after retries or aborts do not
		/// create duplicates.
		/// </summary>
		protected void NewWorkPackageActive(WorkPackage wp)
		{
			mut.WaitOne();
			try
			{
				if (!activeWPs.Contains(wp))
				{
					activeWPs.Add(wp);
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		protected void WorkPackageHasBeenCompleted(WorkPackage wp)
		{
			mut.WaitOne();
			try
			{
				activeWPs.Remove(wp);
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		protected void NewReagentCalibrationInProgress(Reagent aReagent)
		{
			mut.WaitOne();
			try
			{
				// Not checked for duplicates; ReagentCalibrationHasBeenCompleted removes only one
				// occurrence.
				requestedReagentCalibrations.Add(aReagent);
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		protected void SendCalibrationCompletedRunInfo(Reagent aReagent, DateTime timeStamp, string linearityInterval)
		{
			// The completed notice carries only the analyte code, taken from the full status built
			// under the mutex.
			ViewLibrary.CalibrationStatus CalibrationStatus = GetCalibrationStatus(aReagent);
			CalibrationCompletedRI sat = new CalibrationCompletedRI(CalibrationStatus.AnalyteCode);
			sat.calibTime = timeStamp;
			sat.linearityInterval = linearityInterval;
			CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(sat);
		}

		protected void SendCalibrationStatusRunInfo(Reagent aReagent)
		{
			// NaN tells the receiver that no calibration factor comes with this status change.
			SendCalibrationStatusRunInfo(aReagent, Double.NaN);
		}

		protected void SendCalibrationStatusRunInfo(Reagent aReagent, double aValue)
		{
			CalibrationChangeRI cri = new CalibrationChangeRI(GetCalibrationStatus(aReagent), aValue);
			CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(cri);
		}

		/// <summary>
		/// Ends a calibration, whether it was valid or not. The reagent leaves both request lists
		/// first, so the next status check may request it again and ForceCalibrationSynchronous
		/// stops waiting.
		/// </summary>
		protected void ReagentCalibrationHasBeenCompleted(Reagent aReagent, Calibration aCalibration)
		{
			mut.WaitOne();
			try
			{
				requestedReagentCalibrations.Remove(aReagent);
				userRequestedReagentCalibrations.Remove(aReagent);
			}
			finally
			{
				mut.ReleaseMutex();
			}

			DBController.GetUniqueInstance().SetCalibrationResult(aCalibration.IdentifierInDB, aCalibration.Valid());
			// The lot field is the reagent lot and the lot of the machine's CalibratorA joined by
			// '^'.
			theMachine.theDataHandler.AddCalibration(aReagent.theReagentType.theAnalyte.Code, "mAbs", aCalibration.timestamp,
				"ISCUSflex", aCalibration.CalibrationFactor, aCalibration.Valid(), aCalibration.theLinearityInterval.Name, aCalibration.CalibrationStatus,
				string.Format("{0}^{1}", theMachine.GetLotForReagent(aReagent.theReagentType.Code), theMachine.CalibratorA.Lot));

			SendCalibrationStatusRunInfo(aReagent, aCalibration.CalibrationFactor);
			SendCalibrationCompletedRunInfo(aReagent, aCalibration.timestamp, aCalibration.theLinearityInterval.Name);
		}

		/// <summary>
		/// Accepts the name only if the reagent type lists it among its settings. It then changes
		/// the type's interval, announces the change, and stores it in the database.
		/// ShouldStopCalibrating counts only calibrations of the current interval, so a change also
		/// resets the failure count.
		/// </summary>
		internal bool SetLinearityInterval(ReagentType aReagentType, string linearityInterval)
		{
			LinearityInterval toset = new LinearityInterval(linearityInterval);
			foreach (ReagentTypeLinearityIntervalSetting setting in aReagentType.theReagentTypeLinearityIntervalSettings)
				if (setting.theLinearityInterval.Equals(toset))
				{
					aReagentType.theLinearityInterval = toset;
					theMachine.theCalibrationManager.LinearityIntervalChanged(aReagentType.theAnalyte, toset);
					theMachine.theDBController.UpdateLinearityIntervalForReagentType(aReagentType, toset);
					return true;
				}

			return false;
		}

		internal bool SetGlucoseDelay(uint delay) 
		{
			// Takes the first Glucose reagent whether or not it is calibrated.
			Reagent aReagent = GetReagent(Analyte.GetAnalyteFromCode("Glucose"), false);
			if (aReagent != null)
			{
				aReagent.theReagentType.DelayTimeInIntervals = delay;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Removes everything that depends on a rack being taken out: pending calls whose
		/// calibrator is on it, active packages dependent on it, its reagents with their injection
		/// packages, and its calibrators.
		/// </summary>
		internal void ReleaseRack(Rack aRack)
		{
			if (aRack.theReagents.Count > 0)
				LogMaster.AddToLog(512, "Removing rack with reagents");

			// Checked from the end so that RemoveAt does not skip the entry that slides into the
			// freed index.
			lock (addCalibrationWorkPackagesCallList)
				for (int i = addCalibrationWorkPackagesCallList.Count - 1; i >= 0; i--)
				{
					CallContainer call = addCalibrationWorkPackagesCallList[i];
					if (call.DependentOnRack(aRack))
						addCalibrationWorkPackagesCallList.RemoveAt(i);
				}

			mut.WaitOne();
			try
			{
				for (int i = activeWPs.Count - 1; i >= 0; i--)
				{
					WorkPackage workPackage = activeWPs[i];
					if (workPackage.DependentOnRack(aRack))
					{
						theScheduler.WithdrawRequest(workPackage);
						activeWPs.RemoveAt(i);
					}
				}

				IEnumerable IEn;
				if (aRack.theReagents.Count > 0)
					IEn = aRack.theReagents;
				else
				{// "blue {production] solution racks" - reagents are added after the racks here!
					List<MILEDEX.CoreLibrary.Reagent> theList = new List<MILEDEX.CoreLibrary.Reagent>();
					foreach (ServiceCompositeLocation scl in aRack.fServiceCompositeLocations)
					{
						ServiceComposite sc = scl.theServiceComposite;
						if (sc != null && sc is ProductionTestComposite)
						{
							ProductionTestComposite ptc = sc as ProductionTestComposite;
							if (ptc.actualReagent != null)
								theList.Add(ptc.actualReagent);
						}
					}
					// Reagents of production test composites stand in for the rack's own reagent
					// list when that list is empty.
					IEn = theList;
				}
				
				foreach (Reagent reagent in IEn)
				{
					// Loops until every occurrence is gone, because the lists can hold a reagent
					// or calibrator more than once.
					while (theReagents.Contains(reagent))
						theReagents.Remove(reagent);
					while (theReagents_ForcedCalib.Contains(reagent))
						theReagents_ForcedCalib.Remove(reagent);

					while (requestedReagentCalibrations.Contains(reagent))
						requestedReagentCalibrations.Remove(reagent);
					while (userRequestedReagentCalibrations.Contains(reagent))
						userRequestedReagentCalibrations.Remove(reagent);

					// Injection packages are matched by reagent as well, which catches packages
					// whose own rack check did not match this rack.
					for (int i = activeWPs.Count - 1; i >= 0; i--)
					{
						WorkPackage workPackage = activeWPs[i];
						if (workPackage is InjectionWP && ((InjectionWP)workPackage).theReagent == reagent)
						{
							theScheduler.WithdrawRequest(workPackage);
							activeWPs.RemoveAt(i);
						}
					}
				}

				foreach (CalibratorLocation cl in aRack.calibratorLocations)
				{
					Calibrator calibrator = cl.calibrator;
					if (calibrator != null)
						while (theCalibrators.Contains(calibrator))
							theCalibrators.Remove(calibrator);
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		/// <summary>
		/// Registers a rack's reagents, calibrators, custom-bottle calibrators and wash bin. A new
		/// reagent gets its insertion time set to now and a status run info. For reagent sets, each
		/// reagent type gets its default linearity interval from LowLinearReagents.
		/// </summary>
		internal void AddRack(Rack aRack)
		{
			mut.WaitOne();
			try
			{
				if (aRack.theReagents.Count > 0)
					LogMaster.AddToLog(512, "Adding rack with reagents");

				foreach (Reagent reagent in aRack.theReagents)
				{
					// Set for every reagent on the rack, including ones already known, so a
					// reinserted rack restarts the insertion recalibration timer.
					reagent.InsertionTime = DateTime.Now;
					if (aRack is ReagentSet)
					{
						ReagentSet curReagentSet = aRack as ReagentSet;
						foreach (Reagent curReagent in curReagentSet.theReagents)
						{
							bool b = false;
							foreach (ReagentType curReagentType in LowLinearReagents)
								if (curReagentType.Equals(curReagent.theReagentType))
									b = true;
							if (b) SetLinearityInterval(curReagent.theReagentType, "PreClinical");
							else SetLinearityInterval(curReagent.theReagentType, "Normal");
						}
					}
					// Only reagents not already known produce a status notice, which avoids
					// duplicate entries in theReagents.
					if (!theReagents.Contains(reagent))
					{
						theReagents.Add(reagent);
						SendCalibrationStatusRunInfo(reagent);
					}
				}

				foreach (CalibratorLocation cl in aRack.calibratorLocations)
				{
					Calibrator calibrator = cl.calibrator;
					if (calibrator != null && !theCalibrators.Contains(calibrator))
						theCalibrators.Add(calibrator);
				}

				foreach (BottlePosition bp in aRack.fCustomBottleLocations)
					if (bp.PresentSolution != null && (bp.PresentSolution is Calibrator))
						theCalibrators.Add(((Calibrator)bp.PresentSolution));

				// A rack with a wash bin becomes the source of the blank sample that every later
				// blank injection uses.
				if (aRack.fWashBinLocation != null)
				{
					theBlankSample = new BlankSample();
					theBlankSample.theRack = aRack;
					theBlankSample.SampleLocation = aRack.fWashBinLocation;
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		/// <summary>
		/// Records the default interval that AddRack applies. "Normal" removes the type from
		/// LowLinearReagents and "PreClinical" adds it once. Both return true even when nothing
		/// changes, and any other name returns false. Removing inside the foreach is followed at
		/// once by return, so the loop is not resumed.
		/// </summary>
		public bool SetDefaultLinearityInterval(ReagentType reagentType, string li)
		{
			switch (li)
			{
				case "Normal":
					foreach (ReagentType rgType in this.LowLinearReagents)
						if (rgType.Equals(reagentType))
						{
							LowLinearReagents.Remove(rgType);
							return true;
						}
					return true;
				case "PreClinical":
					foreach (ReagentType rgType in this.LowLinearReagents)
						if (rgType.Equals(reagentType))
						{
							return true;
						}
					LowLinearReagents.Add(reagentType);
					return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces the content of a custom bottle position in two phases. The old solution is
		/// detached along with its pending calls and injection packages. Then a new reagent
		/// composite or calibrator is built from the bottle info and registered with the custom
		/// reagent rack.
		/// </summary>
		internal void UpdateBottlePosition(BottlePosition bottlePos, AbstractBottleInfo newContent)
		{
			if (bottlePos.PresentSolution != null)
			{
				lock(addCalibrationWorkPackagesCallList)
					for (int i = addCalibrationWorkPackagesCallList.Count - 1; i >= 0; i--)
					{
						CallContainer call = addCalibrationWorkPackagesCallList[i];
						if(call.DependentOnSample(bottlePos.PresentSolution))
							addCalibrationWorkPackagesCallList.RemoveAt(i);
					}

				mut.WaitOne();
				try
				{
					for (int i = activeWPs.Count - 1; i >= 0; i--)
					{
						WorkPackage workPackage = activeWPs[i];
						// Only injection packages are withdrawn here; other active packages stay
						// scheduled.
						if (workPackage is InjectionWP &&
							workPackage.DependentOnSample(bottlePos.PresentSolution))
						{
							theScheduler.WithdrawRequest(workPackage);
							activeWPs.RemoveAt(i);
						}
					}

					if (bottlePos.PresentSolution is ReagentComposite)
					{
						bottlePos.PresentSolution.SampleLocation = null;
						bottlePos.PresentSolution = null;

						// After the composite leaves its bottle, any custom-rack reagent with a
						// composite no longer found in any bottle position is removed from the
						// rack and from all lists. The break stops the scan of that reagent once
						// it has been removed, so the same index is not removed twice.
						for (int i = theMachine.theCustomReagentRack.theReagents.Count - 1; i >= 0; i--)
						{
							Reagent curReagent = theMachine.theCustomReagentRack.theReagents[i];
							foreach (ReagentComposite curReagentComposite in curReagent.theReagentComposite)
							{
								bool bFoundInMachine = false;
								foreach (BottlePosition curBottlePosition in theMachine.theCustomReagentRack.fCustomBottleLocations)
								{
									if (curReagentComposite.Equals(curBottlePosition.PresentSolution))
									{
										bFoundInMachine = true;
										break;
									}
								}
								if (!bFoundInMachine)
								{
									theMachine.theCustomReagentRack.theReagents.RemoveAt(i);

									while (theReagents.Contains(curReagent))
										theReagents.Remove(curReagent);
									while (theReagents_ForcedCalib.Contains(curReagent))
										theReagents_ForcedCalib.Remove(curReagent);

									while (requestedReagentCalibrations.Contains(curReagent))
										requestedReagentCalibrations.Remove(curReagent);
									while (userRequestedReagentCalibrations.Contains(curReagent))
										userRequestedReagentCalibrations.Remove(curReagent);
									break; // use next position
								}
							}
						}
					}
					else if (bottlePos.PresentSolution is Calibrator)
					{
						theCalibrators.Remove(((Calibrator)bottlePos.PresentSolution));
						bottlePos.PresentSolution.SampleLocation = null;
						if (!((Calibrator)bottlePos.PresentSolution).theCalibratorType.IsAutoControl)
							requestedReagentCalibrations.Clear();
						bottlePos.PresentSolution = null;
					}
				}
				finally
				{
					mut.ReleaseMutex();
				}
			}
			
			if (newContent is BottleInfo_ReagentComposite)
			{
				// Example: a code whose composite type has Capacity 500 yields a composite with
				// 500 left. A new reagent is then created at the bottle's priority, with insertion
				// time now and seal breakage at the bottle's start of use.
				ReagentCompositeType newReagentCompositeType = ReagentCompositeType.GetReagentCompositeTypeFromCode(newContent.SolutionIDCode);
				bottlePos.SetStepsAfterSensor((uint)newReagentCompositeType.StepsAfterSensor);
				DBController.GetUniqueInstance().UpdateBottlePosition_ReagentComposite(bottlePos.BottleNumber, newContent.SolutionIDCode, bottlePos.StartUsage);
				ReagentComposite newReagentComposite = new ReagentComposite();
				newReagentComposite.theReagentCompositeType = ReagentCompositeType.GetReagentCompositeTypeFromCode(newContent.SolutionIDCode);
				newReagentComposite.SetRemainingVolume(newReagentCompositeType.Capacity);
				newReagentComposite.SampleLocation = bottlePos;
				newReagentComposite.theRack = theMachine.theCustomReagentRack;
				
				Reagent newReagent = new Reagent();
				newReagent.theReagentType = newReagentCompositeType.theReagentType;
				newReagent.CalibrationPriority = bottlePos.Priority;
				newReagent.InsertionTime = DateTime.Now;
				newReagent.SealBreakageTime = bottlePos.StartUsage;
				newReagent.theReagentComposite.Add(newReagentComposite); // create new reagent for the composite

				newReagent.theReagentType = newReagentCompositeType.theReagentType;
				newReagent.LotNumber = theMachine.GetLotForReagent(newReagent.theReagentType.theAnalyte.Code);

				// Added without a status run info, unlike reagents added through AddRack.
				theReagents.Add(newReagent);

				theMachine.theCustomReagentRack.AttachCustomBottle(newReagent, bottlePos, newReagentComposite);
				// A new custom bottle marks the custom rack as not mixed.
				theMachine.theCustomReagentRack.HasBeenMixed = false;
			}
			else if (newContent is BottleInfo_Calibrator)
			{
				CalibratorType newCalibratorType = CalibratorType.GetCalibratorTypeFromCode(newContent.SolutionIDCode);
				bottlePos.SetStepsAfterSensor((uint)newCalibratorType.StepsAfterSensor);
				DBController.GetUniqueInstance().UpdateBottlePosition_Calibrator(bottlePos.BottleNumber, newContent.SolutionIDCode, bottlePos.StartUsage);
				Calibrator newCalibrator = new Calibrator();
				newCalibrator.theCalibratorType = newCalibratorType;
				newCalibrator.SetRemainingVolume(newCalibratorType.Capacity);
				newCalibrator.SampleLocation = bottlePos;
				newCalibrator.theRack = theMachine.theCustomReagentRack;
				bottlePos.PresentSolution = newCalibrator;
				
				theCalibrators.Add(newCalibrator);

				theMachine.theCustomReagentRack.AttachCustomBottle(null, bottlePos, newCalibrator);
			}
		}

		/// <summary>
		/// Starts one calibration. The reagent is marked in progress and the calibration is created
		/// from the factory at the reagent type's current linearity interval. Its order is the
		/// number of calibrations before it, and it is stored in the database unless the rack is a
		/// production rack. The first injection package is then requested. Throws when the
		/// calibrator has no rack or rack holder.
		/// </summary>
		protected Calibration AddCalibrationWorkPackages(Reagent aReagent, Calibrator aCalibrator, byte priority, bool shallRunInProduction)
		{
			NewReagentCalibrationInProgress(aReagent);
			Rack rack = aCalibrator.theRack;
			if (rack == null || rack.theRackHolder == null)
				throw new Exception("ReagentSet or RackHolder not assigned ! code ma2389j0as");
			
			Calibration theCalibration = theCalibrationFactory.GetCalibration(aReagent, aCalibrator, aReagent.theReagentType.theLinearityInterval);
			theCalibration.PriorityDelta = priority;
			theCalibration.ShallRunInProduction = shallRunInProduction;

			// Example: a reagent with 3 earlier calibrations gets order 3 before this one is
			// appended.
			theCalibration.calibrationOrder = aReagent.theCalibrations.Count;
			aReagent.AddCalibration(theCalibration);
			if (!rack.IsProductionRack)
			{
				if (rack is ReagentSet)
				{
					ReagentSet rs = rack as ReagentSet;
					theCalibration.IdentifierInDB = DBController.GetUniqueInstance().AddCalibration((int)rs.TypeCode,
						(int)rs.IndividualCode, rs.ExpireDate, aReagent.theReagentType.Code, aReagent.theReagentType.theLinearityInterval.Name,
						theCalibration.timestamp, theCalibration.calibrationOrder);
				}
				else
				{
					theCalibration.IdentifierInDB = DBController.GetUniqueInstance().AddCalibration(aReagent.theReagentType.Code, aReagent.theReagentType.theLinearityInterval.Name,
						theCalibration.timestamp, theCalibration.calibrationOrder);
				}
			}

			// The calibration decides whether its sequence opens with a blank or with a calibrator
			// injection; later steps follow from InjectionCompleted.
			if (theCalibration.PerformBlankInjectionFirst())
				CreateBlankInjectionWP(theCalibration);
			else
				CreateCalibratorInjectionWP(theCalibration);

			return theCalibration;
		}

		/// <summary>
		/// Checked before each injection is requested, so a calibration whose calibrator or reagent
		/// was removed issues no further packages.
		/// </summary>
		private bool CalibratorAndReagentStillPresent(Calibration aCalibration)
		{
			mut.WaitOne();
			try
			{
				return theCalibrators.Contains(aCalibration.theCalibrator)
					&& (theReagents.Contains(aCalibration.theReagent) || theReagents_ForcedCalib.Contains(aCalibration.theReagent));
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		private void CreateBlankInjectionWP(Calibration aCalibration)
		{
            if (!CalibratorAndReagentStillPresent(aCalibration)) return;

			BlankInjectionWP ibwp = new BlankInjectionWP(true, false);
			ibwp.theCalibration = aCalibration;
			ibwp.theReagent = aCalibration.theReagent;
			ibwp.theLinearityInterval = aCalibration.theLinearityInterval;
			
			// Both injection kinds use the same fixed base plus the calibration's delta, so
			// calibrations are ordered among themselves by the 0–255 delta chosen in DoCheckStatus
			// or ForceCalibrationSynchronous.
			ibwp.Priority = aCalibration.PriorityDelta + 3060;

			ibwp.ShallRunInProductionState = aCalibration.ShallRunInProduction;
			// The blank comes from the wash bin registered by the most recent rack with one.
			ibwp.theSample = theBlankSample;
			NewWorkPackageActive(ibwp);
			LogMaster.AddToLog(262144, string.Format("BlankInjectionWP requested {0}", aCalibration.theReagent.theReagentType.Code));
			theScheduler.RequestWork(ibwp, this);
		}
		
		private void CreateCalibratorInjectionWP(Calibration aCalibration)
		{
            if (!CalibratorAndReagentStillPresent(aCalibration)) return;

			CalibratorInjectionWP ibwp = new CalibratorInjectionWP();
			ibwp.theCalibration = aCalibration;
			ibwp.theReagent = aCalibration.theReagent;
			ibwp.theLinearityInterval = aCalibration.theLinearityInterval;

			ibwp.Priority = aCalibration.PriorityDelta + 3060;

			ibwp.ShallRunInProductionState = aCalibration.ShallRunInProduction;
			// Uses the calibrator the calibration was created with.
			ibwp.theSample = aCalibration.theCalibrator;
			NewWorkPackageActive(ibwp);
			LogMaster.AddToLog(262144, string.Format("CalibratorInjectionWP requested {0}", aCalibration.theReagent.theReagentType.Code));
			theScheduler.RequestWork(ibwp, GetUniqueInstance());
		}

		/// <summary>
		/// Moves a calibration one step after each injection. A valid calibration completes,
		/// another blank or calibrator injection is requested if the calibration needs one, and
		/// otherwise it completes as failed. Throws if the package is neither a blank nor a
		/// calibrator injection.
		/// </summary>
		private void InjectionCompleted(InjectionWP theWP)
		{
			Calibration aCalibration = null;
			if (theWP is BlankInjectionWP)
				aCalibration = ((BlankInjectionWP)theWP).theCalibration;
			else if (theWP is CalibratorInjectionWP)
				aCalibration = ((CalibratorInjectionWP)theWP).theCalibration;

			if (aCalibration == null)
				throw new Exception("Calibration is null - error! code lamksn89123");

			if (aCalibration.Valid())
			{
				ReagentCalibrationHasBeenCompleted(theWP.theReagent, aCalibration);
				return;
			}

			if (aCalibration.NeedAnotherBlankInjection())
			{
				CreateBlankInjectionWP(aCalibration);
				return;
			}

			if (aCalibration.NeedAnotherCalibrationInjection())
			{
				CreateCalibratorInjectionWP(aCalibration);
				return;
			}

			ReagentCalibrationHasBeenCompleted(theWP.theReagent, aCalibration);
		}

		/// <summary>
		/// Set by Recalibrate and cleared at the end of DoCheckStatus. During one check it
		/// overrides both the still-valid shortcut and the stop rule.
		/// </summary>
		private bool _recalibrateRequested = false;
		/// <summary>
		/// A user request wins unless that reagent is already in progress. A valid calibration
		/// newer than the calibration interval returns false, except once after a reagent has been
		/// loaded for RACK_INSERTION_RECALIBRATION_TIME, which returns true with
		/// insertRecalibration set. Any other case requests a calibration unless one is already in
		/// progress.
		/// </summary>
		private bool ShouldRecalibrate(Reagent aReagent, out bool insertRecalibration)
		{
			insertRecalibration = false;

			mut.WaitOne();
			try
			{
				if (userRequestedReagentCalibrations.Contains(aReagent))
					return !requestedReagentCalibrations.Contains(aReagent);
			}
			finally
			{
				mut.ReleaseMutex();
			}

			DateTime shouldExpireFrom = DateTime.Now.Subtract(aReagent.theReagentType.CalibrationInterval);

			DateTime timeLastComplete;
			if ((!_recalibrateRequested) && (CalibrationIsStillValid(aReagent, out timeLastComplete))
				&& (timeLastComplete.Ticks > shouldExpireFrom.Ticks))
			{
				// Example: loaded at 10:00 with a valid calibration from 09:30; at 10:41 the
				// 40-minute mark has passed, so a recalibration is requested and DoCheckStatus
				// sets InsertionTime to MaxValue to make it a one-time event.
				if (aReagent.InsertionTime != DateTime.MaxValue)
					if (aReagent.InsertionTime.Add(RACK_INSERTION_RECALIBRATION_TIME) < DateTime.Now
						&& RACK_INSERTION_RECALIBRATION_TIME.TotalMinutes > 0)
					{
						insertRecalibration = true;
						return true;
					}
				return false;
			}

			mut.WaitOne();
			try
			{
				return !requestedReagentCalibrations.Contains(aReagent);
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		/// <summary>
		/// Valid means: the latest complete calibration is younger than
		/// MaxAllowedCalibrationInterval, succeeded, is later than the last cannula replacement,
		/// and the reagent has not expired. timeLastComplete is that calibration's time, or
		/// MinValue when there is none.
		/// </summary>
		private bool CalibrationIsStillValid(Reagent aReagent, out DateTime timeLastComplete)
		{
			DateTime aDate = DateTime.Now.Subtract(aReagent.theReagentType.MaxAllowedCalibrationInterval);

			Calibration latest = aReagent.GetLatestCompleteCalibration();
			if (latest != null)
			{
				timeLastComplete = latest.timestamp;
				return (latest.timestamp.Ticks > aDate.Ticks)
					&& latest.Valid()
					&& (timeLastComplete > cannulaReplaceTime)
					&& (aReagent.ObtainedExpireDate > DateTime.Now);
			}

			timeLastComplete = DateTime.MinValue;
			return false;
		}

		/// <summary>
		/// Walks the calibrations from the end of the list, looking only at the current linearity
		/// interval. A valid one ends the walk, and the answer is whether the reagent has expired.
		/// Calibrations still waiting for injections are skipped, and one at or before the cannula
		/// replacement ends the count. Each other finished failure counts as an error.
		/// </summary>
		private bool ShouldStopCalibrating(Reagent aReagent)
		{
			if (_recalibrateRequested)
				return false;

			int noOfErrors = 0;

			lock (aReagent.theCalibrations)
				for (int i = aReagent.theCalibrations.Count - 1; i >= 0; i--)
				{
					Calibration calibration = aReagent.theCalibrations[i];
					if (calibration.theLinearityInterval.Equals(aReagent.theReagentType.theLinearityInterval))
					{
						if (calibration.Valid())
							return aReagent.ObtainedExpireDate < DateTime.Now;
						if (!(calibration.NeedAnotherBlankInjection()) && !(calibration.NeedAnotherCalibrationInjection()))
						{
							if (calibration.timestamp <= cannulaReplaceTime)
								break;
							noOfErrors++;
							// Example with MaximumCalibrationRetries 1: two failures in a row stop
							// calibration until a full CalibrationInterval has passed since the
							// older one, or until the user asks for the analyte.
							if (noOfErrors > MaximumCalibrationRetries)
							{
								mut.WaitOne();
								try
								{
									// The whole calibration interval is added.
									if (DateTime.Now > calibration.timestamp.Add(calibration.theReagent.theReagentType.CalibrationInterval))
										return false;
									else
										return !userRequestedReagentCalibrations.Contains(aReagent);
								}
								finally
								{
									mut.ReleaseMutex();
								}
							}
						}
					}
				}

			return (aReagent.ObtainedExpireDate < DateTime.Now);
		}

		/// <summary>
		/// Sets a new reference time, so every existing calibration stops counting as valid and
		/// past failures stop counting toward the stop rule.
		/// </summary>
		internal void CannulaReplaced()
		{
			cannulaReplaceTime = DateTime.Now;
		}

		/// <summary>
		/// Returns the first calibrator that is not an auto-control, or null; DoCheckStatus uses it
		/// for every reagent in one pass.
		/// </summary>
		private Calibrator GetCalibrator()
		{
			mut.WaitOne();
			try
			{
				foreach (Calibrator calibrator in theCalibrators)
				{
					if (!calibrator.theCalibratorType.IsAutoControl)
						return calibrator;
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}
			return null;
		}
		
		/// <summary>
		/// The flag affects only the next status check, which resets it.
		/// </summary>
		internal void Recalibrate()
		{
			_recalibrateRequested = true;
			ForceCheckStatus();
		}

		/// <summary>
		/// Queues a user request for the first reagent of the analyte and starts a check; an
		/// unknown analyte leaves everything unchanged.
		/// </summary>
		internal void Recalibrate(string analyteCode)
		{
			Analyte an = Analyte.GetAnalyteFromCode(analyteCode);
			mut.WaitOne();
			try
			{
				foreach (Reagent aReagent in theReagents)
					if (aReagent.theReagentType.theAnalyte.Equals(an))
					{
						if (!userRequestedReagentCalibrations.Contains(aReagent))
							userRequestedReagentCalibrations.Add(aReagent);
						ForceCheckStatus();
						return;
					}
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		internal void ResetHistory()
		{
			mut.WaitOne();
			try
			{
				foreach (Reagent aReagent in theReagents)
					aReagent.ResetHistory();
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}
		
		/// <summary>
		/// Resets only the first reagent found for the analyte.
		/// </summary>
		internal void ResetHistory(string analyteCode)
		{
			Analyte an = Analyte.GetAnalyteFromCode(analyteCode);
			mut.WaitOne();
			try
			{
				foreach (Reagent aReagent in theReagents)
					if (aReagent.theReagentType.theAnalyte.Equals(an))
					{
						aReagent.ResetHistory();
						return;
					}
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}
		
		/// <summary>
		/// Blocks the calling thread until one calibration of aReagent finishes. The calibrator is
		/// added only for the duration if it was unknown, and the reagent goes into the forced list
		/// so the presence check accepts it. The calibration runs at priority delta 255 and is
		/// allowed in production.
		/// </summary>
		internal void ForceCalibrationSynchronous(Calibrator aCalibrator, Reagent aReagent, out Calibration resultingCalibration)
		{
			bool added = !theCalibrators.Contains(aCalibrator);
			if (added)
				theCalibrators.Add(aCalibrator);
			
			theReagents_ForcedCalib.Add(aReagent);

			resultingCalibration = AddCalibrationWorkPackages(aReagent, aCalibrator, 255, true);

			// Polls once a second and returns only when the reagent has left
			// requestedReagentCalibrations, through ReagentCalibrationHasBeenCompleted or the
			// give-up branch of PerformAction.
			while (true)
			{
				Thread.Sleep(1000);

				mut.WaitOne();
				try
				{
					if (!requestedReagentCalibrations.Contains(aReagent))
					{
						if (added)
							theCalibrators.Remove(aCalibrator);
						theReagents_ForcedCalib.Remove(aReagent);
						return;
					}
				}
				finally
				{
					mut.ReleaseMutex();
				}
			}
		}
		
		/// <summary>
		/// One pass of the calibration policy over all reagents. Starting calibrations is deferred
		/// until after the mutex is released, and run information is dispatched outside it as well.
		/// </summary>
		protected override void DoCheckStatus()
		{
			lock (addCalibrationWorkPackagesCallList)
				addCalibrationWorkPackagesCallList = new List<CallContainer>();
			
			List<RunInfo> rif = new List<RunInfo>();

			mut.WaitOne();
			try
			{
				Calibrator theCalibrator = GetCalibrator();

				if (theCalibrator != null)
					LogMaster.AddToLog(2097152, string.Format("Checking Calibration status. {0} reagents to be checked, {1} requested calibrations in queue. Calibrator found", theReagents.Count, requestedReagentCalibrations.Count));
				else
					LogMaster.AddToLog(2097152, string.Format("Checking Calibration status. {0} reagents to be checked, {1} requested calibrations in queue. Calibrator NOT found", theReagents.Count, requestedReagentCalibrations.Count));

				foreach (Reagent thisReagent in theReagents)
				{
					bool insertRecalibration = false;
					if (!(ShouldStopCalibrating(thisReagent)) && (theCalibrator != null) 
                        && (ShouldRecalibrate(thisReagent, out insertRecalibration)))
					{
						LogMaster.AddToLog(2097152, string.Format("{0} needs to be calibrated", thisReagent.theReagentType.Code));

						if (insertRecalibration)
							thisReagent.InsertionTime = DateTime.MaxValue;

						DateTime until;
						// A reagent that is still valid but past its regular interval is
						// recalibrated at its own priority. A reagent without a valid calibration
						// gets a boost of 10, capped at 255 to fit a byte. Example: priority 250
						// gives 260, which is cut to 255.
						if (CalibrationIsStillValid(thisReagent, out until))
							lock (addCalibrationWorkPackagesCallList)
								addCalibrationWorkPackagesCallList.Add(new CallContainer(thisReagent, theCalibrator, (thisReagent.CalibrationPriority))); // recalibration earlier
						else
						{
							int thePriority = thisReagent.CalibrationPriority + 10;
							if (thePriority > 255)
								thePriority = 255;
							lock (addCalibrationWorkPackagesCallList)
								addCalibrationWorkPackagesCallList.Add(new CallContainer(thisReagent, theCalibrator, (byte)thePriority));
						}
					}

					if (thisReagent.ObtainedExpireDate < DateTime.Now.Add(ReagentExpireWarningTime))
					{
						ReagentWarningTimeRI rwri = new ReagentWarningTimeRI();
						rwri.ReagentCode = thisReagent.theReagentType.Code;
						rwri.RemainingTime = thisReagent.ObtainedExpireDate.Subtract(DateTime.Now);
						rif.Add(rwri);
					}
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}

			// Cleared after the pass so that one Recalibrate call forces exactly one check.
			_recalibrateRequested = false;

			foreach (RunInfo ri in rif)
				theViewController.DispatchRunInformation(ri);

			// Runs the queued calls while holding the list lock, so ReleaseRack and
			// UpdateBottlePosition cannot remove entries halfway through.
			lock (addCalibrationWorkPackagesCallList)
			foreach (CallContainer call in addCalibrationWorkPackagesCallList)
			{
				call.DoCall();
			}
		}

		/// <summary>
		/// Builds a snapshot of one reagent. Remaining injections are the smallest count any
		/// composite still allows. The fill level comes from the first composite, and the state is
		/// Expired (stopped), Calibrated (with the next due time), Failed, or FirstTime (due now).
		/// </summary>
		protected CalibrationStatus GetCalibrationStatus(Reagent aReagent)
		{
			mut.WaitOne();
			try
			{
				CalibrationStatus currentCalibration = new CalibrationStatus();
				currentCalibration.ReagentCode = aReagent.theReagentType.Code;
				currentCalibration.AnalyteCode = aReagent.theReagentType.theAnalyte.Code;
				currentCalibration.ObtainedExpireDate = aReagent.ObtainedExpireDate;
				// Starts at int.MaxValue so that the first composite always lowers it.
				int remPerReagComp = int.MaxValue;
				
				foreach (ReagentComposite reagC in aReagent.theReagentComposite)
					if ((long)(ulong)(reagC.RemainingVolume / reagC.theReagentCompositeType.GetVolumePerInjection(aReagent.theReagentType.theLinearityInterval))
						< remPerReagComp)
						remPerReagComp = (int)
							(reagC.RemainingVolume / reagC.theReagentCompositeType.GetVolumePerInjection(aReagent.theReagentType.theLinearityInterval));

				currentCalibration.RemainingInjections = remPerReagComp;
				
				// Example: 300 left of 800 gives 0.375, which is not below 0.375 and so shows as
				// Part_1_2; 0 remaining injections shows Empty whatever the fraction.
				double part = aReagent.theReagentComposite[0].RemainingVolume;
				part /= aReagent.theReagentComposite[0].theReagentCompositeType.Capacity;
				if (currentCalibration.RemainingInjections <= 0)
					currentCalibration.RemainingPart = CalibrationStatus.RemainingPartEnum.Empty;
				else if (part < 0.375)
					currentCalibration.RemainingPart = CalibrationStatus.RemainingPartEnum.Quarter;
				else if (part < 0.625)
					currentCalibration.RemainingPart = CalibrationStatus.RemainingPartEnum.Part_1_2;
				else if (part < 0.875)
					currentCalibration.RemainingPart = CalibrationStatus.RemainingPartEnum.ThreeQuarters;
				else
					currentCalibration.RemainingPart = CalibrationStatus.RemainingPartEnum.Full;
				
				if (aReagent.theReagentComposite[0].theRack is ReagentSet)
					currentCalibration.RackCode = ((ReagentSet)aReagent.theReagentComposite[0].theRack).RackCode;
				else
					currentCalibration.RackCode = "";

                DateTime calTime = DateTime.MinValue;
                if (ShouldStopCalibrating(aReagent))
                {
                    currentCalibration.Status = CalibrationStatus.CalibrationState.Expired;
                    currentCalibration.NextScheduledCalibration = DateTime.MinValue;
                }
                else if (CalibrationIsStillValid(aReagent, out calTime))
                {
                    currentCalibration.Status = CalibrationStatus.CalibrationState.Calibrated;
                    currentCalibration.NextScheduledCalibration = calTime.Add(aReagent.theReagentType.CalibrationInterval);
                }
                else
                {
                    Calibration latestCalibration = aReagent.GetLatestCompleteCalibration();
                    if (latestCalibration != null && !latestCalibration.Valid())
                        currentCalibration.Status = CalibrationStatus.CalibrationState.Failed;
                    else
                        currentCalibration.Status = CalibrationStatus.CalibrationState.FirstTime;

                    currentCalibration.NextScheduledCalibration = DateTime.Now;
                }

				currentCalibration.CalibrationTime = calTime;

				return currentCalibration;
			}
			finally
			{
				mut.ReleaseMutex();
			}
		}

		/// <summary>
		/// Returns one CalibrationStatus per known reagent, built under the mutex so the list
		/// matches a single moment.
		/// </summary>
		internal ArrayList GetCalibrationStatus()
		{
			ArrayList currentCalibrationList = new ArrayList();
			mut.WaitOne();
			try
			{
				foreach (Reagent aReagent in theReagents)
				{
					currentCalibrationList.Add(GetCalibrationStatus(aReagent));
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}
			return currentCalibrationList;
		}
		
		internal Reagent GetReagent(Analyte anAnalyte)
		{
			return GetReagent(anAnalyte, true);
		}

		/// <summary>
		/// Returns the first reagent for the analyte. With mustBeCalibrated it skips reagents
		/// without a valid calibration and takes the next match, and returns null when none
		/// qualifies.
		/// </summary>
		internal Reagent GetReagent(Analyte anAnalyte, bool mustBeCalibrated)
		{
			mut.WaitOne();
			try
			{
				foreach (Reagent reagent in theReagents)
				{
					if (reagent.theReagentType.theAnalyte.Equals(anAnalyte))
					{
						if (mustBeCalibrated)
						{
							DateTime dt;
							if (CalibrationIsStillValid(reagent, out dt))
								return reagent;
						}
						else
							return reagent;
					}
				}
			}
			finally
			{
				mut.ReleaseMutex();
			}

			return null;
		}

		/// <summary>
		/// Without includeStoppedReagents, reagents that ShouldStopCalibrating excludes are left
		/// out.
		/// </summary>
		internal List<Reagent> GetPresentAnalytes(bool includeStoppedReagents)
		{
			List<Reagent> ret = new List<Reagent>();
			mut.WaitOne();
			try
			{
				foreach (Reagent reagent in theReagents)
					if (includeStoppedReagents || !ShouldStopCalibrating(reagent))
						ret.Add(reagent);
			}
			finally
			{
				mut.ReleaseMutex();
			}

			return ret;
		}
		
		/// <summary>
		/// Only acts when a reagent of the analyte is loaded; the status notice and the new check
		/// pick up the changed interval.
		/// </summary>
		internal void LinearityIntervalChanged(Analyte anAnalyte, LinearityInterval aLinearityInterval)
		{
			Reagent reag = GetReagent(anAnalyte, false);
			if (reag != null)
			{
				SendCalibrationStatusRunInfo(reag);
				ForceCheckStatus();
			}
		}

		public override void PerformAction(WorkPackage aWorkPackage)
		{
			// The package leaves the active list as it starts, so that a retry or an abort that requests it again keeps it there.
			WorkPackageHasBeenCompleted(aWorkPackage);
			{
				// Only injection packages go through retry and error handling; other packages are
				// simply executed.
				if (aWorkPackage is InjectionWP)
				{
					ViewFacade vf = ViewFacade.GetUniqueInstance();
					vf.DispatchRunInformation(new CalibratingRI(true, (aWorkPackage as InjectionWP).theReagent.theReagentType.Code));
					try
					{
						aWorkPackage.Execute();

						InjectionCompleted((InjectionWP)aWorkPackage);
					}
					catch (WorkPackageAbortedException waae)
					{
						// Aborts propagate so that the scheduler can call WorkPackageAborted,
						// which requests the package again.
						throw waae;
					}
					catch (NullReferenceException)
					{
						// After a null reference the calibration still tries to move on to its
						// next step; any failure in that attempt is swallowed.
						try
						{
							LogMaster.AddToLog(28907024, "NullRef. Code:asj1239has");
							InjectionCompleted((InjectionWP)aWorkPackage);
							LogMaster.AddToLog(28907024, "NullRef - InjectionCompleted. ");
						}
						catch
						{ }
					}
					catch (Exception e)
					{
						if (!(e is HardwareException))
						{
							LogMaster.AddToLog(1, string.Format("Software exception in CalibrationManager.PerformAction(...): {0}", e.Message));
							LogMaster.AppendServiceLog( string.Format("SW exc. in CalibrationManager.PerformAction(...): {0}", e.Message));
						}
						
						if (e is ProcessException)
						{
							LogMaster.AddToLog(1, string.Format("Process exception in CalibrationManager.PerformAction(...): {0}", e.Message));
							LogMaster.AppendServiceLog(string.Format("{0} Process exc.: {1}", DateTime.Now.ToString("yyMMdd HH:mm"), e.Message));
						}
						
						if (e is AirGapIssueException)
						{
							LogMaster.AddToLog(1, string.Format("Air Gap Issue exception in CalibrationManager.PerformAction(...): {0}", e.Message));
							if (theMachine.ShowAirGapIssues) LogMaster.AppendServiceLog(string.Format("{0} Air Gap Issue exc.: {1}", DateTime.Now.ToString("yyMMdd HH:mm"), e.Message));
						}
						
						// Air-gap issues create an error report only when the machine is set to
						// show them.
						if(!(e is AirGapIssueException) || (e is AirGapIssueException && theMachine.ShowAirGapIssues))
							theMachine.theErrorHandler.AddErrorReport(new InjectionProcessError( ((InjectionWP)aWorkPackage).theReagent.theReagentType.theAnalyte.Code),this,0);
						
						aWorkPackage.AttemptNo++;

						// When air-gap issues are not processed, the injection counts as done and
						// the counter is set to 3 so that it is not retried.
						if(!theMachine.ProcessAirGapIssues && (e is AirGapIssueException))
						{
							InjectionCompleted((InjectionWP)aWorkPackage);
							aWorkPackage.AttemptNo = 3;
						}

						// Packages whose counter is still 2 or below are requested again; at 3 the
						// calibration is abandoned.
						if (aWorkPackage.AttemptNo <= 2)
						{
							NewWorkPackageActive(aWorkPackage);
							theScheduler.RequestWork(aWorkPackage, this);
							LogMaster.AddToLog(512, string.Format("Requested InjectionWP again. Reagent Code = {0}, attempt no = {1}", ((InjectionWP)aWorkPackage).theReagent.theReagentType.theAnalyte.Code, aWorkPackage.AttemptNo.ToString()));
						}
						else if (theMachine.ProcessAirGapIssues || !(e is AirGapIssueException))
						{
							mut.WaitOne();
							try
							{
								requestedReagentCalibrations.Remove(((InjectionWP)aWorkPackage).theReagent);
							}
							finally
							{
								mut.ReleaseMutex();
							}
						}
					}
					finally
					{
						// Always closes the calibrating indication opened before execution,
						// whether the injection succeeded, failed or was aborted.
						vf.DispatchRunInformation(new CalibratingRI(false, (aWorkPackage as InjectionWP).theReagent.theReagentType.Code));
					}
				}
				else
				{
					aWorkPackage.Execute();
				}
			}
		}

		/// <summary>
		/// Puts the aborted package back into activeWPs and asks the scheduler to run it again
		/// unchanged.
		/// </summary>
		public override void WorkPackageAborted(WorkPackage aWorkPackage)
		{
			NewWorkPackageActive(aWorkPackage);
			theScheduler.RequestWork(aWorkPackage, this);
		}

		public void GetCalibrationFactors(Analyte anAnalyte, out double[] factorsMean, out double[] factors1, out double[] factors2, out DateTime[] calibrationTimes, out bool[] calibrationSuccess, out ViewLibrary.Enumerations.CalibrationOutcome[] calibrationStatus)
		{
			int blankInjections, calibratorInjections;
			GetCalibrationFactors(anAnalyte, out factorsMean, out factors1, out factors2, out calibrationTimes, out calibrationSuccess, out calibrationStatus, out blankInjections, out calibratorInjections);
		}

		/// <summary>
		/// Uses the last reagent matching the analyte. The arrays hold one entry per finished
		/// calibration, in list order, while the injection counts add up results over all
		/// calibrations. With no reagent or no finished calibration, every array is empty and both
		/// counts stay 0.
		/// </summary>
		public void GetCalibrationFactors(Analyte anAnalyte, out double[] factorsMean, out double[] factors1, out double[] factors2, out DateTime[] calibrationTimes, out bool[] calibrationSuccess, out ViewLibrary.Enumerations.CalibrationOutcome[] calibrationStatus, out int blankInjections, out int calibratorInjections)
		{
			Reagent theReagent = null;
			
			mut.WaitOne();
			try
			{
				foreach (Reagent reagent in theReagents)
					if (reagent.theReagentType.theAnalyte.Equals(anAnalyte))
						theReagent = reagent;
			}
			finally
			{
				mut.ReleaseMutex();
			}

			blankInjections = 0;
			calibratorInjections = 0;
			
			int calibrations = 0;
			if (theReagent != null)
				foreach (Calibration cal in theReagent.theCalibrations)
					if (!(cal.NeedAnotherBlankInjection()) && !(cal.NeedAnotherCalibrationInjection()))
						calibrations++;

			factorsMean = new double[calibrations];
			factors1 = new double[calibrations];
			factors2 = new double[calibrations];
			calibrationTimes = new DateTime[calibrations];
			calibrationSuccess = new bool[calibrations];
			calibrationStatus = new ViewLibrary.Enumerations.CalibrationOutcome[calibrations];
			if (calibrations == 0) return;

			// Holds the calibrations list lock while filling, as ShouldStopCalibrating does while
			// reading it.
			lock (theReagent.theCalibrations)
			{
				int i = 0;
				foreach (Calibration cal in theReagent.theCalibrations)
				{
					blankInjections += cal.BlankInjectionResults.Count;
					calibratorInjections += cal.CalibratorInjectionResults.Count;
					if (!(cal.NeedAnotherBlankInjection()) && !(cal.NeedAnotherCalibrationInjection()))
					{
						factorsMean[i] = cal.CalibrationFactor;
						factors1[i] = cal.CalibrationFactorFirst;
						factors2[i] = cal.CalibrationFactorSecond;
						calibrationTimes[i] = cal.timestamp;
						calibrationSuccess[i] = cal.Valid();
						calibrationStatus[i] = cal.CalibrationStatus;
						i++;
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// A deferred AddCalibrationWorkPackages call that DoCheckStatus collects and ReleaseRack
		/// and UpdateBottlePosition can cancel before it runs.
		/// </summary>
		private class CallContainer
		{
			Reagent theReagent;
			Calibrator theCalibrator;
			byte thePriority;

			internal CallContainer(Reagent aReagent, Calibrator aCalibrator, byte aPriority)
			{
				theReagent = aReagent;
				theCalibrator = aCalibrator;
				thePriority = aPriority;
			}

			/// <summary>
			/// A call depends on a rack only through its calibrator's rack.
			/// </summary>
			internal bool DependentOnRack(Rack aRack)
			{
				return theCalibrator.theRack.Equals(aRack);
			}

			/// <summary>
			/// Matches by reference against the reagent's composites and against the calibrator.
			/// </summary>
			internal bool DependentOnSample(Sample aSample)
			{
				foreach (ReagentComposite o in theReagent.theReagentComposite)
					if (o == aSample)
						return true;

				return theCalibrator == aSample;
			}
		
			/// <summary>
			/// Auto-control calibrators never start a calibration, and calls made from here never
			/// run in production.
			/// </summary>
			internal void DoCall()
			{
				if(!theCalibrator.theCalibratorType.IsAutoControl)
					CalibrationManager.GetUniqueInstance().AddCalibrationWorkPackages(theReagent, theCalibrator, thePriority, false);
			}
		}
	}
}
