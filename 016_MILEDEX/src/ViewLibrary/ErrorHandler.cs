using MILEDEX.IscusErrors;
using MILEDEX.ViewLibrary.Delegates;

namespace MILEDEX.ViewLibrary
{
	/// <summary>
	/// Singleton that receives the error reports of the core and hands each one on to the views
	/// subscribed to OnIscusError. A report made while no view is subscribed is dropped.
	/// </summary>
	public class ErrorHandler
	{
		private static ErrorHandler theUniqueInstance = null;

		public event IscusErrorDelegate OnIscusError;

		private ErrorHandler()
		{
		}

		public static ErrorHandler GetUniqueInstance()
		{
			lock (typeof(ErrorHandler))
			{
				if (theUniqueInstance == null)
				{
					theUniqueInstance = new ErrorHandler();
				}
				return theUniqueInstance;
			}
		}

		public void AddErrorReport(IscusError anError, object reporter)
		{
			AddErrorReport(anError, reporter, 0);
		}

		/// <summary>
		/// The reporter and the number are not passed on; the views get the error only.
		/// </summary>
		public void AddErrorReport(IscusError anError, object reporter, int errorNo)
		{
			IscusErrorDelegate handler = OnIscusError;
			if (handler != null)
			{
				handler(anError);
			}
		}
	}
}
