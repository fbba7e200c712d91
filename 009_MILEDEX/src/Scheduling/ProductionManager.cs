/*
 * Runs an instrument's production tests and service adjustments by wrapping each action in a work
 * package, handing it to the scheduler and acting on it when the scheduler calls PerformAction.
 * DoRequestWork records every request in _activeWPs before passing it on, and PerformAction
 * removes the package from that list and dispatches on its type. A production run starts when
 * Reset queues a ProductionCallbackWP; performing it builds a queue of ProductionTestPart objects,
 * and CheckQueue then steps through the parts and requests their packages. AddRack and ReleaseRack
 * set and clear the reagent composites and vial array the parts need. At most one calibration
 * package is tracked at a time, guarded by lock(this).
 */
using System;
using System.Collections;
using System.Collections.Generic;

using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.DeviceProxies;
using MILEDEX.Production;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WorkPackages;

namespace MILEDEX.Scheduling
{
    class ProductionManager : Manager
    {
        /// <summary>
        /// Fill volume and extra aspiration passed to FillVials for the repeatability and
        /// carry-over parts; glucose uses its own pair below.
        /// </summary>
        private const UInt32 VIAL_FILL_VOLUME = 300;
        private const UInt32 VIAL_FILL_EXTRA_ASPIRATION = 0;

        /// <summary>
        /// Vials a rack must offer before AddRack takes it as the vial source: old ISCUS hardware
        /// needs 4, every other hardware version 16.
        /// </summary>
        private const int VIALS_NEEDED_FOR_TEST_ISCUS = 4;
        private const int VIALS_NEEDED_FOR_TEST_FORSCUS = 16;
        /// <summary>
        /// Sizes the three vial arrays; the 16-vial requirement equals it, so indexes 0 to 15
        /// always stay inside the arrays.
        /// </summary>
        private const int MAX_AVAILABLE_VIALS = 16;

        /// <summary>
        /// Repeatability and carry-over use four vials on any hardware, unlike the glucose and rack
        /// counts, which depend on the hardware version.
        /// </summary>
        private const int VIALS_NEEDED_FOR_REPEATABILITY = 4;
        private const int VIALS_NEEDED_FOR_CARRY_OVER = 4;

        /// <summary>
        /// Glucose vial count chosen per hardware version in GenerateProductionTestParts, the same
        /// split as the rack counts above.
        /// </summary>
        private const int VIALS_NEEDED_FOR_GLUCOSE_ISCUS = 4;
        private const int VIALS_NEEDED_FOR_GLUCOSE_FORSCUS = 16;
        /// <summary>
        /// The calibrator fill for glucose uses 100 for both volume and extra aspiration, where the
        /// other fills use 300 and 0.
        /// </summary>
        private const UInt32 VIAL_FILL_VOLUME_GLUCOSE = 100;
        private const UInt32 VIAL_FILL_EXTRA_ASPIRATION_GLUCOSE = 100;

        private const Byte PRIORITY_DELTA = 10;

        /// <summary>
        /// Marker package: when performed, PerformAction empties the waiting part queue and calls
        /// CheckQueue; it carries no data.
        /// </summary>
        internal class ClearProductionCallbackWP : CallbackWP
        {
            public ClearProductionCallbackWP() : base() { }
        }

        /// <summary>
        /// Carries the run selection from Reset through the scheduler, so the part queue is built
        /// inside PerformAction when the scheduler grants time rather than in the caller's thread.
        /// </summary>
        internal class ProductionCallbackWP : CallbackWP
        {
            /// <summary>
            /// Public flags read once in PerformAction and passed unchanged to
            /// GenerateProductionTestParts.
            /// </summary>
            public bool _runOpticalTest;
            public bool _runRepeatabilityWithVials_0_5_ul;
            public bool _runRepeatabilityWithVials_0_2_ul;
            public bool _runCarryOver;
            public bool _runGlucose;
            public bool _runCellRepeatability;
            /// <summary>
            /// When false, no FillVials parts are queued and the vials are used as loaded.
            /// </summary>
            public bool _autoFillVials;

            internal ProductionCallbackWP(bool runOpticalTest, bool runRepeatabilityWithVials_0_5_ul, bool runRepeatabilityWithVials_0_2_ul, bool runCarryOver, bool runGlucose, bool runCellRepeatability, bool autoFillVials)
                : base()
            {
                _runOpticalTest = runOpticalTest;
                _runRepeatabilityWithVials_0_5_ul = runRepeatabilityWithVials_0_5_ul;
                _runRepeatabilityWithVials_0_2_ul = runRepeatabilityWithVials_0_2_ul;
                _runCarryOver = runCarryOver;
                _runGlucose = runGlucose;
                _runCellRepeatability = runCellRepeatability;
                _autoFillVials = autoFillVials;
            }
        }

        // Singleton Manager
        static private ProductionManager uniqueInstance;

        /// <summary>
        /// Supplies the serial number for the test record, the hardware version that picks vial
        /// counts, and the rack holders searched by the adjustment methods.
        /// </summary>
        private MILEDEX.DeviceProxies.Machine theMachine = MILEDEX.DeviceProxies.Machine.GetUniqueInstance();

        /// <summary>
        /// Waiting ProductionTestPart objects in run order, held in a non-generic Queue and cast on
        /// dequeue; also the lock object for the queue and the active part, and replaced by a new
        /// Queue when a run is built or cleared.
        /// </summary>
        private Queue _productionTestParts = new Queue();
        /// <summary>
        /// Part whose work packages are currently requested; null when no run is in progress.
        /// </summary>
        private ProductionTestPart _activeProductionTestPart;

        /// <summary>
        /// Every package requested through DoRequestWork and not yet performed or withdrawn; each
        /// access is under lock(_activeWPs). GotoPositionsWP packages are not kept here.
        /// </summary>
        private List<WorkPackage> _activeWPs = new List<WorkPackage>();
        /// <summary>
        /// Set by AddRack only when a rack offers enough vials; any vial-based part is skipped
        /// while it is null.
        /// </summary>
        private RackHolder theVialRackHolder;
        /// <summary>
        /// Current vial per slot, given to the vial-based parts; AddRack overwrites the entries in
        /// place rather than allocating a new array.
        /// </summary>
        private Sample[] theVials = new Sample[MAX_AVAILABLE_VIALS];
        /// <summary>
        /// Previous vial in each slot, kept so AddRack can tell which slots received a different
        /// vial.
        /// </summary>
        private Sample[] lastVials = new Sample[MAX_AVAILABLE_VIALS];
        /// <summary>
        /// Per-slot change flags passed to ChangeVials; this class only sets entries after
        /// construction and never clears them.
        /// </summary>
        private Boolean[] samplesChanged = new Boolean[MAX_AVAILABLE_VIALS];
        /// <summary>
        /// Each composite is set by AddRack from a rack's service composites by test type and reset
        /// to null by ReleaseRack; a null composite silently drops every part that needs it.
        /// </summary>
        private MILEDEX.CoreLibrary.ProductionTestComposite theAmidoBlack;
        private MILEDEX.CoreLibrary.ProductionTestComposite theNO2;
        private MILEDEX.CoreLibrary.ProductionTestComposite theH2O;
        private MILEDEX.CoreLibrary.ProductionTestComposite theH2O_LimitedVolume;
        private MILEDEX.CoreLibrary.ProductionTestComposite theGlucoseReagent;
        private MILEDEX.CoreLibrary.ProductionTestComposite theCalibrator;
        /// <summary>
        /// Operator switch for the LED amplification loop; while true each finished
        /// LedAmplificationTestWP queues another.
        /// </summary>
        private Boolean _ledAmplificationTestActive = false;
        /// <summary>
        /// Keeps at most one LedAmplificationTestWP requested at a time.
        /// </summary>
        private Boolean _ledAmplificationTestInQueue = false;
        /// <summary>
        /// The one adjustment package the start methods allow at once; read and written only under
        /// lock(this), cleared by PerformAction when it finishes or by the matching stop call.
        /// </summary>
        private MechanicalCalibrationWP _runningMechanicalCalibrationWP = null;
        /// <summary>
        /// Start positions for XZOffsetAdjust: IscusX mode uses this one, Reagent mode the glucose
        /// one, Wash mode the wash bin one. They are set from outside this class and may be null.
        /// </summary>
        internal MILEDEX.CannulaStop.SensorPosition XZOffsetAdjustmentPosition;
        internal MILEDEX.CannulaStop.SensorPosition XZOffsetAdjustmentPosition_Glucose;
        internal MILEDEX.CannulaStop.SensorPosition XZOffsetAdjustmentPosition_WashBin;

