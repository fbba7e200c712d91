namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// This WorkPackage represents the final action executed by the state machine as a result of a
    /// CLIA Error. This Work package should only be outputted as the front WP
    /// </summary>
    class CallbackWP : WorkPackage
    {
		/// <summary>
		/// Does nothing when executed; the package is only the final marker for the CLIA error.
		/// </summary>
		protected override void DoExecute()
        {
        }
    }
}
