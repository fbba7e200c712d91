/*
 * Runs a cleaning cycle with two fluids, hypoclorite first and nitricAcid second. For each fluid
 * it twice draws fluid and dispenses it into the washbin, runs the return pump, and draws another
 * 1300 before parking at the washbin. It then waits five minutes and washes the measurement cell
 * 11 times, dispatching a CleanSystemRI at each step. Abort checks sit between steps, and
 * DoRequestLock refuses unless both fluids are set.
 */
using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using System.Threading;

namespace MILEDEX.WorkPackages
{
	internal class CleanSystemWP : WorkPackage
	{
		#region constants
		private const uint CLEAN_SYSTEM_WASH_AIR_VOLUME = 0;
		private const uint ASPIRATE_VOLUME_LARGE = 1300;
		private const uint ASPIRATE_VOLUME_SMALL = 500;
		/// <summary>
		/// Turned into ten 30-second sleeps in DoExecute: 5 × 2 iterations × 30 000 ms = 300 s.
		/// </summary>
		private const uint WAIT_TIME_IN_MINUTES = 5;
		#endregion

		public CleaningFluid hypoclorite;
		public CleaningFluid nitricAcid;
		public Rack theRack;
		private Cannula theCannula = Cannula.GetUniqueInstance();
        private RinsePump theRinsePump = RinsePump.GetUniqueInstance();
        private PipettingPump thePipettingPump = PipettingPump.GetUniqueInstance();
        private Machine theMachine = Machine.GetUniqueInstance(); 

		#region Workpackage methods
		protected override void DoAbort_Post()
		{
		}

		/// <summary>
		/// Draws the cell's air gap at the air position first and then the fluid, so the dispense
		/// pushes out both: with ASPIRATE_VOLUME_LARGE that is 1300 + AirGapVolume.
		/// UseRinsePumpForCenterVolume picks the rinse pump or the pipetting pump for each stroke.
		/// </summary>
		private void AspirateAndDispense(CleaningFluid theCleaningFluid, uint aspirateVolume)
		{
			theCannula.GotoAirPosition();
            if (thePipettingPump.UseRinsePumpForCenterVolume()) {                
                theRinsePump.Aspirate(theMachine.measurementDevice.theCell.AirGapVolume, true, true);
            } else {
                thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.AirGapVolume, PipettingPump.Speed.sLow, 3000);
            }
            
            theCannula.GotoPosition(theCleaningFluid);

            if (thePipettingPump.UseRinsePumpForCenterVolume()) {                
                theRinsePump.Aspirate(aspirateVolume, true, true);
            } else {
                thePipettingPump.Aspirate(aspirateVolume, PipettingPump.Speed.sLow, 3000);
            }

			theCannula.GotoWashbinPosition(false);

            if (thePipettingPump.UseRinsePumpForCenterVolume()) {                
                theRinsePump.Dispense(aspirateVolume + theMachine.measurementDevice.theCell.AirGapVolume, true, true);
            } else {
				thePipettingPump.Dispense(aspirateVolume + theMachine.measurementDevice.theCell.AirGapVolume, PipettingPump.Speed.sNormal);
			}
		}

		protected override void DoExecute()
		{
			CleanSystemRI i = new CleanSystemRI();
			i.CurrentState = CleanSystemRI.CleaningState.Start;
			ViewFacade.GetUniqueInstance().DispatchRunInformation(i);

			theMachine.AddUptimeCleaningRacks();

			// Two different cleaning fluids
			for (int j = 0; j < 2; j++)
			{
				CleaningFluid theCleaningFluid = hypoclorite;
				if (j > 0)
					theCleaningFluid = nitricAcid;

				// Two times for each cleaning fluid
				for (int k = 0; k < 2; k++)
				{
					CheckForAbortAndThrowIfSo();
					theMachine.theWashValve.OpenToCannula();
					AspirateAndDispense(theCleaningFluid, ASPIRATE_VOLUME_LARGE);
					i = new CleanSystemRI();
					i.CurrentState = CleanSystemRI.CleaningState.CleaningFluidToWashbin;
					ViewFacade.GetUniqueInstance().DispatchRunInformation(i);
				}

				theMachine.theReturnPump.Pump();
				CheckForAbortAndThrowIfSo();
				theCannula.GotoPosition(theCleaningFluid);

				// The wash valve is opened to the cannula only on the rinse-pump path, and the
				// pipetting-pump path draws at normal speed here, unlike the slow draws in
				// AspirateAndDispense.
				if (thePipettingPump.UseRinsePumpForCenterVolume())
				{
					theMachine.theWashValve.OpenToCannula();
					theRinsePump.Aspirate(ASPIRATE_VOLUME_LARGE, true, true);
				}
				else
				{
					thePipettingPump.Aspirate(ASPIRATE_VOLUME_LARGE, PipettingPump.Speed.sNormal, 3000);
				}
				
				theCannula.GotoWashbinPosition(false);

				// Fill syringes and leave them for 5 minutes
				for (int retryCounter = 0; retryCounter < WAIT_TIME_IN_MINUTES*2; retryCounter++)
				{
					CheckForAbortAndThrowIfSo();
					Thread.Sleep(1000*30);
					i = new CleanSystemRI();
					i.CurrentState = CleanSystemRI.CleaningState.Waiting;
					ViewFacade.GetUniqueInstance().DispatchRunInformation(i);
				}

				// Wash measurement device
				for (int k = 0; k < 11; k++)
				{
					CheckForAbortAndThrowIfSo();
                    theMachine.measurementDevice.theCell.CurrentAirVolume = 0;
                    WashVirtualDevice.GetUniqueInstance().WashSystem(false);
					i = new CleanSystemRI();
					i.CurrentState = CleanSystemRI.CleaningState.WashingCell;
					ViewFacade.GetUniqueInstance().DispatchRunInformation(i);
				}
			}

			i = new CleanSystemRI();
			i.CurrentState = CleanSystemRI.CleaningState.Done;
			ViewFacade.GetUniqueInstance().DispatchRunInformation(i);
		}

		protected override void DoGotoSafeHaven(bool aborted)
		{
            theCannula.GoToSafeHaven(aborted);
		}

		protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
		{
			// Without both fluids the request fails and no resources are added.
			if ((hypoclorite == null) || (nitricAcid == null))
				return false;
			items.Add(hypoclorite);
			items.Add(hypoclorite.theRack);
			items.Add(nitricAcid);
			// Keeps one rack from being added twice when both fluids sit in the same rack;
			// hypoclorite's rack is added unconditionally.
			if (!items.Contains(nitricAcid.theRack))
				items.Add(nitricAcid.theRack);
			items.Add(theCannula);
            items.Add(theMachine.theWashValve);
            items.Add(theMachine.theRinsePump);
            items.Add(theMachine.thePipettingPump);
			return base.DoRequestLock(items);
		}

		/// <summary>
		/// Compares with theRack, not with the fluids' racks.
		/// </summary>
		protected override bool CheckDependentOnRack(Rack aRack)
		{
			return theRack.Equals(aRack);
		}
		#endregion
	}
}