        /// <summary>
        /// Handles kept so the abort and toggle methods can withdraw or abort the package they
        /// started.
        /// </summary>
        private XZRModuleTestWP xzrWP = null;
        private SyringeModuleTestWP syrWP = null;
        private ScanAdConverterWP scanAdWP = null;
        private ManualControlWP manWP = null;

        /// <summary>
        /// Goto-position packages are requested straight from the scheduler and tracked here so
        /// ReleaseRack can withdraw those that depend on the rack being released.
        /// </summary>
        private List<GotoPositionsWP> activeGotoPositionsWorkPackages = new List<GotoPositionsWP>();

        //The private Constructor. Part of the singleton Pattern
        private ProductionManager()
        {
            // Starts with no vial slot flagged as changed.
            for (int i = 0; i < samplesChanged.Length; i++)
            {
                samplesChanged[i] = false;
            }
        }


        //Part of the singleton Pattern
        //Returns The Only instance from this class
        internal static ProductionManager GetUniqueInstance()
        {
            // Creates the instance on first call and returns the same one afterwards.
            if (uniqueInstance == null)
            {
                uniqueInstance = new ProductionManager();

                // The three ProductionTestPart events are static, so subscribing once here routes
                // every part's events to this instance; later calls skip this block and never add
                // duplicate handlers.
                ProductionTestPart.OnPartCompleted += new PartCompletedDelegate(uniqueInstance.ProductionTestPart_OnPartCompleted);
                ProductionTestPart.OnFailed += new FailedDelegate(uniqueInstance.ProductionTestPart_OnFailed);
                ProductionTestPart.OnRepeatabilityValues += new RepeatabilityValues(uniqueInstance.ProductionTestPart_OnRepeatabilityValues);
            }
            return uniqueInstance;
        }

        //Makes a request from the Scheduler
        private void DoRequestWork(WorkPackage wp)
        {
            // The package is recorded before the scheduler sees it, so a PerformAction that runs
            // at once still finds it to remove and the withdraw loops can reach it.
            lock (_activeWPs)
            {
                _activeWPs.Add(wp);
            }
            theScheduler.RequestWork(wp, this);
        }

        //Asks the scheduler for a callback in a short while.
        private void CreateClearCallback()
        {
            // Used by ReleaseRack when a production rack leaves; the queue is emptied later, when
            // the scheduler performs this package.
            CallbackWP WPCallback = new ClearProductionCallbackWP();
            DoRequestWork(WPCallback);

        }

        //Asks the scheduler for a callback in a short while.
        private void CreateCallback()
        {
            // A plain CallbackWP matches none of the type tests in PerformAction, so it reaches
            // the last branch, which offers it to the active part and runs CheckQueue;
            // ProductionTestPart_OnFailed uses this.
            CallbackWP WPCallback = new CallbackWP();
            DoRequestWork(WPCallback);
        }

        //Asks the scheduler for a callback in a short while.
        private void CreateCallback(
            bool _runOpticalTest, bool _runRepeatabilityWithVials_0_5_ul, bool _runRepeatabilityWithVials_0_2_ul, bool _runCarryOver, bool _runGlucose, bool _runCellRepeatability, bool autoFillVials)
        {
            // The flags travel inside the package; nothing is generated until the scheduler
            // performs it.
            ProductionCallbackWP WPCallback = new ProductionCallbackWP(_runOpticalTest, _runRepeatabilityWithVials_0_5_ul, _runRepeatabilityWithVials_0_2_ul, _runCarryOver, _runGlucose, _runCellRepeatability, autoFillVials);
            DoRequestWork(WPCallback);
        }

        //Start all Production runs
        private void CheckQueue()
        {
            // The end report is built under the queue lock but dispatched after the lock is
            // released.
            ProductionTestEndedRI tee = null;
            lock (_productionTestParts)
            {

                // Starts the first waiting part when none is active.
                if (_activeProductionTestPart == null && _productionTestParts.Count > 0)
                {
                    _activeProductionTestPart = _productionTestParts.Dequeue() as ProductionTestPart;
                }

                if (_activeProductionTestPart != null)
                {
                    // When the active part is finished, a passed part hands over to the next
                    // waiting one, while a failed part or an empty queue ends the run. Example:
                    // queue A, B, C; A completes with TestOK false, so the report says Passed =
                    // false and B and C are discarded.
                    if (_activeProductionTestPart.Completed())
                    {
                        if (_activeProductionTestPart.TestOK && _productionTestParts.Count > 0) // Execute the next Part first
                        {
                            _activeProductionTestPart = _productionTestParts.Dequeue() as ProductionTestPart;
                        }
                        else // Finished !
                        {
                            // Passed reflects only the last part checked, which is the failed one
                            // or the final part of the run.
                            tee = new ProductionTestEndedRI();
                            tee.Passed = _activeProductionTestPart.TestOK;

                            _activeProductionTestPart = null;
                            _productionTestParts.Clear(); //always Clear the Queue
                        }
                    }
                }
                // Runs after every performed package, so the active part is asked for its packages
                // each time; what GetWorkpackages returns on repeated calls is up to the part.
                if (_activeProductionTestPart != null)
                {
                    foreach (WorkPackage wp in _activeProductionTestPart.GetWorkpackages())
                    {
                        DoRequestWork(wp);
                    }
                }
            }
            // Dispatching outside the lock keeps the view's handling from running while the queue
            // is held.
            if (tee != null) // Report tests that ended in queue
                theViewController.DispatchRunInformation(tee);
        }

        /// <summary>
        /// Withdraws pending packages except the types whose flag is true; every caller in this
        /// class passes true for all four, so LED, macro, vial offset and XZ offset packages
        /// survive.
        /// </summary>
        private void RemoveWorkpackages(bool skipLedAmplification, bool skipDevelopmentMacro, bool skipVialOffsetAdjustment, bool skipXZOffsetAdjustment)
        {
            lock (_activeWPs)
            {
                // Iterating backwards keeps RemoveAt from shifting entries that are still to be
                // visited.
                for (int i = _activeWPs.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _activeWPs[i];
                    if (skipLedAmplification && wp is LedAmplificationTestWP) continue;
                    if (skipDevelopmentMacro && wp is DevelopmentMacroWP) continue;
                    if (skipVialOffsetAdjustment && wp is VialOffsetAdjustmentWP) continue;
                    if (skipXZOffsetAdjustment && wp is XZOffsetAdjustmentWP) continue;

                    // Withdrawal goes through Scheduler.GetUniqueInstance() here, where other
                    // methods use theScheduler.
                    Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                    _activeWPs.RemoveAt(i);
                }
            }
        }

