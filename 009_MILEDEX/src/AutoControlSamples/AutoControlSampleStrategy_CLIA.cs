using System;
using System.Collections.Generic;
using MILEDEX.OSAccess;
using MILEDEX.Chemistry;
using MILEDEX.SeriesBase;
using MILEDEX.CoreLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Common;

namespace MILEDEX.AutoControlSamples
{
    /// <summary>
    /// A strategy that calculates if an autocontrol is required,
    /// based on the times that specific samples have been taken.
    /// </summary>
    internal class AutoControlSampleStrategy_CLIA: AbstractAutoControlSampleStrategy
    {
        /// <summary>
        /// Per analyte and control sample bookkeeping. TimeStamp is when the control was last
        /// scheduled; DateTime.MinValue means it is due now. Approved is read by
        /// GetAutoControlsApproval.
        /// </summary>
        private class TestTimeContainer
        {
            public AutoControlSample theAutoControlSample;
            public DateTime TimeStamp;
            public DateTime TimeStampAutoControl;
            public Analyte theAnalyte;
            public bool Approved;
            /// <summary>
            /// Starts at 1, so a failed control can be forced to repeat once through
            /// RepeatAutoControlsNow until a reset or a RunAutoControlsNow call restores it.
            /// </summary>
            public int remainingRepetitionAttempts = 1;

            public TestTimeContainer(AutoControlSample anAutoControlSample, Analyte anAnalyte, DateTime aTimeStamp)
            {
                this.theAutoControlSample = anAutoControlSample;
                this.TimeStamp = aTimeStamp;
                this.theAnalyte = anAnalyte;
            }
        }

        private TimeSpan _testInterval;
        /// <summary>
        /// One entry per (control sample, analyte) pair. Entries are added by ShallRunControl and
        /// AutoControlScheduled. Every access takes a lock on this list.
        /// </summary>
        private List<TestTimeContainer> lastTests = new List<TestTimeContainer>();

        internal AutoControlSampleStrategy_CLIA(TimeSpan testInterval)
        {
            _testInterval = testInterval;
        }

