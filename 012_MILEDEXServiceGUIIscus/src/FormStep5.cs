/*
 * A final service-step screen with four task panels: submit result, print report, reset service
 * and back up database. Each task asks the user to confirm, passes the work to the view controller
 * or the model, then turns its panel silver to mark it done. A shutdown panel runs a rack
 * transport sequence: its buttons request a transport mode from the controller and show a wait
 * label, and DisplayRunInfo, given the transport result, then decides which of the three buttons
 * are enabled and visible. Panel enabling follows the model's enabledServiceGroups flags, which
 * are read at load and whenever the model raises OnUpdateEnabledServiceGroups.
 */
#region Using

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MILEDEX.Common;
using MILEDEX.Common.GUI;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.ViewLibrary.Enumerations;

#endregion

namespace MILEDEX.ServiceGUI_Iscus
{
	public class FormStep5 : Form
	{
		#region Field and Property definition

		/// <summary>
		/// Fixed path on the device; this form only checks whether the file exists and never writes
		/// it.
		/// </summary>
		private const string DB_BACKUP_FULL_FILENAME = "\\NAND Store\\MCU\\IscusDB.bak";
		private System.Windows.Forms.Panel panel14;
		private MILEDEX.WinCEControls.ColoredButton btnCancelShutdown;
		private MILEDEX.WinCEControls.ColoredButton btnShutDown2;
		private MILEDEX.WinCEControls.ColoredButton btnShutDown1;
		private System.Windows.Forms.Label lblPleaseWait;
		private System.Windows.Forms.Label lblRemoveStuff;
		private System.Windows.Forms.Panel panelBackupDB;
		private System.Windows.Forms.Label lblDatabaseHasBeenBackedUp;
		private System.Windows.Forms.Label label45;
		private MILEDEX.WinCEControls.ColoredButton btnBackupDB;
		private System.Windows.Forms.Panel panelResetService;
		private System.Windows.Forms.Label lblLatestService;
		private System.Windows.Forms.Label label33;
		private MILEDEX.WinCEControls.ColoredButton _btnResetService;
		private System.Windows.Forms.Panel panelPrintResult;
		private System.Windows.Forms.Label label16;
		private MILEDEX.WinCEControls.ColoredButton btnPrintReport;
		private System.Windows.Forms.Panel panelSubmitResult;
		private MILEDEX.WinCEControls.ColoredButton _btnSubmitResult;
		private MILEDEX.WinCEControls.ColoredButton btnPrintAll;
		private System.Windows.Forms.CheckBox chkStartServiceGuiAgain;
		private System.Windows.Forms.Label label6;
		private IViewController theIViewController;
		private Model_ServiceGUI theModel;

		#endregion

		#region Constructor

