/*
 * Models a reagent composite as a synthesized solution whose location may only be a
 * ReagentCompositeLocation, a BottlePosition or null. After a volume check it reports a warning to
 * the view once fewer than 15 injections of the normal linearity interval remain. It identifies
 * its bottle by the composite type code together with the analyte code of that type's reagent
 * type.
 */
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.ViewLibrary.DataClasses;

namespace MILEDEX.CannulaStop
{
    internal class ReagentComposite : AbstractSynthesizedSolution
    {
        public CoreLibrary.ReagentCompositeType theReagentCompositeType;
        /// <summary>
        /// Warning threshold counted in injections, not volume units.
        /// </summary>
        const int NO_OF_REMAINING_INJECTIONS_WHEN_STARTING_TO_WARN = 15;

        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (location == null || location is ReagentCompositeLocation || location is BottlePosition)
            {
                base.DoSetSampleLocation(location);
                return;
            }

            // Any other location type is rejected before the base class stores it.
            throw new System.ApplicationException("Must be a ReagentCompositeLocation or BottlePosition!");
        }

        protected override void DoVolumeChecks()
        {
            // Example: with 10 per injection, 140 remaining gives 14 injections, which is below
            // 15, so a warning is dispatched; 150 gives 15 and none is sent.
            RunInformation.ReagentWarningVolumeRI volRI;

            // Check if remaining volume is lower than warning limit				
            if (RemainingVolume / theReagentCompositeType.GetVolumePerInjection(LinearityInterval.Normal) < NO_OF_REMAINING_INJECTIONS_WHEN_STARTING_TO_WARN)
            {
                volRI = new RunInformation.ReagentWarningVolumeRI();
                volRI.ReagentCode = theReagentCompositeType.theReagentType.Code;
                volRI.ReagentCompositeCode = theReagentCompositeType.Code;
                volRI.RemainingVolume = RemainingVolume;
                volRI.RemainingInjections = RemainingVolume / theReagentCompositeType.GetVolumePerInjection(LinearityInterval.Normal);
                ViewFacade.GetUniqueInstance().DispatchRunInformation(volRI);
            }
        }

        public override CannulaStop.XYZPosition GetPosition()
        {
            // Hands out a copy, so callers cannot move the stored location; null while no location
            // is set.
            return _sampleLocation == null ? null : _sampleLocation.ShallowClone(true);
        }

        public override AbstractSynthesizedSolution Clone()
        {
            // MemberwiseClone is shallow, so the clone shares theReagentCompositeType and every
            // other reference field with this instance.
            return (ReagentComposite)MemberwiseClone();
        }

        protected override AbstractBottleInfo DoCreateBottleInfo()
        {
            BottleInfo_ReagentComposite res = new BottleInfo_ReagentComposite();
            res.SolutionIDCode = this.theReagentCompositeType.Code;
            res.analyteCode = this.theReagentCompositeType.theReagentType.theAnalyte.Code;
            return res;
        }

        protected override bool IsSameSolutionType(AbstractBottleInfo bottleInfo)
        {
            // All three must hold: right info class, same composite code and same analyte code.
            return 	bottleInfo is BottleInfo_ReagentComposite 
                && bottleInfo.SolutionIDCode == this.theReagentCompositeType.Code
                && ((BottleInfo_ReagentComposite)bottleInfo).analyteCode == this.theReagentCompositeType.theReagentType.theAnalyte.Code;
        }
    }
}
