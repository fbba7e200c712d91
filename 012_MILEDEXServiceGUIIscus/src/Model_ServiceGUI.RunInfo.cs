using System;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.ServiceGUI_Iscus
{
	/// <summary>
	/// Model class: the run information shown on the screens.
	/// </summary>
	public partial class Model_ServiceGUI
	{
		/// <summary>
		/// The panels of FormService and the service group (index into enabledServiceGroups, A to C)
		/// whose code unlocks them: Database goes with the production data of group A (serial number,
		/// time, submit result), Mechanical and Tests with the mechanical adjustments of group B, Sensors
		/// and Chemical with the control panel of group C.
		/// </summary>
		internal enum ServiceGroups
		{
			Database = 0,
			Mechanical = 1,
			Tests = 1,
			Sensors = 2,
			Chemical = 2
		}

		/// <summary>
		/// Runs on the UI thread (DoDispatchInfo invokes it) and hands every queued RunInfo to the
		/// screens that show it. An adjusted stepper motor position becomes the proposed position
		/// before the screens get it, so their Apply buttons write that value.
		/// </summary>
		private void DisplayRunInfo(object sender, EventArgs e)
		{
			lock (this.runInfoQueue)
			{
				while (this.runInfoQueue.Count > 0)
				{
					RunInfo runInfo = this.runInfoQueue.Dequeue() as RunInfo;

					if (runInfo is StepperMotorPositionAdjustedRI)
					{
						SetProposedPosition(runInfo as StepperMotorPositionAdjustedRI);
					}
					if (runInfo is StepperMotorPositionChangedRI && this.OnUpdateCurrentOffsets != null)
					{
						this.OnUpdateCurrentOffsets();
					}
					if (runInfo is SimpleStatusInformationRI && (runInfo as SimpleStatusInformationRI).Message.Length > 0)
					{
						ShowRunInfo((runInfo as SimpleStatusInformationRI).Message);
						FormTimedMessage.DisplayInfo((runInfo as SimpleStatusInformationRI).Message, 5000);
					}
					if (runInfo is ManualControlRI && this.theFormManualControl != null)
					{
						this.theFormManualControl.RunInfo(runInfo as ManualControlRI);
					}

					if (this.theFormStep1 != null) this.theFormStep1.DisplayRunInfo(runInfo);
					if (this.theFormStep2 != null) this.theFormStep2.DisplayRunInfo(runInfo);
					if (this.theFormStep3 != null) this.theFormStep3.DisplayRunInfo(runInfo);
					this.theFormStep4.DisplayRunInfo(runInfo);
					if (this.theFormStep5 != null) this.theFormStep5.DisplayRunInfo(runInfo);
					if (this.theFormService != null) this.theFormService.DisplayRunInfo(runInfo);
					if (this.theFormModuleTest != null) this.theFormModuleTest.DisplayRunInfo(runInfo);
					if (this.theFormDevelopment != null) this.theFormDevelopment.DisplayRunInfo(runInfo);
					if (this.formReagents != null) this.formReagents.DisplayRunInfo(runInfo);
				}
			}
		}

		/// <summary>
		/// The adjustment started at the stored position, so the proposal is the stored position
		/// plus the measured offset.
		/// </summary>
		private void SetProposedPosition(StepperMotorPositionAdjustedRI adjusted)
		{
			switch (adjusted.theMotorPosition)
			{
				case StepperMotorPosition.Reagent:
					_proposedReagentAnalysisPosition = (int)theIViewController.GetXYZPosition("ReagentAnalysis").ReaPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.Mixing:
					_proposedReagentMixPosition = (int)theIViewController.GetXYZPosition("ReagentMix").ReaPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.reaLoadPos:
					_proposedReagentLoadPosition = (int)theIViewController.GetXYZPosition("ReagentLoad").ReaPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.hatchOpenPos_reagent:
					_proposedHatchOpenPosition_Reagent = (int)theIViewController.GetXYZPosition("ReagentLoad").HatchPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.vialLoadPos:
					_proposedVialLoadPosition = (int)theIViewController.GetXYZPosition("VialLoad").ReaPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.hatchOpenPos_vial:
					_proposedHatchOpenPosition_Vial = (int)theIViewController.GetXYZPosition("VialLoad").HatchPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.ToppedOut_Rack1MoveOut:
					_proposedVialAnalysisPosition = (int)theIViewController.GetXYZPosition("VialAnalysis").ReaPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.VialLock:
					_proposedVialLockPosition = (int)theIViewController.GetXYZPosition("VialLock").HatchPosition + adjusted.Offset;
					break;
				case StepperMotorPosition.Hatch:
					_proposedHatchClosePosition = (int)theIViewController.GetXYZPosition("Normal").HatchPosition + adjusted.Offset;
					break;
			}
		}
	}
}
