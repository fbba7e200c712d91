/*
 * Interactive adjustment of the load position's reagent and hatch motor offsets. Execution moves
 * the cannula via the wash bin to theRackPosition, releases X and Z, and tells the view which
 * motor position is ready to adjust. It then polls every 100 ms for steps queued by
 * MoveDeltaReagent or MoveDeltaHatch, applies them and adds them to MeasuredOffset_Rea and
 * MeasuredOffset_Hatch. The loop ends once Abort is called, after which the cannula is reset and
 * parked.
 */
using System;
using System.Threading;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Commands;
using MILEDEX.CannulaStop;


namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// Adjusts the reagent and hatch offsets of the load position.
	/// </summary>
	internal class LoadPositionOffsetsAdjustmentWP : RackOffsetAdjustmentWP
	{
		private int deltaStepsToMove_Reagent = 0;
		public int MeasuredOffset_Rea;
        
		private int deltaStepsToMove_Hatch = 0;
		public int MeasuredOffset_Hatch;

		/// <summary>
		/// Single-axis moves are refused; callers must pick a motor with MoveDeltaReagent or
		/// MoveDeltaHatch.
		/// </summary>
		protected override void DoMoveDelta (int delta_uSteps)
		{
			throw new ApplicationException("Do not use - use MoveDeltaReagent or MoveDeltaHatch instead!");
		}
		/// <summary>
		/// Only accumulates under lock(this); the DoExecute loop applies the sum on its next poll.
		/// Example: two calls with 5 before the poll give one 10-step move.
		/// </summary>
		public void MoveDeltaReagent(int delta_uSteps)
		{
			lock(this)
			{
				this.deltaStepsToMove_Reagent += delta_uSteps;
			}
		}
		public void MoveDeltaHatch(int delta_uSteps)
		{
			lock(this)
			{
				this.deltaStepsToMove_Hatch += delta_uSteps;
			}
		}
		
		public bool AdjustingReagent;
		/// <summary>
		/// AdjustingReagent only selects which motor position is announced to the view; both motors
		/// are adjusted in the loop.
		/// </summary>
		internal LoadPositionOffsetsAdjustmentWP(bool adjustingReagent) : base ()
		{
			theRackPositionEnum = RackPosition_enum.load_position;
			AdjustingReagent = adjustingReagent;
		}

		protected override void DoExecute()
		{
			Cannula theCannula = theMachine.theCannula;
			theCannula.GotoPosition(theCannula.theAboveWashBinLocation);
			theCannula.GotoPosition(theRackPosition);
			MeasuredOffset_Hatch = 0;
			MeasuredOffset_Rea   = 0;
			theCannula.ReleaseXZ();
			RunInformation.StepperMotorPositionReadyToAdjustRI stepperPositionAdjust = new RunInformation.StepperMotorPositionReadyToAdjustRI();
			stepperPositionAdjust.theMotorPosition = AdjustingReagent ? ViewLibrary.Enumerations.StepperMotorPosition.reaLoadPos : ViewLibrary.Enumerations.StepperMotorPosition.vialLoadPos;
			ViewFacade.GetUniqueInstance().DispatchRunInformation(stepperPositionAdjust);
			// Polls every 100 ms until the _aborted flag set by Abort becomes true.
			while(!_aborted)
			{
				lock(this)
				{
					if (this.deltaStepsToMove_Reagent != 0)
					{
						try
						{
							theCannula.AdjustMotorPos(this.deltaStepsToMove_Reagent, MovementDirection.DirectionReaMotor);
							this.MeasuredOffset_Rea += this.deltaStepsToMove_Reagent;
						}
						catch
						{
							// something went wrong - re-initialize cannula
							theCannula.Reset();
							// After a reset, the cannula goes back to the rack position and both
							// offsets recorded so far are reapplied; the failed step is not added
							// to either offset.
							theCannula.GotoPosition(theRackPosition);
							theCannula.ReleaseXZ();
							// After a reset, goes back to the start and reapplies the whole offsets
							// so far of both motors, since the failed step is not counted.
							theCannula.AdjustMotorPos(this.MeasuredOffset_Rea, MovementDirection.DirectionReaMotor);
							theCannula.AdjustMotorPos(this.MeasuredOffset_Hatch, MovementDirection.DirectionHatchMotor);
						}
						// Cleared even after a failure, so a failed request is dropped rather than
						// retried.
						deltaStepsToMove_Reagent = 0;
					}
					if (this.deltaStepsToMove_Hatch != 0)
					{
						try
						{
							theCannula.AdjustMotorPos(this.deltaStepsToMove_Hatch, MovementDirection.DirectionHatchMotor);
							this.MeasuredOffset_Hatch += this.deltaStepsToMove_Hatch;
						}
						catch
						{
							// something went wrong - re-initialize cannula
							theCannula.Reset();
							theCannula.GotoPosition(theRackPosition);
							theCannula.ReleaseXZ();
							theCannula.AdjustMotorPos(this.MeasuredOffset_Rea, MovementDirection.DirectionReaMotor);
							theCannula.AdjustMotorPos(this.MeasuredOffset_Hatch, MovementDirection.DirectionHatchMotor);
						}

						deltaStepsToMove_Hatch = 0;
					}
				}
				System.Threading.Thread.Sleep(100);
			}
			// Reached only after abort; the cannula is reset, then moved to the wash bin and its
			// normal position.
			theCannula.Reset();
			theCannula.GotoWashbinPosition(false);
			theCannula.GotoNormalPosition();
		}
	}
}
