/*
 * A sensor position that adds nothing but a parameterless constructor.
 */
using MILEDEX.IscusErrors;

namespace MILEDEX.CannulaStop
{
    class AboveWashBinLocation : SensorPosition
    {
        #region IPosition Members

        public AboveWashBinLocation()
            : base()
        {
        }
        #endregion

    }
}
