/*
 * Runs a hidden Windows CE form that keeps a list of user accounts with per-action privileges,
 * checks a user name and password against them for a requested action category, and lets an
 * administrator edit the accounts and the password policy. At Load, users are read from a fixed
 * binary file into theUsers and lbUsers, which hold the same users in the same order with entry 0
 * treated as the administrator. Edits are made in pnlUser, or in pnlAdministratorSettings for
 * entry 0, and every accepted change rewrites the whole file through SaveUsers. Every tracked
 * click, key or mouse-down calls RecordActivity, which restarts a one-second timer; after
 * WAIT_BEFORE_DONE seconds with no activity the timer cancels open edits and child forms and hides
 * the form. State changes go to the host window through Windows messages sent to
 * theApplicationHandle.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Microsoft.WindowsCE.Forms;

using MILEDEX;
using MILEDEX.WinCEControls;
using MILEDEX.Common;
using MILEDEX.OSAccess;

namespace CLIAModule
{
	/// <summary>
	/// Summary description for FormCLIA.
	/// </summary>
	public class FormCLIA : System.Windows.Forms.Form
	{
		private const string appName = "ISCUSflexCLIAModule";
		const int ALREADY_EXISTS = 183;

		/// <summary>
		/// Binary user store, read by LoadUsers and fully rewritten by SaveUsers.
		/// </summary>
		private const string USERS_FILENAME = @"\NAND Store\MCU\CLIA\Users.dat";
		private MyMsgWindow theMsgWindow;

		/// <summary>
		/// Window handle that SendCLIAIsActive and SendShowCLIALogClosing post their messages to;
		/// it is never set in this class.
		/// </summary>
		internal int theApplicationHandle;

		/// <summary>
		/// Counted in seconds: theTimer ticks once per second and theTimer_Tick compares
		/// DateTime.Now against lastActivity plus this value.
		/// </summary>
		const int WAIT_BEFORE_DONE = 300; // DONE AUTOMATICAL AFTER

		#region Use?
		private System.Windows.Forms.Label lblListOfUsers;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblUser;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private MILEDEX.WinCEControls.TransparentPanel pnlUser;
		private MILEDEX.WinCEControls.SIPTextBox editName;
		private System.Windows.Forms.Label lblPassword;
		private MILEDEX.WinCEControls.SIPTextBox editPassword;
		#endregion
		#region Controls
		private MILEDEX.WinCEControls.TransparentPanel pnlPrivileges;
		private MILEDEX.WinCEControls.CheckBoxSound cbRunControlSamples;
		private System.Windows.Forms.Label lblPrivileges;
		private MILEDEX.WinCEControls.ColoredButton btnOK;
		private MILEDEX.WinCEControls.ColoredButton btnCancel;
		private MILEDEX.WinCEControls.ListBoxSound lbUsers;
		private MILEDEX.WinCEControls.CheckBoxSound cbSwitchReagentsAndCalibrator;
		private MILEDEX.WinCEControls.CheckBoxSound cbRunBatchSamples;
		private MILEDEX.WinCEControls.CheckBoxSound cbRunNormalSamples;
		private MILEDEX.WinCEControls.CheckBoxSound cbAccountLocked;
		private MILEDEX.WinCEControls.CheckBoxSound cbAdministratorAccount;
		private System.Windows.Forms.Label lblExpireDate;
		private MILEDEX.WinCEControls.ColoredButton btnEdit;
		private MILEDEX.WinCEControls.ColoredButton btnControlLevels;
		private MILEDEX.WinCEControls.ColoredButton btnViewCLIALog;
		private MILEDEX.WinCEControls.ColoredButton btnDone;
		private MILEDEX.WinCEControls.ColoredButton btnAdd;
		private MILEDEX.WinCEControls.ColoredButton btnDelete;
		#endregion

		internal bool useBarcodeScanner = false;
		/// <summary>
		/// Category of the last AuthorizeBegin request; theTimer_Tick reads it to choose how to
		/// cancel the authorize form on timeout.
		/// </summary>
		private AuthorizeCathegory authorizeCathegory = AuthorizeCathegory.NormalSamplesRunApplication;
		internal FormAuthorize theAuthorizeForm;
		internal FormLogin theLoginForm;
		internal FormControlLevels theFormControlLevels;
		internal FormReportableRanges theFormReportableRanges;
		internal FormRegisterLotAndExpireDate theFormRegisterLotAndExpireDate;

		/// <summary>
		/// TUser objects in the same order as lbUsers.Items, so a list-box index also indexes this
		/// list; every add, remove or rename must update both.
		/// </summary>
		private ArrayList theUsers = new ArrayList();
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel2;
        private MILEDEX.WinCEControls.CheckBoxSound cbForceMixedCharacters;
        private MILEDEX.WinCEControls.CheckBoxSound cbAllowEmptyPassword;
        private MILEDEX.WinCEControls.ColoredButton btnResetToDefaults;
		private MILEDEX.WinCEControls.TransparentLabel lblMinimumLength;
		private MILEDEX.WinCEControls.TransparentLabel lblPasswordRestrictions;
		private MILEDEX.WinCEControls.SIPNumUpDown udMinimumLength;
		private MILEDEX.WinCEControls.TransparentLabel lblAdministratorSettings;
		private MILEDEX.WinCEControls.CheckBoxSound cbEnableCLIAFunctionality;
		private MILEDEX.WinCEControls.ColoredButton btnAdministratorSettingsCancel;
		private MILEDEX.WinCEControls.ColoredButton btnAdministratorSettingsOK;
		private MILEDEX.WinCEControls.TransparentPanel pnlAdministratorSettings;
		private MILEDEX.WinCEControls.TransparentPanel pnlEnableCLIA;
		private System.Windows.Forms.ProgressBar progBarDone;
        private MILEDEX.WinCEControls.CheckBoxSound cbHandleEvents;
		private System.Windows.Forms.DateTimePicker dtExpireDate;
		private MILEDEX.WinCEControls.CheckBoxSound cbHandlePatientData;
        private System.Windows.Forms.Timer theTimer;
        /// <summary>
        /// Cleared on the first GotFocus/Shown so the form hides itself only once, right after it
        /// is first shown.
        /// </summary>
        private bool firstTime = true;

        public LotsAndExpireDates theLotsAndExpireDates;
        private MILEDEX.WinCEControls.ColoredButton btnReportableRange;
        /// <summary>
        /// Time of the last recorded user action; the inactivity timeout is measured from here.
        /// </summary>
        private DateTime lastActivity = DateTime.Now;
        private MILEDEX.WinCEControls.CheckBoxSound cbAuthorizeAlways;
        private MILEDEX.WinCEControls.CheckBoxSound cbHandleQA;

        /// <summary>
        /// Set when the control-levels form is opened; btnDone_Click then sends an update before
        /// hiding.
        /// </summary>
        public bool NeedUpdate;
        /// <summary>
        /// True between btnAdd_Click and the next OK, so btnOK_Click appends a new user instead of
        /// overwriting the selected one.
        /// </summary>
        private bool lastEditWasAnAddedUser;

        /// <summary>
		/// Constructor of a class
		/// </summary>
		public FormCLIA()
		{
			InitializeComponent();
			theMsgWindow = new MyMsgWindow(this);
            pnlUser.Click += new EventHandler(pnlUser_Click);

            // The timer starts disabled and only runs once RecordActivity enables it.
            theTimer = new Timer();
            theTimer.Tick += new EventHandler(theTimer_Tick);
            theTimer.Interval = 1000;

            theTimer.Enabled = false;

            CLIA.GetCLIAIni();
		}

		private string AdministratorName_ = "";

		/// <summary>
		/// Set by Authorize to the name typed by a user who passed an Administrator or
		/// ChangeExternalStatusApplication check.
		/// </summary>
		internal string AdministratorName
		{
			get
			{
				return AdministratorName_;
			}
			set
			{
				AdministratorName_ = value;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates a new registration form on each call and overwrites the reference, so the
		/// inactivity timeout only closes the most recently opened one.
		/// </summary>
		public void OpenFormRegisterLotAndExpireDate()
		{
			theFormRegisterLotAndExpireDate = new FormRegisterLotAndExpireDate(this);
			theFormRegisterLotAndExpireDate.Show();
            RecordActivity();
		}

		
		/// <summary>
		/// Starts an authorization for category ac: Administrator shows the login form, every other
		/// category configures and shows the authorize form. For normal and batch runs, if
		/// CLIA.controlLevels reports that controls are not OK for AnalytesCombination, the form is
		/// restricted to running controls only. AccessControlSettingsApplication leaves the
		/// controls-OK state unchanged. When AuthorizeAlways is set, the form is skipped and the
		/// action is reported as authorized at once.
		/// </summary>
		public void AuthorizeBegin(AuthorizeCathegory ac, int AnalytesCombination)
		{
			authorizeCathegory = ac;
            RecordActivity();
			switch (ac)
			{
				case AuthorizeCathegory.Administrator:
					if (theLoginForm != null)
					{
						theLoginForm.Show();
						theLoginForm.BringToFront();
					}
					break;
				default:
					if (theAuthorizeForm != null)
					{
						theAuthorizeForm.AuthorizeCathegory = ac;
						theAuthorizeForm.AuthorizeForRunningControlsOnly = false;
						switch(ac)
						{
 							case AuthorizeCathegory.NormalSamplesRunApplication:
								if (CLIA.controlLevels.OkToRunNormalSamples(AnalytesCombination))
									theAuthorizeForm.SetControlsOK(true);
								else
								{
									theAuthorizeForm.SetControlsOK(false);
									theAuthorizeForm.AnalytesCombination = AnalytesCombination;
									theAuthorizeForm.AuthorizeForRunningControlsOnly = true;
								}
 							break;
 							case AuthorizeCathegory.BatchSamplesRunApplication:
								if (CLIA.controlLevels.OKToRunBatchSamples(AnalytesCombination))
									theAuthorizeForm.SetControlsOK();
								else
								{
									theAuthorizeForm.SetControlsOK(false);
									theAuthorizeForm.AnalytesCombination = AnalytesCombination;
									theAuthorizeForm.AuthorizeForRunningControlsOnly = true;
								}
 							break;
 							case AuthorizeCathegory.AccessControlSettingsApplication:
 							break;
 							default:
									theAuthorizeForm.SetControlsOK();
 							break;
						} // switch
						// Reports the grant directly and stops the timer so no timeout cancels an
						// authorization that was never shown.
						if (AdministratorData.AuthorizeAlways)
						{
							CLIA.SendISCUSflexAuthorizedAction(authorizeCathegory, true);
							StopTimer();
						}
						else
						{
							theAuthorizeForm.Show();
							theAuthorizeForm.BringToFront();
						}
					}
					break;
			}
		}

		public void LotsAndExpireDateContinue()
		{
		}

		public void StopTimer()
		{
			theTimer.Enabled = false;
		}
		
		#region Use?

		/// <summary>
		/// Ends an administrator session: stops the timer, reports the Administrator category as
		/// not authorized and hides the form; theTimer_Tick also calls this on timeout.
		/// </summary>
		private void Done()
		{
			StopTimer();
			CLIA.SendISCUSflexAuthorizedAction(AuthorizeCathegory.Administrator, false);
			this.Hide();
		}
		
		private void btnDone_Click(object sender, System.EventArgs e)
		{
			if (NeedUpdate)
			{
				CLIA.SendISCUSflexUpdate();
			}
			Done();
		}

		internal void SendCLIAIsActive()
		{
			SendCLIAIsActive(AdministratorData.EnableCLIAFunctionality);
		}

		/// <summary>
		/// Sends message 1069 to the host with wParam 1 when active and 0 when not; SendMessage
		/// waits for the host to handle it.
		/// </summary>
		internal void SendCLIAIsActive(bool isActive)
		{
			Microsoft.WindowsCE.Forms.Message aMessage;
			if (isActive)
				aMessage = Microsoft.WindowsCE.Forms.Message.Create(new IntPtr(theApplicationHandle), 1069, new IntPtr(1), new IntPtr(0));
				else
				aMessage = Microsoft.WindowsCE.Forms.Message.Create(new IntPtr(theApplicationHandle), 1069, new IntPtr(0), new IntPtr(0));
			MessageWindow.SendMessage(ref aMessage);
		}

		internal void SendShowCLIALogClosing()
		{
			Microsoft.WindowsCE.Forms.Message aMessage;
			aMessage = Microsoft.WindowsCE.Forms.Message.Create(new IntPtr(theApplicationHandle), 1072, new IntPtr(0), new IntPtr(0));
			MessageWindow.SendMessage(ref aMessage);
		}
		
		
		public void ViewCLIALogButtonEnable(bool enable)
		{
			btnViewCLIALog.Enabled = enable;
		}
		
		/// <summary>
		/// The button stays disabled until something calls ViewCLIALogButtonEnable(true) again.
		/// </summary>
		private void btnViewCLIALog_Click(object sender, System.EventArgs e)
		{
			ViewCLIALogButtonEnable(false); // button is no longer enabled as long as the ViewLog form is shown
			FormShowCLIALog aFormShowLog = new FormShowCLIALog(this, "CLIA Log", false, true);

			aFormShowLog.Show();
		}

		internal void ViewCLIALog()
		{
			FormShowCLIALog aFormShowLog = new FormShowCLIALog(this, "CLIA Log", false, false); // false: nodisplay
			aFormShowLog.Show();
			Hide();
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCLIA));
            this.lbUsers = new MILEDEX.WinCEControls.ListBoxSound();
            this.lblListOfUsers = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlUser = new MILEDEX.WinCEControls.TransparentPanel();
            this.pnlPrivileges = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbHandlePatientData = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbHandleEvents = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbSwitchReagentsAndCalibrator = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbRunBatchSamples = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbRunNormalSamples = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbRunControlSamples = new MILEDEX.WinCEControls.CheckBoxSound();
            this.dtExpireDate = new System.Windows.Forms.DateTimePicker();
            this.lblExpireDate = new System.Windows.Forms.Label();
            this.cbAdministratorAccount = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbAccountLocked = new MILEDEX.WinCEControls.CheckBoxSound();
            this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
            this.lblPrivileges = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.editPassword = new MILEDEX.WinCEControls.SIPTextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.editName = new MILEDEX.WinCEControls.SIPTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.btnEdit = new MILEDEX.WinCEControls.ColoredButton();
            this.btnControlLevels = new MILEDEX.WinCEControls.ColoredButton();
            this.btnViewCLIALog = new MILEDEX.WinCEControls.ColoredButton();
            this.btnDone = new MILEDEX.WinCEControls.ColoredButton();
            this.btnAdd = new MILEDEX.WinCEControls.ColoredButton();
            this.btnDelete = new MILEDEX.WinCEControls.ColoredButton();
            this.pnlAdministratorSettings = new MILEDEX.WinCEControls.TransparentPanel();
            this.btnAdministratorSettingsCancel = new MILEDEX.WinCEControls.ColoredButton();
            this.btnAdministratorSettingsOK = new MILEDEX.WinCEControls.ColoredButton();
            this.transparentPanel2 = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbAuthorizeAlways = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbForceMixedCharacters = new MILEDEX.WinCEControls.CheckBoxSound();
            this.cbAllowEmptyPassword = new MILEDEX.WinCEControls.CheckBoxSound();
            this.btnResetToDefaults = new MILEDEX.WinCEControls.ColoredButton();
            this.lblMinimumLength = new MILEDEX.WinCEControls.TransparentLabel();
            this.lblPasswordRestrictions = new MILEDEX.WinCEControls.TransparentLabel();
            this.udMinimumLength = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.lblAdministratorSettings = new MILEDEX.WinCEControls.TransparentLabel();
            this.pnlEnableCLIA = new MILEDEX.WinCEControls.TransparentPanel();
            this.cbEnableCLIAFunctionality = new MILEDEX.WinCEControls.CheckBoxSound();
            this.progBarDone = new System.Windows.Forms.ProgressBar();
            this.btnReportableRange = new MILEDEX.WinCEControls.ColoredButton();
            this.cbHandleQA = new MILEDEX.WinCEControls.CheckBoxSound();
            this.pnlUser.SuspendLayout();
            this.pnlPrivileges.SuspendLayout();
            this.pnlAdministratorSettings.SuspendLayout();
            this.transparentPanel2.SuspendLayout();
            this.pnlEnableCLIA.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbUsers
            // 
            this.lbUsers.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lbUsers.Location = new System.Drawing.Point(8, 88);
            this.lbUsers.Name = "lbUsers";
            this.lbUsers.Silent = true;
            this.lbUsers.Size = new System.Drawing.Size(232, 398);
            this.lbUsers.TabIndex = 9;
            this.lbUsers.SelectedIndexChanged += new System.EventHandler(this.lbUsers_SelectedIndexChanged);
            // 
            // lblListOfUsers
            // 
            this.lblListOfUsers.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblListOfUsers.Location = new System.Drawing.Point(16, 56);
            this.lblListOfUsers.Name = "lblListOfUsers";
            this.lblListOfUsers.Size = new System.Drawing.Size(208, 20);
            this.lblListOfUsers.Text = "List of Users";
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
            // pnlUser
            // 
            this.pnlUser.Controls.Add(this.pnlPrivileges);
            this.pnlUser.Controls.Add(this.dtExpireDate);
            this.pnlUser.Controls.Add(this.lblExpireDate);
            this.pnlUser.Controls.Add(this.cbAdministratorAccount);
            this.pnlUser.Controls.Add(this.cbAccountLocked);
            this.pnlUser.Controls.Add(this.btnCancel);
            this.pnlUser.Controls.Add(this.btnOK);
            this.pnlUser.Controls.Add(this.lblPrivileges);
            this.pnlUser.Controls.Add(this.lblPassword);
            this.pnlUser.Controls.Add(this.editPassword);
            this.pnlUser.Controls.Add(this.lblUser);
            this.pnlUser.Controls.Add(this.editName);
            this.pnlUser.Controls.Add(this.label3);
            this.pnlUser.Enabled = false;
            this.pnlUser.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlUser.Framed = true;
            this.pnlUser.Location = new System.Drawing.Point(248, 88);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.PenColor = System.Drawing.Color.Black;
            this.pnlUser.Size = new System.Drawing.Size(544, 398);
            this.pnlUser.Transparent = false;
            this.pnlUser.Visible = false;
            // 
            // pnlPrivileges
            // 
            this.pnlPrivileges.Controls.Add(this.cbHandleQA);
            this.pnlPrivileges.Controls.Add(this.cbHandlePatientData);
            this.pnlPrivileges.Controls.Add(this.cbHandleEvents);
            this.pnlPrivileges.Controls.Add(this.cbSwitchReagentsAndCalibrator);
            this.pnlPrivileges.Controls.Add(this.cbRunBatchSamples);
            this.pnlPrivileges.Controls.Add(this.cbRunNormalSamples);
            this.pnlPrivileges.Controls.Add(this.cbRunControlSamples);
            this.pnlPrivileges.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlPrivileges.Framed = true;
            this.pnlPrivileges.Location = new System.Drawing.Point(16, 185);
            this.pnlPrivileges.Name = "pnlPrivileges";
            this.pnlPrivileges.PenColor = System.Drawing.Color.Black;
            this.pnlPrivileges.Size = new System.Drawing.Size(523, 203);
            this.pnlPrivileges.Transparent = false;
            // 
            // cbHandlePatientData
            // 
            this.cbHandlePatientData.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbHandlePatientData.Location = new System.Drawing.Point(6, 163);
            this.cbHandlePatientData.Name = "cbHandlePatientData";
            this.cbHandlePatientData.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbHandlePatientData.Silent = true;
            this.cbHandlePatientData.Size = new System.Drawing.Size(224, 32);
            this.cbHandlePatientData.TabIndex = 5;
            this.cbHandlePatientData.Text = "Handle patient data";
            // 
            // cbHandleEvents
            // 
            this.cbHandleEvents.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbHandleEvents.Location = new System.Drawing.Point(6, 131);
            this.cbHandleEvents.Name = "cbHandleEvents";
            this.cbHandleEvents.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbHandleEvents.Silent = true;
            this.cbHandleEvents.Size = new System.Drawing.Size(224, 32);
            this.cbHandleEvents.TabIndex = 4;
            this.cbHandleEvents.Text = "Handle events";
            // 
            // cbSwitchReagentsAndCalibrator
            // 
            this.cbSwitchReagentsAndCalibrator.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbSwitchReagentsAndCalibrator.Location = new System.Drawing.Point(6, 99);
            this.cbSwitchReagentsAndCalibrator.Name = "cbSwitchReagentsAndCalibrator";
            this.cbSwitchReagentsAndCalibrator.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbSwitchReagentsAndCalibrator.Silent = true;
            this.cbSwitchReagentsAndCalibrator.Size = new System.Drawing.Size(409, 32);
            this.cbSwitchReagentsAndCalibrator.TabIndex = 0;
            this.cbSwitchReagentsAndCalibrator.Text = "Change Reagents && Auto Controls";
            this.cbSwitchReagentsAndCalibrator.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // cbRunBatchSamples
            // 
            this.cbRunBatchSamples.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbRunBatchSamples.Location = new System.Drawing.Point(6, 67);
            this.cbRunBatchSamples.Name = "cbRunBatchSamples";
            this.cbRunBatchSamples.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbRunBatchSamples.Silent = true;
            this.cbRunBatchSamples.Size = new System.Drawing.Size(224, 32);
            this.cbRunBatchSamples.TabIndex = 1;
            this.cbRunBatchSamples.Text = "Run Batch Samples";
            this.cbRunBatchSamples.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // cbRunNormalSamples
            // 
            this.cbRunNormalSamples.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbRunNormalSamples.Location = new System.Drawing.Point(6, 35);
            this.cbRunNormalSamples.Name = "cbRunNormalSamples";
            this.cbRunNormalSamples.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbRunNormalSamples.Silent = true;
            this.cbRunNormalSamples.Size = new System.Drawing.Size(224, 32);
            this.cbRunNormalSamples.TabIndex = 2;
            this.cbRunNormalSamples.Text = "Run Normal Samples";
            this.cbRunNormalSamples.CheckStateChanged += new System.EventHandler(this.cbRunNormalSamples_CheckStateChanged);
            this.cbRunNormalSamples.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // cbRunControlSamples
            // 
            this.cbRunControlSamples.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbRunControlSamples.Location = new System.Drawing.Point(6, 3);
            this.cbRunControlSamples.Name = "cbRunControlSamples";
            this.cbRunControlSamples.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbRunControlSamples.Silent = true;
            this.cbRunControlSamples.Size = new System.Drawing.Size(224, 32);
            this.cbRunControlSamples.TabIndex = 3;
            this.cbRunControlSamples.Text = "Run Control Samples";
            this.cbRunControlSamples.CheckStateChanged += new System.EventHandler(this.cbRunControlSamples_CheckStateChanged);
            this.cbRunControlSamples.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // dtExpireDate
            // 
            this.dtExpireDate.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dtExpireDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtExpireDate.Location = new System.Drawing.Point(328, 149);
            this.dtExpireDate.MaxDate = new System.DateTime(2109, 8, 12, 0, 0, 0, 0);
            this.dtExpireDate.MinDate = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.dtExpireDate.Name = "dtExpireDate";
            this.dtExpireDate.Size = new System.Drawing.Size(211, 30);
            this.dtExpireDate.TabIndex = 13;
            this.dtExpireDate.GotFocus += new System.EventHandler(this.dtExpireDate_GotFocus);
            this.dtExpireDate.LostFocus += new System.EventHandler(this.dtExpireDate_LostFocus);
            this.dtExpireDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            // 
            // lblExpireDate
            // 
            this.lblExpireDate.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblExpireDate.Location = new System.Drawing.Point(304, 120);
            this.lblExpireDate.Name = "lblExpireDate";
            this.lblExpireDate.Size = new System.Drawing.Size(190, 32);
            this.lblExpireDate.Text = "Expire Date";
            // 
            // cbAdministratorAccount
            // 
            this.cbAdministratorAccount.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbAdministratorAccount.Location = new System.Drawing.Point(304, 85);
            this.cbAdministratorAccount.Name = "cbAdministratorAccount";
            this.cbAdministratorAccount.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbAdministratorAccount.Silent = true;
            this.cbAdministratorAccount.Size = new System.Drawing.Size(224, 32);
            this.cbAdministratorAccount.TabIndex = 2;
            this.cbAdministratorAccount.Text = "Administrator account";
            this.cbAdministratorAccount.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // cbAccountLocked
            // 
            this.cbAccountLocked.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbAccountLocked.Location = new System.Drawing.Point(304, 55);
            this.cbAccountLocked.Name = "cbAccountLocked";
            this.cbAccountLocked.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbAccountLocked.Silent = true;
            this.cbAccountLocked.Size = new System.Drawing.Size(224, 32);
            this.cbAccountLocked.TabIndex = 3;
            this.cbAccountLocked.Text = "Account locked";
            this.cbAccountLocked.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColorControl = null;
            this.btnCancel.Blink = 0;
            this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnCancel.LastControl = null;
            this.btnCancel.Location = new System.Drawing.Point(440, 8);
            this.btnCancel.MultipleLines = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NextControl = null;
            this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
            this.btnCancel.PressedImage = null;
            this.btnCancel.RepeatKey = false;
            this.btnCancel.Size = new System.Drawing.Size(99, 33);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Transparent = true;
            this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // btnOK
            // 
            this.btnOK.BackColorControl = null;
            this.btnOK.Blink = 0;
            this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnOK.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnOK.LastControl = null;
            this.btnOK.Location = new System.Drawing.Point(328, 8);
            this.btnOK.MultipleLines = false;
            this.btnOK.Name = "btnOK";
            this.btnOK.NextControl = null;
            this.btnOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnOK.NormalImage")));
            this.btnOK.PressedImage = null;
            this.btnOK.RepeatKey = false;
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Transparent = true;
            this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // lblPrivileges
            // 
            this.lblPrivileges.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPrivileges.Location = new System.Drawing.Point(8, 151);
            this.lblPrivileges.Name = "lblPrivileges";
            this.lblPrivileges.Size = new System.Drawing.Size(208, 32);
            this.lblPrivileges.Text = "Privileges";
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPassword.Location = new System.Drawing.Point(8, 93);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(208, 24);
            this.lblPassword.Text = "Password";
            // 
            // editPassword
            // 
            this.editPassword.AcceptsTab = true;
            this.editPassword.DiacriticCharacters = false;
            this.editPassword.FolderProof = false;
            this.editPassword.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.editPassword.GreekCharacters = false;
            this.editPassword.LastControl = null;
            this.editPassword.Location = new System.Drawing.Point(16, 120);
            this.editPassword.MaxLength = 14;
            this.editPassword.Name = "editPassword";
            this.editPassword.NextControl = this.btnCancel;
            this.editPassword.Numeric = false;
            this.editPassword.PasswordChar = '*';
            this.editPassword.RussianCharacters = false;
            this.editPassword.Size = new System.Drawing.Size(216, 28);
            this.editPassword.TabIndex = 11;
            this.editPassword.Text = "sipTextBox1";
            this.editPassword.theInputPanel = null;
            this.editPassword.UpperCase = false;
            this.editPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.editPassword.GotFocus += new System.EventHandler(this.editPassword_GotFocus);
            this.editPassword.LostFocus += new System.EventHandler(this.editPassword_LostFocus);
            // 
            // lblUser
            // 
            this.lblUser.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblUser.Location = new System.Drawing.Point(8, 32);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(208, 24);
            this.lblUser.Text = "Name";
            // 
            // editName
            // 
            this.editName.AcceptsTab = true;
            this.editName.DiacriticCharacters = true;
            this.editName.FolderProof = false;
            this.editName.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.editName.GreekCharacters = false;
            this.editName.LastControl = null;
            this.editName.Location = new System.Drawing.Point(16, 59);
            this.editName.MaxLength = 10;
            this.editName.Name = "editName";
            this.editName.NextControl = this.editPassword;
            this.editName.Numeric = false;
            this.editName.RussianCharacters = false;
            this.editName.Size = new System.Drawing.Size(216, 28);
            this.editName.TabIndex = 9;
            this.editName.Text = "sipTextBox1";
            this.editName.theInputPanel = null;
            this.editName.UpperCase = false;
            this.editName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
            this.editName.GotFocus += new System.EventHandler(this.editName_GotFocus);
            this.editName.LostFocus += new System.EventHandler(this.editName_LostFocus);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(2, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(208, 24);
            this.label3.Text = "User";
            // 
            // btnEdit
            // 
            this.btnEdit.BackColorControl = null;
            this.btnEdit.Blink = 0;
            this.btnEdit.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnEdit.Enabled = false;
            this.btnEdit.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnEdit.LastControl = null;
            this.btnEdit.Location = new System.Drawing.Point(8, 492);
            this.btnEdit.MultipleLines = false;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.NextControl = null;
            this.btnEdit.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEdit.NormalImage")));
            this.btnEdit.PressedImage = null;
            this.btnEdit.RepeatKey = false;
            this.btnEdit.Size = new System.Drawing.Size(96, 32);
            this.btnEdit.TabIndex = 10;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Transparent = true;
            this.btnEdit.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.btnEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // btnControlLevels
            // 
            this.btnControlLevels.BackColorControl = null;
            this.btnControlLevels.Blink = 0;
            this.btnControlLevels.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnControlLevels.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnControlLevels.LastControl = null;
            this.btnControlLevels.Location = new System.Drawing.Point(376, 512);
            this.btnControlLevels.MultipleLines = true;
            this.btnControlLevels.Name = "btnControlLevels";
            this.btnControlLevels.NextControl = null;
            this.btnControlLevels.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnControlLevels.NormalImage")));
            this.btnControlLevels.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnControlLevels.PressedImage")));
            this.btnControlLevels.RepeatKey = false;
            this.btnControlLevels.Size = new System.Drawing.Size(112, 79);
            this.btnControlLevels.TabIndex = 7;
            this.btnControlLevels.Text = "Control levels";
            this.btnControlLevels.Transparent = true;
            this.btnControlLevels.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnControlLevels.Click += new System.EventHandler(this.btnControlLevels_Click);
            // 
            // btnViewCLIALog
            // 
            this.btnViewCLIALog.BackColorControl = null;
            this.btnViewCLIALog.Blink = 0;
            this.btnViewCLIALog.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnViewCLIALog.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnViewCLIALog.LastControl = null;
            this.btnViewCLIALog.Location = new System.Drawing.Point(520, 512);
            this.btnViewCLIALog.MultipleLines = true;
            this.btnViewCLIALog.Name = "btnViewCLIALog";
            this.btnViewCLIALog.NextControl = null;
            this.btnViewCLIALog.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnViewCLIALog.NormalImage")));
            this.btnViewCLIALog.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnViewCLIALog.PressedImage")));
            this.btnViewCLIALog.RepeatKey = false;
            this.btnViewCLIALog.Size = new System.Drawing.Size(112, 79);
            this.btnViewCLIALog.TabIndex = 6;
            this.btnViewCLIALog.Text = "View CLIA log";
            this.btnViewCLIALog.Transparent = true;
            this.btnViewCLIALog.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnViewCLIALog.Click += new System.EventHandler(this.btnViewCLIALog_Click);
            // 
            // btnDone
            // 
            this.btnDone.BackColorControl = null;
            this.btnDone.Blink = 0;
            this.btnDone.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnDone.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnDone.LastControl = null;
            this.btnDone.Location = new System.Drawing.Point(664, 512);
            this.btnDone.MultipleLines = true;
            this.btnDone.Name = "btnDone";
            this.btnDone.NextControl = null;
            this.btnDone.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnDone.NormalImage")));
            this.btnDone.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnDone.PressedImage")));
            this.btnDone.RepeatKey = false;
            this.btnDone.Size = new System.Drawing.Size(112, 79);
            this.btnDone.TabIndex = 5;
            this.btnDone.Text = "Done";
            this.btnDone.Transparent = true;
            this.btnDone.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColorControl = null;
            this.btnAdd.Blink = 0;
            this.btnAdd.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnAdd.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnAdd.LastControl = null;
            this.btnAdd.Location = new System.Drawing.Point(8, 524);
            this.btnAdd.MultipleLines = false;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.NextControl = null;
            this.btnAdd.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.NormalImage")));
            this.btnAdd.PressedImage = null;
            this.btnAdd.RepeatKey = false;
            this.btnAdd.Size = new System.Drawing.Size(96, 32);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.Transparent = true;
            this.btnAdd.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColorControl = null;
            this.btnDelete.Blink = 0;
            this.btnDelete.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnDelete.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnDelete.LastControl = null;
            this.btnDelete.Location = new System.Drawing.Point(8, 556);
            this.btnDelete.MultipleLines = false;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.NextControl = null;
            this.btnDelete.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.NormalImage")));
            this.btnDelete.PressedImage = null;
            this.btnDelete.RepeatKey = false;
            this.btnDelete.Size = new System.Drawing.Size(96, 32);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Transparent = true;
            this.btnDelete.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnDelete.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // pnlAdministratorSettings
            // 
            this.pnlAdministratorSettings.Controls.Add(this.btnAdministratorSettingsCancel);
            this.pnlAdministratorSettings.Controls.Add(this.btnAdministratorSettingsOK);
            this.pnlAdministratorSettings.Controls.Add(this.transparentPanel2);
            this.pnlAdministratorSettings.Controls.Add(this.lblAdministratorSettings);
            this.pnlAdministratorSettings.Controls.Add(this.pnlEnableCLIA);
            this.pnlAdministratorSettings.Enabled = false;
            this.pnlAdministratorSettings.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlAdministratorSettings.Framed = true;
            this.pnlAdministratorSettings.Location = new System.Drawing.Point(248, 88);
            this.pnlAdministratorSettings.Name = "pnlAdministratorSettings";
            this.pnlAdministratorSettings.PenColor = System.Drawing.Color.Black;
            this.pnlAdministratorSettings.Size = new System.Drawing.Size(544, 376);
            this.pnlAdministratorSettings.Transparent = false;
            this.pnlAdministratorSettings.Visible = false;
            // 
            // btnAdministratorSettingsCancel
            // 
            this.btnAdministratorSettingsCancel.BackColorControl = null;
            this.btnAdministratorSettingsCancel.Blink = 0;
            this.btnAdministratorSettingsCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnAdministratorSettingsCancel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnAdministratorSettingsCancel.LastControl = null;
            this.btnAdministratorSettingsCancel.Location = new System.Drawing.Point(440, 8);
            this.btnAdministratorSettingsCancel.MultipleLines = false;
            this.btnAdministratorSettingsCancel.Name = "btnAdministratorSettingsCancel";
            this.btnAdministratorSettingsCancel.NextControl = null;
            this.btnAdministratorSettingsCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnAdministratorSettingsCancel.NormalImage")));
            this.btnAdministratorSettingsCancel.PressedImage = null;
            this.btnAdministratorSettingsCancel.RepeatKey = false;
            this.btnAdministratorSettingsCancel.Size = new System.Drawing.Size(99, 33);
            this.btnAdministratorSettingsCancel.TabIndex = 0;
            this.btnAdministratorSettingsCancel.Text = "Cancel";
            this.btnAdministratorSettingsCancel.Transparent = true;
            this.btnAdministratorSettingsCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
            this.btnAdministratorSettingsCancel.Visible = false;
            this.btnAdministratorSettingsCancel.Click += new System.EventHandler(this.btnAdministratorSettingsCancel_Click);
            this.btnAdministratorSettingsCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // btnAdministratorSettingsOK
            // 
            this.btnAdministratorSettingsOK.BackColorControl = null;
            this.btnAdministratorSettingsOK.Blink = 0;
            this.btnAdministratorSettingsOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnAdministratorSettingsOK.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnAdministratorSettingsOK.LastControl = null;
            this.btnAdministratorSettingsOK.Location = new System.Drawing.Point(328, 8);
            this.btnAdministratorSettingsOK.MultipleLines = false;
            this.btnAdministratorSettingsOK.Name = "btnAdministratorSettingsOK";
            this.btnAdministratorSettingsOK.NextControl = null;
            this.btnAdministratorSettingsOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnAdministratorSettingsOK.NormalImage")));
            this.btnAdministratorSettingsOK.PressedImage = null;
            this.btnAdministratorSettingsOK.RepeatKey = false;
            this.btnAdministratorSettingsOK.Size = new System.Drawing.Size(96, 32);
            this.btnAdministratorSettingsOK.TabIndex = 1;
            this.btnAdministratorSettingsOK.Text = "OK";
            this.btnAdministratorSettingsOK.Transparent = true;
            this.btnAdministratorSettingsOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
            this.btnAdministratorSettingsOK.Visible = false;
            this.btnAdministratorSettingsOK.Click += new System.EventHandler(this.btnAdministratorSettingsOK_Click);
            this.btnAdministratorSettingsOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // transparentPanel2
            // 
            this.transparentPanel2.BackColor = System.Drawing.Color.DarkGray;
            this.transparentPanel2.Controls.Add(this.cbAuthorizeAlways);
            this.transparentPanel2.Controls.Add(this.cbForceMixedCharacters);
            this.transparentPanel2.Controls.Add(this.cbAllowEmptyPassword);
            this.transparentPanel2.Controls.Add(this.btnResetToDefaults);
            this.transparentPanel2.Controls.Add(this.lblMinimumLength);
            this.transparentPanel2.Controls.Add(this.lblPasswordRestrictions);
            this.transparentPanel2.Controls.Add(this.udMinimumLength);
            this.transparentPanel2.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanel2.Framed = true;
            this.transparentPanel2.Location = new System.Drawing.Point(19, 112);
            this.transparentPanel2.Name = "transparentPanel2";
            this.transparentPanel2.PenColor = System.Drawing.Color.Black;
            this.transparentPanel2.Size = new System.Drawing.Size(517, 240);
            this.transparentPanel2.Transparent = false;
            // 
            // cbAuthorizeAlways
            // 
            this.cbAuthorizeAlways.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbAuthorizeAlways.Location = new System.Drawing.Point(8, 204);
            this.cbAuthorizeAlways.Name = "cbAuthorizeAlways";
            this.cbAuthorizeAlways.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbAuthorizeAlways.Silent = true;
            this.cbAuthorizeAlways.Size = new System.Drawing.Size(248, 20);
            this.cbAuthorizeAlways.TabIndex = 6;
            this.cbAuthorizeAlways.Text = "Authorization not needed";
            this.cbAuthorizeAlways.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // cbForceMixedCharacters
            // 
            this.cbForceMixedCharacters.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbForceMixedCharacters.Location = new System.Drawing.Point(8, 175);
            this.cbForceMixedCharacters.Name = "cbForceMixedCharacters";
            this.cbForceMixedCharacters.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbForceMixedCharacters.Silent = true;
            this.cbForceMixedCharacters.Size = new System.Drawing.Size(248, 20);
            this.cbForceMixedCharacters.TabIndex = 0;
            this.cbForceMixedCharacters.Text = "Force Mixed Characters";
            this.cbForceMixedCharacters.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // cbAllowEmptyPassword
            // 
            this.cbAllowEmptyPassword.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbAllowEmptyPassword.Location = new System.Drawing.Point(8, 144);
            this.cbAllowEmptyPassword.Name = "cbAllowEmptyPassword";
            this.cbAllowEmptyPassword.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbAllowEmptyPassword.Silent = true;
            this.cbAllowEmptyPassword.Size = new System.Drawing.Size(240, 20);
            this.cbAllowEmptyPassword.TabIndex = 1;
            this.cbAllowEmptyPassword.Text = "Allow Empty Password";
            this.cbAllowEmptyPassword.CheckStateChanged += new System.EventHandler(this.cbAllowEmptyPassword_CheckStateChanged);
            this.cbAllowEmptyPassword.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // btnResetToDefaults
            // 
            this.btnResetToDefaults.BackColorControl = null;
            this.btnResetToDefaults.Blink = 0;
            this.btnResetToDefaults.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnResetToDefaults.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnResetToDefaults.LastControl = null;
            this.btnResetToDefaults.Location = new System.Drawing.Point(397, 158);
            this.btnResetToDefaults.MultipleLines = true;
            this.btnResetToDefaults.Name = "btnResetToDefaults";
            this.btnResetToDefaults.NextControl = null;
            this.btnResetToDefaults.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnResetToDefaults.NormalImage")));
            this.btnResetToDefaults.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnResetToDefaults.PressedImage")));
            this.btnResetToDefaults.RepeatKey = false;
            this.btnResetToDefaults.Size = new System.Drawing.Size(112, 79);
            this.btnResetToDefaults.TabIndex = 2;
            this.btnResetToDefaults.Text = "Reset To defaults";
            this.btnResetToDefaults.Transparent = true;
            this.btnResetToDefaults.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnResetToDefaults.Click += new System.EventHandler(this.btnResetToDefaults_Click);
            this.btnResetToDefaults.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // lblMinimumLength
            // 
            this.lblMinimumLength.AutoSize = false;
            this.lblMinimumLength.BackColor = System.Drawing.Color.DarkGray;
            this.lblMinimumLength.Blink = 0;
            this.lblMinimumLength.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblMinimumLength.FrameColor = System.Drawing.Color.Black;
            this.lblMinimumLength.Framed = false;
            this.lblMinimumLength.Location = new System.Drawing.Point(40, 40);
            this.lblMinimumLength.Name = "lblMinimumLength";
            this.lblMinimumLength.Size = new System.Drawing.Size(192, 30);
            this.lblMinimumLength.TabIndex = 3;
            this.lblMinimumLength.Text = "Minimum Length";
            this.lblMinimumLength.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblMinimumLength.Transparent = false;
            // 
            // lblPasswordRestrictions
            // 
            this.lblPasswordRestrictions.AutoSize = false;
            this.lblPasswordRestrictions.BackColor = System.Drawing.Color.DarkGray;
            this.lblPasswordRestrictions.Blink = 0;
            this.lblPasswordRestrictions.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblPasswordRestrictions.FrameColor = System.Drawing.Color.Black;
            this.lblPasswordRestrictions.Framed = false;
            this.lblPasswordRestrictions.Location = new System.Drawing.Point(24, 8);
            this.lblPasswordRestrictions.Name = "lblPasswordRestrictions";
            this.lblPasswordRestrictions.Size = new System.Drawing.Size(200, 23);
            this.lblPasswordRestrictions.TabIndex = 4;
            this.lblPasswordRestrictions.Text = "Password Restrictions";
            this.lblPasswordRestrictions.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPasswordRestrictions.Transparent = false;
            // 
            // udMinimumLength
            // 
            this.udMinimumLength.BackColor = System.Drawing.Color.DarkGray;
            this.udMinimumLength.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.udMinimumLength.Location = new System.Drawing.Point(64, 73);
            this.udMinimumLength.Maximum = 20;
            this.udMinimumLength.MaxLength = 32767;
            this.udMinimumLength.Minimum = 1;
            this.udMinimumLength.Name = "udMinimumLength";
            this.udMinimumLength.NextControl = null;
            this.udMinimumLength.ReadOnly = false;
            this.udMinimumLength.RollOver = false;
            this.udMinimumLength.Size = new System.Drawing.Size(72, 64);
            this.udMinimumLength.TabIndex = 5;
            this.udMinimumLength.theInputPanel = null;
            this.udMinimumLength.UseBitmap = true;
            this.udMinimumLength.Value = 6;
            this.udMinimumLength.TextChanged += new System.EventHandler(this.udMinimumLength_TextChanged);
            this.udMinimumLength.Click += new System.EventHandler(this.Click_RecordActivity);
            this.udMinimumLength.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_RecordActivity);
            // 
            // lblAdministratorSettings
            // 
            this.lblAdministratorSettings.AutoSize = false;
            this.lblAdministratorSettings.Blink = 0;
            this.lblAdministratorSettings.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.lblAdministratorSettings.FrameColor = System.Drawing.Color.Black;
            this.lblAdministratorSettings.Framed = false;
            this.lblAdministratorSettings.Location = new System.Drawing.Point(16, 78);
            this.lblAdministratorSettings.Name = "lblAdministratorSettings";
            this.lblAdministratorSettings.Size = new System.Drawing.Size(288, 28);
            this.lblAdministratorSettings.TabIndex = 3;
            this.lblAdministratorSettings.Text = "Administrator Settings";
            this.lblAdministratorSettings.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblAdministratorSettings.Transparent = false;
            // 
            // pnlEnableCLIA
            // 
            this.pnlEnableCLIA.Controls.Add(this.cbEnableCLIAFunctionality);
            this.pnlEnableCLIA.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.pnlEnableCLIA.Framed = true;
            this.pnlEnableCLIA.Location = new System.Drawing.Point(16, 8);
            this.pnlEnableCLIA.Name = "pnlEnableCLIA";
            this.pnlEnableCLIA.PenColor = System.Drawing.Color.Black;
            this.pnlEnableCLIA.Size = new System.Drawing.Size(296, 56);
            this.pnlEnableCLIA.Transparent = false;
            // 
            // cbEnableCLIAFunctionality
            // 
            this.cbEnableCLIAFunctionality.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbEnableCLIAFunctionality.Location = new System.Drawing.Point(24, 8);
            this.cbEnableCLIAFunctionality.Name = "cbEnableCLIAFunctionality";
            this.cbEnableCLIAFunctionality.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbEnableCLIAFunctionality.Silent = true;
            this.cbEnableCLIAFunctionality.Size = new System.Drawing.Size(264, 32);
            this.cbEnableCLIAFunctionality.TabIndex = 0;
            this.cbEnableCLIAFunctionality.Text = "Enable CLIA functionality";
            this.cbEnableCLIAFunctionality.Click += new System.EventHandler(this.Click_RecordActivity);
            // 
            // progBarDone
            // 
            this.progBarDone.Location = new System.Drawing.Point(664, 590);
            this.progBarDone.Name = "progBarDone";
            this.progBarDone.Size = new System.Drawing.Size(112, 8);
            this.progBarDone.Value = 30;
            // 
            // btnReportableRange
            // 
            this.btnReportableRange.BackColorControl = null;
            this.btnReportableRange.Blink = 0;
            this.btnReportableRange.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnReportableRange.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.btnReportableRange.LastControl = null;
            this.btnReportableRange.Location = new System.Drawing.Point(228, 512);
            this.btnReportableRange.MultipleLines = true;
            this.btnReportableRange.Name = "btnReportableRange";
            this.btnReportableRange.NextControl = null;
            this.btnReportableRange.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnReportableRange.NormalImage")));
            this.btnReportableRange.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnReportableRange.PressedImage")));
            this.btnReportableRange.RepeatKey = false;
            this.btnReportableRange.Size = new System.Drawing.Size(112, 79);
            this.btnReportableRange.TabIndex = 13;
            this.btnReportableRange.Text = "Reportable ranges";
            this.btnReportableRange.Transparent = true;
            this.btnReportableRange.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnReportableRange.Click += new System.EventHandler(this.btnReportableRange_Click);
            // 
            // cbHandleQA
            // 
            this.cbHandleQA.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.cbHandleQA.Location = new System.Drawing.Point(288, 3);
            this.cbHandleQA.Name = "cbHandleQA";
            this.cbHandleQA.PenColor = System.Drawing.SystemColors.ControlText;
            this.cbHandleQA.Silent = true;
            this.cbHandleQA.Size = new System.Drawing.Size(224, 32);
            this.cbHandleQA.TabIndex = 6;
            this.cbHandleQA.Text = "Handle QA";
            // 
            // FormCLIA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.pnlUser);
            this.Controls.Add(this.btnReportableRange);
            this.Controls.Add(this.progBarDone);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnViewCLIALog);
            this.Controls.Add(this.btnControlLevels);
            this.Controls.Add(this.lblListOfUsers);
            this.Controls.Add(this.lbUsers);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.pnlAdministratorSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCLIA";
            this.Text = "FormCLIA";
            this.Load += new System.EventHandler(this.FormCLIA_Load);
            this.GotFocus += new System.EventHandler(this.FormCLIA_GotFocus);
            // Mono raises no GotFocus on a form whose control takes the focus: hide when first shown.
            this.Shown += new System.EventHandler(this.FormCLIA_GotFocus);
            this.Click += new System.EventHandler(this.Click_RecordActivity);
            this.pnlUser.ResumeLayout(false);
            this.pnlPrivileges.ResumeLayout(false);
            this.pnlAdministratorSettings.ResumeLayout(false);
            this.transparentPanel2.ResumeLayout(false);
            this.pnlEnableCLIA.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			// Only the first running instance opens the form; a second launch returns without
			// showing anything.
			using (AppExecutionManager executionManager = new AppExecutionManager(appName))
			{
				if (executionManager.IsFirstInstance)
				{
					Application.Run(new FormCLIA());
				}
			}
		}

		/// <summary>
		/// Reads a length-prefixed string: theData[index] holds the stored length, capped at
		/// length, and the characters follow from index+1. A stored length of 4 reads bytes index+1
		/// to index+4; a stored 20 with length 10 reads only 10 bytes.
		/// </summary>
		private string GetString(byte[] theData, int index, int length)
		{
			string s = "";
			if (theData[index] < length)
				length = theData[index];
			for (int i = index+1;i <= length + index;i++)
				s += (char)theData[i];
			return s;
		}
		
		private bool GetBool(byte[] theData, int index)
		{
			return theData[index] != 0;
		}
		
		/// <summary>
		/// Rebuilds an unsigned 64-bit count of whole seconds from eight little-endian bytes and
		/// converts it to ticks by multiplying by 10,000,000, the number of 100 ns ticks in a
		/// second.
		/// </summary>
		private DateTime GetDateTime(byte[] theData, int index)
		{
			ulong aValue = 0;
			aValue += theData[index]; 
			aValue += theData[index+1] * (ulong)0x100; 
			aValue += theData[index+2] * (ulong)0x10000; 
			aValue += theData[index+3] * (ulong)0x1000000; 
			aValue += theData[index+4] * (ulong)0x100000000; 
			aValue += theData[index+5] * (ulong)0x10000000000; 
			aValue += theData[index+6] * (ulong)0x1000000000000; 
			aValue += theData[index+7] * (ulong)0x100000000000000; 
			return new DateTime((long)aValue * 10000000);

		}
		
		
		/// <summary>
		/// Unpacks one user record: name slot at +0 (length byte plus 10 chars), password slot at
		/// +11 (length byte plus 14 chars), seven privilege flags at +26 to +32, expiry seconds at
		/// +33 to +40, locked flag at +41 and QA flag at +42. Name and password are decoded with
		/// Decrypt.
		/// </summary>
		private TUser GetAUser(byte[] theData, int index)
		{
			TUser aUser = new TUser(Decrypt(GetString(theData, index, 10)));
			aUser.Password = Decrypt(GetString(theData, index+11, 14));
			aUser.PatientDataPrivileges = GetBool(theData, index+26);
			aUser.AdministratorPrivileges = GetBool(theData, index+27);
			aUser.ControlSamplesPrivileges = GetBool(theData, index+28);
			aUser.NormalSamplesPrivileges = GetBool(theData, index+29);
			aUser.BatchSamplesPrivileges = GetBool(theData, index+30);
			aUser.EventPrivileges = GetBool(theData, index+31);
			aUser.SwitchReagentAndCalibratorPrivileges = GetBool(theData, index+32);
			aUser.ExpireDate = GetDateTime(theData, index+33);
			aUser.AccountLocked = GetBool(theData, index+41);
            aUser.QAPrivileges = GetBool(theData, index+42);
			return aUser;
		}
		
		/// <summary>
		/// Replaces both user lists with the file's records; if reading or parsing throws, it falls
		/// back to a single default administrator account.
		/// </summary>
		private void LoadUsers()
		{
			TUser aUser;
			try
			{
				FileStream aFile = new FileStream(USERS_FILENAME, FileMode.Open, FileAccess.Read);
				byte[] theData = new byte[aFile.Length];
				aFile.Read(theData, 0, (int)aFile.Length);
				theUsers.Clear();
				lbUsers.Items.Clear();
				// Reads a record at offset i only while a full 43-byte record (offsets 0 to 42)
				// still fits in the file, then steps by TUser.Size.
				for (int i = 0;i <= aFile.Length - 43;i += TUser.Size)
				{
					aUser = GetAUser(theData, i);
					theUsers.Add(aUser);
					lbUsers.Items.Add(aUser.UserName);
				}
				aFile.Close();
			}
			catch (Exception)
			{
				// The count shown is the number of records parsed before the failure.
				FormYesNo.ShowDialog(string.Format("Unable to read user data, recreating USERS.DAT ({0} records found)", theUsers.Count));

				theUsers.Clear();
				lbUsers.Items.Clear();
				// Fallback administrator with every privilege, never locked, and a fixed default
				// password, so entry 0 always exists after a failed read.
				aUser = new TUser("<ADM>");
				aUser.Password = "AdminCLIA";
				
				aUser.AdministratorPrivileges = true;
				aUser.ControlSamplesPrivileges = true;
				aUser.NormalSamplesPrivileges = true;
				aUser.BatchSamplesPrivileges = true;
				aUser.EventPrivileges = true;
    			aUser.QAPrivileges = true;
                aUser.PatientDataPrivileges = true; 
                aUser.SwitchReagentAndCalibratorPrivileges = true;
                // MaxValue is later clamped by GetUser to the date picker's MaxDate when shown.
                aUser.ExpireDate = DateTime.MaxValue;
				aUser.AccountLocked = false;
				
				theUsers.Add(aUser);
				lbUsers.Items.Add(aUser.UserName);
	
				// The rebuilt default is written only if the file is missing; an unreadable
				// existing file is left as is until the next save.
				if (!File.Exists(USERS_FILENAME))
			   SaveUsers();
			}

			((TUser)theUsers[0]).PatientDataPrivileges = true; // administrator always has this right
			((TUser)theUsers[0]).QAPrivileges = true; // administrator always has this right
		}
		
		/// <summary>
		/// Rotates each character's low byte left by one bit; bits above 8 are dropped by the byte
		/// cast. Example: 'A' (65) becomes 130, and 200 becomes 144 + 1 = 145.
		/// </summary>
		private string Encrypt(string astring)
		{
			string retVal = "";
			for (int i = 0;i < astring.Length;i++)
			{
				retVal += (char)(((byte)astring[i]) * 2 % 256 + ((byte)astring[i]) / 128);
			}
			return retVal;
		}
		
		/// <summary>
		/// Inverse of Encrypt, rotating the low byte right by one bit: 130 gives 65, and 145 gives
		/// 72 + 128 = 200.
		/// </summary>
		private string Decrypt(string astring)
		{
			string retVal = "";
			for (int i = 0;i < astring.Length;i++)
			{
				retVal += (char)(((byte)astring[i]) / 2 + ((byte)astring[i]) % 2 * 128);
			}
			return retVal;
		}
		
		/// <summary>
		/// Writes the encrypted string's length at index and its bytes after it. The text boxes'
		/// MaxLength values of 10 and 14 match the widths of the name and password slots.
		/// </summary>
		private void SetString(byte[] theData, int index, string s)
		{
			s = Encrypt(s);
			theData[index] = (byte)s.Length;
			for (int i = index+1;i <= s.Length + index;i++)
				theData[i] = (byte)s[i-index-1];
		}
		
		private void SetBool(byte[] theData, int index, bool setBool)
		{
			if (setBool)
				theData[index] = 1;
			else
				theData[index] = 0;
		}
		
		private void SetDateTime(byte[] theData, int index, DateTime aDateTime)
		{

			// Integer division keeps whole seconds only, so sub-second parts of an expiry date are
			// lost on a save and load round trip.
			ulong aValue = (ulong)aDateTime.Ticks / 10000000;

			theData[index] = (byte)(aValue & 0xFF);
			theData[index+1] = (byte)((aValue & 0xFF00)/0x100);
			theData[index+2] = (byte)((aValue & 0xFF0000)/0x10000);
			theData[index+3] = (byte)((aValue & 0xFF000000)/0x1000000);
			theData[index+4] = (byte)((aValue & 0xFF00000000)/0x100000000);
			theData[index+5] = (byte)((aValue & 0xFF0000000000)/0x10000000000);
			theData[index+6] = (byte)((aValue & 0xFF000000000000)/0x1000000000000);
			theData[index+7] = (byte)((aValue & 0xFF00000000000000)/0x100000000000000);
		}

		
		/// <summary>
		/// Mirror of GetAUser; every offset here must match the one read there.
		/// </summary>
		private void SetAUser(byte[] theData, int index, TUser aUser)
		{
			SetString(theData, index, aUser.UserName);
			SetString(theData, index+11, aUser.Password);
			SetBool(theData, index+26, aUser.PatientDataPrivileges);
			SetBool(theData, index+27, aUser.AdministratorPrivileges);
			SetBool(theData, index+28, aUser.ControlSamplesPrivileges);
			SetBool(theData, index+29, aUser.NormalSamplesPrivileges);
			SetBool(theData, index+30, aUser.BatchSamplesPrivileges);
			SetBool(theData, index+31, aUser.EventPrivileges);
			SetBool(theData, index+32, aUser.SwitchReagentAndCalibratorPrivileges);
			SetDateTime(theData, index+33, aUser.ExpireDate);
			SetBool(theData, index+41, aUser.AccountLocked);
            SetBool(theData, index+42, aUser.QAPrivileges);
		}
		
		
		/// <summary>
		/// Serialises all users into one buffer and recreates the file, so the file always holds
		/// exactly the current list.
		/// </summary>
		private void SaveUsers()
		{
			try
			{
				byte[] theData = new byte[theUsers.Count * TUser.Size];
				for (int i = 0;i < theUsers.Count;i++)
					SetAUser(theData, i*TUser.Size, (TUser)(theUsers[i]));
				FileStream aFile = new FileStream(USERS_FILENAME, FileMode.Create, FileAccess.Write);
				aFile.Write(theData, 0, theData.Length);
				aFile.Close();
			}
			catch (Exception)
			{
				FormYesNo.ShowDialog("Unable to save user data");
			}
		}


		private void editName_GotFocus(object sender, System.EventArgs e)
		{
			// Places the input panel just below the name box, converting the box position to
			// screen coordinates by adding the form and panel offsets.
			OS_Access.MoveSIPWindow(inputPanel1, Left+pnlUser.Left+editName.Left, Top+pnlUser.Top+editName.Bottom);
			inputPanel1.Enabled = true;
		}

		private void editName_LostFocus(object sender, System.EventArgs e)
		{
			// Stored names are upper case, which NameIsOccupied and Authorize rely on when they
			// upper-case their input.
			editName.Text = editName.Text.ToUpper();
			inputPanel1.Enabled = false;
		}

		private void editPassword_GotFocus(object sender, System.EventArgs e)
		{
			OS_Access.MoveSIPWindow(inputPanel1, Left+pnlUser.Left+editPassword.Left, Top+pnlUser.Top+editPassword.Bottom);
			inputPanel1.Enabled = true;
			}

		private void editPassword_LostFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = false;
		}

		/// <summary>
		/// Authorize and login forms are created before the users load, so AuthorizeBegin can show
		/// them once the form exists.
		/// </summary>
		private void FormCLIA_Load(object sender, System.EventArgs e)
		{
			theAuthorizeForm = new FormAuthorize(AuthorizeCathegory.Administrator, this);
			theLoginForm = new FormLogin(this);

			LoadUsers();
			AdministratorData.LoadSettings();

			bool GlucoseSIUnitChange;

			// The result of the nominal-level update is kept and applied to the glucose unit only
			// after the remaining control, range and last-item updates have run.
			GlucoseSIUnitChange = CLIA.UpdateNominalControlLevels();
            CLIA.UpdateControlLevels();
            CLIA.UpdateReportableRanges();

            CLIA.UpdateLastControl();
            CLIA.UpdateLastSample();
            CLIA.UpdateLastEvent();

			CLIA.SetGlucoseUnit(GlucoseSIUnitChange);
			
			Sound.Silent = false;

            theLotsAndExpireDates = new LotsAndExpireDates();
            theLotsAndExpireDates.GetLotsAndExpireDates();
		
		}

		#region Use?

		/// <summary>
		/// Copies a user into the edit controls; the expiry date is clamped down to the picker's
		/// MaxDate.
		/// </summary>
		private void GetUser(TUser aUser)
		{
			editName.Text = aUser.UserName;
			editPassword.Text = aUser.Password;
			cbHandlePatientData.Checked = aUser.PatientDataPrivileges;
			cbRunControlSamples.Checked = aUser.ControlSamplesPrivileges;
			cbRunNormalSamples.Checked = aUser.NormalSamplesPrivileges;
			cbRunBatchSamples.Checked = aUser.BatchSamplesPrivileges;
			cbHandleEvents.Checked = aUser.EventPrivileges;
			cbSwitchReagentsAndCalibrator.Checked = aUser.SwitchReagentAndCalibratorPrivileges;
			cbAccountLocked.Checked = aUser.AccountLocked;
			cbAdministratorAccount.Checked = aUser.AdministratorPrivileges;
            cbHandleQA.Checked = aUser.QAPrivileges;
			if (dtExpireDate.MaxDate > aUser.ExpireDate)
				dtExpireDate.Value = aUser.ExpireDate;
			else
				dtExpireDate.Value = dtExpireDate.MaxDate;
		}
		
		/// <summary>
		/// Out-of-range indexes, including -1 for no selection, are ignored.
		/// </summary>
		private void GetUser(int index)
		{
			if (index < 0)
				return;
			if (index >= theUsers.Count)
				return; 
			GetUser((TUser)theUsers[index]);
		}
		
		/// <summary>
		/// Copies the edit controls back into aUser, including the name, so renames take effect
		/// here.
		/// </summary>
		private void SetUser(TUser aUser)
		{
					aUser.UserName = editName.Text;
					aUser.Password = editPassword.Text;
					aUser.PatientDataPrivileges = cbHandlePatientData.Checked;
					aUser.ControlSamplesPrivileges = cbRunControlSamples.Checked;
					aUser.NormalSamplesPrivileges = cbRunNormalSamples.Checked;
					aUser.BatchSamplesPrivileges = cbRunBatchSamples.Checked;
					aUser.EventPrivileges = cbHandleEvents.Checked;
					aUser.SwitchReagentAndCalibratorPrivileges = cbSwitchReagentsAndCalibrator.Checked;
					aUser.AccountLocked = cbAccountLocked.Checked;
					aUser.AdministratorPrivileges = cbAdministratorAccount.Checked;
					aUser.ExpireDate = dtExpireDate.Value;
                    aUser.QAPrivileges = cbHandleQA.Checked;
		}

		private void SetUser(int index)
		{
			if (index < 0)
				return;
			if (index >= theUsers.Count)
				return; 
			SetUser((TUser)theUsers[index]);
		}
		
		/// <summary>
		/// Index 0 opens the administrator settings panel, any higher index opens the user panel,
		/// and no selection hides both. Delete is only offered above index 0, so the administrator
		/// entry cannot be removed.
		/// </summary>
		private void lbUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            RecordActivity();
			btnDelete.Visible = lbUsers.SelectedIndex > 0;
			btnEdit.Enabled = true;
			if (lbUsers.SelectedIndex >= 0)
			{
				if (lbUsers.SelectedIndex == 0)
					GetAdministratorData();
					else	
				GetUser(lbUsers.SelectedIndex);
				pnlUser.Visible = lbUsers.SelectedIndex > 0;
				pnlAdministratorSettings.Visible = !pnlUser.Visible;
			}
			else
			{
				pnlUser.Visible = false;
				pnlAdministratorSettings.Visible = false;
				}
		}
		
		private void SetBackColorAdministratorSettings(Color aColor)
		{
			pnlAdministratorSettings.BackColor = aColor;
			pnlEnableCLIA.BackColor = aColor;
			cbEnableCLIAFunctionality.BackColor = aColor;
			lblAdministratorSettings.BackColor = aColor;
		}
		
		/// <summary>
		/// Switches the administrator panel between view and edit; in edit mode, list selection and
		/// the other action buttons are locked so the selection cannot change underneath the edit.
		/// </summary>
		private void SetAdministratorSettingsEdit(bool doEdit)
		{
			btnEdit.Visible = !doEdit;
			btnAdd.Visible = !doEdit;
			btnDelete.Visible = !doEdit && (lbUsers.SelectedIndex > 0);
			lbUsers.Enabled = !doEdit;
			pnlUser.Visible = false;
			pnlAdministratorSettings.Enabled = doEdit;
			btnAdministratorSettingsOK.Visible = pnlAdministratorSettings.Enabled;
			btnAdministratorSettingsCancel.Visible = pnlAdministratorSettings.Enabled;

			btnReportableRange.Enabled = !doEdit;
			btnControlLevels.Enabled = !doEdit;
			btnViewCLIALog.Enabled = !doEdit;
			btnDone.Enabled = !doEdit;
			if (doEdit)
				SetBackColorAdministratorSettings(Color.Yellow);
			else
				SetBackColorAdministratorSettings(Color.Silver);
		
		}
		
		private void SetEdit(bool doEdit)
		{
			SetEdit(doEdit, false);
		}

		/// <summary>
		/// Turns the user panel into edit mode (yellow, password shown in clear) or view mode
		/// (silver, masked). The name box is enabled only for a new user, so existing users cannot
		/// be renamed from the panel.
		/// </summary>
		private void SetEdit(bool doEdit, bool newPatient)
		{
			editName.Enabled = newPatient;
			btnEdit.Enabled = !doEdit || newPatient;
			btnEdit.Visible = !doEdit;
			btnAdd.Visible = !doEdit;
			btnDelete.Visible = !doEdit && (lbUsers.SelectedIndex > 0);
			lbUsers.Enabled = !doEdit;
			pnlUser.Visible = true;
			pnlUser.Enabled = doEdit;
			pnlUser.BringToFront();
			btnOK.Visible = pnlUser.Enabled;
			btnCancel.Visible = pnlUser.Enabled;
			
			btnReportableRange.Enabled = !doEdit;
			btnControlLevels.Enabled = !doEdit;
			btnViewCLIALog.Enabled = !doEdit;
			btnDone.Enabled = !doEdit;
			if (doEdit)
			{
				pnlUser.BackColor = Color.Yellow;
				editPassword.PasswordChar = (char)0;
			}
			else
			{
				pnlUser.BackColor = Color.Silver;
				editPassword.PasswordChar = '*';
				}
			if (newPatient)
			{
				editName.Focus();
			}
		}
		
		/// <summary>
		/// Reloads the selected user to discard any typed changes, then leaves edit mode.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			GetUser(lbUsers.SelectedIndex);
			SetEdit(false);
		}

		/// <summary>
		/// Compares the upper-cased name with every list entry; when editing an existing user the
		/// selected entry itself is skipped, so keeping your own name is allowed.
		/// </summary>
		private bool NameIsOccupied(string aName, bool newUser)
		{
			for (int i= 0;i < lbUsers.Items.Count;i++)
			{
				if (newUser)
				{
					if (	(string)(lbUsers.Items[i]) == aName.ToUpper())
					{
						return true;
					}
				}
				else
				if (i != lbUsers.SelectedIndex)
				{
					if (	(string)(lbUsers.Items[i]) == aName.ToUpper())
					{
						return true;
					}
				}

			}
			return false;
		}


		/// <summary>
		/// True only if s contains an ASCII digit, an ASCII lower-case letter and an ASCII
		/// upper-case letter; other characters are ignored. "Abc123" passes, "abc123" fails.
		/// </summary>
		private bool ContainsMixedCharacters(string s)
		{
			bool hasDigit = false;
			bool hasSmall = false;
			bool hasBig = false;
			foreach (char c in s)
				switch (c)
				{
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						hasDigit = true;
					break;
					default:
						if ((c >= 'A') && (c <= 'Z')) hasBig = true;
						else if ((c >= 'a') && (c <= 'z')) hasSmall = true;
					break;
				}
			return hasDigit && hasSmall && hasBig;
		}


		/// <summary>
		/// Checks the entry in order (name present, name unique, mixed characters, minimum length,
		/// non-empty password) and stops at the first failure with a message and focus on the
		/// field. It then appends or updates the user, saves the file and leaves edit mode.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{

            //means empty username .
			if (editName.Text == "")
			{
				FormYesNo.ShowDialog("Please fill in user name");
				editName.Focus();
				return;
			}

			if (NameIsOccupied(editName.Text, lastEditWasAnAddedUser))
			{
				FormYesNo.ShowDialog("User name must be unique");
				editName.Focus();
				return;
			}
			
            // Mixed characters are only enforced when empty passwords are not allowed, matching
            // the checkbox being hidden in that case.
            if ((AdministratorData.ForceMixedCharacters == true)
                && (AdministratorData.AllowEmptyPassword == false) && ContainsMixedCharacters(editPassword.Text) == false)
            {
                FormYesNo.ShowDialog("Password must contain mixed characters");
                editPassword.Focus();
                return;
            }

			if ((AdministratorData.MinimumLength > editPassword.Text.Length) && !AdministratorData.AllowEmptyPassword)
			{
				FormYesNo.ShowDialog(String.Format("Password must contain at least {0} characters", AdministratorData.MinimumLength));
				editPassword.Focus();
				return;
			}

			
			if ((!AdministratorData.AllowEmptyPassword) && (editPassword.Text == ""))
			{
				FormYesNo.ShowDialog("Password cannot be empty");
				editPassword.Focus();
				return;
			}
			
			if (lastEditWasAnAddedUser)
			{
				lastEditWasAnAddedUser = false;
				TUser aUser = new TUser("");
		
				SetUser(aUser);
		
				// Adds to both lists together and selects the new last entry, which reloads it
				// into the panel through SelectedIndexChanged.
				lbUsers.Items.Add(aUser.UserName);
				theUsers.Add(aUser);
				lbUsers.SelectedIndex = lbUsers.Items.Count-1;
			}
			else
			{
				SetUser(lbUsers.SelectedIndex);
			
				int j = lbUsers.SelectedIndex;
		
				// The list item is replaced rather than edited so the displayed text changes, and
				// the selection is restored afterwards.
				lbUsers.Items.RemoveAt(j);
				lbUsers.Items.Insert(j, editName.Text);
				lbUsers.SelectedIndex = j;

			}
			SaveUsers();
			
			SetEdit(false);
		}
		
		private void SetMiminumLengthEnabled(bool doEnable)
		{
			udMinimumLength.Enabled = doEnable;
		}

        private void SetForceMixedCharactersVisibility(bool visible)
        {
            cbForceMixedCharacters.Visible = visible;
        }
		
		/// <summary>
		/// Reloads the settings from storage and shows them; the minimum length and mixed-character
		/// controls are active only when empty passwords are disallowed.
		/// </summary>
		private void GetAdministratorData()
		{
			AdministratorData.LoadSettings();
			cbEnableCLIAFunctionality.Checked = AdministratorData.EnableCLIAFunctionality;
			udMinimumLength.Value = AdministratorData.MinimumLength;
			cbAllowEmptyPassword.Checked = AdministratorData.AllowEmptyPassword;
            cbForceMixedCharacters.Checked = AdministratorData.ForceMixedCharacters;
            cbAuthorizeAlways.Checked = AdministratorData.AuthorizeAlways;
            SetMiminumLengthEnabled(!cbAllowEmptyPassword.Checked);
            SetForceMixedCharactersVisibility(!cbAllowEmptyPassword.Checked);
		}
		
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (lbUsers.SelectedIndex == 0)
			{
				GetAdministratorData();
				SetAdministratorSettingsEdit(true);
				pnlAdministratorSettings.Visible = true;
			}
			else
			{
				lastEditWasAnAddedUser = false;
				SetEdit(true);
			}
		}

		/// <summary>
		/// The control-levels form is created once and reused.
		/// </summary>
		private void btnControlLevels_Click(object sender, System.EventArgs e)
		{
			if (theFormControlLevels == null)
				theFormControlLevels = new FormControlLevels(this);
			NeedUpdate = true;
			theFormControlLevels.DoShow(true);
			}

		/// <summary>
		/// Prefills a new user with normal-sample rights only and an expiry one year from now;
		/// nothing is added to the lists until OK.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			TUser aUser = new TUser("");
			aUser.ExpireDate = DateTime.Now.AddYears(1);
					aUser.AdministratorPrivileges = false;
					aUser.BatchSamplesPrivileges = false;
					aUser.ControlSamplesPrivileges = false;
					aUser.NormalSamplesPrivileges = true;
					aUser.EventPrivileges = false;
					aUser.SwitchReagentAndCalibratorPrivileges = false;
			aUser.AccountLocked = false;

			GetUser(aUser);
			SetEdit(true, true);
			lastEditWasAnAddedUser = true;

		}

		/// <summary>
		/// Index 0 is refused, so the administrator entry is never deleted; after removal the file
		/// is saved and the last user is selected.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lbUsers.SelectedIndex <= 0)
				return;
			
			string userSelected = lbUsers.SelectedItem.ToString();
			if (FormYesNo.ShowDialog(string.Format("Really want to remove user {0}", userSelected), "Remove user", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
			{
				int index = lbUsers.SelectedIndex;
			
				theUsers.RemoveAt(index);
				lbUsers.Items.RemoveAt(index);

				SaveUsers();
				
				SetEdit(false);
				
				SelectLastUser();
			}
		}

		private void pnlUser_Click(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = false;
			btnCancel.Focus();
		}

		/// <summary>
		/// Looks up the upper-cased name and returns at the first match. A wrong password gives
		/// aurPasswordOld, a locked account ausAccountLocked, an expiry date in the past
		/// ausPasswordOld, and a missing privilege for ac ausPrivilegesOld. An unknown name also
		/// gives ausPrivilegesOld. Printing, copy and database categories accept either
		/// patient-data or administrator rights.
		/// </summary>
		public AuthorizeResult Authorize(AuthorizeCathegory ac, string userName, string password)
		{
			foreach (TUser tUser in theUsers)
			{
				if (tUser.UserName.ToString() == userName.ToUpper())
				{
					if (tUser.Password == password)
					{
						if (tUser.AccountLocked)
						{
							return AuthorizeResult.ausAccountLocked;
						}
						if (tUser.ExpireDate < DateTime.Now)
						{
							return AuthorizeResult.ausPasswordOld;
						}

						switch(ac)
						{
                            case AuthorizeCathegory.AccessQualityAssuranceApplication:
                                if (tUser.QAPrivileges)
                                {
                                    return AuthorizeResult.aurAuthorizeOK;
                                }
                                break;
 							case AuthorizeCathegory.AccessControlSettingsApplication:
								if (tUser.ControlSamplesPrivileges)
								{
									return AuthorizeResult.aurAuthorizeOK;
								}
							break;
 							case AuthorizeCathegory.NormalSamplesRunApplication:
								if (tUser.NormalSamplesPrivileges)
								{
									return AuthorizeResult.aurAuthorizeOK;
								}
							break;
 							case AuthorizeCathegory.BatchSamplesRunApplication:
								if (tUser.BatchSamplesPrivileges)
								{
									return AuthorizeResult.aurAuthorizeOK;
								}
							break;
 							case AuthorizeCathegory.ChangeAnalyserOnlineOrOfflineApplication:
 							case AuthorizeCathegory.CarriageActionReagentCalibrators:
								if (tUser.SwitchReagentAndCalibratorPrivileges)
								{
									return AuthorizeResult.aurAuthorizeOK;
								}
							break;
 							case AuthorizeCathegory.AccessEventsSettingsApplication:
 							case AuthorizeCathegory.CarriageActionWarning:
 							case AuthorizeCathegory.CarriageActionError:
								if (tUser.EventPrivileges)
								{
									return AuthorizeResult.aurAuthorizeOK;
								}
							break;
							case AuthorizeCathegory.AccessPrintingApplication:
 							case AuthorizeCathegory.AccessSamplePrintingApplication:
 							case AuthorizeCathegory.CopyApplication:
 							case AuthorizeCathegory.DataBaseApplication:
								if (tUser.PatientDataPrivileges || tUser.AdministratorPrivileges)
								{
									return AuthorizeResult.aurAuthorizeOK;
								}
							break;
							case AuthorizeCathegory.Administrator:
 							case AuthorizeCathegory.ChangeExternalStatusApplication:
								if (tUser.AdministratorPrivileges)
								{
									AdministratorName = userName;
									return AuthorizeResult.aurAuthorizeOK;
								}
							break;
						} // switch
						return AuthorizeResult.ausPrivilegesOld;
					}
					return AuthorizeResult.aurPasswordOld;
				}
			}
			return AuthorizeResult.ausPrivilegesOld;
		}

		/// <summary>
		/// Granting control samples also grants normal samples.
		/// </summary>
		private void cbRunControlSamples_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (cbRunControlSamples.Checked)
				cbRunNormalSamples.Checked = true;
		}

		/// <summary>
		/// Removing normal samples also removes control samples, so control rights never exist
		/// without normal rights.
		/// </summary>
		private void cbRunNormalSamples_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!cbRunNormalSamples.Checked)
				cbRunControlSamples.Checked = false;
		}
		
		/// <summary>
		/// Skipped while the administrator panel is showing, so the settings view is not replaced
		/// by a user selection.
		/// </summary>
		private void SelectLastUser()
		{
			if (!pnlAdministratorSettings.Visible)
				if (lbUsers.Items.Count > 0)
					lbUsers.SelectedIndex = lbUsers.Items.Count - 1;
		}

		private void FormCLIA_GotFocus(object sender, System.EventArgs e)
		{
			if (firstTime)
			{
				firstTime = false;
				this.Hide();
			}
		}

		private void EnableOKAndCancelButtons(bool enable)
		{
			btnOK.Enabled = enable;
			btnCancel.Enabled = enable;
		}
		
		private void dtExpireDate_DropDown(object sender, System.EventArgs e)
		{
			EnableOKAndCancelButtons(false);
		}

		private void dtExpireDate_CloseUp(object sender, System.EventArgs e)
		{
			EnableOKAndCancelButtons(true);
		}

		private void cbAllowEmptyPassword_CheckStateChanged(object sender, System.EventArgs e)
		{
			SetMiminumLengthEnabled(!cbAllowEmptyPassword.Checked);
			SetForceMixedCharactersVisibility(!cbAllowEmptyPassword.Checked);
		}

		/// <summary>
		/// Only changes the controls; nothing is stored until the settings OK button is pressed.
		/// </summary>
		private void btnResetToDefaults_Click(object sender, System.EventArgs e)
		{
			udMinimumLength.Value = 6;
			cbAllowEmptyPassword.Checked = false;
			cbForceMixedCharacters.Checked = true;
			cbEnableCLIAFunctionality.Checked = true;
            cbAuthorizeAlways.Checked = false;
		}
		
		private void CloseAdministratorSettings()
		{
			SetAdministratorSettingsEdit(false);
		}
		
		/// <summary>
		/// Stores the panel values, persists them and notifies the host of the enabled state before
		/// leaving edit mode.
		/// </summary>
		private void btnAdministratorSettingsOK_Click(object sender, System.EventArgs e)
		{
			// Save data
			AdministratorData.EnableCLIAFunctionality = cbEnableCLIAFunctionality.Checked;
			AdministratorData.MinimumLength = (int)udMinimumLength.Value;
			AdministratorData.AllowEmptyPassword = cbAllowEmptyPassword.Checked;
            AdministratorData.ForceMixedCharacters = cbForceMixedCharacters.Checked;
            AdministratorData.AuthorizeAlways = cbAuthorizeAlways.Checked;

			AdministratorData.SaveSettings();

			SendCLIAIsActive();
			
			CloseAdministratorSettings();
		}
		#endregion


		public void RecordActivity()
        {
            RecordActivity(false);
        }

        /// <summary>
        /// With checkTimer true, activity is recorded only if the timer is already running, so such
        /// a call never starts a session on its own. Otherwise it resets lastActivity, refills the
        /// progress bar to 302 (WAIT_BEFORE_DONE + 2) and starts the timer.
        /// </summary>
        public void RecordActivity(bool checkTimer)
        {
            if (checkTimer)
            {
                if (!theTimer.Enabled)
                {
                    return;
                }
            }

            lastActivity = DateTime.Now;

            progBarDone.Maximum = WAIT_BEFORE_DONE + 2;

            progBarDone.Value = progBarDone.Maximum;

            theTimer.Enabled = true;
            
        }
        
        /// <summary>
        /// Each one-second tick moves the bar down by one. Once more than 300 seconds have passed
        /// since lastActivity, it cancels any open settings or user edit, cancels or closes the
        /// child forms, and calls Done.
        /// </summary>
        private void theTimer_Tick(object sender, EventArgs e)
		{
			if (progBarDone.Value > 0)
                progBarDone.Value--;

            if (DateTime.Now > lastActivity.AddSeconds(WAIT_BEFORE_DONE))
			{
                if (pnlAdministratorSettings.Visible)
                {
                    btnAdministratorSettingsCancel_Click(sender, e);
                }

				if (pnlUser.Visible)
					btnCancel_Click(sender, e);

				if (theAuthorizeForm != null)
				{
					// On timeout, these categories call DoCancel(false) and every other category
					// calls DoCancel(true).
					switch (authorizeCathegory)
					{
                        case AuthorizeCathegory.AccessPrintingApplication:
                        case AuthorizeCathegory.AccessQualityAssuranceApplication:
                        case AuthorizeCathegory.AccessSamplePrintingApplication:
                        case AuthorizeCathegory.CopyApplication:
                        case AuthorizeCathegory.DataBaseApplication:
                        case AuthorizeCathegory.ChangeExternalStatusApplication:
                        case AuthorizeCathegory.Administrator:
							theAuthorizeForm.DoCancel(false);
							break;
						default:
							theAuthorizeForm.DoCancel(true);
							break;
					}
				}
			
				if (theFormControlLevels != null)
					theFormControlLevels.DoClose();
				
				if (theLoginForm != null)
					theLoginForm.DoCancel();

				if (theFormRegisterLotAndExpireDate != null)
					theFormRegisterLotAndExpireDate.DoClose();

                Done();
            }
		}

		private void Click_RecordActivity(object sender, System.EventArgs e)
		{
			RecordActivity();
		}

		/// <summary>
		/// The panel is closed first and the stored settings are reloaded afterwards, so any
		/// unsaved edits are discarded.
		/// </summary>
		private void btnAdministratorSettingsCancel_Click(object sender, System.EventArgs e)
		{
			CloseAdministratorSettings();
			GetAdministratorData();
		}

		private void MouseDown_RecordActivity(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			RecordActivity();
		}

		private void KeyDown_RecordActivity(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			RecordActivity();
		}

		private void udMinimumLength_TextChanged(object sender, System.EventArgs e)
		{
			RecordActivity();
		}

		private void btnReportableRange_Click(object sender, System.EventArgs e)
		{
			if (theFormReportableRanges == null)
				theFormReportableRanges = new FormReportableRanges(this);
			theFormReportableRanges.Show(true);

		}

		private void dtExpireDate_GotFocus(object sender, System.EventArgs e)
		{
			// Places the input panel to the left of the date picker, at the picker's top, by
			// subtracting the panel width from the picker's screen x position.
			OS_Access.MoveSIPWindow(inputPanel1, Left + pnlUser.Left + dtExpireDate.Left - inputPanel1.Bounds.Width, Top+pnlUser.Top+dtExpireDate.Top);
			inputPanel1.Enabled = true;
		}

		private void dtExpireDate_LostFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = false;
		}
	}
}
