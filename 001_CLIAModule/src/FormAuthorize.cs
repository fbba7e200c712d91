/*
 * A login dialog collects a user name and password for one authorization category and reports the
 * outcome to the owning FormCLIA and to CLIA. Setting AuthorizeCathegory picks the caption, and
 * the category also decides which of the Last*UserName fields is used. Load fills those fields
 * through CLIA.GetLastUser. Each time the form gains focus or changes visibility, it pre-fills the
 * user name for the category's group. OK passes the category and credentials to
 * formCLIA.Authorize, colours the form by the result, records the accepted user and rewrites
 * LastUsers.ini. Success or Cancel sends the action through CLIA.SendISCUSflexAuthorizedAction,
 * stops the owner's timer and hides the form instead of closing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.WindowsCE.Forms;
using MILEDEX.OSAccess;

namespace CLIAModule
{
    // ***********************************************************************
    internal class ApplicationIdentifierObject
    // ***********************************************************************
    {
        public string AI;
        public string theData;

        /// <summary>
        /// Stores the two strings exactly as passed; nothing is checked or copied.
        /// </summary>
        public ApplicationIdentifierObject(string anAI, string aData)
        {
            AI = anAI;
            theData = aData;
        }
    }
    // ***********************************************************************
    public class FormAuthorize : System.Windows.Forms.Form
    // ***********************************************************************
    {
        private System.Windows.Forms.Label lblHeader;
        protected MILEDEX.WinCEControls.SIPTextBox tbUserName;
        private MILEDEX.WinCEControls.SIPTextBox tbPassword;
        private MILEDEX.WinCEControls.ColoredButton btnCancel;
        private MILEDEX.WinCEControls.ColoredButton btnOK;

        /// <summary>
        /// Matches the signature of Control.Focus (no arguments, returns bool), so BeginInvoke can
        /// queue a focus change on a text box.
        /// </summary>
        private delegate bool InvokeDelegate();
       
        /// <summary>
        /// The owning form, set in the constructor; OK, Cancel and the activity handlers all call
        /// into it, so it must not be null.
        /// </summary>
        private FormCLIA formCLIA;

        /// <summary>
        /// Feedback palette: Yellowish is the neutral ready state, Redish marks rejected accounts
        /// or controls out of limits, Orangeish marks a name/password mismatch and Greenish marks
        /// success.
        /// </summary>
        private System.Drawing.Color Yellowish = System.Drawing.Color.FromArgb(240, 240, 0);
        private System.Drawing.Color Redish = System.Drawing.Color.FromArgb(255, 64, 64);
        private System.Drawing.Color Orangeish = System.Drawing.Color.FromArgb(255, 176, 16);
        private System.Drawing.Color Greenish = System.Drawing.Color.FromArgb(64, 255, 64);

        public MILEDEX.WinCEControls.TransparentLabel lblMessage;
        private MILEDEX.WinCEControls.TransparentLabel lblAuthorization;
        // ------------------------------------------------------------
        public string LastControlUserName;
        /// <summary>
        /// One remembered user name per category group, used to pre-fill the user name box.
        /// LastControlUserName is shared by five categories, and LastAdministratorUserName also
        /// serves ChangeExternalStatusApplication.
        /// </summary>
        public string LastNormalUserName;
        public string LastBatchUserName;
        public string LastSwitchUserName;
        public string LastEventUserName;
        public string LastAdministratorUserName;
        public string LastQAUserName;
        private MILEDEX.WinCEControls.TransparentLabel lblUserName;

        private MILEDEX.OSAccess.AuthorizeCathegory _authorizeCathegory = AuthorizeCathegory.Administrator;
        private MILEDEX.WinCEControls.TransparentLabel lblPassword;
        /// <summary>
        /// When true, a successful OK leaves the colours and message unchanged and sends the action
        /// to CLIA with false as its second argument.
        /// </summary>
        public bool AuthorizeForRunningControlsOnly = false;
        public int AnalytesCombination = 0;



        // ------------------------------------------------------------
        public MILEDEX.OSAccess.AuthorizeCathegory AuthorizeCathegory
        // ------------------------------------------------------------
        {
            get 
            {
                return _authorizeCathegory;
            }
            set 
            {
                _authorizeCathegory = value;
                // Each case sets only the caption text. AccessServiceApplication leaves the
                // previous caption in place, and any category not listed does the same.
                switch (_authorizeCathegory)
                {
                    case AuthorizeCathegory.Administrator:
                        lblAuthorization.Text = "Administrator Authorization";
                        break;
                    case AuthorizeCathegory.AccessControlSettingsApplication:
                        lblAuthorization.Text = "Run Control Samples Authorization";
                        break;
                    case AuthorizeCathegory.AccessQualityAssuranceApplication:
                        lblAuthorization.Text = "Access QA settings Authorization";
                        break;
                    case AuthorizeCathegory.AccessPrintingApplication:
                        lblAuthorization.Text = "Access Printing settings Authorization";
                        break;
                    case AuthorizeCathegory.AccessSamplePrintingApplication:
                        lblAuthorization.Text = "Access Printing Authorization";
                        break;
                    case AuthorizeCathegory.CopyApplication:
                        lblAuthorization.Text = "Access Copying Authorization";
                        break;
                    case AuthorizeCathegory.DataBaseApplication:
                        lblAuthorization.Text = "Access Database Authorization";
                        break;
                    case AuthorizeCathegory.NormalSamplesRunApplication:
                        lblAuthorization.Text = "Run Normal Samples Authorization";
                        break;
                    case AuthorizeCathegory.BatchSamplesRunApplication:
                        lblAuthorization.Text = "Run Batch Samples Authorization";
                        break;
                    case AuthorizeCathegory.CarriageActionReagentCalibrators:
                    case AuthorizeCathegory.ChangeAnalyserOnlineOrOfflineApplication:
                        lblAuthorization.Text = "Switch Reagent and Calibrator Authorization";
                        break;
                    case AuthorizeCathegory.AccessEventsSettingsApplication:
                    case AuthorizeCathegory.CarriageActionError:
                    case AuthorizeCathegory.CarriageActionWarning:
                        lblAuthorization.Text = "Events Authorization";
                        break;
                    case AuthorizeCathegory.AccessServiceApplication:
                        break;
                    case AuthorizeCathegory.ChangeExternalStatusApplication:
                        lblAuthorization.Text = "Service code Authorization";
                        break;
                }
                ;
            }
        }
        // ------------------------------------------------------------
        private void ShowLabelsAndButtons(bool doShow)
        // ------------------------------------------------------------
        {
            btnOK.Visible = doShow;
            // Cancel and the message label stay visible whatever doShow is, so with doShow false
            // the user can still read the message and leave, but cannot edit or press OK.
            btnCancel.Visible = true;
            tbUserName.Enabled = doShow;
            tbPassword.Enabled = doShow;
            lblAuthorization.Visible = doShow;
            lblMessage.Visible = true;
        }
        // ------------------------------------------------------------
        public void SetControlsOK()
        // ------------------------------------------------------------
        {
            // Resets the form to the ready state: neutral colour, empty message and editable
            // inputs.
            SetLabelsBackground(Yellowish);
            lblMessage.Text = "";
            ShowLabelsAndButtons(true);
        }
        // ------------------------------------------------------------
        public void SetControlsOK(bool isOK)
        // ------------------------------------------------------------
        {
            // Only the normal and batch sample run categories react to isOK. For example,
            // BatchSamplesRunApplication with isOK false turns the form red and shows "Controls
            // not within limits", yet the inputs stay enabled so a login is still possible.
            switch (AuthorizeCathegory)
            {
                case AuthorizeCathegory.NormalSamplesRunApplication:
                case AuthorizeCathegory.BatchSamplesRunApplication:
                    {
                        if (isOK)
                        {
                            SetLabelsBackground(Yellowish);
                            lblMessage.Text = "";
                            ShowLabelsAndButtons(true);
                        }
                        else
                        {
                            SetLabelsBackground(Redish);
                            lblMessage.Text = "Controls not within limits";
                            ShowLabelsAndButtons(true);
                        }
                        break;
                    }
                default:
                    {
                        SetLabelsBackground(Yellowish);
                        ShowLabelsAndButtons(true);
                        lblMessage.Text = "";
                        break;
                    }
            }

        }
        // ------------------------------------------------------------
        public FormAuthorize(MILEDEX.OSAccess.AuthorizeCathegory ac, FormCLIA aForm)
        // ------------------------------------------------------------
        {
            // InitializeComponent must run before the category is assigned, because the property
            // setter writes lblAuthorization.Text and would fail on a null label.
            this.InitializeComponent();
            AuthorizeCathegory = ac;
            formCLIA = aForm;
        }
        // ------------------------------------------------------------
        protected override void Dispose(bool disposing)
        // ------------------------------------------------------------
        {
            base.Dispose(disposing);
        }
        // ------------------------------------------------------------
        internal MILEDEX.WinCEControls.SIP.SipControl sip;
        // ------------------------------------------------------------
        private void InitializeComponent()
        // ------------------------------------------------------------
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAuthorize));
            this.lblHeader = new System.Windows.Forms.Label();
            this.sip = new MILEDEX.WinCEControls.SIP.SipControl();
            this.lblMessage = new MILEDEX.WinCEControls.TransparentLabel();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
            this.tbPassword = new MILEDEX.WinCEControls.SIPTextBox();
            this.tbUserName = new MILEDEX.WinCEControls.SIPTextBox();
            this.lblPassword = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblUserName = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblAuthorization = new MILEDEX.WinCEControls.TransparentLabel();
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
            // sip
            // 
            this.sip.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(128)));
            this.sip.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.sip.Layout = MILEDEX.WinCEControls.SIP.KeyLayout.ButtonLayout.layoutCLIA;
            this.sip.Location = new System.Drawing.Point(110, 259);
            this.sip.Name = "sip";
            this.sip.Size = new System.Drawing.Size(680, 245);
            this.sip.TabIndex = 9;
            this.sip.TabStop = false;
            this.sip.TargetTextBox = null;
            this.sip.Enter += new System.EventHandler(this.sip_Enter);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = false;
            this.lblMessage.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(128)));
            this.lblMessage.Blink = 0;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblMessage.FrameColor = System.Drawing.Color.Black;
            this.lblMessage.Framed = false;
            this.lblMessage.Location = new System.Drawing.Point(125, 78);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(544, 29);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Authorization, user name and password mismatch";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMessage.Transparent = false;
            this.lblMessage.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColorControl = null;
            this.btnCancel.Blink = 0;
            this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnCancel.LastControl = this.btnOK;
            this.btnCancel.Location = new System.Drawing.Point(683, 532);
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
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecordActivity_MouseDown);
            // 
            // btnOK
            // 
            this.btnOK.BackColorControl = null;
            this.btnOK.Blink = 0;
            this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnOK.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.btnOK.LastControl = this.tbPassword;
            this.btnOK.Location = new System.Drawing.Point(525, 532);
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
            this.btnOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecordActivity_MouseDown);
            // 
            // tbPassword
            // 
            this.tbPassword.AcceptsTab = true;
            this.tbPassword.DiacriticCharacters = false;
            this.tbPassword.FolderProof = false;
            this.tbPassword.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular);
            this.tbPassword.GreekCharacters = false;
            this.tbPassword.LastControl = this.tbUserName;
            this.tbPassword.Location = new System.Drawing.Point(347, 193);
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
            this.tbPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RecordActivity_KeyDown);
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
            this.tbUserName.Location = new System.Drawing.Point(347, 139);
            this.tbUserName.MaxLength = 15;
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.NextControl = this.tbPassword;
            this.tbUserName.Numeric = false;
            this.tbUserName.RussianCharacters = false;
            this.tbUserName.Size = new System.Drawing.Size(216, 30);
            this.tbUserName.TabIndex = 1;
            this.tbUserName.theInputPanel = null;
            this.tbUserName.UpperCase = true;
            this.tbUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RecordActivity_KeyDown);
            this.tbUserName.GotFocus += new System.EventHandler(this.tbUserName_GotFocus);
            this.tbUserName.TextChanged += new System.EventHandler(this.tbUserName_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = false;
            this.lblPassword.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(128)));
            this.lblPassword.Blink = 0;
            this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPassword.FrameColor = System.Drawing.Color.Black;
            this.lblPassword.Framed = false;
            this.lblPassword.Location = new System.Drawing.Point(216, 195);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(105, 23);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPassword.Transparent = false;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = false;
            this.lblUserName.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(128)));
            this.lblUserName.Blink = 0;
            this.lblUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblUserName.FrameColor = System.Drawing.Color.Black;
            this.lblUserName.Framed = false;
            this.lblUserName.Location = new System.Drawing.Point(216, 141);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(105, 23);
            this.lblUserName.TabIndex = 7;
            this.lblUserName.Text = "User Name:";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblUserName.Transparent = false;
            // 
            // lblAuthorization
            // 
            this.lblAuthorization.AutoSize = false;
            this.lblAuthorization.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(128)));
            this.lblAuthorization.Blink = 0;
            this.lblAuthorization.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblAuthorization.FrameColor = System.Drawing.Color.Black;
            this.lblAuthorization.Framed = false;
            this.lblAuthorization.Location = new System.Drawing.Point(199, 44);
            this.lblAuthorization.Name = "lblAuthorization";
            this.lblAuthorization.Size = new System.Drawing.Size(397, 29);
            this.lblAuthorization.TabIndex = 8;
            this.lblAuthorization.Text = "Switch Reagent and Calibrator Authorization";
            this.lblAuthorization.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAuthorization.Transparent = false;
            // 
            // FormAuthorize
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(128)));
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.sip);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblAuthorization);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAuthorize";
            this.Text = "FormAuthorize";
            this.Load += new System.EventHandler(this.FormAuthorize_Load);
            this.GotFocus += new System.EventHandler(this.FormAuthorize_GotFocus);
            // Mono raises no GotFocus on a form whose control takes the focus: run it when shown.
            this.VisibleChanged += new System.EventHandler(this.FormAuthorize_GotFocus);
            this.Click += new System.EventHandler(this.FormAuthorize_Click);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RecordActivity_KeyDown);
            this.ResumeLayout(false);
        }

        // --------------------------------
        private void SetLabelsBackground(System.Drawing.Color aColor)
        // --------------------------------
        {
            // Gives the form and every label the same colour. The text boxes and buttons keep
            // their own colours.
            this.BackColor = aColor;
            lblAuthorization.BackColor = aColor;
            lblHeader.BackColor = aColor;
            lblMessage.BackColor = aColor;
            lblUserName.BackColor = aColor;
            lblPassword.BackColor = aColor;
            sip.BackColor = aColor;
        }
        // --------------------------------
        private void SaveLastUsers()
        // --------------------------------
        {
            // Rewrites the whole file on every call with all seven names, not only the one that
            // changed. A null name is written as its key followed by an empty value. Any I/O
            // exception is not caught here and leaves OK's click handler.
            using (StreamWriter aFile = new StreamWriter("\\NAND Store\\MCU\\CLIA\\LastUsers.ini"))
            {
                aFile.WriteLine("[LastUsers]");
                aFile.WriteLine("LastBatchUser=" + LastBatchUserName);
                aFile.WriteLine("LastControlUser=" + LastControlUserName);
                aFile.WriteLine("LastEventUser=" + LastEventUserName);
                aFile.WriteLine("LastNormalUser=" + LastNormalUserName);
                aFile.WriteLine("LastSwitchUser=" + LastSwitchUserName);
                aFile.WriteLine("LastAdminUser=" + LastAdministratorUserName);
                aFile.WriteLine("LastQAUser=" + LastQAUserName);
            }
        }
        // --------------------------------
        private void btnOK_Click(object sender, System.EventArgs e)
        // --------------------------------
        {
            // The result decides both the feedback and where focus goes. Account problems return
            // focus to the user name, while a mismatch selects the password so it can be retyped.
            // A result not listed here leaves the form as it is.
            switch (formCLIA.Authorize(AuthorizeCathegory, tbUserName.Text, tbPassword.Text))
            {
                case MILEDEX.OSAccess.AuthorizeResult.aurAuthorizeOK:
                    {
                        if (!AuthorizeForRunningControlsOnly)
                        {
                            lblMessage.Visible = false;
                            SetLabelsBackground(Greenish);
                        }
                        // This mapping must stay in step with the one in FormAuthorize_GotFocus,
                        // or a name saved under one group will be offered for another.
                        // AccessServiceApplication has no case, so its logins are not remembered.
                        switch (AuthorizeCathegory)
                        {
                            case AuthorizeCathegory.AccessQualityAssuranceApplication:
                                LastQAUserName = tbUserName.Text;
                                break;

                            case AuthorizeCathegory.AccessControlSettingsApplication:
                            case AuthorizeCathegory.AccessPrintingApplication:
                            case AuthorizeCathegory.AccessSamplePrintingApplication:
                            case AuthorizeCathegory.CopyApplication:
                            case AuthorizeCathegory.DataBaseApplication:
                                LastControlUserName = tbUserName.Text;
                                break;

                            case AuthorizeCathegory.NormalSamplesRunApplication:
                                LastNormalUserName = tbUserName.Text;
                                break;

                            case AuthorizeCathegory.BatchSamplesRunApplication:
                                LastBatchUserName = tbUserName.Text;
                                break;

                            case AuthorizeCathegory.CarriageActionReagentCalibrators:
                            case AuthorizeCathegory.ChangeAnalyserOnlineOrOfflineApplication:
                                LastSwitchUserName = tbUserName.Text;
                                break;

                            case AuthorizeCathegory.AccessEventsSettingsApplication:
                            case AuthorizeCathegory.CarriageActionError:
                            case AuthorizeCathegory.CarriageActionWarning:
                                LastEventUserName = tbUserName.Text;
                                break;

                            case AuthorizeCathegory.ChangeExternalStatusApplication:
                            case AuthorizeCathegory.Administrator:
                                LastAdministratorUserName = tbUserName.Text;
                                break;

                        }
                        // The action is sent before the timer stops and the form hides, so CLIA
                        // learns of the authorization even though the dialog stays alive for the
                        // next use.
                        CLIA.SendISCUSflexAuthorizedAction(AuthorizeCathegory, !AuthorizeForRunningControlsOnly);
                        formCLIA.StopTimer();
                        Hide();
                        break;
                    }
                case MILEDEX.OSAccess.AuthorizeResult.ausPasswordOld:
                    {
                        lblMessage.Text = "User account has expired";
                        lblMessage.Visible = true;
                        SetLabelsBackground(Redish);
                        tbUserName.Focus();
                        tbUserName.SelectAll();
                        break;
                    }
                case MILEDEX.OSAccess.AuthorizeResult.ausAccountLocked:
                    {
                        lblMessage.Text = "User account is locked";
                        lblMessage.Visible = true;
                        SetLabelsBackground(Redish);
                        tbUserName.Focus();
                        tbUserName.SelectAll();
                        break;
                    }
                case MILEDEX.OSAccess.AuthorizeResult.ausPrivilegesOld:
                    {
                        lblMessage.Text = "User is not authorized";
                        lblMessage.Visible = true;
                        SetLabelsBackground(Redish);
                        tbUserName.Focus();
                        tbUserName.SelectAll();
                        break;
                    }
                case MILEDEX.OSAccess.AuthorizeResult.aurPasswordOld:
                    {
                        lblMessage.Text = "User name/password mismatch";
                        lblMessage.Visible = true;
                        SetLabelsBackground(Orangeish);
                        tbPassword.Focus();
                        tbPassword.SelectAll();
                        break;
                    }
            }
            // Runs after every OK press, whether or not the login succeeded, so the file is
            // rewritten even when no name changed.
            SaveLastUsers();
        }
        // --------------------------------
        public void DoCancel()
        // --------------------------------
        {
            // The parameterless form used by the Cancel button always reports the refusal to CLIA.
            DoCancel(true);
        }

        public void DoCancel(bool sendAuthorize)
        {
            // With false, the dialog is dismissed without telling CLIA anything, so callers can
            // close it silently; the owner's timer is stopped in either case.
            if (sendAuthorize)
            {
                CLIA.SendISCUSflexAuthorizedAction(AuthorizeCathegory, false);
            }
            formCLIA.StopTimer();
            Hide();

        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DoCancel();
        }

        private void FormAuthorize_Load(object sender, System.EventArgs e)
        {
            // Loads every remembered name once, when the form is first loaded. The switch group is
            // read only under CarriageActionReagentCalibrators, even though
            // ChangeAnalyserOnlineOrOfflineApplication shares that name.
            LastAdministratorUserName = CLIA.GetLastUser(AuthorizeCathegory.Administrator);
            LastBatchUserName = CLIA.GetLastUser(AuthorizeCathegory.BatchSamplesRunApplication);
            LastControlUserName = CLIA.GetLastUser(AuthorizeCathegory.AccessControlSettingsApplication);
            LastEventUserName = CLIA.GetLastUser(AuthorizeCathegory.AccessEventsSettingsApplication);
            // "UNKNOWN" is treated as no stored name. The events group falls back first to
            // CarriageActionWarning and then to CarriageActionError, so any of the three
            // categories can supply it.
            if (LastEventUserName == "UNKNOWN")
            {
                LastEventUserName = CLIA.GetLastUser(AuthorizeCathegory.CarriageActionWarning);
                if (LastEventUserName == "UNKNOWN")
                {
                    LastEventUserName = CLIA.GetLastUser(AuthorizeCathegory.CarriageActionError);
                }
            }
            LastNormalUserName = CLIA.GetLastUser(AuthorizeCathegory.NormalSamplesRunApplication);
            LastSwitchUserName = CLIA.GetLastUser(AuthorizeCathegory.CarriageActionReagentCalibrators);
            LastQAUserName = CLIA.GetLastUser(AuthorizeCathegory.AccessQualityAssuranceApplication);
        }

        /// <summary>
        /// Wired to both text boxes, so the on-screen keyboard always types into whichever box has
        /// focus, using the "CLIA" culture.
        /// </summary>
        private void tbUserName_GotFocus(object sender, System.EventArgs e)
        {
            if (sender is System.Windows.Forms.TextBox)
            {
                sip.TargetTextBox = sender as System.Windows.Forms.TextBox;
                sip.SelectCulture("CLIA");
            }
        }


        private void tbPassword_GotFocus(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// Also runs when the form is hidden, because VisibleChanged fires both ways; each run
        /// re-fills the user name and clears the password. Setting tbUserName.Text also raises
        /// TextChanged, which forces the name to upper case.
        /// </summary>
        private void FormAuthorize_GotFocus(object sender, System.EventArgs e)
        {
            switch (AuthorizeCathegory)
            {
                case AuthorizeCathegory.AccessQualityAssuranceApplication:
                    tbUserName.Text = LastQAUserName;
                    break;

                case AuthorizeCathegory.AccessControlSettingsApplication:
                case AuthorizeCathegory.AccessPrintingApplication:
                case AuthorizeCathegory.AccessSamplePrintingApplication:
                case AuthorizeCathegory.CopyApplication:
                case AuthorizeCathegory.DataBaseApplication:
                    tbUserName.Text = LastControlUserName;
                    break;

                case AuthorizeCathegory.AccessEventsSettingsApplication:
                case AuthorizeCathegory.CarriageActionError:
                case AuthorizeCathegory.CarriageActionWarning:
                    tbUserName.Text = LastEventUserName;
                    break;

                case AuthorizeCathegory.NormalSamplesRunApplication:
                    tbUserName.Text = LastNormalUserName;
                    break;

                case AuthorizeCathegory.BatchSamplesRunApplication:
                    tbUserName.Text = LastBatchUserName;
                    break;

                case AuthorizeCathegory.CarriageActionReagentCalibrators:
                case AuthorizeCathegory.ChangeAnalyserOnlineOrOfflineApplication:
                    tbUserName.Text = LastSwitchUserName;
                    break;

                case AuthorizeCathegory.ChangeExternalStatusApplication:
                case AuthorizeCathegory.Administrator:
                    tbUserName.Text = LastAdministratorUserName;
                    break;
            }
            // Focus is queued with BeginInvoke rather than set directly, so it is applied after
            // the current focus or visibility event finishes. A remembered name sends the cursor
            // straight to the password.
            if (tbUserName.Text != "")
            {
                BeginInvoke(new InvokeDelegate(tbPassword.Focus));
            }
            else
            {
                BeginInvoke(new InvokeDelegate(tbUserName.Focus));
            }
            tbPassword.Text = "";
            // Repaints the keyboard in whatever colour the last result left on the form, since
            // SetLabelsBackground may have run since the keyboard was last coloured.
            sip.BackColor = this.BackColor;
        }

        private void FormAuthorize_Click(object sender, System.EventArgs e)
        {
            // A tap on empty form area moves focus to OK rather than leaving it on a text box.
            btnOK.Focus();
        }

        private void RecordActivity_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Any key press in the form or the text boxes is reported to the owning form.
            formCLIA.RecordActivity();
        }

        private void RecordActivity_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Presses on the OK and Cancel buttons count as activity too.
            formCLIA.RecordActivity();
        }

        private void sip_Enter(object sender, System.EventArgs e)
        {
            // The on-screen Enter key follows the NextControl chain. From the user name it moves
            // to the password and selects its text. From the password, whose NextControl is btnOK,
            // it clicks OK, so Enter submits the login.
            if (sip.TargetTextBox is MILEDEX.WinCEControls.SIPTextBox)
            {
                MILEDEX.WinCEControls.SIPTextBox sipt = sip.TargetTextBox as MILEDEX.WinCEControls.SIPTextBox;
                if (sipt.NextControl is MILEDEX.WinCEControls.SIPTextBox)
                {
                    sip.TargetTextBox = (sipt.NextControl as MILEDEX.WinCEControls.SIPTextBox);
                    sip.TargetTextBox.Focus();
                    sip.TargetTextBox.SelectAll();

                }
                else if (sipt.NextControl is MILEDEX.WinCEControls.ColoredButton)
                {
                    MILEDEX.WinCEControls.ColoredButton cb = sipt.NextControl as MILEDEX.WinCEControls.ColoredButton;
                    cb.DoClick();
                }
            }
        }

        private void tbUserName_TextChanged(object sender, System.EventArgs e)
        {
            // Upper-cases every edit. The reassignment may raise this event again, but
            // upper-casing text that is already upper case gives the same text, so the loop stops.
            tbUserName.Text = tbUserName.Text.ToUpper();
        }
    }
}
