/*
 * Gives an operator hand control of instrument motors, two syringe pumps and a valve, and shows a
 * live 32-bit sensor pattern. Each command handler sends one request through theIViewController
 * and then disables the whole manual-control panel. RunInfo re-enables the panel when the
 * controller reports a start or a finished request. A timer polls the sensors while the form is
 * shown, and Close stops it before ending manual control and hiding the form. theIViewController
 * is never assigned inside this form, so it must be set before any handler or timer tick runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using MILEDEX;
using MILEDEX.Common;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.ServiceGUI_Iscus
{
	public class FormManualControl : System.Windows.Forms.Form
	{
		/// <summary>
		/// Bits 5 and 0 of the GetSensors word; timer1_Tick swaps them before display, so each
		/// shows in the other's column.
		/// </summary>
		private const uint RACK_NOT_OK_PATTERN = 32; // bit 5
		private const uint VIAL_HOME_POSITION_PATTERN = 1; // bit 0
		
		private System.Windows.Forms.Panel panelManualRinse;
		private System.Windows.Forms.Label label58;
		private MILEDEX.WinCEControls.SIPNumUpDown numUpDownRinseStepSize;
		private System.Windows.Forms.Label label56;
		private MILEDEX.WinCEControls.ColoredButton btnRinsePumpDown;
		private MILEDEX.WinCEControls.ColoredButton btnRinsePumpUp;
		private System.Windows.Forms.Panel panelManualPipetting;
		private System.Windows.Forms.Label label57;
		private MILEDEX.WinCEControls.SIPNumUpDown numUpDownPipettingStepSize;
		private System.Windows.Forms.Label label55;
		private MILEDEX.WinCEControls.ColoredButton btnPipettingPumpDown;
		private MILEDEX.WinCEControls.ColoredButton btnPipettingPumpUp;
		private System.Windows.Forms.Panel panelManualMotorIdle;
		private System.Windows.Forms.Label label53;
		private MILEDEX.WinCEControls.ColoredButton btnSetIdleRinse;
		private MILEDEX.WinCEControls.ColoredButton btnSetIdlePipetting;
		private MILEDEX.WinCEControls.ColoredButton btnSetIdleHatch;
		private MILEDEX.WinCEControls.ColoredButton btnSetIdleReagent;
		private MILEDEX.WinCEControls.ColoredButton btnSetIdleZ;
		private MILEDEX.WinCEControls.ColoredButton btnSetIdleX;
		private System.Windows.Forms.CheckBox chkManualOpenRinseToCannula;
		private System.Windows.Forms.Label label26;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Panel panelManualControl;
		private MILEDEX.WinCEControls.ColoredButton bntHomeRinse;
		private MILEDEX.WinCEControls.ColoredButton btnPipettingHome;
		private MILEDEX.WinCEControls.ColoredButton btnReset;
		private MILEDEX.WinCEControls.ColoredButton btnHomeX;
		private MILEDEX.WinCEControls.ColoredButton btnHomeZ;
		private MILEDEX.WinCEControls.ColoredButton btnHomeReagent;
		private MILEDEX.WinCEControls.ColoredButton btnHomeHatch;
		private System.Windows.Forms.Panel pnlSensors;
		private System.Windows.Forms.Label label6;
		private MILEDEX.WinCEControls.ColoredButton btnDisplayValues;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label lblSensorStatus;
		private System.Windows.Forms.Timer timer1;
		private MILEDEX.WinCEControls.ColoredButton btnClose;
		private MILEDEX.WinCEControls.ColoredButton btnLoopX;
		private MILEDEX.WinCEControls.ColoredButton btnLoopZ;
		private MILEDEX.WinCEControls.SIPNumUpDown updownLoopCount;
		private System.Windows.Forms.Label lblLoopCount;
		private FormService theFormService;
		/// <summary>
		/// Every command and sensor poll goes through this reference.
		/// </summary>
		internal IViewController theIViewController;
		
		public FormManualControl(FormService aFormService)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			theFormService = aFormService;
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		
		
		/// <summary>
		/// Builds the layout and wires handlers; the spinner bounds set here (pipetting 1–5000,
		/// rinse 1–10000, loop 1–1000) are the only limits on values this form sends.
		/// </summary>
		private void InitializeComponent()
		{
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum1 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType1 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum2 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType2 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum3 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType3 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum4 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType4 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum5 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType5 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum6 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType6 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum7 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType7 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum8 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType8 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum9 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType9 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum10 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType10 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum11 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType11 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum12 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType12 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum13 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType13 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum14 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType14 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum15 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType15 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum16 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType16 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum17 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType17 = new MILEDEX.WinCEControls.KeyType();
			MILEDEX.WinCEControls.DrawStyleEnum drawStyleEnum18 = new MILEDEX.WinCEControls.DrawStyleEnum();
			MILEDEX.WinCEControls.KeyType keyType18 = new MILEDEX.WinCEControls.KeyType();
			this.panelManualControl = new System.Windows.Forms.Panel();
			this.panelManualRinse = new System.Windows.Forms.Panel();
			this.bntHomeRinse = new MILEDEX.WinCEControls.ColoredButton();
			this.label58 = new System.Windows.Forms.Label();
			this.numUpDownRinseStepSize = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.label56 = new System.Windows.Forms.Label();
			this.btnRinsePumpDown = new MILEDEX.WinCEControls.ColoredButton();
			this.btnRinsePumpUp = new MILEDEX.WinCEControls.ColoredButton();
			this.panelManualPipetting = new System.Windows.Forms.Panel();
			this.btnPipettingHome = new MILEDEX.WinCEControls.ColoredButton();
			this.label57 = new System.Windows.Forms.Label();
			this.numUpDownPipettingStepSize = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.label55 = new System.Windows.Forms.Label();
			this.btnPipettingPumpDown = new MILEDEX.WinCEControls.ColoredButton();
			this.btnPipettingPumpUp = new MILEDEX.WinCEControls.ColoredButton();
			this.panelManualMotorIdle = new System.Windows.Forms.Panel();
			this.lblLoopCount = new System.Windows.Forms.Label();
			this.updownLoopCount = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.btnLoopZ = new MILEDEX.WinCEControls.ColoredButton();
			this.btnLoopX = new MILEDEX.WinCEControls.ColoredButton();
			this.btnHomeHatch = new MILEDEX.WinCEControls.ColoredButton();
			this.btnHomeReagent = new MILEDEX.WinCEControls.ColoredButton();
			this.btnHomeZ = new MILEDEX.WinCEControls.ColoredButton();
			this.btnHomeX = new MILEDEX.WinCEControls.ColoredButton();
			this.btnReset = new MILEDEX.WinCEControls.ColoredButton();
			this.label53 = new System.Windows.Forms.Label();
			this.btnSetIdleRinse = new MILEDEX.WinCEControls.ColoredButton();
			this.btnSetIdlePipetting = new MILEDEX.WinCEControls.ColoredButton();
			this.btnSetIdleHatch = new MILEDEX.WinCEControls.ColoredButton();
			this.btnSetIdleReagent = new MILEDEX.WinCEControls.ColoredButton();
			this.btnSetIdleZ = new MILEDEX.WinCEControls.ColoredButton();
			this.btnSetIdleX = new MILEDEX.WinCEControls.ColoredButton();
			this.chkManualOpenRinseToCannula = new System.Windows.Forms.CheckBox();
			this.label26 = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.btnClose = new MILEDEX.WinCEControls.ColoredButton();
			this.pnlSensors = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.btnDisplayValues = new MILEDEX.WinCEControls.ColoredButton();
			this.label34 = new System.Windows.Forms.Label();
			this.lblSensorStatus = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.panelManualControl.SuspendLayout();
			this.panelManualRinse.SuspendLayout();
			this.panelManualPipetting.SuspendLayout();
			this.panelManualMotorIdle.SuspendLayout();
			this.pnlSensors.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelManualControl
			// 
			this.panelManualControl.BackColor = System.Drawing.Color.Pink;
			this.panelManualControl.Controls.Add(this.panelManualRinse);
			this.panelManualControl.Controls.Add(this.panelManualPipetting);
			this.panelManualControl.Controls.Add(this.panelManualMotorIdle);
			this.panelManualControl.Controls.Add(this.chkManualOpenRinseToCannula);
			this.panelManualControl.Controls.Add(this.label26);
			this.panelManualControl.Location = new System.Drawing.Point(24, 16);
			this.panelManualControl.Name = "panelManualControl";
			this.panelManualControl.Size = new System.Drawing.Size(608, 328);
			// 
			// panelManualRinse
			// 
			this.panelManualRinse.BackColor = System.Drawing.Color.LavenderBlush;
			this.panelManualRinse.Controls.Add(this.bntHomeRinse);
			this.panelManualRinse.Controls.Add(this.label58);
			this.panelManualRinse.Controls.Add(this.numUpDownRinseStepSize);
			this.panelManualRinse.Controls.Add(this.label56);
			this.panelManualRinse.Controls.Add(this.btnRinsePumpDown);
			this.panelManualRinse.Controls.Add(this.btnRinsePumpUp);
			this.panelManualRinse.Location = new System.Drawing.Point(288, 40);
			this.panelManualRinse.Name = "panelManualRinse";
			this.panelManualRinse.Size = new System.Drawing.Size(160, 272);
			// 
			// bntHomeRinse
			// 
			this.bntHomeRinse.BackColor = System.Drawing.Color.Thistle;
			drawStyleEnum1 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.bntHomeRinse.BackColorControl = null;
			this.bntHomeRinse.Blink = 0;
			this.bntHomeRinse.DrawStyle = drawStyleEnum1;
			this.bntHomeRinse.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.bntHomeRinse.LastControl = null;
			this.bntHomeRinse.Location = new System.Drawing.Point(40, 40);
			keyType1 = MILEDEX.WinCEControls.KeyType.None;
			this.bntHomeRinse.MultipleLines = false;
			this.bntHomeRinse.Name = "bntHomeRinse";
			this.bntHomeRinse.NextControl = null;
			this.bntHomeRinse.NormalImage = null;
			this.bntHomeRinse.PressedImage = null;
			this.bntHomeRinse.RepeatKey = false;
			this.bntHomeRinse.Size = new System.Drawing.Size(80, 30);
			this.bntHomeRinse.TabIndex = 0;
			this.bntHomeRinse.Text = "HOME";
			this.bntHomeRinse.Transparent = false;
			this.bntHomeRinse.Type = keyType1;
			this.bntHomeRinse.Click += new System.EventHandler(this.bntHomeRinse_Click);
			// 
			// label58
			// 
			this.label58.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.label58.Location = new System.Drawing.Point(24, 184);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(96, 20);
			this.label58.Text = "Step size 1/10µL";
			this.label58.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// numUpDownRinseStepSize
			// 
			this.numUpDownRinseStepSize.BackColor = System.Drawing.Color.LavenderBlush;
			this.numUpDownRinseStepSize.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.numUpDownRinseStepSize.Location = new System.Drawing.Point(16, 208);
			this.numUpDownRinseStepSize.Maximum = 10000;
			this.numUpDownRinseStepSize.MaxLength = 32767;
			this.numUpDownRinseStepSize.Minimum = 1;
			this.numUpDownRinseStepSize.Name = "numUpDownRinseStepSize";
			this.numUpDownRinseStepSize.NextControl = null;
			this.numUpDownRinseStepSize.ReadOnly = false;
			this.numUpDownRinseStepSize.RollOver = false;
			this.numUpDownRinseStepSize.Size = new System.Drawing.Size(128, 56);
			this.numUpDownRinseStepSize.TabIndex = 2;
			this.numUpDownRinseStepSize.Text = "sipNumUpDown2";
			this.numUpDownRinseStepSize.theInputPanel = null;
			this.numUpDownRinseStepSize.UseBitmap = true;
			this.numUpDownRinseStepSize.Value = 10;
			// 
			// label56
			// 
			this.label56.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.label56.Location = new System.Drawing.Point(16, 8);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(96, 20);
			this.label56.Text = "Rinse pump";
			this.label56.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnRinsePumpDown
			// 
			this.btnRinsePumpDown.BackColor = System.Drawing.Color.Thistle;
			drawStyleEnum2 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnRinsePumpDown.BackColorControl = null;
			this.btnRinsePumpDown.Blink = 0;
			this.btnRinsePumpDown.DrawStyle = drawStyleEnum2;
			this.btnRinsePumpDown.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnRinsePumpDown.LastControl = null;
			this.btnRinsePumpDown.Location = new System.Drawing.Point(40, 128);
			keyType2 = MILEDEX.WinCEControls.KeyType.None;
			this.btnRinsePumpDown.MultipleLines = false;
			this.btnRinsePumpDown.Name = "btnRinsePumpDown";
			this.btnRinsePumpDown.NextControl = null;
			this.btnRinsePumpDown.NormalImage = null;
			this.btnRinsePumpDown.PressedImage = null;
			this.btnRinsePumpDown.RepeatKey = false;
			this.btnRinsePumpDown.Size = new System.Drawing.Size(80, 30);
			this.btnRinsePumpDown.TabIndex = 4;
			this.btnRinsePumpDown.Text = "DOWN";
			this.btnRinsePumpDown.Transparent = false;
			this.btnRinsePumpDown.Type = keyType2;
			this.btnRinsePumpDown.Click += new System.EventHandler(this.btnRinsePumpDown_Click);
			// 
			// btnRinsePumpUp
			// 
			this.btnRinsePumpUp.BackColor = System.Drawing.Color.Thistle;
			drawStyleEnum3 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnRinsePumpUp.BackColorControl = null;
			this.btnRinsePumpUp.Blink = 0;
			this.btnRinsePumpUp.DrawStyle = drawStyleEnum3;
			this.btnRinsePumpUp.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnRinsePumpUp.LastControl = null;
			this.btnRinsePumpUp.Location = new System.Drawing.Point(40, 80);
			keyType3 = MILEDEX.WinCEControls.KeyType.None;
			this.btnRinsePumpUp.MultipleLines = false;
			this.btnRinsePumpUp.Name = "btnRinsePumpUp";
			this.btnRinsePumpUp.NextControl = null;
			this.btnRinsePumpUp.NormalImage = null;
			this.btnRinsePumpUp.PressedImage = null;
			this.btnRinsePumpUp.RepeatKey = false;
			this.btnRinsePumpUp.Size = new System.Drawing.Size(80, 30);
			this.btnRinsePumpUp.TabIndex = 5;
			this.btnRinsePumpUp.Text = "UP";
			this.btnRinsePumpUp.Transparent = false;
			this.btnRinsePumpUp.Type = keyType3;
			this.btnRinsePumpUp.Click += new System.EventHandler(this.btnRinsePumpUp_Click);
			// 
			// panelManualPipetting
			// 
			this.panelManualPipetting.BackColor = System.Drawing.Color.LavenderBlush;
			this.panelManualPipetting.Controls.Add(this.btnPipettingHome);
			this.panelManualPipetting.Controls.Add(this.label57);
			this.panelManualPipetting.Controls.Add(this.numUpDownPipettingStepSize);
			this.panelManualPipetting.Controls.Add(this.label55);
			this.panelManualPipetting.Controls.Add(this.btnPipettingPumpDown);
			this.panelManualPipetting.Controls.Add(this.btnPipettingPumpUp);
			this.panelManualPipetting.Location = new System.Drawing.Point(453, 40);
			this.panelManualPipetting.Name = "panelManualPipetting";
			this.panelManualPipetting.Size = new System.Drawing.Size(152, 272);
			// 
			// btnPipettingHome
			// 
			this.btnPipettingHome.BackColor = System.Drawing.Color.Thistle;
			drawStyleEnum4 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnPipettingHome.BackColorControl = null;
			this.btnPipettingHome.Blink = 0;
			this.btnPipettingHome.DrawStyle = drawStyleEnum4;
			this.btnPipettingHome.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnPipettingHome.LastControl = null;
			this.btnPipettingHome.Location = new System.Drawing.Point(40, 40);
			keyType4 = MILEDEX.WinCEControls.KeyType.None;
			this.btnPipettingHome.MultipleLines = false;
			this.btnPipettingHome.Name = "btnPipettingHome";
			this.btnPipettingHome.NextControl = null;
			this.btnPipettingHome.NormalImage = null;
			this.btnPipettingHome.PressedImage = null;
			this.btnPipettingHome.RepeatKey = false;
			this.btnPipettingHome.Size = new System.Drawing.Size(80, 30);
			this.btnPipettingHome.TabIndex = 0;
			this.btnPipettingHome.Text = "HOME";
			this.btnPipettingHome.Transparent = false;
			this.btnPipettingHome.Type = keyType4;
			this.btnPipettingHome.Click += new System.EventHandler(this.btnPipettingHome_Click);
			// 
			// label57
			// 
			this.label57.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.label57.Location = new System.Drawing.Point(24, 184);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(96, 20);
			this.label57.Text = "Step size 1/10µL";
			this.label57.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// numUpDownPipettingStepSize
			// 
			this.numUpDownPipettingStepSize.BackColor = System.Drawing.Color.LavenderBlush;
			this.numUpDownPipettingStepSize.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.numUpDownPipettingStepSize.Location = new System.Drawing.Point(16, 208);
			this.numUpDownPipettingStepSize.Maximum = 5000;
			this.numUpDownPipettingStepSize.MaxLength = 32767;
			this.numUpDownPipettingStepSize.Minimum = 1;
			this.numUpDownPipettingStepSize.Name = "numUpDownPipettingStepSize";
			this.numUpDownPipettingStepSize.NextControl = null;
			this.numUpDownPipettingStepSize.ReadOnly = false;
			this.numUpDownPipettingStepSize.RollOver = false;
			this.numUpDownPipettingStepSize.Size = new System.Drawing.Size(120, 56);
			this.numUpDownPipettingStepSize.TabIndex = 2;
			this.numUpDownPipettingStepSize.Text = "sipNumUpDown1";
			this.numUpDownPipettingStepSize.theInputPanel = null;
			this.numUpDownPipettingStepSize.UseBitmap = true;
			this.numUpDownPipettingStepSize.Value = 10;
			// 
			// label55
			// 
			this.label55.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.label55.Location = new System.Drawing.Point(16, 8);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(96, 20);
			this.label55.Text = "Pipetting pump";
			this.label55.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnPipettingPumpDown
			// 
			this.btnPipettingPumpDown.BackColor = System.Drawing.Color.Thistle;
			drawStyleEnum5 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnPipettingPumpDown.BackColorControl = null;
			this.btnPipettingPumpDown.Blink = 0;
			this.btnPipettingPumpDown.DrawStyle = drawStyleEnum5;
			this.btnPipettingPumpDown.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnPipettingPumpDown.LastControl = null;
			this.btnPipettingPumpDown.Location = new System.Drawing.Point(40, 128);
			keyType5 = MILEDEX.WinCEControls.KeyType.None;
			this.btnPipettingPumpDown.MultipleLines = false;
			this.btnPipettingPumpDown.Name = "btnPipettingPumpDown";
			this.btnPipettingPumpDown.NextControl = null;
			this.btnPipettingPumpDown.NormalImage = null;
			this.btnPipettingPumpDown.PressedImage = null;
			this.btnPipettingPumpDown.RepeatKey = false;
			this.btnPipettingPumpDown.Size = new System.Drawing.Size(80, 30);
			this.btnPipettingPumpDown.TabIndex = 4;
			this.btnPipettingPumpDown.Text = "DOWN";
			this.btnPipettingPumpDown.Transparent = false;
			this.btnPipettingPumpDown.Type = keyType5;
			this.btnPipettingPumpDown.Click += new System.EventHandler(this.btnPipettingPumpDown_Click);
			// 
			// btnPipettingPumpUp
			// 
			this.btnPipettingPumpUp.BackColor = System.Drawing.Color.Thistle;
			drawStyleEnum6 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnPipettingPumpUp.BackColorControl = null;
			this.btnPipettingPumpUp.Blink = 0;
			this.btnPipettingPumpUp.DrawStyle = drawStyleEnum6;
			this.btnPipettingPumpUp.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnPipettingPumpUp.LastControl = null;
			this.btnPipettingPumpUp.Location = new System.Drawing.Point(40, 80);
			keyType6 = MILEDEX.WinCEControls.KeyType.None;
			this.btnPipettingPumpUp.MultipleLines = false;
			this.btnPipettingPumpUp.Name = "btnPipettingPumpUp";
			this.btnPipettingPumpUp.NextControl = null;
			this.btnPipettingPumpUp.NormalImage = null;
			this.btnPipettingPumpUp.PressedImage = null;
			this.btnPipettingPumpUp.RepeatKey = false;
			this.btnPipettingPumpUp.Size = new System.Drawing.Size(80, 30);
			this.btnPipettingPumpUp.TabIndex = 5;
			this.btnPipettingPumpUp.Text = "UP";
			this.btnPipettingPumpUp.Transparent = false;
			this.btnPipettingPumpUp.Type = keyType6;
			this.btnPipettingPumpUp.Click += new System.EventHandler(this.btnPipettingPumpUp_Click);
			// 
			// panelManualMotorIdle
			// 
			this.panelManualMotorIdle.BackColor = System.Drawing.Color.LavenderBlush;
			this.panelManualMotorIdle.Controls.Add(this.lblLoopCount);
			this.panelManualMotorIdle.Controls.Add(this.updownLoopCount);
			this.panelManualMotorIdle.Controls.Add(this.btnLoopZ);
			this.panelManualMotorIdle.Controls.Add(this.btnLoopX);
			this.panelManualMotorIdle.Controls.Add(this.btnHomeHatch);
			this.panelManualMotorIdle.Controls.Add(this.btnHomeReagent);
			this.panelManualMotorIdle.Controls.Add(this.btnHomeZ);
			this.panelManualMotorIdle.Controls.Add(this.btnHomeX);
			this.panelManualMotorIdle.Controls.Add(this.btnReset);
			this.panelManualMotorIdle.Controls.Add(this.label53);
			this.panelManualMotorIdle.Controls.Add(this.btnSetIdleRinse);
			this.panelManualMotorIdle.Controls.Add(this.btnSetIdlePipetting);
			this.panelManualMotorIdle.Controls.Add(this.btnSetIdleHatch);
			this.panelManualMotorIdle.Controls.Add(this.btnSetIdleReagent);
			this.panelManualMotorIdle.Controls.Add(this.btnSetIdleZ);
			this.panelManualMotorIdle.Controls.Add(this.btnSetIdleX);
			this.panelManualMotorIdle.Location = new System.Drawing.Point(8, 40);
			this.panelManualMotorIdle.Name = "panelManualMotorIdle";
			this.panelManualMotorIdle.Size = new System.Drawing.Size(274, 272);
			// 
			// lblLoopCount
			// 
			this.lblLoopCount.Location = new System.Drawing.Point(105, 168);
			this.lblLoopCount.Name = "lblLoopCount";
			this.lblLoopCount.Size = new System.Drawing.Size(128, 40);
			this.lblLoopCount.Text = "Loop Count (both X and Z)";
			// 
			// updownLoopCount
			// 
			this.updownLoopCount.BackColor = System.Drawing.Color.LavenderBlush;
			this.updownLoopCount.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.updownLoopCount.Location = new System.Drawing.Point(105, 208);
			this.updownLoopCount.Maximum = 1000;
			this.updownLoopCount.MaxLength = 32767;
			this.updownLoopCount.Minimum = 1;
			this.updownLoopCount.Name = "updownLoopCount";
			this.updownLoopCount.NextControl = null;
			this.updownLoopCount.ReadOnly = false;
			this.updownLoopCount.RollOver = false;
			this.updownLoopCount.Size = new System.Drawing.Size(128, 56);
			this.updownLoopCount.TabIndex = 1;
			this.updownLoopCount.Text = "sipNumUpDown2";
			this.updownLoopCount.theInputPanel = null;
			this.updownLoopCount.UseBitmap = true;
			this.updownLoopCount.Value = 5;
			// 
			// btnLoopZ
			// 
			this.btnLoopZ.BackColor = System.Drawing.Color.PaleVioletRed;
			drawStyleEnum7 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnLoopZ.BackColorControl = null;
			this.btnLoopZ.Blink = 0;
			this.btnLoopZ.DrawStyle = drawStyleEnum7;
			this.btnLoopZ.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnLoopZ.LastControl = null;
			this.btnLoopZ.Location = new System.Drawing.Point(96, 64);
			keyType7 = MILEDEX.WinCEControls.KeyType.None;
			this.btnLoopZ.MultipleLines = false;
			this.btnLoopZ.Name = "btnLoopZ";
			this.btnLoopZ.NextControl = null;
			this.btnLoopZ.NormalImage = null;
			this.btnLoopZ.PressedImage = null;
			this.btnLoopZ.RepeatKey = false;
			this.btnLoopZ.Size = new System.Drawing.Size(80, 24);
			this.btnLoopZ.TabIndex = 2;
			this.btnLoopZ.Text = "Loop Z";
			this.btnLoopZ.Transparent = false;
			this.btnLoopZ.Type = keyType7;
			this.btnLoopZ.Click += new System.EventHandler(this.btnLoopZ_Click);
			// 
			// btnLoopX
			// 
			this.btnLoopX.BackColor = System.Drawing.Color.PaleVioletRed;
			drawStyleEnum8 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnLoopX.BackColorControl = null;
			this.btnLoopX.Blink = 0;
			this.btnLoopX.DrawStyle = drawStyleEnum8;
			this.btnLoopX.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnLoopX.LastControl = null;
			this.btnLoopX.Location = new System.Drawing.Point(96, 32);
			keyType8 = MILEDEX.WinCEControls.KeyType.None;
			this.btnLoopX.MultipleLines = false;
			this.btnLoopX.Name = "btnLoopX";
			this.btnLoopX.NextControl = null;
			this.btnLoopX.NormalImage = null;
			this.btnLoopX.PressedImage = null;
			this.btnLoopX.RepeatKey = false;
			this.btnLoopX.Size = new System.Drawing.Size(80, 24);
			this.btnLoopX.TabIndex = 3;
			this.btnLoopX.Text = "Loop X";
			this.btnLoopX.Transparent = false;
			this.btnLoopX.Type = keyType8;
			this.btnLoopX.Click += new System.EventHandler(this.btnLoopX_Click);
			// 
			// btnHomeHatch
			// 
			this.btnHomeHatch.BackColor = System.Drawing.Color.PaleVioletRed;
			drawStyleEnum9 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnHomeHatch.BackColorControl = null;
			this.btnHomeHatch.Blink = 0;
			this.btnHomeHatch.DrawStyle = drawStyleEnum9;
			this.btnHomeHatch.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnHomeHatch.LastControl = null;
			this.btnHomeHatch.Location = new System.Drawing.Point(182, 128);
			keyType9 = MILEDEX.WinCEControls.KeyType.None;
			this.btnHomeHatch.MultipleLines = false;
			this.btnHomeHatch.Name = "btnHomeHatch";
			this.btnHomeHatch.NextControl = null;
			this.btnHomeHatch.NormalImage = null;
			this.btnHomeHatch.PressedImage = null;
			this.btnHomeHatch.RepeatKey = false;
			this.btnHomeHatch.Size = new System.Drawing.Size(80, 24);
			this.btnHomeHatch.TabIndex = 4;
			this.btnHomeHatch.Text = "Home Hatch";
			this.btnHomeHatch.Transparent = false;
			this.btnHomeHatch.Type = keyType9;
			this.btnHomeHatch.Visible = false;
			// 
			// btnHomeReagent
			// 
			this.btnHomeReagent.BackColor = System.Drawing.Color.PaleVioletRed;
			drawStyleEnum10 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnHomeReagent.BackColorControl = null;
			this.btnHomeReagent.Blink = 0;
			this.btnHomeReagent.DrawStyle = drawStyleEnum10;
			this.btnHomeReagent.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnHomeReagent.LastControl = null;
			this.btnHomeReagent.Location = new System.Drawing.Point(182, 96);
			keyType10 = MILEDEX.WinCEControls.KeyType.None;
			this.btnHomeReagent.MultipleLines = false;
			this.btnHomeReagent.Name = "btnHomeReagent";
			this.btnHomeReagent.NextControl = null;
			this.btnHomeReagent.NormalImage = null;
			this.btnHomeReagent.PressedImage = null;
			this.btnHomeReagent.RepeatKey = false;
			this.btnHomeReagent.Size = new System.Drawing.Size(80, 24);
			this.btnHomeReagent.TabIndex = 5;
			this.btnHomeReagent.Text = "Home Reagent";
			this.btnHomeReagent.Transparent = false;
			this.btnHomeReagent.Type = keyType10;
			this.btnHomeReagent.Visible = false;
			// 
			// btnHomeZ
			// 
			this.btnHomeZ.BackColor = System.Drawing.Color.PaleVioletRed;
			drawStyleEnum11 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnHomeZ.BackColorControl = null;
			this.btnHomeZ.Blink = 0;
			this.btnHomeZ.DrawStyle = drawStyleEnum11;
			this.btnHomeZ.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnHomeZ.LastControl = null;
			this.btnHomeZ.Location = new System.Drawing.Point(182, 64);
			keyType11 = MILEDEX.WinCEControls.KeyType.None;
			this.btnHomeZ.MultipleLines = false;
			this.btnHomeZ.Name = "btnHomeZ";
			this.btnHomeZ.NextControl = null;
			this.btnHomeZ.NormalImage = null;
			this.btnHomeZ.PressedImage = null;
			this.btnHomeZ.RepeatKey = false;
			this.btnHomeZ.Size = new System.Drawing.Size(80, 24);
			this.btnHomeZ.TabIndex = 6;
			this.btnHomeZ.Text = "Home Z";
			this.btnHomeZ.Transparent = false;
			this.btnHomeZ.Type = keyType11;
			this.btnHomeZ.Visible = false;
			// 
			// btnHomeX
			// 
			this.btnHomeX.BackColor = System.Drawing.Color.PaleVioletRed;
			drawStyleEnum12 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnHomeX.BackColorControl = null;
			this.btnHomeX.Blink = 0;
			this.btnHomeX.DrawStyle = drawStyleEnum12;
			this.btnHomeX.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnHomeX.LastControl = null;
			this.btnHomeX.Location = new System.Drawing.Point(182, 32);
			keyType12 = MILEDEX.WinCEControls.KeyType.None;
			this.btnHomeX.MultipleLines = false;
			this.btnHomeX.Name = "btnHomeX";
			this.btnHomeX.NextControl = null;
			this.btnHomeX.NormalImage = null;
			this.btnHomeX.PressedImage = null;
			this.btnHomeX.RepeatKey = false;
			this.btnHomeX.Size = new System.Drawing.Size(80, 24);
			this.btnHomeX.TabIndex = 7;
			this.btnHomeX.Text = "Home X";
			this.btnHomeX.Transparent = false;
			this.btnHomeX.Type = keyType12;
			this.btnHomeX.Visible = false;
			this.btnHomeX.Click += new System.EventHandler(this.btnHomeX_Click);
			// 
			// btnReset
			// 
			this.btnReset.BackColor = System.Drawing.Color.Thistle;
			drawStyleEnum13 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnReset.BackColorControl = null;
			this.btnReset.Blink = 0;
			this.btnReset.DrawStyle = drawStyleEnum13;
			this.btnReset.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnReset.LastControl = null;
			this.btnReset.Location = new System.Drawing.Point(8, 234);
			keyType13 = MILEDEX.WinCEControls.KeyType.None;
			this.btnReset.MultipleLines = false;
			this.btnReset.Name = "btnReset";
			this.btnReset.NextControl = null;
			this.btnReset.NormalImage = null;
			this.btnReset.PressedImage = null;
			this.btnReset.RepeatKey = false;
			this.btnReset.Size = new System.Drawing.Size(80, 30);
			this.btnReset.TabIndex = 8;
			this.btnReset.Text = "RESET ALL";
			this.btnReset.Transparent = false;
			this.btnReset.Type = keyType13;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// label53
			// 
			this.label53.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.label53.Location = new System.Drawing.Point(0, 8);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(96, 20);
			this.label53.Text = "Set motor IDLE";
			this.label53.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnSetIdleRinse
			// 
			this.btnSetIdleRinse.BackColor = System.Drawing.Color.Violet;
			drawStyleEnum14 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetIdleRinse.BackColorControl = null;
			this.btnSetIdleRinse.Blink = 0;
			this.btnSetIdleRinse.DrawStyle = drawStyleEnum14;
			this.btnSetIdleRinse.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnSetIdleRinse.LastControl = null;
			this.btnSetIdleRinse.Location = new System.Drawing.Point(8, 192);
			keyType14 = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetIdleRinse.MultipleLines = false;
			this.btnSetIdleRinse.Name = "btnSetIdleRinse";
			this.btnSetIdleRinse.NextControl = null;
			this.btnSetIdleRinse.NormalImage = null;
			this.btnSetIdleRinse.PressedImage = null;
			this.btnSetIdleRinse.RepeatKey = false;
			this.btnSetIdleRinse.Size = new System.Drawing.Size(80, 24);
			this.btnSetIdleRinse.TabIndex = 10;
			this.btnSetIdleRinse.Text = "Idle Rinse";
			this.btnSetIdleRinse.Transparent = false;
			this.btnSetIdleRinse.Type = keyType14;
			this.btnSetIdleRinse.Click += new System.EventHandler(this.btnSetIdleRinse_Click);
			// 
			// btnSetIdlePipetting
			// 
			this.btnSetIdlePipetting.BackColor = System.Drawing.Color.Violet;
			drawStyleEnum15 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetIdlePipetting.BackColorControl = null;
			this.btnSetIdlePipetting.Blink = 0;
			this.btnSetIdlePipetting.DrawStyle = drawStyleEnum15;
			this.btnSetIdlePipetting.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnSetIdlePipetting.LastControl = null;
			this.btnSetIdlePipetting.Location = new System.Drawing.Point(8, 160);
			keyType15 = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetIdlePipetting.MultipleLines = false;
			this.btnSetIdlePipetting.Name = "btnSetIdlePipetting";
			this.btnSetIdlePipetting.NextControl = null;
			this.btnSetIdlePipetting.NormalImage = null;
			this.btnSetIdlePipetting.PressedImage = null;
			this.btnSetIdlePipetting.RepeatKey = false;
			this.btnSetIdlePipetting.Size = new System.Drawing.Size(80, 24);
			this.btnSetIdlePipetting.TabIndex = 11;
			this.btnSetIdlePipetting.Text = "Idle Pipetting";
			this.btnSetIdlePipetting.Transparent = false;
			this.btnSetIdlePipetting.Type = keyType15;
			this.btnSetIdlePipetting.Click += new System.EventHandler(this.btnSetIdlePipetting_Click);
			// 
			// btnSetIdleHatch
			// 
			this.btnSetIdleHatch.BackColor = System.Drawing.Color.Violet;
			drawStyleEnum16 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetIdleHatch.BackColorControl = null;
			this.btnSetIdleHatch.Blink = 0;
			this.btnSetIdleHatch.DrawStyle = drawStyleEnum16;
			this.btnSetIdleHatch.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnSetIdleHatch.LastControl = null;
			this.btnSetIdleHatch.Location = new System.Drawing.Point(8, 128);
			keyType16 = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetIdleHatch.MultipleLines = false;
			this.btnSetIdleHatch.Name = "btnSetIdleHatch";
			this.btnSetIdleHatch.NextControl = null;
			this.btnSetIdleHatch.NormalImage = null;
			this.btnSetIdleHatch.PressedImage = null;
			this.btnSetIdleHatch.RepeatKey = false;
			this.btnSetIdleHatch.Size = new System.Drawing.Size(80, 24);
			this.btnSetIdleHatch.TabIndex = 12;
			this.btnSetIdleHatch.Text = "Idle Hatch";
			this.btnSetIdleHatch.Transparent = false;
			this.btnSetIdleHatch.Type = keyType16;
			this.btnSetIdleHatch.Click += new System.EventHandler(this.btnSetIdleHatch_Click);
			// 
			// btnSetIdleReagent
			// 
			this.btnSetIdleReagent.BackColor = System.Drawing.Color.Violet;
			drawStyleEnum17 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetIdleReagent.BackColorControl = null;
			this.btnSetIdleReagent.Blink = 0;
			this.btnSetIdleReagent.DrawStyle = drawStyleEnum17;
			this.btnSetIdleReagent.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnSetIdleReagent.LastControl = null;
			this.btnSetIdleReagent.Location = new System.Drawing.Point(8, 96);
			keyType17 = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetIdleReagent.MultipleLines = false;
			this.btnSetIdleReagent.Name = "btnSetIdleReagent";
			this.btnSetIdleReagent.NextControl = null;
			this.btnSetIdleReagent.NormalImage = null;
			this.btnSetIdleReagent.PressedImage = null;
			this.btnSetIdleReagent.RepeatKey = false;
			this.btnSetIdleReagent.Size = new System.Drawing.Size(80, 24);
			this.btnSetIdleReagent.TabIndex = 13;
			this.btnSetIdleReagent.Text = "Idle Reagent";
			this.btnSetIdleReagent.Transparent = false;
			this.btnSetIdleReagent.Type = keyType17;
			this.btnSetIdleReagent.Click += new System.EventHandler(this.btnSetIdleReagent_Click);
			// 
			// btnSetIdleZ
			// 
			this.btnSetIdleZ.BackColor = System.Drawing.Color.Violet;
			drawStyleEnum18 = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetIdleZ.BackColorControl = null;
			this.btnSetIdleZ.Blink = 0;
			this.btnSetIdleZ.DrawStyle = drawStyleEnum18;
			this.btnSetIdleZ.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnSetIdleZ.LastControl = null;
			this.btnSetIdleZ.Location = new System.Drawing.Point(8, 64);
			keyType18 = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetIdleZ.MultipleLines = false;
			this.btnSetIdleZ.Name = "btnSetIdleZ";
			this.btnSetIdleZ.NextControl = null;
			this.btnSetIdleZ.NormalImage = null;
			this.btnSetIdleZ.PressedImage = null;
			this.btnSetIdleZ.RepeatKey = false;
			this.btnSetIdleZ.Size = new System.Drawing.Size(80, 24);
			this.btnSetIdleZ.TabIndex = 14;
			this.btnSetIdleZ.Text = "Idle Z";
			this.btnSetIdleZ.Transparent = false;
			this.btnSetIdleZ.Type = keyType18;
			this.btnSetIdleZ.Click += new System.EventHandler(this.btnSetIdleZ_Click);
			// 
			// btnSetIdleX
			// 
			this.btnSetIdleX.BackColor = System.Drawing.Color.Violet;
			this.btnSetIdleX.BackColorControl = null;
			this.btnSetIdleX.Blink = 0;
			this.btnSetIdleX.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnSetIdleX.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.btnSetIdleX.LastControl = null;
			this.btnSetIdleX.Location = new System.Drawing.Point(8, 32);
			this.btnSetIdleX.MultipleLines = false;
			this.btnSetIdleX.Name = "btnSetIdleX";
			this.btnSetIdleX.NextControl = null;
			this.btnSetIdleX.NormalImage = null;
			this.btnSetIdleX.PressedImage = null;
			this.btnSetIdleX.RepeatKey = false;
			this.btnSetIdleX.Size = new System.Drawing.Size(80, 24);
			this.btnSetIdleX.TabIndex = 15;
			this.btnSetIdleX.Text = "Idle X";
			this.btnSetIdleX.Transparent = false;
			this.btnSetIdleX.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnSetIdleX.Click += new System.EventHandler(this.btnSetIdleX_Click);
			// 
			// chkManualOpenRinseToCannula
			// 
			this.chkManualOpenRinseToCannula.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.chkManualOpenRinseToCannula.Location = new System.Drawing.Point(256, 8);
			this.chkManualOpenRinseToCannula.Name = "chkManualOpenRinseToCannula";
			this.chkManualOpenRinseToCannula.Size = new System.Drawing.Size(216, 20);
			this.chkManualOpenRinseToCannula.TabIndex = 3;
			this.chkManualOpenRinseToCannula.Text = "Open RINSE to CANNULA";
			this.chkManualOpenRinseToCannula.CheckStateChanged += new System.EventHandler(this.chkManualOpenRinseToCannula_CheckStateChanged);
			// 
			// label26
			// 
			this.label26.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label26.Location = new System.Drawing.Point(8, 8);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(136, 16);
			this.label26.Text = "Manual control";
			// 
			// btnClose
			// 
			this.btnClose.BackColorControl = null;
			this.btnClose.Blink = 0;
			this.btnClose.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnClose.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnClose.LastControl = null;
			this.btnClose.Location = new System.Drawing.Point(648, 496);
			this.btnClose.MultipleLines = false;
			this.btnClose.Name = "btnClose";
			this.btnClose.NextControl = null;
			this.btnClose.NormalImage = null;
			this.btnClose.PressedImage = null;
			this.btnClose.RepeatKey = false;
			this.btnClose.Size = new System.Drawing.Size(120, 48);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.Transparent = false;
			this.btnClose.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// pnlSensors
			// 
			this.pnlSensors.BackColor = System.Drawing.Color.Khaki;
			this.pnlSensors.Controls.Add(this.label6);
			this.pnlSensors.Controls.Add(this.btnDisplayValues);
			this.pnlSensors.Controls.Add(this.label34);
			this.pnlSensors.Controls.Add(this.lblSensorStatus);
			this.pnlSensors.Location = new System.Drawing.Point(24, 360);
			this.pnlSensors.Name = "pnlSensors";
			this.pnlSensors.Size = new System.Drawing.Size(608, 112);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.label6.Location = new System.Drawing.Point(8, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 16);
			this.label6.Text = "Sensors";
			// 
			// btnDisplayValues
			// 
			this.btnDisplayValues.BackColor = System.Drawing.Color.CadetBlue;
			this.btnDisplayValues.BackColorControl = null;
			this.btnDisplayValues.Blink = 0;
			this.btnDisplayValues.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnDisplayValues.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnDisplayValues.LastControl = null;
			this.btnDisplayValues.Location = new System.Drawing.Point(368, 64);
			this.btnDisplayValues.MultipleLines = false;
			this.btnDisplayValues.Name = "btnDisplayValues";
			this.btnDisplayValues.NextControl = null;
			this.btnDisplayValues.NormalImage = null;
			this.btnDisplayValues.PressedImage = null;
			this.btnDisplayValues.RepeatKey = false;
			this.btnDisplayValues.Size = new System.Drawing.Size(208, 40);
			this.btnDisplayValues.TabIndex = 1;
			this.btnDisplayValues.Text = "Display Values";
			this.btnDisplayValues.Transparent = false;
			this.btnDisplayValues.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnDisplayValues.Click += new System.EventHandler(this.btnDisplayValues_Click);
			// 
			// label34
			// 
			this.label34.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.label34.Location = new System.Drawing.Point(216, 8);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(360, 16);
			this.label34.Text = "1234 5678 9012 3456 7890 1234 5678 9012";
			this.label34.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSensorStatus
			// 
			this.lblSensorStatus.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblSensorStatus.Location = new System.Drawing.Point(216, 32);
			this.lblSensorStatus.Name = "lblSensorStatus";
			this.lblSensorStatus.Size = new System.Drawing.Size(360, 16);
			this.lblSensorStatus.Text = "0000 0000 0000 0000 0000 0000 0000 0000";
			this.lblSensorStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// FormManualControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(800, 568);
			this.ControlBox = false;
			this.Controls.Add(this.pnlSensors);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.panelManualControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormManualControl";
			this.Text = "FormManualControl";
			this.Load += new System.EventHandler(this.FormManualControl_Load);
			this.GotFocus += new System.EventHandler(this.FormManualControl_GotFocus);
			// Mono raises no GotFocus on a form whose control takes the focus: run it when shown.
			this.VisibleChanged += new System.EventHandler(this.FormManualControl_GotFocus);
			this.panelManualControl.ResumeLayout(false);
			this.panelManualRinse.ResumeLayout(false);
			this.panelManualPipetting.ResumeLayout(false);
			this.panelManualMotorIdle.ResumeLayout(false);
			this.pnlSensors.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		
		/// <summary>
		/// A start/stop notice sets the panel to its Started flag, so a stop disables it; any other
		/// ManualControlRI type leaves the panel as it is.
		/// </summary>
		internal void RunInfo(ManualControlRI ri)
		{
			if (ri is ManualControl_StartStopRI)
			{
				panelManualControl.Enabled = (ri as ManualControl_StartStopRI).Started;
			}
			else if (ri is ManualControl_RequestPerformed)
			{
				panelManualControl.Enabled = true;
			}
		}
		
		
		
		
		private void chkManualOpenRinseToCannula_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Programmatic changes to Checked also raise CheckStateChanged, so they send a valve
			// command too.
			theIViewController.ManualControl_Valve(chkManualOpenRinseToCannula.Checked);
			// Blocks further commands until RunInfo reports the request performed; every command
			// handler below ends the same way.
			panelManualControl.Enabled = false;
		}
		
		private void btnSetIdleX_Click(object sender, System.EventArgs e)
		{
			// Each idle handler differs only in the MotorsEnum value it sends.
			theIViewController.ManualControl_MotorIdle(MotorsEnum.MOTOR_X_AXIS);
			panelManualControl.Enabled = false;
		}
		
		private void btnSetIdleZ_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_MotorIdle(MotorsEnum.MOTOR_Z_AXIS);
			panelManualControl.Enabled = false;
		}
		

		
		private void btnSetIdleReagent_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_MotorIdle(MotorsEnum.MOTOR_REAGENT_WHEEL);
			panelManualControl.Enabled = false;		
		}

		private void btnSetIdleHatch_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_MotorIdle(MotorsEnum.MOTOR_HATCH);
			panelManualControl.Enabled = false;
		}

		
		private void btnSetIdlePipetting_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_MotorIdle(MotorsEnum.MOTOR_PIPETTING_PUMP);
			panelManualControl.Enabled = false;		
		}

		private void btnSetIdleRinse_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_MotorIdle(MotorsEnum.MOTOR_RINSE_PUMP);	
			panelManualControl.Enabled = false;	
		}
		
		
		
		private void btnPipettingPumpUp_Click(object sender, System.EventArgs e)
		{
			// The flag picks the pump (true pipetting, false rinse) and the sign picks direction:
			// Up sends the negated step, so a step value of 10 sends -10 and Down sends 10.
			theIViewController.ManualControl_Syringe(true, -(int)Math.Round(numUpDownPipettingStepSize.Value));
			panelManualControl.Enabled = false;
		}
		
		private void btnPipettingPumpDown_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_Syringe(true, (int)Math.Round(numUpDownPipettingStepSize.Value));
			panelManualControl.Enabled = false;	
		}
		
		private void btnRinsePumpUp_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_Syringe(false, -(int)Math.Round(numUpDownRinseStepSize.Value));
			panelManualControl.Enabled = false;
		}
		
		private void btnRinsePumpDown_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_Syringe(false, (int)Math.Round(numUpDownRinseStepSize.Value));
			panelManualControl.Enabled = false;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// The timer is stopped first so no sensor poll runs after manual control has been
			// ended.
			timer1.Enabled = false;
			theIViewController.ManualControl(false);
			DialogResult = DialogResult.OK;
			this.Hide();
		}

		private void FormManualControl_Load(object sender, System.EventArgs e)
		{
			// The panel starts disabled and stays so until RunInfo receives a start notice with
			// Started true.
			panelManualControl.Enabled = false;
            this.Height = 568;
            this.Top = 0;
			
			// The spinners get the soft input panel here, after construction, because
			// InitializeComponent leaves theInputPanel null.
			numUpDownPipettingStepSize.theInputPanel = inputPanel1;
			numUpDownRinseStepSize.theInputPanel = inputPanel1;
			updownLoopCount.theInputPanel = inputPanel1;
		}

		private void bntHomeRinse_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_SyringeHome(false);
			panelManualControl.Enabled = false;
		}

		private void btnPipettingHome_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_SyringeHome(true);
			panelManualControl.Enabled = false;
		}
		
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_Reset();
			panelManualControl.Enabled = false;
		}

		private void btnHomeX_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_MotorHome(MotorsEnum.MOTOR_X_AXIS);
			panelManualControl.Enabled = false;
		}
		
		/// <summary>
		/// Example: a sensor word of 1 (bit 0 set only) is cleared to 0, then has 32 added, so bit
		/// 5 is printed.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			uint theResult = theIViewController.GetSensors();
			
			System.Text.StringBuilder theSB = new System.Text.StringBuilder();
			
			bool isVialPosOK = ((theResult & VIAL_HOME_POSITION_PATTERN) != 0);
			bool isRackNotOK = ((theResult & RACK_NOT_OK_PATTERN) != 0);

			// Both bits are cleared before being re-added swapped; a word of 33 (both set) comes
			// out as 33 again.
			theResult = theResult & ~RACK_NOT_OK_PATTERN & ~VIAL_HOME_POSITION_PATTERN;// erase the two bits
			if (isVialPosOK)
				theResult += RACK_NOT_OK_PATTERN;
			if (isRackNotOK)
				theResult++;
			
			// Bits are written from 0 upward, so the leftmost character is bit 0, matching the
			// header label; a word of 32 prints "0000 0100 0000 0000 0000 0000 0000 0000".
			for (int i = 0; i < 32; i++)
			{
                // 1 << 31 is negative as an int; widened to long it still masks only bit 31 of the
                // zero-extended word, so the > 0 test holds for that bit.
                if (((long)theResult & (1 << i)) > (long)0)
					theSB.Append("1");
				else
					theSB.Append("0");
				
				if (i % 4 == 3)
					theSB.Append(" ");
				
			}
			
			// Trim drops the space appended after the last group of four.
			lblSensorStatus.Text = theSB.ToString().Trim();
		}

		private void btnDisplayValues_Click(object sender, System.EventArgs e)
		{
			theFormService.DisplayCurrentSensorStatus();
		}
		
		private void btnLoopX_Click(object sender, System.EventArgs e)
		{
			// The same loop count, rounded to an int within 1–1000, serves both Loop X and Loop Z.
			theIViewController.ManualControl_LoopX((int)Math.Round(updownLoopCount.Value));
			panelManualControl.Enabled = false;
		}
		
		private void btnLoopZ_Click(object sender, System.EventArgs e)
		{
			theIViewController.ManualControl_LoopZ((int)Math.Round(updownLoopCount.Value));
			panelManualControl.Enabled = false;
		}
		

		private void FormManualControl_GotFocus(object sender, System.EventArgs e)
		{
			// Not on hiding, which VisibleChanged also reports: Close has just stopped the timer.
			if (!this.Visible) return;
			// Setting Enabled again when it is already true changes nothing, so repeated focus or
			// visibility events are harmless.
			timer1.Enabled = true;
		}
		


	}
}
