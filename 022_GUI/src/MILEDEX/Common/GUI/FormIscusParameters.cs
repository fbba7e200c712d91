using System;
using System.ComponentModel;
using System.Resources;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using System.Xml.Xsl;
using Common;
using MILEDEX.ViewLibrary.Interfaces;
using IServices;
using MILEDEX.WinCEControls;

namespace MILEDEX.Common.GUI
{
	/// <summary>
	/// Summary description for FormIscusParameters.
	/// </summary>
	public partial class FormIscusParameters : MILEDEX.WinCEControls.FormWithTryAction
	{
        #region Member variables
        private const int SERIAL_COM_BAUD_RATE = 19200;
        // To keep track of callers of this form
        private IViewController theIViewController;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonReturn;

        private MILEDEX.WinCEControls.TabControlSound tabControl1;
        private System.Windows.Forms.TabPage tabPageScaling;
        private System.Windows.Forms.TabPage tabPagePrinting;
        private System.Windows.Forms.TabPage tabPageSound;
        private System.Windows.Forms.TabPage tabPageCatheters;
        private System.Windows.Forms.TabPage tabPageNetwork;
        private System.Windows.Forms.TabPage tabPageSDCard;
        private MILEDEX.WinCEControls.CheckBoxSound checkBoxSound;

        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel2;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonPrintAll;
        private MILEDEX.WinCEControls.TransparentPanel transparentPanelDailyPrintTime;
        private MILEDEX.WinCEControls.ComboBoxSound comboBoxSoundDailyPrintTimeMinute;
        private MILEDEX.WinCEControls.ComboBoxSound comboBoxSoundDailyPrintTimeHour;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
        private MILEDEX.WinCEControls.CheckBoxSound checkBoxSoundAutomaticPrintOut;
        private MILEDEX.WinCEControls.SIPTextBox sipTextBoxEdit;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonAdd;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonDelete;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonLoadSettings;
        private System.Windows.Forms.Label labelEnterSD;
        private System.Windows.Forms.Label labelLoadFromSD;
        private System.Windows.Forms.Label labelStoreOnSD;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonStoreSettings;
        private MILEDEX.WinCEControls.CheckBoxSound checkBoxSendLog;
        private MILEDEX.WinCEControls.TransparentPanel panelRemoteLogHost;
        private System.Windows.Forms.Label label6;
        private MILEDEX.WinCEControls.SIPNumericBox sipTextBoxRemoteLogPort;
        private System.Windows.Forms.Label label3;
        private MILEDEX.WinCEControls.SIPTextBox sipTextBoxRemoteLogHost;
        private MILEDEX.WinCEControls.CheckBoxSound checkBoxSendData;
        private MILEDEX.WinCEControls.CheckBoxSound checkBoxSendSerialData;
        private MILEDEX.WinCEControls.TransparentPanel transparentPanel2;
        private System.Windows.Forms.Label labelAnalyte;
        private MILEDEX.WinCEControls.ComboBoxSound comboBoxAnalytes;
        private System.Windows.Forms.Label labelCatheter;
        private MILEDEX.WinCEControls.ComboBoxSound comboBoxCatheters;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonPrint;
        private System.Windows.Forms.Label lblInstruction;
        private MILEDEX.WinCEControls.TransparentPanel panel1;
        private System.Windows.Forms.Label labelYAxisScale;
        private MILEDEX.WinCEControls.CheckBoxSound checkBoxUseNormalInterval;
        private MILEDEX.WinCEControls.TransparentPanel panelNormalInterval;
        private MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxNormalIntervalMax;
        private MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxNormalIntervalMin;
        private System.Windows.Forms.Label labelNormalIntervalMin;
        private System.Windows.Forms.Label labelNormalIntervalMax;
        private MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxYMin;
        private MILEDEX.WinCEControls.SIPNumericBox sipNumericBoxYMax;
        private System.Windows.Forms.Label labelYMin;
        private System.Windows.Forms.Label labelYMax;
        private MILEDEX.WinCEControls.TransparentPanel transparentPanelMountSD;
        /// <summary>
        /// Marks whether the window has been set up for display.
        /// </summary>
        private bool isPrepared;
        /// <summary>
        /// Per-catheter parameters indexed by two dimensions.
        /// </summary>
        private ParameterCatheter[,] parameterCatheter;
        private ParameterAnalyte[] parameterAnalyte;
        private bool isReturnDirty;
        /// <summary>
        /// Set when a catheter is added or deleted, so the change can be handled when the window is
        /// left.
        /// </summary>
        private bool catheterAddedOrDeleted = false;

