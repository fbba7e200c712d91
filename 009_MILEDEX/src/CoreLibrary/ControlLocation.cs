/*
 * Removable item locations carry a reference number and an Active test. Control locations are
 * always active and hold one ControlSample.
 */
namespace MILEDEX.CoreLibrary
{
    internal abstract class RemoveableItemLocation : SensorPosition
    {
        internal int ReferenceNo = 0;
        internal abstract bool Active();
    }

    internal class ControlLocation : RemoveableItemLocation
    {
        internal ControlSample theControlSample = null;
        internal override bool Active()
        {
            return true;
        }
    }
}
