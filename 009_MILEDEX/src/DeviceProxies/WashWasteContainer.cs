using MILEDEX.Exceptions;
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.CannulaStop;
using MILEDEX.AdapterLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.DeviceProxies
{

	/// <summary>
	/// The Wash container.
	/// </summary>
	class WashContainer : AbstractWashWasteContainer
	{

		/// <summary>
		/// Low means under a tenth of the total; with a total of 1000 the warning starts below 100.
		/// </summary>
		const int		LOW_LEVEL_DIVISOR	= 10;

		protected override void DoSensorActivatedAction(uint remainingCycles)
		{
			theViewFacade.DispatchRunInformation(new FluidSetRI(FluidRI.Fluid.Wash) { RemainingVolume = RemainingVolume, TotalVolume = TotalVolume, RemainingCycles = remainingCycles});
		}

		protected override void DoSensorDeactivatedAction()
		{
			theViewFacade.DispatchRunInformation(new FluidResetRI(FluidRI.Fluid.Wash));
		}

		internal void Fill()
		{
			ResetVolume();
		}

		internal override bool OkToRun(ref WashWasteError error)
		{
			// Call base class to find out whether volume emptied
			if (!base.OkToRun(ref error))
				return false;

			// The first pattern checked must be fully set for the bottle to count as present; a
			// missing bottle also clears the stop sequence count.
			bool emptySensorActivated = ((SensorPattern & Parameters.WASH_BOTTLE_PATTERN) == Parameters.WASH_BOTTLE_PATTERN);

			if (!emptySensorActivated)
			{
				_stop_sequence_count = 0;
				error = new WashBottleNotPresentError();
				return false;
			}

			// CheckSensor decides from the empty-level bit whether running may go on.
			bool lowLevelActivated = ((SensorPattern & Parameters.WASH_EMPTY_PATTERN) == Parameters.WASH_EMPTY_PATTERN);

			// But also check whether level sensor has been activated
			if (!CheckSensor(lowLevelActivated))
			{
				error = new WashContainerEmptyError();
				return false;
			}

			return true;
		}

		// Method for returning if the wash volume is running low and therefore apppropraite warnings can be generated if tasks are going to be executed
		// which will result in going down over empty.
		internal bool WashLevelLow()
		{
			// Integer division, so a total below 10 gives a threshold of 0 and never reports low.
			return RemainingVolume < TotalVolume / LOW_LEVEL_DIVISOR;
		}
	}
}
