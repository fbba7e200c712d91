using MILEDEX.Data;
using System;
using MILEDEX.Common;
using System.Collections.Generic;
using MILEDEX.Exceptions;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.OSAccess;
using MILEDEX.CannulaStop;
using MILEDEX.SeriesBase;
using MILEDEX.Chemistry;
using MILEDEX.CoreLibrary;

namespace MILEDEX.AutoControlSamples

{
    #region MD Ctrl injection


    /// <summary>
    /// Strategy that decides when each auto-control (control sample per analyte) is due, and that
    /// judges a control result against its limits.
    /// </summary>
    internal abstract class AbstractAutoControlSampleStrategy
    {

        protected AbstractAutoControlSampleStrategy()
        {

        }

        /// <summary>
        /// Each time the time is changed we need to update the timestamps.
        /// </summary>
        /// <param name="newTimeMinusOldTime"></param>
        internal abstract void TimeChanged(TimeSpan newTimeMinusOldTime);

        /// <summary>
        /// Returns true when the control for this sample and analyte is due; the first call for an
        /// unknown pair only records it and returns false.
        /// </summary>
        internal abstract bool ShallRunControl(AutoControlSample aCntrlSample, Analyte theAnalyte);

        internal abstract void AutoControlScheduled(AutoControlSample acs, Analyte theAnalyte);

        internal abstract void AutoControlReset(AutoControlSample acs, Analyte theAnalyte);

        internal abstract AutoControlResultEnum CheckAutoControlResponse(CoreLibrary.CalibratorType aCalibratorType, Analyte theAnalyte, uint attemptNo, SampleStatusCode measurementStatus, double measuredConc);

        internal abstract bool RepeatAutoControlsNow(Analyte theAnalyte, string level);

        /// <summary>
        /// Run only the specific autocontrol for the analyte
        /// </summary>
        /// <param name="theAnalyte">Analyte for which the autocontrol will be run</param>
        /// <param name="level">The level for which the autocontrol will be run</param>
        internal abstract void RunAutoControlsNow(Analyte theAnalyte, string level);

        /// <summary>
        /// Run only the autocontrols for the analyte
        /// </summary>
        /// <param name="theAnalyte">Analyte for which the autocontrol will be run</param>
        internal abstract void RunAutoControlsNow(Analyte theAnalyte);


        /// <summary>
        /// Run all autocontrols
        /// </summary>
        internal abstract void RunAutoControlsNow();

        /// <summary>
        /// Sets the internal interval between controls for a sample
        /// </summary>
        /// <param name="interval"></param>
        internal abstract void SetInterval(TimeSpan interval);

        internal abstract void RemoveAutocontrol(AutoControlSample autoCtrlSample);

        internal abstract void SetAutoControlApproval(Analyte theAnalyte, string level, bool approved);

        internal abstract bool GetAutoControlsApproval(Analyte theAnalyte,
            bool checkLowControls, bool checkNormalControls, bool checkElevatedControls);
    }

    /// <summary>
    /// Keeps one TestTimeContainer per auto-control sample and analyte pair in lastTests; every
    /// access takes a lock on that list.
    /// </summary>
    class AutoControlSampleStrategy_Default : AbstractAutoControlSampleStrategy
    {
        internal AutoControlSampleStrategy_Default(TimeSpan testInterval) : base()
        {
            this._testInterval = testInterval;
        }

        /// <summary>
        /// Iterates backwards so RemoveAt does not skip the next entry; removes every entry for the
        /// sample, whatever its analyte.
        /// </summary>
        internal override void RemoveAutocontrol(AutoControlSample autoCtrlSample)
        {
            lock (this.lastTests)
            {
                for (int i = lastTests.Count - 1; i >= 0; i--)
                {
                    TestTimeContainer containerCandidate = lastTests[i];
                    if (containerCandidate.theAutoControlSample.Equals(autoCtrlSample))
                    {
                        lastTests.RemoveAt(i);
                    }
                }
            }
        }


