namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Manual control has started (Started true) or stopped.
	/// </summary>
	public class ManualControl_StartStopRI : ManualControlRI
	{
		public bool Started;

		public ManualControl_StartStopRI(bool started)
		{
			Started = started;
		}
	}
}
