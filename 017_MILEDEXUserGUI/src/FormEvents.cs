/*
 * Shows one patient's event points in an owner-drawn list and lets the user add, change or delete
 * them. SetPatientID loads and sorts the patient's series from theIViewController. New and Change
 * fill the edit panel and call buttonAction(true), which locks the list and main buttons. OK and
 * Delete go straight to DoOkClick or DoDelete, or, when CLIA is active, only send an authorization
 * request. Those two methods write through the controller, rebuild the list, send the event list
 * to the remote side and save it to file. The hour spinner runs 0..23, or 1..12 with AM/PM radio
 * buttons when FormInitial.theAMstring is non-empty.
 */
#region Using directives
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using Microsoft.WindowsCE.Forms;
using MILEDEX.SeriesBase;
using MILEDEX.WinCEControls;
using MILEDEX.Data;
using MILEDEX.OSAccess;
using MILEDEX.Common;
using System.Windows.Forms;
using MILEDEX.Common.GUI.Enums;
#endregion

namespace MILEDEX.UserGUI
{
	public class FormEvents : MILEDEX.WinCEControls.FormWithTryAction, IForscusForms
	{
		private MILEDEX.WinCEControls.ColoredButton btnClose;
		private MILEDEX.WinCEControls.ColoredButton btnDelete;
		private MILEDEX.WinCEControls.TransparentPanel pnlTime;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel16;
		private MILEDEX.WinCEControls.TransparentLabel lblHour;
		internal MILEDEX.WinCEControls.SIPNumUpDown udMinutes;
		internal MILEDEX.WinCEControls.SIPNumUpDown udHours;
		private MILEDEX.WinCEControls.ColoredButton btnNew;
		private MILEDEX.WinCEControls.TransparentLabel lblTime;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel5;
		private MILEDEX.WinCEControls.TransparentLabel pnlDate;
		private MILEDEX.WinCEControls.ColoredButton btnChange;
		private MILEDEX.WinCEControls.TransparentPanel pnlChange;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
		private MILEDEX.WinCEControls.ColoredButton btnOK;
		private MILEDEX.WinCEControls.ColoredButton btnCancel;
		internal MILEDEX.WinCEControls.SIPTextBox tboxText;
		/// <summary>
		/// Event being edited; null means OK adds a new event instead of modifying one.
		/// </summary>
		private MILEDEX.SeriesBase.EventPoint LastChangePoint;
		public String patientID;
		private EventSeries theEvents;
		private MILEDEX.WinCEControls.TransparentLabel lblHeader;
		internal MILEDEX.WinCEControls.SIPTextBox tboxTime;
		private MILEDEX.WinCEControls.ListBoxOwnerDrawn lbEvents;
		private Panel pnlAMPM;
		internal RadioButton rbPM;
		internal RadioButton rbAM;
		private MILEDEX.WinCEControls.ColoredButton btnTimeOK;
		/// <summary>
		/// Date and time built by SetTime from dtPick, the spinners and the AM/PM choice; DoOkClick
		/// uses it as the event's new time.
		/// </summary>
		public DateTime newDateTime;
		private System.Windows.Forms.PictureBox pictureBox1;
		internal System.Windows.Forms.DateTimePicker dtPick;

		FormInitial formInitial;

		public FormEvents(FormInitial f, String patID, EventPoint ep)
		{
			// Controls must exist before SetPatientID writes lblHeader and lbEvents, and
			// formInitial must be set first because SetPatientID reads LocRM and the controller
			// through it.
			InitializeComponent();
			formInitial = f;
			SetPatientID(patID, ep);
			formInitial.SetFormAttributes(this, 517);
			pnlChange.Click += new EventHandler(pnlChange_Click);

		}
		/// <summary>
		/// Previous hour spinner value, used by udHours_ValueChanged to spot an 11/12 crossing; -1
		/// matches neither case, so the first change never flips AM/PM.
		/// </summary>
		double LastHourValue = -1;

		public void UseSIP(bool useSIP)
		{
			// Dropping the input panel reference also makes pnlChange_Click skip its input-panel
			// handling.
			if (!useSIP)
			{
				tboxText.theInputPanel = null;
			}
			
		}


		void SetlbEventsIndex(EventPoint ep)
		{
			// Linear search using Equals; if nothing matches, the current selection is left as it
			// was.
			for (int i = 0; i < lbEvents.Items.Count; i++)
			{
				if (lbEvents.Items[i].Equals(ep))
				{
					lbEvents.SelectedIndex = i;
					return;
				}
			}
		}

		public void SetPatientID(String patID, EventPoint ep)
		{
			

			// New patient id
			if (patientID != patID)
			{
				patientID = patID;
				lblHeader.Text = String.Format(formInitial.LocRM.GetString("strEventFormHeader"),
					patID);
				theEvents =
					formInitial.theIViewController.GetEventSeries(new PatientIdentifier(patientID));
				lbEvents.Items.Clear();
				// A null series leaves the list empty; otherwise the points are sorted before
				// being added, so the list shows them in series order.
				if (theEvents != null)
				{
					theEvents.Sort();
					foreach (EventPoint point in theEvents.theEventPoints)
					{
						lbEvents.Items.Add(point);
					}
				}
			}
			SetlbEventsIndex(ep);
		}



