using System;
using MILEDEX.Exceptions;
using MILEDEX.Commands;
using MILEDEX.CannulaStop;
using MILEDEX.AdapterLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.WorkPackages;

namespace MILEDEX.DeviceProxies
{
	/// <summary>
	/// Virtual device that does the Wash / Sweep / SweepRenew.
	/// </summary>
	internal class WashVirtualDevice : DeviceProxy
	{
		/// <summary>
		/// Volume aspirated per fluid gap; with 5 gaps that is 100 in total between the air gaps.
		/// </summary>
		private const uint FLUID_GAP_VOLUME = 20;
		private const int FLUID_GAPS = 5;
		private const int SWEEP_CYCLES = 10;
		private const int SWEEP_VOLUME = 150;
		private static WashVirtualDevice uniqueInstance = null;

		private RinsePump theRinsePump = RinsePump.GetUniqueInstance();
		private PipettingPump thePipettingPump = PipettingPump.GetUniqueInstance();
		private Cannula theCannula = Cannula.GetUniqueInstance();
		private Machine theMachine = Machine.GetUniqueInstance();
		private MeasurementDevice theMeasurementDevice = Machine.GetUniqueInstance().measurementDevice;

		/// <summary>
		/// The amount of fluid that will be used during flush.
		/// </summary>
		internal uint FlushVolume = 0;

		/// <summary>
		/// Singleton implementation.
		/// </summary>
		/// <returns>The only WashVirtualDevice DeviceProxy.</returns>
		internal static WashVirtualDevice GetUniqueInstance()
		{
			// Lazy singleton with no locking; first use from two threads at once could create two
			// instances.
			if (uniqueInstance == null)
				uniqueInstance = new WashVirtualDevice();
			return uniqueInstance;
		}

		private WashVirtualDevice()
		{}

		private bool _isWashing = false;
		
		/// <summary>
		/// Is the wash system currently executing a Wash / Sweep / SweepRenew command.
		/// </summary>
		internal bool IsWashing
		{
			get 
			{ 
				return _isWashing;
			}
		}

		private bool _aborted;

		/// <summary>
		/// Flag aborted, to seize operation.
		/// </summary>
		internal void Abort()
		{
			_aborted = true;
		}
		
		void CheckForAbortAndThrowIfSo()
		{
			if (_aborted)
				throw new WorkPackageAbortedException();
		}

