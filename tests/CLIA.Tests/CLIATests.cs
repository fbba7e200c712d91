using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CLIAModule;
using Microsoft.WindowsCE.Forms;
using MILEDEX.Common;
using MILEDEX.OSAccess;
using MILEDEX.WinCEControls;
using Xunit;

namespace CLIAModule.Tests
{
	public class CLIATests : IClassFixture<DeviceFolders>
	{
		private const string CLIA_FOLDER = @"\NAND Store\MCU\CLIA\";
		private const string PASSWORD = "Secret12";

		class AnalyzerWindow : MessageWindow
		{
			public int AnswerMsg;
			public int AnswerWParam;
			public int AnswerLParam;

			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
			{
				AnswerMsg = m.Msg;
				AnswerWParam = m.WParam.ToInt32();
				AnswerLParam = m.LParam.ToInt32();
			}
		}

		/// <summary>
		/// Users.dat and the administrator settings as the module writes them: a new Users.dat
		/// (the module recreates it with its administrator when it can't read it) with ANNA, who
		/// may run normal samples, LOCKED, whose account is locked, and OLD, whose account has
		/// expired, each added through the user screen.
		/// </summary>
		static CLIATests()
		{
			Directory.CreateDirectory(CLIA_FOLDER);
			File.Delete(CLIA_FOLDER + "Users.dat");
			File.Delete(CLIA_FOLDER + "AdministratorSettings.Dat");
			FormCLIA form = StartFormCLIA();
			AddUser(form, "ANNA", false, DateTime.Now.AddYears(1));
			AddUser(form, "LOCKED", true, DateTime.Now.AddYears(1));
			AddUser(form, "OLD", false, new DateTime(2010, 1, 1));
			Close(form);
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Shows the module's main form (Load reads the users); a message box it shows is
		/// answered OK.
		/// </summary>
		static FormCLIA StartFormCLIA()
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				foreach (Form aForm in Application.OpenForms)
				{
					if (aForm is FormYesNo && aForm.Visible)
					{
						((ColoredButton)aForm.Controls.Find("coloredButtonOK", true)[0]).DoClick();
						// OK closes the box, which changes OpenForms: going on would throw inside the box.
						break;
					}
				}
			};
			timer.Start();
			FormCLIA form = new FormCLIA();
			form.Show();
			timer.Stop();
			return form;
		}

		/// <summary>
		/// Closes the form and its message window, so that only the module's window has the
		/// module's title.
		/// </summary>
		static void Close(FormCLIA form)
		{
			((MessageWindow)typeof(FormCLIA).GetField("theMsgWindow", System.Reflection.BindingFlags.NonPublic
				| System.Reflection.BindingFlags.Instance).GetValue(form)).Dispose();
			form.Close();
		}

		static void AddUser(FormCLIA form, string name, bool locked, DateTime expireDate)
		{
			Find<ColoredButton>(form, "btnAdd").DoClick();
			Find<SIPTextBox>(form, "editName").Text = name;
			Find<SIPTextBox>(form, "editPassword").Text = PASSWORD;
			Find<CheckBoxSound>(form, "cbAccountLocked").Checked = locked;
			Find<DateTimePicker>(form, "dtExpireDate").Value = expireDate;
			Find<ColoredButton>(form, "btnOK").DoClick();
		}

