namespace PostUpdate
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Reflection;
	
	/// <summary>
	/// Summary description for Controller.
	/// </summary>
	public class Controller
	{
		#region Fields

		// set constant source and destination locations
		private static string PRIMARY_DEVICE = Controller.SD_CARD;

		/// <summary>
		/// These are relative to the device root and are prefixed with the chosen device in Main.
		/// </summary>
		public static string POST_UPDATE_DIRECTORY = "TalleVio";
		public static string LANGUAGE_SOURCE_DIRECTORY = "TalleVio\\";
		public static string BOOTUP_SOURCE_DIRECTORY = @"TalleVio\Bootup";

		private const string SD_CARD = @"\SDMEM";
		private const string USB_MEMORY = @"\Hard Disk";
		private const string SD_LOCK_FILE = @"\NAND Store\BootDeviceUSB";
		public const string LOGFILE_NAME = @"\NAND Store\Logfile.txt";

		// set global strings for backup
		public const string BACKUP_DATABASE_DIRECTORY = @"\NAND Store";
		public const string BACKUP_DATABASE_PATH = @"\NAND Store\IscusDB.sdf";
		public const string BACKUP_DATABASEBACKUP_PATH = @"\NAND Store\IscusDB.bak";
		public const string ORIGINAL_DATABASE_PATH = @"\NAND Store\MCU\IscusDB.sdf";
		public const string ORIGINAL_DATABASEBACKUP_PATH = @"\NAND Store\MCU\IscusDB.bak";

		public const string BACKUP_MCUCONFIGURATION_PATH = @"\NAND Store\MCUConfiguration.ini";
		public const string ORIGINAL_MCUCONFIGURATION_PATH = @"\NAND Store\MCU\MCUConfiguration.ini";

		public const string TO_VERSION_ISCUSLOADER = @"\NAND Store\MCU\Loader_Iscus.exe";

		public const string CLIA_DIRECTORY = @"\NAND Store\MCU\CLIA";
		public const string CLIA_BACKUP_DIRECTORY = @"\NAND Store\CLIA";

		public const string LANGUAGE_DESTINATION_DIRECTORY = @"\NAND Store\MCU\";
		public const string BOOTUP_DESTINATION_DIRECTORY = @"\NAND Store\Bootup";

		public const string BACKUP_ACTIVITYLOG_PATH = @"\NAND Store\ActivityLog.txt";
		public const string ORIGINAL_ACTIVITYLOG_PATH = @"\NAND Store\MCU\ActivityLog.txt";
		public const string BACKUP_AIRGAPLOG_PATH = @"\NAND Store\AirGapLog.txt";
		public const string ORIGINAL_AIRGAPLOG_PATH = @"\NAND Store\MCU\AirGapLog.txt";
		public const string BACKUP_TEMPERATURELOG_PATH = @"\NAND Store\TemperatureLog.txt";
		public const string ORIGINAL_TEMPERATURELOG_PATH = @"\NAND Store\MCU\TemperatureLog.txt";

		public const string BACKUP_CELLTEMPERATURELOG_PATH = @"\NAND Store\CellTemperatureLog.txt";
		public const string ORIGINAL_CELLTEMPERATURELOG_PATH = @"\NAND Store\MCU\CellTemperatureLog.txt";

		public const string BACKUP_PRODLOG_PATH = @"\NAND Store\ProdLog.txt";
		public const string ORIGINAL_PRODLOG_PATH = @"\NAND Store\MCU\ProdLog.txt";
		public const string BACKUP_ALLPRODLOG_PATH = @"\NAND Store\AllProdLog.txt";
		public const string ORIGINAL_ALLPRODLOG_PATH = @"\NAND Store\MCU\AllProdLog.txt";

		public const string BACKUP_QCDATALOG_PATH = @"\NAND Store\QCData.txt";
		public const string ORIGINAL_QCDATALOG_PATH = @"\NAND Store\MCU\QCData.txt";

		// initialize variables
		private static string TotalMessage ="";
		private static FormSelectLanguageGroup formSelectlanguageGroup;
	
		#endregion

		#region Helper Methods

		/// <summary>
		/// Each line is stamped with the date and time. Write errors are swallowed on purpose, so
		/// logging can never stop the restore.
		/// </summary>
		private static void AddLineToFile(string aLine)
		{
			string fileContent;

			// try to add a line to the log file
			DateTime dateTime = DateTime.Now;
			fileContent = dateTime.ToShortDateString() + " " 
						+ DateTime.Now.ToLongTimeString() + ": ";

			try
			{
				using ( StreamWriter sw = File.AppendText( LOGFILE_NAME ) )
				{
					sw.WriteLine(fileContent + aLine);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Existing target files are overwritten. The destination folder is created before the
		/// source is checked, so a missing source still leaves an empty destination behind.
		/// </summary>
		private static void CopyDirectory(string sourceDir, string destDir, bool recursive)
		{
			// Create the destination directory if it doesn't exist
			if (!Directory.Exists(destDir))
			{
				Directory.CreateDirectory(destDir);
			}

			// Get information about the source directory
			var dir = new DirectoryInfo(sourceDir);

			if (!dir.Exists)
				throw new ArgumentException("source dir doesn't exist -> " + sourceDir);

			// Get the files in the source directory and copy to the destination directory
			FileInfo[] files = dir.GetFiles();
			string targetFilePath = string.Empty;
			foreach (FileInfo file in files)
			{
				targetFilePath = Path.Combine(destDir, file.Name);
				file.CopyTo(targetFilePath, true);
			}

			// If recursive and copying subdirectories, recursively call this method
			if (recursive)
			{
				DirectoryInfo[] dirs = dir.GetDirectories();
				foreach (DirectoryInfo subDir in dirs)
				{
					targetFilePath = Path.Combine(destDir, subDir.Name);
					CopyDirectory(subDir.FullName, targetFilePath, recursive);
				}
			}
		}

		/// <summary>
		/// This has three outcomes so callers can tell a missing file apart from one that is
		/// present but visible.
		/// </summary>
		private static IsHiddenAttribute IsFileHidden(string file)
		{
			if (File.Exists(file))
			{
				var attributes = new System.IO.FileInfo(file);
				if ((attributes.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden)
					return IsHiddenAttribute.Hidden;
				else
					return IsHiddenAttribute.NotHidden;
			}
			else
			{
				return IsHiddenAttribute.DoesNotExist;
			}
		}

		private static void CopyHelper(string language)
		{
			// A language folder missing from the device is skipped without a message. Language
			// packs are copied flat, without subfolders.
			if (Directory.Exists(Path.Combine(LANGUAGE_SOURCE_DIRECTORY, language)))
			{
				CopyDirectory(Path.Combine(LANGUAGE_SOURCE_DIRECTORY, language), Path.Combine(LANGUAGE_DESTINATION_DIRECTORY, language), false);
			}
		}

		#endregion


		#region Starting Point

		static void Main(string[] args)
		{
			// determine if we should use the primary (SD) or secondary (USB) device
			if (!Directory.Exists(SD_CARD))
			{
				PRIMARY_DEVICE = USB_MEMORY;
			}
			else if (IsFileHidden(SD_LOCK_FILE) != IsHiddenAttribute.Hidden)
			{
				PRIMARY_DEVICE = USB_MEMORY;
			}

			// Main rewrites these three statics in place, so they hold device-rooted paths only
			// after this point and must not be read earlier. Path.Combine keeps the trailing
			// separator. For example, "TalleVio\\" becomes "\SDMEM\TalleVio\".
			POST_UPDATE_DIRECTORY = Path.Combine(PRIMARY_DEVICE, POST_UPDATE_DIRECTORY);
			LANGUAGE_SOURCE_DIRECTORY = Path.Combine(PRIMARY_DEVICE, LANGUAGE_SOURCE_DIRECTORY);
			BOOTUP_SOURCE_DIRECTORY = Path.Combine(PRIMARY_DEVICE, BOOTUP_SOURCE_DIRECTORY);

			// give out the version number
			if (File.Exists(TO_VERSION_ISCUSLOADER))
			{
				// Loading the assembly is only used to read its name and version for the log. An
				// exception here is not caught and stops Main before any restore runs.
				Assembly a = Assembly.LoadFrom(TO_VERSION_ISCUSLOADER);
				AddLineToFile("Updating to " + a.GetName().ToString());
			}

			if (Directory.Exists(CLIA_BACKUP_DIRECTORY))
			{
				// One catch covers both the copy and the cleanup. A failure while deleting the
				// backup still shows the CLIA message, even though the copy may already have
				// finished.
				try
				{
					// copy the directory
					CopyDirectory(CLIA_BACKUP_DIRECTORY,CLIA_DIRECTORY,true);

					// delete files from backup folder
					string[] files = System.IO.Directory.GetFiles(CLIA_BACKUP_DIRECTORY);
					// Only top-level files are deleted, so Directory.Delete throws if the backup
					// still holds subdirectories. The recursive copy above does bring those
					// across.
					foreach (string s in files)
					{
						System.IO.File.Delete(s);
					}

					// delete directory
					Directory.Delete(CLIA_BACKUP_DIRECTORY);
				}
				catch
				{
					FormYesNo.ShowDialog("Unable to copy CLIA directory. Please set up CLIA again");
				}
			}

			// restore files if the data backup directory exists
			if (Directory.Exists(BACKUP_DATABASE_DIRECTORY))
			{
				// restore the database
				if (File.Exists(BACKUP_DATABASE_PATH))
				{
					try
					{
						// This repeats the outer check, so a file that disappears in between is
						// skipped silently instead of raising an error here.
						if (File.Exists(BACKUP_DATABASE_PATH))
						{
							if (File.Exists(ORIGINAL_DATABASE_PATH))
							{
								// File.Move does not overwrite, so the new install's copy must be
								// deleted first. If the move then fails, the new location has no
								// database, and only the message records it.
								File.Delete(ORIGINAL_DATABASE_PATH);
							}
							File.Move(BACKUP_DATABASE_PATH, ORIGINAL_DATABASE_PATH);
						}
					}
					catch
					{
						TotalMessage = TotalMessage + "Unable to restore original DataBase\n";
					}
				}
				else
				{
					TotalMessage = TotalMessage + "No backup DataBase found\n";
				}

				// restore the database backup
				if (File.Exists(BACKUP_DATABASEBACKUP_PATH))
				{
					try
					{
						if (File.Exists(BACKUP_DATABASEBACKUP_PATH))
						{
							if (File.Exists(ORIGINAL_DATABASEBACKUP_PATH))
							{
								File.Delete(ORIGINAL_DATABASEBACKUP_PATH);
							}
							File.Move(BACKUP_DATABASEBACKUP_PATH, ORIGINAL_DATABASEBACKUP_PATH);
						}
					}
					catch
					{
						TotalMessage = TotalMessage + "Unable to restore original DataBase backup\n";
					}
				}
				else
				{
					TotalMessage = TotalMessage + "No backup of DataBase backup found\n";
				}

				// Are language files present?
				if (Directory.Exists(LANGUAGE_SOURCE_DIRECTORY))
				{
					formSelectlanguageGroup = new FormSelectLanguageGroup();
					formSelectlanguageGroup.Show();
					while(formSelectlanguageGroup.Visible) Application.DoEvents();
	
					// Only the first checked group in the order Central Europe, Eastern Europe,
					// Asia is copied. Language boxes in the other groups are ignored even if they
					// are checked.
					if (formSelectlanguageGroup.cbCentralEurope.Checked)
					{
						// Check if Czech language to be copied
						if (formSelectlanguageGroup.cbCzech.Checked == true)
						{
							CopyHelper("cs");
						}
						// Check if Danish language to be copied
						if (formSelectlanguageGroup.cbDanish.Checked == true)
						{
							CopyHelper("da");
						}
						// Check if Dutch language to be copied
						if (formSelectlanguageGroup.cbDutch.Checked == true)
						{
							CopyHelper("nl");
						}
						// Check if French language to be copied
						if (formSelectlanguageGroup.cbFrench.Checked == true)
						{
							CopyHelper("fr");
						}
						// Check if German language to be copied
						if (formSelectlanguageGroup.cbGerman.Checked == true)
						{
							CopyHelper("de");
						}
						// Check if Italian language to be copied
						if (formSelectlanguageGroup.cbItalian.Checked == true)
						{
							CopyHelper("it");
						}
						// Check if Spanish language to be copied
						if (formSelectlanguageGroup.cbSpanish.Checked == true)
						{
							CopyHelper("es");
						}
						// Check if Swedish language to be copied
						if (formSelectlanguageGroup.cbSwedish.Checked == true)
						{
							CopyHelper("sv");
						}
						// Check if Turkish language to be copied
						if (formSelectlanguageGroup.cbTurkish.Checked == true)
						{
							CopyHelper("tr");
						}
						// Check if Noerwegian language to be copied
						if (formSelectlanguageGroup.cbNorwegian.Checked == true)
						{
							CopyHelper("no");
						}
						// Check if Russian language to be copied
						if (formSelectlanguageGroup.cbRussian.Checked == true)
						{
							CopyHelper("ru");
						}
					}
						// Check if Eastern Europe selected
					else if (formSelectlanguageGroup.cbEasternEurope.Checked == true)
					{
						// Check if Romanian language to be copied
						if (formSelectlanguageGroup.cbRomanian.Checked == true)
						{
							CopyHelper("ro");
						}
						// Check if Portuguese language to be copied
						if (formSelectlanguageGroup.cbPortuguese.Checked == true)
						{
							CopyHelper("pt");
						}
						// Check if Croatian language to be copied
						if (formSelectlanguageGroup.cbCroatian.Checked == true)
						{
							CopyHelper("hr");
						}
						// Check if Hungarian language to be copied
						if (formSelectlanguageGroup.cbHungarian.Checked == true)
						{
							CopyHelper("hu");
						}
						// Check if Slovenian language to be copied
						if (formSelectlanguageGroup.cbSlovenian.Checked == true)
						{
							CopyHelper("sl");
						}
						// Check if Serbian language to be copied
						if (formSelectlanguageGroup.cbSerbian.Checked == true)
						{
							CopyHelper("sr");
						}
					}
					else if (formSelectlanguageGroup.cbAsia.Checked == true)
					{
						// Check if Arabic language to be copied
						if (formSelectlanguageGroup.cbArabic.Checked == true)
						{
							CopyHelper("ar");
						}
						// Check if Chinese language to be copied
						if (formSelectlanguageGroup.cbChinese.Checked ==true)
						{
							CopyHelper("zh-CN");
						}
					}
					else
					{
						// A checked group with no language boxes ticked copies nothing and adds no
						// message. This text appears only when no group is checked.
						TotalMessage = TotalMessage + "No language file(s) selected\n" + "Only English installed";
					}
				}
				else
				{
					TotalMessage = TotalMessage + "No language files found\n" + "Only English installed";
				}

				// give out an error message
				if (TotalMessage != "")
				{
					AddLineToFile(TotalMessage);
					FormYesNo.ShowDialog(TotalMessage, MessageBoxButtons.OK);
				}


				// restore the ActivityLog file is present
				if (File.Exists(BACKUP_ACTIVITYLOG_PATH))
				{
					// The copy overwrites the new install's log, and the backup is removed only
					// after the copy has succeeded.
					File.Copy(BACKUP_ACTIVITYLOG_PATH, ORIGINAL_ACTIVITYLOG_PATH, true);
					File.Delete(BACKUP_ACTIVITYLOG_PATH);
				}

				// restore the AirGapLog file if present
				if (File.Exists(BACKUP_AIRGAPLOG_PATH))
				{
					File.Copy(BACKUP_AIRGAPLOG_PATH, ORIGINAL_AIRGAPLOG_PATH, true);
					File.Delete(BACKUP_AIRGAPLOG_PATH);
				}

				// restore the TemperatureLog file if present
				if (File.Exists(BACKUP_TEMPERATURELOG_PATH))
				{
					File.Copy(BACKUP_TEMPERATURELOG_PATH, ORIGINAL_TEMPERATURELOG_PATH, true);
					File.Delete(BACKUP_TEMPERATURELOG_PATH);
				}

				// restore the CellTemperatureLog file if present
				if (File.Exists(BACKUP_CELLTEMPERATURELOG_PATH))
				{
					File.Copy(BACKUP_CELLTEMPERATURELOG_PATH, ORIGINAL_CELLTEMPERATURELOG_PATH, true);
					File.Delete(BACKUP_CELLTEMPERATURELOG_PATH);
				}


				// restore the ProdLog file if present
				if (File.Exists(BACKUP_PRODLOG_PATH))
				{
					File.Copy(BACKUP_PRODLOG_PATH, ORIGINAL_PRODLOG_PATH, true);
					File.Delete(BACKUP_PRODLOG_PATH);
				}

				// restore the AllProdLog file if present
				if (File.Exists(BACKUP_ALLPRODLOG_PATH))
				{
					File.Copy(BACKUP_ALLPRODLOG_PATH, ORIGINAL_ALLPRODLOG_PATH, true);
					File.Delete(BACKUP_ALLPRODLOG_PATH);
				}

				// restore the QCLog file if present
				if (File.Exists(BACKUP_QCDATALOG_PATH))
				{
					File.Copy(BACKUP_QCDATALOG_PATH, ORIGINAL_QCDATALOG_PATH, true);
					File.Delete(BACKUP_QCDATALOG_PATH);
				}
			}
		}

		#endregion
	}
}
