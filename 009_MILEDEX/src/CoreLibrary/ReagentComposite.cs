/*
 * A sample placed only at a ReagentCompositeLocation. It warns the view when few injections remain
 * and counts as prepared once its rack is mixed and pierced.
 */
using System;
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;
using MILEDEX.RunInformation;

namespace MILEDEX.CoreLibrary
{
    internal class ReagentComposite : Sample
    {

        private const int NO_OF_REMAINING_INJECTIONS_WHEN_STARTING_TO_WARN = 15;
        internal SensorPosition PiercingPosition;
        public ReagentCompositeType theReagentCompositeType = null;

        protected override void DoSetSampleLocation(SensorPosition location)
        {
            if (!(location is ReagentCompositeLocation))
                throw new ApplicationException("Must be a ReagentCompositeLocation!");
            base.DoSetSampleLocation(location);
        }

        protected override void DoVolumeChecks()
        {
            uint remainingVolume = RemainingVolume;
            // Integer division counts whole injections left: 700 / 50 = 14 is below 15 and warns,
            // while 750 / 50 = 15 does not. Every volume decrease calls this check, so the warning
            // repeats on each later decrease.
            if ((remainingVolume / theReagentCompositeType.VolumePerInjection) < NO_OF_REMAINING_INJECTIONS_WHEN_STARTING_TO_WARN)
            {
                ReagentWarningVolumeRI msg = new ReagentWarningVolumeRI();
                msg.ReagentCode = theReagentCompositeType.theReagentType.Code;
                msg.ReagentCompositeCode = theReagentCompositeType.Code;
                msg.RemainingVolume = RemainingVolume;
                ViewFacade.GetUniqueInstance().DispatchRunInformation(msg);
            }

        }

        public override XYZPosition GetPosition()
        {
            // Callers get a read-only copy, not the stored location.
            return _sampleLocation.ShallowClone(true);
        }

        internal override bool HasBeenPrepared()
        {
            return (theRack != null && theRack.HasBeenMixed && theRack.HasBeenPierced);
        }

    }
}
