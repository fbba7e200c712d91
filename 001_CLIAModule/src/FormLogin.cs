/*
 * Administrator login screen for the CLIA module. It passes the typed user name and password to
 * the FormCLIA that created it and, on success, shows that form and hides itself. Key presses in
 * the text boxes and mouse presses on the buttons or form report activity to FormCLIA. Whenever
 * the form gets focus or its visibility changes, it clears the message and password and focuses
 * the password box if a user name is already there, else the user name box. An on-screen keypad
 * types into the text box that last got focus.
 */
using System;
using System.Windows.Forms;
using CLIAModule;
using MILEDEX.OSAccess;
using MILEDEX.WinCEControls;

namespace CLIAModule
{
    #region FormLogin
    public class FormLogin : Form
    {
        /// <summary>
        /// Matches the bool-returning Control.Focus so focus calls can be queued through
        /// BeginInvoke.
        /// </summary>
        private delegate bool InvokeDelegate();

        private System.Windows.Forms.Label lblHeader;
        private MILEDEX.WinCEControls.ColoredButton btnCancel;
        private MILEDEX.WinCEControls.ColoredButton btnOK;
        private MILEDEX.WinCEControls.SIPTextBox tbPassword;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
        private MILEDEX.WinCEControls.SIPTextBox tbUserName;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblMessage;
        internal MILEDEX.WinCEControls.SIP.SipControl sip;

        /// <summary>
        /// Set by the constructor and used by every handler below, so the form needs a non-null
        /// owner.
        /// </summary>
        private FormCLIA formCLIA = null;
        public FormLogin(FormCLIA aForm)
        {
            InitializeComponent();
            formCLIA = aForm;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogin));
            this.lblHeader = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.sip = new MILEDEX.WinCEControls.SIP.SipControl();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
            this.tbPassword = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbUserName = new MILEDEX.WinCEControls.SIPTextBox();
            this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(800, 32);
            this.lblHeader.Text = "ISCUSflex CLIA module";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(144, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(512, 32);
            this.label1.Text = "Administrator login";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblMessage.Location = new System.Drawing.Point(144, 92);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(512, 32);
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // sip
            // 
            this.sip.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.sip.Layout = MILEDEX.WinCEControls.SIP.KeyLayout.ButtonLayout.layoutCLIA;
            this.sip.Location = new System.Drawing.Point(109, 283);
            this.sip.Name = "sip";
            this.sip.Size = new System.Drawing.Size(680, 245);
            this.sip.TabIndex = 9;
            this.sip.TabStop = false;
            this.sip.TargetTextBox = null;
            this.sip.Enter += new System.EventHandler(this.sip_Enter);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColorControl = null;
            this.btnCancel.Blink = 0;
            this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnCancel.LastControl = this.btnOK;
            this.btnCancel.Location = new System.Drawing.Point(690, 557);
            this.btnCancel.MultipleLines = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NextControl = this.tbUserName;
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = null;
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Size = new System.Drawing.Size(99, 33);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // btnOK
            // 
            this.btnOK.BackColorControl = null;
            this.btnOK.Blink = 0;
            this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnOK.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnOK.LastControl = this.tbPassword;
            this.btnOK.Location = new System.Drawing.Point(567, 557);
            this.btnOK.MultipleLines = false;
            this.btnOK.Name = "btnOK";
            this.btnOK.NextControl = this.btnCancel;
            this.btnOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOK.NormalImage")));
            this.btnOK.PressedImage = null;
            this.btnOK.RepeatKey = false;
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 3;
            this.btnOK.TabStop = false;
            this.btnOK.Text = "OK";
            this.btnOK.Transparent = true;
            this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // tbPassword
            // 
            this.tbPassword.AcceptsTab = true;
            this.tbPassword.DiacriticCharacters = false;
            this.tbPassword.FolderProof = false;
            this.tbPassword.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbPassword.GreekCharacters = false;
            this.tbPassword.LastControl = this.tbUserName;
            this.tbPassword.Location = new System.Drawing.Point(368, 213);
            this.tbPassword.MaxLength = 15;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.NextControl = this.btnOK;
            this.tbPassword.Numeric = false;
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.RussianCharacters = false;
            this.tbPassword.Size = new System.Drawing.Size(216, 30);
            this.tbPassword.TabIndex = 2;
            this.tbPassword.theInputPanel = null;
            this.tbPassword.UpperCase = false;
            this.tbPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbPassword.GotFocus += new System.EventHandler(this.tbUserName_GotFocus);
            // 
            // tbUserName
            // 
            this.tbUserName.AcceptsTab = true;
            this.tbUserName.DiacriticCharacters = true;
            this.tbUserName.FolderProof = false;
            this.tbUserName.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbUserName.GreekCharacters = false;
            this.tbUserName.LastControl = this.btnCancel;
            this.tbUserName.Location = new System.Drawing.Point(368, 159);
            this.tbUserName.MaxLength = 15;
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.NextControl = this.tbPassword;
            this.tbUserName.Numeric = false;
            this.tbUserName.RussianCharacters = false;
            this.tbUserName.Size = new System.Drawing.Size(216, 30);
            this.tbUserName.TabIndex = 1;
            this.tbUserName.theInputPanel = null;
            this.tbUserName.UpperCase = true;
            this.tbUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.tbUserName.GotFocus += new System.EventHandler(this.tbUserName_GotFocus);
            this.tbUserName.TextChanged += new System.EventHandler(this.tbUserName_TextChanged);
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.AutoSize = false;
            this.transparentLabel3.BackColor = System.Drawing.Color.Silver;
            this.transparentLabel3.Blink = 0;
            this.transparentLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel3.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel3.Framed = false;
            this.transparentLabel3.Location = new System.Drawing.Point(231, 213);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(105, 23);
            this.transparentLabel3.TabIndex = 5;
            this.transparentLabel3.Text = "Password:";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.Transparent = false;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.AutoSize = false;
            this.transparentLabel2.BackColor = System.Drawing.Color.Silver;
            this.transparentLabel2.Blink = 0;
            this.transparentLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular);
            this.transparentLabel2.FrameColor = System.Drawing.Color.Black;
            this.transparentLabel2.Framed = false;
            this.transparentLabel2.Location = new System.Drawing.Point(230, 159);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(105, 23);
            this.transparentLabel2.TabIndex = 7;
            this.transparentLabel2.Text = "User Name:";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.Transparent = false;
            // 
            // FormLogin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.sip);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.Text = "FormLogin";
            this.Load += new System.EventHandler(this.FormLogin_Load);
            this.GotFocus += new System.EventHandler(this.FormLogin_GotFocus);
            // Mono raises no GotFocus on a form whose control takes the focus: run it when shown.
            this.VisibleChanged += new System.EventHandler(this.FormLogin_GotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Public, so code outside this form can also clear the message, stop FormCLIA's timer and
        /// hide the login.
        /// </summary>
        public void DoCancel()
        {
            lblMessage.Text = "";
            formCLIA.StopTimer();
            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DoCancel();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Checks the credentials against the Administrator category; any result not listed in
            // the switch leaves the form and message unchanged.
            AuthorizeResult retVal = formCLIA.Authorize(AuthorizeCathegory.Administrator, tbUserName.Text, tbPassword.Text);

            switch (retVal)
            {
                case AuthorizeResult.aurAuthorizeOK:
                    lblMessage.Text = "";
                    formCLIA.Show();
                    formCLIA.BringToFront();
                    Hide();
                    break;
                // Account problems put focus back on the user name with its text selected, so
                // typing replaces it.
                case AuthorizeResult.ausPasswordOld:
                    lblMessage.Text = "User account has expired";
                    tbUserName.Focus();
                    tbUserName.SelectAll();
                    break;
                case AuthorizeResult.ausAccountLocked:
                    lblMessage.Text = "User account is locked";
                    tbUserName.Focus();
                    tbUserName.SelectAll();
                    break;
                case AuthorizeResult.ausPrivilegesOld:
                    lblMessage.Text = "User is not authorized";
                    tbUserName.Focus();
                    tbUserName.SelectAll();
                    break;
                // A name/password mismatch selects only the password, keeping the user name for
                // the retry.
                case AuthorizeResult.aurPasswordOld:
                    lblMessage.Text = "User name/password mismatch";
                    tbPassword.Focus();
                    tbPassword.SelectAll();
                    break;
            }
        }

        /// <summary>
        /// Both text boxes use this handler: it points the keypad at the box that got focus and
        /// selects the keypad's "CLIA" culture.
        /// </summary>
        private void tbUserName_GotFocus(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                sip.TargetTextBox = sender as TextBox;
                this.sip.SelectCulture("CLIA");
            }
        }

