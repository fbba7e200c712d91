using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IscusAdapter;
using MILEDEX.AdapterLibrary;
using MILEDEX.Calculations;
using MILEDEX.CannulaStop;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.DatabaseAdminCe;
using MILEDEX.DeviceProxies;
using MILEDEX.IscusErrors;
using MILEDEX.RunInformation;
using MILEDEX.Scheduling;
using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WorkPackages;
using Xunit;

namespace Core.Tests
{
	/// <summary>
	/// The core as the analyzer joins and starts it (IscusBuilder): a new database, the instrument
	/// adapter on the ISCUS stand-in, the calibration factory, CoreLoader.Build, a view attached,
	/// then the core thread, which initializes the machine, started as the GUIs start it (StartCore
	/// also hands on the run information the build queued before the view came). The machine is an
	/// ISCUS with a removable reagent cassette (the FORSCUS vial detector would need COM1), the
	/// cassette's rack sensor set in the stand-in's data file.
	/// </summary>
	public class CoreFixture : DeviceFolders, IView
	{
		public IViewController Controller;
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
			// The stand-in's cell needs no warm-up before the production tests.
			db.UpdateMachine(db.GetMachineSerialNo(), "WarmupDelayInSeconds", SqlDbType.Int, 1);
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
			Assert.True(WaitFor<InitializingRI>(ri => ri.Ready).Success);
		}

		/// <summary>
		/// The next RunInfo of this type that matches, waiting at most three minutes (the core may first finish other work).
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

	public class CoreTests : IClassFixture<CoreFixture>
	{
		readonly CoreFixture core;

		public CoreTests(CoreFixture aCore)
		{
			core = aCore;
		}