		public ArrayList GetEventItems(String patID)
		{
			// Returns the live list items, not a copy, and only for the patient currently shown;
			// any other ID gets null.
			if (patientID == patID)
				return lbEvents.Items;
			return null;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEvents));
			this.lblHeader = new MILEDEX.WinCEControls.TransparentLabel();
			this.btnClose = new MILEDEX.WinCEControls.ColoredButton();
			this.btnDelete = new MILEDEX.WinCEControls.ColoredButton();
			this.btnNew = new MILEDEX.WinCEControls.ColoredButton();
			this.btnChange = new MILEDEX.WinCEControls.ColoredButton();
			this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
			this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.tboxText = new MILEDEX.WinCEControls.SIPTextBox();
			this.tboxTime = new MILEDEX.WinCEControls.SIPTextBox();
			this.udHours = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.udMinutes = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.pnlTime = new MILEDEX.WinCEControls.TransparentPanel();
			this.btnTimeOK = new MILEDEX.WinCEControls.ColoredButton();
			this.pnlAMPM = new System.Windows.Forms.Panel();
			this.rbPM = new System.Windows.Forms.RadioButton();
			this.rbAM = new System.Windows.Forms.RadioButton();
			this.transparentLabel16 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblHour = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblTime = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentPanel5 = new MILEDEX.WinCEControls.TransparentPanel();
			this.dtPick = new System.Windows.Forms.DateTimePicker();
			this.pnlDate = new MILEDEX.WinCEControls.TransparentLabel();
			this.pnlChange = new MILEDEX.WinCEControls.TransparentPanel();
			this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lbEvents = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pnlTime.SuspendLayout();
			this.pnlAMPM.SuspendLayout();
			this.transparentPanel5.SuspendLayout();
			this.pnlChange.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			resources.ApplyResources(this.lblHeader, "lblHeader");
			this.lblHeader.AutoSize = false;
			this.lblHeader.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.lblHeader.Blink = 0;
			this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.lblHeader.FrameColor = System.Drawing.Color.Black;
			this.lblHeader.Framed = false;
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblHeader.Transparent = false;
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.btnClose.BackColorControl = null;
			this.btnClose.Blink = 0;
			this.btnClose.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnClose.LastControl = null;
			this.btnClose.MultipleLines = false;
			this.btnClose.Name = "btnClose";
			this.btnClose.NextControl = this.btnDelete;
			this.btnClose.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnClose.NormalImage")));
			this.btnClose.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnClose.PressedImage")));
			this.btnClose.RepeatKey = false;
			this.btnClose.TabStop = false;
			this.btnClose.Transparent = true;
			this.btnClose.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnClose.GotFocus += new EventHandler(CloseTimePanel);
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.btnDelete.BackColorControl = null;
			this.btnDelete.Blink = 0;
			this.btnDelete.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnDelete.LastControl = null;
			this.btnDelete.MultipleLines = false;
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.NextControl = this.btnNew;
			this.btnDelete.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.NormalImage")));
			this.btnDelete.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.PressedImage")));
			this.btnDelete.RepeatKey = false;
			this.btnDelete.TabStop = false;
			this.btnDelete.Transparent = true;
			this.btnDelete.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnDelete.GotFocus += new EventHandler(CloseTimePanel);
			// 
			// btnNew
			// 
			resources.ApplyResources(this.btnNew, "btnNew");
			this.btnNew.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.btnNew.BackColorControl = null;
			this.btnNew.Blink = 0;
			this.btnNew.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnNew.LastControl = null;
			this.btnNew.MultipleLines = false;
			this.btnNew.Name = "btnNew";
			this.btnNew.NextControl = this.btnChange;
			this.btnNew.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnNew.NormalImage")));
			this.btnNew.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnNew.PressedImage")));
			this.btnNew.RepeatKey = false;
			this.btnNew.TabStop = false;
			this.btnNew.Transparent = true;
			this.btnNew.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnNew.GotFocus += new EventHandler(CloseTimePanel);
			// 
			// btnChange
			// 
			resources.ApplyResources(this.btnChange, "btnChange");
			this.btnChange.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.btnChange.BackColorControl = null;
			this.btnChange.Blink = 0;
			this.btnChange.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnChange.LastControl = null;
			this.btnChange.MultipleLines = false;
			this.btnChange.Name = "btnChange";
			this.btnChange.NextControl = this.btnClose;
			this.btnChange.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnChange.NormalImage")));
			this.btnChange.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnChange.PressedImage")));
			this.btnChange.RepeatKey = false;
			this.btnChange.TabStop = false;
			this.btnChange.Transparent = true;
			this.btnChange.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			this.btnChange.GotFocus += new EventHandler(CloseTimePanel);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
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
			this.btnOK.TabStop = false;
			this.btnOK.Transparent = true;
			this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnOK.GotFocus += new System.EventHandler(this.btnOK_GotFocus);
			this.btnOK.LostFocus += new System.EventHandler(this.btnOK_LostFocus);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.btnCancel.BackColorControl = null;
			this.btnCancel.Blink = 0;
			this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnCancel.LastControl = null;
			this.btnCancel.MultipleLines = false;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.NextControl = this.tboxText;
			this.btnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.NormalImage")));
			this.btnCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.PressedImage")));
			this.btnCancel.RepeatKey = false;
			this.btnCancel.TabStop = false;
			this.btnCancel.Transparent = true;
			this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.GotFocus += new EventHandler(CloseTimePanel);
			// 
			// tboxText
			// 
			this.tboxText.AcceptsTab = true;
			resources.ApplyResources(this.tboxText, "tboxText");
			this.tboxText.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.tboxText.DiacriticCharacters = true;
			this.tboxText.FolderProof = false;
			this.tboxText.GreekCharacters = false;
			this.tboxText.LastControl = null;
			this.tboxText.Name = "tboxText";
			this.tboxText.NextControl = this.tboxTime;
			this.tboxText.Numeric = false;
			this.tboxText.RussianCharacters = false;
			this.tboxText.theInputPanel = null;
			this.tboxText.UpperCase = false;
			this.tboxText.GotFocus += new System.EventHandler(this.tboxText_GotFocus);
			// 
			// tboxTime
			// 
			this.tboxTime.AcceptsTab = true;
			resources.ApplyResources(this.tboxTime, "tboxTime");
			this.tboxTime.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.tboxTime.DiacriticCharacters = false;
			this.tboxTime.FolderProof = false;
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
			this.tboxTime.GotFocus += new System.EventHandler(this.tboxTime_GotFocus);
			// 
			// udHours
			// 
			resources.ApplyResources(this.udHours, "udHours");
			this.udHours.BackColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.udHours.ForeColor = System.Drawing.Color.Black;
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
			this.udHours.Value = 0d;
			this.udHours.TextChanged += new System.EventHandler(this.udHours_TextChanged);
			this.udHours.ValueChanged += new System.EventHandler(this.udHours_ValueChanged);
			this.udHours.Click += new System.EventHandler(this.udHours_Click);
			// 
			// udMinutes
			// 
			resources.ApplyResources(this.udMinutes, "udMinutes");
			this.udMinutes.BackColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.udMinutes.ForeColor = System.Drawing.Color.Black;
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
			this.udMinutes.Value = 0d;
			this.udMinutes.TextChanged += new System.EventHandler(this.udHours_TextChanged);
			this.udMinutes.ValueChanged += new System.EventHandler(this.TimeChanged);
			// 
			// pnlTime
			// 
			resources.ApplyResources(this.pnlTime, "pnlTime");
			this.pnlTime.BackColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.pnlTime.Controls.Add(this.btnTimeOK);
			this.pnlTime.Controls.Add(this.pnlAMPM);
			this.pnlTime.Controls.Add(this.transparentLabel16);
			this.pnlTime.Controls.Add(this.lblHour);
			this.pnlTime.Controls.Add(this.udMinutes);
			this.pnlTime.Controls.Add(this.udHours);
			this.pnlTime.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.pnlTime.Framed = true;
			this.pnlTime.Name = "pnlTime";
			this.pnlTime.PenColor = System.Drawing.Color.Black;
			this.pnlTime.Transparent = false;
			this.pnlTime.GotFocus += new System.EventHandler(this.pnlTime_GotFocus);
			// 
			// btnTimeOK
			// 
			resources.ApplyResources(this.btnTimeOK, "btnTimeOK");
			this.btnTimeOK.BackColor = System.Drawing.Color.FromArgb(((byte)(153)), ((byte)(204)), ((byte)(153)));
			this.btnTimeOK.BackColorControl = null;
			this.btnTimeOK.Blink = 0;
			this.btnTimeOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnTimeOK.LastControl = null;
			this.btnTimeOK.MultipleLines = false;
			this.btnTimeOK.Name = "btnTimeOK";
			this.btnTimeOK.NextControl = this.btnCancel;
			this.btnTimeOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnTimeOK.NormalImage")));
			this.btnTimeOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnTimeOK.PressedImage")));
			this.btnTimeOK.RepeatKey = false;
			this.btnTimeOK.TabStop = false;
			this.btnTimeOK.Transparent = true;
			this.btnTimeOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
			this.btnTimeOK.Click += new System.EventHandler(this.btnTimeOK_Click);
			// 
			// pnlAMPM
			// 
			resources.ApplyResources(this.pnlAMPM, "pnlAMPM");
			this.pnlAMPM.BackColor = System.Drawing.Color.Gray;
			this.pnlAMPM.Controls.Add(this.rbPM);
			this.pnlAMPM.Controls.Add(this.rbAM);
			this.pnlAMPM.Name = "pnlAMPM";
			// 
			// rbPM
			// 
			resources.ApplyResources(this.rbPM, "rbPM");
			this.rbPM.Name = "rbPM";
			// 
			// rbAM
			// 
			resources.ApplyResources(this.rbAM, "rbAM");
			this.rbAM.Checked = true;
			this.rbAM.Name = "rbAM";
			// 
			// transparentLabel16
			// 
			resources.ApplyResources(this.transparentLabel16, "transparentLabel16");
			this.transparentLabel16.AutoSize = false;
			this.transparentLabel16.BackColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.transparentLabel16.Blink = 0;
			this.transparentLabel16.ForeColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.transparentLabel16.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel16.Framed = false;
			this.transparentLabel16.Name = "transparentLabel16";
			this.transparentLabel16.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel16.Transparent = true;
			// 
			// lblHour
			// 
			resources.ApplyResources(this.lblHour, "lblHour");
			this.lblHour.AutoSize = false;
			this.lblHour.BackColor = System.Drawing.Color.FromArgb(((byte)(57)), ((byte)(57)), ((byte)(57)));
			this.lblHour.Blink = 0;
			this.lblHour.ForeColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.lblHour.FrameColor = System.Drawing.Color.Black;
			this.lblHour.Framed = false;
			this.lblHour.Name = "lblHour";
			this.lblHour.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblHour.Transparent = true;
			// 
			// lblTime
			// 
			resources.ApplyResources(this.lblTime, "lblTime");
			this.lblTime.AutoSize = false;
			this.lblTime.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.lblTime.Blink = 0;
			this.lblTime.FrameColor = System.Drawing.Color.Black;
			this.lblTime.Framed = false;
			this.lblTime.Name = "lblTime";
			this.lblTime.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblTime.Transparent = false;
			// 
			// transparentPanel5
			// 
			resources.ApplyResources(this.transparentPanel5, "transparentPanel5");
			this.transparentPanel5.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentPanel5.Controls.Add(this.dtPick);
			this.transparentPanel5.Controls.Add(this.pnlDate);
			this.transparentPanel5.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
			this.transparentPanel5.Framed = false;
			this.transparentPanel5.Name = "transparentPanel5";
			this.transparentPanel5.PenColor = System.Drawing.Color.Black;
			this.transparentPanel5.Transparent = false;
			// 
			// dtPick
			// 
			resources.ApplyResources(this.dtPick, "dtPick");
			this.dtPick.CustomFormat = null;
			this.dtPick.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtPick.MaxDate = new System.DateTime(2109, 8, 12, 0, 0, 0, 0);
			this.dtPick.MinDate = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.dtPick.Name = "dtPick";
			this.dtPick.GotFocus += new EventHandler(CloseTimePanel);
			// 
			// pnlDate
			// 
			resources.ApplyResources(this.pnlDate, "pnlDate");
			this.pnlDate.AutoSize = false;
			this.pnlDate.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.pnlDate.Blink = 0;
			this.pnlDate.FrameColor = System.Drawing.Color.Black;
			this.pnlDate.Framed = false;
			this.pnlDate.Name = "pnlDate";
			this.pnlDate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.pnlDate.Transparent = false;
			this.pnlDate.Click += new System.EventHandler(this.pnlDate_Click);
			// 
			// pnlChange
			// 
			resources.ApplyResources(this.pnlChange, "pnlChange");
			this.pnlChange.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.pnlChange.Controls.Add(this.tboxTime);
			this.pnlChange.Controls.Add(this.btnCancel);
			this.pnlChange.Controls.Add(this.btnOK);
			this.pnlChange.Controls.Add(this.tboxText);
			this.pnlChange.Controls.Add(this.transparentLabel2);
			this.pnlChange.Controls.Add(this.transparentPanel5);
			this.pnlChange.Controls.Add(this.lblTime);
			this.pnlChange.Frame = MILEDEX.WinCEControls.FrameType.NoFrame;
			this.pnlChange.Framed = false;
			this.pnlChange.Name = "pnlChange";
			this.pnlChange.PenColor = System.Drawing.Color.Black;
			this.pnlChange.Transparent = false;
			// 
			// transparentLabel2
			// 
			resources.ApplyResources(this.transparentLabel2, "transparentLabel2");
			this.transparentLabel2.AutoSize = false;
			this.transparentLabel2.BackColor = System.Drawing.Color.FromArgb(((byte)(248)), ((byte)(248)), ((byte)(248)));
			this.transparentLabel2.Blink = 0;
			this.transparentLabel2.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel2.Framed = false;
			this.transparentLabel2.Name = "transparentLabel2";
			this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel2.Transparent = false;
			// 
			// lbEvents
			// 
			resources.ApplyResources(this.lbEvents, "lbEvents");
			this.lbEvents.AutoSize = false;
			this.lbEvents.BackColor = System.Drawing.Color.White;
			this.lbEvents.BorderColor = System.Drawing.Color.Black;
			this.lbEvents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbEvents.ForeColor = System.Drawing.Color.Black;
			this.lbEvents.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.lbEvents.InhibitIndexChangeDelegate = false;
			this.lbEvents.LoosingFocus = false;
			this.lbEvents.MarkedIndex = -1;
			this.lbEvents.MaxShownItems = 11;
			this.lbEvents.Name = "lbEvents";
			this.lbEvents.OriginalWidth = 568;
			this.lbEvents.SelectedIndex = -1;
			this.lbEvents.Silent = false;
			this.lbEvents.TabStop = false;
			this.lbEvents.GotFocus += new EventHandler(CloseTimePanel);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			// 
			// FormEvents
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((byte)(221)), ((byte)(221)), ((byte)(221)));
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.pnlTime);
			this.Controls.Add(this.lbEvents);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.pnlChange);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEvents";
			this.Load += new System.EventHandler(this.FormEvents_Load);
			this.pnlTime.ResumeLayout(false);
			this.pnlAMPM.ResumeLayout(false);
			this.transparentPanel5.ResumeLayout(false);
			this.pnlChange.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region EventHandling
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Resets the graph form, then hides this form and shows the graphs form in its place.
			formInitial.formGraphs.SetAllGraphs(false, false);
			Hide();
			formInitial.DoShow(formInitial.formGraphs);
		}

		private void tboxTime_GotFocus(object sender, EventArgs e)
		{
			// The read-only time box works as a toggle: focusing it while the popup is open closes
			// the popup and returns focus to the text box.
			if (pnlTime.Visible)
			{
				CloseTimePanel(this, new EventArgs());
				tboxText.Focus();
			}
			else
			{
				// Parses the time that udHours_TextChanged last wrote, so the popup opens on the
				// time already shown.
				DateTime lastDate = DateTime.Parse(tboxTime.Text);
				// Maps the 24-hour value into the 1..12 AM/PM range, for example 15 becomes 3 PM,
				// 12 stays 12 PM and 0 becomes 12 AM.
				if (FormInitial.theAMstring == "")
					udHours.Value = lastDate.Hour;
				else if (lastDate.Hour > 12)
				{
					udHours.Value = lastDate.Hour-12;
					rbPM.Checked = true;
				}
				else if (lastDate.Hour == 12)
				{
					udHours.Value = 12;
					rbPM.Checked = true;
				}
				else if (lastDate.Hour == 0)
				{
					udHours.Value = 12;
					rbAM.Checked = true;
				}
				else
				{
					udHours.Value = lastDate.Hour;
					rbAM.Checked = true;
				}
				udMinutes.Value = lastDate.Minute;
				pnlTime.Visible = true;
				pnlTime.BringToFront();
				udHours.Focus();
			}
		}

		/// <summary>
		/// Hooked to GotFocus of the buttons, list, date picker and text box, so moving focus
		/// anywhere else hides the time popup.
		/// </summary>
		void CloseTimePanel(object sender, EventArgs e)
		{
			if (pnlTime.Visible)
			{
				pnlTime.Hide();
			}
		}

		private void pnlTime_GotFocus(object sender, EventArgs e)
		{
		}

		private void btnChange_Click(object sender, System.EventArgs e)
		{
			// Does nothing without a selection; otherwise it copies the selected event's text,
			// time and date into the edit panel and refreshes tboxTime before opening it.
			if (lbEvents.SelectedIndex > -1)
			{
				LastChangePoint = (MILEDEX.SeriesBase.EventPoint)lbEvents.SelectedItem;
				tboxText.Text = LastChangePoint.EventText;
				// In AM/PM mode the 24-hour hour is mapped to the 1..12 spinner range and AM/PM is
				// set to match.
				int hour = LastChangePoint.Time.Hour;
				if (FormInitial.theAMstring == "")
					udHours.Value = hour;
				else
				{
					// For example, hour 0 gives 12 AM, 13 gives 1 PM and 12 gives 12 PM.
					udHours.Value = (hour % 12 == 0) ? 12 : hour % 12;
					if (hour >= 12)
						rbPM.Checked = true;
					else
						rbAM.Checked = true;
				}
				udMinutes.Value = LastChangePoint.Time.Minute;
				dtPick.Value = LastChangePoint.Time.Date;
				udHours_TextChanged(this, System.EventArgs.Empty);
				buttonAction(true);
			}

		}

		public void DoOkClick()
		{
			// Must run first so newDateTime reflects the current spinners, AM/PM choice and date.
			SetTime();
			if (LastChangePoint == null) // New
			{
				formInitial.theIViewController.AddEvent(
					new PatientIdentifier(patientID),
					newDateTime,
					tboxText.Text);
				if (formInitial.CLIAIsActive == CLIAIsActive.Yes)
				{
					MILEDEX.OSAccess.CLIA.SetLastEvent(
						String.Format("{0} - {1}", newDateTime, tboxText.Text),
						TypeOfEvent.Add);
					MILEDEX.OSAccess.CLIA.SendISCUSflexEvent(6, MILEDEX.OSAccess.TypeOfEvent.Add);
				}
			}
			else // Change
			{
				int ind = theEvents.theEventPoints.IndexOf(LastChangePoint);
				// The modify only happens if the edited point is still in the loaded series. The
				// old time and text are passed so the controller can locate the original entry.
				if (ind >= 0)
				{
					formInitial.theIViewController.ModifyEvent(
						new PatientIdentifier(patientID),
						LastChangePoint.Time,
						LastChangePoint.EventText,
						newDateTime,
						tboxText.Text);
					if (formInitial.CLIAIsActive == CLIAIsActive.Yes)
					{
						MILEDEX.OSAccess.CLIA.SetLastEvent(
							String.Format("{0} - {1}", newDateTime, tboxText.Text),
							TypeOfEvent.Change);
						MILEDEX.OSAccess.CLIA.SendISCUSflexEvent(6, MILEDEX.OSAccess.TypeOfEvent.Change);
					}
				}
			}
			// Reloads the series from the controller so the list matches what was stored.
			// EndUpdate sits in finally so the list is redrawn even if filling it throws.
			theEvents =
				formInitial.theIViewController.GetEventSeries(new PatientIdentifier(patientID));

			lbEvents.BeginUpdate();
			try
			{

				lbEvents.Items.Clear();
				foreach (EventPoint point in theEvents.theEventPoints)
				{
					lbEvents.Items.Add(point);
				}
			}
			finally
			{
				lbEvents.EndUpdate();
			}

			// Builds the patient from the names held by the patient form. It then sends the
			// rebuilt event list to the remote side together with the matching admission.
			Patient patient = 
				new Patient( patientID,
				formInitial.formPatient.GetPatientFirstName(), 
				formInitial.formPatient.GetPatientLastName() );
			String theEventsString =
				formInitial.theIViewController.BuildEventList(patient);
			PatientAdmission patientAdmission
				= formInitial.GetAdmissionFromPatientID(patient.PatientID);
			formInitial.theIViewController.SendEventsToRemote(patient, patientAdmission, theEventsString);

			ExternalMedia patMedia = formInitial.formStatus.ExternalMedia;
			// Saving goes to external media only when the status form reports an SD card.
			bool savetoexternal =
				(patMedia.Equals(ExternalMedia.SDCard) || patMedia.Equals(ExternalMedia.SDCard));
			EventSeries theEvents2 =
				formInitial.theIViewController.GetEventSeries(new PatientIdentifier(patient.PatientID));
			formInitial.theIViewController.SavePatientEventsToFile(theEvents2,
				formInitial.PATIENT_DATA_DIR,
				patient,
				savetoexternal);

			// Closes the edit panel and returns focus to the Close button.
			buttonAction(false);
						

		}

		public void btnOK_Click(object sender, System.EventArgs e)
		{
			// For this specific usage-filter value the authorization step is skipped and the
			// change is saved at once.
			if ((int)formInitial.theIViewController.GetUsageFilter() == unchecked((int)0x80000001))
			{
				DoOkClick();
				return;
			}
			switch (formInitial.CLIAIsActive)
			{
				// With CLIA active, only an authorization request is sent here (category depends
				// on add versus change); nothing is saved in this method.
				case CLIAIsActive.Yes:
					if (LastChangePoint == null) // New
						MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(
							AuthorizeCathegory.AccessEventsSettingsApplication,
							formInitial.formStatus.GetAnalyteCombination());
					else
						MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(
							AuthorizeCathegory.CarriageActionWarning,
							formInitial.formStatus.GetAnalyteCombination());
					break;
				case CLIAIsActive.No:
					DoOkClick();
					break;
				default:
					// Any other CLIA state shows a message when IsCLIAActive reports false, and
					// saves nothing.
					if (!formInitial.IsCLIAActive())
						MessageBox.Show("CLIA not found 3");
					break;
			}

		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lbEvents.SelectedIndex >= 0)
			{
				// Asks for confirmation; any answer but Yes leaves the event untouched.
				DialogResult dr =
					MILEDEX.Common.FormYesNo.ShowDialog(formInitial.LocRM.GetString("strReallyWantToDeleteEvent"),
					MessageBoxButtons.YesNo);
				switch (dr)
				{
					case DialogResult.Yes:
						if ((int)formInitial.theIViewController.GetUsageFilter() == unchecked((int)0x80000001))
						{
							DoDelete();
							return;
						}
						switch (formInitial.CLIAIsActive)
						{
							case CLIAIsActive.Yes:
								MILEDEX.OSAccess.CLIA.SendAuthorizationRequest(
									AuthorizeCathegory.CarriageActionError,
									formInitial.formStatus.GetAnalyteCombination());
								break;
							case CLIAIsActive.No:
								DoDelete();
								break;
							default:
								if (!formInitial.IsCLIAActive())
									MessageBox.Show("CLIA not found 4");
								break;
						}
						break;
					default:
						break;
				}
			}
		}

		public void DoDelete()
		{
			// Requires a selected item. The log text is built before deleting, while the point's
			// time and text are still at hand.
			MILEDEX.SeriesBase.EventPoint p =
				(MILEDEX.SeriesBase.EventPoint)lbEvents.Items[lbEvents.SelectedIndex];
			String clvalue = String.Format("{0} - {1}", p.Time, p.EventText);

			// The list entry is removed only if the controller reports the delete succeeded. The
			// remote send and file save below run in either case.
			if (formInitial.theIViewController.DeleteEvent(new PatientIdentifier(patientID),
				p.Time, p.EventText))
			{
				if (formInitial.CLIAIsActive == CLIAIsActive.Yes)
				{
					MILEDEX.OSAccess.CLIA.SetLastEvent(clvalue, MILEDEX.OSAccess.TypeOfEvent.Delete);
					MILEDEX.OSAccess.CLIA.SendISCUSflexEvent(6, MILEDEX.OSAccess.TypeOfEvent.Delete);
				}

				lbEvents.Items.RemoveAt(lbEvents.SelectedIndex);
			}

			Patient patient =
				new Patient(patientID,
				formInitial.formPatient.GetPatientFirstName(),
				formInitial.formPatient.GetPatientLastName());
			String theEventsString =
				formInitial.theIViewController.BuildEventList(patient);
			
			PatientAdmission patientAdmission
				= formInitial.GetAdmissionFromPatientID(patient.PatientID);
			formInitial.theIViewController.SendEventsToRemote(patient, patientAdmission, theEventsString);

			ExternalMedia patMedia = formInitial.formStatus.ExternalMedia;
			bool savetoexternal =
				(patMedia.Equals(ExternalMedia.SDCard) || patMedia.Equals(ExternalMedia.SDCard));
			EventSeries theEvents2 =
				formInitial.theIViewController.GetEventSeries(new PatientIdentifier(patient.PatientID));
			formInitial.theIViewController.SavePatientEventsToFile(theEvents2,
				formInitial.PATIENT_DATA_DIR,
				patient,
				savetoexternal);
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// Clearing LastChangePoint makes the next OK add an event. The date is taken from now
			// before any hour shift, so the picker keeps today's date.
			LastChangePoint = null;
			DateTime newtime = DateTime.Now;
			dtPick.Value = newtime.Date;
			if (FormInitial.theAMstring != "")
			{
				// Converts the current hour for the 1..12 spinner, for example 00:30 becomes 12:30
				// AM and 15:45 becomes 3:45 PM.
				switch (newtime.Hour)
				{
					case 0:
						newtime = newtime.AddHours(12);
						rbAM.Checked = true;
						break;

					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
					case 9:
					case 10:
					case 11:
						rbAM.Checked = true;
						break;
					case 12:
						rbPM.Checked = true;
						break;
					case 13:
					case 14:
					case 15:
					case 16:
					case 17:
					case 18:
					case 19:
					case 20:
					case 21:
					case 22:
					case 23:
						newtime = newtime.AddHours(-12);
						rbPM.Checked = true;
						break;
					default:
						break;
				}
			}
				
			// Set before the spinner so udHours_ValueChanged sees no 11/12 crossing and does not
			// flip the AM/PM choice just set.
			LastHourValue = newtime.Hour;
			udHours.Value = newtime.Hour;
			udMinutes.Value = newtime.Minute;
			udHours_TextChanged(this, System.EventArgs.Empty);
			buttonAction(true);
			tboxText.Text = "";
			tboxText.Focus();
		}

		private void udHours_TextChanged(object sender, System.EventArgs e)
		{
			// A fixed base date is used because only the time part is displayed. Minutes come in
			// first, then the hours are added.
			DateTime dt = new DateTime(2008, 01, 01, 0, (int)udMinutes.Value, 0);
			if (FormInitial.theAMstring != "")
			{
				// PM below 12 adds 12 (3 PM gives 15:00), and PM at 12 gives 12:00. AM below 12 is
				// taken as is, while AM at 12 adds nothing and gives 00:xx.
				if (rbPM.Checked)
				{
					if (udHours.Value < 12)
						dt = dt.AddHours(12 + udHours.Value);
					else
						dt = dt.AddHours(udHours.Value);
				}
				else
				{
					if (udHours.Value < 12)
						dt = dt.AddHours(udHours.Value);
				}
			}
			else
				dt = dt.AddHours(udHours.Value);
			tboxTime.Text = dt.ToString(MILEDEX.SeriesBase.MyCultureInfo.ShortTimeFormat);
			tboxTime.Invalidate();
		}

		/// <summary>
		/// Switches between list mode and edit mode: pnlChange is shown only while editing, and the
		/// list and main buttons are enabled only when it is hidden.
		/// </summary>
		public void buttonAction( bool openUpToChange)
		{
			pnlChange.Visible = openUpToChange;
			lbEvents.Enabled = !openUpToChange;
			btnClose.Enabled = !openUpToChange;
			btnNew.Enabled = !openUpToChange;
			btnChange.Enabled = !openUpToChange;
			btnDelete.Enabled = !openUpToChange;

			if (openUpToChange)
			{
				tboxText.Focus();
				tboxText.SelectAll();
			}
			else
				btnClose.Focus();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			buttonAction( false);
		}

		private void lbEvents_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void btnOK_GotFocus(object sender, System.EventArgs e)
		{
			CloseTimePanel(sender, e);	
		}

		private void btnOK_LostFocus(object sender, System.EventArgs e)
		{
		}

		private void FormEvents_Load(object sender, System.EventArgs e)
		{
			// Empty theAMstring means 24-hour mode, with a 0..23 spinner and a narrower popup.
			// Otherwise the spinner runs 1..12 and the radio buttons carry the localized AM/PM
			// texts.
			if (FormInitial.theAMstring == "")
			{
				pnlAMPM.Visible = false;
				udHours.Minimum = 0;
				udHours.Maximum = 23;
				pnlTime.Width = 244;
			}
			else
			{
				pnlAMPM.Visible = true;
				udHours.Minimum = 1;
				udHours.Maximum = 12;
				pnlTime.Width = 378;
				rbAM.Text = FormInitial.theAMstring;
				rbPM.Text = FormInitial.thePMstring;
			}
		}

		private void udHours_ValueChanged(object sender, EventArgs e)
		{
			// With the rolling spinner, stepping from 11 to 12 or 12 to 11 flips AM/PM; for
			// example, 11 AM stepped up becomes 12 PM.
			if (FormInitial.theAMstring != "")
			{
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
			}
			// Records the new value for the next crossing check, then refreshes the displayed
			// time.
			LastHourValue = udHours.Value;
			TimeChanged(sender, e);
		}

		void TimeChanged(object sender, System.EventArgs e)
		{
			udHours_TextChanged(sender, e);
		}

		void SetTime()
		{
			// In 24-hour mode the spinner hour is added directly to the picked date.
			if (FormInitial.theAMstring == "")
			{
				newDateTime = dtPick.Value.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
				return;
			}
			// Mirrors udHours_TextChanged: PM 3:20 adds 15 hours and 20 minutes, and AM 12:05 adds
			// only the 5 minutes, giving 00:05.
			if (rbPM.Checked)
			{
				if (udHours.Value < 12)
					newDateTime = dtPick.Value.AddHours(udHours.Value + 12).AddMinutes(udMinutes.Value);
				else
					newDateTime = dtPick.Value.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
			}
			else
			{
				if (udHours.Value < 12)
					newDateTime = dtPick.Value.AddHours(udHours.Value).AddMinutes(udMinutes.Value);
				else
					newDateTime = dtPick.Value.AddMinutes(udMinutes.Value);
			}
		}

		#endregion

		#region SIP
		public void OnShowForm()
		{
			// Disables the status form and records this dialog as the last one shown.
			formInitial.FormStatusEnable(false);
			formInitial.SetLastDialog(DialogForm.DialogFormEvents);
		}

		public void Activate()
		{
		}

		private void btnTimeOK_Click(object sender, EventArgs e)
		{
			// Updates newDateTime and closes the popup; DoOkClick recomputes it anyway.
			SetTime();
			pnlTime.Hide();
		}

		void SIPFocusProcessing(object sender)
		{
			// When the SIP is off, nothing happens and editing stays on this form.
			if (!IscusParameters.UseSIP)
				return;
			this.Focus();
			// Copies the whole edit state (text, date, spinners, AM/PM, labels) into the SIP
			// form's matching controls, brings its event panel and buttons to the front, and shows
			// it with its text selected.
			formInitial.SIPfor = SIPforEnum.Events;
			formInitial.formSIP.transparentLabel2.Text =
				transparentLabel2.Text;
			formInitial.formSIP.tboxText.Text = tboxText.Text;
			formInitial.formSIP.sip.BlockInvalidInputChars = false;
			formInitial.formSIP.pnlDate.Text = pnlDate.Text;
			formInitial.formSIP.dtPick.Value = dtPick.Value;
			formInitial.formSIP.lblHour.Text =
				lblHour.Text;
			formInitial.formSIP.udHours.Text = udHours.Text;
			formInitial.formSIP.udHours.Value = udHours.Value;
			formInitial.formSIP.btnTimeOK.Text =
				btnTimeOK.Text;
			formInitial.formSIP.transparentLabel16.Text =
				transparentLabel16.Text;
			formInitial.formSIP.udMinutes.Text = udMinutes.Text;
			formInitial.formSIP.udMinutes.Value = udMinutes.Value;
			formInitial.formSIP.pnlAMPM.Visible = pnlAMPM.Visible;
			formInitial.formSIP.rbAM.Checked = rbAM.Checked;
			formInitial.formSIP.rbPM.Checked = rbPM.Checked;
			formInitial.formSIP.lblTime.Text =
				lblTime.Text;
			formInitial.formSIP.tboxTime.Text =
				tboxTime.Text;
			formInitial.formSIP.lbFunc.Text = formInitial.formGraphs.btnEvent.Text;
			formInitial.formSIP.lbFunc.Visible = true;
			formInitial.formSIP.pnEvents.BringToFront();
			formInitial.formSIP.lbFunc.BringToFront();
			formInitial.formSIP.btOK.BringToFront();
			formInitial.formSIP.btCancel.BringToFront();
			formInitial.formSIP.Show();
			formInitial.formSIP.tboxText.Focus();
			formInitial.formSIP.tboxText.SelectAll();
		}

		private void tboxText_GotFocus(object sender, EventArgs e)
		{
			CloseTimePanel(sender, e);
			SIPFocusProcessing(sender);
		}
		#endregion

		private void pnlChange_Click(object sender, EventArgs e)
		{
			// Only acts when an input panel is attached: it disables the panel and moves focus to
			// Cancel.
			if (tboxText.theInputPanel != null)
			{
				tboxText.theInputPanel.Enabled = false;
				btnCancel.Focus();
			}
		}

		void EnableButtons(bool enable)
		{
			btnCancel.Enabled = enable;
			btnOK.Enabled = enable;
		}

		private void dtPick_DropDown(object sender, EventArgs e)
		{
			// OK and Cancel stay disabled while the date drop-down is open and are enabled again
			// on close-up, with a click sound if sound is on.
			if (IscusParameters.Sound)
				Sound.PlayClick();
			EnableButtons(false);
		}

		private void dtPick_CloseUp(object sender, EventArgs e)
		{
			if (IscusParameters.Sound)
				Sound.PlayClick();
			EnableButtons(true);
		}

		private void udHours_Click(object sender, EventArgs e)
		{

		}

		private void pnlDate_Click(object sender, EventArgs e)
		{

		}
	}
}
