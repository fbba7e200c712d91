/*
 * Runs a calibrator injection, then passes its compensated values and times to the calibration's
 * response check. For racks that are not production racks, it also stores the injection and the
 * check results in the database. It reports itself dependent on a rack or sample when the
 * calibrator, or any reagent composite of the calibration's reagent, is involved, and otherwise
 * defers to the base checks.
 */
using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;

namespace MILEDEX.WorkPackages
{
    internal class CalibratorInjectionWP : InjectionWP
    {
        internal CoreLibrary.Calibration theCalibration;

        internal CalibratorInjectionWP() { }

        protected override void DoExecute()
        {
			try
			{
				base.DoExecute();
			}
			catch (Exceptions.AirGapIssueException e)
			{
				// When air gap issues are not processed, the exception is swallowed and the
				// response check still runs after the base injection.
				if (this.theMachine.ProcessAirGapIssues)
				{
					throw e;
				}
			}
        

            #region ResponseCheck

            // These locals only receive the outputs of AddCalibratorInjection, which must assign
            // every out parameter, so the zero starting values never reach the database.
            bool isResponseFail = false;
            double adjustedConcentrationAt37C = 0;
            double responseAt37C = 0;
            double offsetAt37C = 0;
            double indexedResponse = 0;
            double compensatedResponse = 0;

            // DO the response check
            theCalibration.AddCalibratorInjection(this.CompensatedValues, this.Times,
                out isResponseFail, out adjustedConcentrationAt37C, out responseAt37C, out offsetAt37C,
                    out indexedResponse, out compensatedResponse);

            #endregion
            // Production racks skip the database record, though the response check above has
            // already been applied either way.
            if (!this.theCalibration.theCalibrator.theRack.IsProductionRack)
                CoreLibrary.DBController.GetUniqueInstance().AddCalibrationInjection(this.theCalibration.IdentifierInDB, false,
                                       this.InjectionTime, this.WaterLevel, this.Offset, this.Values, this.Times,
                                           isResponseFail,
                                               adjustedConcentrationAt37C, responseAt37C, offsetAt37C, indexedResponse,
                                                   compensatedResponse);
        }

        protected override bool CheckDependentOnRack(Rack aRack)
        {
            if (theCalibration != null)
            {
                if (theCalibration.theCalibrator.theRack == aRack)
                    return true;
                foreach (ReagentComposite rc in theCalibration.theReagent.theReagentComposite)
                {
                    if (rc.theRack == aRack)
                        return true;
                }
            }
            return base.CheckDependentOnRack(aRack);
        }

        protected override bool CheckDependentOnSample(Sample aSample)
        {
            if (theCalibration != null)
            {
                if (theCalibration.theCalibrator == aSample)
                    return true;

                foreach (ReagentComposite rc in theCalibration.theReagent.theReagentComposite)
                {
                    if (rc == aSample)
                        return true;
                }
            }
            return base.CheckDependentOnSample(aSample);
        }
    }
}
