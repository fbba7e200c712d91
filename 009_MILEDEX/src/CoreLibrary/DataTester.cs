/*
 * Fills the database with generated test data on a thread-pool thread. Start queues one
 * ThreadContainer. For each requested patient, its Run adds an admission, three catheter
 * locations, one recording per catheter and analyte with 168 hourly random MD measurements, and
 * then a rack with calibration injections for each reagent. Each patient is dated 168 hours before
 * the previous one. Stop sets a flag that Run checks inside its sample and calibration loops.
 */
using System;
using System.Threading;
using MILEDEX.Chemistry;
using MILEDEX.Common;
using MILEDEX.SeriesBase;
using MILEDEX.Data;
using MILEDEX.DeviceProxies;

namespace MILEDEX.CoreLibrary
{
	internal class DataTester
	{
        private class ThreadContainer
        {
            /// <summary>
            /// One sample per hour for each recording; 168 hours spans one week.
            /// </summary>
            private const int SAMPLES_PER_PATIENT = 168;
            private const int CALIBRATION_INTERVAL = 6;
            /// <summary>
            /// 168 / 6 = 28 calibration points per reagent, at 0, 6, ..., 162 hours before the
            /// patient start.
            /// </summary>
            private const int CALIBRATIONS_PER_PATIENT_AND_REAGENT = SAMPLES_PER_PATIENT / CALIBRATION_INTERVAL;
            private int _noOfPatientsToAdd;
            private DBController theDBController;
            private bool _aborted;
            
            public ThreadContainer(DBController aDBController, int noOfPatientsToAdd)
            {
                _noOfPatientsToAdd = noOfPatientsToAdd;
               theDBController = aDBController;
            }

            public void Stop()
            {
                // Only sets the flag. Run notices it at its next check and returns, and its
                // finally blocks close the database.
                _aborted = true;
            }
            
