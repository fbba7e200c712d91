using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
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
	public class GuiFixture : DeviceFolders
	{
		public FormInitial Gui;
		public IscusDBAdmin DB;
		public string PrinterFile = Path.GetTempFileName();
		private Process printer;

		public GuiFixture()
		{
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SerialPeer"));
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(stubs, "serialpeer"), "COM2: " + PrinterFile);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			printer = Process.Start(info);
			printer.StandardOutput.ReadLine();

			DB = IscusDBAdmin.GetUniqueInstance();
			DB.TotalCloseConnection(false);
			File.Delete(@"\NAND Store\MCU\IscusDB.sdf");
			Assert.True(DB.InitiateDatabase());
			DB.UpdateMachine(DB.GetMachineSerialNo(), "Hardware", SqlDbType.Int, 1);
			// The stand-in's cell needs no warm-up, and its plug is in the cell at once: each injection
			// drops the readings of 5 intervals instead of 96, and its time zero moves with them.
			DB.UpdateMachine(DB.GetMachineSerialNo(), "WarmupDelayInSeconds", SqlDbType.Int, 1);
			DB.TotalCloseConnection(false);
			SqlCeConnection connection = new SqlCeConnection(@"Data Source=\NAND Store\MCU\IscusDB.sdf");
			connection.Open();
			new SqlCeCommand("UPDATE ReagentType SET DelayTimeInIntervals = 5", connection).ExecuteNonQuery();
			new SqlCeCommand("UPDATE ReagentTypeLinearityData SET TimeZeroOffset = 6", connection).ExecuteNonQuery();
			connection.Close();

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
		/// As the analyzer ends: the main form closes, the view is detached and the core stopped once its
		/// last package has ended.
		/// </summary>
		public override void Dispose()
		{
			OnGui(delegate { Gui.Close(); return 0; });
			CoreLoader.GetUniqueInstance().DetachView(Gui);
			CoreLoader.GetUniqueInstance().AbortCoreThread();
			CoreLoader.CoreThread.Join(300000);
			TcpDataDispatchCentral.CloseAll();
			printer.Kill();
			base.Dispose();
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

		/// <summary>
		/// The pointer through the X server to a point of a control, once the control's form is the
		/// window on top there (a form just shown may come up under the others for a moment).
		/// </summary>
		void PointAt(Control control, int x, int y)
		{
			Point point = gui.OnGui(() => control.PointToScreen(new Point(x, y)));
			Form form = gui.OnGui(() => control.FindForm());
			Xdotool(string.Format("mousemove {0} {1}", point.X, point.Y));
			DateTime end = DateTime.Now.AddMinutes(1);
			while (gui.OnGui(() => WindowAtPointer()) != form)
			{
				Assert.True(DateTime.Now < end, "not on top");
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// The form of the X window under the pointer ("x:.. y:.. screen:.. window:N").
		/// </summary>
		static Form WindowAtPointer()
		{
			string location = Xdotool("getmouselocation").Trim();
			Control window = Control.FromHandle(new IntPtr(long.Parse(location.Substring(location.LastIndexOf(':') + 1))));
			return (window == null) ? null : window.FindForm();
		}

		/// <summary>
		/// A tap at a point of a control, as the touch screen gives it.
		/// </summary>
		void Tap(Control control, int x, int y)
		{
			PointAt(control, x, y);
			Xdotool("click 1");
		}

		void Tap(Control control)
		{
			Size size = gui.OnGui(() => control.Size);
			Tap(control, size.Width / 2, size.Height / 2);
		}

		static string Xdotool(string arguments)
		{
			Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
			string output = xdotool.StandardOutput.ReadToEnd();
			Assert.True(xdotool.WaitForExit(30000));
			return output;
		}

		/// <summary>
		/// Polls on the GUI's thread until the condition holds, at most the given minutes.
		/// </summary>
		void WaitFor(Func<bool> condition, int minutes = 3)
		{
			DateTime end = DateTime.Now.AddMinutes(minutes);
			while (!gui.OnGui(condition))
			{
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(200);
			}
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// The form of the given type on screen, else null.
		/// </summary>
		static T Shown<T>() where T : Form
		{
			foreach (Form aForm in Application.OpenForms)
			{
				if (aForm is T && aForm.Visible)
				{
					return (T)aForm;
				}
			}
			return null;
		}

		/// <summary>
		/// Print on the print screen; gives the "Print now?" dialog.
		/// </summary>
		Form PrintNow()
		{
			Tap(Find<Control>(gui.OnGui(() => Shown<FormPrint>()), "coloredButtonPrint"));
			WaitFor(() => Shown<FormYesNo>() != null);
			return gui.OnGui(() => Shown<FormYesNo>());
		}

		/// <summary>
		/// A form of this type that a failing test left on screen is closed with its button.
		/// </summary>
		void CloseIfShown<T>(string button) where T : Form
		{
			gui.OnGui(delegate
			{
				if (Shown<T>() != null)
					Find<ColoredButton>(Shown<T>(), button).DoClick();
				return 0;
			});
		}

		//________________________________________________________________________________
		/// <summary>
		/// Dialogs opened by a tap, after the patient registration's "please wait" note has come and
		/// gone, answer a tap on their button and the Return key: with printing asked for, Print on the
		/// print screen of the graphs' Print all asks "Print now?", and Yes sends the patient's
		/// printout to the XE-50 each time.
		/// </summary>
		[Fact]
		public void DialogsOpenedByATapAnswerATapAndTheReturnKey()
		{
			FormInitial f = gui.Gui;
			bool ask = IscusParameters.PrinterAskBeforePrinting;
			IscusParameters.PrinterAskBeforePrinting = true;
			try
			{
				Control tabs = Find<Control>(f.formStatus, "pBoxDialogIndicator");
				Tap(tabs, 20, 15);
				WaitFor(() => f.formPatient.Visible);
				gui.OnGui(delegate { f.formPatient.textBoxIDNumber.Text = "P4711"; return 0; });
				Tap(tabs, 110, 15);
				WaitFor(() => f.formGraphs.Visible);
				int printouts = Regex.Matches(File.ReadAllText(gui.PrinterFile), "Patient ID: P4711").Count;

				Tap(f.formGraphs.coloredButtonPrintAll);
				WaitFor(() => Shown<FormPrint>() != null);
				Form dialog = PrintNow();
				Tap(Find<Control>(dialog, "coloredButtonYes"));
				WaitFor(() => !dialog.Visible && Regex.Matches(File.ReadAllText(gui.PrinterFile), "Patient ID: P4711").Count == printouts + 1);

				dialog = PrintNow();
				PointAt(dialog, 0, 0);
				Xdotool("key Return");
				WaitFor(() => !dialog.Visible && Regex.Matches(File.ReadAllText(gui.PrinterFile), "Patient ID: P4711").Count == printouts + 2);
				Tap(Find<Control>(gui.OnGui(() => Shown<FormPrint>()), "coloredButtonOK"));
			}
			finally
			{
				CloseIfShown<FormYesNo>("coloredButtonNo");
				CloseIfShown<FormPrint>("coloredButtonOK");
				IscusParameters.PrinterAskBeforePrinting = ask;
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// The first vial's catheter box opens its list under it, as wide as it; the list's last row, the
		/// new catheter, asks for a name on the on-screen keyboard, which becomes a catheter location
		/// in the database and the vial's catheter.
		/// </summary>
		[Fact]
		public void ACatheterNamedFromTheCatheterListIsStoredForTheVial()
		{
			FormInitial f = gui.Gui;
			ComboboxOwnerDrawn box = f.formPatient.comboBoxCatheter1Position;
			Tap(Find<Control>(f.formStatus, "pBoxDialogIndicator"), 20, 15);
			WaitFor(() => f.formPatient.Visible);
			Tap(box, 20, 10);
			WaitFor(() => Shown<FormListBoxOwnerDrawn>() != null);
			Form list = gui.OnGui(() => Shown<FormListBoxOwnerDrawn>());
			Rectangle bounds = gui.OnGui(() => list.Bounds);
			Assert.Equal(gui.OnGui(() => new Rectangle(box.PointToScreen(new Point(0, box.Height + 2)), new Size(box.Width, bounds.Height))), bounds);

			Tap(list, bounds.Width / 2, bounds.Height - 5);
			try
			{
				WaitFor(() => f.formSIP.Visible);
				PointAt(Find<Control>(f.formSIP, "sipTextBoxEdit"), 5, 5);
				Xdotool("type C0815");
				Tap(Find<Control>(f.formSIP, "btOK"));
				WaitFor(() => !f.formSIP.Visible);
			}
			finally
			{
				CloseIfShown<FormSIP>("btCancel");
			}
			Assert.Equal("C0815", gui.DB.GetSingle("CatheterLocation", "Name", "Name", SqlDbType.NVarChar, 50, "C0815"));
			Assert.Equal("C0815", gui.OnGui(() => f.formStatus.GetVialCatheterLocation(1)));
		}

		//________________________________________________________________________________
		/// <summary>
		/// The keyboard box for a new catheter opens empty, also after a catheter was named in it: the
		/// third vial's and then the fourth vial's.
		/// </summary>
		[Fact]
		public void EachNewCatheterIsNamedInAnEmptyKeyboardBox()
		{
			FormInitial f = gui.Gui;
			Tap(Find<Control>(f.formStatus, "pBoxDialogIndicator"), 20, 15);
			WaitFor(() => f.formPatient.Visible);
			ComboboxOwnerDrawn[] boxes = { f.formPatient.comboBoxCatheter3Position, f.formPatient.comboBoxCatheter4Position };
			SIPTextBox name = Field<SIPTextBox>(f.formSIP, "sipTextBoxEdit");
			try
			{
				for (int i = 0; i < boxes.Length; i++)
				{
					ComboboxOwnerDrawn box = boxes[i];
					gui.OnGui(delegate { box.SelectedIndex = box.Items.IndexOf(FormPatient.NewCatheterString); return 0; });
					WaitFor(() => f.formSIP.Visible);
					Assert.Equal("", gui.OnGui(() => name.Text));
					Tap(name, 5, 5);
					Xdotool("type C" + (i + 3) + "817");
					Tap(Find<Control>(f.formSIP, "btOK"));
					WaitFor(() => !f.formSIP.Visible);
				}
			}
			finally
			{
				// The vials go back to no catheter, so that the graphs choose none of these.
				CloseIfShown<FormSIP>("btCancel");
				gui.OnGui(delegate { boxes[0].SelectedIndex = 0; boxes[1].SelectedIndex = 0; return 0; });
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// On the parameters screen's Catheters tab a tap on the name box, beside the list as wide as
		/// it makes itself, asks for a name on the on-screen keyboard, which Add lists and stores as a
		/// catheter location.
		/// </summary>
		[Fact]
		public void ACatheterAddedOnTheParametersScreenIsListedAndStored()
		{
			FormInitial f = gui.Gui;
			TapTab(60);
			WaitFor(() => f.formActions.Visible);
			Tap(Find<Control>(f.formActions, "coloredButton1"));
			WaitFor(() => f.formIscusParameters.Visible);
			try
			{
				gui.OnGui(delegate { Find<TabControl>(f.formIscusParameters, "tabControl1").SelectedTab = Find<TabPage>(f.formIscusParameters, "tabPageCatheters"); return 0; });
				Tap(Find<Control>(f.formIscusParameters, "sipTextBoxEdit"));
				WaitFor(() => f.formSIP.Visible);
				PointAt(Find<Control>(f.formSIP, "sipTextBoxEdit"), 5, 5);
				Xdotool("type C0816");
				Tap(Find<Control>(f.formSIP, "btOK"));
				WaitFor(() => !f.formSIP.Visible);
				Tap(Find<Control>(f.formIscusParameters, "coloredButtonAdd"));
				WaitFor(() => Find<ListBoxOwnerDrawn>(f.formIscusParameters, "listBoxCatheterLocations").Items.Contains("C0816"));
			}
			finally
			{
				CloseIfShown<FormSIP>("btCancel");
				CloseIfShown<FormIscusParameters>("coloredButtonReturn");
			}
			Assert.Equal("C0816", gui.DB.GetSingle("CatheterLocation", "Name", "Name", SqlDbType.NVarChar, 50, "C0816"));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Without the on-screen keyboard, the second vial's new catheter is named in its own box,
		/// which has the keyboard focus as it opens: the name typed at once and OK is stored.
		/// </summary>
		[Fact]
		public void ACatheterNameTypedAsItsBoxOpensIsStored()
		{
			FormInitial f = gui.Gui;
			bool sip = IscusParameters.UseSIP;
			IscusParameters.UseSIP = false;
			try
			{
				Tap(Find<Control>(f.formStatus, "pBoxDialogIndicator"), 20, 15);
				WaitFor(() => f.formPatient.Visible);
				ComboboxOwnerDrawn box = f.formPatient.comboBoxCatheter2Position;
				// As a pick from its list: the box's handler then waits in the name dialog.
				f.BeginInvoke((MethodInvoker)delegate { box.SelectedIndex = box.Items.IndexOf(FormPatient.NewCatheterString); });
				WaitFor(() => Shown<FormEnterCatheter>() != null);
				FormEnterCatheter enter = gui.OnGui(() => Shown<FormEnterCatheter>());
				WaitFor(() => enter.editNewCatheter.Focused);
				Xdotool("type C4711");
				Tap(enter.btnOK);
				WaitFor(() => Shown<FormEnterCatheter>() == null);
			}
			finally
			{
				CloseIfShown<FormEnterCatheter>("btnCancel");
				IscusParameters.UseSIP = sip;
			}
			Assert.Equal("C4711", gui.DB.GetSingle("CatheterLocation", "Name", "Name", SqlDbType.NVarChar, 50, "C4711"));
		}

		//________________________________________________________________________________
		/// <summary>
		/// The cassette screen's bottle selection (Change cassette, Edit position) comes up over
		/// the cassette screen each time, also once that screen has been left and opened again.
		/// </summary>
		[Fact]
		public void TheBottleSelectionComesUpOverTheCassetteScreenOpenedAgain()
		{
			FormInitial f = gui.Gui;
			bool useCode = IscusParameters.UseCassetteCode;
			try
			{
				for (int i = 0; i < 2; i++)
				{
					gui.OnGui(delegate
					{
						IscusParameters.UseCassetteCode = false;
						f.formActions.coloredButtonReagentOpen.DoClick();
						f.formCassetteCode.coloredButtonChangeReagentCassette.DoClick();
						return 0;
					});
					WaitFor(() => f.formCassetteCode.ReagentRackIsOut);
					Tap(Find<Control>(f.formCassetteCode, "btnEditPosition1"));
					WaitFor(() => Shown<FormSelectBottles>() != null);
					Tap(Find<Control>(gui.OnGui(() => Shown<FormSelectBottles>()), "btnCancel"));
					WaitFor(() => Shown<FormSelectBottles>() == null);
					gui.OnGui(delegate { f.formCassetteCode.DoCancel(); return 0; });
					WaitFor(() => !f.formCassetteCode.ReagentRackIsOut && !f.formCassetteCode.Visible);
				}
			}
			finally
			{
				CloseIfShown<FormSelectBottles>("btnCancel");
				gui.OnGui(delegate { if (f.formCassetteCode.Visible) f.formCassetteCode.DoCancel(); return 0; });
				IscusParameters.UseCassetteCode = useCode;
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// In the bottle selection of a position without a reagent, glucose chosen in the list shows
		/// the linearity interval; the preclinical interval picked there and OK is stored for glucose.
		/// </summary>
		[Fact]
		public void AnIntervalShownAfterTheBottleIsChosenIsStored()
		{
			FormInitial f = gui.Gui;
			bool useCode = IscusParameters.UseCassetteCode;
			try
			{
				gui.OnGui(delegate
				{
					IscusParameters.UseCassetteCode = false;
					f.formActions.coloredButtonReagentOpen.DoClick();
					f.formCassetteCode.coloredButtonChangeReagentCassette.DoClick();
					return 0;
				});
				WaitFor(() => f.formCassetteCode.ReagentRackIsOut);
				Tap(Find<Control>(f.formCassetteCode, "btnEditPosition8"));
				WaitFor(() => Shown<FormSelectBottles>() != null);
				FormSelectBottles bottles = gui.OnGui(() => Shown<FormSelectBottles>());
				Control panel = Field<Control>(bottles, "panelLinearityInterval");
				Assert.False(gui.OnGui(() => panel.Visible));
				gui.OnGui(delegate
				{
					Field<ComboboxOwnerDrawn>(bottles, "cbSelectBottle").SelectedIndex = (int)EnumReagentType.Glucose;
					return 0;
				});
				Assert.True(gui.OnGui(() => panel.Visible));
				Tap(Field<Control>(bottles, "rbPreclinicalInterval"));
				WaitFor(() => Field<RadioButton>(bottles, "rbPreclinicalInterval").Checked, 1);
				Tap(Find<Control>(bottles, "btnOK"));
				WaitFor(() => Shown<FormSelectBottles>() == null);
				Assert.Equal("PreClinical", gui.OnGui(() => f.theIViewController.GetLinearityInterval("Glucose")));
			}
			finally
			{
				CloseIfShown<FormSelectBottles>("btnCancel");
				gui.OnGui(delegate
				{
					f.theIViewController.SetLinearityInterval("Glucose", "Normal");
					if (f.formCassetteCode.Visible) f.formCassetteCode.DoCancel();
					return 0;
				});
				IscusParameters.UseCassetteCode = useCode;
			}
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
		/// On the graphs screen scrolled to the latest (>|), the 12 h button shows the last 12 hours:
		/// the graphs' window takes the new span where the scroll bar stands, so now stays in view.
		/// </summary>
		[Fact]
		public void TheTwelveHourViewOfTheGraphsEndsAtTheLatest()
		{
			FormInitial f = gui.Gui;
			XAxis axis = Field<CEGraphics>(f.formGraphs, "ceGraphics1").xAxis;
			TapTab(20);
			gui.OnGui(delegate { f.formPatient.textBoxIDNumber.Text = "P4711"; return 0; });
			TapTab(110);
			WaitFor(() => f.formGraphs.Visible);
			try
			{
				Tap(Field<Control>(f.formGraphs, "btnScrollEnd"));
				Tap(Field<Control>(f.formGraphs, "btn12hInterval"));
				WaitFor(() => axis.XInterval == XIntervalEnum.hours12);
				Assert.True(gui.OnGui(() => axis.BeginValue <= DateTime.Now && DateTime.Now < axis.EndValue));
			}
			finally
			{
				gui.OnGui(delegate { f.formGraphs.SetTimeScale(XIntervalEnum.hours24); return 0; });
			}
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
			try
			{
				Assert.True(gui.OnGui(() => events.Visible));

				// New opens the on-screen keyboard, which takes the text and OK.
				gui.OnGui(delegate { ((ColoredButton)events.Controls["btnNew"]).DoClick(); return 0; });
				WaitFor(() => f.formSIP.Visible);
				gui.OnGui(delegate
				{
					Find<Control>(f.formSIP, "tboxText").Text = "Drain changed";
					Find<ColoredButton>(f.formSIP, "btOK").DoClick();
					return 0;
				});
				Assert.Equal("Drain changed", gui.DB.GetSingle("Events", "Text", "Text", SqlDbType.NVarChar, 255, "Drain changed"));
				Assert.Contains(gui.OnGui(() => events.GetEventItems("P4711")).ToArray(), p => ((EventPoint)p).EventText == "Drain changed");
			}
			finally
			{
				CloseIfShown<FormSIP>("btCancel");
				CloseIfShown<FormEvents>("btnClose");
			}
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
			Xdotool("mousemove " + tap.X + " " + tap.Y + " click 1");
			try
			{
				WaitFor(() => panel.Visible);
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

		//________________________________________________________________________________
		/// <summary>
		/// Change needle (Actions, Maintenance): Done waits for Open, which has the core move the
		/// needle out; when the core reports it out, Done is enabled; Done has the core put it back,
		/// and when the core reports that, the screen closes to the actions.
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
			Assert.False(gui.OnGui(() => done.Enabled));

			gui.OnGui(delegate { Field<ColoredButton>(form, "coloredButtonOpen").DoClick(); return 0; });
			try
			{
				Assert.False(gui.OnGui(() => done.Enabled));
				WaitFor(() => done.Enabled);

				gui.OnGui(delegate { done.DoClick(); return 0; });
				WaitFor(() => form.IsDisposed && f.formActions.Visible);
			}
			finally
			{
				// A screen left open is cancelled, so that the core's change-needle work ends.
				gui.OnGui(delegate { if (!form.IsDisposed) form.DoCancel(); return 0; });
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Shut down from the actions screen, answered Yes, opens transport mode; its Cancel, once
		/// the core has moved the positioner back, closes it to the actions screen it came from.
		/// </summary>
		[Fact]
		public void CancelledTransportModeReturnsToTheScreenItCameFrom()
		{
			FormInitial f = gui.Gui;
			gui.OnGui(delegate { f.DoShow(f.formActions); return 0; });
			Tap(Find<Control>(f.formStatus, "coloredButtonShutDown"));
			Answer("coloredButtonYes");
			WaitFor(() => f.formTransportMode != null && f.formTransportMode.Visible);
			FormTransportMode form = gui.OnGui(() => f.formTransportMode);
			try
			{
				Tap(Find<Control>(form, "coloredButtonCancel"));
				WaitFor(() => form.IsDisposed);
				Assert.True(gui.OnGui(() => f.formActions.Visible));
			}
			finally
			{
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

			WaitFor(() => dialog.Visible);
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
		/// the cassette in and its glucose is calibrated on the instrument. Then an analysis from
		/// the graphs screen: a vial put into the rack while it is out is analysed for the patient's
		/// catheter when the vials screen closes, and its result is stored. A tap on its point in the
		/// graph and on the value shown opens the points screen, where the point hidden is stored.
		/// A control bottle set in the free position 7 beside the cassette while it is out is kept.
		/// </summary>
		[Fact]
		public void AReagentChangeStartsTheCalibrationAndAnAnalysisMovesTheVialRack()
		{
			FormInitial f = gui.Gui;
			// The cassette in its holder; the calibrator (bottle 6) and vial 1 as they react on the stand-in.
			string data = Path.GetTempFileName();
			File.WriteAllText(data, "inputs 0x30010\nsample 1177600 2.28\nsample 1475840 2.24\n");
			Environment.SetEnvironmentVariable("ISCUS_DATA", data);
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
				WaitFor(() => f.formCassetteCode.ReagentRackIsOut);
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
				gui.OnGui(delegate { TypeCode(f, code); return 0; });
				Tap(Find<Control>(f.formCassetteCode, "btnEditPosition7"));
				WaitFor(() => Shown<FormSelectBottles>() != null);
				gui.OnGui(delegate
				{
					FormSelectBottles bottles = Shown<FormSelectBottles>();
					Field<ComboboxOwnerDrawn>(bottles, "cbSelectBottle").SelectedIndex = (int)EnumReagentType.ControlNormal;
					Field<ColoredButton>(bottles, "btnOK").DoClick();
					return 0;
				});
				Assert.Equal("AutoControlMedium", gui.DB.GetSingle("BottlePosition", "CalibratorType", "PositionNo", SqlDbType.Int, 4, 7));
				gui.OnGui(delegate { f.formCassetteCode.coloredButtonReturn_Click(this, EventArgs.Empty); return 0; });
				Assert.False(gui.OnGui(() => error.Visible));
				WaitFor(() => true.Equals(gui.DB.GetSingle("Calibration", "Success", "ReagentType", SqlDbType.NVarChar, 50, "GlucoseReagent")), 10);

				gui.OnGui(delegate { f.formGraphs.ForscusAnalyzeClick(this, EventArgs.Empty); return 0; });
				WaitFor(() => f.formGraphs.formForscusVials.VialRackIsOut);
				// The vial goes in in one step: the stand-in never reads the file half written.
				File.WriteAllText(data + ".new", "inputs 0x30010\nvials 0x800\nsample 1177600 2.28\nsample 1475840 2.24\n");
				File.Replace(data + ".new", data, null);
				WaitFor(() => f.formStatus.GetVialStatus(1) != VialStatusEnum.NoVial);
				gui.OnGui(delegate { Field<ColoredButton>(f.formGraphs.formForscusVials, "coloredButtonClose").DoClick(); return 0; });
				WaitFor(() => !f.formGraphs.formForscusVials.VialRackIsOut && f.formGraphs.Visible);
				WaitFor(() => gui.DB.GetSingle("MDMeasurement", "MeasurementStatus") != null, 12);
				Assert.Equal((int)SampleStatusCode.measurement_OK, gui.DB.GetSingle("MDMeasurement", "MeasurementStatus"));

				// The measurement reaches the graphs with the core's report, which can come after its row is stored.
				WaitFor(delegate
				{
					f.DoShow(f.formGraphs);
					CEGraphics shown = Field<CEGraphics>(f.formGraphs, "ceGraphics1");
					return shown.theXYSeries != null && shown.theXYSeries.theSeries.theXYPoints.Count > 0;
				});
				gui.OnGui(delegate
				{
					f.DoShow(f.formGraphs);
					CEGraphics graph = Field<CEGraphics>(f.formGraphs, "ceGraphics1");
					XYPoint point = (XYPoint)graph.theXYSeries.theSeries.theXYPoints[0];
					MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, graph.xAxis.GetPixelFromValue(point.Time), 60, 0);
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(graph.theXYSeries, new object[] { tap });
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Control>(f.formGraphs, "valueDisplay1"), new object[] { EventArgs.Empty });
					Field<RadioButtonSound>(f.formGraphs.frmMDPoints, "rbHidePoint").PerformClick();
					Field<ColoredButton>(f.formGraphs.frmMDPoints, "btnOK").DoClick();
					return 0;
				});
				Assert.NotNull(gui.DB.GetSingle("MDMeasurement", "Attempt", "Hidden", SqlDbType.Bit, 1, true));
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

		//________________________________________________________________________________
		/// <summary>
		/// The final result of an auto control that the core sends reaches the indicators of the
		/// bottle holding that control, on the status bar and on the cassette screen: its analyte's
		/// slot takes the result, and the bottle is drawn as a failing control.
		/// </summary>
		[Fact]
		public void AnAutoControlResultOfTheCoreMarksItsAnalyteOnTheControlBottle()
		{
			FormInitial f = gui.Gui;
			gui.OnGui(delegate { f.formCassetteCode.SetBottlePositionContent(8, EnumReagentType.ControlElevated, true, false); return 0; });
			try
			{
				MILEDEX.RunInformation.AutoControlSampleRI result = new MILEDEX.RunInformation.AutoControlSampleRI();
				result.AnalyteCode = "Glucose";
				result.AutoControlSampleType = "AutoControlHigh";
				result.AutoControlResult = AutoControlResultEnum.ResultTooHigh;
				result.LastSampleResult = true;
				// As the core's view facade hands it on, from a thread of its own.
				f.DispatchInfo(result);
				Assert.Equal(AutoControlStatusEnum.TooHigh, gui.OnGui(() => f.formStatus.GetReagentVial(8).ACStatus[0]));
				Assert.Equal(AutoControlStatusEnum.TooHigh, gui.OnGui(() => f.formCassetteCode.GetReagentIndicator(8).ACStatus[0]));
				Assert.Equal(ReagentStatus.OtherUseControl, gui.OnGui(() => f.formStatus.GetReagentVial(8).Status));
				Assert.Equal(2, gui.OnGui(() => f.formStatus.GetReagentVial(8).FailingLevel()));
			}
			finally
			{
				gui.OnGui(delegate { f.formCassetteCode.SetBottlePositionContent(8, EnumReagentType.Unknown, true, false); return 0; });
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A vial swapped for a new one while the vials screen is open (the core reports it taken
		/// out and put in) is given the rack's eject time, as a vial put into an empty position is,
		/// not the time of the earlier sample that stood there.
		/// </summary>
		[Fact]
		public void AVialSwappedWhileTheVialsScreenIsOpenTakesTheEjectTime()
		{
			FormInitial f = gui.Gui;
			FormForscusVials vials = f.formGraphs.formForscusVials;
			MILEDEX.RunInformation.MDVialPositionRI taken = new MILEDEX.RunInformation.MDVialPositionRI();
			taken.Position = 3;
			taken.IsEmpty = true;
			MILEDEX.RunInformation.MDVialPositionRI put = new MILEDEX.RunInformation.MDVialPositionRI();
			put.Position = 3;
			TapTab(20);
			gui.OnGui(delegate { f.formPatient.textBoxIDNumber.Text = "P4711"; return 0; });
			TapTab(110);
			WaitFor(() => f.formGraphs.Visible);
			bool useCode = gui.OnGui(() => f.formCassetteCode.UseCassetteCode);
			gui.OnGui(delegate
			{
				// Vial 3 holds the patient's sample of an hour ago.
				VialStatus held = f.formStatus.FindVialStatus(3);
				held.Position = 1;
				held.Status = VialStatusEnum.Vial;
				held.VialDateTime = DateTime.Now.AddHours(-1);
				// No cassette code in use: the vials screen opens without asking for the cassette.
				f.formCassetteCode.UseCassetteCode = false;
				f.formGraphs.ForscusAnalyzeClick(this, EventArgs.Empty);
				return 0;
			});
			WaitFor(() => vials.VialRackIsOut && vials.Visible);
			// As the core's view facade hands them on, from a thread of its own.
			f.DispatchInfo(taken);
			f.DispatchInfo(put);
			gui.OnGui(delegate { Field<ColoredButton>(vials, "coloredButtonClose").DoClick(); return 0; });
			WaitFor(() => !vials.VialRackIsOut && f.formGraphs.Visible);
			f.DispatchInfo(taken);
			gui.OnGui(delegate { f.formCassetteCode.UseCassetteCode = useCode; return 0; });
			Assert.Equal(f.theIViewController.GetVialRackEjectRequestTime(), gui.OnGui(() => f.formStatus.FindVialStatus(3).VialDateTime));
		}

		//________________________________________________________________________________
		/// <summary>
		/// A free vial put in while the batch screen is open (the rack closed) joins the batch
		/// there; taken out, it shows empty.
		/// </summary>
		[Fact]
		public void AVialPutInAndTakenOutWhileTheBatchScreenIsOpenShowsThere()
		{
			FormInitial f = gui.Gui;
			MILEDEX.RunInformation.MDVialPositionRI put = new MILEDEX.RunInformation.MDVialPositionRI();
			put.Position = 4;
			MILEDEX.RunInformation.MDVialPositionRI taken = new MILEDEX.RunInformation.MDVialPositionRI();
			taken.Position = 4;
			taken.IsEmpty = true;
			gui.OnGui(delegate { f.formActions.DoBatchAnalysis(); return 0; });
			FormBatchAnalysesNew batch = gui.OnGui(() => f.formActions.theNewBatchForm);
			VialStatus vial = Field<VialStatus>(batch, "vialStatus4");
			f.DispatchInfo(put);
			Assert.Equal(VialStatusEnum.Vial, gui.OnGui(() => vial.Status));
			Assert.True(gui.OnGui(() => vial.BatchVial));
			f.DispatchInfo(taken);
			Assert.Equal(VialStatusEnum.NoVial, gui.OnGui(() => vial.Status));
			gui.OnGui(delegate { Field<ColoredButton>(batch, "btnCancel").DoClick(); return 0; });
		}

		//________________________________________________________________________________
		/// <summary>
		/// After Vials out on the batch screen, Cancel closes the vial rack again; the next batch screen
		/// offers Vials out again.
		/// </summary>
		[Fact]
		public void TheBatchScreenOffersVialsOutAgainOnceTheVialRackIsClosed()
		{
			FormInitial f = gui.Gui;
			FormForscusVials vials = gui.OnGui(() => f.formGraphs.formForscusVials);
			gui.OnGui(delegate { f.formActions.DoBatchAnalysis(); return 0; });
			FormBatchAnalysesNew batch = gui.OnGui(() => f.formActions.theNewBatchForm);
			gui.OnGui(delegate { batch.btnVialsOut.DoClick(); return 0; });
			WaitFor(() => vials.VialRackIsOut);
			gui.OnGui(delegate { Field<ColoredButton>(batch, "btnCancel").DoClick(); return 0; });
			// The core's RackHolderRI of the closed rack, handed on by its view facade, before the vials
			// screen's own 2-minute close.
			WaitFor(() => !vials.VialRackIsOut, 1);
			gui.OnGui(delegate { f.formActions.DoBatchAnalysis(); return 0; });
			Assert.True(gui.OnGui(() => batch.btnVialsOut.Visible));
			gui.OnGui(delegate { Field<ColoredButton>(batch, "btnCancel").DoClick(); return 0; });
		}

		//________________________________________________________________________________
		/// <summary>
		/// On the batch screen a tap on a free vial other than the one selected at opening selects
		/// it: the arrow moves to it.
		/// </summary>
		[Fact]
		public void ATapOnAFreeVialOfTheBatchScreenSelectsIt()
		{
			FormInitial f = gui.Gui;
			gui.OnGui(delegate { f.formActions.DoBatchAnalysis(); return 0; });
			FormBatchAnalysesNew batch = gui.OnGui(() => f.formActions.theNewBatchForm);
			VialStatus vial = Field<VialStatus>(batch, "vialStatus" + FormPatient.NR_OF_VIALS);
			Control arrow = Field<Control>(batch, "picArrow");
			Assert.NotEqual(gui.OnGui(() => vial.Left + 4), gui.OnGui(() => arrow.Left));
			Tap(vial);
			WaitFor(() => arrow.Left == vial.Left + 4, 1);
			gui.OnGui(delegate { Field<ColoredButton>(batch, "btnCancel").DoClick(); return 0; });
		}

		//________________________________________________________________________________
		/// <summary>
		/// A vial put in while the batch screen is open, whose analytes are all deselected, shows
		/// as analysed (nothing left to measure) when it is tapped, there and in the status bar.
		/// </summary>
		[Fact]
		public void ABatchVialWithNoAnalyteSelectedShowsAnalysedWhenTapped()
		{
			FormInitial f = gui.Gui;
			MILEDEX.RunInformation.MDVialPositionRI put = new MILEDEX.RunInformation.MDVialPositionRI();
			put.Position = 5;
			MILEDEX.RunInformation.MDVialPositionRI taken = new MILEDEX.RunInformation.MDVialPositionRI();
			taken.Position = 5;
			taken.IsEmpty = true;
			string[] analytes = { "Glucose", "Lactate", "Pyruvate", "Glycerol", "Glutamate", "Urea" };
			bool[] selected = new bool[analytes.Length];
			gui.OnGui(delegate { f.formActions.DoBatchAnalysis(); return 0; });
			FormBatchAnalysesNew batch = gui.OnGui(() => f.formActions.theNewBatchForm);
			VialStatus vial = Field<VialStatus>(batch, "vialStatus5");
			f.DispatchInfo(put);
			try
			{
				Assert.Equal(VialStatusEnum.Vial, gui.OnGui(() => vial.Status));
				gui.OnGui(delegate
				{
					for (int i = 0; i < analytes.Length; i++)
					{
						selected[i] = f.theIViewController.GetAnalyseForAnalyte(5, analytes[i]);
						f.theIViewController.SetAnalyseForAnalyte(5, analytes[i], false);
					}
					return 0;
				});
				Tap(vial);
				WaitFor(() => vial.Status == VialStatusEnum.Ready, 1);
				Assert.Equal(VialStatusEnum.Ready, gui.OnGui(() => f.formStatus.FindVialStatus(5).Status));
			}
			finally
			{
				gui.OnGui(delegate
				{
					for (int i = 0; i < analytes.Length; i++)
						f.theIViewController.SetAnalyseForAnalyte(5, analytes[i], selected[i]);
					return 0;
				});
				f.DispatchInfo(taken);
				gui.OnGui(delegate { Field<ColoredButton>(batch, "btnCancel").DoClick(); return 0; });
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

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Presses the button of the message box once the box shows it.
		/// </summary>
		void Answer(string button)
		{
			WaitFor(delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormYesNo && form.Visible && Field<Control>(form, button).Visible)
					{
						Field<MILEDEX.WinCEControls.ColoredButton>(form, button).DoClick();
						return true;
					}
				}
				return false;
			});
		}

		//________________________________________________________________________________
		/// <summary>
		/// A patient stored to the SD card from the database screen gets its admission file and
		/// its events file in its folder under \SDMEM\Data; its admission being older than the
		/// archive limit, Archive (answered Yes) moves the folder into \SDMEM\Archive, under its year.
		/// </summary>
		[Fact]
		public void APatientStoredToTheSDCardIsWrittenThereAndArchived()
		{
			string[] made = Array.FindAll(new string[] { @"\SDMEM", @"\SDMEM\Data", @"\SDMEM\Archive", @"\SDMEM\Archive\2020" }, d => !Directory.Exists(d));
			Directory.CreateDirectory(@"\SDMEM");
			Guid id;
			gui.DB.AddPatient("S22", "Sam", "Berg");
			gui.DB.AddAdmission(gui.DB.GetMachineSerialNo(), "S22", new DateTime(2020, 5, 1, 8, 0, 0), out id, null);
			gui.DB.UpdateAdmissionEndDate(id, new DateTime(2020, 5, 2, 8, 0, 0));
			FormDatabase screen = gui.Gui.formDatabase;
			try
			{
				gui.OnGui(delegate
				{
					gui.Gui.formActions.DoOpenDatabase();
					Field<RadioButton>(screen, "rbtnSDCard").Checked = true;
					MILEDEX.WinCEControls.ListBoxOwnerDrawn patients = Field<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(screen, "listBoxPatients");
					patients.SelectedIndex = Array.FindIndex(patients.Items.ToArray(), p => Field<string>(p, "PatientID") == "S22");
					screen.coloredButtonStore.DoClick();
					return 0;
				});
				Assert.Contains("<PatientID>S22</PatientID>", File.ReadAllText(Path.Combine(@"\SDMEM\Data\S22", id + ".xml")));
				Assert.True(File.Exists(@"\SDMEM\Data\S22\Events.xml"));

				WaitFor(() => Array.Exists(Field<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(screen, "listBoxSoundSDPatients").Items.ToArray(), g => g.ToString().Contains("S22")));
				screen.BeginInvoke(new Action(screen.btnArchive.DoClick));
				Answer("coloredButtonYes");
				Answer("coloredButtonOK");
				Assert.True(File.Exists(Path.Combine(@"\SDMEM\Archive\2020\S22", id + ".xml")));
				Assert.False(Directory.Exists(@"\SDMEM\Data\S22"));
			}
			finally
			{
				gui.OnGui(delegate { gui.Gui.DoShow(gui.Gui.formActions); return 0; });
				DeleteFolders(new string[] { @"\SDMEM\Data\S22", @"\SDMEM\Archive\2020\S22" });
				Array.Reverse(made);
				DeleteFolders(made);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Deletes those of the folders that exist, with what they hold.
		/// </summary>
		static void DeleteFolders(string[] folders)
		{
			foreach (string folder in folders)
			{
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// With the SD card in and USB chosen on the database screen, a stored patient gets its
		/// admission file and its events file in its folder under \Hard Disk\Data; Archive's
		/// question, asked after an earlier note of the dialog, comes up over the screen, and a tap
		/// on Yes moves the folder into the SD card's Archive, under its year.
		/// </summary>
		[Fact]
		public void APatientStoredToUSBWithTheSDCardInIsWrittenThereAndArchivedByATap()
		{
			string[] made = Array.FindAll(new string[] { @"\SDMEM", @"\Hard Disk", @"\Hard Disk\Data", @"\SDMEM\Archive", @"\SDMEM\Archive\2020" }, d => !Directory.Exists(d));
			Directory.CreateDirectory(@"\SDMEM");
			Directory.CreateDirectory(@"\Hard Disk");
			Guid id;
			gui.DB.AddPatient("U22", "Ulla", "Holm");
			gui.DB.AddAdmission(gui.DB.GetMachineSerialNo(), "U22", new DateTime(2020, 5, 1, 8, 0, 0), out id, null);
			gui.DB.UpdateAdmissionEndDate(id, new DateTime(2020, 5, 2, 8, 0, 0));
			FormDatabase screen = gui.Gui.formDatabase;
			try
			{
				WaitFor(() => gui.Gui.PATIENT_DATA_DEVICE == @"\SDMEM");
				gui.OnGui(delegate
				{
					FormYesNo.Show("Please wait");
					FormYesNo.DoHide();
					gui.Gui.formActions.DoOpenDatabase();
					Field<RadioButton>(screen, "rbtnUSB").Checked = true;
					MILEDEX.WinCEControls.ListBoxOwnerDrawn patients = Field<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(screen, "listBoxPatients");
					patients.SelectedIndex = Array.FindIndex(patients.Items.ToArray(), p => Field<string>(p, "PatientID") == "U22");
					screen.coloredButtonStore.DoClick();
					return 0;
				});
				Assert.Contains("<PatientID>U22</PatientID>", File.ReadAllText(Path.Combine(@"\Hard Disk\Data\U22", id + ".xml")));
				Assert.True(File.Exists(@"\Hard Disk\Data\U22\Events.xml"));

				WaitFor(() => Array.Exists(Field<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(screen, "listBoxSoundSDPatients").Items.ToArray(), g => g.ToString().Contains("U22")));
				screen.BeginInvoke(new Action(screen.btnArchive.DoClick));
				Form question = null;
				WaitFor(delegate { question = Shown<FormYesNo>(); return question != null && Field<Control>(question, "coloredButtonYes").Visible; });
				Tap(Field<Control>(question, "coloredButtonYes"));
				Answer("coloredButtonOK");
				Assert.True(File.Exists(Path.Combine(@"\SDMEM\Archive\2020\U22", id + ".xml")));
				Assert.False(Directory.Exists(@"\Hard Disk\Data\U22"));
			}
			finally
			{
				CloseIfShown<FormYesNo>("coloredButtonCancel");
				gui.OnGui(delegate { Field<RadioButton>(screen, "rbtnAutoMedia").Checked = true; gui.Gui.DoShow(gui.Gui.formActions); return 0; });
				gui.Gui.theIViewController.DeletePatient("U22");
				DeleteFolders(new string[] { @"\Hard Disk\Data\U22", @"\SDMEM\Archive\2020\U22" });
				Array.Reverse(made);
				DeleteFolders(made);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// With the medium on Automatic and an SD card in, the database screen scans the card when
		/// it opens and lists the patient stored there, and stores a patient to the card without
		/// an error.
		/// </summary>
		[Fact]
		public void OnAutomaticTheDatabaseScreenScansTheSDCardAndStoresToIt()
		{
			FormInitial f = gui.Gui;
			bool hadCard = Directory.Exists(@"\SDMEM");
			bool hadData = Directory.Exists(@"\SDMEM\Data");
			Directory.CreateDirectory(@"\SDMEM\Data");
			MILEDEX.Data.PatientAdmission admission = f.theIViewController.BeginNewAdmission(new int[0]);
			f.theIViewController.UpdateAdmission(admission, new MILEDEX.Data.Patient("P2103", "Eva", "Berg"), "");
			f.theIViewController.SavePatientAdmissionsToFiles(new MILEDEX.Data.PatientAdmission[] { admission }, @"\SDMEM\Data", false);
			Form database = f.formDatabase;
			try
			{
				WaitFor(() => f.PATIENT_DATA_DEVICE == @"\SDMEM");
				gui.OnGui(delegate { Find<MILEDEX.WinCEControls.ColoredButton>(f.formActions, "coloredButtonDatabaseOpen").DoClick(); return 0; });
				WaitFor(() => Find<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(database, "listBoxSoundSDPatients").Items.Count > 0);
				Assert.Contains("P2103", gui.OnGui(() => Find<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(database, "listBoxSoundSDPatients").Items[0].ToString()));

				gui.OnGui(delegate
				{
					MILEDEX.WinCEControls.ListBoxOwnerDrawn patients = Find<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(database, "listBoxPatients");
					for (int i = 0; i < patients.Items.Count; i++)
					{
						if (patients.Items[i].ToString().Contains("P2103"))
							patients.SelectedIndex = i;
					}
					return 0;
				});
				Assert.True(gui.OnGui(() => f.formDatabase.coloredButtonStore.Enabled));
				f.BeginInvoke((MethodInvoker)delegate { f.formDatabase.coloredButtonStore.DoClick(); });
				string error = null;
				WaitFor(delegate
				{
					foreach (Form aForm in Application.OpenForms)
					{
						if (aForm is FormYesNo && aForm.Visible)
						{
							error = Find<Label>(aForm, "labelYesNoCancel").Text;
							Find<MILEDEX.WinCEControls.ColoredButton>(aForm, "coloredButtonOK").DoClick();
						}
					}
					return Find<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(database, "listBoxPatients").SelectedIndex < 0;
				});
				Assert.Null(error);
			}
			finally
			{
				gui.OnGui(delegate { f.formDatabase.coloredButtonReturn.DoClick(); return 0; });
				f.theIViewController.EndPatientAdmission(admission, false);
				Directory.Delete(@"\SDMEM\Data\P2103", true);
				if (!hadData)
					Directory.Delete(@"\SDMEM\Data", true);
				if (!hadCard)
					Directory.Delete(@"\SDMEM", true);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// The date and time screen, opened from the actions screen, shows the date now; Set with
		/// the seconds changed hands that time to the system (SetLocalTime, which the OS stand-in
		/// records in HostCalls.txt) and goes back to the actions screen.
		/// </summary>
		[Fact]
		public void TheDateTimeScreenShowsTheTimeNowAndSetsTheTimeEntered()
		{
			const string HOST_CALLS = @"\NAND Store\MCU\HostCalls.txt";
			FormInitial f = gui.Gui;
			string[] kept = File.Exists(HOST_CALLS) ? File.ReadAllLines(HOST_CALLS) : null;
			try
			{
				DateTime now = DateTime.Now;
				double[] shown = gui.OnGui(delegate
				{
					Find<MILEDEX.WinCEControls.ColoredButton>(f.formActions, "btnSetDateTime").DoClick();
					return new double[] {
						Find<MILEDEX.WinCEControls.SIPNumUpDown>(f.formDateTime, "numericUpDownYear").Value,
						Find<MILEDEX.WinCEControls.SIPNumUpDown>(f.formDateTime, "numericUpDownMonth").Value,
						Find<MILEDEX.WinCEControls.SIPNumUpDown>(f.formDateTime, "numericUpDownDay").Value };
				});
				Assert.Equal(new double[] { now.Year, now.Month, now.Day }, shown);

				int second = (now.Second + 30) % 60;
				gui.OnGui(delegate
				{
					Find<MILEDEX.WinCEControls.SIPNumUpDown>(f.formDateTime, "numericUpDownSeconds").Value = second;
					Find<MILEDEX.WinCEControls.ColoredButton>(f.formDateTime, "coloredButtonSetDateTime").DoClick();
					return 0;
				});
				string[] calls = File.ReadAllLines(HOST_CALLS);
				Assert.StartsWith(string.Format("SetLocalTime {0:yyyy-MM-dd} ", now), calls[calls.Length - 1].Substring(calls[calls.Length - 1].IndexOf("SetLocalTime")));
				Assert.EndsWith(string.Format(":{0:00}", second), calls[calls.Length - 1]);
				Assert.True(gui.OnGui(() => f.formActions.Visible));
			}
			finally
			{
				if (kept == null)
					File.Delete(HOST_CALLS);
				else
					File.WriteAllLines(HOST_CALLS, kept);
				gui.OnGui(delegate { f.DoShow(f.formActions); return 0; });
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// The parameters show the device's export client (ASTM to a listener here); the XML protocol
		/// chosen there alone and saved with Yes starts the client again with XML.
		/// </summary>
		[Fact]
		public void AnotherExportProtocolSavedInTheParametersStartsTheClientWithIt()
		{
			FormInitial f = gui.Gui;
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			bool send = IscusParameters.SendDataToHost;
			string host = IscusParameters.RemoteDataHost;
			string dataPort = IscusParameters.RemoteDataPort;
			ExportProtocolEnum protocol = IscusParameters.Protocol;
			// As left by an earlier save of XML that did not reach the client.
			IscusParameters.SendDataToHost = true;
			IscusParameters.RemoteDataHost = "127.0.0.1";
			IscusParameters.RemoteDataPort = port.ToString();
			IscusParameters.Protocol = ExportProtocolEnum.XML;
			try
			{
				f.theIViewController.SetRemoteClient("127.0.0.1", port, ExportProtocolEnum.ASTM);
				gui.OnGui(delegate
				{
					f.DoShow(f.formIscusParameters);
					Find<RadioButton>(f.formIscusParameters, "rbXML").Checked = true;
					return 0;
				});
				f.BeginInvoke((MethodInvoker)delegate { Find<MILEDEX.WinCEControls.ColoredButton>(f.formIscusParameters, "coloredButtonReturn").DoClick(); });
				Answer("coloredButtonYes");
				WaitFor(() => !f.formIscusParameters.Visible);
				string client;
				ExportProtocolEnum eProt;
				f.theIViewController.GetRemoteClient(out client, out port, out eProt);
				Assert.Equal(ExportProtocolEnum.XML, eProt);
			}
			finally
			{
				f.theIViewController.SetRemoteClient("", 0, protocol);
				IscusParameters.SendDataToHost = send;
				IscusParameters.RemoteDataHost = host;
				IscusParameters.RemoteDataPort = dataPort;
				IscusParameters.Protocol = protocol;
				listener.Stop();
				gui.OnGui(delegate { f.DoShow(f.formActions); return 0; });
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A calibration interval of a day, saved with the parameters and read back, is a day again.
		/// </summary>
		[Fact]
		public void ACalibrationIntervalOfADayIsReadBackAsSaved()
		{
			string parameters = @"\NAND Store\IscusParameters.xml";
			byte[] kept = File.Exists(parameters) ? File.ReadAllBytes(parameters) : null;
			TimeSpan interval = IscusParameters.CalibrationInterval;
			try
			{
				IscusParameters.CalibrationInterval = TimeSpan.FromHours(24);
				gui.OnGui(delegate
				{
					IscusParameters.WriteXML(MILEDEX.Common.GUI.XMLSource.SMC);
					IscusParameters.ReadXML(MILEDEX.Common.GUI.XMLSource.SMC);
					return 0;
				});
				Assert.Equal(TimeSpan.FromHours(24), IscusParameters.CalibrationInterval);
			}
			finally
			{
				IscusParameters.CalibrationInterval = interval;
				if (kept == null)
					File.Delete(parameters);
				else
					File.WriteAllBytes(parameters, kept);
			}
		}
	}
}
