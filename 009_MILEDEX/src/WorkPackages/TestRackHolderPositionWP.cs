/*
 * Moves the cannula to one position of a chosen rack holder and then resets that holder.
 */
using System;
using System.Collections.Generic;
using MILEDEX.Common;
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;
using MILEDEX.ViewLibrary.Enumerations;
namespace MILEDEX.WorkPackages
{
	class TestRackHolderPositionWP : WorkPackage
	{
		Machine theMachine;
		RackManager theRackManager;
		/// <summary>
		/// Picks the holder whose CodeAndShellOrder equals the module value cast to UInt64. The
		/// last match wins, and with no match theRackHolder stays null and DoRequestLock adds no
		/// holder.
		/// </summary>
		public TestRackHolderPositionWP(RackModule aRackModule, RackPosition_enum testedRackPosition)
		{
			theMachine = Machine.GetUniqueInstance();
			theRackManager = RackManager.GetUniqueInstance();
			foreach (RackHolder rackHolder in theMachine.theRackHolders)
			{
				if (rackHolder.CodeAndShellOrder == (UInt64)aRackModule)
				{
					this.theRackHolder = rackHolder;
				}
			}
			this.theRackPosition = testedRackPosition;
		}

		RackHolder theRackHolder;
		RackPosition_enum theRackPosition;

		protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
		{
			if (theRackHolder != null)
			{
				items.Add(theRackHolder);
			}
			return base.DoRequestLock(items);
		}
		
		protected override void DoExecute()
		{			
			// Load and analysis map to the holder's LoadPosition and NormalPosition, and mix and
			// lock map to BackPosition; any other value goes to BackPosition and then
			// LoadPosition.
			switch (theRackPosition)
			{
				case RackPosition_enum.load_position:
					theMachine.theCannula.GotoPosition(theRackHolder.LoadPosition);
					break;
				case RackPosition_enum.analysis_position:
					theMachine.theCannula.GotoPosition(theRackHolder.NormalPosition);
					break;
				case RackPosition_enum.mix_position:
				case RackPosition_enum.lock_position:
					theMachine.theCannula.GotoPosition(theRackHolder.BackPosition);
					break;
				default: //mode 4
					theMachine.theCannula.GotoPosition(theRackHolder.BackPosition);
					theMachine.theCannula.GotoPosition(theRackHolder.LoadPosition);
					break;				
			}
			theRackHolder.Reset();			
		}

		protected override void DoGotoSafeHaven(bool aborted)
		{			
			// The holder is reset before the base safe-haven step runs.
			theRackHolder.Reset();
			base.DoGotoSafeHaven(aborted);
		}
	}

}
