/*
 * Moves one rack holder out to its load position when Eject is true, or back in to its normal
 * position otherwise, while locking all rack holders and the cannula. The holder polls while
 * ejected. The vial change pattern, which is cleared on eject, is passed to the rack's
 * VialsChanged when the rack comes back in.
 */
using System.Collections.Generic;

using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.CannulaStop;
using MILEDEX.AdapterLibrary;

namespace MILEDEX.WorkPackages
{
	class MoveRackWP : WorkPackage
	{
		internal RackHolder theRackHolder;
		internal bool Eject;
		internal string RackString;
		private Machine theMachine = Machine.GetUniqueInstance();
		private ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();

		internal MoveRackWP(bool doEject) : base()
		{
			Eject = doEject;
			this.Priority = PRIORITY_BASE_MoveRacks;
		}

		internal bool HandlesRackHolder(uint rackHolderCode)
		{
			return theRackHolder != null && theRackHolder.CodeAndShellOrder == rackHolderCode;
		}
		#region GotoSafeHaven

		/// <summary>
		/// Undoes the intended move: a failed eject goes back to the normal position and clears the
		/// ejected mark, and a failed return goes back to the load position and sets it. After more
		/// than two safe-haven attempts with the RACK_NOT_OK_PATTERN sensor set, only the rea axis
		/// is moved, using the encoder.
		/// </summary>
		protected override void DoGotoSafeHaven(bool aborted)
		{
			theMachine.theCannula.ReaServo(false);

			if (Eject)
			{
				theMachine.theCannula.GotoPosition(theRackHolder.NormalPosition);
				theRackHolder.SetIsEjected(false);
			}
			else
			{
				if (GoToSafeHavenCount > 2 && theMachine.GetSensor(Parameters.RACK_NOT_OK_PATTERN))
					theMachine.theCannula.MoveReaToPositionUsingEncoder(theRackHolder.LoadPosition.ReaPosition);
				else
					theMachine.theCannula.GotoPosition(theRackHolder.LoadPosition);
				theRackHolder.SetIsEjected(true);
			}
		}

		#endregion GotoSafeHaven

		#region Execute

		protected override void DoExecute()
		{
			if (Eject)
			{
                theRackHolder.StartPolling();
                theRackHolder.VialChangeNotificationPattern = 0;
                // If the eject move fails, polling is stopped before the exception is rethrown.
                try
                {
                    theMachine.theCannula.GotoPosition(theRackHolder.LoadPosition);
                    theRackHolder.SetIsEjected(true);
                    theMachine.theCannula.ReaServo(true);
                }
                catch
                {
                    theRackHolder.StopPolling();
                    throw;
                }
			}
			else
			{
				theMachine.theCannula.ReaServo(false);
				theMachine.theCannula.GotoPosition(theRackHolder.NormalPosition, true);
				theMachine.theCannula.GotoNormalPosition();
				theRackHolder.SetIsEjected(false);
                theRackHolder.StopPolling();
				// Without a rack, the pattern is neither reported nor cleared.
				if (theRackHolder.theRack != null)
				{
					this.theRackHolder.theRack.VialsChanged(theRackHolder.VialChangeNotificationPattern);
					theRackHolder.VialChangeNotificationPattern = 0;
				}
			}
		}

		protected override bool DoRequestLock(List<LockableResource> items)
		{
            items.AddRange(theMachine.theRackHolders.ToArray());
            items.Add(theMachine.theCannula);
            return base.DoRequestLock(items);
		}

		
		#endregion Execute

		protected override bool CheckDependentOnRack(Rack aRack)
		{
			if (theRackHolder != null && theRackHolder.theRack == aRack)
				return true;
			return base.CheckDependentOnRack (aRack);
		}
	}
}