		//________________________________________________________________________________
		/// <summary>
		/// The code read from a reagent cassette, given when the cassette is closed in, becomes
		/// the reagent set in the holder, with the type, number and expiry that the code holds.
		/// </summary>
		[Fact]
		public void AReagentCassetteCodeBecomesItsReagentSet()
		{
			string code;
			DateTime codedExpiry;
			RackCodeConverter.Encode(1, DateTime.Now.AddMonths(5), 4711, out code, out codedExpiry);

			core.Controller.CloseReagentRack(code);

			RackInsertedRI inserted = core.WaitFor<RackInsertedRI>(ri => true);
			Assert.True(inserted.RackAllowed);
			Assert.Equal(4711u, inserted.IndividualCode);
			Assert.Equal(codedExpiry, inserted.ExpireDate);
			DateTime expiry;
			uint type, individual;
			Assert.True(core.Controller.CurrentReagentSet(out expiry, out type, out individual));
			Assert.Equal(codedExpiry, expiry);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A reagent set's status, saved, stores the remaining volume of each of its calibrators.
		/// </summary>
		[Fact]
		public void TheRemainingVolumeOfEachCalibratorOfAReagentSetIsSaved()
		{
			ReagentSet rack = new ReagentSet();
			rack.TypeCode = 1;
			rack.IndividualCode = 4712;
			rack.ExpireDate = new DateTime(2040, 1, 1);
			rack.HasBeenPierced = true;
			foreach (string type in new string[] { "Calibrator1", "AutoControlLow" })
			{
				Calibrator calibrator = new Calibrator();
				calibrator.theCalibratorType = CalibratorType.GetCalibratorTypeFromCode(type);
				calibrator.SetRemainingVolume(20000);
				rack.AttachCalibrator(new CalibratorLocation(), calibrator);
			}

			rack.SaveStatus();

			Assert.Equal(20000, IscusDBAdmin.GetUniqueInstance().GetSynthesizedSolutionRemainingVolume(1, 4712, new DateTime(2040, 1, 1), "AutoControlLow"));
		}
		//________________________________________________________________________________
		/// <summary>
		/// The production rack's code (type 0, as the cassette screen's Production button makes it)
		/// closed into the reagent holder makes Run Tests schedule the optical tests on its
		/// solutions, and the first reports its result.
		/// </summary>
		[Fact]
		public void TheProductionTestsRunOnAProductionRack()
		{
			string code;
			DateTime codedExpiry;
			RackCodeConverter.Encode(0, DateTime.Now.AddMonths(6), 1, out code, out codedExpiry);
			core.Controller.CloseReagentRack(code);
			Assert.True(core.WaitFor<RackInsertedRI>(ri => true).RackAllowed);

			core.Controller.ResetProductionTest(true, false, false, false, false, false);

			Assert.Equal(2, core.WaitFor<ProductionTestScheduledRI>(ri => true).theParts.Count);
			Assert.Equal("Optical (VIS)", core.WaitFor<ProductionStatusRI>(ri => true).Name);
		}
		//________________________________________________________________________________
		/// <summary>
		/// One reading a second for 29 seconds, as the detector gives them: 300 + a + b t + c t^2 + d t^3.
		/// </summary>
		static double[] Curve(double a, double b, double c, double d, out uint[] times)
		{
			double[] values = new double[29];
			times = new uint[29];
			for (int t = 0; t < 29; t++)
			{
				times[t] = (uint)(1000 * t);
				values[t] = 300 + a + ((d * t + c) * t + b) * t;
			}
			return values;
		}

		static Calibration NewGlucoseCalibration()
		{
			Reagent reagent = new Reagent();
			reagent.theReagentType = ReagentType.GetReagentTypeFromCode("GlucoseReagent");
			Calibrator calibrator = new Calibrator();
			calibrator.theCalibratorType = CalibratorType.GetCalibratorTypeFromCode("Calibrator1");
			return CalibrationManager.GetUniqueInstance().theCalibrationFactory.GetCalibration(reagent, calibrator, reagent.theReagentType.theLinearityInterval);
		}

		/// <summary>
		/// A blank drifts a little; a calibrator curve, which began falling at time zero 97 s before its
		/// first reading, falls at the given initial slope and levels off.
		/// </summary>
		static bool Inject(Calibration calibration, bool blank, double slope)
		{
			uint[] times;
			double[] values = blank ? Curve(0, 0, 0.01, -0.0003, out times) : Curve(97 * slope, slope, 0.02, -0.0005, out times);
			bool approved;
			double a, b, c, d, res2Sum;
			if (blank)
				calibration.AddBlankInjection(values, times, out approved, out a, out b, out c, out d, out res2Sum);
			else
				calibration.AddCalibratorInjection(values, times, out approved, out a, out b, out c, out d, out res2Sum);
			return approved;
		}

		//________________________________________________________________________________
		/// <summary>
		/// A flat blank and two falling calibrator curves give a valid glucose calibration whose
		/// factor is the mean of the two slopes.
		/// </summary>
		[Fact]
		public void ACalibrationIsComputedFromTheInjectionCurves()
		{
			Calibration calibration = NewGlucoseCalibration();
			Assert.True(Inject(calibration, true, 0));
			Assert.True(calibration.NeedAnotherCalibrationInjection());
			Inject(calibration, false, -1.6);
			Assert.True(Inject(calibration, false, -1.64));
			Assert.True(calibration.Valid());
			Assert.Equal(1.62, calibration.CalibrationFactor, 3);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A second calibrator response more than 5 % from the first, or below the calibrator's
		/// response limit (0.4 for 10 mM glucose), leaves the calibration invalid and asks for
		/// another calibrator injection.
		/// </summary>
		[Theory]
		[InlineData(-1.8)]
		[InlineData(-0.3)]
		public void ACalibrationIsNotValidWithAnOffLimitsResponse(double secondSlope)
		{
			Calibration calibration = NewGlucoseCalibration();
			Inject(calibration, true, 0);
			Inject(calibration, false, -1.6);
			Inject(calibration, false, secondSlope);
			Assert.False(calibration.Valid());
			Assert.True(calibration.NeedAnotherCalibrationInjection());
		}

		//________________________________________________________________________________
		/// <summary>
		/// A sample curve that its cubic fits is a measured result; the same curve with readings
		/// that jump about it (a fourth difference, which leaves the fit and its slopes as they
		/// were), so that the residual sum and the sum over the slope are past their limits, is a
		/// failed measurement.
		/// </summary>
		[Fact]
		public void ASampleWhoseFitFailsTheResidualCheckIsAFailedMeasurement()
		{
			Calibration calibration = NewGlucoseCalibration();
			Inject(calibration, true, 0);
			Inject(calibration, false, -1.6);
			Inject(calibration, false, -1.64);
			uint[] times;
			double[] values = Curve(97 * -0.8, -0.8, 0.01, -0.00025, out times);
			double concentration, a, b, c, d;

			Assert.Equal(SampleStatusCode.measurement_OK, calibration.SampleInjection(values, times, out concentration, out a, out b, out c, out d, false, 0.5, false));
			double[] jump = { 10, -40, 60, -40, 10 };
			for (int i = 0; i < jump.Length; i++)
				values[12 + i] += jump[i];
			Assert.Equal(SampleStatusCode.measurement_failed, calibration.SampleInjection(values, times, out concentration, out a, out b, out c, out d, false, 0.5, false));
		}

		//________________________________________________________________________________
		/// <summary>
		/// An MD result goes into the database under its recording and into the series the GUI
		/// draws, in the analyte's presentation unit.
		/// </summary>
		[Fact]
		public void AnMDMeasurementIsStoredAndShownInItsSeries()
		{
			DataHandler dataHandler = Machine.GetUniqueInstance().theDataHandler;
			PatientAdmission admission = dataHandler.BeginNewPatientAdmission(new int[] { 3 });
			Recording recording = dataHandler.GetRecording(admission, "Femoral", "Glucose");
			DateTime sampleTime = new DateTime(2024, 3, 1, 10, 30, 0);
			uint[] times;
			uint[] points = Array.ConvertAll(Curve(0, -10, 0.2, 0, out times), v => (uint)v);

			dataHandler.AddMDMeasurement(recording.IdentityDB, null, "Glucose", "mM", sampleTime, sampleTime.AddMinutes(2), 1,
				"V3", 3, "op", 5.2, SampleStatusCode.measurement_OK, 1000, 20, 0, -10, 0, 0, points, times);

			List<XYPointMD> stored = DBController.GetUniqueInstance().GetMDMeasurements(recording.IdentityDB);
			Assert.Single(stored);
			Assert.Equal(sampleTime, stored[0].Time);
			Assert.Equal(5.2, stored[0].Concentration, 6);
			Assert.Equal("V3", stored[0].VialID);
			Series series = dataHandler.GetSeries(new PatientIdentifier(admission.UniqueID), "Femoral", "Glucose");
			Assert.Single(series.theXYPoints);
		}

		//________________________________________________________________________________
		/// <summary>
		/// An event of a patient's admission, changed and then deleted in the GUI, is changed and
		/// deleted in the database.
		/// </summary>
		[Fact]
		public void AnEventIsChangedAndDeletedInTheDatabase()
		{
			DataHandler dataHandler = Machine.GetUniqueInstance().theDataHandler;
			PatientAdmission admission = dataHandler.BeginNewPatientAdmission(new int[] { 5 });
			dataHandler.SetPatientForAdmission(admission, new Patient("E5", "Eve", "Lund"), "", true);
			PatientIdentifier patient = new PatientIdentifier("E5");
			DateTime time = new DateTime(2024, 3, 1, 12, 0, 0);
			core.Controller.AddEvent(patient, time, "Drain moved");

			core.Controller.ModifyEvent(patient, time, "Drain moved", time.AddMinutes(5), "Drain moved 2 cm");

			EventPoint stored = (EventPoint)Assert.Single(DBController.GetUniqueInstance().GetEvents("E5").theEventPoints);
			Assert.Equal("Drain moved 2 cm", stored.EventText);
			Assert.Equal(time.AddMinutes(5), stored.Time);
			Assert.True(core.Controller.DeleteEvent(patient, time.AddMinutes(5), "Drain moved 2 cm"));
			Assert.Empty(DBController.GetUniqueInstance().GetEvents("E5").theEventPoints);
		}

		//________________________________________________________________________________
		/// <summary>
		/// The lactate/glucose ratio graph pairs the results of one sample.
		/// </summary>
		[Fact]
		public void TheRatioOfTwoAnalytesComesFromTheResultsOfEachSample()
		{
			DataHandler dataHandler = Machine.GetUniqueInstance().theDataHandler;
			PatientAdmission admission = dataHandler.BeginNewPatientAdmission(new int[] { 4 });
			DateTime sampleTime = new DateTime(2024, 3, 1, 11, 0, 0);
			foreach (string analyte in new string[] { "Lactate", "Glucose" })
			{
				Recording recording = dataHandler.GetRecording(admission, "Brain", analyte);
				dataHandler.AddMDMeasurement(recording.IdentityDB, null, analyte, "mM", sampleTime, sampleTime, 1,
					"V4", 4, "op", analyte == "Lactate" ? 2.0 : 4.0, SampleStatusCode.measurement_OK, 1000, 20, 0, 0, 0, 0, new uint[0], new uint[0]);
			}

			Series ratio = core.Controller.GetRatio(new PatientIdentifier(admission.UniqueID), "Brain", "LGRatio", "Lactate", "Glucose", 60);

			Assert.Equal(0.5, ((XYPoint)Assert.Single(ratio.theXYPoints)).Concentration, 6);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A final admission's archive file, reopened in the database screen, is marked not final.
		/// </summary>
		[Fact]
		public void AFinalAdmissionFileCanBeReopened()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "<Iscus version=\"1.0\">\n<Admission final=\"Yes\">\n</Admission>\n</Iscus>\n");

			Assert.True(core.Controller.SetAdmissionsFinal(file, false));

			Assert.Contains("<Admission final=\"No\">", File.ReadAllText(file));
		}

		//________________________________________________________________________________
		/// <summary>
		/// A closed admission exported without a Patient block (its patient was not found) is
		/// imported from the card with its recording.
		/// </summary>
		[Fact]
		public void AnAdmissionFileWithoutPatientIsImported()
		{
			Guid id = Guid.NewGuid();
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Iscus version=\"1.0\">\n<Admission final=\"Yes\">\n"
				+ "<UniqueID>" + id + "</UniqueID>\n<Machine>M1</Machine>\n<AdmissionDate>2024-03-01T10:00:00</AdmissionDate>\n"
				+ "<AdmissionEndDate>2024-03-02T10:00:00</AdmissionEndDate>\n<AdmissionNote></AdmissionNote>\n"
				+ "<Recording Unit=\"mM\">\n<CatheterLocation>Femoral</CatheterLocation>\n<AnalyteCode>Glucose</AnalyteCode>\n"
				+ "<Start>2024-03-01T10:00:00</Start>\n<Measurement>\n<TimeStamp>2024-03-01T10:30:00</TimeStamp>\n"
				+ "<Concentration>5.2</Concentration>\n<AttemptNo>1</AttemptNo>\n<Hidden>false</Hidden>\n<Status>OK</Status>\n"
				+ "</Measurement>\n</Recording>\n</Admission>\n</Iscus>\n");

			Machine.GetUniqueInstance().theRemovableMediaHandler.ReadPatientAdmissionsFromRM(file);

			Assert.NotNull(DBController.GetUniqueInstance().GetAdmission(id));
		}

