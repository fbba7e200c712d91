namespace MILEDEX.IscusErrors
{

    /// <summary>
    /// Holds information about detected Wash-Waste faults
    /// </summary>
    public class WashWasteHandleNotDownError : WashWasteError
    {

        /// <summary>
        /// Prefixes the fault text to whatever the base error reports, so the handle message always
        /// comes first.
        /// </summary>
        public override string DebugString()
        {
            return string.Format( "Wash-Waste handle is not down. {0}", base.DebugString() );
        }
    }

}
