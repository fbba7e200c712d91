using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using MILEDEX.Common;

namespace MILEDEX.OSAccess
{
	/// <summary>
	/// The device's storage, registry, processes and windows. The CE shell programs (VNC server,
	/// FTP server, control panel, touch calibration, task bar) and the clock are hosts here:
	/// those calls are stand-ins that only record themselves in HOST_CALLS_LOG.
	/// </summary>
	public static class OS_Access
	{
		public const string SDMEM_CARD = @"\SDMEM";
		public const string USB_HARDDISK = @"\Hard Disk";
		public const string MIGRATE_FOLDER = "Migrate";
		public const string DEVICE_DATA_FOLDER = "ISCUSflex";
		public const string USER_FILENAME = "Users.dat";
		public const string IDENT_KEY = "Ident";
		public const string NAME = "Name";
		public const string STARTWINVNC = "StartWinVNC";
		public const string USE_NETWORK_STORE = "UseNetworkStore";
		public const string NETWORK_STORE = "NetworkStore";

		private const string NAND_STORE = @"\NAND Store\";
		private const string MCU_FOLDER = @"\NAND Store\MCU\";
		private const string CLIA_FOLDER = @"\NAND Store\MCU\CLIA";
		private const string ADMINISTRATOR_SETTINGS_FILENAME = "AdministratorSettings.Dat";
		private const string DATABASE_FILENAME = "IscusDB.sdf";
		private const string REGISTRY_INI_FILENAME = "Registry.ini";
		private const string HOST_CALLS_LOG = @"\NAND Store\MCU\HostCalls.txt";

		#region Files
		//____________________________________________________________________________________
		/// <summary>
		/// Copies the folder with its subfolders; without overwrite, files already there stay.
		/// </summary>
		public static void CopyDirectory(string source, string destination, bool overwrite)
		{
			Directory.CreateDirectory(destination);
			foreach (string file in Directory.GetFiles(source))
			{
				string destinationFile = Path.Combine(destination, Path.GetFileName(file));
				if (overwrite || !File.Exists(destinationFile))
				{
					File.Copy(file, destinationFile, true);
				}
			}
			foreach (string folder in Directory.GetDirectories(source))
			{
				CopyDirectory(folder, Path.Combine(destination, Path.GetFileName(folder)), overwrite);
			}
		}

