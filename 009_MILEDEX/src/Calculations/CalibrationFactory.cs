/*
 * Builds calibrations through the ICalibrationFactory interface; every call returns a new
 * TimeDependentCalibration made from the given reagent, calibrator and linearity interval.
 */
using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;

namespace MILEDEX.Calculations
{
    public class CalibrationFactory : ICalibrationFactory
    {
        Calibration ICalibrationFactory.GetCalibration(Reagent aReagent, Calibrator aCalibrator, LinearityInterval aLinearityInterval)
        {
            Calibration calibration = new TimeDependentCalibration(aReagent, aCalibrator, aLinearityInterval);
            return calibration;
        }
    }
}
