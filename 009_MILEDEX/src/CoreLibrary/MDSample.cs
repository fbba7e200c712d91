/*
 * A sample that accepts only a VialLocation and reports a read-only clone of it as its position.
 * AnalyteShallBeAnalyzed answers true for every analyte passed to it.
 */
using System;

namespace MILEDEX.CoreLibrary
{
    internal class MDSample : Sample
    {

        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is VialLocation))
                throw new ApplicationException("Must be a VialLocation!");
            base.DoSetSampleLocation(location);
        }
        internal bool AnalyteShallBeAnalyzed(MILEDEX.Chemistry.Analyte anAnalyte)
        {
            return true;
        }
        public override XYZPosition GetPosition()
        {
            return _sampleLocation.ShallowClone(true);
        }
    }
}
