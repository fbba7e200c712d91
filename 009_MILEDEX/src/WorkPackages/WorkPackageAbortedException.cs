using System;

namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// Thrown when a running work package operation has been aborted.
	/// </summary>
	internal class WorkPackageAbortedException : ApplicationException
	{
		/// <summary>
		/// Raised from CheckForAbortAndThrowIfSo once Abort has been called.
		/// </summary>
		public WorkPackageAbortedException()
		{
		}
	}
}
