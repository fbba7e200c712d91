/*
 * Runs the status strip for the analyzer: a borderless 800x32 form at the bottom of the screen. It
 * shows the current operation, service and temperature icons, sixteen sample vial indicators,
 * eight reagent indicators, printer and external media icons, and the date and time. The
 * constructor stores the instance in a static field and throws if one already exists;
 * GetUniqueInstance throws until that has happened. A 500 ms timer refreshes the clock, clears a
 * current-operation icon that has gone stale, and polls two directories to pick the external media
 * icon. Vial lookups search the vial panel's controls by VialNr, while reagent indicators are
 * reached by position 1 to 8, reagent type or code. The Load handler and several setters call the
 * view controller passed to the constructor, so it must be usable before the form loads.
 */
namespace MILEDEX.Common.GUI
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using MILEDEX.SeriesBase;
	using MILEDEX.IscusErrors;
	using MILEDEX.RunInformation;
	using MILEDEX.ViewLibrary;
	using MILEDEX.ViewLibrary.DataClasses;
	using static MILEDEX.ViewLibrary.CalibrationStatus;
	using MILEDEX.ViewLibrary.Enumerations;
	using MILEDEX.ViewLibrary.Interfaces;
	using MILEDEX.WinCEControls;
	using MILEDEX.Common.GUI.Enums;
	using StatusString = MILEDEX.RunInformation.SimpleStatusRI.StatusString;

	public class FormStatusBar : System.Windows.Forms.Form
	{
		private const int USAGE_FILTER_UREA = 2;
		private const int USAGE_FILTER_WORLD = 0;
		private const int USAGE_FILTER_USA = 1;

		private System.Windows.Forms.PictureBox pictureBoxUrgentServiceNeeded;
		private System.Windows.Forms.PictureBox pictureBoxServiceNeeded;
		private System.Windows.Forms.PictureBox pictureBoxCurrentOperation;
		/// <summary>
		/// Indexed directly by the numeric value of a StatusString in SetCurrentOperation; its ten
		/// images bound which statuses are shown.
		/// </summary>
		private System.Windows.Forms.ImageList imageListCurrentOperation;
		/// <summary>
		/// Holds three images, used for dialog values 1, 2 and 3 by the LastShownDialog setter.
		/// </summary>
		private System.Windows.Forms.ImageList imageListDialogIndicator;

		private System.Windows.Forms.PictureBox pictureBoxDialogIndicator;
		private System.Windows.Forms.Label labelTemperature;
		private System.Windows.Forms.PictureBox pictureBoxWashBinMissing;
		/// <summary>
		/// The four thermometer boxes share one location, and HandleTemperature makes at most one
		/// of them visible at a time.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxThermometerHigh;
		private System.Windows.Forms.PictureBox pictureBoxThermometerTooHigh;
		private System.Windows.Forms.PictureBox pictureBoxThermometerMediumHigh;
		/// <summary>
		/// Ticks every 500 ms (set in InitializeComponent) and drives timer1_Tick.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.PictureBox pictureBoxUsageFilter;
		private System.Windows.Forms.ImageList imageListUsageFilter;
		private System.Windows.Forms.PictureBox pictureBoxThermometerMediumLow;
		private System.Windows.Forms.PictureBox pictureBoxPrinterError;
		private System.Windows.Forms.PictureBox pictureBoxPrinting;
		private System.Windows.Forms.Label labelRevision;

		/// <summary>
		/// Five images, picked by SetExternalMedia in the order None, SDCard, USBMemory,
		/// SDCardSave, USBMemorySave.
		/// </summary>
		private System.Windows.Forms.ImageList imageListExternalMedia;
		/// <summary>
		/// Holds the sixteen VialStatus controls and starts disabled; FindVialStatus and
		/// GetBatchVialCatheters search its Controls collection.
		/// </summary>
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelVials;
		protected MILEDEX.WinCEControls.VialStatus vialStatus9;
		protected MILEDEX.WinCEControls.VialStatus vialStatus10;
		protected MILEDEX.WinCEControls.VialStatus vialStatus11;
		protected MILEDEX.WinCEControls.VialStatus vialStatus12;
		protected MILEDEX.WinCEControls.VialStatus vialStatus13;
		protected MILEDEX.WinCEControls.VialStatus vialStatus14;
		protected MILEDEX.WinCEControls.VialStatus vialStatus15;
		protected MILEDEX.WinCEControls.VialStatus vialStatus16;
		protected MILEDEX.WinCEControls.VialStatus vialStatus8;
		protected MILEDEX.WinCEControls.VialStatus vialStatus5;
		protected MILEDEX.WinCEControls.VialStatus vialStatus6;
		protected MILEDEX.WinCEControls.VialStatus vialStatus7;
		protected MILEDEX.WinCEControls.VialStatus vialStatus4;
		protected MILEDEX.WinCEControls.VialStatus vialStatus1;
		protected MILEDEX.WinCEControls.VialStatus vialStatus2;
		protected MILEDEX.WinCEControls.VialStatus vialStatus3;
		/// <summary>
		/// Holds reagentVialStatus1..8; the FindReagentIndicator overloads that take a type or a
		/// code search this collection in the order the controls were added.
		/// </summary>
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelReagentIndicators;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus1;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus2;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus3;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus4;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus5;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus6;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus7;
		private MILEDEX.WinCEControls.ReagentVialStatus reagentVialStatus8;
		public MILEDEX.WinCEControls.TransparentLabel transparentLabelDateTime;
		private System.Windows.Forms.PictureBox pictureBoxExternalMedia;

		/// <summary>
		/// Set once by the constructor; both the constructor check and GetUniqueInstance depend on
		/// it.
		/// </summary>
		private static FormStatusBar uniqueInstance;
		/// <summary>
		/// Lets SetExternalMedia skip work when asked to show the media already shown.
		/// </summary>
		private ExternalMedia currentExternalMedia;

		// Last operations and microswitches
		private bool IsADConverting;
		/// <summary>
		/// Time of the last status SetCurrentOperation accepted; CheckLastCurrentOperation measures
		/// the 10 second timeout from here.
		/// </summary>
		private DateTime LastCurrentOperationTime;
		/// <summary>
		/// The last status SetCurrentOperation accepted, read by CheckLastCurrentOperation to
		/// decide whether to clear or reassert the icon.
		/// </summary>
		private StatusString LastCurrentOperation;

		private bool _started; // has the analyzer been started? if so, we don't want to let the user
		// unblock the vials or reagent packs
		private int _LastShownDialog;

		/// <summary>
		/// Directory paths probed by GetDataDevice; assigned in FormStatusBar_Load, so they hold
		/// null until the form has loaded.
		/// </summary>
		public string PATIENT_DATA_DEVICE_USB;
		public string PATIENT_DATA_DEVICE_SDMEM;
		public string PATIENT_DATA_DEVICE;

		/// <summary>
		/// Returns the instance the constructor registered; throws ApplicationException if no
		/// FormStatusBar has been constructed yet.
		/// </summary>
		public static FormStatusBar GetUniqueInstance()
		{
			if (uniqueInstance == null)
			{
				// Must be created first
				throw new ApplicationException("Must be created first");
			}
			return uniqueInstance;
		}

		/// <summary>
		/// When false, GetDataDevice stops probing directories and returns LastPatientDataDevice.
		/// </summary>
		private bool _enableXMScanning = true;
		/// <summary>
		/// Returned by GetDataDevice while scanning is disabled; GetDataDevice itself does not
		/// assign it.
		/// </summary>
		public string LastPatientDataDevice = "Whatever";
		private ViewLibrary.Interfaces.IViewController theIViewController;
		/// <summary>
		/// MaxVials bounds the search in GetReagentVial(string), which tries positions 1..MaxVials;
		/// any position above 8 yields null there.
		/// </summary>
		internal int MaxPatients;
		internal int MaxVials;

		/// <summary>
		/// The check runs before InitializeComponent, so a second construction fails before any
		/// controls are built.
		/// </summary>
		public FormStatusBar(IViewController anIViewController, int maxPatients, int maxVials)
		{
			if (uniqueInstance != null)
			{
				throw new ApplicationException("Singleton! (with strange implementation) Use GetUniqueInstance() instead");
			}
			InitializeComponent();

			theIViewController = anIViewController;
			MaxPatients = maxPatients;
			MaxVials = maxVials;

			// Registered only after the controls exist, so GetUniqueInstance does not hand out a
			// half-built form.
			uniqueInstance = this;
			// Clicking the printer error icon hides it through pictureBoxPrinterError_Click.
			pictureBoxPrinterError.Click += new EventHandler(pictureBoxPrinterError_Click);

			// All eight reagent indicators share one handler, which raises OnActivateCassetteCode
			// no matter which indicator was clicked.
			reagentVialStatus1.Click += new EventHandler(reagentVialStatus_Click);
			reagentVialStatus2.Click += new EventHandler(reagentVialStatus_Click);
			reagentVialStatus3.Click += new EventHandler(reagentVialStatus_Click);
			reagentVialStatus4.Click += new EventHandler(reagentVialStatus_Click);
			reagentVialStatus5.Click += new EventHandler(reagentVialStatus_Click);
			reagentVialStatus6.Click += new EventHandler(reagentVialStatus_Click);
			reagentVialStatus7.Click += new EventHandler(reagentVialStatus_Click);
			reagentVialStatus8.Click += new EventHandler(reagentVialStatus_Click);
		}

		/// <summary>
		/// Only forwards to the base Form, which disposes the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStatusBar));
			this.pictureBoxUrgentServiceNeeded = new System.Windows.Forms.PictureBox();
			this.pictureBoxServiceNeeded = new System.Windows.Forms.PictureBox();
			this.pictureBoxCurrentOperation = new System.Windows.Forms.PictureBox();
			this.imageListCurrentOperation = new System.Windows.Forms.ImageList();
			this.pictureBoxDialogIndicator = new System.Windows.Forms.PictureBox();
			this.imageListDialogIndicator = new System.Windows.Forms.ImageList();
			this.labelTemperature = new System.Windows.Forms.Label();
			this.pictureBoxWashBinMissing = new System.Windows.Forms.PictureBox();
			this.pictureBoxThermometerMediumLow = new System.Windows.Forms.PictureBox();
			this.pictureBoxThermometerHigh = new System.Windows.Forms.PictureBox();
			this.pictureBoxThermometerTooHigh = new System.Windows.Forms.PictureBox();
			this.pictureBoxThermometerMediumHigh = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer();
			this.pictureBoxUsageFilter = new System.Windows.Forms.PictureBox();
			this.imageListUsageFilter = new System.Windows.Forms.ImageList();
			this.pictureBoxPrinterError = new System.Windows.Forms.PictureBox();
			this.pictureBoxPrinting = new System.Windows.Forms.PictureBox();
			this.labelRevision = new System.Windows.Forms.Label();
			this.imageListExternalMedia = new System.Windows.Forms.ImageList();
			this.pictureBoxExternalMedia = new System.Windows.Forms.PictureBox();
			this.transparentPanelVials = new MILEDEX.WinCEControls.TransparentPanel();
			this.vialStatus9 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus10 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus11 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus12 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus13 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus14 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus15 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus16 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus8 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus5 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus6 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus7 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus4 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus1 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus2 = new MILEDEX.WinCEControls.VialStatus();
			this.vialStatus3 = new MILEDEX.WinCEControls.VialStatus();
			this.transparentPanelReagentIndicators = new MILEDEX.WinCEControls.TransparentPanel();
			this.reagentVialStatus1 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus2 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus3 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus4 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus5 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus6 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus7 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus8 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.transparentLabelDateTime = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentPanelVials.SuspendLayout();
			this.transparentPanelReagentIndicators.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxUrgentServiceNeeded
			// 
			this.pictureBoxUrgentServiceNeeded.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxUrgentServiceNeeded.Image")));
			this.pictureBoxUrgentServiceNeeded.Location = new System.Drawing.Point(2, 8);
			this.pictureBoxUrgentServiceNeeded.Name = "pictureBoxUrgentServiceNeeded";
			this.pictureBoxUrgentServiceNeeded.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxUrgentServiceNeeded.Visible = false;
			// 
			// pictureBoxServiceNeeded
			// 
			this.pictureBoxServiceNeeded.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxServiceNeeded.Image")));
			this.pictureBoxServiceNeeded.Location = new System.Drawing.Point(2, 8);
			this.pictureBoxServiceNeeded.Name = "pictureBoxServiceNeeded";
			this.pictureBoxServiceNeeded.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxServiceNeeded.Visible = false;
			// 
			// pictureBoxCurrentOperation
			// 
			this.pictureBoxCurrentOperation.Location = new System.Drawing.Point(59, 8);
			this.pictureBoxCurrentOperation.Name = "pictureBoxCurrentOperation";
			this.pictureBoxCurrentOperation.Size = new System.Drawing.Size(20, 20);
			// 
			// imageListCurrentOperation
			// 
			this.imageListCurrentOperation.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListCurrentOperation.Images.Clear();
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
			this.imageListCurrentOperation.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
			// 
			// pictureBoxDialogIndicator
			// 
			this.pictureBoxDialogIndicator.Location = new System.Drawing.Point(652, 8);
			this.pictureBoxDialogIndicator.Name = "pictureBoxDialogIndicator";
			this.pictureBoxDialogIndicator.Size = new System.Drawing.Size(56, 20);
			// 
			// imageListDialogIndicator
			// 
			this.imageListDialogIndicator.ImageSize = new System.Drawing.Size(56, 20);
			this.imageListDialogIndicator.Images.Clear();
			this.imageListDialogIndicator.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
			this.imageListDialogIndicator.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
			this.imageListDialogIndicator.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
			// 
			// labelTemperature
			// 
			this.labelTemperature.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
			this.labelTemperature.Location = new System.Drawing.Point(104, 8);
			this.labelTemperature.Name = "labelTemperature";
			this.labelTemperature.Size = new System.Drawing.Size(48, 18);
			this.labelTemperature.Text = "°C";
			// 
			// pictureBoxWashBinMissing
			// 
			this.pictureBoxWashBinMissing.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxWashBinMissing.Image")));
			this.pictureBoxWashBinMissing.Location = new System.Drawing.Point(26, 8);
			this.pictureBoxWashBinMissing.Name = "pictureBoxWashBinMissing";
			this.pictureBoxWashBinMissing.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxWashBinMissing.Visible = false;
			this.pictureBoxWashBinMissing.Click += new System.EventHandler(this.pictureBoxWashBinMissing_Click);
			// 
			// pictureBoxThermometerMediumLow
			// 
			this.pictureBoxThermometerMediumLow.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxThermometerMediumLow.Image")));
			this.pictureBoxThermometerMediumLow.Location = new System.Drawing.Point(80, 8);
			this.pictureBoxThermometerMediumLow.Name = "pictureBoxThermometerMediumLow";
			this.pictureBoxThermometerMediumLow.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxThermometerMediumLow.Visible = false;
			// 
			// pictureBoxThermometerHigh
			// 
			this.pictureBoxThermometerHigh.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxThermometerHigh.Image")));
			this.pictureBoxThermometerHigh.Location = new System.Drawing.Point(80, 8);
			this.pictureBoxThermometerHigh.Name = "pictureBoxThermometerHigh";
			this.pictureBoxThermometerHigh.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxThermometerHigh.Visible = false;
			// 
			// pictureBoxThermometerTooHigh
			// 
			this.pictureBoxThermometerTooHigh.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxThermometerTooHigh.Image")));
			this.pictureBoxThermometerTooHigh.Location = new System.Drawing.Point(80, 8);
			this.pictureBoxThermometerTooHigh.Name = "pictureBoxThermometerTooHigh";
			this.pictureBoxThermometerTooHigh.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxThermometerTooHigh.Visible = false;
			// 
			// pictureBoxThermometerMediumHigh
			// 
			this.pictureBoxThermometerMediumHigh.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxThermometerMediumHigh.Image")));
			this.pictureBoxThermometerMediumHigh.Location = new System.Drawing.Point(80, 8);
			this.pictureBoxThermometerMediumHigh.Name = "pictureBoxThermometerMediumHigh";
			this.pictureBoxThermometerMediumHigh.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxThermometerMediumHigh.Visible = false;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// pictureBoxUsageFilter
			// 
			this.pictureBoxUsageFilter.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxUsageFilter.Image")));
			this.pictureBoxUsageFilter.Location = new System.Drawing.Point(740, 8);
			this.pictureBoxUsageFilter.Name = "pictureBoxUsageFilter";
			this.pictureBoxUsageFilter.Size = new System.Drawing.Size(20, 20);
			// 
			// imageListUsageFilter
			// 
			this.imageListUsageFilter.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListUsageFilter.Images.Clear();
			this.imageListUsageFilter.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
			this.imageListUsageFilter.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
			this.imageListUsageFilter.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
			// 
			// pictureBoxPrinterError
			// 
			this.pictureBoxPrinterError.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPrinterError.Image")));
			this.pictureBoxPrinterError.Location = new System.Drawing.Point(712, 8);
			this.pictureBoxPrinterError.Name = "pictureBoxPrinterError";
			this.pictureBoxPrinterError.Size = new System.Drawing.Size(22, 20);
			this.pictureBoxPrinterError.Visible = false;
			// 
			// pictureBoxPrinting
			// 
			this.pictureBoxPrinting.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPrinting.Image")));
			this.pictureBoxPrinting.Location = new System.Drawing.Point(712, 8);
			this.pictureBoxPrinting.Name = "pictureBoxPrinting";
			this.pictureBoxPrinting.Size = new System.Drawing.Size(22, 20);
			this.pictureBoxPrinting.Visible = false;
			// 
			// labelRevision
			// 
			this.labelRevision.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelRevision.Location = new System.Drawing.Point(760, 0);
			this.labelRevision.Name = "labelRevision";
			this.labelRevision.Size = new System.Drawing.Size(36, 32);
			this.labelRevision.Text = "Flex Rev L";
			this.labelRevision.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// imageListExternalMedia
			// 
			this.imageListExternalMedia.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListExternalMedia.Images.Clear();
			this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
			this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
			this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
			this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
			this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
			// 
			// pictureBoxExternalMedia
			// 
			this.pictureBoxExternalMedia.Location = new System.Drawing.Point(510, 8);
			this.pictureBoxExternalMedia.Name = "pictureBoxExternalMedia";
			this.pictureBoxExternalMedia.Size = new System.Drawing.Size(20, 20);
			// 
			// transparentPanelVials
			// 
			this.transparentPanelVials.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.transparentPanelVials.Controls.Add(this.vialStatus9);
			this.transparentPanelVials.Controls.Add(this.vialStatus10);
			this.transparentPanelVials.Controls.Add(this.vialStatus11);
			this.transparentPanelVials.Controls.Add(this.vialStatus12);
			this.transparentPanelVials.Controls.Add(this.vialStatus13);
			this.transparentPanelVials.Controls.Add(this.vialStatus14);
			this.transparentPanelVials.Controls.Add(this.vialStatus15);
			this.transparentPanelVials.Controls.Add(this.vialStatus16);
			this.transparentPanelVials.Controls.Add(this.vialStatus8);
			this.transparentPanelVials.Controls.Add(this.vialStatus5);
			this.transparentPanelVials.Controls.Add(this.vialStatus6);
			this.transparentPanelVials.Controls.Add(this.vialStatus7);
			this.transparentPanelVials.Controls.Add(this.vialStatus4);
			this.transparentPanelVials.Controls.Add(this.vialStatus1);
			this.transparentPanelVials.Controls.Add(this.vialStatus2);
			this.transparentPanelVials.Controls.Add(this.vialStatus3);
			this.transparentPanelVials.Enabled = false;
			this.transparentPanelVials.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanelVials.Framed = true;
			this.transparentPanelVials.Location = new System.Drawing.Point(160, 19);
			this.transparentPanelVials.Name = "transparentPanelVials";
			this.transparentPanelVials.PenColor = System.Drawing.Color.Black;
			this.transparentPanelVials.Size = new System.Drawing.Size(170, 13);
			this.transparentPanelVials.Transparent = false;
			// 
			// vialStatus9
			// 
			this.vialStatus9.Active = false;
			this.vialStatus9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus9.BatchVial = false;
			this.vialStatus9.Blink = false;
			this.vialStatus9.Caption = "";
			this.vialStatus9.Catheter = "";
			this.vialStatus9.Location = new System.Drawing.Point(86, 1);
			this.vialStatus9.Name = "vialStatus9";
			this.vialStatus9.PatientColor = System.Drawing.Color.White;
			this.vialStatus9.Position = 0;
			this.vialStatus9.Silent = false;
			this.vialStatus9.Size = new System.Drawing.Size(10, 10);
			this.vialStatus9.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus9.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus9.VialID = "";
			this.vialStatus9.VialNr = 9;
			// 
			// vialStatus10
			// 
			this.vialStatus10.Active = false;
			this.vialStatus10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus10.BatchVial = false;
			this.vialStatus10.Blink = false;
			this.vialStatus10.Caption = "";
			this.vialStatus10.Catheter = "";
			this.vialStatus10.Location = new System.Drawing.Point(96, 1);
			this.vialStatus10.Name = "vialStatus10";
			this.vialStatus10.PatientColor = System.Drawing.Color.White;
			this.vialStatus10.Position = 0;
			this.vialStatus10.Silent = false;
			this.vialStatus10.Size = new System.Drawing.Size(10, 10);
			this.vialStatus10.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus10.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus10.VialID = "";
			this.vialStatus10.VialNr = 10;
			// 
			// vialStatus11
			// 
			this.vialStatus11.Active = false;
			this.vialStatus11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus11.BatchVial = false;
			this.vialStatus11.Blink = false;
			this.vialStatus11.Caption = "";
			this.vialStatus11.Catheter = "";
			this.vialStatus11.Location = new System.Drawing.Point(106, 1);
			this.vialStatus11.Name = "vialStatus11";
			this.vialStatus11.PatientColor = System.Drawing.Color.White;
			this.vialStatus11.Position = 0;
			this.vialStatus11.Silent = false;
			this.vialStatus11.Size = new System.Drawing.Size(10, 10);
			this.vialStatus11.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus11.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus11.VialID = "";
			this.vialStatus11.VialNr = 11;
			// 
			// vialStatus12
			// 
			this.vialStatus12.Active = false;
			this.vialStatus12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus12.BatchVial = false;
			this.vialStatus12.Blink = false;
			this.vialStatus12.Caption = "";
			this.vialStatus12.Catheter = "";
			this.vialStatus12.Location = new System.Drawing.Point(116, 1);
			this.vialStatus12.Name = "vialStatus12";
			this.vialStatus12.PatientColor = System.Drawing.Color.White;
			this.vialStatus12.Position = 0;
			this.vialStatus12.Silent = false;
			this.vialStatus12.Size = new System.Drawing.Size(10, 10);
			this.vialStatus12.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus12.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus12.VialID = "";
			this.vialStatus12.VialNr = 12;
			// 
			// vialStatus13
			// 
			this.vialStatus13.Active = false;
			this.vialStatus13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus13.BatchVial = false;
			this.vialStatus13.Blink = false;
			this.vialStatus13.Caption = "";
			this.vialStatus13.Catheter = "";
			this.vialStatus13.Location = new System.Drawing.Point(128, 1);
			this.vialStatus13.Name = "vialStatus13";
			this.vialStatus13.PatientColor = System.Drawing.Color.White;
			this.vialStatus13.Position = 0;
			this.vialStatus13.Silent = false;
			this.vialStatus13.Size = new System.Drawing.Size(10, 10);
			this.vialStatus13.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus13.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus13.VialID = "";
			this.vialStatus13.VialNr = 13;
			// 
			// vialStatus14
			// 
			this.vialStatus14.Active = false;
			this.vialStatus14.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus14.BatchVial = false;
			this.vialStatus14.Blink = false;
			this.vialStatus14.Caption = "";
			this.vialStatus14.Catheter = "";
			this.vialStatus14.Location = new System.Drawing.Point(138, 1);
			this.vialStatus14.Name = "vialStatus14";
			this.vialStatus14.PatientColor = System.Drawing.Color.White;
			this.vialStatus14.Position = 0;
			this.vialStatus14.Silent = false;
			this.vialStatus14.Size = new System.Drawing.Size(10, 10);
			this.vialStatus14.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus14.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus14.VialID = "";
			this.vialStatus14.VialNr = 14;
			// 
			// vialStatus15
			// 
			this.vialStatus15.Active = false;
			this.vialStatus15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus15.BatchVial = false;
			this.vialStatus15.Blink = false;
			this.vialStatus15.Caption = "";
			this.vialStatus15.Catheter = "";
			this.vialStatus15.Location = new System.Drawing.Point(148, 1);
			this.vialStatus15.Name = "vialStatus15";
			this.vialStatus15.PatientColor = System.Drawing.Color.White;
			this.vialStatus15.Position = 0;
			this.vialStatus15.Silent = false;
			this.vialStatus15.Size = new System.Drawing.Size(10, 10);
			this.vialStatus15.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus15.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus15.VialID = "";
			this.vialStatus15.VialNr = 15;
			// 
			// vialStatus16
			// 
			this.vialStatus16.Active = false;
			this.vialStatus16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus16.BatchVial = false;
			this.vialStatus16.Blink = false;
			this.vialStatus16.Caption = "";
			this.vialStatus16.Catheter = "";
			this.vialStatus16.Location = new System.Drawing.Point(158, 1);
			this.vialStatus16.Name = "vialStatus16";
			this.vialStatus16.PatientColor = System.Drawing.Color.White;
			this.vialStatus16.Position = 0;
			this.vialStatus16.Silent = false;
			this.vialStatus16.Size = new System.Drawing.Size(10, 10);
			this.vialStatus16.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus16.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus16.VialID = "";
			this.vialStatus16.VialNr = 16;
			// 
			// vialStatus8
			// 
			this.vialStatus8.Active = false;
			this.vialStatus8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus8.BatchVial = false;
			this.vialStatus8.Blink = false;
			this.vialStatus8.Caption = "";
			this.vialStatus8.Catheter = "";
			this.vialStatus8.Location = new System.Drawing.Point(74, 1);
			this.vialStatus8.Name = "vialStatus8";
			this.vialStatus8.PatientColor = System.Drawing.Color.White;
			this.vialStatus8.Position = 0;
			this.vialStatus8.Silent = false;
			this.vialStatus8.Size = new System.Drawing.Size(10, 10);
			this.vialStatus8.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus8.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus8.VialID = "";
			this.vialStatus8.VialNr = 8;
			// 
			// vialStatus5
			// 
			this.vialStatus5.Active = false;
			this.vialStatus5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus5.BatchVial = false;
			this.vialStatus5.Blink = false;
			this.vialStatus5.Caption = "";
			this.vialStatus5.Catheter = "";
			this.vialStatus5.Location = new System.Drawing.Point(44, 1);
			this.vialStatus5.Name = "vialStatus5";
			this.vialStatus5.PatientColor = System.Drawing.Color.White;
			this.vialStatus5.Position = 0;
			this.vialStatus5.Silent = false;
			this.vialStatus5.Size = new System.Drawing.Size(10, 10);
			this.vialStatus5.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus5.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus5.VialID = "";
			this.vialStatus5.VialNr = 5;
			// 
			// vialStatus6
			// 
			this.vialStatus6.Active = false;
			this.vialStatus6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus6.BatchVial = false;
			this.vialStatus6.Blink = false;
			this.vialStatus6.Caption = "";
			this.vialStatus6.Catheter = "";
			this.vialStatus6.Location = new System.Drawing.Point(54, 1);
			this.vialStatus6.Name = "vialStatus6";
			this.vialStatus6.PatientColor = System.Drawing.Color.White;
			this.vialStatus6.Position = 0;
			this.vialStatus6.Silent = false;
			this.vialStatus6.Size = new System.Drawing.Size(10, 10);
			this.vialStatus6.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus6.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus6.VialID = "";
			this.vialStatus6.VialNr = 6;
			// 
			// vialStatus7
			// 
			this.vialStatus7.Active = false;
			this.vialStatus7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus7.BatchVial = false;
			this.vialStatus7.Blink = false;
			this.vialStatus7.Caption = "";
			this.vialStatus7.Catheter = "";
			this.vialStatus7.Location = new System.Drawing.Point(64, 1);
			this.vialStatus7.Name = "vialStatus7";
			this.vialStatus7.PatientColor = System.Drawing.Color.White;
			this.vialStatus7.Position = 0;
			this.vialStatus7.Silent = false;
			this.vialStatus7.Size = new System.Drawing.Size(10, 10);
			this.vialStatus7.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus7.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus7.VialID = "";
			this.vialStatus7.VialNr = 7;
			// 
			// vialStatus4
			// 
			this.vialStatus4.Active = false;
			this.vialStatus4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus4.BatchVial = false;
			this.vialStatus4.Blink = false;
			this.vialStatus4.Caption = "";
			this.vialStatus4.Catheter = "";
			this.vialStatus4.Location = new System.Drawing.Point(32, 1);
			this.vialStatus4.Name = "vialStatus4";
			this.vialStatus4.PatientColor = System.Drawing.Color.White;
			this.vialStatus4.Position = 0;
			this.vialStatus4.Silent = false;
			this.vialStatus4.Size = new System.Drawing.Size(10, 10);
			this.vialStatus4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus4.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus4.VialID = "";
			this.vialStatus4.VialNr = 4;
			// 
			// vialStatus1
			// 
			this.vialStatus1.Active = false;
			this.vialStatus1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus1.BatchVial = false;
			this.vialStatus1.Blink = false;
			this.vialStatus1.Caption = "";
			this.vialStatus1.Catheter = "";
			this.vialStatus1.Location = new System.Drawing.Point(2, 1);
			this.vialStatus1.Name = "vialStatus1";
			this.vialStatus1.PatientColor = System.Drawing.Color.White;
			this.vialStatus1.Position = 0;
			this.vialStatus1.Silent = false;
			this.vialStatus1.Size = new System.Drawing.Size(10, 10);
			this.vialStatus1.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus1.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus1.VialID = "";
			this.vialStatus1.VialNr = 1;
			// 
			// vialStatus2
			// 
			this.vialStatus2.Active = false;
			this.vialStatus2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus2.BatchVial = false;
			this.vialStatus2.Blink = false;
			this.vialStatus2.Caption = "";
			this.vialStatus2.Catheter = "";
			this.vialStatus2.Location = new System.Drawing.Point(12, 1);
			this.vialStatus2.Name = "vialStatus2";
			this.vialStatus2.PatientColor = System.Drawing.Color.White;
			this.vialStatus2.Position = 0;
			this.vialStatus2.Silent = false;
			this.vialStatus2.Size = new System.Drawing.Size(10, 10);
			this.vialStatus2.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus2.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus2.VialID = "";
			this.vialStatus2.VialNr = 2;
			// 
			// vialStatus3
			// 
			this.vialStatus3.Active = false;
			this.vialStatus3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(102)));
			this.vialStatus3.BatchVial = false;
			this.vialStatus3.Blink = false;
			this.vialStatus3.Caption = "";
			this.vialStatus3.Catheter = "";
			this.vialStatus3.Location = new System.Drawing.Point(22, 1);
			this.vialStatus3.Name = "vialStatus3";
			this.vialStatus3.PatientColor = System.Drawing.Color.White;
			this.vialStatus3.Position = 0;
			this.vialStatus3.Silent = false;
			this.vialStatus3.Size = new System.Drawing.Size(10, 10);
			this.vialStatus3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialStatus3.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialStatus3.VialID = "";
			this.vialStatus3.VialNr = 3;
			// 
			// transparentPanelReagentIndicators
			// 
			this.transparentPanelReagentIndicators.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus1);
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus2);
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus3);
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus4);
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus5);
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus6);
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus7);
			this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus8);
			this.transparentPanelReagentIndicators.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanelReagentIndicators.Framed = true;
			this.transparentPanelReagentIndicators.Location = new System.Drawing.Point(160, 0);
			this.transparentPanelReagentIndicators.Name = "transparentPanelReagentIndicators";
			this.transparentPanelReagentIndicators.PenColor = System.Drawing.Color.Black;
			this.transparentPanelReagentIndicators.Size = new System.Drawing.Size(170, 20);
			this.transparentPanelReagentIndicators.Transparent = false;
			// 
			// reagentVialStatus1
			// 
			this.reagentVialStatus1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus1.Blink = false;
			this.reagentVialStatus1.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus1.Location = new System.Drawing.Point(1, 1);
			this.reagentVialStatus1.Name = "reagentVialStatus1";
			this.reagentVialStatus1.Position = 1;
			this.reagentVialStatus1.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus1.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus1.Silent = true;
			this.reagentVialStatus1.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus1.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// reagentVialStatus2
			// 
			this.reagentVialStatus2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus2.Blink = false;
			this.reagentVialStatus2.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus2.Location = new System.Drawing.Point(21, 1);
			this.reagentVialStatus2.Name = "reagentVialStatus2";
			this.reagentVialStatus2.Position = 2;
			this.reagentVialStatus2.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus2.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus2.Silent = true;
			this.reagentVialStatus2.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus2.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// reagentVialStatus3
			// 
			this.reagentVialStatus3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus3.Blink = false;
			this.reagentVialStatus3.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus3.Location = new System.Drawing.Point(41, 1);
			this.reagentVialStatus3.Name = "reagentVialStatus3";
			this.reagentVialStatus3.Position = 3;
			this.reagentVialStatus3.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus3.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus3.Silent = true;
			this.reagentVialStatus3.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus3.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// reagentVialStatus4
			// 
			this.reagentVialStatus4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus4.Blink = false;
			this.reagentVialStatus4.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus4.Location = new System.Drawing.Point(61, 1);
			this.reagentVialStatus4.Name = "reagentVialStatus4";
			this.reagentVialStatus4.Position = 4;
			this.reagentVialStatus4.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus4.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus4.Silent = true;
			this.reagentVialStatus4.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus4.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// reagentVialStatus5
			// 
			this.reagentVialStatus5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus5.Blink = false;
			this.reagentVialStatus5.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus5.Location = new System.Drawing.Point(81, 1);
			this.reagentVialStatus5.Name = "reagentVialStatus5";
			this.reagentVialStatus5.Position = 5;
			this.reagentVialStatus5.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus5.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus5.Silent = true;
			this.reagentVialStatus5.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus5.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// reagentVialStatus6
			// 
			this.reagentVialStatus6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus6.Blink = false;
			this.reagentVialStatus6.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus6.Location = new System.Drawing.Point(101, 1);
			this.reagentVialStatus6.Name = "reagentVialStatus6";
			this.reagentVialStatus6.Position = 6;
			this.reagentVialStatus6.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus6.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus6.Silent = true;
			this.reagentVialStatus6.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus6.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// reagentVialStatus7
			// 
			this.reagentVialStatus7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus7.Blink = false;
			this.reagentVialStatus7.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus7.Location = new System.Drawing.Point(129, 1);
			this.reagentVialStatus7.Name = "reagentVialStatus7";
			this.reagentVialStatus7.Position = 7;
			this.reagentVialStatus7.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus7.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus7.Silent = true;
			this.reagentVialStatus7.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus7.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// reagentVialStatus8
			// 
			this.reagentVialStatus8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.reagentVialStatus8.Blink = false;
			this.reagentVialStatus8.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus8.Location = new System.Drawing.Point(149, 1);
			this.reagentVialStatus8.Name = "reagentVialStatus8";
			this.reagentVialStatus8.Position = 8;
			this.reagentVialStatus8.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
			this.reagentVialStatus8.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Empty;
			this.reagentVialStatus8.Silent = true;
			this.reagentVialStatus8.Size = new System.Drawing.Size(18, 18);
			this.reagentVialStatus8.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
			// 
			// transparentLabelDateTime
			// 
			this.transparentLabelDateTime.AutoSize = false;
			this.transparentLabelDateTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.transparentLabelDateTime.Blink = 0;
			this.transparentLabelDateTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.transparentLabelDateTime.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelDateTime.Framed = true;
			this.transparentLabelDateTime.Location = new System.Drawing.Point(335, 7);
			this.transparentLabelDateTime.Name = "transparentLabelDateTime";
			this.transparentLabelDateTime.Size = new System.Drawing.Size(166, 20);
			this.transparentLabelDateTime.TabIndex = 0;
			this.transparentLabelDateTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelDateTime.Transparent = false;
			// 
			// FormStatusBar
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(800, 32);
			this.ControlBox = false;
			this.Controls.Add(this.transparentLabelDateTime);
			this.Controls.Add(this.transparentPanelReagentIndicators);
			this.Controls.Add(this.transparentPanelVials);
			this.Controls.Add(this.pictureBoxExternalMedia);
			this.Controls.Add(this.pictureBoxDialogIndicator);
			this.Controls.Add(this.pictureBoxPrinterError);
			this.Controls.Add(this.pictureBoxUsageFilter);
			this.Controls.Add(this.pictureBoxThermometerMediumHigh);
			this.Controls.Add(this.pictureBoxThermometerTooHigh);
			this.Controls.Add(this.pictureBoxThermometerHigh);
			this.Controls.Add(this.pictureBoxThermometerMediumLow);
			this.Controls.Add(this.pictureBoxWashBinMissing);
			this.Controls.Add(this.labelTemperature);
			this.Controls.Add(this.pictureBoxUrgentServiceNeeded);
			this.Controls.Add(this.pictureBoxServiceNeeded);
			this.Controls.Add(this.pictureBoxPrinting);
			this.Controls.Add(this.pictureBoxCurrentOperation);
			this.Controls.Add(this.labelRevision);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 568);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormStatusBar";
			this.Text = "FormStatusBar";
			this.Load += new System.EventHandler(this.FormStatus_Load);
			this.transparentPanelVials.ResumeLayout(false);
			this.transparentPanelReagentIndicators.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// IscusAware methods

		public void DisplayError(IscusError theIscusError)
		{
			// The condition requires the object to be both an AnalyzeFailedError and a
			// HWCommunicationError; every other error is ignored.
			if (theIscusError is AnalyzeFailedError
				&& theIscusError is HWCommunicationError)
			{
				SetCurrentOperation(StatusString.EquilibratingThermistor);
			}
		}
		// Queries to find out if the analyzer has been started
		// (e.g. that we are in a running windowstate)

		public bool Started
		{
			get
			{
				return _started;
			}
			set
			{
				_started = value;
				// Setting true enables both indicator panels; setting false only stores the flag
				// and leaves the panels as they are.
				if (value) EnableReagentAndVialIndicators(true);
			}
		}

		public void EnablereagentVialStatus(bool doEnable)
		{
			transparentPanelReagentIndicators.Enabled = doEnable;
		}
		public void EnableVialIndicators(bool doEnable)
		{
			transparentPanelVials.Enabled = doEnable;
		}

		/// <summary>
		/// Applies the same flag to the vial panel first and then to the reagent panel.
		/// </summary>
		public void EnableReagentAndVialIndicators(bool doEnable)
		{
			EnableVialIndicators(doEnable);
			EnablereagentVialStatus(doEnable);
		}

		public void IndicateWarningsSuppressed(bool doShow)
		{
		}

		public void IndicateErrorsSuppressed(bool doShow)
		{
		}

		/// <summary>
		/// Unlike ShowReagentIndicators, this sets indicators 7 and 8 as well, whatever the
		/// hardware.
		/// </summary>
		public void ShowreagentVialStatus(bool doShow)
		{
			reagentVialStatus1.Visible = doShow;
			reagentVialStatus2.Visible = doShow;
			reagentVialStatus3.Visible = doShow;
			reagentVialStatus4.Visible = doShow;
			reagentVialStatus5.Visible = doShow;
			reagentVialStatus6.Visible = doShow;
			reagentVialStatus7.Visible = doShow;
			reagentVialStatus8.Visible = doShow;
		}

		/// <summary>
		/// Values -1 and 0 clear the indicator image, and 1 to 3 select images 0 to 2. Any other
		/// value leaves the image as it was but is still stored. If an exception occurs, it is
		/// swallowed and the stored value is not updated.
		/// </summary>
		public int LastShownDialog
		{
			get { return _LastShownDialog; }
			set
			{
				try
				{
					switch (value)
					{
						case -1: // Show Patient (not in FormStatusBar but in seperate lower panel
						case 0: // No Dialog active
							pictureBoxDialogIndicator.Image = null;
							break;
						case 1: // Analyze
							pictureBoxDialogIndicator.Image = imageListDialogIndicator.Images[0];
							break;
						case 2: // Wash
							pictureBoxDialogIndicator.Image = imageListDialogIndicator.Images[1];
							break;
						case 3: // Calibrate
							pictureBoxDialogIndicator.Image = imageListDialogIndicator.Images[2];
							break;
					}
					// Reached for unmatched values too, so for example 5 is remembered even though
					// no image changed.
					_LastShownDialog = value;
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Throws NullReferenceException when no vial has that number, because FindVialStatus
		/// returns null.
		/// </summary>
		public VialStatusEnum GetVialStatus( int vialPosition)
		{
			return FindVialStatus(vialPosition).Status;
		}

		/// <summary>
		/// Linear search over the vial panel in the order the controls were added (9..16, 8, 5, 6,
		/// 7, 4, 1, 2, 3). It matches on VialNr rather than index and returns null for numbers such
		/// as 0 or 17.
		/// </summary>
		public VialStatus FindVialStatus(int vialPosition)
		{
			foreach(Control c in transparentPanelVials.Controls)
			{
				if(c is VialStatus && ((VialStatus)c).VialNr == vialPosition)
				{
					return (VialStatus)c;
				}
			}
			return null;
		}

		/// <summary>
		/// An unknown vial number is silently ignored.
		/// </summary>
		public void SetVialStatus( int vial, VialStatusEnum status )
		{
			VialStatus vs = null;

			vs = FindVialStatus( vial );
			if( vs == null ) return;
			vs.Status = status;
		}

		/// <summary>
		/// Stores the patient position on the vial, then keeps the controller's position type in
		/// step. 999 maps to CONTROL_SAMPLE, and every other value, 0 included, maps to
		/// PatientVial. SetVialPositionType is called only when the current type differs.
		/// </summary>
		public void SetVialPatientPosition(int vial, int patientPosition)
		{
			
			VialStatus vs = null;
			vs = FindVialStatus(vial);
			if( vs == null ) return;
			vs.Position = patientPosition;
			int vialPos = patientPosition;
			switch (vialPos)
			{
				case 0:  // EMPTY?!
					if (theIViewController.GetVialPositionType(vs.VialNr) != VialPositionTypeEnum.PatientVial)
						theIViewController.SetVialPositionType(vs.VialNr,VialPositionTypeEnum.PatientVial);
					break;
				case 999: // urea
					if (theIViewController.GetVialPositionType(vs.VialNr) != VialPositionTypeEnum.CONTROL_SAMPLE)
						theIViewController.SetVialPositionType(vs.VialNr,VialPositionTypeEnum.CONTROL_SAMPLE);
					break;
				default:
					if (theIViewController.GetVialPositionType(vs.VialNr) != VialPositionTypeEnum.PatientVial) 
						theIViewController.SetVialPositionType(vs.VialNr,VialPositionTypeEnum.PatientVial);
					break;
			}

		}
			/// <summary>
			/// Returns PatientColors.None for an unknown vial number instead of throwing.
			/// </summary>
			public Color GetVialPatientColor(int vial)
		{
			VialStatus vs = null;
			vs = FindVialStatus( vial );
			if( vs == null ) return PatientColors.None;
			return vs.PatientColor;
		}
		public void SetVialCatheterLocation( int vial, string catheterLocation )
		{

			VialStatus vs = null;
			vs = FindVialStatus( vial );
			if( vs == null ) return;
			vs.Catheter = catheterLocation;
		}
		/// <summary>
		/// Returns null for an unknown vial number.
		/// </summary>
		public string GetVialCatheterLocation(int vial)
		{
			VialStatus vs = null;
			vs = FindVialStatus( vial );
			if( vs == null ) return null;
			return vs.Catheter;
		}
		/// <summary>
		/// isEmpty wins over isAvailable. For example, (false, true) gives Vial and (false, false)
		/// gives NotAvailable.
		/// </summary>
		public void SetVial( int vial, bool isEmpty, bool isAvailable )
		{
			VialStatus vs = null;
			vs = FindVialStatus( vial );
			if( vs == null ) return;
			if( isEmpty ) 
			 vs.Status = VialStatusEnum.NoVial;
			else if( isAvailable ) 
			 vs.Status = VialStatusEnum.Vial;
			else 
			 vs.Status = VialStatusEnum.NotAvailable;
		}
		/// <summary>
		/// isAnalyzing does not affect the result; this is FindVialStatus, including null for
		/// unknown numbers.
		/// </summary>
		public VialStatus GetVialInfo( bool isAnalyzing, int vialPosition)
		{
			return FindVialStatus( vialPosition );
		}

		/// <summary>
		/// Copies from the indicator numbered fromVialNr into the caller's object; throws
		/// NullReferenceException if that number has no indicator.
		/// </summary>
		public void CopyFromStatusVials( int fromVialNr, VialStatus vs )
		{
			FindVialStatus( fromVialNr ).CopyTo( vs );
		}
		/// <summary>
		/// Copies the caller's object into the indicator numbered toVialNr, the reverse direction
		/// of CopyFromStatusVials.
		/// </summary>
		public void CopyToStatusVials( VialStatus vs, int toVialNr )
		{
			vs.CopyTo(FindVialStatus( toVialNr )  );

		}

		public VialStatus[] GetVialsInfo( int analyzePosition)
		{
			return null;
		}

		/// <summary>
		/// Checks only vials 1, 2 and 3, because the loop stops before 4. For example, vial 2 in
		/// Analysing gives false, while vial 5 in Vial has no effect.
		/// </summary>
		public bool OKToShowAnotherPatient()
		{
			for(int i = 1 ; i < 4 ; i ++)
			{
				VialStatusEnum vs = GetVialStatus( i );
				if( vs == VialStatusEnum.Vial 
				  || vs == VialStatusEnum.Analysing
				  ) return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true for every status except Vial and Analysing, so NoVial, Ready and
		/// NotAvailable all count as available; throws for an unknown vial number.
		/// </summary>
		public bool VialIsAvailable( int vialNr )
		{
			VialStatusEnum vs = GetVialStatus( vialNr );
			if( vs == VialStatusEnum.Vial 
			  || vs == VialStatusEnum.Analysing
				) return false;
			return true;
		}

		// New version (5.4.2006), used from MachineSlice
		public void SetVialInfo( bool isAnalyzing, int vialPosition, bool isEmpty )
		{
			// Precedence is isEmpty, then isAnalyzing, then the controller's analyzed-vials array.
			// An unknown position returns before the controller is asked.
			VialStatus vs = FindVialStatus( vialPosition);
			if(vs == null ) return;
			if (isEmpty)
			{
				vs.Status = VialStatusEnum.NoVial;
			}
			else if (isAnalyzing)
			{
				vs.Status = VialStatusEnum.Analysing;
			}
			else
			{
				// The chassis slice make sure that the ViewController has updated the vialdict
				// to keep track of the usage state. Even vials that have been ANALYZED once,
				// and now are marked as failed, do not affect the number of available vials!
				bool[] usage = this.theIViewController.AnalyzedVials(false); // this fetches the dict from wherever.
				// If the array is null or too short, the exception is caught and the vial keeps
				// its previous status.
				try
				{
					// The array is zero-based, so for vialPosition 3, usage[2] true gives Ready
					// and false gives Vial.
					if( usage[ vialPosition -1] == true)
					{
						vs.Status = VialStatusEnum.Ready;
					}
					else
					{
						vs.Status = VialStatusEnum.Vial;
					}
				}
				catch (Exception)
				{
				}

			}
		}

		/// <summary>
		/// The enum value is used as an image index. A value of at least the image count (10
		/// images) is ignored entirely, including the timestamp, while 0 clears the icon. For
		/// example, a status of 3 shows Images[3].
		/// </summary>
		public void SetCurrentOperation( StatusString status)
		{
			int si = (int)status;
			if (si < imageListCurrentOperation.Images.Count)
			{
				if (si == 0)
				{
					pictureBoxCurrentOperation.Image = null;
				}
				else
				{
					pictureBoxCurrentOperation.Image = imageListCurrentOperation.Images[si];
				}
				// Is this I2C-dependent a/d conversion
				switch (status)
				{
					// Marks the start of AD conversion; only assayIsFinishedWindowInfo clears the
					// flag, and CheckLastCurrentOperation reads it.
					case StatusString.StatusXXXADW_Conversion:
						IsADConverting = true;
                        break;
					case StatusString.assayIsFinishedWindowInfo:
						IsADConverting = false;
						break;
				}
				// Every accepted status, NoOperation included, restarts the 10 second window that
				// CheckLastCurrentOperation measures.
				LastCurrentOperationTime = DateTime.Now;
				LastCurrentOperation = status; 
			}
		}

		/// <summary>
		/// Runs on every timer tick and acts only after more than 10 seconds without a new status.
		/// NoOperation and ADW conversion are left alone. Otherwise the ADW conversion icon is
		/// reasserted while IsADConverting is set, which also restarts the window, or the icon is
		/// cleared. Example: a status set at t=0 is cleared on the first tick after t=10 s.
		/// </summary>
		public void CheckLastCurrentOperation()
		{
			// AD_W conversion takes approx 10 sec

			if ((DateTime.Now.Subtract(LastCurrentOperationTime)) > TimeSpan.FromSeconds(10))
			{
				if (this.LastCurrentOperation == StatusString.NoOperation || this.LastCurrentOperation == StatusString.StatusXXXADW_Conversion)
					return;
				// if in ADC - keep saying so!
				if (this.IsADConverting)
				{
					this.SetCurrentOperation(StatusString.StatusXXXADW_Conversion);
					return;
				}
				// otherwise set to empty!
				this.SetCurrentOperation(StatusString.NoOperation);
			}
		}

		/// <summary>
		/// Clears the operation icon, which also sets the timestamp, then sets the time format the
		/// clock uses, shows the usage filter, assigns the data device paths and labels the
		/// revision.
		/// </summary>
		private void FormStatus_Load(object sender, System.EventArgs e)
		{
			SetCurrentOperation(StatusString.NoOperation);
			MyCultureInfo.SetShortTimeFormat(); 
			SetUsage();

			PATIENT_DATA_DEVICE_USB = @"\Hard Disk\";
			PATIENT_DATA_DEVICE_SDMEM = @"\SDMEM\";
			
			// Unmatched hardware versions keep the designer text for labelRevision.
			switch (this.theIViewController.GetHardware().MachineVersion)
			{
				case MachineHardwareEnum.NOVA_PLUS:
					this.labelRevision.Text = "Flex Rev L";
					break;
				case MachineHardwareEnum.HS12:
					this.labelRevision.Text = "Multi Rev L";
					break;
				case MachineHardwareEnum.XE50:
					this.labelRevision.Text = "Std Rev L";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// C_LIA_CHECK selects image 0 and CLIA image 1; any other filter leaves the image set in
		/// InitializeComponent.
		/// </summary>
		public void SetUsage()
		{
			UsageFilter uf =  theIViewController.GetUsageFilter();
			switch (uf)
			{
				case UsageFilter.C_LIA_CHECK:
					pictureBoxUsageFilter.Image = imageListUsageFilter.Images[0];
					break;
				case UsageFilter.CLIA:
					pictureBoxUsageFilter.Image = imageListUsageFilter.Images[1];
					break;

				default:
					break;
			}
		}

		/// <summary>
        /// Check if urgent service is needed and activate servie warning!!!!
		/// </summary>
		/// <param name="dt">DateTime when service is due</param>
		public bool SetServiceStatus(DateTime dt )
		{
			// Exactly one of the two service icons ends up visible. The comparison is strict, so a
			// due time equal to now still counts as not urgent. Example: a due date of yesterday
			// shows the urgent icon and returns true.
			if( DateTime.Now > dt )
			{
				pictureBoxServiceNeeded.Visible = false;
				pictureBoxUrgentServiceNeeded.Visible = true;
			}
			else
			{
				pictureBoxServiceNeeded.Visible = true;
				pictureBoxUrgentServiceNeeded.Visible = false;
			}
			return pictureBoxUrgentServiceNeeded.Visible;
		}


		/// <summary>
		/// Maps fill levels onto indicator levels, one to one; unknown values give Empty.
		/// </summary>
		public static RemainingReagentEnum RemainingReagentFromRemainingPartEnum(RemainingPartEnum rp)
		{
			switch (rp)
			{
				case RemainingPartEnum.Empty:
					return RemainingReagentEnum.Empty;
					case RemainingPartEnum.Full:
					return RemainingReagentEnum.Full;
					// Quarter maps to AlmostEmpty and ThreeQuarters to AlmostFull, so the five
					// fill levels keep their order.
					case RemainingPartEnum.Quarter:
					return RemainingReagentEnum.AlmostEmpty;
					case RemainingPartEnum.Part_1_2:
					return RemainingReagentEnum.HalfFull;
					case RemainingPartEnum.ThreeQuarters:
					return RemainingReagentEnum.AlmostFull;
				default:
					return RemainingReagentEnum.Empty;
			}
		}

		/// <summary>
		/// Sets the type and the analyte and reagent codes together; the code-based lookups
		/// GetReagentVial(string) and FindReagentIndicator(string) compare against these codes.
		/// Types without a case get empty codes.
		/// </summary>
		private void SetReagentVialType(ReagentVialStatus rvs, EnumReagentType ert)
		{
			rvs.ReagentType = ert;
			switch(ert)
			{
				case EnumReagentType.Glucose:
					rvs.AnalyteCode = "Glucose";
					rvs.ReagentCode = "GlucoseReagent";
					break;
				case EnumReagentType.Lactate:
					rvs.AnalyteCode = "Lactate";
					rvs.ReagentCode = "LactateReagent";
					break;
				case EnumReagentType.Pyruvate:
					rvs.AnalyteCode = "Pyruvate";
					rvs.ReagentCode = "PyruvateReagent";
					break;
				case EnumReagentType.Glycerol:
					rvs.AnalyteCode = "Glycerol";
					rvs.ReagentCode = "GlycerolReagent";
					break;
				case EnumReagentType.Glutamate:
					rvs.AnalyteCode = "Glutamate";
					rvs.ReagentCode = "GlutamateReagent";
					break;
				case EnumReagentType.Urea:
					rvs.AnalyteCode = "Urea";
					rvs.ReagentCode = "UreaReagent";
					break;
				default:
					rvs.AnalyteCode = "";
					rvs.ReagentCode = "";
					break;
			}
		}
		/// <summary>
		/// Compares only against ReagentCode, so "GlucoseReagent" matches but "Glucose" does not.
		/// Returns the first match among positions 1..MaxVials.
		/// </summary>
		private ReagentVialStatus GetReagentVial(string analyteCode)
		{
			for(int i = 0; i < MaxVials; i++)
			{
				ReagentVialStatus rvs = GetReagentVial(i+1);
				if(rvs != null && rvs.ReagentCode == analyteCode)
				{
					return rvs;
				}
			}
			return null;
		}
		/// <summary>
		/// One-based; any value outside 1..8 gives null, the same mapping as
		/// FindReagentIndicator(int).
		/// </summary>
		public ReagentVialStatus GetReagentVial(int bottleNr)
		{
			switch (bottleNr)
			{
				case 1:
					return reagentVialStatus1; 

				case 2:
					return reagentVialStatus2;

				case 3:
					return reagentVialStatus3;

				case 4:
					return reagentVialStatus4;

				case 5:
					return reagentVialStatus5;

				case 6:
					return reagentVialStatus6;

				case 7:
					return reagentVialStatus7;

				case 8:
					return reagentVialStatus8;

				default:
					return null;
			}
		}

		/// <summary>
		/// Positions outside 1..8 are ignored.
		/// </summary>
		public void SetReagentVialType(int position, EnumReagentType ert)
		{
			ReagentVialStatus rvs = GetReagentVial(position);
			if (rvs != null ) SetReagentVialType( rvs, ert ); 
		}
		/// <summary>
		/// A blinking indicator marks a reagent in use for analysis; null is ignored.
		/// </summary>
		public void SetIsAnalyzing(ReagentVialStatus ri, bool isAnalyzing)
		{
			if (ri == null) return;
			ri.Blink = isAnalyzing;
		}
		public void SetLinearityInterval(ReagentVialStatus ri, LinearityIntervalEnum lee)
		{
			ri.LinearityInterval = lee;
		}

		/// <summary>
		/// Remaining is reset to Full whenever this overload is used.
		/// </summary>
		public void SetReagentIndicator(ReagentVialStatus ri, CalibrationState calibState)
		{
			SetReagentIndicator( ri, calibState, RemainingPartEnum.Full);
		}

		/// <summary>
		/// Calibration states without a case leave Status unchanged, but Remaining is always
		/// overwritten, and becomes Full when rp is omitted.
		/// </summary>
		public void SetReagentIndicator(ReagentVialStatus ri, CalibrationState calibState, RemainingPartEnum rp)
		{
			if (ri == null) return;
			switch (calibState)
			{
				case CalibrationState.Calibrated:      // <= just shows a green spot
					ri.Status = ReagentStatus.Calibrated;
					break;
				case CalibrationState.FirstTime: // <= show red spot
					ri.Status = ReagentStatus.NotCalibrated;
					break;
				case CalibrationState.Failed:
					ri.Status = ReagentStatus.CalibrationFailed;
					break;
				case CalibrationState.Expired:
					ri.Status = ReagentStatus.CalibrationFailedThusBlocked;
					break;
			}
			ri.Remaining = RemainingReagentFromRemainingPartEnum(rp);

		}

		/// <summary>
		/// Remaining is reset to Full whenever this overload is used.
		/// </summary>
		public void SetReagentIndicator(ReagentVialStatus ri, ReagentStatus status)
		{
			SetReagentIndicator( ri, status, RemainingPartEnum.Full);
		}

		/// <summary>
		/// Writes Status unconditionally, unlike SetReagentVialStatus, so it can move an indicator
		/// out of the blocked or NotUsed states.
		/// </summary>
		public void SetReagentIndicator(ReagentVialStatus ri, ReagentStatus status, RemainingPartEnum rp)
		{
			if (ri == null) return;
			ri.Status = status;
			ri.Remaining = RemainingReagentFromRemainingPartEnum(rp);
		}

		/// <summary>
		/// Reads the hardware version on each call. On XE50 indicators 7 and 8 stay hidden even
		/// when visible is true.
		/// </summary>
		public void ShowReagentIndicators(bool visible)
		{
			reagentVialStatus1.Visible = visible;
			reagentVialStatus2.Visible = visible;
			reagentVialStatus3.Visible = visible;
			reagentVialStatus4.Visible = visible;
			reagentVialStatus5.Visible = visible;
			reagentVialStatus6.Visible = visible;
			if(theIViewController.GetHardware().MachineVersion == MachineHardwareEnum.XE50)
			{
				reagentVialStatus7.Visible = false;
				reagentVialStatus8.Visible = false;
			}
			else
			{
				reagentVialStatus7.Visible = visible;
				reagentVialStatus8.Visible = visible;
			}
		}

		/// <summary>
		/// Assigns all eight indicators directly, bypassing the rule in SetReagentVialStatus that
		/// keeps blocked and NotUsed indicators fixed.
		/// </summary>
		private void UnblockAllReagentIndicators(ReagentStatus rs)
		{
			reagentVialStatus1.Status = rs;
			reagentVialStatus2.Status = rs;
			reagentVialStatus3.Status = rs;
			reagentVialStatus4.Status = rs;
			reagentVialStatus5.Status = rs;
			reagentVialStatus6.Status = rs;
			reagentVialStatus7.Status = rs;
			reagentVialStatus8.Status = rs;
		}

		private void UnblockAllReagentIndicators()
		{
			UnblockAllReagentIndicators(ReagentStatus.CalibrationFailed);
		}
		/// <summary>
		/// Returns the first indicator in panel order with that type; asking for Unknown finds the
		/// first one that has no reagent type assigned.
		/// </summary>
		public ReagentVialStatus FindReagentIndicator(EnumReagentType ert)
		{
			foreach(Control c in transparentPanelReagentIndicators.Controls)
			{
				if( c is ReagentVialStatus && (c as ReagentVialStatus).ReagentType == ert)
				{
					return (c as ReagentVialStatus);
				}
			}
			return null;
		}

		/// <summary>
		/// Matches either code. After SetReagentVialType with Glucose, both "Glucose" and
		/// "GlucoseReagent" find that indicator.
		/// </summary>
		public ReagentVialStatus FindReagentIndicator(string reagentOrAnalyte)
		{
			foreach(Control c in transparentPanelReagentIndicators.Controls)
			{
				if(c is ReagentVialStatus 
					&& ((c as ReagentVialStatus).ReagentCode == reagentOrAnalyte ||
					(c as ReagentVialStatus).AnalyteCode == reagentOrAnalyte))
				{
					return (c as ReagentVialStatus);
				}
			}
			return null;
		}

		public ReagentVialStatus FindReagentIndicator(int position)
		{
			switch(position)
			{
				case 1:
					return this.reagentVialStatus1;
				case 2:
					return this.reagentVialStatus2;
				case 3:
					return this.reagentVialStatus3;
				case 4:
					return this.reagentVialStatus4;
				case 5:
					return this.reagentVialStatus5;
				case 6:
					return this.reagentVialStatus6;
				case 7:
					return this.reagentVialStatus7;
				case 8:
					return this.reagentVialStatus8; 
				default:
					return null;
			}
		}

		/// <summary>
		/// CalibrationFailedThusBlocked and NotUsed are sticky here: once an indicator holds
		/// either, this method leaves its status unchanged.
		/// </summary>
		private void SetReagentVialStatus(ReagentVialStatus rvs, ReagentStatus rs)
		{
			if( rvs == null ) return;
			if (rvs.Status == ReagentStatus.CalibrationFailedThusBlocked || rvs.Status == ReagentStatus.NotUsed)
			{
				// If the ReagentStatus is Blocked or Missing, it is not possible to
				// change the status to some other. This means that ReagentIndicators always
				// will show the real value.
			}
			else
			{
				rvs.Status = rs; 
			}
		}

		/// <summary>
		/// Goes through SetReagentVialStatus, so an indicator that is already blocked stays blocked
		/// rather than becoming NotUsed.
		/// </summary>
		private void ResetReagentVialStatus(ReagentVialStatus rvs)
		{
			SetReagentVialStatus(rvs, ReagentStatus.NotUsed);
		}


		public void CheckReagents(bool doCheck)
		{
		}

		/**
                 returns the warn flag
        */
		public bool HandleTemperature(TemperatureRI tempRI)
		{
			// Low shows the medium-low icon, High the medium-high icon, TooHigh the high icon and
			// Fail the too-high icon. Only Fail sets the warning flag, and Medium hides all four.
			// States without a case leave the icons as they were.
			bool warnFlag = false;
			switch(tempRI.State)
			{
				case TemperatureRI.TemperatureState.Medium:
					this.pictureBoxThermometerMediumHigh.Visible = false;
					this.pictureBoxThermometerHigh.Visible = false;
					this.pictureBoxThermometerTooHigh.Visible = false;
					this.pictureBoxThermometerMediumLow.Visible = false;
					break;
				case TemperatureRI.TemperatureState.Low:      // TemperatureMediumLow
					this.pictureBoxThermometerMediumHigh.Visible = false;
					this.pictureBoxThermometerHigh.Visible = false;
					this.pictureBoxThermometerTooHigh.Visible = false;
					this.pictureBoxThermometerMediumLow.Visible = true;
					break;
				case TemperatureRI.TemperatureState.High: //  TemperatureMediumHigh
					this.pictureBoxThermometerMediumHigh.Visible = true;
					this.pictureBoxThermometerHigh.Visible = false;
					this.pictureBoxThermometerTooHigh.Visible = false;
					this.pictureBoxThermometerMediumLow.Visible = false;
					break;
				case TemperatureRI.TemperatureState.TooHigh:  // TemperatureTooHigh
					this.pictureBoxThermometerMediumHigh.Visible = false;
					this.pictureBoxThermometerHigh.Visible = true;
					this.pictureBoxThermometerTooHigh.Visible = false;
					this.pictureBoxThermometerMediumLow.Visible = false;
					break;
				case TemperatureRI.TemperatureState.Fail:  // TemperatureVeryHigh
					this.pictureBoxThermometerMediumHigh.Visible = false;
					this.pictureBoxThermometerHigh.Visible = false;
					this.pictureBoxThermometerTooHigh.Visible = true;
					this.pictureBoxThermometerMediumLow.Visible = false;
					warnFlag = true;

					break;
			}
			// The label is updated for every state with one decimal place; for example, 37.2 gives
			// "37.2 °C", with the decimal separator taken from the current culture.
			this.labelTemperature.Text = tempRI.ChassisTemperature.ToString("F1") + " °C";
			return warnFlag;
		}
		/// <summary>
		/// Disables the form and shows the wait cursor while the subscribers run synchronously. The
		/// finally block restores both even if a subscriber throws, and nothing happens when there
		/// are no subscribers.
		/// </summary>
		private void reagentVialStatus_Click(object sender, EventArgs e)
		{
			this.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (OnActivateCassetteCode != null) OnActivateCassetteCode();
			}
			finally
			{
				this.Enabled = true;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Raised when any reagent indicator is clicked.
		/// </summary>
		public event SimpleEventDelegate OnActivateCassetteCode;

		private void pictureBoxWashBinMissing_Click(object sender, EventArgs e)
		{
		}

        
		/// <summary>
		/// Shows or hides the wash bin icon.
		/// </summary>
		public void WashWarning( bool showWarning )
		{
			this.pictureBoxWashBinMissing.Visible = showWarning;
		}

		/// <summary>
		/// The printing and printer error icons share one location, so showing the error hides the
		/// printing icon first. Hiding the error does not bring the printing icon back.
		/// </summary>
		public void ShowPrinterErrorIndicator( bool doShow )
		{
			if( doShow ) ShowPrintingIndicator( false );
			this.pictureBoxPrinterError.Visible = doShow;
		}

		public void ShowPrintingIndicator( bool doShow )
		{
			this.pictureBoxPrinting.Visible = doShow;
		}

		public bool PrinterErrorIndicatorIsVisible()
		{
			return this.pictureBoxPrinterError.Visible;
		}

		/// <summary>
		/// The clock text is reassigned only when the formatted string changes, so most of the
		/// twice-a-second ticks leave the label untouched.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			DateTime now = DateTime.Now;
			string nowString = now.ToShortDateString() + " "
				+ now.ToString( MyCultureInfo.ShortTimeFormat );
			if( !transparentLabelDateTime.Text.Equals( nowString ) )
			{
				transparentLabelDateTime.Text = nowString;
			}
			CheckLastCurrentOperation();

			// The returned path is discarded; the call is made so that the external media icon
			// follows the directories present.
			GetDataDevice();
		}



		private void transparentPanelReagentIndicators_GotFocus(object sender, System.EventArgs e)
		{
		
		}

		private void pictureBoxPrinterError_Click(object sender, System.EventArgs e)
		{
			this.ShowPrinterErrorIndicator( false );
		}

		#region Drive lettering
		/// <summary>
		/// Defines whether the scanning for XM-device is active (should be inactive when button combinations operations are done)
		/// </summary>
		public bool EnableXMScanning
		{
			get { return this._enableXMScanning; }
			set { this._enableXMScanning = value; }
		}

		/// <summary>
		/// USB is checked before SD, so when both directories exist the USB path wins. Returns an
		/// empty string and shows the None icon when neither exists. While scanning is disabled,
		/// the icon is not touched.
		/// </summary>
		public string GetDataDevice()
		{ 
			// if we've disabled scanning then don't check, just return the last score.
			if(!EnableXMScanning)
			{
				return this.LastPatientDataDevice;
			}
			if (System.IO.Directory.Exists(PATIENT_DATA_DEVICE_USB ) )
			{
				SetExternalMedia(MILEDEX.Common.GUI.Enums.ExternalMedia.USBMemory);
				return PATIENT_DATA_DEVICE_USB ;
			}
			else if (System.IO.Directory.Exists(PATIENT_DATA_DEVICE_SDMEM ) )
			{
				SetExternalMedia(MILEDEX.Common.GUI.Enums.ExternalMedia.SDCard);
				return PATIENT_DATA_DEVICE_SDMEM ;
			}
			else
			{
				SetExternalMedia(MILEDEX.Common.GUI.Enums.ExternalMedia.None);
				return "";
			}
		
		}

		/// <summary>
		/// Only pumps pending window messages; no icon changes.
		/// </summary>
		public void SetExternalMedia()
		{
			System.Windows.Forms.Application.DoEvents();
		}
		/// <summary>
		/// currentExternalMedia is updated before the image lookup, so a failed lookup shows one
		/// message box and is not retried for the same value. Values without a case leave the image
		/// unchanged. DoEvents lets the new icon paint right away.
		/// </summary>
		public void SetExternalMedia(ExternalMedia em)
		{
			if (currentExternalMedia == em ) return;
			currentExternalMedia = em;
			try
			{
				switch (em)
				{
					case ExternalMedia.None:
						this.pictureBoxExternalMedia.Image = this.imageListExternalMedia.Images[0];
						break;
					case ExternalMedia.SDCard:
						this.pictureBoxExternalMedia.Image = this.imageListExternalMedia.Images[1];
						break;
					case ExternalMedia.USBMemory:
						this.pictureBoxExternalMedia.Image = this.imageListExternalMedia.Images[2];
						break;
					case ExternalMedia.SDCardSave:
						this.pictureBoxExternalMedia.Image = this.imageListExternalMedia.Images[3];
						break;
					case ExternalMedia.USBMemorySave:
						this.pictureBoxExternalMedia.Image = this.imageListExternalMedia.Images[4];
						break;
				}
			}
			catch
			{
				MessageBox.Show("Unable to set " + em.ToString());
			}
			System.Windows.Forms.Application.DoEvents();

		}
		#endregion

		/// <summary>
		/// Once Started is true, a click on the vial panel disables both the vial and the reagent
		/// indicators.
		/// </summary>
		private void transparentPanelVials_Click(object sender, System.EventArgs e)
		{
			if( this.Started ) // we've been started so are in the window with working buttons;
			{
				this.EnableReagentAndVialIndicators(false);// just block them all.
			}
		}

		/// <summary>
		/// Derives a reagent type from the bottle's class and SolutionIDCode; unrecognized codes
		/// stay Unknown, and isEmpty forces Unknown for any bottle. Example: a
		/// BottleInfo_ReagentComposite with "LactateReagentComposite" gives Lactate unless isEmpty
		/// is set.
		/// </summary>
		public void SetReagentsInfo( int position, AbstractBottleInfo abi, bool isEmpty)
		{
			EnumReagentType ert = EnumReagentType.Unknown;
			if(abi is BottleInfo_AutoControl)
			{
				switch(abi.SolutionIDCode)
				{
					case "AutoControlHigh":
						ert = EnumReagentType.ControlElevated;
						break;
					case "AutoControlMedium":
						ert = EnumReagentType.ControlNormal;
						break;
					case "AutoControlLow":
						ert = EnumReagentType.ControlLow;
						break;
					default:
						break;
				}
			}
			else if(abi is BottleInfo_Calibrator)
			{
				ert = EnumReagentType.Calibrator;
			}
			else if(abi is BottleInfo_No_Bottle)
			{
				ert = EnumReagentType.Unknown;
			}
			else if(abi is BottleInfo_ReagentComposite)
			{
				switch(abi.SolutionIDCode)
				{
					case "GlucoseReagentComposite":
						ert = EnumReagentType.Glucose;
						break;
					case "LactateReagentComposite":
						ert = EnumReagentType.Lactate;
						break;
					case "PyruvateReagentComposite":
						ert = EnumReagentType.Pyruvate;
						break;
					case "GlycerolReagentComposite":
						ert = EnumReagentType.Glycerol;
						break;
					case "GlutamateReagentComposite":
						ert = EnumReagentType.Glutamate;
						break;
					case "UreaReagentComposite":
						ert = EnumReagentType.Urea;
						break;
					default:
						break;
				}
			}
			else if(abi is BottleInfo_ProductionTestComposite)
			{ 
				switch(abi.SolutionIDCode)
				{
					case "Amidoblack":
						ert = EnumReagentType.Production_Amidoblack;
						break;
					case "NO2":
						ert = EnumReagentType.Production_NO2;
						break;
					case "H2O":
						ert = EnumReagentType.Production_H20;
						break;
					case "GlucoseReag":
						ert = EnumReagentType.Production_Glucose;
						break;
					case "H2O_limited":
						ert = EnumReagentType.Production_H2OLimitedVolume;
						break;
					case "Calibrator":
						ert = EnumReagentType.Production_Calib;
						break;
					case "Hypoclorite":
						ert = EnumReagentType.CleaningFluid_Hypoclorite;
						break;
					case "NitricAcid":
						ert = EnumReagentType.CleaningFluid_NitricAcid;
						break;
					default:
						break;
				}
			}
			if (isEmpty)
			{
				ert = EnumReagentType.Unknown;
			}
			SetReagentsInfo( position, ert );
		}

		/// <summary>
		/// Sets only ReagentType, not the analyte or reagent codes, so code-based lookups still see
		/// whatever SetReagentVialType stored last for that position.
		/// </summary>
		private void SetReagentsInfo(int position, EnumReagentType ert ) 
		{
			ReagentVialStatus rvs = GetReagentVial(position);
			if (rvs == null) return;
			
			switch(ert)
			{
			    case  EnumReagentType.Unknown:
					rvs.ReagentType = EnumReagentType.Unknown; 
					break;
				default:
					rvs.ReagentType =  ert;
					break;
			}
		}

		/// <summary>
		/// Makes two passes over the vial panel, first counting and then filling, so the array has
		/// exactly the matching size and follows panel order. A vial matches when BatchVial is set
		/// and its control Name equals the argument, for example "vialStatus3". Returns null when
		/// nothing matches.
		/// </summary>
		public string[] GetBatchVialCatheters(string Name)
		{
			int count = 0;
			foreach(Control c in transparentPanelVials.Controls)
			{
				VialStatus vs = c as VialStatus;
				if(vs != null && vs.BatchVial && Name == vs.Name)
				{
					count++;
				}
			}
			if (count == 0) return null;

			string[] catheters = new string[count];
			int i = 0;
			foreach(Control c in transparentPanelVials.Controls)
			{
				VialStatus vs = c as VialStatus;
				if(vs != null && vs.BatchVial && Name == vs.Name)
				{
					catheters[i] = vs.Catheter;
					i++;
				}
			}
			return catheters;
		}

	}
}