        //Puts the Standard testsuite into the queue
        private void GenerateProductionTestParts(
            bool runOpticalTest, bool runRepeatabilityWithVials_0_5_ul, bool runRepeatabilityWithVials_0_2_ul, bool runCarryOver, bool runGlucose, bool runCellRepeatability, bool autoFillVials)
        {
            // Builds a fresh part queue in a fixed order (optical, 0.2 ul repeatability, 0.5 ul
            // repeatability, carry-over, glucose, cell test) whatever the argument order; it
            // requests no work itself, as PerformAction calls CheckQueue right after.
            lock (_productionTestParts)
            {
                // First of all we terminate old testPart if running!
                _activeProductionTestPart = null;

                // The previous queue object is dropped rather than emptied, together with the
                // active part cleared just above.
                _productionTestParts = new Queue();

                // One database record per run; its id is passed to every part so all results group
                // under it.
                int productionTestID = DBController.GetUniqueInstance().AddProductionTest(theMachine.SerialNo, DateTime.Now);
                // Reset before any part is constructed, so the queue numbers shown in the
                // scheduled report belong to this run alone.
                ProductionTestPart.QueueNumberSeed = 0;

                // Each block is queued only when its flag is set and every composite it needs is
                // present; a missing one skips the block without notice, apart from its absence
                // from the scheduled report.
                if (runOpticalTest && theAmidoBlack != null && theNO2 != null)
                {
                    _productionTestParts.Enqueue(
                        new OpticalTest(productionTestID, true, theAmidoBlack));
                    _productionTestParts.Enqueue(
                        new OpticalTest(productionTestID, false, theNO2));
                }

                // Vial blocks follow the same shape: ChangeVials for the needed count, an optional
                // FillVials, then the measuring parts on those vials.
                if (runRepeatabilityWithVials_0_2_ul && theVialRackHolder != null && theAmidoBlack != null && theH2O != null)
                {
                    _productionTestParts.Enqueue(
                        new ChangeVials(
                        productionTestID,
                        theVials, samplesChanged,
                        theVialRackHolder,
                        VIALS_NEEDED_FOR_REPEATABILITY));

                    // The fill draws from amido black into the vials, while the injections run
                    // with the H2O composite.
                    if (autoFillVials)
                    {
                        _productionTestParts.Enqueue(
                            new FillVials(productionTestID,
                            false,
                            theAmidoBlack, null,
                            VIAL_FILL_VOLUME,
                            VIAL_FILL_EXTRA_ASPIRATION,
                            theVials, VIALS_NEEDED_FOR_REPEATABILITY));
                    }

                    // Run number 1, with the fourth argument true selecting 0.2 ul.
                    _productionTestParts.Enqueue(
                        new RepeatabilityInjectionWithVials(productionTestID, 1,
                        true, true /*0.2ul on true*/,
                        theH2O,
                        theVials, VIALS_NEEDED_FOR_REPEATABILITY));
                }

                // The 0.5 ul block needs the same composites as the 0.2 ul block but queues two
                // runs, numbered 1 and 2.
                if (runRepeatabilityWithVials_0_5_ul && theVialRackHolder != null && theAmidoBlack != null && theH2O != null)
                {
                    _productionTestParts.Enqueue(
                        new ChangeVials(
                        productionTestID,
                        theVials, samplesChanged,
                        theVialRackHolder,
                        VIALS_NEEDED_FOR_REPEATABILITY));

                    if (autoFillVials)
                    {
                        _productionTestParts.Enqueue(
                            new FillVials(productionTestID,
                            false,
                            theAmidoBlack, null,
                            VIAL_FILL_VOLUME,
                            VIAL_FILL_EXTRA_ASPIRATION,
                            theVials, VIALS_NEEDED_FOR_REPEATABILITY));
                    }

                    _productionTestParts.Enqueue(
                        new RepeatabilityInjectionWithVials(productionTestID, 1,
                        true, false /*0.5ul on false*/,
                        theH2O,
                        theVials, VIALS_NEEDED_FOR_REPEATABILITY));

                    // Second 0.5 ul run on the same four vials; no ChangeVials or fill lies
                    // between the two runs.
                    _productionTestParts.Enqueue(
                        new RepeatabilityInjectionWithVials(productionTestID, 2,
                    true, false /*0.5ul on false*/,
                        theH2O,
                        theVials, VIALS_NEEDED_FOR_REPEATABILITY));
                }

                // Carry-over also needs the limited-volume H2O composite, used only by
                // CarryOverPart.
                if (runCarryOver && theVialRackHolder != null && theNO2 != null && theH2O != null && theH2O_LimitedVolume != null)
                {
                    _productionTestParts.Enqueue(
                        new ChangeVials(
                        productionTestID,
                        theVials, samplesChanged,
                        theVialRackHolder,
                        VIALS_NEEDED_FOR_CARRY_OVER));

                    if (autoFillVials)
                    {
                        // The only fill with the second argument true, and the only one given two
                        // composites, NO2 and H2O.
                        _productionTestParts.Enqueue(
                            new FillVials(productionTestID,
                            true,
                            theNO2, theH2O,
                            VIAL_FILL_VOLUME,
                            VIAL_FILL_EXTRA_ASPIRATION,
                            theVials, VIALS_NEEDED_FOR_CARRY_OVER));
                    }

                    _productionTestParts.Enqueue(
                        new CarryOverPart(productionTestID,
                        theH2O,
                        theH2O_LimitedVolume,
                        theVials));
                }

                // Glucose needs the calibrator and glucose reagent but not amido black or H2O.
                if (runGlucose && theVialRackHolder != null && theCalibrator != null && theGlucoseReagent != null)
                {
                    int vialsForGlucose;
                    // Example: old ISCUS hardware changes and fills 4 vials, any other version 16.
                    if (theMachine.Hardware == MILEDEX.Common.ISCUSHardwareVersion.hwvOldISCUS)
                        vialsForGlucose = VIALS_NEEDED_FOR_GLUCOSE_ISCUS;
                    else
                        vialsForGlucose = VIALS_NEEDED_FOR_GLUCOSE_FORSCUS;

                    _productionTestParts.Enqueue(
                        new ChangeVials(
                        productionTestID,
                        theVials, samplesChanged,
                        theVialRackHolder,
                        vialsForGlucose));


                    if (autoFillVials)
                    {
                        _productionTestParts.Enqueue(
                            new FillVials(productionTestID,
                            false,
                            theCalibrator, null,
                            VIAL_FILL_VOLUME_GLUCOSE,
                            VIAL_FILL_EXTRA_ASPIRATION_GLUCOSE,
                            theVials, vialsForGlucose));
                    }

                    // Calibration and glucose measurement alternate: calibration 1, glucose 1,
                    // calibration 2, glucose 2.
                    _productionTestParts.Enqueue(
                        new CalibrationPart(productionTestID, 1,
                        theGlucoseReagent,
                        theCalibrator));

                    _productionTestParts.Enqueue(
                        new GlucosePart(theMachine.Hardware, productionTestID, 1,
                        theGlucoseReagent,
                        theVials));

                    _productionTestParts.Enqueue(
                        new CalibrationPart(productionTestID, 2,
                        theGlucoseReagent,
                        theCalibrator));

                    _productionTestParts.Enqueue(
                        new GlucosePart(theMachine.Hardware, productionTestID, 2,
                        theGlucoseReagent,
                        theVials));
                }

                // The cell test uses no vials, so it needs neither theVialRackHolder nor a
                // ChangeVials part.
                if (runCellRepeatability && theH2O != null)
                {
                    _productionTestParts.Enqueue(
                        new CellTest(theH2O, productionTestID, 1));

                    _productionTestParts.Enqueue(
                        new CellTest(theH2O, productionTestID, 2));

                }


                // The report lists every queued part with its queue number, name and batch size;
                // with all flags false, or all composites missing, an empty report is still sent.
                ProductionTestScheduledRI tse = new ProductionTestScheduledRI();
                foreach (ProductionTestPart pt in _productionTestParts)
                {
                    tse.AddTest(pt.QueueNumber, pt.GetPartName(), pt.BatchSize());
                }

                // Sent while the queue lock is held.
                theViewController.DispatchRunInformation(tse);
            }
        }

        //Reset the whole queue. To be called at all Icommands
        //that does not share the synchronization thread.
        internal void Reset(
            bool runOpticalTest, bool runRepeatabilityWithVials_0_5_ul, bool runRepeatabilityWithVials_0_2_ul, bool runCarryOver, bool runGlucose, bool runCellRepeatability, bool autoFillVials)
        {
            // Pending packages go first so the parts of a previous run stop receiving time; the
            // new run is built later, when the callback is performed.
            RemoveWorkpackages(true, true, true, true);
            // After this call the old active part is still set until GenerateProductionTestParts
            // runs.
            CreateCallback(
                runOpticalTest, runRepeatabilityWithVials_0_5_ul, runRepeatabilityWithVials_0_2_ul, runCarryOver, runGlucose, runCellRepeatability, autoFillVials
                );
        }