		//________________________________________________________________________________
		/// <summary>
		/// The users read back from Users.dat: the right password of a user who holds the
		/// category is accepted; a wrong password, a locked or an expired account, or a category
		/// the user does not hold is refused.
		/// </summary>
		[Fact]
		public void AuthorizeAcceptsOnlyAValidUserForACategoryHeld()
		{
			FormCLIA form = StartFormCLIA();
			try
			{
				Assert.Equal(AuthorizeResult.aurAuthorizeOK, form.Authorize(AuthorizeCathegory.NormalSamplesRunApplication, "anna", PASSWORD));
				Assert.Equal(AuthorizeResult.aurPasswordOld, form.Authorize(AuthorizeCathegory.NormalSamplesRunApplication, "anna", "Secret13"));
				Assert.Equal(AuthorizeResult.ausPrivilegesOld, form.Authorize(AuthorizeCathegory.BatchSamplesRunApplication, "anna", PASSWORD));
				Assert.Equal(AuthorizeResult.ausAccountLocked, form.Authorize(AuthorizeCathegory.NormalSamplesRunApplication, "locked", PASSWORD));
				Assert.Equal(AuthorizeResult.ausPasswordOld, form.Authorize(AuthorizeCathegory.NormalSamplesRunApplication, "old", PASSWORD));
			}
			finally
			{
				Close(form);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A user whose name has an accented letter (as the name box's diacritics make it) is
		/// saved, and after the users are read back from Users.dat the name still matches.
		/// </summary>
		[Fact]
		public void UserWithAnAccentedNameMatchesAfterReload()
		{
			FormCLIA form = StartFormCLIA();
			AddUser(form, "ÉVA", false, DateTime.Now.AddYears(1));
			Close(form);

			form = StartFormCLIA();
			try
			{
				Assert.Equal(AuthorizeResult.aurAuthorizeOK, form.Authorize(AuthorizeCathegory.NormalSamplesRunApplication, "éva", PASSWORD));
			}
			finally
			{
				Close(form);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Levels entered in the control levels screen and saved with OK are what CLIA reads
		/// back from its files.
		/// </summary>
		[Fact]
		public void ControlLevelsSavedAreReadBackByCLIA()
		{
			File.Delete(CLIA_FOLDER + "ControlLevels.ini");
			FormCLIA form = StartFormCLIA();
			try
			{
				Find<ColoredButton>(form, "btnControlLevels").DoClick();
				Form levels = Application.OpenForms["FormControlLevels"];
				Find<SIPTextBox>(levels, "tbGlucoseLow").Text = "3.5";
				Find<SIPTextBox>(levels, "tbGlucoseHigh").Text = "4.25";
				Find<RadioButtonSound>(levels, "rbPreventBoth").Checked = true;
				Find<ColoredButton>(levels, "btnOK").DoClick();

				CLIA.controlLevels.Low.Min.Glucose.Value = 0;
				CLIA.controlLevels.Low.Max.Glucose.Value = 0;
				CLIA.controlLevels.PreventSelection = PreventSelection.AnalyseAlways;
				CLIA.UpdateControlLevels();
				Assert.Equal(3.5, CLIA.controlLevels.Low.Min.Glucose.Value);
				Assert.Equal(4.25, CLIA.controlLevels.Low.Max.Glucose.Value);
				Assert.Equal(PreventSelection.PreventBoth, CLIA.controlLevels.PreventSelection);
			}
			finally
			{
				Close(form);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A level typed into the control levels screen and left with Cancel is not taken: CLIA
		/// keeps the level saved before.
		/// </summary>
		[Fact]
		public void ControlLevelEditedAndCancelledIsNotKept()
		{
			File.Delete(CLIA_FOLDER + "ControlLevels.ini");
			FormCLIA form = StartFormCLIA();
			try
			{
				Find<ColoredButton>(form, "btnControlLevels").DoClick();
				Form levels = Application.OpenForms["FormControlLevels"];
				Find<SIPTextBox>(levels, "tbGlucoseLow").Text = "3.5";
				Find<ColoredButton>(levels, "btnOK").DoClick();

				Find<ColoredButton>(form, "btnControlLevels").DoClick();
				levels = Application.OpenForms["FormControlLevels"];
				Find<SIPTextBox>(levels, "tbGlucoseLow").Text = "9.5";
				Find<ColoredButton>(levels, "btnCancel").DoClick();

				Assert.Equal(3.5, CLIA.controlLevels.Low.Min.Glucose.Value);
			}
			finally
			{
				Close(form);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A lot registered with an expiry date already past is saved with that date and read
		/// back with it.
		/// </summary>
		[Fact]
		public void LotWithAPastExpiryDateIsSavedAndReadBack()
		{
			DateTime expired = DateTime.Today.AddMonths(-1);
			LotsAndExpireDates lots = new LotsAndExpireDates();
			lots.ControlSamples.Lot = "C55";
			lots.ControlSamples.ExpireDate = expired;
			lots.SetLotsAndExpireDates("ADMIN");

			LotsAndExpireDates readBack = new LotsAndExpireDates();
			readBack.GetLotsAndExpireDates();
			Assert.Equal(expired, readBack.ControlSamples.ExpireDate);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A save that fails before writing (the lots were read from a file without a glutamate
		/// section, whose lot is then missing) leaves the lots stored before in the file.
		/// </summary>
		[Fact]
		public void LotsStoredAreKeptWhenASaveFails()
		{
			string expireDate = DateTime.Today.AddYears(1).ToShortDateString();
			File.WriteAllText(CLIA_FOLDER + "LotsAndExpireDates.ini", "UsingReagentKit=1\n[ControlSamples]\nLot=C55\nExpireDate="
				+ expireDate + "\n[ReagentKit]\nLot=1234\nExpireDate=" + expireDate + "\n");
			LotsAndExpireDates lots = new LotsAndExpireDates();
			lots.GetLotsAndExpireDates();
			lots.SetLotsAndExpireDates("ADMIN");

			LotsAndExpireDates readBack = new LotsAndExpireDates();
			readBack.GetLotsAndExpireDates();
			Assert.Equal("1234", readBack.ReagentKit.Lot);
		}

		//________________________________________________________________________________
		/// <summary>
		/// Lots registered with OK while the CLIA folder is missing, so that nothing can be
		/// written, are not passed over as saved: a message says they were not.
		/// </summary>
		[Fact]
		public void LotsThatCannotBeSavedAreReportedAsNotSaved()
		{
			string shown = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				foreach (Form aForm in Application.OpenForms)
				{
					if (aForm is FormYesNo && aForm.Visible)
					{
						shown = Find<Label>(aForm, "labelYesNoCancel").Text;
						Find<ColoredButton>(aForm, "coloredButtonOK").DoClick();
						break;
					}
				}
			};
			FormCLIA form = StartFormCLIA();
			try
			{
				form.OpenFormRegisterLotAndExpireDate();
				Form register = Application.OpenForms["FormRegisterLotAndExpireDate"];
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				((SIPTextBox)typeof(FormRegisterLotAndExpireDate).GetField("tbReagentKit", flags).GetValue(register)).Text = "5678";
				Directory.Move(@"\NAND Store\MCU\CLIA", @"\NAND Store\MCU\CLIA.away");
				timer.Start();
				((ColoredButton)typeof(FormRegisterLotAndExpireDate).GetField("btnOK", flags).GetValue(register)).DoClick();
			}
			finally
			{
				timer.Stop();
				if (Directory.Exists(@"\NAND Store\MCU\CLIA.away"))
					Directory.Move(@"\NAND Store\MCU\CLIA.away", @"\NAND Store\MCU\CLIA");
				Close(form);
			}
			Assert.Equal("Unable to save lots and expire dates", shown);
		}

		//________________________________________________________________________________
		/// <summary>
		/// The analyzer's authorization request reaches the module running as its own process;
		/// the operator's name and password typed into its authorization screen bring the
		/// answer "authorized" for that category. The module answers the handshake with CLIA
		/// not enabled (the default), and the close event ends it.
		/// </summary>
		[Fact]
		public void AuthorizationRequestOfTheAnalyzerIsAnsweredByTheModule()
		{
			string folder = Path.GetDirectoryName(typeof(CLIATests).Assembly.Location);
			Process module = Process.Start(new ProcessStartInfo("mono", "CLIAModule.exe") { UseShellExecute = false, WorkingDirectory = folder });
			AnalyzerWindow analyzer = new AnalyzerWindow();
			try
			{
				IntPtr moduleWindow = IntPtr.Zero;
				for (int i = 0; i < 300 && moduleWindow == IntPtr.Zero; i++)
				{
					Thread.Sleep(100);
					moduleWindow = MessageWindow.FindWindow("ISCUSflexCLIAModule");
				}
				CLIA.mainHandle = analyzer.Hwnd.ToInt32();
				Assert.True(CLIA.SendAuthorizationRequest(AuthorizeCathegory.NormalSamplesRunApplication, 0));

				Xdotool("search --sync --onlyvisible --name ^FormAuthorize$ mousemove --window %1 450 154 click 1");
				Xdotool("key End key --repeat 15 BackSpace type ANNA");
				Xdotool("key Return type " + PASSWORD);
				Xdotool("key Return");
				for (int i = 0; i < 300 && analyzer.AnswerMsg == 0; i++)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
				Assert.Equal(1066, analyzer.AnswerMsg);
				Assert.Equal((int)AuthorizeCathegory.NormalSamplesRunApplication, analyzer.AnswerWParam);
				Assert.Equal(1, analyzer.AnswerLParam);

				Microsoft.WindowsCE.Forms.Message handshake = Microsoft.WindowsCE.Forms.Message.Create(moduleWindow, 1069, IntPtr.Zero, analyzer.Hwnd);
				MessageWindow.SendMessage(ref handshake);
				Assert.Equal(1069, analyzer.AnswerMsg);
				Assert.Equal(0, analyzer.AnswerWParam);

				CLIA.SendISCUSflexEvent(5);
				Assert.True(module.WaitForExit(10000));
			}
			finally
			{
				analyzer.Dispose();
				if (!module.HasExited)
				{
					module.Kill();
				}
			}
		}

		static void Xdotool(string arguments)
		{
			Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false });
			if (!xdotool.WaitForExit(30000))
			{
				xdotool.Kill();
			}
			Thread.Sleep(500);
		}
	}
}