		//________________________________________________________________________________
		/// <summary>
		/// An item that one package's lock request lists twice stays locked until the package has
		/// unlocked it twice.
		/// </summary>
		[Fact]
		public void AnItemLockedTwiceByAPackageStaysLockedUntilUnlockedTwice()
		{
			LockableResource resource = new LockableResource();
			CallbackWP package = new CallbackWP();
			Assert.True(LockMechanism.LockItems(new List<LockableResource> { resource, resource }, package));

			LockMechanism.UnlockItem(resource, package);
			Assert.True(resource.Locked);
			LockMechanism.UnlockItem(resource, package);
			Assert.False(resource.Locked);
		}

		//________________________________________________________________________________
		/// <summary>
		/// The serial vial detector started while its port COM1: can't be opened (no device in the
		/// working folder) shows its message, and its version query and Stop run on without the port.
		/// </summary>
		[Fact]
		public void AVialDetectorWhosePortCannotBeOpenedStartsAndStops()
		{
			System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer();
			ok.Interval = 100;
			ok.Tick += delegate
			{
				for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
					Application.OpenForms[i].Close();
			};
			ok.Start();
			VialDetector_FORSCUS detector = VialDetector_FORSCUS.GetUniqueInstance();
			detector.Start();
			ok.Stop();
			Thread.Sleep(1000);
			detector.Stop();
		}

