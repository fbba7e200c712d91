/*
 * Runs three service adjustments of the analyzer, each on its own panel: the cannula X/Z offset or
 * the X of reagent 1 or the wash bin, the vial holder analysis or lock position, and the hatch
 * close position. Every panel follows the same order. Start aborts running work and opens a
 * session through IViewController, the plus and minus buttons jog the position, and the button
 * labelled Stop ends the session. For the vial and hatch panels, a StepperMotorPositionAdjustedRI
 * passed to DisplayRunInfo then shows the proposed value and enables Apply. Model_ServiceGUI holds
 * the shared state: the XZ mode, copies of the reagent and wash-bin positions, the proposed
 * positions, and the defaults and step factors used for display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.RunInformation;
using MILEDEX.WinCEControls;

namespace MILEDEX.ServiceGUI_Iscus
{
	/// <summary>
	/// Setup steps 6 to 8: the cannula XZ offset (and the X of reagent 1 and the wash bin), the vial
	/// holder analysis and lock positions, and the hatch close position.
	/// </summary>
	public class FormStep2 : System.Windows.Forms.Form
	{
		//**************** Variables **********************
		private MILEDEX.ViewLibrary.Interfaces.IViewController theIViewController;
		/// <summary>
		/// Registered through FormCreated; holds the session state this form reads and writes, and
		/// raises the events that refresh it.
		/// </summary>
		private Model_ServiceGUI theModel;

		#region Windows Form Designer generated code

		// Step 6. Adjust XZ Offset
		private System.Windows.Forms.Panel panelAdjustXZOffset;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RadioButton rbtnXZModeCannula;
		private System.Windows.Forms.RadioButton rbtnXZModeReagent1;
		private System.Windows.Forms.RadioButton rbtnXZModeWashBin;
		private System.Windows.Forms.Label lblCurrentXZOffset;
		private System.Windows.Forms.Label lblAdjustXZOffset;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustXZOffsetStart;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustXZOffsetMeasure;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustXOffsetDecrease;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustXOffsetIncrease;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustZOffsetDecrease;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustZOffsetIncrease;
		private MILEDEX.WinCEControls.ColoredButton btnResetXZOffset;
		// Step 7. Adjust Vial Positions
		private System.Windows.Forms.Panel panelAdjustVialPositions;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.RadioButton rbtnAdjustVialAnalysis;
		private System.Windows.Forms.RadioButton rbtnAdjustVialLock;
		private System.Windows.Forms.Label lblCurrentVialAnalysisOffset;
		private System.Windows.Forms.Label lblVialAnalysisOffsetDegrees;
		private System.Windows.Forms.Label lblCurrentVialLockOffset;
		private System.Windows.Forms.Label lblVialLockOffsetDegrees;
		private System.Windows.Forms.Label lblAdjustVialPosition;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustVialPositionStart;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustVialPositionMeasure;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustVialPositionApply;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustVialPositionDecrease;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustVialPositionIncrease;
		private MILEDEX.WinCEControls.ColoredButton btnResetVialPosition;
		private MILEDEX.WinCEControls.ColoredButton btnTestVialLockPosition;
		// Step 8. Adjust Hatch Close Position
		private System.Windows.Forms.Panel panelAdjustHatchClosePosition;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblCurrentHatchCloseOffset;
		private System.Windows.Forms.Label lblHatchCloseOffset;
		private System.Windows.Forms.Label lblAdjustHatchClosePosition;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustHatchClosePositionStart;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustHatchClosePositionMeasure;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustHatchClosePositionApply;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustHatchClosePositionDecrease;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustHatchClosePositionIncrease;
		private MILEDEX.WinCEControls.ColoredButton btnResetHatchClosePosition;

		#endregion

		//************** Methods ************************

		#region Constructor etc
		//------------------------------------------------------
		public FormStep2(MILEDEX.ViewLibrary.Interfaces.IViewController aIViewController, Model_ServiceGUI aModel)
		{
			InitializeComponent();

			theIViewController = aIViewController;
			theModel = aModel;
			// The form is registered with the model before its events are subscribed.
			theModel.FormCreated(this);

			// The model raises these to refresh panel enabling and the current offset labels; the
			// Load handler also runs both methods once.
			theModel.OnUpdateEnabledServiceGroups += new Model_ServiceGUI.SimpleEventHandler(UpdateEnabledServiceGroups);
			theModel.OnUpdateCurrentOffsets += new Model_ServiceGUI.SimpleEventHandler(UpdateCurrentOffsets);
		}

		//------------------------------------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelAdjustXZOffset = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.rbtnXZModeCannula = new System.Windows.Forms.RadioButton();
			this.rbtnXZModeReagent1 = new System.Windows.Forms.RadioButton();
			this.rbtnXZModeWashBin = new System.Windows.Forms.RadioButton();
			this.lblCurrentXZOffset = new System.Windows.Forms.Label();
			this.lblAdjustXZOffset = new System.Windows.Forms.Label();
			this.btnAdjustXZOffsetStart = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustXZOffsetMeasure = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustXOffsetDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustXOffsetIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustZOffsetDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustZOffsetIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnResetXZOffset = new MILEDEX.WinCEControls.ColoredButton();
			this.panelAdjustVialPositions = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.rbtnAdjustVialAnalysis = new System.Windows.Forms.RadioButton();
			this.rbtnAdjustVialLock = new System.Windows.Forms.RadioButton();
			this.lblCurrentVialAnalysisOffset = new System.Windows.Forms.Label();
			this.lblVialAnalysisOffsetDegrees = new System.Windows.Forms.Label();
			this.lblCurrentVialLockOffset = new System.Windows.Forms.Label();
			this.lblVialLockOffsetDegrees = new System.Windows.Forms.Label();
			this.lblAdjustVialPosition = new System.Windows.Forms.Label();
			this.btnAdjustVialPositionStart = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustVialPositionMeasure = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustVialPositionApply = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustVialPositionDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustVialPositionIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnResetVialPosition = new MILEDEX.WinCEControls.ColoredButton();
			this.btnTestVialLockPosition = new MILEDEX.WinCEControls.ColoredButton();
			this.panelAdjustHatchClosePosition = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.lblCurrentHatchCloseOffset = new System.Windows.Forms.Label();
			this.lblHatchCloseOffset = new System.Windows.Forms.Label();
			this.lblAdjustHatchClosePosition = new System.Windows.Forms.Label();
			this.btnAdjustHatchClosePositionStart = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustHatchClosePositionMeasure = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustHatchClosePositionApply = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustHatchClosePositionDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustHatchClosePositionIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnResetHatchClosePosition = new MILEDEX.WinCEControls.ColoredButton();
			this.panelAdjustXZOffset.SuspendLayout();
			this.panelAdjustVialPositions.SuspendLayout();
			this.panelAdjustHatchClosePosition.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelAdjustXZOffset
			// 
			this.panelAdjustXZOffset.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustXZOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.panelAdjustXZOffset.Controls.Add(this.label6);
			this.panelAdjustXZOffset.Controls.Add(this.rbtnXZModeCannula);
			this.panelAdjustXZOffset.Controls.Add(this.rbtnXZModeReagent1);
			this.panelAdjustXZOffset.Controls.Add(this.rbtnXZModeWashBin);
			this.panelAdjustXZOffset.Controls.Add(this.lblCurrentXZOffset);
			this.panelAdjustXZOffset.Controls.Add(this.lblAdjustXZOffset);
			this.panelAdjustXZOffset.Controls.Add(this.btnAdjustXZOffsetStart);
			this.panelAdjustXZOffset.Controls.Add(this.btnAdjustXZOffsetMeasure);
			this.panelAdjustXZOffset.Controls.Add(this.btnAdjustXOffsetDecrease);
			this.panelAdjustXZOffset.Controls.Add(this.btnAdjustXOffsetIncrease);
			this.panelAdjustXZOffset.Controls.Add(this.btnAdjustZOffsetDecrease);
			this.panelAdjustXZOffset.Controls.Add(this.btnAdjustZOffsetIncrease);
			this.panelAdjustXZOffset.Controls.Add(this.btnResetXZOffset);
			this.panelAdjustXZOffset.Location = new System.Drawing.Point(8, 8);
			this.panelAdjustXZOffset.Size = new System.Drawing.Size(384, 144);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label6.Location = new System.Drawing.Point(8, 8);
			this.label6.Size = new System.Drawing.Size(240, 20);
			this.label6.Text = "6. Adjust XZ Offset";
			// 
			// rbtnXZModeCannula
			// 
			this.rbtnXZModeCannula.Checked = true;
			this.rbtnXZModeCannula.Location = new System.Drawing.Point(8, 32);
			this.rbtnXZModeCannula.Size = new System.Drawing.Size(96, 20);
			this.rbtnXZModeCannula.Text = "Cannula";
			// 
			// rbtnXZModeReagent1
			// 
			this.rbtnXZModeReagent1.Location = new System.Drawing.Point(8, 56);
			this.rbtnXZModeReagent1.Size = new System.Drawing.Size(96, 20);
			this.rbtnXZModeReagent1.Text = "Reagent 1";
			// 
			// rbtnXZModeWashBin
			// 
			this.rbtnXZModeWashBin.Location = new System.Drawing.Point(8, 80);
			this.rbtnXZModeWashBin.Size = new System.Drawing.Size(96, 20);
			this.rbtnXZModeWashBin.Text = "Wash bin";
			// 
			// lblCurrentXZOffset
			// 
			this.lblCurrentXZOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblCurrentXZOffset.Location = new System.Drawing.Point(112, 32);
			this.lblCurrentXZOffset.Size = new System.Drawing.Size(136, 40);
			this.lblCurrentXZOffset.Text = "X offset: 0\nZ offset: 0";
			// 
			// lblAdjustXZOffset
			// 
			this.lblAdjustXZOffset.Location = new System.Drawing.Point(112, 72);
			this.lblAdjustXZOffset.Size = new System.Drawing.Size(136, 32);
			this.lblAdjustXZOffset.Text = "Adjust the cannula X/Z position";
			this.lblAdjustXZOffset.Visible = false;
			// 
			// btnAdjustXZOffsetStart
			// 
			this.btnAdjustXZOffsetStart.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustXZOffsetStart.Location = new System.Drawing.Point(8, 112);
			this.btnAdjustXZOffsetStart.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustXZOffsetStart.Text = "Start";
			this.btnAdjustXZOffsetStart.Click += new System.EventHandler(this.btnAdjustXZOffsetStart_Click);
			// 
			// btnAdjustXZOffsetMeasure
			// 
			this.btnAdjustXZOffsetMeasure.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustXZOffsetMeasure.Enabled = false;
			this.btnAdjustXZOffsetMeasure.Location = new System.Drawing.Point(88, 112);
			this.btnAdjustXZOffsetMeasure.Size = new System.Drawing.Size(80, 24);
			this.btnAdjustXZOffsetMeasure.Text = "Stop";
			this.btnAdjustXZOffsetMeasure.Click += new System.EventHandler(this.btnAdjustXZOffsetMeasure_Click);
			// 
			// btnAdjustXOffsetDecrease
			// 
			this.btnAdjustXOffsetDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustXOffsetDecrease.Enabled = false;
			this.btnAdjustXOffsetDecrease.Location = new System.Drawing.Point(256, 8);
			this.btnAdjustXOffsetDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustXOffsetDecrease.Text = "X -";
			this.btnAdjustXOffsetDecrease.Click += new System.EventHandler(this.btnAdjustXOffsetDecrease_Click);
			// 
			// btnAdjustXOffsetIncrease
			// 
			this.btnAdjustXOffsetIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustXOffsetIncrease.Enabled = false;
			this.btnAdjustXOffsetIncrease.Location = new System.Drawing.Point(256, 40);
			this.btnAdjustXOffsetIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustXOffsetIncrease.Text = "X +";
			this.btnAdjustXOffsetIncrease.Click += new System.EventHandler(this.btnAdjustXOffsetIncrease_Click);
			// 
			// btnAdjustZOffsetDecrease
			// 
			this.btnAdjustZOffsetDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustZOffsetDecrease.Enabled = false;
			this.btnAdjustZOffsetDecrease.Location = new System.Drawing.Point(320, 8);
			this.btnAdjustZOffsetDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustZOffsetDecrease.Text = "Z -";
			this.btnAdjustZOffsetDecrease.Click += new System.EventHandler(this.btnAdjustZOffsetDecrease_Click);
			// 
			// btnAdjustZOffsetIncrease
			// 
			this.btnAdjustZOffsetIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustZOffsetIncrease.Enabled = false;
			this.btnAdjustZOffsetIncrease.Location = new System.Drawing.Point(320, 40);
			this.btnAdjustZOffsetIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustZOffsetIncrease.Text = "Z +";
			this.btnAdjustZOffsetIncrease.Click += new System.EventHandler(this.btnAdjustZOffsetIncrease_Click);
			// 
			// btnResetXZOffset
			// 
			this.btnResetXZOffset.BackColor = System.Drawing.Color.CadetBlue;
			this.btnResetXZOffset.Location = new System.Drawing.Point(320, 72);
			this.btnResetXZOffset.Size = new System.Drawing.Size(56, 24);
			this.btnResetXZOffset.Text = "0";
			this.btnResetXZOffset.Click += new System.EventHandler(this.btnResetXZOffset_Click);
			// 
			// panelAdjustVialPositions
			// 
			this.panelAdjustVialPositions.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustVialPositions.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.panelAdjustVialPositions.Controls.Add(this.label7);
			this.panelAdjustVialPositions.Controls.Add(this.rbtnAdjustVialAnalysis);
			this.panelAdjustVialPositions.Controls.Add(this.rbtnAdjustVialLock);
			this.panelAdjustVialPositions.Controls.Add(this.lblCurrentVialAnalysisOffset);
			this.panelAdjustVialPositions.Controls.Add(this.lblVialAnalysisOffsetDegrees);
			this.panelAdjustVialPositions.Controls.Add(this.lblCurrentVialLockOffset);
			this.panelAdjustVialPositions.Controls.Add(this.lblVialLockOffsetDegrees);
			this.panelAdjustVialPositions.Controls.Add(this.lblAdjustVialPosition);
			this.panelAdjustVialPositions.Controls.Add(this.btnAdjustVialPositionStart);
			this.panelAdjustVialPositions.Controls.Add(this.btnAdjustVialPositionMeasure);
			this.panelAdjustVialPositions.Controls.Add(this.btnAdjustVialPositionApply);
			this.panelAdjustVialPositions.Controls.Add(this.btnAdjustVialPositionDecrease);
			this.panelAdjustVialPositions.Controls.Add(this.btnAdjustVialPositionIncrease);
			this.panelAdjustVialPositions.Controls.Add(this.btnResetVialPosition);
			this.panelAdjustVialPositions.Controls.Add(this.btnTestVialLockPosition);
			this.panelAdjustVialPositions.Location = new System.Drawing.Point(400, 8);
			this.panelAdjustVialPositions.Size = new System.Drawing.Size(384, 144);
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label7.Location = new System.Drawing.Point(8, 8);
			this.label7.Size = new System.Drawing.Size(304, 20);
			this.label7.Text = "7. Adjust Vial Positions";
			// 
			// rbtnAdjustVialAnalysis
			// 
			this.rbtnAdjustVialAnalysis.Checked = true;
			this.rbtnAdjustVialAnalysis.Location = new System.Drawing.Point(8, 32);
			this.rbtnAdjustVialAnalysis.Size = new System.Drawing.Size(88, 20);
			this.rbtnAdjustVialAnalysis.Text = "Analysis";
			// 
			// rbtnAdjustVialLock
			// 
			this.rbtnAdjustVialLock.Location = new System.Drawing.Point(8, 56);
			this.rbtnAdjustVialLock.Size = new System.Drawing.Size(88, 20);
			this.rbtnAdjustVialLock.Text = "Lock";
			// 
			// lblCurrentVialAnalysisOffset
			// 
			this.lblCurrentVialAnalysisOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblCurrentVialAnalysisOffset.Location = new System.Drawing.Point(96, 32);
			this.lblCurrentVialAnalysisOffset.Size = new System.Drawing.Size(112, 20);
			this.lblCurrentVialAnalysisOffset.Text = "Current: X.XX°";
			// 
			// lblVialAnalysisOffsetDegrees
			// 
			this.lblVialAnalysisOffsetDegrees.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblVialAnalysisOffsetDegrees.Location = new System.Drawing.Point(208, 32);
			this.lblVialAnalysisOffsetDegrees.Size = new System.Drawing.Size(104, 20);
			this.lblVialAnalysisOffsetDegrees.Text = "New: X.XX°";
			this.lblVialAnalysisOffsetDegrees.Visible = false;
			// 
			// lblCurrentVialLockOffset
			// 
			this.lblCurrentVialLockOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblCurrentVialLockOffset.Location = new System.Drawing.Point(96, 56);
			this.lblCurrentVialLockOffset.Size = new System.Drawing.Size(112, 20);
			this.lblCurrentVialLockOffset.Text = "Current: X.XX°";
			// 
			// lblVialLockOffsetDegrees
			// 
			this.lblVialLockOffsetDegrees.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblVialLockOffsetDegrees.Location = new System.Drawing.Point(208, 56);
			this.lblVialLockOffsetDegrees.Size = new System.Drawing.Size(104, 20);
			this.lblVialLockOffsetDegrees.Text = "New: X.XX°";
			this.lblVialLockOffsetDegrees.Visible = false;
			// 
			// lblAdjustVialPosition
			// 
			this.lblAdjustVialPosition.Location = new System.Drawing.Point(96, 80);
			this.lblAdjustVialPosition.Size = new System.Drawing.Size(216, 20);
			this.lblAdjustVialPosition.Text = "Adjust vial holder position";
			this.lblAdjustVialPosition.Visible = false;
			// 
			// btnAdjustVialPositionStart
			// 
			this.btnAdjustVialPositionStart.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialPositionStart.Location = new System.Drawing.Point(8, 112);
			this.btnAdjustVialPositionStart.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustVialPositionStart.Text = "Start";
			this.btnAdjustVialPositionStart.Click += new System.EventHandler(this.btnAdjustVialPositionStart_Click);
			// 
			// btnAdjustVialPositionMeasure
			// 
			this.btnAdjustVialPositionMeasure.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialPositionMeasure.Enabled = false;
			this.btnAdjustVialPositionMeasure.Location = new System.Drawing.Point(88, 112);
			this.btnAdjustVialPositionMeasure.Size = new System.Drawing.Size(80, 24);
			this.btnAdjustVialPositionMeasure.Text = "Stop";
			this.btnAdjustVialPositionMeasure.Click += new System.EventHandler(this.btnAdjustVialPositionMeasure_Click);
			// 
			// btnAdjustVialPositionApply
			// 
			this.btnAdjustVialPositionApply.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialPositionApply.Enabled = false;
			this.btnAdjustVialPositionApply.Location = new System.Drawing.Point(176, 112);
			this.btnAdjustVialPositionApply.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustVialPositionApply.Text = "Apply";
			this.btnAdjustVialPositionApply.Click += new System.EventHandler(this.btnAdjustVialPositionApply_Click);
			// 
			// btnAdjustVialPositionDecrease
			// 
			this.btnAdjustVialPositionDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialPositionDecrease.Location = new System.Drawing.Point(320, 8);
			this.btnAdjustVialPositionDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustVialPositionDecrease.Text = "-";
			this.btnAdjustVialPositionDecrease.Click += new System.EventHandler(this.btnAdjustVialPositionDecrease_Click);
			// 
			// btnAdjustVialPositionIncrease
			// 
			this.btnAdjustVialPositionIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialPositionIncrease.Location = new System.Drawing.Point(320, 40);
			this.btnAdjustVialPositionIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustVialPositionIncrease.Text = "+";
			this.btnAdjustVialPositionIncrease.Click += new System.EventHandler(this.btnAdjustVialPositionIncrease_Click);
			// 
			// btnResetVialPosition
			// 
			this.btnResetVialPosition.BackColor = System.Drawing.Color.CadetBlue;
			this.btnResetVialPosition.Location = new System.Drawing.Point(320, 72);
			this.btnResetVialPosition.Size = new System.Drawing.Size(56, 24);
			this.btnResetVialPosition.Text = "0.0°";
			this.btnResetVialPosition.Click += new System.EventHandler(this.btnResetVialPosition_Click);
			// 
			// btnTestVialLockPosition
			// 
			this.btnTestVialLockPosition.BackColor = System.Drawing.Color.CadetBlue;
			this.btnTestVialLockPosition.Location = new System.Drawing.Point(256, 112);
			this.btnTestVialLockPosition.Size = new System.Drawing.Size(120, 24);
			this.btnTestVialLockPosition.Text = "Test Lock";
			this.btnTestVialLockPosition.Click += new System.EventHandler(this.btnTestVialLockPosition_Click);
			// 
			// panelAdjustHatchClosePosition
			// 
			this.panelAdjustHatchClosePosition.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustHatchClosePosition.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.panelAdjustHatchClosePosition.Controls.Add(this.label8);
			this.panelAdjustHatchClosePosition.Controls.Add(this.lblCurrentHatchCloseOffset);
			this.panelAdjustHatchClosePosition.Controls.Add(this.lblHatchCloseOffset);
			this.panelAdjustHatchClosePosition.Controls.Add(this.lblAdjustHatchClosePosition);
			this.panelAdjustHatchClosePosition.Controls.Add(this.btnAdjustHatchClosePositionStart);
			this.panelAdjustHatchClosePosition.Controls.Add(this.btnAdjustHatchClosePositionMeasure);
			this.panelAdjustHatchClosePosition.Controls.Add(this.btnAdjustHatchClosePositionApply);
			this.panelAdjustHatchClosePosition.Controls.Add(this.btnAdjustHatchClosePositionDecrease);
			this.panelAdjustHatchClosePosition.Controls.Add(this.btnAdjustHatchClosePositionIncrease);
			this.panelAdjustHatchClosePosition.Controls.Add(this.btnResetHatchClosePosition);
			this.panelAdjustHatchClosePosition.Location = new System.Drawing.Point(8, 160);
			this.panelAdjustHatchClosePosition.Size = new System.Drawing.Size(384, 144);
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label8.Location = new System.Drawing.Point(8, 8);
			this.label8.Size = new System.Drawing.Size(304, 20);
			this.label8.Text = "8. Adjust Hatch Close Position";
			// 
			// lblCurrentHatchCloseOffset
			// 
			this.lblCurrentHatchCloseOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblCurrentHatchCloseOffset.Location = new System.Drawing.Point(8, 38);
			this.lblCurrentHatchCloseOffset.Size = new System.Drawing.Size(120, 20);
			this.lblCurrentHatchCloseOffset.Text = "Current: X.X mm";
			// 
			// lblHatchCloseOffset
			// 
			this.lblHatchCloseOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblHatchCloseOffset.Location = new System.Drawing.Point(8, 56);
			this.lblHatchCloseOffset.Size = new System.Drawing.Size(120, 20);
			this.lblHatchCloseOffset.Text = "New: X.X mm";
			this.lblHatchCloseOffset.Visible = false;
			// 
			// lblAdjustHatchClosePosition
			// 
			this.lblAdjustHatchClosePosition.Location = new System.Drawing.Point(136, 32);
			this.lblAdjustHatchClosePosition.Size = new System.Drawing.Size(168, 48);
			this.lblAdjustHatchClosePosition.Text = "Adjust hatch CLOSE position";
			this.lblAdjustHatchClosePosition.Visible = false;
			// 
			// btnAdjustHatchClosePositionStart
			// 
			this.btnAdjustHatchClosePositionStart.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustHatchClosePositionStart.Location = new System.Drawing.Point(8, 88);
			this.btnAdjustHatchClosePositionStart.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustHatchClosePositionStart.Text = "Start";
			this.btnAdjustHatchClosePositionStart.Click += new System.EventHandler(this.btnAdjustHatchClosePositionStart_Click);
			// 
			// btnAdjustHatchClosePositionMeasure
			// 
			this.btnAdjustHatchClosePositionMeasure.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustHatchClosePositionMeasure.Enabled = false;
			this.btnAdjustHatchClosePositionMeasure.Location = new System.Drawing.Point(88, 88);
			this.btnAdjustHatchClosePositionMeasure.Size = new System.Drawing.Size(80, 24);
			this.btnAdjustHatchClosePositionMeasure.Text = "Stop";
			this.btnAdjustHatchClosePositionMeasure.Click += new System.EventHandler(this.btnAdjustHatchClosePositionMeasure_Click);
			// 
			// btnAdjustHatchClosePositionApply
			// 
			this.btnAdjustHatchClosePositionApply.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustHatchClosePositionApply.Enabled = false;
			this.btnAdjustHatchClosePositionApply.Location = new System.Drawing.Point(176, 88);
			this.btnAdjustHatchClosePositionApply.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustHatchClosePositionApply.Text = "Apply";
			this.btnAdjustHatchClosePositionApply.Click += new System.EventHandler(this.btnAdjustHatchClosePositionApply_Click);
			// 
			// btnAdjustHatchClosePositionDecrease
			// 
			this.btnAdjustHatchClosePositionDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustHatchClosePositionDecrease.Location = new System.Drawing.Point(320, 8);
			this.btnAdjustHatchClosePositionDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustHatchClosePositionDecrease.Text = "-";
			this.btnAdjustHatchClosePositionDecrease.Click += new System.EventHandler(this.btnAdjustHatchClosePositionDecrease_Click);
			// 
			// btnAdjustHatchClosePositionIncrease
			// 
			this.btnAdjustHatchClosePositionIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustHatchClosePositionIncrease.Location = new System.Drawing.Point(320, 40);
			this.btnAdjustHatchClosePositionIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustHatchClosePositionIncrease.Text = "+";
			this.btnAdjustHatchClosePositionIncrease.Click += new System.EventHandler(this.btnAdjustHatchClosePositionIncrease_Click);
			// 
			// btnResetHatchClosePosition
			// 
			this.btnResetHatchClosePosition.BackColor = System.Drawing.Color.CadetBlue;
			this.btnResetHatchClosePosition.Location = new System.Drawing.Point(304, 72);
			this.btnResetHatchClosePosition.Size = new System.Drawing.Size(72, 24);
			this.btnResetHatchClosePosition.Text = "0.0 mm";
			this.btnResetHatchClosePosition.Click += new System.EventHandler(this.btnResetHatchClosePosition_Click);
			// 
			// FormStep2
			// 
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(792, 535);
			this.ControlBox = false;
			this.Controls.Add(this.panelAdjustXZOffset);
			this.Controls.Add(this.panelAdjustVialPositions);
			this.Controls.Add(this.panelAdjustHatchClosePosition);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "FormStep2";
			this.Load += new System.EventHandler(this.FormStep2_Load);
			this.panelAdjustXZOffset.ResumeLayout(false);
			this.panelAdjustVialPositions.ResumeLayout(false);
			this.panelAdjustHatchClosePosition.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//-------------------------------------------------------
		void UpdateEnabledServiceGroups()
		{
			// All three panels share the flag at index 1 of enabledServiceGroups, so they are
			// enabled or disabled together.
			panelAdjustXZOffset.Enabled = theModel.enabledServiceGroups[1];
			panelAdjustVialPositions.Enabled = theModel.enabledServiceGroups[1];
			panelAdjustHatchClosePosition.Enabled = theModel.enabledServiceGroups[1];
		}
		//-------------------------------------------------------
		void UpdateCurrentOffsets()
		{
			// Made visible again because Apply hides them after writing a new position.
			lblCurrentVialAnalysisOffset.Visible = true;
			lblCurrentVialLockOffset.Visible = true;
			lblCurrentHatchCloseOffset.Visible = true;

			// Only three named positions are read and any other name is ignored; a label whose
			// position is absent keeps its previous text.
			foreach (XYZPositionInfo position in theIViewController.GetXYZPositions())
			{
				switch (position.Name)
				{
					case "VialAnalysis":
						// The stored position minus the default is truncated to int and scaled to
						// degrees: 40 steps above the default with a factor of 0.05 shows Current:
						// 2.00°.
						lblCurrentVialAnalysisOffset.Text = String.Format("Current: {0:f2}°", (int)(position.ReaPosition - theModel.DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						break;
					case "VialLock":
						// The lock angle comes from the HatchPosition field of the VialLock entry,
						// not from ReaPosition.
						lblCurrentVialLockOffset.Text = String.Format("Current: {0:f2}°", (int)(position.HatchPosition - theModel.DEFAULT_VIAL_LOCK_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						break;
					case "Normal":
						// The hatch close offset is read from the HatchPosition of the entry named
						// Normal and shown in millimetres with one decimal, using the static
						// MM_PER_uSTEP_Hatch.
						lblCurrentHatchCloseOffset.Text = String.Format("Current: {0:f1} mm", (int)(position.HatchPosition - theModel.DEFAULT_HATCH_CLOSE_POSITION_IN_DB) * Model_ServiceGUI.MM_PER_uSTEP_Hatch);
						break;
				}
			}
			// The XZ label is refreshed together with the other offsets.
			UpdateXZOffset();
		}
		//-------------------------------------------------------
		/// <summary>
		/// Shows what the selected mode adjusts: the cannula X and Z offsets, or the X of reagent 1 or
		/// of the wash bin (in micro steps).
		/// </summary>
		void UpdateXZOffset()
		{
			// Reads the positions from the controller each time, so the label shows the values
			// stored by MoveXPosition and by the reset.
			if (rbtnXZModeReagent1.Checked)
				lblCurrentXZOffset.Text = String.Format("Reagent 1 X:\n{0}", theIViewController.GetXYZPosition(Model_ServiceGUI.REAGENT1_POSITION_NAME_IN_DB).XPosition);
			else if (rbtnXZModeWashBin.Checked)
				lblCurrentXZOffset.Text = String.Format("Wash bin X:\n{0}", theIViewController.GetXYZPosition(Model_ServiceGUI.WASHBIN_POSITION_NAME_IN_DB).XPosition);
			else
				lblCurrentXZOffset.Text = String.Format("X offset: {0}\nZ offset: {1}", theIViewController.GetXOffset(), theIViewController.GetZOffset());
		}
		//-------------------------------------------------------
		/// <summary>
		/// A vial holder or hatch adjustment that is ready shows its "Adjust" text; one that has ended
		/// shows the proposed offset (the model has set it) and enables its Apply.
		/// </summary>
		internal void DisplayRunInfo(RunInfo theRunInfo)
		{
			// Any other run info type is ignored. Analysis (ToppedOut_Rack1MoveOut) and lock share
			// one Adjust label and one Apply button; the radio button decides at click time which
			// position Apply writes.
			if (theRunInfo is StepperMotorPositionReadyToAdjustRI)
			{
				switch ((theRunInfo as StepperMotorPositionReadyToAdjustRI).theMotorPosition)
				{
					case StepperMotorPosition.ToppedOut_Rack1MoveOut:
					case StepperMotorPosition.VialLock:
						lblAdjustVialPosition.Visible = true;
						break;
					case StepperMotorPosition.Hatch:
						lblAdjustHatchClosePosition.Visible = true;
						break;
				}
			}
			else if (theRunInfo is StepperMotorPositionAdjustedRI)
			{
				switch ((theRunInfo as StepperMotorPositionAdjustedRI).theMotorPosition)
				{
					case StepperMotorPosition.ToppedOut_Rack1MoveOut:
						// New offset = (proposed − default) × DEGREES_PER_uSTEP, the same scaling
						// as the current label but taken from the model's proposed position
						// instead of the stored one.
						lblVialAnalysisOffsetDegrees.Text = String.Format("New: {0:f2}°", (theModel._proposedVialAnalysisPosition - (int)theModel.DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						lblVialAnalysisOffsetDegrees.Visible = true;
						btnAdjustVialPositionApply.Enabled = true;
						break;
					case StepperMotorPosition.VialLock:
						lblVialLockOffsetDegrees.Text = String.Format("New: {0:f2}°", (theModel._proposedVialLockPosition - (int)theModel.DEFAULT_VIAL_LOCK_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						lblVialLockOffsetDegrees.Visible = true;
						btnAdjustVialPositionApply.Enabled = true;
						break;
					case StepperMotorPosition.Hatch:
						lblHatchCloseOffset.Text = String.Format("New: {0:f1} mm", (theModel._proposedHatchClosePosition - (int)theModel.DEFAULT_HATCH_CLOSE_POSITION_IN_DB) * Model_ServiceGUI.MM_PER_uSTEP_Hatch);
						lblHatchCloseOffset.Visible = true;
						btnAdjustHatchClosePositionApply.Enabled = true;
						break;
				}
			}
		}
		//--------------------------------------------------------
		private void btnAdjustXZOffsetStart_Click(object sender, System.EventArgs e)
		{
			// All three Start buttons abort running work packages before they open a session.
			theIViewController.AbortRunningWorkPackages();
			if (rbtnXZModeReagent1.Checked)
			{
				// Reagent mode snapshots reagent 1 and its pierce position into the model;
				// MoveXPosition then shifts these copies and sends them back.
				theModel.theXZOffsetMode = XZOffsetAdjustMode.Reagent;
				theModel.thePositionInfo_Reagent1 = theIViewController.GetXYZPosition(Model_ServiceGUI.REAGENT1_POSITION_NAME_IN_DB);
				theModel.thePositionInfo_Reagent1_Pierce = theIViewController.GetXYZPosition(Model_ServiceGUI.REAGENT1_PIERCE_POSITION_NAME_IN_DB);
			}
			else if (rbtnXZModeWashBin.Checked)
			{
				// Wash mode snapshots the wash bin and the position above it in the same way.
				theModel.theXZOffsetMode = XZOffsetAdjustMode.Wash;
				theModel.thePositionInfo_WashBin = theIViewController.GetXYZPosition(Model_ServiceGUI.WASHBIN_POSITION_NAME_IN_DB);
				theModel.thePositionInfo_AboveWashBin = theIViewController.GetXYZPosition(Model_ServiceGUI.ABOVEWASHBIN_POSITION_NAME_IN_DB);
			}
			else
			{
				theModel.theXZOffsetMode = XZOffsetAdjustMode.IscusX;
			}
			// Unlike the vial and hatch Start, the result of this call is not checked, so the
			// buttons switch over regardless.
			theIViewController.XZOffsetAdjust(true, theModel.theXZOffsetMode);
			// The mode choices are locked while the session runs, because MoveXPosition and Stop
			// act on the mode stored in the model.
			rbtnXZModeCannula.Enabled = false;
			rbtnXZModeReagent1.Enabled = false;
			rbtnXZModeWashBin.Enabled = false;
			lblAdjustXZOffset.Visible = true;
			btnAdjustXZOffsetStart.Enabled = false;
			btnAdjustXZOffsetMeasure.Enabled = true;
			btnAdjustXOffsetDecrease.Enabled = true;
			btnAdjustXOffsetIncrease.Enabled = true;
			// Only the cannula mode has a Z offset.
			btnAdjustZOffsetDecrease.Enabled = theModel.theXZOffsetMode == XZOffsetAdjustMode.IscusX;
			btnAdjustZOffsetIncrease.Enabled = theModel.theXZOffsetMode == XZOffsetAdjustMode.IscusX;
			btnResetXZOffset.Enabled = false;
			UpdateXZOffset();
		}
		//--------------------------------------------------------
		private void btnAdjustXZOffsetMeasure_Click(object sender, System.EventArgs e)
		{
			// Ends the session with the mode it was opened with; the panel turns silver afterwards
			// to mark the step as done.
			theIViewController.XZOffsetAdjust(false, theModel.theXZOffsetMode);
			rbtnXZModeCannula.Enabled = true;
			rbtnXZModeReagent1.Enabled = true;
			rbtnXZModeWashBin.Enabled = true;
			lblAdjustXZOffset.Visible = false;
			btnAdjustXZOffsetStart.Enabled = true;
			btnAdjustXZOffsetMeasure.Enabled = false;
			btnAdjustXOffsetDecrease.Enabled = false;
			btnAdjustXOffsetIncrease.Enabled = false;
			btnAdjustZOffsetDecrease.Enabled = false;
			btnAdjustZOffsetIncrease.Enabled = false;
			btnResetXZOffset.Enabled = true;
			panelAdjustXZOffset.BackColor = System.Drawing.Color.Silver;
		}
		//--------------------------------------------------------
		/// <summary>
		/// Moves the X of the running mode by delta micro steps. The core stores the new value at
		/// once; reagent 1 takes its pierce position along, the wash bin the position above it.
		/// </summary>
		private void MoveXPosition(int delta)
		{
			// Each branch adds delta to an X that was read earlier. For reagent 1 and the wash
			// bin, X plus delta is cast back to uint, so that X must stay at or above zero.
			switch (theModel.theXZOffsetMode)
			{
				case XZOffsetAdjustMode.Reagent:
					theModel.thePositionInfo_Reagent1.XPosition = (uint)(theModel.thePositionInfo_Reagent1.XPosition + delta);
					// The pierce position moves by the same delta, so its distance to reagent 1 is
					// kept.
					theModel.thePositionInfo_Reagent1_Pierce.XPosition = (uint)(theModel.thePositionInfo_Reagent1_Pierce.XPosition + delta);
					theIViewController.SetReagent1Pos(theModel.thePositionInfo_Reagent1, theModel.thePositionInfo_Reagent1_Pierce);
					break;
				case XZOffsetAdjustMode.Wash:
					theModel.thePositionInfo_WashBin.XPosition = (uint)(theModel.thePositionInfo_WashBin.XPosition + delta);
					// The position above the wash bin is set equal to the wash bin X rather than
					// shifted, so both end up equal even if they differed before.
					theModel.thePositionInfo_AboveWashBin.XPosition = theModel.thePositionInfo_WashBin.XPosition;
					theIViewController.SetWashbinPos(theModel.thePositionInfo_WashBin, theModel.thePositionInfo_AboveWashBin);
					break;
				default:
					// Cannula mode reads the offset back from the controller and adds delta to it.
					theIViewController.SetXOffset(theIViewController.GetXOffset() + delta);
					break;
			}
			UpdateXZOffset();
		}
		//--------------------------------------------------------
		private void btnAdjustXOffsetDecrease_Click(object sender, System.EventArgs e)
		{
			// One click moves XZGearStep micro steps; if that were 10, X - followed by X + returns
			// to the start.
			MoveXPosition(-theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustXOffsetIncrease_Click(object sender, System.EventArgs e)
		{
			MoveXPosition(theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustZOffsetDecrease_Click(object sender, System.EventArgs e)
		{
			// Each click changes the cannula Z offset by XZGearStep and refreshes the label.
			theIViewController.SetZOffset(theIViewController.GetZOffset() - theModel.XZGearStep);
			UpdateXZOffset();
		}
		//--------------------------------------------------------
		private void btnAdjustZOffsetIncrease_Click(object sender, System.EventArgs e)
		{
			theIViewController.SetZOffset(theIViewController.GetZOffset() + theModel.XZGearStep);
			UpdateXZOffset();
		}
		//--------------------------------------------------------
		/// <summary>
		/// Sets the selected mode back to its default: no cannula offsets, or the default X of reagent 1
		/// (and its pierce position) or of the wash bin (and the position above it).
		/// </summary>
		private void btnResetXZOffset_Click(object sender, System.EventArgs e)
		{
			if (rbtnXZModeReagent1.Checked)
			{
				XYZPositionInfo reagent1 = theIViewController.GetXYZPosition(Model_ServiceGUI.REAGENT1_POSITION_NAME_IN_DB);
				XYZPositionInfo reagent1Pierce = theIViewController.GetXYZPosition(Model_ServiceGUI.REAGENT1_PIERCE_POSITION_NAME_IN_DB);
				// The reagent 1 defaults are static on Model_ServiceGUI, while the wash-bin
				// default belongs to the model instance and is used for both wash positions.
				reagent1.XPosition = Model_ServiceGUI.DEFAULT_POSITION_IN_DB_X_Reagent1;
				reagent1Pierce.XPosition = Model_ServiceGUI.DEFAULT_POSITION_IN_DB_X_Reagent1Pierce;
				theIViewController.SetReagent1Pos(reagent1, reagent1Pierce);
			}
			else if (rbtnXZModeWashBin.Checked)
			{
				XYZPositionInfo washBin = theIViewController.GetXYZPosition(Model_ServiceGUI.WASHBIN_POSITION_NAME_IN_DB);
				XYZPositionInfo aboveWashBin = theIViewController.GetXYZPosition(Model_ServiceGUI.ABOVEWASHBIN_POSITION_NAME_IN_DB);
				washBin.XPosition = theModel.DEFAULT_POSITION_IN_DB_X_WashBin;
				aboveWashBin.XPosition = theModel.DEFAULT_POSITION_IN_DB_X_WashBin;
				theIViewController.SetWashbinPos(washBin, aboveWashBin);
			}
			else
			{
				// Cannula mode goes back to zero offsets on both axes.
				theIViewController.SetXOffset(0);
				theIViewController.SetZOffset(0);
			}
			UpdateXZOffset();
		}
		//--------------------------------------------------------
		private void btnAdjustVialPositionStart_Click(object sender, System.EventArgs e)
		{
			// The buttons switch over only when the controller reports that the session started;
			// otherwise the panel stays as it was.
			theIViewController.AbortRunningWorkPackages();
			bool started;
			if (rbtnAdjustVialAnalysis.Checked)
				started = theIViewController.VialOffsetAdjust(true);
			else
				started = theIViewController.VialLockPositionAdjust(true);
			if (!started)
				return;
			rbtnAdjustVialAnalysis.Enabled = false;
			rbtnAdjustVialLock.Enabled = false;
			btnAdjustVialPositionStart.Enabled = false;
			btnAdjustVialPositionMeasure.Enabled = true;
			// Apply stays off until a new StepperMotorPositionAdjustedRI arrives for this session.
			btnAdjustVialPositionApply.Enabled = false;
			btnResetVialPosition.Enabled = false;
			btnTestVialLockPosition.Enabled = false;
		}
		//--------------------------------------------------------
		private void btnAdjustVialPositionDecrease_Click(object sender, System.EventArgs e)
		{
			// The holder moves by XZGearStep, the same step as the XZ panel; nothing is shown
			// here, and DisplayRunInfo displays the new value.
			theIViewController.MoveHolderPosition(-theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustVialPositionIncrease_Click(object sender, System.EventArgs e)
		{
			theIViewController.MoveHolderPosition(theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustVialPositionMeasure_Click(object sender, System.EventArgs e)
		{
			// Stop uses the adjust call that matches the radio button, which is locked during the
			// session, so it is the same call Start used.
			bool stopped;
			if (rbtnAdjustVialAnalysis.Checked)
				stopped = theIViewController.VialOffsetAdjust(false);
			else
				stopped = theIViewController.VialLockPositionAdjust(false);
			// If the controller refuses to stop, the session stays open and the buttons are left
			// as they are.
			if (!stopped)
				return;
			lblAdjustVialPosition.Visible = false;
			rbtnAdjustVialAnalysis.Enabled = true;
			rbtnAdjustVialLock.Enabled = true;
			btnAdjustVialPositionStart.Enabled = true;
			btnAdjustVialPositionMeasure.Enabled = false;
			btnResetVialPosition.Enabled = true;
			btnTestVialLockPosition.Enabled = true;
		}
		//--------------------------------------------------------
		private void btnAdjustVialPositionApply_Click(object sender, System.EventArgs e)
		{
			// Writes the model's proposed position for the selected kind. Both New labels and both
			// Current labels are then hidden until UpdateCurrentOffsets shows the current ones
			// again.
			if (rbtnAdjustVialAnalysis.Checked)
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.ToppedOut_Rack1MoveOut, theModel._proposedVialAnalysisPosition);
			else
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.VialLock, theModel._proposedVialLockPosition);
			btnAdjustVialPositionApply.Enabled = false;
			lblVialAnalysisOffsetDegrees.Visible = false;
			lblVialLockOffsetDegrees.Visible = false;
			lblCurrentVialAnalysisOffset.Visible = false;
			lblCurrentVialLockOffset.Visible = false;
			panelAdjustVialPositions.BackColor = System.Drawing.Color.Silver;
		}
		//--------------------------------------------------------
		private void btnResetVialPosition_Click(object sender, System.EventArgs e)
		{
			// Sets the proposed position back to the default and writes it at once, without Apply.
			if (rbtnAdjustVialAnalysis.Checked)
			{
				theModel._proposedVialAnalysisPosition = (int)theModel.DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB;
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.ToppedOut_Rack1MoveOut, theModel._proposedVialAnalysisPosition);
				lblVialAnalysisOffsetDegrees.Visible = false;
			}
			else
			{
				theModel._proposedVialLockPosition = (int)theModel.DEFAULT_VIAL_LOCK_POSITION_IN_DB;
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.VialLock, theModel._proposedVialLockPosition);
				lblVialLockOffsetDegrees.Visible = false;
			}
			btnAdjustVialPositionApply.Enabled = false;
		}
		//--------------------------------------------------------
		private void btnTestVialLockPosition_Click(object sender, System.EventArgs e)
		{
			// Available only outside a vial session, because Start disables it and Stop enables it
			// again.
			theIViewController.TestVialLockPosition();
		}
		//--------------------------------------------------------
		private void btnAdjustHatchClosePositionStart_Click(object sender, System.EventArgs e)
		{
			theIViewController.AbortRunningWorkPackages();
			// As with the vial positions, the buttons change only when the controller accepts the
			// start.
			if (!theIViewController.HatchOffsetAdjust(true))
				return;
			btnAdjustHatchClosePositionStart.Enabled = false;
			btnAdjustHatchClosePositionMeasure.Enabled = true;
			btnAdjustHatchClosePositionApply.Enabled = false;
			btnResetHatchClosePosition.Enabled = false;
		}
		//--------------------------------------------------------
		private void btnAdjustHatchClosePositionDecrease_Click(object sender, System.EventArgs e)
		{
			// As on the load positions (step 12): 2560 hatch steps are 1.0 mm, Decrease sends the
			// positive value.
			theIViewController.MoveHolderPosition(2560);
		}
		//--------------------------------------------------------
		private void btnAdjustHatchClosePositionIncrease_Click(object sender, System.EventArgs e)
		{
			// Mirror of Decrease: the same step with a negative sign.
			theIViewController.MoveHolderPosition(-2560);
		}
		//--------------------------------------------------------
		private void btnAdjustHatchClosePositionMeasure_Click(object sender, System.EventArgs e)
		{
			// The session stays open if the controller refuses to stop.
			if (!theIViewController.HatchOffsetAdjust(false))
				return;
			lblAdjustHatchClosePosition.Visible = false;
			btnAdjustHatchClosePositionStart.Enabled = true;
			btnAdjustHatchClosePositionMeasure.Enabled = false;
			btnResetHatchClosePosition.Enabled = true;
		}
		//--------------------------------------------------------
		private void btnAdjustHatchClosePositionApply_Click(object sender, System.EventArgs e)
		{
			// Hides only the hatch labels; the Current label returns with the next
			// UpdateCurrentOffsets.
			theIViewController.SetStepperMotorPosition(StepperMotorPosition.Hatch, theModel._proposedHatchClosePosition);
			btnAdjustHatchClosePositionApply.Enabled = false;
			lblHatchCloseOffset.Visible = false;
			lblCurrentHatchCloseOffset.Visible = false;
			panelAdjustHatchClosePosition.BackColor = System.Drawing.Color.Silver;
		}
		//--------------------------------------------------------
		private void btnResetHatchClosePosition_Click(object sender, System.EventArgs e)
		{
			// The default is written directly, as in the vial reset, and any shown proposal is
			// withdrawn.
			theModel._proposedHatchClosePosition = (int)theModel.DEFAULT_HATCH_CLOSE_POSITION_IN_DB;
			theIViewController.SetStepperMotorPosition(StepperMotorPosition.Hatch, theModel._proposedHatchClosePosition);
			lblHatchCloseOffset.Visible = false;
			btnAdjustHatchClosePositionApply.Enabled = false;
		}
		//--------------------------------------------------------
		private void FormStep2_Load(object sender, System.EventArgs e)
		{
			// Panels are enabled first, then the current offsets are read; the model events call
			// the same two methods later.
			UpdateEnabledServiceGroups();
			UpdateCurrentOffsets();
		}
	}
}