        private System.Windows.Forms.TabPage tabPageUnits;
        private MILEDEX.WinCEControls.TransparentPanel transparentPanel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private MILEDEX.WinCEControls.ComboBoxSound comboBoxSoundUnit;
        private MILEDEX.WinCEControls.ListBoxSound listBoxAnalytes;
        private System.Windows.Forms.Label labelYMaxUnit;
        private System.Windows.Forms.Label labelYMinUnit;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
        private MILEDEX.WinCEControls.TransparentPanel panelSendData;
        private System.Windows.Forms.Label label5;
        private MILEDEX.WinCEControls.SIPNumericBox sipTextBoxRemoteDataPort;
        private System.Windows.Forms.Label label1;
        private MILEDEX.WinCEControls.SIPTextBox sipTextBoxRemoteDataHost;
        private MILEDEX.WinCEControls.TransparentPanel panelRemoteDataHost;
        private MILEDEX.WinCEControls.RadioButtonSound radioButtonSoundMenuSelSound;
        private MILEDEX.WinCEControls.RadioButtonSound radioButtonSoundMenuPopSound;
        private MILEDEX.WinCEControls.TransparentPanel transparentPanelSoundChoices;
        private bool InitialSoundSetting;
        private MILEDEX.WinCEControls.ListBoxSound listBoxCatheterLocations;
        private PictureBox pictureBox2;
        private string ClickFile;
        /// <summary>
        /// Guards against reacting to control events while values are being written into the
        /// controls by code.
        /// </summary>
        private bool settingAttribute = false;
        private RadioButton radioButtonEN;
        private RadioButton radioButtonSV;
        private RadioButton radioButtonNL;
        private RadioButton radioButtonDK;
        private RadioButton radioButtonIT;
        private RadioButton radioButtonFR;
        private RadioButton radioButtonES;
        private RadioButton radioButtonDELU;
        private Panel panelLanguages;
        private RadioButton radioButtonDE;
        private Panel panelApplications;
        private Label label7;
        private ComboBox comboBoxApplications;
        private RadioButton radioButtonDEAT;
        private String PATIENT_DATA_DEVICE;
        private String PATIENT_DATA_DIR;
        private Label labelIP;
        private TabPage tabPageVialType;
        private ImageList imageList1;
        private VialIndicator viMicrovial;
        private TransparentLabel transparentLabel4;
        private TransparentPanel transparentPanel1;
        private TransparentLabel lblMicrovial;
        private Label label8;
        private TransparentPanel transparentPanel3;
        private RadioButtonSound rbXML;
        private RadioButtonSound rbASTM;
        private TabPage tabPageQA;
        private TransparentPanel transparentPanel5;
        private TransparentLabel transparentLabel5;
        private TransparentPanel panelRunRegularly;
        private TransparentLabel lblHour;
        private SIPNumUpDown udHours;
        private ColoredButton btnRunAutoControlNow;
        private CheckBoxSound cbRunAtReagentChange;
        private TransparentPanel panelMultipleSampleInjections;
        private CheckBoxSound cbMultipleSampleInjections;
        private SIPNumUpDown udMultipleSampleInjections;
        private CheckBoxSound cbUseVialID;
        private CheckBoxSound cbTrendReminder;
        private VialIndicator viETH;
        private TransparentLabel lblChromacol;
        private VialIndicator viChromacol;
        private TransparentLabel lblETH;
        private TransparentPanel transparentPanel6;
        private TransparentLabel transparentLabel6;
        private CheckBoxSound cbLogErrors;
        private CheckBoxSound cbLogInfo;
        private CheckBoxSound cbOutsideNormalIntervalIndicator;
        private TransparentPanel transparentPanel7;
        private TransparentPanel transparentPanel8;
        private Label label9;
        private ComboBoxSound cbTimeScale;
        private TransparentPanel pnlAnalysisOrder;
        private TransparentLabel transparentLabel20;
        private RadioButtonSound rbAnalysisOrderTime;
        private RadioButtonSound rbAnalysisOrderRandom;
        private RadioButtonSound rbAnalysisOrderNormal;
        private RadioButtonSound rbMiledexExt;
        #endregion

