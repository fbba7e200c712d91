/*
 * Models one rack as a container of sample and reagent locations and keeps both sides of each
 * link. The Attach methods add a location to the matching list once, point the location at its
 * item, and point the item back at the location and this rack. VialsChanged rebuilds vial
 * locations from the per-vial sensors and a bit pattern of changed positions. Status properties
 * (mixed, pierced, production, type code) derive partly from custom bottle states and the holder.
 * Locking is gathered from every attached item and the holder, and the save, expiry and RackRI
 * steps are virtual hooks.
 */
using System; 
using System.Collections.Generic;
using MILEDEX.CoreLibrary;
using MILEDEX.AutoControlSamples;
using MILEDEX.RunInformation;
using MILEDEX.CannulaStop;
using MILEDEX.Commands ;
using MILEDEX.Common;

namespace MILEDEX.DeviceProxies
{
    class Rack : DeviceProxy
    {
        /// <summary>
        /// Set by the TypeCode, IsProductionRack, HasBeenMixed and HasBeenPierced setters when an
        /// assignment actually changes the stored value; assigning the same value leaves it
        /// untouched.
        /// </summary>
        protected bool rackStatusChanged = false;
        internal CannulaStop.WashBinLocation fWashBinLocation;
        internal CannulaStop.AboveWashBinLocation fAboveWashBinLocation;
        /// <summary>
        /// Reagents with at least one composite on this rack. AttachReagentComposite and
        /// AttachCustomBottle add each reagent at most once, and GetReagent searches this list.
        /// </summary>
        internal List<Reagent> theReagents = new List<Reagent>();
        /// <summary>
        /// Back-reference written by RackHolder.AttachRack and cleared by DetachRack. It is null
        /// while the rack sits in no holder, which RackIsPhysicallyPresent treats as absent.
        /// </summary>
        internal RackHolder _theRackHolder = null;
        internal List<CannulaStop.ReagentCompositeLocation> fReagentCompositeLocations = new List<MILEDEX.CannulaStop.ReagentCompositeLocation>();
        internal List<CannulaStop.AutoControlLocation> fAutoControlLocations = new List<CannulaStop.AutoControlLocation>();
        internal List<MILEDEX.CannulaStop.CalibratorLocation> fCalibratorLocations = new List<MILEDEX.CannulaStop.CalibratorLocation>();
        /// <summary>
        /// Order matters: VialsChanged maps the entry at index i to vial sensor i + 1 and to bit i
        /// of the change pattern.
        /// </summary>
        internal List<CannulaStop.VialLocation> fVialLocations = new List<CannulaStop.VialLocation>();
        internal List<CannulaStop.ServiceCompositeLocation> fServiceCompositeLocations = new List<CannulaStop.ServiceCompositeLocation>();
        internal List<CannulaStop.BottlePosition> fCustomBottleLocations = new List<CannulaStop.BottlePosition>();
        /// <summary>
        /// Machine singleton shared by all racks, used for the vial sensor reads in VialsChanged.
        /// </summary>
        protected static Machine theMachine = Machine.GetUniqueInstance();

        public RackHolder theRackHolder
        {
            get
            {
                return _theRackHolder;
            }
        }

        /// <summary>
        /// False without a holder. Otherwise the holder decides from its sensors and is passed this
        /// rack, so this rack's own bottle positions are checked.
        /// </summary>
        public bool RackIsPhysicallyPresent()
        {
            return (_theRackHolder != null) && (_theRackHolder.RackIsPhysicallyPresent(this)); 
        }

        protected uint _typeCode = 0;

        public uint TypeCode
        {
            get
            {
                return _typeCode;
            }
            set
            {
                if (_typeCode != value)
                {
                    _typeCode = value;
                    rackStatusChanged = true;
                }
            }
        }

        public List<CannulaStop.CalibratorLocation> calibratorLocations
        {
            get
            {
                return fCalibratorLocations;
            }
        }

