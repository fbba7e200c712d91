/*
 * Describes a calibrator solution type and keeps a static registry of all types, looked up by
 * code. Each type holds a list that pairs a reagent type and a linearity interval with a response
 * constraint. Entries are added first, then found by that pair, either to read the constraint or
 * to overwrite its bounds in place.
 */
using System;
using System.Collections.Generic;

namespace MILEDEX.CoreLibrary
{
    public class CalibratorType : MILEDEXChemistrySolution
    {
		public TimeSpan Life;
        public bool IsAutoControl;

        public int NoOfCalibrationInjections;

        /// <summary>
        /// Adding does not check for duplicates, so when a reagent type and interval pair is
        /// repeated, both lookups only ever reach the earlier entry.
        /// </summary>
        private List<AssociatedClassHolder> theReagentTypes = new List<AssociatedClassHolder>();

        public static CalibratorType GetCalibratorTypeFromCode(string calibratorTypeCode)
        {
            // Linear scan in list order that returns the first type whose Code equals the
            // argument, or null when nothing matches or the list is empty.
            foreach (CalibratorType aType in availableCalibratorTypes)
            {
                if (aType.Code.Equals(calibratorTypeCode))
                    return aType;
            }
            return null;
        }


        internal List<AnalyteConcentration> AnalyteConcentrations = new List<AnalyteConcentration>();
        
        internal void AddCalibratorResponseConstraintForReagentType(ReagentType aReagentType, LinearityInterval aLinearityInterval, CalibratorResponseConstraint aCalibratorResponseConstraint)
        {
            AssociatedClassHolder aRCT = new AssociatedClassHolder();
            aRCT.theCalibratorResponseConstraint = aCalibratorResponseConstraint;
            aRCT.theReagentType = aReagentType;
            aRCT.theLinearityInterval = aLinearityInterval;
            theReagentTypes.Add(aRCT);
        }

        /// <summary>
        /// Changes the existing constraint object rather than replacing it, so a reference already
        /// returned by GetCalibratorResponseConstraintFromReagentType sees the new bounds. Returns
        /// false when no entry matches.
        /// </summary>
        internal bool UpdateCalibratorResponseConstraintForReagentType(ReagentType aReagentType, LinearityInterval aLinearityInterval, double aMin, double aMax)
        {
            foreach (AssociatedClassHolder aRCT in theReagentTypes)
            {
                // The reagent type is matched by reference, while the interval is matched with
                // Equals.
                if (aRCT.theReagentType == aReagentType && aRCT.theLinearityInterval.Equals(aLinearityInterval))
                {
                    aRCT.theCalibratorResponseConstraint.Max = aMax;
                    aRCT.theCalibratorResponseConstraint.Min = aMin;
                    return true;
                }
            }
            return false;
        }

        public CalibratorResponseConstraint GetCalibratorResponseConstraintFromReagentType(ReagentType aReagentType, LinearityInterval aLinearityInterval)
        {
            foreach (AssociatedClassHolder aRCT in theReagentTypes)
            {
                if (aRCT.theReagentType == aReagentType && aRCT.theLinearityInterval.Equals(aLinearityInterval))
                    return aRCT.theCalibratorResponseConstraint;
            }
            return null;
        }

        public static List<CalibratorType> availableCalibratorTypes = new List<CalibratorType>();

        private class AssociatedClassHolder
        {
            public ReagentType theReagentType;
            public LinearityInterval theLinearityInterval;
            public CalibratorResponseConstraint theCalibratorResponseConstraint;
        }
    }
}