		public FormStep5(IViewController aIViewController, Model_ServiceGUI aModel)
		{
			InitializeComponent();
			theIViewController = aIViewController;
			theModel = aModel;
			// The form is registered with the model before the event subscription, so both are in
			// place before Load runs.
			theModel.FormCreated(this);
			theModel.OnUpdateEnabledServiceGroups += new Model_ServiceGUI.SimpleEventHandler(UpdateEnabledServiceGroups); 
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel14 = new System.Windows.Forms.Panel();
			this.btnCancelShutdown = new MILEDEX.WinCEControls.ColoredButton();
			this.btnShutDown2 = new MILEDEX.WinCEControls.ColoredButton();
			this.btnShutDown1 = new MILEDEX.WinCEControls.ColoredButton();
			this.lblPleaseWait = new System.Windows.Forms.Label();
			this.lblRemoveStuff = new System.Windows.Forms.Label();
			this.panelBackupDB = new System.Windows.Forms.Panel();
			this.lblDatabaseHasBeenBackedUp = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.btnBackupDB = new MILEDEX.WinCEControls.ColoredButton();
			this.panelResetService = new System.Windows.Forms.Panel();
			this.lblLatestService = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this._btnResetService = new MILEDEX.WinCEControls.ColoredButton();
			this.panelPrintResult = new System.Windows.Forms.Panel();
			this.label16 = new System.Windows.Forms.Label();
			this.btnPrintReport = new MILEDEX.WinCEControls.ColoredButton();
			this.panelSubmitResult = new System.Windows.Forms.Panel();
			this._btnSubmitResult = new MILEDEX.WinCEControls.ColoredButton();
			this.label6 = new System.Windows.Forms.Label();
			this.btnPrintAll = new MILEDEX.WinCEControls.ColoredButton();
			this.chkStartServiceGuiAgain = new System.Windows.Forms.CheckBox();
			// 
			// panel14
			// 
			this.panel14.BackColor = System.Drawing.Color.MidnightBlue;
			this.panel14.Controls.Add(this.btnCancelShutdown);
			this.panel14.Controls.Add(this.btnShutDown2);
			this.panel14.Controls.Add(this.btnShutDown1);
			this.panel14.Controls.Add(this.lblPleaseWait);
			this.panel14.Controls.Add(this.lblRemoveStuff);
			this.panel14.Location = new System.Drawing.Point(249, 168);
			this.panel14.Size = new System.Drawing.Size(264, 144);
			// 
			// btnCancelShutdown
			// 
			this.btnCancelShutdown.BackColor = System.Drawing.Color.CadetBlue;
			this.btnCancelShutdown.BackColorControl = null;
			this.btnCancelShutdown.Blink = 0;
			this.btnCancelShutdown.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnCancelShutdown.Enabled = false;
			this.btnCancelShutdown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnCancelShutdown.LastControl = null;
			this.btnCancelShutdown.Location = new System.Drawing.Point(144, 96);
			this.btnCancelShutdown.MultipleLines = false;
			this.btnCancelShutdown.NextControl = null;
			this.btnCancelShutdown.NormalImage = null;
			this.btnCancelShutdown.PressedImage = null;
			this.btnCancelShutdown.RepeatKey = false;
			this.btnCancelShutdown.Size = new System.Drawing.Size(104, 32);
			this.btnCancelShutdown.Text = "Cancel";
			this.btnCancelShutdown.Transparent = false;
			this.btnCancelShutdown.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnCancelShutdown.Click += new System.EventHandler(this.btnCancelShutdown_Click);
			// 
			// btnShutDown2
			// 
			this.btnShutDown2.BackColor = System.Drawing.Color.CadetBlue;
			this.btnShutDown2.BackColorControl = null;
			this.btnShutDown2.Blink = 0;
			this.btnShutDown2.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnShutDown2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnShutDown2.LastControl = null;
			this.btnShutDown2.Location = new System.Drawing.Point(16, 96);
			this.btnShutDown2.MultipleLines = false;
			this.btnShutDown2.NextControl = null;
			this.btnShutDown2.NormalImage = null;
			this.btnShutDown2.PressedImage = null;
			this.btnShutDown2.RepeatKey = false;
			this.btnShutDown2.Size = new System.Drawing.Size(104, 32);
			this.btnShutDown2.Text = "Lock";
			this.btnShutDown2.Transparent = false;
			this.btnShutDown2.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnShutDown2.Click += new System.EventHandler(this.btnShutDown2_Click);
			// 
			// btnShutDown1
			// 
			this.btnShutDown1.BackColor = System.Drawing.Color.CadetBlue;
			this.btnShutDown1.BackColorControl = null;
			this.btnShutDown1.Blink = 0;
			this.btnShutDown1.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnShutDown1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnShutDown1.LastControl = null;
			this.btnShutDown1.Location = new System.Drawing.Point(16, 8);
			this.btnShutDown1.MultipleLines = false;
			this.btnShutDown1.NextControl = null;
			this.btnShutDown1.NormalImage = null;
			this.btnShutDown1.PressedImage = null;
			this.btnShutDown1.RepeatKey = false;
			this.btnShutDown1.Size = new System.Drawing.Size(104, 32);
			this.btnShutDown1.Text = "Shut Down";
			this.btnShutDown1.Transparent = false;
			this.btnShutDown1.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnShutDown1.Click += new System.EventHandler(this.btnShutDown1_Click);
			// 
			// lblPleaseWait
			// 
			this.lblPleaseWait.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblPleaseWait.Location = new System.Drawing.Point(136, 16);
			this.lblPleaseWait.Size = new System.Drawing.Size(200, 32);
			this.lblPleaseWait.Text = "Please Wait...";
			this.lblPleaseWait.Visible = false;
			// 
			// lblRemoveStuff
			// 
			this.lblRemoveStuff.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblRemoveStuff.Location = new System.Drawing.Point(16, 48);
			this.lblRemoveStuff.Size = new System.Drawing.Size(200, 48);
			this.lblRemoveStuff.Text = "Remove Reagents, vials and bottles";
			this.lblRemoveStuff.Visible = false;
			// 
			// panelBackupDB
			// 
			this.panelBackupDB.BackColor = System.Drawing.Color.Moccasin;
			this.panelBackupDB.Controls.Add(this.lblDatabaseHasBeenBackedUp);
			this.panelBackupDB.Controls.Add(this.label45);
			this.panelBackupDB.Controls.Add(this.btnBackupDB);
			this.panelBackupDB.Location = new System.Drawing.Point(9, 168);
			this.panelBackupDB.Size = new System.Drawing.Size(232, 144);
			// 
			// lblDatabaseHasBeenBackedUp
			// 
			this.lblDatabaseHasBeenBackedUp.Location = new System.Drawing.Point(8, 64);
			this.lblDatabaseHasBeenBackedUp.Size = new System.Drawing.Size(192, 24);
			this.lblDatabaseHasBeenBackedUp.Text = "Backup does NOT exist";
			// 
			// label45
			// 
			this.label45.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label45.Location = new System.Drawing.Point(8, 8);
			this.label45.Size = new System.Drawing.Size(192, 64);
			this.label45.Text = "17. Backup database (on next start-up)";
			// 
			// btnBackupDB
			// 
			this.btnBackupDB.BackColor = System.Drawing.Color.CadetBlue;
			this.btnBackupDB.BackColorControl = null;
			this.btnBackupDB.Blink = 0;
			this.btnBackupDB.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnBackupDB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnBackupDB.LastControl = null;
			this.btnBackupDB.Location = new System.Drawing.Point(16, 96);
			this.btnBackupDB.MultipleLines = false;
			this.btnBackupDB.NextControl = null;
			this.btnBackupDB.NormalImage = null;
			this.btnBackupDB.PressedImage = null;
			this.btnBackupDB.RepeatKey = false;
			this.btnBackupDB.Size = new System.Drawing.Size(184, 32);
			this.btnBackupDB.Text = "Backup DB";
			this.btnBackupDB.Transparent = false;
			this.btnBackupDB.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnBackupDB.Click += new System.EventHandler(this.btnBackupDB_Click);
			// 
			// panelResetService
			// 
			this.panelResetService.BackColor = System.Drawing.Color.Moccasin;
			this.panelResetService.Controls.Add(this.lblLatestService);
			this.panelResetService.Controls.Add(this.label33);
			this.panelResetService.Controls.Add(this._btnResetService);
			this.panelResetService.Location = new System.Drawing.Point(521, 8);
			this.panelResetService.Size = new System.Drawing.Size(256, 144);
			// 
			// lblLatestService
			// 
			this.lblLatestService.Location = new System.Drawing.Point(8, 72);
			this.lblLatestService.Size = new System.Drawing.Size(232, 20);
			this.lblLatestService.Text = "Latest: 2003-01-01";
			// 
			// label33
			// 
			this.label33.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label33.Location = new System.Drawing.Point(8, 8);
			this.label33.Size = new System.Drawing.Size(240, 64);
			this.label33.Text = "16. Reset service flag. (Sets service to current date-time.)";
			// 
			// _btnResetService
			// 
			this._btnResetService.BackColor = System.Drawing.Color.CadetBlue;
			this._btnResetService.BackColorControl = null;
			this._btnResetService.Blink = 0;
			this._btnResetService.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this._btnResetService.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this._btnResetService.LastControl = null;
			this._btnResetService.Location = new System.Drawing.Point(32, 96);
			this._btnResetService.MultipleLines = false;
			this._btnResetService.NextControl = null;
			this._btnResetService.NormalImage = null;
			this._btnResetService.PressedImage = null;
			this._btnResetService.RepeatKey = false;
			this._btnResetService.Size = new System.Drawing.Size(184, 32);
			this._btnResetService.Text = "Service Performed";
			this._btnResetService.Transparent = false;
			this._btnResetService.Type = MILEDEX.WinCEControls.KeyType.None;
			this._btnResetService.Click += new System.EventHandler(this._btnResetService_Click);
			// 
			// panelPrintResult
			// 
			this.panelPrintResult.BackColor = System.Drawing.Color.Moccasin;
			this.panelPrintResult.Controls.Add(this.label16);
			this.panelPrintResult.Controls.Add(this.btnPrintReport);
			this.panelPrintResult.Location = new System.Drawing.Point(249, 8);
			this.panelPrintResult.Size = new System.Drawing.Size(264, 144);
			// 
			// label16
			// 
			this.label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label16.Location = new System.Drawing.Point(8, 8);
			this.label16.Size = new System.Drawing.Size(248, 64);
			this.label16.Text = "15. Print report on the printer";
			// 
			// btnPrintReport
			// 
			this.btnPrintReport.BackColor = System.Drawing.Color.CadetBlue;
			this.btnPrintReport.BackColorControl = null;
			this.btnPrintReport.Blink = 0;
			this.btnPrintReport.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnPrintReport.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnPrintReport.LastControl = null;
			this.btnPrintReport.Location = new System.Drawing.Point(48, 96);
			this.btnPrintReport.MultipleLines = false;
			this.btnPrintReport.NextControl = null;
			this.btnPrintReport.NormalImage = null;
			this.btnPrintReport.PressedImage = null;
			this.btnPrintReport.RepeatKey = false;
			this.btnPrintReport.Size = new System.Drawing.Size(152, 32);
			this.btnPrintReport.Text = "Print Report";
			this.btnPrintReport.Transparent = false;
			this.btnPrintReport.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnPrintReport.Click += new System.EventHandler(this.btnPrintReport_Click);
			// 
			// panelSubmitResult
			// 
			this.panelSubmitResult.BackColor = System.Drawing.Color.Moccasin;
			this.panelSubmitResult.Controls.Add(this._btnSubmitResult);
			this.panelSubmitResult.Controls.Add(this.label6);
			this.panelSubmitResult.Location = new System.Drawing.Point(9, 8);
			this.panelSubmitResult.Size = new System.Drawing.Size(232, 144);
			// 
			// _btnSubmitResult
			// 
			this._btnSubmitResult.BackColor = System.Drawing.Color.CadetBlue;
			this._btnSubmitResult.BackColorControl = null;
			this._btnSubmitResult.Blink = 0;
			this._btnSubmitResult.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this._btnSubmitResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this._btnSubmitResult.LastControl = null;
			this._btnSubmitResult.Location = new System.Drawing.Point(16, 96);
			this._btnSubmitResult.MultipleLines = false;
			this._btnSubmitResult.NextControl = null;
			this._btnSubmitResult.NormalImage = null;
			this._btnSubmitResult.PressedImage = null;
			this._btnSubmitResult.RepeatKey = false;
			this._btnSubmitResult.Size = new System.Drawing.Size(144, 32);
			this._btnSubmitResult.Text = "Submit Result";
			this._btnSubmitResult.Transparent = false;
			this._btnSubmitResult.Type = MILEDEX.WinCEControls.KeyType.None;
			this._btnSubmitResult.Click += new System.EventHandler(this._btnSubmitResult_Click);

			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label6.Location = new System.Drawing.Point(8, 8);
			this.label6.Size = new System.Drawing.Size(216, 64);
			this.label6.Text = "14. Send the result to Fabrikam database (intranet)";
			// 
			// btnPrintAll
			// 
			this.btnPrintAll.BackColor = System.Drawing.Color.CadetBlue;
			this.btnPrintAll.BackColorControl = null;
			this.btnPrintAll.Blink = 0;
			this.btnPrintAll.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnPrintAll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.btnPrintAll.LastControl = null;
			this.btnPrintAll.Location = new System.Drawing.Point(584, 176);
			this.btnPrintAll.MultipleLines = false;
			this.btnPrintAll.NextControl = null;
			this.btnPrintAll.NormalImage = null;
			this.btnPrintAll.PressedImage = null;
			this.btnPrintAll.RepeatKey = false;
			this.btnPrintAll.Size = new System.Drawing.Size(152, 40);
			this.btnPrintAll.Text = "Print All Reports";
			this.btnPrintAll.Transparent = false;
			this.btnPrintAll.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnPrintAll.Visible = false;
			this.btnPrintAll.Click += new System.EventHandler(this.btnPrintAll_Click);
			// 
			// chkStartServiceGuiAgain
			// 
			this.chkStartServiceGuiAgain.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.chkStartServiceGuiAgain.Location = new System.Drawing.Point(256, 320);
			this.chkStartServiceGuiAgain.Size = new System.Drawing.Size(256, 32);
			this.chkStartServiceGuiAgain.Text = "Start Service GUI Once Again";
			this.chkStartServiceGuiAgain.CheckStateChanged += new System.EventHandler(this.chkStartServiceGuiAgain_CheckStateChanged);
			// 
			// FormStep5
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.ClientSize = new System.Drawing.Size(786, 503);
			this.ControlBox = false;
			this.Controls.Add(this.chkStartServiceGuiAgain);
			this.Controls.Add(this.btnPrintAll);
			this.Controls.Add(this.panel14);
			this.Controls.Add(this.panelBackupDB);
			this.Controls.Add(this.panelResetService);
			this.Controls.Add(this.panelPrintResult);
			this.Controls.Add(this.panelSubmitResult);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "FormStep5";
			this.Load += new System.EventHandler(this.FormStep5_Load);
		}
		#endregion