        //Method That performs the WP's that the scheduler give time to
        public override void PerformAction(WorkPackage aWorkPackage)
        {
            // Removed first so the withdraw loops never try to withdraw a package that is already
            // being performed.
            lock (_activeWPs)
            {
                _activeWPs.Remove(aWorkPackage);
            }
            // Both callback types rebuild or empty the queue and then call CheckQueue to start or
            // finish a run.
            if (aWorkPackage is ProductionCallbackWP || aWorkPackage is ClearProductionCallbackWP)
            {
                if (aWorkPackage is ProductionCallbackWP)
                {
                    GenerateProductionTestParts(
                        (aWorkPackage as ProductionCallbackWP)._runOpticalTest, (aWorkPackage as ProductionCallbackWP)._runRepeatabilityWithVials_0_5_ul, (aWorkPackage as ProductionCallbackWP)._runRepeatabilityWithVials_0_2_ul, (aWorkPackage as ProductionCallbackWP)._runCarryOver, (aWorkPackage as ProductionCallbackWP)._runGlucose, (aWorkPackage as ProductionCallbackWP)._runCellRepeatability, (aWorkPackage as ProductionCallbackWP)._autoFillVials);
                }
                else if (aWorkPackage is ClearProductionCallbackWP)
                {
                    // Only waiting parts are dropped; an active part is kept, and CheckQueue
                    // either re-requests its packages or ends the run once it has completed.
                    lock (_productionTestParts)
                    {
                        _productionTestParts = new Queue();
                    }
                }
                // For a new run this dequeues the first part and requests its packages; with an
                // empty queue and no active part it does nothing.
                CheckQueue();
            }
            else if (aWorkPackage is DevelopmentMacroWP)
            {
                // Exceptions from a macro are discarded, so a failing macro neither stops the
                // scheduler's call nor sends a report.
                try
                {
                    aWorkPackage.Execute();
                }
                catch { }
            }
            else if (aWorkPackage is LedAmplificationTestWP)
            {
                // The finally block clears the queued flag and requests the next run whether
                // Execute succeeded or threw, keeping the loop going until LedAmplificationTest is
                // called with active false.
                try
                {
                    aWorkPackage.Execute();
                }
                catch
                {

                }
                finally
                {
                    // Must be cleared before RequestLedAmplification, which refuses while the flag
                    // is set.
                    _ledAmplificationTestInQueue = false;
                    RequestLedAmplification((aWorkPackage as LedAmplificationTestWP).Wavelength);
                }
            }
            else if (aWorkPackage is MeasureOffsetWP || aWorkPackage is FindCenterVolumeWP)
            {
                // No try here, so exceptions from these packages reach the scheduler.
                aWorkPackage.Execute();
            }
            else if (aWorkPackage is MechanicalCalibrationWP)
            {
                // A successful adjustment reports its measured offsets to the view; if Execute
                // throws, no report is sent and the exception leaves after the finally block.
                try
                {
                    aWorkPackage.Execute();
                    // Load-position adjustments produce two reports: the hatch-open position and
                    // the load position, both for the reagent side or both for the vial side.
                    if (aWorkPackage is LoadPositionOffsetsAdjustmentWP)
                    {
                        StepperMotorPositionAdjustedRI smpar1 = new StepperMotorPositionAdjustedRI();
                        StepperMotorPositionAdjustedRI smpar2 = new StepperMotorPositionAdjustedRI();

                        if ((aWorkPackage as LoadPositionOffsetsAdjustmentWP).AdjustingReagent)
                        {
                            smpar1.theMotorPosition = StepperMotorPosition.hatchOpenPos_reagent;
                            smpar2.theMotorPosition = StepperMotorPosition.reaLoadPos;
                        }
                        else
                        {
                            smpar1.theMotorPosition = StepperMotorPosition.hatchOpenPos_vial;
                            smpar2.theMotorPosition = StepperMotorPosition.vialLoadPos;
                        }
                        // The hatch-open report takes MeasuredOffset_Hatch and the load report
                        // MeasuredOffset_Rea, on either side.
                        smpar1.Offset = (aWorkPackage as LoadPositionOffsetsAdjustmentWP).MeasuredOffset_Hatch;
                        smpar2.Offset = (aWorkPackage as LoadPositionOffsetsAdjustmentWP).MeasuredOffset_Rea;

                        theViewController.DispatchRunInformation(smpar1);
                        theViewController.DispatchRunInformation(smpar2);

                    }
                    else if (aWorkPackage is RackOffsetAdjustmentWP)
                    {
                        StepperMotorPositionAdjustedRI smpar = new StepperMotorPositionAdjustedRI();

                        // Tested before the rack position switch so a hatch adjustment is always
                        // reported as Hatch.
                        if (aWorkPackage is HatchOffsetAdjustmentWP)
                        {
                            smpar.theMotorPosition = StepperMotorPosition.Hatch;
                        }
                        else
                        {
                            // Analysis position maps to ToppedOut_Rack1MoveOut for vial packages
                            // and Reagent otherwise, mix to Mixing, lock to VialLock; any other
                            // value leaves theMotorPosition at its default.
                            switch ((aWorkPackage as RackOffsetAdjustmentWP).theRackPositionEnum)
                            {
                                case RackPosition_enum.analysis_position:
                                    // A vial lock adjustment has lock_position, so it reports
                                    // VialLock through the lock case, not here.
                                    if (aWorkPackage is VialOffsetAdjustmentWP)
                                    {
                                        smpar.theMotorPosition = StepperMotorPosition.ToppedOut_Rack1MoveOut;
                                    }
                                    else
                                    {
                                        smpar.theMotorPosition = StepperMotorPosition.Reagent;
                                    }
                                    break;
                                case RackPosition_enum.mix_position:
                                    smpar.theMotorPosition = StepperMotorPosition.Mixing;
                                    break;
                                case RackPosition_enum.lock_position:
                                    smpar.theMotorPosition = StepperMotorPosition.VialLock;
                                    break;
                            }
                        }
                        // Every rack, hatch or vial adjustment report takes the single
                        // MeasuredOffset.
                        smpar.Offset = (aWorkPackage as RackOffsetAdjustmentWP).MeasuredOffset;

                        theViewController.DispatchRunInformation(smpar);
                    }
                }
                finally
                {
                    // Cleared only when it is still the tracked package, so a stop followed by a
                    // new start in the meantime keeps the newer one.
                    lock (this)
                    {
                        if (aWorkPackage == _runningMechanicalCalibrationWP) _runningMechanicalCalibrationWP = null;
                    }
                }
            }
            else if (aWorkPackage is ApplyVialOffsetWP || aWorkPackage is ApplyStepperMotorPositionWP)
            {
                aWorkPackage.Execute();
            }
            else if (aWorkPackage is ModuleTestWP)
            {
                // A ModuleTestEndedRI is sent on success and on failure; if Execute throws,
                // success stays false and the message holds only the error string.
                Boolean success = false;
                ModuleTestEndedRI mtlr = new ModuleTestEndedRI();
                try
                {
                    aWorkPackage.Execute();
                    // Passed comes from the package's own Success flag, not from whether Execute
                    // threw.
                    success = (aWorkPackage as ModuleTestWP).Success;
                    mtlr.ModuleTest = aWorkPackage.ToString();
                    // Example: ErrorString "E" with 2 minor errors gives "E Detected 2 minor
                    // mechanical errors".
                    mtlr.Message = String.Format("{0} Detected {1} minor mechanical errors", (aWorkPackage as ModuleTestWP).ErrorString, (aWorkPackage as ModuleTestWP).MinorErrors);
                    mtlr.Passed = success;
                }
                catch
                {
                    mtlr.ModuleTest = aWorkPackage.ToString();
                    mtlr.Message = String.Format("{0}", (aWorkPackage as ModuleTestWP).ErrorString);
                    mtlr.Passed = success;
                }
                theViewController.DispatchRunInformation(mtlr);
            }
            else if (aWorkPackage is GotoPositionsWP)
            {
                // Exceptions from the run are discarded.
                try
                {
                    lock (activeGotoPositionsWorkPackages)
                    {
                        // Removed before running so ReleaseRack no longer tries to withdraw a
                        // package that is already executing.
                        activeGotoPositionsWorkPackages.Remove(aWorkPackage as GotoPositionsWP);
                    }
                    aWorkPackage.Execute();
                }
                catch
                {
                }
            }
            else if (aWorkPackage is TestRackHolderPositionWP || aWorkPackage is ManualControlWP || aWorkPackage is ScanAdConverterWP)
            {
                aWorkPackage.Execute();
            }
            else
            {
                // Any other package, including plain callbacks and the parts' own packages, goes
                // to the active part under the queue lock; with no active part it is dropped, but
                // CheckQueue still runs.
                lock (_productionTestParts)
                {
                    if (_activeProductionTestPart != null)
                        _activeProductionTestPart.PerformAction(aWorkPackage);
                }
                // Lets a part that just completed hand over to the next one or end the run.
                CheckQueue();
            }
        }

        /// <summary>
        /// The reason and comment are not used here; pending packages are withdrawn and a plain
        /// callback makes PerformAction and CheckQueue run again on the scheduler's call.
        /// </summary>
        void ProductionTestPart_OnFailed(String failReason, String comment)
        {
            RemoveWorkpackages(true, true, true, true);

            // CheckQueue then sees the failed part as completed with TestOK false, if the part
            // marks itself so, and ends the run.
            CreateCallback();
        }

