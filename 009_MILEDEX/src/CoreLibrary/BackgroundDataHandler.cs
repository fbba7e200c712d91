/*
 * Writes patient admission data as XML files onto removable media in the background, and deletes
 * leftover temporary files. EncodePatient builds an XmlCodec, adds it to activeThreads and queues
 * its Run on the thread pool. Run waits on the caller's mutex, builds each admission's XML in
 * memory, optionally passes it to a callback, and writes it to the path from GetFileName under a
 * per-file lock. Run and DoCleanup both lock the single instance, so cleanup and the per-admission
 * file writing do not run at the same time. When Run finishes, the codec removes itself from
 * activeThreads, which is what the synchronous EncodePatient polls for.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MILEDEX.Data;
using MILEDEX.SeriesBase;
using System.Xml;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MILEDEX.ViewLibrary;
using MILEDEX.DeviceProxies;
using Microsoft.Win32;

namespace MILEDEX.CoreLibrary
{
    class BackgroundDataHandler : PatientXMLDataHandler
    {
        private static BackgroundDataHandler uniqueInstance;

        /// <summary>
        /// Folder on internal storage that DoCleanup scans. Run creates it if it is missing, and
        /// GetFileName uses it as the root when temporary is true.
        /// </summary>
        private const String PATIENT_DATA_FILE_PATH_TEMP = "\\NAND Store\\MCU\\Data";
        public const string XML_HIDDEN_SUBSTORE = "XML-files";
        /// <summary>
        /// Final files go under the removable media root plus this folder name.
        /// </summary>
        private const String PATIENT_DATA_FILE_PATH_FINAL_ADDENDUM = "Data";
        private const string TEMP_FILE_EXT = ".tmp";
        private const string FINAL_FILE_EXT = ".xml";
        /// <summary>
        /// Folder name used when a patient ID is empty after invalid characters are removed.
        /// </summary>
        private const string INVALID_OR_MISSING_PATIENT_ID_FOLDER_NAME = "Other";

        /// <summary>
        /// Builds either a bare "{guid}{ext}" name or "{root}\{guid}{ext}" with a path. For
        /// example, with temporary=false, includePath=true and includePatientDir=true, the root
        /// becomes removable root + "Data" + patient folder. It also gets "XML-files" when hiding
        /// applies, and the result ends in ".xml". With temporary=true the root is the internal
        /// folder and the extension is ".tmp".
        /// </summary>
        private static String GetFileName(Guid theGuid, string patientID, bool includePath, bool temporary, bool includePatientDir)
        {
            string schemaPattern = includePath ? "{0}\\{1}{2}" : "{1}{2}";
            string root;
            if (temporary)
            {
                root = PATIENT_DATA_FILE_PATH_TEMP;
            }
            else
            {
                root = Path.Combine(_removableMediaRoot, PATIENT_DATA_FILE_PATH_FINAL_ADDENDUM);
            }
            if (includePatientDir)
            {
                    root = Path.Combine(root, GetPatientIDFolder(patientID));
                    // The hidden substore is added only for final files, only when
                    // DataStructureHidden is set, and only when the media root is neither of the
                    // two roots compared here.
                    if (!_removableMediaRoot.Equals("\\SDMEM\\") && !_removableMediaRoot.Equals("\\Hard Disk\\") && !temporary && DataStructureHidden)
                    {
                        root = Path.Combine(root, XML_HIDDEN_SUBSTORE);
                    }
            }
            return string.Format(schemaPattern, root, theGuid.ToString(), temporary ? TEMP_FILE_EXT : FINAL_FILE_EXT);
        }
        /// <summary>
        /// Returns only "{guid}.xml" with no directory. The patient ID is ignored because
        /// includePatientDir is false.
        /// </summary>
        public static String GetFileName(Guid theGuid)
        {
            string patientID = "";
            return BackgroundDataHandler.GetFileName(theGuid, patientID, false, false, false);
        }
        public static String RemoveInvalidFileNameChars(string theFileNameWithOptionallyInvalidChars)
        {
            int pos;
            // Removes one offending character per pass and restarts the search from the beginning.
            // The loop ends when IndexOfAny finds none.
            while ((pos = theFileNameWithOptionallyInvalidChars.IndexOfAny(Path.InvalidPathChars)) >= 0)
            {
                theFileNameWithOptionallyInvalidChars = theFileNameWithOptionallyInvalidChars.Remove(pos, 1);
            }
            return theFileNameWithOptionallyInvalidChars;
        }
        /// <summary>
        /// A null patientID throws inside RemoveInvalidFileNameChars. Run only calls this path for
        /// non-empty IDs. If every character is removed, "Other" is used instead.
        /// </summary>
        public static String GetPatientIDFolder(string patientID)
        {
            string sanitized = RemoveInvalidFileNameChars(patientID);
            if (sanitized.Length > 0)
            {
                return sanitized;
            }
            else
            {
                return INVALID_OR_MISSING_PATIENT_ID_FOLDER_NAME;
            }
        }

        /// <summary>
        /// Encoders that have been queued but whose Run has not yet reported completion. It is
        /// guarded by its own lock, because pool threads remove entries.
        /// </summary>
        List<XmlCodec> activeThreads = new List<XmlCodec>();

        /// <summary>
        /// Deleting the temporary files here means any .tmp files left in the internal folder are
        /// gone by the time the instance is first handed out.
        /// </summary>
        private BackgroundDataHandler()
            : base()
        {
            this.Cleanup();
        }

        /// <summary>
        /// Creates the single instance on the first call and returns the same object afterwards.
        /// </summary>
        public static BackgroundDataHandler GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new BackgroundDataHandler();
            }
            return uniqueInstance;
        }

        /// <summary>
        /// Uses one flag both for appending the hidden substore and for hiding a newly created
        /// folder.
        /// </summary>
        public static string CheckXMLHiddenDirectory(string aFinalDir, bool addXMLHiddenDir) // ACMA-2807
        {
            return CheckXMLHiddenDirectory(aFinalDir, addXMLHiddenDir, addXMLHiddenDir);
        }
        /// <summary>
        /// Appends "XML-files" only when DataStructureHidden and addXMLHiddenDir are both true,
        /// then creates the folder if it does not exist. The returned path is the one checked or
        /// created, including any appended substore.
        /// </summary>
        public static string CheckXMLHiddenDirectory(string aFinalDir, bool addXMLHiddenDir, bool makeHidden)
        {
            if (PatientXMLDataHandler.DataStructureHidden)
            {
                if (addXMLHiddenDir)
                {
                    aFinalDir = Path.Combine(aFinalDir, XML_HIDDEN_SUBSTORE);
                }
            }
            if (!Directory.Exists(aFinalDir))
            {
                try
                {
                    Directory.CreateDirectory(aFinalDir);

                    // Only a folder created by this call is marked hidden; an existing folder
                    // keeps its attributes.
                    if (PatientXMLDataHandler.DataStructureHidden)
                {
                    if (makeHidden)
                    {
                        DirectoryInfo finalDirInfo = new DirectoryInfo(aFinalDir);
                        finalDirInfo.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }
                }


                }
                catch (Exception exc)
                {
                    // A creation failure is only reported in a message box. The path is still
                    // returned, and callers continue with it.
                    MessageBox.Show(String.Format("Error = {0}",
                                    exc.Message.ToString()),
                                  string.Format("Access error on {0}", _removableMediaRoot),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button1);
				}
                
            }
            return aFinalDir;
        }

        /// <summary>
        /// Deletes only the .tmp files, because DateTime.MinValue makes DoCleanup stop before the
        /// .xml pass.
        /// </summary>
        public void Cleanup()
        {
            DoCleanup(DateTime.MinValue);
        }

        /// <summary>
        /// Also deletes .xml files in the internal folder whose creation time is earlier than
        /// limitForOldFile.
        /// </summary>
        public void Cleanup(DateTime limitForOldFile)
        {
            DoCleanup(limitForOldFile);
        }

        private void DoCleanup(DateTime limitForOldFile)
        {
            lock (this)
            {
                // With no internal folder there is nothing to clean, so both passes are skipped.
                if (!Directory.Exists(PATIENT_DATA_FILE_PATH_TEMP))
                {
                    return;
                }

                // Every .tmp file is deleted regardless of age. Each delete is wrapped in the file
                // lock, and the finally releases it even if File.Delete throws; the exception then
                // ends the loop.
                string[] files = Directory.GetFiles(PATIENT_DATA_FILE_PATH_TEMP, "*.tmp");
                foreach (string fileName in files)
                {
                    RequestLockOnFile(fileName);
                    try
                    {
                        File.Delete(fileName);
                    }
                    finally
                    {
                        ReleaseLockOnFile(fileName);
                    }
                }

                // DateTime.MinValue acts as "no age limit given", so old .xml files are kept.
                if (limitForOldFile == DateTime.MinValue)
                {
                    return;
                }

                files = Directory.GetFiles(PATIENT_DATA_FILE_PATH_TEMP, "*.xml");
                foreach (string fileName in files)
                {
                    RequestLockOnFile(fileName);
                    try
                    {
                        // For example, with a limit of now minus one day, a file created two days
                        // ago is deleted and one created an hour ago stays.
                        if (File.GetCreationTime(fileName) < limitForOldFile)
                        {
                            File.Delete(fileName);
                        }
                    }
                    finally
                    {
                        ReleaseLockOnFile(fileName);
                    }
                }
            }
        }

        private delegate void XmlCoderReadyDelegate(XmlCodec sender);

        /// <summary>
        /// Called from the end of XmlCodec.Run on the pool thread. Removing the codec here is what
        /// ends the synchronous wait in EncodePatient.
        /// </summary>
        private void XmlCodecThreadEnded(XmlCodec sender)
        {
            lock (activeThreads)
            {
                activeThreads.Remove(sender);
            }
        }

        /// <summary>
        /// Encodes without a document callback. When synchronous is true the caller blocks until
        /// the queued Run has reported completion; otherwise it returns right after queuing.
        /// </summary>
        public void EncodePatient(List<PatientAdmission> theAdmissions, Patient aPatient, List<Recording> theRecordings, List<ConcreteSeries> theConcreteSeries, String machineSerialNo, bool synchronous, Mutex updateSemaphore)
        {
            XmlCodec xmlCodec = new XmlCodec(theAdmissions, aPatient, theRecordings, theConcreteSeries, machineSerialNo, XmlCodecThreadEnded, updateSemaphore, null);
            // The encoder is added to the list before it is queued, so it cannot finish and remove
            // itself before the add. The add takes the same lock as the removal.
            lock (activeThreads)
            {
                activeThreads.Add(xmlCodec);
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(xmlCodec.Run));
            if (synchronous)
            {
                // Polls every 100 ms. The lock is held only for the Contains check, so
                // XmlCodecThreadEnded can get in between polls.
                while (true)
                {
                    Thread.Sleep(100);
                    lock (activeThreads)
                    {
                        if (!activeThreads.Contains(xmlCodec))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always asynchronous. Each admission that produced measurements is also handed to
        /// OnSendMDDocument as an XmlDocument, if the callback is not null.
        /// </summary>
        public void EncodePatient(List<PatientAdmission> theAdmissions, Patient aPatient, List<Recording> theRecordings, List<ConcreteSeries> theConcreteSeries, String machineSerialNo, Mutex updateSemaphore, SendMDDocumentDelegate OnSendMDDocument)
        {
            XmlCodec xmlCodec = new XmlCodec(theAdmissions, aPatient, theRecordings, theConcreteSeries, machineSerialNo, XmlCodecThreadEnded, updateSemaphore, OnSendMDDocument);
            lock (activeThreads)
            {
                activeThreads.Add(xmlCodec);
            }
            // No wait follows; completion is only visible through the codec leaving activeThreads.
            ThreadPool.QueueUserWorkItem(new WaitCallback(xmlCodec.Run));
        }


        /// <summary>
        /// Holds one batch of admissions with the recordings and series needed to write them, and
        /// runs on a thread-pool thread. Its fields are set once in the constructor and then only
        /// read by Run; the one exception is admissionDroppedFlag.
        /// </summary>
        private class XmlCodec
        {
            List<PatientAdmission> _patientAdmissions;
            Patient _patient;
            List<Recording> _recordings;
            List<ConcreteSeries> _concreteSeries;
            String _serialNo;
            XmlCoderReadyDelegate _xmlCoderReady;
            Mutex _updateSemaphore;
            SendMDDocumentDelegate OnSendMDDocument;

            /// <summary>
            /// Once set, Run stops before the next admission it would write.
            /// </summary>
            bool admissionDroppedFlag = false;

            public XmlCodec(List<PatientAdmission> theAdmissions, Patient aPatient, List<Recording> theRecordings, List<ConcreteSeries> theConcreteSeries, String machineSerialNo, XmlCoderReadyDelegate anXmlCoderReadyDelegate, Mutex updateSemaphore, SendMDDocumentDelegate aOnSendMDDocument)
            {
                this._patientAdmissions = theAdmissions;
                this._patient = aPatient;
                this._recordings = theRecordings;
                this._concreteSeries = theConcreteSeries;
                this._serialNo = machineSerialNo;
                this._xmlCoderReady = anXmlCoderReadyDelegate;
                this._updateSemaphore = updateSemaphore;
                this.OnSendMDDocument = aOnSendMDDocument;
            }

            /// <summary>
            /// Returns the first series whose analyte code, catheter location and patient
            /// identifier all equal the ones given, or null if none match.
            /// </summary>
            private ConcreteSeries GetSeries(string patientId, Recording rec)
            {
                foreach (ConcreteSeries theSeries in _concreteSeries)
                {
                    if (theSeries.AnalyteCode.Equals(rec.AnalyteCode) && theSeries.CatheterLocation.Equals(rec.CatheterLocation) && theSeries.thePatientIdentifier.Equals(patientId))
                    {
                        return theSeries;
                    }
                }
                return null;
            }

            /// <summary>
            /// Writes one admission document into theWriter. It returns true only if at least one
            /// Measurement element was written, so an admission with recordings but no matching
            /// points returns false and Run writes no file for it.
            /// </summary>
            private bool CreateXmlFile(XmlTextWriter theWriter, PatientAdmission _patientAdmission)
            {
                bool writtenData = false;
                theWriter.Formatting = Formatting.Indented;
                try
                {
                    theWriter.WriteStartDocument();
                    theWriter.WriteStartElement("Iscus", XML_MILEDEX_NAMESPACE_ISCUS_FLEX);
                    theWriter.WriteAttributeString("version", FILE_VERSION_1_0);
                    theWriter.WriteStartElement("Admission");
                    theWriter.WriteAttributeString("final", _patientAdmission.Closed ? "Yes" : "No");
                    // For Unknown the dataHasBeenReduced attribute is left out entirely.
                    switch (_patientAdmission.DataReduction)
                    {
                        case PatientAdmission.DataReductionState.Unknown:
                            break;
                        case PatientAdmission.DataReductionState.Off:
                            theWriter.WriteAttributeString("dataHasBeenReduced", "No");
                            break;
                        case PatientAdmission.DataReductionState.On:
                            theWriter.WriteAttributeString("dataHasBeenReduced", "Yes");
                            break;
                    }
                    theWriter.WriteElementString("UniqueID", XmlConvert.ToString(_patientAdmission.UniqueID));
                    string theMachine;
                    // A null or empty CreatedByMachine falls back to the serial number passed to
                    // EncodePatient.
                    if (_patientAdmission.CreatedByMachine != null && _patientAdmission.CreatedByMachine.Length > 0)
                    {
                        theMachine = _patientAdmission.CreatedByMachine;
                    }
                    else
                    {
                        theMachine = _serialNo;
                    }
                    theWriter.WriteElementString("Machine", theMachine);
                    theWriter.WriteElementString("AdmissionDate", XmlConvert.ToString(_patientAdmission.AdmissionDate, XmlDateTimeSerializationMode.Local));
                    // The end date is written only for closed admissions, matching the "final"
                    // attribute above.
                    if (_patientAdmission.Closed)
                    {
                        theWriter.WriteElementString("AdmissionEndDate", XmlConvert.ToString(_patientAdmission.AdmissionEndDate, XmlDateTimeSerializationMode.Local));
                    }
                    theWriter.WriteElementString("AdmissionNote", _patientAdmission.Note);
                    // The Patient element is omitted when no patient object was given.
                    if (_patient != null)
                    {
                        theWriter.WriteStartElement("Patient");
                        theWriter.WriteElementString("PatientID", _patient.PatientID);
                        theWriter.WriteElementString("FirstName", _patient.FirstName);
                        theWriter.WriteElementString("LastName", _patient.LastName);
                        theWriter.WriteEndElement();
                    }
                    foreach (Recording theRecording in _recordings)
                    {
                        // Only recordings that belong to this admission's database identity are
                        // written.
                        if (theRecording.AdmissionCodeDB.Equals(_patientAdmission.IdentityDB))
                        {
                            // When _patient is null the admission's own patient ID is used.
                            ConcreteSeries theSeries = GetSeries(_patient != null ? _patient.PatientID : _patientAdmission.PatientID, theRecording);
                            // A recording is skipped when it has no series or the series has no
                            // points. A written Recording element can still end up with no
                            // Measurement children if none of the series' points carry this
                            // recording's identity.
                            if (theSeries != null && theSeries.theXYPoints.Count > 0)
                            {
                                theWriter.WriteStartElement("Recording");
                                theWriter.WriteAttributeString("Unit", theSeries.DisplayUnit);
                                theWriter.WriteElementString("CatheterLocation", theRecording.CatheterLocation);
                                theWriter.WriteElementString("AnalyteCode", theRecording.AnalyteCode);
                                theWriter.WriteElementString("Start", XmlConvert.ToString(theRecording.StartTime, XmlDateTimeSerializationMode.Local));
                                foreach (XYPointMD thePoint in theSeries.theXYPoints)
                                {
                                    // A series can hold points of several recordings, so each
                                    // point is matched against this recording's identity.
                                    if (thePoint.RecordingIdentityDB == theRecording.IdentityDB)
                                    {
                                        writtenData = true;
                                        theWriter.WriteStartElement("Measurement");
                                        theWriter.WriteElementString("TimeStamp", XmlConvert.ToString(thePoint.Time, XmlDateTimeSerializationMode.Local));
                                        theWriter.WriteElementString("Concentration", XmlConvert.ToString(thePoint.Concentration));
                                        theWriter.WriteElementString("AttemptNo", XmlConvert.ToString(thePoint.AttemptNo));
                                        theWriter.WriteElementString("Hidden", XmlConvert.ToString(thePoint.Hidden));
                                        // VialID is written only when it is non-empty.
                                        if (thePoint.VialID != null && thePoint.VialID.Length > 0)
                                        {
                                            theWriter.WriteElementString("VialID", thePoint.VialID);
                                        }
                                        // NEW 1.2.3.485: enum changed from just [undefined,belowReportableRange,aboveReportableRange,outsideReportableRange]
                                        switch (thePoint.SampleStatus)
                                        {
                                            case SampleStatusCode.undefined:
                                                theWriter.WriteElementString("Status", "undefined");
                                                break;
                                            case SampleStatusCode.under_detection_limit:
                                                theWriter.WriteElementString("Status", "under detection limit");
                                                break;
                                            case SampleStatusCode.above_linearity_limit:
                                                theWriter.WriteElementString("Status", "above linearity interval");
                                                break;
                                            case SampleStatusCode.measurement_failed:
                                                theWriter.WriteElementString("Status", "failed");
                                                break;
                                            case SampleStatusCode.below_reportable_range:
                                                theWriter.WriteElementString("Status", "below reportable range");
                                                break;
                                            case SampleStatusCode.above_reportable_range:
                                                theWriter.WriteElementString("Status", "above reportable range");
                                                break;
                                            case SampleStatusCode.outside_reportable_range:
                                                theWriter.WriteElementString("Status", "outside reportable range");
                                                break;
                                        }
                                        theWriter.WriteEndElement();
                                    }
                                }
                                theWriter.WriteEndElement();
                            }
                        }
                    }
                    theWriter.WriteEndElement();// </Admission>
                    theWriter.WriteEndElement(); // </Iscus>
                    theWriter.WriteEndDocument();
                }
                finally
                {
                    // Flushing in finally makes all buffered output reach the underlying stream,
                    // even when writing throws, before Run reads that stream.
                    theWriter.Flush();
                }
                return writtenData;
            }

            /// <summary>
            /// Holds the caller's mutex for the whole batch, so encoders sharing that mutex write
            /// one after another. An exception from any admission ends the loop, and the finally
            /// block below still runs.
            /// </summary>
            public void Run(object state)
            {
                // The mutex is released in the finally on this same thread, as Mutex.ReleaseMutex
                // requires.
                this._updateSemaphore.WaitOne();
                try
                {
                    try
                    {
                        if (!Directory.Exists(PATIENT_DATA_FILE_PATH_TEMP))
                        {
                            Directory.CreateDirectory(PATIENT_DATA_FILE_PATH_TEMP);
                        }
                        // The final "Data" folder is created only when the removable media root
                        // exists.
                        if (Directory.Exists(_removableMediaRoot))
                        {
                            string dirName;
                            dirName = Path.Combine(_removableMediaRoot, PATIENT_DATA_FILE_PATH_FINAL_ADDENDUM);
                            if (!Directory.Exists(dirName))
                            {
                                Directory.CreateDirectory(dirName);
                            }
                        }

                        foreach (PatientAdmission _patientAdmission in this._patientAdmissions)
                        {
                            // Admissions with a null or empty patient ID are skipped without
                            // output.
                            if (_patientAdmission.PatientID != null && _patientAdmission.PatientID.Length > 0)
                            {
                                string fileName = BackgroundDataHandler.GetFileName(_patientAdmission.UniqueID, _patientAdmission.PatientID, true, false, true);
                                // This is the same object DoCleanup locks, so cleanup cannot run
                                // between the dropped-flag check and the file write.
                                lock (BackgroundDataHandler.uniqueInstance)
                                {
                                    if (admissionDroppedFlag)
                                    {
                                        // Returning here still runs the finally, which reports
                                        // completion and releases the mutex.
                                        return;
                                    }
                                    using (MemoryStream memStream = new MemoryStream())
                                    {
                                        using (XmlTextWriter theWriter = new XmlTextWriter(memStream, System.Text.Encoding.UTF8))
                                        {
                                            // The XML is built fully in memory first, so the file
                                            // on the card is written in one step after the lock is
                                            // taken.
                                            if (CreateXmlFile(theWriter, _patientAdmission))
                                            {
                                                if (OnSendMDDocument != null)
                                                {
                                                    System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                                                    // The writer leaves the stream at its end, and Load
                                                    // reads from the current position, so the position
                                                    // must be reset or the document would be empty.
                                                    memStream.Position = 0;
                                                    xmlDocument.Load(memStream);
                                                    OnSendMDDocument(xmlDocument);
                                                }
                                                if (Directory.Exists(_removableMediaRoot))
                                                {
                                                    // **** THE FOLLOWING SECTION IS A CRITICAL SECTION****
                                                    // Only one thread in the system at any given time is supposed to access the memory card. It doesn't
                                                    // matter if multiple threads try to create the same folder at the same time, only one will succeed.
                                                    // The other will throw a well defined exception. But: Lots of different things happen on the memory card.
                                                    // E.g. ReCnD merges memory cards while its background process copies completed recordings from the 
                                                    // internal disk to the memory card. There is a risk for deadlock with these two processes (memory card
                                                    // denied for one and the file denied for the other). Therefore:
                                                    RequestLockOnFile(fileName);
                                                    try
                                                    {

                                                        if (File.Exists(fileName))
                                                        {
                                                            // An existing file is kept, and this admission
                                                            // skipped, unless data reduction is explicitly Off.
                                                            // This applies to both Unknown and On. The finally
                                                            // still releases the file lock on continue.
                                                            if (_patientAdmission.DataReduction != PatientAdmission.DataReductionState.Off)
                                                            {
                                                                continue;
                                                            }
                                                            // File.OpenWrite does not truncate, so deleting
                                                            // first keeps the tail of a longer old file out of
                                                            // the new one.
                                                            File.Delete(fileName);
                                                        }
                                                        if (Directory.Exists(_removableMediaRoot))
                                                        {
                                                            string finalDir = Path.GetDirectoryName(fileName);
                                                            // The path from GetFileName already contains any
                                                            // "XML-files" part, so no substore is appended here.
                                                            // A folder created here is marked hidden unless the
                                                            // root is one of the two compared ones.
                                                            CheckXMLHiddenDirectory(finalDir, false, !_removableMediaRoot.Equals("\\SDMEM\\") && !_removableMediaRoot.Equals("\\Hard Disk\\")); // ACMA-2807
                                                            using (FileStream fileStream = File.OpenWrite(fileName))
                                                            {
                                                                // MemoryStream.WriteTo copies the whole buffer
                                                                // regardless of Position, so the earlier Load does
                                                                // not affect what is written.
                                                                memStream.WriteTo(fileStream);
                                                                fileStream.Flush();
                                                            }
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        ReleaseLockOnFile(fileName);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Reporting completion before releasing the mutex removes the codec from
                    // activeThreads.
                    _xmlCoderReady(this);
                    this._updateSemaphore.ReleaseMutex();
                }
            }

            /// <summary>
            /// Sets the drop flag only if this batch contains the given admission. The flag stops
            /// Run before its next admission, not partway through one that is already being
            /// written.
            /// </summary>
            public void DropAdmissionDataFile(Guid admission)
            {
                foreach (PatientAdmission localAdmission in this._patientAdmissions)
                {
                    if (localAdmission.UniqueID.Equals(admission))
                    {
                        admissionDroppedFlag = true;
                        return;
                    }
                }
            }
        }

        public void DropAdmissionDataFiles(String patientID)
        {
        }
    }
}
