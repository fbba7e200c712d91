/*
 * Base for rack offset calibration: it locks the cannula and all rack holders, sends the cannula
 * to its safe haven on error, and forwards MoveDelta to a DoMoveDelta that subclasses override.
 */
using MILEDEX.Common;
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// RackOffsetAdjustmentWP is a base class for calibration of x and z offset.
	/// </summary>
	internal abstract class RackOffsetAdjustmentWP : MechanicalCalibrationWP
	{
		public int MeasuredOffset;

		public CannulaStop.XYZPosition theRackPosition;
		public RackPosition_enum theRackPositionEnum = RackPosition_enum.analysis_position;
		/// <summary>
		/// Does nothing by default, so MoveDelta has no effect unless a subclass overrides this.
		/// </summary>
		protected virtual void DoMoveDelta (int delta_uSteps)
		{
		}
		public void MoveDelta(int delta_uSteps)
		{
			DoMoveDelta (delta_uSteps);
		}

        /// <summary>
        /// The cannula goes to its safe haven before the base class handling runs.
        /// </summary>
        protected override void DoGotoSafeHaven(bool aborted)
        {
            theMachine.theCannula.GoToSafeHaven(aborted);
            base.DoGotoSafeHaven(aborted);
        }

		/// <summary>
		/// Locks every rack holder, not just the one being adjusted.
		/// </summary>
		protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
		{
			items.Add(theMachine.theCannula);
			items.AddRange(theMachine.theRackHolders.ToArray());
            return base.DoRequestLock(items);
        }

	}
}
