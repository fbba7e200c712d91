/*
 * Tracks the manual control vials and auto-control bottles loaded on the machine, and turns them
 * into control-measurement work packages for the shared scheduler. AddRack, ReleaseRack and
 * UpdateBottlePosition keep the two sample lists current. DoCheckStatus scans those lists, asks
 * the auto-control strategy which sample and analyte pairs are due, and requests a package for
 * each one that is not already active. PerformAction executes the packages, requeues failures up
 * to an attempt limit, stores results in the database and reports progress to the view.
 * _activeWorkPackages records what is queued; wherever a sample list and _activeWorkPackages are
 * both locked, the sample list is taken first. The strategy object must exist before TimeChanged,
 * SetAutoControlInterval or any RunAutoControlsNow call, and DoCheckStatus creates a six-hour
 * default if none was set.
 */
using System;
using System.Collections.Generic;
using MILEDEX.WorkPackages;
using MILEDEX.Chemistry;
using MILEDEX.AutoControlSamples;
using MILEDEX.DeviceProxies;
using MILEDEX.CannulaStop;
using MILEDEX.RunInformation;
using MILEDEX.IscusErrors;
using MILEDEX.CoreLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Exceptions;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.Common;
using MILEDEX.SeriesBase;

namespace MILEDEX.Scheduling
{
    class QCManager : ActiveManager
    {
        /// <summary>
        /// Null until the first GetUniqueInstance call, which creates it.
        /// </summary>
        static QCManager uniqueInstance = null;
        /// <summary>
        /// Attempt ceiling shared by every retry path: a package whose AttemptNo is 1 or 2 is
        /// requeued with AttemptNo raised by one, while at 3 or above an AnalyzeFailedError is
        /// reported instead.
        /// </summary>
        readonly int MAXIMUM_ALLOWED_NO_OF_TRIES_FOR_ANALYSIS = 2;
        Machine theMachine = Machine.GetUniqueInstance();
        /// <summary>
        /// Manual control vials found in added racks. DoCheckStatus creates packages from them, and
        /// AddRack drops any entry whose Valid has turned false.
        /// </summary>
        List<ControlSample> _presentControlSamples = new List<ControlSample>();
        /// <summary>
        /// Auto-control samples taken from rack auto-control locations, custom bottle positions and
        /// bottle updates. The strategy is asked about each of them for every available analyte.
        /// </summary>
        List<AutoControlSample> _autoControlSamples = new List<AutoControlSample>();
        /// <summary>
        /// Control packages that have been requested and not yet finished. It prevents duplicate
        /// requests, lets packages be withdrawn when their sample goes away, and is where priority
        /// is raised on demand.
        /// </summary>
        List<WorkPackage> _activeWorkPackages = new List<WorkPackage>();
        /// <summary>
        /// When set, an unprepared reagent composite in an added rack, or a new reagent composite
        /// bottle, triggers RunAutoControlsNow for that analyte.
        /// </summary>
        bool _runAutoControlsOnReagentChange;
        /// <summary>
        /// Time of the last service-check request; MinValue makes the next DoCheckStatus request
        /// one at once.
        /// </summary>
        DateTime lastServiceCheck = DateTime.MinValue;
        /// <summary>
        /// Decides when each auto-control is due and whether CLIA approval holds; null until
        /// SetAutoControlStrategy or the first DoCheckStatus sets it.
        /// </summary>
        internal AbstractAutoControlSampleStrategy autoControlStrategy = null;
        /// <summary>
        /// CLIA settings written by SetUsage and read only by MayRunAnalyte.
        /// </summary>
        bool CLIAIsActive;
        bool CheckLowControls;
        bool CheckNormalControls;
        bool CheckElevatedControls;

        /// <summary>
        /// Private, so the only instance comes from GetUniqueInstance.
        /// </summary>
        private QCManager() { }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        internal static QCManager GetUniqueInstance()
        {
            if (uniqueInstance == null) uniqueInstance = new QCManager();
            return uniqueInstance;
        }

        /// <summary>
        /// Allows differentiation of AutoContorls with repect to critical, or other purposes
        /// </summary>
        /// <param name="interval">Timespan between subsequent ctrl samples</param>
        public void SetAutoControlStrategy(TimeSpan interval)
        {
            // The machine's usage filter picks the strategy class. Calling this again replaces the
            // previous strategy object with a new one built for the given interval.
            if (theMachine.UsageFilter == (int)UsageFilter.CLIA)
            {
                autoControlStrategy = new AutoControlSampleStrategy_CLIA(interval);
            }
            else
            {
                autoControlStrategy = new AutoControlSampleStrategy_Default(interval);
            }
        }


        internal bool RunAutoControlsOnReagentChange
        {
            get { return _runAutoControlsOnReagentChange; }
            set { _runAutoControlsOnReagentChange = value; }
        }

