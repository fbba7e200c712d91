/*
 * A HardwareException subtype that only passes its debug string to the base constructor.
 */
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;

namespace MILEDEX.Exceptions
{
    public class HardwareFailureErrorException : HardwareException
    {
        public HardwareFailureErrorException(string debugString)
            : base(debugString)
        {
        }
    }
}
