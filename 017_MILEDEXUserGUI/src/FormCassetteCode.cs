using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;

using MILEDEX;
using MILEDEX.Common;
using MILEDEX.SeriesBase;
using MILEDEX.OSAccess;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations; 
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.WinCEControls;
using MILEDEX.Common.GUI;

namespace MILEDEX.UserGUI
{
	/// <summary>
	/// Summary description for FormCassetteCode.
	/// </summary>
	public class FormCassetteCode : FormWithTryAction, IForscusForms
	{
		/// <summary>
		/// Rack type value for production codes; CreateCode passes the same value 0 when it is
		/// asked for a production code.
		/// </summary>
		private const uint RACK_CODE_PRODUCTION = 0;
		/// <summary>
		/// Decoded rack type that CheckReagentCassetteCode reports as a cleaning cassette while
		/// code entry is selected; CreateCode uses the same value 0xFF for non-production codes.
		/// </summary>
		private const uint RACK_CODE_CLEANING = 255;

		// Only used from the "ReagentRackIsOut" property.
		private bool _reagentRackIsOut = false;		

		/// <summary>
		/// Set when a cassette exchange starts and cleared when Return completes it; while set,
		/// UpdateCassetteInformation returns at once, so a refresh cannot overwrite the code boxes
		/// during the exchange.
		/// </summary>
		private bool isOccupied = false;

		#region Reagent Rack stuff.

		// Decides if this class will instruct FormInitial to save the reagent rack code after the rack exchange procedure is completed or not.
		private bool _doNotFinish = false;
		public bool DoNotFinish
		{
			get
			{
				// Reading a true value consumes it: the getter clears the flag before returning
				// true, so only the first reader after RestoreDialog sees true and every later
				// read gives false.
				if (_doNotFinish)
				{
					_doNotFinish = false;
					return true;
				}
				else
					return _doNotFinish;
			}
			set
			{
				_doNotFinish = value;
			}
		}

		/// <summary>
		/// Current code as one string, normally the three boxes concatenated: 9 characters when
		/// complete, empty when there is no code. The text box handlers, DoChangeReagentCassette,
		/// UpdateCassetteInformation and rbUseCode_Click all overwrite it, and
		/// coloredButtonReturn_Click closes the rack with it.
		/// </summary>
		public string CassetteCode = "";
		/// <summary>
		/// Earliest ObtainedExpireDate among the calibration statuses, recomputed by
		/// UpdateCassetteInformation; MaxValue means no date is known, which CheckExpireDate treats
		/// as not expired.
		/// </summary>
		private System.DateTime expireDate = System.DateTime.MaxValue;

		/// <summary>
		/// True if reagent rack is not physically present, otherwise false.
		/// </summary>
		private bool _noReagentRack = true;

		#endregion

		/// <summary>
		/// Designer text of the error label, captured on Load so that CheckReagentCassetteCode can
		/// put it back after showing "Cleaning cassette"; it is empty until Load has run.
		/// </summary>
		private string originalCodeIsNotCorrect = "";

		/// <summary>
		/// Returns the localized name of the default content for the given bottle position.
		/// </summary>
		/// <param name="position">The bottle position.</param>
		/// <returns></returns>
		private string GetDefaultCodeForPosition(int position)
		{
			string ret = "";

			// Looks up the factory default content of the position and maps its SolutionIDCode to
			// a localized name. The calibrator uses formInitial.theCalibrator instead of a
			// resource string, AutoControlMedium maps to the "normal" control name, and an
			// unmatched code gives an empty string. Example: a default of
			// "LactateReagentComposite" yields the strLactate resource.
			string code = DefaultReagentPositions.GetDefaultAbstractBottleInfo(position).SolutionIDCode;

			if(code.Equals("GlucoseReagentComposite"))
				ret = formInitial.LocRM.GetString("strGlucose");
			else if(code.Equals("LactateReagentComposite"))
				ret = formInitial.LocRM.GetString("strLactate");
			else if(code.Equals("PyruvateReagentComposite"))
				ret = formInitial.LocRM.GetString("strPyruvate");
			else if(code.Equals("GlycerolReagentComposite"))
				ret = formInitial.LocRM.GetString("strGlycerol");
			else if(code.Equals("GlutamateReagentComposite"))
				ret = formInitial.LocRM.GetString("strGlutamate");
			else if(code.Equals("UreaReagentComposite"))
				ret = formInitial.LocRM.GetString("strUrea");
			else if(code.Equals("Calibrator1"))
				ret = formInitial.theCalibrator;
			else if(code.Equals("AutoControlLow"))
				ret = formInitial.LocRM.GetString("strControlLow");
			else if(code.Equals("AutoControlMedium"))
				ret = formInitial.LocRM.GetString("strControlNormal");
			else if(code.Equals("AutoControlHigh"))
				ret = formInitial.LocRM.GetString("strControlHigh");
			else 
				ret = "";

			return ret;
		}

		#region Form\window\GUI stuff, designer, constructor, destructor, window methods

		/// <summary>
		/// Owning main form, set in the constructor; almost every method reaches the view
		/// controller, the localized resources and the status form through it, so it has to be
		/// assigned before any of them run.
		/// </summary>
		internal FormInitial formInitial;

		#endregion

		#region Designer stuff
		private System.Windows.Forms.Label labelEnterReagentCassetteCode;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelCodeError;
		private System.Windows.Forms.PictureBox pictureBox2;
		public MILEDEX.WinCEControls.ColoredButton coloredButtonChangeReagentCassette;
		private System.Windows.Forms.Label labelReagentCassetteCode;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelExpireDate;
		private System.Windows.Forms.Label labelRemainingAnalyses;
		private System.Windows.Forms.Label lblReagentBottlesStatus;
		internal MILEDEX.WinCEControls.ColoredButton coloredButtonReturn;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelCode;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel3;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelChange;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelStatus;
		private Label label5;
		private TransparentLabel transparentLabel1;
		/// <summary>
		/// The code is typed into three 3-character boxes; their handlers concatenate them into
		/// CassetteCode and move the focus forward as each box fills.
		/// </summary>
		public SIPTextBox textBoxReagentCassetteCode1;
		private TransparentPanel transparentPanelCassetteCode;
		public SIPTextBox textBoxReagentCassetteCode2;
		public SIPTextBox textBoxReagentCassetteCode3;
		private TransparentPanel transparentPanel2;
		private TransparentPanel transparentPanel4;
		private Label labelUpdating;
		private TransparentLabel transparentLabelEjection;
		/// <summary>
		/// Set while UpdateCassetteInformation writes the boxes itself, so that the TextChanged
		/// handlers skip rebuilding CassetteCode and re-running the code check for those writes.
		/// </summary>
		private bool NoTextBoxCheck;
		private ColoredButton coloredButtonNoCode;
		/// <summary>
		/// Form passed to Activate(Form); Activate() without arguments clears it.
		/// </summary>
		private Form fromForm;
		private ColoredButton coloredButtonCancel;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelReagentIndicators;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus1;
		private System.Windows.Forms.LinkLabel labelBottle1CalibrationDateTime;
		private System.Windows.Forms.LinkLabel labelBottle7CalibrationDateTime;
		private System.Windows.Forms.LinkLabel labelBottle8CalibrationDateTime;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus8;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus7;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus6;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus5;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus4;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus3;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus2;
		private System.Windows.Forms.LinkLabel labelBottle6CalibrationDateTime;
		private System.Windows.Forms.LinkLabel labelBottle5CalibrationDateTime;
		private System.Windows.Forms.LinkLabel labelBottle4CalibrationDateTime;
		private System.Windows.Forms.LinkLabel labelBottle3CalibrationDateTime;
		private System.Windows.Forms.LinkLabel labelBottle2CalibrationDateTime;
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

		/// <summary>
		/// Created on the first bottle-position edit and reused afterwards through its Setup
		/// method, so its state carries over between edits.
		/// </summary>
		public FormSelectBottles theSelectBottlesForm;

    	/// <summary> 
    	/// Creates the form and sets the default analyte and reagent codes of the indicators.
    	/// </summary>
    	public FormCassetteCode(FormInitial f)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// formInitial must be assigned before ReagentRackIsOut, because that setter reads the
			// localized strings and the usage filter through it.
			formInitial = f;
			ReagentRackIsOut = false;
			transparentLabelEjection.Visible = false;

			// Default codes per position: 1 to 6 hold the six reagents, 7 and 8 the low and high
			// auto controls. SetReagentsInfo later replaces or clears them to match the bottles
			// actually present.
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
			reagentVialStatus8.AnalyteCode = "AutoControlHigh";
			reagentVialStatus8.ReagentCode = "AutoControlHigh";
		}

