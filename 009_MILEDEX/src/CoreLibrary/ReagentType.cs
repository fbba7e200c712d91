/*
 * Describes a reagent type: its analyte, calibration timing, measurement defaults and
 * per-linearity-interval limits. Types are found in a shared static list by code prefix or by
 * analyte. Every Get accessor reads one field of the setting that matches the given interval and
 * throws when no setting exists for it; GetLife always uses the type's own interval.
 */
using System;
using System.Collections.Generic;
using MILEDEX.Chemistry;
using MILEDEX.Commands;

namespace MILEDEX.CoreLibrary
{
    public class ReagentType
    {
        /// <summary>
        /// Shared registry; lookups return the first match, so list order decides ties.
        /// </summary>
        public static List<ReagentType> availableReagentTypes = new List<ReagentType>();

        public string Code;
        public WavelengthNames usedWavelength;

        public Analyte theAnalyte;

        public TimeSpan CalibrationInterval;
        public bool UseExtremeMax = false;
        public TimeSpan MaxAllowedCalibrationInterval;
        public uint DelayTimeInIntervals;
        public bool UseBlank;

        internal List<ReagentCompositeType> theReagentCompositeTypes = new List<ReagentCompositeType>(); 
        
        /// <summary>
        /// Default measurement count and interval; the values are used as they stand.
        /// </summary>
        public uint NoOfMeasurements = 29;
        public uint MeasurementInterval = 1000;
        public LinearityInterval theLinearityInterval;
        public List<ReagentTypeLinearityIntervalSetting> theReagentTypeLinearityIntervalSettings = new List<ReagentTypeLinearityIntervalSetting>();

        public static ReagentType GetReagentTypeFromCode(string reagentTypeCode)
        {
            foreach (ReagentType rt in ReagentType.availableReagentTypes)
            {
                // Prefix match: the argument only has to start with the registered Code. If types
                // "AB" and "ABC" are registered in that order, "ABC1" resolves to "AB". A null
                // argument throws.
                if (reagentTypeCode.StartsWith(rt.Code))
                    return rt;
            }
            return null;
        }

        /// <summary>
        /// Returns the first registered type for the analyte, or null; a registered type with a
        /// null analyte would throw here.
        /// </summary>
        public static ReagentType GetFirstReagentTypeFromAnalyte(Analyte anAnalyte)
        {
            foreach (ReagentType rt in ReagentType.availableReagentTypes)
            {
                if (rt.theAnalyte.Equals(anAnalyte))
                    return rt;
            }
            return null;
        }

        /// <summary>
        /// Linear search over the settings; throws rather than return null, so callers never get a
        /// missing setting.
        /// </summary>
        private ReagentTypeLinearityIntervalSetting GetReagentTypeLinearityIntervalSetting(LinearityInterval linInt)
        {
            foreach (ReagentTypeLinearityIntervalSetting rtLIS in this.theReagentTypeLinearityIntervalSettings)
            {
                if (rtLIS.theLinearityInterval.Equals(linInt))
                    return rtLIS;
            }
            throw new System.ApplicationException("Linearity interval unknown for reagent type. Error code: ard2231");
        }

        public double GetDetectionLimit(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).DetectionLimit;
        }

        public double GetInitialAbsorbanceBlankMax(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).InitialAbsorbanceBlankMax;
        }

        public double GetInitialAbsorbanceBlankMin(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).InitialAbsorbanceBlankMin;
        }

        /// <summary>
        /// Uses the type's own linearity interval instead of taking one as a parameter.
        /// </summary>
        public TimeSpan GetLife()
        {
            return this.GetReagentTypeLinearityIntervalSetting(this.theLinearityInterval).Life;
        }

        public double GetLinearityLimit(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).LinearityLimit;
        }

        public double GetTimeZeroOffset(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).TimeZeroOffset;
        }

        public double GetTimeZeroOffsetDeviationLimit(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).TimeZeroOffsetDeviationLimit;
        }

        public double GetBlankSlopeMax(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).BlankSlopeMax;
        }
        public double GetBlankSlopeMin(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).BlankSlopeMin;
        }
        public double GetSampleTimeZeroOffset(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).SampleTimeZeroOffset;
        }
        public double GetSampleTimeZeroDeviationLimit(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).SampleTimeZeroDeviationLimit;
        }
        public uint GetSampleVolume(LinearityInterval linearityInterval)
        {
            return this.GetReagentTypeLinearityIntervalSetting(linearityInterval).SampleVolume;
        }
    }

    /// <summary>
    /// Per-interval values read by the ReagentType accessors; the matching key is
    /// theLinearityInterval.
    /// </summary>
    public class ReagentTypeLinearityIntervalSetting
    {
        public LinearityInterval theLinearityInterval;
        public double DetectionLimit;
        public double InitialAbsorbanceBlankMax;
        public double InitialAbsorbanceBlankMin;
        public TimeSpan Life;
        public double LinearityLimit;
        public double TimeZeroOffset;
        public double TimeZeroOffsetDeviationLimit;
        public double BlankSlopeMax;
        public double BlankSlopeMin;
        public double SampleTimeZeroOffset;
        public double SampleTimeZeroDeviationLimit;
        public uint SampleVolume;

    }
}
