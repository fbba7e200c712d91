/*
 * Runs as a one-shot update step on the device. Main picks a boot device, logs whether an older
 * loader is present and backs up the CLIA folder. When a staged update folder exists on that
 * device, it installs that folder as the Iscus folder in NAND storage, copies log files and the
 * database with its backup from the MCU folder to NAND Store, and removes satellite resource
 * folders for every listed language except the current UI language. All state is static:
 * PRIMARY_DEVICE and PRE_UPDATE_DIRECTORY are rewritten at the start of Main and read afterwards.
 * Most errors are caught, written to the log file through AddLineToFile and sometimes shown in a
 * dialog.
 */
using System;
using System.Collections.Generic;

namespace Update
{
    /// <summary>
    /// Holds the fixed paths of the update as constants and runs the whole update from static
    /// methods; it keeps no instance state.
    /// </summary>
    public class GalleVel
	{
		/// <summary>
		/// Boot device root, defaulting to the SD card. Main switches it to USB_MEMORY unless
		/// \SDMEM exists and SD_LOCK_FILE is present and hidden, and then uses it only to build
		/// PRE_UPDATE_DIRECTORY.
		/// </summary>
		static string PRIMARY_DEVICE = SD_CARD;
		const string SD_CARD = @"\SDMEM";
		const string USB_MEMORY = @"\Hard Disk";
		/// <summary>
		/// Marker file whose hidden attribute decides the device: the SD card stays primary only
		/// when this file exists and is hidden.
		/// </summary>
		const string SD_LOCK_FILE = @"\NAND Store\BootDeviceUSB";


		/// <summary>
		/// Every AddLineToFile call appends here, and Main creates the file empty when it is
		/// missing, before the first entry is written.
		/// </summary>
		public const string LOGFILE_NAME = @"\NAND Store\Logfile.txt";

		/// <summary>
		/// Installed Iscus folder. It is replaced from PRE_UPDATE_DIRECTORY through a sibling
		/// folder with the same name plus a .new suffix.
		/// </summary>
		public const string ISCUS_DIRECTORY = @"\NAND Store\Iscus";

        /// <summary>
        /// Must stay relative. Main prefixes it with the boot device, and Path.Combine would drop
        /// the device if this path were rooted. With the card chosen it becomes
        /// \SDMEM\GalleVel\Iscus.
        /// </summary>
        public static string PRE_UPDATE_DIRECTORY = @"GalleVel\Iscus";
		static string CurrentVersion = "No version";

        
		/// <summary>
		/// Three sets of database paths follow. ORIGINAL paths under \NAND Store\MCU are the
		/// sources, BACKUP paths under \NAND Store are the first target, and RESCUE paths on the SD
		/// card are the fallback when the NAND copy throws. The rescue paths use SD_CARD directly,
		/// so they do not follow PRIMARY_DEVICE.
		/// </summary>
		public const string RESCUE_BACKUP_DATABASE_DIRECTORY = SD_CARD;
        public const string BACKUP_DATABASE_DIRECTORY = @"\NAND Store";

		public const string RESCUE_BACKUP_DATABASE_PATH = SD_CARD + @"\IscusDB.sdf";
		public const string RESCUE_BACKUP_DATABASEBACKUP_PATH = SD_CARD + @"\IscusDB.bak";
		public const string RESCUE_BACKUP_OLD_DATABASEBACKUP_PATH = SD_CARD + @"\IscusDB.000";

		public const string BACKUP_DATABASE_PATH = @"\NAND Store" + @"\IscusDB.sdf";
		public const string BACKUP_DATABASEBACKUP_PATH = @"\NAND Store" + @"\IscusDB.bak";
		public const string BACKUP_OLD_DATABASEBACKUP_PATH = @"\NAND Store" + @"\IscusDB.000";

		public const string ORIGINAL_DATABASE_PATH = @"\NAND Store\MCU" + @"\IscusDB.sdf";
		public const string ORIGINAL_DATABASEBACKUP_PATH = @"\NAND Store\MCU" + @"\IscusDB.bak";
		public const string ORIGINAL_OLD_DATABASEBACKUP_PATH = @"\NAND Store\MCU" + @"\IscusDB.000";

        /// <summary>
        /// ORIGINAL/BACKUP pair for the configuration file, with the same MCU-to-NAND Store layout
        /// as the database paths.
        /// </summary>
        public const string BACKUP_MCUCONFIGURATION_PATH = @"\NAND Store\MCUConfiguration.ini";
        public const string ORIGINAL_MCUCONFIGURATION_PATH = @"\NAND Store\MCU" + @"\MCUConfiguration.ini";

