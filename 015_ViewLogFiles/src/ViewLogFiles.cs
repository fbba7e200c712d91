/*
 * Shows one log file at a time from a chosen storage folder, appends a computed summary for some
 * log types, and copies the internal logs to USB or a network share. The combo box picks which log
 * and the source radio buttons pick LogFolder; both routes end in a per-log loader that sets
 * FileName and calls LoadFile. LoadFile reads the file into the text box and calls AddSummary,
 * which switches on the same combo box index. FileName is shared with the Clear Log button, which
 * deletes that path. Each time the form is activated it reloads the selected log, except once
 * after a read failure.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ViewLogFiles
{
    public class ViewLogFiles : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        // NAND-store part

        private const string NandStorePath = "\\NAND Store\\MCU";
        private const string NandStoreRootPath = "\\NAND Store";

        private const string SDCardPath = "\\SDMEM\\Backup";

        //NAND flash log file names
        private const string ACTIVITYLOG_FILENAME        = "ActivityLog.txt";
        private const string AIRGAPLOG_FILENAME          = "AirGapLog.txt";
        private const string TEMPERATURELOG_FILENAME     = "TemperatureLog.txt";
        private const string CELLTEMPERATURELOG_FILENAME = "CellTemperatureLog.txt";
        private const string ALLPRODLOG_FILENAME = "AllProdLog.txt";
        private const string PRODLOG_FILENAME = "ProdLog.txt";
        private const string SENSORLOG_FILENAME = "SensorLog.txt";
        private const string QCDATALOG_FILENAME = "QCData.txt";

        //Service log
        private const string SERVICELOG_FILENAME = "Logfile.txt";
        
        /// <summary>
        /// Root that must exist before copying to USB; USBPath below gets the serial number and
        /// "Backup" folders added in the constructor.
        /// </summary>
        private string USBRootPath = "\\Hard Disk"; // Check if USB is present
        private string USBPath     = "\\Hard Disk" + "\\ISCUSflex";   //USB backup path          
        
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox tbLogfile;
        private System.Windows.Forms.Label lblLogfile;

        /// <summary>
        /// Stays empty when Program.NetworkPath is empty; the network source and destination
        /// options are disabled in that case.
        /// </summary>
        private string theNetworkPath = "";
        /// <summary>
        /// Folder the loaders combine with a log file name; the source radio buttons switch it, and
        /// it starts at the internal NAND store.
        /// </summary>
        private string LogFolder = NandStorePath;
        /// <summary>
        /// Full path of the log shown last; Clear Log deletes this path, and it is set even when
        /// the file is missing.
        /// </summary>
        private string FileName = "";
        /// <summary>
        /// Set when a read fails so that the next Activated event, raised as the warning box
        /// closes, does not reload and show the same warning again.
        /// </summary>
        private bool skipActivatedReload = false;

    	public ViewLogFiles()
        {
            InitializeComponent();

            // Gives a USB path of the form "\Hard Disk\ISCUSflex\<serial>\Backup"; the network
            // path below has the same layout under Program.NetworkPath.
            USBPath = System.IO.Path.Combine(USBPath, Program.SerialNumber);
            USBPath = System.IO.Path.Combine(USBPath, "Backup");
            if (Program.NetworkPath != "")
            {
                theNetworkPath = System.IO.Path.Combine(Program.NetworkPath, "ISCUSflex");
                theNetworkPath = System.IO.Path.Combine(theNetworkPath, Program.SerialNumber);
                theNetworkPath = System.IO.Path.Combine(theNetworkPath, "Backup");
            }

            rbNetwork.Enabled = (theNetworkPath != "");
            rbToNetwork.Enabled = rbNetwork.Enabled;
            // Negative stored indexes are clamped to the first log, and indexes past the item
            // count leave nothing selected.
            if (Program.IndexToData < 0)
            {
                Program.IndexToData = 0;
            }
            if (Program.IndexToData < cboxSelectLogfile.Items.Count)
            {
                // The combo box handler is already attached by InitializeComponent, so this
                // assignment loads the log when it changes the selection.
                cboxSelectLogfile.SelectedIndex = Program.IndexToData;
            }
        }

        private System.Windows.Forms.Label lblErrMsg;
        private System.Windows.Forms.RadioButton rbTemperatureLog;
        private System.Windows.Forms.RadioButton rbCellTemperatureLog;
        private System.Windows.Forms.Button btnClearLog;
        private System.Windows.Forms.Panel pnlSource;
        private System.Windows.Forms.RadioButton rbNANDStore;
        private System.Windows.Forms.RadioButton rbSDCard;
        private System.Windows.Forms.RadioButton rbUSB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbNetwork;
        private System.Windows.Forms.Panel pnlCopy;
        private System.Windows.Forms.CheckBox cbTimeStamp;
        private System.Windows.Forms.Button btnCopyLogs;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbToNetwork;
        private System.Windows.Forms.RadioButton rbToUSB;
        private System.Windows.Forms.CheckBox cbSerialNo;
        private System.Windows.Forms.RadioButton rbTestReport;
        private System.Windows.Forms.RadioButton rbTestReportAll;
        private ComboBox cboxSelectLogfile;
        private RadioButton rbActivityLog;
        private RadioButton rbAirGapLog;

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the whole application, not only this form.
            Application.Exit();
        }

        /// <summary>
        /// Splits on CR, then drops the first LF of every piece after the first, so "a\r\nb\r\n"
        /// becomes "a", "b" and a trailing empty string. This system's line ends (a bare LF under
        /// Mono) are made CR LF first. Piece 0 is skipped because no CR comes before it.
        /// </summary>
        private string[] SeparateLines(string text)
        {
            string txtInput = text.Replace(Environment.NewLine, "\r\n");
            string[] myLines = txtInput.Split('\r');
            int nPos = -1;

            for (int i = 1; i < myLines.Length; i++)
            {
                nPos = myLines[i].IndexOf("\n");
                if (nPos >= 0)
                { myLines[i] = myLines[i].Remove(nPos, 1); }
            }
            return myLines;
        }

        /// <summary>
        /// Both '.' and ',' are treated as decimal separators, so "12.5" and "12,5" both parse as
        /// 12.5 in any culture; a value with grouping separators, such as "1,234.5", becomes two
        /// separators, fails to parse and yields defaultValue.
        /// </summary>
        public static double GetDouble(string value, double defaultValue)
        {
            double result;

            // Replace any commas or punctuations with the current culture's NumberDecimalSeparator
            string NumberDecimalSeperator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            string Point = ".", Comma = ",";
            value = value.Replace(Point, NumberDecimalSeperator).Replace(Comma, NumberDecimalSeperator);

            try
            {
                result = double.Parse(value);
            }

            catch
            {
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Appends a summary under the raw text that LoadFile has already placed in tbLogfile. An
        /// Int32.Parse failure here throws into LoadFile's catch, so the raw text stays visible
        /// without a summary and the read warning is shown.
        /// </summary>
        private void AddSummary(string text)
        {
            string[] lines = SeparateLines(text);
            string[] fields;
            string timestampMin = "";
            string timestampMax = "";
            int fieldcount, aPos = -1;
            int cycleValMin = 0, cycleValMax = 0;
            int Cycles = 1;
            int AgOkCount = 0, DoubleAgCount = 0, NoAgCount = 0;
            int startupvalMin = 0, startupvalMax = 0, analysisvalMin = 0, analysisvalMax = 0;
            int rinsevalMin = 0, rinsevalMax = 0, cleanvalMin = 0, cleanvalMax = 0;
            double UppTimeMax = 0.0, UppTimeMin = 0.0;

            switch (cboxSelectLogfile.SelectedIndex)
            {
                case (int)Program.FileIndexes.AirgapLogfile:
                    if (lines.Length == 0)
                        return;

                    // Summary
                    fieldcount = 0;
                    cycleValMin = 0;
                    cycleValMax = 1;
                    AgOkCount = 0;
                    DoubleAgCount = 0;
                    NoAgCount = 0;

                    // Only lines with exactly three tab-separated fields count: timestamp, cycle
                    // number and status text.
                    for (int j = 0; j < lines.Length; j++)
                    {
                        fields = lines[j].Split('\t');
                        if (fields.Length == 3)
                        {
                            // The first valid line fixes the start values wherever it appears;
                            // every later valid line overwrites the end values.
                            if (timestampMin == "")
                            {
                                timestampMin = fields[0];
                                cycleValMin = Int32.Parse(fields[1]);
                            }
                            timestampMax = fields[0];
                            cycleValMax = Int32.Parse(fields[1]);

                            // The tests are case-insensitive and run in this order, so a line is
                            // counted once, under the first text that matches.
                            if (fields[2].ToUpper().IndexOf("NO AIRGAP") >= 0)
                                NoAgCount++;
                            else if (fields[2].ToUpper().IndexOf("DOUBLE AIRGAP") >= 0)
                                DoubleAgCount++;
                            else if (fields[2].ToUpper().IndexOf("AIRGAP OK") >= 0)
                                AgOkCount++;

                        }
                        fieldcount++;
                    }

                    // The column header goes in front of the file contents, and the summary goes
                    // after them.
                    tbLogfile.Text = "Date/Time\tCycle\tAirgap status\r\n" + tbLogfile.Text;
                    tbLogfile.Text += String.Format("\r\nTime interval = {0} - {1}\r\n", timestampMin, timestampMax);

                    int Total = AgOkCount + NoAgCount + DoubleAgCount;
                    // Cycles spans the first and last cycle numbers, for example 100 to 149 gives
                    // 50, while the percentages divide by the number of classified lines, which
                    // can differ from Cycles.
                    tbLogfile.Text += String.Format("Cycles = {0}\tAirgap OK={1} ({2:F1} %)\tDouble={3} ({4:F1} %)\tNo={5} ({6:F1} %)\r\n", Cycles = cycleValMax - cycleValMin + 1, AgOkCount, 100.0*AgOkCount/Total, DoubleAgCount, 100.0*DoubleAgCount/Total, NoAgCount, 100.0*NoAgCount/Total);

                    tbLogfile.SelectionStart = tbLogfile.Text.Length;
                    tbLogfile.ScrollToCaret();
                    break;

                case (int)Program.FileIndexes.ActivityLogfile:
                    if (lines.Length == 0)
                        return;

                    // Summary
                    fieldcount = 0;
                    startupvalMin = 0;
                    startupvalMax = 0;
                    analysisvalMin = 0;
                    analysisvalMax = 0;
                    rinsevalMin = 0;
                    rinsevalMax = 0;
                    cleanvalMin = 0;
                    cleanvalMax = 0;
                    UppTimeMax = 0.0;
                    UppTimeMin = 0.0;

                    for (int j = 0; j < lines.Length; j++)
                    {
                        fields = lines[j].Split('\t');
                        // Each six-field line holds running totals (startups, analyses, rinses,
                        // cleanings, uptime), so the summary reports the last line minus the
                        // first.
                        if (fields.Length == 6)
                        {
                            if (j == 0)
                            {
                                timestampMin = fields[0];
                                startupvalMin = Int32.Parse(fields[1]);
                                analysisvalMin = Int32.Parse(fields[2]);
                                rinsevalMin = Int32.Parse(fields[3]);
                                cleanvalMin = Int32.Parse(fields[4]);
                                UppTimeMin = GetDouble(fields[5], -1);
                            }
                            startupvalMax = Int32.Parse(fields[1]);
                            analysisvalMax = Int32.Parse(fields[2]);
                            rinsevalMax = Int32.Parse(fields[3]);
                            cleanvalMax = Int32.Parse(fields[4]);
                            UppTimeMax = GetDouble(fields[5], -1);
                            timestampMax = fields[0];
                        }
                    }

                    tbLogfile.Text = "Date/Time\tStartups\tAnalyses\tRinse\tCleaning\tUptime\r\n" + tbLogfile.Text;
                    tbLogfile.Text += String.Format("\r\nTime interval = {0} - {1}\r\n", timestampMin, timestampMax);
                    // For example, startups 10 on the first line and 25 on the last print
                    // "Startups = 15"; uptime is printed with no decimals.
                    tbLogfile.Text += String.Format("Startups = {0}\tAnalyses={1}\tRinses={2}\tCleaning={3}\tUptime={4:F0} hours\r\n", startupvalMax - startupvalMin, analysisvalMax - analysisvalMin, rinsevalMax - rinsevalMin, cleanvalMax - cleanvalMin, UppTimeMax - UppTimeMin);
                    tbLogfile.SelectionStart = tbLogfile.Text.Length;
                    tbLogfile.ScrollToCaret();
                    break;

                case (int)Program.FileIndexes.TemperatureLogfile:
                case (int)Program.FileIndexes.CellTemperatureLogfile:
                    if (lines.Length < 2)
                        return;

                    // Summary
                    double minTemperature = 100, maxTemperature = 0;
                    double MinRange = 100, MaxRange = 0, CalcRange = 0;

                    for (int j = 1; j < lines.Length; j++)
                    {
                        fields = lines[j].Split('\t');
                        if (fields.Length == 4)
                        {
                            if (timestampMin == "")
                                timestampMin = fields[0];
                            timestampMax = fields[0];

                            // Field 1 feeds the minimum; a parse failure returns 100, the starting
                            // value, so it can never lower the minimum.
                            CalcRange = GetDouble(fields[1], 100);
                            if (CalcRange < minTemperature)
                                minTemperature = CalcRange;

                            // Only positive values of field 2 enter the range, and the -1 default
                            // on parse failure keeps bad values out of it.
                            CalcRange = GetDouble(fields[2], -1);
                            if (CalcRange > 0)
                            {
                                if (CalcRange < MinRange)
                                    MinRange = CalcRange;
                                if (CalcRange > MaxRange)
                                    MaxRange = CalcRange;
                            }

                            // Field 3 feeds the maximum; the 0 default cannot raise it above its
                            // starting value.
                            CalcRange = GetDouble(fields[3], 0);
                            if (CalcRange > maxTemperature)
                                maxTemperature = CalcRange;
                        }
                    }

                    tbLogfile.Text += String.Format("\r\nTime interval = {0} - {1}\r\n", timestampMin, timestampMax);
                    // With no valid four-field line, this prints the starting values: Min=100,
                    // Temp=100-0, Max=0.
                    tbLogfile.Text += String.Format("Min={0} °C\tTemp={1}-{2} °C\tMax={3} °C", minTemperature, MinRange, MaxRange, maxTemperature);
                    tbLogfile.SelectionStart = tbLogfile.Text.Length;
                    tbLogfile.ScrollToCaret();
                    break;
            }
        }

        // Load entire log file in the text box
        private void LoadFile(string fileName)
        {
            // The text box is cleared first so a missing or unreadable file never leaves the
            // previous log on screen.
            tbLogfile.Text = "";
            if (System.IO.File.Exists(fileName))
            {
                string sAllText = string.Empty;

                try
                {
                    // Disabling the form blocks input while the whole file is read and summarised
                    // on the UI thread; finally re-enables it on every path.
                    Enabled = false;
                    Cursor.Current = Cursors.WaitCursor;

                    using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
                    {
                        sAllText = sr.ReadToEnd();           // Read the whole file

                        lblLogfile.Text = fileName;

                        tbLogfile.Text = sAllText;

                        AddSummary(sAllText);
                    }
                }
                catch
                {
                    // Closing this message box reactivates the form, and the Activated handler
                    // would reload the same file and fail again; the flag makes that handler skip
                    // one reload.
                    skipActivatedReload = true;
                    MessageBox.Show(String.Format("The file {0} not possible to read", fileName), "Unable to read", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                finally
                {
                    Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
            }
            else
                tbLogfile.Text = String.Format("Log file not found", fileName);
        }


        // Airgap
        private void rbAirGapLog_CheckedChanged(object sender, EventArgs e)
        {
            // Clear Log is disabled while the file loads and enabled afterwards, whether or not
            // the file was found or could be read.
            btnClearLog.Enabled = false;
            FileName = System.IO.Path.Combine(LogFolder, AIRGAPLOG_FILENAME);
            lblLogfile.Text = FileName;
            LoadFile(FileName);
            btnClearLog.Enabled = true;
        }

        // Activity
        private void rbActivityLog_CheckedChanged(object sender, EventArgs e)
        {
            btnClearLog.Enabled = false;
            FileName = System.IO.Path.Combine(LogFolder, ACTIVITYLOG_FILENAME);
            lblLogfile.Text = FileName;
            LoadFile(FileName);
            btnClearLog.Enabled = true;
        }

        // Temperature
        private void rbTemperatureLog_CheckedChanged(object sender, EventArgs e)
        {
            btnClearLog.Enabled = false;
            FileName = System.IO.Path.Combine(LogFolder, TEMPERATURELOG_FILENAME);
            lblLogfile.Text = FileName;
            LoadFile(FileName);
            btnClearLog.Enabled = true;
        }

        // Cell temperature
        private void rbCellTemperatureLog_CheckedChanged(object sender, EventArgs e)
        {
            btnClearLog.Enabled = false;
            FileName = System.IO.Path.Combine(LogFolder, CELLTEMPERATURELOG_FILENAME);
            lblLogfile.Text = FileName;
            LoadFile(FileName);
            btnClearLog.Enabled = true;
        }

        private void btnClearLog_Click(object sender, EventArgs e)
        {
            // Nothing has been loaded yet, so there is no path to delete.
            if (FileName == "")
                return;
    
            // Confirm clearing
            if (MessageBox.Show(String.Format("Really want to clear log {0}", FileName), "Clear log file", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    // Deleting the file clears the log; File.Delete does not throw when the file
                    // is already absent, so the success message also appears in that case.
                    System.IO.File.Delete(FileName);
                    tbLogfile.Text = "";
                    MessageBox.Show(String.Format("{0} cleared successfully", FileName));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, String.Format("Unable to clear {0}. Error {1}", FileName, ex.Message));
                }
            }
        }

        /// <summary>
        /// Reloads the current log after the source folder changes. The log radio buttons are
        /// hidden and nothing in this class checks them, so the combo box branch at the end is the
        /// one that normally runs.
        /// </summary>
        private void UpdateData(object sender, EventArgs e)
        {
            if (rbAirGapLog.Checked)
                rbAirGapLog_CheckedChanged(sender, e);
            else if (rbActivityLog.Checked)
                rbActivityLog_CheckedChanged(sender, e);
            else if (rbTemperatureLog.Checked)
                rbTemperatureLog_CheckedChanged(sender, e);
            else if (rbCellTemperatureLog.Checked)
                rbCellTemperatureLog_CheckedChanged(sender, e);
            else
                cboxSelectLogfile_SelectedIndexChanged(sender, e);
        }

        #region SD/USB part

        private void rbNANDStore_CheckedChanged(object sender, EventArgs e)
        {
            // Copying always reads from the internal NAND store, so the copy panel is only enabled
            // while that source is selected.
            pnlCopy.Enabled = rbNANDStore.Checked;

            // CheckedChanged also fires on the button being unchecked; the Checked test keeps only
            // the newly selected source reloading.
            if (rbNANDStore.Checked)
            {
                LogFolder = NandStorePath;
                UpdateData(sender, e);
            }
        }

        private void rbSDCard_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSDCard.Checked)
            {
                LogFolder = SDCardPath;
                UpdateData(sender, e);
            }
        }

        private void rbUSB_CheckedChanged(object sender, EventArgs e)
        {
            if (rbUSB.Checked)
            {
                LogFolder = USBPath;
                UpdateData(sender, e);
            }
        }

        private void rbNetwork_CheckedChanged(object sender, EventArgs e)
        {
            // The extra test keeps LogFolder from becoming an empty path if the disabled network
            // option is still checked.
            if (rbNetwork.Checked && theNetworkPath != "")
            {
                LogFolder = theNetworkPath;
                UpdateData(sender, e);
            }
        }

        #endregion

        #region Copy log files
        private void btnCopyLogs_Click(object sender, EventArgs e)
        {
            string fromPath = "";
            string toPath = "";
            string checkString = "";
            string destinationFile = "";
            string fileName = "";
            string fileExt = "";
            System.Text.StringBuilder summary = new System.Text.StringBuilder();

            // Optional prefixes are joined with spaces in front of each copied name; with both
            // boxes checked, names look like "<date time> <serial> AirGapLog.txt".
            if (cbTimeStamp.Checked)
                fileName += DateTime.Now.ToString("yyyMMdd HHmm") + " ";
            if (cbSerialNo.Checked)
                fileName += Program.SerialNumber + " ";

            // checkString is the device root that must exist; toPath is the backup folder under
            // it. With neither destination checked, both stay empty and the copy stops at the
            // availability check.
            if (rbToUSB.Checked)
            {
                toPath = USBPath;
                checkString = USBRootPath;
            }
            else if (rbToNetwork.Checked)
            {
                toPath = theNetworkPath;
                checkString = Program.NetworkPath;
            }

            try
            {
                // A missing device root stops the copy before any folder is created on it.
                if (!System.IO.Directory.Exists(checkString))
                {
                    MessageBox.Show("Device not available, no copies made", checkString);
                    return;
                }

                // Ensure path avialble
                if (!System.IO.Directory.Exists(toPath))
                    System.IO.Directory.CreateDirectory(toPath);

                // Each known log is copied only if it exists in the NAND store, overwriting any
                // destination file of the same name, and its source and destination are added to
                // the summary.
                fromPath = System.IO.Path.Combine(NandStorePath, AIRGAPLOG_FILENAME);
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + AIRGAPLOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));
                }

                fromPath = System.IO.Path.Combine(NandStorePath, ACTIVITYLOG_FILENAME);
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + ACTIVITYLOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));
                }

                fromPath = System.IO.Path.Combine(NandStorePath, TEMPERATURELOG_FILENAME);
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + TEMPERATURELOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));
                }

                fromPath = System.IO.Path.Combine(NandStorePath, CELLTEMPERATURELOG_FILENAME);
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + CELLTEMPERATURELOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));
                }

                fromPath = System.IO.Path.Combine(NandStorePath, PRODLOG_FILENAME);
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + PRODLOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));
                }

                fromPath = System.IO.Path.Combine(NandStorePath, ALLPRODLOG_FILENAME);
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + ALLPRODLOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));
                }

                fromPath = System.IO.Path.Combine(NandStorePath, SENSORLOG_FILENAME);
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + SENSORLOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));
                }

                fromPath = System.IO.Path.Combine(NandStorePath, QCDATALOG_FILENAME);  // QCData.txt
                if (System.IO.File.Exists(fromPath))
                {
                    destinationFile = System.IO.Path.Combine(toPath, fileName + QCDATALOG_FILENAME + fileExt);
                    System.IO.File.Copy(fromPath, destinationFile, true);
                    summary.Append(String.Format("{0}\r\n     to \r\n{1}\r\n\r\n", fromPath, destinationFile));

				}

                // If none of the logs exist, this box shows an empty list.
                MessageBox.Show(summary.ToString(), "Copied files");
            }
            catch (Exception ex)
            {
                // An exception stops the remaining copies; files copied before it stay in place
                // and are not listed.
                MessageBox.Show(String.Format("Error {0} when copying", ex.Message));
            }
        }
        #endregion

        private void rbTestReport_CheckedChanged(object sender, EventArgs e)
        {
            btnClearLog.Enabled = false;
            FileName = System.IO.Path.Combine(LogFolder, PRODLOG_FILENAME);
            lblLogfile.Text = FileName;
            LoadFile(FileName);
            btnClearLog.Enabled = true;
        }

        private void rbTestReportAll_CheckedChanged(object sender, EventArgs e)
        {
            btnClearLog.Enabled = false;
            FileName = System.IO.Path.Combine(LogFolder, ALLPRODLOG_FILENAME);
            lblLogfile.Text = FileName;
            LoadFile(FileName);
            btnClearLog.Enabled = true;
        }

        private void QCDataLog()
        {
            btnClearLog.Enabled = false;
            FileName = System.IO.Path.Combine(LogFolder, QCDATALOG_FILENAME);
            lblLogfile.Text = FileName;
            LoadFile(FileName);
            btnClearLog.Enabled = true;
        }

        /// <summary>
        /// Maps the selected item to its loader through Program.FileIndexes; the items added in
        /// InitializeComponent must stay in that enum's order, since AddSummary switches on the
        /// same index. No selection (-1) loads nothing.
        /// </summary>
        private void cboxSelectLogfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cboxSelectLogfile.SelectedIndex)
            {
                case (int)Program.FileIndexes.AirgapLogfile:
                    rbAirGapLog_CheckedChanged(sender, e);
                    break;
                case (int)Program.FileIndexes.ActivityLogfile:
                    rbActivityLog_CheckedChanged(sender, e);
                    break;
                case (int)Program.FileIndexes.TemperatureLogfile:
                    rbTemperatureLog_CheckedChanged(sender, e);
                    break;
                case (int)Program.FileIndexes.CellTemperatureLogfile:
                    rbCellTemperatureLog_CheckedChanged(sender, e);
                    break;
                case (int)Program.FileIndexes.TestReport:
                    rbTestReport_CheckedChanged(sender, e);
                    break;
                case (int)Program.FileIndexes.TestReportAll:
                    rbTestReportAll_CheckedChanged(sender, e);
                    break;
                case (int)Program.FileIndexes.QCDataLogfile:
                    QCDataLog();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Reloads the selected log when the form is activated, except right after the read
        /// warning closes, so coming back to it shows the file's current contents.
        /// </summary>
        private void ViewLogFiles_Activated(object sender, EventArgs e)
        {
            if (skipActivatedReload)
            {
                skipActivatedReload = false;
                return;
            }
            // The combo box handler ignores its sender, so passing null here is harmless.
            cboxSelectLogfile_SelectedIndexChanged(null, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Each radio button's Checked value is set before its CheckedChanged handler is attached,
        /// so building the form loads no log; the combo box handler is attached before the
        /// constructor sets SelectedIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.tbLogfile = new System.Windows.Forms.TextBox();
            this.lblLogfile = new System.Windows.Forms.Label();
            this.rbTemperatureLog = new System.Windows.Forms.RadioButton();
            this.rbCellTemperatureLog = new System.Windows.Forms.RadioButton();
            this.btnClearLog = new System.Windows.Forms.Button();
            this.pnlSource = new System.Windows.Forms.Panel();
            this.rbNetwork = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rbNANDStore = new System.Windows.Forms.RadioButton();
            this.rbSDCard = new System.Windows.Forms.RadioButton();
            this.rbUSB = new System.Windows.Forms.RadioButton();
            this.pnlCopy = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.rbToNetwork = new System.Windows.Forms.RadioButton();
            this.rbToUSB = new System.Windows.Forms.RadioButton();
            this.cbSerialNo = new System.Windows.Forms.CheckBox();
            this.cbTimeStamp = new System.Windows.Forms.CheckBox();
            this.btnCopyLogs = new System.Windows.Forms.Button();
            this.rbTestReport = new System.Windows.Forms.RadioButton();
            this.rbTestReportAll = new System.Windows.Forms.RadioButton();
            this.cboxSelectLogfile = new System.Windows.Forms.ComboBox();
            this.rbActivityLog = new System.Windows.Forms.RadioButton();
            this.rbAirGapLog = new System.Windows.Forms.RadioButton();
            this.pnlSource.SuspendLayout();
            this.pnlCopy.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(703, 476);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 46);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tbLogfile
            // 
            this.tbLogfile.Location = new System.Drawing.Point(3, 29);
            this.tbLogfile.Multiline = true;
            this.tbLogfile.Name = "tbLogfile";
            this.tbLogfile.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbLogfile.Size = new System.Drawing.Size(692, 494);
            this.tbLogfile.TabIndex = 1;
            // 
            // lblLogfile
            // 
            this.lblLogfile.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblLogfile.Location = new System.Drawing.Point(3, 6);
            this.lblLogfile.Name = "lblLogfile";
            this.lblLogfile.Size = new System.Drawing.Size(692, 20);
            this.lblLogfile.Text = "Log File";
            // 
            // rbTemperatureLog
            // 
            this.rbTemperatureLog.Location = new System.Drawing.Point(343, 539);
            this.rbTemperatureLog.Name = "rbTemperatureLog";
            this.rbTemperatureLog.Size = new System.Drawing.Size(128, 20);
            this.rbTemperatureLog.TabIndex = 5;
            this.rbTemperatureLog.Text = "Temperature Log";
            this.rbTemperatureLog.Visible = false;
            this.rbTemperatureLog.CheckedChanged += new System.EventHandler(this.rbTemperatureLog_CheckedChanged);
            // 
            // rbCellTemperatureLog
            // 
            this.rbCellTemperatureLog.Location = new System.Drawing.Point(455, 539);
            this.rbCellTemperatureLog.Name = "rbCellTemperatureLog";
            this.rbCellTemperatureLog.Size = new System.Drawing.Size(154, 20);
            this.rbCellTemperatureLog.TabIndex = 6;
            this.rbCellTemperatureLog.Text = "Cell Temperature Log";
            this.rbCellTemperatureLog.Visible = false;
            this.rbCellTemperatureLog.CheckedChanged += new System.EventHandler(this.rbCellTemperatureLog_CheckedChanged);
            // 
            // btnClearLog
            // 
            this.btnClearLog.Enabled = false;
            this.btnClearLog.Location = new System.Drawing.Point(703, 424);
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Size = new System.Drawing.Size(90, 46);
            this.btnClearLog.TabIndex = 8;
            this.btnClearLog.Text = "Clear Log";
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            // 
            // pnlSource
            // 
            this.pnlSource.BackColor = System.Drawing.Color.LightGreen;
            this.pnlSource.Controls.Add(this.rbNetwork);
            this.pnlSource.Controls.Add(this.label1);
            this.pnlSource.Controls.Add(this.rbNANDStore);
            this.pnlSource.Controls.Add(this.rbSDCard);
            this.pnlSource.Controls.Add(this.rbUSB);
            this.pnlSource.Location = new System.Drawing.Point(696, 30);
            this.pnlSource.Name = "pnlSource";
            this.pnlSource.Size = new System.Drawing.Size(102, 166);
            // 
            // rbNetwork
            // 
            this.rbNetwork.Location = new System.Drawing.Point(4, 140);
            this.rbNetwork.Name = "rbNetwork";
            this.rbNetwork.Size = new System.Drawing.Size(89, 20);
            this.rbNetwork.TabIndex = 3;
            this.rbNetwork.TabStop = false;
            this.rbNetwork.Text = "Network";
            this.rbNetwork.CheckedChanged += new System.EventHandler(this.rbNetwork_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 20);
            this.label1.Text = "Source";
            // 
            // rbNANDStore
            // 
            this.rbNANDStore.Checked = true;
            this.rbNANDStore.Location = new System.Drawing.Point(4, 36);
            this.rbNANDStore.Name = "rbNANDStore";
            this.rbNANDStore.Size = new System.Drawing.Size(89, 20);
            this.rbNANDStore.TabIndex = 2;
            this.rbNANDStore.Text = "Internal";
            this.rbNANDStore.CheckedChanged += new System.EventHandler(this.rbNANDStore_CheckedChanged);
            // 
            // rbSDCard
            // 
            this.rbSDCard.Location = new System.Drawing.Point(4, 70);
            this.rbSDCard.Name = "rbSDCard";
            this.rbSDCard.Size = new System.Drawing.Size(89, 20);
            this.rbSDCard.TabIndex = 1;
            this.rbSDCard.TabStop = false;
            this.rbSDCard.Text = "SD card";
            this.rbSDCard.CheckedChanged += new System.EventHandler(this.rbSDCard_CheckedChanged);
            // 
            // rbUSB
            // 
            this.rbUSB.Location = new System.Drawing.Point(4, 104);
            this.rbUSB.Name = "rbUSB";
            this.rbUSB.Size = new System.Drawing.Size(89, 20);
            this.rbUSB.TabIndex = 0;
            this.rbUSB.TabStop = false;
            this.rbUSB.Text = "USB";
            this.rbUSB.CheckedChanged += new System.EventHandler(this.rbUSB_CheckedChanged);
            // 
            // pnlCopy
            // 
            this.pnlCopy.BackColor = System.Drawing.Color.MistyRose;
            this.pnlCopy.Controls.Add(this.label2);
            this.pnlCopy.Controls.Add(this.rbToNetwork);
            this.pnlCopy.Controls.Add(this.rbToUSB);
            this.pnlCopy.Controls.Add(this.cbSerialNo);
            this.pnlCopy.Controls.Add(this.cbTimeStamp);
            this.pnlCopy.Controls.Add(this.btnCopyLogs);
            this.pnlCopy.Location = new System.Drawing.Point(696, 204);
            this.pnlCopy.Name = "pnlCopy";
            this.pnlCopy.Size = new System.Drawing.Size(102, 214);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.MistyRose;
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 20);
            this.label2.Text = "Copy";
            // 
            // rbToNetwork
            // 
            this.rbToNetwork.Location = new System.Drawing.Point(4, 133);
            this.rbToNetwork.Name = "rbToNetwork";
            this.rbToNetwork.Size = new System.Drawing.Size(94, 20);
            this.rbToNetwork.TabIndex = 13;
            this.rbToNetwork.TabStop = false;
            this.rbToNetwork.Text = "To Network";
            // 
            // rbToUSB
            // 
            this.rbToUSB.Checked = true;
            this.rbToUSB.Location = new System.Drawing.Point(4, 103);
            this.rbToUSB.Name = "rbToUSB";
            this.rbToUSB.Size = new System.Drawing.Size(95, 20);
            this.rbToUSB.TabIndex = 12;
            this.rbToUSB.Text = "To USB";
            // 
            // cbSerialNo
            // 
            this.cbSerialNo.Checked = true;
            this.cbSerialNo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSerialNo.Location = new System.Drawing.Point(1, 65);
            this.cbSerialNo.Name = "cbSerialNo";
            this.cbSerialNo.Size = new System.Drawing.Size(100, 20);
            this.cbSerialNo.TabIndex = 11;
            this.cbSerialNo.Text = "Serial No";
            // 
            // cbTimeStamp
            // 
            this.cbTimeStamp.Checked = true;
            this.cbTimeStamp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTimeStamp.Location = new System.Drawing.Point(1, 33);
            this.cbTimeStamp.Name = "cbTimeStamp";
            this.cbTimeStamp.Size = new System.Drawing.Size(100, 20);
            this.cbTimeStamp.TabIndex = 10;
            this.cbTimeStamp.Text = "Time stamp";
            // 
            // btnCopyLogs
            // 
            this.btnCopyLogs.Location = new System.Drawing.Point(6, 163);
            this.btnCopyLogs.Name = "btnCopyLogs";
            this.btnCopyLogs.Size = new System.Drawing.Size(90, 46);
            this.btnCopyLogs.TabIndex = 9;
            this.btnCopyLogs.Text = "Copy Logs";
            this.btnCopyLogs.Click += new System.EventHandler(this.btnCopyLogs_Click);
            // 
            // rbTestReport
            // 
            this.rbTestReport.Location = new System.Drawing.Point(594, 539);
            this.rbTestReport.Name = "rbTestReport";
            this.rbTestReport.Size = new System.Drawing.Size(97, 20);
            this.rbTestReport.TabIndex = 10;
            this.rbTestReport.Text = "Test Report";
            this.rbTestReport.Visible = false;
            this.rbTestReport.CheckedChanged += new System.EventHandler(this.rbTestReport_CheckedChanged);
            // 
            // rbTestReportAll
            // 
            this.rbTestReportAll.Location = new System.Drawing.Point(654, 539);
            this.rbTestReportAll.Name = "rbTestReportAll";
            this.rbTestReportAll.Size = new System.Drawing.Size(132, 20);
            this.rbTestReportAll.TabIndex = 11;
            this.rbTestReportAll.Text = "Test Report (All)";
            this.rbTestReportAll.Visible = false;
            this.rbTestReportAll.CheckedChanged += new System.EventHandler(this.rbTestReportAll_CheckedChanged);
            // 
            // cboxSelectLogfile
            // 
            this.cboxSelectLogfile.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cboxSelectLogfile.Items.Add("Airgap Log");
            this.cboxSelectLogfile.Items.Add("Activity Log");
            this.cboxSelectLogfile.Items.Add("Temperature Log");
            this.cboxSelectLogfile.Items.Add("Cell Temperature Log");
            this.cboxSelectLogfile.Items.Add("Test Report");
            this.cboxSelectLogfile.Items.Add("Test Report (All)");
            this.cboxSelectLogfile.Items.Add("QCData");
            this.cboxSelectLogfile.Location = new System.Drawing.Point(34, 534);
            this.cboxSelectLogfile.Name = "cboxSelectLogfile";
            this.cboxSelectLogfile.Size = new System.Drawing.Size(219, 29);
            this.cboxSelectLogfile.TabIndex = 15;
            this.cboxSelectLogfile.SelectedIndexChanged += new System.EventHandler(this.cboxSelectLogfile_SelectedIndexChanged);
            // 
            // rbActivityLog
            // 
            this.rbActivityLog.Location = new System.Drawing.Point(290, 539);
            this.rbActivityLog.Name = "rbActivityLog";
            this.rbActivityLog.Size = new System.Drawing.Size(96, 20);
            this.rbActivityLog.TabIndex = 4;
            this.rbActivityLog.Text = "Activity Log";
            this.rbActivityLog.Visible = false;
            this.rbActivityLog.CheckedChanged += new System.EventHandler(this.rbActivityLog_CheckedChanged);
            // 
            // rbAirGapLog
            // 
            this.rbAirGapLog.Location = new System.Drawing.Point(259, 539);
            this.rbAirGapLog.Name = "rbAirGapLog";
            this.rbAirGapLog.Size = new System.Drawing.Size(91, 20);
            this.rbAirGapLog.TabIndex = 3;
            this.rbAirGapLog.Text = "Airgap Log";
            this.rbAirGapLog.Visible = false;
            this.rbAirGapLog.CheckedChanged += new System.EventHandler(this.rbAirGapLog_CheckedChanged);
            // 
            // ViewLogFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(798, 575);
            this.Controls.Add(this.cboxSelectLogfile);
            this.Controls.Add(this.rbTestReportAll);
            this.Controls.Add(this.rbTestReport);
            this.Controls.Add(this.pnlCopy);
            this.Controls.Add(this.pnlSource);
            this.Controls.Add(this.btnClearLog);
            this.Controls.Add(this.rbCellTemperatureLog);
            this.Controls.Add(this.rbTemperatureLog);
            this.Controls.Add(this.rbActivityLog);
            this.Controls.Add(this.rbAirGapLog);
            this.Controls.Add(this.lblLogfile);
            this.Controls.Add(this.tbLogfile);
            this.Controls.Add(this.btnClose);
            this.Name = "ViewLogFiles";
            this.Text = "View Log Files";
            this.Activated += new System.EventHandler(this.ViewLogFiles_Activated);
            this.pnlSource.ResumeLayout(false);
            this.pnlCopy.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
