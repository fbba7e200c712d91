/*
 * Initializes the machine with the vial analysis rack position shifted by Offset. The rack holder
 * positions are read from the database; if that succeeds, a rack stepper initialize command
 * carries them, with only the vial analysis value changed. Otherwise a plain initialize command is
 * used. The command runs with the light source set to VIS, and then the base initialization runs.
 */
using System;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;
using MILEDEX.DeviceProxies;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.WorkPackages
{
  class ApplyVialOffsetWP : InitializationWP
  {
    public Int32 Offset;

    protected override void DoExecute()
    {
      UInt32 reagentMixPosition, reagentAnalysisPosition, reagentLoadPosition, vialAnalysisPosition, vialLoadPosition, vialLockPosition;
      InitializeCommand initCommand;

      DBController theDBController = DBController.GetUniqueInstance();
      Boolean success = theDBController.GetRackHolderPositions(out reagentMixPosition, out reagentAnalysisPosition, out reagentLoadPosition,
        out vialAnalysisPosition, out vialLoadPosition, out vialLockPosition);

      if (success)
      {
        // The position is widened to Int64 before adding a possibly negative offset, e.g. 5000 +
        // (-200) = 4800, and the result is then cast back to UInt32.
        vialAnalysisPosition = (UInt32)((Int64)vialAnalysisPosition + Offset);
        initCommand = new InitializeCommandRackStepper();
        (initCommand as InitializeCommandRackStepper).reagentMixPosition = reagentMixPosition;
        (initCommand as InitializeCommandRackStepper).reagentAnalysisPosition = reagentAnalysisPosition;
        (initCommand as InitializeCommandRackStepper).reagentLoadPosition = reagentLoadPosition;
        (initCommand as InitializeCommandRackStepper).vialAnalysisPosition = vialAnalysisPosition;
        (initCommand as InitializeCommandRackStepper).vialLoadPosition = vialLoadPosition;
        (initCommand as InitializeCommandRackStepper).vialLockPosition = vialLockPosition;
      }
      else
      {
        // Fallback when the stored positions could not be read; no offset is applied in this case.
        initCommand = new InitializeCommand();
      }

      // Turn the light source on to be able to do RevoMove, first measurement is wrong if lamp was used before
      theMachine.measurementDevice.theLightSource.ActiveWavelength = WavelengthNames.WavelengthVIS;
      HardwareCommandResult hardwareCommandResult = HardwareCommandResult.All_OK;

      MachineController.GetUniqueInstance().RunCommand(initCommand, 0, ref hardwareCommandResult);

      // The regular initialization sequence runs after the command, including its run information
      // and startup counting.
      base.DoExecute();
    }
  }
}
