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

#endregion Using directives

namespace MILEDEX.Calculations
{
    /// <summary>
    /// Pairs a numerator and a denominator analyte under a ratio code together with a time window;
    /// the window is stored but not interpreted here.
    /// </summary>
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

        public bool IsEqual(string ratioCode, string numeratorAnalyteName, string denominatorAnalyteName)
        {
            return ratioCode == theRatioCode &&
                    numeratorAnalyteName == theNumeratorAnalyteName &&
                    denominatorAnalyteName == theDenominatorAnalyteName;
        }

        /// <summary>
        /// If both names are equal, an analyte always resolves to Numerator.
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
        /// Factor to convert a value of this analyte from fromUnit to toUnit; the analyte is passed
        /// because the conversion may depend on it.
        /// </summary>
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
