/*
 * Base state for anything the machine draws from: a remaining volume, a count of pending analyses,
 * measured concentrations, a lock flag and a sensor location. Subclasses restrict which location
 * type may be assigned by overriding DoSetSampleLocation, which the SampleLocation setter routes
 * through. They react to consumption by overriding DoVolumeChecks, which runs after each
 * DecreaseRemainingVolume.
 */
using System;
using System.Collections;
using MILEDEX.Chemistry;
using MILEDEX.Scheduling;
using MILEDEX.DeviceProxies;
using MILEDEX.ViewLibrary;


namespace MILEDEX.CoreLibrary
{
    public abstract class Sample : ILockMechanism, IPosition
    {
        public DateTime Timestamp;
        internal bool DBUpdated;
        public CalibrationStatus.RemainingPartEnum RemainingPart = CalibrationStatus.RemainingPartEnum.rpFull;
        protected uint _remainingVolume;
        private int _waitingAnalysis;
        internal Rack theRack;
        private bool _locked;
        protected SensorPosition _sampleLocation;
        public ArrayList MeasuredAnalyteConcentrations = new ArrayList();
        internal bool Valid = true;

        public void AddAnalyteConcentration(Analyte anAnalyte, double aConcentration)
        {
            lock (this)
            {
                MeasuredAnalyteConcentrations.Add(new AnalyteConcentration(anAnalyte, aConcentration));
            }
        }

        public uint RemainingVolume
        {
            get
            {
                return _remainingVolume;
            }
        }

        protected virtual void DoVolumeChecks()
        {
        }

        public void DecreaseRemainingVolume(uint aVolume)
        {
            // Clamps at zero instead of wrapping the unsigned value, so 50 minus 80 leaves 0.
            if (_remainingVolume > aVolume)
                _remainingVolume -= aVolume;
            else
                _remainingVolume = 0;
            // Marks the volume as not yet written to the database, then lets the subclass check
            // it.
            DBUpdated = false;
            DoVolumeChecks();
        }

        public void SetRemainingVolume(uint aVolume)
        {
            // Unlike DecreaseRemainingVolume, this neither clears DBUpdated nor runs the volume
            // checks.
            _remainingVolume = aVolume;
        }

        public bool QueryVolume(uint aVolume)
        {
            // The test is strictly greater: with 100 remaining, asking for 100 returns false.
            return (_remainingVolume > aVolume);
        }

        public void AddWaitingAnalysis()
        {
            // The counter and the concentration list are guarded by locking on the instance.
            lock (this)
            {
                _waitingAnalysis = _waitingAnalysis + 1;
            }
        }
        public void RemoveWaitingAnalysis()
        {
            lock (this)
            {
                _waitingAnalysis = _waitingAnalysis - 1;
            }
        }

        public int GetWaitingAnalysisCount()
        {
            lock (this)
            {
                return _waitingAnalysis;
            }
        }

        internal virtual bool HasBeenPrepared()
        {
            return true;
        }

        public bool Locked
        {
            get
            {
                return _locked;
            }
            set
            {
                _locked = value;
            }
        }

        protected virtual void DoSetSampleLocation(SensorPosition location)
        {
            _sampleLocation = location;
        }


        public SensorPosition SampleLocation
        {
            get
            {
                return _sampleLocation;
            }
            set
            {
                DoSetSampleLocation(value);
            }
        }

        public virtual XYZPosition GetPosition()
        {
            // Returns the live location object; several subclasses override this to hand out a
            // read-only clone.
            return _sampleLocation;
        }


    }
}
