using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IscusAdapter;
using MILEDEX.Calculations;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.DatabaseAdminCe;
using MILEDEX.RunInformation;
using MILEDEX.ServiceGUI_Iscus;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;
using Xunit;

namespace ServiceGUI.Tests
{
	/// <summary>
	/// The service GUI joined to the core as the analyzer joins them for GUI code 0 (IscusBuilder):
	/// a new database with a reagent cassette in, the adapter on the ISCUS stand-in, CoreLoader.Build,
	/// the model attached as the view, the core thread, then the main form with its message loop (on
	/// a thread of its own). The production server is the stand-in, started as README says (in the background, its
	/// input ended), which the setting file points the web service at; the printer's port (COM2:) is a
	/// serial peer.
	/// </summary>
	public class ServiceGuiFixture : DeviceFolders
	{
		const string URL_SETTING = @"\NAND Store\MCU\ProductionServiceUrl.txt";
		public Model_ServiceGUI Model;
		public Form MainForm;
		public string StoreFolder;
		Process theServer;
		Process thePrinterPeer;

		public ServiceGuiFixture()
		{
			// No card or stick is in: the service screen deletes a plain \SDMEM folder (not a mounted card) and asks
			// in a modal prompt to re-insert the card. A mounted folder (a sandbox's) stays.
			foreach (string media in new string[] { "/SDMEM", "/Hard Disk" })
			{
				try { if (Directory.Exists(media)) Directory.Delete(media, true); } catch (IOException) { }
			}
			TcpListener freePort = new TcpListener(IPAddress.Loopback, 0);
			freePort.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)freePort.LocalEndpoint).Port + "/";
			freePort.Stop();
			StoreFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			ProcessStartInfo server = new ProcessStartInfo("mono", "\"" + Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/ProductionService/bin/Debug/ProductionService.exe")) + "\" " + url + " " + StoreFolder);
			server.UseShellExecute = false;
			server.RedirectStandardInput = true;
			server.RedirectStandardOutput = true;
			theServer = Process.Start(server);
			theServer.StandardInput.Close();
			theServer.StandardOutput.ReadLine();
			File.WriteAllText(URL_SETTING, url + "Production.asmx\n");
			ProcessStartInfo peer = new ProcessStartInfo(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer/serialpeer")), "COM2: " + Path.GetTempFileName());
			peer.UseShellExecute = false;
			peer.RedirectStandardOutput = true;
			thePrinterPeer = Process.Start(peer);
			thePrinterPeer.StandardOutput.ReadLine();

			string data = Path.GetTempFileName();
			File.WriteAllText(data, "inputs 0x30010\n");
			Environment.SetEnvironmentVariable("ISCUS_DATA", data);
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			db.TotalCloseConnection(false);
			File.Delete(@"\NAND Store\MCU\IscusDB.sdf");
			Assert.True(db.InitiateDatabase());
			db.UpdateMachine(db.GetMachineSerialNo(), "Hardware", SqlDbType.Int, 1);
			// A reagent cassette (type 1, mixed and pierced) was left in at the last run.
			DateTime expiry = new DateTime(DateTime.Now.Year + 1, 1, 1);
			db.AddRack(1, 1, expiry, db.GetMachineSerialNo(), DateTime.Now, true, true);
			db.UpdateRackHolder(1, 1, 1, expiry);
			CoreLoader loader = CoreLoader.GetUniqueInstance();
			loader.AttachAdapter(new CoreAdapter());
			loader.AttachDBHandler(db);
			loader.AttachCalibrationFactory(new CalibrationFactory());
			loader.Build();
			CoreLoader.CoreThread = new Thread(new ThreadStart(loader.Run));
			CoreLoader.CoreThread.IsBackground = true;

			ManualResetEvent shown = new ManualResetEvent(false);
			Exception failure = null;
			Thread gui = new Thread(delegate()
			{
				try {
				Model = new Model_ServiceGUI();
				loader.AttachView(Model);
				CoreLoader.CoreThread.Start();
				MainForm = Model.GetMainForm();
				FormYesNo.aFormToInvokeOn = MainForm;
				MainForm.Shown += delegate { shown.Set(); };
				Application.Run(MainForm);
				} catch (Exception e) { failure = e; shown.Set(); }
			});
			gui.SetApartmentState(ApartmentState.STA);
			gui.IsBackground = true;
			gui.Start();
			Assert.True(shown.WaitOne(60000));
			Assert.Null(failure);
		}