		//________________________________________________________________________________
		/// <summary>
		/// Vial detection stopped and started again within its polling interval (the vial type
		/// saved twice in the parameters) reads the vial sensors on one thread only, and that
		/// thread does not keep the program alive once it closes.
		/// </summary>
		[Fact]
		public void VialDetectionStoppedAndStartedAgainPollsOnOneThread()
		{
			MachineController controller = MachineController.GetUniqueInstance();
			IHardwareAdapter board = controller.HardwareAdapter;
			VialDetector detector = Machine.GetUniqueInstance().theVialDetector;
			ConcurrentDictionary<Thread, bool> pollers = new ConcurrentDictionary<Thread, bool>();
			// A polling thread holds the detector's lock while it reads the sensors.
			controller.HardwareAdapter = new HookedAdapter(board, c =>
			{
				if (c is GetBinaryInCommand && Monitor.IsEntered(detector))
					pollers[Thread.CurrentThread] = true;
				return true;
			});
			try
			{
				detector.Stop();
				detector.Start();
				Thread.Sleep(2500);
			}
			finally
			{
				controller.HardwareAdapter = board;
			}

			Thread poller = Assert.Single(pollers.Keys);
			Assert.True(poller.IsBackground);
		}

		/// <summary>
		/// The board's adapter with a hook that sees each command first and can fail it (false) without running it.
		/// </summary>
		class HookedAdapter : IHardwareAdapter
		{
			readonly IHardwareAdapter board;
			readonly Func<Command, bool> hook;
			public DateTime LastCommand = DateTime.Now;

