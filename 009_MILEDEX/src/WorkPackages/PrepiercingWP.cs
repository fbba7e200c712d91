/*
 * Collects piercing jobs and carries them out as one scheduled work package using the cannula.
 * Each job holds an optional normal position, an optional air-hole position, a rack and an
 * optional bottle position. Callers add jobs through the AddPiercingPoint overloads and can ask
 * whether a bottle, position or rack is already queued. Before execution, DoRequestLock claims the
 * cannula and each distinct rack named in the jobs, and refuses if a rack is ejected, unmixed or
 * absent. DoExecute then moves the cannula to each job's positions, records pierced bottles and
 * racks in memory and storage, and parks the cannula at the wash bin. The job list is only read or
 * changed while holding a lock on that list.
 */
using System;
using System.Collections.Generic;
using MILEDEX.DeviceProxies;
using MILEDEX.CannulaStop;
using MILEDEX.Common;
using MILEDEX.IscusErrors;
using MILEDEX.CoreLibrary;

namespace MILEDEX.WorkPackages
{
    class PrePiercingWP : WorkPackage
    {
        #region Members

        /// <summary>
        /// Holds the data for one piercing job; any of its fields may be null, and the code below
        /// checks each field before using it.
        /// </summary>
        private class PiercingJobContainer
        {
            internal IPosition normalPos;
            internal IPosition airHolePos;
            internal Rack rack;
            internal BottlePosition bottlePos;

            public PiercingJobContainer(IPosition theNormalPos, IPosition theAirHolePos, Rack theRack, BottlePosition bp)
            {
                normalPos = theNormalPos;
                airHolePos = theAirHolePos;
                rack = theRack;
                bottlePos = bp;
            }
        }

        private List<PiercingJobContainer> _piercingJobs = new List<PiercingJobContainer>();

        /// <summary>
        /// When true, jobs whose bottle position holds no solution are still carried out; the value
        /// is set only in the constructor.
        /// </summary>
        private bool _forcePierce;
 
        #endregion

        #region Constructors

        internal PrePiercingWP(bool forcePierce)
        {
            Priority = PRIORITY_BASE_MixPierce;
            _forcePierce = forcePierce;
        }

        #endregion

        #region Public Methods

        internal void AddPiercingPoint(IPosition aIPosition, IPosition bIPosition, Rack aRack)
        {
            // Rack-only jobs get a null bottle position, so they are never deduplicated and
            // DoExecute never skips them for lacking a solution.
            PiercingJobContainer newJob = new PiercingJobContainer(aIPosition, bIPosition, aRack, null);

            lock (_piercingJobs)
            {
                _piercingJobs.Add(newJob);
            }
        }

        internal void AddPiercingPoint(IPosition aIPosition, IPosition bIPosition, BottlePosition aBottlePos, Rack aRack)
        {
            lock (_piercingJobs)
            {
                // A job for a bottle position already in the list (compared with ==) is ignored
                // without notice, so calling this twice for the same bottle queues only one job.
                foreach (PiercingJobContainer pjc in _piercingJobs)
                {
                    if (pjc.bottlePos == aBottlePos)
                        return;
                }
                
                PiercingJobContainer newJob = new PiercingJobContainer(aIPosition, bIPosition, aRack, aBottlePos);
                _piercingJobs.Add(newJob);
            }
        }

        internal bool IsToPierceBottlePos(BottlePosition bp)
        {
            lock (_piercingJobs)
            {
                foreach (PiercingJobContainer pjc in _piercingJobs)
                {
                    if (pjc.bottlePos == bp)
                        return true;
                }
            }

            return false;
        }

        internal bool IsToPiercePos(IPosition aIPosition)
        {
            // Matches on the resolved XYZ coordinates rather than on the IPosition objects, so two
            // position objects pointing at the same spot count as a match; either the air-hole
            // position or the normal position can match.
            XYZPosition pos = aIPosition.GetPosition();
            lock (_piercingJobs)
            {
                foreach (PiercingJobContainer pjc in _piercingJobs)
                {
                    if (pjc.airHolePos != null && pjc.airHolePos.GetPosition().Equals(pos))
                        return true;
                    if (pjc.normalPos != null && pjc.normalPos.GetPosition().Equals(pos))
                        return true;
                }
            }
            return false;
        }

        internal bool IsToPierceRack(Rack aRack)
        {
            lock (_piercingJobs)
            {
                foreach (PiercingJobContainer pjc in _piercingJobs)
                {
                    if (pjc.rack != null && pjc.rack.Equals(aRack))
                        return true;
                }
            }
            return false;
        } 
        #endregion

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            //Need cannula and all involved racks
            items.Add(Cannula.GetUniqueInstance());

