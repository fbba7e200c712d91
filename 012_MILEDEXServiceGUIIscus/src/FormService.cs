/*
 * Runs a service screen in which five panels group mechanical, sensor, database, chemical and test
 * actions. Most buttons forward straight to the view controller, and the model decides which
 * panels are usable. Sensor state arrives as one 32-bit word from GetSensors. The masks below
 * decode that word for a one-shot message box, and the timer refreshes a live bit string from it
 * while scanning is switched on. Syringe and cannula replacement are multi-press toggles whose
 * step lives in the button text or a flag, and DisplayRunInfo re-enables the syringe button
 * between steps. Calibration history is turned into per-analyte lines with statistics, which can
 * also be sent to the model's printer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Xml.Serialization;
using System.Text;
using System.IO;

using MILEDEX.Common;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.ViewLibrary.Enumerations;

using MILEDEX.WinCEControls;

namespace MILEDEX.ServiceGUI_Iscus
{
	#region FormService
	/// <summary>
	/// A borderless form with a fixed layout; the constructor gives it its view controller and
	/// model and registers it with that model.
	/// </summary>
	public class FormService : Form
	{
		#region
		/// <summary>
		/// Shown in the status label whenever scanning is off, both at load and after scanning is
		/// stopped.
		/// </summary>
		private const string TXT_NO_SENSOR_SCANNING_ACTIVE = "No sensor scanning active";

		/// <summary>
		/// Single-bit masks for the word returned by GetSensors; for example, 32 is bit 5 and
		/// 0x8000 is bit 15.
		/// </summary>
		private const uint RACK_NOT_OK_PATTERN = 32;
		private const uint VIAL_NOT_OK_PATTERN = 32;
		private const uint X_HOME_POSITION_PATTERN = 2;
		private const uint CANNULA_SENSOR_PATTERN = 0x04;
		private const uint Z_TOP_POSITION_PATTERN = 0x08;

		private const uint RACK_POSITION_SENSOR_PATTERN = 0x10;

		/// <summary>
		/// Bit 0. The live bit string and the message box both swap this bit with bit 5, so
		/// rack-not-OK appears in position 1 and this bit in position 6.
		/// </summary>
		private const uint VIAL_HOME_POSITION_PATTERN = 1;
		private const uint REAGENT_HOME_POSITION_PATTERN = 0x40;
		private const uint POSITION_VIAL1_PATTERN = 0x800;
		private const uint POSITION_VIAL2_PATTERN = 0x1000;
		private const uint POSITION_VIAL3_PATTERN = 0x2000;
		private const uint POSITION_VIAL4_PATTERN = 0x4000;
		private const uint SYRINGE_HOME_POSITION_PATTERN = 0x8000;
		private const uint WASH_BOTTLE_PATTERN = 0x20000;
		private const uint WASTE_BOTTLE_PATTERN = 0x10000;
		private const uint WASH_WASTE_DOOR_SENSOR_PATTERN = 0x40000;
		private const uint WASH_HOME_POSITION_PATTERN = 0x80000;
		private const uint WASH_EMPTY_PATTERN = 0x100000;

		private const uint WASTE_FULL_PATTERN = 0x200000;
		private const uint WASHBIN_EMPTY_PATTERN = 0x400000;
		private const uint UNUSED1_PATTERN = 0x800000;
		private const uint UNUSED2_PATTERN = 0x1000000;

		/// <summary>
		/// Count passed to RequestWash by the "Wash x 10" button.
		/// </summary>
		private const uint TEN_WASHES = 10;
		#endregion

		#region Class variables
		/// <summary>
		/// Every hardware, sensor and database request on this screen goes through this controller.
		/// </summary>
		private IViewController theIViewController;
		/// <summary>
		/// Model supplying the enabled panel flags, the adjust-only syringe flag and the export
		/// writer and status form; its static printer is used for calibration printouts.
		/// </summary>
		private Model_ServiceGUI theModel;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label lblSensorStatus;
		private System.Windows.Forms.Timer tmrCheck;
		private MILEDEX.WinCEControls.ColoredButton btnDisplayValues;
		private System.Windows.Forms.Label label1;
		private MILEDEX.WinCEControls.ColoredButton btnRemoveAllPatientData;
		private System.Windows.Forms.Label label50;
		private MILEDEX.WinCEControls.ColoredButton btnExportDBToSD;
		private System.Windows.Forms.Label label2;
		private MILEDEX.WinCEControls.ColoredButton btnChangeCannula;
		private MILEDEX.WinCEControls.ColoredButton btnReplaceSyringes;
		private MILEDEX.WinCEControls.ColoredButton btnGetCalibrationFactors;
		private MILEDEX.WinCEControls.ColoredButton cbtnViewCurves;
		private MILEDEX.WinCEControls.ColoredButton btnManualControlStartStop;
		private System.Windows.Forms.Label label3;
		private MILEDEX.WinCEControls.ColoredButton btnWash;
		private MILEDEX.WinCEControls.ColoredButton btnWash10;
		private System.Windows.Forms.Label label4;
		private MILEDEX.WinCEControls.ColoredButton btnGotoAllPositions;
		private System.Windows.Forms.Label label44;
		private MILEDEX.WinCEControls.ColoredButton btnMeasureZTriggerEmptyPos;
		private System.Windows.Forms.Label label26;
		private MILEDEX.WinCEControls.SIPNumUpDown sipNumUpDownCalibrationInterval;
		private System.Windows.Forms.Label label5;
		public MILEDEX.WinCEControls.CheckBoxSound cbWasteBottlePresentSensor;
		public MILEDEX.WinCEControls.CheckBoxSound cbWasteFullSensor;
		public MILEDEX.WinCEControls.CheckBoxSound cbWashEmpty;
		public MILEDEX.WinCEControls.CheckBoxSound cbHandle;
		public MILEDEX.WinCEControls.CheckBoxSound cbWashBottlePresentSensor;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel pnlSensors;
		private System.Windows.Forms.Panel pnlDatabase;
		private System.Windows.Forms.Panel pnlMechanical;
		private System.Windows.Forms.Panel pnlChemical;
		private System.Windows.Forms.Panel pnlTests;
		private System.Windows.Forms.Label label53;
		private MILEDEX.WinCEControls.SIPNumUpDown sipNumUpDownSyringeTestIterations;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private MILEDEX.WinCEControls.ColoredButton btnEmptyWashBin;
		private MILEDEX.WinCEControls.ColoredButton btnStartStopSensorCheck;

		/// <summary>
		/// Flipped on each cannula press; the new value goes to ChangeNeedle, so true starts a
		/// replacement and false ends it.
		/// </summary>
		private bool isChangingNeedle;
		/// <summary>
		/// Set by the start/stop button and read on every timer tick; while it is false the tick
		/// makes no GetSensors call.
		/// </summary>
		private bool SensorCheckActive;
		/// <summary>
		/// Created on the first Manual Control press and reused by later presses.
		/// </summary>
		private FormManualControl frmManualControl;
		#endregion
		//==================================================================================
		#region Constructors
		public FormService(IViewController aIViewController, Model_ServiceGUI aModel)
		{
			// Controls must exist before the model is told about the form, because the subscribed
			// handler below sets the panels' Enabled flags.
			InitializeComponent();			
			theIViewController = aIViewController;
			theModel = aModel;
			theModel.FormCreated(this);
			// The model raises this event to change which panels are usable; Load also calls the
			// handler once so the initial state matches the model.
			theModel.OnUpdateEnabledServiceGroups += new Model_ServiceGUI.SimpleEventHandler(UpdateEnabledServiceGroups);
		}
		#endregion
		//==================================================================================
		#region Methods

		#region Constructor and Initializing
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

			#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlSensors = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbWashBottlePresentSensor = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbHandle = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbWashEmpty = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbWasteFullSensor = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbWasteBottlePresentSensor = new MILEDEX.WinCEControls.CheckBoxSound();
            this.btnDisplayValues = new MILEDEX.WinCEControls.ColoredButton();
            this.label34 = new System.Windows.Forms.Label();
            this.lblSensorStatus = new System.Windows.Forms.Label();
            this.btnStartStopSensorCheck = new MILEDEX.WinCEControls.ColoredButton();
            this.tmrCheck = new System.Windows.Forms.Timer();
            this.pnlDatabase = new System.Windows.Forms.Panel();
            this.cbtnViewCurves = new MILEDEX.WinCEControls.ColoredButton();
            this.btnGetCalibrationFactors = new MILEDEX.WinCEControls.ColoredButton();
            this.label50 = new System.Windows.Forms.Label();
            this.btnExportDBToSD = new MILEDEX.WinCEControls.ColoredButton();
            this.btnRemoveAllPatientData = new MILEDEX.WinCEControls.ColoredButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlMechanical = new System.Windows.Forms.Panel();
            this.btnManualControlStartStop = new MILEDEX.WinCEControls.ColoredButton();
            this.btnReplaceSyringes = new MILEDEX.WinCEControls.ColoredButton();
            this.btnChangeCannula = new MILEDEX.WinCEControls.ColoredButton();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlChemical = new System.Windows.Forms.Panel();
            this.btnEmptyWashBin = new MILEDEX.WinCEControls.ColoredButton();
            this.label5 = new System.Windows.Forms.Label();
            this.sipNumUpDownCalibrationInterval = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.label26 = new System.Windows.Forms.Label();
            this.btnWash10 = new MILEDEX.WinCEControls.ColoredButton();
            this.btnWash = new MILEDEX.WinCEControls.ColoredButton();
            this.label3 = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.pnlTests = new System.Windows.Forms.Panel();
            this.label53 = new System.Windows.Forms.Label();
            this.sipNumUpDownSyringeTestIterations = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.btnMeasureZTriggerEmptyPos = new MILEDEX.WinCEControls.ColoredButton();
            this.btnGotoAllPositions = new MILEDEX.WinCEControls.ColoredButton();
            this.label44 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlSensors.SuspendLayout();
            this.pnlDatabase.SuspendLayout();
            this.pnlMechanical.SuspendLayout();
            this.pnlChemical.SuspendLayout();
            this.pnlTests.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSensors
            // 
            this.pnlSensors.BackColor = System.Drawing.Color.Khaki;
            this.pnlSensors.Controls.Add(this.label7);
            this.pnlSensors.Controls.Add(this.label6);
            this.pnlSensors.Controls.Add(this.cbWashBottlePresentSensor);
            this.pnlSensors.Controls.Add(this.cbHandle);
            this.pnlSensors.Controls.Add(this.cbWashEmpty);
            this.pnlSensors.Controls.Add(this.cbWasteFullSensor);
            this.pnlSensors.Controls.Add(this.cbWasteBottlePresentSensor);
            this.pnlSensors.Controls.Add(this.btnDisplayValues);
            this.pnlSensors.Controls.Add(this.label34);
            this.pnlSensors.Controls.Add(this.lblSensorStatus);
            this.pnlSensors.Controls.Add(this.btnStartStopSensorCheck);
            this.pnlSensors.Location = new System.Drawing.Point(272, 8);
            this.pnlSensors.Name = "pnlSensors";
            this.pnlSensors.Size = new System.Drawing.Size(504, 192);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(16, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(152, 20);
            this.label7.Text = "Select to override";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(8, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.Text = "Sensors";
            // 
            // cbWashBottlePresentSensor
            // 
            this.cbWashBottlePresentSensor.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.cbWashBottlePresentSensor.Location = new System.Drawing.Point(16, 168);
            this.cbWashBottlePresentSensor.Name = "cbWashBottlePresentSensor";
            this.cbWashBottlePresentSensor.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbWashBottlePresentSensor.Silent = true;
            this.cbWashBottlePresentSensor.Size = new System.Drawing.Size(256, 20);
            this.cbWashBottlePresentSensor.TabIndex = 2;
            this.cbWashBottlePresentSensor.Text = "Rinsing Fluid bottle present sensor";
            this.cbWashBottlePresentSensor.CheckStateChanged += new System.EventHandler(this.cbWashBottlePresentSensor_CheckStateChanged);
            // 
            // cbHandle
            // 
            this.cbHandle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.cbHandle.Location = new System.Drawing.Point(16, 144);
            this.cbHandle.Name = "cbHandle";
            this.cbHandle.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbHandle.Silent = true;
            this.cbHandle.Size = new System.Drawing.Size(256, 20);
            this.cbHandle.TabIndex = 3;
            this.cbHandle.Text = "Level handle sensor";
            this.cbHandle.CheckStateChanged += new System.EventHandler(this.cbHandle_CheckStateChanged);
            // 
            // cbWashEmpty
            // 
            this.cbWashEmpty.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.cbWashEmpty.Location = new System.Drawing.Point(16, 120);
            this.cbWashEmpty.Name = "cbWashEmpty";
            this.cbWashEmpty.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbWashEmpty.Silent = true;
            this.cbWashEmpty.Size = new System.Drawing.Size(256, 20);
            this.cbWashEmpty.TabIndex = 4;
            this.cbWashEmpty.Text = "Rinsing Fluid bottle empty sensor";
            this.cbWashEmpty.CheckStateChanged += new System.EventHandler(this.cbWashEmpty_CheckStateChanged);
            // 
            // cbWasteFullSensor
            // 
            this.cbWasteFullSensor.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.cbWasteFullSensor.Location = new System.Drawing.Point(16, 96);
            this.cbWasteFullSensor.Name = "cbWasteFullSensor";
            this.cbWasteFullSensor.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbWasteFullSensor.Silent = true;
            this.cbWasteFullSensor.Size = new System.Drawing.Size(256, 20);
            this.cbWasteFullSensor.TabIndex = 5;
            this.cbWasteFullSensor.Text = "Waste full sensor";
            this.cbWasteFullSensor.CheckStateChanged += new System.EventHandler(this.cbWasteFullSensor_CheckStateChanged);
            // 
            // cbWasteBottlePresentSensor
            // 
            this.cbWasteBottlePresentSensor.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.cbWasteBottlePresentSensor.Location = new System.Drawing.Point(16, 72);
            this.cbWasteBottlePresentSensor.Name = "cbWasteBottlePresentSensor";
            this.cbWasteBottlePresentSensor.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbWasteBottlePresentSensor.Silent = true;
            this.cbWasteBottlePresentSensor.Size = new System.Drawing.Size(256, 20);
            this.cbWasteBottlePresentSensor.TabIndex = 6;
            this.cbWasteBottlePresentSensor.Text = "Waste bottle present sensor";
            this.cbWasteBottlePresentSensor.CheckStateChanged += new System.EventHandler(this.cbWasteBottlePresentSensor_CheckStateChanged);
            // 
            // btnDisplayValues
            // 
            this.btnDisplayValues.BackColor = System.Drawing.Color.CadetBlue;
            this.btnDisplayValues.BackColorControl = null;
            this.btnDisplayValues.Blink = 0;
            this.btnDisplayValues.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnDisplayValues.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnDisplayValues.LastControl = null;
            this.btnDisplayValues.Location = new System.Drawing.Point(280, 136);
            this.btnDisplayValues.MultipleLines = false;
            this.btnDisplayValues.Name = "btnDisplayValues";
            this.btnDisplayValues.NextControl = null;
            this.btnDisplayValues.NormalImage = null;
            this.btnDisplayValues.PressedImage = null;
            this.btnDisplayValues.RepeatKey = false;
            this.btnDisplayValues.Size = new System.Drawing.Size(208, 40);
            this.btnDisplayValues.TabIndex = 7;
            this.btnDisplayValues.Text = "Display Values";
            this.btnDisplayValues.Transparent = false;
            this.btnDisplayValues.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnDisplayValues.Click += new System.EventHandler(this.btnDisplayValues_Click);
            // 
            // label34
            // 
            this.label34.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label34.Location = new System.Drawing.Point(136, 8);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(360, 16);
            this.label34.Text = "1234 5678 9012 3456 7890 1234 5678 9012";
            this.label34.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSensorStatus
            // 
            this.lblSensorStatus.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblSensorStatus.Location = new System.Drawing.Point(136, 32);
            this.lblSensorStatus.Name = "lblSensorStatus";
            this.lblSensorStatus.Size = new System.Drawing.Size(360, 16);
            this.lblSensorStatus.Text = "0000 0000 0000 0000 0000 0000 0000 0000";
            this.lblSensorStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnStartStopSensorCheck
            // 
            this.btnStartStopSensorCheck.BackColor = System.Drawing.Color.CadetBlue;
            this.btnStartStopSensorCheck.BackColorControl = null;
            this.btnStartStopSensorCheck.Blink = 0;
            this.btnStartStopSensorCheck.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnStartStopSensorCheck.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnStartStopSensorCheck.LastControl = null;
            this.btnStartStopSensorCheck.Location = new System.Drawing.Point(280, 88);
            this.btnStartStopSensorCheck.MultipleLines = false;
            this.btnStartStopSensorCheck.Name = "btnStartStopSensorCheck";
            this.btnStartStopSensorCheck.NextControl = null;
            this.btnStartStopSensorCheck.NormalImage = null;
            this.btnStartStopSensorCheck.PressedImage = null;
            this.btnStartStopSensorCheck.RepeatKey = false;
            this.btnStartStopSensorCheck.Size = new System.Drawing.Size(208, 40);
            this.btnStartStopSensorCheck.TabIndex = 10;
            this.btnStartStopSensorCheck.Text = "Start Sensor Check";
            this.btnStartStopSensorCheck.Transparent = false;
            this.btnStartStopSensorCheck.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnStartStopSensorCheck.Click += new System.EventHandler(this.btnStartStopSensorCheck_Click);
            // 
            // tmrCheck
            // 
            this.tmrCheck.Enabled = true;
            this.tmrCheck.Tick += new System.EventHandler(this.tmrCheck_Tick);
            // 
            // pnlDatabase
            // 
            this.pnlDatabase.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.pnlDatabase.Controls.Add(this.cbtnViewCurves);
            this.pnlDatabase.Controls.Add(this.btnGetCalibrationFactors);
            this.pnlDatabase.Controls.Add(this.label50);
            this.pnlDatabase.Controls.Add(this.btnExportDBToSD);
            this.pnlDatabase.Controls.Add(this.btnRemoveAllPatientData);
            this.pnlDatabase.Controls.Add(this.label1);
            this.pnlDatabase.Location = new System.Drawing.Point(8, 208);
            this.pnlDatabase.Name = "pnlDatabase";
            this.pnlDatabase.Size = new System.Drawing.Size(256, 288);
            // 
            // cbtnViewCurves
            // 
            this.cbtnViewCurves.BackColor = System.Drawing.Color.CadetBlue;
            this.cbtnViewCurves.BackColorControl = null;
            this.cbtnViewCurves.Blink = 0;
            this.cbtnViewCurves.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.cbtnViewCurves.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.cbtnViewCurves.LastControl = null;
            this.cbtnViewCurves.Location = new System.Drawing.Point(16, 24);
            this.cbtnViewCurves.MultipleLines = false;
            this.cbtnViewCurves.Name = "cbtnViewCurves";
            this.cbtnViewCurves.NextControl = null;
            this.cbtnViewCurves.NormalImage = null;
            this.cbtnViewCurves.PressedImage = null;
            this.cbtnViewCurves.RepeatKey = false;
            this.cbtnViewCurves.Size = new System.Drawing.Size(232, 40);
            this.cbtnViewCurves.TabIndex = 0;
            this.cbtnViewCurves.Text = "View Curves";
            this.cbtnViewCurves.Transparent = false;
            this.cbtnViewCurves.Type = default(MILEDEX.WinCEControls.KeyType);
            this.cbtnViewCurves.Click += new System.EventHandler(this.cbtnViewCurves_Click);
            // 
            // btnGetCalibrationFactors
            // 
            this.btnGetCalibrationFactors.BackColor = System.Drawing.Color.CadetBlue;
            this.btnGetCalibrationFactors.BackColorControl = null;
            this.btnGetCalibrationFactors.Blink = 0;
            this.btnGetCalibrationFactors.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnGetCalibrationFactors.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnGetCalibrationFactors.LastControl = null;
            this.btnGetCalibrationFactors.Location = new System.Drawing.Point(16, 184);
            this.btnGetCalibrationFactors.MultipleLines = false;
            this.btnGetCalibrationFactors.Name = "btnGetCalibrationFactors";
            this.btnGetCalibrationFactors.NextControl = null;
            this.btnGetCalibrationFactors.NormalImage = null;
            this.btnGetCalibrationFactors.PressedImage = null;
            this.btnGetCalibrationFactors.RepeatKey = false;
            this.btnGetCalibrationFactors.Size = new System.Drawing.Size(232, 40);
            this.btnGetCalibrationFactors.TabIndex = 1;
            this.btnGetCalibrationFactors.Text = "Print Calibration Factors";
            this.btnGetCalibrationFactors.Transparent = false;
            this.btnGetCalibrationFactors.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnGetCalibrationFactors.Click += new System.EventHandler(this.btnGetCalibrationFactors_Click);
            // 
            // label50
            // 
            this.label50.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label50.Location = new System.Drawing.Point(24, 80);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(216, 56);
            this.label50.Text = "Export the database to a textfile on an SD-card or USB memory";
            // 
            // btnExportDBToSD
            // 
            this.btnExportDBToSD.BackColor = System.Drawing.Color.CadetBlue;
            this.btnExportDBToSD.BackColorControl = null;
            this.btnExportDBToSD.Blink = 0;
            this.btnExportDBToSD.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnExportDBToSD.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnExportDBToSD.LastControl = null;
            this.btnExportDBToSD.Location = new System.Drawing.Point(16, 144);
            this.btnExportDBToSD.MultipleLines = false;
            this.btnExportDBToSD.Name = "btnExportDBToSD";
            this.btnExportDBToSD.NextControl = null;
            this.btnExportDBToSD.NormalImage = null;
            this.btnExportDBToSD.PressedImage = null;
            this.btnExportDBToSD.RepeatKey = false;
            this.btnExportDBToSD.Size = new System.Drawing.Size(232, 32);
            this.btnExportDBToSD.TabIndex = 3;
            this.btnExportDBToSD.Text = "Export Database to file";
            this.btnExportDBToSD.Transparent = false;
            this.btnExportDBToSD.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnExportDBToSD.Click += new System.EventHandler(this.btnExportDBToSD_Click);
            // 
            // btnRemoveAllPatientData
            // 
            this.btnRemoveAllPatientData.BackColor = System.Drawing.Color.CadetBlue;
            this.btnRemoveAllPatientData.BackColorControl = null;
            this.btnRemoveAllPatientData.Blink = 0;
            this.btnRemoveAllPatientData.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnRemoveAllPatientData.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnRemoveAllPatientData.LastControl = null;
            this.btnRemoveAllPatientData.Location = new System.Drawing.Point(16, 232);
            this.btnRemoveAllPatientData.MultipleLines = false;
            this.btnRemoveAllPatientData.Name = "btnRemoveAllPatientData";
            this.btnRemoveAllPatientData.NextControl = null;
            this.btnRemoveAllPatientData.NormalImage = null;
            this.btnRemoveAllPatientData.PressedImage = null;
            this.btnRemoveAllPatientData.RepeatKey = false;
            this.btnRemoveAllPatientData.Size = new System.Drawing.Size(232, 40);
            this.btnRemoveAllPatientData.TabIndex = 4;
            this.btnRemoveAllPatientData.Text = "Remove all patient data";
            this.btnRemoveAllPatientData.Transparent = false;
            this.btnRemoveAllPatientData.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnRemoveAllPatientData.Click += new System.EventHandler(this.btnRemoveAllPatientData_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Database";
            // 
            // pnlMechanical
            // 
            this.pnlMechanical.BackColor = System.Drawing.Color.LightGray;
            this.pnlMechanical.Controls.Add(this.btnManualControlStartStop);
            this.pnlMechanical.Controls.Add(this.btnReplaceSyringes);
            this.pnlMechanical.Controls.Add(this.btnChangeCannula);
            this.pnlMechanical.Controls.Add(this.label2);
            this.pnlMechanical.Location = new System.Drawing.Point(8, 8);
            this.pnlMechanical.Name = "pnlMechanical";
            this.pnlMechanical.Size = new System.Drawing.Size(256, 192);
            // 
            // btnManualControlStartStop
            // 
            this.btnManualControlStartStop.BackColor = System.Drawing.Color.CadetBlue;
            this.btnManualControlStartStop.BackColorControl = null;
            this.btnManualControlStartStop.Blink = 0;
            this.btnManualControlStartStop.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnManualControlStartStop.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnManualControlStartStop.LastControl = null;
            this.btnManualControlStartStop.Location = new System.Drawing.Point(16, 128);
            this.btnManualControlStartStop.MultipleLines = false;
            this.btnManualControlStartStop.Name = "btnManualControlStartStop";
            this.btnManualControlStartStop.NextControl = null;
            this.btnManualControlStartStop.NormalImage = null;
            this.btnManualControlStartStop.PressedImage = null;
            this.btnManualControlStartStop.RepeatKey = false;
            this.btnManualControlStartStop.Size = new System.Drawing.Size(232, 40);
            this.btnManualControlStartStop.TabIndex = 0;
            this.btnManualControlStartStop.Text = "Manual Control";
            this.btnManualControlStartStop.Transparent = false;
            this.btnManualControlStartStop.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnManualControlStartStop.Click += new System.EventHandler(this.btnManualControlStartStop_Click);
            // 
            // btnReplaceSyringes
            // 
            this.btnReplaceSyringes.BackColor = System.Drawing.Color.CadetBlue;
            this.btnReplaceSyringes.BackColorControl = null;
            this.btnReplaceSyringes.Blink = 0;
            this.btnReplaceSyringes.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnReplaceSyringes.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnReplaceSyringes.LastControl = null;
            this.btnReplaceSyringes.Location = new System.Drawing.Point(16, 80);
            this.btnReplaceSyringes.MultipleLines = false;
            this.btnReplaceSyringes.Name = "btnReplaceSyringes";
            this.btnReplaceSyringes.NextControl = null;
            this.btnReplaceSyringes.NormalImage = null;
            this.btnReplaceSyringes.PressedImage = null;
            this.btnReplaceSyringes.RepeatKey = false;
            this.btnReplaceSyringes.Size = new System.Drawing.Size(232, 40);
            this.btnReplaceSyringes.TabIndex = 1;
            this.btnReplaceSyringes.Text = "Replace Syringes";
            this.btnReplaceSyringes.Transparent = false;
            this.btnReplaceSyringes.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnReplaceSyringes.Click += new System.EventHandler(this.btnReplaceSyringes_Click);
            // 
            // btnChangeCannula
            // 
            this.btnChangeCannula.BackColor = System.Drawing.Color.CadetBlue;
            this.btnChangeCannula.BackColorControl = null;
            this.btnChangeCannula.Blink = 0;
            this.btnChangeCannula.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnChangeCannula.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnChangeCannula.LastControl = null;
            this.btnChangeCannula.Location = new System.Drawing.Point(16, 32);
            this.btnChangeCannula.MultipleLines = false;
            this.btnChangeCannula.Name = "btnChangeCannula";
            this.btnChangeCannula.NextControl = null;
            this.btnChangeCannula.NormalImage = null;
            this.btnChangeCannula.PressedImage = null;
            this.btnChangeCannula.RepeatKey = false;
            this.btnChangeCannula.Size = new System.Drawing.Size(232, 40);
            this.btnChangeCannula.TabIndex = 2;
            this.btnChangeCannula.Text = "Replace Cannula";
            this.btnChangeCannula.Transparent = false;
            this.btnChangeCannula.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnChangeCannula.Click += new System.EventHandler(this.btnChangeCannula_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.Text = "Mechanical";
            // 
            // pnlChemical
            // 
            this.pnlChemical.BackColor = System.Drawing.Color.LightSkyBlue;
            this.pnlChemical.Controls.Add(this.btnEmptyWashBin);
            this.pnlChemical.Controls.Add(this.label5);
            this.pnlChemical.Controls.Add(this.sipNumUpDownCalibrationInterval);
            this.pnlChemical.Controls.Add(this.label26);
            this.pnlChemical.Controls.Add(this.btnWash10);
            this.pnlChemical.Controls.Add(this.btnWash);
            this.pnlChemical.Controls.Add(this.label3);
            this.pnlChemical.Location = new System.Drawing.Point(272, 208);
            this.pnlChemical.Name = "pnlChemical";
            this.pnlChemical.Size = new System.Drawing.Size(256, 288);
            // 
            // btnEmptyWashBin
            // 
            this.btnEmptyWashBin.BackColor = System.Drawing.Color.CadetBlue;
            this.btnEmptyWashBin.BackColorControl = null;
            this.btnEmptyWashBin.Blink = 0;
            this.btnEmptyWashBin.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnEmptyWashBin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEmptyWashBin.LastControl = null;
            this.btnEmptyWashBin.Location = new System.Drawing.Point(32, 116);
            this.btnEmptyWashBin.MultipleLines = false;
            this.btnEmptyWashBin.Name = "btnEmptyWashBin";
            this.btnEmptyWashBin.NextControl = null;
            this.btnEmptyWashBin.NormalImage = null;
            this.btnEmptyWashBin.PressedImage = null;
            this.btnEmptyWashBin.RepeatKey = false;
            this.btnEmptyWashBin.Size = new System.Drawing.Size(216, 40);
            this.btnEmptyWashBin.TabIndex = 6;
            this.btnEmptyWashBin.Text = "Empty Wash Bin";
            this.btnEmptyWashBin.Transparent = false;
            this.btnEmptyWashBin.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnEmptyWashBin.Click += new System.EventHandler(this.btnEmptyWashBin_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 184);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 57);
            this.label5.Text = "Calibration Interval (minutes)";
            // 
            // sipNumUpDownCalibrationInterval
            // 
            this.sipNumUpDownCalibrationInterval.BackColor = System.Drawing.Color.LightSkyBlue;
            this.sipNumUpDownCalibrationInterval.Location = new System.Drawing.Point(128, 172);
            this.sipNumUpDownCalibrationInterval.Maximum = 360;
            this.sipNumUpDownCalibrationInterval.MaxLength = 32767;
            this.sipNumUpDownCalibrationInterval.Minimum = 1;
            this.sipNumUpDownCalibrationInterval.Name = "sipNumUpDownCalibrationInterval";
            this.sipNumUpDownCalibrationInterval.NextControl = null;
            this.sipNumUpDownCalibrationInterval.ReadOnly = false;
            this.sipNumUpDownCalibrationInterval.RollOver = false;
            this.sipNumUpDownCalibrationInterval.Size = new System.Drawing.Size(120, 72);
            this.sipNumUpDownCalibrationInterval.TabIndex = 10;
            this.sipNumUpDownCalibrationInterval.Text = "sipNumUpDown1";
            this.sipNumUpDownCalibrationInterval.theInputPanel = null;
            this.sipNumUpDownCalibrationInterval.UseBitmap = true;
            this.sipNumUpDownCalibrationInterval.Value = 360;
            this.sipNumUpDownCalibrationInterval.ValueChanged += new System.EventHandler(this.sipNumUpDownCalibrationInterval_ValueChanged);
            this.sipNumUpDownCalibrationInterval.Click += new System.EventHandler(this.sipNumUpDownCalibrationInterval_Click);
            // 
            // label26
            // 
            this.label26.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.label26.Location = new System.Drawing.Point(8, 247);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(240, 48);
            this.label26.Text = "Note: Calibration interval does not change the interval when running the normal us" +
                "er interface.";
            // 
            // btnWash10
            // 
            this.btnWash10.BackColor = System.Drawing.Color.CadetBlue;
            this.btnWash10.BackColorControl = null;
            this.btnWash10.Blink = 0;
            this.btnWash10.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnWash10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnWash10.LastControl = null;
            this.btnWash10.Location = new System.Drawing.Point(32, 70);
            this.btnWash10.MultipleLines = false;
            this.btnWash10.Name = "btnWash10";
            this.btnWash10.NextControl = null;
            this.btnWash10.NormalImage = null;
            this.btnWash10.PressedImage = null;
            this.btnWash10.RepeatKey = false;
            this.btnWash10.Size = new System.Drawing.Size(216, 40);
            this.btnWash10.TabIndex = 3;
            this.btnWash10.Text = "Wash x 10";
            this.btnWash10.Transparent = false;
            this.btnWash10.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnWash10.Click += new System.EventHandler(this.btnWash10_Click);
            // 
            // btnWash
            // 
            this.btnWash.BackColor = System.Drawing.Color.CadetBlue;
            this.btnWash.BackColorControl = null;
            this.btnWash.Blink = 0;
            this.btnWash.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnWash.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnWash.LastControl = null;
            this.btnWash.Location = new System.Drawing.Point(32, 24);
            this.btnWash.MultipleLines = false;
            this.btnWash.Name = "btnWash";
            this.btnWash.NextControl = null;
            this.btnWash.NormalImage = null;
            this.btnWash.PressedImage = null;
            this.btnWash.RepeatKey = false;
            this.btnWash.Size = new System.Drawing.Size(216, 40);
            this.btnWash.TabIndex = 4;
            this.btnWash.Text = "Wash";
            this.btnWash.Transparent = false;
            this.btnWash.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnWash.Click += new System.EventHandler(this.btnWash_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(16, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Chemical";
            // 
            // pnlTests
            // 
            this.pnlTests.BackColor = System.Drawing.Color.PeachPuff;
            this.pnlTests.Controls.Add(this.label53);
            this.pnlTests.Controls.Add(this.sipNumUpDownSyringeTestIterations);
            this.pnlTests.Controls.Add(this.btnMeasureZTriggerEmptyPos);
            this.pnlTests.Controls.Add(this.btnGotoAllPositions);
            this.pnlTests.Controls.Add(this.label44);
            this.pnlTests.Controls.Add(this.label4);
            this.pnlTests.Location = new System.Drawing.Point(536, 208);
            this.pnlTests.Name = "pnlTests";
            this.pnlTests.Size = new System.Drawing.Size(240, 288);
            // 
            // label53
            // 
            this.label53.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label53.Location = new System.Drawing.Point(120, 80);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(80, 16);
            this.label53.Text = "Iterations";
            // 
            // sipNumUpDownSyringeTestIterations
            // 
            this.sipNumUpDownSyringeTestIterations.BackColor = System.Drawing.Color.PeachPuff;
            this.sipNumUpDownSyringeTestIterations.Location = new System.Drawing.Point(112, 104);
            this.sipNumUpDownSyringeTestIterations.Maximum = 100;
            this.sipNumUpDownSyringeTestIterations.MaxLength = 32767;
            this.sipNumUpDownSyringeTestIterations.Minimum = 1;
            this.sipNumUpDownSyringeTestIterations.Name = "sipNumUpDownSyringeTestIterations";
            this.sipNumUpDownSyringeTestIterations.NextControl = null;
            this.sipNumUpDownSyringeTestIterations.ReadOnly = false;
            this.sipNumUpDownSyringeTestIterations.RollOver = false;
            this.sipNumUpDownSyringeTestIterations.Size = new System.Drawing.Size(120, 72);
            this.sipNumUpDownSyringeTestIterations.TabIndex = 10;
            this.sipNumUpDownSyringeTestIterations.Text = "sipNumUpDown1";
            this.sipNumUpDownSyringeTestIterations.theInputPanel = null;
            this.sipNumUpDownSyringeTestIterations.UseBitmap = true;
            this.sipNumUpDownSyringeTestIterations.Value = 1;
            // 
            // btnMeasureZTriggerEmptyPos
            // 
            this.btnMeasureZTriggerEmptyPos.BackColor = System.Drawing.Color.CadetBlue;
            this.btnMeasureZTriggerEmptyPos.BackColorControl = null;
            this.btnMeasureZTriggerEmptyPos.Blink = 0;
            this.btnMeasureZTriggerEmptyPos.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnMeasureZTriggerEmptyPos.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.btnMeasureZTriggerEmptyPos.LastControl = null;
            this.btnMeasureZTriggerEmptyPos.Location = new System.Drawing.Point(8, 240);
            this.btnMeasureZTriggerEmptyPos.MultipleLines = false;
            this.btnMeasureZTriggerEmptyPos.Name = "btnMeasureZTriggerEmptyPos";
            this.btnMeasureZTriggerEmptyPos.NextControl = null;
            this.btnMeasureZTriggerEmptyPos.NormalImage = null;
            this.btnMeasureZTriggerEmptyPos.PressedImage = null;
            this.btnMeasureZTriggerEmptyPos.RepeatKey = false;
            this.btnMeasureZTriggerEmptyPos.Size = new System.Drawing.Size(216, 32);
            this.btnMeasureZTriggerEmptyPos.TabIndex = 2;
            this.btnMeasureZTriggerEmptyPos.Text = "MeasureZTriggerEmptyPos";
            this.btnMeasureZTriggerEmptyPos.Transparent = false;
            this.btnMeasureZTriggerEmptyPos.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnMeasureZTriggerEmptyPos.Click += new System.EventHandler(this.btnMeasureZTriggerEmptyPos_Click);
            // 
            // btnGotoAllPositions
            // 
            this.btnGotoAllPositions.BackColor = System.Drawing.Color.CadetBlue;
            this.btnGotoAllPositions.BackColorControl = null;
            this.btnGotoAllPositions.Blink = 0;
            this.btnGotoAllPositions.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnGotoAllPositions.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnGotoAllPositions.LastControl = null;
            this.btnGotoAllPositions.Location = new System.Drawing.Point(8, 184);
            this.btnGotoAllPositions.MultipleLines = false;
            this.btnGotoAllPositions.Name = "btnGotoAllPositions";
            this.btnGotoAllPositions.NextControl = null;
            this.btnGotoAllPositions.NormalImage = null;
            this.btnGotoAllPositions.PressedImage = null;
            this.btnGotoAllPositions.RepeatKey = false;
            this.btnGotoAllPositions.Size = new System.Drawing.Size(216, 40);
            this.btnGotoAllPositions.TabIndex = 3;
            this.btnGotoAllPositions.Text = "Go to all positions";
            this.btnGotoAllPositions.Transparent = false;
            this.btnGotoAllPositions.Type = default(MILEDEX.WinCEControls.KeyType);
            this.btnGotoAllPositions.Click += new System.EventHandler(this.btnGotoAllPositions_Click);
            // 
            // label44
            // 
            this.label44.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.label44.Location = new System.Drawing.Point(16, 24);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(208, 72);
            this.label44.Text = "Note: All vials have to be reinserted after start-up in order to be included in \"" +
                "Go to all positions\". Please remember that the reagents will be contaminated.";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(8, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "Tests";
            // 
            // FormService
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(786, 503);
            this.ControlBox = false;
            this.Controls.Add(this.pnlTests);
            this.Controls.Add(this.pnlChemical);
            this.Controls.Add(this.pnlMechanical);
            this.Controls.Add(this.pnlDatabase);
            this.Controls.Add(this.pnlSensors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormService";
            this.Text = "FormService";
            this.Load += new System.EventHandler(this.FormService_Load);
            this.pnlSensors.ResumeLayout(false);
            this.pnlDatabase.ResumeLayout(false);
            this.pnlMechanical.ResumeLayout(false);
            this.pnlChemical.ResumeLayout(false);
            this.pnlTests.ResumeLayout(false);
            this.ResumeLayout(false);

		}
			#endregion
		#endregion
		//==================================================================================
		#region Public methods
		private void UpdateEnabledServiceGroups()
		{
			// Each panel takes its flag from the model's array, indexed by the ServiceGroups
			// value; disabling a panel disables every control inside it.
			pnlMechanical.Enabled = theModel.enabledServiceGroups[(int)Model_ServiceGUI.ServiceGroups.Mechanical];
			pnlSensors.Enabled = theModel.enabledServiceGroups[(int)Model_ServiceGUI.ServiceGroups.Sensors];
			pnlDatabase.Enabled = theModel.enabledServiceGroups[(int)Model_ServiceGUI.ServiceGroups.Database];
			pnlChemical.Enabled = theModel.enabledServiceGroups[(int)Model_ServiceGUI.ServiceGroups.Chemical];
			pnlTests.Enabled = theModel.enabledServiceGroups[(int)Model_ServiceGUI.ServiceGroups.Tests];
		}

		/// <summary>
		/// Three-press cycle keyed on the button text: start a replacement, end replacement and
		/// begin adjusting, then end adjusting.
		/// </summary>
		private void ReplaceSyringes_Step()
		{
			// The button is disabled before the controller call, and only DisplayRunInfo enables
			// it again. If the call returns false, the text stays as it was and the button stays
			// disabled until run info arrives.
			btnReplaceSyringes.Enabled = false;
			if (btnReplaceSyringes.Text == "End Adjust Syringes")
			{
				// Third press: ends the adjust step and restores the starting text so the next
				// press begins a new cycle.
				if (theIViewController.ReplaceSyringes(true, false))
				{
					btnReplaceSyringes.Text = "Replace Syringes";
					return;
				}
			}
			else if (btnReplaceSyringes.Text == "End Replace Syringes")
			{
				// Second press: ReplaceSyringes(true, false) moves on to the adjust step.
				if (theIViewController.ReplaceSyringes(true, false))
				{
					btnReplaceSyringes.Text = "End Adjust Syringes";
					return;
				}
			}
			else
			{
				// First press, or any unexpected text: starts a full replacement. Clearing
				// adjustSyringesOnly lets DisplayRunInfo enable the button in the waiting states.
				if (theIViewController.ReplaceSyringes(false, false))
				{
					theModel.adjustSyringesOnly = false;
					btnReplaceSyringes.Text = "End Replace Syringes";
					return;
				}
			}
		}

		internal void DisplayRunInfo(MILEDEX.RunInformation.RunInfo theRunInfo)
		{
			// Only syringe-replacement run info changes this form; every other RunInfo type is
			// ignored.
			if (theRunInfo is ReplaceSyringeRI)
			{
				switch ((theRunInfo as ReplaceSyringeRI).State)
				{
					case ReplaceSyringeRI.ReplacementState.rsCancelled:
					btnReplaceSyringes.Enabled = false;
					break;

					case ReplaceSyringeRI.ReplacementState.waitFluidBottles:
					// In the two states that wait for the operator, the button is usable only
					// during a full replacement, not an adjust-only one. Cancelled,
					// waitNewFluidwasteBottles and waitDone keep it disabled, and completed
					// enables it.
					btnReplaceSyringes.Enabled = !theModel.adjustSyringesOnly;
					break;

					case ReplaceSyringeRI.ReplacementState.waitNewFluidwasteBottles:
					btnReplaceSyringes.Enabled = false;
					break;

					case ReplaceSyringeRI.ReplacementState.waitNewLevelDetectorCannula:
					btnReplaceSyringes.Enabled = !theModel.adjustSyringesOnly;
					break;

					case ReplaceSyringeRI.ReplacementState.waitDone:
					btnReplaceSyringes.Enabled = false;
					break;

					case ReplaceSyringeRI.ReplacementState.completed:
					btnReplaceSyringes.Enabled = true;
					break;
				}
			}
		}

		/// <summary>
		/// Reads the sensor word once and shows each decoded bit as True or False. Item numbers are
		/// the bit index plus one, with bits 0 and 5 swapped to match the live bit string. For
		/// example, 0x20021 shows items 1, 6 and 18 as True. Items 8 to 15 print labels only.
		/// </summary>
		internal void DisplayCurrentSensorStatus()
		{
			uint sensorValues = theIViewController.GetSensors();

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("1. Rack Not OK = ");
			sb.Append((((sensorValues & RACK_NOT_OK_PATTERN) !=0)? true : false).ToString() + "\r\n");
			sb.Append("2. Motor X Home = ");
			sb.Append((((sensorValues & X_HOME_POSITION_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("3. Cannula Sensor = ");
			sb.Append((((sensorValues & CANNULA_SENSOR_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("4. Motor Z Top = ");
			sb.Append((((sensorValues & Z_TOP_POSITION_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("5. Reagent Rack = ");
			sb.Append((((sensorValues & RACK_POSITION_SENSOR_PATTERN) !=0)? true : false).ToString() + "\r\n");
			sb.Append("6. Hatch home position = ");
			sb.Append((((sensorValues & VIAL_HOME_POSITION_PATTERN) != 0) ? true : false).ToString() + "\r\n");
			sb.Append("7. Reagent home position = ");
			sb.Append((((sensorValues & REAGENT_HOME_POSITION_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("8." + "\r\n");
			sb.Append("9." + "\r\n");
			sb.Append("10." + "\r\n");
			sb.Append("11." + "\r\n");

			sb.Append("12. Not used" + "\r\n");
			sb.Append("13. Not used" + "\r\n");
			sb.Append("14. Not used" + "\r\n");
			sb.Append("15. Not used" + "\r\n");

			sb.Append("16. Syringe empty = ");
			sb.Append((((sensorValues & SYRINGE_HOME_POSITION_PATTERN) !=0)? true : false).ToString() + "\r\n");

			sb.Append("17. Waste Bottle = ");
			sb.Append((((sensorValues & WASTE_BOTTLE_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("18. Wash Bottle = ");
			sb.Append((((sensorValues & WASH_BOTTLE_PATTERN) !=0)  ? true : false).ToString() + "\r\n");
			sb.Append("19. Wash/waste handle sensor = ");
			sb.Append((((sensorValues & WASH_WASTE_DOOR_SENSOR_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("20. Wash Home Position = ");
			sb.Append((((sensorValues & WASH_HOME_POSITION_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("21. Wash bottle empty = ");
			sb.Append((((sensorValues & WASH_EMPTY_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("22. Waste Full= ");
			sb.Append((((sensorValues & WASTE_FULL_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("23. Wash bin empty= ");
			// The test is written inverted, but a set bit still gives True, as on the other lines.
			sb.Append((((sensorValues & WASHBIN_EMPTY_PATTERN) == 0) ? false : true).ToString() + "\r\n");
			sb.Append("24. Unused 1 = ");
			sb.Append((((sensorValues & UNUSED1_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			sb.Append("25. Unused 2 = ");
			sb.Append((((sensorValues & UNUSED2_PATTERN) !=0) ? true : false).ToString() + "\r\n");
			MessageBox.Show(sb.ToString(), "Binary In");
		}


		#endregion
		//==================================================================================
		#region EventHandlers
		private void btnStartStopSensorCheck_Click(object sender, System.EventArgs e)
		{
			// Only the flag changes here; the timer keeps ticking either way and simply skips the
			// sensor read while the flag is off.
			SensorCheckActive = !SensorCheckActive;					
			if (SensorCheckActive)
			{
				btnStartStopSensorCheck.Text = "Stop Sensor Scanning";
			}
			else
			{
				btnStartStopSensorCheck.Text = "Start Sensor Scanning";
				// Replaces the last bit string so that old sensor values are not left on screen
				// once scanning stops.
				lblSensorStatus.Text = TXT_NO_SENSOR_SCANNING_ACTIVE;
			}
		}

		private void btnRemoveAllPatientData_Click(object sender, System.EventArgs e)
		{
			// Only an explicit Yes deletes anything; No and Cancel both leave the data alone.
			if (FormYesNo.ShowDialog("Do you want to remove all patient data?", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
			{
				theIViewController.RemoveAllPatientData();
			}
		}

		private void btnChangeCannula_Click(object sender, System.EventArgs e)
		{
			isChangingNeedle = !isChangingNeedle;
			// The rack code currently entered in the model is passed along on both the start and
			// the end call.
			theIViewController.ChangeNeedle(isChangingNeedle, theModel.CurrentlyEnteredRackCode);
			if (isChangingNeedle)
			{
				btnChangeCannula.Text = "End Replace Cannula";
			}
			else if (!isChangingNeedle)
			{
				btnChangeCannula.Text = "Replace Cannula";
			}
		}

		private void btnReplaceSyringes_Click(object sender, System.EventArgs e)
		{
			ReplaceSyringes_Step();
		}

		private void btnExportDBToSD_Click(object sender, System.EventArgs e)
		{
			// This local variable shadows the field with the same reference.
			Model_ServiceGUI theModel = this.theModel as Model_ServiceGUI;

			try
			{
				// While the model still holds a status form, a press here does nothing.
				if (theModel.theFormStatus == null)
				{
					System.DateTime theDateTime = System.DateTime.Now;
					// Date and time parts are not zero-padded, so a time of 9:05:07 gives
					// "_9_5_7".
					string fileName = string.Format("DBExport_{0}-{1}-{2}_{3}_{4}_{5}.txt", 
										theDateTime.Year, theDateTime.Month, theDateTime.Day,
										theDateTime.Hour, theDateTime.Minute, theDateTime.Second);
					string dbPath;
					// \Hard Disk\ is used when it exists and is labelled USB memory. Otherwise
					// \SDMEM\ is used without an existence check, and if CreateText then throws,
					// the catch below reports it.
					if (System.IO.Directory.Exists(@"\Hard Disk\"))
					{
						dbPath = System.IO.Path.Combine(@"\Hard Disk\", fileName);
						theModel.mediaString = "USB memory";
					}
					else
					{
						dbPath = System.IO.Path.Combine(@"\SDMEM\", fileName);
						theModel.mediaString = "SD-card";
					}

					if (FormYesNo.ShowDialog(
						"Do you want to export the database to the " + theModel.mediaString + " (text file, " + dbPath + ", with xml-format)?", 
						MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
					{
						lock (this)
						{
							// The writer is stored on the model for the export started by
							// StartSendDatabaseToSD below.
							theModel.swSaveDbToSdCard = System.IO.File.CreateText(dbPath);
						}

						// Cancel on the status form is routed to the model's
						// SendDatabaseToServerCancel. Storing the form also makes later presses
						// skip the export until the model clears it.
						theModel.theFormStatus = new FormStatus(0, new EventHandler(theModel.SendDatabaseToServerCancel));
						theModel.theFormStatus.Show();
						theModel.theFormStatus.Text = "Submitting Result";
						theModel.theFormStatus.Update();
						theModel.StartSendDatabaseToSD();
					}
				}
			}
			catch
			{
				// Any exception in the block, including a failed file creation, ends up at this
				// single message.
				FormYesNo.ShowDialog("Failed. Check that you have inserted a writeable media.");
			}
		}

		private void btnWash_Click(object sender, System.EventArgs e)
		{
			// A single wash; the next handler requests TEN_WASHES through an overload.
			theIViewController.RequestWash(false);
		}

		private void cbtnViewCurves_Click(object sender, EventArgs e)
		{
			FormServiceGraph FormServiceGraph = new FormServiceGraph(theIViewController);
			FormServiceGraph.Show();
		}

		private void btnWash10_Click(object sender, System.EventArgs e)
		{
			theIViewController.RequestWash(TEN_WASHES, false);
		}

		private void btnManualControlStartStop_Click(object sender, System.EventArgs e)
		{			
			// Running work packages are aborted before the controller is switched into manual
			// control.
			theIViewController.AbortRunningWorkPackages();
			
			theIViewController.ManualControl(true);

			// The manual-control form is built and registered with the model only once; after that
			// it is just shown again.
			if (frmManualControl == null)
			{
				frmManualControl = new FormManualControl(this);
				theModel.FormCreated(frmManualControl);
				frmManualControl.theIViewController = theIViewController;
			}
			frmManualControl.Show();
		}

		private void btnGotoAllPositions_Click(object sender, System.EventArgs e)
		{
			// Iteration count comes from the spinner, which the designer limits to 1 to 100.
			theIViewController.RunGotoAllPositions(Convert.ToUInt32(sipNumUpDownSyringeTestIterations.Value));
		}

		private void btnMeasureZTriggerEmptyPos_Click(object sender, System.EventArgs e)
		{
			theIViewController.MeasureZTriggerEmptyPos();
		}

		/// <summary>
		/// Builds the calibration report as a list of text lines and, when doPrint is true, sends
		/// matching lines to the model's printer. It returns null if anything throws, and by then
		/// some lines may already have been printed.
		/// </summary>
		ArrayList PrintCalibrationData(bool doPrint)
		{
			double[] result = null, absorption = null, blank = null;
			DateTime[] time = null;
			bool[] calibrationValid = null;
			CalibrationOutcome[] calibrationOutcome = null;

			ArrayList intermediaryResult = new ArrayList();

			try
			{
				bool anythingAlreadyPrinted = false;
				bool calibrationsPresent = false;



				// Calibrations count as present once any status entry has an analyte code; the
				// cassette branch below can also set this flag.
				ArrayList calibrations = theIViewController.GetCalibrationStatus(out anythingAlreadyPrinted);

				for (int i=0; i<calibrations.Count; i++)
				{
					if ((calibrations[i] as CalibrationStatus).AnalyteCode != null)
					{
						calibrationsPresent = true;
						break;
					}
				}

				string reagentCassetteCode = theIViewController.CurrentReagentSetCode();
				// A non-empty cassette code produces a header with the code in groups of three and
				// forces the per-analyte section on.
				if ((reagentCassetteCode != null) && (reagentCassetteCode.Length>0))
				{
					if (doPrint)
					{
						Model_ServiceGUI.thePrinter.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points10);
					}
					intermediaryResult.Add("Calibrations:");
					if (doPrint)
					{
						Model_ServiceGUI.thePrinter.PrintLine("Calibrations:");
						Model_ServiceGUI.thePrinter.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points8);
					}

					{
						// For example, "123456789" becomes "123 456 789". A code shorter than nine
						// characters throws, and the method then returns null.
						reagentCassetteCode = reagentCassetteCode.Substring(0,3) + " " + reagentCassetteCode.Substring(3,3) + " " + reagentCassetteCode.Substring(6,3);
						intermediaryResult.Add(string.Format("Reagent Cassette: {0}",reagentCassetteCode));
						if (doPrint)
						{
							Model_ServiceGUI.thePrinter.PrintLine(string.Format("Reagent Cassette: {0}",reagentCassetteCode));
						}

						calibrationsPresent = true;

					}
				}
				else if (calibrationsPresent)
				{
					if (doPrint)
					{
						Model_ServiceGUI.thePrinter.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points10);
					}
					intermediaryResult.Add("Calibrations:");
					if (doPrint)
					{
						Model_ServiceGUI.thePrinter.PrintLine("Calibrations:");
						Model_ServiceGUI.thePrinter.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points8);
					}
					reagentCassetteCode = "Custom";

					intermediaryResult.Add(string.Format("Reagent Cassette: {0}",reagentCassetteCode));
					if (doPrint)
					{
						Model_ServiceGUI.thePrinter.PrintLine(string.Format("Reagent Cassette: {0}",reagentCassetteCode));
					}
				}



				// If there is neither a cassette code nor any calibration, the report holds only
				// the closing separator and blank lines.
				if (calibrationsPresent)
				{

					string[] analyteCodes = theIViewController.GetAllAnalyteCodes();
					foreach (string analyteCode in analyteCodes)
					{
						int backgroundLimit = 0;
						int controlIntervalSizeLimit = 0;
						
						theIViewController.GetCalibrationFactors(analyteCode, 
							out result, out absorption, out blank, 
							out time, 
							out calibrationValid, 
							out calibrationOutcome, 
							out backgroundLimit, 
							out controlIntervalSizeLimit);

						// An analyte with no results and both limits at zero is skipped entirely.
						if (result.Length + backgroundLimit + controlIntervalSizeLimit>0)
						{
							double averageResult = 0;
							double averageResultSquared = 0;
							int countForAverageResult = 0;
							int rejectedPoints = 0;

							intermediaryResult.Add("_______________________________");
							intermediaryResult.Add(string.Format("Analyte: {0}", analyteCode));
							if (doPrint)
							{
								Model_ServiceGUI.thePrinter.PrintLine("________________________________");
								
								Model_ServiceGUI.thePrinter.PrintLine(string.Format("Analyte: {0}", analyteCode));
								
							}

							if (result.Length>0)
							{

								string prevDay = "";
								string thisDay = "";
								string formatA = "f3";

								for (int i=0; i<result.Length; i++)
								{
									formatA = "f3";
									// Uses two decimals when any of the three values is 10 or
									// more, and three otherwise; for example, 12.3456 prints as
									// "12.35".
									if ((result[i]>=10)||(absorption[i]>=10)||(blank[i]>=10))
									{
										formatA = "f2";
									}
									thisDay = time[i].ToString("yyMMdd");
									// A yyMMdd header line is added whenever the date differs from
									// the previous entry's date.
									if (thisDay != prevDay)
									{
										prevDay = thisDay;
										intermediaryResult.Add(thisDay + ":");
										if (doPrint)
										{
											Model_ServiceGUI.thePrinter.PrintLine(thisDay + ":");
										}
									}

									string formatedLine;
									if (calibrationValid[i])
									{
										formatedLine =  string.Format("{0} {1} ({2}+{3})", 
											time[i].ToString("HH:mm"), 
											double.IsNaN(result[i])?"*???*":result[i].ToString(formatA),
											double.IsNaN(absorption[i])?"*???*":absorption[i].ToString(formatA), 
											double.IsNaN(blank[i])?"*???*":blank[i].ToString(formatA));
									}

									else
									{
										// An invalid calibration leaves the result column blank;
										// the format string skips {1}, so only absorption and
										// blank are shown.
										formatedLine =  string.Format("{0}       ({2}+{3})", 
											time[i].ToString("HH:mm"), 
											double.IsNaN(result[i])?"*???*":result[i].ToString(formatA),
											double.IsNaN(absorption[i])?"*???*":absorption[i].ToString(formatA), 
											double.IsNaN(blank[i])?"*???*":blank[i].ToString(formatA));
									}

									// Only valid results that are not NaN feed the average and
									// standard deviation, and countForAverageResult becomes the CL
									// figure below.
									if ((calibrationValid[i]) && (!double.IsNaN(result[i])))
									{
										averageResult += result[i];
										averageResultSquared += result[i]*result[i];
										countForAverageResult++;
									}

									//first case: no error encountered for this calibration
									if (calibrationOutcome[i] == CalibrationOutcome.Approved)
									{
										intermediaryResult.Add(formatedLine);
										if(doPrint)
											Model_ServiceGUI.thePrinter.PrintLine(formatedLine);

									}

									else
									{
										//counts number of failed calibrations
										if ((calibrationOutcome[i] == CalibrationOutcome.InitialAbsorbanceTooHigh) ||(calibrationOutcome[i] == CalibrationOutcome.CalibrationFactorTooHigh))
										{
											rejectedPoints += 1;
										}
										
										intermediaryResult.Add(formatedLine + " " + calibrationOutcome[i].ToString());
										if (doPrint)
											Model_ServiceGUI.thePrinter.PrintLine(" " + calibrationOutcome[i].ToString());
									}
								}

								double resultStDev;
								// Average of the counted results; for example, results 1.0 and 3.0
								// give sum 4, sum of squares 10, count 2, and an average of 2.
								double ave = averageResult/countForAverageResult;
								if (countForAverageResult<2)
								{
									resultStDev = 0;
								}
								else
								{
									// Sample standard deviation from the running sums; the example
									// above gives sqrt((2*10-16)/2/1) = 1.414.
									resultStDev = Math.Sqrt((countForAverageResult*averageResultSquared - averageResult*averageResult)/countForAverageResult/(countForAverageResult-1));
								}
								// Expressed as a percentage of the average, so the example prints
								// StDev% = 70.71%.
								resultStDev = (resultStDev/ave)*100;

								{
									string printline = string.Format("Av. = {0,1:f3}, StDev% = {1,1:f2}%", ave, resultStDev);
									intermediaryResult.Add("");
									intermediaryResult.Add(printline);
									intermediaryResult.Add("");
									if (doPrint)
									{
										Model_ServiceGUI.thePrinter.PrintLine("");
										Model_ServiceGUI.thePrinter.PrintLine(printline);
										Model_ServiceGUI.thePrinter.PrintLine("");
									}
								}
							}

							string printline2;

							// BL and CI are the limits from GetCalibrationFactors; CL is the
							// number of counted results, followed by the total number of results
							// in brackets.
							printline2 = string.Format("BL: {0}, CI: {1}, CL: {2} ({3})",
								backgroundLimit, 
								controlIntervalSizeLimit, 
								countForAverageResult, 
								result.Length);

							intermediaryResult.Add(printline2);
							if (doPrint)
							{
								Model_ServiceGUI.thePrinter.PrintLine(printline2);
							}

							double totalRejectedB;
							double totalRejectedC;
							// BCI is CI minus twice the counted results, and BB is BL minus the
							// number of results plus the rejected points. For example, BL 20 with
							// 8 results and 1 rejected gives BB 13 (65.00%).
							totalRejectedB = controlIntervalSizeLimit - 2 * countForAverageResult;
							totalRejectedC = backgroundLimit - result.Length + rejectedPoints;

							string printline3;

							printline3 = string.Format("BB: {0} ({1,4:f2}%), BCI: {2} ({3,4:f2}%)",
								totalRejectedC,
								100 * totalRejectedC / backgroundLimit,
								totalRejectedB,
								100 * totalRejectedB / controlIntervalSizeLimit);

							intermediaryResult.Add(printline3);
							intermediaryResult.Add("");
							if (doPrint)
							{
								Model_ServiceGUI.thePrinter.PrintLine(printline3);
								Model_ServiceGUI.thePrinter.PrintLine("");
							}
						}
					}
				}


				intermediaryResult.Add("_______________________________");
				if (doPrint)
				{
					// The printer also gets six blank lines after the final separator.
					Model_ServiceGUI.thePrinter.PrintLine("_______________________________");
					Model_ServiceGUI.thePrinter.PrintLine("");
					Model_ServiceGUI.thePrinter.PrintLine("");
					Model_ServiceGUI.thePrinter.PrintLine("");
					Model_ServiceGUI.thePrinter.PrintLine("");
					Model_ServiceGUI.thePrinter.PrintLine("");
					Model_ServiceGUI.thePrinter.PrintLine("");
				}
				intermediaryResult.Add("");
				intermediaryResult.Add("");
				return intermediaryResult;
			}
			catch {}

			return null;
		}

		private void btnGetCalibrationFactors_Click(object sender, System.EventArgs e)
		{
			// The returned list is not used; this button only prints.
			PrintCalibrationData(true);			
		}

		private void tmrCheck_Tick(object sender, System.EventArgs e)
		{
			if (SensorCheckActive)
			{
				// The sensor word is read only while scanning is on; the file and folder checks
				// below run on every tick.
				uint sensorStatus = theIViewController.GetSensors();

				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				// Swap the first sensor bit and the "Rack not OK" bit

				bool rackPosition = ((sensorStatus & VIAL_HOME_POSITION_PATTERN) != 0);
				bool rackNotOK = ((sensorStatus & RACK_NOT_OK_PATTERN) != 0);

				// Clear the two sensors from the sensor status word
				sensorStatus &= ~VIAL_HOME_POSITION_PATTERN;
				// Both bits are cleared first, so the additions below act like setting a bit and
				// cannot carry into other bits.
				sensorStatus &= ~RACK_NOT_OK_PATTERN;

				if (rackPosition)
					sensorStatus += RACK_NOT_OK_PATTERN;

				if (rackNotOK)
					sensorStatus ++;

				// Bit 0 comes first, with a space after every fourth bit, to line up under the
				// "1234 5678 ..." header label. For example, 0x20 gives "0000 0100 0000 ...". Trim
				// drops the final space.
				for (int i=0; i<32; i++)
				{
					if ((sensorStatus & (1 << i)) > 0)
					{
						sb.Append("1");
					}
					else
					{
						sb.Append("0");
					}
					if (i%4 == 3) sb.Append(" ");
				}

				lblSensorStatus.Text = sb.ToString().Trim();
			}

			// A file occupying either media path is deleted.
			if (File.Exists(@"\Hard Disk\"))
			{
				File.Delete(@"\Hard Disk\");
			}

			if (File.Exists(@"\SDMEM\"))
			{
				File.Delete(@"\SDMEM\");
			}


			if (System.IO.Directory.Exists(@"\Hard Disk\"))
			{
				System.IO.DirectoryInfo hardDiskInfo = new System.IO.DirectoryInfo(@"\Hard Disk\");

				// If the media is not Storage Card 
				if (!hardDiskInfo.Attributes.Equals(System.IO.FileAttributes.Directory | System.IO.FileAttributes.Temporary))
				{
					// A mounted card reports Directory|Temporary; only a folder with exactly the
					// Directory attribute is removed. Delete fails on a non-empty folder, and that
					// failure is swallowed.
					if (hardDiskInfo.Attributes.Equals(System.IO.FileAttributes.Directory))
					{
						try
						{
							System.IO.Directory.Delete(@"\Hard Disk\");
						}
						catch {}
					}
				}
			}

			if (System.IO.Directory.Exists(@"\SDMEM\"))
			{
				System.IO.DirectoryInfo sdMemInfo = new System.IO.DirectoryInfo(@"\SDMEM\");

				// If the media is not Storage Card 
				if (!sdMemInfo.Attributes.Equals(System.IO.FileAttributes.Directory | System.IO.FileAttributes.Temporary))
				{
					if (sdMemInfo.Attributes.Equals(System.IO.FileAttributes.Directory ))
					{
						try
						{
							System.IO.Directory.Delete(@"\SDMEM\");
							// This message appears only after the plain \SDMEM\ folder has been
							// removed.
							FormYesNo.ShowDialog(string.Format("Please re-insert SD-card", new object[]{}));
						}
						catch {}
					}
				}
			}

		}

		private void cbWasteBottlePresentSensor_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Each sensor checkbox forwards its checked state as the override for one sensor, so
			// unchecking a box passes false.
			theIViewController.OverrideSensor(SensorEnum.WasteBottlePresent, cbWasteBottlePresentSensor.Checked);
		}

		private void cbWasteFullSensor_CheckStateChanged(object sender, System.EventArgs e)
		{
			theIViewController.OverrideSensor(SensorEnum.WasteFull, cbWasteFullSensor.Checked);
		}

		private void cbWashEmpty_CheckStateChanged(object sender, System.EventArgs e)
		{
			theIViewController.OverrideSensor(SensorEnum.Wash_empty, cbWashEmpty.Checked);
		}

		private void cbHandle_CheckStateChanged(object sender, System.EventArgs e)
		{
			theIViewController.OverrideSensor(SensorEnum.Wash_Waste_Door, cbHandle.Checked);
		}

		private void cbWashBottlePresentSensor_CheckStateChanged(object sender, System.EventArgs e)
		{
			theIViewController.OverrideSensor(SensorEnum.WashBottlePresent, cbWashBottlePresentSensor.Checked);
		}

		private void btnDisplayValues_Click(object sender, System.EventArgs e)
		{
			DisplayCurrentSensorStatus();
		}

		private void FormService_Load(object sender, System.EventArgs e)
		{
			// On load, scanning is shown as off and the panel states are taken from the model.
			lblSensorStatus.Text = TXT_NO_SENSOR_SCANNING_ACTIVE;
			UpdateEnabledServiceGroups();

			// Hidden at load, so its click handler cannot be reached from the screen.
			btnMeasureZTriggerEmptyPos.Visible = false;

			// Both spinners get the form's input panel here, because the designer leaves
			// theInputPanel null.
			this.sipNumUpDownCalibrationInterval.theInputPanel = inputPanel1;
			this.sipNumUpDownSyringeTestIterations.theInputPanel = inputPanel1;
		}

		private void sipNumUpDownCalibrationInterval_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The spinner value (1 to 360 minutes) becomes a TimeSpan in minutes; any
				// exception from the controller is ignored.
				theIViewController.SetTemporaryCalibrationInterval(new System.TimeSpan(0, (int)sipNumUpDownCalibrationInterval.Value, 0));
			}
			catch {}
		}

		private void sipNumUpDownCalibrationInterval_Click(object sender, System.EventArgs e)
		{
		}

		private void btnEmptyWashBin_Click(object sender, System.EventArgs e)
		{
			// Passed straight to the controller with no confirmation.
			theIViewController.RequestEmptyWashBin();
		}

		#endregion
		//==================================================================================
		#endregion
		//==================================================================================
	}
	#endregion
}
