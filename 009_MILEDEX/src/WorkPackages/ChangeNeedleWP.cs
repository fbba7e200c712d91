/*
 * Runs one half of a cannula change as a work package. With Begin set, it moves the cannula to the
 * change position and releases X and Z. Otherwise it resets the cannula, returns it to its normal
 * position and then the washbin, and may request a cell wash. It then dispatches run information
 * and blocks on waitGuard until Continue is called.
 */
using System.Collections.Generic;
using System.Threading;

using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;
using MILEDEX.ViewLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.WorkPackages {
	/// <summary>
	/// A collection of driving commands for changing the Cannula.
	/// </summary>
	internal class ChangeNeedleWP : WorkPackage {
		private Cannula theCannula = Cannula.GetUniqueInstance();
		private Machine theMachine = Machine.GetUniqueInstance();
		private RackManager theRackManager = RackManager.GetUniqueInstance();

		private XYZPosition cannulaChangePosition;
		internal string rackCode;
		internal bool needWash = true;

		private bool _begin;
		internal bool Begin { get { return _begin; } }

		private AutoResetEvent waitGuard;
		internal void Continue() { waitGuard.Set(); }

		private ChangeNeedleWP() {
			Priority = 9435;
		}
		private ChangeNeedleWP(string aRackCode) : this() {
			this.rackCode = aRackCode;
		}

		internal ChangeNeedleWP(string aRackCode, bool doBegin, bool aNeedWash, XYZPosition aCannulaChangePosition) : this(aRackCode) {
			this._begin = doBegin;
			// Starting signalled when doBegin is false lets the end step pass the wait at once,
			// while the begin step waits for Continue.
			this.waitGuard = new AutoResetEvent(!doBegin);
			this.needWash = aNeedWash;
			this.cannulaChangePosition = aCannulaChangePosition;
		}

		/// <summary>
		/// Requests the cannula and every rack holder as lock items, then defers to the base.
		/// </summary>
		protected override bool DoRequestLock(List<LockableResource> lockItems) {
			lockItems.Add(theCannula);
			lockItems.AddRange(theMachine.theRackHolders.ToArray());
			return base.DoRequestLock(lockItems);
		}

		protected override void DoExecute()  {
			if (Begin) {
				theCannula.GotoPosition(cannulaChangePosition);
				theCannula.ReleaseXZ();
			} else {
				theCannula.Reset();
				theCannula.GotoNormalPosition();
				theCannula.GotoWashbinPosition(false);
			}
			if (!Begin && needWash) {
				this.theMachine.theMrMuscle.CellNeedsWash();
			}

			// The flag passed here is true for the end step and false for the begin step.
			ChangeNeedleRI runInfo = new ChangeNeedleRI(!Begin);
			ViewFacade.GetUniqueInstance().DispatchRunInformation(runInfo);
			waitGuard.WaitOne();
		}
	}
}
