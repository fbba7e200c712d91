/*
 * Trims the database in one of two modes chosen at construction. Age-limited maintenance first
 * reduces data older than the reduction limit and then removes data older than the removal limit;
 * the other mode wipes all patient data. DoExecute picks the mode from _removeAllPatientData. The
 * removal steps run between BeginUpdate and EndUpdate on the shared DataHandler. Any exception is
 * logged under the database filter and rethrown. The package also asks for the AD converter lock
 * before it may run.
 */
using System;
using System.Collections.Generic;
using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using MILEDEX.Commands;
using MILEDEX.Common;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// Checks DBController for data to prepare for deletion (or delete), in order to not overload the database
    /// with too much data over time.
    /// </summary>
    class DBMaintenanceWP : WorkPackage
    {
        /// <summary>
        /// Count arguments handed to the batched DBController delete calls below.
        /// </summary>
        private const int MAX_NO_OF_CURVEFORMS_TO_DELETE = 7;
        private const int MAX_NO_OF_SAMPLES_TO_DELETE = 7;
        private const int MAX_NO_OF_EVENTS_TO_DELETE = 7;

        /// <summary>
        /// A limit equal to DateTime.MinValue skips its block in DoExecute, so either stage can be
        /// switched off by passing MinValue.
        /// </summary>
        private DateTime _ageLimitDataReduction, _ageLimitDataRemoval;
        private bool _removeAllPatientData;
        /// <summary>
        /// Start stamp used only to work out the durations written to the log.
        /// </summary>
        private DateTime aDateTime;
        private DBController theDBController = DBController.GetUniqueInstance();
        private DataHandler theDataHandler = Machine.GetUniqueInstance().theDataHandler;

        internal DBMaintenanceWP(DateTime ageLimitDataReduction, DateTime ageLimitDataRemoval)
            : base()
        {
            // Only this constructor sets the priority; the remove-all constructor leaves whatever
            // the base constructor set.
            Priority = int.MinValue;
            _ageLimitDataReduction = ageLimitDataReduction;
            _ageLimitDataRemoval = ageLimitDataRemoval;
        }

        internal DBMaintenanceWP(bool removeAllPatientData)
            : base()
        {
            // This constructor can only build a remove-all package; passing false throws
            // ApplicationException.
            if (!removeAllPatientData)
            {
                throw new ApplicationException("Use another constructor if not all patient data is to be deleted!");
            }
            _removeAllPatientData = removeAllPatientData;
        }

        private void DeleteAllPatientData()
        {
            ViewFacade aViewFacade = ViewFacade.GetUniqueInstance();
            SimpleFeedbackRI aRI = new SimpleFeedbackRI("Starting patient data removal. This might take a few minutes...");
            aViewFacade.DispatchRunInformation(aRI);

            // The list is read again after each EndPatientAdmission call, and the loop ends only
            // once ActivePatientAdmissions comes back empty. Always ending element 0 means no
            // index is kept across an array that is replaced each turn.
            PatientAdmission[] patientAdmissions = theDataHandler.ActivePatientAdmissions;

            while (patientAdmissions.Length > 0)
            {
                theDataHandler.EndPatientAdmission(patientAdmissions[0], true);
                patientAdmissions = theDataHandler.ActivePatientAdmissions;
            }

            // Runs only after every active admission has been ended through the data handler.
            theDBController.DeleteAllPatientData();

            // Passes DateTime.MaxValue as the limit, where the removal path passes its removal age
            // limit.
            CoreLibrary.BackgroundDataHandler.GetUniqueInstance().Cleanup(DateTime.MaxValue);

            aRI = new SimpleFeedbackRI("Patient data removal completed.");
            aViewFacade.DispatchRunInformation(aRI);
        }
        protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
        {
            // The AD converter is added before the base request, so it is requested together with
            // whatever the base class adds.
            items.Add(Machine.GetUniqueInstance().theADConverter);
            return base.DoRequestLock(items);
        }

        protected override void DoExecute()
        {
            try
            {
                if (_removeAllPatientData)
                {
                    DeleteAllPatientData(); //Will delete all data and open new Admissions where there were active ones.
                }
                else
                {
                    #region OldData - Reduction
                    //Old data reduction - No longer Production data, but control tests and temporary QC_Info can be deleted.
                    if (_ageLimitDataReduction != DateTime.MinValue)
                    {
                        aDateTime = DateTime.Now;
                        LogMaster.AddToLog(LogMaster.Filter_Database, string.Format("DeleteOldMDMeasurementPoints limit= {0}", _ageLimitDataReduction));
                        theDBController.DeleteOldMDMeasurementPoints(_ageLimitDataReduction, MAX_NO_OF_CURVEFORMS_TO_DELETE);
                        theDBController.DeleteOldControlSamplePoints(_ageLimitDataReduction, MAX_NO_OF_CURVEFORMS_TO_DELETE);
                        theDBController.DeleteEventsWithEmptyAdmission(_ageLimitDataRemoval, MAX_NO_OF_EVENTS_TO_DELETE);

                        theDBController.DeleteOldCalibrationInjectionPoints(_ageLimitDataReduction);
                        LogMaster.AddToLog(LogMaster.Filter_Database, string.Format("DeleteOldMDMeasurementPoints took {0} seconds", DateTime.Now.Subtract(aDateTime).TotalSeconds));

                        // The return value is the number of deleted control samples; a count of
                        // zero dispatches no maintenance message.
                        int tempNumberOfDeletedControlSamples = theDBController.DeleteOldControlSamples(_ageLimitDataReduction);

                        if (tempNumberOfDeletedControlSamples > 0)
                        {
                            ViewFacade viewFacade = ViewFacade.GetUniqueInstance();
                            MaintenanceDoneRI messageRI = new MaintenanceDoneRI(tempNumberOfDeletedControlSamples, MaintenanceType.ControlSample);
                            viewFacade.DispatchRunInformation(messageRI);
                        }
                    }
                    #endregion
                    // EndUpdate sits in the finally block so the data handler leaves update mode
                    // even when a delete throws.
                    theDataHandler.BeginUpdate();
                    try
                    {
                        #region OldData - Removal
                        //Old data removal - Remove all that is Production data.
                        if (_ageLimitDataRemoval != DateTime.MinValue)
                        {
                            aDateTime = DateTime.Now;
                            LogMaster.AddToLog(LogMaster.Filter_Database, string.Format("DeleteOldMDMeasurements limit= {0}", _ageLimitDataRemoval));

                            theDBController.DeleteOldMDMeasurements(_ageLimitDataRemoval, MAX_NO_OF_CURVEFORMS_TO_DELETE);
                            theDBController.DeleteOldProductionTests(_ageLimitDataRemoval);
                            theDBController.DeleteOldCalibrations(_ageLimitDataRemoval);

                            BackgroundDataHandler.GetUniqueInstance().Cleanup(_ageLimitDataRemoval);

                            LogMaster.AddToLog(LogMaster.Filter_Database, string.Format("DeleteOldMDMeasurements took {0} seconds", DateTime.Now.Subtract(aDateTime)
                                .TotalSeconds));
                        }
                        // Sits outside the age check, so empty admissions are deleted on every
                        // age-limited run, even when removal is switched off with MinValue.
                        theDBController.DeleteEmptyAdmissions();
                        #endregion

                    }
                    finally
                    {
                        theDataHandler.EndUpdate();
                    }

                    // These run after EndUpdate on every age-limited run; rack expiry is compared
                    // against the current time rather than either age limit.
                    theDBController.DeleteUnusedPatients();
                    theDBController.DeleteOldRacksExpireDate(DateTime.Now);
                        

                }
            }
            catch (Exception exc)
            {
                // The message is logged and the exception is thrown again, so the caller still
                // sees the failure.
                LogMaster.AddToLog(LogMaster.Filter_Database, string.Format("Could not delete old data. {0}", exc.Message));
                throw exc;
            }
        }
    }
}
