/*
 * Drives a patient screen with three stacked time graphs, each fed by an analyte combo and a
 * catheter combo, and builds text reports of the same measurements. A combo change goes through
 * cboxAnalyteChange or a catheter handler to SetGraphs, then SetGraph, Fixceg and SetXProperties,
 * which give all three graphs one shared start, end and scroll range. Per-position selections live
 * in LastSettings.Position and reach storage through formPatient.WriteSettings unless
 * inhibitWriteSettings is set. Reports merge up to three series into time rows with
 * FindFirstInTime and go to FormPrint, to files or to the printer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using MILEDEX.Data;
using MILEDEX.Common.GUI;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.OSAccess;
using MILEDEX.Common.GUI.Enums;
using MILEDEX.Printer.XE_50;
using MILEDEX.SeriesBase;
using MILEDEX.WinCEControls;
using MILEDEX.Common;


using MILEDEX;
using MILEDEX.ViewLibrary.Enumerations;
namespace MILEDEX.UserGUI
{
    /// <summary>
    /// Summary description for FormGraphs.
    /// </summary>
    public class FormGraphs : FormWithTryAction, IForscusForms
    {
        /// <summary>
        /// The three graph panes; ceGraphics1 also serves as the reference whose StartDateTime,
        /// xAxis interval and theTimeScrollBar other methods read on behalf of all three.
        /// </summary>
        private CEGraphics ceGraphics1;
        private CEGraphics ceGraphics2;
        private CEGraphics ceGraphics3;
        public ColoredButton coloredButtonPrintAll;
        public ColoredButton coloredButtonAnalyze;
        private ImageList imageList1;
        
        /// <summary>
        /// Host form; gives access to the other forms, the view controller, localized strings
        /// through LocRM and DoShow for switching screens.
        /// </summary>
        public FormInitial formInitial;
        public ColoredButton coloredButtonPatient;
        public ColoredButton coloredButtonActions;
        public FormForscusVials formForscusVials;

        /// <summary>
        /// Index of the last patient entry accepted by cboxGraphPatients_SelectedIndexChanged, or
        /// -1 before any; used to ignore reselection and to jump back when an entry with no patient
        /// text is picked.
        /// </summary>
        private int _LastSelectedIndex = -1;

        public int LastSelectedIndex {
          get { return _LastSelectedIndex; }
          set { _LastSelectedIndex = value; }
        }

        /// <summary>
        /// Report window stored by PrintToForm; InvokedPrint and the report headers read these
        /// fields rather than taking the window again.
        /// </summary>
        public DateTime startTime;
        public DateTime stopTime;
        /// <summary>
        /// True while InvokedPrint is sending to the printer; PrintToForm does nothing while it is
        /// set.
        /// </summary>
        public bool isPrinting;
        /// <summary>
        /// Result of the last PrintToPrinter run; left unchanged when the printer is not ready.
        /// </summary>
        public bool printingOK;
        /// <summary>
        /// When true, SetGraphs and SetAllGraphs skip formPatient.WriteSettings; batch callers set
        /// it, make many changes, clear it and write once.
        /// </summary>
        public bool inhibitWriteSettings = false;

        TransparentLabel valueDisplay1;
        TransparentLabel valueDisplay2;
        TransparentLabel valueDisplay3;
        private System.Windows.Forms.Timer timer1;
        public ColoredButton btnEvent;
        /// <summary>
        /// One-shot guard: when set, the next cboxAnalyteChange call only clears it, so a
        /// programmatic combo change neither saves nor redraws.
        /// </summary>
        private bool NoOnChange = false;
        private ColoredButton btnScrollEnd;
        /// <summary>
        /// Refresh interval taken from the x axis by SetXProperties; the initial value is one
        /// minute.
        /// </summary>
        public TimeSpan scrollInterval = new TimeSpan(0, 1, 0);
        private ColoredButton btnScrollStart;
        public FormEvents frmEvents;
        public MILEDEX.WinCEControls.ComboboxOwnerDrawn cboxGraphPatients;
        private TransparentLabel transparentLabelNotes;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ColoredButton btnNotes;
        private ColoredButton btn12hInterval;
        private ColoredButton btn24hInterval;
        private ColoredButton btn48hInterval;
        public MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxAnalyteGraph1;
        public MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxCatheterGraph1;
        public MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxAnalyteGraph2;
        public MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxCatheterGraph2;
        public MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxAnalyteGraph3;
        public MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxCatheterGraph3;
        /// <summary>
        /// Shared scroll bar for the three graphs; after SetXProperties one unit is one minute of
        /// the x range.
        /// </summary>
        private MyTimeScrollBar timeScrollBar1;
        public FormMDPoints frmMDPoints;
        private Panel pnlHideButtons;
        public FormPrint formPrint;

        /// <summary>
        /// Wires the graphs' touch and axis events and the popup clicks, then gives all three
        /// graphs a provisional 24-hour grid over the eight days starting today until the first
        /// SetXProperties replaces it.
        /// </summary>
        public FormGraphs(FormInitial f)
        {
            InitializeComponent();
            ceGraphics1.OnTouch += new MILEDEX.WinCEControls.OnTouchDelegate(ceGraphics1_OnTouch);
            ceGraphics2.OnTouch += new MILEDEX.WinCEControls.OnTouchDelegate(ceGraphics2_OnTouch);
            ceGraphics3.OnTouch += new MILEDEX.WinCEControls.OnTouchDelegate(ceGraphics3_OnTouch);
            ceGraphics1.OnTouchYAxis += new MILEDEX.WinCEControls.OnTouchYAxisDelegate(ceGraphics1_OnTouchYAxis);
            ceGraphics2.OnTouchYAxis += new MILEDEX.WinCEControls.OnTouchYAxisDelegate(ceGraphics2_OnTouchYAxis);
            ceGraphics3.OnTouchYAxis += new MILEDEX.WinCEControls.OnTouchYAxisDelegate(ceGraphics3_OnTouchYAxis);
            ceGraphics1.OnTouchXAxis += new OnTouchXAxisDelegate(ceGraphics1_OnTouchXAxis);
            ceGraphics2.OnTouchXAxis += new OnTouchXAxisDelegate(ceGraphics2_OnTouchXAxis);
            ceGraphics3.OnTouchXAxis += new OnTouchXAxisDelegate(ceGraphics3_OnTouchXAxis);
            valueDisplay1.Click += new EventHandler(valueDisplay1_Click);
            valueDisplay2.Click += new EventHandler(valueDisplay2_Click);
            valueDisplay3.Click += new EventHandler(valueDisplay3_Click);

            formInitial = f;
            // The vials form is created once here and reused by DoAnalyse and OnShowForm.
            formForscusVials = new FormForscusVials(f);
            DateTime now;
            DateTime tomorrow;
            now = DateTime.Today;
            tomorrow = now.AddDays(1);
            ceGraphics1.SetXInterval(now, XIntervalEnum.hours24);
            ceGraphics2.SetXInterval(now, XIntervalEnum.hours24);
            ceGraphics3.SetXInterval(now, XIntervalEnum.hours24);
            // The provisional range is eight days, not one: today 00:00 up to the same time eight
            // days later.
            tomorrow = now.AddDays(8);
            ceGraphics1.SetXRange(now, tomorrow);
            ceGraphics2.SetXRange(now, tomorrow);
            ceGraphics3.SetXRange(now, tomorrow);

            ceGraphics1.ShowDate = true;
            ceGraphics3.ShowTime = true;

            // Provisional scroll range in hour steps: eight days are 192 hours, so the positions
            // run 0 to 191; LargeChange 24 is one day and SmallChange one hour. SetXProperties
            // later switches to minute steps.
            timeScrollBar1.Maximum = 191;
            timeScrollBar1.Minimum = 0;
            timeScrollBar1.LargeChange = 24;
            timeScrollBar1.SmallChange = 1;
            timeScrollBar1.Value = 191;
            // Graphs 2 and 3 take graph 1's size so the three panes line up on one time scale.
            ceGraphics1.Size = ceGraphics1.Size;
            ceGraphics2.Size = ceGraphics1.Size;
            ceGraphics3.Size = ceGraphics1.Size;
            timeScrollBar1.AddGraph(ceGraphics1);
            timeScrollBar1.AddGraph(ceGraphics2);
            timeScrollBar1.AddGraph(ceGraphics3);
            // Value is set again after the graphs are attached so the position is applied with all
            // three graphs registered.
            timeScrollBar1.Value = 191;

            // Any time scroll reported through graph 1's scroll bar closes the value popups of all
            // three graphs.
            this.ceGraphics1.theTimeScrollBar.OnTimeScroll += new MILEDEX.WinCEControls.MyOnTimeScrollDelegate(theTimeScrollBar_OnTimeScroll);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGraphs));
            this.coloredButtonPatient = new MILEDEX.WinCEControls.ColoredButton();
            this.btnEvent = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonAnalyze = new MILEDEX.WinCEControls.ColoredButton();
            this.coloredButtonPrintAll = new MILEDEX.WinCEControls.ColoredButton();
            this.cboxGraphPatients = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.coloredButtonActions = new MILEDEX.WinCEControls.ColoredButton();
            this.ceGraphics1 = new MILEDEX.WinCEControls.CEGraphics();
            this.valueDisplay1 = new MILEDEX.WinCEControls.TransparentLabel();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.ceGraphics2 = new MILEDEX.WinCEControls.CEGraphics();
            this.valueDisplay2 = new MILEDEX.WinCEControls.TransparentLabel();
            this.ceGraphics3 = new MILEDEX.WinCEControls.CEGraphics();
            this.valueDisplay3 = new MILEDEX.WinCEControls.TransparentLabel();
            this.timer1 = new System.Windows.Forms.Timer();
            this.btnScrollEnd = new MILEDEX.WinCEControls.ColoredButton();
            this.btnScrollStart = new MILEDEX.WinCEControls.ColoredButton();
            this.transparentLabelNotes = new MILEDEX.WinCEControls.TransparentLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnNotes = new MILEDEX.WinCEControls.ColoredButton();
            this.btn12hInterval = new MILEDEX.WinCEControls.ColoredButton();
            this.btn24hInterval = new MILEDEX.WinCEControls.ColoredButton();
            this.btn48hInterval = new MILEDEX.WinCEControls.ColoredButton();
            this.comboBoxAnalyteGraph1 = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.comboBoxCatheterGraph1 = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.comboBoxAnalyteGraph2 = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.comboBoxCatheterGraph2 = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.comboBoxAnalyteGraph3 = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.comboBoxCatheterGraph3 = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
            this.timeScrollBar1 = new MILEDEX.WinCEControls.MyTimeScrollBar();
            this.pnlHideButtons = new System.Windows.Forms.Panel();
            this.ceGraphics1.SuspendLayout();
            this.ceGraphics2.SuspendLayout();
            this.ceGraphics3.SuspendLayout();
            this.SuspendLayout();
            // 
            // coloredButtonPatient
            // 
            resources.ApplyResources(this.coloredButtonPatient, "coloredButtonPatient");
            this.coloredButtonPatient.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.coloredButtonPatient.BackColorControl = null;
            this.coloredButtonPatient.Blink = 0;
            this.coloredButtonPatient.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonPatient.LastControl = null;
            this.coloredButtonPatient.MultipleLines = false;
            this.coloredButtonPatient.Name = "coloredButtonPatient";
            this.coloredButtonPatient.NextControl = this.btnEvent;
            this.coloredButtonPatient.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPatient.NormalImage")));
            this.coloredButtonPatient.PressedImage = null;
            this.coloredButtonPatient.RepeatKey = false;
            this.coloredButtonPatient.Transparent = false;
            this.coloredButtonPatient.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPatient.Click += new System.EventHandler(this.coloredButtonPatient_Click);
            // 
            // btnEvent
            // 
            resources.ApplyResources(this.btnEvent, "btnEvent");
            this.btnEvent.BackColorControl = null;
            this.btnEvent.Blink = 0;
            this.btnEvent.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.btnEvent.LastControl = null;
            this.btnEvent.MultipleLines = false;
            this.btnEvent.Name = "btnEvent";
            this.btnEvent.NextControl = this.coloredButtonAnalyze;
            this.btnEvent.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnEvent.NormalImage")));
            this.btnEvent.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnEvent.PressedImage")));
            this.btnEvent.RepeatKey = false;
            this.btnEvent.Transparent = true;
            this.btnEvent.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnEvent.Click += new System.EventHandler(this.btnEvent_Click);
            // 
            // coloredButtonAnalyze
            // 
            resources.ApplyResources(this.coloredButtonAnalyze, "coloredButtonAnalyze");
            this.coloredButtonAnalyze.BackColorControl = null;
            this.coloredButtonAnalyze.Blink = 0;
            this.coloredButtonAnalyze.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.coloredButtonAnalyze.LastControl = null;
            this.coloredButtonAnalyze.MultipleLines = false;
            this.coloredButtonAnalyze.Name = "coloredButtonAnalyze";
            this.coloredButtonAnalyze.NextControl = this.coloredButtonPrintAll;
            this.coloredButtonAnalyze.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonAnalyze.NormalImage")));
            this.coloredButtonAnalyze.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonAnalyze.PressedImage")));
            this.coloredButtonAnalyze.RepeatKey = false;
            this.coloredButtonAnalyze.Transparent = true;
            this.coloredButtonAnalyze.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonAnalyze.Click += new System.EventHandler(this.ForscusAnalyzeClick);
            // 
            // coloredButtonPrintAll
            // 

            resources.ApplyResources(this.coloredButtonPrintAll, "coloredButtonPrintAll");
            this.coloredButtonPrintAll.BackColorControl = null;
            this.coloredButtonPrintAll.Blink = 0;
            this.coloredButtonPrintAll.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.coloredButtonPrintAll.LastControl = null;
            this.coloredButtonPrintAll.MultipleLines = false;
            this.coloredButtonPrintAll.Name = "coloredButtonPrintAll";
            this.coloredButtonPrintAll.NextControl = null;
            this.coloredButtonPrintAll.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrintAll.NormalImage")));
            this.coloredButtonPrintAll.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrintAll.PressedImage")));
            this.coloredButtonPrintAll.RepeatKey = false;
            this.coloredButtonPrintAll.Transparent = true;
            this.coloredButtonPrintAll.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonPrintAll.Click += new System.EventHandler(this.coloredButtonPrintAll_Click);
            // 
            // cboxGraphPatients
            // 
            resources.ApplyResources(this.cboxGraphPatients, "cboxGraphPatients");
            this.cboxGraphPatients.AutoSize = false;
            this.cboxGraphPatients.BackColor = System.Drawing.Color.White;
            this.cboxGraphPatients.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cboxGraphPatients.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
            this.cboxGraphPatients.MaxShownItems = 8;
            this.cboxGraphPatients.Name = "cboxGraphPatients";
            this.cboxGraphPatients.SelectedIndex = -1;
            this.cboxGraphPatients.ShowingItems = false;
            this.cboxGraphPatients.Silent = false;
            this.cboxGraphPatients.SelectedIndexChanged += new System.EventHandler(this.cboxGraphPatients_SelectedIndexChanged);
            // 
            // coloredButtonActions
            // 
            resources.ApplyResources(this.coloredButtonActions, "coloredButtonActions");
            this.coloredButtonActions.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.coloredButtonActions.BackColorControl = null;
            this.coloredButtonActions.Blink = 0;
            this.coloredButtonActions.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
            this.coloredButtonActions.LastControl = null;
            this.coloredButtonActions.MultipleLines = false;
            this.coloredButtonActions.Name = "coloredButtonActions";
            this.coloredButtonActions.NextControl = this.coloredButtonPatient;
            this.coloredButtonActions.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonActions.NormalImage")));
            this.coloredButtonActions.PressedImage = null;
            this.coloredButtonActions.RepeatKey = false;
            this.coloredButtonActions.Transparent = false;
            this.coloredButtonActions.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonActions.Click += new System.EventHandler(this.coloredButtonActions_Click);
            // 
            // ceGraphics1
            // 
            resources.ApplyResources(this.ceGraphics1, "ceGraphics1");
            this.ceGraphics1.AutoZero = false;
            this.ceGraphics1.BackColor = System.Drawing.Color.White;
            this.ceGraphics1.Controls.Add(this.valueDisplay1);
            this.ceGraphics1.EndDateTime = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.ceGraphics1.FadingTrend = 0;
            this.ceGraphics1.FadingValue = 0;
            this.ceGraphics1.FutureBorderColor = System.Drawing.Color.Red;
            this.ceGraphics1.Name = "ceGraphics1";
            this.ceGraphics1.NrOfDecimals = 1;
            this.ceGraphics1.RedScale = false;
            this.ceGraphics1.ShowDate = true;
            this.ceGraphics1.ShowTime = true;
            this.ceGraphics1.StartDateTime = new System.DateTime(((System.Int64)(0)));
            this.ceGraphics1.theLabel = ">999.9";
            this.ceGraphics1.theTimeScrollBar = null;
            this.ceGraphics1.theXYSeries = null;
            this.ceGraphics1.TrendImages = this.imageList1;
            this.ceGraphics1.Unit = "mg/dL";
            this.ceGraphics1.XMax = 100F;
            this.ceGraphics1.XMin = 0F;
            this.ceGraphics1.XText = null;
            this.ceGraphics1.YMax = 100F;
            this.ceGraphics1.YMin = 0F;
            this.ceGraphics1.YText = null;
            this.ceGraphics1.GotFocus += new System.EventHandler(this.ceGraphics1_GotFocus);
            // 
            // valueDisplay1
            // 
            resources.ApplyResources(this.valueDisplay1, "valueDisplay1");
            this.valueDisplay1.AutoSize = true;
            this.valueDisplay1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
            this.valueDisplay1.Blink = 0;
            this.valueDisplay1.FrameColor = System.Drawing.Color.Black;
            this.valueDisplay1.Framed = true;
            this.valueDisplay1.Name = "valueDisplay1";
            this.valueDisplay1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.valueDisplay1.Transparent = false;
            // 
            // imageList1
            // 
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            // 
            // ceGraphics2
            // 
            resources.ApplyResources(this.ceGraphics2, "ceGraphics2");
            this.ceGraphics2.AutoZero = false;
            this.ceGraphics2.BackColor = System.Drawing.Color.White;
            this.ceGraphics2.Controls.Add(this.valueDisplay2);
            this.ceGraphics2.EndDateTime = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.ceGraphics2.FadingTrend = 0;
            this.ceGraphics2.FadingValue = 0;
            this.ceGraphics2.FutureBorderColor = System.Drawing.Color.Red;
            this.ceGraphics2.Name = "ceGraphics2";
            this.ceGraphics2.NrOfDecimals = 1;
            this.ceGraphics2.RedScale = false;
            this.ceGraphics2.ShowDate = true;
            this.ceGraphics2.ShowTime = true;
            this.ceGraphics2.StartDateTime = new System.DateTime(((System.Int64)(0)));
            this.ceGraphics2.theLabel = ">999.9";
            this.ceGraphics2.theTimeScrollBar = null;
            this.ceGraphics2.theXYSeries = null;
            this.ceGraphics2.TrendImages = this.imageList1;
            this.ceGraphics2.Unit = "uM";
            this.ceGraphics2.XMax = 100F;
            this.ceGraphics2.XMin = 0F;
            this.ceGraphics2.XText = null;
            this.ceGraphics2.YMax = 100F;
            this.ceGraphics2.YMin = 0F;
            this.ceGraphics2.YText = null;
            // 
            // valueDisplay2
            // 
            resources.ApplyResources(this.valueDisplay2, "valueDisplay2");
            this.valueDisplay2.AutoSize = true;
            this.valueDisplay2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
            this.valueDisplay2.Blink = 0;
            this.valueDisplay2.FrameColor = System.Drawing.Color.Black;
            this.valueDisplay2.Framed = true;
            this.valueDisplay2.Name = "valueDisplay2";
            this.valueDisplay2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.valueDisplay2.Transparent = false;
            // 
            // ceGraphics3
            // 
            resources.ApplyResources(this.ceGraphics3, "ceGraphics3");
            this.ceGraphics3.AutoZero = false;
            this.ceGraphics3.BackColor = System.Drawing.Color.White;
            this.ceGraphics3.Controls.Add(this.valueDisplay3);
            this.ceGraphics3.EndDateTime = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.ceGraphics3.FadingTrend = 0;
            this.ceGraphics3.FadingValue = 0;
            this.ceGraphics3.FutureBorderColor = System.Drawing.Color.Red;
            this.ceGraphics3.Name = "ceGraphics3";
            this.ceGraphics3.NrOfDecimals = 1;
            this.ceGraphics3.RedScale = false;
            this.ceGraphics3.ShowDate = true;
            this.ceGraphics3.ShowTime = true;
            this.ceGraphics3.StartDateTime = new System.DateTime(((System.Int64)(0)));
            this.ceGraphics3.theLabel = ">999.9";
            this.ceGraphics3.theTimeScrollBar = null;
            this.ceGraphics3.theXYSeries = null;
            this.ceGraphics3.TrendImages = this.imageList1;
            this.ceGraphics3.Unit = "mM";
            this.ceGraphics3.XMax = 100F;
            this.ceGraphics3.XMin = 0F;
            this.ceGraphics3.XText = null;
            this.ceGraphics3.YMax = 100F;
            this.ceGraphics3.YMin = 0F;
            this.ceGraphics3.YText = null;
            this.ceGraphics3.GotFocus += new System.EventHandler(this.ceGraphics3_GotFocus);
            // 
            // valueDisplay3
            // 
            resources.ApplyResources(this.valueDisplay3, "valueDisplay3");
            this.valueDisplay3.AutoSize = true;
            this.valueDisplay3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
            this.valueDisplay3.Blink = 0;
            this.valueDisplay3.FrameColor = System.Drawing.Color.Black;
            this.valueDisplay3.Framed = true;
            this.valueDisplay3.Name = "valueDisplay3";
            this.valueDisplay3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.valueDisplay3.Transparent = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnScrollEnd
            // 
            resources.ApplyResources(this.btnScrollEnd, "btnScrollEnd");
            this.btnScrollEnd.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.btnScrollEnd.BackColorControl = null;
            this.btnScrollEnd.Blink = 0;
            this.btnScrollEnd.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.btnScrollEnd.LastControl = null;
            this.btnScrollEnd.MultipleLines = false;
            this.btnScrollEnd.Name = "btnScrollEnd";
            this.btnScrollEnd.NextControl = null;
            this.btnScrollEnd.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnScrollEnd.NormalImage")));
            this.btnScrollEnd.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnScrollEnd.PressedImage")));
            this.btnScrollEnd.RepeatKey = false;
            this.btnScrollEnd.Transparent = false;
            this.btnScrollEnd.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnScrollEnd.Click += new System.EventHandler(this.btnScrollEnd_Click);
            // 
            // btnScrollStart
            // 
            resources.ApplyResources(this.btnScrollStart, "btnScrollStart");
            this.btnScrollStart.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this.btnScrollStart.BackColorControl = null;
            this.btnScrollStart.Blink = 0;
            this.btnScrollStart.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.btnScrollStart.LastControl = null;
            this.btnScrollStart.MultipleLines = false;
            this.btnScrollStart.Name = "btnScrollStart";
            this.btnScrollStart.NextControl = null;
            this.btnScrollStart.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnScrollStart.NormalImage")));
            this.btnScrollStart.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnScrollStart.PressedImage")));
            this.btnScrollStart.RepeatKey = false;
            this.btnScrollStart.Transparent = false;
            this.btnScrollStart.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnScrollStart.Click += new System.EventHandler(this.btnScrollStart_Click);
            // 
            // transparentLabelNotes
            // 
            resources.ApplyResources(this.transparentLabelNotes, "transparentLabelNotes");
            this.transparentLabelNotes.AutoSize = false;
            this.transparentLabelNotes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
            this.transparentLabelNotes.Blink = 0;
            this.transparentLabelNotes.FrameColor = System.Drawing.Color.Black;
            this.transparentLabelNotes.Framed = false;
            this.transparentLabelNotes.Name = "transparentLabelNotes";
            this.transparentLabelNotes.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabelNotes.Transparent = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            // 
            // btnNotes
            // 
            resources.ApplyResources(this.btnNotes, "btnNotes");
            this.btnNotes.BackColorControl = null;
            this.btnNotes.Blink = 0;
            this.btnNotes.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.btnNotes.LastControl = null;
            this.btnNotes.MultipleLines = false;
            this.btnNotes.Name = "btnNotes";
            this.btnNotes.NextControl = null;
            this.btnNotes.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnNotes.NormalImage")));
            this.btnNotes.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnNotes.PressedImage")));
            this.btnNotes.RepeatKey = false;
            this.btnNotes.Transparent = true;
            this.btnNotes.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btnNotes.Click += new System.EventHandler(this.btnNotes_Click);
            // 
            // btn12hInterval
            // 
            resources.ApplyResources(this.btn12hInterval, "btn12hInterval");
            this.btn12hInterval.BackColorControl = null;
            this.btn12hInterval.Blink = 0;
            this.btn12hInterval.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.btn12hInterval.LastControl = null;
            this.btn12hInterval.MultipleLines = false;
            this.btn12hInterval.Name = "btn12hInterval";
            this.btn12hInterval.NextControl = null;
            this.btn12hInterval.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn12hInterval.NormalImage")));
            this.btn12hInterval.PressedImage = ((System.Drawing.Image)(resources.GetObject("btn12hInterval.PressedImage")));
            this.btn12hInterval.RepeatKey = false;
            this.btn12hInterval.Transparent = true;
            this.btn12hInterval.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btn12hInterval.Click += new System.EventHandler(this.btn12hInterval_Click);
            // 
            // btn24hInterval
            // 
            resources.ApplyResources(this.btn24hInterval, "btn24hInterval");
            this.btn24hInterval.BackColorControl = null;
            this.btn24hInterval.Blink = 0;
            this.btn24hInterval.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.btn24hInterval.LastControl = null;
            this.btn24hInterval.MultipleLines = false;
            this.btn24hInterval.Name = "btn24hInterval";
            this.btn24hInterval.NextControl = null;
            this.btn24hInterval.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn24hInterval.NormalImage")));
            this.btn24hInterval.PressedImage = ((System.Drawing.Image)(resources.GetObject("btn24hInterval.PressedImage")));
            this.btn24hInterval.RepeatKey = false;
            this.btn24hInterval.Transparent = true;
            this.btn24hInterval.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btn24hInterval.Click += new System.EventHandler(this.btn24hInterval_Click);
            // 
            // btn48hInterval
            // 
            resources.ApplyResources(this.btn48hInterval, "btn48hInterval");
            this.btn48hInterval.BackColorControl = null;

            this.btn48hInterval.Blink = 0;
            this.btn48hInterval.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.btn48hInterval.LastControl = null;
            this.btn48hInterval.MultipleLines = false;
            this.btn48hInterval.Name = "btn48hInterval";
            this.btn48hInterval.NextControl = null;
            this.btn48hInterval.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn48hInterval.NormalImage")));
            this.btn48hInterval.PressedImage = ((System.Drawing.Image)(resources.GetObject("btn48hInterval.PressedImage")));
            this.btn48hInterval.RepeatKey = false;
            this.btn48hInterval.Transparent = true;
            this.btn48hInterval.Type = MILEDEX.WinCEControls.KeyType.None;
            this.btn48hInterval.Click += new System.EventHandler(this.btn48hInterval_Click);
            // 
            // comboBoxAnalyteGraph1
            // 
            resources.ApplyResources(this.comboBoxAnalyteGraph1, "comboBoxAnalyteGraph1");
            this.comboBoxAnalyteGraph1.AutoSize = true;
            this.comboBoxAnalyteGraph1.BackColor = System.Drawing.Color.White;
            this.comboBoxAnalyteGraph1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxAnalyteGraph1.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxAnalyteGraph1.MaxShownItems = 8;
            this.comboBoxAnalyteGraph1.Name = "comboBoxAnalyteGraph1";
            this.comboBoxAnalyteGraph1.SelectedIndex = -1;
            this.comboBoxAnalyteGraph1.ShowingItems = false;
            this.comboBoxAnalyteGraph1.Silent = false;
            this.comboBoxAnalyteGraph1.GotFocus += new System.EventHandler(this.comboBoxAnalyteGraph1_GotFocus);
            this.comboBoxAnalyteGraph1.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalyteGraph1_SelectedIndexChanged);
            // 
            // comboBoxCatheterGraph1
            // 
            resources.ApplyResources(this.comboBoxCatheterGraph1, "comboBoxCatheterGraph1");
            this.comboBoxCatheterGraph1.AutoSize = true;
            this.comboBoxCatheterGraph1.BackColor = System.Drawing.Color.White;
            this.comboBoxCatheterGraph1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxCatheterGraph1.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxCatheterGraph1.MaxShownItems = 8;
            this.comboBoxCatheterGraph1.Name = "comboBoxCatheterGraph1";
            this.comboBoxCatheterGraph1.SelectedIndex = -1;
            this.comboBoxCatheterGraph1.ShowingItems = false;
            this.comboBoxCatheterGraph1.Silent = false;
            this.comboBoxCatheterGraph1.SelectedIndexChanged += new System.EventHandler(this.comboBoxCatheterGraph1_SelectedIndexChanged);
            // 
            // comboBoxAnalyteGraph2
            // 
            resources.ApplyResources(this.comboBoxAnalyteGraph2, "comboBoxAnalyteGraph2");
            this.comboBoxAnalyteGraph2.AutoSize = true;
            this.comboBoxAnalyteGraph2.BackColor = System.Drawing.Color.White;
            this.comboBoxAnalyteGraph2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxAnalyteGraph2.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxAnalyteGraph2.MaxShownItems = 8;
            this.comboBoxAnalyteGraph2.Name = "comboBoxAnalyteGraph2";
            this.comboBoxAnalyteGraph2.SelectedIndex = -1;
            this.comboBoxAnalyteGraph2.ShowingItems = false;
            this.comboBoxAnalyteGraph2.Silent = false;
            this.comboBoxAnalyteGraph2.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalyteGraph2_SelectedIndexChanged);
            // 
            // comboBoxCatheterGraph2
            // 
            resources.ApplyResources(this.comboBoxCatheterGraph2, "comboBoxCatheterGraph2");
            this.comboBoxCatheterGraph2.AutoSize = true;
            this.comboBoxCatheterGraph2.BackColor = System.Drawing.Color.White;
            this.comboBoxCatheterGraph2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxCatheterGraph2.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxCatheterGraph2.MaxShownItems = 8;
            this.comboBoxCatheterGraph2.Name = "comboBoxCatheterGraph2";
            this.comboBoxCatheterGraph2.SelectedIndex = -1;
            this.comboBoxCatheterGraph2.ShowingItems = false;
            this.comboBoxCatheterGraph2.Silent = false;
            this.comboBoxCatheterGraph2.SelectedIndexChanged += new System.EventHandler(this.comboBoxCatheterGraph2_SelectedIndexChanged);
            // 
            // comboBoxAnalyteGraph3
            // 
            resources.ApplyResources(this.comboBoxAnalyteGraph3, "comboBoxAnalyteGraph3");
            this.comboBoxAnalyteGraph3.AutoSize = true;
            this.comboBoxAnalyteGraph3.BackColor = System.Drawing.Color.White;
            this.comboBoxAnalyteGraph3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxAnalyteGraph3.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxAnalyteGraph3.MaxShownItems = 8;
            this.comboBoxAnalyteGraph3.Name = "comboBoxAnalyteGraph3";
            this.comboBoxAnalyteGraph3.SelectedIndex = -1;
            this.comboBoxAnalyteGraph3.ShowingItems = false;
            this.comboBoxAnalyteGraph3.Silent = false;
            this.comboBoxAnalyteGraph3.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalyteGraph3_SelectedIndexChanged);
            // 
            // comboBoxCatheterGraph3
            // 
            resources.ApplyResources(this.comboBoxCatheterGraph3, "comboBoxCatheterGraph3");
            this.comboBoxCatheterGraph3.AutoSize = true;
            this.comboBoxCatheterGraph3.BackColor = System.Drawing.Color.White;
            this.comboBoxCatheterGraph3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.comboBoxCatheterGraph3.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
            this.comboBoxCatheterGraph3.MaxShownItems = 8;
            this.comboBoxCatheterGraph3.Name = "comboBoxCatheterGraph3";
            this.comboBoxCatheterGraph3.SelectedIndex = -1;
            this.comboBoxCatheterGraph3.ShowingItems = false;
            this.comboBoxCatheterGraph3.Silent = false;
            this.comboBoxCatheterGraph3.SelectedIndexChanged += new System.EventHandler(this.comboBoxCatheterGraph3_SelectedIndexChanged);
            // 
            // timeScrollBar1
            // 
            resources.ApplyResources(this.timeScrollBar1, "timeScrollBar1");
            this.timeScrollBar1.DelayBeforeAutomaticScroll = 60;
            this.timeScrollBar1.LabelXEnd = null;
            this.timeScrollBar1.LabelXNow = null;
            this.timeScrollBar1.LabelXStart = null;
            this.timeScrollBar1.LargeChange = 2;
            this.timeScrollBar1.Maximum = 100;
            this.timeScrollBar1.Minimum = 0;
            this.timeScrollBar1.Name = "timeScrollBar1";
            this.timeScrollBar1.Silent = false;
            this.timeScrollBar1.SmallChange = 1;
            this.timeScrollBar1.Value = 100;
            // 
            // pnlHideButtons
            // 
            resources.ApplyResources(this.pnlHideButtons, "pnlHideButtons");
            this.pnlHideButtons.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.pnlHideButtons.Name = "pnlHideButtons";
            // 
            // FormGraphs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.ControlBox = false;
            this.Controls.Add(this.comboBoxCatheterGraph1);
            this.Controls.Add(this.comboBoxAnalyteGraph1);
            this.Controls.Add(this.ceGraphics1);
            this.Controls.Add(this.timeScrollBar1);
            this.Controls.Add(this.comboBoxCatheterGraph3);
            this.Controls.Add(this.comboBoxAnalyteGraph3);
            this.Controls.Add(this.comboBoxCatheterGraph2);
            this.Controls.Add(this.comboBoxAnalyteGraph2);
            this.Controls.Add(this.btn48hInterval);
            this.Controls.Add(this.btn24hInterval);
            this.Controls.Add(this.btn12hInterval);
            this.Controls.Add(this.cboxGraphPatients);
            this.Controls.Add(this.btnNotes);
            this.Controls.Add(this.btnScrollStart);
            this.Controls.Add(this.btnScrollEnd);
            this.Controls.Add(this.btnEvent);
            this.Controls.Add(this.ceGraphics3);
            this.Controls.Add(this.coloredButtonAnalyze);
            this.Controls.Add(this.coloredButtonPrintAll);
            this.Controls.Add(this.coloredButtonPatient);
            this.Controls.Add(this.coloredButtonActions);
            this.Controls.Add(this.ceGraphics2);
            this.Controls.Add(this.transparentLabelNotes);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pnlHideButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGraphs";
            this.Load += new System.EventHandler(this.FormGraphs_Load);
            this.LostFocus += new System.EventHandler(this.FormGraphs_LostFocus);
            this.GotFocus += new System.EventHandler(this.FormGraphs_GotFocus);
            this.Click += new System.EventHandler(this.FormGraphs_Click);
            this.ceGraphics1.ResumeLayout(false);
            this.ceGraphics2.ResumeLayout(false);
            this.ceGraphics3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Stores the new span on graph 1's axis only; SetXProperties takes the scroll bar's
        /// LargeChange from graph 1's span, so graph 1 is the one that counts here.
        /// </summary>
        public void SetTimeScale(XIntervalEnum xie)
        {
            // Does nothing until graph 1 has an x axis; no settings are written because
            // saveSettings is false.
            if (ceGraphics1 != null && ceGraphics1.xAxis != null)
            {
                ceGraphics1.xAxis.XInterval = xie;
                // The window and the scroll steps take the new span at the scroll bar's place.
                SetAllGraphs(false, false);
            }
        }

        private void coloredButtonActions_Click(object sender, EventArgs e)
        {
          formInitial.DoShow(formInitial.formActions);
        }

        /// <summary>
        /// Mutes key sounds while the patient form is brought up and then restores whatever silent
        /// state was there before.
        /// </summary>
        private void coloredButtonPatient_Click(object sender, System.EventArgs e)
        {
            bool oldSilentState = MILEDEX.WinCEControls.Sound.Silent;
            MILEDEX.WinCEControls.Sound.Silent = true;
            formInitial.DoShow(formInitial.formPatient);
            MILEDEX.WinCEControls.Sound.Silent = oldSilentState;
        }

        /// <summary>
        /// Fills the three analyte combos from the view controller's analyte list, each with the
        /// same entries.
        /// </summary>
        private void AddAllAnalytes()
        {
            AddAnalytes(comboBoxAnalyteGraph1);
            AddAnalytes(comboBoxAnalyteGraph2);
            AddAnalytes(comboBoxAnalyteGraph3);
        }
        
        /// <summary>
        /// Rebuilds catheter lists and restores the selected position's saved choices, then redraws
        /// all three graphs scrolled to the newest data. Each graph's StartDateTime is first set a
        /// day ahead so that, when SetXProperties takes the earliest start among the graphs, no
        /// stale start from a previous patient can pull the shared range earlier.
        /// </summary>
        public void Start(bool AddAnalytes)
		    {
          ceGraphics1.StartDateTime = DateTime.Now.AddDays(1);
          ceGraphics2.StartDateTime = ceGraphics1.StartDateTime;
		      ceGraphics3.StartDateTime = ceGraphics1.StartDateTime;

          // Analyte lists are refilled only when asked; the patient handler passes false and keeps
          // the existing entries.
          if (AddAnalytes)
          {
            AddAllAnalytes();
          }

          // An exception anywhere in the restore, such as indexing LastSettings.Position with -1
          // when no patient is selected, abandons the remaining restores, but the graphs are still
          // redrawn below.
          try
          {
            int n;
            // Position numbers are 1-based, so the combo index is shifted by one; with no patient
            // selected this passes 0 and FixOtherCombos returns at once.
            FixOtherCombos(cboxGraphPatients.SelectedIndex + 1);
             // Each loop selects the first entry whose text equals the stored choice; if no entry
             // matches, the combo keeps its current selection.
             for (n = 0; n < comboBoxAnalyteGraph1.Items.Count; n++)
          {
            if (comboBoxAnalyteGraph1.Items[n].ToString() == LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte1Selection)
            {
              comboBoxAnalyteGraph1.SelectedIndex = n;
              break;
            }
          }
          for (n = 0; n < comboBoxAnalyteGraph2.Items.Count; n++)
          {
            if (comboBoxAnalyteGraph2.Items[n].ToString() == LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte2Selection)
            {
              comboBoxAnalyteGraph2.SelectedIndex = n;
              break;
            }
          }
          for (n = 0; n < comboBoxAnalyteGraph3.Items.Count; n++)
          {
            if (comboBoxAnalyteGraph3.Items[n].ToString() == LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte3Selection)
            {
              comboBoxAnalyteGraph3.SelectedIndex = n;
              break;
            }
          }
          for (n = 0; n < comboBoxCatheterGraph1.Items.Count; n++)
          {
            if (comboBoxCatheterGraph1.Items[n].ToString() == LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter1Selection)
            {
              comboBoxCatheterGraph1.SelectedIndex = n;
              break;
            }
          }
          for (n = 0; n < comboBoxCatheterGraph2.Items.Count; n++)
          {
            if (comboBoxCatheterGraph2.Items[n].ToString() == LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter2Selection)
            {
              comboBoxCatheterGraph2.SelectedIndex = n;
              break;
            }
          }
          for (n = 0; n < comboBoxCatheterGraph3.Items.Count; n++)
          {
            if (comboBoxCatheterGraph3.Items[n].ToString() == LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter3Selection)
            {
              comboBoxCatheterGraph3.SelectedIndex = n;
              break;
            }
          }
          }
          catch { }
		

		      // Redraws all graphs, jumps to the latest data and saves settings, unless the caller
		      // has set inhibitWriteSettings.
		      SetAllGraphs(true, true);

    }

		/// <summary>
		/// Redraws graphs 1 to 3 without saving each time, then writes settings at most once;
		/// scrollToLast is passed through to every graph.
		/// </summary>
		public void SetAllGraphs(bool saveSettings, bool scrollToLast)
    {
		  for(int n = 1; n < 4; n++) SetGraphs(n, false, scrollToLast);		
      if (!inhibitWriteSettings)
        if (saveSettings )
          formInitial.formPatient.WriteSettings(false);
		}

    /// <summary>
    /// Keeps no user y-scale: keepEndValue is false, so the y range comes from the catheter
    /// parameters.
    /// </summary>
    public void SetGraphs(int GraphNr, bool saveSettings, bool scrollToLast)
    {
      SetGraphs(GraphNr, saveSettings, scrollToLast, false);
    }

    /// <summary>
    /// Redraws one graph by number (1 to 3) with sounds muted; other numbers redraw nothing but may
    /// still save settings. Any exception during setup is swallowed and the previous silent state
    /// is restored in finally, so a failed redraw never reaches the caller.
    /// </summary>
    public void SetGraphs(int graphNr, bool saveSettings, bool scrollToLast, bool keepEndValue)
    {
      bool sound = MILEDEX.WinCEControls.Sound.Silent;
      MILEDEX.WinCEControls.Sound.Silent = true;
      try
      {
        switch (graphNr)
        {
          case 1:
            // Only this graph's popup and connector line are removed before its series changes.
            HideValueDisplayWindows(GraphWindow.Graph1);
            SetGraph(ceGraphics1, comboBoxAnalyteGraph1, comboBoxCatheterGraph1, scrollToLast, keepEndValue);
            break;
          case 2:
            HideValueDisplayWindows(GraphWindow.Graph2);
            SetGraph(ceGraphics2, comboBoxAnalyteGraph2, comboBoxCatheterGraph2, scrollToLast, keepEndValue);
            break;
          case 3:
            HideValueDisplayWindows(GraphWindow.Graph3);
            SetGraph(ceGraphics3, comboBoxAnalyteGraph3, comboBoxCatheterGraph3, scrollToLast, keepEndValue);
            break;
        }
        // Saved after the redraw so LastSettings already holds the selections SetGraph copied in.
        if (!inhibitWriteSettings)
          if (saveSettings)
            formInitial.formPatient.WriteSettings(false);
      }
      catch { }
      finally
      {
        MILEDEX.WinCEControls.Sound.Silent = sound;
      }
    }

    /// <summary>
    /// Puts every graph's start at midnight today; SetXProperties compares a graph's data start
    /// against these values for the other two graphs.
    /// </summary>
    public void ResetXProperties()
    {
      ceGraphics1.StartDateTime = DateTime.Today;
      ceGraphics2.StartDateTime = DateTime.Today;
      ceGraphics3.StartDateTime = DateTime.Today;
    }

    /// <summary>
    /// Recomputes the shared x range and the scroll bar from this graph's data. Start is the date
    /// of the first point at IscusParameters.StartingHour, or today at that hour when there is no
    /// point, and is moved earlier if either other graph starts earlier. End is the top of the hour
    /// after now. All three graphs get this same range, so each redraw of one graph also re-spans
    /// the others.
    /// </summary>
    private void SetXProperties(CEGraphics ceg, bool scrollToLast)
    {
      DateTime dateTime;

      ArrayList xypl;
      // theXYSeries must be set; theSeries may be null for an empty graph and then counts as
      // having no points.
      if (ceg.theXYSeries.theSeries != null)
        xypl = ceg.theXYSeries.theSeries.theXYPoints;
      else
        xypl = null;

      // Only the first point is read, so the start follows the order of theXYPoints; e.g. a first
      // point at 22:10 three days ago gives that day's midnight.
      if (xypl == null)
        dateTime = DateTime.Today;
      else if (xypl.Count == 0)
        dateTime = DateTime.Today;
      else
        dateTime = ((XYPoint)xypl[0]).Time.Date;

      // Example: StartingHour 8 turns that midnight into 08:00 of the same day.
      dateTime = dateTime.AddHours(IscusParameters.StartingHour);

      DateTime endDateTime;
      DateTime today = DateTime.Today;
      // End is rounded up to the next full hour: at 14:35 it becomes today 15:00.
      endDateTime = today.AddHours(DateTime.Now.Hour + 1);

      // The earliest of this graph's data start and the other graphs' StartDateTime wins; this
      // graph's own previous start is not compared, so new data can move the range later only as
      // far as the other graphs allow.
      if (!ceg.Equals(ceGraphics1))
      {
        if (dateTime > ceGraphics1.StartDateTime)
          dateTime = ceGraphics1.StartDateTime;
      }
      if (!ceg.Equals(ceGraphics2))
      {
        if (dateTime > ceGraphics2.StartDateTime)
          dateTime = ceGraphics2.StartDateTime;
      }
      if (!ceg.Equals(ceGraphics3))
      {
        if (dateTime > ceGraphics3.StartDateTime)
          dateTime = ceGraphics3.StartDateTime;
      }

      // All three graphs receive the same grid origin and range so their time axes stay aligned.
      ceGraphics1.SetXInterval(dateTime);
      ceGraphics2.SetXInterval(dateTime);
      ceGraphics3.SetXInterval(dateTime);
      ceGraphics1.SetXRange(dateTime, endDateTime);
      ceGraphics2.SetXRange(dateTime, endDateTime);
      ceGraphics3.SetXRange(dateTime, endDateTime);

      TimeSpan ts = endDateTime.Subtract(dateTime);

      // The scroll bar counts minutes: a 24-hour span gives LargeChange 1440 and SmallChange 60, a
      // 12-hour span 720 and 30, a 48-hour span 2880 and 120. For a range of 3 days and 7 hours
      // (79 hours), Maximum is 79 × 60 − 1 = 4739; the hour count is truncated before multiplying.
      int intervallInHours = ceGraphics1.xAxis.XIntervalToHours();      
      timeScrollBar1.LargeChange = intervallInHours * 60;
      timeScrollBar1.Maximum = (int)(ts.TotalDays * 24) * 60 - 1;
      timeScrollBar1.Minimum = 0;
      timeScrollBar1.SmallChange = timeScrollBar1.LargeChange / 24;

      // With scrollToLast the value is set one past Maximum to reach the newest end; otherwise the
      // value stays and ValueChangedFixup is called after the range change.
      if (scrollToLast)
        timeScrollBar1.Value = timeScrollBar1.Maximum + 1;
      else
        timeScrollBar1.ValueChangedFixup();

      // Taken from the graph being set up, not always from graph 1.
      scrollInterval = ceg.xAxis.GetUpdateInterval();
    }

    /// <summary>
    /// Attaches the event markers for a patient. Events already held by the events form are
    /// preferred; only when that form does not exist or returns null for this patient is the view
    /// controller asked. When both give nothing, no event series is added.
    /// </summary>
    private void AddEventSeries(CEGraphics ceg, string patientID)
		{
      EventSeries theEventSeries = null;

      if (frmEvents != null)
      {
        ArrayList arry = frmEvents.GetEventItems(patientID);
        if (arry != null)
        {
          theEventSeries = new EventSeries();
          // Each event point is copied into a fresh EventSeries, so the graph gets its own list
          // rather than the events form's ArrayList.
          foreach (EventPoint ep in arry)
          {
            theEventSeries.theEventPoints.Add(ep);
          }
        }
      }

			if (theEventSeries == null)
				theEventSeries = formInitial.theIViewController.GetEventSeries(new PatientIdentifier(patientID));

			if (theEventSeries != null)
				ceg.AddEventSeries(theEventSeries);
		}

    /// <summary>
    /// Loads one measured analyte into a graph. With valid analyte and catheter indices it sets the
    /// y range and decimals from parameterCatheter (unless keepEndValue), loads the series for
    /// patient, catheter and analyte name, and applies the normal-interval limits. Otherwise it
    /// shows an empty graph with the default unit. Events are added either way, and the x range is
    /// recomputed only when the graph ends up with a series object.
    /// </summary>
    private void Fixceg(CEGraphics ceg, 
                        string patientID, 
                        int analyte, 
                        int catheter, 
                        string strAnalyteShortForm, 
                        string analyteName, 
                        string catheterName,
                        bool scrollToLast,
                        bool keepEndValue)
    {
			// Default unit, if unavailable                
			string strUnit = formInitial.TranslateUnit(IscusParameters.parameterAnalyte[0].Unit);

      // Both indices must be non-negative; a negative value means the name was not found and the
      // parameter tables cannot be indexed.
      if (analyte >= 0 && catheter >= 0)
      {
        // Scale the diagram
        // Keep the scaling from last time, the user may have scaled the y-range!
        if (!keepEndValue)
        {
          ceg.yAxis.EndValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMax;
          ceg.yAxis.BeginValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMin;
          ceg.NrOfDecimals = IscusParameters.parameterCatheter[analyte, catheter].Decimals;
          
        }
        else
        {
          // The user's y range is kept; only the decimals follow what the axis proposes for that
          // range.
          ceg.NrOfDecimals = ceg.yAxis.DecimalsProposal;
        }
        
        // Force proper unit if needed
        strUnit = formInitial.TranslateUnit(IscusParameters.parameterAnalyte[analyte].Unit);
        // The series is labelled with the localized short form passed in, such as the text of
        // strGLU, and the unit of this analyte.
        ceg.AddXYSeries(
          formInitial.theIViewController.GetSeries(new PatientIdentifier(patientID), catheterName, analyteName),
          strAnalyteShortForm,
          strUnit
        );
      }

      else
      {
        // An empty graph still gets a label and unit so the pane keeps its caption.
        ceg.AddXYSeries(
          null,
          formInitial.LocRM.GetString(strAnalyteShortForm),
          strUnit
        );
      } 
			
			// Events are shown even when no measurement series could be loaded.
			AddEventSeries(ceg, patientID);

			if (ceg.theXYSeries != null)
			{
        // Limits need the same two indices as the y scaling, so they are skipped for the empty
        // graph.
        if (analyte >= 0 && catheter >= 0)
        {
          ceg.theXYSeries.LimitHigh = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMax;
          ceg.theXYSeries.LimitLow = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMin;
          ceg.theXYSeries.UseLimit = IscusParameters.parameterCatheter[analyte, catheter].UseNormalInterval;
        }

        // Done after the series is attached because SetXProperties reads this graph's points.
        SetXProperties(ceg, scrollToLast);
      }
      // Repaint after the series, limits and range changes.
      ceg.Invalidate();
    }

    /// <summary>
    /// SetGraphs passes the ComboboxOwnerDrawn fields, so its calls bind to the ComboboxOwnerDrawn
    /// overloads below; these ComboBox versions carry the same steps for plain combo boxes.
    /// </summary>
    private void SetGraph(CEGraphics ceg, ComboBox cbAnalyte, ComboBox cbCatheter, bool scrollToLast)
    {
      SetGraph(ceg, cbAnalyte, cbCatheter, scrollToLast, false);
    }

    private void SetGraph(CEGraphics ceg, ComboboxOwnerDrawn cbAnalyte, ComboboxOwnerDrawn cbCatheter, bool scrollToLast)
    {
      SetGraph(ceg, cbAnalyte, cbCatheter, scrollToLast, false);
    }

    /// <summary>
    /// Copies the current six combo selections into LastSettings for the selected patient position,
    /// then maps the analyte combo text back to an analyte by comparing it with the localized
    /// names. The six measured analytes go through Fixceg; the two ratios are built inline with
    /// fixed parameter rows 6 (L/P) and 7 (L/G). When either combo has no selection or the text
    /// matches nothing, only the line style of an existing series is reset.
    /// </summary>
    private void SetGraph(CEGraphics ceg, ComboBox cbAnalyte, ComboBox cbCatheter, bool scrollToLast, bool keepEndValue)
    {
      // These writes use cboxGraphPatients.SelectedIndex as the position index, so a patient must
      // be selected first.
      if (comboBoxAnalyteGraph1.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte1Selection = comboBoxAnalyteGraph1.SelectedItem.ToString();
      if (comboBoxAnalyteGraph2.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte2Selection = comboBoxAnalyteGraph2.SelectedItem.ToString();
      if (comboBoxAnalyteGraph3.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte3Selection = comboBoxAnalyteGraph3.SelectedItem.ToString();

      if (comboBoxCatheterGraph1.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter1Selection = comboBoxCatheterGraph1.SelectedItem.ToString();
      if (comboBoxCatheterGraph2.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter2Selection = comboBoxCatheterGraph2.SelectedItem.ToString();
      if (comboBoxCatheterGraph3.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter3Selection = comboBoxCatheterGraph3.SelectedItem.ToString();

      // The series are loaded for the ID shown in the patient form, not for the combo entry; the
      // two must refer to the same patient.
      string patientID = formInitial.formPatient.textBoxIDNumber.Text;

			if (cbAnalyte.SelectedIndex >= 0 && cbCatheter.SelectedIndex >= 0)
			{
				int analyte = -1;
				int catheter = -1;

        // The analyte choice is recognized by localized display text; Analytes.Name[0] to [5]
        // supply the internal names for the six measured analytes.
        if (formInitial.LocRM.GetString("strGlucose") == cbAnalyte.SelectedItem.ToString())
        {
					analyte = IscusParameters.FindAnalyte(Analytes.Name[0]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strGLU"), Analytes.Name[0], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strLactate") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[1]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strLAC"), Analytes.Name[1], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strPyruvate") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[2]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strPYR"), Analytes.Name[2], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strGlycerol") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[3]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strGLY"), Analytes.Name[3], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strGlutamate") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[4]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strGLT"), Analytes.Name[4], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strUrea") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[5]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strURE"), Analytes.Name[5], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strLPRatio") == cbAnalyte.SelectedItem.ToString())
				{
					// The L/P ratio has no FindAnalyte entry; its parameters sit in row 6 of
					// parameterCatheter.
					analyte = 6;
          // The ratio series is fetched before the catheter index is known, so it is loaded even
          // when the catheter is not in the parameter table.
          Series series = GetLPRatio(cbCatheter.SelectedItem.ToString());

          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          
          if (catheter >= 0)
          {
            if (!keepEndValue)
            {
              ceg.yAxis.EndValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMax;
              ceg.yAxis.BeginValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMin;
              ceg.NrOfDecimals = IscusParameters.parameterCatheter[analyte, catheter].Decimals;
            }
            else
            {
              ceg.NrOfDecimals = ceg.yAxis.DecimalsProposal;
            }
          }
          // Ratio series carry only the label L/P, with no unit.
          ceg.AddXYSeries(series, "L/P");
					AddEventSeries(ceg, patientID);

          // Without a series object there is nothing to limit or scroll; the x range is left
          // unchanged.
          if (ceg.theXYSeries == null)
            return;

          if (catheter >= 0)
          {
            ceg.theXYSeries.LimitHigh = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMax;
            ceg.theXYSeries.LimitLow = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMin;
            ceg.theXYSeries.UseLimit = IscusParameters.parameterCatheter[analyte, catheter].UseNormalInterval;
          }

          SetXProperties(ceg, scrollToLast);

          ceg.Invalidate();
          return;
				}
				else if (formInitial.LocRM.GetString("strLGRatio") == cbAnalyte.SelectedItem.ToString())
				{
					// Same steps as the L/P branch, using row 7 of parameterCatheter and the L/G
					// ratio series.
					analyte = 7;
          Series series = GetLGRatio(cbCatheter.SelectedItem.ToString());

          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          
          if (catheter >= 0)
          {
            if (!keepEndValue)
            {
              ceg.yAxis.EndValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMax;
              ceg.yAxis.BeginValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMin;
              ceg.NrOfDecimals = IscusParameters.parameterCatheter[analyte, catheter].Decimals;
            }
            else
            {
              ceg.NrOfDecimals = ceg.yAxis.DecimalsProposal;
            }
          }
          
          ceg.AddXYSeries(series, "L/G");
					AddEventSeries(ceg, patientID);

          if (ceg.theXYSeries == null)
            return;

          if (catheter >= 0)
          {
            ceg.theXYSeries.LimitHigh = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMax;
            ceg.theXYSeries.LimitLow = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMin;
            ceg.theXYSeries.UseLimit = IscusParameters.parameterCatheter[analyte, catheter].UseNormalInterval;
          }

          SetXProperties(ceg, scrollToLast);

          ceg.Invalidate();
          return;
				}
			}

      // Reached only when no branch returned: nothing selected, or a text such as "-" that matches
      // no analyte.
      if (ceg.theXYSeries != null)
        ceg.theXYSeries.LineStyle = AbstractXYSeries.LineThickness.Single;
    }

    /// <summary>
    /// This is the overload SetGraphs reaches; it repeats the ComboBox version step for step, so a
    /// change to one belongs in the other as well.
    /// </summary>
    private void SetGraph(CEGraphics ceg, ComboboxOwnerDrawn cbAnalyte, ComboboxOwnerDrawn cbCatheter, bool scrollToLast, bool keepEndValue)
    {
      // Every call stores all six selections, not only this graph's, so the saved state always
      // matches all three panes.
      if (comboBoxAnalyteGraph1.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte1Selection = comboBoxAnalyteGraph1.SelectedItem.ToString();
      if (comboBoxAnalyteGraph2.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte2Selection = comboBoxAnalyteGraph2.SelectedItem.ToString();
      if (comboBoxAnalyteGraph3.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte3Selection = comboBoxAnalyteGraph3.SelectedItem.ToString();

      if (comboBoxCatheterGraph1.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter1Selection = comboBoxCatheterGraph1.SelectedItem.ToString();
      if (comboBoxCatheterGraph2.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter2Selection = comboBoxCatheterGraph2.SelectedItem.ToString();
      if (comboBoxCatheterGraph3.SelectedIndex >= 0)
        LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphCatheter3Selection = comboBoxCatheterGraph3.SelectedItem.ToString();

      string patientID = formInitial.formPatient.textBoxIDNumber.Text;

			// Both combos need a selection before anything is loaded.
			if (cbAnalyte.SelectedIndex >= 0 && cbCatheter.SelectedIndex >= 0)
			{
				int analyte = -1;
				int catheter = -1;

        // Same text comparison as in the ComboBox overload; e.g. when the combo shows the text of
        // strLactate, Analytes.Name[1] is used and the short form comes from strLAC.
        if (formInitial.LocRM.GetString("strGlucose") == cbAnalyte.SelectedItem.ToString())
        {
					analyte = IscusParameters.FindAnalyte(Analytes.Name[0]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strGLU"), Analytes.Name[0], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strLactate") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[1]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strLAC"), Analytes.Name[1], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strPyruvate") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[2]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strPYR"), Analytes.Name[2], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strGlycerol") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[3]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strGLY"), Analytes.Name[3], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strGlutamate") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[4]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strGLT"), Analytes.Name[4], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strUrea") == cbAnalyte.SelectedItem.ToString())
				{
					analyte = IscusParameters.FindAnalyte(Analytes.Name[5]);
          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          Fixceg(ceg, patientID, analyte, catheter, formInitial.LocRM.GetString("strURE"), Analytes.Name[5], cbCatheter.SelectedItem.ToString(), scrollToLast, keepEndValue);
          return;
        }
				else if (formInitial.LocRM.GetString("strLPRatio") == cbAnalyte.SelectedItem.ToString())
				{
					// Row 6 holds the L/P ratio parameters; the catheter index comes from
					// FindCatheter like the other branches.
					analyte = 6;
          Series series = GetLPRatio(cbCatheter.SelectedItem.ToString());

          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          
          if (catheter >= 0)
          {
            if (!keepEndValue)
            {
              ceg.yAxis.EndValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMax;
              ceg.yAxis.BeginValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMin;
              ceg.NrOfDecimals = IscusParameters.parameterCatheter[analyte, catheter].Decimals;
            }
            else
            {
              ceg.NrOfDecimals = ceg.yAxis.DecimalsProposal;
            }
          }
          ceg.AddXYSeries(series, "L/P");
					AddEventSeries(ceg, patientID);

          // No series object: return before limits and range, leaving the previous x range.
          if (ceg.theXYSeries == null)
            return;

          if (catheter >= 0)
          {
            ceg.theXYSeries.LimitHigh = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMax;
            ceg.theXYSeries.LimitLow = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMin;
            ceg.theXYSeries.UseLimit = IscusParameters.parameterCatheter[analyte, catheter].UseNormalInterval;
          }

          SetXProperties(ceg, scrollToLast);

          ceg.Invalidate();
          return;
				}
				else if (formInitial.LocRM.GetString("strLGRatio") == cbAnalyte.SelectedItem.ToString())
				{
					// Row 7 holds the L/G ratio parameters.
					analyte = 7;
          Series series = GetLGRatio(cbCatheter.SelectedItem.ToString());

          catheter = IscusParameters.FindCatheter(cbCatheter.SelectedItem.ToString());
          
          if (catheter >= 0)
          {
            if (!keepEndValue)
            {
              ceg.yAxis.EndValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMax;
              ceg.yAxis.BeginValue = IscusParameters.parameterCatheter[analyte, catheter].YScaleMin;
              ceg.NrOfDecimals = IscusParameters.parameterCatheter[analyte, catheter].Decimals;
            }
            else
            {
              ceg.NrOfDecimals = ceg.yAxis.DecimalsProposal;
            }
          }
          
          ceg.AddXYSeries(series, "L/G");
					AddEventSeries(ceg, patientID);

          if (ceg.theXYSeries == null)
            return;

          if (catheter >= 0)
          {
            ceg.theXYSeries.LimitHigh = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMax;
            ceg.theXYSeries.LimitLow = IscusParameters.parameterCatheter[analyte, catheter].NormalIntervalMin;
            ceg.theXYSeries.UseLimit = IscusParameters.parameterCatheter[analyte, catheter].UseNormalInterval;
          }

          SetXProperties(ceg, scrollToLast);

          ceg.Invalidate();
          return;
				}
			}

      // Only when nothing was loaded above: an existing series is drawn with a single-thickness
      // line.
      if (ceg.theXYSeries != null)
        ceg.theXYSeries.LineStyle = AbstractXYSeries.LineThickness.Single;
    }

    /// <summary>
    /// Asks the view controller for the series named LGRatio built from Analytes.Name[1] and
    /// Analytes.Name[0] for the patient ID in the patient form and the given catheter.
    /// </summary>
    private Series GetLGRatio(string catheter)
    {
      PatientIdentifier pid = new PatientIdentifier( formInitial.formPatient.textBoxIDNumber.Text );

      Series series = formInitial.theIViewController.GetRatio(pid, catheter, "LGRatio",  Analytes.Name[1], Analytes.Name[0], 60);

      return series;
    }
    /// <summary>
    /// Same as GetLGRatio but named LPRatio and built from Analytes.Name[1] and Analytes.Name[2].
    /// </summary>
    private Series GetLPRatio(string catheter)
    {
      PatientIdentifier pid = new PatientIdentifier( formInitial.formPatient.textBoxIDNumber.Text );

      Series series = formInitial.theIViewController.GetRatio(pid, catheter, "LPRatio", Analytes.Name[1], Analytes.Name[2], 60);

      return series;
    }

    /// <summary>
    /// Catheter changes redraw the graph with its current analyte, save settings and keep the
    /// scroll position.
    /// </summary>
    private void comboBoxCatheterGraph1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        SetGraphs(1, true, false);
    }

    /// <summary>
    /// Handles an analyte change for one graph. The one-shot NoOnChange flag swallows a single
    /// call; otherwise an empty selection is ignored, the "-" entry hides the graph's catheter
    /// combo without redrawing, and any other entry shows the catheter combo, is stored for the
    /// selected position and redraws the graph with settings saved.
    /// </summary>
    private void cboxAnalyteChange(int graphNr, MILEDEX.WinCEControls.ComboBoxSound cboxAnalyte, MILEDEX.WinCEControls.ComboBoxSound cboxCatheter)
    {
      if (NoOnChange)
      {
        NoOnChange = false;
      }
      else
      {
        if (cboxAnalyte.SelectedIndex < 0)
        {
          return;
        }

        // "-" hides only the catheter combo; the graph keeps showing its last series.
        if (cboxAnalyte.SelectedItem.ToString() == "-")
        {
          cboxCatheter.Visible = false;
          return;
        }
        else
        {
          cboxCatheter.Visible = true;
        }

        // Stored only when a patient is selected; SetGraphs below writes the same choice again
        // through SetGraph.
        if (cboxGraphPatients.SelectedIndex >= 0)
        {
          switch (graphNr)
          {
            case 1: LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte1Selection = cboxAnalyte.SelectedItem.ToString(); break;
            case 2: LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte2Selection = cboxAnalyte.SelectedItem.ToString(); break;
            case 3: LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte3Selection = cboxAnalyte.SelectedItem.ToString(); break;
          }
        }

        SetGraphs(graphNr, true, false);
      }
    }

    /// <summary>
    /// Version for the owner-drawn combos the form uses; same steps as the ComboBoxSound overload.
    /// </summary>
    private void cboxAnalyteChange(int graphNr, ComboboxOwnerDrawn cboxAnalyte, ComboboxOwnerDrawn cboxCatheter)
    {
      if (NoOnChange)
      {
        NoOnChange = false;
      }
      else
      {
        if (cboxAnalyte.SelectedIndex < 0)
        {
          return;
        }

        // A "-" choice returns before anything is stored, so LastSettings keeps the previous
        // analyte for this graph.
        if (cboxAnalyte.SelectedItem.ToString() == "-")
        {
          cboxCatheter.Visible = false;
          return;
        }
        else
        {
          cboxCatheter.Visible = true;
        }

        if (cboxGraphPatients.SelectedIndex >= 0)
        {
          switch (graphNr)
          {
            case 1: LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte1Selection = cboxAnalyte.SelectedItem.ToString(); break;
            case 2: LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte2Selection = cboxAnalyte.SelectedItem.ToString(); break;
            case 3: LastSettings.Position[cboxGraphPatients.SelectedIndex].GraphAnalyte3Selection = cboxAnalyte.SelectedItem.ToString(); break;
          }
        }

        SetGraphs(graphNr, true, false);
      }
    }

    private void comboBoxAnalyteGraph1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      cboxAnalyteChange(1, comboBoxAnalyteGraph1, comboBoxCatheterGraph1);
    }
    private void comboBoxAnalyteGraph2_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      cboxAnalyteChange(2, comboBoxAnalyteGraph2, comboBoxCatheterGraph2);
    }
    private void comboBoxAnalyteGraph3_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      cboxAnalyteChange(3, comboBoxAnalyteGraph3, comboBoxCatheterGraph3);
    }

    private void comboBoxCatheterGraph2_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      SetGraphs(2, true, false);
    }

    private void comboBoxCatheterGraph3_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      SetGraphs(3, true, false);
    }

    /// <summary>
    /// Positions 1 to 8 select that entry (index position − 1) without first forcing the first
    /// entry; any other value, such as 0, selects the first entry.
    /// </summary>
    public void SetPatientCombo(int defaultPosition, PatientDetailed[] pd)
    {
      if (defaultPosition > 0 && defaultPosition < 9)
      {
        SetPatientCombo(pd, false);
        cboxGraphPatients.SelectedIndex = defaultPosition - 1;
      }
      else
      {
        SetPatientCombo(pd, true);
      }
    }

    public void SetPatientCombo(PatientDetailed[] pd)
    {
      SetPatientCombo(pd, true);
    }

		/// <summary>
		/// Rebuilds the patient list with one "Pn: " entry per position, so pd needs at least
		/// IscusParameters.NrOfPatientPositions items. With doChangeIndex the first entry is
		/// selected; otherwise, if clearing left no selection, the old index is restored. The note
		/// of the selected entry is copied to the notes label.
		/// </summary>
		public void SetPatientCombo(PatientDetailed[] pd, bool doChangeIndex)
		{
      int lastIndex = cboxGraphPatients.SelectedIndex;
			// Updates are suspended so the list is redrawn once after all entries are added.
			cboxGraphPatients.BeginUpdate();
			cboxGraphPatients.Items.Clear();
			for (int n = 0; n < IscusParameters.NrOfPatientPositions; n++)
			{
        cboxGraphPatients.Items.Add(
          "P" + (n + 1).ToString() + ": " + pd[n].ToStringDetailed());				
      }
      cboxGraphPatients.EndUpdate();
      if (doChangeIndex)
			  cboxGraphPatients.SelectedIndex = 0;
      // Restores the previous index when clearing the items left the combo unselected and no index
      // was forced.
      if (cboxGraphPatients.SelectedIndex < 0)
			  cboxGraphPatients.SelectedIndex = lastIndex;
      // The index is checked against pd's length before reading the note.
      if (cboxGraphPatients.SelectedIndex > -1 && cboxGraphPatients.SelectedIndex < pd.Length)
      {
        transparentLabelNotes.Text = pd[cboxGraphPatients.SelectedIndex].Note;
      }
		}

    /// <summary>
    /// Shows the graphs screen with sounds muted and settings writes held back while default
    /// selections are applied. Graph 1 takes the first analyte, graph 2 the third and graph 3 the
    /// last entry, which AddAnalytes makes the L/G ratio; every catheter combo without a selection
    /// takes index 0. The flag and sound state are restored in finally even if a default index is
    /// out of range.
    /// </summary>
    public void Activate()
    {
      bool sound = MILEDEX.WinCEControls.Sound.Silent;
      MILEDEX.WinCEControls.Sound.Silent = true;

      formInitial.SetBackgroundHeader(ForscusForms.FormGraphs);

      inhibitWriteSettings = true;

      SetFading();

      BringToFront();

      try
      {
        if (comboBoxAnalyteGraph1.SelectedIndex < 0)
        {
          comboBoxAnalyteGraph1.SelectedIndex = 0;
        }
        else
        {
          // Assigning the current index again keeps graph 1's choice unchanged.
          comboBoxAnalyteGraph1.SelectedIndex = comboBoxAnalyteGraph1.SelectedIndex;
        }

        if (comboBoxAnalyteGraph2.SelectedIndex < 0)
        {
          // Index 2 needs at least three entries in the list.
          comboBoxAnalyteGraph2.SelectedIndex = 2;
        }

        if (comboBoxAnalyteGraph3.SelectedIndex < 0)
        {
          // Last entry; with lists from AddAnalytes or SetAnalytesInComboBox this is the L/G
          // ratio.
          comboBoxAnalyteGraph3.SelectedIndex = comboBoxAnalyteGraph3.Items.Count - 1;
        }

        if (comboBoxCatheterGraph1.SelectedIndex < 0)
        {
          comboBoxCatheterGraph1.SelectedIndex = 0;
        }

        if (comboBoxCatheterGraph2.SelectedIndex < 0)
        {
          comboBoxCatheterGraph2.SelectedIndex = 0;
        }

        if (comboBoxCatheterGraph3.SelectedIndex < 0)
        {
          comboBoxCatheterGraph3.SelectedIndex = 0;
        }

        // The notes button appears only when the selected patient has note text.
        btnNotes.Visible = transparentLabelNotes.Text != "";

        Show();
      }

      finally
      {
        inhibitWriteSettings = false;
        MILEDEX.WinCEControls.Sound.Silent = sound;
      }
    }
    
    /// <summary>
    /// Called when the screen is shown: status messages and the graph tab are enabled, the screen
    /// is recorded as the last dialog, and an already visible vials form is shown again.
    /// </summary>
    public void OnShowForm()
    {
      formInitial.ActivateStatusMessages();
      formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditGraph);
      formInitial.SetLastDialog(DialogForm.DialogFormGraphs);
      if (formForscusVials != null && formForscusVials.Visible)
        formForscusVials.DoShow();
    }

    /// <summary>
    /// Focus on the form enables the graph tab and hides pnlHideButtons.
    /// </summary>
    private void FormGraphs_GotFocus(object sender, System.EventArgs e)
    {
      formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditGraph);
      HideButtonsEtc(false);
    }

    private void ceGraphics3_GotFocus(object sender, System.EventArgs e)
    {
    }

    #region printing to external device functions
    /// <summary>
    /// True when any series is flagged for the current row; an empty array gives false.
    /// </summary>
    private bool StartIsFound(bool[] isFirst)
    {
      for (int n = 0; n < isFirst.Length; n++ )
      {
        if (isFirst[n])
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Finds the next report row: flags every series whose next point lies within one minute of the
    /// earliest pending point at or after startTime. counter[k] is each series' cursor and is
    /// advanced here only past points older than startTime minus one minute; flagged points stay at
    /// the cursor for the caller to print and advance. isFirst holds the flags on return; all false
    /// means every series is exhausted.
    /// </summary>
    private void FindFirstInTime(Series[] series, ref int[] counter, ref bool[] isFirst, DateTime startTime)
    {
      //Find first date-time in all the arrays timestamps
      DateTime earliestInTime = System.DateTime.Now.AddYears(10);
      int n;
      // isFirst is reset so each call picks one row; earliestInTime, set just above to ten years
      // ahead, makes sure the first in-window point is flagged.
      for (n = 0; n < series.Length; n++)
      {
        isFirst[n] = false;
      }
      bool allFoundAtEnd;
      int k, l;
      // The do loop repeats at most once after a pass that only skipped old points: the next pass
      // finds every cursor at its end, allFoundAtEnd stays true and the loop stops.
      do
      {
        allFoundAtEnd = true;
        for (k = 0; k < series.Length; k++)
        {
          if (series[k] != null && series[k].theXYPoints != null)
          {
            while (series[k].theXYPoints.Count > counter[k] && isFirst[k] == false)
            {
              allFoundAtEnd = false;
              // 600000000 ticks of 100 ns are 60 seconds: points more than a minute before
              // startTime are skipped by advancing the cursor.
              if (((XYPoint)series[k].theXYPoints[counter[k]]).Time.Ticks > startTime.Ticks - 600000000)
              {
                // Point at least a minute earlier than the current earliest: it starts a new row,
                // so flags of series before k are cleared. Example: A waits at 10:05 and is
                // flagged; B at 10:00 is five minutes earlier, so B is flagged and A cleared.
                if ((earliestInTime.Ticks - ((XYPoint)series[k].theXYPoints[counter[k]]).Time.Ticks) >= 600000000)
                {
                  isFirst[k] = true;
                  earliestInTime = ((XYPoint)series[k].theXYPoints[counter[k]]).Time;
                  for (l = 0; l < k; l++)
                  {
                    isFirst[l] = false;
                  }
                }
                else if (System.Math.Abs(((XYPoint)series[k].theXYPoints[counter[k]]).Time.Ticks - earliestInTime.Ticks) < 600000000)
                {
                  // Within a minute of the earliest point: same row. Example: A at 10:00:20 is
                  // flagged, B at 10:00:50 is 30 seconds away and joins; earliestInTime keeps the
                  // smaller time.
                  isFirst[k] = true;
                  if (earliestInTime.Ticks > ((XYPoint)series[k].theXYPoints[counter[k]]).Time.Ticks)
                  {
                    earliestInTime = ((XYPoint)series[k].theXYPoints[counter[k]]).Time;
                  }
                }
                else
                {
                  // More than a minute later than the earliest: this point waits for a later row,
                  // and its cursor stays.
                  break;
                }
              }
              else
              {
                // Too old for the window: skipped for good.
                counter[k]++;
              }
            }
          }
        }
      } while (!StartIsFound(isFirst) && allFoundAtEnd == false);
    }
    #endregion
    /// <summary>
    /// Prints exactly the time span currently visible on the scroll bar's x axis.
    /// </summary>
    private void coloredButtonPrintAll_Click(object sender, System.EventArgs e)
    {
      PrintToForm(timeScrollBar1.xAxis.BeginValue, timeScrollBar1.xAxis.EndValue);
    }
    #region old code for printing
    /// <summary>
    /// Sends a report straight to the printer for the eight rows of parameterAnalyte, one table per
    /// analyte with one column per sorted catheter location; row 6 uses the L/P ratio. Rows are
    /// merged in time with FindFirstInTime, a date line is printed when the day changes and a blank
    /// line follows every sixth row. Any exception is shown in a dialog.
    /// </summary>
    private void DoPrint()
    {
      try
      {

        FormPrinterMessages.Query(false);
        FormPrinterMessages.SelectFont(PrintCommands.FontSize.Points10);
        FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("stringIscus"));
        FormPrinterMessages.PrintLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat));
        FormPrinterMessages.PrintLine("");

        FormPrinterMessages.SelectFont(0);

        FormPrinterMessages.SendString(formInitial.LocRM.GetString("strFirstName") + ": ");
        FormPrinterMessages.PrintLine(formInitial.formPatient.textBoxFirstName.Text);

        FormPrinterMessages.SelectFont(0);
        FormPrinterMessages.SendString(formInitial.LocRM.GetString("strLastName") + ": ");
        FormPrinterMessages.PrintLine(formInitial.formPatient.textBoxLastName.Text);

        FormPrinterMessages.SelectFont(0);
        FormPrinterMessages.SendString(formInitial.LocRM.GetString("strPatientID") + ": ");
        FormPrinterMessages.PrintLine(formInitial.formPatient.textBoxIDNumber.Text);

        FormPrinterMessages.SelectFont(0);
        FormPrinterMessages.SendString(formInitial.LocRM.GetString("strNotes") + ": ");
        FormPrinterMessages.PrintLine(formInitial.formPatient.textBoxNotes.Text);

        FormPrinterMessages.SelectFont(PrintCommands.FontSize.Points10);

        // Catheter order is fixed by GetCatheterLocationsSorted; column k of each table is
        // location k.
        String[] theCatheterLocationsSorted = formInitial.GetCatheterLocationsSorted();

        Series[] theSeries = new Series[theCatheterLocationsSorted.Length];

        FormPrinterMessages.PrintLine("");
        String dateString = "";
        String timeString = "";

        for (int n = 0; n < 8; n++)
        {
          timeString = "";
          String stringUnit = formInitial.TranslateUnit(IscusParameters.parameterAnalyte[n].Unit);


          FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("stringAnalyte") + ": " + IscusParameters.parameterAnalyte[n].Name + " (" + stringUnit + ")");
          for (int k = 0; k < IscusParameters.parameterCatheter.GetLength(1); k++)
          {
            // Indentation grows by two spaces per catheter line, so the catheter names step
            // inwards.
            timeString += "  ";
            FormPrinterMessages.PrintLine(timeString + formInitial.LocRM.GetString("stringCatheter") + ": " + (IscusParameters.parameterCatheter[n, k].Name));

            if (n == 6)
            {
              theSeries[k] = GetLPRatio(theCatheterLocationsSorted[k]);
            }
            else
            {
              // Machine measurements
              PatientIdentifier pid = new PatientIdentifier(formInitial.formPatient.textBoxIDNumber.Text);
              theSeries[k] = formInitial.theIViewController.GetSeries(pid, theCatheterLocationsSorted[k], Analytes.Name[n]);
            }
          }
          int[] counter = new int[theCatheterLocationsSorted.Length];
          Boolean[] isFirst = new Boolean[theCatheterLocationsSorted.Length];
          for (int m = 0; m < counter.Length; m++)
          {
            counter[m] = 0;
            isFirst[m] = false;
          }
          bool found = true;
          // A date a thousand years back makes the first row always print its date; it is also
          // passed to FindFirstInTime as the window start, so later rows skip points more than a
          // minute before the current row's midnight.
          DateTime earliestInTime = DateTime.Today.AddYears(-1000);
          int rowCount = 0;
          while (found)
          {
            FindFirstInTime(theSeries, ref counter, ref isFirst, earliestInTime);
            found = false;
            dateString = "";
            timeString = "      ";
            for (int j = 0; j < theSeries.Length; j++)
            {
              if (isFirst[j])
              {
                if (!found)
                {
                  if (((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Date > earliestInTime)
                  {
                    earliestInTime = ((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Date;
                    FormPrinterMessages.PrintLine(earliestInTime.ToShortDateString());
                  }
                  // A row begins with the time of the first flagged point, then six spaces for
                  // each column before it.
                  dateString = ((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat) + ": ";
                  found = true;
                  for (int i = 0; i < j; i++)
                  {
                    dateString += timeString;
                  }
                }
                // Values use Analytes.NrOfDecimals for this analyte and are right-aligned in six
                // characters.
                dateString += ((XYPoint)theSeries[j].theXYPoints[counter[j]]).Concentration.ToString("F" + Analytes.NrOfDecimals[n].ToString()).PadLeft(6, ' ');
                counter[j]++;
              }
              else
              {
                dateString += timeString;
              }
            }
            FormPrinterMessages.PrintLine(dateString);
            rowCount++;
            // A blank line after every sixth row.
            if (rowCount % 6 == 0)
            {
              FormPrinterMessages.PrintLine("");
            }
          }
          FormPrinterMessages.PrintLine("");
        }

        FormPrinterMessages.PrintLine("");
        FormPrinterMessages.PrintLine("");
        FormPrinterMessages.PrintLine("");
      }
      catch (Exception error)
      {
        MILEDEX.Common.FormYesNo.ShowDialog(error.Message);
      }
    }
    #endregion

    #region print all window
    /// <summary>
    /// Opens the report screen for a window, not from the printing tab.
    /// </summary>
    public void PrintToForm(System.DateTime start, System.DateTime stop)
    {
      PrintToForm(start, stop, false);
    }

    /// <summary>
    /// Ignored while a print is running. Stores the window in startTime and stopTime, builds the
    /// report lines and passes them to FormPrint, which is created on first use and updated
    /// afterwards.
    /// </summary>
    public void PrintToForm(System.DateTime start, System.DateTime stop, bool fromPrintingTabInIscusParameters)
    {
      if (!isPrinting)
      {
        startTime = start;
        stopTime = stop;
        if (formPrint == null)
        {
          formPrint = new FormPrint(formInitial, PrintToArrayList(startTime, stopTime), fromPrintingTabInIscusParameters);
        }
        else
        {
          formPrint.UpdatePatientData(PrintToArrayList(startTime, stopTime), fromPrintingTabInIscusParameters);
        }
        formInitial.DoShow(formPrint);
      }
    }

    /// <summary>
    /// Writes the report lines to Patient.txt in the device's storage folder, replacing any earlier
    /// file; a null path writes nothing. Write errors propagate to the caller, while the
    /// external-media indicator is reset and close errors are ignored in finally.
    /// </summary>
    private void DoTheActualSave(ArrayList printStrings, PatientDataDeviceEnum dataDevice)
    {
      String openPath = FormInitial.GetStoragePath(dataDevice, true);
        if (openPath != null)
        {
          StreamWriter writer = new StreamWriter(Path.Combine(openPath, "Patient.txt"), false);
          try
          {
            foreach (string str in printStrings)
            {
              writer.WriteLine(str);
            }
          }
          finally
          {
            formInitial.formStatus.SetExternalMedia();
            try
            {
              writer.Close();
            }
            catch
            { }
          }
        }
      }

    /// <summary>
    /// Regenerates the report for the stored window and writes it to each target that exists: the
    /// SD card folder, the Hard Disk folder as USB memory, and the network store when enabled. Each
    /// target is tried separately and failures are ignored. If the user then agrees to print and
    /// the printer is ready, the same window is printed with isPrinting set meanwhile.
    /// </summary>
    public void InvokedPrint(object sender, EventArgs e)
    {
      ArrayList printStrings = PrintToArrayList(startTime, stopTime);
      try
      {
        if (Directory.Exists("\\SDMEM\\"))
        {
          // The indicator names the target while it is written; DoTheActualSave resets it.
          formInitial.formStatus.SetExternalMedia(ExternalMedia.SDCard);
          DoTheActualSave(printStrings, PatientDataDeviceEnum.SDCard);
        }
      }
      catch
      { }
      try
      {
        if (Directory.Exists("\\Hard Disk\\"))
        {
          formInitial.formStatus.SetExternalMedia(ExternalMedia.USBMemory);
          DoTheActualSave(printStrings, PatientDataDeviceEnum.USB);
        }
      }
      catch
      { }
      if (IscusParameters.UseNetworkStore)
      {
        try
        {
          if (Directory.Exists(IscusParameters.NetworkStore))
          {
            formInitial.formStatus.SetExternalMedia(ExternalMedia.NetworkStore);
            DoTheActualSave(printStrings, PatientDataDeviceEnum.Network);
          }
        }
        catch
        { }
      }
      formInitial.formStatus.SetExternalMedia();

      if (formInitial.AskForPrint())
      {
        isPrinting = true;
        if (!formInitial.formPrinterMessages.PrinterNotReady())
        {
          formInitial.formStatus.ShowPrintingIndicator(true);
          // Pending messages are processed so the printing indicator appears before the blocking
          // print run.
          Application.DoEvents();
          printingOK = PrintToPrinter(startTime, stopTime);
          formInitial.formStatus.ShowPrintingIndicator(false);
        }
        isPrinting = false;
      }

    }
    /// <summary>
    /// Builds the report as a list of lines: header, the stored window, patient fields, events
    /// inside the window, then per sorted catheter up to three tables of three columns each. The
    /// header and the event filter use the startTime and stopTime fields while the measurement rows
    /// use the parameters; every caller here passes those same fields. On an exception a dialog
    /// shows the message and the lines built so far are returned.
    /// </summary>
    public ArrayList PrintToArrayList(DateTime startDateTime, DateTime stopDateTime)
    {
      ArrayList printStrings = new ArrayList();
      try
      {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        printStrings.Add(formInitial.LocRM.GetString("stringIscus"));
        printStrings.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat));
        String stringTmp = "???";
        stringTmp = startTime.ToString() + " - " + stopTime.ToString();
        printStrings.Add(formInitial.LocRM.GetString("strPrintInterval") + " :");
        printStrings.Add(startTime.ToString() + "-");
        printStrings.Add(stopTime.ToString());
        printStrings.Add("");
        printStrings.Add(FormPatient.IDString + ": " + formInitial.formPatient.textBoxIDNumber.Text);
        printStrings.Add(FormPatient.FirstNameString + ": " + formInitial.formPatient.textBoxFirstName.Text);
        printStrings.Add(FormPatient.LastNameString + ": " + formInitial.formPatient.textBoxLastName.Text);
        printStrings.Add(FormPatient.NotesString + ": " + formInitial.formPatient.textBoxNotes.Text);
        printStrings.Add("");
        String pid = formInitial.formPatient.textBoxIDNumber.Text;
        EventSeries eventSeries = formInitial.theIViewController.GetEventSeries(new PatientIdentifier(pid));
        bool eventPrinted = false;
        // Events count only strictly inside the window; one at exactly startTime or stopTime is
        // left out. The events heading is added once before the first match.
        foreach (EventPoint analyteLine in eventSeries.theEventPoints)
        {
          if (startTime.CompareTo(analyteLine.Time) < 0 && stopTime.CompareTo(analyteLine.Time) > 0)
          {
            if (eventPrinted == false)
            {
              printStrings.Add(formInitial.LocRM.GetString("strEvents"));
              eventPrinted = true;
            }
            printStrings.Add(analyteLine.Time.ToString() + ": " + analyteLine.EventText);
          }
        }
          if (!eventPrinted)
          {
            printStrings.Add(formInitial.LocRM.GetString("strNoEvents"));
          }

        String[] theCatheterLocationsSorted = formInitial.GetCatheterLocationsSorted();

        // Tables per catheter, with columns chosen by m + 3k and ratio overrides: k = 0 shows
        // Analytes.Name[0], [1], [2]; k = 1 shows [3], [4] and L/P; k = 2 shows [5], L/G and an
        // empty column.
        Series[] theSeries = new Series[3];

        // Creating an even grid over time
        int[] nrOfDecimals = new int[3];
        printStrings.Add("");
        stringTmp = "";
        String unitRow = "";
        String unit = "";
        bool gridRowExists = false;
        // gridRowExists is cleared per catheter, not per table, so once any table of a catheter
        // has a column the later tables also get headers; somethingStored below removes those that
        // end up with no value in the window.
        for (int n = 0; n < theCatheterLocationsSorted.Length; n++) // Catheter
        {
          unitRow = "";
          gridRowExists = false;
          String analyteStr = FormPatient.CatheterString + ": " + theCatheterLocationsSorted[n];
          for (int k = 0; k < 3; k++)
          {
            stringTmp = (formInitial.LocRM.GetString("stringAnalyte") + ":").PadRight(12);
            unitRow = (formInitial.LocRM.GetString("strUnit") + ":").PadRight(12);
            for (int m = 0; m < theSeries.Length; m++) // 3 Analytes
            {
              // Ratio columns count only when their series has points; decimals come from
              // parameter rows 7 (L/G) and 6 (L/P) for catheter index n.
              if (k == 2 && m == 1)
              {
                theSeries[m] = GetLGRatio(theCatheterLocationsSorted[n]);
                if (theSeries[m] != null && theSeries[m].theXYPoints.Count != 0)
                {
                  stringTmp += " L/G  ";
                  unitRow += "      ";
                  nrOfDecimals[m] = IscusParameters.parameterCatheter[7, n].Decimals;
                  gridRowExists = true;
                }
              }
              else if (k == 2 && m == 2)
              {
                theSeries[m] = null;
              }
              else if (k == 1 && m == 2)
              {
                theSeries[m] = GetLPRatio(theCatheterLocationsSorted[n]);
                if (theSeries[m] != null && theSeries[m].theXYPoints.Count != 0)
                {
                  stringTmp += " L/P  ";
                  unitRow += "      ";
                  nrOfDecimals[m] = IscusParameters.parameterCatheter[6, n].Decimals;
                  gridRowExists = true;
                }
              }
              else
              {
                PatientIdentifier patid = new PatientIdentifier(formInitial.formPatient.textBoxIDNumber.Text);
                // Column 0 of the third table is Analytes.Name[5]; elsewhere m + 3k picks the
                // name, e.g. k = 1, m = 1 gives Name[4].
                if (m == 0 && k == 2)
                {
                  theSeries[m] = formInitial.theIViewController.GetSeries(patid, theCatheterLocationsSorted[n], Analytes.Name[5]);
                }
                else
                {
                  theSeries[m] = formInitial.theIViewController.GetSeries(patid, theCatheterLocationsSorted[n], Analytes.Name[m + 3 * k]);
                }
                // A missing series becomes a blank six-character column in both header rows.
                if (theSeries[m] == null)
                {
                  stringTmp += "      ";
                  unitRow += "      ";
                }
                else
                {
                  unit = formInitial.TranslateUnit(theSeries[m].DisplayUnit);
                  // Decimals are taken from the parameter row matching the series' AnalyteCode,
                  // using the catheter's position in the sorted list as catheter index; other
                  // codes add nothing to the header.
                  switch (theSeries[m].AnalyteCode)
                  {
                    case "Glucose": stringTmp += formInitial.LocRM.GetString("strGLU").PadRight(6);
                      unitRow += unit.PadRight(6);
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[0, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Lactate": stringTmp += formInitial.LocRM.GetString("strLAC").PadRight(6);
                      unitRow += unit.PadRight(6);
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[1, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Pyruvate": stringTmp += formInitial.LocRM.GetString("strPYR").PadRight(6);
                      unitRow += unit.PadRight(6);
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[2, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Glycerol": stringTmp += formInitial.LocRM.GetString("strGLY").PadRight(6);
                      unitRow += unit.PadRight(6);
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[3, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Glutamate": stringTmp += formInitial.LocRM.GetString("strGLT").PadRight(6);
                      unitRow += unit.PadRight(6);
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[4, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Urea": stringTmp += formInitial.LocRM.GetString("strURE").PadRight(6);
                      unitRow += unit.PadRight(6);
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[5, n].Decimals;
                      gridRowExists = true;
                      break;
                  }
                }
              }
            }
            bool somethingStored = false;
            if (gridRowExists)
            {
              printStrings.Add(analyteStr);
              printStrings.Add(stringTmp);
              printStrings.Add(unitRow);
              unitRow = "";
              stringTmp = "";

              // Fresh cursors per table, so each table scans its three series from their first
              // point.
              int[] counter = new int[3];
              Boolean[] isFirst = new Boolean[3];
              for (int m = 0; m < counter.Length; m++)
              {
                counter[m] = 0;
                isFirst[m] = false;
              }
              bool found = true;

              DateTime earliestInTime = DateTime.Today.AddYears(-1000);
              int rowCount = 0;
              // Each pass prints one row from FindFirstInTime's flags; the loop ends after a pass
              // in which no flagged point fell inside the window, and that pass still adds one
              // filler row of spaces.
              while (found)
              {
                FindFirstInTime(theSeries, ref counter, ref isFirst, startDateTime);
                found = false;
                stringTmp = "";
                unitRow = "      ";
                String tmpString = "";
                for (int j = 0; j < theSeries.Length; j++)
                {
                  if (isFirst[j])
                  {
                    // Points are accepted up to one minute outside the window on each side: for
                    // 10:00 to 12:00, 09:59:30 and 12:00:59 print, 12:01:00 does not. A flagged
                    // point outside the window is consumed without printing.
                    if (((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Ticks > startDateTime.Ticks - 600000000 &&
                      ((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Ticks < stopDateTime.Ticks + 600000000)
                    {
                      if (found == false)
                      {
                        // A date line is added whenever the row's day is later than the last one
                        // printed.
                        if (((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Date > earliestInTime)
                        {
                          earliestInTime = ((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Date;
                          printStrings.Add(earliestInTime.ToShortDateString());
                          rowCount = 0;
                        }
                        // The vial ID of the row's first value is appended in parentheses when it
                        // is not empty; every point is cast to XYPointMD, so all series must hold
                        // that type.
                        tmpString = ((XYPointMD)theSeries[j].theXYPoints[counter[j]]).VialID;
                        // The time column is nine characters wide, then six spaces per column
                        // before the first value, then each value right-aligned in six.
                        stringTmp = (((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat) + ":").PadRight(9);
                        found = true;
                        for (int i = 0; i < j; i++)
                        {
                          stringTmp += unitRow;
                        }
                      }
                      somethingStored = true;
                      stringTmp += ((XYPointMD)theSeries[j].theXYPoints[counter[j]]).FormattedValue(nrOfDecimals[j], true).PadLeft(6, ' ');
                    }
                    counter[j]++;
                  }
                  else
                  {
                    stringTmp += unitRow;
                  }
                }
                if (tmpString == "")
                {
                  printStrings.Add(stringTmp);
                }
                else
                {
                  printStrings.Add(stringTmp + " (" + tmpString + ")");
                }

                rowCount++;
              }
              if (!somethingStored) // remove the added header and row if there is nothing to show in the interval
              {
                // Four removals match the three header lines plus the single filler row: no date
                // line or value row can have been added while somethingStored stayed false.
                printStrings.RemoveAt(printStrings.Count - 1);
                printStrings.RemoveAt(printStrings.Count - 1);
                printStrings.RemoveAt(printStrings.Count - 1);
                printStrings.RemoveAt(printStrings.Count - 1);
              }
            }
          }
        }
      }
      catch (Exception error)
      {
        MILEDEX.Common.FormYesNo.ShowDialog(error.Message);
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
      return printStrings;
    }


    /// <summary>
    /// Prints the same layout as PrintToArrayList directly on the printer. Differences: the events
    /// heading is always printed and each event takes two lines, rows carry no vial ID, and tables
    /// with nothing in the window are not removed, since printed lines cannot be taken back.
    /// Returns true only when the run reached FeedPrintOut; any exception ends the print and
    /// returns false without a message.
    /// </summary>
    private bool PrintToPrinter(DateTime startDateTime, DateTime stopDateTime)
    {
      bool success = false;
      try
      {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        FormPrinterMessages.Query(false);
        FormPrinterMessages.SelectFont(PrintCommands.FontSize.Points10);
        FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("stringIscus"));
        FormPrinterMessages.PrintLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat));
        String stringTmp = "???";
        stringTmp = startTime.ToString() + " - " + stopTime.ToString();
        FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("strPrintInterval") + " :");
        FormPrinterMessages.PrintLine(startTime.ToString() + "-");
        FormPrinterMessages.PrintLine(stopTime.ToString());
        FormPrinterMessages.PrintLine("");
        FormPrinterMessages.SelectFont(0);
        FormPrinterMessages.PrintLine(FormPatient.IDString + ": " + formInitial.formPatient.textBoxIDNumber.Text);
        FormPrinterMessages.SelectFont(0);
        FormPrinterMessages.PrintLine(FormPatient.FirstNameString + ": " + formInitial.formPatient.textBoxFirstName.Text);
        FormPrinterMessages.SelectFont(0);
        FormPrinterMessages.PrintLine(FormPatient.LastNameString + ": " + formInitial.formPatient.textBoxLastName.Text);
        FormPrinterMessages.SelectFont(0);
        FormPrinterMessages.PrintLine(FormPatient.NotesString + ": " + formInitial.formPatient.textBoxNotes.Text);
        FormPrinterMessages.SelectFont(PrintCommands.FontSize.Points10);

        String[] theCatheterLocationsSorted = formInitial.GetCatheterLocationsSorted();

        Series[] theSeries = new Series[3];

        // Creating an even grid over time
        int[] nrOfDecimals = new int[3];

        FormPrinterMessages.PrintLine("");
        FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("strEvents"));
        String pid = formInitial.formPatient.textBoxIDNumber.Text;
        EventSeries eventSeries = formInitial.theIViewController.GetEventSeries(new PatientIdentifier(pid));
        // Same strict in-window test for events as in the report list.
        foreach (EventPoint analyteLine in eventSeries.theEventPoints)
        {
          if (startTime.CompareTo(analyteLine.Time) < 0 && stopTime.CompareTo(analyteLine.Time) > 0)
          {
            FormPrinterMessages.PrintLine(analyteLine.Time.ToString() + ": ");
            FormPrinterMessages.PrintLine(analyteLine.EventText);
          }
        }
        FormPrinterMessages.PrintLine("");
        stringTmp = "";
        String unitRow = "";
        String unit = "";
        String analyteStr = "";
        bool gridRowExists = false;

        // Catheter, table and column loops follow PrintToArrayList; the column layout is the same.
        for (int n = 0; n < theCatheterLocationsSorted.Length; n++) // Catheter
        {

          unitRow = "";
          gridRowExists = false;
          analyteStr = FormPatient.CatheterString + ": " + theCatheterLocationsSorted[n];
          for (int k = 0; k < 3; k++)
          {
            stringTmp = (formInitial.LocRM.GetString("stringAnalyte") + ":").PadRight(12);
            unitRow = (formInitial.LocRM.GetString("strUnit") + ":").PadRight(12);
            for (int m = 0; m < theSeries.Length; m++) // 3 Analytes
            {
              if (k == 2 && m == 1)
              {
                theSeries[m] = GetLGRatio(theCatheterLocationsSorted[n]);
                if (theSeries[m] != null && theSeries[m].theXYPoints.Count != 0)
                {
                  stringTmp += " L/G  ";
                  unitRow += "      ";
                  nrOfDecimals[m] = IscusParameters.parameterCatheter[7, n].Decimals;
                  gridRowExists = true;
                }
              }
              else if (k == 2 && m == 2)
              {
                theSeries[m] = null;
              }
              else if (k == 1 && m == 2)
              {
                theSeries[m] = GetLPRatio(theCatheterLocationsSorted[n]);
                if (theSeries[m] != null && theSeries[m].theXYPoints.Count != 0)
                {
                  stringTmp += " L/P  ";
                  unitRow += "      ";
                  nrOfDecimals[m] = IscusParameters.parameterCatheter[6, n].Decimals;
                  gridRowExists = true;
                }
              }
              else
              {
                PatientIdentifier patid = new PatientIdentifier(formInitial.formPatient.textBoxIDNumber.Text);
                if (m == 0 && k == 2)
                {
                  theSeries[m] = formInitial.theIViewController.GetSeries(patid, theCatheterLocationsSorted[n], Analytes.Name[5]);
                }
                else
                {
                  theSeries[m] = formInitial.theIViewController.GetSeries(patid, theCatheterLocationsSorted[n], Analytes.Name[m + 3 * k]);
                }
                if (theSeries[m] == null)
                {
                  stringTmp += "      ";
                  unitRow += "      ";
                }
                else
                {
                  unit = formInitial.TranslateUnit(theSeries[m].DisplayUnit).PadRight(6);

                  switch (theSeries[m].AnalyteCode)
                  {
                    case "Glucose": stringTmp += formInitial.LocRM.GetString("strGLU").PadRight(6);
                      unitRow += unit;
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[0, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Lactate": stringTmp += formInitial.LocRM.GetString("strLAC").PadRight(6);
                      unitRow += unit;
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[1, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Pyruvate": stringTmp += formInitial.LocRM.GetString("strPYR").PadRight(6);
                      unitRow += unit;
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[2, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Glycerol": stringTmp += formInitial.LocRM.GetString("strGLY").PadRight(6);
                      unitRow += unit;
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[3, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Glutamate": stringTmp += formInitial.LocRM.GetString("strGLT").PadRight(6);
                      unitRow += unit;
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[4, n].Decimals;
                      gridRowExists = true;
                      break;
                    case "Urea": stringTmp += formInitial.LocRM.GetString("strURE").PadRight(6);
                      unitRow += unit;
                      nrOfDecimals[m] = IscusParameters.parameterCatheter[5, n].Decimals;
                      gridRowExists = true;
                      break;
                  }
                }
              }
            }
            if (gridRowExists)
            {

              FormPrinterMessages.PrintLine(analyteStr);
              FormPrinterMessages.PrintLine(stringTmp);
              FormPrinterMessages.PrintLine(unitRow);
              unitRow = "";
              stringTmp = "";

              int[] counter = new int[3];
              Boolean[] isFirst = new Boolean[3];
              for (int m = 0; m < counter.Length; m++)
              {
                counter[m] = 0;
                isFirst[m] = false;
              }
              bool found = true;

              DateTime earliestInTime = DateTime.Today.AddYears(-1000);
              int rowCount = 0;
              // Each row is sent with SendLine; the final pass sends a filler row of spaces as in
              // the report list.
              while (found)
              {
                FindFirstInTime(theSeries, ref counter, ref isFirst, startDateTime);
                found = false;
                stringTmp = "";

                unitRow = "      ";
                for (int j = 0; j < theSeries.Length; j++)
                {
                  if (isFirst[j])
                  {
                    if (((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Ticks > startDateTime.Ticks - 600000000 &&
                      ((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Ticks < stopDateTime.Ticks + 600000000)
                    {
                      if (found == false)
                      {
                        if (((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Date > earliestInTime)
                        {
                          earliestInTime = ((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.Date;
                          // Date lines go out through SendLine like the data rows.
                          FormPrinterMessages.SendLine(earliestInTime.ToShortDateString());
                          rowCount = 0;
                        }
                        stringTmp = (((XYPoint)theSeries[j].theXYPoints[counter[j]]).Time.ToString(SeriesBase.MyCultureInfo.ShortTimeFormat) + ":").PadRight(9);
                        found = true;
                        for (int i = 0; i < j; i++)
                        {
                          stringTmp += unitRow;
                        }
                      }
                      stringTmp += ((XYPointMD)theSeries[j].theXYPoints[counter[j]]).FormattedValue(nrOfDecimals[j], true).PadLeft(6, ' ');
                    }
                    counter[j]++;
                  }
                  else
                  {
                    stringTmp += unitRow;
                  }
                }
                FormPrinterMessages.SendLine(stringTmp);
                rowCount++;
              }
            }
          }
        }
        // The feed follows all tables; reaching it marks success.
        FormPrinterMessages.FeedPrintOut();
        success = true;
      }
      catch
      {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
      return success;
    }
    #endregion

    /// <summary>
    /// Asks the scroll bar attached to graph 1 whether scrolling is allowed now.
    /// </summary>
    public bool OkToScroll()
    {
      return ceGraphics1.theTimeScrollBar.OkToScroll();
    }

    /// <summary>
    /// Starts an analysis run. With the C_LIA_CHECK usage filter the run starts at once. Otherwise
    /// the CLIAIsActive state decides: Yes sends an authorization request with the analyte
    /// combination from the status form and hides this screen, No starts the run, and any other
    /// state shows a message unless IsCLIAActive reports true.
    /// </summary>
    public void ForscusAnalyzeClick(object sender, System.EventArgs e)
    {
      if (formInitial.theIViewController.GetUsageFilter() == UsageFilter.C_LIA_CHECK)
      {
        DoAnalyse();
      }
      else
      {
        switch (formInitial.CLIAIsActive)
        {
          case CLIAIsActive.Yes:
            int t = formInitial.formStatus.GetAnalyteCombination();
            CLIA.SendAuthorizationRequest(AuthorizeCathegory.NormalSamplesRunApplication, t);
            this.Hide();            
            break;
          case CLIAIsActive.No:
            DoAnalyse();
            break;
          default:
            if (!formInitial.IsCLIAActive())
              MessageBox.Show("CLIA not found 5");
            break;
        }
      }
    }

    /// <summary>
    /// Brings the background and status forms forward, then acts only for the three machine
    /// versions listed: the vials form gets the patient list, the vial rack is opened, this form is
    /// disabled and the vials form selects the same position (combo index + 1). Other versions
    /// return without further action. Nothing in this form sets Enabled back to true.
    /// </summary>
    public void DoAnalyse()
    {
      formInitial.BringBackgroundToFront();
      MILEDEX.ViewLibrary.DataClasses.Hardware theHardware = formInitial.theIViewController.GetHardware();
      formInitial.formStatus.BringToFront();

      switch (theHardware.MachineVersion)
      {
        default:
          return;
          
        case MachineHardwareEnum.XE50:
        case MachineHardwareEnum.HS12:
        case MachineHardwareEnum.NOVA_PLUS:
          formForscusVials.SetPatientCombo(this.cboxGraphPatients.Items);
          formInitial.theIViewController.OpenVialRack();
          Enabled = false;
          
          formForscusVials.SelectPatient(cboxGraphPatients.SelectedIndex + 1);
          break;
      }
    }

    /// <summary>
    /// Records whether the vial rack is out; when it goes back in, the vials form is marked
    /// inactive and the reagent and vial indicators are enabled again.
    /// </summary>
    public void VialRackHolder(bool ejected)
    {
      formForscusVials.VialRackIsOut = ejected;
      if (!ejected)
      {
        formForscusVials.formIsActive = false;
        formInitial.formStatus.EnableReagentAndVialIndicators(true);
      }
    }

    private void vialStatus4_GotFocus(object sender, System.EventArgs e)
    {
    }

    private void vialStatus1_GotFocus(object sender, System.EventArgs e)
    {
    }

    private void vialStatus2_GotFocus(object sender, System.EventArgs e)
    {
    }

    private void vialStatus3_GotFocus(object sender, System.EventArgs e)
    {
    }

    private void FormGraphs_Click(object sender, System.EventArgs e)
    {
    }


    /// <summary>
    /// Refills one analyte combo with the localized names of those analytes from the view
    /// controller that are among the six measured ones, in the controller's order, then always the
    /// L/P and L/G ratios last. Other codes are left out. EndUpdate runs in finally so the combo
    /// redraws even if loading fails.
    /// </summary>
    private void AddAnalytes(ComboboxOwnerDrawn cbAnalyte)
    {
      cbAnalyte.BeginUpdate();
      try
      {
        cbAnalyte.Items.Clear();
        // Add those with calibration data
        String[] analyteCodes = formInitial.theIViewController.GetAllAnalyteCodes();
        foreach (String analyteCode in analyteCodes)
        {
          switch (analyteCode)
          {
            case "Glucose":
            case "Lactate":
            case "Pyruvate":
            case "Urea":
            case "Glycerol":
            case "Glutamate":
              // Display text comes from the resource key "str" plus the code, e.g. strGlucose;
              // SetGraph compares against the same keys.
              cbAnalyte.Items.Add(formInitial.LocRM.GetString("str" + analyteCode));
              break;
          }
        }
        cbAnalyte.Items.Add(formInitial.LocRM.GetString("strLPRatio"));
        cbAnalyte.Items.Add(formInitial.LocRM.GetString("strLGRatio"));
      }
      finally
      {
        cbAnalyte.EndUpdate();
      }
    }

    /// <summary>
    /// Copies the configured fading settings to all three graphs; Activate calls it on each show.
    /// </summary>
    public void SetFading()
    {
      ceGraphics1.FadingValue = IscusParameters.FadingValue;
      ceGraphics2.FadingValue = IscusParameters.FadingValue;
      ceGraphics3.FadingValue = IscusParameters.FadingValue;
      ceGraphics1.FadingTrend = IscusParameters.FadingTrend;
      ceGraphics2.FadingTrend = IscusParameters.FadingTrend;
      ceGraphics3.FadingTrend = IscusParameters.FadingTrend;
    }

    /// <summary>
    /// The scroll bar's automatic scroll delay is taken from the parameters when the form loads;
    /// SetDelayBeforeAutomaticScroll lets other code change it later.
    /// </summary>
    private void FormGraphs_Load(object sender, System.EventArgs e)
    {
      SetDelayBeforeAutomaticScroll(IscusParameters.DelayBeforeAutomaticScroll);
    }

		internal void SetDelayBeforeAutomaticScroll(int delay)
		{
			timeScrollBar1.DelayBeforeAutomaticScroll = delay;
    }

    private void comboBoxAnalyteGraph1_GotFocus(object sender, EventArgs e)
    {
      int i = comboBoxAnalyteGraph1.SelectedIndex;
      comboBoxAnalyteGraph1.SelectedIndex = i;
    }

    /// <summary>
    /// Shows formInitial's transport mode form when one exists; otherwise a new one is shown and
    /// not stored here.
    /// </summary>
    private void coloredButtonShutDown_Click(object sender, EventArgs e)
    {
      if (formInitial.formTransportMode == null)
      {
        (new FormTransportMode(formInitial)).Show();
      }
      else
      {
        formInitial.formTransportMode.Show();
      }
    }

    /// <summary>
    /// Unlike AddAnalytes, adds every analyte code the view controller returns, then the two
    /// ratios; this version does not suspend updates.
    /// </summary>
    private void SetAnalytesInComboBox(ComboBoxSound aCombo)
    {
			aCombo.Items.Clear();
			string[] analyteCodes = formInitial.theIViewController.GetAllAnalyteCodes();
			foreach (string analyteCode in analyteCodes)
			{
				aCombo.Items.Add(formInitial.LocRM.GetString("str" + analyteCode));
			}
			aCombo.Items.Add(formInitial.LocRM.GetString("strLPRatio"));
			aCombo.Items.Add(formInitial.LocRM.GetString("strLGRatio"));
    }

    private void SetAnalytesInComboBox(MILEDEX.WinCEControls.ComboboxOwnerDrawn aCombo)
    {
      aCombo.BeginUpdate();
      aCombo.Items.Clear();
      string[] analyteCodes = formInitial.theIViewController.GetAllAnalyteCodes();
      foreach (string analyteCode in analyteCodes)
      {
        aCombo.Items.Add(formInitial.LocRM.GetString("str" + analyteCode));
      }
      aCombo.Items.Add(formInitial.LocRM.GetString("strLPRatio"));
      aCombo.Items.Add(formInitial.LocRM.GetString("strLGRatio"));
      aCombo.EndUpdate();
    }

    /// <summary>
    /// Reloads all three analyte combos with the unfiltered list; selections are not restored here.
    /// </summary>
    public void SetAnalytesInComboBoxes()
    {
      SetAnalytesInComboBox(comboBoxAnalyteGraph1);
      SetAnalytesInComboBox(comboBoxAnalyteGraph2);
      SetAnalytesInComboBox(comboBoxAnalyteGraph3);
    }

    private void label1_ParentChanged(object sender, System.EventArgs e)
    {

    }

    #region value display windows
    /// <summary>
    /// Shows the value popup for a touched point on graph 1. The hide timer is stopped while the
    /// popup moves, the popup sits at the bottom edge of the plot area, and it goes 35 pixels right
    /// of the touch when that fits, otherwise to the left, clamped at 0. A line in the popup's
    /// background colour joins the point to the popup's near edge, and the timer is restarted so
    /// the popup closes five seconds later unless touched again.
    /// </summary>
    private void ceGraphics1_OnTouch(int xPixel, int yPixel, string s)
    {
      timer1.Enabled = false;
      valueDisplay1.BringToFront();
      valueDisplay1.Top = ceGraphics1.theXYSeries.Height - 1;
      valueDisplay1.Text = s;
      valueDisplay1.Invalidate();
      // Messages are processed after setting the text so the auto-sized label has its new width
      // before Width is used.
      Application.DoEvents();
      // Example with a 300-pixel plot: a touch at x 100 with a 60-pixel popup fits (160 < 300) and
      // the popup goes to 135; a touch at 280 does not, so it goes to 280 − 35 − 60 = 185 and the
      // line ends at its right edge.
      if (xPixel + valueDisplay1.Width < ceGraphics1.theXYSeries.Width)
      {
        valueDisplay1.Left = xPixel + 35;
        ceGraphics1.theXYSeries.DrawALine(xPixel, yPixel, valueDisplay1.Left, valueDisplay1.Top, Color.FromArgb(255, 255, 128));
      }
      else
      {
        valueDisplay1.Left = xPixel - 35 - valueDisplay1.Width;
        if (valueDisplay1.Left < 0)
          valueDisplay1.Left = 0;
        // On the left side the position is worked out again after the popup is shown and messages
        // are processed, so it uses the width the label has once visible.
        valueDisplay1.Visible = true;
        valueDisplay1.BringToFront();
        Application.DoEvents();
        valueDisplay1.Left = xPixel - 35 - valueDisplay1.Width;
        if (valueDisplay1.Left < 0)
          valueDisplay1.Left = 0;
        ceGraphics1.theXYSeries.DrawALine(xPixel, yPixel, valueDisplay1.Right - 1, valueDisplay1.Top, Color.FromArgb(255, 255, 128));
      }
      valueDisplay1.Visible = true;
      valueDisplay1.BringToFront();
      timer1.Enabled = true;
    }

    /// <summary>
    /// Same placement as graph 1's handler, for graph 2 and its popup.
    /// </summary>
    private void ceGraphics2_OnTouch(int xPixel, int yPixel, string s)
    {
      timer1.Enabled = false;
      valueDisplay2.BringToFront();
      valueDisplay2.Top = ceGraphics2.theXYSeries.Height - 1;
      valueDisplay2.Text = s;
      valueDisplay2.Invalidate();
      Application.DoEvents();
      if (xPixel + valueDisplay2.Width < ceGraphics2.theXYSeries.Width)
      {
        valueDisplay2.Left = xPixel + 35;
        ceGraphics2.theXYSeries.DrawALine(xPixel, yPixel, valueDisplay2.Left, valueDisplay2.Top, Color.FromArgb(255, 255, 128));
      }
      else
      {
        valueDisplay2.Left = xPixel - 35 - valueDisplay2.Width;
        if (valueDisplay2.Left < 0)
          valueDisplay2.Left = 0;
        valueDisplay2.Visible = true;
        valueDisplay2.BringToFront();
        Application.DoEvents();
        valueDisplay2.Left = xPixel - 35 - valueDisplay2.Width;
        if (valueDisplay2.Left < 0)
          valueDisplay2.Left = 0;
        ceGraphics2.theXYSeries.DrawALine(xPixel, yPixel, valueDisplay2.Right - 1, valueDisplay2.Top, Color.FromArgb(255, 255, 128));
      }
      valueDisplay2.Visible = true;
      valueDisplay2.BringToFront();
      timer1.Enabled = true;
    }

    /// <summary>
    /// Same placement for graph 3 and its popup.
    /// </summary>
    private void ceGraphics3_OnTouch(int xPixel, int yPixel, string s)
    {
      timer1.Enabled = false;
      valueDisplay3.BringToFront();
      valueDisplay3.Top = ceGraphics3.theXYSeries.Height - 1;
      valueDisplay3.Text = s;
      valueDisplay3.Invalidate();
      if (xPixel + valueDisplay3.Width < ceGraphics3.theXYSeries.Width)
      {
        valueDisplay3.Left = xPixel + 35;
        ceGraphics3.theXYSeries.DrawALine(xPixel, yPixel, valueDisplay3.Left, valueDisplay3.Top, Color.FromArgb(255, 255, 128));
      }
      else
      {
        valueDisplay3.Left = xPixel - 35 - valueDisplay3.Width;
        if (valueDisplay3.Left < 0)
          valueDisplay3.Left = 0;
        valueDisplay3.Visible = true;
        valueDisplay3.BringToFront();
        Application.DoEvents();
        valueDisplay3.Left = xPixel - 35 - valueDisplay3.Width;
        ceGraphics3.theXYSeries.DrawALine(xPixel, yPixel, valueDisplay3.Right - 1, valueDisplay3.Top, Color.FromArgb(255, 255, 128));
        if (valueDisplay3.Left < 0)
          valueDisplay3.Left = 0;
      }
      valueDisplay3.Visible = true;
      valueDisplay3.BringToFront();
      timer1.Enabled = true;
    }

    /// <summary>
    /// Closes popups and their connector lines. Nothing happens until all three graphs have a
    /// series. A popup is closed when visible or when its graph is hidden; drawing a zero-length
    /// line with Color.Empty replaces the connector. Only AllGraphs stops the hide timer.
    /// </summary>
    private void HideValueDisplayWindows(GraphWindow graphWindow)
    {
      if (ceGraphics1.theXYSeries == null)
        return;
      if (ceGraphics2.theXYSeries == null)
        return;
      if (ceGraphics3.theXYSeries == null)
        return;

      switch (graphWindow)
      {
        case GraphWindow.AllGraphs:
          timer1.Enabled = false;
          if (valueDisplay1.Visible || !ceGraphics1.Visible)
          {
            valueDisplay1.Visible = false;
            ceGraphics1.theXYSeries.DrawALine(0, 0, 0, 0, Color.Empty);
          }
          if (valueDisplay2.Visible || !ceGraphics2.Visible)
          {
            valueDisplay2.Visible = false;
            ceGraphics2.theXYSeries.DrawALine(0, 0, 0, 0, Color.Empty);
          }
          if (valueDisplay3.Visible || !ceGraphics3.Visible)
          {
            valueDisplay3.Visible = false;
            ceGraphics3.theXYSeries.DrawALine(0, 0, 0, 0, Color.Empty);
          }
          break;
        case GraphWindow.Graph1:
          if (valueDisplay1.Visible || !ceGraphics1.Visible)
          {
            valueDisplay1.Visible = false;
            ceGraphics1.theXYSeries.DrawALine(0, 0, 0, 0, Color.Empty);
          }
          break;
        case GraphWindow.Graph2:
          if (valueDisplay2.Visible || !ceGraphics2.Visible)
          {
            valueDisplay2.Visible = false;
            ceGraphics2.theXYSeries.DrawALine(0, 0, 0, 0, Color.Empty);
          }
          break;
        case GraphWindow.Graph3:
          if (valueDisplay3.Visible || !ceGraphics3.Visible)
          {
            valueDisplay3.Visible = false;
            ceGraphics3.theXYSeries.DrawALine(0, 0, 0, 0, Color.Empty);
          }
          break;
      }
    }

    /// <summary>
    /// Five seconds after the last touch all popups close.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
      HideValueDisplayWindows(GraphWindow.AllGraphs);
    }

    /// <summary>
    /// A y-axis touch redraws graph 1 keeping the user's y range (keepEndValue true), without
    /// saving settings or jumping to the newest data.
    /// </summary>
    private void ceGraphics1_OnTouchYAxis()
    {
      SetGraphs(1, false, false, true);
    }

    private void ceGraphics2_OnTouchYAxis()
    {
      SetGraphs(2, false, false, true);
    }

    private void ceGraphics3_OnTouchYAxis()
    {
      SetGraphs(3, false, false, true);
    }

    /// <summary>
    /// Scrolling closes all popups.
    /// </summary>
    private void theTimeScrollBar_OnTimeScroll()
    {
      HideValueDisplayWindows(GraphWindow.AllGraphs);
    }
    #endregion

    #region patient selection
    /// <summary>
    /// Puts the stored analyte names for a 1-based position into the three analyte combos by Text.
    /// NoOnChange is set before each assignment so the change handler skips saving and redrawing;
    /// Start redraws all graphs afterwards. The only caller passes SelectedIndex + 1 after
    /// rejecting negative indices, so the position is at least 1.
    /// </summary>
    private void SetAnalyteCombos(int patientPosition)
    {
      if (patientPosition >= 0)
      {
        NoOnChange = true;
        comboBoxAnalyteGraph1.Text = LastSettings.Position[patientPosition - 1].GraphAnalyte1Selection;
        NoOnChange = true;
        comboBoxAnalyteGraph2.Text = LastSettings.Position[patientPosition - 1].GraphAnalyte2Selection;
        NoOnChange = true;
        comboBoxAnalyteGraph3.Text = LastSettings.Position[patientPosition - 1].GraphAnalyte3Selection;
        // Cleared again in case the last assignment raised no change.
        NoOnChange = false;
      }
    }

    private void SetBackColor(Color aColor)
    {
      transparentLabelNotes.BackColor = aColor;
    }

    /// <summary>
    /// Switches the screen to another patient position. Picking the same entry only moves focus to
    /// the Analyze button. An entry of six characters or less, the "Pn: " prefix with at most two
    /// more characters, is refused: the previously accepted entry is reselected if it has more
    /// text, otherwise the first entry with more text. Reselecting re-enters this handler, which
    /// then does the full switch.
    /// </summary>
    private void cboxGraphPatients_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (cboxGraphPatients.SelectedIndex < 0)
        return;

      if (LastSelectedIndex == cboxGraphPatients.SelectedIndex)
      {
        coloredButtonAnalyze.Focus();
        return;
      }

      if (cboxGraphPatients.SelectedItem.ToString().Length <= 6)
      {
        if (LastSelectedIndex > -1 && cboxGraphPatients.Items[LastSelectedIndex].ToString().Length > 6)
        {
          if (cboxGraphPatients.SelectedIndex != LastSelectedIndex)
            cboxGraphPatients.SelectedIndex = LastSelectedIndex;
          coloredButtonAnalyze.Focus();
          return;
        }
        for (int n = 0; n < cboxGraphPatients.Items.Count; n++)
        {
          if (cboxGraphPatients.Items[n].ToString().Length > 6)
          {
            if (cboxGraphPatients.SelectedIndex != n)
              cboxGraphPatients.SelectedIndex = n;
            coloredButtonAnalyze.Focus();
            return;
          }
        }
      }

      // Accepting: notes, colour and active patient follow the new position, the saved analyte
      // choices are put back, and Start rebuilds catheter lists and graphs with writes held back
      // so settings are written once; Activate then applies defaults and shows the form.
      LastSelectedIndex = cboxGraphPatients.SelectedIndex;
      transparentLabelNotes.Text = formInitial.formPatient.theRegisteredPatients[cboxGraphPatients.SelectedIndex].Note;
      SetBackColor(PatientColors.GetPatientColor(cboxGraphPatients.SelectedIndex + 1));
      // The patient form is switched before Start, since FixOtherCombos and the series loads read
      // the ID from its text box.
      formInitial.formPatient.SetActivePatient(cboxGraphPatients.SelectedIndex + 1);
      SetAnalyteCombos(cboxGraphPatients.SelectedIndex + 1);
      inhibitWriteSettings = true;
      Start(false);
      inhibitWriteSettings = false;
      formInitial.formPatient.WriteSettings(false);
      Activate();
      coloredButtonAnalyze.Focus();
    }
    #endregion

    #region fancy setting of comboboxes
    /// <summary>
    /// Removes a catheter location from all three catheter combos.
    /// </summary>
    public void DeleteCatheterLocationFromAllCombos(string aCatheter)
    {
      DeleteCatheterLocation(comboBoxCatheterGraph1, aCatheter);
      DeleteCatheterLocation(comboBoxCatheterGraph2, aCatheter);
      DeleteCatheterLocation(comboBoxCatheterGraph3, aCatheter);
    }
    /// <summary>
    /// Removes the first exact match; a name not in the list changes nothing.
    /// </summary>
    private void DeleteCatheterLocation(ComboboxOwnerDrawn aCombo, string aCatheter)
    {
      int IndexOfDeleted = aCombo.Items.IndexOf(aCatheter);
      if(IndexOfDeleted >=0)
        aCombo.Items.RemoveAt(IndexOfDeleted);
    }
    /// <summary>
    /// Rebuilds the three identical catheter lists for a 1-based position: "-" first, then
    /// catheters of vials 1 to NR_OF_VIALS assigned to this position, then the active catheter
    /// locations for the patient ID in the patient form, each name once. The saved choice per graph
    /// is reselected; a combo left on "-" or without selection takes the first real catheter when
    /// there is one. Settings are written once at the end.
    /// </summary>
    public void FixOtherCombos(int patientPosition)
    {
      if (patientPosition < 1)
        return;
      comboBoxCatheterGraph1.BeginUpdate();
      comboBoxCatheterGraph2.BeginUpdate();
      comboBoxCatheterGraph3.BeginUpdate();
      comboBoxCatheterGraph1.Items.Clear();
      comboBoxCatheterGraph2.Items.Clear();
      comboBoxCatheterGraph3.Items.Clear();
      comboBoxCatheterGraph1.Items.Add("-");
      comboBoxCatheterGraph2.Items.Add("-");
      comboBoxCatheterGraph3.Items.Add("-");
      VialStatus status;
      // Vials without status or without a catheter name are skipped; duplicates are checked
      // against combo 1, which always holds the same items as the other two.
      for (int dd = 0; dd < FormPatient.NR_OF_VIALS; dd++)
      {
        status = formInitial.formStatus.FindVialStatus(dd + 1);
        if(status != null)
          if ((status.Position == patientPosition) && (status.Catheter != ""))
            if (comboBoxCatheterGraph1.Items.IndexOf(status.Catheter) < 0)
            {
              comboBoxCatheterGraph1.Items.Add(status.Catheter);
              comboBoxCatheterGraph2.Items.Add(status.Catheter);
              comboBoxCatheterGraph3.Items.Add(status.Catheter);
            }
      }
      // Add all new
      string[] catheters = formInitial.theIViewController.GetActiveCatheterLocations(formInitial.formPatient.textBoxIDNumber.Text);
      foreach (string c in catheters)
      {
        if (comboBoxCatheterGraph1.Items.IndexOf(c) < 0)
        {
          comboBoxCatheterGraph1.Items.Add(c);
          comboBoxCatheterGraph2.Items.Add(c);
          comboBoxCatheterGraph3.Items.Add(c);
        }
      }
      // Held back while selections change so that handlers they trigger do not write settings each
      // time.
      inhibitWriteSettings = true;

      foreach (string c in comboBoxCatheterGraph1.Items)
      {
        if (c == LastSettings.Position[patientPosition - 1].GraphCatheter1Selection)
          comboBoxCatheterGraph1.SelectedIndex = comboBoxCatheterGraph1.Items.IndexOf(c);
      }
      foreach (string c in comboBoxCatheterGraph2.Items)
      {
        if (c == LastSettings.Position[patientPosition - 1].GraphCatheter2Selection)
          comboBoxCatheterGraph2.SelectedIndex = comboBoxCatheterGraph2.Items.IndexOf(c);
      }
      foreach (string c in comboBoxCatheterGraph3.Items)
      {
        if (c == LastSettings.Position[patientPosition - 1].GraphCatheter3Selection)
          comboBoxCatheterGraph3.SelectedIndex = comboBoxCatheterGraph3.Items.IndexOf(c);
      }

      // Index 0 is "-"; index 1 is the first real catheter, present only when Count is above 1.
      if (comboBoxCatheterGraph1.SelectedIndex <= 0)
      {
        if (comboBoxCatheterGraph1.Items.Count > 1)
        {
          comboBoxCatheterGraph1.SelectedIndex = 1;
        }
      }
      if (comboBoxCatheterGraph2.SelectedIndex <= 0)
      {
        if (comboBoxCatheterGraph2.Items.Count > 1)
        {
          comboBoxCatheterGraph2.SelectedIndex = 1;
        }
      }
      if (comboBoxCatheterGraph3.SelectedIndex <= 0)
      {
        if (comboBoxCatheterGraph3.Items.Count > 1)
        {
          comboBoxCatheterGraph3.SelectedIndex = 1;
        }
      }
      comboBoxCatheterGraph1.EndUpdate();
      comboBoxCatheterGraph2.EndUpdate();
      comboBoxCatheterGraph3.EndUpdate();
      inhibitWriteSettings = false;
      formInitial.formPatient.WriteSettings(false);
    }
    #endregion
    /// <summary>
    /// Opens the measurement list for a graph's series, creating FormMDPoints on first use and
    /// reusing it through Setup afterwards; seriesNr is the graph number 1 to 3.
    /// </summary>
    private void OpenFormMDPoints(int seriesNr, XYSeries xySeries)
    {
      string analyte = xySeries.theSeries.AnalyteCode;
      string unit = formInitial.TranslateUnit(xySeries.theSeries.DisplayUnit);

      Cursor.Current = Cursors.WaitCursor;
      try
      {
        if (frmMDPoints == null)
        {
          frmMDPoints = new FormMDPoints(this, formInitial, seriesNr, xySeries, analyte, unit, formInitial.formPatient.textBoxIDNumber.Text);
        }
        else
        {
          frmMDPoints.Setup(seriesNr, xySeries, analyte, unit, formInitial.formPatient.textBoxIDNumber.Text);
        }
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }

      formInitial.formStatus.BringToFront();

      formInitial.DoShow(frmMDPoints);
    }

    /// <summary>
    /// A click on the popup opens the event dialog for an event point, otherwise the measurement
    /// list when the graph has a series.
    /// </summary>
    private void valueDisplay1_Click(object sender, EventArgs e)
    {
      if (ceGraphics1.theXYSeries.LastSelectedPoint is EventPoint)
      {
        OpenEventDlg((EventPoint)ceGraphics1.theXYSeries.LastSelectedPoint);
      }
      else if (ceGraphics1.theXYSeries.theSeries != null)
        OpenFormMDPoints(1, ceGraphics1.theXYSeries);
    }

    private void valueDisplay2_Click(object sender, EventArgs e)
    {      
      if (ceGraphics2.theXYSeries.LastSelectedPoint is EventPoint)
      {
        OpenEventDlg((EventPoint)ceGraphics2.theXYSeries.LastSelectedPoint);
      }
      else if (ceGraphics2.theXYSeries.theSeries != null)
        OpenFormMDPoints(2, ceGraphics2.theXYSeries);
    }

    private void valueDisplay3_Click(object sender, EventArgs e)
    {      
      if (ceGraphics3.theXYSeries.LastSelectedPoint is EventPoint)
      {
        OpenEventDlg((EventPoint)ceGraphics3.theXYSeries.LastSelectedPoint);
      }
      else if (ceGraphics3.theXYSeries.theSeries != null)
        OpenFormMDPoints(3, ceGraphics3.theXYSeries);
    }

    /// <summary>
    /// Only acts when SaveInDB is set: thePoint alone is stored, or with EntireVials the points
    /// matching thePoint's exact time are hidden or shown in every analyte series and stored; ratio
    /// series are updated in memory only.
    /// </summary>
    public void SetHiddenAttributesForPoint(PatientIdentifier patientIdentifier, string catheter,
                                      XYPointMD thePoint, bool SaveInDB, bool EntireVials)
    {
      if (SaveInDB)
      {
        if (EntireVials)
        {
          Series series;
          // Every analyte name is searched for the same patient and catheter.
          foreach (string analyte in Analytes.Name)
          {
            series = formInitial.theIViewController.GetSeries(patientIdentifier, catheter, analyte);
            if (series != null)
            {
              foreach (XYPointMD pointMD in series.theXYPoints)
              {
                // Time.Equals needs identical ticks, so only points stored with exactly the same
                // timestamp as thePoint are changed.
                if (pointMD.Time.Equals(thePoint.Time))
                {
                  pointMD.Hidden = thePoint.Hidden;
                  formInitial.theIViewController.SetMDMeasurementHidden(pointMD.RecordingIdentityDB, pointMD.Time, pointMD.AttemptNo, pointMD.Hidden);
                }
              }

            }
          }

          // Ratio series are fetched by the names LPRatio and LGRatio, as in GetLPRatio and
          // GetLGRatio.
          series = formInitial.theIViewController.GetSeries(patientIdentifier, catheter, "LPRatio");
          if (series != null)
          {
            foreach (XYPointMD pointMD in series.theXYPoints)
            {
              if (pointMD.Time.Equals(thePoint.Time))
              {
                pointMD.Hidden = thePoint.Hidden;
              }
            }
          }
          series = formInitial.theIViewController.GetSeries(patientIdentifier, catheter, "LGRatio");
          if (series != null)
          {
            foreach (XYPointMD pointMD in series.theXYPoints)
            {
              if (pointMD.Time.Equals(thePoint.Time))
              {
                pointMD.Hidden = thePoint.Hidden;
              }
            }
          }
        }
        else
        {
          formInitial.theIViewController.SetMDMeasurementHidden(thePoint.RecordingIdentityDB, thePoint.Time, thePoint.AttemptNo, thePoint.Hidden);
        }
      }
    }


    /// <summary>
    /// Shows the events dialog for the patient ID in the patient form, on the given event point or
    /// on none when called from the event button. The dialog is created once and reused; its SIP
    /// use follows the parameters each time, and the cursor is reset and shown in finally.
    /// </summary>
    private void OpenEventDlg(EventPoint anEventPoint)
    {
      formInitial.BringBackgroundToFront();
      string patientID = formInitial.formPatient.textBoxIDNumber.Text;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        if (frmEvents == null)
        {
          frmEvents = new FormEvents(formInitial, patientID, anEventPoint);
        }
        else
        {
          frmEvents.SetPatientID(patientID, anEventPoint);
        }
        frmEvents.UseSIP(IscusParameters.UseSIP);
        formInitial.formStatus.BringToFront();
      }
      finally
      {
        Cursor.Current = Cursors.Default;
        System.Windows.Forms.Cursor.Show();
      }

      formInitial.DoShow(frmEvents);
    }

    private void btnEvent_Click(object sender, EventArgs e)
    {
      OpenEventDlg(null);
    }

    /// <summary>
    /// Scrolls by 1000000 toward later times; with minute steps this exceeds Maximum for spans
    /// under about 694 days.
    /// </summary>
    private void btnScrollEnd_Click(object sender, EventArgs e)
    {
      timeScrollBar1.TimeScroll(1000000);      
    }

    /// <summary>
    /// Same step toward earlier times.
    /// </summary>
    private void btnScrollStart_Click(object sender, EventArgs e)
    {
      timeScrollBar1.TimeScroll(-1000000);
    }
    #region catching a select in  XOnTouchGraph
    /// <summary>
    /// An x-axis touch recomputes the shared range and scroll bar from this graph's data without
    /// jumping to the newest end.
    /// </summary>
    private void ceGraphics1_OnTouchXAxis()
    {
      SetXProperties(ceGraphics1, false);
    }

    private void ceGraphics2_OnTouchXAxis()
    {
      SetXProperties(ceGraphics2, false);
    }

    private void ceGraphics3_OnTouchXAxis()
    {
      SetXProperties(ceGraphics3, false);
    }
    #endregion
    private void btnNotes_Click(object sender, EventArgs e)
    {
      FormYesNo.ShowDialog(transparentLabelNotes.Text, "", MessageBoxButtons.OK, LabelType.ExclamationMark);
    }

    /// <summary>
    /// Each interval button sets the grid span through SetTimeScale, which re-spans all graphs at
    /// the current scroll place.
    /// </summary>
    private void btn12hInterval_Click(object sender, EventArgs e)
    {
      SetTimeScale(XIntervalEnum.hours12);
    }

    private void btn24hInterval_Click(object sender, EventArgs e)
    {
      SetTimeScale(XIntervalEnum.hours24);
    }

    private void btn48hInterval_Click(object sender, EventArgs e)
    {
      SetTimeScale(XIntervalEnum.hours48);
    }

    #region Demo code

    public void CreateDemoData()
    {
      if(cboxGraphPatients.SelectedIndex > -1)
        if(formInitial.formPatient.theRegisteredPatients[cboxGraphPatients.SelectedIndex].PatientID == "DEMO")
        {
          string catheter = formInitial.formPatient.GetPatientCatheterLocation(cboxGraphPatients.SelectedIndex);
          if(catheter != null)
          {
            for(int n=0; n < 50; n++)
            { 
            }            
          }          
        }
    }
    #endregion
    /// <summary>
    /// Shows or hides pnlHideButtons; FormGraphs_GotFocus calls this with false, and the overload
    /// without an argument passes true.
    /// </summary>
    public void HideButtonsEtc(bool doHide)
    {
      pnlHideButtons.Visible = doHide;      
    }

    public void HideButtonsEtc()
    {
      HideButtonsEtc(true);
    }   

    private void FormGraphs_LostFocus(object sender, EventArgs e)
    {
    }

    private void ceGraphics1_GotFocus(object sender, EventArgs e)
    {
    }

  }
}
