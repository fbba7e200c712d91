using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MILEDEX.Calculations;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.DatabaseAdminCe;
using MILEDEX.DeviceProxies;
using MILEDEX.IscusErrors;
using MILEDEX.OSAccess;
using MILEDEX.SeriesBase;
using MILEDEX.UserGUI;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;
using Xunit;
using Message = Microsoft.WindowsCE.Forms.Message;
using MessageWindow = Microsoft.WindowsCE.Forms.MessageWindow;

namespace UserGUI.Tests
{
	/// <summary>
	/// The user GUI joined to the core as the analyzer does it (IscusBuilder): a new database, the
	/// instrument adapter on the ISCUS stand-in, FormInitial as the view, the calibration factory,
	/// CoreLoader.Build, the core thread, then GetMainForm on the GUI's own thread. The machine is
	/// an ISCUS (the FORSCUS vial detector needs COM1 at even parity, which the serial stand-in
	/// can't give); the XE-50 printer is a serial peer on COM2.
	/// </summary>
	public class GuiFixture : IDisposable
	{
		public FormInitial Gui;
		public IscusDBAdmin DB;
		private Process printer;

		public GuiFixture()
		{
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer"));
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(stubs, "serialpeer"), "COM2: " + Path.GetTempFileName());
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			printer = Process.Start(info);
			printer.StandardOutput.ReadLine();

			DB = IscusDBAdmin.GetUniqueInstance();
			DB.TotalCloseConnection(false);
			File.Delete(@"\NAND Store\MCU\IscusDB.sdf");
			Assert.True(DB.InitiateDatabase());
			DB.UpdateMachine(DB.GetMachineSerialNo(), "Hardware", SqlDbType.Int, 1);
			// The stand-in's cell needs no warm-up.
			DB.UpdateMachine(DB.GetMachineSerialNo(), "WarmupDelayInSeconds", SqlDbType.Int, 1);

			ManualResetEvent started = new ManualResetEvent(false);
			Thread ui = new Thread(delegate ()
			{
				CoreLoader loader = CoreLoader.GetUniqueInstance();
				loader.AttachAdapter(new IscusAdapter.CoreAdapter());
				loader.AttachDBHandler(DB);
				Gui = new FormInitial();
				loader.AttachCalibrationFactory(new CalibrationFactory());
				loader.Build();
				CoreLoader.CoreThread = new Thread(new ThreadStart(loader.Run));
				CoreLoader.CoreThread.IsBackground = true;
				loader.AttachView(Gui);
				CoreLoader.CoreThread.Start();
				Form main = Gui.GetMainForm();
				FormYesNo.aFormToInvokeOn = main;
				main.BeginInvoke((MethodInvoker)delegate { started.Set(); });
				Application.Run(main);
			});
			ui.IsBackground = true;
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.True(started.WaitOne(120000));
		}

		/// <summary>
		/// Runs on the GUI's thread, as the GUI's own events do.
		/// </summary>
		public T OnGui<T>(Func<T> f)
		{
			return (T)Gui.Invoke(f);
		}

