/*
 * Starts the instrument application and shows a splash form while it prepares. Main parses an
 * optional start-up mode and makes the user correct the clock if it is out of range. It then
 * offers to migrate files, and separately CLIA user settings, from removable or network storage.
 * After that it brings up the database, backs files up to the SD card, wires the hardware adapter,
 * database handler, calibration factory and view into the CoreLoader singleton, and runs the core
 * on its own thread. The chosen GUI runs on the main thread until its form closes, and then the
 * core is torn down.
 */
namespace Iscus
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Reflection;
    using System.Windows.Forms;
    using System.IO;
    using System.Text;
    using System.ComponentModel;

    using MILEDEX.Adapter;
    using MILEDEX.CoreLibrary;
    using MILEDEX.Calculations;
    using Microsoft.WindowsCE.Forms;
    using MILEDEX.ViewLibrary;
    using MILEDEX.OSAccess;
    using MILEDEX.AdapterLibrary;
    using MILEDEX.Common;
    using MILEDEX.Database;
    using Microsoft.Win32;
    using MILEDEX.DatabaseAdminCe;

    //_____________________________________________________________________
    /// <summary>Main class that builds program</summary>
    public class IscusBuilder
    {
        /// <summary>
        /// Set by Main from the first command-line argument. -1 means no override, so GetGui uses
        /// the GUI code read from the database.
        /// </summary>
        private static int startUpMode = -1;
        private const string ISCUS_SOFTWARE_MILEDEX_REFERENCE = "8003726 rev L";
        private static MILEDEX.ViewLibrary.IView theGUIInterface = null;
        private const string REMOTE_HOST_PATH = @"\NAND Store\MCU\RemoteTunnelHost.txt";
        private const string DB_BACKUP_FILENAME = "IscusDB.bak";
        private const string DB_BACKUP_FULL_FILENAME = @"\NAND Store\MCU\" + DB_BACKUP_FILENAME;
        private const string BACKUP_FOLDER = @"Backup";
        private const string LAST_SETTINGS_FILE = "LastSettings.xml";
        private const string XML_FILE = "IscusParameters.xml";

        //_____________________________________________________________________
        /// <summary>Method that determines GUI mode after start up</summary>
        private static IView GetGui(int code)
        {
            // A start-up mode of 0 or 1 overrides the database code; any other mode leaves it
            // alone. For example, argument "0" gives the service GUI even when GuiCode is 1.
            switch (startUpMode)
            {
                case 0: // Service mode
                    code = 0; // Service GUI
                    break;
                case 1: // User initial
                    code = 1; // User GUI
                    break;
            }

            // Any code other than 0, including unknown values, falls through to the user GUI.
            switch (code)
            {
                case 0: // Service GUI
                    return new MILEDEX.ServiceGUI_Iscus.Model_ServiceGUI();
                case 1:
                default:
                    return new MILEDEX.UserGUI.FormInitial();
            }
        }
        //_____________________________________________________________________
        /// <summary>Method that loads host name for remote adapter</summary>
        private static string GetRemoteHost()
        {
            // This default is returned when the host file is missing or cannot be read, because
            // the catch below swallows the error.
            string rh = "IscusWorkstatn";
            try
            {
                using (StreamReader sr = new StreamReader(REMOTE_HOST_PATH))
                {
                    rh = sr.ReadLine();
                }
            }
            catch
            {
            }
            return rh;
        }
        //_____________________________________________________________________
        /// <summary>Method that determines Adapter mode after start up</summary>
        private static IHardwareAdapter GetAdapter(bool useSimulator)
        {
            // The simulator setting selects a remote adapter that connects to the host named in
            // the host file. Otherwise the local core adapter is used.
            if (useSimulator)
            {
                return new RemoteHWAdapter(GetRemoteHost());
            }
            return new IscusAdapter.CoreAdapter();
        }

        //_____________________________________________________________________
        /// <summary>Method that backups a file to SD</summary>
        private static void BackupFile(string sourceFullFileName, 
            string destFullFileName)
        {
            // A missing source is skipped silently, so optional files cost nothing.
            if (File.Exists(sourceFullFileName))
            {
                if (File.Exists(destFullFileName))
                {
                    // Equal last-write times on source and destination are taken to mean the
                    // backup is current, and the copy is skipped.
                    if (File.GetLastWriteTime(
                        sourceFullFileName).Equals(
                            File.GetLastWriteTime(destFullFileName)))
                    {
                        return;
                    }
                }
                // Overwrite is true, so an older backup is replaced in place.
                File.Copy(sourceFullFileName, destFullFileName, true);
            }
        }
        //_____________________________________________________________________
        /// <summary>Method that backups used files to SD</summary>
        private static void BackupFilesToSD()
        {
            // The previous cursor is saved so the finally block can restore it whatever happens.
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Backup runs only when the card root exists, so a unit without a card simply
                // skips it.
                if (Directory.Exists(OS_Access.SDMEM_CARD + @"\"))
                {
                    if (!Directory.Exists(
                        OS_Access.SDMEM_CARD + @"\" + BACKUP_FOLDER))
                    {
                        Directory.CreateDirectory(
                            OS_Access.SDMEM_CARD + @"\" + BACKUP_FOLDER);
                    }
                    // The copies run in sequence inside one try. An exception in one copy skips
                    // the ones after it and is swallowed by the catch.
                    BackupFile(DB_BACKUP_FULL_FILENAME, OS_Access.SDMEM_CARD + @"\" 
                        + BACKUP_FOLDER + @"\"+DB_BACKUP_FILENAME);
                    // Unlike the other two files, the parameters file goes to the card root, not
                    // to the Backup folder.
                    BackupFile(@"\NAND Store\" + XML_FILE, OS_Access.SDMEM_CARD 
                        + @"\" + XML_FILE);
                    BackupFile(@"\NAND Store\" + LAST_SETTINGS_FILE, 
                        OS_Access.SDMEM_CARD + @"\" + BACKUP_FOLDER
                        + @"\"+LAST_SETTINGS_FILE);
                }
            }
            catch
            {
                // failure
            }
            finally
            {
                Cursor.Current = cur;
            }
        }

        private const string FROM_FONTS_PATH = @"\NAND Store\MCU\Fonts";
        private const string TO_FONTS_PATH = @"\Windows\Fonts";

        //_____________________________________________________________________
        /// <summary>Method that push (copy) backuped device fonts to tablet.</summary>
        private static void CopyFonts()
        {
            // Errors from the copy are swallowed, so a missing source folder does not stop the
            // caller.
            try
            {
                OS_Access.CopyDirectory(FROM_FONTS_PATH, TO_FONTS_PATH, false); // No overwrite
            }
            catch
            {
                // failure
            }
        }

        //_____________________________________________________________________
        /// <summary>Method that migrates files from a verified device 
        /// (SD card or USB Memory Stick)</summary>
        private static void DoMigrate(string device)
        {
            // Each named file is fetched from the device's migrate area by OS_Access. The database
            // copy runs last, after the logs and the CLIA directory.
            OS_Access.MigrateFileFrom(device, "Aliases.xml");
            OS_Access.MigrateFileFrom(device, "AM.dat");
            OS_Access.MigrateFileFrom(device, "PM.dat");
            OS_Access.MigrateFileFrom(device, "DefaultReagentPositions.xml");
            OS_Access.MigrateFileFrom(device, XML_FILE);
            OS_Access.MigrateFileFrom(device, LAST_SETTINGS_FILE);
            OS_Access.MigrateFileFrom(device, "Logfile.txt");
            OS_Access.MigrateLogFilesFrom(device,
                new string[] { LogMaster.ACTIVITYLOG_FILENAME,
                    LogMaster.AIRGAPLOG_FILENAME,
                    LogMaster.ALLPRODLOG_FILENAME, LogMaster.PRODLOG_FILENAME, 
                    LogMaster.TEMPERATURELOG_FILENAME, 
                    LogMaster.CELL_TEMPERATURELOG_FILENAME});
            OS_Access.MigrateCLIADirectoryFrom(device);
            OS_Access.CopyDBFrom(device);
        }

        //_____________________________________________________________________
        /// <summary>Method that logs an unhandled exception info</summary>
        private static void OnUnhandledException(object sender, 
            UnhandledExceptionEventArgs e)
        {
            // Only Exception objects are logged; any other thrown object is ignored without a
            // message.
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                StringBuilder msg = new StringBuilder();
                // The assembly name and CLR version are written ahead of the stack trace so the
                // service log shows which build failed.
                msg.Append(string.Format(
                    "NAME:{0} CLRVERSION:{1}\n", 
                    Assembly.GetExecutingAssembly().FullName, 
                    Environment.Version.ToString()));
                msg.Append(ex.ToString());
                msg.Append("\nIsTerminating:" + e.IsTerminating);
                LogMaster.AppendServiceLog(msg.ToString());
                // FormYesNo shows the dialog using the form that Main assigns to aFormToInvokeOn
                // once the GUI exists.
                FormYesNo.ShowDialog(
                    "The program threw an unhandled exception. Info saved to " 
                    + "service log. Exiting", MessageBoxButtons.OK);
            }
        }

        //_____________________________________________________________________
        /// <summary>MAIN method that builds and starts the application</summary>
        [MTAThread]
        private static void Main(string[] args)
        {
            // A non-numeric first argument falls back to -1, so a bad argument means no GUI
            // override instead of a crash.
            if (args.Length > 0)
            {
                try
                {
                    startUpMode = int.Parse(args[0]);
                }
                catch
                {
                    startUpMode = -1;
                }
            }

            // The handler is registered before any of the start-up work below, so failures during
            // migration or database start are logged too.
            AppDomain.CurrentDomain.UnhandledException
                += new UnhandledExceptionEventHandler(OnUnhandledException);

            // The log mask and file paths are set before any later step in Main runs.
            LogMaster.fFilterMask = 0x1B91610;
            LogMaster.ServiceLogFileName = @"\NAND Store\MCU\LogFile.txt";
            // The nested Path.Combine calls put each log file in the same \NAND Store\MCU folder
            // as the service log.
            LogMaster.TemperatureLogFileName = Path.Combine(
                Path.Combine(@"\NAND Store\", @"MCU\"),
                LogMaster.TEMPERATURELOG_FILENAME);
            LogMaster.CellTemperatureLogFileName = Path.Combine(
                Path.Combine(@"\NAND Store\", @"MCU\"),
                LogMaster.CELL_TEMPERATURELOG_FILENAME);
            LogMaster.AirGapLogFileName = Path.Combine(
                Path.Combine(@"\NAND Store\", @"MCU\"),
                LogMaster.AIRGAPLOG_FILENAME);
            LogMaster.ActivityLogFileName = Path.Combine(
                Path.Combine(@"\NAND Store\", @"MCU\"),
                LogMaster.ACTIVITYLOG_FILENAME);
            // A missing key or value yields the default 0 or null, and both convert to false, so
            // the remote viewer starts only when the flag is set explicitly.
            if (System.Convert.ToBoolean(Registry.GetValue(
                @"HKEY_LOCAL_MACHINE\" + OS_Access.IDENT_KEY, 
                OS_Access.STARTWINVNC, (object)0)))
            { 
                OS_Access.StartWinVNC();
            }
            // Refresh paints the splash now, because no message loop runs until Application.Run at
            // the end of Main.
            SplashForm splashForm = new SplashForm();

            splashForm.lblSoftwareMILEDEXReference.Text = ISCUS_SOFTWARE_MILEDEX_REFERENCE;
            splashForm.Show();
            splashForm.Refresh();

            DateTime now;
            DateTime statusDate = new DateTime(2012, 1, 1); // Login permitted date
            DateTime earliestDate = new DateTime(2099, 1, 1);
            bool dateDone = false;
            bool batteryFail = false;
            InputPanel panel;
            // Loops until the clock falls inside the window from statusDate to earliestDate. The
            // user fixes the time through the control panel between passes.
            while (!dateDone)
            {
                try
                {
                    // If reading the clock throws, now becomes DateTime.MaxValue. That is later
                    // than earliestDate, so the adjust-date branch is forced on the same pass
                    // after the battery warning.
                    now = DateTime.Now;
                }
                catch
                {
                    batteryFail = true;
                    now = DateTime.MaxValue;
                }
                if (batteryFail)
                {
                    batteryFail = false;
                    MessageBox.Show("Battery probably bad or missing");
                }
                if (now.CompareTo(earliestDate) > 0 || now.CompareTo(statusDate) < 0)
                {
                    // The input panel is enabled only while the control panel is open, so the soft
                    // keyboard is available for typing the date.
                    panel = new InputPanel();
                    MessageBox.Show(string.Format(
                        "Please adjust date/time.\nCurrently {0} {1}", 
                        now.ToShortDateString(), now.ToShortTimeString()));
                    panel.Enabled = true;
                    OS_Access.StartControlPanel();
                    panel.Enabled = false;
                    OS_Access.SaveRegistry();
                }
                else
                {
                    dateDone = true;
                }
            }
            Assembly assemblyInformation = Assembly.GetExecutingAssembly();
            String softwareVersionInformation = assemblyInformation.GetName().Version.ToString();

            // doCheckMigrate records that a migrate folder was found. It separates "declined" from
            // "nothing to migrate" when memCard ends up empty below.
            bool doCheckMigrate = false;
            string memCard = OS_Access.SDMEM_CARD;
            MessageBoxButtons mb = MessageBoxButtons.YesNo;
            MessageBoxIcon icon = MessageBoxIcon.Question;
            // Button2 makes No the default, so an accidental confirm does not start a migration.
            MessageBoxDefaultButton defButton = MessageBoxDefaultButton.Button2;
            // The SD card is checked first. USB storage is looked at only when the card has no
            // migrate folder, so at most one source is migrated.
            if (Directory.Exists(System.IO.Path.Combine(memCard, OS_Access.MIGRATE_FOLDER)))
            {
                doCheckMigrate = true;
                if (MessageBox.Show(
                    "Migrate from SD card. Ensure that you have a database backup before migrating!!!", 
                    "Migration",
                    mb, icon, defButton).Equals(DialogResult.Yes))
                {
                    DoMigrate(memCard);
                }
                else
                {
                    // An empty memCard marks the migration as declined, which the check after this
                    // block relies on.
                    memCard = "";
                }
            }
            else
            {
                memCard = OS_Access.USB_HARDDISK;
                if (Directory.Exists(Path.Combine(memCard, OS_Access.MIGRATE_FOLDER)))
                {
                    doCheckMigrate = true;
                    if (MessageBox.Show(
                        "Migrate from USB Memory. Ensure that you have a database backup before migrating!!!", 
                        "Migration",
                        mb, icon, defButton).Equals(DialogResult.Yes))
                    {
                        DoMigrate(memCard);
                    }
                    else
                    {
                        memCard = "";
                    }
                }
                else
                {
                    memCard = "";
                }
            }

            IniFile migrateIni;
            // Empty means either no migrate folder or a declined prompt. The warning to delete the
            // folder appears only in the declined case.
            if (memCard.Equals(""))
            {
                if (doCheckMigrate)
                {
                    MessageBox.Show(
                        "No migration made. Please delete the migrate folder " +
                        "using the DELETE MIGRATE command.");
                }
            }
            else
            {
                // After a migration, identity values from the source's registry ini are written
                // into the local registry. When no ini is returned, the "Migration finished"
                // message is not shown.
                migrateIni = OS_Access.GetRegistryIniFile(memCard);
                if (migrateIni != null)
                {
                    string name = migrateIni.GetValue("Name");
                    string mainBoard = migrateIni.GetValue("MainBoard");
                    string detector = migrateIni.GetValue("Detector");
                    string cell = migrateIni.GetValue("Cell");
                    string cannula = migrateIni.GetValue("Cannula");
                    OS_Access.SetRegistryItems(name, mainBoard, detector, cell, cannula);
                    string device = "USB Memory stick";
                    // memCard still holds the exact SD card path when the SD branch ran, so this
                    // equality picks the device name shown to the user.
                    if (memCard.Equals(OS_Access.SDMEM_CARD))
                    {
                        device = "SD Card";
                    }
                    MessageBox.Show(string.Format(
                        "Please verify system and remove the Migrate folder from the {0}. "
                        + "\nUse Service code DELETE MIGRATE", device),
                        "Migration finished",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                }
            }

            // CLIA settings are looked for in order: SD card Data folder, USB storage under the
            // device data folder and computer name, then the network store if it is enabled. The
            // first location holding the user file is the one offered.
            memCard = OS_Access.SDMEM_CARD + @"\Data";
            bool doCheckMigrateCLIA = false;
            string error = "";

            if (File.Exists(Path.Combine(memCard, @"CLIA\" + OS_Access.USER_FILENAME)))
            {
                doCheckMigrateCLIA = true;
                if (MessageBox.Show(
                    "Get CLIA users and administrator settings from SD card.", 
                    "CLIA Users and administrator settings",
                    mb, icon, defButton).Equals(DialogResult.Yes))
                {
                    error = OS_Access.MigrateCLIADirectoryFrom(memCard, true);
                }
                else
                {
                    memCard = "";
                }
            }
            else
            {
                // The computer name comes from the registry, with a fixed fallback when the value
                // is missing. It is only read when the SD card has no CLIA user file.
                string computerName = (string)Registry.GetValue(
                    @"HKEY_LOCAL_MACHINE\" + OS_Access.IDENT_KEY, 
                    OS_Access.NAME, "T12345-01");
                memCard = Path.Combine(
                    OS_Access.USB_HARDDISK + @"\" + OS_Access.DEVICE_DATA_FOLDER, 
                    computerName);
                if (File.Exists(Path.Combine(
                    memCard, @"CLIA\" + OS_Access.USER_FILENAME)))
                {
                    doCheckMigrateCLIA = true;
                    if (MessageBox.Show(
                        "Get CLIA users and administrator settings from USB Memory.",
                        "CLIA Users and administrator settings",
                        mb, icon, defButton).Equals(DialogResult.Yes))
                    {
                        error = OS_Access.MigrateCLIADirectoryFrom(memCard, true);
                    }
                    else
                    {
                        memCard = "";
                    }
                }
                else
                {

                    // The network store is tried only when its registry flag is set; a missing
                    // value converts to false.
                    bool migrateFromNetwork = System.Convert.ToBoolean(Registry.GetValue(
                        @"HKEY_LOCAL_MACHINE\" + OS_Access.IDENT_KEY, 
                        OS_Access.USE_NETWORK_STORE, (object)0));
                    if (migrateFromNetwork)
                    {
                        memCard = (string)Registry.GetValue(
                            @"HKEY_LOCAL_MACHINE\" + OS_Access.IDENT_KEY, 
                            OS_Access.NETWORK_STORE, "");
                        // For example, store S and name N give S\<DEVICE_DATA_FOLDER>\N.
                        memCard = Path.Combine(memCard, OS_Access.DEVICE_DATA_FOLDER);
                        memCard = Path.Combine(memCard, computerName);
                        if (File.Exists(Path.Combine(
                            memCard, @"CLIA\" + OS_Access.USER_FILENAME)))
                        {
                            doCheckMigrateCLIA = true;
                            if (MessageBox.Show(
                                string.Format(
                                    "Get CLIA users and administrator settings from {0}.", 
                                    memCard), 
                                "CLIA Users and administrator settings",
                                mb, icon, defButton).Equals(DialogResult.Yes))
                            {
                                error = OS_Access.MigrateCLIADirectoryFrom(memCard, true);
                            }
                            else
                            {
                                memCard = "";
                            }
                        }
                    }
                    else
                    {
                        memCard = "";
                    }
                }
            }

            // The migrate call returns an empty string on success, so any text here is its error
            // report.
            if (error != "")
            {
                MessageBox.Show(error,
                    "Problems when moving CLIA users and Administrator settings");
            }
            // The "not transferred" message appears only when a CLIA file was found but the user
            // declined. A network path with no file leaves memCard non-empty and shows nothing.
            if (memCard.Equals(""))
            {
                if (doCheckMigrateCLIA)
                {
                    MessageBox.Show("CLIA users and administrator settings have not been transferred.");
                }
            }
            try
            {
                // Leftover SQLCE temp files in \Temp are removed before the database starts. Any
                // failure here is ignored.
                string[] sFS = Directory.GetFiles(@"\Temp", "SQLCE*.tmp");
                foreach (string s in sFS)
                {
                    File.Delete(s);
                }
            }
            catch
            {
                // couldnt delete. Doesn't matter
            }

            // The bar character moves one place per stage, from first to last position, so the
            // splash shows how far start-up has got.
            splashForm.UpdateCurrentAction(softwareVersionInformation + " |......");
            MILEDEX.DatabaseAdminCe.IscusDBAdmin theDBHandler = IscusDBAdmin.GetUniqueInstance();
            // Initialisation is retried until it reports success, with the splash repainted
            // between tries.
            while (!theDBHandler.InitiateDatabase())
            {
                splashForm.Update();
            }

            // Runs after the database is up, so the database backup file it copies is the one
            // present after initialisation.
            BackupFilesToSD();

            splashForm.UpdateCurrentAction(softwareVersionInformation + " .|.....");
            MILEDEX.CoreLibrary.CoreLoader theCoreLoader = CoreLoader.GetUniqueInstance();
            splashForm.UpdateCurrentAction(softwareVersionInformation + " ..|....");
            // Both machine settings are cast straight to bool and int, so the database must hold
            // values of those types.
            bool useSimulator = (bool)theDBHandler.GetSingle("Machine", "SimulatorAdapter");
            MILEDEX.AdapterLibrary.IHardwareAdapter theHWAdapter = GetAdapter(useSimulator);
            // The adapter and the database handler are attached before Build, which comes after
            // the calibration factory is also attached.
            theCoreLoader.AttachAdapter(theHWAdapter);
            theCoreLoader.AttachDBHandler(IscusDBAdmin.GetUniqueInstance());
            splashForm.UpdateCurrentAction(softwareVersionInformation + " ...|...");
            int guiCode = (int)theDBHandler.GetSingle("Machine", "GuiCode");
            theGUIInterface = GetGui(guiCode);
            splashForm.UpdateCurrentAction(softwareVersionInformation + " ....|..");
            theCoreLoader.AttachCalibrationFactory(new CalibrationFactory());
            splashForm.UpdateCurrentAction(softwareVersionInformation + " .....|.");
            theCoreLoader.Build();
            splashForm.UpdateCurrentAction(softwareVersionInformation + " ......|");

            // The view is attached after the thread object is created but before Start, so the
            // core has its view from its first run.
            MILEDEX.CoreLibrary.CoreLoader.CoreThread
                = new Thread(new ThreadStart(theCoreLoader.Run));
            theCoreLoader.AttachView(theGUIInterface);
            MILEDEX.CoreLibrary.CoreLoader.CoreThread.Start();
            // The splash is closed only after the core thread is started and just before the main
            // form is taken.
            splashForm.Close();
            Form iscusGui = theGUIInterface.GetMainForm();
            // Dialogs raised from other threads marshal onto this main form.
            FormYesNo.aFormToInvokeOn = iscusGui;
            // Blocks until the main form closes. The view is then detached before the core thread
            // is aborted, and the TCP dispatch is closed last.
            Application.Run(iscusGui);
            theCoreLoader.DetachView(theGUIInterface);
            theCoreLoader.AbortCoreThread();
            TcpDataDispatchCentral.CloseAll();
        }
    }


    //_____________________________________________________________________
    /// <summary>Class that displays the Splash form.</summary>
    public class SplashForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblCurrentAction;
        private System.Windows.Forms.Label lblCompactFrameworkVersion;
        /// <summary>
        /// Public so Main can set the reference text shown on the splash.
        /// </summary>
        public Label lblSoftwareMILEDEXReference;
        private Panel panelVersionInfo;
        private Label label1;
        /// <summary>
        /// Checked for null in Dispose before it is disposed.
        /// </summary>
        private System.ComponentModel.Container components = null;

        //_____________________________________________________________________
        /// <summary>Method that updates current info text</summary>
        public void UpdateCurrentAction(string text)
        {
            // Update repaints the label at once, because the UI thread is busy in Main and no
            // message loop is pumping paints yet.
            lblCurrentAction.Text = text;
            lblCurrentAction.Update();

            // Keeps the splash in front of other windows between start-up stages.
            this.BringToFront();
        }
        //_____________________________________________________________________
        /// <summary>The constructor.</summary>
        public SplashForm()
        {
            InitializeComponent();
            // Shows the runtime version on the splash.
            lblCompactFrameworkVersion.Text = Environment.Version.ToString();
            // Puts the version panel in front of the large loading label.
            panelVersionInfo.BringToFront();
        }

        //_____________________________________________________________________
        /// <summary>Clean up resources.</summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //_____________________________________________________________________
        /// <summary>Method that initialises the form</summary>
        private void InitializeComponent()
        {
            this.lblCurrentAction = new System.Windows.Forms.Label();
            this.lblCompactFrameworkVersion = new System.Windows.Forms.Label();
            this.lblSoftwareMILEDEXReference = new System.Windows.Forms.Label();
            this.panelVersionInfo = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelVersionInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCurrentAction
            // 
            this.lblCurrentAction.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.lblCurrentAction.Location = new System.Drawing.Point(8, 32);
            this.lblCurrentAction.Name = "lblCurrentAction";
            this.lblCurrentAction.Size = new System.Drawing.Size(192, 16);
            this.lblCurrentAction.Text = "Initializing";
            // 
            // lblCompactFrameworkVersion
            // 
            this.lblCompactFrameworkVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.lblCompactFrameworkVersion.Location = new System.Drawing.Point(8, 56);
            this.lblCompactFrameworkVersion.Name = "lblCompactFrameworkVersion";
            this.lblCompactFrameworkVersion.Size = new System.Drawing.Size(192, 16);
            this.lblCompactFrameworkVersion.Text = "0.0.0.0";
            // 
            // lblSoftwareMILEDEXReference
            // 
            this.lblSoftwareMILEDEXReference.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.lblSoftwareMILEDEXReference.Location = new System.Drawing.Point(8, 8);
            this.lblSoftwareMILEDEXReference.Name = "lblSoftwareMILEDEXReference";
            this.lblSoftwareMILEDEXReference.Size = new System.Drawing.Size(100, 20);
            this.lblSoftwareMILEDEXReference.Text = "8003726 rev L";
            // 
            // panelVersionInfo
            // 
            this.panelVersionInfo.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(221)))), ((System.Int32)(((System.Byte)(221)))), ((System.Int32)(((System.Byte)(221)))));
            this.panelVersionInfo.Controls.Add(this.lblCurrentAction);
            this.panelVersionInfo.Controls.Add(this.lblCompactFrameworkVersion);
            this.panelVersionInfo.Controls.Add(this.lblSoftwareMILEDEXReference);
            this.panelVersionInfo.Location = new System.Drawing.Point(576, 496);
            this.panelVersionInfo.Name = "panelVersionInfo";
            this.panelVersionInfo.Size = new System.Drawing.Size(208, 80);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(216, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(360, 80);
            this.label1.Text = "Loading System ...";
            // 
            // SplashForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(221)))), ((System.Int32)(((System.Byte)(221)))), ((System.Int32)(((System.Byte)(221)))));
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelVersionInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.Text = "SplashForm";
            this.panelVersionInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
