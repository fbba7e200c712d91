/*
 * Runs as a single ActiveManager that tracks removable racks and its own pending work packages
 * (rack moves, pre-piercing and reagent mixing). Status checks create mixing and piercing packages
 * for each removable rack and the custom reagent rack. The manager records each package in
 * activeWPs before asking the scheduler for it, so later checks do not request it twice. The
 * scheduler calls back PrepareAction and then PerformAction, which runs the package and removes it
 * from activeWPs. Rack moves drive insertion and ejection: ejection releases the rack from the
 * data handler and the other managers and drops dependent packages; insertion registers bottle
 * positions, adds the rack to those managers and updates the view.
 */
#region Using directives

using System;
using System.Collections.Generic;
using MILEDEX.RunInformation;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.WorkPackages;
using MILEDEX.IscusErrors;
using MILEDEX.ViewLibrary.DataClasses;

#endregion Using directives

namespace MILEDEX.Scheduling
{
    internal class RackManager : ActiveManager
    {
        #region Static
        private static RackManager uniqueInstance;
        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        internal static RackManager GetUniqueInstance()
        {
            if (uniqueInstance == null)
                uniqueInstance = new RackManager();
            return uniqueInstance;
        }
        #endregion Static

        #region Private properties

        const uint MAX_ATTEMPTS = 5U;
        private Machine theMachine = Machine.GetUniqueInstance();
        private CalibrationManager theCalibrationManager = CalibrationManager.GetUniqueInstance();
        private AnalysisManager theAnalysisManager = AnalysisManager.GetUniqueInstance();
        private QCManager theQCManager = QCManager.GetUniqueInstance();
        private ProductionManager theProductionManager = ProductionManager.GetUniqueInstance();
        private MrMuscle theMrMuscle = MrMuscle.GetUniqueInstance();

        private ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();
        /// <summary>
        /// Holds racks in holders whose rack can be removed. Racks are added on insertion and
        /// removed on ejection. The list is also used as the lock object when it changes.
        /// </summary>
        private List<Rack> theRemovableRacks = new List<Rack>();
        /// <summary>
        /// Holds work packages this manager has requested that are not yet finished. Lookups here
        /// stop duplicate mixing and piercing requests and let ejection or cancellation withdraw
        /// packages. Every access locks the list.
        /// </summary>
        private List<WorkPackage> activeWPs = new List<WorkPackage>();
        #endregion Private properties

        private RackManager()
        {
        }

        #region Public/internal properties

        /// <summary>
        /// True while an ejection or an inserted rack is being processed. Each place that sets it
        /// resets it in a finally block, even when an exception is thrown.
        /// </summary>
        internal bool RackIsChanging;

        /// <summary>
        /// Adds up the vial locations of every holder that has a rack, under the rack-holder lock.
        /// For example, holders with 10 and 6 vials and one empty holder give 16.
        /// </summary>
        public int NoOfVials
        {
            get
            {
                int result = 0;
                lock (theMachine.theRackHolders)
                {
                    foreach (RackHolder rackHolder in theMachine.theRackHolders)
                    {
                        if (rackHolder.theRack != null)
                            result += rackHolder.theRack.fVialLocations.Count;
                    }
                }
                return result;
            }
        }
        #endregion Public/internal properties

        #region Private methods

        /// <summary>
        /// Returns the rack code of the first ReagentSet among the removable racks, or an empty
        /// string if there is none.
        /// </summary>
        internal string GetRackCode()
        {
            foreach (Rack rack in theRemovableRacks)
            {
                if (rack is ReagentSet)
                {
                    return ((ReagentSet)rack).RackCode;
                }
            }
            return "";
        }

