/*
 * Abstracts anything that reports its XYZ position when asked.
 */
namespace MILEDEX.CannulaStop
{
    internal interface IPosition
    {
        XYZPosition GetPosition();
    }
}
