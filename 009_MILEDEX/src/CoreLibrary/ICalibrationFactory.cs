/*
 * Builds a Calibration from a reagent, a calibrator and a linearity interval.
 */
using MILEDEX.CannulaStop;

namespace MILEDEX.CoreLibrary
{
    public interface ICalibrationFactory
    {
        Calibration GetCalibration(Reagent aReagent, Calibrator aCalibrator, LinearityInterval aLinearityInterval);
    }
}
