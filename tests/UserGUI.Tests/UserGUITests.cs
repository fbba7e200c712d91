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

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Waits, up to a minute, until the condition holds on the GUI thread.
		/// </summary>
		void WaitUntil(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddMinutes(1);
			while (!gui.OnGui(condition))
			{
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(200);
			}
		}

		/// <summary>
		/// Presses the button of the message box once the box shows it.
		/// </summary>
		void Answer(string button)
		{
			WaitUntil(delegate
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

				WaitUntil(() => Array.Exists(Field<MILEDEX.WinCEControls.ListBoxOwnerDrawn>(screen, "listBoxSoundSDPatients").Items.ToArray(), g => g.ToString().Contains("S22")));
				screen.BeginInvoke(new Action(screen.btnArchive.DoClick));
				Answer("coloredButtonYes");
				Answer("coloredButtonOK");
				Assert.True(File.Exists(Path.Combine(@"\SDMEM\Archive\2020\S22", id + ".xml")));
				Assert.False(Directory.Exists(@"\SDMEM\Data\S22"));
			}
			finally
			{
				gui.OnGui(delegate { gui.Gui.DoShow(gui.Gui.formActions); return 0; });
				foreach (string folder in new string[] { @"\SDMEM\Data\S22", @"\SDMEM\Archive\2020\S22" })
				{
					if (Directory.Exists(folder))
						Directory.Delete(folder, true);
				}
				Array.Reverse(made);
				foreach (string folder in made)
				{
					if (Directory.Exists(folder))
						Directory.Delete(folder, true);
				}
			}
		}
	}
}