            public void Run(object target)
            {
                Random rnd = new Random();
                DateTime patientStartTime = DateTimeFix2016.DateTimeFix.Now;
                string patientId;
                int currentSampleNo = 0;
                // This is the progress total. For example, 2 patients and 4 analytes give 168 * 2
                // * 3 * 4 = 4032 MD samples; calibrations are not counted.
                int totalNoOfsamples = SAMPLES_PER_PATIENT * _noOfPatientsToAdd * 3 * Analyte.availableAnalytes.Count;
                for (int i = 0; i < _noOfPatientsToAdd; ++i)
                {                       
                    DateTime patientTime = DateTimeFix2016.DateTimeFix.Now;
                    patientId = $"PatientTest {patientStartTime.AddHours(-SAMPLES_PER_PATIENT)}";
                    int realMeasurementsForPatient = 0;
                    Guid remKey;
                    // The admission is dated at patientStartTime, the latest time of this
                    // patient's data.
                    int admId = theDBController.AddPatientAdmission(Machine.GetUniqueInstance().SerialNo, null, patientStartTime, out remKey);
                    theDBController.SetPatientForAdmission(admId, new Patient(patientId, "FirstName", "LastName"), "Test patient with random data");
                    for (int i2 = 0; i2 < 3; ++i2)  // three catheters
                    {
                        // Any exception from adding a catheter location is swallowed, so the run
                        // goes on to the recordings.
                        try
                        {
                            theDBController.AddCatheterLocation($"Cat{i2}");
                        }
                        catch
                        {
                        }
                    }
                    for (int catheter = 0; catheter < 3; ++catheter)
                    {
                        foreach (Analyte analyte in Analyte.availableAnalytes)
                        {
                            string catheterLocation = $"Cat{catheter}";
                            // Each recording starts at patientStartTime minus 168 hours, and its
                            // samples follow at -167 down to 0 hours.
                            int recordingId = theDBController.AddRecording(admId, analyte.Code,
                                catheterLocation, patientStartTime.AddHours(-SAMPLES_PER_PATIENT));
                            // The database stays open for a whole 168-sample batch. The finally
                            // block closes it even when an abort returns early.
                            theDBController.OpenDatabase();
                            try
                            {
                                for (int k = 0; k < SAMPLES_PER_PATIENT; ++k)
                                {
                                    if (_aborted)
                                        return;                                
                                    // Each sample gets 29 random raw values in [2000000, 3000000)
                                    // and a random result in [6, 36), recorded as measurement OK.
                                    uint[] measurements = new uint[29];
                                    for (int n = 0; n < 29; ++n)
                                        measurements[n] = (uint)rnd.Next(2000000, 3000000);
                                    theDBController.AddMDMeasurement(recordingId, null, patientStartTime.AddHours(-k), 1, rnd.NextDouble() * 30.0 + 6.0,
                                        SampleStatusCode.measurement_OK, 3000000, 100, measurements, null);
                                    realMeasurementsForPatient++;
                                    ViewFacade.GetUniqueInstance().DispatchRunInformation(new RunInformation.RemovableMediaProgressRI(currentSampleNo++, totalNoOfsamples));
                                    LogMaster.AddToLog(1, string.Format("Added one MD sample. Faked time {0}", patientStartTime.AddHours(-k)));
                                    if (_aborted)
                                        return;                                
                                }
                            }
                            finally
                            {
                                theDBController.CloseDatabase();
                            }
                        }
                    }                             
                    // A forced collection and a one-second pause separate the MD phase from the
                    // calibration phase.
                    GC.Collect();
                    Thread.Sleep(1000);
                    uint[] motorMeasurements = new uint[29];
                    uint[] motorMeasurementsCalIdx = new uint[29];
                    // The same two arrays are passed to every calibration injection of this
                    // patient; the index array rises by 1000 per element.
                    for (int n = 0; n < 29; ++n)
                    {
                        motorMeasurements[n] = ((uint)rnd.Next(2000000, 3000000));
                        motorMeasurementsCalIdx[n] = (uint)(123456789 + 1000 * n);
                    }
                    theDBController.OpenDatabase();
                    try
                    {
                        Rack theRack;
                        bool rackOK;
                        do
                        {
                            // GetRack is asked for type code 2, a random individual code and an
                            // expiry two months ahead. It is called again for as long as rackOK
                            // comes back true.
                            theRack = theDBController.GetRack(out rackOK, 2, (uint) rnd.Next(), DateTimeFix2016.DateTimeFix.Now.AddMonths(2));
                        } while (rackOK);
                        theRack.FirstUsage = patientStartTime.AddHours(-SAMPLES_PER_PATIENT);
                        theRack.SaveStatus();                    
                        foreach (Reagent reagent in theRack.theReagents)
                        {
                            int calibrationId = theDBController.AddCalibration((int)theRack.TypeCode, (int)theRack.IndividualCode, theRack.ExpireDate, 
                                reagent.theReagentType.Code,
                                patientStartTime.AddHours(-SAMPLES_PER_PATIENT), 0);

                            // For each reagent, 28 pairs of injections are added, one pair per
                            // 6-hour point. Each pair passes true with 20000 and 110, then false
                            // with 30000 and 310.
                            for (int m = 0; m < CALIBRATIONS_PER_PATIENT_AND_REAGENT; ++m)
                            {
                                if (_aborted)
                                    return;
                                theDBController.AddCalibrationInjection(calibrationId, true, patientStartTime.AddHours(-m * CALIBRATION_INTERVAL), 20000u, 110, motorMeasurements, motorMeasurementsCalIdx, false, 0, 0, 0, 0, 0);
                                theDBController.AddCalibrationInjection(calibrationId, false, patientStartTime.AddHours(-m * CALIBRATION_INTERVAL), 30000u, 310, motorMeasurements, motorMeasurementsCalIdx, false, 0, 0, 0, 0, 0);

                                LogMaster.AddToLog(1, string.Format("Added one {0} calibration. Faked time {1}",reagent.theReagentType.Code, patientStartTime.AddHours(-m*6)));
                            }                    
                        }
                    }
                    finally
                    {
                        theDBController.CloseDatabase();
                    }
                    // Moving the start back 168 hours makes the next patient's data end where this
                    // patient's data begins.
                    patientStartTime = patientStartTime.AddHours(-SAMPLES_PER_PATIENT);
                    TimeSpan realMdSampleTime = DateTimeFix2016.DateTimeFix.Now.Subtract(patientTime);
                    LogMaster.AddToLog(1, string.Format("Added one fake patient. {0} MD samples took {1} seconds.",realMeasurementsForPatient,realMdSampleTime.TotalSeconds));                  
                    GC.Collect();
                    Thread.Sleep(1000);
                }
                LogMaster.AddToLog(1, "Done adding fake patients.");
                // Reached only on a full run; an abort returns earlier without this final report.
                ViewFacade.GetUniqueInstance().DispatchRunInformation(new RunInformation.RemovableMediaProgressRI(totalNoOfsamples, totalNoOfsamples));
            }
        }
        private ThreadContainer theThreadContainer;

        internal void Start(DBController aDBController, int noOfPatientsToAdd)
        {
            // Only one run at a time: once a run is queued, further Start calls are ignored until
            // Stop clears the field, even after the run has finished on its own.
            if (theThreadContainer == null)
            {
                theThreadContainer = new ThreadContainer(aDBController, noOfPatientsToAdd);
                ThreadPool.QueueUserWorkItem(new WaitCallback(theThreadContainer.Run));
            }
        }
        internal void Stop()
        {
            if (theThreadContainer != null)
            {
                theThreadContainer.Stop();
                // Dropping the reference lets a later Start queue a fresh container while the old
                // thread winds down.
                theThreadContainer = null;
            }
        }
	}
}
