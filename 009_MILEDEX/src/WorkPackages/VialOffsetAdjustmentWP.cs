using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.CannulaStop;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.RunInformation;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// Performs the initial calibration. Needs to be executed on its own
    /// </summary>
    internal class VialOffsetAdjustmentWP : RackOffsetAdjustmentWP
    {
        /// <summary>
        /// Written by the caller's thread in DoMoveDelta and drained by the DoExecute loop; both
        /// sides lock this object.
        /// </summary>
        private int deltaStepsToMove;

        /// <summary>
        /// Queues the delta for the cannula; this is needed as we may interrupt the call to the cannula within this thread and can take some time.
        /// </summary>
        /// <param name="delta_uSteps"></param>
        protected override void DoMoveDelta(int delta_uSteps)
        {
            // Only accumulates under the lock, so several quick nudges add up and the caller never
            // waits on the slow motor move.
            lock (this) deltaStepsToMove += delta_uSteps;
        }

        /// <summary>
        /// Overloaded DoExecute function.
        /// Starts the corresponding calibration algorithm.
        /// </summary>
        protected override void DoExecute()
        {
            theMachine.theCannula.GotoAirPosition();
            theMachine.theCannula.ReleaseXZ();

            foreach (var rh in theMachine.theRackHolders)
            {
                rh.Reset();
            }
            // The holders are reset before this move so the cannula reaches the rack position from
            // a known state.
            theMachine.theCannula.GotoPosition(theRackPosition);

            StepperMotorPositionReadyToAdjustRI ri = new StepperMotorPositionReadyToAdjustRI();
            if (theRackPositionEnum == RackPosition_enum.analysis_position)
            {
                ri.theMotorPosition = StepperMotorPosition.ToppedOut_Rack1MoveOut;
            }
            ViewFacade.GetUniqueInstance().DispatchRunInformation(ri);

            while (!_aborted)
            {
                // Takes and clears the pending delta inside the lock and moves outside it, so a
                // nudge arriving during the move does not wait and is applied next round.
                int delta;
                lock (this)
                {
                    delta = deltaStepsToMove;
                    deltaStepsToMove = 0;
                }
                if (delta != 0)
                {
                    theMachine.theCannula.AdjustMotorPos(delta, MovementDirection.DirectionReaMotor);
                    // MeasuredOffset is the running sum of applied deltas, e.g. +40 then -15
                    // gives 25.
                    MeasuredOffset += delta;
                }
                // Polls about ten times per second; the final offset is what remains when abort
                // ends the loop.
                System.Threading.Thread.Sleep(100);
            }

            theMachine.theCannula.Reset();
            theMachine.theCannula.GotoWashbinPosition(false);
        }
    }
}
