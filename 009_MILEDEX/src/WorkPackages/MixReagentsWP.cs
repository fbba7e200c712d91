/*
 * Mixes the reagents of the rack on one rack holder by tilting the holder while holding the rack,
 * the holder and the cannula; racks already marked HasBeenMixed are skipped.
 */
using System.Collections.Generic;

using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.IscusErrors;

namespace MILEDEX.WorkPackages
{
	class MixReagentsWP : WorkPackage
	{
		private const uint TILTS_PER_ABORT_CHECK = 3;

		internal RackHolder theRackHolder;
		internal uint Tilts = 10;
		private Cannula theCannula = Cannula.GetUniqueInstance();

		internal MixReagentsWP() : base()
		{
			Priority = PRIORITY_BASE_MixPierce; // normal lower than Pierce, since it's not time critical.
		}

		#region RequestLock

		/// <summary>
		/// Refuses the lock when the holder has no rack, the rack is not physically present or the
		/// holder is ejected.
		/// </summary>
		protected override bool DoRequestLock(List<LockableResource> items)
		{
			if (this.theRackHolder.theRack == null || !this.theRackHolder.RackIsPhysicallyPresent(null) || theRackHolder.IsEjected())
			{
				return false;
			}
            items.Add(theRackHolder.theRack);
            items.Add(theRackHolder);
            items.Add(theCannula);
            return base.DoRequestLock(items);
		}

		#endregion RequestLock

		#region Execute

		protected override void DoExecute()
		{
			if (this.theRackHolder.theRack != null)
			{
                if (!this.theRackHolder.theRack.HasBeenMixed)
                {
                    // Tilts in groups of three, checking for abort before each group, then does
                    // one last tilt with true. With the default of 10 tilts, that is (10 - 1) / 3
                    // = 3 groups plus 1 final tilt.
                    for (int i = 0; i < (int)(Tilts - 1) / TILTS_PER_ABORT_CHECK; i++)
                    {
                        CheckForAbortAndThrowIfSo();
                        theRackHolder.Mix(TILTS_PER_ABORT_CHECK, false);
                    }
                    theRackHolder.Mix(1, true);
                    theCannula.GotoNormalPosition();
                }
			}
		}

		/// <summary>
		/// On a failure that is not an abort, it reports a MixingError and resets the cannula's
		/// rea; the holder is reset either way.
		/// </summary>
		protected override void DoGotoSafeHaven(bool aborted)
		{
			if (!aborted)
			{
				Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(
					new MixingError(), this, 0);
				theCannula.ResetRea();
			}
			theRackHolder.Reset();
		}
		#endregion Execute

		protected override bool CheckDependentOnRack(Rack aRack)
		{
			if (this.theRackHolder.theRack == aRack)
				return true;
			return base.CheckDependentOnRack (aRack);
		}
	}
}
