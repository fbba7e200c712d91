using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IscusAdapter;
using MILEDEX.Calculations;
using MILEDEX.Common;
using MILEDEX.Common.GUI;
using MILEDEX.CoreLibrary;
using MILEDEX.DatabaseAdminCe;
using MILEDEX.IscusErrors;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;
using Xunit;

namespace CommonGUI.Tests
{
	/// <summary>
	/// The core joined as the analyzer joins it (a new database, the instrument adapter on the
	/// ISCUS stand-in, CoreLoader.Build, this view attached, the core thread started by StartCore as
	/// the GUIs start it), an ISCUS with a removable reagent cassette; then the status bar, the
	/// parameters and the reagent screen (made once), as the GUIs make them.
	/// </summary>
	public class CoreFixture : DeviceFolders, IView
	{
		public IViewController Controller;
		public FormCassetteCode Reagents;
		public BlockingCollection<RunInfo> RunInfos = new BlockingCollection<RunInfo>();

		public CoreFixture()
		{
			string data = Path.GetTempFileName();
			File.WriteAllText(data, "inputs 0x30010\n");
			Environment.SetEnvironmentVariable("ISCUS_DATA", data);
			IscusDBAdmin db = IscusDBAdmin.GetUniqueInstance();
			db.TotalCloseConnection(false);
			File.Delete(@"\NAND Store\MCU\IscusDB.sdf");
			Assert.True(db.InitiateDatabase());
			db.UpdateMachine(db.GetMachineSerialNo(), "Hardware", SqlDbType.Int, 1);
			db.UpdateTable("RackHolder", "RackCanBeRemoved", "Code", SqlDbType.Bit, SqlDbType.Int, 0, 0, true, 1);
			db.UpdateRackHolder(1);
			CoreLoader loader = CoreLoader.GetUniqueInstance();
			loader.AttachAdapter(new CoreAdapter());
			loader.AttachDBHandler(db);
			loader.AttachCalibrationFactory(new CalibrationFactory());
			loader.Build();
			CoreLoader.CoreThread = new Thread(new ThreadStart(loader.Run));
			CoreLoader.CoreThread.IsBackground = true;
			loader.AttachView(this);
			CoreLoader.CoreThread.Start();
			Controller.StartCore();
			WaitFor<InitializingRI>(ri => ri.Ready);
			new FormStatusBar(Controller, 8, Controller.GetHardware().NoOfVials);
			IscusParameters.GetUniqueInstance(FormIscusParameters.GetUniqueInstance(Controller).GetCatheterLocationsSorted(), Controller);
			IscusParameters.ReadXML(XMLSource.SMC);
			Reagents = new FormCassetteCode(Controller, true);
		}

		/// <summary>
		/// The next RunInfo of this type that matches, waiting at most three minutes.
		/// </summary>
		public T WaitFor<T>(Predicate<T> match) where T : RunInfo
		{
			RunInfo ri;
			while (RunInfos.TryTake(out ri, 180000))
			{
				if (ri is T && match((T)ri))
					return (T)ri;
			}
			throw new TimeoutException(typeof(T).Name);
		}

		public void AttachViewController(IViewController aViewController) { Controller = aViewController; }
		public void DispatchInfo(RunInfo runInfo) { RunInfos.Add(runInfo); }
		public void Error(IscusError anError) { }
		public Form GetMainForm() { return null; }
	}

	public class CommonGuiTests : IClassFixture<CoreFixture>
	{
		readonly CoreFixture core;

		public CommonGuiTests(CoreFixture aCore)
		{
			core = aCore;
		}

		static T Get<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		/// <summary>
		/// Shows the cassette screen, taps Change cassette and, with the drawer out, types the code of
		/// cassette number into the three boxes and taps Return; gives the code's expiry.
		/// </summary>
		DateTime TypeCassetteCode(FormCassetteCode form, uint number)
		{
			string code;
			DateTime expiry;
			RackCodeConverter.Encode(1, DateTime.Now.AddMonths(7), number, out code, out expiry);
			form.Show();
			Get<ColoredButton>(form, "coloredButtonChangeReagentCassette").DoClick();
			form.DisplayRunInfo(core.WaitFor<RackHolderRI>(ri => ri.Code == 1 && ri.Ejected));
			Get<SIPTextBox>(form, "textBoxReagentCassetteCode1").Text = code.Substring(0, 3);
			Get<SIPTextBox>(form, "textBoxReagentCassetteCode2").Text = code.Substring(3, 3);
			Get<SIPTextBox>(form, "textBoxReagentCassetteCode3").Text = code.Substring(6, 3);
			Get<ColoredButton>(form, "coloredButtonReturn").DoClick();
			return expiry;
		}

		//________________________________________________________________________________
		/// <summary>
		/// Change cassette opens the reagent drawer; with the drawer out, the code typed in the three
		/// boxes is, on Return, shown decoded (its expiry) and given to the core, whose reagent set
		/// then has that expiry.
		/// </summary>
		[Fact]
		public void ATypedReagentCassetteCodeShowsItsExpiry()
		{
			FormCassetteCode form = core.Reagents;
			DateTime expiry = TypeCassetteCode(form, 815);

			Assert.Equal(expiry.ToShortDateString(), Get<Label>(form, "labelExpireDate").Text);
			Assert.Equal(expiry, core.WaitFor<RackInsertedRI>(ri => true).ExpireDate);
			Assert.False(form.Visible);
		}

		//________________________________________________________________________________
		/// <summary>
		/// With a new cassette in, a tap on the button of the full glucose bottle asks whether to
		/// recalibrate glucose, rather than refusing the bottle as empty.
		/// </summary>
		[Fact]
		public void ATapOnAFullReagentOffersRecalibration()
		{
			FormCassetteCode form = core.Reagents;
			TypeCassetteCode(form, 816);
			bool inserted = false;
			core.WaitFor<RunInfo>(ri => { form.DisplayRunInfo(ri); inserted |= ri is RackInsertedRI; return inserted && !form.ReagentRackIsOut; });

			string asked = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				foreach (Form aForm in Application.OpenForms)
				{
					if (aForm is FormYesNo && aForm.Visible)
					{
						timer.Stop();
						asked = Get<Label>(aForm, "labelYesNoCancel").Text;
						Get<ColoredButton>(aForm, Get<Control>(aForm, "coloredButtonNo").Visible ? "coloredButtonNo" : "coloredButtonOK").DoClick();
						break;
					}
				}
			};
			timer.Start();
			Get<ColoredButton>(form, "btnEditPosition1").DoClick();
			Assert.Equal("Recalibrate glucose?", asked);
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
				IscusParameters.WriteXML(XMLSource.SMC);
				IscusParameters.ReadXML(XMLSource.SMC);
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
