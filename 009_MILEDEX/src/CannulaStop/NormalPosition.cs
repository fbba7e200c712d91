/*
 * Declares a SensorPosition subtype whose constructor only calls the base constructor.
 */
namespace MILEDEX.CannulaStop
{
    public class NormalPosition : SensorPosition
    {
        public NormalPosition() : base()
        {
        }
    }
}
