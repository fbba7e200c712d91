/*
 * A sensor position type with no members beyond those of SensorPosition.
 */
namespace MILEDEX.CoreLibrary
{
    internal class WashBinLocation : SensorPosition
    {
    }
}
