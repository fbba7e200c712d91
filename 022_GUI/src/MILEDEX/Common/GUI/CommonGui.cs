using System;
using System.IO;
using System.Resources;
using MILEDEX.ViewLibrary.Interfaces;

namespace MILEDEX.Common.GUI
{
	/// <summary>
	/// What the common forms share: the string table of their texts (CommonGui.resx) and the
	/// patient data device.
	/// </summary>
	public class CommonGui
	{
		/// <summary>
		/// Holds the single instance, created by the first caller.
		/// </summary>
		private static CommonGui uniqueInstance;
		private ResourceManager LocRM;

		private CommonGui(IViewController anIViewController)
		{
			LocRM = new ResourceManager(typeof(CommonGui));
		}

		/// <summary>
		/// Creates the instance on the first call; later calls return the same one.
		/// </summary>
		public static CommonGui GetUniqueInstance(IViewController anIViewController)
		{
			if (uniqueInstance == null)
			{
				uniqueInstance = new CommonGui(anIViewController);
			}
			return uniqueInstance;
		}

		/// <summary>
		/// The text stored under the key in the string table (null for a key it lacks).
		/// </summary>
		public string GetString(string key)
		{
			return LocRM.GetString(key);
		}

		/// <summary>
		/// The medium a patient data device (a folder path) stands for: the USB disk, the network
		/// store, or else the SD card.
		/// </summary>
		public static XMLSource GetDataSource(string device)
		{
			if (device == @"\Hard Disk\")
			{
				return XMLSource.USB;
			}
			if (!string.IsNullOrEmpty(device) && device.Equals(IscusParameters.NetworkStore))
			{
				return XMLSource.NetworkStore;
			}
			return XMLSource.SDCard;
		}

		/// <summary>
		/// True when the card under the path can be written, i.e. its write lock is off.
		/// </summary>
		public static bool SDMemUnlocked(string path)
		{
			string testFile = Path.Combine(path, "unlocked.tmp");
			try
			{
				File.WriteAllText(testFile, "");
				File.Delete(testFile);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
