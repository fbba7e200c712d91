using System;
using System.Collections.Generic;
using MILEDEX.Common;
using System.Text;

namespace MILEDEX.Calculations
{
    /// <summary>
    /// this class will do all the production calculations.
    /// It represents the business layer
    /// </summary>
    public class Calculate
    {
        public double WaterLevelVIS
        {
            get { return _waterLevelVIS; }
            set { _waterLevelVIS = value; }
        }
        private double _waterLevelVIS = 1;

        public double WaterLevelUV
        {
            get { return _waterLevelUV; }
            set { _waterLevelUV = value; }
        }
        private double _waterLevelUV = 1;

        /// <summary>
        /// CONTROLS_DEVIATION_LIMIT is a fraction (0.0505) and CONTROLS_REL_DEV_LIMIT is the same
        /// limit in percent. Keep the two consistent.
        /// </summary>
        public const double CONTROLS_DEVIATION_LIMIT = 0.0505; // 5.05%
        public const double CONTROLS_REL_DEV_LIMIT = 5.05;
        /// <summary>
        /// Only the last 232 points of each detector array are averaged. Shorter arrays are
        /// averaged in full.
        /// </summary>
        public const byte NrOfADPoints = 232;
        private const double ACK_LEVEL_05 = 2.05;
        private const double ACK_LEVEL_02 = 5.05;

        /// <summary>
        /// Normal : limit for normal repeatability test
        /// </summary>
        public enum repeatabilityTest
        {
            withoutVials,   // un-used patch tests, appropriate cell readings
            smallSample,    // small test sample is used for patch tests
            normalSample,   //  used normal reagents for patch tests
        }

        /// <summary>
        /// used by methods that calculate statistics: 
        /// holds the results of the measurement cycles
        /// restores the collection at each new test
        /// </summary>
        private List<double> repeatabilityValues;

        /// <summary>
        /// used by method CarryOverOK that calculates carry over: 
        /// holds the results of the measurement cycles
        /// </summary>
        private List<double> carryOverValues;

        /// <summary>
        /// used by method CarryOverOK that calculates carry over: 
        /// holds the results of the control measurement cycles
        /// </summary>
        private List<double> controlValues;

        /// <summary>
        /// used by the cell repeatability test. Keeps measurement results for the 
        /// algorithm that will decide for the prep action.
        /// </summary>
        private List<double> cellRepeatabilityValues;

        /// <summary>
        /// The SD limit is applied to the absolute standard deviation, not to a percentage of the
        /// average.
        /// </summary>
        private const double CELL_REPEATABILITY_SD_LIMIT = 0.25;  // limit CellRepeatability withoutVials standard deviation

        /// <summary>
        /// Stores the mean of the last NrOfADPoints readings as the water reference for the later
        /// stray-light check, and always returns true.
        /// </summary>
        public bool WaterValuesOK(double[] values, bool VIS)
        {
            double sum = 0;
            // Example: an array of 300 points gives min = 68, so indices 68 to 299 are averaged.
            int min = values.GetLength(0) - NrOfADPoints + values.GetLowerBound(0);
            if (min < 0) { min = 0; }
            int max = values.GetUpperBound(0);
            for (int i = min; i <= max; i++)
            {
                sum += values[i];
            }
            sum /= max - min + 1;
            if (VIS)
            {
                WaterLevelVIS = sum;
            }
            else
            {
                WaterLevelUV = sum;
            }
            return true;
        }

        /// <summary>
        /// Stray light passes when the tail mean is below 1.2% of the water level for VIS, or 12%
        /// for UV. If WaterValuesOK has not run, the reference stays at 1.
        /// </summary>
        public bool StrayLightOK(double[] values, bool VIS)
        {
            double sum = 0;
            int min = values.GetLength(0) - NrOfADPoints + values.GetLowerBound(0);
            if (min < 0) { min = 0; }
            int max = values.GetUpperBound(0);
            for (int i = min; i <= max; i++)
            {
                sum += values[i];
            }
            sum /= max - min + 1;
            if (VIS)
            {
                return (sum / WaterLevelVIS) < 0.012;
            }
            else
            {
                return (sum / WaterLevelUV) < 0.12;
            }
        }

        /// <summary>
        /// Must be called before AddRepeatabilityMeasurement, since the list starts out null.
        /// </summary>
        public void ResetRepeatabilityTest()
        {
            repeatabilityValues = new List<double>();
        }

        /// <summary>
        /// Returns the live list rather than a copy.
        /// </summary>
        public List<double> GetValues()
        {
            return repeatabilityValues;
        }