		/// <summary>
		/// Executes the Wash command, to handle clean/sweep/sweepRenew cell operations.
		/// </summary>
		/// <param name="sweep">If the sweeping magnets should be used.</param>
		/// <returns>Result of command.</returns>
		internal HardwareCommandResult WashSystem(bool sweep)
		{
			// The finally block clears this flag on every exit, including exceptions and aborts.
			_isWashing = true;
			try
			{
				// Cleared at the start so an abort from an earlier wash does not stop this one.
				_aborted = false;
				int retValue = 0;

				// Empty syringe remains
				if (theMeasurementDevice.theCell.CurrentAirVolume > 0)
				{
					try
					{
						// Leftover air volume in the cell is pushed out at the wash bin before the
						// normal wash starts.
						retValue |= (int)theCannula.GotoWashbinPosition(true);

						if (thePipettingPump.UseRinsePumpForCenterVolume())
						{
							retValue |= theRinsePump.OpenValveToCannula(true);

							// Subtract under dispense.
							retValue |= (int)theRinsePump.Dispense(theMachine.measurementDevice.theCell.CurrentAirVolume - thePipettingPump.TipVolume, true /*enableVac*/, false /*Breakmode*/);
						}
						else
							// Standard version
							retValue |= (int)thePipettingPump.Dispense(theMeasurementDevice.theCell.CurrentAirVolume, PipettingPump.Speed.sNormal);
					}
					finally
					{
						// Reset even when a dispense throws, so a failed attempt is not repeated
						// on the next wash.
						theMeasurementDevice.theCell.CurrentAirVolume = 0;    
					}
				}

				// Goto Wash bin position
				retValue |= (int)theCannula.GotoWashbinPosition(false);
				// Take air in pump
				retValue |= (int)thePipettingPump.EmptySyringe(PipettingPump.Speed.sFlush);

				if (thePipettingPump.UseRinsePumpForCenterVolume())
					retValue |= (int)theRinsePump.DoGotoHome();

				Machine machine = Machine.GetUniqueInstance();
				WashWasteError error = null;
				// A non-short-circuit | makes both containers check so each can update its sensor
				// state; a waste error overwrites a wash error, so only the last one is reported.
				if (!machine.theWashContainer.OkToRun(ref error) | !machine.theWasteContainer.OkToRun(ref error))
				{
					if (error != null)
						machine.theErrorHandler.AddErrorReport(error,this, 0);

					throw new UserInteractionNeededErrorException("Check fluid levels");
				}

				// Clears the wash fluid warning in the view once the levels have passed.
				theViewFacade.DispatchRunInformation(new FluidResetRI(FluidRI.Fluid.Wash));

				// Checked before any fluid is counted or pumped, so an abort here leaves volumes
				// untouched.
				CheckForAbortAndThrowIfSo();

				// Update to remaining wash needed 
				machine.theWashContainer.UpdateVolume(FlushVolume);
				// and wash waste to make initial flush safe
				machine.theWasteContainer.UpdateVolume(FlushVolume);
				// And stop it at bridge, including flush volume
				retValue |= (int)theRinsePump.Pump(FlushVolume);

				// Only the sweep path uses the gaps, the center volume and the back-and-forth
				// cycles below.
				if (sweep)
				{
					// First fluid between wash bean and sweeping, the flush volume
					// is not actually used
					// Only used in version with only one pump, to gain time
					for (int count = 0; count < FLUID_GAPS; count++)
					{
						CheckForAbortAndThrowIfSo();

						theCannula.GotoAirPosition();
						// Passaerande toppen på wash bean, släpp ner lite 
						// volym
						retValue |= (int)thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.AirGapVolume, PipettingPump.Speed.sLow, 3000);

						theCannula.GotoWashbinPosition(false);
						retValue |= (int)thePipettingPump.Aspirate(FLUID_GAP_VOLUME, PipettingPump.Speed.sLow, 3000);
					}

					CheckForAbortAndThrowIfSo();

					// Check for this version as rinsepump is used
					retValue |= (int)theCannula.GotoAirPosition();

					// SO, cell has moved up to cell air position 
					// in the start of sweep. This the we don't have any fluid
					// above wash bean as we move above sweep pos and down again
		
					// High wash fluid position, enlarged the cell
					// 11cc in clot test
					// And sweep at that positon

					// Use rinse pump as main pump then to span both? Max is 250 I think

					if (thePipettingPump.UseRinsePumpForCenterVolume())
					{
						// Cell is empty so we don't need a vacuum

						retValue |= (int)theRinsePump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume, true, true);

						// Ten dispense and aspirate pairs of 150 each move fluid back and forth in
						// the cell with no net change.
						for (int count = 0; count < SWEEP_CYCLES; count++)
						{
							CheckForAbortAndThrowIfSo();

							retValue |= (int)theRinsePump.Dispense(SWEEP_VOLUME, true, false);
							retValue |= (int)theRinsePump.Aspirate(SWEEP_VOLUME, true, false);
						}

						// Subtract under dispense.
						retValue |= (int)theRinsePump.Dispense(theMachine.measurementDevice.theCell.CenterVolume - 100, true, false);

						// Lower down tip again
						retValue |= (int)theCannula.GotoWashbinPosition(false);

						// The rinse pump is homed before the pipetting pump empties its syringe.
						retValue |= (int)theRinsePump.DoGotoHome();

						// Perform flush sequence, expel fluid from syringe into waste
						retValue |= (int)thePipettingPump.EmptySyringe(PipettingPump.Speed.sFlush);

					}
					else
					{
						// Standard sweeping
						// Sweep until given time, 2 seconds with change in volume
						// Cell filledup with fluid

						// Some residual air in tip remains 20071025
						// Trying to connect to fluid at the end
						retValue |= (int)thePipettingPump.Aspirate(theMachine.measurementDevice.theCell.CenterVolume, PipettingPump.Speed.sNormal, 0);


						for (int count = 0; count < SWEEP_CYCLES; count++)
						{
							CheckForAbortAndThrowIfSo();

							retValue |= (int)thePipettingPump.Dispense(SWEEP_VOLUME, PipettingPump.Speed.sNormal);
							retValue |= (int)thePipettingPump.Aspirate(SWEEP_VOLUME, PipettingPump.Speed.sNormal, 0);
						}

						// Additional fluid, to be able to empty syringe
						retValue |= (int)thePipettingPump.Dispense(theMachine.measurementDevice.theCell.CenterVolume, PipettingPump.Speed.sNormal);
						// Lower down tip again
						retValue |= (int)theCannula.GotoWashbinPosition(false);

						// Check sensor status at end in hardware
						// Perform flush sequence, expel fluid from syringe into waste
						retValue |= (int)thePipettingPump.EmptySyringe(PipettingPump.Speed.sFlush);
					}

					// Update with flush volume and syringe remains
					machine.theWashContainer.UpdateVolume(FlushVolume);
					// The sweep path counts a second flush volume against both containers, as the
					// pump runs it again below.
					machine.theWasteContainer.UpdateVolume(FlushVolume);
					// Finish fluid pump to flush
					retValue |= (int)theRinsePump.Pump(FlushVolume);
				}

				// Take fluix in syringe to reduce axle play upcoming sweeping
				retValue |= (int)thePipettingPump.AspirateToReducePlay();

				SendSimpleStatusRI( SimpleStatusRI.StatusString.SweepCellIsComplete );
  
				// Always empty return tube after wash, to be ready for next run
				ReturnPump returnPump = Machine.GetUniqueInstance().theReturnPump;
          
				// The return tube is emptied on every wash, with or without sweep.
				retValue |= (int)returnPump.Pump();

				// Update settings
				Machine.GetUniqueInstance().measurementDevice.theCell.IsDirty = false;
				// Stored as local time.
				Machine.GetUniqueInstance().measurementDevice.theCell.LastWashTime = DateTime.Now;

				Machine.GetUniqueInstance().AddUptimeRinseCycles();

				// The results were OR-combined, so this only shows which result bits were set in
				// any step, not which step set them.
				return (HardwareCommandResult) retValue;
			}
			finally
			{
				_isWashing = false;
			}
		}
	}
}
