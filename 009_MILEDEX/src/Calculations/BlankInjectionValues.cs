/*
 * Marker subclass of InjectionValues for blank injections that only calls the base constructor.
 */
using MILEDEX.CoreLibrary;

namespace MILEDEX.Calculations
{
    class BlankInjectionValues : InjectionValues
    {
        public BlankInjectionValues()
            : base()
        {
        }
    }
}