        /// <summary>
        /// Matches on the holder's motor code, so a mixing package for that holder counts whichever
        /// rack it was created for.
        /// </summary>
        protected bool MixingIsUnderWay(RackHolder aRackHolder)
        {
            lock (activeWPs)
            {
                foreach (WorkPackage wp in activeWPs)
                {
                    if (wp is MixReagentsWP)
                    {
                        MixReagentsWP mixWP = wp as MixReagentsWP;
                        if (mixWP.theRackHolder.MotorCode == aRackHolder.MotorCode)
                            return true;
                    }
                }
            }
            return false;
        }

        protected void CheckMix(Rack aRack)
        {
            // Mixing is needed only when the rack is not yet mixed and no mix is pending for its
            // holder. It is needed when the rack has reagent composite locations or any custom
            // bottle holds a ReagentComposite.
            if (!aRack.HasBeenMixed && !MixingIsUnderWay(aRack.theRackHolder)) // Always to the rack holder - not the rack
            {
                bool doMixing = aRack.fReagentCompositeLocations.Count > 0;
                if (!doMixing)
                {
                    foreach (CannulaStop.BottlePosition bp in aRack.fCustomBottleLocations)
                    {
                        if (bp.PresentSolution is CannulaStop.ReagentComposite)
                        {
                            doMixing = true;
                            break;
                        }
                    }
                }
                if (doMixing)
                {
                    MixReagentsWP mixWP = new MixReagentsWP();
                    mixWP.theRackHolder = aRack.theRackHolder;
                    // The package is recorded before RequestWork, so a status check running before
                    // it executes sees mixing as under way.
                    lock (activeWPs)
                    {
                        activeWPs.Add(mixWP);
                    }
                    theScheduler.RequestWork(mixWP, this);
                }
            }
        }

        /// <summary>
        /// Builds one PrePiercingWP(true) with a piercing point for every machine bottle position,
        /// whatever its pierced state. It locks activeWPs first and then the bottle positions.
        /// </summary>
        internal void PierceAllBottles()
        {
            PrePiercingWP aPrePiercingWP = new PrePiercingWP(true);
            lock(activeWPs)
            {
                lock (theMachine.theBottlePositions)
                {
                    // Loop through the bottle positions 
                    foreach (CannulaStop.BottlePosition bp in theMachine.theBottlePositions)
                    {
                        // Make copy of the sensor position
                        CannulaStop.SensorPosition sp = bp.GetPosition().ShallowClone(false) as CannulaStop.SensorPosition;
                        // The clone takes the piercing position's steps after the sensor, so the
                        // point uses the piercing depth.
                        sp.SetStepsAfterSensor(bp.PiercingPosition.StepsAfterSensor);
                        // Add a PiercingPoint to the PrePiercingWP
                        aPrePiercingWP.AddPiercingPoint(bp.PiercingPosition, sp, bp, null);
                    }
                }
                activeWPs.Add(aPrePiercingWP);
            }
            theScheduler.RequestWork(aPrePiercingWP, this);
        }

