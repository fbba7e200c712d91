/*
 * Keeps the state of one sample slot (patient admission, control flag, catheter location, vial
 * sample, time stamp and ID) plus a list of analytes excluded for that slot, guarded by a lock on
 * the list. AnalyteShallBeAnalyzed combines the machine's usage filter with that list. AssignTo
 * copies the admission, control flag, sample, catheter location and time stamp on to another
 * VialLocation, after the base class has copied its own part.
 */
using System;

using System.Collections.Generic;
using MILEDEX.Chemistry;
using MILEDEX.Common;
using MILEDEX.Data;
using MILEDEX.DeviceProxies;

namespace MILEDEX.CannulaStop
{
    internal class VialLocation : MILEDEX.CannulaStop.AbstractMicrovialLocation
    {
        /// <summary>
        /// Static, so one offset applies to every VialLocation. Zero means the base class value is
        /// used unchanged; any other value is added to _stepsAfterSensor, e.g. 400 steps with
        /// offset 25 gives 425.
        /// </summary>
        internal static int StepsAfterSensorVialTypeOffset = 0;
        protected override uint GetStepsAfterSensor()
        {
            if (StepsAfterSensorVialTypeOffset == 0)
            {
                return base.GetStepsAfterSensor();
            }
            return (uint)((uint)_stepsAfterSensor + (int)StepsAfterSensorVialTypeOffset);
        }

        internal PatientAdmission activePatientAdmission = null;
        internal bool ControlSample = false;
        internal string operatorIdentity = "";
        internal bool Blocked = false;
        /// <summary>
        /// Every method that touches this list locks the list itself. Entries stay unique because
        /// BlockAnalyte checks Contains before adding.
        /// </summary>
        private List<Analyte> _blockedAnalytes = new List<Analyte>();
        /// <summary>
        /// Returns the Code of each blocked analyte in list order, or an empty array when none are
        /// blocked. A new array is built on each call, so callers cannot change the list through
        /// it.
        /// </summary>
        internal string [] BlockedAnalytesAsStringArray()
        {
            lock(_blockedAnalytes)
            {
                if (_blockedAnalytes.Count == 0)
                {
                    return new string[0];
                }
                string [] result = new string[_blockedAnalytes.Count];
                for(int i = 0; i < _blockedAnalytes.Count; i++)
                {
                    Analyte theAnalyte = (Analyte)_blockedAnalytes[i];
                    result[i] = theAnalyte.Code;
                }
                return result;
            }
        }
        /// <summary>
        /// Null is ignored, and an analyte already in the list is not added a second time, so
        /// repeated calls have no further effect.
        /// </summary>
        internal void BlockAnalyte(Analyte anAnalyte)
        {
            if (anAnalyte == null)
            {
                return;
            }
            lock(_blockedAnalytes)
            {
                if (!_blockedAnalytes.Contains(anAnalyte))
                {
                    _blockedAnalytes.Add(anAnalyte);
                }
            }
        }
        /// <summary>
        /// Walks the list backwards so that RemoveAt does not shift entries still to be visited.
        /// Every entry Equal to the argument is removed; null is ignored.
        /// </summary>
        internal void UnBlockAnalyte(Analyte anAnalyte)
        {
            if (anAnalyte == null)
            {
                return;
            }
            lock(_blockedAnalytes)
            {
                for(int i = _blockedAnalytes.Count-1; i >= 0; i--)
                {
                    Analyte theAnalyte = (Analyte)_blockedAnalytes[i];
                    if (theAnalyte.Equals(anAnalyte))
                    {
                        _blockedAnalytes.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// An analyte is analyzed only if it is enabled under the machine's current usage filter
        /// and is not in this slot's blocked list. The filter is checked first, and the lock is
        /// skipped when that check fails.
        /// </summary>
        internal bool AnalyteShallBeAnalyzed(Analyte anAnalyte)
        {
            // Check if the analyte is disabled
            Machine m = Machine.GetUniqueInstance();
            if (!anAnalyte.Enabled(m.UsageFilter))
                return false;
            //  Now check if the analyte is blocked
            lock(_blockedAnalytes)
            {
                foreach(Analyte analyte in _blockedAnalytes) 
                {
                    if (analyte.Equals(anAnalyte))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        internal VialLocation(bool isControl)
        {
            ControlSample = isControl;
        }
        /// <summary>
        /// A slot counts as active when it holds a control sample or has a non-empty catheter
        /// location, so a patient slot whose CatheterLocation is empty is treated as unused.
        /// </summary>
        internal override bool Active()
        {
            return ControlSample || (CatheterLocation.Length > 0);
        }
        internal string CatheterLocation = "";
        internal AbstractVialSample theMicrovial;
        internal DateTime TimeStamp = DateTime.MinValue;
        internal string VialID = null;
        protected override void AssignTo(XYZPosition dest)
        {
            base.AssignTo(dest);
            if (dest is VialLocation)
            {
                ((VialLocation)dest).activePatientAdmission = this.activePatientAdmission;
                ((VialLocation)dest).ControlSample = this.ControlSample;
                ((VialLocation)dest).theMicrovial = this.theMicrovial;
                ((VialLocation)dest).CatheterLocation = this.CatheterLocation;
                ((VialLocation)dest).TimeStamp = this.TimeStamp;
            }
        }
    }
}
