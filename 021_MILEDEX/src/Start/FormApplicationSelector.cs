/*
 * Shows a full-screen startup menu that lists applications read from an INI file on the medium the
 * program was started from. It runs the selected entry after a countdown unless the user taps the
 * form or a control first. The constructor derives the medium root from the executable's location
 * and rewrites the relative paths against it. Load then fills the list, preselects the first entry
 * and starts the timer. Every button handler and mouse-down calls StopProgress first, so any
 * interaction cancels the automatic run; other buttons launch an updater or loader and exit, or
 * copy a Bootup executable into internal storage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MILEDEX.OSAccess;
using MILEDEX.WinCEControls;
using System.IO;


namespace Start
{
    /// <summary>
    /// Three-way result of IsFileHidden, so a missing file is told apart from a visible one instead
    /// of both reading as false.
    /// </summary>
    internal enum IsHiddenAttribute
    {
        Hidden,
        NotHidden,
        DoesNotExist
    }

    public class FormApplicationSelector : System.Windows.Forms.Form
    {
        private const string SD_CARD = @"\SDMEM";
        private const string USB_MEMORY = @"\Hard Disk";
        private const string SD_LOCK_FILE = @"\NAND Store\BootDeviceUSB";
        /// <summary>
        /// Relative to the medium root until the constructor combines it; this is the copy source
        /// for btnUpdateBootup_Click.
        /// </summary>
        private string BOOTUP_APPLICATION_SOURCE = @"Alternate\Bootup.exe";
        /// <summary>
        /// Internal loader; whether it exists decides if the Start ISCUS button is enabled, and it
        /// is launched without arguments.
        /// </summary>
        private const string LOADER_ISCUS = @"\NAND Store\MCU\Loader_Iscus.exe";
        private string BOOTUP_APPLICATION_DESTINATION = @"\NAND Store\Bootup\Bootup.exe";
        private MILEDEX.WinCEControls.ColoredButton coloredButtonClose;
        private MILEDEX.WinCEControls.ListBoxSound listBoxApplications;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonRun;
        private MILEDEX.WinCEControls.TransparentLabel lblHeader;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonRefresh;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblSoftwareVersion;
        private MILEDEX.WinCEControls.ColoredButton btnStartISCUS;
        private MILEDEX.WinCEControls.ColoredButton btnUpdateBootup;
        private Label lblBootup;


        /// <summary>
        /// Tests only the Hidden bit; other attribute bits do not change the result.
        /// </summary>
        private IsHiddenAttribute IsFileHidden(string file)
        {
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);

                if ((fi.Attributes & FileAttributes.Hidden).Equals(FileAttributes.Hidden))
                {
                    return IsHiddenAttribute.Hidden;
                }
                else
                {
                    return IsHiddenAttribute.NotHidden;
                }
            }
            else
            {
                return IsHiddenAttribute.DoesNotExist;
            }
        }

        /// <summary>
        /// Maps a path to a medium label by case-insensitive substring match, tested in the order
        /// USB, SD, internal; for example "\SDMEM" yields "SD-Card", and a path matching none
        /// yields "UNKNOWN".
        /// </summary>
        private string GetDisplayName(string aPath)
        {
            aPath = aPath.ToUpper();
            if (aPath.IndexOf("HARD DISK") >= 0)
            {
                return "USB";
            }
            if (aPath.IndexOf("SDMEM") >= 0)
            {
                return "SD-Card";
            }
            if (aPath.IndexOf("NAND STORE") >= 0)
            {
                return "Internal";
            }
            return "UNKNOWN";
        }


        /// <summary>
        /// Overwritten in the constructor with the parent of the executable's folder, which is the
        /// root of the medium it runs from.
        /// </summary>
        private static string PRIMARY_DEVICE = @"\SDMEM";
        /// <summary>
        /// Same path with forward slashes, substituted for $PrimaryDevice$ in INI lines.
        /// </summary>
        private static string PRIMARY_DEVICE_NAME = "/SDMEM";
        private static string START_INI_PATH = @"Alternate\Start.ini";
        private static string SET_TOUCH_APPLICATION = @"SetTouch\Start.exe";

        /// <summary>
        /// Ticks left before the selected entry runs automatically; the progress bar shows 100
        /// minus this value.
        /// </summary>
        int TimerCount = 100;
        /// <summary>
        /// Version read from the update loader on the medium; stays "Unknown" when no loader is
        /// found.
        /// </summary>
        string targetVersion = "Unknown";

        public FormApplicationSelector()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            string aLocalPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Example: an executable at \SDMEM\Start\Start.exe gives aLocalPath \SDMEM\Start and
            // PRIMARY_DEVICE \SDMEM.
            PRIMARY_DEVICE = Path.GetDirectoryName(aLocalPath);

            // Turns the relative paths into absolute ones on the medium, e.g.
            // \SDMEM\Alternate\Start.ini; this has to happen before Load calls RefreshListBox,
            // which opens START_INI_PATH.
            START_INI_PATH = Path.Combine(PRIMARY_DEVICE, START_INI_PATH);
            SET_TOUCH_APPLICATION = Path.Combine(PRIMARY_DEVICE, SET_TOUCH_APPLICATION);
            BOOTUP_APPLICATION_SOURCE = Path.Combine(PRIMARY_DEVICE, BOOTUP_APPLICATION_SOURCE);

            // Computed after PRIMARY_DEVICE is final, so INI placeholders expand to the medium
            // found at runtime rather than the initial "/SDMEM".
            PRIMARY_DEVICE_NAME = PRIMARY_DEVICE.Replace("\\", "/");
            lblHeader.Text = String.Format("Select Application and click on Run (From {0})", GetDisplayName(PRIMARY_DEVICE));
            lblBootup.Text = String.Format("From {0}", GetDisplayName(PRIMARY_DEVICE));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.coloredButtonClose = new MILEDEX.WinCEControls.ColoredButton();
            this.listBoxApplications = new MILEDEX.WinCEControls.ListBoxSound();
            this.coloredButtonRefresh = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonRun = new MILEDEX.WinCEControls.ColoredButton();
            this.lblHeader = new MILEDEX.WinCEControls.TransparentLabel();
            this.timer1 = new System.Windows.Forms.Timer();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblSoftwareVersion = new System.Windows.Forms.Label();
            this.btnStartISCUS = new MILEDEX.WinCEControls.ColoredButton();
            this.btnUpdateBootup = new MILEDEX.WinCEControls.ColoredButton();
            this.lblBootup = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // coloredButtonClose
            // 
            this.coloredButtonClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonClose.BackColorControl = null;
            this.coloredButtonClose.Blink = 0;
            this.coloredButtonClose.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonClose.LastControl = null;
            this.coloredButtonClose.Location = new System.Drawing.Point(325, 544);
            this.coloredButtonClose.MultipleLines = false;
            this.coloredButtonClose.Name = "coloredButtonClose";
            this.coloredButtonClose.NextControl = null;
            this.coloredButtonClose.NormalImage = null;
            this.coloredButtonClose.PressedImage = null;
            this.coloredButtonClose.RepeatKey = false;
            this.coloredButtonClose.Size = new System.Drawing.Size(150, 48);
            this.coloredButtonClose.TabIndex = 5;
            this.coloredButtonClose.Text = "Close";
            this.coloredButtonClose.Transparent = false;
            this.coloredButtonClose.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonClose.Click += new System.EventHandler(this.coloredButtonClose_Click);
            // 
            // listBoxApplications
            // 
            this.listBoxApplications.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular);
            this.listBoxApplications.Location = new System.Drawing.Point(0, 49);
            this.listBoxApplications.Name = "listBoxApplications";
            this.listBoxApplications.Silent = true;
            this.listBoxApplications.Size = new System.Drawing.Size(800, 436);
            this.listBoxApplications.TabIndex = 4;
            this.listBoxApplications.SelectedIndexChanged += new System.EventHandler(this.listBoxApplications_SelectedIndexChanged);
            // 
            // coloredButtonRefresh
            // 
            this.coloredButtonRefresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonRefresh.BackColorControl = null;
            this.coloredButtonRefresh.Blink = 0;
            this.coloredButtonRefresh.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonRefresh.LastControl = null;
            this.coloredButtonRefresh.Location = new System.Drawing.Point(167, 544);
            this.coloredButtonRefresh.MultipleLines = false;
            this.coloredButtonRefresh.Name = "coloredButtonRefresh";
            this.coloredButtonRefresh.NextControl = null;
            this.coloredButtonRefresh.NormalImage = null;
            this.coloredButtonRefresh.PressedImage = null;
            this.coloredButtonRefresh.RepeatKey = false;
            this.coloredButtonRefresh.Size = new System.Drawing.Size(150, 48);
            this.coloredButtonRefresh.TabIndex = 3;
            this.coloredButtonRefresh.Text = "Update";
            this.coloredButtonRefresh.Transparent = false;
            this.coloredButtonRefresh.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonRefresh.Click += new System.EventHandler(this.coloredButtonRefresh_Click);
            // 
            // coloredButtonRun
            // 
            this.coloredButtonRun.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonRun.BackColorControl = null;
            this.coloredButtonRun.Blink = 0;
            this.coloredButtonRun.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonRun.LastControl = null;
            this.coloredButtonRun.Location = new System.Drawing.Point(9, 544);
            this.coloredButtonRun.MultipleLines = false;
            this.coloredButtonRun.Name = "coloredButtonRun";
            this.coloredButtonRun.NextControl = null;
            this.coloredButtonRun.NormalImage = null;
            this.coloredButtonRun.PressedImage = null;
            this.coloredButtonRun.RepeatKey = false;
            this.coloredButtonRun.Size = new System.Drawing.Size(150, 48);
            this.coloredButtonRun.TabIndex = 2;
            this.coloredButtonRun.Text = "Run";
            this.coloredButtonRun.Transparent = false;
            this.coloredButtonRun.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonRun.Click += new System.EventHandler(this.coloredButtonRun_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = false;
            this.lblHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.lblHeader.Blink = 0;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular);
            this.lblHeader.FrameColor = System.Drawing.Color.Black;
            this.lblHeader.Framed = false;
            this.lblHeader.Location = new System.Drawing.Point(0, 3);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(792, 40);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "Select Application and click on Run";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblHeader.Transparent = false;
            this.lblHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormApplicationSelector_MouseDown);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 493);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(784, 20);
            // 
            // lblSoftwareVersion
            // 
            this.lblSoftwareVersion.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblSoftwareVersion.Location = new System.Drawing.Point(163, 521);
            this.lblSoftwareVersion.Name = "lblSoftwareVersion";
            this.lblSoftwareVersion.Size = new System.Drawing.Size(176, 20);
            this.lblSoftwareVersion.Text = "To version 2.0.0.313";
            // 
            // btnStartISCUS
            // 
            this.btnStartISCUS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnStartISCUS.BackColorControl = null;
            this.btnStartISCUS.Blink = 0;
            this.btnStartISCUS.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnStartISCUS.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnStartISCUS.LastControl = null;
            this.btnStartISCUS.Location = new System.Drawing.Point(483, 544);
            this.btnStartISCUS.MultipleLines = false;
            this.btnStartISCUS.Name = "btnStartISCUS";
            this.btnStartISCUS.NextControl = null;
            this.btnStartISCUS.NormalImage = null;
            this.btnStartISCUS.PressedImage = null;
            this.btnStartISCUS.RepeatKey = false;
            this.btnStartISCUS.Size = new System.Drawing.Size(150, 48);
            this.btnStartISCUS.TabIndex = 6;
            this.btnStartISCUS.Text = "Start ISCUS";
            this.btnStartISCUS.Transparent = false;
            this.btnStartISCUS.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnStartISCUS.Click += new System.EventHandler(this.btnStartISCUS_Click);
            // 
            // btnUpdateBootup
            // 
            this.btnUpdateBootup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnUpdateBootup.BackColorControl = null;
            this.btnUpdateBootup.Blink = 0;
            this.btnUpdateBootup.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnUpdateBootup.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnUpdateBootup.LastControl = null;
            this.btnUpdateBootup.Location = new System.Drawing.Point(641, 544);
            this.btnUpdateBootup.MultipleLines = false;
            this.btnUpdateBootup.Name = "btnUpdateBootup";
            this.btnUpdateBootup.NextControl = null;
            this.btnUpdateBootup.NormalImage = null;
            this.btnUpdateBootup.PressedImage = null;
            this.btnUpdateBootup.RepeatKey = false;
            this.btnUpdateBootup.Size = new System.Drawing.Size(150, 48);
            this.btnUpdateBootup.TabIndex = 7;
            this.btnUpdateBootup.Text = "Upd. Bootup";
            this.btnUpdateBootup.Transparent = false;
            this.btnUpdateBootup.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnUpdateBootup.Click += new System.EventHandler(this.btnUpdateBootup_Click);
            // 
            // lblBootup
            // 
            this.lblBootup.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblBootup.Location = new System.Drawing.Point(641, 521);
            this.lblBootup.Name = "lblBootup";
            this.lblBootup.Size = new System.Drawing.Size(150, 20);
            this.lblBootup.Text = "From SD-Card";
            this.lblBootup.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormApplicationSelector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(175)))));
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.lblBootup);
            this.Controls.Add(this.btnUpdateBootup);
            this.Controls.Add(this.btnStartISCUS);
            this.Controls.Add(this.lblSoftwareVersion);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.coloredButtonRun);
            this.Controls.Add(this.coloredButtonRefresh);
            this.Controls.Add(this.listBoxApplications);
            this.Controls.Add(this.coloredButtonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormApplicationSelector";
            this.Text = "Iscus Application Selector";
            this.Load += new System.EventHandler(this.FormApplicationSelector_Load);
            this.GotFocus += new System.EventHandler(this.FormApplicationSelector_GotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormApplicationSelector_MouseDown);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            Application.Run(new FormApplicationSelector());
        }

        /// <summary>
        /// Rebuilds the list from the Application lines of START_INI_PATH: the value after '=' is
        /// split on '@' into command and display name, and the command on '|' into program and
        /// arguments. Example: "Application1=$PrimaryDevice$/App.exe|-x@My App" on \SDMEM gives
        /// program "/SDMEM/App.exe", arguments "-x" and display "My App". Lines with more than one
        /// '=' are skipped.
        /// </summary>
        private void RefreshListBox()
        {
            listBoxApplications.Items.Clear();
            try
            {
                // If the INI file cannot be opened, the outer catch leaves the list empty.
                StreamReader sr = new StreamReader(START_INI_PATH);
                String Line = "";
                try
                {
                    // The loop has no exit test: at end of file ReadLine returns null, the Replace
                    // call throws, and the inner catch ends reading while finally closes the
                    // reader.
                    do
                    {

                        Line = sr.ReadLine();
                        Line = Line.Replace("$PrimaryDevice$", PRIMARY_DEVICE_NAME);
                        if (Line.StartsWith("Application"))
                        {
                            string[] apps = Line.Split('=');
                            if (apps.Length == 2)
                            {

                                string[] a = apps[1].Split('@');
                                if (a.Length == 2)
                                {
                                    string[] r = a[0].Split('|');
                                    if (r.Length == 2)
                                    {
                                        ProcessListBoxItem pl = new ProcessListBoxItem(r[0], r[1], a[1]);
                                        listBoxApplications.Items.Add(pl);
                                    }
                                    else
                                    {
                                        // No '|': the part before '@' is the program and the part
                                        // after it is the display name, with no arguments.
                                        ProcessListBoxItem pl = new ProcessListBoxItem(a[0], a[1]);
                                        listBoxApplications.Items.Add(pl);
                                    }

                                }
                                else
                                {
                                    // No '@', or more than one: the whole value serves as both
                                    // program and display name.
                                    ProcessListBoxItem pl = new ProcessListBoxItem(a[0], a[0]);
                                    listBoxApplications.Items.Add(pl);

                                }
                            }
                        }
                    }
                    while (true);
                }
                catch (Exception)
                {
                }
                finally
                {
                    sr.Close();
                }
            }
            catch (Exception)
            {
            }
            // Clearing the items removes any selection, so Run is hidden here until an entry is
            // selected.
            coloredButtonRun.Visible = (listBoxApplications.SelectedIndex > -1);
        }

        private void FormApplicationSelector_Load(object sender, System.EventArgs e)
        {
            OS_Access.StartWinVNC();
            RefreshListBox();

            this.Width = 800;
            this.Height = 600;
            listBoxApplications.Width = 800;
            // Preselecting the first entry gives the countdown something to run; with an empty
            // list the countdown still expires, but coloredButtonRun_Click finds no selection and
            // does nothing.
            if (listBoxApplications.Items.Count > 0)
            {
                listBoxApplications.SelectedIndex = 0;
            }
            timer1.Enabled = true;
            progressBar1.Visible = true;

            // The update is offered only when a loader exists under MILEDEXUpdate on the boot medium.
            // Its assembly version is read for the label.
            string checkFileName = Path.Combine(PRIMARY_DEVICE, @"MILEDEXUpdate\Loader_Iscus.exe");
            if (File.Exists(checkFileName))
            {
                // LoadFrom loads the loader assembly into this process only to read its version
                // number for the label.
                targetVersion = System.Reflection.Assembly.LoadFrom(checkFileName).GetName().Version.ToString();
                lblSoftwareVersion.Text = "To version " + targetVersion;
            }
            else
            {
                lblSoftwareVersion.Text = "";
                // With no loader on the medium there is nothing to update, so the Update button is
                // disabled.
                coloredButtonRefresh.Enabled = false;
            }

            btnStartISCUS.Enabled = File.Exists(LOADER_ISCUS);
        }
        /// <summary>
        /// Assigns the whole attribute set rather than toggling one bit, so any other attributes on
        /// the directory are cleared; returns false when the directory is missing.
        /// </summary>
        private bool SetDirectoryAttribute(string dir, bool hidden)
        {

            if (System.IO.Directory.Exists(dir))
            {
                DirectoryInfo di = new DirectoryInfo(dir);

                if (hidden)
                {
                    di.Attributes = System.IO.FileAttributes.Hidden | System.IO.FileAttributes.Directory;
                }
                else
                {
                    di.Attributes = System.IO.FileAttributes.Directory;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Update button: starts the internal Bootup program with the NoAlternate argument, then
        /// exits without waiting for it.
        /// </summary>
        private void coloredButtonRefresh_Click(object sender, System.EventArgs e)
        {
            StopProgress();
            OS_Access.CreateProcessNoWait(@"\NAND Store\Bootup\Bootup.exe", "NoAlternate");
            this.Close();
            Application.Exit();
        }

        /// <summary>
        /// Cancels the automatic run; each user action calls it first, so a tap stops the
        /// countdown.
        /// </summary>
        private void StopProgress()
        {
            timer1.Enabled = false;
            progressBar1.Visible = false;
        }

        private void listBoxApplications_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            StopProgress();
            coloredButtonRun.Visible = (listBoxApplications.SelectedIndex > -1);
        }

        private void coloredButtonRun_Click(object sender, System.EventArgs e)
        {
            StopProgress();
            if (listBoxApplications.SelectedIndex > -1)
            {
                (listBoxApplications.SelectedItem as ProcessListBoxItem).RunItem();
            }
        }

        private void coloredButtonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With TimerCount starting at 100, tick n sets the bar to n; on tick 100 the count reaches
        /// 0, the timer stops and the selected entry runs as if Run were pressed.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            TimerCount--;
            progressBar1.Value = 100 - TimerCount;
            if (TimerCount == 0)
            {
                timer1.Enabled = false;
                progressBar1.Visible = false;
                coloredButtonRun_Click(sender, new EventArgs());
            }
        }

        private void FormApplicationSelector_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A missing file counts as not read-only, so the Bootup update goes straight to the copy.
        /// </summary>
        private bool IsFileReadonly(string file)
        {
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);
                return(fi.Attributes & FileAttributes.ReadOnly).Equals(FileAttributes.ReadOnly);
            }
            return false;
        }

        /// <summary>
        /// Assigns fa as the complete attribute set, so passing Archive clears ReadOnly and every
        /// other bit.
        /// </summary>
        private bool SetFileAttribute(String file, FileAttributes fa)
        {
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);
                fi.Attributes = fa;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Copies the medium's Alternate Bootup.exe over the internal one. A read-only target needs
        /// a Yes answer, and No or Cancel abandons the copy. A missing source does nothing and
        /// shows no message.
        /// </summary>
        private void btnUpdateBootup_Click(object sender, EventArgs e)
        {
            StopProgress();
            bool updateIt = false;
            try
            {
                if (File.Exists(BOOTUP_APPLICATION_SOURCE))
                {
                    if (IsFileReadonly(BOOTUP_APPLICATION_DESTINATION))
                    {
                        if (MessageBox.Show("Want to update anyway", "Bootup is readonly", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1).Equals(DialogResult.Yes))
                        {
                            updateIt = true;
                            // Clearing ReadOnly first lets File.Copy overwrite the target.
                            SetFileAttribute(BOOTUP_APPLICATION_DESTINATION, System.IO.FileAttributes.Archive);
                        }
                    }
                    else
                    {
                        updateIt = true;
                    }
                    if (updateIt)
                    {
                        try
                        {
                            // Overwrite is true, so an existing Bootup is replaced; copy errors
                            // are reported with the full exception text.
                            System.IO.File.Copy(BOOTUP_APPLICATION_SOURCE, BOOTUP_APPLICATION_DESTINATION, true);
                            MessageBox.Show("Bootup application updated");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(String.Format("Unable to update Bootup. Error = {0}", ex.ToString()));
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts the internal loader and exits this selector without waiting for it.
        /// </summary>
        private void btnStartISCUS_Click(object sender, EventArgs e)
        {
            StopProgress();

            OS_Access.CreateProcessNoWait(LOADER_ISCUS, "");

            this.Close();
            Application.Exit();

        }

        /// <summary>
        /// Wired to both the form and the header label, so a tap on either stops the countdown.
        /// </summary>
        private void FormApplicationSelector_MouseDown(object sender, MouseEventArgs e)
        {
            StopProgress();
        }



    }
}
