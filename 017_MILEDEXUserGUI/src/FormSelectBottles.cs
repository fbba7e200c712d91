/*
 * Lets the user choose what sits in one numbered bottle position of a cassette and, for some
 * reagent types, a linearity interval, then writes the choice back to the owning FormCassetteCode.
 * The constructor builds the controls and calls Setup, which can be called again to reuse the form
 * for another position. Setup fills the combobox, decides whether the interval panel shows, and
 * stores the position, selection and insertion state in fields. OKButtonAction later reads those
 * fields, together with the allowLowLinearityInterval flag set by the visibility methods, when OK
 * is pressed. Cancel and CloseOnRemoval only hide the form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;


namespace MILEDEX.UserGUI
{
    public class FormSelectBottles : FormWithTryAction
    {
        private ColoredButton btnOK;
        private ColoredButton btnCancel;
        private TransparentLabel transparentLabel1;
        private FormCassetteCode frmCassetteCode;
        private TransparentPanel panelLinearityInterval;
        private RadioButtonSound rbNormalInterval;
        private RadioButtonSound rbPreclinicalInterval;
        private Label label1;
        private CheckBoxSound cbNewBottle;
        /// <summary>
        /// Cassette slot this form edits; OKButtonAction writes to it and CloseOnRemoval matches
        /// against it.
        /// </summary>
        int Position;
        private ComboboxOwnerDrawn cbSelectBottle;
        /// <summary>
        /// Combobox index passed to Setup, the baseline SetNewBottleVisibility compares a new
        /// choice with.
        /// </summary>
        int Selection;
        /// <summary>
        /// Only tested against Calibrator, in Setup's second visibility pass.
        /// </summary>
        EnumReagentType ReagentType;

        /// <summary>
        /// Insertion state from Setup; btnOK_Click passes it to OKButtonAction, which either stores
        /// the selection or clears the position to Unknown.
        /// </summary>
        bool BottleInserted;

        /// <summary>
        /// Set together with the panel by the SetLinearityPanelVisibility overloads; OKButtonAction
        /// writes an interval only while it is true.
        /// </summary>
        private bool allowLowLinearityInterval;


        /// <summary>
        /// Refreshes the form for a position. Both position and selection must be valid indices
        /// into cbStrings, or the array reads below throw IndexOutOfRangeException. Items are added
        /// only when firstTime is true, so a repeat call with true would append the strings a
        /// second time.
        /// </summary>
        public void Setup(
                bool firstTime, 
                int position, 
                string text, 
                int selection, 
                EnumReagentType reagentType, 
                string[] cbStrings,
                bool cassetteIsOK,
                int currentLinearityInterval,
                bool isUSA,
                bool bottleIsIn
            )
        {
            Position = position;
            // text is used as a format string whose {0} receives the position number.
            transparentLabel1.Text = string.Format(text, position);

            if (firstTime)
            {
                foreach (string s in cbStrings)
                {
                    cbSelectBottle.Items.Add(s);
                }
            }

            Selection = selection;
            ReagentType = reagentType;

            

            cbSelectBottle.SelectedIndex = selection;
            cbSelectBottle.Enabled = true;

            // First visibility pass, keyed on the string at the position index and ignoring isUSA;
            // the second pass below sets the panel visibility again.
            if (cbStrings[position] != null)
            {
                this.SetLinearityPanelVisibility(GetEnumReagentTypeFromString(cbStrings[position]));
            }
            else
            {
                this.SetLinearityPanelVisibility(position);
            }

            // 0 checks Normal and 1 checks PreClinical; any other value leaves both unchecked, and
            // OKButtonAction then stores no interval.
            switch (currentLinearityInterval)
            {
                case 0:
                    rbNormalInterval.Checked = true;
                    break;
                case 1:
                    rbPreclinicalInterval.Checked = true;
                    break;
                default:
                    rbNormalInterval.Checked = false;
                    rbPreclinicalInterval.Checked = false;
                    break;
            }

            // With a valid cassette, positions 1 to 6 lock the combobox; every other position
            // keeps the enabled state set above.
            if (cassetteIsOK)
            {
                switch (Position)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        cbSelectBottle.Enabled = false;
                        break;
                    case 7:
                    case 8:
                        if (!isUSA)
                        {
                            cbSelectBottle.Enabled = true;
                        }
                        break;
                    default:
                        if (!isUSA)
                        {
                            cbSelectBottle.Enabled = true;
                        }
                        break;
                }
            }
        

            // A calibrator bottle never shows the interval panel. This branch leaves
            // allowLowLinearityInterval as the first pass left it.
            if (ReagentType == EnumReagentType.Calibrator)
            {
                panelLinearityInterval.Visible = false;
            }
            else if (cbStrings[selection] != null)
            {
                // The string is mapped to its reagent type, and that enum's integer value is
                // matched against the numeric cases of the int overload.
                SetLinearityPanelVisibility((int) GetEnumReagentTypeFromString(cbStrings[selection]), isUSA);
            }
            else
            {
                // A null entry falls back to the raw selection index as that number.
                SetLinearityPanelVisibility(selection, isUSA);
            }

            // Stored for btnOK_Click; the new-bottle box always starts unchecked.
            BottleInserted = bottleIsIn;
            cbNewBottle.Checked = false;
            return;
        }

        
        public FormSelectBottles(
                FormCassetteCode f,
                int position,
                string text,
                int selection,
                EnumReagentType reagentType,
                string[] cbStrings,
                bool cassetteIsOK,
                int currentLinearityInterval,
                bool isUSA,
                bool bottleIsIn
            )
        {
            // The controls must exist before Setup touches them.
            InitializeComponent();

            // Must be set before Setup, because GetEnumReagentTypeFromString reads formInitial
            // resources through it.
            this.frmCassetteCode = f;

            Setup(
                true,
                position,
                text,
                selection,
                reagentType,
                cbStrings,
                cassetteIsOK,
                currentLinearityInterval,
                isUSA,
                bottleIsIn
            );
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectBottles));
            this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
            this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.panelLinearityInterval = new MILEDEX.WinCEControls.TransparentPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.rbPreclinicalInterval = new MILEDEX.WinCEControls.RadioButtonSound();
            this.rbNormalInterval = new MILEDEX.WinCEControls.RadioButtonSound();
            this.cbNewBottle = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbSelectBottle = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.panelLinearityInterval.SuspendLayout();
            this.SuspendLayout();
            // 
            // transparentLabel1
            // 
            resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
            this.transparentLabel1.AutoSize = false;
            this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.transparentLabel1.Blink = 0;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel1.Framed = false;
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.Transparent = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnOK.BackColorControl = null;
            this.btnOK.Blink = 0;
            this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnOK.LastControl = null;
            this.btnOK.MultipleLines = false;
            this.btnOK.Name = "btnOK";
            this.btnOK.NextControl = this.btnCancel;
            this.btnOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOK.NormalImage")));
            this.btnOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnOK.PressedImage")));
            this.btnOK.RepeatKey = false;
            this.btnOK.Transparent = true;
            this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnCancel.BackColorControl = null;
            this.btnCancel.Blink = 0;
            this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnCancel.LastControl = null;
            this.btnCancel.MultipleLines = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NextControl = this.btnOK;
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.PressedImage")));
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelLinearityInterval
            // 
            resources.ApplyResources(this.panelLinearityInterval, "panelLinearityInterval");
            this.panelLinearityInterval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.panelLinearityInterval.Controls.Add(this.label1);
            this.panelLinearityInterval.Controls.Add(this.rbPreclinicalInterval);
            this.panelLinearityInterval.Controls.Add(this.rbNormalInterval);
            this.panelLinearityInterval.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
            this.panelLinearityInterval.Framed = false;
            this.panelLinearityInterval.Name = "panelLinearityInterval";
            this.panelLinearityInterval.PenColor = System.Drawing.Color.White;
            this.panelLinearityInterval.Transparent = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // rbPreclinicalInterval
            // 
            resources.ApplyResources(this.rbPreclinicalInterval, "rbPreclinicalInterval");
            this.rbPreclinicalInterval.Name = "rbPreclinicalInterval";
            this.rbPreclinicalInterval.PenColor = System.Drawing.Color.White;
            this.rbPreclinicalInterval.Silent = false;
            // 
            // rbNormalInterval
            // 
            resources.ApplyResources(this.rbNormalInterval, "rbNormalInterval");
            this.rbNormalInterval.Name = "rbNormalInterval";
            this.rbNormalInterval.PenColor = System.Drawing.Color.White;
            this.rbNormalInterval.Silent = false;
            // 
            // cbNewBottle
            // 
            resources.ApplyResources(this.cbNewBottle, "cbNewBottle");
            this.cbNewBottle.Name = "cbNewBottle";
            this.cbNewBottle.PenColor = System.Drawing.Color.White;
            this.cbNewBottle.Silent = false;
            // 
            // cbSelectBottle
            // 
            resources.ApplyResources(this.cbSelectBottle, "cbSelectBottle");
            this.cbSelectBottle.AutoSize = false;
            this.cbSelectBottle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cbSelectBottle.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.cbSelectBottle.MaxShownItems = 8;
            this.cbSelectBottle.Name = "cbSelectBottle";
            this.cbSelectBottle.SelectedIndex = -1;
            this.cbSelectBottle.ShowingItems = false;
            this.cbSelectBottle.Silent = false;
            this.cbSelectBottle.SelectedIndexChanged += new System.EventHandler(this.cbSelectBottle_SelectedIndexChanged);
            // 
            // FormSelectBottles
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.ControlBox = false;
            this.Controls.Add(this.cbSelectBottle);
            this.Controls.Add(this.cbNewBottle);
            this.Controls.Add(this.panelLinearityInterval);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.transparentLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectBottles";
            this.Deactivate += new System.EventHandler(this.FormSelectBottles_Deactivate);
            this.Load += new System.EventHandler(this.FormSelectBottles_Load);
            this.panelLinearityInterval.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Writes the chosen content for Position to the cassette form and to
        /// DefaultReagentPositions, then hides the form. With no selection (index -1) nothing is
        /// written, but the form still hides.
        /// </summary>
        public void OKButtonAction(bool newBottle, bool bottleIsInserted)
        {
            if (cbSelectBottle.SelectedIndex > -1)
            {
                if (bottleIsInserted)
                {
                    // The combobox index is cast straight to the enum, so the item order must
                    // follow EnumReagentType's values; index 2, for example, stores whichever type
                    // has value 2.
                    EnumReagentType selectedBottleType = 
                        (EnumReagentType) cbSelectBottle.SelectedIndex;
                    
                    // A true argument forces the new-bottle flag; otherwise the checkbox decides.
                    if (!newBottle)
                        newBottle = cbNewBottle.Checked;

                    frmCassetteCode.SetBottlePositionContent(
                        Position,
                        selectedBottleType,
                        newBottle
                    );
               
                    // The interval is written only when the last visibility pass allowed it, and
                    // only for the checked radio button.
                    if (allowLowLinearityInterval)
                    {
                        if (rbNormalInterval.Checked)
                        {
                            frmCassetteCode.SetLinearityInterval(
                                selectedBottleType,
                                "Normal"
                            );
                        }
                        if (rbPreclinicalInterval.Checked)
                        {
                            frmCassetteCode.SetLinearityInterval(
                                selectedBottleType,
                                "PreClinical"
                            );
                        }
                    }

                    DefaultReagentPositions.SetDefaultContent(Position, selectedBottleType);
                }
                else
                {
                    // Without an inserted bottle, the position is cleared to Unknown whatever was
                    // selected, and it is never marked new.
                    EnumReagentType selectedBottleType = EnumReagentType.Unknown;
                    frmCassetteCode.SetBottlePositionContent(
                        Position,
                        selectedBottleType,
                        false
                    );

                    DefaultReagentPositions.SetDefaultContent(Position, selectedBottleType);
                    
                }
            }      

            this.Hide();
        }

        /// <summary>
        /// Hides the form only when it is open for the removed position and visible; removal of any
        /// other position leaves it alone.
        /// </summary>
        public void CloseOnRemoval(int position)
        {
            if ( (position == this.Position) && this.Visible )
            {
                this.Hide();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // false lets the checkbox alone decide the new-bottle flag.
            OKButtonAction(false, BottleInserted);

            // Clears the combobox's ShowingItems state after OK, as Cancel also does.
            cbSelectBottle.ShowingItems = false;
            return;
        }

        /// <summary>
        /// Numeric pass with no region, so cases 1, 2 and 4 behave as for isUSA false and show the
        /// panel.
        /// </summary>
        private void SetLinearityPanelVisibility(int selection)
        {
            SetLinearityPanelVisibility(selection, false);
        }

        private void SetLinearityPanelVisibility(int selection, bool isUSA)
        {
            // Reset first, so every case that hides the panel also forbids writing an interval.
            allowLowLinearityInterval = false;

            switch (selection)
            {
                case 1:
                case 2:
                case 4:
                    // For example, selection 2 shows the panel and allows the interval when isUSA
                    // is false, and hides it when isUSA is true; case 3 shows it in both.
                    if (isUSA)
                    {
                        panelLinearityInterval.Visible = false;
                    }
                    else
                    {
                        panelLinearityInterval.Visible = true;
                        allowLowLinearityInterval = true;
                    }
                    break;
                case 3:
                    panelLinearityInterval.Visible = true;
                    allowLowLinearityInterval = true;
                    break;
                // 5, 6 and any other value hide the panel.
                case 5:
                case 6:
                    panelLinearityInterval.Visible = false;
                    break;
                default:
                    panelLinearityInterval.Visible = false;
                    break;
            }
            return;
        }

        /// <summary>
        /// The flag follows the panel, so after a combobox change OK saves the interval shown and
        /// none that is hidden.
        /// </summary>
        private void SetLinearityPanelVisibility(EnumReagentType reagentType)
        {
            allowLowLinearityInterval = false;
            switch (reagentType)
            {
                case EnumReagentType.Glucose:
                case EnumReagentType.Lactate:
                case EnumReagentType.Pyruvate:
                case EnumReagentType.Glycerol:
                    panelLinearityInterval.Visible = true;
                    allowLowLinearityInterval = true;
                    break;
                case EnumReagentType.Glutamate:
                case EnumReagentType.Urea:
                    panelLinearityInterval.Visible = false;
                    break;
                // Unknown, Calibrator, the control types and any other value also hide it.
                default:
                    panelLinearityInterval.Visible = false;
                    break;
            }
            return;
        }

        /// <summary>
        /// Hides without writing anything, so the cassette form keeps its previous content.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            cbSelectBottle.ShowingItems = false;
            this.Hide();
        }

        /// <summary>
        /// Compares a new index with the Selection stored by Setup. With Selection 2, choosing 3
        /// shows the box checked and choosing 2 shows it unchecked. With Selection 0, the box is
        /// hidden but left checked.
        /// </summary>
        private void SetNewBottleVisibility(int selection)
        {
            if (selection == 0)
            {
                cbNewBottle.Visible = false;
                cbNewBottle.Checked = false;
            }

            if ((selection != Selection) && (Selection != 0))
            {
                cbNewBottle.Visible = true;
                cbNewBottle.Checked = true;
                return;
            }
            else if (Selection == 0)
            {
                cbNewBottle.Visible = false;
                cbNewBottle.Checked = true; 
                return;
            }
            else if (selection == Selection)
            {
                cbNewBottle.Visible = true;
                cbNewBottle.Checked = false;
                return;
            }
        }

        /// <summary>
        /// Maps a localized combobox string back to a reagent type by comparing it with each
        /// resource string of formInitial's LocRM in turn. The first equal string wins, and a
        /// string that matches none, including one in another language, returns Unknown.
        /// </summary>
        private EnumReagentType GetEnumReagentTypeFromString(string s)
        {
            ResourceManager rm = frmCassetteCode.formInitial.LocRM;

            if (s == rm.GetString("strNoBottle"))
            {
                return EnumReagentType.Unknown;
            }
            if (s == rm.GetString("strGlucose"))
            {
                return EnumReagentType.Glucose;
            }
            if (s == rm.GetString("strLactate"))
            {
                return EnumReagentType.Lactate;
            }
            if (s == rm.GetString("strPyruvate"))
            {
                return EnumReagentType.Pyruvate;
            }
            if (s == rm.GetString("strGlycerol"))
            {
                return EnumReagentType.Glycerol;
            }
            if (s == rm.GetString("strGlutamate"))
            {
                return EnumReagentType.Glutamate;
            }
            if (s == rm.GetString("strUrea"))
            {
                return EnumReagentType.Urea;
            }
            // The calibrator name comes from formInitial's theCalibrator field, not from the
            // resource manager.
            if (s == frmCassetteCode.formInitial.theCalibrator)
            {
                return EnumReagentType.Calibrator;
            }
            if (s == rm.GetString("strControlLow"))
            {
                return EnumReagentType.ControlLow;
            }
            if (s == rm.GetString("strControlNormal"))
            {
                return EnumReagentType.ControlNormal;
            }
            // The high control string maps to ControlElevated.
            if (s == rm.GetString("strControlHigh"))
            {
                return EnumReagentType.ControlElevated;
            }

           return EnumReagentType.Unknown;
        }

        /// <summary>
        /// Follows each combobox change using the type overload, which has no region parameter. A
        /// null SelectedItem leaves the panel and flag as they were.
        /// </summary>
        private void cbSelectBottle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSelectBottle.SelectedItem != null)
            {
                SetLinearityPanelVisibility(
                    GetEnumReagentTypeFromString(cbSelectBottle.SelectedItem.ToString())
                );
            }

            return;
        }

        private void FormSelectBottles_Load(object sender, EventArgs e)
        {
            // Forces white radio button text so it shows on the dark grey background set in
            // InitializeComponent.
            rbNormalInterval.ForeColor = Color.White;
            rbPreclinicalInterval.ForeColor = Color.White;
        }        
        
        private void FormSelectBottles_Deactivate(object sender, EventArgs e)
        {
        }

        // Windows CE brings a form it shows to the front, Mono leaves it where it stood: bring it up once shown.
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value)
                BringToFront();
        }

    }

}
