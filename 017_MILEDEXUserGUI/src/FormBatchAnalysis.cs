/*
 * Lets the user lay out a batch of up to 24 sample slots, captioned A1 to F4, and give each slot a
 * status, catheter, patient name and date/time. Clicking a slot first frames it and loads its
 * values into the entry fields. Clicking the framed slot again steps its status. When the new
 * status is a vial, the slots back to the nearest earlier vial are filled; when it is no vial, the
 * slots back to the nearest earlier empty slot are emptied. Moving the frame to another slot
 * writes the entry fields back into the slot that was framed. Filled slots get times spaced by the
 * hours/minutes interval, which is read from the shared parameters on load and saved back on
 * close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.UserGUI
{
  /// <summary>
  /// This form represents the batch analysis
  /// </summary>
  public class FormBatchAnalysis : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Panel panel1;
    private MILEDEX.WinCEControls.TransparentPanel transparentPanel1;
    private System.Windows.Forms.Panel panel2;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
    private System.Windows.Forms.Label label1;
    private MILEDEX.WinCEControls.ComboBoxSound comboBoxHours;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label labelA;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private MILEDEX.WinCEControls.TransparentPanel transparentPanel2;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabelName;
    private MILEDEX.WinCEControls.TransparentLabel transparentLabelCatheter;
    public MILEDEX.WinCEControls.ComboBoxSound comboBoxSoundName;
    public MILEDEX.WinCEControls.ComboBoxSound comboBoxSoundCatheter;
    private MILEDEX.WinCEControls.ComboBoxSound comboBoxMinutes;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.Label label16;
    private MILEDEX.WinCEControls.SIPNumUpDown numericUpDownDay;
    private MILEDEX.WinCEControls.SIPNumUpDown numericUpDownMonth;
    private MILEDEX.WinCEControls.SIPNumUpDown numericUpDownYear;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    private MILEDEX.WinCEControls.SIPNumUpDown numericUpDownHours;
    private MILEDEX.WinCEControls.SIPNumUpDown numericUpDownMinutes;
    public MILEDEX.WinCEControls.ColoredButton coloredButtonClose;
    /// <summary>
    /// The 24 slots get their order from their captions, not from the numbers in their field names.
    /// </summary>
    private MILEDEX.WinCEControls.BatchSample BatchSample19;
    private MILEDEX.WinCEControls.BatchSample BatchSample20;
    private MILEDEX.WinCEControls.BatchSample BatchSample21;
    private MILEDEX.WinCEControls.BatchSample BatchSample22;
    private MILEDEX.WinCEControls.BatchSample BatchSample23;
    private MILEDEX.WinCEControls.BatchSample BatchSample24;
    private MILEDEX.WinCEControls.BatchSample BatchSample13;
    private MILEDEX.WinCEControls.BatchSample BatchSample14;
    private MILEDEX.WinCEControls.BatchSample BatchSample15;
    private MILEDEX.WinCEControls.BatchSample BatchSample16;
    private MILEDEX.WinCEControls.BatchSample BatchSample17;
    private MILEDEX.WinCEControls.BatchSample BatchSample18;
    private MILEDEX.WinCEControls.BatchSample BatchSample7;
    private MILEDEX.WinCEControls.BatchSample BatchSample8;
    private MILEDEX.WinCEControls.BatchSample BatchSample9;
    private MILEDEX.WinCEControls.BatchSample BatchSample10;
    private MILEDEX.WinCEControls.BatchSample BatchSample11;
    private MILEDEX.WinCEControls.BatchSample BatchSample12;
    private MILEDEX.WinCEControls.BatchSample BatchSample6;
    private MILEDEX.WinCEControls.BatchSample BatchSample5;
    private MILEDEX.WinCEControls.BatchSample BatchSample4;
    private MILEDEX.WinCEControls.BatchSample BatchSample3;
    private MILEDEX.WinCEControls.BatchSample BatchSample2;
    private MILEDEX.WinCEControls.BatchSample BatchSample1;
    private System.Windows.Forms.Label label17;
    private MILEDEX.WinCEControls.SIPNumUpDown numericUpDownSeconds;
    public MILEDEX.WinCEControls.ColoredButton coloredButtonOpen;

    /// <summary>
    /// The owning form; on close, its parameters form is saved and its actions form is shown again.
    /// </summary>
    FormInitial formInitial;

    public FormBatchAnalysis(FormInitial f)
    {
      
      // This call is required by the Windows Form Designer.
      InitializeComponent();

      formInitial = f;

      // Set up vial status event
      foreach( Control c in transparentPanel1.Controls )
        if( c is WinCEControls.VialStatus ) {
          // This loop runs after InitializeComponent, so the panel's slots already exist. Only
          // controls that sit directly in transparentPanel1 and are VialStatus controls get the
          // handler.
          c.Click += new System.EventHandler(vialStatus_Click);
        }      
    }

    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormBatchAnalysis));
      this.panel1 = new System.Windows.Forms.Panel();
      this.label2 = new System.Windows.Forms.Label();
      this.comboBoxMinutes = new MILEDEX.WinCEControls.ComboBoxSound();
      this.comboBoxHours = new MILEDEX.WinCEControls.ComboBoxSound();
      this.label1 = new System.Windows.Forms.Label();
      this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
      this.BatchSample19 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample20 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample21 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample22 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample23 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample24 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample13 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample14 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample15 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample16 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample17 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample18 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample7 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample8 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample9 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample10 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample11 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample12 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample6 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample5 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample4 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample3 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample2 = new MILEDEX.WinCEControls.BatchSample();
      this.BatchSample1 = new MILEDEX.WinCEControls.BatchSample();
      this.panel2 = new System.Windows.Forms.Panel();
      this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
      this.labelA = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.transparentPanel2 = new MILEDEX.WinCEControls.TransparentPanel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.numericUpDownDay = new MILEDEX.WinCEControls.SIPNumUpDown();
      this.numericUpDownMonth = new MILEDEX.WinCEControls.SIPNumUpDown();
      this.numericUpDownYear = new MILEDEX.WinCEControls.SIPNumUpDown();
      this.label12 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.panel4 = new System.Windows.Forms.Panel();
      this.label15 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.numericUpDownHours = new MILEDEX.WinCEControls.SIPNumUpDown();
      this.numericUpDownMinutes = new MILEDEX.WinCEControls.SIPNumUpDown();
      this.numericUpDownSeconds = new MILEDEX.WinCEControls.SIPNumUpDown();
      this.comboBoxSoundCatheter = new MILEDEX.WinCEControls.ComboBoxSound();
      this.comboBoxSoundName = new MILEDEX.WinCEControls.ComboBoxSound();
      this.transparentLabelCatheter = new MILEDEX.WinCEControls.TransparentLabel();
      this.transparentLabelName = new MILEDEX.WinCEControls.TransparentLabel();
      this.coloredButtonClose = new MILEDEX.WinCEControls.ColoredButton();
      this.coloredButtonOpen = new MILEDEX.WinCEControls.ColoredButton();
      this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.comboBoxMinutes);
      this.panel1.Controls.Add(this.comboBoxHours);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
      this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
      this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
      this.panel1.Text = resources.GetString("panel1.Text");
      this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
      this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
      this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
      this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
      this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
      this.label2.Text = resources.GetString("label2.Text");
      this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
      this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
      this.comboBoxMinutes.Enabled = ((bool)(resources.GetObject("comboBoxMinutes.Enabled")));
      this.comboBoxMinutes.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxMinutes.Font")));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource1"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource2"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource3"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource4"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource5"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource6"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource7"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource8"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource9"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource10"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource11"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource12"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource13"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource14"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource15"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource16"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource17"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource18"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource19"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource20"))));
      this.comboBoxMinutes.Items.Add(((string)(resources.GetObject("resource21"))));
      this.comboBoxMinutes.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxMinutes.Location")));
      this.comboBoxMinutes.Silent = false;
      this.comboBoxMinutes.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxMinutes.Size")));
      this.comboBoxMinutes.Text = resources.GetString("comboBoxMinutes.Text");
      this.comboBoxMinutes.Visible = ((bool)(resources.GetObject("comboBoxMinutes.Visible")));
      this.comboBoxMinutes.SelectedIndexChanged += new System.EventHandler(this.comboBoxMinutes_SelectedIndexChanged);
      this.comboBoxHours.Enabled = ((bool)(resources.GetObject("comboBoxHours.Enabled")));
      this.comboBoxHours.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxHours.Font")));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource22"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource23"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource24"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource25"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource26"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource27"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource28"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource29"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource30"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource31"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource32"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource33"))));
      this.comboBoxHours.Items.Add(((string)(resources.GetObject("resource34"))));
      this.comboBoxHours.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxHours.Location")));
      this.comboBoxHours.Silent = false;
      this.comboBoxHours.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxHours.Size")));
      this.comboBoxHours.Text = resources.GetString("comboBoxHours.Text");
      this.comboBoxHours.Visible = ((bool)(resources.GetObject("comboBoxHours.Visible")));
      this.comboBoxHours.SelectedIndexChanged += new System.EventHandler(this.comboBoxHours_SelectedIndexChanged);
      this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
      this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
      this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
      this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
      this.label1.Text = resources.GetString("label1.Text");
      this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
      this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
      this.transparentPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.transparentPanel1.Controls.Add(this.BatchSample19);
      this.transparentPanel1.Controls.Add(this.BatchSample20);
      this.transparentPanel1.Controls.Add(this.BatchSample21);
      this.transparentPanel1.Controls.Add(this.BatchSample22);
      this.transparentPanel1.Controls.Add(this.BatchSample23);
      this.transparentPanel1.Controls.Add(this.BatchSample24);
      this.transparentPanel1.Controls.Add(this.BatchSample13);
      this.transparentPanel1.Controls.Add(this.BatchSample14);
      this.transparentPanel1.Controls.Add(this.BatchSample15);
      this.transparentPanel1.Controls.Add(this.BatchSample16);
      this.transparentPanel1.Controls.Add(this.BatchSample17);
      this.transparentPanel1.Controls.Add(this.BatchSample18);
      this.transparentPanel1.Controls.Add(this.BatchSample7);
      this.transparentPanel1.Controls.Add(this.BatchSample8);
      this.transparentPanel1.Controls.Add(this.BatchSample9);
      this.transparentPanel1.Controls.Add(this.BatchSample10);
      this.transparentPanel1.Controls.Add(this.BatchSample11);
      this.transparentPanel1.Controls.Add(this.BatchSample12);
      this.transparentPanel1.Controls.Add(this.BatchSample6);
      this.transparentPanel1.Controls.Add(this.BatchSample5);
      this.transparentPanel1.Controls.Add(this.BatchSample4);
      this.transparentPanel1.Controls.Add(this.BatchSample3);
      this.transparentPanel1.Controls.Add(this.BatchSample2);
      this.transparentPanel1.Controls.Add(this.BatchSample1);
      this.transparentPanel1.Enabled = ((bool)(resources.GetObject("transparentPanel1.Enabled")));
      this.transparentPanel1.Framed = true;
      this.transparentPanel1.Location = ((System.Drawing.Point)(resources.GetObject("transparentPanel1.Location")));
      this.transparentPanel1.Size = ((System.Drawing.Size)(resources.GetObject("transparentPanel1.Size")));
      this.transparentPanel1.Text = resources.GetString("transparentPanel1.Text");
      this.transparentPanel1.Transparent = false;
      this.transparentPanel1.Visible = ((bool)(resources.GetObject("transparentPanel1.Visible")));
      this.BatchSample19.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample19.Blink = false;
      this.BatchSample19.Caption = "A4";
      this.BatchSample19.Catheter = null;
      this.BatchSample19.Enabled = ((bool)(resources.GetObject("BatchSample19.Enabled")));
      this.BatchSample19.Framed = false;
      this.BatchSample19.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample19.Location")));
      this.BatchSample19.PatientName = null;
      this.BatchSample19.Silent = false;
      this.BatchSample19.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample19.Size")));
      this.BatchSample19.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample19.Text = resources.GetString("BatchSample19.Text");
      this.BatchSample19.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample19.theDateTime")));
      this.BatchSample19.Visible = ((bool)(resources.GetObject("BatchSample19.Visible")));
      this.BatchSample20.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample20.Blink = false;
      this.BatchSample20.Caption = "B4";
      this.BatchSample20.Catheter = null;
      this.BatchSample20.Enabled = ((bool)(resources.GetObject("BatchSample20.Enabled")));
      this.BatchSample20.Framed = false;
      this.BatchSample20.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample20.Location")));
      this.BatchSample20.PatientName = null;
      this.BatchSample20.Silent = false;
      this.BatchSample20.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample20.Size")));
      this.BatchSample20.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample20.Text = resources.GetString("BatchSample20.Text");
      this.BatchSample20.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample20.theDateTime")));
      this.BatchSample20.Visible = ((bool)(resources.GetObject("BatchSample20.Visible")));
      this.BatchSample21.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample21.Blink = false;
      this.BatchSample21.Caption = "C4";
      this.BatchSample21.Catheter = null;
      this.BatchSample21.Enabled = ((bool)(resources.GetObject("BatchSample21.Enabled")));
      this.BatchSample21.Framed = false;
      this.BatchSample21.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample21.Location")));
      this.BatchSample21.PatientName = null;
      this.BatchSample21.Silent = false;
      this.BatchSample21.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample21.Size")));
      this.BatchSample21.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample21.Text = resources.GetString("BatchSample21.Text");
      this.BatchSample21.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample21.theDateTime")));
      this.BatchSample21.Visible = ((bool)(resources.GetObject("BatchSample21.Visible")));
      this.BatchSample22.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample22.Blink = false;
      this.BatchSample22.Caption = "D4";
      this.BatchSample22.Catheter = null;
      this.BatchSample22.Enabled = ((bool)(resources.GetObject("BatchSample22.Enabled")));
      this.BatchSample22.Framed = false;
      this.BatchSample22.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample22.Location")));
      this.BatchSample22.PatientName = null;
      this.BatchSample22.Silent = false;
      this.BatchSample22.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample22.Size")));
      this.BatchSample22.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample22.Text = resources.GetString("BatchSample22.Text");
      this.BatchSample22.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample22.theDateTime")));
      this.BatchSample22.Visible = ((bool)(resources.GetObject("BatchSample22.Visible")));
      this.BatchSample23.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample23.Blink = false;
      this.BatchSample23.Caption = "E4";
      this.BatchSample23.Catheter = null;
      this.BatchSample23.Enabled = ((bool)(resources.GetObject("BatchSample23.Enabled")));
      this.BatchSample23.Framed = false;
      this.BatchSample23.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample23.Location")));
      this.BatchSample23.PatientName = null;
      this.BatchSample23.Silent = false;
      this.BatchSample23.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample23.Size")));
      this.BatchSample23.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample23.Text = resources.GetString("BatchSample23.Text");
      this.BatchSample23.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample23.theDateTime")));
      this.BatchSample23.Visible = ((bool)(resources.GetObject("BatchSample23.Visible")));
      this.BatchSample24.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample24.Blink = false;
      this.BatchSample24.Caption = "F4";
      this.BatchSample24.Catheter = null;
      this.BatchSample24.Enabled = ((bool)(resources.GetObject("BatchSample24.Enabled")));
      this.BatchSample24.Framed = false;
      this.BatchSample24.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample24.Location")));
      this.BatchSample24.PatientName = null;
      this.BatchSample24.Silent = false;
      this.BatchSample24.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample24.Size")));
      this.BatchSample24.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample24.Text = resources.GetString("BatchSample24.Text");
      this.BatchSample24.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample24.theDateTime")));
      this.BatchSample24.Visible = ((bool)(resources.GetObject("BatchSample24.Visible")));
      this.BatchSample13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample13.Blink = false;
      this.BatchSample13.Caption = "A3";
      this.BatchSample13.Catheter = null;
      this.BatchSample13.Enabled = ((bool)(resources.GetObject("BatchSample13.Enabled")));
      this.BatchSample13.Framed = false;
      this.BatchSample13.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample13.Location")));
      this.BatchSample13.PatientName = null;
      this.BatchSample13.Silent = false;
      this.BatchSample13.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample13.Size")));
      this.BatchSample13.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample13.Text = resources.GetString("BatchSample13.Text");
      this.BatchSample13.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample13.theDateTime")));
      this.BatchSample13.Visible = ((bool)(resources.GetObject("BatchSample13.Visible")));
      this.BatchSample14.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample14.Blink = false;
      this.BatchSample14.Caption = "B3";
      this.BatchSample14.Catheter = null;
      this.BatchSample14.Enabled = ((bool)(resources.GetObject("BatchSample14.Enabled")));
      this.BatchSample14.Framed = false;
      this.BatchSample14.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample14.Location")));
      this.BatchSample14.PatientName = null;
      this.BatchSample14.Silent = false;
      this.BatchSample14.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample14.Size")));
      this.BatchSample14.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample14.Text = resources.GetString("BatchSample14.Text");
      this.BatchSample14.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample14.theDateTime")));
      this.BatchSample14.Visible = ((bool)(resources.GetObject("BatchSample14.Visible")));
      this.BatchSample15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample15.Blink = false;
      this.BatchSample15.Caption = "C3";
      this.BatchSample15.Catheter = null;
      this.BatchSample15.Enabled = ((bool)(resources.GetObject("BatchSample15.Enabled")));
      this.BatchSample15.Framed = false;
      this.BatchSample15.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample15.Location")));
      this.BatchSample15.PatientName = null;
      this.BatchSample15.Silent = false;
      this.BatchSample15.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample15.Size")));
      this.BatchSample15.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample15.Text = resources.GetString("BatchSample15.Text");
      this.BatchSample15.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample15.theDateTime")));
      this.BatchSample15.Visible = ((bool)(resources.GetObject("BatchSample15.Visible")));
      this.BatchSample16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample16.Blink = false;
      this.BatchSample16.Caption = "D3";
      this.BatchSample16.Catheter = null;
      this.BatchSample16.Enabled = ((bool)(resources.GetObject("BatchSample16.Enabled")));
      this.BatchSample16.Framed = false;
      this.BatchSample16.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample16.Location")));
      this.BatchSample16.PatientName = null;
      this.BatchSample16.Silent = false;
      this.BatchSample16.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample16.Size")));
      this.BatchSample16.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample16.Text = resources.GetString("BatchSample16.Text");
      this.BatchSample16.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample16.theDateTime")));
      this.BatchSample16.Visible = ((bool)(resources.GetObject("BatchSample16.Visible")));
      this.BatchSample17.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample17.Blink = false;
      this.BatchSample17.Caption = "E3";
      this.BatchSample17.Catheter = null;
      this.BatchSample17.Enabled = ((bool)(resources.GetObject("BatchSample17.Enabled")));
      this.BatchSample17.Framed = false;
      this.BatchSample17.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample17.Location")));
      this.BatchSample17.PatientName = null;
      this.BatchSample17.Silent = false;
      this.BatchSample17.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample17.Size")));
      this.BatchSample17.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample17.Text = resources.GetString("BatchSample17.Text");
      this.BatchSample17.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample17.theDateTime")));
      this.BatchSample17.Visible = ((bool)(resources.GetObject("BatchSample17.Visible")));
      this.BatchSample18.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample18.Blink = false;
      this.BatchSample18.Caption = "F3";
      this.BatchSample18.Catheter = null;
      this.BatchSample18.Enabled = ((bool)(resources.GetObject("BatchSample18.Enabled")));
      this.BatchSample18.Framed = false;
      this.BatchSample18.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample18.Location")));
      this.BatchSample18.PatientName = null;
      this.BatchSample18.Silent = false;
      this.BatchSample18.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample18.Size")));
      this.BatchSample18.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample18.Text = resources.GetString("BatchSample18.Text");
      this.BatchSample18.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample18.theDateTime")));
      this.BatchSample18.Visible = ((bool)(resources.GetObject("BatchSample18.Visible")));
      this.BatchSample7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample7.Blink = false;
      this.BatchSample7.Caption = "A2";
      this.BatchSample7.Catheter = null;
      this.BatchSample7.Enabled = ((bool)(resources.GetObject("BatchSample7.Enabled")));
      this.BatchSample7.Framed = false;
      this.BatchSample7.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample7.Location")));
      this.BatchSample7.PatientName = null;
      this.BatchSample7.Silent = false;
      this.BatchSample7.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample7.Size")));
      this.BatchSample7.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample7.Text = resources.GetString("BatchSample7.Text");
      this.BatchSample7.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample7.theDateTime")));
      this.BatchSample7.Visible = ((bool)(resources.GetObject("BatchSample7.Visible")));
      this.BatchSample8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample8.Blink = false;
      this.BatchSample8.Caption = "B2";
      this.BatchSample8.Catheter = null;
      this.BatchSample8.Enabled = ((bool)(resources.GetObject("BatchSample8.Enabled")));
      this.BatchSample8.Framed = false;
      this.BatchSample8.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample8.Location")));
      this.BatchSample8.PatientName = null;
      this.BatchSample8.Silent = false;
      this.BatchSample8.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample8.Size")));
      this.BatchSample8.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample8.Text = resources.GetString("BatchSample8.Text");
      this.BatchSample8.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample8.theDateTime")));
      this.BatchSample8.Visible = ((bool)(resources.GetObject("BatchSample8.Visible")));
      this.BatchSample9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample9.Blink = false;
      this.BatchSample9.Caption = "C2";
      this.BatchSample9.Catheter = null;
      this.BatchSample9.Enabled = ((bool)(resources.GetObject("BatchSample9.Enabled")));
      this.BatchSample9.Framed = false;
      this.BatchSample9.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample9.Location")));
      this.BatchSample9.PatientName = null;
      this.BatchSample9.Silent = false;
      this.BatchSample9.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample9.Size")));
      this.BatchSample9.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample9.Text = resources.GetString("BatchSample9.Text");
      this.BatchSample9.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample9.theDateTime")));
      this.BatchSample9.Visible = ((bool)(resources.GetObject("BatchSample9.Visible")));
      this.BatchSample10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample10.Blink = false;
      this.BatchSample10.Caption = "D2";
      this.BatchSample10.Catheter = null;
      this.BatchSample10.Enabled = ((bool)(resources.GetObject("BatchSample10.Enabled")));
      this.BatchSample10.Framed = false;
      this.BatchSample10.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample10.Location")));
      this.BatchSample10.PatientName = null;
      this.BatchSample10.Silent = false;
      this.BatchSample10.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample10.Size")));
      this.BatchSample10.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample10.Text = resources.GetString("BatchSample10.Text");
      this.BatchSample10.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample10.theDateTime")));
      this.BatchSample10.Visible = ((bool)(resources.GetObject("BatchSample10.Visible")));
      this.BatchSample11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample11.Blink = false;
      this.BatchSample11.Caption = "E2";
      this.BatchSample11.Catheter = null;
      this.BatchSample11.Enabled = ((bool)(resources.GetObject("BatchSample11.Enabled")));
      this.BatchSample11.Framed = false;
      this.BatchSample11.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample11.Location")));
      this.BatchSample11.PatientName = null;
      this.BatchSample11.Silent = false;
      this.BatchSample11.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample11.Size")));
      this.BatchSample11.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample11.Text = resources.GetString("BatchSample11.Text");
      this.BatchSample11.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample11.theDateTime")));
      this.BatchSample11.Visible = ((bool)(resources.GetObject("BatchSample11.Visible")));
      this.BatchSample12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample12.Blink = false;
      this.BatchSample12.Caption = "F2";
      this.BatchSample12.Catheter = null;
      this.BatchSample12.Enabled = ((bool)(resources.GetObject("BatchSample12.Enabled")));
      this.BatchSample12.Framed = false;
      this.BatchSample12.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample12.Location")));
      this.BatchSample12.PatientName = null;
      this.BatchSample12.Silent = false;
      this.BatchSample12.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample12.Size")));
      this.BatchSample12.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample12.Text = resources.GetString("BatchSample12.Text");
      this.BatchSample12.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample12.theDateTime")));
      this.BatchSample12.Visible = ((bool)(resources.GetObject("BatchSample12.Visible")));
      this.BatchSample6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample6.Blink = false;
      this.BatchSample6.Caption = "F1";
      this.BatchSample6.Catheter = null;
      this.BatchSample6.Enabled = ((bool)(resources.GetObject("BatchSample6.Enabled")));
      this.BatchSample6.Framed = false;
      this.BatchSample6.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample6.Location")));
      this.BatchSample6.PatientName = null;
      this.BatchSample6.Silent = false;
      this.BatchSample6.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample6.Size")));
      this.BatchSample6.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample6.Text = resources.GetString("BatchSample6.Text");
      this.BatchSample6.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample6.theDateTime")));
      this.BatchSample6.Visible = ((bool)(resources.GetObject("BatchSample6.Visible")));
      this.BatchSample5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample5.Blink = false;
      this.BatchSample5.Caption = "E1";
      this.BatchSample5.Catheter = "";
      this.BatchSample5.Enabled = ((bool)(resources.GetObject("BatchSample5.Enabled")));
      this.BatchSample5.Framed = false;
      this.BatchSample5.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample5.Location")));
      this.BatchSample5.PatientName = null;
      this.BatchSample5.Silent = false;
      this.BatchSample5.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample5.Size")));
      this.BatchSample5.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample5.Text = resources.GetString("BatchSample5.Text");
      this.BatchSample5.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample5.theDateTime")));
      this.BatchSample5.Visible = ((bool)(resources.GetObject("BatchSample5.Visible")));
      this.BatchSample4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample4.Blink = false;
      this.BatchSample4.Caption = "D1";
      this.BatchSample4.Catheter = null;
      this.BatchSample4.Enabled = ((bool)(resources.GetObject("BatchSample4.Enabled")));
      this.BatchSample4.Framed = false;
      this.BatchSample4.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample4.Location")));
      this.BatchSample4.PatientName = null;
      this.BatchSample4.Silent = false;
      this.BatchSample4.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample4.Size")));
      this.BatchSample4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample4.Text = resources.GetString("BatchSample4.Text");
      this.BatchSample4.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample4.theDateTime")));
      this.BatchSample4.Visible = ((bool)(resources.GetObject("BatchSample4.Visible")));
      this.BatchSample3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample3.Blink = false;
      this.BatchSample3.Caption = "C1";
      this.BatchSample3.Catheter = null;
      this.BatchSample3.Enabled = ((bool)(resources.GetObject("BatchSample3.Enabled")));
      this.BatchSample3.Framed = false;
      this.BatchSample3.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample3.Location")));
      this.BatchSample3.PatientName = null;
      this.BatchSample3.Silent = false;
      this.BatchSample3.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample3.Size")));
      this.BatchSample3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample3.Text = resources.GetString("BatchSample3.Text");
      this.BatchSample3.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample3.theDateTime")));
      this.BatchSample3.Visible = ((bool)(resources.GetObject("BatchSample3.Visible")));
      this.BatchSample2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample2.Blink = false;
      this.BatchSample2.Caption = "B1";
      this.BatchSample2.Catheter = null;
      this.BatchSample2.Enabled = ((bool)(resources.GetObject("BatchSample2.Enabled")));
      this.BatchSample2.Framed = false;
      this.BatchSample2.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample2.Location")));
      this.BatchSample2.PatientName = null;
      this.BatchSample2.Silent = false;
      this.BatchSample2.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample2.Size")));
      this.BatchSample2.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample2.Text = resources.GetString("BatchSample2.Text");
      this.BatchSample2.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample2.theDateTime")));
      this.BatchSample2.Visible = ((bool)(resources.GetObject("BatchSample2.Visible")));
      this.BatchSample1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.BatchSample1.Blink = false;
      this.BatchSample1.Caption = "A1";
      this.BatchSample1.Catheter = null;
      this.BatchSample1.Enabled = ((bool)(resources.GetObject("BatchSample1.Enabled")));
      this.BatchSample1.Framed = false;
      this.BatchSample1.Location = ((System.Drawing.Point)(resources.GetObject("BatchSample1.Location")));
      this.BatchSample1.PatientName = null;
      this.BatchSample1.Silent = false;
      this.BatchSample1.Size = ((System.Drawing.Size)(resources.GetObject("BatchSample1.Size")));
      this.BatchSample1.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
      this.BatchSample1.Text = resources.GetString("BatchSample1.Text");
      this.BatchSample1.theDateTime = ((System.DateTime)(resources.GetObject("BatchSample1.theDateTime")));
      this.BatchSample1.Visible = ((bool)(resources.GetObject("BatchSample1.Visible")));
      this.panel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.panel2.Controls.Add(this.transparentLabel3);
      this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
      this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
      this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
      this.panel2.Text = resources.GetString("panel2.Text");
      this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
      this.transparentLabel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.transparentLabel3.Blink = 0;
      this.transparentLabel3.Enabled = ((bool)(resources.GetObject("transparentLabel3.Enabled")));
      this.transparentLabel3.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabel3.Font")));
      this.transparentLabel3.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabel3.Location")));
      this.transparentLabel3.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabel3.Size")));
      this.transparentLabel3.Text = resources.GetString("transparentLabel3.Text");
      this.transparentLabel3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transparentLabel3.TextAlign")));
      this.transparentLabel3.Transparent = false;
      this.transparentLabel3.Visible = ((bool)(resources.GetObject("transparentLabel3.Visible")));
      this.labelA.Enabled = ((bool)(resources.GetObject("labelA.Enabled")));
      this.labelA.Font = ((System.Drawing.Font)(resources.GetObject("labelA.Font")));
      this.labelA.Location = ((System.Drawing.Point)(resources.GetObject("labelA.Location")));
      this.labelA.Size = ((System.Drawing.Size)(resources.GetObject("labelA.Size")));
      this.labelA.Text = resources.GetString("labelA.Text");
      this.labelA.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelA.TextAlign")));
      this.labelA.Visible = ((bool)(resources.GetObject("labelA.Visible")));
      this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
      this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
      this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
      this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
      this.label3.Text = resources.GetString("label3.Text");
      this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
      this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
      this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
      this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
      this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
      this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
      this.label4.Text = resources.GetString("label4.Text");
      this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
      this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
      this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
      this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
      this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
      this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
      this.label5.Text = resources.GetString("label5.Text");
      this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
      this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
      this.label6.Enabled = ((bool)(resources.GetObject("label6.Enabled")));
      this.label6.Font = ((System.Drawing.Font)(resources.GetObject("label6.Font")));
      this.label6.Location = ((System.Drawing.Point)(resources.GetObject("label6.Location")));
      this.label6.Size = ((System.Drawing.Size)(resources.GetObject("label6.Size")));
      this.label6.Text = resources.GetString("label6.Text");
      this.label6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.TextAlign")));
      this.label6.Visible = ((bool)(resources.GetObject("label6.Visible")));
      this.label7.Enabled = ((bool)(resources.GetObject("label7.Enabled")));
      this.label7.Font = ((System.Drawing.Font)(resources.GetObject("label7.Font")));
      this.label7.Location = ((System.Drawing.Point)(resources.GetObject("label7.Location")));
      this.label7.Size = ((System.Drawing.Size)(resources.GetObject("label7.Size")));
      this.label7.Text = resources.GetString("label7.Text");
      this.label7.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label7.TextAlign")));
      this.label7.Visible = ((bool)(resources.GetObject("label7.Visible")));
      this.label8.Enabled = ((bool)(resources.GetObject("label8.Enabled")));
      this.label8.Font = ((System.Drawing.Font)(resources.GetObject("label8.Font")));
      this.label8.Location = ((System.Drawing.Point)(resources.GetObject("label8.Location")));
      this.label8.Size = ((System.Drawing.Size)(resources.GetObject("label8.Size")));
      this.label8.Text = resources.GetString("label8.Text");
      this.label8.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label8.TextAlign")));
      this.label8.Visible = ((bool)(resources.GetObject("label8.Visible")));
      this.label9.Enabled = ((bool)(resources.GetObject("label9.Enabled")));
      this.label9.Font = ((System.Drawing.Font)(resources.GetObject("label9.Font")));
      this.label9.Location = ((System.Drawing.Point)(resources.GetObject("label9.Location")));
      this.label9.Size = ((System.Drawing.Size)(resources.GetObject("label9.Size")));
      this.label9.Text = resources.GetString("label9.Text");
      this.label9.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label9.TextAlign")));
      this.label9.Visible = ((bool)(resources.GetObject("label9.Visible")));
      this.label10.Enabled = ((bool)(resources.GetObject("label10.Enabled")));
      this.label10.Font = ((System.Drawing.Font)(resources.GetObject("label10.Font")));
      this.label10.Location = ((System.Drawing.Point)(resources.GetObject("label10.Location")));
      this.label10.Size = ((System.Drawing.Size)(resources.GetObject("label10.Size")));
      this.label10.Text = resources.GetString("label10.Text");
      this.label10.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label10.TextAlign")));
      this.label10.Visible = ((bool)(resources.GetObject("label10.Visible")));
      this.label11.Enabled = ((bool)(resources.GetObject("label11.Enabled")));
      this.label11.Font = ((System.Drawing.Font)(resources.GetObject("label11.Font")));
      this.label11.Location = ((System.Drawing.Point)(resources.GetObject("label11.Location")));
      this.label11.Size = ((System.Drawing.Size)(resources.GetObject("label11.Size")));
      this.label11.Text = resources.GetString("label11.Text");
      this.label11.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label11.TextAlign")));
      this.label11.Visible = ((bool)(resources.GetObject("label11.Visible")));
      this.transparentPanel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(212)), ((System.Byte)(244)));
      this.transparentPanel2.Controls.Add(this.panel3);
      this.transparentPanel2.Controls.Add(this.panel4);
      this.transparentPanel2.Controls.Add(this.comboBoxSoundCatheter);
      this.transparentPanel2.Controls.Add(this.comboBoxSoundName);
      this.transparentPanel2.Controls.Add(this.transparentLabelCatheter);
      this.transparentPanel2.Controls.Add(this.transparentLabelName);
      this.transparentPanel2.Enabled = ((bool)(resources.GetObject("transparentPanel2.Enabled")));
      this.transparentPanel2.Framed = true;
      this.transparentPanel2.Location = ((System.Drawing.Point)(resources.GetObject("transparentPanel2.Location")));
      this.transparentPanel2.Size = ((System.Drawing.Size)(resources.GetObject("transparentPanel2.Size")));
      this.transparentPanel2.Text = resources.GetString("transparentPanel2.Text");
      this.transparentPanel2.Transparent = false;
      this.transparentPanel2.Visible = ((bool)(resources.GetObject("transparentPanel2.Visible")));
      this.panel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.panel3.Controls.Add(this.numericUpDownDay);
      this.panel3.Controls.Add(this.numericUpDownMonth);
      this.panel3.Controls.Add(this.numericUpDownYear);
      this.panel3.Controls.Add(this.label12);
      this.panel3.Controls.Add(this.label13);
      this.panel3.Controls.Add(this.label14);
      this.panel3.Enabled = ((bool)(resources.GetObject("panel3.Enabled")));
      this.panel3.Location = ((System.Drawing.Point)(resources.GetObject("panel3.Location")));
      this.panel3.Size = ((System.Drawing.Size)(resources.GetObject("panel3.Size")));
      this.panel3.Text = resources.GetString("panel3.Text");
      this.panel3.Visible = ((bool)(resources.GetObject("panel3.Visible")));
      this.panel3.GotFocus += new System.EventHandler(this.panel3_GotFocus);
      this.numericUpDownDay.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.numericUpDownDay.Enabled = ((bool)(resources.GetObject("numericUpDownDay.Enabled")));
      this.numericUpDownDay.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownDay.Font")));
      this.numericUpDownDay.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownDay.Location")));
      this.numericUpDownDay.Maximum = 31;
      this.numericUpDownDay.MaxLength = 2;
      this.numericUpDownDay.Minimum = 1;
      this.numericUpDownDay.NextControl = null;
      this.numericUpDownDay.ReadOnly = false;
      this.numericUpDownDay.RollOver = true;
      this.numericUpDownDay.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownDay.Size")));
      this.numericUpDownDay.Text = resources.GetString("numericUpDownDay.Text");
      this.numericUpDownDay.theInputPanel = null;
      this.numericUpDownDay.Value = 1;
      this.numericUpDownDay.Visible = ((bool)(resources.GetObject("numericUpDownDay.Visible")));
      this.numericUpDownMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.numericUpDownMonth.Enabled = ((bool)(resources.GetObject("numericUpDownMonth.Enabled")));
      this.numericUpDownMonth.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownMonth.Font")));
      this.numericUpDownMonth.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownMonth.Location")));
      this.numericUpDownMonth.Maximum = 12;
      this.numericUpDownMonth.MaxLength = 2;
      this.numericUpDownMonth.Minimum = 1;
      this.numericUpDownMonth.NextControl = null;
      this.numericUpDownMonth.ReadOnly = false;
      this.numericUpDownMonth.RollOver = true;
      this.numericUpDownMonth.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownMonth.Size")));
      this.numericUpDownMonth.Text = resources.GetString("numericUpDownMonth.Text");
      this.numericUpDownMonth.theInputPanel = null;
      this.numericUpDownMonth.Value = 1;
      this.numericUpDownMonth.Visible = ((bool)(resources.GetObject("numericUpDownMonth.Visible")));
      this.numericUpDownYear.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.numericUpDownYear.Enabled = ((bool)(resources.GetObject("numericUpDownYear.Enabled")));
      this.numericUpDownYear.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownYear.Font")));
      this.numericUpDownYear.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownYear.Location")));
      this.numericUpDownYear.Maximum = 2099;
      this.numericUpDownYear.MaxLength = 4;
      this.numericUpDownYear.Minimum = 2006;
      this.numericUpDownYear.NextControl = null;
      this.numericUpDownYear.ReadOnly = false;
      this.numericUpDownYear.RollOver = false;
      this.numericUpDownYear.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownYear.Size")));
      this.numericUpDownYear.Text = resources.GetString("numericUpDownYear.Text");
      this.numericUpDownYear.theInputPanel = null;
      this.numericUpDownYear.Value = 2006;
      this.numericUpDownYear.Visible = ((bool)(resources.GetObject("numericUpDownYear.Visible")));
      this.label12.Enabled = ((bool)(resources.GetObject("label12.Enabled")));
      this.label12.Font = ((System.Drawing.Font)(resources.GetObject("label12.Font")));
      this.label12.Location = ((System.Drawing.Point)(resources.GetObject("label12.Location")));
      this.label12.Size = ((System.Drawing.Size)(resources.GetObject("label12.Size")));
      this.label12.Text = resources.GetString("label12.Text");
      this.label12.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label12.TextAlign")));
      this.label12.Visible = ((bool)(resources.GetObject("label12.Visible")));
      this.label13.Enabled = ((bool)(resources.GetObject("label13.Enabled")));
      this.label13.Font = ((System.Drawing.Font)(resources.GetObject("label13.Font")));
      this.label13.Location = ((System.Drawing.Point)(resources.GetObject("label13.Location")));
      this.label13.Size = ((System.Drawing.Size)(resources.GetObject("label13.Size")));
      this.label13.Text = resources.GetString("label13.Text");
      this.label13.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label13.TextAlign")));
      this.label13.Visible = ((bool)(resources.GetObject("label13.Visible")));
      this.label14.Enabled = ((bool)(resources.GetObject("label14.Enabled")));
      this.label14.Font = ((System.Drawing.Font)(resources.GetObject("label14.Font")));
      this.label14.Location = ((System.Drawing.Point)(resources.GetObject("label14.Location")));
      this.label14.Size = ((System.Drawing.Size)(resources.GetObject("label14.Size")));
      this.label14.Text = resources.GetString("label14.Text");
      this.label14.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label14.TextAlign")));
      this.label14.Visible = ((bool)(resources.GetObject("label14.Visible")));
      this.panel4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.panel4.Controls.Add(this.label15);
      this.panel4.Controls.Add(this.label16);
      this.panel4.Controls.Add(this.label17);
      this.panel4.Controls.Add(this.numericUpDownHours);
      this.panel4.Controls.Add(this.numericUpDownMinutes);
      this.panel4.Controls.Add(this.numericUpDownSeconds);
      this.panel4.Enabled = ((bool)(resources.GetObject("panel4.Enabled")));
      this.panel4.Location = ((System.Drawing.Point)(resources.GetObject("panel4.Location")));
      this.panel4.Size = ((System.Drawing.Size)(resources.GetObject("panel4.Size")));
      this.panel4.Text = resources.GetString("panel4.Text");
      this.panel4.Visible = ((bool)(resources.GetObject("panel4.Visible")));
      this.label15.Enabled = ((bool)(resources.GetObject("label15.Enabled")));
      this.label15.Font = ((System.Drawing.Font)(resources.GetObject("label15.Font")));
      this.label15.Location = ((System.Drawing.Point)(resources.GetObject("label15.Location")));
      this.label15.Size = ((System.Drawing.Size)(resources.GetObject("label15.Size")));
      this.label15.Text = resources.GetString("label15.Text");
      this.label15.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label15.TextAlign")));
      this.label15.Visible = ((bool)(resources.GetObject("label15.Visible")));
      this.label16.Enabled = ((bool)(resources.GetObject("label16.Enabled")));
      this.label16.Font = ((System.Drawing.Font)(resources.GetObject("label16.Font")));
      this.label16.Location = ((System.Drawing.Point)(resources.GetObject("label16.Location")));
      this.label16.Size = ((System.Drawing.Size)(resources.GetObject("label16.Size")));
      this.label16.Text = resources.GetString("label16.Text");
      this.label16.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label16.TextAlign")));
      this.label16.Visible = ((bool)(resources.GetObject("label16.Visible")));
      this.label17.Enabled = ((bool)(resources.GetObject("label17.Enabled")));
      this.label17.Font = ((System.Drawing.Font)(resources.GetObject("label17.Font")));
      this.label17.Location = ((System.Drawing.Point)(resources.GetObject("label17.Location")));
      this.label17.Size = ((System.Drawing.Size)(resources.GetObject("label17.Size")));
      this.label17.Text = resources.GetString("label17.Text");
      this.label17.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label17.TextAlign")));
      this.label17.Visible = ((bool)(resources.GetObject("label17.Visible")));
      this.numericUpDownHours.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.numericUpDownHours.Enabled = ((bool)(resources.GetObject("numericUpDownHours.Enabled")));
      this.numericUpDownHours.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownHours.Font")));
      this.numericUpDownHours.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownHours.Location")));
      this.numericUpDownHours.Maximum = 23;
      this.numericUpDownHours.MaxLength = 2;
      this.numericUpDownHours.Minimum = 0;
      this.numericUpDownHours.NextControl = null;
      this.numericUpDownHours.ReadOnly = false;
      this.numericUpDownHours.RollOver = true;
      this.numericUpDownHours.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownHours.Size")));
      this.numericUpDownHours.Text = resources.GetString("numericUpDownHours.Text");
      this.numericUpDownHours.theInputPanel = null;
      this.numericUpDownHours.Value = 0;
      this.numericUpDownHours.Visible = ((bool)(resources.GetObject("numericUpDownHours.Visible")));
      this.numericUpDownMinutes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.numericUpDownMinutes.Enabled = ((bool)(resources.GetObject("numericUpDownMinutes.Enabled")));
      this.numericUpDownMinutes.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownMinutes.Font")));
      this.numericUpDownMinutes.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownMinutes.Location")));
      this.numericUpDownMinutes.Maximum = 59;
      this.numericUpDownMinutes.MaxLength = 2;
      this.numericUpDownMinutes.Minimum = 0;
      this.numericUpDownMinutes.NextControl = null;
      this.numericUpDownMinutes.ReadOnly = false;
      this.numericUpDownMinutes.RollOver = true;
      this.numericUpDownMinutes.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownMinutes.Size")));
      this.numericUpDownMinutes.Text = resources.GetString("numericUpDownMinutes.Text");
      this.numericUpDownMinutes.theInputPanel = null;
      this.numericUpDownMinutes.Value = 0;
      this.numericUpDownMinutes.Visible = ((bool)(resources.GetObject("numericUpDownMinutes.Visible")));
      this.numericUpDownSeconds.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.numericUpDownSeconds.Enabled = ((bool)(resources.GetObject("numericUpDownSeconds.Enabled")));
      this.numericUpDownSeconds.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownSeconds.Font")));
      this.numericUpDownSeconds.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownSeconds.Location")));
      this.numericUpDownSeconds.Maximum = 59;
      this.numericUpDownSeconds.MaxLength = 2;
      this.numericUpDownSeconds.Minimum = 0;
      this.numericUpDownSeconds.NextControl = null;
      this.numericUpDownSeconds.ReadOnly = false;
      this.numericUpDownSeconds.RollOver = true;
      this.numericUpDownSeconds.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownSeconds.Size")));
      this.numericUpDownSeconds.Text = resources.GetString("numericUpDownSeconds.Text");
      this.numericUpDownSeconds.theInputPanel = null;
      this.numericUpDownSeconds.Value = 0;
      this.numericUpDownSeconds.Visible = ((bool)(resources.GetObject("numericUpDownSeconds.Visible")));
      this.comboBoxSoundCatheter.Enabled = ((bool)(resources.GetObject("comboBoxSoundCatheter.Enabled")));
      this.comboBoxSoundCatheter.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxSoundCatheter.Font")));
      this.comboBoxSoundCatheter.Items.Add(((string)(resources.GetObject("resource35"))));
      this.comboBoxSoundCatheter.Items.Add(((string)(resources.GetObject("resource36"))));
      this.comboBoxSoundCatheter.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxSoundCatheter.Location")));
      this.comboBoxSoundCatheter.Silent = false;
      this.comboBoxSoundCatheter.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxSoundCatheter.Size")));
      this.comboBoxSoundCatheter.Text = resources.GetString("comboBoxSoundCatheter.Text");
      this.comboBoxSoundCatheter.Visible = ((bool)(resources.GetObject("comboBoxSoundCatheter.Visible")));
      this.comboBoxSoundName.Enabled = ((bool)(resources.GetObject("comboBoxSoundName.Enabled")));
      this.comboBoxSoundName.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxSoundName.Font")));
      this.comboBoxSoundName.Items.Add(((string)(resources.GetObject("resource37"))));
      this.comboBoxSoundName.Items.Add(((string)(resources.GetObject("resource38"))));
      this.comboBoxSoundName.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxSoundName.Location")));
      this.comboBoxSoundName.Silent = false;
      this.comboBoxSoundName.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxSoundName.Size")));
      this.comboBoxSoundName.Text = resources.GetString("comboBoxSoundName.Text");
      this.comboBoxSoundName.Visible = ((bool)(resources.GetObject("comboBoxSoundName.Visible")));
      this.transparentLabelCatheter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(212)), ((System.Byte)(244)));
      this.transparentLabelCatheter.Blink = 0;
      this.transparentLabelCatheter.Enabled = ((bool)(resources.GetObject("transparentLabelCatheter.Enabled")));
      this.transparentLabelCatheter.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelCatheter.Font")));
      this.transparentLabelCatheter.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelCatheter.Location")));
      this.transparentLabelCatheter.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelCatheter.Size")));
      this.transparentLabelCatheter.Text = resources.GetString("transparentLabelCatheter.Text");
      this.transparentLabelCatheter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transparentLabelCatheter.TextAlign")));
      this.transparentLabelCatheter.Transparent = false;
      this.transparentLabelCatheter.Visible = ((bool)(resources.GetObject("transparentLabelCatheter.Visible")));
      this.transparentLabelName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(212)), ((System.Byte)(244)));
      this.transparentLabelName.Blink = 0;
      this.transparentLabelName.Enabled = ((bool)(resources.GetObject("transparentLabelName.Enabled")));
      this.transparentLabelName.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelName.Font")));
      this.transparentLabelName.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelName.Location")));
      this.transparentLabelName.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelName.Size")));
      this.transparentLabelName.Text = resources.GetString("transparentLabelName.Text");
      this.transparentLabelName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transparentLabelName.TextAlign")));
      this.transparentLabelName.Transparent = false;
      this.transparentLabelName.Visible = ((bool)(resources.GetObject("transparentLabelName.Visible")));
      this.coloredButtonClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
      this.coloredButtonClose.Blink = 0;
      this.coloredButtonClose.Enabled = ((bool)(resources.GetObject("coloredButtonClose.Enabled")));
      this.coloredButtonClose.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonClose.Font")));
      this.coloredButtonClose.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonClose.Location")));
      this.coloredButtonClose.NormalImage = null;
      this.coloredButtonClose.PressedImage = null;
      this.coloredButtonClose.RepeatKey = false;
      this.coloredButtonClose.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonClose.Size")));
      this.coloredButtonClose.Text = resources.GetString("coloredButtonClose.Text");
      this.coloredButtonClose.Type = MILEDEX.WinCEControls.KeyType.None;
      this.coloredButtonClose.Visible = ((bool)(resources.GetObject("coloredButtonClose.Visible")));
      this.coloredButtonClose.Click += new System.EventHandler(this.coloredButtonClose_Click);
      this.coloredButtonOpen.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
      this.coloredButtonOpen.Blink = 0;
      this.coloredButtonOpen.Enabled = ((bool)(resources.GetObject("coloredButtonOpen.Enabled")));
      this.coloredButtonOpen.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonOpen.Font")));
      this.coloredButtonOpen.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonOpen.Location")));
      this.coloredButtonOpen.NormalImage = null;
      this.coloredButtonOpen.PressedImage = null;
      this.coloredButtonOpen.RepeatKey = false;
      this.coloredButtonOpen.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonOpen.Size")));
      this.coloredButtonOpen.Text = resources.GetString("coloredButtonOpen.Text");
      this.coloredButtonOpen.Type = MILEDEX.WinCEControls.KeyType.None;
      this.coloredButtonOpen.Visible = ((bool)(resources.GetObject("coloredButtonOpen.Visible")));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.ControlBox = false;
      this.Controls.Add(this.coloredButtonOpen);
      this.Controls.Add(this.coloredButtonClose);
      this.Controls.Add(this.transparentPanel2);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.label10);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.labelA);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.transparentPanel1);
      this.Controls.Add(this.panel1);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximizeBox = false;
      this.Text = resources.GetString("$this.Text");
      this.Visible = ((bool)(resources.GetObject("$this.Visible")));
      this.Load += new System.EventHandler(this.FormBatchAnalysis_Load);
    }

    /// <summary>
    /// The day spinner allows 1..31 for every month, so a day past the end of the month, such as
    /// 31 February, is taken as the last day of that month.
    /// </summary>
    private DateTime GetDateTime()
    {
      int year  = (int)numericUpDownYear.Value;
      int month = (int)numericUpDownMonth.Value;
      // For example, 30 February 2008 gives min(30, 29) = 29.
      int day   = Math.Min( (int)numericUpDownDay.Value, DateTime.DaysInMonth( year, month ) );
      return new DateTime( year, month, day,
                           (int)numericUpDownHours.Value, (int)numericUpDownMinutes.Value, (int)numericUpDownSeconds.Value );    
    }

    private void SetDateTime(DateTime dt)
    {
      // The time spinners are written only when their value differs, while the date spinners are
      // always written.
      if( numericUpDownHours.Value != dt.Hour )
        numericUpDownHours.Value = dt.Hour;

      if( numericUpDownMinutes.Value != dt.Minute )
        numericUpDownMinutes.Value = dt.Minute;

      if( numericUpDownSeconds.Value != dt.Second )
        numericUpDownSeconds.Value = dt.Second;

      numericUpDownYear.Value  = dt.Year;
      numericUpDownMonth.Value = dt.Month;
      numericUpDownDay.Value   = dt.Day;
    }
    
    private void UpdateBatchSample(MILEDEX.WinCEControls.BatchSample c)
    {
      // A combo with no selection (index -1) leaves the slot's value as it was. The date/time,
      // however, is always overwritten from the spinners.
      if( comboBoxSoundCatheter.SelectedIndex >= 0 )
        c.Catheter = comboBoxSoundCatheter.SelectedItem.ToString();

      if( comboBoxSoundName.SelectedIndex >= 0 )
        c.PatientName = comboBoxSoundName.SelectedItem.ToString();

      c.theDateTime = GetDateTime();
    }

    /// <summary>
    /// For each combo, the first item whose text equals the slot's value is selected. With no match
    /// the previous selection stays, so the fields can still show another slot's catheter or name.
    /// </summary>
    private void UpdateEntryFields(MILEDEX.WinCEControls.BatchSample c)
    {
      // Set catheter name
      for( int i = 0; i < comboBoxSoundCatheter.Items.Count; i++ )
        if( comboBoxSoundCatheter.Items[i].ToString() == c.Catheter ) {
          comboBoxSoundCatheter.SelectedIndex = i;
          break;
        }
      
      // Set patient name
      for( int i = 0; i < comboBoxSoundName.Items.Count; i++ )
        if( comboBoxSoundName.Items[i].ToString() == c.PatientName ) {
          comboBoxSoundName.SelectedIndex = i;
          break;
        }

      SetDateTime(c.theDateTime);
    }

    /// <summary>
    /// Maps a caption to a 0-based slot index: the letter gives the column and the digit gives the
    /// row of six. For example, "C3" gives 2 + 2*6 = 14. A null or one-character caption throws and
    /// yields -1, which matches no slot.
    /// </summary>
    private int BatchSampleOrder(MILEDEX.WinCEControls.BatchSample c)
    {
      try {
        char[] l = c.Caption.ToCharArray();
        // A1..F1=0..5, A2..F2=6..11, ..., F4=23
        return (l[0] - 'A') + (l[1] - '1') * 6;
      }
      catch {
        return -1;
      }
    }

    /// <summary>
    /// Searches the panel linearly and returns null when no slot has that index.
    /// </summary>
    private MILEDEX.WinCEControls.BatchSample BatchSampleFromIndex(int index)
    {
      foreach( Control c in transparentPanel1.Controls )
        if( c is MILEDEX.WinCEControls.BatchSample && BatchSampleOrder((MILEDEX.WinCEControls.BatchSample)c) == index )
          return (MILEDEX.WinCEControls.BatchSample)c;

      return null;
    }

    /// <summary>
    /// Returns the slot one index earlier, or null for the first slot or when no slot has that
    /// index.
    /// </summary>
    private MILEDEX.WinCEControls.BatchSample PreviousBatchSample(MILEDEX.WinCEControls.BatchSample bs)
    {      
      int i = BatchSampleOrder(bs);
      i--;

      if( i < 0 )
        return null;

      foreach( Control c in transparentPanel1.Controls ) 
        if( c is MILEDEX.WinCEControls.BatchSample && BatchSampleOrder((MILEDEX.WinCEControls.BatchSample)c) == i ) {
            return (MILEDEX.WinCEControls.BatchSample)c;
        }
        
      return null;
    }

    /// <summary>
    /// Walks back from the slot before bs to the nearest slot with NoVial, then sets every slot
    /// after it, up to and including bs, to NoVial. For example, with vials in A1, C1 and D1 and B1
    /// empty, emptying E1 also empties C1 and D1. Nothing changes if no earlier slot is empty or if
    /// an index has no slot.
    /// </summary>
    private void ClearTo(MILEDEX.WinCEControls.BatchSample bs)
    {
      int index = BatchSampleOrder(bs);

      for( int i = index - 1; i >= 0; i-- ) {
        MILEDEX.WinCEControls.BatchSample c = BatchSampleFromIndex( i );
        if( c == null )
          return;

        if( c.Status == MILEDEX.WinCEControls.VialStatusEnum.NoVial ) {
          for( int j = i + 1; j <= index; j++ ) {
            MILEDEX.WinCEControls.BatchSample s = BatchSampleFromIndex( j );
            if( s != null )
              s.Status = c.Status;
          }
          return;
        }
      }
    }
    
    /// <summary>
    /// Finds the nearest earlier slot holding a vial. Every slot after it, up to and including bs,
    /// becomes a vial, takes that slot's catheter and patient name, and gets a time one interval
    /// later than the slot before it. For example, A1 at 08:00 with 1 h 30 min and bs = D1 gives B1
    /// 09:30, C1 11:00 and D1 12:30. Both interval combos need a selected item that parses as an
    /// integer. With no earlier vial, nothing changes.
    /// </summary>
    private void ExpandTo(MILEDEX.WinCEControls.BatchSample bs)
    {
      int index = BatchSampleOrder(bs);

      for( int i = index - 1; i >= 0; i-- ) {
        MILEDEX.WinCEControls.BatchSample c = BatchSampleFromIndex( i );
        if( c == null )
          return;

        if( c.Status == MILEDEX.WinCEControls.VialStatusEnum.Vial ) {
          DateTime dt = c.theDateTime;
          TimeSpan ts = new TimeSpan( int.Parse(comboBoxHours.SelectedItem.ToString()), 
                                      int.Parse(comboBoxMinutes.SelectedItem.ToString()), 0 );
          for( int j = i + 1; j <= index; j++ ) {
            MILEDEX.WinCEControls.BatchSample s = BatchSampleFromIndex( j );
            if( s != null ) {
              s.Status = c.Status;
              dt = dt.Add( ts );
              s.theDateTime = dt;
              s.Catheter = c.Catheter;
              s.PatientName = c.PatientName;
            }
          }
          return;
        }
      }
    }

    /// <summary>
    /// Any other framed slot first receives the entry fields and loses its frame, so edits go to
    /// whichever slot was framed while they were made.
    /// </summary>
    private void vialStatus_Click(System.Object sender, System.EventArgs e)
    {
      // Clear all the other frames
      foreach( Control c in transparentPanel1.Controls )
        if( c is MILEDEX.WinCEControls.BatchSample && ((MILEDEX.WinCEControls.BatchSample)c).Framed && c != sender ) {
          UpdateBatchSample( (MILEDEX.WinCEControls.BatchSample)c );
          ((MILEDEX.WinCEControls.BatchSample)c).Framed = false;
        }

      foreach( Control c in transparentPanel1.Controls )
        if( c is MILEDEX.WinCEControls.BatchSample && c == sender ) {
          // Toggle framed mode
          if( ((MILEDEX.WinCEControls.BatchSample)c).Framed ) {
            ((MILEDEX.WinCEControls.BatchSample)c).StepStatus();
            if( ((MILEDEX.WinCEControls.BatchSample)c).Status == MILEDEX.WinCEControls.VialStatusEnum.Vial ) {
              // ExpandTo runs before UpdateEntryFields so the fields show the time and names just
              // given to the clicked slot.
              ExpandTo( (MILEDEX.WinCEControls.BatchSample)c );
              UpdateEntryFields( (MILEDEX.WinCEControls.BatchSample)c );
              return;
            }
            
            // Statuses other than Vial and NoVial change only the clicked slot.
            if( ((MILEDEX.WinCEControls.BatchSample)c).Status == MILEDEX.WinCEControls.VialStatusEnum.NoVial ) {
              ClearTo( (MILEDEX.WinCEControls.BatchSample)c );
              return;
            }
          }
          else {
            ((MILEDEX.WinCEControls.BatchSample)c).Framed = true;
            UpdateEntryFields( (MILEDEX.WinCEControls.BatchSample)c );
          }
        }
    }

    private void comboBoxMinutes_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Keeps the first hour item and the first minute item from being selected together. The
      // change made here fires the hours handler, whose test then fails because hours is no longer
      // at index 0, so the two handlers do not loop.
      if( comboBoxMinutes.SelectedIndex == 0 && comboBoxHours.SelectedIndex == 0 ) 
        comboBoxHours.SelectedIndex = 1;
    }

    private void comboBoxHours_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Applies the same rule from the hours side, but moves the minutes combo to its eleventh
      // item instead.
      if( comboBoxHours.SelectedIndex == 0 && comboBoxMinutes.SelectedIndex == 0 )
        comboBoxMinutes.SelectedIndex = 10;
    }

    private void panel3_GotFocus(object sender, System.EventArgs e)
    {
    }
    
    private void SetBatchInterval()
    {
      // Selecting minutes first and then hours index 1 leaves no moment with both at index 0, so
      // neither handler alters them.
      comboBoxMinutes.SelectedIndex = 0;
      comboBoxHours.SelectedIndex = 1;

      int h, m;

      try {
        // The interval is stored in minutes: for example, 90 splits into h = 1 and m = 30. If
        // reading it throws, 1 hour 0 minutes is used.
        h = IscusParameters.BatchInterval / 60;
        m = IscusParameters.BatchInterval % 60;
      }
      catch {
        h = 1;
        m = 0;
      }

      comboBoxHours.Text   = h.ToString();
      comboBoxMinutes.Text = m.ToString();
    }


    private void FormBatchAnalysis_Load(object sender, System.EventArgs e)
    {
      // Today has a zero time, so the time spinners reset to 00:00:00 and the date spinners show
      // today; each slot below is also set to today at midnight.
      SetDateTime( DateTime.Today );

      SetBatchInterval();

      // Set up date/time for all batch samples
      foreach( Control c in transparentPanel1.Controls ) 
        if( c is MILEDEX.WinCEControls.BatchSample )
          ((MILEDEX.WinCEControls.BatchSample)c).theDateTime = DateTime.Today;
    }

    private void coloredButtonClose_Click(object sender, System.EventArgs e)
    {

      try {
        // Packs the interval back into minutes: for example, "2" and "15" give 135. A missing
        // selection or unparsable text is swallowed, and the stored value stays as it was.
        IscusParameters.BatchInterval = int.Parse( comboBoxHours.SelectedItem.ToString() ) * 60 + 
                                        int.Parse( comboBoxMinutes.SelectedItem.ToString() );
      }
      catch {}

      // Saves the parameters, then shows the actions form and hides this one. Hiding rather than
      // closing keeps the slot layout for the next Show.
      formInitial.formIscusParameters.SaveXML(false);

      formInitial.formActions.Show();
      Hide();
    }
  }
}