			public HookedAdapter(IHardwareAdapter aBoard, Func<Command, bool> aHook)
			{
				board = aBoard;
				hook = aHook;
			}

			public void RunCommand(Command aCommand)
			{
				LastCommand = DateTime.Now;
				if (hook(aCommand))
					board.RunCommand(aCommand);
				else
					aCommand.errorcode = 3;
			}

			public double DoubleFromDetector(uint counts) { return board.DoubleFromDetector(counts); }
		}

		static bool IsMove(Command aCommand, MovementDirection direction)
		{
			return aCommand is MoveCannulaRelativeCommand && ((MoveCannulaRelativeCommand)aCommand).direction == direction;
		}

		static uint MotorPosition(IHardwareAdapter board, Motors motor)
		{
			GetMotorPositionCommand position = new GetMotorPositionCommand();
			position.motor = motor;
			board.RunCommand(position);
			return position.Position;
		}

		//________________________________________________________________________________
		/// <summary>
		/// A step of the hatch close adjustment (step 2's "-") given while the hatch motor still
		/// moves the step before returns at once, and both steps count in the offset measured.
		/// </summary>
		[Fact]
		public void AHatchStepGivenDuringTheHatchMoveReturnsAtOnce()
		{
			MachineController controller = MachineController.GetUniqueInstance();
			IHardwareAdapter board = controller.HardwareAdapter;
			ManualResetEvent release = new ManualResetEvent(false);
			int hatchMoves = 0;
			controller.HardwareAdapter = new HookedAdapter(board, c =>
			{
				if (IsMove(c, MovementDirection.DirectionHatchMotor))
				{
					Interlocked.Increment(ref hatchMoves);
					release.WaitOne();
				}
				return true;
			});
			try
			{
				core.Controller.AbortRunningWorkPackages();
				Assert.True(core.Controller.HatchOffsetAdjust(true));
				core.WaitFor<StepperMotorPositionReadyToAdjustRI>(ri => ri.theMotorPosition == StepperMotorPosition.Hatch);
				core.Controller.MoveHolderPosition(2560);
				Assert.True(SpinWait.SpinUntil(() => hatchMoves == 1, 30000));

				Thread second = new Thread(() => core.Controller.MoveHolderPosition(2560));
				second.Start();
				bool returned = second.Join(5000);
				release.Set();
				Assert.True(returned);
				Assert.True(SpinWait.SpinUntil(() => hatchMoves == 2, 30000));
				Assert.True(core.Controller.HatchOffsetAdjust(false));
				Assert.Equal(5120, core.WaitFor<StepperMotorPositionAdjustedRI>(ri => ri.theMotorPosition == StepperMotorPosition.Hatch).Offset);
			}
			finally
			{
				release.Set();
				controller.HardwareAdapter = board;
				core.Controller.HatchOffsetAdjust(false);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A hatch step of the reagent load position adjustment (step 3) that fails after a reagent
		/// step resets the cannula and puts the reagent holder back where that step left it, as
		/// the offset measured says.
		/// </summary>
		[Fact]
		public void AFailedHatchLoadStepKeepsTheReagentStepBefore()
		{
			MachineController controller = MachineController.GetUniqueInstance();
			IHardwareAdapter board = controller.HardwareAdapter;
			bool fail = false;
			int reaMoves = 0, failures = 0;
			HookedAdapter hooked = new HookedAdapter(board, c =>
			{
				if (IsMove(c, MovementDirection.DirectionReaMotor))
					Interlocked.Increment(ref reaMoves);
				if (fail && IsMove(c, MovementDirection.DirectionHatchMotor))
				{
					fail = false;
					failures++;
					return false;
				}
				return true;
			});
			Action settle = () => SpinWait.SpinUntil(() => (DateTime.Now - hooked.LastCommand).TotalSeconds > 1, 30000);
			controller.HardwareAdapter = hooked;
			try
			{
				core.Controller.AbortRunningWorkPackages();
				Assert.True(core.Controller.DoorOpenPositionsAdjust(true, true));
				core.WaitFor<StepperMotorPositionReadyToAdjustRI>(ri => ri.theMotorPosition == StepperMotorPosition.reaLoadPos);
				core.Controller.MoveHolderPosition(true, 2000);
				Assert.True(SpinWait.SpinUntil(() => reaMoves == 1, 30000));
				settle();
				uint stepped = MotorPosition(board, Motors.ReagentHolderMotor);

				fail = true;
				core.Controller.MoveHolderPosition(false, 2560);
				Assert.True(SpinWait.SpinUntil(() => failures == 1, 30000));
				settle();

				Assert.Equal(stepped, MotorPosition(board, Motors.ReagentHolderMotor));
				Assert.True(core.Controller.DoorOpenPositionsAdjust(true, false));
				Assert.Equal(2000, core.WaitFor<StepperMotorPositionAdjustedRI>(ri => ri.theMotorPosition == StepperMotorPosition.reaLoadPos).Offset);
			}
			finally
			{
				controller.HardwareAdapter = board;
				core.Controller.DoorOpenPositionsAdjust(true, false);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A hatch close step that fails takes the hatch back to the rack position, then the
		/// steps before are moved again, so the hatch stands where the offset measured says.
		/// </summary>
		[Fact]
		public void AFailedHatchStepLeavesTheHatchAtTheOffsetMeasured()
		{
			MachineController controller = MachineController.GetUniqueInstance();
			IHardwareAdapter board = controller.HardwareAdapter;
			int hatchMoves = 0;
			HookedAdapter hooked = new HookedAdapter(board, c => !(IsMove(c, MovementDirection.DirectionHatchMotor) && Interlocked.Increment(ref hatchMoves) == 2));
			controller.HardwareAdapter = hooked;
			try
			{
				core.Controller.AbortRunningWorkPackages();
				Assert.True(core.Controller.HatchOffsetAdjust(true));
				core.WaitFor<StepperMotorPositionReadyToAdjustRI>(ri => ri.theMotorPosition == StepperMotorPosition.Hatch);
				core.Controller.MoveHolderPosition(2560);
				Assert.True(SpinWait.SpinUntil(() => hatchMoves == 1, 30000));
				Thread.Sleep(1000);
				uint stepped = MotorPosition(board, Motors.VialHolderMotor);

				core.Controller.MoveHolderPosition(2560);
				Assert.True(SpinWait.SpinUntil(() => hatchMoves == 3, 30000));
				Thread.Sleep(1000);

				Assert.Equal(stepped, MotorPosition(board, Motors.VialHolderMotor));
				Assert.True(core.Controller.HatchOffsetAdjust(false));
				Assert.Equal(2560, core.WaitFor<StepperMotorPositionAdjustedRI>(ri => ri.theMotorPosition == StepperMotorPosition.Hatch).Offset);
			}
			finally
			{
				controller.HardwareAdapter = board;
				core.Controller.HatchOffsetAdjust(false);
			}
		}

		/// <summary>
		/// Sorts with the comparer the random order sorts with.
		/// </summary>
		class PrioritizerByPriority : AnalysisOrderPrioritizer
		{
			internal PrioritizerByPriority(List<MDSampleInjectionWP> list) : base(list) { }
			protected override void SortList() { theWorkPackageList.Sort(new WPComparerPrio(false, false)); }
			internal void Sort() { SortList(); }
		}

		//________________________________________________________________________________
		/// <summary>
		/// Priorities from the whole int range, as the random order draws them, are sorted highest
		/// first.
		/// </summary>
		[Fact]
		public void PrioritiesFromTheWholeIntRangeAreSortedHighestFirst()
		{
			List<MDSampleInjectionWP> list = new List<MDSampleInjectionWP>();
			foreach (int priority in new int[] { -2000000000, 2000000000, 0 })
				list.Add(new MDSampleInjectionWP { Priority = priority });

			new PrioritizerByPriority(list).Sort();

			Assert.Equal(new int[] { 2000000000, 0, -2000000000 }, list.ConvertAll(wp => wp.Priority).ToArray());
		}

		//________________________________________________________________________________
		/// <summary>
		/// The order by time, set to analyze the newest first, puts the newer sample's package
		/// first.
		/// </summary>
		[Fact]
		public void TheOrderByTimeAnalyzesTheNewestFirstWhenSetSo()
		{
			List<MDSampleInjectionWP> list = new List<MDSampleInjectionWP>();
			foreach (int hour in new int[] { 10, 11 })
				list.Add(new MDSampleInjectionWP { theAnalyte = MILEDEX.Chemistry.Analyte.availableAnalytes[0], theSample = new MDSample { Timestamp = new DateTime(2024, 3, 1, hour, 0, 0) } });

			new AnalysisOrderPrioritizer_Chronological(list, false).Prioritize();

			Assert.Equal(11, list[0].theSample.Timestamp.Hour);
		}

		//________________________________________________________________________________
		/// <summary>
		/// The order by time also orders a package without a sample, by its priority.
		/// </summary>
		[Fact]
		public void TheOrderByTimeTakesAPackageWithoutASample()
		{
			List<MDSampleInjectionWP> list = new List<MDSampleInjectionWP>();
			list.Add(new MDSampleInjectionWP { theAnalyte = MILEDEX.Chemistry.Analyte.availableAnalytes[0], theSample = new MDSample { Timestamp = new DateTime(2024, 3, 1, 10, 0, 0) } });
			list.Add(new MDSampleInjectionWP { theAnalyte = MILEDEX.Chemistry.Analyte.availableAnalytes[0] });

			new AnalysisOrderPrioritizer_Chronological(list, true).Prioritize();

			Assert.Equal(2, list.Count);
		}
	}
}