        /// <summary>
        /// Removes an autocontrol from the list of availible autocontrol samples.
        /// </summary>
        /// <param name="autoCtrlSample"></param>
        internal override void RemoveAutocontrol(AutoControlSample autoCtrlSample)
        {
            lock (lastTests)
            {
                // Walks backwards so RemoveAt does not skip the element that slides into the freed
                // index.
                for (int i = lastTests.Count - 1; i >= 0; i--)
                {
                    TestTimeContainer t = lastTests[i];

                    if (t.theAutoControlSample.Equals(autoCtrlSample))
                    {
                        lastTests.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// This method is called from a time server, whenever it detects a change in 
        /// time. This could happen on an automatic daylight saving time switch,
        /// but also when the user changes system's time manually.
        /// </summary>
        /// <param name="newTimeMinusOldTime">New time minus old time.</param>
        internal override void TimeChanged(TimeSpan newTimeMinusOldTime)
        {
            lock (lastTests)
            {
                foreach (TestTimeContainer t in lastTests)
                {
                    // MinValue is the "run now" marker. Shifting it would turn it into a real
                    // time, and a negative shift would throw.
                    if (t.TimeStamp != DateTime.MinValue)
                    {
                        // Shifting by the clock jump keeps the elapsed time since scheduling. For
                        // example, if the clock is set back one hour, every stamp also moves back
                        // one hour.
                        t.TimeStamp = t.TimeStamp.Add(newTimeMinusOldTime);
                    }

                    if (t.TimeStampAutoControl != DateTime.MinValue)
                    {
                        t.TimeStampAutoControl = t.TimeStampAutoControl.Add(newTimeMinusOldTime);
                    }
                }
            }
        }
        /// <summary>
        /// Tells if the specified autocontrols shall be carried run now
        /// </summary>
        /// <param name="aCntrlSample"></param>
        /// <returns></returns>
        internal override bool ShallRunControl(AutoControlSample aCntrlSample, Analyte theAnalyte)
        {
            lock (lastTests)
            {
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAutoControlSample.Equals(aCntrlSample) &&
                        t.theAnalyte.Equals(theAnalyte))
                    {
                        // If the test interval is long enough, check with the system clock.
                        // This should be true under normal conditions and most testing 
                        // scenarios.
                        if (_testInterval > TimeSpan.FromMinutes(10))
                        {
                            // Due once the interval has passed since scheduling. With a 4 h
                            // interval and TimeStamp at 08:00, this turns true at 12:00. MinValue
                            // is always due.
                            return (DateTime.Now.Subtract(_testInterval) >= t.TimeStamp);
                        }
                        else
                        {
                            // At 10 minutes or less, only the MinValue marker set by a reset or
                            // force call makes a control due.
                            if (t.TimeStamp.Equals(DateTime.MinValue))
                                return true;

                            // If intervals are very short, don't use the system clock, 
                            // only zero out autocontrol intervals to force running
                            // autocontrols.
                            return false;
                        }
                    }
                }

                // If we've never seen this test before, we can 
                // let it go on its way.
                lastTests.Add(new TestTimeContainer(aCntrlSample, theAnalyte, DateTime.MinValue));
                // An unseen pair is recorded as due and reported as due, so a new control always
                // runs first.
                return true;
            }
        }

        /// <summary>
        /// Checks if a response of a requested autocontrol was ok or not
        /// </summary>
        /// <param name="aCalibratorType"></param>
        /// <param name="theAnalyte"></param>
        /// <param name="attemptNo"></param>
        /// <param name="measurementStatus"></param>
        /// <param name="measuredConc"></param>
        /// <returns></returns>
        internal override AutoControlResultEnum CheckAutoControlResponse(CalibratorType aCalibratorType, Analyte theAnalyte,
            uint attemptNo, SampleStatusCode measurementStatus, double measuredConc)
        {
            // The hard limits come from the calibrator constraint for the analyte's first reagent
            // type. They are checked before the user levels and are used in every log line below.
            ReagentType rt = ReagentType.GetFirstReagentTypeFromAnalyte(theAnalyte);
            CalibratorResponseConstraint crc = aCalibratorType.GetCalibratorResponseConstraintFromReagentType(rt, rt.theLinearityInterval);

            //
            // If there was any measurement issue, fail the auto-control
            // no matter what
            if (measurementStatus != SampleStatusCode.measurement_OK)
            {
                return AutoControlResultEnum.FailedCode;
            }

            //
            // First, does the result fall outside the response constraints?
            if (crc.Max < measuredConc)
            {
                LogMaster.AddToLog(LogMaster.Filter_AutoControl, String.Format("Auto-control for {0} HIGH - FAILED, {1} not within limits ({2} - {3})",
                    theAnalyte.Code, measuredConc, crc.Min, crc.Max));
                return AutoControlResultEnum.ResultTooHigh;
            }
            // Equal to Min or Max counts as inside the limits.
            if (measuredConc < crc.Min)
            {
                LogMaster.AddToLog(LogMaster.Filter_AutoControl, String.Format("Auto-control for {0} LOW - FAILED, {1} not within limits ({2} - {3})",
                    theAnalyte.Code, measuredConc, crc.Min, crc.Max));
                return AutoControlResultEnum.ResultTooLow;
            }

            //
            // Check against control levels set by the user
            CLIA.UpdateControlLevels();
            //
            // Adjust glucose results when the user's glucose unit is mg/dL
            double AUTOCONTROL_UNIT_ADJ = 1.0;
            // Only glucose in mg/dL is scaled. For example, 5.0 mmol/L becomes 90.1 mg/dL before
            // it is compared with the user levels. All other analytes are compared as measured.
            if ((CLIA.GlucoseUnit == GlucoseUnitEnum.mg_dL) && (theAnalyte.Code == "Glucose"))
                AUTOCONTROL_UNIT_ADJ = 18.02;   // convert mmol/L to mg/dL

            bool result = false;
            // Any calibrator code other than High or Low, including AutoControlMedium, is checked
            // against the Normal levels.
            switch (aCalibratorType.Code)
            {
                case "AutoControlHigh":
                    // An analyte code not listed here leaves result false, so the control fails.
                    if (theAnalyte.Code == "Glucose")
                        result = CLIA.controlLevels.Elevated.GlucoseControlStatusOK(measuredConc * AUTOCONTROL_UNIT_ADJ);
                    else if (theAnalyte.Code == "Lactate")
                        result = CLIA.controlLevels.Elevated.LactateControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Pyruvate")
                        result = CLIA.controlLevels.Elevated.PyruvateControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Glycerol")
                        result = CLIA.controlLevels.Elevated.GlycerolControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Glutamate")
                        result = CLIA.controlLevels.Elevated.GlutamateControlStatusOK(measuredConc);
                    break;

                case "AutoControlLow":
                    if (theAnalyte.Code == "Glucose")
                        result = CLIA.controlLevels.Low.GlucoseControlStatusOK(measuredConc * AUTOCONTROL_UNIT_ADJ);
                    else if (theAnalyte.Code == "Lactate")
                        result = CLIA.controlLevels.Low.LactateControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Pyruvate")
                        result = CLIA.controlLevels.Low.PyruvateControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Glycerol")
                        result = CLIA.controlLevels.Low.GlycerolControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Glutamate")
                        result = CLIA.controlLevels.Low.GlutamateControlStatusOK(measuredConc);
                    break;

                default:
                    if (theAnalyte.Code == "Glucose")
                        result = CLIA.controlLevels.Normal.GlucoseControlStatusOK(measuredConc * AUTOCONTROL_UNIT_ADJ);
                    else if (theAnalyte.Code == "Lactate")
                        result = CLIA.controlLevels.Normal.LactateControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Pyruvate")
                        result = CLIA.controlLevels.Normal.PyruvateControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Glycerol")
                        result = CLIA.controlLevels.Normal.GlycerolControlStatusOK(measuredConc);
                    else if (theAnalyte.Code == "Glutamate")
                        result = CLIA.controlLevels.Normal.GlutamateControlStatusOK(measuredConc);
                    break;
            }

            if (result)
            {
                // The log shows the raw value and the hard limits, not the user levels that
                // decided the result.
                LogMaster.AddToLog(LogMaster.Filter_AutoControl, String.Format("Auto-control for {0} was successful, {1} within limits ({2} - {3})",
                    theAnalyte.Code, measuredConc, crc.Min, crc.Max));
                return AutoControlResultEnum.ResultOK;
            }
            else
            {
                LogMaster.AddToLog(LogMaster.Filter_AutoControl, String.Format("Auto-control for {0} FAILED, {1} not within limits ({2} - {3})",
                    theAnalyte.Code, measuredConc, crc.Min, crc.Max));
                return AutoControlResultEnum.FailedCode;
            }
        }

        /// <summary>
        /// Notifies the strategy that the given autocontrol sample 
        /// was scheduled for the given analyte at the current time
        /// </summary>
        /// <param name="acs">
        /// Scheduled autocontrol sample
        /// </param>
        /// <param name="theAnalyte">
        /// The concerned analyte
        /// </param>
        internal override void AutoControlScheduled(AutoControlSample acs, Analyte theAnalyte)
        {
            // Sampled before taking the lock, so waiting for the lock does not push the timestamp
            // later.
            DateTime d = DateTime.Now;
            lock (lastTests)
            {
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAutoControlSample.Equals(acs) &&
                        t.theAnalyte.Equals(theAnalyte))
                    {
                        // Only TimeStamp is updated. TimeStampAutoControl and the repeat allowance
                        // are left unchanged.
                        t.TimeStamp = d;
                        return;
                    }
                }

                lastTests.Add(new TestTimeContainer(acs, theAnalyte, d));
            }
        }