		#region Response methods

		#region UpdateLatestService

		/// <summary>
		/// DateTime.Parse throws on null or unparseable text, and the catch then shows dashes; a
		/// parsed value is shown as its short date only, dropping the time of day.
		/// </summary>
		private void UpdateLatestService()
		{
			string tmpLatestServiceDateTime = theIViewController.GetMachineParameter(MachineParameter.LastService);
			try
			{
				lblLatestService.Text = String.Format("Latest: {0}", DateTime.Parse(tmpLatestServiceDateTime).ToShortDateString());
			}
			catch
			{
				lblLatestService.Text = "Latest: ---";
			}
		}

		#endregion

		#region UpdateDBBackuped

		/// <summary>
		/// Checked once at load; requesting a backup does not refresh this label, since the backup
		/// only happens at the next start-up.
		/// </summary>
		private void UpdateDBBackuped()
		{
			if (File.Exists(DB_BACKUP_FULL_FILENAME))
			{
				lblDatabaseHasBeenBackedUp.Text = "Backup exists";
			}
			else
			{
				lblDatabaseHasBeenBackedUp.Text = "Backup does NOT exist";
			}
		}

		#endregion

		#region UpdateEnabledServiceGroups

		/// <summary>
		/// Index 0 gates the submit panel and index 1 the reset-service panel; the print and backup
		/// panels are never disabled here. The Print All button becomes visible whenever this runs,
		/// including the first time at load.
		/// </summary>
		private void UpdateEnabledServiceGroups()
		{
			this.panelSubmitResult.Enabled = this.theModel.enabledServiceGroups[0];
			this.btnPrintAll.Visible = true;
			this.panelResetService.Enabled = this.theModel.enabledServiceGroups[1];
		}