		/// <summary>
		/// Loader from the installed version. If it exists, Main logs an update along with the
		/// loader's assembly name; otherwise it logs a new installation.
		/// </summary>
		public const string FROM_VERSION_ISCUSLOADER = @"\NAND Store\MCU\Loader_Iscus.exe";


		/// <summary>
		/// Main mirrors the CLIA folder into \NAND Store\CLIA on every run where it exists, whether
		/// or not an update is staged.
		/// </summary>
		public const string CLIA_DIRECTORY = @"\NAND Store\MCU" + @"\CLIA";
		public const string CLIA_BACKUP_DIRECTORY = @"\NAND Store" + @"\CLIA";


        /// <summary>
        /// Log file pairs: when an ORIGINAL file under MCU exists, it is copied over its BACKUP
        /// counterpart in \NAND Store.
        /// </summary>
        public const string BACKUP_ACTIVITYLOG_PATH = @"\NAND Store" + @"\ActivityLog.txt";
        public const string ORIGINAL_ACTIVITYLOG_PATH = @"\NAND Store\MCU" + @"\ActivityLog.txt";

        public const string BACKUP_AIRGAPLOG_PATH = @"\NAND Store" + @"\AirGapLog.txt";
        public const string ORIGINAL_AIRGAPLOG_PATH = @"\NAND Store\MCU" + @"\AirGapLog.txt";

        public const string BACKUP_TEMPERATURELOG_PATH = @"\NAND Store" + @"\TemperatureLog.txt";
        public const string ORIGINAL_TEMPERATURELOG_PATH = @"\NAND Store\MCU" + @"\TemperatureLog.txt";

        public const string BACKUP_CELLTEMPERATURELOG_PATH = @"\NAND Store" + @"\CellTemperatureLog.txt";
        public const string ORIGINAL_CELLTEMPERATURELOG_PATH = @"\NAND Store\MCU" + @"\CellTemperatureLog.txt";

        public const string BACKUP_PRODLOG_PATH = @"\NAND Store" + @"\ProdLog.txt";
        public const string ORIGINAL_PRODLOG_PATH = @"\NAND Store\MCU" + @"\ProdLog.txt";

        public const string BACKUP_ALLPRODLOG_PATH = @"\NAND Store" + @"\AllProdLog.txt";
        public const string ORIGINAL_ALLPRODLOG_PATH = @"\NAND Store\MCU" + @"\AllProdLog.txt";

        public const string BACKUP_QCDATALOG_PATH = @"\NAND Store" + @"\QCData.txt";        
        public const string ORIGINAL_QCDATALOG_PATH = @"\NAND Store\MCU" + @"\QCData.txt";

        /// <summary>
        /// Satellite resource folders named by two-letter ISO codes. RemoveLanguageFolders deletes
        /// each one whose code differs from the current UI language.
        /// </summary>
        const string CzechFolder = @"\NAND Store\MCU\cs";
        const string DanishFolder = @"\NAND Store\MCU\da";
        const string DutchFolder = @"\NAND Store\MCU\nl";
        const string FrenchFolder = @"\NAND Store\MCU\fr";
        const string GermanFolder = @"\NAND Store\MCU\de";
        const string ItalianFolder = @"\NAND Store\MCU\it";
        const string NorwegianFolder = @"\NAND Store\MCU\no";
        const string SpanishFolder = @"\NAND Store\MCU\es";
        const string SwedishFolder = @"\NAND Store\MCU\sv";
        const string RussianFolder = @"\NAND Store\MCU\ru";
        const string TurkishFolder = @"\NAND Store\MCU\tr";
        const string GreekFolder = @"\NAND Store\MCU\el";


