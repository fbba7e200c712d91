/*
 * A sample that accepts only wash-bin locations: any other location throws before the base class
 * stores it.
 */
using System;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;

namespace MILEDEX.CannulaStop
{
    class BlankSample : Sample
    {
        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is WashBinLocation))
            {
                throw new ApplicationException("Must be a WashBinLocation!");
            }
            base.DoSetSampleLocation(location);
        }
    }
}