		public static void DeleteDirectory(string path)
		{
			Directory.Delete(path, true);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Copies a file from the device's migrate folder into \NAND Store; a file the folder
		/// lacks is skipped.
		/// </summary>
		public static void MigrateFileFrom(string device, string fileName)
		{
			MigrateFile(Path.Combine(Path.Combine(device, MIGRATE_FOLDER), fileName), NAND_STORE + fileName);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Copies log files from the device's migrate folder to \NAND Store\MCU, where the logs are.
		/// </summary>
		public static void MigrateLogFilesFrom(string device, string[] fileNames)
		{
			foreach (string fileName in fileNames)
			{
				MigrateFile(Path.Combine(Path.Combine(device, MIGRATE_FOLDER), fileName), MCU_FOLDER + fileName);
			}
		}

		public static void CopyDBFrom(string device)
		{
			MigrateFile(Path.Combine(Path.Combine(device, MIGRATE_FOLDER), DATABASE_FILENAME), MCU_FOLDER + DATABASE_FILENAME);
		}

		public static string MigrateCLIADirectoryFrom(string device)
		{
			return MigrateCLIADirectoryFrom(Path.Combine(device, MIGRATE_FOLDER), false);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Copies the CLIA folder below folder into \NAND Store\MCU\CLIA, or with
		/// usersAndSettingsOnly only the users and the administrator settings. Returns the
		/// problems met, "" when there were none.
		/// </summary>
		public static string MigrateCLIADirectoryFrom(string folder, bool usersAndSettingsOnly)
		{
			string source = Path.Combine(folder, "CLIA");
			string error = "";
			try
			{
				if (usersAndSettingsOnly)
				{
					Directory.CreateDirectory(CLIA_FOLDER);
					foreach (string fileName in new string[] { USER_FILENAME, ADMINISTRATOR_SETTINGS_FILENAME })
					{
						MigrateFile(Path.Combine(source, fileName), Path.Combine(CLIA_FOLDER, fileName));
					}
				}
				else
				{
					CopyDirectory(source, CLIA_FOLDER, true);
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			return error;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// The "key=value" file with the registry items in the device's migrate folder; null when
		/// there is none.
		/// </summary>
		public static IniFile GetRegistryIniFile(string device)
		{
			string fileName = Path.Combine(Path.Combine(device, MIGRATE_FOLDER), REGISTRY_INI_FILENAME);
			if (!File.Exists(fileName))
			{
				return null;
			}
			using (StreamReader aFile = new StreamReader(fileName))
			{
				return new IniFile(aFile);
			}
		}

		private static void MigrateFile(string source, string destination)
		{
			if (File.Exists(source))
			{
				File.Copy(source, destination, true);
			}
		}
		#endregion

		#region Registry
		//____________________________________________________________________________________
		/// <summary>
		/// Writes the identity items under HKLM\Ident; an item the migration file lacks stays.
		/// </summary>
		public static void SetRegistryItems(string name, string mainBoard, string detector, string cell, string cannula)
		{
			string[] names = { NAME, "MainBoard", "Detector", "Cell", "Cannula" };
			string[] values = { name, mainBoard, detector, cell, cannula };
			for (int i = 0; i < names.Length; i++)
			{
				if (values[i] != null)
				{
					Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + IDENT_KEY, names[i], values[i]);
				}
			}
			SaveRegistry();
		}

		public static void SaveRegistry()
		{
			Registry.LocalMachine.Flush();
		}
		#endregion

		#region Processes
		//____________________________________________________________________________________
		/// <summary>
		/// Starts the program and returns at once; a .exe runs under mono. False when it could
		/// not be started.
		/// </summary>
		public static bool CreateProcessNoWait(string fileName, string arguments)
		{
			string path = fileName.Replace('\\', '/');
			ProcessStartInfo startInfo = new ProcessStartInfo(path, arguments);
			if (path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
			{
				startInfo = new ProcessStartInfo("mono", "\"" + path + "\" " + arguments);
			}
			startInfo.UseShellExecute = false;
			try
			{
				Process.Start(startInfo);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		#region Windows
		public static void SetAsTopmost(Form aForm)
		{
			aForm.TopMost = true;
		}

		public static int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount)
		{
			string windowText = MessageWindow.GetWindowText(hWnd);
			text.Append(windowText.Length > maxCount ? windowText.Substring(0, maxCount) : windowText);
			return text.Length;
		}

		public static void SetWindowText(IntPtr hWnd, string text)
		{
			MessageWindow.SetWindowText(hWnd, text);
		}

		public static void MoveSIPWindow(InputPanel inputPanel, int x, int y)
		{
			inputPanel.Bounds = new Rectangle(x, y, inputPanel.Bounds.Width, inputPanel.Bounds.Height);
		}

		public static bool ShowTaskbar(bool show)
		{
			RecordHostCall("ShowTaskbar " + show);
			return true;
		}
		#endregion

		#region Host stand-ins
		//____________________________________________________________________________________
		/// <summary>
		/// Stand-in: this machine's clock is not changed; the time asked for is recorded.
		/// </summary>
		public static void SetLocalTime(DateTime aTime)
		{
			RecordHostCall("SetLocalTime " + aTime.ToString("yyyy-MM-dd HH:mm:ss"));
		}

		public static void StartWinVNC()
		{
			RecordHostCall("StartWinVNC");
		}

		public static void StartFTP()
		{
			RecordHostCall("StartFTP");
		}

		public static void StartControlPanel()
		{
			RecordHostCall("StartControlPanel");
		}

		public static void StartToutchCalibration()
		{
			RecordHostCall("StartToutchCalibration");
		}

		private static void RecordHostCall(string call)
		{
			LogMaster.AppendLog(HOST_CALLS_LOG, DateTime.Now.ToString("yyMMdd HH:mm:ss - ") + call);
		}
		#endregion
	}
}
