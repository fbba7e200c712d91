/*
 * Shows the CLIA log as a full-screen list, and in a second mode shows the labelled fields of one
 * log entry. In list mode, FillListBox loads the log lines in reverse order when the form loads.
 * Details parses the selected line and opens another instance of this form in details mode,
 * preloaded with "label = value" rows. Copy writes the listed rows to SD card and USB roots;
 * Clear, for administrators, can copy first, then overwrites the log file with a single "cleared"
 * entry and reloads. A one-second timer reports activity to the parent FormCLIA and closes the
 * form after 120 s (list) or 60 s (details) without user activity, which clicks, selection
 * changes, Details, Copy and Clear reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 
using System.IO;
using MILEDEX.WinCEControls;
using MILEDEX.OSAccess;

namespace CLIAModule
{
    public class FormShowCLIALog : Form
    {
        /// <summary>
        /// Root folders that DoCopy writes to when they exist; each receives a file named after
        /// CLIALogFile, i.e. CLIALog.txt.
        /// </summary>
        private const string SDMEM = "\\SDMEM";
        private const string USBMemory = "\\Hard Disk";
        /// <summary>
        /// Action text written as the only entry when the log is cleared; a three-field line
        /// carrying this text is shown as a Create entry in the details view.
        /// </summary>
        private const string CLIA_LOG_CLEARED = "CLIA log cleared";
        /// <summary>
        /// File overwritten by Clear; its file name is also used for each external copy.
        /// </summary>
        private const string CLIALogFile = "\\NAND Store\\MCU\\CLIA\\CLIALog.txt";
        private ColoredButton btnCancel;
        private ListBoxOwnerDrawn lbCLIALog;
        private ColoredButton btnDetails;
        private Label lblHeader;
        private ColoredButton btnCopy;
        private ColoredButton btnClear;
        /// <summary>
        /// SmallFont is used for the log list, LargeFont for the details rows.
        /// </summary>
        Font SmallFont = new Font("Arial", 10, FontStyle.Regular);
        Font LargeFont = new Font("Arial", 16, FontStyle.Regular);
        /// <summary>
        /// Details selects the single-entry view, which reads no file and has the shorter timeout;
        /// Administer enables Clear and suppresses the closing notice sent to the parent.
        /// </summary>
        private bool Details;
        private bool Administer;
        /// <summary>
        /// Inactivity timeout compared against lastTimeActive on each tick; lastTimeActive starts
        /// at construction, so the countdown begins before the form is shown.
        /// </summary>
        private TimeSpan theDelayBeforeClosing;
        private DateTime lastTimeActive = DateTime.Now;
        System.Windows.Forms.Timer theTimer = new System.Windows.Forms.Timer();
        private FormCLIA formCLIA;
        /// <summary>
        /// The timer is started here, in the constructor, not on Load, so ticks can arrive as soon
        /// as a message loop runs.
        /// </summary>
        public FormShowCLIALog(FormCLIA aForm, string label, bool details, bool administer)
        {
            InitializeComponent();
            lblHeader.Text = label;
            Details = details;
            if (Details)
            {
                theDelayBeforeClosing = TimeSpan.FromSeconds(60);
            }
            else
            {
                theDelayBeforeClosing = TimeSpan.FromSeconds(120);
            }
            Administer = administer;
            formCLIA = aForm;
            theTimer.Interval = 1000;
            theTimer.Tick += new EventHandler(theTimer_Tick);
            theTimer.Enabled = true;
            if (!details)
            {
                btnClear.Enabled = Administer;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout for an 800x600 borderless screen with fixed pixel positions and sizes for the
        /// list and the four buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormShowCLIALog));
            this.btnCancel = new ColoredButton();
            this.btnDetails = new ColoredButton();
            this.lbCLIALog = new ListBoxOwnerDrawn();
            this.lblHeader = new Label();
            this.btnCopy = new ColoredButton();
            this.btnClear = new ColoredButton();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColorControl = null;
            this.btnCancel.Blink = 0;
            this.btnCancel.DrawStyle = DrawStyleEnum.TextAndImage;
            this.btnCancel.Font = new Font("Arial", 15.75F, FontStyle.Regular);
            this.btnCancel.LastControl = null;
            this.btnCancel.Location = new Point(696, 564);
            this.btnCancel.MultipleLines = false;
            this.btnCancel.NextControl = null;
            this.btnCancel.NormalImage = (Image)resources.GetObject("btnCancel.NormalImage");
            this.btnCancel.PressedImage = null;
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Size = new Size(99, 33);
            this.btnCancel.Text = "Close";
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = KeyType.CancelKey;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.BackColorControl = null;
            this.btnDetails.Blink = 0;
            this.btnDetails.DrawStyle = DrawStyleEnum.TextAndImage;
            this.btnDetails.Font = new Font("Arial", 15.75F, FontStyle.Regular);
            this.btnDetails.LastControl = null;
            this.btnDetails.Location = new Point(306, 564);
            this.btnDetails.MultipleLines = false;
            this.btnDetails.NextControl = null;
            this.btnDetails.NormalImage = (Image)resources.GetObject("btnDetails.NormalImage");
            this.btnDetails.PressedImage = null;
            this.btnDetails.RepeatKey = false;
            this.btnDetails.Size = new Size(99, 33);
            this.btnDetails.Text = "Details";
            this.btnDetails.Transparent = true;
            this.btnDetails.Type = KeyType.None;
            this.btnDetails.Click += new EventHandler(this.btnDetails_Click);
            // 
            // lbCLIALog
            // 
            this.lbCLIALog.AutoSize = false;
            this.lbCLIALog.BackColor = Color.White;
            this.lbCLIALog.BorderColor = Color.Black;
            this.lbCLIALog.BorderStyle = BorderStyle.FixedSingle;
            this.lbCLIALog.Font = new Font("Arial", 12F, FontStyle.Regular);
            this.lbCLIALog.ForeColor = Color.Black;
            this.lbCLIALog.Indicator = IndicatorEnum.None;
            this.lbCLIALog.InhibitIndexChangeDelegate = false;
            this.lbCLIALog.Location = new Point(1, 40);
            this.lbCLIALog.LoosingFocus = false;
            this.lbCLIALog.MarkedIndex = -1;
            this.lbCLIALog.MaxShownItems = 31;
            this.lbCLIALog.OriginalWidth = 738;
            this.lbCLIALog.SelectedIndex = -1;
            this.lbCLIALog.Silent = true;
            this.lbCLIALog.Size = new Size(738, 517);
            this.lbCLIALog.Text = "listBoxOwnerDrawn1";
            this.lbCLIALog.Click += new EventHandler(this.lbCLIALog_Click);
            this.lbCLIALog.SelectedIndexChanged += new EventHandler(this.lbCLIALog_SelectedIndexChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new Font("Arial", 15.75F, FontStyle.Regular);
            this.lblHeader.Size = new Size(800, 32);
            this.lblHeader.Text = "CLIA Log";
            this.lblHeader.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnCopy
            // 
            this.btnCopy.BackColorControl = null;
            this.btnCopy.Blink = 0;
            this.btnCopy.DrawStyle = DrawStyleEnum.TextAndImage;
            this.btnCopy.Font = new Font("Arial", 15.75F, FontStyle.Regular);
            this.btnCopy.LastControl = null;
            this.btnCopy.Location = new Point(436, 564);
            this.btnCopy.MultipleLines = false;
            this.btnCopy.NextControl = null;
            this.btnCopy.NormalImage = (Image)resources.GetObject("btnCopy.NormalImage");
            this.btnCopy.PressedImage = null;
            this.btnCopy.RepeatKey = false;
            this.btnCopy.Size = new Size(99, 33);
            this.btnCopy.Text = "Copy";
            this.btnCopy.Transparent = true;
            this.btnCopy.Type = KeyType.None;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColorControl = null;
            this.btnClear.Blink = 0;
            this.btnClear.DrawStyle = DrawStyleEnum.TextAndImage;
            this.btnClear.Font = new Font("Arial", 15.75F, FontStyle.Regular);
            this.btnClear.LastControl = null;
            this.btnClear.Location = new Point(566, 564);
            this.btnClear.MultipleLines = false;
            this.btnClear.NextControl = null;
            this.btnClear.NormalImage = (Image)resources.GetObject("btnClear.NormalImage");
            this.btnClear.PressedImage = null;
            this.btnClear.RepeatKey = false;
            this.btnClear.Size = new Size(99, 33);
            this.btnClear.Text = "Clear";
            this.btnClear.Transparent = true;
            this.btnClear.Type = KeyType.None;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // FormShowCLIALog
            // 
            this.FormBorderStyle = FormBorderStyle.None;
            this.ClientSize = new Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lbCLIALog);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "FormShowCLIALog";
            this.MouseDown += new MouseEventHandler(this.FormShowCLIALog_MouseDown);
            this.Load += new EventHandler(this.FormShowCLIALog_Load);
        }

        /// <summary>
        /// Only list mode reads the log; details mode just switches to the large font and keeps the
        /// rows its creator added before showing it.
        /// </summary>
        private void FillListBox()
        {
            if (!Details)
            {
                // A missing log leaves the list empty. Any other read failure empties the list,
                // reports it and disables Copy and Clear.
                try
                {
                    // Clearing the items before the read means a refill after Clear never
                    // duplicates rows.
                    lbCLIALog.Font = SmallFont;
                    lbCLIALog.MaxShownItems = 30;
                    lbCLIALog.Items.Clear();
                    string[] logLines = MILEDEX.OSAccess.CLIA.GetCLIALog();
                    // Adds the returned lines backwards, so the array's last element becomes the
                    // top row; e.g. lines A, B, C show as C, B, A.
                    for (int index = logLines.Length - 1; index >= 0; index--)
                    {
                        lbCLIALog.Items.Add(logLines[index]);
                    }
                    // Preselecting the top row raises SelectedIndexChanged, which shows Details
                    // and resets the idle clock; an empty log leaves no selection.
                    if (lbCLIALog.Items.Count > 0)
                    {
                        lbCLIALog.SelectedIndex = 0;
                    }
                    // Re-enables buttons that an earlier failed read may have disabled; Clear
                    // still depends on administrator rights.
                    btnCopy.Enabled = true;
                    btnClear.Enabled = Administer;
                }
                catch (FileNotFoundException)
                {
                }
                catch
                {
                    lbCLIALog.Items.Clear();
                    btnCopy.Enabled = false;
                    btnClear.Enabled = false;
                    MILEDEX.Common.FormYesNo.ShowDialog("Unable to read the CLIA log file");
                }
            }
            else
            {
                lbCLIALog.Font = LargeFont;
            }
        }

        private void FormShowCLIALog_Load(object sender, EventArgs e)
        {
            FillListBox();
        }
        /// <summary>
        /// The timer is stopped first so no further tick calls DoClose after closing, and the
        /// parent's view button is re-enabled. Only a non-administrator list view tells the parent
        /// it is closing; details dialogs and administrator views do not.
        /// </summary>
        private void DoClose()
        {
            theTimer.Enabled = false;
            formCLIA.ViewCLIALogButtonEnable(true);
            Close();
            if (!Details && !Administer)
            {
                formCLIA.SendShowCLIALogClosing();
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DoClose();
        }

        /// <summary>
        /// Returns the text inside each pair of double quotes and drops what lies between fields.
        /// Example: "t","u","x" split on the quote gives 7 pieces ("", t, ",", u, ",", x, ""); 7/2
        /// = 3 items come from the odd indexes 1, 3 and 5, giving t, u, x. An empty quoted field
        /// yields an empty item, and commas inside quotes stay in the value.
        /// </summary>
        private string[] AnalyseLine(string aLine)
        {
            string theLine = aLine;
            string[] theTextDividors = theLine.Split(new char[] { '"' });
            string[] theLineItem = new string[theTextDividors.Length / 2];
            for (int indexLineItem = 0; indexLineItem < theLineItem.Length; indexLineItem++)
            {
                theLineItem[indexLineItem] = theTextDividors[2 * indexLineItem + 1].TrimEnd(new char[] { '"' }).TrimStart(new char[] { '"' });
            }
            return theLineItem;
        }
        /// <summary>
        /// Details is offered only while a row is selected.
        /// </summary>
        private void lbCLIALog_SelectedIndexChanged(object sender, EventArgs e)
        {
            lastTimeActive = DateTime.Now;
            btnDetails.Visible = lbCLIALog.SelectedIndex >= 0;
        }

        /// <summary>
        /// Builds a details dialog from the selected row: the field count picks an entry type, and
        /// the type picks each field's label. The rows are added before ShowDialog, so the dialog's
        /// own Load, which only changes the font in details mode, leaves them in place.
        /// </summary>
        private void btnDetails_Click(object sender, EventArgs e)
        {
            lastTimeActive = DateTime.Now;
            if (lbCLIALog.SelectedIndex >= 0)
            {
                using (FormShowCLIALog dialog = new FormShowCLIALog(formCLIA , "CLIA log item details", true, false))
                {
                    string[] theLineItem = AnalyseLine(lbCLIALog.SelectedItem.ToString());
                    string theDescription;
                    CLIALogType theLineType = CLIALogType.Other;
                    // Three fields are a Create entry when the third is the cleared text, and
                    // otherwise a reagent/calibrator switch. Four fields are an Event. Fifteen are
                    // NormalAndBatch, or Control when the last field is not empty. Any other count
                    // stays Other and keeps the dialog's default row limit.
                    switch (theLineItem.Length)
                    {
                        case 3:
                            if(theLineItem.Length > 2) {
                                if (theLineItem[2].Equals(CLIA_LOG_CLEARED))
                                {
                                    theLineType = CLIALogType.Create;
                                }
                                else
                                {
                                    theLineType = CLIALogType.SwitchOfReagentAndCalibrator;
                                }
                            }
                            dialog.lbCLIALog.MaxShownItems = 5;
                            break;
                        case 4:
                            theLineType = CLIALogType.Event;
                            dialog.lbCLIALog.MaxShownItems = 6;
                            break;

                        case 15:
                            theLineType = CLIALogType.NormalAndBatch;
                            if (theLineItem[theLineItem.Length - 1] != "")
                            {
                                theLineType = CLIALogType.Control;
                            }
                            dialog.lbCLIALog.MaxShownItems = 20;
                            break;
                    }
                    // Each field is labelled by comparing its position with CLIALogIndex;
                    // positions that match none of the cases get "???".
                    for (int index = 0; index < theLineItem.Length; index++)
                    {
                        switch (index)
                        {
                            case (int)CLIALogIndex.LogTime:
                                theDescription = "Log time";
                                break;

                            case (int)CLIALogIndex.UserID:
                                theDescription = "User ID";
                                break;

                            case (int)CLIALogIndex.ISCUSID:
                                switch (theLineType)
                                {
                                    case CLIALogType.Create:
                                    case CLIALogType.SwitchOfReagentAndCalibrator:
                                    case CLIALogType.Event:
                                        theDescription = "Action";
                                        break;

                                    default:
                                        theDescription = "ISCUSflex ID";
                                        break;
                                }
                                break;

                            case (int)CLIALogIndex.ProbeOrPosition:
                                if (theLineType == CLIALogType.Event)
                                {
                                    theDescription = "Event text";
                                }
                                else
                                {
                                    theDescription = "Vial position";
                                }
                                break;

                            case (int)CLIALogIndex.PatientID:
                                if (theLineType == CLIALogType.Control)
                                {
                                    theDescription = "Sample type";
                                }
                                else
                                {
                                    theDescription = "Patient ID";
                                }
                                break;

                            case (int)CLIALogIndex.Name:
                                if (theLineType == CLIALogType.Control)
                                {
                                    theDescription = "";
                                }
                                else
                                {
                                    theDescription = "Last name";
                                }
                                break;

                            case (int)CLIALogIndex.Analyte:
                                theDescription = "Analyte";
                                break;

                            case (int)CLIALogIndex.Dilution:
                                if (theLineType == CLIALogType.Control)
                                {
                                    theDescription = "Control type";
                                }
                                else
                                {
                                    theDescription = "Catheter";
                                }
                                break;

                            case (int)CLIALogIndex.OriginalSampleDate:
                                theDescription = "Original date/time";
                                break;
                            case (int)CLIALogIndex.SampleDate:
                                theDescription = "Date/time";
                                break;

                            case (int)CLIALogIndex.Result:
                                theDescription = "Concentration";
                                break;

                            case (int)CLIALogIndex.Unit:
                                theDescription = "Unit";
                                break;

                            case (int)CLIALogIndex.ReagentOrCalibratorLot:
                                if (theLineType == CLIALogType.Control)
                                {
                                    theDescription = "";
                                }
                                else
                                {
                                    theDescription = "Vial ID";
                                }
                                break;
                            case (int)CLIALogIndex.ReadValue:
                                theDescription = "Analysis Result";
                                break;

                            case (int)CLIALogIndex.ReagentInfo:
                                if (theLineType == CLIALogType.Control)
                                {
                                    theDescription = "Control evaluation";
                                }
                                else
                                {
                                    theDescription = "";
                                }
                                break;
                            default:
                                theDescription = "???";
                                break;
                        }

                        // An empty label hides the field, e.g. name and lot for Control entries,
                        // and reagent info for every other type.
                        if (theDescription != "")
                        {
                            dialog.lbCLIALog.Items.Add(String.Format("{0} = {1}\n", theDescription, theLineItem[index]));
                        }
                    }
                    // Ends with a blank row, then hides the list-mode buttons and disables the
                    // list, so the dialog can only display and close.
                    dialog.lbCLIALog.Items.Add("");
                    dialog.btnDetails.Visible = false;
                    dialog.btnCopy.Visible = false;
                    dialog.btnClear.Visible = false;
                    dialog.lbCLIALog.Enabled = false;
                    dialog.ShowDialog();
                }
            }
        }

        private void lbCLIALog_Click(object sender, EventArgs e)
        {
            lastTimeActive = DateTime.Now;
        }

        /// <summary>
        /// Writes the rows currently in the list, in displayed order, to each medium that is
        /// present. Each medium has its own try, so a failure on one still lets the other be
        /// attempted. CopyDone is true when at least one file was fully written, but the success
        /// message also needs both attempts to finish without an exception. If neither folder
        /// exists, the result is false and the message is just "Copy failed".
        /// </summary>
        private bool DoCopy()
        {
            bool CopyDone = false;
            bool SDCardAccessed = true;
            bool USBAccessed = true;
            lastTimeActive = DateTime.Now;
            try
            {
                if (Directory.Exists(SDMEM))
                {
                    using (StreamWriter theSDCardLogFile = new StreamWriter(Path.Combine(SDMEM, Path.GetFileName(CLIALogFile))))
                    {
                        foreach(string item in lbCLIALog.Items) {
                            theSDCardLogFile.WriteLine(item);
                        }
                    }
                    CopyDone = true;
                }
            }
            catch
            {
                SDCardAccessed = false;
            }
            try
            {
                if (Directory.Exists(USBMemory))
                {
                    using (StreamWriter theUSBLogFile = new StreamWriter(Path.Combine(USBMemory, Path.GetFileName(CLIALogFile))))
                    {
                        foreach (string item in lbCLIALog.Items)
                        {
                            theUSBLogFile.WriteLine(item);
                        }
                    }
                    CopyDone = true;

                }
            }
            catch
            {
                USBAccessed = false;
            }
            if (CopyDone && USBAccessed && SDCardAccessed)
            {
                MILEDEX.Common.FormYesNo.ShowDialog("CLIA log file has been copied to external media");
            }
            else
            {
                string theMessage = "";
                if (!USBAccessed)
                {
                    theMessage = "Failed USB access" + '\n';
                }
                if (!SDCardAccessed)
                {
                    theMessage += "Failed SD Card access" + '\n';
                }
                MILEDEX.Common.FormYesNo.ShowDialog( "Copy failed" + '\n' + theMessage);
            }
            // The return value drives the retry loop in btnClear_Click: true means at least one
            // copy exists, even if the other medium failed.
            return CopyDone;
        }
        private void btnCopy_Click(object sender, EventArgs e)
        {
            DoCopy();
        }

        /// <summary>
        /// After the user confirms, offers to copy again and again until a copy succeeds or the
        /// user declines. It then overwrites the log with one three-field line (time, administrator
        /// name, cleared text), which the details view treats as a Create entry, and reloads the
        /// list.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            lastTimeActive = DateTime.Now;
            if (MILEDEX.Common.FormYesNo.ShowDialog("Really want to clear the CLIA log file", MessageBoxButtons.YesNo)== DialogResult.Yes) {
                bool mustCopy = true;
                while (mustCopy)
                {
                    if (MILEDEX.Common.FormYesNo.ShowDialog("Want to copy before clearing the log file", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        mustCopy = !DoCopy();
                    }
                    else
                    {
                        mustCopy = false;
                    }
                }
                try
                {
                    // Passing false truncates the existing file; if writing fails the error is
                    // reported, but the list is still reloaded.
                    using (StreamWriter theLogFile = new StreamWriter(CLIALogFile, false))
                    {
                        theLogFile.WriteLine(String.Format("\"{0}\",\"{1}\",\"{2}\"", DateTime.Now.ToString(), formCLIA.AdministratorName, CLIA_LOG_CLEARED));
                    }
                }
                catch {
                    MILEDEX.Common.FormYesNo.ShowDialog( "Unable to create the CLIA log file");
                }
                FillListBox();
            }
        }
        /// <summary>
        /// Runs every 1000 ms and reports activity to the parent on each tick. It closes the form
        /// once the timeout has passed since the last activity; e.g. in list mode, with last
        /// activity at time t, the first tick after t + 120 s closes it.
        /// </summary>
        void theTimer_Tick(object sender, EventArgs e)
        {
            formCLIA.RecordActivity(true);
            if (lastTimeActive.Add(theDelayBeforeClosing) < DateTime.Now)
            {
                theTimer.Enabled = false;
                DoClose();
            }
        }

        /// <summary>
        /// Does nothing, so mouse presses on the form itself do not reset the idle clock.
        /// </summary>
        private void FormShowCLIALog_MouseDown(object sender, MouseEventArgs e)
        {

        }
        
    }
}