        public void AddRepeatabilityMeasurement(double[] values)
        {
            double sum = 0;
            int n = 0;
            int min = values.GetLength(0) - NrOfADPoints + values.GetLowerBound(0);
            if (min < 0) { min = 0; }
            int max = values.GetUpperBound(0);
            for (int i = min; i <= max; i++)
            {
                sum += values[i];
                n++;
            }
            if (n > 0) { sum /= n; }
            if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
            {
                LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("AddRepeatabilityMeasurement item {0}={1}", repeatabilityValues.Count.ToString(), sum.ToString()));
            }
            repeatabilityValues.Add(sum);
        }

        /// <summary>
        /// To decide about prep action this method was created. It will be used for the cell repeatability test.
        /// </summary>
        /// <param name="test"></param>
        /// <param name="totalNoOfSamples"></param>
        /// <param name="stdDevPercent"></param>
        /// <returns></returns>
        public bool RepeatabilityLookingBad(repeatabilityTest test, uint totalNoOfSamples, out double stdDevPercent)
        {
            stdDevPercent = 0;
            if (totalNoOfSamples < 2)
            {
                return false;
            }


            // The normal and withoutVials tests use the 2.05% limit; only smallSample uses 5.05%.
            double limit = ACK_LEVEL_05;
            if (test == repeatabilityTest.smallSample)
            {
                limit = ACK_LEVEL_02;
            }

            double average;
            double stdev25;
            int items = repeatabilityValues.Count;
            AverageAndSD(repeatabilityValues, 0, items - 1, out average, out stdev25);
            // Example: 5 values out of 21 planned gives 4/20 = 0.2, so the SD% is multiplied by
            // about 0.447.
            stdDevPercent = (items-1) / (double)(totalNoOfSamples-1);
            if (average > 0)
            {
                stdDevPercent = Math.Sqrt(stdDevPercent) * stdev25 / average * 100.0;
            }
            else
            {
                return false;
            }

            bool isBad = (stdDevPercent > limit);
            return isBad;
        }

