/*
 * Moves a database file and its backup copy, which were set aside under the NAND Store folder,
 * back into the MCU folder after an update. Before that it logs the name and version of the loader
 * being installed. Each missing file or failed move adds a line to TotalMessage, which is appended
 * to the log file and shown in a FormYesNo dialog only when it is non-empty.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MILEDEX.DateTimeFix2016;

namespace Update
{
    public class Controller
    {
        /// <summary>
        /// Log file path. File.AppendText creates the file if it does not exist.
        /// </summary>
        public const string LOGFILE_NAME = @"\NAND Store\Logfile.txt";
        public const string POST_UPDATE_DIRECTORY = @"\SDMEM\TalleVio";
        public const string BACKUP_DATABASE_DIRECTORY = "\\NAND Store";
        public const string BACKUP_DATABASE_PATH = @"\NAND Store\IscusDB.sdf";
        public const string BACKUP_DATABASEBACKUP_PATH = @"\NAND Store\IscusDB.bak";
        public const string ORIGINAL_DATABASE_PATH = @"\NAND Store\MCU\IscusDB.sdf";
        public const string ORIGINAL_DATABASEBACKUP_PATH = @"\NAND Store\MCU\IscusDB.bak";
        public const string BACKUP_MCUCONFIGURATION_PATH = @"\NAND Store\MCUConfiguration.ini";
        public const string ORIGINAL_MCUCONFIGURATION_PATH = @"\NAND Store\MCU\MCUConfiguration.ini";
        public const string TO_VERSION_ISCUSLOADER = @"\NAND Store\MCU\Loader_Iscus.exe";

        /// <summary>
        /// Holds one newline-terminated line for each missing file or failed restore. Main logs it
        /// and shows it only if it is non-empty at the end.
        /// </summary>
        private static string TotalMessage = "";

        private static void AddLineToFile(string aLine)
        {
            // Prefix is the short date, a space, the short time, then ": ". The format depends on
            // the device culture.
            string lLine = DateTimeFix.Now.ToShortDateString() + " " + DateTimeFix.Now.ToShortTimeString() + ": ";

            // Any logging error is swallowed, so a missing or locked log file never stops the
            // restore steps.
            try
            {
                using (StreamWriter lWriter = File.AppendText(LOGFILE_NAME))
                {
                    lWriter.WriteLine(lLine + aLine);
                }
            }
            catch { }
        }


        private static void Main(string[] args)
        {
            // AssemblyName's string form includes the version, so the log records which loader is
            // being installed.
            if (File.Exists(TO_VERSION_ISCUSLOADER))
            {
                Assembly lAssString = Assembly.LoadFrom(TO_VERSION_ISCUSLOADER);

                AddLineToFile("Updating to " + lAssString.GetName());
            }

            // If the NAND Store folder is absent, nothing is restored, logged or shown.
            if (!Directory.Exists(BACKUP_DATABASE_DIRECTORY)) return;

            if (!File.Exists(BACKUP_DATABASE_PATH))
            {
                TotalMessage += "No backup DataBase found\n";
            }
            else
            {

                try
                {
                    if (File.Exists(BACKUP_DATABASE_PATH))
                    {
                        // File.Move throws when the destination exists, so the current copy in the
                        // MCU folder is deleted first.
                        if (File.Exists(ORIGINAL_DATABASE_PATH))
                        {
                            File.Delete(ORIGINAL_DATABASE_PATH);
                        }
                        File.Move(BACKUP_DATABASE_PATH, ORIGINAL_DATABASE_PATH);
                    }
                }
                catch { TotalMessage += "Unable to restore original DataBase\n"; }

            }


            // The database backup file is restored the same way, whether or not the database
            // restore above succeeded.
            if (!File.Exists(BACKUP_DATABASEBACKUP_PATH))
            {
                TotalMessage += "No backup of DataBase backup found\n";
            }
            else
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
                catch { TotalMessage += "Unable to restore original DataBase backup\n"; }
            }


            // For example, a missing database alone yields "No backup DataBase found\n", which is
            // written as one log entry and shown with only an OK button.
            if (TotalMessage != "")
            {
                AddLineToFile(TotalMessage);
                FormYesNo.ShowDialog(TotalMessage, MessageBoxButtons.OK);
            }
        }
    }
}
