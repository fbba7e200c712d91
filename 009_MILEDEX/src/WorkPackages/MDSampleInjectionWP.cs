/*
 * Measures one analyte of a sample: the inherited injection collects compensated values and times,
 * the reagent's latest complete calibration converts them into a concentration and polynomial
 * factors, and the concentration is added to the sample. Before running, locking requires the
 * sample to still want the analyte and, except for auto control samples, the QC manager to allow
 * it. A static counter tracks consecutive under-detection or failed results across instances and
 * dispatches an empty-vials warning at ten. When execution ends, the sample's waiting analysis is
 * cleared whether it succeeded or failed.
 */
using System;
using System.Collections.Generic;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.Chemistry;
using MILEDEX.Common;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.OSAccess;
using MILEDEX.Exceptions;
using MILEDEX.SeriesBase;
using MILEDEX.CannulaStop;
using MILEDEX.Data;

namespace MILEDEX.WorkPackages
{
    internal class MDSampleInjectionWP : InjectionWP
    {
        internal Recording theRecording;
        #region

        protected MILEDEX.Scheduling.QCManager theQCManager = MILEDEX.Scheduling.QCManager.GetUniqueInstance();

        private MILEDEX.CoreLibrary.Calibration _calibration;

        internal MILEDEX.CoreLibrary.Calibration theCalibration
        {
            get { return _calibration; }
        }

        internal int AnalysisInjections = 1;


        internal string operatorIdentity = "";

        internal double MeasuredConcentration = Double.NaN;

        internal double PolynomeFactor_A;
        internal double PolynomeFactor_B;
        internal double PolynomeFactor_C;
        internal double PolynomeFactor_D;

        /// <summary>
        /// Passed to the calibration together with the min/max check; this default applies unless a
        /// constructor supplies a level.
        /// </summary>
        internal double mmrc_level = 0.5;

        internal bool MinMaxInIntervalCheck = true;


        /// <summary>
        /// this parameter shows any messages stemming from a miss during 
        /// the measurement and is communicated to the View.
        /// </summary>
        internal MILEDEX.SeriesBase.SampleStatusCode measurementStatus = MILEDEX.SeriesBase.SampleStatusCode.undefined;


        internal MDSampleInjectionWP(double ammrc_level, bool aMinMaxCheck)
        {
            this.ShallRunInProductionState = false;
            mmrc_level = ammrc_level;
            MinMaxInIntervalCheck = aMinMaxCheck;
        }

        internal MDSampleInjectionWP()
        {
            this.ShallRunInProductionState = false;
        }

        virtual internal void ResetUnderDetectionCounter()
        {
            underDetectionCounter = 0;
        }

        virtual internal void IncrementUnderDetectionCounter()
        {
            underDetectionCounter++;
        }
        #endregion

        internal bool isControlSample = false;

        private const int UNDER_DETECTION_COUNT_LIMIT_TO_ISSUE_WARNING = 10;
        /// <summary>
        /// Static, so consecutive results from every instance feed one count; the control-sample
        /// subclass overrides the increment and reset to leave it alone.
        /// </summary>
        private static int underDetectionCounter = 0;

        protected override bool DoAbort_Pre()
        {
            base.DoAbort_Pre();

            // The thread is aborted only while the sample has not been reached; otherwise false is
            // returned and the abort is not handled here.
            if (!beenToSample)
            {
                AbortMeasurementThread();
                return true;
            }

            return false;
        }

        protected override void DoClone(WorkPackage wp)
        {
            base.DoClone(wp);
            // Hands the same recording to the clone.
            if (wp is MDSampleInjectionWP)
            {
                (wp as MDSampleInjectionWP).theRecording = this.theRecording;
            }
        }

        protected override void DoWithdrawWorkpackage()
        {
            theSample.RemoveWaitingAnalysis();
        }

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            // An MDSample that no longer wants this analyte refuses the lock.
            if (theSample is MDSample && ((MDSample)theSample).AnalyteShallBeAnalyzed(theAnalyte) == false)
            {
                return false;
            }
            if (theSample is AutoControlSamples.AutoControlSample)
            {
                return base.DoRequestLock(items);
            }
            else
            {
                // Short-circuit: the base lock is not requested when the QC manager refuses the
                // analyte.
                return theQCManager.MayRunAnalyte(theAnalyte) && base.DoRequestLock(items);
            }
        }

        protected override void DoExecute()
        {
            try
            {
                try
                {
                    base.DoExecute();
                }
                catch (AirGapIssueException ex1)
                {
                    // An air-gap issue is rethrown only when the machine processes such issues;
                    // otherwise evaluation continues below.
                    if (theMachine.ProcessAirGapIssues)
                    {
                        throw ex1;
                    }
                }
                _calibration = theReagent.GetLatestCompleteCalibration();
                // Without a valid complete calibration the package aborts and throws instead of
                // reporting a concentration.
                if (_calibration != null && _calibration.Valid())
                {
                    measurementStatus = _calibration.SampleInjection(this.CompensatedValues, this.Times, out MeasuredConcentration,
                       out PolynomeFactor_A, out PolynomeFactor_B, out PolynomeFactor_C, out PolynomeFactor_D,
                           isControlSample, this.mmrc_level, this.MinMaxInIntervalCheck);

                    switch (measurementStatus)
                    {
                        case SampleStatusCode.under_detection_limit:
                        case SampleStatusCode.measurement_failed:
                            //Increment counter of consecutive under detection results)
                            this.IncrementUnderDetectionCounter();

                            // Example: ten consecutive failing results bring the counter to 10,
                            // one warning is dispatched with count 10, then the counter restarts
                            // at 0.
                            if (underDetectionCounter >= UNDER_DETECTION_COUNT_LIMIT_TO_ISSUE_WARNING)
                            {
                                var info = new MILEDEX.RunInformation.EmptyVialsWarningRI();
                                info.UnderDetectionCount = underDetectionCounter;
                                MILEDEX.CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(info);
                                this.ResetUnderDetectionCounter();
                            }

                            break;
                        // Any other status breaks the streak.
                        default:
                            //Reset counter of consecutive under detection results)
                            this.ResetUnderDetectionCounter();
                            break;
                    }

                    // A failed measurement still stores its concentration; only an
                    // under-detection-limit result is left out.
                    if (measurementStatus != SampleStatusCode.under_detection_limit)
                    {
                        theSample.AddAnalyteConcentration(theAnalyte, MeasuredConcentration);
                    }
                }
                else
                {
                    Abort();
                    throw new WorkPackageAbortedException();
                }
            }
            finally
            {
                // Runs on success, abort or exception so the sample no longer awaits this
                // analysis.
                if (theSample != null)
                {
                    theSample.RemoveWaitingAnalysis();
                }
            }
        }
        protected override bool CheckDependentOnRack(Rack aRack)
        {
            // Adds nothing to the inherited rack dependency check.
            return base.CheckDependentOnRack(aRack);
        }
    }
}
