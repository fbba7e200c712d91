/*
 * Work package that runs one optical test on a production test sample at a chosen wavelength.
 * Locking fails while the rack holder is ejected; otherwise the sample and its rack are claimed
 * along with the base resources. Execution prepares the detector side, aspirates sample at low
 * speed, moves to air, and then draws the cell's center volume minus 75. This draw uses the rinse
 * pump for 100 or 250 syringes and the pipetting pump otherwise. After a fixed wait it measures 21
 * points into Values and Times.
 */
using System.Collections.Generic;
using MILEDEX.CoreLibrary;
using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;
using MILEDEX.Commands;
using MILEDEX.Common;

namespace MILEDEX.WorkPackages
{
    internal class OpticalTestWP : InjectionBaseWP
    {
        // args: wavelength nm
        private const uint OPTICAL_TEST_SAMPLE_VOLUME = 150;  // must be at least 150
        /// <summary>
        /// Blocking wait in milliseconds between filling the cell and starting the measurement.
        /// </summary>
        private const int OPTICAL_TEST_WAIT_TIME_MS = 17000;
        internal WavelengthNames theWaveLength;

        /// <summary>
        /// Constructor: sequence of operations to perform in this work package.
        /// </summary>
        /// <param name="aWaveLength">The wavelength for the measurement you want to perform (WavelengthNames enum).</param>
        internal OpticalTestWP(WavelengthNames aWaveLength, ProductionTestComposite aComposite): base(false)
        {
            theWaveLength = aWaveLength;           //store wavelength for execute
            theSample = aComposite;
        }

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            // While the rack holder is ejected, nothing is added to items and the lock request
            // fails.
            if (theSample.theRack.theRackHolder.IsEjected())
            {
                return false;
            }
            items.Add(theSample);
            items.Add(theSample.theRack);

            return base.DoRequestLock(items);
        }


        protected override void DoExecute()
        {
            int returnValue = 0;

            // The same count of 21 is later passed to Measure.
            Prepare(theWaveLength, 21);

            returnValue |= (int)theCannula.GotoPosition(theSample);                    // Go to rack
            returnValue |= (int)thePipettingPump.Aspirate(OPTICAL_TEST_SAMPLE_VOLUME,
                PipettingPump.Speed.sLow, 3000);  // aspirate from sample

            returnValue |= (int)theCannula.GotoAirPosition();	      // Go to air position
            if (thePipettingPump.UseRinsePumpForCenterVolume())
            {
                // Rinse pump path, taken only for 100 or 250 syringe sizes.
                returnValue |= (int)theRinsePump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume - 75, true, true); // Aspirate cell volume
            }
            else
            {
                returnValue |= (int)thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume - 75, PipettingPump.Speed.sNormal, 0); // Aspirate cell volume
            }
            // Records the same amount just aspirated, whichever pump drew it.
            theMachine.measurementDevice.theCell.CurrentAirVolume = theMachine.measurementDevice.theCell.CenterVolume - 75;
            // Holds the executing thread for 17 s before the measurement starts.
            System.Threading.Thread.Sleep(OPTICAL_TEST_WAIT_TIME_MS);
            theMachine.measurementDevice.theDetector.InitiateMeasurement(1000);
            returnValue |= (int)theMachine.measurementDevice.theDetector.Measure(21, out Values, out Times);
        }

        protected override bool CheckDependentOnRack(Rack aRack)
        {
            // Dependent when the rack is this test's own rack, or when the base check says so.
            return theSample.theRack == aRack || base.CheckDependentOnRack(aRack);
        }

        protected override bool CheckDependentOnSample(Sample aSample)
        {
            return theSample == aSample || base.CheckDependentOnSample(aSample);
        }

    }
}
