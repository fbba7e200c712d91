/*
 * Drives steps 9 to 12 of a service screen: syringe adjustment, the LED detector test, finding the
 * center volume, and adjusting the reagent/vial and hatch load positions. Button handlers forward
 * each action to the IViewController. Shared state lives in Model_ServiceGUI: proposed positions,
 * default positions, and the UV/VIS performed flags. Results come back through DisplayRunInfo,
 * which updates labels, progress bars and the Apply button. On load, and whenever the model raises
 * its events, the form re-reads which service groups are enabled and the current offsets. A panel
 * turns silver once its step has been started or applied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.RunInformation;
using MILEDEX.WinCEControls;

namespace MILEDEX.ServiceGUI_Iscus {
	public class FormStep3 : Form {
		// Step 12.  Adjust Load Positions
		private Panel panelAdjustLoadPositions;
		private ColoredButton btnTestLoadPositions;
		private Label lblAdjustLoadPositions;
		private ColoredButton btnAdjustVialReagentDoorsMeasure;
		private ColoredButton btnAdjustVialReagentDoorsApply;
		private ColoredButton btnAdjustVialReagentDoorsStart;
		private Panel panel18;
		private Label label52;
		private Panel panel17;
		private Label label49;
		private Label label48;
		// Step 9 Adjust Syringes
		private Panel panelAdjustSyringes;
		private ColoredButton btnAdjustSyringes;
		private Label lblAdjustSyringes;
		// Step 10 Light Levels
		private Panel panelAdjustLED;
		private Panel panel13;
		private Label lblMilliVolt;
		private RadioButtonSound rbtnVIS;
		private RadioButtonSound rbtnUV;
		private ProgressBar progbarDetectorLevelZoomIn;
		private Label label39;
		private Label label40;
		private Label label41;
		private ProgressBar progbarDetectorLevel;
		private Label label42;
		private ColoredButton btnDetectorModuleTest;
		private Label label43;
		// Step 11 Find Center Volume
		private Panel panelFindCenterVolume;
		private CheckBox chkValidateCenterVolume;
		private Label lblFoundCenterVolume;
		private Label label37;
		// Step 12 Adjust Load Positions
		private Label lblProposedVialLoadOffset;
		private Label lblCurrentVialLoadOffset;
		private Label lblProposedReagentLoadOffset;
		private Label lblCurrentReagentLoadOffset;
		private RadioButton rbtnAdjustVialLoad;
		private RadioButton rbtnAdjustReagentLoad;
		private Label lblProposedHatchLoadOffset_Vial;
		private Label lblCurrentHatchLoadOffset_Vial;
		private Label lblProposedHatchLoadOffset_Reagent;
		private Label lblCurrentHatchLoadOffset_Reagent;
		private Label label5;
		private Label label6;
		private ColoredButton btnResetReagentVialLoadPosition;
		private ColoredButton btnAdjustReagentVialLoadPositionDecrease;
		private ColoredButton btnAdjustReagentVialLoadPositionIncrease;
		private ColoredButton btnResetHatchLoadPosition;
		private ColoredButton btnAdjustHatchLoadPositionDecrease;
		private ColoredButton btnAdjustHatchLoadPositionIncrease;
		private TransparentPanel transparentPanel1;
		private ColoredButton _btnSetupTests;
		// MVC
		private IViewController theIViewController;
		private Model_ServiceGUI theModel;
		/// <summary>
		/// Non-null exactly while an LED test runs; it is the toggle state for the Start/Stop
		/// button and gates LedLevelRI handling in DisplayRunInfo.
		/// </summary>
		private DetectorModuleTest theDetectorModuleTest;
        
		public FormStep3(IViewController aIViewController, Model_ServiceGUI aModel) {
			InitializeComponent();

			// MVC
			theIViewController = aIViewController;
			theModel = aModel;
			// The model is told about the form before the form subscribes to its two events, so
			// FormCreated cannot reach these handlers through them.
			theModel.FormCreated(this);
			theModel.OnUpdateEnabledServiceGroups += new Model_ServiceGUI.SimpleEventHandler(UpdateEnabledServiceGroups);
			theModel.OnUpdateCurrentOffsets += new Model_ServiceGUI.SimpleEventHandler(UpdateCurrentOffsets);
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.panelAdjustLoadPositions = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblProposedHatchLoadOffset_Vial = new System.Windows.Forms.Label();
			this.lblCurrentHatchLoadOffset_Vial = new System.Windows.Forms.Label();
			this.lblProposedHatchLoadOffset_Reagent = new System.Windows.Forms.Label();
			this.lblCurrentHatchLoadOffset_Reagent = new System.Windows.Forms.Label();
			this.lblProposedVialLoadOffset = new System.Windows.Forms.Label();
			this.lblCurrentVialLoadOffset = new System.Windows.Forms.Label();
			this.lblProposedReagentLoadOffset = new System.Windows.Forms.Label();
			this.lblCurrentReagentLoadOffset = new System.Windows.Forms.Label();
			this.rbtnAdjustVialLoad = new System.Windows.Forms.RadioButton();
			this.rbtnAdjustReagentLoad = new System.Windows.Forms.RadioButton();
			this.btnTestLoadPositions = new MILEDEX.WinCEControls.ColoredButton();
			this.lblAdjustLoadPositions = new System.Windows.Forms.Label();
			this.btnAdjustVialReagentDoorsMeasure = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustVialReagentDoorsApply = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustVialReagentDoorsStart = new MILEDEX.WinCEControls.ColoredButton();
			this.panel18 = new System.Windows.Forms.Panel();
			this.btnAdjustReagentVialLoadPositionDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentVialLoadPositionIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnResetReagentVialLoadPosition = new MILEDEX.WinCEControls.ColoredButton();
			this.label52 = new System.Windows.Forms.Label();
			this.panel17 = new System.Windows.Forms.Panel();
			this.btnAdjustHatchLoadPositionDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustHatchLoadPositionIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnResetHatchLoadPosition = new MILEDEX.WinCEControls.ColoredButton();
			this.label49 = new System.Windows.Forms.Label();
			this.label48 = new System.Windows.Forms.Label();
			this.panelAdjustSyringes = new System.Windows.Forms.Panel();
			this.btnAdjustSyringes = new MILEDEX.WinCEControls.ColoredButton();
			this.lblAdjustSyringes = new System.Windows.Forms.Label();
			this.panelAdjustLED = new System.Windows.Forms.Panel();
			this.panel13 = new System.Windows.Forms.Panel();
			this.lblMilliVolt = new System.Windows.Forms.Label();
			this.rbtnVIS = new MILEDEX.WinCEControls.RadioButtonSound();
			this.rbtnUV = new MILEDEX.WinCEControls.RadioButtonSound();
			this.progbarDetectorLevelZoomIn = new System.Windows.Forms.ProgressBar();
			this.label39 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.progbarDetectorLevel = new System.Windows.Forms.ProgressBar();
			this.label42 = new System.Windows.Forms.Label();
			this.btnDetectorModuleTest = new MILEDEX.WinCEControls.ColoredButton();
			this.label43 = new System.Windows.Forms.Label();
			this.panelFindCenterVolume = new System.Windows.Forms.Panel();
			this.chkValidateCenterVolume = new System.Windows.Forms.CheckBox();
			this.lblFoundCenterVolume = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this._btnSetupTests = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
			this.panelAdjustLoadPositions.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustLoadPositions.Controls.Add(this.label6);
			this.panelAdjustLoadPositions.Controls.Add(this.label5);
			this.panelAdjustLoadPositions.Controls.Add(this.lblProposedHatchLoadOffset_Vial);
			this.panelAdjustLoadPositions.Controls.Add(this.lblCurrentHatchLoadOffset_Vial);
			this.panelAdjustLoadPositions.Controls.Add(this.lblProposedHatchLoadOffset_Reagent);
			this.panelAdjustLoadPositions.Controls.Add(this.lblCurrentHatchLoadOffset_Reagent);
			this.panelAdjustLoadPositions.Controls.Add(this.lblProposedVialLoadOffset);
			this.panelAdjustLoadPositions.Controls.Add(this.lblCurrentVialLoadOffset);
			this.panelAdjustLoadPositions.Controls.Add(this.lblProposedReagentLoadOffset);
			this.panelAdjustLoadPositions.Controls.Add(this.lblCurrentReagentLoadOffset);
			this.panelAdjustLoadPositions.Controls.Add(this.rbtnAdjustVialLoad);
			this.panelAdjustLoadPositions.Controls.Add(this.rbtnAdjustReagentLoad);
			this.panelAdjustLoadPositions.Controls.Add(this.btnTestLoadPositions);
			this.panelAdjustLoadPositions.Controls.Add(this.lblAdjustLoadPositions);
			this.panelAdjustLoadPositions.Controls.Add(this.btnAdjustVialReagentDoorsMeasure);
			this.panelAdjustLoadPositions.Controls.Add(this.btnAdjustVialReagentDoorsApply);
			this.panelAdjustLoadPositions.Controls.Add(this.btnAdjustVialReagentDoorsStart);
			this.panelAdjustLoadPositions.Controls.Add(this.panel18);
			this.panelAdjustLoadPositions.Controls.Add(this.panel17);
			this.panelAdjustLoadPositions.Controls.Add(this.label48);
			this.panelAdjustLoadPositions.Location = new System.Drawing.Point(8, 184);
			this.panelAdjustLoadPositions.Size = new System.Drawing.Size(768, 304);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.label6.Location = new System.Drawing.Point(440, 32);
			this.label6.Text = "Hatch";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.label5.Location = new System.Drawing.Point(168, 32);
			this.label5.Text = "Reagent/Vial";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblProposedHatchLoadOffset_Vial
			// 
			this.lblProposedHatchLoadOffset_Vial.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblProposedHatchLoadOffset_Vial.Location = new System.Drawing.Point(496, 96);
			this.lblProposedHatchLoadOffset_Vial.Size = new System.Drawing.Size(136, 40);
			this.lblProposedHatchLoadOffset_Vial.Text = "Proposed: X.X mm";
			this.lblProposedHatchLoadOffset_Vial.Visible = false;
			// 
			// lblCurrentHatchLoadOffset_Vial
			// 
			this.lblCurrentHatchLoadOffset_Vial.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.lblCurrentHatchLoadOffset_Vial.Location = new System.Drawing.Point(392, 96);
			this.lblCurrentHatchLoadOffset_Vial.Text = "Current: X.X mm";
			// 
			// lblProposedHatchLoadOffset_Reagent
			// 
			this.lblProposedHatchLoadOffset_Reagent.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblProposedHatchLoadOffset_Reagent.Location = new System.Drawing.Point(496, 56);
			this.lblProposedHatchLoadOffset_Reagent.Size = new System.Drawing.Size(136, 40);
			this.lblProposedHatchLoadOffset_Reagent.Text = "Proposed: X.X mm";
			this.lblProposedHatchLoadOffset_Reagent.Visible = false;
			// 
			// lblCurrentHatchLoadOffset_Reagent
			// 
			this.lblCurrentHatchLoadOffset_Reagent.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.lblCurrentHatchLoadOffset_Reagent.Location = new System.Drawing.Point(392, 56);
			this.lblCurrentHatchLoadOffset_Reagent.Text = "Current: X.X mm";
			// 
			// lblProposedVialLoadOffset
			// 
			this.lblProposedVialLoadOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblProposedVialLoadOffset.Location = new System.Drawing.Point(224, 96);
			this.lblProposedVialLoadOffset.Size = new System.Drawing.Size(136, 40);
			this.lblProposedVialLoadOffset.Text = "Proposed: X.X°";
			this.lblProposedVialLoadOffset.Visible = false;
			// 
			// lblCurrentVialLoadOffset
			// 
			this.lblCurrentVialLoadOffset.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.lblCurrentVialLoadOffset.Location = new System.Drawing.Point(120, 96);
			this.lblCurrentVialLoadOffset.Text = "Current: X.X°";
			// 
			// lblProposedReagentLoadOffset
			// 
			this.lblProposedReagentLoadOffset.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblProposedReagentLoadOffset.Location = new System.Drawing.Point(224, 56);
			this.lblProposedReagentLoadOffset.Size = new System.Drawing.Size(136, 48);
			this.lblProposedReagentLoadOffset.Text = "Proposed: X.X°";
			this.lblProposedReagentLoadOffset.Visible = false;
			// 
			// lblCurrentReagentLoadOffset
			// 
			this.lblCurrentReagentLoadOffset.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.lblCurrentReagentLoadOffset.Location = new System.Drawing.Point(120, 56);
			this.lblCurrentReagentLoadOffset.Text = "Current: X.X°";
			// 
			// rbtnAdjustVialLoad
			// 
			this.rbtnAdjustVialLoad.Location = new System.Drawing.Point(24, 96);
			this.rbtnAdjustVialLoad.Size = new System.Drawing.Size(80, 20);
			this.rbtnAdjustVialLoad.Text = "Vial";
			// 
			// rbtnAdjustReagentLoad
			// 
			this.rbtnAdjustReagentLoad.Checked = true;
			this.rbtnAdjustReagentLoad.Location = new System.Drawing.Point(24, 56);
			this.rbtnAdjustReagentLoad.Text = "Reagent";
			// 
			// btnTestLoadPositions
			// 
			this.btnTestLoadPositions.BackColor = System.Drawing.Color.CadetBlue;
			this.btnTestLoadPositions.BackColorControl = null;
			this.btnTestLoadPositions.Blink = 0;
			this.btnTestLoadPositions.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnTestLoadPositions.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnTestLoadPositions.LastControl = null;
			this.btnTestLoadPositions.Location = new System.Drawing.Point(328, 208);
			this.btnTestLoadPositions.MultipleLines = false;
			this.btnTestLoadPositions.NextControl = null;
			this.btnTestLoadPositions.NormalImage = null;
			this.btnTestLoadPositions.PressedImage = null;
			this.btnTestLoadPositions.RepeatKey = false;
			this.btnTestLoadPositions.Size = new System.Drawing.Size(72, 24);
			this.btnTestLoadPositions.Text = "Test";
			this.btnTestLoadPositions.Transparent = false;
			this.btnTestLoadPositions.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnTestLoadPositions.Click += new System.EventHandler(this.btnTestLoadPositions_Click);
			// 
			// lblAdjustLoadPositions
			// 
			this.lblAdjustLoadPositions.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblAdjustLoadPositions.Location = new System.Drawing.Point(280, 160);
			this.lblAdjustLoadPositions.Size = new System.Drawing.Size(168, 72);
			this.lblAdjustLoadPositions.Text = "Adjust reagent/Vial and hatch LOAD positions";
			this.lblAdjustLoadPositions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblAdjustLoadPositions.Visible = false;
			// 
			// btnAdjustVialReagentDoorsMeasure
			// 
			this.btnAdjustVialReagentDoorsMeasure.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialReagentDoorsMeasure.BackColorControl = null;
			this.btnAdjustVialReagentDoorsMeasure.Blink = 0;
			this.btnAdjustVialReagentDoorsMeasure.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustVialReagentDoorsMeasure.Enabled = false;
			this.btnAdjustVialReagentDoorsMeasure.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustVialReagentDoorsMeasure.LastControl = null;
			this.btnAdjustVialReagentDoorsMeasure.Location = new System.Drawing.Point(680, 48);
			this.btnAdjustVialReagentDoorsMeasure.MultipleLines = false;
			this.btnAdjustVialReagentDoorsMeasure.NextControl = null;
			this.btnAdjustVialReagentDoorsMeasure.NormalImage = null;
			this.btnAdjustVialReagentDoorsMeasure.PressedImage = null;
			this.btnAdjustVialReagentDoorsMeasure.RepeatKey = false;
			this.btnAdjustVialReagentDoorsMeasure.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustVialReagentDoorsMeasure.Text = "Stop";
			this.btnAdjustVialReagentDoorsMeasure.Transparent = false;
			this.btnAdjustVialReagentDoorsMeasure.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustVialReagentDoorsMeasure.Click += new System.EventHandler(this.btnAdjustVialReagentDoorsMeasure_Click);
			// 
			// btnAdjustVialReagentDoorsApply
			// 
			this.btnAdjustVialReagentDoorsApply.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialReagentDoorsApply.BackColorControl = null;
			this.btnAdjustVialReagentDoorsApply.Blink = 0;
			this.btnAdjustVialReagentDoorsApply.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustVialReagentDoorsApply.Enabled = false;
			this.btnAdjustVialReagentDoorsApply.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustVialReagentDoorsApply.LastControl = null;
			this.btnAdjustVialReagentDoorsApply.Location = new System.Drawing.Point(680, 80);
			this.btnAdjustVialReagentDoorsApply.MultipleLines = false;
			this.btnAdjustVialReagentDoorsApply.NextControl = null;
			this.btnAdjustVialReagentDoorsApply.NormalImage = null;
			this.btnAdjustVialReagentDoorsApply.PressedImage = null;
			this.btnAdjustVialReagentDoorsApply.RepeatKey = false;
			this.btnAdjustVialReagentDoorsApply.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustVialReagentDoorsApply.Text = "Apply";
			this.btnAdjustVialReagentDoorsApply.Transparent = false;
			this.btnAdjustVialReagentDoorsApply.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustVialReagentDoorsApply.Click += new System.EventHandler(this.btnAdjustVialReagentDoorsApply_Click);
			// 
			// btnAdjustVialReagentDoorsStart
			// 
			this.btnAdjustVialReagentDoorsStart.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustVialReagentDoorsStart.BackColorControl = null;
			this.btnAdjustVialReagentDoorsStart.Blink = 0;
			this.btnAdjustVialReagentDoorsStart.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustVialReagentDoorsStart.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustVialReagentDoorsStart.LastControl = null;
			this.btnAdjustVialReagentDoorsStart.Location = new System.Drawing.Point(680, 16);
			this.btnAdjustVialReagentDoorsStart.MultipleLines = false;
			this.btnAdjustVialReagentDoorsStart.NextControl = null;
			this.btnAdjustVialReagentDoorsStart.NormalImage = null;
			this.btnAdjustVialReagentDoorsStart.PressedImage = null;
			this.btnAdjustVialReagentDoorsStart.RepeatKey = false;
			this.btnAdjustVialReagentDoorsStart.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustVialReagentDoorsStart.Text = "Start";
			this.btnAdjustVialReagentDoorsStart.Transparent = false;
			this.btnAdjustVialReagentDoorsStart.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustVialReagentDoorsStart.Click += new System.EventHandler(this.btnAdjustVialReagentDoorsStart_Click);
			// 
			// panel18
			// 
			this.panel18.BackColor = System.Drawing.SystemColors.Info;
			this.panel18.Controls.Add(this.btnAdjustReagentVialLoadPositionDecrease);
			this.panel18.Controls.Add(this.btnAdjustReagentVialLoadPositionIncrease);
			this.panel18.Controls.Add(this.btnResetReagentVialLoadPosition);
			this.panel18.Controls.Add(this.label52);
			this.panel18.Location = new System.Drawing.Point(72, 160);
			this.panel18.Size = new System.Drawing.Size(192, 104);
			// 
			// btnAdjustReagentVialLoadPositionDecrease
			// 
			this.btnAdjustReagentVialLoadPositionDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentVialLoadPositionDecrease.BackColorControl = null;
			this.btnAdjustReagentVialLoadPositionDecrease.Blink = 0;
			this.btnAdjustReagentVialLoadPositionDecrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentVialLoadPositionDecrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentVialLoadPositionDecrease.LastControl = null;
			this.btnAdjustReagentVialLoadPositionDecrease.Location = new System.Drawing.Point(32, 32);
			this.btnAdjustReagentVialLoadPositionDecrease.MultipleLines = false;
			this.btnAdjustReagentVialLoadPositionDecrease.NextControl = null;
			this.btnAdjustReagentVialLoadPositionDecrease.NormalImage = null;
			this.btnAdjustReagentVialLoadPositionDecrease.PressedImage = null;
			this.btnAdjustReagentVialLoadPositionDecrease.RepeatKey = false;
			this.btnAdjustReagentVialLoadPositionDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustReagentVialLoadPositionDecrease.Text = "-";
			this.btnAdjustReagentVialLoadPositionDecrease.Transparent = false;
			this.btnAdjustReagentVialLoadPositionDecrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentVialLoadPositionDecrease.Click += new System.EventHandler(this.btnAdjustReagentVialLoadPositionDecrease_Click);
			// 
			// btnAdjustReagentVialLoadPositionIncrease
			// 
			this.btnAdjustReagentVialLoadPositionIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentVialLoadPositionIncrease.BackColorControl = null;
			this.btnAdjustReagentVialLoadPositionIncrease.Blink = 0;
			this.btnAdjustReagentVialLoadPositionIncrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentVialLoadPositionIncrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentVialLoadPositionIncrease.LastControl = null;
			this.btnAdjustReagentVialLoadPositionIncrease.Location = new System.Drawing.Point(32, 64);
			this.btnAdjustReagentVialLoadPositionIncrease.MultipleLines = false;
			this.btnAdjustReagentVialLoadPositionIncrease.NextControl = null;
			this.btnAdjustReagentVialLoadPositionIncrease.NormalImage = null;
			this.btnAdjustReagentVialLoadPositionIncrease.PressedImage = null;
			this.btnAdjustReagentVialLoadPositionIncrease.RepeatKey = false;
			this.btnAdjustReagentVialLoadPositionIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustReagentVialLoadPositionIncrease.Text = "+";
			this.btnAdjustReagentVialLoadPositionIncrease.Transparent = false;
			this.btnAdjustReagentVialLoadPositionIncrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentVialLoadPositionIncrease.Click += new System.EventHandler(this.btnAdjustReagentVialLoadPositionIncrease_Click);
			// 
			// btnResetReagentVialLoadPosition
			// 
			this.btnResetReagentVialLoadPosition.BackColor = System.Drawing.Color.CadetBlue;
			this.btnResetReagentVialLoadPosition.BackColorControl = null;
			this.btnResetReagentVialLoadPosition.Blink = 0;
			this.btnResetReagentVialLoadPosition.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnResetReagentVialLoadPosition.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.btnResetReagentVialLoadPosition.LastControl = null;
			this.btnResetReagentVialLoadPosition.Location = new System.Drawing.Point(104, 48);
			this.btnResetReagentVialLoadPosition.MultipleLines = false;
			this.btnResetReagentVialLoadPosition.NextControl = null;
			this.btnResetReagentVialLoadPosition.NormalImage = null;
			this.btnResetReagentVialLoadPosition.PressedImage = null;
			this.btnResetReagentVialLoadPosition.RepeatKey = false;
			this.btnResetReagentVialLoadPosition.Size = new System.Drawing.Size(56, 24);
			this.btnResetReagentVialLoadPosition.Text = "0.0°";
			this.btnResetReagentVialLoadPosition.Transparent = false;
			this.btnResetReagentVialLoadPosition.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnResetReagentVialLoadPosition.Click += new System.EventHandler(this.btnResetReagentVialLoadPosition_Click);
			// 
			// label52
			// 
			this.label52.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.label52.Location = new System.Drawing.Point(40, 8);
			this.label52.Text = "Reagent/Vial";
			this.label52.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel17
			// 
			this.panel17.BackColor = System.Drawing.SystemColors.Info;
			this.panel17.Controls.Add(this.btnAdjustHatchLoadPositionDecrease);
			this.panel17.Controls.Add(this.btnAdjustHatchLoadPositionIncrease);
			this.panel17.Controls.Add(this.btnResetHatchLoadPosition);
			this.panel17.Controls.Add(this.label49);
			this.panel17.Location = new System.Drawing.Point(464, 160);
			this.panel17.Size = new System.Drawing.Size(192, 96);
			// 
			// btnAdjustHatchLoadPositionDecrease
			// 
			this.btnAdjustHatchLoadPositionDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustHatchLoadPositionDecrease.BackColorControl = null;
			this.btnAdjustHatchLoadPositionDecrease.Blink = 0;
			this.btnAdjustHatchLoadPositionDecrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustHatchLoadPositionDecrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustHatchLoadPositionDecrease.LastControl = null;
			this.btnAdjustHatchLoadPositionDecrease.Location = new System.Drawing.Point(32, 32);
			this.btnAdjustHatchLoadPositionDecrease.MultipleLines = false;
			this.btnAdjustHatchLoadPositionDecrease.NextControl = null;
			this.btnAdjustHatchLoadPositionDecrease.NormalImage = null;
			this.btnAdjustHatchLoadPositionDecrease.PressedImage = null;
			this.btnAdjustHatchLoadPositionDecrease.RepeatKey = false;
			this.btnAdjustHatchLoadPositionDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustHatchLoadPositionDecrease.Text = "-";
			this.btnAdjustHatchLoadPositionDecrease.Transparent = false;
			this.btnAdjustHatchLoadPositionDecrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustHatchLoadPositionDecrease.Click += new System.EventHandler(this.btnAdjustHatchLoadPositionDecrease_Click);
			// 
			// btnAdjustHatchLoadPositionIncrease
			// 
			this.btnAdjustHatchLoadPositionIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustHatchLoadPositionIncrease.BackColorControl = null;
			this.btnAdjustHatchLoadPositionIncrease.Blink = 0;
			this.btnAdjustHatchLoadPositionIncrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustHatchLoadPositionIncrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustHatchLoadPositionIncrease.LastControl = null;
			this.btnAdjustHatchLoadPositionIncrease.Location = new System.Drawing.Point(32, 64);
			this.btnAdjustHatchLoadPositionIncrease.MultipleLines = false;
			this.btnAdjustHatchLoadPositionIncrease.NextControl = null;
			this.btnAdjustHatchLoadPositionIncrease.NormalImage = null;
			this.btnAdjustHatchLoadPositionIncrease.PressedImage = null;
			this.btnAdjustHatchLoadPositionIncrease.RepeatKey = false;
			this.btnAdjustHatchLoadPositionIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustHatchLoadPositionIncrease.Text = "+";
			this.btnAdjustHatchLoadPositionIncrease.Transparent = false;
			this.btnAdjustHatchLoadPositionIncrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustHatchLoadPositionIncrease.Click += new System.EventHandler(this.btnAdjustHatchLoadPositionIncrease_Click);
			// 
			// btnResetHatchLoadPosition
			// 
			this.btnResetHatchLoadPosition.BackColor = System.Drawing.Color.CadetBlue;
			this.btnResetHatchLoadPosition.BackColorControl = null;
			this.btnResetHatchLoadPosition.Blink = 0;
			this.btnResetHatchLoadPosition.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnResetHatchLoadPosition.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.btnResetHatchLoadPosition.LastControl = null;
			this.btnResetHatchLoadPosition.Location = new System.Drawing.Point(104, 48);
			this.btnResetHatchLoadPosition.MultipleLines = false;
			this.btnResetHatchLoadPosition.NextControl = null;
			this.btnResetHatchLoadPosition.NormalImage = null;
			this.btnResetHatchLoadPosition.PressedImage = null;
			this.btnResetHatchLoadPosition.RepeatKey = false;
			this.btnResetHatchLoadPosition.Size = new System.Drawing.Size(56, 24);
			this.btnResetHatchLoadPosition.Text = "0.0 mm";
			this.btnResetHatchLoadPosition.Transparent = false;
			this.btnResetHatchLoadPosition.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnResetHatchLoadPosition.Click += new System.EventHandler(this.btnResetHatchLoadPosition_Click);
			// 
			// label49
			// 
			this.label49.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.label49.Location = new System.Drawing.Point(32, 8);
			this.label49.Text = "Hatch";
			this.label49.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label48
			// 
			this.label48.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label48.Location = new System.Drawing.Point(8, 8);
			this.label48.Size = new System.Drawing.Size(240, 24);
			this.label48.Text = "12. Adjust Load Positions";
			// 
			// panelAdjustSyringes
			// 
			this.panelAdjustSyringes.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustSyringes.Controls.Add(this.btnAdjustSyringes);
			this.panelAdjustSyringes.Controls.Add(this.lblAdjustSyringes);
			this.panelAdjustSyringes.Location = new System.Drawing.Point(8, 8);
			this.panelAdjustSyringes.Size = new System.Drawing.Size(168, 160);
			// 
			// btnAdjustSyringes
			// 
			this.btnAdjustSyringes.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustSyringes.BackColorControl = null;
			this.btnAdjustSyringes.Blink = 0;
			this.btnAdjustSyringes.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustSyringes.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnAdjustSyringes.LastControl = null;
			this.btnAdjustSyringes.Location = new System.Drawing.Point(24, 80);
			this.btnAdjustSyringes.MultipleLines = false;
			this.btnAdjustSyringes.NextControl = null;
			this.btnAdjustSyringes.NormalImage = null;
			this.btnAdjustSyringes.PressedImage = null;
			this.btnAdjustSyringes.RepeatKey = false;
			this.btnAdjustSyringes.Size = new System.Drawing.Size(120, 32);
			this.btnAdjustSyringes.Text = "Start";
			this.btnAdjustSyringes.Transparent = false;
			this.btnAdjustSyringes.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustSyringes.Click += new System.EventHandler(this.btnAdjustSyringes_Click);
			// 
			// lblAdjustSyringes
			// 
			this.lblAdjustSyringes.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.lblAdjustSyringes.Location = new System.Drawing.Point(8, 8);
			this.lblAdjustSyringes.Size = new System.Drawing.Size(152, 56);
			this.lblAdjustSyringes.Text = "9. Adjust Syringes";
			// 
			// panelAdjustLED
			// 
			this.panelAdjustLED.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustLED.Controls.Add(this.panel13);
			this.panelAdjustLED.Controls.Add(this.label43);
			this.panelAdjustLED.Location = new System.Drawing.Point(185, 8);
			this.panelAdjustLED.Size = new System.Drawing.Size(360, 160);
			// 
			// panel13
			// 
			this.panel13.BackColor = System.Drawing.SystemColors.Info;
			this.panel13.Controls.Add(this.transparentPanel1);
			this.panel13.Controls.Add(this.lblMilliVolt);
			this.panel13.Controls.Add(this.rbtnVIS);
			this.panel13.Controls.Add(this.rbtnUV);
			this.panel13.Controls.Add(this.progbarDetectorLevelZoomIn);
			this.panel13.Controls.Add(this.label39);
			this.panel13.Controls.Add(this.label40);
			this.panel13.Controls.Add(this.label41);
			this.panel13.Controls.Add(this.progbarDetectorLevel);
			this.panel13.Controls.Add(this.label42);
			this.panel13.Controls.Add(this.btnDetectorModuleTest);
			this.panel13.Location = new System.Drawing.Point(8, 32);
			this.panel13.Size = new System.Drawing.Size(344, 112);
			// 
			// lblMilliVolt
			// 
			this.lblMilliVolt.Location = new System.Drawing.Point(232, 88);
			this.lblMilliVolt.Size = new System.Drawing.Size(80, 20);
			this.lblMilliVolt.Text = "     mV";
			// 
			// rbtnVIS
			// 
			this.rbtnVIS.Checked = true;
			this.rbtnVIS.Location = new System.Drawing.Point(184, 8);
			this.rbtnVIS.PenColor = System.Drawing.SystemColors.ControlText;
			this.rbtnVIS.Silent = false;
			this.rbtnVIS.Size = new System.Drawing.Size(56, 24);
			this.rbtnVIS.Text = "VIS";
			// 
			// rbtnUV
			// 
			this.rbtnUV.Location = new System.Drawing.Point(272, 8);
			this.rbtnUV.PenColor = System.Drawing.SystemColors.ControlText;
			this.rbtnUV.Silent = false;
			this.rbtnUV.Size = new System.Drawing.Size(56, 24);
			this.rbtnUV.Text = "UV";
			// 
			// progbarDetectorLevelZoomIn
			// 
			this.progbarDetectorLevelZoomIn.Location = new System.Drawing.Point(36, 80);
			this.progbarDetectorLevelZoomIn.Maximum = 2200;
			this.progbarDetectorLevelZoomIn.Minimum = 1800;
			this.progbarDetectorLevelZoomIn.Size = new System.Drawing.Size(167, 8);
			this.progbarDetectorLevelZoomIn.Value = 1800;
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(160, 40);
			this.label39.Size = new System.Drawing.Size(24, 20);
			this.label39.Text = "3";
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(296, 40);
			this.label40.Size = new System.Drawing.Size(24, 20);
			this.label40.Text = "6";
			// 
			// label41
			// 
			this.label41.Location = new System.Drawing.Point(24, 40);
			this.label41.Size = new System.Drawing.Size(16, 20);
			this.label41.Text = "0";
			// 
			// progbarDetectorLevel
			// 
			this.progbarDetectorLevel.Location = new System.Drawing.Point(24, 64);
			this.progbarDetectorLevel.Maximum = 6000;
			this.progbarDetectorLevel.Size = new System.Drawing.Size(288, 8);
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(16, 8);
			this.label42.Size = new System.Drawing.Size(72, 20);
			this.label42.Text = "Detector";
			// 
			// btnDetectorModuleTest
			// 
			this.btnDetectorModuleTest.BackColor = System.Drawing.Color.CadetBlue;
			this.btnDetectorModuleTest.BackColorControl = null;
			this.btnDetectorModuleTest.Blink = 0;
			this.btnDetectorModuleTest.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnDetectorModuleTest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnDetectorModuleTest.LastControl = null;
			this.btnDetectorModuleTest.Location = new System.Drawing.Point(104, 8);
			this.btnDetectorModuleTest.MultipleLines = false;
			this.btnDetectorModuleTest.NextControl = null;
			this.btnDetectorModuleTest.NormalImage = null;
			this.btnDetectorModuleTest.PressedImage = null;
			this.btnDetectorModuleTest.RepeatKey = false;
			this.btnDetectorModuleTest.Size = new System.Drawing.Size(72, 24);
			this.btnDetectorModuleTest.Text = "Start";
			this.btnDetectorModuleTest.Transparent = false;
			this.btnDetectorModuleTest.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnDetectorModuleTest.Click += new System.EventHandler(this.btnDetectorModuleTest_Click);
			// 
			// label43
			// 
			this.label43.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label43.Location = new System.Drawing.Point(8, 8);
			this.label43.Size = new System.Drawing.Size(296, 20);
			this.label43.Text = "10. Adjust the LED light levels";
			// 
			// panelFindCenterVolume
			// 
			this.panelFindCenterVolume.BackColor = System.Drawing.Color.Moccasin;
			this.panelFindCenterVolume.Controls.Add(this.chkValidateCenterVolume);
			this.panelFindCenterVolume.Controls.Add(this.lblFoundCenterVolume);
			this.panelFindCenterVolume.Controls.Add(this.label37);
			this.panelFindCenterVolume.Controls.Add(this._btnSetupTests);
			this.panelFindCenterVolume.Location = new System.Drawing.Point(553, 8);
			this.panelFindCenterVolume.Size = new System.Drawing.Size(223, 160);
			// 
			// chkValidateCenterVolume
			// 
			this.chkValidateCenterVolume.Checked = true;
			this.chkValidateCenterVolume.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkValidateCenterVolume.Location = new System.Drawing.Point(8, 120);
			this.chkValidateCenterVolume.Size = new System.Drawing.Size(208, 24);
			this.chkValidateCenterVolume.Text = "Validate Center Volume";
			// 
			// lblFoundCenterVolume
			// 
			this.lblFoundCenterVolume.Location = new System.Drawing.Point(8, 48);
			this.lblFoundCenterVolume.Size = new System.Drawing.Size(200, 32);
			this.lblFoundCenterVolume.Text = "--- uL";
			// 
			// label37
			// 
			this.label37.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label37.Location = new System.Drawing.Point(8, 8);
			this.label37.Size = new System.Drawing.Size(208, 40);
			this.label37.Text = "11. Find the center volume for the machine";
			// 
			// _btnSetupTests
			// 
			this._btnSetupTests.BackColor = System.Drawing.Color.CadetBlue;
			this._btnSetupTests.BackColorControl = null;
			this._btnSetupTests.Blink = 0;
			this._btnSetupTests.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this._btnSetupTests.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this._btnSetupTests.LastControl = null;
			this._btnSetupTests.Location = new System.Drawing.Point(8, 88);
			this._btnSetupTests.MultipleLines = false;
			this._btnSetupTests.NextControl = null;
			this._btnSetupTests.NormalImage = null;
			this._btnSetupTests.PressedImage = null;
			this._btnSetupTests.RepeatKey = false;
			this._btnSetupTests.Size = new System.Drawing.Size(200, 32);
			this._btnSetupTests.Text = "Find Center Volume";
			this._btnSetupTests.Transparent = false;
			this._btnSetupTests.Type = MILEDEX.WinCEControls.KeyType.None;
			this._btnSetupTests.Click += new System.EventHandler(this._btnSetupTests_Click);
			// 
			// transparentPanel1
			// 
			this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.OpenLeftRight;
			this.transparentPanel1.Framed = true;
			this.transparentPanel1.Location = new System.Drawing.Point(119, 90);
			this.transparentPanel1.PenColor = System.Drawing.Color.Black;
			this.transparentPanel1.Size = new System.Drawing.Size(2, 10);
			this.transparentPanel1.Transparent = false;
			// 
			// FormStep3
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(786, 503);
			this.ControlBox = false;
			this.Controls.Add(this.panelAdjustLoadPositions);
			this.Controls.Add(this.panelAdjustSyringes);
			this.Controls.Add(this.panelAdjustLED);
			this.Controls.Add(this.panelFindCenterVolume);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "FormStep3";
			this.Load += new System.EventHandler(this.FormStep3_Load);
		}

		private void UpdateEnabledServiceGroups() {
			// Only the load-positions panel follows the model's flags, through index 1; the other
			// three panels are never disabled here.
			panelAdjustLoadPositions.Enabled = theModel.enabledServiceGroups[1];
		}

		private void UpdateCurrentOffsets() {
			lblCurrentHatchLoadOffset_Reagent.Visible = true;
			lblCurrentHatchLoadOffset_Vial.Visible = true;
			lblCurrentReagentLoadOffset.Visible = true;
			lblCurrentVialLoadOffset.Visible = true;
			// int.Parse throws on a non-numeric KitVersion, and nothing in this method or in
			// FormStep3_Load catches it.
			int kitVersion = int.Parse(theIViewController.GetMachineParameter(MachineParameter.KitVersion));
			XYZPositionInfo[] xyzPos = theIViewController.GetXYZPositions();
			// Only entries named ReagentLoad and VialLoad are used; labels with no matching entry
			// keep their previous text.
			foreach (XYZPositionInfo positionInfo in xyzPos) {
				switch(positionInfo.Name) {
					case "ReagentLoad":
						// The offset is the stored position minus the default, cast to int
						// (dropping any fraction) before scaling, so labels show the shift from
						// default rather than the absolute position.
						lblCurrentReagentLoadOffset.Text = string.Format("Current: {0:f1}°",((int)(positionInfo.ReaPosition - theModel.DEFAULT_REAGENT_LOAD_POSITION_IN_DB)) * theModel.DEGREES_PER_uSTEP);
						// Worked example: a hatch position 2560 steps above the default gives 2560
						// × 0.000390625 = 1.0, shown as "Current: 1.0 mm".
						lblCurrentHatchLoadOffset_Reagent.Text = string.Format("Current: {0:f1} mm",((int)(positionInfo.HatchPosition - theModel.DEFAULT_HATCH_OPEN_POSITION_IN_DB)) * 0.000390625);
						break;
					case "VialLoad":
						switch (theModel.theHardware.MachineVersion) {
							case MachineHardwareEnum.XE50:
								// On XE50 the vial offset is taken from HatchPosition and the vial
								// hatch label is left unchanged.
								lblCurrentVialLoadOffset.Text = string.Format("Current: {0:f1}°",((int)(positionInfo.HatchPosition - theModel.DEFAULT_VIAL_LOAD_POSITION_IN_DB)) * theModel.DEGREES_PER_uSTEP);
								break;
							case MachineHardwareEnum.HS12:
							case MachineHardwareEnum.NOVA_PLUS:
								// On HS12 and NOVA_PLUS the vial offset comes from ReaPosition and
								// the vial hatch label is also filled in; for any other machine
								// version neither vial label changes.
								lblCurrentVialLoadOffset.Text = string.Format("Current: {0:f1}°",((int)(positionInfo.ReaPosition - theModel.DEFAULT_VIAL_LOAD_POSITION_IN_DB)) * theModel.DEGREES_PER_uSTEP);
								lblCurrentHatchLoadOffset_Vial.Text = string.Format("Current: {0:f1} mm",((int)(positionInfo.HatchPosition - theModel.DEFAULT_HATCH_OPEN_POSITION_IN_DB)) * 0.000390625);
								break;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Load position adjustments show their "Adjust" text when ready and their proposed offsets
		/// (set by the model) with Apply when ended; the detector level is shown while the LED test
		/// runs, and the center volume when it has been measured.
		/// </summary>
		internal void DisplayRunInfo(RunInfo theRunInfo) {
			if (theRunInfo is StepperMotorPositionReadyToAdjustRI) {
				switch ((theRunInfo as StepperMotorPositionReadyToAdjustRI).theMotorPosition) {
					case StepperMotorPosition.reaLoadPos:
					case StepperMotorPosition.vialLoadPos:
						lblAdjustLoadPositions.Visible = true;
						break;
				}
			} else if (theRunInfo is StepperMotorPositionAdjustedRI) {
				switch ((theRunInfo as StepperMotorPositionAdjustedRI).theMotorPosition) {
					case StepperMotorPosition.reaLoadPos:
						lblProposedReagentLoadOffset.Text = string.Format("Proposed: {0:f1}°", (theModel._proposedReagentLoadPosition - (int)theModel.DEFAULT_REAGENT_LOAD_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						lblProposedReagentLoadOffset.Visible = true;
						break;
					case StepperMotorPosition.hatchOpenPos_reagent:
						lblProposedHatchLoadOffset_Reagent.Text = string.Format("Proposed: {0:f1} mm", (theModel._proposedHatchOpenPosition_Reagent - (int)theModel.DEFAULT_HATCH_OPEN_POSITION_IN_DB) * Model_ServiceGUI.MM_PER_uSTEP_Hatch);
						lblProposedHatchLoadOffset_Reagent.Visible = true;
						break;
					case StepperMotorPosition.vialLoadPos:
						lblProposedVialLoadOffset.Text = string.Format("Proposed: {0:f1}°", (theModel._proposedVialLoadPosition - (int)theModel.DEFAULT_VIAL_LOAD_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						lblProposedVialLoadOffset.Visible = true;
						break;
					case StepperMotorPosition.hatchOpenPos_vial:
						lblProposedHatchLoadOffset_Vial.Text = string.Format("Proposed: {0:f1} mm", (theModel._proposedHatchOpenPosition_Vial - (int)theModel.DEFAULT_HATCH_OPEN_POSITION_IN_DB) * Model_ServiceGUI.MM_PER_uSTEP_Hatch);
						lblProposedHatchLoadOffset_Vial.Visible = true;
						break;
					// Positions not listed here return early, so they never enable Apply.
					default:
						return;
				}
				// Apply is enabled only after at least one proposed offset has been shown; the
				// reset buttons disable it again.
				btnAdjustVialReagentDoorsApply.Enabled = true;
			} else if (theRunInfo is LedLevelRI && theDetectorModuleTest != null) {
				// The bars are in millivolts: 0 to 6000 overall and 1800 to 2200 zoomed in.
				int milliVolt = (int)((theRunInfo as LedLevelRI).Voltage * 1000);
				// Clamping to each bar's own range keeps Value legal. For 1.5 V, milliVolt is
				// 1500: the main bar shows 1500 and the zoomed bar stays at its 1800 minimum.
				progbarDetectorLevel.Value = Math.Max(progbarDetectorLevel.Minimum, Math.Min(progbarDetectorLevel.Maximum, milliVolt));
				progbarDetectorLevelZoomIn.Value = Math.Max(progbarDetectorLevelZoomIn.Minimum, Math.Min(progbarDetectorLevelZoomIn.Maximum, milliVolt));
				lblMilliVolt.Text = string.Format("{0} mV", milliVolt);
			} else if (theRunInfo is FindCenterVolumeRI) {
				// The value arrives in tenths of a microlitre, so 1234 is shown as 123.4 µl; "
				// (FAILED)" is appended when OK is false.
				lblFoundCenterVolume.Text = string.Format("Center Volume found = {0:F1} µl{1}", (theRunInfo as FindCenterVolumeRI).CenterVolume_deci_uL / 10.0, (theRunInfo as FindCenterVolumeRI).OK ? "" : " (FAILED)");
			}
		}

		private void ReplaceSyringes_Step_AdjustOnly() {
			// The button text is the state: "Stop" means an adjustment is running. If the
			// controller refuses, the text stays unchanged; the click handler re-enables the
			// button afterwards.
			btnAdjustSyringes.Enabled = false;
			if (btnAdjustSyringes.Text.Equals("Stop")) {
				if ( ! theIViewController.ReplaceSyringes(true,true) ) {
					return;
				}
				btnAdjustSyringes.Text = "Start";
			} else {
				if ( ! theIViewController.ReplaceSyringes(false,true) ) {
					return;
				}
				// The adjust-only flag is set only when starting, and only after the controller
				// accepted the call.
				theModel.adjustSyringesOnly = true;
				btnAdjustSyringes.Text = "Stop";
			}
		}

		private void Initialize() {
			string strCenterVolume;
			
			try {
				// The stored value is in tenths of a microlitre, like the measured one. Any
				// failure, such as a missing or non-numeric parameter, falls through to the catch.
				strCenterVolume = "Center Volume (in DB) = " + string.Format("{0:F1} µl", int.Parse(theIViewController.GetMachineParameter(MachineParameter.CenterVolume)) / 10.0);
			}
			catch {
				strCenterVolume = "Center volume unknown";
			}
			lblFoundCenterVolume.Text = strCenterVolume;
		}
        
		private void btnAdjustSyringes_Click(object sender, EventArgs e) {
			// Running work packages are aborted before every syringe action, whether starting or
			// stopping.
			theIViewController.AbortRunningWorkPackages();
			ReplaceSyringes_Step_AdjustOnly();
			btnAdjustSyringes.Enabled = true;
			// The panel turns silver on every click, even if the controller refused the call.
			panelAdjustSyringes.BackColor = Color.Silver;
		}

		private void btnDetectorModuleTest_Click(object sender, EventArgs e) {
			if ( theDetectorModuleTest == null ) {
				theIViewController.AbortRunningWorkPackages();
				// A new test object is created per run; the radio buttons are locked so the chosen
				// LED cannot change while it is active.
				theDetectorModuleTest = new DetectorModuleTest(theIViewController);
				// set LED checkboxes
				rbtnUV.Enabled = false;
				rbtnVIS.Enabled = false;

				// Visible is set true for the VIS LED and false for UV.
				theDetectorModuleTest.Visible = rbtnVIS.Checked;
				theDetectorModuleTest.Active = true;
				btnDetectorModuleTest.Text = "Stop";
				if(rbtnVIS.Checked)
				{
					theModel.VISperformed = true;
				}
				else
				{
					theModel.UVperformed = true;
				}
				// The LED panel turns silver only once both LEDs have each been started at least
				// once in this session of the model.
				if(theModel.UVperformed && theModel.VISperformed)
				{
					panelAdjustLED.BackColor = Color.Silver;
				}
			} else {
				theDetectorModuleTest.Active = false;
				// Clearing the field makes DisplayRunInfo ignore any LedLevelRI that arrives after
				// stopping.
				theDetectorModuleTest = null;
				rbtnUV.Enabled = true;
				rbtnVIS.Enabled = true;
				btnDetectorModuleTest.Text = "Start";

				// clear displayed values
				progbarDetectorLevel.Value = progbarDetectorLevel.Minimum;
				progbarDetectorLevelZoomIn.Value = progbarDetectorLevelZoomIn.Minimum;
				lblMilliVolt.Text = "";
			}
		}

		private void _btnSetupTests_Click(object sender, EventArgs e) {
			theIViewController.AbortRunningWorkPackages();
			// The checkbox decides whether the center volume found is validated; the result comes
			// back later as a FindCenterVolumeRI.
			theIViewController.RunSetupTests(chkValidateCenterVolume.Checked);
			FormTimedMessage.DisplayInfo("Measuring offset and center volume", 5000);

			panelFindCenterVolume.BackColor = System.Drawing.Color.Silver;
		}

		private void btnAdjustVialReagentDoorsStart_Click(object sender, EventArgs e) {
			theIViewController.AbortRunningWorkPackages();
			// The first argument selects reagent (true) or vial (false); true starts the
			// adjustment. Controls are locked only if the controller accepts.
			if (theIViewController.DoorOpenPositionsAdjust(rbtnAdjustReagentLoad.Checked, true)) {
				rbtnAdjustReagentLoad.Enabled = false;
				rbtnAdjustVialLoad.Enabled = false;
				btnAdjustVialReagentDoorsStart.Enabled = false;
				// The Measure button, labelled "Stop", becomes usable only here, so Start must
				// succeed before Stop.
				btnAdjustVialReagentDoorsMeasure.Enabled = true;
				btnResetReagentVialLoadPosition.Enabled = false;
				btnResetHatchLoadPosition.Enabled = false;
				btnTestLoadPositions.Enabled = false;
			}
		}

		private void btnAdjustVialReagentDoorsMeasure_Click(object sender, EventArgs e) {
			// Passing false ends the adjustment for the same reagent/vial choice; a refusal leaves
			// everything locked.
			if (theIViewController.DoorOpenPositionsAdjust(rbtnAdjustReagentLoad.Checked, false)) {
				rbtnAdjustReagentLoad.Enabled = true;
				rbtnAdjustVialLoad.Enabled = true;
				btnAdjustVialReagentDoorsStart.Enabled = true;
				btnAdjustVialReagentDoorsMeasure.Enabled = false;
				lblAdjustLoadPositions.Visible = false;
				btnResetReagentVialLoadPosition.Enabled = true;
				btnResetHatchLoadPosition.Enabled = true;
				btnTestLoadPositions.Enabled = true;
			}
		}

		private void btnAdjustVialReagentDoorsApply_Click(object sender, EventArgs e) {
			// The current labels stay hidden until UpdateCurrentOffsets runs again, on load or on
			// the model's OnUpdateCurrentOffsets event.
			lblCurrentHatchLoadOffset_Reagent.Visible = false;
			lblCurrentHatchLoadOffset_Vial.Visible = false;
			lblCurrentReagentLoadOffset.Visible = false;
			lblCurrentVialLoadOffset.Visible = false;
			// All four proposed positions are written in one call, including ones not adjusted in
			// this session, which still hold whatever the model last stored.
			theIViewController.SetStepperMotorPosition(
				new StepperMotorPosition[4] {StepperMotorPosition.reaLoadPos,
					StepperMotorPosition.hatchOpenPos_reagent,
					StepperMotorPosition.vialLoadPos,
					StepperMotorPosition.hatchOpenPos_vial}, 
				new int[4] {theModel._proposedReagentLoadPosition, theModel._proposedHatchOpenPosition_Reagent, theModel._proposedVialLoadPosition, theModel._proposedHatchOpenPosition_Vial});
			btnAdjustVialReagentDoorsApply.Enabled = false;
			lblProposedReagentLoadOffset.Visible = false;
			lblProposedVialLoadOffset.Visible = false;
			lblProposedHatchLoadOffset_Reagent.Visible = false;
			lblProposedHatchLoadOffset_Vial.Visible = false;
			panelAdjustLoadPositions.BackColor = Color.Silver;
		}

		private void btnTestLoadPositions_Click(object sender, EventArgs e) {
			// Only the reagent rack holder's ejection state is checked before opening the rack for
			// the selected module.
			if (!theIViewController.RackHolderIsEjected(RackModule.Reagent)) {
				if (rbtnAdjustReagentLoad.Checked)
					theIViewController.OpenReagentRack();
				else
					theIViewController.OpenVialRack();
			}
			// Sleep blocks the UI thread for five seconds between opening and closing, so the form
			// does not repaint or respond during that time.
			System.Threading.Thread.Sleep(5000);
			if (rbtnAdjustReagentLoad.Checked)
				theIViewController.CloseReagentRack(theModel.CurrentlyEnteredRackCode);
			else
				theIViewController.CloseVialRack();
		}

		private void FormStep3_Load(object sender, System.EventArgs e) {
			// Initialize runs first; UpdateCurrentOffsets comes last because it calls into the
			// controller and can throw.
			Initialize();
			UpdateEnabledServiceGroups();
			UpdateCurrentOffsets();
		}

		private void btnResetReagentVialLoadPosition_Click(object sender, System.EventArgs e) {
			if (rbtnAdjustReagentLoad.Checked) {
				// Resetting stores the default in the model and moves the motor there at once,
				// rather than waiting for Apply.
				theModel._proposedReagentLoadPosition = ((int)theModel.DEFAULT_REAGENT_LOAD_POSITION_IN_DB);
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.reaLoadPos, theModel._proposedReagentLoadPosition);
				lblProposedReagentLoadOffset.Visible = false;
			}
			else {
				theModel._proposedVialLoadPosition = ((int)theModel.DEFAULT_VIAL_LOAD_POSITION_IN_DB);
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.vialLoadPos, theModel._proposedVialLoadPosition);
				lblProposedVialLoadOffset.Visible = false;
			}
			// Apply stays disabled until the next StepperMotorPositionAdjustedRI reaches
			// DisplayRunInfo.
			btnAdjustVialReagentDoorsApply.Enabled = false;
		}

		private void btnAdjustReagentVialLoadPositionDecrease_Click(object sender, System.EventArgs e) {
			// Each press moves by the model's XZGearStep; true is the first argument here, while
			// the hatch buttons pass false.
			theIViewController.MoveHolderPosition(true, -theModel.XZGearStep);
		}

		private void btnAdjustReagentVialLoadPositionIncrease_Click(object sender, System.EventArgs e) {
			theIViewController.MoveHolderPosition(true, theModel.XZGearStep);
		}

		private void btnResetHatchLoadPosition_Click(object sender, System.EventArgs e) {
			if (rbtnAdjustReagentLoad.Checked) {
				// Resets the hatch position for reagent or vial, following the same radio button
				// as the reagent/vial reset.
				theModel._proposedHatchOpenPosition_Reagent = ((int)theModel.DEFAULT_HATCH_OPEN_POSITION_IN_DB);
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.hatchOpenPos_reagent, theModel._proposedHatchOpenPosition_Reagent);
				lblProposedHatchLoadOffset_Reagent.Visible = false;
			}
			else {
				theModel._proposedHatchOpenPosition_Vial = ((int)theModel.DEFAULT_HATCH_OPEN_POSITION_IN_DB);
				theIViewController.SetStepperMotorPosition(StepperMotorPosition.hatchOpenPos_vial, theModel._proposedHatchOpenPosition_Vial);
				lblProposedHatchLoadOffset_Vial.Visible = false;
			}
			btnAdjustVialReagentDoorsApply.Enabled = false;
		}
        
		private void btnAdjustHatchLoadPositionDecrease_Click(object sender, System.EventArgs e) {
			// The Decrease button passes a positive 2560 and the Increase button passes a negative
			// one.
			theIViewController.MoveHolderPosition(false, 2560);
		}

		private void btnAdjustHatchLoadPositionIncrease_Click(object sender, System.EventArgs e) {
			theIViewController.MoveHolderPosition(false, -2560);
		}
	}
}
