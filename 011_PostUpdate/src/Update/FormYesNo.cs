/*
 * A small modal message box whose message, caption and button set are chosen by the static
 * ShowDialog overloads. Each call builds a new form from resource values, sets the label and
 * caption, and lets Activate show either OK or Yes/No(/Cancel) with a "!" or "?" marker. It then
 * runs the form modally. Each button click sets DialogResult, which closes the modal form and
 * becomes the return value. A one-second timer keeps raising the form while it is enabled, and the
 * resize handler recomputes the panel, marker and button positions from the form's size.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Update
{
    public class FormYesNo : Form
    {
        /// <summary>
        /// Pixel allowances subtracted in FormYesNo_Resize: the caption height, plus a margin used
        /// both vertically and horizontally.
        /// </summary>
        private const int CAPTION_HEIGHT = 34;
        private const int BORDER_WIDTH = 8;
        private const int YMARGIN = 8;

        private Button coloredButtonCancel;
        private Panel transparentPanel1;
        private Label labelYesNoCancel;
        private Button coloredButtonNo;
        private Button coloredButtonYes;
        private Button coloredButtonOK;
        private Label labelType;
        private Timer timer1;

        /// <summary>
        /// Stored by Activate so that FormYesNo_Resize lays out the button set actually shown.
        /// </summary>
        private MessageBoxButtons msgBoxButtons = MessageBoxButtons.OK;

        /// <summary>
        /// Because the constructor is protected, code outside a subclass gets a dialog only through
        /// the static ShowDialog overloads.
        /// </summary>
        protected FormYesNo()
        {
            InitializeComponent();

        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions, fonts, texts and visibility come from the form's resource file. Only
        /// colors, the timer and the event wiring are set in code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormYesNo));
            this.coloredButtonCancel = new Button();
            this.transparentPanel1 = new Panel();
            this.labelYesNoCancel = new Label();
            this.coloredButtonNo = new Button();
            this.coloredButtonYes = new Button();
            this.labelType = new Label();
            this.coloredButtonOK = new Button();
            this.timer1 = new Timer();
            // 
            // coloredButtonCancel
            // 
            this.coloredButtonCancel.BackColor = Color.FromArgb(153, 204, 153);
            this.coloredButtonCancel.Enabled = (bool)resources.GetObject("coloredButtonCancel.Enabled");
            this.coloredButtonCancel.Font = (Font)resources.GetObject("coloredButtonCancel.Font");
            this.coloredButtonCancel.Location = (Point)resources.GetObject("coloredButtonCancel.Location");
            this.coloredButtonCancel.Size = (Size)resources.GetObject("coloredButtonCancel.Size");
            this.coloredButtonCancel.Text = resources.GetString("coloredButtonCancel.Text");
            this.coloredButtonCancel.Visible = (bool)resources.GetObject("coloredButtonCancel.Visible");
            this.coloredButtonCancel.Click += new EventHandler(this.coloredButtonCancel_Click);
            // 
            // transparentPanel1
            // 
            this.transparentPanel1.BackColor = Color.FromArgb(255, 255, 175);
            this.transparentPanel1.Controls.Add(this.labelYesNoCancel);
            this.transparentPanel1.Enabled = (bool)resources.GetObject("transparentPanel1.Enabled");
            this.transparentPanel1.Location = (Point)resources.GetObject("transparentPanel1.Location");
            this.transparentPanel1.Size = (Size)resources.GetObject("transparentPanel1.Size");
            this.transparentPanel1.Text = resources.GetString("transparentPanel1.Text");
            this.transparentPanel1.Visible = (bool)resources.GetObject("transparentPanel1.Visible");
            // 
            // labelYesNoCancel
            // 
            this.labelYesNoCancel.Enabled = (bool)resources.GetObject("labelYesNoCancel.Enabled");
            this.labelYesNoCancel.Font = (Font)resources.GetObject("labelYesNoCancel.Font");
            this.labelYesNoCancel.Location = (Point)resources.GetObject("labelYesNoCancel.Location");
            this.labelYesNoCancel.Size = (Size)resources.GetObject("labelYesNoCancel.Size");
            this.labelYesNoCancel.Text = resources.GetString("labelYesNoCancel.Text");
            this.labelYesNoCancel.TextAlign = (ContentAlignment)resources.GetObject("labelYesNoCancel.TextAlign");
            this.labelYesNoCancel.Visible = (bool)resources.GetObject("labelYesNoCancel.Visible");
            // 
            // coloredButtonNo
            // 
            this.coloredButtonNo.BackColor = Color.FromArgb(153, 204, 153);
            this.coloredButtonNo.Enabled = (bool)resources.GetObject("coloredButtonNo.Enabled");
            this.coloredButtonNo.Font = (Font)resources.GetObject("coloredButtonNo.Font");
            this.coloredButtonNo.Location = (Point)resources.GetObject("coloredButtonNo.Location");
            this.coloredButtonNo.Size = (Size)resources.GetObject("coloredButtonNo.Size");
            this.coloredButtonNo.Text = resources.GetString("coloredButtonNo.Text");
            this.coloredButtonNo.Visible = (bool)resources.GetObject("coloredButtonNo.Visible");
            this.coloredButtonNo.Click += new EventHandler(this.coloredButtonNo_Click);
            // 
            // coloredButtonYes
            // 
            this.coloredButtonYes.BackColor = Color.FromArgb(153, 204, 153);
            this.coloredButtonYes.Enabled = (bool)resources.GetObject("coloredButtonYes.Enabled");
            this.coloredButtonYes.Font = (Font)resources.GetObject("coloredButtonYes.Font");
            this.coloredButtonYes.Location = (Point)resources.GetObject("coloredButtonYes.Location");
            this.coloredButtonYes.Size = (Size)resources.GetObject("coloredButtonYes.Size");
            this.coloredButtonYes.Text = resources.GetString("coloredButtonYes.Text");
            this.coloredButtonYes.Visible = (bool)resources.GetObject("coloredButtonYes.Visible");
            this.coloredButtonYes.Click += new EventHandler(this.coloredButtonYes_Click);
            // 
            // labelType
            // 
            this.labelType.Enabled = (bool)resources.GetObject("labelType.Enabled");
            this.labelType.Font = (Font)resources.GetObject("labelType.Font");
            this.labelType.Location = (Point)resources.GetObject("labelType.Location");
            this.labelType.Size = (Size)resources.GetObject("labelType.Size");
            this.labelType.Text = resources.GetString("labelType.Text");
            this.labelType.TextAlign = (ContentAlignment)resources.GetObject("labelType.TextAlign");
            this.labelType.Visible = (bool)resources.GetObject("labelType.Visible");
            // 
            // coloredButtonOK
            // 
            this.coloredButtonOK.BackColor = Color.FromArgb(153, 204, 153);
            this.coloredButtonOK.Enabled = (bool)resources.GetObject("coloredButtonOK.Enabled");
            this.coloredButtonOK.Font = (Font)resources.GetObject("coloredButtonOK.Font");
            this.coloredButtonOK.Location = (Point)resources.GetObject("coloredButtonOK.Location");
            this.coloredButtonOK.Size = (Size)resources.GetObject("coloredButtonOK.Size");
            this.coloredButtonOK.Text = resources.GetString("coloredButtonOK.Text");
            this.coloredButtonOK.Visible = (bool)resources.GetObject("coloredButtonOK.Visible");
            this.coloredButtonOK.Click += new EventHandler(this.coloredButtonOK_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // FormYesNo
            // 
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.BackColor = Color.FromArgb(255, 255, 175);
            this.ClientSize = (Size)resources.GetObject("$this.ClientSize");
            this.Controls.Add(this.coloredButtonOK);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.coloredButtonYes);
            this.Controls.Add(this.coloredButtonNo);
            this.Controls.Add(this.transparentPanel1);
            this.Controls.Add(this.coloredButtonCancel);
            this.Enabled = (bool)resources.GetObject("$this.Enabled");
            this.Font = (Font)resources.GetObject("$this.Font");
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Location = (Point)resources.GetObject("$this.Location");
            this.Text = resources.GetString("$this.Text");
            this.Visible = (bool)resources.GetObject("$this.Visible");
            this.Resize += new EventHandler(this.FormYesNo_Resize);
        }

        /// <summary>
        /// ActivateForms shows this form modelessly and disables the given form, first re-enabling
        /// a different form disabled earlier. CloseUp hides this form, then re-enables and raises
        /// that form.
        /// </summary>
        private Form SendingForm;
        private void ActivateForms(Form sender)
        {
            if ((SendingForm != null) && (SendingForm != sender)) SendingForm.Enabled = true;

            SendingForm = sender;

            this.Show();
            SendingForm.Enabled = false;
        }

        private void Activate(MessageBoxButtons mbButtons)
        {
            msgBoxButtons = mbButtons;

            // Any value other than OK or YesNoCancel falls to the Yes/No layout. The OK case
            // leaves button positions as they are.
            switch (mbButtons)
            {
                case MessageBoxButtons.OK:
                    this.coloredButtonCancel.Visible = false;
                    this.coloredButtonOK.Visible = true;
                    this.coloredButtonYes.Visible = false;
                    this.coloredButtonNo.Visible = false;
                    this.labelType.Text = "!";
                    break;
                case MessageBoxButtons.YesNo:
                default:
                    this.coloredButtonCancel.Visible = false;
                    this.coloredButtonOK.Visible = false;
                    this.coloredButtonYes.Visible = true;
                    this.coloredButtonNo.Visible = true;
                    // These fixed positions last until the next resize, when FormYesNo_Resize
                    // recomputes them.
                    this.coloredButtonYes.Left = 57;
                    this.coloredButtonNo.Left = 246;
                    this.labelType.Text = "?";
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.coloredButtonCancel.Visible = true;
                    this.coloredButtonOK.Visible = false;
                    this.coloredButtonYes.Visible = true;
                    this.coloredButtonNo.Visible = true;
                    this.coloredButtonYes.Left = 16;
                    this.coloredButtonNo.Left = 152;
                    this.labelType.Text = "?";
                    break;
            }
        }

        public static DialogResult ShowDialog(String text)
        {
            return ShowDialog(text, "", MessageBoxButtons.OK);
        }
        public static DialogResult ShowDialog(String text, String text2)
        {
            return ShowDialog(text, text2, MessageBoxButtons.OK);
        }
        public static DialogResult ShowDialog(String text, MessageBoxButtons mbButtons)
        {
            return ShowDialog(text, "", mbButtons);
        }
        /// <summary>
        /// text goes into the message label and text2 into the caption. The shorter overloads pass
        /// an empty caption and/or OK.
        /// </summary>
        public static DialogResult ShowDialog(String text, String text2, MessageBoxButtons mbButtons)
        {
            FormYesNo formYesNo = new FormYesNo();
            try
            {
                formYesNo.Text = text2;
                formYesNo.labelYesNoCancel.Text = text;
                formYesNo.Activate(mbButtons);
                // Returns once a button sets DialogResult, or Cancel if the form is closed another
                // way.
                return formYesNo.ShowDialog();
            }
            finally
            {
                // Runs even if showing throws, stopping the timer once the dialog has returned.
                formYesNo.timer1.Enabled = false;
            }
        }

        private void coloredButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void CloseUp()
        {
            this.Hide();
            if (SendingForm != null)
            {
                SendingForm.Enabled = true;
                SendingForm.BringToFront();
                SendingForm.Show();
                SendingForm = null;
            }
        }

        private void coloredButtonYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
        }

        private void coloredButtonNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        private void coloredButtonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Raises the form above other windows every 1000 ms while the timer is enabled.
            this.BringToFront();
        }

        private void FormYesNo_Resize(object sender, EventArgs e)
        {

            // All buttons share one row. For a height of 300 and a button height of 40, Top is 300
            // - 40 - 8 - 34 = 218.
            coloredButtonNo.Top = this.Height - coloredButtonNo.Height - YMARGIN - CAPTION_HEIGHT;
            coloredButtonOK.Top = coloredButtonNo.Top;
            coloredButtonYes.Top = coloredButtonNo.Top;
            coloredButtonCancel.Top = coloredButtonNo.Top;

            labelType.Left = this.Width - labelType.Width - YMARGIN;
            // The panel fills the width left of the marker label and ends one margin above the
            // button row. The message label is 2 px smaller than the panel each way.
            transparentPanel1.Width = this.Width - labelType.Width - YMARGIN;
            transparentPanel1.Height = this.Height - coloredButtonNo.Height - YMARGIN * 2 - CAPTION_HEIGHT;
            labelYesNoCancel.Height = transparentPanel1.Height - 2;
            labelYesNoCancel.Width = transparentPanel1.Width - 2;

            switch (msgBoxButtons)
            {
                case MessageBoxButtons.OK:
                case MessageBoxButtons.YesNoCancel:
                    // With width 480 and button width 100, No.Left = 240 - 50 = 190 and Yes.Left =
                    // 95 - 50 = 45. OK then takes 190 and Cancel takes 240 + 95 = 335.
                    coloredButtonNo.Left = this.Width / 2 - coloredButtonNo.Width / 2;
                    coloredButtonYes.Left = coloredButtonNo.Left / 2 - coloredButtonNo.Width / 2;
                    break;
                case MessageBoxButtons.YesNo:
                    // Centers Yes and No at one quarter and three quarters of the width. With
                    // width 480 and button width 100, they land at 70 and 310.
                    coloredButtonYes.Left = this.Width / 4 - coloredButtonYes.Width / 2;
                    coloredButtonNo.Left = this.Width * 3 / 4 - coloredButtonNo.Width / 2;
                    break;
            }

            coloredButtonOK.Left = coloredButtonNo.Left;
            coloredButtonCancel.Left = this.Width / 2 + coloredButtonNo.Left / 2;
        }
    }
}
