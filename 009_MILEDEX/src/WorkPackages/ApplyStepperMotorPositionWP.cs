/*
 * Saves new stepper motor values to the database. Each value is written both to the in-memory
 * points that share a named position's database identity and to that position's database row.
 * DoExecute walks the motor positions and new values pairwise and expands each motor position into
 * a fixed set of named positions. UpdateAllKnownPoints writes each one, and after any rea change
 * it recomputes and stores the hatch trigger position. After every pair a run information message
 * is dispatched. Once all values are applied, the cannula is reset and parked, and the rack
 * holders are marked as not ejected, which is why the cannula and rack holders are locked.
 */
using System;
using System.Collections.Generic;
using MILEDEX.Commands;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.DeviceProxies;
using MILEDEX.Common;

namespace MILEDEX.WorkPackages
{
  /// <summary>
  /// Used to save stepper motor positions into db file
  /// </summary>
  class ApplyStepperMotorPositionWP : WorkPackage
  {
    /// <summary>
    /// Paired by index with theNewValues; DoExecute reads theNewValues[index] for each motor
    /// position, so the value array must be at least as long as this one.
    /// </summary>
    StepperMotorPosition[] theMotorPositions;
    Int32[] theNewValues;
    /// <summary>
    /// Singletons captured when the work package is constructed and used for every update and
    /// hardware move.
    /// </summary>
    Machine theMachine = Machine.GetUniqueInstance();
    CoreLibrary.DBController theDBController = CoreLibrary.DBController.GetUniqueInstance();

    public ApplyStepperMotorPositionWP(StepperMotorPosition[] motorPositions, Int32[] newValues)
    {
      this.theMotorPositions = motorPositions;
      this.theNewValues = newValues;
      this.Priority = PRIORITY_BASE_ProductionTest;
    }

    /// <summary>
    /// Claims the cannula and every rack holder, the devices DoExecute moves or changes after the
    /// values are saved.
    /// </summary>
    protected override bool DoRequestLock(System.Collections.Generic.List<DeviceProxies.LockableResource> items)
    {
      items.Add(theMachine.theCannula);
      items.AddRange(theMachine.theRackHolders.ToArray());
      return base.DoRequestLock(items);
    }

