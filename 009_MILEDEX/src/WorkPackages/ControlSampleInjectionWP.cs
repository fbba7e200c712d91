/*
 * Control-sample injection: flags the run as a control for calibration, keeps it out of production
 * state and never touches the shared under-detection counter.
 */
using MILEDEX.CoreLibrary;
namespace MILEDEX.WorkPackages
{
    class ControlSampleInjectionWP : MDSampleInjectionWP
    {
        #region
        protected override void DoWithdrawWorkpackage()
        {
            if (theSample != null)
            {
                theSample.RemoveWaitingAnalysis();
            }
        }

        internal ControlSampleInjectionWP()
            : base()
        {
            this.Priority = WorkPackage.PRIORITY_BASE_ControlSamples;
            this.ShallRunInProductionState = false;
            this.isControlSample = true;
        }

        protected override bool DoAbort_Pre()
        {
            // Always stops the measurement and reports success, whether or not the sample was
            // reached; the base abort steps are skipped.
            this.AbortMeasurementThread();
            return true;
        }

        internal override void ResetUnderDetectionCounter()
        {
            // do nothing for Control samples
        }

        internal override void IncrementUnderDetectionCounter()
        {
            // do nothing for Control samples
        }

        #endregion
    }
}
