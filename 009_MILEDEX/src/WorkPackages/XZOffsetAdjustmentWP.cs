using System.Collections.Generic;
using System.Threading;
using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;
using System;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.CoreLibrary;

namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// WP that supervises and accepts changes to the XOffset to use when doing XYZ stops.
	/// </summary>
	internal class XZOffsetAdjustmentWP : MechanicalCalibrationWP
	{
		private bool _offsetXChanged = false;
		/// <summary>
		/// This flag and the X flag are set by the Change methods and cleared by the DoExecute
		/// loop, all under lock(this).
		/// </summary>
		private bool _offsetSensorChanged;
		private int _lastUpdatedSensorPosition;

		private XZOffsetAdjustMode theMode;
		private Cannula theCannula = Cannula.GetUniqueInstance();

		/// <summary>
		/// Sensor position used to adjust XZOffset.
		/// </summary>
		internal SensorPosition AdjustmentPos = new SensorPosition();

		/// <summary>
		/// Constructs the WP for the supplied mode.
		/// </summary>
		/// <param name="mode">The XZAdjust mode of the WP to construct.</param>
		public XZOffsetAdjustmentWP(XZOffsetAdjustMode mode)
		{
			theMode = mode;
		}

		internal void ChangeOffsetX(int newOffset)
		{
			lock (this)
			{
				// The offset is static and shared, so changing it affects every XYZ stop, not only
				// this work package.
				if (theMode == XZOffsetAdjustMode.IscusX)
				{
					XYZPosition.OffsetX = newOffset;
					_offsetXChanged = true;
				}
			}
		}

		internal void ChangeReagent1Pos(uint reagent1_X)
		{
			// Changes only AdjustmentPos and needs no lock, unlike the offset changes.
			if (theMode == XZOffsetAdjustMode.Reagent)
			{
				AdjustmentPos.SetXPosition(reagent1_X);
				_offsetXChanged = true;
			}
		}

		internal void ChangeWashbinPos(uint washBin_X)
		{
			if (theMode == XZOffsetAdjustMode.Wash)
			{
				AdjustmentPos.SetXPosition(washBin_X);
				_offsetXChanged = true;
			}
		}

		internal void ChangeOffsetZ(int newOffset)
		{
			lock (this)
			{
				if (theMode == XZOffsetAdjustMode.IscusX)
				{
					SensorPosition.ZSensorOffset = newOffset;
					_offsetSensorChanged = true;
				}
			}

		}

		/// <summary>
		/// Specific go to safe haven for XZOffset WP, to resets racks etc.
		/// </summary>
		/// <param name="aborted">If the process was aborted.</param>
		protected override void DoGotoSafeHaven(bool aborted)
		{
			theCannula.GoToSafeHaven(aborted);
			// Racks are reset after the cannula is at safe haven.
			foreach (RackHolder rh in theMachine.theRackHoldersOrdered(true))
				rh.Reset();
			base.DoGotoSafeHaven(aborted);
		}

		protected override bool DoRequestLock(List<LockableResource> items)
		{
			items.Add(theCannula);
			items.AddRange(theMachine.theRackHolders.ToArray());
			return base.DoRequestLock(items);
		}

		protected override void DoExecute()
		{
			// The cannula moves to the wash bin before racks are reset and before the adjustment
			// position is reached.
			theCannula.GotoWashbinPosition(false);
			foreach (RackHolder rh in theMachine.theRackHoldersOrdered(true))
				rh.Reset();

			lock (this)
			{
				theCannula.GotoPosition(AdjustmentPos);
				// Remembers the Z offset in use, so later moves apply only the difference.
				_lastUpdatedSensorPosition = SensorPosition.ZSensorOffset;
			}

			while (!_aborted)
			{
				lock (this)
				{
					if (_offsetXChanged)
					{
						_offsetXChanged = false;
						try
						{
							// A failed move is ignored and the loop keeps polling until aborted.
							theCannula.GotoPositionXOffsetAdjust(AdjustmentPos);
						}
						catch (Exception)
						{
							// Stop failed, but should continue to try 
						}
					}

					if (_offsetSensorChanged)
					{
						_offsetSensorChanged = false;
						try
						{
							// Moves by the change since the last applied offset; from 40 to 45
							// moves by 5. If that fails, a full move to the position recovers.
							theCannula.AdjustForNewSensorOffset(SensorPosition.ZSensorOffset - _lastUpdatedSensorPosition);
						}
						catch (Exception)
						{
							theCannula.GotoPosition(AdjustmentPos);
						}
						// Updated even after a failure, since the full move already used the new
						// offset.
						_lastUpdatedSensorPosition = SensorPosition.ZSensorOffset;
					}
				}
				// Polls for changes every 100 ms until aborted.
				Thread.Sleep(100);
			}
			theCannula.GotoWashbinPosition(false);
		}
	}
}