        /// <summary>
        /// The rack is locked if its own flag is set, if any item at a reagent composite, auto
        /// control, calibrator, vial or service composite location is locked, or if the holder's
        /// lock flag is set. Empty locations are skipped.
        /// </summary>
        protected override Boolean GetLocked()
        {
            if (_locked)
            {
                return true;
            }
            foreach (CannulaStop.ReagentCompositeLocation location in fReagentCompositeLocations)
            {
                if ((location.theReagentComposite != null) &&
                    (location.theReagentComposite.Locked))
                {
                    return true;
                }
            }
            foreach (CannulaStop.AutoControlLocation location in fAutoControlLocations)
            {
                if ((location.theAutoControlSample != null) &&
                    (location.theAutoControlSample.Locked))
                {
                    return true;
                }
            }
            foreach (CannulaStop.CalibratorLocation location in calibratorLocations)
            {
                if ((location.calibrator != null) &&
                    (location.calibrator.Locked))
                {
                    return true;
                }
            }
            foreach (CannulaStop.VialLocation location in fVialLocations)
            {
                if ((location.theMicrovial != null) &&
                    (location.theMicrovial.Locked))
                {
                    return true;
                }
            }
            foreach (CannulaStop.ServiceCompositeLocation location in fServiceCompositeLocations)
            {
                if ((location.theServiceComposite != null) &&
                    (location.theServiceComposite.Locked))
                {
                    return true;
                }
            }
            // The holder is asked through GetLockedField rather than its GetLocked, which itself
            // consults this rack's Locked.
            if ((theRackHolder != null) && (theRackHolder.GetLockedField()))
            {
                return true;
            }
            return false;
        }

        bool _isProductionRack = false;

        public bool IsProductionRack
        {
            get
            {
                return _isProductionRack;
            }
            set
            {
                if (_isProductionRack != value)
                {
                    _isProductionRack = value;
                    rackStatusChanged = true;
                }
            }
        }

        bool _hasBeenMixed = false;

        /// <summary>
        /// With custom bottles, a set stored flag wins; otherwise the rack counts as mixed unless
        /// some bottle holds an unpierced ReagentComposite. Example: one pierced and one unpierced
        /// composite with the flag false gives false, and once the second is pierced it gives true.
        /// Without custom bottles, a production rack is always mixed and any other rack reports the
        /// stored flag.
        /// </summary>
        internal bool HasBeenMixed
        {
            get
            {
                if (fCustomBottleLocations.Count > 0)
                {
                    if (_hasBeenMixed)
                    {
                        return true;
                    }
                    foreach (BottlePosition bottlePosition in fCustomBottleLocations)
                    {
                        if ((bottlePosition.PresentSolution != null) &&
                            (!bottlePosition.HasBeenPierced) &&
                            (bottlePosition.PresentSolution is ReagentComposite))
                        {
                          return false;
                        }
                    }
                    return true;
                }
                else if (_isProductionRack)
                {
                    return true;
                }
                else
                {
                    return _hasBeenMixed;
                }
            }
            set
            {
                if (_hasBeenMixed != value)
                {
                    _hasBeenMixed = value;
                    rackStatusChanged = true;
                }
            }
        }

        bool _hasBeenPierced = false;

        /// <summary>
        /// Any custom bottle that holds a solution but is not pierced makes the result false, even
        /// for a production rack. Past that check, production racks and racks with the stored flag
        /// report true. Any other rack reports true exactly when the holder does not allow it to be
        /// removed.
        /// </summary>
        internal bool HasBeenPierced
        {
            get
            {
                foreach (BottlePosition bottlePosition in fCustomBottleLocations)
                {
                    if ((bottlePosition.PresentSolution != null) &&
                        (!bottlePosition.HasBeenPierced))
                    {
                        return false;
                    }
                }
                if (_isProductionRack || _hasBeenPierced)
                {
                    return true;
                }
                else
                {
                    return !theRackHolder.RackCanBeRemoved;
                }
            }
            set
            {
                if (_hasBeenPierced != value)
                {
                    _hasBeenPierced = value;
                    rackStatusChanged = true;
                }
            }
        }

        /// <summary>
        /// Overridable save step. The base version only obtains the DBController singleton and
        /// writes nothing itself; callers go through SaveStatus.
        /// </summary>
        internal virtual void DoSaveStatus()
        {
            DBController.GetUniqueInstance();
        }

        internal void SaveStatus()
        {
            DoSaveStatus(); 
        }

        public DateTime ObtainedExpireDate( TimeSpan life )
        {
            return DoGetObtainedExpireDate(life);
        }

