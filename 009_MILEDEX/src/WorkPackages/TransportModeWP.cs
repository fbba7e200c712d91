/*
 * A scheduled work package that moves the cannula and rack holders to load a rack, to unload for
 * shutdown, or to bring the positioner back. It then announces the mode with a TransportModeRI and
 * blocks until Continue is called. It locks the cannula, the pipetting and return pumps and every
 * rack holder before running. Loading also washes a dirty cell, flushes the fluid path with
 * diluent and can force the return pump a set number of times. Unloading suspends the scheduler,
 * and the failure path resumes it before dispatching a TransportModeErrorRI and rethrowing.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.Scheduling;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.WorkPackages
{
	internal class TransportModeWP : WorkPackage
	{
		private const uint EXTRA_VOLUME_TO_EMPTY_CELL = 100;
		private MILEDEX.DeviceProxies.Cannula       theCannula = MILEDEX.DeviceProxies.Cannula.GetUniqueInstance();
        private MILEDEX.DeviceProxies.Machine theMachine = MILEDEX.DeviceProxies.Machine.GetUniqueInstance();
        private MILEDEX.Scheduling.RackManager      theRackManager = MILEDEX.Scheduling.RackManager.GetUniqueInstance();
        private string                          rackCode = null;	// for MDRackShell
        private TransportModeEnum _transportMode = TransportModeEnum.LoadRack;
		/// <summary>
		/// waitGuard is created only here, so TransportMode must be set before the package
		/// executes. The event starts unsignalled for LoadRack, so DoExecute waits for Continue,
		/// and signalled for the other modes, so the final wait returns at once.
		/// </summary>
		internal TransportModeEnum TransportMode
		{
			get {return _transportMode;}
			set 
			{
				_transportMode = value; 
				waitGuard = new AutoResetEvent(_transportMode != TransportModeEnum.LoadRack);
			}
		}
		/// <summary>
		/// Used only when forcePumping is set. The constructors that take a count turn it on for
		/// counts above zero; the parameterless one leaves it off.
		/// </summary>
		private int NoOfPumpsInARow = 300;
		private bool forcePumping = false;
		private AutoResetEvent waitGuard = null;
		internal TransportModeWP() :  base()
		{
			Priority = 10455;
		}
		internal TransportModeWP(int noOfPumpsInARow) : this()
		{
			NoOfPumpsInARow = noOfPumpsInARow;
			forcePumping = (NoOfPumpsInARow > 0);
		}
		internal TransportModeWP(string aRackCode, int noOfPumpsInARow) : this()
		{
			NoOfPumpsInARow = noOfPumpsInARow;
			forcePumping = (NoOfPumpsInARow > 0);
			rackCode = aRackCode;
		}
		/// <summary>
		/// Signals the event that DoExecute waits on at its end. Because it is an AutoResetEvent, a
		/// Continue that arrives before the wait is kept and lets the next wait through.
		/// </summary>
		internal void Continue()
		{
			waitGuard.Set();
		}
		/// <summary>
		/// Adds the cannula, both pumps and all rack holders to the base lock request, since
		/// DoExecute drives these devices.
		/// </summary>
		protected override bool DoRequestLock(List<LockableResource> items)
		{
			items.Add(theCannula);
			items.Add(theMachine.thePipettingPump);
			items.Add(theMachine.theReturnPump);
            items.AddRange(theMachine.theRackHolders.ToArray());
			return base.DoRequestLock (items);
		}
		/// <summary>
		/// Goes to the wash bin, empties the syringe, and draws the cell's centre volume plus 100
		/// through the rinse pump or the pipetting pump, then leaves the wash bin. Any failure is
		/// swallowed, so loading carries on.
		/// </summary>
		protected void ProtectFromFreezing()
		{
			// This will protect the pipetting system from freezing
			// by flushing the cell and filling the fluidic paths
			// with diluent
			try
			{
				theCannula.GotoWashbinPosition(true);
				theMachine.thePipettingPump.EmptySyringe(PipettingPump.Speed.sNormal);
                if (theMachine.thePipettingPump.UseRinsePumpForCenterVolume())
                {
                    theMachine.theRinsePump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume+EXTRA_VOLUME_TO_EMPTY_CELL, true, false);
                }
                else
                {
                    theMachine.thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume + EXTRA_VOLUME_TO_EMPTY_CELL, PipettingPump.Speed.sNormal, 0);
                }
                theCannula.GotoWashbinPosition(false);
			}
			catch
			{
			}
		}
		protected override void DoExecute ()
		{
			bool isDirty = false;
			try
			{
                // Dirtiness is read before any move. For unloading it is read again once the
                // cannula is at the wash bin, but only the load path acts on it.
                isDirty = theMachine.measurementDevice.theCell.IsActuallyDirty();
				if (_transportMode == TransportModeEnum.UnLoadRack)
				{
                    theMachine.theScheduler.Suspend();
					theCannula.GotoWashbinPosition(true);
                    isDirty = theMachine.measurementDevice.theCell.IsActuallyDirty();
				}
                // Holders are picked by CodeAndShellOrder: 2 gives theMDShell and 1 gives
                // theMachineShell. Each case below expects the holder it uses to have been found.
                RackHolder theMDShell = null;
                RackHolder theMachineShell = null;
                foreach (RackHolder rackHolder in theMachine.theRackHolders)
                {
                    if (rackHolder.CodeAndShellOrder == 2) 
                    {
                        theMDShell = rackHolder;
                    }
                    else if (rackHolder.CodeAndShellOrder == 1) 
                    {
                        theMachineShell = rackHolder;
                    }
                }
				switch (_transportMode)
				{
					case TransportModeEnum.LoadRack :
                        // The machine shell takes precedence when a rack is present; otherwise the
                        // MD shell is used if a vial is present, and with neither nothing moves.
                        // Polling starts and the change pattern is reset to 0 before the move, and
                        // polling is stopped again if the move throws.
                        if (theMachineShell.RackIsPhysicallyPresent(null)) 
						{
                            theMachineShell.StartPolling();
                            theMachineShell.VialChangeNotificationPattern = 0;
							try
							{
                                theCannula.GotoPosition(theMachineShell.LoadPosition);
							}
							catch
							{
                                theMachineShell.StopPolling();
								throw;
							}
						}            
                        else if (theMDShell.VialIsPhysicallyPresent()) 
                        {
                            theMDShell.StartPolling();
                            theMDShell.VialChangeNotificationPattern = 0;
                            try
                            {
                                theCannula.GotoPosition(theMDShell.LoadPosition);
                            }
                            catch
                            {
                                theMDShell.StopPolling();
                                throw;
                            }
                        }
						break;
					case TransportModeEnum.UnLoadRack :
                        theCannula.GotoPosition(theMachineShell.NormalPosition);
						theCannula.GotoNormalPosition();
						theCannula.GotoPosition(theCannula.theShutdownLockPosition);
						break;
					// Coming back from the load position stops polling. The vial changes gathered
					// since loading are passed to the rack in one call, and the pattern is then
					// cleared.
					case TransportModeEnum.eTransportMovePositionerRight :
                        theCannula.GotoPosition(theMachineShell.NormalPosition);
						theCannula.GotoNormalPosition();
                        theMachineShell.SetIsEjected(false);
                        theMachineShell.StopPolling();
                        if (theMachineShell.theRack != null)
                        {
                            theMachineShell.theRack.VialsChanged(theMachineShell.VialChangeNotificationPattern);
                            theMachineShell.VialChangeNotificationPattern = 0;
                        }
						break;
				}
				// The wash runs only when the cell was dirty, but the flush in ProtectFromFreezing
				// runs on every load.
				if (_transportMode == TransportModeEnum.LoadRack)
				{
					if (isDirty)
					{
						// then do a required wash
						try
						{
							WashVirtualDevice.GetUniqueInstance().WashSystem(false);
						}
						catch (Exception)
						{
							// then the wash was unsuccessful - normally this will generate a batch interfering
							// error - so the system will be given an opportunity to try again.
							// So - even if we catch this error we do nothing and hope for the best!
						}
					}
					ProtectFromFreezing();
					// see if we have been asked to pump a given number of times in a row - as the anti freeze operation
                    // may only have pumped a few times
                    if (forcePumping)
                    {
                        theMachine.theReturnPump.ForcePump(NoOfPumpsInARow);
                    }
				}
				TransportModeRI theRunInfo = new TransportModeRI(_transportMode);
				ViewFacade.GetUniqueInstance().DispatchRunInformation(theRunInfo);
				waitGuard.WaitOne();
			}
			catch (Exception e)
			{
				// Any failure in the moves, wash or wait resumes a scheduler suspended for
				// unloading, reports the mode through TransportModeErrorRI and rethrows.
				if (_transportMode == TransportModeEnum.UnLoadRack)
				{
					theMachine.theScheduler.Resume();
				}
                TransportModeErrorRI theRunInfo = new TransportModeErrorRI(_transportMode);
				ViewFacade.GetUniqueInstance().DispatchRunInformation(theRunInfo);
				throw e;
			}
		}
	}
}
