/*
 * Runs the glucose control-sample part. Each callback performs one synchronous analysis of a vial
 * with the given reagent, records it and feeds the value to the control statistics. Old ISCUS
 * hardware runs 12 injections over 4 vials, and other hardware runs 16 injections over 16 vials.
 * The _running flag stops a second callback from being issued or acted on while an analysis is in
 * progress. After the final iteration, the controls verdict decides pass or fail.
 */
using System;
using MILEDEX.CannulaStop;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.Exceptions;
using MILEDEX.Scheduling;
using MILEDEX.SeriesBase;
using MILEDEX.WorkPackages;

namespace MILEDEX.Production
{
    class GlucosePart : ProductionTestPart
    {
        private const int NO_OF_ITERATIONS_ISCUS = 12;
        private const int NO_OF_ITERATIONS_FORSCUS = 16;

        int NO_OF_ITERATIONS
        {
            get
            {
                if (theISCUSHardwareVersion == ISCUSHardwareVersion.hwvOldISCUS)
                {
                    return NO_OF_ITERATIONS_ISCUS;
                }
                return NO_OF_ITERATIONS_FORSCUS;
            }
        }

        private const int VIALS_NEEDED_FOR_TEST_FORSCUS_GLUCOSE = 16;
        private const int VIALS_NEEDED_FOR_TEST_ISCUS_GLUCOSE = 4;

        /// <summary>
        /// Hardware versions not listed fall back to four vials, while NO_OF_ITERATIONS gives them
        /// 16 iterations.
        /// </summary>
        protected int VIALS_NEEDED_FOR_TEST
        {
            get
            {
                switch (theISCUSHardwareVersion)
                {
                    case ISCUSHardwareVersion.hwvOldISCUS:
                        return VIALS_NEEDED_FOR_TEST_ISCUS_GLUCOSE;
                    case ISCUSHardwareVersion.hwvFORSCUS:
                    case ISCUSHardwareVersion.hwvNewISCUS:
                        return VIALS_NEEDED_FOR_TEST_FORSCUS_GLUCOSE;
                }
                return VIALS_NEEDED_FOR_TEST_ISCUS_GLUCOSE;
            }
        }


        private bool _running;
        private ProductionTestComposite _reagent;
        private Sample[] _vials;
        private ISCUSHardwareVersion theISCUSHardwareVersion;
        
        internal GlucosePart(ISCUSHardwareVersion hardware, int currentProductionTest, int batch, ProductionTestComposite useReagent, Sample[] useVials)
            : base(currentProductionTest, batch)
        {
            theISCUSHardwareVersion = hardware;
            _reagent = useReagent;
            _vials = useVials;
        }


        protected override string DoGetMinorTest() { return PRODUCTION_TEST_MINOR_Glucose_Sample; }

        internal override int BatchSize()
        {
            return NO_OF_ITERATIONS;
        }

        internal override string GetPartName() { return PRODUCTION_TEST_MINOR_Glucose_Sample; }

        protected override WorkPackage[] DoGetWorkpackages()
        {
            // No new callback is issued while an analysis is in progress; otherwise each request
            // yields one callback, which means one injection.
            if (_running)
            {
                return null;
            }
            return new WorkPackage[] { new CallbackWP() };
        }

        protected override void DoPerformAction(WorkPackage aWorkPackage)
        {
            if (!_running && aWorkPackage is CallbackWP)
            {
                _running = true;
                _iteration++;
                Boolean tempResult = false;
                double tempMeas = -1;
                
                double mean= 0;
                double cv= 0;
                string actualErrorInformation = "Failed";
                try
                {
                    AnalysisManager scheduler = AnalysisManager.GetUniqueInstance();
                    // Statistics are reset and the start message is sent only on the first
                    // injection.
                    if(_iteration ==  1)
                    {
                        theCalculate.ResetControlTest();
                        string partStartMessage = string.Format("Glucose sample injections scheduled ({0} parts)", NO_OF_ITERATIONS);
                        SendGeneralProductionRI(partStartMessage);
                        LogMaster.AddToLog(4096ul, partStartMessage);
                    }

               	    double[] meas=null;
               	    SampleStatusCode scode;
                    // Vials are reused in a cycle. On old ISCUS, iterations 1, 5 and 9 all use
                    // vial index 0; with 16 vials each vial is used once.
                    tempMeas = scheduler.ForceAnalyzeSynchronous(_vials[(_iteration - 1) % VIALS_NEEDED_FOR_TEST], _reagent.actualReagent, 
                        _reagent.actualReagent.theReagentType.theLinearityInterval, out meas, out scode);
                    // The returned value is stored even when the status is not OK; only the status
                    // decides the pass flag for this injection.
                    tempResult = (scode == SampleStatusCode.measurement_OK) ;

                    theDBController.AddProductionTestCase(_currentProductionTest, PRODUCTION_TEST_MINOR_Glucose_Sample, _batch, _iteration, tempMeas, tempResult, meas);

                theCalculate.AddControlMeasurement(tempMeas, out mean, out cv);
                if (_iteration == NO_OF_ITERATIONS)
                {
                    // On the last iteration the per-injection flag is replaced by the controls
                    // verdict, which also supplies the final mean, CV and error text.
                    tempResult = theCalculate.ControlsOK(out mean, out cv, out actualErrorInformation);
                    string additionalInformation = string.Format("av:{0:F2} ({1:F2})", mean, cv);
                    theDBController.UpdateProductionTestCasePostAnalysis(_currentProductionTest, PRODUCTION_TEST_MINOR_Glucose_Sample, _batch, tempResult, actualErrorInformation, additionalInformation);
                }
                }
                finally
                {
                    // This block runs even when the analysis throws, so _running is cleared and
                    // progress is still reported. In that case tempResult is still false and the
                    // failure carries the default text "Failed". Mean and CV are still 0 if the
                    // throw came before they were computed.
                    _completed = _iteration == NO_OF_ITERATIONS;
                    _running = false;
                    string addInfo = string.Format("av:{0:F2} ({1:F2})", mean, cv);
                    FirePartCompleted(_iteration,
                        string.Format("{0:F2} av:{1:F2} ({2:F2})", tempMeas, mean, cv),
                        tempResult,
                        _completed,
                        addInfo);
                    if (!tempResult)
                    {
                        FireFailed(actualErrorInformation, addInfo);
                    }
                }
            }
        }
    }
}
