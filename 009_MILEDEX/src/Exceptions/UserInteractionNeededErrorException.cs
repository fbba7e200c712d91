using MILEDEX.CoreLibrary;

namespace MILEDEX.Exceptions
{
    /// <summary>
    /// A hardware exception means something wrong with the inner mechanics or electronics.
    /// The user can not fix himself it.
    /// 
    /// Warning: no new classes may be defined here (thus no new exception codes may be added!)
    /// </summary>
    public class UserInteractionNeededErrorException : HardwareException
    {
        /// <summary>
        /// Passes zero for both numeric base arguments, so callers can tell this case apart only by
        /// the exception type.
        /// </summary>
        public UserInteractionNeededErrorException(string debugString) : base(debugString, 0, 0)
        {
        }
    }
}
