/*
 * A sensor position that can hold one ServiceComposite reference.
 */
namespace MILEDEX.CoreLibrary
{
    internal class ServiceCompositeLocation : SensorPosition
    {
        internal ServiceComposite theServiceComposite = null;
    }
}