        /// <summary>
        /// Acts only on racks not yet pierced. For a ReagentSet, the whole rack is skipped when a
        /// pending package already targets it; otherwise every calibrator and reagent composite
        /// location is pierced. For a custom rack, each bottle is checked on its own. The package
        /// is recorded and requested even when no points were added to it.
        /// </summary>
        private void CheckPierce(Rack aRack)
        {
            if (!aRack.HasBeenPierced)
            {
                #region aPrePiercingWP Allocated
                PrePiercingWP aPrePiercingWP = new PrePiercingWP(false);
                #endregion aPrePiercingWP Allocated
                lock (activeWPs)
                {
                    #region RackHolder contains a ReagentSet (not custom reagent rack)
                    if (aRack is ReagentSet)
                    {
                        // Returning here drops the new package without recording or requesting it.
                        foreach (WorkPackage wp in activeWPs)
                            if (wp is PrePiercingWP && ((PrePiercingWP)wp).IsToPierceRack(aRack)) 
                                return;
                        // Loop through the calibrators
                        foreach (CannulaStop.CalibratorLocation calLoc in aRack.fCalibratorLocations)
                        {
                            if (calLoc.calibrator != null)
                            {
                                // Make copy of the sensor position
                                CannulaStop.SensorPosition sp = calLoc.calibrator.GetPosition().ShallowClone(false) as CannulaStop.SensorPosition;
                                sp.SetStepsAfterSensor(calLoc.PiercingPosition.StepsAfterSensor);
                                // Add a PiercingPoint to the PrePiercingWP
                                aPrePiercingWP.AddPiercingPoint(calLoc.PiercingPosition, sp, aRack);
                            }
                        }
                        // Loop through the reagent composites
                        foreach (CannulaStop.ReagentCompositeLocation rcLoc in aRack.fReagentCompositeLocations)
                        {
                            if (rcLoc.theReagentComposite != null)
                            {
                                // Make copy of the sensor position
                                CannulaStop.SensorPosition sp = rcLoc.theReagentComposite.GetPosition().ShallowClone(false) as CannulaStop.SensorPosition;
                                sp.SetStepsAfterSensor(rcLoc.PiercingPosition.StepsAfterSensor);
                                // Add a PiercingPoint to the PrePiercingWP
                                aPrePiercingWP.AddPiercingPoint(rcLoc.PiercingPosition, sp, aRack);
                            }
                        }
                    }
                    #endregion RackHolder contains a reagent set
                    #region RackHolder contains a Custom reagent rack
                    else
                    {
                        // Loop through the bottle positions 
                        foreach (CannulaStop.BottlePosition bp in aRack.fCustomBottleLocations)
                        {
                            bool exists = false;
                            foreach (WorkPackage wp in activeWPs)
                            {
                                if (wp is PrePiercingWP && (wp as PrePiercingWP).IsToPierceBottlePos(bp))
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            // A bottle is added only if no pending package targets it, it holds a
                            // solution and it is not yet pierced.
                            if (!exists && bp.PresentSolution != null && !bp.HasBeenPierced)
                            {
                                // Make copy of the sensor position
                                CannulaStop.SensorPosition sp = bp.GetPosition().ShallowClone(false) as CannulaStop.SensorPosition;
                                sp.SetStepsAfterSensor(bp.PiercingPosition.StepsAfterSensor);
                                // Add a PiercingPoint to the PrePiercingWP
                                aPrePiercingWP.AddPiercingPoint(bp.PiercingPosition, sp, bp, aRack);
                            }

                        }
                    }
                    #endregion RackHolder contains a Custom reagent rack
                    activeWPs.Add(aPrePiercingWP);
                }
                theScheduler.RequestWork(aPrePiercingWP, this);
            }
        }
        #endregion Private methods

        #region Methods recieving events

        /// <summary>
        /// Subscribed to custom bottle positions on rack insertion. A new solution that belongs to
        /// a rack triggers a piercing check of that rack.
        /// </summary>
        internal void PresentSolutionChanged(CannulaStop.BottlePosition bp)
        {
            if (bp.PresentSolution != null && bp.PresentSolution.theRack != null)
                CheckPierce(bp.PresentSolution.theRack);
        }
        #endregion Methods recieving events

        #region Methods to dispatch Rack-information

        /// <summary>
        /// Reads the rack from the holder, so it must run before the rack is detached. If the
        /// holder is empty it does nothing.
        /// </summary>
        private void DispatchRackEjectedInformation(RackHolder aRackHolder)
        {
            Rack aRack = aRackHolder.theRack;
            if (aRack == null)
                return;
            if (aRack is ReagentSet)
            {
                lock (theMachine.theBottlePositions)
                {
                    // Then loop through the bottlepositions, and dispatch information to the View
                    // that no bottles exist on any blocked bottle positions
                    for (int bottlePosCounter = theMachine.theBottlePositions.Count - 1; bottlePosCounter >= 0; bottlePosCounter--)
                    {
                        CannulaStop.BottlePosition bottlePosition = theMachine.theBottlePositions[bottlePosCounter];
                        if (bottlePosition.BlockedByReagentSet)
                        {
                            BottlePositionRI bpRI = new BottlePositionRI();
                            bpRI.Position = bottlePosition.BottleNumber;
                            bpRI.Content = new BottleInfo_No_Bottle();
                            theViewController.DispatchRunInformation(bpRI);
                        }
                    }
                }
            }
            // We always remove the rack no matter what
            lock (theRemovableRacks)
            {
                theRemovableRacks.Remove(aRack);
            }

            // Override status, as the rack has been removed
            theMachine.theDataHandler.ReleaseRack(aRack);
            theCalibrationManager.ReleaseRack(aRack);
            theQCManager.ReleaseRack(aRack);
            theProductionManager.ReleaseRack(aRack);
            theMrMuscle.ReleaseRack(aRack);
            lock (activeWPs)
            {
                // Runs backwards, so removing a package does not shift the indices still to be
                // visited.
                for (int wpCounter = activeWPs.Count - 1; wpCounter >= 0; wpCounter--)
                {
                    WorkPackage wp = activeWPs[wpCounter];
                    if (wp.DependentOnRack(aRack))
                        activeWPs.Remove(wp);
                }
            }

            // Dispatch RackEjected information to View
            RackEjectedRI riri = new RackEjectedRI();
            aRack.UpdateRackRI(riri);
            theViewController.DispatchRunInformation(riri);
        }

        /// <summary>
        /// Called after a rack is attached to its holder. For a removable holder, a rack that is
        /// not physically present while reagent polling is allowed is reported as NoRack with an
        /// error. In that case nothing is registered.
        /// </summary>
        internal void DispatchRackInjectedInformation(Rack aRack)
        {
            if (aRack.theRackHolder.RackCanBeRemoved)
            {
                if (!aRack.RackIsPhysicallyPresent() && !theMachine.theVialDetector.InhibitPollingReagents)
                {
                    ViewFacade.GetUniqueInstance().DispatchRunInformation(new NoRackRI());
                    theMachine.theErrorHandler.AddErrorReport(new RackInsertCodeButNoRackError(), this);
                    return;
                }
                lock (theRemovableRacks)
                    theRemovableRacks.Add(aRack);
            }

            // The view first shows positions blocked by the ReagentSet as empty. It then gets
            // bottle info for every reagent composite, auto control, calibrator and service
            // composite location, each marked as part of the reagent set.
            if (aRack is ReagentSet)
            {
                lock (theMachine.theBottlePositions)
                {
                    for (int bottlePosCounter = theMachine.theBottlePositions.Count - 1; bottlePosCounter >= 0; bottlePosCounter--)
                    {
                        CannulaStop.BottlePosition bottlePosition = theMachine.theBottlePositions[bottlePosCounter];
                        if (bottlePosition.BlockedByReagentSet)
                        {
                            // Dispatch NoBottle to View
                            theViewFacade.UpdateBottlePosition(bottlePosition.BottleNumber, new BottleInfo_No_Bottle());
                        }
                    }
                }

                // Loop through ReagentComposites and dispatch to View
                foreach (CannulaStop.ReagentCompositeLocation rcLoc in aRack.fReagentCompositeLocations)
                {
                    BottlePositionRI bpRI = new BottlePositionRI();
                    bpRI.Position = rcLoc.BottleNumber;
                    bpRI.Content = rcLoc.theReagentComposite.CreateBottleInfo();
                    bpRI.PartOfReagentSet = true;
                    theViewController.DispatchRunInformation(bpRI);
                }

                // Loop through AutoControlSamples and dispatch to View
                foreach (CannulaStop.AutoControlLocation acLoc in aRack.fAutoControlLocations)
                {
                    BottlePositionRI bpRI = new BottlePositionRI();
                    bpRI.Position = acLoc.BottleNumber;
                    bpRI.Content = acLoc.theAutoControlSample.CreateBottleInfo();
                    bpRI.PartOfReagentSet = true;
                    theViewController.DispatchRunInformation(bpRI);
                }
                // Loop through Calibrators and dispatch to View
                // (Do it this way because the calibrator always has a calibrator object!)
                foreach (CannulaStop.CalibratorLocation calLoc in aRack.fCalibratorLocations)
                {
                    BottlePositionRI bpRI = new BottlePositionRI();
                    bpRI.Position = calLoc.BottleNumber;
                    bpRI.Content = calLoc.calibrator.CreateBottleInfo();
                    bpRI.PartOfReagentSet = true;
                    theViewController.DispatchRunInformation(bpRI);
                }
                foreach (CannulaStop.ServiceCompositeLocation scLoc in aRack.fServiceCompositeLocations)
                {
                    BottlePositionRI bpRI = new BottlePositionRI();
                    bpRI.Position = scLoc.BottleNumber;
                    bpRI.Content = scLoc.theServiceComposite.CreateBottleInfo();
                    bpRI.PartOfReagentSet = true;
                    theViewController.DispatchRunInformation(bpRI);
                }
            }
            // Loop through BottlePositions and register them
            foreach (CannulaStop.BottlePosition bottlePosition in aRack.fCustomBottleLocations)
            {
                lock (theMachine.theBottlePositions)
                {
                    // Contains stops a position from being added twice and its handler from being
                    // subscribed twice when the same rack is inserted again.
                    if (!theMachine.theBottlePositions.Contains(bottlePosition))
                    {
                        theMachine.theBottlePositions.Add(bottlePosition);
                        bottlePosition.OnPresentSolutionChanged += new CannulaStop.BottlePosition.OnPresentSolutionChangedDelegate(PresentSolutionChanged);
                    }

                    // The view is left unchanged for a position only if the position is blocked by
                    // a reagent set and some removable rack is a ReagentSet.
                    bool blockedByRack = false;
                    if (bottlePosition.BlockedByReagentSet)
                    {
                        foreach (Rack rackTemp in theRemovableRacks)
                        {
                            if (rackTemp is ReagentSet)
                            {
                                blockedByRack = true;
                                break;
                            }
                        }
                    }
                    if(!blockedByRack)
                    {
                        if (bottlePosition.PresentSolution == null)
                        {
                            ViewFacade.GetUniqueInstance().UpdateBottlePosition(bottlePosition.BottleNumber, new BottleInfo_No_Bottle());
                        }
                        else
                        {
 							ViewFacade.GetUniqueInstance().UpdateBottlePosition(bottlePosition.BottleNumber, bottlePosition.PresentSolution.CreateBottleInfo());
                        }
                    }
                }
            }

            // Override status, as the rack has been inserted
            theMachine.theDataHandler.AddRack(aRack);
            theCalibrationManager.AddRack(aRack);
            theAnalysisManager.AddRack(aRack);
            theQCManager.AddRack(aRack);
            theProductionManager.AddRack(aRack);
            theMrMuscle.AddRack(aRack);
            #region Setting "fWashBinLocation" and "fAboveWashBinLocation"
            // The rack's wash bin locations replace the cannula's only if the rack defines a wash
            // bin.
            if (aRack.fWashBinLocation != null)
            {
                Cannula.GetUniqueInstance().theWashBinLocation = aRack.fWashBinLocation;
                Cannula.GetUniqueInstance().theAboveWashBinLocation = aRack.fAboveWashBinLocation;
            }
            #endregion Setting "fWashBinLocation" and "fAboveWashBinLocation"

            // Dispatch RackInserted information to View
            if (aRack.theRackHolder.RackCanBeRemoved)
            {
                RackInsertedRI riri = new RackInsertedRI(true);
                aRack.UpdateRackRI(riri);
                theViewController.DispatchRunInformation(riri);
            }

            // Forced status checks let calibration and QC react to the new rack. The manager's own
            // check then requests mixing or piercing for it.
            theCalibrationManager.ForceCheckStatus();
            theQCManager.ForceCheckStatus();

            ForceCheckStatus();
        }
        #endregion Methods to dispatch Rack-information

        #region Methods for manipulating the set of calibrations and analysis requests.

        /// <summary>
        /// The information is dispatched first because it reads the rack from the holder. The
        /// rack's status is saved and the rack detached afterwards under the holder's lock.
        /// </summary>
        internal void RemovableRackEjected(RackHolder aRackHolder)
        {
            RackIsChanging = true;
            try
            {
                // First dispatch informations
                DispatchRackEjectedInformation(aRackHolder);

                // Then inform all the objects and stuff holding "long running" data
                lock (aRackHolder)
                {
                    Rack aRack = aRackHolder.theRack;
                    if (aRack != null)
                        aRack.SaveStatus();
                    aRackHolder.DetachRack(aRack);
                    aRackHolder.SaveStatus();
                }
            }
            finally
            {
                RackIsChanging = false;
            }
        }

        /// <summary>
        /// Returns the code of the first holder matching rackHolderCode, or null if no holder
        /// matches or its rack is not a ReagentSet.
        /// </summary>
        internal string CurrentReagentSetCode(uint rackHolderCode)
        {
            foreach (RackHolder rackHolder in theMachine.theRackHolders)
            {
                if (rackHolder.CodeAndShellOrder == rackHolderCode)
                {
                    lock (rackHolder)
                    {
                        if (rackHolder.theRack != null && rackHolder.theRack is ReagentSet)
                            return ((ReagentSet)rackHolder.theRack).RackCode;
                        else
                            return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The first holder with a matching code decides the result. If it holds no ReagentSet,
        /// break leaves the loop and the outputs get zero values (a DateTime of zero ticks) with a
        /// false result.
        /// </summary>
        internal bool CurrentReagentSet(uint rackHolderCode, out DateTime expireDate, out uint typeCode, out uint individualCode)
        {
            foreach (RackHolder rackHolder in theMachine.theRackHolders)
            {
                if (rackHolder.CodeAndShellOrder == rackHolderCode)
                {
                    lock (rackHolder)
                    {
                        if (rackHolder.theRack != null && rackHolder.theRack is ReagentSet)
                        {
                            expireDate = ((ReagentSet)rackHolder.theRack).ExpireDate;
                            typeCode = ((ReagentSet)rackHolder.theRack).TypeCode;
                            individualCode = ((ReagentSet)rackHolder.theRack).IndividualCode;
                            return true;
                        }
                        else
                            break;
                    }
                }
            }
            expireDate = new DateTime(0);
            typeCode = 0;
            individualCode = 0;
            return false;
        }

        /// <summary>
        /// Saves each removable rack's status, then writes the remaining volume of every bottle
        /// position that holds a solution. The volume is cast to int, so 12.7 is stored as 12.
        /// </summary>
        internal void StoreRackStatus()
        {
            lock (theRemovableRacks)
            {
                foreach (ReagentSet rack in theRemovableRacks)
                {
                    rack.SaveStatus();
                }
            }

            foreach (CannulaStop.BottlePosition bp in theMachine.theBottlePositions)
            {
                if (bp.PresentSolution != null)
                {
                    theMachine.theDBController.UpdateBottlePosition_RemainingVolume(bp.BottleNumber, (int)bp.PresentSolution.RemainingVolume);
                }
            }
        }

        /// <summary>
        /// The rack code is stored only for insertion. On ejection every holder's
        /// RackChangeRequestTime is stamped, not only the matched one. The package is recorded and
        /// requested in either case.
        /// </summary>
        private void DoRackInOut(uint rackHolderCode, bool ejectRack, string rackCode)
        {
            MoveRackWP aMoveRackWP = new MoveRackWP(ejectRack);
            aMoveRackWP.Eject = ejectRack;
            if (!ejectRack)
                aMoveRackWP.RackString = rackCode;
            foreach (RackHolder rackHolder in theMachine.theRackHolders)
            {
                if (rackHolder.CodeAndShellOrder == rackHolderCode)
                    aMoveRackWP.theRackHolder = rackHolder;
                if(ejectRack)
                    rackHolder.RackChangeRequestTime = DateTime.Now;
            }
            lock (activeWPs)
            {
                activeWPs.Add(aMoveRackWP);
            }
            Scheduler.GetUniqueInstance().RequestWork(aMoveRackWP, this);
        }

        internal void RackIn(uint rackHolderCode, string rackCode)
        {
            DoRackInOut(rackHolderCode, false, rackCode);
        }

        internal void RackOut(uint rackHolderCode)
        {
            DoRackInOut(rackHolderCode, true, null);
        }

        /// <summary>
        /// Withdraws only a pending ejection for the holder, searching from the newest package. It
        /// returns true after the first match; insertions are never cancelled here.
        /// </summary>
        internal bool CancelOpenRackHolder(uint rackHolderCode)
        {
            lock (activeWPs)
            {
                for (int wpCounter = activeWPs.Count - 1; wpCounter >= 0; wpCounter--)
                {
                    WorkPackage wp = activeWPs[wpCounter];
                    if (wp is MoveRackWP)
                    {
                        MoveRackWP mrwp = (MoveRackWP)wp;
                        if (mrwp.HandlesRackHolder(rackHolderCode) && mrwp.Eject)
                        {
                            theScheduler.WithdrawRequest(mrwp);
                            activeWPs.Remove(mrwp);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion Methods for manipulating the set of calibrations and analysis requests.

        #region Methods concerning the ActiveManager interface
        /// <summary>
        /// The custom reagent rack is checked on every pass as well as each removable rack.
        /// </summary>
        protected override void DoCheckStatus()
        {
            foreach (Rack aRack in theRemovableRacks)
            {
                CheckMix(aRack);
                CheckPierce(aRack);
            }
            CheckMix(theMachine.theCustomReagentRack);
            CheckPierce(theMachine.theCustomReagentRack);
        }

        public override bool PrepareAction(WorkPackage aWorkPackage)
        {
            // The && short-circuits, so RequestLock is attempted only for the three package types
            // this manager handles.
            return (aWorkPackage is MoveRackWP || aWorkPackage is PrePiercingWP || aWorkPackage is MixReagentsWP) && aWorkPackage.RequestLock();
        }

        public override void PerformAction(WorkPackage aWorkPackage)
        {
            try
            {
                if (aWorkPackage is MoveRackWP)
                {
                    MoveRackWP aMoveRackWP = aWorkPackage as MoveRackWP;
                    if (aMoveRackWP.Eject)
                    {
                        // A removable holder goes through full ejection, including detaching the
                        // rack. For a fixed holder only the ejection information is dispatched and
                        // the rack stays attached. The physical move runs after that.
                        if (aMoveRackWP.theRackHolder.RackCanBeRemoved)
                            RemovableRackEjected(aMoveRackWP.theRackHolder);
                        else // Move back to rack holder but do not eject
                            DispatchRackEjectedInformation(aMoveRackWP.theRackHolder);

                        aMoveRackWP.Execute();
                    }
                    else // Injection
                    {
                        if (aMoveRackWP.theRackHolder.RackCanBeRemoved)
                        {
                            // The holder moves first. Decoding, database lookup and attachment
                            // follow only if a rack code was given and the holder senses a rack.
                            aMoveRackWP.Execute();
                            if (aMoveRackWP.RackString.Length > 0)
                            {
                                if (aMoveRackWP.theRackHolder.RackIsPhysicallyPresent(null))
                                {
                                    try
                                    {
                                        uint fabrikantCode, individualCode;
                                        DateTime expireDate;

                                        MILEDEX.Common.RackCodeConverter.Decode(aMoveRackWP.RackString, out fabrikantCode, out individualCode, out expireDate);

                                        RackIsChanging = true;
                                        try
                                        {
                                            bool oldRackFound;
                                            Rack aRack = DBController.GetUniqueInstance().GetRack(out oldRackFound, fabrikantCode, individualCode, expireDate);

                                            // An unknown rack is reported as a failed insertion,
                                            // and PerformAction ends here without dispatching the
                                            // RackHolderRI below.
                                            if (aRack == null)
                                            {
                                                RackInsertedRI riri = new RackInsertedRI(false);
                                                theViewController.DispatchRunInformation(riri);
                                                return;
                                            }

                                            lock (aMoveRackWP.theRackHolder)
                                            {
                                                aMoveRackWP.theRackHolder.AttachRack(aRack);
                                                // The rack is attached and then checked. If it is
                                                // missing it is detached again, and the exception
                                                // goes to the catch below, which reports NoRack.
                                                if (!aRack.RackIsPhysicallyPresent())
                                                {
                                                    aMoveRackWP.theRackHolder.DetachRack(aRack);
                                                    theMachine.theErrorHandler.AddErrorReport(new RackInsertCodeButNoRackError(), this);
                                                    throw new ApplicationException("Reagent set not present");
                                                }

                                                // FirstUsage is stamped when the database reports
                                                // oldRackFound as false.
                                                if (!oldRackFound && aRack is ReagentSet)
                                                    ((ReagentSet)aRack).FirstUsage = DateTime.Now;

                                                aRack.SaveStatus();
                                                aMoveRackWP.theRackHolder.SaveStatus();
                                            }

                                            DispatchRackInjectedInformation(aRack);
                                        }
                                        finally
                                        {
                                            RackIsChanging = false;
                                        }
                                    }
                                    catch
                                    {
                                        theViewFacade.DispatchRunInformation(new NoRackRI());
                                    }
                                }
                                else
                                {
                                    theMachine.theErrorHandler.AddErrorReport(new RackInsertCodeButNoRackError(), this);
                                    theViewFacade.DispatchRunInformation(new NoRackRI());
                                }
                            }
                        }
                        else
                        {
                            // A fixed holder keeps its rack, so after the move that rack is
                            // reported as inserted again.
                            aMoveRackWP.Execute();
                            DispatchRackInjectedInformation(aMoveRackWP.theRackHolder.theRack);
                        }
                    }
            
                   // Every rack move, whatever its outcome, ends by reporting the holder's code
                   // and whether it was ejected.
                   RackHolderRI rhRI = new RackHolderRI();
                    rhRI.Ejected = aMoveRackWP.Eject;
                    rhRI.Code = aMoveRackWP.theRackHolder.CodeAndShellOrder;
                    theViewFacade.DispatchRunInformation(rhRI);
                }
                else if (aWorkPackage is PrePiercingWP || aWorkPackage is MixReagentsWP)
                {
                    // An aborted package is ignored here and handled by WorkPackageAborted. Any
                    // other failure forces a status check so mixing or piercing can be requested
                    // again.
                    try
                    {
                        aWorkPackage.Execute();
                    }
                    catch (WorkPackageAbortedException)
                    {
                    }
                    catch
                    {
                        ForceCheckStatus();
                    }
                }
                else
                    aWorkPackage.Execute();
            }
            catch
            {
            }
            // Reached after every path except the early return for an unknown rack. Exceptions
            // from the package are caught above.
            lock (activeWPs)
            {
                activeWPs.Remove(aWorkPackage);
            }
        }

        public override void WorkPackageAborted(WorkPackage aWorkPackage)
        {
            // Only a PrePiercingWP is recorded again and requested anew. Other aborted packages
            // are not resubmitted.
            if (aWorkPackage is PrePiercingWP)
            {
                lock (activeWPs)
                {
                    activeWPs.Add(aWorkPackage);
                }
                theScheduler.RequestWork(aWorkPackage, this);
            }
        }
        #endregion Methods concerning the ActiveManager interface
    }
}
