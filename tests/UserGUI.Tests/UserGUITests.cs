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
using MILEDEX.UserGUI;
using MILEDEX.ViewLibrary.Enumerations;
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

		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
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
				Wait(() => f.PATIENT_DATA_DEVICE == @"\SDMEM", "the SD card was not found");
				gui.OnGui(delegate { Find<MILEDEX.WinCEControls.ColoredButton>(f.formActions, "coloredButtonDatabaseOpen").DoClick(); return 0; });
				Wait(() => Find<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(database, "listBoxSoundSDPatients").Items.Count > 0, "the SD card was not scanned");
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
				Wait(delegate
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
				}, "the store did not end");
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

		/// <summary>
		/// Polls the condition on the GUI thread, at most a minute.
		/// </summary>
		void Wait(Func<bool> condition, string failure)
		{
			DateTime end = DateTime.Now.AddMinutes(1);
			while (!gui.OnGui(condition))
			{
				Assert.True(DateTime.Now < end, failure);
				Thread.Sleep(200);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// The date and time screen, opened from the actions screen, shows the date now; Set with
		/// the seconds changed hands that time to the system (SetLocalTime, which the OS stand-in
		/// records in HostCalls.txt).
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
	}
}