        /// <summary>
        /// Shifts stored timestamps by the clock change so that due times keep the same distance
        /// from now. DateTime.MinValue means "run at once" and is left as is, since adding a
        /// negative span to it would throw.
        /// </summary>
        internal override void TimeChanged(TimeSpan newTimeMinusOldTime)
        {
            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    if (candidate.TimeStamp != DateTime.MinValue)
                    {
                        candidate.TimeStamp = candidate.TimeStamp.Add(newTimeMinusOldTime);
                    }
                    if (candidate.TimeStampAutoControl != DateTime.MinValue)
                    {
                        candidate.TimeStampAutoControl = candidate.TimeStampAutoControl.Add(newTimeMinusOldTime);
                    }
                }
            }
        }

        internal override bool ShallRunControl(AutoControlSample aCntrlSample, Analyte theAnalyte)
        {
            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    if (candidate.theAutoControlSample.Equals(aCntrlSample) && candidate.theAnalyte.Equals(theAnalyte))
                    {
                        // Above ten minutes the control is due once the interval has passed since
                        // the last schedule. With an interval of 10 minutes or less, only a reset
                        // timestamp (MinValue) makes it due, so short intervals never trigger on
                        // time alone.
                        if (_testInterval > TimeSpan.FromMinutes(10))
                        {
                            // Example: interval 2 h, last schedule 08:00; at 10:00 or later now
                            // minus 2 h is at least 08:00, so this returns true.
                            return DateTime.Now.Subtract(_testInterval) >= candidate.TimeStamp;
                        }
                        else
                        {
                            if (candidate.TimeStamp.Equals(DateTime.MinValue))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                // Didn't find it in the memory - add a record.

                lastTests.Add(new TestTimeContainer(aCntrlSample, theAnalyte, DateTime.Now));

                // The new record starts its interval now, so a newly seen control is not run on
                // the first check.
                return false;
            }
        }



        /// <summary>
        /// Only a status of measurement_OK is judged against the limits; any other
        /// status gives CONTROL_UNKNOWN. Values equal to Min or Max count as successful.
        /// </summary>
        internal override AutoControlResultEnum CheckAutoControlResponse(CalibratorType aCalibratorType, Analyte theAnalyte, uint attemptNo, SampleStatusCode measurementStatus, double measuredConc)
        {
            ReagentType rt = ReagentType.GetFirstReagentTypeFromAnalyte(theAnalyte);

            // Limits come from the first reagent type of the analyte and its linearity interval.
            CalibratorResponseConstraint rc = aCalibratorType.GetCalibratorResponseConstraintFromReagentType(rt, rt.theLinearityInterval);

            if (measurementStatus != SampleStatusCode.measurement_OK)
            {
                return AutoControlResultEnum.FailedCode;
            }
            else
            {
                if (rc.Max < measuredConc)
                {
                    LogMaster.AddToLog(LogMaster.Filter_AutoControl, "Auto-control for " + theAnalyte.Code + " HIGH - FAILED, " + measuredConc + " not within limits (" + rc.Min + " - " + rc.Max + ")");
                    return AutoControlResultEnum.ResultTooHigh;
                }
                else
                {
                    if (measuredConc < rc.Min)
                    {
                        LogMaster.AddToLog(LogMaster.Filter_AutoControl, "Auto-control for " + theAnalyte.Code + " LOW - FAILED, " + measuredConc + " not within limits (" + rc.Min + " - " + rc.Max + ")");
                        return AutoControlResultEnum.ResultTooLow;
                    }
                    else
                    {
                        LogMaster.AddToLog(LogMaster.Filter_AutoControl, "Auto-control for " + theAnalyte.Code + " was successful, " + measuredConc + " within limits (" + rc.Min + " - " + rc.Max + ")");
                        return AutoControlResultEnum.ResultOK;
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the interval for this pair at the scheduling time, adding the pair if it is not
        /// yet known.
        /// </summary>
        internal override void AutoControlScheduled(AutoControlSample acs, Analyte theAnalyte)
        {
            DateTime dt = DateTime.Now;

            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    if (candidate.theAutoControlSample.Equals(acs) && candidate.theAnalyte.Equals(theAnalyte))
                    {
                        candidate.TimeStamp = dt;
                        return;
                    }
                }
                lastTests.Add(new TestTimeContainer(acs, theAnalyte, dt));
            }
        }


        /// <summary>
        /// MinValue makes the control due at the next ShallRunControl check when the interval is 10
        /// minutes or less; otherwise it is due by time alone. Does nothing for an unknown pair.
        /// </summary>
        internal override void AutoControlReset(AutoControlSample acs, Analyte theAnalyte)
        {
            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    if (candidate.theAutoControlSample.Equals(acs) && candidate.theAnalyte.Equals(theAnalyte))
                    {
                        candidate.TimeStamp = DateTime.MinValue;
                        candidate.remainingRepetitionAttempts = 1;
                        //setting default attempts to 1 
                        //if previous request to repeat the autocontrol has been in
                        //get this to default for the future autocontrols
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Set values to repeat autocontrol for the analyte and level
        /// </summary>
        /// <param name="theAnalyte">Analyte for which the autocontrol will be run</param>
        /// <param name="level">The level for which the autocontrol will be run</param>
        internal override bool RepeatAutoControlsNow(Analyte theAnalyte, string level)
        {
            // Matches by analyte and calibrator-type code; the first matching entry with attempts
            // left is marked due and uses up one attempt. Returns false when none is left.
            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    if (candidate.theAnalyte.Equals(theAnalyte) && candidate.theAutoControlSample.theCalibratorType.Code.Equals(level))
                    {
                        //if remainingRepetitionAttempts is 0 do not repetition
                        if (candidate.remainingRepetitionAttempts > 0)
                        {
                            candidate.TimeStamp = DateTime.MinValue;
                            candidate.remainingRepetitionAttempts--;
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Run only the specific autocontrol for the analyte
        /// </summary>
        /// <param name="theAnalyte">Analyte for which the autocontrol will be run</param>
        /// <param name="level">The level for which the autocontrol will be run</param>
        internal override void RunAutoControlsNow(Analyte theAnalyte, string level)
        {
            // All three RunAutoControlsNow overloads mark matching entries due, stamp the request
            // time and restore one repetition attempt.
            DateTime dt = DateTime.Now;

            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    if (candidate.theAnalyte.Equals(theAnalyte) && candidate.theAutoControlSample.theCalibratorType.Code.Equals(level))
                    {
                        candidate.TimeStamp = DateTime.MinValue;
                        candidate.TimeStampAutoControl = dt;
                        candidate.remainingRepetitionAttempts = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Run only the autocontrol for the analyte
        /// </summary>
        /// <param name="theAnalyte">Analyte for which the autocontrol will be run</param>
        internal override void RunAutoControlsNow(Analyte theAnalyte)
        {
            DateTime dt = DateTime.Now;

            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    if (candidate.theAnalyte.Equals(theAnalyte))
                    {
                        candidate.TimeStamp = DateTime.MinValue;
                        candidate.TimeStampAutoControl = dt;
                        candidate.remainingRepetitionAttempts = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Run all autocontrols which have been retained until now.
        /// </summary>
        internal override void RunAutoControlsNow()
        {
            DateTime dt = DateTime.Now;

            lock (this.lastTests)
            {
                foreach (TestTimeContainer candidate in lastTests)
                {
                    candidate.TimeStamp = DateTime.MinValue;
                    candidate.TimeStampAutoControl = dt;
                    candidate.remainingRepetitionAttempts = 1;
                }
            }
        }


        /// <summary>
        /// Sets the internal interval between controls for a sample
        /// </summary>
        /// <param name="interval"></param>
        internal override void SetInterval(TimeSpan interval)
        {
            this._testInterval = interval;
        }


        /// <summary>
        /// This strategy keeps no approval state: setting has no effect and every check reports
        /// approval.
        /// </summary>
        internal override void SetAutoControlApproval(Analyte theAnalyte, string level, bool approved)
        {
        }

        internal override bool GetAutoControlsApproval(Analyte theAnalyte, 
            bool checkLowControls, bool checkNormalControls, bool checkElevatedControls)
        {
            return true;
        }


        TimeSpan _testInterval;

        List<TestTimeContainer> lastTests = new List<TestTimeContainer>();

        /// <summary>
        /// Per sample and analyte scheduling state; TimeStamp is the last schedule time, or
        /// MinValue for "due now".
        /// </summary>
        class TestTimeContainer
        {
            public TestTimeContainer(AutoControlSample anAutoControlSample, Analyte anAnalyte, DateTime aTimeStamp)
            {
                this.theAutoControlSample = anAutoControlSample;
                this.TimeStamp = aTimeStamp;
                this.theAnalyte = anAnalyte;
            }

            public AutoControlSample theAutoControlSample;
            public DateTime TimeStamp;
            public DateTime TimeStampAutoControl;
            public Analyte theAnalyte;

            //If the value is bigger than zero it means there are repetitions for the instance.
            public int remainingRepetitionAttempts = 1;
        }

    }

    #endregion MD Ctrl injection
}
