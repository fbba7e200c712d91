/*
 * Runs a repeatability injection. It first obtains an acceptable solvent blank water level, then
 * aspirates sample and water and measures. Each blank reading joins a static rolling window of the
 * last ten readings, kept apart for UV (when NO2Repeatability is set) and VIS. A reading passes
 * only when the window is full and the reading lies within 0.7% of (median minus offset) of the
 * median. Until a reading passes, the system is washed and a new blank taken, up to a limited
 * number of tries. Afterwards the compensated values are logged, and a non-empty FinishUp result
 * becomes an AirGapIssueException. The water sample and its rack are locked as well.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MILEDEX.Exceptions;

using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.Common;
using MILEDEX.Commands;

namespace MILEDEX.WorkPackages
{

    class RepeatabilityInjectionWP : InjectionBaseWP //Should not inherit from MeasurementWP beacuse you don't want to pump or clean unnecessary.
    {
        private class SingleWaterValue
        {
            public UInt32 WaterValue;
            /// <summary>
            /// Creation time, used only to find and evict the oldest reading.
            /// </summary>
            public DateTime theTime;

            public SingleWaterValue(UInt32 aWaterValue)
            {
                theTime = DateTime.Now;
                WaterValue = aWaterValue;
            }
        }

        private class WaterValueComparerWaterValue : IComparer<SingleWaterValue> //Sorting by WaterValue
        {
            #region IComparer<SingleWaterValue> Members

            public int Compare(SingleWaterValue x, SingleWaterValue y)
            {
                return x.WaterValue.CompareTo(y.WaterValue);
            }

            #endregion
        }

        private class WaterValueComparerTime : IComparer<SingleWaterValue> //Sorting by Time
        {
            #region IComparer<SingleWaterValue> Members

            public int Compare(SingleWaterValue x, SingleWaterValue y)
            {
                return x.theTime.CompareTo(y.theTime);
            }

            #endregion
        }

        private const Int32 NO_OF_STORED_WATER_VALUES = 10;
        private const Int32 NO_OF_OUTLIERS_TO_REMOVE = 0;
        private const Double DEVIATION_LIMIT_FACTOR_FOR_WATER_VALUE = (0.007); //0.7%
        private const Int32 MAX_NO_OF_ALLOWED_BAD_WATER_VALUES_IN_A_ROW = 5;

        /// <summary>
        /// Static, so readings carry over from one work package to the next and the window keeps
        /// filling across runs.
        /// </summary>
        static List<SingleWaterValue> storedWaterValuesVIS = new List<SingleWaterValue>();
        static List<SingleWaterValue> storedWaterValuesUV = new List<SingleWaterValue>();

        private UInt32 theDelay;

        internal Sample theH2O;

        internal UInt32 SampleVolume;
        internal UInt32 H2OVolume;

        public bool NO2Repeatability;

        public RepeatabilityInjectionWP(UInt32 aDelay)
            : base(true)
        {
            this.Priority = 7394; //Hardcoded höftigt :(
            theDelay = aDelay;

        }

        private static List<SingleWaterValue> storedWaterValues(bool UV)
        {
            if (UV)
            {
                return storedWaterValuesUV;
            }
            return storedWaterValuesVIS;

        }

        private static void SortAndRemove(bool UV)
        { // We should remove it that was added first.

            // The list is left sorted by value after each check, so it has to be re-sorted by time
            // before index 0 is the oldest entry.
            storedWaterValues(UV).Sort(new WaterValueComparerTime());
            storedWaterValues(UV).RemoveAt(0);
        }

        private static Boolean IsWaterLevelOk(UInt32 aWaterLevel, UInt32 offset, bool UV)
        {
            // The new reading is added before the check, so it is part of the window it is
            // compared against.
            storedWaterValues(UV).Add(new SingleWaterValue(aWaterLevel));


            // With fewer than ten readings the check always fails, so the caller keeps gathering
            // blanks.
            if (storedWaterValues(UV).Count < NO_OF_STORED_WATER_VALUES)
            {
                return false;
            }

            // The count reaches eleven only when the window was already full; dropping the oldest
            // entry brings it back to ten.
            if (storedWaterValues(UV).Count > NO_OF_STORED_WATER_VALUES)
            {
                SortAndRemove(UV);
            }

            storedWaterValues(UV).Sort(new WaterValueComparerWaterValue()); //sort
            // With ten sorted values this is element 5, the upper of the two middle values.
            UInt32 aMedianFromStoredWaterValues = storedWaterValues(UV)[storedWaterValues(UV).Count / 2].WaterValue;


            // Example: a median of 50000 and an offset of 1000 give a limit of 0.007 × 49000 =
            // 343, so readings from 49658 to 50342 pass.
            return (Math.Abs((Double)aWaterLevel - (Double)aMedianFromStoredWaterValues) < DEVIATION_LIMIT_FACTOR_FOR_WATER_VALUE * (aMedianFromStoredWaterValues - offset));
        }

        protected override void DoExecute()
        {
            HardwareCommandResult overallResult = HardwareCommandResult.All_OK;
            Int32 tries = 0;
            // Five bad readings are allowed, plus one more for each value still missing: an empty
            // window gives 15 tries, a full one gives 5.
            Int32 triesLeft = MAX_NO_OF_ALLOWED_BAD_WATER_VALUES_IN_A_ROW + (NO_OF_STORED_WATER_VALUES - storedWaterValues(NO2Repeatability).Count);
            do
            {

                if (NO2Repeatability)
                {
                    Prepare(WavelengthNames.WavelengthUV, 1);
                }
                else
                {
                    Prepare(WavelengthNames.WavelengthVIS, 1); // Prepare without injection!
                }
                triesLeft--;
                // The current WaterLevel and Offset are checked against the UV or the VIS window,
                // as NO2Repeatability selects.
                if (IsWaterLevelOk(WaterLevel, Offset, NO2Repeatability) == true)
                {
                    break;
                }

                Int32 noOfWatervaluesMissing = NO_OF_STORED_WATER_VALUES - storedWaterValues(NO2Repeatability).Count;
                if (noOfWatervaluesMissing > 0)
                {
                    CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(new SimpleFeedbackRI("Gathering statistics for solvent blanks (to be able to detect bad solvent blanks).\r\nNeed " + noOfWatervaluesMissing + " more solvent blanks."));
                }
                else
                {
                    CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(new SimpleFeedbackRI("Getting a new solvent blank."));
                }

                // A rejected blank is followed by a wash before the next try.
                theWashVirtualDevice.WashSystem(false);

            } while (triesLeft > 0);

            // Reached either after an accepted blank or when the tries run out; the injection goes
            // ahead in both cases.
            overallResult |= theCannula.GotoPosition(theSample);
            overallResult |= thePipettingPump.Aspirate(SampleVolume, PipettingPump.Speed.sLow, 3000);

            overallResult |= theCannula.GotoPosition(theH2O);
            overallResult |= thePipettingPump.Aspirate(H2OVolume, PipettingPump.Speed.sLow, 3000);

            StartMeasurementThread(125u, 24u, theDelay);

            String overallFinishUpResult = FinishUp(SampleVolume + H2OVolume);

            LogMaster.AddToLog(LogMaster.Filter_ProductionTest, String.Format("WaterValue\t{0}\n", WaterLevel.ToString()));

            StringBuilder sb = new StringBuilder();
            sb.Append("Compensated Values\r\n");
            sb.Append("Time (ms)\tA/D Counts\r\n");
            uint aStartTime = Times[0];
            // Times are logged relative to the first sample time.
            for (int j = 0; j < CompensatedValues.Length; j++)
            {
                sb.Append(String.Format("{0}\t{1}\r\n", Times[j] - Times[0], CompensatedValues[j]));
            }
            LogMaster.AddToLog(LogMaster.Filter_ProductionTest, sb.ToString());
            if (overallFinishUpResult != "")
            {
                throw new AirGapIssueException(overallFinishUpResult);
            }
        }

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            // The lock is refused while the water sample's rack holder is ejected.
            if (theH2O.theRack.theRackHolder.IsEjected())
            {
                return false;
            }
            items.Add(theH2O);
            items.Add(theH2O.theRack);
            return base.DoRequestLock(items);
        }

        protected override bool CheckDependentOnRack(Rack aRack)
        {
            // The work package also depends on the water sample's rack, not only on the racks the
            // base class checks.
            if (theH2O.theRack == aRack)
            {
                return true;
            }
            return base.CheckDependentOnRack(aRack);
        }

        protected override bool CheckDependentOnSample(Sample aSample)
        {
            if (theH2O == aSample)
            {
                return true;
            }
            return base.CheckDependentOnSample(aSample);
        }
    }
}
