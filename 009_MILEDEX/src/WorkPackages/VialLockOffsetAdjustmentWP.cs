/*
 * Prepares the cannula and rack holders for a manual vial-lock or analysis-position adjustment,
 * waits until the work package is aborted, then stores an offset and parks the cannula at the wash
 * bin. For the lock position the cannula goes to the wash bin first; otherwise it lifts to air and
 * releases X and Z. A run-information message tells the view which motor position is ready to
 * adjust.
 */
using System;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using System.Runtime;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// WP to do the lock offset adjustment for renovated MILEDEX V2.8
    /// A stand alone version of WP HWFactoryAdjustmentWP which can be used in repair and maintenance mode
    /// </summary>
    internal class VialLockOffsetAdjustmentWP : VialOffsetAdjustmentWP
    {
        protected override void DoExecute()
        {
            int offsetSteps;
            uint Zstart = 0, Zend = 0;

            // Go to wash bin postion
            if (theRackPositionEnum == RackPosition_enum.lock_position)
            {
                theMachine.theCannula.GotoWashbinPosition(false);
            }
            else
            {
                theMachine.theCannula.GotoAirPosition();
                theMachine.theCannula.ReleaseXZ();
            }
            RackHolder theMotorRackHolder = null;
            // Every holder is reset, and the last one whose CodeAndShellOrder equals 2 is kept for
            // release.
            foreach (RackHolder rh in theMachine.theRackHolders)
            {
                rh.Reset();
                if (rh.CodeAndShellOrder == 2)
                {
                    theMotorRackHolder = rh;
                }
            }

            theMotorRackHolder.Release();

            StepperMotorPositionReadyToAdjustRI ri = new StepperMotorPositionReadyToAdjustRI();
            // For a position that is neither analysis nor lock, the message goes out with its
            // default motor position.
            if (theRackPositionEnum == RackPosition_enum.analysis_position)
            {
                ri.theMotorPosition = StepperMotorPosition.ToppedOut_Rack1MoveOut;
            }
            else if (theRackPositionEnum == RackPosition_enum.lock_position)
            {
                ri.theMotorPosition = StepperMotorPosition.VialLock;
            }
            ViewFacade.GetUniqueInstance().DispatchRunInformation(ri);

            // Only polls every 100 ms; execution continues once _aborted is set elsewhere.
            while (!_aborted)
            {
                System.Threading.Thread.Sleep(100);
            }

            // Calculate how many encoders steps between top end centerline and sensor centerline.
            offsetSteps = (int)Math.Round(ENCODER_TO_uSteps * (int)(Zend - Zstart));

            MeasuredOffset = offsetSteps;

			if (theRackPositionEnum == RackPosition_enum.lock_position)
			{
                theMachine.theCannula.Reset();
				theMachine.theCannula.GotoWashbinPosition(false);
			}
			else
			{
                // Only this branch resets the released rack holder again.
                theMachine.theCannula.Reset();
                theMachine.theCannula.GotoWashbinPosition(false);
                theMotorRackHolder.Reset();
            }
        }


    }
}
