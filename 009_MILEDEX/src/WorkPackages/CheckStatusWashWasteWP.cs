using MILEDEX.DeviceProxies;
using MILEDEX.IscusErrors;
using MILEDEX.Scheduling;
using MILEDEX.ViewLibrary;
using MILEDEX.RunInformation;
using MILEDEX.CoreLibrary;

namespace MILEDEX.WorkPackages
{
  /// <summary>
  /// WorkPackage that requests a check of the status of the wash and waste containers. 
  /// Will report an error if any of the containers are not ok to run.
  /// </summary>
  internal class CheckStatusWashWasteWP : WorkPackage
  {
    /// <summary>
    /// Static so the error state carries over between packages; it lets a later good check send a
    /// single reset notice.
    /// </summary>
    static bool isInErrorState;

    internal CheckStatusWashWasteWP()
      : base()
    {
    }

    protected override void DoExecute()
    {
      Machine theMachine = Machine.GetUniqueInstance();
      WashWasteError anErrorReport = null;

      // The non-short-circuit | makes both containers report every time, so the wash check can
      // still fill the report when the waste check has already failed.
      if ((!theMachine.theWasteContainer.OkToRun(ref anErrorReport)) | (!theMachine.theWashContainer.OkToRun(ref anErrorReport)))
      {
        // A failed check with no report does not enter the error state.
        if (anErrorReport != null)
        {
          isInErrorState = true;
          theMachine.theErrorHandler.AddErrorReport(anErrorReport, this, 0);
        }
      }
      else
      {
        // The reset is dispatched only on the first good check after an error, not on every good
        // check.
        if (isInErrorState)
        {
          ViewFacade viewer = ViewFacade.GetUniqueInstance();
          viewer.DispatchRunInformation(new FluidResetRI(FluidRI.Fluid.Wash));
          isInErrorState = false;
        }
      }
    }
  }
}
