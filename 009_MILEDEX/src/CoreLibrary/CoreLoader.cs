using System;
using System.Threading;

using MILEDEX.CannulaStop;
using MILEDEX.Chemistry;
using MILEDEX.Database;
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;
using MILEDEX.AdapterLibrary;
using MILEDEX.ViewLibrary;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Core.Tests")]

namespace MILEDEX.CoreLibrary {
	/// <summary>
	/// This is the interface to the core that the ISCUS GUI uses.
	/// </summary>
	public class CoreLoader {
		private Machine theMachine = Machine.GetUniqueInstance();
		private Scheduler theScheduler;
		/// <summary>
		/// Run blocks on this until Start is called.
		/// </summary>
		AutoResetEvent startSemaphore = new AutoResetEvent(false);

		/// <summary>
		/// Thread where the core resides.
		/// </summary>
		static private Thread _coreThread;
		static public Thread CoreThread {
			get { return _coreThread; }
			set { _coreThread = value; }
		}

		public void AttachView(IView aView) {
			ViewFacade view = ViewFacade.GetUniqueInstance();
			view.AttachObserver(aView);
		}

		public void DetachView(IView aView) {
			ViewFacade view = ViewFacade.GetUniqueInstance();
			view.DetachObserver(aView);
		}

		public void AttachDBHandler(IDatabaseAdminCe theDatabaseHandler) {
			DBController.GetUniqueInstance().AttachDBHandler(theDatabaseHandler);
		}

		/// <summary>
		/// startSemaphore indicate whether the core thread is started after building up the core
		/// or it's still waiting for Test configure setting
		/// </summary>
		public void Start() {
			// After Run has passed the wait the semaphore is null, so later calls to Start do
			// nothing.
			if (startSemaphore != null)
				startSemaphore.Set();
		}


		/// <summary>
		/// Starts the CoreThread with the scheduler's loop.
		/// </summary>
		public void Run() {
			// Setup waits here so the core does not start before the test configuration is done.
			if (startSemaphore != null) {
				startSemaphore.WaitOne();
				startSemaphore = null;
			}


			Scheduler theScheduler = Scheduler.GetUniqueInstance();
			GeneralManager.GetUniqueInstance().InitializeSystem();
			// Managers and vial detection are switched on only after system initialization, just
			// before the scheduler loop begins.
			ActiveManager.ActiveManagersStarted = true;
			MILEDEX.DeviceProxies.VialDetector.VialDetectionStarted = true; // go for it
			theScheduler.MainLoop();
		}

