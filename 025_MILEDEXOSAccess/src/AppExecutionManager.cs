using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MILEDEX.OSAccess
{
	/// <summary>
	/// Lets a program run once per machine. The first instance holds an exclusive lock
	/// (flock) on a lock file named after the program until it is disposed or ends.
	/// </summary>
	public class AppExecutionManager : IDisposable
	{
		private const int LOCK_EX = 2;
		private const int LOCK_NB = 4;

		[DllImport("libc")]
		private static extern int flock(int fd, int operation);

		private FileStream lockFile;
		private bool isFirstInstance;

		public AppExecutionManager(string applicationName)
		{
			lockFile = new FileStream(Path.Combine(Path.GetTempPath(), applicationName + ".lock"),
				FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			isFirstInstance = flock(lockFile.SafeFileHandle.DangerousGetHandle().ToInt32(), LOCK_EX | LOCK_NB) == 0;
		}

		public bool IsFirstInstance
		{
			get { return isFirstInstance; }
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Closing the file releases the lock.
		/// </summary>
		public void Dispose()
		{
			lockFile.Close();
		}
	}
}
