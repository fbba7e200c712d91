/*
 * Shows a modal message dialog with OK, OK/Cancel, Yes/No or Yes/No/Cancel buttons and returns the
 * clicked button as a DialogResult. The first three static ShowDialog overloads pass their
 * arguments to the three-argument one. That overload builds a form, fills the message label and
 * title, lets Activate choose the visible buttons, then runs the form modally. Each button handler
 * only sets DialogResult, which ends the modal loop. Activate stores the chosen layout in
 * msgBoxButtons so the Resize handler can reposition buttons and stretch the message panel, while
 * a one-second timer keeps pulling the dialog to the front.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace PostUpdate
{
    /// <summary>
    /// A stand-alone dialog replacement for messageboxes: ok, ok/cancel, yes/no and yes/no/cancel
    /// </summary>
    public class FormYesNo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Allowance for the title bar and frame, subtracted from the outer Height in the Resize
        /// handler so buttons and panel end up inside the client area.
        /// </summary>
        private const int CAPTION_HEIGHT = 34;
        private const int BORDER_WIDTH = 8;
        /// <summary>
        /// Gap kept between controls and the window edge; the Resize handler uses it horizontally
        /// as well as vertically.
        /// </summary>
        private const int YMARGIN = 8;
        private System.Windows.Forms.Button coloredButtonCancel;
        private System.Windows.Forms.Panel transparentPanel1;
        private System.Windows.Forms.Label labelYesNoCancel;
        private System.Windows.Forms.Button coloredButtonNo;
        private System.Windows.Forms.Button coloredButtonYes;
        private System.Windows.Forms.Button coloredButtonOK;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Form disabled while this dialog is shown through ActivateForms; CloseUp re-enables it
        /// and resets this to null.
        /// </summary>
        private Form SendingForm;
        /// <summary>
        /// Layout stored by Activate and read later by the Resize handler; it holds OK, the zero
        /// value, until Activate runs.
        /// </summary>
        private MessageBoxButtons msgBoxButtons;

        /// <summary>
        /// Construct Form
        /// </summary>
        protected FormYesNo()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormYesNo));
            this.coloredButtonCancel = new System.Windows.Forms.Button();
            this.transparentPanel1 = new System.Windows.Forms.Panel();
            this.labelYesNoCancel = new System.Windows.Forms.Label();
            this.coloredButtonNo = new System.Windows.Forms.Button();
            this.coloredButtonYes = new System.Windows.Forms.Button();
            this.labelType = new System.Windows.Forms.Label();
            this.coloredButtonOK = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            // 
            // coloredButtonCancel
            // 
            this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.coloredButtonCancel.Enabled = ((bool)(resources.GetObject("coloredButtonCancel.Enabled")));
            this.coloredButtonCancel.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonCancel.Font")));
            this.coloredButtonCancel.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonCancel.Location")));
            this.coloredButtonCancel.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonCancel.Size")));
            this.coloredButtonCancel.Text = resources.GetString("coloredButtonCancel.Text");
            this.coloredButtonCancel.Visible = ((bool)(resources.GetObject("coloredButtonCancel.Visible")));
            this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonCancel_Click);
            // 
            // transparentPanel1
            // 
            this.transparentPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(175)));
            this.transparentPanel1.Controls.Add(this.labelYesNoCancel);
            this.transparentPanel1.Enabled = ((bool)(resources.GetObject("transparentPanel1.Enabled")));
            this.transparentPanel1.Location = ((System.Drawing.Point)(resources.GetObject("transparentPanel1.Location")));
            this.transparentPanel1.Size = ((System.Drawing.Size)(resources.GetObject("transparentPanel1.Size")));
            this.transparentPanel1.Text = resources.GetString("transparentPanel1.Text");
            this.transparentPanel1.Visible = ((bool)(resources.GetObject("transparentPanel1.Visible")));
            // 
            // labelYesNoCancel
            // 
            this.labelYesNoCancel.Enabled = ((bool)(resources.GetObject("labelYesNoCancel.Enabled")));
            this.labelYesNoCancel.Font = ((System.Drawing.Font)(resources.GetObject("labelYesNoCancel.Font")));
            this.labelYesNoCancel.Location = ((System.Drawing.Point)(resources.GetObject("labelYesNoCancel.Location")));
            this.labelYesNoCancel.Size = ((System.Drawing.Size)(resources.GetObject("labelYesNoCancel.Size")));
            this.labelYesNoCancel.Text = resources.GetString("labelYesNoCancel.Text");
            this.labelYesNoCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelYesNoCancel.TextAlign")));
            this.labelYesNoCancel.Visible = ((bool)(resources.GetObject("labelYesNoCancel.Visible")));
            // 
            // coloredButtonNo
            // 
            this.coloredButtonNo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.coloredButtonNo.Enabled = ((bool)(resources.GetObject("coloredButtonNo.Enabled")));
            this.coloredButtonNo.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonNo.Font")));
            this.coloredButtonNo.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonNo.Location")));
            this.coloredButtonNo.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonNo.Size")));
            this.coloredButtonNo.Text = resources.GetString("coloredButtonNo.Text");
            this.coloredButtonNo.Visible = ((bool)(resources.GetObject("coloredButtonNo.Visible")));
            this.coloredButtonNo.Click += new System.EventHandler(this.coloredButtonNo_Click);
            // 
            // coloredButtonYes
            // 
            this.coloredButtonYes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.coloredButtonYes.Enabled = ((bool)(resources.GetObject("coloredButtonYes.Enabled")));
            this.coloredButtonYes.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonYes.Font")));
            this.coloredButtonYes.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonYes.Location")));
            this.coloredButtonYes.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonYes.Size")));
            this.coloredButtonYes.Text = resources.GetString("coloredButtonYes.Text");
            this.coloredButtonYes.Visible = ((bool)(resources.GetObject("coloredButtonYes.Visible")));
            this.coloredButtonYes.Click += new System.EventHandler(this.coloredButtonYes_Click);
            // 
            // labelType
            // 
            this.labelType.Enabled = ((bool)(resources.GetObject("labelType.Enabled")));
            this.labelType.Font = ((System.Drawing.Font)(resources.GetObject("labelType.Font")));
            this.labelType.Location = ((System.Drawing.Point)(resources.GetObject("labelType.Location")));
            this.labelType.Size = ((System.Drawing.Size)(resources.GetObject("labelType.Size")));
            this.labelType.Text = resources.GetString("labelType.Text");
            this.labelType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelType.TextAlign")));
            this.labelType.Visible = ((bool)(resources.GetObject("labelType.Visible")));
            // 
            // coloredButtonOK
            // 
            this.coloredButtonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.coloredButtonOK.Enabled = ((bool)(resources.GetObject("coloredButtonOK.Enabled")));
            this.coloredButtonOK.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonOK.Font")));
            this.coloredButtonOK.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonOK.Location")));
            this.coloredButtonOK.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonOK.Size")));
            this.coloredButtonOK.Text = resources.GetString("coloredButtonOK.Text");
            this.coloredButtonOK.Visible = ((bool)(resources.GetObject("coloredButtonOK.Visible")));
            this.coloredButtonOK.Click += new System.EventHandler(this.coloredButtonOK_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormYesNo
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(175)));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.coloredButtonOK);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.coloredButtonYes);
            this.Controls.Add(this.coloredButtonNo);
            this.Controls.Add(this.transparentPanel1);
            this.Controls.Add(this.coloredButtonCancel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.Resize += new System.EventHandler(this.FormYesNo_Resize);
        }

        #endregion

        #region Deal with the parent form - work-around

        /// <summary>
        /// Non-modal way of showing the dialog. A previous sender other than the new one is
        /// re-enabled first so it is not left locked. This form is then shown and the new sender
        /// disabled, so it takes no input until CloseUp re-enables it.
        /// </summary>
        private void ActivateForms(Form sender)
        {
            if (SendingForm != null && SendingForm != sender)
                SendingForm.Enabled = true;

            this.SendingForm = sender;
            this.Show();
            this.SendingForm.Enabled = false;
        }
        #endregion

        #region Specific Dialog-Activations
        /// <summary>
        /// Shows only the buttons of the requested set and sets the indicator label to "!" for a
        /// plain OK, "?" otherwise. It stores the set for the Resize handler. The fixed Left values
        /// hold until the window is resized and FormYesNo_Resize recomputes them.
        /// </summary>
        private void Activate(MessageBoxButtons mbButtons)
        {
            msgBoxButtons = mbButtons;
            switch (mbButtons)
            {
                case MessageBoxButtons.OK:
                    coloredButtonCancel.Visible = false;
                    coloredButtonOK.Visible = true;
                    coloredButtonYes.Visible = false;
                    coloredButtonNo.Visible = false;
                    labelType.Text = "!";
                    break;
                case MessageBoxButtons.YesNoCancel:
                    coloredButtonCancel.Visible = true;
                    coloredButtonOK.Visible = false;
                    coloredButtonYes.Visible = true;
                    coloredButtonNo.Visible = true;
                    coloredButtonYes.Left = 16;
                    coloredButtonNo.Left = 152;
                    labelType.Text = "?";
                    break;
                // OK and Cancel keep the positions loaded from the resources.
                case MessageBoxButtons.OKCancel:
                    coloredButtonCancel.Visible = true;
                    coloredButtonOK.Visible = true;
                    coloredButtonYes.Visible = false;
                    coloredButtonNo.Visible = false;
                    labelType.Text = "?";
                    break;
                // Every value other than OK, OKCancel and YesNoCancel is shown as Yes/No.
                default:	// MessageBoxButtons.YesNo
                    coloredButtonCancel.Visible = false;
                    coloredButtonOK.Visible = false;
                    coloredButtonYes.Visible = true;
                    coloredButtonNo.Visible = true;
                    coloredButtonYes.Left = 57;
                    coloredButtonNo.Left = 246;
                    labelType.Text = "?";
                    break;
            }
        }
        #endregion

        #region public ShowDialog methods
        /// <summary>
        /// setze den text der mit ok bestätigt weren muß (2 zeilen)
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(string text)
        {
            // Empty title and a single OK button.
            return FormYesNo.ShowDialog(text, "", MessageBoxButtons.OK);
        }

        /// <summary>
        /// setze den text der mit ok bestätigt weren muß (2 zeilen) und setze den Fenstertitel
        /// </summary>
        /// <param name="text"></param>
        /// <param name="text2"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(string text, string text2)
        {
            return FormYesNo.ShowDialog(text, text2, MessageBoxButtons.OK);
        }

        /// <summary>
        /// setze den text der mit den messageboxButtons angebot wird
        /// </summary>
        /// <param name="text"></param>
        /// <param name="mbButtons"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(string text, MessageBoxButtons mbButtons)
        {
            return FormYesNo.ShowDialog(text, "", mbButtons);
        }

        /// <summary>
        /// setze den text der mit den messageboxButtons angebot wird und setze den Fenstertitel
        /// </summary>
        /// <param name="text"></param>
        /// <param name="text2"></param>
        /// <param name="mbButtons"></param>
        /// <returns></returns>
        /// <remarks>entspricht msgBox (3 Zeilen)</remarks>
        public static DialogResult ShowDialog(string text, string text2, MessageBoxButtons mbButtons)
        {
            // A fresh form per call; because the constructor is protected, outside callers get
            // instances only through these overloads.
            FormYesNo dialog = new FormYesNo();
            try
            {
                dialog.Text = text2;
                dialog.labelYesNoCancel.Text = text;
                dialog.Activate(mbButtons);
                // Blocks until a button handler sets DialogResult or the window is closed, then
                // returns that value.
                return dialog.ShowDialog();
            }
            finally
            {
                // Stops the bring-to-front timer even if showing the dialog throws, so it stops
                // ticking once the dialog is gone.
                dialog.timer1.Enabled = false;
            } 
        }
        #endregion

        #region Button-handlers
        private void coloredButtonCancel_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it, and ShowDialog returns this
            // value.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Counterpart of ActivateForms: hides this form, then re-enables, raises and shows the
        /// stored sender and forgets it. Without a stored sender it only hides.
        /// </summary>
        private void CloseUp()
        {
            this.Hide();
            if (this.SendingForm != null)
            {
            this.SendingForm.Enabled = true;
            this.SendingForm.BringToFront();
            this.SendingForm.Show();
            this.SendingForm = null;
            }
        }

        private void coloredButtonYes_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
        }

        private void coloredButtonNo_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        private void coloredButtonOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Runs every second (Interval 1000, enabled from construction), so the dialog keeps
        /// returning on top of other windows.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            BringToFront();
        }

        #endregion

        /// <summary>
        /// Anchors the buttons to the bottom edge and the indicator label to the right edge, then
        /// fills the rest with the message panel. With Height 200 and buttons 24 high, buttons get
        /// Top 200-24-8-34 = 134 and the panel Height 200-24-8-8-34 = 126.
        /// </summary>
        private void FormYesNo_Resize(object sender, System.EventArgs e)
        {
            coloredButtonNo.Top = this.Height - coloredButtonNo.Height - YMARGIN - CAPTION_HEIGHT;
            coloredButtonOK.Top = coloredButtonNo.Top;
            coloredButtonYes.Top = coloredButtonNo.Top;
            coloredButtonCancel.Top = coloredButtonNo.Top;

            // The indicator label sits at the right edge with a margin, and the panel takes the
            // width left of it.
            labelType.Left = this.Width - labelType.Width - YMARGIN;
            transparentPanel1.Width = this.Width - labelType.Width - YMARGIN;
            transparentPanel1.Height = this.Height - coloredButtonNo.Height - YMARGIN - YMARGIN - CAPTION_HEIGHT;
            // Two pixels smaller than the panel so the message label stays inside it.
            labelYesNoCancel.Height = transparentPanel1.Height - 2;
            labelYesNoCancel.Width = transparentPanel1.Width - 2;

            // OKCancel, and any value other than OK, YesNoCancel or YesNo, matches no case and
            // keeps the Yes and No positions already set.
            switch (msgBoxButtons)
            {
                case MessageBoxButtons.OK:
                case MessageBoxButtons.YesNoCancel:
                    // With Width 400 and buttons 100 wide: No at 200-50 = 150 and Yes at 75-50 =
                    // 25. OK then also lands at 150 and Cancel at 200+75 = 275.
                    coloredButtonNo.Left = this.Width / 2 - coloredButtonNo.Width / 2;
                    coloredButtonYes.Left = coloredButtonNo.Left / 2 - coloredButtonNo.Width / 2;
                    break;
                case MessageBoxButtons.YesNo:
                    // Centres Yes and No on the quarter and three-quarter points: Width 400 and
                    // buttons 100 wide give 50 and 250.
                    coloredButtonYes.Left = (this.Width / 4) - coloredButtonYes.Width / 2;
                    coloredButtonNo.Left = (3 * this.Width / 4) - coloredButtonNo.Width / 2;
                    break;
            }
            // OK shares No's position; Cancel goes to the window centre plus half of No's Left.
            // Both lines run for every layout, including those where these buttons are hidden.
            coloredButtonOK.Left = coloredButtonNo.Left;
            coloredButtonCancel.Left = this.Width / 2 + coloredButtonNo.Left / 2;
        }
    }
    
}
