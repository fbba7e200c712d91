using System.Collections;

namespace MILEDEX.IscusErrors
{
	/// <summary>
	/// How serious an error is; it decides how the view reacts to it.
	/// </summary>
	public enum ErrorLevelEnumeration
	{
		ErrorReport,
		UserInteractionNeeded,
		HardwareFailure,
		DBFailure,
		ShutDown
	}

	/// <summary>
	/// Base class for all errors the core reports to the view through the ErrorHandler.
	/// </summary>
	public abstract class IscusError
	{
		/// <summary>
		/// ErrorReport unless the error class or the reporter sets another level.
		/// </summary>
		public ErrorLevelEnumeration ErrorLevel = ErrorLevelEnumeration.ErrorReport;

		/// <summary>
		/// Errors (IscusError) that followed this one.
		/// </summary>
		public ArrayList SubsequentErrors = new ArrayList();

		/// <summary>
		/// Each error class puts its own text in front of the text of its base class.
		/// </summary>
		public virtual string DebugString()
		{
			return string.Format("Error level: {0}", ErrorLevel);
		}
	}
}