		/// <summary>
		/// Ends as the analyzer ends: the main form closed, the view detached, the core aborted and its
		/// last package ended.
		/// </summary>
		public override void Dispose()
		{
			CoreLoader.GetUniqueInstance().DetachView(Model);
			MainForm.Invoke(new Action(MainForm.Close));
			CoreLoader.GetUniqueInstance().AbortCoreThread();
			CoreLoader.CoreThread.Join(300000);
			File.Delete(URL_SETTING);
			theServer.Kill();
			thePrinterPeer.Kill();
			base.Dispose();
		}

		public T Ui<T>(Func<T> f)
		{
			return (T)MainForm.Invoke(f);
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public IViewController Controller
		{
			get { return Field<IViewController>(Model, "theIViewController"); }
		}

		/// <summary>
		/// Picks the tab and returns the screen shown for it.
		/// </summary>
		public Form Tab(int index)
		{
			return Ui(() =>
			{
				Field<TabControl>(MainForm, "tabControl").SelectedIndex = index;
				return (Form)typeof(Model_ServiceGUI).GetMethod("GetFormFromIndex", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Model, new object[] { index });
			});
		}

		/// <summary>
		/// Clicks the button of the screen on the GUI thread and returns at once.
		/// </summary>
		public void Click(Form form, string button)
		{
			MainForm.BeginInvoke(new Action(() => Field<ColoredButton>(form, button).DoClick()));
		}

		/// <summary>
		/// Types the code into step 1's service code box, presses OK and returns what it unlocked.
		/// </summary>
		public string EnterCode(string code)
		{
			Form step1 = Tab(0);
			return Ui(() =>
			{
				Field<SIPTextBox>(step1, "txtServiceCode").Text = code;
				Field<ColoredButton>(step1, "btnServiceCode").DoClick();
				return Field<Label>(step1, "lblServiceLevel").Text;
			});
		}

		/// <summary>
		/// Waits, up to three minutes, until the condition holds on the GUI thread.
		/// </summary>
		public void WaitUntil(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddMinutes(3);
			while (!Ui(condition))
			{
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(200);
			}
		}
	}

	public class ServiceGUITests : IClassFixture<ServiceGuiFixture>
	{
		readonly ServiceGuiFixture gui;

		public ServiceGUITests(ServiceGuiFixture aGui)
		{
			gui = aGui;
		}

		static bool Enabled(Form form, string control)
		{
			return ServiceGuiFixture.Field<Control>(form, control).Enabled;
		}

		//________________________________________________________________________________
		/// <summary>
		/// Each service code unlocks its groups on every screen, in any letter case: "xzgear" only
		/// D, locking A to C; an unknown code locks D and leaves A to C as they are; "1a2b3" adds
		/// C, "main" A to C.
		/// </summary>
		[Fact]
		public void AServiceCodeUnlocksTheGroupsItIsCodedFor()
		{
			Form step1 = gui.Tab(0);
			Form service = gui.Tab(5);

			Assert.Equal("Unlocked: D", gui.EnterCode("xzgear"));
			Assert.True(gui.Ui(() => Enabled(step1, "pnlSetXZGear") && !Enabled(step1, "panelAdjustReagentAnalysisPosition") && !Enabled(service, "pnlTests")));
			Assert.Equal("Unlocked:", gui.EnterCode("1234"));
			Assert.Equal("Unlocked: C", gui.EnterCode("1a2b3"));
			Assert.True(gui.Ui(() => Enabled(step1, "btnControlPanel") && !Enabled(step1, "panelSetSerial") && !Enabled(step1, "pnlSetXZGear")
				&& Enabled(service, "pnlSensors") && !Enabled(service, "pnlMechanical")));
			Assert.Equal("Unlocked: A B C", gui.EnterCode("MAIN"));
			Assert.True(gui.Ui(() => Enabled(step1, "panelSetSerial") && Enabled(service, "pnlDatabase") && Enabled(service, "pnlTests")));
		}

