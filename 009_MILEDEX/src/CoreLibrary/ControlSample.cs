/*
 * A sample bound to a ControlLocation. Setting any other location throws, and GetPosition returns
 * a read-only clone instead of the stored location object.
 */
using System;

namespace MILEDEX.CoreLibrary
{
    internal class ControlSample : Sample
    {

        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is ControlLocation))
                throw new ApplicationException("Must be a ControlLocation!");
            base.DoSetSampleLocation(location);
        }
        public override XYZPosition GetPosition()
        {
            return _sampleLocation.ShallowClone(true);
        }
    }
}
