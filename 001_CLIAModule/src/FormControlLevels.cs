/*
 * Presents and edits the Min, Nominal and Max acceptance values of five analytes for one control
 * level at a time. Each edit goes straight into the shared static CLIA.controlLevels and
 * nominalControlLevels state through the text boxes' TextChanged handlers. Choosing the Low or
 * Elevated radio button sets ControlLevelSelection and refills every box from CLIA, which in turn
 * re-runs the Pass/Fail checks and the colored nominal-versus-midpoint warnings. Limits can be
 * typed, derived from the nominal by a chosen percent, or read line by line from a barcode scanner
 * whose Enter-terminated lines are parsed in tbBarcodeScanner_KeyUp, and lines collected in
 * readStrings are written to a nominal-levels ini file by SaveNominalControlLevels. Show or DoShow
 * opens the form; OK persists the prevent and activation settings and the levels through CLIA, and
 * both OK and Cancel end in DoClose.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using MILEDEX.OSAccess;
using MILEDEX.WinCEControls;

namespace CLIAModule
{
	/// <summary>
	/// Form that holds no level data of its own: every value it shows is read from the static CLIA
	/// members and every edit is written back to them at once, so its fields hold only UI and
	/// scan-session state.
	/// </summary>
	public class FormControlLevels : System.Windows.Forms.Form
	{
        /// <summary>
        /// Level named by the most recent scanned interval line containing LOW, NORMAL or ELEVATED;
        /// only Elevated is acted on, as the state in which a UREA line completes an interval scan.
        /// </summary>
        private enum IntervalMode { Unknown, Low, Normal, Elevated };

        /// <summary>
        /// Static switch shared by every instance: when true, a completed interval scan derives
        /// nominals as the midpoint of the scanned limits and writes them out. It is also the gate
        /// read by ApplyDefaultInterval(false).
        /// </summary>
        public static bool CliaNominalCLCalc = true;
        /// <summary>
        /// Static switch choosing the scan mode: true expects a nominal-levels scan started by a
        /// NOMINAL CONTROL LEVELS line and lets the Default interval derive Min/Max from nominals;
        /// false expects interval scans and makes the Default choice do nothing.
        /// </summary>
        public static bool CliaLimitsCalc = false;
        /// <summary>
        /// Static switch for entering a LOT by hand: it enables sipManualLOT, keeps
        /// btnCalculateNominalCL visible, and stops CalculateNominalCL from hiding that button
        /// afterwards.
        /// </summary>
        public static bool CliaNominalCLManualCalc = false;

        /// <summary>
        /// Texts written into the per-analyte Check labels by CheckControlLevel.
        /// </summary>
        const string strPass = "Pass";
        const string strFail = "Fail";

        private System.Windows.Forms.Label lblHeader;
        private TransparentPanel pnlPrevent;
        private RadioButtonSound rbAnalyseAlways;
        private RadioButtonSound rbPreventNormalAnalyses;
        private RadioButtonSound rbPreventBoth;
        private RadioButtonSound rbPreventBatchAnalyses;
        private TransparentPanel pnlActivate;
        private CheckBoxSound cbActivateLowControlsCheck;
        private CheckBoxSound cbActivateNormalControlsCheck;
        private CheckBoxSound cbActivateElevatedControlsCheck;
        private ColoredButton btnOK;
        private TransparentLabel lblLastValue;
        private TransparentLabel lblCheck;
        private TransparentLabel lblLow;
        private TransparentLabel lblNominal;
        private TransparentLabel lblHigh;
        private TransparentLabel lblControlLevel;
        private TransparentLabel transparentLabel1;
        private TransparentLabel transparentLabel2;
        private TransparentLabel lblControlType;
        private ComboboxOwnerDrawn cbApplyInterval;
        private TransparentLabel lblApplyInterval;
        private TransparentLabel transparentLabel3;
        private TransparentLabel lblGlucoseCheck;
        private TransparentLabel lblGlucoseLastValue;
        private TransparentLabel transparentLabel4;
        private TransparentLabel lblLactateCheck;
        private TransparentLabel lblLactateLastValue;
        private TransparentLabel transparentLabel9;
        private TransparentLabel lblPyruvateCheck;
        private TransparentLabel lblPyruvateLastValue;
        private TransparentLabel transparentLabel12;
        private TransparentLabel lblGlycerolCheck;
        private TransparentLabel lblGlycerolLastValue;
        private TransparentLabel transparentLabel15;
        private TransparentLabel lblGlutamateCheck;
        private TransparentLabel lblGlutamateLastValue;
        private SIPTextBox tbGlucoseLow;
        private SIPTextBox tbGlucoseNominal;
        private SIPTextBox tbGlucoseHigh;
        private SIPTextBox tbLactateHigh;
        private SIPTextBox tbLactateNominal;
        private SIPTextBox tbLactateLow;
        private SIPTextBox tbPyruvateHigh;
        private SIPTextBox tbPyruvateNominal;
        private SIPTextBox tbGlycerolHigh;
        private SIPTextBox tbGlycerolNominal;
        private SIPTextBox tbGlycerolLow;
        private SIPTextBox tbGlutamateHigh;
        private SIPTextBox tbGlutamateNominal;
        private SIPTextBox tbGlutamateLow;
        private SIPTextBox tbPyruvateLow;
        private ColoredButton btnCalculateNominalCL;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private ColoredButton btnCancel;
        /// <summary>
        /// Owning screen; it supplies the barcode-scanner setting and RecordActivity, and its
        /// theFormControlLevels reference to this form is cleared in DoClose.
        /// </summary>
        private FormCLIA formCLIA = null;

        /// <summary>
        /// Backing field for OnlyLevels; the setter also disables the prevent and activation
        /// panels, so only the level table stays usable when it is true.
        /// </summary>
        private bool _OnlyLevels;
        private bool OnlyLevels
        {
            set
            {
                _OnlyLevels = value;
                pnlPrevent.Enabled = !_OnlyLevels;
                pnlActivate.Enabled = !_OnlyLevels;
            }
            get
            {
                return _OnlyLevels;
            }
        }

        /// <summary>
        /// Set by SetWarning when any analyte's nominal lies more than 10 % from the midpoint of
        /// its limits; SetWarningAll clears it, recomputes it for all five, and uses it to decide
        /// whether the Calculate Nominal CL button shows.
        /// </summary>
        bool NominalCLWarning = false;
        /// <summary>
        /// Starts Unknown and is updated from scanned interval lines; neither BARCODE SCAN END nor
        /// a completed UREA line resets it.
        /// </summary>
        FormControlLevels.IntervalMode intervalMode = FormControlLevels.IntervalMode.Unknown;
        /// <summary>
        /// True while a nominal-levels scan is running; tbBarcodeScanner_KeyUp then hands every
        /// Enter line to ControlSamplesScan_Keyup until BARCODE SCAN END.
        /// </summary>
        bool IsControlSamplesScan = false;
        /// <summary>
        /// Limits the wrong-mode prompt to one message box per scan session; cleared by BARCODE
        /// SCAN END and when an interval scan completes.
        /// </summary>
        bool MessageBoxAlreadyUp = false;
        /// <summary>
        /// Scratch holder for the parsed glucose nominal in AddRemainingStrings.
        /// </summary>
        double value = 0;
        /// <summary>
        /// While true, SetWarning returns at once, so the many TextChanged events raised while
        /// scanned or computed values are filled in do not recolor panels midway; SetWarningAll
        /// clears it and recolors everything at the end.
        /// </summary>
        bool isScanning = false;

        private TransparentLabel lblGlutamateUnit;
        private TransparentLabel lblGlycerolUnit;
        private TransparentLabel lblPyruvateUnit;
        private TransparentLabel lblLactateUnit;
        private TransparentLabel lblGlucoseUnit;
        private TransparentLabel transparentLabel8;
        private TransparentPanel pnlControlType;
        private RadioButton rbElevated;
        private RadioButton rbLow;

        private TransparentPanel transparentPanel1;

        /// <summary>
        /// Level currently shown: 0 Low, 1 Normal, 2 Elevated, and -1 until the first radio button
        /// is checked. With -1 the TextChanged and interval switches match no case, so box changes
        /// made before then do not reach CLIA.
        /// </summary>
        private int ControlLevelSelection = -1;

        private TransparentPanel pnlBarcodeScanner;
        private TransparentLabel lblBarcodeScanner;
        private SIPTextBox tbBarcodeScanner;
        private TransparentLabel lblLOTnumber;
        private TransparentPanel pnlGlucose;
        private TransparentPanel pnlGlutamate;
        private TransparentPanel pnlGlycerol;
        private TransparentPanel pnlPyruvate;
        private TransparentPanel pnlLactate;
        private SIPTextBox sipManualLOT;

        /// <summary>
        /// Lines of the ini file being assembled by a scan or by CalculateNominalCL;
        /// SaveNominalControlLevels writes them in order and callers clear the list afterwards.
        /// </summary>
        List<string> readStrings = new List<string>();
        /// <summary>
        /// Line count of the current nominal-levels scan: -1 at start and -10 after BARCODE SCAN
        /// END, and any negative value means no such scan has begun. Only its sign is ever tested.
        /// </summary>
        int rowCounter = -1;
        private TransparentLabel lblPleaseScan;

        public FormControlLevels(FormCLIA aForm)
		{
            InitializeComponent();

            // Kept for the scanner flag, activity recording and the back-reference cleared in
            // DoClose; it must not be null, as several handlers dereference it without a check.
            formCLIA = aForm;
            this.Click += new EventHandler(FormControlLevels_Click);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormControlLevels));
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlPrevent = new MILEDEX.WinCEControls.TransparentPanel();
            this.rbPreventBoth = new MILEDEX.WinCEControls.RadioButtonSound();
            this.rbPreventBatchAnalyses = new MILEDEX.WinCEControls.RadioButtonSound();
            this.rbPreventNormalAnalyses = new MILEDEX.WinCEControls.RadioButtonSound();
            this.rbAnalyseAlways = new MILEDEX.WinCEControls.RadioButtonSound();
            this.pnlActivate = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbActivateElevatedControlsCheck = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbActivateNormalControlsCheck = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbActivateLowControlsCheck = new MILEDEX.WinCEControls.CheckBoxSound();
            this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
            this.lblLastValue = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblCheck = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblLow = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblNominal = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblHigh = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblControlLevel = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblControlType = new MILEDEX.WinCEControls.TransparentLabel();
            this.cbApplyInterval = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.lblApplyInterval = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlucoseCheck = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlucoseLastValue = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel4 = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblLactateCheck = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblLactateLastValue = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel9 = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblPyruvateCheck = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblPyruvateLastValue = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel12 = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlycerolCheck = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlycerolLastValue = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel15 = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlutamateCheck = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlutamateLastValue = new MILEDEX.WinCEControls.TransparentLabel();
            this.tbGlucoseLow = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlutamateHigh = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlycerolHigh = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbPyruvateHigh = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbLactateHigh = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlucoseHigh = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlutamateNominal = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlycerolNominal = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbPyruvateNominal = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbLactateNominal = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlucoseNominal = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlutamateLow = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlycerolLow = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbPyruvateLow = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbLactateLow = new MILEDEX.WinCEControls.SIPTextBox();
            this.btnCalculateNominalCL = new MILEDEX.WinCEControls.ColoredButton();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.lblGlutamateUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlycerolUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblPyruvateUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblLactateUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlucoseUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel8 = new MILEDEX.WinCEControls.TransparentLabel();
            this.pnlControlType = new MILEDEX.WinCEControls.TransparentPanel();
            this.rbElevated = new System.Windows.Forms.RadioButton();
            this.rbLow = new System.Windows.Forms.RadioButton();
            this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
            this.pnlBarcodeScanner = new MILEDEX.WinCEControls.TransparentPanel();
            this.lblPleaseScan = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblBarcodeScanner = new MILEDEX.WinCEControls.TransparentLabel();
            this.tbBarcodeScanner = new MILEDEX.WinCEControls.SIPTextBox();
            this.lblLOTnumber = new MILEDEX.WinCEControls.TransparentLabel();
            this.pnlGlucose = new MILEDEX.WinCEControls.TransparentPanel();
            this.pnlGlutamate = new MILEDEX.WinCEControls.TransparentPanel();
            this.pnlGlycerol = new MILEDEX.WinCEControls.TransparentPanel();
            this.pnlPyruvate = new MILEDEX.WinCEControls.TransparentPanel();
            this.pnlLactate = new MILEDEX.WinCEControls.TransparentPanel();
            this.sipManualLOT = new MILEDEX.WinCEControls.SIPTextBox();
            this.pnlPrevent.SuspendLayout();
            this.pnlActivate.SuspendLayout();
            this.pnlControlType.SuspendLayout();
            this.transparentPanel1.SuspendLayout();
            this.pnlBarcodeScanner.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(798, 32);
            this.lblHeader.Text = "Control acceptance levels";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlPrevent
            // 
            this.pnlPrevent.BackColor = System.Drawing.Color.DarkGray;
            this.pnlPrevent.Controls.Add(this.rbPreventBoth);
            this.pnlPrevent.Controls.Add(this.rbPreventBatchAnalyses);
            this.pnlPrevent.Controls.Add(this.rbPreventNormalAnalyses);
            this.pnlPrevent.Controls.Add(this.rbAnalyseAlways);
            this.pnlPrevent.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlPrevent.Framed = true;
            this.pnlPrevent.Location = new System.Drawing.Point(56, 35);
            this.pnlPrevent.Name = "pnlPrevent";
            this.pnlPrevent.PenColor = System.Drawing.Color.Black;
            this.pnlPrevent.Size = new System.Drawing.Size(692, 80);
            this.pnlPrevent.Transparent = false;
            // 
            // rbPreventBoth
            // 
            this.rbPreventBoth.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.rbPreventBoth.Location = new System.Drawing.Point(288, 40);
            this.rbPreventBoth.Name = "rbPreventBoth";
            this.rbPreventBoth.PenColor = System.Drawing.SystemColors.ControlText;
            this.rbPreventBoth.Silent = true;
            this.rbPreventBoth.Size = new System.Drawing.Size(240, 32);
            this.rbPreventBoth.TabIndex = 4;
            this.rbPreventBoth.Text = "Prevent both";
            this.rbPreventBoth.Click += new System.EventHandler(this.Click_btnRecordActivity);
            // 
            // rbPreventBatchAnalyses
            // 
            this.rbPreventBatchAnalyses.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.rbPreventBatchAnalyses.Location = new System.Drawing.Point(288, 8);
            this.rbPreventBatchAnalyses.Name = "rbPreventBatchAnalyses";
            this.rbPreventBatchAnalyses.PenColor = System.Drawing.SystemColors.ControlText;
            this.rbPreventBatchAnalyses.Silent = true;
            this.rbPreventBatchAnalyses.Size = new System.Drawing.Size(240, 32);
            this.rbPreventBatchAnalyses.TabIndex = 3;
            this.rbPreventBatchAnalyses.Text = "Prevent batch analyses";
            this.rbPreventBatchAnalyses.Click += new System.EventHandler(this.Click_btnRecordActivity);
            // 
            // rbPreventNormalAnalyses
            // 
            this.rbPreventNormalAnalyses.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.rbPreventNormalAnalyses.Location = new System.Drawing.Point(8, 40);
            this.rbPreventNormalAnalyses.Name = "rbPreventNormalAnalyses";
            this.rbPreventNormalAnalyses.PenColor = System.Drawing.SystemColors.ControlText;
            this.rbPreventNormalAnalyses.Silent = true;
            this.rbPreventNormalAnalyses.Size = new System.Drawing.Size(240, 32);
            this.rbPreventNormalAnalyses.TabIndex = 2;
            this.rbPreventNormalAnalyses.Text = "Prevent normal analyses";
            this.rbPreventNormalAnalyses.Click += new System.EventHandler(this.Click_btnRecordActivity);
            // 
            // rbAnalyseAlways
            // 
            this.rbAnalyseAlways.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.rbAnalyseAlways.Location = new System.Drawing.Point(8, 8);
            this.rbAnalyseAlways.Name = "rbAnalyseAlways";
            this.rbAnalyseAlways.PenColor = System.Drawing.SystemColors.ControlText;
            this.rbAnalyseAlways.Silent = true;
            this.rbAnalyseAlways.Size = new System.Drawing.Size(200, 32);
            this.rbAnalyseAlways.TabIndex = 1;
            this.rbAnalyseAlways.Text = "Analyse always";
            this.rbAnalyseAlways.Click += new System.EventHandler(this.Click_btnRecordActivity);
            // 
            // pnlActivate
            // 
            this.pnlActivate.BackColor = System.Drawing.Color.DarkGray;
            this.pnlActivate.Controls.Add(this.cbActivateElevatedControlsCheck);
            this.pnlActivate.Controls.Add(this.cbActivateNormalControlsCheck);
            this.pnlActivate.Controls.Add(this.cbActivateLowControlsCheck);
            this.pnlActivate.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlActivate.Framed = true;
            this.pnlActivate.Location = new System.Drawing.Point(56, 132);
            this.pnlActivate.Name = "pnlActivate";
            this.pnlActivate.PenColor = System.Drawing.Color.Black;
            this.pnlActivate.Size = new System.Drawing.Size(472, 80);
            this.pnlActivate.Transparent = false;
            // 
            // cbActivateElevatedControlsCheck
            // 
            this.cbActivateElevatedControlsCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbActivateElevatedControlsCheck.Location = new System.Drawing.Point(8, 40);
            this.cbActivateElevatedControlsCheck.Name = "cbActivateElevatedControlsCheck";
            this.cbActivateElevatedControlsCheck.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbActivateElevatedControlsCheck.Silent = true;
            this.cbActivateElevatedControlsCheck.Size = new System.Drawing.Size(320, 32);
            this.cbActivateElevatedControlsCheck.TabIndex = 6;
            this.cbActivateElevatedControlsCheck.Text = "Activate elevated controls check";
            this.cbActivateElevatedControlsCheck.CheckStateChanged += new System.EventHandler(this.cbActivateElevatedControlsCheck_CheckStateChanged);
            this.cbActivateElevatedControlsCheck.Click += new System.EventHandler(this.cbActivateElevatedControlsCheck_CheckStateChanged);
            // 
            // cbActivateNormalControlsCheck
            // 
            this.cbActivateNormalControlsCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbActivateNormalControlsCheck.Location = new System.Drawing.Point(8, 72);
            this.cbActivateNormalControlsCheck.Name = "cbActivateNormalControlsCheck";
            this.cbActivateNormalControlsCheck.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbActivateNormalControlsCheck.Silent = true;
            this.cbActivateNormalControlsCheck.Size = new System.Drawing.Size(320, 32);
            this.cbActivateNormalControlsCheck.TabIndex = 1;
            this.cbActivateNormalControlsCheck.Text = "Activate normal controls check";
            this.cbActivateNormalControlsCheck.Visible = false;
            this.cbActivateNormalControlsCheck.CheckStateChanged += new System.EventHandler(this.cbActivateNormalControlsCheck_CheckStateChanged);
            this.cbActivateNormalControlsCheck.Click += new System.EventHandler(this.cbActivateNormalControlsCheck_CheckStateChanged);
            // 
            // cbActivateLowControlsCheck
            // 
            this.cbActivateLowControlsCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbActivateLowControlsCheck.Location = new System.Drawing.Point(8, 8);
            this.cbActivateLowControlsCheck.Name = "cbActivateLowControlsCheck";
            this.cbActivateLowControlsCheck.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbActivateLowControlsCheck.Silent = true;
            this.cbActivateLowControlsCheck.Size = new System.Drawing.Size(320, 32);
            this.cbActivateLowControlsCheck.TabIndex = 5;
            this.cbActivateLowControlsCheck.Text = "Activate low controls check";
            this.cbActivateLowControlsCheck.CheckStateChanged += new System.EventHandler(this.cbActivateLowControlsCheck_CheckStateChanged);
            this.cbActivateLowControlsCheck.Click += new System.EventHandler(this.Click_btnRecordActivity);
            // 
            // btnOK
            // 
            this.btnOK.BackColorControl = null;
            this.btnOK.Blink = 0;
            this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnOK.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnOK.LastControl = null;
            this.btnOK.Location = new System.Drawing.Point(584, 551);
            this.btnOK.MultipleLines = false;
            this.btnOK.Name = "btnOK";
            this.btnOK.NextControl = null;
            this.btnOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOK.NormalImage")));
            this.btnOK.PressedImage = null;
            this.btnOK.RepeatKey = false;
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 24;
            this.btnOK.Text = "OK";
            this.btnOK.Transparent = true;
            this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            // 
            // lblLastValue
            // 
            this.lblLastValue.AutoSize = false;
            this.lblLastValue.Blink = 0;
            this.lblLastValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLastValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLastValue.FrameColor = System.Drawing.Color.Black;
            this.lblLastValue.Framed = true;
            this.lblLastValue.Location = new System.Drawing.Point(228, 229);
            this.lblLastValue.Name = "lblLastValue";
            this.lblLastValue.Size = new System.Drawing.Size(100, 32);
            this.lblLastValue.TabIndex = 41;
            this.lblLastValue.TabStop = false;
            this.lblLastValue.Text = "Last value";
            this.lblLastValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblLastValue.Transparent = false;
            // 
            // lblCheck
            // 
            this.lblCheck.AutoSize = false;
            this.lblCheck.Blink = 0;
            this.lblCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblCheck.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCheck.FrameColor = System.Drawing.Color.Black;
            this.lblCheck.Framed = true;
            this.lblCheck.Location = new System.Drawing.Point(324, 229);
            this.lblCheck.Name = "lblCheck";
            this.lblCheck.Size = new System.Drawing.Size(100, 32);
            this.lblCheck.TabIndex = 40;
            this.lblCheck.TabStop = false;
            this.lblCheck.Text = "Check";
            this.lblCheck.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCheck.Transparent = false;
            // 
            // lblLow
            // 
            this.lblLow.AutoSize = false;
            this.lblLow.Blink = 0;
            this.lblLow.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLow.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLow.FrameColor = System.Drawing.Color.Black;
            this.lblLow.Framed = true;
            this.lblLow.Location = new System.Drawing.Point(428, 229);
            this.lblLow.Name = "lblLow";
            this.lblLow.Size = new System.Drawing.Size(100, 32);
            this.lblLow.TabIndex = 39;
            this.lblLow.TabStop = false;
            this.lblLow.Text = "Min";
            this.lblLow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblLow.Transparent = false;
            // 
            // lblNominal
            // 
            this.lblNominal.AutoSize = false;
            this.lblNominal.Blink = 0;
            this.lblNominal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblNominal.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblNominal.FrameColor = System.Drawing.Color.Black;
            this.lblNominal.Framed = true;
            this.lblNominal.Location = new System.Drawing.Point(532, 229);
            this.lblNominal.Name = "lblNominal";
            this.lblNominal.Size = new System.Drawing.Size(100, 32);
            this.lblNominal.TabIndex = 38;
            this.lblNominal.TabStop = false;
            this.lblNominal.Text = "Nominal";
            this.lblNominal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblNominal.Transparent = false;
            // 
            // lblHigh
            // 
            this.lblHigh.AutoSize = false;
            this.lblHigh.Blink = 0;
            this.lblHigh.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblHigh.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblHigh.FrameColor = System.Drawing.Color.Black;
            this.lblHigh.Framed = true;
            this.lblHigh.Location = new System.Drawing.Point(636, 229);
            this.lblHigh.Name = "lblHigh";
            this.lblHigh.Size = new System.Drawing.Size(100, 32);
            this.lblHigh.TabIndex = 37;
            this.lblHigh.TabStop = false;
            this.lblHigh.Text = "Max";
            this.lblHigh.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblHigh.Transparent = false;
            // 
            // lblControlLevel
            // 
            this.lblControlLevel.AutoSize = false;
            this.lblControlLevel.Blink = 0;
            this.lblControlLevel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblControlLevel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblControlLevel.FrameColor = System.Drawing.Color.Black;
            this.lblControlLevel.Framed = true;
            this.lblControlLevel.Location = new System.Drawing.Point(56, 229);
            this.lblControlLevel.Name = "lblControlLevel";
            this.lblControlLevel.Size = new System.Drawing.Size(100, 32);
            this.lblControlLevel.TabIndex = 36;
            this.lblControlLevel.TabStop = false;
            this.lblControlLevel.Text = "Analyte";
            this.lblControlLevel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblControlLevel.Transparent = false;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.AutoSize = false;
            this.transparentLabel1.Blink = 0;
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel1.Framed = true;
            this.transparentLabel1.Location = new System.Drawing.Point(636, 229);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel1.TabIndex = 45;
            this.transparentLabel1.Text = "High";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.Transparent = false;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.AutoSize = false;
            this.transparentLabel2.Blink = 0;
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.transparentLabel2.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel2.Framed = true;
            this.transparentLabel2.Location = new System.Drawing.Point(532, 229);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel2.TabIndex = 46;
            this.transparentLabel2.Text = "Nominal";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.Transparent = false;
            // 
            // lblControlType
            // 
            this.lblControlType.AutoSize = false;
            this.lblControlType.BackColor = System.Drawing.Color.DarkGray;
            this.lblControlType.Blink = 0;
            this.lblControlType.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblControlType.FrameColor = System.Drawing.Color.Black;
            this.lblControlType.Framed = false;
            this.lblControlType.Location = new System.Drawing.Point(1, 1);
            this.lblControlType.Name = "lblControlType";
            this.lblControlType.Size = new System.Drawing.Size(120, 32);
            this.lblControlType.TabIndex = 35;
            this.lblControlType.Text = "Control type";
            this.lblControlType.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblControlType.Transparent = false;
            // 
            // cbApplyInterval
            // 
            this.cbApplyInterval.AutoSize = false;
            this.cbApplyInterval.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cbApplyInterval.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbApplyInterval.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.cbApplyInterval.Location = new System.Drawing.Point(171, 3);
            this.cbApplyInterval.MaxShownItems = 5;
            this.cbApplyInterval.Name = "cbApplyInterval";
            this.cbApplyInterval.SelectedIndex = -1;
            this.cbApplyInterval.ShowingItems = false;
            this.cbApplyInterval.Silent = true;
            this.cbApplyInterval.Size = new System.Drawing.Size(112, 32);
            this.cbApplyInterval.TabIndex = 8;
            this.cbApplyInterval.Click += new System.EventHandler(this.Click_btnRecordActivity);
            this.cbApplyInterval.SelectedIndexChanged += new System.EventHandler(this.cbApplyInterval_SelectedIndexChanged);
            // 
            // lblApplyInterval
            // 
            this.lblApplyInterval.AutoSize = false;
            this.lblApplyInterval.BackColor = System.Drawing.Color.DarkGray;
            this.lblApplyInterval.Blink = 0;
            this.lblApplyInterval.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblApplyInterval.FrameColor = System.Drawing.Color.Black;
            this.lblApplyInterval.Framed = false;
            this.lblApplyInterval.Location = new System.Drawing.Point(13, 3);
            this.lblApplyInterval.Name = "lblApplyInterval";
            this.lblApplyInterval.Size = new System.Drawing.Size(152, 32);
            this.lblApplyInterval.TabIndex = 33;
            this.lblApplyInterval.Text = "Apply % Interval";
            this.lblApplyInterval.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblApplyInterval.Transparent = false;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.AutoSize = false;
            this.transparentLabel3.Blink = 0;
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel3.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel3.Framed = true;
            this.transparentLabel3.Location = new System.Drawing.Point(56, 261);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel3.TabIndex = 29;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "Glucose";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel3.Transparent = false;
            // 
            // lblGlucoseCheck
            // 
            this.lblGlucoseCheck.AutoSize = false;
            this.lblGlucoseCheck.Blink = 0;
            this.lblGlucoseCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlucoseCheck.FrameColor = System.Drawing.Color.Black;
            this.lblGlucoseCheck.Framed = true;
            this.lblGlucoseCheck.Location = new System.Drawing.Point(324, 261);
            this.lblGlucoseCheck.Name = "lblGlucoseCheck";
            this.lblGlucoseCheck.Size = new System.Drawing.Size(100, 32);
            this.lblGlucoseCheck.TabIndex = 30;
            this.lblGlucoseCheck.TabStop = false;
            this.lblGlucoseCheck.Text = "Pass";
            this.lblGlucoseCheck.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlucoseCheck.Transparent = false;
            // 
            // lblGlucoseLastValue
            // 
            this.lblGlucoseLastValue.AutoSize = false;
            this.lblGlucoseLastValue.Blink = 0;
            this.lblGlucoseLastValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlucoseLastValue.FrameColor = System.Drawing.Color.Black;
            this.lblGlucoseLastValue.Framed = true;
            this.lblGlucoseLastValue.Location = new System.Drawing.Point(228, 261);
            this.lblGlucoseLastValue.Name = "lblGlucoseLastValue";
            this.lblGlucoseLastValue.Size = new System.Drawing.Size(100, 32);
            this.lblGlucoseLastValue.TabIndex = 31;
            this.lblGlucoseLastValue.TabStop = false;
            this.lblGlucoseLastValue.Text = "2.0";
            this.lblGlucoseLastValue.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlucoseLastValue.Transparent = false;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.AutoSize = false;
            this.transparentLabel4.Blink = 0;
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel4.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel4.Framed = true;
            this.transparentLabel4.Location = new System.Drawing.Point(56, 293);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel4.TabIndex = 26;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "Lactate";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel4.Transparent = false;
            // 
            // lblLactateCheck
            // 
            this.lblLactateCheck.AutoSize = false;
            this.lblLactateCheck.Blink = 0;
            this.lblLactateCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLactateCheck.FrameColor = System.Drawing.Color.Black;
            this.lblLactateCheck.Framed = true;
            this.lblLactateCheck.Location = new System.Drawing.Point(324, 293);
            this.lblLactateCheck.Name = "lblLactateCheck";
            this.lblLactateCheck.Size = new System.Drawing.Size(100, 32);
            this.lblLactateCheck.TabIndex = 27;
            this.lblLactateCheck.TabStop = false;
            this.lblLactateCheck.Text = "Pass";
            this.lblLactateCheck.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblLactateCheck.Transparent = false;
            // 
            // lblLactateLastValue
            // 
            this.lblLactateLastValue.AutoSize = false;
            this.lblLactateLastValue.Blink = 0;
            this.lblLactateLastValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLactateLastValue.FrameColor = System.Drawing.Color.Black;
            this.lblLactateLastValue.Framed = true;
            this.lblLactateLastValue.Location = new System.Drawing.Point(228, 293);
            this.lblLactateLastValue.Name = "lblLactateLastValue";
            this.lblLactateLastValue.Size = new System.Drawing.Size(100, 32);
            this.lblLactateLastValue.TabIndex = 28;
            this.lblLactateLastValue.TabStop = false;
            this.lblLactateLastValue.Text = "1.0";
            this.lblLactateLastValue.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblLactateLastValue.Transparent = false;
            // 
            // transparentLabel9
            // 
            this.transparentLabel9.AutoSize = false;
            this.transparentLabel9.Blink = 0;
            this.transparentLabel9.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel9.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel9.Framed = true;
            this.transparentLabel9.Location = new System.Drawing.Point(56, 325);
            this.transparentLabel9.Name = "transparentLabel9";
            this.transparentLabel9.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel9.TabIndex = 23;
            this.transparentLabel9.TabStop = false;
            this.transparentLabel9.Text = "Pyruvate";
            this.transparentLabel9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel9.Transparent = false;
            // 
            // lblPyruvateCheck
            // 
            this.lblPyruvateCheck.AutoSize = false;
            this.lblPyruvateCheck.Blink = 0;
            this.lblPyruvateCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPyruvateCheck.FrameColor = System.Drawing.Color.Black;
            this.lblPyruvateCheck.Framed = true;
            this.lblPyruvateCheck.Location = new System.Drawing.Point(324, 325);
            this.lblPyruvateCheck.Name = "lblPyruvateCheck";
            this.lblPyruvateCheck.Size = new System.Drawing.Size(100, 32);
            this.lblPyruvateCheck.TabIndex = 24;
            this.lblPyruvateCheck.TabStop = false;
            this.lblPyruvateCheck.Text = "Pass";
            this.lblPyruvateCheck.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPyruvateCheck.Transparent = false;
            // 
            // lblPyruvateLastValue
            // 
            this.lblPyruvateLastValue.AutoSize = false;
            this.lblPyruvateLastValue.Blink = 0;
            this.lblPyruvateLastValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPyruvateLastValue.FrameColor = System.Drawing.Color.Black;
            this.lblPyruvateLastValue.Framed = true;
            this.lblPyruvateLastValue.Location = new System.Drawing.Point(228, 325);
            this.lblPyruvateLastValue.Name = "lblPyruvateLastValue";
            this.lblPyruvateLastValue.Size = new System.Drawing.Size(100, 32);
            this.lblPyruvateLastValue.TabIndex = 25;
            this.lblPyruvateLastValue.TabStop = false;
            this.lblPyruvateLastValue.Text = "200";
            this.lblPyruvateLastValue.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPyruvateLastValue.Transparent = false;
            // 
            // transparentLabel12
            // 
            this.transparentLabel12.AutoSize = false;
            this.transparentLabel12.Blink = 0;
            this.transparentLabel12.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel12.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel12.Framed = true;
            this.transparentLabel12.Location = new System.Drawing.Point(56, 357);
            this.transparentLabel12.Name = "transparentLabel12";
            this.transparentLabel12.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel12.TabIndex = 20;
            this.transparentLabel12.TabStop = false;
            this.transparentLabel12.Text = "Glycerol";
            this.transparentLabel12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel12.Transparent = false;
            // 
            // lblGlycerolCheck
            // 
            this.lblGlycerolCheck.AutoSize = false;
            this.lblGlycerolCheck.Blink = 0;
            this.lblGlycerolCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlycerolCheck.FrameColor = System.Drawing.Color.Black;
            this.lblGlycerolCheck.Framed = true;
            this.lblGlycerolCheck.Location = new System.Drawing.Point(324, 357);
            this.lblGlycerolCheck.Name = "lblGlycerolCheck";
            this.lblGlycerolCheck.Size = new System.Drawing.Size(100, 32);
            this.lblGlycerolCheck.TabIndex = 21;
            this.lblGlycerolCheck.TabStop = false;
            this.lblGlycerolCheck.Text = "Pass";
            this.lblGlycerolCheck.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlycerolCheck.Transparent = false;
            // 
            // lblGlycerolLastValue
            // 
            this.lblGlycerolLastValue.AutoSize = false;
            this.lblGlycerolLastValue.Blink = 0;
            this.lblGlycerolLastValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlycerolLastValue.FrameColor = System.Drawing.Color.Black;
            this.lblGlycerolLastValue.Framed = true;
            this.lblGlycerolLastValue.Location = new System.Drawing.Point(228, 357);
            this.lblGlycerolLastValue.Name = "lblGlycerolLastValue";
            this.lblGlycerolLastValue.Size = new System.Drawing.Size(100, 32);
            this.lblGlycerolLastValue.TabIndex = 22;
            this.lblGlycerolLastValue.TabStop = false;
            this.lblGlycerolLastValue.Text = "300";
            this.lblGlycerolLastValue.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlycerolLastValue.Transparent = false;
            // 
            // transparentLabel15
            // 
            this.transparentLabel15.AutoSize = false;
            this.transparentLabel15.Blink = 0;
            this.transparentLabel15.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel15.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel15.Framed = true;
            this.transparentLabel15.Location = new System.Drawing.Point(56, 389);
            this.transparentLabel15.Name = "transparentLabel15";
            this.transparentLabel15.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel15.TabIndex = 17;
            this.transparentLabel15.TabStop = false;
            this.transparentLabel15.Text = "Glutamate";
            this.transparentLabel15.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel15.Transparent = false;
            // 
            // lblGlutamateCheck
            // 
            this.lblGlutamateCheck.AutoSize = false;
            this.lblGlutamateCheck.Blink = 0;
            this.lblGlutamateCheck.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlutamateCheck.FrameColor = System.Drawing.Color.Black;
            this.lblGlutamateCheck.Framed = true;
            this.lblGlutamateCheck.Location = new System.Drawing.Point(324, 389);
            this.lblGlutamateCheck.Name = "lblGlutamateCheck";
            this.lblGlutamateCheck.Size = new System.Drawing.Size(100, 32);
            this.lblGlutamateCheck.TabIndex = 18;
            this.lblGlutamateCheck.TabStop = false;
            this.lblGlutamateCheck.Text = "Pass";
            this.lblGlutamateCheck.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlutamateCheck.Transparent = false;
            // 
            // lblGlutamateLastValue
            // 
            this.lblGlutamateLastValue.AutoSize = false;
            this.lblGlutamateLastValue.Blink = 0;
            this.lblGlutamateLastValue.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlutamateLastValue.FrameColor = System.Drawing.Color.Black;
            this.lblGlutamateLastValue.Framed = true;
            this.lblGlutamateLastValue.Location = new System.Drawing.Point(228, 389);
            this.lblGlutamateLastValue.Name = "lblGlutamateLastValue";
            this.lblGlutamateLastValue.Size = new System.Drawing.Size(100, 32);
            this.lblGlutamateLastValue.TabIndex = 19;
            this.lblGlutamateLastValue.TabStop = false;
            this.lblGlutamateLastValue.Text = "456";
            this.lblGlutamateLastValue.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlutamateLastValue.Transparent = false;
            // 
            // tbGlucoseLow
            // 
            this.tbGlucoseLow.AcceptsTab = true;
            this.tbGlucoseLow.DiacriticCharacters = false;
            this.tbGlucoseLow.FolderProof = false;
            this.tbGlucoseLow.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlucoseLow.GreekCharacters = false;
            this.tbGlucoseLow.LastControl = this.tbGlutamateHigh;
            this.tbGlucoseLow.Location = new System.Drawing.Point(428, 261);
            this.tbGlucoseLow.Name = "tbGlucoseLow";
            this.tbGlucoseLow.NextControl = this.tbLactateLow;
            this.tbGlucoseLow.Numeric = true;
            this.tbGlucoseLow.RussianCharacters = false;
            this.tbGlucoseLow.Size = new System.Drawing.Size(101, 28);
            this.tbGlucoseLow.TabIndex = 9;
            this.tbGlucoseLow.Text = "1.17";
            this.tbGlucoseLow.theInputPanel = null;
            this.tbGlucoseLow.UpperCase = false;
            this.tbGlucoseLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlucoseLow.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlucoseLow.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlucoseLow.TextChanged += new System.EventHandler(this.tbGlucoseLow_TextChanged);
            // 
            // tbGlutamateHigh
            // 
            this.tbGlutamateHigh.AcceptsTab = true;
            this.tbGlutamateHigh.DiacriticCharacters = false;
            this.tbGlutamateHigh.FolderProof = false;
            this.tbGlutamateHigh.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlutamateHigh.GreekCharacters = false;
            this.tbGlutamateHigh.LastControl = this.tbGlycerolHigh;
            this.tbGlutamateHigh.Location = new System.Drawing.Point(636, 389);
            this.tbGlutamateHigh.Name = "tbGlutamateHigh";
            this.tbGlutamateHigh.NextControl = this.tbGlucoseLow;
            this.tbGlutamateHigh.Numeric = true;
            this.tbGlutamateHigh.RussianCharacters = false;
            this.tbGlutamateHigh.Size = new System.Drawing.Size(101, 28);
            this.tbGlutamateHigh.TabIndex = 23;
            this.tbGlutamateHigh.Text = "1.17";
            this.tbGlutamateHigh.theInputPanel = null;
            this.tbGlutamateHigh.UpperCase = false;
            this.tbGlutamateHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlutamateHigh.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlutamateHigh.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlutamateHigh.TextChanged += new System.EventHandler(this.tbGlutamateHigh_TextChanged);
            // 
            // tbGlycerolHigh
            // 
            this.tbGlycerolHigh.AcceptsTab = true;
            this.tbGlycerolHigh.DiacriticCharacters = false;
            this.tbGlycerolHigh.FolderProof = false;
            this.tbGlycerolHigh.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlycerolHigh.GreekCharacters = false;
            this.tbGlycerolHigh.LastControl = this.tbPyruvateHigh;
            this.tbGlycerolHigh.Location = new System.Drawing.Point(636, 357);
            this.tbGlycerolHigh.Name = "tbGlycerolHigh";
            this.tbGlycerolHigh.NextControl = this.tbGlutamateHigh;
            this.tbGlycerolHigh.Numeric = true;
            this.tbGlycerolHigh.RussianCharacters = false;
            this.tbGlycerolHigh.Size = new System.Drawing.Size(101, 28);
            this.tbGlycerolHigh.TabIndex = 20;
            this.tbGlycerolHigh.Text = "1.17";
            this.tbGlycerolHigh.theInputPanel = null;
            this.tbGlycerolHigh.UpperCase = false;
            this.tbGlycerolHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlycerolHigh.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlycerolHigh.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlycerolHigh.TextChanged += new System.EventHandler(this.tbGlycerolHigh_TextChanged);
            // 
            // tbPyruvateHigh
            // 
            this.tbPyruvateHigh.AcceptsTab = true;
            this.tbPyruvateHigh.DiacriticCharacters = false;
            this.tbPyruvateHigh.FolderProof = false;
            this.tbPyruvateHigh.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbPyruvateHigh.GreekCharacters = false;
            this.tbPyruvateHigh.LastControl = this.tbLactateHigh;
            this.tbPyruvateHigh.Location = new System.Drawing.Point(636, 325);
            this.tbPyruvateHigh.Name = "tbPyruvateHigh";
            this.tbPyruvateHigh.NextControl = this.tbGlycerolHigh;
            this.tbPyruvateHigh.Numeric = true;
            this.tbPyruvateHigh.RussianCharacters = false;
            this.tbPyruvateHigh.Size = new System.Drawing.Size(101, 28);
            this.tbPyruvateHigh.TabIndex = 17;
            this.tbPyruvateHigh.Text = "1.17";
            this.tbPyruvateHigh.theInputPanel = null;
            this.tbPyruvateHigh.UpperCase = false;
            this.tbPyruvateHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbPyruvateHigh.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbPyruvateHigh.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbPyruvateHigh.TextChanged += new System.EventHandler(this.tbPyruvateHigh_TextChanged);
            // 
            // tbLactateHigh
            // 
            this.tbLactateHigh.AcceptsTab = true;
            this.tbLactateHigh.DiacriticCharacters = false;
            this.tbLactateHigh.FolderProof = false;
            this.tbLactateHigh.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbLactateHigh.GreekCharacters = false;
            this.tbLactateHigh.LastControl = this.tbGlucoseHigh;
            this.tbLactateHigh.Location = new System.Drawing.Point(636, 293);
            this.tbLactateHigh.Name = "tbLactateHigh";
            this.tbLactateHigh.NextControl = this.tbPyruvateHigh;
            this.tbLactateHigh.Numeric = true;
            this.tbLactateHigh.RussianCharacters = false;
            this.tbLactateHigh.Size = new System.Drawing.Size(101, 28);
            this.tbLactateHigh.TabIndex = 14;
            this.tbLactateHigh.Text = "1.17";
            this.tbLactateHigh.theInputPanel = null;
            this.tbLactateHigh.UpperCase = false;
            this.tbLactateHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbLactateHigh.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbLactateHigh.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbLactateHigh.TextChanged += new System.EventHandler(this.tbLactateHigh_TextChanged);
            // 
            // tbGlucoseHigh
            // 
            this.tbGlucoseHigh.AcceptsTab = true;
            this.tbGlucoseHigh.DiacriticCharacters = false;
            this.tbGlucoseHigh.FolderProof = false;
            this.tbGlucoseHigh.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlucoseHigh.GreekCharacters = false;
            this.tbGlucoseHigh.LastControl = this.tbGlutamateNominal;
            this.tbGlucoseHigh.Location = new System.Drawing.Point(636, 261);
            this.tbGlucoseHigh.Name = "tbGlucoseHigh";
            this.tbGlucoseHigh.NextControl = this.tbLactateHigh;
            this.tbGlucoseHigh.Numeric = true;
            this.tbGlucoseHigh.RussianCharacters = false;
            this.tbGlucoseHigh.Size = new System.Drawing.Size(101, 28);
            this.tbGlucoseHigh.TabIndex = 11;
            this.tbGlucoseHigh.Text = "1.17";
            this.tbGlucoseHigh.theInputPanel = null;
            this.tbGlucoseHigh.UpperCase = false;
            this.tbGlucoseHigh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlucoseHigh.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlucoseHigh.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlucoseHigh.TextChanged += new System.EventHandler(this.tbGlucoseHigh_TextChanged);
            // 
            // tbGlutamateNominal
            // 
            this.tbGlutamateNominal.AcceptsTab = true;
            this.tbGlutamateNominal.DiacriticCharacters = false;
            this.tbGlutamateNominal.Enabled = false;
            this.tbGlutamateNominal.FolderProof = false;
            this.tbGlutamateNominal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlutamateNominal.GreekCharacters = false;
            this.tbGlutamateNominal.LastControl = this.tbGlycerolNominal;
            this.tbGlutamateNominal.Location = new System.Drawing.Point(532, 389);
            this.tbGlutamateNominal.Name = "tbGlutamateNominal";
            this.tbGlutamateNominal.NextControl = this.tbGlucoseHigh;
            this.tbGlutamateNominal.Numeric = true;
            this.tbGlutamateNominal.RussianCharacters = false;
            this.tbGlutamateNominal.Size = new System.Drawing.Size(101, 28);
            this.tbGlutamateNominal.TabIndex = 22;
            this.tbGlutamateNominal.Text = "1.17";
            this.tbGlutamateNominal.theInputPanel = null;
            this.tbGlutamateNominal.UpperCase = false;
            this.tbGlutamateNominal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlutamateNominal.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlutamateNominal.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlutamateNominal.TextChanged += new System.EventHandler(this.tbGlutamateNominal_TextChanged);
            // 
            // tbGlycerolNominal
            // 
            this.tbGlycerolNominal.AcceptsTab = true;
            this.tbGlycerolNominal.DiacriticCharacters = false;
            this.tbGlycerolNominal.Enabled = false;
            this.tbGlycerolNominal.FolderProof = false;
            this.tbGlycerolNominal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlycerolNominal.GreekCharacters = false;
            this.tbGlycerolNominal.LastControl = this.tbPyruvateNominal;
            this.tbGlycerolNominal.Location = new System.Drawing.Point(532, 357);
            this.tbGlycerolNominal.Name = "tbGlycerolNominal";
            this.tbGlycerolNominal.NextControl = this.tbGlutamateNominal;
            this.tbGlycerolNominal.Numeric = true;
            this.tbGlycerolNominal.RussianCharacters = false;
            this.tbGlycerolNominal.Size = new System.Drawing.Size(101, 28);
            this.tbGlycerolNominal.TabIndex = 19;
            this.tbGlycerolNominal.Text = "1.17";
            this.tbGlycerolNominal.theInputPanel = null;
            this.tbGlycerolNominal.UpperCase = false;
            this.tbGlycerolNominal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlycerolNominal.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlycerolNominal.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlycerolNominal.TextChanged += new System.EventHandler(this.tbGlycerolNominal_TextChanged);
            // 
            // tbPyruvateNominal
            // 
            this.tbPyruvateNominal.AcceptsTab = true;
            this.tbPyruvateNominal.DiacriticCharacters = false;
            this.tbPyruvateNominal.Enabled = false;
            this.tbPyruvateNominal.FolderProof = false;
            this.tbPyruvateNominal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbPyruvateNominal.GreekCharacters = false;
            this.tbPyruvateNominal.LastControl = this.tbLactateNominal;
            this.tbPyruvateNominal.Location = new System.Drawing.Point(532, 325);
            this.tbPyruvateNominal.Name = "tbPyruvateNominal";
            this.tbPyruvateNominal.NextControl = this.tbGlycerolNominal;
            this.tbPyruvateNominal.Numeric = true;
            this.tbPyruvateNominal.RussianCharacters = false;
            this.tbPyruvateNominal.Size = new System.Drawing.Size(101, 28);
            this.tbPyruvateNominal.TabIndex = 16;
            this.tbPyruvateNominal.Text = "1.17";
            this.tbPyruvateNominal.theInputPanel = null;
            this.tbPyruvateNominal.UpperCase = false;
            this.tbPyruvateNominal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbPyruvateNominal.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbPyruvateNominal.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbPyruvateNominal.TextChanged += new System.EventHandler(this.tbPyruvateNominal_TextChanged);
            // 
            // tbLactateNominal
            // 
            this.tbLactateNominal.AcceptsTab = true;
            this.tbLactateNominal.DiacriticCharacters = false;
            this.tbLactateNominal.Enabled = false;
            this.tbLactateNominal.FolderProof = false;
            this.tbLactateNominal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbLactateNominal.GreekCharacters = false;
            this.tbLactateNominal.LastControl = this.tbGlucoseNominal;
            this.tbLactateNominal.Location = new System.Drawing.Point(532, 293);
            this.tbLactateNominal.Name = "tbLactateNominal";
            this.tbLactateNominal.NextControl = this.tbPyruvateNominal;
            this.tbLactateNominal.Numeric = true;
            this.tbLactateNominal.RussianCharacters = false;
            this.tbLactateNominal.Size = new System.Drawing.Size(101, 28);
            this.tbLactateNominal.TabIndex = 13;
            this.tbLactateNominal.Text = "1.17";
            this.tbLactateNominal.theInputPanel = null;
            this.tbLactateNominal.UpperCase = false;
            this.tbLactateNominal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbLactateNominal.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbLactateNominal.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbLactateNominal.TextChanged += new System.EventHandler(this.tbLactateNominal_TextChanged);
            // 
            // tbGlucoseNominal
            // 
            this.tbGlucoseNominal.AcceptsTab = true;
            this.tbGlucoseNominal.DiacriticCharacters = false;
            this.tbGlucoseNominal.Enabled = false;
            this.tbGlucoseNominal.FolderProof = false;
            this.tbGlucoseNominal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlucoseNominal.GreekCharacters = false;
            this.tbGlucoseNominal.LastControl = this.tbGlutamateLow;
            this.tbGlucoseNominal.Location = new System.Drawing.Point(532, 261);
            this.tbGlucoseNominal.Name = "tbGlucoseNominal";
            this.tbGlucoseNominal.NextControl = this.tbLactateNominal;
            this.tbGlucoseNominal.Numeric = true;
            this.tbGlucoseNominal.RussianCharacters = false;
            this.tbGlucoseNominal.Size = new System.Drawing.Size(101, 28);
            this.tbGlucoseNominal.TabIndex = 10;
            this.tbGlucoseNominal.Text = "1.17";
            this.tbGlucoseNominal.theInputPanel = null;
            this.tbGlucoseNominal.UpperCase = false;
            this.tbGlucoseNominal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlucoseNominal.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlucoseNominal.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlucoseNominal.TextChanged += new System.EventHandler(this.tbGlucoseNominal_TextChanged);
            // 
            // tbGlutamateLow
            // 
            this.tbGlutamateLow.AcceptsTab = true;
            this.tbGlutamateLow.DiacriticCharacters = false;
            this.tbGlutamateLow.FolderProof = false;
            this.tbGlutamateLow.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlutamateLow.GreekCharacters = false;
            this.tbGlutamateLow.LastControl = this.tbGlycerolLow;
            this.tbGlutamateLow.Location = new System.Drawing.Point(428, 389);
            this.tbGlutamateLow.Name = "tbGlutamateLow";
            this.tbGlutamateLow.NextControl = this.tbGlucoseNominal;
            this.tbGlutamateLow.Numeric = true;
            this.tbGlutamateLow.RussianCharacters = false;
            this.tbGlutamateLow.Size = new System.Drawing.Size(101, 28);
            this.tbGlutamateLow.TabIndex = 21;
            this.tbGlutamateLow.Text = "1.17";
            this.tbGlutamateLow.theInputPanel = null;
            this.tbGlutamateLow.UpperCase = false;
            this.tbGlutamateLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlutamateLow.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlutamateLow.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlutamateLow.TextChanged += new System.EventHandler(this.tbGlutamateLow_TextChanged);
            // 
            // tbGlycerolLow
            // 
            this.tbGlycerolLow.AcceptsTab = true;
            this.tbGlycerolLow.DiacriticCharacters = false;
            this.tbGlycerolLow.FolderProof = false;
            this.tbGlycerolLow.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlycerolLow.GreekCharacters = false;
            this.tbGlycerolLow.LastControl = this.tbPyruvateLow;
            this.tbGlycerolLow.Location = new System.Drawing.Point(428, 357);
            this.tbGlycerolLow.Name = "tbGlycerolLow";
            this.tbGlycerolLow.NextControl = this.tbGlutamateLow;
            this.tbGlycerolLow.Numeric = true;
            this.tbGlycerolLow.RussianCharacters = false;
            this.tbGlycerolLow.Size = new System.Drawing.Size(101, 28);
            this.tbGlycerolLow.TabIndex = 18;
            this.tbGlycerolLow.Text = "1.17";
            this.tbGlycerolLow.theInputPanel = null;
            this.tbGlycerolLow.UpperCase = false;
            this.tbGlycerolLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlycerolLow.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbGlycerolLow.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbGlycerolLow.TextChanged += new System.EventHandler(this.tbGlycerolLow_TextChanged);
            // 
            // tbPyruvateLow
            // 
            this.tbPyruvateLow.AcceptsTab = true;
            this.tbPyruvateLow.DiacriticCharacters = false;
            this.tbPyruvateLow.FolderProof = false;
            this.tbPyruvateLow.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbPyruvateLow.GreekCharacters = false;
            this.tbPyruvateLow.LastControl = this.tbLactateLow;
            this.tbPyruvateLow.Location = new System.Drawing.Point(428, 325);
            this.tbPyruvateLow.Name = "tbPyruvateLow";
            this.tbPyruvateLow.NextControl = this.tbGlycerolLow;
            this.tbPyruvateLow.Numeric = true;
            this.tbPyruvateLow.RussianCharacters = false;
            this.tbPyruvateLow.Size = new System.Drawing.Size(101, 28);
            this.tbPyruvateLow.TabIndex = 15;
            this.tbPyruvateLow.Text = "1.17";
            this.tbPyruvateLow.theInputPanel = null;
            this.tbPyruvateLow.UpperCase = false;
            this.tbPyruvateLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbPyruvateLow.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbPyruvateLow.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbPyruvateLow.TextChanged += new System.EventHandler(this.tbPyruvateLow_TextChanged);
            // 
            // tbLactateLow
            // 
            this.tbLactateLow.AcceptsTab = true;
            this.tbLactateLow.DiacriticCharacters = false;
            this.tbLactateLow.FolderProof = false;
            this.tbLactateLow.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbLactateLow.GreekCharacters = false;
            this.tbLactateLow.LastControl = this.tbGlucoseLow;
            this.tbLactateLow.Location = new System.Drawing.Point(428, 293);
            this.tbLactateLow.Name = "tbLactateLow";
            this.tbLactateLow.NextControl = this.tbPyruvateLow;
            this.tbLactateLow.Numeric = true;
            this.tbLactateLow.RussianCharacters = false;
            this.tbLactateLow.Size = new System.Drawing.Size(101, 28);
            this.tbLactateLow.TabIndex = 12;
            this.tbLactateLow.Text = "1.17";
            this.tbLactateLow.theInputPanel = null;
            this.tbLactateLow.UpperCase = false;
            this.tbLactateLow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbLactateLow.Validating += new System.ComponentModel.CancelEventHandler(this.tbGlycerolNominal_Validating);
            this.tbLactateLow.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbLactateLow.TextChanged += new System.EventHandler(this.tbLactateLow_TextChanged);
            // 
            // btnCalculateNominalCL
            // 
            this.btnCalculateNominalCL.BackColorControl = null;
            this.btnCalculateNominalCL.Blink = 0;
            this.btnCalculateNominalCL.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnCalculateNominalCL.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnCalculateNominalCL.LastControl = null;
            this.btnCalculateNominalCL.Location = new System.Drawing.Point(636, 132);
            this.btnCalculateNominalCL.MultipleLines = true;
            this.btnCalculateNominalCL.Name = "btnCalculateNominalCL";
            this.btnCalculateNominalCL.NextControl = null;
            this.btnCalculateNominalCL.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCalculateNominalCL.NormalImage")));
            this.btnCalculateNominalCL.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCalculateNominalCL.PressedImage")));
            this.btnCalculateNominalCL.RepeatKey = false;
            this.btnCalculateNominalCL.Size = new System.Drawing.Size(112, 80);
            this.btnCalculateNominalCL.TabIndex = 1;
            this.btnCalculateNominalCL.TabStop = false;
            this.btnCalculateNominalCL.Text = "Calculate Nominal CL";
            this.btnCalculateNominalCL.Transparent = true;
            this.btnCalculateNominalCL.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnCalculateNominalCL.Visible = false;
            this.btnCalculateNominalCL.Click += new System.EventHandler(this.Click_btnCalculateNominalCL);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Silver;
            this.btnCancel.BackColorControl = null;
            this.btnCancel.Blink = 0;
            this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnCancel.LastControl = null;
            this.btnCancel.Location = new System.Drawing.Point(689, 551);
            this.btnCancel.MultipleLines = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NextControl = null;
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = null;
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Size = new System.Drawing.Size(99, 33);
            this.btnCancel.TabIndex = 47;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblGlutamateUnit
            // 
            this.lblGlutamateUnit.AutoSize = false;
            this.lblGlutamateUnit.Blink = 0;
            this.lblGlutamateUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlutamateUnit.FrameColor = System.Drawing.Color.Black;
            this.lblGlutamateUnit.Framed = true;
            this.lblGlutamateUnit.Location = new System.Drawing.Point(155, 389);
            this.lblGlutamateUnit.Name = "lblGlutamateUnit";
            this.lblGlutamateUnit.Size = new System.Drawing.Size(74, 32);
            this.lblGlutamateUnit.TabIndex = 67;
            this.lblGlutamateUnit.TabStop = false;
            this.lblGlutamateUnit.Text = "mmol/L";
            this.lblGlutamateUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlutamateUnit.Transparent = false;
            // 
            // lblGlycerolUnit
            // 
            this.lblGlycerolUnit.AutoSize = false;
            this.lblGlycerolUnit.Blink = 0;
            this.lblGlycerolUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlycerolUnit.FrameColor = System.Drawing.Color.Black;
            this.lblGlycerolUnit.Framed = true;
            this.lblGlycerolUnit.Location = new System.Drawing.Point(155, 357);
            this.lblGlycerolUnit.Name = "lblGlycerolUnit";
            this.lblGlycerolUnit.Size = new System.Drawing.Size(74, 32);
            this.lblGlycerolUnit.TabIndex = 68;
            this.lblGlycerolUnit.TabStop = false;
            this.lblGlycerolUnit.Text = "µmol/L";
            this.lblGlycerolUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlycerolUnit.Transparent = false;
            // 
            // lblPyruvateUnit
            // 
            this.lblPyruvateUnit.AutoSize = false;
            this.lblPyruvateUnit.Blink = 0;
            this.lblPyruvateUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPyruvateUnit.FrameColor = System.Drawing.Color.Black;
            this.lblPyruvateUnit.Framed = true;
            this.lblPyruvateUnit.Location = new System.Drawing.Point(155, 325);
            this.lblPyruvateUnit.Name = "lblPyruvateUnit";
            this.lblPyruvateUnit.Size = new System.Drawing.Size(74, 32);
            this.lblPyruvateUnit.TabIndex = 69;
            this.lblPyruvateUnit.TabStop = false;
            this.lblPyruvateUnit.Text = "µmol/L";
            this.lblPyruvateUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPyruvateUnit.Transparent = false;
            // 
            // lblLactateUnit
            // 
            this.lblLactateUnit.AutoSize = false;
            this.lblLactateUnit.Blink = 0;
            this.lblLactateUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLactateUnit.FrameColor = System.Drawing.Color.Black;
            this.lblLactateUnit.Framed = true;
            this.lblLactateUnit.Location = new System.Drawing.Point(155, 293);
            this.lblLactateUnit.Name = "lblLactateUnit";
            this.lblLactateUnit.Size = new System.Drawing.Size(74, 32);
            this.lblLactateUnit.TabIndex = 70;
            this.lblLactateUnit.TabStop = false;
            this.lblLactateUnit.Text = "mmol/L";
            this.lblLactateUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblLactateUnit.Transparent = false;
            // 
            // lblGlucoseUnit
            // 
            this.lblGlucoseUnit.AutoSize = false;
            this.lblGlucoseUnit.Blink = 0;
            this.lblGlucoseUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlucoseUnit.FrameColor = System.Drawing.Color.Black;
            this.lblGlucoseUnit.Framed = true;
            this.lblGlucoseUnit.Location = new System.Drawing.Point(155, 261);
            this.lblGlucoseUnit.Name = "lblGlucoseUnit";
            this.lblGlucoseUnit.Size = new System.Drawing.Size(74, 32);
            this.lblGlucoseUnit.TabIndex = 71;
            this.lblGlucoseUnit.TabStop = false;
            this.lblGlucoseUnit.Text = "mg/dL";
            this.lblGlucoseUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlucoseUnit.Transparent = false;
            // 
            // transparentLabel8
            // 
            this.transparentLabel8.AutoSize = false;
            this.transparentLabel8.Blink = 0;
            this.transparentLabel8.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel8.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.transparentLabel8.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel8.Framed = true;
            this.transparentLabel8.Location = new System.Drawing.Point(155, 229);
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.Size = new System.Drawing.Size(74, 32);
            this.transparentLabel8.TabIndex = 72;
            this.transparentLabel8.TabStop = false;
            this.transparentLabel8.Text = "Unit";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel8.Transparent = false;
            // 
            // pnlControlType
            // 
            this.pnlControlType.BackColor = System.Drawing.Color.DarkGray;
            this.pnlControlType.Controls.Add(this.rbElevated);
            this.pnlControlType.Controls.Add(this.rbLow);
            this.pnlControlType.Controls.Add(this.lblControlType);
            this.pnlControlType.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlControlType.Framed = true;
            this.pnlControlType.Location = new System.Drawing.Point(56, 434);
            this.pnlControlType.Name = "pnlControlType";
            this.pnlControlType.PenColor = System.Drawing.Color.Black;
            this.pnlControlType.Size = new System.Drawing.Size(166, 100);
            this.pnlControlType.Transparent = false;
            // 
            // rbElevated
            // 
            this.rbElevated.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.rbElevated.Location = new System.Drawing.Point(20, 72);
            this.rbElevated.Name = "rbElevated";
            this.rbElevated.Size = new System.Drawing.Size(100, 24);
            this.rbElevated.TabIndex = 37;
            this.rbElevated.Text = "Elevated";
            this.rbElevated.Click += new System.EventHandler(this.rbElevated_Click);
            this.rbElevated.CheckedChanged += new System.EventHandler(this.rbElevated_CheckedChanged);
            // 
            // rbLow
            // 
            this.rbLow.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.rbLow.Location = new System.Drawing.Point(20, 36);
            this.rbLow.Name = "rbLow";
            this.rbLow.Size = new System.Drawing.Size(100, 24);
            this.rbLow.TabIndex = 36;
            this.rbLow.Text = "Low";
            this.rbLow.Click += new System.EventHandler(this.rbLow_Click);
            this.rbLow.CheckedChanged += new System.EventHandler(this.rbLow_CheckedChanged);
            // 
            // transparentPanel1
            // 
            this.transparentPanel1.BackColor = System.Drawing.Color.DarkGray;
            this.transparentPanel1.Controls.Add(this.lblApplyInterval);
            this.transparentPanel1.Controls.Add(this.cbApplyInterval);
            this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel1.Framed = true;
            this.transparentPanel1.Location = new System.Drawing.Point(243, 435);
            this.transparentPanel1.Name = "transparentPanel1";
            this.transparentPanel1.PenColor = System.Drawing.Color.Black;
            this.transparentPanel1.Size = new System.Drawing.Size(286, 100);
            this.transparentPanel1.Transparent = false;
            // 
            // pnlBarcodeScanner
            // 
            this.pnlBarcodeScanner.BackColor = System.Drawing.Color.LightCyan;
            this.pnlBarcodeScanner.Controls.Add(this.lblPleaseScan);
            this.pnlBarcodeScanner.Controls.Add(this.lblBarcodeScanner);
            this.pnlBarcodeScanner.Controls.Add(this.tbBarcodeScanner);
            this.pnlBarcodeScanner.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.pnlBarcodeScanner.Framed = false;
            this.pnlBarcodeScanner.Location = new System.Drawing.Point(560, 434);
            this.pnlBarcodeScanner.Name = "pnlBarcodeScanner";
            this.pnlBarcodeScanner.PenColor = System.Drawing.Color.Black;
            this.pnlBarcodeScanner.Size = new System.Drawing.Size(228, 92);
            this.pnlBarcodeScanner.Transparent = false;
            // 
            // lblPleaseScan
            // 
            this.lblPleaseScan.AutoSize = false;
            this.lblPleaseScan.BackColor = System.Drawing.Color.LightCyan;
            this.lblPleaseScan.Blink = 0;
            this.lblPleaseScan.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblPleaseScan.FrameColor = System.Drawing.Color.Black;
            this.lblPleaseScan.Framed = false;
            this.lblPleaseScan.Location = new System.Drawing.Point(9, 64);
            this.lblPleaseScan.Name = "lblPleaseScan";
            this.lblPleaseScan.Size = new System.Drawing.Size(204, 25);
            this.lblPleaseScan.TabIndex = 28;
            this.lblPleaseScan.Text = "Please scan Interval";
            this.lblPleaseScan.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPleaseScan.Transparent = false;
            // 
            // lblBarcodeScanner
            // 
            this.lblBarcodeScanner.AutoSize = false;
            this.lblBarcodeScanner.BackColor = System.Drawing.Color.LightCyan;
            this.lblBarcodeScanner.Blink = 0;
            this.lblBarcodeScanner.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblBarcodeScanner.FrameColor = System.Drawing.Color.Black;
            this.lblBarcodeScanner.Framed = false;
            this.lblBarcodeScanner.Location = new System.Drawing.Point(1, 1);
            this.lblBarcodeScanner.Name = "lblBarcodeScanner";
            this.lblBarcodeScanner.Size = new System.Drawing.Size(212, 30);
            this.lblBarcodeScanner.TabIndex = 27;
            this.lblBarcodeScanner.Text = "Barcode Scanner";
            this.lblBarcodeScanner.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblBarcodeScanner.Transparent = false;
            // 
            // tbBarcodeScanner
            // 
            this.tbBarcodeScanner.AcceptsReturn = true;
            this.tbBarcodeScanner.AcceptsTab = true;
            this.tbBarcodeScanner.DiacriticCharacters = false;
            this.tbBarcodeScanner.FolderProof = false;
            this.tbBarcodeScanner.GreekCharacters = false;
            this.tbBarcodeScanner.LastControl = null;
            this.tbBarcodeScanner.Location = new System.Drawing.Point(0, 35);
            this.tbBarcodeScanner.MaxLength = 100;
            this.tbBarcodeScanner.Name = "tbBarcodeScanner";
            this.tbBarcodeScanner.NextControl = null;
            this.tbBarcodeScanner.Numeric = false;
            this.tbBarcodeScanner.RussianCharacters = false;
            this.tbBarcodeScanner.Size = new System.Drawing.Size(228, 23);
            this.tbBarcodeScanner.TabIndex = 26;
            this.tbBarcodeScanner.theInputPanel = null;
            this.tbBarcodeScanner.UpperCase = false;
            this.tbBarcodeScanner.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbBarcodeScanner_KeyUp);
            // 
            // lblLOTnumber
            // 
            this.lblLOTnumber.AutoSize = false;
            this.lblLOTnumber.Blink = 0;
            this.lblLOTnumber.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLOTnumber.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLOTnumber.FrameColor = System.Drawing.Color.Black;
            this.lblLOTnumber.Framed = true;
            this.lblLOTnumber.Location = new System.Drawing.Point(532, 170);
            this.lblLOTnumber.Name = "lblLOTnumber";
            this.lblLOTnumber.Size = new System.Drawing.Size(100, 28);
            this.lblLOTnumber.TabIndex = 76;
            this.lblLOTnumber.TabStop = false;
            this.lblLOTnumber.Text = "LOT";
            this.lblLOTnumber.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblLOTnumber.Transparent = false;
            // 
            // pnlGlucose
            // 
            this.pnlGlucose.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.pnlGlucose.Framed = false;
            this.pnlGlucose.Location = new System.Drawing.Point(530, 259);
            this.pnlGlucose.Name = "pnlGlucose";
            this.pnlGlucose.PenColor = System.Drawing.Color.Black;
            this.pnlGlucose.Size = new System.Drawing.Size(105, 33);
            this.pnlGlucose.Transparent = false;
            // 
            // pnlGlutamate
            // 
            this.pnlGlutamate.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.pnlGlutamate.Framed = false;
            this.pnlGlutamate.Location = new System.Drawing.Point(530, 387);
            this.pnlGlutamate.Name = "pnlGlutamate";
            this.pnlGlutamate.PenColor = System.Drawing.Color.Black;
            this.pnlGlutamate.Size = new System.Drawing.Size(105, 33);
            this.pnlGlutamate.Transparent = false;
            // 
            // pnlGlycerol
            // 
            this.pnlGlycerol.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.pnlGlycerol.Framed = false;
            this.pnlGlycerol.Location = new System.Drawing.Point(530, 355);
            this.pnlGlycerol.Name = "pnlGlycerol";
            this.pnlGlycerol.PenColor = System.Drawing.Color.Black;
            this.pnlGlycerol.Size = new System.Drawing.Size(105, 33);
            this.pnlGlycerol.Transparent = false;
            // 
            // pnlPyruvate
            // 
            this.pnlPyruvate.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.pnlPyruvate.Framed = false;
            this.pnlPyruvate.Location = new System.Drawing.Point(530, 323);
            this.pnlPyruvate.Name = "pnlPyruvate";
            this.pnlPyruvate.PenColor = System.Drawing.Color.Black;
            this.pnlPyruvate.Size = new System.Drawing.Size(105, 33);
            this.pnlPyruvate.Transparent = false;
            // 
            // pnlLactate
            // 
            this.pnlLactate.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.pnlLactate.Framed = false;
            this.pnlLactate.Location = new System.Drawing.Point(530, 291);
            this.pnlLactate.Name = "pnlLactate";
            this.pnlLactate.PenColor = System.Drawing.Color.Black;
            this.pnlLactate.Size = new System.Drawing.Size(105, 33);
            this.pnlLactate.Transparent = false;
            // 
            // sipManualLOT
            // 
            this.sipManualLOT.AcceptsTab = true;
            this.sipManualLOT.DiacriticCharacters = false;
            this.sipManualLOT.Enabled = false;
            this.sipManualLOT.FolderProof = false;
            this.sipManualLOT.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.sipManualLOT.GreekCharacters = false;
            this.sipManualLOT.LastControl = null;
            this.sipManualLOT.Location = new System.Drawing.Point(533, 198);
            this.sipManualLOT.Name = "sipManualLOT";
            this.sipManualLOT.NextControl = null;
            this.sipManualLOT.Numeric = false;
            this.sipManualLOT.RussianCharacters = false;
            this.sipManualLOT.Size = new System.Drawing.Size(98, 28);
            this.sipManualLOT.TabIndex = 88;
            this.sipManualLOT.theInputPanel = null;
            this.sipManualLOT.UpperCase = false;
            this.sipManualLOT.Validating += new System.ComponentModel.CancelEventHandler(this.sipManualLOT_Validating);
            this.sipManualLOT.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // FormControlLevels
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(798, 598);
            this.ControlBox = false;
            this.Controls.Add(this.sipManualLOT);
            this.Controls.Add(this.lblLOTnumber);
            this.Controls.Add(this.pnlBarcodeScanner);
            this.Controls.Add(this.transparentPanel1);
            this.Controls.Add(this.pnlControlType);
            this.Controls.Add(this.lblGlutamateUnit);
            this.Controls.Add(this.lblGlycerolUnit);
            this.Controls.Add(this.lblPyruvateUnit);
            this.Controls.Add(this.lblLactateUnit);
            this.Controls.Add(this.lblGlucoseUnit);
            this.Controls.Add(this.transparentLabel8);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnCalculateNominalCL);
            this.Controls.Add(this.tbGlutamateHigh);
            this.Controls.Add(this.tbGlutamateNominal);
            this.Controls.Add(this.tbGlutamateLow);
            this.Controls.Add(this.tbGlycerolHigh);
            this.Controls.Add(this.tbGlycerolNominal);
            this.Controls.Add(this.tbGlycerolLow);
            this.Controls.Add(this.tbPyruvateHigh);
            this.Controls.Add(this.tbPyruvateNominal);
            this.Controls.Add(this.tbPyruvateLow);
            this.Controls.Add(this.tbLactateHigh);
            this.Controls.Add(this.tbLactateNominal);
            this.Controls.Add(this.tbLactateLow);
            this.Controls.Add(this.tbGlucoseHigh);
            this.Controls.Add(this.tbGlucoseNominal);
            this.Controls.Add(this.tbGlucoseLow);
            this.Controls.Add(this.transparentLabel15);
            this.Controls.Add(this.lblGlutamateCheck);
            this.Controls.Add(this.lblGlutamateLastValue);
            this.Controls.Add(this.transparentLabel12);
            this.Controls.Add(this.lblGlycerolCheck);
            this.Controls.Add(this.lblGlycerolLastValue);
            this.Controls.Add(this.transparentLabel9);
            this.Controls.Add(this.lblPyruvateCheck);
            this.Controls.Add(this.lblPyruvateLastValue);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.lblLactateCheck);
            this.Controls.Add(this.lblLactateLastValue);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.lblGlucoseCheck);
            this.Controls.Add(this.lblGlucoseLastValue);
            this.Controls.Add(this.lblControlLevel);
            this.Controls.Add(this.lblHigh);
            this.Controls.Add(this.lblLow);
            this.Controls.Add(this.lblCheck);
            this.Controls.Add(this.lblLastValue);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pnlActivate);
            this.Controls.Add(this.pnlPrevent);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlGlucose);
            this.Controls.Add(this.lblNominal);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.pnlGlutamate);
            this.Controls.Add(this.pnlGlycerol);
            this.Controls.Add(this.pnlPyruvate);
            this.Controls.Add(this.pnlLactate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(1, 1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormControlLevels";
            this.Text = "FormControlLevels";
            this.Load += new System.EventHandler(this.FormControlLevels_Load);
            this.GotFocus += new System.EventHandler(this.FormControlLevels_GotFocus);
            // Mono raises no GotFocus on a form whose control takes the focus: run it when shown.
            this.VisibleChanged += new System.EventHandler(this.FormControlLevels_GotFocus);
            this.Click += new System.EventHandler(this.FormControlLevels_Click);
            this.pnlPrevent.ResumeLayout(false);
            this.pnlActivate.ResumeLayout(false);
            this.pnlControlType.ResumeLayout(false);
            this.transparentPanel1.ResumeLayout(false);
            this.pnlBarcodeScanner.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Enables or disables the ten Min and Max boxes only; the five Nominal boxes keep the
        /// disabled state the designer gives them, so nominals change only through computed or
        /// scanned values.
        /// </summary>
        private void SetEditProperties(bool enabled)
        {
            tbGlucoseHigh.Enabled = enabled;
            tbGlucoseLow.Enabled = enabled;
            tbLactateHigh.Enabled = enabled;
            tbLactateLow.Enabled = enabled;
            tbPyruvateHigh.Enabled = enabled;
            tbPyruvateLow.Enabled = enabled;
            tbGlycerolHigh.Enabled = enabled;
            tbGlycerolLow.Enabled = enabled;
            tbGlutamateHigh.Enabled = enabled;
            tbGlutamateLow.Enabled = enabled;
        }

        /// <summary>
        /// Entry point for the parent: it sets mode and editability before the base Show, so the
        /// form appears already locked when readOnly is true.
        /// </summary>
        internal void Show(bool onlyLevels, bool readOnly)
        {
            // The property setter also disables pnlPrevent and pnlActivate when only the levels
            // are to be edited.
            OnlyLevels = onlyLevels;
            // In read-only mode OK is hidden and Cancel is relabeled Close, so the only exit is
            // btnCancel_Click, which does not call SaveControlLevels.
            btnOK.Visible = !readOnly;
            cbApplyInterval.Enabled = !readOnly;
            SetEditProperties(!readOnly);

            if (readOnly)
            {
                btnCancel.Text = "Close";
            }
            else
            {
                btnCancel.Text = "Cancel";
            }

            // Refreshes the unit labels, which follow CLIA's unit setting and can differ between
            // showings.
            DoUpdate();

            // Load runs before the first display, filling the radio buttons and loading the Low
            // table.
            base.Show();
        }

        /// <summary>
        /// Commits the dialog: copies the radio and check-box choices into CLIA, persists the
        /// levels, reloads them and closes. Min, Nominal and Max edits need no copying here because
        /// each box's TextChanged handler has already written them into CLIA.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The four radio buttons share one panel, so at most one is checked; if none is, the
            // stored prevent selection is left unchanged.
            if (rbAnalyseAlways.Checked) CLIA.SetPreventSelection(PreventSelection.AnalyseAlways);
            else if (rbPreventNormalAnalyses.Checked) CLIA.SetPreventSelection(PreventSelection.PreventNormalAnalyses);
            else if (rbPreventBatchAnalyses.Checked) CLIA.SetPreventSelection(PreventSelection.PreventBatchAnalyses);
            else if (rbPreventBoth.Checked) CLIA.SetPreventSelection(PreventSelection.PreventBoth);

            // The normal-controls check box is hidden by the designer, but its state, loaded in
            // FormControlLevels_Load, is still written back.
            CLIA.SetActivateLowControlsCheck(cbActivateLowControlsCheck.Checked);
            CLIA.SetActivateNormalControlsCheck(cbActivateNormalControlsCheck.Checked);
            CLIA.SetActivateElevatedControlsCheck(cbActivateElevatedControlsCheck.Checked);

            // A failed save only shows a message; the method still goes on to UpdateControlLevels
            // and closes the form.
            if (!CLIA.SaveControlLevels(true))
            {
                System.Windows.Forms.MessageBox.Show("Control levels not saved in btnOK_Click");
            }

            CLIA.UpdateControlLevels();

            DoClose();
        }

        /// <summary>
        /// Single exit path for OK and Cancel. The parent's reference is cleared so it no longer
        /// holds this closed form, the input panel is hidden, and sound is re-enabled because
        /// scanner mode silences it while this form is open.
        /// </summary>
        public void DoClose()
        {
            formCLIA.theFormControlLevels = null;
            inputPanel1.Enabled = false;
            Sound.Silent = false;
            this.Close();
        }

        /// <summary>
        /// Does not call SaveControlLevels; it only calls CLIA.UpdateControlLevels before closing.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            CLIA.UpdateControlLevels();
            DoClose();
        }

        /// <summary>
        /// Runs once before first display: attaches the shared soft-input panel to every editable
        /// box, fills the interval list, refreshes CLIA's data, restores the saved settings, and
        /// finally selects Low, which loads the table.
        /// </summary>
        private void FormControlLevels_Load(object sender, System.EventArgs e)
        {
			// Each SIPTextBox needs this panel reference to show the panel; the designer leaves it
			// null.
			tbGlucoseLow.theInputPanel = inputPanel1;
			tbGlucoseNominal.theInputPanel = inputPanel1;
			tbGlucoseHigh.theInputPanel = inputPanel1;

			tbLactateLow.theInputPanel = inputPanel1;
			tbLactateNominal.theInputPanel = inputPanel1;
			tbLactateHigh.theInputPanel = inputPanel1;
			
			tbPyruvateLow.theInputPanel = inputPanel1;
			tbPyruvateNominal.theInputPanel = inputPanel1;
			tbPyruvateHigh.theInputPanel = inputPanel1;

			tbGlycerolLow.theInputPanel = inputPanel1;
			tbGlycerolNominal.theInputPanel = inputPanel1;
			tbGlycerolHigh.theInputPanel = inputPanel1;
			
			tbGlutamateLow.theInputPanel = inputPanel1;
			tbGlutamateNominal.theInputPanel = inputPanel1;
			tbGlutamateHigh.theInputPanel = inputPanel1;

            sipManualLOT.theInputPanel = inputPanel1;

			// These item texts are matched literally in cbApplyInterval_SelectedIndexChanged, so
			// renaming one here without changing that switch makes the choice do nothing.
			cbApplyInterval.Items.Clear();
			cbApplyInterval.Items.Add("5 %");
			cbApplyInterval.Items.Add("10 %");
			cbApplyInterval.Items.Add("15 %");
			cbApplyInterval.Items.Add("20 %");
			cbApplyInterval.Items.Add("Default");

			// Reloads nominal values, limits, last control and last sample into CLIA's static
			// state before any of it is copied into controls below.
			CLIA.UpdateNominalControlLevels();
            CLIA.UpdateControlLevels();
            CLIA.UpdateLastControl();
            CLIA.UpdateLastSample();

            // A PreventSelection value not listed here leaves every radio unchecked, and OK then
            // keeps the stored value.
            switch (CLIA.controlLevels.PreventSelection)
            {
                case PreventSelection.AnalyseAlways:
					rbAnalyseAlways.Checked = true;
                    break;
                case PreventSelection.PreventNormalAnalyses:
					rbPreventNormalAnalyses.Checked = true;
                    break;
				case PreventSelection.PreventBatchAnalyses:
					rbPreventBatchAnalyses.Checked = true;
                    break;
                case PreventSelection.PreventBoth:
					rbPreventBoth.Checked = true;
                    break;
            }
			// Setting Checked raises CheckStateChanged, which writes the same value back;
			// ControlLevelSelection is still -1 here, so no table refresh happens.
			cbActivateLowControlsCheck.Checked = CLIA.controlLevels.Low.ActivateControlsCheck;
			cbActivateNormalControlsCheck.Checked = CLIA.controlLevels.Normal.ActivateControlsCheck;
            cbActivateElevatedControlsCheck.Checked = CLIA.controlLevels.Elevated.ActivateControlsCheck;

            // Must come last: checking rbLow raises rbLow_CheckedChanged, which sets
            // ControlLevelSelection to 0 and fills every box for the Low level.
            rbLow.Checked = true;
        }

        /// <summary>
        /// Runs the level's own pass test for one analyte and writes Pass or Fail into that
        /// analyte's Check label. Analyte codes are bit values: 0x01 glucose, 0x02 lactate, 0x04
        /// pyruvate, 0x08 glycerol, 16 glutamate. Returns the code on pass and 0 on fail or for any
        /// other code, so results can be OR-ed into a mask; glucose and pyruvate passing together
        /// give 0x05.
        /// </summary>
        public int CheckControlLevel(Level level, int analyte)
        {
            int res = 0;

            switch (analyte)
            {
                case 0x01:
                    if (level.ControlsOK(analyte))
                    {
                        lblGlucoseCheck.Text = strPass;
                        res = analyte;
                    }
                    else
                    {
                        lblGlucoseCheck.Text = strFail;
                    }
                    break;
                case 0x02:
                    if (level.ControlsOK(analyte))
                    {
                        lblLactateCheck.Text = strPass;
                        res = analyte;
                    }
                    else
                    {
                        lblLactateCheck.Text = strFail;
                    }
                    break;
                case 0x04:
                    if (level.ControlsOK(analyte))
                    {
                        lblPyruvateCheck.Text = strPass;
                        res = analyte;
                    }
                    else
                    {
                        lblPyruvateCheck.Text = strFail;
                    }
                    break;
                case 0x08:
                    if (level.ControlsOK(analyte))
                    {
                        lblGlycerolCheck.Text = strPass;
                        res = analyte;
                    }
                    else
                    {
                        lblGlycerolCheck.Text = strFail;
                    }
                    break;
                case 16:
                    if (level.ControlsOK(analyte))
                    {
                        lblGlutamateCheck.Text = strPass;
                        res = analyte;
                    }
                    else
                    {
                        lblGlutamateCheck.Text = strFail;
                    }
                    break;
            }
            return res;
        }

        /// <summary>
        /// Refreshes all five Check labels for one level; the returned codes are discarded.
        /// </summary>
        private void CheckControlLevels(Level level)
        {
            CheckControlLevel(level, 0x01);
            CheckControlLevel(level, 0x02);
            CheckControlLevel(level, 0x04);
            CheckControlLevel(level, 0x08);
            CheckControlLevel(level, 16);
        }

        /// <summary>
        /// Copies each analyte's display unit from CLIA into the Unit column; no values are
        /// converted.
        /// </summary>
        private void DoUpdate()
        {
            lblGlucoseUnit.Text = CLIA.GetUnit("Glucose");
            lblLactateUnit.Text = CLIA.GetUnit("Lactate");
            lblPyruvateUnit.Text = CLIA.GetUnit("Pyruvate");
            lblGlycerolUnit.Text = CLIA.GetUnit("Glycerol");
            lblGlutamateUnit.Text = CLIA.GetUnit("Glutamate");
        }

        /// <summary>
        /// Fills the table for the level in ControlLevelSelection. Each Text assignment raises that
        /// box's TextChanged, which writes the value back into CLIA and reruns the check and
        /// warning; since Min is set before Nominal and Max, the final color of each analyte is
        /// decided when its Max line runs.
        /// </summary>
        private void UpdateControlLevelsInForm()
        {
            // Clears the interval choice so the combo shows no stale percent; the
            // SelectedIndexChanged handler returns on -1, so this recomputes nothing.
            cbApplyInterval.SelectedIndex = -1;
            // Any other value, such as the initial -1, leaves the table untouched.
            switch (ControlLevelSelection)
            {
                case 0:     lblControlLevel.Text = "Low";
                            CheckControlLevels(CLIA.controlLevels.Low);
                            // Last control results use four decimals, so 5.5 shows as 5.5000; the
                            // limits below use the plain F format and its default number of
                            // decimals.
                            lblGlucoseLastValue.Text = CLIA.controlLevels.Low.Last.Glucose.Value.ToString("F4");
                            lblLactateLastValue.Text = CLIA.controlLevels.Low.Last.Lactate.Value.ToString("F4");
                            lblPyruvateLastValue.Text = CLIA.controlLevels.Low.Last.Pyruvate.Value.ToString("F4");
                            lblGlycerolLastValue.Text = CLIA.controlLevels.Low.Last.Glycerol.Value.ToString("F4");
                            lblGlutamateLastValue.Text = CLIA.controlLevels.Low.Last.Glutamate.Value.ToString("F4");
                            // Writing the formatted value back through TextChanged stores the
                            // rounded text in CLIA when it parses; with two decimals, 4.567
                            // becomes 4.57.
                            tbGlucoseLow.Text = CLIA.controlLevels.Low.Min.Glucose.Value.ToString("F");
                            tbLactateLow.Text = CLIA.controlLevels.Low.Min.Lactate.Value.ToString("F");
                            tbPyruvateLow.Text = CLIA.controlLevels.Low.Min.Pyruvate.Value.ToString("F");
                            tbGlycerolLow.Text = CLIA.controlLevels.Low.Min.Glycerol.Value.ToString("F");
                            tbGlutamateLow.Text = CLIA.controlLevels.Low.Min.Glutamate.Value.ToString("F");
                            // Nominal values come from the separate nominalControlLevels store,
                            // not from controlLevels.
                            tbGlucoseNominal.Text = CLIA.nominalControlLevels.Low.Glucose.Value.ToString("F");
                            tbLactateNominal.Text = CLIA.nominalControlLevels.Low.Lactate.Value.ToString("F");
                            tbPyruvateNominal.Text = CLIA.nominalControlLevels.Low.Pyruvate.Value.ToString("F");
                            tbGlycerolNominal.Text = CLIA.nominalControlLevels.Low.Glycerol.Value.ToString("F");
                            tbGlutamateNominal.Text = CLIA.nominalControlLevels.Low.Glutamate.Value.ToString("F");
                            tbGlucoseHigh.Text = CLIA.controlLevels.Low.Max.Glucose.Value.ToString("F");
                            tbLactateHigh.Text = CLIA.controlLevels.Low.Max.Lactate.Value.ToString("F");
                            tbPyruvateHigh.Text = CLIA.controlLevels.Low.Max.Pyruvate.Value.ToString("F");
                            tbGlycerolHigh.Text = CLIA.controlLevels.Low.Max.Glycerol.Value.ToString("F");
                            tbGlutamateHigh.Text = CLIA.controlLevels.Low.Max.Glutamate.Value.ToString("F");
                            break;
                // Same fill as the Low case, reading the Normal level.
                case 1:     lblControlLevel.Text = "Normal";
                            CheckControlLevels(CLIA.controlLevels.Normal);
                            lblGlucoseLastValue.Text = CLIA.controlLevels.Normal.Last.Glucose.Value.ToString("F4");
                            lblLactateLastValue.Text = CLIA.controlLevels.Normal.Last.Lactate.Value.ToString("F4");
                            lblPyruvateLastValue.Text = CLIA.controlLevels.Normal.Last.Pyruvate.Value.ToString("F4");
                            lblGlycerolLastValue.Text = CLIA.controlLevels.Normal.Last.Glycerol.Value.ToString("F4");
                            lblGlutamateLastValue.Text = CLIA.controlLevels.Normal.Last.Glutamate.Value.ToString("F4");
                            tbGlucoseLow.Text = CLIA.controlLevels.Normal.Min.Glucose.Value.ToString("F");
                            tbLactateLow.Text = CLIA.controlLevels.Normal.Min.Lactate.Value.ToString("F");
                            tbPyruvateLow.Text = CLIA.controlLevels.Normal.Min.Pyruvate.Value.ToString("F");
                            tbGlycerolLow.Text = CLIA.controlLevels.Normal.Min.Glycerol.Value.ToString("F");
                            tbGlutamateLow.Text = CLIA.controlLevels.Normal.Min.Glutamate.Value.ToString("F");
                            tbGlucoseNominal.Text = CLIA.nominalControlLevels.Normal.Glucose.Value.ToString("F");
                            tbLactateNominal.Text = CLIA.nominalControlLevels.Normal.Lactate.Value.ToString("F");
                            tbPyruvateNominal.Text = CLIA.nominalControlLevels.Normal.Pyruvate.Value.ToString("F");
                            tbGlycerolNominal.Text = CLIA.nominalControlLevels.Normal.Glycerol.Value.ToString("F");
                            tbGlutamateNominal.Text = CLIA.nominalControlLevels.Normal.Glutamate.Value.ToString("F");
                            tbGlucoseHigh.Text = CLIA.controlLevels.Normal.Max.Glucose.Value.ToString("F");
                            tbLactateHigh.Text = CLIA.controlLevels.Normal.Max.Lactate.Value.ToString("F");
                            tbPyruvateHigh.Text = CLIA.controlLevels.Normal.Max.Pyruvate.Value.ToString("F");
                            tbGlycerolHigh.Text = CLIA.controlLevels.Normal.Max.Glycerol.Value.ToString("F");
                            tbGlutamateHigh.Text = CLIA.controlLevels.Normal.Max.Glutamate.Value.ToString("F");
                            break;
                // Same fill as the Low case, reading the Elevated level.
                case 2:     lblControlLevel.Text = "Elevated";
                            CheckControlLevels(CLIA.controlLevels.Elevated);
                            lblGlucoseLastValue.Text = CLIA.controlLevels.Elevated.Last.Glucose.Value.ToString("F4");
                            lblLactateLastValue.Text = CLIA.controlLevels.Elevated.Last.Lactate.Value.ToString("F4");
                            lblPyruvateLastValue.Text = CLIA.controlLevels.Elevated.Last.Pyruvate.Value.ToString("F4");
                            lblGlycerolLastValue.Text = CLIA.controlLevels.Elevated.Last.Glycerol.Value.ToString("F4");
                            lblGlutamateLastValue.Text = CLIA.controlLevels.Elevated.Last.Glutamate.Value.ToString("F4");
                            tbGlucoseLow.Text = CLIA.controlLevels.Elevated.Min.Glucose.Value.ToString("F");
                            tbLactateLow.Text = CLIA.controlLevels.Elevated.Min.Lactate.Value.ToString("F");
                            tbPyruvateLow.Text = CLIA.controlLevels.Elevated.Min.Pyruvate.Value.ToString("F");
                            tbGlycerolLow.Text = CLIA.controlLevels.Elevated.Min.Glycerol.Value.ToString("F");
                            tbGlutamateLow.Text = CLIA.controlLevels.Elevated.Min.Glutamate.Value.ToString("F");
                            tbGlucoseNominal.Text = CLIA.nominalControlLevels.Elevated.Glucose.Value.ToString("F");
                            tbLactateNominal.Text = CLIA.nominalControlLevels.Elevated.Lactate.Value.ToString("F");
                            tbPyruvateNominal.Text = CLIA.nominalControlLevels.Elevated.Pyruvate.Value.ToString("F");
                            tbGlycerolNominal.Text = CLIA.nominalControlLevels.Elevated.Glycerol.Value.ToString("F");
                            tbGlutamateNominal.Text = CLIA.nominalControlLevels.Elevated.Glutamate.Value.ToString("F");
                            tbGlucoseHigh.Text = CLIA.controlLevels.Elevated.Max.Glucose.Value.ToString("F");
                            tbLactateHigh.Text = CLIA.controlLevels.Elevated.Max.Lactate.Value.ToString("F");
                            tbPyruvateHigh.Text = CLIA.controlLevels.Elevated.Max.Pyruvate.Value.ToString("F");
                            tbGlycerolHigh.Text = CLIA.controlLevels.Elevated.Max.Glycerol.Value.ToString("F");
                            tbGlutamateHigh.Text = CLIA.controlLevels.Elevated.Max.Glutamate.Value.ToString("F");
                            break;
            }
        }

        /// <summary>
        /// Reopens the form without the setup done by Show(bool, bool); the mode and read-only
        /// state from the last Show stay as they were.
        /// </summary>
        public void DoShow(bool doUpdate)
        {
            if (doUpdate)
            {
                DoUpdate();
            }

            this.Show();
            // In scanner mode sound is muted and the scanner box takes focus, so the scanner's
            // keystrokes land there.
            if (formCLIA.useBarcodeScanner)
            {
                Sound.Silent = formCLIA.useBarcodeScanner;
                tbBarcodeScanner.Focus();
            }
        }

        /// <summary>
        /// Recomputes Min and Max of all five analytes as the nominal minus and plus the chosen
        /// percent. With 10 % and a nominal of 100: Min = 100 × 0.90 = 90.00 and Max = 100 × 1.10 =
        /// 110.00. Each write goes through TextChanged into CLIA.
        /// </summary>
        private void cbApplyInterval_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Start value only; each handled item sets its own percent.
            double interval = 0.10;

            // Index -1 comes from UpdateControlLevelsInForm clearing the choice and must not
            // trigger a recompute.
            if (cbApplyInterval.SelectedIndex < 0) return;

            switch (cbApplyInterval.SelectedItem.ToString())
            {
                case "5 %":       
                    interval = 0.05;
                    break;
                case "10 %":      
                    interval = 0.10;
                    break;
                case "15 %":      
                    interval = 0.15;
                    break;
                case "20 %":      
                    interval = 0.20;
                    break;
                // Default uses fixed per-analyte percents instead, and only when CliaLimitsCalc is
                // true; otherwise the boxes stay as they are.
                case "Default":
                    ApplyDefaultInterval();
                    return;
                // Unknown item text changes nothing.
                default:
                    return;
            }

            // All three levels share one formula; while ControlLevelSelection is still -1 nothing
            // is computed.
            switch (ControlLevelSelection)
            {
                case 0:
                case 1:
                case 2:
                    double nominal = InvariantParse.DoParse(tbGlucoseNominal.Text);
                    tbGlucoseLow.Text = (nominal * (1-interval)).ToString("F");
                    tbGlucoseHigh.Text = (nominal * (1+interval)).ToString("F");

                    nominal = InvariantParse.DoParse(tbLactateNominal.Text);
                    tbLactateLow.Text = (nominal * (1-interval)).ToString("F");
                    tbLactateHigh.Text = (nominal * (1+interval)).ToString("F");

                    nominal = InvariantParse.DoParse(tbPyruvateNominal.Text);
                    tbPyruvateLow.Text = (nominal * (1-interval)).ToString("F");
                    tbPyruvateHigh.Text = (nominal * (1+interval)).ToString("F");

                    nominal = InvariantParse.DoParse(tbGlycerolNominal.Text);
                    tbGlycerolLow.Text = (nominal * (1-interval)).ToString("F");
                    tbGlycerolHigh.Text = (nominal * (1+interval)).ToString("F");

                    nominal = InvariantParse.DoParse(tbGlutamateNominal.Text);
                    tbGlutamateLow.Text = (nominal * (1-interval)).ToString("F");
                    tbGlutamateHigh.Text = (nominal * (1+interval)).ToString("F");

                    break;
            }
        }

        /// <summary>
        /// Pushes the typed glucose Min into the shown level in CLIA and refreshes its Pass/Fail
        /// label. Errors are swallowed so text that does not parse never reaches CLIA, while
        /// SetWarning runs outside the try and can turn the panel yellow for such text.
        /// </summary>
        private void tbGlucoseLow_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    // The analyte name is taken from the level's own Min entry rather than a
                    // literal, unlike the Nominal handlers.
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Min.Glucose.Name, InvariantParse.DoParse(tbGlucoseLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x01);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Min.Glucose.Name, InvariantParse.DoParse(tbGlucoseLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x01);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Min.Glucose.Name, InvariantParse.DoParse(tbGlucoseLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x01);
                                break;
                }
            }
            catch { }
            SetWarning("GLU");
        }

        /// <summary>
        /// Same pattern as tbGlucoseLow_TextChanged, for lactate (code 0x02, warning key LAC).
        /// </summary>
        private void tbLactateLow_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Min.Lactate.Name, InvariantParse.DoParse(tbLactateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x02);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Min.Lactate.Name, InvariantParse.DoParse(tbLactateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x02);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Min.Lactate.Name, InvariantParse.DoParse(tbLactateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x02);
                                break;
                }
            }
            catch { }
            SetWarning("LAC");
        }

        /// <summary>
        /// Same pattern as tbGlucoseLow_TextChanged, for pyruvate (code 0x04, warning key PYR).
        /// </summary>
        private void tbPyruvateLow_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Min.Pyruvate.Name, InvariantParse.DoParse(tbPyruvateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x04);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Min.Pyruvate.Name, InvariantParse.DoParse(tbPyruvateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x04);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Min.Pyruvate.Name, InvariantParse.DoParse(tbPyruvateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x04);
                                break;
                }
            }
            catch { }
            SetWarning("PYR");
        }

        /// <summary>
        /// Same pattern as tbGlucoseLow_TextChanged, for glycerol (code 0x08, warning key GLY).
        /// </summary>
        private void tbGlycerolLow_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Min.Glycerol.Name, InvariantParse.DoParse(tbGlycerolLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x08);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Min.Glycerol.Name, InvariantParse.DoParse(tbGlycerolLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x08);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Min.Glycerol.Name, InvariantParse.DoParse(tbGlycerolLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x08);
                                break;
                }
            }
            catch { }
            SetWarning("GLY");
        }

        /// <summary>
        /// Same pattern as tbGlucoseLow_TextChanged, for glutamate (code 16, warning key GLT).
        /// </summary>
        private void tbGlutamateLow_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Min.Glutamate.Name, InvariantParse.DoParse(tbGlutamateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Low, 16);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Min.Glutamate.Name, InvariantParse.DoParse(tbGlutamateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Normal, 16);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Min.Glutamate.Name, InvariantParse.DoParse(tbGlutamateLow.Text), ControlLevelType.Min);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 16);
                                break;
                }
            }
            catch { }
            SetWarning("GLT");
        }

        /// <summary>
        /// Nominal edits are stored with literal analyte names and ControlLevelType.Nominal; no
        /// Pass/Fail check or warning follows, so the panel color catches up only on the next Min
        /// or Max change or SetWarningAll.
        /// </summary>
        private void tbGlucoseNominal_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", "Glucose", InvariantParse.DoParse(tbGlucoseNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", "Glucose", InvariantParse.DoParse(tbGlucoseNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", "Glucose", InvariantParse.DoParse(tbGlucoseNominal.Text), ControlLevelType.Nominal);
                                break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as the glucose nominal handler, for lactate.
        /// </summary>
        private void tbLactateNominal_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", "Lactate", InvariantParse.DoParse(tbLactateNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", "Lactate", InvariantParse.DoParse(tbLactateNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", "Lactate", InvariantParse.DoParse(tbLactateNominal.Text), ControlLevelType.Nominal);
                                break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as the glucose nominal handler, for pyruvate.
        /// </summary>
        private void tbPyruvateNominal_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", "Pyruvate", InvariantParse.DoParse(tbPyruvateNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", "Pyruvate", InvariantParse.DoParse(tbPyruvateNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", "Pyruvate", InvariantParse.DoParse(tbPyruvateNominal.Text), ControlLevelType.Nominal);
                                break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as the glucose nominal handler, for glycerol.
        /// </summary>
        private void tbGlycerolNominal_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", "Glycerol", InvariantParse.DoParse(tbGlycerolNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", "Glycerol", InvariantParse.DoParse(tbGlycerolNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", "Glycerol", InvariantParse.DoParse(tbGlycerolNominal.Text), ControlLevelType.Nominal);
                                break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as the glucose nominal handler, for glutamate.
        /// </summary>
        private void tbGlutamateNominal_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", "Glutamate", InvariantParse.DoParse(tbGlutamateNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", "Glutamate", InvariantParse.DoParse(tbGlutamateNominal.Text), ControlLevelType.Nominal);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", "Glutamate", InvariantParse.DoParse(tbGlutamateNominal.Text), ControlLevelType.Nominal);
                                break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Max counterpart of tbGlucoseLow_TextChanged: stores ControlLevelType.Max, rechecks
        /// glucose and updates its warning.
        /// </summary>
        private void tbGlucoseHigh_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Max.Glucose.Name, InvariantParse.DoParse(tbGlucoseHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x01);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Max.Glucose.Name, InvariantParse.DoParse(tbGlucoseHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x01);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Max.Glucose.Name, InvariantParse.DoParse(tbGlucoseHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x01);
                                break;
                }
            }
            catch { }
            SetWarning("GLU");
        }

        /// <summary>
        /// Max handler for lactate, same pattern as the glucose one.
        /// </summary>
        private void tbLactateHigh_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Max.Lactate.Name, InvariantParse.DoParse(tbLactateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x02);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Max.Lactate.Name, InvariantParse.DoParse(tbLactateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x02);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Max.Lactate.Name, InvariantParse.DoParse(tbLactateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x02);
                                break;
                }
            }
            catch { }
            SetWarning("LAC");
        }

        /// <summary>
        /// Max handler for pyruvate, same pattern as the glucose one.
        /// </summary>
        private void tbPyruvateHigh_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Max.Pyruvate.Name, InvariantParse.DoParse(tbPyruvateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x04);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Max.Pyruvate.Name, InvariantParse.DoParse(tbPyruvateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x04);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Max.Pyruvate.Name, InvariantParse.DoParse(tbPyruvateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x04);
                                break;
                }
            }
            catch { }
            SetWarning("PYR");
        }

        /// <summary>
        /// Max handler for glycerol, same pattern as the glucose one.
        /// </summary>
        private void tbGlycerolHigh_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Max.Glycerol.Name, InvariantParse.DoParse(tbGlycerolHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Low, 0x08);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Max.Glycerol.Name, InvariantParse.DoParse(tbGlycerolHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Normal, 0x08);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Max.Glycerol.Name, InvariantParse.DoParse(tbGlycerolHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 0x08);
                                break;
                }
            }
            catch { }
            SetWarning("GLY");
        }

        /// <summary>
        /// Max handler for glutamate, same pattern as the glucose one.
        /// </summary>
        private void tbGlutamateHigh_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                switch (ControlLevelSelection)
                {
                    case 0:     CLIA.SetControlLevel("Low", CLIA.controlLevels.Low.Max.Glutamate.Name, InvariantParse.DoParse(tbGlutamateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Low, 16);
                                break;
                    case 1:     CLIA.SetControlLevel("Normal", CLIA.controlLevels.Normal.Max.Glutamate.Name, InvariantParse.DoParse(tbGlutamateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Normal, 16);
                                break;
                    case 2:     CLIA.SetControlLevel("Elevated", CLIA.controlLevels.Elevated.Max.Glutamate.Name, InvariantParse.DoParse(tbGlutamateHigh.Text), ControlLevelType.Max);
                                CheckControlLevel(CLIA.controlLevels.Elevated, 16);
                                break;
                }
            }
            catch { }
            SetWarning("GLT");
        }

        /// <summary>
        /// Shared by all fifteen level boxes and the manual LOT box: shows the soft-input panel
        /// near the focused box and counts the focus as user activity.
        /// </summary>
        private void tb_GotFocus(object sender, System.EventArgs e)
        {
            if (sender is SIPTextBox)
            {
                SIPTextBox tb = sender as SIPTextBox;

                // Passes a position of form width minus panel width and box top minus panel
                // height, which puts the panel flush right and just above the box; with a form 798
                // wide, a panel 300 by 200 and a box top of 261, that is x 498, y 61.
                OS_Access.MoveSIPWindow(inputPanel1, this.Width - inputPanel1.Bounds.Width, tb.Top - inputPanel1.Bounds.Height);
                inputPanel1.Enabled = true;
                Click_btnRecordActivity(sender, e);
            }
        }

        /// <summary>
        /// Shared Validating handler for all fifteen level boxes despite its name: focus stays in a
        /// box whose text does not parse and may leave otherwise.
        /// </summary>
        private void tbGlycerolNominal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is SIPTextBox)
            {
                SIPTextBox tb = sender as SIPTextBox;
                try
                {
                    // The parsed value is discarded; only success or failure matters.
                    double dummy = InvariantParse.DoParse(tb.Text);
                    e.Cancel = false;
                }
                catch
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Clicking the form background moves focus away from the boxes, to the scanner box in
        /// scanner mode or to OK otherwise, and records activity.
        /// </summary>
        private void FormControlLevels_Click(object sender, System.EventArgs e)
        {
            if (formCLIA.useBarcodeScanner)
            {
                Sound.Silent = formCLIA.useBarcodeScanner;
                tbBarcodeScanner.Focus();
            }
            else btnOK.Focus();
            Click_btnRecordActivity(sender, e);
        }

        /// <summary>
        /// Writes the flag straight into CLIA (it is persisted only by OK) and, if Low is shown,
        /// rebuilds the table and its Pass/Fail labels.
        /// </summary>
        private void cbActivateLowControlsCheck_CheckStateChanged(object sender, EventArgs e)
        {
            CLIA.controlLevels.Low.ActivateControlsCheck = cbActivateLowControlsCheck.Checked;
            if (ControlLevelSelection == 0) UpdateControlLevelsInForm();
        }

        /// <summary>
        /// Same as the low handler, for the Normal level (selection 1).
        /// </summary>
        private void cbActivateNormalControlsCheck_CheckStateChanged(object sender, EventArgs e)
        {
            CLIA.controlLevels.Normal.ActivateControlsCheck = cbActivateNormalControlsCheck.Checked;
            if (ControlLevelSelection == 1) UpdateControlLevelsInForm();
        }

        /// <summary>
        /// Same as the low handler, for the Elevated level (selection 2).
        /// </summary>
        private void cbActivateElevatedControlsCheck_CheckStateChanged(object sender, EventArgs e)
        {
            CLIA.controlLevels.Elevated.ActivateControlsCheck = cbActivateElevatedControlsCheck.Checked;
            if (ControlLevelSelection == 2) UpdateControlLevelsInForm();
        }

        /// <summary>
        /// Builds a complete nominal-levels file from what is on screen: the glucose unit flag and
        /// LOT, then one section per level with nominals recalculated as the midpoint of Min and
        /// Max, so Min 90 and Max 110 give 100.00. It handles the shown level first, then switches
        /// the radio to the other of Low and Elevated and repeats, so the form ends on the other
        /// level.
        /// </summary>
        private void CalculateNominalCL()
        {
            // The LOT is upper-cased and must start with T; otherwise a T is prefixed, focus
            // returns to the box and nothing is calculated until the next press. For example,
            // 'abc' becomes 'TABC' on the first press and is accepted on the second; an empty box
            // becomes 'T'.
            sipManualLOT.Text = sipManualLOT.Text.ToUpper();
            if (sipManualLOT.Text.Equals("") || !sipManualLOT.Text.StartsWith("T"))
            {
                sipManualLOT.Text = "T" + sipManualLOT.Text;
                sipManualLOT.Focus();
                return;
            }
            // Suppresses SetWarning while the boxes are rewritten below.
            isScanning = true;
            readStrings.Clear();

            // The first line records which glucose unit the values are in, as CLIA's key name with
            // =1 for mg/dL and =0 otherwise.
            if (CLIA.GlucoseUnit.Equals(GlucoseUnitEnum.mg_dL))
                readStrings.Add(string.Format("{0}=1", CLIA.GlucoseUnitIsmg_per_dL));
            else
                readStrings.Add(string.Format("{0}=0", CLIA.GlucoseUnitIsmg_per_dL));
            
            if (!sipManualLOT.Text.StartsWith("T"))
                sipManualLOT.Text = "T" + sipManualLOT.Text;

            readStrings.Add(string.Format("LOT={0}", sipManualLOT.Text));

            // The (false, true) overload forces the midpoint calculation regardless of
            // CliaNominalCLCalc.
            ApplyDefaultInterval(false, true);
            AddRemainingStrings();
            // Switching the radio raises CheckedChanged, which reloads every box for the other
            // level from CLIA before its midpoint is taken.
            if (rbLow.Checked == true) rbElevated.Checked = true; else rbLow.Checked = true ;
            ApplyDefaultInterval(false, true);
            AddRemainingStrings();
            // Overwrites the nominal file with the collected lines.
            SaveNominalControlLevels();
            readStrings.Clear();
            NominalCLWarning = false;
            // In manual-LOT mode the button stays visible for further calculations.
            if (!CliaNominalCLManualCalc)
            {
                if (formCLIA.useBarcodeScanner) tbBarcodeScanner.Focus();
                btnCalculateNominalCL.Visible = false;
            }
            isScanning = false;
            // Clears isScanning and recolors all five warnings against the new nominals, which
            // also decides the button's visibility.
            SetWarningAll();
         }

        private void Click_btnCalculateNominalCL(object sender, EventArgs e)
        {
            CalculateNominalCL();
        }

        /// <summary>
        /// Shared handler that tells the parent the user is active; wired to the Click events of
        /// many controls.
        /// </summary>
        private void Click_btnRecordActivity(object sender, System.EventArgs e)
        {
            formCLIA.RecordActivity();
        }

        /// <summary>
        /// Key-press counterpart of Click_btnRecordActivity.
        /// </summary>
        private void KeyDown_RecordActivity(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            formCLIA.RecordActivity();
        }

        /// <summary>
        /// Used by the Default interval item: derives limits from nominals, and only when
        /// CliaLimitsCalc is true.
        /// </summary>
        private void ApplyDefaultInterval()
        {
            ApplyDefaultInterval(true);
        }

        /// <summary>
        /// Picks the gate flag by direction: limits-from-nominals obey CliaLimitsCalc,
        /// nominals-from-limits obey CliaNominalCLCalc.
        /// </summary>
        private void ApplyDefaultInterval(bool fromNominalValues)
        {
            if (fromNominalValues == false)
            {
                ApplyDefaultInterval(fromNominalValues, CliaNominalCLCalc);
            }
            else if (fromNominalValues == true)
            {
                ApplyDefaultInterval(fromNominalValues, CliaLimitsCalc);
            }
        }


        /// <summary>
        /// With fromNominalValues true, sets Min and Max from each nominal using fixed per-analyte
        /// percents; with false, sets each nominal to the midpoint of Min and Max. calculateOther
        /// false, or a selection of -1, makes it do nothing. Writes go through TextChanged into
        /// CLIA.
        /// </summary>
        private void ApplyDefaultInterval(bool fromNominalValues, bool calculateOther)
        {
            double low, high, nominal;
            // Glucose always uses 15 %; the variable is then changed for the other analytes, so
            // the order of the blocks below matters.
            double interval = 0.15;

            if (fromNominalValues)
            {
                if (calculateOther)
                {
                    switch (ControlLevelSelection)
                    {
                        // Low level: glucose ±15 %, all other analytes ±25 %. A lactate nominal of
                        // 2.00 gives Min 1.50 and Max 2.50.
                        case 0:
                            nominal = InvariantParse.DoParse(tbGlucoseNominal.Text);
                            tbGlucoseLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbGlucoseHigh.Text = (nominal * (1 + interval)).ToString("F");

                            interval = 0.25;
                            nominal = InvariantParse.DoParse(tbLactateNominal.Text);
                            tbLactateLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbLactateHigh.Text = (nominal * (1 + interval)).ToString("F");

                            nominal = InvariantParse.DoParse(tbGlycerolNominal.Text);
                            tbGlycerolLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbGlycerolHigh.Text = (nominal * (1 + interval)).ToString("F");

                            nominal = InvariantParse.DoParse(tbPyruvateNominal.Text);
                            tbPyruvateLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbPyruvateHigh.Text = (nominal * (1 + interval)).ToString("F");

                            nominal = InvariantParse.DoParse(tbGlutamateNominal.Text);
                            tbGlutamateLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbGlutamateHigh.Text = (nominal * (1 + interval)).ToString("F");
                            break;
                        // Normal and Elevated: glucose ±15 %, lactate ±20 %, the other three ±15
                        // %. A lactate nominal of 5.00 gives Min 4.00 and Max 6.00.
                        case 1:
                        case 2:
                            nominal = InvariantParse.DoParse(tbGlucoseNominal.Text);
                            tbGlucoseLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbGlucoseHigh.Text = (nominal * (1 + interval)).ToString("F");

                            interval = 0.20;
                            nominal = InvariantParse.DoParse(tbLactateNominal.Text);
                            tbLactateLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbLactateHigh.Text = (nominal * (1 + interval)).ToString("F");

                            interval = 0.15;
                            nominal = InvariantParse.DoParse(tbPyruvateNominal.Text);
                            tbPyruvateLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbPyruvateHigh.Text = (nominal * (1 + interval)).ToString("F");

                            nominal = InvariantParse.DoParse(tbGlycerolNominal.Text);
                            tbGlycerolLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbGlycerolHigh.Text = (nominal * (1 + interval)).ToString("F");

                            nominal = InvariantParse.DoParse(tbGlutamateNominal.Text);
                            tbGlutamateLow.Text = (nominal * (1 - interval)).ToString("F");
                            tbGlutamateHigh.Text = (nominal * (1 + interval)).ToString("F");
                            break;
                    }
                }
            }
            else
            {
                // Midpoint direction, the same for every level: Min 3.60 and Max 4.40 give a
                // nominal of 4.00.
                if (calculateOther)
                {
                    switch (ControlLevelSelection)
                    {
                        case 0:
                        case 1:
                        case 2:
                            low = InvariantParse.DoParse(tbGlucoseLow.Text);
                            high = InvariantParse.DoParse(tbGlucoseHigh.Text);
                            tbGlucoseNominal.Text = ((low + high) / 2).ToString("F");

                            low = InvariantParse.DoParse(tbLactateLow.Text);
                            high = InvariantParse.DoParse(tbLactateHigh.Text);
                            tbLactateNominal.Text = ((low + high) / 2).ToString("F");

                            low = InvariantParse.DoParse(tbPyruvateLow.Text);
                            high = InvariantParse.DoParse(tbPyruvateHigh.Text);
                            tbPyruvateNominal.Text = ((low + high) / 2).ToString("F");

                            low = InvariantParse.DoParse(tbGlycerolLow.Text);
                            high = InvariantParse.DoParse(tbGlycerolHigh.Text);
                            tbGlycerolNominal.Text = ((low + high) / 2).ToString("F");

                            low = InvariantParse.DoParse(tbGlutamateLow.Text);
                            high = InvariantParse.DoParse(tbGlutamateHigh.Text);
                            tbGlutamateNominal.Text = ((low + high) / 2).ToString("F");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Colors one analyte's nominal panel by how far the nominal lies from the midpoint of Min
        /// and Max: red beyond 10 %, green within, yellow when a box does not parse. Keys are GLU,
        /// LAC, PYR, GLY and GLT; any other key does nothing.
        /// </summary>
        private void SetWarning(string analyte)
        {
            // Skipped during scans and computed fills; SetWarningAll redoes all five afterwards.
            if (isScanning == true) return;

            double low = 0.0;
            double high = 0.0;
            double nominal = 0.0;
            double x = 0.0;
            switch (analyte)
            {
                case "GLU":
                    try
                    {
                        low = InvariantParse.DoParse(tbGlucoseLow.Text);
                        high = InvariantParse.DoParse(tbGlucoseHigh.Text);
                        nominal = InvariantParse.DoParse(tbGlucoseNominal.Text);
                        x = (low + high) / 2;
                        // Relative test nominal ÷ midpoint − 1. Min 90 and Max 110 give a midpoint
                        // of 100; a nominal of 105 gives 0.05 and green, 112 gives 0.12 and red. A
                        // zero midpoint with a nonzero nominal yields infinity and red; with a
                        // zero nominal it yields NaN, which fails the comparison and shows green.
                        if (Math.Abs(nominal / x - 1.0) > 0.1)
                        {
                            pnlGlucose.BackColor = Color.Red;
                            // Only ever set to true here; SetWarningAll resets it before a full
                            // pass so it reflects the current values.
                            NominalCLWarning = true;
                        }
                        else
                        {
                            pnlGlucose.BackColor = Color.Green;
                        }
                    }
                    catch
                    {
                        // A parse failure leaves NominalCLWarning unchanged.
                        pnlGlucose.BackColor = Color.Yellow;
                    }
                    break;
                case "LAC":
                    try
                    {
                        low = InvariantParse.DoParse(tbLactateLow.Text);
                        high = InvariantParse.DoParse(tbLactateHigh.Text);
                        nominal = InvariantParse.DoParse(tbLactateNominal.Text);
                        x = (low + high) / 2;
                        if (Math.Abs(nominal / x - 1.0) > 0.1)
                        {
                            pnlLactate.BackColor = Color.Red;
                            NominalCLWarning = true;
                        }
                        else
                        {
                            pnlLactate.BackColor = Color.Green;
                        }
                    }
                    catch
                    {
                        pnlLactate.BackColor = Color.Yellow;
                    }
                    break;
                case "PYR":
                    try
                    {
                        low = InvariantParse.DoParse(tbPyruvateLow.Text);
                        high = InvariantParse.DoParse(tbPyruvateHigh.Text);
                        nominal = InvariantParse.DoParse(tbPyruvateNominal.Text);
                        x = (low + high) / 2;
                        if (Math.Abs(nominal / x - 1.0) > 0.1)
                        {
                            pnlPyruvate.BackColor = Color.Red;
                            NominalCLWarning = true;
                        }
                        else
                        {
                            pnlPyruvate.BackColor = Color.Green;
                        }
                    }
                    catch
                    {
                        pnlPyruvate.BackColor = Color.Yellow;
                    }
                    break;
                case "GLY":
                    try
                    {
                        low = InvariantParse.DoParse(tbGlycerolLow.Text);
                        high = InvariantParse.DoParse(tbGlycerolHigh.Text);
                        nominal = InvariantParse.DoParse(tbGlycerolNominal.Text);
                        x = (low + high) / 2;
                        if (Math.Abs(nominal / x - 1.0) > 0.1)
                        {
                            pnlGlycerol.BackColor = Color.Red;
                            NominalCLWarning = true;
                        }
                        else
                        {
                            pnlGlycerol.BackColor = Color.Green;
                        }
                    }
                    catch
                    {
                        pnlGlycerol.BackColor = Color.Yellow;
                    }
                    break;
                case "GLT":
                    try
                    {
                        low = InvariantParse.DoParse(tbGlutamateLow.Text);
                        high = InvariantParse.DoParse(tbGlutamateHigh.Text);
                        nominal = InvariantParse.DoParse(tbGlutamateNominal.Text);
                        x = (low + high) / 2;
                        if (Math.Abs(nominal / x - 1.0) > 0.1)
                        {
                            pnlGlutamate.BackColor = Color.Red;
                            NominalCLWarning = true;
                        }
                        else
                        {
                            pnlGlutamate.BackColor = Color.Green;
                        }
                    }
                    catch
                    {
                        pnlGlutamate.BackColor = Color.Yellow;
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches the table to the Low level; the event also fires when the button is unchecked,
        /// which is ignored here.
        /// </summary>
        private void rbLow_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLow.Checked == true)
            {
                ControlLevelSelection = 0;
                UpdateControlLevelsInForm();
            }
        }

        /// <summary>
        /// Switches the table to the Elevated level; the control-type panel holds only Low and
        /// Elevated buttons.
        /// </summary>
        private void rbElevated_CheckedChanged(object sender, EventArgs e)
        {
            if (rbElevated.Checked == true)
            {
                ControlLevelSelection = 2;
                UpdateControlLevelsInForm();
            }
        }

        /// <summary>
        /// Lets the parent return focus to the scanner box; does nothing while the scanner panel is
        /// hidden.
        /// </summary>
        public void BarcodeScannerFocus()
        {
            if (pnlBarcodeScanner.Visible) tbBarcodeScanner.Focus();
        }

        /// <summary>
        /// Refreshes scanner-related UI each time the form gains focus or changes visibility: the
        /// current LOT from CLIA, the manual-LOT and Calculate controls, the scanner panel and its
        /// prompt, then focuses the scanner box.
        /// </summary>
        private void FormControlLevels_GotFocus(object sender, EventArgs e)
        {
            string lot = "";
            // GetLOT fills lot by reference; when it returns false the box keeps its previous
            // text.
            if (CLIA.GetLOT(ref lot)) sipManualLOT.Text = lot;

            // The manual LOT box is editable only when CliaNominalCLManualCalc is set.
            sipManualLOT.Enabled = CliaNominalCLManualCalc;
            pnlBarcodeScanner.Visible = formCLIA.useBarcodeScanner;
            btnCalculateNominalCL.Visible = CliaNominalCLManualCalc;
            Sound.Silent = formCLIA.useBarcodeScanner;

            // The prompt names the scan mode that tbBarcodeScanner_KeyUp will accept.
            if (CliaLimitsCalc)
                lblPleaseScan.Text = "Please scan Levels";
            else
                lblPleaseScan.Text = "Please scan Intervals";

            BarcodeScannerFocus();
        }

        /// <summary>
        /// Processes scanner input one line at a time: the scanner types characters into
        /// tbBarcodeScanner and ends with Enter (key 13), and every other key release returns
        /// without acting. Each handled line is cleared afterwards and focus stays in the box.
        /// </summary>
        private void tbBarcodeScanner_KeyUp(object sender, KeyEventArgs e)
        {
            // Set for the whole call so boxes filled from scanned values do not recolor warnings
            // one by one; the outer finally clears it.
            isScanning = true;
            try
            {
                // Empty text, such as a key release after the box was cleared, is ignored.
                if (tbBarcodeScanner.Text.Equals("")) return;
                int key = (int)e.KeyValue;
                if (key.Equals(13))
                {
                    // The current culture's currency decimal separator is what dots in scanned
                    // numbers are replaced with below.
                    string decimal_seperator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                    try
                    {
                        // A running nominal-levels scan takes every line, including BARCODE SCAN
                        // END, in ControlSamplesScan_Keyup.
                        if (IsControlSamplesScan)
                        {
                            ControlSamplesScan_Keyup(e);
                            return;
                        }
                        // Start marker of a nominal-levels scan: accepted only before such a scan
                        // runs and only when CliaLimitsCalc is set; otherwise the user is told to
                        // scan intervals.
                        if (rowCounter < 0 && tbBarcodeScanner.Text.ToUpper().Equals("NOMINAL CONTROL LEVELS"))
                        {
                            if (CliaLimitsCalc)
                            {
                                rowCounter = 0;
                                IsControlSamplesScan = true;
                            }
                            else
                            {
                                MessageBox.Show("Please scan Intervals instead");
                                MessageBoxAlreadyUp = true;
                                
                            }
                            return;
                        }
                        // End marker outside a nominal-levels scan: resets the session state and
                        // drops any collected lines without writing them.
                        if (tbBarcodeScanner.Text.ToUpper().Equals("BARCODE SCAN END"))
                        {
                            MessageBoxAlreadyUp = false;
                            rowCounter = -10;
                            IsControlSamplesScan = false;
                            readStrings.Clear();
                            return;
                        }
                        // In nominal-levels mode any other line is rejected, with the prompt shown
                        // once per session.
                        if (CliaLimitsCalc)
                        {
                            if (MessageBoxAlreadyUp == false)
                            {
                                MessageBox.Show("Please scan Levels instead");
                                MessageBoxAlreadyUp = true;
                            }
                            return;
                        }
                        // Interval scan from here on; dots are replaced so scanned numbers use the
                        // same separator as the current culture.
                        if (tbBarcodeScanner.Text.IndexOf(".") >= 0)
                            tbBarcodeScanner.Text = tbBarcodeScanner.Text.Replace(".", decimal_seperator);
                        // Level words are checked in this order, so a line containing both LOW and
                        // ELEVATED ends on Elevated. Checking a radio reloads the table for that
                        // level before the line's values are applied; NORMAL only records the
                        // mode.
                        if (tbBarcodeScanner.Text.ToUpper().IndexOf("LOW") >= 0)
                        {
                            intervalMode = CLIAModule.FormControlLevels.IntervalMode.Low;
                            rbLow.Checked = true;
                        }
                        if (tbBarcodeScanner.Text.ToUpper().IndexOf("ELEVATED") >= 0)
                        {
                            intervalMode = CLIAModule.FormControlLevels.IntervalMode.Elevated;
                            rbElevated.Checked = true;
                        }
                        if (tbBarcodeScanner.Text.ToUpper().IndexOf("NORMAL") >= 0)
                        {
                            intervalMode = CLIAModule.FormControlLevels.IntervalMode.Normal;
                        }
                        
                        // Splits the upper-cased line on the listed characters, and the number of
                        // parts selects the handling. 'GLUCOSE=90/110' gives GLUCOSE, 90 and 110
                        // and fills glucose Min and Max; lines with other part counts are ignored.
                        string[] words = tbBarcodeScanner.Text.ToUpper().Split(new char[] { '=', ')', 'é', 'à', '\'', '-', '/', '!' });

                        switch (words.Length)
                        {
                            case 2:
                                switch (words[0])
                                {
                                    // Two parts LOT=value: shows the LOT and starts readStrings
                                    // with the unit flag and LOT lines, as CalculateNominalCL
                                    // does.
                                    case "LOT":
                                        sipManualLOT.Text = words[1];
                                        if (CLIA.GlucoseUnit.Equals(GlucoseUnitEnum.mg_dL))
                                            readStrings.Add(string.Format("{0}=1", CLIA.GlucoseUnitIsmg_per_dL));
                                        else
                                            readStrings.Add(string.Format("{0}=0", CLIA.GlucoseUnitIsmg_per_dL));
                                        readStrings.Add(string.Format("LOT={0}", words[1]));
                                        break;
                                }
                                break;
                            // Three parts analyte=min/max fill that analyte's Min and Max; the
                            // writes reach CLIA through TextChanged for the level currently shown.
                            case 3:
                                switch (words[0])
                                {
                                    case "GLUCOSE":
                                        tbGlucoseLow.Text = words[1];
                                        tbGlucoseHigh.Text = words[2];
                                        break;
                                    case "LACTATE":
                                        tbLactateLow.Text = words[1];
                                        tbLactateHigh.Text = words[2];
                                        break;
                                    case "PYRUVATE":
                                        tbPyruvateLow.Text = words[1];
                                        tbPyruvateHigh.Text = words[2];
                                        break;
                                    case "GLYCEROL":
                                        tbGlycerolLow.Text = words[1];
                                        tbGlycerolHigh.Text = words[2];
                                        break;
                                    case "GLUTAMATE":
                                        tbGlutamateLow.Text = words[1];
                                        tbGlutamateHigh.Text = words[2];
                                        break;
                                    // UREA closes an interval scan and is acted on only after an
                                    // ELEVATED line has set intervalMode.
                                    case "UREA":
                                        if (intervalMode.Equals(CLIAModule.FormControlLevels.IntervalMode.Elevated))
                                        {
                                            // When enabled, nominals are computed as midpoints for
                                            // Elevated, then for Low, each section is appended,
                                            // and the file is written; otherwise the collected
                                            // lines are discarded.
                                            if (CliaNominalCLCalc)
                                            {
                                                // Radio changes reload the boxes from CLIA, so the
                                                // Elevated limits just scanned must already be
                                                // stored there by the TextChanged handlers.
                                                rbElevated.Checked = true;
                                                ApplyDefaultInterval(false);
                                                AddRemainingStrings();
                                                rbLow.Checked = true;
                                                ApplyDefaultInterval(false);
                                                AddRemainingStrings();
                                                SaveNominalControlLevels();
                                            }
                                            readStrings.Clear();
                                            // Recolors the warnings now that all values are in
                                            // place.
                                            SetWarningAll();
                                            MessageBoxAlreadyUp = false;
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    finally
                    {
                        tbBarcodeScanner.Text = "";
                        tbBarcodeScanner.Focus();
                    }
                }
            }
            finally
            {
                isScanning = false;
            }
        }

        /// <summary>
        /// Full warning pass: clears isScanning and NominalCLWarning, evaluates all five analytes,
        /// then shows the Calculate button if any is red or manual calculation is on.
        /// </summary>
        private void SetWarningAll()
        {
            isScanning = false;
            // Reset first, as SetWarning only ever sets the flag.
            NominalCLWarning = false;
            SetWarning("GLU");
            SetWarning("LAC");
            SetWarning("PYR");
            SetWarning("GLY");
            SetWarning("GLT");
            btnCalculateNominalCL.Visible = NominalCLWarning || CliaNominalCLManualCalc;
            if (formCLIA.useBarcodeScanner)
            {
                Sound.Silent = formCLIA.useBarcodeScanner;
                tbBarcodeScanner.Focus();
            }
        }

        /// <summary>
        /// Adds one section for the selected level. It holds the five nominals, then glucose again
        /// in both units. The mmol/L value is mg/dL ÷ 18.02; for example, 180.20 gives 10.00. When
        /// the unit setting is mmol/L, the box holds mmol/L and the mg/dL value is box × 18.02.
        /// </summary>
        private void AddRemainingStrings()
        {
            // Only an [Elevated] or [Low] header is written; whenever rbElevated is not checked
            // the section is labeled Low.
            if (rbElevated.Checked)
                readStrings.Add("[Elevated]");
            else
                readStrings.Add("[Low]");
            readStrings.Add(string.Format("{0}={1}", "Glucose", tbGlucoseNominal.Text));
            readStrings.Add(string.Format("{0}={1}", "Lactate", tbLactateNominal.Text));
            readStrings.Add(string.Format("{0}={1}", "Pyruvate", tbPyruvateNominal.Text));
            readStrings.Add(string.Format("{0}={1}", "Glycerol", tbGlycerolNominal.Text));
            readStrings.Add(string.Format("{0}={1}", "Glutamate", tbGlutamateNominal.Text));
            value = InvariantParse.DoParse(tbGlucoseNominal.Text);
            if (CLIA.GlucoseUnit.Equals(GlucoseUnitEnum.mg_dL))
            {
                readStrings.Add(string.Format("{0}={1}", CLIA.GlucosemMName, (value / 18.02).ToString("F")));
                readStrings.Add(string.Format("{0}={1}", CLIA.GlucosemgName, tbGlucoseNominal.Text));
            }
            else
            {
                readStrings.Add(string.Format("{0}={1}", CLIA.GlucosemMName, tbGlucoseNominal.Text));
                readStrings.Add(string.Format("{0}={1}", CLIA.GlucosemgName, (value * 18.02).ToString("F")));
            }
        }

        /// <summary>
        /// Handles one line of a nominal-levels scan: level words become section headers, LOT lines
        /// are kept and shown, BARCODE SCAN END writes the file and ends the session, and every
        /// other line is copied as is.
        /// </summary>
        private void ControlSamplesScan_Keyup(KeyEventArgs e)
        {
            try
            {
                // Before the start marker only NOMINAL CONTROL LEVELS is accepted, and it just
                // starts the count.
                if (rowCounter < 0)
                {
                    if (tbBarcodeScanner.Text.ToUpper().Equals("NOMINAL CONTROL LEVELS"))
                    {
                        rowCounter = 0;
                    }
                    return;
                }

                #region Replace characters in tbBarcodeScanner with correct characters
                tbBarcodeScanner.Text = tbBarcodeScanner.Text.Replace(")", "=");             // Scanned "GLUCOSE)Low" gives "GLUCOSE=Low"
                // Both substitutions are written back to the box, so the checks below and the
                // copied line see the corrected text.
                tbBarcodeScanner.Text = tbBarcodeScanner.Text.Replace("?", "_");
                #endregion

                // Tests run in this order on the whole line, so any line containing LOW anywhere
                // becomes the [Low] header, whatever else it holds.
                if (tbBarcodeScanner.Text.ToUpper().IndexOf("LOW") > -1) readStrings.Add("[Low]");
                else if (tbBarcodeScanner.Text.ToUpper().IndexOf("NORMAL") > -1) readStrings.Add("[Normal]");
                else if (tbBarcodeScanner.Text.ToUpper().IndexOf("ELEVATED") > -1) readStrings.Add("[Elevated]");
                else if (tbBarcodeScanner.Text.ToUpper().IndexOf("LOT") > -1)
                {
                    // The LOT line is written as scanned; the box shows it upper-cased without its
                    // first four characters, so 'LOT=T1234' shows 'T1234'.
                    readStrings.Add(tbBarcodeScanner.Text);
                    sipManualLOT.Text = tbBarcodeScanner.Text.ToUpper().Remove(0, 4);
                }
                else if (tbBarcodeScanner.Text.ToUpper().IndexOf("BARCODE SCAN END") > -1)
                {
                    // End of scan: ends the session, writes the collected lines to the nominal
                    // file and reloads nominals into CLIA.
                    rowCounter = -10;
                    IsControlSamplesScan = false;
                    MessageBoxAlreadyUp = false;
                    SaveNominalControlLevels();
                    CLIA.UpdateNominalControlLevels();
                    // With CliaLimitsCalc, limits are rebuilt from the new nominals for the shown
                    // level and, after switching the radio, for the other of Low and Elevated.
                    if (CliaLimitsCalc)
                    {
                        // Refills first so the nominal boxes hold the values just reloaded,
                        // because ApplyDefaultInterval reads nominals from the boxes.
                        UpdateControlLevelsInForm();
                        ApplyDefaultInterval(true);
                        if (rbLow.Checked == true) rbElevated.Checked = true; else rbLow.Checked = true ;
                        UpdateControlLevelsInForm();
                        ApplyDefaultInterval(true);
                    }
                    readStrings.Clear();
                    SetWarningAll();
                }
                else readStrings.Add(tbBarcodeScanner.Text);

                rowCounter++;

            }
            finally
            {
                tbBarcodeScanner.Text = "";
                tbBarcodeScanner.Focus();
            }
        }

        /// <summary>
        /// Writes readStrings to the nominal-levels ini file, replacing its contents. The glucose
        /// unit line is corrected to the unit CLIA now reports by keeping its first 22 characters
        /// and appending =1 for mg/dL or =0 for mmol/L. All errors are swallowed, and a failure
        /// midway keeps the lines already written.
        /// </summary>
        private void SaveNominalControlLevels()
        {
            try
            {
                using (StreamWriter sw = new StreamWriter("\\NAND Store\\MCU\\CLIA\\NominalControlLevels.ini"))
                {
                    string newString = "";
                    try
                    {
                        foreach (string readString in readStrings)
                        {
                            newString = readString;
                            // The unit line is recognized by this substring anywhere in it,
                            // ignoring case.
                            if (readString.ToUpper().IndexOf("GLUCOSEUNITIS") > -1)
                            {
                                if (readString.IndexOf("=1") > -1)
                                {
                                    if (CLIA.GetUnit("Glucose") == "mmol/L")
                                    {
                                        // A line ending in =1 while the unit is mmol/L is
                                        // rewritten with =0; a line already matching the unit is
                                        // copied unchanged.
                                        newString = readString.Substring(0, 22) + "=0";
                                    }
                                }
                                else
                                {
                                    if (CLIA.GetUnit("Glucose") == "mg/dL")
                                    {
                                        newString = readString.Substring(0, 22) + "=1";
                                    }
                                }
                            }
                            sw.WriteLine(newString);
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs after the Checked change has refilled the table, and recolors all warnings for the
        /// new level.
        /// </summary>
        private void rbElevated_Click(object sender, EventArgs e)
        {
            SetWarningAll();
            Click_btnRecordActivity(sender, e);
        }

        /// <summary>
        /// Same as rbElevated_Click, for the Low level.
        /// </summary>
        private void rbLow_Click(object sender, EventArgs e)
        {
            SetWarningAll();
            Click_btnRecordActivity(sender, e);
        }

        private void sipManualLOT_Validating(object sender, CancelEventArgs e)
        {
 
        }


    }
}
