/*
 * Finds the volume at which a liquid plug is centred in the measurement cell, in tenths of a
 * microlitre. DoExecute draws a 90-unit water plug at the wash bin and then 800 units of air. It
 * then steps the pump in 10-unit increments across the 800 to 1600 window, reading the VIS
 * detector after each step and walking the Stage states until the plug's far edge is seen. It
 * makes at most two passes and may verify the result with CheckCenterVolume. The result is
 * reported through FindCenterVolumeRI and saved only when it passes.
 */
using System;
using System.Collections.Generic;
using MILEDEX.Scheduling;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.IscusErrors;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.RunInformation;

namespace MILEDEX.WorkPackages
{
    class FindCenterVolumeWP : InjectionBaseWP
    {
        #region Constants
        /// <summary>
        /// States of the scan in the only order DoExecute allows. flushWater holds while liquid is
        /// read at the start, airBubble follows the first dark reading, sample follows the next
        /// liquid reading, and airAfterSample follows the next dark one.
        /// </summary>
        private enum Stage
        {
            flushWater,
            airBubble,
            sample,
            airAfterSample
        }
        /// <summary>
        /// Volumes are in tenths of a microlitre, as the division by 10.0 in the messages shows, so
        /// the window runs from 80.0 to 160.0 µL and the plug is 9.0 µL.
        /// </summary>
        private const UInt32 INTERESTING_INTERVAL_START = 800;
        private const UInt32 INTERESTING_INTERVAL_END = 1600;
        private const int SAMPLE_AND_REAGENT_VOLUME = 90;
        #endregion

        #region Member Attributes
        protected ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();
        internal bool ValidateCenterVolume = false;
        #endregion

        internal FindCenterVolumeWP(bool performValidation)
            : base ( false )
        {
            this.ValidateCenterVolume = performValidation;
        }
        
        /// <summary>
        /// Accepts a centre strictly between 845 and 1645, which is the window shifted by half the
        /// plug; for example 1095 passes and 845 fails.
        /// </summary>
        private bool IsCenterVolumeResonable( UInt32 centerVolume )
        {
            return centerVolume > INTERESTING_INTERVAL_START + SAMPLE_AND_REAGENT_VOLUME / 2 && centerVolume < INTERESTING_INTERVAL_END + SAMPLE_AND_REAGENT_VOLUME / 2;
        }

        protected override void DoGotoSafeHaven(bool aborted)
        {
            // Filed on every entry, whether or not the run was aborted, before the base safe-haven
            // handling runs.
            Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(new FindCenterVolumeError(), this, 0);

            base.DoGotoSafeHaven(aborted);
        }

        /// <summary>
        /// Takes one detector reading after InitiateMeasurement(10); as a side effect it replaces
        /// the inherited Times array.
        /// </summary>
        private UInt32 MeasureSingle()
        {
            uint[] theMeasuredValues = null;
          
            theMachine.measurementDevice.theDetector.InitiateMeasurement(10);

            theMeasuredValues = new UInt32[1];
            Times = new UInt32[1];
            theMachine.measurementDevice.theDetector.Measure(1, out theMeasuredValues, out Times);

            return theMeasuredValues[0];
        }

