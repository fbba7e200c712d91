/*
 * An abstract sensor position whose subclasses must implement the boolean Active() query.
 */
using MILEDEX.IscusErrors;
using MILEDEX.Common;
using MILEDEX.Commands;

namespace MILEDEX.CannulaStop
{
    abstract class AbstractMicrovialLocation : SensorPosition
    {
        abstract internal bool Active();

        protected AbstractMicrovialLocation()
            : base()
        {
        }

    }
}
