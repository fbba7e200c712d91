/*
 * Runs an injection through the base work package, then feeds the compensated values and times
 * into its calibration as a blank injection. For non-production racks it also records the
 * injection and fit result in the database. The dependency checks also report the calibrator's
 * rack or sample and every reagent composite of the calibration's reagent.
 */
using MILEDEX.DeviceProxies;

namespace MILEDEX.WorkPackages
{
    class BlankInjectionWP : InjectionWP
    {
        /// <summary>
        /// DoExecute dereferences this without a check, so it must be set before execution; the
        /// dependency checks allow null.
        /// </summary>
        internal MILEDEX.CoreLibrary.Calibration theCalibration;

        internal BlankInjectionWP()
            : base()
        {
            UseSample = true;
            UseReagentInsteadOfWashBinForBlank = false;
        }

        internal BlankInjectionWP(bool useSample, bool useReagentInsteadOfWashBinForBlank)
        {
            UseSample = useSample;
            UseReagentInsteadOfWashBinForBlank = useReagentInsteadOfWashBinForBlank;
        }

        protected override void DoExecute()
        {
            try
            {
                base.DoExecute();
            }
            catch (MILEDEX.Exceptions.AirGapIssueException airGapIssue)
            {
                if (theMachine.ProcessAirGapIssues)
                {
                    throw airGapIssue;
                }
            }
            bool approved;
            double coeffA, coeffB, coeffC, coeffD, Res2Sum;
            theCalibration.AddBlankInjection(this.CompensatedValues, this.Times, out approved, out coeffA, out coeffB, out coeffC, out coeffD, out Res2Sum);
            // The database row is written only for calibrators on non-production racks; production
            // runs just update the in-memory calibration.
            if (!this.theCalibration.theCalibrator.theRack.IsProductionRack)
            {
                MILEDEX.CoreLibrary.DBController.GetUniqueInstance().AddCalibrationInjection(this.theCalibration.IdentifierInDB, true, this.InjectionTime, this.WaterLevel, this.Offset, this.Values, this.Times, approved, coeffA, coeffB, coeffC, coeffD, Res2Sum);
            }
        }

        /// <summary>
        /// Returns true for the calibrator's rack or any rack holding one of the reagent's
        /// composites, and otherwise defers to the base rule.
        /// </summary>
        protected override bool CheckDependentOnRack(Rack aRack)
        {
            if (theCalibration != null)
            {
                if (theCalibration.theCalibrator.theRack == aRack)
                {
                    return true;
                }
                foreach (CannulaStop.ReagentComposite rc in theCalibration.theReagent.theReagentComposite)
                {
                    if (rc.theRack == aRack)
                    {
                        return true;
                    }
                }
            }
            return base.CheckDependentOnRack(aRack);
        }

        /// <summary>
        /// Compares by object identity against the calibrator and each reagent composite before
        /// falling back to the base check.
        /// </summary>
        protected override bool CheckDependentOnSample(CannulaStop.Sample aSample)
        {
            if (theCalibration != null)
            {
                if (theCalibration.theCalibrator == aSample)
                {
                    return true;
                }
                foreach (CannulaStop.ReagentComposite rc in theCalibration.theReagent.theReagentComposite)
                {
                    if (rc == aSample)
                    {
                        return true;
                    }
                }
            }
            return base.CheckDependentOnSample(aSample);
        }
    
    
    }
}
