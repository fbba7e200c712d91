/*
 * Holds the single Machine instance, which ties the analyzer's device proxies, scheduling
 * managers, database controller and error handler together and keeps its usage counters and sensor
 * overrides. Build must run first, because it assigns the manager and controller singletons that
 * most members use, wires the cell's wash event to MrMuscle and sends the initialize command
 * through MachineController. Setting Hardware picks and starts the vial detector that the vial,
 * bottle and chassis temperature readers use. Uptime and counters are seeded once from stored
 * values, then raised here and written back through DBController, and the instance lock guards the
 * uptime fields and the hardware sensor read.
 */
using System;
using System.Collections.Generic;
using MILEDEX.ViewLibrary.Enumerations;
using System.Data;
using MILEDEX.CoreLibrary;
using MILEDEX.CannulaStop;
using MILEDEX.Common;
using CLIAModule;
namespace MILEDEX.DeviceProxies
{
    class Machine : DeviceProxy
    {
        #region Members
        /// <summary>
        /// These manager, controller and device references stay null until Build assigns the
        /// matching singletons, so members that use them must not run before Build.
        /// </summary>
        internal Scheduling.AnalysisManager theAnalysisManager;
        internal Scheduling.CalibrationManager theCalibrationManager;
        internal Scheduling.GeneralManager theGeneralManager;
        internal Scheduling.MrMuscle theMrMuscle;
        internal Scheduling.ProductionManager theProductionManager;
        internal Scheduling.QCManager theQCManager;
        internal Scheduling.RackManager theRackManager;
        internal Scheduling.TemperatureManager theTemperatureManager;
        internal Scheduling.CellTemperatureManager theCellTemperatureManager;
        internal Scheduling.Scheduler theScheduler;
        internal MachineController theMachineController;
        internal ViewLibrary.ErrorHandler theErrorHandler;
        internal DBController theDBController;
        internal WashVirtualDevice theWashVirtualDevice;
        internal Cannula theCannula;
        internal PipettingPump thePipettingPump;
        internal RinsePump theRinsePump;
        public LotAndExpireDate ControlSamples, ReagentKit, ReagentGlucose, ReagentLactate, ReagentPyruvate, ReagentGlycerol,ReagentGlutamate, CalibratorA, CalibratorB;

        /// <summary>
        /// Unlike the references above, these objects are created together with the instance.
        /// </summary>
        internal DataHandler theDataHandler = new DataHandler();
        internal RemovableMediaHandler theRemovableMediaHandler = new RemovableMediaHandler();

        internal ReturnPump theReturnPump = new ReturnPump();
        internal WashValve theWashValve = new WashValve();
        internal MeasurementDevice measurementDevice = new MeasurementDevice();

        internal Fan theFan = new Fan();
        internal WashContainer theWashContainer = new WashContainer();
        internal WasteContainer theWasteContainer = new WasteContainer();