        void ProductionTestPart_OnPartCompleted(int queueNumber, String part, int currentIteration, int batchSize, String aValue, bool success, bool completed, String comment)
        {
            // Builds a per-iteration status for the view from the part's event arguments.
            ProductionStatusRI pstr = new ProductionStatusRI();
            pstr.QueueNumber = queueNumber;
            pstr.Name = part;
            pstr.Iteration = currentIteration;
            pstr.BatchSize = batchSize;
            pstr.Value = aValue;
            // Failure wins over completion; success needs completed true; otherwise the state is
            // notAvailable. Example: success true and completed false gives notAvailable.
            if (!success)
            {
                pstr.Success = ProductionStatusRI.SuccessState.failure;
            }
            else if (completed)
            {
                pstr.Success = ProductionStatusRI.SuccessState.success;
            }
            else
            {
                pstr.Success = ProductionStatusRI.SuccessState.notAvailable;
            }

            theViewController.DispatchRunInformation(pstr);
        }

        void ProductionTestPart_OnRepeatabilityValues(List<double> values)
        {
            // The values list is handed to the view as received.
            RepeatabilityValuesRI rvri = new RepeatabilityValuesRI();
            rvri.Values = values;
            theViewController.DispatchRunInformation(rvri);
        }

        internal void PerformSetupTests(bool performValidation)
        {
            // performValidation is passed to the package unchanged, and the package runs with a
            // fixed priority of 7384.
            FindCenterVolumeWP fcvWP = new FindCenterVolumeWP(performValidation);
            fcvWP.Priority = 7384;
            DoRequestWork(fcvWP);
        }

        internal void AddRack(MILEDEX.DeviceProxies.Rack aRack)
        {
            // A production rack switches the manager to production state; any rack still feeds its
            // composites and vials below.
            if (aRack.IsProductionRack)
            {
                State = ManagerStates.managerState_production;
            }

            // Composites that are not production test composites are skipped; if a rack holds two
            // of one type, the later one wins.
            foreach (ServiceCompositeLocation ia in aRack.fServiceCompositeLocations)
            {
                ProductionTestComposite pt = ia.theServiceComposite as ProductionTestComposite;
                if (pt == null)
                    continue;

                // Test types without a field here are ignored.
                switch (pt.theTestComposite)
                {
                    case TestComposite.testCompositeAmidoBlack:
                        theAmidoBlack = ia.theServiceComposite as ProductionTestComposite;
                        break;

                    case TestComposite.testCompositeCalibrator:
                        theCalibrator = ia.theServiceComposite as ProductionTestComposite;
                        break;

                    case TestComposite.testCompositeGlucoseReagent:
                        theGlucoseReagent = ia.theServiceComposite as ProductionTestComposite;
                        break;

                    case TestComposite.testCompositeH2O_LimitedVolume:
                        theH2O_LimitedVolume = ia.theServiceComposite as ProductionTestComposite;
                        break;

                    case TestComposite.testCompositeH2O:
                        theH2O = ia.theServiceComposite as ProductionTestComposite;
                        break;

                    case TestComposite.testCompositeNO2:
                        theNO2 = ia.theServiceComposite as ProductionTestComposite;
                        break;
                    default:
                        break;
                }
            }

            // Vials are taken from a rack only when it offers at least the count the hardware
            // needs.
            lock (theVials)
            {
                int neededVialsForTest;
                if (theMachine.Hardware == MILEDEX.Common.ISCUSHardwareVersion.hwvOldISCUS)
                    neededVialsForTest = VIALS_NEEDED_FOR_TEST_ISCUS;
                else
                    neededVialsForTest = VIALS_NEEDED_FOR_TEST_FORSCUS;

                // Example: old ISCUS hardware and a rack with 6 vials takes the first 4; a rack
                // with 3 vials changes nothing, and the previous holder and vials stay in place.
                if (aRack.fVialLocations.Count >= neededVialsForTest)
                {
                    theVialRackHolder = aRack.theRackHolder;
                    // Only the first needed slots are replaced; higher slots keep earlier vials.
                    for (int i = 0; i < aRack.fVialLocations.Count && i < neededVialsForTest; i++)
                    {
                        VialLocation vl = aRack.fVialLocations[i];

                        // The old vial is saved first so the comparison below sees what the slot
                        // held before.
                        lastVials[i] = theVials[i];
                        theVials[i] = vl.theMicrovial;
                    }

                    for (int i = 0; i < neededVialsForTest; i++)
                    {
                        // The OR makes the flag sticky: a slot once changed stays flagged even if
                        // a later rack puts back the same vial.
                        samplesChanged[i] |= !(theVials[i] == lastVials[i]);
                    }
                }
            }
        }

        internal void ReleaseRack(MILEDEX.DeviceProxies.Rack aRack)
        {
            // Goto-position packages that depend on the rack are withdrawn first, from their own
            // list.
            lock (activeGotoPositionsWorkPackages)
            {
                for (int i = activeGotoPositionsWorkPackages.Count - 1; i >= 0; i--)
                {
                    GotoPositionsWP gotoPositionsWP = activeGotoPositionsWorkPackages[i];
                    if (gotoPositionsWP.DependentOnRack(aRack))
                    {
                        theScheduler.WithdrawRequest(gotoPositionsWP);
                        activeGotoPositionsWorkPackages.RemoveAt(i);
                    }
                }
            }

            // Leaving production state happens for a production rack only, mirroring AddRack.
            if (aRack.IsProductionRack)
            {
                State = ManagerStates.managerState_normal;
            }

            // Pending packages that depend on the rack are withdrawn; packages not tied to it stay
            // requested.
            lock (_activeWPs)
            {
                for (int i = _activeWPs.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _activeWPs[i];
                    if (wp.DependentOnRack(aRack))
                    {
                        Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                        _activeWPs.RemoveAt(i);
                    }
                }
            }
            // A composite is cleared only when it is the same object as one on the released rack;
            // the vial array and theVialRackHolder are left as they are.
            foreach (ServiceCompositeLocation ia in aRack.fServiceCompositeLocations)
            {

                if (theAmidoBlack == ia.theServiceComposite)
                {
                    theAmidoBlack = null;
                }
                if (theNO2 == ia.theServiceComposite)
                {
                    theNO2 = null;
                }
                if (theH2O == ia.theServiceComposite)
                {
                    theH2O = null;
                }
                if (theH2O_LimitedVolume == ia.theServiceComposite)
                {
                    theH2O_LimitedVolume = null;
                }
                if (theGlucoseReagent == ia.theServiceComposite)
                {
                    theGlucoseReagent = null;
                }
                if (theCalibrator == ia.theServiceComposite)
                {
                    theCalibrator = null;
                }

            }
            // Waiting production parts are dropped through a callback, later, in the scheduler's
            // call.
            if (aRack.IsProductionRack)
            {
                CreateClearCallback();
            }
        }

        private void RequestLedAmplification(WavelengthNames aWaveLength)
        {
            // Requests a new run only while the loop is switched on and no run is already queued.
            if (_ledAmplificationTestActive && !_ledAmplificationTestInQueue)
            {
                LedAmplificationTestWP aLedAmplificationTestWP
                    = new LedAmplificationTestWP();
                aLedAmplificationTestWP.Priority = 7140;
                aLedAmplificationTestWP.Wavelength = aWaveLength;
                DoRequestWork(aLedAmplificationTestWP);
                // Set after the request; PerformAction clears it when the run ends.
                _ledAmplificationTestInQueue = true;
            }
        }

        internal void LedAmplificationTest(WavelengthNames aWaveLength, Boolean active)
        {
            // Turning the loop off stops it after the current run, since the next request in
            // PerformAction's finally block sees active false.
            _ledAmplificationTestActive = active;
            RequestLedAmplification(aWaveLength);
        }

        internal Boolean XZOffsetAdjust(Boolean start, XZOffsetAdjustMode mode)
        {
            if (start)
            {
                lock (this)
                {
                    // Returns false when any adjustment is running, whatever its type.
                    if (_runningMechanicalCalibrationWP != null) return false;
                }
                XZOffsetAdjustmentWP aWP = new XZOffsetAdjustmentWP(mode);

                // Picks the configured position for the mode; an unmatched mode leaves
                // AdjustmentPos unset and the package is still requested.
                switch (mode)
                {
                    case XZOffsetAdjustMode.Reagent:
                        aWP.AdjustmentPos = XZOffsetAdjustmentPosition_Glucose.ShallowClone(false) as SensorPosition;
                        break;

                    case XZOffsetAdjustMode.IscusX:
                        aWP.AdjustmentPos = XZOffsetAdjustmentPosition.ShallowClone(false) as SensorPosition;
                        break;

                    case XZOffsetAdjustMode.Wash:
                        aWP.AdjustmentPos = XZOffsetAdjustmentPosition_WashBin.ShallowClone(false) as SensorPosition;
                        break;
                    default:
                        break;
                }

                // Tracked only after the request, so PerformAction's finally block can clear it
                // once the adjustment ends.
                DoRequestWork(aWP);
                lock (this)
                {
                    _runningMechanicalCalibrationWP = aWP;
                }
            }
            else
            {
                // Stopping withdraws pending XZ packages and aborts the running one only when it
                // is an XZ adjustment; stopping always returns true.
                lock (_activeWPs)
                {
                    for (int i = _activeWPs.Count - 1; i >= 0; i--)
                    {
                        WorkPackage wp = _activeWPs[i];
                        if (wp is XZOffsetAdjustmentWP)
                        {
                            Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                            _activeWPs.RemoveAt(i);
                        }
                    }
                }
                lock (this)
                {
                    // Another type of adjustment in progress is left running.
                    if (_runningMechanicalCalibrationWP != null && _runningMechanicalCalibrationWP is XZOffsetAdjustmentWP)
                    {
                        _runningMechanicalCalibrationWP.Abort();
                        _runningMechanicalCalibrationWP = null;
                    }
                }
            }
            return true;
        }