        /// <summary>
        /// Makes three checks with a fresh Prepare before each and a wash after the first two. Air
        /// alone drawn to centre minus 9 must read at or below the threshold. A 90-unit water plug
        /// pushed to centre minus 9, and again to centre plus 9, must read at or above it. With a
        /// centre of 1095 the air check aspirates 1086, and the water checks aspirate 90 and then
        /// 1041 or 1059. The first failing check returns false.
        /// </summary>
        private bool CheckCenterVolume(UInt32 centerVolume)
        {
            if (!this.ValidateCenterVolume)
            {
                return true;
            }

            int result = 0;

            //Pipette water into cell until centervolume is filled and verify partly (small part less and more)
            Prepare(WavelengthNames.WavelengthVIS, 1);

            // Midpoint between the water reading and the detector's VIS offset; a reading above it
            // counts as liquid in the cell.
            UInt32 aThreshold = (WaterLevel + theMachine.measurementDevice.theDetector.OffsetVIS) / 2;

            // 9 units is 10% of the 90-unit plug, matching the plus and minus 10% labels in the
            // messages.
            UInt32 totalStepDifference = 9;
            theViewFacade.DispatchRunInformation(new SimpleFeedbackRI(string.Format("Verifying center volume - 10% ({0:F1} µL) with air", (centerVolume - totalStepDifference) / 10.0)));
            result = (int)theCannula.GotoAirPosition();
            if (thePipettingPump.UseRinsePumpForCenterVolume())
            {
                result |= (int)theRinsePump.Aspirate(centerVolume - totalStepDifference);
            }
            else
            {
                result |= (int)thePipettingPump.Aspirate(centerVolume - totalStepDifference, PipettingPump.Speed.sNormal, 3000);
            }

            if (MeasureSingle() > aThreshold)
            {
                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Verifying center volume with air - FAILED"));
                return false;
            }
            else
            {
                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Center volume with air - OK"));
                theMachine.measurementDevice.theCell.CurrentAirVolume = centerVolume - totalStepDifference;
            }


            theWashVirtualDevice.WashSystem(false);


            theViewFacade.DispatchRunInformation(new SimpleFeedbackRI(string.Format("Verifying center volume - 10% ({0:F1} µL) with water", (centerVolume - totalStepDifference) / 10.0)));

            Prepare(WavelengthNames.WavelengthVIS, 1);

            result = (int)theCannula.GotoWashbinPosition(false);
            result |= (int)thePipettingPump.Aspirate(SAMPLE_AND_REAGENT_VOLUME, PipettingPump.Speed.sLow, 3000);

            result = (int)theCannula.GotoAirPosition();

            if (thePipettingPump.UseRinsePumpForCenterVolume())
            {
                // Subtracting half the plug places the plug's middle, not its front, at the target
                // volume.
                result |= (int)theRinsePump.Aspirate(centerVolume - totalStepDifference - SAMPLE_AND_REAGENT_VOLUME / 2); 
            }
            else
            {
                result |= (int)thePipettingPump.Aspirate(centerVolume - totalStepDifference - SAMPLE_AND_REAGENT_VOLUME / 2, PipettingPump.Speed.sNormal, 3000); 
            }

            if (MeasureSingle() < aThreshold)
            {
                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Verifying center volume with water sample + reagent - FAILED"));
                return false;
            }
            else
            {
                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Verifying center volume with water sample + reagent - OK"));
                theMachine.measurementDevice.theCell.CurrentAirVolume = centerVolume - totalStepDifference;
            }

            theWashVirtualDevice.WashSystem(false);

            theViewFacade.DispatchRunInformation(new SimpleFeedbackRI(string.Format("Verifying center volume + 10% ({0:F1} µL) with water", (centerVolume + totalStepDifference) / 10.0)));

            Prepare(WavelengthNames.WavelengthVIS, 1);

            result = (int)theCannula.GotoWashbinPosition(false);
            result |= (int)thePipettingPump.Aspirate(SAMPLE_AND_REAGENT_VOLUME, PipettingPump.Speed.sLow, 3000);

            result = (int)theCannula.GotoAirPosition();

            if (thePipettingPump.UseRinsePumpForCenterVolume())
            {
                result |= (int)theRinsePump.Aspirate(centerVolume + totalStepDifference - SAMPLE_AND_REAGENT_VOLUME / 2); 
            }
            else
            {
                result |= (int)thePipettingPump.Aspirate(centerVolume + totalStepDifference - SAMPLE_AND_REAGENT_VOLUME / 2, PipettingPump.Speed.sNormal, 3000); 
            }

            if (MeasureSingle() < aThreshold)
            {
                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Verifying center volume with water sample + reagent - FAILED"));
                return false;
            }
            else
            {
                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Verifying center volume with water sample + reagent - OK"));
            }





            return true;
        }

