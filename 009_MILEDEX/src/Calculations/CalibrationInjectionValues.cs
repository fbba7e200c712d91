/*
 * Marker subclass of InjectionValues for calibration injections that only calls the base
 * constructor.
 */
using MILEDEX.CoreLibrary;

namespace MILEDEX.Calculations
{
    class CalibrationInjectionValues : InjectionValues
    {
        public CalibrationInjectionValues()
            : base()
        {
        }
    }
}
