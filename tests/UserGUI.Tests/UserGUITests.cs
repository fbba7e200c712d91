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
		/// New on the events screen brings the on-screen keyboard up over it, also when it comes
		/// a second time; a tap on the keyboard's time box (through the X server) opens its time
		/// panel.
		/// </summary>
		[Fact]
		public void TheKeyboardComesUpOverTheEventsScreenAndItsTimeBoxOpensTheTimePanel()
		{
			FormInitial f = gui.Gui;
			TapTab(20);
			gui.OnGui(delegate { f.formPatient.textBoxIDNumber.Text = "P4711"; return 0; });
			TapTab(110);
			Control box = Field<Control>(f.formSIP, "tboxTime");
			Control panel = Field<Control>(f.formSIP, "pnlTime");
			ColoredButton cancel = Field<ColoredButton>(f.formSIP, "btCancel");
			for (int i = 0; i < 2; i++)
			{
				gui.OnGui(delegate
				{
					f.formGraphs.btnEvent.DoClick();
					((ColoredButton)f.formGraphs.frmEvents.Controls["btnNew"]).DoClick();
					return 0;
				});
				if (i == 0)
				{
					gui.OnGui(delegate { cancel.DoClick(); ((ColoredButton)f.formGraphs.frmEvents.Controls["btnClose"]).DoClick(); return 0; });
				}
			}
			System.Drawing.Point tap = gui.OnGui(() => box.PointToScreen(new System.Drawing.Point(box.Width / 2, box.Height / 2)));
			Process.Start(new ProcessStartInfo("xdotool", "mousemove " + tap.X + " " + tap.Y + " click 1") { UseShellExecute = false }).WaitForExit(30000);
			try
			{
				WaitFor(() => gui.OnGui(() => panel.Visible));
			}
			finally
			{
				gui.OnGui(delegate { cancel.DoClick(); ((ColoredButton)f.formGraphs.frmEvents.Controls["btnClose"]).DoClick(); return 0; });
			}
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
		/// Polls until the condition holds, at most three minutes.
		/// </summary>
		static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddMinutes(3);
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
		/// A reagent change from the actions screen: the core moves the reagent rack out and the
		/// cassette screen lets the bottles be set; a bottle set there comes back from the core
		/// onto the status bar's tile with its analyte; Return moves the rack in and the
		/// calibration of the new reagent starts. Then an analysis from the graphs screen opens the
		/// vial rack and the vials screen's Close moves it in again.
		/// </summary>
		[Fact]
		public void AReagentChangeStartsTheCalibrationAndAnAnalysisMovesTheVialRack()
		{
			FormInitial f = gui.Gui;
			// Return saves the parameters; the file is put back as it was.
			string parameters = @"\NAND Store\IscusParameters.xml";
			byte[] kept = File.Exists(parameters) ? File.ReadAllBytes(parameters) : null;
			try
			{
				gui.OnGui(delegate
				{
					IscusParameters.UseCassetteCode = false;
					f.formActions.coloredButtonReagentOpen.DoClick();
					f.formCassetteCode.coloredButtonChangeReagentCassette.DoClick();
					return 0;
				});
				WaitFor(() => gui.OnGui(() => f.formCassetteCode.ReagentRackIsOut));

				gui.OnGui(delegate
				{
					f.formCassetteCode.SetBottlePositionContent(1, EnumReagentType.Glucose, true);
					f.formCassetteCode.SetBottlePositionContent(6, EnumReagentType.Calibrator, true);
					return 0;
				});
				WaitFor(() => gui.OnGui(() => f.formStatus.GetReagentVial(1).AnalyteCode == "Glucose"));

				gui.OnGui(delegate { f.formCassetteCode.coloredButtonReturn_Click(this, EventArgs.Empty); return 0; });
				WaitFor(() => gui.OnGui(() => !f.formCassetteCode.ReagentRackIsOut && !f.formCassetteCode.Visible));
				WaitFor(() => gui.OnGui(() => gui.DB.GetSingle("Calibration", "ReagentType", "ReagentType", SqlDbType.NVarChar, 50, "GlucoseReagent") != null));

				gui.OnGui(delegate { f.formGraphs.ForscusAnalyzeClick(this, EventArgs.Empty); return 0; });
				WaitFor(() => gui.OnGui(() => f.formGraphs.formForscusVials.VialRackIsOut));
				gui.OnGui(delegate { f.formGraphs.formForscusVials.DoClose(); return 0; });
				WaitFor(() => gui.OnGui(() => !f.formGraphs.formForscusVials.VialRackIsOut && f.formGraphs.Visible));
			}
			finally
			{
				if (kept == null)
					File.Delete(parameters);
				else
					File.WriteAllBytes(parameters, kept);
			}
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