		public void UseSIP(bool useSIP)
		{
			// Only the false path does any work: it clears the input panel of all three code
			// boxes, while true leaves them as they are.
			if (useSIP)
				return;

			textBoxReagentCassetteCode1.theInputPanel = null;
			textBoxReagentCassetteCode2.theInputPanel = null;
			textBoxReagentCassetteCode3.theInputPanel = null;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
    	private void InitializeComponent()
    	{
    		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCassetteCode));
    		this.textBoxReagentCassetteCode1 = new SIPTextBox();
    		this.textBoxReagentCassetteCode2 = new SIPTextBox();
    		this.textBoxReagentCassetteCode3 = new SIPTextBox();
    		this.coloredButtonNoCode = new ColoredButton();
    		this.coloredButtonChangeReagentCassette = new ColoredButton();
    		this.coloredButtonReturn = new ColoredButton();
    		this.labelEnterReagentCassetteCode = new System.Windows.Forms.Label();
    		this.transparentLabelCodeError = new TransparentLabel();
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
    		this.transparentPanelStatus = new TransparentPanel();
    		this.labelUpdating = new System.Windows.Forms.Label();
    		this.transparentPanelReagentIndicators = new TransparentPanel();
    		this.reagentVialStatus8 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.reagentVialStatus7 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.reagentVialStatus6 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.reagentVialStatus5 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.reagentVialStatus4 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.reagentVialStatus3 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.reagentVialStatus2 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.reagentVialStatus1 = new MILEDEX.WinCEControls.ReagentVialStatus();
    		this.labelBottle8 = new System.Windows.Forms.Label();
    		this.labelBottle8CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.labelBottle7 = new System.Windows.Forms.Label();
    		this.labelBottle7CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.label5 = new System.Windows.Forms.Label();
    		this.labelBottle6CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.labelBottle5CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.labelBottle4CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.labelBottle3CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.labelBottle2CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.transparentPanel3 = new TransparentPanel();
    		this.labelBottle1CalibrationDateTime = new System.Windows.Forms.LinkLabel();
    		this.labelCode = new System.Windows.Forms.Label();
    		this.label4 = new System.Windows.Forms.Label();
    		this.lblReagentBottlesStatus = new System.Windows.Forms.Label();
    		this.transparentPanelChange = new TransparentPanel();
    		this.transparentLabel1 = new TransparentLabel();
    		this.transparentPanelCassetteCode = new TransparentPanel();
    		this.transparentPanel4 = new TransparentPanel();
    		this.transparentPanel2 = new TransparentPanel();
    		this.transparentLabelEjection = new TransparentLabel();
    		this.coloredButtonCancel = new ColoredButton();
    		this.rbCustom = new RadioButtonSound();
    		this.rbUseCode = new RadioButtonSound();
    		this.pnlCassetteCode = new System.Windows.Forms.Panel();
    		this.pnlEditPosition = new TransparentPanel();
    		this.btnEditPosition8 = new ColoredButton();
    		this.btnEditPosition7 = new ColoredButton();
    		this.btnEditPosition6 = new ColoredButton();
    		this.btnEditPosition5 = new ColoredButton();
    		this.btnEditPosition4 = new ColoredButton();
    		this.btnEditPosition3 = new ColoredButton();
    		this.btnEditPosition2 = new ColoredButton();
    		this.lblPositionButtons = new TransparentLabel();
    		this.btnEditPosition1 = new ColoredButton();
    		this.transparentPanel1 = new TransparentPanel();
    		this.transparentPanelStatus.SuspendLayout();
    		this.transparentPanelReagentIndicators.SuspendLayout();
    		this.transparentPanelCassetteCode.SuspendLayout();
    		this.pnlCassetteCode.SuspendLayout();
    		this.pnlEditPosition.SuspendLayout();
    		this.transparentPanel1.SuspendLayout();
    		this.SuspendLayout();
    		// 
    		// textBoxReagentCassetteCode1
    		// 
    		this.textBoxReagentCassetteCode1.AcceptsTab = true;
    		resources.ApplyResources(this.textBoxReagentCassetteCode1, "textBoxReagentCassetteCode1");
    		this.textBoxReagentCassetteCode1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.textBoxReagentCassetteCode1.DiacriticCharacters = false;
    		this.textBoxReagentCassetteCode1.FolderProof = false;
    		this.textBoxReagentCassetteCode1.GreekCharacters = false;
    		this.textBoxReagentCassetteCode1.LastControl = null;
    		this.textBoxReagentCassetteCode1.Name = "textBoxReagentCassetteCode1";
    		this.textBoxReagentCassetteCode1.NextControl = this.textBoxReagentCassetteCode2;
    		this.textBoxReagentCassetteCode1.Numeric = false;
    		this.textBoxReagentCassetteCode1.RussianCharacters = false;
    		this.textBoxReagentCassetteCode1.theInputPanel = null;
    		this.textBoxReagentCassetteCode1.UpperCase = false;
    		this.textBoxReagentCassetteCode1.GotFocus += new System.EventHandler(this.textBoxReagentCassetteCode1_GotFocus);
    		this.textBoxReagentCassetteCode1.TextChanged += new System.EventHandler(this.textBoxReagentCassetteCode1_TextChanged);
    		this.textBoxReagentCassetteCode1.LostFocus += new System.EventHandler(this.textBoxReagentCassetteCode1_LostFocus);
    		// 
    		// textBoxReagentCassetteCode2
    		// 
    		this.textBoxReagentCassetteCode2.AcceptsTab = true;
    		resources.ApplyResources(this.textBoxReagentCassetteCode2, "textBoxReagentCassetteCode2");
    		this.textBoxReagentCassetteCode2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.textBoxReagentCassetteCode2.DiacriticCharacters = false;
    		this.textBoxReagentCassetteCode2.FolderProof = false;
    		this.textBoxReagentCassetteCode2.GreekCharacters = false;
    		this.textBoxReagentCassetteCode2.LastControl = null;
    		this.textBoxReagentCassetteCode2.Name = "textBoxReagentCassetteCode2";
    		this.textBoxReagentCassetteCode2.NextControl = this.textBoxReagentCassetteCode3;
    		this.textBoxReagentCassetteCode2.Numeric = false;
    		this.textBoxReagentCassetteCode2.RussianCharacters = false;
    		this.textBoxReagentCassetteCode2.theInputPanel = null;
    		this.textBoxReagentCassetteCode2.UpperCase = false;
    		this.textBoxReagentCassetteCode2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxReagentCassetteCode2_KeyPress);
    		this.textBoxReagentCassetteCode2.GotFocus += new System.EventHandler(this.textBoxReagentCassetteCode2_GotFocus);
    		this.textBoxReagentCassetteCode2.TextChanged += new System.EventHandler(this.textBoxReagentCassetteCode2_TextChanged);
    		this.textBoxReagentCassetteCode2.LostFocus += new System.EventHandler(this.textBoxReagentCassetteCode2_LostFocus);
    		// 
    		// textBoxReagentCassetteCode3
    		// 
    		this.textBoxReagentCassetteCode3.AcceptsTab = true;
    		resources.ApplyResources(this.textBoxReagentCassetteCode3, "textBoxReagentCassetteCode3");
    		this.textBoxReagentCassetteCode3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.textBoxReagentCassetteCode3.DiacriticCharacters = false;
    		this.textBoxReagentCassetteCode3.FolderProof = false;
    		this.textBoxReagentCassetteCode3.GreekCharacters = false;
    		this.textBoxReagentCassetteCode3.LastControl = null;
    		this.textBoxReagentCassetteCode3.Name = "textBoxReagentCassetteCode3";
    		this.textBoxReagentCassetteCode3.NextControl = this.coloredButtonNoCode;
    		this.textBoxReagentCassetteCode3.Numeric = false;
    		this.textBoxReagentCassetteCode3.RussianCharacters = false;
    		this.textBoxReagentCassetteCode3.theInputPanel = null;
    		this.textBoxReagentCassetteCode3.UpperCase = false;
    		this.textBoxReagentCassetteCode3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxReagentCassetteCode3_KeyPress);
    		this.textBoxReagentCassetteCode3.GotFocus += new System.EventHandler(this.textBoxReagentCassetteCode3_GotFocus);
    		this.textBoxReagentCassetteCode3.TextChanged += new System.EventHandler(this.textBoxReagentCassetteCode3_TextChanged);
    		this.textBoxReagentCassetteCode3.LostFocus += new System.EventHandler(this.textBoxReagentCassetteCode3_LostFocus);
    		// 
    		// coloredButtonNoCode
    		// 
    		resources.ApplyResources(this.coloredButtonNoCode, "coloredButtonNoCode");
    		this.coloredButtonNoCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
    		this.coloredButtonNoCode.BackColorControl = null;
    		this.coloredButtonNoCode.Blink = 0;
    		this.coloredButtonNoCode.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.coloredButtonNoCode.LastControl = null;
    		this.coloredButtonNoCode.MultipleLines = false;
    		this.coloredButtonNoCode.Name = "coloredButtonNoCode";
    		this.coloredButtonNoCode.NextControl = this.coloredButtonChangeReagentCassette;
    		this.coloredButtonNoCode.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNoCode.NormalImage")));
    		this.coloredButtonNoCode.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNoCode.PressedImage")));
    		this.coloredButtonNoCode.RepeatKey = false;
    		this.coloredButtonNoCode.Transparent = true;
    		this.coloredButtonNoCode.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.coloredButtonNoCode.Click += new System.EventHandler(this.coloredButtonNoCode_Click);
    		// 
    		// coloredButtonChangeReagentCassette
    		// 
    		resources.ApplyResources(this.coloredButtonChangeReagentCassette, "coloredButtonChangeReagentCassette");
    		this.coloredButtonChangeReagentCassette.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
    		this.coloredButtonChangeReagentCassette.BackColorControl = null;
    		this.coloredButtonChangeReagentCassette.Blink = 0;
    		this.coloredButtonChangeReagentCassette.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.coloredButtonChangeReagentCassette.LastControl = null;
    		this.coloredButtonChangeReagentCassette.MultipleLines = false;
    		this.coloredButtonChangeReagentCassette.Name = "coloredButtonChangeReagentCassette";
    		this.coloredButtonChangeReagentCassette.NextControl = this.coloredButtonReturn;
    		this.coloredButtonChangeReagentCassette.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonChangeReagentCassette.NormalImage")));
    		this.coloredButtonChangeReagentCassette.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonChangeReagentCassette.PressedImage")));
    		this.coloredButtonChangeReagentCassette.RepeatKey = false;
    		this.coloredButtonChangeReagentCassette.Transparent = true;
    		this.coloredButtonChangeReagentCassette.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.coloredButtonChangeReagentCassette.Click += new System.EventHandler(this.coloredButtonChangeReagentCassette_Click);
    		// 
    		// coloredButtonReturn
    		// 
    		resources.ApplyResources(this.coloredButtonReturn, "coloredButtonReturn");
    		this.coloredButtonReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
    		this.coloredButtonReturn.BackColorControl = null;
    		this.coloredButtonReturn.Blink = 0;
    		this.coloredButtonReturn.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.coloredButtonReturn.LastControl = null;
    		this.coloredButtonReturn.MultipleLines = false;
    		this.coloredButtonReturn.Name = "coloredButtonReturn";
    		this.coloredButtonReturn.NextControl = this.textBoxReagentCassetteCode1;
    		this.coloredButtonReturn.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.NormalImage")));
    		this.coloredButtonReturn.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.PressedImage")));
    		this.coloredButtonReturn.RepeatKey = false;
    		this.coloredButtonReturn.Transparent = true;
    		this.coloredButtonReturn.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
    		this.coloredButtonReturn.Click += new System.EventHandler(this.coloredButtonReturn_Click);
    		// 
    		// labelEnterReagentCassetteCode
    		// 
    		resources.ApplyResources(this.labelEnterReagentCassetteCode, "labelEnterReagentCassetteCode");
    		this.labelEnterReagentCassetteCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
    		this.labelEnterReagentCassetteCode.Name = "labelEnterReagentCassetteCode";
    		this.labelEnterReagentCassetteCode.ParentChanged += new System.EventHandler(this.labelEnterReagentCassetteCode_ParentChanged);
    		// 
    		// transparentLabelCodeError
    		// 
    		resources.ApplyResources(this.transparentLabelCodeError, "transparentLabelCodeError");
    		this.transparentLabelCodeError.AutoSize = false;
    		this.transparentLabelCodeError.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.transparentLabelCodeError.Blink = 0;
    		this.transparentLabelCodeError.ForeColor = System.Drawing.Color.Red;
    		this.transparentLabelCodeError.FrameColor = System.Drawing.Color.Black;
    		this.transparentLabelCodeError.Framed = false;
    		this.transparentLabelCodeError.Name = "transparentLabelCodeError";
    		this.transparentLabelCodeError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
    		this.transparentLabelCodeError.Transparent = false;
    		// 
    		// pictureBox2
    		// 
    		resources.ApplyResources(this.pictureBox2, "pictureBox2");
    		this.pictureBox2.Name = "pictureBox2";
    		// 
    		// labelReagentCassetteCode
    		// 
    		resources.ApplyResources(this.labelReagentCassetteCode, "labelReagentCassetteCode");
    		this.labelReagentCassetteCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
    		this.labelReagentCassetteCode.Name = "labelReagentCassetteCode";
    		// 
    		// labelBottle1
    		// 
    		resources.ApplyResources(this.labelBottle1, "labelBottle1");
    		this.labelBottle1.Name = "labelBottle1";
    		this.labelBottle1.Click += new System.EventHandler(this.labelBottle1_Click);
    		// 
    		// labelBottle2
    		// 
    		resources.ApplyResources(this.labelBottle2, "labelBottle2");
    		this.labelBottle2.Name = "labelBottle2";
    		this.labelBottle2.Click += new System.EventHandler(this.labelBottle2_Click);
    		// 
    		// labelBottle3
    		// 
    		resources.ApplyResources(this.labelBottle3, "labelBottle3");
    		this.labelBottle3.Name = "labelBottle3";
    		this.labelBottle3.Click += new System.EventHandler(this.labelBottle3_Click);
    		// 
    		// labelBottle4
    		// 
    		resources.ApplyResources(this.labelBottle4, "labelBottle4");
    		this.labelBottle4.Name = "labelBottle4";
    		this.labelBottle4.Click += new System.EventHandler(this.labelBottle4_Click);
    		// 
    		// labelBottle5
    		// 
    		resources.ApplyResources(this.labelBottle5, "labelBottle5");
    		this.labelBottle5.Name = "labelBottle5";
    		this.labelBottle5.Click += new System.EventHandler(this.labelBottle5_Click);
    		// 
    		// labelBottle6
    		// 
    		resources.ApplyResources(this.labelBottle6, "labelBottle6");
    		this.labelBottle6.Name = "labelBottle6";
    		this.labelBottle6.Click += new System.EventHandler(this.labelBottle6_Click);
    		// 
    		// label1
    		// 
    		resources.ApplyResources(this.label1, "label1");
    		this.label1.Name = "label1";
    		this.label1.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
    		// 
    		// label2
    		// 
    		resources.ApplyResources(this.label2, "label2");
    		this.label2.Name = "label2";
    		this.label2.ParentChanged += new System.EventHandler(this.label2_ParentChanged);
    		// 
    		// labelExpireDate
    		// 
    		resources.ApplyResources(this.labelExpireDate, "labelExpireDate");
    		this.labelExpireDate.Name = "labelExpireDate";
    		this.labelExpireDate.ParentChanged += new System.EventHandler(this.labelExpireDate_ParentChanged);
    		// 
    		// labelRemainingAnalyses
    		// 
    		resources.ApplyResources(this.labelRemainingAnalyses, "labelRemainingAnalyses");
    		this.labelRemainingAnalyses.Name = "labelRemainingAnalyses";
    		this.labelRemainingAnalyses.ParentChanged += new System.EventHandler(this.labelRemainingAnalyses_ParentChanged);
    		// 
    		// transparentPanelStatus
    		// 
    		resources.ApplyResources(this.transparentPanelStatus, "transparentPanelStatus");
    		this.transparentPanelStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.transparentPanelStatus.Controls.Add(this.labelUpdating);
    		this.transparentPanelStatus.Controls.Add(this.labelRemainingAnalyses);
    		this.transparentPanelStatus.Controls.Add(this.labelExpireDate);
    		this.transparentPanelStatus.Controls.Add(this.label1);
    		this.transparentPanelStatus.Controls.Add(this.label2);
    		this.transparentPanelStatus.Controls.Add(this.transparentPanelReagentIndicators);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle8);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle8CalibrationDateTime);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle7);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle7CalibrationDateTime);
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
    		this.transparentPanelStatus.Controls.Add(this.lblReagentBottlesStatus);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle1);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle2);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle3);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle4);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle5);
    		this.transparentPanelStatus.Controls.Add(this.labelBottle6);
    		this.transparentPanelStatus.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.transparentPanelStatus.Framed = true;
    		this.transparentPanelStatus.Name = "transparentPanelStatus";
    		this.transparentPanelStatus.PenColor = System.Drawing.Color.Black;
    		this.transparentPanelStatus.Transparent = false;
    		// 
    		// labelUpdating
    		// 
    		resources.ApplyResources(this.labelUpdating, "labelUpdating");
    		this.labelUpdating.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
    		this.labelUpdating.Name = "labelUpdating";
    		// 
    		// transparentPanelReagentIndicators
    		// 
    		resources.ApplyResources(this.transparentPanelReagentIndicators, "transparentPanelReagentIndicators");
    		this.transparentPanelReagentIndicators.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus8);
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus7);
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus6);
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus5);
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus4);
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus3);
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus2);
    		this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus1);
    		this.transparentPanelReagentIndicators.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.transparentPanelReagentIndicators.Framed = false;
    		this.transparentPanelReagentIndicators.Name = "transparentPanelReagentIndicators";
    		this.transparentPanelReagentIndicators.PenColor = System.Drawing.Color.Black;
    		this.transparentPanelReagentIndicators.Transparent = false;
    		// 
    		// reagentVialStatus8
    		// 
    		resources.ApplyResources(this.reagentVialStatus8, "reagentVialStatus8");
    		this.reagentVialStatus8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus8.Blink = false;
    		this.reagentVialStatus8.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus8.Name = "reagentVialStatus8";
    		this.reagentVialStatus8.Position = 8;
    		this.reagentVialStatus8.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus8.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
    		this.reagentVialStatus8.Silent = true;
    		this.reagentVialStatus8.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus8.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// reagentVialStatus7
    		// 
    		resources.ApplyResources(this.reagentVialStatus7, "reagentVialStatus7");
    		this.reagentVialStatus7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus7.Blink = false;
    		this.reagentVialStatus7.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus7.Name = "reagentVialStatus7";
    		this.reagentVialStatus7.Position = 7;
    		this.reagentVialStatus7.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus7.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
    		this.reagentVialStatus7.Silent = true;
    		this.reagentVialStatus7.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus7.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// reagentVialStatus6
    		// 
    		resources.ApplyResources(this.reagentVialStatus6, "reagentVialStatus6");
    		this.reagentVialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus6.Blink = false;
    		this.reagentVialStatus6.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus6.Name = "reagentVialStatus6";
    		this.reagentVialStatus6.Position = 6;
    		this.reagentVialStatus6.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus6.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
    		this.reagentVialStatus6.Silent = true;
    		this.reagentVialStatus6.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus6.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// reagentVialStatus5
    		// 
    		resources.ApplyResources(this.reagentVialStatus5, "reagentVialStatus5");
    		this.reagentVialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus5.Blink = false;
    		this.reagentVialStatus5.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus5.Name = "reagentVialStatus5";
    		this.reagentVialStatus5.Position = 5;
    		this.reagentVialStatus5.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus5.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
    		this.reagentVialStatus5.Silent = true;
    		this.reagentVialStatus5.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus5.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// reagentVialStatus4
    		// 
    		resources.ApplyResources(this.reagentVialStatus4, "reagentVialStatus4");
    		this.reagentVialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus4.Blink = false;
    		this.reagentVialStatus4.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus4.Name = "reagentVialStatus4";
    		this.reagentVialStatus4.Position = 4;
    		this.reagentVialStatus4.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus4.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
    		this.reagentVialStatus4.Silent = true;
    		this.reagentVialStatus4.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus4.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// reagentVialStatus3
    		// 
    		resources.ApplyResources(this.reagentVialStatus3, "reagentVialStatus3");
    		this.reagentVialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus3.Blink = false;
    		this.reagentVialStatus3.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus3.Name = "reagentVialStatus3";
    		this.reagentVialStatus3.Position = 3;
    		this.reagentVialStatus3.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus3.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
    		this.reagentVialStatus3.Silent = true;
    		this.reagentVialStatus3.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus3.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// reagentVialStatus2
    		// 
    		resources.ApplyResources(this.reagentVialStatus2, "reagentVialStatus2");
    		this.reagentVialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus2.Blink = false;
    		this.reagentVialStatus2.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus2.Name = "reagentVialStatus2";
    		this.reagentVialStatus2.Position = 2;
    		this.reagentVialStatus2.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus2.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
    		this.reagentVialStatus2.Silent = true;
    		this.reagentVialStatus2.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus2.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// reagentVialStatus1
    		// 
    		resources.ApplyResources(this.reagentVialStatus1, "reagentVialStatus1");
    		this.reagentVialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
    		this.reagentVialStatus1.Blink = false;
    		this.reagentVialStatus1.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
    		this.reagentVialStatus1.Name = "reagentVialStatus1";
    		this.reagentVialStatus1.Position = 1;
    		this.reagentVialStatus1.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
    		this.reagentVialStatus1.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
    		this.reagentVialStatus1.Silent = true;
    		this.reagentVialStatus1.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
    		this.reagentVialStatus1.Click += new System.EventHandler(this.reagentIndicator_Click);
    		// 
    		// labelBottle8
    		// 
    		resources.ApplyResources(this.labelBottle8, "labelBottle8");
    		this.labelBottle8.Name = "labelBottle8";
    		this.labelBottle8.Click += new System.EventHandler(this.labelBottle8_Click);
    		// 
    		// labelBottle8CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle8CalibrationDateTime, "labelBottle8CalibrationDateTime");
    		this.labelBottle8CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle8CalibrationDateTime.Name = "labelBottle8CalibrationDateTime";
    		this.labelBottle8CalibrationDateTime.TabStop = false;
    		this.labelBottle8CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
    		// 
    		// labelBottle7
    		// 
    		resources.ApplyResources(this.labelBottle7, "labelBottle7");
    		this.labelBottle7.Name = "labelBottle7";
    		this.labelBottle7.Click += new System.EventHandler(this.labelBottle7_Click);
    		// 
    		// labelBottle7CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle7CalibrationDateTime, "labelBottle7CalibrationDateTime");
    		this.labelBottle7CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle7CalibrationDateTime.Name = "labelBottle7CalibrationDateTime";
    		this.labelBottle7CalibrationDateTime.TabStop = false;
    		this.labelBottle7CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
    		// 
    		// label5
    		// 
    		resources.ApplyResources(this.label5, "label5");
    		this.label5.Name = "label5";
    		// 
    		// labelBottle6CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle6CalibrationDateTime, "labelBottle6CalibrationDateTime");
    		this.labelBottle6CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle6CalibrationDateTime.Name = "labelBottle6CalibrationDateTime";
    		this.labelBottle6CalibrationDateTime.TabStop = false;
    		this.labelBottle6CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
    		// 
    		// labelBottle5CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle5CalibrationDateTime, "labelBottle5CalibrationDateTime");
    		this.labelBottle5CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle5CalibrationDateTime.Name = "labelBottle5CalibrationDateTime";
    		this.labelBottle5CalibrationDateTime.TabStop = false;
    		this.labelBottle5CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
    		// 
    		// labelBottle4CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle4CalibrationDateTime, "labelBottle4CalibrationDateTime");
    		this.labelBottle4CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle4CalibrationDateTime.Name = "labelBottle4CalibrationDateTime";
    		this.labelBottle4CalibrationDateTime.TabStop = false;
    		this.labelBottle4CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
    		// 
    		// labelBottle3CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle3CalibrationDateTime, "labelBottle3CalibrationDateTime");
    		this.labelBottle3CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle3CalibrationDateTime.Name = "labelBottle3CalibrationDateTime";
    		this.labelBottle3CalibrationDateTime.TabStop = false;
    		this.labelBottle3CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
    		// 
    		// labelBottle2CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle2CalibrationDateTime, "labelBottle2CalibrationDateTime");
    		this.labelBottle2CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle2CalibrationDateTime.Name = "labelBottle2CalibrationDateTime";
    		this.labelBottle2CalibrationDateTime.TabStop = false;
    		this.labelBottle2CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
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
    		// labelBottle1CalibrationDateTime
    		// 
    		resources.ApplyResources(this.labelBottle1CalibrationDateTime, "labelBottle1CalibrationDateTime");
    		this.labelBottle1CalibrationDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
    		this.labelBottle1CalibrationDateTime.Name = "labelBottle1CalibrationDateTime";
    		this.labelBottle1CalibrationDateTime.TabStop = false;
    		this.labelBottle1CalibrationDateTime.Click += new System.EventHandler(this.labelBottle1CalibrationDateTime_Click);
    		// 
    		// labelCode
    		// 
    		resources.ApplyResources(this.labelCode, "labelCode");
    		this.labelCode.Name = "labelCode";
    		// 
    		// label4
    		// 
    		resources.ApplyResources(this.label4, "label4");
    		this.label4.Name = "label4";
    		// 
    		// lblReagentBottlesStatus
    		// 
    		resources.ApplyResources(this.lblReagentBottlesStatus, "lblReagentBottlesStatus");
    		this.lblReagentBottlesStatus.Name = "lblReagentBottlesStatus";
    		// 
    		// transparentPanelChange
    		// 
    		resources.ApplyResources(this.transparentPanelChange, "transparentPanelChange");
    		this.transparentPanelChange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
    		this.transparentPanelChange.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.transparentPanelChange.Framed = true;
    		this.transparentPanelChange.Name = "transparentPanelChange";
    		this.transparentPanelChange.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
    		this.transparentPanelChange.Transparent = false;
    		// 
    		// transparentLabel1
    		// 
    		resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
    		this.transparentLabel1.AutoSize = false;
    		this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.transparentLabel1.Blink = 0;
    		this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
    		this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
    		this.transparentLabel1.Framed = false;
    		this.transparentLabel1.Name = "transparentLabel1";
    		this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
    		this.transparentLabel1.Transparent = false;
    		// 
    		// transparentPanelCassetteCode
    		// 
    		resources.ApplyResources(this.transparentPanelCassetteCode, "transparentPanelCassetteCode");
    		this.transparentPanelCassetteCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode3);
    		this.transparentPanelCassetteCode.Controls.Add(this.transparentPanel4);
    		this.transparentPanelCassetteCode.Controls.Add(this.transparentPanel2);
    		this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode2);
    		this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode1);
    		this.transparentPanelCassetteCode.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.transparentPanelCassetteCode.Framed = false;
    		this.transparentPanelCassetteCode.Name = "transparentPanelCassetteCode";
    		this.transparentPanelCassetteCode.PenColor = System.Drawing.Color.Black;
    		this.transparentPanelCassetteCode.Transparent = false;
    		// 
    		// transparentPanel4
    		// 
    		resources.ApplyResources(this.transparentPanel4, "transparentPanel4");
    		this.transparentPanel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
    		this.transparentPanel4.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.transparentPanel4.Framed = false;
    		this.transparentPanel4.Name = "transparentPanel4";
    		this.transparentPanel4.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
    		this.transparentPanel4.Transparent = false;
    		// 
    		// transparentPanel2
    		// 
    		resources.ApplyResources(this.transparentPanel2, "transparentPanel2");
    		this.transparentPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
    		this.transparentPanel2.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.transparentPanel2.Framed = false;
    		this.transparentPanel2.Name = "transparentPanel2";
    		this.transparentPanel2.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
    		this.transparentPanel2.Transparent = false;
    		// 
    		// transparentLabelEjection
    		// 
    		resources.ApplyResources(this.transparentLabelEjection, "transparentLabelEjection");
    		this.transparentLabelEjection.AutoSize = false;
    		this.transparentLabelEjection.BackColor = System.Drawing.Color.White;
    		this.transparentLabelEjection.Blink = 0;
    		this.transparentLabelEjection.FrameColor = System.Drawing.Color.Black;
    		this.transparentLabelEjection.Framed = false;
    		this.transparentLabelEjection.Name = "transparentLabelEjection";
    		this.transparentLabelEjection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
    		this.transparentLabelEjection.Transparent = false;
    		// 
    		// coloredButtonCancel
    		// 
    		resources.ApplyResources(this.coloredButtonCancel, "coloredButtonCancel");
    		this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
    		this.coloredButtonCancel.BackColorControl = null;
    		this.coloredButtonCancel.Blink = 0;
    		this.coloredButtonCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.coloredButtonCancel.LastControl = null;
    		this.coloredButtonCancel.MultipleLines = false;
    		this.coloredButtonCancel.Name = "coloredButtonCancel";
    		this.coloredButtonCancel.NextControl = this.coloredButtonReturn;
    		this.coloredButtonCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.NormalImage")));
    		this.coloredButtonCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.PressedImage")));
    		this.coloredButtonCancel.RepeatKey = false;
    		this.coloredButtonCancel.Transparent = true;
    		this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonCancel_Click);
    		// 
    		// rbCustom
    		// 
    		resources.ApplyResources(this.rbCustom, "rbCustom");
    		this.rbCustom.Name = "rbCustom";
    		this.rbCustom.PenColor = System.Drawing.SystemColors.ControlText;
    		this.rbCustom.Silent = false;
    		this.rbCustom.Click += new System.EventHandler(this.rbCustom_Click);
    		// 
    		// rbUseCode
    		// 
    		resources.ApplyResources(this.rbUseCode, "rbUseCode");
    		this.rbUseCode.Name = "rbUseCode";
    		this.rbUseCode.PenColor = System.Drawing.SystemColors.ControlText;
    		this.rbUseCode.Silent = false;
    		this.rbUseCode.Click += new System.EventHandler(this.rbUseCode_Click);
    		// 
    		// pnlCassetteCode
    		// 
    		resources.ApplyResources(this.pnlCassetteCode, "pnlCassetteCode");
    		this.pnlCassetteCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.pnlCassetteCode.Controls.Add(this.transparentPanelCassetteCode);
    		this.pnlCassetteCode.Controls.Add(this.labelReagentCassetteCode);
    		this.pnlCassetteCode.Controls.Add(this.labelEnterReagentCassetteCode);
    		this.pnlCassetteCode.Name = "pnlCassetteCode";
    		// 
    		// pnlEditPosition
    		// 
    		resources.ApplyResources(this.pnlEditPosition, "pnlEditPosition");
    		this.pnlEditPosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition8);
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition7);
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition6);
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition5);
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition4);
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition3);
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition2);
    		this.pnlEditPosition.Controls.Add(this.lblPositionButtons);
    		this.pnlEditPosition.Controls.Add(this.btnEditPosition1);
    		this.pnlEditPosition.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.pnlEditPosition.Framed = false;
    		this.pnlEditPosition.Name = "pnlEditPosition";
    		this.pnlEditPosition.PenColor = System.Drawing.Color.Black;
    		this.pnlEditPosition.Transparent = false;
    		// 
    		// btnEditPosition8
    		// 
    		resources.ApplyResources(this.btnEditPosition8, "btnEditPosition8");
    		this.btnEditPosition8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition8.BackColorControl = null;
    		this.btnEditPosition8.Blink = 0;
    		this.btnEditPosition8.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition8.LastControl = null;
    		this.btnEditPosition8.MultipleLines = false;
    		this.btnEditPosition8.Name = "btnEditPosition8";
    		this.btnEditPosition8.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition8.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition8.NormalImage")));
    		this.btnEditPosition8.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition8.PressedImage")));
    		this.btnEditPosition8.RepeatKey = false;
    		this.btnEditPosition8.Transparent = true;
    		this.btnEditPosition8.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition8.Click += new System.EventHandler(this.btnEditPosition8_Click);
    		// 
    		// btnEditPosition7
    		// 
    		resources.ApplyResources(this.btnEditPosition7, "btnEditPosition7");
    		this.btnEditPosition7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition7.BackColorControl = null;
    		this.btnEditPosition7.Blink = 0;
    		this.btnEditPosition7.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition7.LastControl = null;
    		this.btnEditPosition7.MultipleLines = false;
    		this.btnEditPosition7.Name = "btnEditPosition7";
    		this.btnEditPosition7.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition7.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition7.NormalImage")));
    		this.btnEditPosition7.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition7.PressedImage")));
    		this.btnEditPosition7.RepeatKey = false;
    		this.btnEditPosition7.Transparent = true;
    		this.btnEditPosition7.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition7.Click += new System.EventHandler(this.btnEditPosition7_Click);
    		// 
    		// btnEditPosition6
    		// 
    		resources.ApplyResources(this.btnEditPosition6, "btnEditPosition6");
    		this.btnEditPosition6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition6.BackColorControl = null;
    		this.btnEditPosition6.Blink = 0;
    		this.btnEditPosition6.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition6.LastControl = null;
    		this.btnEditPosition6.MultipleLines = false;
    		this.btnEditPosition6.Name = "btnEditPosition6";
    		this.btnEditPosition6.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition6.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition6.NormalImage")));
    		this.btnEditPosition6.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition6.PressedImage")));
    		this.btnEditPosition6.RepeatKey = false;
    		this.btnEditPosition6.Transparent = true;
    		this.btnEditPosition6.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition6.Click += new System.EventHandler(this.btnEditPosition6_Click);
    		// 
    		// btnEditPosition5
    		// 
    		resources.ApplyResources(this.btnEditPosition5, "btnEditPosition5");
    		this.btnEditPosition5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition5.BackColorControl = null;
    		this.btnEditPosition5.Blink = 0;
    		this.btnEditPosition5.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition5.LastControl = null;
    		this.btnEditPosition5.MultipleLines = false;
    		this.btnEditPosition5.Name = "btnEditPosition5";
    		this.btnEditPosition5.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition5.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition5.NormalImage")));
    		this.btnEditPosition5.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition5.PressedImage")));
    		this.btnEditPosition5.RepeatKey = false;
    		this.btnEditPosition5.Transparent = true;
    		this.btnEditPosition5.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition5.Click += new System.EventHandler(this.btnEditPosition5_Click);
    		// 
    		// btnEditPosition4
    		// 
    		resources.ApplyResources(this.btnEditPosition4, "btnEditPosition4");
    		this.btnEditPosition4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition4.BackColorControl = null;
    		this.btnEditPosition4.Blink = 0;
    		this.btnEditPosition4.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition4.LastControl = null;
    		this.btnEditPosition4.MultipleLines = false;
    		this.btnEditPosition4.Name = "btnEditPosition4";
    		this.btnEditPosition4.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition4.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition4.NormalImage")));
    		this.btnEditPosition4.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition4.PressedImage")));
    		this.btnEditPosition4.RepeatKey = false;
    		this.btnEditPosition4.Transparent = true;
    		this.btnEditPosition4.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition4.Click += new System.EventHandler(this.btnEditPosition4_Click);
    		// 
    		// btnEditPosition3
    		// 
    		resources.ApplyResources(this.btnEditPosition3, "btnEditPosition3");
    		this.btnEditPosition3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition3.BackColorControl = null;
    		this.btnEditPosition3.Blink = 0;
    		this.btnEditPosition3.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition3.LastControl = null;
    		this.btnEditPosition3.MultipleLines = false;
    		this.btnEditPosition3.Name = "btnEditPosition3";
    		this.btnEditPosition3.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition3.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition3.NormalImage")));
    		this.btnEditPosition3.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition3.PressedImage")));
    		this.btnEditPosition3.RepeatKey = false;
    		this.btnEditPosition3.Transparent = true;
    		this.btnEditPosition3.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition3.Click += new System.EventHandler(this.btnEditPosition3_Click);
    		// 
    		// btnEditPosition2
    		// 
    		resources.ApplyResources(this.btnEditPosition2, "btnEditPosition2");
    		this.btnEditPosition2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition2.BackColorControl = null;
    		this.btnEditPosition2.Blink = 0;
    		this.btnEditPosition2.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition2.LastControl = null;
    		this.btnEditPosition2.MultipleLines = false;
    		this.btnEditPosition2.Name = "btnEditPosition2";
    		this.btnEditPosition2.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition2.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition2.NormalImage")));
    		this.btnEditPosition2.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition2.PressedImage")));
    		this.btnEditPosition2.RepeatKey = false;
    		this.btnEditPosition2.Transparent = true;
    		this.btnEditPosition2.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition2.Click += new System.EventHandler(this.btnEditPosition2_Click);
    		// 
    		// lblPositionButtons
    		// 
    		resources.ApplyResources(this.lblPositionButtons, "lblPositionButtons");
    		this.lblPositionButtons.AutoSize = false;
    		this.lblPositionButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.lblPositionButtons.Blink = 0;
    		this.lblPositionButtons.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
    		this.lblPositionButtons.FrameColor = System.Drawing.Color.Black;
    		this.lblPositionButtons.Framed = false;
    		this.lblPositionButtons.Name = "lblPositionButtons";
    		this.lblPositionButtons.TextAlign = System.Drawing.ContentAlignment.TopCenter;
    		this.lblPositionButtons.Transparent = false;
    		// 
    		// btnEditPosition1
    		// 
    		resources.ApplyResources(this.btnEditPosition1, "btnEditPosition1");
    		this.btnEditPosition1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.btnEditPosition1.BackColorControl = null;
    		this.btnEditPosition1.Blink = 0;
    		this.btnEditPosition1.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
    		this.btnEditPosition1.LastControl = null;
    		this.btnEditPosition1.MultipleLines = false;
    		this.btnEditPosition1.Name = "btnEditPosition1";
    		this.btnEditPosition1.NextControl = this.coloredButtonChangeReagentCassette;
    		this.btnEditPosition1.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition1.NormalImage")));
    		this.btnEditPosition1.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEditPosition1.PressedImage")));
    		this.btnEditPosition1.RepeatKey = false;
    		this.btnEditPosition1.Transparent = true;
    		this.btnEditPosition1.Type = MILEDEX.WinCEControls.KeyType.None;
    		this.btnEditPosition1.Click += new System.EventHandler(this.btnEditPosition1_Click);
    		// 
    		// transparentPanel1
    		// 
    		resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
    		this.transparentPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.transparentPanel1.Controls.Add(this.rbUseCode);
    		this.transparentPanel1.Controls.Add(this.rbCustom);
    		this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
    		this.transparentPanel1.Framed = false;
    		this.transparentPanel1.Name = "transparentPanel1";
    		this.transparentPanel1.PenColor = System.Drawing.Color.Black;
    		this.transparentPanel1.Transparent = false;
    		// 
    		// FormCassetteCode
    		// 
    		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
    		resources.ApplyResources(this, "$this");
    		this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
    		this.ControlBox = false;
    		this.Controls.Add(this.coloredButtonReturn);
    		this.Controls.Add(this.coloredButtonCancel);
    		this.Controls.Add(this.transparentLabelCodeError);
    		this.Controls.Add(this.transparentPanelStatus);
    		this.Controls.Add(this.transparentLabelEjection);
    		this.Controls.Add(this.pnlCassetteCode);
    		this.Controls.Add(this.transparentPanel1);
    		this.Controls.Add(this.coloredButtonNoCode);
    		this.Controls.Add(this.coloredButtonChangeReagentCassette);
    		this.Controls.Add(this.transparentPanelChange);
    		this.Controls.Add(this.pnlEditPosition);
    		this.Controls.Add(this.transparentLabel1);
    		this.Controls.Add(this.pictureBox2);
    		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
    		this.MaximizeBox = false;
    		this.Name = "FormCassetteCode";
    		this.Load += new System.EventHandler(this.FormCassetteCode_Load);
    		this.GotFocus += new System.EventHandler(this.FormCassetteCode_GotFocus);
    		this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormCassetteCode_MouseDown);
    		this.transparentPanelStatus.ResumeLayout(false);
    		this.transparentPanelReagentIndicators.ResumeLayout(false);
    		this.transparentPanelCassetteCode.ResumeLayout(false);
    		this.pnlCassetteCode.ResumeLayout(false);
    		this.pnlEditPosition.ResumeLayout(false);
    		this.transparentPanel1.ResumeLayout(false);
    		this.ResumeLayout(false);
    	}
		#endregion
		#endregion

		
		/// <summary>
		/// True if reagent rack is out, otherwise false.
		/// </summary>
		public bool ReagentRackIsOut
		{
			get
			{
				return _reagentRackIsOut;
			}
			set
			{
				_reagentRackIsOut = value;

				// With onlyViewing false, SetButtons hides every calibration date link and shows
				// the code entry controls only when the rack is out.
				SetButtons(value, false);
				// The code/custom radio buttons are visible only while the rack is out.
				this.rbCustom.Visible = _reagentRackIsOut;
				this.rbUseCode.Visible = _reagentRackIsOut;

				// The position buttons panel is enabled by default and disabled only in the CLIA
				// branch below.
				pnlEditPosition.Enabled = true;
				if(_reagentRackIsOut)
				{
					// XE-50 with Custom Made reagent bottles
					if(formInitial.theIViewController.GetUsageFilter() == UsageFilter.CLIA)
					{
						// Under the CLIA usage filter the panel gets a fixed, unlocalized
						// "Position" caption and is disabled, so bottle contents cannot be edited
						// from these buttons.
						lblPositionButtons.Text = "Position";
                        pnlEditPosition.Enabled = false;
					}
					else
						lblPositionButtons.Text = formInitial.LocRM.GetString("strEditPosition");
					
				}
				else
				{
					// With the rack in, the same buttons go to the rack-in branch of
					// BottlePositionClick, which offers recalibration or an auto-control rerun, so
					// all eight are enabled again.
					lblPositionButtons.Text = formInitial.LocRM.GetString("strRecalibrate");

					btnEditPosition1.Enabled = true;
					btnEditPosition2.Enabled = true;
					btnEditPosition3.Enabled = true;
					btnEditPosition4.Enabled = true;
					btnEditPosition5.Enabled = true;
					btnEditPosition6.Enabled = true;
					btnEditPosition7.Enabled = true;
					btnEditPosition8.Enabled = true;
				}

				if(value)
				{
					// When the rack is out, hide the ejection notice shown by
					// DoChangeReagentCassette and re-enable Return, which that method disabled.
					transparentLabelEjection.Visible = false;
					coloredButtonReturn.Enabled = true;
				}
			}
		}

		/// <summary>
		/// True if reagent rack is not physically present, otherwise false.
		/// </summary>
		public bool NoReagentRack
		{
			get
			{
				return _noReagentRack;
			}
			set
			{
				// Besides storing the flag, the setter always shows the status panel and the
				// status form's indicators and blanks the code, expiry and remaining-analyses
				// labels; the flag then picks the caption, with true giving the bottles caption.
				_noReagentRack = value;

				formInitial.formStatus.ShowReagentIndicators(true);
				transparentPanelStatus.Visible = true;

				labelCode.Text = "";
				labelExpireDate.Text = "";
				labelRemainingAnalyses.Text = "";

				SetReagentBottleStatusLabel(value);
			}
		}

		private void SetReagentBottleStatusLabel(bool isCustomBottles)
		{
			// True selects the strReagentBottlesStatus caption and false strReagentCassetteStatus;
			// callers pass "no cassette code in use" as the argument.
			if (isCustomBottles)
				lblReagentBottlesStatus.Text = formInitial.LocRM.GetString("strReagentBottlesStatus");
			else
				lblReagentBottlesStatus.Text = formInitial.LocRM.GetString("strReagentCassetteStatus");

		}

		private void ShowReagentInfo(bool doShow)
		{
			// On any hardware other than XE50 the captions for positions 7 and 8 are made visible;
			// on XE50 they are left as they are.
			if (formInitial.theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
			{
				labelBottle7.Visible = true;
				labelBottle8.Visible = true;
			}
		}

		private ReagentVialStatus GetReagentVialStatusComponent(int position)
		{
			// Maps positions 1 to 8 to their indicators and returns null for any other value;
			// callers such as GetBottlePositionReagentType and SetReagentsInfo use the result
			// directly, so positions are expected to stay within 1 to 8.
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

		private EnumReagentType GetBottlePositionReagentType(int position)
		{
			// Reads the type currently shown by this form's indicator, not the bottle data stored
			// in the controller.
			return GetReagentVialStatusComponent(position).ReagentType;
		}

		private string GetEnumReagentTypeString(EnumReagentType ert)
		{
			// Localized display name for a content type: Unknown shows as "no bottle", Calibrator
			// uses formInitial.theCalibrator, and types outside this list, such as the production
			// and cleaning types, give an empty string. BottlePositionClick builds its choice list
			// from these names.
			switch (ert)
			{
				case EnumReagentType.Unknown:
					return formInitial.LocRM.GetString("strNoBottle");
				case EnumReagentType.Glucose:
					return formInitial.LocRM.GetString("strGlucose");
				case EnumReagentType.Lactate:
					return formInitial.LocRM.GetString("strLactate");
				case EnumReagentType.Pyruvate:
					return formInitial.LocRM.GetString("strPyruvate");
				case EnumReagentType.Glycerol:
					return formInitial.LocRM.GetString("strGlycerol");
				case EnumReagentType.Glutamate:
					return formInitial.LocRM.GetString("strGlutamate");
				case EnumReagentType.Urea:
					return formInitial.LocRM.GetString("strUrea");
				case EnumReagentType.Calibrator:
					return formInitial.theCalibrator;
				case EnumReagentType.ControlLow:
					return formInitial.LocRM.GetString("strControlLow");
				case EnumReagentType.ControlNormal:
					return formInitial.LocRM.GetString("strControlNormal");
				case EnumReagentType.ControlElevated:
					return formInitial.LocRM.GetString("strControlHigh");
				default:
					return "";
			}
		}

		private string GetAnalyteFromEnumReagentType(EnumReagentType ert)
		{
			// Only the six reagent types have an analyte name; controls, calibrator and every
			// other type give an empty string, which SetLinearityInterval treats as "change
			// nothing".
			switch(ert)
			{
				case EnumReagentType.Glucose:
					return "Glucose";
				case EnumReagentType.Lactate:
					return "Lactate";
				case EnumReagentType.Pyruvate:
					return "Pyruvate";
				case EnumReagentType.Glycerol:
					return "Glycerol";
				case EnumReagentType.Glutamate:
					return "Glutamate";
				case EnumReagentType.Urea:
					return "Urea";
				default:
					return "";
			}
		}

		/// <summary>
		/// This method is part of the mechanism for setting the interval of the bottles in the reagent vial status widgets.
		/// </summary>
		/// <param name="position">The bottle position.</param>
		/// <param name="analyte">The analyte. An empty string leaves the indicators unchanged.</param>
		/// <param name="linearityInterval">The linearity interval</param>
		public void SetLinearityIntervalForIndicators(int position, string analyte, string linearityInterval)
		{
			if(analyte != "")
			{
				LinearityIntervalEnum lie;
				
				// "PreClinical" maps to the Low interval; "Normal" and any other string fall back
				// to Normal. Example: "PreClinical" gives LinearityIntervalEnum.Low, "Unknown"
				// gives Normal.
				switch(linearityInterval)
				{
					case "Normal":
						lie = LinearityIntervalEnum.Normal;
						break;
					case "PreClinical":
						lie = LinearityIntervalEnum.Low;
						break;         
					default:
						lie = LinearityIntervalEnum.Normal;
						break;
				}

				// The status form's indicator for the position is updated first, then this form's
				// own indicator with the same Position.
				formInitial.formStatus.SetLinearityInterval(formInitial.formStatus.GetReagentVial(position), lie);

				// Scans the indicators from position 1 upward and stops at the first whose
				// Position matches; the upper bound comes from FormInitial.NR_OF_REAGENT_VIALS.
				for(int i = 1; i < FormInitial.NR_OF_REAGENT_VIALS; i++)
				{
					ReagentVialStatus rvs = GetReagentIndicator(i);
					if(rvs.Position == position) 
					{
						rvs.LinearityInterval = lie;
						break;
					}
				}
			}
			else
				return;
		}

		/// <summary>
		/// Returns the reagent indicator for the given position.
		/// </summary>
		/// <param name="position">The bottle position.</param>
		public ReagentVialStatus GetReagentIndicator(int position)
		{
			// Same mapping as GetReagentVialStatusComponent, exposed to other forms; positions
			// outside 1 to 8 return null.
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

		public ReagentVialStatus GetReagentIndicator(EnumReagentType ert)
		{
			ReagentVialStatus ret = null;

			// Returns the lowest-numbered position currently showing the type, or null when none
			// does; with two positions of the same type, the higher one is never returned.
			for(int i = 1; i <= 8; i++)
		    {
				ret = GetReagentIndicator(i);

				if(ret.ReagentType == ert)
					return ret;
			}

			return null;
		}

		public void SetLinearityInterval(EnumReagentType ert, string linearityInterval)
		{
			// Acts only for reagent types; for controls, calibrator or Unknown the analyte is
			// empty and nothing changes.
			string strAnalyte = GetAnalyteFromEnumReagentType(ert);
			if(!strAnalyte.Equals(""))
			{
				// The interval string is stored in the view controller first, then mirrored on the
				// status form's indicator and on this form's indicator; each mirror is skipped
				// when no indicator shows that type.
				formInitial.theIViewController.SetLinearityInterval(strAnalyte, linearityInterval);

				LinearityIntervalEnum lie;

				// Same string-to-enum mapping as in SetLinearityIntervalForIndicators:
				// "PreClinical" is Low, everything else Normal.
				switch(linearityInterval)
				{
					case "Normal":
						lie = LinearityIntervalEnum.Normal;
						break;
					case "PreClinical":
						lie = LinearityIntervalEnum.Low;
						break;         
					default:
						lie = LinearityIntervalEnum.Normal;
						break;
				}

				ReagentVialStatus rvs;
				rvs = formInitial.formStatus.FindReagentIndicator(ert);
				
				if(rvs != null)
					formInitial.formStatus.SetLinearityInterval(rvs, lie);

				// This form's indicator is looked up by analyte name through FindReagentIndicator,
				// which matches on ReagentType rather than on AnalyteCode.
				rvs = FindReagentIndicator(strAnalyte);
				if(rvs != null)
					rvs.LinearityInterval = lie;
			}
			else
				return;
		}

		private void SetReagentVialStatus(ReagentVialStatus rvs, EnumReagentType ert)
		{
			// A null indicator, as returned for a position outside 1 to 8, is ignored.
			if(rvs != null)
			{
				rvs.ReagentType = ert;
	
				// Walks the low six bits of FormInitial.ReagentsInserted.Inserted, one per
				// auto-control slot i, with flag taking 1, 2, 4, 8, 16, 32. A slot whose bit is
				// set becomes Unknown unless the position is empty; unset bits and empty positions
				// become NotUsed. Example: Inserted = 5 (binary 101) with a Glucose bottle gives
				// slots 0 and 2 Unknown and slots 1, 3, 4 and 5 NotUsed.
				int flag = 0x01;
				for (int i = 0; i < 6; i++)
				{
					if ((FormInitial.ReagentsInserted.Inserted & flag) == flag)
					{
						if (ert == EnumReagentType.Unknown)
							rvs.ACStatus[i] = AutoControlStatusEnum.NotUsed;
						else
							rvs.ACStatus[i] = AutoControlStatusEnum.Unknown;
					}
					else
						rvs.ACStatus[i] = AutoControlStatusEnum.NotUsed;
					flag *= 2;
				}
			}
		}

		public void SetReagentVialStatus(int pos, EnumReagentType ert)
		{
			// Applies the same type and auto-control slots to this form's indicator and to the one
			// on the status form, keeping both displays in step.
			ReagentVialStatus rvs = GetReagentVialStatusComponent(pos);
			SetReagentVialStatus(rvs, ert);
			
			rvs = formInitial.formStatus.GetReagentVial(pos);
			SetReagentVialStatus(rvs, ert);
		}

		public void SetBottlePositionContent(int pos, EnumReagentType ert, bool newBottle)
		{
			// Defaults updateBottleInfo to true, so the controller's stored bottle data is updated
			// as well.
			SetBottlePositionContent(pos, ert, newBottle, true);
		}

		/// <summary>
		/// This method is used to update the list of "contents" of the bottle positions. It both updates the underlying
		/// data structure (theIViewController.UpdateBottlePosition) and, for a new bottle, the small widgets (reagentVialStatus1 etc)
		/// and the "large" analysis widget.
		/// </summary>
		/// <param name="pos">Bottle position to set data for</param>
		/// <param name="ert">The enumeration type</param>
		public void SetBottlePositionContent(int pos, EnumReagentType ert, bool newBottle, bool updateBottleInfo)
		{
			// The indicators are touched only for a new bottle; otherwise only the stored bottle
			// info changes.
			if(newBottle)
			{
				SetReagentVialStatus(pos, ert);
			}

			AbstractBottleInfo bottleInfo;

			// Builds the bottle info object the controller stores: controls and calibrator get
			// fixed SolutionIDCodes, reagents a composite carrying both SolutionIDCode and
			// analyteCode. SetReagentsInfo and GetDefaultCodeForPosition decode the same strings,
			// so the three lists must stay in step. Example: Urea becomes a
			// BottleInfo_ReagentComposite with "UreaReagentComposite" and analyte "Urea".
			if(ert == EnumReagentType.Unknown)
			{
				bottleInfo = new BottleInfo_No_Bottle(); 
			}
			else
			{
				switch(ert)
				{
					case EnumReagentType.Calibrator:
						bottleInfo = new BottleInfo_Calibrator();
						bottleInfo.SolutionIDCode = "Calibrator1";
						break;
					case EnumReagentType.ControlLow:
						bottleInfo = new BottleInfo_AutoControl();
						bottleInfo.SolutionIDCode = "AutoControlLow";
						break;
					case EnumReagentType.ControlNormal:
						bottleInfo = new BottleInfo_AutoControl();
						bottleInfo.SolutionIDCode = "AutoControlMedium";
						break;
					case EnumReagentType.ControlElevated:
						bottleInfo = new BottleInfo_AutoControl();
						bottleInfo.SolutionIDCode = "AutoControlHigh";
						break;

					case EnumReagentType.Glucose:
						bottleInfo = new BottleInfo_ReagentComposite();
						bottleInfo.SolutionIDCode = "GlucoseReagentComposite";
						((BottleInfo_ReagentComposite)bottleInfo).analyteCode = "Glucose";
						break;
					case EnumReagentType.Lactate:
						bottleInfo = new BottleInfo_ReagentComposite();
						bottleInfo.SolutionIDCode = "LactateReagentComposite";
						((BottleInfo_ReagentComposite)bottleInfo).analyteCode = "Lactate";
						break;
					case EnumReagentType.Pyruvate:
						bottleInfo = new BottleInfo_ReagentComposite();
						bottleInfo.SolutionIDCode = "PyruvateReagentComposite";
						((BottleInfo_ReagentComposite)bottleInfo).analyteCode = "Pyruvate";
						break;
					case EnumReagentType.Glycerol:
						bottleInfo = new BottleInfo_ReagentComposite();
						bottleInfo.SolutionIDCode = "GlycerolReagentComposite";
						((BottleInfo_ReagentComposite)bottleInfo).analyteCode = "Glycerol";
						break;
					case EnumReagentType.Glutamate:
						bottleInfo = new BottleInfo_ReagentComposite();
						bottleInfo.SolutionIDCode = "GlutamateReagentComposite";
						((BottleInfo_ReagentComposite)bottleInfo).analyteCode = "Glutamate";
						break;
					case EnumReagentType.Urea:
						bottleInfo = new BottleInfo_ReagentComposite();
						bottleInfo.SolutionIDCode = "UreaReagentComposite";
						((BottleInfo_ReagentComposite)bottleInfo).analyteCode = "Urea";
						break;

					default:
						bottleInfo = new BottleInfo_No_Bottle();
						bottleInfo.SolutionIDCode = "";
						break;
				}
			}
			// Positions beyond the hardware's NoOfBottlePositions are not sent to the controller,
			// and with updateBottleInfo false nothing is stored. Example: position 8 on hardware
			// with 6 positions updates only the indicators.
			if(updateBottleInfo && formInitial.theIViewController.GetHardware().NoOfBottlePositions >= pos)
				formInitial.theIViewController.UpdateBottlePosition(pos, bottleInfo);
		}

		private Label GetReagentLabel(int position)
		{
			// Caption label for positions 1 to 8; any other value gives null, which the private
			// SetReagentsInfo checks for.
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

		private Label GetReagentDateTimeLabel(int position)
		{
			// Calibration date link for positions 1 to 8, or null otherwise; the links share one
			// click handler.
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

		public void SetReagentsInfo(int position, AbstractBottleInfo abi, bool isEmpty, bool openBottleDialog)
		{
			// Derives the display type from the bottle info, first by its class and then by its
			// SolutionIDCode; an unmatched code leaves Unknown and an empty reagent code.
			EnumReagentType ert = EnumReagentType.Unknown;
			string reagentCode = "";
			ReagentVialStatus rvs = GetReagentVialStatusComponent(position);

			if(abi is BottleInfo_AutoControl)
			{
				// Control codes map Low, Medium and High to ControlLow, ControlNormal and
				// ControlElevated.
				switch(abi.SolutionIDCode)
				{
					case "AutoControlHigh":
						ert = EnumReagentType.ControlElevated;
						break;
					case "AutoControlMedium":
						ert = EnumReagentType.ControlNormal;
						break;
					case "AutoControlLow":
						ert = EnumReagentType.ControlLow;
						break;
				}
			}
			else if(abi is BottleInfo_Calibrator)
			{
				ert = EnumReagentType.Calibrator;
			}
			else if(abi is BottleInfo_No_Bottle)
			{
					ert = EnumReagentType.Unknown;
			}		
			else if(abi is BottleInfo_ReagentComposite)
			{
				// Each reagent composite code gives both the enum type and the reagent code that
				// the private SetReagentsInfo writes into the indicator.
				switch(abi.SolutionIDCode)
				{
					case "GlucoseReagentComposite":
						ert = EnumReagentType.Glucose;
						reagentCode = "GlucoseReagent";
						break;
					case "LactateReagentComposite":
						ert = EnumReagentType.Lactate;
						reagentCode = "LactateReagent";
						break;
					case "PyruvateReagentComposite":
						ert = EnumReagentType.Pyruvate;
						reagentCode = "PyruvateReagent";
						break;
					case "GlycerolReagentComposite":
						ert = EnumReagentType.Glycerol;
						reagentCode = "GlycerolReagent";
						break;
					case "GlutamateReagentComposite":
						ert = EnumReagentType.Glutamate;
						reagentCode = "GlutamateReagent";
						break;
					case "UreaReagentComposite":
						ert = EnumReagentType.Urea;
						reagentCode = "UreaReagent";
						break;
				}
				// Must always set the type
				if(rvs != null)
				{
					// Only this branch writes the type and analyte code straight into the
					// indicator and the status form; the other branches rely on the private
					// SetReagentsInfo called below.
					rvs.ReagentType = ert;

					((ReagentVialStatus)rvs).AnalyteCode = ((BottleInfo_ReagentComposite)abi).analyteCode;
					formInitial.formStatus.SetReagentVialType(position, ert);
	
				}
			}
			else if(abi is BottleInfo_ProductionTestComposite)
			{
				// Production and cleaning types have no localized name in
				// GetEnumReagentTypeString, so their captions end up empty.
				switch(abi.SolutionIDCode)
				{
					case "Amidoblack":
						ert = EnumReagentType.Production_Amidoblack;
						break;
					case "NO2":
						ert = EnumReagentType.Production_NO2;
						break;
					case "H2O":
						ert = EnumReagentType.Production_H20;
						break;
					case "GlucoseReag":
						ert = EnumReagentType.Production_Glucose;
						break;
					case "H2O_limited":
						ert = EnumReagentType.Production_H2OLimitedVolume;
						break;
					case "Calibrator":
						ert = EnumReagentType.Production_Calib;
						break;
					case "Hypoclorite":
						ert = EnumReagentType.CleaningFluid_Hypoclorite;
						break;
					case "NitricAcid":
						ert = EnumReagentType.CleaningFluid_NitricAcid;
						break;
				}
			}

			if(isEmpty)
			{
				// An empty bottle is shown as "no bottle" whatever its info said.
				ert = EnumReagentType.Unknown;
			}
			
			// For Unknown both displays lose their codes; rvs is dereferenced here, so the
			// position has to be within 1 to 8.
			if(ert == EnumReagentType.Unknown)
			{
				rvs.AnalyteCode = "";
				rvs.ReagentCode = "";
				formInitial.formStatus.SetReagentVialType(position, ert);
			}

			// Updates the caption, its colour and the date link for the position.
			SetReagentsInfo(position, ert, reagentCode);
			
			if(openBottleDialog)
			{
				// When asked, runs the same path as a user click with isRunInfoInitiated true;
				// with the rack out, the selection form can then apply the choice without being
				// shown.
				BottlePositionClick(rvs, true, isEmpty);
			}
		}

		private void SetReagentsInfo(int position, EnumReagentType ert, string reagentCode)
		{
			Label label = GetReagentLabel(position);
			Label calibDateLabel = GetReagentDateTimeLabel(position);
			ReagentVialStatus rvs = GetReagentVialStatusComponent(position);
			// Unknown clears the indicator and, except on XE50, shows the position's default
			// content in light gray as a placeholder; any other type shows its localized name in
			// the normal text colour. Both paths blank the date link, which DisplayStatus fills
			// later. Example: an empty position 2 on non-XE50 hardware shows the lactate name
			// greyed.
			switch(ert)
			{
				case EnumReagentType.Unknown:
					rvs.ReagentType = EnumReagentType.Unknown;
					rvs.ReagentCode = "";
					rvs.AnalyteCode = "";

					if(label != null && formInitial.theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
					{
						label.ForeColor = Color.LightGray;
						label.Text = GetDefaultCodeForPosition(position);
					}
					if(calibDateLabel != null)
						calibDateLabel.Text = "";
					break;
				default:
					rvs.ReagentType = ert;
					rvs.ReagentCode = reagentCode;
					
					if(label != null)
					{
						label.Text = GetEnumReagentTypeString(ert);
						label.ForeColor = SystemColors.ControlText;
					}
					if(calibDateLabel != null)
						calibDateLabel.Text = "";
					break;
			}
		}

		/// <summary>
		/// Clears the reagent info of all positions that are not blocked or not inserted.
		/// Positions that are not inserted are marked as empty.
		/// </summary>
		private void ClearAllReagentsInfo()
		{
			for(int i = 0; i < 8; i++)
			{
				// Make sure that we set to NoBottleType or otherwise news messages will be generated.
				ReagentVialStatus rvs = GetReagentVialStatusComponent(i+1);
				// Positions in use and not blocked are reset to Unknown; blocked positions keep
				// their state, and NotUsed positions are only shown as empty.
				if(rvs.Status != ReagentStatus.NotUsed && rvs.Status != ReagentStatus.CalibrationFailedThusBlocked)
				{
					SetReagentsInfo(i+1, EnumReagentType.Unknown, "");
				}
				else
				{
					if (rvs.Status == ReagentStatus.NotUsed)
						rvs.Remaining = RemainingReagentEnum.Empty; 
				}
			}	
		}

		#region Event handler methods

		/// <summary>
		/// Remembers the original text of the code error label.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormCassetteCode_Load(object sender, System.EventArgs e)
		{
			// Has to run before CheckReagentCassetteCode restores the label text, otherwise the
			// restore would write an empty string.
			this.originalCodeIsNotCorrect = this.transparentLabelCodeError.Text;
		}

		#endregion

		public void SetupHardware(MachineHardwareEnum mhe)
		{
			// NOVA_PLUS shows indicators 7 and 8; XE50 and NotSet hide them and switch code entry
			// on; any other hardware changes nothing.
			switch(mhe)
			{
				case MachineHardwareEnum.NOVA_PLUS:
				{
					reagentVialStatus7.Visible = true;
					reagentVialStatus8.Visible = true;
				
				}
				break;
				
				case MachineHardwareEnum.XE50:
				case MachineHardwareEnum.NotSet:
				{
					// Setting UseCassetteCode checks rbUseCode, which also enables the
					// cleaning-cassette check in CheckReagentCassetteCode.
					UseCassetteCode = true;
					reagentVialStatus7.Visible = false;
					reagentVialStatus8.Visible = false;

				}
				break;
				
				default:
				{
					
				}
				break;
			}

		}

		/// <summary>
		/// Returns true only for a 9-character code that decodes without an exception while
		/// rbUseCode is checked; along the way it updates the error label and whether Return is
		/// visible.
		/// </summary>
		private bool CheckReagentCassetteCode(bool doSetLabels, string cassetteCode)
		{
			uint theRackType = 0;
			uint theUniqueNo = 0;
			System.DateTime theExpireDate;

			try
			{
				// Only a complete code is decoded; any other length takes the else branch, which
				// blanks the code and expiry labels.
				if (cassetteCode.Length == 9)
				{
					MILEDEX.Common.RackCodeConverter.Decode(cassetteCode, out theRackType, out theUniqueNo, out theExpireDate);

					if (doSetLabels)
					{
						// With doSetLabels the decoded expiry date and the code in 3-3-3 form are
						// shown. Example: "ABC123XYZ" is displayed as "ABC-123-XYZ".
						this.labelExpireDate.Text = theExpireDate.ToShortDateString();
						this.labelCode.Text = cassetteCode.Substring(0, 3) + "-" +
							cassetteCode.Substring(3, 3) + "-" +
							cassetteCode.Substring(6, 3);
					}

					// Check for a cleaning cassette
					if (this.rbUseCode.Checked)
					{
						// A decoded rack type of RACK_CODE_CLEANING puts the fixed text "Cleaning
						// cassette" in the error label, and the method still returns true.
						if (theRackType == RACK_CODE_CLEANING)
						{
							this.transparentLabelCodeError.Visible = true;
							this.transparentLabelCodeError.Text = "Cleaning cassette";
						}
						else
						{
							this.transparentLabelCodeError.Visible = false;
							this.transparentLabelCodeError.Text = originalCodeIsNotCorrect;
						}
						// Return stays available after a successful decode.
						this.coloredButtonReturn.Visible = true;
					}
					else
					{
						// With the custom option the code is decoded only for the labels and never
						// counts as valid.
						this.transparentLabelCodeError.Visible = false;
						this.transparentLabelCodeError.Text = originalCodeIsNotCorrect;
						this.coloredButtonReturn.Visible = true;
						return false;
					}
				}
				else
				{
					this.labelCode.Text = "";
					this.labelExpireDate.Text = "";
					transparentLabelCodeError.Visible = false;
					this.transparentLabelCodeError.Text = originalCodeIsNotCorrect;
					// Return is shown for an empty code, so the user can leave with no code, and
					// hidden for a partially typed one.
					coloredButtonReturn.Visible = cassetteCode.Length == 0;
					return false;
				}
			}
			catch
			{
				// A decode exception shows the error only while code entry is selected, and Return
				// is hidden whenever the error is shown, so a code that fails to decode cannot be
				// confirmed.
				this.transparentLabelCodeError.Visible = this.rbUseCode.Checked;
				this.coloredButtonReturn.Visible = !this.transparentLabelCodeError.Visible;
				this.transparentLabelCodeError.Text = originalCodeIsNotCorrect;
				return false;
			}


			return true;
		}

		private bool IsAReagentPosition(ReagentVialStatus rvs)
		{
			// True for the six reagent types; controls, calibrator and Unknown are excluded, so
			// FindReagentLabel and FindLabel never match those positions.
			if (rvs.ReagentType == EnumReagentType.Glucose || 
				rvs.ReagentType == EnumReagentType.Lactate || rvs.ReagentType == EnumReagentType.Pyruvate ||
				rvs.ReagentType == EnumReagentType.Glycerol || rvs.ReagentType == EnumReagentType.Glutamate ||
				rvs.ReagentType == EnumReagentType.Urea)
				return true;
			return false;
		}

		private Label FindReagentLabel(string analyteCode)
		{
			// Returns the caption of the first position, from 1 to 8, whose AnalyteCode equals the
			// argument and which holds a reagent, or null. Example: "Urea" at position 6 returns
			// labelBottle6.
			if(analyteCode.Equals(reagentVialStatus1.AnalyteCode) && IsAReagentPosition(reagentVialStatus1))
				return labelBottle1;
			if(analyteCode.Equals(reagentVialStatus2.AnalyteCode) && IsAReagentPosition(reagentVialStatus2))
				return labelBottle2;
			if(analyteCode.Equals(reagentVialStatus3.AnalyteCode) && IsAReagentPosition(reagentVialStatus3))
				return labelBottle3;
			if(analyteCode.Equals(reagentVialStatus4.AnalyteCode) && IsAReagentPosition(reagentVialStatus4))
				return labelBottle4;
			if(analyteCode.Equals(reagentVialStatus5.AnalyteCode) && IsAReagentPosition(reagentVialStatus5))
				return labelBottle5;
			if(analyteCode.Equals(reagentVialStatus6.AnalyteCode) && IsAReagentPosition(reagentVialStatus6))
				return labelBottle6;
			if(analyteCode.Equals(reagentVialStatus7.AnalyteCode) && IsAReagentPosition(reagentVialStatus7))
				return labelBottle7;
			if(analyteCode.Equals(reagentVialStatus8.AnalyteCode) && IsAReagentPosition(reagentVialStatus8))
				return labelBottle8;

			return null;
		}

		private void SetCheckboxCalibState(string analyteCode, CalibrationStatus.CalibrationState calibState)
		{
			// Uses Part_1_2 as the remaining part when none is given.
			SetCheckboxCalibState(analyteCode, calibState, CalibrationStatus.RemainingPartEnum.Part_1_2);
		}

		private void SetCheckboxCalibState(string analyteCode, CalibrationStatus.CalibrationState calibState, CalibrationStatus.RemainingPartEnum rp)
		{
			// Both the caption and the indicator must be found; if either is missing the call ends
			// silently.
			Label label = FindReagentLabel(analyteCode);

			if(label == null)
				return;

			ReagentVialStatus ri = FindReagentIndicator(analyteCode);

			if(ri == null)
				return;

			// Every listed state makes the caption and the indicator visible; the states differ
			// only in what SetReagentIndicator sets.
			switch(calibState)
			{
				case CalibrationStatus.CalibrationState.Calibrated:
					label.Visible = true;
					ri.Visible = true;
					break;
				case CalibrationStatus.CalibrationState.FirstTime:
					label.Visible = true; 
					ri.Visible = true; 
					break;
				case CalibrationStatus.CalibrationState.Failed:
				case CalibrationStatus.CalibrationState.Expired:
					label.Visible = true; //not calibrated
					ri.Visible = true;//not calibrated
					break;
			}
			// Forces the caption to repaint with its new state.
			label.Invalidate();
			SetReagentIndicator(ri, calibState, rp);
		}

		private Label FindLabel(string analyteCode)
		{
			// Same search as FindReagentLabel, but it returns the calibration date link of the
			// matching position.
			if(analyteCode.Equals(reagentVialStatus1.AnalyteCode) && IsAReagentPosition(reagentVialStatus1))
				return labelBottle1CalibrationDateTime;
			if(analyteCode.Equals(reagentVialStatus2.AnalyteCode) && IsAReagentPosition(reagentVialStatus2))
				return labelBottle2CalibrationDateTime;
			if(analyteCode.Equals(reagentVialStatus3.AnalyteCode) && IsAReagentPosition(reagentVialStatus3))
				return labelBottle3CalibrationDateTime;
			if(analyteCode.Equals(reagentVialStatus4.AnalyteCode) && IsAReagentPosition(reagentVialStatus4))
				return labelBottle4CalibrationDateTime;
			if(analyteCode.Equals(reagentVialStatus5.AnalyteCode) && IsAReagentPosition(reagentVialStatus5))
				return labelBottle5CalibrationDateTime;
			if(analyteCode.Equals(reagentVialStatus6.AnalyteCode) && IsAReagentPosition(reagentVialStatus6))
				return labelBottle6CalibrationDateTime;
			if(analyteCode.Equals(reagentVialStatus7.AnalyteCode) && IsAReagentPosition(reagentVialStatus7))
				return labelBottle7CalibrationDateTime;
			if(analyteCode.Equals(reagentVialStatus8.AnalyteCode) && IsAReagentPosition(reagentVialStatus8))
				return labelBottle8CalibrationDateTime;

			return null;
		}

		/// <summary>
		/// Set the little date-time under the reagent image.
		/// </summary>
		/// <param name="label"></param>
		/// <param name="showLabel"></param>
		/// <param name="calibDateTime"></param>
		/// <param name="calibState"></param>
		private void SetCalibDateLabel(Label label, bool showLabel, System.DateTime calibDateTime, CalibrationStatus.CalibrationState calibState)
		{
			if(label == null)
				return;

			// Visibility follows showLabel; the text changes only when the label is shown, so a
			// hidden label keeps its old text.
			label.Visible = showLabel;
			if(showLabel)
			{
				// Calibrated shows the local short date plus the time in
				// MyCultureInfo.ShortTimeFormat, Expired shows the blocked text, FirstTime blanks
				// the text and Failed shows the failed text.
				switch(calibState)
				{
					case CalibrationStatus.CalibrationState.Calibrated:
						// Show date-time
						label.Text = calibDateTime.ToShortDateString() + " " + calibDateTime.ToString(MyCultureInfo.ShortTimeFormat);
						break;
					case CalibrationStatus.CalibrationState.Expired:
						label.Text = formInitial.LocRM.GetString("strCalibrationFailedThusBlocked");
						break;
					case CalibrationStatus.CalibrationState.FirstTime:
						// Do not show date-time
						label.Text = "";
						break;
					case CalibrationStatus.CalibrationState.Failed:
						// Show failed
						label.Text = formInitial.LocRM.GetString("strCalibrationFailed");
						break;
				}
			}
		}

		/// <summary>
		/// Check so that the cassette is not expired. If it is expired, remainingInjections is set to zero
		/// and the change button starts blinking.
		/// </summary>
		/// <param name="remainingInjections"></param>
		private void CheckExpireDate(ref int remainingInjections)
		{
			// Compares with the current clock, so an expireDate of MaxValue is never expired.
			if(expireDate > System.DateTime.Now)
			{
				// The colour and blink change only on a state transition, which is detected from
				// the button's Blink value: 0 while valid, 1000 once expired.
				if(this.coloredButtonChangeReagentCassette.Blink != 0)
				{
					this.labelExpireDate.ForeColor = System.Drawing.Color.Black;
                    this.coloredButtonChangeReagentCassette.Blink = 0;
				}
			}
			else // Expired
			{
				if(this.coloredButtonChangeReagentCassette.Blink != 1000)
				{
					this.labelExpireDate.ForeColor = System.Drawing.Color.Red;
					// Entering the expired state sets the caller's remaining count to zero, turns
					// the expiry label red and starts the change button blinking.
					remainingInjections = 0;
					this.coloredButtonChangeReagentCassette.Blink = 1000;
				}
			}
		}

		public void CheckExpireDate()
		{
			// The adjusted count is thrown away; callers only want the colour and blink update.
			int tmp = 0;
			CheckExpireDate(ref tmp);
		}

		internal void DisplayStatus(CalibrationStatus stat)
		{
			// Each calibration state updates this form's position (found by analyte), its date
			// link, and the status form's indicator (found by reagent code) with the mapped
			// status: Expired becomes CalibrationFailedThusBlocked, Failed CalibrationFailed,
			// FirstTime NotCalibrated and Calibrated Calibrated.
			switch (stat.Status)
			{
				case CalibrationStatus.CalibrationState.Expired:
					SetCheckboxCalibState(stat.AnalyteCode, CalibrationStatus.CalibrationState.Expired, stat.RemainingPart);
					SetCalibDateLabel(FindLabel(stat.AnalyteCode), true, stat.CalibrationTime, stat.Status);

					formInitial.formStatus.SetReagentIndicator((ReagentVialStatus)formInitial.formStatus.FindReagentIndicator(stat.ReagentCode), ReagentStatus.CalibrationFailedThusBlocked, stat.RemainingPart);
					break;
				case CalibrationStatus.CalibrationState.Failed:
					SetCheckboxCalibState(stat.AnalyteCode, CalibrationStatus.CalibrationState.Failed, stat.RemainingPart);
					SetCalibDateLabel(FindLabel(stat.AnalyteCode), true, stat.CalibrationTime, stat.Status);
					
					formInitial.formStatus.SetReagentIndicator((ReagentVialStatus)formInitial.formStatus.FindReagentIndicator(stat.ReagentCode), ReagentStatus.CalibrationFailed, stat.RemainingPart);
					break;
				case CalibrationStatus.CalibrationState.FirstTime:
					SetCheckboxCalibState(stat.AnalyteCode, CalibrationStatus.CalibrationState.FirstTime, stat.RemainingPart);
					// FirstTime hides the date link, since there is no calibration time to show
					// yet.
					SetCalibDateLabel(FindLabel(stat.AnalyteCode), false, stat.CalibrationTime, stat.Status);
					
					formInitial.formStatus.SetReagentIndicator((ReagentVialStatus)formInitial.formStatus.FindReagentIndicator(stat.ReagentCode), ReagentStatus.NotCalibrated, stat.RemainingPart);
					break;
				case CalibrationStatus.CalibrationState.Calibrated:
					SetCheckboxCalibState(stat.AnalyteCode, CalibrationStatus.CalibrationState.Calibrated, stat.RemainingPart);
					SetCalibDateLabel(FindLabel(stat.AnalyteCode), true, stat.CalibrationTime, stat.Status);

					formInitial.formStatus.SetReagentIndicator((ReagentVialStatus)formInitial.formStatus.FindReagentIndicator(stat.ReagentCode), ReagentStatus.Calibrated, stat.RemainingPart);
					break;

			}
		}

		public void UpdateCassetteInformation()
		{
			if(isOccupied)
				return;

			bool isStillUpdating;
			// The controller reports whether its calibration data is still being refreshed; if so,
			// only the "updating" label is shown and nothing else changes.
			ArrayList aList = formInitial.theIViewController.GetCalibrationStatus(out isStillUpdating); 

			transparentPanelStatus.Visible = true;

			enableLabels(isStillUpdating);
			if(isStillUpdating)
				return;
	
			int minimumRemainingInjections = int.MaxValue;
			if(aList.Count > 0)
			{
				// Keeps the TextChanged handlers from rebuilding and re-checking the code while
				// the boxes are filled from the controller's rack code.
				NoTextBoxCheck = true;
				CassetteCode = formInitial.theIViewController.GetRackCode();
				// Only a 9-character rack code is split into the three boxes; any other length
				// blanks the code label and leaves the boxes as they were.
				if (CassetteCode.Length == 9)
				{
					this.textBoxReagentCassetteCode1.Text = CassetteCode.Substring(0, 3);
					this.textBoxReagentCassetteCode2.Text = CassetteCode.Substring(3, 3);
					this.textBoxReagentCassetteCode3.Text = CassetteCode.Substring(6, 3);
					this.labelCode.Text = CassetteCode.Substring(0, 3) + "-" +
						CassetteCode.Substring(3, 3) + "-" +
						CassetteCode.Substring(6, 3);
					// CassetteCode is rebuilt from the boxes and checked without touching the
					// labels, so the error label and Return reflect the stored code.
					CassetteCode = this.textBoxReagentCassetteCode1.Text + this.textBoxReagentCassetteCode2.Text + this.textBoxReagentCassetteCode3.Text;
					CheckReagentCassetteCode(false, CassetteCode);
				}
				else
				{
					this.labelCode.Text = "";
				}

				NoTextBoxCheck = false;

				// Reset before the scan so the earliest expiry across all analytes wins; remaining
				// injections likewise take the minimum. Example: statuses with 120 and 85
				// injections left show 85.
				expireDate = System.DateTime.MaxValue;
				foreach(CalibrationStatus currStatus in aList)
				{
					if(currStatus.RemainingInjections < minimumRemainingInjections)
						minimumRemainingInjections = currStatus.RemainingInjections;
					if(currStatus.ObtainedExpireDate < expireDate)
						expireDate = currStatus.ObtainedExpireDate;
				}
				
				labelExpireDate.Text = expireDate.ToString();
				// An expired cassette can set the shown count to zero.
				CheckExpireDate(ref minimumRemainingInjections);
				labelRemainingAnalyses.Text = minimumRemainingInjections.ToString();
			}

			// The summary above is refreshed only for a non-empty list; each status entry then
			// updates its own position.
			foreach(CalibrationStatus currStatus in aList)
			{
				DisplayStatus(currStatus);
			}
			NoTextBoxCheck = false;

		}

		public void enableLabels(bool isStillUpdating)
		{
			// While updating, the summary labels and Return are hidden and the "updating" label is
			// shown; once done, the reverse.
			label1.Visible = !isStillUpdating;
			label2.Visible = !isStillUpdating;
			label4.Visible = !isStillUpdating;
			
			labelCode.Visible = !isStillUpdating;
			labelExpireDate.Visible = !isStillUpdating;
			labelRemainingAnalyses.Visible = !isStillUpdating;
			labelUpdating.Visible = isStillUpdating;

			coloredButtonReturn.Visible = !isStillUpdating;
		}

		/// <summary>
		/// This method controls what is displayed on the FormCassetteCode. If cassetteIsOut,
		/// the code entry things are shown. onlyViewing controls the visibility of the linkLabels
		/// and the return button.
		/// </summary>
		/// <param name="cassetteIsOut"></param>
		/// <param name="onlyViewing"></param>
		private void SetButtons(bool cassetteIsOut, bool onlyViewing)
		{
			// The calibration date links are visible only in view mode.
			labelBottle1CalibrationDateTime.Visible = onlyViewing;
			labelBottle2CalibrationDateTime.Visible = onlyViewing;
			labelBottle3CalibrationDateTime.Visible = onlyViewing;
			labelBottle4CalibrationDateTime.Visible = onlyViewing;
			labelBottle5CalibrationDateTime.Visible = onlyViewing;
			labelBottle6CalibrationDateTime.Visible = onlyViewing;
			labelBottle7CalibrationDateTime.Visible = onlyViewing;
			labelBottle8CalibrationDateTime.Visible = onlyViewing;

			if(cassetteIsOut)
			{
				// Rack out: code entry is enabled, and the No code button and change panel follow
				// UseCassetteCode.
				coloredButtonNoCode.Visible = UseCassetteCode;
				transparentPanelChange.Visible = UseCassetteCode;
				coloredButtonReturn.Visible = true;

				transparentPanelCassetteCode.Enabled = true;
				// Focus moves only while the form is visible; giving focus to the first code box
				// fires its GotFocus handler, which may open the SIP form.
				if(Visible)
				{
					if(this.rbUseCode.Checked)
						textBoxReagentCassetteCode1.Focus();
					else
						coloredButtonCancel.Focus();
				}
				labelEnterReagentCassetteCode.Visible = true;
				labelReagentCassetteCode.Visible = false;
			}
			else
			{
				// Rack in: code entry is locked, and Return is shown only in view mode.
				coloredButtonNoCode.Visible = false;
				transparentPanelChange.Visible = false;
				coloredButtonReturn.Visible = onlyViewing;

				transparentPanelCassetteCode.Enabled = false;
				labelEnterReagentCassetteCode.Visible = false;
				labelReagentCassetteCode.Visible = true;
			}
		}


		/// <summary>
		/// True if cassette codes are used and the last saved cassette code is complete.
		/// </summary>
		/// <returns>true if a cassette code is in use</returns>
		private bool UsingCassette()
		{
			// Needs both the saved parameter and a complete 9-character saved code; a saved flag
			// with an empty or partial code counts as custom bottles.
			return IscusParameters.UseCassetteCode &&
				LastSettings.ReagentCassetteCode.Length == 9; 
		}

		/// <summary>
		/// This method shows the dialog.
		/// </summary>
		/// <param name="onlyViewing">Only show for viewing reasons, i.e. do not have the possibilities to "Add" or "Change" a reagent rack.</param>
		private void DoActivate(bool onlyViewing)
		{
			// The code mode is set first, so SetButtons and UpdateCassetteInformation see the
			// right radio state; the status indicators stay disabled while this form is up until
			// Finish enables them again, and Show comes last, after the content is filled.
			SetUseCassetteCode(UsingCassette());
			
			formInitial.formStatus.EnableReagentAndVialIndicators(false);

			coloredButtonChangeReagentCassette.Visible = true;
			transparentPanelChange.Visible = true;

			SetButtons(false, onlyViewing);

			UpdateCassetteInformation();
			Show();
		}

		public void Setup(bool UseCassetteCodes)
		{
			// Sets the mode and then checks the matching radio button, which SetUseCassetteCode
			// has already checked as well.
			if (UseCassetteCodes)
			{
				SetUseCassetteCode(true);
				this.rbUseCode.Checked = true;
			}
			else
			{
				SetUseCassetteCode(false);
				this.rbCustom.Checked = true;
			}
		}

		public bool UseCassetteCode
		{
			get
			{
				// Backed by the rbUseCode radio button rather than a field, so reading it reports
				// the user's current choice.
				return this.rbUseCode.Checked;
			}
			set
			{
				this.rbUseCode.Checked = value;
			}
		}

		public void Activate()
		{
			// View-only activation from the main flow: clears fromForm and opens without exchange
			// controls.
			fromForm = null;
			DoActivate(true);
		}

		public void Activate(bool changeCassette)
		{
			// true opens in edit mode and then starts the exchange as if the change button were
			// clicked, including the CLIA authorization path.
			DoActivate(!changeCassette);

			if (changeCassette)
				this.coloredButtonChangeReagentCassette_Click(this, new System.EventArgs());
		}

		public void Activate(Form f)
		{
			fromForm = f;
			DoActivate(true);
		}

		public void OnShowForm()
		{
			// Registers this form as the last dialog, turns status messages on and disables the
			// status form while this one is shown.
			coloredButtonReturn.Focus();
			formInitial.SetLastDialog(DialogForm.DialogFormCassetteCode);
			formInitial.ActivateStatusMessages();
			formInitial.FormStatusEnable(false);

			// With custom bottles, or with no code at all, the code error is hidden on arrival.
			if (!UseCassetteCode)
			{
				this.transparentLabelCodeError.Visible = false;
				return;
			}

			if (this.CassetteCode == "")
			{
				this.transparentLabelCodeError.Visible = false;
			}
		}

		private void FormCassetteCode_GotFocus(object sender, System.EventArgs e)
		{
		}

		private void Finish()
		{
			// Hides this form and returns to the dialog recorded when a reagent indicator was
			// clicked: patient or graphs, and actions in every other case.
			Hide();

			switch(formInitial.formStatus.LastDialogWhenReagentClick)
			{
				case DialogForm.DialogFormPatient:
					formInitial.DoShow(DialogForm.DialogFormPatient);
					break;
				case DialogForm.DialogFormGraphs:
					formInitial.DoShow(DialogForm.DialogFormGraphs);
					break;
				case DialogForm.DialogFormActions:
				default:
					formInitial.DoShow(DialogForm.DialogFormActions);
					break;
			}
			// Resets the recorded dialog to this one and re-enables the status indicators that
			// DoActivate disabled.
			formInitial.formStatus.LastDialogWhenReagentClick = DialogForm.DialogFormCassetteCode;
			formInitial.formStatus.EnableReagentAndVialIndicators(true);
		}

		public void RestoreDialog()
		{
			// Shows the form again; if the change button is hidden, as DoChangeReagentCassette
			// leaves it, the exchange is started again, which reopens the rack. DoNotFinish is
			// then armed for its next reader.
			Show();
            if(!this.coloredButtonChangeReagentCassette.Visible)
				DoChangeReagentCassette();
			formInitial.ActivateStatusMessages(false);
			DoNotFinish = true;
		}
		
		/// <summary>
		/// Starts the reagent cassette exchange: opens the reagent rack and shows the
		/// last used cassette code.
		/// </summary>
		public void DoChangeReagentCassette()
		{ 
			DoChangeReagentCassette(false);
		}
		public void DoChangeReagentCassette(bool saveServiceLog)
		{ 
			// Blocks UpdateCassetteInformation until coloredButtonReturn_Click clears the flag.
			isOccupied = true;

			transparentLabelEjection.Visible = true;
            // The hidden change button is also the marker that RestoreDialog checks.
            coloredButtonChangeReagentCassette.Visible = false;

			// Disable this button once it has been pushed.
			coloredButtonReturn.Enabled = false;

			// Return is hidden and stays so until the rack is reported out, when the
			// ReagentRackIsOut setter shows and enables it again.
			SetButtons(false, false);

			// A service log snapshot is taken only when the caller asks for one and the parameters
			// enable it, before the rack is opened.
			if(saveServiceLog && IscusParameters.AutosaveServiceLogAtReagentSwitch)
			{
				formInitial.formActions.PopulateServiceLogStrings(true, true, true, false); // Precalibration
			}

			formInitial.theIViewController.OpenReagentRack();
			// The last saved code is loaded into the boxes, each assignment firing its TextChanged
			// handler; a saved code of any other length than 9 leaves the boxes unchanged.
			CassetteCode = LastSettings.ReagentCassetteCode;
			if (LastSettings.ReagentCassetteCode.Length == 9)
			{
				this.textBoxReagentCassetteCode1.Text = LastSettings.ReagentCassetteCode.Substring(0, 3);
				this.textBoxReagentCassetteCode2.Text = LastSettings.ReagentCassetteCode.Substring(3, 3);
				this.textBoxReagentCassetteCode3.Text = LastSettings.ReagentCassetteCode.Substring(6, 3);
			}

			// Final check refreshes the error label and Return for the loaded code.
			CheckReagentCassetteCode(false, CassetteCode);
		}

		private void coloredButtonChangeReagentCassette_Click(object sender, System.EventArgs e)
		{
			// A usage filter whose numeric value equals int.MinValue + 1 starts the exchange
			// directly, with a service log, without the CLIA check.
			if((int)formInitial.theIViewController.GetUsageFilter() == int.MinValue + 1)
			{
				DoChangeReagentCassette(true);
				return;
			}

			// With CLIA active, an authorization request is sent and this form, the actions form
			// and the status form are hidden; the exchange is not started here. Without CLIA it
			// starts at once, and any other state shows a message unless IsCLIAActive reports
			// true.
			switch (formInitial.CLIAIsActive)
			{
				case CLIAIsActive.Yes:
					CLIA.SendAuthorizationRequest(AuthorizeCathegory.CarriageActionReagentCalibrators, 0);
					formInitial.formActions.Hide();
					formInitial.formStatus.Hide();
					Hide();
					break;
				case CLIAIsActive.No:
					DoChangeReagentCassette(true);
					break;
				default:
					if (!formInitial.IsCLIAActive())
						MessageBox.Show("CLIA not found 2");
					break;
			}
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

		//-----------------------------------------------------------------------------
		// Attempt to finish a cassette code entry
		//-----------------------------------------------------------------------------
		public void coloredButtonReturn_Click(object sender, System.EventArgs e)
		{
			// Disabled while processing so repeated taps are ignored; the outer finally re-enables
			// it on every path, including the early returns.
			coloredButtonReturn.Enabled = false;

			try
			{
				// The rack-out branch commits the exchange; the rack-in branch cancels an
				// open-rack request.
				if (ReagentRackIsOut) // if the reagent rack is out it is inserted.
				{    
					// In code mode the code and the physical rack must agree: a present rack
					// without a code, or a code without a present rack, is refused with a message
					// and the form stays open.
					if (IscusParameters.UseCassetteCode && 
						CassetteCode == "" && 
						formInitial.theIViewController.ReagentRackIsPhysicallyPresent())
					{
						FormYesNo.ShowDialog(formInitial.LocRM.GetString("strRackInsertEmptyCodeError"));
						return;
					}

					if (IscusParameters.UseCassetteCode && 
						CassetteCode != "" && 
						!formInitial.theIViewController.ReagentRackIsPhysicallyPresent())
					{
						FormYesNo.ShowDialog(formInitial.LocRM.GetString("strRackInsertCodeButNoRackError"));
						return;
					}

					// Defaults for the decoded fields; they are used only when a code is present.
					uint theRackType = 0;
					uint theUniqueNo = 0;
					System.DateTime theExpireDate = System.DateTime.MinValue;

					// Cleared so that only a RestoreDialog call during the steps below could keep
					// the form open.
					DoNotFinish = false;

					try
					{
						if(IscusParameters.UseCassetteCode)
						{
							SetReagentBottleStatusLabel(false);

							if (CassetteCode != "")
							{

								// The decoded values go to formInitial as a ReagentRack. An
								// exception here skips the rest of the try, is shown in a dialog,
								// and the finally block still runs.
								MILEDEX.Common.RackCodeConverter.Decode(CassetteCode, out theRackType, out theUniqueNo, out theExpireDate);

								FormInitial.ReagentRack rack = new FormInitial.ReagentRack();
								rack.expireDate = theExpireDate;
								rack.rackType = theRackType;
								rack.uniqueNo = theUniqueNo;

								formInitial.SetReagentRack(rack); 

								this.labelExpireDate.Text = theExpireDate.ToShortDateString();
								this.labelCode.Text = CassetteCode.Substring(0, 3) + "-" +
									CassetteCode.Substring(3, 3) + "-" +
									CassetteCode.Substring(6, 3);
							}
							else
							{
								this.labelCode.Text = "";
								this.labelRemainingAnalyses.Text = "";
							}
							// The rack is closed with the code, which may be empty; the code is
							// kept as the last code only when it is non-empty and code entry is
							// selected, otherwise code mode is switched off.
							formInitial.theIViewController.CloseReagentRack(CassetteCode);
							if(CassetteCode.Length > 0 && rbUseCode.Checked)
							{
								LastSettings.ReagentCassetteCode = CassetteCode;
								IscusParameters.UseCassetteCode = true;
							}
							else
								IscusParameters.UseCassetteCode = false;

							// Settings are written in both modes, so the mode and last code
							// survive a restart of the dialog.
							formInitial.formPatient.WriteSettings(false);
						}
						else
						{
							// Custom bottles close the rack with an empty code.
							SetReagentBottleStatusLabel(true);
							this.labelCode.Text = "";
							formInitial.theIViewController.CloseReagentRack("");
							formInitial.formPatient.WriteSettings(false);
						}
					}
					catch(System.Exception exc)
					{
						FormYesNo.ShowDialog(string.Format("Error: {0}", exc.ToString()), "Cassette Code Error");
					}
					finally
					{
						// Runs whatever happened above: locks code entry, clears the reagent
						// warning, saves the parameters XML and, unless DoNotFinish reports true,
						// leaves through Finish.
						this.transparentPanelCassetteCode.Enabled = false;
						this.labelEnterReagentCassetteCode.Visible = false;
						this.labelReagentCassetteCode.Visible = !this.labelEnterReagentCassetteCode.Visible;
						
						formInitial.SetReagentWarning(false);
						formInitial.formIscusParameters.SaveXML(false);

						if(!DoNotFinish)
							Finish();
					}

					// Under CLIA with CLIA active, an event is sent and the reagent lots are set
					// after the rack has been closed.
					if(formInitial.theIViewController.GetUsageFilter() == UsageFilter.CLIA &&
						formInitial.CLIAIsActive == CLIAIsActive.Yes)
					{
						CLIA.SendISCUSflexEvent(4);
						formInitial.SetReagentLots();
					}
				}
				else
				{
					// Not out, it has to be out (i.e. we need to cancel the open reagent rack)
					formInitial.theIViewController.CancelOpenReagentRack();
					// Cancelling the open request sends the rack-holder dialog back to actions
					// before leaving.
					formInitial.formStatus.LastRackHolderOutDialog = DialogForm.DialogFormActions;
					Finish();
				}
				// The early returns above skip this, so after a refused Return the exchange state
				// stays in place while the form remains open.
				isOccupied = false;
			}
			finally
			{
				// For safety.
				coloredButtonReturn.Enabled = true;
			}
		}

		private void SetSIP()
		{
		}

		private void SIPFocusProcessing(object sender)
		{
			// Does nothing unless the SIP is enabled in the parameters.
			if (!IscusParameters.UseSIP)
				return;

			// leavingSIP is a one-shot flag: focus returning from the SIP form clears it without
			// opening the SIP again, which stops the form from reopening each time focus comes
			// back.
			if (formInitial.formSIP.leavingSIP)
			{
				formInitial.formSIP.leavingSIP = false;
			}
			else
			{
				// Copies this form's code, captions, error state and enabled state to the SIP form
				// so that it shows the same entry, brings its code panel and buttons to the front
				// and shows it.
				formInitial.SIPfor = SIPforEnum.ReagCassCode;

				formInitial.formSIP.labelEnterReagentCassetteCode.Text = this.labelEnterReagentCassetteCode.Text;
				formInitial.formSIP.textBoxReagentCassetteCode1.Text = this.textBoxReagentCassetteCode1.Text;
				formInitial.formSIP.textBoxReagentCassetteCode2.Text = this.textBoxReagentCassetteCode2.Text;
				formInitial.formSIP.textBoxReagentCassetteCode3.Text = this.textBoxReagentCassetteCode3.Text;
				formInitial.formSIP.originalCodeIsNotCorrect = this.originalCodeIsNotCorrect;
				formInitial.formSIP.coloredButtonNoCode.Text = coloredButtonNoCode.Text;
				formInitial.formSIP.coloredButtonNoCode.Font = coloredButtonNoCode.Font;
				formInitial.formSIP.transparentLabelCodeError.Visible = this.transparentLabelCodeError.Visible;
				formInitial.formSIP.transparentLabelCodeError.Text = this.transparentLabelCodeError.Text;
				formInitial.formSIP.transparentPanelCassetteCode.Enabled = this.transparentPanelCassetteCode.Enabled;
				formInitial.formSIP.lbFunc.Text = this.transparentLabel1.Text;
				formInitial.formSIP.lbFunc.Visible = true;
					
				formInitial.formSIP.pnReagCassCode.BringToFront();
				formInitial.formSIP.lbFunc.BringToFront();
				formInitial.formSIP.btOK.BringToFront();
				formInitial.formSIP.btCancel.BringToFront();
				formInitial.formSIP.Show();

				// Focus and selection go to the SIP box that matches the box that got focus here.
				if (sender == textBoxReagentCassetteCode1)
				{
					formInitial.formSIP.textBoxReagentCassetteCode1.Focus();
					formInitial.formSIP.textBoxReagentCassetteCode1.SelectAll();
				}
				else if (sender == textBoxReagentCassetteCode2)
				{
					formInitial.formSIP.textBoxReagentCassetteCode2.Focus();
					formInitial.formSIP.textBoxReagentCassetteCode2.SelectAll();
				}
				else if (sender == textBoxReagentCassetteCode3)
				{
					formInitial.formSIP.textBoxReagentCassetteCode3.Focus();
					formInitial.formSIP.textBoxReagentCassetteCode3.SelectAll();
				}
				// Both forms re-check the current code with labels, so their displays agree.
				CheckReagentCassetteCode(true, CassetteCode);
				formInitial.formSIP.CheckReagentCassetteCode(true, CassetteCode);
			}
		}

		private void textBoxReagentCassetteCode1_GotFocus(object sender, System.EventArgs e)
		{
			SIPFocusProcessing(sender);
		}

		private void textBoxReagentCassetteCode2_GotFocus(object sender, System.EventArgs e)
		{
			SIPFocusProcessing(sender);
		}

		private void textBoxReagentCassetteCode3_GotFocus(object sender, System.EventArgs e)
		{
			SIPFocusProcessing(sender);
		}
		
		/// <summary>
		/// Common things for the text boxes.
		/// </summary>
		/// <returns></returns>
		private bool textBoxCommonThings()
		{
			// Returns true so that the caller skips its own handling while the boxes are filled
			// programmatically.
			if (NoTextBoxCheck)
				return true;

			// Rebuilds CassetteCode from the three boxes. Typing CLEAN or STERILIZE across them,
			// for example "CLE" then "AN", replaces the text with a generated non-production code.
			CassetteCode = this.textBoxReagentCassetteCode1.Text + this.textBoxReagentCassetteCode2.Text + this.textBoxReagentCassetteCode3.Text;
			if (CassetteCode.Equals("CLEAN") || CassetteCode.Equals("STERILIZE"))
			{
				// CreateCode writes the boxes, which re-enters these handlers with the generated
				// code.
				CreateCode(false);
			}
			// Checks without labels; only the error label and Return visibility change.
			CheckReagentCassetteCode(false, CassetteCode);

			return false;
		}

		private void textBoxReagentCassetteCode1_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxCommonThings())
				return;

			// Auto-advance: once the caret reaches position 3, that is three characters typed, the
			// focus moves to the next box.
			if (this.textBoxReagentCassetteCode1.SelectionStart == 3)
			{
				this.textBoxReagentCassetteCode2.Focus();
			}
		}

		private void textBoxReagentCassetteCode2_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxCommonThings())
				return;

			// Same auto-advance from the middle box to the last one.
			if (this.textBoxReagentCassetteCode2.SelectionStart == 3)
			{
				this.textBoxReagentCassetteCode3.Focus();
			}
		}

		private void textBoxReagentCassetteCode3_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxCommonThings())
				return;

			if (this.textBoxReagentCassetteCode3.SelectionStart == 3)
			{
				// The last box uppercases itself once full; setting Text moves the caret, so it is
				// put back at 3.
				this.textBoxReagentCassetteCode3.Text = this.textBoxReagentCassetteCode3.Text.ToUpper();
				this.textBoxReagentCassetteCode3.SelectionStart = 3;
			}
		}

		private void textBoxReagentCassetteCode1_LostFocus(object sender, System.EventArgs e)
		{
			// Boxes 1 and 2 are uppercased only when they lose focus; box 3 also when it fills.
			this.textBoxReagentCassetteCode1.Text = this.textBoxReagentCassetteCode1.Text.ToUpper();
		}

		private void textBoxReagentCassetteCode2_LostFocus(object sender, System.EventArgs e)
		{
			this.textBoxReagentCassetteCode2.Text = this.textBoxReagentCassetteCode2.Text.ToUpper();

		}

		private void textBoxReagentCassetteCode3_LostFocus(object sender, System.EventArgs e)
		{
			this.textBoxReagentCassetteCode3.Text = this.textBoxReagentCassetteCode3.Text.ToUpper();

		}
		
		/// <summary>
		/// Set the cassette code to empty.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void coloredButtonNoCode_Click(object sender, System.EventArgs e)
		{
			// Clearing each box runs its TextChanged handler, so CassetteCode ends empty and the
			// check hides the error and shows Return for the empty code.
			this.textBoxReagentCassetteCode1.Text = "";
			this.textBoxReagentCassetteCode2.Text = "";
			this.textBoxReagentCassetteCode3.Text = "";

			this.textBoxReagentCassetteCode1.Focus();
		}

		private void FormCassetteCode_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A tap on the form background moves the focus to Return, which fires LostFocus on a
			// focused code box and uppercases it.
			this.coloredButtonReturn.Focus();
		}

		private void pictureBox1_ParentChanged(object sender, System.EventArgs e)
		{
		
		}


		/// <summary>
		/// Cancel the reagent rack back close
		/// </summary>
		public void DoCancel()
		{
			// If the controller cannot cancel the open request, the rack is closed with the
			// current code instead; the form leaves through Finish either way.
			if (formInitial.theIViewController.CancelOpenReagentRack())
			{
				Finish();
			}
			else
			{
				formInitial.theIViewController.CloseReagentRack(CassetteCode);
				Finish();
			}
		}

		/// <summary>
		/// Cancels the cassette code entry.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void coloredButtonCancel_Click(object sender, System.EventArgs e)
		{
			DoCancel();
		}

		private void FixTextBox(SIPTextBox ABox)
		{
			// Removes the last character of the given box and focuses it, so a backspace in an
			// empty box keeps deleting in the box before it.
			if (ABox.Text.Length > 0)
				ABox.Text = ABox.Text.Substring(0, ABox.Text.Length - 1);
			ABox.Focus();
			ABox.SelectionStart = 4;
		}

		private void textBoxReagentCassetteCode2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// KeyChar 8 is backspace; only in an already empty box does it reach into the previous
			// box. Example: with box 2 empty, backspace turns box 1 "AB7" into "AB" and focuses
			// it.
			if (e.KeyChar == 8 && textBoxReagentCassetteCode2.Text == "")
			{
				FixTextBox(textBoxReagentCassetteCode1);
			}
		}

		/// <summary>
		/// Same backspace rule from the last box into the middle one.
		/// </summary>
		private void textBoxReagentCassetteCode3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == 8 && textBoxReagentCassetteCode3.Text == "")
			{
				FixTextBox(textBoxReagentCassetteCode2);
			}
		}



		public void SetReagentIndicator(ReagentVialStatus ri, CalibrationStatus.CalibrationState calibStat)
		{
			// Uses Part_1_2 as the remaining part when none is given.
			SetReagentIndicator(ri, calibStat, CalibrationStatus.RemainingPartEnum.Part_1_2);
		}

		public void SetReagentIndicator(ReagentVialStatus ri, CalibrationStatus.CalibrationState calibStat, CalibrationStatus.RemainingPartEnum rp)
		{
			if (ri == null)
				return;
			// Maps the calibration state to the indicator status: Expired becomes blocked,
			// FirstTime not calibrated; other states leave the status unchanged.
			switch(calibStat)
			{
				case CalibrationStatus.CalibrationState.Calibrated:
					ri.Status = ReagentStatus.Calibrated;
					break;
				case CalibrationStatus.CalibrationState.Expired:
					ri.Status = ReagentStatus.CalibrationFailedThusBlocked;
					break;
				case CalibrationStatus.CalibrationState.FirstTime:
					ri.Status = ReagentStatus.NotCalibrated;
					break;
				case CalibrationStatus.CalibrationState.Failed:
					ri.Status = ReagentStatus.CalibrationFailed;
					break;
			}
			// The fill level comes from the status form's conversion of the remaining part.
			ri.Remaining = formInitial.formStatus.RemainingReagentFromRemainingPartEnum(rp);
		}

		public void SetReagentIndicator(ReagentVialStatus ri, ReagentStatus status)
		{
			SetReagentIndicator(ri, status, CalibrationStatus.RemainingPartEnum.Part_1_2);
		}

		public void SetReagentIndicator(ReagentVialStatus ri, ReagentStatus status, CalibrationStatus.RemainingPartEnum rp)
		{
			// A null indicator, such as an unmatched lookup, is ignored.
			if (ri == null)
				return;
			ri.Status = status;
			ri.Remaining = formInitial.formStatus.RemainingReagentFromRemainingPartEnum(rp);
		}





		public void ClearAllReagentIndicators()
		{
			// Blinking indicators keep their status; every other one becomes NotUsed.
			if(!reagentVialStatus1.Blink)
				reagentVialStatus1.Status = ReagentStatus.NotUsed;
			if(!reagentVialStatus2.Blink)
				reagentVialStatus2.Status = ReagentStatus.NotUsed;
			if(!reagentVialStatus3.Blink)
				reagentVialStatus3.Status = ReagentStatus.NotUsed;
			if(!reagentVialStatus4.Blink)
				reagentVialStatus4.Status = ReagentStatus.NotUsed;
			if(!reagentVialStatus5.Blink)
				reagentVialStatus5.Status = ReagentStatus.NotUsed;
			if(!reagentVialStatus6.Blink)
				reagentVialStatus6.Status = ReagentStatus.NotUsed;
			if(!reagentVialStatus7.Blink)
				reagentVialStatus7.Status = ReagentStatus.NotUsed;
			if(!reagentVialStatus8.Blink)
				reagentVialStatus8.Status = ReagentStatus.NotUsed;
		}

		/// <summary>
		/// This method is used to show or hide the reagent indicators of positions 1 to 6.
		/// Positions 7 and 8 are always shown on hardware other than the plain XE-50.
		/// </summary>
		/// <param name="visible"></param>
		private void ShowReagentIndicators(bool visible)
		{
			reagentVialStatus1.Visible = visible;
			reagentVialStatus2.Visible = visible;
			reagentVialStatus3.Visible = visible;
			reagentVialStatus4.Visible = visible;
			reagentVialStatus5.Visible = visible;
			reagentVialStatus6.Visible = visible;
			
			// On XE50, positions 7 and 8 are left as SetupHardware set them.
			if (formInitial.theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
			{
				reagentVialStatus7.Visible = true;
				reagentVialStatus8.Visible = true;
			}
		}

		/// <summary>
		/// Remove the "blocked" state. This happens when you have removed the reagent rack.
		/// </summary>
		/// <param name="rvs"></param>
		private void UnblockReagentIndicator(ReagentVialStatus rvs)
		{
			// Positions that are in use and not blocked are set to CalibrationFailed; NotUsed and
			// blocked positions keep their status.
			if(rvs.Status != ReagentStatus.NotUsed && rvs.Status != ReagentStatus.CalibrationFailedThusBlocked && rvs.Status != ReagentStatus.NotUsed)
			{
				rvs.Status = ReagentStatus.CalibrationFailed;
			}

		}

		/// <summary>
		/// Applied to all eight positions after a recalibration request.
		/// </summary>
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
			// Searches the panel in control order, matching on ReagentType rather than
			// AnalyteCode, and treats every child as a ReagentVialStatus. The indicators were
			// added from 8 down to 1, so with a duplicated type the higher position is found, the
			// opposite of GetReagentIndicator(EnumReagentType). Names other than the six analytes,
			// the three AutoControl codes and "Calibrator1" return null.
			foreach(Control c in transparentPanelReagentIndicators.Controls)
			{
				switch(analyte)
				{
					case "Glucose":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.Glucose)
							return (ReagentVialStatus)c;
						break;
					case "Lactate":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.Lactate)
							return (ReagentVialStatus)c;
						break;
					case "Pyruvate":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.Pyruvate)
							return (ReagentVialStatus)c;
						break;
					case "Glycerol":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.Glycerol)
							return (ReagentVialStatus)c;
						break;
					case "Glutamate":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.Glutamate)
							return (ReagentVialStatus)c;
						break;
					case "Urea":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.Urea)
							return (ReagentVialStatus)c;
						break;
					case "AutoControlLow":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.ControlLow)
							return (ReagentVialStatus)c;
						break;
					case "AutoControlMedium":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.ControlNormal)
							return (ReagentVialStatus)c;
						break;
					case "AutoControlHigh":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.ControlElevated)
							return (ReagentVialStatus)c;
						break;
					case "Calibrator1":	
						if(((ReagentVialStatus)c).ReagentType == EnumReagentType.Calibrator)
							return (ReagentVialStatus)c;
						break;
				}
			}
			return null;
		}

		/// <summary>
		/// Note that this method is NOT the same as "CheckReagentCassetteCode(true, CassetteCode)" which checks if the code is correct.
		/// </summary>
		/// <returns>True if the cassette code is empty</returns>
		private bool NoCassetteCode()
		{
			// True only when all three boxes are empty; a partially typed code counts as a code.
			if (this.textBoxReagentCassetteCode1.Text != "")
			{
				return false;
			}
			if (this.textBoxReagentCassetteCode2.Text != "")
			{
				return false;
			}
			if (this.textBoxReagentCassetteCode3.Text != "")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Handles a click on a bottle position.
		/// </summary>
		/// <param name="ri">The reagent indicator of the position.</param>
		private void BottlePositionClick(ReagentVialStatus ri)
		{
			// A user click: not run-info initiated and not marked empty.
			BottlePositionClick(ri, false, false);
		}

		/// <summary>
		/// With the rack out, lets the user select the content of the bottle position. With the rack in,
		/// offers recalibration of a reagent or a rerun of the auto controls.
		/// </summary>
		/// <param name="ri">The reagent indicator of the position.</param>
		/// <param name="isRunInfoInitiated">True if called while the bottle info is being set up, not by the user.</param>
		/// <param name="isEmpty">True if the bottle at the position is empty.</param>
		private void BottlePositionClick(ReagentVialStatus ri, bool isRunInfoInitiated, bool isEmpty)
		{
			if (ReagentRackIsOut)
			{
				EnumReagentType rt = EnumReagentType.Unknown;
				int bottlePos = 0;
				bool isBottleContentCalibrator = false;

				int typeChange = 0;
				// Choice list for the selection form, in the order of the types listed here from
				// Unknown to ControlElevated.
				string[] reagentTypes = {GetEnumReagentTypeString(EnumReagentType.Unknown), 
											GetEnumReagentTypeString(EnumReagentType.Glucose),
											GetEnumReagentTypeString(EnumReagentType.Lactate),
											GetEnumReagentTypeString(EnumReagentType.Pyruvate),
											GetEnumReagentTypeString(EnumReagentType.Glycerol),
											GetEnumReagentTypeString(EnumReagentType.Glutamate),
											GetEnumReagentTypeString(EnumReagentType.Urea),
											GetEnumReagentTypeString(EnumReagentType.Calibrator),
											GetEnumReagentTypeString(EnumReagentType.ControlLow),
											GetEnumReagentTypeString(EnumReagentType.ControlNormal),
											GetEnumReagentTypeString(EnumReagentType.ControlElevated)};

				// The check also refreshes the error label; custom bottles force the result to
				// false.
				bool useCassetteCode = CheckReagentCassetteCode(false, CassetteCode);
				
				if (rbCustom.Checked)
					useCassetteCode = false;

				if (formInitial.theIViewController.GetHardware().MachineVersion != MachineHardwareEnum.XE50)
				{
					UsageFilter u = formInitial.theIViewController.GetUsageFilter();
					// Under CLIA each position has fixed content and bottlePos comes from this
					// table rather than from the type: position 6 holds the calibrator with
					// bottlePos 7, position 7 the low control with 8, and position 8 the elevated
					// control with 10. isBottleContentCalibrator is set for every CLIA position.
					if (u == UsageFilter.CLIA)
					{
						switch (ri.Position)
						{
							case 1:
								rt = EnumReagentType.Glucose;
								bottlePos = 1;
								break;
							case 2:
								rt = EnumReagentType.Lactate;
								bottlePos = 2;
								break;
							case 3:
								rt = EnumReagentType.Pyruvate;
								bottlePos = 3;
								break;
							case 4:
								rt = EnumReagentType.Glycerol;
								bottlePos = 4;
								break;
							case 5:
								rt = EnumReagentType.Glutamate;
								bottlePos = 5;
								break;
							case 6:
								rt = EnumReagentType.Calibrator;
								bottlePos = 7;
								break;
							case 7:
								rt = EnumReagentType.ControlLow;
								bottlePos = 8;
								break;
							case 8:
								bottlePos = 10;
								rt = EnumReagentType.ControlElevated;
								break;
							default:
								rt = EnumReagentType.Unknown;
								bottlePos = 0;
								break;
						}
						isBottleContentCalibrator = true;
					}
					else
					{
						// Outside CLIA, bottlePos is the numeric value of the type shown at the
						// position, so the selection form receives the type as a number.
						rt = GetBottlePositionReagentType(ri.Position);
						bottlePos = (int)rt;
					}
                    
					typeChange = 0;
					// typeChange is 1 for the PreClinical interval and 0 otherwise. Under CLIA the
					// reagent cases keep 0, while Pyruvate always takes the default parameter
					// instead of the controller's value.
					switch (ri.ReagentType)
					{
						case EnumReagentType.Glucose:
						case EnumReagentType.Lactate:
						case EnumReagentType.Glycerol:
						case EnumReagentType.Glutamate:
						case EnumReagentType.Urea:
							if (isBottleContentCalibrator)
							{
							}
							else
							{
								switch (formInitial.theIViewController.GetLinearityInterval(ri.AnalyteCode))
								{
									case "Normal":
										typeChange = 0;
										break;
									case "PreClinical":
										typeChange = 1;
										break;
									default:
										typeChange = 0;
										break;
								}
							}
							break;
						case EnumReagentType.Pyruvate:
							LinearityIntervalEnum loi = IscusParameters.DefaultLinearityIntervalPyruvate;
							if (loi == LinearityIntervalEnum.Normal)
								typeChange = 0;
							else
								typeChange = 1;
							break;
					}
				}
				else // plain XE-50
				{
					// Plain XE50 ignores the usage filter and reads the interval of all six
					// reagents, Pyruvate included, from the controller.
					rt = GetBottlePositionReagentType(ri.Position);
					bottlePos = (int)rt;

					typeChange = 0;
					switch (ri.ReagentType)
					{
						case EnumReagentType.Glucose:
						case EnumReagentType.Lactate:
						case EnumReagentType.Pyruvate:
						case EnumReagentType.Glycerol:
						case EnumReagentType.Glutamate:
						case EnumReagentType.Urea:
						{
							switch (formInitial.theIViewController.GetLinearityInterval(ri.AnalyteCode))
							{
								case "Normal":
									typeChange = 0;
									break;
								case "PreClinical":
									typeChange = 1;
									break;
								default:
									typeChange = 0;
									break;
							}
							break;
						}
					}
				}

				// A user click always offers the last position; a run-info call uses it only for a
				// non-empty bottle.
				bool useLastPosition = true;

				if (isRunInfoInitiated)
				{
					useLastPosition = !isEmpty;
				}

				// The selection form is built on first use and reconfigured on later calls.
				if (theSelectBottlesForm == null)
					theSelectBottlesForm = new FormSelectBottles(this,
						ri.Position, formInitial.LocRM.GetString("strSelectReagent"), bottlePos, rt, reagentTypes, useCassetteCode, typeChange, isBottleContentCalibrator, useLastPosition);
				else
					theSelectBottlesForm.Setup(false, 
						ri.Position, formInitial.LocRM.GetString("strSelectReagent"), bottlePos, rt, reagentTypes, useCassetteCode, typeChange, isBottleContentCalibrator, useLastPosition);

				// A run-info call with a known position applies the choice through OKButtonAction
				// without showing the form; a user click, or bottlePos 0, shows the form.
				if(isRunInfoInitiated & bottlePos > 0)
				{
					this.theSelectBottlesForm.OKButtonAction(!isEmpty, useLastPosition);
				}
				else
				{
					theSelectBottlesForm.Show();
				}
			}
			else
			{
				// With the rack in, run-info calls do nothing; user clicks act according to the
				// content shown.
				if(isRunInfoInitiated)
					return;

				// Control types map to their AutoControl code, which is used as a resource key
				// suffix and passed to RunAutoControlsNow; other types leave it empty.
				string calledThrough = "";
				switch(ri.ReagentType)
				{
					case EnumReagentType.ControlLow:
						calledThrough = "AutoControlLow";
						break;
					case EnumReagentType.ControlNormal:
						calledThrough = "AutoControlMedium";
						break;
					case EnumReagentType.ControlElevated:
						calledThrough = "AutoControlHigh";
						break;
				}

				switch (ri.ReagentType)
				{
					// Calibrator clicks do nothing with the rack in.
					case EnumReagentType.Calibrator:
						break;
					case EnumReagentType.Glucose:
					case EnumReagentType.Lactate:
					case EnumReagentType.Pyruvate:
					case EnumReagentType.Glycerol:
					case EnumReagentType.Glutamate:
					case EnumReagentType.Urea:
						// An empty reagent bottle only shows a message. Otherwise the user
						// confirms the recalibration, the history is reset according to
						// ResetCalibrationHistory (always, never, or after asking), and the
						// controller recalibrates.
						if (ri.Remaining == RemainingReagentEnum.Empty)
						{
							// Resource keys are built from the analyte code: for Urea the message
							// uses "strgenUrea" and the confirmations "strlowerUrea".
							FormYesNo.ShowDialog(
								String.Format(
								formInitial.LocRM.GetString("strReagentVialIsEmpty"),
								formInitial.LocRM.GetString("strgen" + ri.AnalyteCode)),
								formInitial.LocRM.GetString("strCalibrations"));
							return;
						}
						else
						{
						DialogResult theResult = FormYesNo.ShowDialog(
							String.Format(
							formInitial.LocRM.GetString("strReallyRecalibrate"),
							formInitial.LocRM.GetString("strlower" + ri.AnalyteCode)),
							formInitial.LocRM.GetString("strCalibrations"),
							MessageBoxButtons.YesNo);

						if (theResult == DialogResult.Yes)
						{
							bool resetCalibrationHistory = false;

							switch (IscusParameters.ResetCalibrationHistory)
							{
								case ResetCalibrationHistoryEnum.Always:
									resetCalibrationHistory = true;
									break;
								case ResetCalibrationHistoryEnum.Ask:
									resetCalibrationHistory = DialogResult.Yes == FormYesNo.ShowDialog(
										String.Format(
										formInitial.LocRM.GetString("strResetHistory"),
										formInitial.LocRM.GetString("strlower" + ri.AnalyteCode)),
										formInitial.LocRM.GetString("strCalibrations"),
										MessageBoxButtons.YesNo);
									break;
								case ResetCalibrationHistoryEnum.Never:
									resetCalibrationHistory = false;
									break;
							}

							if (resetCalibrationHistory == true)
							{
								// A failed history reset is reported but does not stop the
								// recalibration.
								if (formInitial.theIViewController.ResetHistory(ri.AnalyteCode) == false)
									FormYesNo.ShowDialog(
										String.Format(
										formInitial.LocRM.GetString("strFailedToResetCalibrationHistory"),
										formInitial.LocRM.GetString("strlower" + ri.AnalyteCode)));
							}

							formInitial.theIViewController.Recalibrate(ri.AnalyteCode);
							// Afterwards the in-use, unblocked indicators are set to
							// CalibrationFailed and UpdateCassetteInformation redraws from the
							// controller's status.
							UnblockAllReagentIndicators();
							UpdateCassetteInformation();
						}
						}
						break;
					case EnumReagentType.ControlLow:
					case EnumReagentType.ControlNormal:
					case EnumReagentType.ControlElevated:
						{
						// For control solution
						int coNr = 0;
						string foundAnalytes = "";
						// Collects the analytes whose auto-control slot for this bottle has a
						// result (OK, TooLow or TooHigh) into a comma-separated list; results in
						// slots 0 and 2 give the two names from GetOrderedReagent joined by ", ".
						for(int i = 0; i < 6; i++)
						{
							switch(ri.ACStatus[i])
							{
								case AutoControlStatusEnum.OK:
								case AutoControlStatusEnum.TooLow:
								case AutoControlStatusEnum.TooHigh:
								{
									if(coNr == 0)
									{
										foundAnalytes = ri.GetOrderedReagent(i);
									}
									else
									{
										foundAnalytes = foundAnalytes + ", " + ri.GetOrderedReagent(i);
									}
									coNr++;
									break;
								}
							}
						}

						if(coNr > 0)
						{
							if(FormYesNo.ShowDialog(
								String.Format(formInitial.LocRM.GetString("strReallyRerunAutoControl"),
								foundAnalytes, formInitial.LocRM.GetString("str" + calledThrough)) ,
								MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								// On confirmation a rerun is requested for every slot with a
								// result, not only for the failing ones.
								for(int i = 0; i < 6; i++)
								{
									switch(ri.ACStatus[i])
									{
										case AutoControlStatusEnum.OK:
										case AutoControlStatusEnum.TooLow:
										case AutoControlStatusEnum.TooHigh:
										{
											formInitial.theIViewController.RunAutoControlsNow(ri.GetOrderedReagent(i), calledThrough);
										}
										break;
									}
								}
							}
						}
						else
						{
						// With no results yet, FailingLevel decides the message: 0 reports all
						// controls OK, any other value that controls are on the way.
						int i = ri.FailingLevel();
						if (i == 0)
						{
							FormYesNo.ShowDialog(
								String.Format(
								formInitial.LocRM.GetString("strAllControlsOK"),
								formInitial.LocRM.GetString("str" + calledThrough)));
							return;
						}
						else
						{
							FormYesNo.ShowDialog(
								String.Format(
								formInitial.LocRM.GetString("strControlsAreOnTheWay"),
								formInitial.LocRM.GetString("str" + calledThrough)));
						}
						}
						}
						break;
				}
			}
		}


		/// <summary>
		/// Shows details about the bottle at the given position, or about the cassette.
		/// </summary>
		/// <param name="rvs"></param>
		private void ShowPositionDetails(ReagentVialStatus rvs)
		{
			string s = formInitial.LocRM.GetString("strBottleExtendedInfo");
			string inserted = formInitial.LocRM.GetString("strInserted");
			string expires = formInitial.LocRM.GetString("strExpires");
			string remInjections = "";
			string currRackCode = formInitial.theIViewController.GetRackCode();
			char newLine = '\n';

			if(currRackCode == "" || rvs.Position > 6) // Don't combine this with bottles in cassette rack; different fields
			{
				// "Unknown" from the controller means no bottle and only shows a message.
				BottleExtendedInfo bei = formInitial.theIViewController.GetBottleExtendedInfo(rvs.Position);
				if (bei.Code.Equals("Unknown"))
				{
					FormYesNo.ShowDialog(formInitial.LocRM.GetString("strNoBottle"));
					return;
				}
				s = formInitial.LocRM.GetString("strBottleExtendedInfo");
				string remVol = formInitial.LocRM.GetString("strRemainingVolume");
				remInjections = "";
				bool isReagent = false;
				string posInfo;

				// The heading depends on the bottle code; anything other than calibrator or a
				// control is treated as a reagent, which adds remaining injections and the
				// localized range name.
				if (bei.Code.Equals("Calibrator1"))
				{
					posInfo = String.Format(formInitial.LocRM.GetString("strCalibratorBottleDetailedInfo"), formInitial.theCalibrator);
				}
				else if (bei.Code.Equals("AutoControlLow"))
				{
					posInfo = String.Format(formInitial.LocRM.GetString("strAutoControlBottleDetailedInfo"), formInitial.LocRM.GetString("strControlLow"));
				}
				else if (bei.Code.Equals("AutoControlMedium"))
				{
					posInfo = String.Format(formInitial.LocRM.GetString("strAutoControlBottleDetailedInfo"), formInitial.LocRM.GetString("strControlNormal"));
				}
				else if (bei.Code.Equals("AutoControlHigh"))
				{
					posInfo = String.Format(formInitial.LocRM.GetString("strAutoControlBottleDetailedInfo"), formInitial.LocRM.GetString("strControlHigh"));
				}
				else // Reagent
				{
					s = formInitial.LocRM.GetString("strBottleExtendedInfoReagent");
					remInjections = String.Format(formInitial.LocRM.GetString("strRemainingInjections"), bei.RemainingInjections);
					string sLinearityInterval = formInitial.theIViewController.GetLinearityInterval(rvs.AnalyteCode); 
					// PreClinical shows as the low range, anything else as the normal range.
					if (sLinearityInterval == "PreClinical") sLinearityInterval = formInitial.LocRM.GetString("strLowRange");
					else sLinearityInterval = formInitial.LocRM.GetString("strNormalRange");

					posInfo = String.Format(formInitial.LocRM.GetString("strReagentBottleDetailedInfo"), formInitial.LocRM.GetString("str"+rvs.AnalyteCode), sLinearityInterval);

					isReagent = true;
				}

				// A past expiry date swaps the "expires" caption for "expired".
				if(bei.ObtainedExpireDate.CompareTo(DateTime.Now) < 0)
				{
					expires = formInitial.LocRM.GetString("strExpired");
				}

				if (isReagent == true)
				{
					// Reagents pass ten format arguments and other bottles nine, so the localized
					// templates must not refer to argument positions beyond those; the remaining
					// volume is shown divided by 10.
					FormYesNo.ShowDialog(String.Format(s, inserted, bei.TimeStamp, newLine, expires, bei.ObtainedExpireDate, newLine, remVol, (bei.RemainingVolume / 10).ToString(), newLine, remInjections), posInfo);
				}
				else
				{
					switch (rvs.ReagentType)
					{
						case EnumReagentType.ControlLow:
						case EnumReagentType.ControlNormal:
						case EnumReagentType.ControlElevated:
							FormYesNo.ShowDialog(String.Format(s, inserted, bei.TimeStamp, newLine, expires, bei.ObtainedExpireDate, newLine, remVol, (bei.RemainingVolume / 10).ToString()), posInfo);
							break;
						default:
							FormYesNo.ShowDialog(String.Format(s, inserted, bei.TimeStamp, newLine, expires, bei.ObtainedExpireDate, newLine, remVol, (bei.RemainingVolume / 10).ToString()), posInfo);
							break;
					}
				}
			}
			else
			{
				bool isStillUpdating;

				// Cassette summary: the minimum remaining injections across analytes and the
				// expiry of the first status entry; the rack code is shown in 3-3-3 form, so it is
				// expected to be at least 9 characters long.
				ArrayList aList = formInitial.theIViewController.GetCalibrationStatus(out isStillUpdating); 
				if (!isStillUpdating)
				{
					if(aList.Count > 0)
					{
						int minimumRemainingInjections = int.MaxValue;
							
						foreach(CalibrationStatus currStatus in aList)
						{
							if(currStatus.RemainingInjections < minimumRemainingInjections)
								minimumRemainingInjections = currStatus.RemainingInjections;
						}
						CalibrationStatus c = (CalibrationStatus)aList[0];
						remInjections = String.Format(formInitial.LocRM.GetString("strRemainingInjections"), minimumRemainingInjections);
						s = "{0} {1}{2}{3}: {4}{5}{6}";
						FormYesNo.ShowDialog(String.Format(s, label4.Text, currRackCode.Substring(0, 3) + "-" + currRackCode.Substring(3, 3) + "-" + currRackCode.Substring(6, 3), newLine, expires, c.ObtainedExpireDate, newLine, remInjections), lblReagentBottlesStatus.Text);
					}
					else
					{
						FormYesNo.ShowDialog(formInitial.LocRM.GetString("strNoInformationAvailable"));
					}
				}
				else
				{
					// While the controller is still updating, only the "updating" text is shown.
					FormYesNo.ShowDialog(labelUpdating.Text);
				}
			}
		}

		private void reagentIndicator_Click(object sender, System.EventArgs e)
		{
			// Only ReagentVialStatus senders open details; the caption click handlers pass their
			// position's indicator as the sender.
			if(sender is ReagentVialStatus)
				ShowPositionDetails((ReagentVialStatus)sender);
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


		/// <summary>
		/// Change between exchangable racks with coded information in the cassette and non-cassette, or open bottle racks.
		/// </summary>
		/// <param name="useCassetteCode">true for exchangable racks, false for non-exchangeable racks</param>
		private void SetUseCassetteCode(bool useCassetteCode)
		{
			// The caption shows bottles when no code is used.
			SetReagentBottleStatusLabel(!useCassetteCode);
			this.pnlCassetteCode.Visible = useCassetteCode;
			// SetButtons runs before the radio buttons change, so its focus choice uses the
			// previous radio state.
			SetButtons(ReagentRackIsOut, false);
			if(useCassetteCode)
				rbUseCode.Checked = true;
			else
				rbCustom.Checked = true;

			// The choice is stored in the global parameters at once, so UsingCassette and the
			// Return handling see it straight away.
			IscusParameters.UseCassetteCode = useCassetteCode;

			// With the rack out, code mode disables editing of positions 1 to 6 and hides their
			// indicators, while custom mode enables and shows them; positions 7 and 8 are not
			// changed here. With the rack in, all six are enabled and shown.
			if (ReagentRackIsOut)
			{
				btnEditPosition1.Enabled = !useCassetteCode;
				btnEditPosition2.Enabled = !useCassetteCode;
				btnEditPosition3.Enabled = !useCassetteCode;
				btnEditPosition4.Enabled = !useCassetteCode;
				btnEditPosition5.Enabled = !useCassetteCode;
				btnEditPosition6.Enabled = !useCassetteCode;

				ShowReagentIndicators(!useCassetteCode);
				ShowReagentInfo(!useCassetteCode);
			}
			else
			{
				//can edit when rack is in
				btnEditPosition1.Enabled = true;
				btnEditPosition2.Enabled = true;
				btnEditPosition3.Enabled = true;
				btnEditPosition4.Enabled = true;
				btnEditPosition5.Enabled = true;
				btnEditPosition6.Enabled = true;

				ShowReagentIndicators(true);
				ShowReagentInfo(true);
			}
		}

		private void rbUseCode_Click(object sender, System.EventArgs e)
		{
			// Switching to code entry restores the last saved code before the check; the boxes
			// themselves are not rewritten here.
			CassetteCode = LastSettings.ReagentCassetteCode;
			
			SetUseCassetteCode(this.rbUseCode.Checked);
			CheckReagentCassetteCode(true, CassetteCode);
		
		}

		private void rbCustom_Click(object sender, System.EventArgs e)
		{
			// Checking an empty code hides the error and shows Return; in custom mode the error is
			// hidden again explicitly.
			SetUseCassetteCode(!this.rbCustom.Checked);
			CheckReagentCassetteCode(true, "");

			if(this.rbCustom.Checked)
				this.transparentLabelCodeError.Visible = false;
		}

		private void btnEditPosition1_Click(object sender, System.EventArgs e)
		{
			// Each edit button forwards its position's indicator as a user click.
			BottlePositionClick(this.reagentVialStatus1);
		}

		private void btnEditPosition2_Click(object sender, System.EventArgs e)
		{
			BottlePositionClick(this.reagentVialStatus2);
		}

		private void btnEditPosition3_Click(object sender, System.EventArgs e)
		{
			BottlePositionClick(this.reagentVialStatus3);
		}

		private void btnEditPosition4_Click(object sender, System.EventArgs e)
		{
			BottlePositionClick(this.reagentVialStatus4);
		}

		private void btnEditPosition5_Click(object sender, System.EventArgs e)
		{
			BottlePositionClick(this.reagentVialStatus5);
		}

		private void btnEditPosition6_Click(object sender, System.EventArgs e)
		{
			BottlePositionClick(this.reagentVialStatus6);
		}

		private void btnEditPosition7_Click(object sender, System.EventArgs e)
		{
			BottlePositionClick(this.reagentVialStatus7);
		}

		private void btnEditPosition8_Click(object sender, System.EventArgs e)
		{
			BottlePositionClick(this.reagentVialStatus8);		
		}

		public bool IsCustom()
		{
			return this.rbCustom.Checked;
		}

		private void EnableLabels(bool doEnable)
		{
			// labelBottle1CalibrationDateTime_Click disables these links while it opens the
			// logfile form and re-enables them after DoShow returns.
			this.labelBottle1CalibrationDateTime.Enabled = doEnable;
			this.labelBottle2CalibrationDateTime.Enabled = doEnable;
			this.labelBottle3CalibrationDateTime.Enabled = doEnable;
			this.labelBottle4CalibrationDateTime.Enabled = doEnable;
			this.labelBottle5CalibrationDateTime.Enabled = doEnable;
			this.labelBottle6CalibrationDateTime.Enabled = doEnable;
			this.labelBottle7CalibrationDateTime.Enabled = doEnable;
			this.labelBottle8CalibrationDateTime.Enabled = doEnable;
		}
		/// <summary>
		/// All eight date links share this handler; the clicked position is not used.
		/// </summary>
		private void labelBottle1CalibrationDateTime_Click(object sender, System.EventArgs e)
		{
			EnableLabels(false);
			// Processes pending messages so the disabled links repaint before the logfile form is
			// built.
			Application.DoEvents();
			FormLogfile f = new FormLogfile(formInitial.formActions, null, true);
			Cursor.Current = Cursors.Default;
			formInitial.DoShow(f);
			EnableLabels(true);
		}

		private void CreateCode(bool production)
		{
			try
			{
				string theCode;
				System.DateTime theExpireTime;
				// Generates a code with rack type 0 for production or 0xFF otherwise, the values
				// of RACK_CODE_PRODUCTION and RACK_CODE_CLEANING, expiring six months from now.
				MILEDEX.Common.RackCodeConverter.Encode((uint)(production ? 0 : 0xFF), DateTime.Now.AddMonths(6), 1, out theCode, out theExpireTime); // The rev is set to one; should be used when changing the code generation format.

				// Splitting into the boxes re-runs their TextChanged handlers with the new code;
				// the encoder's output is expected to be at least 9 characters long.
				textBoxReagentCassetteCode1.Text = theCode.Substring(0, 3);
				textBoxReagentCassetteCode2.Text = theCode.Substring(3, 3);
				textBoxReagentCassetteCode3.Text = theCode.Substring(6, 3);
			}
			catch(Exception)
			{
				// Any failure while encoding or splitting shows a message instead of propagating.
				MILEDEX.Common.FormYesNo.ShowDialog("Could not create a code. Check the system date-time! Bad backup battery?");
			}
		}
	}
}