        /// <summary>
        /// Calculates the SD% for the measurements. There are different valid limits for that, depending on
        /// the type of test, therefore 3 different ACK levels.
        /// The parameter is used to determine the valid ACK levels.
        /// </summary>
        /// <param name="test">Normal : limit for normal repeatability test</param>
        /// <returns></returns>
        public bool RepeatabilityOK(repeatabilityTest test)
        {
            double totalSum = 0, totalSumSquared = 0;
            double limit = ACK_LEVEL_05;
            if (test == repeatabilityTest.smallSample)
            {
                limit = ACK_LEVEL_02;
            }

            // Calculate average
            int i;
            for (i = 0; i < repeatabilityValues.Count; i++)
            {
                totalSum += (double)repeatabilityValues[i];
                totalSumSquared += ((double)repeatabilityValues[i] * (double)repeatabilityValues[i]);
            }

            // Do this only, if enough values have been made.
            double averageValue = (1.0 * totalSum) / repeatabilityValues.Count;
            double std;
            // With fewer than two values the SD is 0, so the test passes. With none, the average
            // is NaN and NaN < limit is false.
            if (repeatabilityValues.Count < 2)
            {
                std = 0;
            }
            else
            {
                // Sample standard deviation (n-1) from running sums: sqrt((n*sum(x^2) - (sum x)^2)
                // / (n(n-1))).
                std = Math.Sqrt((repeatabilityValues.Count * totalSumSquared - totalSum * totalSum) / repeatabilityValues.Count / (repeatabilityValues.Count - 1));
            }
            std = std / averageValue * 100;
            if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
            {
                StringBuilder sb = new StringBuilder();
                foreach (double val in repeatabilityValues)
                {
                    sb.Append(string.Format("{0}\r\n", val));
                }
                LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("RepeatabilityOK based on values:\r\n{0}", sb.ToString()));
            }
            LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("Repeatability: average={0}, stdev%={1}, level={2}", averageValue, std, limit));
            return (std < limit);
        }

        /// <summary>
        /// Must be called before AddCarryOverMeasurement.
        /// </summary>
        public void ResetCarryOverTest()
        {
            carryOverValues = new List<double>();
        }

        public void AddCarryOverMeasurement(double[] values)
        {
            double sum = 0;
            int n = 0;
            int min = values.GetLength(0) - NrOfADPoints + values.GetLowerBound(0);
            if (min < 0) { min = 0; }
            int max = values.GetUpperBound(0);
            for (int i = min; i <= max; i++)
            {
                sum += values[i];
                n++;
            }
            if (n > 0) { sum /= n; }
            if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
            {
                LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("Adding Carry over value #{1} = {0}", sum.ToString(), carryOverValues.Count.ToString()));
            }
            carryOverValues.Add(sum);
        }

        /// <summary>
        /// Uses the inclusive range fromIndex..toIndex. When false is returned the outputs may be
        /// partial: for a single item the average is set but sd stays 0.
        /// </summary>
        private bool AverageAndSD(List<double> values, int fromIndex, int toIndex, out double average, out double sd)
        {
            double totalSum = 0, totalSumSquared = 0;
            sd = 0;
            average = 0;
            int n = 0;
            if (fromIndex > values.Count) { return false; }
            // toIndex equal to Count passes this check, and values[toIndex] then throws
            // ArgumentOutOfRangeException.
            if (toIndex > values.Count) { return false; }
            for (int i = fromIndex; i <= toIndex; i++)
            {
                totalSum += (double)values[i];
                totalSumSquared += ((double)values[i] * (double)values[i]);
                n++;
            }
            if (n > 0)
            {
                average = totalSum / n;
            }
            else { return false; }
            if (n < 2) { return false; }
            sd = Math.Sqrt((n * totalSumSquared - totalSum * totalSum) / n / (n - 1));
            return true;
        }

        /// <summary>
        /// Calculates the Carry over based on the values measured.
        /// Before returning it returns all the quality aspects: whether the values
        /// measured are valid to be used as a basis of further calculations.
        /// </summary>
        /// <param name="carryOver"></param>
        /// <returns></returns>
        public bool CarryOverOK(out double carryOver)
        {
            carryOver = double.NaN;
            double b3, temp, a2_avg, a3_avg;
            if (carryOverValues.Count < 12)
            {
                return false;
            }

            // Make sure the control sample is really a control and not something contaminated!
            if ((double)carryOverValues[11] > 6)
            {
                return false;
            }

            // Get the averages of the blank and vial readings
            AverageAndSD(carryOverValues, 0, 2, out b3, out temp);
            AverageAndSD(carryOverValues, 3, 5, out a2_avg, out temp);
            AverageAndSD(carryOverValues, 6, 8, out a3_avg, out temp);

            // Make sure the vial readings are sufficiently high to make a meaningful carry over!
            if (b3 < 50) { return false; }
            if (a3_avg < 500) { return false; }

            // Example: b3 = 100, a2_avg = 10, reading 9 = 10.5 gives 0.5/990, about 0.0005, which
            // passes the limit of 0.001.
            carryOver = ((double)carryOverValues[9] - a2_avg) / (10 * b3 - a2_avg);
            if (carryOver >= 0.001)   //limit is 0,1%
            {
                if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
                {
                    LogMaster.AddToLog(LogMaster.Filter_Calculation, "Carryover 1 blanks before failed");
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Must be called before AddControlMeasurement.
        /// </summary>
        public void ResetControlTest()
        {
            controlValues = new List<double>();
        }

        public void AddControlMeasurement(double concentration, out double average, out double stdev)
        {

            controlValues.Add(concentration);

            double totalSum = 0, totalSumSquared = 0;
            for (int i = 0; i < controlValues.Count; i++)
            {
                totalSum += (double)controlValues[i];
                totalSumSquared += ((double)controlValues[i] * (double)controlValues[i]);
            }
            average = totalSum / controlValues.Count;
            // With only one value the division is by zero, so stdev comes out NaN for the first
            // sample.
            stdev = Math.Sqrt((controlValues.Count * totalSumSquared - totalSum * totalSum) / controlValues.Count / (controlValues.Count - 1));
        }

        /// <summary>
        /// Evaluates the test of control values, and the derived values: deviation and stdev.
        /// Before returning it returns all the quality aspects: whether the values
        /// measured are valid to be used as a basis of further calculations.
        /// </summary>
        /// <returns></returns>
        public bool ControlsOK(out double average, out double stdev, out string failReason)
        {
            // The target control concentration is 5.55. The mean must lie within 5.05% of it,
            // about 5.27 to 5.83, and the SD% must not exceed 5.05.
            average = 0;
            stdev = 0;

            double totalSum = 0, totalSumSquared = 0;
            if (controlValues.Count == 0)
            {
                failReason = "No control values";
                 return false;
            }

            for (int i = 0; i < controlValues.Count; i++)
            {
                totalSum += (double)controlValues[i];
                totalSumSquared += ((double)controlValues[i] * (double)controlValues[i]);
            }
            average = totalSum / controlValues.Count;
            // With a single value stdev is NaN. NaN > limit is false, so one in-range control
            // passes.
            stdev = Math.Sqrt((controlValues.Count * totalSumSquared - totalSum * totalSum) / controlValues.Count / (controlValues.Count - 1));

            if (Math.Abs(average - 5.55) > 5.55 * CONTROLS_DEVIATION_LIMIT)
            {
                if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
                {
                    LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("Nr of control samples = {0}", controlValues.Count));
                    LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("Deviation {0} > {1}", Math.Abs((average - 5.55) / 5.55).ToString(), CONTROLS_DEVIATION_LIMIT.ToString("F0")));
                    LogMaster.AddToLog(LogMaster.Filter_Calculation, "Controls failed");
                }
                failReason = string.Format("Deviation {0} > {1}", Math.Abs((average - 5.55) / 5.55).ToString(), CONTROLS_DEVIATION_LIMIT.ToString());
                return false;
            }

            if (stdev / average * 100 > CONTROLS_REL_DEV_LIMIT)
            {
                if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
                {
                    LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("Nr of control samples = {0}", controlValues.Count));
                    LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("Stdev% {0} > {1}", (stdev / average * 100).ToString(), CONTROLS_REL_DEV_LIMIT.ToString("F0")));
                    LogMaster.AddToLog(LogMaster.Filter_Calculation, "Controls failed");
                }
                failReason = string.Format("SD% {0} > {1}", (stdev / average * 100).ToString("F4"), CONTROLS_REL_DEV_LIMIT.ToString());
                return false;
            }
            if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
            {
                LogMaster.AddToLog(LogMaster.Filter_Calculation, "Controls OK");
            }
            failReason = "";
            return true;
        }

        /// <summary>
        /// Must be called before AddCellRepeatabilityMeasurement.
        /// </summary>
        public void ResetCellTest()
        {
            cellRepeatabilityValues = new List<double>();
        }

        /// <summary>
        /// Called for the cell repeatability test. Stores measurements in collection.
        /// </summary>
        /// <param name="values"></param>
        public void AddCellRepeatabilityMeasurement(double[] values)
        {
            double sum = 0;
            int n = 0;
            int min = values.GetLength(0) - NrOfADPoints + values.GetLowerBound(0);
            if (min < 0) { min = 0; }
            int max = values.GetUpperBound(0);
            for (int i = min; i <= max; i++)
            {
                sum += values[i];
                n++;
            }
            if (n > 0) { sum /= n; }
            if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
            {
                // Log all channels
                StringBuilder vals = new StringBuilder();
                // Logs the whole raw array, not only the averaged tail.
                foreach (double val in values)
                {
                    vals.Append(string.Format("{0}\r\n", val));
                }
                LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("{0} values = {1}", n.ToString(), vals.ToString()));

                // Log averaged measurements
                LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("AddCellRepeatabilityMeasurement item {0}={1}", cellRepeatabilityValues.Count.ToString(), sum.ToString()));
            }
            cellRepeatabilityValues.Add(sum);
        }

        /// <summary>
        /// Cell repeatability calculation to find out whether there is a problem. Uses st-dev = 0.25% limit. 
        /// </summary>
        /// <param name="totalNoOfSamples"></param>
        /// <param name="stdDev"></param>
        /// <returns></returns>
        public bool CellRepeatabilityLookingBad(uint totalNoOfSamples, out double stdDev)
        {
            stdDev = 0;
            if (totalNoOfSamples < 2)
            {
                return false;
            }

            double average;
            int items = cellRepeatabilityValues.Count;
            AverageAndSD(cellRepeatabilityValues, 0, items - 1, out average, out stdDev);
            // Same scaling by the remaining fraction as RepeatabilityLookingBad, but applied to
            // the absolute SD against the 0.25 limit.
            stdDev = stdDev * Math.Sqrt((items - 1) / (double)(totalNoOfSamples - 1));

            // limit CellRepeatability withoutVials standard deviation
            bool isBad = (stdDev > CELL_REPEATABILITY_SD_LIMIT);
            return isBad;
        }


        public bool CellRepeatabilityOK()
        {
            double avg, sd;
            // With fewer than two values sd stays 0, so the test passes.
            AverageAndSD(cellRepeatabilityValues, 0, cellRepeatabilityValues.Count - 1, out avg, out sd);
            if (LogMaster.FilterIsActive(LogMaster.Filter_Calculation))
            {
                StringBuilder sb = new StringBuilder();
                foreach (double val in cellRepeatabilityValues)
                {
                    sb.Append(string.Format("{0}\r\n", val));
                }
                LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("RepeatabilityOK based on values:\r\n{0}", sb.ToString()));
            }

            LogMaster.AddToLog(LogMaster.Filter_Calculation, string.Format("Repeatability: average={0}, stdev%={1}, level={2}", avg, sd, CELL_REPEATABILITY_SD_LIMIT));
                return (sd < CELL_REPEATABILITY_SD_LIMIT);
            }

        }
    }
