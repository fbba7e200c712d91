/*
 * Shows the device's status messages in a list that comes to the front on its own unless something
 * holds it back. AddToList only queues entries; they reach the list when DoShow or the update
 * button calls ReallyAddToList, which also replaces older entries of the same InfoType. The form
 * stays hidden while a modal dialog is counted, after OK until a new entry arrives, during the
 * alarm-off interval, or while a detail box is open. OK clears the list and restores the dialog
 * that FormInitial last recorded. Print saves the messages to each storage medium it finds and can
 * also send them to the printer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using MILEDEX.WinCEControls;
using MILEDEX.SeriesBase;
using MILEDEX.Common.GUI;
using MILEDEX.Common.GUI.Enums;

namespace MILEDEX.UserGUI
{
	public class FormStatusMessages : Form
	{
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonOK;
		private MILEDEX.WinCEControls.CheckBoxSound checkBoxSoundExtendedInformation;
		public bool AlarmOff = false;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonAlarmOff;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonPrint;
		private bool OKPressed = false;
		private FormInitial formInitial;
		public bool WantsFocus = false;
		public bool IsDisplayingMessageBox = false;

		/// <summary>
		/// Counts nested modal dialogs. Each true increments it and each false decrements it, never
		/// below zero. For example, setting true twice and false once leaves 1, so the form is
		/// still treated as modal.
		/// </summary>
		private int _ModalDialogCounter = 0;

		public bool ModalDialog
		{
			get {return _ModalDialogCounter > 0;}
			set 
			{ 
				bool actionON = true;
				bool actionOFF = false;
				if (value == actionOFF)
				{
					_ModalDialogCounter--;
					if (_ModalDialogCounter < 0)
						_ModalDialogCounter = 0;
				}
				else
					if (value == actionON)
						_ModalDialogCounter++;
			}
		}

		/// <summary>
		/// MinValue means alarm-off was never pressed, so MinValue plus the interval is always in
		/// the past and showing is allowed.
		/// </summary>
		private DateTime AlarmOffTime = DateTime.MinValue;
		public TimeSpan AlarmOffTimeInterval = TimeSpan.FromSeconds(120);

		private MILEDEX.WinCEControls.ColoredButton btnUpdate;

		private DateTime lastShowTime = DateTime.MinValue;

		/// <summary>
		/// Entries waiting for ReallyAddToList; nothing here is visible until then.
		/// </summary>
		private ArrayList theAddedLines = new ArrayList();
		private string _lastIscusRunInfo = "";
		private string _lastIscusError = "";
		private ListBoxOwnerDrawn listBoxStatusMessage;
		private System.Windows.Forms.PictureBox pictureBox1;

		public FormStatusMessages(FormInitial f)
		{
			InitializeComponent();
			formInitial = f;
			this.Width = 786;
			this.Height = 517;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStatusMessages));
            this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
            this.coloredButtonOK = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonPrint = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonAlarmOff = new MILEDEX.WinCEControls.ColoredButton();
            this.checkBoxSoundExtendedInformation = new MILEDEX.WinCEControls.CheckBoxSound();
            this.btnUpdate = new MILEDEX.WinCEControls.ColoredButton();
            this.listBoxStatusMessage = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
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
            // coloredButtonOK
            // 
            resources.ApplyResources(this.coloredButtonOK, "coloredButtonOK");
            this.coloredButtonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonOK.BackColorControl = null;
            this.coloredButtonOK.Blink = 0;
            this.coloredButtonOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonOK.LastControl = null;
            this.coloredButtonOK.MultipleLines = false;
            this.coloredButtonOK.Name = "coloredButtonOK";
            this.coloredButtonOK.NextControl = this.coloredButtonPrint;
            this.coloredButtonOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.NormalImage")));
            this.coloredButtonOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.PressedImage")));
            this.coloredButtonOK.RepeatKey = false;
            this.coloredButtonOK.Transparent = true;
            this.coloredButtonOK.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
            this.coloredButtonOK.Click += new System.EventHandler(this.coloredButtonOK_Click);
            // 
            // coloredButtonPrint
            // 
            resources.ApplyResources(this.coloredButtonPrint, "coloredButtonPrint");
            this.coloredButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonPrint.BackColorControl = null;
            this.coloredButtonPrint.Blink = 0;
            this.coloredButtonPrint.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonPrint.LastControl = null;
            this.coloredButtonPrint.MultipleLines = false;
            this.coloredButtonPrint.Name = "coloredButtonPrint";
            this.coloredButtonPrint.NextControl = this.coloredButtonAlarmOff;
            this.coloredButtonPrint.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.NormalImage")));
            this.coloredButtonPrint.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.PressedImage")));
            this.coloredButtonPrint.RepeatKey = false;
            this.coloredButtonPrint.Transparent = true;
            this.coloredButtonPrint.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPrint.Click += new System.EventHandler(this.coloredButtonPrint_Click);
            // 
            // coloredButtonAlarmOff
            // 
            resources.ApplyResources(this.coloredButtonAlarmOff, "coloredButtonAlarmOff");
            this.coloredButtonAlarmOff.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.coloredButtonAlarmOff.BackColorControl = null;
            this.coloredButtonAlarmOff.Blink = 0;
            this.coloredButtonAlarmOff.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonAlarmOff.LastControl = null;
            this.coloredButtonAlarmOff.MultipleLines = false;
            this.coloredButtonAlarmOff.Name = "coloredButtonAlarmOff";
            this.coloredButtonAlarmOff.NextControl = this.coloredButtonOK;
            this.coloredButtonAlarmOff.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonAlarmOff.NormalImage")));
            this.coloredButtonAlarmOff.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonAlarmOff.PressedImage")));
            this.coloredButtonAlarmOff.RepeatKey = false;
            this.coloredButtonAlarmOff.Transparent = true;
            this.coloredButtonAlarmOff.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonAlarmOff.Click += new System.EventHandler(this.coloredButtonAlarmOff_Click);
            // 
            // checkBoxSoundExtendedInformation
            // 
            resources.ApplyResources(this.checkBoxSoundExtendedInformation, "checkBoxSoundExtendedInformation");
            this.checkBoxSoundExtendedInformation.Name = "checkBoxSoundExtendedInformation";
            this.checkBoxSoundExtendedInformation.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.checkBoxSoundExtendedInformation.Silent = false;
            this.checkBoxSoundExtendedInformation.CheckStateChanged += new System.EventHandler(this.checkBoxSoundExtendedInformation_CheckStateChanged);
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
            this.btnUpdate.BackColorControl = null;
            this.btnUpdate.Blink = 0;
            this.btnUpdate.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.btnUpdate.LastControl = null;
            this.btnUpdate.MultipleLines = false;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.NextControl = this.coloredButtonPrint;
            this.btnUpdate.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.NormalImage")));
            this.btnUpdate.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.PressedImage")));
            this.btnUpdate.RepeatKey = false;
            this.btnUpdate.Transparent = true;
            this.btnUpdate.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // listBoxStatusMessage
            // 
            resources.ApplyResources(this.listBoxStatusMessage, "listBoxStatusMessage");
            this.listBoxStatusMessage.AutoSize = false;
            this.listBoxStatusMessage.BackColor = System.Drawing.Color.White;
            this.listBoxStatusMessage.BorderColor = System.Drawing.Color.Black;
            this.listBoxStatusMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxStatusMessage.ForeColor = System.Drawing.Color.Black;
            this.listBoxStatusMessage.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.listBoxStatusMessage.InhibitIndexChangeDelegate = false;
            this.listBoxStatusMessage.LoosingFocus = false;
            this.listBoxStatusMessage.MarkedIndex = -1;
            this.listBoxStatusMessage.MaxShownItems = 19;
            this.listBoxStatusMessage.Name = "listBoxStatusMessage";
            this.listBoxStatusMessage.OriginalWidth = 740;
            this.listBoxStatusMessage.SelectedIndex = -1;
            this.listBoxStatusMessage.Silent = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            // 
            // FormStatusMessages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.listBoxStatusMessage);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.coloredButtonPrint);
            this.Controls.Add(this.coloredButtonAlarmOff);
            this.Controls.Add(this.checkBoxSoundExtendedInformation);
            this.Controls.Add(this.coloredButtonOK);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStatusMessages";
            this.LostFocus += new System.EventHandler(this.FormStatusMessages_LostFocus);
            this.GotFocus += new System.EventHandler(this.FormStatusMessages_GotFocus);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Always marks WantsFocus once the checks pass, even when forceShow is false. It only
		/// shows the form if no detail box is open and the list has at least one entry.
		/// </summary>
		private void ShowFormAlarmRestricted(bool forceShow)
		{
			if (ModalDialog)
				return;

			if (!OKPressed)
			{
				if (AlarmOffTime.Add(AlarmOffTimeInterval) < DateTime.Now)
				{
					WantsFocus = true;

					if (forceShow)
						if (!IsDisplayingMessageBox)
							if (listBoxStatusMessage.Items.Count > 0)
							{
								formInitial.BringBackgroundToFront();
								if (!this.Visible)
									Show();
								BringToFront();
							}
				}
			}
		}

		private void ShowFormAlarmRestricted()
		{
			ShowFormAlarmRestricted(true);
		}

		/// <summary>
		/// Moves AlarmOffTime by the same amount as the clock change, so the silence that remains
		/// stays the same. For example, with the clock set back one hour, 10:00 becomes 09:00. A
		/// backward shift that would go below DateTime.MinValue (including the unset MinValue case)
		/// is skipped.
		/// </summary>
		public void TimeChanged(TimeSpan newTimeMinusOldTime)
		{
			if (newTimeMinusOldTime < TimeSpan.Zero)
				if (AlarmOffTime < DateTime.MinValue.Subtract(newTimeMinusOldTime))
					return;
			AlarmOffTime = AlarmOffTime.Add(newTimeMinusOldTime);
		}

		public void AddToList(RunInfoListBox riAdd)
		{
			if (theAddedLines == null)
				theAddedLines = new ArrayList();

			theAddedLines.Add(riAdd);
			WantsFocus = true;
		}

		/// <summary>
		/// Hides the update button, then merges every queued entry. Only the last entry gets
		/// doShow=true, so a batch shows the form at most once. Returns true if at least one entry
		/// was added, and empties the queue.
		/// </summary>
		private bool ReallyAddToList()
		{
			if (theAddedLines == null)
				return false;

			btnUpdate.Visible = false;
			btnUpdate.Blink = 0;
			if (theAddedLines.Count == 0)
				return false;

			bool ret = false;

			RunInfoListBox ri;
			for (int i=0;i<theAddedLines.Count;i++)
			{
				ri = (RunInfoListBox)theAddedLines[i];
				if (ReallyAddToList(ri,i == theAddedLines.Count - 1))
					ret = true;
			}
			theAddedLines.Clear();
			return ret;
		}

		/// <summary>
		/// Same-type entries are removed as the walk goes, so i only advances past other types. The
		/// new entry is dropped if the same-type match is second-to-last and not run info, or is
		/// last with an equal message. If it is last with a different message, it stays and the new
		/// entry follows it. Example: [A run info "x", B "y"] plus A "z": i=0 is Count-2 but is run
		/// info, so it is removed. The result is [B "y", A "z"].
		/// </summary>
		private bool ReallyAddToList(RunInfoListBox riAdd, bool doShow)
		{
			if (listBoxStatusMessage.Items.Count > 201)
				return false;

			int i = 0;
			bool FoundSameInfoType = true;
			RunInfoListBox ri = null;

			OKPressed = false;

			// New entries follow the checkbox's current display mode.
			riAdd.ExtendedInformation = checkBoxSoundExtendedInformation.Checked;

			while (i < listBoxStatusMessage.Items.Count)
			{
				ri = (RunInfoListBox)listBoxStatusMessage.Items[i];
				if (ri.InfoType == riAdd.InfoType)
				{
					if ((i == listBoxStatusMessage.Items.Count - 2) && (!ri.IsRunInfo))
					{
						FoundSameInfoType = false;
						break;
					}

					if (i == listBoxStatusMessage.Items.Count - 1)
					{
						if (ri.MessageString != riAdd.MessageString)
							break;
						else
						{
							FoundSameInfoType = false;
							break;
						}
					}
					listBoxStatusMessage.Items.RemoveAt(i);
				}
				else
					i++;
			}

			if (FoundSameInfoType)
			{
				listBoxStatusMessage.Items.Add(riAdd);
				// Run info triggers a show only when its text differs from LastIscusRunInfo, which
				// is updated here. Other types, and entries that were dropped, show whenever
				// doShow is set.
				if (riAdd.IsRunInfo)
				{
					if (LastIscusRunInfo != riAdd.MessageString)
					{
						LastIscusRunInfo = riAdd.MessageString;
						if (doShow)
							ShowFormAlarmRestricted();
					}
				}
				else
					if (doShow)
						ShowFormAlarmRestricted();
			}
			else
				if (doShow)
					ShowFormAlarmRestricted();

			// Past 200 entries the full DoShow() runs, which also calls
			// FormInitial.FormStatusEnable(false).
			if (listBoxStatusMessage.Items.Count > 200)
				if (doShow)
					DoShow();
			return FoundSameInfoType;
		}

		public string LastIscusRunInfo
		{
			get {return _lastIscusRunInfo;}
			set {_lastIscusRunInfo = value;}
		}

		public string LastIscusError
		{
			get {return _lastIscusError;}
			set {_lastIscusError = value;}
		}

		/// <summary>
		/// OKPressed blocks automatic re-showing until the next merged entry resets it. After
		/// hiding, FormInitial's LastRackHolderOutDialog decides which screen is resumed.
		/// </summary>
		private void coloredButtonOK_Click(object sender, System.EventArgs e)
		{
			OKPressed = true;
			DialogResult = DialogResult.OK;

			LastIscusError = "";
			listBoxStatusMessage.Items.Clear();
			Hide();
			formInitial.formBackground.SendToBack();
			switch(formInitial.formStatus.LastRackHolderOutDialog)
			{
				case DialogForm.DialogFormForscusVials:
					formInitial.formGraphs.DoAnalyse();
					break;

				case DialogForm.DialogFormCassetteCode:
					formInitial.formCassetteCode.RestoreDialog();
					break;
				case DialogForm.DialogFormBatchNew:
					formInitial.formActions.theNewBatchForm.RestoreDialog();
					break;

				case DialogForm.DialogFormGraphs:
				case DialogForm.DialogFormEvents:
				case DialogForm.DialogFormDateTime:
				default:
					formInitial.DoShow(formInitial.GetLastDialog());
					if (formInitial.GetLastDialog() == DialogForm.DialogFormGraphs)
						formInitial.formGraphs.BringToFront();
					break;
			}

		}

		/// <summary>
		/// Each item is removed and reinserted so that the list redraws it in the new mode.
		/// </summary>
		private void checkBoxSoundExtendedInformation_CheckStateChanged(object sender, System.EventArgs e)
		{
			lock(listBoxStatusMessage)
			{
				RunInfoListBox ri;
				for (int i=0;i<listBoxStatusMessage.Items.Count;i++)
				{
					ri = (RunInfoListBox)listBoxStatusMessage.Items[i];
					ri.ExtendedInformation = checkBoxSoundExtendedInformation.Checked;
					listBoxStatusMessage.Items.RemoveAt(i);
					listBoxStatusMessage.Items.Insert(i,ri);
				}
			}
		}

		private void checkBoxSoundAlarmOff_CheckStateChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Stamps the time so that both show paths stay silent for AlarmOffTimeInterval (120 s by
		/// default), then acts exactly like OK.
		/// </summary>
		private void coloredButtonAlarmOff_Click(object sender, System.EventArgs e)
		{
			AlarmOffTime = DateTime.Now;
			coloredButtonOK_Click(sender,e);
		}

		/// <summary>
		/// The flag stays set while the blocking detail dialog is open, so the show paths do not
		/// bring the form forward over it.
		/// </summary>
		private void listBoxStatusMessage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i = listBoxStatusMessage.SelectedIndex;
			if (i >= 0)
			{
				IsDisplayingMessageBox = true;
				RunInfoListBox ri = (RunInfoListBox)listBoxStatusMessage.Items[i];
				ri.ExtendedInformation = true;
				MILEDEX.Common.FormYesNo.ShowDialog(ri.ToString(true));
				IsDisplayingMessageBox = false;
			}
		}

		private void FormStatusMessages_LostFocus(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The first line is a localized header with the date and time. Every entry's
		/// ExtendedInformation stays set to true afterwards.
		/// </summary>
		private ArrayList GetStatusMessages()
		{
			ArrayList statusMessages = new ArrayList();
			statusMessages.Add(formInitial.LocRM.GetString("strStatusMessageReport")+": "+DateTime.Now.ToShortDateString()+" "+DateTime.Now.ToString(MyCultureInfo.ShortTimeFormat));
			RunInfoListBox ri;
			for (int i=0;i<listBoxStatusMessage.Items.Count;i++)
			{
				ri = (RunInfoListBox)listBoxStatusMessage.Items[i];
				ri.ExtendedInformation = true;
				statusMessages.Add(ri.ToString());
			}
			return statusMessages;
		}

		/// <summary>
		/// Overwrites StatusMessages.txt in the device's storage path and does nothing if that path
		/// is null. The media indicator is reset and the writer closed even when writing throws.
		/// </summary>
		private void DoTheActualSave(ArrayList statusMessages, PatientDataDeviceEnum dataDevice)
		{
			string storagePath = FormInitial.GetStoragePath(dataDevice,true);
			if (storagePath != null)
			{
				System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(storagePath, "StatusMessages.txt"), false);
				try
				{
					foreach(string row in statusMessages)
						sw.WriteLine(row);
				}
				finally
				{
					formInitial.formStatus.SetExternalMedia();
					try
					{
						sw.Close();
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Each medium (SD card, USB disk, network store) is tried on its own with exceptions
		/// swallowed, so a failure on one does not stop the others. The printout uses a 10-point
		/// header and 8-point entries.
		/// </summary>
		private void coloredButtonPrint_Click(object sender, System.EventArgs e)
		{
			ArrayList statusMessages = GetStatusMessages();

			try
			{
				if (System.IO.Directory.Exists("\\SDMEM\\") == true)
				{
					formInitial.formStatus.SetExternalMedia(MILEDEX.Common.GUI.Enums.ExternalMedia.SDCard);
					DoTheActualSave(statusMessages,PatientDataDeviceEnum.SDCard);
				}
			}
			catch {}

			try
			{
				if (System.IO.Directory.Exists("\\Hard Disk\\") == true)
				{
					formInitial.formStatus.SetExternalMedia(MILEDEX.Common.GUI.Enums.ExternalMedia.USBMemory);
					DoTheActualSave(statusMessages,PatientDataDeviceEnum.USB);
				}
			}
			catch {}
			finally
			{
				formInitial.formStatus.SetExternalMedia();
			}

			if (IscusParameters.UseNetworkStore)
			{
				try
				{
					if (System.IO.Directory.Exists(IscusParameters.NetworkStore) == true)
					{
						formInitial.formStatus.SetExternalMedia(MILEDEX.Common.GUI.Enums.ExternalMedia.NetworkStore);
						DoTheActualSave(statusMessages,PatientDataDeviceEnum.Network);
					}
				}
				catch {}
			}

			formInitial.formStatus.SetExternalMedia();
			
			if (formInitial.AskForPrint() != true)
				return;

			try
			{
				FormPrinterMessages.Query(false);
				FormPrinterMessages.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points10);

				FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("strStatusMessageReport"));
				FormPrinterMessages.PrintLine(DateTime.Now.ToShortDateString()+" "+DateTime.Now.ToString(MyCultureInfo.ShortTimeFormat));
				FormPrinterMessages.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points8);
				RunInfoListBox ri;
				for (int i=0;i<listBoxStatusMessage.Items.Count;i++)
				{
					ri = (RunInfoListBox)listBoxStatusMessage.Items[i];
					ri.ExtendedInformation = true;
					FormPrinterMessages.PrintLine(ri.ToString(true),true);
				}
				FormPrinterMessages.FeedPrintOut();
			}
			catch
			{
			}
		}

		/// <summary>
		/// With slowShow, calls within 3 s of lastShowTime are ignored. The list count is checked
		/// before the queue is merged, so a first batch only shows the form once the list already
		/// holds entries. WantsFocus then reflects whether anything was added. Focus is requested
		/// through BeginInvoke, and GotFocus clears the flag.
		/// </summary>
		public void DoShow(bool slowShow)
		{
			if (ModalDialog)
				return;

			if (slowShow)
				if (DateTime.Now.Subtract(lastShowTime) < TimeSpan.FromSeconds(3))
					return;

			if (AlarmOffTime.Add(AlarmOffTimeInterval) < DateTime.Now && listBoxStatusMessage.Items.Count > 0 && !IsDisplayingMessageBox)
			{
				if (formInitial.formStatus.LastShownDialog == DialogForm.DialogFormGraphs)
					formInitial.BringBackgroundToFront();
				formInitial.formStatus.BringToFront();
				if (!this.Visible)
					Show();
				lastShowTime = DateTime.Now;
			}
			WantsFocus = ReallyAddToList();

			if (WantsFocus)
				this.BeginInvoke(new InvokeDelegate(Focus));
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			ReallyAddToList();
		}

		/// <summary>
		/// Unthrottled show, followed by disabling FormInitial's status form.
		/// </summary>
		public void DoShow()
		{
			DoShow(false);
			formInitial.FormStatusEnable(false);
		}

		private void FormStatusMessages_GotFocus(object sender, System.EventArgs e)
		{
			WantsFocus = false;
		}

		/// <summary>
		/// Matches Focus's bool-returning, parameterless signature so it can be passed to
		/// BeginInvoke.
		/// </summary>
		private delegate bool InvokeDelegate();
	}
}
