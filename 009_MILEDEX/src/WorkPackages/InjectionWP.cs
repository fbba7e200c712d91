/*
 * Performs one analyte injection: it picks the reagent for the analyte, checks and locks its
 * composites and racks together with the base resources, then aspirates sample and each reagent
 * composite in turn. The measurement thread is started when the cannula reaches the first reagent
 * composite, and FinishUp from the base class positions the liquid and collects the readings.
 * Afterwards the composites are unlocked, rack status is stored and an air-gap message becomes an
 * AirGapIssueException. A blank can be made by drawing extra first reagent in place of sample, or
 * by skipping sample entirely.
 */
using MILEDEX.Chemistry;
using MILEDEX.CoreLibrary;
using MILEDEX.Exceptions;
using MILEDEX.Scheduling;
using MILEDEX.WorkPackages;
using System.Collections.Generic;
using MILEDEX.CannulaStop;
using MILEDEX.DeviceProxies;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// Injection of analyte with corresponding reagent or system check blank
    /// </summary>
    internal class InjectionWP : InjectionBaseWP
    {
        /// <summary>
        /// Set just before the cannula moves into the sample, not after the aspiration.
        /// </summary>
        protected bool beenToSample = false;

        /// <summary>
        /// With UseSample true, no sample is taken and an equal volume of the first reagent
        /// composite is aspirated on top of its normal volume.
        /// </summary>
        internal bool UseReagentInsteadOfWashBinForBlank;
        internal Analyte theAnalyte;
        internal Reagent theReagent;
        internal LinearityInterval theLinearityInterval;
        protected CalibrationManager theCalibrationManager = CalibrationManager.GetUniqueInstance();
        /// <summary>
        /// When false, neither sample nor the extra blank volume is aspirated; only the reagent
        /// composites are drawn.
        /// </summary>
        internal bool UseSample = true;

        /// <summary>
        /// Default constructor, instantiate device handlers
        /// </summary>
        internal InjectionWP()
            : base(true)
        {
        }

        /// <summary>
        /// base.DoClone runs first to copy the sample and measurement arrays, then this adds the
        /// analyte, reagent and linearity interval by reference.
        /// </summary>
        protected override void DoClone(WorkPackage wp)
        {
            base.DoClone(wp);
            if (wp is InjectionWP)
            {
                (wp as InjectionWP).theAnalyte = this.theAnalyte;
                (wp as InjectionWP).theReagent = this.theReagent;
                (wp as InjectionWP).theLinearityInterval = this.theLinearityInterval;
            }
        }

        /// <summary>
        /// Try to lock the resources that this work package needs to get all required lock
        /// </summary>
        /// <param name="items">Items</param>
        /// <returns>True if locked</returns>
        protected override bool DoRequestLock(List<LockableResource> items)
        {
            // theSample.theRack.theRackHolder is dereferenced without a check, so a valid sample
            // here is expected to sit in a rack held by a rack holder.
            if (theSample == null || !theSample.Valid || theSample.theRack.theRackHolder.IsEjected())
            {
                return false;
            }

            // These flags record values chosen only for this lock attempt, so they can be reset in
            // the finally block when the lock is not obtained.
            bool reagentSetHere = false;
            bool linearityIntervalSetHere = false;

            bool success = false;

            try
            {
                if (theReagent == null)
                {
                    // When the calibration manager has no reagent for the analyte, the package
                    // cannot lock and is retried later.
                    theReagent = theCalibrationManager.GetReagent(theAnalyte);
                    if (theReagent == null)
                    {
                        return false;
                    }
                    reagentSetHere = true;
                }
                if (theLinearityInterval == null)
                {
                    theLinearityInterval = theReagent.theReagentType.theLinearityInterval;
                    linearityIntervalSetHere = true;
                }
                // Each composite must be prepared, in a rack that is not ejected and holding
                // enough volume for one injection at the chosen linearity interval.
                foreach (ReagentComposite reagentComposite in theReagent.theReagentComposite)
                {
                    if (!reagentComposite.HasBeenPrepared())
                    {
                        return false;
                    }
                    if (reagentComposite.theRack.theRackHolder.IsEjected())
                    {
                        return false;
                    }
                    if (!reagentComposite.QueryVolume(reagentComposite.theReagentCompositeType.GetVolumePerInjection(theLinearityInterval)))
                    {
                        return false;
                    }
                }
                // theReagent is always set once this point is reached, so every composite and its
                // rack are added before the base resources.
                if (theReagent != null)
                {
                    foreach (ReagentComposite reagentComposite in theReagent.theReagentComposite)
                    {
                        items.Add(reagentComposite);
                        items.Add(reagentComposite.theRack);
                    }
                }
                // base.DoRequestLock adds the sample, rack and shared devices and performs the
                // actual lock request.
                success = base.DoRequestLock(items);
            }
            finally
            {
                // Early returns in the try block also pass through here with success false, so a
                // reagent or interval picked here never outlives a failed attempt and is looked up
                // again next time.
                if (reagentSetHere && !success)
                {
                    theReagent = null;
                }
                if (linearityIntervalSetHere && !success)
                {
                    theLinearityInterval = null;
                }
            }
            return success;
        }

        /// <summary>
        /// Execute the work package, i.e. talk to the physical machine via Device Proxies
        /// </summary>
        protected override void DoExecute()
        {
            // Looked up again if no reagent is set at execution time.
            if (theReagent == null)
            {
                theReagent = theCalibrationManager.GetReagent(theAnalyte);
            }
            if (theReagent == null)
            {
                throw new NoReagentException(string.Format("{0} reagent bottle removed", theAnalyte.Code), theAnalyte.Code);
            }
            // A composite without a SampleLocation is treated as a removed bottle and ends the
            // package before any hardware moves.
            for (int i = 0; i < theReagent.theReagentComposite.Count; i++)
            {
                if (theReagent.theReagentComposite[i].SampleLocation == null)
                {
                    throw new NoReagentException(string.Format("{0} reagent bottle removed", theAnalyte.Code), theAnalyte.Code);
                }
            }

            ReagentType theReagentType = theReagent.theReagentType;
            int result = (int)HardwareCommandResult.All_OK;

            // Reads one water reference value before the air gap; its combined result is not added
            // to result.
            Prepare(theReagentType.usedWavelength, 1);

            CheckForAbortAndThrowIfSo();

            uint sampleReagentVolume = 0;
            uint airVolume = 0;
            if (UseSample)
            {
                //Aspirate sample
                if (UseReagentInsteadOfWashBinForBlank)
                {
                    // In blank mode the sample volume is carried into the first reagent aspiration
                    // through airVolume instead of being drawn from the sample.
                    airVolume = theReagentType.GetSampleVolume(theLinearityInterval);
                }
                else
                {
                    CannulaStop.XYZPosition samplePosition = theSample.GetPosition().ShallowClone(false);
                    // When the sample position is a SensorPosition, the cannula first goes to a
                    // new XYZPosition built from it and only then to the sample itself.
                    if ((samplePosition != null) && (samplePosition is SensorPosition))
                    {
                        XYZPosition chargeCannulaPosition = new XYZPosition(false, samplePosition);
                        result |= (int)theCannula.GotoPosition(chargeCannulaPosition);
                        CheckForAbortAndThrowIfSo();
                        beenToSample = true;
                        result |= (int)theCannula.GotoPosition(theSample);
                    }
                    else
                    {
                        beenToSample = true;
                        result |= (int)theCannula.GotoPosition(theSample);
                    }
                    CheckForAbortAndThrowIfSo();
                    result |= (int)thePipettingPump.Aspirate(theReagentType.GetSampleVolume(theLinearityInterval), MILEDEX.DeviceProxies.PipettingPump.Speed.sLow, 3000);
                    // Sample volume is drawn at low speed and then taken off the sample's
                    // remaining volume.
                    theSample.DecreaseRemainingVolume(theReagentType.GetSampleVolume(theLinearityInterval));
                    sampleReagentVolume = theReagentType.GetSampleVolume(theLinearityInterval);
                }
            }

            //Aspirate reagent
            for (int i = 0; i < theReagent.theReagentComposite.Count; i++)
            {
                CheckForAbortAndThrowIfSo();
                ReagentComposite rc = theReagent.theReagentComposite[i];
                result |= (int)theCannula.GotoPosition(rc);

                CheckForAbortAndThrowIfSo();
                // The reaction start time is recorded and the measurement thread started with the
                // first composite, after the cannula reaches it and before the reagent is drawn,
                // so readings begin as the reagent enters.
                if (i == 0)
                {
                    theMachine.measurementDevice.theDetector.ReactionStartTime = System.DateTime.Now;
                    StartMeasurementThread(theReagentType.MeasurementInterval, theReagentType.NoOfMeasurements, theReagentType.DelayTimeInIntervals);
                }

                // airVolume is added only to the first composite and then cleared: in blank mode
                // with a sample volume of 20 and composite volumes of 100 and 50, the draws are
                // 120 then 50, and sampleReagentVolume becomes 170.
                result |= (int)thePipettingPump.Aspirate(airVolume + rc.theReagentCompositeType.GetVolumePerInjection(theLinearityInterval), MILEDEX.DeviceProxies.PipettingPump.Speed.sLow, 3000);
                rc.DecreaseRemainingVolume(airVolume + rc.theReagentCompositeType.GetVolumePerInjection(theLinearityInterval));
                sampleReagentVolume += rc.theReagentCompositeType.GetVolumePerInjection(theLinearityInterval) + airVolume;
                airVolume = 0;

            }

            // FinishUp waits for the measurement thread and releases the sample, its rack and the
            // A/D converter.
            string sensorIssueMessage = FinishUp(sampleReagentVolume);

            // Composites and their racks are released only after the measurement has finished.
            foreach (ReagentComposite rc in theReagent.theReagentComposite)
            {
                LockMechanism.UnlockItem(rc, this);
                LockMechanism.UnlockItem(rc.theRack, this);
            }

            FlagResourceUnlocked();

            // Rack status is stored before any air-gap exception, so the volume decreases above
            // are saved either way.
            RackManager.GetUniqueInstance().StoreRackStatus();

            // SensorIssueMessage will be empty string if no Sensor Issue detected
            if (sensorIssueMessage != "")
            {
                throw new AirGapIssueException(sensorIssueMessage);
            }
        }

        /// <summary>
		/// Go to safe haven
		/// </summary>
		/// <param name="aborted">If true then send to load rack tray</param>
		protected override void DoGotoSafeHaven(bool aborted)
        {
            // After the base moves the cannula to its safe haven, a non-aborted run also visits
            // each reagent rack holder's normal position and clears its ejected flag.
            base.DoGotoSafeHaven(aborted);
            if (!aborted)
            {
                foreach (ReagentComposite reagentComposite in theReagent.theReagentComposite)
                {
                    theCannula.GotoPosition(reagentComposite.theRack.theRackHolder.NormalPosition);
                    reagentComposite.theRack.theRackHolder.SetIsEjected(false);
                }
            }
        }
        /// <summary>
        /// A rack is a dependency when it holds any composite of the chosen reagent; with no
        /// reagent yet, only the base checks apply.
        /// </summary>
        protected override bool CheckDependentOnRack(Rack aRack)
        {
            if (theReagent != null)
            {
                foreach (ReagentComposite reagentComposite in theReagent.theReagentComposite)
                {
                    if (reagentComposite.theRack == aRack)
                    {
                        return true;
                    }
                }
            }

            return base.CheckDependentOnRack(aRack);
        }
        /// <summary>
        /// A composite is matched against the sample by reference before the base class checks
        /// theSample.
        /// </summary>
        protected override bool CheckDependentOnSample(Sample aSample)
        {
            if (theReagent != null)
            {
                foreach (ReagentComposite reagentComposite in theReagent.theReagentComposite)
                {
                    if (reagentComposite == aSample)
                    {
                        return true;
                    }
                }
            }

            return base.CheckDependentOnSample(aSample);
        }
    }
}
