/*
 * Models the measurement device as three parts that are created once per instance and reached
 * through read-only properties: a cell, a light source and a detector. The cell tracks whether it
 * needs washing. It turns dirty once too long has passed since the last wash, signals its
 * subscribers through OnCellNeedsWash, and reports when a warm-up time since its construction has
 * elapsed. The light source sends a wavelength command to the machine controller only when the
 * wavelength changes, and counts a fixed warm-up from that moment. The detector configures and
 * reads measurements through the shared MachineController and returns the command result to the
 * caller.
 */
using System;

using MILEDEX.CoreLibrary;
using MILEDEX.Commands;

namespace MILEDEX.DeviceProxies
{
    class MeasurementDevice : DeviceProxy
    {
        internal LightSource theLightSource { get { return _lightSource; } }
        internal Cell theCell { get { return _cell; } }
        internal Detector theDetector { get { return _detector; } }

        private LightSource _lightSource = new LightSource();
        private Cell _cell = new Cell();
        private Detector _detector = new Detector();

        public MeasurementDevice()
        {
        }

        internal class Cell
        {
            #region Cell Events

            internal event CellNeedsWashDelegate OnCellNeedsWash;
            /// <summary>
            /// Raises OnCellNeedsWash only when at least one handler is attached; with none
            /// attached, the request goes nowhere.
            /// </summary>
            private void SendRequestToWash()
            {
                if (OnCellNeedsWash != null)
                {
                    OnCellNeedsWash();
                }
            }

            #endregion

            internal uint CenterVolume;//100µl in TSH-TSH-measurements, each register on each measurement channel
            internal uint AirGapVolume;//controller
            internal uint CurrentAirVolume;//controller

            internal System.DateTime LastWashTime;
            internal TimeSpan ForceWashLimit = new TimeSpan(0, 2, 0);//2 Min

            /// <summary>
            /// Starts true, so a new cell counts as dirty until something sets IsDirty to false.
            /// </summary>
            private bool	_isDirty = true;
            /// <summary>
            /// Returns the stored flag without the time check that IsDirty does and without raising
            /// any event.
            /// </summary>
            internal bool IsActuallyDirty()
            {
                return _isDirty;
            }
            /// <summary>
            /// Reading this property has side effects: when the cell is clean and more than
            /// ForceWashLimit has passed since LastWashTime, it raises the wash request and turns
            /// dirty. For example, with a wash at 10:00 and the 2-minute limit, a read at 10:03
            /// flips it to dirty. Setting true raises the request every time, even if the cell is
            /// already dirty; setting false raises nothing.
            /// </summary>
            internal bool IsDirty
            {
                get
                {
                    if (!_isDirty)
                    {
                        TimeSpan difference = DateTime.Now.Subtract(this.LastWashTime);
                        if (difference > this.ForceWashLimit)
                        {
                            SendRequestToWash();
                            _isDirty = true;
                        }
                    }
                    return _isDirty;
                }
                set
                {
                    _isDirty = value;
                    if (_isDirty)
                    {
                        SendRequestToWash();
                    }
                }
            }

            internal System.DateTime startupTime = System.DateTime.Now;
            internal TimeSpan MinimumTimeBeforeStableTemperature = new TimeSpan(0, 10, 0);

            internal bool TemperatureReached()
            {
                // If the clock now reads earlier than startupTime, the start is moved to now,
                // which restarts the ten-minute wait instead of waiting for the clock to catch up.
                if (DateTime.Now < startupTime)
                    startupTime = DateTime.Now;
                return (DateTime.Now.Subtract(startupTime) >= MinimumTimeBeforeStableTemperature);
            }
        }

        internal class LightSource
        {
            private const int WAIT_TIME_IN_SEC_AFTER_IGNITION_UV = 30;
            private const int WAIT_TIME_IN_SEC_AFTER_IGNITION_VIS = 30;
            private const int WAIT_TIME_IN_SEC_AFTER_IGNITION_BLACK = 30;

            private WavelengthNames fActiveWavelength;
            internal WavelengthNames ActiveWavelength
            {
                get
                {
                    return	fActiveWavelength;
                }
                set
                {
                    HardwareCommandResult result = HardwareCommandResult.All_OK;

                    // Only a real change sends the command and restarts the warm-up; assigning the
                    // current wavelength does nothing.
                    if (fActiveWavelength != value)
                    {
                        SetWavelengthCommand command = new SetWavelengthCommand();
                        command.theWavelength = value;                        
                        MachineController.GetUniqueInstance().RunCommand(command, 1, ref result);
                        this.fActiveWavelength = value;
                        this.ledIgnition = System.DateTime.Now;
                    }
                }
            }

            /// <summary>
            /// MinValue makes the LED count as ready until the first wavelength change.
            /// </summary>
            private System.DateTime ledIgnition = DateTime.MinValue;
            internal bool LedIsReady()
            {
                // Every wavelength, including ones the switch does not list, waits 30 seconds.
                // Readiness needs strictly more than that since ignition, and a clock set back
                // clamps ignition to now.
                int wait = WAIT_TIME_IN_SEC_AFTER_IGNITION_UV;
                switch (this.fActiveWavelength)
                {
                    case WavelengthNames.WavelengthUV:			 wait = WAIT_TIME_IN_SEC_AFTER_IGNITION_UV;    break;
                    case WavelengthNames.WavelengthVIS:			 wait = WAIT_TIME_IN_SEC_AFTER_IGNITION_VIS;    break;
                }
                if (this.ledIgnition > DateTime.Now)
                {
                    this.ledIgnition = DateTime.Now;
                }
                return this.ledIgnition.AddSeconds(wait) < DateTime.Now;
            }

            /// <summary>
            /// Blocks the calling thread with no timeout, polling once per second.
            /// </summary>
            internal void WaitUntilLedReady()
            {
                while (!LedIsReady())
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        internal class Detector
        {
            internal UInt32 OffsetUV;
            internal UInt32 OffsetVIS;

            private System.DateTime fReactionStartTime;
            internal System.DateTime ReactionStartTime
            {
                get { return this.fReactionStartTime; }
                set { this.fReactionStartTime = value; }
            }


            internal HardwareCommandResult InitiateMeasurement(uint aTimeSlot)
            {
                ConfigMeasureCommand command = new ConfigMeasureCommand();
                command.aMeasurementSource = MeasurementSource.detector_signal_sensor; //E.g. all measurements of the MD, including offset
                command.TimeSlot = aTimeSlot;
                HardwareCommandResult result = HardwareCommandResult.All_OK;
                theMachineController.RunCommand(command, 1, ref result);
                return result;
            }

            /// <summary>
            /// Passes 1 as RunCommand's second argument for fewer than two readings and 0 for two
            /// or more; the out arrays are whatever the command holds after it has run.
            /// </summary>
            internal HardwareCommandResult Measure(uint nrOfReadings, out UInt32[] values, out UInt32[] times)
            {
                GetMeasurementCommand command = new GetMeasurementCommand();
                command.NoOfReadings = nrOfReadings;//all channels as one measurement
                HardwareCommandResult result = HardwareCommandResult.All_OK;
                uint mirrorMeasurements = (nrOfReadings < 2 ? 1u : 0u);
                theMachineController.RunCommand(command, mirrorMeasurements, ref result);
                values = command.Values;
                times = command.Times;
                return result;
            }

            #region private stuff
            private MachineController theMachineController = MachineController.GetUniqueInstance();
            #endregion private stuff
        }
    }
}
