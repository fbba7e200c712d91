/*
 * Anything that can report its location as an XYZPosition.
 */
namespace MILEDEX.CoreLibrary
{
    internal interface IPosition
    {
        XYZPosition GetPosition();
    }
}
