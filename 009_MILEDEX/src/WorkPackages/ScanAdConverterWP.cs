/*
 * Keeps sampling one A/D converter source and logs each reading with a timestamp until the work
 * package is aborted. It locks the A/D converter and writes a header line. Then it loops: measure
 * in the given time slot, log "time<tab>counts" under the measurements filter, and sleep for the
 * given interval.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;

using MILEDEX.Common;


namespace MILEDEX.WorkPackages
{
    class ScanAdConverterWP : WorkPackage
    {
        MeasurementSource theMeasurementSource;
        UInt32 theTimeSlot;
        Int32 theSleepTimeInMs;

        internal ScanAdConverterWP(MeasurementSource aMeasurementSource, UInt32 timeSlot, Int32 sleepTimeInMs)
        {
            theMeasurementSource = aMeasurementSource;
            theTimeSlot = timeSlot;
            theSleepTimeInMs = sleepTimeInMs;
        }
        protected override bool DoRequestLock(List<LockableResource> items)
        {
            items.Add(Machine.GetUniqueInstance().theADConverter);
            return base.DoRequestLock(items);
        }

        protected override void DoExecute()
        {
            ADConverter theADC = Machine.GetUniqueInstance().theADConverter;
            
            LogMaster.AddToLog(LogMaster.Filter_Measurements, "Date-Time (yyyy-MM-dd HH:mm:ss)\tA/D Counts");
    
            UInt32 aSample = 0;
            
            while (!_abort)
            {
                theADC.MeasureSingle(theMeasurementSource, ref aSample,theTimeSlot);
                string time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Measurements, (time + "\t" + aSample.ToString()));

                // The sleep is skipped when the abort arrived during the measurement, so the loop
                // ends without the extra delay.
                if (!_abort)
                {
                    Thread.Sleep(theSleepTimeInMs);
                }
            }   
        }
    }
}
