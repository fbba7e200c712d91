/*
 * A service form plots stored measurement data from the view controller so an operator can inspect
 * it. The user picks a graph type and substance and presses Display, which fetches data from the
 * controller and hands it to DisplaySeries. For absorption types a residuals graph is also shown.
 * Each press of a Y-axis button moves one axis limit to the next value on a 1-2-5 grid through
 * NextLimit. Time-based types attach the main graph to the time scroll bar and jump to its end.
 */
namespace MILEDEX.ServiceGUI_Iscus
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using MILEDEX.WinCEControls;
	using MILEDEX.ViewLibrary.Interfaces;
	using MILEDEX.ViewLibrary.DataClasses;
	using MILEDEX.ViewLibrary.Enumerations;
	using MILEDEX.SeriesBase;

	/// <summary>
	/// Summary description for FormServiceGraph.
	/// </summary>
	public partial class FormServiceGraph : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private CEGraphics graphMain;
		private ColoredButton cbtnClose;
		private ComboBoxSound cbGraphType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbSubstance;
		private SIPNumUpDown updownHistory;
		private System.Windows.Forms.Label label3;
		private ColoredButton btnDisplay;
		private MyTimeScrollBar timeScrollBar1;
		private ColoredButton btnYMaxUp;
		private ColoredButton btnYMinUp;
		private ColoredButton btnYMaxDown;
		private ColoredButton btnYMinDown;
		private ColoredButton btnYMinZero;
		private ColoredButton btnYMaxDefault;
		/// <summary>
		/// Set once in the constructor; every Load method fetches its data through it.
		/// </summary>
		private IViewController theIViewController;
		/// <summary>
		/// Read by btnYMaxDefault_Click, together with lastMin, to rebuild the default Y range.
		/// </summary>
		private double lastMax;
		private CEGraphics graphResiduals;
		private ColoredButton btnScrollStart;
		private ColoredButton btnScrollEnd;
		private System.Windows.Forms.Label lblDateTime;
		private double lastMin;

		public FormServiceGraph(IViewController aIViewController)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			theIViewController = aIViewController;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormServiceGraph));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnDisplay = new MILEDEX.WinCEControls.ColoredButton();
			this.updownHistory = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.cbSubstance = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbtnClose = new MILEDEX.WinCEControls.ColoredButton();
			this.cbGraphType = new MILEDEX.WinCEControls.ComboBoxSound();
			this.graphMain = new MILEDEX.WinCEControls.CEGraphics();
			this.timeScrollBar1 = new MILEDEX.WinCEControls.MyTimeScrollBar();
			this.btnYMaxUp = new MILEDEX.WinCEControls.ColoredButton();
			this.btnYMinUp = new MILEDEX.WinCEControls.ColoredButton();
			this.btnYMaxDown = new MILEDEX.WinCEControls.ColoredButton();
			this.btnYMinDown = new MILEDEX.WinCEControls.ColoredButton();
			this.btnYMinZero = new MILEDEX.WinCEControls.ColoredButton();
			this.btnYMaxDefault = new MILEDEX.WinCEControls.ColoredButton();
			this.graphResiduals = new MILEDEX.WinCEControls.CEGraphics();
			this.btnScrollStart = new MILEDEX.WinCEControls.ColoredButton();
			this.btnScrollEnd = new MILEDEX.WinCEControls.ColoredButton();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblDateTime);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.btnDisplay);
			this.panel1.Controls.Add(this.updownHistory);
			this.panel1.Controls.Add(this.cbSubstance);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cbtnClose);
			this.panel1.Controls.Add(this.cbGraphType);
			this.panel1.Size = new System.Drawing.Size(800, 96);
			// 
			// lblDateTime
			// 
			this.lblDateTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
			this.lblDateTime.Location = new System.Drawing.Point(352, 72);
			this.lblDateTime.Size = new System.Drawing.Size(136, 20);
			this.lblDateTime.Text = "2009-12-29 19:12:13";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(376, 8);
			this.label3.Size = new System.Drawing.Size(150, 20);
			this.label3.Text = "Historic (previous)";
			// 
			// btnDisplay
			// 
			this.btnDisplay.BackColorControl = null;
			this.btnDisplay.Blink = 0;
			this.btnDisplay.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.btnDisplay.LastControl = null;
			this.btnDisplay.Location = new System.Drawing.Point(576, 16);
			this.btnDisplay.MultipleLines = false;
			this.btnDisplay.NextControl = null;
			this.btnDisplay.NormalImage = null;
			this.btnDisplay.PressedImage = null;
			this.btnDisplay.RepeatKey = false;
			this.btnDisplay.Size = new System.Drawing.Size(88, 48);
			this.btnDisplay.Text = "Display";
			this.btnDisplay.Transparent = false;
			this.btnDisplay.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnDisplay.Click += new System.EventHandler(this.btnDisplay_Click);
			// 
			// updownHistory
			// 
			this.updownHistory.Location = new System.Drawing.Point(376, 24);
			this.updownHistory.Maximum = 100;
			this.updownHistory.MaxLength = 32767;
			this.updownHistory.Minimum = 0;
			this.updownHistory.NextControl = null;
			this.updownHistory.ReadOnly = false;
			this.updownHistory.RollOver = false;
			this.updownHistory.Size = new System.Drawing.Size(160, 64);
			this.updownHistory.Text = "sipNumUpDown1";
			this.updownHistory.theInputPanel = null;
			this.updownHistory.UseBitmap = true;
			this.updownHistory.Value = 0;
			// 
			// cbSubstance
			// 
			this.cbSubstance.Items.Add("Glucose");
			this.cbSubstance.Items.Add("Lactate");
			this.cbSubstance.Items.Add("Pyruvate");
			this.cbSubstance.Items.Add("Glycerol");
			this.cbSubstance.Items.Add("Glutamate");
			this.cbSubstance.Items.Add("Urea");
			this.cbSubstance.Location = new System.Drawing.Point(208, 40);
			this.cbSubstance.Size = new System.Drawing.Size(136, 21);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 8);
			this.label2.Text = "Substance";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Size = new System.Drawing.Size(96, 20);
			this.label1.Text = "Graph type";
			// 
			// cbtnClose
			// 
			this.cbtnClose.BackColorControl = null;
			this.cbtnClose.Blink = 0;
			this.cbtnClose.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.cbtnClose.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.cbtnClose.LastControl = null;
			this.cbtnClose.Location = new System.Drawing.Point(680, 16);
			this.cbtnClose.MultipleLines = false;
			this.cbtnClose.NextControl = null;
			this.cbtnClose.NormalImage = null;
			this.cbtnClose.PressedImage = null;
			this.cbtnClose.RepeatKey = false;
			this.cbtnClose.Size = new System.Drawing.Size(88, 48);
			this.cbtnClose.Text = "Close";
			this.cbtnClose.Transparent = false;
			this.cbtnClose.Type = MILEDEX.WinCEControls.KeyType.None;
			this.cbtnClose.Click += new System.EventHandler(this.cbtnClose_Click);
			// 
			// cbGraphType
			// 
			this.cbGraphType.Items.Add("Solvent blanks");
			this.cbGraphType.Items.Add("Calibration injection");
			this.cbGraphType.Items.Add("Calibration blank injection");
			this.cbGraphType.Items.Add("MD sample injection");
			this.cbGraphType.Items.Add("Control sample injection");
			this.cbGraphType.Items.Add("Calibration history");
			this.cbGraphType.Location = new System.Drawing.Point(8, 40);
			this.cbGraphType.Silent = true;
			this.cbGraphType.Size = new System.Drawing.Size(192, 21);
			this.cbGraphType.SelectedIndexChanged += new System.EventHandler(this.cbGraphType_SelectedIndexChanged);
			// 
			// graphMain
			// 
			this.graphMain.AutoZero = true;
			this.graphMain.BackColor = System.Drawing.Color.White;
			this.graphMain.EndDateTime = new System.DateTime(2007, 6, 16, 23, 59, 0, 0);
			this.graphMain.FadingTrend = 0;
			this.graphMain.FadingValue = 0;
			this.graphMain.FutureBorderColor = System.Drawing.Color.Red;
			this.graphMain.Location = new System.Drawing.Point(40, 96);
			this.graphMain.NrOfDecimals = 1;
			this.graphMain.RedScale = false;
			this.graphMain.ShowDate = true;
			this.graphMain.ShowTime = true;
			this.graphMain.Size = new System.Drawing.Size(756, 312);
			this.graphMain.StartDateTime = new System.DateTime(2007, 6, 15, 0, 0, 0, 0);
			this.graphMain.theLabel = ">999.9";
			this.graphMain.theTimeScrollBar = null;
			this.graphMain.theXYSeries = null;
			this.graphMain.Unit = "mM";
			this.graphMain.XMax = 100F;
			this.graphMain.XMin = 0F;
			this.graphMain.XText = null;
			this.graphMain.YMax = 100F;
			this.graphMain.YMin = 0F;
			this.graphMain.YText = null;
			this.graphMain.OnTouchYAxis += new MILEDEX.WinCEControls.OnTouchYAxisDelegate(this.graphMain_OnTouchYAxis);
			// 
			// timeScrollBar1
			// 
			this.timeScrollBar1.BackColor = System.Drawing.Color.Silver;
			this.timeScrollBar1.DelayBeforeAutomaticScroll = 0;
			this.timeScrollBar1.LabelXEnd = null;
			this.timeScrollBar1.LabelXNow = null;
			this.timeScrollBar1.LabelXStart = null;
			this.timeScrollBar1.LargeChange = 2;
			this.timeScrollBar1.Location = new System.Drawing.Point(43, 416);
			this.timeScrollBar1.Maximum = 100;
			this.timeScrollBar1.Minimum = 0;
			this.timeScrollBar1.Silent = true;
			this.timeScrollBar1.Size = new System.Drawing.Size(720, 23);
			this.timeScrollBar1.SmallChange = 1;
			this.timeScrollBar1.Value = 90;
			// 
			// btnYMaxUp
			// 
			this.btnYMaxUp.BackColorControl = null;
			this.btnYMaxUp.Blink = 0;
			this.btnYMaxUp.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnYMaxUp.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnYMaxUp.ForeColor = System.Drawing.Color.Black;
			this.btnYMaxUp.LastControl = null;
			this.btnYMaxUp.Location = new System.Drawing.Point(8, 96);
			this.btnYMaxUp.MultipleLines = false;
			this.btnYMaxUp.NextControl = null;
			this.btnYMaxUp.NormalImage = null;
			this.btnYMaxUp.PressedImage = null;
			this.btnYMaxUp.RepeatKey = false;
			this.btnYMaxUp.Size = new System.Drawing.Size(32, 32);
			this.btnYMaxUp.Transparent = false;
			this.btnYMaxUp.Type = MILEDEX.WinCEControls.KeyType.UpKey;
			this.btnYMaxUp.Click += new System.EventHandler(this.btnYMaxUp_Click);
			// 
			// btnYMinUp
			// 
			this.btnYMinUp.BackColorControl = null;
			this.btnYMinUp.Blink = 0;
			this.btnYMinUp.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnYMinUp.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnYMinUp.ForeColor = System.Drawing.Color.Black;
			this.btnYMinUp.LastControl = null;
			this.btnYMinUp.Location = new System.Drawing.Point(8, 312);
			this.btnYMinUp.MultipleLines = false;
			this.btnYMinUp.NextControl = null;
			this.btnYMinUp.NormalImage = null;
			this.btnYMinUp.PressedImage = null;
			this.btnYMinUp.RepeatKey = false;
			this.btnYMinUp.Size = new System.Drawing.Size(32, 32);
			this.btnYMinUp.Transparent = false;
			this.btnYMinUp.Type = MILEDEX.WinCEControls.KeyType.UpKey;
			this.btnYMinUp.Click += new System.EventHandler(this.btnYMinUp_Click);
			// 
			// btnYMaxDown
			// 
			this.btnYMaxDown.BackColorControl = null;
			this.btnYMaxDown.Blink = 0;
			this.btnYMaxDown.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnYMaxDown.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnYMaxDown.ForeColor = System.Drawing.Color.Black;
			this.btnYMaxDown.LastControl = null;
			this.btnYMaxDown.Location = new System.Drawing.Point(8, 160);
			this.btnYMaxDown.MultipleLines = false;
			this.btnYMaxDown.NextControl = null;
			this.btnYMaxDown.NormalImage = null;
			this.btnYMaxDown.PressedImage = null;
			this.btnYMaxDown.RepeatKey = false;
			this.btnYMaxDown.Size = new System.Drawing.Size(32, 32);
			this.btnYMaxDown.Transparent = false;
			this.btnYMaxDown.Type = MILEDEX.WinCEControls.KeyType.DownKey;
			this.btnYMaxDown.Click += new System.EventHandler(this.btnYMaxDown_Click);
			// 
			// btnYMinDown
			// 
			this.btnYMinDown.BackColorControl = null;
			this.btnYMinDown.Blink = 0;
			this.btnYMinDown.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnYMinDown.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnYMinDown.ForeColor = System.Drawing.Color.Black;
			this.btnYMinDown.LastControl = null;
			this.btnYMinDown.Location = new System.Drawing.Point(8, 376);
			this.btnYMinDown.MultipleLines = false;
			this.btnYMinDown.NextControl = null;
			this.btnYMinDown.NormalImage = null;
			this.btnYMinDown.PressedImage = null;
			this.btnYMinDown.RepeatKey = false;
			this.btnYMinDown.Size = new System.Drawing.Size(32, 32);
			this.btnYMinDown.Transparent = false;
			this.btnYMinDown.Type = MILEDEX.WinCEControls.KeyType.DownKey;
			this.btnYMinDown.Click += new System.EventHandler(this.btnYMinDown_Click);
			// 
			// btnYMinZero
			// 
			this.btnYMinZero.BackColorControl = null;
			this.btnYMinZero.Blink = 0;
			this.btnYMinZero.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnYMinZero.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnYMinZero.LastControl = null;
			this.btnYMinZero.Location = new System.Drawing.Point(8, 344);
			this.btnYMinZero.MultipleLines = false;
			this.btnYMinZero.NextControl = null;
			this.btnYMinZero.NormalImage = null;
			this.btnYMinZero.PressedImage = null;
			this.btnYMinZero.RepeatKey = false;
			this.btnYMinZero.Size = new System.Drawing.Size(32, 32);
			this.btnYMinZero.Text = "0";
			this.btnYMinZero.Transparent = false;
			this.btnYMinZero.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnYMinZero.Click += new System.EventHandler(this.btnYMinZero_Click);
			// 
			// btnYMaxDefault
			// 
			this.btnYMaxDefault.BackColorControl = null;
			this.btnYMaxDefault.Blink = 0;
			this.btnYMaxDefault.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnYMaxDefault.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnYMaxDefault.LastControl = null;
			this.btnYMaxDefault.Location = new System.Drawing.Point(8, 128);
			this.btnYMaxDefault.MultipleLines = false;
			this.btnYMaxDefault.NextControl = null;
			this.btnYMaxDefault.NormalImage = null;
			this.btnYMaxDefault.PressedImage = null;
			this.btnYMaxDefault.RepeatKey = false;
			this.btnYMaxDefault.Size = new System.Drawing.Size(32, 32);
			this.btnYMaxDefault.Text = "=";
			this.btnYMaxDefault.Transparent = false;
			this.btnYMaxDefault.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnYMaxDefault.Click += new System.EventHandler(this.btnYMaxDefault_Click);
			// 
			// graphResiduals
			// 
			this.graphResiduals.AutoZero = true;
			this.graphResiduals.BackColor = System.Drawing.Color.White;
			this.graphResiduals.EndDateTime = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.graphResiduals.FadingTrend = 0;
			this.graphResiduals.FadingValue = 0;
			this.graphResiduals.FutureBorderColor = System.Drawing.Color.Red;
			this.graphResiduals.Location = new System.Drawing.Point(40, 448);
			this.graphResiduals.NrOfDecimals = 1;
			this.graphResiduals.RedScale = false;
			this.graphResiduals.ShowDate = false;
			this.graphResiduals.ShowTime = false;
			this.graphResiduals.Size = new System.Drawing.Size(752, 120);
			this.graphResiduals.StartDateTime = new System.DateTime(0);
			this.graphResiduals.theLabel = ">999.9";
			this.graphResiduals.theTimeScrollBar = null;
			this.graphResiduals.theXYSeries = null;
			this.graphResiduals.Unit = "mM";
			this.graphResiduals.XMax = 100F;
			this.graphResiduals.XMin = 0F;
			this.graphResiduals.XText = null;
			this.graphResiduals.YMax = 100F;
			this.graphResiduals.YMin = 0F;
			this.graphResiduals.YText = null;
			this.graphResiduals.OnTouchYAxis += new MILEDEX.WinCEControls.OnTouchYAxisDelegate(this.graphResiduals_OnTouchYAxis);
			// 
			// btnScrollStart
			// 
			this.btnScrollStart.BackColor = System.Drawing.Color.LightGray;
			this.btnScrollStart.BackColorControl = null;
			this.btnScrollStart.Blink = 0;
			this.btnScrollStart.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.TextAndImage;
			this.btnScrollStart.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnScrollStart.LastControl = null;
			this.btnScrollStart.Location = new System.Drawing.Point(8, 416);
			this.btnScrollStart.MultipleLines = false;
			this.btnScrollStart.NextControl = null;
			this.btnScrollStart.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnScrollStart.NormalImage")));
			this.btnScrollStart.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnScrollStart.PressedImage")));
			this.btnScrollStart.RepeatKey = false;
			this.btnScrollStart.Size = new System.Drawing.Size(35, 23);
			this.btnScrollStart.Transparent = false;
			this.btnScrollStart.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnScrollStart.Click += new System.EventHandler(this.btnScrollStart_Click);
			// 
			// btnScrollEnd
			// 
			this.btnScrollEnd.BackColor = System.Drawing.Color.LightGray;
			this.btnScrollEnd.BackColorControl = null;
			this.btnScrollEnd.Blink = 0;
			this.btnScrollEnd.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.TextAndImage;
			this.btnScrollEnd.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnScrollEnd.LastControl = null;
			this.btnScrollEnd.Location = new System.Drawing.Point(763, 416);
			this.btnScrollEnd.MultipleLines = false;
			this.btnScrollEnd.NextControl = null;
			this.btnScrollEnd.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnScrollEnd.NormalImage")));
			this.btnScrollEnd.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnScrollEnd.PressedImage")));
			this.btnScrollEnd.RepeatKey = false;
			this.btnScrollEnd.Size = new System.Drawing.Size(35, 23);
			this.btnScrollEnd.Transparent = false;
			this.btnScrollEnd.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnScrollEnd.Click += new System.EventHandler(this.btnScrollEnd_Click);
			// 
			// FormServiceGraph
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(800, 578);
			this.ControlBox = false;
			this.Controls.Add(this.btnScrollStart);
			this.Controls.Add(this.btnScrollEnd);
			this.Controls.Add(this.graphResiduals);
			this.Controls.Add(this.btnYMaxDefault);
			this.Controls.Add(this.btnYMinZero);
			this.Controls.Add(this.btnYMinDown);
			this.Controls.Add(this.btnYMaxDown);
			this.Controls.Add(this.btnYMinUp);
			this.Controls.Add(this.btnYMaxUp);
			this.Controls.Add(this.timeScrollBar1);
			this.Controls.Add(this.graphMain);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "FormServiceGraph";
			this.Load += new System.EventHandler(this.FormServiceGraph_Load);

		}

		/// <summary>
		/// The data comes back in volts and is scaled by 1000 to match the "mV" unit, so 0.25 V
		/// plots as 250. An empty residual series is passed because solvent blanks have no
		/// residuals.
		/// </summary>
		internal void LoadWaterValues()
		{
			WaterValueData[] waterValue = theIViewController.GetWaterValues(true, true, true);
			MILEDEX.SeriesBase.Series theHistorySeries = new MILEDEX.SeriesBase.Series();
			MILEDEX.SeriesBase.Series residualSeries = new MILEDEX.SeriesBase.Series();

			foreach (WaterValueData aWaterValue in waterValue)
			{
				theHistorySeries.theXYPoints.Add(new XYPointMD(aWaterValue.theTime, aWaterValue.theWaterValueInVolt*1000, "mV", 0, SampleStatusCode.measurement_OK, 0, ""));
			}
			// Sort runs before display so points are in order whatever order the controller
			// returned them in.
			theHistorySeries.Sort();
			DisplaySeries(theHistorySeries, residualSeries, false, "Solvent blanks", "mV");
		}

		/// <summary>
		/// Returns the time of the first point after sorting, or DateTime.MinValue when the curve
		/// is empty. The caller prints either one as the curve's date.
		/// </summary>
		internal DateTime LoadAbsorptionCurve(string text, AbsorptionCurveEnum curveType, string analyteCode, uint historyCount)
		{
			ResidualData[] residuals;
			AbsorptionData[] absorptionCurve = theIViewController.GetAbsorptionCurve(curveType, analyteCode, historyCount, out residuals);
			MILEDEX.SeriesBase.Series abstractionSeries = new MILEDEX.SeriesBase.Series();

			foreach (AbsorptionData aAbsorptionValue in absorptionCurve)
			{
				abstractionSeries.theXYPoints.Add(new XYPointMD(aAbsorptionValue.theTime, aAbsorptionValue.AbsorbanceValue, "mAbs", 0, SampleStatusCode.measurement_OK, 0, ""));
			}
			abstractionSeries.Sort();
			MILEDEX.SeriesBase.Series residualSeries = new MILEDEX.SeriesBase.Series();
			// Residuals may come back null from the out parameter. In that case the residual
			// series stays empty instead of throwing.
			if (residuals != null)
			{
				foreach (ResidualData aResidual in residuals)
				{
					residualSeries.theXYPoints.Add(new XYPointMD(aResidual.theTime, aResidual.Diff, "", 0, SampleStatusCode.measurement_OK, 0, ""));
				}
				residualSeries.Sort();
			}
			DisplaySeries(abstractionSeries, residualSeries, true, text, "mAbs");
			if (abstractionSeries.theXYPoints.Count > 0)
				return ((XYPoint)abstractionSeries.theXYPoints[0]).Time;
			return DateTime.MinValue;
		}

		internal void LoadCalibrationHistory(string analyteCode)
		{
			CalibrationFactor[] calibrationFactor = theIViewController.GetCalibrationDrift(analyteCode);
			MILEDEX.SeriesBase.Series theHistorySeries = new MILEDEX.SeriesBase.Series();

			foreach (CalibrationFactor aCalibrationFactor in calibrationFactor)
			{
				theHistorySeries.theXYPoints.Add(new XYPointMD(aCalibrationFactor.theTime, aCalibrationFactor.theCalibrationFactor, "", 0, SampleStatusCode.measurement_OK, 0, ""));
			}
			theHistorySeries.Sort();
			// A fresh empty series stands in for residuals, since calibration history has none.
			DisplaySeries(theHistorySeries, new MILEDEX.SeriesBase.Series(), false, "Calibration History", "response");
		}

		private void graphMain_OnTouchYAxis()
		{
			this.graphMain.InvalidateXYSeries();
		}

		private void cbtnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Setting SelectedIndex to 0 raises SelectedIndexChanged, which hides the substance and
		/// history inputs for the default solvent view.
		/// </summary>
		private void FormServiceGraph_Load(object sender, System.EventArgs e)
		{
			#region Positions of various controls.
			SetBounds(0, 0, 800, 568);
			#endregion
			cbGraphType.SelectedIndex = 0;
			cbSubstance.SelectedIndex = 0;
			updownHistory.Value = 0;
		}

		/// <summary>
		/// The case numbers follow the order of the items added to cbGraphType, so reordering those
		/// items changes which loader runs. Any exception is caught and ignored. Controls already
		/// changed before the failure keep their new state.
		/// </summary>
		private void btnDisplay_Click(object sender, System.EventArgs e)
		{
			try
			{
				DateTime newDateTime;

				switch (cbGraphType.SelectedIndex)
				{
					case 0: // Solvent
						// Time-based types attach graphMain to the scroll bar. Absorption types
						// detach it, because their view is a single curve, not a time range.
						timeScrollBar1.AddGraph(graphMain);
						this.graphResiduals.Visible = false;
						LoadWaterValues();
						// Called after loading so the scroll bar moves over the new data to its
						// far end.
						btnScrollEnd_Click(sender, e);
						this.lblDateTime.Text = "";
						break;
					case 1: // Calibration
						timeScrollBar1.RemoveGraph(graphMain);
						this.graphResiduals.Visible = true;
						// updownHistory is limited to 0..100, so the cast to uint cannot go
						// negative.
						newDateTime = LoadAbsorptionCurve("Calibration", AbsorptionCurveEnum.CALIBRATION, cbSubstance.Text, (uint)updownHistory.Value);
						this.lblDateTime.Text = newDateTime.ToString();
						break;
					case 2: // CalibrationBlank
						timeScrollBar1.RemoveGraph(graphMain);
						this.graphResiduals.Visible = true;
						newDateTime = LoadAbsorptionCurve("Blank", AbsorptionCurveEnum.BLANK, cbSubstance.Text, (uint)updownHistory.Value);
						this.lblDateTime.Text = newDateTime.ToString();
						break;
					case 3: // Sample
						timeScrollBar1.RemoveGraph(graphMain);
						this.graphResiduals.Visible = true;
						newDateTime = LoadAbsorptionCurve("Sample", AbsorptionCurveEnum.MD, cbSubstance.Text, (uint)updownHistory.Value);
						this.lblDateTime.Text = newDateTime.ToString();
						break;
					case 4: // Control
						timeScrollBar1.RemoveGraph(graphMain);
						this.graphResiduals.Visible = true;
						newDateTime = LoadAbsorptionCurve("Control", AbsorptionCurveEnum.CONTROL, cbSubstance.Text, (uint)updownHistory.Value);
						this.lblDateTime.Text = newDateTime.ToString();
						break;
					case 5: // CalibrationHistory
						timeScrollBar1.AddGraph(graphMain);
						this.graphResiduals.Visible = false;
						LoadCalibrationHistory(cbSubstance.Text);
						this.lblDateTime.Text = "";
						btnScrollEnd_Click(sender, e);
						break;
					default:
						break;
				}
				timeScrollBar1.Refresh();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows only the inputs the chosen type uses. Absorption types need substance and history
		/// count and do not scroll. Calibration history needs the substance only and scrolls in
		/// time.
		/// </summary>
		private void cbGraphType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (cbGraphType.SelectedIndex)
			{
				case 0: // Solvent
					cbSubstance.Visible = false;
					updownHistory.Visible = false;
					timeScrollBar1.Visible = true;
					btnScrollStart.Visible = true;
					btnScrollEnd.Visible = true;
					break;
				case 1: // Calibration
				case 2: // CalibrationBlank
				case 3: // Sample
				case 4: // Control
					cbSubstance.Visible = true;
					updownHistory.Visible = true;
					timeScrollBar1.Visible = false;
					btnScrollStart.Visible = false;
					btnScrollEnd.Visible = false;
					break;
				case 5: // CalibrationHistory
					cbSubstance.Visible = true;
					updownHistory.Visible = false;
					timeScrollBar1.Visible = true;
					btnScrollStart.Visible = true;
					btnScrollEnd.Visible = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Moves a limit about 10% away from or toward zero, then snaps it to 1, 2 or 5 times a
		/// power of ten. Example, up from 12: 12 becomes 13.2, the mantissa is 1.32 and the
		/// exponent is 1, it rounds up to 2, and the result is 20. Down from 20: 18.18 gives
		/// mantissa 1.818, which rounds down to 1, giving 10.
		/// </summary>
		private double NextLimit(double aValue, bool up)
		{
			if (up)
			{
				if (aValue != 0.0)
				{
					if (aValue > 0.0)
					{
						aValue *= 1.1;
					}
					else
					{
						aValue /= 1.1;
					}
				}
				else
				{
					// Zero has no logarithm, so a small fixed step is taken first. Going up from
					// zero gives 0.05, which the snapping below turns into 0.1.
					aValue = 0.05;
				}
			}
			else
			{
				if (aValue != 0.0)
				{
					if (aValue > 0.0)
					{
						aValue /= 1.1;
					}
					else
					{
						aValue *= 1.1;
					}
				}
				else
				{
					aValue = -0.05;
				}
			}
			double mantissa = Math.Log10(Math.Abs(aValue));
			int exponent = (int)System.Math.Floor(mantissa);
			mantissa -= (double)exponent;
			mantissa = System.Math.Pow(10, mantissa);
			// The XOR rounds the magnitude up when the value moves away from zero and down when it
			// moves toward zero. Example: up from -10 gives -9.09, whose magnitude snaps down to
			// 5, so the result is -5.
			if (up ^ (aValue < 0.0))
			{
				if (mantissa < 1.0)
					mantissa = 1.0;
				else if (mantissa < 2.0)
					mantissa = 2.0;
				else if (mantissa < 5.0)
					mantissa = 5.0;
				else if (mantissa < 10.0)
				{
					// A mantissa between 5 and 10 rounds up to 1 at the next power of ten, for
					// example 7 becomes 10.
					mantissa = 1.0;
					exponent++;
				}
			}
			else
			{
				if (mantissa > 10.0)
					mantissa = 10.0;
				else if (mantissa > 5.0)
					mantissa = 5.0;
				else if (mantissa > 2.0)
					mantissa = 2.0;
				else if (mantissa > 1.0)
					mantissa = 1.0;
			}
			mantissa *= System.Math.Pow(10, (double)exponent);
			// The sign is restored here because the snapping worked on the absolute value.
			if (aValue < 0.0)
				mantissa = -mantissa;
			return mantissa;
		}

		/// <summary>
		/// Each Y button changes one end of the interval and keeps the other. It then invalidates
		/// the graph, the axis and the series so all three redraw.
		/// </summary>
		private void btnYMaxUp_Click(object sender, System.EventArgs e)
		{
			double newYMax = NextLimit(this.graphMain.yAxis.EndValue, true);
			this.graphMain.SetYInterval(this.graphMain.yAxis.BeginValue, newYMax);
			this.graphMain.Invalidate();
			this.graphMain.yAxis.Invalidate();
			this.graphMain.InvalidateXYSeries();
		}

		private void btnYMaxDefault_Click(object sender, System.EventArgs e)
		{
			// Adds 10% headroom and rounds both ends to one decimal. For example, lastMax 47.3
			// gives 52.03, rounded to 52.0.
			this.graphMain.SetYInterval(Math.Round(lastMin, 1), Math.Round(lastMax * 1.1, 1));
			this.graphMain.Invalidate();
			this.graphMain.yAxis.Invalidate();
			this.graphMain.InvalidateXYSeries();
		}

		private void btnYMaxDown_Click(object sender, System.EventArgs e)
		{
			double newYMax = NextLimit(this.graphMain.yAxis.EndValue, false);
			this.graphMain.SetYInterval(this.graphMain.yAxis.BeginValue, newYMax);
			this.graphMain.Invalidate();
			this.graphMain.yAxis.Invalidate();
			this.graphMain.InvalidateXYSeries();
		}

		private void btnYMinZero_Click(object sender, System.EventArgs e)
		{
			this.graphMain.SetYInterval(0.0, this.graphMain.yAxis.EndValue);
			this.graphMain.Invalidate();
			this.graphMain.yAxis.Invalidate();
			this.graphMain.InvalidateXYSeries();
		}

		private void btnYMinUp_Click(object sender, System.EventArgs e)
		{
			double newYMin = NextLimit(this.graphMain.yAxis.BeginValue, true);
			this.graphMain.SetYInterval(newYMin, this.graphMain.yAxis.EndValue);
			this.graphMain.Invalidate();
			this.graphMain.yAxis.Invalidate();
			this.graphMain.InvalidateXYSeries();
		}

		private void btnYMinDown_Click(object sender, System.EventArgs e)
		{
			double newYMin = NextLimit(this.graphMain.yAxis.BeginValue, false);
			this.graphMain.SetYInterval(newYMin, this.graphMain.yAxis.EndValue);
			this.graphMain.Invalidate();
			this.graphMain.yAxis.Invalidate();
			this.graphMain.InvalidateXYSeries();
		}

		/// <summary>
		/// The null check lets an axis touch on the residual graph before any data is loaded redraw
		/// without touching the series.
		/// </summary>
		private void graphResiduals_OnTouchYAxis()
		{
			this.graphResiduals.Invalidate();
			if (this.graphResiduals.theXYSeries != null)
				this.graphResiduals.InvalidateXYSeries();
		}

		private void btnScrollStart_Click(object sender, System.EventArgs e)
		{
			// A large negative offset is passed to scroll toward the start, and btnScrollEnd_Click
			// passes a large positive one to scroll toward the end.
			this.timeScrollBar1.TimeScroll(-1000000);
		}

		private void btnScrollEnd_Click(object sender, System.EventArgs e)
		{
			this.timeScrollBar1.TimeScroll(1000000);
		}
	}
}
