/*
 * Runs an XZR module test as a work package. It locks the cannula and every rack holder, then
 * sends cannula positioning commands to the wash bin, to the load, normal and back positions of
 * the vial and reagent holders, and to every bottle and vial location, recording each command's
 * outcome. When detailed is set, it first guides an operator through removing and reinserting all
 * bottles and vials, placing them one position at a time, and pressing and releasing the detection
 * bar. Throughout, it polls sensors and throws on a timeout or an unexpected sensor. The movement
 * sequence repeats for Iterations passes or until an abort. Any recovered command clears _success,
 * and _completedOK is set only when DoExecute returns normally.
 */
using MILEDEX.DeviceProxies;
using System;
using System.Collections.Generic;
using System.Threading;
using MILEDEX.RunInformation;
using MILEDEX.AdapterLibrary;
using MILEDEX.WorkPackages;
using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;
namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// Relies on ModuleTestWP for theMachine, theViewFacade, MinorErrors, _abort, _success and
	/// _completedOK, none of which is declared in this class.
	/// </summary>
	internal class XZRModuleTestWP : ModuleTestWP
	{
		#region fields

        /// <summary>
        /// Counts one-second polling passes rather than measuring time: each timed wait sleeps 1000
        /// ms per pass and also spends time reading sensors, so a wait lasts at least 120 seconds
        /// before it throws.
        /// </summary>
        private const int TIMEOUT_IN_SECONDS = 120;

		/// <summary>
		/// The shared cannula instance; DoRequestLock adds it to the lock request, and
		/// DoGotoSafeHaven parks it.
		/// </summary>
		private Cannula theCannula = Cannula.GetUniqueInstance();
		/// <summary>
		/// Holds the passes left in the main loop. It is decremented at the start of each pass, so
		/// the default of 5 gives five passes unless _abort is set.
		/// </summary>
		internal uint Iterations = 5;
		/// <summary>
		/// When true, DoExecute runs the interactive bottle, vial and detection-bar section between
		/// the load moves and the main loop.
		/// </summary>
		internal bool detailed = true;

        /// <summary>
        /// DoExecute assigns this to the holder whose CodeAndShellOrder is 2, and reagentRackHolder
        /// to the one with order 1. Every later step dereferences both, so both holders are
        /// expected to exist.
        /// </summary>
        private RackHolder vialRackHolder;
        private RackHolder reagentRackHolder;

		#endregion


		#region methods

		/// <summary>
		/// Adds the cannula and every rack holder to the request list, then hands the list to the
		/// base and returns its result unchanged.
		/// </summary>
		protected override bool DoRequestLock(List<LockableResource> items)
		{
			items.Add(theCannula);
			items.AddRange(theMachine.theRackHolders.ToArray());

			return base.DoRequestLock(items);
		}

		/// <summary>
		/// Parks the cannula before the base safe-haven handling runs, and passes the aborted flag
		/// to both.
		/// </summary>
		protected override void DoGotoSafeHaven(bool aborted)
		{
			theCannula.GoToSafeHaven(aborted);

			base.DoGotoSafeHaven(aborted);
		}

        /// <summary>
        /// Returns the command result as an int so callers can OR it into hadError: 0 for All_OK
        /// and 1 for recovered_but_OK. A recovered result also counts a minor error and dispatches
        /// failFeedback as a warning, so that step still clears _success at the end.
        /// </summary>
        private int CheckResult(HardwareCommandResult cmdRes, string failFeedback)
        {
            if (cmdRes == HardwareCommandResult.recovered_but_OK)
            {
                MinorErrors++;
                theViewFacade.DispatchRunInformation(new ModuleTestWarningFeedbackRI(failFeedback));
            }
            return (int)cmdRes;
        }

        /// <summary>
        /// Counts sensed vials in a way that depends on the hardware generation. Old hardware reads
        /// one sensor per entry of POSITION_VIAL_PATTERNS, the two newer generations read vial
        /// sensors 1 to 16, and any other hardware value yields 0.
        /// </summary>
        private int CountPresentVials()
        {
            int vialCntRes = 0;

            switch (theMachine.Hardware)
            {
                case Common.ISCUSHardwareVersion.hwvOldISCUS:
                    foreach (uint thePattern in Parameters.POSITION_VIAL_PATTERNS)
                    {
                        if (theMachine.GetSensor(thePattern))
                        {
                            vialCntRes++;
                        }
                    }
                    break;
                case Common.ISCUSHardwareVersion.hwvFORSCUS:
                case Common.ISCUSHardwareVersion.hwvNewISCUS:
                    // Vial sensor indices start at 1 here, matching the vial placement loop in
                    // DoExecute.
                    for (int i = 1; i<=16; i++)
                    {
                        if (theMachine.GetVialSensor(i))
                        {
                            vialCntRes++;
                        }
                    }
                    break;
            }

            return vialCntRes;            
        }



		/// <summary>
		/// Runs the whole test on the calling thread and blocks in Thread.Sleep while waiting for
		/// the operator. _success is cleared first, so any exception thrown by a timeout or a
		/// sensor check leaves it false and skips the final assignments.
		/// </summary>
		protected override void DoExecute()
		{

			theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Starting XZR Module Test"));
			_success = false;

            // Accumulates command results with bitwise OR. For results 0, 1 and 0 it ends as 1,
            // and any non-zero value makes _success false at the end.
            int hadError = 0;

            hadError |= CheckResult(theCannula.GotoWashbinPosition(true), "Failed going to the wash-bin (on first attempt)");

            // Identify the reagent and vial rack holders
            foreach (RackHolder theRH in theMachine.theRackHolders)
            {
                // Order 2 marks the vial holder and order 1 the reagent holder. If several holders
                // share an order, the last one in theRackHolders wins.
                if (theRH.CodeAndShellOrder == 2)
                {
                    vialRackHolder = theRH;
                }
                else if (theRH.CodeAndShellOrder == 1)
                {
                    reagentRackHolder = theRH;
                    if ((reagentRackHolder.theRack != null) && (reagentRackHolder.RackCanBeRemoved) && (reagentRackHolder.RackIsPhysicallyPresent(null)) && (reagentRackHolder.theRack is ReagentSet))
                    {
                        string rackCode = ((ReagentSet)reagentRackHolder.theRack).RackCode;
                    }
                }
            }

            // Both holders' load positions are visited before any operator step; recovered moves
            // here count toward hadError like the others.
            hadError |= CheckResult(theCannula.GotoPosition(vialRackHolder.LoadPosition), "Failed moving vial to load (on first attempt)");
            hadError |= CheckResult(theCannula.GotoPosition(reagentRackHolder.LoadPosition), "Failed moving reagent to load (on first attempt)");
            if (detailed)
            {
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Please remove all (reagent) bottles"));

                // Starts a fresh countdown for the bottle-removal wait.
                int waitCounter = TIMEOUT_IN_SECONDS;
                theMachine.theVialDetector.InhibitPolling(false, false);
                #region wait for bottle removal
                bool noBottles = false;
                // Each pass scans the bottle positions and stops at the first occupied sensor; the
                // loop exits only after a whole pass finds none. If theBottlePositions is empty,
                // it exits after the first pass.
                while (!noBottles)
                {
                    noBottles = true;
                    foreach (BottlePosition bottlePosition in theMachine.theBottlePositions)
                    {
                        if (theMachine.GetBottleSensor(bottlePosition.BottleNumber))
                        {
                            noBottles = false;
                            break;
                        }
                    }
                    Thread.Sleep(1000);
                    waitCounter--;
                    if (waitCounter <= 0)
                    {
                        theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Timeout before all bottles were removed"));
                        throw new ApplicationException("Timeout");
                    }
                }
                #endregion

                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("OK. Please remove all vials"));

                #region wait for vial removal
                waitCounter = TIMEOUT_IN_SECONDS;
                // Polls the vial count once a second until it reads zero. On hardware that
                // CountPresentVials does not handle, the count is already 0, so this wait ends on
                // its first check.
                while (CountPresentVials() > 0)
                {
                    Thread.Sleep(1000);
                    waitCounter--;
                    if (waitCounter <= 0)
                    {
                        theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Timeout before all vials were removed"));
                        throw new ApplicationException("Timeout");
                    }

                }
                #endregion


                // The prompt asks for a single bottle to be moved along the positions, which is
                // what the checks below enforce.
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("OK. Place a reagent bottles in the first position, starting from the left. Lift the bottle and put it in position two... continue with all positions."));

                // List all bottle numbers (unsorted)
                Converter<BottlePosition, int> convert = delegate(BottlePosition bp) { return bp.BottleNumber; };
                // The bottle numbers are sorted ascending, so the operator is prompted for them
                // one at a time in increasing order, whatever order theBottlePositions holds them
                // in.
                List<int> bottleNumbers = theMachine.theBottlePositions.ConvertAll<int>(convert);
                // Sort the numbers..
                bottleNumbers.Sort();
                // Go trough the bottle numbers...
                foreach (int bottleNumber in bottleNumbers)
                {
                    // Don't continue untill sensor bottleNumber is activated...
                    while (true)
                    {
                        // Polls every 100 ms with no timeout and no abort check, so the test waits
                        // here until this bottle's sensor turns on.
                        if (theMachine.GetBottleSensor(bottleNumber))
                        {
                            // Sensor is detected, but make sure no other sensors
                            // active..
                            foreach (int aNo in bottleNumbers)
                            {
                                // Exactly one bottle sensor may be on. The check runs only once
                                // the expected sensor is on, so the bottle must already have been
                                // lifted off the previous position; leaving it there throws.
                                if (aNo == bottleNumber) continue;
                                if (theMachine.GetBottleSensor(aNo))
                                {
                                    string msg = String.Format("Sensor for reagent {0} was unexpectedly activated.", aNo);
                                    theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI(msg));
                                    throw new ApplicationException(msg);
                                }
                            }
                            // A non-zero vial pattern is taken to mean that at least one vial
                            // sensor is on, which is not allowed while bottles are being placed.
                            uint aPattern = theMachine.GetVialSensors();
                            if (aPattern > 0)
                            {
                                string msg = String.Format("Vial(s) were unexpectedly activated! Vial pattern = {0}", aPattern);
                                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI(msg));
                                throw new ApplicationException(msg);
                            }

                            // The detection message for this bottle goes to the view before the
                            // loop moves on to the next bottle number.
                            theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI(String.Format("Bottle {0} detected.", bottleNumber)));
                            break;
                        }

                        Thread.Sleep(100);

                    }
                    Thread.Sleep(100);
                }
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("OK. Remove the reagent bottle. Place a vial in the first position, starting from the left. Lift the vial and put it in position two... continue with all positions."));

                // Go get the vials...
                for (int i = 1; i <= 16; i++)
                {
                    // The vial positions are fixed at 1 to 16 for every hardware generation. The
                    // same one-at-a-time rule applies as in the bottle loop, again with no
                    // timeout: only sensor i may be on.
                    while (true)
                    {
                        if (theMachine.GetVialSensor(i))
                        {
                            // Sensor is detected, but make sure no other sensors
                            // active..
                            for (int aNo = 1; aNo <= 16; aNo++)
                            {
                                if (aNo == i) continue;
                                if (theMachine.GetVialSensor(aNo))
                                {
                                    string msg = String.Format("Sensor for vial {0} was unexpectedly activated.", aNo);
                                    theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI(msg));
                                    throw new ApplicationException(msg);
                                }
                            }
                            // The reagent bottle from the previous step must already be removed;
                            // otherwise the non-zero bottle pattern throws on the first vial.
                            uint aPattern = theMachine.GetBottleSensors();
                            if (aPattern > 0)
                            {
                                string msg = String.Format("Bottle(s) were unexpectedly activated! Bottle pattern = {0}", aPattern);
                                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI(msg));
                                throw new ApplicationException(msg);
                            }
                            theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI(String.Format("Vial {0} detected.", i)));
                            break;
                        }

                        Thread.Sleep(100);

                    }
                    Thread.Sleep(100);
                }


                // From here on, each wait has a 120-pass timeout again, unlike the placement loops
                // above.
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("OK. Please insert all (reagent) bottles again"));

                #region wait for bottle insertion

                waitCounter = TIMEOUT_IN_SECONDS;
                bool allBottlesInserted = false;
                while (!allBottlesInserted)
                {
                    // Each pass sets the flag only if every bottle position reports a bottle,
                    // stopping at the first empty one.
                    foreach (BottlePosition bottlePosition in theMachine.theBottlePositions)
                    {
                        allBottlesInserted = true;
                        if (!theMachine.GetBottleSensor(bottlePosition.BottleNumber))
                        {
                            allBottlesInserted = false;
                            break;
                        }
                    }
                    // The countdown runs even on the pass that finds all bottles present, because
                    // the flag is tested only when the loop condition is next evaluated.
                    Thread.Sleep(1000);
                    waitCounter--;
                    if (waitCounter <= 0)
                    {
                        theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Timeout before all bottles were inserted again"));
                        throw new ApplicationException("Timeout");
                    }
                }


                #endregion

                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("OK. Please insert all vials again"));

                #region wait for vial insertion
                waitCounter = TIMEOUT_IN_SECONDS;
                // Waits until the sensed vial count reaches theRackManager.NoOfVials, not a fixed
                // 16.
                while (CountPresentVials() < theMachine.theRackManager.NoOfVials)
                {
                    Thread.Sleep(1000);
                    waitCounter--;
                    if (waitCounter <= 0)
                    {
                        theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Timeout before all vials were inserted again"));
                        throw new ApplicationException("Timeout");
                    }

                }
                #endregion

                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("OK. Please press the detection bar"));

                #region wait for detection bar press
                waitCounter = TIMEOUT_IN_SECONDS;
                // The detection bar is read through the RACK_NOT_OK_PATTERN sensor. The test waits
                // for it to turn on here, then for it to turn off below, each within its own
                // countdown.
                while (!Machine.GetUniqueInstance().GetSensor(Parameters.RACK_NOT_OK_PATTERN))
                {
                    Thread.Sleep(1000);
                    waitCounter--;
                    if (waitCounter <= 0)
                    {
                        theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Timeout"));
                        throw new ApplicationException("Timeout");
                    }

                }
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("OK. Please release the detection bar"));
                #endregion

                waitCounter = TIMEOUT_IN_SECONDS;
                // The second wait: the same sensor must go off again before the fresh countdown
                // runs out.
                while (Machine.GetUniqueInstance().GetSensor(Parameters.RACK_NOT_OK_PATTERN))
                {
                    Thread.Sleep(1000);
                    waitCounter--;
                    if (waitCounter <= 0)
                    {
                        theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Timeout"));
                        throw new ApplicationException("Timeout");
                    }
                }


            }

            #region Main loop
            // At least one pass always runs, because _abort and Iterations are checked only at the
            // end of a pass.
            do
            {
                Iterations--;

                #region Main testing sequence (to be repeated)

                // Each pass sends both holders to normal, to back and to normal again. The results
                // feed hadError together with the cup visits below.
                hadError |= CheckResult(theCannula.GotoPosition(reagentRackHolder.NormalPosition), "Failed moving reagent to analysis (on first attempt)");
                hadError |= CheckResult(theCannula.GotoPosition(vialRackHolder.NormalPosition), "Failed moving vial to analysis (on first attempt)");
                theCannula.GotoPosition(reagentRackHolder.BackPosition);
                hadError |= CheckResult(theCannula.GotoPosition(reagentRackHolder.BackPosition), "Failed moving reagent to mix (on first attempt)");
                hadError |= CheckResult(theCannula.GotoPosition(vialRackHolder.BackPosition), "Failed moving vial to lock (on first attempt)");

                hadError |= CheckResult(theCannula.GotoPosition(reagentRackHolder.NormalPosition), "Failed moving reagent to analysis (on first attempt)");
                hadError |= CheckResult(theCannula.GotoPosition(vialRackHolder.NormalPosition), "Failed moving vial to analysis (on first attempt)");

                // Start with taking the cannula to the zero-position - lest it was left in the 3-up position
                theCannula.Reset();

                // Take the cannula to the washbin
                theCannula.GotoWashbinPosition(false);

                // Go and visit the cups
                if (reagentRackHolder.theRack != null)
                {
                    // Bottle positions are visited only when a rack is on the reagent holder. Vial
                    // locations are visited only when there are racks on both holders, because the
                    // vial loop sits inside the reagent check.
                    foreach (BottlePosition aBP in this.theMachine.theBottlePositions)
                    {
                        // Each message names the bottle, so a warning from a recovered move shows
                        // which position caused it.
                        hadError |= CheckResult(theCannula.GotoPosition(aBP), string.Format("Failed going to reagent {0}(on first attempt)",aBP.BottleNumber));
                    }
                    if (vialRackHolder.theRack != null)
                    foreach (VialLocation aVP in vialRackHolder.theRack.fVialLocations)
                    {
                        hadError |= CheckResult(theCannula.GotoPosition(aVP), string.Format("Failed going to vial {0} (on first attempt)",aVP.VialNumber));
                    }
                 }
                // Back to the washbin
                hadError |= CheckResult(theCannula.GotoWashbinPosition(false), "Failed going to the wash-bin (on first attempt)");

                #endregion

            } while (!_abort && Iterations > 0);
            #endregion

            // Success requires every checked command to have returned All_OK. With results 0, 0
            // and 1 across a run, hadError is 1 and _success is false, even though the test ran to
            // the end.
            _success = hadError == 0;
            // Reached only when no timeout or sensor exception was thrown. It marks that the
            // sequence finished, independent of _success.
            _completedOK = true;
        }

		#endregion
	}
}
