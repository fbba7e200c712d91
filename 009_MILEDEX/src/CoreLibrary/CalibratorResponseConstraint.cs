/*
 * Minimum and maximum bounds for a calibrator response, stored per reagent type in CalibratorType.
 */
namespace MILEDEX.CoreLibrary
{
    public class CalibratorResponseConstraint
    {
        public double Min;
        public double Max;
    }
}
