/*
 * Runs an interactive, step-by-step check of the instrument's handle and bottle sensors. ResetTest
 * builds an ordered list of SensorTest steps, each pairing a bit mask of the sensor word with the
 * level it must show, and the label prompts the user for the current step. A timer polls
 * theViewController.GetSensors and redraws the list whenever any masked bit flips, so the Active
 * column follows the hardware live. OK grades the current step against a fresh sensor read and
 * Skip marks it skipped; both advance _currentStep, and RefreshAll rebuilds the view from the
 * list. The finished list can be saved to a log file and optionally printed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;

namespace MILEDEX.ServiceGUI_Iscus
{
	/// <summary>
	/// Shows the test in a borderless 800x600 window. The constructor does not fill the step list,
	/// so it stays empty until ResetTest is called, either from outside or through Restart Test.
	/// </summary>
	public class FormSensorTest : System.Windows.Forms.Form
	{
		/// <summary>
		/// Single-bit masks into the 32-bit word returned by GetSensors. The masks shifted by 16
		/// address the upper half of that word; for example, WASH_BOTTLE_PATTERN is 0x0002 &lt;&lt;
		/// 16 = 0x00020000.
		/// </summary>
		private const uint RACK_NOT_OK_PATTERN = 0x20;
		private const uint VIAL_NOT_OK_PATTERN = 0x20;
		private const uint X_HOME_POSITION_PATTERN = 0x02;
		private const uint CANNULA_SENSOR_PATTERN = 0x04;
		private const uint Z_TOP_POSITION_PATTERN = 0x08;
		private const uint RACK_POSITION_SENSOR_PATTERN = 0x10;
		private const uint VIAL_HOME_POSITION_PATTERN = 0x01;
		private const uint REAGENT_HOME_POSITION_PATTERN = 0x40;
		private const uint POSITION_VIAL1_PATTERN = 0x0800;
		private const uint POSITION_VIAL2_PATTERN = 0x1000;
		private const uint POSITION_VIAL3_PATTERN = 0x2000;
		private const uint POSITION_VIAL4_PATTERN = 0x4000;
		private const uint SYRINGE_HOME_POSITION_PATTERN = 0x8000;
		private const uint WASH_BOTTLE_PATTERN = 0x0002 << 16;
		private const uint WASTE_BOTTLE_PATTERN = 0x0001 << 16;
		private const uint WASH_WASTE_DOOR_SENSOR_PATTERN = 0x0004 << 16;
		private const uint WASH_HOME_POSITION_PATTERN = 0x08 << 16;
		private const uint WASH_EMPTY_PATTERN = 0x0010 << 16;
		private const uint WASTE_FULL_PATTERN = 0x0020 << 16;
		private const uint WASHBIN_EMPTY_PATTERN = 0x0040 << 16;
		private const uint UNUSED1_PATTERN = 0x0080 << 16;
		private const uint UNUSED2_PATTERN = 0x0100 << 16;

		/// <summary>
		/// Indexes into imgStatusIcons, so these values must match the order of the five Images.Add
		/// calls in InitializeComponent.
		/// </summary>
		private const int ICON_NOT_TESTED = 0;
		private const int ICON_TESTING = 1;
		private const int ICON_NOT_TEST_FAILED = 2;
		private const int ICON_NOT_TEST_OK = 3;
		private const int ICON_SKIPPED = 4;
		
		private System.Windows.Forms.ImageList imgStatusIcons;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnEndTest;
		private System.Windows.Forms.ColumnHeader colHdrName;
		private System.Windows.Forms.ColumnHeader colHdrStatus;
		private Model_ServiceGUI theModel;
		private System.Windows.Forms.ColumnHeader colHdrResult;
		private System.Windows.Forms.Button btnPrintReport;
		private System.Windows.Forms.ListView lviewResult;
		private System.Windows.Forms.Button btnSkip;
		private System.Windows.Forms.Timer tmrCheckSensors;
		private System.Windows.Forms.ColumnHeader colHdrActive;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblInstructionText;
		private System.Windows.Forms.Button btnRestartTest;
        internal IViewController theViewController;

		private uint[] POSITION_VIAL_PATTERNS = new uint[]{POSITION_VIAL1_PATTERN, POSITION_VIAL2_PATTERN, POSITION_VIAL3_PATTERN, POSITION_VIAL4_PATTERN};

		/// <summary>
		/// Each sensor is tested as a pair of steps with the same mask. The step with ActiveHigh
		/// true passes when the bit is set, and the step with ActiveHigh false passes when the bit
		/// is clear; the instruction tells the user how to produce that state.
		/// </summary>
		private string SENSOR_RINSE_HANDLE_OPEN					= "Rinse/Waste handle UP";
		private string TEST_INSTRUCTION_RINSE_HANDLE_OPEN		= "Lift the Rinse/Waste handle";
		private uint PATTERN_RINSE_HANDLE_OPEN					= WASH_WASTE_DOOR_SENSOR_PATTERN;
		private bool ACTIVE_HIGH_RINSE_HANDLE_OPEN				= true;

		private string SENSOR_RINSE_HANDLE_CLOSED				= "Rinse/Waste handle DOWN";
		private string TEST_INSTRUCTION_RINSE_HANDLE_CLOSED		= "Lower the Rinse/Waste handle";
		private uint PATTERN_RINSE_HANDLE_CLOSED				= WASH_WASTE_DOOR_SENSOR_PATTERN;
		private bool ACTIVE_HIGH_RINSE_HANDLE_CLOSED			= false;
	
		private string SENSOR_RINSE_BOTTLE_PRESENT				= "Rinse bottle present";
		private string TEST_INSTRUCTION_RINSE_BOTTLE_PRESENT	= "Insert the rinse bottle";
		private uint PATTERN_RINSE_BOTTLE_PRESENT				= WASH_BOTTLE_PATTERN;
		private bool ACTIVE_HIGH_RINSE_BOTTLE_PRESENT			= true;

		private string SENSOR_RINSE_BOTTLE_NOT_PRESENT			= "Rinse bottle NOT present";
		private string TEST_INSTRUCTION_RINSE_BOTTLE_NOT_PRESENT= "Remove the rinse bottle";
		private uint PATTERN_RINSE_BOTTLE_NOT_PRESENT			= WASH_BOTTLE_PATTERN;
		private bool ACTIVE_HIGH_RINSE_BOTTLE_NOT_PRESENT		= false;

		private string SENSOR_WASTE_BOTTLE_PRESENT				= "Waste bottle present";
		private string TEST_INSTRUCTION_WASTE_BOTTLE_PRESENT	= "Insert the Waste bottle";
		private uint PATTERN_WASTE_BOTTLE_PRESENT				= WASTE_BOTTLE_PATTERN;
		private bool ACTIVE_HIGH_WASTE_BOTTLE_PRESENT			= true;

		private string SENSOR_WASTE_BOTTLE_NOT_PRESENT			= "Waste bottle NOT present";
		private string TEST_INSTRUCTION_WASTE_BOTTLE_NOT_PRESENT= "Remove the Waste bottle";
		private uint PATTERN_WASTE_BOTTLE_NOT_PRESENT			= WASTE_BOTTLE_PATTERN;
		private bool ACTIVE_HIGH_WASTE_BOTTLE_NOT_PRESENT		= false;

		private string SENSOR_RINSE_BOTTLE_EMPTY				= "Rinse bottle empty";
		private string TEST_INSTRUCTION_RINSE_BOTTLE_EMPTY		= "Insert an empty Rinse bottle";
		private uint PATTERN_RINSE_BOTTLE_EMPTY					= WASH_EMPTY_PATTERN;
		private bool ACTIVE_HIGH_RINSE_BOTTLE_EMPTY				= true;

		private string SENSOR_RINSE_BOTTLE_NOT_EMPTY			= "Rinse bottle NOT empty";
		private string TEST_INSTRUCTION_RINSE_BOTTLE_NOT_EMPTY	= "Insert a Rinse bottle filled with fluid";
		private uint PATTERN_RINSE_BOTTLE_NOT_EMPTY				= WASH_EMPTY_PATTERN;
		private bool ACTIVE_HIGH_RINSE_BOTTLE_NOT_EMPTY			= false;

		private string SENSOR_WASTE_BOTTLE_FULL					= "Waste bottle full";
		private string TEST_INSTRUCTION_WASTE_BOTTLE_FULL		= "Insert a Waste bottle filled with fluid";
		private uint PATTERN_WASTE_BOTTLE_FULL					= WASTE_FULL_PATTERN;
		private bool ACTIVE_HIGH_WASTE_BOTTLE_FULL				= true;

		private string SENSOR_WASTE_BOTTLE_NOT_FULL				= "Waste bottle NOT full";
		private string TEST_INSTRUCTION_WASTE_BOTTLE_NOT_FULL	= "Insert an empty Waste bottle";
		private uint PATTERN_WASTE_BOTTLE_NOT_FULL				= WASTE_FULL_PATTERN;
		private bool ACTIVE_HIGH_WASTE_BOTTLE_NOT_FULL			= false;


		/// <summary>
		/// Index into _sensorTests of the step being prompted. Next increments it with no upper
		/// limit, so every use checks it against Count first.
		/// </summary>
		private int _currentStep;

		/// <summary>
		/// Holds SensorTest objects in the order the user works through them; ResetTest rebuilds
		/// it.
		/// </summary>
		private ArrayList _sensorTests = new ArrayList();

		public FormSensorTest(IViewController aViewController, Model_ServiceGUI aModel)
		{
			InitializeComponent();
			this.theViewController = aViewController;
			this.theModel = aModel;
			theModel.FormCreated(this);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSensorTest));
			this.lviewResult = new System.Windows.Forms.ListView();
			this.colHdrName = new System.Windows.Forms.ColumnHeader();
			this.colHdrStatus = new System.Windows.Forms.ColumnHeader();
			this.colHdrResult = new System.Windows.Forms.ColumnHeader();
			this.colHdrActive = new System.Windows.Forms.ColumnHeader();
			this.imgStatusIcons = new System.Windows.Forms.ImageList();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnEndTest = new System.Windows.Forms.Button();
			this.btnPrintReport = new System.Windows.Forms.Button();
			this.btnRestartTest = new System.Windows.Forms.Button();
			this.btnSkip = new System.Windows.Forms.Button();
			this.tmrCheckSensors = new System.Windows.Forms.Timer();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblInstructionText = new System.Windows.Forms.Label();
			this.lviewResult.Columns.Add(this.colHdrName);
			this.lviewResult.Columns.Add(this.colHdrStatus);
			this.lviewResult.Columns.Add(this.colHdrResult);
			this.lviewResult.Columns.Add(this.colHdrActive);
			this.lviewResult.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lviewResult.Location = new System.Drawing.Point(8, 128);
			this.lviewResult.Size = new System.Drawing.Size(776, 352);
			this.lviewResult.SmallImageList = this.imgStatusIcons;
			this.lviewResult.View = System.Windows.Forms.View.Details;
			this.colHdrName.Text = "Name";
			this.colHdrName.Width = 300;
			this.colHdrStatus.Text = "Status";
			this.colHdrStatus.Width = 150;
			this.colHdrResult.Text = "Result";
			this.colHdrResult.Width = 150;
			this.colHdrActive.Text = "Active";
			this.colHdrActive.Width = 150;
			this.imgStatusIcons.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));
			this.imgStatusIcons.Images.Add((System.Drawing.Image)(resources.GetObject("resource1")));
			this.imgStatusIcons.Images.Add((System.Drawing.Image)(resources.GetObject("resource2")));
			this.imgStatusIcons.Images.Add((System.Drawing.Image)(resources.GetObject("resource3")));
			this.imgStatusIcons.Images.Add((System.Drawing.Image)(resources.GetObject("resource4")));
			this.imgStatusIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.btnOK.Location = new System.Drawing.Point(272, 80);
			this.btnOK.Size = new System.Drawing.Size(72, 32);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnEndTest.Location = new System.Drawing.Point(368, 504);
			this.btnEndTest.Size = new System.Drawing.Size(120, 32);
			this.btnEndTest.Text = "End Test";
			this.btnEndTest.Click += new System.EventHandler(this.btnEndTest_Click);
			this.btnPrintReport.Location = new System.Drawing.Point(504, 504);
			this.btnPrintReport.Size = new System.Drawing.Size(112, 32);
			this.btnPrintReport.Text = "Print Report";
			this.btnPrintReport.Click += new System.EventHandler(this.btnPrintReport_Click);
			this.btnRestartTest.Location = new System.Drawing.Point(120, 504);
			this.btnRestartTest.Size = new System.Drawing.Size(152, 32);
			this.btnRestartTest.Text = "Restart Test";
			this.btnRestartTest.Click += new System.EventHandler(this.btnRestartTest_Click);
			this.btnSkip.Location = new System.Drawing.Point(504, 80);
			this.btnSkip.Size = new System.Drawing.Size(72, 32);
			this.btnSkip.Text = "Skip";
			this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
			this.tmrCheckSensors.Enabled = true;
			this.tmrCheckSensors.Tick += new System.EventHandler(this.tmrCheckSensors_Tick);
			this.panel1.BackColor = System.Drawing.Color.DarkOrange;
			this.panel1.Controls.Add(this.lblInstructionText);
			this.panel1.Location = new System.Drawing.Point(96, 8);
			this.panel1.Size = new System.Drawing.Size(632, 72);
			this.lblInstructionText.Size = new System.Drawing.Size(624, 72);
			this.lblInstructionText.Text = "label1";
			this.lblInstructionText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.PapayaWhip;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnSkip);
			this.Controls.Add(this.btnRestartTest);
			this.Controls.Add(this.btnPrintReport);
			this.Controls.Add(this.btnEndTest);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lviewResult);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Sensor Test";
			this.Closed += new System.EventHandler(this.FormSensorTest_Closed);

		}

		#endregion

		/// <summary>
		/// Moves to the following step and redraws, which also updates the instruction label. OK
		/// and Skip both call it after acting on the current step.
		/// </summary>
		private void Next()
		{
			_currentStep ++;
			RefreshAll();
		}

		#region Sensor Tests

		/// <summary>
		/// One step of the test: its mask and expected level, the text shown for it, its progress,
		/// and the last sensor level seen, which feeds the Active column.
		/// </summary>
		private class SensorTest
		{
			public uint Pattern;
			public bool ActiveHigh;

			public string TestInstruction;
			public string SensorName;
			
			public TestStatus Status;
			public TestResult Result;

			/// <summary>
			/// Starts false, so a set bit on the first poll counts as a change and triggers a
			/// redraw.
			/// </summary>
			private bool _lastKnownState;

			public SensorTest(string aName, string anInstruction, uint aPattern, bool isActiveHigh)
			{
				this.SensorName = aName;
				this.TestInstruction = anInstruction;
				this.Pattern = aPattern;
				this.ActiveHigh = isActiveHigh;
			}

			/// <summary>
			/// Returns true only when the masked bit differs from the last poll, which lets
			/// CheckSensors skip redraws when nothing moved. It tracks the raw level and does not
			/// depend on ActiveHigh.
			/// </summary>
			public bool UpdateState(uint sensorState)
			{
				bool newState = (sensorState & Pattern) != 0;
				if (newState != _lastKnownState)
				{
					_lastKnownState = newState;
					return true;
				}
				return false;
			}

			public void BeginTest()
			{
				Status = TestStatus.active;
				Result = TestResult.unknown;
			}

			public void SkipTest()
			{
				Status = TestStatus.skipped;
				Result = TestResult.unknown;
			}

			/// <summary>
			/// Grades against the word passed in. With Pattern 0x00040000 and ActiveHigh false, a
			/// reading of 0x00040004 gives a nonzero AND and so FAILED, while 0x00000004 gives OK.
			/// Both branches set a result, so a performed step always ends OK or FAILED.
			/// </summary>
			public void CompleteTest(uint statusPattern)
			{
				if ( ((statusPattern & Pattern) > 0 && ActiveHigh) ||
					 ((statusPattern & Pattern) == 0 && ! ActiveHigh) )
				{
					Result = TestResult.ok;
				}
				else
				{
					Result = TestResult.failed;
				}

				Status = TestStatus.performed;
			}

			private string GetStatusString()
			{
				switch (Status)
				{
					case TestStatus.waiting: return "Waiting...";
					case TestStatus.active: return "Active";
					case TestStatus.performed: return "Performed";
					case TestStatus.skipped: return "(skipped)";
				}
				return "6has83hjas98y3";
			}

			private string GetResultString()
			{
				switch (Result)
				{
					case TestResult.unknown: return "";
					case TestResult.ok: return "OK";
					case TestResult.failed: return "FAILED";
				}
				return "6haae83jds983";
			}

			/// <summary>
			/// The checks run in order: waiting and active come first, then the result. The skipped
			/// branch is reached only because SkipTest leaves the result unknown. A new step starts
			/// as waiting, because that is the enum's first member and the field's default.
			/// </summary>
			public ListViewItem GetListItem()
			{
				int iconIndex = ICON_NOT_TESTED;
				if (Status == TestStatus.waiting)
				{
					iconIndex = ICON_NOT_TESTED;
				}
				else if (Status == TestStatus.active)
				{
					iconIndex = ICON_TESTING;
				}
				else if (Result == TestResult.ok)
				{
					iconIndex = ICON_NOT_TEST_OK;
				}
				else if (Result == TestResult.failed)
				{
					iconIndex = ICON_NOT_TEST_FAILED;
				}
				else if (Status == TestStatus.skipped)
				{
					iconIndex = ICON_SKIPPED;
				}

				string checkString;
				// Shows the sensor level from the last poll, whether or not the step passed.
				if (_lastKnownState)
				{
					checkString = "1 ACTIVE";
				}
				else
				{
					checkString = "0 inactive";
				}

				// The column order matches the Name, Status, Result and Active headers added in
				// InitializeComponent.
				return  new System.Windows.Forms.ListViewItem(new string[]
					{
						SensorName,
						GetStatusString(),
						GetResultString(),
						checkString
					}, iconIndex);
			}

			/// <summary>
			/// Gives one line per step in the report.
			/// </summary>
			public override string ToString()
			{
				return string.Format("{0} {1} {2}", SensorName, GetStatusString(), GetResultString());
			}

			public enum TestResult
			{
				unknown,
				ok,
				failed
			}

			public enum TestStatus
			{
				waiting,
				active,
				performed,
				skipped
			}

		}

		/// <summary>
		/// Runs on every timer tick. Each step receives the same word, so both steps of a pair flip
		/// together.
		/// </summary>
		private void CheckSensors()
		{
			uint sensorValues = theViewController.GetSensors();

			bool changed = false;

			// for each sensor: update state
			foreach(SensorTest t in this._sensorTests)
			{
				if (t.UpdateState(sensorValues))
				{
					changed = true;
				}
			}

			// if any status changed, refresh
			if (changed)
			{
				RefreshAll();
			}
		}

		/// <summary>
		/// Reads the sensors again at click time rather than using the last polled word. Past the
		/// last step it does nothing.
		/// </summary>
		private void PerformCheck()
		{
			// first check if step is in bounds
			if (_currentStep < _sensorTests.Count)
			{
				SensorTest test = _sensorTests[_currentStep] as SensorTest;
				test.CompleteTest(theViewController.GetSensors());
			}
		}

		/// <summary>
		/// Past the last step it does nothing, but the following Next still advances the index.
		/// </summary>
		private void SkipCurrentTest()
		{
			// first check if step is in bounds
			if (_currentStep < _sensorTests.Count)
			{
				SensorTest test = _sensorTests[_currentStep] as SensorTest;
				test.SkipTest();
			}
		}

		/// <summary>
		/// Starts over with new SensorTest objects, so every status returns to waiting and every
		/// last known level to false. The list has eight steps, or ten on HS12 hardware, which
		/// inserts the rinse bottle presence pair after the handle pair.
		/// </summary>
		public void ResetTest()
		{
			_currentStep = 0;
			_sensorTests.Clear();

			_sensorTests.Add(new SensorTest(SENSOR_RINSE_HANDLE_OPEN,		TEST_INSTRUCTION_RINSE_HANDLE_OPEN,		PATTERN_RINSE_HANDLE_OPEN,			ACTIVE_HIGH_RINSE_HANDLE_OPEN));
			_sensorTests.Add(new SensorTest(SENSOR_RINSE_HANDLE_CLOSED,		TEST_INSTRUCTION_RINSE_HANDLE_CLOSED,	PATTERN_RINSE_HANDLE_CLOSED,		ACTIVE_HIGH_RINSE_HANDLE_CLOSED));
            if (theModel.theHardware.MachineVersion == MachineHardwareEnum.HS12)
            {
                _sensorTests.Add(new SensorTest(SENSOR_RINSE_BOTTLE_PRESENT, TEST_INSTRUCTION_RINSE_BOTTLE_PRESENT, PATTERN_RINSE_BOTTLE_PRESENT, ACTIVE_HIGH_RINSE_BOTTLE_PRESENT));
                _sensorTests.Add(new SensorTest(SENSOR_RINSE_BOTTLE_NOT_PRESENT, TEST_INSTRUCTION_RINSE_BOTTLE_NOT_PRESENT, PATTERN_RINSE_BOTTLE_NOT_PRESENT, ACTIVE_HIGH_RINSE_BOTTLE_NOT_PRESENT));
            }
			_sensorTests.Add(new SensorTest(SENSOR_WASTE_BOTTLE_PRESENT,	TEST_INSTRUCTION_WASTE_BOTTLE_PRESENT, 	PATTERN_WASTE_BOTTLE_PRESENT,		ACTIVE_HIGH_WASTE_BOTTLE_PRESENT));
			_sensorTests.Add(new SensorTest(SENSOR_WASTE_BOTTLE_NOT_PRESENT,TEST_INSTRUCTION_WASTE_BOTTLE_NOT_PRESENT,PATTERN_WASTE_BOTTLE_NOT_PRESENT,	ACTIVE_HIGH_WASTE_BOTTLE_NOT_PRESENT));
			_sensorTests.Add(new SensorTest(SENSOR_RINSE_BOTTLE_EMPTY,		TEST_INSTRUCTION_RINSE_BOTTLE_EMPTY, 	PATTERN_RINSE_BOTTLE_EMPTY,			ACTIVE_HIGH_RINSE_BOTTLE_EMPTY));
			_sensorTests.Add(new SensorTest(SENSOR_RINSE_BOTTLE_NOT_EMPTY,	TEST_INSTRUCTION_RINSE_BOTTLE_NOT_EMPTY,PATTERN_RINSE_BOTTLE_NOT_EMPTY,		ACTIVE_HIGH_RINSE_BOTTLE_NOT_EMPTY));
			_sensorTests.Add(new SensorTest(SENSOR_WASTE_BOTTLE_FULL,		TEST_INSTRUCTION_WASTE_BOTTLE_FULL,		PATTERN_WASTE_BOTTLE_FULL,			ACTIVE_HIGH_WASTE_BOTTLE_FULL));
			_sensorTests.Add(new SensorTest(SENSOR_WASTE_BOTTLE_NOT_FULL,	TEST_INSTRUCTION_WASTE_BOTTLE_NOT_FULL,	PATTERN_WASTE_BOTTLE_NOT_FULL,		ACTIVE_HIGH_WASTE_BOTTLE_NOT_FULL));

			RefreshAll();
		}

		#endregion

		/// <summary>
		/// Rebuilds every row from the list instead of updating rows in place. EndUpdate sits in
		/// finally so the list view resumes drawing even if building an item throws.
		/// </summary>
		private void RefreshAll()
		{
			lviewResult.BeginUpdate();
			try
			{
				// refresh list items
				lviewResult.Items.Clear();
				foreach (SensorTest t in _sensorTests)
				{
					lviewResult.Items.Add(t.GetListItem());
				}
			}
			finally
			{
				lviewResult.EndUpdate();
			}

			// refresh instruction text
			if (_currentStep < _sensorTests.Count)
			{
				SensorTest t = _sensorTests[_currentStep] as SensorTest;
				lblInstructionText.Text = t.TestInstruction;
			}
			else
			{
				lblInstructionText.Text = "End of test.";
			}
		}

		/// <summary>
		/// Builds the report as header lines, then each step followed by a blank line, then footer
		/// lines. It saves the report as SensorLog.txt and only afterwards offers printing. An
		/// empty returned path is treated as a failed save.
		/// </summary>
		private void PrintReport()
		{
			ArrayList theStrings = new ArrayList();
			try
			{
				MILEDEX.Printer.XE_50.PrintCommands theStringPrinter = Model_ServiceGUI.thePrinter;
				string sn = theViewController.GetSerialNo();
				foreach(object o in Model_ServiceGUI.PrintHeader("Sensor Test Report", sn))
				{
					theStrings.Add(o);
				}
				foreach(SensorTest t in _sensorTests)
				{
					theStrings.Add(t.ToString());
					theStrings.Add("");
				}
				foreach(object o in Model_ServiceGUI.PrintFooter())
				{
					theStrings.Add(o);
				}
				string theFilePath =  Model_ServiceGUI.PrintStringsToFile(theStrings, "SensorLog.txt");
				if (theFilePath == "")
				{
					MessageBox.Show("File not saved, please retry");
				}
				else
				{
					MessageBox.Show(string.Format("Log saved in {0}", theFilePath), "Save confirmation");
				}
				// The printer question defaults to No, so pressing Enter does not print.
				if (MessageBox.Show("Print strings to printer", "Printer question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					Model_ServiceGUI.PrintStringsToPrinter(theStrings);
				}
			}
			catch
			{}
		}

		private void btnRestartTest_Click(object sender, System.EventArgs e)
		{
			ResetTest();
		}

		/// <summary>
		/// Hides the form instead of closing it, so the step list and current position survive. The
		/// timer keeps polling while the form is hidden.
		/// </summary>
		private void btnEndTest_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Grades the current step, then advances.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			PerformCheck();
			Next();
		}

		private void btnPrintReport_Click(object sender, System.EventArgs e)
		{
			PrintReport();
		}

		private void btnSkip_Click(object sender, System.EventArgs e)
		{
			SkipCurrentTest();
			Next();
		}

		/// <summary>
		/// Interval is never set, so the timer uses the Windows Forms default of 100 ms and polls
		/// about ten times a second.
		/// </summary>
		private void tmrCheckSensors_Tick(object sender, System.EventArgs e)
		{
			CheckSensors();
		}

		/// <summary>
		/// Stops polling once the form closes, so GetSensors is not called for a closed form.
		/// </summary>
		private void FormSensorTest_Closed(object sender, System.EventArgs e)
		{
			tmrCheckSensors.Enabled = false;
			DialogResult = DialogResult.OK;
		}
	}
}
