/*
 * Keeps at most one TemperatureAdjustmentWP outstanding. DoCheckStatus sets a flag under
 * lock(this) and requests a new package only when none is queued. PerformAction clears the flag
 * after the package executes and swallows any exception from it.
 */
using MILEDEX.WorkPackages;
using System;
namespace MILEDEX.Scheduling
{
	internal class TemperatureManager : ActiveManager
	{
		#region static attributes
		/// <summary>
		/// Unique instance of TemperatureManager.
		/// </summary>
		private static TemperatureManager uniqueInstance; 
		#endregion

		#region attributes
		/// <summary>
		/// Passed unchanged to each new package; a negative value lets the package derive fan speed
		/// from temperature, while zero or more forces that speed.
		/// </summary>
		internal int ForceFan = -1;
		private Boolean _tempMeasurementInQueue = false;
		#endregion
		private TemperatureManager()
		{
		}

		#region methods
		public override void PerformAction(WorkPackage aWorkPackage)
		{
			if (aWorkPackage is TemperatureAdjustmentWP)
			{
				try
				{
				    aWorkPackage.Execute();
				} catch {}
                finally
				{
					lock (this)
					{
						_tempMeasurementInQueue = false;
					}
				}
			}
		}

		protected override void DoCheckStatus()
		{
			lock (this)
			{
				if (_tempMeasurementInQueue)
					return;
				_tempMeasurementInQueue = true;
			}
			TemperatureAdjustmentWP tempWP = new TemperatureAdjustmentWP(ForceFan);
			theScheduler.RequestWork(tempWP, this);
		}
		#endregion

		#region static methods
		/// <summary>
		/// Returns the unique instance of TemperatureManager.
		/// </summary>
		/// <returns>An instance of TemperatureManager</returns>
		internal static TemperatureManager GetUniqueInstance()
		{
			if (uniqueInstance == null)
				uniqueInstance = new TemperatureManager();
			return uniqueInstance;
		} 
		#endregion
	}
}
