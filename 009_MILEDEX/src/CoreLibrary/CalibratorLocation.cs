/*
 * A sensor position that can hold a reference to one Calibrator.
 */
namespace MILEDEX.CoreLibrary
{
    internal class CalibratorLocation : SensorPosition
    {
        internal Calibrator calibrator = null;
    }
}
