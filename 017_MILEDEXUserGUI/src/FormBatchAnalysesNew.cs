/*
 * Runs a Windows CE dialog where the user plans a batch of sample vials in a 16-slot rack: which
 * slots take part, and for each one the patient, catheter, vial ID, date, time and analyses. Load
 * reads the stored batch interval and clock style and links each reagent indicator to an analyte
 * code. It then calls SetupDialog, which fills the patient and catheter combos and copies each
 * slot's state from frmInitial.formStatus into the on-screen vial controls and into the
 * vialSettingsAtEntry snapshot. Vial clicks go through vialStatus_Click, which uses step1Vial,
 * LastVial and propagateNextClick to select, toggle or fill a range of vials; the combo, text box
 * and date picker handlers write into the selected vial. OK pushes every editable vial to
 * theIViewController and formStatus, Cancel copies the snapshot back, and both close the rack
 * before returning to the actions dialog.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using MILEDEX;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;
using MILEDEX.OSAccess;
using MILEDEX.Common;
using MILEDEX.Data;

namespace MILEDEX.UserGUI
{
  /// <summary>
  /// Dialog where the user can setup a number of vials for analysis.
  /// Also an interval time and the first analysis time may be
  /// entered. The vials will then be analyzed in the order of the vial numbers and with the given
  /// analysis time interval.
  /// </summary>
  public class FormBatchAnalysesNew : FormWithTryAction, IForscusForms
  {
    private const char CR = '\r';
    private const char LF = '\n';

    #region Designer generated code
    private MILEDEX.WinCEControls.VialStatus vialStatus16;
    private MILEDEX.WinCEControls.VialStatus vialStatus15;
    private MILEDEX.WinCEControls.VialStatus vialStatus14;
    private MILEDEX.WinCEControls.VialStatus vialStatus13;
    private MILEDEX.WinCEControls.VialStatus vialStatus12;
    private MILEDEX.WinCEControls.VialStatus vialStatus11;
    private MILEDEX.WinCEControls.VialStatus vialStatus10;
    private MILEDEX.WinCEControls.VialStatus vialStatus9;
    private MILEDEX.WinCEControls.VialStatus vialStatus8;
    private MILEDEX.WinCEControls.VialStatus vialStatus7;
    private MILEDEX.WinCEControls.VialStatus vialStatus6;
    private MILEDEX.WinCEControls.VialStatus vialStatus5;
    private MILEDEX.WinCEControls.VialStatus vialStatus4;
    private MILEDEX.WinCEControls.VialStatus vialStatus3;
    private MILEDEX.WinCEControls.VialStatus vialStatus2;
    private MILEDEX.WinCEControls.VialStatus vialStatus1;
    private Label label15;
    private Label label14;
    private Label label13;
    private Label label12;
    private Label label7;
    private Label label6;
    private Label label5;
    private Label label4;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel11;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel12;
    private MILEDEX.WinCEControls.TransparentLabel lblCatheterDetailed;
    private MILEDEX.WinCEControls.TransparentLabel lblPatientDetailed;
    private MILEDEX.WinCEControls.TransparentLabel lblHeader;
    private MILEDEX.WinCEControls.SIPTextBox tboxTime;
    private MILEDEX.WinCEControls.TransparentPanel pnlTime;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel16;
    private MILEDEX.WinCEControls.TransparentLabel lblHour;
    private MILEDEX.WinCEControls.SIPNumUpDown udMinutes;
    private MILEDEX.WinCEControls.SIPNumUpDown udHours;
    internal SIPTextBox txtVialID;
    private MILEDEX.WinCEControls.ColoredButton coloredButton1;
    /// <summary>
    /// Owning main form; all reads and writes of rack, patient, reagent and status-vial state go
    /// through it or its child forms.
    /// </summary>
    private FormInitial frmInitial;
    private InputPanel inputPanel1;
    private PictureBox picArrow;
    private MILEDEX.WinCEControls.SIPTextBox tboxInterval;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
    /// <summary>
    /// Vial currently being edited and the start of any range fill; the text box, date picker and
    /// time handlers write into it, and it is null when nothing is selected.
    /// </summary>
    private MILEDEX.WinCEControls.VialStatus step1Vial;
    /// <summary>
    /// Text box the time panel was last opened for; CloseTimePanel uses it to decide whether the
    /// spinners set BatchInterval or a time of day.
    /// </summary>
    private MILEDEX.WinCEControls.SIPTextBox LastTimeTextBox;
    private PictureBox propagateArrow;
    /// <summary>
    /// Vial clicked last; a second click on the same vial toggles its batch flag, and the patient
    /// and catheter combos write into it.
    /// </summary>
    private MILEDEX.WinCEControls.VialStatus LastVial;
    private MILEDEX.WinCEControls.ColoredButton btnTimeOK;
    public MILEDEX.WinCEControls.ColoredButton btnOK;
    private MILEDEX.WinCEControls.TransparentPanel pnlReagentIndicators;
    private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus1;
    private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus2;
    private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus3;
    private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus4;
    private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus5;
    private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus6;
    private MILEDEX.WinCEControls.TransparentLabel lblInstruction;
    public MILEDEX.WinCEControls.ColoredButton btnVialsOut;
    public MILEDEX.WinCEControls.ColoredButton btnCheckBatch;
    private ListBox lbCheckList;
    public MILEDEX.WinCEControls.ColoredButton btnCloseCheckList;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel4;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel5;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel6;
    private MILEDEX.WinCEControls.TransparentPanel transparentPanel3;
    private MILEDEX.WinCEControls.ComboboxOwnerDrawn cboxPatient;
    private MILEDEX.WinCEControls.ComboboxOwnerDrawn cboxCatheter;
    public MILEDEX.WinCEControls.ColoredButton btnCancel;
    public MILEDEX.WinCEControls.ColoredButton btnClear;
    private MILEDEX.WinCEControls.TransparentPanel pnlVials;
    private MILEDEX.WinCEControls.TransparentPanel pnl5678;
    private MILEDEX.WinCEControls.TransparentPanel pnl13141516;
    private Panel pnlAMPM;
    private RadioButton rbPM;
    private RadioButton rbAM;
    private MILEDEX.WinCEControls.TransparentLabel lblVialID;
    private MILEDEX.WinCEControls.TransparentPanel pnlMain;
    /// <summary>
    /// TimeSpan used for batch interval
    /// </summary>
    public TimeSpan BatchInterval
    {
      get { return _batchInterval; }
      set
      {
        // Values under one minute are ignored and the previous interval is kept, so spinners left
        // at 0:00 do not change the interval.
        if (value.TotalMinutes >= 1)
        {
          _batchInterval = value;
          // Adding the interval to midnight and formatting the result as HH:mm shows it as a clock
          // value, e.g. 90 minutes shows 01:30; 25 hours would wrap to 01:00.
          tboxInterval.Text = DateTime.Now.Date.Add(BatchInterval).ToString("HH:mm");
        }
      }
    }
    /// <summary>
    /// Default of one hour, in effect until Load reads the stored parameter or when that parameter
    /// is under one minute.
    /// </summary>
    private TimeSpan _batchInterval = TimeSpan.FromHours(1);
    /// <summary>
    /// Previous hours-spinner value, used by udHours_ValueChanged to detect a step between 11 and
    /// 12; -1 until the first change, so that first change never flips AM/PM.
    /// </summary>
    private double LastHourValue = -1;
    private TransparentPanel transparentPanel1;
    private Label label1;
    private Label label16;
    private Label label17;
    private Label label18;
    private TransparentPanel transparentPanel4;
    private Label label2;
    private Label label3;
    private Label label19;
    private Label label20;
    private TransparentPanel pnlInstructions;
    public ColoredButton btnFocus;
    private DateTimePicker dtPick;

    /// <summary>
    /// Turn propagating new Click to Next vial on and off
    /// </summary>
    private bool propagateNextClick
    {
      get { return _propagateNextClick; }
      set
      {
        _propagateNextClick = value;
        // The arrow's visibility follows the flag, so the user can see that the next click on a
        // later vial will fill the range.
        propagateArrow.Visible = value;
      }
    }
    private bool _propagateNextClick;
    private ImageList imageList1;
    private PictureBox pBoxVialType;
    /// <summary>
    /// True when a non-empty AM string means the 12-hour clock is in use; set in Load and reused
    /// each time the time box gets focus.
    /// </summary>
    private bool ShowAMPMDefault;

    /// <summary>
    /// Create a new BatchAnalyses dialog form
    /// </summary>
    /// <param name="f">Pointer to InitialForm</param>
    public FormBatchAnalysesNew(FormInitial f)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Creates the 16 snapshot objects and sets each on-screen vial's date to today, in place of
      // the designer's fixed date. The array already exists here because field initializers run
      // before the constructor body.
      for (int i=0; i < vialSettingsAtEntry.Length; i++)
      {
        vialSettingsAtEntry[i] = new VialStatus();
        this.GetVialStatusComponent(i+1).VialDateTime = DateTime.Today;
      }

      // SetFormAttributes is applied after InitializeComponent so it works on controls that
      // already exist.
      frmInitial = f;
      frmInitial.SetFormAttributes(this);
      udHours.ValueBox.LostFocus += new EventHandler(udHoursMinutes_LostFocus);
      udMinutes.ValueBox.LostFocus += new EventHandler(udHoursMinutes_LostFocus);
      // Clicks on the form background, the main panel or the instruction panel move focus to OK,
      // which pulls it out of any text box.
      this.Click += new EventHandler(FormBatchAnalysesNew_Click);
      this.pnlMain.Click += new EventHandler(FormBatchAnalysesNew_Click);
      this.pnlInstructions.Click += new EventHandler(FormBatchAnalysesNew_Click);
    }
    /// <summary>
    /// Copy of every slot's state as it was when the vials were populated. btnCancel_Click copies
    /// it back into the status vials, and SetVial keeps its Status current for Ready and Analysing
    /// updates so a cancel does not undo them.
    /// </summary>
    private VialStatus[] vialSettingsAtEntry = new VialStatus[16];
    /// <summary>
    /// Clear up resources allocated by this dialog
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only the base class disposal runs; no resources of this form are released here.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: 16 vial controls all wired to vialStatus_Click, six reagent indicators
    /// each with its own click handler, the time panel with hour and minute spinners, and the
    /// nested panels. Positions and texts come from the form's resources.
    /// </summary>
    private void InitializeComponent()
    {
     System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBatchAnalysesNew));
     this.vialStatus16 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus15 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus14 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus13 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus12 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus11 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus10 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus9 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus8 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus7 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus6 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus5 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus4 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus3 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus2 = new MILEDEX.WinCEControls.VialStatus();
     this.vialStatus1 = new MILEDEX.WinCEControls.VialStatus();
     this.label15 = new System.Windows.Forms.Label();
     this.label14 = new System.Windows.Forms.Label();
     this.label13 = new System.Windows.Forms.Label();
     this.label12 = new System.Windows.Forms.Label();
     this.label7 = new System.Windows.Forms.Label();
     this.label6 = new System.Windows.Forms.Label();
     this.label5 = new System.Windows.Forms.Label();
     this.label4 = new System.Windows.Forms.Label();
     this.txtVialID = new MILEDEX.WinCEControls.SIPTextBox();
     this.btnFocus = new MILEDEX.WinCEControls.ColoredButton();
     this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
     this.lblVialID = new MILEDEX.WinCEControls.TransparentLabel();
     this.transparentLabel11 = new MILEDEX.WinCEControls.TransparentLabel();
     this.tboxTime = new MILEDEX.WinCEControls.SIPTextBox();
     this.transparentLabel12 = new MILEDEX.WinCEControls.TransparentLabel();
     this.lblCatheterDetailed = new MILEDEX.WinCEControls.TransparentLabel();
     this.cboxCatheter = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
     this.pnlMain = new MILEDEX.WinCEControls.TransparentPanel();
     this.dtPick = new System.Windows.Forms.DateTimePicker();
     this.tboxInterval = new MILEDEX.WinCEControls.SIPTextBox();
     this.lblPatientDetailed = new MILEDEX.WinCEControls.TransparentLabel();
     this.cboxPatient = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
     this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
     this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
     this.pnlReagentIndicators = new MILEDEX.WinCEControls.TransparentPanel();
     this.reagentVialStatus6 = new MILEDEX.WinCEControls.ReagentVialStatus();
     this.reagentVialStatus5 = new MILEDEX.WinCEControls.ReagentVialStatus();
     this.reagentVialStatus3 = new MILEDEX.WinCEControls.ReagentVialStatus();
     this.reagentVialStatus4 = new MILEDEX.WinCEControls.ReagentVialStatus();
     this.reagentVialStatus2 = new MILEDEX.WinCEControls.ReagentVialStatus();
     this.reagentVialStatus1 = new MILEDEX.WinCEControls.ReagentVialStatus();
     this.pnlTime = new MILEDEX.WinCEControls.TransparentPanel();
     this.pnlAMPM = new System.Windows.Forms.Panel();
     this.rbPM = new System.Windows.Forms.RadioButton();
     this.rbAM = new System.Windows.Forms.RadioButton();
     this.coloredButton1 = new MILEDEX.WinCEControls.ColoredButton();
     this.udHours = new MILEDEX.WinCEControls.SIPNumUpDown();
     this.udMinutes = new MILEDEX.WinCEControls.SIPNumUpDown();
     this.btnTimeOK = new MILEDEX.WinCEControls.ColoredButton();
     this.transparentLabel16 = new MILEDEX.WinCEControls.TransparentLabel();
     this.lblHour = new MILEDEX.WinCEControls.TransparentLabel();
     this.imageList1 = new System.Windows.Forms.ImageList();
     this.lblHeader = new MILEDEX.WinCEControls.TransparentLabel();
     this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
     this.picArrow = new System.Windows.Forms.PictureBox();
     this.propagateArrow = new System.Windows.Forms.PictureBox();
     this.lblInstruction = new MILEDEX.WinCEControls.TransparentLabel();
     this.btnVialsOut = new MILEDEX.WinCEControls.ColoredButton();
     this.btnCheckBatch = new MILEDEX.WinCEControls.ColoredButton();
     this.lbCheckList = new System.Windows.Forms.ListBox();
     this.btnCloseCheckList = new MILEDEX.WinCEControls.ColoredButton();
     this.pnlInstructions = new MILEDEX.WinCEControls.TransparentPanel();
     this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
     this.transparentLabel4 = new MILEDEX.WinCEControls.TransparentLabel();
     this.transparentPanel3 = new MILEDEX.WinCEControls.TransparentPanel();
     this.transparentLabel6 = new MILEDEX.WinCEControls.TransparentLabel();
     this.transparentLabel5 = new MILEDEX.WinCEControls.TransparentLabel();
     this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
     this.btnClear = new MILEDEX.WinCEControls.ColoredButton();
     this.pnlVials = new MILEDEX.WinCEControls.TransparentPanel();
     this.transparentPanel4 = new MILEDEX.WinCEControls.TransparentPanel();
     this.label2 = new System.Windows.Forms.Label();
     this.label3 = new System.Windows.Forms.Label();
     this.label19 = new System.Windows.Forms.Label();
     this.label20 = new System.Windows.Forms.Label();
     this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
     this.label1 = new System.Windows.Forms.Label();
     this.label16 = new System.Windows.Forms.Label();
     this.label17 = new System.Windows.Forms.Label();
     this.label18 = new System.Windows.Forms.Label();
     this.pnl13141516 = new MILEDEX.WinCEControls.TransparentPanel();
     this.pnl5678 = new MILEDEX.WinCEControls.TransparentPanel();
     this.pBoxVialType = new System.Windows.Forms.PictureBox();
     this.pnlMain.SuspendLayout();
     this.pnlReagentIndicators.SuspendLayout();
     this.pnlTime.SuspendLayout();
     this.pnlAMPM.SuspendLayout();
     this.pnlInstructions.SuspendLayout();
     this.pnlVials.SuspendLayout();
     this.transparentPanel4.SuspendLayout();
     this.transparentPanel1.SuspendLayout();
     this.pnl13141516.SuspendLayout();
     this.pnl5678.SuspendLayout();
     this.SuspendLayout();
     // 
     // vialStatus16
     // 
     this.vialStatus16.Active = false;
     resources.ApplyResources(this.vialStatus16, "vialStatus16");
     this.vialStatus16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus16.BatchVial = false;
     this.vialStatus16.Blink = false;
     this.vialStatus16.Caption = "";
     this.vialStatus16.Catheter = "";
     this.vialStatus16.Name = "vialStatus16";
     this.vialStatus16.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus16.Position = 1;
     this.vialStatus16.Silent = false;
     this.vialStatus16.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus16.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus16.VialID = "";
     this.vialStatus16.VialNr = 16;
     this.vialStatus16.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus15
     // 
     this.vialStatus15.Active = false;
     resources.ApplyResources(this.vialStatus15, "vialStatus15");
     this.vialStatus15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus15.BatchVial = false;
     this.vialStatus15.Blink = false;
     this.vialStatus15.Caption = "";
     this.vialStatus15.Catheter = "";
     this.vialStatus15.Name = "vialStatus15";
     this.vialStatus15.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus15.Position = 1;
     this.vialStatus15.Silent = false;
     this.vialStatus15.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus15.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus15.VialID = "";
     this.vialStatus15.VialNr = 15;
     this.vialStatus15.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus14
     // 
     this.vialStatus14.Active = false;
     resources.ApplyResources(this.vialStatus14, "vialStatus14");
     this.vialStatus14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus14.BatchVial = false;
     this.vialStatus14.Blink = false;
     this.vialStatus14.Caption = "";
     this.vialStatus14.Catheter = "";
     this.vialStatus14.Name = "vialStatus14";
     this.vialStatus14.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus14.Position = 1;
     this.vialStatus14.Silent = false;
     this.vialStatus14.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus14.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus14.VialID = "";
     this.vialStatus14.VialNr = 14;
     this.vialStatus14.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus13
     // 
     this.vialStatus13.Active = false;
     resources.ApplyResources(this.vialStatus13, "vialStatus13");
     this.vialStatus13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus13.BatchVial = false;
     this.vialStatus13.Blink = false;
     this.vialStatus13.Caption = "";
     this.vialStatus13.Catheter = "";
     this.vialStatus13.Name = "vialStatus13";
     this.vialStatus13.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus13.Position = 1;
     this.vialStatus13.Silent = false;
     this.vialStatus13.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus13.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus13.VialID = "";
     this.vialStatus13.VialNr = 13;
     this.vialStatus13.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus12
     // 
     this.vialStatus12.Active = false;
     resources.ApplyResources(this.vialStatus12, "vialStatus12");
     this.vialStatus12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus12.BatchVial = false;
     this.vialStatus12.Blink = false;
     this.vialStatus12.Caption = "";
     this.vialStatus12.Catheter = "";
     this.vialStatus12.Name = "vialStatus12";
     this.vialStatus12.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus12.Position = 1;
     this.vialStatus12.Silent = false;
     this.vialStatus12.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus12.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus12.VialID = "";
     this.vialStatus12.VialNr = 12;
     this.vialStatus12.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus11
     // 
     this.vialStatus11.Active = false;
     resources.ApplyResources(this.vialStatus11, "vialStatus11");
     this.vialStatus11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus11.BatchVial = false;
     this.vialStatus11.Blink = false;
     this.vialStatus11.Caption = "";
     this.vialStatus11.Catheter = "";
     this.vialStatus11.Name = "vialStatus11";
     this.vialStatus11.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus11.Position = 1;
     this.vialStatus11.Silent = false;
     this.vialStatus11.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus11.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus11.VialID = "";
     this.vialStatus11.VialNr = 11;
     this.vialStatus11.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus10
     // 
     this.vialStatus10.Active = false;
     resources.ApplyResources(this.vialStatus10, "vialStatus10");
     this.vialStatus10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus10.BatchVial = false;
     this.vialStatus10.Blink = false;
     this.vialStatus10.Caption = "";
     this.vialStatus10.Catheter = "";
     this.vialStatus10.Name = "vialStatus10";
     this.vialStatus10.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus10.Position = 1;
     this.vialStatus10.Silent = false;
     this.vialStatus10.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus10.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus10.VialID = "";
     this.vialStatus10.VialNr = 10;
     this.vialStatus10.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus9
     // 
     this.vialStatus9.Active = false;
     resources.ApplyResources(this.vialStatus9, "vialStatus9");
     this.vialStatus9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus9.BatchVial = false;
     this.vialStatus9.Blink = false;
     this.vialStatus9.Caption = "";
     this.vialStatus9.Catheter = "";
     this.vialStatus9.Name = "vialStatus9";
     this.vialStatus9.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus9.Position = 1;
     this.vialStatus9.Silent = false;
     this.vialStatus9.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus9.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus9.VialID = "";
     this.vialStatus9.VialNr = 9;
     this.vialStatus9.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus8
     // 
     this.vialStatus8.Active = false;
     resources.ApplyResources(this.vialStatus8, "vialStatus8");
     this.vialStatus8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus8.BatchVial = false;
     this.vialStatus8.Blink = false;
     this.vialStatus8.Caption = "";
     this.vialStatus8.Catheter = "";
     this.vialStatus8.Name = "vialStatus8";
     this.vialStatus8.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus8.Position = 1;
     this.vialStatus8.Silent = false;
     this.vialStatus8.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus8.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus8.VialID = "";
     this.vialStatus8.VialNr = 8;
     this.vialStatus8.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus7
     // 
     this.vialStatus7.Active = false;
     resources.ApplyResources(this.vialStatus7, "vialStatus7");
     this.vialStatus7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus7.BatchVial = false;
     this.vialStatus7.Blink = false;
     this.vialStatus7.Caption = "";
     this.vialStatus7.Catheter = "";
     this.vialStatus7.Name = "vialStatus7";
     this.vialStatus7.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus7.Position = 1;
     this.vialStatus7.Silent = false;
     this.vialStatus7.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus7.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus7.VialID = "";
     this.vialStatus7.VialNr = 7;
     this.vialStatus7.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus6
     // 
     this.vialStatus6.Active = false;
     resources.ApplyResources(this.vialStatus6, "vialStatus6");
     this.vialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus6.BatchVial = false;
     this.vialStatus6.Blink = false;
     this.vialStatus6.Caption = "";
     this.vialStatus6.Catheter = "";
     this.vialStatus6.Name = "vialStatus6";
     this.vialStatus6.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus6.Position = 1;
     this.vialStatus6.Silent = false;
     this.vialStatus6.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus6.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus6.VialID = "";
     this.vialStatus6.VialNr = 6;
     this.vialStatus6.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus5
     // 
     this.vialStatus5.Active = false;
     resources.ApplyResources(this.vialStatus5, "vialStatus5");
     this.vialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus5.BatchVial = false;
     this.vialStatus5.Blink = false;
     this.vialStatus5.Caption = "";
     this.vialStatus5.Catheter = "";
     this.vialStatus5.Name = "vialStatus5";
     this.vialStatus5.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus5.Position = 1;
     this.vialStatus5.Silent = false;
     this.vialStatus5.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus5.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus5.VialID = "";
     this.vialStatus5.VialNr = 5;
     this.vialStatus5.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus4
     // 
     this.vialStatus4.Active = false;
     resources.ApplyResources(this.vialStatus4, "vialStatus4");
     this.vialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus4.BatchVial = false;
     this.vialStatus4.Blink = false;
     this.vialStatus4.Caption = "";
     this.vialStatus4.Catheter = "";
     this.vialStatus4.Name = "vialStatus4";
     this.vialStatus4.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus4.Position = 1;
     this.vialStatus4.Silent = false;
     this.vialStatus4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus4.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus4.VialID = "";
     this.vialStatus4.VialNr = 4;
     this.vialStatus4.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus3
     // 
     this.vialStatus3.Active = false;
     resources.ApplyResources(this.vialStatus3, "vialStatus3");
     this.vialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus3.BatchVial = false;
     this.vialStatus3.Blink = false;
     this.vialStatus3.Caption = "";
     this.vialStatus3.Catheter = "";
     this.vialStatus3.Name = "vialStatus3";
     this.vialStatus3.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus3.Position = 1;
     this.vialStatus3.Silent = false;
     this.vialStatus3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus3.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus3.VialID = "";
     this.vialStatus3.VialNr = 3;
     this.vialStatus3.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus2
     // 
     this.vialStatus2.Active = false;
     resources.ApplyResources(this.vialStatus2, "vialStatus2");
     this.vialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus2.BatchVial = false;
     this.vialStatus2.Blink = false;
     this.vialStatus2.Caption = "";
     this.vialStatus2.Catheter = "";
     this.vialStatus2.Name = "vialStatus2";
     this.vialStatus2.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus2.Position = 1;
     this.vialStatus2.Silent = false;
     this.vialStatus2.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus2.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus2.VialID = "";
     this.vialStatus2.VialNr = 2;
     this.vialStatus2.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // vialStatus1
     // 
     this.vialStatus1.Active = false;
     resources.ApplyResources(this.vialStatus1, "vialStatus1");
     this.vialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.vialStatus1.BatchVial = false;
     this.vialStatus1.Blink = false;
     this.vialStatus1.Caption = "";
     this.vialStatus1.Catheter = "";
     this.vialStatus1.Name = "vialStatus1";
     this.vialStatus1.PatientColor = System.Drawing.Color.Khaki;
     this.vialStatus1.Position = 1;
     this.vialStatus1.Silent = false;
     this.vialStatus1.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
     this.vialStatus1.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.vialStatus1.VialID = "";
     this.vialStatus1.VialNr = 1;
     this.vialStatus1.Click += new System.EventHandler(this.vialStatus_Click);
     // 
     // label15
     // 
     resources.ApplyResources(this.label15, "label15");
     this.label15.ForeColor = System.Drawing.Color.White;
     this.label15.Name = "label15";
     // 
     // label14
     // 
     resources.ApplyResources(this.label14, "label14");
     this.label14.ForeColor = System.Drawing.Color.White;
     this.label14.Name = "label14";
     // 
     // label13
     // 
     resources.ApplyResources(this.label13, "label13");
     this.label13.ForeColor = System.Drawing.Color.White;
     this.label13.Name = "label13";
     // 
     // label12
     // 
     resources.ApplyResources(this.label12, "label12");
     this.label12.ForeColor = System.Drawing.Color.White;
     this.label12.Name = "label12";
     // 
     // label7
     // 
     resources.ApplyResources(this.label7, "label7");
     this.label7.ForeColor = System.Drawing.Color.White;
     this.label7.Name = "label7";
     // 
     // label6
     // 
     resources.ApplyResources(this.label6, "label6");
     this.label6.ForeColor = System.Drawing.Color.White;
     this.label6.Name = "label6";
     // 
     // label5
     // 
     resources.ApplyResources(this.label5, "label5");
     this.label5.ForeColor = System.Drawing.Color.White;
     this.label5.Name = "label5";
     // 
     // label4
     // 
     resources.ApplyResources(this.label4, "label4");
     this.label4.ForeColor = System.Drawing.Color.White;
     this.label4.Name = "label4";
     // 
     // txtVialID
     // 
     this.txtVialID.AcceptsTab = true;
     resources.ApplyResources(this.txtVialID, "txtVialID");
     this.txtVialID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.txtVialID.DiacriticCharacters = false;
     this.txtVialID.FolderProof = false;
     this.txtVialID.GreekCharacters = false;
     this.txtVialID.LastControl = null;
     this.txtVialID.Name = "txtVialID";
     this.txtVialID.NextControl = this.btnFocus;
     this.txtVialID.Numeric = false;
     this.txtVialID.RussianCharacters = false;
     this.txtVialID.theInputPanel = null;
     this.txtVialID.UpperCase = false;
     this.txtVialID.GotFocus += new System.EventHandler(this.txtVialID_GotFocus);
     this.txtVialID.TextChanged += new System.EventHandler(this.txtVialID_TextChanged);
     // 
     // btnFocus
     // 
     resources.ApplyResources(this.btnFocus, "btnFocus");
     this.btnFocus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.btnFocus.BackColorControl = null;
     this.btnFocus.Blink = 0;
     this.btnFocus.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnFocus.LastControl = null;
     this.btnFocus.MultipleLines = false;
     this.btnFocus.Name = "btnFocus";
     this.btnFocus.NextControl = null;
     this.btnFocus.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnFocus.NormalImage")));
     this.btnFocus.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnFocus.PressedImage")));
     this.btnFocus.RepeatKey = false;
     this.btnFocus.Transparent = true;
     this.btnFocus.Type = MILEDEX.WinCEControls.KeyType.None;
     // 
     // btnOK
     // 
     resources.ApplyResources(this.btnOK, "btnOK");
     this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.btnOK.BackColorControl = null;
     this.btnOK.Blink = 0;
     this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnOK.LastControl = null;
     this.btnOK.MultipleLines = false;
     this.btnOK.Name = "btnOK";
     this.btnOK.NextControl = null;
     this.btnOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOK.NormalImage")));
     this.btnOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnOK.PressedImage")));
     this.btnOK.RepeatKey = false;
     this.btnOK.Transparent = true;
     this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
     this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
     // 
     // lblVialID
     // 
     resources.ApplyResources(this.lblVialID, "lblVialID");
     this.lblVialID.AutoSize = false;
     this.lblVialID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.lblVialID.Blink = 0;
     this.lblVialID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.lblVialID.FrameColor = System.Drawing.Color.Black;
     this.lblVialID.Framed = false;
     this.lblVialID.Name = "lblVialID";
     this.lblVialID.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.lblVialID.Transparent = false;
     // 
     // transparentLabel11
     // 
     resources.ApplyResources(this.transparentLabel11, "transparentLabel11");
     this.transparentLabel11.AutoSize = false;
     this.transparentLabel11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel11.Blink = 0;
     this.transparentLabel11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel11.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel11.Framed = false;
     this.transparentLabel11.Name = "transparentLabel11";
     this.transparentLabel11.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel11.Transparent = false;
     // 
     // tboxTime
     // 
     this.tboxTime.AcceptsTab = true;
     resources.ApplyResources(this.tboxTime, "tboxTime");
     this.tboxTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.tboxTime.DiacriticCharacters = false;
     this.tboxTime.FolderProof = false;
     this.tboxTime.GreekCharacters = false;
     this.tboxTime.LastControl = null;
     this.tboxTime.Name = "tboxTime";
     this.tboxTime.NextControl = null;
     this.tboxTime.Numeric = false;
     this.tboxTime.ReadOnly = true;
     this.tboxTime.RussianCharacters = false;
     this.tboxTime.TabStop = false;
     this.tboxTime.theInputPanel = null;
     this.tboxTime.UpperCase = false;
     this.tboxTime.GotFocus += new System.EventHandler(this.tboxTime_GotFocus);
     this.tboxTime.TextChanged += new System.EventHandler(this.tboxTime_TextChanged);
     // 
     // transparentLabel12
     // 
     resources.ApplyResources(this.transparentLabel12, "transparentLabel12");
     this.transparentLabel12.AutoSize = false;
     this.transparentLabel12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel12.Blink = 0;
     this.transparentLabel12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel12.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel12.Framed = false;
     this.transparentLabel12.Name = "transparentLabel12";
     this.transparentLabel12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel12.Transparent = false;
     // 
     // lblCatheterDetailed
     // 
     resources.ApplyResources(this.lblCatheterDetailed, "lblCatheterDetailed");
     this.lblCatheterDetailed.AutoSize = false;
     this.lblCatheterDetailed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.lblCatheterDetailed.Blink = 0;
     this.lblCatheterDetailed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.lblCatheterDetailed.FrameColor = System.Drawing.Color.Black;
     this.lblCatheterDetailed.Framed = false;
     this.lblCatheterDetailed.Name = "lblCatheterDetailed";
     this.lblCatheterDetailed.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.lblCatheterDetailed.Transparent = false;
     // 
     // cboxCatheter
     // 
     resources.ApplyResources(this.cboxCatheter, "cboxCatheter");
     this.cboxCatheter.AutoSize = false;
     this.cboxCatheter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.cboxCatheter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
     this.cboxCatheter.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
     this.cboxCatheter.MaxShownItems = 8;
     this.cboxCatheter.Name = "cboxCatheter";
     this.cboxCatheter.SelectedIndex = -1;
     this.cboxCatheter.ShowingItems = false;
     this.cboxCatheter.Silent = false;
     this.cboxCatheter.TabStop = false;
     this.cboxCatheter.GotFocus += new System.EventHandler(this.CloseTimePanel);
     this.cboxCatheter.SelectedIndexChanged += new System.EventHandler(this.cboxCatheter_SelectedIndexChanged);
     // 
     // pnlMain
     // 
     resources.ApplyResources(this.pnlMain, "pnlMain");
     this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.pnlMain.Controls.Add(this.dtPick);
     this.pnlMain.Controls.Add(this.tboxInterval);
     this.pnlMain.Controls.Add(this.tboxTime);
     this.pnlMain.Controls.Add(this.txtVialID);
     this.pnlMain.Controls.Add(this.lblPatientDetailed);
     this.pnlMain.Controls.Add(this.cboxPatient);
     this.pnlMain.Controls.Add(this.lblCatheterDetailed);
     this.pnlMain.Controls.Add(this.cboxCatheter);
     this.pnlMain.Controls.Add(this.lblVialID);
     this.pnlMain.Controls.Add(this.transparentLabel2);
     this.pnlMain.Controls.Add(this.transparentLabel12);
     this.pnlMain.Controls.Add(this.transparentLabel11);
     this.pnlMain.Controls.Add(this.transparentLabel1);
     this.pnlMain.Controls.Add(this.pnlReagentIndicators);
     this.pnlMain.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
     this.pnlMain.Framed = false;
     this.pnlMain.Name = "pnlMain";
     this.pnlMain.PenColor = System.Drawing.Color.Black;
     this.pnlMain.Transparent = false;
     this.pnlMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // dtPick
     // 
     resources.ApplyResources(this.dtPick, "dtPick");
     this.dtPick.CustomFormat = null;
     this.dtPick.Format = System.Windows.Forms.DateTimePickerFormat.Short;
     this.dtPick.MaxDate = new System.DateTime(2109, 8, 12, 0, 0, 0, 0);
     this.dtPick.MinDate = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
     this.dtPick.Name = "dtPick";
     this.dtPick.ValueChanged += new System.EventHandler(this.dtPick_ValueChanged);
     // 
     // tboxInterval
     // 
     this.tboxInterval.AcceptsTab = true;
     resources.ApplyResources(this.tboxInterval, "tboxInterval");
     this.tboxInterval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.tboxInterval.DiacriticCharacters = false;
     this.tboxInterval.FolderProof = false;
     this.tboxInterval.GreekCharacters = false;
     this.tboxInterval.LastControl = null;
     this.tboxInterval.Name = "tboxInterval";
     this.tboxInterval.NextControl = null;
     this.tboxInterval.Numeric = false;
     this.tboxInterval.ReadOnly = true;
     this.tboxInterval.RussianCharacters = false;
     this.tboxInterval.TabStop = false;
     this.tboxInterval.theInputPanel = null;
     this.tboxInterval.UpperCase = false;
     this.tboxInterval.GotFocus += new System.EventHandler(this.tboxInterval_GotFocus);
     // 
     // lblPatientDetailed
     // 
     resources.ApplyResources(this.lblPatientDetailed, "lblPatientDetailed");
     this.lblPatientDetailed.AutoSize = false;
     this.lblPatientDetailed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.lblPatientDetailed.Blink = 0;
     this.lblPatientDetailed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.lblPatientDetailed.FrameColor = System.Drawing.Color.Black;
     this.lblPatientDetailed.Framed = false;
     this.lblPatientDetailed.Name = "lblPatientDetailed";
     this.lblPatientDetailed.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.lblPatientDetailed.Transparent = false;
     // 
     // cboxPatient
     // 
     resources.ApplyResources(this.cboxPatient, "cboxPatient");
     this.cboxPatient.AutoSize = false;
     this.cboxPatient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.cboxPatient.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
     this.cboxPatient.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
     this.cboxPatient.MaxShownItems = 8;
     this.cboxPatient.Name = "cboxPatient";
     this.cboxPatient.SelectedIndex = -1;
     this.cboxPatient.ShowingItems = false;
     this.cboxPatient.Silent = false;
     this.cboxPatient.TabStop = false;
     this.cboxPatient.GotFocus += new System.EventHandler(this.CloseTimePanel);
     this.cboxPatient.SelectedIndexChanged += new System.EventHandler(this.cboxPatient_SelectedIndexChanged);
     // 
     // transparentLabel2
     // 
     resources.ApplyResources(this.transparentLabel2, "transparentLabel2");
     this.transparentLabel2.AutoSize = false;
     this.transparentLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel2.Blink = 0;
     this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel2.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel2.Framed = false;
     this.transparentLabel2.Name = "transparentLabel2";
     this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel2.Transparent = false;
     // 
     // transparentLabel1
     // 
     resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
     this.transparentLabel1.AutoSize = false;
     this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel1.Blink = 0;
     this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel1.Framed = false;
     this.transparentLabel1.Name = "transparentLabel1";
     this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel1.Transparent = false;
     // 
     // pnlReagentIndicators
     // 
     resources.ApplyResources(this.pnlReagentIndicators, "pnlReagentIndicators");
     this.pnlReagentIndicators.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus6);
     this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus5);
     this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus3);
     this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus4);
     this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus2);
     this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus1);
     this.pnlReagentIndicators.Frame = MILEDEX.WinCEControls.FrameType.Box;
     this.pnlReagentIndicators.Framed = true;
     this.pnlReagentIndicators.Name = "pnlReagentIndicators";
     this.pnlReagentIndicators.PenColor = System.Drawing.Color.Black;
     this.pnlReagentIndicators.Transparent = false;
     // 
     // reagentVialStatus6
     // 
     resources.ApplyResources(this.reagentVialStatus6, "reagentVialStatus6");
     this.reagentVialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.reagentVialStatus6.Blink = false;
     this.reagentVialStatus6.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
     this.reagentVialStatus6.Name = "reagentVialStatus6";
     this.reagentVialStatus6.Position = 0;
     this.reagentVialStatus6.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Urea;
     this.reagentVialStatus6.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
     this.reagentVialStatus6.Silent = false;
     this.reagentVialStatus6.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
     this.reagentVialStatus6.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus6_OnClick);
     // 
     // reagentVialStatus5
     // 
     resources.ApplyResources(this.reagentVialStatus5, "reagentVialStatus5");
     this.reagentVialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.reagentVialStatus5.Blink = false;
     this.reagentVialStatus5.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
     this.reagentVialStatus5.Name = "reagentVialStatus5";
     this.reagentVialStatus5.Position = 0;
     this.reagentVialStatus5.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Glutamate;
     this.reagentVialStatus5.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
     this.reagentVialStatus5.Silent = false;
     this.reagentVialStatus5.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
     this.reagentVialStatus5.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus5_OnClick);
     // 
     // reagentVialStatus3
     // 
     resources.ApplyResources(this.reagentVialStatus3, "reagentVialStatus3");
     this.reagentVialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.reagentVialStatus3.Blink = false;
     this.reagentVialStatus3.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
     this.reagentVialStatus3.Name = "reagentVialStatus3";
     this.reagentVialStatus3.Position = 0;
     this.reagentVialStatus3.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Pyruvate;
     this.reagentVialStatus3.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
     this.reagentVialStatus3.Silent = false;
     this.reagentVialStatus3.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
     this.reagentVialStatus3.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus3_OnClick);
     // 
     // reagentVialStatus4
     // 
     resources.ApplyResources(this.reagentVialStatus4, "reagentVialStatus4");
     this.reagentVialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.reagentVialStatus4.Blink = false;
     this.reagentVialStatus4.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
     this.reagentVialStatus4.Name = "reagentVialStatus4";
     this.reagentVialStatus4.Position = 0;
     this.reagentVialStatus4.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Glycerol;
     this.reagentVialStatus4.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
     this.reagentVialStatus4.Silent = false;
     this.reagentVialStatus4.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
     this.reagentVialStatus4.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus4_OnClick);
     // 
     // reagentVialStatus2
     // 
     resources.ApplyResources(this.reagentVialStatus2, "reagentVialStatus2");
     this.reagentVialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.reagentVialStatus2.Blink = false;
     this.reagentVialStatus2.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
     this.reagentVialStatus2.Name = "reagentVialStatus2";
     this.reagentVialStatus2.Position = 0;
     this.reagentVialStatus2.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Lactate;
     this.reagentVialStatus2.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
     this.reagentVialStatus2.Silent = false;
     this.reagentVialStatus2.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
     this.reagentVialStatus2.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus2_OnClick);
     // 
     // reagentVialStatus1
     // 
     resources.ApplyResources(this.reagentVialStatus1, "reagentVialStatus1");
     this.reagentVialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.reagentVialStatus1.Blink = false;
     this.reagentVialStatus1.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
     this.reagentVialStatus1.Name = "reagentVialStatus1";
     this.reagentVialStatus1.Position = 0;
     this.reagentVialStatus1.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Glucose;
     this.reagentVialStatus1.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
     this.reagentVialStatus1.Silent = false;
     this.reagentVialStatus1.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
     this.reagentVialStatus1.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus1_OnClick);
     // 
     // pnlTime
     // 
     resources.ApplyResources(this.pnlTime, "pnlTime");
     this.pnlTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.pnlTime.Controls.Add(this.pnlAMPM);
     this.pnlTime.Controls.Add(this.coloredButton1);
     this.pnlTime.Controls.Add(this.btnTimeOK);
     this.pnlTime.Controls.Add(this.transparentLabel16);
     this.pnlTime.Controls.Add(this.lblHour);
     this.pnlTime.Controls.Add(this.udMinutes);
     this.pnlTime.Controls.Add(this.udHours);
     this.pnlTime.Frame = MILEDEX.WinCEControls.FrameType.Box;
     this.pnlTime.Framed = true;
     this.pnlTime.Name = "pnlTime";
     this.pnlTime.PenColor = System.Drawing.Color.Black;
     this.pnlTime.Transparent = false;
     // 
     // pnlAMPM
     // 
     resources.ApplyResources(this.pnlAMPM, "pnlAMPM");
     this.pnlAMPM.BackColor = System.Drawing.Color.Gray;
     this.pnlAMPM.Controls.Add(this.rbPM);
     this.pnlAMPM.Controls.Add(this.rbAM);
     this.pnlAMPM.Name = "pnlAMPM";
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
     // coloredButton1
     // 
     resources.ApplyResources(this.coloredButton1, "coloredButton1");
     this.coloredButton1.BackColorControl = null;
     this.coloredButton1.Blink = 0;
     this.coloredButton1.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.coloredButton1.LastControl = null;
     this.coloredButton1.MultipleLines = false;
     this.coloredButton1.Name = "coloredButton1";
     this.coloredButton1.NextControl = this.udHours;
     this.coloredButton1.NormalImage = null;
     this.coloredButton1.PressedImage = null;
     this.coloredButton1.RepeatKey = false;
     this.coloredButton1.Transparent = false;
     this.coloredButton1.Type = MILEDEX.WinCEControls.KeyType.None;
     this.coloredButton1.Click += new System.EventHandler(this.coloredButton1_Click);
     // 
     // udHours
     // 
     resources.ApplyResources(this.udHours, "udHours");
     this.udHours.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.udHours.ForeColor = System.Drawing.Color.Black;
     this.udHours.Maximum = 23;
     this.udHours.MaxLength = 2;
     this.udHours.Minimum = 0;
     this.udHours.Name = "udHours";
     this.udHours.NextControl = this.udMinutes;
     this.udHours.ReadOnly = false;
     this.udHours.RollOver = true;
     this.udHours.theInputPanel = null;
     this.udHours.UseBitmap = true;
     this.udHours.Value = 0;
     this.udHours.ValueChanged += new System.EventHandler(this.udHours_ValueChanged);
     // 
     // udMinutes
     // 
     resources.ApplyResources(this.udMinutes, "udMinutes");
     this.udMinutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.udMinutes.ForeColor = System.Drawing.Color.Black;
     this.udMinutes.Maximum = 59;
     this.udMinutes.MaxLength = 2;
     this.udMinutes.Minimum = 0;
     this.udMinutes.Name = "udMinutes";
     this.udMinutes.NextControl = this.btnTimeOK;
     this.udMinutes.ReadOnly = false;
     this.udMinutes.RollOver = true;
     this.udMinutes.theInputPanel = null;
     this.udMinutes.UseBitmap = true;
     this.udMinutes.Value = 0;
     // 
     // btnTimeOK
     // 
     resources.ApplyResources(this.btnTimeOK, "btnTimeOK");
     this.btnTimeOK.BackColorControl = null;
     this.btnTimeOK.Blink = 0;
     this.btnTimeOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnTimeOK.LastControl = null;
     this.btnTimeOK.MultipleLines = false;
     this.btnTimeOK.Name = "btnTimeOK";
     this.btnTimeOK.NextControl = this.udHours;
     this.btnTimeOK.NormalImage = null;
     this.btnTimeOK.PressedImage = null;
     this.btnTimeOK.RepeatKey = false;
     this.btnTimeOK.Transparent = false;
     this.btnTimeOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
     this.btnTimeOK.Click += new System.EventHandler(this.btnTimeOK_Click);
     // 
     // transparentLabel16
     // 
     resources.ApplyResources(this.transparentLabel16, "transparentLabel16");
     this.transparentLabel16.AutoSize = false;
     this.transparentLabel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel16.Blink = 0;
     this.transparentLabel16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.transparentLabel16.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel16.Framed = false;
     this.transparentLabel16.Name = "transparentLabel16";
     this.transparentLabel16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
     this.transparentLabel16.Transparent = true;
     // 
     // lblHour
     // 
     resources.ApplyResources(this.lblHour, "lblHour");
     this.lblHour.AutoSize = false;
     this.lblHour.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.lblHour.Blink = 0;
     this.lblHour.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.lblHour.FrameColor = System.Drawing.Color.Black;
     this.lblHour.Framed = false;
     this.lblHour.Name = "lblHour";
     this.lblHour.TextAlign = System.Drawing.ContentAlignment.TopCenter;
     this.lblHour.Transparent = true;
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
     this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
     this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
     this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
     // 
     // lblHeader
     // 
     resources.ApplyResources(this.lblHeader, "lblHeader");
     this.lblHeader.AutoSize = false;
     this.lblHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.lblHeader.Blink = 0;
     this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.lblHeader.FrameColor = System.Drawing.Color.Black;
     this.lblHeader.Framed = false;
     this.lblHeader.Name = "lblHeader";
     this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.lblHeader.Transparent = false;
     // 
     // picArrow
     // 
     resources.ApplyResources(this.picArrow, "picArrow");
     this.picArrow.Name = "picArrow";
     // 
     // propagateArrow
     // 
     resources.ApplyResources(this.propagateArrow, "propagateArrow");
     this.propagateArrow.Name = "propagateArrow";
     // 
     // lblInstruction
     // 
     resources.ApplyResources(this.lblInstruction, "lblInstruction");
     this.lblInstruction.AutoSize = false;
     this.lblInstruction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.lblInstruction.Blink = 0;
     this.lblInstruction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.lblInstruction.FrameColor = System.Drawing.Color.Black;
     this.lblInstruction.Framed = false;
     this.lblInstruction.Name = "lblInstruction";
     this.lblInstruction.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.lblInstruction.Transparent = false;
     this.lblInstruction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // btnVialsOut
     // 
     resources.ApplyResources(this.btnVialsOut, "btnVialsOut");
     this.btnVialsOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.btnVialsOut.BackColorControl = null;
     this.btnVialsOut.Blink = 0;
     this.btnVialsOut.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnVialsOut.LastControl = null;
     this.btnVialsOut.MultipleLines = false;
     this.btnVialsOut.Name = "btnVialsOut";
     this.btnVialsOut.NextControl = null;
     this.btnVialsOut.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnVialsOut.NormalImage")));
     this.btnVialsOut.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnVialsOut.PressedImage")));
     this.btnVialsOut.RepeatKey = false;
     this.btnVialsOut.Transparent = true;
     this.btnVialsOut.Type = MILEDEX.WinCEControls.KeyType.None;
     this.btnVialsOut.Click += new System.EventHandler(this.btnVialsOut_Click);
     // 
     // btnCheckBatch
     // 
     resources.ApplyResources(this.btnCheckBatch, "btnCheckBatch");
     this.btnCheckBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.btnCheckBatch.BackColorControl = null;
     this.btnCheckBatch.Blink = 0;
     this.btnCheckBatch.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnCheckBatch.LastControl = null;
     this.btnCheckBatch.MultipleLines = false;
     this.btnCheckBatch.Name = "btnCheckBatch";
     this.btnCheckBatch.NextControl = null;
     this.btnCheckBatch.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCheckBatch.NormalImage")));
     this.btnCheckBatch.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCheckBatch.PressedImage")));
     this.btnCheckBatch.RepeatKey = false;
     this.btnCheckBatch.Transparent = true;
     this.btnCheckBatch.Type = MILEDEX.WinCEControls.KeyType.None;
     this.btnCheckBatch.Click += new System.EventHandler(this.btnCheckBatch_Click);
     // 
     // lbCheckList
     // 
     resources.ApplyResources(this.lbCheckList, "lbCheckList");
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items1"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items2"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items3"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items4"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items5"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items6"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items7"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items8"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items9"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items10"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items11"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items12"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items13"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items14"));
     this.lbCheckList.Items.Add(resources.GetString("lbCheckList.Items15"));
     this.lbCheckList.Name = "lbCheckList";
     this.lbCheckList.SelectedIndexChanged += new System.EventHandler(this.lbCheckList_SelectedIndexChanged);
     // 
     // btnCloseCheckList
     // 
     resources.ApplyResources(this.btnCloseCheckList, "btnCloseCheckList");
     this.btnCloseCheckList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.btnCloseCheckList.BackColorControl = null;
     this.btnCloseCheckList.Blink = 0;
     this.btnCloseCheckList.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnCloseCheckList.LastControl = null;
     this.btnCloseCheckList.MultipleLines = false;
     this.btnCloseCheckList.Name = "btnCloseCheckList";
     this.btnCloseCheckList.NextControl = null;
     this.btnCloseCheckList.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCloseCheckList.NormalImage")));
     this.btnCloseCheckList.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCloseCheckList.PressedImage")));
     this.btnCloseCheckList.RepeatKey = false;
     this.btnCloseCheckList.Transparent = true;
     this.btnCloseCheckList.Type = MILEDEX.WinCEControls.KeyType.None;
     this.btnCloseCheckList.Click += new System.EventHandler(this.btnCloseCheckList_Click);
     // 
     // pnlInstructions
     // 
     resources.ApplyResources(this.pnlInstructions, "pnlInstructions");
     this.pnlInstructions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.pnlInstructions.Controls.Add(this.transparentLabel3);
     this.pnlInstructions.Controls.Add(this.transparentLabel4);
     this.pnlInstructions.Controls.Add(this.transparentPanel3);
     this.pnlInstructions.Controls.Add(this.transparentLabel6);
     this.pnlInstructions.Controls.Add(this.transparentLabel5);
     this.pnlInstructions.Controls.Add(this.lblInstruction);
     this.pnlInstructions.Frame = MILEDEX.WinCEControls.FrameType.Box;
     this.pnlInstructions.Framed = true;
     this.pnlInstructions.Name = "pnlInstructions";
     this.pnlInstructions.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
     this.pnlInstructions.Transparent = false;
     // 
     // transparentLabel3
     // 
     resources.ApplyResources(this.transparentLabel3, "transparentLabel3");
     this.transparentLabel3.AutoSize = false;
     this.transparentLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel3.Blink = 0;
     this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel3.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel3.Framed = false;
     this.transparentLabel3.Name = "transparentLabel3";
     this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel3.Transparent = false;
     this.transparentLabel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // transparentLabel4
     // 
     resources.ApplyResources(this.transparentLabel4, "transparentLabel4");
     this.transparentLabel4.AutoSize = false;
     this.transparentLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel4.Blink = 0;
     this.transparentLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel4.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel4.Framed = false;
     this.transparentLabel4.Name = "transparentLabel4";
     this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel4.Transparent = false;
     this.transparentLabel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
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
     // transparentLabel6
     // 
     resources.ApplyResources(this.transparentLabel6, "transparentLabel6");
     this.transparentLabel6.AutoSize = false;
     this.transparentLabel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel6.Blink = 0;
     this.transparentLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel6.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel6.Framed = false;
     this.transparentLabel6.Name = "transparentLabel6";
     this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel6.Transparent = false;
     this.transparentLabel6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // transparentLabel5
     // 
     resources.ApplyResources(this.transparentLabel5, "transparentLabel5");
     this.transparentLabel5.AutoSize = false;
     this.transparentLabel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
     this.transparentLabel5.Blink = 0;
     this.transparentLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
     this.transparentLabel5.FrameColor = System.Drawing.Color.Black;
     this.transparentLabel5.Framed = false;
     this.transparentLabel5.Name = "transparentLabel5";
     this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
     this.transparentLabel5.Transparent = false;
     this.transparentLabel5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // btnCancel
     // 
     resources.ApplyResources(this.btnCancel, "btnCancel");
     this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.btnCancel.BackColorControl = null;
     this.btnCancel.Blink = 0;
     this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnCancel.LastControl = null;
     this.btnCancel.MultipleLines = false;
     this.btnCancel.Name = "btnCancel";
     this.btnCancel.NextControl = null;
     this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
     this.btnCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.PressedImage")));
     this.btnCancel.RepeatKey = false;
     this.btnCancel.Transparent = true;
     this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.None;
     this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
     // 
     // btnClear
     // 
     resources.ApplyResources(this.btnClear, "btnClear");
     this.btnClear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.btnClear.BackColorControl = null;
     this.btnClear.Blink = 0;
     this.btnClear.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
     this.btnClear.LastControl = null;
     this.btnClear.MultipleLines = false;
     this.btnClear.Name = "btnClear";
     this.btnClear.NextControl = null;
     this.btnClear.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnClear.NormalImage")));
     this.btnClear.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnClear.PressedImage")));
     this.btnClear.RepeatKey = false;
     this.btnClear.Transparent = true;
     this.btnClear.Type = MILEDEX.WinCEControls.KeyType.None;
     this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
     // 
     // pnlVials
     // 
     resources.ApplyResources(this.pnlVials, "pnlVials");
     this.pnlVials.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
     this.pnlVials.Controls.Add(this.propagateArrow);
     this.pnlVials.Controls.Add(this.transparentPanel4);
     this.pnlVials.Controls.Add(this.transparentPanel1);
     this.pnlVials.Controls.Add(this.pnl13141516);
     this.pnlVials.Controls.Add(this.picArrow);
     this.pnlVials.Controls.Add(this.vialStatus11);
     this.pnlVials.Controls.Add(this.vialStatus10);
     this.pnlVials.Controls.Add(this.vialStatus6);
     this.pnlVials.Controls.Add(this.vialStatus5);
     this.pnlVials.Controls.Add(this.vialStatus4);
     this.pnlVials.Controls.Add(this.vialStatus3);
     this.pnlVials.Controls.Add(this.vialStatus2);
     this.pnlVials.Controls.Add(this.vialStatus1);
     this.pnlVials.Controls.Add(this.vialStatus9);
     this.pnlVials.Controls.Add(this.vialStatus8);
     this.pnlVials.Controls.Add(this.vialStatus7);
     this.pnlVials.Controls.Add(this.vialStatus16);
     this.pnlVials.Controls.Add(this.vialStatus15);
     this.pnlVials.Controls.Add(this.vialStatus14);
     this.pnlVials.Controls.Add(this.vialStatus13);
     this.pnlVials.Controls.Add(this.vialStatus12);
     this.pnlVials.Controls.Add(this.pnl5678);
     this.pnlVials.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
     this.pnlVials.Framed = false;
     this.pnlVials.Name = "pnlVials";
     this.pnlVials.PenColor = System.Drawing.Color.Black;
     this.pnlVials.Transparent = false;
     this.pnlVials.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // transparentPanel4
     // 
     resources.ApplyResources(this.transparentPanel4, "transparentPanel4");
     this.transparentPanel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.transparentPanel4.Controls.Add(this.label2);
     this.transparentPanel4.Controls.Add(this.label3);
     this.transparentPanel4.Controls.Add(this.label19);
     this.transparentPanel4.Controls.Add(this.label20);
     this.transparentPanel4.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
     this.transparentPanel4.Framed = false;
     this.transparentPanel4.Name = "transparentPanel4";
     this.transparentPanel4.PenColor = System.Drawing.Color.Black;
     this.transparentPanel4.Transparent = false;
     this.transparentPanel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // label2
     // 
     resources.ApplyResources(this.label2, "label2");
     this.label2.ForeColor = System.Drawing.Color.White;
     this.label2.Name = "label2";
     // 
     // label3
     // 
     resources.ApplyResources(this.label3, "label3");
     this.label3.ForeColor = System.Drawing.Color.White;
     this.label3.Name = "label3";
     // 
     // label19
     // 
     resources.ApplyResources(this.label19, "label19");
     this.label19.ForeColor = System.Drawing.Color.White;
     this.label19.Name = "label19";
     // 
     // label20
     // 
     resources.ApplyResources(this.label20, "label20");
     this.label20.ForeColor = System.Drawing.Color.White;
     this.label20.Name = "label20";
     // 
     // transparentPanel1
     // 
     resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
     this.transparentPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
     this.transparentPanel1.Controls.Add(this.label1);
     this.transparentPanel1.Controls.Add(this.label16);
     this.transparentPanel1.Controls.Add(this.label17);
     this.transparentPanel1.Controls.Add(this.label18);
     this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
     this.transparentPanel1.Framed = false;
     this.transparentPanel1.Name = "transparentPanel1";
     this.transparentPanel1.PenColor = System.Drawing.Color.Black;
     this.transparentPanel1.Transparent = false;
     this.transparentPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // label1
     // 
     resources.ApplyResources(this.label1, "label1");
     this.label1.ForeColor = System.Drawing.Color.White;
     this.label1.Name = "label1";
     // 
     // label16
     // 
     resources.ApplyResources(this.label16, "label16");
     this.label16.ForeColor = System.Drawing.Color.White;
     this.label16.Name = "label16";
     // 
     // label17
     // 
     resources.ApplyResources(this.label17, "label17");
     this.label17.ForeColor = System.Drawing.Color.White;
     this.label17.Name = "label17";
     // 
     // label18
     // 
     resources.ApplyResources(this.label18, "label18");
     this.label18.ForeColor = System.Drawing.Color.White;
     this.label18.Name = "label18";
     // 
     // pnl13141516
     // 
     resources.ApplyResources(this.pnl13141516, "pnl13141516");
     this.pnl13141516.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
     this.pnl13141516.Controls.Add(this.label15);
     this.pnl13141516.Controls.Add(this.label14);
     this.pnl13141516.Controls.Add(this.label13);
     this.pnl13141516.Controls.Add(this.label12);
     this.pnl13141516.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
     this.pnl13141516.Framed = false;
     this.pnl13141516.Name = "pnl13141516";
     this.pnl13141516.PenColor = System.Drawing.Color.Black;
     this.pnl13141516.Transparent = false;
     this.pnl13141516.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // pnl5678
     // 
     resources.ApplyResources(this.pnl5678, "pnl5678");
     this.pnl5678.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
     this.pnl5678.Controls.Add(this.label7);
     this.pnl5678.Controls.Add(this.label6);
     this.pnl5678.Controls.Add(this.label5);
     this.pnl5678.Controls.Add(this.label4);
     this.pnl5678.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
     this.pnl5678.Framed = false;
     this.pnl5678.Name = "pnl5678";
     this.pnl5678.PenColor = System.Drawing.Color.Black;
     this.pnl5678.Transparent = false;
     this.pnl5678.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     // 
     // pBoxVialType
     // 
     resources.ApplyResources(this.pBoxVialType, "pBoxVialType");
     this.pBoxVialType.Name = "pBoxVialType";
     // 
     // FormBatchAnalysesNew
     // 
     this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
     resources.ApplyResources(this, "$this");
     this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
     this.ControlBox = false;
     this.Controls.Add(this.pnlTime);
     this.Controls.Add(this.pBoxVialType);
     this.Controls.Add(this.pnlMain);
     this.Controls.Add(this.btnClear);
     this.Controls.Add(this.btnFocus);
     this.Controls.Add(this.pnlVials);
     this.Controls.Add(this.btnCancel);
     this.Controls.Add(this.pnlInstructions);
     this.Controls.Add(this.btnCloseCheckList);
     this.Controls.Add(this.btnCheckBatch);
     this.Controls.Add(this.btnVialsOut);
     this.Controls.Add(this.btnOK);
     this.Controls.Add(this.lblHeader);
     this.Controls.Add(this.lbCheckList);
     this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
     this.MaximizeBox = false;
     this.MinimizeBox = false;
     this.Name = "FormBatchAnalysesNew";
     this.Load += new System.EventHandler(this.FormBatchAnalysesNew_Load);
     this.Activated += new System.EventHandler(this.FormBatchAnalysesNew_Activated);
     this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBatchAnalysesNew_MouseDown);
     this.pnlMain.ResumeLayout(false);
     this.pnlReagentIndicators.ResumeLayout(false);
     this.pnlTime.ResumeLayout(false);
     this.pnlAMPM.ResumeLayout(false);
     this.pnlInstructions.ResumeLayout(false);
     this.pnlVials.ResumeLayout(false);
     this.transparentPanel4.ResumeLayout(false);
     this.transparentPanel1.ResumeLayout(false);
     this.pnl13141516.ResumeLayout(false);
     this.pnl5678.ResumeLayout(false);
     this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Widens the time panel when the AM/PM radio buttons have to fit. It is called with
    /// ShowAMPMDefault for the time-of-day box and with false for the interval box, because the
    /// interval always uses 0–23 hours.
    /// </summary>
    private void ShowAMPM(bool doShow)
    {
      if (doShow)
      {
        pnlTime.Width = 344;
      }
      else
      {
        pnlTime.Width = 240;
      }
    }
    private void FormBatchAnalysesNew_Load(object sender, EventArgs e)
    {
      // Setup batch interval fields and AM/PM
      BatchInterval = TimeSpan.FromMinutes(IscusParameters.BatchInterval);
      // Written here as well as in the setter, because the setter skips values under one minute;
      // in that case the kept default shows as 01:00.
      tboxInterval.Text = DateTime.Now.Date.Add(BatchInterval).ToString("HH:mm");

      // An empty AM string selects the 24-hour clock with hours 0–23 and no AM/PM choice.
      // Otherwise hours run 1–12 and the radio buttons take the localized AM and PM captions.
      if (FormInitial.theAMstring == "")
      {
        pnlAMPM.Visible = false;
        udHours.Minimum = 0;
        udHours.Maximum = 23;
        ShowAMPMDefault = false;
      }
      else
      {
        pnlAMPM.Visible = true;
        udHours.Minimum = 1;
        udHours.Maximum = 12;
        rbAM.Text = FormInitial.theAMstring;
        rbPM.Text = FormInitial.thePMstring;
        ShowAMPMDefault = true;
      }
      ShowAMPM(ShowAMPMDefault);
      // Gives each indicator the analyte and reagent codes matching its designer ReagentType. The
      // analyte codes are the keys later passed to GetAnalyseForAnalyte and SetAnalyseForAnalyte,
      // and an indicator of an unlisted type keeps a null code that later loops skip.
      foreach (Control C in this.pnlReagentIndicators.Controls)
      {
        if (C is ReagentVialStatus)
        {
          ReagentVialStatus rvs = (ReagentVialStatus)C;
          switch (rvs.ReagentType)
          {
            case EnumReagentType.Glucose:
              {
                rvs.AnalyteCode = "Glucose"; rvs.ReagentCode = "GlucoseReagent";
                break;
              }
            case EnumReagentType.Lactate:
              {
                rvs.AnalyteCode = "Lactate"; rvs.ReagentCode = "LactateReagent";
                break;
              }
            case EnumReagentType.Pyruvate:
              {
                rvs.AnalyteCode = "Pyruvate"; rvs.ReagentCode = "PyruvateReagent";
                break;
              }
            case EnumReagentType.Glycerol:
              {
                rvs.AnalyteCode = "Glycerol"; rvs.ReagentCode = "GlycerolReagent";
                break;
              }
            case EnumReagentType.Glutamate:
              {
                rvs.AnalyteCode = "Glutamate"; rvs.ReagentCode = "GlutamateReagent";
                break;
              }
            case EnumReagentType.Urea:
              {
                rvs.AnalyteCode = "Urea"; rvs.ReagentCode = "UreaReagent";
                break;
              }
          }
        }
      }

      // The true argument lets PopulateVials size the reagent panel, apply default analyses and
      // preselect a free vial; those steps run only on load.
      SetupDialog(true);
    }

    /// <summary>
    /// Maps a 1-based slot number to its control; any number outside 1–16 gives null.
    /// </summary>
    private VialStatus GetVial(int vialNr)
    {
      switch (vialNr)
      {
        case 1: return vialStatus1;
        case 2: return vialStatus2;
        case 3: return vialStatus3;
        case 4: return vialStatus4;
        case 5: return vialStatus5;
        case 6: return vialStatus6;
        case 7: return vialStatus7;
        case 8: return vialStatus8;
        case 9: return vialStatus9;
        case 10: return vialStatus10;
        case 11: return vialStatus11;
        case 12: return vialStatus12;
        case 13: return vialStatus13;
        case 14: return vialStatus14;
        case 15: return vialStatus15;
        case 16: return vialStatus16;

        default: return null;
      }
    }

    /// <summary>
    /// Setup function for the catheter and patient combobox
    /// </summary>
    public void SetupDialog()
    {
      this.SetupDialog(false);
    }
    private void SetupDialog(bool firstTime)
    {
      // Selections are saved because clearing the items resets them; the same indices are restored
      // after refilling.
      int cIndex = cboxCatheter.SelectedIndex;
      int pIndex = cboxPatient.SelectedIndex;
      this.UseSIP(IscusParameters.UseSIP);

      // BeginUpdate and EndUpdate are paired in a finally block, so both combos resume painting
      // even if reading the catheter or patient lists throws.
      cboxCatheter.BeginUpdate();
      cboxPatient.BeginUpdate();
      try
      {
        // Populate comboboxes
        cboxCatheter.Items.Clear();
        foreach (string s in frmInitial.theIViewController.GetCatheterLocations())
        {
          cboxCatheter.Items.Add(s);
        }
        cboxPatient.Items.Clear();
        // Adds exactly one entry per patient position, using an empty PatientDetailed for unused
        // slots. This keeps combo index equal to position minus one, which
        // cboxPatient_SelectedIndexChanged relies on.
        for (int i = 0; i < IscusParameters.NrOfPatientPositions; i++)
        {
          // Each of the first NrOfPatientPositions slots must hold a Patient object; a null entry
          // would throw on this line.
          string pid = ((Patient)frmInitial.formPatient.theRegisteredPatients[i]).PatientID;
          if (!(pid == null || pid == ""))
          {
            cboxPatient.Items.Add(frmInitial.formPatient.theRegisteredPatients[i]);
          }
          else
          {
            cboxPatient.Items.Add(new PatientDetailed());
          }
        }
        //Restore combo indices
        cboxCatheter.SelectedIndex = cIndex;
        cboxPatient.SelectedIndex = pIndex;
      }
      finally
      {
        cboxCatheter.EndUpdate();
        cboxPatient.EndUpdate();
      }
      PopulateVials(firstTime);
    }

    /// <summary>
    /// A slot with no patient (Position 0) or one that is already a batch vial is shown and
    /// unblocked in the controller. A slot owned by a patient is hidden and blocked, so it cannot
    /// be added to the batch.
    /// </summary>
    private void PopulateVials(bool firstTime)
    {
      VialStatus aVial;
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        aVial = GetVial(i);
        frmInitial.formStatus.CopyFromStatusVials(i, aVial);
        // Show vial if a patient position has been allocated or if it is a batch vial
        if (aVial.Position == 0 || aVial.BatchVial)
        {
          aVial.Visible = true;
          frmInitial.theIViewController.SetVialPositionBlocked(i, false);
        }
        else
        {
          aVial.Visible = false;
          frmInitial.theIViewController.SetVialPositionBlocked(i, true);
        }
      }
      // A second pass copies the same state into the separate snapshot objects, so edits to the
      // on-screen controls leave the snapshot unchanged.
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        frmInitial.formStatus.CopyFromStatusVials(i, vialSettingsAtEntry[i - 1]);
      }
      if (firstTime)
      {
        // Width of the reagent indicator panel depends on the usage filter
        if (frmInitial.theIViewController.GetUsageFilter() == UsageFilter.CLIA)
        {
          BlockUrea(true);
          pnlReagentIndicators.Width = (reagentVialStatus6.Left);
        }
        else
        {
          pnlReagentIndicators.Width = (reagentVialStatus6.Right + reagentVialStatus1.Left);
          BlockUrea(false);
        }

        // Applies default analyses to every slot whose catheter is "-".
        SetDefaultReagentsForAllVials();
        // Select the first not used vial in the rack
        aVial = FindFirstFreeVial();
        if (aVial != null)
        {
          vialStatus_Click(aVial, new EventArgs());
        }
        else
        {
          FormYesNo.ShowDialog(frmInitial.LocRM.GetString("strNoFreeBatchVialPositions"));
        }
      }
    }

    /// <summary>
    /// Searches the status form's reagent vials, not this dialog's indicators, for the given
    /// analyte code; returns null if none matches.
    /// </summary>
    private ReagentVialStatus FindReagentVialStatusFromAnalyteCode(string anAnalyteCode)
    {
      ReagentVialStatus rvs;
      for (int i = 1; i <= FormInitial.NR_OF_REAGENT_VIALS; i++)
      {
        rvs = frmInitial.formStatus.GetReagentVial(i);
        if (rvs.AnalyteCode == anAnalyteCode)
        {
          return rvs;
        }
      }
      return null;
    }
    /// <summary>
    /// With DontCare, the analysis is switched on only if a reagent for the analyte exists and is
    /// calibrated or not calibrated. True and False override that check, and a missing reagent
    /// always sends false.
    /// </summary>
    private void SetAnalyseForAnalyteLocal(int vialNr, string analyteCode, TrueFalseDontCare doSet)
    {
      ReagentVialStatus reagent = this.FindReagentVialStatusFromAnalyteCode(analyteCode);
      bool bSet = false;
      if (reagent != null)
      {
        bSet = reagent.Status == ReagentStatus.Calibrated || reagent.Status == ReagentStatus.Calibrated || reagent.Status == ReagentStatus.NotCalibrated;
        switch (doSet)
        {
          case TrueFalseDontCare.True: bSet = true; break;
          case TrueFalseDontCare.False: bSet = false; break;
        }
        frmInitial.theIViewController.SetAnalyseForAnalyte(vialNr, analyteCode, bSet);
      }
      else
      {
        frmInitial.theIViewController.SetAnalyseForAnalyte(vialNr, analyteCode, false);
      }
    }
    private void SetDefaultReagentsForAllVials()
    {
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        this.SetDefaultReagents(i);
      }
    }

    /// <summary>
    /// Acts only on vials whose catheter is "-", the value OK writes for a blank catheter. Each
    /// known analyte is switched on if it is in the present list and off otherwise; e.g. with codes
    /// Glucose, Lactate and Urea and only Glucose present, Glucose is set on and the other two off.
    /// </summary>
    private void SetDefaultReagents(int vialNr)
    {
      VialStatus aVial = this.GetVialStatusComponent(vialNr);
      if (aVial != null && aVial.Catheter == "-")
      {
        string[] presentAnalytes = frmInitial.theIViewController.GetPresentAnalytes();
        string[] allAnalyteCodes = frmInitial.theIViewController.GetAllAnalyteCodes();
        bool matchFound = false;
        foreach (string analyte in allAnalyteCodes)
        {
          matchFound = false;
          foreach (string present in presentAnalytes)
          {
            if (analyte.Equals(present))
            {
              this.SetAnalyseForAnalyteLocal(vialNr, analyte, TrueFalseDontCare.True);
              matchFound = true;
              break;
            }
          }
          if (!matchFound)
          {
            this.SetAnalyseForAnalyteLocal(vialNr, analyte, TrueFalseDontCare.False);
          }
        }
      }
    }
    /// <summary>
    /// Returns the lowest-numbered slot with Position 0; batch vials without a patient also count
    /// as free.
    /// </summary>
    private VialStatus FindFirstFreeVial()
    {
      VialStatus aVial;
      for (int i = 0; i < FormPatient.NR_OF_VIALS; i++)
      {
        aVial = GetVial(i + 1);
        if (aVial.Position == 0)
        {
          return aVial;
        }
      }
      return null;
    }
    /// <summary>
    /// Moves the selection arrow over the vial, with the range arrow just to its right. Returns
    /// false for patient-owned slots, which stops the click handler.
    /// </summary>
    private bool SetPicArrow(VialStatus aVial)
    {
      if (aVial != null)
      {
        if (aVial.Position == 0 || aVial.BatchVial)
        {
          picArrow.Left = aVial.Left + 4;
          propagateArrow.Left = picArrow.Left + picArrow.Width;
          return true;
        }
      }
      return false;
    }
    private bool SetPicArrow(bool show, VialStatus aVial)
    {
      if (SetPicArrow(aVial))
      {
        picArrow.Visible = show;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Used while the reagent rack holder is ejected: only vial presence is set. An empty batch
    /// slot is marked present if at least one analysis is commanded for it; every other case is
    /// marked not present.
    /// </summary>
    private void ClickVial(int vial, VialStatus vialStatus)
    {
      if ((vialStatus.Status == VialStatusEnum.NoVial) && vialStatus.BatchVial)
      {
        string analyteString = GetAnalyseString(vialStatus);
        if (analyteString != "")
        {
          frmInitial.theIViewController.SetVialPresence(vialStatus.VialNr, true);
        }
        else
        {
          frmInitial.theIViewController.SetVialPresence(vialStatus.VialNr, false);
        }
        return;
      }
      if (vialStatus.Status == VialStatusEnum.Vial || vialStatus.Status == VialStatusEnum.Ready || vialStatus.Status == VialStatusEnum.Analysing)
      {
        frmInitial.theIViewController.SetVialPresence(vialStatus.VialNr, false);
        return;
      }
      frmInitial.theIViewController.SetVialPresence(vialStatus.VialNr, false);
    }
    /// <summary>
    /// Selection logic with three paths: a pending range fill, a repeat click on the same vial that
    /// toggles its batch flag, or a first click on another vial.
    /// </summary>
    private void vialStatus_Click(object sender, EventArgs e)
    {
      /// if sender vial is empty shift(Unselected) otherwise make it active(step1Vial.Status = ready)
      VialStatus aVial = sender as VialStatus;
      // Clamps the vial date into the picker's range before it is assigned to dtPick, which would
      // reject it; dates at or past the maximum are moved ten days before it.
      if (aVial.VialDateTime < this.dtPick.MinDate)
        aVial.VialDateTime = this.dtPick.MinDate;
      if (aVial.VialDateTime >= this.dtPick.MaxDate)
        aVial.VialDateTime = this.dtPick.MaxDate.AddDays(-10);

      // While the reagent rack holder is ejected, a click only updates vial presence and leaves
      // the selection unchanged.
      if (frmInitial.theIViewController.RackHolderIsEjected(RackModule.Reagent))
      {
        this.ClickVial(aVial.VialNr, aVial);
        return;
      }
      // When the user leaves a selected vial that has no patient name or no catheter, that vial
      // loses its position, and its batch flag unless it is the vial clicked again, and the
      // pending range fill is cancelled.
      if (step1Vial != null)
      {
        if (step1Vial.Name == "" || step1Vial.CatheterIsEmpty())
        {
          if (step1Vial.BatchVial)
          {
            step1Vial.Position = 0;
            if (!step1Vial.Equals(aVial))
            {
              step1Vial.BatchVial = false;
            }
          }
          this.propagateNextClick = false;
        }
      }
      // Patient-owned slots cannot be selected, so the click ends here.
      if (!SetPicArrow(true, aVial))
        return;

      this.SetReagentVialStatus(aVial);
      if (this.propagateNextClick) /// propagate Patient ID and analyses to all vials between
      {
        // A range fill needs the first vial to have both a patient and a catheter; otherwise the
        // user is asked to complete the first vial.
        if (this.step1Vial != null && step1Vial.Name != "" && !step1Vial.CatheterIsEmpty())
        {
          VialStatus lastStepperVial = this.step1Vial;
          VialStatus emptyVial;
          // Fills each free slot after the first vial up to the clicked one. E.g. first vial 3 at
          // 08:00, interval 01:30, click on 6: slot 4 gets 09:30, slot 5 gets 11:00 and slot 6
          // gets 12:30. Patient-owned slots in between are skipped, and the time chain continues
          // from the last filled vial.
          for (int i = this.step1Vial.VialNr + 1; i <= aVial.VialNr; i++)
          {
            emptyVial = GetVial(i);
            if (emptyVial != null && emptyVial.Position == 0)
            {
              emptyVial.BatchVial = true;
              try
              {
                // Reads the interval back from its HH:mm text, e.g. "01:30" gives 1 h 30 min; if
                // parsing fails, one hour is used.
                emptyVial.VialDateTime = lastStepperVial.VialDateTime.Add(TimeSpan.Parse(this.tboxInterval.Text));
              }
              catch
              {
                emptyVial.VialDateTime = lastStepperVial.VialDateTime.AddHours(1);
              }
              emptyVial.Name = lastStepperVial.Name;
              emptyVial.Catheter = lastStepperVial.Catheter;
              emptyVial.Position = lastStepperVial.Position;
              // Each filled vial gets an ID stepped from the previous one, limited to the ID box's
              // maximum length.
              emptyVial.VialID = frmInitial.StepupVialID(lastStepperVial.VialID,this.txtVialID.MaxLength);
              // Copies each analysis selection of the previous vial to the new one, analyte by
              // analyte.
              foreach (Control C in this.pnlReagentIndicators.Controls)
              {
                if (C is ReagentVialStatus)
                {
                  ReagentVialStatus rvs = (ReagentVialStatus)C;
                  if (rvs.AnalyteCode != null)
                  {
                    bool isSet = frmInitial.theIViewController.GetAnalyseForAnalyte(lastStepperVial.VialNr, rvs.AnalyteCode);
                    frmInitial.theIViewController.SetAnalyseForAnalyte(emptyVial.VialNr, rvs.AnalyteCode, isSet);
                  }
                }
              }
              lastStepperVial = emptyVial;
            }
          }
          ///<summary>Last analyse status is the same as the one previous to it</summary>
          SetReagentVialStatus(aVial);
          // The clicked vial becomes the edited vial before dtPick is set, so dtPick_ValueChanged
          // writes the date back into this vial.
          this.step1Vial = aVial;
          this.LastVial = aVial;
          this.tboxTime.Text = aVial.VialDateTime.ToString(global::MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
          try
          {
            // Setting the picker value and then calling its handler explicitly makes sure the
            // vial's date is rewritten even if the value did not change. If the picker rejects the
            // value, a message is shown and today is used.
            this.dtPick.Value = aVial.VialDateTime;
            this.dtPick_ValueChanged(sender, e);
          }
          catch
          {
            MessageBox.Show(String.Format("Unhandled error WFG345, please check vial Date/Time setting {0}", aVial.VialDateTime.ToString()));
            this.dtPick.Value = System.DateTime.Now.Date;
            this.dtPick_ValueChanged(sender,e);

          }
          
          this.txtVialID.Text = aVial.VialID;
          // IndexOf returns -1 for a catheter not in the list, which clears the combo.
          this.cboxCatheter.SelectedIndex = cboxCatheter.Items.IndexOf(aVial.Catheter);
          // The patient is matched by display text, because the vial stores only the name.
          for (int i = 0; i < cboxPatient.Items.Count; i++)
          {
            if (cboxPatient.Items[i].ToString() == aVial.Name)
            {
              cboxPatient.SelectedIndex = i;
              break;
            }
          }
        }
        else if (this.step1Vial != null)
        {
          FormYesNo.ShowDialog(frmInitial.LocRM.GetString("strSelectFirst"));
        }
        this.propagateNextClick = false;
      }
      else if (this.LastVial == aVial) /// toggle batchVial
      {
        // A repeat click toggles the batch flag. Switching it on resets the vial to now, today, a
        // blank ID and cleared combos, then applies default analyses. Switching it off deselects
        // the vial and frees its position.
        aVial.BatchVial = !aVial.BatchVial;
        if (aVial.BatchVial)
        {
          this.step1Vial = aVial;
          this.tboxTime.Text = System.DateTime.Now.ToString(global::MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
          this.dtPick.Value = System.DateTime.Now.Date;
          this.dtPick_ValueChanged(sender, e);

          this.txtVialID.Text = "";
          // LastVial is already this vial, so resetting the combos runs their handlers, which
          // blank its catheter and, since it is now a batch vial, its name and position.
          this.cboxCatheter.SelectedIndex = -1;
          this.cboxPatient.SelectedIndex = -1;
          this.SetDefaultReagents(aVial.VialNr);
        }
        else
        {
          this.step1Vial = null;
          aVial.Position = 0;
        }
        // Once a vial is a batch vial, the next click on a later vial fills the range.
        this.propagateNextClick = aVial.BatchVial;
      }
      else
      {
        this.step1Vial = aVial;
        this.LastVial = aVial;
        // An existing batch vial is loaded into the editors with no range fill pending.
        if (aVial.BatchVial)
        {
          this.tboxTime.Text = aVial.VialDateTime.ToString(global::MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
          try
          {
            this.dtPick.Value = aVial.VialDateTime;
            this.dtPick_ValueChanged(sender, e);
          }
          catch
          {
            MessageBox.Show(String.Format("Unhandled error XGH456, please check vial Date/Time setting {0}", aVial.VialDateTime.ToString()));
            this.dtPick.Value = System.DateTime.Now.Date;
            this.dtPick_ValueChanged(sender, e);
          }
          this.txtVialID.Text = aVial.VialID;
          this.cboxCatheter.SelectedIndex = cboxCatheter.Items.IndexOf(aVial.Catheter);
          for (int i = 0; i < cboxPatient.Items.Count; i++)
          {
            if (cboxPatient.Items[i].ToString() == aVial.Name)
            {
              cboxPatient.SelectedIndex = i;
              break;
            }
          }
          this.propagateNextClick = false;
        }
        else
        {
          // A non-batch vial is reset to now and today, made a batch vial, and the range fill is
          // armed. Setting tboxTime.Text also runs tboxTime_TextChanged, which stores the time in
          // the vial.
          this.tboxTime.Text = System.DateTime.Now.ToString(global::MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
          this.dtPick.Value = System.DateTime.Now.Date;
          this.dtPick_ValueChanged(sender, e);

          this.txtVialID.Text = "";
          // BatchVial is set only after these resets, so the patient handler leaves the vial's
          // name alone while the catheter handler still blanks its catheter.
          this.cboxCatheter.SelectedIndex = -1;
          this.cboxPatient.SelectedIndex = -1;
          aVial.BatchVial = true;
          this.propagateNextClick = true;
        }
      }
      this.LastVial = aVial;
    }
 

    /// <summary>
    /// Initial setting of input panels
    /// </summary>
    public void UseSIP(bool useSIP)
    {
      if (useSIP)
      {
        udHours.theInputPanel = null;
        udMinutes.theInputPanel = null;
      }
      else
      {
        udHours.theInputPanel = null;
        udMinutes.theInputPanel = null;
        txtVialID.theInputPanel = null;
      }
    }



    private void udHoursMinutes_LostFocus(object sender, EventArgs e)
    {
    }
    private void SetReagentVialStatus(VialStatus aVial)
    {
      SetReagentVialStatus(aVial, false);
    }
    /// <summary>
    /// Shows an indicator as Full when its analysis is selected: from the controller for an
    /// existing vial, or from the inserted-analytes list when newVial is true. If nothing is
    /// selected, a vial in Vial state is promoted to Ready; if anything is selected, a Ready vial
    /// goes back to Vial.
    /// </summary>
    private void SetReagentVialStatus(VialStatus aVial, bool newVial)
    {
      String[] inserted = null;
      if (newVial)
      {
        inserted = frmInitial.formStatus.GetInsertedAnalytes();
      }
      ReagentVialStatus rvs;
      bool allGood = true;

      foreach (Control C in this.pnlReagentIndicators.Controls)
      {
        if (C is ReagentVialStatus)
        {
          rvs = (ReagentVialStatus)C;
          if (rvs.AnalyteCode != null)
          {
            if (newVial)
            {
              // If vial has been inserted, set all analytes present to false
              // and check each inserted analyte
              rvs.Remaining = RemainingReagentEnum.Empty;
              foreach (String anInserted in inserted)
              {
                if (anInserted.Equals(rvs.AnalyteCode))
                {
                  rvs.Remaining = RemainingReagentEnum.Full;
                  allGood = false;
                  break;
                }
              }
            }
            else
            {
              if (frmInitial.theIViewController.GetAnalyseForAnalyte(aVial.VialNr,
                                                                     rvs.AnalyteCode))
              {
                rvs.Remaining = RemainingReagentEnum.Full;
                allGood = false;
              }
              else
              {
                rvs.Remaining = RemainingReagentEnum.Empty;
              }
            }
          }
          else
          {
            // An indicator without an analyte code is always shown Empty and does not count as a
            // selection.
            rvs.Remaining = RemainingReagentEnum.Empty;
          }
        }
      }

      if (allGood)
      {
        if (aVial.Status.Equals(VialStatusEnum.Vial))
        {
          aVial.Status = VialStatusEnum.Ready;
          frmInitial.formStatus.SetVialStatus(aVial.VialNr, VialStatusEnum.Ready);
        }
      }
      else if (aVial.Status.Equals(VialStatusEnum.Ready))
      {
        aVial.Status = VialStatusEnum.Vial;
        frmInitial.formStatus.SetVialStatus(aVial.VialNr, VialStatusEnum.Vial);
      }
    }
    /// <summary>
    /// Commits the spinner values to the text box the panel was opened for, then hides the panel.
    /// Values are clamped first because the spinner text can be typed outside its range.
    /// </summary>
    private void CloseTimePanel(object sender, EventArgs e)
    {
      if (this.pnlTime.Visible)
      {
        {
          if (this.LastTimeTextBox != null)
          {
            if (udHours.Value > udHours.Maximum)
              udHours.Value = udHours.Maximum;
            if (udHours.Value < udHours.Minimum)
              udHours.Value = udHours.Minimum;
            if (udMinutes.Value > udMinutes.Maximum)
              udMinutes.Value = udMinutes.Maximum;
            if (udMinutes.Value < udMinutes.Minimum)
              udMinutes.Value = udMinutes.Minimum;

            if (LastTimeTextBox.Equals(tboxInterval))
            {
              // For the interval box, hours and minutes become the new BatchInterval; the setter
              // ignores a total under one minute.
              BatchInterval = new TimeSpan((Int32)udHours.Value, (Int32)udMinutes.Value, 0);
              LastTimeTextBox.Text = DateTime.Now.Date.Add(BatchInterval).ToString("HH:mm"); 
            }
            else
            {
              // Converts 12-hour input to a time of day: PM with hours 1–11 adds 12 (3 PM gives
              // 15:00), 12 PM stays 12:00, 12 AM gives 00:mm, and AM 1–11 is unchanged.
              DateTime dt = DateTime.Today;
              if (FormInitial.theAMstring == "")
              {
                dt = dt.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
              }
              else
              {
                if (rbPM.Checked)
                {
                  if (udHours.Value < 12)
                    dt = dt.AddHours(udHours.Value + 12).AddMinutes(udMinutes.Value);
                  else
                    dt = dt.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
                }
                else
                {
                  if (udHours.Value < 12)
                    dt = dt.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
                  else
                    dt = dt.AddMinutes(udMinutes.Value);
                }
              }
              LastTimeTextBox.Text = dt.ToString(global::MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
              // The new time is also written straight into the selected vial when the time-of-day
              // box was edited.
              if (LastTimeTextBox.Equals(tboxTime) && step1Vial != null)
              {
                step1Vial.SetTime(tboxTime.Text);
              }
            }
          }
          this.pnlTime.Visible = false;
        }
      }
    }

    /// <summary>
    /// Opens the time panel for the focused box, or closes it if it is already open. A panel still
    /// open for another box is committed first. The panel opens below the time box and above the
    /// interval box, at a fixed left position when AM/PM is shown.
    /// </summary>
    private void AlltboxTime_GotFocus(object sender)
    {
      SIPTextBox aTbox = null;
      if (sender is SIPTextBox)
      {
        aTbox = (SIPTextBox)sender;
      }
      if (this.LastTimeTextBox != null && this.LastTimeTextBox != aTbox)
        this.CloseTimePanel(this, new EventArgs());
      if (aTbox != null)
      {
        if (this.pnlTime.Visible)
        {
          this.CloseTimePanel(this, new EventArgs());
        }
        else
        {
          if (aTbox.Equals(tboxTime))
          {
            this.pnlTime.Top = this.pnlMain.Top + aTbox.Top + aTbox.Height;
            if (FormInitial.theAMstring == "")
            {
              this.pnlTime.Left = this.pnlMain.Left + aTbox.Left - 32;
            }
            else
            {
              this.pnlTime.Left = 400;
            }
          }
          else
          {
            this.pnlTime.Top = this.pnlMain.Top + aTbox.Top - this.pnlTime.Height;
            if (FormInitial.theAMstring == "")
            {
              this.pnlTime.Left = this.pnlMain.Left + aTbox.Left - 32;
            }
            else
            {
              this.pnlTime.Left = 400;
            }
          }
          this.LastTimeTextBox = aTbox;
          DateTime dt;
          // Unparsable text starts the spinners at 01:00.
          try { dt = DateTime.Parse(aTbox.Text); }
          catch { dt = System.DateTime.Today.AddHours(1); }
          this.udHours.Minimum = 0;
          this.udHours.Maximum = 23;
          // In 12-hour mode the time-of-day box converts the hour for the spinners: 15:20 gives 3
          // and PM, 12:xx gives 12 and PM, 00:xx gives 12 and AM, and 9:xx gives 9 and AM. The
          // interval box always uses 0–23.
          if (!this.LastTimeTextBox.Equals(this.tboxInterval) && FormInitial.theAMstring != "")
          {
            this.udHours.Minimum = 1;
            this.udHours.Maximum = 12;
            if (dt.Hour > 12)
            {
              dt = dt.AddHours(-12);
              this.rbPM.Checked = true;
            }
            else
            {
              if (dt.Hour == 12)
              {
                this.rbPM.Checked = true;
              }
              else
              {
                this.rbAM.Checked = true;
                if (dt.Hour == 0)
                  dt = dt.AddHours(12);
              }
            }
          }
          this.udHours.Value = (Int32)dt.Hour;
          this.udMinutes.Value = (Int32)dt.Minute;
          this.pnlTime.Visible = true;
          this.pnlTime.BringToFront();
          // Focus goes to the hour spinner so the user can type straight away.
          this.udHours.Focus();
        }
      }
    }
    private void tboxTime_GotFocus(object sender, EventArgs e)
    {
      // The interval box hides AM/PM, so the width is reset here each time the time box gets
      // focus.
      ShowAMPM(ShowAMPMDefault);
      AlltboxTime_GotFocus(this.tboxTime);
    }
    private void tboxInterval_GotFocus(object sender, EventArgs e)
    {
      ShowAMPM(false);
      AlltboxTime_GotFocus(this.tboxInterval);
    }

    /// <summary>
    /// Any exception is ignored, including when no vial is selected, so text set during resets
    /// never throws.
    /// </summary>
    private void tboxTime_TextChanged(object sender, EventArgs e)
    {
      try
      {
        this.step1Vial.SetTime(this.tboxTime.Text);
      }
      catch
      {
        
      }
    }
    private void btnTimeOK_Click(object sender, EventArgs e)
    {
      CloseTimePanel(sender, e);
    }

    private void coloredButton1_Click(object sender, EventArgs e)
    {
      CloseTimePanel(sender, e);
    }


    /// <summary>
    /// Handle selection of patient
    /// </summary>
    private void cboxPatient_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (LastVial != null)
      {
        if (LastVial.BatchVial)
        {
          if (cboxPatient.SelectedIndex > -1)
          {
            // Assumes every combo item is a PatientDetailed; SetupDialog adds registered patients
            // and empty placeholders.
            if (((PatientDetailed)cboxPatient.Items[cboxPatient.SelectedIndex]).PatientID != "")
            {
              LastVial.Name = cboxPatient.Items[cboxPatient.SelectedIndex].ToString();
              LastVial.Position = cboxPatient.SelectedIndex + 1;
            }
            else
            { cboxPatient.SelectedIndex = -1; }
          }
          else
          {
            LastVial.Name = "";
            LastVial.Position = 0;
          }
        }
      }
    }

    /// <summary>
    /// Unlike the patient combo, this handler writes the catheter into any last vial, batch or not.
    /// </summary>
    private void cboxCatheter_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (LastVial != null)
      {
        if (cboxCatheter.SelectedIndex > -1)
          LastVial.Catheter = cboxCatheter.Items[cboxCatheter.SelectedIndex].ToString();
        else
          LastVial.Catheter = "";
      }
    }

    /// <summary>
    /// Re-enables the editors that dtPick_DropDown disabled while the calendar was open.
    /// </summary>
    private void dtPick_CloseUp(object sender, EventArgs e)
    {
      if (IscusParameters.Sound)
      {
        global::MILEDEX.WinCEControls.Sound.PlayClick();
      }
      this.EnableControls(true);
    }

    private void EnableControls(bool enable)
    {
      this.btnCancel.Enabled = enable;
      this.tboxInterval.Enabled = enable;
      this.tboxTime.Enabled = enable;
      this.txtVialID.Enabled = enable;
    }

    /// <summary>
    /// Commits and hides the time panel before the calendar opens, then locks the other editors
    /// until it closes.
    /// </summary>
    private void dtPick_DropDown(object sender, EventArgs e)
    {
      if (IscusParameters.Sound)
      {
        global::MILEDEX.WinCEControls.Sound.PlayClick();
      }
      this.CloseTimePanel(sender, e);
      this.EnableControls(false);
    }

    private void dtPick_LostFocus(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Handle click on OK button
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      VialStatus aVial, theVial;
      /// For all new vials write parameters to IViewController
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        aVial = GetVialStatusComponent(i);
        if (aVial.Position == 0 || aVial.BatchVial)
        {
          if (aVial.Catheter.Equals(""))
          {
            aVial.Catheter = "-";
          }
          frmInitial.formStatus.CopyToStatusVials(aVial, i);
          frmInitial.theIViewController.SetCatheterLocation((UInt32)aVial.VialNr, aVial.Catheter);
          frmInitial.theIViewController.SetSampleDateTime(aVial.VialNr, aVial.VialDateTime);
          frmInitial.theIViewController.SetVialID(aVial.VialNr, aVial.VialID);
          frmInitial.theIViewController.SetOperatorIdentity(i + 1, CLIA.GetLastUser(AuthorizeCathegory.BatchSamplesRunApplication));
          frmInitial.formStatus.SetVialPatientPosition(aVial.VialNr, aVial.Position);
          frmInitial.formStatus.SetVialCatheterLocation(aVial.VialNr, aVial.Catheter);
        }
        else
        {
          theVial = frmInitial.formStatus.FindVialStatus(i);
          if (theVial.BatchVial)
          {
            theVial.BatchVial = false;
            theVial.Position = 0;
            theVial.Catheter = "-";
          }
        }
      }
      // The rack is closed before the inputs are unlocked and the dialog returns to the actions
      // view.
      CloseRack();
      this.UserInput(true);   
      btnVialsOut.Text = frmInitial.LocRM.GetString("strVialsOut");      
      int oldValue = -1;
      // Adding 1 makes the patient-container selection 1-based, so no selection passes 0 to
      // FixOtherCombos.
      oldValue = frmInitial.formPatient.comboBoxPatientContainers.SelectedIndex + 1;
      frmInitial.formPatient.FixCombos(true);
      frmInitial.formGraphs.FixOtherCombos(oldValue);
      this.DoClose();  
    }

    /// <summary>
    /// Toggles one indicator and stores the choice for the last clicked vial. Focus moves to OK
    /// first so no text box keeps it. It then applies the same Vial/Ready rule as
    /// SetReagentVialStatus, this time counting every indicator.
    /// </summary>
    private void ReagentVialStatus_Click(ReagentVialStatus rvs)
    {
      btnOK.Focus();
      if (rvs.Remaining == RemainingReagentEnum.Full)
      {
        rvs.Remaining = RemainingReagentEnum.Empty;
      }
      else
      {
        rvs.Remaining = RemainingReagentEnum.Full;
      }
      // With no vial clicked yet, the indicator changes only on screen.
      if (LastVial != null)
      {
        frmInitial.theIViewController.SetAnalyseForAnalyte(LastVial.VialNr,
                                                           rvs.AnalyteCode,
                                                           rvs.Remaining == RemainingReagentEnum.Full);
        bool allGood = true;
        foreach (Control C in this.pnlReagentIndicators.Controls)
        {
          if (C is ReagentVialStatus)
          {
            rvs = (ReagentVialStatus)C;
            if (rvs.Remaining != RemainingReagentEnum.Empty)
            {
              allGood = false;
            }
          }
        }
        if (allGood)
        {
          if (LastVial.Status.Equals(VialStatusEnum.Vial))
          {
            LastVial.Status = VialStatusEnum.Ready;
            frmInitial.formStatus.SetVialStatus(LastVial.VialNr, VialStatusEnum.Ready);
          }
        }
        else if (LastVial.Status.Equals(VialStatusEnum.Ready))
        {
          LastVial.Status = VialStatusEnum.Vial;
          frmInitial.formStatus.SetVialStatus(LastVial.VialNr, VialStatusEnum.Vial);
        }
      }
    }


    private void reagentVialStatus1_OnClick(EventArgs e)
    {
      this.ReagentVialStatus_Click(this.reagentVialStatus1);
    }

    private void reagentVialStatus2_OnClick(EventArgs e)
    {
      this.ReagentVialStatus_Click(this.reagentVialStatus2);
    }

    private void reagentVialStatus3_OnClick(EventArgs e)
    {
      this.ReagentVialStatus_Click(this.reagentVialStatus3);
    }

    private void reagentVialStatus4_OnClick(EventArgs e)
    {
      this.ReagentVialStatus_Click(this.reagentVialStatus4);
    }

    private void reagentVialStatus5_OnClick(EventArgs e)
    {
      this.ReagentVialStatus_Click(this.reagentVialStatus5);
    }

    private void reagentVialStatus6_OnClick(EventArgs e)
    {
      this.ReagentVialStatus_Click(this.reagentVialStatus6);
    }

    /// <summary>
    /// Same mapping as GetVial: slot numbers 1–16, null otherwise.
    /// </summary>
    private VialStatus GetVialStatusComponent(int VialNr)
    {
      switch (VialNr)
      {
        case 1: return vialStatus1;
        case 2: return vialStatus2;
        case 3: return vialStatus3;
        case 4: return vialStatus4;
        case 5: return vialStatus5;
        case 6: return vialStatus6;
        case 7: return vialStatus7;
        case 8: return vialStatus8;
        case 9: return vialStatus9;
        case 10: return vialStatus10;
        case 11: return vialStatus11;
        case 12: return vialStatus12;
        case 13: return vialStatus13;
        case 14: return vialStatus14;
        case 15: return vialStatus15;
        case 16: return vialStatus16;

        default: return null;
      }
    }


    /// <summary>
    /// Public form that leaves the analysing state undecided.
    /// </summary>
    public VialStatusEnum SetVial(int vial, bool isEmpty, bool setStatus)
    {
      return SetVial(vial, isEmpty, setStatus, AnalysingVial.DontCare);
    }


    /// <summary>
    /// Updates one slot after a presence change and returns the new status, or unknown for a slot
    /// number outside 1–16. IsReady and IsAnalying return at once and also update the snapshot. An
    /// empty slot becomes NoVial. A present batch vial becomes Ready or Vial from its pending
    /// analyses. A present free slot becomes a batch vial in Vial state while the reagent rack is
    /// in.
    /// </summary>
    internal VialStatusEnum SetVial(int vial, bool isEmpty, bool setStatus, AnalysingVial analysingVial)
    {
      VialStatusEnum theStatus = VialStatusEnum.unknown;
      VialStatus aVial = this.GetVialStatusComponent(vial);
      if (aVial != null)
      {
        if (analysingVial == AnalysingVial.IsReady)
        {
            aVial.Status = VialStatusEnum.Ready;
            this.vialSettingsAtEntry[aVial.VialNr-1].Status = VialStatusEnum.Ready;
            return VialStatusEnum.Ready;
        }
        if (analysingVial == AnalysingVial.IsAnalying)
        {
            aVial.Status = VialStatusEnum.Analysing;
            this.vialSettingsAtEntry[aVial.VialNr-1].Status = VialStatusEnum.Analysing;
            return VialStatusEnum.Analysing;
        }

        if(isEmpty)
        {
            // An empty slot that was unknown or hidden loses its batch flag if it had one and is
            // hidden otherwise; a visible known slot only changes status.
            if(aVial.Status == VialStatusEnum.unknown || !aVial.Visible)
            {
                aVial.Status = VialStatusEnum.NoVial;
                if(aVial.BatchVial)
                {
                    aVial.BatchVial = false;
                }
                else
                {
                    aVial.Visible = false;
                }
            }
            else
            {
                aVial.Status = VialStatusEnum.NoVial;
            }
            theStatus = VialStatusEnum.NoVial;
            frmInitial.formStatus.SetVialStatus(vial, VialStatusEnum.NoVial); 
        }
        else if(aVial.Visible && aVial.BatchVial)
        {
            // AnalyzedVials returns one flag per slot, indexed by slot number minus one.
            bool[] analysedVials = frmInitial.theIViewController.AnalyzedVials(true);
            if(analysedVials[vial-1] && ! setStatus)
            {
                //Already analysed, continue.
                theStatus = VialStatusEnum.Ready;
                aVial.Status = VialStatusEnum.Ready;
                if (setStatus)
                  frmInitial.formStatus.SetVialStatus(vial, VialStatusEnum.Ready);
            }
            else if(setStatus)
            {
                // With setStatus, a vial with analyses still commanded is Vial; one with none is
                // Ready.
                string analyteString = GetAnalyseString(aVial);
                if (analyteString != "")
                {
                  theStatus = VialStatusEnum.Vial;
                }
                else
                {
                  theStatus = VialStatusEnum.Ready;
                }
                aVial.Status = theStatus;
                frmInitial.formStatus.SetVialStatus(vial, theStatus);
                
            }
        }
        else
        {
          // A visible free slot is added to the batch only while the reagent rack holder is not
          // ejected; anything else becomes unknown.
          if (aVial.Visible && aVial.Position == 0 && !frmInitial.theIViewController.RackHolderIsEjected(RackModule.Reagent))
          {
            aVial.BatchVial = true;
            theStatus = VialStatusEnum.Vial;
          }
          else
          {
            theStatus = VialStatusEnum.unknown;
          }
          aVial.Status = theStatus;
          if (setStatus)
          {
            frmInitial.formStatus.SetVialStatus(vial, theStatus);
          }
        }
      }
      return theStatus;
    }

    /// <summary>
    /// Finds active vial admissions that match filled vials and updates their vial location
    /// </summary>
    private void ReassignVialsForActiveAdmissions()
    {
      ArrayList vials = new ArrayList();
      foreach (PatientAdmission pa in this.frmInitial.theIViewController.GetActiveAdmissions())
      {
        for (int i = 1; i <= 8; i++)
        {
          if (this.frmInitial.formPatient.theRegisteredPatients[i-1] != null &&
              pa.PatientID.Equals(((Patient)this.frmInitial.formPatient.theRegisteredPatients[i-1]).PatientID))
          {
            /// find vial locations for this patient admission
            vials.Clear();
            for (int j = 1; j <= FormPatient.NR_OF_VIALS; j++)
            {
              if (this.GetVial(j).Position == i)
              {
                vials.Add(j);
              }
            }
            /// reassign vial locations for admission
            this.frmInitial.theIViewController.ReassignVialLocations(pa, (int[])vials.ToArray(typeof(int)));
          }
        }
      }
    }

    /// <summary>
    /// Locks or unlocks all editors while the rack is out.
    /// </summary>
    private void UserInput(bool enabled)
    {
      this.txtVialID.Enabled = enabled;
      this.cboxCatheter.Enabled = enabled;
      this.cboxPatient.Enabled = enabled;
      this.dtPick.Enabled = enabled;
      this.tboxInterval.Enabled = enabled;
      this.tboxTime.Enabled = enabled;
      this.pnlReagentIndicators.Enabled = enabled;
    }

    /// <summary>
    /// Commits the batch to the controller before the rack opens. Batch vials are unblocked and
    /// their catheter, time, ID, operator and position are written; other slots are blocked, and
    /// free ones have their patient position reset to 0.
    /// </summary>
    private void FixVialPositions()
    {
      this.ReassignVialsForActiveAdmissions();
      /// For all new vials write parameters to IViewController
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        VialStatus aVial = GetVial(i);
        if (aVial.BatchVial)
        {
          frmInitial.theIViewController.SetVialPositionBlocked(i, false);
          frmInitial.theIViewController.SetCatheterLocation((UInt32)i, aVial.Catheter);
          frmInitial.theIViewController.SetSampleDateTime(i, aVial.VialDateTime);
          frmInitial.theIViewController.SetVialID(i, aVial.VialID);
          frmInitial.theIViewController.SetOperatorIdentity(i + 1, CLIA.GetLastUser(AuthorizeCathegory.BatchSamplesRunApplication));
          frmInitial.formStatus.SetVialPatientPosition(i, aVial.Position);
          frmInitial.formStatus.SetVialCatheterLocation(i, aVial.Catheter);
        }
        else
        {
          /// Block the vials that are not batch vials
          frmInitial.theIViewController.SetVialPositionBlocked(i, true);
          if (aVial.Position == 0)
          {
            frmInitial.formStatus.SetVialPatientPosition(i, 0);
          }
        }
      }
    }
    /// <summary>
    /// Buttons are disabled during the rack command and enabled again afterwards. Nothing is done
    /// while the reagent rack holder is ejected; otherwise positions are committed, the rack opens,
    /// and editing is locked.
    /// </summary>
    private void btnVialsOut_Click(object sender, EventArgs e)
    {
      this.EnableButtons(false);
      if (!(frmInitial.theIViewController.RackHolderIsEjected(RackModule.Reagent)))
      {
        this.FixVialPositions();
        frmInitial.theIViewController.OpenVialRack();
        this.UserInput(false);
        this.RackStatus(true);
        this.btnVialsOut.Visible = false;
      }
      this.EnableButtons(true);
    }

    /// <summary>
    /// After the branch, btnOK is made visible whichever value is passed, so only btnVialsOut's
    /// visibility depends on rackIsOut.
    /// </summary>
    public void RackStatus(bool rackIsOut)
    {
      if (rackIsOut)
      {
        this.btnOK.Visible = true;
        this.btnVialsOut.Visible = false;
      }
      else
      {
        this.btnOK.Visible = false;
        this.btnVialsOut.Visible = true;
      }
      this.btnOK.Visible = true;
    }

    /// <summary>
    /// Indicator numbers 1–6 follow the designer's field names; any other number gives null.
    /// </summary>
    private ReagentVialStatus GetReagentVialStatus(int reagentNr)
    {
      switch (reagentNr)
      {
        case 1: return this.reagentVialStatus1;
        case 2: return this.reagentVialStatus2;
        case 3: return this.reagentVialStatus3;
        case 4: return this.reagentVialStatus4;
        case 5: return this.reagentVialStatus5;
        case 6: return this.reagentVialStatus6;

        default: return null;
      }
    }

    /// <summary>
    /// Builds a comma-separated list of the commanded analyses from localized strings. Each key is
    /// "str" plus the first three letters of the analyte code in upper case, with Glutamate mapped
    /// to "strGLT". E.g. Glucose and Lactate selected gives the strings for strGLU and strLAC
    /// joined by ", "; the result is empty when none are selected.
    /// </summary>
    private string GetAnalyseString(VialStatus theVial)
    {
      string ret = "";
      bool analyseCommanded = false;
      ReagentVialStatus rvs;
      bool firstTimeInLoop = true;
      string resourceString;
      
      for (int i = 1; i <= 6; i++)
      {
        rvs = this.GetReagentVialStatus(i);
        if (rvs.AnalyteCode != null)
        {
          analyseCommanded = frmInitial.theIViewController.GetAnalyseForAnalyte(theVial.VialNr, rvs.AnalyteCode);

          if (analyseCommanded)
          {
            if (rvs.AnalyteCode.Equals("Glutamate"))
            {
              resourceString = String.Format("strGLT");
            }
            else
            {
              resourceString = String.Format("str{0}",rvs.AnalyteCode.ToUpper().Substring(0,3));
            }
            if (firstTimeInLoop)
            {
              ret = frmInitial.LocRM.GetString(resourceString);
              firstTimeInLoop = false;
            }
            else
            {
              ret = ret + ", " + frmInitial.LocRM.GetString(resourceString);
            }
          }
        }
      }
      return ret;
    }

    private void EnableButtons(bool enable)
    {
      this.btnVialsOut.Enabled = enable;
      this.btnOK.Enabled = enable;
      this.btnCheckBatch.Enabled = enable;
      this.btnCancel.Enabled = enable;
      this.btnClear.Enabled = enable;
    }

    /// <summary>
    /// Hides the instructions and lists one line per batch vial as number, patient, catheter, date
    /// and time, then vial ID and analyses in brackets, leaving out the ID when it is blank. The
    /// buttons stay disabled until the list is closed.
    /// </summary>
    private void btnCheckBatch_Click(object sender, EventArgs e)
    {
      this.EnableButtons(false);
      this.pnlInstructions.Visible = false;
      string analyteString = "";
      this.lbCheckList.Items.Clear();
      this.lbCheckList.Items.Add(frmInitial.LocRM.GetString("strCheckList"));
      VialStatus vial;
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        vial = GetVial(i);
        analyteString = GetAnalyseString(vial);
        if (vial.BatchVial)
        {
          if (vial.VialID != "")
            this.lbCheckList.Items.Add(String.Format("{0}: {1}, {2}, {3} {4} ({5}, {6})",
              vial.VialNr, vial.Name, vial.Catheter, vial.VialDateTime.ToShortDateString(),
              vial.VialDateTime.ToString(global::MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat), vial.VialID, analyteString));
          else
            this.lbCheckList.Items.Add(String.Format("{0}: {1}, {2}, {3} {4} ({5})",
                vial.VialNr, vial.Name, vial.Catheter, vial.VialDateTime.ToShortDateString(),
              vial.VialDateTime.ToString(global::MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat), analyteString));

        }
      }
      // The close button sits 4 pixels above the list's bottom edge.
      this.btnCloseCheckList.Top = this.lbCheckList.Top + this.lbCheckList.Height - this.btnCloseCheckList.Height - 4;
      this.lbCheckList.BringToFront();
      this.lbCheckList.Show();
      this.btnCloseCheckList.BringToFront();
      this.btnCloseCheckList.Show();
    }
    private void lbCheckList_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Returns the lowest-numbered batch vial, or null if there is none.
    /// </summary>
    private VialStatus GetFirstBatchVial()
    {
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        VialStatus vs = GetVial(i);
        if (vs.BatchVial)
        {
          return vs;
        }
      }
      return null;
    }
    /// <summary>
    /// Compares slot numbers instead of taking the last match, because pnlVials holds the vial
    /// controls in designer order (11, 10, 6, …), not in number order.
    /// </summary>
    private VialStatus GetLastBatchVial()
    {
      VialStatus last = null;
      foreach (Control C in this.pnlVials.Controls)
      {
        if (C is VialStatus)
        {
          VialStatus vs = (VialStatus)C;
          if (vs.BatchVial)
          {
            if (last == null)
            {
              last = vs;
            }
            else
            {
              if (vs.VialNr > last.VialNr)
              { last = vs; }
            }
          }
        }
      }
      return last;
    }
    /// <summary>
    /// The ID is stored into the selected vial as it is typed; with no selection, the text is not
    /// stored.
    /// </summary>
    private void txtVialID_TextChanged(object sender, EventArgs e)
    {
      if (this.step1Vial != null)
      {
        this.step1Vial.VialID = this.txtVialID.Text;
      }
    }

    /// <summary>
    /// Takes the date from the picker and keeps the vial's time of day, so a vial at 14:30 moved to
    /// another day stays at 14:30.
    /// </summary>
    private void dtPick_ValueChanged(object sender, EventArgs e)
    {
      if (this.step1Vial != null)
      {
        this.step1Vial.VialDateTime = this.dtPick.Value.Date + this.step1Vial.VialDateTime.TimeOfDay;
      }
    }
    /// <summary>
    /// Restores the buttons and instructions that btnCheckBatch_Click disabled or hid.
    /// </summary>
    private void btnCloseCheckList_Click(object sender, EventArgs e)
    {
      this.EnableButtons(true);
      this.pnlInstructions.Visible = true;
      this.btnCloseCheckList.Hide();
      lbCheckList.Hide();
      this.btnCloseCheckList.Hide();
    }
    /// <summary>
    /// Returns to the actions dialog and re-enables the status tab. The form is hidden rather than
    /// closed, so RestoreDialog can show it again with its state intact.
    /// </summary>
    private void DoClose()
    {
      frmInitial.SetLastDialog(DialogForm.DialogFormActions);
      frmInitial.DoShow(DialogForm.DialogFormActions);
      frmInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditActions);
      this.Hide();
    }
    /// <summary>
    /// If the sample rack is ejected it is closed. Otherwise the pending reagent-rack open is
    /// cancelled, and if that reports false the pending vial-rack open is cancelled instead; either
    /// way the actions dialog is recorded as the one to return to.
    /// </summary>
    private void CloseRack()
    {
      if (frmInitial.theIViewController.RackHolderIsEjected(RackModule.SAMPLE_RACK))
      {
        frmInitial.theIViewController.CloseVialRack();
      }
      else
      {
        if (frmInitial.theIViewController.CancelOpenReagentRack())
        {
          frmInitial.formStatus.LastRackHolderOutDialog = DialogForm.DialogFormActions;
        }
        else
        {
          frmInitial.theIViewController.CancelOpenVialRack();
          frmInitial.formStatus.LastRackHolderOutDialog = DialogForm.DialogFormActions;
        }
      }
    }
    /// <summary>
    /// Copies the snapshot back only for visible slots; hidden patient-owned slots were never
    /// editable here. No controller writes are made, unlike OK.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      VialStatus aVial;
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        aVial = GetVial(i);
        if (aVial != null)
        {
          if (aVial.Visible)
          {
            frmInitial.formStatus.CopyToStatusVials(this.vialSettingsAtEntry[i - 1], i);
          }
        }
      }
      CloseRack();
      this.UserInput(true); 
      btnVialsOut.Text = frmInitial.LocRM.GetString("strVialsOut");
      this.DoClose();  
    }

    /// <summary>
    /// After confirmation, every batch vial is reset to a free, visible, blank slot. If any of them
    /// held a known vial status, the rack path is taken so the rack opens; otherwise the positions
    /// are only committed. The range fill and arrow are cleared in both cases.
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e)
    {
      if (FormYesNo.ShowDialog(frmInitial.LocRM.GetString("strClearBatch"), MessageBoxButtons.YesNo) != DialogResult.Yes)
      {
        return;
      }
      VialStatus aVial;
      VialStatus firstVial = null;
      bool doFix = false;
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        aVial = GetVialStatusComponent(i);
        if (aVial.BatchVial)
        {
          aVial.Position = 0;
          aVial.BatchVial = false;
          aVial.Visible = true;
          aVial.Catheter = "";
          aVial.Name = "";
          if (aVial.Status != VialStatusEnum.unknown && aVial.Status != VialStatusEnum.NoVial)
          {
            doFix = true;
          }
          if (firstVial == null)
            firstVial = aVial;
        }
      }
      this.cboxCatheter.SelectedIndex = -1;
      this.cboxPatient.SelectedIndex = -1;
      this.txtVialID.Text = "";
      if (doFix)
      {
        btnVialsOut_Click(sender, e);
      }
      else
      {
        FixVialPositions();
      }
      picArrow.Visible = false;
      this.propagateNextClick = false;
      ReassignVialsForActiveAdmissions();
    }

    /// <summary>
    /// Changes only slots with no vial present, switching Urea off when blocking and on otherwise.
    /// </summary>
    private void BlockUrea(bool doBlock)
    {
      VialStatus aVial;
      for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
      {
        aVial = GetVial(i);
        if (aVial != null)
        {
          if (aVial.Status == VialStatusEnum.NoVial)
          {
            /// Setting Analyse for Urea will set vial status. 
            frmInitial.theIViewController.SetAnalyseForAnalyte(i, "Urea", !doBlock);
          }
        }
      }
    }

    /// <summary>
    /// In 12-hour mode, stepping between 11 and 12 flips AM/PM: 11 AM up to 12 gives 12 PM, and 12
    /// PM down to 11 gives 11 AM. Rolling over between 12 and 1 leaves AM/PM unchanged.
    /// </summary>
    private void udHours_ValueChanged(object sender, EventArgs e)
    {
      if (FormInitial.theAMstring != "")
      {
        switch ((int)this.LastHourValue)
        {
          case 11:
            {
              if (this.udHours.Value == 12)
              {
                if (this.rbAM.Checked)
                {
                  this.rbPM.Checked = true;
                }
                else
                {
                  this.rbAM.Checked = true;
                }
              }
              break;
            }
          case 12:
            {
              if (this.udHours.Value == 11)
              {
                if (this.rbAM.Checked)
                {
                  this.rbPM.Checked = true;
                }
                else
                {
                  this.rbAM.Checked = true;
                }
              }
              break;
            }
        }
      }
      this.LastHourValue = this.udHours.Value;
    }

    #region IForscusForms Members

    /// <summary>
    /// Stops status messages from showing over this dialog, records it as the last one, and picks
    /// the vial-type picture from the configured microvial type. An unlisted type leaves the
    /// picture unchanged.
    /// </summary>
    public void OnShowForm()
    {
      frmInitial.ActivateStatusMessages(false);
      frmInitial.SetLastDialog(DialogForm.DialogFormBatchNew);
      if (this.imageList1.Images.Count > 11)
      {
        switch (IscusParameters.MicrovialType)
        {
          case "MicroVial": { this.pBoxVialType.Image = null; break; }
          case "Chromacol": { this.pBoxVialType.Image = this.imageList1.Images[11]; break; }
          case "ETH": { this.pBoxVialType.Image = this.imageList1.Images[12]; break; }
        }
      }
    }
    /// <summary>
    /// The vial ID box and its label are shown or hidden together.
    /// </summary>
    private void ShowVialID(bool doShow)
    {
      this.txtVialID.Visible = doShow;
      this.lblVialID.Visible = doShow;
    }
    public void RestoreDialog()
    {
      this.Show();
      frmInitial.ActivateStatusMessages(false);
    }

    /// <summary>
    /// Disables the status form and applies the vial-ID setting each time the dialog is activated.
    /// </summary>
    public void Activate()
    {
      frmInitial.FormStatusEnable(false);
      this.ShowVialID(IscusParameters.UseVialID);
    }

    #endregion

    /// <summary>
    /// A tap on the background or a panel commits and hides the time panel, then moves focus to the
    /// check button.
    /// </summary>
    private void FormBatchAnalysesNew_MouseDown(object sender, MouseEventArgs e)
    {
      this.CloseTimePanel(sender,e);
      this.btnCheckBatch.Focus();
    }

    /// <summary>
    /// With the software input panel enabled, the vial ID is not edited in place: focus moves to OK
    /// and the shared input form opens with the label, current ID and dialog header. SIPfor marks
    /// the entry as a batch vial ID.
    /// </summary>
    private void SIPFocusProcessing(object sender)
    {
      if ((IscusParameters.UseSIP))
      {
        this.btnOK.Focus();
        frmInitial.SIPfor = SIPforEnum.VialIDbatch;
        frmInitial.formSIP.labelVialID.Text = this.lblVialID.Text;
        frmInitial.formSIP.tbVialID.Text = this.txtVialID.Text;
        frmInitial.formSIP.lbFunc.Text = this.lblHeader.Text;
        frmInitial.formSIP.lbFunc.Visible = true;
        frmInitial.formSIP.pnVialID.BringToFront();
        frmInitial.formSIP.lbFunc.BringToFront();
        frmInitial.formSIP.btOK.BringToFront();
        frmInitial.formSIP.btCancel.BringToFront();

        frmInitial.formSIP.Show();
        frmInitial.formSIP.tbVialID.Focus();
        frmInitial.formSIP.tbVialID.SelectAll();
      }
    }

    private void txtVialID_GotFocus(object sender, EventArgs e)
    {
      SIPFocusProcessing(sender);
    }

    private void FormBatchAnalysesNew_Click(object sender, EventArgs e)
    {
      this.btnOK.Focus();
    }

    private void FormBatchAnalysesNew_Activated(object sender, EventArgs e)
    {
    }   
  }
}
