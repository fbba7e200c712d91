using System;
using System.Collections.Generic;
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;

namespace MILEDEX.WorkPackages
{
  class InitializationWP : WorkPackage
  {
    // This constant specifies the amplitude with 
    // which the X-axis of the cannula will be shaking
    // during the intialization procedure.
    private const Int32 INITIALIZATION_SHAKE_AMPLITUDE=256;

    protected Machine theMachine = Machine.GetUniqueInstance();

    internal InitializationWP()
    {
      // The highest possible priority, so initialization sorts ahead of any other queued WP.
      this.Priority = Int32.MaxValue;
    }

    protected override void DoExecute()
    {
      ViewFacade theViewNotifier = ViewFacade.GetUniqueInstance();

      RunInformation.InitializingRI initState = new RunInformation.InitializingRI();
      initState.Ready = false;
      // Reports "not ready" first. Every exit path then reports Ready with Success true or false.
      theViewNotifier.DispatchRunInformation(initState);

      try
      {
        // A fan failure is ignored so that it does not stop initialization.
        try
        {
          theMachine.theFan.CurrentSpeed = 100;
        }
        catch
        {
        }

        Cannula theCannula = Cannula.GetUniqueInstance();
        theCannula.GotoAirPosition();

        // In ISCUS 1 a wash bottle is pierced during the initalization in high
        // speed mode. This piercing of wash liquid might thereafter obstruct the 
        // pumping operations of the pipetting pump and return pump disabling a 
        // recovery of the machine state by entering service mode.
        // Therfore, in ISCUS 1, the cannula will be shaked before executing the 
        // circle, where a wash liquid is pierced.
        //
        // The ISCUS II and ESIII use a dillution housing for wash liquids and 
        // thus does not need the shake operation.
        if (theMachine.Hardware == Common.ISCUSHardwareVersion.hwvOldISCUS)
        {
          theCannula.ReleaseXZ();
          theCannula.ShakeX(INITIALIZATION_SHAKE_AMPLITUDE); 
          theCannula.GotoAirPosition();
        }

        theCannula.Reset();
        theCannula.GotoNormalPosition();
        theCannula.GotoWashbinPosition(false);
        theMachine.theWashValve.OpenToRinseContainer();
        theMachine.thePipettingPump.Reset();
        theMachine.theRinsePump.Reset();
        theMachine.theReturnPump.Pump();
      }
      catch (Exception exc)
      {
        // A failure reports Ready with Success false before rethrowing, so the view is not left
        // waiting. Rethrowing with throw exc resets the stack trace.
        initState = new RunInformation.InitializingRI();
        initState.Ready = true;
        initState.Success = false;
        theViewNotifier.DispatchRunInformation(initState);
        throw exc;
      }
      // The startup count only increases after the whole sequence succeeds.
      theMachine.AddTotalStartups();
      initState = new RunInformation.InitializingRI();
      initState.Ready = true;
      initState.Success = true;
      theViewNotifier.DispatchRunInformation(initState);
    }

    /// <summary>
    /// Locks every device that DoExecute drives, and the rack holders.
    /// </summary>
    protected override bool DoRequestLock(List<LockableResource> items)
    {
      items.Add(theMachine.theFan);
      items.Add(theMachine.theCannula);
      items.Add(theMachine.theWashValve);
      items.Add(theMachine.thePipettingPump);
      items.Add(theMachine.theRinsePump);
      items.Add(theMachine.theReturnPump);
      items.AddRange(theMachine.theRackHolders.ToArray());
      return base.DoRequestLock(items);
    }
  }
}