        protected override void DoExecute()
        {
            int result = 0;

            UInt32 startVolume = 0;
            UInt32 endVolume = 0;

            Stage curentStep;

            //This counter makes sure we do not loop forever
            UInt32 tries = 2;

            UInt32 aCenterVolume = 0;
            // A second pass runs only if the first found no far edge, a try remains and the centre
            // is out of range. Start and end volumes are declared outside the loop, so a pass that
            // misses an edge keeps the earlier value.
            do
            {
                // Decremented at the top of each pass, so starting from 2 the loop body runs at
                // most twice.
                --tries;

                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Turning on LED and preparing air bubble for Find Center Volume"));

                Prepare(WavelengthNames.WavelengthVIS, 1);

                result = (int)theCannula.GotoWashbinPosition(false);
                // This plug is the liquid expected between two air readings in the scan below.
                result |= (int)thePipettingPump.Aspirate(SAMPLE_AND_REAGENT_VOLUME, PipettingPump.Speed.sLow, 3000);
                result = (int)theCannula.GotoAirPosition();

                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI(string.Format("Aspirating to interesting part, {0:F1} µL", (double)(INTERESTING_INTERVAL_START + SAMPLE_AND_REAGENT_VOLUME) / 10.0)));

                if (thePipettingPump.UseRinsePumpForCenterVolume())
                {
                    result |= (int)theRinsePump.Aspirate(INTERESTING_INTERVAL_START); 
                }
                else
                {
                    result |= (int)thePipettingPump.Aspirate(INTERESTING_INTERVAL_START, PipettingPump.Speed.sNormal, 3000); 
                }
                
                curentStep = Stage.flushWater;

                UInt32 aThreshold = (WaterLevel + theMachine.measurementDevice.theDetector.OffsetVIS) / 2;

                // (1600 - 800) / 10 gives 80 steps of 10 units, covering the whole window.
                for (UInt32 i = 0; i < (INTERESTING_INTERVAL_END - INTERESTING_INTERVAL_START) / 10; ++i)
                {
                    if (thePipettingPump.UseRinsePumpForCenterVolume())
                    {
                        result |= (int)theRinsePump.Aspirate(10, true, false);
                    }
                    else
                    {
                        result |= (int)thePipettingPump.Aspirate(10, PipettingPump.Speed.sNormal, 0);
                    }

                    uint[] theMeasuredValues = null;

                    theMachine.measurementDevice.theDetector.InitiateMeasurement(10);

                    theMeasuredValues = new UInt32[1];
                    Times = new UInt32[1];
                    theMachine.measurementDevice.theDetector.Measure(1, out theMeasuredValues, out Times);

                    if (theMeasuredValues[0] > aThreshold)
                    {
                        //We see liquid in the cell
                        switch (curentStep)
                        {
                            case Stage.flushWater:
                                break;
                            case Stage.airBubble:
                                curentStep = Stage.sample;
                                // The volume counts the 90-unit plug, the 800 units already drawn
                                // and the steps so far; a first liquid reading at i = 20 gives 20
                                // * 10 + 800 + 90 = 1090.
                                startVolume = (i * 10) + INTERESTING_INTERVAL_START + SAMPLE_AND_REAGENT_VOLUME;
                                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI(string.Format("We moved past the bubble at {0:F1} µL. This is where the sample begins", (double)startVolume / 10)));
                                break;
                            case Stage.airAfterSample:
                                //This should NOT be possible because it would mean that we
                                //found a second air bubble
                                throw new Exception("Stage=None");
                        }
                    }
                    else
                    {
                        //We DO NOT see the sample.
                        switch (curentStep)
                        {
                            case Stage.flushWater:
                                curentStep = Stage.airBubble;
                                break;
                            case Stage.sample:
                                curentStep = Stage.airAfterSample;
                                // Same formula as the start edge; a dark reading at i = 30 gives
                                // 1190.
                                endVolume = (i * 10) + INTERESTING_INTERVAL_START + SAMPLE_AND_REAGENT_VOLUME;
                                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI(string.Format("We moved past the sample at {0:F1} µL. This is where the sample ends.", (double)endVolume / 10)));
                                break;
                            case Stage.airAfterSample:
                                //This should NOT be possible because it would mean that we
                                //have moved past an interesting part
                                throw new Exception("0Stage=OKeyDokey");
                        }
                    }
                    // Leaves the scan on the first air reading after the plug; any reading that
                    // matches no case above keeps the current stage.
                    if (curentStep == Stage.airAfterSample)
                    {
                        //We are pretty much done - we have seen a second air bubble
                        //Exit the for loop
                        break;
                    }
                }

                // With the example edges, the air volume is 1190 - 90 = 1100 and the centre is
                // (1090 + 1190 - 90) / 2 = 1095, that is the midpoint of the edges less half the
                // plug.
                theMachine.measurementDevice.theCell.CurrentAirVolume = endVolume - SAMPLE_AND_REAGENT_VOLUME;
                theWashVirtualDevice.WashSystem(false);
                aCenterVolume = (startVolume + endVolume - SAMPLE_AND_REAGENT_VOLUME) / 2;

                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI(string.Format("Center volume measured to {0:F1} µL.", aCenterVolume / 10.0)));
            } while (curentStep != Stage.airAfterSample && tries > 0 && !IsCenterVolumeResonable(aCenterVolume));
           
            // The range check runs first, so CheckCenterVolume, which moves liquid, is skipped for
            // an out-of-range centre. The RI is dispatched whether or not the result passed.
            bool ok = IsCenterVolumeResonable(aCenterVolume) && CheckCenterVolume(aCenterVolume);
            FindCenterVolumeRI aRI = new FindCenterVolumeRI();
            aRI.CenterVolume_deci_uL = aCenterVolume;
            aRI.OK = ok;
            ViewFacade.GetUniqueInstance().DispatchRunInformation(aRI);

            // The rinse pump is sent home whether or not the result passed.
            if (thePipettingPump.UseRinsePumpForCenterVolume())
            {
                theRinsePump.DoGotoHome();
            }
            // Only a passing result is stored, in the database as Int32 and in the cell object.
            if (ok)
            {
                //Save in database...
                DBController.GetUniqueInstance().UpdateCenterVolume((Int32)aCenterVolume);
                theMachine.measurementDevice.theCell.CenterVolume = aCenterVolume;
            }
        }

        protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
        {
            return base.DoRequestLock(items);
        }

        protected override bool CheckDependentOnRack(Rack aRack)
        {
            return base.CheckDependentOnRack(aRack);
        }
    }
}
