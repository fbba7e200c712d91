using MILEDEX.CoreLibrary;

namespace MILEDEX.Exceptions
{
    /// <summary>
    /// A hardware exception means something wrong with the inner mechanics or electronics.
    /// The user can not fix himself it.
    /// 
    /// Warning: no new classes may be defined here (thus no new exception codes may be added!)
    /// </summary>
    public class AirGapIssueException : HardwareException
    {
        /// <summary>
        /// Passes zero for both numeric base arguments; only the debug string carries information
        /// about the air-gap problem.
        /// </summary>
        public AirGapIssueException(string debugString) : base(debugString, 0, 0)
        {
        }
    }
}
