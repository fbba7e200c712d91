/*
 * Implements a borderless service form with three control groups: filling data into the database
 * with a progress bar, scanning the A/D converter, and development macros with remote-client
 * setup, which start hidden. Button handlers forward requests to the view controller and keep
 * their own on/off state in the button text, "Start" or "Stop", or in which button is enabled. The
 * constructor hands the form to the model. DisplayRunInfo turns removable-media progress into a
 * percentage on the fill bar and ends the fill run at 100.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;

namespace MILEDEX.ServiceGUI_Iscus
{
    public class FormDevelopment : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.ProgressBar progressFillDataInDB;
        private MILEDEX.WinCEControls.SIPTextBox txtNoOfPatientsToAdd;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label31;
        private MILEDEX.WinCEControls.ColoredButton btnFillDataInDB;
        private MILEDEX.WinCEControls.ColoredButton btnSetRemoteDataClient;
        private MILEDEX.WinCEControls.ColoredButton btnParameters;
        private System.Windows.Forms.Label label27;
        private MILEDEX.WinCEControls.SIPTextBox txtRemoteDataClient;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private MILEDEX.WinCEControls.SIPNumericBox txtNoOfTestWorkpackages;
        private MILEDEX.WinCEControls.ColoredButton btnStartDevelopmentMacros;
        private MILEDEX.WinCEControls.SIPTextBox txtDevelopmentTestArguments;
        private MILEDEX.WinCEControls.ColoredButton btnStopDevelopmentMacros;
        private System.Windows.Forms.ComboBox cbxGUI;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private MILEDEX.WinCEControls.ColoredButton btnScanAD;
        private System.Windows.Forms.Label label53;
        private MILEDEX.WinCEControls.SIPNumUpDown sipNumUpDownScanAdSampleInterval;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Label label8;
        private MILEDEX.ViewLibrary.Interfaces.IViewController theIViewController;
        Model_ServiceGUI theModel;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="aIViewController"></param>
        /// <param name="aModel"></param>
        public FormDevelopment(MILEDEX.ViewLibrary.Interfaces.IViewController aIViewController, Model_ServiceGUI aModel)
        {
            InitializeComponent();
            theIViewController = aIViewController;
            theModel = aModel;
            // This runs after InitializeComponent, so every control already exists when the model
            // receives the form.
            theModel.FormCreated(this);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel12 = new System.Windows.Forms.Panel();
            this.progressFillDataInDB = new System.Windows.Forms.ProgressBar();
            this.txtNoOfPatientsToAdd = new MILEDEX.WinCEControls.SIPTextBox();
            this.btnSetRemoteDataClient = new MILEDEX.WinCEControls.ColoredButton();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.label35 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.btnFillDataInDB = new MILEDEX.WinCEControls.ColoredButton();
            this.btnParameters = new MILEDEX.WinCEControls.ColoredButton();
            this.label27 = new System.Windows.Forms.Label();
            this.txtRemoteDataClient = new MILEDEX.WinCEControls.SIPTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.txtNoOfTestWorkpackages = new MILEDEX.WinCEControls.SIPNumericBox();
            this.btnStartDevelopmentMacros = new MILEDEX.WinCEControls.ColoredButton();
            this.txtDevelopmentTestArguments = new MILEDEX.WinCEControls.SIPTextBox();
            this.btnStopDevelopmentMacros = new MILEDEX.WinCEControls.ColoredButton();
            this.cbxGUI = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label53 = new System.Windows.Forms.Label();
            this.sipNumUpDownScanAdSampleInterval = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.btnScanAD = new MILEDEX.WinCEControls.ColoredButton();
            this.label1 = new System.Windows.Forms.Label();
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel12.Controls.Add(this.progressFillDataInDB);
            this.panel12.Controls.Add(this.txtNoOfPatientsToAdd);
            this.panel12.Controls.Add(this.label35);
            this.panel12.Controls.Add(this.label31);
            this.panel12.Controls.Add(this.btnFillDataInDB);
            this.panel12.Location = new System.Drawing.Point(576, 8);
            this.panel12.Size = new System.Drawing.Size(192, 232);
            // 
            // progressFillDataInDB
            // 
            this.progressFillDataInDB.Location = new System.Drawing.Point(16, 88);
            this.progressFillDataInDB.Size = new System.Drawing.Size(164, 8);
            // 
            // txtNoOfPatientsToAdd
            // 
            this.txtNoOfPatientsToAdd.AcceptsTab = true;
            this.txtNoOfPatientsToAdd.DiacriticCharacters = false;
            this.txtNoOfPatientsToAdd.FolderProof = false;
            this.txtNoOfPatientsToAdd.GreekCharacters = false;
            this.txtNoOfPatientsToAdd.LastControl = null;
            this.txtNoOfPatientsToAdd.Location = new System.Drawing.Point(16, 160);
            this.txtNoOfPatientsToAdd.NextControl = this.btnSetRemoteDataClient;
            this.txtNoOfPatientsToAdd.Size = new System.Drawing.Size(64, 20);
            this.txtNoOfPatientsToAdd.Text = "6";
            this.txtNoOfPatientsToAdd.theInputPanel = null;
            // 
            // btnSetRemoteDataClient
            // 
            this.btnSetRemoteDataClient.Blink = 0;
            this.btnSetRemoteDataClient.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnSetRemoteDataClient.LastControl = null;
            this.btnSetRemoteDataClient.Location = new System.Drawing.Point(208, 272);
            this.btnSetRemoteDataClient.NextControl = null;
            this.btnSetRemoteDataClient.NormalImage = null;
            this.btnSetRemoteDataClient.PressedImage = null;
            this.btnSetRemoteDataClient.RepeatKey = false;
            this.btnSetRemoteDataClient.Size = new System.Drawing.Size(80, 32);
            this.btnSetRemoteDataClient.Text = "Set";
            this.btnSetRemoteDataClient.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnSetRemoteDataClient.Visible = false;
            this.btnSetRemoteDataClient.Click += new System.EventHandler(this.btnSetRemoteDataClient_Click);
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(16, 104);
            this.label35.Size = new System.Drawing.Size(168, 48);
            this.label35.Text = "No of one-week patients to add";
            this.label35.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(8, 8);
            this.label31.Size = new System.Drawing.Size(176, 20);
            this.label31.Text = "Fill data in database";
            // 
            // btnFillDataInDB
            // 
            this.btnFillDataInDB.Blink = 0;
            this.btnFillDataInDB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnFillDataInDB.LastControl = null;
            this.btnFillDataInDB.Location = new System.Drawing.Point(16, 32);
            this.btnFillDataInDB.NextControl = null;
            this.btnFillDataInDB.NormalImage = null;
            this.btnFillDataInDB.PressedImage = null;
            this.btnFillDataInDB.RepeatKey = false;
            this.btnFillDataInDB.Size = new System.Drawing.Size(120, 48);
            this.btnFillDataInDB.Text = "Start";
            this.btnFillDataInDB.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnFillDataInDB.Click += new System.EventHandler(this.btnFillDataInDB_Click);
            // 
            // btnParameters
            // 
            this.btnParameters.Blink = 0;
            this.btnParameters.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnParameters.LastControl = null;
            this.btnParameters.Location = new System.Drawing.Point(296, 192);
            this.btnParameters.NextControl = null;
            this.btnParameters.NormalImage = null;
            this.btnParameters.PressedImage = null;
            this.btnParameters.RepeatKey = false;
            this.btnParameters.Size = new System.Drawing.Size(136, 48);
            this.btnParameters.Text = "Parameters";
            this.btnParameters.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnParameters.Visible = false;
            this.btnParameters.Click += new System.EventHandler(this.btnParameters_Click);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 248);
            this.label27.Size = new System.Drawing.Size(176, 20);
            this.label27.Text = "Remote Data Client";
            this.label27.Visible = false;
            // 
            // txtRemoteDataClient
            // 
            this.txtRemoteDataClient.AcceptsTab = true;
            this.txtRemoteDataClient.DiacriticCharacters = false;
            this.txtRemoteDataClient.FolderProof = false;
            this.txtRemoteDataClient.GreekCharacters = false;
            this.txtRemoteDataClient.LastControl = null;
            this.txtRemoteDataClient.Location = new System.Drawing.Point(8, 272);
            this.txtRemoteDataClient.NextControl = this.btnSetRemoteDataClient;
            this.txtRemoteDataClient.Size = new System.Drawing.Size(192, 20);
            this.txtRemoteDataClient.Text = "IscusWorkstatn";
            this.txtRemoteDataClient.theInputPanel = null;
            this.txtRemoteDataClient.Visible = false;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(165, 327);
            this.label22.Text = "Arguments";
            this.label22.Visible = false;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(5, 319);
            this.label21.Size = new System.Drawing.Size(128, 40);
            this.label21.Text = "No of test work packages";
            this.label21.Visible = false;
            // 
            // txtNoOfTestWorkpackages
            // 
            this.txtNoOfTestWorkpackages.AcceptsTab = true;
            this.txtNoOfTestWorkpackages.DiacriticCharacters = false;
            this.txtNoOfTestWorkpackages.FolderProof = false;
            this.txtNoOfTestWorkpackages.GreekCharacters = false;
            this.txtNoOfTestWorkpackages.IntegerOnly = true;
            this.txtNoOfTestWorkpackages.LastControl = null;
            this.txtNoOfTestWorkpackages.Location = new System.Drawing.Point(5, 367);
            this.txtNoOfTestWorkpackages.Maximum = double.MaxValue;
            this.txtNoOfTestWorkpackages.Minimum = double.MinValue;
            this.txtNoOfTestWorkpackages.NextControl = this.btnStartDevelopmentMacros;
            this.txtNoOfTestWorkpackages.RollOver = false;
            this.txtNoOfTestWorkpackages.Text = "10";
            this.txtNoOfTestWorkpackages.theInputPanel = null;
            this.txtNoOfTestWorkpackages.Value = 10D;
            this.txtNoOfTestWorkpackages.Visible = false;
            // 
            // btnStartDevelopmentMacros
            // 
            this.btnStartDevelopmentMacros.Blink = 0;
            this.btnStartDevelopmentMacros.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnStartDevelopmentMacros.LastControl = null;
            this.btnStartDevelopmentMacros.Location = new System.Drawing.Point(5, 399);
            this.btnStartDevelopmentMacros.NextControl = null;
            this.btnStartDevelopmentMacros.NormalImage = null;
            this.btnStartDevelopmentMacros.PressedImage = null;
            this.btnStartDevelopmentMacros.RepeatKey = false;
            this.btnStartDevelopmentMacros.Size = new System.Drawing.Size(240, 40);
            this.btnStartDevelopmentMacros.Text = "Start Development Macros";
            this.btnStartDevelopmentMacros.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnStartDevelopmentMacros.Visible = false;
            this.btnStartDevelopmentMacros.Click += new System.EventHandler(this.btnStartDevelopmentMacros_Click);
            // 
            // txtDevelopmentTestArguments
            // 
            this.txtDevelopmentTestArguments.AcceptsReturn = true;
            this.txtDevelopmentTestArguments.AcceptsTab = true;
            this.txtDevelopmentTestArguments.DiacriticCharacters = false;
            this.txtDevelopmentTestArguments.FolderProof = false;
            this.txtDevelopmentTestArguments.GreekCharacters = false;
            this.txtDevelopmentTestArguments.LastControl = null;
            this.txtDevelopmentTestArguments.Location = new System.Drawing.Point(277, 327);
            this.txtDevelopmentTestArguments.Multiline = true;
            this.txtDevelopmentTestArguments.NextControl = null;
            this.txtDevelopmentTestArguments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDevelopmentTestArguments.Size = new System.Drawing.Size(320, 152);
            this.txtDevelopmentTestArguments.Text = "argument 1Hej";
            this.txtDevelopmentTestArguments.theInputPanel = null;
            this.txtDevelopmentTestArguments.Visible = false;
            this.txtDevelopmentTestArguments.WordWrap = false;
            // 
            // btnStopDevelopmentMacros
            // 
            this.btnStopDevelopmentMacros.Blink = 0;
            this.btnStopDevelopmentMacros.Enabled = false;
            this.btnStopDevelopmentMacros.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnStopDevelopmentMacros.LastControl = null;
            this.btnStopDevelopmentMacros.Location = new System.Drawing.Point(5, 447);
            this.btnStopDevelopmentMacros.NextControl = null;
            this.btnStopDevelopmentMacros.NormalImage = null;
            this.btnStopDevelopmentMacros.PressedImage = null;
            this.btnStopDevelopmentMacros.RepeatKey = false;
            this.btnStopDevelopmentMacros.Size = new System.Drawing.Size(240, 32);
            this.btnStopDevelopmentMacros.Text = "Stop Development Macros";
            this.btnStopDevelopmentMacros.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnStopDevelopmentMacros.Visible = false;
            this.btnStopDevelopmentMacros.Click += new System.EventHandler(this.btnStopDevelopmentMacros_Click);
            // 
            // cbxGUI
            // 
            this.cbxGUI.Location = new System.Drawing.Point(8, 208);
            this.cbxGUI.Size = new System.Drawing.Size(280, 21);
            this.cbxGUI.Visible = false;
            this.cbxGUI.SelectedIndexChanged += new System.EventHandler(this.cbxGUI_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 192);
            this.label8.Text = "Start GUI";
            this.label8.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Snow;
            this.panel1.Controls.Add(this.label53);
            this.panel1.Controls.Add(this.sipNumUpDownScanAdSampleInterval);
            this.panel1.Controls.Add(this.btnScanAD);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(16, 16);
            this.panel1.Size = new System.Drawing.Size(376, 96);
            // 
            // label53
            // 
            this.label53.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label53.Location = new System.Drawing.Point(176, 8);
            this.label53.Size = new System.Drawing.Size(224, 16);
            this.label53.Text = "Sleep time between samples (ms)";
            // 
            // sipNumUpDownScanAdSampleInterval
            // 
            this.sipNumUpDownScanAdSampleInterval.Location = new System.Drawing.Point(176, 24);
            this.sipNumUpDownScanAdSampleInterval.Maximum = 60000;
            this.sipNumUpDownScanAdSampleInterval.MaxLength = 32767;
            this.sipNumUpDownScanAdSampleInterval.Minimum = 1;
            this.sipNumUpDownScanAdSampleInterval.NextControl = null;
            this.sipNumUpDownScanAdSampleInterval.ReadOnly = false;
            this.sipNumUpDownScanAdSampleInterval.RollOver = false;
            this.sipNumUpDownScanAdSampleInterval.Size = new System.Drawing.Size(176, 64);
            this.sipNumUpDownScanAdSampleInterval.Text = "sipNumUpDown1";
            this.sipNumUpDownScanAdSampleInterval.theInputPanel = null;
            this.sipNumUpDownScanAdSampleInterval.Value = 1000D;
            // 
            // btnScanAD
            // 
            this.btnScanAD.Blink = 0;
            this.btnScanAD.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.btnScanAD.LastControl = null;
            this.btnScanAD.Location = new System.Drawing.Point(24, 32);
            this.btnScanAD.NextControl = null;
            this.btnScanAD.NormalImage = null;
            this.btnScanAD.PressedImage = null;
            this.btnScanAD.RepeatKey = false;
            this.btnScanAD.Size = new System.Drawing.Size(136, 48);
            this.btnScanAD.Text = "Start";
            this.btnScanAD.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnScanAD.Click += new System.EventHandler(this.btnScanAD_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(24, 8);
            this.label1.Text = "Scan A/D";
            // 
            // FormDevelopment
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(786, 503);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel12);
            this.Controls.Add(this.btnSetRemoteDataClient);
            this.Controls.Add(this.btnParameters);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.txtRemoteDataClient);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.txtNoOfTestWorkpackages);
            this.Controls.Add(this.btnStartDevelopmentMacros);
            this.Controls.Add(this.txtDevelopmentTestArguments);
            this.Controls.Add(this.btnStopDevelopmentMacros);
            this.Controls.Add(this.cbxGUI);
            this.Controls.Add(this.label8);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "FormDevelopment";
            this.Load += new System.EventHandler(this.FormDevelopment_Load);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="theRunInfo"></param>
        internal void DisplayRunInfo(RunInfo theRunInfo)
        {
            // Only removable-media progress is shown; any other RunInfo is ignored.
            if (theRunInfo is RemovableMediaProgressRI)
            {
                // This uses integer arithmetic, so the result is truncated: Position 37 and
                // EstimatedTotal 200 give 3700 / 200 = 18. An EstimatedTotal of zero throws
                // DivideByZeroException, which this method does not catch.
                int percentage = 
                    (100 * (theRunInfo as RemovableMediaProgressRI).Position) / 
                    (theRunInfo as RemovableMediaProgressRI).EstimatedTotal;
                // Progress past the estimate is clamped to the bar's Maximum, which stays at the
                // ProgressBar default of 100 here. For example, Position 250 of 200 gives 125,
                // shown as 100.
                if (percentage > progressFillDataInDB.Maximum)
                {
                    percentage = progressFillDataInDB.Maximum;
                }
                // The bar is written only when the value changes, so repeated reports of the same
                // percentage leave it untouched.
                if (progressFillDataInDB.Value != percentage)
                {
                    progressFillDataInDB.Value = percentage;
                }
                // On reaching 100 the click handler is called to toggle the button. It only fires
                // while the text reads "Stop".
                if (percentage >= 100 && btnFillDataInDB.Text.Equals("Stop"))
                {
                    btnFillDataInDB_Click(this, null);
                }
            }
        }
        /// <summary>
        /// Occurs when a different GUI is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxGUI_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        private void btnParameters_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Internal so that DisplayRunInfo can call it with null arguments. The button text is the
        /// only run state: "Start" begins a run and anything else ends it.
        /// </summary>
        internal void btnFillDataInDB_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (btnFillDataInDB.Text.Equals("Start"))
                {
                    // The bar is reset before it is shown, so the previous run's value does not
                    // flash.
                    progressFillDataInDB.Value = 0;
                    progressFillDataInDB.Visible = true;
                    btnFillDataInDB.Text = "Stop";
                }
                else
                {
                    btnFillDataInDB.Text = "Start";
                    progressFillDataInDB.Visible = false;
                }
            }
            catch (Exception exc)
            {
                FormTimedMessage.DisplayInfo(string.Format("Error! {0}", exc.ToString()), 0, Color.Red);
            }
        }

        private void FormDevelopment_Load(object sender, EventArgs e)
        {
            // This replaces the designer's placeholder text. The lines are CRLF-separated, and the
            // start handler splits them.
            txtDevelopmentTestArguments.Text = 
                "Airgap 10 10\r\nSample 0 0\r\nReagent 1 150\r\nFilter UV\r\nWait_time 6\r\n";
            // The designer leaves these input panels null; they are attached once the form loads.
            txtNoOfTestWorkpackages.theInputPanel = inputPanel1;
            sipNumUpDownScanAdSampleInterval.theInputPanel = inputPanel1;
        }

        private void btnStartDevelopmentMacros_Click(object sender, EventArgs e)
        {
            try
            {
                // uint.Parse throws on empty, negative or non-numeric text, and the catch below
                // reports it. Split() with no arguments splits on every whitespace character, so
                // "10\r\nSample" yields "10", "", "Sample".
                theIViewController.RunDevelopmentTest(uint.Parse(txtNoOfTestWorkpackages.Text),
                    txtDevelopmentTestArguments.Text.Split());
                // The buttons swap only if the call returned without throwing.
                btnStopDevelopmentMacros.Enabled = true;
                btnStartDevelopmentMacros.Enabled = false;
            }
            catch (Exception exc)
            {
                FormTimedMessage.DisplayInfo("Failed: " + exc.Message, 0, Color.Red);
            }
        }

        private void btnStopDevelopmentMacros_Click(object sender, EventArgs e)
        {
            // There is no try block here, so a failure in StopDevelopmentMacros leaves both
            // buttons as they were.
            theIViewController.StopDevelopmentTest();
            btnStartDevelopmentMacros.Enabled = true;
            btnStopDevelopmentMacros.Enabled = false;
        }

        private void btnSetRemoteDataClient_Click(object sender, EventArgs e)
        {
            try
            {
                // The port and protocol are fixed. Any failure is swallowed, and the read-back
                // below then shows whichever client the controller actually holds.
                theIViewController.SetRemoteClient(txtRemoteDataClient.Text, 
                                                   13000, 
                                                   ExportProtocolEnum.XML);
            }
            catch { }
            string rc;
            int port;
            ExportProtocolEnum protocol;
            // Only the host name is used; the port and protocol values are discarded.
            theIViewController.GetRemoteClient(out rc, out port, out protocol);
            txtRemoteDataClient.Text = rc;
        }

        private void btnScanAD_Click(object sender, System.EventArgs e)
        {
            // The control limits the value to 1–60000 ms. Convert.ToInt32 rounds a fractional
            // double to the nearest integer, with halves going to the even one.
            int sampleInterval = Convert.ToInt32(sipNumUpDownScanAdSampleInterval.Value);
            if (btnScanAD.Text == "Start")
            {
                theIViewController.ScanAdConverter(true, 125, sampleInterval);
                btnScanAD.Text = "Stop";
                // The interval is locked while scanning, so the stop call below passes the same
                // interval that the start call used.
                sipNumUpDownScanAdSampleInterval.Enabled = false;
            }
            else
            {
                theIViewController.ScanAdConverter(false, 125, sampleInterval);
                btnScanAD.Text = "Start";
                sipNumUpDownScanAdSampleInterval.Enabled = true;
            }
        }
	}
}
