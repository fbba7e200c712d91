/*
 * A service composite tagged with its fluid type, which stays cftUnknown until a caller assigns
 * one.
 */
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;

namespace MILEDEX.CoreLibrary
{
    internal class CleaningFluid : ServiceComposite
    {

        public enum CleaningFluidType
        {
            cftUnknown = 0, cftHypoclorite = 1, cftNitricAcid = 2
        }

        public CleaningFluidType FluidType;
    }
}
