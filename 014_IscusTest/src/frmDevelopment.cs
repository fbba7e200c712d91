/*
 * A step-by-step test form for the instrument's liquid handling. Each syringe move waits for a
 * message box to be confirmed first. Initialize homes the motors, flushes, and then reveals Start.
 * Start runs part 1 (air gap, aspirate at the source, move to the cell), then an optional manual
 * adjustment loop, then part 2 (mix and dispense back). Every move goes through the calling form's
 * Aspirate, Dispense, Flush and GoTo methods or through static Form1 members. All volumes are in
 * tenths of a µL, and totalVolume and totalCenterVolume hold running counts shared by the sequence
 * and the adjust buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MILEDEX.WinCEControls;


namespace IscusTest
{
	/// <summary>
	/// Sample sequence
	///   Move rack analysis position
	///   Aspirate air gap (1 µL)
	///   Move to location
	///   Aspirate sample+reagent (15 µL)
	///   Move to cell (95 µL)
	/// 
	/// Speed and Ramp to use 400, 4000
	/// Center volume 90 µL
	/// 
	/// </summary>
	public class frmDevelopment : System.Windows.Forms.Form
	{

		/// <summary>
		/// Tenths of a µL. RunSequence reloads it from numBoxCenterVolume, the adjust buttons
		/// change it by 10 per click, and part 2 dispenses whatever it holds at that point.
		/// </summary>
		uint totalCenterVolume = 900;
		/// <summary>
		/// Adjust spins while this is true. btnContinue_Click clears it, and Adjust sets it back to
		/// true so the next run waits again.
		/// </summary>
		bool StayInAdjust = true;	

		/// <summary>
		/// Performs the aspirate, dispense, flush and positioning moves for this form.
		/// </summary>
		private Form1 theCallingForm;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private MILEDEX.WinCEControls.SIPNumericBox numBoxLowRamp;
		private MILEDEX.WinCEControls.SIPNumericBox numBoxLowSpeed;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private MILEDEX.WinCEControls.SIPNumericBox numBoxNormalRamp;
		private MILEDEX.WinCEControls.SIPNumericBox numBoxNormalSpeed;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnExtraFlush;
		private System.Windows.Forms.Label label7;
		private MILEDEX.WinCEControls.SIPNumericBox numBoxCenterVolume;
		private System.Windows.Forms.Label label6;
		private MILEDEX.WinCEControls.SIPNumericBox numBoxSampleReagentVolume;
		private System.Windows.Forms.Label label5;
		private MILEDEX.WinCEControls.SIPNumericBox numBoxAirGap;
		private System.Windows.Forms.Button btnDoAllHome;
		private System.Windows.Forms.Button btnAspirate;
		private System.Windows.Forms.Button btnDispense;
		private System.Windows.Forms.CheckBox cboxAllowAdjustment;
		private System.Windows.Forms.Button btnContinue;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton rbtnFromWashBin;
		private System.Windows.Forms.RadioButton rbtnFromCalibrator;
		private System.Windows.Forms.Label lblTotalVolume;

		// Total volume aspirated (from cell asp)
		private uint totalVolume = 0;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton rbSyringeSize500;
		private System.Windows.Forms.RadioButton rbSyringeSize250;
		private System.Windows.Forms.RadioButton rbSyringeSize100;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="aCallingForm"></param>

		public frmDevelopment(Form1 aCallingForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			theCallingForm = aCallingForm;

			// Red alert is turned off while this form is open; frmDevelopment_Closing turns it
			// back on.
			Form1.useRedAlert = false;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) { 
			#region 
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			#endregion 
		}


		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			#region 
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.rbSyringeSize500 = new System.Windows.Forms.RadioButton();
			this.rbSyringeSize250 = new System.Windows.Forms.RadioButton();
			this.rbSyringeSize100 = new System.Windows.Forms.RadioButton();
			this.label7 = new System.Windows.Forms.Label();
			this.numBoxCenterVolume = new MILEDEX.WinCEControls.SIPNumericBox();
			this.label6 = new System.Windows.Forms.Label();
			this.numBoxSampleReagentVolume = new MILEDEX.WinCEControls.SIPNumericBox();
			this.label5 = new System.Windows.Forms.Label();
			this.numBoxAirGap = new MILEDEX.WinCEControls.SIPNumericBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.numBoxNormalRamp = new MILEDEX.WinCEControls.SIPNumericBox();
			this.numBoxNormalSpeed = new MILEDEX.WinCEControls.SIPNumericBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.numBoxLowRamp = new MILEDEX.WinCEControls.SIPNumericBox();
			this.numBoxLowSpeed = new MILEDEX.WinCEControls.SIPNumericBox();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnExtraFlush = new System.Windows.Forms.Button();
			this.btnDoAllHome = new System.Windows.Forms.Button();
			this.btnAspirate = new System.Windows.Forms.Button();
			this.btnDispense = new System.Windows.Forms.Button();
			this.cboxAllowAdjustment = new System.Windows.Forms.CheckBox();
			this.btnContinue = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbtnFromCalibrator = new System.Windows.Forms.RadioButton();
			this.rbtnFromWashBin = new System.Windows.Forms.RadioButton();
			this.lblTotalVolume = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.numBoxCenterVolume);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.numBoxSampleReagentVolume);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.numBoxAirGap);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.numBoxNormalRamp);
			this.panel1.Controls.Add(this.numBoxNormalSpeed);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.numBoxLowRamp);
			this.panel1.Controls.Add(this.numBoxLowSpeed);
			this.panel1.Location = new System.Drawing.Point(27, 21);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(608, 170);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.rbSyringeSize500);
			this.panel3.Controls.Add(this.rbSyringeSize250);
			this.panel3.Controls.Add(this.rbSyringeSize100);
			this.panel3.Location = new System.Drawing.Point(481, 85);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(105, 72);
			// 
			// rbSyringeSize500
			// 
			this.rbSyringeSize500.Checked = true;
			this.rbSyringeSize500.Location = new System.Drawing.Point(12, 49);
			this.rbSyringeSize500.Name = "rbSyringeSize500";
			this.rbSyringeSize500.Size = new System.Drawing.Size(78, 20);
			this.rbSyringeSize500.TabIndex = 2;
			this.rbSyringeSize500.Text = "500 µL";
			this.rbSyringeSize500.CheckedChanged += new System.EventHandler(this.rbSyringeSize_CheckedChanged);
			// 
			// rbSyringeSize250
			// 
			this.rbSyringeSize250.Location = new System.Drawing.Point(13, 26);
			this.rbSyringeSize250.Name = "rbSyringeSize250";
			this.rbSyringeSize250.Size = new System.Drawing.Size(78, 20);
			this.rbSyringeSize250.TabIndex = 1;
			this.rbSyringeSize250.TabStop = false;
			this.rbSyringeSize250.Text = "250 µL";
			this.rbSyringeSize250.CheckedChanged += new System.EventHandler(this.rbSyringeSize_CheckedChanged);
			// 
			// rbSyringeSize100
			// 
			this.rbSyringeSize100.Location = new System.Drawing.Point(12, 3);
			this.rbSyringeSize100.Name = "rbSyringeSize100";
			this.rbSyringeSize100.Size = new System.Drawing.Size(78, 20);
			this.rbSyringeSize100.TabIndex = 0;
			this.rbSyringeSize100.TabStop = false;
			this.rbSyringeSize100.Text = "100 µL";
			this.rbSyringeSize100.CheckedChanged += new System.EventHandler(this.rbSyringeSize_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(444, 23);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(161, 20);
			this.label7.Text = "Center Volume (1/10 µL)";
			// 
			// numBoxCenterVolume
			// 
			this.numBoxCenterVolume.AcceptsTab = true;
			this.numBoxCenterVolume.DiacriticCharacters = false;
			this.numBoxCenterVolume.FolderProof = false;
			this.numBoxCenterVolume.GreekCharacters = false;
			this.numBoxCenterVolume.IntegerOnly = true;
			this.numBoxCenterVolume.LastControl = null;
			this.numBoxCenterVolume.Location = new System.Drawing.Point(444, 46);
			this.numBoxCenterVolume.Maximum = 1000;
			this.numBoxCenterVolume.Minimum = 800;
			this.numBoxCenterVolume.Name = "numBoxCenterVolume";
			this.numBoxCenterVolume.NextControl = null;
			this.numBoxCenterVolume.Numeric = false;
			this.numBoxCenterVolume.RollOver = false;
			this.numBoxCenterVolume.RussianCharacters = false;
			this.numBoxCenterVolume.Size = new System.Drawing.Size(100, 23);
			this.numBoxCenterVolume.TabIndex = 18;
			this.numBoxCenterVolume.Text = "840";
			this.numBoxCenterVolume.theInputPanel = null;
			this.numBoxCenterVolume.UpperCase = false;
			this.numBoxCenterVolume.Value = 840;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(308, 94);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(181, 20);
			this.label6.Text = "Sample+Reagent (1/10 µL)";
			// 
			// numBoxSampleReagentVolume
			// 
			this.numBoxSampleReagentVolume.AcceptsTab = true;
			this.numBoxSampleReagentVolume.DiacriticCharacters = false;
			this.numBoxSampleReagentVolume.FolderProof = false;
			this.numBoxSampleReagentVolume.GreekCharacters = false;
			this.numBoxSampleReagentVolume.IntegerOnly = true;
			this.numBoxSampleReagentVolume.LastControl = null;
			this.numBoxSampleReagentVolume.Location = new System.Drawing.Point(308, 116);
			this.numBoxSampleReagentVolume.Maximum = 150;
			this.numBoxSampleReagentVolume.Minimum = 60;
			this.numBoxSampleReagentVolume.Name = "numBoxSampleReagentVolume";
			this.numBoxSampleReagentVolume.NextControl = null;
			this.numBoxSampleReagentVolume.Numeric = false;
			this.numBoxSampleReagentVolume.RollOver = false;
			this.numBoxSampleReagentVolume.RussianCharacters = false;
			this.numBoxSampleReagentVolume.Size = new System.Drawing.Size(100, 23);
			this.numBoxSampleReagentVolume.TabIndex = 15;
			this.numBoxSampleReagentVolume.Text = "150";
			this.numBoxSampleReagentVolume.theInputPanel = null;
			this.numBoxSampleReagentVolume.UpperCase = false;
			this.numBoxSampleReagentVolume.Value = 150;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(308, 22);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 20);
			this.label5.Text = "Air Gap (1/10 µL)";
			// 
			// numBoxAirGap
			// 
			this.numBoxAirGap.AcceptsTab = true;
			this.numBoxAirGap.DiacriticCharacters = false;
			this.numBoxAirGap.FolderProof = false;
			this.numBoxAirGap.GreekCharacters = false;
			this.numBoxAirGap.IntegerOnly = true;
			this.numBoxAirGap.LastControl = null;
			this.numBoxAirGap.Location = new System.Drawing.Point(308, 45);
			this.numBoxAirGap.Maximum = 30;
			this.numBoxAirGap.Minimum = 5;
			this.numBoxAirGap.Name = "numBoxAirGap";
			this.numBoxAirGap.NextControl = null;
			this.numBoxAirGap.Numeric = false;
			this.numBoxAirGap.RollOver = false;
			this.numBoxAirGap.RussianCharacters = false;
			this.numBoxAirGap.Size = new System.Drawing.Size(100, 23);
			this.numBoxAirGap.TabIndex = 11;
			this.numBoxAirGap.Text = "10";
			this.numBoxAirGap.theInputPanel = null;
			this.numBoxAirGap.UpperCase = false;
			this.numBoxAirGap.Value = 10;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(167, 94);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Normal Ramp";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(23, 94);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.Text = "Normal Speed";
			// 
			// numBoxNormalRamp
			// 
			this.numBoxNormalRamp.AcceptsTab = true;
			this.numBoxNormalRamp.DiacriticCharacters = false;
			this.numBoxNormalRamp.FolderProof = false;
			this.numBoxNormalRamp.GreekCharacters = false;
			this.numBoxNormalRamp.IntegerOnly = true;
			this.numBoxNormalRamp.LastControl = null;
			this.numBoxNormalRamp.Location = new System.Drawing.Point(167, 116);
			this.numBoxNormalRamp.Maximum = 10000;
			this.numBoxNormalRamp.Minimum = 1000;
			this.numBoxNormalRamp.Name = "numBoxNormalRamp";
			this.numBoxNormalRamp.NextControl = null;
			this.numBoxNormalRamp.Numeric = false;
			this.numBoxNormalRamp.RollOver = false;
			this.numBoxNormalRamp.RussianCharacters = false;
			this.numBoxNormalRamp.Size = new System.Drawing.Size(100, 23);
			this.numBoxNormalRamp.TabIndex = 8;
			this.numBoxNormalRamp.Text = "8000";
			this.numBoxNormalRamp.theInputPanel = null;
			this.numBoxNormalRamp.UpperCase = false;
			this.numBoxNormalRamp.Value = 8000;
			// 
			// numBoxNormalSpeed
			// 
			this.numBoxNormalSpeed.AcceptsTab = true;
			this.numBoxNormalSpeed.DiacriticCharacters = false;
			this.numBoxNormalSpeed.FolderProof = false;
			this.numBoxNormalSpeed.GreekCharacters = false;
			this.numBoxNormalSpeed.IntegerOnly = true;
			this.numBoxNormalSpeed.LastControl = null;
			this.numBoxNormalSpeed.Location = new System.Drawing.Point(23, 117);
			this.numBoxNormalSpeed.Maximum = 1200;
			this.numBoxNormalSpeed.Minimum = 400;
			this.numBoxNormalSpeed.Name = "numBoxNormalSpeed";
			this.numBoxNormalSpeed.NextControl = null;
			this.numBoxNormalSpeed.Numeric = false;
			this.numBoxNormalSpeed.RollOver = false;
			this.numBoxNormalSpeed.RussianCharacters = false;
			this.numBoxNormalSpeed.Size = new System.Drawing.Size(100, 23);
			this.numBoxNormalSpeed.TabIndex = 7;
			this.numBoxNormalSpeed.Text = "1134";
			this.numBoxNormalSpeed.theInputPanel = null;
			this.numBoxNormalSpeed.UpperCase = false;
			this.numBoxNormalSpeed.Value = 1134;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(167, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "Low Ramp";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(23, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.Text = "Low Speed";
			this.label1.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
			// 
			// numBoxLowRamp
			// 
			this.numBoxLowRamp.AcceptsTab = true;
			this.numBoxLowRamp.DiacriticCharacters = false;
			this.numBoxLowRamp.FolderProof = false;
			this.numBoxLowRamp.GreekCharacters = false;
			this.numBoxLowRamp.IntegerOnly = true;
			this.numBoxLowRamp.LastControl = null;
			this.numBoxLowRamp.Location = new System.Drawing.Point(167, 45);
			this.numBoxLowRamp.Maximum = 10000;
			this.numBoxLowRamp.Minimum = 1000;
			this.numBoxLowRamp.Name = "numBoxLowRamp";
			this.numBoxLowRamp.NextControl = null;
			this.numBoxLowRamp.Numeric = false;
			this.numBoxLowRamp.RollOver = false;
			this.numBoxLowRamp.RussianCharacters = false;
			this.numBoxLowRamp.Size = new System.Drawing.Size(100, 23);
			this.numBoxLowRamp.TabIndex = 1;
			this.numBoxLowRamp.Text = "4000";
			this.numBoxLowRamp.theInputPanel = null;
			this.numBoxLowRamp.UpperCase = false;
			this.numBoxLowRamp.Value = 4000;
			// 
			// numBoxLowSpeed
			// 
			this.numBoxLowSpeed.AcceptsTab = true;
			this.numBoxLowSpeed.DiacriticCharacters = false;
			this.numBoxLowSpeed.FolderProof = false;
			this.numBoxLowSpeed.GreekCharacters = false;
			this.numBoxLowSpeed.IntegerOnly = true;
			this.numBoxLowSpeed.LastControl = null;
			this.numBoxLowSpeed.Location = new System.Drawing.Point(23, 46);
			this.numBoxLowSpeed.Maximum = 1200;
			this.numBoxLowSpeed.Minimum = 400;
			this.numBoxLowSpeed.Name = "numBoxLowSpeed";
			this.numBoxLowSpeed.NextControl = null;
			this.numBoxLowSpeed.Numeric = false;
			this.numBoxLowSpeed.RollOver = false;
			this.numBoxLowSpeed.RussianCharacters = false;
			this.numBoxLowSpeed.Size = new System.Drawing.Size(100, 23);
			this.numBoxLowSpeed.TabIndex = 0;
			this.numBoxLowSpeed.Text = "567";
			this.numBoxLowSpeed.theInputPanel = null;
			this.numBoxLowSpeed.UpperCase = false;
			this.numBoxLowSpeed.Value = 567;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(27, 206);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(402, 58);
			this.btnStart.TabIndex = 1;
			this.btnStart.Text = "Start Sequence";
			this.btnStart.Visible = false;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnExtraFlush
			// 
			this.btnExtraFlush.Location = new System.Drawing.Point(134, 280);
			this.btnExtraFlush.Name = "btnExtraFlush";
			this.btnExtraFlush.Size = new System.Drawing.Size(78, 58);
			this.btnExtraFlush.TabIndex = 2;
			this.btnExtraFlush.Text = "Extra Flush";
			this.btnExtraFlush.Visible = false;
			this.btnExtraFlush.Click += new System.EventHandler(this.btnExtraFlush_Click);
			// 
			// btnDoAllHome
			// 
			this.btnDoAllHome.Location = new System.Drawing.Point(27, 280);
			this.btnDoAllHome.Name = "btnDoAllHome";
			this.btnDoAllHome.Size = new System.Drawing.Size(78, 58);
			this.btnDoAllHome.TabIndex = 3;
			this.btnDoAllHome.Text = "Initialize";
			this.btnDoAllHome.Click += new System.EventHandler(this.btnDoAllHome_Click);
			// 
			// btnAspirate
			// 
			this.btnAspirate.Location = new System.Drawing.Point(248, 320);
			this.btnAspirate.Name = "btnAspirate";
			this.btnAspirate.Size = new System.Drawing.Size(78, 58);
			this.btnAspirate.TabIndex = 4;
			this.btnAspirate.Text = "Asp 1 µL";
			this.btnAspirate.Visible = false;
			this.btnAspirate.Click += new System.EventHandler(this.btnAspirate_Click);
			// 
			// btnDispense
			// 
			this.btnDispense.Location = new System.Drawing.Point(351, 320);
			this.btnDispense.Name = "btnDispense";
			this.btnDispense.Size = new System.Drawing.Size(78, 58);
			this.btnDispense.TabIndex = 5;
			this.btnDispense.Text = "Dis 1 µL";
			this.btnDispense.Visible = false;
			this.btnDispense.Click += new System.EventHandler(this.btnDispense_Click);
			// 
			// cboxAllowAdjustment
			// 
			this.cboxAllowAdjustment.Location = new System.Drawing.Point(248, 280);
			this.cboxAllowAdjustment.Name = "cboxAllowAdjustment";
			this.cboxAllowAdjustment.Size = new System.Drawing.Size(148, 20);
			this.cboxAllowAdjustment.TabIndex = 6;
			this.cboxAllowAdjustment.Text = "Allow adjustment";
			// 
			// btnContinue
			// 
			this.btnContinue.Location = new System.Drawing.Point(452, 320);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Size = new System.Drawing.Size(78, 58);
			this.btnContinue.TabIndex = 7;
			this.btnContinue.Text = "Continue";
			this.btnContinue.Visible = false;
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rbtnFromCalibrator);
			this.panel2.Controls.Add(this.rbtnFromWashBin);
			this.panel2.Location = new System.Drawing.Point(448, 203);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(166, 96);
			// 
			// rbtnFromCalibrator
			// 
			this.rbtnFromCalibrator.Location = new System.Drawing.Point(22, 56);
			this.rbtnFromCalibrator.Name = "rbtnFromCalibrator";
			this.rbtnFromCalibrator.Size = new System.Drawing.Size(128, 20);
			this.rbtnFromCalibrator.TabIndex = 1;
			this.rbtnFromCalibrator.TabStop = false;
			this.rbtnFromCalibrator.Text = "From Calibrator";
			// 
			// rbtnFromWashBin
			// 
			this.rbtnFromWashBin.Checked = true;
			this.rbtnFromWashBin.Location = new System.Drawing.Point(21, 16);
			this.rbtnFromWashBin.Name = "rbtnFromWashBin";
			this.rbtnFromWashBin.Size = new System.Drawing.Size(129, 20);
			this.rbtnFromWashBin.TabIndex = 0;
			this.rbtnFromWashBin.Text = "From wash bin";
			// 
			// lblTotalVolume
			// 
			this.lblTotalVolume.Location = new System.Drawing.Point(248, 395);
			this.lblTotalVolume.Name = "lblTotalVolume";
			this.lblTotalVolume.Size = new System.Drawing.Size(282, 20);
			this.lblTotalVolume.Text = "Total aspirated volume = 0 µL";
			// 
			// frmDevelopment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Controls.Add(this.lblTotalVolume);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.cboxAllowAdjustment);
			this.Controls.Add(this.btnDispense);
			this.Controls.Add(this.btnAspirate);
			this.Controls.Add(this.btnDoAllHome);
			this.Controls.Add(this.btnExtraFlush);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Name = "frmDevelopment";
			this.Text = "Development Form";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDevelopment_Closing);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			#endregion
		}
		#endregion


		private void label1_ParentChanged(object sender, System.EventArgs e)
		{
		
		}

  /// <summary>
  /// Message boxes and DoEvents keep the UI live during the run. Disabling Start and hiding Extra
  /// Flush and Initialize stops a second run or homing from starting midway, and RunSequencePart2
  /// restores these buttons.
  /// </summary>
  private void btnStart_Click(object sender, System.EventArgs e) {
   btnStart.Text = "Running";
   btnStart.Enabled = false;
   btnExtraFlush.Visible = false;
   btnDoAllHome.Visible = false;
   RunSequence();
  }

  /// <summary>
  /// Run part 1 of the sequence, with a dialog popup after each step
  /// so we can see exactly what happened
  /// </summary>
  private void RunSequencePart1() {
   Form1.XZ.GoToHomeZ();
   MessageBox.Show(string.Format("Press OK to aspirate air gap ({0} µL) ...", numBoxAirGap.Value / 10.0));
   // Arguments are speed, ramp and volume in tenths of a µL. With the default air gap of 10, this
   // aspirates 1 µL at the low speed and ramp.
   theCallingForm.Aspirate((uint)numBoxLowSpeed.Value,
    (uint)numBoxLowRamp.Value,
    (uint)numBoxAirGap.Value);
   AddToTotalVolumeText((int)numBoxAirGap.Value);
   // Aspirate from wash bin or calibrator?
   if (rbtnFromWashBin.Checked) {
    theCallingForm.GoToWashBin();
   }
   else if (rbtnFromCalibrator.Checked) {
    // In the calibrator branch the rack is moved to its analysis position before the arm goes to
    // the calibrator.
    Form1.RackMotor.MoveToAnalysisPosition();
    theCallingForm.GoToCalibrator();
   }
   MessageBox.Show(string.Format("Press OK to aspirate sample+reagent ({0:F1} µL)", numBoxSampleReagentVolume.Value / 10.0));
   theCallingForm.Aspirate((uint)numBoxLowSpeed.Value,
    (uint)numBoxLowRamp.Value,
    (uint)numBoxSampleReagentVolume.Value);
   AddToTotalVolumeText((int)numBoxSampleReagentVolume.Value);
   MessageBox.Show(string.Format("Press OK to move sample to cell ({0:F1} µL) ...", numBoxCenterVolume.Value / 10.0));
   // Z is homed before the center volume is aspirated, and this aspiration uses the normal speed
   // and ramp rather than the low ones.
   Form1.XZ.GoToHomeZ();
   theCallingForm.Aspirate((uint)numBoxNormalSpeed.Value,
    (uint)numBoxNormalRamp.Value,
    (uint)numBoxCenterVolume.Value);
   AddToTotalVolumeText((int)numBoxCenterVolume.Value);
  }

  private void Adjust() {
   SetAdjustButtonsVisible(true);
   btnAspirate.Focus();
   // A busy loop that pumps the message queue so the Asp, Dis and Continue clicks get handled. It
   // returns only after btnContinue_Click clears StayInAdjust.
   while (StayInAdjust) {
    Application.DoEvents();
   }
   SetAdjustButtonsVisible(false);
   StayInAdjust = true;
  }

  private void SetAdjustButtonsVisible(bool visible) {
   btnAspirate.Visible = visible;
   btnDispense.Visible = visible;
   btnContinue.Visible = visible;
  }

  private void ResetTotalVolumeText() {
   // Adding the negative of the current total brings it to zero through the same label update, for
   // example 250 plus -250.
   AddToTotalVolumeText(-(int)totalVolume);
  }

  private void AddToTotalVolumeText(int volume) {
   // A negative volume cast to uint still subtracts because unchecked uint addition wraps, so 250
   // + (uint)(-150) gives 100.
   totalVolume += (uint)volume;
   lblTotalVolume.Text = string.Format("Total volume aspirated = {0:F1} µL", totalVolume/10.0);
   // Repaints the label before the next blocking message box or motor call.
   Application.DoEvents();
  }

		/// <summary>
		/// Perform the sequence
		/// </summary>
  private void RunSequence() {
   // The sequence works on a copy of the box value, so adjust clicks change only this field.
   // totalVolume is zeroed without a label refresh; the label catches up on the first
   // AddToTotalVolumeText call.
   totalCenterVolume = (uint)numBoxCenterVolume.Value;
   totalVolume = 0;

   RunSequencePart1();
   if (cboxAllowAdjustment.Checked) {
    Adjust();
   }
   // With the defaults and two Asp clicks, the count reaches 10+150+840+20 = 1020 by this point.
   // Part 2 then adds 150, takes off 150 and dispenses 860, which leaves 160 until the closing
   // extra flush resets it.
   RunSequencePart2();
  }


  /// <summary>
  /// Part 2 is not dependent on negative or positive adjustment
  /// since the undershoot/overshoot is compensated on the next
  /// aspirate/dispense anyway.
  /// </summary>
  private void RunSequencePart2() {
   MessageBox.Show(string.Format("Press OK to aspirate {0:F1} µL", numBoxSampleReagentVolume.Value / 10.0));
   theCallingForm.Aspirate((uint)numBoxNormalSpeed.Value,
    (uint)numBoxNormalRamp.Value,
    (uint)numBoxSampleReagentVolume.Value);
   AddToTotalVolumeText((int)numBoxSampleReagentVolume.Value);
   MessageBox.Show(string.Format("Press OK to dispense {0:F1} µL", numBoxSampleReagentVolume.Value / 10.0));
   theCallingForm.Dispense((uint)numBoxNormalSpeed.Value,
    (uint)numBoxNormalRamp.Value,
    (uint)numBoxSampleReagentVolume.Value);
   AddToTotalVolumeText(-(int)numBoxSampleReagentVolume.Value);
   // Dispenses the adjusted center volume, e.g. 840 + 20 = 860 tenths, so the µL added by hand are
   // pushed back too.
   MessageBox.Show(string.Format("Press OK to dispense {0:F1} µL", totalCenterVolume / 10.0));
   theCallingForm.Dispense((uint)numBoxNormalSpeed.Value,
    (uint)numBoxNormalRamp.Value,
    totalCenterVolume);
   AddToTotalVolumeText(-(int)totalCenterVolume);
   theCallingForm.GoToWashBin();
   Form1.Syringe.GoToHomeSyr();
   btnStart.Text = "Start Sequence";
   btnExtraFlush.Visible = true;
   btnDoAllHome.Visible = true;
   btnStart.Enabled = true;
   // Each run ends with the extra flush, which aspirates 3 µL and zeroes the displayed total.
   btnExtraFlush_Click(this, null);
   btnStart.Focus();
  }

		private void btnDoAllHome_Click(object sender, System.EventArgs e)
		{

			// Z is homed before X, then the arm goes to the wash bin, and only then are both
			// syringes homed.
			Form1.XZ.GoToHomeZ();
			Form1.XZ.GoToHomeX();
			Form1.XZ.GoToWashBin();
			Form1.Syringe.GoToHomeSyr();
			Form1.WashSyringe.GoToHomeWashSyr();
   SetAdjustButtonsVisible(false);
   // Now allow the extra flush to be performed since all motors are home
   btnExtraFlush.Visible = true;
   btnStart.Visible = true;
   // Do extra flush in case we are initializign due to a pause, since
   // the pattern impressed upon us by the host computer may be different
   // than what the flush top does normally
   btnExtraFlush_Click(sender, e);
   btnStart.Focus();
		}

  /// <summary>
  /// This flush will be different from the normal GUI flush because we aspirate
  /// 3 µL at low speed
  /// </summary>
  private void btnExtraFlush_Click(object sender, System.EventArgs e) {
   theCallingForm.Flush();
   // 30 tenths is 3 µL. This aspiration is not counted, since ResetTotalVolumeText zeroes the
   // total right after.
   theCallingForm.Aspirate((uint)numBoxLowSpeed.Value,
    (uint)numBoxLowRamp.Value,
    30);
   ResetTotalVolumeText();
   btnStart.Focus();
  }

  private void btnAspirate_Click(object sender, System.EventArgs e) {
   theCallingForm.Aspirate((uint)numBoxLowSpeed.Value,
    (uint)numBoxLowRamp.Value,
    10);
   // Each click is 10 tenths, or 1 µL, and is added to totalCenterVolume so part 2 dispenses it
   // back out.
   totalCenterVolume += 10;
   AddToTotalVolumeText(10);
  }

  private void btnDispense_Click(object sender, System.EventArgs e) {
   theCallingForm.Dispense((uint)numBoxLowSpeed.Value,
    (uint)numBoxLowRamp.Value,
    10);
   // Mirrors btnAspirate_Click and takes 1 µL off both the center volume and the displayed total.
   totalCenterVolume -= 10;
   AddToTotalVolumeText(-10);
  }

  private void btnContinue_Click(object sender, System.EventArgs e) {
   StayInAdjust = false;
  }

  private void frmDevelopment_Closing(object sender, System.ComponentModel.CancelEventArgs e) {   
   Form1.useRedAlert = true;
  }

  /// <summary>
  /// One handler serves all three buttons. It also fires on the button being unchecked, so it reads
  /// the current state instead of the sender; the else branch covers 500, which is checked by
  /// default.
  /// </summary>
  private void rbSyringeSize_CheckedChanged(object sender, System.EventArgs e) {
   if (this.rbSyringeSize100.Checked) {
    Form1.SyrSyringeSize = 100;    
   } else if (this.rbSyringeSize250.Checked) {
    Form1.SyrSyringeSize = 250;
   } else {
    Form1.SyrSyringeSize = 500;
   }
  }
 }
}
