/*
 * Reads the measurement cell temperature while holding the AD converter and releases the converter
 * straight away. It then logs the value and dispatches a CellTemperatureRI whose state is graded
 * by GetState.
 */
using System.Collections.Generic;
using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.Scheduling;

namespace MILEDEX.WorkPackages
{
	internal class MeasureMentCellTemperatureWP: WorkPackage
	{
		/// <summary>
		/// Defaults kept by the parameterless constructor; the other constructor replaces both.
		/// </summary>
		private double CellTemperatureTooHigh = 38.4;
		private double CellTemperatureTooLow = 36.4;
		
		internal MeasureMentCellTemperatureWP (double cellTempTooLow, double cellTempTooHigh)
			: base()
		{
			Priority = 0;
			CellTemperatureTooHigh = cellTempTooHigh;
			CellTemperatureTooLow = cellTempTooLow;
		}
		
		internal MeasureMentCellTemperatureWP ()
			: base()
		{
			Priority = 0;
		}
		
		private MILEDEX.DeviceProxies.Machine theMachine = MILEDEX.DeviceProxies.Machine.GetUniqueInstance();
		
		protected override bool DoRequestLock (System.Collections.Generic.List<LockableResource> items)
		{
			items.Add(theMachine.theADConverter);
			
			return base.DoRequestLock (items);
		}
		
		/// <summary>
		/// A reading less than 2 above CellTemperatureOffset gives FailedNoTempFound whether or not
		/// the cell is warm. Otherwise a warm cell is checked strictly against the two limits, and
		/// a cell that is not warm gives FailedCellNotWarm. With an offset of 20 and a reading of
		/// 37.0 on a warm cell, the difference is 17 and 37.0 lies inside 36.4 to 38.4, giving OK.
		/// </summary>
		private MILEDEX.RunInformation.CellTemperatureRI.CellTemperatureState GetState(double temp)
		{
			double temperatureDifference = temp - theMachine.CellTemperatureOffset;
			
			if (theMachine.MeasurementCellIsWarm())
			{
				if (temperatureDifference < 2)
					return MILEDEX.RunInformation.CellTemperatureRI.CellTemperatureState.FailedNoTempFound;
				
				if (temp < CellTemperatureTooLow)
					return MILEDEX.RunInformation.CellTemperatureRI.CellTemperatureState.FailedTooLow;
				
				if (temp > CellTemperatureTooHigh)
					return MILEDEX.RunInformation.CellTemperatureRI.CellTemperatureState.FailedTooHigh;
				
				return MILEDEX.RunInformation.CellTemperatureRI.CellTemperatureState.OK;
			}
			else
			{
				if (temperatureDifference < 2)
					return MILEDEX.RunInformation.CellTemperatureRI.CellTemperatureState.FailedNoTempFound;
				else
					return MILEDEX.RunInformation.CellTemperatureRI.CellTemperatureState.FailedCellNotWarm;
			}
		}
		
		
		protected override void DoExecute()
		{
			theMachine.MeasureCellTemperature();
			
			// Released before logging and dispatching, so other work packages can take the
			// converter as soon as the reading is done.
			LockMechanism.UnlockItem(theMachine.theADConverter, this);
            LogMaster.AddToLog(LogMaster.Filter_Measurements, string.Format("Measurement Cell Temp = {0}", theMachine.MeasurementCellTemperature));

            CellTemperatureRI aRI = new CellTemperatureRI(theMachine.MeasurementCellTemperature, GetState(theMachine.MeasurementCellTemperature));

            ViewFacade.GetUniqueInstance().DispatchRunInformation(aRI);
		}

		/// <summary>
		/// Left empty, so the base safe-haven implementation is not called for this package.
		/// </summary>
		protected override void DoGotoSafeHaven(bool aborted)
		{
		}
	}
}