		#endregion

		#region DisplayRunInfo

		/// <summary>
		/// Error results: a failed LoadRack behaves like pressing Cancel, sending the positioner
		/// right. A failed UnLoadRack or positioner move restores the Lock/Cancel state so the user
		/// can retry. The return keeps an error from also being handled as a normal result below.
		/// </summary>
		internal void DisplayRunInfo(RunInfo theRunInfo)
		{
			if (theRunInfo is TransportModeErrorRI)
			{
				TransportModeEnum tmpTransportMode = ((TransportModeErrorRI)theRunInfo).transportMode;
				switch (tmpTransportMode)
				{
					case TransportModeEnum.LoadRack:
						btnCancelShutdown_Click(null, null);
						break;
					case TransportModeEnum.UnLoadRack:
					case TransportModeEnum.eTransportMovePositionerRight:
						this.btnShutDown1.Enabled = false;
						this.btnShutDown1.Visible = false;
						this.btnShutDown2.Enabled = true;
						this.btnShutDown2.Visible = true;
						this.btnCancelShutdown.Enabled = true;
						this.btnCancelShutdown.Visible = true;
						this.lblRemoveStuff.Visible = true;
						this.lblPleaseWait.Visible = false;
						break;
					default:
						break;
				}
				return;
			}
			if (theRunInfo is TransportModeRI)
			{
				TransportModeEnum tmpTransportMode = ((TransportModeRI)theRunInfo).transportMode;
				// Success results: after UnLoadRack all three buttons stay disabled, ending the
				// sequence. After LoadRack, Lock and Cancel are enabled with the reminder to
				// remove items. After the positioner moves right, only Shut Down is enabled again.
				switch (tmpTransportMode)
				{
					case TransportModeEnum.UnLoadRack:
						this.btnShutDown1.Enabled = false;
						this.btnShutDown2.Enabled = false;
						this.btnCancelShutdown.Enabled = false;
						this.lblPleaseWait.Visible = false;
						break;
					case TransportModeEnum.LoadRack:
						this.btnShutDown1.Enabled = false;
						this.btnShutDown2.Enabled = true;
						this.btnCancelShutdown.Enabled = true;
						this.lblRemoveStuff.Visible = true;
						this.lblPleaseWait.Visible = false;
						break;
					case TransportModeEnum.eTransportMovePositionerRight:
						this.btnShutDown1.Enabled = true;
						this.btnShutDown2.Enabled = false;
						this.btnCancelShutdown.Enabled = false;
						this.lblRemoveStuff.Visible = false;
						this.lblPleaseWait.Visible = false;
						break;
					default:
						break;
				}
			}
		}

