/*
 * Holds one reagent's lot data and its calibrations, which are kept sorted and guarded by a lock
 * on the list. ResetHistory renumbers the stored calibrations to negative orders and writes each
 * new order to the database, and GetLatestCompleteCalibration only accepts orders of zero or more.
 * The expiry date comes from the rack of the first composite.
 */
using System;
using System.Collections.Generic;
using MILEDEX.CannulaStop;
using MILEDEX.RunInformation;

namespace MILEDEX.CoreLibrary
{
    public class Reagent
    {
        public System.DateTime InsertionTime;
        public System.DateTime SealBreakageTime;
        public string LotNumber = "";
        public List<Calibration> theCalibrations = new List<Calibration>();
        public ReagentType theReagentType;
        /// <summary>
        /// Default priority; the value is used as it stands.
        /// </summary>
        public byte CalibrationPriority = 51;

        internal List<ReagentComposite> theReagentComposite = new List<ReagentComposite>();

        public void AddCalibration(Calibration aCal)
        {
            lock (theCalibrations)
            {
                theCalibrations.Add(aCal);
                // Sorted after each add in the order Calibration's comparison defines; the
                // backward scan in GetLatestCompleteCalibration relies on that order.
                theCalibrations.Sort();
            }
        }

        public void ResetHistory()
        {
            int lastOrder;
            Calibration c;
            lock (theCalibrations)
            {
                if (theCalibrations.Count == 0) return;
                lastOrder = this.theCalibrations[theCalibrations.Count - 1].calibrationOrder;
                for (int i = 0; i < theCalibrations.Count; i++)
                {
                    c = theCalibrations[i];
                    // Shifts all orders so the last becomes -1, e.g. 0,1,2 become -3,-2,-1, so
                    // none passes the calibrationOrder >= 0 test until a new calibration is added.
                    c.calibrationOrder = c.calibrationOrder - lastOrder - 1;
                    CoreLibrary.DBController.GetUniqueInstance().UpdateCalibration(c.IdentifierInDB, c.calibrationOrder);
                }
            }
        }

        public Calibration GetLatestCompleteCalibration()
        {
            Calibration res;
            Calibration c;
            lock (theCalibrations)
            {
                // Scans from the end and returns the first calibration whose linearity interval
                // matches the type's, with no blank or calibration injection still needed; returns
                // null if none qualifies.
                for(int i = theCalibrations.Count-1; i >= 0; i--)
                {
                    c = theCalibrations[i];
                    if(c.theLinearityInterval.Equals(theReagentType.theLinearityInterval) && !c.NeedAnotherBlankInjection() && !c.NeedAnotherCalibrationInjection() && c.calibrationOrder >= 0)
                    {
                        return c;
                    }
                }
                res = null;
            }
            return res;
        }

        public DateTime ObtainedExpireDate
        {
            get
            {
                ReagentComposite theRC;
                // MinValue stands for "unknown" when there is no composite, type or rack.
                if (theReagentComposite.Count <= 0 || theReagentType == null) return System.DateTime.MinValue;
                theRC = theReagentComposite[0];
                if (theRC.theRack == null) return DateTime.MinValue;
                // A ReagentSet rack works out the date itself; on any other rack the life is
                // counted from seal breakage.
                if (theRC.theRack is DeviceProxies.ReagentSet)
                    return theRC.theRack.ObtainedExpireDate(theReagentType.GetLife());
                else
                    return this.SealBreakageTime.Add(theReagentType.GetLife());
            }
        }
    }
}
