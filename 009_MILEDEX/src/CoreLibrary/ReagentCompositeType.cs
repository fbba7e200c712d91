/*
 * Describes a reagent composite type. Types are kept in a shared static list that is searched by
 * exact code, and each type holds per-linearity-interval settings, which is where the volume per
 * injection is read.
 */
using System;
using System.Collections.Generic;
using MILEDEX.Chemistry;
using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;

namespace MILEDEX.CoreLibrary
{
    internal class ReagentCompositeType : MILEDEXChemistrySolution
    {
        /// <summary>
        /// Shared registry searched by GetReagentCompositeTypeFromCode; it must be filled before
        /// lookups succeed.
        /// </summary>
        public static List<ReagentCompositeType> availableReagentCompositeTypes = new List<ReagentCompositeType>();

        public ReagentType theReagentType;

        public List<ReagentCompositeTypeLinearityIntervalSetting> theReagentCompositeTypeLinearityIntervalSettings = new List<ReagentCompositeTypeLinearityIntervalSetting>();
		
        /// <summary>
        /// Exact match on Code; returns null when no type matches.
        /// </summary>
        public static ReagentCompositeType GetReagentCompositeTypeFromCode(string reagentCompositeTypeCode)
        {
            foreach (ReagentCompositeType rct in ReagentCompositeType.availableReagentCompositeTypes)
            {
                if (rct.Code.Equals(reagentCompositeTypeCode))
                    return rct;
            }
            return null;
        }

        /// <summary>
        /// Returns the first setting for the interval and throws when none exists, so each interval
        /// that is used needs a setting.
        /// </summary>
        private ReagentCompositeTypeLinearityIntervalSetting GetReagentCompositeTypeLinearityIntervalSetting(LinearityInterval linearityInterval)
        {
            foreach (ReagentCompositeTypeLinearityIntervalSetting rctLIS in this.theReagentCompositeTypeLinearityIntervalSettings)
            {
                if (rctLIS.theLinearityInterval.Equals(linearityInterval))
                    return rctLIS;
            }
            throw new System.ApplicationException("Linearity interval unknown for reagent composite type. Error code: ars9238");
        }

        public uint GetVolumePerInjection(LinearityInterval linearityInterval)
        {
            return this.GetReagentCompositeTypeLinearityIntervalSetting(linearityInterval).VolumePerInjection;
        }
    }
    /// <summary>
    /// One row of per-interval settings for a composite type.
    /// </summary>
    public class ReagentCompositeTypeLinearityIntervalSetting
    {
        public LinearityInterval theLinearityInterval;
        public uint VolumePerInjection;
    }
}
