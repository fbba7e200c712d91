/*
 * A sample that may only be placed at a ServiceCompositeLocation; assigning any other location
 * throws ApplicationException.
 */
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;

namespace MILEDEX.CoreLibrary
{
    internal class ServiceComposite : Sample
    {
        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is ServiceCompositeLocation))
                throw new System.ApplicationException("Must be a ServiceCompositeLocation!");
            base.DoSetSampleLocation(location);
        }
    }
}
