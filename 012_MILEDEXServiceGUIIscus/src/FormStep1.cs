/*
 * Builds a full-screen service setup form on Windows CE and relays the operator's actions to the
 * view controller and the shared Model_ServiceGUI. Numbered panels cover touch calibration, the
 * serial number, fetching the time from a web service, reagent analysis and mix position
 * adjustment, XZ gear defaults, and a remote log host. A free-text service code box parses command
 * words; the text then always goes to the model unless a branch returns first. The model raises
 * events that re-enable panels by service level and refresh the offset labels. DisplayRunInfo
 * feeds the position adjustment steps back into the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MILEDEX;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.Common;
using MILEDEX.Common.GUI;
using MILEDEX.WinCEControls;
using MILEDEX.OSAccess;
using MILEDEX.ViewLibrary.Enumerations;
using System.Globalization;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.ServiceGUI_Iscus
{
	/// <summary>
	/// Screen to change various setup variables.
	/// </summary>
	public class FormStep1 : System.Windows.Forms.Form
	{
		//**************** Variables **********************
		private MILEDEX.ViewLibrary.Interfaces.IViewController theIViewController;
		/// <summary>
		/// Shared with other service screens. It supplies the enabled service groups, the default
		/// and proposed reagent positions, the gear step and the gear flag that several handlers
		/// read and write.
		/// </summary>
		private Model_ServiceGUI theModel;

		#region Windows Form Designer generated code

		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Label lblServiceLevel;
		private System.Windows.Forms.Label label47;
		private MILEDEX.WinCEControls.SIPTextBox txtServiceCode;
		private MILEDEX.WinCEControls.ColoredButton btnServiceCode;
		private System.Windows.Forms.Panel panelAdjustReagentMixPosition;
		private WinCEControls.ColoredButton btnAdjustReagentMixPositionDecrease;
		private WinCEControls.ColoredButton btnAdjustReagentMixPositionIncrease;
		private WinCEControls.ColoredButton btnAdjustReagentMixPositionTest;
		private MILEDEX.WinCEControls.ColoredButton btnResetReagentMixPosition;
		private System.Windows.Forms.Label lblAdjustReagentMixPosition;
		private System.Windows.Forms.Label lblReagentMixOffsetDegrees;
		private System.Windows.Forms.Label lblCurrentReagentMixOffsetDegrees;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustReagentMixPositionMeasure;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustReagentMixPositionApply;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustReagentMixPositionStart;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.Panel panelAdjustReagentAnalysisPosition;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustReagentAnalysisPositionDecrease;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustReagentAnalysisPositionIncrease;
		private MILEDEX.WinCEControls.ColoredButton btnResetReagentAnalysisPosition;
		private System.Windows.Forms.Label lblAdjustReagentAnalysisPosition;
		private System.Windows.Forms.Label lblReagentOffsetDegrees;
		private WinCEControls.ColoredButton btnAdjustReagentAnalysisPositionMeasure;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustReagentAnalysisPositionApply;
		private MILEDEX.WinCEControls.ColoredButton btnAdjustReagentAnalysisPositionStart;
		private System.Windows.Forms.Label lblCurrentReagentOffsetDegrees;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.Panel panelSetTime;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label3;
		private WinCEControls.ColoredButton _btnSetTime;
		private System.Windows.Forms.Panel panelSetSerial;
		private System.Windows.Forms.Label lblCurrentSerialNo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private WinCEControls.SIPTextBox txtSerialNo;
		private System.Windows.Forms.Label label9;
		private WinCEControls.ColoredButton _btnSerialNo;
		private System.Windows.Forms.Panel panelAdjustTouch;
		private System.Windows.Forms.Label label1;
		private WinCEControls.ColoredButton _btnAdjustTouchScreen;
		private WinCEControls.ColoredButton btnControlPanel;
		private System.Windows.Forms.Label lblRegion;
		private System.Windows.Forms.Panel panel21;
		private System.Windows.Forms.Label labelIP;
		private MILEDEX.WinCEControls.ColoredButton btnSetRemoteHost;
        private MILEDEX.WinCEControls.SIPTextBox txtRemoteLogger;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label lblRemoteLogStatus;
		/// <summary>
		/// One soft input panel serves all three SIPTextBoxes. FormStep1_Load links it to them, and
		/// the GotFocus handlers move it next to the box that has focus.
		/// </summary>
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		/// <summary>
		/// Inside pnlSetXZGear, which starts disabled until UpdateEnabledServiceGroups enables
		/// group 3.
		/// </summary>
		private System.Windows.Forms.CheckBox cboxGearing;
		private System.Windows.Forms.Panel pnlSetXZGear;
		private MILEDEX.WinCEControls.ColoredButton btnSetDefaults;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label29;

		#endregion

		//************** Methods ************************

		#region Constructor etc
		//------------------------------------------------------
		public FormStep1(MILEDEX.ViewLibrary.Interfaces.IViewController aIViewController, Model_ServiceGUI aModel)
		{
			// Must run first, because everything below and the model callbacks touch controls that
			// it creates.
			InitializeComponent();

            theIViewController = aIViewController;
			theModel = aModel;
			// Registers this form with the model before subscribing, so the model knows the form
			// when it raises the events below.
			theModel.FormCreated(this);

			// These handlers run whenever the model raises them, for example after a service code
			// changes the level. They are never unsubscribed here.
			theModel.OnUpdateEnabledServiceGroups += new  Model_ServiceGUI.SimpleEventHandler(UpdateEnabledServiceGroups);
			theModel.OnUpdateCurrentOffsets += new  Model_ServiceGUI.SimpleEventHandler(UpdateCurrentOffsets);

			if (MILEDEX.Common.GUI.IscusParameters.SendLogToHost)
			{
				// When logging to a host is off, the designer's default text stays in the box.
				txtRemoteLogger.Text = MILEDEX.Common.GUI.IscusParameters.RemoteLogHost;
			}   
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
			this.panel6 = new System.Windows.Forms.Panel();
			this.btnServiceCode = new MILEDEX.WinCEControls.ColoredButton();
			this.lblServiceLevel = new System.Windows.Forms.Label();
			this.label47 = new System.Windows.Forms.Label();
			this.txtServiceCode = new MILEDEX.WinCEControls.SIPTextBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.panelAdjustReagentMixPosition = new System.Windows.Forms.Panel();
			this.btnAdjustReagentMixPositionDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentMixPositionIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentMixPositionTest = new MILEDEX.WinCEControls.ColoredButton();
			this.btnResetReagentMixPosition = new MILEDEX.WinCEControls.ColoredButton();
			this.lblAdjustReagentMixPosition = new System.Windows.Forms.Label();
			this.lblReagentMixOffsetDegrees = new System.Windows.Forms.Label();
			this.lblCurrentReagentMixOffsetDegrees = new System.Windows.Forms.Label();
			this.btnAdjustReagentMixPositionMeasure = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentMixPositionApply = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentMixPositionStart = new MILEDEX.WinCEControls.ColoredButton();
			this.label54 = new System.Windows.Forms.Label();
			this.panelAdjustReagentAnalysisPosition = new System.Windows.Forms.Panel();
			this.btnAdjustReagentAnalysisPositionDecrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentAnalysisPositionIncrease = new MILEDEX.WinCEControls.ColoredButton();
			this.btnResetReagentAnalysisPosition = new MILEDEX.WinCEControls.ColoredButton();
			this.lblAdjustReagentAnalysisPosition = new System.Windows.Forms.Label();
			this.lblReagentOffsetDegrees = new System.Windows.Forms.Label();
			this.btnAdjustReagentAnalysisPositionMeasure = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentAnalysisPositionApply = new MILEDEX.WinCEControls.ColoredButton();
			this.btnAdjustReagentAnalysisPositionStart = new MILEDEX.WinCEControls.ColoredButton();
			this.lblCurrentReagentOffsetDegrees = new System.Windows.Forms.Label();
			this.label46 = new System.Windows.Forms.Label();
			this.panelSetTime = new System.Windows.Forms.Panel();
			this.label32 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._btnSetTime = new MILEDEX.WinCEControls.ColoredButton();
			this.panelSetSerial = new System.Windows.Forms.Panel();
			this.lblCurrentSerialNo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtSerialNo = new MILEDEX.WinCEControls.SIPTextBox();
			this._btnSerialNo = new MILEDEX.WinCEControls.ColoredButton();
			this.label9 = new System.Windows.Forms.Label();
			this.panelAdjustTouch = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this._btnAdjustTouchScreen = new MILEDEX.WinCEControls.ColoredButton();
			this.btnControlPanel = new MILEDEX.WinCEControls.ColoredButton();
			this.lblRegion = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.panel21 = new System.Windows.Forms.Panel();
			this.labelIP = new System.Windows.Forms.Label();
			this.btnSetRemoteHost = new MILEDEX.WinCEControls.ColoredButton();
			this.txtRemoteLogger = new MILEDEX.WinCEControls.SIPTextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.lblRemoteLogStatus = new System.Windows.Forms.Label();
			this.cboxGearing = new System.Windows.Forms.CheckBox();
			this.pnlSetXZGear = new System.Windows.Forms.Panel();
			this.btnSetDefaults = new MILEDEX.WinCEControls.ColoredButton();
			this.label4 = new System.Windows.Forms.Label();
			this.panel6.SuspendLayout();
			this.panelAdjustReagentMixPosition.SuspendLayout();
			this.panelAdjustReagentAnalysisPosition.SuspendLayout();
			this.panelSetTime.SuspendLayout();
			this.panelSetSerial.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelAdjustTouch.SuspendLayout();
			this.panel21.SuspendLayout();
			this.pnlSetXZGear.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.Moccasin;
			this.panel6.Controls.Add(this.btnServiceCode);
			this.panel6.Controls.Add(this.lblServiceLevel);
			this.panel6.Controls.Add(this.label47);
			this.panel6.Controls.Add(this.txtServiceCode);
			this.panel6.Location = new System.Drawing.Point(8, 8);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(216, 96);
			// 
			// btnServiceCode
			// 
			this.btnServiceCode.BackColor = System.Drawing.Color.CadetBlue;
			this.btnServiceCode.BackColorControl = null;
			this.btnServiceCode.Blink = 0;
			this.btnServiceCode.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnServiceCode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnServiceCode.LastControl = null;
			this.btnServiceCode.Location = new System.Drawing.Point(144, 31);
			this.btnServiceCode.MultipleLines = false;
			this.btnServiceCode.Name = "btnServiceCode";
			this.btnServiceCode.NextControl = null;
			this.btnServiceCode.NormalImage = null;
			this.btnServiceCode.PressedImage = null;
			this.btnServiceCode.RepeatKey = false;
			this.btnServiceCode.Size = new System.Drawing.Size(64, 24);
			this.btnServiceCode.TabIndex = 3;
			this.btnServiceCode.Text = "OK";
			this.btnServiceCode.Transparent = false;
			this.btnServiceCode.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnServiceCode.Click += new System.EventHandler(this.btnServiceCode_Click);
			// 
			// lblServiceLevel
			// 
			this.lblServiceLevel.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.lblServiceLevel.Location = new System.Drawing.Point(8, 32);
			this.lblServiceLevel.Name = "lblServiceLevel";
			this.lblServiceLevel.Size = new System.Drawing.Size(200, 32);
			this.lblServiceLevel.Text = "Unlocked A, B";
			this.lblServiceLevel.Visible = false;
			// 
			// label47
			// 
			this.label47.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.label47.Location = new System.Drawing.Point(8, 8);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(152, 20);
			this.label47.Text = "Service Code";
			// 
			// txtServiceCode
			// 
			this.txtServiceCode.AcceptsTab = true;
			this.txtServiceCode.DiacriticCharacters = false;
			this.txtServiceCode.FolderProof = false;
			this.txtServiceCode.GreekCharacters = false;
			this.txtServiceCode.LastControl = null;
			this.txtServiceCode.Location = new System.Drawing.Point(3, 64);
			this.txtServiceCode.MaxLength = 28;
			this.txtServiceCode.Name = "txtServiceCode";
			this.txtServiceCode.NextControl = this.btnServiceCode;
			this.txtServiceCode.Numeric = false;
			this.txtServiceCode.RussianCharacters = false;
			this.txtServiceCode.Size = new System.Drawing.Size(210, 23);
			this.txtServiceCode.TabIndex = 2;
			this.txtServiceCode.theInputPanel = null;
			this.txtServiceCode.UpperCase = false;
			this.txtServiceCode.GotFocus += new System.EventHandler(this.txtServiceCode_GotFocus);
			// 
			// panelAdjustReagentMixPosition
			// 
			this.panelAdjustReagentMixPosition.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustReagentMixPosition.Controls.Add(this.btnAdjustReagentMixPositionDecrease);
			this.panelAdjustReagentMixPosition.Controls.Add(this.btnAdjustReagentMixPositionIncrease);
			this.panelAdjustReagentMixPosition.Controls.Add(this.btnAdjustReagentMixPositionTest);
			this.panelAdjustReagentMixPosition.Controls.Add(this.btnResetReagentMixPosition);
			this.panelAdjustReagentMixPosition.Controls.Add(this.lblAdjustReagentMixPosition);
			this.panelAdjustReagentMixPosition.Controls.Add(this.lblReagentMixOffsetDegrees);
			this.panelAdjustReagentMixPosition.Controls.Add(this.lblCurrentReagentMixOffsetDegrees);
			this.panelAdjustReagentMixPosition.Controls.Add(this.btnAdjustReagentMixPositionMeasure);
			this.panelAdjustReagentMixPosition.Controls.Add(this.btnAdjustReagentMixPositionApply);
			this.panelAdjustReagentMixPosition.Controls.Add(this.btnAdjustReagentMixPositionStart);
			this.panelAdjustReagentMixPosition.Controls.Add(this.label54);
			this.panelAdjustReagentMixPosition.Location = new System.Drawing.Point(400, 315);
			this.panelAdjustReagentMixPosition.Name = "panelAdjustReagentMixPosition";
			this.panelAdjustReagentMixPosition.Size = new System.Drawing.Size(384, 144);
			// 
			// btnAdjustReagentMixPositionDecrease
			// 
			this.btnAdjustReagentMixPositionDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentMixPositionDecrease.BackColorControl = null;
			this.btnAdjustReagentMixPositionDecrease.Blink = 0;
			this.btnAdjustReagentMixPositionDecrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentMixPositionDecrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentMixPositionDecrease.LastControl = null;
			this.btnAdjustReagentMixPositionDecrease.Location = new System.Drawing.Point(320, 8);
			this.btnAdjustReagentMixPositionDecrease.MultipleLines = false;
			this.btnAdjustReagentMixPositionDecrease.Name = "btnAdjustReagentMixPositionDecrease";
			this.btnAdjustReagentMixPositionDecrease.NextControl = null;
			this.btnAdjustReagentMixPositionDecrease.NormalImage = null;
			this.btnAdjustReagentMixPositionDecrease.PressedImage = null;
			this.btnAdjustReagentMixPositionDecrease.RepeatKey = false;
			this.btnAdjustReagentMixPositionDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustReagentMixPositionDecrease.TabIndex = 0;
			this.btnAdjustReagentMixPositionDecrease.Text = "-";
			this.btnAdjustReagentMixPositionDecrease.Transparent = false;
			this.btnAdjustReagentMixPositionDecrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentMixPositionDecrease.Click += new System.EventHandler(this.btnAdjustReagentMixPositionDecrease_Click);
			// 
			// btnAdjustReagentMixPositionIncrease
			// 
			this.btnAdjustReagentMixPositionIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentMixPositionIncrease.BackColorControl = null;
			this.btnAdjustReagentMixPositionIncrease.Blink = 0;
			this.btnAdjustReagentMixPositionIncrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentMixPositionIncrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentMixPositionIncrease.LastControl = null;
			this.btnAdjustReagentMixPositionIncrease.Location = new System.Drawing.Point(320, 40);
			this.btnAdjustReagentMixPositionIncrease.MultipleLines = false;
			this.btnAdjustReagentMixPositionIncrease.Name = "btnAdjustReagentMixPositionIncrease";
			this.btnAdjustReagentMixPositionIncrease.NextControl = null;
			this.btnAdjustReagentMixPositionIncrease.NormalImage = null;
			this.btnAdjustReagentMixPositionIncrease.PressedImage = null;
			this.btnAdjustReagentMixPositionIncrease.RepeatKey = false;
			this.btnAdjustReagentMixPositionIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustReagentMixPositionIncrease.TabIndex = 1;
			this.btnAdjustReagentMixPositionIncrease.Text = "+";
			this.btnAdjustReagentMixPositionIncrease.Transparent = false;
			this.btnAdjustReagentMixPositionIncrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentMixPositionIncrease.Click += new System.EventHandler(this.btnAdjustReagentMixPositionIncrease_Click);
			// 
			// btnAdjustReagentMixPositionTest
			// 
			this.btnAdjustReagentMixPositionTest.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentMixPositionTest.BackColorControl = null;
			this.btnAdjustReagentMixPositionTest.Blink = 0;
			this.btnAdjustReagentMixPositionTest.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentMixPositionTest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentMixPositionTest.LastControl = null;
			this.btnAdjustReagentMixPositionTest.Location = new System.Drawing.Point(320, 104);
			this.btnAdjustReagentMixPositionTest.MultipleLines = false;
			this.btnAdjustReagentMixPositionTest.Name = "btnAdjustReagentMixPositionTest";
			this.btnAdjustReagentMixPositionTest.NextControl = null;
			this.btnAdjustReagentMixPositionTest.NormalImage = null;
			this.btnAdjustReagentMixPositionTest.PressedImage = null;
			this.btnAdjustReagentMixPositionTest.RepeatKey = false;
			this.btnAdjustReagentMixPositionTest.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustReagentMixPositionTest.TabIndex = 2;
			this.btnAdjustReagentMixPositionTest.Text = "Test";
			this.btnAdjustReagentMixPositionTest.Transparent = false;
			this.btnAdjustReagentMixPositionTest.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentMixPositionTest.Click += new System.EventHandler(this.btnAdjustReagentMixPositionTest_Click);
			// 
			// btnResetReagentMixPosition
			// 
			this.btnResetReagentMixPosition.BackColor = System.Drawing.Color.CadetBlue;
			this.btnResetReagentMixPosition.BackColorControl = null;
			this.btnResetReagentMixPosition.Blink = 0;
			this.btnResetReagentMixPosition.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnResetReagentMixPosition.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnResetReagentMixPosition.LastControl = null;
			this.btnResetReagentMixPosition.Location = new System.Drawing.Point(320, 72);
			this.btnResetReagentMixPosition.MultipleLines = false;
			this.btnResetReagentMixPosition.Name = "btnResetReagentMixPosition";
			this.btnResetReagentMixPosition.NextControl = null;
			this.btnResetReagentMixPosition.NormalImage = null;
			this.btnResetReagentMixPosition.PressedImage = null;
			this.btnResetReagentMixPosition.RepeatKey = false;
			this.btnResetReagentMixPosition.Size = new System.Drawing.Size(56, 24);
			this.btnResetReagentMixPosition.TabIndex = 3;
			this.btnResetReagentMixPosition.Text = "0.0°";
			this.btnResetReagentMixPosition.Transparent = false;
			this.btnResetReagentMixPosition.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnResetReagentMixPosition.Click += new System.EventHandler(this.btnResetReagentMixPosition_Click);
			// 
			// lblAdjustReagentMixPosition
			// 
			this.lblAdjustReagentMixPosition.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblAdjustReagentMixPosition.Location = new System.Drawing.Point(112, 32);
			this.lblAdjustReagentMixPosition.Name = "lblAdjustReagentMixPosition";
			this.lblAdjustReagentMixPosition.Size = new System.Drawing.Size(112, 48);
			this.lblAdjustReagentMixPosition.Text = "Adjust reagent holder MIX position";
			this.lblAdjustReagentMixPosition.Visible = false;
			// 
			// lblReagentMixOffsetDegrees
			// 
			this.lblReagentMixOffsetDegrees.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblReagentMixOffsetDegrees.Location = new System.Drawing.Point(8, 56);
			this.lblReagentMixOffsetDegrees.Name = "lblReagentMixOffsetDegrees";
			this.lblReagentMixOffsetDegrees.Size = new System.Drawing.Size(104, 20);
			this.lblReagentMixOffsetDegrees.Text = "New: X.XX°";
			this.lblReagentMixOffsetDegrees.Visible = false;
			// 
			// lblCurrentReagentMixOffsetDegrees
			// 
			this.lblCurrentReagentMixOffsetDegrees.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblCurrentReagentMixOffsetDegrees.Location = new System.Drawing.Point(8, 38);
			this.lblCurrentReagentMixOffsetDegrees.Name = "lblCurrentReagentMixOffsetDegrees";
			this.lblCurrentReagentMixOffsetDegrees.Size = new System.Drawing.Size(104, 20);
			this.lblCurrentReagentMixOffsetDegrees.Text = "Current: X.XX°";
			// 
			// btnAdjustReagentMixPositionMeasure
			// 
			this.btnAdjustReagentMixPositionMeasure.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentMixPositionMeasure.BackColorControl = null;
			this.btnAdjustReagentMixPositionMeasure.Blink = 0;
			this.btnAdjustReagentMixPositionMeasure.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentMixPositionMeasure.Enabled = false;
			this.btnAdjustReagentMixPositionMeasure.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentMixPositionMeasure.LastControl = null;
			this.btnAdjustReagentMixPositionMeasure.Location = new System.Drawing.Point(88, 88);
			this.btnAdjustReagentMixPositionMeasure.MultipleLines = false;
			this.btnAdjustReagentMixPositionMeasure.Name = "btnAdjustReagentMixPositionMeasure";
			this.btnAdjustReagentMixPositionMeasure.NextControl = null;
			this.btnAdjustReagentMixPositionMeasure.NormalImage = null;
			this.btnAdjustReagentMixPositionMeasure.PressedImage = null;
			this.btnAdjustReagentMixPositionMeasure.RepeatKey = false;
			this.btnAdjustReagentMixPositionMeasure.Size = new System.Drawing.Size(80, 24);
			this.btnAdjustReagentMixPositionMeasure.TabIndex = 7;
			this.btnAdjustReagentMixPositionMeasure.Text = "Stop";
			this.btnAdjustReagentMixPositionMeasure.Transparent = false;
			this.btnAdjustReagentMixPositionMeasure.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentMixPositionMeasure.Click += new System.EventHandler(this.btnAdjustReagentMixPositionMeasure_Click);
			// 
			// btnAdjustReagentMixPositionApply
			// 
			this.btnAdjustReagentMixPositionApply.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentMixPositionApply.BackColorControl = null;
			this.btnAdjustReagentMixPositionApply.Blink = 0;
			this.btnAdjustReagentMixPositionApply.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentMixPositionApply.Enabled = false;
			this.btnAdjustReagentMixPositionApply.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentMixPositionApply.LastControl = null;
			this.btnAdjustReagentMixPositionApply.Location = new System.Drawing.Point(176, 88);
			this.btnAdjustReagentMixPositionApply.MultipleLines = false;
			this.btnAdjustReagentMixPositionApply.Name = "btnAdjustReagentMixPositionApply";
			this.btnAdjustReagentMixPositionApply.NextControl = null;
			this.btnAdjustReagentMixPositionApply.NormalImage = null;
			this.btnAdjustReagentMixPositionApply.PressedImage = null;
			this.btnAdjustReagentMixPositionApply.RepeatKey = false;
			this.btnAdjustReagentMixPositionApply.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustReagentMixPositionApply.TabIndex = 8;
			this.btnAdjustReagentMixPositionApply.Text = "Apply";
			this.btnAdjustReagentMixPositionApply.Transparent = false;
			this.btnAdjustReagentMixPositionApply.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentMixPositionApply.Click += new System.EventHandler(this.btnAdjustReagentMixPositionApply_Click);
			// 
			// btnAdjustReagentMixPositionStart
			// 
			this.btnAdjustReagentMixPositionStart.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentMixPositionStart.BackColorControl = null;
			this.btnAdjustReagentMixPositionStart.Blink = 0;
			this.btnAdjustReagentMixPositionStart.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentMixPositionStart.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentMixPositionStart.LastControl = null;
			this.btnAdjustReagentMixPositionStart.Location = new System.Drawing.Point(8, 88);
			this.btnAdjustReagentMixPositionStart.MultipleLines = false;
			this.btnAdjustReagentMixPositionStart.Name = "btnAdjustReagentMixPositionStart";
			this.btnAdjustReagentMixPositionStart.NextControl = null;
			this.btnAdjustReagentMixPositionStart.NormalImage = null;
			this.btnAdjustReagentMixPositionStart.PressedImage = null;
			this.btnAdjustReagentMixPositionStart.RepeatKey = false;
			this.btnAdjustReagentMixPositionStart.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustReagentMixPositionStart.TabIndex = 9;
			this.btnAdjustReagentMixPositionStart.Text = "Start";
			this.btnAdjustReagentMixPositionStart.Transparent = false;
			this.btnAdjustReagentMixPositionStart.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentMixPositionStart.Click += new System.EventHandler(this.btnAdjustReagentMixPositionStart_Click);
			// 
			// label54
			// 
			this.label54.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label54.Location = new System.Drawing.Point(8, 8);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(296, 20);
			this.label54.Text = "5. Adjust Reagent Mix Position";
			// 
			// panelAdjustReagentAnalysisPosition
			// 
			this.panelAdjustReagentAnalysisPosition.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.btnAdjustReagentAnalysisPositionDecrease);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.btnAdjustReagentAnalysisPositionIncrease);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.btnResetReagentAnalysisPosition);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.lblAdjustReagentAnalysisPosition);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.lblReagentOffsetDegrees);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.btnAdjustReagentAnalysisPositionMeasure);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.btnAdjustReagentAnalysisPositionApply);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.btnAdjustReagentAnalysisPositionStart);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.lblCurrentReagentOffsetDegrees);
			this.panelAdjustReagentAnalysisPosition.Controls.Add(this.label46);
			this.panelAdjustReagentAnalysisPosition.Location = new System.Drawing.Point(8, 315);
			this.panelAdjustReagentAnalysisPosition.Name = "panelAdjustReagentAnalysisPosition";
			this.panelAdjustReagentAnalysisPosition.Size = new System.Drawing.Size(384, 144);
			// 
			// btnAdjustReagentAnalysisPositionDecrease
			// 
			this.btnAdjustReagentAnalysisPositionDecrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentAnalysisPositionDecrease.BackColorControl = null;
			this.btnAdjustReagentAnalysisPositionDecrease.Blink = 0;
			this.btnAdjustReagentAnalysisPositionDecrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentAnalysisPositionDecrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentAnalysisPositionDecrease.LastControl = null;
			this.btnAdjustReagentAnalysisPositionDecrease.Location = new System.Drawing.Point(320, 8);
			this.btnAdjustReagentAnalysisPositionDecrease.MultipleLines = false;
			this.btnAdjustReagentAnalysisPositionDecrease.Name = "btnAdjustReagentAnalysisPositionDecrease";
			this.btnAdjustReagentAnalysisPositionDecrease.NextControl = null;
			this.btnAdjustReagentAnalysisPositionDecrease.NormalImage = null;
			this.btnAdjustReagentAnalysisPositionDecrease.PressedImage = null;
			this.btnAdjustReagentAnalysisPositionDecrease.RepeatKey = false;
			this.btnAdjustReagentAnalysisPositionDecrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustReagentAnalysisPositionDecrease.TabIndex = 0;
			this.btnAdjustReagentAnalysisPositionDecrease.Text = "-";
			this.btnAdjustReagentAnalysisPositionDecrease.Transparent = false;
			this.btnAdjustReagentAnalysisPositionDecrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentAnalysisPositionDecrease.Click += new System.EventHandler(this.btnAdjustReagentAnalysisPositionDecrease_Click);
			// 
			// btnAdjustReagentAnalysisPositionIncrease
			// 
			this.btnAdjustReagentAnalysisPositionIncrease.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentAnalysisPositionIncrease.BackColorControl = null;
			this.btnAdjustReagentAnalysisPositionIncrease.Blink = 0;
			this.btnAdjustReagentAnalysisPositionIncrease.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentAnalysisPositionIncrease.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentAnalysisPositionIncrease.LastControl = null;
			this.btnAdjustReagentAnalysisPositionIncrease.Location = new System.Drawing.Point(320, 40);
			this.btnAdjustReagentAnalysisPositionIncrease.MultipleLines = false;
			this.btnAdjustReagentAnalysisPositionIncrease.Name = "btnAdjustReagentAnalysisPositionIncrease";
			this.btnAdjustReagentAnalysisPositionIncrease.NextControl = null;
			this.btnAdjustReagentAnalysisPositionIncrease.NormalImage = null;
			this.btnAdjustReagentAnalysisPositionIncrease.PressedImage = null;
			this.btnAdjustReagentAnalysisPositionIncrease.RepeatKey = false;
			this.btnAdjustReagentAnalysisPositionIncrease.Size = new System.Drawing.Size(56, 24);
			this.btnAdjustReagentAnalysisPositionIncrease.TabIndex = 1;
			this.btnAdjustReagentAnalysisPositionIncrease.Text = "+";
			this.btnAdjustReagentAnalysisPositionIncrease.Transparent = false;
			this.btnAdjustReagentAnalysisPositionIncrease.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentAnalysisPositionIncrease.Click += new System.EventHandler(this.btnAdjustReagentAnalysisPositionIncrease_Click);
			// 
			// btnResetReagentAnalysisPosition
			// 
			this.btnResetReagentAnalysisPosition.BackColor = System.Drawing.Color.CadetBlue;
			this.btnResetReagentAnalysisPosition.BackColorControl = null;
			this.btnResetReagentAnalysisPosition.Blink = 0;
			this.btnResetReagentAnalysisPosition.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnResetReagentAnalysisPosition.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnResetReagentAnalysisPosition.LastControl = null;
			this.btnResetReagentAnalysisPosition.Location = new System.Drawing.Point(320, 72);
			this.btnResetReagentAnalysisPosition.MultipleLines = false;
			this.btnResetReagentAnalysisPosition.Name = "btnResetReagentAnalysisPosition";
			this.btnResetReagentAnalysisPosition.NextControl = null;
			this.btnResetReagentAnalysisPosition.NormalImage = null;
			this.btnResetReagentAnalysisPosition.PressedImage = null;
			this.btnResetReagentAnalysisPosition.RepeatKey = false;
			this.btnResetReagentAnalysisPosition.Size = new System.Drawing.Size(56, 24);
			this.btnResetReagentAnalysisPosition.TabIndex = 2;
			this.btnResetReagentAnalysisPosition.Text = "0.0°";
			this.btnResetReagentAnalysisPosition.Transparent = false;
			this.btnResetReagentAnalysisPosition.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnResetReagentAnalysisPosition.Click += new System.EventHandler(this.btnResetReagentAnalysisPosition_Click);
			// 
			// lblAdjustReagentAnalysisPosition
			// 
			this.lblAdjustReagentAnalysisPosition.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblAdjustReagentAnalysisPosition.Location = new System.Drawing.Point(112, 32);
			this.lblAdjustReagentAnalysisPosition.Name = "lblAdjustReagentAnalysisPosition";
			this.lblAdjustReagentAnalysisPosition.Size = new System.Drawing.Size(168, 48);
			this.lblAdjustReagentAnalysisPosition.Text = "Adjust reagent holder ANALYSIS position";
			this.lblAdjustReagentAnalysisPosition.Visible = false;
			// 
			// lblReagentOffsetDegrees
			// 
			this.lblReagentOffsetDegrees.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblReagentOffsetDegrees.Location = new System.Drawing.Point(8, 56);
			this.lblReagentOffsetDegrees.Name = "lblReagentOffsetDegrees";
			this.lblReagentOffsetDegrees.Size = new System.Drawing.Size(96, 20);
			this.lblReagentOffsetDegrees.Text = "New: X.XX°";
			this.lblReagentOffsetDegrees.Visible = false;
			// 
			// btnAdjustReagentAnalysisPositionMeasure
			// 
			this.btnAdjustReagentAnalysisPositionMeasure.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentAnalysisPositionMeasure.BackColorControl = null;
			this.btnAdjustReagentAnalysisPositionMeasure.Blink = 0;
			this.btnAdjustReagentAnalysisPositionMeasure.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentAnalysisPositionMeasure.Enabled = false;
			this.btnAdjustReagentAnalysisPositionMeasure.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentAnalysisPositionMeasure.LastControl = null;
			this.btnAdjustReagentAnalysisPositionMeasure.Location = new System.Drawing.Point(88, 88);
			this.btnAdjustReagentAnalysisPositionMeasure.MultipleLines = false;
			this.btnAdjustReagentAnalysisPositionMeasure.Name = "btnAdjustReagentAnalysisPositionMeasure";
			this.btnAdjustReagentAnalysisPositionMeasure.NextControl = null;
			this.btnAdjustReagentAnalysisPositionMeasure.NormalImage = null;
			this.btnAdjustReagentAnalysisPositionMeasure.PressedImage = null;
			this.btnAdjustReagentAnalysisPositionMeasure.RepeatKey = false;
			this.btnAdjustReagentAnalysisPositionMeasure.Size = new System.Drawing.Size(80, 24);
			this.btnAdjustReagentAnalysisPositionMeasure.TabIndex = 5;
			this.btnAdjustReagentAnalysisPositionMeasure.Text = "Stop";
			this.btnAdjustReagentAnalysisPositionMeasure.Transparent = false;
			this.btnAdjustReagentAnalysisPositionMeasure.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentAnalysisPositionMeasure.Click += new System.EventHandler(this.btnAdjustReagentAnalysisPositionMeasure_Click);
			// 
			// btnAdjustReagentAnalysisPositionApply
			// 
			this.btnAdjustReagentAnalysisPositionApply.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentAnalysisPositionApply.BackColorControl = null;
			this.btnAdjustReagentAnalysisPositionApply.Blink = 0;
			this.btnAdjustReagentAnalysisPositionApply.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentAnalysisPositionApply.Enabled = false;
			this.btnAdjustReagentAnalysisPositionApply.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentAnalysisPositionApply.LastControl = null;
			this.btnAdjustReagentAnalysisPositionApply.Location = new System.Drawing.Point(176, 88);
			this.btnAdjustReagentAnalysisPositionApply.MultipleLines = false;
			this.btnAdjustReagentAnalysisPositionApply.Name = "btnAdjustReagentAnalysisPositionApply";
			this.btnAdjustReagentAnalysisPositionApply.NextControl = null;
			this.btnAdjustReagentAnalysisPositionApply.NormalImage = null;
			this.btnAdjustReagentAnalysisPositionApply.PressedImage = null;
			this.btnAdjustReagentAnalysisPositionApply.RepeatKey = false;
			this.btnAdjustReagentAnalysisPositionApply.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustReagentAnalysisPositionApply.TabIndex = 6;
			this.btnAdjustReagentAnalysisPositionApply.Text = "Apply";
			this.btnAdjustReagentAnalysisPositionApply.Transparent = false;
			this.btnAdjustReagentAnalysisPositionApply.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentAnalysisPositionApply.Click += new System.EventHandler(this.btnAdjustReagentAnalysisPositionApply_Click);
			// 
			// btnAdjustReagentAnalysisPositionStart
			// 
			this.btnAdjustReagentAnalysisPositionStart.BackColor = System.Drawing.Color.CadetBlue;
			this.btnAdjustReagentAnalysisPositionStart.BackColorControl = null;
			this.btnAdjustReagentAnalysisPositionStart.Blink = 0;
			this.btnAdjustReagentAnalysisPositionStart.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnAdjustReagentAnalysisPositionStart.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.btnAdjustReagentAnalysisPositionStart.LastControl = null;
			this.btnAdjustReagentAnalysisPositionStart.Location = new System.Drawing.Point(8, 88);
			this.btnAdjustReagentAnalysisPositionStart.MultipleLines = false;
			this.btnAdjustReagentAnalysisPositionStart.Name = "btnAdjustReagentAnalysisPositionStart";
			this.btnAdjustReagentAnalysisPositionStart.NextControl = null;
			this.btnAdjustReagentAnalysisPositionStart.NormalImage = null;
			this.btnAdjustReagentAnalysisPositionStart.PressedImage = null;
			this.btnAdjustReagentAnalysisPositionStart.RepeatKey = false;
			this.btnAdjustReagentAnalysisPositionStart.Size = new System.Drawing.Size(72, 24);
			this.btnAdjustReagentAnalysisPositionStart.TabIndex = 7;
			this.btnAdjustReagentAnalysisPositionStart.Text = "Start";
			this.btnAdjustReagentAnalysisPositionStart.Transparent = false;
			this.btnAdjustReagentAnalysisPositionStart.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnAdjustReagentAnalysisPositionStart.Click += new System.EventHandler(this.btnAdjustReagentAnalysisPositionStart_Click);
			// 
			// lblCurrentReagentOffsetDegrees
			// 
			this.lblCurrentReagentOffsetDegrees.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblCurrentReagentOffsetDegrees.Location = new System.Drawing.Point(8, 32);
			this.lblCurrentReagentOffsetDegrees.Name = "lblCurrentReagentOffsetDegrees";
			this.lblCurrentReagentOffsetDegrees.Size = new System.Drawing.Size(96, 20);
			this.lblCurrentReagentOffsetDegrees.Text = "Current: X.XX°";
			// 
			// label46
			// 
			this.label46.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label46.Location = new System.Drawing.Point(8, 8);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(296, 20);
			this.label46.Text = "4. Adjust Reagent Analysis Position";
			// 
			// panelSetTime
			// 
			this.panelSetTime.BackColor = System.Drawing.Color.Moccasin;
			this.panelSetTime.Controls.Add(this.label32);
			this.panelSetTime.Controls.Add(this.label3);
			this.panelSetTime.Controls.Add(this._btnSetTime);
			this.panelSetTime.Location = new System.Drawing.Point(560, 8);
			this.panelSetTime.Name = "panelSetTime";
			this.panelSetTime.Size = new System.Drawing.Size(224, 160);
			// 
			// label32
			// 
			this.label32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
			this.label32.Location = new System.Drawing.Point(8, 56);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(208, 64);
			this.label32.Text = "Note: The system must be restarted after changing regional and time settings. Oth" +
				"erwise, the time will not be set correctly";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(208, 48);
			this.label3.Text = "3. Get the date and time from Northwind intranet";
			// 
			// _btnSetTime
			// 
			this._btnSetTime.BackColor = System.Drawing.Color.CadetBlue;
			this._btnSetTime.BackColorControl = null;
			this._btnSetTime.Blink = 0;
			this._btnSetTime.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this._btnSetTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this._btnSetTime.LastControl = null;
			this._btnSetTime.Location = new System.Drawing.Point(56, 120);
			this._btnSetTime.MultipleLines = false;
			this._btnSetTime.Name = "_btnSetTime";
			this._btnSetTime.NextControl = null;
			this._btnSetTime.NormalImage = null;
			this._btnSetTime.PressedImage = null;
			this._btnSetTime.RepeatKey = false;
			this._btnSetTime.Size = new System.Drawing.Size(96, 32);
			this._btnSetTime.TabIndex = 2;
			this._btnSetTime.Text = "Set Time";
			this._btnSetTime.Transparent = false;
			this._btnSetTime.Type = MILEDEX.WinCEControls.KeyType.None;
			this._btnSetTime.Click += new System.EventHandler(this._btnSetTime_Click);
			// 
			// panelSetSerial
			// 
			this.panelSetSerial.BackColor = System.Drawing.Color.Moccasin;
			this.panelSetSerial.Controls.Add(this.lblCurrentSerialNo);
			this.panelSetSerial.Controls.Add(this.label2);
			this.panelSetSerial.Controls.Add(this.panel1);
			this.panelSetSerial.Location = new System.Drawing.Point(232, 8);
			this.panelSetSerial.Name = "panelSetSerial";
			this.panelSetSerial.Size = new System.Drawing.Size(320, 224);
			// 
			// lblCurrentSerialNo
			// 
			this.lblCurrentSerialNo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
			this.lblCurrentSerialNo.Location = new System.Drawing.Point(8, 56);
			this.lblCurrentSerialNo.Name = "lblCurrentSerialNo";
			this.lblCurrentSerialNo.Size = new System.Drawing.Size(304, 40);
			this.lblCurrentSerialNo.Text = "Current Serial No:";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(304, 48);
			this.label2.Text = "2. Set the serial number for the machine";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
			this.panel1.Controls.Add(this.txtSerialNo);
			this.panel1.Controls.Add(this.label9);
			this.panel1.Controls.Add(this._btnSerialNo);
			this.panel1.Location = new System.Drawing.Point(8, 112);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(304, 104);
			// 
			// txtSerialNo
			// 
			this.txtSerialNo.AcceptsTab = true;
			this.txtSerialNo.DiacriticCharacters = false;
			this.txtSerialNo.FolderProof = false;
			this.txtSerialNo.GreekCharacters = false;
			this.txtSerialNo.LastControl = null;
			this.txtSerialNo.Location = new System.Drawing.Point(8, 32);
			this.txtSerialNo.MaxLength = 50;
			this.txtSerialNo.Name = "txtSerialNo";
			this.txtSerialNo.NextControl = this._btnSerialNo;
			this.txtSerialNo.Numeric = false;
			this.txtSerialNo.RussianCharacters = false;
			this.txtSerialNo.Size = new System.Drawing.Size(264, 23);
			this.txtSerialNo.TabIndex = 0;
			this.txtSerialNo.Text = "textBox1";
			this.txtSerialNo.theInputPanel = null;
			this.txtSerialNo.UpperCase = false;
			this.txtSerialNo.GotFocus += new System.EventHandler(this.txtSerialNo_GotFocus);
			// 
			// _btnSerialNo
			// 
			this._btnSerialNo.BackColor = System.Drawing.Color.CadetBlue;
			this._btnSerialNo.BackColorControl = null;
			this._btnSerialNo.Blink = 0;
			this._btnSerialNo.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this._btnSerialNo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this._btnSerialNo.LastControl = null;
			this._btnSerialNo.Location = new System.Drawing.Point(120, 64);
			this._btnSerialNo.MultipleLines = false;
			this._btnSerialNo.Name = "_btnSerialNo";
			this._btnSerialNo.NextControl = null;
			this._btnSerialNo.NormalImage = null;
			this._btnSerialNo.PressedImage = null;
			this._btnSerialNo.RepeatKey = false;
			this._btnSerialNo.Size = new System.Drawing.Size(152, 32);
			this._btnSerialNo.TabIndex = 2;
			this._btnSerialNo.Text = "Set Serial No";
			this._btnSerialNo.Transparent = false;
			this._btnSerialNo.Type = MILEDEX.WinCEControls.KeyType.None;
			this._btnSerialNo.Click += new System.EventHandler(this._btnSerialNo_Click);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(144, 8);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(128, 20);
			this.label9.Text = "Serial Number";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panelAdjustTouch
			// 
			this.panelAdjustTouch.BackColor = System.Drawing.Color.Moccasin;
			this.panelAdjustTouch.Controls.Add(this.label1);
			this.panelAdjustTouch.Controls.Add(this._btnAdjustTouchScreen);
			this.panelAdjustTouch.Location = new System.Drawing.Point(8, 112);
			this.panelAdjustTouch.Name = "panelAdjustTouch";
			this.panelAdjustTouch.Size = new System.Drawing.Size(216, 120);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 48);
			this.label1.Text = "1. Adjust the touch screen";
			// 
			// _btnAdjustTouchScreen
			// 
			this._btnAdjustTouchScreen.BackColor = System.Drawing.Color.CadetBlue;
			this._btnAdjustTouchScreen.BackColorControl = null;
			this._btnAdjustTouchScreen.Blink = 0;
			this._btnAdjustTouchScreen.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this._btnAdjustTouchScreen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this._btnAdjustTouchScreen.LastControl = null;
			this._btnAdjustTouchScreen.Location = new System.Drawing.Point(80, 72);
			this._btnAdjustTouchScreen.MultipleLines = false;
			this._btnAdjustTouchScreen.Name = "_btnAdjustTouchScreen";
			this._btnAdjustTouchScreen.NextControl = null;
			this._btnAdjustTouchScreen.NormalImage = null;
			this._btnAdjustTouchScreen.PressedImage = null;
			this._btnAdjustTouchScreen.RepeatKey = false;
			this._btnAdjustTouchScreen.Size = new System.Drawing.Size(128, 40);
			this._btnAdjustTouchScreen.TabIndex = 1;
			this._btnAdjustTouchScreen.Text = "Adjust touch";
			this._btnAdjustTouchScreen.Transparent = false;
			this._btnAdjustTouchScreen.Type = MILEDEX.WinCEControls.KeyType.None;
			this._btnAdjustTouchScreen.Click += new System.EventHandler(this._btnAdjustTouchScreen_Click);
			// 
			// btnControlPanel
			// 
			this.btnControlPanel.BackColor = System.Drawing.Color.CadetBlue;
			this.btnControlPanel.BackColorControl = null;
			this.btnControlPanel.Blink = 0;
			this.btnControlPanel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnControlPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnControlPanel.LastControl = null;
			this.btnControlPanel.Location = new System.Drawing.Point(576, 176);
			this.btnControlPanel.MultipleLines = false;
			this.btnControlPanel.Name = "btnControlPanel";
			this.btnControlPanel.NextControl = null;
			this.btnControlPanel.NormalImage = null;
			this.btnControlPanel.PressedImage = null;
			this.btnControlPanel.RepeatKey = false;
			this.btnControlPanel.Size = new System.Drawing.Size(192, 32);
			this.btnControlPanel.TabIndex = 7;
			this.btnControlPanel.Text = "Control Panel";
			this.btnControlPanel.Transparent = false;
			this.btnControlPanel.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnControlPanel.Click += new System.EventHandler(this.btnControlPanel_Click);
			// 
			// lblRegion
			// 
			this.lblRegion.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.lblRegion.Location = new System.Drawing.Point(624, 216);
			this.lblRegion.Name = "lblRegion";
			this.lblRegion.Size = new System.Drawing.Size(160, 16);
			this.lblRegion.Text = "Unknown";
			// 
			// label29
			// 
			this.label29.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.label29.Location = new System.Drawing.Point(560, 216);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(40, 16);
			this.label29.Text = "Region:";
			// 
			// panel21
			// 
			this.panel21.BackColor = System.Drawing.Color.Moccasin;
			this.panel21.Controls.Add(this.labelIP);
			this.panel21.Controls.Add(this.btnSetRemoteHost);
			this.panel21.Controls.Add(this.txtRemoteLogger);
			this.panel21.Controls.Add(this.label19);
			this.panel21.Controls.Add(this.lblRemoteLogStatus);
			this.panel21.Location = new System.Drawing.Point(8, 466);
			this.panel21.Name = "panel21";
			this.panel21.Size = new System.Drawing.Size(776, 62);
			// 
			// labelIP
			// 
			this.labelIP.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.labelIP.Location = new System.Drawing.Point(8, 33);
			this.labelIP.Name = "labelIP";
			this.labelIP.Size = new System.Drawing.Size(244, 20);
			this.labelIP.Text = "ISCUS IP = 000.000.000.000";
			// 
			// btnSetRemoteHost
			// 
			this.btnSetRemoteHost.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.btnSetRemoteHost.BackColorControl = null;
			this.btnSetRemoteHost.Blink = 0;
			this.btnSetRemoteHost.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetRemoteHost.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnSetRemoteHost.LastControl = null;
			this.btnSetRemoteHost.Location = new System.Drawing.Point(672, 8);
			this.btnSetRemoteHost.MultipleLines = false;
			this.btnSetRemoteHost.Name = "btnSetRemoteHost";
			this.btnSetRemoteHost.NextControl = null;
			this.btnSetRemoteHost.NormalImage = null;
			this.btnSetRemoteHost.PressedImage = null;
			this.btnSetRemoteHost.RepeatKey = false;
			this.btnSetRemoteHost.Size = new System.Drawing.Size(96, 32);
			this.btnSetRemoteHost.TabIndex = 1;
			this.btnSetRemoteHost.Text = "Set Host";
			this.btnSetRemoteHost.Transparent = false;
			this.btnSetRemoteHost.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetRemoteHost.Click += new System.EventHandler(this.btnSetRemoteHost_Click);
			// 
			// txtRemoteLogger
			// 
			this.txtRemoteLogger.AcceptsTab = true;
			this.txtRemoteLogger.DiacriticCharacters = false;
			this.txtRemoteLogger.FolderProof = false;
			this.txtRemoteLogger.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.txtRemoteLogger.GreekCharacters = false;
			this.txtRemoteLogger.LastControl = null;
			this.txtRemoteLogger.Location = new System.Drawing.Point(320, 8);
			this.txtRemoteLogger.MaxLength = 50;
			this.txtRemoteLogger.Name = "txtRemoteLogger";
			this.txtRemoteLogger.NextControl = this.btnSetRemoteHost;
			this.txtRemoteLogger.Numeric = false;
			this.txtRemoteLogger.RussianCharacters = false;
			this.txtRemoteLogger.Size = new System.Drawing.Size(346, 25);
			this.txtRemoteLogger.TabIndex = 2;
			this.txtRemoteLogger.Text = "IscusWorkstatn";
			this.txtRemoteLogger.theInputPanel = null;
			this.txtRemoteLogger.UpperCase = false;
			this.txtRemoteLogger.GotFocus += new System.EventHandler(this.txtRemoteLogger_GotFocus);
			// 
			// label19
			// 
			this.label19.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.label19.Location = new System.Drawing.Point(8, 8);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(136, 16);
			this.label19.Text = "Remote Logger";
			// 
			// lblRemoteLogStatus
			// 
			this.lblRemoteLogStatus.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblRemoteLogStatus.Location = new System.Drawing.Point(126, 13);
			this.lblRemoteLogStatus.Name = "lblRemoteLogStatus";
			this.lblRemoteLogStatus.Size = new System.Drawing.Size(188, 16);
			this.lblRemoteLogStatus.Text = "NOT Active";
			this.lblRemoteLogStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cboxGearing
			// 
			this.cboxGearing.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.cboxGearing.Location = new System.Drawing.Point(168, 24);
			this.cboxGearing.Name = "cboxGearing";
			this.cboxGearing.Size = new System.Drawing.Size(208, 20);
			this.cboxGearing.TabIndex = 10;
			this.cboxGearing.Text = "Gearing (new XZ module)";
			this.cboxGearing.CheckStateChanged += new System.EventHandler(this.cboxGearing_CheckStateChanged);
			// 
			// pnlSetXZGear
			// 
			this.pnlSetXZGear.BackColor = System.Drawing.Color.Moccasin;
			this.pnlSetXZGear.Controls.Add(this.btnSetDefaults);
			this.pnlSetXZGear.Controls.Add(this.label4);
			this.pnlSetXZGear.Controls.Add(this.cboxGearing);
			this.pnlSetXZGear.Enabled = false;
			this.pnlSetXZGear.Location = new System.Drawing.Point(8, 242);
			this.pnlSetXZGear.Name = "pnlSetXZGear";
			this.pnlSetXZGear.Size = new System.Drawing.Size(776, 63);
			// 
			// btnSetDefaults
			// 
			this.btnSetDefaults.BackColor = System.Drawing.Color.CadetBlue;
			this.btnSetDefaults.BackColorControl = null;
			this.btnSetDefaults.Blink = 0;
			this.btnSetDefaults.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetDefaults.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnSetDefaults.LastControl = null;
			this.btnSetDefaults.Location = new System.Drawing.Point(416, 14);
			this.btnSetDefaults.MultipleLines = false;
			this.btnSetDefaults.Name = "btnSetDefaults";
			this.btnSetDefaults.NextControl = null;
			this.btnSetDefaults.NormalImage = null;
			this.btnSetDefaults.PressedImage = null;
			this.btnSetDefaults.RepeatKey = false;
			this.btnSetDefaults.Size = new System.Drawing.Size(128, 40);
			this.btnSetDefaults.TabIndex = 13;
			this.btnSetDefaults.Text = "Set Defaults";
			this.btnSetDefaults.Transparent = false;
			this.btnSetDefaults.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetDefaults.Click += new System.EventHandler(this.btnSetDefaults_Click);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(8, 14);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 20);
			this.label4.Text = "Set XZ Gear";
			// 
			// FormStep1
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(792, 535);
			this.ControlBox = false;
			this.Controls.Add(this.pnlSetXZGear);
			this.Controls.Add(this.panel21);
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.panelAdjustReagentMixPosition);
			this.Controls.Add(this.panelAdjustReagentAnalysisPosition);
			this.Controls.Add(this.panelSetTime);
			this.Controls.Add(this.panelSetSerial);
			this.Controls.Add(this.panelAdjustTouch);
			this.Controls.Add(this.btnControlPanel);
			this.Controls.Add(this.lblRegion);
			this.Controls.Add(this.label29);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormStep1";
			this.Text = "FormStep1";
			this.Load += new System.EventHandler(this.FormStep1_Load);
			this.Activated += new System.EventHandler(this.FormStep1_Activated);
			this.GotFocus += new System.EventHandler(this.FormStep1_GotFocus);
			this.panel6.ResumeLayout(false);
			this.panelAdjustReagentMixPosition.ResumeLayout(false);
			this.panelAdjustReagentAnalysisPosition.ResumeLayout(false);
			this.panelSetTime.ResumeLayout(false);
			this.panelSetSerial.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelAdjustTouch.ResumeLayout(false);
			this.panel21.ResumeLayout(false);
			this.pnlSetXZGear.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		//-------------------------------------------------------
		void UpdateTimeZone()
		{
			// Reflects the device's current region setting. For example, the label would read
			// "Germany (DEU)". StartControlPanel calls this again after the user may have changed
			// the region.
			RegionInfo myRegion = RegionInfo.CurrentRegion;
			lblRegion.Text = String.Format("{0} ({1})", myRegion.EnglishName, myRegion.ThreeLetterISORegionName);
		}
		//-------------------------------------------------------
		void UpdateSerialNo()
		{
			// Fills both the label and the edit box, so editing starts from the stored value.
			// Called on load and again after a confirmed change.
			string serialNo = theIViewController.GetSerialNo();
			lblCurrentSerialNo.Text = String.Format("Current Serial No: {0}", serialNo);
			txtSerialNo.Text = serialNo;
		}
		//-------------------------------------------------------
		void UpdateCurrentOffsets()
		{
			// Turned back on here because the Apply handlers hide these labels after writing a new
			// position.
			lblCurrentReagentOffsetDegrees.Visible = true;
			lblCurrentReagentMixOffsetDegrees.Visible = true;

			// Scans every XYZ position but only updates labels for "ReagentAnalysis" and
			// "ReagentMix". The listed reagent, calibrator and extra bottle names fall through
			// unchanged, and unknown names are ignored too.
			XYZPositionInfo[] positionInfo = theIViewController.GetXYZPositions();
			foreach (XYZPositionInfo position in positionInfo)
			{
				switch (position.Name)
				{
					case "ReagentAnalysis":
						// The int cast applies to the step difference before scaling. If
						// ReaPosition is 40 µsteps above the default, the label shows 40 ×
						// DEGREES_PER_uSTEP to two decimals, and a negative difference shows a
						// negative offset.
						lblCurrentReagentOffsetDegrees.Text = String.Format("Current: {0:f2}°", (int)(position.ReaPosition - theModel.DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						break;

					case "Reagent 1":
					case "Reagent 2":
					case "Reagent 3":
					case "Reagent 4":
					case "Reagent 5":
					case "Calibrator 1":
					case "Reagent 1Pierce":
					case "Reagent 2Pierce":
					case "Reagent 3Pierce":
					case "Reagent 4Pierce":
					case "Reagent 5Pierce":
					case "Calibrator 1Pierce":
					case "ExtraBottlePosition1":
					case "ExtraBottlePosition2":
					case "ExtraBottlePosition1Pierce":
					case "ExtraBottlePosition2Pierce":
						break;

					case "ReagentMix":
						// Same calculation as the analysis label, but against the mix default.
						lblCurrentReagentMixOffsetDegrees.Text = String.Format("Current: {0:f2}°", (int)(position.ReaPosition - theModel.DEFAULT_REAGENT_MIX_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						break;
				}
			}
		}
		//-------------------------------------------------------
		void UpdateEnabledServiceGroups()
		{
			// Group 0 unlocks serial and time, group 1 both reagent position panels, group 2 the
			// Control Panel button and group 3 the XZ gear panel. The array must hold at least
			// four entries.
			panelSetSerial.Enabled = theModel.enabledServiceGroups[0];
			panelSetTime.Enabled = theModel.enabledServiceGroups[0];
			panelAdjustReagentAnalysisPosition.Enabled = theModel.enabledServiceGroups[1];
			panelAdjustReagentMixPosition.Enabled = theModel.enabledServiceGroups[1];
			btnControlPanel.Enabled = theModel.enabledServiceGroups[2];
			pnlSetXZGear.Enabled = theModel.enabledServiceGroups[3];
		}
		//-------------------------------------------------------
		/// <summary>
		/// A reagent holder adjustment that is ready shows its "Adjust" text; an adjustment that has
		/// ended shows the proposed offset (the model has set it) and enables Apply.
		/// </summary>
		internal void DisplayRunInfo(MILEDEX.RunInformation.RunInfo theRunInfo)
		{
			if (theRunInfo is MILEDEX.RunInformation.StepperMotorPositionReadyToAdjustRI)
			{
				// The Reagent motor position maps to the analysis panel and Mixing maps to the mix
				// panel. Other motor positions are ignored.
				switch ((theRunInfo as MILEDEX.RunInformation.StepperMotorPositionReadyToAdjustRI).theMotorPosition)
				{
					case StepperMotorPosition.Reagent:
						lblAdjustReagentAnalysisPosition.Visible = true;
						break;
					case StepperMotorPosition.Mixing:
						lblAdjustReagentMixPosition.Visible = true;
						break;
				}
			}
			else if (theRunInfo is MILEDEX.RunInformation.StepperMotorPositionAdjustedRI)
			{
				switch ((theRunInfo as MILEDEX.RunInformation.StepperMotorPositionAdjustedRI).theMotorPosition)
				{
					case StepperMotorPosition.Reagent:
						// Here the proposed position is already an int and only the default is
						// cast. The model has stored _proposedReagentAnalysisPosition before this
						// event arrives, and Apply later writes that same value.
						lblReagentOffsetDegrees.Text = String.Format("New: {0:f2}°", (theModel._proposedReagentAnalysisPosition - (int)theModel.DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						lblReagentOffsetDegrees.Visible = true;
						btnAdjustReagentAnalysisPositionApply.Enabled = true;
						break;
					case StepperMotorPosition.Mixing:
						lblReagentMixOffsetDegrees.Text = String.Format("New: {0:f2}°", (theModel._proposedReagentMixPosition - (int)theModel.DEFAULT_REAGENT_MIX_POSITION_IN_DB) * theModel.DEGREES_PER_uSTEP);
						lblReagentMixOffsetDegrees.Visible = true;
						btnAdjustReagentMixPositionApply.Enabled = true;
						break;
				}
			}
		}
		//-------------------------------------------------------
		internal void StartControlPanel()
		{
			// The keyboard is enabled only while the control panel runs, then disabled again
			// before the registry is saved. The region label is refreshed because the user may
			// have changed it there.
			inputPanel1.Enabled = true;
			OS_Access.StartControlPanel();
			inputPanel1.Enabled = false;
			OS_Access.SaveRegistry();
			UpdateTimeZone();
		}
		//--------------------------------------------------------
		private void btnServiceCode_Click(object sender, System.EventArgs e)
		{
			// Commands are matched case-insensitively. RESTART suspends work, closes the database
			// and resets the machine, returning before the text reaches the model.
			if (txtServiceCode.Text.ToUpper().Equals("RESTART"))
			{
				theIViewController.SuspendAllWorkpackages(true);
				theIViewController.ForceCloseDatabase();
				theIViewController.ResetMachine();
				return;
			}
			else if (txtServiceCode.Text.ToUpper().StartsWith("SYRINGE SIZE"))
			{
				uint syringeSize = 0;
				// "SYRINGE SIZE " is 13 characters, so "SYRINGE SIZE 250" parses 250. A parse or
				// set failure is swallowed, and the dialog always shows the value read back from
				// the controller.
				if (txtServiceCode.Text.Length > 13)
				{
					try
					{
						syringeSize = UInt32.Parse(txtServiceCode.Text.Substring(13));
						theIViewController.SetSyringeSize(syringeSize);
					}
					catch
					{
					}
				}
				syringeSize = theIViewController.GetSyringeSize();
				FormYesNo.ShowDialog(String.Format("Pipetting syringe size is set to {0} µL", syringeSize));
			}
			else if (txtServiceCode.Text.ToUpper().StartsWith("TIP VOLUME"))
			{
				uint tipVolume = 0;
				// "TIP VOLUME " is 11 characters. For "TIP VOLUME 25", 25 is below 50, so it is
				// sent, stored and written to XML, and the dialog shows 2.5 µL (the stored value
				// divided by 10). A value of 50 or more leaves everything unchanged.
				if (txtServiceCode.Text.Length > 11)
				{
					try
					{
						tipVolume = UInt32.Parse(txtServiceCode.Text.Substring(11));
						if (tipVolume < 50)
						{
							theIViewController.SetTipVolume(tipVolume);
							IscusParameters.TipVolume = tipVolume;
							IscusParameters.WriteXML(XMLSource.SMC);
						}
					}
					catch
					{
					}
				}
				FormYesNo.ShowDialog(String.Format("Tip volume is set to {0:F1} µL", IscusParameters.TipVolume / 10.0));
			}
			else if (txtServiceCode.Text.ToUpper().StartsWith("RETURNPUMP SPEED"))
			{
				uint returnPumpspeedHigh = 0;
				// "RETURNPUMP SPEED " is 17 characters. Only 80 to 100 inclusive is applied and
				// persisted, and the dialog shows the stored percentage either way.
				if (txtServiceCode.Text.Length > 17)
				{
					try
					{
						returnPumpspeedHigh = UInt32.Parse(txtServiceCode.Text.Substring(17));
						if ((returnPumpspeedHigh <= 100) && (returnPumpspeedHigh >= 80))
						{
							theIViewController.SetWastePumpSpeedHigh(returnPumpspeedHigh, true);
							IscusParameters.ReturnPumpSpeedHigh = returnPumpspeedHigh;
							IscusParameters.WriteXML(XMLSource.SMC);
						}
					}
					catch
					{
					}
				}
				FormYesNo.ShowDialog(String.Format("Return pump speed high is set to {0}%", IscusParameters.ReturnPumpSpeedHigh));
			}
			else if( txtServiceCode.Text.ToUpper().Equals("SHOWTASKBAR"))
			{
				// If the taskbar cannot be shown, the shell is started and the handler returns. On
				// success the text still falls through to the model.
				if( !OSAccess.OS_Access.ShowTaskbar(true))
				{
					OS_Access.CreateProcessNoWait(@"\windows\explorer.exe", "");
					return;
				}
			}
			else if( txtServiceCode.Text.ToUpper().Equals("HIDETASKBAR"))
			{
				OSAccess.OS_Access.ShowTaskbar(false);
				return;
			}
			else if( txtServiceCode.Text.ToUpper().StartsWith("AIRGAPSIZE") )
			{
				// Must stay ahead of the "AIRGAP" branch, which would otherwise catch this prefix.
				// "AIRGAPSIZE 15" parses 15 and reports 1.5 µL with a restart hint. Without a
				// number, or if parsing fails, the current size is only reported.
				try 
				{
					uint airGapSize =  theIViewController.GetAirgapSize();
					uint newAirGapSize = airGapSize;
					if (txtServiceCode.Text.Length > 11)
					{
						try
						{
							newAirGapSize = UInt32.Parse(txtServiceCode.Text.Substring(11));
							theIViewController.SetAirgapSize(newAirGapSize);
						}
						catch
						{
						}
					}
					if( newAirGapSize != airGapSize)
						MessageBox.Show(String.Format("New air gap size = {0:F1} µL\r\nPlease restart to make the new airgap active",newAirGapSize/10.0));
					else
						MessageBox.Show(String.Format("Air gap size is = {0:F1} µL",newAirGapSize/10.0));
				}catch{}
			}
			else if( txtServiceCode.Text.ToUpper().StartsWith("AIRGAP") )
			{
				// Keywords are searched anywhere after the prefix, so "AIRGAP SHOW PROCESS" sets
				// both options. Each setting is written only when it actually changes.
				if( txtServiceCode.Text.ToUpper().IndexOf("SHOW")>0)
				{
					if( IscusParameters.AirGapIssueShowInServiceLog==false )
					{
						IscusParameters.AirGapIssueShowInServiceLog = true;
						IscusParameters.WriteXML(XMLSource.SMC);
						theIViewController.SetShowAirGapIssues(true);
					}
				}

				if( txtServiceCode.Text.ToUpper().IndexOf("HIDE") > 0)
				{
					if( IscusParameters.AirGapIssueShowInServiceLog == true )
					{
						IscusParameters.AirGapIssueShowInServiceLog = false;
						IscusParameters.WriteXML(XMLSource.SMC);
						theIViewController.SetShowAirGapIssues(false);
					}
				}
				// NOPROCESS is tested first because "PROCESS" is also found inside it. The else
				// keeps that text from turning processing back on.
				if( txtServiceCode.Text.ToUpper().IndexOf("NOPROCESS") > 0)
				{
					if( theIViewController.GetProcessAirGapIssues() == true )
					{
						IscusParameters.AirGapIssueProcess = false;
						IscusParameters.WriteXML(XMLSource.SMC);
						theIViewController.SetProcessAirGapIssues(false);
					}
				}
				else if( txtServiceCode.Text.ToUpper().IndexOf("PROCESS") > 0)
				{
					if( theIViewController.GetProcessAirGapIssues() == false )
					{
						IscusParameters.AirGapIssueProcess = true;
						IscusParameters.WriteXML(XMLSource.SMC);
						theIViewController.SetProcessAirGapIssues(true);
					}
				}

				MessageBox.Show(String.Format("Report in service log = {0}\r\nAirgap check = {1}",IscusParameters.AirGapIssueShowInServiceLog,IscusParameters.AirGapIssueProcess),"Air Gap Issues");
			}
			else if (txtServiceCode.Text.ToUpper().Equals("CLOSEDB"))
			{
				theIViewController.ForceCloseDatabase();
				MessageBox.Show("Restart of software is required","Database is closed");
			}
			else if( txtServiceCode.Text.ToUpper().StartsWith("VIEWLOGS") )
			{
				int dataIndex = -1;
				try
				{
					// "VIEWLOGS 3" passes index 3. Without a number the substring or parse throws,
					// and -1 is passed, so no index argument is added.
					dataIndex = Int32.Parse( txtServiceCode.Text.Substring(9));
				}catch{}
				LaunchViewLogFiles(dataIndex);
			}
			else if (txtServiceCode.Text.ToUpper().StartsWith("SYRINGE SPEED"))
			{
				// These defaults are shown only if nothing was parsed. The dialog at the end
				// always re-reads both speeds from the controller.
				uint syringeSpeed = 1134;
				uint syringeSpeedLow = syringeSpeed / 2;
				int index = 14;
				// The prefix picks the start of the number: 14 for "SYRINGE SPEED ", 21 after
				// "NORMAL " and 18 after "LOW ". The switch below uses that index to decide which
				// speed to set.
				if (txtServiceCode.Text.ToUpper().StartsWith("SYRINGE SPEED NORMAL "))
				{
					index = 21;
				}
				if (txtServiceCode.Text.ToUpper().StartsWith("SYRINGE SPEED LOW "))
				{
					index = 18;
				}
				if (txtServiceCode.Text.Length > 14)
				{
					try
					{
						// A parsed 0 falls back to the same default. With a plain "SYRINGE SPEED
						// 800", the normal speed becomes 800 and the low speed 400. The NORMAL and
						// LOW forms set only their own speed.
						syringeSpeed = UInt32.Parse(txtServiceCode.Text.Substring(index));
						if (syringeSpeed == 0)
						{
							syringeSpeed = 1134;
						}
						syringeSpeedLow = syringeSpeed / 2;
						switch (index)
						{
							case 18:
							{
								theIViewController.SetSyringeSpeedLow(syringeSpeed);
								break;
							}
							case 21:
							{
								theIViewController.SetSyringeSpeed(syringeSpeed);
								break;
							}
							default:
							{
								theIViewController.SetSyringeSpeed(syringeSpeed);
								theIViewController.SetSyringeSpeedLow(syringeSpeedLow);
								break;
							}
						}
					}
					catch
					{
					}
				}
				syringeSpeed = theIViewController.GetSyringeSpeed();
				syringeSpeedLow = theIViewController.GetSyringeSpeedLow();
				FormYesNo.ShowDialog(String.Format("Pipetting syringe normal speed is {0}. Pipetting syringe low speed is {1}", syringeSpeed, syringeSpeedLow));
			}
            else if (txtServiceCode.Text.ToUpper().Equals("REGISTRY"))
            {
                OS_Access.CreateProcessNoWait(@"\NAND Store\MCU\VNCRegistrySettings.exe", "");
            }
            else if( txtServiceCode.Text.ToUpper().Equals("PRINT ASK"))
            {
                // PRINT ASK, OFF and ON each set the live printer flag and the persisted
                // ask-before-printing option together. Only OFF disables printing.
                Model_ServiceGUI.thePrinter.doPrint = true;
                IscusParameters.PrinterAskBeforePrinting = true;
                IscusParameters.WriteXML(XMLSource.SMC);
            }
            else if(txtServiceCode.Text.ToUpper().Equals("PRINT OFF"))
            {
                Model_ServiceGUI.thePrinter.doPrint = false;
                IscusParameters.PrinterAskBeforePrinting = false;
                IscusParameters.WriteXML(XMLSource.SMC);
            }
            else if( txtServiceCode.Text.ToUpper().Equals("PRINT ON"))
            {
                Model_ServiceGUI.thePrinter.doPrint = true;
                IscusParameters.PrinterAskBeforePrinting = false;
                IscusParameters.WriteXML(XMLSource.SMC);
            }
            // Every branch that does not return also hands the raw text to the model, which can
            // unlock service levels. The text is cleared afterwards.
            lblServiceLevel.Text = theModel.EnterServiceCode(txtServiceCode.Text);
			lblServiceLevel.Visible = true;
			txtServiceCode.Text="";
		}
		//--------------------------------------------------------
		internal void LaunchViewLogFiles(int dataIndex)
		{
			// The arguments are the serial number, then the network store when one is used, then
			// the index when it is not negative. For example, serial "S1" with no network store
			// and index 3 gives "S1 3".
			string command = theIViewController.GetSerialNo();
			if( IscusParameters.UseNetworkStore)
				command  = command + " " + IscusParameters.NetworkStore;
			if( dataIndex >= 0)
				command = command + " " + dataIndex.ToString();

			OS_Access.CreateProcessNoWait(@"\NAND Store\MCU\ViewLogFiles.exe", command);
		}
		//--------------------------------------------------------
		private void _btnAdjustTouchScreen_Click(object sender, System.EventArgs e)
		{
			// The registry is saved after calibration so the result is kept. A silver panel marks
			// a completed step; the serial, time and position panels do the same.
			OS_Access.StartToutchCalibration();
			OS_Access.SaveRegistry();
			panelAdjustTouch.BackColor = System.Drawing.Color.Silver;
		}
		//--------------------------------------------------------
		private void _btnSerialNo_Click(object sender, System.EventArgs e)
		{
			// Only Yes writes the serial number; No and Cancel leave everything as it was.
			if (FormYesNo.ShowDialog(String.Format("Do you want to set the serial number to {0}?", txtSerialNo.Text), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
			{
				theIViewController.SetSerialNo(txtSerialNo.Text);
				UpdateSerialNo();
				panelSetSerial.BackColor = System.Drawing.Color.Silver;
			}
		}
		//--------------------------------------------------------
		private void _btnSetTime_Click(object sender, System.EventArgs e)
		{
			// The status window is shown and painted before the blocking web call, so the user
			// sees progress during the wait.
			FormStatus frmStatus = new FormStatus(50, null);
			frmStatus.Show();
			frmStatus.Update();
            try 
			{
                // The web service request times out after 5000 ms, and a timeout lands in the
                // catch below.
                theModel.webService.Timeout = 5000;
                DateTime currentTime = theModel.webService.GetTime();
				// The difference is taken before the clock changes, so it is the shift being
				// applied. A server time of 10:05 against a local 10:00 gives +5 minutes, which is
				// passed to TimeChanged.
				TimeSpan difference = currentTime.Subtract(DateTime.Now);
				OS_Access.SetLocalTime(currentTime);
				theIViewController.TimeChanged(difference);
				FormTimedMessage.DisplayInfo(String.Format("New time has been set. {0} ", DateTime.Now), 15000);
				panelSetTime.BackColor = System.Drawing.Color.Silver;
			}
			catch (Exception ex)
			{
                // A duration of 0 is passed for the failure message, unlike the 15000 used on
                // success.
                FormTimedMessage.DisplayInfo(String.Format("Set time FAILED...{0}", ex.Message), 0, System.Drawing.Color.Red);
			}
			// Reached on both success and failure, because every exception is caught above.
			frmStatus.Close();
		}
		//--------------------------------------------------------
		private void btnControlPanel_Click(object sender, System.EventArgs e)
		{
			StartControlPanel();
		}
		//--------------------------------------------------------
		private void btnAdjustReagentAnalysisPositionStart_Click(object sender, System.EventArgs e)
		{
			// Running work packages are stopped before the holder is taken over. If the controller
			// refuses to start the adjustment, the buttons keep their state.
			theIViewController.AbortRunningWorkPackages();
			if (!theIViewController.ReagentAnalysisPositionAdjust(true))
				return;
			// During an adjustment only Stop and the +/- buttons act. Apply stays off until
			// DisplayRunInfo reports the adjusted position.
			btnAdjustReagentAnalysisPositionStart.Enabled = false;
			btnAdjustReagentAnalysisPositionMeasure.Enabled = true;
			btnAdjustReagentAnalysisPositionApply.Enabled = false;
			btnResetReagentAnalysisPosition.Enabled = false;
		}
		//--------------------------------------------------------
		private void btnAdjustReagentAnalysisPositionDecrease_Click(object sender, System.EventArgs e)
		{
			// Both panels' +/- buttons drive the same holder move, one XZGearStep per press. The
			// controller applies the move to whichever adjustment is running.
			theIViewController.MoveHolderPosition(-theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustReagentAnalysisPositionIncrease_Click(object sender, System.EventArgs e)
		{
			theIViewController.MoveHolderPosition(theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustReagentAnalysisPositionMeasure_Click(object sender, System.EventArgs e)
		{
			// The button captioned "Stop" ends the adjustment. Only after the controller accepts
			// it are Start and the reset button re-enabled.
			if (!theIViewController.ReagentAnalysisPositionAdjust(false))
				return;
			lblAdjustReagentAnalysisPosition.Visible = false;
			btnAdjustReagentAnalysisPositionStart.Enabled = true;
			btnAdjustReagentAnalysisPositionMeasure.Enabled = false;
			btnResetReagentAnalysisPosition.Enabled = true;
		}
		//--------------------------------------------------------
		private void btnAdjustReagentAnalysisPositionApply_Click(object sender, System.EventArgs e)
		{
			// Writes the proposed position that the model stored when the adjustment ended, then
			// hides the labels until the next offset refresh.
			theIViewController.SetStepperMotorPosition(StepperMotorPosition.Reagent, theModel._proposedReagentAnalysisPosition);
			btnAdjustReagentAnalysisPositionApply.Enabled = false;
			lblReagentOffsetDegrees.Visible = false;
			lblCurrentReagentOffsetDegrees.Visible = false;
			panelAdjustReagentAnalysisPosition.BackColor = System.Drawing.Color.Silver;
		}
		//--------------------------------------------------------
		private void btnResetReagentAnalysisPosition_Click(object sender, System.EventArgs e)
		{
			// Returns both the model's proposed value and the stored position to the database
			// default, which is an offset of 0.0°.
			theModel._proposedReagentAnalysisPosition = (int)theModel.DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB;
			theIViewController.SetStepperMotorPosition(StepperMotorPosition.Reagent, (int)theModel.DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB);
			lblReagentOffsetDegrees.Visible = false;
		}
		//--------------------------------------------------------
		private void btnAdjustReagentMixPositionStart_Click(object sender, System.EventArgs e)
		{
			// The mix panel follows the same sequence as the analysis panel, and additionally
			// locks Test while the adjustment runs.
			theIViewController.AbortRunningWorkPackages();
			if (!theIViewController.ReagentMixPositionAdjust(true))
				return;
			btnAdjustReagentMixPositionStart.Enabled = false;
			btnAdjustReagentMixPositionMeasure.Enabled = true;
			btnAdjustReagentMixPositionApply.Enabled = false;
			btnResetReagentMixPosition.Enabled = false;
			btnAdjustReagentMixPositionTest.Enabled = false;
		}
		//--------------------------------------------------------
		private void btnAdjustReagentMixPositionDecrease_Click(object sender, System.EventArgs e)
		{
			theIViewController.MoveHolderPosition(-theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustReagentMixPositionIncrease_Click(object sender, System.EventArgs e)
		{
			theIViewController.MoveHolderPosition(theModel.XZGearStep);
		}
		//--------------------------------------------------------
		private void btnAdjustReagentMixPositionMeasure_Click(object sender, System.EventArgs e)
		{
			if (!theIViewController.ReagentMixPositionAdjust(false))
				return;
			lblAdjustReagentMixPosition.Visible = false;
			btnAdjustReagentMixPositionStart.Enabled = true;
			btnAdjustReagentMixPositionMeasure.Enabled = false;
			btnResetReagentMixPosition.Enabled = true;
			btnAdjustReagentMixPositionTest.Enabled = true;
		}
		//--------------------------------------------------------
		private void btnAdjustReagentMixPositionApply_Click(object sender, System.EventArgs e)
		{
			theIViewController.SetStepperMotorPosition(StepperMotorPosition.Mixing, theModel._proposedReagentMixPosition);
			btnAdjustReagentMixPositionApply.Enabled = false;
			lblReagentMixOffsetDegrees.Visible = false;
			lblCurrentReagentMixOffsetDegrees.Visible = false;
			panelAdjustReagentMixPosition.BackColor = System.Drawing.Color.Silver;
		}
		//--------------------------------------------------------
		private void btnResetReagentMixPosition_Click(object sender, System.EventArgs e)
		{
			// Same reset as the analysis panel: the mix position goes back to its database default
			// and the proposal is cleared to match.
			theIViewController.SetStepperMotorPosition(StepperMotorPosition.Mixing, (int)theModel.DEFAULT_REAGENT_MIX_POSITION_IN_DB);
			theModel._proposedReagentMixPosition = (int)theModel.DEFAULT_REAGENT_MIX_POSITION_IN_DB;
			lblReagentMixOffsetDegrees.Visible = false;
		}
		//--------------------------------------------------------
		private void btnAdjustReagentMixPositionTest_Click(object sender, System.EventArgs e)
		{
			theIViewController.TestReagentMixPosition();
		}

		//--------------------------------------------------------
		private void btnSetRemoteHost_Click(object sender, System.EventArgs e)
		{
			// Falls back to port 12000 when host logging is off or the configured port does not
			// parse. The status label says Active before the controller is even called.
			int remotePort = 12000;
			if (IscusParameters.SendLogToHost)
			{
				try
				{
					remotePort = Int32.Parse(IscusParameters.RemoteLogPort);
				}
				catch
				{
					remotePort = 12000;
				}
			}
			lblRemoteLogStatus.Text = String.Format("Active (Port {0})", remotePort);
			theIViewController.SetRemoteLogHost(txtRemoteLogger.Text, remotePort);
		}

		//--------------------------------------------------------
		void UpdateGearing()
		{
			// A rack speed of 75 means the old gear and leaves the box unchecked. Any other speed
			// checks it, which raises CheckStateChanged, and that handler then writes 500 and sets
			// NewXZGear.
			cboxGearing.Checked = !(theIViewController.GetReagentRackSpeed() == 75);
		}
		//--------------------------------------------------------
		private void FormStep1_Load(object sender, System.EventArgs e)
		{
			// Refreshes every display from the controller before the form is shown. These reads
			// need the controller to be ready at load time.
			UpdateTimeZone();
			UpdateSerialNo();
			UpdateEnabledServiceGroups();
			UpdateCurrentOffsets();
			UpdateGearing();
			// Shows the first address returned by the DNS lookup of the local host name.
			labelIP.Text = String.Format("ISCUS IP = {0}", System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0].ToString());

            // The designer leaves these links null. They are set here so each box can use the
            // shared input panel.
            txtSerialNo.theInputPanel = inputPanel1;
            txtServiceCode.theInputPanel = inputPanel1;
            txtRemoteLogger.theInputPanel = inputPanel1;
        }
		//--------------------------------------------------------
		private void txtServiceCode_GotFocus(object sender, System.EventArgs e)
		{
			// Places the keyboard just under the service code box in form coordinates. With panel6
			// at (8, 8) and the box at (3, 64) with a height of 23, that is x = 11 and y = Top +
			// 95.
			OS_Access.MoveSIPWindow(inputPanel1, panel6.Left + txtServiceCode.Left, this.Top + panel6.Top + txtServiceCode.Bottom);
		}
		//--------------------------------------------------------
		private void txtSerialNo_GotFocus(object sender, System.EventArgs e)
		{
			// Nests panel1 inside panelSetSerial, and puts the keyboard below the Set Serial No
			// button so the button stays visible.
			OS_Access.MoveSIPWindow(inputPanel1, panel1.Left + panelSetSerial.Left + txtSerialNo.Left, this.Top + panel1.Top + panelSetSerial.Top + _btnSerialNo.Bottom);
		}
		//--------------------------------------------------------
		private void txtRemoteLogger_GotFocus(object sender, System.EventArgs e)
		{
			// The logger box sits near the bottom of the form (panel21 at y = 466), so the
			// keyboard height is subtracted to open it above the box.
			OS_Access.MoveSIPWindow(inputPanel1, panel21.Left + txtRemoteLogger.Left, this.Top + panel21.Top + txtRemoteLogger.Top - inputPanel1.Bounds.Height);
		}
		//--------------------------------------------------------
		private void cboxGearing_CheckStateChanged(object sender, System.EventArgs e)
		{
			// The checked state selects the gear. Unchecked stores the old gear and sets rack
			// speed 75; checked stores the new gear and sets 500. NewXZGear then chooses the
			// default table in btnSetDefaults_Click.
			bool NEW_GEAR = true;
			bool OLD_GEAR = false;
			bool gear = cboxGearing.Checked;
			if (gear == OLD_GEAR)
			{
				theModel.NewXZGear = false;
				theIViewController.SetReagentRackSpeed(75);
			}
			else if (gear == NEW_GEAR)
			{
				theModel.NewXZGear = true;
				theIViewController.SetReagentRackSpeed(500);
			}
		}

		//--------------------------------------------------------
		private void btnSetDefaults_Click(object sender, System.EventArgs e)
		{
			bool NEW_GEAR = true;
			bool OLD_GEAR = false;
			// Button2, which is No, is the default, so an accidental confirm does not overwrite
			// the positions.
			if (MessageBox.Show("Really want to set defaults\nYou will have to redo adjustments for the reagent rack and analysis positions", "Control question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				XYZPositionInfo[] reagentPos = theIViewController.GetXYZPositions();
				// The table is chosen by the model's gear flag, not by the checkbox directly. The
				// two stay in step through cboxGearing_CheckStateChanged.
				bool gear = theModel.NewXZGear;
				if (gear == OLD_GEAR)
				{
					foreach (XYZPositionInfo var in reagentPos)
					{
						switch (var.PositionID)
						{
							case 0://--> Reagent 1
							case 4://--> Calibrator 1
							case 10://--> Reagent 1 pierce
							case 11://--> Reagent 2
							case 12://--> Reagent 3
							case 13://--> Reagent 4
							case 14://--> Reagent 5
							case 15://--> Reagent 1 pierce
							case 16://--> Reagent 2 pierce
							case 17://--> Reagent 3 pierce
							case 18://--> Reagent 4 pierce
							case 19://--> Reagent 5 pierce
							case 20://--> Calibrator 1 pierce
							case 21://--> Calibrator 1 pierce
							case 22://--> Extra Bottle P 1
							case 23://--> Extra Bottle P 2
							case 24://--> Extra Bottle P 3
							case 25://--> Extra Bottle P 4
							case 42://--> Empty 50ml bottle
								var.ReaPosition = 1110588;
								break;
							case 1://--> Analysis position
								var.ReaPosition = 1140000;
								break;
							case 2://--> Mix position
								var.ReaPosition = 1130000;
								break;
							case 3://--> <not used>
							case 26://--> Lid 1
							case 27://--> Lid 2
							case 28://--> Lid 3
							case 29://--> Lid 4
							case 30://--> Lid 5
							case 31://--> Lid 6
							case 32://--> Lid 7
							case 33://--> Lid 8
							case 34://--> Lid 9
							case 35://--> Lid 10
							case 36://--> Lid 11
							case 37://--> Lid 12
							case 38://--> Lid 13
							case 39://--> Lid 14
							case 40://--> Lid 15
							case 41://--> Lid 16
								var.ReaPosition = 1125000;
								break;
							case 5://--> Mix position
								var.ReaPosition = 1096416;
								break;
							case 6://--> Analysis position
								var.ReaPosition = 1140000;
								break;

						}
					}
				}
				else if (gear == NEW_GEAR)
				{
					foreach (XYZPositionInfo var in reagentPos)
					{
						switch (var.PositionID)
						{
							case 0: //--> Reagent 1
							case 4: //--> Calibrator 1
							case 10://--> Reagent 1 pierce
							case 11://--> Reagent 2
							case 12://--> Reagent 3
							case 13://--> Reagent 4
							case 14://--> Reagent 5
							case 15://--> Reagent 1 pierce
							case 16://--> Reagent 2 pierce
							case 17://--> Reagent 3 pierce
							case 18://--> Reagent 4 pierce
							case 19://--> Reagent 5 pierce
							case 20://--> Calibrator 1 pierce
							case 21://--> Calibrator 1 pierce
							case 22://--> Extra Bottle P 1
							case 23://--> Extra Bottle P 2
							case 24://--> Extra Bottle P 3
							case 25://--> Extra Bottle P 4
							case 42://--> Empty 50ml bottle
								var.ReaPosition = 1090620;
								break;
							case 1://--> Analysis position
								var.ReaPosition = 1182288;
								break;
							case 2://--> Mix position
								var.ReaPosition = 1161792;
								break;
							case 3://--> <not used>
							case 26://--> Lid 1
							case 27://--> Lid 2
							case 28://--> Lid 3
							case 29://--> Lid 4
							case 30://--> Lid 5
							case 31://--> Lid 6
							case 32://--> Lid 7
							case 33://--> Lid 8
							case 34://--> Lid 9
							case 35://--> Lid 10
							case 36://--> Lid 11
							case 37://--> Lid 12
							case 38://--> Lid 13
							case 39://--> Lid 14
							case 40://--> Lid 15
							case 41://--> Lid 16
								var.ReaPosition = 1135496;
								break;
							case 5://--> Mix position
								var.ReaPosition = 1039504;
								break;
							case 6://--> Analysis position
								var.ReaPosition = 1182288;
								break;
						}
					}
				}

				// Every position read is written back, including IDs that neither table matched,
				// which keep their values.
				foreach (XYZPositionInfo var in reagentPos)
				{
					theIViewController.SetXYZPosition(var);
				}

				// Switch to the Service GUI automatically..
				theIViewController.SetGUI(0);
				

				// Set the service code automatically
				txtServiceCode.Text = "RESTART";
				// RESTART is pre-filled, so pressing OK on the service code restarts through the
				// RESTART branch.
				MessageBox.Show("Please restart to apply new settings!\nThe Service GUI wil be used automatically\n\nPlease press OK for the service code");
			}
		}

		//--------------------------------------------------------
		private void FormStep1_GotFocus(object sender, System.EventArgs e)
		{
			// Focus goes straight to the service code box whenever the form gets focus, so typing
			// lands there.
			txtServiceCode.Focus();
		}

		private void FormStep1_Activated(object sender, System.EventArgs e)
		{
			// Activation does the same as getting focus.
			txtServiceCode.Focus();
		}
	}
}
