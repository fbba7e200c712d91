namespace MILEDEX.RunInformation
{
    /// <summary>
    /// Base class representing a warning log.
    /// </summary>
	public abstract class WarningRI:RunInfo
	{
		//--------------------------------------------------------------
		// CONSTRUCTORS
		//--------------------------------------------------------------
		protected WarningRI():base()
		{			
		}
		
	}
}
