using MILEDEX.WinCEControls;
namespace MILEDEX.UserGUI
{
    partial class FormEnterCatheter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TransparentLabel transparentLabel1;
        public ColoredButton btnOK;
        public SIPTextBox editNewCatheter;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        public ColoredButton btnCancel;
        private System.Windows.Forms.Timer FocusTimer;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEnterCatheter));
            this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
            this.editNewCatheter = new MILEDEX.WinCEControls.SIPTextBox();
            this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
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
            // editNewCatheter
            // 
            this.editNewCatheter.AcceptsTab = true;
            resources.ApplyResources(this.editNewCatheter, "editNewCatheter");
            this.editNewCatheter.DiacriticCharacters = true;
            this.editNewCatheter.FolderProof = false;
            this.editNewCatheter.GreekCharacters = false;
            this.editNewCatheter.LastControl = null;
            this.editNewCatheter.Name = "editNewCatheter";
            this.editNewCatheter.NextControl = this.btnOK;
            this.editNewCatheter.Numeric = false;
            this.editNewCatheter.RussianCharacters = false;
            this.editNewCatheter.theInputPanel = null;
            this.editNewCatheter.UpperCase = false;
            this.editNewCatheter.GotFocus += new System.EventHandler(this.editNewCatheter_GotFocus);
            this.editNewCatheter.TextChanged += new System.EventHandler(this.editNewCatheter_TextChanged);
            this.editNewCatheter.LostFocus += new System.EventHandler(this.editNewCatheter_LostFocus);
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
            this.btnCancel.NextControl = this.editNewCatheter;
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.PressedImage")));
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormEnterCatheter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.editNewCatheter);
            this.Controls.Add(this.transparentLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEnterCatheter";
            this.GotFocus += new System.EventHandler(this.FormEnterCatheter_GotFocus);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
