/*
 * A lockable, positioned sample that records measured analyte concentrations, tracks remaining
 * volume and a count of pending analyses, and holds its rack and sensor location. Subclasses hook
 * in through DoVolumeChecks, which runs after each volume decrease, and DoSetSampleLocation, which
 * the SampleLocation setter calls. They can also override HasBeenPrepared and GetPosition. The
 * concentration list and the waiting-analysis counter are changed under a lock on the sample
 * object itself; the volume field and DBUpdated are not.
 */
using System;
using System.Collections.Generic;

using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;
using MILEDEX.AdapterLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.CannulaStop;
using MILEDEX.Chemistry;

namespace MILEDEX.CannulaStop
{
    public abstract class Sample : LockableResource, IPosition
    {
        public DateTime Timestamp;
        internal bool DBUpdated;
        internal List<AnalyteConcentration> MeasuredAnalyteConcentrations = new List<AnalyteConcentration>();
        internal bool Valid = true;
        protected uint _remainingVolume = 0;
        private int _waitingAnalysis = 0;
        internal Rack theRack = null;

        protected SensorPosition _sampleLocation = null;
        public void AddAnalyteConcentration(Analyte anAnalyte, double aConcentration)
        {
            lock (this)
            {
                MeasuredAnalyteConcentrations.Add(new AnalyteConcentration(anAnalyte, aConcentration));
            }
        }
        public uint RemainingVolume
        {
            get { return _remainingVolume; }
        }
        protected virtual void DoVolumeChecks()
        {
        }

        /// <summary>
        /// Subtracts with a floor of zero so the unsigned volume cannot wrap. For example,
        /// remaining 50 minus 80 gives 0, and remaining 80 minus 50 gives 30. Afterwards it clears
        /// DBUpdated to mark the change and runs the subclass volume checks.
        /// </summary>
        public void DecreaseRemainingVolume(uint aVolume)
        {
            if (_remainingVolume > aVolume)
            {
                _remainingVolume -= aVolume;
            }
            else
            {
                _remainingVolume = 0;
            }
            DBUpdated = false;
            DoVolumeChecks();
        }

        /// <summary>
        /// Sets the volume directly, without clearing DBUpdated or running DoVolumeChecks.
        /// </summary>
        public void SetRemainingVolume(uint aVolume)
        {
            _remainingVolume = aVolume;
        }

        /// <summary>
        /// Equal amounts count as enough: remaining 40 and a query for 40 gives true.
        /// </summary>
        public bool QueryVolume(uint aVolume)
        {
            return _remainingVolume >= aVolume;
        }
        public void AddWaitingAnalysis()
        {
            lock (this)
            {
                _waitingAnalysis++;
            }
        }
        public void RemoveWaitingAnalysis()
        {
            lock (this)
            {
                _waitingAnalysis--;
            }
        }
        public int GetWaitingAnalysisCount()
        {
            int retVal;
            lock (this)
            {
                retVal = _waitingAnalysis;
            }
            return retVal;
        }

        internal virtual bool HasBeenPrepared()
        {
            return true;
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
            return _sampleLocation;
        }
    }
}