    /// <summary>
    /// Selects which value of a position gets updated: the rea value or the hatch value.
    /// </summary>
    enum MotorPosToUpdate_enum { rea, hatch };
    /// <summary>
    /// Looks up the named position in the database and returns without changing anything if the
    /// name is unknown, so names that do not exist for this machine are skipped quietly. Otherwise
    /// it updates the in-memory points first and then the database row.
    /// </summary>
    private void UpdateAllKnownPoints(String posName, MotorPosToUpdate_enum motorPosToUpdate, Int32 theNewValue)
    {
      MILEDEX.ViewLibrary.XYZPositionInfo pos = theDBController.GetXYZPosition(posName);
      if (pos == null)
      {
        return;
      }
      // Several in-memory points can carry the same database identity, and every one that matches
      // receives the new value.
      foreach (CannulaStop.XYZPosition aXYZPosition in MILEDEX.CannulaStop.XYZPosition.AllKnownPoints_CAUTION_USE_ONLY_IN_SERVICE_MODE)
      {
        if (aXYZPosition.DatabaseIdentity == pos.PositionID)
        {
          switch (motorPosToUpdate)
          {
            case MotorPosToUpdate_enum.hatch:
              aXYZPosition.SetHatchPosition_CAUTION_USE_ONLY_IN_SERVICE_MODE((UInt32)theNewValue);
              break;

            case MotorPosToUpdate_enum.rea:
              aXYZPosition.SetReaPosition_CAUTION_USE_ONLY_IN_SERVICE_MODE((UInt32)theNewValue);
              break;
          }
        }
      }

      // The database row is written only after the in-memory points, using the name rather than
      // the identity.
      switch (motorPosToUpdate)
      {
        case MotorPosToUpdate_enum.hatch:
          theDBController.UpdateXYZPosition_Hatch(posName, theNewValue);
          break;

        case MotorPosToUpdate_enum.rea:
          theDBController.UpdateXYZPosition_Rea(posName, theNewValue);
          break;
      }

      // Only rea changes affect the hatch trigger, because the trigger is derived from rea values
      // of other positions. It is recomputed on every rea call, so a multi-position update
      // recomputes it several times, each time from the latest stored values.
      if (motorPosToUpdate == MotorPosToUpdate_enum.rea)
      {
        //recalculate Hatch trigger posotion
        Int32 newPosition = 0;
        // For any hardware value not listed below, newPosition stays 0 and 0 is what gets stored.
        switch (theMachine.Hardware)
        {
          case ISCUSHardwareVersion.hwvOldISCUS:
            {
              MILEDEX.ViewLibrary.XYZPositionInfo reagentLoadPos = theDBController.GetXYZPosition("ReagentLoad");
              MILEDEX.ViewLibrary.XYZPositionInfo normalPos = theDBController.GetXYZPosition("Normal");
              // The trigger is the midpoint of two rea values. Because the cast applies to the sum
              // before the integer division, ReagentLoad 1001 and Normal 3000 give 4001 / 2 =
              // 2000.
              newPosition = (Int32)(reagentLoadPos.ReaPosition + normalPos.ReaPosition) / 2;
            };
            break;

          case ISCUSHardwareVersion.hwvNewISCUS:
          case ISCUSHardwareVersion.hwvFORSCUS:
            {
              MILEDEX.ViewLibrary.XYZPositionInfo vialLoadPos = theDBController.GetXYZPosition("VialLoad");
              MILEDEX.ViewLibrary.XYZPositionInfo reagentAnalysisPos = theDBController.GetXYZPosition("ReagentAnalysis");
              // Here the midpoint is taken between VialLoad and ReagentAnalysis instead, e.g. 1000
              // and 5000 give 3000.
              newPosition = (Int32)(vialLoadPos.ReaPosition + reagentAnalysisPos.ReaPosition) / 2;
            }
            break;

        }
        // Persisted per machine serial number and mirrored in the static field, so moves made
        // later in this session use the new trigger without reloading.
        theDBController.UpdateMachine(theMachine.SerialNo, "HatchTriggerPos", System.Data.SqlDbType.Int, newPosition);
        MILEDEX.CannulaStop.XYZPosition.REAGENT_HATCH_TRIGGER_POSITION = (UInt32)newPosition;

      }

    }


