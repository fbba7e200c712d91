namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Abstract class for all Status Information RI:s.
	/// </summary>
	public abstract class StatusInformationRI : RunInfo
	{
	}

	/// <summary>
	/// Abstract class for a suit of status information RI:s.
	/// These RI:s contain only a message string. More advanced
	/// RI:s will be based on one of the other intermediate classes.
	/// </summary>
	public abstract class SimpleStatusInformationRI : StatusInformationRI
	{
		/// <summary>
		/// A message string that is used to be displayed on
		/// StatusMessagesView.
		/// </summary>
		public string Message = "";
	}

	/// <summary>
	/// Abstract intermediate class for a suit of manual control RI:s
	/// </summary>
	public abstract class ManualControlRI : SimpleStatusInformationRI
	{
	}

	#region ManualControl RIs

	/// <summary>
	/// RI for performing manual commands.
	/// </summary>
	public class ManualControl_RequestPerformed : ManualControlRI
	{
	}
	#endregion
}
