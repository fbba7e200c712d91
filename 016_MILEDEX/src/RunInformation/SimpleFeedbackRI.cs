namespace MILEDEX.RunInformation
{
	/// <summary>
	/// This run info is able to yield a simple message that will has to displayed on screen.
	/// </summary>
	public class SimpleFeedbackRI:SimpleStatusInformationRI
	{

		//--------------------------------------------------------------
		// METHODS
		//-------------------------------------------------------------- 
		public SimpleFeedbackRI(string feedbackMessage) : base()
		{
			this.Message = feedbackMessage;
		}
		//==============================================================
	}
	//##############################################################
}