        internal ADConverter theADConverter = new ADConverter();
        internal List<RackHolder> theRackHolders = new List<RackHolder>();
        VialDetector _theVialDetector;
        /// <summary>
        /// The setter stops the detector it replaces only when a different one is attached. It does
        /// not start the new one; the Hardware setter does that.
        /// </summary>
        internal VialDetector theVialDetector
        {
            get
            {
                return this._theVialDetector;
            }
            set
            {
                if (_theVialDetector != null)
                {
                    if (this._theVialDetector != value)
                    {
                        // stop the current - it is not the same as the one we are bying to attach
                        this._theVialDetector.Stop();
                    }
                }
                this._theVialDetector = value;
            }
        }
        internal Rack theCustomReagentRack;
        internal int UsageFilter;
        /// <summary>
        /// ConvertAll with an identity delegate makes a new list, so sorting it leaves the order of
        /// theRackHolders unchanged. inCloseOrder true sorts by CodeAndShellOrder ascending, and
        /// false sorts descending.
        /// </summary>
        internal List<RackHolder> theRackHoldersOrdered(bool inCloseOrder)
        {
            List<RackHolder> theReturnedList;
            theReturnedList = theRackHolders.ConvertAll<RackHolder>(
                delegate(RackHolder input)
                {
                    return input;
                }
            );
            theReturnedList.Sort(new InternalComparer(inCloseOrder)); 
            return theReturnedList;
        }
        private class InternalComparer : IComparer<RackHolder>
        {
            bool _inCloseOrder;
            public InternalComparer(bool inCloseOrder)
            {
                this._inCloseOrder = inCloseOrder;
            }
            public int Compare(RackHolder x, RackHolder y)
            {
                if (this._inCloseOrder)
                {
                    return x.CodeAndShellOrder.CompareTo(y.CodeAndShellOrder);
                }
                else
                {
                    return y.CodeAndShellOrder.CompareTo(x.CodeAndShellOrder);
                }
            }
        }
        /// <summary>
        /// Drops holders from the front of the ascending list, or from the back of the descending
        /// one, until a holder with rackHolderCode is reached. Example: codes 1 to 4 and code 3
        /// give [3,4] ascending or [4,3] descending. If no holder has that code, the list ends up
        /// empty.
        /// </summary>
        internal List<RackHolder> theRackHoldersOrdered(bool inCloseOrder, uint rackHolderCode)
        {
            List<RackHolder> theReturnedList;
            theReturnedList = theRackHoldersOrdered(inCloseOrder);
            if (inCloseOrder)
            {
                while (theReturnedList.Count > 0)
                {
                    if (theReturnedList[0].CodeAndShellOrder == rackHolderCode)
                    {
                        break;
                    }
                    theReturnedList.RemoveAt(0);
                }
            }
            else
            {
                while (theReturnedList.Count > 0)
                {
                    if (theReturnedList[theReturnedList.Count - 1].CodeAndShellOrder == rackHolderCode)
                    {
                        break;
                    }
                    theReturnedList.RemoveAt(theReturnedList.Count - 1);
                }
            }
            return theReturnedList;
        }
        internal void AttachRackHolder(RackHolder aRackHolder)
        {
            theRackHolders.Add(aRackHolder);
        }
        /// <summary>
        /// The setter does not run for this default, so no vial detector exists until Hardware is
        /// assigned.
        /// </summary>
        ISCUSHardwareVersion _Hardware = ISCUSHardwareVersion.hwvOldISCUS;
        internal ISCUSHardwareVersion Hardware
        {
            get
            {
                return this._Hardware;
            }
            // Each assignment selects the detector singleton for the version and sets the cannula
            // direction flags, then starts the detector. A value that matches no case keeps the
            // current detector and starts it again.
            set
            {
                this._Hardware = value;
                switch (_Hardware)
                {
                    case ISCUSHardwareVersion.hwvOldISCUS:
                        this.theVialDetector = VialDetector_ISCUS.GetUniqueInstance();
                        Commands.MoveCannulaRelativeCommand.VialHatchPositionDecreasingInwards = true;
                        Commands.MoveCannulaRelativeCommand.ReagentPositionDecreasingInwards = true;
                        break;
                    case ISCUSHardwareVersion.hwvFORSCUS:
                    case ISCUSHardwareVersion.hwvNewISCUS:
                        this.theVialDetector = VialDetector_FORSCUS.GetUniqueInstance();
                        Commands.MoveCannulaRelativeCommand.VialHatchPositionDecreasingInwards = false;
                        Commands.MoveCannulaRelativeCommand.ReagentPositionDecreasingInwards = true;
                        break;
                }
                this.theVialDetector.Start();
            }
        }
        internal List<BottlePosition> theBottlePositions = new List<BottlePosition>();
        /// <summary>
        /// A linear search that returns the first position with that BottleNumber, or null when
        /// none matches.
        /// </summary>
        internal BottlePosition GetBottlePosition(int position)
        {
            foreach (BottlePosition theBottlePosition in theBottlePositions)
            {
                if (theBottlePosition.BottleNumber == position)
                {
                    return theBottlePosition;
                }
            }
            return null;
        }
        public int NoOfBottlePositions
        {
            get
            {
                return theBottlePositions.Count;
            }
        }
        /// <summary>
        /// Read from the database on every access, not cached.
        /// </summary>
        internal DateTime ShutdownTimestamp
        {
            get
            {
                return theDBController.GetShutdownTimestamp();
            }
        }
        TimeSpan _totalUptime = new TimeSpan(0L);
        DateTime lastUpdateOfTotalUptime = DateTime.Now;
        TimeSpan startupDelayBeforeWarning = new TimeSpan(0, 10, 0);
        /// <summary>
        /// The getter adds the time since the last fold without storing it. The setter only takes
        /// effect while the stored total is zero or less, so it can seed the value once but cannot
        /// overwrite a running total.
        /// </summary>
        internal TimeSpan TotalUptime
        {
            get
            {
                lock (this)
                {
                    return this._totalUptime.Add(DateTime.Now - this.lastUpdateOfTotalUptime);
                }
            }
            set
            {
                lock (this)
                {
                    if (this._totalUptime <= new TimeSpan(0L))
                    {
                        this._totalUptime = value;
                    }
                }
            }
        }
        /// <summary>
        /// Folds elapsed time into the total and persists it. Without forceUpdate it does nothing
        /// until more than 30 minutes have passed. A gap of one hour or more is neither added nor
        /// saved; lastUpdate is moved past it, so that gap is dropped and later calls count
        /// normally.
        /// </summary>
        internal void UpdateTotalUptime(bool forceUpdate)
        {
            // Takes the same instance lock as TotalUptime and TimeChanged, so the total and
            // lastUpdateOfTotalUptime always change together.
            lock (this)
            {
                TimeSpan dbUpdateInterval = new TimeSpan(0, 30, 0);
                if (!forceUpdate)
                {
                    if (DateTime.Now.Subtract(this.lastUpdateOfTotalUptime) <=
                        dbUpdateInterval)
                    {
                        return;
                    }
                }
                TimeSpan maxTimeSpanForUpDate = new TimeSpan(1, 0, 0);
                if (DateTime.Now.Subtract(this.lastUpdateOfTotalUptime) < maxTimeSpanForUpDate)
                {
                    this._totalUptime = this._totalUptime.Add(DateTime.Now - this.lastUpdateOfTotalUptime);
                    this.lastUpdateOfTotalUptime = DateTime.Now;
                    this.theDBController.UpdateUptimeData(_totalUptime);
                }
                else
                {
                    this.lastUpdateOfTotalUptime = DateTime.Now;
                }
            }
        }
        static internal bool HasInitializedHW = false;
        /// <summary>
        /// -1 until seeded. As with the other counters below, the setter only accepts a value while
        /// the counter is 0 or less, and each Add call raises it by one and writes it to the
        /// database.
        /// </summary>
        int _uptimeAnalysisCycles = -1;
        internal int UptimeAnalysisCycles
        {
            get
            {
                return this._uptimeAnalysisCycles;
            }
            set
            {
                if (this._uptimeAnalysisCycles <= 0)
                {
                    this._uptimeAnalysisCycles = value;
                }
            }
        }
        internal void AddUptimeAnalysisCycles()
        {
            _uptimeAnalysisCycles++;
            theDBController.UpdateUptimeData(DBController.UpTimeDataType.uptimeAnalysisCycles, _uptimeAnalysisCycles);
        }
        /// <summary>
        /// Writes one tab-separated line to the air-gap log: a timestamp, the stored
        /// UptimeAnalysisCycles parameter and the message. Int32.Parse throws if that parameter is
        /// missing or not numeric.
        /// </summary>
        internal void AddAirGapInfo(string message)
        {
            int airGaps = System.Int32.Parse(theDBController.GetMachineParameter("UptimeAnalysisCycles"));
            string theController =  String.Format("{0}\t{1}\t{2}", DateTime.Now.ToString("yyMMdd HH:mm"), airGaps, message);
            LogMaster.AppendLog(LogMaster.AirGapLogFileName,theController);
        }
        int _uptimeRinseCycles = -1;
        internal int UptimeRinseCycles
        {
            get
            {
                return this._uptimeRinseCycles;
            }
            set
            {
                if (this._uptimeRinseCycles <= 0)
                {
                    this._uptimeRinseCycles = value;
                }
            }
        }
        /// <summary>
        /// If the counter was never seeded, the first call raises -1 to 0 and stores 0.
        /// </summary>
        internal void AddUptimeRinseCycles()
        {
            _uptimeRinseCycles++;
            theDBController.UpdateUptimeData(DBController.UpTimeDataType.uptimeRinseCycles, _uptimeRinseCycles);
        }
        int _totalStartups = -1;
        internal int TotalStartups
        {
            get
            {
                return this._totalStartups;
            }
            set
            {
                if (this._totalStartups <= 0)
                {
                    this._totalStartups = value;
                }
            }
        }
        internal void AddTotalStartups()
        {
            _totalStartups++;
            theDBController.UpdateUptimeData(DBController.UpTimeDataType.totalStartups, _totalStartups);
        }
        int _uptimeCleaningRacks = -1;
        internal int UptimeCleaningRacks
        {
            get
            {
                return this._uptimeCleaningRacks;
            }
            set
            {
                if (this._uptimeCleaningRacks <= 0)
                {
                    this._uptimeCleaningRacks = value;
                }
            }
        }
        internal void AddUptimeCleaningRacks()
        {
            _uptimeCleaningRacks++;
            theDBController.UpdateUptimeData(DBController.UpTimeDataType.uptimeCleaningRacks, _uptimeCleaningRacks);
        }
        /// <summary>
        /// Example: with a cell startupTime of 08:00 and the 10-minute delay, this returns true
        /// from just after 08:10.
        /// </summary>
        public bool MeasurementCellIsWarm()
        {
            return measurementDevice.theCell.startupTime.Add(this.startupDelayBeforeWarning) < DateTime.Now;
        }
        internal double ChassisTemperature = 0.0;
        internal double MeasurementCellTemperature = 0.0;
        /// <summary>
        /// Shifts every stored timestamp by the clock change so that elapsed-time checks do not
        /// jump. Positive and negative shifts are handled the same way.
        /// </summary>
        internal void TimeChanged(TimeSpan newTimeMinusOldTime)
        {
            measurementDevice.theCell.startupTime = measurementDevice.theCell.startupTime.Add(newTimeMinusOldTime);
            lock (this)
            {
                // Resetting to now keeps the clock jump out of the uptime total. The time since
                // the last fold is dropped along with it.
                this.lastUpdateOfTotalUptime = DateTime.Now;
            }
            lock (theBottlePositions)
            {
                foreach (BottlePosition theBottlePosition in theBottlePositions)
                {
                    // MinValue means no usage start. Those entries are left alone, which also
                    // keeps a negative shift from going below the DateTime range.
                    if (theBottlePosition.StartUsage != DateTime.MinValue)
                    {
                        theBottlePosition.StartUsage = theBottlePosition.StartUsage.Add(newTimeMinusOldTime);
                    }
                }
            }
            theAnalysisManager.TimeChanged(newTimeMinusOldTime);
            theCalibrationManager.TimeChanged(newTimeMinusOldTime);
            theGeneralManager.TimeChanged(newTimeMinusOldTime);
            theMrMuscle.TimeChanged(newTimeMinusOldTime);
            theProductionManager.TimeChanged(newTimeMinusOldTime);
            theQCManager.TimeChanged(newTimeMinusOldTime);
            theRackManager.TimeChanged(newTimeMinusOldTime);
            theTemperatureManager.TimeChanged(newTimeMinusOldTime);
            theCellTemperatureManager.TimeChanged(newTimeMinusOldTime);
        }
        private static Machine uniqueInstance;
        /// <summary>
        /// A bit set in the modify pattern marks a sensor as overridden, and the value pattern
        /// holds the bit reported for it. Value bits are only read where the modify bit is set.
        /// </summary>
        private uint BinarySensorToModifyPattern;
        private uint BinarySensorValuePattern;
        double _cellTemperatureTooLow = 36.4;
        /// <summary>
        /// The setter also passes the limit on to the cell temperature manager, so it needs Build
        /// to have run. The field default is not passed on until the setter is called.
        /// </summary>
        public double CellTemperatureTooLow
        {
            get
            {
                return this._cellTemperatureTooLow;
            }
            set
            {
                this._cellTemperatureTooLow = value;
                this.theCellTemperatureManager.CellTemperatureTooLow = _cellTemperatureTooLow;
            }
        }
        double _cellTemperatureTooHigh = 38.4;
        public double CellTemperatureTooHigh
        {
            get
            {
                return this._cellTemperatureTooHigh;
            }
            set
            {
                this._cellTemperatureTooHigh = value;
                this.theCellTemperatureManager.CellTemperatureTooHigh = _cellTemperatureTooHigh;
            }
        }
        /// <summary>
        /// Added to every reading in MeasureCellTemperature.
        /// </summary>
        public double CellTemperatureOffset = -0.25;
        /// <summary>
        /// Wraps a static on PatientXMLDataHandler, so the value is shared beyond this instance.
        /// </summary>
        public bool DataStructureHidden
        {
            get
            {
                return PatientXMLDataHandler.DataStructureHidden;
            }
            set
            {
                PatientXMLDataHandler.DataStructureHidden = value;
            }
        }
        #endregion
        #region Constructor and Initialization
        private Machine()
        {
        }
        #endregion
        #region Methods from IDevice
        internal string SerialNo
        {
            get
            {
                return theDBController.GetMachineSerialNo();
            }
            // Exceptions from the store are caught and discarded, so callers get no sign that a
            // write failed.
            set
            {
                try
                {
                    theDBController.SetMachineSerialNo(value);
                }
                catch { }
            }
        }
        internal void GetVersion()
        {
            theGeneralManager.GetVersion();
        }
        public bool ShowAirGapIssues = false;
        public bool ProcessAirGapIssues = false;
        /// <summary>
        /// Uses one retry, which means two attempts, and throws HardwareException if both fail.
        /// </summary>
        internal string DoGetVersion()
        {
            Commands.GetVersionCommand aCommand;
            aCommand = new Commands.GetVersionCommand();
            HardwareCommandResult theHardwarecommandResult = HardwareCommandResult.All_OK;
            MachineController.GetUniqueInstance().RunCommand(aCommand, 1, ref theHardwarecommandResult);
            return aCommand.HardwareVersionString;
        }
        /// <summary>
        /// These four readers ask the detector chosen by Hardware, which has to be set first.
        /// </summary>
        internal uint GetVialSensors()
        {
            return this.theVialDetector.VialsBinary;
        }
        internal bool GetVialSensor(int vialNo)
        {
            return this.theVialDetector.VialPresent(vialNo);
        }
        internal uint GetBottleSensors()
        {
            return this.theVialDetector.BottlesBinary;
        }
        internal bool GetBottleSensor(int bottleNo)
        {
            return this.theVialDetector.BottlePresent(bottleNo);
        }
        /// <summary>
        /// Combining a pattern with UInt32.MaxValue by XOR gives its complement, which is used to
        /// clear bits. Overriding the door, wash-empty and waste-full sensors forces their bit to
        /// 0, and releasing them sets the value bit to 1. The two bottle-present sensors do the
        /// opposite: overriding forces 1 and releasing clears the bit.
        /// </summary>
        internal void OverrideSensor(ViewLibrary.Enumerations.SensorEnum theSensor, bool doOverride)
        {
            switch (theSensor)
            {
                case ViewLibrary.Enumerations.SensorEnum.Wash_Waste_Door:
                    if (doOverride)
                    {
                        this.BinarySensorToModifyPattern |=
                            AdapterLibrary.Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN;
                        this.BinarySensorValuePattern &=
                            AdapterLibrary.Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN
                            ^
                            UInt32.MaxValue;
                    }
                    else
                    {
                        this.BinarySensorToModifyPattern &=
                            AdapterLibrary.Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN
                            ^
                            UInt32.MaxValue;
                        this.BinarySensorValuePattern |=
                            AdapterLibrary.Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN;
                    }
                    break;
                case ViewLibrary.Enumerations.SensorEnum.Wash_empty:
                    if (doOverride)
                    {
                        this.BinarySensorToModifyPattern |=
                            AdapterLibrary.Parameters.WASH_EMPTY_PATTERN;
                        this.BinarySensorValuePattern &=
                            AdapterLibrary.Parameters.WASH_EMPTY_PATTERN
                            ^
                            UInt32.MaxValue;
                    }
                    else
                    {
                        this.BinarySensorToModifyPattern &=
                            AdapterLibrary.Parameters.WASH_EMPTY_PATTERN
                            ^
                            UInt32.MaxValue;
                        this.BinarySensorValuePattern |=
                            AdapterLibrary.Parameters.WASH_EMPTY_PATTERN;
                    }
                    break;
                case ViewLibrary.Enumerations.SensorEnum.WasteBottlePresent:
                    if (doOverride)
                    {
                        this.BinarySensorToModifyPattern |=
                            AdapterLibrary.Parameters.WASTE_BOTTLE_PATTERN;
                        this.BinarySensorValuePattern |=
                            AdapterLibrary.Parameters.WASTE_BOTTLE_PATTERN;
                    }
                    else
                    {
                        this.BinarySensorToModifyPattern &=
                            AdapterLibrary.Parameters.WASTE_BOTTLE_PATTERN
                            ^
                            UInt32.MaxValue;
                        this.BinarySensorValuePattern &=
                            AdapterLibrary.Parameters.WASTE_BOTTLE_PATTERN
                            ^
                            UInt32.MaxValue;
                    }
                    break;
                case ViewLibrary.Enumerations.SensorEnum.WasteFull:
                    if (doOverride)
                    {
                        this.BinarySensorToModifyPattern |=
                            AdapterLibrary.Parameters.WASTE_FULL_PATTERN;
                        this.BinarySensorValuePattern &=
                            AdapterLibrary.Parameters.WASTE_FULL_PATTERN
                            ^
                            UInt32.MaxValue;
                    }
                    else
                    {
                        this.BinarySensorToModifyPattern &=
                            AdapterLibrary.Parameters.WASTE_FULL_PATTERN
                            ^
                            UInt32.MaxValue;
                        this.BinarySensorValuePattern |=
                            AdapterLibrary.Parameters.WASTE_FULL_PATTERN;
                    }
                    break;
                case ViewLibrary.Enumerations.SensorEnum.WashBottlePresent:
                    if (doOverride)
                    {
                        this.BinarySensorToModifyPattern |=
                            AdapterLibrary.Parameters.WASH_BOTTLE_PATTERN;
                        this.BinarySensorValuePattern |=
                            AdapterLibrary.Parameters.WASH_BOTTLE_PATTERN;
                    }
                    else
                    {
                        this.BinarySensorToModifyPattern &=
                            AdapterLibrary.Parameters.WASH_BOTTLE_PATTERN
                            ^
                            UInt32.MaxValue;
                        this.BinarySensorValuePattern &=
                            AdapterLibrary.Parameters.WASH_BOTTLE_PATTERN
                            ^
                            UInt32.MaxValue;
                    }
                    break;
            }
        }
        /// <summary>
        /// Reports only whether an override is active, not the value it forces. Sensors not listed
        /// here return false.
        /// </summary>
        internal bool GetOverriddenSensor(ViewLibrary.Enumerations.SensorEnum theSensor)
        {
            switch (theSensor)
            {
                case ViewLibrary.Enumerations.SensorEnum.Wash_Waste_Door:
                    return ((this.BinarySensorToModifyPattern &
                         AdapterLibrary.Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN
                         ) != 0);
                case ViewLibrary.Enumerations.SensorEnum.Wash_empty:
                    return ((this.BinarySensorToModifyPattern &
                         AdapterLibrary.Parameters.WASH_EMPTY_PATTERN
                         ) != 0);
                case ViewLibrary.Enumerations.SensorEnum.WasteBottlePresent:
                    return ((this.BinarySensorToModifyPattern &
                         AdapterLibrary.Parameters.WASTE_BOTTLE_PATTERN
                         ) != 0);
                case ViewLibrary.Enumerations.SensorEnum.WasteFull:
                    return ((this.BinarySensorToModifyPattern &
                         AdapterLibrary.Parameters.WASTE_FULL_PATTERN
                         ) != 0);
                case ViewLibrary.Enumerations.SensorEnum.WashBottlePresent:
                    return ((this.BinarySensorToModifyPattern &
                         AdapterLibrary.Parameters.WASH_BOTTLE_PATTERN
                         ) != 0);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Bits from hardware pass through where no override is set, and overridden bits come from
        /// the value pattern. Example: hardware 1010, modify 0011, value 0001 gives (1010 &amp;
        /// 1100) | (0001 &amp; 0011) = 1001.
        /// </summary>
        internal uint GetSensors()
        {
            Commands.GetBinaryInCommand aCommand;
            aCommand = new Commands.GetBinaryInCommand();
            HardwareCommandResult theHardwarecommandResult = HardwareCommandResult.All_OK;
            // The instance lock serializes this hardware read with the other code that locks on
            // the Machine.
            lock (this)
            {
                this.theMachineController.RunCommand(aCommand, 1, ref theHardwarecommandResult);
            }
            return ((aCommand.ValuePattern & (this.BinarySensorToModifyPattern ^ UInt32.MaxValue)) |
                    (this.BinarySensorValuePattern & this.BinarySensorToModifyPattern));
        }
        /// <summary>
        /// True if any bit of pattern is set in the merged sensor word, so overrides apply here
        /// too.
        /// </summary>
        internal bool GetSensor(uint pattern)
        {
            return ((this.GetSensors() & pattern) != 0);
        }
        internal void Restart()
        {
            CoreLoader.GetUniqueInstance().RebuildAndStartOver();
        }
        internal void ResetComputer()
        {
            Commands.ResetCommand aCommand;
            aCommand = new Commands.ResetCommand();
            HardwareCommandResult theHardwarecommandResult = HardwareCommandResult.All_OK;
            this.theMachineController.RunCommand(aCommand, 1, ref theHardwarecommandResult);
        }
        internal void SetUseSimulatorAdapter(bool useSimulatorAdapter)
        {
            // Writes to the machine row for the current serial number, which is itself read from
            // the database.
            this.theDBController.UpdateMachine(
                SerialNo,
                "SimulatorAdapter",
                SqlDbType.Bit,
                useSimulatorAdapter
                );
        }
        /// <summary>
        /// For the newer boards, a detector reading of 253 becomes 25.3. The old board reads the
        /// chassis sensor through the A/D converter and divides by 10 in the same way. Any other
        /// hardware value changes nothing and returns recovered_but_OK.
        /// </summary>
        internal HardwareCommandResult MeasureTemperature()
        {
            switch (this.Hardware)
            {
                case ISCUSHardwareVersion.hwvFORSCUS:
                case ISCUSHardwareVersion.hwvNewISCUS:
                    this.ChassisTemperature = ((double)this.theVialDetector.Temperature) / 10.0;
                    return HardwareCommandResult.All_OK;
                case ISCUSHardwareVersion.hwvOldISCUS:
                    uint measurement = 0;
                    HardwareCommandResult retval = this.theADConverter.MeasureSingle(
                        Commands.MeasurementSource.chassis_temperature_sensor,
                        ref measurement,
                        100);
                    this.ChassisTemperature = ((double)measurement) / 10.0;
                    return retval;
                default:
                    return HardwareCommandResult.recovered_but_OK;
            }
        }
        internal HardwareCommandResult MeasureCellTemperature()
        {
            switch (this.Hardware)
            {
                case ISCUSHardwareVersion.hwvFORSCUS:
                case ISCUSHardwareVersion.hwvNewISCUS:
                    uint measurement = 0;
                    HardwareCommandResult retval = this.theADConverter.MeasureSingle(
                        Commands.MeasurementSource.chassis_temperature_sensor,
                        ref measurement,
                        100);
                    // Example: a reading of 3725 gives 37.25 plus the default offset of -0.25,
                    // which is 37.0.
                    this.MeasurementCellTemperature = (((double)measurement) / 100.0) + this.CellTemperatureOffset;
                    return retval;
                case ISCUSHardwareVersion.hwvOldISCUS:
                    // The old hardware has no cell reading, so the value is set to 0.
                    this.MeasurementCellTemperature = 0;
                    return HardwareCommandResult.All_OK;
                default:
                    return HardwareCommandResult.recovered_but_OK;
            }
        }
        public void AppendActivityInfo()
        {
            TimeSpan theUptime;
            try
            {
                // Any failure while reading uptime falls back to zero, and zero uptime leaves out
                // the hours column.
                theUptime = new TimeSpan(Convert.ToInt64(TotalUptime.Ticks.ToString()));
            }
            catch
            {
                theUptime = new TimeSpan(0L);
            }
            string totalStartups = theDBController.GetMachineParameter("TotalStartups");
            string analysisCycles = theDBController.GetMachineParameter("UptimeAnalysisCycles");
            string rinseCycles = theDBController.GetMachineParameter("UptimeRinseCycles");
            string cleaningRacks = theDBController.GetMachineParameter("UptimeCleaningRacks");
            string theLine = "";
            // Each column is added only if its parameter exists, so missing values shift later
            // columns left. If TotalStartups is missing, the timestamp is left out too. Example:
            // 12, 340, 55 and 3 with 100.6 h give timestamp\t12\t340\t55\t3\t101.
            if (totalStartups != null)
            {
                theLine = String.Format("{0}\t{1}", DateTime.Now.ToString("yyMMdd hhmm"), totalStartups);
            }
            if (analysisCycles != null)
            {
                theLine += String.Format("\t{0}", analysisCycles);
            }
            if (rinseCycles != null)
            {
                theLine += String.Format("\t{0}", rinseCycles);
            }
            if (cleaningRacks != null)
            {
                theLine += String.Format("\t{0}", cleaningRacks);
            }
            if (theUptime > new TimeSpan(0L))
            {
                theLine += String.Format("\t{0:F0}", theUptime.TotalHours);
            }
            LogMaster.AppendLog(LogMaster.ActivityLogFileName, theLine);
        }
        #endregion
        #region Methods from BusinessObject


        /// <summary>
        /// Order matters: data and lots come first, then the singletons, and theErrorHandler is
        /// assigned before the initialize command because a failure reports through it. Each call
        /// adds one more subscription to OnCellNeedsWash.
        /// </summary>
        internal void Build()
        {
            // First build the data structure
            this.theDataHandler.Build();
            this.BuildLots();
            // Now build the managers
            this.theAnalysisManager = Scheduling.AnalysisManager.GetUniqueInstance();
            this.theCalibrationManager = Scheduling.CalibrationManager.GetUniqueInstance();
            this.theGeneralManager = Scheduling.GeneralManager.GetUniqueInstance();
            this.theMrMuscle = Scheduling.MrMuscle.GetUniqueInstance();
            this.theProductionManager = Scheduling.ProductionManager.GetUniqueInstance();
            this.theQCManager = Scheduling.QCManager.GetUniqueInstance();
            this.theRackManager = Scheduling.RackManager.GetUniqueInstance();
            this.theTemperatureManager = Scheduling.TemperatureManager.GetUniqueInstance();
            this.theCellTemperatureManager = Scheduling.CellTemperatureManager.GetUniqueInstance();
            this.theScheduler = Scheduling.Scheduler.GetUniqueInstance();
            this.theMachineController = MachineController.GetUniqueInstance();
            this.theDBController = DBController.GetUniqueInstance();
            this.theErrorHandler = ViewLibrary.ErrorHandler.GetUniqueInstance();
            this.theCannula = Cannula.GetUniqueInstance();
            this.thePipettingPump = PipettingPump.GetUniqueInstance();
            this.theRinsePump = RinsePump.GetUniqueInstance();
            this.theWashVirtualDevice = WashVirtualDevice.GetUniqueInstance();
            this.measurementDevice.theCell.OnCellNeedsWash +=
                new CellNeedsWashDelegate(
                theMrMuscle.CellNeedsWash
                );
            uint reagentMixPosition = 0;
            uint reagentAnalysisPosition = 0;
            uint reagentLoadPosition = 0;
            uint vialAnalysisPosition = 0;
            uint vialLoadPosition = 0;
            uint vialLockPosition = 0;
            Commands.InitializeCommand aCommand;
            // When the database returns rack holder positions, the rack-stepper variant carries
            // all six of them. Otherwise the plain initialize command is sent.
            if (theDBController.GetRackHolderPositions(
                out reagentMixPosition,
                out reagentAnalysisPosition,
                out reagentLoadPosition,
                out vialAnalysisPosition,
                out vialLoadPosition,
                out vialLockPosition))
            {
                aCommand = new Commands.InitializeCommandRackStepper();
                (aCommand as Commands.InitializeCommandRackStepper).reagentMixPosition = reagentMixPosition;
                (aCommand as Commands.InitializeCommandRackStepper).reagentAnalysisPosition = reagentAnalysisPosition;
                (aCommand as Commands.InitializeCommandRackStepper).reagentLoadPosition = reagentLoadPosition;
                (aCommand as Commands.InitializeCommandRackStepper).vialAnalysisPosition = vialAnalysisPosition;
                (aCommand as Commands.InitializeCommandRackStepper).vialLoadPosition = vialLoadPosition;
                (aCommand as Commands.InitializeCommandRackStepper).vialLockPosition = vialLockPosition;
            }
            else
            {
                aCommand = new Commands.InitializeCommand();
            }
            HardwareCommandResult res = HardwareCommandResult.All_OK;

            // Zero retries means one attempt. A failure files an error report and throws
            // HardwareException out of Build.
            MachineController.GetUniqueInstance().RunCommand(
                aCommand, 0,ref res); 
        }

        /// <summary>
        /// Gives eight lot fields an empty lot and an expiry one month from now. CalibratorB is not
        /// assigned here.
        /// </summary>
        void BuildLots()
        {
            ControlSamples = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
            ReagentKit = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
            ReagentGlutamate = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
            ReagentGlucose = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
            ReagentLactate = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
            ReagentPyruvate = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
            ReagentGlycerol = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
            CalibratorA = new LotAndExpireDate("", DateTime.Now.AddMonths(1));
        }
        /// <summary>
        /// Accepts the bare name or the name with a "Reagent" suffix, compared case-sensitively.
        /// Unknown codes and null return an empty string.
        /// </summary>
        public string GetLotForReagent(string ReagentCode)
        {
            switch (ReagentCode)
            {
                case "Glucose":
                case "GlucoseReagent":
                    return this.ReagentGlucose.Lot;
                case "Lactate":
                case "LactateReagent":
                    return this.ReagentLactate.Lot;
                case "Pyruvate":
                case "PyruvateReagent":
                    return this.ReagentPyruvate.Lot;
                case "Glycerol":
                case "GlycerolReagent":
                    return this.ReagentGlycerol.Lot;
                case "Glutamate":
                case "GlutamateReagent":
                    return this.ReagentGlutamate.Lot;
                default:
                    return "";
            }
        }
        /// <summary>
        /// Creates the instance on the first call and returns the same one after that.
        /// </summary>
        internal static Machine GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new Machine();
            }
            return uniqueInstance;
        }
        #endregion
    }
}
