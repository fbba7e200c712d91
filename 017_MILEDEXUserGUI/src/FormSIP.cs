/*
 * Provides a borderless on-screen keyboard dialog in which values for other forms are edited:
 * patient data, a reagent cassette code, graph scaling, a catheter name, network settings, event
 * text and time, vial IDs and a service code. The mode is read from formInitial.SIPfor on every
 * focus, OK and Cancel, so it must be set before the form is used. All input panels share one
 * rectangle, and the one in front is the one in use; the shared SipControl types into whichever
 * text box last got focus. OK copies the edited values into the owning form's controls for the
 * current mode, Cancel restores the caller's state, and both end in DoHide. Cassette-code boxes
 * re-validate on every text change, and the event time is edited in a pop-up hour/minute panel
 * converted between 12- and 24-hour forms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MILEDEX.Common;
using MILEDEX.SeriesBase;
using MILEDEX.WinCEControls;
using MILEDEX.WinCEControls.SIP;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.UserGUI
{
    /// <summary>
    /// Description of FormSIP.
    /// </summary>
    public class FormSIP : Form
    {
        const int SIP_TOP_HIDE_POSITION = 603;
        const int SIP_TOP_SHOW_POSITION = 326;
        const int SIP_LEFT_HIDE_POSITION = -797;
        const int SIP_LEFT_SHOW_POSITION = 10;
        /// <summary>
        /// Shared rectangle given to every input panel by the constructor, so the panels overlap
        /// exactly and z-order alone decides which is seen.
        /// </summary>
        const int PANELS_TOP = 6;
        const int PANELS_LEFT = 10;
        const int PANELS_WIDTH = 766;
        const int PANELS_HEIGHT = 246;

        /// <summary>
        /// Product codes passed to RackCodeConverter.Encode when a code is generated, and compared
        /// with the decoded product code when a typed code is checked.
        /// </summary>
        const uint RACK_CODE_PRODUCTION = 0;
        const uint RACK_CODE_CLEANING = 255;

        private FormInitial formInitial;

        /// <summary>
        /// Set to true when the reagent cassette dialog is left by OK or Cancel; it is never set
        /// back to false here.
        /// </summary>
        public bool leavingSIP = false;

        private IContainer components;
        private Button bt37;
        private Panel pnGeneral;
        private Panel pnDesign1;
        private Button bt32;
        private Button bt13;
        private Button bt31;
        private Button bt15;
        private Button bt22;
        private Button bt19;
        private Button bt20;
        private PictureBox pictureBox1;
        private Label label8;
        private Label lbSIPLanguage;
        private Label label3;
        private ComboBox comboxSIPLanguage;
        private Panel pnSip1;
        public SIPTextBox txtbPatID;
        public SIPTextBox txtbNotes;
        public SIPTextBox txtbLastName;
        public SIPTextBox txtbFirstName;
        internal Label lbPatID;
        internal Label lbLastName;
        internal Label lbFirstName;
        internal Label lbNotes;
        internal Label lbFunc;
        internal SipControl sip;
        internal CheckBox checkBoxUseNormalInterval;
        internal Label labelYMin;
        internal Label labelNormalIntervalMax;
        internal Label labelNormalIntervalMin;
        internal Label labelYMax;
        internal Label labelYMaxUnit;
        internal Label labelYMinUnit;
        internal Label labelYAxisScale;
        internal Panel pnScaling;
        internal Panel pnPatient;
        internal ColoredButton btOK;
        internal ColoredButton btCancel;
        internal SIPNumericBox sipNumericBoxYMax;
        internal SIPNumericBox sipNumericBoxYMin;
        internal SIPNumericBox sipNumericBoxNormalIntervalMax;
        internal SIPNumericBox sipNumericBoxNormalIntervalMin;
        internal Panel pnCatheter;
        internal SIPTextBox sipTextBoxEdit;
        internal CheckBoxSound checkBoxSendData;
        internal Label label1;
        internal Label label5;
        internal CheckBoxSound checkBoxSendLog;
        internal Panel panelRemoteLogHost;
        internal SIPNumericBox sipTextBoxRemoteLogPort;
        internal SIPTextBox sipTextBoxRemoteLogHost;
        internal Panel pnNetwork;
        internal Panel pnControlQuestion;
        internal Label labelEnterCode;
        internal SIPTextBox sipTextBoxServiceCode;
        internal Label labelEnterReagentCassetteCode;
        internal Label transparentLabelCodeError;
        private TransparentPanel transparentPanel4;
        private TransparentPanel transparentPanel2;
        internal SIPTextBox textBoxReagentCassetteCode3;
        internal SIPTextBox textBoxReagentCassetteCode2;
        internal SIPTextBox textBoxReagentCassetteCode1;
        private TransparentPanel transparentPanelChange;
        internal Panel pnReagCassCode;
        internal TransparentPanel transparentPanelCassetteCode;
        internal SIPTextBox tboxText;
        internal TransparentLabel transparentLabel2;
        internal Panel pnEvents;
        internal SIPTextBox tbVialID;
        internal TransparentLabel labelVialID;
        internal Panel pnVialID;
        internal Label lbCathName;
        private TransparentPanel pnlTime;
        internal SIPTextBox tboxTime;
        internal DateTimePicker dtPick;
        internal TransparentLabel pnlDate;
        internal TransparentLabel lblTime;
        internal ColoredButton btnTimeOK;
        internal Panel pnlAMPM;
        internal RadioButton rbPM;
        internal RadioButton rbAM;
        internal TransparentLabel transparentLabel16;
        internal TransparentLabel lblHour;
        internal SIPNumUpDown udMinutes;
        internal SIPNumUpDown udHours;
        internal SIPNumericBox sipTextBoxRemoteDataPort;
        internal SIPTextBox sipTextBoxRemoteDataHost;
        internal Panel panelRemoteDataHost;
        internal ColoredButton coloredButtonNoCode;
        internal TransparentPanel panelNormalInterval;
        internal CheckBoxSound cbNetworkStoreSIP;
        internal SIPTextBox tbNetworkStoreSIP;
        internal ComboboxOwnerDrawn cboxHelp;

        /// <summary>
        /// Concatenation of the three cassette-code boxes, rebuilt on every text change;
        /// CheckReagentCassetteCode validates this field.
        /// </summary>
        public string CassetteCode = "";
        /// <summary>
        /// Previous hour value, used by udHours_ValueChanged to detect an 11 to 12 or 12 to 11
        /// step; the initial -1 matches neither, so the first change never flips AM/PM.
        /// </summary>
        double LastHourValue = -1;

        /// <summary>
        /// Error text put back on transparentLabelCodeError whenever the label is not showing the
        /// cleaning-cassette notice, so a later decode failure shows this text.
        /// </summary>
        public string originalCodeIsNotCorrect = "";

        /// <summary>
        /// Stacks the eight input panels on the same rectangle, hides the panel-selector buttons,
        /// and keeps the owner so later handlers can reach the other forms. formInitial must be
        /// assigned before btCancel.Text is set, because the text comes from its resource manager.
        /// </summary>
        public FormSIP(FormInitial f)
        {
            InitializeComponent();

            pnPatient.Top = PANELS_TOP;
            pnPatient.Left = PANELS_LEFT;
            pnPatient.Width = PANELS_WIDTH;
            pnPatient.Height = PANELS_HEIGHT;

            pnReagCassCode.Top = PANELS_TOP;
            pnReagCassCode.Left = PANELS_LEFT;
            pnReagCassCode.Width = PANELS_WIDTH;
            pnReagCassCode.Height = PANELS_HEIGHT;

            pnScaling.Top = PANELS_TOP;
            pnScaling.Left = PANELS_LEFT;
            pnScaling.Width = PANELS_WIDTH;
            pnScaling.Height = PANELS_HEIGHT;

            pnCatheter.Top = PANELS_TOP;
            pnCatheter.Left = PANELS_LEFT;
            pnCatheter.Width = PANELS_WIDTH;
            pnCatheter.Height = PANELS_HEIGHT;

            pnNetwork.Top = PANELS_TOP;
            pnNetwork.Left = PANELS_LEFT;
            pnNetwork.Width = PANELS_WIDTH;
            pnNetwork.Height = PANELS_HEIGHT;

            pnEvents.Top = PANELS_TOP;
            pnEvents.Left = PANELS_LEFT;
            pnEvents.Width = PANELS_WIDTH;
            pnEvents.Height = PANELS_HEIGHT;

            pnVialID.Top = PANELS_TOP;
            pnVialID.Left = PANELS_LEFT;
            pnVialID.Width = PANELS_WIDTH;
            pnVialID.Height = PANELS_HEIGHT;

            pnControlQuestion.Top = PANELS_TOP;
            pnControlQuestion.Left = PANELS_LEFT;
            pnControlQuestion.Width = PANELS_WIDTH;
            pnControlQuestion.Height = PANELS_HEIGHT;

            bt13.Visible = false;
            bt15.Visible = false;

            bt19.Visible = false;
            bt20.Visible = false;
            bt22.Visible = false;

            bt31.Visible = false;
            bt32.Visible = false;

            bt37.Visible = false;

            formInitial = f;

            btCancel.Text =  formInitial.LocRM.GetString("strCancel");
        }

        /// <summary>
        /// Shared GotFocus handler for the input boxes. It points the keyboard at the focused box,
        /// picks a key layout, and sets whether OK is enabled for the current mode. For example, in
        /// Network mode the host boxes get "ENG" and the two port boxes get "NUM"; in Patient mode
        /// the boxes get the current UI culture's three-letter Windows name.
        /// </summary>
        void txtb_GotFocus(object sender, System.EventArgs e)
        {
            if (sender is TextBox)
            {
                sip.TargetTextBox = sender as TextBox;
                // Port boxes and every box in Scaling mode take numbers, so they get the numeric
                // layout whatever the mode.
                if (sender == sipTextBoxRemoteDataPort || sender == sipTextBoxRemoteLogPort || formInitial.SIPfor == SIPforEnum.Scaling)
                {
                    sip.SelectCulture("NUM");
                }
                else
                {
                    if (formInitial.SIPfor == SIPforEnum.ControlQuestion ||
                        formInitial.SIPfor == SIPforEnum.ReagCassCode ||
                        formInitial.SIPfor == SIPforEnum.Network)
                        formInitial.formSIP.sip.SelectCulture("ENG");
                    else
                        sip.SelectCulture(
                            CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName);
                }

                // Focusing any text box in Events mode closes the time pop-up, so it never stays
                // open over the text entry.
                if (formInitial.SIPfor == SIPforEnum.Events)
                {
                    CloseTimePanel(sender, e);
                    btOK.Enabled = (tboxText.Text.Length > 0);
                }

                if (formInitial.SIPfor == SIPforEnum.CatheterfromPatient || formInitial.SIPfor == SIPforEnum.Catheter)
                {
                    // A catheter name of just "-" is refused, the same rule
                    // sipTextBoxEdit_TextChanged applies while typing.
                    btOK.Enabled = (sipTextBoxEdit.Text.Length > 0)  && sipTextBoxEdit.Text != "-";
                }
                else if (formInitial.SIPfor == SIPforEnum.VialID||
                          formInitial.SIPfor == SIPforEnum.VialIDbatch)
                    btOK.Enabled = (tbVialID.Text.Length > 0);
                else if (formInitial.SIPfor == SIPforEnum.Scaling)
                    btOK.Enabled = true;
                else if (formInitial.SIPfor == SIPforEnum.Patient)
                {
                    btOK.Enabled = (txtbPatID.Text.Length > 0);
                }
            }
        }

        /// <summary>
        /// Maps a language-combo entry to the culture code passed to sip.SelectCulture. For example
        /// "GermanAustrian" gives "DEU"; "Special" gives an empty string and any text not listed
        /// gives null.
        /// </summary>
        string SelectedLanguage(string ThreeLetters)
        {
            switch (ThreeLetters)
            {
                case "Czech":
                    return "CZE";
                case "Danish":
                    return "DAN";
                case "GermanAustrian":
                    return "DEU";
                case "USInternational":
                    return "ENG";
                case "French":
                    return "FRA";
                case "Greek":
                    return "GRE";
                case "Dutch (Netherlands)":
                    return "NLD";
                case "Italian":
                    return "ITA";
                case "Norwegian":
                    return "NOR";
                case "Russian":
                    return "RUS";
                case "Spanish":
                    return "SPA";
                case "SwedishFinnish":
                    return "SWE";
                case "Turkish":
                    return "TUR";
                case "Special":
                    return "";
                case "Numerical":
                    return "NMU";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each selector handler brings one input panel to the front and titles it in lbFunc; the
        /// constructor hides these buttons, so they act only if shown elsewhere.
        /// </summary>
        void bt13_Click(object sender, EventArgs e)
        {
            pnPatient.BringToFront();
            lbFunc.Text = "PATIENT INFO";
            lbFunc.BringToFront();
        }
        void bt15_Click(object sender, EventArgs e)
        {
            pnReagCassCode.BringToFront();
            lbFunc.Text = "REAGENT CASSETTE";
            lbFunc.BringToFront();
        }
        void bt19_Click(object sender, EventArgs e)
        {
            pnScaling.BringToFront();
            lbFunc.Text = "SCALING";
            lbFunc.BringToFront();
        }
        void bt20_Click(object sender, EventArgs e)
        {
            pnCatheter.BringToFront();
            lbFunc.Text = "SETTINGS AND CONTROLS";
            lbFunc.BringToFront();
        }
        void bt22_Click(object sender, EventArgs e)
        {
            pnNetwork.BringToFront();
            lbFunc.Text = "NETWORK";
            lbFunc.BringToFront();
        }
        void bt31_Click(object sender, EventArgs e)
        {
            pnEvents.BringToFront();
            lbFunc.Text = "EVENTS FOR         ";
            lbFunc.BringToFront();
        }
        void bt32_Click(object sender, EventArgs e)
        {
            pnVialID.BringToFront();
            lbFunc.Text = "GRAPHS";
            lbFunc.BringToFront();
        }
        void bt37_Click(object sender, EventArgs e)
        {
            pnControlQuestion.BringToFront();
            lbFunc.Text = "CONTROL QUESTION";
            lbFunc.BringToFront();
        }
        /// <summary>
        /// Undoes the caller's state for the current mode without copying any values back. For a
        /// catheter started from the patient form, it re-enables the status bar and reports an
        /// empty name with false, so the patient form adds nothing.
        /// </summary>
        void btCancel_Click(object sender, EventArgs e)
        {
            if (formInitial.SIPfor == SIPforEnum.CatheterfromPatient)
            {
                formInitial.formStatus.HideDialogSelector(false);
                formInitial.FormStatusEnable(
                    true, FormStatus.DialogIndicatorTab.ditPatient);

                formInitial.formPatient.AddNewCatheterFromSipForm("", false);

            }
            else if (formInitial.SIPfor == SIPforEnum.Events)
            {
                formInitial.formGraphs.frmEvents.buttonAction(false);
            }
            else if (formInitial.SIPfor == SIPforEnum.Patient)
            {
                formInitial.formStatus.HideDialogSelector(false);
                formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditPatient);
            }

            // OK may have been disabled by the validation handlers; it is enabled again so the
            // next use of the dialog does not start with OK off.
            btOK.Enabled = true;
            
            if (formInitial.SIPfor == SIPforEnum.ReagCassCode)
            {
                leavingSIP = true;
            }
            DoHide();
        }

        /// <summary>
        /// Shows the selected layout code in lbSIPLanguage and switches the keyboard to it; for an
        /// entry SelectedLanguage does not know, the label gets null as its text.
        /// </summary>
        void comboxSIPLanguage_SelectedValueChanged(object sender, EventArgs e)
        {
            lbSIPLanguage.Text = SelectedLanguage(
                        comboxSIPLanguage.SelectedItem.ToString());
            sip.SelectCulture(lbSIPLanguage.Text);
        }


        /// <summary>
        /// Common exit for OK and Cancel: invalid-character blocking is switched back on before the
        /// form hides, matching the value set in InitializeComponent.
        /// </summary>
        private void DoHide()
        {
            sip.BlockInvalidInputChars = true;
            this.Hide();
        }

        /// <summary>
        /// Switches the service-code panel between its two looks. Only when approval is awaited in
        /// ControlQuestion mode does it turn red, ask for the access code and hide the help list;
        /// in every other case it restores the grey of InitializeComponent, asks for the service
        /// code and shows the help list.
        /// </summary>
        internal void SetServiceCodeAttributes(bool waitingForApproval)
        {
            if (waitingForApproval & formInitial.SIPfor.Equals(SIPforEnum.ControlQuestion))
            {
                pnGeneral.BackColor = Color.Red;
                labelEnterCode.Text = formInitial.LocRM.GetString("strAccesCode");
                cboxHelp.Visible = false;
            }
            else
            {
                pnGeneral.BackColor = Color.FromArgb(221, 221, 221);
                labelEnterCode.Text = formInitial.LocRM.GetString("strServiceCode");
                cboxHelp.Visible = true;
            }
        }

        /// <summary>
        /// Writes the edited values back to the form that owns the current mode, then hides.
        /// Patient, Scaling, Catheter, Network, VialID and VialIDbatch copy fields and hide.
        /// ControlQuestion, ReagCassCode, Events and CatheterfromPatient add the extra steps
        /// described below.
        /// </summary>
        void btOK_Click(object sender, System.EventArgs e)
        {
            if (formInitial.SIPfor == SIPforEnum.Patient)
            {
                // The patient form's own checks run after all four fields are copied, so they see
                // the complete new entry.
                formInitial.formPatient.textBoxIDNumber.Text = txtbPatID.Text;
                formInitial.formPatient.textBoxFirstName.Text = txtbFirstName.Text;
                formInitial.formPatient.textBoxLastName.Text = txtbLastName.Text;
                formInitial.formPatient.textBoxNotes.Text = txtbNotes.Text;
                formInitial.formPatient.CheckNewPatientButton();
                formInitial.formPatient.CheckLastPatientTextChange(0);
                formInitial.formStatus.HideDialogSelector(false);
                formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditPatient);
                formInitial.formPatient.BringToFront();
                DoHide();
            }
            else if (formInitial.SIPfor == SIPforEnum.Scaling)
            {
                formInitial.formIscusParameters.sipNumericBoxYMax.Text = this.sipNumericBoxYMax.Text;
                formInitial.formIscusParameters.sipNumericBoxYMin.Text = this.sipNumericBoxYMin.Text;
                formInitial.formIscusParameters.checkBoxUseNormalInterval.Checked = this.checkBoxUseNormalInterval.Checked;
                formInitial.formIscusParameters.sipNumericBoxNormalIntervalMax.Text = this.sipNumericBoxNormalIntervalMax.Text;
                formInitial.formIscusParameters.sipNumericBoxNormalIntervalMin.Text = this.sipNumericBoxNormalIntervalMin.Text;
                DoHide();
            }
            else if (formInitial.SIPfor == SIPforEnum.Catheter)
            {
                formInitial.formIscusParameters.sipTextBoxEdit.Text = sipTextBoxEdit.Text;
                DoHide();
            }
            else if (formInitial.SIPfor == SIPforEnum.Network)
            {
                formInitial.formIscusParameters.sipTextBoxRemoteDataHost.Text = sipTextBoxRemoteDataHost.Text;
                formInitial.formIscusParameters.sipTextBoxRemoteDataPort.Text = sipTextBoxRemoteDataPort.Text;
                formInitial.formIscusParameters.sipTextBoxRemoteLogHost.Text = sipTextBoxRemoteLogHost.Text;
                formInitial.formIscusParameters.sipTextBoxRemoteLogPort.Text = sipTextBoxRemoteLogPort.Text;
                formInitial.formIscusParameters.tbNetworkStorage.Text = tbNetworkStoreSIP.Text;
                formInitial.formIscusParameters.cbNetworkStorage.Checked = cbNetworkStoreSIP.Checked;
                // The storage path box on the parameters form is shown only when network storage
                // is checked, as it is here.
                formInitial.formIscusParameters.tbNetworkStorage.Visible = cbNetworkStoreSIP.Checked;
                formInitial.formIscusParameters.checkBoxSendData.Checked = checkBoxSendData.Checked;
                formInitial.formIscusParameters.checkBoxSendLog.Checked = checkBoxSendLog.Checked;
                formInitial.formIscusParameters.panelRemoteLogHost.Visible = panelRemoteLogHost.Visible;

                DoHide();
            }
            else if (formInitial.SIPfor == SIPforEnum.ControlQuestion)
            {
                var serviceCodeHandlerResult = DialogResult.Cancel;

                // The status-message form is kept modal while the service code is checked; the
                // finally block clears the flag even when ServiceCodeHandler throws.
                formInitial.formStatusMessages.ModalDialog = true;
                try
                {
                    serviceCodeHandlerResult = formInitial.formActions.formQuestion.ServiceCodeHandler(sipTextBoxServiceCode.Text);
                }
                finally
                {
                    formInitial.formStatusMessages.ModalDialog = false;
                }
                // OK: the dialog hides, then the GUI is set to 0, all work packages are suspended,
                // the database is closed and the machine is reset, in that order. Cancel only
                // hides. Ignore returns to the normal service-code look with an empty box. Any
                // other result selects the typed code and leaves it for another try.
                if (serviceCodeHandlerResult == DialogResult.OK)
                {
                    DoHide();
                    formInitial.theIViewController.SetGUI(0);
                    formInitial.theIViewController.SuspendAllWorkpackages(true);
                    formInitial.theIViewController.ForceCloseDatabase();
                    formInitial.theIViewController.ResetMachine();

                    formInitial.formStatusMessages.ModalDialog = false;
                }
                else if (serviceCodeHandlerResult == DialogResult.Cancel)
                    DoHide();
                else if (serviceCodeHandlerResult == DialogResult.Ignore)
                {
                    SetServiceCodeAttributes(false);
                    sipTextBoxServiceCode.Text = "";
                    sipTextBoxServiceCode.Focus();
                }
                else
                {
                    sipTextBoxServiceCode.SelectAll();
                    sipTextBoxServiceCode.Focus();
                }
            }
            else if (formInitial.SIPfor == SIPforEnum.ReagCassCode)
            {
                // OK is enabled only for an empty code or one of nine characters that
                // CheckReagentCassetteCode accepted, so other codes are never copied to the
                // cassette form.
                if (btOK.Enabled)
                {
                    formInitial.formCassetteCode.textBoxReagentCassetteCode1.Text = textBoxReagentCassetteCode1.Text;
                    formInitial.formCassetteCode.textBoxReagentCassetteCode2.Text = textBoxReagentCassetteCode2.Text;
                    // Clearing the third box before assigning it makes its Text change even when
                    // the new code equals the old one, so a TextChanged handler on that box runs
                    // each time.
                    formInitial.formCassetteCode.textBoxReagentCassetteCode3.Text = "";
                    formInitial.formCassetteCode.textBoxReagentCassetteCode3.Text = textBoxReagentCassetteCode3.Text;
                    leavingSIP = true;

                    DoHide();
                }
            }
            else if (formInitial.SIPfor == SIPforEnum.Events)
            {
                // The form hides first, then the text, date, hour, minute and AM/PM state are
                // copied, and only then is the events form's OK handler run, so it sees the new
                // values.
                DoHide();

                formInitial.formGraphs.frmEvents.tboxText.Text = tboxText.Text;
                formInitial.formGraphs.frmEvents.dtPick.Value = dtPick.Value;
                formInitial.formGraphs.frmEvents.udHours.Text = udHours.Text;
                formInitial.formGraphs.frmEvents.udHours.Value = udHours.Value;
                formInitial.formGraphs.frmEvents.udMinutes.Text = udMinutes.Text;
                formInitial.formGraphs.frmEvents.udMinutes.Value = udMinutes.Value;
                formInitial.formGraphs.frmEvents.rbAM.Checked = rbAM.Checked;
                formInitial.formGraphs.frmEvents.rbPM.Checked = rbPM.Checked;
                formInitial.formSIP.tboxTime.Text = tboxTime.Text;

                formInitial.formGraphs.frmEvents.btnOK_Click(sender, null);
            }
            else if (formInitial.SIPfor == SIPforEnum.VialID)
            {
                DoHide();
                formInitial.formGraphs.formForscusVials.tbVialID.Text = tbVialID.Text;
            }
            else if (formInitial.SIPfor == SIPforEnum.VialIDbatch)
            {
                DoHide();
                formInitial.formActions.theNewBatchForm.txtVialID.Text = tbVialID.Text;
            }
            else if (formInitial.SIPfor == SIPforEnum.CatheterfromPatient)
            {
                // The entered name is reported with true, so the patient form adds the catheter;
                // the status bar is then re-enabled before the dialog hides.
                formInitial.formPatient.AddNewCatheterFromSipForm(sipTextBoxEdit.Text, true);

                formInitial.formStatus.HideDialogSelector(false);
                formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditPatient);

                DoHide();
            }
        }

        /// <summary>
        /// Handles the keyboard's Enter key by following the focused box's NextControl. If it is a
        /// SIPTextBox, that box gets focus with its text selected; if it is a ColoredButton, the
        /// button is clicked. For example, in the cassette-code boxes Enter goes 1, 2, 3 and then
        /// clicks OK; in the patient boxes it cycles ID, first name, last name, notes and back to
        /// ID.
        /// </summary>
        void sip_Enter(object sender, EventArgs e)
        {
            if (sip.TargetTextBox is SIPTextBox)
            {
                SIPTextBox theSIPtb = sip.TargetTextBox as SIPTextBox;
                if (theSIPtb.NextControl is SIPTextBox)
                {
                    sip.TargetTextBox = theSIPtb.NextControl as SIPTextBox;
                    sip.TargetTextBox.Focus();
                    sip.TargetTextBox.SelectAll();
                }
                else if (theSIPtb.NextControl is ColoredButton)
                {
                    ColoredButton theCBtn = theSIPtb.NextControl as ColoredButton;
                    theCBtn.DoClick();
                }
            }
        }

        /// <summary>
        /// Shows the normal-interval boxes only while the check box is ticked, and reroutes Enter
        /// from the Y-max box into them. Unticked, Enter goes from Y max to Y min again.
        /// </summary>
        void checkBoxUseNormalInterval_CheckStateChanged(object sender, EventArgs e)
        {
            panelNormalInterval.Visible = checkBoxUseNormalInterval.Checked;

            if (checkBoxUseNormalInterval.Checked)
            {
                sipNumericBoxYMax.NextControl = sipNumericBoxNormalIntervalMax;
                sipNumericBoxNormalIntervalMax.Focus();
            }
            else
            {
                sipNumericBoxYMax.NextControl = sipNumericBoxYMin;
                sipNumericBoxYMax.Focus();
            }
        }

        /// <summary>
        /// Shows the log-host panel only while log sending is on, and then moves focus to its host
        /// box. Otherwise focus goes to the data-host box, but only if that panel is enabled.
        /// </summary>
        void checkBoxSendLog_CheckStateChanged_1(object sender, EventArgs e)
        {
            panelRemoteLogHost.Visible = checkBoxSendLog.Checked;
            if (checkBoxSendLog.Checked)
            {
                sipTextBoxRemoteLogHost.Focus();
                sipTextBoxRemoteLogHost.SelectAll();
            }
            else
                if (panelRemoteDataHost.Enabled)
                {
                    sipTextBoxRemoteDataHost.Focus();
                    sipTextBoxRemoteDataHost.SelectAll();
                }
        }

        /// <summary>
        /// Upper-casing on leaving the box changes Text, which fires the box's TextChanged handler,
        /// so the code is checked again in its upper-case form.
        /// </summary>
        void textBoxReagentCassetteCode1_LostFocus_1(object sender, EventArgs e)
        {
            textBoxReagentCassetteCode1.Text = textBoxReagentCassetteCode1.Text.ToUpper() ;
        }
        void textBoxReagentCassetteCode2_LostFocus_1(object sender, EventArgs e)
        {
            textBoxReagentCassetteCode2.Text = textBoxReagentCassetteCode2.Text.ToUpper() ;
        }
        void textBoxReagentCassetteCode3_LostFocus_1(object sender, EventArgs e)
        {
            textBoxReagentCassetteCode3.Text = textBoxReagentCassetteCode3.Text.ToUpper() ;
        }
        /// <summary>
        /// Clearing all three boxes fires their TextChanged handlers; with CassetteCode now empty,
        /// CheckReagentCassetteCode enables OK so "no code" can be confirmed.
        /// </summary>
        void coloredButtonNoCode_Click_1(object sender, EventArgs e)
        {
            textBoxReagentCassetteCode1.Text = "";
            textBoxReagentCassetteCode2.Text = "";
            textBoxReagentCassetteCode3.Text = "";
            textBoxReagentCassetteCode1.Focus();
        }

        // Check CassetteCode to ensure that it is not a cleaning cassette!
        public bool CheckReagentCassetteCode(bool doSetLabels, string casetteCode)
        {
            uint productCode = 0;
            uint sn = 0;
            DateTime expirationDate;
            try
            {
                if (CassetteCode.Length == 9)
                {
                    RackCodeConverter.Decode(CassetteCode, out productCode, out sn, out expirationDate);
                    if (productCode == RACK_CODE_CLEANING)
                    {
                        transparentLabelCodeError.Visible = true;
                        transparentLabelCodeError.Text = "Cleaning cassette";
                    }
                    else
                    {
                        transparentLabelCodeError.Visible = false;
                        transparentLabelCodeError.Text = originalCodeIsNotCorrect;
                    }
                    btOK.Enabled = true;
                    return true;
                }
                else
                {
                    transparentLabelCodeError.Visible = false;
                    transparentLabelCodeError.Text = originalCodeIsNotCorrect;
                    btOK.Enabled = (CassetteCode.Length == 0);
                    return false;
                }
            }
            catch
            {
                transparentLabelCodeError.Visible = true;
                btOK.Enabled = !transparentLabelCodeError.Visible;
                transparentLabelCodeError.Text = originalCodeIsNotCorrect;
                return false;
            }

        }

        /// <summary>
        /// Generates a fresh code with product code 0 or 255 and an expiry six months from now,
        /// then splits its first nine characters into the three 3-character boxes. Each assignment
        /// fires that box's TextChanged, which rebuilds and re-checks CassetteCode. A short code or
        /// an encoder exception lands in the catch block and shows a message instead.
        /// </summary>
        private void CreateCode(bool production)
        {
            try
            {
                string shortCode;
                DateTime expirationDate;
                RackCodeConverter.Encode( production ? RACK_CODE_PRODUCTION : RACK_CODE_CLEANING, 
                    DateTime.Now.AddMonths(6), 1, out shortCode, out expirationDate);
                textBoxReagentCassetteCode1.Text = shortCode.Substring(0, 3);
                textBoxReagentCassetteCode2.Text = shortCode.Substring(3, 3);
                textBoxReagentCassetteCode3.Text = shortCode.Substring(6, 3);
            }
            catch (Exception)
            {
                FormYesNo.ShowDialog("Could not create a code. Check the system date-time! Bad backup battery?");
            }
        }

        /// <summary>
        /// Rebuilds CassetteCode from the three boxes and validates it. It always returns false, so
        /// every TextChanged caller goes on to its focus step.
        /// </summary>
        bool textBoxCommonThings()
        {
            CassetteCode = string.Concat(textBoxReagentCassetteCode1.Text,
                                         textBoxReagentCassetteCode2.Text,
                                         textBoxReagentCassetteCode3.Text);

            // Create a new cassette code for cleaning cassettes
            if (CassetteCode.Equals("CLEAN") || CassetteCode.Equals("STERILIZE"))
                CreateCode(false);

            CheckReagentCassetteCode(false, CassetteCode);
            return false;
        }
        /// <summary>
        /// Once a box holds three characters, focus moves on with the next box's text selected, so
        /// typing continues into it; box 3 wraps back to box 1.
        /// </summary>
        void textBoxReagentCassetteCode1_TextChanged(object sender, EventArgs e)
        {
            if (textBoxCommonThings()) return;

            if (textBoxReagentCassetteCode1.Text.Length == 3)
            {
                textBoxReagentCassetteCode2.Focus();
                textBoxReagentCassetteCode2.SelectAll();
            }
        }
        void textBoxReagentCassetteCode2_TextChanged(object sender, EventArgs e)
        {
            if (textBoxCommonThings()) return;

            if (textBoxReagentCassetteCode2.Text.Length == 3)
            {
                textBoxReagentCassetteCode3.Focus();
                textBoxReagentCassetteCode3.SelectAll();
            }
        }
        void textBoxReagentCassetteCode3_TextChanged(object sender, EventArgs e)
        {
            if (textBoxCommonThings()) return;

            if (textBoxReagentCassetteCode3.Text.Length == 3)
            {
                textBoxReagentCassetteCode1.Focus();
                textBoxReagentCassetteCode1.SelectAll();
            }
        }

        /// <summary>
        /// Every activation outside ControlQuestion mode resets the service-code panel to its
        /// normal look, so the red approval state cannot carry over to another mode.
        /// </summary>
        void FormSIP_Activated(object sender, EventArgs e)
        {
            if (formInitial.SIPfor != SIPforEnum.ControlQuestion)
                SetServiceCodeAttributes(false);
        }

        // Windows CE brings a form it shows to the front, Mono leaves it where it stood: bring it up once shown.
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value)
                BringToFront();
        }

        /// <summary>
        /// Tapping the read-only time box toggles the time pop-up. If the pop-up is open, it closes
        /// and focus returns to the event text. Otherwise the shown time is parsed with the current
        /// culture and loaded into the hour and minute boxes. In 12-hour form 15:45 gives 3 PM and
        /// 45, 12:xx gives 12 PM, and 00:xx gives 12 AM.
        /// </summary>
        void tboxTime_GotFocus(object sender, EventArgs e)
        {
            if (pnlTime.Visible)
            {
                CloseTimePanel(this, new EventArgs());
                tboxText.Focus();
            }
            else
            {
                DateTime shownTime = DateTime.Parse(tboxTime.Text);
                if (FormInitial.theAMstring == "")
                    udHours.Value = shownTime.Hour;
                else if (shownTime.Hour > 12)
                {
                    // udHours.Value is set before the AM/PM button, so if the value change makes
                    // udHours_ValueChanged flip AM/PM, the explicit setting that follows wins.
                    udHours.Value = shownTime.Hour - 12;
                    rbPM.Checked = true;
                }
                else if (shownTime.Hour == 12)
                {
                    udHours.Value = 12;
                    rbPM.Checked = true;
                }
                else if (shownTime.Hour == 0)
                {
                    udHours.Value = 12;
                    rbAM.Checked = true;
                }
                else
                {
                    udHours.Value = shownTime.Hour;
                    rbAM.Checked = true;
                }
                udMinutes.Value = shownTime.Minute;
                pnlTime.Visible = true;
                pnlTime.BringToFront();
                udHours.Focus();
            }
        }

        /// <summary>
        /// Rebuilds the time box text from the hour and minute boxes on a fixed date; it handles
        /// the minute box's TextChanged as well. In 12-hour form, PM below 12 adds 12 (3 PM becomes
        /// 15:00) and 12 PM stays 12:00, while 12 AM adds no hours, so 12:30 AM becomes 00:30. An
        /// empty AM string means 24-hour form, and the hour is used as it stands.
        /// </summary>
        private void udHours_TextChanged(object sender, EventArgs e)
        {
            var tempTime = new DateTime(2008, 1, 1, 0, (int)udMinutes.Value, 0);
            if (FormInitial.theAMstring != "")
            {
                if (rbPM.Checked)
                {
                    if (udHours.Value < 12)
                        tempTime = tempTime.AddHours(12 + udHours.Value);
                    else
                        tempTime = tempTime.AddHours(udHours.Value);

                }
                else if (udHours.Value < 12)
                    tempTime = tempTime.AddHours(udHours.Value);
            }
            else
                tempTime = tempTime.AddHours(udHours.Value);
            tboxTime.Text = tempTime.ToString(MyCultureInfo.ShortTimeFormat);
            tboxTime.Invalidate();
        }

        private void TimeChanged(object sender, EventArgs e)
        {
            udHours_TextChanged(sender, e);
        }

        /// <summary>
        /// In 12-hour form, stepping the hour between 11 and 12 flips AM/PM, like a clock passing
        /// noon or midnight. For example 11 AM up to 12 becomes 12 PM, and 12 PM down to 11 becomes
        /// 11 AM. The value is then remembered and the time text rebuilt.
        /// </summary>
        private void udHours_ValueChanged(object sender, EventArgs e)
        {
            if (FormInitial.theAMstring != "")
                switch ((int)LastHourValue)
                {
                    case 11:
                        if (udHours.Value == 12)
                        {
                            if (rbAM.Checked)
                                rbPM.Checked = true;
                            else
                                rbAM.Checked = true;
                        }
                        break;
                    case 12:
                        if (udHours.Value == 11)
                        {
                            if (rbAM.Checked)
                                rbPM.Checked = true;
                            else
                                rbAM.Checked = true;
                        }
                        break;
                }
            LastHourValue = udHours.Value;
            TimeChanged(sender, e);
        }

        /// <summary>
        /// Shared by the date picker's GotFocus, the OK and Cancel GotFocus and txtb_GotFocus in
        /// Events mode, so moving anywhere else in the panel closes the time pop-up.
        /// </summary>
        private void CloseTimePanel(object sender, EventArgs e)
        {
            if (pnlTime.Visible)
                pnlTime.Hide();
        }

        private void btnTimeOK_Click(object sender, EventArgs e)
        {
            SetTime();
            pnlTime.Hide();
        }

        /// <summary>
        /// Stores the chosen time on the events form as dtPick.Value plus the hour and minute
        /// offsets, using the same 12-hour rules as udHours_TextChanged. For example PM with 3 and
        /// 20 adds 15 hours and 20 minutes, and AM with 12 adds only the minutes, which gives a
        /// time just after midnight.
        /// </summary>
        private void SetTime()
        {
            var tempTime = dtPick.Value;
            if (FormInitial.theAMstring == "")
            {
                formInitial.formGraphs.frmEvents.newDateTime = tempTime.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
                return;
            }
            if (rbPM.Checked)
            {
                if (udHours.Value < 12)
                    formInitial.formGraphs.frmEvents.newDateTime = tempTime.AddHours(udHours.Value + 12).AddMinutes(udMinutes.Value);
                else
                    formInitial.formGraphs.frmEvents.newDateTime = tempTime.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
            }
            else
            {
                if (udHours.Value < 12)
                    formInitial.formGraphs.frmEvents.newDateTime = tempTime.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
                else
                    formInitial.formGraphs.frmEvents.newDateTime = tempTime.AddMinutes(udMinutes.Value);
            }
        }
 
        /// <summary>
        /// Unlike the log panel, which is hidden, the data-host panel stays visible and is only
        /// enabled or disabled; the log and storage handlers move focus to the data-host box only
        /// while it is enabled.
        /// </summary>
        private void checkBoxSendData_CheckStateChanged(object sender, EventArgs e)
        {
            panelRemoteDataHost.Enabled = checkBoxSendData.Checked;
            if (checkBoxSendData.Checked)
            {
                sipTextBoxRemoteDataHost.Focus();
                sipTextBoxRemoteDataHost.SelectAll();
            }
        }

        private void sipNumericBoxNormalIntervalMin_GotFocus(object sender, EventArgs e)
        {
        }

        private void SetDirtyOnEvent(object sender, EventArgs e)
        {
        }

        private void sipNumericBoxNormalIntervalMin_LostFocus(object sender, EventArgs e)
        {
        }

        private void sipNumericBoxNormalIntervalMax_GotFocus(object sender, EventArgs e)
        {
        }

        private void sipNumericBoxNormalIntervalMax_LostFocus(object sender, EventArgs e)
        {
        }

        private void panelNormalInterval_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Bound to the LostFocus of both normal-interval boxes: a minimum above the maximum is
        /// pulled down to it. For example min 80 and max 50 leave both at 50.
        /// </summary>
        private void sipNumericBoxNormalIntervalMax_LostFocus_1(object sender, EventArgs e)
        {
            if (sipNumericBoxNormalIntervalMin.Value > sipNumericBoxNormalIntervalMax.Value)
            {
                sipNumericBoxNormalIntervalMin.Value = sipNumericBoxNormalIntervalMax.Value;
            }
        }

        /// <summary>
        /// Bound to the LostFocus of both Y boxes. When max is not above min, min is reset to 0,
        /// and if max is still not above it, max becomes 1. For example max 10 and min 20 give min
        /// 0; max 0 and min 5 give min 0 and max 1.
        /// </summary>
        private void sipNumericBoxYMin_LostFocus(object sender, EventArgs e)
        {
            if (sipNumericBoxYMax.Value <= sipNumericBoxYMin.Value)
            {
                sipNumericBoxYMin.Value = 0;
                if (sipNumericBoxYMax.Value <= sipNumericBoxYMin.Value)
                {
                    sipNumericBoxYMax.Value = 1;
                }
            }
        }

        private void udHours_LostFocus(object sender, EventArgs e)
        {
        }

        private void btOK_GotFocus(object sender, EventArgs e)
        {
            CloseTimePanel(sender, e);
        }

        private void btCancel_GotFocus(object sender, EventArgs e)
        {
            CloseTimePanel(sender, e);
        }

        private void labelNormalIntervalMax_ParentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A catheter name is accepted when it is non-empty and not just "-"; the other TextChanged
        /// handlers below enable OK for any non-empty text.
        /// </summary>
        private void sipTextBoxEdit_TextChanged(object sender, EventArgs e)
        {
            btOK.Enabled = (sipTextBoxEdit.Text.Length > 0) && sipTextBoxEdit.Text != "-";
        }

        private void tbVialID_TextChanged(object sender, EventArgs e)
        {
            btOK.Enabled = (tbVialID.Text.Length > 0);
        }

        private void tboxText_TextChanged(object sender, EventArgs e)
        {
            btOK.Enabled = (tboxText.Text.Length > 0);
        }

        private void sipTextBoxServiceCode_TextChanged(object sender, EventArgs e)
        {
            btOK.Enabled = (sipTextBoxServiceCode.Text.Length > 0);
        }

        /// <summary>
        /// Shows the storage path box only while network storage is ticked, and focuses it;
        /// otherwise focus goes to the data-host box if that panel is enabled.
        /// </summary>
        private void cbNetworkStoreSIP_CheckStateChanged(object sender, EventArgs e)
        {
            tbNetworkStoreSIP.Visible = cbNetworkStoreSIP.Checked;
            if (cbNetworkStoreSIP.Checked)
            {
                tbNetworkStoreSIP.Focus();
                tbNetworkStoreSIP.SelectAll();
            }
            else
                if (panelRemoteDataHost.Enabled)
                {
                    sipTextBoxRemoteDataHost.Focus();
                    sipTextBoxRemoteDataHost.SelectAll();
                }
        }
        /// <summary>
        /// Unlike the other network settings, which wait for OK, this writes the reconnect setting
        /// to IscusParameters as soon as the box is clicked, and Cancel does not undo it.
        /// </summary>
        private void cbNetworkStoreSIP_Click(object sender, EventArgs e)
        {
            IscusParameters.AutomaticallyReconnectToNetwork = cbNetworkStoreSIP.Checked;
        }

        /// <summary>
        /// Bound to both TextChanged and Click of the help list: the chosen text becomes the
        /// service code with the caret at its end, and the code box's TextChanged then enables OK.
        /// </summary>
        private void cboxHelp_TextChanged(object sender, EventArgs e)
        {
            sipTextBoxServiceCode.Text = cboxHelp.Text;
            sipTextBoxServiceCode.Select(sipTextBoxServiceCode.Text.Length, 0);
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is true; base.Dispose runs in
        /// every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers. Some handlers are shared: the minute box's
        /// TextChanged uses udHours_TextChanged and its ValueChanged uses TimeChanged. Both
        /// normal-interval boxes lose focus into one handler, and both Y boxes into
        /// sipNumericBoxYMin_LostFocus. NextControl sets the Enter order followed by sip_Enter, and
        /// both port boxes accept whole numbers from 1025 to 65535.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSIP));
            this.bt37 = new Button();
            this.pnGeneral = new Panel();
            this.pnControlQuestion = new Panel();
            this.cboxHelp = new ComboboxOwnerDrawn();
            this.sipTextBoxServiceCode = new SIPTextBox();
            this.btOK = new ColoredButton();
            this.pnPatient = new Panel();
            this.lbPatID = new Label();
            this.txtbNotes = new SIPTextBox();
            this.txtbLastName = new SIPTextBox();
            this.txtbFirstName = new SIPTextBox();
            this.txtbPatID = new SIPTextBox();
            this.lbLastName = new Label();
            this.lbFirstName = new Label();
            this.lbNotes = new Label();
            this.label8 = new Label();
            this.lbSIPLanguage = new Label();
            this.label3 = new Label();
            this.comboxSIPLanguage = new ComboBox();
            this.labelEnterCode = new Label();
            this.pnNetwork = new Panel();
            this.tbNetworkStoreSIP = new SIPTextBox();
            this.cbNetworkStoreSIP = new CheckBoxSound();
            this.panelRemoteDataHost = new Panel();
            this.sipTextBoxRemoteDataPort = new SIPNumericBox();
            this.sipTextBoxRemoteDataHost = new SIPTextBox();
            this.panelRemoteLogHost = new Panel();
            this.sipTextBoxRemoteLogPort = new SIPNumericBox();
            this.sipTextBoxRemoteLogHost = new SIPTextBox();
            this.checkBoxSendLog = new CheckBoxSound();
            this.label5 = new Label();
            this.label1 = new Label();
            this.checkBoxSendData = new CheckBoxSound();
            this.pictureBox1 = new PictureBox();
            this.lbFunc = new Label();
            this.btCancel = new ColoredButton();
            this.pnDesign1 = new Panel();
            this.pnSip1 = new Panel();
            this.sip = new SipControl();
            this.bt32 = new Button();
            this.bt13 = new Button();
            this.bt31 = new Button();
            this.bt15 = new Button();
            this.bt22 = new Button();
            this.bt19 = new Button();
            this.bt20 = new Button();
            this.pnEvents = new Panel();
            this.pnlTime = new TransparentPanel();
            this.btnTimeOK = new ColoredButton();
            this.pnlAMPM = new Panel();
            this.rbPM = new RadioButton();
            this.rbAM = new RadioButton();
            this.transparentLabel16 = new TransparentLabel();
            this.lblHour = new TransparentLabel();
            this.udMinutes = new SIPNumUpDown();
            this.udHours = new SIPNumUpDown();
            this.dtPick = new DateTimePicker();
            this.tboxTime = new SIPTextBox();
            this.tboxText = new SIPTextBox();
            this.lblTime = new TransparentLabel();
            this.transparentLabel2 = new TransparentLabel();
            this.pnlDate = new TransparentLabel();
            this.pnCatheter = new Panel();
            this.sipTextBoxEdit = new SIPTextBox();
            this.lbCathName = new Label();
            this.pnVialID = new Panel();
            this.labelVialID = new TransparentLabel();
            this.tbVialID = new SIPTextBox();
            this.pnReagCassCode = new Panel();
            this.coloredButtonNoCode = new ColoredButton();
            this.transparentPanelChange = new TransparentPanel();
            this.transparentPanelCassetteCode = new TransparentPanel();
            this.textBoxReagentCassetteCode3 = new SIPTextBox();
            this.textBoxReagentCassetteCode2 = new SIPTextBox();
            this.textBoxReagentCassetteCode1 = new SIPTextBox();
            this.transparentPanel4 = new TransparentPanel();
            this.transparentPanel2 = new TransparentPanel();
            this.labelEnterReagentCassetteCode = new Label();
            this.transparentLabelCodeError = new Label();
            this.pnScaling = new Panel();
            this.panelNormalInterval = new TransparentPanel();
            this.labelNormalIntervalMax = new Label();
            this.sipNumericBoxNormalIntervalMin = new SIPNumericBox();
            this.sipNumericBoxNormalIntervalMax = new SIPNumericBox();
            this.labelNormalIntervalMin = new Label();
            this.sipNumericBoxYMin = new SIPNumericBox();
            this.sipNumericBoxYMax = new SIPNumericBox();
            this.checkBoxUseNormalInterval = new CheckBox();
            this.labelYMin = new Label();
            this.labelYMax = new Label();
            this.labelYMaxUnit = new Label();
            this.labelYMinUnit = new Label();
            this.labelYAxisScale = new Label();
            this.pnGeneral.SuspendLayout();
            this.pnControlQuestion.SuspendLayout();
            this.pnPatient.SuspendLayout();
            this.pnNetwork.SuspendLayout();
            this.panelRemoteDataHost.SuspendLayout();
            this.panelRemoteLogHost.SuspendLayout();
            this.pnSip1.SuspendLayout();
            this.pnEvents.SuspendLayout();
            this.pnlTime.SuspendLayout();
            this.pnlAMPM.SuspendLayout();
            this.pnCatheter.SuspendLayout();
            this.pnVialID.SuspendLayout();
            this.pnReagCassCode.SuspendLayout();
            this.transparentPanelCassetteCode.SuspendLayout();
            this.pnScaling.SuspendLayout();
            this.panelNormalInterval.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt37
            // 
            resources.ApplyResources(this.bt37, "bt37");
            this.bt37.Name = "bt37";
            this.bt37.Click += new EventHandler(this.bt37_Click);
            // 
            // pnGeneral
            // 
            this.pnGeneral.BackColor = Color.FromArgb(221, 221, 221);
            this.pnGeneral.Controls.Add(this.pnControlQuestion);
            this.pnGeneral.Controls.Add(this.pnNetwork);
            this.pnGeneral.Controls.Add(this.pictureBox1);
            this.pnGeneral.Controls.Add(this.lbFunc);
            this.pnGeneral.Controls.Add(this.btCancel);
            this.pnGeneral.Controls.Add(this.btOK);
            this.pnGeneral.Controls.Add(this.pnDesign1);
            this.pnGeneral.Controls.Add(this.pnSip1);
            this.pnGeneral.Controls.Add(this.bt37);
            this.pnGeneral.Controls.Add(this.bt32);
            this.pnGeneral.Controls.Add(this.bt13);
            this.pnGeneral.Controls.Add(this.bt31);
            this.pnGeneral.Controls.Add(this.bt15);
            this.pnGeneral.Controls.Add(this.bt22);
            this.pnGeneral.Controls.Add(this.bt19);
            this.pnGeneral.Controls.Add(this.bt20);
            this.pnGeneral.Controls.Add(this.pnEvents);
            this.pnGeneral.Controls.Add(this.pnCatheter);
            this.pnGeneral.Controls.Add(this.pnVialID);
            this.pnGeneral.Controls.Add(this.pnReagCassCode);
            this.pnGeneral.Controls.Add(this.pnPatient);
            this.pnGeneral.Controls.Add(this.pnScaling);
            resources.ApplyResources(this.pnGeneral, "pnGeneral");
            this.pnGeneral.Name = "pnGeneral";
            // 
            // pnControlQuestion
            // 
            this.pnControlQuestion.BackColor = Color.FromArgb(248, 248, 248);
            this.pnControlQuestion.Controls.Add(this.cboxHelp);
            this.pnControlQuestion.Controls.Add(this.sipTextBoxServiceCode);
            this.pnControlQuestion.Controls.Add(this.label8);
            this.pnControlQuestion.Controls.Add(this.lbSIPLanguage);
            this.pnControlQuestion.Controls.Add(this.label3);
            this.pnControlQuestion.Controls.Add(this.comboxSIPLanguage);
            this.pnControlQuestion.Controls.Add(this.labelEnterCode);
            resources.ApplyResources(this.pnControlQuestion, "pnControlQuestion");
            this.pnControlQuestion.Name = "pnControlQuestion";
            // 
            // cboxHelp
            // 
            this.cboxHelp.AutoSize = false;
            this.cboxHelp.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.cboxHelp, "cboxHelp");
            this.cboxHelp.Indicator = IndicatorEnum.None;
            this.cboxHelp.MaxShownItems = 8;
            this.cboxHelp.Name = "cboxHelp";
            this.cboxHelp.SelectedIndex = -1;
            this.cboxHelp.ShowingItems = false;
            this.cboxHelp.Silent = true;
            this.cboxHelp.TextChanged += new EventHandler(this.cboxHelp_TextChanged);
            this.cboxHelp.Click += new EventHandler(this.cboxHelp_TextChanged);
            // 
            // sipTextBoxServiceCode
            // 
            this.sipTextBoxServiceCode.AcceptsReturn = true;
            this.sipTextBoxServiceCode.AcceptsTab = true;
            this.sipTextBoxServiceCode.DiacriticCharacters = false;
            this.sipTextBoxServiceCode.FolderProof = false;
            resources.ApplyResources(this.sipTextBoxServiceCode, "sipTextBoxServiceCode");
            this.sipTextBoxServiceCode.GreekCharacters = false;
            this.sipTextBoxServiceCode.LastControl = null;
            this.sipTextBoxServiceCode.Name = "sipTextBoxServiceCode";
            this.sipTextBoxServiceCode.NextControl = this.btOK;
            this.sipTextBoxServiceCode.Numeric = false;
            this.sipTextBoxServiceCode.RussianCharacters = false;
            this.sipTextBoxServiceCode.theInputPanel = null;
            this.sipTextBoxServiceCode.UpperCase = false;
            this.sipTextBoxServiceCode.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.sipTextBoxServiceCode.TextChanged += new EventHandler(this.sipTextBoxServiceCode_TextChanged);
            // 
            // btOK
            // 
            this.btOK.BackColor = Color.FromArgb(153, 204, 153);
            this.btOK.BackColorControl = this.pnPatient;
            this.btOK.Blink = 0;
            this.btOK.DrawStyle = DrawStyleEnum.TextAndImage;
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.LastControl = null;
            this.btOK.MultipleLines = false;
            this.btOK.Name = "btOK";
            this.btOK.NextControl = null;
            this.btOK.NormalImage = (Image)resources.GetObject("btOK.NormalImage");
            this.btOK.PressedImage = (Image)resources.GetObject("btOK.PressedImage");
            this.btOK.RepeatKey = false;
            this.btOK.TabStop = false;
            this.btOK.Transparent = true;
            this.btOK.Type = KeyType.OKKey;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            this.btOK.GotFocus += new EventHandler(this.btOK_GotFocus);
            // 
            // pnPatient
            // 
            this.pnPatient.BackColor = Color.FromArgb(248, 248, 248);
            this.pnPatient.Controls.Add(this.lbPatID);
            this.pnPatient.Controls.Add(this.txtbNotes);
            this.pnPatient.Controls.Add(this.txtbLastName);
            this.pnPatient.Controls.Add(this.txtbFirstName);
            this.pnPatient.Controls.Add(this.txtbPatID);
            this.pnPatient.Controls.Add(this.lbLastName);
            this.pnPatient.Controls.Add(this.lbFirstName);
            this.pnPatient.Controls.Add(this.lbNotes);
            resources.ApplyResources(this.pnPatient, "pnPatient");
            this.pnPatient.Name = "pnPatient";
            // 
            // lbPatID
            // 
            resources.ApplyResources(this.lbPatID, "lbPatID");
            this.lbPatID.ForeColor = Color.FromArgb(57, 57, 57);
            this.lbPatID.Name = "lbPatID";
            // 
            // txtbNotes
            // 
            this.txtbNotes.AcceptsTab = true;
            this.txtbNotes.DiacriticCharacters = true;
            this.txtbNotes.FolderProof = false;
            resources.ApplyResources(this.txtbNotes, "txtbNotes");
            this.txtbNotes.GreekCharacters = false;
            this.txtbNotes.LastControl = this.txtbLastName;
            this.txtbNotes.Name = "txtbNotes";
            this.txtbNotes.NextControl = this.txtbPatID;
            this.txtbNotes.Numeric = false;
            this.txtbNotes.RussianCharacters = false;
            this.txtbNotes.theInputPanel = null;
            this.txtbNotes.UpperCase = false;
            this.txtbNotes.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // txtbLastName
            // 
            this.txtbLastName.AcceptsTab = true;
            this.txtbLastName.DiacriticCharacters = true;
            this.txtbLastName.FolderProof = false;
            resources.ApplyResources(this.txtbLastName, "txtbLastName");
            this.txtbLastName.GreekCharacters = false;
            this.txtbLastName.LastControl = this.txtbFirstName;
            this.txtbLastName.Name = "txtbLastName";
            this.txtbLastName.NextControl = this.txtbNotes;
            this.txtbLastName.Numeric = false;
            this.txtbLastName.RussianCharacters = false;
            this.txtbLastName.theInputPanel = null;
            this.txtbLastName.UpperCase = false;
            this.txtbLastName.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // txtbFirstName
            // 
            this.txtbFirstName.AcceptsTab = true;
            this.txtbFirstName.DiacriticCharacters = true;
            this.txtbFirstName.FolderProof = false;
            resources.ApplyResources(this.txtbFirstName, "txtbFirstName");
            this.txtbFirstName.GreekCharacters = false;
            this.txtbFirstName.LastControl = this.txtbPatID;
            this.txtbFirstName.Name = "txtbFirstName";
            this.txtbFirstName.NextControl = this.txtbLastName;
            this.txtbFirstName.Numeric = false;
            this.txtbFirstName.RussianCharacters = false;
            this.txtbFirstName.theInputPanel = null;
            this.txtbFirstName.UpperCase = false;
            this.txtbFirstName.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // txtbPatID
            // 
            this.txtbPatID.AcceptsTab = true;
            this.txtbPatID.DiacriticCharacters = true;
            this.txtbPatID.FolderProof = true;
            resources.ApplyResources(this.txtbPatID, "txtbPatID");
            this.txtbPatID.GreekCharacters = false;
            this.txtbPatID.LastControl = null;
            this.txtbPatID.Name = "txtbPatID";
            this.txtbPatID.NextControl = this.txtbFirstName;
            this.txtbPatID.Numeric = false;
            this.txtbPatID.RussianCharacters = false;
            this.txtbPatID.theInputPanel = null;
            this.txtbPatID.UpperCase = false;
            this.txtbPatID.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.txtbPatID.TextChanged += new EventHandler(this.txtbPatID_TextChanged);
            // 
            // lbLastName
            // 
            resources.ApplyResources(this.lbLastName, "lbLastName");
            this.lbLastName.ForeColor = Color.FromArgb(57, 57, 57);
            this.lbLastName.Name = "lbLastName";
            // 
            // lbFirstName
            // 
            resources.ApplyResources(this.lbFirstName, "lbFirstName");
            this.lbFirstName.ForeColor = Color.FromArgb(57, 57, 57);
            this.lbFirstName.Name = "lbFirstName";
            // 
            // lbNotes
            // 
            resources.ApplyResources(this.lbNotes, "lbNotes");
            this.lbNotes.ForeColor = Color.FromArgb(57, 57, 57);
            this.lbNotes.Name = "lbNotes";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // lbSIPLanguage
            // 
            resources.ApplyResources(this.lbSIPLanguage, "lbSIPLanguage");
            this.lbSIPLanguage.ForeColor = Color.Red;
            this.lbSIPLanguage.Name = "lbSIPLanguage";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboxSIPLanguage
            // 
            resources.ApplyResources(this.comboxSIPLanguage, "comboxSIPLanguage");
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items1"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items2"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items3"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items4"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items5"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items6"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items7"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items8"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items9"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items10"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items11"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items12"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items13"));
            this.comboxSIPLanguage.Items.Add(resources.GetString("comboxSIPLanguage.Items14"));
            this.comboxSIPLanguage.Name = "comboxSIPLanguage";
            this.comboxSIPLanguage.SelectedValueChanged += new EventHandler(this.comboxSIPLanguage_SelectedValueChanged);
            // 
            // labelEnterCode
            // 
            resources.ApplyResources(this.labelEnterCode, "labelEnterCode");
            this.labelEnterCode.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelEnterCode.Name = "labelEnterCode";
            // 
            // pnNetwork
            // 
            resources.ApplyResources(this.pnNetwork, "pnNetwork");
            this.pnNetwork.BackColor = Color.FromArgb(248, 248, 248);
            this.pnNetwork.Controls.Add(this.tbNetworkStoreSIP);
            this.pnNetwork.Controls.Add(this.cbNetworkStoreSIP);
            this.pnNetwork.Controls.Add(this.panelRemoteDataHost);
            this.pnNetwork.Controls.Add(this.panelRemoteLogHost);
            this.pnNetwork.Controls.Add(this.checkBoxSendLog);
            this.pnNetwork.Controls.Add(this.label5);
            this.pnNetwork.Controls.Add(this.label1);
            this.pnNetwork.Controls.Add(this.checkBoxSendData);
            this.pnNetwork.Name = "pnNetwork";
            // 
            // tbNetworkStoreSIP
            // 
            this.tbNetworkStoreSIP.AcceptsTab = true;
            this.tbNetworkStoreSIP.DiacriticCharacters = false;
            this.tbNetworkStoreSIP.FolderProof = false;
            resources.ApplyResources(this.tbNetworkStoreSIP, "tbNetworkStoreSIP");
            this.tbNetworkStoreSIP.GreekCharacters = false;
            this.tbNetworkStoreSIP.LastControl = null;
            this.tbNetworkStoreSIP.Name = "tbNetworkStoreSIP";
            this.tbNetworkStoreSIP.NextControl = null;
            this.tbNetworkStoreSIP.Numeric = false;
            this.tbNetworkStoreSIP.RussianCharacters = false;
            this.tbNetworkStoreSIP.theInputPanel = null;
            this.tbNetworkStoreSIP.UpperCase = false;
            this.tbNetworkStoreSIP.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // cbNetworkStoreSIP
            // 
            resources.ApplyResources(this.cbNetworkStoreSIP, "cbNetworkStoreSIP");
            this.cbNetworkStoreSIP.Name = "cbNetworkStoreSIP";
            this.cbNetworkStoreSIP.PenColor = Color.FromArgb(57, 57, 57);
            this.cbNetworkStoreSIP.Silent = false;
            this.cbNetworkStoreSIP.CheckStateChanged += new EventHandler(this.cbNetworkStoreSIP_CheckStateChanged);
            this.cbNetworkStoreSIP.Click += new EventHandler(this.cbNetworkStoreSIP_Click);
            // 
            // panelRemoteDataHost
            // 
            this.panelRemoteDataHost.BackColor = Color.FromArgb(234, 234, 234);
            this.panelRemoteDataHost.Controls.Add(this.sipTextBoxRemoteDataPort);
            this.panelRemoteDataHost.Controls.Add(this.sipTextBoxRemoteDataHost);
            resources.ApplyResources(this.panelRemoteDataHost, "panelRemoteDataHost");
            this.panelRemoteDataHost.Name = "panelRemoteDataHost";
            // 
            // sipTextBoxRemoteDataPort
            // 
            this.sipTextBoxRemoteDataPort.AcceptsTab = true;
            this.sipTextBoxRemoteDataPort.DiacriticCharacters = false;
            this.sipTextBoxRemoteDataPort.FolderProof = false;
            resources.ApplyResources(this.sipTextBoxRemoteDataPort, "sipTextBoxRemoteDataPort");
            this.sipTextBoxRemoteDataPort.GreekCharacters = false;
            this.sipTextBoxRemoteDataPort.IntegerOnly = true;
            this.sipTextBoxRemoteDataPort.LastControl = this.sipTextBoxRemoteDataHost;
            this.sipTextBoxRemoteDataPort.Maximum = 65535D;
            this.sipTextBoxRemoteDataPort.Minimum = 1025D;
            this.sipTextBoxRemoteDataPort.Name = "sipTextBoxRemoteDataPort";
            this.sipTextBoxRemoteDataPort.NextControl = this.sipTextBoxRemoteDataHost;
            this.sipTextBoxRemoteDataPort.Numeric = false;
            this.sipTextBoxRemoteDataPort.RollOver = false;
            this.sipTextBoxRemoteDataPort.RussianCharacters = false;
            this.sipTextBoxRemoteDataPort.theInputPanel = null;
            this.sipTextBoxRemoteDataPort.UpperCase = false;
            this.sipTextBoxRemoteDataPort.Value = 14000D;
            this.sipTextBoxRemoteDataPort.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // sipTextBoxRemoteDataHost
            // 
            this.sipTextBoxRemoteDataHost.AcceptsTab = true;
            this.sipTextBoxRemoteDataHost.DiacriticCharacters = false;
            this.sipTextBoxRemoteDataHost.FolderProof = false;
            resources.ApplyResources(this.sipTextBoxRemoteDataHost, "sipTextBoxRemoteDataHost");
            this.sipTextBoxRemoteDataHost.GreekCharacters = false;
            this.sipTextBoxRemoteDataHost.LastControl = null;
            this.sipTextBoxRemoteDataHost.Name = "sipTextBoxRemoteDataHost";
            this.sipTextBoxRemoteDataHost.NextControl = this.sipTextBoxRemoteDataPort;
            this.sipTextBoxRemoteDataHost.Numeric = false;
            this.sipTextBoxRemoteDataHost.RussianCharacters = false;
            this.sipTextBoxRemoteDataHost.theInputPanel = null;
            this.sipTextBoxRemoteDataHost.UpperCase = false;
            this.sipTextBoxRemoteDataHost.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // panelRemoteLogHost
            // 
            this.panelRemoteLogHost.BackColor = Color.FromArgb(234, 234, 234);
            this.panelRemoteLogHost.Controls.Add(this.sipTextBoxRemoteLogPort);
            this.panelRemoteLogHost.Controls.Add(this.sipTextBoxRemoteLogHost);
            resources.ApplyResources(this.panelRemoteLogHost, "panelRemoteLogHost");
            this.panelRemoteLogHost.Name = "panelRemoteLogHost";
            // 
            // sipTextBoxRemoteLogPort
            // 
            this.sipTextBoxRemoteLogPort.AcceptsTab = true;
            this.sipTextBoxRemoteLogPort.DiacriticCharacters = false;
            this.sipTextBoxRemoteLogPort.FolderProof = false;
            resources.ApplyResources(this.sipTextBoxRemoteLogPort, "sipTextBoxRemoteLogPort");
            this.sipTextBoxRemoteLogPort.GreekCharacters = false;
            this.sipTextBoxRemoteLogPort.IntegerOnly = true;
            this.sipTextBoxRemoteLogPort.LastControl = this.sipTextBoxRemoteLogHost;
            this.sipTextBoxRemoteLogPort.Maximum = 65535D;
            this.sipTextBoxRemoteLogPort.Minimum = 1025D;
            this.sipTextBoxRemoteLogPort.Name = "sipTextBoxRemoteLogPort";
            this.sipTextBoxRemoteLogPort.NextControl = this.sipTextBoxRemoteLogHost;
            this.sipTextBoxRemoteLogPort.Numeric = false;
            this.sipTextBoxRemoteLogPort.RollOver = false;
            this.sipTextBoxRemoteLogPort.RussianCharacters = false;
            this.sipTextBoxRemoteLogPort.theInputPanel = null;
            this.sipTextBoxRemoteLogPort.UpperCase = false;
            this.sipTextBoxRemoteLogPort.Value = 14000D;
            this.sipTextBoxRemoteLogPort.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // sipTextBoxRemoteLogHost
            // 
            this.sipTextBoxRemoteLogHost.AcceptsTab = true;
            this.sipTextBoxRemoteLogHost.DiacriticCharacters = false;
            this.sipTextBoxRemoteLogHost.FolderProof = false;
            resources.ApplyResources(this.sipTextBoxRemoteLogHost, "sipTextBoxRemoteLogHost");
            this.sipTextBoxRemoteLogHost.GreekCharacters = false;
            this.sipTextBoxRemoteLogHost.LastControl = null;
            this.sipTextBoxRemoteLogHost.Name = "sipTextBoxRemoteLogHost";
            this.sipTextBoxRemoteLogHost.NextControl = this.sipTextBoxRemoteLogPort;
            this.sipTextBoxRemoteLogHost.Numeric = false;
            this.sipTextBoxRemoteLogHost.RussianCharacters = false;
            this.sipTextBoxRemoteLogHost.theInputPanel = null;
            this.sipTextBoxRemoteLogHost.UpperCase = false;
            this.sipTextBoxRemoteLogHost.GotFocus += new EventHandler(this.txtb_GotFocus);
            // 
            // checkBoxSendLog
            // 
            resources.ApplyResources(this.checkBoxSendLog, "checkBoxSendLog");
            this.checkBoxSendLog.Name = "checkBoxSendLog";
            this.checkBoxSendLog.PenColor = Color.FromArgb(57, 57, 57);
            this.checkBoxSendLog.Silent = false;
            this.checkBoxSendLog.CheckStateChanged += new EventHandler(this.checkBoxSendLog_CheckStateChanged_1);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = Color.FromArgb(57, 57, 57);
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = Color.FromArgb(57, 57, 57);
            this.label1.Name = "label1";
            // 
            // checkBoxSendData
            // 
            resources.ApplyResources(this.checkBoxSendData, "checkBoxSendData");
            this.checkBoxSendData.Name = "checkBoxSendData";
            this.checkBoxSendData.PenColor = Color.FromArgb(57, 57, 57);
            this.checkBoxSendData.Silent = false;
            this.checkBoxSendData.CheckStateChanged += new EventHandler(this.checkBoxSendData_CheckStateChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            // 
            // lbFunc
            // 
            this.lbFunc.BackColor = Color.FromArgb(248, 248, 248);
            resources.ApplyResources(this.lbFunc, "lbFunc");
            this.lbFunc.ForeColor = Color.Black;
            this.lbFunc.Name = "lbFunc";
            // 
            // btCancel
            // 
            this.btCancel.BackColor = Color.FromArgb(153, 204, 153);
            this.btCancel.BackColorControl = this.pnPatient;
            this.btCancel.Blink = 0;
            this.btCancel.DrawStyle = DrawStyleEnum.TextAndImage;
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.LastControl = null;
            this.btCancel.MultipleLines = false;
            this.btCancel.Name = "btCancel";
            this.btCancel.NextControl = null;
            this.btCancel.NormalImage = (Image)resources.GetObject("btCancel.NormalImage");
            this.btCancel.PressedImage = (Image)resources.GetObject("btCancel.PressedImage");
            this.btCancel.RepeatKey = false;
            this.btCancel.TabStop = false;
            this.btCancel.Transparent = true;
            this.btCancel.Type = KeyType.CancelKey;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            this.btCancel.GotFocus += new EventHandler(this.btCancel_GotFocus);
            // 
            // pnDesign1
            // 
            this.pnDesign1.BackColor = Color.FromArgb(153, 153, 153);
            resources.ApplyResources(this.pnDesign1, "pnDesign1");
            this.pnDesign1.Name = "pnDesign1";
            // 
            // pnSip1
            // 
            this.pnSip1.BackColor = Color.FromArgb(221, 221, 221);
            this.pnSip1.Controls.Add(this.sip);
            resources.ApplyResources(this.pnSip1, "pnSip1");
            this.pnSip1.Name = "pnSip1";
            // 
            // sip
            // 
            this.sip.BackColor = Color.FromArgb(221, 221, 221);
            this.sip.BlockInvalidInputChars = true;
            resources.ApplyResources(this.sip, "sip");
            this.sip.Layout = KeyLayout.ButtonLayout.layoutUSInternational;
            this.sip.Name = "sip";
            this.sip.TargetTextBox = null;
            this.sip.Enter += new EventHandler(this.sip_Enter);
            // 
            // bt32
            // 
            resources.ApplyResources(this.bt32, "bt32");
            this.bt32.Name = "bt32";
            this.bt32.Click += new EventHandler(this.bt32_Click);
            // 
            // bt13
            // 
            resources.ApplyResources(this.bt13, "bt13");
            this.bt13.Name = "bt13";
            this.bt13.Click += new EventHandler(this.bt13_Click);
            // 
            // bt31
            // 
            resources.ApplyResources(this.bt31, "bt31");
            this.bt31.Name = "bt31";
            this.bt31.Click += new EventHandler(this.bt31_Click);
            // 
            // bt15
            // 
            resources.ApplyResources(this.bt15, "bt15");
            this.bt15.Name = "bt15";
            this.bt15.Click += new EventHandler(this.bt15_Click);
            // 
            // bt22
            // 
            resources.ApplyResources(this.bt22, "bt22");
            this.bt22.Name = "bt22";
            this.bt22.Click += new EventHandler(this.bt22_Click);
            // 
            // bt19
            // 
            resources.ApplyResources(this.bt19, "bt19");
            this.bt19.Name = "bt19";
            this.bt19.Click += new EventHandler(this.bt19_Click);
            // 
            // bt20
            // 
            resources.ApplyResources(this.bt20, "bt20");
            this.bt20.Name = "bt20";
            this.bt20.Click += new EventHandler(this.bt20_Click);
            // 
            // pnEvents
            // 
            this.pnEvents.BackColor = Color.FromArgb(248, 248, 248);
            this.pnEvents.Controls.Add(this.pnlTime);
            this.pnEvents.Controls.Add(this.dtPick);
            this.pnEvents.Controls.Add(this.tboxTime);
            this.pnEvents.Controls.Add(this.tboxText);
            this.pnEvents.Controls.Add(this.lblTime);
            this.pnEvents.Controls.Add(this.transparentLabel2);
            this.pnEvents.Controls.Add(this.pnlDate);
            resources.ApplyResources(this.pnEvents, "pnEvents");
            this.pnEvents.Name = "pnEvents";
            // 
            // pnlTime
            // 
            this.pnlTime.BackColor = Color.FromArgb(57, 57, 57);
            this.pnlTime.Controls.Add(this.btnTimeOK);
            this.pnlTime.Controls.Add(this.pnlAMPM);
            this.pnlTime.Controls.Add(this.transparentLabel16);
            this.pnlTime.Controls.Add(this.lblHour);
            this.pnlTime.Controls.Add(this.udMinutes);
            this.pnlTime.Controls.Add(this.udHours);
            this.pnlTime.Frame = FrameType.Box;
            this.pnlTime.Framed = true;
            resources.ApplyResources(this.pnlTime, "pnlTime");
            this.pnlTime.Name = "pnlTime";
            this.pnlTime.PenColor = Color.Black;
            this.pnlTime.Transparent = false;
            // 
            // btnTimeOK
            // 
            this.btnTimeOK.BackColor = Color.FromArgb(153, 204, 153);
            this.btnTimeOK.BackColorControl = null;
            this.btnTimeOK.Blink = 0;
            this.btnTimeOK.DrawStyle = DrawStyleEnum.TextAndImage;
            resources.ApplyResources(this.btnTimeOK, "btnTimeOK");
            this.btnTimeOK.LastControl = null;
            this.btnTimeOK.MultipleLines = false;
            this.btnTimeOK.Name = "btnTimeOK";
            this.btnTimeOK.NextControl = null;
            this.btnTimeOK.NormalImage = (Image)resources.GetObject("btnTimeOK.NormalImage");
            this.btnTimeOK.PressedImage = (Image)resources.GetObject("btnTimeOK.PressedImage");
            this.btnTimeOK.RepeatKey = false;
            this.btnTimeOK.TabStop = false;
            this.btnTimeOK.Transparent = true;
            this.btnTimeOK.Type = KeyType.OKKey;
            this.btnTimeOK.Click += new EventHandler(this.btnTimeOK_Click);
            // 
            // pnlAMPM
            // 
            this.pnlAMPM.BackColor = Color.Gray;
            this.pnlAMPM.Controls.Add(this.rbPM);
            this.pnlAMPM.Controls.Add(this.rbAM);
            resources.ApplyResources(this.pnlAMPM, "pnlAMPM");
            this.pnlAMPM.Name = "pnlAMPM";
            // 
            // rbPM
            // 
            resources.ApplyResources(this.rbPM, "rbPM");
            this.rbPM.Name = "rbPM";
            // 
            // rbAM
            // 
            this.rbAM.Checked = true;
            resources.ApplyResources(this.rbAM, "rbAM");
            this.rbAM.Name = "rbAM";
            // 
            // transparentLabel16
            // 
            this.transparentLabel16.AutoSize = false;
            this.transparentLabel16.BackColor = Color.FromArgb(57, 57, 57);
            this.transparentLabel16.Blink = 0;
            resources.ApplyResources(this.transparentLabel16, "transparentLabel16");
            this.transparentLabel16.ForeColor = Color.FromArgb(221, 221, 221);
            this.transparentLabel16.FrameColor = Color.Black;
            this.transparentLabel16.Framed = false;
            this.transparentLabel16.Name = "transparentLabel16";
            this.transparentLabel16.TextAlign = ContentAlignment.TopLeft;
            this.transparentLabel16.Transparent = true;
            // 
            // lblHour
            // 
            this.lblHour.AutoSize = false;
            this.lblHour.BackColor = Color.FromArgb(57, 57, 57);
            this.lblHour.Blink = 0;
            resources.ApplyResources(this.lblHour, "lblHour");
            this.lblHour.ForeColor = Color.FromArgb(221, 221, 221);
            this.lblHour.FrameColor = Color.Black;
            this.lblHour.Framed = false;
            this.lblHour.Name = "lblHour";
            this.lblHour.TextAlign = ContentAlignment.TopLeft;
            this.lblHour.Transparent = true;
            // 
            // udMinutes
            // 
            this.udMinutes.BackColor = Color.FromArgb(57, 57, 57);
            resources.ApplyResources(this.udMinutes, "udMinutes");
            this.udMinutes.ForeColor = Color.Black;
            this.udMinutes.Maximum = 59;
            this.udMinutes.MaxLength = 2;
            this.udMinutes.Minimum = 0;
            this.udMinutes.Name = "udMinutes";
            this.udMinutes.NextControl = null;
            this.udMinutes.ReadOnly = false;
            this.udMinutes.RollOver = true;
            this.udMinutes.TabStop = false;
            this.udMinutes.theInputPanel = null;
            this.udMinutes.UseBitmap = true;
            this.udMinutes.Value = 0D;
            this.udMinutes.TextChanged += new EventHandler(this.udHours_TextChanged);
            this.udMinutes.ValueChanged += new EventHandler(this.TimeChanged);
            // 
            // udHours
            // 
            this.udHours.BackColor = Color.FromArgb(57, 57, 57);
            resources.ApplyResources(this.udHours, "udHours");
            this.udHours.ForeColor = Color.Black;
            this.udHours.Maximum = 23;
            this.udHours.MaxLength = 2;
            this.udHours.Minimum = 0;
            this.udHours.Name = "udHours";
            this.udHours.NextControl = this.udMinutes;
            this.udHours.ReadOnly = false;
            this.udHours.RollOver = true;
            this.udHours.TabStop = false;
            this.udHours.theInputPanel = null;
            this.udHours.UseBitmap = true;
            this.udHours.Value = 0D;
            this.udHours.TextChanged += new EventHandler(this.udHours_TextChanged);
            this.udHours.ValueChanged += new EventHandler(this.udHours_ValueChanged);
            this.udHours.LostFocus += new EventHandler(this.udHours_LostFocus);
            // 
            // dtPick
            // 
            resources.ApplyResources(this.dtPick, "dtPick");
            this.dtPick.Format = DateTimePickerFormat.Short;
            this.dtPick.MaxDate = new DateTime(2109, 8, 12, 0, 0, 0, 0);
            this.dtPick.MinDate = new DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.dtPick.Name = "dtPick";
            this.dtPick.GotFocus += new EventHandler(this.CloseTimePanel);
            // 
            // tboxTime
            // 
            this.tboxTime.AcceptsTab = true;
            this.tboxTime.BackColor = Color.FromArgb(248, 248, 248);
            this.tboxTime.DiacriticCharacters = false;
            this.tboxTime.FolderProof = false;
            resources.ApplyResources(this.tboxTime, "tboxTime");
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
            this.tboxTime.GotFocus += new EventHandler(this.tboxTime_GotFocus);
            // 
            // tboxText
            // 
            this.tboxText.AcceptsTab = true;
            this.tboxText.DiacriticCharacters = true;
            this.tboxText.FolderProof = false;
            resources.ApplyResources(this.tboxText, "tboxText");
            this.tboxText.GreekCharacters = false;
            this.tboxText.LastControl = null;
            this.tboxText.Name = "tboxText";
            this.tboxText.NextControl = this.btOK;
            this.tboxText.Numeric = false;
            this.tboxText.RussianCharacters = false;
            this.tboxText.theInputPanel = null;
            this.tboxText.UpperCase = false;
            this.tboxText.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.tboxText.TextChanged += new EventHandler(this.tboxText_TextChanged);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = false;
            this.lblTime.BackColor = Color.FromArgb(248, 248, 248);
            this.lblTime.Blink = 0;
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.FrameColor = Color.Black;
            this.lblTime.Framed = false;
            this.lblTime.Name = "lblTime";
            this.lblTime.TextAlign = ContentAlignment.TopRight;
            this.lblTime.Transparent = false;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.AutoSize = false;
            this.transparentLabel2.BackColor = Color.FromArgb(248, 248, 248);
            this.transparentLabel2.Blink = 0;
            resources.ApplyResources(this.transparentLabel2, "transparentLabel2");
            this.transparentLabel2.FrameColor = Color.Black;
            this.transparentLabel2.Framed = false;
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.TextAlign = ContentAlignment.TopCenter;
            this.transparentLabel2.Transparent = false;
            // 
            // pnlDate
            // 
            this.pnlDate.AutoSize = false;
            this.pnlDate.BackColor = Color.FromArgb(248, 248, 248);
            this.pnlDate.Blink = 0;
            resources.ApplyResources(this.pnlDate, "pnlDate");
            this.pnlDate.FrameColor = Color.Black;
            this.pnlDate.Framed = false;
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.TextAlign = ContentAlignment.TopRight;
            this.pnlDate.Transparent = false;
            // 
            // pnCatheter
            // 
            this.pnCatheter.BackColor = Color.FromArgb(248, 248, 248);
            this.pnCatheter.Controls.Add(this.sipTextBoxEdit);
            this.pnCatheter.Controls.Add(this.lbCathName);
            resources.ApplyResources(this.pnCatheter, "pnCatheter");
            this.pnCatheter.Name = "pnCatheter";
            // 
            // sipTextBoxEdit
            // 
            this.sipTextBoxEdit.AcceptsTab = true;
            this.sipTextBoxEdit.DiacriticCharacters = true;
            this.sipTextBoxEdit.FolderProof = false;
            resources.ApplyResources(this.sipTextBoxEdit, "sipTextBoxEdit");
            this.sipTextBoxEdit.GreekCharacters = false;
            this.sipTextBoxEdit.LastControl = null;
            this.sipTextBoxEdit.Name = "sipTextBoxEdit";
            this.sipTextBoxEdit.NextControl = this.btOK;
            this.sipTextBoxEdit.Numeric = false;
            this.sipTextBoxEdit.RussianCharacters = false;
            this.sipTextBoxEdit.theInputPanel = null;
            this.sipTextBoxEdit.UpperCase = false;
            this.sipTextBoxEdit.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.sipTextBoxEdit.TextChanged += new EventHandler(this.sipTextBoxEdit_TextChanged);
            // 
            // lbCathName
            // 
            resources.ApplyResources(this.lbCathName, "lbCathName");
            this.lbCathName.ForeColor = Color.FromArgb(57, 57, 57);
            this.lbCathName.Name = "lbCathName";
            // 
            // pnVialID
            // 
            this.pnVialID.BackColor = Color.FromArgb(248, 248, 248);
            this.pnVialID.Controls.Add(this.labelVialID);
            this.pnVialID.Controls.Add(this.tbVialID);
            resources.ApplyResources(this.pnVialID, "pnVialID");
            this.pnVialID.Name = "pnVialID";
            // 
            // labelVialID
            // 
            this.labelVialID.AutoSize = false;
            this.labelVialID.BackColor = Color.FromArgb(248, 248, 248);
            this.labelVialID.Blink = 0;
            resources.ApplyResources(this.labelVialID, "labelVialID");
            this.labelVialID.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelVialID.FrameColor = Color.Black;
            this.labelVialID.Framed = false;
            this.labelVialID.Name = "labelVialID";
            this.labelVialID.TextAlign = ContentAlignment.TopCenter;
            this.labelVialID.Transparent = false;
            // 
            // tbVialID
            // 
            this.tbVialID.AcceptsTab = true;
            this.tbVialID.DiacriticCharacters = false;
            this.tbVialID.FolderProof = false;
            resources.ApplyResources(this.tbVialID, "tbVialID");
            this.tbVialID.GreekCharacters = false;
            this.tbVialID.LastControl = null;
            this.tbVialID.Name = "tbVialID";
            this.tbVialID.NextControl = this.btOK;
            this.tbVialID.Numeric = false;
            this.tbVialID.RussianCharacters = false;
            this.tbVialID.theInputPanel = null;
            this.tbVialID.UpperCase = false;
            this.tbVialID.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.tbVialID.TextChanged += new EventHandler(this.tbVialID_TextChanged);
            // 
            // pnReagCassCode
            // 
            this.pnReagCassCode.BackColor = Color.FromArgb(248, 248, 248);
            this.pnReagCassCode.Controls.Add(this.coloredButtonNoCode);
            this.pnReagCassCode.Controls.Add(this.transparentPanelChange);
            this.pnReagCassCode.Controls.Add(this.transparentPanelCassetteCode);
            this.pnReagCassCode.Controls.Add(this.labelEnterReagentCassetteCode);
            this.pnReagCassCode.Controls.Add(this.transparentLabelCodeError);
            resources.ApplyResources(this.pnReagCassCode, "pnReagCassCode");
            this.pnReagCassCode.Name = "pnReagCassCode";
            // 
            // coloredButtonNoCode
            // 
            this.coloredButtonNoCode.BackColor = Color.FromArgb(153, 204, 153);
            this.coloredButtonNoCode.BackColorControl = null;
            this.coloredButtonNoCode.Blink = 0;
            this.coloredButtonNoCode.DrawStyle = DrawStyleEnum.TextAndImage;
            resources.ApplyResources(this.coloredButtonNoCode, "coloredButtonNoCode");
            this.coloredButtonNoCode.LastControl = null;
            this.coloredButtonNoCode.MultipleLines = false;
            this.coloredButtonNoCode.Name = "coloredButtonNoCode";
            this.coloredButtonNoCode.NextControl = null;
            this.coloredButtonNoCode.NormalImage = (Image)resources.GetObject("coloredButtonNoCode.NormalImage");
            this.coloredButtonNoCode.PressedImage = (Image)resources.GetObject("coloredButtonNoCode.PressedImage");
            this.coloredButtonNoCode.RepeatKey = false;
            this.coloredButtonNoCode.Transparent = true;
            this.coloredButtonNoCode.Type = KeyType.None;
            this.coloredButtonNoCode.Click += new EventHandler(this.coloredButtonNoCode_Click_1);
            // 
            // transparentPanelChange
            // 
            this.transparentPanelChange.BackColor = Color.FromArgb(178, 178, 178);
            this.transparentPanelChange.Frame = FrameType.Box;
            this.transparentPanelChange.Framed = true;
            resources.ApplyResources(this.transparentPanelChange, "transparentPanelChange");
            this.transparentPanelChange.Name = "transparentPanelChange";
            this.transparentPanelChange.PenColor = Color.FromArgb(178, 178, 178);
            this.transparentPanelChange.Transparent = false;
            // 
            // transparentPanelCassetteCode
            // 
            this.transparentPanelCassetteCode.BackColor = Color.FromArgb(221, 221, 221);
            this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode3);
            this.transparentPanelCassetteCode.Controls.Add(this.transparentPanel4);
            this.transparentPanelCassetteCode.Controls.Add(this.transparentPanel2);
            this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode2);
            this.transparentPanelCassetteCode.Controls.Add(this.textBoxReagentCassetteCode1);
            resources.ApplyResources(this.transparentPanelCassetteCode, "transparentPanelCassetteCode");
            this.transparentPanelCassetteCode.Frame = FrameType.NoFrame;
            this.transparentPanelCassetteCode.Framed = false;
            this.transparentPanelCassetteCode.Name = "transparentPanelCassetteCode";
            this.transparentPanelCassetteCode.PenColor = Color.Black;
            this.transparentPanelCassetteCode.Transparent = false;
            // 
            // textBoxReagentCassetteCode3
            // 
            this.textBoxReagentCassetteCode3.AcceptsTab = true;
            this.textBoxReagentCassetteCode3.BackColor = Color.FromArgb(248, 248, 248);
            this.textBoxReagentCassetteCode3.DiacriticCharacters = false;
            this.textBoxReagentCassetteCode3.FolderProof = true;
            resources.ApplyResources(this.textBoxReagentCassetteCode3, "textBoxReagentCassetteCode3");
            this.textBoxReagentCassetteCode3.GreekCharacters = false;
            this.textBoxReagentCassetteCode3.LastControl = this.textBoxReagentCassetteCode2;
            this.textBoxReagentCassetteCode3.Name = "textBoxReagentCassetteCode3";
            this.textBoxReagentCassetteCode3.NextControl = this.btOK;
            this.textBoxReagentCassetteCode3.Numeric = false;
            this.textBoxReagentCassetteCode3.RussianCharacters = false;
            this.textBoxReagentCassetteCode3.theInputPanel = null;
            this.textBoxReagentCassetteCode3.UpperCase = false;
            this.textBoxReagentCassetteCode3.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.textBoxReagentCassetteCode3.TextChanged += new EventHandler(this.textBoxReagentCassetteCode3_TextChanged);
            this.textBoxReagentCassetteCode3.LostFocus += new EventHandler(this.textBoxReagentCassetteCode3_LostFocus_1);
            // 
            // textBoxReagentCassetteCode2
            // 
            this.textBoxReagentCassetteCode2.AcceptsTab = true;
            this.textBoxReagentCassetteCode2.BackColor = Color.FromArgb(248, 248, 248);
            this.textBoxReagentCassetteCode2.DiacriticCharacters = false;
            this.textBoxReagentCassetteCode2.FolderProof = true;
            resources.ApplyResources(this.textBoxReagentCassetteCode2, "textBoxReagentCassetteCode2");
            this.textBoxReagentCassetteCode2.GreekCharacters = false;
            this.textBoxReagentCassetteCode2.LastControl = this.textBoxReagentCassetteCode1;
            this.textBoxReagentCassetteCode2.Name = "textBoxReagentCassetteCode2";
            this.textBoxReagentCassetteCode2.NextControl = this.textBoxReagentCassetteCode3;
            this.textBoxReagentCassetteCode2.Numeric = false;
            this.textBoxReagentCassetteCode2.RussianCharacters = false;
            this.textBoxReagentCassetteCode2.theInputPanel = null;
            this.textBoxReagentCassetteCode2.UpperCase = false;
            this.textBoxReagentCassetteCode2.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.textBoxReagentCassetteCode2.TextChanged += new EventHandler(this.textBoxReagentCassetteCode2_TextChanged);
            this.textBoxReagentCassetteCode2.LostFocus += new EventHandler(this.textBoxReagentCassetteCode2_LostFocus_1);
            // 
            // textBoxReagentCassetteCode1
            // 
            this.textBoxReagentCassetteCode1.AcceptsTab = true;
            this.textBoxReagentCassetteCode1.BackColor = Color.FromArgb(248, 248, 248);
            this.textBoxReagentCassetteCode1.DiacriticCharacters = false;
            this.textBoxReagentCassetteCode1.FolderProof = true;
            resources.ApplyResources(this.textBoxReagentCassetteCode1, "textBoxReagentCassetteCode1");
            this.textBoxReagentCassetteCode1.GreekCharacters = false;
            this.textBoxReagentCassetteCode1.LastControl = null;
            this.textBoxReagentCassetteCode1.Name = "textBoxReagentCassetteCode1";
            this.textBoxReagentCassetteCode1.NextControl = this.textBoxReagentCassetteCode2;
            this.textBoxReagentCassetteCode1.Numeric = false;
            this.textBoxReagentCassetteCode1.RussianCharacters = false;
            this.textBoxReagentCassetteCode1.theInputPanel = null;
            this.textBoxReagentCassetteCode1.UpperCase = false;
            this.textBoxReagentCassetteCode1.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.textBoxReagentCassetteCode1.TextChanged += new EventHandler(this.textBoxReagentCassetteCode1_TextChanged);
            this.textBoxReagentCassetteCode1.LostFocus += new EventHandler(this.textBoxReagentCassetteCode1_LostFocus_1);
            // 
            // transparentPanel4
            // 
            this.transparentPanel4.BackColor = Color.FromArgb(178, 178, 178);
            this.transparentPanel4.Frame = FrameType.NoFrame;
            this.transparentPanel4.Framed = false;
            resources.ApplyResources(this.transparentPanel4, "transparentPanel4");
            this.transparentPanel4.Name = "transparentPanel4";
            this.transparentPanel4.PenColor = Color.FromArgb(178, 178, 178);
            this.transparentPanel4.Transparent = false;
            // 
            // transparentPanel2
            // 
            this.transparentPanel2.BackColor = Color.FromArgb(178, 178, 178);
            this.transparentPanel2.Frame = FrameType.NoFrame;
            this.transparentPanel2.Framed = false;
            resources.ApplyResources(this.transparentPanel2, "transparentPanel2");
            this.transparentPanel2.Name = "transparentPanel2";
            this.transparentPanel2.PenColor = Color.FromArgb(178, 178, 178);
            this.transparentPanel2.Transparent = false;
            // 
            // labelEnterReagentCassetteCode
            // 
            resources.ApplyResources(this.labelEnterReagentCassetteCode, "labelEnterReagentCassetteCode");
            this.labelEnterReagentCassetteCode.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelEnterReagentCassetteCode.Name = "labelEnterReagentCassetteCode";
            // 
            // transparentLabelCodeError
            // 
            resources.ApplyResources(this.transparentLabelCodeError, "transparentLabelCodeError");
            this.transparentLabelCodeError.ForeColor = Color.Red;
            this.transparentLabelCodeError.Name = "transparentLabelCodeError";
            // 
            // pnScaling
            // 
            this.pnScaling.BackColor = Color.FromArgb(248, 248, 248);
            this.pnScaling.Controls.Add(this.panelNormalInterval);
            this.pnScaling.Controls.Add(this.sipNumericBoxYMin);
            this.pnScaling.Controls.Add(this.sipNumericBoxYMax);
            this.pnScaling.Controls.Add(this.checkBoxUseNormalInterval);
            this.pnScaling.Controls.Add(this.labelYMin);
            this.pnScaling.Controls.Add(this.labelYMax);
            this.pnScaling.Controls.Add(this.labelYMaxUnit);
            this.pnScaling.Controls.Add(this.labelYMinUnit);
            this.pnScaling.Controls.Add(this.labelYAxisScale);
            resources.ApplyResources(this.pnScaling, "pnScaling");
            this.pnScaling.Name = "pnScaling";
            // 
            // panelNormalInterval
            // 
            this.panelNormalInterval.BackColor = Color.FromArgb(221, 221, 221);
            this.panelNormalInterval.Controls.Add(this.labelNormalIntervalMax);
            this.panelNormalInterval.Controls.Add(this.sipNumericBoxNormalIntervalMin);
            this.panelNormalInterval.Controls.Add(this.labelNormalIntervalMin);
            this.panelNormalInterval.Controls.Add(this.sipNumericBoxNormalIntervalMax);
            this.panelNormalInterval.Frame = FrameType.Box;
            this.panelNormalInterval.Framed = true;
            resources.ApplyResources(this.panelNormalInterval, "panelNormalInterval");
            this.panelNormalInterval.Name = "panelNormalInterval";
            this.panelNormalInterval.PenColor = Color.Black;
            this.panelNormalInterval.Transparent = false;
            // 
            // labelNormalIntervalMax
            // 
            resources.ApplyResources(this.labelNormalIntervalMax, "labelNormalIntervalMax");
            this.labelNormalIntervalMax.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelNormalIntervalMax.Name = "labelNormalIntervalMax";
            this.labelNormalIntervalMax.ParentChanged += new EventHandler(this.labelNormalIntervalMax_ParentChanged);
            // 
            // sipNumericBoxNormalIntervalMin
            // 
            this.sipNumericBoxNormalIntervalMin.AcceptsTab = true;
            this.sipNumericBoxNormalIntervalMin.DiacriticCharacters = false;
            this.sipNumericBoxNormalIntervalMin.FolderProof = false;
            resources.ApplyResources(this.sipNumericBoxNormalIntervalMin, "sipNumericBoxNormalIntervalMin");
            this.sipNumericBoxNormalIntervalMin.GreekCharacters = false;
            this.sipNumericBoxNormalIntervalMin.IntegerOnly = false;
            this.sipNumericBoxNormalIntervalMin.LastControl = this.sipNumericBoxNormalIntervalMax;
            this.sipNumericBoxNormalIntervalMin.Maximum = 100000D;
            this.sipNumericBoxNormalIntervalMin.Minimum = 0D;
            this.sipNumericBoxNormalIntervalMin.Name = "sipNumericBoxNormalIntervalMin";
            this.sipNumericBoxNormalIntervalMin.NextControl = this.sipNumericBoxNormalIntervalMax;
            this.sipNumericBoxNormalIntervalMin.Numeric = false;
            this.sipNumericBoxNormalIntervalMin.RollOver = false;
            this.sipNumericBoxNormalIntervalMin.RussianCharacters = false;
            this.sipNumericBoxNormalIntervalMin.theInputPanel = null;
            this.sipNumericBoxNormalIntervalMin.UpperCase = false;
            this.sipNumericBoxNormalIntervalMin.Value = 123D;
            this.sipNumericBoxNormalIntervalMin.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.sipNumericBoxNormalIntervalMin.LostFocus += new EventHandler(this.sipNumericBoxNormalIntervalMax_LostFocus_1);
            // 
            // sipNumericBoxNormalIntervalMax
            // 
            this.sipNumericBoxNormalIntervalMax.AcceptsTab = true;
            this.sipNumericBoxNormalIntervalMax.DiacriticCharacters = false;
            this.sipNumericBoxNormalIntervalMax.FolderProof = false;
            resources.ApplyResources(this.sipNumericBoxNormalIntervalMax, "sipNumericBoxNormalIntervalMax");
            this.sipNumericBoxNormalIntervalMax.GreekCharacters = false;
            this.sipNumericBoxNormalIntervalMax.IntegerOnly = false;
            this.sipNumericBoxNormalIntervalMax.LastControl = null;
            this.sipNumericBoxNormalIntervalMax.Maximum = 100000D;
            this.sipNumericBoxNormalIntervalMax.Minimum = 0D;
            this.sipNumericBoxNormalIntervalMax.Name = "sipNumericBoxNormalIntervalMax";
            this.sipNumericBoxNormalIntervalMax.NextControl = this.sipNumericBoxNormalIntervalMin;
            this.sipNumericBoxNormalIntervalMax.Numeric = false;
            this.sipNumericBoxNormalIntervalMax.RollOver = false;
            this.sipNumericBoxNormalIntervalMax.RussianCharacters = false;
            this.sipNumericBoxNormalIntervalMax.theInputPanel = null;
            this.sipNumericBoxNormalIntervalMax.UpperCase = false;
            this.sipNumericBoxNormalIntervalMax.Value = 123D;
            this.sipNumericBoxNormalIntervalMax.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.sipNumericBoxNormalIntervalMax.LostFocus += new EventHandler(this.sipNumericBoxNormalIntervalMax_LostFocus_1);
            // 
            // labelNormalIntervalMin
            // 
            resources.ApplyResources(this.labelNormalIntervalMin, "labelNormalIntervalMin");
            this.labelNormalIntervalMin.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelNormalIntervalMin.Name = "labelNormalIntervalMin";
            // 
            // sipNumericBoxYMin
            // 
            this.sipNumericBoxYMin.AcceptsTab = true;
            this.sipNumericBoxYMin.DiacriticCharacters = false;
            this.sipNumericBoxYMin.FolderProof = false;
            resources.ApplyResources(this.sipNumericBoxYMin, "sipNumericBoxYMin");
            this.sipNumericBoxYMin.GreekCharacters = false;
            this.sipNumericBoxYMin.IntegerOnly = false;
            this.sipNumericBoxYMin.LastControl = this.sipNumericBoxYMax;
            this.sipNumericBoxYMin.Maximum = 99999D;
            this.sipNumericBoxYMin.Minimum = 0D;
            this.sipNumericBoxYMin.Name = "sipNumericBoxYMin";
            this.sipNumericBoxYMin.NextControl = this.sipNumericBoxYMax;
            this.sipNumericBoxYMin.Numeric = false;
            this.sipNumericBoxYMin.RollOver = false;
            this.sipNumericBoxYMin.RussianCharacters = false;
            this.sipNumericBoxYMin.theInputPanel = null;
            this.sipNumericBoxYMin.UpperCase = false;
            this.sipNumericBoxYMin.Value = 123D;
            this.sipNumericBoxYMin.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.sipNumericBoxYMin.LostFocus += new EventHandler(this.sipNumericBoxYMin_LostFocus);
            // 
            // sipNumericBoxYMax
            // 
            this.sipNumericBoxYMax.AcceptsTab = true;
            this.sipNumericBoxYMax.DiacriticCharacters = false;
            this.sipNumericBoxYMax.FolderProof = false;
            resources.ApplyResources(this.sipNumericBoxYMax, "sipNumericBoxYMax");
            this.sipNumericBoxYMax.GreekCharacters = false;
            this.sipNumericBoxYMax.IntegerOnly = false;
            this.sipNumericBoxYMax.LastControl = null;
            this.sipNumericBoxYMax.Maximum = 100000D;
            this.sipNumericBoxYMax.Minimum = 0D;
            this.sipNumericBoxYMax.Name = "sipNumericBoxYMax";
            this.sipNumericBoxYMax.NextControl = this.sipNumericBoxYMin;
            this.sipNumericBoxYMax.Numeric = false;
            this.sipNumericBoxYMax.RollOver = false;
            this.sipNumericBoxYMax.RussianCharacters = false;
            this.sipNumericBoxYMax.theInputPanel = null;
            this.sipNumericBoxYMax.UpperCase = false;
            this.sipNumericBoxYMax.Value = 123D;
            this.sipNumericBoxYMax.GotFocus += new EventHandler(this.txtb_GotFocus);
            this.sipNumericBoxYMax.LostFocus += new EventHandler(this.sipNumericBoxYMin_LostFocus);
            // 
            // checkBoxUseNormalInterval
            // 
            resources.ApplyResources(this.checkBoxUseNormalInterval, "checkBoxUseNormalInterval");
            this.checkBoxUseNormalInterval.Name = "checkBoxUseNormalInterval";
            this.checkBoxUseNormalInterval.CheckStateChanged += new EventHandler(this.checkBoxUseNormalInterval_CheckStateChanged);
            // 
            // labelYMin
            // 
            resources.ApplyResources(this.labelYMin, "labelYMin");
            this.labelYMin.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelYMin.Name = "labelYMin";
            // 
            // labelYMax
            // 
            resources.ApplyResources(this.labelYMax, "labelYMax");
            this.labelYMax.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelYMax.Name = "labelYMax";
            // 
            // labelYMaxUnit
            // 
            resources.ApplyResources(this.labelYMaxUnit, "labelYMaxUnit");
            this.labelYMaxUnit.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelYMaxUnit.Name = "labelYMaxUnit";
            // 
            // labelYMinUnit
            // 
            resources.ApplyResources(this.labelYMinUnit, "labelYMinUnit");
            this.labelYMinUnit.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelYMinUnit.Name = "labelYMinUnit";
            // 
            // labelYAxisScale
            // 
            resources.ApplyResources(this.labelYAxisScale, "labelYAxisScale");
            this.labelYAxisScale.ForeColor = Color.FromArgb(57, 57, 57);
            this.labelYAxisScale.Name = "labelYAxisScale";
            // 
            // FormSIP
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.FromArgb(221, 221, 221);
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.pnGeneral);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSIP";
            this.Activated += new EventHandler(this.FormSIP_Activated);
            this.pnGeneral.ResumeLayout(false);
            this.pnControlQuestion.ResumeLayout(false);
            this.pnPatient.ResumeLayout(false);
            this.pnNetwork.ResumeLayout(false);
            this.panelRemoteDataHost.ResumeLayout(false);
            this.panelRemoteLogHost.ResumeLayout(false);
            this.pnSip1.ResumeLayout(false);
            this.pnEvents.ResumeLayout(false);
            this.pnlTime.ResumeLayout(false);
            this.pnlAMPM.ResumeLayout(false);
            this.pnCatheter.ResumeLayout(false);
            this.pnVialID.ResumeLayout(false);
            this.pnReagCassCode.ResumeLayout(false);
            this.transparentPanelCassetteCode.ResumeLayout(false);
            this.pnScaling.ResumeLayout(false);
            this.panelNormalInterval.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A patient entry needs an ID; OK stays off while the ID box is empty.
        /// </summary>
        private void txtbPatID_TextChanged(object sender, EventArgs e)
        {
            btOK.Enabled = (txtbPatID.Text.Length > 0);
        }
    }
}
