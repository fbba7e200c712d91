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
    internal class HatchOffsetAdjustmentWP : RackOffsetAdjustmentWP
    {
        /// <summary>
        /// Pending operator delta, shared between DoMoveDelta and the DoExecute loop under a lock
        /// on this object.
        /// </summary>
        private int deltaStepsToMove;

        /// <summary>
        /// Queues the delta for the cannula; this is needed as we may interrupt the call to the cannula within this thread and can take some time.
        /// </summary>
        /// <param name="delta_uSteps"></param>
        protected override void DoMoveDelta(int delta_uSteps)
        {
            // Only queues the value so the caller never blocks on the hatch motor move.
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
            theMachine.theCannula.GotoPosition(theRackPosition);

            StepperMotorPositionReadyToAdjustRI ri = new StepperMotorPositionReadyToAdjustRI();
            // The view is told the hatch is opened so the operator can adjust it.
            ri.theMotorPosition = StepperMotorPosition.Hatch;
            ViewFacade.GetUniqueInstance().DispatchRunInformation(ri);
         
            while (!_aborted)
            {
                // The pending delta is taken under the lock and moved outside it, so DoMoveDelta
                // never waits for the motor.
                int delta;
                lock (this)
                {
                    delta = deltaStepsToMove;
                    deltaStepsToMove = 0;
                }
                if (delta != 0)
                {
                    // If the move throws, the cannula goes back to the rack position, and the
                    // offset built so far is added to the pending delta and replayed on the
                    // next pass.
                    try
                    {
                        theMachine.theCannula.AdjustMotorPos(delta, MovementDirection.DirectionHatchMotor);
                        // Accumulated only after a successful move, so MeasuredOffset matches
                        // the hardware.
                        MeasuredOffset += delta;
                    }
                    catch  
                    {
                        // The reset makes the cannula forget the rack position as its last
                        // target, which the relative moves left untouched.
                        theMachine.theCannula.Reset();
                        theMachine.theCannula.GotoPosition(theRackPosition);
                        lock (this) deltaStepsToMove += MeasuredOffset;
                        MeasuredOffset = 0;
                    }
                }
                System.Threading.Thread.Sleep(100);
            }
   
            // Always reset and park at the wash bin when the operator aborts.
            theMachine.theCannula.Reset();
            theMachine.theCannula.GotoWashbinPosition(false);

        }
    }
}