		//________________________________________________________________________________
		/// <summary>
		/// The core's run info of a reagent analysis position adjustment reaches step 1: ready to
		/// adjust, then, once stopped, the position one step further as the new position to
		/// apply; applied, it is stored and shown as the current offset.
		/// </summary>
		[Fact]
		public void AnAdjustedReagentPositionReachesStep1ToBeApplied()
		{
			gui.EnterCode("main");
			Form step1 = gui.Tab(0);
			int stored = (int)gui.Controller.GetXYZPosition("ReagentAnalysis").ReaPosition;

			gui.Click(step1, "btnAdjustReagentAnalysisPositionStart");
			gui.WaitUntil(() => ServiceGuiFixture.Field<Label>(step1, "lblAdjustReagentAnalysisPosition").Visible);
			gui.Click(step1, "btnAdjustReagentAnalysisPositionIncrease");
			Thread.Sleep(1000);
			gui.Click(step1, "btnAdjustReagentAnalysisPositionMeasure");
			gui.WaitUntil(() => Enabled(step1, "btnAdjustReagentAnalysisPositionApply"));

			int proposed = ServiceGuiFixture.Field<int>(gui.Model, "_proposedReagentAnalysisPosition");
			Assert.Equal(stored + ServiceGuiFixture.Field<int>(gui.Model, "XZGearStep"), proposed);
			Assert.True(gui.Ui(() => ServiceGuiFixture.Field<Label>(step1, "lblReagentOffsetDegrees").Visible));
			gui.Click(step1, "btnAdjustReagentAnalysisPositionApply");
			gui.WaitUntil(() => ServiceGuiFixture.Field<Label>(step1, "lblCurrentReagentOffsetDegrees").Visible);
			Assert.Equal(proposed, (int)gui.Controller.GetXYZPosition("ReagentAnalysis").ReaPosition);
		}

