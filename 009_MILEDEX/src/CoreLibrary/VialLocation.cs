/*
 * A removable item location for an MDSample, active only once a non-empty catheter location is
 * set.
 */
namespace MILEDEX.CoreLibrary
{
    internal class VialLocation : RemoveableItemLocation
    {
        internal MDSample theMicrovial;
        internal int PositionNumber;
        internal override bool Active()
        {
            return (CatheterLocation.Length > 0);  
        }
        internal string CatheterLocation = string.Empty;
    }
}
