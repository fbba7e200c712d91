/*
 * Edits the on/off flag and the minimum and maximum reportable range for five analytes, all kept
 * in the shared CLIA.reportableRanges object. When the form loads, or when Show(true) is called,
 * DoUpdate copies the stored limits and unit labels into the controls. On OK each text box is
 * parsed back into the shared object, which is then saved and broadcast before the form closes;
 * Cancel closes without writing anything. Both paths close through DoClose. Keystrokes, clicks and
 * text box focus report activity to the owning FormCLIA.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MILEDEX.OSAccess; 
namespace CLIAModule
{
    public class FormReportableRanges : System.Windows.Forms.Form  
    {
        /// <summary>
        /// Owning form: it receives every activity report, and DoClose clears its
        /// theFormReportableRanges field.
        /// </summary>
        private FormCLIA formCLIA;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeader;
        private MILEDEX.WinCEControls.SIPTextBox tbGlutamateReportableRangeMax;
        private MILEDEX.WinCEControls.SIPTextBox tbGlycerolReportableRangeMax;
        private MILEDEX.WinCEControls.SIPTextBox tbPyruvateReportableRangeMax;
        private MILEDEX.WinCEControls.SIPTextBox tbLactateReportableRangeMax;
        private MILEDEX.WinCEControls.SIPTextBox tbGlucoseReportableRangeMax;
        private MILEDEX.WinCEControls.SIPTextBox tbGlucoseReportableRangeMin;
        private MILEDEX.WinCEControls.SIPTextBox tbLactateReportableRangeMin;
        private MILEDEX.WinCEControls.SIPTextBox tbPyruvateReportableRangeMin;
        private MILEDEX.WinCEControls.SIPTextBox tbGlycerolReportableRangeMin;
        private MILEDEX.WinCEControls.SIPTextBox tbGlutamateReportableRangeMin;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel15;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel12;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel9;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel4;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
        private MILEDEX.WinCEControls.TransparentLabel lblControlLevel;
        private MILEDEX.WinCEControls.TransparentLabel lblHigh;
        private MILEDEX.WinCEControls.TransparentLabel lblLow;
        private MILEDEX.WinCEControls.ColoredButton btnOK;
        private MILEDEX.WinCEControls.ColoredButton btnCancel;
        private MILEDEX.WinCEControls.CheckBoxSound cbUseReportableRanges;
        private MILEDEX.WinCEControls.TransparentLabel lblGlutamateUnit;
        private MILEDEX.WinCEControls.TransparentLabel lblGlycerolUnit;
        private MILEDEX.WinCEControls.TransparentLabel lblPyruvateUnit;
        private MILEDEX.WinCEControls.TransparentLabel lblLactateUnit;
        private MILEDEX.WinCEControls.TransparentLabel lblGlucoseUnit;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel8;
        /// <summary>
        /// One soft input panel shared by all ten range boxes; FormReportableRanges_Load attaches
        /// it to each box.
        /// </summary>
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

        public FormReportableRanges(FormCLIA aForm)
        {
            this.formCLIA = aForm;
            this.InitializeComponent();
        }

        private void KeyDown_RecordActivity(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.formCLIA.RecordActivity();
        }

        /// <summary>
        /// Moves the input panel so its bottom edge lines up with the bottom of the OK button, then
        /// shows it. At design size the OK button's bottom is 552 + 32 = 584, so a panel 80 high
        /// would be placed with its top at 504 and x at 15.
        /// </summary>
        private void tb_GotFocus(object sender, EventArgs e)
        {
            if (sender is MILEDEX.WinCEControls.SIPTextBox)
            {
                OS_Access.MoveSIPWindow(inputPanel1,15, this.btnOK.Bottom-inputPanel1.Bounds.Height);
                inputPanel1.Enabled = true;
                Click_RecordActivity(sender, e);
            }
        }

        /// <summary>
        /// Each box is parsed in its own try, so a bad minimum does not affect the maximum. Empty
        /// text also fails Double.Parse. For example, min "abc" and max "5.5" store
        /// (double.MinValue, 5.5).
        /// </summary>
        private void SetReportableRange(String substance, MILEDEX.WinCEControls.SIPTextBox atbMin, MILEDEX.WinCEControls.SIPTextBox atbMax)
        {
            // These extremes mean "no limit" on that side; SetTextBox turns them back into empty
            // text.
            double aMin = double.MinValue;
            double aMax = double.MaxValue;
            try
            {
                aMin = Double.Parse(atbMin.Text);
            }
            catch
            {
                aMin = double.MinValue;
            }
             try
             {
                 aMax = Double.Parse(atbMax.Text);
            }
            catch
             {
                 aMax = double.MaxValue;
             }
            CLIA.reportableRanges.SetSubstance(substance, aMin, aMax);
        }

        /// <summary>
        /// The flag and all five ranges are written into the shared object before saving, so the
        /// save includes the edits. The update is sent and the form closes even when the save
        /// reports failure; in that case the user only sees a message box.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            CLIA.reportableRanges.UseReportableRanges = cbUseReportableRanges.Checked;
            SetReportableRange("Glucose", tbGlucoseReportableRangeMin, tbGlucoseReportableRangeMax);
            SetReportableRange("Lactate", tbLactateReportableRangeMin, tbLactateReportableRangeMax);
            SetReportableRange("Pyruvate", tbPyruvateReportableRangeMin, tbPyruvateReportableRangeMax);
            SetReportableRange("Glycerol", tbGlycerolReportableRangeMin, tbGlycerolReportableRangeMax);
            SetReportableRange("Glutamate", tbGlutamateReportableRangeMin, tbGlutamateReportableRangeMax);
            if (!CLIA.SaveReportableRanges())
            {
                MessageBox.Show("Reportable ranges not saved in btnOK_Click");
            }
            CLIA.SendReportableRangesUpdate();
            DoClose();
        }

        /// <summary>
        /// Both OK and Cancel close through here. The owner's reference is cleared so it no longer
        /// holds this closed instance, and the shared input panel is disabled so it does not stay
        /// visible after the form is gone.
        /// </summary>
        public void DoClose()
        {
            this.formCLIA.theFormReportableRanges = null;
            inputPanel1.Enabled = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DoClose();
        }

        private void Click_RecordActivity(object sender, System.EventArgs e)
        {
            this.formCLIA.RecordActivity();
        }

        /// <summary>
        /// An empty box is accepted and later stored as an open-ended limit. Text that Double.Parse
        /// rejects cancels validation, which keeps focus in that box. The parsed value itself is
        /// discarded. Both this check and SetReportableRange parse with the current culture, so
        /// whatever passes here also parses on OK.
        /// </summary>
        private void tbReportableRange_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is MILEDEX.WinCEControls.SIPTextBox)
            {
                MILEDEX.WinCEControls.SIPTextBox tb = sender as MILEDEX.WinCEControls.SIPTextBox;
                if (tb.Text.Equals(""))
                {
                    e.Cancel = false;
                    return;
                }
                try
                {
                    double max = Double.Parse(tb.Text);
                    e.Cancel = false;
                }
                catch
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Tapping the form background moves focus to OK, which validates the box that loses focus.
        /// </summary>
        private void FormReportableRanges_Click(object sender, System.EventArgs e)
        {
            btnOK.Focus();
            Click_RecordActivity(sender,e);
        }

        /// <summary>
        /// Turns the "no limit" extremes into an empty box; any other value is shown with ToString.
        /// For example, double.MaxValue gives "", and 12.5 gives "12.5".
        /// </summary>
        private void SetTextBox(MILEDEX.WinCEControls.SIPTextBox aTextBox, double aDouble)
        {
            if (aDouble.Equals(double.MaxValue) || aDouble.Equals(double.MinValue))
            {
                aTextBox.Text = "";
                return;
            }
            aTextBox.Text = aDouble.ToString();
        }

        /// <summary>
        /// Overwrites the designer's placeholder text in all ten boxes and refreshes the unit
        /// labels from CLIA. Any unsaved edits in the form are lost.
        /// </summary>
        private void DoUpdate()
        {
            // Update controls:
            cbUseReportableRanges.Checked = CLIA.reportableRanges.UseReportableRanges;
            SetTextBox(tbGlucoseReportableRangeMin, CLIA.reportableRanges.GetMin("Glucose"));
            SetTextBox(tbGlucoseReportableRangeMax, CLIA.reportableRanges.GetMax("Glucose"));
            SetTextBox(tbLactateReportableRangeMin, CLIA.reportableRanges.GetMin("Lactate"));
            SetTextBox(tbLactateReportableRangeMax, CLIA.reportableRanges.GetMax("Lactate"));
            SetTextBox(tbPyruvateReportableRangeMin, CLIA.reportableRanges.GetMin("Pyruvate"));
            SetTextBox(tbPyruvateReportableRangeMax, CLIA.reportableRanges.GetMax("Pyruvate"));
            SetTextBox(tbGlycerolReportableRangeMin, CLIA.reportableRanges.GetMin("Glycerol"));
            SetTextBox(tbGlycerolReportableRangeMax, CLIA.reportableRanges.GetMax("Glycerol"));
            SetTextBox(tbGlutamateReportableRangeMin, CLIA.reportableRanges.GetMin("Glutamate"));
            SetTextBox(tbGlutamateReportableRangeMax, CLIA.reportableRanges.GetMax("Glutamate"));

            lblGlucoseUnit.Text = CLIA.GetUnit("Glucose");
            lblLactateUnit.Text = CLIA.GetUnit("Lactate");
            lblPyruvateUnit.Text = CLIA.GetUnit("Pyruvate");
            lblGlycerolUnit.Text = CLIA.GetUnit("Glycerol");
            lblGlutamateUnit.Text = CLIA.GetUnit("Glutamate");
        }

        /// <summary>
        /// Refreshes the controls before showing when the instance is reused. On the first show the
        /// Load handler also calls DoUpdate, so Show(true) then runs DoUpdate twice, which only
        /// repeats the same copy.
        /// </summary>
        internal void Show(bool doUpdate)
        {
            if (doUpdate)
            {
                DoUpdate();
            }
            base.Show();
        }

        /// <summary>
        /// The input panel is attached to the boxes before DoUpdate fills them.
        /// </summary>
        private void FormReportableRanges_Load(object sender, System.EventArgs e)
        {
            this.tbGlucoseReportableRangeMin.theInputPanel = this.inputPanel1;
            this.tbGlucoseReportableRangeMax.theInputPanel = this.inputPanel1;
            this.tbLactateReportableRangeMin.theInputPanel = this.inputPanel1;
            this.tbLactateReportableRangeMax.theInputPanel = this.inputPanel1;
            this.tbPyruvateReportableRangeMin.theInputPanel = this.inputPanel1;
            this.tbPyruvateReportableRangeMax.theInputPanel = this.inputPanel1;
            this.tbGlycerolReportableRangeMin.theInputPanel = this.inputPanel1;
            this.tbGlycerolReportableRangeMax.theInputPanel = this.inputPanel1;
            this.tbGlutamateReportableRangeMin.theInputPanel = this.inputPanel1;
            this.tbGlutamateReportableRangeMax.theInputPanel = this.inputPanel1;
            this.DoUpdate();
        }

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReportableRanges));
            this.lblHeader = new System.Windows.Forms.Label();
            this.tbGlutamateReportableRangeMax = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlycerolReportableRangeMax = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbPyruvateReportableRangeMax = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbLactateReportableRangeMax = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlucoseReportableRangeMax = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlucoseReportableRangeMin = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbLactateReportableRangeMin = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbPyruvateReportableRangeMin = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlycerolReportableRangeMin = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbGlutamateReportableRangeMin = new MILEDEX.WinCEControls.SIPTextBox();
            this.transparentLabel15 = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel12 = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel9 = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel4 = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblControlLevel = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblHigh = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblLow = new MILEDEX.WinCEControls.TransparentLabel();
            this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.cbUseReportableRanges = new MILEDEX.WinCEControls.CheckBoxSound();
            this.lblGlutamateUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlycerolUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblPyruvateUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblLactateUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblGlucoseUnit = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel8 = new MILEDEX.WinCEControls.TransparentLabel();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(798, 32);
            this.lblHeader.Text = "Reportable ranges";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbGlutamateReportableRangeMax
            // 
            this.tbGlutamateReportableRangeMax.AcceptsTab = true;
            this.tbGlutamateReportableRangeMax.DiacriticCharacters = false;
            this.tbGlutamateReportableRangeMax.FolderProof = false;
            this.tbGlutamateReportableRangeMax.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlutamateReportableRangeMax.GreekCharacters = false;
            this.tbGlutamateReportableRangeMax.LastControl = this.tbGlycerolReportableRangeMax;
            this.tbGlutamateReportableRangeMax.Location = new System.Drawing.Point(523, 280);
            this.tbGlutamateReportableRangeMax.Name = "tbGlutamateReportableRangeMax";
            this.tbGlutamateReportableRangeMax.NextControl = this.tbGlucoseReportableRangeMin;
            this.tbGlutamateReportableRangeMax.Numeric = true;
            this.tbGlutamateReportableRangeMax.RussianCharacters = false;
            this.tbGlutamateReportableRangeMax.Size = new System.Drawing.Size(100, 28);
            this.tbGlutamateReportableRangeMax.TabIndex = 52;
            this.tbGlutamateReportableRangeMax.Text = "1.17";
            this.tbGlutamateReportableRangeMax.theInputPanel = null;
            this.tbGlutamateReportableRangeMax.UpperCase = false;
            this.tbGlutamateReportableRangeMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlutamateReportableRangeMax.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbGlutamateReportableRangeMax.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbGlycerolReportableRangeMax
            // 
            this.tbGlycerolReportableRangeMax.AcceptsTab = true;
            this.tbGlycerolReportableRangeMax.DiacriticCharacters = false;
            this.tbGlycerolReportableRangeMax.FolderProof = false;
            this.tbGlycerolReportableRangeMax.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlycerolReportableRangeMax.GreekCharacters = false;
            this.tbGlycerolReportableRangeMax.LastControl = this.tbPyruvateReportableRangeMax;
            this.tbGlycerolReportableRangeMax.Location = new System.Drawing.Point(523, 248);
            this.tbGlycerolReportableRangeMax.Name = "tbGlycerolReportableRangeMax";
            this.tbGlycerolReportableRangeMax.NextControl = this.tbGlutamateReportableRangeMax;
            this.tbGlycerolReportableRangeMax.Numeric = true;
            this.tbGlycerolReportableRangeMax.RussianCharacters = false;
            this.tbGlycerolReportableRangeMax.Size = new System.Drawing.Size(100, 28);
            this.tbGlycerolReportableRangeMax.TabIndex = 49;
            this.tbGlycerolReportableRangeMax.Text = "1.17";
            this.tbGlycerolReportableRangeMax.theInputPanel = null;
            this.tbGlycerolReportableRangeMax.UpperCase = false;
            this.tbGlycerolReportableRangeMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlycerolReportableRangeMax.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbGlycerolReportableRangeMax.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbPyruvateReportableRangeMax
            // 
            this.tbPyruvateReportableRangeMax.AcceptsTab = true;
            this.tbPyruvateReportableRangeMax.DiacriticCharacters = false;
            this.tbPyruvateReportableRangeMax.FolderProof = false;
            this.tbPyruvateReportableRangeMax.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbPyruvateReportableRangeMax.GreekCharacters = false;
            this.tbPyruvateReportableRangeMax.LastControl = this.tbLactateReportableRangeMax;
            this.tbPyruvateReportableRangeMax.Location = new System.Drawing.Point(523, 216);
            this.tbPyruvateReportableRangeMax.Name = "tbPyruvateReportableRangeMax";
            this.tbPyruvateReportableRangeMax.NextControl = this.tbGlycerolReportableRangeMax;
            this.tbPyruvateReportableRangeMax.Numeric = true;
            this.tbPyruvateReportableRangeMax.RussianCharacters = false;
            this.tbPyruvateReportableRangeMax.Size = new System.Drawing.Size(100, 28);
            this.tbPyruvateReportableRangeMax.TabIndex = 46;
            this.tbPyruvateReportableRangeMax.Text = "1.17";
            this.tbPyruvateReportableRangeMax.theInputPanel = null;
            this.tbPyruvateReportableRangeMax.UpperCase = false;
            this.tbPyruvateReportableRangeMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbPyruvateReportableRangeMax.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbPyruvateReportableRangeMax.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbLactateReportableRangeMax
            // 
            this.tbLactateReportableRangeMax.AcceptsTab = true;
            this.tbLactateReportableRangeMax.DiacriticCharacters = false;
            this.tbLactateReportableRangeMax.FolderProof = false;
            this.tbLactateReportableRangeMax.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbLactateReportableRangeMax.GreekCharacters = false;
            this.tbLactateReportableRangeMax.LastControl = this.tbGlucoseReportableRangeMax;
            this.tbLactateReportableRangeMax.Location = new System.Drawing.Point(523, 184);
            this.tbLactateReportableRangeMax.Name = "tbLactateReportableRangeMax";
            this.tbLactateReportableRangeMax.NextControl = this.tbPyruvateReportableRangeMax;
            this.tbLactateReportableRangeMax.Numeric = true;
            this.tbLactateReportableRangeMax.RussianCharacters = false;
            this.tbLactateReportableRangeMax.Size = new System.Drawing.Size(100, 28);
            this.tbLactateReportableRangeMax.TabIndex = 43;
            this.tbLactateReportableRangeMax.Text = "1.17";
            this.tbLactateReportableRangeMax.theInputPanel = null;
            this.tbLactateReportableRangeMax.UpperCase = false;
            this.tbLactateReportableRangeMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbLactateReportableRangeMax.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbLactateReportableRangeMax.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbGlucoseReportableRangeMax
            // 
            this.tbGlucoseReportableRangeMax.AcceptsTab = true;
            this.tbGlucoseReportableRangeMax.DiacriticCharacters = false;
            this.tbGlucoseReportableRangeMax.FolderProof = false;
            this.tbGlucoseReportableRangeMax.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlucoseReportableRangeMax.GreekCharacters = false;
            this.tbGlucoseReportableRangeMax.LastControl = null;
            this.tbGlucoseReportableRangeMax.Location = new System.Drawing.Point(523, 152);
            this.tbGlucoseReportableRangeMax.Name = "tbGlucoseReportableRangeMax";
            this.tbGlucoseReportableRangeMax.NextControl = this.tbLactateReportableRangeMax;
            this.tbGlucoseReportableRangeMax.Numeric = true;
            this.tbGlucoseReportableRangeMax.RussianCharacters = false;
            this.tbGlucoseReportableRangeMax.Size = new System.Drawing.Size(100, 28);
            this.tbGlucoseReportableRangeMax.TabIndex = 41;
            this.tbGlucoseReportableRangeMax.Text = "1.17";
            this.tbGlucoseReportableRangeMax.theInputPanel = null;
            this.tbGlucoseReportableRangeMax.UpperCase = false;
            this.tbGlucoseReportableRangeMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlucoseReportableRangeMax.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbGlucoseReportableRangeMax.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbGlucoseReportableRangeMin
            // 
            this.tbGlucoseReportableRangeMin.AcceptsTab = true;
            this.tbGlucoseReportableRangeMin.DiacriticCharacters = false;
            this.tbGlucoseReportableRangeMin.FolderProof = false;
            this.tbGlucoseReportableRangeMin.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlucoseReportableRangeMin.GreekCharacters = false;
            this.tbGlucoseReportableRangeMin.LastControl = this.tbGlutamateReportableRangeMax;
            this.tbGlucoseReportableRangeMin.Location = new System.Drawing.Point(417, 152);
            this.tbGlucoseReportableRangeMin.Name = "tbGlucoseReportableRangeMin";
            this.tbGlucoseReportableRangeMin.NextControl = this.tbLactateReportableRangeMin;
            this.tbGlucoseReportableRangeMin.Numeric = true;
            this.tbGlucoseReportableRangeMin.RussianCharacters = false;
            this.tbGlucoseReportableRangeMin.Size = new System.Drawing.Size(99, 28);
            this.tbGlucoseReportableRangeMin.TabIndex = 40;
            this.tbGlucoseReportableRangeMin.Text = "1.17";
            this.tbGlucoseReportableRangeMin.theInputPanel = null;
            this.tbGlucoseReportableRangeMin.UpperCase = false;
            this.tbGlucoseReportableRangeMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlucoseReportableRangeMin.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbGlucoseReportableRangeMin.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbLactateReportableRangeMin
            // 
            this.tbLactateReportableRangeMin.AcceptsTab = true;
            this.tbLactateReportableRangeMin.DiacriticCharacters = false;
            this.tbLactateReportableRangeMin.FolderProof = false;
            this.tbLactateReportableRangeMin.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbLactateReportableRangeMin.GreekCharacters = false;
            this.tbLactateReportableRangeMin.LastControl = this.tbGlucoseReportableRangeMin;
            this.tbLactateReportableRangeMin.Location = new System.Drawing.Point(417, 184);
            this.tbLactateReportableRangeMin.Name = "tbLactateReportableRangeMin";
            this.tbLactateReportableRangeMin.NextControl = this.tbPyruvateReportableRangeMin;
            this.tbLactateReportableRangeMin.Numeric = true;
            this.tbLactateReportableRangeMin.RussianCharacters = false;
            this.tbLactateReportableRangeMin.Size = new System.Drawing.Size(99, 28);
            this.tbLactateReportableRangeMin.TabIndex = 42;
            this.tbLactateReportableRangeMin.Text = "1.17";
            this.tbLactateReportableRangeMin.theInputPanel = null;
            this.tbLactateReportableRangeMin.UpperCase = false;
            this.tbLactateReportableRangeMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbLactateReportableRangeMin.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbLactateReportableRangeMin.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbPyruvateReportableRangeMin
            // 
            this.tbPyruvateReportableRangeMin.AcceptsTab = true;
            this.tbPyruvateReportableRangeMin.DiacriticCharacters = false;
            this.tbPyruvateReportableRangeMin.FolderProof = false;
            this.tbPyruvateReportableRangeMin.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbPyruvateReportableRangeMin.GreekCharacters = false;
            this.tbPyruvateReportableRangeMin.LastControl = this.tbLactateReportableRangeMin;
            this.tbPyruvateReportableRangeMin.Location = new System.Drawing.Point(417, 216);
            this.tbPyruvateReportableRangeMin.Name = "tbPyruvateReportableRangeMin";
            this.tbPyruvateReportableRangeMin.NextControl = this.tbGlycerolReportableRangeMin;
            this.tbPyruvateReportableRangeMin.Numeric = true;
            this.tbPyruvateReportableRangeMin.RussianCharacters = false;
            this.tbPyruvateReportableRangeMin.Size = new System.Drawing.Size(99, 28);
            this.tbPyruvateReportableRangeMin.TabIndex = 44;
            this.tbPyruvateReportableRangeMin.Text = "1.17";
            this.tbPyruvateReportableRangeMin.theInputPanel = null;
            this.tbPyruvateReportableRangeMin.UpperCase = false;
            this.tbPyruvateReportableRangeMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbPyruvateReportableRangeMin.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbPyruvateReportableRangeMin.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbGlycerolReportableRangeMin
            // 
            this.tbGlycerolReportableRangeMin.AcceptsTab = true;
            this.tbGlycerolReportableRangeMin.DiacriticCharacters = false;
            this.tbGlycerolReportableRangeMin.FolderProof = false;
            this.tbGlycerolReportableRangeMin.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlycerolReportableRangeMin.GreekCharacters = false;
            this.tbGlycerolReportableRangeMin.LastControl = this.tbPyruvateReportableRangeMin;
            this.tbGlycerolReportableRangeMin.Location = new System.Drawing.Point(417, 248);
            this.tbGlycerolReportableRangeMin.Name = "tbGlycerolReportableRangeMin";
            this.tbGlycerolReportableRangeMin.NextControl = this.tbGlutamateReportableRangeMin;
            this.tbGlycerolReportableRangeMin.Numeric = true;
            this.tbGlycerolReportableRangeMin.RussianCharacters = false;
            this.tbGlycerolReportableRangeMin.Size = new System.Drawing.Size(99, 28);
            this.tbGlycerolReportableRangeMin.TabIndex = 47;
            this.tbGlycerolReportableRangeMin.Text = "1.17";
            this.tbGlycerolReportableRangeMin.theInputPanel = null;
            this.tbGlycerolReportableRangeMin.UpperCase = false;
            this.tbGlycerolReportableRangeMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlycerolReportableRangeMin.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbGlycerolReportableRangeMin.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // tbGlutamateReportableRangeMin
            // 
            this.tbGlutamateReportableRangeMin.AcceptsTab = true;
            this.tbGlutamateReportableRangeMin.DiacriticCharacters = false;
            this.tbGlutamateReportableRangeMin.FolderProof = false;
            this.tbGlutamateReportableRangeMin.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbGlutamateReportableRangeMin.GreekCharacters = false;
            this.tbGlutamateReportableRangeMin.LastControl = this.tbGlycerolReportableRangeMin;
            this.tbGlutamateReportableRangeMin.Location = new System.Drawing.Point(417, 280);
            this.tbGlutamateReportableRangeMin.Name = "tbGlutamateReportableRangeMin";
            this.tbGlutamateReportableRangeMin.NextControl = null;
            this.tbGlutamateReportableRangeMin.Numeric = true;
            this.tbGlutamateReportableRangeMin.RussianCharacters = false;
            this.tbGlutamateReportableRangeMin.Size = new System.Drawing.Size(99, 28);
            this.tbGlutamateReportableRangeMin.TabIndex = 50;
            this.tbGlutamateReportableRangeMin.Text = "1.17";
            this.tbGlutamateReportableRangeMin.theInputPanel = null;
            this.tbGlutamateReportableRangeMin.UpperCase = false;
            this.tbGlutamateReportableRangeMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbGlutamateReportableRangeMin.Validating += new System.ComponentModel.CancelEventHandler(this.tbReportableRange_Validating);
            this.tbGlutamateReportableRangeMin.GotFocus += new System.EventHandler(this.tb_GotFocus);
            // 
            // transparentLabel15
            // 
            this.transparentLabel15.AutoSize = false;
            this.transparentLabel15.Blink = 0;
            this.transparentLabel15.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel15.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel15.Framed = true;
            this.transparentLabel15.Location = new System.Drawing.Point(244, 280);
            this.transparentLabel15.Name = "transparentLabel15";
            this.transparentLabel15.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel15.TabIndex = 45;
            this.transparentLabel15.TabStop = false;
            this.transparentLabel15.Text = "Glutamate";
            this.transparentLabel15.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel15.Transparent = false;
            // 
            // transparentLabel12
            // 
            this.transparentLabel12.AutoSize = false;
            this.transparentLabel12.Blink = 0;
            this.transparentLabel12.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel12.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel12.Framed = true;
            this.transparentLabel12.Location = new System.Drawing.Point(244, 248);
            this.transparentLabel12.Name = "transparentLabel12";
            this.transparentLabel12.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel12.TabIndex = 48;
            this.transparentLabel12.TabStop = false;
            this.transparentLabel12.Text = "Glycerol";
            this.transparentLabel12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel12.Transparent = false;
            // 
            // transparentLabel9
            // 
            this.transparentLabel9.AutoSize = false;
            this.transparentLabel9.Blink = 0;
            this.transparentLabel9.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel9.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel9.Framed = true;
            this.transparentLabel9.Location = new System.Drawing.Point(244, 216);
            this.transparentLabel9.Name = "transparentLabel9";
            this.transparentLabel9.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel9.TabIndex = 51;
            this.transparentLabel9.TabStop = false;
            this.transparentLabel9.Text = "Pyruvate";
            this.transparentLabel9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel9.Transparent = false;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.AutoSize = false;
            this.transparentLabel4.Blink = 0;
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel4.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel4.Framed = true;
            this.transparentLabel4.Location = new System.Drawing.Point(244, 184);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel4.TabIndex = 53;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "Lactate";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel4.Transparent = false;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.AutoSize = false;
            this.transparentLabel3.Blink = 0;
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel3.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel3.Framed = true;
            this.transparentLabel3.Location = new System.Drawing.Point(244, 152);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(100, 32);
            this.transparentLabel3.TabIndex = 54;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "Glucose";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabel3.Transparent = false;
            // 
            // lblControlLevel
            // 
            this.lblControlLevel.AutoSize = false;
            this.lblControlLevel.Blink = 0;
            this.lblControlLevel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblControlLevel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblControlLevel.FrameColor = System.Drawing.Color.Black;
            this.lblControlLevel.Framed = true;
            this.lblControlLevel.Location = new System.Drawing.Point(244, 120);
            this.lblControlLevel.Name = "lblControlLevel";
            this.lblControlLevel.Size = new System.Drawing.Size(100, 32);
            this.lblControlLevel.TabIndex = 55;
            this.lblControlLevel.TabStop = false;
            this.lblControlLevel.Text = "Analyte";
            this.lblControlLevel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblControlLevel.Transparent = false;
            // 
            // lblHigh
            // 
            this.lblHigh.AutoSize = false;
            this.lblHigh.Blink = 0;
            this.lblHigh.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblHigh.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblHigh.FrameColor = System.Drawing.Color.Black;
            this.lblHigh.Framed = true;
            this.lblHigh.Location = new System.Drawing.Point(523, 120);
            this.lblHigh.Name = "lblHigh";
            this.lblHigh.Size = new System.Drawing.Size(100, 32);
            this.lblHigh.TabIndex = 56;
            this.lblHigh.TabStop = false;
            this.lblHigh.Text = "Max";
            this.lblHigh.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblHigh.Transparent = false;
            // 
            // lblLow
            // 
            this.lblLow.AutoSize = false;
            this.lblLow.Blink = 0;
            this.lblLow.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLow.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLow.FrameColor = System.Drawing.Color.Black;
            this.lblLow.Framed = true;
            this.lblLow.Location = new System.Drawing.Point(416, 120);
            this.lblLow.Name = "lblLow";
            this.lblLow.Size = new System.Drawing.Size(100, 32);
            this.lblLow.TabIndex = 57;
            this.lblLow.TabStop = false;
            this.lblLow.Text = "Min";
            this.lblLow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblLow.Transparent = false;
            // 
            // btnOK
            // 
            this.btnOK.BackColorControl = null;
            this.btnOK.Blink = 0;
            this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnOK.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnOK.LastControl = null;
            this.btnOK.Location = new System.Drawing.Point(578, 552);
            this.btnOK.MultipleLines = false;
            this.btnOK.Name = "btnOK";
            this.btnOK.NextControl = null;
            this.btnOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOK.NormalImage")));
            this.btnOK.PressedImage = null;
            this.btnOK.RepeatKey = false;
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 58;
            this.btnOK.Text = "OK";
            this.btnOK.Transparent = true;
            this.btnOK.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Silver;
            this.btnCancel.BackColorControl = null;
            this.btnCancel.Blink = 0;
            this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnCancel.LastControl = null;
            this.btnCancel.Location = new System.Drawing.Point(689, 551);
            this.btnCancel.MultipleLines = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NextControl = null;
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = null;
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Size = new System.Drawing.Size(99, 33);
            this.btnCancel.TabIndex = 59;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbUseReportableRanges
            // 
            this.cbUseReportableRanges.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbUseReportableRanges.Location = new System.Drawing.Point(237, 54);
            this.cbUseReportableRanges.Name = "cbUseReportableRanges";
            this.cbUseReportableRanges.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbUseReportableRanges.Silent = true;
            this.cbUseReportableRanges.Size = new System.Drawing.Size(320, 32);
            this.cbUseReportableRanges.TabIndex = 60;
            this.cbUseReportableRanges.Text = "Use Reportable Ranges";
            // 
            // lblGlutamateUnit
            // 
            this.lblGlutamateUnit.AutoSize = false;
            this.lblGlutamateUnit.Blink = 0;
            this.lblGlutamateUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlutamateUnit.FrameColor = System.Drawing.Color.Black;
            this.lblGlutamateUnit.Framed = true;
            this.lblGlutamateUnit.Location = new System.Drawing.Point(343, 280);
            this.lblGlutamateUnit.Name = "lblGlutamateUnit";
            this.lblGlutamateUnit.Size = new System.Drawing.Size(74, 32);
            this.lblGlutamateUnit.TabIndex = 61;
            this.lblGlutamateUnit.TabStop = false;
            this.lblGlutamateUnit.Text = "mmol/L";
            this.lblGlutamateUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlutamateUnit.Transparent = false;
            // 
            // lblGlycerolUnit
            // 
            this.lblGlycerolUnit.AutoSize = false;
            this.lblGlycerolUnit.Blink = 0;
            this.lblGlycerolUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlycerolUnit.FrameColor = System.Drawing.Color.Black;
            this.lblGlycerolUnit.Framed = true;
            this.lblGlycerolUnit.Location = new System.Drawing.Point(343, 248);
            this.lblGlycerolUnit.Name = "lblGlycerolUnit";
            this.lblGlycerolUnit.Size = new System.Drawing.Size(74, 32);
            this.lblGlycerolUnit.TabIndex = 62;
            this.lblGlycerolUnit.TabStop = false;
            this.lblGlycerolUnit.Text = "µmol/L";
            this.lblGlycerolUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlycerolUnit.Transparent = false;
            // 
            // lblPyruvateUnit
            // 
            this.lblPyruvateUnit.AutoSize = false;
            this.lblPyruvateUnit.Blink = 0;
            this.lblPyruvateUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPyruvateUnit.FrameColor = System.Drawing.Color.Black;
            this.lblPyruvateUnit.Framed = true;
            this.lblPyruvateUnit.Location = new System.Drawing.Point(343, 216);
            this.lblPyruvateUnit.Name = "lblPyruvateUnit";
            this.lblPyruvateUnit.Size = new System.Drawing.Size(74, 32);
            this.lblPyruvateUnit.TabIndex = 63;
            this.lblPyruvateUnit.TabStop = false;
            this.lblPyruvateUnit.Text = "µmol/L";
            this.lblPyruvateUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPyruvateUnit.Transparent = false;
            // 
            // lblLactateUnit
            // 
            this.lblLactateUnit.AutoSize = false;
            this.lblLactateUnit.Blink = 0;
            this.lblLactateUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblLactateUnit.FrameColor = System.Drawing.Color.Black;
            this.lblLactateUnit.Framed = true;
            this.lblLactateUnit.Location = new System.Drawing.Point(343, 184);
            this.lblLactateUnit.Name = "lblLactateUnit";
            this.lblLactateUnit.Size = new System.Drawing.Size(74, 32);
            this.lblLactateUnit.TabIndex = 64;
            this.lblLactateUnit.TabStop = false;
            this.lblLactateUnit.Text = "mmol/L";
            this.lblLactateUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblLactateUnit.Transparent = false;
            // 
            // lblGlucoseUnit
            // 
            this.lblGlucoseUnit.AutoSize = false;
            this.lblGlucoseUnit.Blink = 0;
            this.lblGlucoseUnit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblGlucoseUnit.FrameColor = System.Drawing.Color.Black;
            this.lblGlucoseUnit.Framed = true;
            this.lblGlucoseUnit.Location = new System.Drawing.Point(343, 152);
            this.lblGlucoseUnit.Name = "lblGlucoseUnit";
            this.lblGlucoseUnit.Size = new System.Drawing.Size(74, 32);
            this.lblGlucoseUnit.TabIndex = 65;
            this.lblGlucoseUnit.TabStop = false;
            this.lblGlucoseUnit.Text = "mg/dL";
            this.lblGlucoseUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblGlucoseUnit.Transparent = false;
            // 
            // transparentLabel8
            // 
            this.transparentLabel8.AutoSize = false;
            this.transparentLabel8.Blink = 0;
            this.transparentLabel8.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel8.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.transparentLabel8.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel8.Framed = true;
            this.transparentLabel8.Location = new System.Drawing.Point(343, 120);
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.Size = new System.Drawing.Size(74, 32);
            this.transparentLabel8.TabIndex = 66;
            this.transparentLabel8.TabStop = false;
            this.transparentLabel8.Text = "Unit";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel8.Transparent = false;
            // 
            // FormReportableRanges
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.lblGlutamateUnit);
            this.Controls.Add(this.lblGlycerolUnit);
            this.Controls.Add(this.lblPyruvateUnit);
            this.Controls.Add(this.lblLactateUnit);
            this.Controls.Add(this.lblGlucoseUnit);
            this.Controls.Add(this.transparentLabel8);
            this.Controls.Add(this.cbUseReportableRanges);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbGlutamateReportableRangeMax);
            this.Controls.Add(this.tbGlutamateReportableRangeMin);
            this.Controls.Add(this.tbGlycerolReportableRangeMax);
            this.Controls.Add(this.tbGlycerolReportableRangeMin);
            this.Controls.Add(this.tbPyruvateReportableRangeMax);
            this.Controls.Add(this.tbPyruvateReportableRangeMin);
            this.Controls.Add(this.tbLactateReportableRangeMax);
            this.Controls.Add(this.tbLactateReportableRangeMin);
            this.Controls.Add(this.tbGlucoseReportableRangeMax);
            this.Controls.Add(this.tbGlucoseReportableRangeMin);
            this.Controls.Add(this.transparentLabel15);
            this.Controls.Add(this.transparentLabel12);
            this.Controls.Add(this.transparentLabel9);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.lblControlLevel);
            this.Controls.Add(this.lblHigh);
            this.Controls.Add(this.lblLow);
            this.Controls.Add(this.lblHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReportableRanges";
            this.Text = "FormReportableRanges";
            this.Load += new System.EventHandler(this.FormReportableRanges_Load);
            this.Click += new System.EventHandler(this.FormReportableRanges_Click);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
