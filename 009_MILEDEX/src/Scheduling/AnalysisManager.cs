/*
 * Schedules and retries the analyte measurements for microvial samples. AddRack drops invalid
 * vials along with their queued packages. DoAddVial then creates one MDSampleInjectionWP per
 * available analyte for each new active vial. Each package goes through QueueMDSampleInjectionWP,
 * which adds it to _waitingWorkPackages, has the current prioritizer reorder that shared list, and
 * hands it to the scheduler. PerformAction executes a package, stores its result, reports progress
 * to the view, and requeues it for more injections or after a failure until the attempt limit is
 * reached.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MILEDEX.CannulaStop;
using MILEDEX.Chemistry;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.IscusErrors;
using MILEDEX.SeriesBase;
using MILEDEX.WorkPackages;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.Exceptions;

namespace MILEDEX.Scheduling
{
    /// <summary>
    /// Summary description for AnalysisManager.
    /// </summary>
    internal class AnalysisManager : Manager
    {
        /// <summary>
        /// Extra attempts allowed beyond the analyte's injection count. The limit check is
        /// AttemptNo &gt;= this + AnalysisInjections - 1, so an analyte with one injection fails
        /// for good on attempt 2, since AttemptNo starts at 1.
        /// </summary>
        private const int MAXIMUM_ALLOWED_NO_OF_FAILS_FOR_ANALYSIS = 2;

        /// <summary>
        /// Orders the waiting packages. Every variant is built over the same _waitingWorkPackages
        /// list, so replacing the prioritizer keeps the queue intact. It is read and replaced only
        /// under lock(this).
        /// </summary>
        private AnalysisOrderPrioritizer theAnalysisOrderPrioritizer = null;
        private static AnalysisManager uniqueInstance;

        /// <summary>
        /// Creates the single instance on the first call and returns that same instance afterwards.
        /// </summary>
        internal static AnalysisManager GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new AnalysisManager();
            }
            return uniqueInstance;
        }

        // Konstanta föremål
        public double mmrc_level = 0.5;
        /// <summary>
        /// Passed with mmrc_level into each package built by AddMDSampleInjectionWP, so a change
        /// affects only packages created afterwards.
        /// </summary>
        public bool MinMaxInIntervalCheck = true;
        /// <summary>
        /// Vials already seen. DoAddVial checks this list so that a vial found again by a later
        /// AddRack does not get a second set of packages. The list is locked on itself.
        /// </summary>
        private List<MDSample> _presentVials = new List<MDSample>();
        /// <summary>
        /// Packages waiting to run, shared by reference with the prioritizer. PerformAction removes
        /// a package in its outer finally, and ForceAnalyzeSynchronous watches for that removal.
        /// </summary>
        private List<MDSampleInjectionWP> _waitingWorkPackages = new List<MDSampleInjectionWP>();
        private Machine theMachine = Machine.GetUniqueInstance();

        private AnalysisManager()
        {
            lock (this)
            {
                theAnalysisOrderPrioritizer = new AnalysisOrderPrioritizer_Normal(_waitingWorkPackages);
            }
        }

        /// <summary>
        /// Swaps the ordering strategy based on the runtime type of the order; any other order type
        /// throws. The new strategy takes effect on the next Prioritize call, which happens when a
        /// package is queued or re-requested.
        /// </summary>
        internal void SetAnalysisOrder(ViewLibrary.DataClasses.AnalysisOrder analysisOrder)
        {
            lock (this)
            {
                if (analysisOrder is AnalysisOrder_Normal)
                {
                    theAnalysisOrderPrioritizer = new AnalysisOrderPrioritizer_Normal(_waitingWorkPackages);
                }
                else if (analysisOrder is AnalysisOrder_Chronological)
                {
                    theAnalysisOrderPrioritizer = new AnalysisOrderPrioritizer_Chronological(_waitingWorkPackages, (analysisOrder as AnalysisOrder_Chronological).AnalyzeOldestFirst);
                }
                else if (analysisOrder is AnalysisOrder_Randomized)
                {
                    theAnalysisOrderPrioritizer = new AnalysisOrderPrioritizer_Random(_waitingWorkPackages);
                }
                else
                {
                    throw new ApplicationException("Not implemented");
                }
            }
        }

        /// <summary>
        /// Writes a finished injection to the data handler. Returns false without storing when the
        /// package has no raw values or no recording. A recording whose sample is not an MDSample
        /// throws.
        /// </summary>
        private bool StoreResult(MDSampleInjectionWP sampleWP)
        {
            if (sampleWP.Values == null)
                return false;

            if (sampleWP.theRecording != null)
            {
                if (sampleWP.theSample is MDSample)
                    this.theMachine.theDataHandler.AddMDMeasurement(sampleWP.theRecording.IdentityDB, sampleWP.theCalibration, sampleWP.theAnalyte.Code, sampleWP.theAnalyte.StorageUnit.Name, sampleWP.theSample.Timestamp, sampleWP.InjectionTime, sampleWP.AttemptNo, (sampleWP.theSample as MDSample).VialID, (sampleWP.theSample as MDSample).VialNr, sampleWP.operatorIdentity, sampleWP.MeasuredConcentration, sampleWP.measurementStatus, sampleWP.WaterLevel, sampleWP.Offset, sampleWP.PolynomeFactor_A, sampleWP.PolynomeFactor_B, sampleWP.PolynomeFactor_C, sampleWP.PolynomeFactor_D, sampleWP.Values, sampleWP.Times);
                else
                    throw new ApplicationException("What? Code: s78oqwef");
                

                return true;
            }

            return false;
        }

        /// <summary>
        /// Puts a new or retried package in line. The sample's waiting count is raised, and the
        /// previous injection's reagent, status and concentration are reset to null, undefined and
        /// NaN. The list is then reordered and the scheduler receives the request.
        /// </summary>
        private void QueueMDSampleInjectionWP(MDSampleInjectionWP wp)
        {
            wp.theSample.AddWaitingAnalysis();
            lock (_waitingWorkPackages)
            {
                _waitingWorkPackages.Add(wp);
            }

            wp.theReagent = null;
            wp.measurementStatus = SampleStatusCode.undefined;
            wp.MeasuredConcentration = Double.NaN;

            lock (this)
            {
                theAnalysisOrderPrioritizer.Prioritize();
            }
            theScheduler.RequestWork(wp, this);
            // After the request is placed, ChangePriority is called for every waiting package.
            // This passes the order from Prioritize to the scheduler, including for packages
            // requested earlier.
            lock (_waitingWorkPackages)
            {
                foreach (MILEDEX.WorkPackages.MDSampleInjectionWP aWP in _waitingWorkPackages)
                {
                    theScheduler.ChangePriority(aWP);
                }
            }
        }

        /// <summary>
        /// Runs a package for the scheduler. For an MDSampleInjectionWP, a non-abort exception
        /// raises AttemptNo and requeues the package; past the limit it reports AnalyzeFailedError
        /// and rethrows. A run ending with measurement_failed is handled the same way but does not
        /// throw. A good run lowers the remaining injections and requeues while any are left.
        /// </summary>
        public override void PerformAction(WorkPackage aWorkPackage)
        {
            ViewFacade lViewFacade = ViewFacade.GetUniqueInstance();
            MDSampleInjectionWP lCastedWP = aWorkPackage as MDSampleInjectionWP;
            try
            {
                if (lCastedWP != null)
                {
                    int lVialNumber = (lCastedWP.theSample.SampleLocation as AbstractMicrovialLocation).VialNumber;
                    string lAnalyteCode = lCastedWP.theAnalyte.Code;
                    // Tells the view this vial and analyte are being analyzed. The matching notice
                    // with false is sent from the outer finally on every exit.
                    lViewFacade.DispatchRunInformation(new AnalyzingSampleRI(true, lVialNumber, lAnalyteCode));
                    // Set only when the package was aborted, so that no measurement point is
                    // dispatched for an abort.
                    bool lApplicationException = false;

                    try
                    {
                        try
                        {
                            try
                            {
                                aWorkPackage.Execute();
                            }
                            catch (Exception execException)
                            {
                                // Aborts propagate unchanged. Execute has already moved to the
                                // safe haven and handed the package back through
                                // WorkPackageAborted.
                                if (execException is WorkPackageAbortedException)
                                    throw;
                                if (!(execException is WorkPackageAbortedException))
                                {
                                    // Air-gap problems are logged only when ShowAirGapIssues is
                                    // set, and count toward the limit only when
                                    // ProcessAirGapIssues is set. With ProcessAirGapIssues off,
                                    // the package is requeued with AttemptNo unchanged.
                                    if (execException is AirGapIssueException)
                                    {
                                        //Only do this if it is genuine runs!
                                        if (theMachine.ShowAirGapIssues)
                                        {
                                            MILEDEX.Common.LogMaster.AppendServiceLog(
                                                String.Format("{0} Air Gap Issue exc.: {1}",
                                                              DateTime.Now.ToString("yyMMdd HH:mm"),
                                                              execException.Message));
                                        }
                                        if (theMachine.ProcessAirGapIssues)
                                        {
                                            // Example with AnalysisInjections 1: the limit is 2 +
                                            // 1 - 1 = 2. A failure on attempt 1 becomes attempt 2,
                                            // and a failure on attempt 2 is rethrown.
                                            if (aWorkPackage.AttemptNo >=
                                                MAXIMUM_ALLOWED_NO_OF_FAILS_FOR_ANALYSIS +
                                                (aWorkPackage as MDSampleInjectionWP).theAnalyte.AnalysisInjections - 1)
                                            {
                                                //just allowing for a couple of failures before clogging the instrument
                                                if (theMachine.ShowAirGapIssues)
                                                {
                                                    theMachine.theErrorHandler.AddErrorReport(
                                                        new AnalyzeFailedError(lAnalyteCode, lVialNumber, false), this, 0);
                                                }
                                                throw execException;
                                            }
                                            aWorkPackage.AttemptNo++;
                                        }
                                    }
                                    else
                                    {
                                        // Exceptions other than air-gap issues always count toward
                                        // the limit, and the error report is added whatever
                                        // ShowAirGapIssues says.
                                        if (aWorkPackage.AttemptNo >=
                                            MAXIMUM_ALLOWED_NO_OF_FAILS_FOR_ANALYSIS +
                                            (aWorkPackage as MDSampleInjectionWP).theAnalyte.AnalysisInjections - 1)
                                        {
                                            //just allowing for a couple of failures before clogging the instrument
                                            theMachine.theErrorHandler.AddErrorReport(
                                                new AnalyzeFailedError(lAnalyteCode, lVialNumber, false), this, 0);
                                            throw execException;
                                        }
                                        aWorkPackage.AttemptNo++;
                                    }
                                }
                                // The return still runs both finally blocks. A measurement point
                                // is therefore dispatched carrying the undefined status and NaN
                                // concentration that QueueMDSampleInjectionWP has just set.
                                QueueMDSampleInjectionWP(lCastedWP);
                                return;

                            }

                            // Reached only when Execute returned normally.
                            StoreResult(lCastedWP);
                        }
                        catch (WorkPackageAbortedException abortException)
                        {
                            lApplicationException = true;
                            throw abortException;
                        }
                    }
                    finally
                    {
                        // Runs after a success, a requeue or a rethrown failure, but not after an
                        // abort.
                        if (!lApplicationException)
                        {
                            double lMeasuredConcentration = lCastedWP.MeasuredConcentration;
                            SampleStatusCode lMeasuredStatus = lCastedWP.measurementStatus;
                            Analyte lAnalyte = lCastedWP.theAnalyte;
                            DateTime lTimestamp = lCastedWP.theSample.Timestamp;
                            int lVialNo = lCastedWP.theSample.SampleLocation.VialNumber;
                            int lBottleNo = lCastedWP.theSample.SampleLocation.BottleNumber;
                            MILEDEX.CannulaStop.Sample lSample = lCastedWP.theSample;
                            string lVialId = string.Empty;
                            if (lSample is MDSample)
                                lVialId = (lSample as MDSample).VialID;

                            MeasurementPointAddedRI lMeasPointADdRI;
                            // A vial number equal to int.MaxValue makes the point carry the bottle
                            // number instead, with the last argument set to true.
                            if (lVialNo < int.MaxValue)
                                lMeasPointADdRI = new MeasurementPointAddedRI(lMeasuredConcentration,
                                                                              lMeasuredStatus, lAnalyte.Code, lTimestamp,
                                                                              lVialNo, lVialId, false);
                            else
                                lMeasPointADdRI = new MeasurementPointAddedRI(lMeasuredConcentration,
                                                                              lMeasuredStatus, lAnalyte.Code, lTimestamp,
                                                                              lBottleNo, lVialId, true);

                            lViewFacade.DispatchRunInformation(lMeasPointADdRI);
                        }
                    }

                    // check if no sample reaction from instrument done
                    if ((aWorkPackage as MDSampleInjectionWP).measurementStatus == SampleStatusCode.measurement_failed)
                    {
                        // A run that ends without an exception but with status measurement_failed
                        // uses the same limit. Past the limit, the error is reported and the
                        // package is dropped rather than rethrown.
                        if ((aWorkPackage as MDSampleInjectionWP).AttemptNo >= MAXIMUM_ALLOWED_NO_OF_FAILS_FOR_ANALYSIS + (aWorkPackage as MDSampleInjectionWP).theAnalyte.AnalysisInjections - 1)
                        {
                            //just allowing for a couple of failures before clogging the instrument
                            theMachine.theErrorHandler.AddErrorReport(new AnalyzeFailedError(lAnalyteCode, lVialNumber, false), this, 0);
                            return;
                        }
                        aWorkPackage.AttemptNo++;
                        QueueMDSampleInjectionWP(aWorkPackage as MDSampleInjectionWP);
                    }
                    else
                    {
                        (aWorkPackage as MDSampleInjectionWP).AnalysisInjections--;
                        // The package's AnalysisInjections counts down the injections still
                        // needed, while the limit uses the analyte's fixed count. Each further
                        // injection also raises AttemptNo, so successes and failures share one
                        // budget. Example with 2 injections: the limit is 3, so after one success,
                        // one failure is allowed before the error.
                        if ((aWorkPackage as MDSampleInjectionWP).AnalysisInjections > 0)
                        {
                            aWorkPackage.AttemptNo++;
                            QueueMDSampleInjectionWP(aWorkPackage as MDSampleInjectionWP);
                        }
                    }
                    return;
                }

                // Non-sample packages are executed without retry handling, and their exceptions
                // propagate.
                aWorkPackage.Execute();
            }
            finally
            {
                // Runs on every exit path, including requeues and rethrown failures.
                if (lCastedWP != null)
                {
                    lock (_waitingWorkPackages)
                    {
                        _waitingWorkPackages.Remove(lCastedWP);
                    }
                }

                if (aWorkPackage is MDSampleInjectionWP)
                    lViewFacade.DispatchRunInformation(
                        new AnalyzingSampleRI(false,
                                              ((aWorkPackage as MDSampleInjectionWP).theSample.SampleLocation as
                                               AbstractMicrovialLocation).VialNumber,
                                              (aWorkPackage as MDSampleInjectionWP).theAnalyte.Code));
            }
        }

        /// <summary>
        /// Called from WorkPackage.Execute after an abort. The package goes back into the waiting
        /// list, the list is reordered and the scheduler is asked again. Unlike
        /// QueueMDSampleInjectionWP, this leaves the result fields and the sample's waiting count
        /// untouched and does not call ChangePriority.
        /// </summary>
        public override void WorkPackageAborted(WorkPackage aWorkPackage)
        {
            if (aWorkPackage is MDSampleInjectionWP)
                lock (_waitingWorkPackages)
                {
                    _waitingWorkPackages.Add(aWorkPackage as MDSampleInjectionWP);
                }

            lock (this)
            {
                theAnalysisOrderPrioritizer.Prioritize();
            }
            theScheduler.RequestWork(aWorkPackage, this);
        }

        #region Internal implementation
        /// <summary>
        /// Walks backward so that RemoveAt does not shift entries still to be checked. Each package
        /// for the vial, matched by reference, has its scheduler request withdrawn before leaving
        /// the list.
        /// </summary>
        private void DoRemoveWPForVial(MDSample aMicrovial)
        {
            lock (_waitingWorkPackages)
            {
                for (int i = _waitingWorkPackages.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _waitingWorkPackages[i];
                    if (wp is MDSampleInjectionWP && ((MDSampleInjectionWP)wp).theSample == aMicrovial)
                    {
                        theScheduler.WithdrawRequest(wp);
                        _waitingWorkPackages.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one analysis package for a vial and an analyte; a vial location without an active
        /// patient admission gets none. The injection count comes from the analyte, the linearity
        /// interval from the analyte's first reagent type, and the recording from the admission,
        /// catheter location and analyte code.
        /// </summary>
        private void AddMDSampleInjectionWP(MDSample aMicrovial, Analyte anAnalyte, Reagent aReagent)
        {
            VialLocation lVialLoc = aMicrovial.SampleLocation as VialLocation;
            if (lVialLoc.activePatientAdmission == null)
            {
                return;
            }
            else
            {
                MDSampleInjectionWP wp = new MDSampleInjectionWP(mmrc_level, MinMaxInIntervalCheck);
                wp.theSample = aMicrovial;
                wp.theAnalyte = anAnalyte;
                wp.AnalysisInjections = anAnalyte.AnalysisInjections;
                wp.theLinearityInterval = ReagentType.GetFirstReagentTypeFromAnalyte(anAnalyte).theLinearityInterval;
                wp.theRecording = theMachine.theDataHandler.GetRecording(lVialLoc.activePatientAdmission,
                                                                         (aMicrovial.SampleLocation as VialLocation).
                                                                             CatheterLocation, anAnalyte.Code);
                if (wp is AutoControlSampleInjectionWP)
                    wp.operatorIdentity = "ISCUSflex";
                else
                    wp.operatorIdentity = aMicrovial.operatorIdentity;
                QueueMDSampleInjectionWP(wp);
            }
        }

        /// <summary>
        /// Adds a vial only once. Packages are created only if its location is active, one for each
        /// available analyte, while the _presentVials lock is held. A vial recorded while inactive
        /// is not revisited by later calls, because it is already in the list.
        /// </summary>
        private void DoAddVial(MDSample aMicrovial)
        {
            lock (_presentVials)
            {
                if (!_presentVials.Contains(aMicrovial))
                {
                    _presentVials.Add(aMicrovial);
                    if ((aMicrovial.SampleLocation as AbstractMicrovialLocation).Active())
                    {

                        foreach (Analyte anAnalyte in Analyte.availableAnalytes)
                        {
                            Reagent aReagent = CalibrationManager.GetUniqueInstance().GetReagent(anAnalyte);
                            AddMDSampleInjectionWP(aMicrovial, anAnalyte, aReagent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes vials for a rack. First, every invalid vial in the whole list is dropped
        /// together with its waiting packages. Then each non-control location holding an MDSample
        /// goes to DoAddVial, which skips vials already present.
        /// </summary>
        internal void AddRack(Rack aRack)
        {
            lock (_presentVials)
            {
                for (int j = _presentVials.Count - 1; j >= 0; j--)
                {
                    MDSample aMicrovial = _presentVials[j];
                    if (!aMicrovial.Valid)
                    {
                        _presentVials.RemoveAt(j);
                        DoRemoveWPForVial(aMicrovial);
                    }
                }
            }
            foreach (VialLocation aLocation in aRack.fVialLocations)
            {
                if (!aLocation.ControlSample)
                {
                    if (aLocation.theMicrovial != null)
                    {
                        if (aLocation.theMicrovial is MDSample)
                        {
                            DoAddVial(aLocation.theMicrovial as MDSample);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs one analysis on demand and blocks the calling thread until it is done. Its priority
        /// is 4 * 1020 + 255 = 4335, between the MDSamples base of 4080 and the control samples
        /// base of 5100. It bypasses QueueMDSampleInjectionWP, so no prioritizing happens. The loop
        /// ends only when the package leaves the waiting list, checked once per second.
        /// </summary>
        internal double ForceAnalyzeSynchronous(CannulaStop.Sample aMicrovial, Reagent aReagent, LinearityInterval aLinearityInterval, out double[] theSamples, out SampleStatusCode status)
        {
            MDSampleInjectionWP wp = new MDSampleInjectionWP();
            wp.theSample = aMicrovial;
            wp.theAnalyte = aReagent.theReagentType.theAnalyte;
            wp.theReagent = aReagent;
            wp.theLinearityInterval = aLinearityInterval;
            wp.ShallRunInProductionState = true;
            wp.Priority = WorkPackage.PRIORITY_BASE_MDSamples + 255;

            lock (_waitingWorkPackages)
            {
                _waitingWorkPackages.Add(wp);
            }
            theScheduler.RequestWork(wp, this);
            while (true)
            {
                Thread.Sleep(1000);
                lock (_waitingWorkPackages)
                {
                    if (!_waitingWorkPackages.Contains(wp))
                    {
                        // CompensatedValues is read under the same lock that observed the removal.
                        theSamples = wp.CompensatedValues;
                        break;
                    }
                }
            }
            status = wp.measurementStatus;
            return wp.MeasuredConcentration;
        }
    }
}
