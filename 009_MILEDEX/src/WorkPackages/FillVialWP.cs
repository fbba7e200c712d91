using System.Collections.Generic;
using MILEDEX.DeviceProxies;
using MILEDEX.Commands;
using MILEDEX.CannulaStop;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using System.Threading;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// Fills a specific microvial with aspirated sample.
    /// </summary>
    class FillVialWP : InjectionBaseWP
    {
        #region Members

        internal Sample theVialToFill;
        internal uint AspirateVolume, DispenseVolume;

        private const uint INITIAL_DISPENSE_VOLUME = 1;
        private const uint FINAL_ASPIRATE_VOLUME = 1;
        private const int NO_OF_SMALL_DISPENSES = 30;

        #endregion

        internal FillVialWP()
            : base(false) {}

        #region Execution

        protected override void DoExecute()
        {
            FillVialRI aRI = new FillVialRI();
            // Assumes the vial's location is a microvial location; any other kind yields null and
            // throws here.
            aRI.VialReferenceNo = ((theVialToFill.SampleLocation as AbstractMicrovialLocation).VialNumber);
            ViewFacade.GetUniqueInstance().DispatchRunInformation(aRI);

            Prepare(theMachine.measurementDevice.theLightSource.ActiveWavelength, 0);
            int lResult=0;

            // Result codes are OR-ed together, so any failure bit is kept, but the result is not
            // checked afterwards.
            lResult |= (int)theCannula.GotoPosition(theSample);

            lResult |= (int)thePipettingPump.Aspirate(this.AspirateVolume, PipettingPump.Speed.sLow, 3000);

            lResult |= (int)theCannula.GotoPosition(theVialToFill);

            // The cannula goes to the air position and back into the vial before dispensing.
            theCannula.GotoAirPosition();
            lResult |= (int)theCannula.GotoPosition(theVialToFill);

            uint DispensedVolume = 0;

            for (int i = 0; i < NO_OF_SMALL_DISPENSES; ++i)
            {
                // Dispenses one unit at a time while more than one remains, at most 30 times.
                // Example: DispenseVolume 10 gives nine small dispenses, leaving 1.
                if (this.DispenseVolume - DispensedVolume > 1)
                {
                    lResult |= (int)thePipettingPump.Dispense(1, PipettingPump.Speed.sVerySlow);
                    ++DispensedVolume;
                    // Small wait to make sure no bubbles are formed.
                    Thread.Sleep(250); 
                }
            }
            
            // Wait for last dispense to finish
            Thread.Sleep(500); 
            
            // The rest is dispensed in one go, plus one extra unit. Example: 1 left gives a
            // dispense of 2.
            if (this.DispenseVolume - DispensedVolume > 0)
            {
                lResult |= (int)thePipettingPump.Dispense(this.DispenseVolume - DispensedVolume + 1, PipettingPump.Speed.sLow);
            }

            //Move out cannula to avoid dripping when cannula is moved to air position again.
            theCannula.AdjustForNewSensorOffset(-(int)((SensorPosition)theVialToFill.GetPosition()).StepsAfterSensor);

            //Aspirate a small volume to make sure there are not any drops on the tip.
            thePipettingPump.Aspirate(FINAL_ASPIRATE_VOLUME, PipettingPump.Speed.sVerySlow, 1000);
        }

       
        #endregion

        #region Resource locking

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            //Do not run this WP if an involved rack holder is ejected.
            if (theVialToFill.theRack.theRackHolder.IsEjected() || theSample.theRack.theRackHolder.IsEjected())
                return false;


            items.Add(theVialToFill);
            items.Add( theVialToFill.theRack);

            return base.DoRequestLock(items);
        }

        /// <summary>
        /// The package depends on the vial's rack as well as the racks the base class checks.
        /// </summary>
        protected override bool CheckDependentOnRack(Rack aRack)
        {
            if (theVialToFill.theRack == aRack)
                return true;

            return base.CheckDependentOnRack(aRack);
        }

        #endregion

    }
}
