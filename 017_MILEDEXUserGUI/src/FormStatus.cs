/*
 * Drives the instrument's status strip: sixteen sample-vial indicators, eight reagent-bottle
 * indicators, bottle and cell temperature readouts, and icons for service, printer, wash bin,
 * usage filter and external media. It also draws a three-tab selector that switches between the
 * patient, actions and graphs dialogs of the owning FormInitial. Callers push state in through
 * setters that map 1-based vial or bottle numbers to the matching control and ignore or return a
 * neutral value for numbers they do not know. The temperature handlers update pictures and labels
 * and keep running minimum and maximum values for periodic log lines. On the selector, MouseDown
 * only highlights a tab; MouseUp navigates through GotoDialog, which shares doMoveToNextMenu,
 * DialogIndicator and pendingFocus with the focus and mouse handlers. The FormInitial passed to
 * the constructor must already expose theIViewController, because Load reads the usage filter and
 * vial position types through it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using MILEDEX.ViewLibrary;
using MILEDEX.WinCEControls;
using MILEDEX.Common;
using MILEDEX.RunInformation;
using MILEDEX.OSAccess;
using System.Collections.Generic;
using Microsoft.WindowsCE.Forms;
using MILEDEX.Common.GUI.Enums;
using MILEDEX.Common.GUI;
using StatusString = MILEDEX.RunInformation.SimpleStatusRI.StatusString;
using UsageFilter = MILEDEX.ViewLibrary.Enumerations.UsageFilter;

namespace MILEDEX.UserGUI
{
    /// <summary>
    /// Status form shown alongside the main dialogs; every navigation or controller call goes
    /// through the FormInitial given to the constructor.
    /// </summary>
    public class FormStatus : System.Windows.Forms.Form
    {
        const int USAGE_FILTER_WORLD = 0;
        const int USAGE_FILTER_USA = 1;
        const int USAGE_FILTER_UREA = 2;

        #region CTOR
        /// <summary>
        /// Builds the controls first, because the handler wiring below needs them to exist. All
        /// eight reagent indicators share one click handler, so a click on any bottle opens the
        /// same path.
        /// </summary>
        public FormStatus(FormInitial f)
        {
            InitializeComponent();

            formInitial = f;

            // Only this picture's click is wired here; the other picture, panel and vial handlers
            // are wired inside InitializeComponent.
            pictureBoxPrinterError.Click += new System.EventHandler(this.pictureBoxPrinterError_Click);

            reagentVialStatus1.Click += new System.EventHandler(this.reagentVialStatus_Click);
            reagentVialStatus2.Click += new System.EventHandler(this.reagentVialStatus_Click);
            reagentVialStatus3.Click += new System.EventHandler(this.reagentVialStatus_Click);
            reagentVialStatus4.Click += new System.EventHandler(this.reagentVialStatus_Click);
            reagentVialStatus5.Click += new System.EventHandler(this.reagentVialStatus_Click);
            reagentVialStatus6.Click += new System.EventHandler(this.reagentVialStatus_Click);
            reagentVialStatus7.Click += new System.EventHandler(this.reagentVialStatus_Click);
            reagentVialStatus8.Click += new System.EventHandler(this.reagentVialStatus_Click);
            // "disable" dialog sellector at initialization
            pBoxDialogIndicator.Enabled = false;
            // Mouse handlers on the tab selector are wired now but cannot fire until
            // EnableDialogSelector(true), because a disabled control gets no mouse input.
            pBoxDialogIndicator.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pBoxDialogIndicator_MouseUp);
            pBoxDialogIndicator.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pBoxDialogIndicator_MouseDown);
        }

        #endregion

        #region FormStatusDefaults
        /// <summary>
        /// Enables or disables the whole panel that holds the eight reagent indicators, so the
        /// indicators inside follow it as a group.
        /// </summary>
        public void EnablereagentVialStatus(bool doEnable)
        {
            transparentPanelReagentIndicators.Enabled = doEnable;
        }
        /// <summary>
        /// Enables or disables the panel that holds the sixteen sample-vial indicators.
        /// </summary>
        public void EnableVialIndicators(bool doEnable)
        {
            transparentPanelVials.Enabled = doEnable;
        }
        public void ShowShutdownButton(bool visible)
        {
            coloredButtonShutDown.Visible = visible;
        }

        /// <summary>
        /// Switch the dialog off or on
        /// </summary>
        /// <param name="enable">false means switch off...</param>
        /// <param name="dit">..., thereby && dit == None => no tab indication!</param>
        public void DoEnable(bool enable, DialogIndicatorTab dit)
        {
            // Enabling or disabling the form affects every child control, including the tab
            // selector and both indicator panels.
            this.Enabled = enable;
            // The tab image is redrawn only when enabling with a real tab. Disabling, or passing
            // ditNone, leaves the picture as it was.
            if (dit != DialogIndicatorTab.ditNone)
            {
                if (enable)
                    IndicateTab(dit);
            }
        }

        /// <summary>
        /// Used by Started (to switch both panels on) and by a click on the vials panel (to switch
        /// both off).
        /// </summary>
        public void EnableReagentAndVialIndicators(bool doEnable)
        {
            this.EnableVialIndicators(doEnable);
            this.EnablereagentVialStatus(doEnable);
        }

        /// <summary>
        /// Hide stores the current selector image and blanks the picture; show restores it only if
        /// one was stored, then drops the reference. Hide and show are meant to alternate: a second
        /// hide in a row stores the already-blanked null, and nothing is restored afterwards.
        /// </summary>
        public void HideDialogSelector(bool doHide)
        {
            if (doHide)
            {
                lastImage = pBoxDialogIndicator.Image;
                pBoxDialogIndicator.Image = null;
                return;
            }
            if (lastImage != null)
            {
                pBoxDialogIndicator.Image = lastImage;
                lastImage = null;
            }
        }

        /// <summary>
        /// Sets only whether the selector accepts input; what it shows is left alone.
        /// </summary>
        public void EnableDialogSelector(bool doEnable)
        {
            pBoxDialogIndicator.Enabled = doEnable;
        }
        #endregion

        #region Reagent Status
        /// <summary>
        /// Shows or hides all eight reagent indicators alike. Unlike ShowReagentIndicators, it does
        /// not check the hardware model.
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
        /// Returns the analyte codes of bottles 1 to 8, in bottle order, leaving out any bottle
        /// whose Remaining is Empty or whose AnalyteCode is null. With glucose in bottle 2 and
        /// lactate in bottle 5, and neither empty, the result is {"Glucose", "Lactate"}. An empty
        /// array comes back when nothing qualifies.
        /// </summary>
        public string[] GetInsertedAnalytes()
        {
            List<string> theList = new List<string>();

            MILEDEX.WinCEControls.ReagentVialStatus rvs;

            for (int i = 1; i < 9; i++)
            {
                rvs = this.GetReagentVial(i);

                if (rvs != null && this.GetReagentVial(i).Remaining != RemainingReagentEnum.Empty && rvs.AnalyteCode != null)
                {
                    theList.Add(this.GetReagentVial(i).AnalyteCode );
                }
            }

            return theList.ToArray();
        }
        #endregion

        /// <summary>
        /// Records which dialog was shown last and keeps the selector image in step with it.
        /// </summary>
        public DialogForm LastShownDialog
        {
            get { return _LastShownDialog; }
            set
            {
                // Any exception thrown while choosing an image is swallowed. In that case
                // _LastShownDialog keeps its old value, because its assignment comes after the
                // switch.
                try
                {
                    switch (value)
                    {
                        // The four rack-holder dialogs only remember themselves in
                        // LastRackHolderOutDialog. The selector image stays as it was.
                        case DialogForm.DialogFormBatchNew:
                            LastRackHolderOutDialog = DialogForm.DialogFormBatchNew;
                            break;
                        case DialogForm.DialogFormCassetteCode:
                            LastRackHolderOutDialog = DialogForm.DialogFormCassetteCode;
                            break;
                        case DialogForm.DialogFormForscusVials:
                            LastRackHolderOutDialog = DialogForm.DialogFormForscusVials;
                            break;
                        case DialogForm.DialogFormOverride:
                            LastRackHolderOutDialog = DialogForm.DialogFormOverride;
                            break;
                        case DialogForm.DialogFormPatient:
                            // The image list holds three pictures, and each tab's image index is
                            // its enum value minus one: Patient 1→0, Actions 2→1, Graph 3→2.
                            pBoxDialogIndicator.Image = this.imageListDialogIndicator.Images[(int)DialogIndicatorTab.ditPatient - 1];
                            this.DialogIndicator = DialogIndicatorTab.ditPatient;
                            break;
                        case DialogForm.DialogFormActions:
                            pBoxDialogIndicator.Image = this.imageListDialogIndicator.Images[(int)DialogIndicatorTab.ditActions - 1];
                            this.DialogIndicator = DialogIndicatorTab.ditActions;
                            break;
                        case DialogForm.DialogFormGraphs:
                            pBoxDialogIndicator.Image = this.imageListDialogIndicator.Images[(int)DialogIndicatorTab.ditGraph - 1];
                            this.DialogIndicator = DialogIndicatorTab.ditGraph;
                            break;
                        default:
                            // Any other dialog blanks the selector picture but leaves
                            // DialogIndicator unchanged.
                            pBoxDialogIndicator.Image = null;
                            break;
                    }
                    _LastShownDialog = value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Tab the selector treats as current. GotoDialog, the MouseUp switches and the
        /// LastShownDialog setter all read or write it, so keep it in step with the image shown.
        /// </summary>
        DialogIndicatorTab DialogIndicator = DialogIndicatorTab.ditPatient;
        /// <summary>
        /// Last of the four rack-holder dialogs passed to LastShownDialog. It starts as the actions
        /// dialog until one of those four is shown.
        /// </summary>
        public DialogForm LastRackHolderOutDialog = DialogForm.DialogFormActions; 
        private DialogForm _LastShownDialog = DialogForm.DialogFormInitial;
        /// <summary>
        /// Snapshot of LastShownDialog taken when a reagent indicator is clicked, before the
        /// cassette-code dialog opens.
        /// </summary>
        public DialogForm LastDialogWhenReagentClick;
        /// <summary>
        /// Selector image held while HideDialogSelector has it hidden; null when nothing is held.
        /// </summary>
        private System.Drawing.Image lastImage;

        /// <summary>
        /// The bottle maximum starts at the lowest double and the minimum at the highest, so the
        /// first reading replaces both. TemperatureLog resets them the same way after each write.
        /// </summary>
        double theMaxTemperature = double.MinValue;
        double theMinTemperature = double.MaxValue;
        /// <summary>
        /// Time of the last bottle-temperature log write. MinValue lets the first ten-minute mark
        /// write at once.
        /// </summary>
        DateTime theLastTemperatureInLog = DateTime.MinValue;
        /// <summary>
        /// Same minimum, maximum and last-write tracking, kept separately for the cell temperature.
        /// </summary>
        double theMaxCellTemperature = double.MinValue;
        double theMinCellTemperature = double.MaxValue;
        DateTime theLastCellTemperatureInLog = DateTime.MinValue;
        /// <summary>
        /// Tab identifiers for the dialog selector. The non-zero values minus one index
        /// imageListDialogIndicator.
        /// </summary>
        public enum DialogIndicatorTab
        {
            ditNone = 0,
            ditPatient = 1,
            ditActions = 2,
            ditGraph = 3
        }
        /// <summary>
        /// Tab that MouseUp commits to or falls back to. It is updated only when a release lands
        /// inside a tab zone.
        /// </summary>
        DialogIndicatorTab nextTab = DialogIndicatorTab.ditPatient;

        #region Dispose
        /// <summary>
        /// Only the base disposal runs; nothing else is released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region FormStatus Windows Form Designer generated code
        private System.Windows.Forms.PictureBox pictureBoxUrgentServiceNeeded;
        private System.Windows.Forms.PictureBox pictureBoxServiceNeeded;
        private System.Windows.Forms.PictureBox pictureBoxCurrentOperation;
        /// <summary>
        /// Public so other forms can write the date and time text directly.
        /// </summary>
        public  TransparentLabel transparentLabelDateTime;
        TransparentPanel transparentPanelVials;
        protected VialStatus vialStatus4;
        protected VialStatus vialStatus1;
        protected VialStatus vialStatus2;
        protected VialStatus vialStatus3;
        FormInitial formInitial;
        /// <summary>
        /// Time of the last SetCurrentOperation call. CheckLastCurrentOperation compares it against
        /// a ten-second window.
        /// </summary>
        DateTime LastCurrentOperationTime;
        private System.Windows.Forms.ImageList imageListCurrentOperation;
        private System.Windows.Forms.ImageList imageListDialogIndicator;

        /// <summary>
        /// Operation whose icon is shown now. It is set together with LastCurrentOperationTime.
        /// </summary>
        StatusString LastCurrentOperation;
        /// <summary>
        /// Set when the ADW conversion operation is shown and cleared when assay-finished is shown.
        /// CheckLastCurrentOperation uses it to pick the icon it falls back to.
        /// </summary>
        bool IsADConverting;
        private TransparentPanel transparentPanelReagentIndicators;
        private System.Windows.Forms.PictureBox pictureBoxWashBinMissing;
        private System.Windows.Forms.PictureBox pictureBoxThermometerHigh;
        private System.Windows.Forms.PictureBox pictureBoxThermometerTooHigh;
        private System.Windows.Forms.PictureBox pictureBoxThermometerMediumHigh;
        private System.Windows.Forms.Timer timer1;
        private PictureBox pictureBoxUsageFilter;
        private ImageList imageListUsageFilter;
        private PictureBox pictureBoxThermometerMediumLow;
        private PictureBox pictureBoxPrinterError;
        private PictureBox pictureBoxPrinting;
        private ImageList imageListExternalMedia;
        private PictureBox pictureBoxExternalMedia;
        /// <summary>
        /// Media state behind the icon. SetExternalMedia compares against it to skip redundant
        /// updates, and the icon click reads it.
        /// </summary>
        private ExternalMedia currentExternalMedia;
        /// <summary>
        /// Set by a mouse press on the form itself and cleared by a successful GotoDialog or by
        /// FormStatus_GotFocus. While set, regaining focus brings the graphs dialog back on top.
        /// </summary>
        private bool pendingFocus = false;
        protected VialStatus vialStatus9;
        protected VialStatus vialStatus10;
        protected VialStatus vialStatus11;
        protected VialStatus vialStatus12;
        protected VialStatus vialStatus13;
        protected VialStatus vialStatus14;
        protected VialStatus vialStatus15;
        protected VialStatus vialStatus16;
        private ReagentVialStatus reagentVialStatus8;
        private ReagentVialStatus reagentVialStatus7;
        private ReagentVialStatus reagentVialStatus6;
        private ReagentVialStatus reagentVialStatus5;
        private ReagentVialStatus reagentVialStatus4;
        private ReagentVialStatus reagentVialStatus3;
        private ReagentVialStatus reagentVialStatus2;
        private ReagentVialStatus reagentVialStatus1;
        protected VialStatus vialStatus8;
        protected VialStatus vialStatus5;
        protected VialStatus vialStatus6;
        protected VialStatus vialStatus7;
        
        private PictureBox pictureBox1;
        private ColoredButton coloredButtonShutDown;
        private PictureBox pBoxDialogIndicator;
        /// <summary>
        /// Internal so other forms in this assembly can show or hide the manual-location notice.
        /// </summary>
        internal System.Windows.Forms.Panel pnlUserManualIsLocated;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Result of the last GotoDialog call. MouseUp reads it right after calling GotoDialog to
        /// decide whether to commit the highlighted tab.
        /// </summary>
        bool doMoveToNextMenu = false;
        /// <summary>
        /// Setting this bypasses SetExternalMedia, so the icon is not redrawn. A later
        /// SetExternalMedia with the same value then returns without updating the picture.
        /// </summary>
        public ExternalMedia ExternalMedia
        {
            get { return currentExternalMedia; }
            set { this.currentExternalMedia = value; }
        }

        /// <summary>
        /// Setting this to true switches both indicator panels on. Setting it to false leaves them
        /// as they are. Once it is true, a click on the vials panel turns them off again.
        /// </summary>
        public bool Started 
        {
            get { return this._started; }
            set 
            {
                _started = value;
                if (value)
                {
                    this.EnableReagentAndVialIndicators(true);
                }
            }
        }

        bool _started = false;
        public TransparentLabel labelTemperature;
        public TransparentLabel labelCellTemperature;
        private System.Windows.Forms.PictureBox pictureBoxCellTemperatureTooHigh;
        private System.Windows.Forms.PictureBox pictureBoxCellTemperatureTooLow;
        private System.Windows.Forms.PictureBox pictureBoxCellTemperatureOK;

        /// <summary>
        /// Creates every control, fills the image lists from the form resources (ten operation
        /// icons, three selector tabs, three usage-filter icons and eight media icons), starts the
        /// one-second timer and wires the remaining event handlers. Layout is suspended while
        /// children are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStatus));
            this.pictureBoxUrgentServiceNeeded = new System.Windows.Forms.PictureBox();
            this.pictureBoxServiceNeeded = new System.Windows.Forms.PictureBox();
            this.pictureBoxCurrentOperation = new System.Windows.Forms.PictureBox();
            this.imageListCurrentOperation = new System.Windows.Forms.ImageList();
            this.imageListDialogIndicator = new System.Windows.Forms.ImageList();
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
            this.imageListExternalMedia = new System.Windows.Forms.ImageList();
            this.pictureBoxExternalMedia = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pBoxDialogIndicator = new System.Windows.Forms.PictureBox();
            this.pnlUserManualIsLocated = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelTemperature = new MILEDEX.WinCEControls.TransparentLabel();
            this.coloredButtonShutDown = new MILEDEX.WinCEControls.ColoredButton();
            this.transparentLabelDateTime = new MILEDEX.WinCEControls.TransparentLabel();
            this.transparentPanelReagentIndicators = new MILEDEX.WinCEControls.TransparentPanel();
            this.reagentVialStatus1 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus2 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus3 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus4 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus5 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus6 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus7 = new MILEDEX.WinCEControls.ReagentVialStatus();
            this.reagentVialStatus8 = new MILEDEX.WinCEControls.ReagentVialStatus();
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
            this.vialStatus7 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus6 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus5 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus4 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus1 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus2 = new MILEDEX.WinCEControls.VialStatus();
            this.vialStatus3 = new MILEDEX.WinCEControls.VialStatus();
            this.labelCellTemperature = new MILEDEX.WinCEControls.TransparentLabel();
            this.pictureBoxCellTemperatureTooHigh = new System.Windows.Forms.PictureBox();
            this.pictureBoxCellTemperatureTooLow = new System.Windows.Forms.PictureBox();
            this.pictureBoxCellTemperatureOK = new System.Windows.Forms.PictureBox();
            this.pnlUserManualIsLocated.SuspendLayout();
            this.transparentPanelReagentIndicators.SuspendLayout();
            this.transparentPanelVials.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxUrgentServiceNeeded
            // 
            resources.ApplyResources(this.pictureBoxUrgentServiceNeeded, "pictureBoxUrgentServiceNeeded");
            this.pictureBoxUrgentServiceNeeded.Name = "pictureBoxUrgentServiceNeeded";
            // 
            // pictureBoxServiceNeeded
            // 
            resources.ApplyResources(this.pictureBoxServiceNeeded, "pictureBoxServiceNeeded");
            this.pictureBoxServiceNeeded.Name = "pictureBoxServiceNeeded";
            // 
            // pictureBoxCurrentOperation
            // 
            resources.ApplyResources(this.pictureBoxCurrentOperation, "pictureBoxCurrentOperation");
            this.pictureBoxCurrentOperation.Name = "pictureBoxCurrentOperation";
            // 
            // imageListCurrentOperation
            // 
            resources.ApplyResources(this.imageListCurrentOperation, "imageListCurrentOperation");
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
            // imageListDialogIndicator
            // 
            resources.ApplyResources(this.imageListDialogIndicator, "imageListDialogIndicator");
            this.imageListDialogIndicator.Images.Clear();
            this.imageListDialogIndicator.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.imageListDialogIndicator.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imageListDialogIndicator.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            // 
            // pictureBoxWashBinMissing
            // 
            resources.ApplyResources(this.pictureBoxWashBinMissing, "pictureBoxWashBinMissing");
            this.pictureBoxWashBinMissing.Name = "pictureBoxWashBinMissing";
            this.pictureBoxWashBinMissing.Click += new System.EventHandler(this.pictureBoxWashBinMissing_Click);
            // 
            // pictureBoxThermometerMediumLow
            // 
            resources.ApplyResources(this.pictureBoxThermometerMediumLow, "pictureBoxThermometerMediumLow");
            this.pictureBoxThermometerMediumLow.Name = "pictureBoxThermometerMediumLow";
            // 
            // pictureBoxThermometerHigh
            // 
            resources.ApplyResources(this.pictureBoxThermometerHigh, "pictureBoxThermometerHigh");
            this.pictureBoxThermometerHigh.Name = "pictureBoxThermometerHigh";
            // 
            // pictureBoxThermometerTooHigh
            // 
            resources.ApplyResources(this.pictureBoxThermometerTooHigh, "pictureBoxThermometerTooHigh");
            this.pictureBoxThermometerTooHigh.Name = "pictureBoxThermometerTooHigh";
            // 
            // pictureBoxThermometerMediumHigh
            // 
            resources.ApplyResources(this.pictureBoxThermometerMediumHigh, "pictureBoxThermometerMediumHigh");
            this.pictureBoxThermometerMediumHigh.Name = "pictureBoxThermometerMediumHigh";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBoxUsageFilter
            // 
            resources.ApplyResources(this.pictureBoxUsageFilter, "pictureBoxUsageFilter");
            this.pictureBoxUsageFilter.Name = "pictureBoxUsageFilter";
            // 
            // imageListUsageFilter
            // 
            resources.ApplyResources(this.imageListUsageFilter, "imageListUsageFilter");
            this.imageListUsageFilter.Images.Clear();
            this.imageListUsageFilter.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imageListUsageFilter.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imageListUsageFilter.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            // 
            // pictureBoxPrinterError
            // 
            resources.ApplyResources(this.pictureBoxPrinterError, "pictureBoxPrinterError");
            this.pictureBoxPrinterError.Name = "pictureBoxPrinterError";
            // 
            // pictureBoxPrinting
            // 
            resources.ApplyResources(this.pictureBoxPrinting, "pictureBoxPrinting");
            this.pictureBoxPrinting.Name = "pictureBoxPrinting";
            // 
            // imageListExternalMedia
            // 
            resources.ApplyResources(this.imageListExternalMedia, "imageListExternalMedia");
            this.imageListExternalMedia.Images.Clear();
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource22"))));
            this.imageListExternalMedia.Images.Add(((System.Drawing.Image)(resources.GetObject("resource23"))));
            // 
            // pictureBoxExternalMedia
            // 
            resources.ApplyResources(this.pictureBoxExternalMedia, "pictureBoxExternalMedia");
            this.pictureBoxExternalMedia.Name = "pictureBoxExternalMedia";
            this.pictureBoxExternalMedia.Click += new System.EventHandler(this.pictureBoxExternalMedia_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            // 
            // pBoxDialogIndicator
            // 
            resources.ApplyResources(this.pBoxDialogIndicator, "pBoxDialogIndicator");
            this.pBoxDialogIndicator.Name = "pBoxDialogIndicator";
            // 
            // pnlUserManualIsLocated
            // 
            resources.ApplyResources(this.pnlUserManualIsLocated, "pnlUserManualIsLocated");
            this.pnlUserManualIsLocated.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.pnlUserManualIsLocated.Controls.Add(this.label1);
            this.pnlUserManualIsLocated.Name = "pnlUserManualIsLocated";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // labelTemperature
            // 
            resources.ApplyResources(this.labelTemperature, "labelTemperature");
            this.labelTemperature.AutoSize = false;
            this.labelTemperature.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.labelTemperature.Blink = 0;
            this.labelTemperature.ForeColor = System.Drawing.Color.White;
            this.labelTemperature.FrameColor = System.Drawing.Color.Black;
            this.labelTemperature.Framed = false;
            this.labelTemperature.Name = "labelTemperature";
            this.labelTemperature.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelTemperature.Transparent = false;
            // 
            // coloredButtonShutDown
            // 
            resources.ApplyResources(this.coloredButtonShutDown, "coloredButtonShutDown");
            this.coloredButtonShutDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.coloredButtonShutDown.BackColorControl = null;
            this.coloredButtonShutDown.Blink = 0;
            this.coloredButtonShutDown.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.coloredButtonShutDown.LastControl = null;
            this.coloredButtonShutDown.MultipleLines = false;
            this.coloredButtonShutDown.Name = "coloredButtonShutDown";
            this.coloredButtonShutDown.NextControl = null;
            this.coloredButtonShutDown.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonShutDown.NormalImage")));
            this.coloredButtonShutDown.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonShutDown.PressedImage")));
            this.coloredButtonShutDown.RepeatKey = false;
            this.coloredButtonShutDown.Transparent = true;
            this.coloredButtonShutDown.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonShutDown.Click += new System.EventHandler(this.coloredButtonShutDown_Click);
            // 
            // transparentLabelDateTime
            // 
            resources.ApplyResources(this.transparentLabelDateTime, "transparentLabelDateTime");
            this.transparentLabelDateTime.AutoSize = false;
            this.transparentLabelDateTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.transparentLabelDateTime.Blink = 0;
            this.transparentLabelDateTime.ForeColor = System.Drawing.Color.White;
            this.transparentLabelDateTime.FrameColor = System.Drawing.Color.Black;
            this.transparentLabelDateTime.Framed = false;
            this.transparentLabelDateTime.Name = "transparentLabelDateTime";
            this.transparentLabelDateTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabelDateTime.Transparent = false;
            // 
            // transparentPanelReagentIndicators
            // 
            resources.ApplyResources(this.transparentPanelReagentIndicators, "transparentPanelReagentIndicators");
            this.transparentPanelReagentIndicators.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus1);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus2);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus3);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus4);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus5);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus6);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus7);
            this.transparentPanelReagentIndicators.Controls.Add(this.reagentVialStatus8);
            this.transparentPanelReagentIndicators.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanelReagentIndicators.Framed = false;
            this.transparentPanelReagentIndicators.Name = "transparentPanelReagentIndicators";
            this.transparentPanelReagentIndicators.PenColor = System.Drawing.Color.Black;
            this.transparentPanelReagentIndicators.Transparent = false;
            this.transparentPanelReagentIndicators.Click += new System.EventHandler(this.reagentVialStatus_Click);
            this.transparentPanelReagentIndicators.GotFocus += new System.EventHandler(this.transparentPanelReagentIndicators_GotFocus);
            // 
            // reagentVialStatus1
            // 
            resources.ApplyResources(this.reagentVialStatus1, "reagentVialStatus1");
            this.reagentVialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus1.Blink = false;
            this.reagentVialStatus1.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus1.Name = "reagentVialStatus1";
            this.reagentVialStatus1.Position = 1;
            this.reagentVialStatus1.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus1.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus1.Silent = true;
            this.reagentVialStatus1.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus2
            // 
            resources.ApplyResources(this.reagentVialStatus2, "reagentVialStatus2");
            this.reagentVialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus2.Blink = false;
            this.reagentVialStatus2.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus2.Name = "reagentVialStatus2";
            this.reagentVialStatus2.Position = 2;
            this.reagentVialStatus2.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus2.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus2.Silent = true;
            this.reagentVialStatus2.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus3
            // 
            resources.ApplyResources(this.reagentVialStatus3, "reagentVialStatus3");
            this.reagentVialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus3.Blink = false;
            this.reagentVialStatus3.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus3.Name = "reagentVialStatus3";
            this.reagentVialStatus3.Position = 3;
            this.reagentVialStatus3.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus3.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus3.Silent = true;
            this.reagentVialStatus3.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus4
            // 
            resources.ApplyResources(this.reagentVialStatus4, "reagentVialStatus4");
            this.reagentVialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus4.Blink = false;
            this.reagentVialStatus4.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus4.Name = "reagentVialStatus4";
            this.reagentVialStatus4.Position = 4;
            this.reagentVialStatus4.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus4.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus4.Silent = true;
            this.reagentVialStatus4.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus5
            // 
            resources.ApplyResources(this.reagentVialStatus5, "reagentVialStatus5");
            this.reagentVialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus5.Blink = false;
            this.reagentVialStatus5.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus5.Name = "reagentVialStatus5";
            this.reagentVialStatus5.Position = 5;
            this.reagentVialStatus5.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus5.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus5.Silent = true;
            this.reagentVialStatus5.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus6
            // 
            resources.ApplyResources(this.reagentVialStatus6, "reagentVialStatus6");
            this.reagentVialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus6.Blink = false;
            this.reagentVialStatus6.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus6.Name = "reagentVialStatus6";
            this.reagentVialStatus6.Position = 6;
            this.reagentVialStatus6.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus6.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus6.Silent = true;
            this.reagentVialStatus6.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus7
            // 
            resources.ApplyResources(this.reagentVialStatus7, "reagentVialStatus7");
            this.reagentVialStatus7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus7.Blink = false;
            this.reagentVialStatus7.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus7.Name = "reagentVialStatus7";
            this.reagentVialStatus7.Position = 7;
            this.reagentVialStatus7.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus7.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus7.Silent = true;
            this.reagentVialStatus7.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // reagentVialStatus8
            // 
            resources.ApplyResources(this.reagentVialStatus8, "reagentVialStatus8");
            this.reagentVialStatus8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.reagentVialStatus8.Blink = false;
            this.reagentVialStatus8.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
            this.reagentVialStatus8.Name = "reagentVialStatus8";
            this.reagentVialStatus8.Position = 8;
            this.reagentVialStatus8.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Unknown;
            this.reagentVialStatus8.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
            this.reagentVialStatus8.Silent = true;
            this.reagentVialStatus8.Status = MILEDEX.WinCEControls.ReagentStatus.NotUsed;
            // 
            // transparentPanelVials
            // 
            resources.ApplyResources(this.transparentPanelVials, "transparentPanelVials");
            this.transparentPanelVials.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.transparentPanelVials.Controls.Add(this.vialStatus9);
            this.transparentPanelVials.Controls.Add(this.vialStatus10);
            this.transparentPanelVials.Controls.Add(this.vialStatus11);
            this.transparentPanelVials.Controls.Add(this.vialStatus12);
            this.transparentPanelVials.Controls.Add(this.vialStatus13);
            this.transparentPanelVials.Controls.Add(this.vialStatus14);
            this.transparentPanelVials.Controls.Add(this.vialStatus15);
            this.transparentPanelVials.Controls.Add(this.vialStatus16);
            this.transparentPanelVials.Controls.Add(this.vialStatus8);
            this.transparentPanelVials.Controls.Add(this.vialStatus7);
            this.transparentPanelVials.Controls.Add(this.vialStatus6);
            this.transparentPanelVials.Controls.Add(this.vialStatus5);
            this.transparentPanelVials.Controls.Add(this.vialStatus4);
            this.transparentPanelVials.Controls.Add(this.vialStatus1);
            this.transparentPanelVials.Controls.Add(this.vialStatus2);
            this.transparentPanelVials.Controls.Add(this.vialStatus3);
            this.transparentPanelVials.Frame = MILEDEX.WinCEControls.FrameType.Box;
            this.transparentPanelVials.Framed = false;
            this.transparentPanelVials.Name = "transparentPanelVials";
            this.transparentPanelVials.PenColor = System.Drawing.Color.Black;
            this.transparentPanelVials.Transparent = false;
            this.transparentPanelVials.Click += new System.EventHandler(this.transparentPanelVials_Click);
            // 
            // vialStatus9
            // 
            this.vialStatus9.Active = false;
            resources.ApplyResources(this.vialStatus9, "vialStatus9");
            this.vialStatus9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus9.BatchVial = false;
            this.vialStatus9.Blink = false;
            this.vialStatus9.Caption = "";
            this.vialStatus9.Catheter = "";
            this.vialStatus9.Name = "vialStatus9";
            this.vialStatus9.PatientColor = System.Drawing.Color.White;
            this.vialStatus9.Position = 0;
            this.vialStatus9.Silent = false;
            this.vialStatus9.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus9.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus9.VialID = "";
            this.vialStatus9.VialNr = 9;
            // 
            // vialStatus10
            // 
            this.vialStatus10.Active = false;
            resources.ApplyResources(this.vialStatus10, "vialStatus10");
            this.vialStatus10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus10.BatchVial = false;
            this.vialStatus10.Blink = false;
            this.vialStatus10.Caption = "";
            this.vialStatus10.Catheter = "";
            this.vialStatus10.Name = "vialStatus10";
            this.vialStatus10.PatientColor = System.Drawing.Color.White;
            this.vialStatus10.Position = 0;
            this.vialStatus10.Silent = false;
            this.vialStatus10.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus10.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus10.VialID = "";
            this.vialStatus10.VialNr = 10;
            // 
            // vialStatus11
            // 
            this.vialStatus11.Active = false;
            resources.ApplyResources(this.vialStatus11, "vialStatus11");
            this.vialStatus11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus11.BatchVial = false;
            this.vialStatus11.Blink = false;
            this.vialStatus11.Caption = "";
            this.vialStatus11.Catheter = "";
            this.vialStatus11.Name = "vialStatus11";
            this.vialStatus11.PatientColor = System.Drawing.Color.White;
            this.vialStatus11.Position = 0;
            this.vialStatus11.Silent = false;
            this.vialStatus11.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus11.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus11.VialID = "";
            this.vialStatus11.VialNr = 11;
            // 
            // vialStatus12
            // 
            this.vialStatus12.Active = false;
            resources.ApplyResources(this.vialStatus12, "vialStatus12");
            this.vialStatus12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus12.BatchVial = false;
            this.vialStatus12.Blink = false;
            this.vialStatus12.Caption = "";
            this.vialStatus12.Catheter = "";
            this.vialStatus12.Name = "vialStatus12";
            this.vialStatus12.PatientColor = System.Drawing.Color.White;
            this.vialStatus12.Position = 0;
            this.vialStatus12.Silent = false;
            this.vialStatus12.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus12.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus12.VialID = "";
            this.vialStatus12.VialNr = 12;
            // 
            // vialStatus13
            // 
            this.vialStatus13.Active = false;
            resources.ApplyResources(this.vialStatus13, "vialStatus13");
            this.vialStatus13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus13.BatchVial = false;
            this.vialStatus13.Blink = false;
            this.vialStatus13.Caption = "";
            this.vialStatus13.Catheter = "";
            this.vialStatus13.Name = "vialStatus13";
            this.vialStatus13.PatientColor = System.Drawing.Color.White;
            this.vialStatus13.Position = 0;
            this.vialStatus13.Silent = false;
            this.vialStatus13.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus13.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus13.VialID = "";
            this.vialStatus13.VialNr = 13;
            // 
            // vialStatus14
            // 
            this.vialStatus14.Active = false;
            resources.ApplyResources(this.vialStatus14, "vialStatus14");
            this.vialStatus14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus14.BatchVial = false;
            this.vialStatus14.Blink = false;
            this.vialStatus14.Caption = "";
            this.vialStatus14.Catheter = "";
            this.vialStatus14.Name = "vialStatus14";
            this.vialStatus14.PatientColor = System.Drawing.Color.White;
            this.vialStatus14.Position = 0;
            this.vialStatus14.Silent = false;
            this.vialStatus14.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus14.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus14.VialID = "";
            this.vialStatus14.VialNr = 14;
            // 
            // vialStatus15
            // 
            this.vialStatus15.Active = false;
            resources.ApplyResources(this.vialStatus15, "vialStatus15");
            this.vialStatus15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus15.BatchVial = false;
            this.vialStatus15.Blink = false;
            this.vialStatus15.Caption = "";
            this.vialStatus15.Catheter = "";
            this.vialStatus15.Name = "vialStatus15";
            this.vialStatus15.PatientColor = System.Drawing.Color.White;
            this.vialStatus15.Position = 0;
            this.vialStatus15.Silent = false;
            this.vialStatus15.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus15.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus15.VialID = "";
            this.vialStatus15.VialNr = 15;
            // 
            // vialStatus16
            // 
            this.vialStatus16.Active = false;
            resources.ApplyResources(this.vialStatus16, "vialStatus16");
            this.vialStatus16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus16.BatchVial = false;
            this.vialStatus16.Blink = false;
            this.vialStatus16.Caption = "";
            this.vialStatus16.Catheter = "";
            this.vialStatus16.Name = "vialStatus16";
            this.vialStatus16.PatientColor = System.Drawing.Color.White;
            this.vialStatus16.Position = 0;
            this.vialStatus16.Silent = false;
            this.vialStatus16.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus16.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus16.VialID = "";
            this.vialStatus16.VialNr = 16;
            // 
            // vialStatus8
            // 
            this.vialStatus8.Active = false;
            resources.ApplyResources(this.vialStatus8, "vialStatus8");
            this.vialStatus8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus8.BatchVial = false;
            this.vialStatus8.Blink = false;
            this.vialStatus8.Caption = "";
            this.vialStatus8.Catheter = "";
            this.vialStatus8.Name = "vialStatus8";
            this.vialStatus8.PatientColor = System.Drawing.Color.White;
            this.vialStatus8.Position = 0;
            this.vialStatus8.Silent = false;
            this.vialStatus8.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus8.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus8.VialID = "";
            this.vialStatus8.VialNr = 8;
            // 
            // vialStatus7
            // 
            this.vialStatus7.Active = false;
            resources.ApplyResources(this.vialStatus7, "vialStatus7");
            this.vialStatus7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus7.BatchVial = false;
            this.vialStatus7.Blink = false;
            this.vialStatus7.Caption = "";
            this.vialStatus7.Catheter = "";
            this.vialStatus7.Name = "vialStatus7";
            this.vialStatus7.PatientColor = System.Drawing.Color.White;
            this.vialStatus7.Position = 0;
            this.vialStatus7.Silent = false;
            this.vialStatus7.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus7.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus7.VialID = "";
            this.vialStatus7.VialNr = 7;
            // 
            // vialStatus6
            // 
            this.vialStatus6.Active = false;
            resources.ApplyResources(this.vialStatus6, "vialStatus6");
            this.vialStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus6.BatchVial = false;
            this.vialStatus6.Blink = false;
            this.vialStatus6.Caption = "";
            this.vialStatus6.Catheter = "";
            this.vialStatus6.Name = "vialStatus6";
            this.vialStatus6.PatientColor = System.Drawing.Color.White;
            this.vialStatus6.Position = 0;
            this.vialStatus6.Silent = false;
            this.vialStatus6.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus6.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus6.VialID = "";
            this.vialStatus6.VialNr = 6;
            // 
            // vialStatus5
            // 
            this.vialStatus5.Active = false;
            resources.ApplyResources(this.vialStatus5, "vialStatus5");
            this.vialStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus5.BatchVial = false;
            this.vialStatus5.Blink = false;
            this.vialStatus5.Caption = "";
            this.vialStatus5.Catheter = "";
            this.vialStatus5.Name = "vialStatus5";
            this.vialStatus5.PatientColor = System.Drawing.Color.White;
            this.vialStatus5.Position = 0;
            this.vialStatus5.Silent = false;
            this.vialStatus5.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus5.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus5.VialID = "";
            this.vialStatus5.VialNr = 5;
            // 
            // vialStatus4
            // 
            this.vialStatus4.Active = false;
            resources.ApplyResources(this.vialStatus4, "vialStatus4");
            this.vialStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus4.BatchVial = false;
            this.vialStatus4.Blink = false;
            this.vialStatus4.Caption = "";
            this.vialStatus4.Catheter = "";
            this.vialStatus4.Name = "vialStatus4";
            this.vialStatus4.PatientColor = System.Drawing.Color.White;
            this.vialStatus4.Position = 0;
            this.vialStatus4.Silent = false;
            this.vialStatus4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus4.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus4.VialID = "";
            this.vialStatus4.VialNr = 4;
            this.vialStatus4.Click += new System.EventHandler(this.transparentPanelVials_Click);
            // 
            // vialStatus1
            // 
            this.vialStatus1.Active = false;
            resources.ApplyResources(this.vialStatus1, "vialStatus1");
            this.vialStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus1.BatchVial = false;
            this.vialStatus1.Blink = false;
            this.vialStatus1.Caption = "";
            this.vialStatus1.Catheter = "";
            this.vialStatus1.Name = "vialStatus1";
            this.vialStatus1.PatientColor = System.Drawing.Color.White;
            this.vialStatus1.Position = 0;
            this.vialStatus1.Silent = false;
            this.vialStatus1.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus1.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus1.VialID = "";
            this.vialStatus1.VialNr = 1;
            this.vialStatus1.Click += new System.EventHandler(this.transparentPanelVials_Click);
            // 
            // vialStatus2
            // 
            this.vialStatus2.Active = false;
            resources.ApplyResources(this.vialStatus2, "vialStatus2");
            this.vialStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus2.BatchVial = false;
            this.vialStatus2.Blink = false;
            this.vialStatus2.Caption = "";
            this.vialStatus2.Catheter = "";
            this.vialStatus2.Name = "vialStatus2";
            this.vialStatus2.PatientColor = System.Drawing.Color.White;
            this.vialStatus2.Position = 0;
            this.vialStatus2.Silent = false;
            this.vialStatus2.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus2.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus2.VialID = "";
            this.vialStatus2.VialNr = 2;
            this.vialStatus2.Click += new System.EventHandler(this.transparentPanelVials_Click);
            // 
            // vialStatus3
            // 
            this.vialStatus3.Active = false;
            resources.ApplyResources(this.vialStatus3, "vialStatus3");
            this.vialStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.vialStatus3.BatchVial = false;
            this.vialStatus3.Blink = false;
            this.vialStatus3.Caption = "";
            this.vialStatus3.Catheter = "";
            this.vialStatus3.Name = "vialStatus3";
            this.vialStatus3.PatientColor = System.Drawing.Color.White;
            this.vialStatus3.Position = 0;
            this.vialStatus3.Silent = false;
            this.vialStatus3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
            this.vialStatus3.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.vialStatus3.VialID = "";
            this.vialStatus3.VialNr = 3;
            this.vialStatus3.Click += new System.EventHandler(this.transparentPanelVials_Click);
            // 
            // labelCellTemperature
            // 
            resources.ApplyResources(this.labelCellTemperature, "labelCellTemperature");
            this.labelCellTemperature.AutoSize = false;
            this.labelCellTemperature.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.labelCellTemperature.Blink = 0;
            this.labelCellTemperature.ForeColor = System.Drawing.Color.White;
            this.labelCellTemperature.FrameColor = System.Drawing.Color.Black;
            this.labelCellTemperature.Framed = false;
            this.labelCellTemperature.Name = "labelCellTemperature";
            this.labelCellTemperature.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelCellTemperature.Transparent = false;
            // 
            // pictureBoxCellTemperatureTooHigh
            // 
            resources.ApplyResources(this.pictureBoxCellTemperatureTooHigh, "pictureBoxCellTemperatureTooHigh");
            this.pictureBoxCellTemperatureTooHigh.Name = "pictureBoxCellTemperatureTooHigh";
            // 
            // pictureBoxCellTemperatureTooLow
            // 
            resources.ApplyResources(this.pictureBoxCellTemperatureTooLow, "pictureBoxCellTemperatureTooLow");
            this.pictureBoxCellTemperatureTooLow.Name = "pictureBoxCellTemperatureTooLow";
            // 
            // pictureBoxCellTemperatureOK
            // 
            resources.ApplyResources(this.pictureBoxCellTemperatureOK, "pictureBoxCellTemperatureOK");
            this.pictureBoxCellTemperatureOK.Name = "pictureBoxCellTemperatureOK";
            // 
            // FormStatus
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.ControlBox = false;
            this.Controls.Add(this.pictureBoxCellTemperatureOK);
            this.Controls.Add(this.pictureBoxCellTemperatureTooLow);
            this.Controls.Add(this.pictureBoxCellTemperatureTooHigh);
            this.Controls.Add(this.labelCellTemperature);
            this.Controls.Add(this.pnlUserManualIsLocated);
            this.Controls.Add(this.labelTemperature);
            this.Controls.Add(this.pBoxDialogIndicator);
            this.Controls.Add(this.pictureBoxExternalMedia);
            this.Controls.Add(this.coloredButtonShutDown);
            this.Controls.Add(this.pictureBoxPrinterError);
            this.Controls.Add(this.pictureBoxUsageFilter);
            this.Controls.Add(this.pictureBoxWashBinMissing);
            this.Controls.Add(this.pictureBoxUrgentServiceNeeded);
            this.Controls.Add(this.pictureBoxServiceNeeded);
            this.Controls.Add(this.transparentPanelReagentIndicators);
            this.Controls.Add(this.transparentPanelVials);
            this.Controls.Add(this.pictureBoxPrinting);
            this.Controls.Add(this.pictureBoxCurrentOperation);
            this.Controls.Add(this.transparentLabelDateTime);
            this.Controls.Add(this.pictureBoxThermometerMediumHigh);
            this.Controls.Add(this.pictureBoxThermometerTooHigh);
            this.Controls.Add(this.pictureBoxThermometerHigh);
            this.Controls.Add(this.pictureBoxThermometerMediumLow);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStatus";
            this.Load += new System.EventHandler(this.FormStatus_Load);
            this.GotFocus += new System.EventHandler(this.FormStatus_GotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormStatus_MouseDown);
            this.pnlUserManualIsLocated.ResumeLayout(false);
            this.transparentPanelReagentIndicators.ResumeLayout(false);
            this.transparentPanelVials.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Get/SetVial methods
        /// <summary>
        /// Looks up the control and returns its status. It relies on the vial number being 1 to 16,
        /// because there is no null check here.
        /// </summary>
        public VialStatusEnum GetVialStatus(int vialPosition)
        {
            return this.FindVialStatus(vialPosition).Status;
        }
        /// <summary>
        /// Maps vial numbers 1 to 16 to their indicator controls. Any other number, including 0,
        /// gives null, which most callers here test for.
        /// </summary>
        public VialStatus FindVialStatus(int vialPosition)
        {
            switch (vialPosition)
            {
                case 1:
                    return vialStatus1;
                case 2:
                    return vialStatus2;
                case 3:
                    return vialStatus3;
                case 4:
                    return vialStatus4;
                case 5:
                    return vialStatus5;
                case 6:
                    return vialStatus6;
                case 7:
                    return vialStatus7;
                case 8:
                    return vialStatus8;
                case 9:
                    return vialStatus9;
                case 10:
                    return vialStatus10;
                case 11:
                    return vialStatus11;
                case 12:
                    return vialStatus12;
                case 13:
                    return vialStatus13;
                case 14:
                    return vialStatus14;
                case 15:
                    return vialStatus15;
                case 16:
                    return vialStatus16;
            }
            return null;
        }
        /// <summary>
        /// Unknown vial numbers are ignored without error.
        /// </summary>
        public void SetVialStatus(int vial, VialStatusEnum status)
        {
            VialStatus vs = null;

            vs = this.FindVialStatus(vial);
            if (vs == null)
            {
                return;
            }

                vs.Status = status;
        }
        /// <summary>
        /// Stores the patient position on the vial and makes the controller's position type match.
        /// 999 marks a control sample; 0 and every other value mark a patient vial. The controller
        /// is written only when its type differs, so repeated calls with the same value make no
        /// extra write. Example: vial 3 with position 999 becomes CONTROL_SAMPLE, and a later call
        /// with 2 turns it back into PatientVial.
        /// </summary>
        public void SetVialPatientPosition(int vial, int patientPosition)
        {
            VialStatus vs = null;

            vs = this.FindVialStatus(vial);
            if (vs == null)
            {
                return;
            }
            
            vs.Position = patientPosition;

            switch (patientPosition)
            {
                case 0:
                    {
                        if (formInitial.theIViewController.GetVialPositionType(vs.VialNr) != MILEDEX.ViewLibrary.Enumerations.VialPositionTypeEnum.PatientVial)
                            formInitial.theIViewController.SetVialPositionType(vs.VialNr, MILEDEX.ViewLibrary.Enumerations.VialPositionTypeEnum.PatientVial);
                    }
                    break;

                case 999:
                    {
                        if (formInitial.theIViewController.GetVialPositionType(vs.VialNr) != MILEDEX.ViewLibrary.Enumerations.VialPositionTypeEnum.CONTROL_SAMPLE)
                            formInitial.theIViewController.SetVialPositionType(vs.VialNr, MILEDEX.ViewLibrary.Enumerations.VialPositionTypeEnum.CONTROL_SAMPLE);
                    }
                    break;

                default:
                    {
                        if (formInitial.theIViewController.GetVialPositionType(vs.VialNr) != MILEDEX.ViewLibrary.Enumerations.VialPositionTypeEnum.PatientVial)
                            formInitial.theIViewController.SetVialPositionType(vs.VialNr, MILEDEX.ViewLibrary.Enumerations.VialPositionTypeEnum.PatientVial);
                    }
                    break;

            }
        }

        /// <summary>
        /// Vial numbers outside 1 to 16 give PatientColors.None rather than null.
        /// </summary>
        public System.Drawing.Color GetVialPatientColor(int vial)
        {
            VialStatus vs = null;

            vs = this.FindVialStatus(vial);

            if (vs == null)
            {
                return MILEDEX.WinCEControls.PatientColors.None;
            }
            else
            {
                return vs.PatientColor;
            }
        }
        /// <summary>
        /// Unknown vial numbers return 0, the same position SetLastSettingsThings gives vials that
        /// have no assignment.
        /// </summary>
        public int GetVialPosition(int vial)
        {
            VialStatus vs = null;

            vs = this.FindVialStatus(vial);

            if (vs == null)
            {
                return 0;
            }
            else
            {
                return vs.Position;
            }
        }
           
        /// <summary>
        /// Stores the catheter text as given. SetLastSettingsThings uses "-" for no catheter and an
        /// empty string for control samples.
        /// </summary>
        public void SetVialCatheterLocation(int vial, string catheterLocation)
        {
            VialStatus vs = null;

            vs = this.FindVialStatus(vial);
            if (vs == null)
            {
                return;
            }

            vs.Catheter = catheterLocation;
        }

        /// <summary>
        /// Returns null for unknown vial numbers, so callers can tell that apart from an empty
        /// catheter string.
        /// </summary>
        public string GetVialCatheterLocation(int vial)
        {
            VialStatus vs = null;

            vs = this.FindVialStatus(vial);
            if (vs == null)
            {
                return null;
            }
            return vs.Catheter;
        }
   
        /// <summary>
        /// isEmpty takes precedence: an empty slot becomes NoVial whatever isAvailable says.
        /// Otherwise the vial is Vial when available and NotAvailable when not.
        /// </summary>
        public void SetVial(int vial, bool isEmpty, bool isAvailable)
        {
            VialStatus vs = null;

            vs = this.FindVialStatus(vial);
            if (vs == null)
            {
                return;
            }
            
            if (isEmpty)
            {
                vs.Status = VialStatusEnum.NoVial;
            }
            else
            {
                if (isAvailable)
                {
                    vs.Status = VialStatusEnum.Vial;
                }
                else
                {
                    vs.Status = VialStatusEnum.NotAvailable;
                }
            }
        }

        /// <summary>
        /// Copies from this form's indicator for fromVialNr into the given control.
        /// </summary>
        public void CopyFromStatusVials(int fromVialNr, VialStatus vs)
        {
            VialStatus fromVs = this.FindVialStatus(fromVialNr);

            fromVs.CopyTo(vs);
        }

        /// <summary>
        /// Copies the given control into this form's indicator for toVialNr, the reverse direction
        /// of CopyFromStatusVials.
        /// </summary>
        public void CopyToStatusVials(VialStatus vs, int toVialNr)
        {
            VialStatus toVs = this.FindVialStatus(toVialNr);

            vs.CopyTo(toVs);
        }
        
        public VialStatus[] GetVialsInfo(int analyzePosition)
        {
            return null;
        }

        /// <summary>
        /// Returns false as soon as any vial holding a sample (status Vial or Analysing) already
        /// belongs to that patient position. Vials with other statuses do not block.
        /// </summary>
        public bool OKToShowAnotherPatient(int patientPosition)
        {
            // if any active patient in same patientPosition return false, true otherwise
            for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
            {
                VialStatus vs = this.FindVialStatus(i);
                if (vs.Status == VialStatusEnum.Vial || vs.Status == VialStatusEnum.Analysing)
                {
                    if (vs.Position == patientPosition)
                        return false;
                }
            }

            return  true;
        }
        
        /// <summary>
        /// Two passes over vials 1 to NR_OF_VIALS: the first counts matching non-batch vials to
        /// size the array, the second fills it with their 1-based numbers in ascending order.
        /// Status is not checked, so empty slots still assigned to the position count. When nothing
        /// matches, the result is an empty array, not null. Example: vials 2 and 7 at position 1
        /// give {2, 7}.
        /// </summary>
        public int[] GetVialPositionsBelongingToAPatientPosition(int patientPosition)
        {
            VialStatus vialsForPatientPosition;

            int nrFound = 0;
            for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
            {
                vialsForPatientPosition = this.FindVialStatus(i);
                if (!vialsForPatientPosition.BatchVial)
                    if (vialsForPatientPosition.Position == patientPosition)
                        nrFound++;
            }

            int[] aVialPositions = new int[nrFound];

            nrFound = 0;
            for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
            {
                vialsForPatientPosition = this.FindVialStatus(i);
                if (!vialsForPatientPosition.BatchVial)
                    if (vialsForPatientPosition.Position == patientPosition)
                    {
                        aVialPositions[nrFound] = i;
                        nrFound ++;
                    }
            }

	        return aVialPositions;
        }
            
        /// <summary>
        /// A vial counts as free unless it currently holds a sample (Vial) or is being analysed
        /// (Analysing).
        /// </summary>
        public bool VialIsAvailable(int vialNr)
        {
            VialStatusEnum vse = this.GetVialStatus(vialNr);
            if (vse == VialStatusEnum.Vial || vse == VialStatusEnum.Analysing)
                return false;
            return true;
        }

        /// <summary>
        /// Sets a vial's status from the analyser's view, in this order of precedence: empty gives
        /// NoVial, analysing gives Analysing, otherwise the controller's analysed-vials list
        /// decides between Ready and Vial.
        /// </summary>
        public void SetVialInfo(bool isAnalyzing, int vialPosition, bool isEmpty)
        {
            VialStatus vs = this.FindVialStatus(vialPosition);
            if (vs == null)
            {
                return;
            }

            if (isEmpty)
            {
                vs.Status = VialStatusEnum.NoVial;
            }
            else
            {
                if (isAnalyzing)
                {
                    vs.Status = VialStatusEnum.Analysing;
                }
                else
                {
                    bool [] vialsAnalyzed;

				    // The controller returns one flag per vial, indexed from zero, so vial n is
				    // read at n-1.
				    vialsAnalyzed = formInitial.theIViewController.AnalyzedVials(true);
				    // If the list is shorter than the vial number, or missing, the exception is
				    // swallowed and the vial keeps its previous status.
				    try
                    {
					    if (vialsAnalyzed[vialPosition-1])
						    vs.Status = VialStatusEnum.Ready;
					    else
						    vs.Status = VialStatusEnum.Vial;
                    }
				    catch
                    {
				    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the icon whose image-list index equals the status value; the value 0 blanks the
        /// picture. It also records the status and the time, which restarts the ten-second window
        /// in CheckLastCurrentOperation. Values above the image count are ignored entirely,
        /// including the bookkeeping.
        /// </summary>
        public void SetCurrentOperation(StatusString status)
        {
            if ((int)status <= this.imageListCurrentOperation.Images.Count)
            {
                if ((int)status == 0)
                {
                    this.pictureBoxCurrentOperation.Image = null;
                }
                else
                {
                    this.pictureBoxCurrentOperation.Image = this.imageListCurrentOperation.Images[(int)status];
                }
                // Only these two statuses change the ADW conversion flag. All other statuses leave
                // it as it was.
                switch (status)
                {
                    case StatusString.StatusXXXADW_Conversion:
                        this.IsADConverting = true;
                        break;
                    case StatusString.assayIsFinishedWindowInfo:
                        this.IsADConverting = false;
                        break;
                }
                this.LastCurrentOperationTime = DateTime.Now;
                this.LastCurrentOperation = status;
            }
        }

        /// <summary>
        /// Once ten seconds pass without a new operation, the icon falls back to ADW conversion if
        /// that is still in progress, or to no operation otherwise. The fallback call itself
        /// refreshes the timestamp, so it repeats at most once per ten seconds.
        /// </summary>
        public void CheckLastCurrentOperation()
        {
            if (DateTime.Now.Subtract(this.LastCurrentOperationTime) > TimeSpan.FromSeconds(10))
            {
                //10 seconds after the last change of the LastCurrentOperation;
                if(this.LastCurrentOperation == StatusString.NoOperation)
                {
                    return;
                }
                if(this.LastCurrentOperation==StatusString.StatusXXXADW_Conversion)
                {
                    //when reagents exhausted this indicator is never updated
                    return;
                }
                if(this.IsADConverting)
                {
                    this.SetCurrentOperation(StatusString.StatusXXXADW_Conversion);
                }
                else
                {
                    this.SetCurrentOperation(StatusString.NoOperation);
                }
            }
        }

        /// <summary>
        /// Rebuilds vial assignments from LastSettings. Every vial is first reset to position 0
        /// with catheter "-". Then each of the 8 patient positions is scanned for catheter entries
        /// per vial. An entry equal to the control-sample string makes the vial a control sample
        /// (999) with an empty catheter. Any other non-empty value other than "-" assigns the vial
        /// to position iPos+1 with that catheter text. Example: Position[2].Catheter[4] = "A" puts
        /// vial 5 at patient position 3. When two positions name the same vial, the later position
        /// wins.
        /// </summary>
        public void SetLastSettingsThings()
        {
            for (int i = 0; i < FormPatient.NR_OF_VIALS; i++)
            {
                this.SetVialPatientPosition(i + 1, 0);
                this.SetVialCatheterLocation(i + 1, "-");
            }

            for (int iPos = 0; iPos < 8; iPos ++)
            {
                for (int iCatheter = 0; iCatheter < FormPatient.NR_OF_VIALS; iCatheter ++)
                {
                    if (LastSettings.Position[iPos].Catheter[iCatheter] != "" && 
                        LastSettings.Position[iPos].Catheter[iCatheter] != "-")
                    {
                        if (LastSettings.Position[iPos].Catheter[iCatheter] == FormInitial.ControlSampleString)
                        {
                            this.SetVialPatientPosition(iCatheter+1, 999);
                            this.SetVialCatheterLocation(iCatheter+1, "");
                        }
                        else
                        {
                            this.SetVialPatientPosition(iCatheter+1, iPos + 1);
                            this.SetVialCatheterLocation(iCatheter+1, LastSettings.Position[iPos].Catheter[iCatheter]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs once when the form loads. It clears the operation icon, reads the usage filter,
        /// then restores vial assignments, all through the controller that FormInitial provides.
        /// </summary>
        private void FormStatus_Load(object sender, System.EventArgs e)
        {
            this.SetCurrentOperation(StatusString.NoOperation);
	        this.SetUsage();
	        SetLastSettingsThings();
        }

        public void SetUsage()
        {
            this.SetUsage(false);
        }

        /// <summary>
        /// Shows the icon for the controller's current usage filter. For CLIA with
        /// checkCLIASettings, it refreshes the control levels and reportable ranges and sends them
        /// back to the controller. When CLIA is reported inactive, it sends the filter with every
        /// control check off. For C_LIA_CHECK it marks CLIA inactive on FormInitial and sends that
        /// filter. Any other filter value leaves the icon and the controller untouched.
        /// </summary>
        public void SetUsage(bool checkCLIASettings)
        {
            UsageFilter uf = formInitial.theIViewController.GetUsageFilter();

            switch (uf)
            {
                case UsageFilter.CLIA:
                    this.pictureBoxUsageFilter.Image = this.imageListUsageFilter.Images[1];
                    // The result of this first call is discarded; the call is repeated below when
                    // settings are checked.
                    formInitial.IsCLIAActive();
                    if (checkCLIASettings)
                    {
                        bool isCLIA = formInitial.IsCLIAActive();
                        bool applyLowControlRange = false;
                        bool applyNormalControlRange = false;
                        bool applyHighControlRange = false;
                        if (isCLIA)
                        {
                            CLIA.UpdateControlLevels();
                            applyLowControlRange = CLIA.controlLevels.Low.ActivateControlsCheck;
                            applyNormalControlRange = CLIA.controlLevels.Normal.ActivateControlsCheck;
                            applyHighControlRange = CLIA.controlLevels.Elevated.ActivateControlsCheck;
                            CLIA.UpdateReportableRanges();
                            formInitial.theIViewController.SetUsageFilter(UsageFilter.CLIA, true, applyLowControlRange, applyNormalControlRange, applyHighControlRange, IscusParameters.AutoControlRunRegularlyInterval);
                        }
                        else
                        {
                            formInitial.theIViewController.SetUsageFilter(UsageFilter.CLIA, false, false, false, false, IscusParameters.AutoControlRunRegularlyInterval);
                        }
                        
                    }
                    break;
                case UsageFilter.C_LIA_CHECK:
                    this.pictureBoxUsageFilter.Image = this.imageListUsageFilter.Images[0];
                    formInitial.CLIAIsActive = CLIAIsActive.No;
                    formInitial.theIViewController.SetUsageFilter(UsageFilter.C_LIA_CHECK, IscusParameters.AutoControlRunRegularlyInterval);
                    break;
            }
        }

        /// <summary>
        /// dt is the service due time. Once it has passed, the urgent icon replaces the normal one.
        /// The return value tells the caller whether the urgent icon is now shown.
        /// </summary>
        public bool SetServiceStatus(System.DateTime dt)
        {
            if (DateTime.Now > dt)
            {
                this.pictureBoxServiceNeeded.Visible = false;
                this.pictureBoxUrgentServiceNeeded.Visible = true;
            }
            else
            {
                this.pictureBoxServiceNeeded.Visible = true;
                this.pictureBoxUrgentServiceNeeded.Visible = false;
            }
            return this.pictureBoxUrgentServiceNeeded.Visible;
        }
        
        /// <summary>
        /// Maps calibration remaining parts to indicator levels, one to one. Any other value shows
        /// as Full.
        /// </summary>
        public RemainingReagentEnum RemainingReagentFromRemainingPartEnum(MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum rp)
        {
            switch(rp)
            {
                case MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum.Empty:
                    return RemainingReagentEnum.Empty;
                case MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum.Full:
                    return RemainingReagentEnum.Full;
                case MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum.ThreeQuarters:
                    return RemainingReagentEnum.AlmostFull;
                case MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum.Quarter:
                    return RemainingReagentEnum.AlmostEmpty;
                case MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum.Part_1_2:
                    return RemainingReagentEnum.HalfFull;
            }

            return RemainingReagentEnum.Full;
        }

        /// <summary>
        /// Sets the type and derives the matching analyte and reagent codes. Types without an
        /// analyte (controls, calibrator, production fluids, Unknown) get empty codes, so the
        /// code-based lookups below no longer match them.
        /// </summary>
        public void SetReagentVialType(ReagentVialStatus rvs, EnumReagentType ert)
        {
            rvs.ReagentType = ert;
            switch (ert)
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
                    rvs.AnalyteCode = string.Empty;
                    rvs.ReagentCode = string.Empty;
                    break;
            }                
        }
        
        /// <summary>
        /// Returns the first bottle whose AnalyteCode matches, or null. CheckReagents passes that
        /// null straight on to setters that ignore it.
        /// </summary>
        private ReagentVialStatus GetReagentVial(string analyteCode)
        {
            for (int i = 0; i < FormInitial.NR_OF_REAGENT_VIALS; i++)
            {
                ReagentVialStatus rvs = this.GetReagentVial(i + 1);
                if (rvs != null && rvs.AnalyteCode == analyteCode)
                {
                    return rvs;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a bit mask of the analytes present in bottles 1 to 8: Glucose 1, Lactate 2,
        /// Pyruvate 4, Glycerol 8, Glutamate 16. Any other code, including Urea, adds nothing.
        /// Example: glucose, lactate and glycerol bottles give 1+2+8 = 11.
        /// </summary>
        public int GetAnalyteCombination()
        {
            int analyteCombination = 0;  
            ReagentVialStatus rvs;
            for (int i = 1; i <= 8; i++)
            {
                rvs = this.GetReagentVial(i);
                if (rvs.AnalyteCode == "Glucose")
                {
                    analyteCombination += 1;
                }
                else if (rvs.AnalyteCode == "Lactate")
                {
                    analyteCombination += 2;
                }
                else if (rvs.AnalyteCode == "Pyruvate")
                {
                    analyteCombination += 4;
                }
                else if (rvs.AnalyteCode == "Glycerol")
                {
                    analyteCombination += 8;
                }
                else if (rvs.AnalyteCode == "Glutamate")
                {
                    analyteCombination += 16;
                }
            }
            return analyteCombination;
        }
        
        /// <summary>
        /// Maps bottle numbers 1 to 8 to their reagent indicators; any other number gives null.
        /// </summary>
        public ReagentVialStatus GetReagentVial(int bottleNr)
        {
            switch (bottleNr)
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
            }
            return null;
        }

        /// <summary>
        /// Returns the first of bottles 1 to 8 with the given reagent type, or null when none
        /// matches.
        /// </summary>
        public ReagentVialStatus GetReagentVial(EnumReagentType ert)
        {
            ReagentVialStatus rvs = null;

            for (int i = 1; i <= 8; i++)
            {
                rvs = this.GetReagentVial(i);
                if (rvs.ReagentType == ert)
                    return rvs;
            }

            return null;
        }

        /// <summary>
        /// Bottle numbers outside 1 to 8 are ignored.
        /// </summary>
        public void SetReagentVialType(int position, EnumReagentType ert)
        {
            ReagentVialStatus rvs = this.GetReagentVial(position);
            if (rvs != null)
            {
                this.SetReagentVialType(rvs, ert);
            }
        }

        /// <summary>
        /// The indicator blinks while its bottle is being analysed and stops when called with
        /// false.
        /// </summary>
        public void SetIsAnalyzing(ReagentVialStatus ri, bool isAnalyzing)
        {
            if (ri == null)
            {
                return;
            }
            ri.Blink = isAnalyzing;
        }

        public void SetLinearityInterval(ReagentVialStatus ri, LinearityIntervalEnum lee)
        {
            ri.LinearityInterval = lee;
        }
        
        /// <summary>
        /// Sets the status directly, with no protection for Warning or Last, unlike
        /// SetReagentVialStatus.
        /// </summary>
        public void SetReagentIndicator(int Position, ReagentStatus rs)
        {
            ReagentVialStatus ri = this.FindReagentIndicator(Position);
            if (ri == null)
            {
                return;
            }
            ri.Status = rs;
        }
        /// <summary>
        /// The remaining part defaults to Full here.
        /// </summary>
        public void SetReagentIndicator(ReagentVialStatus ri, MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState calibState)
        {
            this.SetReagentIndicator(ri, calibState, MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum.Full);
        }

        /// <summary>
        /// Maps each calibration state to an indicator status: Expired →
        /// CalibrationFailedThusBlocked, FirstTime → NotCalibrated, Failed → CalibrationFailed,
        /// Calibrated → Calibrated. Any other state keeps the current status, but the fill level is
        /// still updated.
        /// </summary>
        public void SetReagentIndicator(ReagentVialStatus ri, MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState calibState, MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum rp)
        {
            if (ri == null)
            {
                return;
            }
  
            switch (calibState)
            {
                case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.Expired:
                    ri.Status = ReagentStatus.CalibrationFailedThusBlocked;
                    break;
                case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.FirstTime:
                    ri.Status = ReagentStatus.NotCalibrated;
                    break;
                case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.Failed:
                    ri.Status = ReagentStatus.CalibrationFailed;
                    break;
                case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.Calibrated:
                    ri.Status = ReagentStatus.Calibrated;
                    break;
            }
            
            // The fill level goes through the mapping method on formInitial.formStatus, not
            // directly on this instance.
            ri.Remaining = formInitial.formStatus.RemainingReagentFromRemainingPartEnum (rp);
        }

        /// <summary>
        /// Same as the three-argument overload, with the fill level shown as Full.
        /// </summary>
        public void SetReagentIndicator(ReagentVialStatus ri, ReagentStatus status)
        {
            this.SetReagentIndicator(ri, status, MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum.Full);
        }

        /// <summary>
        /// Overwrites the status and fill level with no check for Warning or Last. CheckReagents
        /// uses this for every bottle that still has injections left.
        /// </summary>
        public void SetReagentIndicator(ReagentVialStatus ri, ReagentStatus status, MILEDEX.ViewLibrary.CalibrationStatus.RemainingPartEnum rp)
        {
            if (ri == null)
            {
                return;
            }

            ri.Status = status;
            
            ri.Remaining = formInitial.formStatus.RemainingReagentFromRemainingPartEnum (rp);
        }

        /// <summary>
        /// Shows or hides bottles 1 to 6 as asked. On XE50 hardware, bottles 7 and 8 are always
        /// hidden; on other hardware they follow the argument.
        /// </summary>
        public void ShowReagentIndicators(bool visible)
        {
            this.reagentVialStatus1.Visible = visible;
            this.reagentVialStatus2.Visible = visible;
            this.reagentVialStatus3.Visible = visible;
            this.reagentVialStatus4.Visible = visible;
            this.reagentVialStatus5.Visible = visible;
            this.reagentVialStatus6.Visible = visible;

            if (formInitial.theIViewController.GetHardware().MachineVersion == MILEDEX.ViewLibrary.Enumerations.MachineHardwareEnum.XE50)
            {
                this.reagentVialStatus7.Visible = false;
                this.reagentVialStatus8.Visible = false;
            }
            else
            {
                this.reagentVialStatus7.Visible = visible;
                this.reagentVialStatus8.Visible = visible;
            }
        }

        /// <summary>
        /// Puts all eight indicators into one status, whatever each held before.
        /// </summary>
        private void UnblockAllReagentIndicators(ReagentStatus rs)
        {
            this.reagentVialStatus1.Status = rs;
            this.reagentVialStatus2.Status = rs;
            this.reagentVialStatus3.Status = rs;
            this.reagentVialStatus4.Status = rs;
            this.reagentVialStatus5.Status = rs;
            this.reagentVialStatus6.Status = rs;
            this.reagentVialStatus7.Status = rs;
            this.reagentVialStatus8.Status = rs;
        }

        /// <summary>
        /// The no-argument form puts every indicator into CalibrationFailed.
        /// </summary>
        private void UnblockAllReagentIndicators()
        {
            this.UnblockAllReagentIndicators(ReagentStatus.CalibrationFailed);
        }

        /// <summary>
        /// Scans bottles 1 to NR_OF_REAGENT_VIALS and returns the first with the given type, or
        /// null.
        /// </summary>
        public ReagentVialStatus FindReagentIndicator(EnumReagentType ert)
        {
            ReagentVialStatus ri = null;
            for (int i = 1; i <= FormInitial.NR_OF_REAGENT_VIALS; i++)
            {
                ri = this.FindReagentIndicator(i);
                if (ri.ReagentType == ert)
                    return ri;
            }
            
            return null;
        }

        /// <summary>
        /// Only bottles holding one of the six analyte reagents are considered. The text may be
        /// either the reagent code or the analyte code, so "GlucoseReagent" and "Glucose" find the
        /// same bottle.
        /// </summary>
        public ReagentVialStatus FindReagentIndicator(string reagentOrAnalyte)
        {
            ReagentVialStatus ri = null;
            for (int i = 1; i <= FormInitial.NR_OF_REAGENT_VIALS; i++)
            {
                ri = this.FindReagentIndicator(i);
                if (
                    ri.ReagentType == EnumReagentType.Glutamate ||
                    ri.ReagentType == EnumReagentType.Glucose ||
                    ri.ReagentType == EnumReagentType.Glycerol ||
                    ri.ReagentType == EnumReagentType.Lactate ||
                    ri.ReagentType == EnumReagentType.Pyruvate ||
                    ri.ReagentType == EnumReagentType.Urea)
                    if (ri.ReagentCode == reagentOrAnalyte || ri.AnalyteCode == reagentOrAnalyte)
                        return ri;
            }
           
            return null;
        }

        /// <summary>
        /// Same 1-to-8 mapping as GetReagentVial(int); any other position gives null.
        /// </summary>
        public ReagentVialStatus FindReagentIndicator(int position)
        {
            switch (position)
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
            }
            return null;
        }

        /// <summary>
        /// Null bottles are ignored, and a bottle already in Warning or Last keeps that status, so
        /// these alerts are not cleared by routine updates.
        /// </summary>
        private void SetReagentVialStatus(ReagentVialStatus rvs, ReagentStatus rs)
        {
            if (rvs == null)
            {
                return;
            }

            if (rvs.Status == ReagentStatus.Warning || rvs.Status == ReagentStatus.Last)
            {
                return;
            }
            rvs.Status = rs;
        }

        /// <summary>
        /// Resets to NotUsed through the same guard, so Warning and Last survive a reset.
        /// </summary>
        private void ResetReagentVialStatus(ReagentVialStatus rvs)
        {
            this.SetReagentVialStatus(rvs, ReagentStatus.NotUsed);
        }


        //Set the reagents to the calibration state
        public void CheckReagents(bool doCheck)
        {
            // False means no change to any indicator.
            if (!doCheck)
            {
                return;
            }

            bool calibInProgress;
            // calibInProgress is filled once by this call, before the loop starts. If calibration
            // is running, the first item returns before any indicator changes, and an empty list
            // changes nothing either way.
            foreach (MILEDEX.ViewLibrary.CalibrationStatus cs in formInitial.theIViewController.GetCalibrationStatus(out calibInProgress))
            {
                if (calibInProgress)
                {
                    return;
                }
                ReagentVialStatus ri = this.GetReagentVial(cs.AnalyteCode);
                // A bottle with no injections left becomes NotUsed through the guarded setter, so
                // a Warning or Last status is kept.
                if (cs.RemainingInjections == 0)
                {
                    this.SetReagentVialStatus(ri, ReagentStatus.NotUsed);
                }
                else
                {
                    // Bottles with injections left get their calibration status and fill level
                    // through the unguarded setter, which overwrites Warning or Last.
                    switch (cs.Status)
                    {
                        case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.Calibrated:
                            this.SetReagentIndicator(ri, ReagentStatus.Calibrated, cs.RemainingPart);
                            break;
                        case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.Failed:
                            this.SetReagentIndicator(ri, ReagentStatus.CalibrationFailed, cs.RemainingPart);
                            break;
                        case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.FirstTime:
                            this.SetReagentIndicator(ri, ReagentStatus.NotCalibrated, cs.RemainingPart);
                            break;
                        case MILEDEX.ViewLibrary.CalibrationStatus.CalibrationState.Expired:
                            this.SetReagentIndicator(ri, ReagentStatus.CalibrationFailedThusBlocked, cs.RemainingPart);
                            break;
                        default:
                            // Unrecognised calibration states skip this bottle and leave its
                            // indicator as it was.
                            continue;
                    }
                }
            }
        }

        #region Temperature

        /// <summary>
        /// Folds each reading into the running minimum and maximum. It writes one log line at each
        /// ten-minute mark (minute 0, 10, 20 …), once the last write is more than a minute old.
        /// Example: calls at 10:20:05 and 10:20:40 write only once, since 10:20:05 plus one minute
        /// is not before 10:20:40. Readings arrive in the display unit chosen by Temperature.
        /// </summary>
        private void TemperatureLog(double theTemperature)
        {
            if (theTemperature > theMaxTemperature)
            {
                theMaxTemperature = theTemperature;
            }

            if (theTemperature < theMinTemperature)
            {
                theMinTemperature = theTemperature;
            }

            DateTime theNow = DateTime.Now;
            if (theLastTemperatureInLog.AddMinutes(1) < theNow && theNow.Minute % 10 == 0)
            {
                // One tab-separated line: time, current reading, then minimum and maximum since
                // the last write, each with one decimal.
                string dataStr = string.Format("{0:yyMMdd HH:mm}\t{1:F1}\t{2:F1}\t{3:F1}",
                                             System.DateTime.Now,
                                             theTemperature, theMinTemperature, theMaxTemperature);

                LogMaster.AppendTemperatureLog(dataStr, "Date/Time\tBottle Temperature\tMin (Bottle Temperature)\tMax (Bottle Temperature)");

                // On the hour, the reading is also written to the service log, using the localised
                // format for Celsius or Fahrenheit.
                if (theNow.Minute == 0)
                {
                    string ss = "";

                    if (IscusParameters.TemperatureInCelsius == true)
                    {
                        ss = "{0:yyMMdd HH:mm} " + this.formInitial.LocRM.GetString("strTemperatureC");
                        LogMaster.AppendServiceLog(string.Format(ss, System.DateTime.Now, theTemperature));
                    }
                    else
                    {
                        ss = "{0:yyMMdd HH:mm} " + this.formInitial.LocRM.GetString("strTemperatureF");
                        LogMaster.AppendServiceLog(string.Format(ss, System.DateTime.Now, theTemperature));
                    }
                }

                // Starts a new minimum and maximum window after each write.
                theLastTemperatureInLog = DateTime.Now;
                theMinTemperature = double.MaxValue;
                theMaxTemperature = double.MinValue;
            }
        }

        /// <summary>
        /// Same scheme as TemperatureLog for the cell sensor, with its own window and file. The
        /// hourly service-log line is written only when ShowCellTemperature is on.
        /// </summary>
        private void CellTemperatureLog(double theTemperature)
        {
            if (theTemperature > theMaxCellTemperature)
            {
                theMaxCellTemperature = theTemperature;
            }

            if (theTemperature < theMinCellTemperature)
            {
                theMinCellTemperature = theTemperature;
            }

            DateTime theNow = DateTime.Now;
            if (theLastCellTemperatureInLog.AddMinutes(1) < theNow && theNow.Minute % 10 == 0)
            {
                string dataStr = string.Format("{0:yyMMdd HH:mm}\t{1:F1}\t{2:F1}\t{3:F1}",
                                             System.DateTime.Now,
                                             theTemperature, theMinCellTemperature, theMaxCellTemperature);

                LogMaster.AppendCellTemperatureLog(dataStr, "Date/Time\tCell Temperature\tMin (Cell Temperature)\tMax (Cell Temperature)");

                if (theNow.Minute == 0 && IscusParameters.ShowCellTemperature)
                {
                    string ss = "";

                    if (IscusParameters.TemperatureInCelsius == true)
                    {
                        ss = "{0:yyMMdd HH:mm} " + this.formInitial.LocRM.GetString("strCellTemperatureC");
                        LogMaster.AppendServiceLog(string.Format(ss, System.DateTime.Now, theTemperature));
                    }
                    else
                    {
                        ss = "{0:yyMMdd HH:mm} " + this.formInitial.LocRM.GetString("strCellTemperatureF");
                        LogMaster.AppendServiceLog(string.Format(ss, System.DateTime.Now, theTemperature));
                    }
                }

                theLastCellTemperatureInLog = DateTime.Now;
                theMinCellTemperature = double.MaxValue;
                theMaxCellTemperature = double.MinValue;
            }
        }

        /// <summary>
        /// Text for the bottle temperature label with one decimal and unit, e.g. 36.96 °C shown as
        /// "37.0 °C".
        /// </summary>
        public string TemperatureFormatString(TemperatureRI tempRI)
        {
            if (IscusParameters.TemperatureInCelsius)
            {
                return string.Format("{0} °C", tempRI.ChassisTemperature.ToString("F1"));
            }
            else
            {
                return string.Format("{0} °F", tempRI.TemperatureInFahrenheit.ToString("F1"));
            }
        }

        /// <summary>
        /// The value in the unit the label shows, so logged numbers match the display.
        /// </summary>
        private double Temperature(TemperatureRI tempRI)
        {

            if (IscusParameters.TemperatureInCelsius)
            {
                return tempRI.ChassisTemperature;
            }
            else
            {
                return tempRI.TemperatureInFahrenheit;
            }
        }

        /// <summary>
        /// Maps the sensor state to one thermometer picture: Low shows MediumLow, High shows
        /// MediumHigh, TooHigh shows High, Fail shows TooHigh, and Medium shows none. The label and
        /// log are updated for every state.
        /// </summary>
        public bool HandleTemperature(TemperatureRI tempRI)
        {
            // Only the Fail state returns true. Unknown states leave the thermometer pictures
            // as they were.
            bool tooHigh = false;
            switch (tempRI.State)
            {
                case TemperatureRI.TemperatureState.Medium:
                    {
                        this.pictureBoxThermometerMediumHigh.Visible = false;
                        this.pictureBoxThermometerHigh.Visible = false;
                        this.pictureBoxThermometerTooHigh.Visible = false;
                        this.pictureBoxThermometerMediumLow.Visible = false;
                    }
                    break;
                case TemperatureRI.TemperatureState.Low:
                    {
                        this.pictureBoxThermometerMediumHigh.Visible = false;
                        this.pictureBoxThermometerHigh.Visible = false;
                        this.pictureBoxThermometerTooHigh.Visible = false;
                        this.pictureBoxThermometerMediumLow.Visible = true;
                    }
                    break;
                case TemperatureRI.TemperatureState.High:
                    {
                        this.pictureBoxThermometerMediumHigh.Visible = true;
                        this.pictureBoxThermometerHigh.Visible = false;
                        this.pictureBoxThermometerTooHigh.Visible = false;
                        this.pictureBoxThermometerMediumLow.Visible = false;
                    }
                    break;
                case TemperatureRI.TemperatureState.TooHigh:
                    {
                        this.pictureBoxThermometerMediumHigh.Visible = false;
                        this.pictureBoxThermometerHigh.Visible = true;
                        this.pictureBoxThermometerTooHigh.Visible = false;
                        this.pictureBoxThermometerMediumLow.Visible = false;
                    }
                    break;
                case TemperatureRI.TemperatureState.Fail:
                    {
                        this.pictureBoxThermometerMediumHigh.Visible = false;
                        this.pictureBoxThermometerHigh.Visible = false;
                        this.pictureBoxThermometerTooHigh.Visible = true;
                        this.pictureBoxThermometerMediumLow.Visible = false;
                        tooHigh = true;
                    }
                    break;
            }

            this.labelTemperature.Text = TemperatureFormatString(tempRI);
            this.TemperatureLog(this.Temperature(tempRI));
            return tooHigh;
        }

        /// <summary>
        /// Keeps the four thermometer pictures and their label on one row. That row sits at 14 when
        /// no cell temperature is shown and at 22 when it is.
        /// </summary>
        private void SetThermometerPicsAndLabelTop(int theTop)
        {
            pictureBoxThermometerHigh.Top = theTop;
            pictureBoxThermometerMediumHigh.Top = theTop;
            pictureBoxThermometerMediumLow.Top = theTop;
            pictureBoxThermometerTooHigh.Top = theTop;

            labelTemperature.Top = theTop;
        }

        /// <summary>
        /// Hides all cell-temperature indicators and moves the bottle thermometer row up to 14.
        /// </summary>
        private void DoNotShowCellTemperature()
        {
            pictureBoxCellTemperatureOK.Visible = false;
            pictureBoxCellTemperatureTooHigh.Visible = false;
            pictureBoxCellTemperatureTooLow.Visible = false;

            labelCellTemperature.Visible = false;
            this.SetThermometerPicsAndLabelTop(14);
        }

        /// <summary>
        /// Cell label text with one decimal in the configured unit.
        /// </summary>
        public string CellTemperatureFormatString(CellTemperatureRI tempRI)
        {
            if (IscusParameters.TemperatureInCelsius)
            {
                return string.Format("{0} °C", tempRI.CellTemperature.ToString("F1"));
            }
            else
            {
                return string.Format("{0} °F", tempRI.TemperatureInFahrenheit.ToString("F1"));
            }
        }
        /// <summary>
        /// Cell reading in the display unit, passed to CellTemperatureLog.
        /// </summary>
        private double CellTemperature(CellTemperatureRI tempRI)
        {

            if (IscusParameters.TemperatureInCelsius)
            {
                return tempRI.CellTemperature;
            }
            else
            {
                return tempRI.TemperatureInFahrenheit;
            }
        }

        /// <summary>
        /// With cell display on, a found reading shows exactly one of the OK, too-low or too-high
        /// pictures plus the label, and moves the bottle row to 22. No reading, or display off,
        /// hides them all. The label text and the log are updated in every case, even when hidden,
        /// and the state is returned unchanged.
        /// </summary>
        public CellTemperatureRI.CellTemperatureState HandleCellTemperature(CellTemperatureRI tempRI)
        {
            if (IscusParameters.ShowCellTemperature)
            {
                switch (tempRI.CellState)
                {
                    case CellTemperatureRI.CellTemperatureState.FailedNoTempFound:
                        DoNotShowCellTemperature();
                        break;
                    case CellTemperatureRI.CellTemperatureState.FailedTooLow:
                        pictureBoxCellTemperatureOK.Visible = false;
                        pictureBoxCellTemperatureTooHigh.Visible = false;
                        pictureBoxCellTemperatureTooLow.Visible = true;

                        labelCellTemperature.Visible = true;
                        this.SetThermometerPicsAndLabelTop(22);
                        break;
                    case CellTemperatureRI.CellTemperatureState.FailedTooHigh:
                        pictureBoxCellTemperatureOK.Visible = false;
                        pictureBoxCellTemperatureTooHigh.Visible = true;
                        pictureBoxCellTemperatureTooLow.Visible = false;

                        labelCellTemperature.Visible = true;
                        this.SetThermometerPicsAndLabelTop(22);
                        break;
                    case CellTemperatureRI.CellTemperatureState.OK:
                        pictureBoxCellTemperatureOK.Visible = true;
                        pictureBoxCellTemperatureTooHigh.Visible = false;
                        pictureBoxCellTemperatureTooLow.Visible = false;

                        labelCellTemperature.Visible = true;
                        this.SetThermometerPicsAndLabelTop(22);
                        break;
                }
            }
            else
            {
                DoNotShowCellTemperature();
            }
            this.labelCellTemperature.Text = CellTemperatureFormatString(tempRI);
            this.CellTemperatureLog(this.CellTemperature(tempRI));
            return tempRI.CellState;
        }
        #endregion

        /// <summary>
        /// Also receives clicks on the reagent panel itself. The form is disabled with a wait
        /// cursor for the duration, and the finally block restores both even when a step throws.
        /// </summary>
        private void reagentVialStatus_Click(object sender, System.EventArgs e)
        {
            
            this.Enabled = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor; 
            try
            {
                // Remembers where the user came from before the cassette-code dialog may open.
                LastDialogWhenReagentClick = LastShownDialog;
                if (LastShownDialog == DialogForm.DialogFormGraphs)
                {
                    formInitial.BringBackgroundToFront();
                }
                if (LastShownDialog == DialogForm.DialogFormPatient)
                {
                    formInitial.formPatient.DoChangeDialog();
                }
                // The cassette-code dialog opens only while the reagent-open button on the actions
                // dialog is enabled.
                if (formInitial.formActions.coloredButtonReagentOpen.Enabled)
                {
                    formInitial.DoShow(formInitial.formCassetteCode);
                }
            }
            finally
            {
                this.Enabled = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; 
            }
        }
        private void pictureBoxWashBinMissing_Click(object sender, System.EventArgs e)
        {
        }

        public void WashWarning(bool showWarning)
        {
            this.pictureBoxWashBinMissing.Visible = showWarning;
        }

        /// <summary>
        /// Showing the error hides the printing icon, so the two never appear together. Hiding the
        /// error leaves the printing icon as it was.
        /// </summary>
        public void ShowPrinterErrorIndicator(bool doShow)
        {
            if (doShow)
            {
                this.ShowPrintingIndicator(false);
            }
            this.pictureBoxPrinterError.Visible = doShow;
        }

        public void ShowPrintingIndicator(bool doShow)
        {
            this.pictureBoxPrinting.Visible = doShow;
        }

        public bool PrinterErrorIndicatorIsVisible()
        {
            return this.pictureBoxPrinterError.Visible;
        }

        /// <summary>
        /// Runs every 1000 ms from start-up and pins the form's Top at 559 whenever something moves
        /// it. The timer is off during the handler and switched back on at its end.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // recursive timer -> disabled during func
            this.timer1.Enabled = false;
            if (this.Top != 550 + 9)
            {
                this.Top = 550 + 9;
            }
            this.timer1.Enabled = true;
        }

        private void panelMemory_Click(object sender, System.EventArgs e)
        {
        }

        private void transparentPanelReagentIndicators_GotFocus(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// A tap on the printer-error icon dismisses it.
        /// </summary>
        private void pictureBoxPrinterError_Click(object sender, System.EventArgs e)
        {
            this.ShowPrinterErrorIndicator(false);
        }

        /// <summary>
        /// Resets the media icon to None.
        /// </summary>
        public void SetExternalMedia()
        {
            SetExternalMedia(ExternalMedia.None);
        }

        
        /// <summary>
        /// Does nothing when the media state is unchanged. Otherwise the state is stored first and
        /// the icon is indexed by the enum value. A value with no matching image keeps the old
        /// picture even though the state changed. A failure while drawing shows a message box.
        /// DoEvents lets the new icon paint before the caller continues.
        /// </summary>
        public void SetExternalMedia(ExternalMedia em)
        {
            if (currentExternalMedia == em)
            {
                return;
            }
            else
            {
                currentExternalMedia = em;
                try {
                    if ((int)em >= 0 && (int)em < imageListExternalMedia.Images.Count)
                    {
                        pictureBoxExternalMedia.Image = imageListExternalMedia.Images[(int)em];
                    }
                }
                catch
                {
                    MessageBox.Show(String.Format("Unable to set {0}", em.ToString()));
                }
            }
            Application.DoEvents();
        }
        
        private void timer2_Tick(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Clicking the vials area after start switches both indicator panels off; setting Started
        /// to true again turns them back on.
        /// </summary>
        private void transparentPanelVials_Click(object sender, System.EventArgs e)
        {
            if (Started)
            {
                this.EnableReagentAndVialIndicators(false);
            }
        }

        /// <summary>
        /// Derives the reagent type from the concrete bottle-info class and its solution code:
        /// auto-control bottles map to control levels, calibrator bottles to Calibrator, reagent
        /// composites to their analyte, and production-test composites to production or cleaning
        /// fluids. Unmatched codes stay Unknown, and isEmpty forces Unknown whatever the bottle is.
        /// </summary>
        public void SetReagentsInfo(int position, MILEDEX.ViewLibrary.DataClasses.AbstractBottleInfo abi, bool isEmpty)
        {
            EnumReagentType ert = EnumReagentType.Unknown;
            if (abi is MILEDEX.ViewLibrary.DataClasses.BottleInfo_AutoControl)
            {
                switch (abi.SolutionIDCode)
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
            else if (abi is MILEDEX.ViewLibrary.DataClasses.BottleInfo_Calibrator)
            {
                ert = EnumReagentType.Calibrator;
            }
            else if (abi is MILEDEX.ViewLibrary.DataClasses.BottleInfo_No_Bottle)
            {
                ert = EnumReagentType.Unknown;   // geen bottle aanwezig
            }
            else if (abi is MILEDEX.ViewLibrary.DataClasses.BottleInfo_ReagentComposite)
            {
                switch (abi.SolutionIDCode)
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
            else if (abi is MILEDEX.ViewLibrary.DataClasses.BottleInfo_ProductionTestComposite)
            {
                switch (abi.SolutionIDCode)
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
            this.SetReagentsInfo(position, ert);
        }

        /// <summary>
        /// Only ReagentType changes here. AnalyteCode and ReagentCode keep their previous values,
        /// and those are what the analyte and code lookups read.
        /// </summary>
        private void SetReagentsInfo(int position, EnumReagentType ert)
        {
            ReagentVialStatus ri;

            ri = this.GetReagentVial(position);
            switch (ert)
            {
                case EnumReagentType.Unknown:
                    ri.ReagentType = EnumReagentType.Unknown;
                    break;
                default:
                    ri.ReagentType = ert;
                    break;
            }
        }

        /// <summary>
        /// Check if other catheters of a batch are or will be inserted before starting analysis
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string[] GetBatchVialCatheters(string Name)
        {
            // Two passes over the vials: the first counts batch vials whose Name matches, to size
            // the array; the second copies their catheter strings in vial order. When no vial
            // matches, the result is null rather than an empty array.
            VialStatus vs;
            int nrFound = 0;

            // count
            for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
            {
                vs = this.FindVialStatus(i);
                if (vs != null)
                {
                    if (vs.BatchVial && Name == vs.Name)
                        nrFound++;
                }
            }

            if (nrFound == 0)
		        return null;

            string[] aCatheters = new string[nrFound];

            // fill
	        int iGotOne = 0;
            for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
            {
                vs = this.FindVialStatus(i);
                if (vs != null)
                {
                    if (vs.BatchVial && Name == vs.Name)
                    {
                        aCatheters[iGotOne] = vs.Catheter;
                        iGotOne++;
                    }
                }
            }

	        return aCatheters;
        }

        private void pictureBoxDialogIndicator_ParentChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Switches to aToDialog when the patient data allows it and records the outcome in
        /// doMoveToNextMenu. Leaving the patient dialog first calls DoChangeDialog, and its result
        /// can block the move. A successful move shows the target, updates DialogIndicator and
        /// clears pendingFocus. The final IndicateTab redraws whichever tab is now current, so a
        /// blocked move leaves the old tab highlighted.
        /// </summary>
        public void GotoDialog(DialogForm aFromDialog, DialogForm aToDialog)
        {
            doMoveToNextMenu = true;
            switch (aToDialog)
            {
                case DialogForm.DialogFormActions:
                    switch (aFromDialog)
                    {
                        case DialogForm.DialogFormPatient:
                            // Moving to actions is blocked when no change was made or two patient
                            // IDs are identical; any other result lets it through.
                            switch (formInitial.formPatient.DoChangeDialog())
                            {
                                case ChangeDialogStatus.TwoPatientIDsIdentical:
                                case ChangeDialogStatus.None:
                                    doMoveToNextMenu = false;
                                    break;
                                default:
                                    doMoveToNextMenu = true;
                                    break;
                            }
                            if (doMoveToNextMenu)
                            {
                                // Before leaving, the graphs patient list is set to the selected
                                // patient (container index plus one) and vials are reassigned to
                                // active admissions.
                                formInitial.formGraphs.SetPatientCombo(formInitial.formPatient.LastSelectedPatientContainer + 1, formInitial.formPatient.theRegisteredPatients);
                                formInitial.formPatient.ReassignVialsForActiveAdmissions();
                                formInitial.DoShow(formInitial.formActions);
                                formInitial.BringBackgroundToFront();
                                formInitial.formActions.BringToFront();
                                this.DialogIndicator = DialogIndicatorTab.ditActions;
                                pendingFocus = false;
                            }
                            break;
                        case DialogForm.DialogFormGraphs:
                            formInitial.DoShow(formInitial.formActions);
                            formInitial.BringBackgroundToFront();
                            formInitial.formActions.BringToFront();
                            this.DialogIndicator = DialogIndicatorTab.ditActions;
                            pendingFocus = false;
                            break;
                    }
                    break;
                // The patient dialog can always be reached; nothing is checked.
                case DialogForm.DialogFormPatient:
                    formInitial.DoShow(formInitial.formPatient);
                    formInitial.BringBackgroundToFront();
                    formInitial.formPatient.BringToFront();
                    this.DialogIndicator = DialogIndicatorTab.ditPatient;
                    pendingFocus = false;
                    break;
                case DialogForm.DialogFormGraphs:
                    // Graphs need at least one registered patient. Coming from the patient dialog,
                    // this is judged by DoChangeDialog's result; from elsewhere, by
                    // NoPatientRegistered.
                    if (aFromDialog == DialogForm.DialogFormPatient)
                    {
                        ChangeDialogStatus theChangedStatus = formInitial.formPatient.DoChangeDialog();
                        if (theChangedStatus == ChangeDialogStatus.AtLeastOnePatientRegistered)
                        {
                            doMoveToNextMenu = true;
                        }
                        else
                        {
                            doMoveToNextMenu = false;
                        }
                    }
                    else
                    {
                        doMoveToNextMenu = !formInitial.formPatient.NoPatientRegistered;
                    }
                    if (doMoveToNextMenu)
                    {
                        // Only the actions and patient sources open graphs; any other source
                        // leaves the screen unchanged.
                        switch (aFromDialog)
                        {
                            case DialogForm.DialogFormActions:
                                formInitial.formGraphs.SetPatientCombo(formInitial.formPatient.theRegisteredPatients, false);
                                formInitial.DoShow(formInitial.formGraphs);
                                this.DialogIndicator = DialogIndicatorTab.ditGraph;
                                pendingFocus = false;
                                break;
                            case DialogForm.DialogFormPatient:
                                formInitial.formGraphs.SetPatientCombo(formInitial.formPatient.LastSelectedPatientContainer + 1, formInitial.formPatient.theRegisteredPatients);
                                formInitial.formPatient.ReassignVialsForActiveAdmissions();
                                formInitial.DoShow(formInitial.formGraphs);
                                this.DialogIndicator = DialogIndicatorTab.ditGraph;
                                pendingFocus = false;
                                break;
                        }
                    }
                    break;
            }
            IndicateTab(this.DialogIndicator);
        }

        /// <summary>
        /// Commits the tab chosen by the release position. Within 0 to 30 in Y: X below 44 is
        /// patient, below 88 actions, below 135 graphs. Example: X = 60 while graphs is current
        /// calls GotoDialog(Graphs, Actions). Releasing on the tab already current makes no call,
        /// so doMoveToNextMenu keeps its previous value. A release outside the strip just redraws
        /// nextTab, undoing the highlight from MouseDown.
        /// </summary>
        private void pBoxDialogIndicator_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((e.Y >= 0) && (e.Y < 31) && (e.X >= 0))
            {
                // X values taken from the picture measurement
                //0 - 44: ditPatient
                // 44 - 88: ditActions
                // 88 - 130: ditGraphs
                if (e.X < 44)
                {
                    this.nextTab = DialogIndicatorTab.ditPatient;
                    // The patient zone always calls GotoDialog, even when patient is already
                    // current.
                    this.GotoDialog(DialogForm.DialogFormPatient, DialogForm.DialogFormPatient);
                }
                else if (e.X < 88)
                {
                    this.nextTab = DialogIndicatorTab.ditActions;
                    switch (this.DialogIndicator)
                    {
                        case DialogIndicatorTab.ditActions:
                            break;
                        case DialogIndicatorTab.ditPatient:
                            this.GotoDialog(DialogForm.DialogFormPatient, DialogForm.DialogFormActions);
                            break;
                        case DialogIndicatorTab.ditGraph:
                            this.GotoDialog(DialogForm.DialogFormGraphs, DialogForm.DialogFormActions);
                            break;
                    }
                }
                else if (e.X < 135)
                {
                    this.nextTab = DialogIndicatorTab.ditGraph;
                    switch (this.DialogIndicator)
                    {
                        case DialogIndicatorTab.ditGraph:
                            break;
                        case DialogIndicatorTab.ditPatient:
                            this.GotoDialog(DialogForm.DialogFormPatient, DialogForm.DialogFormGraphs);
                            break;
                        case DialogIndicatorTab.ditActions:
                            this.GotoDialog(DialogForm.DialogFormActions, DialogForm.DialogFormGraphs);
                            break;
                    }
                }
                // The tab is committed only when GotoDialog let the move happen; otherwise
                // GotoDialog has already restored the current tab.
                if (doMoveToNextMenu)
                {
                    this.IndicateTab(this.nextTab);
                }
            }
            else
            {
                this.IndicateTab(this.nextTab);
            }
        }

        /// <summary>
        /// Draws the selector image for the given tab. ditNone leaves the picture unchanged.
        /// </summary>
        private void IndicateTab(DialogIndicatorTab theTab)
        {
            switch (theTab)
            {
                case DialogIndicatorTab.ditActions:
                    pBoxDialogIndicator.Image = this.imageListDialogIndicator.Images[(int)DialogIndicatorTab.ditActions - 1];
                    break;
                case DialogIndicatorTab.ditGraph:
                    pBoxDialogIndicator.Image = this.imageListDialogIndicator.Images[(int)DialogIndicatorTab.ditGraph - 1];
                    break;
                case DialogIndicatorTab.ditPatient:
                    pBoxDialogIndicator.Image = this.imageListDialogIndicator.Images[(int)DialogIndicatorTab.ditPatient - 1];
                    break;
            }
        }

        /// <summary>
        /// Highlights the pressed tab at once and plays the click sound when sound is on.
        /// Navigation waits for MouseUp. A press at X 134 or beyond returns with no highlight and
        /// no sound.
        /// </summary>
        private void pBoxDialogIndicator_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((0 <= e.Y) && (e.Y < 31) && (0 <= e.X))
            {
                // X values taken from the picture measurement
                //0 - 44: ditPatient
                // 44 - 88: ditActions
                // 88 - 130: ditGraphs
                DialogIndicatorTab clickedTab = DialogIndicatorTab.ditNone;
                if (e.X < 44)
                {
                    clickedTab = DialogIndicatorTab.ditPatient;
                }
                else if (e.X < 88)
                {
                    clickedTab = DialogIndicatorTab.ditActions;
                }
                else if (e.X < 134)
                {
                    clickedTab = DialogIndicatorTab.ditGraph;
                }
                else
                {
                    return;
                }
                IndicateTab(clickedTab);
                if (IscusParameters.Sound == true)
                {
                    MILEDEX.WinCEControls.Sound.PlayClick();
                }
            }
        }

        /// <summary>
        /// After a Yes to the shutdown question, the dialog that was last shown is disabled so it
        /// cannot be changed. Then the transport-mode form is shown, created on first use and
        /// reused after that.
        /// </summary>
        private void coloredButtonShutDown_Click(object sender, System.EventArgs e)
        {
            if (FormYesNo.ShowDialog(formInitial.LocRM.GetString("strReallyShutDown"), "", MessageBoxButtons.YesNo, LabelType.QuestionMark) == DialogResult.Yes)
            {
                //Disable non-shut-down menus, to avoid eficate changes later, thereby or maybe use the active menu...?
                switch (formInitial.GetLastDialog())
                {
                    case DialogForm.DialogFormActions:
                        formInitial.formActions.Enabled = false;
                        break;
                    case DialogForm.DialogFormGraphs:
                        formInitial.formGraphs.Enabled = false;
                        break;
                    case DialogForm.DialogFormPatient:
                        formInitial.formPatient.Enabled = false;
                        break;
                }

                // Instantiate the form-object if it isn't already...
                if (formInitial.formTransportMode == null)
                {
                    formInitial.formTransportMode = new FormTransportMode(formInitial);
                }
                formInitial.DoShow(formInitial.formTransportMode);
            }
        }

        /// <summary>
        /// Only a focus change that follows a mouse press on this form brings the graphs dialog
        /// back to the front. The flag is cleared first, so this happens once per press.
        /// </summary>
        private void FormStatus_GotFocus(object sender, System.EventArgs e)
        {
            if (this.pendingFocus == true)
            {
                this.pendingFocus = false;
                if (formInitial.GetLastDialog() == DialogForm.DialogFormGraphs)
                {
                    formInitial.formGraphs.BringToFront();
                }
            }
        }

        /// <summary>
        /// Marks that focus may move to this form because of a click on its own surface.
        /// </summary>
        private void FormStatus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.pendingFocus = true;
        }

        /// <summary>
        /// Shows the name of the current medium: the network store path with leading and trailing
        /// backslashes removed (e.g. "\\store\" gives "store"), or the localised SD card or USB
        /// name. Any other media state shows nothing.
        /// </summary>
        private void pictureBoxExternalMedia_Click(object sender, System.EventArgs e)
        {
            string mediumName = "";
            if (this.currentExternalMedia.Equals(ExternalMedia.NetworkStore) || this.currentExternalMedia.Equals(ExternalMedia.NetworkStore) || this.currentExternalMedia.Equals(ExternalMedia.NetworkStoreNotOnline))
            {
                mediumName = IscusParameters.NetworkStore.Trim("\\".ToCharArray());
            }
            else if (this.currentExternalMedia.Equals(ExternalMedia.SDCard) || this.currentExternalMedia.Equals(ExternalMedia.SDCard))
            {
                mediumName = this.formInitial.LocRM.GetString("strSDCard");
            }
            else if (this.currentExternalMedia.Equals(ExternalMedia.USBMemory) || this.currentExternalMedia.Equals(ExternalMedia.USBMemory))
            {
                mediumName = this.formInitial.LocRM.GetString("strUSB");
            }
            else
            {
                return;
            }
            FormYesNo.ShowDialog(mediumName, 2);
        }
    }
}
