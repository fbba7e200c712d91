/*
 * Lets an operator step the reagent motor by hand at a rack position. DoMoveDelta can be called
 * from another thread and adds steps to a pending total under a lock. DoExecute polls that total
 * every 100 ms, moves the motor and adds the steps to MeasuredOffset until aborted, then resets
 * the cannula and sends it to the washbin.
 */
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Commands;
using System.Threading;

namespace MILEDEX.WorkPackages
{
	internal class ReagentOffsetAdjustmentWP : RackOffsetAdjustmentWP
	{
		
		int deltaStepsToMove = 0;
						  
		public ReagentOffsetAdjustmentWP()
		{
		}

		protected override void DoMoveDelta(int delta_uSteps)
		{
			lock(this)
			{
				deltaStepsToMove += delta_uSteps;
			}
		}

		protected override void DoExecute()
		{
			theMachine.theCannula.GotoPosition(theRackPosition);
			MeasuredOffset = 0;
			theMachine.theCannula.ReleaseXZ();
			
			StepperMotorPositionReadyToAdjustRI r = new StepperMotorPositionReadyToAdjustRI();
			// Other rack positions leave the run information's motor position at its default.
			if(this.theRackPositionEnum == Common.RackPosition_enum.mix_position)
				r.theMotorPosition = StepperMotorPosition.Mixing;
			else if(this.theRackPositionEnum == Common.RackPosition_enum.analysis_position)
				r.theMotorPosition = StepperMotorPosition.Reagent;
			CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(r);
			
			while(!_aborted)
			{
				lock(this)
				{
					if(this.deltaStepsToMove != 0)
					{
						try
						{
							theMachine.theCannula.AdjustMotorPos(deltaStepsToMove, MovementDirection.DirectionReaMotor);
							MeasuredOffset +=  deltaStepsToMove;
						}
						catch
						{
							theMachine.theCannula.Reset();
							theMachine.theCannula.GotoPosition(theRackPosition);
							theMachine.theCannula.ReleaseXZ();
							// After a failed move the cannula is re-homed and the offset built up
							// so far is applied again.
							theMachine.theCannula.AdjustMotorPos(MeasuredOffset, MovementDirection.DirectionReaMotor);
						}
						// Cleared even after a failure, so a failed delta is dropped rather than
						// retried.
						deltaStepsToMove = 0;
					}
				}
				Thread.Sleep(100);
			}
			theMachine.theCannula.Reset();
			theMachine.theCannula.GotoWashbinPosition(false);
		}
	}
}