            //find all involved racks
            List<Rack> involvedRacks = new List<Rack>();
            // Racks are collected without duplicates, so a rack shared by several jobs is added to
            // items only once; jobs with a null rack contribute nothing.
            lock (_piercingJobs)
            {
                foreach (PiercingJobContainer pjc in _piercingJobs)
                {
                    if (pjc.rack != null && !involvedRacks.Contains(pjc.rack))
                        involvedRacks.Add(pjc.rack);
                }
            }
            foreach (Rack involvedRack in involvedRacks)
            {
                // The first rack that fails a check makes the whole request return false at once;
                // the cannula and any racks already added stay in the caller's items list.
                if (involvedRack.theRackHolder.IsEjected())
                    return false;

                //Rack must have been mixed
                if (!involvedRack.HasBeenMixed)
                    return false;

                //Check rack presence  (no override here, since this might result in crash when going to pos)
                if (!involvedRack.RackIsPhysicallyPresent())
                {
                    return false;
                }

                items.Add(involvedRack);
            }

            // The base class checks decide the result only after every rack has passed.
            return base.DoRequestLock(items);
        }

        protected override void DoExecute()
        {
            LogMaster.AddToLog(262144UL, "Piercing started");

            Cannula cannula = Cannula.GetUniqueInstance();

            List<Rack> piercedRacks;
            // The lock is held through all cannula movements, so another thread that adds a job or
            // queries the list waits until piercing is done.
            lock (_piercingJobs)
            {
                piercedRacks = new List<Rack>();

                //do the pierceing
                foreach (PiercingJobContainer pjc in _piercingJobs)
                {
                    // if pos not empty
                    if (pjc.bottlePos == null || pjc.bottlePos.PresentSolution != null || _forcePierce)
                    {
                        // If an abort check throws, bottle positions handled so far keep their
                        // pierced flag, but no rack is flagged, because racks are only marked
                        // after the loop.
                        CheckForAbortAndThrowIfSo();

                        //set dirty to force fill wash in next measurement
                        Machine.GetUniqueInstance().measurementDevice.theCell.IsDirty = true;

                        // go to normal position
                        if (pjc.normalPos != null)
                            cannula.GotoPosition(pjc.normalPos);  // normal HAS to be first !! Otherwise will not pierce...

                        CheckForAbortAndThrowIfSo();

                        // go to air hole position
                        if (pjc.airHolePos != null)
                            cannula.GotoPosition(pjc.airHolePos);

                        // remember rack as pierced
                        if (pjc.rack != null && !pjc.rack.HasBeenPierced && !piercedRacks.Contains(pjc.rack))
                        {
                            piercedRacks.Add(pjc.rack);
                        }

                        // With _forcePierce, an empty bottle is still visited but is neither
                        // flagged nor written to the database, because it has no solution; a
                        // bottle that is already flagged is not written again.
                        if (pjc.bottlePos != null && pjc.bottlePos.PresentSolution != null && pjc.bottlePos != null && !pjc.bottlePos.HasBeenPierced)
                        {
                            // remember bp as pierced
                            pjc.bottlePos.HasBeenPierced = true;
                            DBController.GetUniqueInstance().UpdateBottlePosition_Pierce(pjc.bottlePos.BottleNumber, true);
                        }
                    }
                }

                // store in rack
                foreach (Rack rack in piercedRacks)
                {
                    // Only racks that were not already pierced before this run are collected, so
                    // SaveStatus is called once for each newly pierced rack.
                    rack.HasBeenPierced = true;
                    rack.SaveStatus();
                }
            }

            // Runs outside the lock after all jobs are handled, and also runs when every job was
            // skipped.
            cannula.GotoWashbinPosition(false);

            LogMaster.AddToLog(262144UL, "Piercing ended");

        }

        protected override void DoGotoSafeHaven(bool aborted)
        {
            // A PiercingError report is filed only when aborted is false; in both cases the
            // cannula is then sent to its safe haven.
            if (!aborted)
                Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(new PiercingError(), this, 0);

            Cannula.GetUniqueInstance().GoToSafeHaven(aborted);

        }

        protected override bool CheckDependentOnRack(Rack aRack)
        {
            lock (_piercingJobs)
            {
                foreach (PiercingJobContainer pjc in _piercingJobs)
                {
                    // Compares racks with ==; if no job names aRack, the base class decides.
                    if (pjc.rack == aRack)
                        return true;
                }
            }

            return base.CheckDependentOnRack(aRack);
        }
        
    }
}
