/*
 * Drives the hardware side of one injection measurement. Prepare selects the wavelength, waits for
 * the LED, optionally reads water reference values, picks the detector offset and draws an air
 * gap. A derived work package then aspirates its liquids and calls StartMeasurementThread, which
 * runs MeasurementThreadContainer on its own thread to read the detector in chunks, drop the delay
 * period and check timing and air-gap shape. FinishUp places the liquid in the cuvette, releases
 * sample and rack, waits for the thread's Completed flag, turns its result into an issue message
 * or a ProcessException, then frees the A/D converter and compensates the values. DoRequestLock
 * gates the package on cuvette state, temperature and sample readiness, and an abort stops the
 * thread and dirties the cuvette.
 */
using MILEDEX.Calculations;
using MILEDEX.CannulaStop;
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.Exceptions;
using MILEDEX.RunInformation;
using MILEDEX.Scheduling;
using System;
using System.Text;
using System.Threading;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// A work package of type Injection
    /// Abstract base class for injection work packages
    /// </summary>
    internal abstract class InjectionBaseWP : WorkPackage
    {
        /// <summary>
        /// Wait time before starting measurements
        /// </summary>
        private const double WAIT_AFTER_LED_IGNITION_SECONDS = 10;

        /// <summary>
        /// Device handles are resolved once from their singletons in the constructor, so every
        /// instance of this work package drives the same physical cannula, pumps and measurement
        /// device.
        /// </summary>
        protected Machine theMachine;
        protected WashVirtualDevice theWashVirtualDevice;
        protected MeasurementDevice.LightSource theLightSource;
        protected Cannula theCannula;
        protected PipettingPump thePipettingPump;
        protected RinsePump theRinsePump;
        /// <summary>
        /// Holds the running measurement between StartMeasurementThread and FinishUp; FinishUp
        /// reads it without a null check, so it must only be called after a measurement thread has
        /// been started.
        /// </summary>
        protected MeasurementThreadContainer threadContainer;
        protected Thread measurementThread;

        internal Sample theSample;

        /// <summary>
        /// Filled by Prepare when it is asked for at least one sample; the first element becomes
        /// WaterLevel, the reference passed to WaterValueCompensator.
        /// </summary>
        internal uint[] WaterValues;
        internal uint[] WaterTimes;
        /// <summary>
        /// Raw A/D counts and times copied from the measurement thread in FinishUp, after the delay
        /// period has been cut off.
        /// </summary>
        internal uint[] Values;
        internal uint[] Times;
        /// <summary>
        /// Values after WaterValueCompensator.Compensate with WaterLevel and Offset; set at the end
        /// of FinishUp.
        /// </summary>
        internal double[] CompensatedValues;
        internal uint WaterLevel;
        internal uint Offset;
        /// <summary>
        /// Stays at DateTime.MaxValue until FinishUp starts, where it is set to the current time.
        /// </summary>
        internal DateTime InjectionTime = DateTime.MaxValue;
        internal bool processAirGap;
        /// <summary>
        /// When false, DoRequestLock refuses the lock while the scheduling manager is in its
        /// production state.
        /// </summary>
        internal bool ShallRunInProductionState = true;

        /// <summary>
        /// Constructor
        /// </summary>
        internal InjectionBaseWP(bool aProcessAirGap)
        {
            // The same singleton instances serve every work package, so the locks requested in
            // DoRequestLock are what keeps two packages from driving them at once.
            theMachine = Machine.GetUniqueInstance();
            theWashVirtualDevice = theMachine.theWashVirtualDevice;
            theLightSource = theMachine.measurementDevice.theLightSource;
            theCannula = Cannula.GetUniqueInstance();
            thePipettingPump = PipettingPump.GetUniqueInstance();
            theRinsePump = RinsePump.GetUniqueInstance();
            this.processAirGap = aProcessAirGap;
        }

        /// <summary>
        /// When the target is an InjectionBaseWP, the measurement arrays are copied with
        /// Array.Clone so the clone does not share them, while theSample is shared by reference;
        /// base.DoClone runs only when the target is not an InjectionBaseWP.
        /// </summary>
        protected override void DoClone(WorkPackage wp)
        {
            if (wp is InjectionBaseWP)
            {
                (wp as InjectionBaseWP).theSample = this.theSample;
                (wp as InjectionBaseWP).WaterValues = this.WaterValues.Clone() as uint[];
                (wp as InjectionBaseWP).WaterTimes = this.WaterTimes.Clone() as uint[];
                (wp as InjectionBaseWP).Values = this.Values.Clone() as uint[];
                (wp as InjectionBaseWP).Times = this.Times.Clone() as uint[];
                (wp as InjectionBaseWP).CompensatedValues = this.CompensatedValues.Clone() as double[];
                (wp as InjectionBaseWP).WaterLevel = this.WaterLevel;
                (wp as InjectionBaseWP).Offset = this.Offset;
                (wp as InjectionBaseWP).processAirGap = this.processAirGap;
            }
            else
            {
                base.DoClone(wp);
            }
        }

        /// <summary>
		/// Start measurement (normally by a call from DoRequestLock)
		/// </summary>
        protected void StartMeasurementThread(uint timeSlot, uint noOfSamples, uint noOfWaitTimeSlots)
        {
            // Checking before the suspend and the thread start means an already aborted package
            // starts no detector reading.
            CheckForAbortAndThrowIfSo();

            // Cell temperature control is held off for the measurement; the thread also suspends
            // it and resumes it once in its finally block.
            theMachine.theCellTemperatureManager.Suspend();

            // Offset and WaterLevel are passed by value at this moment, so Prepare must already
            // have set them for the thread's logged mAbs and air-gap analysis to use them.
            threadContainer = new MeasurementThreadContainer(timeSlot, noOfSamples, noOfWaitTimeSlots, Offset, WaterLevel, processAirGap);
            measurementThread = new Thread(new ThreadStart(threadContainer.StartMeasurementThread));
            measurementThread.Start();
        }

        /// <summary>
        /// Aborts the measurement thread
        /// </summary>
        protected void AbortMeasurementThread()
        {
            // Only sets the container's abort flag; the running thread notices it before its next
            // chunk of readings, not during a chunk.
            if (threadContainer != null)
            {
                threadContainer.Abort();
            }
        }
        /// <summary>
        /// The measurement thread is stopped before the base abort handling runs.
        /// </summary>
        protected override bool DoAbort_Pre()
        {
            AbortMeasurementThread();
            return base.DoAbort_Pre();
        }

        /// <summary>
		/// Turn on LED, culvette w/o sample, take air gap and so on
		/// </summary>
		/// <param name="aWavelength">Light source wavelength</param>
		/// <param name="noOfSamples">number of samples for water value</param>
		/// <returns>HardwareCommandResult</returns>
		protected HardwareCommandResult Prepare(WavelengthNames aWavelength, uint noOfSamples)
        {
            // The wavelength is set first because the LED readiness polled below and the offset
            // chosen later both depend on it.
            theLightSource.ActiveWavelength = aWavelength;
            theMachine.AddUptimeAnalysisCycles();
            // Polls once a second and checks for an abort each time, so an aborted package leaves
            // this loop by exception instead of waiting for the LED.
            while (!theLightSource.LedIsReady())
            {
                CheckForAbortAndThrowIfSo();
                Thread.Sleep(1000);
            }

            // Hardware results are combined as integer flags with OR, so any failure bit from any
            // step is kept in the returned value.
            int result = (int)HardwareCommandResult.All_OK;

            // With zero samples the water reference is not read, so WaterValues and WaterLevel
            // keep their previous values.
            if (noOfSamples > 0)
            {
                result |= (int)theMachine.measurementDevice.theDetector.InitiateMeasurement(1000);
                result |= (int)theMachine.measurementDevice.theDetector.Measure(noOfSamples, out WaterValues, out WaterTimes);
                // Only the first water reading is used as the reference level.
                WaterLevel = WaterValues[0];
            }

            // Any wavelength other than UV or VIS leaves Offset unchanged from its previous value.
            switch (aWavelength)
            {
                case WavelengthNames.WavelengthUV: { Offset = Machine.GetUniqueInstance().measurementDevice.theDetector.OffsetUV; break; }
                case WavelengthNames.WavelengthVIS: { Offset = Machine.GetUniqueInstance().measurementDevice.theDetector.OffsetVIS; break; }
            }

            CheckForAbortAndThrowIfSo();

            // The air gap is drawn only after the cannula reaches the air position, at low pump
            // speed.
            result |= (int)theCannula.GotoAirPosition();

            CheckForAbortAndThrowIfSo();

            result |= (int)thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.AirGapVolume, PipettingPump.Speed.sLow, 3000);
            return (HardwareCommandResult)result;
        }

        /// <summary>
		/// Empty cuvette, disinfect
		/// </summary>
		/// <param name="sampleReagentVolume">Total volume of sample/reagent in cuvette</param>
        /// <returns>If a SensorIssue is detected, that is returned as a string</returns>
		protected string FinishUp(uint sampleReagentVolume)
        {
            // Records when the liquid was finished, before the cuvette is positioned.
            InjectionTime = DateTime.Now;
            int result = (int)theCannula.GotoAirPosition();

            // The liquid is pulled so that its middle sits at the cuvette centre: the aspirated
            // volume is CenterVolume minus half the liquid minus any tip volume. For example,
            // CenterVolume 300, sampleReagentVolume 100 and TipVolume 20 give 20 drawn slowly by
            // the pipetting pump and then 300 - 50 - 20 = 230 more, by the rinse pump or the
            // pipetting pump depending on UseRinsePumpForCenterVolume. Integer division drops half
            // a unit when the volume is odd.
            if (thePipettingPump.UseRinsePumpForCenterVolume())
            {
                if (thePipettingPump.TipVolume > 0)
                {
                    result |= (int)thePipettingPump.Aspirate(thePipettingPump.TipVolume, PipettingPump.Speed.sLow, 0);
                    result |= (int)theRinsePump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume - sampleReagentVolume / 2 - thePipettingPump.TipVolume, true, true);
                }
                else
                {
                    result |= (int)theRinsePump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume - sampleReagentVolume / 2, true, true);
                }
            }
            else
            {
                if (thePipettingPump.TipVolume > 0)
                {
                    result |= (int)thePipettingPump.Aspirate(thePipettingPump.TipVolume, PipettingPump.Speed.sLow, 0);
                    result |= (int)thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume - sampleReagentVolume / 2 - thePipettingPump.TipVolume, PipettingPump.Speed.sNormal, 3000);
                }
                else
                {
                    result |= (int)thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume - sampleReagentVolume / 2, PipettingPump.Speed.sNormal, 3000);
                }
            }

            //unlock sample!
            if (theSample != null)
            {
                // Sample and rack are released before waiting for the measurement, so other work
                // packages can use them while the readings finish.
                LockMechanism.UnlockItem(theSample, this);
                if (theSample.theRack != null)
                {
                    LockMechanism.UnlockItem(theSample.theRack, this);
                }
                FlagResourceUnlocked();
            }

            // Polls every 250 ms until the thread's finally block sets Completed, so Values and
            // the result are final once the loop exits.
            while (!this.threadContainer.Completed)
            {
                Thread.Sleep(250);
            }
            // An aborted measurement raises the package's abort exception here if the package
            // itself is flagged; otherwise the amrAborted result falls through to the
            // ProcessException below.
            if (threadContainer.ADMeasuringResult == MeasurementThreadContainer.ADMeasuringResultEnum.amrAborted)
            {
                CheckForAbortAndThrowIfSo();
            }
            string issueMessage = "";
            // Only the two air-gap results become a returned message; every other non-OK result,
            // such as a timing gap or a code exception, throws.
            if (threadContainer.ADMeasuringResult != MeasurementThreadContainer.ADMeasuringResultEnum.amrOK)
            {
                if (threadContainer.ADMeasuringResult.Equals(MeasurementThreadContainer.ADMeasuringResultEnum.amrIssueWithNoAirGapFound))
                {
                    theMachine.AddAirGapInfo("No Airgap found issue");
                    issueMessage = "No Airgap found issue";
                }
                else if (threadContainer.ADMeasuringResult.Equals(MeasurementThreadContainer.ADMeasuringResultEnum.amrIssueWithDoubleAirGapFound))
                {
                    theMachine.AddAirGapInfo("Double Airgap found issue");
                    issueMessage = "Double Airgap found issue";
                }
                else
                {
                    throw new ProcessException(string.Format("A/D read error {0}", threadContainer.ADMeasuringResult.ToString()));
                }
            }
            else
            {
                theMachine.AddAirGapInfo("Airgap OK");
            }
            // These are the post-delay arrays the thread kept, and they are empty when no reading
            // reached the end of the delay.
            Values = threadContainer.Values;
            Times = threadContainer.times;

            //A/D Converter is ready to use by other work packages
            LockMechanism.UnlockItem(theMachine.theADConverter, this);
            // Tells the lock mechanism that resources were released so waiting packages can be
            // scheduled.
            FlagResourceUnlocked();

            // The air volume left in the cuvette equals the volume aspirated above plus any tip
            // volume: CenterVolume minus half the liquid, 250 in the example of 300 and 100.
            theMachine.measurementDevice.theCell.CurrentAirVolume = theMachine.measurementDevice.theCell.CenterVolume - sampleReagentVolume / 2;

            // Compensation uses the water level and offset from Prepare, applied to the kept raw
            // counts.
            CompensatedValues = WaterValueCompensator.Compensate(WaterLevel, Offset, Values);

            // An empty string means the air gap was found as expected; InjectionWP throws
            // AirGapIssueException for any other value.
            return issueMessage;
        }

        /// <summary>
        /// Lock helper
        /// </summary>
        /// <param name="items">List of items to lock</param>
        /// <returns>True if we got lock</returns>
        protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
        {
            // A dirty cuvette, set after an abort, blocks every injection until IsDirty is cleared
            // again.
            if (theMachine.measurementDevice.theCell.IsDirty)
            {
                return false;
            }

            // Packages flagged not to run in production may only lock while the manager is in
            // another state.
            if (!ShallRunInProductionState)
            {
                if (Scheduling.Manager.State == Scheduling.Manager.ManagerStates.managerState_production)
                {
                    return false;
                }
            }

            if (!theMachine.measurementDevice.theCell.TemperatureReached())
            {
                return false;
            }

            // Without a sample no sample or rack is locked, and only the shared devices below are
            // requested.
            if (theSample != null)
            {
                if (!theSample.HasBeenPrepared())
                {
                    return false;
                }
                // theSample.theRack is dereferenced without a check, so a sample given to this
                // package is expected to sit in a rack.
                if (!theSample.theRack.RackIsPhysicallyPresent())
                {
                    return false;
                }
                items.Add(theSample);
                items.Add(theSample.theRack);
            }

            // Cannula, A/D converter, wash valve and pipetting pump are always requested; whether
            // all of them are granted together is decided by base.DoRequestLock.
            items.Add(theCannula);
            items.Add(theMachine.theADConverter);
            items.Add(theMachine.theWashValve);
            items.Add(thePipettingPump);

            return base.DoRequestLock(items);
        }

        /// <summary>
        /// Marks the cuvette dirty so DoRequestLock refuses further injections until IsDirty is
        /// reset.
        /// </summary>
        protected override void DoAbort_Post()
        {
            //Dirty the cuvette
			theMachine.measurementDevice.theCell.IsDirty = true;
        }

        /// <summary>
        /// Go to safe haven
        /// </summary>
        /// <param name="aborted">If true then send to load rack tray</param>
        protected override void DoGotoSafeHaven(bool aborted)
        {
            theCannula.GoToSafeHaven(aborted);
        }

        /// <summary>
        /// A rack counts as a dependency when it holds this package's sample; other cases are left
        /// to the base class.
        /// </summary>
        protected override bool CheckDependentOnRack(Rack aRack)
        {
            if ((theSample != null) && (theSample.theRack == aRack))
            {
                return true;
            }

            return base.CheckDependentOnRack(aRack);
        }
        /// <summary>
        /// The sample dependency is checked by reference equality before the base class is asked.
        /// </summary>
        protected override bool CheckDependentOnSample(Sample aSample)
        {
            if (theSample == aSample)
            {
                return true;
            }

            return base.CheckDependentOnSample(aSample);
        }

        /// <summary>
        /// Runs one detector measurement on its own thread and leaves the raw readings, their times
        /// and a result code for FinishUp, which must wait for Completed before reading them.
        /// </summary>
        protected class MeasurementThreadContainer
        {
            /// <summary>
            /// amrOK is the only value FinishUp accepts without a message or exception; the two
            /// air-gap values produce a message, the rest a ProcessException.
            /// </summary>
            public enum ADMeasuringResultEnum
            {
                amrOK,
                amrMivovanAPIError,
                amrAllValuesCollectedBeforeEndOfDelay,
                amrTooLongTimeBetweenTwoConsecutiveSamples,
                amrCodeException,
                amrAborted,
                amrIssueWithDoubleAirGapFound,
                amrIssueWithNoAirGapFound
            };

            private uint _timeSlot;
            private uint _nrOfReadings;
            private uint _noOfWaitTimeSlots;
            private uint _offset;
            private uint _waterLevel;
            private bool _processAirGap;

            /// <summary>
            /// Used both as the one-second allowance in the gap check and as the time argument of
            /// the first-derivative calculation.
            /// </summary>
            private const uint ONE_SECOND_IN_MS = 1000;
            private const double MAX_TIME_DEVIATION_IN_PERCENT = 1;
            private const double MAX_TIME_DEVIATION_FRACTION = MAX_TIME_DEVIATION_IN_PERCENT / 100;
            /// <summary>
            /// Readings are requested from the detector at most this many at a time, so an abort
            /// can be noticed between chunks.
            /// </summary>
            private const uint MEASUREMENTS_PER_AD_SPLIT = 10;

            internal uint[] Values;
            internal uint[] times;

            //Goto and abort could be called from different threads
            //Concurrency control:
            private bool _aborted;
            /// <summary>
            /// Written by both the measurement thread and Abort without a lock; Completed is the
            /// only member accessed under the lock.
            /// </summary>
            internal ADMeasuringResultEnum ADMeasuringResult;
            private bool _completed;

            /// <summary>
            /// Setting the result here as well makes a result read after the thread finishes show
            /// amrAborted unless the thread overwrites it.
            /// </summary>
            internal void Abort()
            {
                _aborted = true;
                ADMeasuringResult = ADMeasuringResultEnum.amrAborted;
            }

            /// <summary>
            /// FinishUp polls this from another thread; the lock on the container guards each read
            /// and write.
            /// </summary>
            internal bool Completed
            {
                get { lock (this) { return _completed; } }
                set { lock (this) { _completed = value; } }
            }

            internal MeasurementThreadContainer(uint timeSlot, uint nrOfReadings, uint noOfWaitTimeSlots, uint offset, uint waterLevel, bool processAirGap)
            {
                _timeSlot = timeSlot;
                _nrOfReadings = nrOfReadings;
                _noOfWaitTimeSlots = noOfWaitTimeSlots;
                _offset = offset;
                _waterLevel = waterLevel;
                _processAirGap = processAirGap;
            }

            /// <summary>
            /// Would be better if DMeasurementDevice itself could throw away initial samples but it should work for now
            /// </summary>
            internal void StartMeasurementThread()
            {
                try
                {
                    // The status message shown is the conversion status before any readings are
                    // taken.
                    Machine.GetUniqueInstance().theCellTemperatureManager.Suspend();
                    SimpleStatusRI info = new SimpleStatusRI();
                    info.Status = SimpleStatusRI.StatusString.StatusXXXADW_Conversion;
                    ViewFacade.GetUniqueInstance().DispatchRunInformation(info);

                    MeasurementDevice.Detector detector = Machine.GetUniqueInstance().measurementDevice.theDetector;

                    // The time slot given here is the sampling interval used by the following
                    // Measure calls.
                    detector.InitiateMeasurement(_timeSlot);

                    // Arrays cover the delay slots and the wanted readings together; the delay
                    // part is cut off further down by time, not by index.
                    times = new uint[_noOfWaitTimeSlots + _nrOfReadings];
                    Values = new uint[_noOfWaitTimeSlots + _nrOfReadings];

                    uint[] tempValues, tempTimes;

                    HardwareCommandResult hardwareCommandResult = HardwareCommandResult.All_OK;
                    // Full chunks come first: with 5 wait slots and 23 readings, the total of 28
                    // gives two chunks of 10 filling indices 0 to 19, and the remainder of 8 is
                    // read next into indices 20 to 27.
                    for (int i = 0; i < (_noOfWaitTimeSlots + _nrOfReadings) / MEASUREMENTS_PER_AD_SPLIT; i++)
                    {
                        // The abort flag is only checked between chunks, so an abort waits for the
                        // current chunk to finish.
                        if (_aborted)
                        {
                            throw new WorkPackageAbortedException();
                        }

                        hardwareCommandResult |= detector.Measure((uint)(MEASUREMENTS_PER_AD_SPLIT), out tempValues, out tempTimes);

                        // Copying uses the returned array's length, which is expected to be no
                        // more than the requested chunk size.
                        for (int j = 0; j < tempValues.Length; j++)
                        {
                            Values[i * MEASUREMENTS_PER_AD_SPLIT + j] = tempValues[j];
                            times[i * MEASUREMENTS_PER_AD_SPLIT + j] = tempTimes[j];
                        }
                    }
                    // Reads the remaining readings that do not fill a whole chunk, placed right
                    // after the last full chunk.
                    if ((_noOfWaitTimeSlots + _nrOfReadings) % MEASUREMENTS_PER_AD_SPLIT > 0)
                    {
                        hardwareCommandResult |= detector.Measure((uint)((_noOfWaitTimeSlots + _nrOfReadings) % MEASUREMENTS_PER_AD_SPLIT), out tempValues, out tempTimes);

                        for (int j = 0; j < tempValues.Length; j++)
                        {
                            Values[(_noOfWaitTimeSlots + _nrOfReadings) / MEASUREMENTS_PER_AD_SPLIT * MEASUREMENTS_PER_AD_SPLIT + j] = tempValues[j];
                            times[(_noOfWaitTimeSlots + _nrOfReadings) / MEASUREMENTS_PER_AD_SPLIT * MEASUREMENTS_PER_AD_SPLIT + j] = tempTimes[j];
                        }
                    }

                    // Only when the OR of all chunk results equals recovered_but_OK exactly is the
                    // run marked amrMivovanAPIError; every other combined value is recorded as
                    // amrOK here.
                    if (hardwareCommandResult == HardwareCommandResult.recovered_but_OK)
                    {
                        ADMeasuringResult = ADMeasuringResultEnum.amrMivovanAPIError;
                    }
                    else
                    {
                        ADMeasuringResult = ADMeasuringResultEnum.amrOK;
                    }

                    info = new SimpleStatusRI();
                    info.Status = SimpleStatusRI.StatusString.assayIsFinishedWindowInfo;
                    ViewFacade.GetUniqueInstance().DispatchRunInformation(info);

                    //Log the measured values
                    StringBuilder sb = new StringBuilder();
                    sb.Append(string.Format("Time (ms)\tA/D Counts (@{0})\r\n", DateTime.Now.ToString()));

                    StringBuilder sb2 = new StringBuilder();
                    sb2.Append(string.Format("Time (ms)\tmAbs (@{0})\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    double[] mAbs = new double[Values.Length];
                    // The delay ends at wait slots times the slot length after the first reading:
                    // with slot 500, 4 wait slots and a first time of 1000, readings at 3000 or
                    // later are kept.
                    uint limitTime = _noOfWaitTimeSlots * _timeSlot + times[0];
                    bool limitTimeUsed = false;

                    // Times are copied before trimming because the air-gap check below pairs them
                    // with mAbs, which covers every reading.
                    uint[] originalTimes = new uint[times.Length];
                    for (int i = 0; i < times.Length; i++)
                    {
                        originalTimes[i] = times[i];
                    }
                    // mAbs is computed from all readings, including the delay period, for the
                    // second log and the air-gap check.
                    mAbs = WaterValueCompensator.Compensate(_waterLevel, _offset, Values);
                    for (int j = 0; j < times.Length; j++)
                    {
                        sb2.Append((times[j] - times[0]).ToString() + "\t");
                        sb2.Append(mAbs[j].ToString() + "\r\n");
                    }


                    // Readings before the limit are logged and discarded; the first one at or past
                    // the limit starts the kept arrays, and the loop stops there.
                    for (int i = 0; i < times.Length; i++)
                    {
                        if (times[i] >= limitTime)
                        {
                            sb.Append(string.Format("{0}\tLimit\r\n", (_noOfWaitTimeSlots * _timeSlot).ToString()));

                            uint[] keptTimes = new uint[times.Length - i];
                            uint[] keptValues = new uint[times.Length - i];
                            for (int j = i; j < times.Length; j++)
                            {
                                keptTimes[j - i] = times[j];
                                keptValues[j - i] = Values[j];

                                sb.Append((times[j] - times[0]).ToString() + "\t");
                                sb.Append(Values[j].ToString() + "\r\n");
                            }
                            times = keptTimes;
                            Values = keptValues;

                            limitTimeUsed = true;
                            break;
                        }
                        sb.Append((times[i] - times[0]).ToString() + "\t");
                        sb.Append(Values[i].ToString() + "\r\n");
                    }
                    // If no reading reached the limit, nothing is kept and the result reports that
                    // all values were collected before the delay ended.
                    if (!limitTimeUsed)
                    {
                        times = new uint[0];
                        Values = new uint[0];
                        ADMeasuringResult = ADMeasuringResultEnum.amrAllValuesCollectedBeforeEndOfDelay;
                    }

                    // Any kept pair more than one second plus one slot apart fails the timing
                    // check; with a slot of 500, a gap over 1500 ms does.
                    for (int j = 1; j < times.Length; j++)
                    {
                        if (times[j] - times[j - 1] > (ONE_SECOND_IN_MS + _timeSlot))
                        {
                            ADMeasuringResult = ADMeasuringResultEnum.amrTooLongTimeBetweenTwoConsecutiveSamples;
                            break;
                        }
                    }

                    // The air-gap checks run after the earlier result checks and overwrite
                    // whatever result those set.
                    if (_processAirGap)
                    {
                        // The first derivative is taken over the full reading set in mAbs, not
                        // only over the kept readings.
                        double[] firstDerivative = Core_Iscus.Calculations.MathFunctions.FirstDerivative(originalTimes, mAbs, ONE_SECOND_IN_MS);
                        // Expects one rise above 50, then a fall below -10; a second rise above 50
                        // after that fall means two air gaps, and no first rise means none.
                        bool posGradStarted = false;
                        bool posGradFinished = false;
                        bool neggradStarted = false;
                        for (int i = 0; i < firstDerivative.Length; i++)
                        {
                            if (!posGradStarted)        //find start of p-p
                            {
                                if (firstDerivative[i] > 50)
                                {
                                    posGradStarted = true;
                                }
                            }
                            else if (!neggradStarted)   //find start of n-n
                            {
                                if (firstDerivative[i] < -10)
                                {
                                    neggradStarted = true;
                                }
                            }
                            else if (posGradFinished)       //interested of break is start an end
                            {
                                // Stops at the next fall after the second rise, which does not
                                // change the result already decided by posGradFinished.
                                if (firstDerivative[i] < -10)
                                {
                                    break;
                                }
                            }
                            else if (firstDerivative[i] > 50)   //find end of n-n
                            {
                                posGradFinished = true;
                            }
                        }
                        if (posGradFinished)
                        {
                            ADMeasuringResult = ADMeasuringResultEnum.amrIssueWithDoubleAirGapFound;
                        }
                        // Checked last, so a missing first rise sets the no-air-gap result.
                        if (!posGradStarted)
                        {
                            ADMeasuringResult = ADMeasuringResultEnum.amrIssueWithNoAirGapFound;
                        }
                    }

                    // The count of readings thrown away is the total requested minus the kept
                    // count, so it equals the total when nothing was kept.
                    string textToLog = string.Format("{0} samples thrown away, {1} samples kept:\r\n{2}", _noOfWaitTimeSlots + _nrOfReadings - times.Length, times.Length, sb.ToString());
                    Common.LogMaster.AddToLog(65536, textToLog);
                    // The second log repeats the air-gap verdict; when air-gap processing is off
                    // or another check failed it still ends with AirGap OK.
                    if (ADMeasuringResult.Equals(ADMeasuringResultEnum.amrIssueWithDoubleAirGapFound))
                    {
                        textToLog = string.Format("{0} samples in total\r\n{1}\r\nDouble AirGap Found Issue", mAbs.Length, sb2.ToString());
                    }
                    else if (ADMeasuringResult.Equals(ADMeasuringResultEnum.amrIssueWithNoAirGapFound))
                    {
                        textToLog = string.Format("{0} samples in total\r\n{1}\r\nNo AirGap Found Issue", mAbs.Length, sb2.ToString());
                    }
                    else
                    {
                        textToLog = string.Format("{0} samples in total\r\n{1}\r\nAirGap OK", mAbs.Length, sb2.ToString());
                    }
                    Common.LogMaster.AddToLog(65536, textToLog);
                    info = new SimpleStatusRI();
                    info.Status = SimpleStatusRI.StatusString.assayIsDoneWindowInfo;
                    ViewFacade.GetUniqueInstance().DispatchRunInformation(info);
                }
                catch (WorkPackageAbortedException)
                {
                    // An abort raised between chunks leaves the arrays partly filled and reports
                    // amrAborted.
                    ADMeasuringResult = ADMeasuringResultEnum.amrAborted;
                    SimpleStatusRI info = new SimpleStatusRI();
                    info.Status = SimpleStatusRI.StatusString.assayIsFinishedWindowInfo;
                    ViewFacade.GetUniqueInstance().DispatchRunInformation(info);
                }
                catch
                {
                    // Any other exception is turned into amrCodeException, which FinishUp reports
                    // as an A/D read error.
                    ADMeasuringResult = ADMeasuringResultEnum.amrCodeException;
                }
                finally
                {
                    // Runs on every path, so temperature control is resumed and FinishUp's wait
                    // loop always ends.
                    Machine.GetUniqueInstance().theCellTemperatureManager.Resume();
                    Completed = true;
                }
            }
        }
    }
}