    protected override void DoExecute()
    {


      // Handles each motor position together with its value at the same index.
      for (Int32 index = 0; index < theMotorPositions.Length; index++)
      {
        StepperMotorPosition aMotorPos = theMotorPositions[index];
        Int32 newValue = theNewValues[index];
        switch (aMotorPos)
        {
          // One reagent rea value is applied to the analysis position and to every reagent and
          // calibrator point, along with its Pierce counterpart.
          case StepperMotorPosition.Reagent:
            {
              UpdateAllKnownPoints("ReagentAnalysis", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 1", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 2", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 3", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 4", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 5", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Calibrator 1", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 1Pierce", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 2Pierce", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 3Pierce", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 4Pierce", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Reagent 5Pierce", MotorPosToUpdate_enum.rea, newValue);
              UpdateAllKnownPoints("Calibrator 1Pierce", MotorPosToUpdate_enum.rea, newValue);

              // The extra bottle positions receive the value on every hardware version except the
              // old one.
              if (theMachine.Hardware != ISCUSHardwareVersion.hwvOldISCUS)
              {
                UpdateAllKnownPoints("ExtraBottlePosition1", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("ExtraBottlePosition2", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("ExtraBottlePosition1Pierce", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("ExtraBottlePosition2Pierce", MotorPosToUpdate_enum.rea, newValue);
              }
            }
            break;

          case StepperMotorPosition.reaLoadPos:
            {
              UpdateAllKnownPoints("ReagentLoad", MotorPosToUpdate_enum.rea, newValue);
            }
            break;

          case StepperMotorPosition.Mixing:
            {
              UpdateAllKnownPoints("ReagentMix", MotorPosToUpdate_enum.rea, newValue);
            }
            break;

          case StepperMotorPosition.ToppedOut_Rack1MoveOut:
            {
              // Non-FORSCUS hardware updates three vials and one control. FORSCUS updates sixteen
              // vial points, plus Normal and the XZ offset adjustment position, on the same rea
              // axis.
              if (theMachine.Hardware != ISCUSHardwareVersion.hwvFORSCUS)
              {
                UpdateAllKnownPoints("VialAnalysis", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 1", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 2", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 3", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Control 1", MotorPosToUpdate_enum.rea, newValue);
              }
              else
              {
                UpdateAllKnownPoints("Normal", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("VialAnalysis", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 1 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 2 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 3 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 4 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 5 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 6 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 7 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 8 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 9 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 10 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 11 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 12 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 13 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 14 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 15 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("Vial 16 FORSCUS", MotorPosToUpdate_enum.rea, newValue);
                UpdateAllKnownPoints("XZOffsetAdjustmentPosition", MotorPosToUpdate_enum.rea, newValue);
              }
            }
            break;

          case StepperMotorPosition.vialLoadPos:
            {
              UpdateAllKnownPoints("VialLoad", MotorPosToUpdate_enum.rea, newValue);
            }
            break;

          case StepperMotorPosition.VialLock:
            {
              UpdateAllKnownPoints("VialLock", MotorPosToUpdate_enum.hatch, newValue);
            }
            break;

          // All hatch points are written regardless of hardware; names missing from this machine's
          // database return early in UpdateAllKnownPoints.
          case StepperMotorPosition.Hatch:
            {
              UpdateAllKnownPoints("Normal", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("ReagentMix", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("ReagentAnalysis", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("VialAnalysis", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 1", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 1Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 2", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 2Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 3", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 3Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 4", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 4Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 5", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Reagent 5Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Calibrator 1", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Calibrator 1Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("ExtraBottlePosition1", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("ExtraBottlePosition1Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("ExtraBottlePosition2", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("ExtraBottlePosition2Pierce", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 1 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 2 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 3 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 4 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 5 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 6 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 7 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 8 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 9 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 10 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 11 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 12 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 13 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 14 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 15 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("Vial 16 FORSCUS", MotorPosToUpdate_enum.hatch, newValue);
            }
            break;

          case StepperMotorPosition.hatchOpenPos_reagent:
            {
              UpdateAllKnownPoints("ReagentLoad", MotorPosToUpdate_enum.hatch, newValue);
              UpdateAllKnownPoints("CannulaChange", MotorPosToUpdate_enum.hatch, newValue);
            }
            break;

          case StepperMotorPosition.hatchOpenPos_vial:
            {
              UpdateAllKnownPoints("VialLoad", MotorPosToUpdate_enum.hatch, newValue);
            }
            break;
        }
        // Dispatched for every pair, including a motor position that matches no case above and so
        // changed nothing.
        MILEDEX.RunInformation.StepperMotorPositionChangedRI stepperMotorPositionChanged = new MILEDEX.RunInformation.StepperMotorPositionChangedRI(aMotorPos, newValue);
        MILEDEX.CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(stepperMotorPositionChanged);
      }


      // Runs once after all values are applied: the cannula is reset and moved to the wash bin,
      // rack holders are cleared of the ejected state, and the cannula ends in its normal
      // position.
      theMachine.theCannula.Reset();
      theMachine.theCannula.GotoWashbinPosition(false);
      foreach (RackHolder aRackHolder in theMachine.theRackHolders)
      {
        aRackHolder.SetIsEjected(false);
      }
      theMachine.theCannula.GotoNormalPosition();
    }
  }
}
