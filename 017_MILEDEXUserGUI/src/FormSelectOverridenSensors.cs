/*
 * Dialog with check boxes for five sensors, which the owner can tick through SetSensor before
 * showing it. Its result is reported through DialogResult, and the boxes are public fields, so
 * their Checked state is readable after the dialog closes. Both buttons only set DialogResult and
 * hide the form, so the instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using MILEDEX.WinCEControls;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.UserGUI
{
    public class FormSelectOverridenSensors : FormWithTryAction
    {
        TransparentLabel transparentLabel1;

        public CheckBoxSound cbWasteBottlePresentSensor;
        public CheckBoxSound cbWasteFullSensor;
        public CheckBoxSound cbWashEmpty;
        public CheckBoxSound cbHandle;
        public ColoredButton btnCancel;
        public ColoredButton btnOk;

        private FormInitial frmInitial;

        public CheckBoxSound cbWashBottlePresentSensor;

        public FormSelectOverridenSensors(FormInitial aForm)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Stores the owning form, which then applies its shared form attributes to this dialog
            // once the controls exist.
            frmInitial = aForm;
            frmInitial.SetFormAttributes(this);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectOverridenSensors));
            this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
            this.cbWasteBottlePresentSensor = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbWasteFullSensor = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbWashEmpty = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbHandle = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbWashBottlePresentSensor = new MILEDEX.WinCEControls.CheckBoxSound();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.btnOk = new MILEDEX.WinCEControls.ColoredButton();
            this.SuspendLayout();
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
            // cbWasteBottlePresentSensor
            // 
            resources.ApplyResources(this.cbWasteBottlePresentSensor, "cbWasteBottlePresentSensor");
            this.cbWasteBottlePresentSensor.Name = "cbWasteBottlePresentSensor";
            this.cbWasteBottlePresentSensor.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbWasteBottlePresentSensor.Silent = false;
            // 
            // cbWasteFullSensor
            // 
            resources.ApplyResources(this.cbWasteFullSensor, "cbWasteFullSensor");
            this.cbWasteFullSensor.Name = "cbWasteFullSensor";
            this.cbWasteFullSensor.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbWasteFullSensor.Silent = false;
            // 
            // cbWashEmpty
            // 
            resources.ApplyResources(this.cbWashEmpty, "cbWashEmpty");
            this.cbWashEmpty.Name = "cbWashEmpty";
            this.cbWashEmpty.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbWashEmpty.Silent = false;
            // 
            // cbHandle
            // 
            resources.ApplyResources(this.cbHandle, "cbHandle");
            this.cbHandle.Name = "cbHandle";
            this.cbHandle.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbHandle.Silent = false;
            // 
            // cbWashBottlePresentSensor
            // 
            resources.ApplyResources(this.cbWashBottlePresentSensor, "cbWashBottlePresentSensor");
            this.cbWashBottlePresentSensor.Name = "cbWashBottlePresentSensor";
            this.cbWashBottlePresentSensor.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.cbWashBottlePresentSensor.Silent = true;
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
            this.btnCancel.NextControl = null;
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.PressedImage")));
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnOk.BackColorControl = null;
            this.btnOk.Blink = 0;
            this.btnOk.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnOk.LastControl = null;
            this.btnOk.MultipleLines = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.NextControl = null;
            this.btnOk.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOk.NormalImage")));
            this.btnOk.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnOk.PressedImage")));
            this.btnOk.RepeatKey = false;
            this.btnOk.Transparent = true;
            this.btnOk.Type = MILEDEX.WinCEControls.KeyType.OKKey;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FormSelectOverridenSensors
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cbWashBottlePresentSensor);
            this.Controls.Add(this.cbHandle);
            this.Controls.Add(this.cbWashEmpty);
            this.Controls.Add(this.cbWasteFullSensor);
            this.Controls.Add(this.cbWasteBottlePresentSensor);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectOverridenSensors";
            this.ResumeLayout(false);

        }
        #endregion


        private void btnOk_Click(object sender, EventArgs e)
        {
            // Hiding instead of closing keeps the instance and its checkbox state for the next
            // showing.
            DialogResult = DialogResult.OK;
            Hide();
            return;
        }

        /// <summary>
        /// Maps a sensor to its check box, and a sensor with no box here is ignored;
        /// Wash_Waste_Door drives the box named cbHandle.
        /// </summary>
        public void SetSensor(SensorEnum sensor, bool check)
        {
            switch (sensor)
            {
                case SensorEnum.Wash_Waste_Door:
                    cbHandle.Checked = check;
                    break;
                case SensorEnum.WashBottlePresent:
                    cbWashBottlePresentSensor.Checked = check;
                    break;
                case SensorEnum.Wash_empty:
                    cbWashEmpty.Checked = check;
                    break;
                case SensorEnum.WasteBottlePresent:                    
                    cbWasteBottlePresentSensor.Checked = check;
                    break;
                case SensorEnum.WasteFull:
                    cbWasteFullSensor.Checked = check;
                    break;
                default:
                    break;
            }

            return;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only records the result; the boxes keep whatever state the user left them in.
            DialogResult = DialogResult.Cancel;
            Hide();
            return;
        }
    }
}
