/*
 * Defines one ratio of two analytes: a code, a numerator analyte name, a denominator analyte name
 * and a time window. IsEqual and GetRatioMember let callers find which ratio an analyte belongs
 * to. Calculate builds a new Series from two input series. It locks the numerator and then the
 * denominator while reading, and releases them in reverse order in a finally block.
 */
#region Using directives

using System;
using System.Text;
using MILEDEX.Chemistry;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.WorkPackages;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.Scheduling;
using MILEDEX.SeriesBase;

#endregion Using directives

namespace MILEDEX.Calculations
{
    internal class RatioCalculation
    {
        public RatioCalculation(string ratioCode, 
                                string numeratorAnalyteName,
                                string denominatorAnalyteName, 
                                int timeWindow)
        {
            theRatioCode = ratioCode;
            theNumeratorAnalyteName = numeratorAnalyteName;
            theDenominatorAnalyteName = denominatorAnalyteName;
            theTimeWindow = timeWindow;
        }

        /// <summary>
        /// The time window is not compared, so two ratios that differ only in window count as
        /// equal. Strings are compared with the ordinal == operator, which is case-sensitive.
        /// </summary>
        public bool IsEqual(string ratioCode, string numeratorAnalyteName, string denominatorAnalyteName)
        {
            return ratioCode == theRatioCode &&
                    numeratorAnalyteName == theNumeratorAnalyteName &&
                    denominatorAnalyteName == theDenominatorAnalyteName;
        }

        /// <summary>
        /// The numerator is tested first, so if both analyte names are the same the result is
        /// Numerator, never Denominator.
        /// </summary>
        public RatioMember GetRatioMember(string analyteName)
        {
            if (analyteName == theNumeratorAnalyteName)
                return RatioMember.Numerator;
            else if (analyteName == theDenominatorAnalyteName)
                return RatioMember.Denominator;
            return RatioMember.None;
        }

        public string GetDenominator()
        {
            return theDenominatorAnalyteName;
        }

        public string GetNumerator()
        {
            return theNumeratorAnalyteName;
        }

        public string GetRatioCode()
        {
            return theRatioCode;
        }

        public int GetTimeWindow()
        {
            return theTimeWindow;
        }

        /// <summary>
        /// Pairs each measured numerator point with the nearest measured denominator point at
        /// most the time window (in seconds) away and gives their quotient, the denominator first
        /// converted to the numerator's display unit. Hidden points, points that are not
        /// measurement_OK and zero denominators give no ratio point.
        /// </summary>
        public Series Calculate(Series numerator, Series denominator)
        {
            // The result series is tagged with the ratio code and takes its catheter location and
            // patient identifier from the numerator.
            Series ratio = new Series();
            ratio.AnalyteCode = theRatioCode;
            ratio.CatheterLocation = numerator.CatheterLocation;
            ratio.thePatientIdentifier = numerator.thePatientIdentifier;
            // The factor converts denominator values from the denominator's display unit into the
            // numerator's. It is looked up with the denominator analyte, because a unit conversion
            // may depend on the analyte.
            double factor = GetConversionFactor(denominator.DisplayUnit, numerator.DisplayUnit, theDenominatorAnalyteName);
            numerator.BeginLock();
            denominator.BeginLock();
            try
            {
                foreach (XYPointMD n in numerator.theXYPoints)
                {
                    if (n.Hidden || n.SampleStatus != SampleStatusCode.measurement_OK)
                        continue;
                    XYPoint nearest = null;
                    foreach (XYPoint d in denominator.theXYPoints)
                    {
                        if (d.Hidden || d.SampleStatus != SampleStatusCode.measurement_OK || d.Concentration == 0)
                            continue;
                        // For example, a numerator point at 10:00:05 and a denominator point at
                        // 10:00:20 are 15 s apart. With a window of 30 the point qualifies.
                        double distance = Math.Abs((d.Time - n.Time).TotalSeconds);
                        // The comparison is strict, so when two denominator points are equally
                        // close the one met first in the list is kept.
                        if (distance <= theTimeWindow && (nearest == null || distance < Math.Abs((nearest.Time - n.Time).TotalSeconds)))
                            nearest = d;
                    }
                    if (nearest != null)
                    {
                        // For example, numerator 4, factor 1 and nearest denominator 2 give 2. The
                        // point keeps the numerator's time, attempt, recording identity and vial,
                        // with an empty text and status measurement_OK.
                        ratio.theXYPoints.Add(new XYPointMD(n.Time, n.Concentration / (factor * nearest.Concentration), "", n.AttemptNo, SampleStatusCode.measurement_OK, n.RecordingIdentityDB, n.VialID));
                    }
                }
            }
            finally
            {
                denominator.EndLock();
                numerator.EndLock();
            }
            return ratio;
        }

        private static double GetConversionFactor(string fromUnit, string toUnit, string analyteCode)
        {
            Analyte analyte;
            analyte = Analyte.GetAnalyteFromCode(analyteCode);
            Unit from = Unit.GetUnitFromName(fromUnit);
            Unit to = Unit.GetUnitFromName(toUnit);
            double factor = Unit.Convert(from, to, analyte);
            return factor;
        }

        string theRatioCode;
        string theNumeratorAnalyteName;
        string theDenominatorAnalyteName;
        int theTimeWindow;
    }
}