        private void tbPassword_GotFocus(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Focus changes are queued with BeginInvoke so they run after the current event has been
        /// handled. The password is cleared every time the form is reinitialised.
        /// </summary>
        private void InitForm()
        {
            this.lblMessage.Text = "";

            if (tbUserName.Text != "")
            {
                this.BeginInvoke(new InvokeDelegate(this.tbPassword.Focus));
            }
            else
            {
                this.BeginInvoke(new InvokeDelegate(this.tbUserName.Focus));
            }
            this.tbPassword.Text = "";
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {

        }

        private void FormLogin_GotFocus(object sender, EventArgs e)
        {
            InitForm();
        }

        private void KeyDown_RecordActivity(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            formCLIA.RecordActivity();
        }

        private void MouseDown_RecordActivity(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            formCLIA.RecordActivity();
        }

        /// <summary>
        /// Keypad Enter moves along the NextControl chain. From the user name, focus and selection
        /// move to the password. From the password, whose next control is the OK button, the button
        /// is clicked and the login runs.
        /// </summary>
        private void sip_Enter(object sender, EventArgs e)
        {
            if (sip.TargetTextBox is SIPTextBox)
            {
                SIPTextBox fSIPTextBox = sip.TargetTextBox as SIPTextBox;
                if (fSIPTextBox.NextControl is SIPTextBox)
                {
                    sip.TargetTextBox = fSIPTextBox.NextControl as SIPTextBox;
                    sip.TargetTextBox.Focus();
                    sip.TargetTextBox.SelectAll();
                }
                else 
                    if (fSIPTextBox.NextControl is ColoredButton)
                    {
                        ColoredButton fButton = fSIPTextBox.NextControl as ColoredButton;
                        fButton.DoClick();
                    }
            }
        }

        /// <summary>
        /// Upper-cases the user name as it is typed, e.g. "admin" becomes "ADMIN".
        /// </summary>
        private void tbUserName_TextChanged(object sender, EventArgs e)
        {
            tbUserName.Text = tbUserName.Text.ToUpper();
        }
    }
    #endregion
}
