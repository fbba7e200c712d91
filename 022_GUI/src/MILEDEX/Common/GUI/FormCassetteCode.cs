#define FORSCUS_ENABLERACKCODEGENERATOR

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using MILEDEX.Common;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;
using MILEDEX.RunInformation;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.Common.GUI
{
    /// <summary>
    /// Summary description for FormCassetteCode.
    /// </summary>
    public class FormCassetteCode : FormWithTryAction
    {
        private const uint RACK_CODE_PRODUCTION = 0x00000000;
        private const uint RACK_CODE_CLEANING = 0x000000ff;

        private IViewController theIViewController;

        private Label labelEnterReagentCassetteCode;
        private InputPanel inputPanel1;
        private TransparentLabel transparentLabelCodeError;
        private PictureBox pictureBox2;
        private ColoredButton coloredButtonChangeReagentCassette;
        private Label labelReagentCassetteCode;
        private Label label1;
        private Label label2;
        private Label labelExpireDate;
        private Label labelRemainingAnalyses;
        private Label label3;
        private ColoredButton coloredButtonReturn;
        private Label label4;
        private Label labelCode;
        private TransparentPanel transparentPanel3;
        private TransparentPanel transparentPanelChange;
        private TransparentPanel transparentPanelStatus;
        private Label label5;
        private TransparentLabel transparentLabel1;
        private SIPTextBox textBoxReagentCassetteCode1;
        private TransparentPanel transparentPanelCassetteCode;
        private SIPTextBox textBoxReagentCassetteCode2;
        private SIPTextBox textBoxReagentCassetteCode3;
        private TransparentPanel transparentPanel2;
        private TransparentPanel transparentPanel4;
        private Label labelUpdating;
        private TransparentLabel transparentLabelEjection;
        private Boolean NoTextBoxCheck;
        private ColoredButton coloredButtonNoCode;
        public string CassetteCode = "";

        private Form fromForm;
        private ColoredButton coloredButtonCancel;

        private TransparentPanel transparentPanelReagentIndicators;
        private ReagentVialStatus reagentVialStatus1;
        private Label labelBottle1CalibrationDateTime;
        private Label labelBottle7CalibrationDateTime;
        private Label labelBottle8CalibrationDateTime;
        private ReagentVialStatus reagentVialStatus8;
        private ReagentVialStatus reagentVialStatus7;
        private ReagentVialStatus reagentVialStatus6;
        private ReagentVialStatus reagentVialStatus5;
        private ReagentVialStatus reagentVialStatus4;
        private ReagentVialStatus reagentVialStatus3;
        private ReagentVialStatus reagentVialStatus2;
        private Label labelBottle6CalibrationDateTime;
        private Label labelBottle5CalibrationDateTime;
        private Label labelBottle4CalibrationDateTime;
        private Label labelBottle3CalibrationDateTime;
        private Label labelBottle2CalibrationDateTime;
        private Label labelBottle1;
        private Label labelBottle2;
        private Label labelBottle3;
        private Label labelBottle4;
        private Label labelBottle5;
        private Label labelBottle6;
        private Label labelBottle8;
        private Label labelBottle7;
        private RadioButtonSound rbUseCode;
        private RadioButtonSound rbCustom;
        private System.Windows.Forms.Panel pnlCassetteCode;
        private TransparentPanel pnlEditPosition;
        private TransparentLabel lblPositionButtons;
        private ColoredButton btnEditPosition1;
        private ColoredButton btnEditPosition2;
        private ColoredButton btnEditPosition3;
        private ColoredButton btnEditPosition4;
        private ColoredButton btnEditPosition5;
        private ColoredButton btnEditPosition6;
        private TransparentPanel transparentPanel1;
        private ColoredButton btnEditPosition8;
        private ColoredButton btnEditPosition7;
        private bool allowCustomReagents;
        private ColoredButton btnSetProductionCode;
        private ColoredButton btnSetCleaningCode;
        private CommonGui theCommonGui;
        private bool productionMode;

        // the only instance of this class  //http://www.dofactory.com/Patterns/PatternSingleton.aspx
        private static FormCassetteCode uniqueInstance = null;

        private DateTime expireDate = DateTime.MaxValue;

        bool _reagentRackIsOut = false;
        private bool _noReagentRack = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public FormCassetteCode(IViewController anIViewController, Boolean inProductionMode)
        {
            InitializeComponent();

            // only one
            if (uniqueInstance != null)
            {
                throw new ApplicationException("Singleton! (with strange implementation) Use GetUniqueInstance() instead");
            }
            uniqueInstance = this;

            theIViewController = anIViewController;

            theCommonGui = CommonGui.GetUniqueInstance(theIViewController);

            productionMode = inProductionMode;

            btnSetProductionCode.Visible = false;
            btnSetCleaningCode.Visible = false;

            ReagentRackIsOut = false;
            transparentLabelEjection.Visible = false;

            // add the analyteCode to the reagentVialStatus components
            // and add the reagentCode as well
            // Otherwise the calibration pictures (foldertree=>calibration) will not work
            reagentVialStatus1.AnalyteCode = "Glucose";
            reagentVialStatus1.ReagentCode = "GlucoseReagent";
            reagentVialStatus2.AnalyteCode = "Lactate";
            reagentVialStatus2.ReagentCode = "LactateReagent";
            reagentVialStatus3.AnalyteCode = "Pyruvate";
            reagentVialStatus3.ReagentCode = "PyruvateReagent";
            reagentVialStatus4.AnalyteCode = "Glycerol";
            reagentVialStatus4.ReagentCode = "GlycerolReagent";
            reagentVialStatus5.AnalyteCode = "Glutamate";
            reagentVialStatus5.ReagentCode = "GlutamateReagent";
            reagentVialStatus6.AnalyteCode = "Urea";
            reagentVialStatus6.ReagentCode = "UreaReagent";
            reagentVialStatus7.AnalyteCode = "AutoControlLow"; 
            reagentVialStatus7.ReagentCode = "AutoControlLow";
            reagentVialStatus8.AnalyteCode = "AutoControlMedium";
            reagentVialStatus8.ReagentCode = "AutoControlMedium";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxReagentCassetteCode1 = new SIPTextBox();
            this.textBoxReagentCassetteCode2 = new SIPTextBox();
            this.textBoxReagentCassetteCode3 = new SIPTextBox();
            this.coloredButtonNoCode = new ColoredButton();
            this.coloredButtonChangeReagentCassette = new ColoredButton();
            this.coloredButtonReturn = new ColoredButton();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.labelEnterReagentCassetteCode = new System.Windows.Forms.Label();
            this.transparentLabelCodeError = new MILEDEX.WinCEControls.TransparentLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelReagentCassetteCode = new System.Windows.Forms.Label();
            this.labelBottle1 = new System.Windows.Forms.Label();
            this.labelBottle2 = new System.Windows.Forms.Label();
            this.labelBottle3 = new System.Windows.Forms.Label();
            this.labelBottle4 = new System.Windows.Forms.Label();
            this.labelBottle5 = new System.Windows.Forms.Label();
            this.labelBottle6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelExpireDate = new System.Windows.Forms.Label();
            this.labelRemainingAnalyses = new System.Windows.Forms.Label();
            this.transparentPanelStatus = new MILEDEX.WinCEControls.TransparentPanel();
            this.transparentPanelReagentIndicators = new MILEDEX.WinCEControls.TransparentPanel();
            this.reagentVialStatus8 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus7 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus6 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus5 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus4 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus3 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus2 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus1 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.labelBottle8 = new System.Windows.Forms.Label();
            this.labelBottle8CalibrationDateTime = new System.Windows.Forms.Label();
            this.labelBottle7 = new System.Windows.Forms.Label();
            this.labelBottle7CalibrationDateTime = new System.Windows.Forms.Label();
            this.labelUpdating = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelBottle6CalibrationDateTime = new System.Windows.Forms.Label();
            this.labelBottle5CalibrationDateTime = new System.Windows.Forms.Label();
            this.labelBottle4CalibrationDateTime = new System.Windows.Forms.Label();
            this.labelBottle3CalibrationDateTime = new System.Windows.Forms.Label();
            this.labelBottle2CalibrationDateTime = new System.Windows.Forms.Label();
            this.transparentPanel3 = new MILEDEX.WinCEControls.TransparentPanel();
            this.labelBottle1CalibrationDateTime = new System.Windows.Forms.Label();
            this.labelCode = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.transparentPanelChange = new MILEDEX.WinCEControls.TransparentPanel();
            this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentPanelCassetteCode = new MILEDEX.WinCEControls.TransparentPanel();
            this.transparentPanel4 = new MILEDEX.WinCEControls.TransparentPanel();
            this.transparentPanel2 = new MILEDEX.WinCEControls.TransparentPanel();
            this.transparentLabelEjection = new MILEDEX.WinCEControls.TransparentLabel();
            this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.rbCustom = new MILEDEX.WinCEControls.RadioButtonSound();
            this.rbUseCode = new MILEDEX.WinCEControls.RadioButtonSound();
            this.pnlCassetteCode = new System.Windows.Forms.Panel();
            this.pnlEditPosition = new MILEDEX.WinCEControls.TransparentPanel();
            this.btnEditPosition8 = new MILEDEX.WinCEControls.ColoredButton();
            this.btnEditPosition7 = new MILEDEX.WinCEControls.ColoredButton();
            this.btnEditPosition6 = new MILEDEX.WinCEControls.ColoredButton();
            this.btnEditPosition5 = new MILEDEX.WinCEControls.ColoredButton();
            this.btnEditPosition4 = new MILEDEX.WinCEControls.ColoredButton();
            this.btnEditPosition3 = new MILEDEX.WinCEControls.ColoredButton();
            this.btnEditPosition2 = new MILEDEX.WinCEControls.ColoredButton();
            this.lblPositionButtons = new MILEDEX.WinCEControls.TransparentLabel();
            this.btnEditPosition1 = new MILEDEX.WinCEControls.ColoredButton();
            this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
            this.btnSetProductionCode = new MILEDEX.WinCEControls.ColoredButton();
            this.btnSetCleaningCode = new MILEDEX.WinCEControls.ColoredButton();
            // 
            // textBoxReagentCassetteCode1
            // 
            this.textBoxReagentCassetteCode1.AcceptsTab = true;
            this.textBoxReagentCassetteCode1.DiacriticCharacters = false;
            this.textBoxReagentCassetteCode1.FolderProof = false;
            this.textBoxReagentCassetteCode1.Font = new System.Drawing.Font("Arial", 24F);
            this.textBoxReagentCassetteCode1.GreekCharacters = false;
            this.textBoxReagentCassetteCode1.LastControl = null;
            this.textBoxReagentCassetteCode1.Location = new System.Drawing.Point(3, 3);
            this.textBoxReagentCassetteCode1.MaxLength = 3;
            this.textBoxReagentCassetteCode1.NextControl = this.textBoxReagentCassetteCode2;
            this.textBoxReagentCassetteCode1.Size = new System.Drawing.Size(104, 44);
            this.textBoxReagentCassetteCode1.Text = "";
            this.textBoxReagentCassetteCode1.theInputPanel = this.inputPanel1;
            this.textBoxReagentCassetteCode1.LostFocus += new System.EventHandler(this.textBoxReagentCassetteCode1_LostFocus);
            this.textBoxReagentCassetteCode1.GotFocus += new System.EventHandler(this.textBoxReagentCassetteCode1_GotFocus);
            this.textBoxReagentCassetteCode1.TextChanged += new System.EventHandler(this.textBoxReagentCassetteCode1_TextChanged);
            // 
            // textBoxReagentCassetteCode2
            // 
            this.textBoxReagentCassetteCode2.AcceptsTab = true;
            this.textBoxReagentCassetteCode2.DiacriticCharacters = false;
            this.textBoxReagentCassetteCode2.FolderProof = false;
            this.textBoxReagentCassetteCode2.Font = new System.Drawing.Font("Arial", 24F);
            this.textBoxReagentCassetteCode2.GreekCharacters = false;
            this.textBoxReagentCassetteCode2.LastControl = null;
            this.textBoxReagentCassetteCode2.Location = new System.Drawing.Point(122, 3);
            this.textBoxReagentCassetteCode2.MaxLength = 3;
            this.textBoxReagentCassetteCode2.NextControl = this.textBoxReagentCassetteCode3;
            this.textBoxReagentCassetteCode2.Size = new System.Drawing.Size(104, 44);
            this.textBoxReagentCassetteCode2.Text = "";
            this.textBoxReagentCassetteCode2.theInputPanel = this.inputPanel1;
            this.textBoxReagentCassetteCode2.LostFocus += new System.EventHandler(this.textBoxReagentCassetteCode2_LostFocus);
            this.textBoxReagentCassetteCode2.GotFocus += new System.EventHandler(this.textBoxReagentCassetteCode2_GotFocus);
            this.textBoxReagentCassetteCode2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxReagentCassetteCode2_KeyPress);
            this.textBoxReagentCassetteCode2.TextChanged += new System.EventHandler(this.textBoxReagentCassetteCode2_TextChanged);
            // 
            // textBoxReagentCassetteCode3
            // 
            this.textBoxReagentCassetteCode3.AcceptsTab = true;
            this.textBoxReagentCassetteCode3.DiacriticCharacters = false;
            this.textBoxReagentCassetteCode3.FolderProof = false;
            this.textBoxReagentCassetteCode3.Font = new System.Drawing.Font("Arial", 24F);
            this.textBoxReagentCassetteCode3.GreekCharacters = false;
            this.textBoxReagentCassetteCode3.LastControl = null;
            this.textBoxReagentCassetteCode3.Location = new System.Drawing.Point(241, 3);
            this.textBoxReagentCassetteCode3.MaxLength = 3;
            this.textBoxReagentCassetteCode3.NextControl = this.coloredButtonNoCode;
            this.textBoxReagentCassetteCode3.Size = new System.Drawing.Size(104, 44);
            this.textBoxReagentCassetteCode3.Text = "";
            this.textBoxReagentCassetteCode3.theInputPanel = this.inputPanel1;
            this.textBoxReagentCassetteCode3.LostFocus += new System.EventHandler(this.textBoxReagentCassetteCode3_LostFocus);
            this.textBoxReagentCassetteCode3.GotFocus += new System.EventHandler(this.textBoxReagentCassetteCode3_GotFocus);
            this.textBoxReagentCassetteCode3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxReagentCassetteCode3_KeyPress);
            this.textBoxReagentCassetteCode3.TextChanged += new System.EventHandler(this.textBoxReagentCassetteCode3_TextChanged);
            // 
            // coloredButtonNoCode
            // 
            this.coloredButtonNoCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonNoCode.Blink = 0;
            this.coloredButtonNoCode.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonNoCode.LastControl = null;
            this.coloredButtonNoCode.Location = new System.Drawing.Point(624, 168);
            this.coloredButtonNoCode.NextControl = this.coloredButtonChangeReagentCassette;
            this.coloredButtonNoCode.NormalImage = null;
            this.coloredButtonNoCode.PressedImage = null;
            this.coloredButtonNoCode.RepeatKey = false;
            this.coloredButtonNoCode.Size = new System.Drawing.Size(128, 48);
            this.coloredButtonNoCode.Text = "No Code";
            this.coloredButtonNoCode.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonNoCode.Click += new System.EventHandler(this.coloredButtonNoCode_Click);
            // 
            // coloredButtonChangeReagentCassette
            // 
            this.coloredButtonChangeReagentCassette.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonChangeReagentCassette.Blink = 0;
            this.coloredButtonChangeReagentCassette.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonChangeReagentCassette.LastControl = null;
            this.coloredButtonChangeReagentCassette.Location = new System.Drawing.Point(624, 168);
            this.coloredButtonChangeReagentCassette.NextControl = this.coloredButtonReturn;
            this.coloredButtonChangeReagentCassette.NormalImage = null;
            this.coloredButtonChangeReagentCassette.PressedImage = null;
            this.coloredButtonChangeReagentCassette.RepeatKey = false;
            this.coloredButtonChangeReagentCassette.Size = new System.Drawing.Size(128, 48);
            this.coloredButtonChangeReagentCassette.Text = "Change";
            this.coloredButtonChangeReagentCassette.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonChangeReagentCassette.Click += new System.EventHandler(this.coloredButtonChangeReagentCassette_Click);
            // 
            // coloredButtonReturn
            // 
            this.coloredButtonReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonReturn.Blink = 0;
            this.coloredButtonReturn.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonReturn.LastControl = null;
            this.coloredButtonReturn.Location = new System.Drawing.Point(624, 530);
            this.coloredButtonReturn.NextControl = this.textBoxReagentCassetteCode1;
            this.coloredButtonReturn.NormalImage = null;
            this.coloredButtonReturn.PressedImage = null;
            this.coloredButtonReturn.RepeatKey = false;
            this.coloredButtonReturn.Size = new System.Drawing.Size(128, 36);
            this.coloredButtonReturn.Text = "Return";
            this.coloredButtonReturn.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
            this.coloredButtonReturn.Click += new System.EventHandler(this.coloredButtonReturn_Click);
            // 
            // labelEnterReagentCassetteCode
            // 
            this.labelEnterReagentCassetteCode.Font = new System.Drawing.Font("Arial", 21.75F);
            this.labelEnterReagentCassetteCode.Location = new System.Drawing.Point(0, 8);
            this.labelEnterReagentCassetteCode.Size = new System.Drawing.Size(408, 48);
            this.labelEnterReagentCassetteCode.Text = "Enter Reagent Cassette code";
            this.labelEnterReagentCassetteCode.Visible = false;
            this.labelEnterReagentCassetteCode.ParentChanged += new System.EventHandler(this.labelEnterReagentCassetteCode_ParentChanged);
            // 
            // transparentLabelCodeError
            // 
            this.transparentLabelCodeError.AutoSize = false;
            this.transparentLabelCodeError.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.transparentLabelCodeError.Blink = 0;
            this.transparentLabelCodeError.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
            this.transparentLabelCodeError.ForeColor = System.Drawing.Color.Red;
            this.transparentLabelCodeError.Framed = false;
            this.transparentLabelCodeError.Location = new System.Drawing.Point(536, 56);
            this.transparentLabelCodeError.Size = new System.Drawing.Size(232, 23);
            this.transparentLabelCodeError.Text = "* Code is not correct";
            this.transparentLabelCodeError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabelCodeError.Transparent = false;
            this.transparentLabelCodeError.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Size = new System.Drawing.Size(800, 48);
            // 
            // labelReagentCassetteCode
            // 
            this.labelReagentCassetteCode.Font = new System.Drawing.Font("Arial", 21.75F);
            this.labelReagentCassetteCode.Location = new System.Drawing.Point(80, 8);
            this.labelReagentCassetteCode.Size = new System.Drawing.Size(324, 48);
            this.labelReagentCassetteCode.Text = "Reagent Cassette code";
            // 
            // labelBottle1
            // 
            this.labelBottle1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle1.Location = new System.Drawing.Point(38, 153);
            this.labelBottle1.Size = new System.Drawing.Size(122, 28);
            this.labelBottle1.Click += new System.EventHandler(this.labelBottle1_Click);
            // 
            // labelBottle2
            // 
            this.labelBottle2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle2.Location = new System.Drawing.Point(38, 181);
            this.labelBottle2.Size = new System.Drawing.Size(122, 28);
            this.labelBottle2.Click += new System.EventHandler(this.labelBottle2_Click);
            // 
            // labelBottle3
            // 
            this.labelBottle3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle3.Location = new System.Drawing.Point(38, 209);
            this.labelBottle3.Size = new System.Drawing.Size(122, 28);
            this.labelBottle3.Click += new System.EventHandler(this.labelBottle3_Click);
            // 
            // labelBottle4
            // 
            this.labelBottle4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle4.Location = new System.Drawing.Point(38, 237);
            this.labelBottle4.Size = new System.Drawing.Size(122, 28);
            this.labelBottle4.Click += new System.EventHandler(this.labelBottle4_Click);
            // 
            // labelBottle5
            // 
            this.labelBottle5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle5.Location = new System.Drawing.Point(38, 265);
            this.labelBottle5.Size = new System.Drawing.Size(122, 28);
            this.labelBottle5.Click += new System.EventHandler(this.labelBottle5_Click);
            // 
            // labelBottle6
            // 
            this.labelBottle6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle6.Location = new System.Drawing.Point(38, 293);
            this.labelBottle6.Size = new System.Drawing.Size(122, 28);
            this.labelBottle6.Text = "Calibrator";
            this.labelBottle6.Click += new System.EventHandler(this.labelBottle6_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(8, 64);
            this.label1.Size = new System.Drawing.Size(136, 24);
            this.label1.Text = "Expire date:";
            this.label1.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(8, 96);
            this.label2.Size = new System.Drawing.Size(176, 20);
            this.label2.Text = "Remaining analyses:";
            this.label2.ParentChanged += new System.EventHandler(this.label2_ParentChanged);
            // 
            // labelExpireDate
            // 
            this.labelExpireDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelExpireDate.Location = new System.Drawing.Point(152, 64);
            this.labelExpireDate.Size = new System.Drawing.Size(224, 24);
            this.labelExpireDate.ParentChanged += new System.EventHandler(this.labelExpireDate_ParentChanged);
            // 
            // labelRemainingAnalyses
            // 
            this.labelRemainingAnalyses.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelRemainingAnalyses.Location = new System.Drawing.Point(192, 96);
            this.labelRemainingAnalyses.ParentChanged += new System.EventHandler(this.labelRemainingAnalyses_ParentChanged);
            // 
            // transparentPanelStatus
            // 
            this.transparentPanelStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.transparentPanelStatus.Controls.Add(this.transparentPanelReagentIndicators);
            this.transparentPanelStatus.Controls.Add(this.labelBottle8);
            this.transparentPanelStatus.Controls.Add(this.labelBottle8CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.labelBottle7);
            this.transparentPanelStatus.Controls.Add(this.labelBottle7CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.labelUpdating);
            this.transparentPanelStatus.Controls.Add(this.label5);
            this.transparentPanelStatus.Controls.Add(this.labelBottle6CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.labelBottle5CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.labelBottle4CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.labelBottle3CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.labelBottle2CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.transparentPanel3);
            this.transparentPanelStatus.Controls.Add(this.labelBottle1CalibrationDateTime);
            this.transparentPanelStatus.Controls.Add(this.labelCode);
            this.transparentPanelStatus.Controls.Add(this.label4);
            this.transparentPanelStatus.Controls.Add(this.label3);
            this.transparentPanelStatus.Controls.Add(this.labelRemainingAnalyses);
            this.transparentPanelStatus.Controls.Add(this.label1);
            this.transparentPanelStatus.Controls.Add(this.labelExpireDate);
            this.transparentPanelStatus.Controls.Add(this.label2);
            this.transparentPanelStatus.Controls.Add(this.labelBottle1);
            this.transparentPanelStatus.Controls.Add(this.labelBottle2);
            this.transparentPanelStatus.Controls.Add(this.labelBottle3);
            this.transparentPanelStatus.Controls.Add(this.labelBottle4);
            this.transparentPanelStatus.Controls.Add(this.labelBottle5);
            this.transparentPanelStatus.Controls.Add(this.labelBottle6);
            this.transparentPanelStatus.Framed = true;
            this.transparentPanelStatus.Location = new System.Drawing.Point(216, 176);
            this.transparentPanelStatus.Size = new System.Drawing.Size(380, 380);
            this.transparentPanelStatus.Transparent = false;
            // 
            // transparentPanelReagentIndicators
            // 
            this.transparentPanelReagentIndicators.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus8);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus7);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus6);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus5);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus4);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus3);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus2);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus1);
            this.transparentPanelReagentIndicators.Framed = false;
            this.transparentPanelReagentIndicators.Location = new System.Drawing.Point(8, 150);
            this.transparentPanelReagentIndicators.Size = new System.Drawing.Size(24, 222);
            this.transparentPanelReagentIndicators.Transparent = false;
            // 
            // reagentVialStatus8
            // 
            this.reagentVialStatus8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus8.Blink = false;
            this.reagentVialStatus8.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus8.Location = new System.Drawing.Point(1, 200);
            this.reagentVialStatus8.Position = 8;
            this.reagentVialStatus8.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus8.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus8.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus8.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus8.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // reagentVialStatus7
            // 
            this.reagentVialStatus7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus7.Blink = false;
            this.reagentVialStatus7.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus7.Location = new System.Drawing.Point(1, 172);
            this.reagentVialStatus7.Position = 7;
            this.reagentVialStatus7.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus7.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
            this.reagentVialStatus7.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus7.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus7.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // reagentVialStatus6
            // 
            this.reagentVialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus6.Blink = false;
            this.reagentVialStatus6.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus6.Location = new System.Drawing.Point(1, 144);
            this.reagentVialStatus6.Position = 6;
            this.reagentVialStatus6.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus6.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus6.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus6.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus6.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // reagentVialStatus5
            // 
            this.reagentVialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus5.Blink = false;
            this.reagentVialStatus5.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus5.Location = new System.Drawing.Point(1, 116);
            this.reagentVialStatus5.Position = 5;
            this.reagentVialStatus5.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus5.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus5.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus5.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus5.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // reagentVialStatus4
            // 
            this.reagentVialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus4.Blink = false;
            this.reagentVialStatus4.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus4.Location = new System.Drawing.Point(1, 88);
            this.reagentVialStatus4.Position = 4;
            this.reagentVialStatus4.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus4.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus4.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus4.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus4.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // reagentVialStatus3
            // 
            this.reagentVialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus3.Blink = false;
            this.reagentVialStatus3.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus3.Location = new System.Drawing.Point(1, 60);
            this.reagentVialStatus3.Position = 3;
            this.reagentVialStatus3.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus3.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus3.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus3.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus3.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // reagentVialStatus2
            // 
            this.reagentVialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus2.Blink = false;
            this.reagentVialStatus2.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus2.Location = new System.Drawing.Point(1, 32);
            this.reagentVialStatus2.Position = 2;
            this.reagentVialStatus2.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus2.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus2.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus2.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus2.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // reagentVialStatus1
            // 
            this.reagentVialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.reagentVialStatus1.Blink = false;
            this.reagentVialStatus1.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus1.Location = new System.Drawing.Point(1, 4);
            this.reagentVialStatus1.Position = 1;
            this.reagentVialStatus1.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus1.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus1.Size = new System.Drawing.Size(22, 22);
            this.reagentVialStatus1.Status = MILEDEX.WinCEControls.ReagentStatus.WaitingForCalibration;
            this.reagentVialStatus1.Click += new System.EventHandler(this.reagentIndicator_Click);
            // 
            // labelBottle8
            // 
            this.labelBottle8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle8.Location = new System.Drawing.Point(38, 349);
            this.labelBottle8.Size = new System.Drawing.Size(122, 28);
            this.labelBottle8.Click += new System.EventHandler(this.labelBottle8_Click);
            // 
            // labelBottle8CalibrationDateTime
            // 
            this.labelBottle8CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle8CalibrationDateTime.Location = new System.Drawing.Point(160, 349);
            this.labelBottle8CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // labelBottle7
            // 
            this.labelBottle7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelBottle7.Location = new System.Drawing.Point(38, 321);
            this.labelBottle7.Size = new System.Drawing.Size(122, 28);
            this.labelBottle7.Click += new System.EventHandler(this.labelBottle7_Click);
            // 
            // labelBottle7CalibrationDateTime
            // 
            this.labelBottle7CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle7CalibrationDateTime.Location = new System.Drawing.Point(160, 322);
            this.labelBottle7CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // labelUpdating
            // 
            this.labelUpdating.Font = new System.Drawing.Font("Arial", 14.25F);
            this.labelUpdating.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.labelUpdating.Location = new System.Drawing.Point(104, 48);
            this.labelUpdating.Size = new System.Drawing.Size(168, 24);
            this.labelUpdating.Text = "Updating ...";
            this.labelUpdating.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(8, 128);
            this.label5.Size = new System.Drawing.Size(176, 20);
            this.label5.Text = "Positions:";
            // 
            // labelBottle6CalibrationDateTime
            // 
            this.labelBottle6CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle6CalibrationDateTime.Location = new System.Drawing.Point(160, 295);
            this.labelBottle6CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // labelBottle5CalibrationDateTime
            // 
            this.labelBottle5CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle5CalibrationDateTime.Location = new System.Drawing.Point(160, 268);
            this.labelBottle5CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // labelBottle4CalibrationDateTime
            // 
            this.labelBottle4CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle4CalibrationDateTime.Location = new System.Drawing.Point(160, 240);
            this.labelBottle4CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // labelBottle3CalibrationDateTime
            // 
            this.labelBottle3CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle3CalibrationDateTime.Location = new System.Drawing.Point(160, 212);
            this.labelBottle3CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // labelBottle2CalibrationDateTime
            // 
            this.labelBottle2CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle2CalibrationDateTime.Location = new System.Drawing.Point(160, 184);
            this.labelBottle2CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // transparentPanel3
            // 
            this.transparentPanel3.Framed = true;
            this.transparentPanel3.Location = new System.Drawing.Point(0, 120);
            this.transparentPanel3.Size = new System.Drawing.Size(380, 2);
            this.transparentPanel3.Transparent = false;
            // 
            // labelBottle1CalibrationDateTime
            // 
            this.labelBottle1CalibrationDateTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelBottle1CalibrationDateTime.Location = new System.Drawing.Point(160, 156);
            this.labelBottle1CalibrationDateTime.Size = new System.Drawing.Size(216, 16);
            // 
            // labelCode
            // 
            this.labelCode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelCode.Location = new System.Drawing.Point(96, 32);
            this.labelCode.Size = new System.Drawing.Size(272, 24);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(8, 32);
            this.label4.Size = new System.Drawing.Size(88, 24);
            this.label4.Text = "Code:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 14.25F);
            this.label3.Location = new System.Drawing.Point(1, 1);
            this.label3.Size = new System.Drawing.Size(328, 24);
            this.label3.Text = "Reagent Bottles status";
            // 
            // transparentPanelChange
            // 
            this.transparentPanelChange.Framed = true;
            this.transparentPanelChange.Location = new System.Drawing.Point(704, 136);
            this.transparentPanelChange.Size = new System.Drawing.Size(2, 36);
            this.transparentPanelChange.Transparent = false;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.AutoSize = false;
            this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.transparentLabel1.Blink = 0;
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.Framed = false;
            this.transparentLabel1.Location = new System.Drawing.Point(104, 8);
            this.transparentLabel1.Size = new System.Drawing.Size(520, 48);
            this.transparentLabel1.Text = "Reagent Cassette";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.Transparent = false;
            // 
            // transparentPanelCassetteCode
            // 
            this.transparentPanelCassetteCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode3);
            this.transparentPanelCassetteCode.Controls.Add(this.transparentPanel4);
            this.transparentPanelCassetteCode.Controls.Add(this.transparentPanel2);
            this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode2);
            this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode1);
            this.transparentPanelCassetteCode.Enabled = false;
            this.transparentPanelCassetteCode.Framed = true;
            this.transparentPanelCassetteCode.Location = new System.Drawing.Point(408, 8);
            this.transparentPanelCassetteCode.Size = new System.Drawing.Size(348, 50);
            this.transparentPanelCassetteCode.Transparent = false;
            // 
            // transparentPanel4
            // 
            this.transparentPanel4.BackColor = System.Drawing.Color.Black;
            this.transparentPanel4.Framed = false;
            this.transparentPanel4.Location = new System.Drawing.Point(229, 25);
            this.transparentPanel4.Size = new System.Drawing.Size(8, 2);
            this.transparentPanel4.Transparent = false;
            // 
            // transparentPanel2
            // 
            this.transparentPanel2.BackColor = System.Drawing.Color.Black;
            this.transparentPanel2.Framed = false;
            this.transparentPanel2.Location = new System.Drawing.Point(110, 25);
            this.transparentPanel2.Size = new System.Drawing.Size(8, 2);
            this.transparentPanel2.Transparent = false;
            // 
            // transparentLabelEjection
            // 
            this.transparentLabelEjection.AutoSize = false;
            this.transparentLabelEjection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.transparentLabelEjection.Blink = 0;
            this.transparentLabelEjection.Font = new System.Drawing.Font("Arial", 15.75F);
            this.transparentLabelEjection.Framed = false;
            this.transparentLabelEjection.Location = new System.Drawing.Point(216, 48);
            this.transparentLabelEjection.Size = new System.Drawing.Size(376, 32);
            this.transparentLabelEjection.Text = "Please wait ...";
            this.transparentLabelEjection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabelEjection.Transparent = false;
            // 
            // coloredButtonCancel
            // 
            this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonCancel.Blink = 0;
            this.coloredButtonCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.coloredButtonCancel.LastControl = null;
            this.coloredButtonCancel.Location = new System.Drawing.Point(624, 530);
            this.coloredButtonCancel.NextControl = this.coloredButtonReturn;
            this.coloredButtonCancel.NormalImage = null;
            this.coloredButtonCancel.PressedImage = null;
            this.coloredButtonCancel.RepeatKey = false;
            this.coloredButtonCancel.Size = new System.Drawing.Size(128, 36);
            this.coloredButtonCancel.Text = "Cancel";
            this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonCancel_Click);
            // 
            // rbCustom
            // 
            this.rbCustom.Font = new System.Drawing.Font("Arial", 15.75F);
            this.rbCustom.Location = new System.Drawing.Point(8, 104);
            this.rbCustom.Silent = true;
            this.rbCustom.Size = new System.Drawing.Size(312, 20);
            this.rbCustom.Text = "Custom Cassettes";
            this.rbCustom.Click += new System.EventHandler(this.rbCustom_Click);
            // 
            // rbUseCode
            // 
            this.rbUseCode.Font = new System.Drawing.Font("Arial", 15.75F);
            this.rbUseCode.Location = new System.Drawing.Point(8, 8);
            this.rbUseCode.Silent = true;
            this.rbUseCode.Size = new System.Drawing.Size(320, 20);
            this.rbUseCode.Text = "Use Cassette Codes";
            this.rbUseCode.Click += new System.EventHandler(this.rbUseCode_Click);
            // 
            // pnlCassetteCode
            // 
            this.pnlCassetteCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.pnlCassetteCode.Controls.Add(this.labelEnterReagentCassetteCode);
            this.pnlCassetteCode.Controls.Add(this.transparentPanelCassetteCode);
            this.pnlCassetteCode.Controls.Add(this.labelReagentCassetteCode);
            this.pnlCassetteCode.Location = new System.Drawing.Point(32, 80);
            this.pnlCassetteCode.Size = new System.Drawing.Size(760, 64);
            // 
            // pnlEditPosition
            // 
            this.pnlEditPosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.pnlEditPosition.Controls.Add(this.btnEditPosition8);
            this.pnlEditPosition.Controls.Add(this.btnEditPosition7);
            this.pnlEditPosition.Controls.Add(this.btnEditPosition6);
            this.pnlEditPosition.Controls.Add(this.btnEditPosition5);
            this.pnlEditPosition.Controls.Add(this.btnEditPosition4);
            this.pnlEditPosition.Controls.Add(this.btnEditPosition3);
            this.pnlEditPosition.Controls.Add(this.btnEditPosition2);
            this.pnlEditPosition.Controls.Add(this.lblPositionButtons);
            this.pnlEditPosition.Controls.Add(this.btnEditPosition1);
            this.pnlEditPosition.Framed = true;
            this.pnlEditPosition.Location = new System.Drawing.Point(32, 280);
            this.pnlEditPosition.Size = new System.Drawing.Size(184, 272);
            this.pnlEditPosition.Transparent = false;
            // 
            // btnEditPosition8
            // 
            this.btnEditPosition8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition8.Blink = 0;
            this.btnEditPosition8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition8.LastControl = null;
            this.btnEditPosition8.Location = new System.Drawing.Point(80, 246);
            this.btnEditPosition8.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition8.NormalImage = null;
            this.btnEditPosition8.PressedImage = null;
            this.btnEditPosition8.RepeatKey = false;
            this.btnEditPosition8.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition8.Text = "8";
            this.btnEditPosition8.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition8.Click += new System.EventHandler(this.btnEditPosition8_Click);
            // 
            // btnEditPosition7
            // 
            this.btnEditPosition7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition7.Blink = 0;
            this.btnEditPosition7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition7.LastControl = null;
            this.btnEditPosition7.Location = new System.Drawing.Point(80, 218);
            this.btnEditPosition7.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition7.NormalImage = null;
            this.btnEditPosition7.PressedImage = null;
            this.btnEditPosition7.RepeatKey = false;
            this.btnEditPosition7.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition7.Text = "7";
            this.btnEditPosition7.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition7.Click += new System.EventHandler(this.btnEditPosition7_Click);
            // 
            // btnEditPosition6
            // 
            this.btnEditPosition6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition6.Blink = 0;
            this.btnEditPosition6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition6.LastControl = null;
            this.btnEditPosition6.Location = new System.Drawing.Point(80, 190);
            this.btnEditPosition6.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition6.NormalImage = null;
            this.btnEditPosition6.PressedImage = null;
            this.btnEditPosition6.RepeatKey = false;
            this.btnEditPosition6.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition6.Text = "6";
            this.btnEditPosition6.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition6.Click += new System.EventHandler(this.btnEditPosition6_Click);
            // 
            // btnEditPosition5
            // 
            this.btnEditPosition5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition5.Blink = 0;
            this.btnEditPosition5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition5.LastControl = null;
            this.btnEditPosition5.Location = new System.Drawing.Point(80, 162);
            this.btnEditPosition5.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition5.NormalImage = null;
            this.btnEditPosition5.PressedImage = null;
            this.btnEditPosition5.RepeatKey = false;
            this.btnEditPosition5.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition5.Text = "5";
            this.btnEditPosition5.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition5.Click += new System.EventHandler(this.btnEditPosition5_Click);
            // 
            // btnEditPosition4
            // 
            this.btnEditPosition4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition4.Blink = 0;
            this.btnEditPosition4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition4.LastControl = null;
            this.btnEditPosition4.Location = new System.Drawing.Point(80, 134);
            this.btnEditPosition4.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition4.NormalImage = null;
            this.btnEditPosition4.PressedImage = null;
            this.btnEditPosition4.RepeatKey = false;
            this.btnEditPosition4.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition4.Text = "4";
            this.btnEditPosition4.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition4.Click += new System.EventHandler(this.btnEditPosition4_Click);
            // 
            // btnEditPosition3
            // 
            this.btnEditPosition3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition3.Blink = 0;
            this.btnEditPosition3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition3.LastControl = null;
            this.btnEditPosition3.Location = new System.Drawing.Point(80, 106);
            this.btnEditPosition3.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition3.NormalImage = null;
            this.btnEditPosition3.PressedImage = null;
            this.btnEditPosition3.RepeatKey = false;
            this.btnEditPosition3.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition3.Text = "3";
            this.btnEditPosition3.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition3.Click += new System.EventHandler(this.btnEditPosition3_Click);
            // 
            // btnEditPosition2
            // 
            this.btnEditPosition2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition2.Blink = 0;
            this.btnEditPosition2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition2.LastControl = null;
            this.btnEditPosition2.Location = new System.Drawing.Point(80, 78);
            this.btnEditPosition2.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition2.NormalImage = null;
            this.btnEditPosition2.PressedImage = null;
            this.btnEditPosition2.RepeatKey = false;
            this.btnEditPosition2.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition2.Text = "2";
            this.btnEditPosition2.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition2.Click += new System.EventHandler(this.btnEditPosition2_Click);
            // 
            // lblPositionButtons
            // 
            this.lblPositionButtons.AutoSize = false;
            this.lblPositionButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.lblPositionButtons.Blink = 0;
            this.lblPositionButtons.Font = new System.Drawing.Font("Arial", 15.75F);
            this.lblPositionButtons.Framed = false;
            this.lblPositionButtons.Location = new System.Drawing.Point(1, 1);
            this.lblPositionButtons.Size = new System.Drawing.Size(175, 23);
            this.lblPositionButtons.Text = "Edit position";
            this.lblPositionButtons.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPositionButtons.Transparent = false;
            // 
            // btnEditPosition1
            // 
            this.btnEditPosition1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnEditPosition1.Blink = 0;
            this.btnEditPosition1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.btnEditPosition1.LastControl = null;
            this.btnEditPosition1.Location = new System.Drawing.Point(80, 50);
            this.btnEditPosition1.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnEditPosition1.NormalImage = null;
            this.btnEditPosition1.PressedImage = null;
            this.btnEditPosition1.RepeatKey = false;
            this.btnEditPosition1.Size = new System.Drawing.Size(80, 22);
            this.btnEditPosition1.Text = "1";
            this.btnEditPosition1.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEditPosition1.Click += new System.EventHandler(this.btnEditPosition1_Click);
            // 
            // transparentPanel1
            // 
            this.transparentPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.transparentPanel1.Controls.Add(this.rbCustom);
            this.transparentPanel1.Controls.Add(this.rbUseCode);
            this.transparentPanel1.Framed = false;
            this.transparentPanel1.Location = new System.Drawing.Point(0, 48);
            this.transparentPanel1.Size = new System.Drawing.Size(360, 128);
            this.transparentPanel1.Transparent = false;
            // 
            // btnSetProductionCode
            // 
            this.btnSetProductionCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnSetProductionCode.Blink = 0;
            this.btnSetProductionCode.Font = new System.Drawing.Font("Arial", 10F);
            this.btnSetProductionCode.LastControl = null;
            this.btnSetProductionCode.Location = new System.Drawing.Point(544, 32);
            this.btnSetProductionCode.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnSetProductionCode.NormalImage = null;
            this.btnSetProductionCode.PressedImage = null;
            this.btnSetProductionCode.RepeatKey = false;
            this.btnSetProductionCode.Size = new System.Drawing.Size(112, 22);
            this.btnSetProductionCode.Text = "Production";
            this.btnSetProductionCode.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnSetProductionCode.Click += new System.EventHandler(this.btnSetProductionCode_Click);
            // 
            // btnSetCleaningCode
            // 
            this.btnSetCleaningCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnSetCleaningCode.Blink = 0;
            this.btnSetCleaningCode.Font = new System.Drawing.Font("Arial", 10F);
            this.btnSetCleaningCode.LastControl = null;
            this.btnSetCleaningCode.Location = new System.Drawing.Point(680, 32);
            this.btnSetCleaningCode.NextControl = this.coloredButtonChangeReagentCassette;
            this.btnSetCleaningCode.NormalImage = null;
            this.btnSetCleaningCode.PressedImage = null;
            this.btnSetCleaningCode.RepeatKey = false;
            this.btnSetCleaningCode.Size = new System.Drawing.Size(112, 22);
            this.btnSetCleaningCode.Text = "Cleaning";
            this.btnSetCleaningCode.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnSetCleaningCode.Click += new System.EventHandler(this.btnSetCleaningCode_Click);
            // 
            // FormCassetteCode
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(800, 568);
            this.ControlBox = false;
            this.Controls.Add(this.btnSetCleaningCode);
            this.Controls.Add(this.btnSetProductionCode);
            this.Controls.Add(this.transparentLabelCodeError);
            this.Controls.Add(this.pnlEditPosition);
            this.Controls.Add(this.transparentLabelEjection);
            this.Controls.Add(this.coloredButtonNoCode);
            this.Controls.Add(this.coloredButtonChangeReagentCassette);
            this.Controls.Add(this.transparentPanelChange);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.transparentPanelStatus);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.coloredButtonReturn);
            this.Controls.Add(this.coloredButtonCancel);
            this.Controls.Add(this.pnlCassetteCode);
            this.Controls.Add(this.transparentPanel1);
            this.MaximizeBox = false;
            this.Text = "Enter Reagent Cassette Code";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormCassetteCode_MouseDown);
            this.GotFocus += new System.EventHandler(this.FormCassetteCode_GotFocus);
            this.Load += new System.EventHandler(this.FormCassetteCode_Load);

        }

        /// <summary>
        /// Gets the only instance of this class.  //http://www.dofactory.com/Patterns/PatternSingleton.aspx
        /// </summary>
        /// <returns>The only instance of this object</returns>
        /// <remarks>
        /// This method must be called after the constructor. 
        /// </remarks>
        public static FormCassetteCode GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                throw new ApplicationException("Must be created first");
            }
            return uniqueInstance;
        }





        #region updating calibrations

        /// <summary>
        /// Used for when a calibration status is updated directly from IViewController
        /// </summary>
        /// <param name="theRunInfo"></param>
        public void DisplayRunInfo(RunInfo theRunInfo)
        {
            RunInfoListBox RILB = new RunInfoListBox(0, theRunInfo.ToString(), true, "");

            if (theRunInfo is BottlePositionRI)
            {
                BottlePositionRI bpri = theRunInfo as BottlePositionRI;

                SetReagentsInfo(bpri.Position, bpri.Content, bpri.IsEmpty);
                if (bpri.Content is BottleInfo_ReagentComposite)
                {
                    string str = theIViewController.GetLinearityInterval(((BottleInfo_ReagentComposite)bpri.Content).analyteCode);
                    SetLinearityIntervalForIndicators(bpri.Position, ((BottleInfo_ReagentComposite)bpri.Content).analyteCode, str);
                }
                RILB.MessageNr = 530; //BottlePositionRI displayed
            }
            else
            {
                if (theRunInfo is CalibrationChangeRI)
                {
                    RILB.MessageNr = 505; //CalibrationChangeRI displayed
                    SetCalibrationState(((CalibrationChangeRI)theRunInfo).Status.Status, ((CalibrationChangeRI)theRunInfo).Status.AnalyteCode, ((CalibrationChangeRI)theRunInfo).Status.CalibrationTime);
                }
            }

            if (theRunInfo is ReagentWarningRI)
            {
                if (theRunInfo is ReagentWarningTimeRI)
                {
                    ReagentWarningTimeRI RWTImessage = theRunInfo as ReagentWarningTimeRI;

                    if (RWTImessage.RemainingTime.TotalHours <= 0)
                    {
                        RILB.MessageString = string.Format(theCommonGui.GetString("strReagentWarningTime0Hour"), RWTImessage.ReagentCode);
                        UpdateCassetteInformation();
                        RILB.MessageNr = 510; //ReagentWarningTimeRI (0 hour)
                    }
                    else
                        if (((ReagentWarningTimeRI)theRunInfo).RemainingTime.TotalHours < 1)
                        {
                            RILB.MessageString = string.Format(theCommonGui.GetString("strReagentWarningTime1Hour"));

                            RILB.MessageNr = 511; //ReagentWarningTimeRI (1 hour)
                        }
                        else
                        {
                            RILB.MessageString = string.Format(theCommonGui.GetString("strReagentWarningTime"), (((ReagentWarningTimeRI)theRunInfo).RemainingTime.Hours + 1).ToString());
                            RILB.MessageNr = 512; //ReagentWarningTimeRI
                        }
                }
                else
                {
                    if (theRunInfo is ReagentWarningVolumeRI)
                    {
                        RILB.MessageString = string.Format(theCommonGui.GetString("strReagentWarningVolume"), (((ReagentWarningVolumeRI)theRunInfo).RemainingVolume / 10).ToString());
                        RILB.MessageNr = 513; //ReagentWarningVolumeRI
                    }
                }
                return;
            }
            else
            {
                if (theRunInfo is RackInsertedRI)
                {
                    RILB.MessageNr = 514; //RackInsertedRI displayed
                    if (((RackInsertedRI)theRunInfo).RackAllowed)
                    {
                        NoReagentRack = false;
                        UpdateCassetteInformation();
                        return;
                    }
                    else
                    {
                        NoReagentRack = true;

                        RILB.MessageString = theCommonGui.GetString("strRackNotAllowed");
                        return;
                    }
                }
                else
                {
                    if (theRunInfo is RackEjectedRI)
                    {
                        NoReagentRack = true;
                        RILB.MessageNr = 515; //RackEjectedRI displayed
                        return;
                    }
                    else
                    {
                        if (theRunInfo is RackHolderRI)
                        {
                            uint rackHolder = ((RackHolderRI)theRunInfo).Code;

                            if (rackHolder == 1)
                            {
                                ReagentRackIsOut = ((RackHolderRI)theRunInfo).Ejected;
                                RILB.MessageNr = 516; //RackHolderRI displayed
                                return;
                            }

                        }
                        else
                        {
                            if (theRunInfo is NoRackRI)
                            {
                                NoReagentRack = true;
                                RILB.MessageNr = 518; //NoRackRI displayed
                                return;
                            }
                        }
                    }
                }
            }
        }

        public bool ReagentRackIsOut
        {
            set
            {
                _reagentRackIsOut = value;
                SetButtons(value, false);

                rbCustom.Visible = _reagentRackIsOut;
                rbUseCode.Visible = _reagentRackIsOut;
                if (_reagentRackIsOut)
                {
                    lblPositionButtons.Text = "EditPosition";
                }
                else
                {
                    lblPositionButtons.Text = "Recalibrate";
                    btnEditPosition1.Enabled = true;
                    btnEditPosition2.Enabled = true;
                    btnEditPosition3.Enabled = true;
                    btnEditPosition4.Enabled = true;
                    btnEditPosition5.Enabled = true;
                    btnEditPosition6.Enabled = true;
                    btnEditPosition7.Enabled = true;
                    btnEditPosition8.Enabled = true;
                }
                if (value)
                {
                    transparentLabelEjection.Visible = false;
                    ShowReagentIndicators(true);
                    ShowReagentInfo(true);
                }
            }
            get { return _reagentRackIsOut; }
        }

        public Boolean NoReagentRack
        {
            set
            {
                _noReagentRack = value;
                //ignore the requested property and show as usual
                FormStatusBar.GetUniqueInstance().ShowReagentIndicators(true);
                transparentPanelStatus.Visible = true;
            }
            get
            { return _noReagentRack; }
        }


        private void ShowReagentInfo(Boolean doShow)
        {
            labelBottle1.Visible = doShow;
            labelBottle2.Visible = doShow;
            labelBottle3.Visible = doShow;
            labelBottle4.Visible = doShow;
            labelBottle5.Visible = doShow;
            labelBottle6.Visible = doShow;
            labelBottle1CalibrationDateTime.Visible = doShow;
            labelBottle2CalibrationDateTime.Visible = doShow;
            labelBottle3CalibrationDateTime.Visible = doShow;
            labelBottle4CalibrationDateTime.Visible = doShow;
            labelBottle5CalibrationDateTime.Visible = doShow;
            labelBottle6CalibrationDateTime.Visible = doShow;
            if (theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
            {
                labelBottle7.Visible = doShow;
                labelBottle8.Visible = doShow;
                labelBottle7CalibrationDateTime.Visible = doShow;
                labelBottle8CalibrationDateTime.Visible = doShow;
            }
        }


        private MILEDEX.WinCEControls.ReagentVialStatus GetReagentVialStatusComponent(int position)
        {
            switch (position)
            {
                case 1:
                    return reagentVialStatus1;
                case 2:
                    return reagentVialStatus2;
                case 3:
                    return reagentVialStatus3;
                case 4:
                    return reagentVialStatus4;
                case 5:
                    return reagentVialStatus5;
                case 6:
                    return reagentVialStatus6;
                case 7:
                    return reagentVialStatus7;
                case 8:
                    return reagentVialStatus8;
                default:
                    return null;
            }
        }


        
        /// <summary>
        /// Gets the EnumReagentType for a specific position
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private MILEDEX.WinCEControls.EnumReagentType GetBottlePositionReagentType(int position)
        {
            MILEDEX.WinCEControls.ReagentVialStatus rvs = GetReagentVialStatusComponent(position);
            return rvs.ReagentType;
        }

        
        /// <summary>
        /// Gets a string from EnumReagentType
        /// </summary>
        /// <param name="ert"></param>
        /// <returns></returns>
        private string GetEnumReagentTypeString(MILEDEX.WinCEControls.EnumReagentType ert)
        {
            switch (ert)
            {
                case WinCEControls.EnumReagentType.Unknown:
                    return "NoBottle";
                case WinCEControls.EnumReagentType.Glucose:
                    return "Glucose";
                case WinCEControls.EnumReagentType.Lactate:
                    return "Lactate";
                case WinCEControls.EnumReagentType.Pyruvate:
                    return "Pyruvate";
                case WinCEControls.EnumReagentType.Glycerol:
                    return "Glycerol";
                case WinCEControls.EnumReagentType.Glutamate:
                    return "Glutamate";
                case WinCEControls.EnumReagentType.Urea:
                    return "Urea";
                case WinCEControls.EnumReagentType.Calibrator:
                    return "Calibrator";
                case WinCEControls.EnumReagentType.ControlLow:
                    return "ControlLow";
                case WinCEControls.EnumReagentType.ControlNormal:
                    return "ControlNormal";
                case WinCEControls.EnumReagentType.ControlElevated:
                    return "ControlHigh";
                default:
                    return "";
            }
        }

        
        /// <summary>
        /// Gets an analyte-string from EnumReagenType
        /// </summary>
        /// <param name="ert"></param>
        /// <returns></returns>
        private string GetAnalyteFromEnumReagentType(MILEDEX.WinCEControls.EnumReagentType ert)
        {
            switch (ert)
            {
                case MILEDEX.WinCEControls.EnumReagentType.Glucose:
                    return "Glucose";
                case MILEDEX.WinCEControls.EnumReagentType.Lactate:
                    return "Lactate";
                case MILEDEX.WinCEControls.EnumReagentType.Pyruvate:
                    return "Pyruvate";
                case MILEDEX.WinCEControls.EnumReagentType.Glycerol:
                    return "Glycerol";
                case MILEDEX.WinCEControls.EnumReagentType.Glutamate:
                    return "Glutamate";
                case MILEDEX.WinCEControls.EnumReagentType.Urea:
                    return "Urea";
                default:
                    return "";
            }
        }


        public void SetLinearityIntervalForIndicators(int position, string analyte, string linearityInterval)
        {
            if (analyte != "")
            {
                MILEDEX.WinCEControls.LinearityIntervalEnum linIntEnum;
                switch (linearityInterval)
                {
                    case "PreClinical":
                        linIntEnum = MILEDEX.WinCEControls.LinearityIntervalEnum.Low;
                        break;
                    default:
                        linIntEnum = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
                        break;
                }

                FormStatusBar.GetUniqueInstance().SetLinearityInterval(FormStatusBar.GetUniqueInstance().GetReagentVial(position), linIntEnum);
                foreach (Control c in transparentPanelReagentIndicators.Controls)
                {
                    if ((c is MILEDEX.WinCEControls.ReagentVialStatus) && ((c as MILEDEX.WinCEControls.ReagentVialStatus).Position == position))
                    {
                        (c as MILEDEX.WinCEControls.ReagentVialStatus).LinearityInterval = linIntEnum;
                        break;
                    }
                }
            }
        }

        
        /// <summary>
        /// Sets the linearity interval
        /// </summary>
        /// <param name="ert"></param>
        /// <param name="linearityInterval"></param>
        public void SetLinearityInterval(MILEDEX.WinCEControls.EnumReagentType ert, string linearityInterval)
        {
            string analyte = GetAnalyteFromEnumReagentType(ert);

            if (analyte != "")
            {
                theIViewController.SetLinearityInterval(analyte, linearityInterval);

                MILEDEX.WinCEControls.LinearityIntervalEnum linIntEnum;
                switch (linearityInterval)
                {
                    case "PreClinical":
                        linIntEnum = MILEDEX.WinCEControls.LinearityIntervalEnum.Low;
                        break;
                    default:
                        linIntEnum = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
                        break;
                }

                MILEDEX.WinCEControls.ReagentVialStatus rvs;
                rvs = FormStatusBar.GetUniqueInstance().FindReagentIndicator(ert);
                if (rvs != null)
                    FormStatusBar.GetUniqueInstance().SetLinearityInterval(rvs, linIntEnum);
                rvs = FindReagentIndicator(analyte);
                if (rvs != null)
                    rvs.LinearityInterval = linIntEnum;
            }
        }


        /// <summary>
        /// sets the ReagentType property
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="ert"></param>
        private void SetBottlePositionContent(int pos, MILEDEX.WinCEControls.EnumReagentType ert)
        {
            MILEDEX.WinCEControls.ReagentVialStatus rs = GetReagentVialStatusComponent(pos);

            if (rs != null)
                rs.ReagentType = ert;

            rs = FormStatusBar.GetUniqueInstance().GetReagentVial(pos);
            if (rs != null)
                rs.ReagentType = ert;
        }

        
        /// <summary>
        /// Sets the content of a pos (1-5)
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="ert"></param>
        /// <param name="newBottle">true to set status to 'calibrate', false to set status to 'notCalibrate'</param>
        public void SetBottlePositionContent(int pos, MILEDEX.WinCEControls.EnumReagentType ert, bool newBottle)
        {
            SetBottlePositionContent(pos, ert);

            AbstractBottleInfo bi;

            if (ert == WinCEControls.EnumReagentType.Unknown)
                bi = new BottleInfo_No_Bottle();
            else
            {
                switch (ert)
                {
                    case WinCEControls.EnumReagentType.Calibrator:
                        bi = new BottleInfo_Calibrator();
                        bi.SolutionIDCode = "Calibrator1";
                        break;
                    case WinCEControls.EnumReagentType.ControlLow:
                        bi = new BottleInfo_AutoControl();
                        bi.SolutionIDCode = "AutoControlLow";
                        break;
                    case WinCEControls.EnumReagentType.ControlNormal:
                        bi = new BottleInfo_AutoControl();
                        bi.SolutionIDCode = "AutoControlMedium";
                        break;
                    case WinCEControls.EnumReagentType.ControlElevated:
                        bi = new BottleInfo_AutoControl();
                        bi.SolutionIDCode = "AutoControlHigh";
                        break;
                    case WinCEControls.EnumReagentType.Glucose:
                        bi = new BottleInfo_ReagentComposite();
                        bi.SolutionIDCode = "GlucoseReagentComposite";
                        ((BottleInfo_ReagentComposite)bi).analyteCode = "Glucose";
                        break;
                    case WinCEControls.EnumReagentType.Lactate:
                        bi = new BottleInfo_ReagentComposite();
                        bi.SolutionIDCode = "LactateReagentComposite";
                        ((BottleInfo_ReagentComposite)bi).analyteCode = "Lactate";
                        break;
                    case WinCEControls.EnumReagentType.Pyruvate:
                        bi = new BottleInfo_ReagentComposite();
                        bi.SolutionIDCode = "PyruvateReagentComposite";
                        ((BottleInfo_ReagentComposite)bi).analyteCode = "Pyruvate";
                        break;
                    case WinCEControls.EnumReagentType.Glycerol:
                        bi = new BottleInfo_ReagentComposite();
                        bi.SolutionIDCode = "GlycerolReagentComposite";
                        ((BottleInfo_ReagentComposite)bi).analyteCode = "Glycerol";
                        break;
                    case WinCEControls.EnumReagentType.Glutamate:
                        bi = new BottleInfo_ReagentComposite();
                        bi.SolutionIDCode = "GlutamateReagentComposite";
                        ((BottleInfo_ReagentComposite)bi).analyteCode = "Glutamate";
                        break;
                    case WinCEControls.EnumReagentType.Urea:
                        bi = new BottleInfo_ReagentComposite();
                        bi.SolutionIDCode = "UreaReagentComposite";
                        ((BottleInfo_ReagentComposite)bi).analyteCode = "Urea";
                        break;
                    default:
                        bi = new BottleInfo_No_Bottle();
                        bi.SolutionIDCode = "";
                        break;
                }
            }

            if (theIViewController.GetHardware().NoOfBottlePositions >= pos)
            {
                if (newBottle)
                {
                    AbstractBottleInfo buf = theIViewController.GetBottleInfo(pos);
                    if (buf.SolutionIDCode == bi.SolutionIDCode)
                    {
                        theIViewController.UpdateBottlePosition(pos, new BottleInfo_No_Bottle());
                    }
                }

                theIViewController.UpdateBottlePosition(pos, bi);
            }
        }


        /// <summary>
        /// Gets the label with the same position as the parameter
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private System.Windows.Forms.Label GetReagentLabel(int position)
        {
            switch (position)
            {
                case 1:
                    return labelBottle1;
                case 2:
                    return labelBottle2;
                case 3:
                    return labelBottle3;
                case 4:
                    return labelBottle4;
                case 5:
                    return labelBottle5;
                case 6:
                    return labelBottle6;
                case 7:
                    return labelBottle7;
                case 8:
                    return labelBottle8;
                default:
                    return null;
            }
        }

        
        /// <summary>
        /// Gets the label with the same position as the parameter
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private System.Windows.Forms.Label GetReagentDateTimeLabel(int position)
        {
            switch (position)
            {
                case 1:
                    return labelBottle1CalibrationDateTime;
                case 2:
                    return labelBottle2CalibrationDateTime;
                case 3:
                    return labelBottle3CalibrationDateTime;
                case 4:
                    return labelBottle4CalibrationDateTime;
                case 5:
                    return labelBottle5CalibrationDateTime;
                case 6:
                    return labelBottle6CalibrationDateTime;
                case 7:
                    return labelBottle7CalibrationDateTime;
                case 8:
                    return labelBottle8CalibrationDateTime;
                default:
                    return null;
            }
        }


        /// <summary>
        /// Sets the enum reagent type based on the solution id code (probably used while setting up from db for instance)
        /// </summary>
        public void SetReagentsInfo(int position, AbstractBottleInfo abi, bool isEmpty)
        {
            WinCEControls.EnumReagentType enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            string reagentCode = "";

            if (abi is BottleInfo_AutoControl)
            {
                switch (abi.SolutionIDCode)
                { 
                    case "AutoControlHigh":
                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.ControlElevated;
                        break;
                    case "AutoControlMedium":
                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.ControlNormal;
                        break;
                    case "AutoControlLow":
                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.ControlLow;
                        break;
                }
            }
            else
            {
                if (abi is BottleInfo_Calibrator)
                {
                    enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Calibrator;
                }
                else
                {
                    if (abi is BottleInfo_No_Bottle)
                    {
                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
                    }
                    else
                    {
                        if (abi is BottleInfo_ReagentComposite)
                        {
                            switch (abi.SolutionIDCode)
                            {
                                case "GlucoseReagentComposite":
                                    enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Glucose;
                                    reagentCode = "GlucoseReagent";
                                    break;
                                case "LactateReagentComposite":
                                    enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Lactate;
                                    reagentCode = "LactateReagent";
                                    break;
                                case "PyruvateReagentComposite":
                                    enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Pyruvate;
                                    reagentCode = "PyruvateReagent";
                                    break;
                                case "GlycerolReagentComposite":
                                    enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Glycerol;
                                    reagentCode = "GlycerolReagent";
                                    break;
                                case "GlutamateReagentComposite":
                                    enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Glutamate;
                                    reagentCode = "GlutamateReagent";
                                    break;
                                case "UreaReagentComposite":
                                    enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Urea;
                                    reagentCode = "UreaReagent";
                                    break;

                            }

                            MILEDEX.WinCEControls.ReagentVialStatus rvs;
                            rvs = GetReagentVialStatusComponent(position);
                            if (rvs != null)
                            {
                                rvs.ReagentType = enumReagentType;
                                rvs.AnalyteCode = ((BottleInfo_ReagentComposite)abi).analyteCode;
                                FormStatusBar.GetUniqueInstance().SetReagentVialType(position, enumReagentType);
                            }
                        }
                        else
                        {
                            if (abi is BottleInfo_ProductionTestComposite)
                            {
                                switch (abi.SolutionIDCode)
                                {
                                    case "Amidoblack":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Production_Amidoblack;
                                        break;
                                    case "NO2":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Production_NO2;
                                        break;
                                    case "H2O":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Production_H20;
                                        break;
                                    case "GlucoseReag":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Production_Glucose;
                                        break;
                                    case "H2O_limited":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Production_H2OLimitedVolume;
                                        break;
                                    case "Calibrator":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Production_Calib;
                                        break;
                                    case "Hypoclorite":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.CleaningFluid_Hypoclorite;
                                        break;
                                    case "NitricAcid":
                                        enumReagentType = MILEDEX.WinCEControls.EnumReagentType.CleaningFluid_NitricAcid;
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            if (isEmpty)
                enumReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;

            SetReagentsInfo(position, enumReagentType, reagentCode);
        }


        /// <summary>
        /// Sets which reagent is used
        /// </summary>
        /// <param name="position"></param>
        /// <param name="ert"></param>
        private void SetReagentsInfo(int position, MILEDEX.WinCEControls.EnumReagentType ert, string reagentCode)
        {
            System.Windows.Forms.Label l = GetReagentLabel(position);
            System.Windows.Forms.Label lDT = GetReagentDateTimeLabel(position);
            MILEDEX.WinCEControls.ReagentVialStatus rs = GetReagentVialStatusComponent(position);

            switch (ert)
            {
                case MILEDEX.WinCEControls.EnumReagentType.Unknown:
                    rs.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
                    rs.ReagentCode = "";
                    if (l != null && theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
                        l.Text = "";
                    if (lDT != null)
                        lDT.Text = "";
                    break;
                default:
                    rs.ReagentType = ert;
                    rs.ReagentCode = reagentCode;
                    if (l != null)
                        l.Text = GetEnumReagentTypeString(ert);
                    if (lDT != null)
                        lDT.Text = "";
                    break;
            }
        }

        private void ClearAllReagentsInfo()
        {
            for (int i = 0; i < 8; i++)
            {
                MILEDEX.WinCEControls.ReagentVialStatus rvs = GetReagentVialStatusComponent(i + 1);
                if (rvs.Status != WinCEControls.ReagentStatus.ThawedAndCalibrated && rvs.Status != WinCEControls.ReagentStatus.ManualReagent)
                {
                    SetReagentsInfo(i + 1, MILEDEX.WinCEControls.EnumReagentType.Unknown, "");
                }
                else
                {
                    if (rvs.Status == MILEDEX.WinCEControls.ReagentStatus.ThawedAndCalibrated)
                    {
                        rvs.Remaining = WinCEControls.RemainingReagentEnum.Empty;
                    }
                }
            }
        }
        #endregion

        private void FormCassetteCode_Load(object sender, System.EventArgs e)
        {

        }

        public void SetupHardware(MachineHardwareEnum mhe)
        {
            switch (mhe)
            {
                case MachineHardwareEnum.NOVA_PLUS:
                    allowCustomReagents = true;

                    reagentVialStatus7.Visible = true;
                    reagentVialStatus8.Visible = true;
                    break;
                case MachineHardwareEnum.XE50:
                case MachineHardwareEnum.NotSet:
                    UseCassetteCode = true;
                    reagentVialStatus7.Visible = false;
                    reagentVialStatus8.Visible = false;
                    break;
            }
        }

        private bool CheckReagentCassetteCode(bool doSetLabels, string casetteCode)
        {
            uint code;
            uint version = 0;
            DateTime expireDate;

            try
            {
                if (CassetteCode.Length == 9)
                {
                    RackCodeConverter.Decode(CassetteCode, out code, out version, out expireDate);
                    
                    // this.expireDate is set from CalibrationStatus.expireDate

                    if (doSetLabels)
                    {
                        labelExpireDate.Text = expireDate.ToShortDateString();
                        labelCode.Text = CassetteCode.Substring(0, 3) + "-" + CassetteCode.Substring(3, 3) + "-" + CassetteCode.Substring(6, 3);
                    }
                    transparentLabelCodeError.Visible = false;
                    coloredButtonReturn.Visible = !transparentLabelCodeError.Visible;
                    return true;
                }

                transparentLabelCodeError.Visible = false;
                coloredButtonReturn.Visible = (CassetteCode.Length == 0);
                return false;
            }
            catch
            {
                transparentLabelCodeError.Visible = true;
                coloredButtonReturn.Visible = !transparentLabelCodeError.Visible;
                return false;
            }
        }

        private Label FindReagentLabel(string analyteCode)
        {
            if (analyteCode.Equals(reagentVialStatus1.AnalyteCode))
            {
                return labelBottle1;
            }
            else
                if (analyteCode.Equals(reagentVialStatus2.AnalyteCode))
                {
                    return labelBottle2;
                }
                else
                    if (analyteCode.Equals(reagentVialStatus3.AnalyteCode))
                    {
                        return labelBottle3;
                    }
                    else
                        if (analyteCode.Equals(reagentVialStatus4.AnalyteCode))
                        {
                            return labelBottle4;
                        }
                        else
                            if (analyteCode.Equals(reagentVialStatus5.AnalyteCode))
                            {
                                return labelBottle5;
                            }
                            else
                                if (analyteCode.Equals(reagentVialStatus6.AnalyteCode))
                                {
                                    return labelBottle6;
                                }
                                else
                                    if (analyteCode.Equals(reagentVialStatus7.AnalyteCode))
                                    {
                                        return labelBottle7;
                                    }
                                    else
                                        if (analyteCode.Equals(reagentVialStatus8.AnalyteCode))
                                        {
                                            return labelBottle8;
                                        }
            return null;
        }

        private void SetCheckboxCalibState(string analyteCode, CalibrationStatus.CalibrationState calibState)
        {
            SetCheckboxCalibState(analyteCode, calibState, CalibrationStatus.RemainingPartEnum.Part_1_2); // Does not matter ...
        }

        private void SetCheckboxCalibState(string analyteCode, CalibrationStatus.CalibrationState calibState, CalibrationStatus.RemainingPartEnum rp)
        {
            Label label = FindReagentLabel(analyteCode);
            if (label == null)
                return;

            ReagentVialStatus ri = FindReagentIndicator(analyteCode);
            if (ri == null)
                return;

            switch (calibState)
            {
                case CalibrationStatus.CalibrationState.Calibrated:
                    label.Visible = true;

                    ri.Visible = true;
                    break;
                case CalibrationStatus.CalibrationState.Failed:
                    label.Visible = true;
                    
                    ri.Visible = true;
                    break;
                case CalibrationStatus.CalibrationState.Expired:
                    label.Visible = true;
                    
                    ri.Visible = true;

                    break;
                case CalibrationStatus.CalibrationState.FirstTime:
                    label.Visible = true;

                    ri.Visible = true;

                    break;
            }
            label.Invalidate();

            SetReagentIndicator(ri, calibState, rp);
        }


        #region Faktorcheck

        private Label FindLabel(string analyteCode)
        {
            if (analyteCode.Equals(reagentVialStatus1.AnalyteCode))
            {
                return labelBottle1CalibrationDateTime;
            }
            else
                if (analyteCode.Equals(reagentVialStatus2.AnalyteCode))
                {
                    return labelBottle2CalibrationDateTime;
                }
                else
                    if (analyteCode.Equals(reagentVialStatus3.AnalyteCode))
                    {
                        return labelBottle3CalibrationDateTime;
                    }
                    else
                        if (analyteCode.Equals(reagentVialStatus4.AnalyteCode))
                        {
                            return labelBottle4CalibrationDateTime;
                        }
                        else
                            if (analyteCode.Equals(reagentVialStatus5.AnalyteCode))
                            {
                                return labelBottle5CalibrationDateTime;
                            }
                            else
                                if (analyteCode.Equals(reagentVialStatus6.AnalyteCode))
                                {
                                    return labelBottle6CalibrationDateTime;
                                }
                                else
                                    if (analyteCode.Equals(reagentVialStatus7.AnalyteCode))
                                    {
                                        return labelBottle7CalibrationDateTime;
                                    }
                                    else
                                        if (analyteCode.Equals(reagentVialStatus8.AnalyteCode))
                                        {
                                            return labelBottle8CalibrationDateTime;
                                        }
            return null;
        }

        private void SetCalibDateLabel(Label label, bool showLabel, DateTime calibDateTime, MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState calibState)
        {
            if (label == null)
                return;

            label.Visible = showLabel;
            if (showLabel)
            {
                if (calibState == CalibrationStatus.CalibrationState.Expired)
                    label.Text = theCommonGui.GetString("strCalibrationFailedThusBlocked");
                else
                {
                    if (calibDateTime > DateTime.MinValue)
                        label.Text = calibDateTime.ToShortDateString() + " " + calibDateTime.ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
                    else
                        label.Text = theCommonGui.GetString("strCalibrationFailed");
                }
            }
        }

        public void SetCalibrationState(CalibrationStatus.CalibrationState calibState, string analyteCode, DateTime dateTime)
        {
            SetCheckboxCalibState(analyteCode, calibState);
            SetCalibDateLabel(FindLabel(analyteCode), true, dateTime, calibState);

            FormStatusBar.GetUniqueInstance().SetReagentIndicator(FormStatusBar.GetUniqueInstance().FindReagentIndicator(analyteCode), calibState);

        }
        #endregion

        private void CheckExpireDate(ref int remainingInjections)
        {
            if (expireDate > DateTime.Now)
            {
                if (coloredButtonChangeReagentCassette.Blink != 0)
                {
                    labelExpireDate.ForeColor = System.Drawing.Color.Black;
                    coloredButtonChangeReagentCassette.Blink = 0;
                }
            }
            else
            {
                if (coloredButtonChangeReagentCassette.Blink != 1000)
                {
                    labelExpireDate.ForeColor = System.Drawing.Color.Red;
                    remainingInjections = 0;
                    coloredButtonChangeReagentCassette.Blink = 1000;
                }
            }
        }

        public void CheckExpireDate()
        {
            int dontCare = 0;
            CheckExpireDate(ref dontCare);
        }

        #region code2Stuff

        public void UpdateCassetteInformation()
        {
            Boolean isStillUpdating;

            ArrayList arrayCalibStatus = theIViewController.GetCalibrationStatus(out isStillUpdating);
            transparentPanelStatus.Visible = true;

            enableLabels(isStillUpdating);

            // if still updating then exit
            if (isStillUpdating)
                return;

            // some temporary variables for searching etc.
            int remainingInjections = int.MaxValue;

            if (arrayCalibStatus.Count > 0)
            {
                NoTextBoxCheck = true;
                CassetteCode = theIViewController.GetRackCode();
                if (CassetteCode.Length == 9)
                {
                    textBoxReagentCassetteCode1.Text = CassetteCode.Substring(0, 3);
                    textBoxReagentCassetteCode2.Text = CassetteCode.Substring(3, 3);
                    textBoxReagentCassetteCode3.Text = CassetteCode.Substring(6, 3);

                    labelCode.Text = CassetteCode.Substring(0, 3) + "-" + CassetteCode.Substring(3, 3) + "-" + CassetteCode.Substring(6, 3);
                    NoTextBoxCheck = false;
                    // ok. get the remaining injections and expire date
                    // !!! the same expire date is used for all even if calibrated ambient after the cold
                    foreach (CalibrationStatus cs in arrayCalibStatus)
                    {
                        if ((cs.RemainingInjections < remainingInjections))
                            remainingInjections = cs.RemainingInjections;
                    }
                    // the expire date is the same for the all the positions within the same cassette
                    CalibrationStatus cs1 = (CalibrationStatus)arrayCalibStatus[0];
                    expireDate = cs1.ObtainedExpireDate;
                    labelExpireDate.Text = expireDate.ToString();

                    CheckExpireDate(ref remainingInjections);

                    labelRemainingAnalyses.Text = remainingInjections.ToString();


                    // initially check the code
                    CassetteCode = textBoxReagentCassetteCode1.Text + textBoxReagentCassetteCode2.Text + textBoxReagentCassetteCode3.Text;
                    CheckReagentCassetteCode(false, CassetteCode);

                    // Autocontrol and autocalibrate below are loaded at the same time (they are on the same position)
                    // so we should be able to calib autocontrol after the autocalibrate...
                    ((ReagentVialStatus)GetReagentVialStatusComponent(6)).Remaining = 0;
                    ((ReagentVialStatus)FormStatusBar.GetUniqueInstance().GetReagentVial(6)).Remaining = 0;

                }
            }

            // ok. get information for all the other sockets available.
            foreach (CalibrationStatus cs2 in arrayCalibStatus)
            {
                switch (cs2.Status)
                {
                    case CalibrationStatus.CalibrationState.FirstTime:
                        SetCheckboxCalibState(cs2.AnalyteCode, CalibrationStatus.CalibrationState.FirstTime, cs2.RemainingPart);
                        SetCalibDateLabel(FindLabel(cs2.AnalyteCode), false, cs2.CalibrationTime, cs2.Status);

                        FormStatusBar.GetUniqueInstance().SetReagentIndicator(FormStatusBar.GetUniqueInstance().FindReagentIndicator(cs2.ReagentCode), ReagentStatus.NotCalibrated, cs2.RemainingPart);

                        break;
                    case CalibrationStatus.CalibrationState.Expired:
                        theCommonGui.GetString("strCalibrationFailedThusBlocked");
                        SetCheckboxCalibState(cs2.AnalyteCode, CalibrationStatus.CalibrationState.Expired, cs2.RemainingPart);
                        SetCalibDateLabel(FindLabel(cs2.AnalyteCode), true, cs2.CalibrationTime, cs2.Status);

                        FormStatusBar.GetUniqueInstance().SetReagentIndicator(FormStatusBar.GetUniqueInstance().FindReagentIndicator(cs2.ReagentCode), ReagentStatus.CalibrationFailedThusBlocked, cs2.RemainingPart);
                        break;
                    case CalibrationStatus.CalibrationState.Failed:
                        theCommonGui.GetString("strCalibrationFailed");
                        SetCheckboxCalibState(cs2.AnalyteCode, CalibrationStatus.CalibrationState.Failed, cs2.RemainingPart);
                        SetCalibDateLabel(FindLabel(cs2.AnalyteCode), true, cs2.CalibrationTime, cs2.Status);

                        FormStatusBar.GetUniqueInstance().SetReagentIndicator(FormStatusBar.GetUniqueInstance().FindReagentIndicator(cs2.ReagentCode), ReagentStatus.CalibrationFailed, cs2.RemainingPart);
                        break;
                    case CalibrationStatus.CalibrationState.Calibrated:
                        SetCheckboxCalibState(cs2.AnalyteCode, CalibrationStatus.CalibrationState.Calibrated, cs2.RemainingPart);
                        SetCalibDateLabel(FindLabel(cs2.AnalyteCode), true, cs2.CalibrationTime, cs2.Status);

                        FormStatusBar.GetUniqueInstance().SetReagentIndicator(FormStatusBar.GetUniqueInstance().FindReagentIndicator(cs2.ReagentCode), ReagentStatus.Calibrated, cs2.RemainingPart);
                        break;
                }

                string linInt = theIViewController.GetLinearityInterval(cs2.AnalyteCode);
                ReagentVialStatus bp = null;
                foreach (Control c in transparentPanelReagentIndicators.Controls)
                {
                    if (c is ReagentVialStatus && (c as ReagentVialStatus).AnalyteCode == cs2.AnalyteCode)
                    {
                        bp = c as ReagentVialStatus;
                        break;
                    }
                }
                if (bp != null)
                {
                    switch (linInt)
                    {
                        case "Normal":
                            bp.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
                            break;
                        case "PreClinical":
                            bp.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Low;
                            break;
                    }
                }
                bp = FormStatusBar.GetUniqueInstance().FindReagentIndicator(cs2.ReagentCode);
                if (bp != null)
                {
                    FormStatusBar.GetUniqueInstance().SetLinearityInterval(
                        FormStatusBar.GetUniqueInstance().FindReagentIndicator(cs2.ReagentCode),
                        bp.LinearityInterval);
                }
            }
            NoTextBoxCheck = false;
        }

        public void enableLabels(bool isStillUpdating)
        {
            label1.Visible = !isStillUpdating;
            label2.Visible = !isStillUpdating;
            label4.Visible = !isStillUpdating;
            labelCode.Visible = !isStillUpdating;
            labelExpireDate.Visible = !isStillUpdating;
            labelRemainingAnalyses.Visible = !isStillUpdating;
            labelUpdating.Visible = isStillUpdating;

            coloredButtonCancel.Visible = isStillUpdating;
            coloredButtonReturn.Visible = !isStillUpdating;
        }

        #endregion

        #region code3Stuff

        /// <summary>
        /// Sets buttons correspoding to if the reagent drawer is out or not.
        /// </summary>
        /// <param name="cassetteIsOut"></param>
        /// <param name="onlyViewing"></param>
        private void SetButtons(bool cassetteIsOut, bool onlyViewing)
        {
            if (cassetteIsOut)
            {
                btnSetProductionCode.Visible = UseCassetteCode && productionMode;
                btnSetCleaningCode.Visible = UseCassetteCode && productionMode;

                coloredButtonNoCode.Visible = UseCassetteCode;

                transparentPanelChange.Visible = UseCassetteCode;
                coloredButtonCancel.Visible = false;
                coloredButtonReturn.Visible = true;
                transparentPanelCassetteCode.Enabled = true;
                if (Visible)
                {
                    if (rbUseCode.Checked)
                        textBoxReagentCassetteCode1.Focus();
                    else
                        coloredButtonCancel.Focus();
                }

                labelEnterReagentCassetteCode.Visible = true;
                labelReagentCassetteCode.Visible = false;
            }
            else
            {
                // hide the code buttons
                btnSetProductionCode.Visible = false;
                btnSetCleaningCode.Visible = false;

                coloredButtonNoCode.Visible = false;

                transparentPanelChange.Visible = false;
                coloredButtonCancel.Visible = !onlyViewing;
                coloredButtonReturn.Visible = onlyViewing;

                transparentPanelCassetteCode.Enabled = false;
                labelEnterReagentCassetteCode.Visible = false;
                labelReagentCassetteCode.Visible = true;
            }

        }

        private bool UsingCassette()
        {
            if (CassetteCode.Length == 9)
                return true;

            if (reagentVialStatus1.ReagentCode != "" ||
                reagentVialStatus2.ReagentCode != "" ||
                reagentVialStatus3.ReagentCode != "" ||
                reagentVialStatus4.ReagentCode != "" ||
                reagentVialStatus5.ReagentCode != "" ||
                reagentVialStatus6.ReagentCode != "" ||
                reagentVialStatus7.ReagentCode != ""
                || reagentVialStatus8.ReagentCode != ""
                )
                return false;

            return true;
        }

        /// <summary>
        /// Performs the show-code-dialog stuff. If onlyViewing is true all buttons except "return"-button is disabled.
        /// </summary>
        private void DoActivate(bool onlyViewing)
        {
            // If there are reagent bottles in the instrument not have that been used
            // with cassette code, then there should *NOT* be cassette code checking!

            SetUseCassetteCode(UsingCassette());

            FormStatusBar.GetUniqueInstance().EnableReagentAndVialIndicators(false);

            coloredButtonChangeReagentCassette.Visible = true;
            transparentPanelChange.Visible = true;
            SetButtons(false, onlyViewing);
            UpdateCassetteInformation();
            Show();
        }

        public void Setup(bool UseCassetteCodes)
        {
            if (UseCassetteCodes)
            {
                rbUseCode.Checked = true;
                rbUseCode_Click(this, new EventArgs());
            }
            else
            {
                rbCustom.Checked = true;
                rbCustom_Click(this, new EventArgs());
            }
        } 
        
        public bool UseCassetteCode
        {
            get
            {
                return rbUseCode.Checked;
            }
            set
            {
                rbUseCode.Checked = value;
            }
        }

        public void Activate()
        {
            fromForm = null;
            DoActivate(true);
        }

        public void Activate(bool changeCassette)
        {
            DoActivate(!changeCassette);
            if (changeCassette)
                coloredButtonChangeReagentCassette_Click(this, new EventArgs());
        }

        public void Activate(Form f)
        {
            fromForm = f;
            DoActivate(true);
        }

        private void FormCassetteCode_GotFocus(object sender, System.EventArgs e)
        {
            coloredButtonReturn.Focus(); // Otherwise, a textbox would get focus for ex.
        }

        private void Finish()
        {
            Hide();

            FormStatusBar.GetUniqueInstance().EnableReagentAndVialIndicators(true);
        }


        private void coloredButtonChangeReagentCassette_Click(object sender, System.EventArgs e)
        {
            transparentLabelEjection.Visible = true;
            coloredButtonChangeReagentCassette.Visible = false;
            SetButtons(false, false);

            theIViewController.OpenReagentRack();

            // But easier if about same as the "old" code
            if (LastSettings.ReagentCassetteCode.Length == 9)
            {
                textBoxReagentCassetteCode1.Text = LastSettings.ReagentCassetteCode.Substring(0, 3);
                textBoxReagentCassetteCode2.Text = LastSettings.ReagentCassetteCode.Substring(3, 3);
                textBoxReagentCassetteCode3.Text = LastSettings.ReagentCassetteCode.Substring(6, 3);
            }

            CassetteCode = LastSettings.ReagentCassetteCode;
        }

        private void labelEnterReagentCassetteCode_ParentChanged(object sender, System.EventArgs e)
        {

        }

        private void labelRemainingAnalyses_ParentChanged(object sender, System.EventArgs e)
        {

        }

        private void label2_ParentChanged(object sender, System.EventArgs e)
        {

        }

        private void label1_ParentChanged(object sender, System.EventArgs e)
        {

        }

        private void labelExpireDate_ParentChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Closes the reagent rack...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void coloredButtonReturn_Click(object sender, System.EventArgs e)
        {
            coloredButtonReturn.Enabled = false;
            try
            {
                if (ReagentRackIsOut)
                {
                    uint code;
                    uint version = 0;
                    DateTime expireDate = DateTime.MinValue;

                    try
                    {
                        if (IscusParameters.UseCassetteCode)
                        {
                            if (CassetteCode != "")
                            {
                                RackCodeConverter.Decode(CassetteCode, out code, out version, out expireDate);
                                labelExpireDate.Text = expireDate.ToShortDateString();
                                labelCode.Text = CassetteCode.Substring(0, 3) + "-" + CassetteCode.Substring(3, 3) + "-" + CassetteCode.Substring(6, 3);
                            }
                            else
                            {
                                labelCode.Text = "";
                                labelExpireDate.Text = "";
                                labelRemainingAnalyses.Text = "";
                            }
                            theIViewController.CloseReagentRack(CassetteCode);
                            if (CassetteCode.Length > 0)
                                LastSettings.ReagentCassetteCode = CassetteCode;
                            UpdateLastSettings();
                        }
                        else
                        {
                            theIViewController.CloseReagentRack("");
                            UpdateLastSettings();
                        }
                    }
                    catch (Exception e2)
                    {
                        FormYesNo.ShowDialog(string.Format("Error: {0}", e2.ToString()), "Cassette Code Error");
                    }
                    finally
                    {
                        transparentPanelCassetteCode.Enabled = false;
                        labelEnterReagentCassetteCode.Visible = false;
                        labelReagentCassetteCode.Visible = !labelEnterReagentCassetteCode.Visible;
                        FormIscusParameters.GetUniqueInstance(theIViewController).SaveXML(false);
                        Finish();
                    }
                }
                else
                    Finish();
            }
            finally
            {
                coloredButtonReturn.Enabled = true;
            }

        }

        private void UpdateLastSettings()
        {
        }

        private void textBoxReagentCassetteCode1_GotFocus(object sender, System.EventArgs e)
        {
            textBoxReagentCassetteCode1.SelectAll();
        }

        private void textBoxReagentCassetteCode2_GotFocus(object sender, System.EventArgs e)
        {
            textBoxReagentCassetteCode2.SelectAll();
        }

        private void textBoxReagentCassetteCode3_GotFocus(object sender, System.EventArgs e)
        {
            textBoxReagentCassetteCode3.SelectAll();
        }

        private void textBoxReagentCassetteCode1_TextChanged(object sender, System.EventArgs e)
        {
            if (NoTextBoxCheck)
                return;

            CassetteCode = textBoxReagentCassetteCode1.Text + textBoxReagentCassetteCode2.Text + textBoxReagentCassetteCode3.Text;
            CheckReagentCassetteCode(false, CassetteCode);

            if (textBoxReagentCassetteCode1.SelectionStart == 3)
                textBoxReagentCassetteCode2.Focus();
        }

        private void textBoxReagentCassetteCode2_TextChanged(object sender, System.EventArgs e)
        {
            if (NoTextBoxCheck)
                return;

            CassetteCode = textBoxReagentCassetteCode1.Text + textBoxReagentCassetteCode2.Text + textBoxReagentCassetteCode3.Text;
            CheckReagentCassetteCode(false, CassetteCode);

            if (textBoxReagentCassetteCode2.SelectionStart == 3)
                textBoxReagentCassetteCode3.Focus();
        }

        private void textBoxReagentCassetteCode3_TextChanged(object sender, System.EventArgs e)
        {
            if (NoTextBoxCheck)
                return;

            CassetteCode = textBoxReagentCassetteCode1.Text + textBoxReagentCassetteCode2.Text + textBoxReagentCassetteCode3.Text;
            CheckReagentCassetteCode(false, CassetteCode);
            if (textBoxReagentCassetteCode3.SelectionStart == 3)
            {
                textBoxReagentCassetteCode3.Text = textBoxReagentCassetteCode3.Text.ToUpper();

                textBoxReagentCassetteCode3.SelectionStart = 3;
            }
        }


        private void textBoxReagentCassetteCode1_LostFocus(object sender, System.EventArgs e)
        {
            textBoxReagentCassetteCode1.Text = textBoxReagentCassetteCode1.Text.ToUpper();
        }

        private void textBoxReagentCassetteCode2_LostFocus(object sender, System.EventArgs e)
        {
            textBoxReagentCassetteCode2.Text = textBoxReagentCassetteCode2.Text.ToUpper();

        }

        private void textBoxReagentCassetteCode3_LostFocus(object sender, System.EventArgs e)
        {
            textBoxReagentCassetteCode3.Text = textBoxReagentCassetteCode3.Text.ToUpper();
        }

        private void coloredButtonNoCode_Click(object sender, System.EventArgs e)
        {
            textBoxReagentCassetteCode1.Text = "";
            textBoxReagentCassetteCode2.Text = "";
            textBoxReagentCassetteCode3.Text = "";
        }

        private void FormCassetteCode_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            coloredButtonReturn.Focus();
        }

        private void pictureBox1_ParentChanged(object sender, System.EventArgs e)
        {

        }


        public void DoCancel()
        {
            if (theIViewController.CancelOpenReagentRack())
                Finish();
            else
            {
                theIViewController.CloseReagentRack(CassetteCode);
                Finish();
            }
        }

        /// <summary>
        /// Cancels the opening of the drawer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void coloredButtonCancel_Click(object sender, System.EventArgs e)
        {
            DoCancel();
        }

        private void FixTextBox(MILEDEX.WinCEControls.SIPTextBox ABox)
        {
            if (ABox.Text.Length > 0)
                ABox.Text = ABox.Text.Substring(0, ABox.Text.Length - 1);
            ABox.Focus();
            ABox.SelectionStart = 4;
        }

        private void textBoxReagentCassetteCode2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if ((e.KeyChar == 8) && (textBoxReagentCassetteCode2.Text == ""))
            {
                FixTextBox(textBoxReagentCassetteCode1);
            }
        }

        private void textBoxReagentCassetteCode3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if ((e.KeyChar == 8) && (textBoxReagentCassetteCode3.Text == ""))
            {
                FixTextBox(textBoxReagentCassetteCode2);
            }
        }
        #endregion

        #region code4Stuff

        public void SetReagentIndicator(MILEDEX.WinCEControls.ReagentVialStatus ri, CalibrationStatus.CalibrationState calibStat)
        {
            SetReagentIndicator(ri, calibStat, CalibrationStatus.RemainingPartEnum.Part_1_2);
        }

        public void SetReagentIndicator(MILEDEX.WinCEControls.ReagentVialStatus ri, CalibrationStatus.CalibrationState calibStat, CalibrationStatus.RemainingPartEnum rp)
        {
            if (ri == null)
                return;

            switch (calibStat)
            {
                case CalibrationStatus.CalibrationState.FirstTime:
                    ri.Status = ReagentStatus.NotCalibrated;
                    break;
                case CalibrationStatus.CalibrationState.Calibrated:
                    ri.Status = ReagentStatus.Calibrated;
                    break;
                case CalibrationStatus.CalibrationState.Failed:
                    ri.Status = ReagentStatus.CalibrationFailed;
                    break;
                case CalibrationStatus.CalibrationState.Expired:
                    ri.Status = ReagentStatus.CalibrationFailedThusBlocked;
                    break;
            }

            ri.Remaining = FormStatusBar.RemainingReagentFromRemainingPartEnum(rp);
        }

        /// <summary>
        /// Sets status on a client's reagent indicator
        /// </summary>
        /// <param name="ri"></param>
        /// <param name="status"></param>
        /// <remarks>Useful when you know status (full, empty, thawedAndCalibrated, etc.) of something directly</remarks>
        public void SetReagentIndicator(MILEDEX.WinCEControls.ReagentVialStatus ri, MILEDEX.WinCEControls.ReagentStatus status)
        {
            SetReagentIndicator(ri, status, CalibrationStatus.RemainingPartEnum.Part_1_2);
        }

        public void SetReagentIndicator(MILEDEX.WinCEControls.ReagentVialStatus ri, MILEDEX.WinCEControls.ReagentStatus status, CalibrationStatus.RemainingPartEnum rp)
        {
            if (ri == null)
                return;

            ri.Status = status;

            ri.Remaining = FormStatusBar.RemainingReagentFromRemainingPartEnum(rp);
        }

        public void ClearAllReagentIndicators()
        {
            // Do not clear the indicator if the status is blinking (= during recalibrate)
            if (reagentVialStatus1.Blink == false)
                reagentVialStatus1.Status = ReagentStatus.WaitingForCalibration;
            if (reagentVialStatus2.Blink == false)
                reagentVialStatus2.Status = ReagentStatus.WaitingForCalibration;
            if (reagentVialStatus3.Blink == false)
                reagentVialStatus3.Status = ReagentStatus.WaitingForCalibration;
            if (reagentVialStatus4.Blink == false)
                reagentVialStatus4.Status = ReagentStatus.WaitingForCalibration;
            if (reagentVialStatus5.Blink == false)
                reagentVialStatus5.Status = ReagentStatus.WaitingForCalibration;
            if (reagentVialStatus6.Blink == false)
                reagentVialStatus6.Status = ReagentStatus.WaitingForCalibration;
            if (reagentVialStatus7.Blink == false)
                reagentVialStatus7.Status = ReagentStatus.WaitingForCalibration;
            if (reagentVialStatus8.Blink == false)
                reagentVialStatus8.Status = ReagentStatus.WaitingForCalibration;
        }

        private void ShowReagentIndicators(bool visible)
        {
            reagentVialStatus1.Visible = visible;
            reagentVialStatus2.Visible = visible;
            reagentVialStatus3.Visible = visible;
            reagentVialStatus4.Visible = visible;
            reagentVialStatus5.Visible = visible;
            reagentVialStatus6.Visible = visible;
            if (theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
            {
                reagentVialStatus7.Visible = visible;
                reagentVialStatus8.Visible = visible;
            }
        }

        /// <summary>
        /// Unblock a reagent indicator
        /// </summary>
        /// <param name="rvs">the indicator</param>
        private void UnblockReagentIndicator(ReagentVialStatus rvs)
        {
            if ((rvs.Status != ReagentStatus.WaitingForCalibration) &&
                (rvs.Status != ReagentStatus.ManualReagent) &&
                (rvs.Status != ReagentStatus.ThawedAndCalibrated))
                rvs.Status = ReagentStatus.CalibrationFailed;
        }

        private void UnblockAllReagentIndicators()
        {
            UnblockReagentIndicator(reagentVialStatus1);
            UnblockReagentIndicator(reagentVialStatus2);
            UnblockReagentIndicator(reagentVialStatus3);
            UnblockReagentIndicator(reagentVialStatus4);
            UnblockReagentIndicator(reagentVialStatus5);
            UnblockReagentIndicator(reagentVialStatus6);
            UnblockReagentIndicator(reagentVialStatus7);
            UnblockReagentIndicator(reagentVialStatus8);
        }

        public ReagentVialStatus FindReagentIndicator(string analyte)
        {
            foreach (Control c in transparentPanelReagentIndicators.Controls)
            {
                switch (analyte)
                {
                    case "Glucose":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.Glucose)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "Lactate":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.Lactate)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "Pyruvate":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.Pyruvate)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "Glycerol":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.Glycerol)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "Glutamate":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.Glutamate)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "Urea":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.Urea)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "AutoControlLow":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.ControlLow)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "AutoControlMedium":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.ControlNormal)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "AutoControlHigh":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.ControlElevated)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    case "Calibrator1":
                        if ((c as MILEDEX.WinCEControls.ReagentVialStatus).ReagentType == WinCEControls.EnumReagentType.Calibrator)
                            return c as MILEDEX.WinCEControls.ReagentVialStatus;
                        break;
                    default:
                        return null;
                }
            }
            return null;
        }
        #endregion

        #region code5Stuff
        private bool NoCassetteCode()
        {
            if (textBoxReagentCassetteCode1.Text != "")
                return false;
            if (textBoxReagentCassetteCode2.Text != "")
                return false;
            if (textBoxReagentCassetteCode3.Text != "")
                return false;

            return true;
        }

        private void BottlePositionClick(MILEDEX.WinCEControls.ReagentVialStatus ri)
        {

            if (ReagentRackIsOut)
            {
                // Ok. This cassette was loaded. Is it custom?

                bool allowEmpty = false;

                if (theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
                {
                    bool useCassetteCode = CheckReagentCassetteCode(false, CassetteCode);
                    if (rbCustom.Checked)
                        useCassetteCode = false;

                    string[] reagentNames ={
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Unknown), 
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Glucose), 
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Lactate),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Pyruvate),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Glycerol),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Glutamate),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Urea),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Calibrator),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.ControlLow),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.ControlNormal),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.ControlElevated)

										  };

                    int currentReagent = 0;

                    UsageFilter usageFilter = theIViewController.GetUsageFilter();
                    if (usageFilter == UsageFilter.CLIA)
                    {
                        switch (ri.Position)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                                currentReagent = ri.Position;
                                break;
                            case 6:
                                currentReagent = (int)WinCEControls.EnumReagentType.Calibrator;
                                break;
                            case 7:
                                currentReagent = (int)WinCEControls.EnumReagentType.ControlNormal;
                                break;
                            case 8:
                                currentReagent = (int)WinCEControls.EnumReagentType.ControlElevated;
                                break;
                            default:
                                currentReagent = 0;
                                break;

                        }
                        allowEmpty = true;
                    }
                    else
                    {
                        currentReagent = (int)GetBottlePositionReagentType(ri.Position);
                    }

                    int linearityInterval = 0;
                    switch (ri.ReagentType)
                    {
                        case WinCEControls.EnumReagentType.Glucose:
                        case WinCEControls.EnumReagentType.Lactate:
                        case WinCEControls.EnumReagentType.Pyruvate:
                        case WinCEControls.EnumReagentType.Glycerol:
                        case WinCEControls.EnumReagentType.Glutamate:
                        case WinCEControls.EnumReagentType.Urea:
                            if (!allowEmpty)
                            {
                                switch (theIViewController.GetLinearityInterval(ri.AnalyteCode))
                                {
                                    case "Normal":
                                        linearityInterval = 0;
                                        break;
                                    case "PreClinical":
                                        linearityInterval = 1;
                                        break;
                                    default:
                                        linearityInterval = 0;
                                        break;
                                }
                            }
                            break;
                    }
                    FormSelectBottles f = new FormSelectBottles(this, ri.Position, theCommonGui.GetString("strSelectReagent"), (int)currentReagent, reagentNames, useCassetteCode, linearityInterval, allowEmpty);
                    f.ShowDialog();
                    f.Dispose();
                    return;
                }


                bool oldUseCassetteCode = CheckReagentCassetteCode(false, CassetteCode);

                if (rbCustom.Checked)
                    oldUseCassetteCode = false;

                string[] oldReagentNames ={
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Unknown), 
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Glucose), 
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Lactate),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Pyruvate),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Glycerol),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Glutamate),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Urea),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.Calibrator),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.ControlLow),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.ControlNormal),
											  GetEnumReagentTypeString(WinCEControls.EnumReagentType.ControlElevated)

										  };

                int oldCurrentReagent = (int)GetBottlePositionReagentType(ri.Position);

                int oldLinearityInterval = 0;
                switch (ri.ReagentType)
                {
                    case WinCEControls.EnumReagentType.Glucose:
                    case WinCEControls.EnumReagentType.Lactate:
                    case WinCEControls.EnumReagentType.Pyruvate:
                    case WinCEControls.EnumReagentType.Glycerol:
                    case WinCEControls.EnumReagentType.Glutamate:
                    case WinCEControls.EnumReagentType.Urea:
                        switch (theIViewController.GetLinearityInterval(ri.AnalyteCode))
                        {
                            case "Normal":
                                oldLinearityInterval = 0;
                                break;
                            case "PreClinical":
                                oldLinearityInterval = 1;
                                break;
                            default:
                                oldLinearityInterval = 0;
                                break;
                        }
                        break;
                }
                FormSelectBottles oldF = new FormSelectBottles(this, ri.Position, theCommonGui.GetString("strSelectReagent"), (int)oldCurrentReagent, oldReagentNames, oldUseCassetteCode, oldLinearityInterval, allowEmpty);
                oldF.ShowDialog();
                oldF.Dispose();

                return;
            }



            // otherwise only a recalibration is offered

            switch (ri.ReagentType)
            {
                case WinCEControls.EnumReagentType.Glucose:
                case WinCEControls.EnumReagentType.Lactate:
                case WinCEControls.EnumReagentType.Glycerol:
                case WinCEControls.EnumReagentType.Pyruvate:
                case WinCEControls.EnumReagentType.Glutamate:
                case WinCEControls.EnumReagentType.Urea:
                    if (ri.Remaining == RemainingReagentEnum.Empty)
					{
						FormYesNo.ShowDialog(string.Format(theCommonGui.GetString("strReagentVialIsEmpty"), theCommonGui.GetString("strgen" + ri.AnalyteCode)), theCommonGui.GetString("strCalibrations"));
					}
                    else
                    {
                        if(FormYesNo.ShowDialog(string.Format(theCommonGui.GetString("strReallyRecalibrate"), theCommonGui.GetString("strlower" + ri.AnalyteCode)),  theCommonGui.GetString("strCalibrations"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            theIViewController.Recalibrate(ri.AnalyteCode);

                            /// unblock all calibration indicators - both in status-bar and client. For the one being recalibrated
                            /// the indicator will change immediately. But, the others will be unstarted. Thus it should not matter
                            /// that those are represented as unblocked since they will re-unblock as soon as the (parallell) calibration is done starting.
                            UnblockAllReagentIndicators();
                            UpdateCassetteInformation();
                        }
                    }
					break;
            }
        }

        private void reagentIndicator_Click(object sender, System.EventArgs e)
        {
            if (sender is MILEDEX.WinCEControls.ReagentVialStatus)
                BottlePositionClick((MILEDEX.WinCEControls.ReagentVialStatus)sender);
        }

        private void labelBottle1_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus1, e);
        }

        private void labelBottle2_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus2, e);
        }

        private void labelBottle3_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus3, e);
        }

        private void labelBottle4_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus4, e);
        }

        private void labelBottle5_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus5, e);
        }

        private void labelBottle6_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus6, e);
        }

        private void labelBottle8_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus8, e);
        }

        private void labelBottle7_Click(object sender, System.EventArgs e)
        {
            reagentIndicator_Click(reagentVialStatus7, e);
        }


        private void SetUseCassetteCode(bool useCassetteCode)
        {
            pnlCassetteCode.Visible = useCassetteCode;
            SetButtons(ReagentRackIsOut, false);
            if (useCassetteCode)
                rbUseCode.Checked = true;
            else
                rbCustom.Checked = true;
            IscusParameters.UseCassetteCode = useCassetteCode;

            if (ReagentRackIsOut)
            {
                // set the state of the position buttons
                btnEditPosition1.Enabled = !useCassetteCode;
                btnEditPosition2.Enabled = !useCassetteCode;
                btnEditPosition3.Enabled = !useCassetteCode;
                btnEditPosition4.Enabled = !useCassetteCode;
                btnEditPosition5.Enabled = !useCassetteCode;
                btnEditPosition6.Enabled = !useCassetteCode;
            }
            else
            {
                btnEditPosition1.Enabled = true;
                btnEditPosition2.Enabled = true;
                btnEditPosition3.Enabled = true;
                btnEditPosition4.Enabled = true;
                btnEditPosition5.Enabled = true;
                btnEditPosition6.Enabled = true;
            }
        }

        private void rbUseCode_Click(object sender, System.EventArgs e)
        {
            SetUseCassetteCode(rbUseCode.Checked);
        }

        private void rbCustom_Click(object sender, System.EventArgs e)
        {
            SetUseCassetteCode(!rbCustom.Checked);
        }

        private void btnEditPosition1_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus1);
        }

        private void btnEditPosition2_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus2);
        }

        private void btnEditPosition3_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus3);
        }

        private void btnEditPosition4_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus4);

        }

        private void btnEditPosition5_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus5);
        }

        private void btnEditPosition6_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus6);
        }

        private void btnEditPosition7_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus7);
        }

        private void btnEditPosition8_Click(object sender, System.EventArgs e)
        {
            BottlePositionClick(reagentVialStatus8);
        }

        private void CreateCode(bool production)
        {
#if FORSCUS_ENABLERACKCODEGENERATOR
            string val;
            DateTime dateTime;
            try
            {
                RackCodeConverter.Encode(production ? RACK_CODE_PRODUCTION : RACK_CODE_CLEANING, DateTime.Now.AddMonths(6), 1, out val, out dateTime);

                textBoxReagentCassetteCode1.Text = val.Substring(0, 3);
                textBoxReagentCassetteCode2.Text = val.Substring(3, 3);
                textBoxReagentCassetteCode3.Text = val.Substring(6, 3);
            }
            catch (Exception)
            {
                FormYesNo.ShowDialog("Could not create a code. Check the system date-time! Bad backup battery?");
            }
#endif
        }

        private void btnSetProductionCode_Click(object sender, EventArgs e)
        {
            CreateCode(true);
        }

        private void btnSetCleaningCode_Click(object sender, EventArgs e)
        {
            CreateCode(false);
        }
        #endregion
    }
}
