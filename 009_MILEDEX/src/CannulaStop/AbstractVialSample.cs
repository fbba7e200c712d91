/*
 * A sample whose location must be a VialLocation: any other SensorPosition type is rejected with
 * an exception. GetPosition hands out a shallow copy marked read-only rather than the stored
 * location. The analyte check is delegated to the vial location and is false when no location is
 * set.
 */
using System;

using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.Chemistry;

namespace MILEDEX.CannulaStop
{
    class AbstractVialSample : Sample
    {
        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is VialLocation))
            {
                throw new ApplicationException("Must be a VialLocation!");
            }
            base.DoSetSampleLocation(location);
        }
        public override MILEDEX.CannulaStop.XYZPosition GetPosition()
        {
            return _sampleLocation.ShallowClone(true);
        }
        internal bool AnalyteShallBeAnalyzed(Analyte anAnalyte)
        {
          return _sampleLocation != null && (_sampleLocation as VialLocation).AnalyteShallBeAnalyzed(anAnalyte);
        }
    }
}
