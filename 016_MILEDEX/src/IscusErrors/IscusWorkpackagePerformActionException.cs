namespace MILEDEX.IscusErrors
{
	/// <summary>
	/// An unexpected exception stopped a work package; the reporter sets the level.
	/// </summary>
	public class IscusWorkpackagePerformActionException : IscusError
	{
		public string WorkpackageClass = "";
		public string ExceptionMessage = "";

		public override string DebugString()
		{
			return string.Format("Work package {0} failed: {1}. {2}", WorkpackageClass, ExceptionMessage, base.DebugString());
		}
	}
}