		//________________________________________________________________________________
		/// <summary>
		/// Step 1's current reagent offset follows the reagent analysis position when it is set,
		/// also on this hardware, whose extra bottle positions keep theirs.
		/// </summary>
		[Fact]
		public void Step1ShowsTheReagentAnalysisPositionSet()
		{
			Form step1 = gui.Tab(0);
			int stored = (int)gui.Controller.GetXYZPosition("ReagentAnalysis").ReaPosition;
			Func<string> current = () => ServiceGuiFixture.Field<Label>(step1, "lblCurrentReagentOffsetDegrees").Text;
			string before = gui.Ui(current);
			gui.Controller.SetStepperMotorPosition(MILEDEX.ViewLibrary.Enumerations.StepperMotorPosition.Reagent, stored + 1000);
			try
			{
				gui.WaitUntil(() => current() != before);
			}
			finally
			{
				gui.Controller.SetStepperMotorPosition(MILEDEX.ViewLibrary.Enumerations.StepperMotorPosition.Reagent, stored);
				gui.WaitUntil(() => current() == before);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// The vial analysis position adjustment (step 2) turns the holder back a step with "-":
		/// once stopped, the stored position one step less is proposed; applied, it is stored.
		/// </summary>
		[Fact]
		public void AVialAnalysisPositionTurnedBackIsProposedAndApplied()
		{
			gui.EnterCode("main");
			Form step2 = gui.Tab(1);
			int stored = (int)gui.Controller.GetXYZPosition("VialAnalysis").ReaPosition;

			gui.Click(step2, "btnAdjustVialPositionStart");
			gui.WaitUntil(() => ServiceGuiFixture.Field<Label>(step2, "lblAdjustVialPosition").Visible);
			gui.Click(step2, "btnAdjustVialPositionDecrease");
			Thread.Sleep(1000);
			gui.Click(step2, "btnAdjustVialPositionMeasure");
			gui.WaitUntil(() => Enabled(step2, "btnAdjustVialPositionApply"));

			int proposed = ServiceGuiFixture.Field<int>(gui.Model, "_proposedVialAnalysisPosition");
			Assert.Equal(stored - ServiceGuiFixture.Field<int>(gui.Model, "XZGearStep"), proposed);
			gui.Click(step2, "btnAdjustVialPositionApply");
			gui.WaitUntil(() => (int)gui.Controller.GetXYZPosition("VialAnalysis").ReaPosition == proposed);
		}

		//________________________________________________________________________________
		/// <summary>
		/// Step 3 opens with the current load position offsets, which need the machine's kit
		/// version from the database.
		/// </summary>
		[Fact]
		public void Step3OpensWithItsCurrentOffsets()
		{
			Form step3 = gui.Tab(2);

			Assert.Matches(@"^Current: -?\d+\.\d°$", gui.Ui(() => ServiceGuiFixture.Field<Label>(step3, "lblCurrentReagentLoadOffset").Text));
		}

		//________________________________________________________________________________
		/// <summary>
		/// The manual control screen (service tab) shows the board's sensor word and follows it
		/// when the ISCUS data file changes its inputs.
		/// </summary>
		[Fact]
		public void TheManualControlSensorLineFollowsTheBoardsInputs()
		{
			string data = Environment.GetEnvironmentVariable("ISCUS_DATA");
			string kept = File.ReadAllText(data);
			gui.EnterCode("main");
			Form service = gui.Tab(5);
			gui.Click(service, "btnManualControlStartStop");
			Form manual = null;
			Func<string> sensors = () => ServiceGuiFixture.Field<Label>(manual, "lblSensorStatus").Text;
			try
			{
				gui.WaitUntil(() =>
				{
					manual = Application.OpenForms["FormManualControl"];
					return manual != null && manual.Visible && sensors() != "0000 0000 0000 0000 0000 0000 0000 0000";
				});
				string before = gui.Ui(sensors);
				// The board's inputs change in one step: the stand-in never reads the file half written.
				File.WriteAllText(data + ".new", "inputs 0x30013\n");
				File.Replace(data + ".new", data, null);
				gui.WaitUntil(() => sensors() != before);
			}
			finally
			{
				File.WriteAllText(data + ".new", kept);
				File.Replace(data + ".new", data, null);
				if (manual != null)
					gui.Click(manual, "btnClose");
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// The vials screen, opened by Eject Vials (step 4), offers the sample times counted back in
		/// five-minute steps from the rack's eject request.
		/// </summary>
		[Fact]
		public void TheVialsScreenOffersTheSampleTimesOfTheEjectRequest()
		{
			gui.EnterCode("main");
			Form step4 = gui.Tab(3);
			gui.Click(step4, "_btnEjectVials");
			Form vials = null;
			try
			{
				gui.WaitUntil(() =>
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form.GetType().Name == "FormForscusVials" && form.Visible)
							vials = form;
					}
					return vials != null;
				});
				Assert.Equal(145, gui.Ui(() => ServiceGuiFixture.Field<ComboBox>(vials, "comboBoxSoundNewSampleTime").Items.Count));
			}
			finally
			{
				if (vials != null)
					gui.Click(vials, "coloredButtonClose");
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// After a start with the cassette in, once the status bar shows its bottles, Reagents (step 4)
		/// shows them too; a tap on the full glucose bottle offers its recalibration.
		/// </summary>
		[Fact]
		public void TheReagentScreenShowsTheCassetteInAtTheStart()
		{
			gui.WaitUntil(() => MILEDEX.Common.GUI.FormStatusBar.GetUniqueInstance().GetReagentVial(1).ReagentType == EnumReagentType.Glucose);
			gui.Click(gui.Tab(3), "_btnEjectReagentRack");
			Form reagents = null;
			gui.WaitUntil(() => (reagents = ServiceGuiFixture.Field<Form>(gui.Model, "formReagents")) != null && reagents.Visible);
			Assert.Equal("Glucose", gui.Ui(() => ServiceGuiFixture.Field<Label>(reagents, "labelBottle1").Text));
			gui.Click(reagents, "btnEditPosition1");
			string asked = null;
			gui.WaitUntil(() =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormYesNo && form.Visible)
					{
						asked = ServiceGuiFixture.Field<Label>(form, "labelYesNoCancel").Text;
						ServiceGuiFixture.Field<ColoredButton>(form, "coloredButtonNo").DoClick();
						return true;
					}
				}
				return false;
			});
			Assert.Equal("Recalibrate glucose?", asked);
			gui.Click(reagents, "coloredButtonReturn");
		}