        /// <summary>
        /// Marks the pair as due now and restores its single repeat. An unknown pair is ignored and
        /// no entry is added.
        /// </summary>
        internal override void AutoControlReset(AutoControlSample acs, Analyte theAnalyte)
        {
            lock (lastTests)
            {
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAutoControlSample.Equals(acs) &&
                        t.theAnalyte.Equals(theAnalyte))
                    {
                        t.TimeStamp = DateTime.MinValue;
                        t.remainingRepetitionAttempts = 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Attempts to find a misscheduled autocontrol, and if repetition allowance remains, 
        /// forces the strategy to run it again
        /// </summary>
        /// <param name="theAnalyte">The analyte in question</param>
        /// <param name="level">The level that needs to be repeated</param>
        internal override bool RepeatAutoControlsNow(Analyte theAnalyte, String level)
        {
            // Uses only the first matching entry that still has repeats left. It returns false
            // when the allowance is used up or nothing matches.
            lock (lastTests)
            {
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAnalyte.Equals(theAnalyte) &&
                        t.theAutoControlSample.theCalibratorType.Code.Equals(level) &&
                        t.remainingRepetitionAttempts > 0)
                    {
                        t.TimeStamp = DateTime.MinValue;
                        t.remainingRepetitionAttempts--;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Recalibrates specific autocontrols
        /// </summary>
        internal override void RunAutoControlsNow(Analyte theAnalyte, String level)
        {
            DateTime d = DateTime.Now;
            lock (lastTests)
            {
                // Unlike the repeat, this always forces the matching entries and also restores
                // their repeat allowance.
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAnalyte.Equals(theAnalyte) && t.theAutoControlSample.theCalibratorType.Code.Equals(level))
                    {
                        t.TimeStamp = DateTime.MinValue;
                        t.TimeStampAutoControl = d;
                        t.remainingRepetitionAttempts = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Recalibrates specific autocontrols
        /// </summary>
        /// <param name="theAnalyte"></param>
        internal override void RunAutoControlsNow(Analyte theAnalyte)
        {
            DateTime d = DateTime.Now;
            lock (lastTests)
            {
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAnalyte.Equals(theAnalyte))
                    {
                        t.TimeStamp = DateTime.MinValue;
                        t.TimeStampAutoControl = d;
                        t.remainingRepetitionAttempts = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Recalibrates all controls that are used to calibrate with respect to interval
        /// </summary>
        internal override void RunAutoControlsNow()
        {
            DateTime d = DateTime.Now;
            lock (lastTests)
            {
                // Forces every known pair, whatever its analyte or level, to be due on the next
                // ShallRunControl.
                foreach (TestTimeContainer t in lastTests)
                {
                    t.TimeStamp = DateTime.MinValue;
                    t.TimeStampAutoControl = d;
                    t.remainingRepetitionAttempts = 1;
                }
            }
        }

        /// <summary>
        /// Sets the autocontrol time interval to a new setting
        /// </summary>
        /// <param name="interval">New autocontrol interval</param>
        internal override void SetInterval(TimeSpan interval)
        {
            // Written without the list lock. The next ShallRunControl uses the new value, which
            // can also switch it between clock mode and forced-only mode.
            this._testInterval = interval;
        }

        /// <summary>
        /// Applies to every entry for the analyte and level. No entry is created when none matches.
        /// </summary>
        internal override void SetAutoControlApproval(Analyte theAnalyte, String level, bool approved)
        {
            lock (lastTests)
            {
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAnalyte.Equals(theAnalyte) && t.theAutoControlSample.theCalibratorType.Code.Equals(level))
                    {
                        t.Approved = approved;
                    }
                }
            }
        }

        /// <summary>
        /// The unfiltered values are spelled out: High = Elevated, Medium = Normal. Levels whose
        /// check flag is false are skipped.
        /// </summary>
        internal override bool GetAutoControlsApproval(Analyte theAnalyte, bool checkLowControls, bool checkNormalControls, bool checkElevatedControls)
        {
            int id = 0;
            lock (lastTests)
            {
                id = 0;
                foreach (TestTimeContainer t in lastTests)
                {
                    if (t.theAnalyte.Equals(theAnalyte))
                    {
                        // The count includes skipped levels, so the result is true when all
                        // checked levels are approved and at least one entry exists for the
                        // analyte.
                        id++;
                        if (t.theAutoControlSample.theCalibratorType.Code.Equals("AutoControlLow") && (!checkLowControls))
                            continue;
                        if (t.theAutoControlSample.theCalibratorType.Code.Equals("AutoControlMedium") && (!checkNormalControls))
                            continue;
                        if (t.theAutoControlSample.theCalibratorType.Code.Equals("AutoControlHigh") && (!checkElevatedControls))
                            continue;
                        if (!t.Approved) return false;
                    }
                }
            }
            return id > 0;
        }
    }
}
