using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core_Iscus;
using System.Runtime.InteropServices;


using MILEDEX.WinCEControls;


namespace IscusTest
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbUV;
		private System.Windows.Forms.RadioButton rbVIS;
		private System.Windows.Forms.RadioButton rbBlack;
		private System.Windows.Forms.Label labelWavelength;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnReagentHome;
		private System.Windows.Forms.Button buttonReagentSetIdle;
		private System.Windows.Forms.Button buttonStatusReagentRack;
		private System.Windows.Forms.RadioButton rbMix;
		private System.Windows.Forms.RadioButton rbAnalysis;
		private System.Windows.Forms.RadioButton rbLoad;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonIscusMix;
		private System.Windows.Forms.Button buttonMix;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button btnVialRackHome;
		/// <summary>
		/// Starts disabled, so only Open and Close can be chosen from the hatch panel.
		/// </summary>
		private System.Windows.Forms.RadioButton rbVialLock;
		private System.Windows.Forms.Button buttonVialSetIdle;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button buttonVialRackSpeed;
		/// <summary>
		/// Captioned "Close". rbVialLoad is captioned "Open".
		/// </summary>
		private System.Windows.Forms.RadioButton rbVialAnalysis;
		private System.Windows.Forms.RadioButton rbVialLoad;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Its GotFocus goes to panel4_GotFocus, and panelX's goes to panel6_GotFocus. Handler
		/// names do not match these panel names.
		/// </summary>
		private System.Windows.Forms.Panel panelCannula;
		private System.Windows.Forms.Panel panelX;
		private System.Windows.Forms.Button buttonZSetIdle;
		private System.Windows.Forms.Button buttonZSpeedRamp;
		private System.Windows.Forms.Button btnMoveToSensor;
		private System.Windows.Forms.Button btnStatusZ;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnMoveZToHome;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Z target in tenths of a millimetre, as label5 says. The designer allows -20000 to 20000,
		/// which is -2000.0 to 2000.0 mm. Negative targets are accepted here.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownZmm;
		private System.Windows.Forms.Button btnMoveZTo;
		private System.Windows.Forms.Button buttonXSetIdle;
		private System.Windows.Forms.Button buttonXSpeedRamp;
		private System.Windows.Forms.Button buttonMoveToDefinedPosition;
		private System.Windows.Forms.ComboBox comboBoxDefinedPosition;
		private System.Windows.Forms.Button btnStatusX;
		private System.Windows.Forms.Button btnMoveXToHome;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// X target in tenths of a millimetre, 0 to 30000, which is 0 to 3000.0 mm. No negative
		/// values, unlike Z.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownXmm;
		private System.Windows.Forms.Button btnMoveXTo;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnGoToCalibrator;
		/// <summary>
		/// Reagent number for Goto Reagent is limited to 1..5, matching Reagent1..Reagent5 in the
		/// defined-position list.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownGoToReagent;
		private System.Windows.Forms.Button btnGoToReagent;
		/// <summary>
		/// Vial number for Goto Vial is limited to 1..4, although the defined-position list and the
		/// status strip both go up to vial 16.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownGoToVial;
		private System.Windows.Forms.Button btnGoToVial;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Button buttonWasteSpeed;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// Flush volume in microlitres, 100 to 1000 in steps of 100, starting at 300.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownFlushVolume;
		private System.Windows.Forms.Button btnFlush;
		private System.Windows.Forms.Panel panelPipettingPump;
		private System.Windows.Forms.Button buttonPipettingSetIdle;
		private System.Windows.Forms.Button buttonStatusSyringePump;
		private System.Windows.Forms.Button buttonSyrSpeedRamp;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button btnEmptySyringe;
		/// <summary>
		/// Analysis pump volume, 0 to 1200, starting at 1000. The wash pump below allows up to
		/// 4000.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownAnalysisPump;
		private System.Windows.Forms.Button btnDispense;
		private System.Windows.Forms.Button btnAspirate;
		private System.Windows.Forms.Button btnGetReading;
		private System.Windows.Forms.Button btnStartReading;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// Sample factor, 125 to 100000 in steps of 10, starting at 1000.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownSampleFactor;
		private System.Windows.Forms.Button buttonGoToWashBin;
		private System.Windows.Forms.Button buttonGetBinaryIn;
		private System.Windows.Forms.Button buttonGetVersion;
		private System.Windows.Forms.Panel panelRinsePump;
		private System.Windows.Forms.Button buttonWashIdle;
		private System.Windows.Forms.Button buttonWashPumpStatus;
		private System.Windows.Forms.Button buttonWashSpeedRamp;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button buttonEmptyWash;
		private System.Windows.Forms.NumericUpDown numericUpDownWashPumpVolume;
		private System.Windows.Forms.Button buttonDispenseWash;
		private System.Windows.Forms.Button buttonAspirateWash;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.CheckBox checkBoxWashValve;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.Button buttonGetAnalogSignal;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ComboBox comboBoxSource;
		private System.Windows.Forms.Button buttonInitialize;
		private System.Windows.Forms.Button buttonCalibrate;
		private System.Windows.Forms.Panel panel14;
		private System.Windows.Forms.Button buttonReset;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button buttonMechanicalTest;
		private System.Windows.Forms.Button buttonPrint;

		// timer
		private System.DateTime loadTimePerformanceStart; 
		private System.DateTime loadTimePerformanceEnd; 
		
		private TimeSpan Interval;
		private DateTime Timestamp;
		private Decimal Elapsed;
		private System.Windows.Forms.Label labelSensorStatus;
		/// <summary>
		/// Ticks every 500 ms, so any polling it drives runs at most twice a second.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Panel panel15;
		/// <summary>
		/// This button's caption reads "Darker" and it starts disabled. The caption of
		/// buttonLCDDarker reads "Lighter". Go by the Text, not the field name, when wiring
		/// behaviour.
		/// </summary>
		private System.Windows.Forms.Button buttonLCDLighter;
		private System.Windows.Forms.Button buttonLCDDarker;
		private System.Windows.Forms.Label labelLCDBacklight;
		private System.Windows.Forms.CheckBox checkBoxAutoreadTemperature;
		private System.Windows.Forms.Button buttonLogAD;
		/// <summary>
		/// A fixed ruler of bit numbers, in groups of four, drawn above labelSensorStatus at the
		/// same x and width. The binary-in text needs to line up with the ruler, so keep both
		/// labels aligned.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Panel panelRecordMacro;
		private System.Windows.Forms.Button buttonPlayMacro;
		private System.Windows.Forms.Button buttonRecordMacro;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.CheckBox checkBoxBinaryIn;
		private System.Windows.Forms.NumericUpDown numericUpDownReagentLoadPosition;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.NumericUpDown numericUpDownVialLoadPosition;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.NumericUpDown numericUpDownMixPosition;
		private System.Windows.Forms.Button buttonRS232Test;
		private System.Windows.Forms.Button buttonResetPrinter;
		/// <summary>
		/// DTR, RTS, CTS and DSR boxes and the reset buttons are created hidden. CTS and DSR have
		/// no handler and act as indicators only.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxDTR;
		private System.Windows.Forms.CheckBox checkBoxRTS;
		private System.Windows.Forms.CheckBox checkBoxCTS;
		private System.Windows.Forms.CheckBox checkBoxDSR;
		private System.Windows.Forms.Button buttonResetRTS;
        private TransparentPanel transparentPanelReagentIndicators;
        /// <summary>
        /// Reagent indicators carry Position 1..8 and sit 20 px apart. Between 6 and 7 the gap is
        /// 28 px, which splits the strip into a group of six and a group of two.
        /// </summary>
        private ReagentVialStatus reagentVialStatus1;
        private ReagentVialStatus reagentVialStatus2;
        private ReagentVialStatus reagentVialStatus3;
        private ReagentVialStatus reagentVialStatus4;
        private ReagentVialStatus reagentVialStatus5;
        private ReagentVialStatus reagentVialStatus6;
        private ReagentVialStatus reagentVialStatus7;
        private ReagentVialStatus reagentVialStatus8;
        private TransparentPanel transparentPanelVials;
        /// <summary>
        /// Vial indicators are declared out of numeric order. Every one has Position 0, so VialNr
        /// (1..16) is what identifies each vial. Its x position rises with VialNr, with slightly
        /// wider gaps after vials 3, 8 and 12.
        /// </summary>
        private VialStatus vialStatus9;
        private VialStatus vialStatus10;
        private VialStatus vialStatus11;
        private VialStatus vialStatus12;
        private VialStatus vialStatus13;
        private VialStatus vialStatus14;
        private VialStatus vialStatus15;
        private VialStatus vialStatus16;
        private VialStatus vialStatus8;
        private VialStatus vialStatus7;
        private VialStatus vialStatus6;
        private VialStatus vialStatus5;
        private VialStatus vialStatus4;
        private VialStatus vialStatus1;
        private VialStatus vialStatus2;
        private VialStatus vialStatus3;
        private Label lblCycles;
        private CheckBox cbTemperatureSerial;
        private SIPTextBox textRemoteHost;
        private Button btnSetRemoteHost;
        private Button btnNoise;
		private Button btnShowTestImage;
		private Button btnSetXZGear;
		private Panel panelSetXZGear;
		private Label lblXZGear;
		private Button btnDevelopmentForm;

		#region initialize

		/// <summary>
		/// Builds every control. Controls are created first and all panels suspend layout, so child
		/// positions are applied in one pass at the closing ResumeLayout calls. A panel added
		/// without its SuspendLayout/ResumeLayout pair lays out on every child added.
		/// </summary>
		private void InitializeComponent()
		{
		    this.panel1 = new System.Windows.Forms.Panel();
            this.labelWavelength = new System.Windows.Forms.Label();
            this.rbUV = new System.Windows.Forms.RadioButton();
            this.rbVIS = new System.Windows.Forms.RadioButton();
            this.rbBlack = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnReagentHome = new System.Windows.Forms.Button();
            this.buttonReagentSetIdle = new System.Windows.Forms.Button();
            this.buttonStatusReagentRack = new System.Windows.Forms.Button();
            this.rbMix = new System.Windows.Forms.RadioButton();
            this.rbAnalysis = new System.Windows.Forms.RadioButton();
            this.rbLoad = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonIscusMix = new System.Windows.Forms.Button();
            this.buttonMix = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnVialRackHome = new System.Windows.Forms.Button();
            this.rbVialLock = new System.Windows.Forms.RadioButton();
            this.buttonVialSetIdle = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonVialRackSpeed = new System.Windows.Forms.Button();
            this.rbVialAnalysis = new System.Windows.Forms.RadioButton();
            this.rbVialLoad = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.panelCannula = new System.Windows.Forms.Panel();
            this.buttonZSetIdle = new System.Windows.Forms.Button();
            this.buttonZSpeedRamp = new System.Windows.Forms.Button();
            this.btnMoveToSensor = new System.Windows.Forms.Button();
            this.btnStatusZ = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.btnMoveZToHome = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownZmm = new System.Windows.Forms.NumericUpDown();
            this.btnMoveZTo = new System.Windows.Forms.Button();
            this.panelX = new System.Windows.Forms.Panel();
            this.buttonXSetIdle = new System.Windows.Forms.Button();
            this.buttonXSpeedRamp = new System.Windows.Forms.Button();
            this.buttonMoveToDefinedPosition = new System.Windows.Forms.Button();
            this.comboBoxDefinedPosition = new System.Windows.Forms.ComboBox();
            this.btnStatusX = new System.Windows.Forms.Button();
            this.btnMoveXToHome = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDownXmm = new System.Windows.Forms.NumericUpDown();
            this.btnMoveXTo = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnGoToCalibrator = new System.Windows.Forms.Button();
            this.numericUpDownGoToReagent = new System.Windows.Forms.NumericUpDown();
            this.btnGoToReagent = new System.Windows.Forms.Button();
            this.numericUpDownGoToVial = new System.Windows.Forms.NumericUpDown();
            this.btnGoToVial = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.buttonWasteSpeed = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDownFlushVolume = new System.Windows.Forms.NumericUpDown();
            this.btnFlush = new System.Windows.Forms.Button();
            this.panelPipettingPump = new System.Windows.Forms.Panel();
            this.buttonPipettingSetIdle = new System.Windows.Forms.Button();
            this.buttonStatusSyringePump = new System.Windows.Forms.Button();
            this.buttonSyrSpeedRamp = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.btnEmptySyringe = new System.Windows.Forms.Button();
            this.numericUpDownAnalysisPump = new System.Windows.Forms.NumericUpDown();
            this.btnDispense = new System.Windows.Forms.Button();
            this.btnAspirate = new System.Windows.Forms.Button();
            this.btnGetReading = new System.Windows.Forms.Button();
            this.btnStartReading = new System.Windows.Forms.Button();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDownSampleFactor = new System.Windows.Forms.NumericUpDown();
            this.buttonGoToWashBin = new System.Windows.Forms.Button();
            this.buttonGetBinaryIn = new System.Windows.Forms.Button();
            this.buttonGetVersion = new System.Windows.Forms.Button();
            this.panelRinsePump = new System.Windows.Forms.Panel();
            this.buttonWashIdle = new System.Windows.Forms.Button();
            this.buttonWashPumpStatus = new System.Windows.Forms.Button();
            this.buttonWashSpeedRamp = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.buttonEmptyWash = new System.Windows.Forms.Button();
            this.numericUpDownWashPumpVolume = new System.Windows.Forms.NumericUpDown();
            this.buttonDispenseWash = new System.Windows.Forms.Button();
            this.buttonAspirateWash = new System.Windows.Forms.Button();
            this.panel12 = new System.Windows.Forms.Panel();
            this.checkBoxWashValve = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.panel13 = new System.Windows.Forms.Panel();
            this.buttonGetAnalogSignal = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBoxSource = new System.Windows.Forms.ComboBox();
            this.buttonInitialize = new System.Windows.Forms.Button();
            this.buttonCalibrate = new System.Windows.Forms.Button();
            this.panel14 = new System.Windows.Forms.Panel();
            this.buttonReset = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.buttonMechanicalTest = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.labelSensorStatus = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.panel15 = new System.Windows.Forms.Panel();
            this.buttonLCDLighter = new System.Windows.Forms.Button();
            this.buttonLCDDarker = new System.Windows.Forms.Button();
            this.labelLCDBacklight = new System.Windows.Forms.Label();
            this.checkBoxAutoreadTemperature = new System.Windows.Forms.CheckBox();
            this.buttonLogAD = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.panelRecordMacro = new System.Windows.Forms.Panel();
            this.lblCycles = new System.Windows.Forms.Label();
            this.buttonPlayMacro = new System.Windows.Forms.Button();
            this.buttonRecordMacro = new System.Windows.Forms.Button();
            this.checkBoxBinaryIn = new System.Windows.Forms.CheckBox();
            this.numericUpDownReagentLoadPosition = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.numericUpDownVialLoadPosition = new System.Windows.Forms.NumericUpDown();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.numericUpDownMixPosition = new System.Windows.Forms.NumericUpDown();
            this.buttonRS232Test = new System.Windows.Forms.Button();
            this.buttonResetPrinter = new System.Windows.Forms.Button();
            this.checkBoxDTR = new System.Windows.Forms.CheckBox();
            this.checkBoxRTS = new System.Windows.Forms.CheckBox();
            this.checkBoxCTS = new System.Windows.Forms.CheckBox();
            this.checkBoxDSR = new System.Windows.Forms.CheckBox();
            this.buttonResetRTS = new System.Windows.Forms.Button();
            this.transparentPanelReagentIndicators = new MILEDEX.WinCEControls.TransparentPanel();
            this.reagentVialStatus1 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus2 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus3 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus4 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus5 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus6 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus7 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus8 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.transparentPanelVials = new MILEDEX.WinCEControls.TransparentPanel();
            this.vialStatus9 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus10 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus11 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus12 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus13 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus14 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus15 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus16 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus8 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus7 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus6 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus5 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus4 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus1 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus2 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus3 = new MILEDEX.WinCEControls.VialStatus();
            this.cbTemperatureSerial = new System.Windows.Forms.CheckBox();
            this.textRemoteHost = new MILEDEX.WinCEControls.SIPTextBox();
            this.btnSetRemoteHost = new System.Windows.Forms.Button();
            this.btnNoise = new System.Windows.Forms.Button();
            this.btnShowTestImage = new System.Windows.Forms.Button();
            this.btnSetXZGear = new System.Windows.Forms.Button();
            this.panelSetXZGear = new System.Windows.Forms.Panel();
            this.lblXZGear = new System.Windows.Forms.Label();
            this.btnDevelopmentForm = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelCannula.SuspendLayout();
            this.panelX.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panelPipettingPump.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panelRinsePump.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panelRecordMacro.SuspendLayout();
            this.panel4.SuspendLayout();
            this.transparentPanelReagentIndicators.SuspendLayout();
            this.transparentPanelVials.SuspendLayout();
            this.panelSetXZGear.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LavenderBlush;
            this.panel1.Controls.Add(this.labelWavelength);
            this.panel1.Controls.Add(this.rbUV);
            this.panel1.Controls.Add(this.rbVIS);
            this.panel1.Controls.Add(this.rbBlack);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(82, 104);
            // 
            // labelWavelength
            // 
            this.labelWavelength.Location = new System.Drawing.Point(0, 0);
            this.labelWavelength.Name = "labelWavelength";
            this.labelWavelength.Size = new System.Drawing.Size(84, 16);
            this.labelWavelength.Text = "Wavelength";
            this.labelWavelength.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rbUV
            // 
            this.rbUV.Location = new System.Drawing.Point(8, 72);
            this.rbUV.Name = "rbUV";
            this.rbUV.Size = new System.Drawing.Size(76, 24);
            this.rbUV.TabIndex = 1;
            this.rbUV.Text = "UV";
            this.rbUV.CheckedChanged += new System.EventHandler(this.rbUV_CheckedChanged);
            // 
            // rbVIS
            // 
            this.rbVIS.Location = new System.Drawing.Point(8, 48);
            this.rbVIS.Name = "rbVIS";
            this.rbVIS.Size = new System.Drawing.Size(76, 24);
            this.rbVIS.TabIndex = 2;
            this.rbVIS.Text = "VIS";
            this.rbVIS.CheckedChanged += new System.EventHandler(this.rbVIS_CheckedChanged);
            // 
            // rbBlack
            // 
            this.rbBlack.Checked = true;
            this.rbBlack.Location = new System.Drawing.Point(8, 24);
            this.rbBlack.Name = "rbBlack";
            this.rbBlack.Size = new System.Drawing.Size(76, 24);
            this.rbBlack.TabIndex = 3;
            this.rbBlack.Text = "Black";
            this.rbBlack.CheckedChanged += new System.EventHandler(this.rbBlack_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Linen;
            this.panel5.Controls.Add(this.label4);
            this.panel5.Location = new System.Drawing.Point(328, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(88, 104);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.Text = "Fan";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.AntiqueWhite;
            this.panel2.Controls.Add(this.btnReagentHome);
            this.panel2.Controls.Add(this.buttonReagentSetIdle);
            this.panel2.Controls.Add(this.buttonStatusReagentRack);
            this.panel2.Controls.Add(this.rbMix);
            this.panel2.Controls.Add(this.rbAnalysis);
            this.panel2.Controls.Add(this.rbLoad);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.buttonIscusMix);
            this.panel2.Controls.Add(this.buttonMix);
            this.panel2.Location = new System.Drawing.Point(75, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(116, 152);
            // 
            // btnReagentHome
            // 
            this.btnReagentHome.Location = new System.Drawing.Point(62, 80);
            this.btnReagentHome.Name = "btnReagentHome";
            this.btnReagentHome.Size = new System.Drawing.Size(48, 24);
            this.btnReagentHome.TabIndex = 1;
            this.btnReagentHome.Text = "Home";
            this.btnReagentHome.Click += new System.EventHandler(this.btnReagentHome_Click);
            // 
            // buttonReagentSetIdle
            // 
            this.buttonReagentSetIdle.Location = new System.Drawing.Point(48, 104);
            this.buttonReagentSetIdle.Name = "buttonReagentSetIdle";
            this.buttonReagentSetIdle.Size = new System.Drawing.Size(48, 24);
            this.buttonReagentSetIdle.TabIndex = 2;
            this.buttonReagentSetIdle.Text = "Idle";
            this.buttonReagentSetIdle.Click += new System.EventHandler(this.buttonReagentSetIdle_Click);
            // 
            // buttonStatusReagentRack
            // 
            this.buttonStatusReagentRack.Location = new System.Drawing.Point(0, 104);
            this.buttonStatusReagentRack.Name = "buttonStatusReagentRack";
            this.buttonStatusReagentRack.Size = new System.Drawing.Size(48, 24);
            this.buttonStatusReagentRack.TabIndex = 3;
            this.buttonStatusReagentRack.Text = "Status";
            this.buttonStatusReagentRack.Click += new System.EventHandler(this.buttonStatusReagentRack_Click);
            // 
            // rbMix
            // 
            this.rbMix.Location = new System.Drawing.Point(8, 64);
            this.rbMix.Name = "rbMix";
            this.rbMix.Size = new System.Drawing.Size(56, 24);
            this.rbMix.TabIndex = 4;
            this.rbMix.Text = "Mix";
            this.rbMix.CheckedChanged += new System.EventHandler(this.rbMix_CheckedChanged);
            // 
            // rbAnalysis
            // 
            this.rbAnalysis.Location = new System.Drawing.Point(8, 40);
            this.rbAnalysis.Name = "rbAnalysis";
            this.rbAnalysis.Size = new System.Drawing.Size(102, 24);
            this.rbAnalysis.TabIndex = 5;
            this.rbAnalysis.Text = "Vial Analysis";
            this.rbAnalysis.CheckedChanged += new System.EventHandler(this.rbAnalysis_CheckedChanged);
            // 
            // rbLoad
            // 
            this.rbLoad.Location = new System.Drawing.Point(8, 16);
            this.rbLoad.Name = "rbLoad";
            this.rbLoad.Size = new System.Drawing.Size(68, 24);
            this.rbLoad.TabIndex = 6;
            this.rbLoad.Text = "Load";
            this.rbLoad.CheckedChanged += new System.EventHandler(this.rbLoad_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.Text = "Reagent Rack";
            // 
            // buttonIscusMix
            // 
            this.buttonIscusMix.Location = new System.Drawing.Point(32, 128);
            this.buttonIscusMix.Name = "buttonIscusMix";
            this.buttonIscusMix.Size = new System.Drawing.Size(64, 20);
            this.buttonIscusMix.TabIndex = 8;
            this.buttonIscusMix.Text = "Iscus Mix";
            this.buttonIscusMix.Click += new System.EventHandler(this.buttonIscusMix_Click);
            // 
            // buttonMix
            // 
            this.buttonMix.Location = new System.Drawing.Point(0, 128);
            this.buttonMix.Name = "buttonMix";
            this.buttonMix.Size = new System.Drawing.Size(32, 20);
            this.buttonMix.TabIndex = 9;
            this.buttonMix.Text = "Mix";
            this.buttonMix.Click += new System.EventHandler(this.buttonMix_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Cornsilk;
            this.panel3.Controls.Add(this.btnVialRackHome);
            this.panel3.Controls.Add(this.rbVialLock);
            this.panel3.Controls.Add(this.buttonVialSetIdle);
            this.panel3.Controls.Add(this.button1);
            this.panel3.Controls.Add(this.buttonVialRackSpeed);
            this.panel3.Controls.Add(this.rbVialAnalysis);
            this.panel3.Controls.Add(this.rbVialLoad);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(190, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(138, 152);
            // 
            // btnVialRackHome
            // 
            this.btnVialRackHome.Location = new System.Drawing.Point(74, 104);
            this.btnVialRackHome.Name = "btnVialRackHome";
            this.btnVialRackHome.Size = new System.Drawing.Size(64, 24);
            this.btnVialRackHome.TabIndex = 0;
            this.btnVialRackHome.Text = "Home";
            this.btnVialRackHome.Click += new System.EventHandler(this.btnVialRackHome_Click);
            // 
            // rbVialLock
            // 
            this.rbVialLock.Enabled = false;
            this.rbVialLock.Location = new System.Drawing.Point(8, 72);
            this.rbVialLock.Name = "rbVialLock";
            this.rbVialLock.Size = new System.Drawing.Size(64, 24);
            this.rbVialLock.TabIndex = 1;
            this.rbVialLock.Text = "Lock";
            this.rbVialLock.CheckedChanged += new System.EventHandler(this.rbVialLock_CheckedChanged);
            // 
            // buttonVialSetIdle
            // 
            this.buttonVialSetIdle.Location = new System.Drawing.Point(66, 128);
            this.buttonVialSetIdle.Name = "buttonVialSetIdle";
            this.buttonVialSetIdle.Size = new System.Drawing.Size(72, 20);
            this.buttonVialSetIdle.TabIndex = 2;
            this.buttonVialSetIdle.Text = "Idle";
            this.buttonVialSetIdle.Click += new System.EventHandler(this.buttonVialSetIdle_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(2, 104);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 24);
            this.button1.TabIndex = 3;
            this.button1.Text = "Status";
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // buttonVialRackSpeed
            // 
            this.buttonVialRackSpeed.Location = new System.Drawing.Point(2, 128);
            this.buttonVialRackSpeed.Name = "buttonVialRackSpeed";
            this.buttonVialRackSpeed.Size = new System.Drawing.Size(64, 20);
            this.buttonVialRackSpeed.TabIndex = 4;
            this.buttonVialRackSpeed.Text = "Speed";
            this.buttonVialRackSpeed.Click += new System.EventHandler(this.buttonVialRackSpeed_Click);
            // 
            // rbVialAnalysis
            // 
            this.rbVialAnalysis.Location = new System.Drawing.Point(8, 48);
            this.rbVialAnalysis.Name = "rbVialAnalysis";
            this.rbVialAnalysis.Size = new System.Drawing.Size(64, 24);
            this.rbVialAnalysis.TabIndex = 5;
            this.rbVialAnalysis.Text = "Close";
            this.rbVialAnalysis.CheckedChanged += new System.EventHandler(this.rbVialAnalysis_CheckedChanged);
            // 
            // rbVialLoad
            // 
            this.rbVialLoad.Location = new System.Drawing.Point(8, 24);
            this.rbVialLoad.Name = "rbVialLoad";
            this.rbVialLoad.Size = new System.Drawing.Size(70, 24);
            this.rbVialLoad.TabIndex = 6;
            this.rbVialLoad.Text = "Open";
            this.rbVialLoad.CheckedChanged += new System.EventHandler(this.rbVialLoad_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.Text = "Hatch";
            // 
            // panelCannula
            // 
            this.panelCannula.BackColor = System.Drawing.Color.Gainsboro;
            this.panelCannula.Controls.Add(this.buttonZSetIdle);
            this.panelCannula.Controls.Add(this.buttonZSpeedRamp);
            this.panelCannula.Controls.Add(this.btnMoveToSensor);
            this.panelCannula.Controls.Add(this.btnStatusZ);
            this.panelCannula.Controls.Add(this.label6);
            this.panelCannula.Controls.Add(this.btnMoveZToHome);
            this.panelCannula.Controls.Add(this.label5);
            this.panelCannula.Controls.Add(this.numericUpDownZmm);
            this.panelCannula.Controls.Add(this.btnMoveZTo);
            this.panelCannula.Location = new System.Drawing.Point(6, 167);
            this.panelCannula.Name = "panelCannula";
            this.panelCannula.Size = new System.Drawing.Size(200, 120);
            this.panelCannula.GotFocus += new System.EventHandler(this.panel4_GotFocus);
            // 
            // buttonZSetIdle
            // 
            this.buttonZSetIdle.Location = new System.Drawing.Point(112, 96);
            this.buttonZSetIdle.Name = "buttonZSetIdle";
            this.buttonZSetIdle.Size = new System.Drawing.Size(72, 20);
            this.buttonZSetIdle.TabIndex = 0;
            this.buttonZSetIdle.Text = "Idle";
            this.buttonZSetIdle.Click += new System.EventHandler(this.buttonZSetIdle_Click);
            // 
            // buttonZSpeedRamp
            // 
            this.buttonZSpeedRamp.Location = new System.Drawing.Point(112, 72);
            this.buttonZSpeedRamp.Name = "buttonZSpeedRamp";
            this.buttonZSpeedRamp.Size = new System.Drawing.Size(85, 20);
            this.buttonZSpeedRamp.TabIndex = 1;
            this.buttonZSpeedRamp.Text = "Speed/Ramp";
            this.buttonZSpeedRamp.Click += new System.EventHandler(this.buttonZSpeedRamp_Click);
            // 
            // btnMoveToSensor
            // 
            this.btnMoveToSensor.Location = new System.Drawing.Point(8, 72);
            this.btnMoveToSensor.Name = "btnMoveToSensor";
            this.btnMoveToSensor.Size = new System.Drawing.Size(96, 24);
            this.btnMoveToSensor.TabIndex = 2;
            this.btnMoveToSensor.Text = "MoveToSensor";
            this.btnMoveToSensor.Click += new System.EventHandler(this.btnMoveToSensor_Click);
            // 
            // btnStatusZ
            // 
            this.btnStatusZ.Location = new System.Drawing.Point(112, 48);
            this.btnStatusZ.Name = "btnStatusZ";
            this.btnStatusZ.Size = new System.Drawing.Size(72, 24);
            this.btnStatusZ.TabIndex = 3;
            this.btnStatusZ.Text = "Status";
            this.btnStatusZ.Click += new System.EventHandler(this.btnStatusZ_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 16);
            this.label6.Text = "Cannula (Z)";
            // 
            // btnMoveZToHome
            // 
            this.btnMoveZToHome.Location = new System.Drawing.Point(8, 48);
            this.btnMoveZToHome.Name = "btnMoveZToHome";
            this.btnMoveZToHome.Size = new System.Drawing.Size(64, 24);
            this.btnMoveZToHome.TabIndex = 5;
            this.btnMoveZToHome.Text = "Home";
            this.btnMoveZToHome.Click += new System.EventHandler(this.btnMoveZToHome_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(136, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 20);
            this.label5.Text = "1/10 mm";
            // 
            // numericUpDownZmm
            // 
            this.numericUpDownZmm.Location = new System.Drawing.Point(80, 16);
            this.numericUpDownZmm.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numericUpDownZmm.Minimum = new decimal(new int[] {
            20000,
            0,
            0,
            -2147483648});
            this.numericUpDownZmm.Name = "numericUpDownZmm";
            this.numericUpDownZmm.Size = new System.Drawing.Size(56, 24);
            this.numericUpDownZmm.TabIndex = 7;
            this.numericUpDownZmm.ValueChanged += new System.EventHandler(this.numericUpDownZmm_ValueChanged);
            // 
            // btnMoveZTo
            // 
            this.btnMoveZTo.Location = new System.Drawing.Point(8, 16);
            this.btnMoveZTo.Name = "btnMoveZTo";
            this.btnMoveZTo.Size = new System.Drawing.Size(64, 24);
            this.btnMoveZTo.TabIndex = 8;
            this.btnMoveZTo.Text = "Move";
            this.btnMoveZTo.Click += new System.EventHandler(this.btnMoveZTo_Click);
            // 
            // panelX
            // 
            this.panelX.BackColor = System.Drawing.Color.Gainsboro;
            this.panelX.Controls.Add(this.buttonXSetIdle);
            this.panelX.Controls.Add(this.buttonXSpeedRamp);
            this.panelX.Controls.Add(this.buttonMoveToDefinedPosition);
            this.panelX.Controls.Add(this.comboBoxDefinedPosition);
            this.panelX.Controls.Add(this.btnStatusX);
            this.panelX.Controls.Add(this.btnMoveXToHome);
            this.panelX.Controls.Add(this.label8);
            this.panelX.Controls.Add(this.numericUpDownXmm);
            this.panelX.Controls.Add(this.btnMoveXTo);
            this.panelX.Controls.Add(this.label7);
            this.panelX.Location = new System.Drawing.Point(216, 152);
            this.panelX.Name = "panelX";
            this.panelX.Size = new System.Drawing.Size(200, 120);
            this.panelX.GotFocus += new System.EventHandler(this.panel6_GotFocus);
            // 
            // buttonXSetIdle
            // 
            this.buttonXSetIdle.Location = new System.Drawing.Point(8, 96);
            this.buttonXSetIdle.Name = "buttonXSetIdle";
            this.buttonXSetIdle.Size = new System.Drawing.Size(72, 20);
            this.buttonXSetIdle.TabIndex = 0;
            this.buttonXSetIdle.Text = "Idle";
            this.buttonXSetIdle.Click += new System.EventHandler(this.buttonXSetIdle_Click);
            // 
            // buttonXSpeedRamp
            // 
            this.buttonXSpeedRamp.Location = new System.Drawing.Point(104, 96);
            this.buttonXSpeedRamp.Name = "buttonXSpeedRamp";
            this.buttonXSpeedRamp.Size = new System.Drawing.Size(88, 20);
            this.buttonXSpeedRamp.TabIndex = 1;
            this.buttonXSpeedRamp.Text = "Speed/Ramp";
            this.buttonXSpeedRamp.Click += new System.EventHandler(this.buttonXSpeedRamp_Click);
            // 
            // buttonMoveToDefinedPosition
            // 
            this.buttonMoveToDefinedPosition.Location = new System.Drawing.Point(136, 72);
            this.buttonMoveToDefinedPosition.Name = "buttonMoveToDefinedPosition";
            this.buttonMoveToDefinedPosition.Size = new System.Drawing.Size(56, 20);
            this.buttonMoveToDefinedPosition.TabIndex = 2;
            this.buttonMoveToDefinedPosition.Text = "MoveTo";
            this.buttonMoveToDefinedPosition.Click += new System.EventHandler(this.buttonMoveToDefinedPosition_Click);
            // 
            // comboBoxDefinedPosition
            // 
            this.comboBoxDefinedPosition.Items.Add("Vial1");
            this.comboBoxDefinedPosition.Items.Add("Vial2");
            this.comboBoxDefinedPosition.Items.Add("Vial3");
            this.comboBoxDefinedPosition.Items.Add("Vial4");
            this.comboBoxDefinedPosition.Items.Add("Wash");
            this.comboBoxDefinedPosition.Items.Add("Calibrator");
            this.comboBoxDefinedPosition.Items.Add("Reagent1");
            this.comboBoxDefinedPosition.Items.Add("Reagent2");
            this.comboBoxDefinedPosition.Items.Add("Reagent3");
            this.comboBoxDefinedPosition.Items.Add("Reagent4");
            this.comboBoxDefinedPosition.Items.Add("Reagent5");
            this.comboBoxDefinedPosition.Items.Add("Extra reagent 1");
            this.comboBoxDefinedPosition.Items.Add("Extra reagent 2");
            this.comboBoxDefinedPosition.Items.Add("Vial 5");
            this.comboBoxDefinedPosition.Items.Add("Vial 6");
            this.comboBoxDefinedPosition.Items.Add("Vial 7");
            this.comboBoxDefinedPosition.Items.Add("Vial 8");
            this.comboBoxDefinedPosition.Items.Add("Vial 9");
            this.comboBoxDefinedPosition.Items.Add("Vial 10");
            this.comboBoxDefinedPosition.Items.Add("Vial 11");
            this.comboBoxDefinedPosition.Items.Add("Vial 12");
            this.comboBoxDefinedPosition.Items.Add("Vial 13");
            this.comboBoxDefinedPosition.Items.Add("Vial 14");
            this.comboBoxDefinedPosition.Items.Add("Vial 15");
            this.comboBoxDefinedPosition.Items.Add("Vial 16");
            this.comboBoxDefinedPosition.Location = new System.Drawing.Point(8, 72);
            this.comboBoxDefinedPosition.Name = "comboBoxDefinedPosition";
            this.comboBoxDefinedPosition.Size = new System.Drawing.Size(128, 23);
            this.comboBoxDefinedPosition.TabIndex = 3;
            // 
            // btnStatusX
            // 
            this.btnStatusX.Location = new System.Drawing.Point(112, 40);
            this.btnStatusX.Name = "btnStatusX";
            this.btnStatusX.Size = new System.Drawing.Size(72, 24);
            this.btnStatusX.TabIndex = 4;
            this.btnStatusX.Text = "Status";
            this.btnStatusX.Click += new System.EventHandler(this.btnStatusX_Click);
            // 
            // btnMoveXToHome
            // 
            this.btnMoveXToHome.Location = new System.Drawing.Point(8, 40);
            this.btnMoveXToHome.Name = "btnMoveXToHome";
            this.btnMoveXToHome.Size = new System.Drawing.Size(64, 24);
            this.btnMoveXToHome.TabIndex = 5;
            this.btnMoveXToHome.Text = "Home";
            this.btnMoveXToHome.Click += new System.EventHandler(this.btnMoveXToHome_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(144, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 20);
            this.label8.Text = "1/10 mm";
            // 
            // numericUpDownXmm
            // 
            this.numericUpDownXmm.Location = new System.Drawing.Point(80, 16);
            this.numericUpDownXmm.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.numericUpDownXmm.Name = "numericUpDownXmm";
            this.numericUpDownXmm.Size = new System.Drawing.Size(64, 24);
            this.numericUpDownXmm.TabIndex = 7;
            // 
            // btnMoveXTo
            // 
            this.btnMoveXTo.Location = new System.Drawing.Point(8, 16);
            this.btnMoveXTo.Name = "btnMoveXTo";
            this.btnMoveXTo.Size = new System.Drawing.Size(64, 24);
            this.btnMoveXTo.TabIndex = 8;
            this.btnMoveXTo.Text = "Move To";
            this.btnMoveXTo.Click += new System.EventHandler(this.btnMoveXTo_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 16);
            this.label7.Text = "X";
            // 
            // btnGoToCalibrator
            // 
            this.btnGoToCalibrator.Location = new System.Drawing.Point(16, 336);
            this.btnGoToCalibrator.Name = "btnGoToCalibrator";
            this.btnGoToCalibrator.Size = new System.Drawing.Size(107, 23);
            this.btnGoToCalibrator.TabIndex = 39;
            this.btnGoToCalibrator.Text = "Goto Calibrator";
            this.btnGoToCalibrator.Click += new System.EventHandler(this.btnGoToCalibrator_Click);
            // 
            // numericUpDownGoToReagent
            // 
            this.numericUpDownGoToReagent.Location = new System.Drawing.Point(265, 304);
            this.numericUpDownGoToReagent.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownGoToReagent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGoToReagent.Name = "numericUpDownGoToReagent";
            this.numericUpDownGoToReagent.Size = new System.Drawing.Size(48, 24);
            this.numericUpDownGoToReagent.TabIndex = 40;
            this.numericUpDownGoToReagent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnGoToReagent
            // 
            this.btnGoToReagent.Location = new System.Drawing.Point(161, 304);
            this.btnGoToReagent.Name = "btnGoToReagent";
            this.btnGoToReagent.Size = new System.Drawing.Size(98, 23);
            this.btnGoToReagent.TabIndex = 41;
            this.btnGoToReagent.Text = "Goto Reagent";
            this.btnGoToReagent.Click += new System.EventHandler(this.btnGoToReagent_Click);
            // 
            // numericUpDownGoToVial
            // 
            this.numericUpDownGoToVial.Location = new System.Drawing.Point(104, 304);
            this.numericUpDownGoToVial.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownGoToVial.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGoToVial.Name = "numericUpDownGoToVial";
            this.numericUpDownGoToVial.Size = new System.Drawing.Size(40, 24);
            this.numericUpDownGoToVial.TabIndex = 42;
            this.numericUpDownGoToVial.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnGoToVial
            // 
            this.btnGoToVial.Location = new System.Drawing.Point(16, 304);
            this.btnGoToVial.Name = "btnGoToVial";
            this.btnGoToVial.Size = new System.Drawing.Size(72, 20);
            this.btnGoToVial.TabIndex = 43;
            this.btnGoToVial.Text = "Goto Vial";
            this.btnGoToVial.Click += new System.EventHandler(this.btnGoToVial_Click);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.MintCream;
            this.panel7.Controls.Add(this.buttonWasteSpeed);
            this.panel7.Controls.Add(this.label10);
            this.panel7.Controls.Add(this.label9);
            this.panel7.Controls.Add(this.numericUpDownFlushVolume);
            this.panel7.Controls.Add(this.btnFlush);
            this.panel7.Location = new System.Drawing.Point(416, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(96, 104);
            // 
            // buttonWasteSpeed
            // 
            this.buttonWasteSpeed.Location = new System.Drawing.Point(16, 80);
            this.buttonWasteSpeed.Name = "buttonWasteSpeed";
            this.buttonWasteSpeed.Size = new System.Drawing.Size(72, 20);
            this.buttonWasteSpeed.TabIndex = 0;
            this.buttonWasteSpeed.Text = "Speed";
            this.buttonWasteSpeed.Click += new System.EventHandler(this.buttonWasteSpeed_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(90, 16);
            this.label10.Text = "Waste pump";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(72, 56);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(18, 23);
            this.label9.Text = "ul";
            // 
            // numericUpDownFlushVolume
            // 
            this.numericUpDownFlushVolume.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownFlushVolume.Location = new System.Drawing.Point(8, 56);
            this.numericUpDownFlushVolume.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownFlushVolume.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownFlushVolume.Name = "numericUpDownFlushVolume";
            this.numericUpDownFlushVolume.Size = new System.Drawing.Size(56, 24);
            this.numericUpDownFlushVolume.TabIndex = 3;
            this.numericUpDownFlushVolume.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // btnFlush
            // 
            this.btnFlush.Location = new System.Drawing.Point(8, 32);
            this.btnFlush.Name = "btnFlush";
            this.btnFlush.Size = new System.Drawing.Size(72, 20);
            this.btnFlush.TabIndex = 4;
            this.btnFlush.Text = "Run";
            this.btnFlush.Click += new System.EventHandler(this.btnFlush_Click);
            // 
            // panelPipettingPump
            // 
            this.panelPipettingPump.BackColor = System.Drawing.Color.Gainsboro;
            this.panelPipettingPump.Controls.Add(this.buttonPipettingSetIdle);
            this.panelPipettingPump.Controls.Add(this.buttonStatusSyringePump);
            this.panelPipettingPump.Controls.Add(this.buttonSyrSpeedRamp);
            this.panelPipettingPump.Controls.Add(this.label11);
            this.panelPipettingPump.Controls.Add(this.btnEmptySyringe);
            this.panelPipettingPump.Controls.Add(this.numericUpDownAnalysisPump);
            this.panelPipettingPump.Controls.Add(this.btnDispense);
            this.panelPipettingPump.Controls.Add(this.btnAspirate);
            this.panelPipettingPump.Location = new System.Drawing.Point(424, 152);
            this.panelPipettingPump.Name = "panelPipettingPump";
            this.panelPipettingPump.Size = new System.Drawing.Size(192, 96);
            // 
            // buttonPipettingSetIdle
            // 
            this.buttonPipettingSetIdle.Location = new System.Drawing.Point(104, 72);
            this.buttonPipettingSetIdle.Name = "buttonPipettingSetIdle";
            this.buttonPipettingSetIdle.Size = new System.Drawing.Size(72, 20);
            this.buttonPipettingSetIdle.TabIndex = 0;
            this.buttonPipettingSetIdle.Text = "Idle";
            this.buttonPipettingSetIdle.Click += new System.EventHandler(this.buttonPipettingSetIdle_Click);
            // 
            // buttonStatusSyringePump
            // 
            this.buttonStatusSyringePump.Location = new System.Drawing.Point(24, 72);
            this.buttonStatusSyringePump.Name = "buttonStatusSyringePump";
            this.buttonStatusSyringePump.Size = new System.Drawing.Size(72, 20);
            this.buttonStatusSyringePump.TabIndex = 1;
            this.buttonStatusSyringePump.Text = "Status";
            this.buttonStatusSyringePump.Click += new System.EventHandler(this.buttonStatusSyringePump_Click);
            // 
            // buttonSyrSpeedRamp
            // 
            this.buttonSyrSpeedRamp.Location = new System.Drawing.Point(104, 48);
            this.buttonSyrSpeedRamp.Name = "buttonSyrSpeedRamp";
            this.buttonSyrSpeedRamp.Size = new System.Drawing.Size(88, 20);
            this.buttonSyrSpeedRamp.TabIndex = 2;
            this.buttonSyrSpeedRamp.Text = "Speed/Ramp";
            this.buttonSyrSpeedRamp.Click += new System.EventHandler(this.buttonSyrSpeedRamp_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(0, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(102, 16);
            this.label11.Text = "Analysis pump";
            // 
            // btnEmptySyringe
            // 
            this.btnEmptySyringe.Location = new System.Drawing.Point(4, 48);
            this.btnEmptySyringe.Name = "btnEmptySyringe";
            this.btnEmptySyringe.Size = new System.Drawing.Size(98, 23);
            this.btnEmptySyringe.TabIndex = 4;
            this.btnEmptySyringe.Text = "Empty Syringe";
            this.btnEmptySyringe.Click += new System.EventHandler(this.btnEmptySyringe_Click);
            // 
            // numericUpDownAnalysisPump
            // 
            this.numericUpDownAnalysisPump.Location = new System.Drawing.Point(64, 16);
            this.numericUpDownAnalysisPump.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownAnalysisPump.Name = "numericUpDownAnalysisPump";
            this.numericUpDownAnalysisPump.Size = new System.Drawing.Size(64, 24);
            this.numericUpDownAnalysisPump.TabIndex = 5;
            this.numericUpDownAnalysisPump.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownAnalysisPump.ValueChanged += new System.EventHandler(this.numericUpDownAnalysisPump_ValueChanged);
            // 
            // btnDispense
            // 
            this.btnDispense.Location = new System.Drawing.Point(128, 16);
            this.btnDispense.Name = "btnDispense";
            this.btnDispense.Size = new System.Drawing.Size(64, 23);
            this.btnDispense.TabIndex = 6;
            this.btnDispense.Text = "Dispense";
            this.btnDispense.Click += new System.EventHandler(this.btnDispense_Click);
            // 
            // btnAspirate
            // 
            this.btnAspirate.Location = new System.Drawing.Point(8, 16);
            this.btnAspirate.Name = "btnAspirate";
            this.btnAspirate.Size = new System.Drawing.Size(56, 23);
            this.btnAspirate.TabIndex = 7;
            this.btnAspirate.Text = "Aspirate";
            this.btnAspirate.Click += new System.EventHandler(this.btnAspirate_Click);
            // 
            // btnGetReading
            // 
            this.btnGetReading.Location = new System.Drawing.Point(528, 48);
            this.btnGetReading.Name = "btnGetReading";
            this.btnGetReading.Size = new System.Drawing.Size(88, 23);
            this.btnGetReading.TabIndex = 35;
            this.btnGetReading.Text = "Get Reading";
            this.btnGetReading.Click += new System.EventHandler(this.btnGetReading_Click);
            // 
            // btnStartReading
            // 
            this.btnStartReading.Location = new System.Drawing.Point(528, 24);
            this.btnStartReading.Name = "btnStartReading";
            this.btnStartReading.Size = new System.Drawing.Size(88, 23);
            this.btnStartReading.TabIndex = 36;
            this.btnStartReading.Text = "Start Reading";
            this.btnStartReading.Click += new System.EventHandler(this.btnStartReading_Click);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.Azure;
            this.panel9.Controls.Add(this.label12);
            this.panel9.Controls.Add(this.numericUpDownSampleFactor);
            this.panel9.Location = new System.Drawing.Point(512, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(112, 104);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(0, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 16);
            this.label12.Text = "Detector";
            // 
            // numericUpDownSampleFactor
            // 
            this.numericUpDownSampleFactor.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownSampleFactor.Location = new System.Drawing.Point(8, 72);
            this.numericUpDownSampleFactor.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDownSampleFactor.Minimum = new decimal(new int[] {
            125,
            0,
            0,
            0});
            this.numericUpDownSampleFactor.Name = "numericUpDownSampleFactor";
            this.numericUpDownSampleFactor.Size = new System.Drawing.Size(100, 24);
            this.numericUpDownSampleFactor.TabIndex = 1;
            this.numericUpDownSampleFactor.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownSampleFactor.ValueChanged += new System.EventHandler(this.numericUpDownSampleFactor_ValueChanged);
            // 
            // buttonGoToWashBin
            // 
            this.buttonGoToWashBin.Location = new System.Drawing.Point(161, 336);
            this.buttonGoToWashBin.Name = "buttonGoToWashBin";
            this.buttonGoToWashBin.Size = new System.Drawing.Size(96, 23);
            this.buttonGoToWashBin.TabIndex = 34;
            this.buttonGoToWashBin.Text = "Goto Wash Bin";
            this.buttonGoToWashBin.Click += new System.EventHandler(this.buttonGoToWashBin_Click);
            // 
            // buttonGetBinaryIn
            // 
            this.buttonGetBinaryIn.Location = new System.Drawing.Point(340, 336);
            this.buttonGetBinaryIn.Name = "buttonGetBinaryIn";
            this.buttonGetBinaryIn.Size = new System.Drawing.Size(84, 20);
            this.buttonGetBinaryIn.TabIndex = 32;
            this.buttonGetBinaryIn.Text = "GetBinaryIn";
            this.buttonGetBinaryIn.Click += new System.EventHandler(this.buttonGetBinaryIn_Click);
            // 
            // buttonGetVersion
            // 
            this.buttonGetVersion.Location = new System.Drawing.Point(256, 336);
            this.buttonGetVersion.Name = "buttonGetVersion";
            this.buttonGetVersion.Size = new System.Drawing.Size(81, 20);
            this.buttonGetVersion.TabIndex = 33;
            this.buttonGetVersion.Text = "GetVersion";
            this.buttonGetVersion.Click += new System.EventHandler(this.buttonGetVersion_Click);
            // 
            // panelRinsePump
            // 
            this.panelRinsePump.BackColor = System.Drawing.Color.Gainsboro;
            this.panelRinsePump.Controls.Add(this.buttonWashIdle);
            this.panelRinsePump.Controls.Add(this.buttonWashPumpStatus);
            this.panelRinsePump.Controls.Add(this.buttonWashSpeedRamp);
            this.panelRinsePump.Controls.Add(this.label13);
            this.panelRinsePump.Controls.Add(this.buttonEmptyWash);
            this.panelRinsePump.Controls.Add(this.numericUpDownWashPumpVolume);
            this.panelRinsePump.Controls.Add(this.buttonDispenseWash);
            this.panelRinsePump.Controls.Add(this.buttonAspirateWash);
            this.panelRinsePump.Location = new System.Drawing.Point(424, 248);
            this.panelRinsePump.Name = "panelRinsePump";
            this.panelRinsePump.Size = new System.Drawing.Size(192, 96);
            // 
            // buttonWashIdle
            // 
            this.buttonWashIdle.Location = new System.Drawing.Point(104, 72);
            this.buttonWashIdle.Name = "buttonWashIdle";
            this.buttonWashIdle.Size = new System.Drawing.Size(72, 20);
            this.buttonWashIdle.TabIndex = 0;
            this.buttonWashIdle.Text = "Idle";
            this.buttonWashIdle.Click += new System.EventHandler(this.buttonWashIdle_Click);
            // 
            // buttonWashPumpStatus
            // 
            this.buttonWashPumpStatus.Location = new System.Drawing.Point(8, 72);
            this.buttonWashPumpStatus.Name = "buttonWashPumpStatus";
            this.buttonWashPumpStatus.Size = new System.Drawing.Size(72, 20);
            this.buttonWashPumpStatus.TabIndex = 1;
            this.buttonWashPumpStatus.Text = "Status";
            this.buttonWashPumpStatus.Click += new System.EventHandler(this.buttonWashPumpStatus_Click);
            // 
            // buttonWashSpeedRamp
            // 
            this.buttonWashSpeedRamp.Location = new System.Drawing.Point(104, 48);
            this.buttonWashSpeedRamp.Name = "buttonWashSpeedRamp";
            this.buttonWashSpeedRamp.Size = new System.Drawing.Size(88, 20);
            this.buttonWashSpeedRamp.TabIndex = 2;
            this.buttonWashSpeedRamp.Text = "Speed/Ramp";
            this.buttonWashSpeedRamp.Click += new System.EventHandler(this.buttonWashSpeedRamp_Click);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(0, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 16);
            this.label13.Text = "Wash pump";
            // 
            // buttonEmptyWash
            // 
            this.buttonEmptyWash.Location = new System.Drawing.Point(4, 48);
            this.buttonEmptyWash.Name = "buttonEmptyWash";
            this.buttonEmptyWash.Size = new System.Drawing.Size(98, 23);
            this.buttonEmptyWash.TabIndex = 4;
            this.buttonEmptyWash.Text = "Empty Syringe";
            this.buttonEmptyWash.Click += new System.EventHandler(this.buttonEmptyWash_Click);
            // 
            // numericUpDownWashPumpVolume
            // 
            this.numericUpDownWashPumpVolume.Location = new System.Drawing.Point(64, 16);
            this.numericUpDownWashPumpVolume.Maximum = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.numericUpDownWashPumpVolume.Name = "numericUpDownWashPumpVolume";
            this.numericUpDownWashPumpVolume.Size = new System.Drawing.Size(64, 24);
            this.numericUpDownWashPumpVolume.TabIndex = 5;
            this.numericUpDownWashPumpVolume.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            // 
            // buttonDispenseWash
            // 
            this.buttonDispenseWash.Location = new System.Drawing.Point(128, 16);
            this.buttonDispenseWash.Name = "buttonDispenseWash";
            this.buttonDispenseWash.Size = new System.Drawing.Size(64, 23);
            this.buttonDispenseWash.TabIndex = 6;
            this.buttonDispenseWash.Text = "Dispense";
            this.buttonDispenseWash.Click += new System.EventHandler(this.buttonDispenseWash_Click);
            // 
            // buttonAspirateWash
            // 
            this.buttonAspirateWash.Location = new System.Drawing.Point(8, 16);
            this.buttonAspirateWash.Name = "buttonAspirateWash";
            this.buttonAspirateWash.Size = new System.Drawing.Size(56, 23);
            this.buttonAspirateWash.TabIndex = 7;
            this.buttonAspirateWash.Text = "Aspirate";
            this.buttonAspirateWash.Click += new System.EventHandler(this.buttonAspirateWash_Click);
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel12.Controls.Add(this.checkBoxWashValve);
            this.panel12.Controls.Add(this.label15);
            this.panel12.Location = new System.Drawing.Point(319, 280);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(105, 48);
            // 
            // checkBoxWashValve
            // 
            this.checkBoxWashValve.Checked = true;
            this.checkBoxWashValve.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWashValve.Location = new System.Drawing.Point(4, 16);
            this.checkBoxWashValve.Name = "checkBoxWashValve";
            this.checkBoxWashValve.Size = new System.Drawing.Size(99, 32);
            this.checkBoxWashValve.TabIndex = 0;
            this.checkBoxWashValve.Text = "Loading Wash Syringe";
            this.checkBoxWashValve.CheckStateChanged += new System.EventHandler(this.checkBoxWashValve_CheckStateChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(0, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(82, 16);
            this.label15.Text = "Wash Valve";
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.Color.LavenderBlush;
            this.panel13.Controls.Add(this.buttonGetAnalogSignal);
            this.panel13.Controls.Add(this.label16);
            this.panel13.Controls.Add(this.comboBoxSource);
            this.panel13.Location = new System.Drawing.Point(440, 352);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(272, 32);
            // 
            // buttonGetAnalogSignal
            // 
            this.buttonGetAnalogSignal.Location = new System.Drawing.Point(200, 4);
            this.buttonGetAnalogSignal.Name = "buttonGetAnalogSignal";
            this.buttonGetAnalogSignal.Size = new System.Drawing.Size(64, 24);
            this.buttonGetAnalogSignal.TabIndex = 0;
            this.buttonGetAnalogSignal.Text = "Read";
            this.buttonGetAnalogSignal.Click += new System.EventHandler(this.buttonGetAnalogSignal_Click);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 8);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(32, 16);
            this.label16.Text = "MUX";
            // 
            // comboBoxSource
            // 
            this.comboBoxSource.Items.Add("0 Volt");
            this.comboBoxSource.Items.Add("24 Volt");
            this.comboBoxSource.Items.Add("5 Volt");
            this.comboBoxSource.Items.Add("Chassies Temperature");
            this.comboBoxSource.Items.Add("Detector Signal");
            this.comboBoxSource.Items.Add("Detector Temperature");
            this.comboBoxSource.Items.Add("Reference Voltage");
            this.comboBoxSource.Location = new System.Drawing.Point(48, 4);
            this.comboBoxSource.Name = "comboBoxSource";
            this.comboBoxSource.Size = new System.Drawing.Size(144, 23);
            this.comboBoxSource.TabIndex = 2;
            this.comboBoxSource.SelectedIndexChanged += new System.EventHandler(this.comboBoxSource_SelectedIndexChanged);
            // 
            // buttonInitialize
            // 
            this.buttonInitialize.Location = new System.Drawing.Point(632, 144);
            this.buttonInitialize.Name = "buttonInitialize";
            this.buttonInitialize.Size = new System.Drawing.Size(72, 20);
            this.buttonInitialize.TabIndex = 28;
            this.buttonInitialize.Text = "Initialize";
            this.buttonInitialize.Click += new System.EventHandler(this.buttonInitialize_Click);
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Location = new System.Drawing.Point(632, 168);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(72, 20);
            this.buttonCalibrate.TabIndex = 27;
            this.buttonCalibrate.Text = "Calibrate";
            this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click);
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.Color.LightGray;
            this.panel14.Controls.Add(this.buttonReset);
            this.panel14.Controls.Add(this.label17);
            this.panel14.Location = new System.Drawing.Point(624, 120);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(88, 104);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(8, 72);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(72, 24);
            this.buttonReset.TabIndex = 0;
            this.buttonReset.Text = "Reset";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(0, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 20);
            this.label17.Text = "Miscellaneous";
            // 
            // buttonMechanicalTest
            // 
            this.buttonMechanicalTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.buttonMechanicalTest.Location = new System.Drawing.Point(624, 264);
            this.buttonMechanicalTest.Name = "buttonMechanicalTest";
            this.buttonMechanicalTest.Size = new System.Drawing.Size(96, 48);
            this.buttonMechanicalTest.TabIndex = 26;
            this.buttonMechanicalTest.Text = "Test";
            this.buttonMechanicalTest.Click += new System.EventHandler(this.buttonMechanicalTest_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(624, 232);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(88, 20);
            this.buttonPrint.TabIndex = 25;
            this.buttonPrint.Text = "Printer Test";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // labelSensorStatus
            // 
            this.labelSensorStatus.Location = new System.Drawing.Point(88, 384);
            this.labelSensorStatus.Name = "labelSensorStatus";
            this.labelSensorStatus.Size = new System.Drawing.Size(352, 16);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.Color.Orange;
            this.panel15.Controls.Add(this.buttonLCDLighter);
            this.panel15.Controls.Add(this.buttonLCDDarker);
            this.panel15.Controls.Add(this.labelLCDBacklight);
            this.panel15.Location = new System.Drawing.Point(336, 104);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(136, 48);
            // 
            // buttonLCDLighter
            // 
            this.buttonLCDLighter.Enabled = false;
            this.buttonLCDLighter.Location = new System.Drawing.Point(72, 24);
            this.buttonLCDLighter.Name = "buttonLCDLighter";
            this.buttonLCDLighter.Size = new System.Drawing.Size(56, 20);
            this.buttonLCDLighter.TabIndex = 0;
            this.buttonLCDLighter.Text = "Darker";
            this.buttonLCDLighter.Click += new System.EventHandler(this.buttonLCDLighter_Click);
            // 
            // buttonLCDDarker
            // 
            this.buttonLCDDarker.Location = new System.Drawing.Point(8, 24);
            this.buttonLCDDarker.Name = "buttonLCDDarker";
            this.buttonLCDDarker.Size = new System.Drawing.Size(56, 20);
            this.buttonLCDDarker.TabIndex = 1;
            this.buttonLCDDarker.Text = "Lighter";
            this.buttonLCDDarker.Click += new System.EventHandler(this.buttonLCDDarker_Click);
            // 
            // labelLCDBacklight
            // 
            this.labelLCDBacklight.Location = new System.Drawing.Point(0, 0);
            this.labelLCDBacklight.Name = "labelLCDBacklight";
            this.labelLCDBacklight.Size = new System.Drawing.Size(128, 16);
            this.labelLCDBacklight.Text = "LCD backlight";
            // 
            // checkBoxAutoreadTemperature
            // 
            this.checkBoxAutoreadTemperature.Checked = true;
            this.checkBoxAutoreadTemperature.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoreadTemperature.Location = new System.Drawing.Point(3, 462);
            this.checkBoxAutoreadTemperature.Name = "checkBoxAutoreadTemperature";
            this.checkBoxAutoreadTemperature.Size = new System.Drawing.Size(297, 20);
            this.checkBoxAutoreadTemperature.TabIndex = 22;
            this.checkBoxAutoreadTemperature.Text = "Measurement Cell Temperature";
            this.checkBoxAutoreadTemperature.CheckStateChanged += new System.EventHandler(this.checkBoxAutoreadTemperature_CheckStateChanged);
            // 
            // buttonLogAD
            // 
            this.buttonLogAD.Location = new System.Drawing.Point(528, 104);
            this.buttonLogAD.Name = "buttonLogAD";
            this.buttonLogAD.Size = new System.Drawing.Size(72, 20);
            this.buttonLogAD.TabIndex = 21;
            this.buttonLogAD.Text = "Start Log";
            this.buttonLogAD.Click += new System.EventHandler(this.buttonLogAD_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(88, 368);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(352, 16);
            this.label1.Text = "1234 5678 9012 3456 7890 1234 5678 9012";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(24, 368);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(56, 16);
            this.label18.Text = "Bit no";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(24, 384);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(60, 16);
            this.label19.Text = "Binary in";
            // 
            // panelRecordMacro
            // 
            this.panelRecordMacro.Controls.Add(this.lblCycles);
            this.panelRecordMacro.Controls.Add(this.buttonPlayMacro);
            this.panelRecordMacro.Controls.Add(this.buttonRecordMacro);
            this.panelRecordMacro.Location = new System.Drawing.Point(0, 104);
            this.panelRecordMacro.Name = "panelRecordMacro";
            this.panelRecordMacro.Size = new System.Drawing.Size(82, 64);
            // 
            // lblCycles
            // 
            this.lblCycles.Location = new System.Drawing.Point(0, 44);
            this.lblCycles.Name = "lblCycles";
            this.lblCycles.Size = new System.Drawing.Size(88, 20);
            // 
            // buttonPlayMacro
            // 
            this.buttonPlayMacro.Location = new System.Drawing.Point(11, 24);
            this.buttonPlayMacro.Name = "buttonPlayMacro";
            this.buttonPlayMacro.Size = new System.Drawing.Size(56, 20);
            this.buttonPlayMacro.TabIndex = 0;
            this.buttonPlayMacro.Text = "Play";
            this.buttonPlayMacro.Click += new System.EventHandler(this.buttonPlayMacro_Click);
            // 
            // buttonRecordMacro
            // 
            this.buttonRecordMacro.Location = new System.Drawing.Point(11, 0);
            this.buttonRecordMacro.Name = "buttonRecordMacro";
            this.buttonRecordMacro.Size = new System.Drawing.Size(56, 20);
            this.buttonRecordMacro.TabIndex = 1;
            this.buttonRecordMacro.Text = "Record";
            this.buttonRecordMacro.Click += new System.EventHandler(this.buttonRecordMacro_Click);
            // 
            // checkBoxBinaryIn
            // 
            this.checkBoxBinaryIn.Checked = true;
            this.checkBoxBinaryIn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBinaryIn.Location = new System.Drawing.Point(3, 384);
            this.checkBoxBinaryIn.Name = "checkBoxBinaryIn";
            this.checkBoxBinaryIn.Size = new System.Drawing.Size(18, 20);
            this.checkBoxBinaryIn.TabIndex = 16;
            // 
            // numericUpDownReagentLoadPosition
            // 
            this.numericUpDownReagentLoadPosition.Location = new System.Drawing.Point(8, 40);
            this.numericUpDownReagentLoadPosition.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numericUpDownReagentLoadPosition.Name = "numericUpDownReagentLoadPosition";
            this.numericUpDownReagentLoadPosition.Size = new System.Drawing.Size(72, 24);
            this.numericUpDownReagentLoadPosition.TabIndex = 4;
            this.numericUpDownReagentLoadPosition.Value = new decimal(new int[] {
            11400,
            0,
            0,
            0});
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(104, 16);
            this.label14.Text = "Reagent Rack";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 64);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(100, 16);
            this.label20.Text = "Vial Rack";
            // 
            // numericUpDownVialLoadPosition
            // 
            this.numericUpDownVialLoadPosition.Location = new System.Drawing.Point(8, 80);
            this.numericUpDownVialLoadPosition.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numericUpDownVialLoadPosition.Name = "numericUpDownVialLoadPosition";
            this.numericUpDownVialLoadPosition.Size = new System.Drawing.Size(72, 24);
            this.numericUpDownVialLoadPosition.TabIndex = 2;
            this.numericUpDownVialLoadPosition.Value = new decimal(new int[] {
            9200,
            0,
            0,
            0});
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Khaki;
            this.panel4.Controls.Add(this.label21);
            this.panel4.Controls.Add(this.label14);
            this.panel4.Controls.Add(this.numericUpDownVialLoadPosition);
            this.panel4.Controls.Add(this.label20);
            this.panel4.Controls.Add(this.numericUpDownReagentLoadPosition);
            this.panel4.Location = new System.Drawing.Point(624, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(112, 104);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(0, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(100, 16);
            this.label21.Text = "Load positions";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(616, 408);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(104, 16);
            this.label23.Text = "Mix pos";
            // 
            // numericUpDownMixPosition
            // 
            this.numericUpDownMixPosition.Location = new System.Drawing.Point(616, 424);
            this.numericUpDownMixPosition.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDownMixPosition.Name = "numericUpDownMixPosition";
            this.numericUpDownMixPosition.Size = new System.Drawing.Size(72, 24);
            this.numericUpDownMixPosition.TabIndex = 13;
            this.numericUpDownMixPosition.Value = new decimal(new int[] {
            1100,
            0,
            0,
            0});
            // 
            // buttonRS232Test
            // 
            this.buttonRS232Test.Location = new System.Drawing.Point(264, 490);
            this.buttonRS232Test.Name = "buttonRS232Test";
            this.buttonRS232Test.Size = new System.Drawing.Size(80, 32);
            this.buttonRS232Test.TabIndex = 11;
            this.buttonRS232Test.Text = "Test RS232";
            this.buttonRS232Test.Visible = false;
            this.buttonRS232Test.Click += new System.EventHandler(this.buttonRS232Test_Click);
            // 
            // buttonResetPrinter
            // 
            this.buttonResetPrinter.Location = new System.Drawing.Point(408, 416);
            this.buttonResetPrinter.Name = "buttonResetPrinter";
            this.buttonResetPrinter.Size = new System.Drawing.Size(88, 32);
            this.buttonResetPrinter.TabIndex = 10;
            this.buttonResetPrinter.Text = "Reset DTR";
            this.buttonResetPrinter.Visible = false;
            this.buttonResetPrinter.Click += new System.EventHandler(this.buttonResetPrinter_Click);
            // 
            // checkBoxDTR
            // 
            this.checkBoxDTR.Location = new System.Drawing.Point(288, 408);
            this.checkBoxDTR.Name = "checkBoxDTR";
            this.checkBoxDTR.Size = new System.Drawing.Size(56, 20);
            this.checkBoxDTR.TabIndex = 9;
            this.checkBoxDTR.Text = "DTR";
            this.checkBoxDTR.Visible = false;
            this.checkBoxDTR.Click += new System.EventHandler(this.checkBoxDTR_Click);
            // 
            // checkBoxRTS
            // 
            this.checkBoxRTS.Location = new System.Drawing.Point(288, 432);
            this.checkBoxRTS.Name = "checkBoxRTS";
            this.checkBoxRTS.Size = new System.Drawing.Size(56, 20);
            this.checkBoxRTS.TabIndex = 8;
            this.checkBoxRTS.Text = "RTS";
            this.checkBoxRTS.Visible = false;
            this.checkBoxRTS.Click += new System.EventHandler(this.checkBoxRTS_Click);
            // 
            // checkBoxCTS
            // 
            this.checkBoxCTS.Location = new System.Drawing.Point(344, 408);
            this.checkBoxCTS.Name = "checkBoxCTS";
            this.checkBoxCTS.Size = new System.Drawing.Size(56, 20);
            this.checkBoxCTS.TabIndex = 7;
            this.checkBoxCTS.Text = "CTS";
            this.checkBoxCTS.Visible = false;
            // 
            // checkBoxDSR
            // 
            this.checkBoxDSR.Location = new System.Drawing.Point(344, 432);
            this.checkBoxDSR.Name = "checkBoxDSR";
            this.checkBoxDSR.Size = new System.Drawing.Size(56, 20);
            this.checkBoxDSR.TabIndex = 6;
            this.checkBoxDSR.Text = "DSR";
            this.checkBoxDSR.Visible = false;
            // 
            // buttonResetRTS
            // 
            this.buttonResetRTS.Location = new System.Drawing.Point(504, 416);
            this.buttonResetRTS.Name = "buttonResetRTS";
            this.buttonResetRTS.Size = new System.Drawing.Size(88, 32);
            this.buttonResetRTS.TabIndex = 5;
            this.buttonResetRTS.Text = "Reset RTS";
            this.buttonResetRTS.Visible = false;
            this.buttonResetRTS.Click += new System.EventHandler(this.buttonResetRTS_Click);
            // 
            // transparentPanelReagentIndicators
            // 
            this.transparentPanelReagentIndicators.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus1);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus2);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus3);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus4);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus5);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus6);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus7);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus8);
            this.transparentPanelReagentIndicators.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanelReagentIndicators.Framed = true;
            this.transparentPanelReagentIndicators.Location = new System.Drawing.Point(216, 400);
            this.transparentPanelReagentIndicators.Name = "transparentPanelReagentIndicators";
            this.transparentPanelReagentIndicators.PenColor = System.Drawing.Color.Black;
            this.transparentPanelReagentIndicators.Size = new System.Drawing.Size(170, 20);
            this.transparentPanelReagentIndicators.Transparent = false;
            // 
            // reagentVialStatus1
            // 
            this.reagentVialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus1.Blink = false;
            this.reagentVialStatus1.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus1.Location = new System.Drawing.Point(1, 1);
            this.reagentVialStatus1.Name = "reagentVialStatus1";
            this.reagentVialStatus1.Position = 1;
            this.reagentVialStatus1.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus1.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus1.Silent = true;
            this.reagentVialStatus1.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus1.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus2
            // 
            this.reagentVialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus2.Blink = false;
            this.reagentVialStatus2.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus2.Location = new System.Drawing.Point(21, 1);
            this.reagentVialStatus2.Name = "reagentVialStatus2";
            this.reagentVialStatus2.Position = 2;
            this.reagentVialStatus2.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus2.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus2.Silent = true;
            this.reagentVialStatus2.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus2.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus3
            // 
            this.reagentVialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus3.Blink = false;
            this.reagentVialStatus3.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus3.Location = new System.Drawing.Point(41, 1);
            this.reagentVialStatus3.Name = "reagentVialStatus3";
            this.reagentVialStatus3.Position = 3;
            this.reagentVialStatus3.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus3.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus3.Silent = true;
            this.reagentVialStatus3.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus3.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus4
            // 
            this.reagentVialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus4.Blink = false;
            this.reagentVialStatus4.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus4.Location = new System.Drawing.Point(61, 1);
            this.reagentVialStatus4.Name = "reagentVialStatus4";
            this.reagentVialStatus4.Position = 4;
            this.reagentVialStatus4.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus4.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus4.Silent = true;
            this.reagentVialStatus4.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus4.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus5
            // 
            this.reagentVialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus5.Blink = false;
            this.reagentVialStatus5.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus5.Location = new System.Drawing.Point(81, 1);
            this.reagentVialStatus5.Name = "reagentVialStatus5";
            this.reagentVialStatus5.Position = 5;
            this.reagentVialStatus5.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus5.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus5.Silent = true;
            this.reagentVialStatus5.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus5.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus6
            // 
            this.reagentVialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus6.Blink = false;
            this.reagentVialStatus6.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus6.Location = new System.Drawing.Point(101, 1);
            this.reagentVialStatus6.Name = "reagentVialStatus6";
            this.reagentVialStatus6.Position = 6;
            this.reagentVialStatus6.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus6.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus6.Silent = true;
            this.reagentVialStatus6.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus6.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus7
            // 
            this.reagentVialStatus7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus7.Blink = false;
            this.reagentVialStatus7.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus7.Location = new System.Drawing.Point(129, 1);
            this.reagentVialStatus7.Name = "reagentVialStatus7";
            this.reagentVialStatus7.Position = 7;
            this.reagentVialStatus7.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus7.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus7.Silent = true;
            this.reagentVialStatus7.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus7.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus8
            // 
            this.reagentVialStatus8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus8.Blink = false;
            this.reagentVialStatus8.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus8.Location = new System.Drawing.Point(149, 1);
            this.reagentVialStatus8.Name = "reagentVialStatus8";
            this.reagentVialStatus8.Position = 8;
            this.reagentVialStatus8.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus8.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus8.Silent = true;
            this.reagentVialStatus8.Size = new System.Drawing.Size(18, 18);
            this.reagentVialStatus8.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // transparentPanelVials
            // 
            this.transparentPanelVials.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.transparentPanelVials.Controls.Add(this.vialStatus9);
            this.transparentPanelVials.Controls.Add(this.vialStatus10);
            this.transparentPanelVials.Controls.Add(this.vialStatus11);
            this.transparentPanelVials.Controls.Add(this.vialStatus12);
            this.transparentPanelVials.Controls.Add(this.vialStatus13);
            this.transparentPanelVials.Controls.Add(this.vialStatus14);
            this.transparentPanelVials.Controls.Add(this.vialStatus15);
            this.transparentPanelVials.Controls.Add(this.vialStatus16);
            this.transparentPanelVials.Controls.Add(this.vialStatus8);
            this.transparentPanelVials.Controls.Add(this.vialStatus7);
            this.transparentPanelVials.Controls.Add(this.vialStatus6);
            this.transparentPanelVials.Controls.Add(this.vialStatus5);
            this.transparentPanelVials.Controls.Add(this.vialStatus4);
            this.transparentPanelVials.Controls.Add(this.vialStatus1);
            this.transparentPanelVials.Controls.Add(this.vialStatus2);
            this.transparentPanelVials.Controls.Add(this.vialStatus3);
            this.transparentPanelVials.Enabled = false;
            this.transparentPanelVials.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanelVials.Framed = true;
            this.transparentPanelVials.Location = new System.Drawing.Point(216, 424);
            this.transparentPanelVials.Name = "transparentPanelVials";
            this.transparentPanelVials.PenColor = System.Drawing.Color.Black;
            this.transparentPanelVials.Size = new System.Drawing.Size(170, 13);
            this.transparentPanelVials.Transparent = false;
            // 
            // vialStatus9
            // 
            this.vialStatus9.Active = false;
            this.vialStatus9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus9.BatchVial = false;
            this.vialStatus9.Blink = false;
            this.vialStatus9.Caption = "";
            this.vialStatus9.Catheter = "";
            this.vialStatus9.Location = new System.Drawing.Point(86, 1);
            this.vialStatus9.Name = "vialStatus9";
            this.vialStatus9.PatientColor = System.Drawing.Color.White;
            this.vialStatus9.Position = 0;
            this.vialStatus9.Silent = false;
            this.vialStatus9.Size = new System.Drawing.Size(10, 10);
            this.vialStatus9.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus9.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus9.VialID = "";
            this.vialStatus9.VialNr = 9;
            // 
            // vialStatus10
            // 
            this.vialStatus10.Active = false;
            this.vialStatus10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus10.BatchVial = false;
            this.vialStatus10.Blink = false;
            this.vialStatus10.Caption = "";
            this.vialStatus10.Catheter = "";
            this.vialStatus10.Location = new System.Drawing.Point(96, 1);
            this.vialStatus10.Name = "vialStatus10";
            this.vialStatus10.PatientColor = System.Drawing.Color.White;
            this.vialStatus10.Position = 0;
            this.vialStatus10.Silent = false;
            this.vialStatus10.Size = new System.Drawing.Size(10, 10);
            this.vialStatus10.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus10.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus10.VialID = "";
            this.vialStatus10.VialNr = 10;
            // 
            // vialStatus11
            // 
            this.vialStatus11.Active = false;
            this.vialStatus11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus11.BatchVial = false;
            this.vialStatus11.Blink = false;
            this.vialStatus11.Caption = "";
            this.vialStatus11.Catheter = "";
            this.vialStatus11.Location = new System.Drawing.Point(106, 1);
            this.vialStatus11.Name = "vialStatus11";
            this.vialStatus11.PatientColor = System.Drawing.Color.White;
            this.vialStatus11.Position = 0;
            this.vialStatus11.Silent = false;
            this.vialStatus11.Size = new System.Drawing.Size(10, 10);
            this.vialStatus11.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus11.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus11.VialID = "";
            this.vialStatus11.VialNr = 11;
            // 
            // vialStatus12
            // 
            this.vialStatus12.Active = false;
            this.vialStatus12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus12.BatchVial = false;
            this.vialStatus12.Blink = false;
            this.vialStatus12.Caption = "";
            this.vialStatus12.Catheter = "";
            this.vialStatus12.Location = new System.Drawing.Point(116, 1);
            this.vialStatus12.Name = "vialStatus12";
            this.vialStatus12.PatientColor = System.Drawing.Color.White;
            this.vialStatus12.Position = 0;
            this.vialStatus12.Silent = false;
            this.vialStatus12.Size = new System.Drawing.Size(10, 10);
            this.vialStatus12.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus12.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus12.VialID = "";
            this.vialStatus12.VialNr = 12;
            // 
            // vialStatus13
            // 
            this.vialStatus13.Active = false;
            this.vialStatus13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus13.BatchVial = false;
            this.vialStatus13.Blink = false;
            this.vialStatus13.Caption = "";
            this.vialStatus13.Catheter = "";
            this.vialStatus13.Location = new System.Drawing.Point(128, 1);
            this.vialStatus13.Name = "vialStatus13";
            this.vialStatus13.PatientColor = System.Drawing.Color.White;
            this.vialStatus13.Position = 0;
            this.vialStatus13.Silent = false;
            this.vialStatus13.Size = new System.Drawing.Size(10, 10);
            this.vialStatus13.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus13.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus13.VialID = "";
            this.vialStatus13.VialNr = 13;
            // 
            // vialStatus14
            // 
            this.vialStatus14.Active = false;
            this.vialStatus14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus14.BatchVial = false;
            this.vialStatus14.Blink = false;
            this.vialStatus14.Caption = "";
            this.vialStatus14.Catheter = "";
            this.vialStatus14.Location = new System.Drawing.Point(138, 1);
            this.vialStatus14.Name = "vialStatus14";
            this.vialStatus14.PatientColor = System.Drawing.Color.White;
            this.vialStatus14.Position = 0;
            this.vialStatus14.Silent = false;
            this.vialStatus14.Size = new System.Drawing.Size(10, 10);
            this.vialStatus14.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus14.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus14.VialID = "";
            this.vialStatus14.VialNr = 14;
            // 
            // vialStatus15
            // 
            this.vialStatus15.Active = false;
            this.vialStatus15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus15.BatchVial = false;
            this.vialStatus15.Blink = false;
            this.vialStatus15.Caption = "";
            this.vialStatus15.Catheter = "";
            this.vialStatus15.Location = new System.Drawing.Point(148, 1);
            this.vialStatus15.Name = "vialStatus15";
            this.vialStatus15.PatientColor = System.Drawing.Color.White;
            this.vialStatus15.Position = 0;
            this.vialStatus15.Silent = false;
            this.vialStatus15.Size = new System.Drawing.Size(10, 10);
            this.vialStatus15.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus15.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus15.VialID = "";
            this.vialStatus15.VialNr = 15;
            // 
            // vialStatus16
            // 
            this.vialStatus16.Active = false;
            this.vialStatus16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus16.BatchVial = false;
            this.vialStatus16.Blink = false;
            this.vialStatus16.Caption = "";
            this.vialStatus16.Catheter = "";
            this.vialStatus16.Location = new System.Drawing.Point(158, 1);
            this.vialStatus16.Name = "vialStatus16";
            this.vialStatus16.PatientColor = System.Drawing.Color.White;
            this.vialStatus16.Position = 0;
            this.vialStatus16.Silent = false;
            this.vialStatus16.Size = new System.Drawing.Size(10, 10);
            this.vialStatus16.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus16.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus16.VialID = "";
            this.vialStatus16.VialNr = 16;
            // 
            // vialStatus8
            // 
            this.vialStatus8.Active = false;
            this.vialStatus8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus8.BatchVial = false;
            this.vialStatus8.Blink = false;
            this.vialStatus8.Caption = "";
            this.vialStatus8.Catheter = "";
            this.vialStatus8.Location = new System.Drawing.Point(74, 1);
            this.vialStatus8.Name = "vialStatus8";
            this.vialStatus8.PatientColor = System.Drawing.Color.White;
            this.vialStatus8.Position = 0;
            this.vialStatus8.Silent = false;
            this.vialStatus8.Size = new System.Drawing.Size(10, 10);
            this.vialStatus8.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus8.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus8.VialID = "";
            this.vialStatus8.VialNr = 8;
            // 
            // vialStatus7
            // 
            this.vialStatus7.Active = false;
            this.vialStatus7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus7.BatchVial = false;
            this.vialStatus7.Blink = false;
            this.vialStatus7.Caption = "";
            this.vialStatus7.Catheter = "";
            this.vialStatus7.Location = new System.Drawing.Point(64, 1);
            this.vialStatus7.Name = "vialStatus7";
            this.vialStatus7.PatientColor = System.Drawing.Color.White;
            this.vialStatus7.Position = 0;
            this.vialStatus7.Silent = false;
            this.vialStatus7.Size = new System.Drawing.Size(10, 10);
            this.vialStatus7.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus7.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus7.VialID = "";
            this.vialStatus7.VialNr = 7;
            // 
            // vialStatus6
            // 
            this.vialStatus6.Active = false;
            this.vialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus6.BatchVial = false;
            this.vialStatus6.Blink = false;
            this.vialStatus6.Caption = "";
            this.vialStatus6.Catheter = "";
            this.vialStatus6.Location = new System.Drawing.Point(54, 1);
            this.vialStatus6.Name = "vialStatus6";
            this.vialStatus6.PatientColor = System.Drawing.Color.White;
            this.vialStatus6.Position = 0;
            this.vialStatus6.Silent = false;
            this.vialStatus6.Size = new System.Drawing.Size(10, 10);
            this.vialStatus6.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus6.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus6.VialID = "";
            this.vialStatus6.VialNr = 6;
            // 
            // vialStatus5
            // 
            this.vialStatus5.Active = false;
            this.vialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus5.BatchVial = false;
            this.vialStatus5.Blink = false;
            this.vialStatus5.Caption = "";
            this.vialStatus5.Catheter = "";
            this.vialStatus5.Location = new System.Drawing.Point(44, 1);
            this.vialStatus5.Name = "vialStatus5";
            this.vialStatus5.PatientColor = System.Drawing.Color.White;
            this.vialStatus5.Position = 0;
            this.vialStatus5.Silent = false;
            this.vialStatus5.Size = new System.Drawing.Size(10, 10);
            this.vialStatus5.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus5.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus5.VialID = "";
            this.vialStatus5.VialNr = 5;
            // 
            // vialStatus4
            // 
            this.vialStatus4.Active = false;
            this.vialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus4.BatchVial = false;
            this.vialStatus4.Blink = false;
            this.vialStatus4.Caption = "";
            this.vialStatus4.Catheter = "";
            this.vialStatus4.Location = new System.Drawing.Point(32, 1);
            this.vialStatus4.Name = "vialStatus4";
            this.vialStatus4.PatientColor = System.Drawing.Color.White;
            this.vialStatus4.Position = 0;
            this.vialStatus4.Silent = false;
            this.vialStatus4.Size = new System.Drawing.Size(10, 10);
            this.vialStatus4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus4.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus4.VialID = "";
            this.vialStatus4.VialNr = 4;
            // 
            // vialStatus1
            // 
            this.vialStatus1.Active = false;
            this.vialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus1.BatchVial = false;
            this.vialStatus1.Blink = false;
            this.vialStatus1.Caption = "";
            this.vialStatus1.Catheter = "";
            this.vialStatus1.Location = new System.Drawing.Point(2, 1);
            this.vialStatus1.Name = "vialStatus1";
            this.vialStatus1.PatientColor = System.Drawing.Color.White;
            this.vialStatus1.Position = 0;
            this.vialStatus1.Silent = false;
            this.vialStatus1.Size = new System.Drawing.Size(10, 10);
            this.vialStatus1.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus1.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus1.VialID = "";
            this.vialStatus1.VialNr = 1;
            // 
            // vialStatus2
            // 
            this.vialStatus2.Active = false;
            this.vialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus2.BatchVial = false;
            this.vialStatus2.Blink = false;
            this.vialStatus2.Caption = "";
            this.vialStatus2.Catheter = "";
            this.vialStatus2.Location = new System.Drawing.Point(12, 1);
            this.vialStatus2.Name = "vialStatus2";
            this.vialStatus2.PatientColor = System.Drawing.Color.White;
            this.vialStatus2.Position = 0;
            this.vialStatus2.Silent = false;
            this.vialStatus2.Size = new System.Drawing.Size(10, 10);
            this.vialStatus2.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus2.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus2.VialID = "";
            this.vialStatus2.VialNr = 2;
            // 
            // vialStatus3
            // 
            this.vialStatus3.Active = false;
            this.vialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus3.BatchVial = false;
            this.vialStatus3.Blink = false;
            this.vialStatus3.Caption = "";
            this.vialStatus3.Catheter = "";
            this.vialStatus3.Location = new System.Drawing.Point(22, 1);
            this.vialStatus3.Name = "vialStatus3";
            this.vialStatus3.PatientColor = System.Drawing.Color.White;
            this.vialStatus3.Position = 0;
            this.vialStatus3.Silent = false;
            this.vialStatus3.Size = new System.Drawing.Size(10, 10);
            this.vialStatus3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus3.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus3.VialID = "";
            this.vialStatus3.VialNr = 3;
            // 
            // cbTemperatureSerial
            // 
            this.cbTemperatureSerial.Checked = true;
            this.cbTemperatureSerial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTemperatureSerial.Location = new System.Drawing.Point(3, 424);
            this.cbTemperatureSerial.Name = "cbTemperatureSerial";
            this.cbTemperatureSerial.Size = new System.Drawing.Size(209, 32);
            this.cbTemperatureSerial.TabIndex = 2;
            this.cbTemperatureSerial.Text = "Serial Temperature";
            this.cbTemperatureSerial.CheckStateChanged += new System.EventHandler(this.cbTemperatureSerial_CheckStateChanged);
            // 
            // textRemoteHost
            // 
            this.textRemoteHost.AcceptsTab = true;
            this.textRemoteHost.BackColor = System.Drawing.Color.LightCoral;
            this.textRemoteHost.DiacriticCharacters = false;
            this.textRemoteHost.FolderProof = false;
            this.textRemoteHost.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.textRemoteHost.GreekCharacters = false;
            this.textRemoteHost.LastControl = null;
            this.textRemoteHost.Location = new System.Drawing.Point(408, 424);
            this.textRemoteHost.Name = "textRemoteHost";
            this.textRemoteHost.NextControl = null;
            this.textRemoteHost.Numeric = false;
            this.textRemoteHost.RussianCharacters = false;
            this.textRemoteHost.Size = new System.Drawing.Size(192, 25);
            this.textRemoteHost.TabIndex = 1;
            this.textRemoteHost.Text = "IscusWorkstatn";
            this.textRemoteHost.theInputPanel = null;
            this.textRemoteHost.UpperCase = false;
            this.textRemoteHost.TextChanged += new System.EventHandler(this.textRemoteHost_TextChanged);
            // 
            // btnSetRemoteHost
            // 
            this.btnSetRemoteHost.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.btnSetRemoteHost.Location = new System.Drawing.Point(408, 400);
            this.btnSetRemoteHost.Name = "btnSetRemoteHost";
            this.btnSetRemoteHost.Size = new System.Drawing.Size(192, 24);
            this.btnSetRemoteHost.TabIndex = 0;
            this.btnSetRemoteHost.Text = "Set Remote Host";
            this.btnSetRemoteHost.Click += new System.EventHandler(this.btnSetRemoteHost_Click);
            // 
            // btnNoise
            // 
            this.btnNoise.Location = new System.Drawing.Point(528, 126);
            this.btnNoise.Name = "btnNoise";
            this.btnNoise.Size = new System.Drawing.Size(72, 20);
            this.btnNoise.TabIndex = 50;
            this.btnNoise.Text = "Noise";
            this.btnNoise.Click += new System.EventHandler(this.btnNoise_Click);
            // 
            // btnShowTestImage
            // 
            this.btnShowTestImage.Location = new System.Drawing.Point(470, 106);
            this.btnShowTestImage.Name = "btnShowTestImage";
            this.btnShowTestImage.Size = new System.Drawing.Size(56, 46);
            this.btnShowTestImage.TabIndex = 75;
            this.btnShowTestImage.Text = "Show";
            this.btnShowTestImage.Click += new System.EventHandler(this.btnShowTestImage_Click);
            // 
            // btnSetXZGear
            // 
            this.btnSetXZGear.Location = new System.Drawing.Point(46, 9);
            this.btnSetXZGear.Name = "btnSetXZGear";
            this.btnSetXZGear.Size = new System.Drawing.Size(200, 41);
            this.btnSetXZGear.TabIndex = 99;
            this.btnSetXZGear.Text = "Set New XZ Gear";
            this.btnSetXZGear.Click += new System.EventHandler(this.btnSetXZGear_Click);
            // 
            // panelSetXZGear
            // 
            this.panelSetXZGear.BackColor = System.Drawing.Color.LawnGreen;
            this.panelSetXZGear.Controls.Add(this.lblXZGear);
            this.panelSetXZGear.Controls.Add(this.btnSetXZGear);
            this.panelSetXZGear.Location = new System.Drawing.Point(405, 464);
            this.panelSetXZGear.Name = "panelSetXZGear";
            this.panelSetXZGear.Size = new System.Drawing.Size(283, 84);
            // 
            // lblXZGear
            // 
            this.lblXZGear.Location = new System.Drawing.Point(68, 53);
            this.lblXZGear.Name = "lblXZGear";
            this.lblXZGear.Size = new System.Drawing.Size(200, 19);
            this.lblXZGear.Text = "Old type XZ Gear selected";
            // 
            // btnDevelopmentForm
            // 
            this.btnDevelopmentForm.Location = new System.Drawing.Point(137, 490);
            this.btnDevelopmentForm.Name = "btnDevelopmentForm";
            this.btnDevelopmentForm.Size = new System.Drawing.Size(95, 32);
            this.btnDevelopmentForm.TabIndex = 99;
            this.btnDevelopmentForm.Text = "Development";
            this.btnDevelopmentForm.Click += new System.EventHandler(this.btnDevelopmentForm_Click);
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(738, 568);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
            this.Controls.Add(this.btnDevelopmentForm);
            this.Controls.Add(this.panelSetXZGear);
            this.Controls.Add(this.btnShowTestImage);
            this.Controls.Add(this.btnNoise);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelCannula);
            this.Controls.Add(this.btnSetRemoteHost);
            this.Controls.Add(this.textRemoteHost);
            this.Controls.Add(this.cbTemperatureSerial);
            this.Controls.Add(this.transparentPanelReagentIndicators);
            this.Controls.Add(this.transparentPanelVials);
            this.Controls.Add(this.buttonResetRTS);
            this.Controls.Add(this.checkBoxDSR);
            this.Controls.Add(this.checkBoxCTS);
            this.Controls.Add(this.checkBoxRTS);
            this.Controls.Add(this.checkBoxDTR);
            this.Controls.Add(this.buttonResetPrinter);
            this.Controls.Add(this.buttonRS232Test);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.numericUpDownMixPosition);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.checkBoxBinaryIn);
            this.Controls.Add(this.panelRecordMacro);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonLogAD);
            this.Controls.Add(this.checkBoxAutoreadTemperature);
            this.Controls.Add(this.panel15);
            this.Controls.Add(this.labelSensorStatus);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonMechanicalTest);
            this.Controls.Add(this.buttonCalibrate);
            this.Controls.Add(this.buttonInitialize);
            this.Controls.Add(this.panel13);
            this.Controls.Add(this.panel12);
            this.Controls.Add(this.panelRinsePump);
            this.Controls.Add(this.buttonGetBinaryIn);
            this.Controls.Add(this.buttonGetVersion);
            this.Controls.Add(this.buttonGoToWashBin);
            this.Controls.Add(this.btnGetReading);
            this.Controls.Add(this.btnStartReading);
            this.Controls.Add(this.panelPipettingPump);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.btnGoToCalibrator);
            this.Controls.Add(this.numericUpDownGoToReagent);
            this.Controls.Add(this.btnGoToReagent);
            this.Controls.Add(this.numericUpDownGoToVial);
            this.Controls.Add(this.btnGoToVial);
            this.Controls.Add(this.panelX);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.panel14);
            this.Location = new System.Drawing.Point(10, 0);
            this.Name = "Form1";
            this.Text = "ISCUSflex Test Application";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.GotFocus += new System.EventHandler(this.Form1_GotFocus);
            // Mono raises no GotFocus on a form whose control takes the focus: run it when shown.
            this.VisibleChanged += new System.EventHandler(this.Form1_GotFocus);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelCannula.ResumeLayout(false);
            this.panelX.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panelPipettingPump.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panelRinsePump.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panelRecordMacro.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.transparentPanelReagentIndicators.ResumeLayout(false);
            this.transparentPanelVials.ResumeLayout(false);
            this.panelSetXZGear.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