        #region Initializations and exit
        /// <summary>
        /// The result of the last non-null StopClose check, returned when no box is passed.
        /// </summary>
        private bool _stopClose = false;
        /// <summary>
        /// Tells whether closing must be blocked because a chart or normal range is inverted. With
        /// a null box nothing is checked and the last stored result is returned, so callers can ask
        /// again without re-validating. Otherwise the flag is cleared first and rebuilt from the
        /// current box values.
        /// </summary>
        private bool StopClose(SIPNumericBox snb, bool doSetAttributes)
        {
            if (snb == null)
            {
                return (_stopClose);
            }
            else
            {
                _stopClose = false;
            }

            // The chart range needs YMin strictly below YMax. Equal bounds also block, e.g. YMin 5
            // and YMax 5 is rejected.
            if (sipNumericBoxYMin.Value >= sipNumericBoxYMax.Value)
            {
                // When attributes are being set, only an edit to one of the two chart boxes can
                // raise the flag, so a change elsewhere does not block on this range.
                if (doSetAttributes)
                {
                    if ((snb == sipNumericBoxYMax) || (snb == sipNumericBoxYMin))
                    {
                        _stopClose = true;
                    }
                }
                else
                {
                    // Without attribute setting any inverted chart range blocks, whichever box was
                    // passed in.
                    _stopClose = true;
                }
            }

            // The normal range may have equal bounds (Min 4, Max 4 passes). Only Min above Max
            // blocks, unlike the chart range.
            if (sipNumericBoxNormalIntervalMin.Value > sipNumericBoxNormalIntervalMax.Value)
            {
                // The same rule as for the chart range: only an edit to a normal range box raises
                // the flag here.
                if (doSetAttributes)
                {
                    if ((snb == sipNumericBoxNormalIntervalMax) || (snb == sipNumericBoxNormalIntervalMin))
                    {
                        _stopClose = true;
                    }
                }
                else
                {
                    _stopClose = true;
                }
            }

            // Both checks can set the flag, but neither clears it after the reset above, so one
            // inverted range is enough to block.
            return _stopClose;
        }

        /// <summary>
        /// Holds the single window. Once created it is reused for the rest of the process, because
        /// nothing shown here sets it back to null.
        /// </summary>
        private static FormIscusParameters uniqueInstance;
        /// <summary>
        /// Creates the window on the first call only. Later calls return the same object and ignore
        /// the controller they are given, so the first caller's controller stays in place. This is
        /// not thread safe: two first calls at the same time could each build a window.
        /// </summary>
        public static FormIscusParameters GetUniqueInstance(IViewController anIViewController)
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new FormIscusParameters(anIViewController);
            }
            return uniqueInstance;
        }
        #endregion
        /// <summary>
        /// Starts empty, which means no sub folder has been chosen.
        /// </summary>
        private string selectedSubDir = "";

        private CommonGui theCommonGui;
        /// <summary>
        /// Private so that GetUniqueInstance is the only way to create the window.
        /// </summary>
        private FormIscusParameters(IViewController anIViewController)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The controller is stored after InitializeComponent, so designer-created controls
            // must not depend on it during construction.
            theIViewController = anIViewController;
            theCommonGui = CommonGui.GetUniqueInstance(theIViewController);
            // Gives the return button the initial focus.
            this.coloredButtonReturn.Focus();
        }

        public void SetLabel()
        {
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
