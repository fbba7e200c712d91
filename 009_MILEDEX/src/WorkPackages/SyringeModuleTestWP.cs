/*
 * Cycles the rinse, pipetting and return pumps after parking the cannula at the washbin. It ORs
 * each command's result code into one value, so Success holds only if every result casts to 0.
 */
using System;
using System.Collections.Generic;
using MILEDEX.DeviceProxies;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.WorkPackages
{
    internal class SyringeModuleTestWP : ModuleTestWP
    {
        #region constants

        private const uint ASPIRATE_MAX_PIPETTING = 1800;
        private const uint ASPIRATE_MAX_RINSE = 3000;
        private const int NO_OF_PUMP_ITERATIONS_IN_TEST = 50;

        private Cannula theCannula = Cannula.GetUniqueInstance();

        /// <summary>
        /// Run count, decremented before the loop test. With the default UInt32.MaxValue the test
        /// runs until _abort is set; with 3 it runs exactly three cycles (3→2, 2→1, 1→0, then
        /// stops).
        /// </summary>
        internal uint Iterations = UInt32.MaxValue;

        #endregion

        #region methods

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            items.Add(theCannula);
            items.Add(theMachine.thePipettingPump);
            items.Add(theMachine.theRinsePump);
            items.Add(theMachine.theReturnPump);
            return base.DoRequestLock(items);
        }

        protected override void DoGotoSafeHaven(bool aborted)
        {
            theCannula.GoToSafeHaven(aborted);
            base.DoGotoSafeHaven(aborted);
        }
        
        /// <summary>
        /// A recovered_but_OK result bumps errorCount and sends failure feedback with the running
        /// count; every result is returned as its integer value for the caller to OR.
        /// </summary>
        private int CheckResult(HardwareCommandResult cmdRes, String failFeedback, ref int errorCount)
        {
            if (cmdRes == HardwareCommandResult.recovered_but_OK)
            {
                errorCount++;
                String feedback = String.Format("{0}. Errorcount = {1}", failFeedback, errorCount);
                theViewFacade.DispatchRunInformation(new ModuleTestFailFeedbackRI(feedback));
            }
            return (int) cmdRes;
        } 

        protected override void DoExecute()
        {
            theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Starting Syringe Module Test"));
			theCannula.GotoWashbinPosition(false);

            int result = 0; int errorCount = 0;
            do 
            {
                Iterations--;
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Testing Wash Syringe"));
                // ErrorString names the command about to run and is cleared only after a full
                // cycle, so if a command throws it still names the step that failed.
                ErrorString = "Failed when running wash syringe";
                result |= CheckResult(theMachine.theRinsePump.Pump(ASPIRATE_MAX_RINSE), ErrorString, ref errorCount); 
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Testing Pipetting Syringe"));
                ErrorString = "Failed aspirating pipetting syringe";
                result |= CheckResult(theMachine.thePipettingPump.Aspirate(ASPIRATE_MAX_PIPETTING, PipettingPump.Speed.sNormal, 3000), ErrorString, ref errorCount);
                ErrorString = "Failed emptying pipetting syringe";
				result |= CheckResult(theMachine.thePipettingPump.EmptySyringe(PipettingPump.Speed.sNormal), ErrorString, ref errorCount); 
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Please check that the return pump is pumping. (Check sound)"));
				ErrorString = "Failed running the return pump (emptying the wash bin)";
				result |= CheckResult(theMachine.theReturnPump.ForcePump(NO_OF_PUMP_ITERATIONS_IN_TEST), ErrorString, ref errorCount);
                ErrorString = "";
           } while (!_abort && Iterations > 0); 
           // Reached only if no command threw; _completedOK then marks the run finished even when
           // _success is false.
           _success = (result == 0);
           _completedOK = true; 
        }

        #endregion
    }

}