        internal override void TimeChanged(TimeSpan newTimeMinusOldTime)
        {
            // Resetting lastServiceCheck to MinValue makes the next DoCheckStatus request a
            // service check, however far the clock moved. The time delta is then passed on to the
            // strategy, which must not be null at this point.
            base.TimeChanged(newTimeMinusOldTime);
            lastServiceCheck = DateTime.MinValue;
            autoControlStrategy.TimeChanged(newTimeMinusOldTime);
        }

        /// <summary>
        /// Withdraws from the scheduler every active ControlSampleInjectionWP whose sample is
        /// ctrlSample, and removes it from the active list. The loop runs backwards so that
        /// RemoveAt does not shift entries that are still to be visited.
        /// </summary>
        private void DoRemoveWPForControlSample(Sample ctrlSample)
        {
            //Remove Work packages analyzing ctrlSample
            lock (_activeWorkPackages)
            {
                for (int i = _activeWorkPackages.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _activeWorkPackages[i];
                    if (wp is ControlSampleInjectionWP && (wp as ControlSampleInjectionWP).theSample == ctrlSample)
                    {
                        theScheduler.WithdrawRequest(wp);
                        _activeWorkPackages.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Same backward withdrawal as DoRemoveWPForControlSample. In addition, each withdrawn
        /// sample and analyte pair is reported to the strategy through AutoControlReset.
        /// </summary>
        private void DoRemoveWPForAutoControlSample(AutoControlSample autoCtrlSample)
        {
            //Remove Work packages analyzing ctrlSample
            lock (_activeWorkPackages)
            {
                for (int i = _activeWorkPackages.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _activeWorkPackages[i];
                    if (wp is ControlSampleInjectionWP && (wp as ControlSampleInjectionWP).theSample == autoCtrlSample)
                    {
                        theScheduler.WithdrawRequest(wp);
                        _activeWorkPackages.RemoveAt(i);
                        autoControlStrategy.AutoControlReset(autoCtrlSample, (wp as ControlSampleInjectionWP).theAnalyte);
                    }
                }
            }
        }

        /// <summary>
        /// Contains keeps a vial that is already listed from being added twice when the same rack
        /// is added again. Monitor locks are re-entrant, so AddRack can call this while it holds
        /// the same lock.
        /// </summary>
        private void DoAddControlVial(ControlSample aMicrovial)
        {
            lock (_presentControlSamples)
            {
                if (!_presentControlSamples.Contains(aMicrovial)) _presentControlSamples.Add(aMicrovial);
            }
        }

        /// <summary>
        /// Called to make present the control samples and autocontrols in a rack so that the 
        /// necessary process steps can be scheduled.
        /// </summary>
        /// <param name="aRack">The rack to include</param>
        internal void AddRack(Rack aRack)
        {
            //Remove obsolete controlsamples
            lock (_presentControlSamples)
            {
                // Backward loop so that RemoveAt is safe; each invalid vial also loses its
                // scheduled and waiting packages.
                for (int i = _presentControlSamples.Count - 1; i >= 0; i--)
                {
                    ControlSample sample = _presentControlSamples[i];
                    if (!sample.Valid)
                    {
                        //Remove the control sample vial is empty
                        _presentControlSamples.RemoveAt(i);
                        //Remove scheduled and waiting analyses for the sample
                        DoRemoveWPForControlSample(sample);
                    }
                }
            }

            //Add the control samples in the rack that is not already in _presentControlSamples
            lock (_presentControlSamples)
            {
                // A location is taken only if it is flagged as a control-sample position and its
                // vial really is a ControlSample.
                foreach (VialLocation vialLocation in aRack.fVialLocations)
                {
                    if (vialLocation.ControlSample && vialLocation.theMicrovial != null &&
                        vialLocation.theMicrovial is ControlSample)
                        DoAddControlVial(vialLocation.theMicrovial as ControlSample);
                }
            }

            lock (_autoControlSamples)
            {
                // Invalid auto-control samples are purged in the same backward way, and their
                // packages are withdrawn.
                for (int i = _autoControlSamples.Count - 1; i >= 0; i--)
                {
                    AutoControlSample sample = _autoControlSamples[i];
                    if (!sample.Valid)
                    {
                        //Remove the control sample if remaining volume is not enough for one sample
                        _autoControlSamples.RemoveAt(i);
                        //Remove scheduled and waiting analyses for the sample
                        DoRemoveWPForControlSample(sample);
                    }
                }
            }

            //Add the Autocontrol samples in the rack that is not already in _autoControlSamples
            lock (_autoControlSamples)
            {
                // Auto-controls come from two places: the rack's auto-control locations, and its
                // custom bottle positions that hold an AutoControlSample. Contains prevents
                // duplicates in either case.
                foreach (AutoControlLocation position in aRack.fAutoControlLocations)
                {
                    if (position.theAutoControlSample != null && !_autoControlSamples.Contains(position.theAutoControlSample))
                        _autoControlSamples.Add(position.theAutoControlSample);
                }
                foreach (BottlePosition pos in aRack.fCustomBottleLocations)
                {
                    if (pos.PresentSolution != null && pos.PresentSolution is AutoControlSample && !_autoControlSamples.Contains((AutoControlSample)pos.PresentSolution))
                        _autoControlSamples.Add((AutoControlSample)pos.PresentSolution);
                }
            }

            // Only the first unprepared composite triggers a run, because break stops the loop
            // after one. For example, if composites for two analytes are both unprepared, only the
            // analyte of the earlier location in fReagentCompositeLocations gets
            // RunAutoControlsNow.
            if (_runAutoControlsOnReagentChange)
            {
                foreach (ReagentCompositeLocation position in aRack.fReagentCompositeLocations)
                {
                    if (!position.theReagentComposite.HasBeenPrepared())
                    {
                        RunAutoControlsNow(Analyte.GetAnalyteFromCode(position.theReagentComposite.theReagentCompositeType.theReagentType.theAnalyte.Code));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Drops the auto-control samples in the rack's auto-control locations and withdraws their
        /// packages, which also resets the pairs in the strategy. The rack's custom bottle
        /// positions are not scanned here.
        /// </summary>
        internal void ReleaseRack(Rack aRack)
        {
            lock (_autoControlSamples)
            {
                foreach (AutoControlLocation position in aRack.fAutoControlLocations)
                {
                    AutoControlSample sample = position.theAutoControlSample;
                    if (sample != null)
                    {
                        _autoControlSamples.Remove(sample);
                        //Remove scheduled and waiting analyses for the sample
                        DoRemoveWPForAutoControlSample(sample);
                    }
                }
            }
        }

        /// <summary>
        /// Handles new content in a bottle position. Any auto-control tied to that bottle number is
        /// removed first; then, if the new content is an auto-control, a fresh sample is registered
        /// for it.
        /// </summary>
        internal void UpdateBottlePosition(BottlePosition bottlePos, AbstractBottleInfo newContent)
        {
            lock (_autoControlSamples)
            {
                // Matching is by bottle number, so a sample is removed even when its position
                // object is not bottlePos itself. Its packages are withdrawn and the strategy
                // drops it through RemoveAutocontrol.
                for (int i = _autoControlSamples.Count - 1; i >= 0; i--)
                {
                    AutoControlSample sample = _autoControlSamples[i];
                    if (sample.GetPosition().BottleNumber == bottlePos.BottleNumber)
                    {
                        DoRemoveWPForAutoControlSample(sample);
                        autoControlStrategy.RemoveAutocontrol(sample);
                        _autoControlSamples.RemoveAt(i);
                    }
                }
            }

            // The new bottle is recorded in the database and takes its sensor step count from its
            // calibrator type. The new sample starts with the type's full capacity as remaining
            // volume, sits on the machine's custom reagent rack, and is stamped with the bottle's
            // start-of-usage time and the machine's control lot.
            if (newContent is BottleInfo_AutoControl)
            {
                DBController.GetUniqueInstance().UpdateBottlePosition_AutoControl(bottlePos.BottleNumber, newContent.SolutionIDCode, bottlePos.StartUsage);
                CalibratorType csType = CalibratorType.GetCalibratorTypeFromCode(newContent.SolutionIDCode);
                bottlePos.SetStepsAfterSensor((uint)csType.StepsAfterSensor);
                AutoControlSample sample = new AutoControlSample();
                sample.theCalibratorType = csType;
                sample.SetRemainingVolume(csType.Capacity);
                sample.SampleLocation = bottlePos;
                sample.theRack = Machine.GetUniqueInstance().theCustomReagentRack;
                sample.Timestamp = bottlePos.StartUsage;
                sample.LotNumber = Machine.GetUniqueInstance().ControlSamples.Lot; ;

                bottlePos.PresentSolution = sample;
                lock (_autoControlSamples)
                {
                    _autoControlSamples.Add(sample);
                }
            }

            // With the reagent-change flag set, a newly placed reagent composite bottle triggers
            // auto-controls for its analyte.
            if (_runAutoControlsOnReagentChange && newContent is BottleInfo_ReagentComposite)
            {
                RunAutoControlsNow(Analyte.GetAnalyteFromCode((newContent as BottleInfo_ReagentComposite).analyteCode));
            }
        }
        /// <summary>
        /// Stores the result of the control sample execution in the database
        /// </summary>
        /// <param name="controlWP">Last control workpackage</param>
        /// <returns>true if the results are stored successfully</returns>
        private bool StoreResult(ControlSampleInjectionWP controlWP, bool finalValue)
        {
            //If there is no values add to the db, report error to view
            if (controlWP.Values == null) return false;

            // For an auto-control, the strategy first gives a verdict through
            // CheckAutoControlResponse. That verdict, the calibrator type and the control lot are
            // saved with the measurement and sent to the view, and finalValue is passed as
            // LastSampleResult. Both callers in this class ignore the return value.
            if (controlWP is AutoControlSampleInjectionWP)
            {
                AutoControlResultEnum autoControlCheck = this.autoControlStrategy.CheckAutoControlResponse(
                    ((AutoControlSampleInjectionWP)controlWP).theCalibratorType,
                    controlWP.theAnalyte,
                    controlWP.AttemptNo,
                    controlWP.measurementStatus,
                    controlWP.MeasuredConcentration);

                AutoControlSampleInjectionWP workPack = controlWP as AutoControlSampleInjectionWP;

                theMachine.theDataHandler.AddAutoControlSample(
                    controlWP.theCalibration.IdentifierInDB,
                    controlWP.theAnalyte.Code,
                    controlWP.theAnalyte.StorageUnit.Name,
                    controlWP.Timestamp,
                    controlWP.operatorIdentity,
                    controlWP.MeasuredConcentration,
                    controlWP.WaterLevel,
                    controlWP.Offset,
                    controlWP.AttemptNo,
                    controlWP.measurementStatus,
                    controlWP.PolynomeFactor_A,
                    controlWP.PolynomeFactor_B,
                    controlWP.PolynomeFactor_C,
                    controlWP.PolynomeFactor_D,
                    controlWP.Values,
                    controlWP.Times,
                    workPack.theCalibratorType,
                    autoControlCheck,
                    theMachine.ControlSamples.Lot);

                // The run information mirrors the stored record for the view.
                // AutoControlSampleType is read from the sample's calibrator type, while
                // CalibratorType is read from the package's.
                AutoControlSampleRI autoControlResult = new AutoControlSampleRI();
                autoControlResult.AnalyteCode = controlWP.theAnalyte.Code;
                autoControlResult.AutoControlSampleType = ((AutoControlSample)controlWP.theSample).theCalibratorType.Code;
                autoControlResult.CalibratorType = ((AutoControlSampleInjectionWP)controlWP).theCalibratorType.Code;
                autoControlResult.LinearityInterval = controlWP.theLinearityInterval.Name;
                autoControlResult.Concentration = controlWP.MeasuredConcentration;
                autoControlResult.MeasurementStatus = controlWP.measurementStatus;
                autoControlResult.AttemptNo = controlWP.AttemptNo;
                autoControlResult.AutoControlResult = autoControlCheck;
                autoControlResult.LastSampleResult = finalValue;
                autoControlResult.TimeStamp = controlWP.Timestamp;
                autoControlResult.LotNumber = theMachine.ControlSamples.Lot;
                theViewController.DispatchRunInformation(autoControlResult);
            }
            else
            {
                // Reagent set identity is stored only when the rack of the reagent's first
                // composite is a ReagentSet; otherwise zeros and DateTime.MinValue go to the
                // database. This branch stores the sample's timestamp, whereas the auto-control
                // branch stores the package's.
                uint reagentSetTypeCode = 0;
                uint reagentSetLotCode = 0;
                DateTime reagentSetExpireDate = DateTime.MinValue;
                Rack presentRack = controlWP.theReagent.theReagentComposite[0].theRack;
                if (presentRack is ReagentSet)
                {
                    ReagentSet theReagentSet = (ReagentSet)presentRack;
                    reagentSetTypeCode = theReagentSet.TypeCode;
                    reagentSetLotCode = theReagentSet.IndividualCode;
                    reagentSetExpireDate = theReagentSet.ExpireDate;
                }

                theMachine.theDataHandler.AddControlSample(
                        controlWP.theCalibration.IdentifierInDB,
                        reagentSetTypeCode, reagentSetLotCode, reagentSetExpireDate,
                        controlWP.theAnalyte.Code,
                        controlWP.theAnalyte.StorageUnit.Name,
                        controlWP.theSample.Timestamp,
                        controlWP.operatorIdentity,
                        controlWP.MeasuredConcentration,
                        controlWP.WaterLevel,
                        controlWP.Offset,
                        controlWP.AttemptNo,
                        controlWP.measurementStatus,
                        controlWP.PolynomeFactor_A,
                        controlWP.PolynomeFactor_B,
                        controlWP.PolynomeFactor_C,
                        controlWP.PolynomeFactor_D,
                        controlWP.Values,
                        controlWP.Times);

                ControlSampleRI controlResult = new ControlSampleRI();
                controlResult.AnalyteCode = controlWP.theAnalyte.Code;
                controlResult.LinearityInterval = controlWP.theLinearityInterval.Name;
                controlResult.Concentration = controlWP.MeasuredConcentration;
                controlResult.MeasurementStatus = controlWP.measurementStatus;
                controlResult.AttemptNo = controlWP.AttemptNo;
                theViewController.DispatchRunInformation(controlResult);
            }
            return true;
        }

        /// <summary>
        /// Each queueing counts one more waiting analysis on the sample, lists the package as
        /// active, and then requests it from the scheduler with this manager as the requester.
        /// </summary>
        private void QueueControlSampleInjectionWP(ControlSampleInjectionWP wp)
        {
            wp.theSample.AddWaitingAnalysis();
            lock (_activeWorkPackages)
            {
                _activeWorkPackages.Add(wp);
            }
            this.theScheduler.RequestWork(wp, this);
        }

        /// <summary>
        /// The aborted package is listed and requested again unchanged: AttemptNo is not raised and
        /// no waiting analysis is added.
        /// </summary>
        public override void WorkPackageAborted(WorkPackage aWorkPackage)
        {
            lock (_activeWorkPackages)
            {
                _activeWorkPackages.Add(aWorkPackage);
            }
            this.theScheduler.RequestWork(aWorkPackage, this);
        }

        /// <summary>
        /// Control packages are bracketed by start and end "analyzing" notifications to the view,
        /// retried on failure, stored, and reported as a new control point. A CallbackWP only
        /// checks service status, and any other package is simply executed. The outer finally
        /// removes the package from the active list on every path, including early returns and
        /// rethrows.
        /// </summary>
        public override void PerformAction(WorkPackage aWorkPackage)
        {
            ViewFacade theViewController = ViewFacade.GetUniqueInstance();
            try
            {
                if (aWorkPackage is ControlSampleInjectionWP)
                {
                    AbstractAnalyzingSampleRI AnalyzingRI;
                    string analyteCode = (aWorkPackage as ControlSampleInjectionWP).theAnalyte.Code;
                    // Int32.MaxValue marks the number that does not apply. Auto-controls fill in
                    // the bottle number and manual controls the vial number, so the other one
                    // stays MaxValue in error reports and notifications.
                    int bottleNumber = Int32.MaxValue;
                    int vialNumber = Int32.MaxValue;
                    if (aWorkPackage is AutoControlSampleInjectionWP)
                    {
                        bottleNumber = (aWorkPackage as ControlSampleInjectionWP).theSample.SampleLocation.BottleNumber;
                        AnalyzingRI = new AnalyzingAutoControlSampleRI(true, bottleNumber, analyteCode);
                        LogMaster.AddToLog(262144ul, string.Format("Analyzing Autocontrol for {0} from bottle {1} ", analyteCode, bottleNumber));
                    }
                    else
                    {
                        vialNumber = (aWorkPackage as ControlSampleInjectionWP).theSample.SampleLocation.VialNumber;
                        AnalyzingRI = new AnalyzingSampleRI(true, vialNumber, analyteCode);
                        LogMaster.AddToLog(262144ul, string.Format("Analyzing Control Sample for {0} from bottle {1} ", analyteCode, vialNumber));
                    }

                    theViewController.DispatchRunInformation(AnalyzingRI);
                    int result = 0;
                    try
                    {
                        // Abort and missing-reagent exceptions are rethrown at once, with no
                        // retry. Because they are thrown from a catch clause, the catch
                        // (Exception) below does not catch them, and they leave through both
                        // finally blocks.
                        try
                        {
                            aWorkPackage.Execute();
                        }
                        catch (WorkPackageAbortedException abortException)
                        {
                            throw abortException;
                        }
                        catch (NoReagentException noReagentException)
                        {
                            throw noReagentException;
                        }
                        catch (AirGapIssueException e)
                        {
                            // Air-gap failures are retried only when the machine processes air-gap
                            // issues. Otherwise the exception is dropped and the method goes on to
                            // store the result. A retry returns at once, so nothing is stored for
                            // that attempt.
                            if (theMachine.ProcessAirGapIssues)
                            {
                                // With the limit of 2, attempts 1 and 2 are requeued as attempts 2
                                // and 3. Attempt 3 reports an AnalyzeFailedError naming the bottle
                                // or vial and rethrows.
                                if (aWorkPackage.AttemptNo > MAXIMUM_ALLOWED_NO_OF_TRIES_FOR_ANALYSIS)
                                {
                                    if (aWorkPackage is AutoControlSampleInjectionWP)
                                    {
                                        theMachine.theErrorHandler.AddErrorReport(new AnalyzeFailedError(analyteCode, bottleNumber, true), this, 0);
                                    }
                                    else
                                    {
                                        theMachine.theErrorHandler.AddErrorReport(new AnalyzeFailedError(analyteCode, vialNumber, false), this, 0);
                                    }
                                    throw e;
                                }
                                else
                                {
                                    aWorkPackage.AttemptNo++;
                                    QueueControlSampleInjectionWP(aWorkPackage as ControlSampleInjectionWP);
                                    return;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any other failure follows the same limit, but a retry does not
                            // return. Result becomes 2 and the failed attempt is still stored; for
                            // auto-controls it is marked as not the last value.
                            if (aWorkPackage.AttemptNo > MAXIMUM_ALLOWED_NO_OF_TRIES_FOR_ANALYSIS)
                            {
                                if (aWorkPackage is AutoControlSampleInjectionWP)
                                {
                                    theMachine.theErrorHandler.AddErrorReport(new AnalyzeFailedError(analyteCode, bottleNumber, true), this, 0);
                                }
                                else
                                {
                                    theMachine.theErrorHandler.AddErrorReport(new AnalyzeFailedError(analyteCode, vialNumber, false), this, 0);
                                }
                                throw e;
                            }
                            else
                            {
                                aWorkPackage.AttemptNo++;
                                QueueControlSampleInjectionWP(aWorkPackage as ControlSampleInjectionWP);
                                result = 2;
                            }
                        }

                        if (aWorkPackage is AutoControlSampleInjectionWP) //Store in db of ResultType.Autocontrol else store in "normal" 
                        {
                            // AutoControlWPsWaiting returns 0, so result < 1 marks an auto-control
                            // value as the last one unless the failure path above set result to 2.
                            if (result == 0) //only test number of waiting if no previous error occured
                            {
                                result = AutoControlWPsWaiting(aWorkPackage as AutoControlSampleInjectionWP);
                            }
                            StoreResult(aWorkPackage as ControlSampleInjectionWP, result < 1); //Indicate that this is last sample value
                        }
                        else
                        {
                            StoreResult(aWorkPackage as ControlSampleInjectionWP, true); //Indicate that this is last(and only) sample value
                        }

                        // A reading above the linearity limit has already been stored and is then
                        // retried under the same attempt limit. Once the limit is passed, an error
                        // is reported and the method returns before any control point is sent.
                        if ((aWorkPackage as ControlSampleInjectionWP).measurementStatus == SampleStatusCode.above_linearity_limit)
                        {
                            if ((aWorkPackage as ControlSampleInjectionWP).AttemptNo > MAXIMUM_ALLOWED_NO_OF_TRIES_FOR_ANALYSIS)
                            {
                                if (aWorkPackage is AutoControlSampleInjectionWP)
                                {
                                    theMachine.theErrorHandler.AddErrorReport(new AnalyzeFailedError(analyteCode, bottleNumber, true), this, 0);
                                }
                                else
                                {
                                    theMachine.theErrorHandler.AddErrorReport(new AnalyzeFailedError(analyteCode, vialNumber, false), this, 0);
                                }
                                return;
                            }
                            else
                            {
                                aWorkPackage.AttemptNo++;
                                this.QueueControlSampleInjectionWP(aWorkPackage as ControlSampleInjectionWP);
                            }
                        }

                        // The control point sent to the view carries the bottle number for
                        // auto-controls and the vial number for manual controls.
                        double theConcentration = (aWorkPackage as ControlSampleInjectionWP).MeasuredConcentration;
                        SampleStatusCode result2 = (aWorkPackage as ControlSampleInjectionWP).measurementStatus;
                        Analyte theAnalyte = (aWorkPackage as ControlSampleInjectionWP).theAnalyte;
                        DateTime theTimeStamp = (aWorkPackage as ControlSampleInjectionWP).Timestamp;
                        bool isAutoControl = (aWorkPackage is AutoControlSampleInjectionWP);

                        int aBottleNumber;
                        if (isAutoControl)
                            aBottleNumber = (aWorkPackage as ControlSampleInjectionWP).theSample.SampleLocation.BottleNumber;
                        else
                            aBottleNumber = (aWorkPackage as ControlSampleInjectionWP).theSample.SampleLocation.VialNumber;

                        ControlSamplePointAddedRI sample = new ControlSamplePointAddedRI(theConcentration, result2, theAnalyte.Code,
                                theTimeStamp, aBottleNumber, isAutoControl);
                        theViewController.DispatchRunInformation(sample);
                    }
                    finally
                    {
                        // Runs even after a rethrow or an early return, so the view always gets
                        // the "analyzing finished" notice that matches the one sent at the start.
                        if (aWorkPackage is AutoControlSampleInjectionWP)
                        {
                            AnalyzingRI = new AnalyzingAutoControlSampleRI(false, bottleNumber, analyteCode);
                        }
                        else
                        {
                            AnalyzingRI = new AnalyzingSampleRI(false, vialNumber, analyteCode);
                        }
                        theViewController.DispatchRunInformation(AnalyzingRI);
                    }
                }
                else if (aWorkPackage is CallbackWP)
                {
                    // The CallbackWP requested by DoCheckStatus lands here; the view is told only
                    // when the database reports that service is needed.
                    DateTime lastSerivce, serviceScheduled;
                    TimeSpan serviceInterval;
                    if (DBController.GetUniqueInstance().NeedsService(out lastSerivce, out serviceScheduled, out serviceInterval))
                    {
                        ServiceStatusRI serviceStatus = new ServiceStatusRI(lastSerivce, serviceScheduled, serviceInterval);
                        theViewController.DispatchRunInformation(serviceStatus);
                    }
                }
                else
                {
                    aWorkPackage.Execute();
                }
            }
            finally
            {
                // Removal is by reference; Remove does nothing if the package is no longer listed,
                // for example after a withdrawal.
                lock (_activeWorkPackages)
                {
                    _activeWorkPackages.Remove(aWorkPackage);
                }
            }
        }

        /// <summary>
        /// A vial needs a run only if it has no measured concentrations yet and no active package
        /// already targets it. A null sample skips the first test. DoCheckStatus holds the
        /// _activeWorkPackages lock while this loops over the list.
        /// </summary>
        private bool ShallRunControl(ControlSample aControlSample)
        {
            if (aControlSample != null && aControlSample.MeasuredAnalyteConcentrations.Count > 0)
            {
                return false;
            }
            else
            {
                foreach (ControlSampleInjectionWP wp in _activeWorkPackages)
                {
                    if (wp.theSample == aControlSample)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Forwards to the current strategy, which must already be set.
        /// </summary>
        internal void SetAutoControlInterval(TimeSpan interval)
        {
            this.autoControlStrategy.SetInterval(interval);
        }

        /// <summary>
        /// The strategy's answer is returned. Every active auto-control package, not only those for
        /// theAnalyte and level, is raised to priority 255.
        /// </summary>
        internal bool RepeatAutoControlsNow(Analyte theAnalyte, String level)
        {
            bool result = autoControlStrategy.RepeatAutoControlsNow(theAnalyte, level);

            //Give analysis packages priority
            lock (_activeWorkPackages)
            {
                foreach (WorkPackage wp in _activeWorkPackages)
                {
                    if (wp is AutoControlSampleInjectionWP)
                    {
                        wp.Priority = 255; //255 is maximum priority
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// level is compared with the calibrator type code of each active auto-control package.
        /// Matching packages for theAnalyte get priority 255 and the same fresh timestamp.
        /// </summary>
        internal void RunAutoControlsNow(Analyte theAnalyte, String level)
        {
            DateTime aTimeStamp = DateTime.Now;
            this.autoControlStrategy.RunAutoControlsNow(theAnalyte, level);

            lock (_activeWorkPackages)
            {
                foreach (WorkPackage wp in _activeWorkPackages)
                {
                    if (wp is AutoControlSampleInjectionWP)
                    {
                        AutoControlSampleInjectionWP asciWP = wp as AutoControlSampleInjectionWP;
                        if (asciWP.theAnalyte.Equals(theAnalyte) && asciWP.theCalibratorType.Code.Equals(level))
                        {
                            asciWP.Priority = 255; //255 is maximum priority
                            asciWP.Timestamp = aTimeStamp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the level overload, but every calibrator level of theAnalyte matches.
        /// </summary>
        internal void RunAutoControlsNow(Analyte theAnalyte)
        {
            DateTime aTimeStamp = DateTime.Now;
            this.autoControlStrategy.RunAutoControlsNow(theAnalyte);

            lock (_activeWorkPackages)
            {
                foreach (WorkPackage wp in _activeWorkPackages)
                {
                    if (wp is AutoControlSampleInjectionWP)
                    {
                        AutoControlSampleInjectionWP asciWP = wp as AutoControlSampleInjectionWP;
                        if (asciWP.theAnalyte.Equals(theAnalyte))
                        {
                            asciWP.Priority = 255; //255 is maximum priority
                            asciWP.Timestamp = aTimeStamp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other overloads, this also restamps the sample of every active auto-control
        /// package, not just the package itself.
        /// </summary>
        internal void RunAutoControlsNow()
        {
            DateTime aTimeStamp = DateTime.Now;
            this.autoControlStrategy.RunAutoControlsNow();
            lock (_activeWorkPackages)
            {
                foreach (WorkPackage wp in _activeWorkPackages)
                {
                    if (wp is AutoControlSampleInjectionWP)
                    {
                        wp.Priority = 255; //255 is maximum priority
                        wp.Timestamp = aTimeStamp;
                        (wp as AutoControlSampleInjectionWP).theSample.Timestamp = aTimeStamp;
                    }
                }
            }
        }


        /// <summary>
        /// Always 0, which PerformAction reads as no further waiting packages. Each auto-control
        /// value is therefore flagged as the last one unless a retry is pending.
        /// </summary>
        internal int AutoControlWPsWaiting(AutoControlSampleInjectionWP autoControlSampleInjectionWP)
        {
            return 0;
        }

        protected override void DoCheckStatus()
        {
            // A CallbackWP is requested once a day, measured from lastServiceCheck, and is not
            // added to _activeWorkPackages. For example, with lastServiceCheck at 08:00, the next
            // request goes out at the first check after 08:00 the following day.
            if (DateTime.Now > this.lastServiceCheck.AddDays(1))
            {
                lastServiceCheck = DateTime.Now;
                CallbackWP theWP = new CallbackWP();
                this.theScheduler.RequestWork(theWP, this);
            }

            // The vial list is locked before _activeWorkPackages, the same order used elsewhere.
            // For each vial that ShallRunControl accepts, one package is requested per available
            // analyte the vial wants analyzed.
            lock (_presentControlSamples)
            {
                lock (_activeWorkPackages)
                {
                    foreach (ControlSample sample in _presentControlSamples)
                    {
                        if (this.ShallRunControl(sample))
                        {
                            foreach (Analyte anAnalyte in Analyte.availableAnalytes)
                            {
                                if (sample.AnalyteShallBeAnalyzed(anAnalyte))
                                {
                                    sample.AddWaitingAnalysis();
                                    ControlSampleInjectionWP wp = new ControlSampleInjectionWP();
                                    wp.theSample = sample;
                                    wp.theAnalyte = anAnalyte;
                                    LogMaster.AddToLog(2097152ul, string.Format("Requesting {0}.Analyzing {1} for the control sample", wp.ToString(), anAnalyte.Code));
                                    this._activeWorkPackages.Add(wp);
                                    this.theScheduler.RequestWork(wp, this);
                                }
                            }
                        }
                    }
                }
            }

            // Created on first use with a six-hour interval when no strategy was set before.
            if (this.autoControlStrategy == null) SetAutoControlStrategy(new TimeSpan(6, 0, 0));

            lock (_autoControlSamples)
            {
                lock (_activeWorkPackages)
                {
                    // Every auto-control sample is checked against every available analyte. If a
                    // pair is due and an active auto-control package for it already exists, only
                    // AutoControlScheduled is called; otherwise a new package is built, requested
                    // and reported as scheduled.
                    foreach (AutoControlSample sample in _autoControlSamples)
                    {
                        foreach (Analyte anAnalyte in Analyte.availableAnalytes)
                        {
                            if (this.autoControlStrategy.ShallRunControl(sample, anAnalyte))
                            {
                                bool WPConstractedAlready = false;
                                foreach (ControlSampleInjectionWP wp2 in _activeWorkPackages)
                                {
                                    if (wp2 is AutoControlSampleInjectionWP && wp2.theSample == sample && anAnalyte.Equals(wp2.theAnalyte))
                                    {
                                        WPConstractedAlready = true;
                                        this.autoControlStrategy.AutoControlScheduled(sample, anAnalyte);
                                        break;
                                    }
                                }

                                if (!WPConstractedAlready)
                                {
                                    // The package takes the analysis manager's mmrc_level and
                                    // MinMaxInIntervalCheck settings, the linearity interval of
                                    // the first reagent type for the analyte, and the sample's
                                    // calibrator type.
                                    AutoControlSampleInjectionWP wp = new AutoControlSampleInjectionWP(theMachine.theAnalysisManager.mmrc_level, theMachine.theAnalysisManager.MinMaxInIntervalCheck);
                                    wp.theSample = sample;
                                    wp.theAnalyte = anAnalyte;
                                    wp.Timestamp = DateTime.Now; /* reset the if analysis of the control
                                                                            is not is performed directly */
                                    wp.theLinearityInterval = ReagentType.GetFirstReagentTypeFromAnalyte(anAnalyte).theLinearityInterval;
                                    wp.theCalibratorType = sample.theCalibratorType;

                                    LogMaster.AddToLog(2097152ul, string.Format("Request {0} ({1}) for the auto-control sample", wp.ToString(), anAnalyte.Code));
                                    sample.AddWaitingAnalysis();
                                    this._activeWorkPackages.Add(wp);
                                    this.theScheduler.RequestWork(wp, this);
                                    this.autoControlStrategy.AutoControlScheduled(sample, anAnalyte);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every analyte may run when the machine is not on the CLIA filter, when CLIA is inactive,
        /// or when no control level is to be checked; only otherwise does the strategy decide. For
        /// example, with the CLIA filter, CLIA active and only low checked, the result is
        /// GetAutoControlsApproval(theAnalyte, true, false, false).
        /// </summary>
        internal bool MayRunAnalyte(Analyte theAnalyte)
        {
            if (theMachine.UsageFilter != (int)UsageFilter.CLIA)
            {
                return true;
            }

            if (!this.CLIAIsActive)
            {
                return true; // ok to run anything. this is cli anyway
            }

            if (!this.CheckLowControls && !this.CheckNormalControls && !this.CheckElevatedControls)
            {
                return true; // ok to run anything. no controls needed to run
            }

            return (this.autoControlStrategy.GetAutoControlsApproval(theAnalyte, this.CheckLowControls, this.CheckNormalControls, this.CheckElevatedControls));
        }

        /// <summary>
        /// Stores the CLIA flags; they take effect on the next MayRunAnalyte call.
        /// </summary>
        internal void SetUsage(bool cLIAIsActive, bool checkLowControls, bool checkNormalControls, bool checkElevatedControls)
        {
            this.CLIAIsActive = cLIAIsActive;
            this.CheckLowControls = checkLowControls;
            this.CheckNormalControls = checkNormalControls;
            this.CheckElevatedControls = checkElevatedControls;
        }
    }
}
