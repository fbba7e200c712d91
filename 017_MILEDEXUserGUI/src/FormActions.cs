/*
 * Main action menu of the instrument's user interface, built on the FormInitial instance passed to
 * the constructor. Its buttons hand control to other forms held by FormInitial, and the database,
 * service-code and batch buttons first pass through a CLIA authorization switch unless the usage
 * filter equals the bypass constant. A maintenance checkbox shows or hides the service buttons.
 * The service-log part builds a report from machine counters, collapsed service messages, water
 * values and calibration statistics. It either prints that report line by line or saves it, with
 * copies of the temperature, air-gap and activity logs, to SD card, USB stick and an optional
 * network store. Child forms for needle change, batch analysis and the log viewer are created on
 * first use and then kept in public fields.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MILEDEX.WinCEControls;
using FontSize = MILEDEX.Printer.XE_50.PrintCommands.FontSize;
using MILEDEX.Common.GUI.Enums;
using System.Runtime.InteropServices;
using MILEDEX.Common;
using MILEDEX.OSAccess;
using ViewServiceLog;

namespace MILEDEX.UserGUI
{
    /// <summary>
    /// Summary description for FormActions.
    /// </summary>
    public partial class FormActions : FormWithTryAction, IForscusForms
    {
        /// <summary>
        /// Usage-filter value that the database, service and batch handlers compare against the
        /// result of GetUsageFilter; on a match they skip the CLIA switch and open their target
        /// directly.
        /// </summary>
        private const int CLIABypassUsageFilter = -2147483647;

        /// <summary>
        /// One FormQuestion is created here for the life of this form and is shared by every
        /// service-code request, so its AccessCodeNeeded flag and help strings persist between
        /// clicks.
        /// </summary>
        public FormActions(FormInitial f)
        {
            InitializeComponent();
            formInitial = f;
            formQuestion = new FormQuestion(formInitial);
        }


        #region IForscusForms Members

        /// <summary>
        /// Disables the batch button whenever the patient form reports that no patient is
        /// registered, then sets the Actions header and shows the form.
        /// </summary>
        public void Activate()
        {
            btnBatchAnalysis.Enabled = !formInitial.formPatient.NoPatientRegistered;

            formInitial.SetBackgroundHeader(ForscusForms.FormActions);
            Show();
        }

        #endregion

        /// <summary>
        /// Only forwards to the base class; the designer controls are not disposed separately here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: each button gets the same grey background and normal/pressed images from
        /// resources, and NextControl links them into a navigation chain from reagent through
        /// database, parameters, control samples, batch, needle and service log to the service
        /// button, which ends the chain. The date/time button points back into that chain at the
        /// batch button, and the CLIA log button has no successor. GotFocus is hooked to
        /// FormActions_GotFocus, which DoBatchAnalysis temporarily unhooks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormActions));
            this.coloredButtonReagentOpen = new ColoredButton();
            this.coloredButtonDatabaseOpen = new ColoredButton();
            this.coloredButton1 = new ColoredButton();
            this.coloredButtonControlSamples = new ColoredButton();
            this.btnBatchAnalysis = new ColoredButton();
            this.coloredButtonNeedleOpen = new ColoredButton();
            this.coloredButtonPrintServiceLog = new ColoredButton();
            this.coloredButtonService = new ColoredButton();
            this.transparentLabelManualAction = new MILEDEX.WinCEControls.TransparentLabel();
            this.btnSetDateTime = new ColoredButton();
            this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbMaintenance = new CheckBoxSound();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnShowCLIALog = new ColoredButton();
            this.SuspendLayout();
            // 
            // coloredButtonReagentOpen
            // 
            resources.ApplyResources(this.coloredButtonReagentOpen, "coloredButtonReagentOpen");
            this.coloredButtonReagentOpen.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.coloredButtonReagentOpen.BackColorControl = null;
            this.coloredButtonReagentOpen.Blink = 0;
            this.coloredButtonReagentOpen.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonReagentOpen.LastControl = null;
            this.coloredButtonReagentOpen.MultipleLines = false;
            this.coloredButtonReagentOpen.Name = "coloredButtonReagentOpen";
            this.coloredButtonReagentOpen.NextControl = this.coloredButtonDatabaseOpen;
            this.coloredButtonReagentOpen.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReagentOpen.NormalImage")));
            this.coloredButtonReagentOpen.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReagentOpen.PressedImage")));
            this.coloredButtonReagentOpen.RepeatKey = false;
            this.coloredButtonReagentOpen.Transparent = true;
            this.coloredButtonReagentOpen.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonReagentOpen.Click += new System.EventHandler(this.coloredButtonAction2_Click);
            // 
            // coloredButtonDatabaseOpen
            // 
            resources.ApplyResources(this.coloredButtonDatabaseOpen, "coloredButtonDatabaseOpen");
            this.coloredButtonDatabaseOpen.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.coloredButtonDatabaseOpen.BackColorControl = null;
            this.coloredButtonDatabaseOpen.Blink = 0;
            this.coloredButtonDatabaseOpen.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonDatabaseOpen.LastControl = null;
            this.coloredButtonDatabaseOpen.MultipleLines = false;
            this.coloredButtonDatabaseOpen.Name = "coloredButtonDatabaseOpen";
            this.coloredButtonDatabaseOpen.NextControl = this.coloredButton1;
            this.coloredButtonDatabaseOpen.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDatabaseOpen.NormalImage")));
            this.coloredButtonDatabaseOpen.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDatabaseOpen.PressedImage")));
            this.coloredButtonDatabaseOpen.RepeatKey = false;
            this.coloredButtonDatabaseOpen.Transparent = true;
            this.coloredButtonDatabaseOpen.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonDatabaseOpen.Click += new System.EventHandler(this.coloredButtonDatabaseOpen_Click);
            // 
            // coloredButton1
            // 
            resources.ApplyResources(this.coloredButton1, "coloredButton1");
            this.coloredButton1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.coloredButton1.BackColorControl = null;
            this.coloredButton1.Blink = 0;
            this.coloredButton1.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButton1.LastControl = null;
            this.coloredButton1.MultipleLines = false;
            this.coloredButton1.Name = "coloredButton1";
            this.coloredButton1.NextControl = this.coloredButtonControlSamples;
            this.coloredButton1.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButton1.NormalImage")));
            this.coloredButton1.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButton1.PressedImage")));
            this.coloredButton1.RepeatKey = false;
            this.coloredButton1.Transparent = true;
            this.coloredButton1.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButton1.Click += new System.EventHandler(this.coloredButton1_Click);
            // 
            // coloredButtonControlSamples
            // 
            resources.ApplyResources(this.coloredButtonControlSamples, "coloredButtonControlSamples");
            this.coloredButtonControlSamples.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.coloredButtonControlSamples.BackColorControl = null;
            this.coloredButtonControlSamples.Blink = 0;
            this.coloredButtonControlSamples.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonControlSamples.LastControl = null;
            this.coloredButtonControlSamples.MultipleLines = false;
            this.coloredButtonControlSamples.Name = "coloredButtonControlSamples";
            this.coloredButtonControlSamples.NextControl = this.btnBatchAnalysis;
            this.coloredButtonControlSamples.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonControlSamples.NormalImage")));
            this.coloredButtonControlSamples.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonControlSamples.PressedImage")));
            this.coloredButtonControlSamples.RepeatKey = false;
            this.coloredButtonControlSamples.Transparent = true;
            this.coloredButtonControlSamples.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonControlSamples.Click += new System.EventHandler(this.coloredButtonControlSamples_Click);
            // 
            // btnBatchAnalysis
            // 
            resources.ApplyResources(this.btnBatchAnalysis, "btnBatchAnalysis");
            this.btnBatchAnalysis.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.btnBatchAnalysis.BackColorControl = null;
            this.btnBatchAnalysis.Blink = 0;
            this.btnBatchAnalysis.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnBatchAnalysis.LastControl = null;
            this.btnBatchAnalysis.MultipleLines = false;
            this.btnBatchAnalysis.Name = "btnBatchAnalysis";
            this.btnBatchAnalysis.NextControl = this.coloredButtonNeedleOpen;
            this.btnBatchAnalysis.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnBatchAnalysis.NormalImage")));
            this.btnBatchAnalysis.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnBatchAnalysis.PressedImage")));
            this.btnBatchAnalysis.RepeatKey = false;
            this.btnBatchAnalysis.Transparent = true;
            this.btnBatchAnalysis.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnBatchAnalysis.Click += new System.EventHandler(this.btnBatchAnalysis_Click);
            // 
            // coloredButtonNeedleOpen
            // 
            resources.ApplyResources(this.coloredButtonNeedleOpen, "coloredButtonNeedleOpen");
            this.coloredButtonNeedleOpen.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.coloredButtonNeedleOpen.BackColorControl = null;
            this.coloredButtonNeedleOpen.Blink = 0;
            this.coloredButtonNeedleOpen.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonNeedleOpen.LastControl = null;
            this.coloredButtonNeedleOpen.MultipleLines = false;
            this.coloredButtonNeedleOpen.Name = "coloredButtonNeedleOpen";
            this.coloredButtonNeedleOpen.NextControl = this.coloredButtonPrintServiceLog;
            this.coloredButtonNeedleOpen.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNeedleOpen.NormalImage")));
            this.coloredButtonNeedleOpen.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNeedleOpen.PressedImage")));
            this.coloredButtonNeedleOpen.RepeatKey = false;
            this.coloredButtonNeedleOpen.Transparent = true;
            this.coloredButtonNeedleOpen.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonNeedleOpen.Click += new System.EventHandler(this.coloredButtonNeedleOpen_Click);
            // 
            // coloredButtonPrintServiceLog
            // 
            resources.ApplyResources(this.coloredButtonPrintServiceLog, "coloredButtonPrintServiceLog");
            this.coloredButtonPrintServiceLog.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.coloredButtonPrintServiceLog.BackColorControl = null;
            this.coloredButtonPrintServiceLog.Blink = 0;
            this.coloredButtonPrintServiceLog.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonPrintServiceLog.LastControl = null;
            this.coloredButtonPrintServiceLog.MultipleLines = false;
            this.coloredButtonPrintServiceLog.Name = "coloredButtonPrintServiceLog";
            this.coloredButtonPrintServiceLog.NextControl = this.coloredButtonService;
            this.coloredButtonPrintServiceLog.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrintServiceLog.NormalImage")));
            this.coloredButtonPrintServiceLog.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrintServiceLog.PressedImage")));
            this.coloredButtonPrintServiceLog.RepeatKey = false;
            this.coloredButtonPrintServiceLog.Transparent = true;
            this.coloredButtonPrintServiceLog.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPrintServiceLog.Click += new System.EventHandler(this.coloredButtonPrintServiceLog_Click);
            // 
            // coloredButtonService
            // 
            resources.ApplyResources(this.coloredButtonService, "coloredButtonService");
            this.coloredButtonService.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.coloredButtonService.BackColorControl = null;
            this.coloredButtonService.Blink = 0;
            this.coloredButtonService.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonService.LastControl = null;
            this.coloredButtonService.MultipleLines = false;
            this.coloredButtonService.Name = "coloredButtonService";
            this.coloredButtonService.NextControl = null;
            this.coloredButtonService.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonService.NormalImage")));
            this.coloredButtonService.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonService.PressedImage")));
            this.coloredButtonService.RepeatKey = false;
            this.coloredButtonService.Transparent = true;
            this.coloredButtonService.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonService.Click += new System.EventHandler(this.coloredButtonService_Click);
            // 
            // transparentLabelManualAction
            // 
            resources.ApplyResources(this.transparentLabelManualAction, "transparentLabelManualAction");
            this.transparentLabelManualAction.AutoSize = false;
            this.transparentLabelManualAction.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.transparentLabelManualAction.Blink = 0;
            this.transparentLabelManualAction.ForeColor = System.Drawing.Color.Navy;
            this.transparentLabelManualAction.FrameColor = System.Drawing.Color.Black;
            this.transparentLabelManualAction.Framed = false;
            this.transparentLabelManualAction.Name = "transparentLabelManualAction";
            this.transparentLabelManualAction.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabelManualAction.Transparent = true;
            this.transparentLabelManualAction.Click += new System.EventHandler(this.transparentLabelManualAction_Click);
            // 
            // btnSetDateTime
            // 
            resources.ApplyResources(this.btnSetDateTime, "btnSetDateTime");
            this.btnSetDateTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.btnSetDateTime.BackColorControl = null;
            this.btnSetDateTime.Blink = 0;
            this.btnSetDateTime.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnSetDateTime.LastControl = null;
            this.btnSetDateTime.MultipleLines = false;
            this.btnSetDateTime.Name = "btnSetDateTime";
            this.btnSetDateTime.NextControl = this.btnBatchAnalysis;
            this.btnSetDateTime.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnSetDateTime.NormalImage")));
            this.btnSetDateTime.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnSetDateTime.PressedImage")));
            this.btnSetDateTime.RepeatKey = false;
            this.btnSetDateTime.Transparent = true;
            this.btnSetDateTime.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnSetDateTime.Click += new System.EventHandler(this.btnSetDateTime_Click);
            // 
            // transparentPanel1
            // 
            resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
            this.transparentPanel1.BackColor = System.Drawing.Color.Gray;
            this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel1.Framed = false;
            this.transparentPanel1.Name = "transparentPanel1";
            this.transparentPanel1.PenColor = System.Drawing.Color.Black;
            this.transparentPanel1.Transparent = false;
            // 
            // cbMaintenance
            // 
            resources.ApplyResources(this.cbMaintenance, "cbMaintenance");
            this.cbMaintenance.Name = "cbMaintenance";
            this.cbMaintenance.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbMaintenance.Silent = false;
            this.cbMaintenance.Click += new System.EventHandler(this.cbMaintenance_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            // 
            // btnShowCLIALog
            // 
            resources.ApplyResources(this.btnShowCLIALog, "btnShowCLIALog");
            this.btnShowCLIALog.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.btnShowCLIALog.BackColorControl = null;
            this.btnShowCLIALog.Blink = 0;
            this.btnShowCLIALog.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnShowCLIALog.LastControl = null;
            this.btnShowCLIALog.MultipleLines = false;
            this.btnShowCLIALog.Name = "btnShowCLIALog";
            this.btnShowCLIALog.NextControl = null;
            this.btnShowCLIALog.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnShowCLIALog.NormalImage")));
            this.btnShowCLIALog.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnShowCLIALog.PressedImage")));
            this.btnShowCLIALog.RepeatKey = false;
            this.btnShowCLIALog.Transparent = true;
            this.btnShowCLIALog.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnShowCLIALog.Click += new System.EventHandler(this.btnShowCLIALog_Click);
            // 
            // FormActions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnShowCLIALog);
            this.Controls.Add(this.cbMaintenance);
            this.Controls.Add(this.transparentPanel1);
            this.Controls.Add(this.btnSetDateTime);
            this.Controls.Add(this.btnBatchAnalysis);
            this.Controls.Add(this.coloredButtonPrintServiceLog);
            this.Controls.Add(this.coloredButton1);
            this.Controls.Add(this.coloredButtonControlSamples);
            this.Controls.Add(this.coloredButtonDatabaseOpen);
            this.Controls.Add(this.coloredButtonService);
            this.Controls.Add(this.coloredButtonNeedleOpen);
            this.Controls.Add(this.transparentLabelManualAction);
            this.Controls.Add(this.coloredButtonReagentOpen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "FormActions";
            this.GotFocus += new System.EventHandler(this.FormActions_GotFocus);
            this.ResumeLayout(false);
        }

        #region Button events

        private void coloredButtonPatient_Click(object sender, System.EventArgs e)
        {
            formInitial.DoShow(formInitial.formPatient);
        }
        private void coloredButtonGraphs_Click(object sender, System.EventArgs e)
        {
            // The patient combo is filled from the registered patients before the graphs form is
            // shown, so it opens with the current list.
            formInitial.formGraphs.SetPatientCombo(formInitial.formPatient.theRegisteredPatients, false);
            formInitial.DoShow(formInitial.formGraphs);
        }
        private void coloredButtonAction1_Click(object sender, System.EventArgs e)
        {
        }
        private void coloredButtonAction2_Click(object sender, System.EventArgs e)
        {
            // Records this form as the one to return to after a reagent click, then prepares the
            // cassette-code form according to the UseCassetteCode setting before showing it.
            formInitial.formStatus.LastDialogWhenReagentClick = DialogForm.DialogFormActions;
            formInitial.formCassetteCode.Setup(IscusParameters.UseCassetteCode);
            formInitial.DoShow(formInitial.formCassetteCode);
        }

        private void transparentLabelChangeWasteBottle_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Shared by the bypass and non-CLIA paths of the database button so both open the same
        /// form.
        /// </summary>
        public void DoOpenDatabase()
        {
            formInitial.DoShow(formInitial.formDatabase);
        }
        private void coloredButtonDatabaseOpen_Click(object sender, System.EventArgs e)
        {
            // The bypass check comes before the CLIA switch, so a matching usage filter opens the
            // database even when CLIA is active.
            if ((int)formInitial.theIViewController.GetUsageFilter() == CLIABypassUsageFilter)
            {
                DoOpenDatabase();
                return;
            }
            switch (formInitial.CLIAIsActive)
            {
                case CLIAIsActive.Yes:
                    // When CLIA is active the database form is not opened here; an authorization
                    // request for the database category is sent with the current analyte
                    // combination instead.
                    if (!MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(MILEDEX.OSAccess.AuthorizeCathegory.DataBaseApplication, formInitial.formStatus.GetAnalyteCombination()))
                    {
                        MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(MILEDEX.OSAccess.AuthorizeCathegory.DataBaseApplication, formInitial.formStatus.GetAnalyteCombination());
                        return;
                    }
                    break;
                case CLIAIsActive.No:
                    DoOpenDatabase();
                    break;
                // Any CLIA state other than Yes or No asks FormInitial to check CLIA again and
                // shows a message only when that check returns false.
                default:
                    if (!formInitial.IsCLIAActive())
                    {
                        System.Windows.Forms.MessageBox.Show("CLIA not found 6");
                    }
                    break;
            }
        }


        private void coloredButtonReagentClose_Click(object sender, System.EventArgs e)
        {
        }
        private void transparentLabelManualAction_Click(object sender, System.EventArgs e)
        {
        }

        private void coloredButtonParametersDefine_Click(object sender, System.EventArgs e)
        {
        }

        private void coloredButtonNeedleOpen_Click(object sender, System.EventArgs e)
        {
            // The flag is raised before the form is created or shown, and the catch below lowers
            // it again if either step throws.
            formInitial.ChangingSampleNeedle = true;
            try
            {
                // The needle-change form is built once and then reused; a collection runs just
                // before construction to free memory first.
                if (theChangeNeedleForm == null)
                {
                    GC.Collect();
                    theChangeNeedleForm = new FormChangeNeedle(formInitial);
                }
                formInitial.DoShow(theChangeNeedleForm);
            }
            catch
            {
                // On failure the cached form is dropped so that the next click builds a new one
                // from scratch.
                formInitial.ChangingSampleNeedle = false;
                theChangeNeedleForm = null;
                GC.Collect();
            }
        }
        private void coloredButtonNeedleClose_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Uses the access-code requirement currently stored on formQuestion.
        /// </summary>
        public void DoOpenServiceCode()
        {
            DoOpenServiceCode(formQuestion.AccessCodeNeeded);
        }

        /// <summary>
        /// Shows the service-code prompt either on the SIP form or on formQuestion, depending on
        /// the UseSIP setting. Both paths clear the help selection first.
        /// </summary>
        public void DoOpenServiceCode(bool verificationNeeded)
        {
            if (IscusParameters.UseSIP)
            {// use wings keyboard "SIP"
                Focus(); // hide sip if visible
                formInitial.SIPfor = SIPforEnum.ControlQuestion;

                // copied from code for formQuestion
                formInitial.formSIP.labelEnterCode.Text = formQuestion.labelEnterCode.Text;
                // The SIP form takes its prompt text, title and help list from formQuestion, so
                // both prompt styles show the same wording.
                formInitial.formSIP.sip.BlockInvalidInputChars = false; 
                formInitial.formSIP.lbFunc.Text = formQuestion.Text;
                formInitial.formSIP.lbFunc.Visible = true;
                formInitial.formSIP.pnControlQuestion.BringToFront();
                formInitial.formSIP.lbFunc.BringToFront();
                formInitial.formSIP.labelEnterCode.BringToFront();
                formInitial.formSIP.btOK.BringToFront();
                formInitial.formSIP.btCancel.BringToFront();
                // Help strings are copied only while the SIP help list is empty, so repeated calls
                // do not add duplicate entries.
                if (formInitial.formSIP.cboxHelp.Items.Count == 0)
                {
                    for (int i = 0; i < formQuestion.HelpStrings.Length; i++)
                    {
                        formInitial.formSIP.cboxHelp.Items.Add(formQuestion.HelpStrings[i]);
                    }
                }
                formInitial.formSIP.cboxHelp.SelectedIndex = -1;
                formInitial.formSIP.SetServiceCodeAttributes(verificationNeeded);
                // Stores the chosen requirement back on formQuestion so that later calls of the
                // parameterless overload and the service button use the same value.
                formQuestion.AccessCodeNeeded= verificationNeeded;
                formInitial.formSIP.Show();

                formInitial.formSIP.sipTextBoxServiceCode.Focus();
            }
            else
            {
                formQuestion.cboxHelp.SelectedIndex = -1;
                formQuestion.DoShow(verificationNeeded);
            }
        }


        /// <summary>
        /// Resets the service-code timer before any branch runs, so every path starts with a fresh
        /// timer.
        /// </summary>
        private void coloredButtonService_Click(object sender, System.EventArgs e)
        {
            formQuestion.ResetTheServiceCodeTimer();
            if ((int)formInitial.theIViewController.GetUsageFilter() == CLIABypassUsageFilter)
            {
                DoOpenServiceCode();
                return;
            }
            switch (formInitial.CLIAIsActive)
            {
                case CLIAIsActive.Yes:
                    // With CLIA active, an authorization request is sent only when an access code
                    // is needed; otherwise the code prompt opens directly.
                    if (formQuestion.AccessCodeNeeded)
                    {
                        if (!MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(MILEDEX.OSAccess.AuthorizeCathegory.ChangeExternalStatusApplication, formInitial.formStatus.GetAnalyteCombination()))
                        {
                            MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(MILEDEX.OSAccess.AuthorizeCathegory.ChangeExternalStatusApplication, formInitial.formStatus.GetAnalyteCombination());
                            return;
                        }
                    }
                    else
                    {
                        DoOpenServiceCode();
                        return;
                    }
                    break;
                case CLIAIsActive.No:
                    DoOpenServiceCode();
                    return;
                // Same fallback as the database button: re-check CLIA and report only when the
                // check fails.
                default:
                    if (!formInitial.IsCLIAActive())
                    {
                        System.Windows.Forms.MessageBox.Show("CLIA not found 6");
                    }
                    break;
            }            
        }
        //===============
        public void DisplayControlSamples()
        {
            // The status bar is disabled and a please-wait box is shown; DoEvents lets it paint
            // before the control-samples form loads, and the finally block always hides the box,
            // even if showing the form throws.
            formInitial.FormStatusEnable(false);
            string message = formInitial.LocRM.GetString("strPleaseWait");
            Common.FormYesNo.Show(message + "\n.");
            Application.DoEvents();
            try
            {
                formInitial.DoShow(formInitial.formControlSamples);
            }
            finally
            {
                Common.FormYesNo.DoHide();
            }
        }
        private void coloredButtonControlSamples_Click(object sender, System.EventArgs e)
        {
            DisplayControlSamples();
        }
        private void coloredButton1_Click(object sender, System.EventArgs e)
        {
            formInitial.DoShow(formInitial.formIscusParameters);
        }

        #endregion

        //==================================
        #region IForscusForms Members

        public void OnShowForm()
        {
            // Runs when FormInitial shows this form: it re-activates status messages, enables the
            // status bar and records this form as the last dialog.
            formInitial.ActivateStatusMessages();
            formInitial.FormStatusEnable(true);
            formInitial.SetLastDialog(DialogForm.DialogFormActions);
            coloredButtonReagentOpen.Focus();	// In order to move away from the CLIA button
        }

        #endregion

        /// <summary>
        /// Each time the form gets focus, the status bar is enabled with the Actions tab indicator,
        /// the maintenance buttons follow the checkbox state, and the status messages leave modal
        /// mode.
        /// </summary>
        private void FormActions_GotFocus(object sender, System.EventArgs e)
        {
            formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditActions);            
            SetMaintenanceButtons(cbMaintenance.Checked);
            formInitial.formStatusMessages.ModalDialog = false;
        }

        //=====================================
        #region Service Log

        private System.Collections.ArrayList PrintCalibrationData(bool doPrint)
        {
            System.Collections.ArrayList printStrings = new System.Collections.ArrayList();

            bool calibrationExists = false;
            bool activeConcentration = false;
            System.Collections.ArrayList calibrationStatus;

            // calibrationExists comes back through the out parameter and is later forced to true
            // when a reagent set code is present.
            calibrationStatus =
                formInitial.theIViewController.GetCalibrationStatus(out calibrationExists);

            for (int i = 0; i < calibrationStatus.Count; i++)
            {
                if (((MILEDEX.ViewLibrary.CalibrationStatus)calibrationStatus[i]).AnalyteCode !=
                                                                          null)
                {
                    activeConcentration = true;
                    break;
                }
            }
            string reagentSetDescription = formInitial.theIViewController.CurrentReagentSetCode();
            string theString;
            MILEDEX.WinCEControls.ReagentVialStatus theRVS;

            // Null and zero-length codes both take the custom-cassette branch.
            if((reagentSetDescription != null) && (reagentSetDescription.Length > 0))
            {
                if (doPrint) 
                {
                    FormPrinterMessages.SelectFont(FontSize.Points10);
                }
                AddStringToList(printStrings, 
                    string.Format("{0}:",formInitial.LocRM.GetString("strCalibrations")), doPrint);
                if (doPrint) 
                {
                    FormPrinterMessages.SelectFont(FontSize.Points8);
                }
                // Assumes the code is at least nine characters long; for example "ABCDEFGHI"
                // becomes "ABC DEF GHI", and any characters past the ninth are dropped.
                reagentSetDescription = reagentSetDescription.Substring(0, 3) + " " + reagentSetDescription.Substring(3, 3) + " " + reagentSetDescription.Substring(6, 3);
                AddStringToList(printStrings, 
                    string.Format("{0}: {1}", formInitial.LocRM.GetString("strReagentCassette"), reagentSetDescription), doPrint);
                calibrationExists = true;
            }
            else
            {
                if (calibrationExists) 
                {
                    if (doPrint) 
                    {
                        FormPrinterMessages.SelectFont(FontSize.Points10);
                    }
                    AddStringToList(printStrings, 
                        string.Format("{0}:",formInitial.LocRM.GetString("strCalibrations")), doPrint);
                    if (doPrint) 
                    {
                        FormPrinterMessages.SelectFont(FontSize.Points8);
                    }
                    theString = formInitial.LocRM.GetString("strCustom");
                    AddStringToList(printStrings, 
                        string.Format("{0}: {1}", formInitial.LocRM.GetString("strReagentCassette"), theString), doPrint);
                    // Walks vial positions 1 through 8 and maps each reagent type to a localized
                    // name; the calibrator uses FormInitial's theCalibrator text, and unknown
                    // types give an empty name.
                    for(int i=1; i<9; i++ )
                    {
                        theRVS = formInitial.formStatus.GetReagentVial(i);
                        switch(theRVS.ReagentType)
                        {
                            case MILEDEX.WinCEControls.EnumReagentType.Calibrator:
                            {
                                theString = formInitial.theCalibrator;
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.ControlElevated:
                            {
                                theString = formInitial.LocRM.GetString("strControlHigh");
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.ControlLow:
                            {
                                theString = formInitial.LocRM.GetString("strControlLow");
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.ControlNormal:
                            {
                                theString = formInitial.LocRM.GetString("strControlNormal");
                            }    
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.Glucose:
                            {
                                theString = formInitial.LocRM.GetString("strGlucose");
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.Lactate:
                            {
                                theString = formInitial.LocRM.GetString("strLactate");
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.Glutamate:
                            {
                                theString = formInitial.LocRM.GetString("strGlutamate");
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.Glycerol:
                            {
                                theString = formInitial.LocRM.GetString("strGlycerol");
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.Pyruvate:
                            {
                                theString = formInitial.LocRM.GetString("strPyruvate");
                            }
                                break;
                            case MILEDEX.WinCEControls.EnumReagentType.Urea:
                            {
                                theString = formInitial.LocRM.GetString("strUrea");
                            }
                                break;
                            default:
                            {
                                theString = "";
                            }
                                break;
                        }
                        // Vials whose linearity interval is Normal are marked with " (*)" after
                        // their name.
                        if(theRVS.LinearityInterval == MILEDEX.WinCEControls.LinearityIntervalEnum.Normal)
                        {
                            theString += " (*)";
                        }
                        AddStringToList(printStrings, 
                            string.Format("Position {0}: {1}",i, theString), doPrint);
                        // A blank line after position 6 splits the listing into a group of six and
                        // a group of two.
                        if(i==6)
                        {
                            AddStringToList(printStrings, "", doPrint);
                        }
                    }
                }
            } // reagent set desc
            string analyteCode;
            string[] analyteCodes;
            // Processes every analyte code, but only analytes with at least one stored value or a
            // non-zero used or trial count produce output.
            if (calibrationExists)
            {
                analyteCodes = formInitial.theIViewController.GetAllAnalyteCodes();
                foreach (string s in analyteCodes)
                {
                    int usedCals;
                    int trialCals;
                    System.DateTime[] dates;
                    double[] cons;
                    double[] trialCons;
                    double[] errors;
                    bool[] acceptedCal;
                    MILEDEX.ViewLibrary.Enumerations.CalibrationOutcome[] calibOutcome;

                    analyteCode = s;
                    // The arrays cons, trialCons, errors, dates, acceptedCal and calibOutcome are
                    // indexed together by i below, so they must all have at least cons.Length
                    // entries.
                    formInitial.theIViewController.GetCalibrationFactors(analyteCode,
                        out cons, out trialCons, out errors, out dates, out acceptedCal, out calibOutcome, out usedCals, out trialCals);
                    if(cons.Length + usedCals + trialCals > 0)
                    {
                        double dblTemp = 0.0;
                        double dblTemp2 = 0.0;
                        int used = 0;
                        int rejTot = 0;
                        double stddev;
                        double qc;
                        double mean;

                        AddStringToList(printStrings, 
                            "_______________________________", doPrint);

                        AddStringToList(printStrings, 
                            string.Format("{0}: {1}", formInitial.LocRM.GetString("stringAnalyte"), 
                            formInitial.LocRM.GetString("str" + analyteCode)), doPrint);
                        if(cons.Length > 0)
                        {
                            string prevDate = "";
                            string sformat = "f3";
                            for(int i=0; i<cons.Length; i++ )
                            {
                                // Three decimals by default; if any of the three values on a line
                                // is 10 or more, the whole line drops to two, e.g. 9.5, 0.2, 0.1
                                // prints as 9.500 0.200 0.100, but 10.2, 0.2, 0.1 prints as 10.20
                                // 0.20 0.10.
                                sformat = "f3";
                                //use 2 decimals if any value equals or exceed 10
                                if (cons[i] >= 10 || trialCons[i] >= 10 || errors[i] >= 10)
                                    sformat = "f2";
                        
                                // A date header is printed only when the yyMMdd date changes, so
                                // calibrations from the same day are grouped under one header.
                                string dateString = dates[i].ToString("yyMMdd");
                                if(dateString != prevDate)
                                {
                                    prevDate = dateString;
                                    AddStringToList(printStrings, dateString + ":", doPrint);
                                }
                                string format;
                                
                                // Rejected calibrations leave out the concentration value and pad
                                // with spaces, so their bracketed trial+error part lines up with
                                // accepted lines; NaN values print as *???*.
                                format = (acceptedCal[i]) == true ? "{0} {1} ({2}+{3})" : "{0}       ({2}+{3})";
                                theString = string.Format(format, dates[i].ToString("HH:mm"), double.IsNaN(cons[i]) ? "*???*" : cons[i].ToString(sformat),
                                    double.IsNaN(trialCons[i])? "*???*" : trialCons[i].ToString(sformat),
                                    double.IsNaN(errors[i])? "*???*" : errors[i].ToString(sformat));
                                // Only accepted calibrations with a real number feed the running
                                // sum and sum of squares used for the mean and spread.
                                if ((acceptedCal[i] == true) && (double.IsNaN(cons[i]) == false))
                                {
                                    dblTemp += cons[i];
                                    dblTemp2 += (cons[i]*cons[i]);
                                    used++;
                                }

                                // Outcomes accepted with outliers or with suspect blanks are
                                // counted in rejTot, which feeds the BB figure below.
                                if ( (calibOutcome[i] == MILEDEX.ViewLibrary.Enumerations.CalibrationOutcome.AcceptedOutliers) || 
                                     (calibOutcome[i] == MILEDEX.ViewLibrary.Enumerations.CalibrationOutcome.AcceptedSuspectBlanks) )
                                {
                                    rejTot++;
                                }

                                if (acceptedCal[i] == false)
                                    theString += string.Format(" {0}", calibOutcome[i].ToString());

                                AddStringToList(printStrings, theString, doPrint);
                            }
                            // Mean over the accepted values only; used holds how many were summed.
                            mean = dblTemp /used;
                            // Sample standard deviation from the sums, sqrt((n*sumx2 -
                            // sumx*sumx)/n/(n-1)); for example the values 1.0 and 3.0 give sum 4,
                            // squares 10, n 2, so sqrt((20-16)/2/1) = 1.414. With fewer than two
                            // values it is set to 0.
                            if (used < 2)
                                stddev = 0.0;
                            else
                                stddev = Math.Sqrt(((used*dblTemp2)-(dblTemp*dblTemp))/(used)/(used-1));//sqrt((k*sumx2-sumx.sumx)/k/(k-1))
                            // Coefficient of variation in percent; in the example above
                            // 1.414/2*100 gives 70.71%.
                            qc = (stddev/mean)*100;
                            theString = string.Format("Av. = {0,1:f3}, StDev% = {1,1:f2}%", mean, qc);
                            AddStringToList(printStrings, "", doPrint);
                            AddStringToList(printStrings, theString, doPrint);
                            AddStringToList(printStrings, "", doPrint);
                        }
                
                        // Prints usedCals, trialCals, the count of accepted values and, in
                        // brackets, the total number of stored values.
                        theString = "BL: {0}, CI: {1}, CL: {2} ({3})";
                        theString = string.Format(theString, usedCals, trialCals, used, cons.Length);
                        AddStringToList(printStrings, theString, doPrint);

                        // Example: trialCals 10 and used 3 give 10 - 6 = 4, printed with 100*4/10
                        // = 40.00%.
                        double optimalTrials = trialCals - (2 * used);
                        // Example: usedCals 12, five stored values and rejTot 1 give 12 - 5 + 1 =
                        // 8, printed with 100*8/12 = 66.67%.
                        double trialErrorRate = usedCals - cons.Length + rejTot;
                        theString = "BB: {0} ({1,4:f2}%), BCI: {2} ({3,4:f2}%)";
                        theString = string.Format(theString, trialErrorRate, 100 * trialErrorRate/usedCals, 
                            optimalTrials, 100 * optimalTrials /trialCals);
                        AddStringToList(printStrings, theString, doPrint);
                        AddStringToList(printStrings, "", doPrint);
                    }
                }

                AddStringToList(printStrings, "_______________________________", doPrint);
                AddStringToList(printStrings, "", doPrint);
                AddStringToList(printStrings, "", doPrint);
                return printStrings;
            }
            return null;
        }

        /// <summary>
        /// Adds the line to the list and, when doPrint is true, also prints it, so each section
        /// builder can produce list text, printer output or both from the same code.
        /// </summary>
        private void AddStringToList(System.Collections.ArrayList theStrings, string s, bool doPrint)
        {
            theStrings.Add( s );
            if(doPrint) 
                FormPrinterMessages.PrintLine(s);
        }

        /// <summary>
        /// The water values of the detector (calibrations, samples and controls) with their time.
        /// </summary>
        private System.Collections.ArrayList PrintWaterLevels(bool doPrint)
        {
            // Each water value becomes one line with short date, short time and the voltage to
            // three decimals, e.g. 1.23456 prints as "1.235 V".
            System.Collections.ArrayList printStrings = new System.Collections.ArrayList();
            AddStringToList(printStrings, string.Format("{0}:", formInitial.LocRM.GetString("strWaterLevels")), doPrint);
            foreach (MILEDEX.ViewLibrary.DataClasses.WaterValueData wvd in formInitial.theIViewController.GetWaterValues(true, true, true))
            {
                AddStringToList(printStrings, string.Format("{0} {1} {2:F3} V", wvd.theTime.ToShortDateString(),
                    wvd.theTime.ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat), wvd.theWaterValueInVolt), doPrint);
            }
            return printStrings;
        }

        /// <summary>
        /// Reads the machine counters, lists the ones that are present and appends one
        /// tab-separated row of them to the activity log on every call. That includes calls made
        /// only to build the on-screen report.
        /// </summary>
        private System.Collections.ArrayList PrintMachineInfo(bool doPrint)
        {
            System.Collections.ArrayList printStrings = new System.Collections.ArrayList();

            TimeSpan uptimeCounter;
            try
            {
                // The uptime parameter is read as a tick count for TimeSpan; if it cannot be
                // converted, the uptime becomes zero and its line is left out.
                uptimeCounter = new TimeSpan(Convert.ToInt64(formInitial.theIViewController.GetMachineParameter(MILEDEX.ViewLibrary.Enumerations.MachineParameter.TotalUptime)));
            }
            catch
            {
                uptimeCounter = new TimeSpan(0);
            }
            string startups = formInitial.theIViewController.GetMachineParameter(MILEDEX.ViewLibrary.Enumerations.MachineParameter.TotalStartups);
            string analysisC = formInitial.theIViewController.GetMachineParameter(MILEDEX.ViewLibrary.Enumerations.MachineParameter.TotalAnalysisCycles);
            string rinseC = formInitial.theIViewController.GetMachineParameter(MILEDEX.ViewLibrary.Enumerations.MachineParameter.TotalRinseCycles);
            string rackC = formInitial.theIViewController.GetMachineParameter(MILEDEX.ViewLibrary.Enumerations.MachineParameter.NoOfCleaningWithRacks);
            string csv = "";
            // Each counter line and CSV column appears only when its parameter is non-null, so the
            // columns in the activity-log row shift when a counter is missing.
            if(startups != null)
            {
                AddStringToList(printStrings,
                    string.Format("TS (Total startups): {0}",startups), doPrint);
                // The CSV row starts with the current time only when the startup count exists;
                // otherwise it begins directly with the next available column.
                csv = string.Format("{0}\t{1}",DateTime.Now.ToString("yyMMdd hhmm"),startups);
            }
            if(analysisC != null)
            {
                AddStringToList(printStrings,
                    string.Format("AC (Analysis cycles): {0}",analysisC), doPrint);
                csv += string.Format("\t{0}",analysisC);
            }
            if(rinseC != null)
            {
                AddStringToList(printStrings,
                    string.Format("RC (Rinse Cycles): {0}",rinseC), doPrint);
                csv += string.Format("\t{0}",rinseC);
            }
            if(rackC != null)
            {
                AddStringToList(printStrings,
                    string.Format("CR (Cleaning racks): {0}",rackC), doPrint);
                csv += string.Format("\t{0}",rackC);
            }
            if(uptimeCounter > new TimeSpan(0))
            {
                AddStringToList(printStrings,
                    string.Format("TH (Total hours): {0:F0} h",uptimeCounter.TotalHours), doPrint);
                csv += string.Format("\t{0:F0}",uptimeCounter.TotalHours);
            }
            AddStringToList(printStrings, "", doPrint);
            LogMaster.AppendLog(LogMaster.ActivityLogFileName,csv);
            return printStrings;
        }

        /// <summary>
        /// Copies the temperature and cell-temperature logs to every available target. The SD card
        /// copy keeps the plain file names, while the USB and network copies are prefixed. Each
        /// target has its own try block, so an error on one device shows a message and the others
        /// are still tried.
        /// </summary>
        private void SaveTheTemperatureLogs(string prefix)
        {
            string outDirectory;

            outDirectory = FormInitial.GetStoragePath(PatientDataDeviceEnum.SDCard,true);
            // GetStoragePath gives the target folder, and the SD card counts as present only while
            // the \SDMEM\ directory exists.
            if (outDirectory != null && System.IO.Directory.Exists("\\SDMEM\\"))
            {
                try
                {
                    if (System.IO.File.Exists(LogMaster.TemperatureLogFileName))
                        System.IO.File.Copy(LogMaster.TemperatureLogFileName, System.IO.Path.Combine(outDirectory, LogMaster.TEMPERATURELOG_FILENAME), true);
                    if (System.IO.File.Exists(LogMaster.CellTemperatureLogFileName))
                        System.IO.File.Copy(LogMaster.CellTemperatureLogFileName, System.IO.Path.Combine(outDirectory, LogMaster.CELL_TEMPERATURELOG_FILENAME), true);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(String.Format("SD Card error: {0}", ex.Message));
                }
            }
            // The USB stick is detected through the \Hard Disk\ directory.
            outDirectory = FormInitial.GetStoragePath(PatientDataDeviceEnum.USB, true);
            if (outDirectory != null && System.IO.Directory.Exists("\\Hard Disk\\"))
            {
                try
                {
                    if (System.IO.File.Exists(LogMaster.TemperatureLogFileName))
                        System.IO.File.Copy(LogMaster.TemperatureLogFileName, System.IO.Path.Combine(outDirectory, prefix + LogMaster.TEMPERATURELOG_FILENAME), true);
                    if (System.IO.File.Exists(LogMaster.CellTemperatureLogFileName))
                        System.IO.File.Copy(LogMaster.CellTemperatureLogFileName, System.IO.Path.Combine(outDirectory, prefix + LogMaster.CELL_TEMPERATURELOG_FILENAME), true);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("USB memory stick error: {0}", ex.Message));
                }
            }
            // The network target is tried only when UseNetworkStore is set and the configured
            // NetworkStore path exists.
            if (IscusParameters.UseNetworkStore)
            {
                outDirectory = FormInitial.GetStoragePath(PatientDataDeviceEnum.Network, true);
                if (outDirectory != null && System.IO.Directory.Exists(IscusParameters.NetworkStore))
                {
                    try
                    {
                        if (System.IO.File.Exists(LogMaster.TemperatureLogFileName))
                            System.IO.File.Copy(LogMaster.TemperatureLogFileName, System.IO.Path.Combine(outDirectory, prefix + LogMaster.TEMPERATURELOG_FILENAME), true);
                        if (System.IO.File.Exists(LogMaster.CellTemperatureLogFileName))
                            System.IO.File.Copy(LogMaster.CellTemperatureLogFileName, System.IO.Path.Combine(outDirectory, prefix + LogMaster.CELL_TEMPERATURELOG_FILENAME), true);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("Network Path = {0}\nError: {1}", outDirectory, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Copies a single log to the SD card, USB and network targets under the given name,
        /// overwriting existing files. A missing source file is skipped without a message, while
        /// copy errors are shown per device.
        /// </summary>
        private void SaveTheLog(string fromFileName, string toFileName)
        {
            string outDirectory;

            outDirectory = FormInitial.GetStoragePath(PatientDataDeviceEnum.SDCard, true);
            if (outDirectory != null && System.IO.Directory.Exists("\\SDMEM\\"))
            {
                try
                {
                    if (System.IO.File.Exists(fromFileName))
                        System.IO.File.Copy(fromFileName, System.IO.Path.Combine(outDirectory, toFileName), true);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(String.Format("SD Card error: {0}", ex.Message));
                }
            }
            outDirectory = FormInitial.GetStoragePath(PatientDataDeviceEnum.USB, true);
            if (outDirectory != null && System.IO.Directory.Exists("\\Hard Disk\\"))
            {
                try
                {
                    if (System.IO.File.Exists(fromFileName))
                        System.IO.File.Copy(fromFileName, System.IO.Path.Combine(outDirectory, toFileName), true);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("USB memory stick error: {0}", ex.Message));
                }
            }
            if (IscusParameters.UseNetworkStore)
            {
                outDirectory = FormInitial.GetStoragePath(PatientDataDeviceEnum.Network, true);
                if (outDirectory != null && System.IO.Directory.Exists(IscusParameters.NetworkStore))
                {
                    try
                    {
                        if (System.IO.File.Exists(fromFileName))
                            System.IO.File.Copy(fromFileName, System.IO.Path.Combine(outDirectory, toFileName),true);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("Network Path = {0}\nError: {1}", outDirectory, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Overload without a prefix, used for the SD card, where the report is written as plain
        /// Logfile.txt.
        /// </summary>
        private void DoTheActualSave(System.Collections.ArrayList printStrings, PatientDataDeviceEnum dataDevice)
        {
            DoTheActualSave(printStrings, dataDevice, "");
        }
        /// <summary>
        /// Writes the report to prefix+Logfile.txt in the device's output folder. It then copies
        /// \NAND Store\Logfile.txt to the device's result folder as logfile.txt, and to the output
        /// folder as InstallationLog.txt.
        /// </summary>
        private void DoTheActualSave( System.Collections.ArrayList printStrings, 
                                        PatientDataDeviceEnum dataDevice, string prefix)
        {
            string fileName = System.IO.Path.Combine("\\NAND Store\\", "Logfile.txt");
            string resultDirectory = FormInitial.GetStoragePath(dataDevice, false);
            String outDirectory = FormInitial.GetStoragePath(dataDevice, true);

            // Only the result-folder path is checked for null; the output-folder path from the
            // second GetStoragePath call is used as returned.
            if (resultDirectory != null)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(outDirectory, prefix + "Logfile.txt"));
                try
                {
                    // ServiceLogItem entries are written through their ToString, while plain
                    // strings are written as they are.
                    foreach (object s in printStrings)
                    {
                        if(s is ServiceLogItem)
                        {
                            sw.WriteLine(((ServiceLogItem)s).ToString());
                        }
                        else
                        {
                            sw.WriteLine(s);
                        }
                    }
                }
                finally
                {                    
                    // Errors while closing the writer are swallowed so that the finally block
                    // cannot replace an exception from the write loop.
                    try
                    {
                        sw.Close();
                    }
                    catch { }
                }
                // These copies happen only after the writer is closed; an exception from them
                // propagates to the caller, which in PopulateServiceLogStrings is swallowed per
                // device.
                System.IO.File.Copy(fileName, System.IO.Path.Combine(resultDirectory, "logfile.txt"), true);
                System.IO.File.Copy(fileName, System.IO.Path.Combine(outDirectory, "InstallationLog.txt"), true);
                // Resets the external-media indicator after the save.
                formInitial.formStatus.SetExternalMedia();

            }
        }

        /// <summary>
        /// Builds the full service-log report as a list of strings and ServiceLogItem objects,
        /// saves it to each available storage device and returns it. With showCalibrationsOnly the
        /// header, counters, messages and water sections are skipped and the method returns right
        /// after the calibration section, before any saving. The finally block still restores the
        /// cursor and media indicator.
        /// </summary>
        public System.Collections.ArrayList PopulateServiceLogStrings(bool includeWaterLevels, bool includeCalibrations, bool includeMessages, bool showCalibrationsOnly)
        {
            System.Collections.ArrayList printStrings = new System.Collections.ArrayList();

            int nOfMessages = 0;
            // View service log
            string[] serviceStrings = formInitial.theIViewController.GetServiceLog();
            try
            {
                Application.DoEvents();
                // Any exception while building is swallowed here, so whatever lines were collected
                // up to that point are still saved and returned.
                try
                {
                    // notreported is true when the last thing added was a separator line; when
                    // false, a separator is added before the next section so sections never run
                    // together.
                    bool notreported = true;
                    System.Collections.ArrayList printLines = null;

                    if (!showCalibrationsOnly)
                    {
                        printStrings.Add("_______________________________");
                        printStrings.Add(string.Format(formInitial.LocRM.GetString("strServiceLogHeader"), DateTime.Now.ToShortDateString()));
                        printStrings.Add("_______________________________");
                        printStrings.Add(formInitial.LocRM.GetString("strIscusID") + " " + formInitial.theIViewController.GetSerialNo());
                        printStrings.Add(string.Format("Main Board = {0}", formInitial.MainBoardIdentity));
                        printStrings.Add(string.Format("Detector = {0}", formInitial.DetectorIdentity));
                        printStrings.Add(string.Format("Measurement cell = {0}", formInitial.MeasurementCellIdentity));
                        printStrings.Add(string.Format("Cannula = {0} {1}", formInitial.CannulaType, formInitial.GetCannulaRef()));
                        // The IP line uses the first address in the host entry for the local host
                        // name.
                        printStrings.Add(string.Format("IP = {0}", System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0].ToString()));
                        printStrings.Add(string.Format("MAC = {0}", MainBoardToMAC(formInitial.MainBoardIdentity)));
                        printStrings.Add(SWVersion());
                        printStrings.Add(SystemData());
                        printStrings.Add("_______________________________");

                        printLines = PrintMachineInfo(false);
                        if (printLines != null)
                        {
                            foreach (string s in printLines)
                            {
                                printStrings.Add(s);
                            }
                        }

                        notreported = false;
                        if (includeMessages)
                        {
                            Application.DoEvents();

                            System.Collections.ArrayList serviceLog = new System.Collections.ArrayList();
                            ServiceLogItem prevItem = null;
                            // Collapses runs of identical consecutive messages into one
                            // ServiceLogItem and raises its replica count for each repeat; for
                            // example, messages A, A, A, B give an A item with replica raised
                            // twice and a B item.
                            foreach (string s in serviceStrings)
                            {
                                nOfMessages++;
                                if (prevItem == null)
                                {
                                    prevItem = new ServiceLogItem(s);
                                }
                                else
                                {
                                    ServiceLogItem currItem = new ServiceLogItem(s);
                                    if (prevItem.originalString == currItem.originalString)
                                    {
                                        prevItem.replica++;
                                    }
                                    else
                                    {
                                        serviceLog.Add(prevItem);
                                        prevItem = new ServiceLogItem(s);
                                    }
                                }
                            }
                            // The last pending item is added only if its originalString is not
                            // empty, so an input with no messages adds no message item.
                            if ((prevItem != null) && (prevItem.originalString != ""))
                            {
                                serviceLog.Add(prevItem);
                            }

                            foreach (ServiceLogItem s in serviceLog)
                            {
                                printStrings.Add(s);
                            }

                            printStrings.Add("_______________________________");
                            notreported = true;
                        }
                        //-----
                        if (includeWaterLevels)
                        {
                            Application.DoEvents();
                            if (!notreported) printStrings.Add("_______________________________");
                            notreported = false;
                            printLines = PrintWaterLevels(false);
                            if (printLines != null)
                            {
                                foreach (string s in printLines)
                                {
                                    printStrings.Add(s);
                                }
                                printStrings.Add("_______________________________");
                                notreported = true;
                            }
                        }
                    } //not Service Command only
                    //-----
                    if (includeCalibrations || showCalibrationsOnly)
                    {
                        // Calibrations are included either when requested or when only
                        // calibrations are wanted; PrintCalibrationData returns null when no
                        // calibration exists, and then only the leading separator is added.
                        Application.DoEvents();
                        if (!notreported) printStrings.Add("_______________________________");
                        printLines = PrintCalibrationData(false);
                        notreported = false;
                        if (printLines != null)
                        {
                            foreach (string s in printLines)
                            {
                                printStrings.Add(s);
                            }
                            notreported = true;
                        }
                    }
                    //-----
                    if (showCalibrationsOnly) return printStrings;
                    //-----
                    if (!notreported) printStrings.Add("_______________________________");
                    printStrings.Add(formInitial.LocRM.GetString("strEndServiceReport"));
                    printStrings.Add("_______________________________");
                    //-----
                    notreported = true;
                }
                catch
                {
                }
                // Each device save has its own try/catch, so a failure on the SD card does not
                // stop the USB or network save.
                Application.DoEvents();
                try
                {
                    // The media indicator is set to the device just before saving to it; the
                    // finally block at the end clears it.
                    if (System.IO.Directory.Exists("\\SDMEM\\"))
                    {
                        formInitial.formStatus.SetExternalMedia(ExternalMedia.SDCard);
                        DoTheActualSave(printStrings, PatientDataDeviceEnum.SDCard);
                    }
                }
                catch
                {
                }

                Application.DoEvents();
                // Prefix of timestamp and serial number plus a space, used to name the USB,
                // network and extra log copies so that reports from different runs and instruments
                // do not overwrite each other.
                string prefix = System.DateTime.Now.ToString("yyyMMdd HHmm") + " " +
                    formInitial.theIViewController.GetSerialNo() + " ";

                try
                {
                    if (System.IO.Directory.Exists("\\Hard Disk\\"))
                    {
                        formInitial.formStatus.SetExternalMedia(ExternalMedia.USBMemory);
                        DoTheActualSave(printStrings, PatientDataDeviceEnum.USB, prefix);
                    }
                }
                catch
                {
                }

                Application.DoEvents();
                if (IscusParameters.UseNetworkStore)
                {
                    try
                    {
                        if (System.IO.Directory.Exists(IscusParameters.NetworkStore))
                        {
                            formInitial.formStatus.SetExternalMedia(ExternalMedia.NetworkStore);
                            DoTheActualSave(printStrings, PatientDataDeviceEnum.Network, prefix); 
                        }
                    }
                    catch
                    {
                    }
                }
                // AIRGAP LOG
                try
                {
                    // Copies the temperature, air-gap and activity logs after the report itself;
                    // the activity log therefore already contains the row added by
                    // PrintMachineInfo during this call.
                    SaveTheTemperatureLogs(prefix);
                    SaveTheLog(LogMaster.AirGapLogFileName, prefix + LogMaster.AIRGAPLOG_FILENAME);
                    SaveTheLog(LogMaster.ActivityLogFileName, prefix + LogMaster.ACTIVITYLOG_FILENAME);
                }
                catch
                {
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                Cursor.Show();
                formInitial.formStatus.SetExternalMedia();
            }
            return printStrings;
        }
        /// <summary>
        /// Builds a MAC text from the main-board identity. It takes the number after the first '-',
        /// formats it as four hex digits split into two bytes and puts the fixed prefix in front.
        /// For example "MB-1234" gives 1234 = 0x04D2 and "00 0E 04 00 04 D2". An empty identity, a
        /// missing dash or a non-positive or unparsable number returns an empty string.
        /// </summary>
        private string MainBoardToMAC(string mainBoard)
        {
            if (mainBoard != "")
            {
                Int32 nSN = 0;
                int pos;

                //Extract serial number off MAINBOARD string.
                pos = mainBoard.IndexOf("-");
                // pos must be greater than 0, so a dash at the very start is treated as no dash at
                // all.
                if (pos > 0)
                {
                    mainBoard = mainBoard.Substring(pos + 1, mainBoard.Length - pos - 1);
                    try
                    {
                        nSN = Int32.Parse(mainBoard);
                    }
                    catch
                    {
                    }
                }
                if (nSN > 0)
                {
                    string hexSN = nSN.ToString("X4");
                    hexSN = hexSN.Substring(0, 2) + " " + hexSN.Substring(2, 2);
                    return "00 0E 04 00 " + hexSN;
                }
            }
            return "";
        }

        /// <summary>
        /// The log viewer form is created once with the list passed on that first call; later calls
        /// call RefreshListbox on the existing form instead of creating a new one. The wait cursor
        /// is shown during this and reset before the form is displayed.
        /// </summary>
        private void ShowLogfile(System.Collections.ArrayList printStrings)
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
            if (theLogfileForm == null)
            {
                theLogfileForm = new FormLogfile(this, printStrings, false);
            }
            else
            {
                theLogfileForm.RefreshListbox();
            }
            Cursor.Current = Cursors.Default;
            formInitial.DoShow(theLogfileForm);
            theLogfileForm.Show();
        }

        /// <summary>
        /// Builds the full report with all sections, which also saves it to any available media,
        /// and shows it in the log viewer. The please-wait box is hidden in the finally block even
        /// if building or showing throws.
        /// </summary>
        private void coloredButtonPrintServiceLog_Click(object sender, System.EventArgs e)
        {
            string message = formInitial.LocRM.GetString("strPleaseWait");
            Common.FormYesNo.Show(message + "\n."); 
            Application.DoEvents();
            try
            {
                System.Collections.ArrayList printStrings = PopulateServiceLogStrings(true, true, true, false);
                Application.DoEvents();
                ShowLogfile(printStrings);
            }
            finally
            {
                Common.FormYesNo.DoHide();
            }
        }

        /// <summary>
        /// Asks for confirmation and clears the service log only on Yes, returning whether it was
        /// cleared; the cursor in use before the call is restored in every case.
        /// </summary>
        public bool ClearServiceLog()
        {
            System.Windows.Forms.Cursor previousCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.Default;
                if (Common.FormYesNo.ShowDialog(formInitial.LocRM.GetString("strClearServiceLog"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    formInitial.theIViewController.ClearServiceLog();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                Cursor.Current = previousCursor;
            }
        }
        /// <summary>
        /// Fetches the current service messages and prints the report with the chosen sections.
        /// </summary>
        public void ToPrinter(bool includeWaterLevels, bool includeCalibrations, bool includeMessages, bool wordWrap)
        {
            string[] serviceStrings = formInitial.theIViewController.GetServiceLog();
            ToPrinter(serviceStrings, includeWaterLevels, includeCalibrations, includeMessages, wordWrap);
        }
        
        /// <summary>
        /// Prints every section without word wrap, so message lines are cut to 32 characters.
        /// </summary>
        public void ToPrinter()
        {
            ToPrinter(true, true, true, false);
        }
        public string SWVersion()
        {
            return string.Format("SW: {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Combines the database file size and managed memory into one line, e.g. "DB: 5.00 MB, TM:
        /// 1.25 MB".
        /// </summary>
        public string SystemData()
        {
            return string.Format("{0}, {1}", DBSize(), GlobalMemory());  
        }
        public string DBSize()
        {
            // Size in bytes divided by 1048576 gives megabytes, e.g. 5242880 bytes prints as 5.00;
            // the file must exist for Length to be read.
            System.IO.FileInfo file = new System.IO.FileInfo(@"\NAND Store\MCU\IscusDB.sdf");
            return string.Format("DB: {0} MB", (file.Length / 1048576.0).ToString("F2"));
        }
        public string GlobalMemory()
        {
            // Reports the managed heap size from GC.GetTotalMemory without forcing a collection.
            return string.Format("TM: {0} MB", (System.GC.GetTotalMemory(false) / 1048576.0).ToString("F2"));
        }


        /// <summary>
        /// Sends the report straight to the printer in a fixed order: header, identities, machine
        /// counters, then messages, water levels and calibrations as requested, then the closing
        /// line and paper feed. Any exception aborts the printout and shows the printer-not-ready
        /// message.
        /// </summary>
        private void ToPrinter(string[] serviceStrings, 
                                bool includeWaterLevels, 
                                bool includeCalibrations, 
                                bool includeMessages,
                                bool wordWrap)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                FormPrinterMessages.SelectFont(FontSize.Points8);
                FormPrinterMessages.Print32Underlines();
                
                FormPrinterMessages.SelectFont(FontSize.Points10);
                FormPrinterMessages.PrintLine(string.Format(formInitial.LocRM.GetString("strServiceLogHeader"), DateTime.Now.ToShortDateString()));
                FormPrinterMessages.SelectFont(FontSize.Points8);
                FormPrinterMessages.Print32Dashes();
                FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("strIscusID") + " " + formInitial.theIViewController.GetSerialNo());
                FormPrinterMessages.PrintLine(string.Format("Main Board = {0}", formInitial.MainBoardIdentity));
                FormPrinterMessages.PrintLine(string.Format("Detector = {0}", formInitial.DetectorIdentity));
                FormPrinterMessages.PrintLine(string.Format("Measurement cell = {0}", formInitial.MeasurementCellIdentity));
                FormPrinterMessages.PrintLine(string.Format("IP = {0}", System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0].ToString()));
                FormPrinterMessages.PrintLine(string.Format("MAC = {0}", MainBoardToMAC(formInitial.MainBoardIdentity)));
                FormPrinterMessages.PrintLine(SWVersion());
                FormPrinterMessages.PrintLine(SystemData());
                FormPrinterMessages.Print32Dashes();
                // PrintMachineInfo prints its own lines here, and it also appends the activity-log
                // row, as it does when building the on-screen report.
                PrintMachineInfo(true);
                if (includeMessages)
                {
                    System.Collections.ArrayList serviceLog = new System.Collections.ArrayList();
                    ServiceLogItem prevItem = null;
                    // Same collapsing of identical consecutive messages as in
                    // PopulateServiceLogStrings, but here the short form of each item is printed.
                    foreach (string s in serviceStrings)
                    {
                        if(prevItem == null)
                        {
                            prevItem = new ServiceLogItem(s);
                        }
                        else
                        {
                            ServiceLogItem currItem = new ServiceLogItem(s);
                            if(prevItem.originalString == currItem.originalString)
                            {
                                prevItem.replica++;
                            }
                            else
                            {
                                serviceLog.Add(prevItem);
                                prevItem = new ServiceLogItem(s);
                            }
                        }
                    }
                    if((prevItem != null) && (prevItem.originalString != ""))
                    {
                        serviceLog.Add(prevItem);
                    }
                    string str = "";
                    foreach (ServiceLogItem s in serviceLog)
                    {
                        str = s.ToStringShort();
                        // Without wordWrap, lines longer than 32 characters are cut to their first
                        // 32; with wordWrap they are passed on whole.
                        if(!(wordWrap || str.Length <=32))
                        {
                            str = str.Substring(0,32);
                        }

                        FormPrinterMessages.PrintLine(str);
                    }
                }

                if (includeWaterLevels)
                {
                    FormPrinterMessages.Print32Dashes();
                    PrintWaterLevels(true);
                }

                if (includeCalibrations)
                {
                    FormPrinterMessages.Print32Dashes();
                    PrintCalibrationData(true);
                }

                FormPrinterMessages.SelectFont(FontSize.Points10);
                FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("strEndServiceReport"));
                FormPrinterMessages.SelectFont(FontSize.Points8);
                FormPrinterMessages.Print32Underlines();
                FormPrinterMessages.FeedPrintOut();
            }
            catch
            {
                // Any failure during printing, including in the section builders, is reported as
                // printer not ready.
                formInitial.formPrinterMessages.ShowMessage(formInitial.LocRM.GetString("strPrinterNotReady"));
            }
            finally
            {
                Cursor.Show();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Same CLIA routing as the database button, except that with CLIA active the authorization
        /// request is sent and this form is hidden without checking the request's result.
        /// </summary>
        private void btnBatchAnalysis_Click(object sender, EventArgs e)
        {
            if ((int)formInitial.theIViewController.GetUsageFilter() == CLIABypassUsageFilter)
            {
                DoBatchAnalysis();
                return;
            }
            switch (formInitial.CLIAIsActive)
            {
                case CLIAIsActive.Yes:
                    MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(MILEDEX.OSAccess.AuthorizeCathegory.BatchSamplesRunApplication, formInitial.formStatus.GetAnalyteCombination());
                    Hide();
                    break;
                case CLIAIsActive.No:
                    DoBatchAnalysis();
                    break;
                default:
                    if (!formInitial.IsCLIAActive())
                    {
                        System.Windows.Forms.MessageBox.Show("CLIA not found 1");
                    }
                    break;
            }
        }


        /// <summary>
        /// Opens the batch form with this form and the status bar disabled; the finally block
        /// re-enables this form and the cursor but leaves the status bar for other code.
        /// </summary>
        public void DoBatchAnalysis()
        {
            Enabled = false;
            formInitial.FormStatusEnable(false);
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (theNewBatchForm == null)
                {
                    // The GotFocus handler is detached while the batch form is constructed, so any
                    // focus change during construction does not re-enable the status bar or reset
                    // the maintenance buttons.
                    this.GotFocus -= new System.EventHandler(this.FormActions_GotFocus);
                    theNewBatchForm = new FormBatchAnalysesNew(formInitial);
                    this.GotFocus += new System.EventHandler(this.FormActions_GotFocus);
                }
                else
                {
                    // A batch form that already exists is set up again with SetupDialog rather
                    // than recreated.
                    theNewBatchForm.SetupDialog();
                }
                formInitial.DoShow(DialogForm.DialogFormBatchNew);
                theNewBatchForm.Show();
            }
            finally
            {
                Enabled = true;
                Cursor.Current = Cursors.Default;
            }
        }

        public void RestoreDialog()
        {
            Show();
        }
        private void btnSetDateTime_Click(object sender, EventArgs e)
        {
            formInitial.DoShow(formInitial.formDateTime);
        }
        /// <summary>
        /// All maintenance buttons follow the checkbox, but the CLIA log button also needs
        /// CLIAActivated to be true; when it becomes visible it is also enabled again, undoing the
        /// disable from DoShowCLIALog.
        /// </summary>
        private void SetMaintenanceButtons(bool enable)
        {
            coloredButtonNeedleOpen.Visible = enable;
            coloredButtonService.Visible = enable;
            btnSetDateTime.Visible = enable;
            coloredButtonPrintServiceLog.Visible = enable;
            btnShowCLIALog.Visible = enable && CLIAActivated;
            if (btnShowCLIALog.Visible) btnShowCLIALog.Enabled = true;
        }
        private void cbMaintenance_Click(object sender, EventArgs e)
        {
            SetMaintenanceButtons(cbMaintenance.Checked);
        }

        /// <summary>
        /// Backing field for CLIAActivated.
        /// </summary>
        private bool _CLIAActivated;
        /// <summary>
        /// Property that gets validated if CLIA is activated for this instrument.
        /// </summary>
        public bool CLIAActivated
        {
            get { return _CLIAActivated; }
            // Applies the same visibility rule as SetMaintenanceButtons, so changing the flag
            // takes effect without a click on the checkbox.
            set { _CLIAActivated = value;
            btnShowCLIALog.Visible = cbMaintenance.Checked && _CLIAActivated;
            }
        }
        private void btnShowCLIALog_Click(object sender, EventArgs e)
        {
            // The dialog selector on the status form is turned off before the CLIA log is shown.
            formInitial.formStatus.EnableDialogSelector(false);
            DoShowCLIALog();
        }
        //--------
        public void DoShowCLIALog()
        {
            // This form stays disabled after the call; SetMaintenanceButtons re-enables only the
            // CLIA log button.
            Enabled = false;
            formInitial.ViewCLIALog();
        }
        //--------
        #region IForscusForms Members

        public void SetManualAction(string aText)
        {
            // Sets the text of the manual-action label.
            transparentLabelManualAction.Text = aText;
        }

        #endregion

        /// <summary>
        /// Parent form through which this form reaches the other forms, the view controller,
        /// localized strings and the CLIA state.
        /// </summary>
        public FormInitial formInitial;
        public ColoredButton coloredButtonReagentOpen;
        private TransparentLabel transparentLabelManualAction;
        private ColoredButton coloredButtonNeedleOpen;
        private ColoredButton coloredButtonService;
        private ColoredButton coloredButtonDatabaseOpen;
        private ColoredButton coloredButtonControlSamples;
        private ColoredButton coloredButton1;
        private ColoredButton coloredButtonPrintServiceLog;
        /// <summary>
        /// Service-code prompt shared with the SIP path; its AccessCodeNeeded flag carries the
        /// access-code requirement between calls.
        /// </summary>
        internal FormQuestion formQuestion;
        /// <summary>
        /// Created by the first DoBatchAnalysis call and reused afterwards.
        /// </summary>
        public FormBatchAnalysesNew theNewBatchForm;
        private ColoredButton btnSetDateTime;
        private ColoredButton btnBatchAnalysis;
        private TransparentPanel transparentPanel1;
        private CheckBoxSound cbMaintenance;
        /// <summary>
        /// Created by the first ShowLogfile call and refreshed on later calls.
        /// </summary>
        public FormLogfile theLogfileForm;
        private PictureBox pictureBox1;
        private ColoredButton btnShowCLIALog;
        /// <summary>
        /// Cached needle-change form; set back to null if creating or showing it fails, so the next
        /// click rebuilds it.
        /// </summary>
        public FormChangeNeedle theChangeNeedleForm;
    }
}
