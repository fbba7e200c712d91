/*
 * Accepts only a WashBinLocation as its location and throws ApplicationException when given any
 * other position.
 */
using System;

namespace MILEDEX.CoreLibrary
{
    internal class BlankSample : Sample
    {

        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is WashBinLocation))
                throw new ApplicationException("Must be a WashBinLocation!");
            base.DoSetSampleLocation(location);
        }
    }
}
