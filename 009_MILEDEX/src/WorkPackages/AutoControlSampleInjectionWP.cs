/*
 * Runs a control-sample injection unchanged; it differs from its base in the scheduling priority
 * and, via the second constructor, the mmrc level and min/max check given to calibration.
 */
using MILEDEX.CoreLibrary;
namespace MILEDEX.WorkPackages
{
    class AutoControlSampleInjectionWP : ControlSampleInjectionWP
    {
        #region
        internal MILEDEX.CoreLibrary.CalibratorType theCalibratorType;


        internal AutoControlSampleInjectionWP()
            : base()
        {
            // Overrides the control-sample priority the base constructor just set.
            this.Priority = WorkPackage.PRIORITY_BASE_AutoControls;
        }
        internal AutoControlSampleInjectionWP(double ammrc_level, bool aMinMaxCheck)
            : base()
        {
            this.Priority = WorkPackage.PRIORITY_BASE_AutoControls;
            this.mmrc_level = ammrc_level;
            this.MinMaxInIntervalCheck = aMinMaxCheck;
        }

        protected override void DoExecute()
        {
            base.DoExecute();
        }
        #endregion Methods
    }
}