        /// <summary>
        /// Copies every file of sourceDir into destDir, creating destDir first, and repeats this
        /// for each subdirectory when recursive is true. Files are copied with overwrite off, so a
        /// file of the same name already in the destination throws; callers delete the destination
        /// tree beforehand for that reason. A missing source throws ArgumentException, but only
        /// after destDir has already been created.
        /// </summary>
        private static void CopyDirectory(string sourceDir, string destDir, bool recursive)
        {
            // Get information about the source directory
            if (!System.IO.Directory.Exists(destDir))
            {
                System.IO.Directory.CreateDirectory(destDir);
            }

            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(sourceDir);
            if (!dir.Exists)
                throw new ArgumentException("source dir doesn't exist -> " + sourceDir);

            System.IO.FileInfo[] files = dir.GetFiles();
            string temppath;
            foreach (System.IO.FileInfo file in files)
            {
                temppath = System.IO.Path.Combine(destDir, file.Name);
                file.CopyTo(temppath, false);
            }
            if (!recursive) return;
            System.IO.DirectoryInfo[] directories = dir.GetDirectories();

            // Copying subdirectories
            foreach (System.IO.DirectoryInfo subdir in directories)
            {
                temppath = System.IO.Path.Combine(destDir, subdir.Name);
                // Each recursive call creates its own destination folder, so nested folders need
                // no separate creation step.
                CopyDirectory(subdir.FullName, temppath, recursive);
            }
        }