		/// <summary>
		/// Initializes the core's objects by wiring up object references
		/// to proper interfaces.
		/// </summary>
		public void Build() {
			theMachine.Build();
			ViewFacade.GetUniqueInstance().Build();

			// The prioritizer has to be attached before the database work, because Run later uses
			// this scheduler instance.
			theScheduler = Scheduler.GetUniqueInstance();
			/// The class PrioritizerGenerationOne is used while PrioritizerGenerationTwo is under
			/// development.  The ActiveManager polling priorities need to be set before the 
			/// alternative prioritizers are used.
			SchedulePrioritizer thePri = new PrioritizerGenerationOne();
			theScheduler.AttachSchedulePrioritizer(thePri);
			DBController dbController = DBController.GetUniqueInstance();
			// All seeding below runs with the database open; the finally block closes it even if a
			// step throws.
			dbController.OpenDatabase();
			try {
				dbController.UpdateReagentType("UreaReagent", false);

				dbController.UpdateInitialBlankMin("GlucoseReagent");
				dbController.UpdateInitialBlankMin("LactateReagent");
				dbController.UpdateInitialBlankMin("PyruvateReagent");
				dbController.UpdateInitialBlankMin("GlycerolReagent");
				dbController.UpdateInitialBlankMin("GlutamateReagent");
				dbController.UpdateInitialBlankMax("LactateReagent", 300);

				// Bug Fix #1711. changed to use 6 and 12 instead of 1 and 4.
				dbController.UpdateCalibrationInterval(
					"GlucoseReagent",
					TimeSpan.FromHours(6), TimeSpan.FromHours(12));
				dbController.UpdateCalibrationInterval(
					"LactateReagent",
					TimeSpan.FromHours(6), TimeSpan.FromHours(12));
				dbController.UpdateCalibrationInterval(
					"PyruvateReagent",
					TimeSpan.FromHours(6), TimeSpan.FromHours(12));
				dbController.UpdateCalibrationInterval(
					"GlycerolReagent",
					TimeSpan.FromHours(6), TimeSpan.FromHours(12));
				dbController.UpdateCalibrationInterval(
					"GlutamateReagent",
					TimeSpan.FromHours(6), TimeSpan.FromHours(12));
				dbController.UpdateCalibrationInterval(
					"UreaReagent",
					TimeSpan.FromHours(6), TimeSpan.FromHours(12));

                // Every needle height, the wash bin and reagent positions 1 through 5 are all set
                // to 205000.
                dbController.UpdateSpecifiedZPosition("Normal", 205000);
                dbController.UpdateSpecifiedZPosition("ReagentLoad", 205000);
                dbController.UpdateSpecifiedZPosition("VialLoad", 205000);
                dbController.UpdateSpecifiedZPosition("ReagentAnalysis", 205000);
                dbController.UpdateSpecifiedZPosition("VialAnalysis", 205000);
                dbController.UpdateSpecifiedZPosition("ReagentMix", 205000);
                dbController.UpdateWashBinZPosition(205000);
                // The loop covers positions 1 to 5; 6 is excluded.
                for (int i = 1; i < 6; i++)
                {
                    dbController.UpdateReagentZPosition(i, 205000);
                }
				// Special case to handle an out of specification, but acceptable test in some lots
				dbController.UpdateInitialAbsorbanceBlankMin("UreaReagent", 100);
				dbController.UpdateBlankSlopeMax("GlutamateReagent", .2);
				dbController.UpdateBlankSlopeMin("GlutamateReagent", -.13);
				dbController.UpdateBlankSlopeMax("GlycerolReagent", 1);
				double nowDetectionLimit = dbController.GetDetectionLimit("PyruvateReagent", "PreClinical");
				// The pyruvate preclinical limit becomes 10 only when it is exactly 2, so any
				// other stored value is kept.
				if (nowDetectionLimit == 2){
					dbController.UpdateDetectionLimit("PyruvateReagent", "PreClinical", 10);
				}
				// For each range the lower bound is given first, then the upper one.
				dbController.UpdateCalibratorConstraint("PyruvateReagent", "PreClinical", .0096, .0576);
				dbController.UpdateCalibratorConstraint("PyruvateReagent", "Normal", .0016, .0096);

				// Assign units to analytes, configure in database
				dbController.RefreshUnits();
				// Load values back out
				dbController.RefreshAnalytes();
				dbController.RefreshReagentTypes();
				dbController.RefreshCalibratorTypes();
				dbController.LoadMachineSetup();
			}
			// Whether exceptioned or not, make sure we close the database.
			finally {
				dbController.CloseDatabase();
			}
		}

		/// <summary>
		/// Rebuilds and restarts the core.
		/// </summary>
		public void RebuildAndStartOver() {
			// Runs on a new thread so the caller does not wait for the scheduler to go idle and
			// for the rebuild.
			Thread theThread = new Thread(DoRebuildAndStartOver);
			theThread.Start();
		}
		/// <summary>
		/// Abort the Core thread, if it's still running.
		/// </summary>
		public void AbortCoreThread()  {
			Scheduler.GetUniqueInstance().Abort();
		}

		/// <summary>
		/// Worker function necessary for the threaded start over.
		/// </summary>
		private void DoRebuildAndStartOver() {
			// Abort the core thread.
			if (CoreLoader.CoreThread != null) {
				// Waits for the scheduler to go idle before aborting, so no package is stopped
				// midway.
				Scheduler.GetUniqueInstance().SchedulerIdle.WaitOne();
				Scheduler.GetUniqueInstance().Abort();
			}
			// Initialize the core.
			Build();
			//Create thread for CoreThread
			CoreLoader.CoreThread = new Thread(Run);
			//Start CoreThread
			CoreLoader.CoreThread.Start();
		}

        /// <summary>
        /// Retrieve the instance of the CoreLoader singlton 
        /// </summary>
        /// <returns> Reference to the singlton CoreLoader instance </returns>
        static private CoreLoader uniqueInstance;
        /// <summary>
        /// The singleton is not locked, so the first call should come from a single thread.
        /// </summary>
        static public CoreLoader GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new CoreLoader();
            }
            return uniqueInstance;
        }
        private CoreLoader()
		{
		}


		/// <summary>
		/// Attaches the hardware adapter object to the core
		/// singleton implementations, allowing core access to the
		/// hardware layer.
		/// </summary>
		/// <param name="anAdapter">The hardware
		/// layer with an implemented interface.</param>
		public void AttachAdapter(IHardwareAdapter anAdapter) {
			MachineController controller = MachineController.GetUniqueInstance();
			controller.HardwareAdapter = anAdapter;
		}

		public void AttachCalibrationFactory( ICalibrationFactory theFactory )
		{
			MILEDEX.Scheduling.CalibrationManager.GetUniqueInstance().theCalibrationFactory = theFactory;
		}
	}
}