        /// <summary>
        /// A base rack has no expiry rule and returns DateTime.MinValue. The method is virtual so a
        /// derived rack can compute a date from the given life span.
        /// </summary>
        protected virtual DateTime DoGetObtainedExpireDate(TimeSpan life)
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// Copies the property values rather than the raw fields, so the run information receives
        /// the results of the custom bottle and holder rules in HasBeenMixed and HasBeenPierced.
        /// </summary>
        internal virtual void DoUpdateRackRI(RackRI ri)
        {
            ri.HasBeenMixed = HasBeenMixed;
            ri.HasBeenPierced = HasBeenPierced;
            ri.IsProductionRack = IsProductionRack;
         }
        
        internal void UpdateRackRI(RackRI ri)
        {
            DoUpdateRackRI(ri);
        }

        /// <summary>
        /// Linear search returning the first reagent whose type code equals the name exactly
        /// (case-sensitive), or null when none matches.
        /// </summary>
        internal Reagent GetReagent(String reagentTypeName)
        {
            foreach (Reagent reagent in theReagents)
            {
                if (reagent.theReagentType.Code == reagentTypeName)
                {
                    return reagent;
                }
            }
            return null;
        }


        /// <summary>
        /// The timestamp comes from the location unless that is DateTime.MinValue, in which case
        /// the holder's rack change request time is used. VialID and operator identity are moved to
        /// the vial and cleared on the location, so the next vial placed here does not inherit
        /// them.
        /// </summary>
        private void AttachMDVial(CannulaStop.VialLocation location, CannulaStop.MDSample vial)
        {
            if (location.TimeStamp.Equals(DateTime.MinValue))
            {
                vial.Timestamp = theRackHolder.RackChangeRequestTime;
            }
            else
            {
                vial.Timestamp = location.TimeStamp;
            }
            vial.VialID = location.VialID;
            vial.VialNr = location.VialNumber;
            location.VialID = null;

            vial.operatorIdentity = location.operatorIdentity;
            location.operatorIdentity = "";
            if (!fVialLocations.Contains(location))
            {
                fVialLocations.Add(location);
            }
            // Marks the slot as an MD slot, so a later VialsChanged refill creates another
            // MDSample here.
            location.ControlSample = false;
            if (vial != null)
            {
                location.theMicrovial = vial;
                vial.SampleLocation = location;
                vial.theRack = this;
            }
        }

        internal void AttachCalibrator(CannulaStop.CalibratorLocation location, CannulaStop.Calibrator calib)
        {
            if (!fCalibratorLocations.Contains(location))
            {
                fCalibratorLocations.Add(location);
            }
            if (calib != null)
            {
                location.calibrator = calib;
                calib.SampleLocation = location;
                calib.theRack = this;
            }
        }


        /// <summary>
        /// Unlike AttachMDVial, the timestamp always comes from the holder's rack change request
        /// time, and only the operator identity is moved off the location. Setting ControlSample
        /// makes VialsChanged refill this slot with a ControlSample.
        /// </summary>
        internal void AttachControl(CannulaStop.VialLocation location, CannulaStop.ControlSample control)
        {
            control.Timestamp = theRackHolder.RackChangeRequestTime;
            control.operatorIdentity = location.operatorIdentity;
            location.operatorIdentity = "";

            if (!fVialLocations.Contains(location))
            {
                fVialLocations.Add(location);
            }
            location.ControlSample = true;
            if (control != null)
            {
                location.theMicrovial = control;
                control.SampleLocation = location;
                control.theRack = this;
            }
        }

        /// <summary>
        /// The timestamp falls back to the current time when the rack is in no holder. The previous
        /// sample is cleared before linking, so passing null leaves the location registered but
        /// empty.
        /// </summary>
        internal void AttachAutoControl(CannulaStop.AutoControlLocation location, AutoControlSample autoControl)
        {
            if (autoControl != null)
            {
                if (theRackHolder != null)
                {
                    autoControl.Timestamp = theRackHolder.RackChangeRequestTime;
                }
                else
                {
                    autoControl.Timestamp = System.DateTime.Now;
                }
            }
            if (!fAutoControlLocations.Contains(location))
            {
                fAutoControlLocations.Add(location);
            }
            location.theAutoControlSample = null;
            if (autoControl != null)
            {
                location.theAutoControlSample = autoControl;
                autoControl.SampleLocation = location;
                autoControl.theRack = this;
            }
        }

