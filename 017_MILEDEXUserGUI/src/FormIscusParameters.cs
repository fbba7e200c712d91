/*
 * Implements a tabbed settings form with nine pages: chart scaling, units, catheters, printing,
 * sound, network, SD card, vial type and quality control. The constructor builds every control
 * through InitializeComponent, then keeps the FormInitial it is given, which supplies localized
 * strings. StopClose checks the chart range and the normal range and stores whether closing must
 * be blocked. ConflictingPortNumber warns when the log would go to the same host and port as the
 * result data. Both read the current values of the form's numeric and text boxes.
 */
using System;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using MILEDEX.Common;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.UserGUI
{
	public partial class FormIscusParameters : FormWithTryAction, IForscusForms
	{
		#region Member variables
		/// <summary>
		/// The form passed to the constructor; ConflictingPortNumber reads its LocRM to get the
		/// localized warning text.
		/// </summary>
		private FormInitial formInitial;
		private System.Windows.Forms.ImageList imageList1;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonReturn;
		/// <summary>
		/// Holds the nine tab pages in the order InitializeComponent adds them, starting on the
		/// scaling page at index 0.
		/// </summary>
		private MILEDEX.WinCEControls.TabControlSound tabControl1;
		private System.Windows.Forms.TabPage tabPageScaling;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel9;
		private System.Windows.Forms.Label lblInstruction;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel2;
		private MILEDEX.WinCEControls.TransparentPanel panelNormalInterval;
		internal MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxNormalIntervalMax;
		internal MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxNormalIntervalMin;
		/// <summary>
		/// StopClose requires YMin to be strictly below YMax; the normal interval boxes above only
		/// need Min not above Max.
		/// </summary>
		internal MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxYMin;
		internal MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxYMax;
		private System.Windows.Forms.Label labelNormalIntervalMin;
		private System.Windows.Forms.Label labelNormalIntervalMax;
		internal MILEDEX.WinCEControls.CheckBoxSound checkBoxUseNormalInterval;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxCatheters;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxAnalytes;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn cbTimeScale;
		private System.Windows.Forms.Label labelAnalyte;
		private System.Windows.Forms.Label labelCatheter;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonPrint;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label labelYMin;
		private System.Windows.Forms.Label labelYMax;
		private System.Windows.Forms.Label labelYMinUnit;
		private System.Windows.Forms.Label labelYMaxUnit;
		private System.Windows.Forms.Label labelYAxisScale;
		private System.Windows.Forms.TabPage tabPageUnits;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel4;
		private MILEDEX.WinCEControls.ListBoxOwnerDrawn listBoxAnalytes;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxSoundUnit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TabPage tabPageCatheters;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel5;
		private MILEDEX.WinCEControls.ListBoxOwnerDrawn listBoxCatheterLocations;
		internal MILEDEX.WinCEControls.SIPTextBox sipTextBoxEdit;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonAdd;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonDelete;
		private System.Windows.Forms.TabPage tabPagePrinting;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel10;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel11;
		private MILEDEX.WinCEControls.CheckBoxSound checkBoxSoundAutomaticPrintOut;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonPrintAll;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel8;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel7;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxSoundDailyPrintTimeMinute;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxSoundDailyPrintTimeHour;
		private System.Windows.Forms.RadioButton rbPM;
		private System.Windows.Forms.RadioButton rbAM;
		private System.Windows.Forms.TabPage tabPageSound;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel12;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel15;
		private MILEDEX.WinCEControls.CheckBoxSound cbLockAnalysisPositions;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel3;
		private MILEDEX.WinCEControls.CheckBoxSound cbUseSIP;
		private MILEDEX.WinCEControls.CheckBoxSound checkBoxSound;
		private MILEDEX.WinCEControls.CheckBoxSound cbOutsideNormalIntervalIndicator;
		private MILEDEX.WinCEControls.CheckBoxSound cbTrendReminder;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelSoundChoices;
		private MILEDEX.WinCEControls.RadioButtonSound radioButtonSoundMenuPopSound;
		private MILEDEX.WinCEControls.RadioButtonSound radioButtonSoundMenuSelSound;
		private System.Windows.Forms.TabPage tabPageNetwork;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel16;
		internal MILEDEX.WinCEControls.SIPTextBox tbNetworkStorage;
		internal MILEDEX.WinCEControls.CheckBoxSound cbNetworkStorage;
		internal MILEDEX.WinCEControls.CheckBoxSound checkBoxSendLog;
		internal MILEDEX.WinCEControls.TransparentPanel panelRemoteLogHost;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Integer-only box limited to 1025..65535, with 14000 as the default;
		/// ConflictingPortNumber casts its double Value to int before comparing.
		/// </summary>
		internal MILEDEX.WinCEControls.SIPNumericBox sipTextBoxRemoteLogPort;
		internal MILEDEX.WinCEControls.SIPTextBox sipTextBoxRemoteLogHost;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelIP;
		private MILEDEX.WinCEControls.TransparentPanel panelRemoteDataHost;
		private System.Windows.Forms.Label label5;
		internal MILEDEX.WinCEControls.SIPNumericBox sipTextBoxRemoteDataPort;
		internal MILEDEX.WinCEControls.SIPTextBox sipTextBoxRemoteDataHost;
		private System.Windows.Forms.Label label1;
		private MILEDEX.WinCEControls.RadioButtonSound rbXML;
		private System.Windows.Forms.Label label8;
		private MILEDEX.WinCEControls.RadioButtonSound rbMiledexExt;
		private MILEDEX.WinCEControls.RadioButtonSound rbASTM;
		internal MILEDEX.WinCEControls.CheckBoxSound checkBoxSendData;
		private System.Windows.Forms.TabPage tabPageSDCard;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel17;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonStoreSettings;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonLoadSettings;
		private System.Windows.Forms.Label labelStoreOnSD;
		private System.Windows.Forms.Panel panelLanguages;
		private System.Windows.Forms.RadioButton radioButtonDE;
		private System.Windows.Forms.RadioButton radioButtonDEAT;
		private System.Windows.Forms.RadioButton radioButtonDELU;
		private System.Windows.Forms.RadioButton radioButtonES;
		private System.Windows.Forms.RadioButton radioButtonFR;
		private System.Windows.Forms.RadioButton radioButtonIT;
		private System.Windows.Forms.RadioButton radioButtonDK;
		private System.Windows.Forms.RadioButton radioButtonNL;
		private System.Windows.Forms.RadioButton radioButtonSV;
		private System.Windows.Forms.RadioButton radioButtonEN;
		private System.Windows.Forms.Panel panelApplications;
		private System.Windows.Forms.ComboBox comboBoxApplications;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label labelLoadFromSD;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelMountSD;
		private System.Windows.Forms.Label labelEnterSD;
		private System.Windows.Forms.TabPage tabPageVialType;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel1;
		private MILEDEX.WinCEControls.VialIndicator viMicrovial;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel6;
		private MILEDEX.WinCEControls.SIPNumUpDown udMultipleSampleInjections;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel7;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel13;
		private MILEDEX.WinCEControls.VialIndicator viETH;
		private MILEDEX.WinCEControls.VialIndicator viChromacol;
		private MILEDEX.WinCEControls.TransparentLabel lblETH;
		private MILEDEX.WinCEControls.TransparentLabel lblChromacol;
		private MILEDEX.WinCEControls.TransparentLabel lblMicrovial;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel4;
		private MILEDEX.WinCEControls.CheckBoxSound cbUseVialID;
		private MILEDEX.WinCEControls.CheckBoxSound cbMultipleSampleInjections;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel20;
		private MILEDEX.WinCEControls.RadioButtonSound rbAnalysisOrderTime;
		private MILEDEX.WinCEControls.RadioButtonSound rbAnalysisOrderNormal;
		private MILEDEX.WinCEControls.RadioButtonSound rbAnalysisOrderRandom;
		private System.Windows.Forms.TabPage tabPageQA;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel18;
		private MILEDEX.WinCEControls.SIPNumUpDown udCalibrationinterval;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel12;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel10;
		private MILEDEX.WinCEControls.ColoredButton btnRunAutoControlNow;
		private MILEDEX.WinCEControls.CheckBoxSound cbRunAfterCalibration;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel5;
		private MILEDEX.WinCEControls.CheckBoxSound cbRunAtReagentChange;
		private MILEDEX.WinCEControls.TransparentPanel pnlRunEveryXHour;
		private MILEDEX.WinCEControls.SIPNumUpDown udHours;
		private MILEDEX.WinCEControls.TransparentLabel lblHour;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel9;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private bool isPrepared;
		private ParameterCatheter[,] parameterCatheter;
		private ParameterAnalyte[] parameterAnalyte;
		private bool isReturnDirty;
		private bool catheterAddedOrDeleted = false;
		private bool InitialSoundSetting;
		private string ClickFile;
		private bool settingAttribute = false;
		private string PATIENT_DATA_DEVICE;
		private string PATIENT_DATA_DIR;
		private string selectedSubDir = "";
		private bool RemoteHostChanged;
		private bool RemoteLogChanged;
		private bool temporaryCLIAOpened;
		/// <summary>
		/// The remote data client the core has, read when the form is activated.
		/// </summary>
		private string remoteClient;
		/// <summary>
		/// Data port that pairs with remoteClient; ConflictingPortNumber falls back to it when
		/// checkBoxSendData is unchecked.
		/// </summary>
		private int port;
		private ExportProtocolEnum eProt;
		#endregion

		/// <summary>
		/// InitializeComponent creates coloredButtonReturn, so it must run before the Focus call.
		/// </summary>
		public FormIscusParameters(FormInitial f)
		{
			InitializeComponent();
			formInitial = f;
			this.coloredButtonReturn.Focus();
		}

		public void SetLabel()
		{
		}

		#region StopClose
		/// <summary>
		/// Result of the last StopClose call that had a box; a call with a null box returns it
		/// unchanged.
		/// </summary>
		private bool _stopClose = false;
		/// <summary>
		/// Tells whether closing must be blocked because a chart or normal range is inverted. With
		/// a null box nothing is checked and the last stored result is returned. Otherwise the flag
		/// is rebuilt from the current box values; with doSetAttributes only an edit to one box of
		/// the inverted pair raises it.
		/// </summary>
		private bool StopClose(SIPNumericBox snb, bool doSetAttributes)
		{
			if (snb == null)
			{
				return (_stopClose);
			}
			// Cleared before both checks, so a pair that has been corrected no longer blocks
			// closing.
			_stopClose = false;

			// The chart range needs YMin strictly below YMax.
			if (sipNumericBoxYMin.Value >= sipNumericBoxYMax.Value)
			{
				// Example: YMin 50 and YMax 50 count as inverted. With doSetAttributes set, the
				// flag is raised only if the edited box is YMin or YMax, not if it is a normal
				// interval box. Without doSetAttributes, any inversion raises it.
				if (!doSetAttributes || (snb == sipNumericBoxYMax) || (snb == sipNumericBoxYMin))
				{
					_stopClose = true;
				}
			}

			// The normal range may have equal bounds. Only Min above Max blocks.
			if (sipNumericBoxNormalIntervalMin.Value > sipNumericBoxNormalIntervalMax.Value)
			{
				// Example: Min 10 and Max 10 pass, while Min 11 and Max 10 block.
				if (!doSetAttributes || (snb == sipNumericBoxNormalIntervalMax) || (snb == sipNumericBoxNormalIntervalMin))
				{
					_stopClose = true;
				}
			}
			// The same value is kept in _stopClose for later null-box calls.
			return _stopClose;
		}
		#endregion

		/// <summary>
		/// The log must not go to the host and port that take the result data: the data host and
		/// port are those entered when data is sent, else those the core has.
		/// </summary>
		private bool ConflictingPortNumber()
		{
			// If the log is not sent, no conflict is possible and no dialog is shown.
			if (!checkBoxSendLog.Checked)
			{
				return false;
			}
			// Default comparison target: the data host and port the core has.
			string dataHost = remoteClient;
			int dataPort = port;
			// When data sending is on, the values typed on this page replace the core's values.
			if (checkBoxSendData.Checked)
			{
				dataHost = sipTextBoxRemoteDataHost.Text;
				dataPort = (int)sipTextBoxRemoteDataPort.Value;
			}
			// Hosts are compared after Trim and ToUpper, so " Lab-PC" matches "lab-pc". A null
			// fallback host never conflicts, and the hosts must match and the ports be equal to
			// count as a conflict.
			if (dataHost == null || dataHost.Trim().ToUpper() != sipTextBoxRemoteLogHost.Text.Trim().ToUpper()
				|| dataPort != (int)sipTextBoxRemoteLogPort.Value)
			{
				return false;
			}
			// The warning is shown here, so callers only need to act on the returned true.
			FormYesNo.ShowDialog(formInitial.LocRM.GetString("strConflictingPortNumber"));
			return true;
		}

		/// <summary>
		/// Creates every control and suspends layout while it sets them up. Text, positions and
		/// images come from the form's resources. It sets value ranges: normal interval 0..100000,
		/// YMin up to 99999, ports 1025..65535, injections 1..50, calibration interval 1..12 and
		/// hours 1..72. Most edit controls are wired to SetDirtyOnEvent, and NextControl links
		/// chain the focus order. Layout is resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIscusParameters));
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.coloredButtonReturn = new MILEDEX.WinCEControls.ColoredButton();
			this.tabControl1 = new MILEDEX.WinCEControls.TabControlSound();
			this.tabPageScaling = new System.Windows.Forms.TabPage();
			this.transparentPanel9 = new MILEDEX.WinCEControls.TransparentPanel();
			this.lblInstruction = new System.Windows.Forms.Label();
			this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentPanel2 = new MILEDEX.WinCEControls.TransparentPanel();
			this.panelNormalInterval = new MILEDEX.WinCEControls.TransparentPanel();
			this.sipNumericBoxNormalIntervalMax = new MILEDEX.WinCEControls.SIPNumericBox();
			this.sipNumericBoxNormalIntervalMin = new MILEDEX.WinCEControls.SIPNumericBox();
			this.sipNumericBoxYMin = new MILEDEX.WinCEControls.SIPNumericBox();
			this.sipNumericBoxYMax = new MILEDEX.WinCEControls.SIPNumericBox();
			this.labelNormalIntervalMin = new System.Windows.Forms.Label();
			this.labelNormalIntervalMax = new System.Windows.Forms.Label();
			this.checkBoxUseNormalInterval = new MILEDEX.WinCEControls.CheckBoxSound();
			this.comboBoxCatheters = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.comboBoxAnalytes = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.cbTimeScale = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.labelAnalyte = new System.Windows.Forms.Label();
			this.labelCatheter = new System.Windows.Forms.Label();
			this.coloredButtonPrint = new MILEDEX.WinCEControls.ColoredButton();
			this.label9 = new System.Windows.Forms.Label();
			this.labelYMin = new System.Windows.Forms.Label();
			this.labelYMax = new System.Windows.Forms.Label();
			this.labelYMinUnit = new System.Windows.Forms.Label();
			this.labelYMaxUnit = new System.Windows.Forms.Label();
			this.labelYAxisScale = new System.Windows.Forms.Label();
			this.tabPageUnits = new System.Windows.Forms.TabPage();
			this.transparentPanel4 = new MILEDEX.WinCEControls.TransparentPanel();
			this.listBoxAnalytes = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
			this.comboBoxSoundUnit = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tabPageCatheters = new System.Windows.Forms.TabPage();
			this.transparentPanel5 = new MILEDEX.WinCEControls.TransparentPanel();
			this.listBoxCatheterLocations = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
			this.sipTextBoxEdit = new MILEDEX.WinCEControls.SIPTextBox();
			this.coloredButtonAdd = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonDelete = new MILEDEX.WinCEControls.ColoredButton();
			this.tabPagePrinting = new System.Windows.Forms.TabPage();
			this.transparentPanel10 = new MILEDEX.WinCEControls.TransparentPanel();
			this.transparentPanel11 = new MILEDEX.WinCEControls.TransparentPanel();
			this.checkBoxSoundAutomaticPrintOut = new MILEDEX.WinCEControls.CheckBoxSound();
			this.coloredButtonPrintAll = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentLabel8 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel7 = new MILEDEX.WinCEControls.TransparentLabel();
			this.comboBoxSoundDailyPrintTimeMinute = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
			this.comboBoxSoundDailyPrintTimeHour = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.rbPM = new System.Windows.Forms.RadioButton();
			this.rbAM = new System.Windows.Forms.RadioButton();
			this.tabPageSound = new System.Windows.Forms.TabPage();
			this.transparentPanel12 = new MILEDEX.WinCEControls.TransparentPanel();
			this.transparentPanel15 = new MILEDEX.WinCEControls.TransparentPanel();
			this.cbLockAnalysisPositions = new MILEDEX.WinCEControls.CheckBoxSound();
			this.transparentPanel3 = new MILEDEX.WinCEControls.TransparentPanel();
			this.cbUseSIP = new MILEDEX.WinCEControls.CheckBoxSound();
			this.checkBoxSound = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbOutsideNormalIntervalIndicator = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbTrendReminder = new MILEDEX.WinCEControls.CheckBoxSound();
			this.transparentPanelSoundChoices = new MILEDEX.WinCEControls.TransparentPanel();
			this.radioButtonSoundMenuPopSound = new MILEDEX.WinCEControls.RadioButtonSound();
			this.radioButtonSoundMenuSelSound = new MILEDEX.WinCEControls.RadioButtonSound();
			this.tabPageNetwork = new System.Windows.Forms.TabPage();
			this.transparentPanel16 = new MILEDEX.WinCEControls.TransparentPanel();
			this.tbNetworkStorage = new MILEDEX.WinCEControls.SIPTextBox();
			this.cbNetworkStorage = new MILEDEX.WinCEControls.CheckBoxSound();
			this.checkBoxSendLog = new MILEDEX.WinCEControls.CheckBoxSound();
			this.panelRemoteLogHost = new MILEDEX.WinCEControls.TransparentPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.sipTextBoxRemoteLogPort = new MILEDEX.WinCEControls.SIPNumericBox();
			this.sipTextBoxRemoteLogHost = new MILEDEX.WinCEControls.SIPTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labelIP = new System.Windows.Forms.Label();
			this.panelRemoteDataHost = new MILEDEX.WinCEControls.TransparentPanel();
			this.label5 = new System.Windows.Forms.Label();
			this.sipTextBoxRemoteDataPort = new MILEDEX.WinCEControls.SIPNumericBox();
			this.sipTextBoxRemoteDataHost = new MILEDEX.WinCEControls.SIPTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.rbXML = new MILEDEX.WinCEControls.RadioButtonSound();
			this.label8 = new System.Windows.Forms.Label();
			this.rbMiledexExt = new MILEDEX.WinCEControls.RadioButtonSound();
			this.rbASTM = new MILEDEX.WinCEControls.RadioButtonSound();
			this.checkBoxSendData = new MILEDEX.WinCEControls.CheckBoxSound();
			this.tabPageSDCard = new System.Windows.Forms.TabPage();
			this.transparentPanel17 = new MILEDEX.WinCEControls.TransparentPanel();
			this.coloredButtonStoreSettings = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonLoadSettings = new MILEDEX.WinCEControls.ColoredButton();
			this.labelStoreOnSD = new System.Windows.Forms.Label();
			this.panelLanguages = new System.Windows.Forms.Panel();
			this.radioButtonDE = new System.Windows.Forms.RadioButton();
			this.radioButtonDEAT = new System.Windows.Forms.RadioButton();
			this.radioButtonDELU = new System.Windows.Forms.RadioButton();
			this.radioButtonES = new System.Windows.Forms.RadioButton();
			this.radioButtonFR = new System.Windows.Forms.RadioButton();
			this.radioButtonIT = new System.Windows.Forms.RadioButton();
			this.radioButtonDK = new System.Windows.Forms.RadioButton();
			this.radioButtonNL = new System.Windows.Forms.RadioButton();
			this.radioButtonSV = new System.Windows.Forms.RadioButton();
			this.radioButtonEN = new System.Windows.Forms.RadioButton();
			this.panelApplications = new System.Windows.Forms.Panel();
			this.comboBoxApplications = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.labelLoadFromSD = new System.Windows.Forms.Label();
			this.transparentPanelMountSD = new MILEDEX.WinCEControls.TransparentPanel();
			this.labelEnterSD = new System.Windows.Forms.Label();
			this.tabPageVialType = new System.Windows.Forms.TabPage();
			this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
			this.viMicrovial = new MILEDEX.WinCEControls.VialIndicator();
			this.transparentLabel6 = new MILEDEX.WinCEControls.TransparentLabel();
			this.udMultipleSampleInjections = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.transparentPanel7 = new MILEDEX.WinCEControls.TransparentPanel();
			this.transparentPanel13 = new MILEDEX.WinCEControls.TransparentPanel();
			this.viETH = new MILEDEX.WinCEControls.VialIndicator();
			this.viChromacol = new MILEDEX.WinCEControls.VialIndicator();
			this.lblETH = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblChromacol = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblMicrovial = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel4 = new MILEDEX.WinCEControls.TransparentLabel();
			this.cbUseVialID = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbMultipleSampleInjections = new MILEDEX.WinCEControls.CheckBoxSound();
			this.transparentLabel20 = new MILEDEX.WinCEControls.TransparentLabel();
			this.rbAnalysisOrderTime = new MILEDEX.WinCEControls.RadioButtonSound();
			this.rbAnalysisOrderNormal = new MILEDEX.WinCEControls.RadioButtonSound();
			this.rbAnalysisOrderRandom = new MILEDEX.WinCEControls.RadioButtonSound();
			this.tabPageQA = new System.Windows.Forms.TabPage();
			this.transparentPanel18 = new MILEDEX.WinCEControls.TransparentPanel();
			this.udCalibrationinterval = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.transparentLabel12 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel10 = new MILEDEX.WinCEControls.TransparentLabel();
			this.btnRunAutoControlNow = new MILEDEX.WinCEControls.ColoredButton();
			this.cbRunAfterCalibration = new MILEDEX.WinCEControls.CheckBoxSound();
			this.transparentLabel5 = new MILEDEX.WinCEControls.TransparentLabel();
			this.cbRunAtReagentChange = new MILEDEX.WinCEControls.CheckBoxSound();
			this.pnlRunEveryXHour = new MILEDEX.WinCEControls.TransparentPanel();
			this.udHours = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.lblHour = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel9 = new MILEDEX.WinCEControls.TransparentLabel();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.tabControl1.SuspendLayout();
			this.tabPageScaling.SuspendLayout();
			this.transparentPanel9.SuspendLayout();
			this.transparentPanel2.SuspendLayout();
			this.panelNormalInterval.SuspendLayout();
			this.tabPageUnits.SuspendLayout();
			this.transparentPanel4.SuspendLayout();
			this.tabPageCatheters.SuspendLayout();
			this.transparentPanel5.SuspendLayout();
			this.tabPagePrinting.SuspendLayout();
			this.transparentPanel10.SuspendLayout();
			this.tabPageSound.SuspendLayout();
			this.transparentPanel15.SuspendLayout();
			this.transparentPanelSoundChoices.SuspendLayout();
			this.tabPageNetwork.SuspendLayout();
			this.transparentPanel16.SuspendLayout();
			this.panelRemoteLogHost.SuspendLayout();
			this.panelRemoteDataHost.SuspendLayout();
			this.tabPageSDCard.SuspendLayout();
			this.transparentPanel17.SuspendLayout();
			this.panelLanguages.SuspendLayout();
			this.panelApplications.SuspendLayout();
			this.transparentPanelMountSD.SuspendLayout();
			this.tabPageVialType.SuspendLayout();
			this.transparentPanel1.SuspendLayout();
			this.tabPageQA.SuspendLayout();
			this.transparentPanel18.SuspendLayout();
			this.pnlRunEveryXHour.SuspendLayout();
			this.SuspendLayout();
            // 
            // imageList1
            // 
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            // 
            // coloredButtonReturn
            // 
            resources.ApplyResources(this.coloredButtonReturn, "coloredButtonReturn");
            this.coloredButtonReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonReturn.BackColorControl = null;
            this.coloredButtonReturn.Blink = 0;
            this.coloredButtonReturn.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonReturn.LastControl = null;
            this.coloredButtonReturn.MultipleLines = false;
            this.coloredButtonReturn.Name = "coloredButtonReturn";
            this.coloredButtonReturn.NextControl = null;
            this.coloredButtonReturn.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.NormalImage")));
            this.coloredButtonReturn.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.PressedImage")));
            this.coloredButtonReturn.RepeatKey = false;
            this.coloredButtonReturn.TabStop = false;
            this.coloredButtonReturn.Transparent = true;
            this.coloredButtonReturn.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
            this.coloredButtonReturn.Click += new System.EventHandler(this.coloredButtonReturn_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPageScaling);
            this.tabControl1.Controls.Add(this.tabPageUnits);
            this.tabControl1.Controls.Add(this.tabPageCatheters);
            this.tabControl1.Controls.Add(this.tabPagePrinting);
            this.tabControl1.Controls.Add(this.tabPageSound);
            this.tabControl1.Controls.Add(this.tabPageNetwork);
            this.tabControl1.Controls.Add(this.tabPageSDCard);
            this.tabControl1.Controls.Add(this.tabPageVialType);
            this.tabControl1.Controls.Add(this.tabPageQA);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageScaling
            // 
            resources.ApplyResources(this.tabPageScaling, "tabPageScaling");
            this.tabPageScaling.Controls.Add(this.transparentPanel9);
            this.tabPageScaling.Controls.Add(this.transparentPanel2);
            this.tabPageScaling.Name = "tabPageScaling";
            // 
            // transparentPanel9
            // 
            resources.ApplyResources(this.transparentPanel9, "transparentPanel9");
            this.transparentPanel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.transparentPanel9.Controls.Add(this.lblInstruction);
            this.transparentPanel9.Controls.Add(this.transparentLabel3);
            this.transparentPanel9.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel9.Framed = true;
            this.transparentPanel9.Name = "transparentPanel9";
            this.transparentPanel9.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.transparentPanel9.Transparent = false;
            // 
            // lblInstruction
            // 
            resources.ApplyResources(this.lblInstruction, "lblInstruction");
            this.lblInstruction.Name = "lblInstruction";
            // 
            // transparentLabel3
            // 
            resources.ApplyResources(this.transparentLabel3, "transparentLabel3");
            this.transparentLabel3.AutoSize = false;
            this.transparentLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.transparentLabel3.Blink = 0;
            this.transparentLabel3.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel3.Framed = false;
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel3.Transparent = false;
            // 
            // transparentPanel2
            // 
            resources.ApplyResources(this.transparentPanel2, "transparentPanel2");
            this.transparentPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel2.Controls.Add(this.panelNormalInterval);
            this.transparentPanel2.Controls.Add(this.checkBoxUseNormalInterval);
            this.transparentPanel2.Controls.Add(this.comboBoxCatheters);
            this.transparentPanel2.Controls.Add(this.comboBoxAnalytes);
            this.transparentPanel2.Controls.Add(this.cbTimeScale);
            this.transparentPanel2.Controls.Add(this.labelAnalyte);
            this.transparentPanel2.Controls.Add(this.labelCatheter);
            this.transparentPanel2.Controls.Add(this.coloredButtonPrint);
            this.transparentPanel2.Controls.Add(this.label9);
            this.transparentPanel2.Controls.Add(this.sipNumericBoxYMin);
            this.transparentPanel2.Controls.Add(this.sipNumericBoxYMax);
            this.transparentPanel2.Controls.Add(this.labelYMin);
            this.transparentPanel2.Controls.Add(this.labelYMax);
            this.transparentPanel2.Controls.Add(this.labelYMinUnit);
            this.transparentPanel2.Controls.Add(this.labelYMaxUnit);
            this.transparentPanel2.Controls.Add(this.labelYAxisScale);
            this.transparentPanel2.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel2.Framed = false;
            this.transparentPanel2.Name = "transparentPanel2";
            this.transparentPanel2.PenColor = System.Drawing.Color.Black;
            this.transparentPanel2.Transparent = false;
            // 
            // panelNormalInterval
            // 
            resources.ApplyResources(this.panelNormalInterval, "panelNormalInterval");
            this.panelNormalInterval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.panelNormalInterval.Controls.Add(this.sipNumericBoxNormalIntervalMax);
            this.panelNormalInterval.Controls.Add(this.sipNumericBoxNormalIntervalMin);
            this.panelNormalInterval.Controls.Add(this.labelNormalIntervalMin);
            this.panelNormalInterval.Controls.Add(this.labelNormalIntervalMax);
            this.panelNormalInterval.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.panelNormalInterval.Framed = true;
            this.panelNormalInterval.Name = "panelNormalInterval";
            this.panelNormalInterval.PenColor = System.Drawing.Color.Black;
            this.panelNormalInterval.Transparent = false;
            this.panelNormalInterval.GotFocus += new System.EventHandler(this.panelNormalInterval_GotFocus);
            // 
            // sipNumericBoxNormalIntervalMax
            // 
            this.sipNumericBoxNormalIntervalMax.AcceptsTab = true;
            resources.ApplyResources(this.sipNumericBoxNormalIntervalMax, "sipNumericBoxNormalIntervalMax");
            this.sipNumericBoxNormalIntervalMax.DiacriticCharacters = false;
            this.sipNumericBoxNormalIntervalMax.FolderProof = false;
            this.sipNumericBoxNormalIntervalMax.GreekCharacters = false;
            this.sipNumericBoxNormalIntervalMax.IntegerOnly = false;
            this.sipNumericBoxNormalIntervalMax.LastControl = null;
            this.sipNumericBoxNormalIntervalMax.Maximum = ((double)(100000));
            this.sipNumericBoxNormalIntervalMax.Minimum = ((double)(0));
            this.sipNumericBoxNormalIntervalMax.Name = "sipNumericBoxNormalIntervalMax";
            this.sipNumericBoxNormalIntervalMax.NextControl = this.sipNumericBoxNormalIntervalMin;
            this.sipNumericBoxNormalIntervalMax.Numeric = false;
            this.sipNumericBoxNormalIntervalMax.RollOver = false;
            this.sipNumericBoxNormalIntervalMax.RussianCharacters = false;
            this.sipNumericBoxNormalIntervalMax.theInputPanel = null;
            this.sipNumericBoxNormalIntervalMax.UpperCase = false;
            this.sipNumericBoxNormalIntervalMax.Value = ((double)(123));
            this.sipNumericBoxNormalIntervalMax.GotFocus += new System.EventHandler(this.sipNumericBoxNormalIntervalMax_GotFocus);
            this.sipNumericBoxNormalIntervalMax.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.sipNumericBoxNormalIntervalMax.LostFocus += new System.EventHandler(this.sipNumericBoxNormalIntervalMax_LostFocus);
            // 
            // sipNumericBoxNormalIntervalMin
            // 
            this.sipNumericBoxNormalIntervalMin.AcceptsTab = true;
            resources.ApplyResources(this.sipNumericBoxNormalIntervalMin, "sipNumericBoxNormalIntervalMin");
            this.sipNumericBoxNormalIntervalMin.DiacriticCharacters = false;
            this.sipNumericBoxNormalIntervalMin.FolderProof = false;
            this.sipNumericBoxNormalIntervalMin.GreekCharacters = false;
            this.sipNumericBoxNormalIntervalMin.IntegerOnly = false;
            this.sipNumericBoxNormalIntervalMin.LastControl = null;
            this.sipNumericBoxNormalIntervalMin.Maximum = ((double)(100000));
            this.sipNumericBoxNormalIntervalMin.Minimum = ((double)(0));
            this.sipNumericBoxNormalIntervalMin.Name = "sipNumericBoxNormalIntervalMin";
            this.sipNumericBoxNormalIntervalMin.NextControl = this.sipNumericBoxYMin;
            this.sipNumericBoxNormalIntervalMin.Numeric = false;
            this.sipNumericBoxNormalIntervalMin.RollOver = false;
            this.sipNumericBoxNormalIntervalMin.RussianCharacters = false;
            this.sipNumericBoxNormalIntervalMin.theInputPanel = null;
            this.sipNumericBoxNormalIntervalMin.UpperCase = false;
            this.sipNumericBoxNormalIntervalMin.Value = ((double)(123));
            this.sipNumericBoxNormalIntervalMin.GotFocus += new System.EventHandler(this.sipNumericBoxNormalIntervalMin_GotFocus);
            this.sipNumericBoxNormalIntervalMin.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.sipNumericBoxNormalIntervalMin.LostFocus += new System.EventHandler(this.sipNumericBoxNormalIntervalMin_LostFocus);
            // 
            // sipNumericBoxYMin
            // 
            this.sipNumericBoxYMin.AcceptsTab = true;
            resources.ApplyResources(this.sipNumericBoxYMin, "sipNumericBoxYMin");
            this.sipNumericBoxYMin.DiacriticCharacters = false;
            this.sipNumericBoxYMin.FolderProof = false;
            this.sipNumericBoxYMin.GreekCharacters = false;
            this.sipNumericBoxYMin.IntegerOnly = false;
            this.sipNumericBoxYMin.LastControl = null;
            this.sipNumericBoxYMin.Maximum = ((double)(99999));
            this.sipNumericBoxYMin.Minimum = ((double)(0));
            this.sipNumericBoxYMin.Name = "sipNumericBoxYMin";
            this.sipNumericBoxYMin.NextControl = this.sipNumericBoxYMax;
            this.sipNumericBoxYMin.Numeric = false;
            this.sipNumericBoxYMin.RollOver = false;
            this.sipNumericBoxYMin.RussianCharacters = false;
            this.sipNumericBoxYMin.theInputPanel = null;
            this.sipNumericBoxYMin.UpperCase = false;
            this.sipNumericBoxYMin.Value = ((double)(123));
            this.sipNumericBoxYMin.Validating += new System.ComponentModel.CancelEventHandler(this.sipNumericBoxYMin_Validating);
            this.sipNumericBoxYMin.GotFocus += new System.EventHandler(this.sipNumericBoxYMin_GotFocus);
            this.sipNumericBoxYMin.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.sipNumericBoxYMin.LostFocus += new System.EventHandler(this.sipNumericBoxYMin_LostFocus);
            // 
            // sipNumericBoxYMax
            // 
            this.sipNumericBoxYMax.AcceptsTab = true;
            resources.ApplyResources(this.sipNumericBoxYMax, "sipNumericBoxYMax");
            this.sipNumericBoxYMax.DiacriticCharacters = false;
            this.sipNumericBoxYMax.FolderProof = false;
            this.sipNumericBoxYMax.GreekCharacters = false;
            this.sipNumericBoxYMax.IntegerOnly = false;
            this.sipNumericBoxYMax.LastControl = null;
            this.sipNumericBoxYMax.Maximum = ((double)(100000));
            this.sipNumericBoxYMax.Minimum = ((double)(0));
            this.sipNumericBoxYMax.Name = "sipNumericBoxYMax";
            this.sipNumericBoxYMax.NextControl = this.sipNumericBoxYMin;
            this.sipNumericBoxYMax.Numeric = false;
            this.sipNumericBoxYMax.RollOver = false;
            this.sipNumericBoxYMax.RussianCharacters = false;
            this.sipNumericBoxYMax.theInputPanel = null;
            this.sipNumericBoxYMax.UpperCase = false;
            this.sipNumericBoxYMax.Value = ((double)(123));
            this.sipNumericBoxYMax.Validating += new System.ComponentModel.CancelEventHandler(this.sipNumericBoxYMax_Validating);
            this.sipNumericBoxYMax.GotFocus += new System.EventHandler(this.sipNumericBoxYMax_GotFocus);
            this.sipNumericBoxYMax.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.sipNumericBoxYMax.LostFocus += new System.EventHandler(this.sipNumericBoxYMax_LostFocus);
            // 
            // labelNormalIntervalMin
            // 
            resources.ApplyResources(this.labelNormalIntervalMin, "labelNormalIntervalMin");
            this.labelNormalIntervalMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelNormalIntervalMin.Name = "labelNormalIntervalMin";
            // 
            // labelNormalIntervalMax
            // 
            resources.ApplyResources(this.labelNormalIntervalMax, "labelNormalIntervalMax");
            this.labelNormalIntervalMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelNormalIntervalMax.Name = "labelNormalIntervalMax";
            // 
            // checkBoxUseNormalInterval
            // 
            resources.ApplyResources(this.checkBoxUseNormalInterval, "checkBoxUseNormalInterval");
            this.checkBoxUseNormalInterval.Name = "checkBoxUseNormalInterval";
            this.checkBoxUseNormalInterval.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.checkBoxUseNormalInterval.Silent = false;
            this.checkBoxUseNormalInterval.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.checkBoxUseNormalInterval.CheckStateChanged += new System.EventHandler(this.checkBoxUseNormalInterval_CheckStateChanged);
            this.checkBoxUseNormalInterval.Click += new System.EventHandler(this.checkBoxUseNormalInterval_Click);
            // 
            // comboBoxCatheters
            // 
            resources.ApplyResources(this.comboBoxCatheters, "comboBoxCatheters");
            this.comboBoxCatheters.AutoSize = false;
            this.comboBoxCatheters.BackColor = System.Drawing.Color.White;
            this.comboBoxCatheters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxCatheters.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxCatheters.MaxShownItems = 8;
            this.comboBoxCatheters.Name = "comboBoxCatheters";
            this.comboBoxCatheters.SelectedIndex = -1;
            this.comboBoxCatheters.ShowingItems = false;
            this.comboBoxCatheters.Silent = false;
            this.comboBoxCatheters.TabStop = false;
            this.comboBoxCatheters.GotFocus += new System.EventHandler(this.RememberScalingFieldsOnFocus);
            this.comboBoxCatheters.SelectedIndexChanged += new System.EventHandler(this.PopulateScalingFieldsOnFocus);
            // 
            // comboBoxAnalytes
            // 
            resources.ApplyResources(this.comboBoxAnalytes, "comboBoxAnalytes");
            this.comboBoxAnalytes.AutoSize = false;
            this.comboBoxAnalytes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxAnalytes.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxAnalytes.MaxShownItems = 8;
            this.comboBoxAnalytes.Name = "comboBoxAnalytes";
            this.comboBoxAnalytes.SelectedIndex = -1;
            this.comboBoxAnalytes.ShowingItems = false;
            this.comboBoxAnalytes.Silent = false;
            this.comboBoxAnalytes.TabStop = false;
            this.comboBoxAnalytes.GotFocus += new System.EventHandler(this.RememberScalingFieldsOnFocus);
            this.comboBoxAnalytes.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalytes_SelectedIndexChanged);
            // 
            // cbTimeScale
            // 
            resources.ApplyResources(this.cbTimeScale, "cbTimeScale");
            this.cbTimeScale.AutoSize = true;
            this.cbTimeScale.BackColor = System.Drawing.Color.White;
            this.cbTimeScale.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cbTimeScale.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.cbTimeScale.Items.Add(resources.GetString("cbTimeScale.Items"));
            this.cbTimeScale.Items.Add(resources.GetString("cbTimeScale.Items1"));
            this.cbTimeScale.Items.Add(resources.GetString("cbTimeScale.Items2"));
            this.cbTimeScale.Items.Add(resources.GetString("cbTimeScale.Items3"));
            this.cbTimeScale.Items.Add(resources.GetString("cbTimeScale.Items4"));
            this.cbTimeScale.MaxShownItems = 8;
            this.cbTimeScale.Name = "cbTimeScale";
            this.cbTimeScale.SelectedIndex = -1;
            this.cbTimeScale.ShowingItems = false;
            this.cbTimeScale.Silent = false;
            this.cbTimeScale.TabStop = false;
            this.cbTimeScale.SelectedIndexChanged += new System.EventHandler(this.cbTimeScale_SelectedIndexChanged);
            // 
            // labelAnalyte
            // 
            resources.ApplyResources(this.labelAnalyte, "labelAnalyte");
            this.labelAnalyte.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelAnalyte.Name = "labelAnalyte";
            this.labelAnalyte.ParentChanged += new System.EventHandler(this.labelAnalyte_ParentChanged);
            // 
            // labelCatheter
            // 
            resources.ApplyResources(this.labelCatheter, "labelCatheter");
            this.labelCatheter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelCatheter.Name = "labelCatheter";
            // 
            // coloredButtonPrint
            // 
            resources.ApplyResources(this.coloredButtonPrint, "coloredButtonPrint");
            this.coloredButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonPrint.BackColorControl = null;
            this.coloredButtonPrint.Blink = 0;
            this.coloredButtonPrint.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonPrint.LastControl = null;
            this.coloredButtonPrint.MultipleLines = true;
            this.coloredButtonPrint.Name = "coloredButtonPrint";
            this.coloredButtonPrint.NextControl = this.coloredButtonReturn;
            this.coloredButtonPrint.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.NormalImage")));
            this.coloredButtonPrint.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.PressedImage")));
            this.coloredButtonPrint.RepeatKey = false;
            this.coloredButtonPrint.TabStop = false;
            this.coloredButtonPrint.Transparent = true;
            this.coloredButtonPrint.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPrint.Click += new System.EventHandler(this.coloredButtonPrint_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label9.Name = "label9";
            // 
            // labelYMin
            // 
            resources.ApplyResources(this.labelYMin, "labelYMin");
            this.labelYMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelYMin.Name = "labelYMin";
            // 
            // labelYMax
            // 
            resources.ApplyResources(this.labelYMax, "labelYMax");
            this.labelYMax.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelYMax.Name = "labelYMax";
            // 
            // labelYMinUnit
            // 
            resources.ApplyResources(this.labelYMinUnit, "labelYMinUnit");
            this.labelYMinUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelYMinUnit.Name = "labelYMinUnit";
            // 
            // labelYMaxUnit
            // 
            resources.ApplyResources(this.labelYMaxUnit, "labelYMaxUnit");
            this.labelYMaxUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelYMaxUnit.Name = "labelYMaxUnit";
            // 
            // labelYAxisScale
            // 
            resources.ApplyResources(this.labelYAxisScale, "labelYAxisScale");
            this.labelYAxisScale.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelYAxisScale.Name = "labelYAxisScale";
            // 
            // tabPageUnits
            // 
            resources.ApplyResources(this.tabPageUnits, "tabPageUnits");
            this.tabPageUnits.Controls.Add(this.transparentPanel4);
            this.tabPageUnits.Name = "tabPageUnits";
            // 
            // transparentPanel4
            // 
            resources.ApplyResources(this.transparentPanel4, "transparentPanel4");
            this.transparentPanel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel4.Controls.Add(this.listBoxAnalytes);
            this.transparentPanel4.Controls.Add(this.comboBoxSoundUnit);
            this.transparentPanel4.Controls.Add(this.label2);
            this.transparentPanel4.Controls.Add(this.label4);
            this.transparentPanel4.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel4.Framed = false;
            this.transparentPanel4.Name = "transparentPanel4";
            this.transparentPanel4.PenColor = System.Drawing.Color.Black;
            this.transparentPanel4.Transparent = false;
            // 
            // listBoxAnalytes
            // 
            resources.ApplyResources(this.listBoxAnalytes, "listBoxAnalytes");
            this.listBoxAnalytes.AutoSize = true;
            this.listBoxAnalytes.BackColor = System.Drawing.Color.White;
            this.listBoxAnalytes.BorderColor = System.Drawing.Color.Black;
            this.listBoxAnalytes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxAnalytes.ForeColor = System.Drawing.Color.Black;
            this.listBoxAnalytes.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.listBoxAnalytes.InhibitIndexChangeDelegate = false;
            this.listBoxAnalytes.LoosingFocus = false;
            this.listBoxAnalytes.MarkedIndex = -1;
            this.listBoxAnalytes.MaxShownItems = 9;
            this.listBoxAnalytes.Name = "listBoxAnalytes";
            this.listBoxAnalytes.OriginalWidth = 208;
            this.listBoxAnalytes.SelectedIndex = -1;
            this.listBoxAnalytes.Silent = false;
            this.listBoxAnalytes.SelectedIndexChanged += new System.EventHandler(this.listBoxAnalytes_SelectedIndexChanged);
            // 
            // comboBoxSoundUnit
            // 
            resources.ApplyResources(this.comboBoxSoundUnit, "comboBoxSoundUnit");
            this.comboBoxSoundUnit.AutoSize = true;
            this.comboBoxSoundUnit.BackColor = System.Drawing.Color.White;
            this.comboBoxSoundUnit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxSoundUnit.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxSoundUnit.MaxShownItems = 8;
            this.comboBoxSoundUnit.Name = "comboBoxSoundUnit";
            this.comboBoxSoundUnit.SelectedIndex = -1;
            this.comboBoxSoundUnit.ShowingItems = false;
            this.comboBoxSoundUnit.Silent = false;
            this.comboBoxSoundUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxSoundUnit_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label4.Name = "label4";
            // 
            // tabPageCatheters
            // 
            resources.ApplyResources(this.tabPageCatheters, "tabPageCatheters");
            this.tabPageCatheters.Controls.Add(this.transparentPanel5);
            this.tabPageCatheters.Name = "tabPageCatheters";
            // 
            // transparentPanel5
            // 
            resources.ApplyResources(this.transparentPanel5, "transparentPanel5");
            this.transparentPanel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel5.Controls.Add(this.listBoxCatheterLocations);
            this.transparentPanel5.Controls.Add(this.sipTextBoxEdit);
            this.transparentPanel5.Controls.Add(this.coloredButtonDelete);
            this.transparentPanel5.Controls.Add(this.coloredButtonAdd);
            this.transparentPanel5.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel5.Framed = false;
            this.transparentPanel5.Name = "transparentPanel5";
            this.transparentPanel5.PenColor = System.Drawing.Color.Black;
            this.transparentPanel5.Transparent = false;
            // 
            // listBoxCatheterLocations
            // 
            resources.ApplyResources(this.listBoxCatheterLocations, "listBoxCatheterLocations");
            this.listBoxCatheterLocations.AutoSize = false;
            this.listBoxCatheterLocations.BackColor = System.Drawing.Color.White;
            this.listBoxCatheterLocations.BorderColor = System.Drawing.Color.Black;
            this.listBoxCatheterLocations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxCatheterLocations.ForeColor = System.Drawing.Color.Black;
            this.listBoxCatheterLocations.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.listBoxCatheterLocations.InhibitIndexChangeDelegate = false;
            this.listBoxCatheterLocations.LoosingFocus = false;
            this.listBoxCatheterLocations.MarkedIndex = -1;
            this.listBoxCatheterLocations.MaxShownItems = 12;
            this.listBoxCatheterLocations.Name = "listBoxCatheterLocations";
            this.listBoxCatheterLocations.OriginalWidth = 432;
            this.listBoxCatheterLocations.SelectedIndex = -1;
            this.listBoxCatheterLocations.Silent = false;
            this.listBoxCatheterLocations.SelectedIndexChanged += new System.EventHandler(this.listBoxCatheterLocations_SelectedIndexChanged);
            // 
            // sipTextBoxEdit
            // 
            this.sipTextBoxEdit.AcceptsTab = true;
            resources.ApplyResources(this.sipTextBoxEdit, "sipTextBoxEdit");
            this.sipTextBoxEdit.DiacriticCharacters = true;
            this.sipTextBoxEdit.FolderProof = false;
            this.sipTextBoxEdit.GreekCharacters = false;
            this.sipTextBoxEdit.LastControl = null;
            this.sipTextBoxEdit.Name = "sipTextBoxEdit";
            this.sipTextBoxEdit.NextControl = this.coloredButtonAdd;
            this.sipTextBoxEdit.Numeric = false;
            this.sipTextBoxEdit.RussianCharacters = false;
            this.sipTextBoxEdit.theInputPanel = null;
            this.sipTextBoxEdit.UpperCase = false;
            this.sipTextBoxEdit.GotFocus += new System.EventHandler(this.sipTextBoxEdit_GotFocus);
            this.sipTextBoxEdit.TextChanged += new System.EventHandler(this.sipTextBoxEdit_TextChanged);
            // 
            // coloredButtonAdd
            // 
            resources.ApplyResources(this.coloredButtonAdd, "coloredButtonAdd");
            this.coloredButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonAdd.BackColorControl = null;
            this.coloredButtonAdd.Blink = 0;
            this.coloredButtonAdd.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonAdd.LastControl = null;
            this.coloredButtonAdd.MultipleLines = false;
            this.coloredButtonAdd.Name = "coloredButtonAdd";
            this.coloredButtonAdd.NextControl = this.coloredButtonDelete;
            this.coloredButtonAdd.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonAdd.NormalImage")));
            this.coloredButtonAdd.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonAdd.PressedImage")));
            this.coloredButtonAdd.RepeatKey = false;
            this.coloredButtonAdd.Transparent = true;
            this.coloredButtonAdd.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonAdd.Click += new System.EventHandler(this.coloredButtonAdd_Click);
            // 
            // coloredButtonDelete
            // 
            resources.ApplyResources(this.coloredButtonDelete, "coloredButtonDelete");
            this.coloredButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonDelete.BackColorControl = null;
            this.coloredButtonDelete.Blink = 0;
            this.coloredButtonDelete.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonDelete.LastControl = null;
            this.coloredButtonDelete.MultipleLines = false;
            this.coloredButtonDelete.Name = "coloredButtonDelete";
            this.coloredButtonDelete.NextControl = this.sipTextBoxEdit;
            this.coloredButtonDelete.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDelete.NormalImage")));
            this.coloredButtonDelete.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDelete.PressedImage")));
            this.coloredButtonDelete.RepeatKey = false;
            this.coloredButtonDelete.Transparent = true;
            this.coloredButtonDelete.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonDelete.Click += new System.EventHandler(this.coloredButtonDelete_Click);
            // 
            // tabPagePrinting
            // 
            resources.ApplyResources(this.tabPagePrinting, "tabPagePrinting");
            this.tabPagePrinting.Controls.Add(this.transparentPanel10);
            this.tabPagePrinting.Name = "tabPagePrinting";
            // 
            // transparentPanel10
            // 
            resources.ApplyResources(this.transparentPanel10, "transparentPanel10");
            this.transparentPanel10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel10.Controls.Add(this.transparentPanel11);
            this.transparentPanel10.Controls.Add(this.checkBoxSoundAutomaticPrintOut);
            this.transparentPanel10.Controls.Add(this.coloredButtonPrintAll);
            this.transparentPanel10.Controls.Add(this.transparentLabel8);
            this.transparentPanel10.Controls.Add(this.transparentLabel7);
            this.transparentPanel10.Controls.Add(this.comboBoxSoundDailyPrintTimeMinute);
            this.transparentPanel10.Controls.Add(this.transparentLabel2);
            this.transparentPanel10.Controls.Add(this.comboBoxSoundDailyPrintTimeHour);
            this.transparentPanel10.Controls.Add(this.rbPM);
            this.transparentPanel10.Controls.Add(this.rbAM);
            this.transparentPanel10.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.transparentPanel10.Framed = false;
            this.transparentPanel10.Name = "transparentPanel10";
            this.transparentPanel10.PenColor = System.Drawing.Color.Black;
            this.transparentPanel10.Transparent = false;
            // 
            // transparentPanel11
            // 
            resources.ApplyResources(this.transparentPanel11, "transparentPanel11");
            this.transparentPanel11.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel11.Framed = true;
            this.transparentPanel11.Name = "transparentPanel11";
            this.transparentPanel11.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.transparentPanel11.Transparent = false;
            // 
            // checkBoxSoundAutomaticPrintOut
            // 
            resources.ApplyResources(this.checkBoxSoundAutomaticPrintOut, "checkBoxSoundAutomaticPrintOut");
            this.checkBoxSoundAutomaticPrintOut.Checked = true;
            this.checkBoxSoundAutomaticPrintOut.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSoundAutomaticPrintOut.Name = "checkBoxSoundAutomaticPrintOut";
            this.checkBoxSoundAutomaticPrintOut.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.checkBoxSoundAutomaticPrintOut.Silent = false;
            this.checkBoxSoundAutomaticPrintOut.CheckStateChanged += new System.EventHandler(this.checkBoxSoundAutomaticPrintOut_CheckStateChanged);
            // 
            // coloredButtonPrintAll
            // 
            resources.ApplyResources(this.coloredButtonPrintAll, "coloredButtonPrintAll");
            this.coloredButtonPrintAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonPrintAll.BackColorControl = null;
            this.coloredButtonPrintAll.Blink = 0;
            this.coloredButtonPrintAll.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonPrintAll.LastControl = null;
            this.coloredButtonPrintAll.MultipleLines = true;
            this.coloredButtonPrintAll.Name = "coloredButtonPrintAll";
            this.coloredButtonPrintAll.NextControl = this.coloredButtonReturn;
            this.coloredButtonPrintAll.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrintAll.NormalImage")));
            this.coloredButtonPrintAll.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrintAll.PressedImage")));
            this.coloredButtonPrintAll.RepeatKey = false;
            this.coloredButtonPrintAll.Transparent = true;
            this.coloredButtonPrintAll.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPrintAll.Click += new System.EventHandler(this.coloredButtonPrintAll_Click);
            // 
            // transparentLabel8
            // 
            resources.ApplyResources(this.transparentLabel8, "transparentLabel8");
            this.transparentLabel8.AutoSize = false;
            this.transparentLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel8.Blink = 0;
            this.transparentLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel8.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel8.Framed = false;
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel8.Transparent = false;
            // 
            // transparentLabel7
            // 
            resources.ApplyResources(this.transparentLabel7, "transparentLabel7");
            this.transparentLabel7.AutoSize = false;
            this.transparentLabel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel7.Blink = 0;
            this.transparentLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel7.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel7.Framed = false;
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel7.Transparent = false;
            // 
            // comboBoxSoundDailyPrintTimeMinute
            // 
            resources.ApplyResources(this.comboBoxSoundDailyPrintTimeMinute, "comboBoxSoundDailyPrintTimeMinute");
            this.comboBoxSoundDailyPrintTimeMinute.AutoSize = false;
            this.comboBoxSoundDailyPrintTimeMinute.BackColor = System.Drawing.Color.White;
            this.comboBoxSoundDailyPrintTimeMinute.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxSoundDailyPrintTimeMinute.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxSoundDailyPrintTimeMinute.MaxShownItems = 8;
            this.comboBoxSoundDailyPrintTimeMinute.Name = "comboBoxSoundDailyPrintTimeMinute";
            this.comboBoxSoundDailyPrintTimeMinute.SelectedIndex = -1;
            this.comboBoxSoundDailyPrintTimeMinute.ShowingItems = false;
            this.comboBoxSoundDailyPrintTimeMinute.Silent = false;
            this.comboBoxSoundDailyPrintTimeMinute.SelectedIndexChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // transparentLabel2
            // 
            resources.ApplyResources(this.transparentLabel2, "transparentLabel2");
            this.transparentLabel2.AutoSize = false;
            this.transparentLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel2.Blink = 0;
            this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel2.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel2.Framed = false;
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel2.Transparent = false;
            // 
            // comboBoxSoundDailyPrintTimeHour
            // 
            resources.ApplyResources(this.comboBoxSoundDailyPrintTimeHour, "comboBoxSoundDailyPrintTimeHour");
            this.comboBoxSoundDailyPrintTimeHour.AutoSize = false;
            this.comboBoxSoundDailyPrintTimeHour.BackColor = System.Drawing.Color.White;
            this.comboBoxSoundDailyPrintTimeHour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxSoundDailyPrintTimeHour.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxSoundDailyPrintTimeHour.MaxShownItems = 8;
            this.comboBoxSoundDailyPrintTimeHour.Name = "comboBoxSoundDailyPrintTimeHour";
            this.comboBoxSoundDailyPrintTimeHour.SelectedIndex = -1;
            this.comboBoxSoundDailyPrintTimeHour.ShowingItems = false;
            this.comboBoxSoundDailyPrintTimeHour.Silent = false;
            this.comboBoxSoundDailyPrintTimeHour.SelectedIndexChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // rbPM
            // 
            resources.ApplyResources(this.rbPM, "rbPM");
            this.rbPM.Name = "rbPM";
            // 
            // rbAM
            // 
            resources.ApplyResources(this.rbAM, "rbAM");
            this.rbAM.Checked = true;
            this.rbAM.Name = "rbAM";
            // 
            // tabPageSound
            // 
            resources.ApplyResources(this.tabPageSound, "tabPageSound");
            this.tabPageSound.Controls.Add(this.transparentPanel12);
            this.tabPageSound.Controls.Add(this.transparentPanel15);
            this.tabPageSound.Name = "tabPageSound";
            // 
            // transparentPanel12
            // 
            resources.ApplyResources(this.transparentPanel12, "transparentPanel12");
            this.transparentPanel12.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel12.Framed = true;
            this.transparentPanel12.Name = "transparentPanel12";
            this.transparentPanel12.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.transparentPanel12.Transparent = false;
            // 
            // transparentPanel15
            // 
            resources.ApplyResources(this.transparentPanel15, "transparentPanel15");
            this.transparentPanel15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel15.Controls.Add(this.cbLockAnalysisPositions);
            this.transparentPanel15.Controls.Add(this.transparentPanel3);
            this.transparentPanel15.Controls.Add(this.cbUseSIP);
            this.transparentPanel15.Controls.Add(this.checkBoxSound);
            this.transparentPanel15.Controls.Add(this.cbOutsideNormalIntervalIndicator);
            this.transparentPanel15.Controls.Add(this.cbTrendReminder);
            this.transparentPanel15.Controls.Add(this.transparentPanelSoundChoices);
            this.transparentPanel15.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel15.Framed = false;
            this.transparentPanel15.Name = "transparentPanel15";
            this.transparentPanel15.PenColor = System.Drawing.Color.Black;
            this.transparentPanel15.Transparent = false;
            // 
            // cbLockAnalysisPositions
            // 
            resources.ApplyResources(this.cbLockAnalysisPositions, "cbLockAnalysisPositions");
            this.cbLockAnalysisPositions.Name = "cbLockAnalysisPositions";
            this.cbLockAnalysisPositions.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbLockAnalysisPositions.Silent = false;
            this.cbLockAnalysisPositions.CheckStateChanged += new System.EventHandler(this.cbLockAnalysisPositions_CheckStateChanged);
            // 
            // transparentPanel3
            // 
            resources.ApplyResources(this.transparentPanel3, "transparentPanel3");
            this.transparentPanel3.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel3.Framed = true;
            this.transparentPanel3.Name = "transparentPanel3";
            this.transparentPanel3.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.transparentPanel3.Transparent = false;
            // 
            // cbUseSIP
            // 
            resources.ApplyResources(this.cbUseSIP, "cbUseSIP");
            this.cbUseSIP.Name = "cbUseSIP";
            this.cbUseSIP.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbUseSIP.Silent = false;
            this.cbUseSIP.CheckStateChanged += new System.EventHandler(this.cbUseSIP_CheckStateChanged);
            // 
            // checkBoxSound
            // 
            resources.ApplyResources(this.checkBoxSound, "checkBoxSound");
            this.checkBoxSound.Checked = true;
            this.checkBoxSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSound.Name = "checkBoxSound";
            this.checkBoxSound.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.checkBoxSound.Silent = false;
            this.checkBoxSound.CheckStateChanged += new System.EventHandler(this.checkBoxSound_CheckStateChanged);
            // 
            // cbOutsideNormalIntervalIndicator
            // 
            resources.ApplyResources(this.cbOutsideNormalIntervalIndicator, "cbOutsideNormalIntervalIndicator");
            this.cbOutsideNormalIntervalIndicator.Checked = true;
            this.cbOutsideNormalIntervalIndicator.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOutsideNormalIntervalIndicator.Name = "cbOutsideNormalIntervalIndicator";
            this.cbOutsideNormalIntervalIndicator.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbOutsideNormalIntervalIndicator.Silent = false;
            this.cbOutsideNormalIntervalIndicator.CheckStateChanged += new System.EventHandler(this.cbOutsideNormalIntervalIndicator_CheckStateChanged);
            // 
            // cbTrendReminder
            // 
            resources.ApplyResources(this.cbTrendReminder, "cbTrendReminder");
            this.cbTrendReminder.Checked = true;
            this.cbTrendReminder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTrendReminder.Name = "cbTrendReminder";
            this.cbTrendReminder.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbTrendReminder.Silent = false;
            this.cbTrendReminder.CheckStateChanged += new System.EventHandler(this.cbTrendReminder_CheckStateChanged);
            // 
            // transparentPanelSoundChoices
            // 
            resources.ApplyResources(this.transparentPanelSoundChoices, "transparentPanelSoundChoices");
            this.transparentPanelSoundChoices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanelSoundChoices.Controls.Add(this.radioButtonSoundMenuPopSound);
            this.transparentPanelSoundChoices.Controls.Add(this.radioButtonSoundMenuSelSound);
            this.transparentPanelSoundChoices.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.transparentPanelSoundChoices.Framed = false;
            this.transparentPanelSoundChoices.Name = "transparentPanelSoundChoices";
            this.transparentPanelSoundChoices.PenColor = System.Drawing.Color.Black;
            this.transparentPanelSoundChoices.Transparent = false;
            // 
            // radioButtonSoundMenuPopSound
            // 
            resources.ApplyResources(this.radioButtonSoundMenuPopSound, "radioButtonSoundMenuPopSound");
            this.radioButtonSoundMenuPopSound.Name = "radioButtonSoundMenuPopSound";
            this.radioButtonSoundMenuPopSound.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.radioButtonSoundMenuPopSound.Silent = true;
            this.radioButtonSoundMenuPopSound.CheckedChanged += new System.EventHandler(this.radioButtonSoundMenuPopSound_CheckedChanged);
            // 
            // radioButtonSoundMenuSelSound
            // 
            resources.ApplyResources(this.radioButtonSoundMenuSelSound, "radioButtonSoundMenuSelSound");
            this.radioButtonSoundMenuSelSound.Checked = true;
            this.radioButtonSoundMenuSelSound.Name = "radioButtonSoundMenuSelSound";
            this.radioButtonSoundMenuSelSound.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.radioButtonSoundMenuSelSound.Silent = true;
            this.radioButtonSoundMenuSelSound.CheckedChanged += new System.EventHandler(this.radioButtonSoundMenuSelSound_CheckedChanged);
            // 
            // tabPageNetwork
            // 
            resources.ApplyResources(this.tabPageNetwork, "tabPageNetwork");
            this.tabPageNetwork.Controls.Add(this.transparentPanel16);
            this.tabPageNetwork.Name = "tabPageNetwork";
            // 
            // transparentPanel16
            // 
            resources.ApplyResources(this.transparentPanel16, "transparentPanel16");
            this.transparentPanel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel16.Controls.Add(this.tbNetworkStorage);
            this.transparentPanel16.Controls.Add(this.cbNetworkStorage);
            this.transparentPanel16.Controls.Add(this.checkBoxSendLog);
            this.transparentPanel16.Controls.Add(this.panelRemoteLogHost);
            this.transparentPanel16.Controls.Add(this.labelIP);
            this.transparentPanel16.Controls.Add(this.panelRemoteDataHost);
            this.transparentPanel16.Controls.Add(this.checkBoxSendData);
            this.transparentPanel16.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel16.Framed = false;
            this.transparentPanel16.Name = "transparentPanel16";
            this.transparentPanel16.PenColor = System.Drawing.Color.Black;
            this.transparentPanel16.Transparent = false;
            // 
            // tbNetworkStorage
            // 
            this.tbNetworkStorage.AcceptsTab = true;
            resources.ApplyResources(this.tbNetworkStorage, "tbNetworkStorage");
            this.tbNetworkStorage.DiacriticCharacters = false;
            this.tbNetworkStorage.FolderProof = false;
            this.tbNetworkStorage.GreekCharacters = false;
            this.tbNetworkStorage.LastControl = null;
            this.tbNetworkStorage.Name = "tbNetworkStorage";
            this.tbNetworkStorage.NextControl = null;
            this.tbNetworkStorage.Numeric = false;
            this.tbNetworkStorage.RussianCharacters = false;
            this.tbNetworkStorage.theInputPanel = null;
            this.tbNetworkStorage.UpperCase = false;
            this.tbNetworkStorage.GotFocus += new System.EventHandler(this.sipTextBoxRemoteLogPort_GotFocus);
            this.tbNetworkStorage.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.tbNetworkStorage.LostFocus += new System.EventHandler(this.sipTextBoxRemoteLogPort_LostFocus);
            // 
            // cbNetworkStorage
            // 
            resources.ApplyResources(this.cbNetworkStorage, "cbNetworkStorage");
            this.cbNetworkStorage.Name = "cbNetworkStorage";
            this.cbNetworkStorage.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbNetworkStorage.Silent = false;
            this.cbNetworkStorage.CheckStateChanged += new System.EventHandler(this.cbNetworkStorage_CheckStateChanged);
            this.cbNetworkStorage.Click += new System.EventHandler(this.cbNetworkStorage_Click);
            // 
            // checkBoxSendLog
            // 
            resources.ApplyResources(this.checkBoxSendLog, "checkBoxSendLog");
            this.checkBoxSendLog.Name = "checkBoxSendLog";
            this.checkBoxSendLog.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.checkBoxSendLog.Silent = false;
            this.checkBoxSendLog.CheckStateChanged += new System.EventHandler(this.checkBoxSendLog_CheckStateChanged);
            // 
            // panelRemoteLogHost
            // 
            resources.ApplyResources(this.panelRemoteLogHost, "panelRemoteLogHost");
            this.panelRemoteLogHost.BackColor = System.Drawing.Color.LightGray;
            this.panelRemoteLogHost.Controls.Add(this.label6);
            this.panelRemoteLogHost.Controls.Add(this.sipTextBoxRemoteLogPort);
            this.panelRemoteLogHost.Controls.Add(this.label3);
            this.panelRemoteLogHost.Controls.Add(this.sipTextBoxRemoteLogHost);
            this.panelRemoteLogHost.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.panelRemoteLogHost.Framed = false;
            this.panelRemoteLogHost.Name = "panelRemoteLogHost";
            this.panelRemoteLogHost.PenColor = System.Drawing.Color.Black;
            this.panelRemoteLogHost.Transparent = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label6.Name = "label6";
            // 
            // sipTextBoxRemoteLogPort
            // 
            this.sipTextBoxRemoteLogPort.AcceptsTab = true;
            resources.ApplyResources(this.sipTextBoxRemoteLogPort, "sipTextBoxRemoteLogPort");
            this.sipTextBoxRemoteLogPort.DiacriticCharacters = false;
            this.sipTextBoxRemoteLogPort.FolderProof = false;
            this.sipTextBoxRemoteLogPort.GreekCharacters = false;
            this.sipTextBoxRemoteLogPort.IntegerOnly = true;
            this.sipTextBoxRemoteLogPort.LastControl = null;
            this.sipTextBoxRemoteLogPort.Maximum = ((double)(65535));
            this.sipTextBoxRemoteLogPort.Minimum = ((double)(1025));
            this.sipTextBoxRemoteLogPort.Name = "sipTextBoxRemoteLogPort";
            this.sipTextBoxRemoteLogPort.NextControl = this.sipTextBoxRemoteLogHost;
            this.sipTextBoxRemoteLogPort.Numeric = false;
            this.sipTextBoxRemoteLogPort.RollOver = false;
            this.sipTextBoxRemoteLogPort.RussianCharacters = false;
            this.sipTextBoxRemoteLogPort.theInputPanel = null;
            this.sipTextBoxRemoteLogPort.UpperCase = false;
            this.sipTextBoxRemoteLogPort.Value = ((double)(14000));
            this.sipTextBoxRemoteLogPort.GotFocus += new System.EventHandler(this.sipTextBoxRemoteLogPort_GotFocus);
            this.sipTextBoxRemoteLogPort.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.sipTextBoxRemoteLogPort.LostFocus += new System.EventHandler(this.sipTextBoxRemoteLogPort_LostFocus);
            // 
            // sipTextBoxRemoteLogHost
            // 
            this.sipTextBoxRemoteLogHost.AcceptsTab = true;
            resources.ApplyResources(this.sipTextBoxRemoteLogHost, "sipTextBoxRemoteLogHost");
            this.sipTextBoxRemoteLogHost.DiacriticCharacters = false;
            this.sipTextBoxRemoteLogHost.FolderProof = false;
            this.sipTextBoxRemoteLogHost.GreekCharacters = false;
            this.sipTextBoxRemoteLogHost.LastControl = null;
            this.sipTextBoxRemoteLogHost.Name = "sipTextBoxRemoteLogHost";
            this.sipTextBoxRemoteLogHost.NextControl = this.sipTextBoxRemoteLogPort;
            this.sipTextBoxRemoteLogHost.Numeric = false;
            this.sipTextBoxRemoteLogHost.RussianCharacters = false;
            this.sipTextBoxRemoteLogHost.theInputPanel = null;
            this.sipTextBoxRemoteLogHost.UpperCase = false;
            this.sipTextBoxRemoteLogHost.GotFocus += new System.EventHandler(this.sipTextBoxRemoteLogHost_GotFocus);
            this.sipTextBoxRemoteLogHost.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.sipTextBoxRemoteLogHost.LostFocus += new System.EventHandler(this.sipTextBoxRemoteLogHost_LostFocus);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label3.Name = "label3";
            // 
            // labelIP
            // 
            resources.ApplyResources(this.labelIP, "labelIP");
            this.labelIP.Name = "labelIP";
            // 
            // panelRemoteDataHost
            // 
            resources.ApplyResources(this.panelRemoteDataHost, "panelRemoteDataHost");
            this.panelRemoteDataHost.BackColor = System.Drawing.Color.LightGray;
            this.panelRemoteDataHost.Controls.Add(this.label5);
            this.panelRemoteDataHost.Controls.Add(this.sipTextBoxRemoteDataPort);
            this.panelRemoteDataHost.Controls.Add(this.label1);
            this.panelRemoteDataHost.Controls.Add(this.sipTextBoxRemoteDataHost);
            this.panelRemoteDataHost.Controls.Add(this.rbXML);
            this.panelRemoteDataHost.Controls.Add(this.label8);
            this.panelRemoteDataHost.Controls.Add(this.rbMiledexExt);
            this.panelRemoteDataHost.Controls.Add(this.rbASTM);
            this.panelRemoteDataHost.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.panelRemoteDataHost.Framed = false;
            this.panelRemoteDataHost.Name = "panelRemoteDataHost";
            this.panelRemoteDataHost.PenColor = System.Drawing.Color.Black;
            this.panelRemoteDataHost.Transparent = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label5.Name = "label5";
            // 
            // sipTextBoxRemoteDataPort
            // 
            this.sipTextBoxRemoteDataPort.AcceptsTab = true;
            resources.ApplyResources(this.sipTextBoxRemoteDataPort, "sipTextBoxRemoteDataPort");
            this.sipTextBoxRemoteDataPort.DiacriticCharacters = false;
            this.sipTextBoxRemoteDataPort.FolderProof = false;
            this.sipTextBoxRemoteDataPort.GreekCharacters = false;
            this.sipTextBoxRemoteDataPort.IntegerOnly = true;
            this.sipTextBoxRemoteDataPort.LastControl = null;
            this.sipTextBoxRemoteDataPort.Maximum = ((double)(65535));
            this.sipTextBoxRemoteDataPort.Minimum = ((double)(1025));
            this.sipTextBoxRemoteDataPort.Name = "sipTextBoxRemoteDataPort";
            this.sipTextBoxRemoteDataPort.NextControl = this.sipTextBoxRemoteDataHost;
            this.sipTextBoxRemoteDataPort.Numeric = false;
            this.sipTextBoxRemoteDataPort.RollOver = false;
            this.sipTextBoxRemoteDataPort.RussianCharacters = false;
            this.sipTextBoxRemoteDataPort.theInputPanel = null;
            this.sipTextBoxRemoteDataPort.UpperCase = false;
            this.sipTextBoxRemoteDataPort.Value = ((double)(14000));
            this.sipTextBoxRemoteDataPort.GotFocus += new System.EventHandler(this.sipTextBoxRemoteDataPort_GotFocus);
            this.sipTextBoxRemoteDataPort.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // sipTextBoxRemoteDataHost
            // 
            this.sipTextBoxRemoteDataHost.AcceptsTab = true;
            resources.ApplyResources(this.sipTextBoxRemoteDataHost, "sipTextBoxRemoteDataHost");
            this.sipTextBoxRemoteDataHost.DiacriticCharacters = false;
            this.sipTextBoxRemoteDataHost.FolderProof = false;
            this.sipTextBoxRemoteDataHost.GreekCharacters = false;
            this.sipTextBoxRemoteDataHost.LastControl = null;
            this.sipTextBoxRemoteDataHost.Name = "sipTextBoxRemoteDataHost";
            this.sipTextBoxRemoteDataHost.NextControl = this.sipTextBoxRemoteDataPort;
            this.sipTextBoxRemoteDataHost.Numeric = false;
            this.sipTextBoxRemoteDataHost.RussianCharacters = false;
            this.sipTextBoxRemoteDataHost.theInputPanel = null;
            this.sipTextBoxRemoteDataHost.UpperCase = false;
            this.sipTextBoxRemoteDataHost.GotFocus += new System.EventHandler(this.sipTextBoxRemoteDataHost_GotFocus);
            this.sipTextBoxRemoteDataHost.TextChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label1.Name = "label1";
            // 
            // rbXML
            // 
            resources.ApplyResources(this.rbXML, "rbXML");
            this.rbXML.Checked = true;
            this.rbXML.Name = "rbXML";
            this.rbXML.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.rbXML.Silent = false;
            this.rbXML.CheckedChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.label8.Name = "label8";
            // 
            // rbMiledexExt
            // 
            resources.ApplyResources(this.rbMiledexExt, "rbMiledexExt");
            this.rbMiledexExt.Name = "rbMiledexExt";
            this.rbMiledexExt.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.rbMiledexExt.Silent = false;
            this.rbMiledexExt.CheckedChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // rbASTM
            // 
            resources.ApplyResources(this.rbASTM, "rbASTM");
            this.rbASTM.Name = "rbASTM";
            this.rbASTM.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.rbASTM.Silent = false;
            this.rbASTM.CheckedChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // checkBoxSendData
            // 
            resources.ApplyResources(this.checkBoxSendData, "checkBoxSendData");
            this.checkBoxSendData.Name = "checkBoxSendData";
            this.checkBoxSendData.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.checkBoxSendData.Silent = false;
            this.checkBoxSendData.TextChanged += new System.EventHandler(this.checkBoxSendData_CheckStateChanged);
            this.checkBoxSendData.CheckStateChanged += new System.EventHandler(this.checkBoxSendData_CheckStateChanged);
            // 
            // tabPageSDCard
            // 
            resources.ApplyResources(this.tabPageSDCard, "tabPageSDCard");
            this.tabPageSDCard.Controls.Add(this.transparentPanel17);
            this.tabPageSDCard.Name = "tabPageSDCard";
            // 
            // transparentPanel17
            // 
            resources.ApplyResources(this.transparentPanel17, "transparentPanel17");
            this.transparentPanel17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel17.Controls.Add(this.coloredButtonStoreSettings);
            this.transparentPanel17.Controls.Add(this.labelStoreOnSD);
            this.transparentPanel17.Controls.Add(this.panelLanguages);
            this.transparentPanel17.Controls.Add(this.panelApplications);
            this.transparentPanel17.Controls.Add(this.labelLoadFromSD);
            this.transparentPanel17.Controls.Add(this.coloredButtonLoadSettings);
            this.transparentPanel17.Controls.Add(this.transparentPanelMountSD);
            this.transparentPanel17.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel17.Framed = false;
            this.transparentPanel17.Name = "transparentPanel17";
            this.transparentPanel17.PenColor = System.Drawing.Color.Black;
            this.transparentPanel17.Transparent = false;
            // 
            // coloredButtonStoreSettings
            // 
            resources.ApplyResources(this.coloredButtonStoreSettings, "coloredButtonStoreSettings");
            this.coloredButtonStoreSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonStoreSettings.BackColorControl = null;
            this.coloredButtonStoreSettings.Blink = 0;
            this.coloredButtonStoreSettings.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonStoreSettings.LastControl = null;
            this.coloredButtonStoreSettings.MultipleLines = false;
            this.coloredButtonStoreSettings.Name = "coloredButtonStoreSettings";
            this.coloredButtonStoreSettings.NextControl = this.coloredButtonLoadSettings;
            this.coloredButtonStoreSettings.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonStoreSettings.NormalImage")));
            this.coloredButtonStoreSettings.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonStoreSettings.PressedImage")));
            this.coloredButtonStoreSettings.RepeatKey = false;
            this.coloredButtonStoreSettings.Transparent = true;
            this.coloredButtonStoreSettings.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonStoreSettings.Click += new System.EventHandler(this.coloredButtonStoreSettings_Click);
            // 
            // coloredButtonLoadSettings
            // 
            resources.ApplyResources(this.coloredButtonLoadSettings, "coloredButtonLoadSettings");
            this.coloredButtonLoadSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonLoadSettings.BackColorControl = null;
            this.coloredButtonLoadSettings.Blink = 0;
            this.coloredButtonLoadSettings.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonLoadSettings.LastControl = null;
            this.coloredButtonLoadSettings.MultipleLines = false;
            this.coloredButtonLoadSettings.Name = "coloredButtonLoadSettings";
            this.coloredButtonLoadSettings.NextControl = this.coloredButtonStoreSettings;
            this.coloredButtonLoadSettings.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonLoadSettings.NormalImage")));
            this.coloredButtonLoadSettings.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonLoadSettings.PressedImage")));
            this.coloredButtonLoadSettings.RepeatKey = false;
            this.coloredButtonLoadSettings.Transparent = true;
            this.coloredButtonLoadSettings.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonLoadSettings.Click += new System.EventHandler(this.coloredButtonLoadSettings_Click);
            // 
            // labelStoreOnSD
            // 
            resources.ApplyResources(this.labelStoreOnSD, "labelStoreOnSD");
            this.labelStoreOnSD.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelStoreOnSD.Name = "labelStoreOnSD";
            // 
            // panelLanguages
            // 
            resources.ApplyResources(this.panelLanguages, "panelLanguages");
            this.panelLanguages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.panelLanguages.Controls.Add(this.radioButtonDE);
            this.panelLanguages.Controls.Add(this.radioButtonDEAT);
            this.panelLanguages.Controls.Add(this.radioButtonDELU);
            this.panelLanguages.Controls.Add(this.radioButtonES);
            this.panelLanguages.Controls.Add(this.radioButtonFR);
            this.panelLanguages.Controls.Add(this.radioButtonIT);
            this.panelLanguages.Controls.Add(this.radioButtonDK);
            this.panelLanguages.Controls.Add(this.radioButtonNL);
            this.panelLanguages.Controls.Add(this.radioButtonSV);
            this.panelLanguages.Controls.Add(this.radioButtonEN);
            this.panelLanguages.Name = "panelLanguages";
            // 
            // radioButtonDE
            // 
            resources.ApplyResources(this.radioButtonDE, "radioButtonDE");
            this.radioButtonDE.Name = "radioButtonDE";
            // 
            // radioButtonDEAT
            // 
            resources.ApplyResources(this.radioButtonDEAT, "radioButtonDEAT");
            this.radioButtonDEAT.Name = "radioButtonDEAT";
            // 
            // radioButtonDELU
            // 
            resources.ApplyResources(this.radioButtonDELU, "radioButtonDELU");
            this.radioButtonDELU.Name = "radioButtonDELU";
            // 
            // radioButtonES
            // 
            resources.ApplyResources(this.radioButtonES, "radioButtonES");
            this.radioButtonES.Name = "radioButtonES";
            // 
            // radioButtonFR
            // 
            resources.ApplyResources(this.radioButtonFR, "radioButtonFR");
            this.radioButtonFR.Name = "radioButtonFR";
            // 
            // radioButtonIT
            // 
            resources.ApplyResources(this.radioButtonIT, "radioButtonIT");
            this.radioButtonIT.Name = "radioButtonIT";
            // 
            // radioButtonDK
            // 
            resources.ApplyResources(this.radioButtonDK, "radioButtonDK");
            this.radioButtonDK.Name = "radioButtonDK";
            // 
            // radioButtonNL
            // 
            resources.ApplyResources(this.radioButtonNL, "radioButtonNL");
            this.radioButtonNL.Name = "radioButtonNL";
            // 
            // radioButtonSV
            // 
            resources.ApplyResources(this.radioButtonSV, "radioButtonSV");
            this.radioButtonSV.Name = "radioButtonSV";
            // 
            // radioButtonEN
            // 
            resources.ApplyResources(this.radioButtonEN, "radioButtonEN");
            this.radioButtonEN.Name = "radioButtonEN";
            // 
            // panelApplications
            // 
            resources.ApplyResources(this.panelApplications, "panelApplications");
            this.panelApplications.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.panelApplications.Controls.Add(this.comboBoxApplications);
            this.panelApplications.Controls.Add(this.label7);
            this.panelApplications.Name = "panelApplications";
            // 
            // comboBoxApplications
            // 
            resources.ApplyResources(this.comboBoxApplications, "comboBoxApplications");
            this.comboBoxApplications.Items.Add(resources.GetString("comboBoxApplications.Items"));
            this.comboBoxApplications.Items.Add(resources.GetString("comboBoxApplications.Items1"));
            this.comboBoxApplications.Items.Add(resources.GetString("comboBoxApplications.Items2"));
            this.comboBoxApplications.Items.Add(resources.GetString("comboBoxApplications.Items3"));
            this.comboBoxApplications.Name = "comboBoxApplications";
            this.comboBoxApplications.SelectedIndexChanged += new System.EventHandler(this.comboBoxApplications_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // labelLoadFromSD
            // 
            resources.ApplyResources(this.labelLoadFromSD, "labelLoadFromSD");
            this.labelLoadFromSD.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelLoadFromSD.Name = "labelLoadFromSD";
            // 
            // transparentPanelMountSD
            // 
            resources.ApplyResources(this.transparentPanelMountSD, "transparentPanelMountSD");
            this.transparentPanelMountSD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanelMountSD.Controls.Add(this.labelEnterSD);
            this.transparentPanelMountSD.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanelMountSD.Framed = true;
            this.transparentPanelMountSD.Name = "transparentPanelMountSD";
            this.transparentPanelMountSD.PenColor = System.Drawing.Color.Black;
            this.transparentPanelMountSD.Transparent = false;
            // 
            // labelEnterSD
            // 
            resources.ApplyResources(this.labelEnterSD, "labelEnterSD");
            this.labelEnterSD.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.labelEnterSD.Name = "labelEnterSD";
            // 
            // tabPageVialType
            // 
            resources.ApplyResources(this.tabPageVialType, "tabPageVialType");
            this.tabPageVialType.Controls.Add(this.transparentPanel1);
            this.tabPageVialType.Name = "tabPageVialType";
            // 
            // transparentPanel1
            // 
            resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
            this.transparentPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel1.Controls.Add(this.viMicrovial);
            this.transparentPanel1.Controls.Add(this.transparentLabel6);
            this.transparentPanel1.Controls.Add(this.udMultipleSampleInjections);
            this.transparentPanel1.Controls.Add(this.transparentPanel7);
            this.transparentPanel1.Controls.Add(this.transparentPanel13);
            this.transparentPanel1.Controls.Add(this.viETH);
            this.transparentPanel1.Controls.Add(this.viChromacol);
            this.transparentPanel1.Controls.Add(this.lblETH);
            this.transparentPanel1.Controls.Add(this.lblChromacol);
            this.transparentPanel1.Controls.Add(this.lblMicrovial);
            this.transparentPanel1.Controls.Add(this.transparentLabel4);
            this.transparentPanel1.Controls.Add(this.cbUseVialID);
            this.transparentPanel1.Controls.Add(this.cbMultipleSampleInjections);
            this.transparentPanel1.Controls.Add(this.transparentLabel20);
            this.transparentPanel1.Controls.Add(this.rbAnalysisOrderTime);
            this.transparentPanel1.Controls.Add(this.rbAnalysisOrderNormal);
            this.transparentPanel1.Controls.Add(this.rbAnalysisOrderRandom);
            this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel1.Framed = false;
            this.transparentPanel1.Name = "transparentPanel1";
            this.transparentPanel1.PenColor = System.Drawing.Color.Black;
            this.transparentPanel1.Transparent = false;
            // 
            // viMicrovial
            // 
            resources.ApplyResources(this.viMicrovial, "viMicrovial");
            this.viMicrovial.BackColor = System.Drawing.Color.LightBlue;
            this.viMicrovial.BatchVial = false;
            this.viMicrovial.Dimmed = false;
            this.viMicrovial.Editable = false;
            this.viMicrovial.Framed = true;
            this.viMicrovial.imageList = this.imageList1;
            this.viMicrovial.IsAvailable = false;
            this.viMicrovial.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
            this.viMicrovial.Name = "viMicrovial";
            this.viMicrovial.PatientColor = System.Drawing.Color.White;
            this.viMicrovial.Position = 0;
            this.viMicrovial.Silent = false;
            this.viMicrovial.Status = MILEDEX.WinCEControls.VialStatusEnum.Vial;
            this.viMicrovial.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.viMicrovial.VialID = "";
            this.viMicrovial.VialNr = 0;
            this.viMicrovial.MyClick += new System.EventHandler(this.viMicrovial_MyClick);
            // 
            // transparentLabel6
            // 
            resources.ApplyResources(this.transparentLabel6, "transparentLabel6");
            this.transparentLabel6.AutoSize = false;
            this.transparentLabel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel6.Blink = 0;
            this.transparentLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel6.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel6.Framed = false;
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel6.Transparent = false;
            // 
            // udMultipleSampleInjections
            // 
            resources.ApplyResources(this.udMultipleSampleInjections, "udMultipleSampleInjections");
            this.udMultipleSampleInjections.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.udMultipleSampleInjections.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.udMultipleSampleInjections.Maximum = 50;
            this.udMultipleSampleInjections.MaxLength = 2;
            this.udMultipleSampleInjections.Minimum = 1;
            this.udMultipleSampleInjections.Name = "udMultipleSampleInjections";
            this.udMultipleSampleInjections.NextControl = this.coloredButtonReturn;
            this.udMultipleSampleInjections.ReadOnly = false;
            this.udMultipleSampleInjections.RollOver = false;
            this.udMultipleSampleInjections.theInputPanel = null;
            this.udMultipleSampleInjections.UseBitmap = true;
            this.udMultipleSampleInjections.Value = ((double)(1));
            this.udMultipleSampleInjections.ValueChanged += new System.EventHandler(this.SetDirtyOnEvent);
            this.udMultipleSampleInjections.LostFocus += new System.EventHandler(this.udMultipleSampleInjections_LostFocus);
            // 
            // transparentPanel7
            // 
            resources.ApplyResources(this.transparentPanel7, "transparentPanel7");
            this.transparentPanel7.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel7.Framed = true;
            this.transparentPanel7.Name = "transparentPanel7";
            this.transparentPanel7.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.transparentPanel7.Transparent = false;
            // 
            // transparentPanel13
            // 
            resources.ApplyResources(this.transparentPanel13, "transparentPanel13");
            this.transparentPanel13.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel13.Framed = true;
            this.transparentPanel13.Name = "transparentPanel13";
            this.transparentPanel13.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.transparentPanel13.Transparent = false;
            // 
            // viETH
            // 
            resources.ApplyResources(this.viETH, "viETH");
            this.viETH.BackColor = System.Drawing.Color.LightBlue;
            this.viETH.BatchVial = false;
            this.viETH.Dimmed = false;
            this.viETH.Editable = false;
            this.viETH.Framed = true;
            this.viETH.imageList = this.imageList1;
            this.viETH.IsAvailable = false;
            this.viETH.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtPreclinicalVials_ETH;
            this.viETH.Name = "viETH";
            this.viETH.PatientColor = System.Drawing.Color.White;
            this.viETH.Position = 0;
            this.viETH.Silent = false;
            this.viETH.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.viETH.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.viETH.VialID = "";
            this.viETH.VialNr = 0;
            this.viETH.MyClick += new System.EventHandler(this.viETH_MyClick);
            // 
            // viChromacol
            // 
            resources.ApplyResources(this.viChromacol, "viChromacol");
            this.viChromacol.BackColor = System.Drawing.Color.LightBlue;
            this.viChromacol.BatchVial = false;
            this.viChromacol.Dimmed = false;
            this.viChromacol.Editable = false;
            this.viChromacol.Framed = true;
            this.viChromacol.imageList = this.imageList1;
            this.viChromacol.IsAvailable = false;
            this.viChromacol.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtPreclinicalVials_Chromacol;
            this.viChromacol.Name = "viChromacol";
            this.viChromacol.PatientColor = System.Drawing.Color.White;
            this.viChromacol.Position = 0;
            this.viChromacol.Silent = false;
            this.viChromacol.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.viChromacol.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.viChromacol.VialID = "";
            this.viChromacol.VialNr = 0;
            this.viChromacol.MyClick += new System.EventHandler(this.viPreclinical_MyClick);
            // 
            // lblETH
            // 
            resources.ApplyResources(this.lblETH, "lblETH");
            this.lblETH.AutoSize = false;
            this.lblETH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.lblETH.Blink = 0;
            this.lblETH.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.lblETH.FrameColor = System.Drawing.Color.Black;
            this.lblETH.Framed = false;
            this.lblETH.Name = "lblETH";
            this.lblETH.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblETH.Transparent = false;
            // 
            // lblChromacol
            // 
            resources.ApplyResources(this.lblChromacol, "lblChromacol");
            this.lblChromacol.AutoSize = false;
            this.lblChromacol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.lblChromacol.Blink = 0;
            this.lblChromacol.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.lblChromacol.FrameColor = System.Drawing.Color.Black;
            this.lblChromacol.Framed = false;
            this.lblChromacol.Name = "lblChromacol";
            this.lblChromacol.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblChromacol.Transparent = false;
            // 
            // lblMicrovial
            // 
            resources.ApplyResources(this.lblMicrovial, "lblMicrovial");
            this.lblMicrovial.AutoSize = false;
            this.lblMicrovial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.lblMicrovial.Blink = 0;
            this.lblMicrovial.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.lblMicrovial.FrameColor = System.Drawing.Color.Black;
            this.lblMicrovial.Framed = false;
            this.lblMicrovial.Name = "lblMicrovial";
            this.lblMicrovial.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMicrovial.Transparent = false;
            // 
            // transparentLabel4
            // 
            resources.ApplyResources(this.transparentLabel4, "transparentLabel4");
            this.transparentLabel4.AutoSize = false;
            this.transparentLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel4.Blink = 0;
            this.transparentLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel4.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel4.Framed = false;
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel4.Transparent = false;
            // 
            // cbUseVialID
            // 
            resources.ApplyResources(this.cbUseVialID, "cbUseVialID");
            this.cbUseVialID.Name = "cbUseVialID";
            this.cbUseVialID.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbUseVialID.Silent = false;
            this.cbUseVialID.CheckStateChanged += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // cbMultipleSampleInjections
            // 
            resources.ApplyResources(this.cbMultipleSampleInjections, "cbMultipleSampleInjections");
            this.cbMultipleSampleInjections.Name = "cbMultipleSampleInjections";
            this.cbMultipleSampleInjections.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbMultipleSampleInjections.Silent = false;
            this.cbMultipleSampleInjections.CheckStateChanged += new System.EventHandler(this.cbMultipleSampleInjections_CheckStateChanged);
            // 
            // transparentLabel20
            // 
            resources.ApplyResources(this.transparentLabel20, "transparentLabel20");
            this.transparentLabel20.AutoSize = false;
            this.transparentLabel20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel20.Blink = 0;
            this.transparentLabel20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel20.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel20.Framed = false;
            this.transparentLabel20.Name = "transparentLabel20";
            this.transparentLabel20.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel20.Transparent = false;
            // 
            // rbAnalysisOrderTime
            // 
            resources.ApplyResources(this.rbAnalysisOrderTime, "rbAnalysisOrderTime");
            this.rbAnalysisOrderTime.Name = "rbAnalysisOrderTime";
            this.rbAnalysisOrderTime.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.rbAnalysisOrderTime.Silent = false;
            this.rbAnalysisOrderTime.Click += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // rbAnalysisOrderNormal
            // 
            resources.ApplyResources(this.rbAnalysisOrderNormal, "rbAnalysisOrderNormal");
            this.rbAnalysisOrderNormal.Checked = true;
            this.rbAnalysisOrderNormal.Name = "rbAnalysisOrderNormal";
            this.rbAnalysisOrderNormal.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.rbAnalysisOrderNormal.Silent = false;
            this.rbAnalysisOrderNormal.Click += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // rbAnalysisOrderRandom
            // 
            resources.ApplyResources(this.rbAnalysisOrderRandom, "rbAnalysisOrderRandom");
            this.rbAnalysisOrderRandom.Name = "rbAnalysisOrderRandom";
            this.rbAnalysisOrderRandom.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.rbAnalysisOrderRandom.Silent = false;
            this.rbAnalysisOrderRandom.Click += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // tabPageQA
            // 
            resources.ApplyResources(this.tabPageQA, "tabPageQA");
            this.tabPageQA.Controls.Add(this.transparentPanel18);
            this.tabPageQA.Name = "tabPageQA";
            // 
            // transparentPanel18
            // 
            resources.ApplyResources(this.transparentPanel18, "transparentPanel18");
            this.transparentPanel18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentPanel18.Controls.Add(this.udCalibrationinterval);
            this.transparentPanel18.Controls.Add(this.transparentLabel12);
            this.transparentPanel18.Controls.Add(this.transparentLabel10);
            this.transparentPanel18.Controls.Add(this.btnRunAutoControlNow);
            this.transparentPanel18.Controls.Add(this.cbRunAfterCalibration);
            this.transparentPanel18.Controls.Add(this.transparentLabel5);
            this.transparentPanel18.Controls.Add(this.cbRunAtReagentChange);
            this.transparentPanel18.Controls.Add(this.pnlRunEveryXHour);
            this.transparentPanel18.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel18.Framed = false;
            this.transparentPanel18.Name = "transparentPanel18";
            this.transparentPanel18.PenColor = System.Drawing.Color.Black;
            this.transparentPanel18.Transparent = false;
            // 
            // udCalibrationinterval
            // 
            resources.ApplyResources(this.udCalibrationinterval, "udCalibrationinterval");
            this.udCalibrationinterval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.udCalibrationinterval.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.udCalibrationinterval.Maximum = 12;
            this.udCalibrationinterval.MaxLength = 2;
            this.udCalibrationinterval.Minimum = 1;
            this.udCalibrationinterval.Name = "udCalibrationinterval";
            this.udCalibrationinterval.NextControl = this.coloredButtonReturn;
            this.udCalibrationinterval.ReadOnly = false;
            this.udCalibrationinterval.RollOver = false;
            this.udCalibrationinterval.theInputPanel = null;
            this.udCalibrationinterval.UseBitmap = true;
            this.udCalibrationinterval.Value = ((double)(6));
            this.udCalibrationinterval.ValueChanged += new System.EventHandler(this.SIPud_ValueChanged);
            // 
            // transparentLabel12
            // 
            resources.ApplyResources(this.transparentLabel12, "transparentLabel12");
            this.transparentLabel12.AutoSize = false;
            this.transparentLabel12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel12.Blink = 0;
            this.transparentLabel12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel12.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel12.Framed = false;
            this.transparentLabel12.Name = "transparentLabel12";
            this.transparentLabel12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel12.Transparent = true;
            // 
            // transparentLabel10
            // 
            resources.ApplyResources(this.transparentLabel10, "transparentLabel10");
            this.transparentLabel10.AutoSize = false;
            this.transparentLabel10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel10.Blink = 0;
            this.transparentLabel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel10.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel10.Framed = false;
            this.transparentLabel10.Name = "transparentLabel10";
            this.transparentLabel10.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel10.Transparent = false;
            // 
            // btnRunAutoControlNow
            // 
            resources.ApplyResources(this.btnRunAutoControlNow, "btnRunAutoControlNow");
            this.btnRunAutoControlNow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnRunAutoControlNow.BackColorControl = null;
            this.btnRunAutoControlNow.Blink = 0;
            this.btnRunAutoControlNow.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnRunAutoControlNow.LastControl = null;
            this.btnRunAutoControlNow.MultipleLines = false;
            this.btnRunAutoControlNow.Name = "btnRunAutoControlNow";
            this.btnRunAutoControlNow.NextControl = this.coloredButtonReturn;
            this.btnRunAutoControlNow.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnRunAutoControlNow.NormalImage")));
            this.btnRunAutoControlNow.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnRunAutoControlNow.PressedImage")));
            this.btnRunAutoControlNow.RepeatKey = false;
            this.btnRunAutoControlNow.Transparent = true;
            this.btnRunAutoControlNow.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnRunAutoControlNow.Click += new System.EventHandler(this.btnRunAutoControlNow_Click);
            // 
            // cbRunAfterCalibration
            // 
            resources.ApplyResources(this.cbRunAfterCalibration, "cbRunAfterCalibration");
            this.cbRunAfterCalibration.Name = "cbRunAfterCalibration";
            this.cbRunAfterCalibration.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbRunAfterCalibration.Silent = false;
            this.cbRunAfterCalibration.CheckStateChanged += new System.EventHandler(this.cbRunAfterCalibration_CheckStateChanged);
            this.cbRunAfterCalibration.Click += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // transparentLabel5
            // 
            resources.ApplyResources(this.transparentLabel5, "transparentLabel5");
            this.transparentLabel5.AutoSize = false;
            this.transparentLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel5.Blink = 0;
            this.transparentLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel5.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel5.Framed = false;
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel5.Transparent = false;
            // 
            // cbRunAtReagentChange
            // 
            resources.ApplyResources(this.cbRunAtReagentChange, "cbRunAtReagentChange");
            this.cbRunAtReagentChange.Name = "cbRunAtReagentChange";
            this.cbRunAtReagentChange.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbRunAtReagentChange.Silent = false;
            this.cbRunAtReagentChange.CheckStateChanged += new System.EventHandler(this.cbRunAtReagentChange_CheckStateChanged);
            this.cbRunAtReagentChange.Click += new System.EventHandler(this.SetDirtyOnEvent);
            // 
            // pnlRunEveryXHour
            // 
            resources.ApplyResources(this.pnlRunEveryXHour, "pnlRunEveryXHour");
            this.pnlRunEveryXHour.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.pnlRunEveryXHour.Controls.Add(this.udHours);
            this.pnlRunEveryXHour.Controls.Add(this.lblHour);
            this.pnlRunEveryXHour.Controls.Add(this.transparentLabel9);
            this.pnlRunEveryXHour.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.pnlRunEveryXHour.Framed = false;
            this.pnlRunEveryXHour.Name = "pnlRunEveryXHour";
            this.pnlRunEveryXHour.PenColor = System.Drawing.Color.Black;
            this.pnlRunEveryXHour.Transparent = false;
            // 
            // udHours
            // 
            resources.ApplyResources(this.udHours, "udHours");
            this.udHours.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.udHours.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.udHours.Maximum = 72;
            this.udHours.MaxLength = 2;
            this.udHours.Minimum = 1;
            this.udHours.Name = "udHours";
            this.udHours.NextControl = this.coloredButtonReturn;
            this.udHours.ReadOnly = false;
            this.udHours.RollOver = false;
            this.udHours.theInputPanel = null;
            this.udHours.UseBitmap = true;
            this.udHours.Value = ((double)(6));
            this.udHours.ValueChanged += new System.EventHandler(this.SIPud_ValueChanged);
            // 
            // lblHour
            // 
            resources.ApplyResources(this.lblHour, "lblHour");
            this.lblHour.AutoSize = false;
            this.lblHour.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.lblHour.Blink = 0;
            this.lblHour.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.lblHour.FrameColor = System.Drawing.Color.Black;
            this.lblHour.Framed = false;
            this.lblHour.Name = "lblHour";
            this.lblHour.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblHour.Transparent = true;
            // 
            // transparentLabel9
            // 
            resources.ApplyResources(this.transparentLabel9, "transparentLabel9");
            this.transparentLabel9.AutoSize = false;
            this.transparentLabel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.transparentLabel9.Blink = 0;
            this.transparentLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabel9.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel9.Framed = false;
            this.transparentLabel9.Name = "transparentLabel9";
            this.transparentLabel9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel9.Transparent = true;
            // 
            // FormIscusParameters
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.coloredButtonReturn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIscusParameters";
            this.Load += new System.EventHandler(this.FormIscusParameters_Load);
            this.GotFocus += new System.EventHandler(this.FormIscusParameters_GotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormIscusParameters_MouseDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPageScaling.ResumeLayout(false);
            this.transparentPanel9.ResumeLayout(false);
            this.transparentPanel2.ResumeLayout(false);
            this.panelNormalInterval.ResumeLayout(false);
            this.tabPageUnits.ResumeLayout(false);
            this.transparentPanel4.ResumeLayout(false);
            this.tabPageCatheters.ResumeLayout(false);
            this.transparentPanel5.ResumeLayout(false);
            this.tabPagePrinting.ResumeLayout(false);
            this.transparentPanel10.ResumeLayout(false);
            this.tabPageSound.ResumeLayout(false);
            this.transparentPanel15.ResumeLayout(false);
            this.transparentPanelSoundChoices.ResumeLayout(false);
            this.tabPageNetwork.ResumeLayout(false);
            this.transparentPanel16.ResumeLayout(false);
            this.panelRemoteLogHost.ResumeLayout(false);
            this.panelRemoteDataHost.ResumeLayout(false);
            this.tabPageSDCard.ResumeLayout(false);
            this.transparentPanel17.ResumeLayout(false);
            this.panelLanguages.ResumeLayout(false);
            this.panelApplications.ResumeLayout(false);
            this.transparentPanelMountSD.ResumeLayout(false);
            this.tabPageVialType.ResumeLayout(false);
            this.transparentPanel1.ResumeLayout(false);
            this.tabPageQA.ResumeLayout(false);
            this.transparentPanel18.ResumeLayout(false);
            this.pnlRunEveryXHour.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
