using MILEDEX.Exceptions;
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.AdapterLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.DeviceProxies
{
	/// <summary>
	/// The Waste container.
	/// </summary>
	class WasteContainer : AbstractWashWasteContainer
	{
		/// <summary>
		/// With a total of 1000 the warning starts once less than 100 remains.
		/// </summary>
		const int		HIGH_LEVEL_DIVISOR	= 10;

		protected override void DoSensorActivatedAction(uint remainingCycles)
		{
			theViewFacade.DispatchRunInformation(new FluidSetRI(FluidRI.Fluid.Waste) { RemainingVolume = RemainingVolume, TotalVolume = TotalVolume, RemainingCycles = remainingCycles});
		}

		protected override void DoSensorDeactivatedAction()
		{
			theViewFacade.DispatchRunInformation(new FluidResetRI(FluidRI.Fluid.Waste));
		}

		internal void Empty()
		{
			ResetVolume();
		}

		internal override bool OkToRun(ref WashWasteError error)
		{
			// Call base class to find out whether volume emptied
			if (!base.OkToRun(ref error))
				return false;

			// The bottle-present pattern must be fully set; otherwise the stop sequence count is
			// cleared and a not-present error is returned.
			bool emptySensorActivated = ((SensorPattern & Parameters.WASTE_BOTTLE_PATTERN) == Parameters.WASTE_BOTTLE_PATTERN);

			if (!emptySensorActivated)
			{
				_stop_sequence_count = 0;
				error = new WasteBottleNotPresentError();
				return false;
			}

			// CheckSensor decides from the full-level bit whether running may go on.
			bool highLevelActivated = ((SensorPattern & Parameters.WASTE_FULL_PATTERN) == Parameters.WASTE_FULL_PATTERN);

			// But also check whether level sensor has been activated
			if (!CheckSensor(highLevelActivated))
			{
				error = new WasteContainerFullError();
				return false;
			}

			return true;
		}

		// Method for returning if the waste volume is running high and therefore apppropraite warnings can be generated if tasks are going to be executed
		// which will result in going down filling up.
		internal bool WasteLevelHigh()
		{
			// Compares remaining volume, so high waste means little room left; integer division
			// gives 0 for totals below 10.
			return RemainingVolume < TotalVolume / HIGH_LEVEL_DIVISOR;
		}
	}
}
