/*
 * Keeps the in-memory state of active admissions, their patients, the rack vial locations bound to
 * them, recordings, measurement series and event series, and mirrors changes to the database and
 * to one remote data server. Build must run first, because it fetches the Machine and DBController
 * instances that most methods use. BeginNewPatientAdmission, LoadAdmission, SetPatientForAdmission
 * and EndPatientAdmission change the admission and patient lists and then call
 * RefreshSeriesFromDB, which loads points of new recordings and drops series no longer tied to an
 * active admission. Sample results are written to the database by AddMDMeasurement, appended to
 * the matching series and raised through the On... events, which SetRemoteClient wires to the
 * server for the chosen protocol. One Mutex guards the shared lists and can be held across several
 * calls with BeginUpdate and EndUpdate; event raising is done under lock(this).
 */
namespace MILEDEX.CoreLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    using MILEDEX.Data;
    using MILEDEX.SeriesBase;
    using MILEDEX.Chemistry;
    using MILEDEX.DeviceProxies;

    using MILEDEX.Common;
    using MILEDEX.ViewLibrary.Enumerations;
    using MILEDEX.Calculations;
    using System.Windows.Forms;
    using System.Text;
    using MILEDEX.CannulaStop;

    /// <summary>
    /// Most members take updateSemaphore, a System.Threading.Mutex, so a thread that already owns
    /// it can re-enter through nested calls, such as RefreshSeriesFromDB calling
    /// GetSeriesCreateIfNeeded, as long as every WaitOne is matched by a ReleaseMutex on that same
    /// thread.
    /// </summary>
    internal class DataHandler
    {
        /// <summary>
        /// Admissions currently open in memory. Only Begin, Load and End admission calls add or
        /// remove entries, and RefreshSeriesFromDB keeps series only for identifiers found here.
        /// </summary>
        private List<PatientAdmission> activeAdmissions = new List<PatientAdmission>();
        /// <summary>
        /// Patients with at least one admission in activeAdmissions; RemoveUnassignedPatients
        /// restores that rule after admissions end or change patient.
        /// </summary>
        private List<Patient> activePatients = new List<Patient>();

        /// <summary>
        /// Every vial location seen through AddRack; each entry's activePatientAdmission is set by
        /// BeginNewPatientAdmission and ReassignVialLocations.
        /// </summary>
        internal List<VialLocation> knownVialLocations = new List<VialLocation>();

        /// <summary>
        /// Returns a new array taken under the mutex, so callers can loop over it while other
        /// threads change the list; the admission objects in it are the same ones the handler
        /// holds, so changes to them are seen here.
        /// </summary>
        internal PatientAdmission[] ActivePatientAdmissions
        {
            get
            {
                // AddEvent, ModifyEvent and DeleteEvent read this property while already owning
                // the mutex; the re-entrant Mutex lets that nested WaitOne succeed.
                updateSemaphore.WaitOne();
                try
                {
                    return activeAdmissions.ToArray();
                }
                finally
                {
                    updateSemaphore.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Linear search for the first active admission whose UniqueID equals the Guid; null when
        /// none matches.
        /// </summary>
        private PatientAdmission GetActivePatientAdmissionFromUniqueID(Guid admGuid)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (PatientAdmission pa in activeAdmissions)
                {
                    if (pa.UniqueID.Equals(admGuid))
                        return pa;
                }
                return null;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Same search by database identity; AddMDMeasurement uses it to map a recording's
        /// AdmissionCodeDB to an active admission, and a null result means the admission is not
        /// active.
        /// </summary>
        private PatientAdmission GetActivePatientAdmissionFromIdentityDB(int identityDB)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (PatientAdmission pa in activeAdmissions)
                {
                    if (pa.IdentityDB.Equals(identityDB))
                        return pa;
                }
                return null;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Snapshot array of active patients, taken under the mutex in the same way as
        /// ActivePatientAdmissions.
        /// </summary>
        internal Patient[] ActivePatients
        {
            get
            {
                updateSemaphore.WaitOne();
                try
                {
                    return activePatients.ToArray();
                }
                finally
                {
                    updateSemaphore.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Drops every active patient whose PatientID matches no active admission. Example:
        /// patients A and B with admissions only for B leaves just B.
        /// </summary>
        private void RemoveUnassignedPatients()
        {
            updateSemaphore.WaitOne();
            try
            {
                // Walks backward so RemoveAt does not shift the entries still to be checked.
                for (int ix = activePatients.Count - 1; ix >= 0; ix--)
                {
                    Patient p = activePatients[ix];

                    bool found = false;
                    foreach (PatientAdmission pa in activeAdmissions)
                    {
                        if (p.PatientID.Equals(pa.PatientID))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        activePatients.RemoveAt(ix);
                    }
                }
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }

        }

        /// <summary>
        /// Exact, case-sensitive string comparison of PatientID; returns the first match or null.
        /// </summary>
        private Patient GetActivePatientFromId(string patientID)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (Patient p in activePatients)
                {
                    if (p.PatientID.Equals(patientID))
                        return p;
                }
                return null;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Changes the control-sample flag of every known location with this vial number. A real
        /// change marks the location's microvial, if any, as not valid; setting the flag it already
        /// has leaves the microvial untouched.
        /// </summary>
        internal void SetVialType(int vialNumber, bool setToControlSample)
        {
            foreach (VialLocation vl in knownVialLocations)
            {
                if (vl.VialNumber == vialNumber)
                {
                    if (vl.ControlSample != setToControlSample)
                    {
                        if (vl.theMicrovial != null)
                        {
                            vl.theMicrovial.Valid = false;
                        }
                        vl.ControlSample = setToControlSample;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the rack's locations that are not yet in knownVialLocations (checked with Contains)
        /// and clears their admission link; locations already known keep their current admission.
        /// </summary>
        internal void AddRack(Rack aRack)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (VialLocation vl in aRack.fVialLocations)
                {
                    if (!knownVialLocations.Contains(vl))
                    {
                        knownVialLocations.Add(vl);
                        vl.activePatientAdmission = null;
                    }
                }
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        internal void ReleaseRack(Rack aRack)
        {
        }

        /// <summary>
        /// Each event is wired by SetRemoteClient to the matching method of theDataServerTcp; with
        /// no remote client set they have no handlers and the raise sites skip them.
        /// </summary>
        event SendMDDocumentDelegate OnSendMDDocument;
        event SendMDMeasurementDelegate OnSendMDMeasurement;
        event SendControlSampleDelegate OnSendControlSample;
        event SendAutoControlSampleDelegate OnSendAutoControlSample;
        event SendCalibrationDelegate OnSendCalibration;
        event SendNewAdmissionDelegate OnSendNewAdmission;
        event SendAllEventsDelegate OnSendAllEvents;
        event SendEventDelegate OnSendEvent;
        event SendEventDelegate OnSendEventDelete;
        event SendEventModifyDelegate OnSendEventModify;
        event SendMDVialMeasurements OnSendTextToRemote;

        /// <summary>
        /// Raised under lock(this), the same lock SetRemoteClient takes while unhooking the old
        /// server's handlers.
        /// </summary>
        private void SendAdmissionChange(Patient pat, PatientAdmission patAdm)
        {
            lock (this)
            {
                if (OnSendNewAdmission != null)
                    OnSendNewAdmission(pat, patAdm);
            }
        }

        /// <summary>
        /// Series of an admission are keyed by its PatientID when one is set, otherwise by its
        /// UniqueID. Example: an admission with PatientID "" gets an identifier built from its
        /// Guid.
        /// </summary>
        private PatientIdentifier CreatePatientIdentifier(PatientAdmission pa)
        {
            if (pa.PatientID.Length > 0)
                return new PatientIdentifier(pa.PatientID);
            return new PatientIdentifier(pa.UniqueID);
        }

        /// <summary>
        /// Must run before the other methods, since theMachine and theDBController stay null until
        /// here.
        /// </summary>
        internal void Build()
        {
            theMachine = Machine.GetUniqueInstance();
            theDBController = DBController.GetUniqueInstance();
            // Hands the current time to the database for admission end dates that are null.
            theDBController.UpdateAdmissionEndDateForNulls(DateTime.Now);
        }

        Machine theMachine;
        DBController theDBController;


        /// <summary>
        /// Replaces the remote data server. The old server is closed and its eleven handlers are
        /// removed; removal works because a delegate to the same instance method on the same object
        /// compares equal to the one added. A non-empty client name then gets a new server for the
        /// protocol and the handlers are hooked to it. The settings are stored in the database in
        /// both cases.
        /// </summary>
        internal void SetRemoteClient(string remoteClient, int port, ExportProtocolEnum eProt)
        {
            if (theDataServerTcp != null)
            {
                theDataServerTcp.Close();
                lock (this)
                {
                    OnSendMDDocument -= new SendMDDocumentDelegate(theDataServerTcp.SendMDDocument);
                    OnSendMDMeasurement -= new SendMDMeasurementDelegate(theDataServerTcp.SendMDMeasurement);
                    OnSendControlSample -= new SendControlSampleDelegate(theDataServerTcp.SendControlSample);
                    OnSendAutoControlSample -= new SendAutoControlSampleDelegate(theDataServerTcp.SendAutoControlSample);
                    OnSendCalibration -= new SendCalibrationDelegate(theDataServerTcp.SendCalibration);
                    OnSendNewAdmission -= new SendNewAdmissionDelegate(theDataServerTcp.SendNewAdmission);
                    OnSendAllEvents -= new SendAllEventsDelegate(theDataServerTcp.SendAllEvents);
                    OnSendEvent -= new SendEventDelegate(theDataServerTcp.SendEvent);
                    OnSendEventDelete -= new SendEventDelegate(theDataServerTcp.SendEventDelete);
                    OnSendEventModify -= new SendEventModifyDelegate(theDataServerTcp.SendEventModify);
                    OnSendTextToRemote -= new SendMDVialMeasurements(theDataServerTcp.SendTextToRemote);
                }

                // Left null when the new client name is null or empty, so GetRemoteClient then
                // reports no client and no event has a handler.
                theDataServerTcp = null;
            }

            if ((remoteClient != null) && (remoteClient.Length > 0))
            {
                switch (eProt)
                {
                    case ExportProtocolEnum.MILEDEXExt:
                        theDataServerTcp = new DataServerMiledexExt(remoteClient, port);
                        break;

                    case ExportProtocolEnum.ASTM:
                        theDataServerTcp = new DataServerASTM(remoteClient, port);
                        break;

                    case ExportProtocolEnum.XML:
                    // Any protocol value without its own case gets the XML server.
                    default:
                        theDataServerTcp = new DataServerXML(remoteClient, port);
                        break;
                }
                OnSendMDDocument += new SendMDDocumentDelegate(theDataServerTcp.SendMDDocument);
                OnSendMDMeasurement += new SendMDMeasurementDelegate(theDataServerTcp.SendMDMeasurement);
                OnSendControlSample += new SendControlSampleDelegate(theDataServerTcp.SendControlSample);
                OnSendAutoControlSample += new SendAutoControlSampleDelegate(theDataServerTcp.SendAutoControlSample);
                OnSendCalibration += new SendCalibrationDelegate(theDataServerTcp.SendCalibration);
                OnSendNewAdmission += new SendNewAdmissionDelegate(theDataServerTcp.SendNewAdmission);
                OnSendAllEvents += new SendAllEventsDelegate(theDataServerTcp.SendAllEvents);
                OnSendEvent += new SendEventDelegate(theDataServerTcp.SendEvent);
                OnSendEventDelete += new SendEventDelegate(theDataServerTcp.SendEventDelete);
                OnSendEventModify += new SendEventModifyDelegate(theDataServerTcp.SendEventModify);
                OnSendTextToRemote += new SendMDVialMeasurements(theDataServerTcp.SendTextToRemote);
            }
            // Written even when remoteClient is null or empty, so a cleared client is stored as
            // well.
            theMachine.theDBController.UpdateRemoteDataClient(remoteClient, port, eProt);
        }

        /// <summary>
        /// Without a server it returns null, port 0 and XML, the same protocol SetRemoteClient
        /// falls back to.
        /// </summary>
        internal void GetRemoteClient(out string remoteClient, out int port, out ExportProtocolEnum eProt)
        {
            if (theDataServerTcp != null)
            {
                remoteClient = theDataServerTcp.RemoteClient();
                port = theDataServerTcp.Port();
                eProt = theDataServerTcp.GetExportProtocol();
            }
            else
            {
                remoteClient = null;
                port = 0;
                eProt = ExportProtocolEnum.XML;
            }
        }


        /// <summary>
        /// theRatioCalculations is guarded by a lock on the list itself, not by the mutex; equal
        /// entries are not checked for, so duplicates can be added.
        /// </summary>
        internal void AddRatioCalculator(string ratioCode, string analyteName1, string analyteName2, int timeWindow)
        {
            lock (theRatioCalculations)
            {
                theRatioCalculations.Add(new RatioCalculation(ratioCode, analyteName1, analyteName2, timeWindow));
            }
        }

        /// <summary>
        /// Removes every entry matching the code and both analyte names, not just the first,
        /// walking backward so RemoveAt keeps the indexes valid; returns true when at least one was
        /// removed.
        /// </summary>
        internal bool DeleteRatioCalculator(string ratioCode, string analyteName1, string analyteName2)
        {
            bool retVal = false;
            lock (theRatioCalculations)
            {
                for (int ix = theRatioCalculations.Count - 1; ix >= 0; ix--)
                {
                    RatioCalculation rc = theRatioCalculations[ix];
                    if (rc.IsEqual(ratioCode, analyteName1, analyteName2))
                    {
                        theRatioCalculations.RemoveAt(ix);
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// The ratio of two analytes at one catheter location, worked out by a RatioCalculation
        /// from their two series. Returns null while either series is not loaded.
        /// </summary>
        internal Series GetRatio(PatientIdentifier patientIdentifier, string catheterLocation, string ratioCode, string analyteName1, string analyteName2, int timeWindow)
        {
            Series numerator = GetSeries(patientIdentifier, catheterLocation, analyteName1);
            Series denominator = GetSeries(patientIdentifier, catheterLocation, analyteName2);
            if (numerator == null || denominator == null)
            {
                return null;
            }
            // A new RatioCalculation is built on each call from the arguments; entries in
            // theRatioCalculations are not consulted here.
            return new RatioCalculation(ratioCode, analyteName1, analyteName2, timeWindow).Calculate(numerator, denominator);
        }


        /// <summary>
        /// Returns the series for this identifier, catheter location and analyte code, creating and
        /// registering an empty one when none exists; the new series takes its analyte from the
        /// code and its display unit from that analyte's presentation unit.
        /// </summary>
        private ConcreteSeries GetSeriesCreateIfNeeded(PatientIdentifier patientIdentifier, string catheterLocation, string analyteCode)
        {
            updateSemaphore.WaitOne();
            try
            {
                // GetSeries searches theSeries, which holds only ConcreteSeries, so the cast
                // yields the found series or null when none was found.
                ConcreteSeries cs = GetSeries(patientIdentifier, catheterLocation, analyteCode) as ConcreteSeries;
                if (cs == null)
                {
                    cs = new ConcreteSeries();
                    theSeries.Add(cs);
                    cs.AnalyteCode = analyteCode;
                    cs.CatheterLocation = catheterLocation;
                    cs.theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
                    cs.DisplayUnit = cs.theAnalyte.PresentationUnit.Name;

                    cs.thePatientIdentifier = patientIdentifier;
                }
                return cs;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Updates DataHandler series and patient list with data from db, following current
        /// active patient list
        /// </summary>
        private void RefreshSeriesFromDB(List<PatientAdmission> listPatAdm)
        {
            // The mutex is held for the whole refresh, including database reads, so every other
            // locked member waits until it ends.
            updateSemaphore.WaitOne();
            try
            {
                // The load pass runs only while some admission is active; with none active it is
                // skipped and the removal pass below drops every series.
                if (activeAdmissions.Count > 0)
                {
                    theDBController.OpenDatabase();
                    try
                    {
                        foreach (PatientAdmission patAdm in listPatAdm)
                        {
                            List<Recording> recs;
                            // With IncludeAllAdmissionsForPatient set and a patient assigned,
                            // recordings of all that patient's admissions are loaded; otherwise
                            // only those of this admission.
                            if (patAdm.PatientID.Length > 0 && this.IncludeAllAdmissionsForPatient)
                            {
                                recs = theDBController.GetRecordings(patAdm.PatientID);
                            }
                            else
                            {
                                recs = theDBController.GetRecordings(patAdm.IdentityDB);
                            }

                            foreach (Recording rec in recs)
                            {
                                // A recording already in theRecordings, matched by IdentityDB, is
                                // skipped with its points, so repeated refreshes add no duplicate
                                // points; only recordings new to the cache load points.
                                Recording theRecording = null;
                                foreach (Recording r in theRecordings)
                                {
                                    if (r.IdentityDB.Equals(rec.IdentityDB))
                                    {
                                        theRecording = r;
                                        break;
                                    }
                                }

                                if (theRecording == null)
                                {
                                    theRecordings.Add(rec);
                                    ConcreteSeries theSeries = GetSeriesCreateIfNeeded(CreatePatientIdentifier(patAdm), rec.CatheterLocation, rec.AnalyteCode);
                                    theSeries.BeginLock();
                                    try
                                    {
                                        // The database holds concentrations in the analyte's
                                        // storage unit; each point is scaled to the presentation
                                        // unit before it joins the series, and a factor of exactly
                                        // 1.0 leaves the value as read.
                                        double conversionFactor = Unit.Convert(theSeries.theAnalyte.StorageUnit, theSeries.theAnalyte.PresentationUnit, theSeries.theAnalyte);
                                        List<XYPointMD> pl = theDBController.GetMDMeasurements(rec.IdentityDB);
                                        foreach (XYPointMD xyp in pl)
                                        {
                                            // Points with raw status -1 are never loaded into a
                                            // series.
                                            if ((int)(xyp.SampleStatus) != -1)
                                            {
                                                if (conversionFactor != 1.0)
                                                {
                                                    xyp.Concentration = conversionFactor * xyp.Concentration;
                                                }
                                                theSeries.theXYPoints.Add(xyp);
                                            }
                                        }
                                        // Sorted once after all of this recording's points are
                                        // added; DoEvents then lets the Windows Forms message loop
                                        // run while the mutex is still held.
                                        theSeries.Sort();
                                        Application.DoEvents();
                                    }
                                    finally
                                    {
                                        theSeries.EndLock();
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The database is closed in finally, so a failed read still closes it.
                        theDBController.CloseDatabase();
                    }
                }

                // Remove out-of-date
                for (int seriesIndex = theSeries.Count - 1; seriesIndex >= 0; seriesIndex--)
                {
                    // Removal pass, walked backward so RemoveAt is safe. A series whose identifier
                    // matches an active admission keeps only points whose recording is still
                    // cached; any other series is removed along with its recordings.
                    Series s = theSeries[seriesIndex];

                    bool isInActive = false;
                    foreach (PatientAdmission patAdm in activeAdmissions)
                    {
                        // The identifier is compared with both the admission's Guid and its
                        // PatientID, because CreatePatientIdentifier may have used either one.
                        if (s.thePatientIdentifier.Equals(patAdm.UniqueID) || s.thePatientIdentifier.Equals(patAdm.PatientID))
                        {
                            isInActive = true;
                            break;
                        }
                    }

                    if (isInActive)
                    {
                        // Caches the last recording found, so a run of points from one cached
                        // recording scans theRecordings once. Example: points from recording 7, 7,
                        // 7 scan on the first only; points from an uncached recording 9 fail the
                        // check each time and every one is rescanned and removed.
                        int currentRecordingDBID = int.MinValue;
                        bool isInRecList = false;

                        // Remove all recordings no longer in the rec sublist
                        for (int ptIndex = s.theXYPoints.Count - 1; ptIndex >= 0; ptIndex--)
                        {
                            XYPointMD ptMD = s.theXYPoints[ptIndex] as XYPointMD;
                            if (ptMD.RecordingIdentityDB != currentRecordingDBID || !isInRecList)
                            {
                                isInRecList = false;
                                foreach (Recording r in theRecordings)
                                {
                                    if (r.IdentityDB.Equals(ptMD.RecordingIdentityDB))
                                    {
                                        currentRecordingDBID = r.IdentityDB;
                                        isInRecList = true;
                                        break;
                                    }
                                }
                                if (!isInRecList)
                                {
                                    s.theXYPoints.RemoveAt(ptIndex);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Remove all references to the part of all recordings in this series
                        List<int> usedRecordingDBIDs = new List<int>();
                        // Collects the distinct recording IDs of the series' points before the
                        // series is dropped.
                        int currentRecordingDBID = int.MinValue;
                        for (int ptIndex = s.theXYPoints.Count - 1; ptIndex >= 0; ptIndex--)
                        {
                            XYPointMD ptMD = s.theXYPoints[ptIndex] as XYPointMD;
                            if (usedRecordingDBIDs.Count == 0)
                            {
                                currentRecordingDBID = ptMD.RecordingIdentityDB;
                                usedRecordingDBIDs.Add(currentRecordingDBID);
                            }
                            else if (ptMD.RecordingIdentityDB != currentRecordingDBID)
                            {
                                currentRecordingDBID = ptMD.RecordingIdentityDB;
                                // Searches the collected IDs backward and adds the current one
                                // only after the search reaches index 0 without a match. Example:
                                // point IDs 5, 5, 8, 5 in walk order collect 5, then 8, and the
                                // last 5 stops on its match, giving [5, 8].
                                for (int ix = usedRecordingDBIDs.Count - 1; ix >= 0; ix--)
                                {
                                    int dbid = usedRecordingDBIDs[ix];
                                    if (dbid == currentRecordingDBID)
                                        break;
                                    if (ix == 0)
                                    {
                                        usedRecordingDBIDs.Add(currentRecordingDBID);
                                    }
                                }
                            }
                        }
                        // The series leaves theSeries first; the recordings collected from it are
                        // then dropped from the cache, so a later load reads their points from the
                        // database again.
                        theSeries.RemoveAt(seriesIndex);

                        for (int recIx = theRecordings.Count - 1; recIx >= 0; recIx--)
                        {
                            Recording rec = theRecordings[recIx];
                            foreach (int i in usedRecordingDBIDs)
                            {
                                if (rec.IdentityDB.Equals(i))
                                {
                                    theRecordings.RemoveAt(recIx);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Each refresh forces a full garbage collection before the mutex is released.
                GC.Collect();
                updateSemaphore.ReleaseMutex();
            }
        }


        /// <summary>
        /// Opens a new admission stamped with the current time, binds every known location whose
        /// number is listed to it, writes it to the database, makes it active and loads its series.
        /// Listed numbers with no known location are skipped. No patient is set yet, so the change
        /// is raised with a null patient.
        /// </summary>
        internal PatientAdmission BeginNewPatientAdmission(int[] vialPositionNumber)
        {
            PatientAdmission patAdm = null;
            Patient pat = null;

            updateSemaphore.WaitOne();
            try
            {
                patAdm = new PatientAdmission();
                patAdm.AdmissionDate = DateTime.Now;
                string notes = null;
                Guid uniqueID;

                foreach (int vialNumber in vialPositionNumber)
                {
                    foreach (VialLocation vl in knownVialLocations)
                    {
                        if (vl.VialNumber == vialNumber)
                        {
                            vl.activePatientAdmission = patAdm;
                        }
                    }
                }

                // The database supplies both the IdentityDB and the UniqueID; the vial locations
                // already point at this same admission object, so they see these values once set.
                patAdm.IdentityDB = theDBController.AddPatientAdmission(theMachine.SerialNo, notes, patAdm.AdmissionDate, out uniqueID);
                patAdm.UniqueID = uniqueID;

                activeAdmissions.Add(patAdm);

                // A new admission has no PatientID, so the refresh loads by IdentityDB; its
                // removal pass still runs over every series.
                RefreshSeriesFromDB(new List<PatientAdmission>(new PatientAdmission[] { patAdm }));
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
            // Raised after the mutex is released.
            SendAdmissionChange(pat, patAdm);
            return patAdm;
        }


        /// <summary>
        /// Binds the listed vial numbers to patAdm, taking them from any other admission, and
        /// unbinds only those of patAdm's own locations that are not listed. Example: patAdm on
        /// vials 1 and 2 with new list [2, 3] loses 1, keeps 2 and gains 3. An empty list unbinds
        /// all of patAdm's vials.
        /// </summary>
        internal void ReassignVialLocations(PatientAdmission patAdm, int[] newVialPositionNumbers)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (VialLocation vl in knownVialLocations)
                {
                    bool found = false;
                    foreach (int vialNumber in newVialPositionNumbers)
                    {
                        if (vialNumber == vl.VialNumber)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        vl.activePatientAdmission = patAdm;
                    }
                    else
                    {
                        if (patAdm.Equals(vl.activePatientAdmission))
                            vl.activePatientAdmission = null;
                    }
                }
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }
        /// <summary>
        /// Closes an admission: stores its end time, passes the data to BackgroundDataHandler for
        /// encoding, removes it from the active list, frees its vials, then prunes patients and
        /// series. A null admission skips all but the pruning and still raises the change with
        /// null.
        /// </summary>
        internal void EndPatientAdmission(PatientAdmission pa, bool synchronously)
        {
            Patient pat = null;

            updateSemaphore.WaitOne();
            try
            {
                if (pa != null)
                {
                    // Looked up before RemoveUnassignedPatients can drop the patient, so the
                    // encoder and the change event still get it.
                    pat = GetActivePatientFromId(pa.PatientID);


                    DateTime now = DateTime.Now;
                    // The same timestamp goes to the database and the in-memory admission.
                    theDBController.UpdateAdmissionEndDate(pa.UniqueID, now);
                    pa.AdmissionEndDate = now;

                    List<PatientAdmission> listPatAdm = new List<PatientAdmission>();
                    // With IncludeAllAdmissionsForPatient set and a patient assigned, all of that
                    // patient's admissions from the database are encoded together; otherwise only
                    // this one.
                    if (this.IncludeAllAdmissionsForPatient && pa.PatientID.Length > 0)
                    {
                        listPatAdm.AddRange(theDBController.GetAdmissionsForPatient(pa.PatientID));
                    }
                    else
                    {
                        listPatAdm.Add(pa);
                    }

                    if (listPatAdm.Count > 0)
                    {
                        // Passes references to the live recording and series lists and to this
                        // handler's mutex, together with the synchronously flag.
                        BackgroundDataHandler.GetUniqueInstance().EncodePatient(listPatAdm, pat, theRecordings, theSeries, theMachine.SerialNo, synchronously, updateSemaphore);
                    }

                    // Removes the first active admission equal to pa and stops.
                    for (int ax = activeAdmissions.Count - 1; ax >= 0; ax--)
                    {
                        PatientAdmission tempPA = activeAdmissions[ax];
                        if (pa.Equals(tempPA))
                        {
                            activeAdmissions.RemoveAt(ax);
                            break;
                        }
                    }

                    // An empty number list unbinds every vial location still bound to pa.
                    this.ReassignVialLocations(pa, new int[0]);
                }

                RemoveUnassignedPatients();
                // pa is no longer active, so the removal pass drops its series unless another
                // active admission has the same Guid or patient ID.
                RefreshSeriesFromDB(activeAdmissions);
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
            SendAdmissionChange(pat, pa);
        }

        /// <summary>
        /// Lets a caller hold the mutex across several calls; nested calls re-enter it, and
        /// EndUpdate must follow on the same thread.
        /// </summary>
        internal void BeginUpdate()
        {
            updateSemaphore.WaitOne();
        }

        /// <summary>
        /// ReleaseMutex throws ApplicationException when the calling thread does not own the mutex,
        /// so this pairs with BeginUpdate on one thread.
        /// </summary>
        internal void EndUpdate()
        {
            updateSemaphore.ReleaseMutex();
        }

        /// <summary>
        /// Assigns a patient and note to an admission in the database. With onlyActive false the
        /// call ends after that write, with no memory change, refresh or event. With true the
        /// active copy is found by Guid and updated, then series and events are refreshed and the
        /// change is raised.
        /// </summary>
        internal void SetPatientForAdmission(PatientAdmission patAdm, Patient aPatient, string admissionNote, bool onlyActive)
        {
            PatientAdmission patAdmOnlyActive = null;

            updateSemaphore.WaitOne();
            try
            {
                // Written before the active lookup, so the database keeps the change even when the
                // exception below is thrown.
                theDBController.SetPatientForAdmission(patAdm.IdentityDB, aPatient, admissionNote);

                if (onlyActive)
                {
                    patAdmOnlyActive = GetActivePatientAdmissionFromUniqueID(patAdm.UniqueID);
                }
                else
                    return;

                if (patAdmOnlyActive == null)
                    throw new ApplicationException("No match found for the given patient admission");

                patAdmOnlyActive.Note = admissionNote;
                // A null patient leaves the admission anonymous, so later series are keyed by its
                // Guid again.
                if (aPatient == null)
                {
                    patAdmOnlyActive.PatientID = "";
                }
                else
                {
                    patAdmOnlyActive.PatientID = aPatient.PatientID;

                    // Adds aPatient only when the backward scan reaches index 0 without an equal
                    // entry. Example: list [A, B] and patient C adds C at ix 0; patient B stops at
                    // ix 1.
                    for (int ix = activePatients.Count - 1; ix >= 0; ix--)
                    {
                        Patient p = activePatients[ix];
                        if (p.Equals(aPatient))
                            break;
                        if (ix == 0)
                        {
                            activePatients.Add(aPatient);
                        }
                    }
                    // The loop above does not run on an empty list, so this covers that case.
                    if (activePatients.Count == 0)
                    {
                        activePatients.Add(aPatient);
                    }
                }
                // Drops a patient this admission held before, when no other active admission names
                // them.
                RemoveUnassignedPatients();
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }

            // Runs after the mutex is released; RefreshSeriesFromDB takes it again itself.
            RefreshSeriesFromDB(new List<PatientAdmission>(new PatientAdmission[] { patAdmOnlyActive }));
            RefreshEventSeriesFromDB(patAdm);
            SendAdmissionChange(aPatient, patAdm);
        }

        /// <summary>
        /// Refuses when the Guid belongs to an active admission; the check is made under the mutex
        /// and the database delete after it is released.
        /// </summary>
        internal void DeleteAdmission(Guid admissionGuid)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (PatientAdmission p in activeAdmissions)
                {
                    if (p.UniqueID.Equals(admissionGuid))
                        throw new ApplicationException("Can not delete an active admission");
                }
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }

            theDBController.DeleteAdmission(admissionGuid);
        }

        /// <summary>
        /// Refuses while an active patient has exactly this ID; otherwise deletes the patient from
        /// the database and drops their admission data files.
        /// </summary>
        internal void DeletePatient(string patientID)
        {
            updateSemaphore.WaitOne();
            Patient p;
            try
            {
                p = GetActivePatientFromId(patientID);
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }

            if (p != null)
            {
                throw new ApplicationException("Deactivate the patient first!");
            }


            theDBController.DeletePatient(patientID);
            // drop patient-admission related files
            BackgroundDataHandler.GetUniqueInstance().DropAdmissionDataFiles(patientID);
        }

        /// <summary>
        /// Renames a patient in the database and in memory. The active Patient object is updated in
        /// place, and each active admission whose PatientID matches, ignoring case, takes the new
        /// ID and raises its change while the mutex is held.
        /// </summary>
        internal void UpdatePatient(string currentPatientID, Patient newPatientInfo)
        {
            if (newPatientInfo == null)
                throw new ApplicationException("newPatientInfo MUST be assigned");

            updateSemaphore.WaitOne();
            try
            {
                theDBController.UpdatePatient(currentPatientID, newPatientInfo);

                Patient p = GetActivePatientFromId(currentPatientID);
                if (p != null)
                {
                    p.PatientID = newPatientInfo.PatientID;
                    p.FirstName = newPatientInfo.FirstName;
                    p.LastName = newPatientInfo.LastName;
                }

                foreach (PatientAdmission patAdm in activeAdmissions)
                {
                    if (patAdm.PatientID.Length > 0 && currentPatientID.ToUpper().Equals(patAdm.PatientID.ToUpper()))
                    {
                        patAdm.PatientID = newPatientInfo.PatientID;
                        SendAdmissionChange(p, patAdm);
                    }

                }
                // Series keyed by the old patient ID no longer match any active admission, so the
                // removal pass drops them together with their recordings.
                RefreshSeriesFromDB(activeAdmissions);

                // drop patient-admission related files
                BackgroundDataHandler.GetUniqueInstance().DropAdmissionDataFiles(currentPatientID);
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Reads straight from the database without the mutex.
        /// </summary>
        internal Patient[] GetAllPatients()
        {
            return DBController.GetUniqueInstance().GetAllPatients();
        }

        /// <summary>
        /// Distinct catheter locations over all series, in first-seen order; the Contains check is
        /// case-sensitive.
        /// </summary>
        internal string[] GetActiveCatheterLocations()
        {
            updateSemaphore.WaitOne();
            try
            {
                List<string> catLoc = new List<string>();
                foreach (Series ser in theSeries)
                {
                    if (!catLoc.Contains(ser.CatheterLocation))
                    {
                        catLoc.Add(ser.CatheterLocation);
                    }
                }

                return catLoc.ToArray();
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// As above, limited to series whose identifier equals the given string.
        /// </summary>
        internal string[] GetActiveCatheterLocations(string pi)
        {
            updateSemaphore.WaitOne();
            try
            {
                List<string> catLoc = new List<string>();
                foreach (Series ser in theSeries)
                {
                    if (ser.thePatientIdentifier.Equals(pi))
                    {
                        if (!catLoc.Contains(ser.CatheterLocation))
                        {
                            catLoc.Add(ser.CatheterLocation);
                        }
                    }
                }
                return catLoc.ToArray();
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Distinct analyte codes over all series, in first-seen order.
        /// </summary>
        internal string[] GetActiveAnalyteCodes()
        {
            updateSemaphore.WaitOne();
            try
            {
                List<string> analyteCodes = new List<string>();
                foreach (Series ser in theSeries)
                {
                    if (!analyteCodes.Contains(ser.AnalyteCode))
                    {
                        analyteCodes.Add(ser.AnalyteCode);
                    }
                }

                return analyteCodes.ToArray();
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Matches the analyte code exactly, the catheter location ignoring case and the identifier
        /// by Equals; the series found is sorted before being returned. Returns the live series or
        /// null.
        /// </summary>
        internal Series GetSeries(PatientIdentifier patientIdentifier, string catheterLocation, string analyteCode)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (Series ser in theSeries)
                {
                    if (ser.AnalyteCode.Equals(analyteCode)
                        && ser.CatheterLocation.ToUpper().Equals(catheterLocation.ToUpper())
                        && ser.thePatientIdentifier.Equals(patientIdentifier))
                    {
                        ser.Sort();
                        return ser;
                    }
                }
                return null;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Never returns null: when the identifier has no event series, an empty one is created and
        /// registered.
        /// </summary>
        internal EventSeries GetEventSeries(PatientIdentifier patientIdentifier)
        {
            updateSemaphore.WaitOne();
            try
            {
                foreach (EventSeries es in theEventSeries)
                {
                    if (es.thePatientIdentifier.Equals(patientIdentifier))
                    {
                        return es;
                    }
                }

                EventSeries ret = new EventSeries();
                ret.thePatientIdentifier = patientIdentifier;
                this.theEventSeries.Add(ret);
                return ret;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Writes every event of the patient into one UTF-8 text; forceXMLFormatted selects
        /// AppendEventXML over the protocol's own AppendEvent. Without a server nothing is
        /// appended. Looking up the event series creates an empty one when the patient has none.
        /// </summary>
        internal string BuildEventList(Patient pat, bool forceXMLFormatted)
        {
            StringWriterWithEncoding sw = new StringWriterWithEncoding(Encoding.UTF8);

            EventSeries es = GetEventSeries(new PatientIdentifier(pat.PatientID));

            for (int ix = 0; ix < es.theEventPoints.Count; ix++)
            {
                EventPoint ep = (EventPoint)es.theEventPoints[ix];

                if (theDataServerTcp != null)
                {
                    if (forceXMLFormatted)
                    {
                        theDataServerTcp.AppendEventXML(sw, pat, ep.Time, ep.EventText);
                    }
                    else
                    {
                        theDataServerTcp.AppendEvent(sw, pat, ep.Time, ep.EventText);
                    }
                }
            }
            return sw.ToString();
        }

        /// <summary>
        /// Stores an event under the first active admission whose PatientID equals the identifier
        /// and adds it to that patient's event series when one exists. The event is raised with a
        /// null patient and only when such an admission was found.
        /// </summary>
        internal void AddEvent(PatientIdentifier patIdent, DateTime timestamp, string text)
        {
            updateSemaphore.WaitOne();
            try
            {
                PatientAdmission patAdm = null;
                // ActivePatientAdmissions re-enters the mutex already held here.
                foreach (PatientAdmission pa in ActivePatientAdmissions)
                {
                    if (patIdent.Equals(pa.PatientID))
                    {
                        DBController.GetUniqueInstance().AddEvent(pa.IdentityDB, timestamp, text);
                        patAdm = pa;
                        break;
                    }
                }

                // Only an existing event series gets the point; unlike GetEventSeries, none is
                // created here.
                foreach (EventSeries es in theEventSeries)
                {
                    if (es.thePatientIdentifier.Equals(patIdent))
                    {
                        es.BeginLock();
                        es.theEventPoints.Add(new EventPoint(timestamp, text));
                        es.Sort();
                        es.EndLock();
                        break;
                    }
                }

                if (OnSendEvent != null && patAdm != null)
                {
                    OnSendEvent(null, patAdm, timestamp, text);
                }
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Like AddEvent: the event is changed in the database only when an active admission has
        /// this patient ID, and sent only in that case. The remote side finds the event by its
        /// time and old text.
        /// </summary>
        internal void ModifyEvent(PatientIdentifier patIdent, DateTime timestamp, string text, DateTime newTimestamp, string newText)
        {
            updateSemaphore.WaitOne();
            try
            {
                PatientAdmission patAdm = null;
                foreach (PatientAdmission pa in ActivePatientAdmissions)
                {
                    if (patIdent.Equals(pa.PatientID))
                    {
                        DBController.GetUniqueInstance().ModifyEvent(pa.IdentityDB, timestamp, text, newTimestamp, newText);
                        patAdm = pa;
                        break;
                    }
                }

                foreach (EventSeries es in theEventSeries)
                {
                    if (es.thePatientIdentifier.Equals(patIdent))
                    {
                        es.BeginLock();
                        // The old point is found by IndexOf on an EventPoint built from the old
                        // time and text; when none matches, nothing changes and the series is not
                        // re-sorted.
                        int ix = es.theEventPoints.IndexOf(new EventPoint(timestamp, text));
                        if (ix >= 0)
                        {
                            es.theEventPoints[ix] = new EventPoint(newTimestamp, newText);
                            es.Sort();
                        }
                        es.EndLock();
                        break;
                    }
                }

                if (OnSendEventModify != null && patAdm != null)
                {
                    OnSendEventModify(null, patAdm, timestamp, text, newText);
                }
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Like AddEvent. Returns false when no active admission has this patient ID or the
        /// database holds no such event.
        /// </summary>
        internal bool DeleteEvent(PatientIdentifier patIdent, DateTime timestamp, string text)
        {
            updateSemaphore.WaitOne();
            try
            {
                bool deleted = false;
                PatientAdmission patAdm = null;
                foreach (PatientAdmission pa in ActivePatientAdmissions)
                {
                    if (patIdent.Equals(pa.PatientID))
                    {
                        deleted = DBController.GetUniqueInstance().DeleteEvent(pa.IdentityDB, timestamp, text);
                        patAdm = pa;
                        break;
                    }
                }

                foreach (EventSeries es in theEventSeries)
                {
                    if (es.thePatientIdentifier.Equals(patIdent))
                    {
                        es.BeginLock();
                        // The in-memory point is removed whatever the database returned.
                        es.theEventPoints.Remove(new EventPoint(timestamp, text));
                        es.EndLock();
                        break;
                    }
                }

                if (OnSendEventDelete != null && patAdm != null)
                {
                    OnSendEventDelete(null, patAdm, timestamp, text);
                }
                // Reflects only the database result; false also when no active admission matched.
                return deleted;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns the cached recording for this admission, analyte and catheter location (the
        /// location compared ignoring case), or creates one starting now, stores it in the database
        /// and caches it. A closed admission throws. Its series is created later, when
        /// AddMDMeasurement gets a point for it.
        /// </summary>
        internal Recording GetRecording(PatientAdmission patAdmission, string catheterLocation, string analyteCode)
        {
            updateSemaphore.WaitOne();
            try
            {
                if (patAdmission.Closed)
                    throw new ApplicationException("Can not analyze for this closed admission");

                foreach (Recording r in theRecordings)
                {
                    if (r.AdmissionCodeDB.Equals(patAdmission.IdentityDB) && r.AnalyteCode.Equals(analyteCode) && r.CatheterLocation.ToUpper().Equals(catheterLocation.ToUpper()))
                    {
                        return r;
                    }
                }


                Recording newRecording = new Recording();
                newRecording.AnalyteCode = analyteCode;
                newRecording.CatheterLocation = catheterLocation;
                newRecording.StartTime = DateTime.Now;
                newRecording.IdentityDB = theDBController.AddRecording(patAdmission.IdentityDB, analyteCode, catheterLocation, newRecording.StartTime);
                newRecording.AdmissionCodeDB = patAdmission.IdentityDB;

                theRecordings.Add(newRecording);

                return newRecording;
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
        }

        /// <summary>
        /// Plain search of the recording cache without taking the mutex; AddMDMeasurement calls it
        /// while holding the mutex.
        /// </summary>
        private Recording InternalGetRecording(int recordingIdentityDB)
        {
            foreach (Recording r in theRecordings)
            {
                if (r.IdentityDB == recordingIdentityDB)
                {
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// Hands a prepared event message to the server by protocol: an ASTM server gets it as raw
        /// text, an XML server through OnSendAllEvents, and when the server is neither, nothing is
        /// sent.
        /// </summary>
        internal void SendEventsToRemote(Patient pat, PatientAdmission patAdm, string totalMessage)
        {
            lock (this)
            {
                if (theDataServerTcp is DataServerASTM)
                {
                    if (OnSendTextToRemote != null)
                    {
                        OnSendTextToRemote(totalMessage);
                    }
                }
                else if (theDataServerTcp is DataServerXML)
                {
                    if (OnSendAllEvents != null)
                    {
                        OnSendAllEvents(pat, patAdm, totalMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards one line only while the server is an XML server; no lock(this) is taken here.
        /// </summary>
        internal void SendStringToRemote(string line)
        {
            if (theDataServerTcp is DataServerXML)
            {
                if (OnSendTextToRemote != null)
                {
                    OnSendTextToRemote(line);
                }
            }
        }


        /// <summary>
        /// Every sample result goes through here. It is stored in the database with its curve, added
        /// to the series of its recording when the recording's admission is active, and then sent.
        /// The concentration comes in the analyte's storage unit (analyteUnit); the series holds it
        /// in the presentation unit, as RefreshSeriesFromDB loads it.
        /// </summary>
        internal void AddMDMeasurement(int recordingIdentityDB, Calibration theCalibration, string analyteCode, string analyteUnit,
            DateTime measurementTime, DateTime injectionTime, uint attempt, string vialID, int vialNr, string operatorIdentity,
            double concentration, SampleStatusCode measurementStatus, uint waterValue, uint offset,
            double A, double B, double C, double D, uint[] points, uint[] times)
        {
            // The database write comes first and happens even when the recording is not cached or
            // its admission is not active.
            theDBController.AddMDMeasurement(recordingIdentityDB, theCalibration, measurementTime, injectionTime, attempt, vialID, concentration,
                measurementStatus, waterValue, offset, A, B, C, D, points, times);

            Patient pat = null;
            PatientAdmission patAdm = null;
            Recording rec = null;
            updateSemaphore.WaitOne();
            try
            {
                // A recording missing from the cache leaves patAdm null, so no series is updated
                // and nothing is sent.
                rec = InternalGetRecording(recordingIdentityDB);
                if (rec != null)
                {
                    // Only a recording whose admission is still active reaches the series and the
                    // remote server.
                    patAdm = GetActivePatientAdmissionFromIdentityDB(rec.AdmissionCodeDB);
                }
                if (patAdm != null)
                {
                    // pat stays null for an admission without a patient; the event is still raised
                    // with it.
                    foreach (Patient p in activePatients)
                    {
                        if (p.PatientID.Equals(patAdm.PatientID))
                        {
                            pat = p;
                            break;
                        }
                    }
                    // Raw status -1 is left out of the series, as when loading from the database.
                    if ((int)measurementStatus != -1)
                    {
                        ConcreteSeries cs = GetSeriesCreateIfNeeded(CreatePatientIdentifier(patAdm), rec.CatheterLocation, rec.AnalyteCode);
                        cs.BeginLock();
                        try
                        {
                            // Same scaling as RefreshSeriesFromDB, so live and reloaded points
                            // agree; the point is stored with the label "mM" and the recording ID,
                            // which the removal pass uses.
                            double conversionFactor = Unit.Convert(cs.theAnalyte.StorageUnit, cs.theAnalyte.PresentationUnit, cs.theAnalyte);
                            cs.theXYPoints.Add(new XYPointMD(measurementTime, conversionFactor * concentration, "mM", attempt, measurementStatus, recordingIdentityDB, vialID));
                            cs.Sort();
                        }
                        finally
                        {
                            cs.EndLock();
                        }
                    }
                }
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }

            // Raised after the mutex is released, with the unscaled concentration together with
            // analyteUnit and the presentation unit name.
            lock (this)
            {
                if (OnSendMDMeasurement != null && patAdm != null)
                {
                    OnSendMDMeasurement(pat, patAdm, analyteCode, analyteUnit, Analyte.GetAnalyteFromCode(analyteCode).PresentationUnit.Name, rec.CatheterLocation,
                        measurementTime, attempt, false, vialID, vialNr, operatorIdentity, concentration, measurementStatus, waterValue, offset, points);
                }
            }
        }


        /// <summary>
        /// Always stores the control result in the database; sending happens only when a handler is
        /// hooked.
        /// </summary>
        internal void AddControlSample(int calibrationDbId, uint rackType, uint rackIndividualCode, DateTime rackExpireDate, string analyte, string concentrationUnit,
            DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt,
            SampleStatusCode measurementStatus, double A, double B, double C, double D, uint[] points, uint[] times)
        {
            DBController.GetUniqueInstance().AddControlSample(calibrationDbId, analyte, controlSampleTime, concentration, waterLevel, offset, attempt, measurementStatus, A, B, C, D, points, times);

            lock (this)
            {
                if (OnSendControlSample != null)
                {
                    string microVialLabel = "";
                    // A failing Encode is swallowed and the label stays empty, so the send still
                    // goes ahead.
                    try
                    {
                        DateTime rackLotExpireDate;
                        RackCodeConverter.Encode(rackType, rackExpireDate, rackIndividualCode, out microVialLabel, out rackLotExpireDate);
                    }
                    catch { }
                    OnSendControlSample(microVialLabel, analyte, concentrationUnit, Analyte.GetAnalyteFromCode(analyte).PresentationUnit.Name, controlSampleTime, operatorIdentity, concentration, waterLevel, offset, attempt, measurementStatus, null);
                }
            }
        }


        /// <summary>
        /// Always stored in the database; sent only when ASTMQC is set and a handler is hooked.
        /// </summary>
        internal void AddAutoControlSample(int calibrationDbId, string analyte, string concentrationUnit,
            DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt,
            SampleStatusCode measurementStatus, double A, double B, double C, double D, uint[] points, uint[] times, CalibratorType theCalibratorType, AutoControlResultEnum autoControlResult, string LotNumber)
        {
            DBController.GetUniqueInstance().AddAutoControlSample(calibrationDbId, analyte, controlSampleTime, concentration, waterLevel, offset, attempt, measurementStatus, A, B, C, D, points, times, theCalibratorType.Code, autoControlResult);

            if (this.ASTMQC)
            {
                lock (this)
                {
                    if (OnSendAutoControlSample != null)
                    {
                        OnSendAutoControlSample(analyte, concentrationUnit, Analyte.GetAnalyteFromCode(analyte).PresentationUnit.Name, controlSampleTime, operatorIdentity, concentration, waterLevel, offset, attempt, measurementStatus, null, theCalibratorType, autoControlResult, LotNumber);
                    }
                }
            }
        }


        /// <summary>
        /// No database write here; the calibration is only sent, and only when ASTMQC is set and a
        /// handler is hooked.
        /// </summary>
        internal void AddCalibration(string analyte, string displayUnit, DateTime calibrationTime, string operatorIdentity, double calibrationFactor, bool valid, string linearityInterval, CalibrationOutcome calibrationOutcome, string LotNumber)
        {
            if (this.ASTMQC)
            {
                lock (this)
                {
                    if (OnSendCalibration != null)
                    {
                        OnSendCalibration(analyte, displayUnit, calibrationTime, operatorIdentity, calibrationFactor, valid, linearityInterval, calibrationOutcome, LotNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Read by RefreshSeriesFromDB and EndPatientAdmission to widen loading and encoding to all
        /// admissions of a patient.
        /// </summary>
        internal bool IncludeAllAdmissionsForPatient = true;

        /// <summary>
        /// Null while no remote client is set; replaced only by SetRemoteClient.
        /// </summary>
        private MILEDEX.CoreLibrary.IDataServerTCP theDataServerTcp;

        /// <summary>
        /// Defaults to false; gates the auto-control and calibration sends.
        /// </summary>
        internal bool ASTMQC;

        /// <summary>
        /// Re-entrant per thread and released only by the owning thread.
        /// </summary>
        private Mutex updateSemaphore = new Mutex();
        /// <summary>
        /// One ConcreteSeries per patient identifier, catheter location and analyte code.
        /// </summary>
        private List<ConcreteSeries> theSeries = new List<ConcreteSeries>();
        private List<EventSeries> theEventSeries = new List<EventSeries>();
        /// <summary>
        /// Recording cache keyed by IdentityDB; RefreshSeriesFromDB skips cached recordings and
        /// removes them when their series goes.
        /// </summary>
        private List<Recording> theRecordings = new List<Recording>();
        /// <summary>
        /// Guarded by lock on itself; GetRatio does not read it.
        /// </summary>
        List<RatioCalculation> theRatioCalculations = new List<RatioCalculation>();

        /// <summary>
        /// Reads an admission from the database and makes it active unless an equal one already is,
        /// adds its patient when it has one, refreshes every active admission's series and raises
        /// the change after the mutex is released.
        /// </summary>
        internal void LoadAdmission(int admissionDBCode)
        {
            PatientAdmission pa = null;
            Patient pat = null;


            updateSemaphore.WaitOne();
            try
            {
                pa = theDBController.GetAdmission(admissionDBCode);
                if (!activeAdmissions.Contains(pa))
                {
                    activeAdmissions.Add(pa);
                }
                if (pa.PatientID.Length > 0)
                {
                    pat = theDBController.GetPatient(pa.PatientID);

                    // Same backward add-if-absent scan as in SetPatientForAdmission, with the
                    // empty-list case handled below.
                    for (int ix = activePatients.Count - 1; ix >= 0; ix--)
                    {
                        Patient p = activePatients[ix];
                        if (pat.Equals(p))
                            break;
                        if (ix == 0)
                        {
                            activePatients.Add(pat);
                        }
                    }
                    if (activePatients.Count == 0)
                    {
                        activePatients.Add(pat);
                    }
                }
                RefreshSeriesFromDB(activeAdmissions);
            }
            finally
            {
                updateSemaphore.ReleaseMutex();
            }
            SendAdmissionChange(pat, pa);
        }


        /// <summary>
        /// Stores a new display unit for an analyte and rescales the loaded series of that analyte
        /// in memory. The database stays open for the whole update and is closed in finally. With
        /// reload set, the series are then refreshed from the database.
        /// </summary>
        internal void SetDisplayUnitForAnalyte(string analyteCode, string newUnit, bool reload)
        {
            theDBController.OpenDatabase();
            try
            {
                Analyte a = Analyte.GetAnalyteFromCode(analyteCode);

                theDBController.UpdateDisplayUnitForAnalyte(analyteCode, newUnit);

                theDBController.RefreshUnits();
                theDBController.RefreshAnalytes();

                if (a != null)
                {
                    // The factor converts from the analyte's presentation unit to newUnit; each
                    // matching series is rescaled by it and its analyte takes the new unit.
                    double factor = Unit.Convert(a.PresentationUnit.Name, newUnit, a.Code);

                    foreach (ConcreteSeries cs in this.theSeries)
                    {
                        if (cs.AnalyteCode.Equals(analyteCode))
                        {
                            cs.UpdateDisplayUnit(newUnit, factor);
                            cs.theAnalyte.PresentationUnit = Unit.GetUnitFromName(newUnit);
                        }
                    }
                }
            }
            finally
            {
                theDBController.CloseDatabase();
            }

            if (reload)
            {
                RefreshSeriesFromDB(activeAdmissions);
            }
        }

        /// <summary>
        /// Refreshes the series of all active admissions.
        /// </summary>
        internal void ReloadSeriesFromDB()
        {
            RefreshSeriesFromDB(activeAdmissions);
        }

        /// <summary>
        /// Rebuilds the event series list with one entry per patient in the database, without
        /// taking the mutex; admissions without a patient get no entry.
        /// </summary>
        internal void ReloadEventSeriesFromDB()
        {
            if (theEventSeries != null)
                theEventSeries.Clear();

            Patient[] patients = theDBController.GetAllPatients();
            foreach (Patient p in patients)
            {
                EventSeries es = theDBController.GetEvents(p.PatientID);
                theEventSeries.Add(es);
            }
        }

        /// <summary>
        /// Replaces each event series matching the admission's identifier with a fresh read from
        /// the database, or appends one when none matches; the identifier is the PatientID when
        /// set, otherwise the UniqueID, but the read always uses PatientID.
        /// </summary>
        internal void RefreshEventSeriesFromDB(PatientAdmission patAdm)
        {
            PatientIdentifier ident = string.IsNullOrEmpty(patAdm.PatientID) ? new PatientIdentifier(patAdm.UniqueID) : new PatientIdentifier(patAdm.PatientID);

            bool inUpdate = false;
            for (int ix = 0; ix < theEventSeries.Count; ix++)
            {
                if (ident.Equals(theEventSeries[ix].thePatientIdentifier))
                {
                    theEventSeries[ix] = theDBController.GetEvents(patAdm.PatientID);
                    inUpdate = true;
                }
            }
            if (!inUpdate)
            {
                theEventSeries.Add(theDBController.GetEvents(patAdm.PatientID));
            }
        }
    }

}