        /// <summary>
        /// Appends one line made of the short date, a space, the long time, a colon and a space,
        /// followed by the text. Any failure to open or write the log is caught and dropped, so
        /// logging does not stop the update.
        /// </summary>
        private static void AddLineToFile(string aLine)
        {
            string TextLine;
            System.DateTime TheDate = System.DateTime.Now;
            TextLine = TheDate.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + ": ";

            try
            {
                using (System.IO.StreamWriter w = System.IO.File.AppendText(LOGFILE_NAME))
                {
                    w.WriteLine(TextLine + aLine);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns one of three states for a path. It gives DoesNotExist when no file is there;
        /// otherwise it gives Hidden or NotHidden from the Hidden bit of the file's attributes,
        /// whatever other attributes are set.
        /// </summary>
        private static IsHiddenAttribute IsFileHidden(string file)
        {
            if (System.IO.File.Exists(file))
            {
                System.IO.FileInfo finfo = new System.IO.FileInfo(@file);

                if (((finfo.Attributes & (System.IO.FileAttributes.Hidden)).Equals(System.IO.FileAttributes.Hidden)))
                {
                    return IsHiddenAttribute.Hidden;
                }

                return IsHiddenAttribute.NotHidden;
            }

            return IsHiddenAttribute.DoesNotExist;

        }


		/// <summary>
		/// Order matters here. The device and PRE_UPDATE_DIRECTORY are resolved first, the log file
		/// is created before any entry, CLIA is backed up before the staged-update check, and the
		/// data backups and language cleanup run only when a staged folder exists.
		/// </summary>
		static void Main(string[] args)
		{
			// A missing card directory, a visible lock file or an absent lock file each select USB
			// memory; only a present, hidden lock file keeps the card.
			if (!System.IO.Directory.Exists(SD_CARD))
			{
				PRIMARY_DEVICE = USB_MEMORY;
			}
			else if (!IsFileHidden(SD_LOCK_FILE).Equals(IsHiddenAttribute.Hidden))
			{
				PRIMARY_DEVICE = USB_MEMORY;
			}

			PRE_UPDATE_DIRECTORY = System.IO.Path.Combine(PRIMARY_DEVICE, PRE_UPDATE_DIRECTORY);

			if (!System.IO.File.Exists(LOGFILE_NAME))
			{
				System.IO.File.CreateText(LOGFILE_NAME).Close();
			}

			if (System.IO.File.Exists(FROM_VERSION_ISCUSLOADER))
			{
				// The assembly is loaded only to read its name, whose display form includes the
				// version written to the log.
				System.Reflection.Assembly a = System.Reflection.Assembly.LoadFrom(FROM_VERSION_ISCUSLOADER);
				AddLineToFile("Updating from " + a.GetName());
			}
			else
			{
				AddLineToFile("New installation");
			}


			if (System.IO.Directory.Exists(CLIA_DIRECTORY))
			{
				if (System.IO.Directory.Exists(CLIA_BACKUP_DIRECTORY))
				{
					// The old backup is removed first because CopyDirectory does not overwrite
					// files and would throw on the first name already present.
					System.IO.Directory.Delete(CLIA_BACKUP_DIRECTORY, true);
				}

				CopyDirectory(CLIA_DIRECTORY, CLIA_BACKUP_DIRECTORY, true);
			}

			// Everything below, including the data backups and the language cleanup, runs only
			// when a staged update exists on the chosen device.
			if (System.IO.Directory.Exists(PRE_UPDATE_DIRECTORY))
			{
				// The staged folder is first copied next to the installed one. The installed folder
				// is removed and replaced only after that copy succeeds, so a failed copy leaves it
				// untouched.
				string newIscusDirectory = ISCUS_DIRECTORY + ".new";
				try
				{
					if (System.IO.Directory.Exists(newIscusDirectory))
					{
						// A .new folder that is already present is cleared so the non-overwriting
						// copy can succeed.
						System.IO.Directory.Delete(newIscusDirectory, true);
					}
					CopyDirectory(PRE_UPDATE_DIRECTORY, newIscusDirectory, true);

					if (System.IO.Directory.Exists(ISCUS_DIRECTORY))
					{
						System.IO.Directory.Delete(ISCUS_DIRECTORY, true);
					}
					System.IO.Directory.Move(newIscusDirectory, ISCUS_DIRECTORY);
				}
				catch 
				{
					// A failure in clearing, copying, deleting or moving is logged and shown, and
					// the run then continues with the backups below.
					AddLineToFile("Unable to copy Iscus directory");
					FormYesNo.ShowDialog("Unable to copy Iscus directory", System.Windows.Forms.MessageBoxButtons.OK);
				}

				if (System.IO.Directory.Exists(BACKUP_DATABASE_DIRECTORY))
				{
                    // first the log files
                    try
                    {
                        // All log copies share one try block, so the first copy that throws skips
                        // the remaining ones, and that error is dropped without logging. Each copy
                        // overwrites its backup.
                        if (System.IO.File.Exists(ORIGINAL_ACTIVITYLOG_PATH))
                        {
                            System.IO.File.Copy(ORIGINAL_ACTIVITYLOG_PATH, BACKUP_ACTIVITYLOG_PATH, true);
                        }
                        if (System.IO.File.Exists(ORIGINAL_AIRGAPLOG_PATH))
                        {
                            System.IO.File.Copy(ORIGINAL_AIRGAPLOG_PATH, BACKUP_AIRGAPLOG_PATH, true);
                            if (System.IO.File.Exists(ORIGINAL_PRODLOG_PATH))
                            {
                                System.IO.File.Copy(ORIGINAL_PRODLOG_PATH, BACKUP_PRODLOG_PATH, true);
                            }
                        }

                        if (System.IO.File.Exists(ORIGINAL_PRODLOG_PATH))
                        {
                            System.IO.File.Copy(ORIGINAL_PRODLOG_PATH, BACKUP_PRODLOG_PATH, true);
                        }

                        
                        if (System.IO.File.Exists(ORIGINAL_ALLPRODLOG_PATH))
                        {
                            System.IO.File.Copy(ORIGINAL_ALLPRODLOG_PATH, BACKUP_ALLPRODLOG_PATH, true);
                        }

                        if (System.IO.File.Exists(ORIGINAL_TEMPERATURELOG_PATH))
                        {
                            System.IO.File.Copy(ORIGINAL_TEMPERATURELOG_PATH, BACKUP_TEMPERATURELOG_PATH, true);
                        }

                        if (System.IO.File.Exists(ORIGINAL_CELLTEMPERATURELOG_PATH))
                        {
                            System.IO.File.Copy(ORIGINAL_CELLTEMPERATURELOG_PATH, BACKUP_CELLTEMPERATURELOG_PATH, true);
                        }

                        if (System.IO.File.Exists(ORIGINAL_QCDATALOG_PATH))
                        {
                            System.IO.File.Copy(ORIGINAL_QCDATALOG_PATH, BACKUP_QCDATALOG_PATH, true);
                        }
                    }
                    catch
                    {
                    }

					// Backup DataBase
					try
					{

						// There is no existence check, so a missing source database fails both
						// attempts. Only when the NAND copy and the SD-card rescue copy both throw
						// is the user told to use the data SD card at the next start-up.
						System.IO.File.Copy(ORIGINAL_DATABASE_PATH, BACKUP_DATABASE_PATH, true);
					}
					catch
					{
						try
						{
							// second time, rescue backup
							System.IO.File.Copy(ORIGINAL_DATABASE_PATH, RESCUE_BACKUP_DATABASE_PATH, true);
						}
						catch (Exception e)
						{
							string txt = "Unable to backup Iscus DataBase, use your data SD-card at next start-up to preserve settings!!!";
							string txt2 = string.Format("DataBase problems {0}", e.Message);
							AddLineToFile(txt2 + "\n" + txt);
							FormYesNo.ShowDialog(txt, txt2, System.Windows.Forms.MessageBoxButtons.OK);
						}
					}

					// Backup DataBaseBackup
					try
					{
						// The .bak file is preferred. Only when it is absent is the .000 file
						// copied, and it is written under the .bak backup name. Each source tries
						// NAND Store first and then the SD-card rescue path; a second failure is
						// rethrown to the outer catch, which logs it and shows it.
						if (System.IO.File.Exists(ORIGINAL_DATABASEBACKUP_PATH))
						{

							try
							{
								System.IO.File.Copy(ORIGINAL_DATABASEBACKUP_PATH, BACKUP_DATABASEBACKUP_PATH, true);
								
							}
							catch
							{
								try
								{
									// second time, rescue backup
									System.IO.File.Copy(ORIGINAL_DATABASEBACKUP_PATH, RESCUE_BACKUP_DATABASEBACKUP_PATH, true);
								}
								catch (Exception el)
								{
									throw el;
								}
							}
						}
                        else if (System.IO.File.Exists(ORIGINAL_OLD_DATABASEBACKUP_PATH))
                        {
                            try
                            {
                                System.IO.File.Copy(ORIGINAL_OLD_DATABASEBACKUP_PATH, BACKUP_DATABASEBACKUP_PATH, true);
                            }
                            catch
                            {
                                try
                                {
                                    // second time, rescue backup
                                    System.IO.File.Copy(ORIGINAL_OLD_DATABASEBACKUP_PATH, RESCUE_BACKUP_DATABASEBACKUP_PATH, true);
                                }
                                catch (Exception el)
                                {
                                    throw el;
                                }
                            }                        
                        }
					}
					catch (Exception e)
					{
						string txt = "Unable to backup Iscus DataBase backup!";
						string txt2 = string.Format("DataBase problems {0}", e.Message);
						AddLineToFile(txt2 + "\n" + txt);
						FormYesNo.ShowDialog(txt, txt2, System.Windows.Forms.MessageBoxButtons.OK);
					}
				}


                // For a UI culture whose two-letter code is de, the German folder is kept and the
                // other eleven are removed.
                RemoveLanguageFolders(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
			} // if PreUpdate
			
		}


        /// <summary>
        /// Checks the twelve fixed codes one by one. A code not among them, such as en, removes all
        /// twelve folders.
        /// </summary>
        private static void RemoveLanguageFolders(string excludeLanguage)
        {
            if (excludeLanguage != "cs")
            {
                RemoveLanguageFolder(CzechFolder);
            }


            if (excludeLanguage != "da")
            {
                RemoveLanguageFolder(DanishFolder);
            }

            if (excludeLanguage != "nl")
            {
                RemoveLanguageFolder(DutchFolder);
            }

            if (excludeLanguage != "fr")
            {
                RemoveLanguageFolder(FrenchFolder);
            }

            if (excludeLanguage != "de")
            {
                RemoveLanguageFolder(GermanFolder);
            }

            if (excludeLanguage != "it")
            {
                RemoveLanguageFolder(ItalianFolder);
            }

            if (excludeLanguage != "no")
            {
                RemoveLanguageFolder(NorwegianFolder);
            }

            if (excludeLanguage != "es")
            {
                RemoveLanguageFolder(SpanishFolder);
            }

            if (excludeLanguage != "sv")
            {
                RemoveLanguageFolder(SwedishFolder);
            }

            if (excludeLanguage != "ru")
            {
                RemoveLanguageFolder(RussianFolder);
            }

            if (excludeLanguage != "tr")
            {
                RemoveLanguageFolder(TurkishFolder);
            }

            if (excludeLanguage != "el")
            {
                RemoveLanguageFolder(GreekFolder);
            }
        }


        /// <summary>
        /// Deletes the two known resource assemblies and then the folder. The folder delete is not
        /// recursive, so if any other file remains it throws and the folder stays; that error and
        /// any other is ignored. File.Delete does not throw for a missing file, so a folder lacking
        /// one of the assemblies can still be removed.
        /// </summary>
        private static void RemoveLanguageFolder(string aFolder)
        {
            try
            {
                if (System.IO.Directory.Exists(aFolder))
                {
                    System.IO.File.Delete(aFolder + @"\Common_Iscus.resources.dll");
                    System.IO.File.Delete(aFolder + @"\UserGUI.resources.dll");
                    System.IO.Directory.Delete(aFolder);
                }
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Three-way result of IsFileHidden, so Main can tell a hidden file from a visible one and from
    /// a missing one.
    /// </summary>
    internal enum IsHiddenAttribute
    {
        Hidden,
        NotHidden,
        DoesNotExist
    };
}
