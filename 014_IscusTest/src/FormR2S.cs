/*
 * Runs noise measurements: it sets a filter through the head form, waits for the stage to settle,
 * takes Res2Sum samples from Form1.NoiseRes2Sums and reduces them to block means and maxima in an
 * R2SClass grid. Every run measures VIS. UV and black follow unless the single-cycle box is
 * checked or no valid VIS samples remain, and each fills its own mean and max columns. The VIS
 * samples are kept in MeasuredRes2Sums and, together with the grid as XML, are written to the SD
 * card and hard disk roots when present. All work runs on the UI thread and pumps
 * Application.DoEvents, so the Start button text acts as the run state, and NR_OF_MEASUREMENTS and
 * dateTimeStart carry values between steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using MILEDEX.Commands;
using MILEDEX.WinCEControls;

namespace IscusTest
{
    public class FormR2S : System.Windows.Forms.Form
    {
        private const string IDENT_KEY = "HKEY_LOCAL_MACHINE\\Ident";

        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Grid source whose rows are reused across runs: ClearDataGrid blanks them, and
        /// ProcessMeasurements fills the leading rows with blocks and the last two rows with
        /// totals.
        /// </summary>
        private R2SClass dataTable;

        private Form1 theHeadForm;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Label lblProgress;

        /// <summary>
        /// VIS samples of the latest run; only this list goes into the raw text file, while UV and
        /// black results exist only in the grid.
        /// </summary>
        private List<Res2SumObject> MeasuredRes2Sums;
        

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Read from the registry once at construction, with an empty string when the value is
        /// absent; an autostart through ActivateForm(int) replaces them with Form1's values, and
        /// SaveRawData writes them into the file header.
        /// </summary>
        private string DeviceName = Microsoft.Win32.Registry.GetValue(IDENT_KEY, "Name", "").ToString();
        private string MainBoardName = Microsoft.Win32.Registry.GetValue(IDENT_KEY, "MainBoard", "").ToString();
        private string DetectorName = Microsoft.Win32.Registry.GetValue(IDENT_KEY, "Detector", "").ToString();
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private Label label1;
        private TextBox textBoxFilename;
        private Panel panel1;
        private RadioButton rb150;
        private RadioButton rb330;
        private RadioButton rb630;
        private Label label2;
        private RadioButton rbManual;
        private CheckBox cbBattery;
        private Panel pnlResults;
        private Label lblBadCountGraph;
        private Label lblLimitCountGraph;
        private Label lblGoodCountGraph;
        private Label label3;
        private ProgressBar progressBarSaving;
        private Label lblBadCount;
        private Label lblLimitCount;
        private Label lblGoodCount;
        private DateTime dateTimeStart;

        /// <summary>
        /// Requested sample count, chosen in StartMethod; ProcessMeasurements overwrites it with
        /// the count of valid samples, and that count is what the following UV and black requests
        /// ask for and what decides whether they run.
        /// </summary>
        private int NR_OF_MEASUREMENTS = 630;
        /// <summary>
        /// Samples per block; ProcessMeasurements derives it from the valid count before reducing
        /// and sets it back to 30 afterwards.
        /// </summary>
        private int NR_OF_R2S_PER_MEANMAX = 30;

        private static string StartNoiseMeasurement = "\\NAND Store\\MCU\\NoiseMeasurementStart.wav";
        private static string StopNoiseMeasurement = "\\NAND Store\\MCU\\NoiseMeasurementStop.wav";

        /// <summary>
        /// Repeating UI timer, enabled only after an autostarted run with a positive play interval;
        /// each tick replays the stop sound until Close disables it.
        /// </summary>
        private System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Binds the grid to a fresh R2SClass table and adds a style that gives the time column a
        /// width of 200; the default file name is the device name plus the current date and time
        /// with no dot, so ValidateFileName leaves it unchanged.
        /// </summary>
        public FormR2S(Form1 aForm)
        {
            this.InitializeComponent();

            this.theHeadForm = aForm;

            this.dataTable = new R2SClass("Mean and Max Res2Sum");
            this.dataGrid1.DataSource = this.dataTable;

            System.Windows.Forms.DataGridTableStyle firstTableStyle = new System.Windows.Forms.DataGridTableStyle();
            firstTableStyle.MappingName = "Res2SumData";
            System.Windows.Forms.DataGridTextBoxColumn timeTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();

            timeTextBoxColumn.MappingName = R2SClass.TableTime;
            timeTextBoxColumn.HeaderText = R2SClass.TableTime;
            timeTextBoxColumn.Width = 200;
            firstTableStyle.GridColumnStyles.Add(timeTextBoxColumn);
            this.dataGrid1.TableStyles.Add(firstTableStyle);

            this.textBoxFilename.Text = DeviceName + " " + DateTime.Now.ToString("yyyyMMdd HHmmss"); 

            this.aTimer.Enabled = false;
            this.aTimer.Tick += new EventHandler(aTimer_Tick);
        }

        private void aTimer_Tick(object sender, EventArgs e)
        {
            Sound.Play(StopNoiseMeasurement, true);
        }

        public delegate void UpdateCounterDelegate(uint value);

        public void UpdateCounter(uint value)
        {
            this.lblProgress.Text = string.Format("Index = {0}", value);
        }

        /// <summary>
        /// Stops the stop-sound timer and clears the head form's formR2S reference before closing,
        /// so the head form no longer reaches this instance.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            this.aTimer.Enabled = false;

            theHeadForm.formR2S = null;
            this.Close();
        }

        /// <summary>
        /// Blanks the six mean and max cells in every row but keeps the time column and the rows
        /// themselves, so a new run overwrites the same rows.
        /// </summary>
        private void ClearDataGrid()
        {
            for (int i = 0; i < this.dataTable.Rows.Count; i++)
            {
                this.dataTable.Rows[i][R2SClass.BlackMean] = "";
                this.dataTable.Rows[i][R2SClass.VISMean] = "";
                this.dataTable.Rows[i][R2SClass.UVMean] = "";
                this.dataTable.Rows[i][R2SClass.BlackMax] = "";
                this.dataTable.Rows[i][R2SClass.VISMax] = "";
                this.dataTable.Rows[i][R2SClass.UVMax] = "";
            }
            this.dataGrid1.Update();
        }

        public void ActivateForm()
        {
            this.Location = new Point(0, 0);
            this.Show();
        }

        /// <summary>
        /// A positive interval marks an autostarted run: it plays the start sound, takes the
        /// identity strings from Form1 in place of the registry values and starts measuring at
        /// once; zero or less only shows the form.
        /// </summary>
        public void ActivateForm(int anInterval)
        {
            this.ActivateForm();

            if (anInterval > 0)
            {
                Sound.Play(StartNoiseMeasurement, true);
                DeviceName = Form1.Device;
                MainBoardName = Form1.MainBoard;
                DetectorName = Form1.Detector;
                this.btnStart_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Counts the leading samples whose Res2Sum is NaN (the burn-in); for example NaN, NaN, 1.2
        /// gives 2, and an empty or all-NaN list gives its Count.
        /// </summary>
        private int GetOffset(List<Res2SumObject> res2Sums)
        {
            int offset = 0;

            while (offset < res2Sums.Count && double.IsNaN(res2Sums[offset].Res2Sum))
            {
                offset++;
            }
            return offset;
        }


        /// <summary>
        /// Splits the samples after the NaN offset into consecutive blocks of NR_OF_R2S_PER_MEANMAX
        /// and returns each block's mean, with each block's largest value in maxList. The block
        /// count is NR_OF_MEASUREMENTS divided by the block size, minus one, so trailing samples
        /// are left out: 630 valid samples in blocks of 32 give 630 / 32 - 1 = 18 blocks, covering
        /// offset to offset + 575.
        /// </summary>
        private List<double> GetMean(List<Res2SumObject> res2Sums, out List<double> maxList)
        {
            List<double> meanList = new List<double>();
            maxList = new List<double>();

            double max = 0;
            double mean = 0;

            int i = 0;
            int iOffset = this.GetOffset(res2Sums);

            for (; i < (NR_OF_MEASUREMENTS / NR_OF_R2S_PER_MEANMAX) - 1; i++)
            {
                mean = 0;
                // Starting at Double.MinValue lets any sample, even a negative one, become the
                // block maximum.
                max = Double.MinValue;

                for (int j = 0; j < NR_OF_R2S_PER_MEANMAX; j++)
                {
                    if (res2Sums[i * NR_OF_R2S_PER_MEANMAX + j + iOffset].Res2Sum > max)
                    {
                        max = res2Sums[i * NR_OF_R2S_PER_MEANMAX + j + iOffset].Res2Sum;
                    }

                    mean += res2Sums[i * NR_OF_R2S_PER_MEANMAX + j + iOffset].Res2Sum;
                }
                mean = mean / NR_OF_R2S_PER_MEANMAX;

                meanList.Add(mean);
                maxList.Add(max);
            }
            return meanList;
        }

        /// <summary>
        /// Spins until the given number of seconds has passed since the call, pumping messages on
        /// each pass so the form repaints and a Stop click can still reach StartMethod; it never
        /// sleeps, so the thread stays busy for the whole wait.
        /// </summary>
        private void Wait(int seconds)
        {
            DateTime waitTill = DateTime.Now;

            // Do the messaging loop for this thread while waiting for the device to settle
            while (DateTime.Now < waitTill.AddSeconds(seconds))
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The filter is set first and the 10-second wait follows, so the samples taken afterwards
        /// come from a settled stage and sensor.
        /// </summary>
        private void SetFilter(WavelengthNames aFilter)
        {
            theHeadForm.SetFilter(aFilter);
            this.lblProgress.Text = "Waiting";

            // Wait for the stage and sensor to settle down after setting the filter
            Wait(10);
        }

        /// <summary>
        /// Requests NR_OF_MEASUREMENTS samples from the detector signal sensor, writes block means
        /// and maxima into the given columns and block start times into the time column, and
        /// returns the full list including burn-in samples.
        /// </summary>
        private List<Res2SumObject> ProcessMeasurements(string columnNameMean, string columnNameMax)
        {
            // Taken before the samples are read; each filter overwrites it, and a run restores the
            // VIS start before saving raw data, whose times are relative to that moment.
            this.dateTimeStart = DateTime.Now;

            List<Res2SumObject> res2Sums = theHeadForm.NoiseRes2Sums(NR_OF_MEASUREMENTS, MeasurementSource.detector_signal_sensor);
            int iOffset = this.GetOffset(res2Sums);

            // From here NR_OF_MEASUREMENTS holds the valid count, which the next filter in the
            // same run requests and StartMethod tests; when every sample is NaN it becomes 0 and
            // the grid is left as it was.
            NR_OF_MEASUREMENTS = res2Sums.Count - iOffset;
            // Sizes blocks so the valid samples form roughly 20 blocks: 630 valid samples give 630
            // / 20 + 1 = 32 per block, and 150 give 8.
            NR_OF_R2S_PER_MEANMAX = NR_OF_MEASUREMENTS / 20 + 1;

            if (NR_OF_MEASUREMENTS > 0)
            {
                List<double> maxList = new List<double>();
                List<double> meanList = this.GetMean(res2Sums, out maxList);

                double meanOfMeansTotal = 0;
                double maxOfMeansTotal = Double.MinValue;
                double meanOfMeansAfterBurn = 0;
                double maxOfMeansAfterBurn = Double.MinValue;

                for (int i = 0; i < meanList.Count; i++)
                {
                    // Values are shown with four decimals; the row time is the start moment plus
                    // the ms offset of the sample at index i times the block size.
                    this.dataTable.Rows[i][columnNameMean] = meanList[i].ToString("F4");
                    this.dataTable.Rows[i][columnNameMax] = maxList[i].ToString("F4");
                    this.dataTable.Rows[i][R2SClass.TableTime] = this.dateTimeStart.AddMilliseconds(
                        res2Sums[i * NR_OF_R2S_PER_MEANMAX].ms);

                    // The overall maximum covers every block, block 0 included.
                    if (maxList[i] > maxOfMeansTotal)
                    {
                        maxOfMeansTotal = maxList[i];
                    }
                    if (i > 0)     // Discard burn-in result
                    {
                        if (maxList[i] > maxOfMeansAfterBurn)
                        {
                            maxOfMeansAfterBurn = maxList[i];
                        }
                        meanOfMeansAfterBurn += meanList[i];
                    }
                    meanOfMeansTotal += meanList[i];
                }
                meanOfMeansTotal = meanOfMeansTotal / meanList.Count;
                // With a single block, the after-burn mean stays 0 and the after-burn max stays
                // Double.MinValue, and both are still written below.
                if (meanList.Count > 1)
                {
                    meanOfMeansAfterBurn = meanOfMeansAfterBurn / (meanList.Count - 1);
                }

                // These two rows are fixed by position: the second-to-last row holds the totals
                // over all blocks and the last row the totals without the first block, so block
                // rows must end before them.
                this.dataTable.Rows[this.dataTable.Rows.Count - 2][columnNameMean] =
                    meanOfMeansTotal.ToString("F4");
                this.dataTable.Rows[this.dataTable.Rows.Count - 2][columnNameMax] =
                    maxOfMeansTotal.ToString("F4");

                this.dataTable.Rows[this.dataTable.Rows.Count - 1][columnNameMean] =
                    meanOfMeansAfterBurn.ToString("F4");
                this.dataTable.Rows[this.dataTable.Rows.Count - 1][columnNameMax] =
                    maxOfMeansAfterBurn.ToString("F4");

                this.dataGrid1.Update();
            } 
            
            // Restores the default block size so nothing outside this method sees the derived
            // value.
            NR_OF_R2S_PER_MEANMAX = 30;
            return res2Sums;
        }

        private List<Res2SumObject> MeasureBlack()
        {
            // Each Measure method flips IsLogging once before setting its filter; a full run flips
            // it three times here and StartMethod adds a fourth flip after the last filter, while
            // a VIS-only run flips it twice in total.
            theHeadForm.IsLogging = !theHeadForm.IsLogging;
            this.SetFilter(WavelengthNames.WavelengthBlack);
            this.lblProgress.Text = "Measuring black";
            return this.ProcessMeasurements(R2SClass.BlackMean, R2SClass.BlackMax);
        }

        private List<Res2SumObject> MeasureVIS()
        {
            theHeadForm.IsLogging = !theHeadForm.IsLogging;
            this.SetFilter(WavelengthNames.WavelengthVIS);
            this.lblProgress.Text = "Measuring VIS";
            return this.ProcessMeasurements(R2SClass.VISMean, R2SClass.VISMax);
        }

        private List<Res2SumObject> MeasureUV()
        {
            theHeadForm.IsLogging = !theHeadForm.IsLogging;
            this.SetFilter(WavelengthNames.WavelengthUV);
            this.lblProgress.Text = "Measuring UV";
            return this.ProcessMeasurements(R2SClass.UVMean, R2SClass.UVMax);
        }


        private void SetLabel(Label theLabel, Label theGraphLabel,  int theCount, int totalCount)
        {
            double theValue = (theCount * 100.0) / totalCount;
            theGraphLabel.Width = (int) (theValue * 2);
            theLabel.Text = string.Format("{0} ({1:F1} %)", theCount, theValue);
        }

        public delegate void SetPrognosisFieldsDelegate(int GoodCount, int LimitCount, int BadCount);

        public void SetPrognosisFields(int GoodCount, int LimitCount, int BadCount)
        {
            int total = GoodCount + LimitCount + BadCount;

            SetLabel(this.lblGoodCount, this.lblGoodCountGraph, GoodCount, total);
            SetLabel(this.lblLimitCount, this.lblLimitCountGraph, LimitCount, total);
            SetLabel(this.lblBadCount, this.lblBadCountGraph, BadCount, total); 
        }

        private delegate void StartMethodDelegate(object sender, EventArgs e);

        /// <summary>
        /// The Start button text holds the state: Start begins a run and shows Stop while
        /// measuring, Wait while saving, then Start again. Because Wait pumps messages, a Stop
        /// click during a run enters the second branch while the first is still in progress.
        /// </summary>
        private void StartMethod(object sender, EventArgs e)
        {
            if (this.btnStart.Text == "Start")
            {
                this.btnStart.Text = "Stop";
                Application.DoEvents();

                this.ClearDataGrid();

                // In autostart the sample count comes from Form1.interval and the radio buttons
                // are ignored; Manual requests 0 samples.
                if (Form1.autoStart)
                {
                    NR_OF_MEASUREMENTS = Form1.interval;
                }
                else
                {
                    if (this.rb630.Checked)
                    {
                        NR_OF_MEASUREMENTS = 630;
                    }
                    else if (this.rb330.Checked)
                    {
                        NR_OF_MEASUREMENTS = 330;
                    }
                    else if (this.rb150.Checked)
                    {
                        NR_OF_MEASUREMENTS = 150;
                    }
                    else if (this.rbManual.Checked)
                    {
                        NR_OF_MEASUREMENTS = 0;
                    }
                }
                
                // VIS always runs first, and its samples are the ones saved as raw data.
                MeasuredRes2Sums = MeasureVIS();
                DateTime visStart = this.dateTimeStart;

                if (Form1.autoStart)
                {
                    // In autostart the stop sound plays right after the VIS pass, before any UV or
                    // black pass.
                    Sound.Play(StopNoiseMeasurement, true);
                }

                // UV and black run only when the VIS pass left a positive valid count and the
                // single-cycle box is clear; Manual forces that box on, so Manual runs are VIS
                // only.
                if (NR_OF_MEASUREMENTS > 0 && !cbBattery.Checked)
                {
                    MeasureUV();
                    MeasureBlack();
                    this.dateTimeStart = visStart;
                }

                this.btnStart.Text = "Wait";
                Application.DoEvents();

                // This flip brings the number of flips in the run to an even count, four or two.
                theHeadForm.IsLogging = !theHeadForm.IsLogging;

                // The run saves itself through the Save handler, using whatever file name is in
                // the text box at this moment.
                this.btnSave_Click(sender, e);
                this.btnStart.Text = "Start";

                this.lblProgress.Text = "Ready with measurement";

                // The stop sound repeats every playInterval seconds; the value is multiplied by
                // 1000 for the timer's milliseconds, so 30 becomes 30000.
                if (Form1.autoStart && Form1.playInterval > 0)
                {
                    this.aTimer.Interval = Form1.playInterval * 1000;
                    this.aTimer.Enabled = true;
                }
            } 
            else if (this.btnStart.Text.Equals("Stop"))
            {
                // This branch changes no other state, so the steps of a run already in progress
                // continue after it returns.
                this.btnStart.Text = "Wait";
                Application.DoEvents();

                // Toggle the logging of data, effectively stopping it
                theHeadForm.IsLogging = !theHeadForm.IsLogging;
                this.lblProgress.Text = "Ready with measurement";

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Sets a title showing Form1.interval in autostart, pumps pending messages and then runs
        /// StartMethod; ActivateForm(int) also calls this handler directly.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            if (Form1.autoStart)
            {
                this.Text = string.Format("Noise measurements - Autostarted ({0})", Form1.interval);
            }

            Application.DoEvents();
            this.StartMethod(sender, e);
        }

        private void btnPopulateGrid_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Writes a header with the three identity strings, a blank line and a column row, then one
        /// tab-separated line per sample, timed as dateTimeStart plus the sample's ms offset. The
        /// progress bar moves one step per 100 samples: 630 samples give a maximum of 6, steps at
        /// indices 0 to 500, and the step at 600 is capped.
        /// </summary>
        private void SaveRawData(string fileName, List<Res2SumObject> Res2Sums, string deviceName)
        {
            this.progressBarSaving.Maximum = Res2Sums.Count / 100;
            this.progressBarSaving.Value = 0;

            try
            {
                this.progressBarSaving.Visible = true;

                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.WriteLine("Device=" + DeviceName);
                    sw.WriteLine("MainBoard=" + MainBoardName);
                    sw.WriteLine("Detector=" + DetectorName);
                    sw.WriteLine();
                    sw.WriteLine("Time\tVolt\tCounts\tNoise");
                    for (int i = 0; i < Res2Sums.Count; i++)
                    {
                        if ((i % 100 == 0) && this.progressBarSaving.Value < this.progressBarSaving.Maximum)
                        {
                            this.progressBarSaving.Value += 1;
                        }

                        if (Double.IsNaN(Res2Sums[i].Res2Sum)) // The burn-in has no value for the res2sum data
                        {
                            // Burn-in lines have three columns and no Noise value, so anything
                            // reading the file must accept short lines.
                            sw.WriteLine(string.Format("{0}\t{1:F4}\t{2}", 
                                this.dateTimeStart.AddMilliseconds(Res2Sums[i].ms).ToString("yyyyMMdd HHmmss"), 
                                Res2Sums[i].Result, Res2Sums[i].Value));
                        }
                        else
                        {
                            sw.WriteLine(string.Format("{0}\t{1:F4}\t{2}\t{3:F4}",
                                this.dateTimeStart.AddMilliseconds(Res2Sums[i].ms).ToString("yyyyMMdd HHmmss"), 
                                Res2Sums[i].Result, Res2Sums[i].Value, Res2Sums[i].Res2Sum));
                        }
                    }
                    this.progressBarSaving.Value = this.progressBarSaving.Maximum;
                }
            }
            catch (Exception exception)
            {
                // The error is shown and not rethrown, so the save handler goes on and still hides
                // the progress bar.
                MessageBox.Show(string.Format("An unexpected error occured: {0}", exception.Message), 
                    string.Format("Error saving raw data to {0}", DeviceName));
            }
        }

        /// <summary>
        /// Saves to the SD card root and to the hard disk root independently: each root that exists
        /// gets the grid as XML and the VIS samples as text under the same base name, and a failure
        /// on one does not stop the other.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string fileName;

            if (Directory.Exists("\\SDMEM\\"))
            {
                try
                {
                    fileName = "\\SDMEM\\" + textBoxFilename.Text;
                    this.dataTable.WriteXml(fileName + ".xml");

                    this.SaveRawData(fileName + ".txt", this.MeasuredRes2Sums, "SD card");
                }
                catch (Exception exception)
                {
                    MessageBox.Show(string.Format("An unexpected error occured: {0}", exception.Message),
                        "Error saving summary data to SD card");
                }     
            }

            if (Directory.Exists("\\Hard Disk\\"))
            {
                try
                {
                    fileName = "\\Hard Disk\\" + this.textBoxFilename.Text;
                    this.dataTable.WriteXml(fileName + ".xml");
                    this.SaveRawData(fileName + ".txt", this.MeasuredRes2Sums, "USB memory");
                }
                catch (Exception exception)
                {
                    MessageBox.Show(string.Format("An unexpected error occured: {0}", exception.Message),
                        "Error saving summary data to USB memory");
                }     
            }

            // Hidden only after both targets are done, since SaveRawData leaves it visible.
            this.progressBarSaving.Visible = false;
        }

        private void textBoxFilename_GotFocus(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = true;
        }

        private void textBoxFilename_LostFocus(object sender, EventArgs e)
        {
            // Hide the Soft Input Panel
            this.inputPanel1.Enabled = false;

            this.ValidateFileName();
        }

        /// <summary>
        /// Removes any directory part and the last extension from the typed name, so a\run.txt
        /// becomes run and a name containing a dot loses everything after its last dot;
        /// btnSave_Click later joins the result to a storage root and adds .xml or .txt.
        /// </summary>
        private void ValidateFileName()
        {
            string fileName = Path.GetFileNameWithoutExtension(this.textBoxFilename.Text);
            this.textBoxFilename.Text = fileName;
        }

        private void textBoxFilename_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the same cleanup as losing focus.
            if (e.KeyChar == '\r')
            {
                this.ValidateFileName();
            }
        }

        /// <summary>
        /// Only the duration text changes: checked shows the shorter VIS-only times, and cleared
        /// shows the times for all three filters, while the cycle counts stay the same.
        /// </summary>
        private void cbBattery_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.cbBattery.Checked)
            {
                this.rb150.Text = "120 cycles (3 minutes)";
                this.rb330.Text = "300 cycles (6 minutes)";
                this.rb630.Text = "600 cycles (11 minutes)";
            }
            else
            {
                this.rb150.Text = "120 cycles (8 minutes)";
                this.rb330.Text = "300 cycles (17 minutes)";
                this.rb630.Text = "600 cycles (32 minutes)";
            }
        }

        /// <summary>
        /// Selecting Manual checks the single-cycle box and locks it, so Manual runs stay VIS only;
        /// leaving Manual unlocks the box but keeps its last state.
        /// </summary>
        private void rbManual_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbManual.Checked)
            {
                this.cbBattery.Checked = true;
            }

            this.cbBattery.Enabled = !this.rbManual.Checked;
        }

        private void lblLimitCountGraph_ParentChanged(object sender, EventArgs e)
        {

        }

        private void lblBadCountGraph_ParentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        ///  Clean up any remaining resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFilename = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rb150 = new System.Windows.Forms.RadioButton();
            this.rb330 = new System.Windows.Forms.RadioButton();
            this.rb630 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.rbManual = new System.Windows.Forms.RadioButton();
            this.cbBattery = new System.Windows.Forms.CheckBox();
            this.pnlResults = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.lblGoodCountGraph = new System.Windows.Forms.Label();
            this.lblLimitCountGraph = new System.Windows.Forms.Label();
            this.lblBadCountGraph = new System.Windows.Forms.Label();
            this.progressBarSaving = new System.Windows.Forms.ProgressBar();
            this.lblGoodCount = new System.Windows.Forms.Label();
            this.lblLimitCount = new System.Windows.Forms.Label();
            this.lblBadCount = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.Location = new System.Drawing.Point(3, 27);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(539, 454);
            this.dataGrid1.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(550, 502);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(79, 34);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(716, 502);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(79, 34);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "Close";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(716, 3);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(79, 34);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(3, 0);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(707, 24);
            this.lblProgress.Text = "Press start to begin noise measurement";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 487);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 22);
            this.label1.Text = "File Name";
            // 
            // textBoxFilename
            // 
            this.textBoxFilename.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.textBoxFilename.Location = new System.Drawing.Point(5, 504);
            this.textBoxFilename.Name = "textBoxFilename";
            this.textBoxFilename.Size = new System.Drawing.Size(539, 32);
            this.textBoxFilename.TabIndex = 6;
            this.textBoxFilename.Text = "RedAdapter 20100729 080600";
            this.textBoxFilename.GotFocus += new System.EventHandler(this.textBoxFilename_GotFocus);
            this.textBoxFilename.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFilename_KeyPress);
            this.textBoxFilename.LostFocus += new System.EventHandler(this.textBoxFilename_LostFocus);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel1.Controls.Add(this.rbManual);
            this.panel1.Controls.Add(this.rb150);
            this.panel1.Controls.Add(this.rb330);
            this.panel1.Controls.Add(this.rb630);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(560, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(224, 156);
            // 
            // rb150
            // 
            this.rb150.Location = new System.Drawing.Point(27, 113);
            this.rb150.Name = "rb150";
            this.rb150.Size = new System.Drawing.Size(175, 20);
            this.rb150.TabIndex = 3;
            this.rb150.TabStop = false;
            this.rb150.Text = "120 cycles (3 minutes)";
            // 
            // rb330
            // 
            this.rb330.Location = new System.Drawing.Point(27, 87);
            this.rb330.Name = "rb330";
            this.rb330.Size = new System.Drawing.Size(175, 20);
            this.rb330.TabIndex = 2;
            this.rb330.TabStop = false;
            this.rb330.Text = "300 cycles (6 minutes)";
            // 
            // rb630
            // 
            this.rb630.Location = new System.Drawing.Point(27, 61);
            this.rb630.Name = "rb630";
            this.rb630.Size = new System.Drawing.Size(175, 20);
            this.rb630.TabIndex = 1;
            this.rb630.TabStop = false;
            this.rb630.Text = "600 cycles (11 minutes)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(27, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(169, 20);
            this.label2.Text = "Measurement Length";
            // 
            // rbManual
            // 
            this.rbManual.Checked = true;
            this.rbManual.Location = new System.Drawing.Point(27, 35);
            this.rbManual.Name = "rbManual";
            this.rbManual.Size = new System.Drawing.Size(175, 20);
            this.rbManual.TabIndex = 5;
            this.rbManual.Text = "Manual";
            this.rbManual.CheckedChanged += new System.EventHandler(this.rbManual_CheckedChanged);
            // 
            // cbBattery
            // 
            this.cbBattery.Checked = true;
            this.cbBattery.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBattery.Location = new System.Drawing.Point(588, 436);
            this.cbBattery.Name = "cbBattery";
            this.cbBattery.Size = new System.Drawing.Size(182, 20);
            this.cbBattery.TabIndex = 9;
            this.cbBattery.Text = "Single cycle (VIS only)";
            this.cbBattery.CheckStateChanged += new System.EventHandler(this.cbBattery_CheckStateChanged);
            // 
            // pnlResults
            // 
            this.pnlResults.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pnlResults.Controls.Add(this.lblBadCount);
            this.pnlResults.Controls.Add(this.lblLimitCount);
            this.pnlResults.Controls.Add(this.lblGoodCount);
            this.pnlResults.Controls.Add(this.lblBadCountGraph);
            this.pnlResults.Controls.Add(this.lblLimitCountGraph);
            this.pnlResults.Controls.Add(this.lblGoodCountGraph);
            this.pnlResults.Controls.Add(this.label3);
            this.pnlResults.Location = new System.Drawing.Point(560, 228);
            this.pnlResults.Name = "pnlResults";
            this.pnlResults.Size = new System.Drawing.Size(223, 189);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(27, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Prognosis";
            // 
            // lblGoodCountGraph
            // 
            this.lblGoodCountGraph.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblGoodCountGraph.Location = new System.Drawing.Point(10, 47);
            this.lblGoodCountGraph.Name = "lblGoodCountGraph";
            this.lblGoodCountGraph.Size = new System.Drawing.Size(200, 20);
            // 
            // lblLimitCountGraph
            // 
            this.lblLimitCountGraph.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblLimitCountGraph.Location = new System.Drawing.Point(10, 90);
            this.lblLimitCountGraph.Name = "lblLimitCountGraph";
            this.lblLimitCountGraph.Size = new System.Drawing.Size(200, 20);
            this.lblLimitCountGraph.ParentChanged += new System.EventHandler(this.lblLimitCountGraph_ParentChanged);
            // 
            // lblBadCountGraph
            // 
            this.lblBadCountGraph.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lblBadCountGraph.Location = new System.Drawing.Point(10, 134);
            this.lblBadCountGraph.Name = "lblBadCountGraph";
            this.lblBadCountGraph.Size = new System.Drawing.Size(200, 20);
            this.lblBadCountGraph.ParentChanged += new System.EventHandler(this.lblBadCountGraph_ParentChanged);
            // 
            // progressBarSaving
            // 
            this.progressBarSaving.Location = new System.Drawing.Point(75, 487);
            this.progressBarSaving.Name = "progressBarSaving";
            this.progressBarSaving.Size = new System.Drawing.Size(554, 11);
            this.progressBarSaving.Visible = false;
            // 
            // lblGoodCount
            // 
            this.lblGoodCount.Location = new System.Drawing.Point(10, 27);
            this.lblGoodCount.Name = "lblGoodCount";
            this.lblGoodCount.Size = new System.Drawing.Size(200, 20);
            this.lblGoodCount.Text = "0";
            // 
            // lblLimitCount
            // 
            this.lblLimitCount.Location = new System.Drawing.Point(10, 70);
            this.lblLimitCount.Name = "lblLimitCount";
            this.lblLimitCount.Size = new System.Drawing.Size(200, 20);
            this.lblLimitCount.Text = "0";
            // 
            // lblBadCount
            // 
            this.lblBadCount.Location = new System.Drawing.Point(10, 114);
            this.lblBadCount.Name = "lblBadCount";
            this.lblBadCount.Size = new System.Drawing.Size(200, 20);
            this.lblBadCount.Text = "0";
            // 
            // FormR2S
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(798, 575);
            this.Controls.Add(this.progressBarSaving);
            this.Controls.Add(this.pnlResults);
            this.Controls.Add(this.cbBattery);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxFilename);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.dataGrid1);
            this.Name = "FormR2S";
            this.Text = "Noise Measurements";
            this.panel1.ResumeLayout(false);
            this.pnlResults.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
