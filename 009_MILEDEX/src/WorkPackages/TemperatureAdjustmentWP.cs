/*
 * Measures the chassis temperature and frees the AD converter at once. It then sets the fan either
 * to ForceFan or to a speed derived from a five-reading average, moving at most 10 per run toward
 * it. It logs the result and dispatches a TemperatureRI whose state comes from the unaveraged
 * reading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.Common;
using MILEDEX.Scheduling;

namespace MILEDEX.WorkPackages
{
	internal class TemperatureAdjustmentWP : WorkPackage
	{
		#region constants
		private const Double TEMPERATURE_TOO_HIGH = 35.0;
		private const Double TEMPERATURE_HIGH = 29.0;
		private const Double TEMPERATURE_MEDIUM = 27.0;
		private const Double TEMPERATURE_LOW = 23.0;
		private const UInt32 FAN_SPEED_HIGH = 100;
		private const UInt32 FAN_SPEED_MEDIUM = 10;
		private const UInt32 FAN_SPEED_LOW = 4;
		private const int TEMPERATURE_QUEUE_LENGTH = 5;
		private const int MAX_SPEED_CHANGE = 10; // Maximum fan speed change per iteration. Set 100 to disable.
		#endregion
		#region attributes
		private Machine theMachine = Machine.GetUniqueInstance();
	    static Queue lastTemperatures = new Queue();
		int ForceFan = -1;
		#endregion

		internal TemperatureAdjustmentWP(int forceFan)
		{
			Priority = 0;
			ForceFan = forceFan;
		}

		protected override bool DoRequestLock(List<LockableResource> items)
		{
            items.Add(theMachine.theADConverter);
			items.Add(theMachine.theFan);
			return base.DoRequestLock(items);
		}

		/// <summary>
		/// The queue is static, so averages span successive packages. The new reading is added, the
		/// whole queue averaged, then trimmed to four entries, so each average covers the current
		/// reading and up to four before it.
		/// </summary>
		private Double FilterTemperature(Double temp)
        {
            lastTemperatures.Enqueue(temp);
            Double sum = 0;
            foreach (Double lastTemp in lastTemperatures)
            {
                sum += lastTemp;
            }
            sum = sum / lastTemperatures.Count;
            while (lastTemperatures.Count >= TEMPERATURE_QUEUE_LENGTH)
            {
                lastTemperatures.Dequeue();
            }
			return sum;
		}

		/// <summary>
		/// Maps the temperature range linearly onto the speed range: at 25 between 23 and 27 this
		/// gives (25−23)×(10−4)/(27−23)+4 = 7, rounded by Convert.ToUInt32.
		/// </summary>
		private UInt32 Interpolate(Double temp, Double tempMin, Double tempMax, Double speedMin, Double speedMax)
		{
			return Convert.ToUInt32(((temp - tempMin) * (speedMax - speedMin) / (tempMax - tempMin)) + speedMin);
		}

		/// <summary>
		/// Below 23 gives 4; from 23 to 27 the speed rises from 4 to 10; from 27 to 29 it rises
		/// from 10 to 100, so 28 gives (28−27)×90/2+10 = 55; 29 or above gives 100.
		/// </summary>
		private UInt32 GetSpeed(Double temp)
		{
			temp = FilterTemperature(temp);
			if (temp < TEMPERATURE_LOW)
				return FAN_SPEED_LOW;
			if (temp < TEMPERATURE_MEDIUM)
				return Interpolate(temp, TEMPERATURE_LOW, TEMPERATURE_MEDIUM, FAN_SPEED_LOW, FAN_SPEED_MEDIUM);
			if (temp < TEMPERATURE_HIGH)
				return Interpolate(temp, TEMPERATURE_MEDIUM, TEMPERATURE_HIGH, FAN_SPEED_MEDIUM, FAN_SPEED_HIGH);
			return FAN_SPEED_HIGH;
		}

	    private TemperatureRI.TemperatureState GetState(Double temp)
		{
			if (temp < TEMPERATURE_LOW)
				return TemperatureRI.TemperatureState.Low;
			if (temp < TEMPERATURE_MEDIUM)
				return TemperatureRI.TemperatureState.Medium;
			if (temp < TEMPERATURE_HIGH)
				return TemperatureRI.TemperatureState.High;
			if (temp < TEMPERATURE_TOO_HIGH)
				return TemperatureRI.TemperatureState.TooHigh;
			return TemperatureRI.TemperatureState.Fail;
		}

		protected override void DoExecute()
		{            
			theMachine.MeasureTemperature();
			// Releasing the converter right after measuring lets other packages use it while the
			// fan is adjusted.
			LockMechanism.UnlockItem(theMachine.theADConverter, this);

			int currentSpeed = (int)theMachine.theFan.CurrentSpeed;
			int targetSpeed;
		
			if (ForceFan < 0)
				targetSpeed = (int)GetSpeed(theMachine.ChassisTemperature);
			else
				targetSpeed = ForceFan;
			
			// Ramp limit: from 20 toward a target of 55 the fan goes to 30, and from 30 toward 4
			// it goes to 20; within 10 it jumps straight to the target.
			if (targetSpeed-currentSpeed > MAX_SPEED_CHANGE)
				theMachine.theFan.CurrentSpeed = (uint) (currentSpeed + MAX_SPEED_CHANGE);
			else if (targetSpeed-currentSpeed < -MAX_SPEED_CHANGE)
				theMachine.theFan.CurrentSpeed = (uint) (currentSpeed - MAX_SPEED_CHANGE);
			else
				theMachine.theFan.CurrentSpeed = (uint) targetSpeed;

			LogMaster.AddToLog(1ul, "Chassis Temp = "+ theMachine.ChassisTemperature+", Fan speed = " + theMachine.theFan.CurrentSpeed );
			TemperatureRI ri =
				new TemperatureRI(theMachine.ChassisTemperature, GetState(theMachine.ChassisTemperature));
			ViewFacade.GetUniqueInstance().DispatchRunInformation(ri);
		}

		protected override void DoGotoSafeHaven(bool aborted)
		{
			theMachine.theFan.CurrentSpeed = FAN_SPEED_HIGH;
		}
	}
}
