/*
 * Provides a Windows CE form that lists the patients in the device database next to the patient
 * data found on a chosen external medium (USB, SD card or network store), and moves data between
 * the two. Activate loads the database list on a helper thread and polls until it is done.
 * PatientDataScanner callbacks, passed to the UI thread through Invoke, fill the external list one
 * group at a time, and the scan-complete handler finishes it by filtering, sorting and ending the
 * list update. SetDataDevice sets the static device string and PATIENT_DATA_DIR from the media
 * radio buttons, and the store, delete and rescan paths read them. Loading copies XML files into a
 * temporary folder for a thread-pool import, and archiving moves patient folders older than a
 * cutoff into year folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using MILEDEX.WinCEControls;
using MILEDEX.OSAccess;
using MILEDEX.Common;
using MILEDEX.Common.GUI.Enums;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.Common.GUI;

namespace MILEDEX.UserGUI
{
	public class FormDatabase : MILEDEX.WinCEControls.FormWithTryAction, IForscusForms
	{
        /// <summary>
        /// Info-type text attached to each error entry that InvokedShowError posts to the status
        /// message list.
        /// </summary>
        private const string RUNINFO_INFOTYPE_RM_READ_ERROR = "RM file read error";
        /// <summary>
        /// When the controller's usage filter, cast to int, equals this value,
        /// coloredButtonStore_Click stores at once and does not consult CLIAIsActive.
        /// </summary>
        private const int STORE_WITHOUT_CLIA_USAGE_FILTER = -2147483647;
        public MILEDEX.WinCEControls.ColoredButton coloredButtonShow;
		public MILEDEX.WinCEControls.ColoredButton coloredButtonDelete;
		public MILEDEX.WinCEControls.ColoredButton coloredButtonStore;
		public MILEDEX.WinCEControls.ColoredButton coloredButtonReturn;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelPatient;
		private FormInitial formInitial;
		/// <summary>
		/// Patients from the last successful Activate load; its length bounds the selection index
		/// that Delete, Show and Store check before reading the selected row.
		/// </summary>
		private MILEDEX.Data.Patient[] allPatients;
		public MILEDEX.WinCEControls.ColoredButton coloredButtonLoadPatient;
        /// <summary>
        /// Archive cutoff: today's date minus ArchiveLimitMonths months. CopyArchive selects
        /// external groups whose EndDateTime is strictly earlier than this.
        /// </summary>
        private DateTime theArchiveDate = DateTime.Now.Date.AddMonths(-(int) IscusParameters.ArchiveLimitMonths);
        /// <summary>
        /// Static and written only by SetDataDevice; the scanner, store, delete and rescan paths
        /// read it, so a device must have been chosen before any of them run.
        /// </summary>
        private static string PATIENT_DATA_DIR;        				// \data or \archive folder of external media
        /// <summary>
        /// Static; set in SetDataDevice from the radio-button choice. It is compared with
        /// formInitial's USB and SD device strings and IscusParameters.NetworkStore to choose media
        /// types and error texts.
        /// </summary>
        private static string PATIENT_DATA_DEVICE_IN_FORMDATABASE;	// will point to Network, USB or SDCard
		/// <summary>
		/// Created in FormDatabase_Load; its found-data and scan-complete events are handled
		/// through Invoke.
		/// </summary>
		private PatientDataScanner patientDataScanner;
		public MILEDEX.WinCEControls.ColoredButton coloredButtonDeleteFromSD;
		private System.Windows.Forms.Label labelExternalMedia;
		private MILEDEX.WinCEControls.TransparentPanel panelShowIn;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
		private MILEDEX.WinCEControls.TransparentPanel panelShowLine;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxPatientContainers;
		private MILEDEX.WinCEControls.ListBoxOwnerDrawn listBoxPatients;
		private MILEDEX.WinCEControls.ListBoxOwnerDrawn listBoxSoundSDPatients;
		private MILEDEX.WinCEControls.TransparentLabel lblExternalMediaCount;
		public MILEDEX.WinCEControls.ColoredButton btnArchive;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel1;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
		private System.Windows.Forms.RadioButton rbDate;
		private System.Windows.Forms.RadioButton rbName;
		private System.Windows.Forms.RadioButton rbID;
        private MILEDEX.WinCEControls.TransparentPanel transparentPanel2;
        private MILEDEX.WinCEControls.CheckBoxSound cboxFinalOnly;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
        private MILEDEX.WinCEControls.RadioButtonSound rbtnAutoMedia;
        private MILEDEX.WinCEControls.RadioButtonSound rbtnSDCard;
        private MILEDEX.WinCEControls.RadioButtonSound rbtnUSB;
        private MILEDEX.WinCEControls.TransparentLabel lblArchiveDate;
        private MILEDEX.WinCEControls.CheckBoxSound cboxViewArchive;
        /// <summary>
        /// Error texts queued by the MoveDataToDatabase worker and drained by InvokedShowError on
        /// the UI thread; every enqueue and dequeue locks the queue.
        /// </summary>
        private System.Collections.Queue theErrors = new System.Collections.Queue();
        public MILEDEX.WinCEControls.ColoredButton btnMoveArchive;
        private ProgressBar progressBarLoadingDB;
		public FormDatabase(FormInitial f)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            formInitial = f;
            progressBarLoadingDB.BackColor = Color.FromArgb(152, 192, 224);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (FormDatabase));
            coloredButtonShow = new MILEDEX.WinCEControls.ColoredButton();
            coloredButtonDelete = new MILEDEX.WinCEControls.ColoredButton();
            coloredButtonStore = new MILEDEX.WinCEControls.ColoredButton();
            coloredButtonLoadPatient = new MILEDEX.WinCEControls.ColoredButton();
            coloredButtonDeleteFromSD = new MILEDEX.WinCEControls.ColoredButton();
            coloredButtonReturn = new MILEDEX.WinCEControls.ColoredButton();
            transparentLabelPatient = new MILEDEX.WinCEControls.TransparentLabel();
            labelExternalMedia = new System.Windows.Forms.Label();
            progressBarLoadingDB = new System.Windows.Forms.ProgressBar();
            panelShowIn = new MILEDEX.WinCEControls.TransparentPanel();
            transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
            comboBoxPatientContainers = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            panelShowLine = new MILEDEX.WinCEControls.TransparentPanel();
            listBoxPatients = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
            listBoxSoundSDPatients = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
            lblExternalMediaCount = new MILEDEX.WinCEControls.TransparentLabel();
            btnArchive = new MILEDEX.WinCEControls.ColoredButton();
            transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
            rbDate = new System.Windows.Forms.RadioButton();
            rbName = new System.Windows.Forms.RadioButton();
            rbID = new System.Windows.Forms.RadioButton();
            transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
            transparentPanel2 = new MILEDEX.WinCEControls.TransparentPanel();
            transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
            cboxFinalOnly = new MILEDEX.WinCEControls.CheckBoxSound();
            rbtnAutoMedia = new MILEDEX.WinCEControls.RadioButtonSound();
            rbtnSDCard = new MILEDEX.WinCEControls.RadioButtonSound();
            rbtnUSB = new MILEDEX.WinCEControls.RadioButtonSound();
            lblArchiveDate = new MILEDEX.WinCEControls.TransparentLabel();
            cboxViewArchive = new MILEDEX.WinCEControls.CheckBoxSound();
            btnMoveArchive = new MILEDEX.WinCEControls.ColoredButton();
            panelShowIn.SuspendLayout();
            transparentPanel1.SuspendLayout();
            transparentPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // coloredButtonShow
            // 
            resources.ApplyResources(coloredButtonShow, "coloredButtonShow");
            coloredButtonShow.BackColor = Color.FromArgb(153, 204, 153);
            coloredButtonShow.BackColorControl = null;
            coloredButtonShow.Blink = 0;
            coloredButtonShow.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            coloredButtonShow.LastControl = null;
            coloredButtonShow.MultipleLines = false;
            coloredButtonShow.Name = "coloredButtonShow";
            coloredButtonShow.NextControl = coloredButtonDelete;
            coloredButtonShow.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonShow.NormalImage")));
            coloredButtonShow.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonShow.PressedImage")));
            coloredButtonShow.RepeatKey = false;
            coloredButtonShow.Transparent = true;
            coloredButtonShow.Type = MILEDEX.WinCEControls.KeyType.None;
            coloredButtonShow.Click += new System.EventHandler(coloredButtonShow_Click);
            // 
            // coloredButtonDelete
            // 
            resources.ApplyResources(coloredButtonDelete, "coloredButtonDelete");
            coloredButtonDelete.BackColor = Color.FromArgb(153, 204, 153);
            coloredButtonDelete.BackColorControl = null;
            coloredButtonDelete.Blink = 0;
            coloredButtonDelete.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            coloredButtonDelete.LastControl = null;
            coloredButtonDelete.MultipleLines = false;
            coloredButtonDelete.Name = "coloredButtonDelete";
            coloredButtonDelete.NextControl = coloredButtonStore;
            coloredButtonDelete.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDelete.NormalImage")));
            coloredButtonDelete.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDelete.PressedImage")));
            coloredButtonDelete.RepeatKey = false;
            coloredButtonDelete.Transparent = true;
            coloredButtonDelete.Type = MILEDEX.WinCEControls.KeyType.None;
            coloredButtonDelete.Click += new System.EventHandler(coloredButtonDelete_Click);
            // 
            // coloredButtonStore
            // 
            resources.ApplyResources(coloredButtonStore, "coloredButtonStore");
            coloredButtonStore.BackColor = Color.FromArgb(153, 204, 153);
            coloredButtonStore.BackColorControl = null;
            coloredButtonStore.Blink = 0;
            coloredButtonStore.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            coloredButtonStore.LastControl = null;
            coloredButtonStore.MultipleLines = false;
            coloredButtonStore.Name = "coloredButtonStore";
            coloredButtonStore.NextControl = coloredButtonLoadPatient;
            coloredButtonStore.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonStore.NormalImage")));
            coloredButtonStore.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonStore.PressedImage")));
            coloredButtonStore.RepeatKey = false;
            coloredButtonStore.Transparent = true;
            coloredButtonStore.Type = MILEDEX.WinCEControls.KeyType.None;
            coloredButtonStore.Click += new System.EventHandler(coloredButtonStore_Click);
            // 
            // coloredButtonLoadPatient
            // 
            resources.ApplyResources(coloredButtonLoadPatient, "coloredButtonLoadPatient");
            coloredButtonLoadPatient.BackColor = Color.FromArgb(153, 204, 153);
            coloredButtonLoadPatient.BackColorControl = null;
            coloredButtonLoadPatient.Blink = 0;
            coloredButtonLoadPatient.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            coloredButtonLoadPatient.LastControl = null;
            coloredButtonLoadPatient.MultipleLines = false;
            coloredButtonLoadPatient.Name = "coloredButtonLoadPatient";
            coloredButtonLoadPatient.NextControl = coloredButtonDeleteFromSD;
            coloredButtonLoadPatient.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonLoadPatient.NormalImage")));
            coloredButtonLoadPatient.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonLoadPatient.PressedImage")));
            coloredButtonLoadPatient.RepeatKey = false;
            coloredButtonLoadPatient.Transparent = true;
            coloredButtonLoadPatient.Type = MILEDEX.WinCEControls.KeyType.None;
            coloredButtonLoadPatient.Click += new System.EventHandler(coloredButtonLoadPatient_Click);
            // 
            // coloredButtonDeleteFromSD
            // 
            resources.ApplyResources(coloredButtonDeleteFromSD, "coloredButtonDeleteFromSD");
            coloredButtonDeleteFromSD.BackColor = Color.FromArgb(153, 204, 153);
            coloredButtonDeleteFromSD.BackColorControl = null;
            coloredButtonDeleteFromSD.Blink = 0;
            coloredButtonDeleteFromSD.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            coloredButtonDeleteFromSD.LastControl = null;
            coloredButtonDeleteFromSD.MultipleLines = false;
            coloredButtonDeleteFromSD.Name = "coloredButtonDeleteFromSD";
            coloredButtonDeleteFromSD.NextControl = coloredButtonReturn;
            coloredButtonDeleteFromSD.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDeleteFromSD.NormalImage")));
            coloredButtonDeleteFromSD.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDeleteFromSD.PressedImage")));
            coloredButtonDeleteFromSD.RepeatKey = false;
            coloredButtonDeleteFromSD.Transparent = true;
            coloredButtonDeleteFromSD.Type = MILEDEX.WinCEControls.KeyType.None;
            coloredButtonDeleteFromSD.Click += new System.EventHandler(coloredButtonDeleteFromSD_Click);
            // 
            // coloredButtonReturn
            // 
            resources.ApplyResources(coloredButtonReturn, "coloredButtonReturn");
            coloredButtonReturn.BackColor = Color.FromArgb(153, 204, 153);
            coloredButtonReturn.BackColorControl = null;
            coloredButtonReturn.Blink = 0;
            coloredButtonReturn.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            coloredButtonReturn.LastControl = null;
            coloredButtonReturn.MultipleLines = false;
            coloredButtonReturn.Name = "coloredButtonReturn";
            coloredButtonReturn.NextControl = coloredButtonShow;
            coloredButtonReturn.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.NormalImage")));
            coloredButtonReturn.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.PressedImage")));
            coloredButtonReturn.RepeatKey = false;
            coloredButtonReturn.Transparent = true;
            coloredButtonReturn.Type = MILEDEX.WinCEControls.KeyType.None;
            coloredButtonReturn.Click += new System.EventHandler(coloredButtonReturn_Click);
            // 
            // transparentLabelPatient
            // 
            resources.ApplyResources(transparentLabelPatient, "transparentLabelPatient");
            transparentLabelPatient.AutoSize = false;
            transparentLabelPatient.BackColor = Color.FromArgb(221, 221, 221);
            transparentLabelPatient.Blink = 0;
            transparentLabelPatient.FrameColor = Color.Black;
            transparentLabelPatient.Framed = false;
            transparentLabelPatient.Name = "transparentLabelPatient";
            transparentLabelPatient.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            transparentLabelPatient.Transparent = false;
            // 
            // labelExternalMedia
            // 
            resources.ApplyResources(labelExternalMedia, "labelExternalMedia");
            labelExternalMedia.ForeColor = Color.FromArgb(57, 57, 57);
            labelExternalMedia.Name = "labelExternalMedia";
            // 
            // progressBarLoadingDB
            // 
            resources.ApplyResources(progressBarLoadingDB, "progressBarLoadingDB");
            progressBarLoadingDB.Name = "progressBarLoadingDB";
            // 
            // panelShowIn
            // 
            resources.ApplyResources(panelShowIn, "panelShowIn");
            panelShowIn.BackColor = Color.FromArgb(248, 248, 248);
            panelShowIn.Controls.Add(transparentLabel2);
            panelShowIn.Frame = MILEDEX.WinCEControls.FrameType.Box;
            panelShowIn.Framed = true;
            panelShowIn.Name = "panelShowIn";
            panelShowIn.PenColor = Color.Black;
            panelShowIn.Transparent = false;
            // 
            // transparentLabel2
            // 
            resources.ApplyResources(transparentLabel2, "transparentLabel2");
            transparentLabel2.AutoSize = false;
            transparentLabel2.BackColor = Color.FromArgb(248, 248, 248);
            transparentLabel2.Blink = 0;
            transparentLabel2.ForeColor = Color.FromArgb(57, 57, 57);
            transparentLabel2.FrameColor = Color.Black;
            transparentLabel2.Framed = false;
            transparentLabel2.Name = "transparentLabel2";
            transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            transparentLabel2.Transparent = false;
            // 
            // comboBoxPatientContainers
            // 
            resources.ApplyResources(comboBoxPatientContainers, "comboBoxPatientContainers");
            comboBoxPatientContainers.AutoSize = false;
            comboBoxPatientContainers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            comboBoxPatientContainers.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
            comboBoxPatientContainers.MaxShownItems = 8;
            comboBoxPatientContainers.Name = "comboBoxPatientContainers";
            comboBoxPatientContainers.SelectedIndex = -1;
            comboBoxPatientContainers.ShowingItems = false;
            comboBoxPatientContainers.Silent = false;
            // 
            // panelShowLine
            // 
            resources.ApplyResources(panelShowLine, "panelShowLine");
            panelShowLine.BackColor = Color.FromArgb(178, 178, 178);
            panelShowLine.Frame = MILEDEX.WinCEControls.FrameType.Box;
            panelShowLine.Framed = true;
            panelShowLine.Name = "panelShowLine";
            panelShowLine.PenColor = Color.FromArgb(178, 178, 178);
            panelShowLine.Transparent = false;
            // 
            // listBoxPatients
            // 
            resources.ApplyResources(listBoxPatients, "listBoxPatients");
            listBoxPatients.AutoSize = false;
            listBoxPatients.BackColor = Color.White;
            listBoxPatients.BorderColor = Color.Black;
            listBoxPatients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            listBoxPatients.ForeColor = Color.Black;
            listBoxPatients.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
            listBoxPatients.InhibitIndexChangeDelegate = false;
            listBoxPatients.LoosingFocus = false;
            listBoxPatients.MarkedIndex = -1;
            listBoxPatients.MaxShownItems = 7;
            listBoxPatients.Name = "listBoxPatients";
            listBoxPatients.OriginalWidth = 460;
            listBoxPatients.SelectedIndex = -1;
            listBoxPatients.Silent = false;
            listBoxPatients.SelectedIndexChanged += new System.EventHandler(listBoxPatients_SelectedIndexChanged);
            // 
            // listBoxSoundSDPatients
            // 
            resources.ApplyResources(listBoxSoundSDPatients, "listBoxSoundSDPatients");
            listBoxSoundSDPatients.AutoSize = false;
            listBoxSoundSDPatients.BackColor = Color.White;
            listBoxSoundSDPatients.BorderColor = Color.Black;
            listBoxSoundSDPatients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            listBoxSoundSDPatients.ForeColor = Color.Black;
            listBoxSoundSDPatients.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
            listBoxSoundSDPatients.InhibitIndexChangeDelegate = false;
            listBoxSoundSDPatients.LoosingFocus = false;
            listBoxSoundSDPatients.MarkedIndex = -1;
            listBoxSoundSDPatients.MaxShownItems = 7;
            listBoxSoundSDPatients.Name = "listBoxSoundSDPatients";
            listBoxSoundSDPatients.OriginalWidth = 460;
            listBoxSoundSDPatients.SelectedIndex = -1;
            listBoxSoundSDPatients.Silent = false;
            listBoxSoundSDPatients.SelectedIndexChanged += new System.EventHandler(listBoxSoundSDPatients_SelectedIndexChanged);
            // 
            // lblExternalMediaCount
            // 
            resources.ApplyResources(lblExternalMediaCount, "lblExternalMediaCount");
            lblExternalMediaCount.AutoSize = false;
            lblExternalMediaCount.BackColor = Color.FromArgb(221, 221, 221);
            lblExternalMediaCount.Blink = 0;
            lblExternalMediaCount.ForeColor = Color.FromArgb(57, 57, 57);
            lblExternalMediaCount.FrameColor = Color.Black;
            lblExternalMediaCount.Framed = false;
            lblExternalMediaCount.Name = "lblExternalMediaCount";
            lblExternalMediaCount.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            lblExternalMediaCount.Transparent = false;
            // 
            // btnArchive
            // 
            resources.ApplyResources(btnArchive, "btnArchive");
            btnArchive.BackColor = Color.FromArgb(153, 204, 153);
            btnArchive.BackColorControl = null;
            btnArchive.Blink = 0;
            btnArchive.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            btnArchive.LastControl = null;
            btnArchive.MultipleLines = false;
            btnArchive.Name = "btnArchive";
            btnArchive.NextControl = coloredButtonReturn;
            btnArchive.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnArchive.NormalImage")));
            btnArchive.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnArchive.PressedImage")));
            btnArchive.RepeatKey = false;
            btnArchive.Transparent = true;
            btnArchive.Type = MILEDEX.WinCEControls.KeyType.None;
            btnArchive.Click += new System.EventHandler(btnArchive_Click);
            // 
            // transparentPanel1
            // 
            resources.ApplyResources(transparentPanel1, "transparentPanel1");
            transparentPanel1.BackColor = Color.FromArgb(248, 248, 248);
            transparentPanel1.Controls.Add(rbDate);
            transparentPanel1.Controls.Add(rbName);
            transparentPanel1.Controls.Add(rbID);
            transparentPanel1.Controls.Add(transparentLabel1);
            transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
            transparentPanel1.Framed = true;
            transparentPanel1.Name = "transparentPanel1";
            transparentPanel1.PenColor = Color.Black;
            transparentPanel1.Transparent = false;
            // 
            // rbDate
            // 
            resources.ApplyResources(rbDate, "rbDate");
            rbDate.Name = "rbDate";
            rbDate.TabStop = false;
            rbDate.CheckedChanged += new System.EventHandler(rbID_CheckedChanged);
            // 
            // rbName
            // 
            resources.ApplyResources(rbName, "rbName");
            rbName.Name = "rbName";
            rbName.TabStop = false;
            rbName.CheckedChanged += new System.EventHandler(rbID_CheckedChanged);
            // 
            // rbID
            // 
            resources.ApplyResources(rbID, "rbID");
            rbID.Checked = true;
            rbID.Name = "rbID";
            rbID.CheckedChanged += new System.EventHandler(rbID_CheckedChanged);
            // 
            // transparentLabel1
            // 
            resources.ApplyResources(transparentLabel1, "transparentLabel1");
            transparentLabel1.AutoSize = false;
            transparentLabel1.BackColor = Color.FromArgb(248, 248, 248);
            transparentLabel1.Blink = 0;
            transparentLabel1.ForeColor = Color.FromArgb(57, 57, 57);
            transparentLabel1.FrameColor = Color.Black;
            transparentLabel1.Framed = false;
            transparentLabel1.Name = "transparentLabel1";
            transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            transparentLabel1.Transparent = false;
            // 
            // transparentPanel2
            // 
            resources.ApplyResources(transparentPanel2, "transparentPanel2");
            transparentPanel2.BackColor = Color.FromArgb(248, 248, 248);
            transparentPanel2.Controls.Add(transparentLabel3);
            transparentPanel2.Controls.Add(cboxFinalOnly);
            transparentPanel2.Frame = MILEDEX.WinCEControls.FrameType.Box;
            transparentPanel2.Framed = true;
            transparentPanel2.Name = "transparentPanel2";
            transparentPanel2.PenColor = Color.Black;
            transparentPanel2.Transparent = false;
            // 
            // transparentLabel3
            // 
            resources.ApplyResources(transparentLabel3, "transparentLabel3");
            transparentLabel3.AutoSize = false;
            transparentLabel3.BackColor = Color.FromArgb(248, 248, 248);
            transparentLabel3.Blink = 0;
            transparentLabel3.ForeColor = Color.FromArgb(57, 57, 57);
            transparentLabel3.FrameColor = Color.Black;
            transparentLabel3.Framed = false;
            transparentLabel3.Name = "transparentLabel3";
            transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            transparentLabel3.Transparent = false;
            // 
            // cboxFinalOnly
            // 
            resources.ApplyResources(cboxFinalOnly, "cboxFinalOnly");
            cboxFinalOnly.Name = "cboxFinalOnly";
            cboxFinalOnly.PenColor = SystemColors.ControlText;
            cboxFinalOnly.Silent = true;
            cboxFinalOnly.CheckStateChanged += new System.EventHandler(cboxFinalOnly_CheckStateChanged);
            // 
            // rbtnAutoMedia
            // 
            resources.ApplyResources(rbtnAutoMedia, "rbtnAutoMedia");
            rbtnAutoMedia.Checked = true;
            rbtnAutoMedia.Name = "rbtnAutoMedia";
            rbtnAutoMedia.PenColor = SystemColors.ControlText;
            rbtnAutoMedia.Silent = true;
            rbtnAutoMedia.CheckedChanged += new System.EventHandler(rbtnSDCard_CheckedChanged);
            // 
            // rbtnSDCard
            // 
            resources.ApplyResources(rbtnSDCard, "rbtnSDCard");
            rbtnSDCard.Name = "rbtnSDCard";
            rbtnSDCard.PenColor = SystemColors.ControlText;
            rbtnSDCard.Silent = true;
            rbtnSDCard.TabStop = false;
            rbtnSDCard.CheckedChanged += new System.EventHandler(rbtnSDCard_CheckedChanged);
            // 
            // rbtnUSB
            // 
            resources.ApplyResources(rbtnUSB, "rbtnUSB");
            rbtnUSB.Name = "rbtnUSB";
            rbtnUSB.PenColor = SystemColors.ControlText;
            rbtnUSB.Silent = true;
            rbtnUSB.TabStop = false;
            rbtnUSB.CheckedChanged += new System.EventHandler(rbtnSDCard_CheckedChanged);
            // 
            // lblArchiveDate
            // 
            resources.ApplyResources(lblArchiveDate, "lblArchiveDate");
            lblArchiveDate.AutoSize = false;
            lblArchiveDate.BackColor = Color.FromArgb(221, 221, 221);
            lblArchiveDate.Blink = 0;
            lblArchiveDate.ForeColor = Color.FromArgb(57, 57, 57);
            lblArchiveDate.FrameColor = Color.Black;
            lblArchiveDate.Framed = false;
            lblArchiveDate.Name = "lblArchiveDate";
            lblArchiveDate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            lblArchiveDate.Transparent = false;
            // 
            // cboxViewArchive
            // 
            resources.ApplyResources(cboxViewArchive, "cboxViewArchive");
            cboxViewArchive.Name = "cboxViewArchive";
            cboxViewArchive.PenColor = SystemColors.ControlText;
            cboxViewArchive.Silent = true;
            cboxViewArchive.CheckStateChanged += new System.EventHandler(rbtnSDCard_CheckedChanged);
            // 
            // btnMoveArchive
            // 
            resources.ApplyResources(btnMoveArchive, "btnMoveArchive");
            btnMoveArchive.BackColor = Color.FromArgb(153, 204, 153);
            btnMoveArchive.BackColorControl = null;
            btnMoveArchive.Blink = 0;
            btnMoveArchive.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            btnMoveArchive.LastControl = null;
            btnMoveArchive.MultipleLines = false;
            btnMoveArchive.Name = "btnMoveArchive";
            btnMoveArchive.NextControl = coloredButtonReturn;
            btnMoveArchive.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnMoveArchive.NormalImage")));
            btnMoveArchive.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnMoveArchive.PressedImage")));
            btnMoveArchive.RepeatKey = false;
            btnMoveArchive.Transparent = true;
            btnMoveArchive.Type = MILEDEX.WinCEControls.KeyType.None;
            btnMoveArchive.Click += new System.EventHandler(btnMoveArchive_Click);
            // 
            // FormDatabase
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            BackColor = Color.FromArgb(221, 221, 221);
            ControlBox = false;
            Controls.Add(transparentPanel2);
            Controls.Add(btnMoveArchive);
            Controls.Add(cboxViewArchive);
            Controls.Add(lblArchiveDate);
            Controls.Add(rbtnUSB);
            Controls.Add(rbtnSDCard);
            Controls.Add(rbtnAutoMedia);
            Controls.Add(transparentPanel1);
            Controls.Add(lblExternalMediaCount);
            Controls.Add(listBoxSoundSDPatients);
            Controls.Add(listBoxPatients);
            Controls.Add(comboBoxPatientContainers);
            Controls.Add(coloredButtonShow);
            Controls.Add(panelShowIn);
            Controls.Add(transparentLabelPatient);
            Controls.Add(panelShowLine);
            Controls.Add(coloredButtonDeleteFromSD);
            Controls.Add(progressBarLoadingDB);
            Controls.Add(labelExternalMedia);
            Controls.Add(coloredButtonReturn);
            Controls.Add(coloredButtonStore);
            Controls.Add(coloredButtonDelete);
            Controls.Add(coloredButtonLoadPatient);
            Controls.Add(btnArchive);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormDatabase";
            Load += new System.EventHandler(FormDatabase_Load);
            GotFocus += new System.EventHandler(FormDatabase_GotFocus);
            panelShowIn.ResumeLayout(false);
            transparentPanel1.ResumeLayout(false);
            transparentPanel2.ResumeLayout(false);
            ResumeLayout(false);
        }
		#endregion

		private void coloredButtonReturn_Click(object sender, System.EventArgs e)
		{
			// Stops any scan in progress before returning to the actions form, because scan
			// callbacks update this form's external list.
			patientDataScanner.StopScanForAdmissionData();
			formInitial.DoShow(formInitial.formActions);
			Hide();	
		}

		/// <summary>
		/// Full refresh that hides the external buttons as well.
		/// </summary>
		public void Activate()
		{
			Activate(true);
		}

		/// <summary>
		/// Reloads the database list and rescans the external medium. RefreshSDListBox clears the
		/// external list whatever clearSDListBox is, so the flag only decides whether the external
		/// buttons are hidden and the external selection is reset here; Delete passes false.
		/// </summary>
		private void Activate(bool clearSDListBox)
		{
			// Both lists enter update mode. The finally block ends the database list's update, and
			// the no-exception scan-complete handler ends the external list's update after the
			// rescan.
			this.listBoxPatients.BeginUpdate();
			this.listBoxSoundSDPatients.BeginUpdate();
			lblExternalMediaCount.Text = "(0)";
			// The archive buttons stay off until a scan completes without an exception and the
			// completion handler enables them again.
			btnArchive.Enabled = false;
            this.btnMoveArchive.Enabled = false;
            
            try
			{
				listBoxPatients.Items.Clear();
                if (clearSDListBox)
                {
                    listBoxSoundSDPatients.Items.Clear();
                    SetExternalMediaButtons(false);
                }
                this.RefreshSDListBox();  // External must be scanned whenever this form is activated
				// Patients and their admissions are read on a separate thread while this thread
				// checks the Done flag once a second, so the call blocks for at least one second.
				ThreadHelper th = new ThreadHelper();
				th.theIViewController = formInitial.theIViewController;
				Thread t = new Thread(new ThreadStart(th.Execute));
				t.Start();
				while (!th.Done)
				{
					Thread.Sleep(1000);
				}
				// A null result means GetAllPatients threw inside ThreadHelper.Execute. A single
				// Error row is shown, and allPatients keeps its previous value.
				if (th.allPatients == null)
				{
					this.listBoxPatients.Items.Add(new PatientForListbox("Error", "Error", "Error", "", false, DateTime.Now));
				}
				else
				{
					// Notes and end times match th.allPatients by index, as ThreadHelper fills
					// them.
					for (int i = 0; i < th.allPatients.Length; i++)
					{
						MILEDEX.Data.Patient p = th.allPatients[i];
						this.listBoxPatients.Items.Add(new PatientForListbox(p.PatientID, p.FirstName, p.LastName, th.allNotes[i], p.Final, th.allEndDateTime[i]));
					}
					this.allPatients = th.allPatients;
				}
				// Nothing is selected after a reload, so Show, Delete and Store start disabled.
				listBoxPatients.SelectedIndex = -1;
				SetButtonsEnabled(false);
				this.Refresh();
				this.Invalidate();
				this.Show();
			}
			finally
			{
				this.listBoxPatients.EndUpdate();
                // Recomputed after every reload, so the label and CopyArchive follow the current
                // day and the current ArchiveLimitMonths.
                theArchiveDate = DateTime.Now.Date.AddMonths(-(int)IscusParameters.ArchiveLimitMonths);
                this.lblArchiveDate.Text = theArchiveDate.ToShortDateString();
            }
		}

		/// <summary>
		/// Runs on the worker thread that Activate starts. It reads every patient and, for each,
		/// the latest admission date with that admission's note. Activate reads the public arrays
		/// only after Done is set.
		/// </summary>
		private class ThreadHelper
		{
			public MILEDEX.ViewLibrary.Interfaces.IViewController theIViewController;		// Must have this member
			public MILEDEX.Data.Patient[] allPatients;										// Members here are the results
			public string[] allNotes;
			public DateTime[] allEndDateTime;
			public MILEDEX.Data.PatientAdmission[] allAdmissions;
			private DateTime nextAdmissionDate;
			public bool Done;																		// Indicate to parent thread when we are done
			public void Execute()
			{
				// Any exception is swallowed. If GetAllPatients fails, allPatients stays null. A
				// later failure leaves the remaining patients with empty notes and
				// DateTime.MinValue end times.
				try
				{
					// Makes the necessary calls on *this that generate the results.
					// Stores the results in public members.
					this.allPatients = theIViewController.GetAllPatients();
					allNotes = new string[allPatients.Length];
					allEndDateTime = new DateTime[allPatients.Length];
					for (int n = 0; n < allNotes.Length; n++)
					{
						allNotes[n] = "";
					}
					// For each admission the date compared is the end date when the admission is
					// closed, otherwise the admission date, and the latest one wins with its note.
					// Example: a closed admission ending on day 10 and an open one admitted on day
					// 12 give day 12 and the open admission's note.
					for (int i = 0; i < allPatients.Length; i++)
					{
						allEndDateTime[i] = DateTime.MinValue;
						this.allAdmissions =  theIViewController.GetAllAdmissions(allPatients[i].PatientID);
						foreach (MILEDEX.Data.PatientAdmission a in this.allAdmissions)
						{
							if (a.Closed)
							{
								this.nextAdmissionDate = a.AdmissionEndDate;
							}
							else
							{
								this.nextAdmissionDate = a.AdmissionDate;
							}
							// The comparison is strict: a patient with no later-dated admission
							// keeps MinValue and an empty note, and of two equal dates the first
							// one read keeps its note.
							if (this.nextAdmissionDate > allEndDateTime[i])
							{
								allNotes[i] = a.Note;
								allEndDateTime[i] = this.nextAdmissionDate;
							}
						}
					}
				}
				catch
				{
				}
				finally
				{
					this.Done = true;  // So parent thread will know that we are finished.
				}
			}
		}

		/// <summary>
		/// Entry point when the form is shown. It prepares the positions and the external list once
		/// per arrival from another dialog, then passes false to formInitial.FormStatusEnable.
		/// </summary>
		public void OnShowForm()
		{
			GotFocusAction();
			this.formInitial.FormStatusEnable(false);
		}

		private void FormDatabase_GotFocus(object sender, System.EventArgs e)
		{
			// This is not used
		}

		/// <summary>
		/// Sets Delete, Show and Store together; used to disable all three after a reload.
		/// </summary>
		private void SetButtonsEnabled(bool enable)
		{
			coloredButtonDelete.Enabled = enable;
			coloredButtonShow.Enabled = enable;
			coloredButtonStore.Enabled = enable;
		}

		/// <summary>
		/// A patient counts as active when formInitial returns an admission for its ID.
		/// </summary>
		private bool IsPatientActive(string patientID)
		{
			MILEDEX.Data.PatientAdmission patientAdmission = formInitial.GetAdmissionFromPatientID(patientID);
			return !(patientAdmission == null);
		}

		/// <summary>
		/// Show is off for an active patient or when no row is selected. The position combo follows
		/// Show's state, so a target position can be changed only while Show is usable.
		/// </summary>
		private void CheckShowButton(bool patientIsActive)
		{
			// Set Show button enable
			if (patientIsActive)  // Can't show patient
			{
				coloredButtonShow.Enabled = false;
			}
			else
			{
				coloredButtonShow.Enabled = (listBoxPatients.SelectedIndex >= 0);
			}
			comboBoxPatientContainers.Enabled = coloredButtonShow.Enabled;
		}

		/// <summary>
		/// Preselects a target position. For an active patient this is its own position. Otherwise
		/// it is the first position whose item text has six characters or fewer, which this form
		/// treats as free, because Show rejects longer texts as occupied. If no position is free,
		/// the selection is left as it is.
		/// </summary>
		private void SuggestPosition()
		{
			int position = -1;
			if (GetSelectedPatientIsActive(out position))
			{
				this.comboBoxPatientContainers.SelectedIndex = position;
			}
			else  // set to any position which does not have patient data
			{
				for (int p = 0; p < this.comboBoxPatientContainers.Items.Count; p++)
				{
					if (this.comboBoxPatientContainers.Items[p].ToString().Length <= 6)  
					{
						this.comboBoxPatientContainers.SelectedIndex = p;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The body runs only when the last dialog recorded by formInitial is some other form, so
		/// repeated calls while this form is recorded as last change nothing.
		/// </summary>
		private void GotFocusAction()
		{
			if (formInitial.GetLastDialog() != DialogForm.DialogFormDatabase)
			{
				// Copies the first NrOfPatientPositions items from the patient form's combo, so
				// both combos show the same occupancy text.
				this.comboBoxPatientContainers.Items.Clear();
				for (int p = 0; p < IscusParameters.NrOfPatientPositions; p++)
				{
					this.comboBoxPatientContainers.Items.Add(formInitial.formPatient.comboBoxPatientContainers.Items[p]);
				}
				formInitial.ActivateStatusMessages();
				// Checked again after ActivateStatusMessages. The rescan and the last-dialog mark
				// happen only if this form is still not recorded as the last dialog.
				if (formInitial.GetLastDialog() != DialogForm.DialogFormDatabase)
				{
					this.RefreshSDListBox();
					formInitial.SetLastDialog(DialogForm.DialogFormDatabase);
				}
				// Selects the first free position (text of six characters or fewer) and falls back
				// to position 0 when every position is occupied.
				for (int p = 0; p < this.comboBoxPatientContainers.Items.Count; p++)
				{
					if (this.comboBoxPatientContainers.Items[p].ToString().Length <= 6)  
					{
						this.comboBoxPatientContainers.SelectedIndex = p;
						break;
					}
				}
				if (this.comboBoxPatientContainers.SelectedIndex < 0)
				{
					this.comboBoxPatientContainers.SelectedIndex = 0;
				}
				
			}
		}

		/// <summary>
		/// Needs a selection within allPatients and a Yes on the confirmation that names the
		/// patient. If DeletePatient fails, an error is shown, but the list is reloaded either way.
		/// </summary>
		private void coloredButtonDelete_Click(object sender, System.EventArgs e)
		{
			// Call UL to delete patient from list
			if ((listBoxPatients.SelectedIndex >= 0) && (listBoxPatients.SelectedIndex < this.allPatients.GetLength(0)) && FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("stringDBDeletePatient"), (listBoxPatients.SelectedItem as PatientForListbox).PatientID, (listBoxPatients.SelectedItem as PatientForListbox).FirstName, (listBoxPatients.SelectedItem as PatientForListbox).LastName), System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				try
				{
					formInitial.theIViewController.DeletePatient((listBoxPatients.SelectedItem as PatientForListbox).PatientID);
				}
				catch
				{
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strDeletePatientError"), (listBoxPatients.SelectedItem as PatientForListbox).PatientID));
				}
				// Activate(false) reloads the database list without hiding the external buttons
				// itself.
				this.Activate(false);
			}
		}

		/// <summary>
		/// Places a stored patient from the database into a patient position, starts a new
		/// admission for it, and opens the graphs.
		/// </summary>
		private void coloredButtonShow_Click(object sender, System.EventArgs e)
		{
			// With no position chosen, this loop keeps selecting free positions without stopping,
			// so the last free position found ends up selected.
			if (this.comboBoxPatientContainers.SelectedIndex < 0)  // try to get any empty position
			{
				for (int p = 0; p < this.comboBoxPatientContainers.Items.Count; p++)
				{
					if (this.comboBoxPatientContainers.Items[p].ToString().Length <= 6)  
					{
						this.comboBoxPatientContainers.SelectedIndex = p;
					}
				}
			}
			if (this.comboBoxPatientContainers.SelectedIndex < 0)
			{
				FormYesNo.ShowDialog(formInitial.LocRM.GetString("strNoPatientPositionFree"));
				return;
			}
			// Nothing happens when no database row is selected.
			if (listBoxPatients.SelectedIndex >= 0)
			{
				if (this.comboBoxPatientContainers.SelectedItem.ToString().Length > 6)  // occupied
				{
					// Positions are shown one-based: index 2 is reported as P3:.
					string pos = string.Format("P{0}:", this.comboBoxPatientContainers.SelectedIndex+1);
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strPatientPositionOccupied"), pos));
					return;
				}
				else
				{
					if (listBoxPatients.SelectedIndex < this.allPatients.GetLength(0))
					{
						try
						{
							PatientForListbox pf = new PatientForListbox((listBoxPatients.SelectedItem as PatientForListbox).PatientID, 
								(listBoxPatients.SelectedItem as PatientForListbox).FirstName, 
								(listBoxPatients.SelectedItem as PatientForListbox).LastName, 
								(listBoxPatients.SelectedItem as PatientForListbox).Note, 
								(listBoxPatients.SelectedItem as PatientForListbox).Final,
								(listBoxPatients.SelectedItem as PatientForListbox).EndDateTime);
							// The same ID, compared case-insensitively, may not already be
							// registered in any position. A match shows a message and returns, and
							// the finally block still resets the cursor.
							for (int i = 0; i < formInitial.formPatient.theRegisteredPatients.Length; i++)
							{
								// check if the same patientID is already present in theRegisteredPatients
								if (formInitial.formPatient.theRegisteredPatients[i].PatientID != null)
									if (formInitial.formPatient.theRegisteredPatients[i].PatientID.ToUpper() == pf.PatientID.ToUpper())
									{
										FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strPatientAlreadyActive"), FormPatient.PatientString, i), System.Windows.Forms.MessageBoxButtons.OK);
										return;
									}
							}
							if (FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("stringDBShowPatient"), pf.PatientID, pf.FirstName, pf.LastName, this.comboBoxPatientContainers.SelectedIndex + 1), System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								Cursor.Current = Cursors.WaitCursor;


								// The patient form's fields and the registered record for the
								// chosen position are filled first; UpdateAdmission below builds
								// its Patient from pd.
								formInitial.formPatient.comboBoxPatientContainers.SelectedIndex = this.comboBoxPatientContainers.SelectedIndex;
								formInitial.formPatient.textBoxIDNumber.Text = pf.PatientID;
								formInitial.formPatient.textBoxFirstName.Text = pf.FirstName;
								formInitial.formPatient.textBoxLastName.Text = pf.LastName;
								formInitial.formPatient.textBoxNotes.Text = pf.Note;

								MILEDEX.Data.PatientDetailed pd = formInitial.formPatient.theRegisteredPatients[this.comboBoxPatientContainers.SelectedIndex];
								pd.PatientID = pf.PatientID;
								pd.LastName = pf.LastName;
								pd.FirstName = pf.FirstName;
								pd.Note = pf.Note;

								formInitial.formPatient.FixComboBoxPatients();
								formInitial.formGraphs.FixOtherCombos(this.comboBoxPatientContainers.SelectedIndex + 1);

								// The catheter (vial) locations of the one-based position open the
								// new admission. Its IdentityDB is then loaded and the admission
								// is updated with the patient and note, so BeginNewAdmission must
								// come first.
								int[] catheters = formInitial.formPatient.GetVialLocations(this.comboBoxPatientContainers.SelectedIndex + 1);
								MILEDEX.Data.PatientAdmission patientAdmission = formInitial.theIViewController.BeginNewAdmission(catheters); 

								formInitial.formPatient.theRegisteredPatients[this.comboBoxPatientContainers.SelectedIndex].ThisIsANewPatient = false;
								formInitial.formPatient.NoPatientRegistered = false;
								formInitial.theIViewController.LoadAdmission(patientAdmission.IdentityDB);
								patientAdmission.Note = pf.Note;

								formInitial.formPatient.FixCombos(true);
								formInitial.formIscusParameters.PrepareFields(true);
								formInitial.theIViewController.UpdateAdmission(patientAdmission,
									new MILEDEX.Data.Patient(pd.PatientID, pd.FirstName, pd.LastName),
									pd.Note);  // Start admission with temporary settings

								formInitial.formPatient.SetCatheterLocations();

								// The graphs' last selected index is reset to -1 before the graph
								// patient combo is set to the same position.
								formInitial.formGraphs.LastSelectedIndex = -1;
								formInitial.formGraphs.cboxGraphPatients.SelectedIndex = this.comboBoxPatientContainers.SelectedIndex;

								formInitial.formGraphs.ResetXProperties();
								formInitial.formGraphs.SetAllGraphs(true, true);
								formInitial.formStatus.GotoDialog(DialogForm.DialogFormActions, DialogForm.DialogFormGraphs);
								this.Hide();
							}
						}
						finally
						{
							Cursor.Current = Cursors.Default;
						}
					}
				}
			}
		}

		/// <summary>
		/// Decides whether to store, based on the usage filter and the CLIA state. With the special
		/// filter value the store runs at once. Otherwise Yes sends CLIA.SendISCUSflexEvent(14)
		/// before storing, No stores directly, and any other state only checks IsCLIAActive again,
		/// showing a message if it still returns false; nothing is stored on that branch.
		/// </summary>
		private void coloredButtonStore_Click(object sender, System.EventArgs e)
		{
            if ((int)formInitial.theIViewController.GetUsageFilter() == STORE_WITHOUT_CLIA_USAGE_FILTER)
            {
                DoStorePatientDataToExternalMedia();
            }
            else
            {
                switch (formInitial.CLIAIsActive)
                {
                    case CLIAIsActive.Yes:
                        CLIA.SendISCUSflexEvent(14);
                        DoStorePatientDataToExternalMedia();
                        break;
                    case CLIAIsActive.No:
                        DoStorePatientDataToExternalMedia();
                        break;
                    default:
                        if (!formInitial.IsCLIAActive())	// Check again, maybe something changed
                        {
                            System.Windows.Forms.MessageBox.Show("CLIA not found 6");
                        }
                        break;
                }
            }
		}

		/// <summary>
		/// True when the selected device's root path exists; a null or missing path gives false.
		/// </summary>
		private bool SelectedDataDeviceExists()
		{
			return Directory.Exists(PATIENT_DATA_DEVICE_IN_FORMDATABASE);
		}

		/// <summary>
		/// Writes all admissions and events of the selected database patient to PATIENT_DATA_DIR on
		/// the selected medium. The first stage records the media type in formStatus and creates
		/// the folder. The second stage checks the SD card, saves the data and rescans the external
		/// list. Nothing happens without an existing device folder or a selected patient.
		/// </summary>
		public void DoStorePatientDataToExternalMedia()
		{
			if (!SelectedDataDeviceExists())
				return;
			try
			{
				// External-media scanning is switched off while writing. The finally block of the
				// second stage turns it back on and resets the status media.
				this.formInitial.EnableXMScanning = false;
				if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(IscusParameters.NetworkStore))
					formInitial.formStatus.SetExternalMedia(ExternalMedia.NetworkStore);
				else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_USB)
					formInitial.formStatus.SetExternalMedia(ExternalMedia.USBMemory);
				else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(this.formInitial.PATIENT_DATA_DEVICE_SDMEM))
					formInitial.formStatus.SetExternalMedia(ExternalMedia.SDCard);

				// CreateDirectory does nothing when the folder already exists, so repeated stores
				// reuse it.
				Directory.CreateDirectory(PATIENT_DATA_DIR);
			}
			catch (System.Exception exc)
			{
				// The error text depends on the device: network store, USB, and anything else is
				// reported as an SD card error.
				if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(IscusParameters.NetworkStore))
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strNetworkStoreAccessError"), IscusParameters.NetworkStore, exc.Message));
				else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_USB)
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strUSBAccessError"), exc.Message));
				else
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strSDMEMAccessError"), exc.Message));
				formInitial.formStatus.SetExternalMedia();
				return;
			}
			try
			{
				// Only an SD card is checked for being unlocked. A failed check ends the store
				// without a message, and the outer finally still restores scanning.
				if (formInitial.formStatus.ExternalMedia.Equals(ExternalMedia.SDCard))
				{
					if (!CommonGui.SDMemUnlocked(PATIENT_DATA_DIR + "\\"))  // need trailing "\" for GetDiskFreeSpaceEx()
						return;
				}

				try
				{
					Cursor.Current = Cursors.WaitCursor;

					if (this.listBoxPatients.SelectedIndex >= 0)
					{
						if (this.listBoxPatients.SelectedIndex < this.allPatients.GetLength(0))
						{
							string patientID = (this.listBoxPatients.SelectedItem as PatientForListbox).PatientID;
							string firstName = (this.listBoxPatients.SelectedItem as PatientForListbox).FirstName;
							string lastName = (this.listBoxPatients.SelectedItem as PatientForListbox).LastName;
							MILEDEX.Data.PatientAdmission[] allAdmissions = formInitial.theIViewController.GetAllAdmissions(patientID);
							if (allAdmissions != null)
							{
                                ExternalMedia em = formInitial.formStatus.ExternalMedia;
                                // XML is written scrambled only to USB or the network store, and
                                // only when DataStructureHidden is set; SD card output is not
                                // scrambled.
                                bool makeXMLScrambled = (em.Equals(ExternalMedia.USBMemory) || em.Equals(ExternalMedia.NetworkStore)) && IscusParameters.DataStructureHidden;

                                // Admissions and the patient's event series are saved to the same
                                // folder. The external list is then rescanned so the new files
                                // appear in it.
                                formInitial.theIViewController.SavePatientAdmissionsToFiles(allAdmissions, PATIENT_DATA_DIR, true, makeXMLScrambled);
								MILEDEX.Data.Patient p = new MILEDEX.Data.Patient(patientID, firstName, lastName);
								MILEDEX.SeriesBase.EventSeries eventSeries = formInitial.theIViewController.GetEventSeries(new MILEDEX.SeriesBase.PatientIdentifier(p.PatientID));
								formInitial.theIViewController.SavePatientEventsToFile(eventSeries, PATIENT_DATA_DIR, p, makeXMLScrambled);

								this.RefreshSDListBox();
							}
						}
					}
				}
				catch (System.Exception exc)
				{
					if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_USB)
						FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strUSBAccessError"), exc.Message));
					else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(formInitial.PATIENT_DATA_DEVICE_SDMEM))
						FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strSDMEMAccessError"), exc.Message));
					else
						FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strNetworkStoreAccessError"), IscusParameters.NetworkStore, exc.Message));
				}
				finally
				{
					// The database selection is cleared after every attempt, successful or not.
					this.listBoxPatients.SelectedIndex = -1;
					Cursor.Current = Cursors.Default;
				}
			}
			catch (System.Exception exc)
			{
				// Catches whatever escapes the SD unlock check or the inner handlers.
				FormYesNo.ShowDialog(string.Format("Second error {0} when accessing Removable Media", ""), exc.Message);
			}
			finally
			{
				this.formInitial.EnableXMScanning = true;
				formInitial.formStatus.SetExternalMedia();
			}
		}

		/// <summary>
		/// Value must lie between the bar's Minimum and Maximum or the ProgressBar throws, so the
		/// two-argument overload sets Maximum first.
		/// </summary>
		public void RemovableMediaProgress(int progress)
		{
			this.progressBarLoadingDB.Value = progress;
		}

		public void RemovableMediaProgress(int progress, int total)
		{
			// Maximum is assigned only when it differs, then the value is set. For example, (30,
			// 120) sets Maximum to 120 and Value to 30.
			if (this.progressBarLoadingDB.Maximum != total)
			{
				this.progressBarLoadingDB.Maximum = total;
			}
			RemovableMediaProgress(progress);
		}

		/// <summary>
		/// Runs on the UI thread when MoveDataToDatabase finishes, whether or not the import
		/// succeeded. It hides the progress bar, re-enables the form and indicators, refreshes the
		/// parameters and patient combos, then reloads both lists through Activate.
		/// </summary>
		private void InvokedUpdate(object sender, EventArgs e)
		{
			this.progressBarLoadingDB.Visible = false;
			this.Enabled = true;
			this.formInitial.formStatus.EnableReagentAndVialIndicators(true);
			IscusParameters.UpdateCatheters(this.formInitial.GetCatheterLocationsSorted());  // This could have been changed in this.MoveDataToDatabase()
			this.formInitial.formIscusParameters.PrepareFields(true);  // Refresh in case something change
			this.formInitial.formPatient.FixCombos(true);
			this.Activate();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Drains every queued error under the lock and posts each one as an error entry in the
		/// status message list. The worker can trigger this several times during one import.
		/// </summary>
		private void InvokedShowError(object sender, EventArgs e)
		{
			string message;
			RunInfoListBox rlb;

			// Show error messages
			lock (this.theErrors)
			{
				while (this.theErrors.Count > 0)
				{
					message = (string)this.theErrors.Dequeue();
					rlb = new RunInfoListBox((int)RunInfoTypeClassIndex.Error, RUNINFO_INFOTYPE_RM_READ_ERROR, false, message);
					formInitial.formStatusMessages.AddToList(rlb);
				}
			}
		}

		/// <summary>
		/// Imports every XML file in the temporary folder: EVENTS.XML (in any case) as patient
		/// events, and every other file as patient admissions. Each file is deleted after its
		/// attempt, whether the read succeeded or not, so a failed file is reported once and not
		/// retried.
		/// </summary>
		private void MoveDataToDatabase(object o) // Called only via ThreadPool
		{
			lock (this)  // Synchronize with PatientDataScanner.OnScanComplete()
			{
				try
				{
					string[] xmlFiles = Directory.GetFiles(@"\NAND Store\MCU\TEMP", "*.xml");
					foreach (string fileName in xmlFiles)
					{
						try
						{
							if (Path.GetFileName(fileName).ToUpper().Equals("EVENTS.XML"))
							{
								formInitial.theIViewController.ReadPatientEventsFromFile(fileName);
							}
							else
							{
								this.formInitial.theIViewController.ReadPatientAdmissionsFromFile(fileName, true);
							}
						}
						catch
						{
							lock (this.theErrors)
							{
								this.theErrors.Enqueue(string.Format(formInitial.LocRM.GetString("strErrorLoadingRMFile"), fileName));
							}
							// Invoke blocks this worker until the UI thread has handled the error,
							// and the lock on this form is still held meanwhile.
							this.Invoke(new EventHandler(this.InvokedShowError));
						}
						finally
						{
							File.Delete(fileName);
						}
					}
				}
				finally
				{
					// Always runs, even if GetFiles throws, so the form disabled by the load
					// button is enabled again.
					this.Invoke(new EventHandler(this.InvokedUpdate));
				}
			}
		}

		/// <summary>
		/// Copies the selected external patient's admission files, plus Events.xml from its first
		/// admission folder, into the temporary folder, then hands the import to a thread-pool
		/// worker. The form stays disabled until InvokedUpdate runs; only a copy failure re-enables
		/// it here.
		/// </summary>
		private void coloredButtonLoadPatient_Click(object sender, System.EventArgs e)
		{
			if (listBoxSoundSDPatients.SelectedIndex < 0)
				return;
			this.Enabled = false;
			this.formInitial.formStatus.EnableReagentAndVialIndicators(false);
			
			PatientAdmissionGroup patientAdmissionGroup = listBoxSoundSDPatients.SelectedItem as PatientAdmissionGroup;
			Cursor.Current = Cursors.WaitCursor;
			this.progressBarLoadingDB.Value = 0;
			this.progressBarLoadingDB.Maximum = 100;
			this.progressBarLoadingDB.Visible = true;
			
			// Prepare data for copying (be ready to copy to Flash RAM)
			try
			{
				// The temporary folder is created if it is missing; MoveDataToDatabase reads the
				// same folder.
				if (!Directory.Exists(@"\NAND Store\MCU\TEMP"))
					Directory.CreateDirectory(@"\NAND Store\MCU\TEMP");
				string fromFile = "";
				string toFile = "";
				for (int a = 0; a < patientAdmissionGroup.thePatientAdmissions.Count; a++)
				{
					MILEDEX.Data.PatientAdmission patientAdmission = patientAdmissionGroup.thePatientAdmissions[a] as MILEDEX.Data.PatientAdmission;
					// Each admission file is named by its UniqueID and read from its own folder in
					// thePatientAdmissionPaths, which runs in step with thePatientAdmissions.
					fromFile = Path.Combine(patientAdmissionGroup.thePatientAdmissionPaths[a] as string, string.Format("{0}.xml", patientAdmission.UniqueID.ToString()));
					toFile = Path.Combine(@"\NAND Store\MCU\TEMP", string.Format("{0}.xml", patientAdmission.UniqueID.ToString()));
					File.Copy(fromFile, toFile, true);
					// Progress after each file is Maximum*(a+1)/Count in integer arithmetic. For
					// example, 3 files with Maximum 100 give 33, 66 and 100.
					this.progressBarLoadingDB.Value = this.progressBarLoadingDB.Maximum * (a + 1) / patientAdmissionGroup.thePatientAdmissions.Count;
				}
				if (patientAdmissionGroup.thePatientAdmissions.Count > 0)	// There is at least one admission for this patient
				{
					// Only the first admission's folder is searched for Events.xml, and an
					// existing copy in the temporary folder is overwritten.
					fromFile = Path.Combine(patientAdmissionGroup.thePatientAdmissionPaths[0] as string, "Events.xml");
					if (File.Exists(fromFile))
					{
						toFile = Path.Combine(@"\NAND Store\MCU\TEMP", "Events.xml");
						File.Copy(fromFile, toFile, true);  // overwrite
					}
				}
				this.progressBarLoadingDB.Value = 0;
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.MoveDataToDatabase));		// Start working with the moved data
			}
			catch (System.Exception exc)
			{
				Cursor.Current = Cursors.Default;
				if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_USB)
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strUSBAccessError"), exc.Message));
				else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_SDMEM)
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strSDMEMAccessError"), exc.Message));
				else
					FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strNetworkStoreAccessError"), IscusParameters.NetworkStore, exc.Message));
				this.Enabled = true;
				this.formInitial.formStatus.EnableReagentAndVialIndicators(true);
				this.progressBarLoadingDB.Visible = false;
			}
		}

		/// <summary>
		/// Chooses the external data device from the media radio buttons and, unless the call has
		/// nothing to do for that choice, rebuilds the external list by starting a new scan.
		/// Automatic mode uses patientDataDevice and records it in
		/// formInitial.LastPatientDataDevice. SD card and USB modes ignore it and use formInitial's
		/// own device paths.
		/// </summary>
		public void SetDataDevice(string patientDataDevice, bool updateUSB, bool updateSDCard, bool updateChangedMedia)
		{
			if (this.rbtnAutoMedia.Checked)
			{
				FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE = patientDataDevice;
				formInitial.LastPatientDataDevice = FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE;
				// In automatic mode only updateChangedMedia forces a rescan. The SD card and USB
				// modes also rescan when their own update flag is set.
				if (!updateChangedMedia)
				{
					return;
				}
			}
			else if (this.rbtnSDCard.Checked)
			{
				FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE = formInitial.PATIENT_DATA_DEVICE_SDMEM;
                if (!updateSDCard && !updateChangedMedia)
                {
					return;
				}
			}
			else if (this.rbtnUSB.Checked)
			{
				FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE = formInitial.PATIENT_DATA_DEVICE_USB;
                if (!updateUSB && !updateChangedMedia)
                {
					return;
				}
			}

			this.listBoxSoundSDPatients.Items.Clear();
			// An empty device string means no medium: the list, the count and the Load button are
			// hidden, and the label says the medium is not inserted.
			SetExternalMediaVisibility(FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE != "");
			this.coloredButtonLoadPatient.Visible = (FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE != "");
			if (FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE != "")
			{
				if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_USB)
				{
					this.labelExternalMedia.Text = string.Format("{0} ({1})", formInitial.LocRM.GetString("strExternalMedia"), formInitial.LocRM.GetString("strUSB"));
				}
				else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(formInitial.PATIENT_DATA_DEVICE_SDMEM))
				{
                    if (cboxViewArchive.Checked && rbtnSDCard.Checked)
					    this.labelExternalMedia.Text = string.Format("{0} ({1}\\{2})", formInitial.LocRM.GetString("strExternalMedia"), formInitial.LocRM.GetString("strSDCard"), formInitial.LocRM.GetString("strArchiveName")); 
                    else
                        this.labelExternalMedia.Text = string.Format("{0} ({1})", formInitial.LocRM.GetString("strExternalMedia"), formInitial.LocRM.GetString("strSDCard"));
                }
				else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(IscusParameters.NetworkStore))
				{
					// The network store name is shown without its leading and trailing
					// backslashes.
					this.labelExternalMedia.Text = string.Format("{0} ({1})", formInitial.LocRM.GetString("strExternalMedia"), IscusParameters.NetworkStore.Trim("\\".ToCharArray()));
					// For the network store, the list is shown only while formStatus is not in the
					// MediaNetworkStoreSave state.
					this.labelExternalMedia.Enabled = ! formInitial.formStatus.ExternalMedia.Equals(ExternalMedia.MediaNetworkStoreSave);
					SetExternalMediaVisibility(this.labelExternalMedia.Enabled);
				}

                // For a device path \Media the scan folder is \Media\Data, or \Media\Archive when
                // the SD card is selected and View archive is checked; that is the only case that
                // reads the Archive folder.
                if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(formInitial.PATIENT_DATA_DEVICE_SDMEM) && cboxViewArchive.Checked)
                    PATIENT_DATA_DIR = Path.Combine(FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE, "Archive");
                else 					
                    PATIENT_DATA_DIR = Path.Combine(FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE, "Data");
                this.btnArchive.Enabled = false;
                this.btnMoveArchive.Enabled = false;
                // This BeginUpdate is ended by the no-exception scan-complete handler once all
                // groups have arrived.
                this.listBoxSoundSDPatients.BeginUpdate();
				this.patientDataScanner.StartScanForAdmissionData(PATIENT_DATA_DIR, this.formInitial.theIViewController);

			}
			else
			{
				this.labelExternalMedia.Text = string.Format("{0} ({1})", formInitial.LocRM.GetString("strExternalMedia"), formInitial.LocRM.GetString("strNotInserted"));
			}
			// With no external selection, the Load and Delete buttons are hidden. The database
			// buttons are checked again because Store depends on the list being visible and on the
			// device existing.
			if (this.listBoxSoundSDPatients.SelectedIndex < 0)
				SetExternalMediaButtons(false);
			SetPatientListBoxButtons();  // May change from none to some or vice versa
		}

		private bool GetSelectedPatientIsActive()
		{
			int position = -1;
			return GetSelectedPatientIsActive(out position);
		}

		/// <summary>
		/// Activity is checked only for a selected row. In that case position is the patient's slot
		/// in the patient form; otherwise it stays -1.
		/// </summary>
		private bool GetSelectedPatientIsActive(out int position)
		{
			bool active = false;
			position = -1;
			if (this.listBoxPatients.SelectedIndex >= 0)
			{
				PatientForListbox pforlb = (this.listBoxPatients.Items[this.listBoxPatients.SelectedIndex]) as PatientForListbox;
				active = IsPatientActive(pforlb.PatientID);
				if (active)
				{
					position = formInitial.formPatient.GetPatientPosition(pforlb.PatientID);
				}
			}
			return active;
		}

		/// <summary>
		/// With no selection this returns true, so SetPatientListBoxButtons ends with both Delete
		/// and Show disabled.
		/// </summary>
		private bool GetSelectedPatientIsFinal()
		{
			bool final = true;
			if (this.listBoxPatients.SelectedIndex >= 0)
			{
				PatientForListbox pforlb = (this.listBoxPatients.Items[this.listBoxPatients.SelectedIndex]) as PatientForListbox;
				final = pforlb.Final;
			}
			return final;
		}

		public void SetPatientListBoxShowButton()
		{
			CheckShowButton(this.GetSelectedPatientIsActive());
		}

		/// <summary>
		/// Delete is allowed only for a final patient, and Store needs a selection, a visible
		/// external list and an existing device folder. Here Show is driven by the final flag, not
		/// by whether the patient is active: a non-final patient disables Show.
		/// </summary>
		public void SetPatientListBoxButtons()
		{
			bool final = this.GetSelectedPatientIsFinal();
			if (!final)
			{
				coloredButtonDelete.Enabled = false;
			}
			else
			{
				this.coloredButtonDelete.Enabled = (this.listBoxPatients.SelectedIndex >= 0);
			}

			this.coloredButtonStore.Enabled = (this.listBoxPatients.SelectedIndex >= 0) && (this.listBoxSoundSDPatients.Visible) && (SelectedDataDeviceExists());

			CheckShowButton(!final);
		}

		/// <summary>
		/// A change of selection first updates the buttons, then preselects a target position.
		/// </summary>
		private void listBoxPatients_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetPatientListBoxButtons();
			this.SuggestPosition();
		}

		/// <summary>
		/// A failed scan empties the external list and hides its buttons.
		/// </summary>
		private void InvokedPatientDataScanner_OnScanCompleteException(object sender, EventArgs e)
		{
			this.listBoxSoundSDPatients.Items.Clear();
			this.SetExternalMediaButtons(false);
		}

        /// <summary>
        /// Finishes a successful scan on the UI thread. With Final only checked, non-final groups
        /// are removed here, because the handler for further data can mark a listed group non-final
        /// after it passed the filter on arrival.
        /// </summary>
        private void InvokedPatientDataScanner_OnScanCompleteNoException(object sender, EventArgs e)
        {
            if (cboxFinalOnly.Checked)
            {
                for (int i = 0; i < this.listBoxSoundSDPatients.Items.Count; i++)
                {
                    PatientAdmissionGroup p = (this.listBoxSoundSDPatients.Items[i] as PatientAdmissionGroup);
                    if (!p.Final)
                    {
                        this.listBoxSoundSDPatients.Items.RemoveAt(i);
                        // Stepping back keeps the index on the item that moved into the removed
                        // slot. Example: with A (final), B and C (final), removing B at index 1
                        // moves C to index 1, which is checked next.
                        i--;
                    }
                }
            }
            lblExternalMediaCount.Text = string.Format("({0})", this.listBoxSoundSDPatients.Items.Count);
            // Sorting happens once, after all items have arrived and the filter has run; EndUpdate
            // then closes the update begun before the scan.
            DoSortListBoxItems();
            this.listBoxSoundSDPatients.EndUpdate();
			this.btnArchive.Enabled = true;
            this.btnMoveArchive.Enabled = true;
        }

		/// <summary>
		/// Called by the scanner. Invoke runs the matching handler on the form's thread and waits
		/// for it to finish.
		/// </summary>
		private void patientDataScanner_OnScanComplete( bool noException)
		{
			if (noException)
			{
				this.Invoke(new System.EventHandler(InvokedPatientDataScanner_OnScanCompleteNoException));
			}
			else
			{
				this.Invoke(new System.EventHandler(InvokedPatientDataScanner_OnScanCompleteException));
			}
		}

		private void SetExternalMediaVisibility(bool visible)
		{
			this.listBoxSoundSDPatients.Visible = visible;
			this.lblExternalMediaCount.Visible = visible; 
		}

		/// <summary>
		/// Handles a patient seen for the first time. The newest entry in AdmissionDataGroups is
		/// read under the collection's lock. Its EndDateTime comes from its first admission: the
		/// end date when the group is final, otherwise the admission date. It is listed unless
		/// Final only is checked and the patient is not final. Any exception, such as an empty
		/// collection, is ignored.
		/// </summary>
		private void InvokedPatientDataScanner_OnAdmissionDataFoundNewItem(object sender, EventArgs e)
		{
			AdmissionDataGroup adg;
			PatientAdmissionGroup pag;
            lock (this.patientDataScanner.AdmissionDataGroups)
			{
				try
				{
					// pag and adg are the same last entry; adg is used for the type test and for
					// the Add.
					pag = this.patientDataScanner.AdmissionDataGroups[this.patientDataScanner.AdmissionDataGroups.Count - 1] as PatientAdmissionGroup;
					adg = this.patientDataScanner.AdmissionDataGroups[this.patientDataScanner.AdmissionDataGroups.Count - 1] as AdmissionDataGroup;
					if (adg is PatientAdmissionGroup)
					{
                        if (pag.Final)
						{
                            pag.EndDateTime = (pag.thePatientAdmissions[0] as MILEDEX.Data.PatientAdmission).AdmissionEndDate;
                        }
						else
						{
                            pag.EndDateTime = (pag.thePatientAdmissions[0] as MILEDEX.Data.PatientAdmission).AdmissionDate;
						}
                        SetExternalMediaVisibility(true);

                        if ((cboxFinalOnly.Checked && pag.thePatient.Final) || !cboxFinalOnly.Checked)
                        {
                            this.listBoxSoundSDPatients.Items.Add(adg);
						}
						lblExternalMediaCount.Text = string.Format("({0})", this.listBoxSoundSDPatients.Items.Count);
					}
				}
				catch 
				{
				}
			}
		}

		/// <summary>
		/// Handles another group for a patient who is already listed. The first listed group whose
		/// patient equals the new one is updated in place, and the method returns. The end date of
		/// the new group's last admission extends the listed EndDateTime when it is later. A
		/// non-final new group marks the listed group and its patient non-final. A group with no
		/// listed match changes nothing.
		/// </summary>
		private void InvokedPatientDataScanner_OnAdmissionDataFoundNewItemFalse(object sender, EventArgs e)
		{
			AdmissionDataGroup adg;
			PatientAdmissionGroup pag, pagLista;
			DateTime endDateTime;
			lock (this.patientDataScanner.AdmissionDataGroups)
			{
				try
				{
					adg = this.patientDataScanner.AdmissionDataGroups[this.patientDataScanner.AdmissionDataGroups.Count - 1] as AdmissionDataGroup;
					if (adg is PatientAdmissionGroup)
					{
						pag = adg as PatientAdmissionGroup;
						foreach (Object o in this.listBoxSoundSDPatients.Items)
						{
							if (o is PatientAdmissionGroup)
							{
								pagLista = o as PatientAdmissionGroup;
								if (pagLista.thePatient.Equals(pag.thePatient))
								{
									endDateTime = (pag.thePatientAdmissions[pag.thePatientAdmissions.Count-1] as MILEDEX.Data.PatientAdmission).AdmissionEndDate;
									if (pag.Final)
									{
										if (pagLista.EndDateTime < endDateTime)
										{
											pagLista.EndDateTime = endDateTime;
										}
									}
									else
									{
										if (pagLista.EndDateTime < endDateTime)
										{
											pagLista.EndDateTime = endDateTime;
										}
										pagLista.Final = false;
										pagLista.thePatient.Final = false;
									}
									return;
								}
							}
						}
					}
				}
				catch 
				{
				}
			}
		}

		/// <summary>
		/// newItem separates a patient seen for the first time from more data for a listed patient;
		/// both handlers run on the form's thread through Invoke.
		/// </summary>
		private void patientDataScanner_OnAdmissionDataFound(bool newItem)
		{
			if (newItem)
			{
				this.Invoke(new System.EventHandler(InvokedPatientDataScanner_OnAdmissionDataFoundNewItem));
			}
			else
			{
				this.Invoke(new System.EventHandler(InvokedPatientDataScanner_OnAdmissionDataFoundNewItemFalse));
			}
		}

		/// <summary>
		/// Hiding also clears the external selection; Load and Delete both return early when
		/// nothing is selected.
		/// </summary>
		private void SetExternalMediaButtons(bool show)
		{
			if (!show)
				this.listBoxSoundSDPatients.SelectedIndex = -1;
			SetExternalMediaButtons(show, show);
		}

		private void SetExternalMediaButtons(bool showLoad, bool showDelete)
		{
			this.coloredButtonLoadPatient.Visible = showLoad;
			this.coloredButtonDeleteFromSD.Visible = showDelete;
		}

        /// <summary>
        /// Passes a full admission file path to the controller.
        /// </summary>
        private void SetAdmissionsFinal(string fileName, bool final)
        {
            formInitial.theIViewController.SetAdmissionsFinal(fileName, final);
        }

		/// <summary>
		/// Shows the selected position one-based: index 2 of 10 items gives 3 (10). A final group
		/// offers Load and Delete. A non-final group offers only Delete, unless
		/// AdmissionChangeAllow is set and the user answers Yes; then each admission file is marked
		/// final and the list is rescanned. Items that are not patient groups offer only Delete,
		/// and a group without admissions hides both buttons.
		/// </summary>
		private void listBoxSoundSDPatients_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBoxSoundSDPatients.SelectedIndex >= 0)
			{
				lblExternalMediaCount.Text = string.Format("{0} ({1})", listBoxSoundSDPatients.SelectedIndex + 1, this.listBoxSoundSDPatients.Items.Count);
				if (this.listBoxSoundSDPatients.Items[listBoxSoundSDPatients.SelectedIndex] is PatientAdmissionGroup)
				{
					PatientAdmissionGroup pag = this.listBoxSoundSDPatients.Items[listBoxSoundSDPatients.SelectedIndex] as PatientAdmissionGroup;
					if (pag.thePatientAdmissions.Count > 0)	// There is at least one admission for this patient
					{
						if (pag.Final)
						{
							SetExternalMediaButtons(true, true);
							return;
						}
						else
						{
                            if (IscusParameters.AdmissionChangeAllow)
                            {
                                if (FormYesNo.ShowDialog(this.formInitial.LocRM.GetString("strNotFinal"), this.formInitial.LocRM.GetString("strWarning"), MessageBoxButtons.YesNoCancel, LabelType.ExclamationMark) != DialogResult.Yes)
                                {
                                    SetExternalMediaButtons(false, true);
                                    return;
                                }
                                else
                                {
                                    // a walks thePatientAdmissionPaths in step with the
                                    // admissions. Each file is path\UniqueID.xml, and the flag
                                    // passed is !pag.Final, which is true on this branch.
                                    int a = 0;
                                    foreach (object o in pag.thePatientAdmissions)
                                    {
                                        string path = pag.thePatientAdmissionPaths[a++].ToString();
                                        if (o is MILEDEX.Data.PatientAdmission)
                                        {
                                            this.SetAdmissionsFinal(Path.Combine(path, (o as MILEDEX.Data.PatientAdmission).UniqueID.ToString()) + ".xml", !pag.Final);
                                        }
                                    }
                                    // After marking, control falls through to hide both buttons
                                    // and clear the selection, so the rescanned row must be
                                    // selected again.
                                    this.RefreshSDListBox();
                                }
                            }
                            else
                            {
                                SetExternalMediaButtons(false, true);
                                return;
                            }
						}
					}
				}
				else
				{
					SetExternalMediaButtons(false, true);
					return;
				}
			}
			SetExternalMediaButtons(false);
		}

		/// <summary>
		/// Creates the scanner and subscribes its two events before ForceGetDataDevice is called,
		/// because SetDataDevice starts scans through patientDataScanner.
		/// </summary>
		private void FormDatabase_Load(object sender, System.EventArgs e)
		{
			this.labelExternalMedia.Text = formInitial.LocRM.GetString("strExternalMedia");

			this.patientDataScanner = new PatientDataScanner();
			this.patientDataScanner.OnScanComplete += new PatientDataScanner.ScanCompleteDelegate(patientDataScanner_OnScanComplete);
			this.patientDataScanner.OnAdmissionDataFound += new PatientDataScanner.AdmissionDataFoundDelegate(patientDataScanner_OnAdmissionDataFound);
			this.formInitial.ForceGetDataDevice();

		}

		/// <summary>
		/// Deletes every admission XML of the selected external group after a device-specific
		/// confirmation. It then tries to remove the group's folder and, on the network store, that
		/// folder's parent; errors while removing folders are ignored. The external list is
		/// rescanned afterwards in every case.
		/// </summary>
		private void coloredButtonDeleteFromSD_Click(object sender, System.EventArgs e)
		{
			int i, j;

			if (this.listBoxSoundSDPatients.SelectedIndex < 0)
				return;

			PatientAdmissionGroup pag = this.listBoxSoundSDPatients.SelectedItem as PatientAdmissionGroup;

			if (pag.thePatientAdmissions.Count > 0)	// There is at least one admission for this patient
			{
				string str;
				if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_SDMEM)
				{
					str = formInitial.LocRM.GetString("strDeletePatientDataFromExternalmediaSD");
					str = string.Format(str, pag.thePatient.PatientID, pag.thePatient.FirstName, pag.thePatient.LastName);
				}
				else if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(formInitial.PATIENT_DATA_DEVICE_USB))
				{
					str = formInitial.LocRM.GetString("strDeletePatientDataFromExternalmediaUSB");
					str = string.Format(str, pag.thePatient.PatientID, pag.thePatient.FirstName, pag.thePatient.LastName);
				}
				else
				{
					str = formInitial.LocRM.GetString("strDeletePatientDataFromExternalmediaNetwork");
					str = string.Format(str, pag.thePatient.PatientID, pag.thePatient.FirstName, pag.thePatient.LastName, IscusParameters.NetworkStore);
				}

				if (FormYesNo.ShowDialog(str, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						for (i = 0; i < pag.thePatientAdmissions.Count; i++)
						{
							string fileName = Path.Combine(pag.thePatientAdmissionPaths[i].ToString(), string.Format("{0}.xml", (pag.thePatientAdmissions[i] as MILEDEX.Data.PatientAdmission).UniqueID.ToString()));
							File.Delete(fileName);
						}
						// Remove empty paths
						ArrayList	adPath = new ArrayList();
						// Collects the distinct admission folders. The longest path string is
						// taken as the deepest, and only that folder is considered for removal.
						foreach (object o in pag.thePatientAdmissionPaths)
						{
							if (adPath.IndexOf(o) < 0)
							{
								adPath.Add(o);	// get all directories which need to be checked
							}
						}
						string deepestPath = "";
						for (i = 0; i < adPath.Count; i++)	// The longest path string should count folders
						{
							if (adPath[i].ToString().Length > deepestPath.Length)
							{
								deepestPath = adPath[i].ToString();
							}
						}
						// The data root itself is never removed. Directory.Delete without
						// recursion fails on a folder that is not empty, and that failure is
						// ignored, so folders still holding other files remain.
						if (deepestPath != PATIENT_DATA_DIR)	// Do not delete main dir
						{
							try
							{
								string dp = Path.Combine(deepestPath, "Events.xml");
								if (File.Exists(dp))	
								{
									File.Delete(dp);
								}
								Directory.Delete(deepestPath);
							}
							catch
							{
							}
							// On the network store the parent folder is tried as well. For
							// example, \\N\S\Data\P1\X splits into empty, empty, N, S, Data, P1
							// and X; segments 2 up to the second-last rebuild \\N\S\Data\P1, which
							// is deleted if it is empty and is not the data root.
							if (PATIENT_DATA_DEVICE_IN_FORMDATABASE.Equals(IscusParameters.NetworkStore))
							{
								string[] s = deepestPath.Split("\\".ToCharArray());
								if (s.Length > 3)
								{
									deepestPath = "";
									for (j = 2; j < s.Length - 1; j++)
									{
										deepestPath = Path.Combine(deepestPath, s[j]);
									}
									deepestPath = @"\\" + deepestPath;
									if (deepestPath != PATIENT_DATA_DIR)
									{
										try
										{
											Directory.Delete(deepestPath);
										}
										catch
										{
										}
									}
								}
							}
						}
					}
					catch (System.Exception exc)
					{
						if (PATIENT_DATA_DEVICE_IN_FORMDATABASE == formInitial.PATIENT_DATA_DEVICE_USB)
							FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strUSBAccessError"), exc.Message));
						else
							FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strSDMEMAccessError"), exc.Message));
					}
					finally
					{
						// Runs on success and on failure: clears and rescans the external list,
						// with the archive buttons disabled until the scan completes.
						this.listBoxSoundSDPatients.Items.Clear();
						listBoxSoundSDPatients.BeginUpdate();
						btnArchive.Enabled = false;
                        this.btnMoveArchive.Enabled = false;
                        this.patientDataScanner.StartScanForAdmissionData(PATIENT_DATA_DIR, this.formInitial.theIViewController);
						SetExternalMediaButtons(false);
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Outcomes of CheckFolder. FolderNotCreated also covers a missing folder when creation was
		/// not requested.
		/// </summary>
		enum CheckFolderResult
		{
			FolderExistsAlready,
			FolderCreated,
			FolderNotCreated
		}

		private CheckFolderResult CheckFolder(string theFolder)
		{
			return CheckFolder(theFolder, false);
		}

		/// <summary>
		/// Reports an existing folder without changing it. A missing folder is created only when
		/// doCreate is set, and any creation exception becomes FolderNotCreated.
		/// </summary>
		private CheckFolderResult CheckFolder(string theFolder, bool doCreate)
		{
			if(System.IO.Directory.Exists(theFolder))
			{
				return CheckFolderResult.FolderExistsAlready;
			}
			if (! doCreate)
			{
				return CheckFolderResult.FolderNotCreated;
			}
			else 
			{
				try
				{
					System.IO.Directory.CreateDirectory(theFolder);
					return CheckFolderResult.FolderCreated;
				}
				catch
				{
					return CheckFolderResult.FolderNotCreated;
				}
			}
		}

		/// <summary>
		/// Archives each group that has admissions into root\Archive\year of EndDateTime\patient
		/// folder, asking before an existing target is replaced. It returns one message per
		/// archived folder, or a folder-not-accessible message; an empty result means nothing was
		/// archived. Cancel or any I/O failure stops the run and returns the messages gathered so
		/// far.
		/// </summary>
		private System.Text.StringBuilder DoArchive(System.Collections.Generic.List<PatientAdmissionGroup> pags, string archiveFolder)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (pags == null)
			{
				return sb;
			}
			string sourcePath;
			string destinationPath;
			string[] sourcePathArray;
			string dir = "";
			bool isArchiveOnNetwork = false;
			int xmlFilesIndex = -1;
			int driveIndex = -1;
			string theArchiveFolder = "";
            foreach (PatientAdmissionGroup pag in pags)
            {
				if (pag.thePatientAdmissions.Count > 0)	// There is at least one admission for this patient
				{
                    isArchiveOnNetwork = false;
                    sourcePath = pag.thePatientAdmissionPaths[0].ToString();
                    // Everything from \XML-FILES (in any case) onward is dropped, so the folder
                    // above it is archived; a match at the very start is ignored.
                    xmlFilesIndex = sourcePath.ToUpper().IndexOf(@"\XML-FILES");
                    if (xmlFilesIndex > 0)
                    {
                        sourcePath = sourcePath.Substring(0, xmlFilesIndex);
                    }
                    // Mono's Path.Combine joins with '/' where Windows CE joins with '\': split on both.
                    sourcePathArray = sourcePath.Split(@"\/".ToCharArray());
                    if (sourcePathArray.Length >= 3)	// [0]="", [1]="", [2]=drive/network, [n]=dir
                    {
						if ((sourcePathArray[0].Equals("")) && (sourcePathArray[1].Equals("")))
						{
							isArchiveOnNetwork = true;
						}
						// Searching from the end finds the last DATA or ARCHIVE segment; setting i
						// to 0 ends the loop.
						for (int i = sourcePathArray.Length - 1; i > 0; i--)
                        {
							if (sourcePathArray[i].ToUpper().Equals("DATA") || sourcePathArray[i].ToUpper().Equals("ARCHIVE"))
                            {
								driveIndex = i;
								i = 0;
							}
						}
						if (driveIndex >= 0)
                        {
							// Network sources keep their \\ prefix and the segments up to the data
							// folder, while local sources are rebased onto
							// formInitial.PATIENT_DATA_DEVICE. Example: \A\Data\P1 splits into
							// empty, A, Data and P1, gives driveIndex 2 and the target
							// PATIENT_DATA_DEVICE\Archive\year\P1, while \\N\S\Data\P1 gives
							// \\N\S\Archive\year\P1.
							if (isArchiveOnNetwork)
                            {
								destinationPath = @"\\";
								for (int i = 2; i < driveIndex; i++)
                                {
									destinationPath = Path.Combine(destinationPath, sourcePathArray[i]);
								}
							}
                            else
                            {
								destinationPath = formInitial.PATIENT_DATA_DEVICE;
								for (int i = 2; i < driveIndex; i++)
                                {
									destinationPath = Path.Combine(destinationPath, sourcePathArray[i]);
								}
							}
							destinationPath = Path.Combine(destinationPath, "Archive");	// The drive's Archive folder
							destinationPath = Path.Combine(destinationPath, pag.EndDateTime.Year.ToString());	// Drive's Archive folder's year folder.  There may be several (one per scanned patient)
							// theArchiveFolder is used only in messages; archiveFolder is the
							// display root passed in by CopyArchive.
							theArchiveFolder = Path.Combine(archiveFolder, pag.EndDateTime.Year.ToString());    // Name of the newly created year folder without path
							CheckFolderResult myCheckFolderResult = CheckFolderResult.FolderNotCreated;
							try
							{
								myCheckFolderResult = CheckFolder(destinationPath, true);
								if (myCheckFolderResult.Equals(CheckFolderResult.FolderNotCreated))
								{
									sb.Append(string.Format("Folder {0} not accessible", destinationPath));
									return sb;
								}
								// The patient folder name is the last segment of the source path.
								dir = sourcePathArray[sourcePathArray.Length-1];
								destinationPath = Path.Combine(destinationPath, dir);
								// Mono's Path.Combine joins with '/' where Windows CE joins with '\': split on both.
								string[] destinationPathArray = destinationPath.Split(@"\/".ToCharArray());
								if (!isArchiveOnNetwork)
								{
									if ((destinationPathArray[0].Equals("")) && (destinationPathArray[1].Equals("")))	// destination is on network
									{
										isArchiveOnNetwork = true;
									}
									if (!destinationPathArray[1].Equals(sourcePathArray[1]))	// Allow different network names (probably just one network but maybe several drives [J,K,...] are mapped to the \\ parts)
									{
										isArchiveOnNetwork = true;	// Must copy while deleting, otherwise directories may remain in source that are not allowed on USB
									}
								}
								// The answer stays Yes when the target is new. No skips this
								// group, and Cancel ends the whole run.
								DialogResult answer = DialogResult.Yes;
								myCheckFolderResult = CheckFolder(destinationPath);
								if (myCheckFolderResult.Equals(CheckFolderResult.FolderExistsAlready))	// Does the folder exist already?
								{
									answer = FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strOverwrite"), dir), formInitial.LocRM.GetString("strFolderExists"), MessageBoxButtons.YesNoCancel);
								}
								switch (answer) 
								{
									case DialogResult.Cancel:  
										return sb;
									case DialogResult.Yes:
										try
										{
											// Network or cross-root targets are copied and then
											// the source is deleted. Same-root targets are moved,
											// after any existing target has been deleted.
											if (isArchiveOnNetwork)
											{
												myCheckFolderResult = CheckFolder(destinationPath, true);	// Create year folder on network if necessary
												if (myCheckFolderResult.Equals(CheckFolderResult.FolderNotCreated))
												{
													sb.Append(string.Format("Folder {0} not accessible", destinationPath));
													return sb;
												}
												OS_Access.CopyDirectory(sourcePath, destinationPath, true);
												OS_Access.DeleteDirectory(sourcePath);
											}
											else
											{
												if (CheckFolder(destinationPath) == CheckFolderResult.FolderExistsAlready)  // destination is on USB, must be deleted because Directory.Move() cannot overwrite a directory
													OS_Access.DeleteDirectory(destinationPath);
												Directory.Move(sourcePath, destinationPath);
											};
											sb.Append(string.Format(formInitial.LocRM.GetString("strArchivedIn"), dir, theArchiveFolder));
										}
										catch (System.Exception e)
										{
											FormYesNo.ShowDialog(string.Format("Unable to archive {0} to {1}.\nArchiving interrupted\nExc = {2}", dir, theArchiveFolder, e.Message), "I/O Error");
											return sb;
										}
										break;
									default:
										break;
								}
							}
							catch (System.Exception e)
							{
								FormYesNo.ShowDialog(string.Format("Unable to create {0}.\nArchiving interrupted\nExc = {1}", destinationPath, e.Message), "I/O Error");
								return sb;
							}
                        }
                    }
                }
			}
			return sb;
		}

		private void btnArchive_Click(object sender, System.EventArgs e)
		{
            // Archive and Move archive differ only in the texts CopyArchive shows.
            CopyArchive(true);
		}

        /// <summary>
        /// Groups qualify when their EndDateTime is before theArchiveDate. With a six-month limit,
        /// a group that ended seven months ago qualifies and one that ended five months ago does
        /// not. doArchive only chooses the confirmation and no-data texts; both paths call
        /// DoArchive the same way.
        /// </summary>
        private void CopyArchive(bool doArchive)
        {
            List<PatientAdmissionGroup> pags = new List<PatientAdmissionGroup>();
            foreach (object o in this.listBoxSoundSDPatients.Items)
            {
                PatientAdmissionGroup pag = o as PatientAdmissionGroup;
                if (pag.EndDateTime < theArchiveDate)
                {
                    pags.Add(pag);
                }
            }
            string archiveFromDevice = formInitial.GetDataDeviceString(FormDatabase.PATIENT_DATA_DEVICE_IN_FORMDATABASE);
            if (pags.Count > 0)
            {
                string archiveToDevice = formInitial.GetDataDeviceString(formInitial.PATIENT_DATA_DEVICE);
                DialogResult dr = DialogResult.Cancel;
			    if (doArchive)
				    dr = FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strReallyWantToArchive"), pags.Count, theArchiveDate.ToShortDateString()), string.Format(formInitial.LocRM.GetString("strArchive"), archiveFromDevice, archiveToDevice, pags.Count), MessageBoxButtons.YesNoCancel, LabelType.ExclamationMark);
                else
                    dr = FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strCopyArchivedData"), pags.Count, theArchiveDate.ToShortDateString()), string.Format(formInitial.LocRM.GetString("strArchive"), archiveFromDevice, archiveToDevice, pags.Count), MessageBoxButtons.YesNoCancel, LabelType.ExclamationMark);
                if (dr.Equals(DialogResult.Yes))
                {
                    // archiveToDevice is only a display string from here on; DoArchive works out
                    // the real targets itself.
                    archiveToDevice = Path.Combine(archiveToDevice, "Archive");
                    System.Text.StringBuilder sb = DoArchive(pags, archiveToDevice);
                    // A non-empty report is shown and the list is rescanned; an empty report means
                    // no folder was archived.
                    if (sb.Length > 0)
                    {
						FormYesNo.ShowDialog(sb.ToString(), string.Format(formInitial.LocRM.GetString("strArchive"), archiveFromDevice, archiveToDevice, pags.Count));
						this.RefreshSDListBox();
					}
                    else
                    {
                        if (doArchive)
                            FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strNoDataToArchive"), theArchiveDate.ToShortDateString()), archiveFromDevice);
                        else
                            FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strNoDataToMove"), theArchiveDate.ToShortDateString()), archiveFromDevice);
                    }
                }
            }
            else
            {
                FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strNoDataToArchive"), theArchiveDate.ToShortDateString()), archiveFromDevice);
            }
        }

        /// <summary>
        /// Applies the checked sort to both lists. lbFormat is static on each item class, so it
        /// changes how every item of that class is drawn, and the matching comparer orders the
        /// items by ID, name or date.
        /// </summary>
        private void DoSortListBoxItems()
        {
            if (this.rbID.Checked)
            {
                PatientAdmissionGroup.lbFormat = ListboxItemFormat.IDNameDate;
                listBoxSoundSDPatients.Items.Sort(new PatientAdmissionGroup.internalComparerID());
                PatientForListbox.lbFormat = ListboxItemFormat.IDNameDate;
                listBoxPatients.Items.Sort(new PatientForListbox.internalComparerID());
            }
            else if (this.rbName.Checked)
            {
                PatientAdmissionGroup.lbFormat = ListboxItemFormat.NameIDDate;
                listBoxSoundSDPatients.Items.Sort(new PatientAdmissionGroup.internalComparerName());
                PatientForListbox.lbFormat = ListboxItemFormat.NameIDDate;
                listBoxPatients.Items.Sort(new PatientForListbox.internalComparerName());
            }
            else if (this.rbDate.Checked)
            {
                PatientAdmissionGroup.lbFormat = ListboxItemFormat.DateIDName;
                listBoxSoundSDPatients.Items.Sort(new PatientAdmissionGroup.internalComparerDate());
                PatientForListbox.lbFormat = ListboxItemFormat.DateIDName;
                listBoxPatients.Items.Sort(new PatientForListbox.internalComparerDate());
            }
            listBoxSoundSDPatients.Invalidate();
            listBoxPatients.Invalidate();
        }

        /// <summary>
        /// Shared by all three sort radio buttons. CheckedChanged also fires on the button being
        /// unchecked, so one click sorts twice.
        /// </summary>
        private void rbID_CheckedChanged(object sender, System.EventArgs e)
        {
            DoSortListBoxItems();
        }

        /// <summary>
        /// Clears the external list and begins an update, then asks formInitial to work out the
        /// data device again; the update is ended only when a scan completes without an exception.
        /// </summary>
        private void RefreshSDListBox()
        {
            this.listBoxSoundSDPatients.Items.Clear();
            this.listBoxSoundSDPatients.BeginUpdate();
            this.formInitial.ForceGetDataDevice();
        }

        /// <summary>
        /// Changing Final only rebuilds the list, because the filter is applied as items arrive and
        /// again when the scan ends.
        /// </summary>
        private void cboxFinalOnly_CheckStateChanged(object sender, EventArgs e)
        {
            RefreshSDListBox();
        }

        /// <summary>
        /// Shared by the three media radio buttons and the View archive check box. View archive is
        /// offered only for the SD card, and while it is checked the Archive button and the cutoff
        /// date are hidden. Move archive appears only when the SD archive is being viewed and the
        /// main data device is not the SD card. The list is then rescanned.
        /// </summary>
        private void rbtnSDCard_CheckedChanged(object sender, EventArgs e)
        {
            this.cboxViewArchive.Visible = this.rbtnSDCard.Checked;
            this.btnArchive.Visible = !cboxViewArchive.Checked;
            this.btnMoveArchive.Visible = cboxViewArchive.Checked && this.rbtnSDCard.Checked && !formInitial.PATIENT_DATA_DEVICE.Equals(formInitial.PATIENT_DATA_DEVICE_SDMEM);
            this.lblArchiveDate.Visible = btnArchive.Visible;
            this.cboxFinalOnly_CheckStateChanged(sender, e);
        }

        private void rbtnUSB_CheckedChanged(object sender, EventArgs e)
        {
        }

        // Move archive
        private void btnMoveArchive_Click(object sender, EventArgs e)
        {
            this.CopyArchive(false);
        }
    }
}