        internal Boolean VialOffsetAdjust(Boolean start)
        {
            // Analysis-position adjustment; VialLockPositionAdjust below passes false for the lock
            // position.
            return VialOffsetAdjust(start, true);
        }

        internal Boolean VialLockPositionAdjust(Boolean start)
        {
            return VialOffsetAdjust(start, false);
        }

        private Boolean VialOffsetAdjust(Boolean start, bool analysisPosition)
        {
            // Refused with false when a vial package is already pending or any adjustment is
            // running.
            if (start)
            {
                // VialLockOffsetAdjustmentWP is stored in a VialOffsetAdjustmentWP variable below,
                // so this check also catches pending lock adjustments.
                lock (_activeWPs)
                {
                    foreach (WorkPackage wp in _activeWPs)
                    {
                        if (wp is VialOffsetAdjustmentWP) return false;
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null) return false;
                }
                VialOffsetAdjustmentWP aWP;
                if (analysisPosition)
                {
                    aWP = new VialOffsetAdjustmentWP();

                    // The vial holder is the one with CodeAndShellOrder 2; if none matches, the
                    // package is requested with its default position.
                    foreach (RackHolder theRackHolder in theMachine.theRackHolders)
                    {
                        if (theRackHolder.CodeAndShellOrder == 2)
                        {
                            aWP.theRackPositionEnum = RackPosition_enum.analysis_position;
                            aWP.theRackPosition = theRackHolder.NormalPosition;
                            // Old ISCUS uses the holder's normal position as is; the other two
                            // versions take the Rea coordinate from the first vial when the rack
                            // has one.
                            switch (theMachine.Hardware)
                            {
                                case MILEDEX.Common.ISCUSHardwareVersion.hwvOldISCUS:
                                    // use normalposition
                                    break;

                                case MILEDEX.Common.ISCUSHardwareVersion.hwvFORSCUS:
                                case MILEDEX.Common.ISCUSHardwareVersion.hwvNewISCUS:
                                    VialLocation theFirstVial = null;
                                    // Without a rack or vials, the normal position stays in use.
                                    if (theRackHolder.theRack != null && theRackHolder.theRack.fVialLocations.Count > 0)
                                    {
                                        theFirstVial = theRackHolder.theRack.fVialLocations[0];
                                    }

                                    if (theFirstVial != null)
                                    {
                                        // Copies the normal position and replaces only
                                        // ReaPosition, so the holder's own NormalPosition object
                                        // is not edited.
                                        XYZPosition vialCorrectedLock = new XYZPosition(false, theRackHolder.NormalPosition);
                                        vialCorrectedLock.ReaPosition = theFirstVial.ReaPosition;
                                        aWP.theRackPosition = vialCorrectedLock;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // The lock package gets only its position enum; its rack position is not set
                    // here.
                    aWP = new VialLockOffsetAdjustmentWP();
                    aWP.theRackPositionEnum = RackPosition_enum.lock_position;
                }

                // Same request-then-track order as XZOffsetAdjust.
                DoRequestWork(aWP);
                lock (this)
                {
                    _runningMechanicalCalibrationWP = aWP;
                }
            }
            else
            {
                lock (_activeWPs)
                {
                    for (int i = _activeWPs.Count - 1; i >= 0; i--)
                    {
                        WorkPackage wp = _activeWPs[i];
                        if (wp is VialOffsetAdjustmentWP)
                        {
                            Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                            _activeWPs.RemoveAt(i);
                        }
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null && _runningMechanicalCalibrationWP is VialOffsetAdjustmentWP)
                    {
                        _runningMechanicalCalibrationWP.Abort();
                        _runningMechanicalCalibrationWP = null;
                    }
                }
            }
            return true;
        }

        internal void TestVialLockPosition()
        {
            // Runs directly in PerformAction and sends no report from there.
            TestRackHolderPositionWP wp = new TestRackHolderPositionWP(RackModule.SAMPLE_RACK, RackPosition_enum.lock_position);
            DoRequestWork(wp);
        }

        internal Boolean HatchOffsetAdjust(Boolean start)
        {
            if (start)
            {
                // Unlike the other start methods, an already pending hatch package counts as
                // success: true is returned and nothing new is requested.
                lock (_activeWPs)
                {
                    foreach (WorkPackage wp in _activeWPs)
                    {
                        // Still returns false if a different adjustment is running.
                        if (wp is HatchOffsetAdjustmentWP) return true;
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null) return false;
                }
                HatchOffsetAdjustmentWP aWP = new HatchOffsetAdjustmentWP();
                // The hatch adjustment uses the normal position of the holder with
                // CodeAndShellOrder 1; if none matches, the default position is kept.
                foreach (RackHolder theRackHolder in theMachine.theRackHolders)
                {
                    if (theRackHolder.CodeAndShellOrder == 1)
                    {
                        aWP.theRackPosition = theRackHolder.NormalPosition;
                        break;
                    }
                }
                DoRequestWork(aWP);
                lock (this)
                {
                    _runningMechanicalCalibrationWP = aWP;
                }
            }
            else
            {
                lock (_activeWPs)
                {
                    for (int i = _activeWPs.Count - 1; i >= 0; i--)
                    {
                        WorkPackage wp = _activeWPs[i];
                        if (wp is HatchOffsetAdjustmentWP)
                        {
                            Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                            _activeWPs.RemoveAt(i);
                        }
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null && _runningMechanicalCalibrationWP is HatchOffsetAdjustmentWP)
                    {
                        _runningMechanicalCalibrationWP.Abort();
                        _runningMechanicalCalibrationWP = null;
                    }
                }
            }
            return true;
        }

        internal Boolean ReagentAnalysisPositionAdjust(Boolean start)
        {
            return ReagentPositionAdjust(start, true);
        }

        internal Boolean ReagentMixPositionAdjust(Boolean start)
        {
            return ReagentPositionAdjust(start, false);
        }

        /// <summary>
        /// Nudges the running rack, hatch or vial adjustment by the given micro-steps; ignored when
        /// none is running.
        /// </summary>
        internal void MoveHolderPosition(int delta_uSteps)
        {
            lock (this)
            {
                // Held under lock(this) so the tracked package cannot be cleared between the check
                // and the move.
                if (_runningMechanicalCalibrationWP != null && _runningMechanicalCalibrationWP is RackOffsetAdjustmentWP)
                {
                    (_runningMechanicalCalibrationWP as RackOffsetAdjustmentWP).MoveDelta(delta_uSteps);
                }

            }
        }

        internal void MoveHolderPosition(bool reagent, int delta_uSteps)
        {
            lock (this)
            {
                // Load-position adjustments move on two axes: reagent true moves the reagent load
                // position, false the hatch.
                if (_runningMechanicalCalibrationWP != null && _runningMechanicalCalibrationWP is LoadPositionOffsetsAdjustmentWP)
                {
                    if (reagent)
                    {
                        (_runningMechanicalCalibrationWP as LoadPositionOffsetsAdjustmentWP).MoveDeltaReagent(delta_uSteps);
                    }
                    else
                    {
                        (_runningMechanicalCalibrationWP as LoadPositionOffsetsAdjustmentWP).MoveDeltaHatch(delta_uSteps);
                    }
                }
            }
        }

        internal void TestReagentMixPosition()
        {
            // Tests the reagent rack's mix position; the package runs directly in PerformAction.
            TestRackHolderPositionWP wp = new TestRackHolderPositionWP(RackModule.Reagent, RackPosition_enum.mix_position);
            DoRequestWork(wp);
        }

        private Boolean ReagentPositionAdjust(Boolean start, bool analysisPosition)
        {
            if (start)
            {
                // Refused with false when a reagent package is pending or any adjustment is
                // running.
                lock (_activeWPs)
                {
                    foreach (WorkPackage wp in _activeWPs)
                    {
                        if (wp is ReagentOffsetAdjustmentWP) return false;
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null) return false;
                }
                ReagentOffsetAdjustmentWP aWP = new ReagentOffsetAdjustmentWP();
                foreach (RackHolder theRackHolder in theMachine.theRackHolders)
                {
                    // Both positions come from the holder with CodeAndShellOrder 1; if none
                    // matches, the package is requested with defaults.
                    if (theRackHolder.CodeAndShellOrder == 1)
                    {
                        if (analysisPosition)
                        {
                            aWP.theRackPositionEnum = RackPosition_enum.analysis_position;
                            aWP.theRackPosition = theRackHolder.NormalPosition;
                        }
                        else
                        {
                            aWP.theRackPositionEnum = RackPosition_enum.mix_position;
                            // The mix position uses the holder's back position; the analysis
                            // position uses its normal position.
                            aWP.theRackPosition = theRackHolder.BackPosition;
                        }
                        break;
                    }
                }
                DoRequestWork(aWP);
                lock (this)
                {
                    _runningMechanicalCalibrationWP = aWP;
                }
            }
            else
            {
                lock (_activeWPs)
                {
                    for (int i = _activeWPs.Count - 1; i >= 0; i--)
                    {
                        WorkPackage wp = _activeWPs[i];
                        if (wp is ReagentOffsetAdjustmentWP)
                        {
                            Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                            _activeWPs.RemoveAt(i);
                        }
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null && _runningMechanicalCalibrationWP is ReagentOffsetAdjustmentWP)
                    {
                        _runningMechanicalCalibrationWP.Abort();
                        _runningMechanicalCalibrationWP = null;
                    }
                }
            }
            return true;
        }

        internal Boolean DoorOpenPositionsAdjust(Boolean reagent, Boolean start)
        {
            if (start)
            {
                // Refused with false when a load-position package is pending or any adjustment is
                // running.
                lock (_activeWPs)
                {
                    foreach (WorkPackage wp in _activeWPs)
                    {
                        if (wp is LoadPositionOffsetsAdjustmentWP) return false;
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null) return false;
                }
                LoadPositionOffsetsAdjustmentWP aWP = new LoadPositionOffsetsAdjustmentWP(reagent);
                // Reagent uses the holder with CodeAndShellOrder 1, vials the one with 2; the
                // request is made inside the loop, so with no matching holder nothing is requested
                // yet true is still returned.
                foreach (RackHolder theRackHolder in theMachine.theRackHolders)
                {
                    if ((reagent && theRackHolder.CodeAndShellOrder == 1) ||
                        (!reagent && theRackHolder.CodeAndShellOrder == 2))
                    {
                        aWP.theRackPosition = theRackHolder.LoadPosition;
                        // Each matching holder requests the same package object.
                        DoRequestWork(aWP);
                        lock (this)
                        {
                            _runningMechanicalCalibrationWP = aWP;
                        }
                    }
                }
            }
            else
            {
                lock (_activeWPs)
                {
                    for (int i = _activeWPs.Count - 1; i >= 0; i--)
                    {
                        WorkPackage wp = _activeWPs[i];
                        if (wp is LoadPositionOffsetsAdjustmentWP)
                        {
                            Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                            _activeWPs.RemoveAt(i);
                        }
                    }
                }
                lock (this)
                {
                    if (_runningMechanicalCalibrationWP != null && _runningMechanicalCalibrationWP is LoadPositionOffsetsAdjustmentWP)
                    {
                        _runningMechanicalCalibrationWP.Abort();
                        _runningMechanicalCalibrationWP = null;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The running XZ adjustment is updated first, ignoring its errors; the shared static X
        /// offset is then set whether or not an adjustment runs.
        /// </summary>
        internal void SetXOffset(int newOffset)
        {
            lock (this)
            {
                try
                {
                    // An is test on null is false, so no adjustment running means nothing is
                    // forwarded.
                    if (_runningMechanicalCalibrationWP is XZOffsetAdjustmentWP)
                        (_runningMechanicalCalibrationWP as XZOffsetAdjustmentWP).ChangeOffsetX(newOffset);
                }
                catch
                {

                }
            }
            // Static, so every XYZPosition reading OffsetX sees the new value.
            XYZPosition.OffsetX = newOffset;
        }

        internal void SetReagent1Pos(UInt32 reagent1_X)
        {
            // The stored reagent position is changed as well, so a later Reagent mode XZ
            // adjustment starts from the new X.
            lock (this)
            {
                try
                {
                    // Any exception, including one from an unset position, is discarded by the
                    // empty catch.
                    XZOffsetAdjustmentPosition_Glucose.SetXPosition(reagent1_X);
                    if (_runningMechanicalCalibrationWP is XZOffsetAdjustmentWP)
                        (_runningMechanicalCalibrationWP as XZOffsetAdjustmentWP).ChangeReagent1Pos(reagent1_X);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same pattern as SetReagent1Pos for the wash bin position used by Wash mode.
        /// </summary>
        internal void SetWashbinPos(UInt32 washBin_X)
        {
            lock (this)
            {
                try
                {
                    XZOffsetAdjustmentPosition_WashBin.SetXPosition(washBin_X);
                    if (_runningMechanicalCalibrationWP is XZOffsetAdjustmentWP)
                        (_runningMechanicalCalibrationWP as XZOffsetAdjustmentWP).ChangeWashbinPos(washBin_X);
                }
                catch
                {

                }
            }
        }

        internal int GetXOffset()
        {
            return XYZPosition.OffsetX;
        }

        /// <summary>
        /// Mirrors SetXOffset for Z: the running package is updated, then the static SensorPosition
        /// offset.
        /// </summary>
        internal void SetZOffset(int newOffset)
        {
            lock (this)
            {
                try
                {
                    if (_runningMechanicalCalibrationWP is XZOffsetAdjustmentWP)
                        (_runningMechanicalCalibrationWP as XZOffsetAdjustmentWP).ChangeOffsetZ(newOffset);
                }
                catch
                {

                }
            }
            // Set outside the lock and after the package update, like OffsetX.
            SensorPosition.ZSensorOffset = newOffset;
        }

        internal int GetZOffset()
        {
            return SensorPosition.ZSensorOffset;
        }

        /// <summary>
        /// Applied through the scheduler rather than at once; PerformAction runs the package
        /// directly.
        /// </summary>
        internal void SetVialOffset(Int32 offset)
        {
            ApplyVialOffsetWP wp = new ApplyVialOffsetWP();
            wp.Offset = offset;
            DoRequestWork(wp);
        }

        /// <summary>
        /// Both arrays are handed to the package as given; this method checks neither their lengths
        /// nor their contents.
        /// </summary>
        internal void SetStepperMotorPosition(StepperMotorPosition[] motorPositions, Int32[] newValues)
        {
            ApplyStepperMotorPositionWP wp = new ApplyStepperMotorPositionWP(motorPositions, newValues);
            DoRequestWork(wp);

        }
        
        /// <summary>
        /// Skipped silently while the glucose adjustment position is unset.
        /// </summary>
        internal void MeasureZTriggerEmptyPos()
        {
            if (XZOffsetAdjustmentPosition_Glucose != null)
            {
                // The new sensor position reuses only the X coordinate of the glucose adjustment
                // position.
                SensorPosition pos = new SensorPosition(false, XZOffsetAdjustmentPosition_Glucose.XPosition, false, 0, false, 0, false, 0, 0);
                ZSensorEndValueAdjustmentWP WP = new ZSensorEndValueAdjustmentWP(pos);
                DoRequestWork(WP);
            }
        }

        /// <summary>
        /// Only the latest XZR package is kept in xzrWP for AbortXZRModuleTest.
        /// </summary>
        internal void RunXZRModuleTest(uint iterations, bool detailed)
        {
            xzrWP = new XZRModuleTestWP();
            xzrWP.Iterations = iterations;
            xzrWP.detailed = detailed;
            DoRequestWork(xzrWP);
        }

        internal void AbortXZRModuleTest()
        {
            // Withdraws the package if it is still pending, and aborts it in either case so a
            // running test is stopped too.
            if (xzrWP != null)
            {
                lock (_activeWPs)
                {
                    // Contains is false once PerformAction has removed the package, which means it
                    // is running or finished.
                    if (_activeWPs.Contains((WorkPackage)xzrWP))
                    {
                        theScheduler.WithdrawRequest(xzrWP);
                        _activeWPs.Remove((WorkPackage)xzrWP);
                    }
                }
                // Runs even when nothing was pending, so a running test is asked to stop.
                xzrWP.Abort();
            }
            xzrWP = null;
        }

        /// <summary>
        /// Same pattern as RunXZRModuleTest; AbortSyringeModuleTest follows the same
        /// pending-then-abort steps.
        /// </summary>
        internal void RunSyringeModuleTest(uint iterations)
        {
            syrWP = new SyringeModuleTestWP();
            syrWP.Iterations = iterations;
            DoRequestWork(syrWP);
        }

        internal void AbortSyringeModuleTest()
        {
            if (syrWP != null)
            {
                lock (_activeWPs)
                {
                    if (_activeWPs.Contains((WorkPackage)syrWP))
                    {
                        theScheduler.WithdrawRequest(syrWP);
                        _activeWPs.Remove((WorkPackage)syrWP);
                    }
                }
                syrWP.Abort();
            }
            syrWP = null;
        }
        
        public void RunGotoAllPositions(UInt32 rounds)
        {
            // Collects checkpoints from every rack currently in a holder.
            GotoPositionsWP gotoPositionsWP = new GotoPositionsWP();
            gotoPositionsWP.Rounds = rounds;

            // Holders without a rack are skipped.
            foreach (RackHolder rh in theMachine.theRackHolders)
            {
                if (rh.theRack != null)
                {
                    Rack r = rh.theRack;
                    foreach (VialLocation vl in r.fVialLocations)
                    {
                        if (vl.theMicrovial != null)
                            gotoPositionsWP.AddCheckPoint(vl.theMicrovial, r);
                    }

                    // Each custom bottle gives two checkpoints: the bottle position and its
                    // piercing position.
                    foreach (BottlePosition bp in r.fCustomBottleLocations)
                    {
                        gotoPositionsWP.AddCheckPoint(bp, r);
                        gotoPositionsWP.AddCheckPoint(bp.PiercingPosition, r);
                    }
                }
            }


            // Tracked in its own list instead of _activeWPs, so ReleaseRack can withdraw it by
            // rack and PerformAction removes it before running.
            lock (activeGotoPositionsWorkPackages)
            {
                activeGotoPositionsWorkPackages.Add(gotoPositionsWP);
            }

            // Requested directly rather than through DoRequestWork.
            theScheduler.RequestWork(gotoPositionsWP, this);
        }

        /// <summary>
        /// Works as a toggle: active true starts a scan only when none exists; any call while one
        /// exists stops it. Example: two calls with true start and then stop it; a call with false
        /// while none exists does nothing.
        /// </summary>
        public void ScanAdConverter(Boolean active, UInt32 timeSlot, int sleepTimeInMs)
        {
            if (active && scanAdWP == null)
            {
                scanAdWP = new ScanAdConverterWP(MeasurementSource.detector_signal_sensor, timeSlot, sleepTimeInMs);
                DoRequestWork(scanAdWP);
            }
            else if (scanAdWP != null)
            {
                // Pending scans are withdrawn; a running one is aborted below in either case.
                lock (_activeWPs)
                {
                    if (_activeWPs.Contains((WorkPackage)scanAdWP))
                    {
                        theScheduler.WithdrawRequest(scanAdWP);
                        _activeWPs.Remove((WorkPackage)scanAdWP);
                    }
                }
                scanAdWP.Abort();
                scanAdWP = null;
            }
        }

        /// <summary>
        /// Same toggle as ScanAdConverter: a second call with true while manual control is active
        /// ends it.
        /// </summary>
        public void ManualControl(Boolean active)
        {
            // The package runs directly in PerformAction; the ManualControl_ methods below act on
            // it while manWP is set.
            if (active && manWP == null)
            {
                manWP = new ManualControlWP();
                DoRequestWork(manWP);
            }
            else if (manWP != null)
            {
                lock (_activeWPs)
                {
                    if (_activeWPs.Contains((WorkPackage)manWP))
                    {
                        theScheduler.WithdrawRequest(manWP);
                        _activeWPs.Remove((WorkPackage)manWP);
                    }
                }
                manWP.Abort();
                manWP = null;
            }
        }

        public void ManualControl_Valve(Boolean openRinseToCannula)
        {
            // Each manual command is ignored while manual control is off.
            if (manWP != null)
            {
                manWP.SetValve(openRinseToCannula);
            }
        }

        /// <summary>
        /// The service GUI names a motor by MotorsEnum; the commands take Commands.Motors. The
        /// hatch motor drives the vial holder.
        /// </summary>
        private static Motors ToMotors(MotorsEnum motor)
        {
            // Any value without its own case, including values added later, maps to the wash
            // syringe motor.
            switch (motor)
            {
                case MotorsEnum.MOTOR_X_AXIS: return Motors.DirectionXMotor;
                case MotorsEnum.MOTOR_Z_AXIS: return Motors.DirectionZMotor;
                case MotorsEnum.MOTOR_REAGENT_WHEEL: return Motors.ReagentHolderMotor;
                case MotorsEnum.MOTOR_HATCH: return Motors.VialHolderMotor;
                case MotorsEnum.MOTOR_PIPETTING_PUMP: return Motors.PipettingSyringeMotor;
                default: return Motors.WashSyringeMotor;
            }
        }

        /// <summary>
        /// The motor name is translated by ToMotors before it reaches the package.
        /// </summary>
        public void ManualControl_MotorIdle(MotorsEnum motor)
        {
            if (manWP != null)
            {
                manWP.SetMotorIdle(ToMotors(motor));
            }
        }

        public void ManualControl_MotorHome(MotorsEnum motor)
        {
            if (manWP != null)
            {
                manWP.MoveMotorHome(ToMotors(motor));
            }
        }

        /// <summary>
        /// pipetting picks which syringe is driven; the volume goes to the package unchanged.
        /// </summary>
        public void ManualControl_Syringe(Boolean pipetting, int aspirateVolume)
        {
            if (manWP != null)
            {
                manWP.MoveSyringe(pipetting, aspirateVolume);
            }
        }

        public void ManualControl_SyringeHome(bool pipetting)
        {
            if (manWP != null)
            {
                manWP.MoveSyringeHome(pipetting);
            }
        }

        /// <summary>
        /// Resets the manual-control package, not this manager's queues.
        /// </summary>
        public void ManualControl_Reset()
        {
            if (manWP != null)
            {
                manWP.Reset();
            }
        }

        /// <summary>
        /// The loop count goes to the package unchanged.
        /// </summary>
        public void ManualControl_LoopZ(int count)
        {
            if (manWP != null)
            {
                manWP.ManualControl_LoopZ(count);
            }
        }

        public void ManualControl_LoopX(int count)
        {
            if (manWP != null)
            {
                manWP.ManualControl_LoopX(count);
            }
        }

        #region Development testing

        /// <summary>
        /// Requests one macro package per loop, each told its index and the total.
        /// </summary>
        internal void RunDevelopmentTest(
                UInt32 noOfTestToStart, string[] args)
        {
            for (UInt32 i = 0; i < noOfTestToStart; i++)
            {
                DevelopmentMacroWP dmWP = new DevelopmentMacroWP();
                dmWP.Loop = i;
                // The cast applies to the difference, then 7140 is added as int. Example: i = 0
                // gives 255 + 7140 = 7395, i = 1 gives 7394; at i = 256 the unsigned difference
                // wraps and the byte cast gives 255 again, so 7395 repeats.
                dmWP.Priority = (Byte)(Byte.MaxValue - i) + 7140;
                dmWP.TotalLoops = noOfTestToStart;
                // Array Clone gives each package its own array, so later edits to one package's
                // args do not reach the others.
                dmWP.Args = (string[])args.Clone();
                DoRequestWork(dmWP);
            }
        }

        /// <summary>
        /// Withdraws only pending macro packages; one that is already executing is not aborted.
        /// </summary>
        internal void StopDevelopmentTest()
        {
            lock (_activeWPs)
            {
                // Backward iteration keeps RemoveAt from skipping entries.
                for (int i = _activeWPs.Count - 1; i >= 0; i--)
                {
                    WorkPackage wp = _activeWPs[i];
                    if (wp is DevelopmentMacroWP)
                    {
                        Scheduler.GetUniqueInstance().WithdrawRequest(wp);
                        _activeWPs.RemoveAt(i);
                    }
                }
            }
        }
        #endregion
    }
}