		#endregion

		#endregion

		#region Event Handling

		#region Enter Result

		private void _btnSubmitResult_Click(object sender, System.EventArgs e)
		{
			// A non-null status form means a send is already in progress, so a second quick tap
			// does nothing.
			if (theModel.theFormStatus != null) return; // Don't click twice fast.
			DialogResult aResult;
			aResult = FormYesNo.ShowDialog("Do you want to copy the database to Fabrikam's internal database?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
			if (aResult != DialogResult.Yes) return;
			// The status form is created first so that its cancel handler is wired before the send
			// starts.
			theModel.theFormStatus = new MILEDEX.ServiceGUI_Iscus.FormStatus(0, new EventHandler(theModel.SendDatabaseToServerCancel));
			theModel.theFormStatus.Show();
			theModel.theFormStatus.Text = "Submitting Result";
			// Update paints the status form at once, before StartSendDatabaseToServer runs on this
			// thread.
			theModel.theFormStatus.Update();
			try
			{
				theModel.StartSendDatabaseToServer();
				panelSubmitResult.BackColor = System.Drawing.Color.Silver;
			}
			catch (Exception anException)
			{
				MessageBox.Show(String.Format("Error message: {0}", anException.ToString()), "Error when sending database");
				theModel.EndSendDatabaseToServer(null, null);
			}
		}

		#endregion

		#region Print Production Tests

		private void btnPrintReport_Click(object sender, System.EventArgs e)
		{
			ArrayList tmpPrintStrings = theModel.PrintProductionTests(true);
			string tmpFilename = Model_ServiceGUI.PrintStringsToFile(tmpPrintStrings, LogMaster.PRODLOG_FILENAME);
			// An empty filename means saving failed; the warning is shown but the print decision
			// below still runs.
			if (tmpFilename == "")
			{
				MessageBox.Show("File not saved, please retry");
			}
			// If the printer's doPrint is true, the user is always asked. If it is false, the user
			// is asked only when PrinterAskBeforePrinting is set; otherwise the answer stays No.
			// The default button is No. Any No shows log 4 instead of printing.
			DialogResult aResult = DialogResult.Yes;
            if (!Model_ServiceGUI.thePrinter.doPrint) aResult = DialogResult.No;
			if (aResult.Equals(DialogResult.Yes) || IscusParameters.PrinterAskBeforePrinting)
			{
				aResult = MessageBox.Show("Print strings to printer (Y/N)",
					"Printer question",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2);
			}
			if (aResult == DialogResult.Yes) Model_ServiceGUI.PrintStringsToPrinter(tmpPrintStrings);
			else theModel.ViewLogFile(4);
			// The panel is marked done whether the report was printed or only viewed.
			panelPrintResult.BackColor = System.Drawing.Color.Silver;
		}

		#endregion

		#region Reset service

		private void _btnResetService_Click(object sender, System.EventArgs e)
		{
			DialogResult aResult = FormYesNo.ShowDialog("Do you want to reset the service interval?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
			if (aResult != DialogResult.Yes) return;
			theIViewController.ResetServiceWarning();
			panelResetService.BackColor = System.Drawing.Color.Silver;
			// UpdateLatestService rereads the parameter so the label shows the date written by the
			// reset.
			UpdateLatestService();
		}

		#endregion

		#region Database backup

		private void btnBackupDB_Click(object sender, System.EventArgs e)
		{
			DialogResult aResult = FormYesNo.ShowDialog("Do you want to backup the database on next start-up?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
			if (aResult != DialogResult.Yes) return;
			theIViewController.AddRequestToBackupDB();
			panelBackupDB.BackColor = System.Drawing.Color.Silver;
		}

		#endregion

		#region Shutdown

		/// <summary>
		/// Step one of shutdown: request LoadRack for the entered rack code. Shut Down is hidden
		/// and Lock and Cancel are shown disabled until DisplayRunInfo reports the outcome.
		/// </summary>
		private void btnShutDown1_Click(object sender, System.EventArgs e)
		{
			theIViewController.TransportMode(TransportModeEnum.LoadRack, theModel.CurrentlyEnteredRackCode);
			this.btnShutDown2.Visible = true;
			this.btnShutDown2.Enabled = false;
			this.btnShutDown1.Visible = false;
			this.btnCancelShutdown.Visible = true;
			this.btnCancelShutdown.Enabled = false;
			this.lblPleaseWait.Visible = true;
		}

		/// <summary>
		/// Step two: request UnLoadRack; both buttons stay disabled until a result arrives.
		/// </summary>
		private void btnShutDown2_Click(object sender, System.EventArgs e)
		{
			theIViewController.TransportMode(TransportModeEnum.UnLoadRack, theModel.CurrentlyEnteredRackCode);
			this.btnShutDown2.Enabled = false;
			this.btnCancelShutdown.Enabled = false;
			this.lblPleaseWait.Visible = true;
		}

		/// <summary>
		/// Also called by DisplayRunInfo with null arguments after a LoadRack error; the arguments
		/// are not used.
		/// </summary>
		private void btnCancelShutdown_Click(object sender, System.EventArgs e)
		{
			theIViewController.TransportMode(TransportModeEnum.eTransportMovePositionerRight, theModel.CurrentlyEnteredRackCode);
			this.btnShutDown1.Visible = true;
			this.btnShutDown2.Visible = false;
			this.btnCancelShutdown.Visible = false;
			this.lblPleaseWait.Visible = true;
		}
			
		#endregion

		#region Print all

		private void btnPrintAll_Click(object sender, System.EventArgs e)
		{
			// Passes false where the single-report print passes true, and writes to the
			// all-reports log file.
			ArrayList tmpPrintStrings = theModel.PrintProductionTests(false);
			string tmpFilename = Model_ServiceGUI.PrintStringsToFile(tmpPrintStrings, LogMaster.ALLPRODLOG_FILENAME);
			if (tmpFilename == "")
			{
				MessageBox.Show("File not saved, please retry");
			}
			// The answer defaults to No, so unless PrinterAskBeforePrinting is set the report is
			// only shown through log 5. The panel colours are not changed.
			DialogResult aResult = DialogResult.No;
			if (IscusParameters.PrinterAskBeforePrinting)
			{
				aResult = MessageBox.Show("Print strings to printer (Y/N)",
					"Printer question",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2);
			}
			if (aResult == DialogResult.Yes) Model_ServiceGUI.PrintStringsToPrinter(tmpPrintStrings);
			else theModel.ViewLogFile(5);
		}
		#endregion

		#region FormStep5 methods

		private void FormStep5_Load(object sender, System.EventArgs e)
		{
			// Fills both labels and applies the panel flags before the form is first shown.
			UpdateLatestService();
			UpdateDBBackuped();
			UpdateEnabledServiceGroups();
		}

		#endregion

		private void chkStartServiceGuiAgain_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Checked sends 0 and unchecked sends 1; what each value does is decided by the
			// controller.
			this.theIViewController.SetGUI(chkStartServiceGuiAgain.Checked ? 0 : 1);
		}

		#endregion
	}
}
