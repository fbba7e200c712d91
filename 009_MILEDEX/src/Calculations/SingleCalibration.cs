using System;
using MILEDEX.Common;
using System.Collections.Generic;

namespace MILEDEX.Calculations
{
    /// <summary>
    /// Storage of single calibration with statistical handling.
    /// </summary>
    public class SingleCalibration
    {
        /// <summary>
        /// Kept public and created with room for two responses. Mean and Deviation read it as it
        /// stands.
        /// </summary>
        public List<double> InjectionResponseList;

        /// <summary>
        /// Calculate statistics from list of values.
        /// </summary>
        /// <param name="values">Values</param>
        /// <param name="mean">Returns mean value</param>
        /// <param name="dev">Returns deviation in percentage (CV).</param>
        public void CalcStats(List<double> values, ref double mean, ref double dev)
        {
            mean = 0d;
            dev = 0d;

            if (values.Count > 0)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    mean += Convert.ToDouble(values[i]);
                    dev += Convert.ToDouble(values[i]) * Convert.ToDouble(values[i]);
                }
            }
            // mean still holds the plain sum here; it is divided by the count only afterwards.
            if (values.Count > 1)
            {
                dev = Math.Sqrt((dev - mean * mean / values.Count) / (values.Count - 1));
                mean = mean / values.Count;

                // Deviation in percentage.
                dev = dev / mean * 100;
            }
            else
            {
                // With zero or one value, the deviation is 0. With zero values, the mean is 0 as
                // well.
                dev = 0;
                if (values.Count > 0)
                    mean = mean / values.Count;
                else
                    mean = 0;
            }

            if (LogMaster.FilterIsActive(LogMaster.Filter_Calibration))
            {
                LogMaster.AddToLog(LogMaster.Filter_Calibration,
                    string.Format("Calculated average = {0}, dev = {1}", mean.ToString(), dev.ToString()));
            }

        }

        /// <summary>
        /// Calculates the mean value of the calibration values.
        /// </summary>
        /// <returns>Mean value of the calibration values.</returns>
        public double Mean()
        {
            double mean = 0;
            double dev = 0;

            CalcStats(InjectionResponseList, ref mean, ref dev);

            return mean;
        }

        /// <summary>
        /// Calculates the deviation in percentage from the calibration values.
        /// </summary>
        /// <returns></returns>
        public double Deviation()
        {
            double mean = 0;
            double dev = 0;

            CalcStats(InjectionResponseList, ref mean, ref dev);

            return dev;
        }

        /// <summary>
        /// Add injection data.
        /// </summary>
        /// <param name="aInjectionResponse">Injection response.</param>
        public void AddInjectionResponse(double aInjectionResponse)
        {
            InjectionResponseList.Add(aInjectionResponse);
        }

        public SingleCalibration()
        {
            InjectionResponseList = new List<double>(2);
        }
    }
}