		/// <summary>
		/// As the analyzer ends: the main form closes, the view is detached and the core stopped.
		/// </summary>
		public void Dispose()
		{
			OnGui(delegate { Gui.Close(); return 0; });
			CoreLoader.GetUniqueInstance().DetachView(Gui);
			CoreLoader.GetUniqueInstance().AbortCoreThread();
			TcpDataDispatchCentral.CloseAll();
			printer.Kill();
		}
	}

	public class UserGUITests : IClassFixture<GuiFixture>
	{
		readonly GuiFixture gui;

		public UserGUITests(GuiFixture aGui)
		{
			gui = aGui;
		}

		/// <summary>
		/// A tap on the status bar's tab picture (patient 0-43, actions 44-87, graphs 88-134).
		/// </summary>
		void TapTab(int x)
		{
			gui.OnGui(delegate
			{
				Control tabs = (Control)typeof(FormStatus).GetField("pBoxDialogIndicator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gui.Gui.formStatus);
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, 15, 0);
				MethodInfo raise = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
				raise.Invoke(tabs, new object[] { e });
				return 0;
			});
		}

		//________________________________________________________________________________
		/// <summary>
		/// The status bar switches between the patient, actions and graphs screens; leaving the
		/// patient screen registers the patient typed in, whom the core then keeps in the database.
		/// </summary>
		[Fact]
		public void TheStatusBarSwitchesScreensAndAPatientReachesTheDatabase()
		{
			FormInitial f = gui.Gui;
			TapTab(20);
			Assert.Equal(DialogForm.DialogFormPatient, gui.OnGui(() => f.GetLastDialog()));
			gui.OnGui(delegate
			{
				f.formPatient.textBoxIDNumber.Text = "P4711";
				f.formPatient.textBoxFirstName.Text = "Ann";
				f.formPatient.textBoxLastName.Text = "Lind";
				return 0;
			});

			TapTab(60);
			Assert.Equal(DialogForm.DialogFormActions, gui.OnGui(() => f.GetLastDialog()));
			Assert.True(gui.OnGui(() => f.formActions.Visible && !f.formPatient.Visible));
			Assert.Equal("Lind", gui.DB.GetSingle("Patient", "LastName", "PatientID", SqlDbType.NVarChar, 50, "P4711"));

			TapTab(110);
			Assert.Equal(DialogForm.DialogFormGraphs, gui.OnGui(() => f.GetLastDialog()));
			Assert.True(gui.OnGui(() => f.formGraphs.Visible && !f.formActions.Visible));

			TapTab(20);
			Assert.Equal(DialogForm.DialogFormPatient, gui.OnGui(() => f.GetLastDialog()));
			Assert.True(gui.OnGui(() => f.formPatient.Visible && !f.formGraphs.Visible));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Event on the graphs screen opens the events screen of the patient shown; an event
		/// added there (New, a text, OK) is stored in the database and listed.
		/// </summary>
		[Fact]
		public void TheEventsScreenOpensFromTheGraphsAndStoresAnEvent()
		{
			FormInitial f = gui.Gui;
			TapTab(20);
			gui.OnGui(delegate
			{
				f.formPatient.textBoxIDNumber.Text = "P4711";
				f.formPatient.textBoxFirstName.Text = "Ann";
				f.formPatient.textBoxLastName.Text = "Lind";
				return 0;
			});
			TapTab(110);
			gui.OnGui(delegate { f.formGraphs.btnEvent.DoClick(); return 0; });
			FormEvents events = gui.OnGui(() => f.formGraphs.frmEvents);
			Assert.True(gui.OnGui(() => events.Visible));

			gui.OnGui(delegate
			{
				((ColoredButton)events.Controls["btnNew"]).DoClick();
				events.Controls.Find("tboxText", true)[0].Text = "Drain changed";
				((ColoredButton)events.Controls.Find("btnOK", true)[0]).DoClick();
				return 0;
			});
			Assert.Equal("Drain changed", gui.DB.GetSingle("Events", "Text", "Text", SqlDbType.NVarChar, 255, "Drain changed"));
			Assert.Contains(gui.OnGui(() => events.GetEventItems("P4711")).ToArray(), p => ((EventPoint)p).EventText == "Drain changed");
			gui.OnGui(delegate { ((ColoredButton)events.Controls["btnClose"]).DoClick(); return 0; });
		}

		//________________________________________________________________________________
		/// <summary>
		/// The chassis temperature the core measures appears on the status bar.
		/// </summary>
		[Fact]
		public void TheCoresTemperatureIsShownOnTheStatusBar()
		{
			DateTime end = DateTime.Now.AddMinutes(2);
			string text = "";
			while (DateTime.Now < end && !text.EndsWith(" °C"))
			{
				Thread.Sleep(500);
				text = gui.OnGui(() => gui.Gui.formStatus.labelTemperature.Text);
			}
			Assert.Matches(@"^-?\d+\.\d °C$", text);
		}

		//________________________________________________________________________________
		/// <summary>
		/// An error the core reports comes up in the status messages.
		/// </summary>
		[Fact]
		public void AnErrorOfTheCoreComesUpInTheStatusMessages()
		{
			MixingError error = new MixingError();
			MILEDEX.ViewLibrary.ErrorHandler.GetUniqueInstance().AddErrorReport(error, this);
			Assert.Equal(error.DebugString(), gui.OnGui(() => gui.Gui.formStatusMessages.LastIscusError));
			Assert.True(gui.OnGui(() => gui.Gui.formStatusMessages.Visible));
			gui.OnGui(delegate { gui.Gui.formStatusMessages.Hide(); return 0; });
		}

		/// <summary>
		/// A private control of a form, as the form's own code reaches it.
		/// </summary>
		static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Polls until the condition holds, at most the given minutes.
		/// </summary>
		static void WaitFor(Func<bool> condition, int minutes = 3)
		{
			DateTime end = DateTime.Now.AddMinutes(minutes);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(200);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Change needle (Actions, Maintenance): Open has the core move the needle out; when the
		/// core reports it out, Done is enabled; Done has the core put it back, and when the core
		/// reports that, the screen closes to the actions.
		/// </summary>
		[Fact]
		public void TheChangeNeedleScreenGoesThroughItsStepsToDone()
		{
			FormInitial f = gui.Gui;
			gui.OnGui(delegate
			{
				f.DoShow(f.formActions);
				Field<CheckBox>(f.formActions, "cbMaintenance").Checked = true;
				Field<ColoredButton>(f.formActions, "coloredButtonNeedleOpen").DoClick();
				return 0;
			});
			FormChangeNeedle form = gui.OnGui(() => f.formActions.theChangeNeedleForm);
			ColoredButton done = Field<ColoredButton>(form, "coloredButtonDone");

			gui.OnGui(delegate { Field<ColoredButton>(form, "coloredButtonOpen").DoClick(); return 0; });
			try
			{
				Assert.False(gui.OnGui(() => done.Enabled));
				WaitFor(() => gui.OnGui(() => done.Enabled));

				gui.OnGui(delegate { done.DoClick(); return 0; });
				WaitFor(() => gui.OnGui(() => form.IsDisposed && f.formActions.Visible));
			}
			finally
			{
				// A screen left open is cancelled, so that the core's change-needle work ends.
				gui.OnGui(delegate { if (!form.IsDisposed) form.DoCancel(); return 0; });
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A waste sensor error opens the sensor-override dialog while the status messages hold
		/// back; the sensor ticked and Ok, the core overrides it and the status messages come up.
		/// </summary>
		[Fact]
		public void AWasteSensorErrorAsksForTheOverrideBeforeTheStatusMessages()
		{
			FormInitial f = gui.Gui;
			FormSelectOverridenSensors dialog = Field<FormSelectOverridenSensors>(f, "formSelectOverridenSensors");
			gui.OnGui(delegate { f.formStatusMessages.Hide(); return 0; });
			// The status messages come up again only 3 s after they last did.
			WaitFor(() => DateTime.Now - Field<DateTime>(f.formStatusMessages, "lastShowTime") > TimeSpan.FromSeconds(3));
			Thread core = new Thread(() => MILEDEX.ViewLibrary.ErrorHandler.GetUniqueInstance().AddErrorReport(new WasteBottleNotPresentError(), this));
			core.Start();

			WaitFor(() => gui.OnGui(() => dialog.Visible));
			bool heldBack = gui.OnGui(() => !f.formStatusMessages.Visible);
			gui.OnGui(delegate
			{
				dialog.cbWasteBottlePresentSensor.Checked = true;
				dialog.btnOk.DoClick();
				return 0;
			});
			Assert.True(core.Join(30000));
			bool overridden = f.theIViewController.GetOverriddenSensor(SensorEnum.WasteBottlePresent);
			bool shown = gui.OnGui(() => f.formStatusMessages.Visible);
			f.theIViewController.OverrideSensor(SensorEnum.WasteBottlePresent, false);
			gui.OnGui(delegate { f.formStatusMessages.Hide(); return 0; });

			Assert.True(heldBack);
			Assert.True(overridden);
			Assert.True(shown);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A reagent change from the actions screen: the core moves the reagent rack out, the
		/// cassette screen refuses a code with a wrong checksum and takes a valid one, Return moves
		/// the cassette in and its reagents are calibrated on the instrument. Then an analysis from
		/// the graphs screen: a vial put into the rack while it is out is analysed for the patient's
		/// catheter when the vials screen closes, and its result is stored.
		/// </summary>
		[Fact]
		public void AReagentChangeStartsTheCalibrationAndAnAnalysisMovesTheVialRack()
		{
			FormInitial f = gui.Gui;
			// The cassette in its holder; the calibrator (bottle 6) and vial 1 as they react on the stand-in.
			string data = Path.GetTempFileName();
			File.WriteAllText(data, "inputs 0x30010\nsample 1177600 2.35\nsample 1475840 2.20\n");
			Environment.SetEnvironmentVariable("ISCUS_DATA", data);
			// The stand-in's pumps move at once, so its plug is in the cell within the measurement's first seconds.
			f.theIViewController.SetGlucoseDelay(5);
			// Return saves the parameters; the file is put back as it was.
			string parameters = @"\NAND Store\IscusParameters.xml";
			byte[] kept = File.Exists(parameters) ? File.ReadAllBytes(parameters) : null;
			try
			{
				TapTab(20);
				gui.OnGui(delegate
				{
					f.formPatient.comboBoxCatheter1Position.SelectedIndex = f.formPatient.comboBoxCatheter1Position.Items.IndexOf(FormPatient.NewCatheterString);
					Field<SIPTextBox>(f.formSIP, "sipTextBoxEdit").Text = "Femoral";
					Field<ColoredButton>(f.formSIP, "btOK").DoClick();
					f.formPatient.textBoxIDNumber.Text = "P4711";
					f.formPatient.textBoxFirstName.Text = "Ann";
					f.formPatient.textBoxLastName.Text = "Lind";
					return 0;
				});
				TapTab(60);

				gui.OnGui(delegate
				{
					f.formActions.coloredButtonReagentOpen.DoClick();
					f.formCassetteCode.coloredButtonChangeReagentCassette.DoClick();
					return 0;
				});
				WaitFor(() => gui.OnGui(() => f.formCassetteCode.ReagentRackIsOut));
				string code;
				DateTime expiry;
				RackCodeConverter.Encode(1, new DateTime(2040, 1, 1), 4711, out code, out expiry);
				TransparentLabel error = Field<TransparentLabel>(f.formCassetteCode, "transparentLabelCodeError");
				gui.OnGui(delegate
				{
					IscusParameters.UseSIP = false;
					Field<RadioButtonSound>(f.formCassetteCode, "rbUseCode").PerformClick();
					TypeCode(f, code.Substring(0, 8) + (code[8] == 'Z' ? 'Y' : 'Z'));
					return 0;
				});
				Assert.True(gui.OnGui(() => error.Visible));
				Assert.Equal("Code is not correct", gui.OnGui(() => error.Text));
				gui.OnGui(delegate
				{
					TypeCode(f, code);
					f.formCassetteCode.coloredButtonReturn_Click(this, EventArgs.Empty);
					return 0;
				});
				Assert.False(gui.OnGui(() => error.Visible));
				WaitFor(() => true.Equals(gui.DB.GetSingle("Calibration", "Success", "ReagentType", SqlDbType.NVarChar, 50, "GlucoseReagent")), 6);

				gui.OnGui(delegate { f.formGraphs.ForscusAnalyzeClick(this, EventArgs.Empty); return 0; });
				WaitFor(() => gui.OnGui(() => f.formGraphs.formForscusVials.VialRackIsOut));
				File.WriteAllText(data, "inputs 0x30010\nvials 0x800\nsample 1177600 2.35\nsample 1475840 2.20\n");
				WaitFor(() => gui.OnGui(() => f.formStatus.GetVialStatus(1) != VialStatusEnum.NoVial));
				gui.OnGui(delegate { Field<ColoredButton>(f.formGraphs.formForscusVials, "coloredButtonClose").DoClick(); return 0; });
				WaitFor(() => gui.OnGui(() => !f.formGraphs.formForscusVials.VialRackIsOut && f.formGraphs.Visible));
				WaitFor(() => gui.DB.GetSingle("MDMeasurement", "Concentration", "MeasurementStatus", SqlDbType.Int, 4, (int)SampleStatusCode.measurement_OK) != null, 3);
			}
			finally
			{
				IscusParameters.UseSIP = true;
				Environment.SetEnvironmentVariable("ISCUS_DATA", null);
				if (kept == null)
					File.Delete(parameters);
				else
					File.WriteAllBytes(parameters, kept);
			}
		}

		/// <summary>
		/// A cassette code typed into the cassette screen's three boxes.
		/// </summary>
		static void TypeCode(FormInitial f, string code)
		{
			f.formCassetteCode.textBoxReagentCassetteCode1.Text = code.Substring(0, 3);
			f.formCassetteCode.textBoxReagentCassetteCode2.Text = code.Substring(3, 3);
			f.formCassetteCode.textBoxReagentCassetteCode3.Text = code.Substring(6, 3);
		}

		//________________________________________________________________________________
		/// <summary>
		/// When the CLIA module answers that opening the database is authorized, the database
		/// screen opens; a refusal leaves it closed.
		/// </summary>
		[Theory]
		[InlineData(0, false)]
		[InlineData(1, true)]
		public void TheCLIAAnswerRunsTheAuthorizedAction(int authorized, bool opened)
		{
			Message answer = Message.Create(new IntPtr(CLIA.mainHandle), 1066, new IntPtr((int)AuthorizeCathegory.DataBaseApplication), new IntPtr(authorized));
			MessageWindow.SendMessage(ref answer);
			Assert.Equal(opened, gui.OnGui(() => gui.Gui.formDatabase.Visible));
			gui.OnGui(delegate { gui.Gui.DoShow(gui.Gui.formActions); return 0; });
		}
	}
}
