/*
 * Test package that moves the cannula from above the wash bin to each registered rack's normal
 * position, then to every added checkpoint, and back to the wash bin. The sequence is repeated
 * Rounds times, with progress messages sent to the view at each stage. It locks the cannula and
 * the registered racks, and on error it parks the cannula in its safe haven.
 */
using System;
using MILEDEX.DeviceProxies;
using MILEDEX.CannulaStop;
using MILEDEX.RunInformation;
using MILEDEX.CoreLibrary;

namespace MILEDEX.WorkPackages
{
	internal class GotoPositionsWP : WorkPackage
	{
		protected System.Collections.Generic.List<IPosition> _checkPoints = new System.Collections.Generic.List<IPosition>();
		/// <summary>
		/// Each rack is registered once even if several checkpoints use it; checkpoints themselves
		/// may repeat and are visited in insertion order.
		/// </summary>
		internal void AddCheckPoint(IPosition aIPosition, Rack aRack)
		{
			if (aRack != null && _racks.Contains(aRack) == false)
			{
				_racks.Add(aRack);
			}
			_checkPoints.Add(aIPosition);
		}
		protected System.Collections.Generic.List<Rack> _racks = new System.Collections.Generic.List<Rack>();

		/// <summary>
		/// Adds the cannula and every registered rack before the base class adds its own items.
		/// </summary>
		protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
		{
			items.Add(Cannula.GetUniqueInstance());
			foreach (Rack theRack in _racks)
			{
				items.Add(theRack);
			}
			return base.DoRequestLock(items);
		}
		public uint Rounds = 1;
		protected ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();
		protected override void DoExecute()
		{
			// Rounds of 0 runs no pass.
			for (int i = (int)Rounds; i > 0; i--)
			{
		        Cannula theCannula = Cannula.GetUniqueInstance();
                    
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Going to above the washbin"));
                theCannula.GotoWashbinPosition(true);
                    
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Moving the racks to the analysis position"));
                foreach (Rack theRack in _racks)
                {
                    // Racks whose holder or normal position is null are skipped.
                    if (theRack.theRackHolder != null &&
                        theRack.theRackHolder.NormalPosition != null)
                    {
                        theCannula.GotoPosition((IPosition)theRack.theRackHolder.NormalPosition);
                    }		
                }
                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Moving to all rack positions and vials (that have been inserted after start-up)"));
                foreach (IPosition thePosition in _checkPoints)
                {
                    // Sample positions are visited only when Valid; any other position is always
                    // visited.
                    if(!(thePosition is Sample) || (thePosition as Sample).Valid)
                    {
                        theCannula.GotoPosition(thePosition);
                    }
                }

                theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Moving back to the wash bin"));
                theCannula.GotoWashbinPosition(false);
			}
		}

		protected override void DoGotoSafeHaven(bool aborted)
		{
			theViewFacade.DispatchRunInformation(new ModuleTestFeedbackRI("Error - Moving back to the wash bin"));
			Cannula.GetUniqueInstance().GoToSafeHaven(aborted);
		}


        /// <summary>
        /// A rack added through AddCheckPoint makes this package dependent on it, besides whatever
        /// the base class reports.
        /// </summary>
        protected override bool CheckDependentOnRack(DeviceProxies.Rack aRack)
        {
            return _racks.Contains(aRack) || base.CheckDependentOnRack(aRack);
        }

	}
}