		//________________________________________________________________________________
		/// <summary>
		/// A calibration that ends (the core's CalibrationChangeRI, handed to the view as ViewFacade's
		/// worker does; the reagent screen passes it on to the status bar) leaves its bottle there
		/// calibrated and full.
		/// </summary>
		[Fact]
		public void AnEndedCalibrationLeavesItsBottleFull()
		{
			ReagentVialStatus glucose = MILEDEX.Common.GUI.FormStatusBar.GetUniqueInstance().GetReagentVial(1);
			// The core's own start-up report of the cassette ends with its rack inserted.
			gui.WaitUntil(() => glucose.ReagentType == EnumReagentType.Glucose && !MILEDEX.Common.GUI.FormCassetteCode.GetUniqueInstance().NoReagentRack);
			CalibrationStatus calibrated = new CalibrationStatus();
			calibrated.AnalyteCode = "Glucose";
			calibrated.Status = CalibrationStatus.CalibrationState.Calibrated;
			gui.Model.DispatchInfo(new CalibrationChangeRI(calibrated, double.NaN));
			gui.WaitUntil(() => glucose.Status == ReagentStatus.Calibrated);
			Assert.Equal(RemainingReagentEnum.Full, gui.Ui(() => glucose.Remaining));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Submit Result (step 5) gets a machine identifier from the production server and uploads
		/// every table of the database to it.
		/// </summary>
		[Fact]
		public void SubmitResultUploadsEveryTableToTheProductionServer()
		{
			gui.EnterCode("main");
			Form step5 = gui.Tab(4);

			gui.Click(step5, "_btnSubmitResult");
			gui.WaitUntil(() =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormYesNo && form.Visible)
					{
						ServiceGuiFixture.Field<ColoredButton>(form, "coloredButtonYes").DoClick();
						return true;
					}
				}
				return false;
			});
			string ended = null;
			gui.WaitUntil(() =>
			{
				foreach (Form form in Application.OpenForms)
				{
					string text = form is FormTimedMessage ? ServiceGuiFixture.Field<Label>(form, "lblInfo").Text : "";
					if (text == "Copy database ended." || text == "Upload FAILED.")
						ended = text;
				}
				return ended != null;
			});

			Assert.Equal("Copy database ended.", ended);
			string submission = Assert.Single(Directory.GetDirectories(gui.StoreFolder));
			Assert.StartsWith(gui.Controller.GetSerialNo(), Path.GetFileName(submission));
			foreach (string table in IscusDBAdmin.GetUniqueInstance().GetTablesInUpdateOrder(uint.MaxValue))
			{
				Assert.True(File.Exists(Path.Combine(submission, table + ".xml")), table);
			}
			Assert.Contains(gui.Controller.GetSerialNo(), File.ReadAllText(Path.Combine(submission, "Machine.xml")));
		}

		//________________________________________________________________________________
		/// <summary>
		/// View Curves (service tab) displays the solvent blanks: each calibration injection the
		/// core has stored is a point of the graph.
		/// </summary>
		[Fact]
		public void TheSolventBlanksGraphShowsEveryCalibrationInjection()
		{
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			int calibration = db.AddCalibration("GlucoseReagent", "Normal", DateTime.Now, 0);
			for (int i = 0; i < 3; i++)
				db.AddCalibrationInjection(calibration, i == 0, DateTime.Now.AddMinutes(-i), 1800000, 110, new uint[0], new uint[0], true, 0, 0, 0, 0, 0);
			gui.EnterCode("main");
			gui.Click(gui.Tab(5), "cbtnViewCurves");
			FormServiceGraph graph = null;
			gui.WaitUntil(() =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormServiceGraph && form.Visible)
						graph = (FormServiceGraph)form;
				}
				return graph != null;
			});
			try
			{
				gui.Click(graph, "btnDisplay");
				Assert.Equal(3, gui.Ui(() =>
				{
					XYSeries shown = ServiceGuiFixture.Field<CEGraphics>(graph, "graphMain").theXYSeries;
					return shown == null ? 0 : shown.theSeries.theXYPoints.Count;
				}));
			}
			finally
			{
				gui.Click(graph, "cbtnClose");
			}
		}
	}
}
