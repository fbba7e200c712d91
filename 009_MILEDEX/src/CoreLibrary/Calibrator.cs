/*
 * A Sample that may only be placed at a CalibratorLocation. Its position is handed out as a
 * read-only copy, and it counts as prepared once its rack has been both mixed and pierced.
 */
using System;
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;

namespace MILEDEX.CoreLibrary
{
    public class Calibrator : Sample
    {
        internal SensorPosition PiercingPosition;
        public CalibratorType theCalibratorType = null;

        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is CalibratorLocation))
                throw new ApplicationException("Must be a CalibratorLocation");
            base.DoSetSampleLocation(location);
        }

        public override XYZPosition GetPosition()
        {
            // The read-only clone means callers cannot move the stored location through the
            // returned object.
            return _sampleLocation.ShallowClone(true);
        }

        internal override bool HasBeenPrepared()
        {
            return (theRack != null && theRack.HasBeenMixed && theRack.HasBeenPierced);
        }

        protected override void DoVolumeChecks()
        {
            uint remainingVolume = RemainingVolume;
            uint capacity = theCalibratorType.Capacity;
            uint lowLimit = capacity / 10;
        }
    }
}