        internal void AttachServiceComposite(CannulaStop.ServiceComposite theComposite, CannulaStop.ServiceCompositeLocation location)
        {
            if (!fServiceCompositeLocations.Contains(location))
            {
                fServiceCompositeLocations.Add(location);
            }
            if (theComposite != null)
            {
                location.theServiceComposite = theComposite;
                theComposite.SampleLocation = location;
                theComposite.theRack = this;
            }
        }

        /// <summary>
        /// Registers the reagent on this rack and the composite on the reagent, each only if not
        /// yet listed, then links the location and composite both ways.
        /// </summary>
        internal void AttachReagentComposite(Reagent reag, CannulaStop.ReagentCompositeLocation location, CannulaStop.ReagentComposite composite)
        {
            if (!theReagents.Contains(reag))
            {
                theReagents.Add(reag);
            }
            if ((composite != null) && (!reag.theReagentComposite.Contains(composite)))
            {
                reag.theReagentComposite.Add(composite);
            }
            fReagentCompositeLocations.Add(location);
            if (composite != null)
            {
                location.theReagentComposite = composite;
                composite.SampleLocation = location;
                composite.theRack = this;
            }
        }

        /// <summary>
        /// PresentSolution is always overwritten, so passing null empties the bottle while keeping
        /// its position listed. A ReagentComposite is also registered with its reagent as in
        /// AttachReagentComposite. An AutoControlSample gets the holder's rack change request time,
        /// or the current time without a holder.
        /// </summary>
        internal void AttachCustomBottle(Reagent reag, BottlePosition location, AbstractSynthesizedSolution solution)
        {
            if (!fCustomBottleLocations.Contains(location))
            {
                fCustomBottleLocations.Add(location);
            }

            location.PresentSolution = solution;
            if (solution != null)
            {
                solution.SampleLocation = location;
                solution.theRack = this;

                if (solution is ReagentComposite)
                {
                    if (!theReagents.Contains(reag))
                    {
                        theReagents.Add(reag);
                    }
                    if ((solution != null) && (!reag.theReagentComposite.Contains((ReagentComposite)solution)))            
                    {
                        reag.theReagentComposite.Add((ReagentComposite)solution);
                    }
                }
                else if( solution is AutoControlSample)
                {
                    if (theRackHolder != null)
                    {
                        ((AutoControlSample)solution).Timestamp = theRackHolder.RackChangeRequestTime;
                    }
                    else
                    {
                        ((AutoControlSample)solution).Timestamp = System.DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// For index i, sensor i + 1 and bit i of the pattern apply. If the sensor sees a vial and
        /// the bit is set, the old sample is invalidated, and a fresh ControlSample or MDSample is
        /// attached according to the location's ControlSample flag. If the sensor sees nothing, any
        /// sample is invalidated and removed. Example: pattern 0x4 with three sensors on replaces
        /// only the sample at index 2.
        /// </summary>
        internal void VialsChanged(uint changeNotificationPattern)
        {
            for (int i = 0; i < fVialLocations.Count; i++)
            {
                MILEDEX.CannulaStop.VialLocation location = fVialLocations[i] as MILEDEX.CannulaStop.VialLocation;
                if (theMachine.GetVialSensor(i + 1))
                {
                    if ((changeNotificationPattern & (1 << i)) > 0)
                    {
                        if (location.theMicrovial != null)
                        {
                            location.theMicrovial.Valid = false;
                            location.theMicrovial = null;
                        }
                        // A blocked location stays empty after its old sample is dropped.
                        if (!location.Blocked)
                        {
                            if (location.ControlSample)
                            {
                                AttachControl(location, new CannulaStop.ControlSample());
                            }
                            else
                            {
                                AttachMDVial(location, new CannulaStop.MDSample());
                            }
                        }
                    }
                }
                else
                {
                    if (location.theMicrovial != null)
                    {
                        location.theMicrovial.Valid = false;
                        location.theMicrovial = null;
                    }
                }
            }
        }
    }
}
