/*
 * A microvial location that is always active and hands its control sample to another
 * ControlLocation when assigned.
 */
namespace MILEDEX.CannulaStop
{
    internal class ControlLocation: AbstractMicrovialLocation
    {
        internal ControlSample theControlSample;

        internal override bool Active()
        {
            return true;
        }

        protected override void AssignTo( XYZPosition dest )
        {
            base.AssignTo( dest );
            // Other destination types receive only the base copy.
            if (dest is ControlLocation)
            {
                ((ControlLocation)dest).theControlSample = this.theControlSample;
            }
        }
    };
}
