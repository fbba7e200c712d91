/*
 * Bottle location that also carries its calibrator and copies that link whenever it is assigned
 * onto another CalibratorLocation.
 */
using MILEDEX.CannulaStop;

namespace MILEDEX.CannulaStop
{
    class CalibratorLocation : GenericBottleLocation
    {
		internal Calibrator calibrator;
        protected override void AssignTo(XYZPosition dest)
        {
            base.AssignTo(dest);
            if (dest is CalibratorLocation)
                ((CalibratorLocation)dest).calibrator = calibrator;

        }
    }
}
