/*
 * Moves patient admissions and patient event lists between the local database and XML files on
 * removable media or a network share. The save methods choose a per-patient folder and take a file
 * lock through PatientXMLDataHandler. The admission save then passes a fresh XmlTextWriter to a
 * routine that pulls admissions, patient details, recordings and measurements from the
 * DBController and writes them under a versioned Iscus root element. The read methods first count
 * the file's lines for progress reporting, then stream the file with an XmlTextReader through a
 * flag-driven loop. That loop builds objects as start tags arrive and stores them in the database
 * when end tags close them or when a later child element first needs them. The admission writer
 * and both readers open the database before their loops and close it in a finally block, and every
 * file lock is released in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;

using MILEDEX;
using MILEDEX.Data;
using MILEDEX.SeriesBase;
using MILEDEX.CoreLibrary;
using MILEDEX.Common;
using MILEDEX.DeviceProxies;
using MILEDEX.Chemistry;

namespace MILEDEX.CoreLibrary
{
    /// <summary>
    /// Implements the reading and writing to and from Removable Media (RM) Shall read
    /// the XML data and update the database. For writing it shall read from the database
    /// and make a file that will be written to the RM.
    /// </summary>
    internal class RemovableMediaHandler: PatientXMLDataHandler
    {
        /// <summary>Delegate for updating the progress bar when reading files</summary>
        internal RemovableMediaProgressDelegate OnRemovableMediaProgress; 

        /// <summary>
        /// Saves the specific PatientAdmission to the removable media (SD/Hard disk)
        /// </summary>
        /// <param name="patientAdmissions">List of PatientAdmissions to be saved in XML format</param>
        /// <param name="theWriter">where to write</param>
        /// <returns>Returns true if succeeded.</returns>
        protected bool DoSavePatientAdmissionsToRM(PatientAdmission[] patientAdmissions, XmlTextWriter theWriter) 
        {   
            // The database is opened only after the root element has been started, and it is
            // closed in the inner finally, so it is closed even when an admission fails to
            // serialise; the outer catch then turns that failure into a false return.
            DBController theDBController = DBController.GetUniqueInstance();
            // With indented output each element sits on its own line, so line-based progress
            // during a later import advances roughly once per element.
            theWriter.Formatting = Formatting.Indented;
            string theMachineSerialNo;
            Patient theRelatedPatient;
            List<Recording> theRelatedRecordings;
            List<XYPointMD> theMeasurements;
            string theCatheterLocation;
            string theAnalyte;
            
            // The unit strings and factor are recomputed for each recording because each recording
            // may carry a different analyte code; theValue holds one converted concentration at a
            // time.
            string fromUnit;
            string toUnit;
            double factor;
            double theValue;

            try {
                theWriter.WriteStartDocument();
                theWriter.WriteStartElement(XML_TAG_Iscus, // <Iscus Version="1.0" xmlns="...">
                    XML_MILEDEX_NAMESPACE_ISCUS_FLEX);
                // Both read routines throw ApplicationException when the Version attribute on this
                // root element is anything other than "1.0".
                theWriter.WriteAttributeString(XML_TAG_VERSION, "1.0");

                theDBController.OpenDatabase();
              
                try { 
                    // Each admission becomes one Admission element. SavePatientAdmissionsToRM
                    // always passes a one-element array, so its files hold a single admission, but
                    // this loop accepts any number.
                    foreach (PatientAdmission theAdmission in patientAdmissions) 
                    {
                     // Start with Admission
                        theWriter.WriteStartElement(XML_TAG_Admission);     // <Admission>
                        // Final is "Yes" exactly when the admission is closed. On import only
                        // admissions reported as final get past the skip flag and receive an end
                        // date.
                        theWriter.WriteAttributeString(XML_TAG_Admission_Final, // Attribute:  Final
                            theAdmission.Closed ? "Yes" : "No");    
                        // Only the On and Off states write the attribute; any other DataReduction
                        // value leaves it out of the Admission element altogether.
                        switch(theAdmission.DataReduction)                      // Attribute:  dataReduced
                        {
                        case PatientAdmission.DataReductionState.On:
                            theWriter.WriteAttributeString(XML_TAG_Admission_DataHasBeenReduced, "Yes");
                            break;
                        case PatientAdmission.DataReductionState.Off:
                            theWriter.WriteAttributeString(XML_TAG_Admission_DataHasBeenReduced, "No");
                            break;
                        }

                        // This GUID is what the importer looks up with GetAdmission, so it decides
                        // whether a re-imported admission is treated as already present.
                        theWriter.WriteElementString(XML_TAG_UniqueID,          // <UniqueID>
                            XmlConvert.ToString(theAdmission.UniqueID));

                        // A null or empty CreatedByMachine falls back to this machine's serial
                        // number, so the Machine element always names some machine.
                        if (theAdmission.CreatedByMachine != null && theAdmission.CreatedByMachine.Length > 0)
                        {                                
                            theMachineSerialNo = theAdmission.CreatedByMachine;
                        }
                        else 
                        {
                            theMachineSerialNo = Machine.GetUniqueInstance().SerialNo;
                        }

                        theWriter.WriteElementString(XML_TAG_Machine,           // <Machine or root if old>
                            theMachineSerialNo);                                // ie where the Patient was created

                        theWriter.WriteElementString(XML_TAG_AdmissionDate,     // <AdmissionDate>
                            XmlConvert.ToString(theAdmission.AdmissionDate, 
                            XMLCONVERT_TOSTRING_DATE_FORMAT));

                        // EndDate is written only for closed admissions; on import it overwrites
                        // the DateTime.Now placeholder that a Final="Yes" admission receives.
                        if (theAdmission.Closed)
                        {
                            theWriter.WriteElementString(XML_TAG_AdmissionEndDate,   // <EndDate>
                                XmlConvert.ToString(theAdmission.AdmissionEndDate,
                                XMLCONVERT_TOSTRING_DATE_FORMAT));
                        }

                        theWriter.WriteElementString(XML_TAG_AdmissionNote,     // <Note>  Some text...
                            theAdmission.Note);

                        // then Patient if present, ie not private
                        theRelatedPatient = theDBController.GetPatient(theAdmission.PatientID);
                        // When GetPatient returns null the Patient block is omitted entirely, and
                        // the importer then stores the admission without a patient if its
                        // PatientID is empty.
                        if (theRelatedPatient != null)
                        {
                            // Keep this block ahead of the recordings: the importer copies
                            // PatientID onto the admission while reading it, and it stores the
                            // admission when the first Recording starts.
                            theWriter.WriteStartElement(XML_TAG_Patient);       // <Patient><PatientID>XXX</PatientID><FirstName>...</FirstName><LastName>...</LastName></Patient>
                            //          <PatientID>XXX</PatientID>
                            theWriter.WriteElementString(XML_TAG_PatientID,     // <PatientID>  
                                theRelatedPatient.PatientID);
                            //          <FirstName>XXX</FirstName>
                            theWriter.WriteElementString(XML_TAG_FirstName,     // <FirstName>
                                theRelatedPatient.FirstName);
                            //          <LastName>XXX</LastName>
                            theWriter.WriteElementString(XML_TAG_LastName,      // <LastName>
                                theRelatedPatient.LastName);
                            theWriter.WriteEndElement();                        // </Patient>
                        }
                    
                        // then Recordings
                        theRelatedRecordings = theDBController.GetRecordings(theAdmission.IdentityDB);
                        // Recordings are fetched by the admission's database identity, not by its
                        // GUID.
                        foreach (Recording theRecording in theRelatedRecordings)
                        {
                            theMeasurements = theDBController.GetMDMeasurements(theRecording.IdentityDB);
                            if (theMeasurements.Count>0)                       // No point in saving something whitout data.                              
                            {
                                // Values are stored in the analyte's storage unit and exported in
                                // its presentation unit. The factor is applied as stored times
                                // factor, so with a factor of 2 a stored 3.0 is written as 6.0.
                                // The Unit attribute records toUnit so the importer can convert
                                // back to the storage unit.
                                fromUnit = Analyte.GetAnalyteFromCode(theRecording.AnalyteCode).StorageUnit.Name;
                                toUnit = Analyte.GetAnalyteFromCode(theRecording.AnalyteCode).PresentationUnit.Name;
                                factor = Unit.Convert(fromUnit, toUnit, theRecording.AnalyteCode);
                                theValue = 1;

                                theWriter.WriteStartElement(XML_TAG_Recording); // <Recording>
                                theWriter.WriteAttributeString(XML_TAG_Unit,    // Attribute:  Unit
                                    toUnit);
                                theCatheterLocation = theRecording.CatheterLocation;
                                theWriter.WriteElementString(XML_TAG_CatheterLocation,  // <CatheterLocation>XX</CatheterLocation>
                                    theCatheterLocation);
                                // AnalyteCode must come before the measurements, because the
                                // importer computes its conversion factor when it reads this
                                // element and multiplies every later Concentration by it.
                                theAnalyte = theRecording.AnalyteCode;
                                theWriter.WriteElementString(XML_TAG_AnalyteCode,       // <AnalyteCode>XX</AnalyteCode>
                                    theAnalyte);
                                theWriter.WriteElementString(XML_TAG_Start,             // <StartTime>
                                    XmlConvert.ToString(theRecording.StartTime, 
                                        XMLCONVERT_TOSTRING_DATE_FORMAT));
               
                                // Each point is cast to XYPoint for Concentration, AttemptNo,
                                // Hidden and SampleStatus, while Time and VialID are read from the
                                // XYPointMD directly.
                                foreach (XYPointMD theAbstractPoint in theMeasurements)   
                                {
                                    theWriter.WriteStartElement(XML_TAG_Measurement);   // <Measurement>
                                    theWriter.WriteElementString(XML_TAG_TimeStamp,     // <timeStamp>
                                        XmlConvert.ToString(theAbstractPoint.Time, 
                                            XMLCONVERT_TOSTRING_DATE_FORMAT));
                                    // For example, a stored 4.5 with a factor of 1 (storage and
                                    // presentation unit alike) is written as 4.5.
                                    theValue = ((XYPoint)theAbstractPoint).Concentration * factor;
                                    
                                    theWriter.WriteElementString(XML_TAG_Concentration,  // <concentration## unit="mmol/l[kPa]">
                                        XmlConvert.ToString(theValue));
                                    theWriter.WriteElementString(XML_TAG_AttemptNo,     // <attemptNo>
                                        XmlConvert.ToString(((XYPoint)theAbstractPoint).AttemptNo));
                                    theWriter.WriteElementString(XML_TAG_Hidden,        // <hidden>
                                        XmlConvert.ToString(((XYPoint)theAbstractPoint).Hidden));
                                    // VialID is optional. When it is null or empty no element is
                                    // written, and the importer leaves VialID as a new XYPointMD
                                    // has it.
                                    if (theAbstractPoint.VialID!=null&&theAbstractPoint.VialID.Length>0)
                                    {
                                        theWriter.WriteElementString(XML_TAG_VialID,    // <vialID>
                                            theAbstractPoint.VialID);
                                    }
                                    // Seven status codes produce a Status element. measurement_OK
                                    // and any other value write none, and on import the
                                    // measurement then keeps the SampleStatus a new XYPointMD
                                    // starts with.
                                    switch ((int)(((XYPoint)theAbstractPoint).SampleStatus))
                                    {
                                        case (int)SampleStatusCode.undefined:             
                                            theWriter.WriteElementString(XML_TAG_Status,
                                               SAMPLE_STATUS_CODE_undefined);
                                            break;
                                        case (int)SampleStatusCode.under_detection_limit:              
                                            theWriter.WriteElementString(XML_TAG_Status,
                                               SAMPLE_STATUS_CODE_under_detection_limit);
                                            break;
                                        case (int)SampleStatusCode.above_linearity_limit:              
                                            theWriter.WriteElementString(XML_TAG_Status,
                                              SAMPLE_STATUS_CODE_above_linearity_limit);
                                            break;
                                        case (int)SampleStatusCode.measurement_failed:              
                                            theWriter.WriteElementString(XML_TAG_Status,
                                               SAMPLE_STATUS_CODE_measurement_failed);
                                            break;
                                        case (int)SampleStatusCode.below_reportable_range:              
                                            theWriter.WriteElementString(XML_TAG_Status,
                                               SAMPLE_STATUS_CODE_below_reportable_range);
                                            break;
                                        case (int)SampleStatusCode.above_reportable_range:              
                                            theWriter.WriteElementString(XML_TAG_Status,
                                               SAMPLE_STATUS_CODE_above_reportable_range);
                                            break;
                                        case (int)SampleStatusCode.outside_reportable_range:              
                                            theWriter.WriteElementString(XML_TAG_Status,
                                              SAMPLE_STATUS_CODE_outside_reportable_range);
                                            break;
                                    }
                                    theWriter.WriteEndElement();                    // </Measurement>
                                }
                                theWriter.WriteEndElement();                        // </Recording>
                            }
                        }      
                        // An admission whose recordings all lack measurements is still written
                        // with its header and Patient block. The importer never stores such an
                        // admission, because it saves an admission only when its first Recording
                        // starts.
                        theWriter.WriteEndElement();                                // </Admission>
                    }
                }
                finally {
                    // The database is closed before the root is ended, since writing the closing
                    // tags needs no database access.
                    theDBController.CloseDatabase();
                }
                theWriter.WriteEndElement();                                        // </Iscus-flex>
                theWriter.WriteEndDocument();                                       // End

                // True means the whole document including end tags was written. The flush and
                // close in the finally block run afterwards; their failures show a dialog but do
                // not change the returned value.
                return true;
            } catch (Exception) {
                // Any exception from the database calls or the writer becomes false, and
                // SavePatientAdmissionsToRM then retries once with a new writer.
                return false;
            } finally {
                // Flush and Close each have their own catch, so a failed flush still lets Close
                // run. Neither failure escapes this method; both are reported through FormYesNo.
                try {
                    try {
                        theWriter.Flush();
                    } catch {
                        FormYesNo.InvokeShowDialog("Unable to Flush the Writer");
                    }
                }
                finally {
                    try {
                        theWriter.Close();                                              
                    } catch {
                        FormYesNo.InvokeShowDialog("Unable to access Removable media");
                        //Cannot access removable media at this point.
                    }
                }
            }
        }                                                         

        /// <summary>
        /// Reads the PatientAdmissions and stores/updates them to database
        /// </summary>
        /// <param name="theReader">where to read</param>
        /// <param name="noOfLines">number of lines in file</param>
        protected void DoReadPatientAdmissionsFromRM(XmlTextReader theReader, int noOfLines) {   // Presumes that the reader has just opened the document
            // Streams the file once, building a PatientAdmission, Patient, Recording and XYPointMD
            // as their start tags arrive. The patient is stored at </Patient>, the admission when
            // its first Recording starts, each recording at its first Measurement, and each
            // measurement at </Measurement>. The outer finally closes the reader even when opening
            // the database fails.
            try {
                // With whitespace handling off, the indentation between elements produces no
                // nodes, so the loop only meets elements, text and end tags.
                theReader.WhitespaceHandling = WhitespaceHandling.None;
                DBController theDBController = DBController.GetUniqueInstance();
                theDBController.OpenDatabase();

                try {
                    Patient thePatient = null;
                    bool patientSaved = false;
                    PatientAdmission theAdmission = null;
                    bool admissionSaved = false;
                    Recording theRecording = null;
                    string theRecordingUnit = DEFAULT_UNIT;
                    double theRecordingUnitFactor = 1;
                    bool theRecordingSaved = false;
                    XYPointMD theMeasurement = null;
                    bool theMeasurementSaved = false;
                    // This is a skip flag. While it is true, start tags are ignored and end tags
                    // other than Admission are skipped, so nothing from the current admission
                    // reaches the database.
                    bool admissionAlreadyAdded = false;  
                    int lineNumber = 0;
                    // int.MinValue can never equal a LineNumber, so the first line that qualifies
                    // always reports progress.
                    int procentLineNumber = int.MinValue;
                    int step = (noOfLines / 100) + 1;

                    while (theReader.Read()) {
                        lineNumber = theReader.LineNumber;

                        // Several nodes can share one line, such as an element and its text, so
                        // procentLineNumber stops the same line from reporting twice. The total
                        // passed is noOfLines + 1.
                        if (lineNumber % step == 0 && OnRemovableMediaProgress != null && procentLineNumber!=lineNumber)
                        {
                            procentLineNumber = lineNumber;
                            OnRemovableMediaProgress(lineNumber, noOfLines + 1 );
                        }
                
                        if (theReader.NodeType == XmlNodeType.Element) {            
                            if (!admissionAlreadyAdded) {               
                                switch (theReader.Name) {
                                    case XML_TAG_Admission:
                                        // The previous admission's objects were cleared at its
                                        // </Admission>, so each Admission element starts from a
                                        // new object.
                                        theAdmission = new PatientAdmission();
                                        bool isFinal;
                                        PatientAdmission.DataReductionState theDataReductionState;
                                        CheckFinalAndDataReduced(theReader, out isFinal, out theDataReductionState);
                                        if (isFinal) {
                                            // This DateTime.Now value is only a placeholder; an
                                            // EndDate element later in the same admission replaces
                                            // it.
                                            theAdmission.AdmissionEndDate = DateTime.Now; // A good guess to set this to DataImport..
                                        }
                                        theAdmission.DataReduction = theDataReductionState;
                                        // When the flag is set here, the UniqueID element that
                                        // follows is skipped too, so no database lookup is made
                                        // for that admission.
                                        admissionAlreadyAdded = !theAdmission.Closed;  // Only final admissions are read
                                        admissionSaved = false;
                                        break;
                                    case XML_TAG_UniqueID:
                                        theAdmission.UniqueID = XmlConvert.ToGuid(ReadNext(theReader));             // Read and save
                                        // If the database already holds an admission with this
                                        // GUID, everything up to </Admission> is skipped,
                                        // including the Patient block that follows in the written
                                        // layout. Importing the same file twice therefore adds
                                        // nothing the second time.
                                        admissionAlreadyAdded = (theDBController.GetAdmission(theAdmission.UniqueID) != null);    // Has this admission already been added?
                                        break;
                                    case XML_TAG_Machine:
                                        // The originating machine is kept separately;
                                        // AddPatientAdmission below receives both this value and
                                        // the local machine's serial number.
                                        theAdmission.CreatedByMachine = ReadNext(theReader);    // Read and save
                                        break;
                                    case XML_TAG_AdmissionDate:
                                        theAdmission.AdmissionDate = XmlConvert.ToDateTime(ReadNext(theReader),		// Read and save
                                            XMLCONVERT_TOSTRING_DATE_FORMAT);
                                        break;
                                    case XML_TAG_AdmissionEndDate:
                                        theAdmission.AdmissionEndDate = XmlConvert.ToDateTime(ReadNext(theReader),	// Read and save
                                            XMLCONVERT_TOSTRING_DATE_FORMAT);
                                        break;
                                    case XML_TAG_AdmissionNote:
                                        theAdmission.Note = ReadNext(theReader);                                    // Read and save
                                        break;
                                    case XML_TAG_Patient:                                           // Read patient data
                                        // Each Patient element starts a new object, and
                                        // patientSaved is reset so the patient is stored once at
                                        // its end tag.
                                        thePatient = new Patient();     
                                        patientSaved = false;
                                        break;
                                    case XML_TAG_PatientID:
                                        thePatient.PatientID = ReadNext(theReader);                 // Read and save
                                        // The admission takes its patient ID from the Patient
                                        // block. Patient must therefore come before Recording,
                                        // because the admission is stored with
                                        // theAdmission.PatientID.
                                        theAdmission.PatientID = thePatient.PatientID;
                                        break;
                                    case XML_TAG_FirstName:
                                        thePatient.FirstName = ReadNext(theReader);                 // Read and save
                                        break;
                                    case XML_TAG_LastName:
                                        thePatient.LastName = ReadNext(theReader);                  // Read and save
                                        break;
                                    case XML_TAG_Recording:                                         // Load and save recording data
                                        if (!admissionSaved) {
                                            // In the written layout every header element precedes
                                            // Recording, so the admission is complete at this
                                            // point and is stored now. An admission without any
                                            // Recording element is never stored. The returned
                                            // IdentityDB is what AddRecording and SetAdmissionNote
                                            // need.
                                            theAdmission.IdentityDB = theDBController.AddPatientAdmission(
                                                Machine.GetUniqueInstance().SerialNo,		
                                                theAdmission.PatientID.Length > 0 ? theAdmission.PatientID : null,   // No Patient block: no patient
                                                theAdmission.AdmissionDate,
                                                theAdmission.UniqueID,
                                                theAdmission.CreatedByMachine);
                                            // The end date is stored with a separate update keyed
                                            // by the GUID, because AddPatientAdmission does not
                                            // receive it.
                                            if (theAdmission.Closed) {
                                                theDBController.UpdateAdmissionEndDate(theAdmission.UniqueID, theAdmission.AdmissionEndDate);
                                            }
                                            admissionSaved = true;
                                            // The note is stored only after the admission exists,
                                            // using the IdentityDB just assigned.
                                            theDBController.SetAdmissionNote(theAdmission.IdentityDB,theAdmission.Note); 
                                        }
                                        theRecording = new Recording();
                                        theRecordingSaved = false;
                                        // MoveToAttribute places the reader on the Unit attribute
                                        // if it is present, and ReadAttributeValue then walks its
                                        // value nodes, keeping the last non-entity-reference
                                        // value. If the attribute is absent the loop body never
                                        // runs, and DEFAULT_UNIT, restored at every </Recording>,
                                        // stays in force.
                                        theReader.MoveToAttribute(XML_TAG_Unit);
                                                         // Read and save
                                        while (theReader.ReadAttributeValue()) {
                                            if (theReader.NodeType != XmlNodeType.EntityReference) {
                                                theRecordingUnit = theReader.Value;
                                            }
                                        }
                                        break;
                                    case XML_TAG_CatheterLocation:
                                        // CatheterLocation, AnalyteCode and StartTime are ignored
                                        // outside a Recording, where theRecording is null.
                                        if (theRecording != null) {
                                            theRecording.CatheterLocation = ReadNext(theReader);        // Read and save
                                        }
                                        break;
                                    case XML_TAG_AnalyteCode:
                                        if (theRecording != null) {
                                            theRecording.AnalyteCode = ReadNext(theReader);             // Read and save
                                            Analyte analyte = Analyte.GetAnalyteFromCode(theRecording.AnalyteCode);
                                            // The factor converts from the file's unit to the
                                            // analyte's storage unit. Concentrations read later
                                            // are multiplied by it, and a Concentration met before
                                            // any AnalyteCode in a recording is multiplied by the
                                            // starting factor of 1.
                                            theRecordingUnitFactor = Unit.Convert(Unit.GetUnitFromName(theRecordingUnit),
                                                analyte.StorageUnit, analyte);
                                        }
                                        break;
                                    case XML_TAG_Start:
                                        if (theRecording != null) {
                                            theRecording.StartTime = XmlConvert.ToDateTime(ReadNext(theReader),	    // Read and save
                                            XMLCONVERT_TOSTRING_DATE_FORMAT);
                                        }
                                        break;
                                    case XML_TAG_Measurement:                                    // Load and save measurement data
                                        // The recording is stored at its first Measurement, after
                                        // CatheterLocation, AnalyteCode and StartTime have been
                                        // read. A recording without measurements never reaches the
                                        // database, which matches the exporter, since it skips
                                        // such recordings.
                                        if (!theRecordingSaved) {
                                            string[] CatheterLocations;
                                            CatheterLocations = theDBController.GetCatheterLocations();
                                            // The catheter location is added when the list is
                                            // empty, or when the loop reaches the last entry with
                                            // no case-insensitive match. For example, with
                                            // ["Arm","LEG"] the location "leg" matches at index 1
                                            // and nothing is added, while "neck" reaches index 1
                                            // unmatched and is added.
                                            if (CatheterLocations.Length == 0)
                                                 theDBController.AddCatheterLocation(theRecording.CatheterLocation);
                                            else
                                           {
                                            for (int i = 0; i < CatheterLocations.Length; i++)
                                                {
                                               string cl = CatheterLocations[i];
                                            if (cl.ToUpper().Equals(theRecording.CatheterLocation.ToUpper()))
                                            {
                                                break;
                                            }
                                            else if (i == CatheterLocations.Length - 1)
                                            { theDBController.AddCatheterLocation(theRecording.CatheterLocation); }
                                               }
                                            }
                                            // AddRecording needs the admission's IdentityDB, which
                                            // was assigned when the admission's first Recording
                                            // started.
                                            theRecording.IdentityDB = theDBController.AddRecording(
                                                theAdmission.IdentityDB,
                                                theRecording.AnalyteCode,
                                                theRecording.CatheterLocation,
                                                theRecording.StartTime);
                                            theRecordingSaved = true;
                                        }
                                        // The measurement's fields are filled by the elements that
                                        // follow, and it is stored at </Measurement>.
                                        theMeasurement = new XYPointMD();
                                        theMeasurementSaved = false;
                                        break;
                                    case XML_TAG_TimeStamp:
                                        if (theMeasurement != null) {
                                            theMeasurement.Time = XmlConvert.ToDateTime(ReadNext(theReader),        // Read and save
                                                XMLCONVERT_TOSTRING_DATE_FORMAT);
                                        }
                                        break;
                                    case XML_TAG_Concentration:
                                        if (theMeasurement != null) {
                                            // The conversion is applied while reading, so the
                                            // database always holds storage-unit values. With a
                                            // factor of 1, the text "4.5" is stored as 4.5.
                                            theMeasurement.Concentration = theRecordingUnitFactor * XmlConvert.ToDouble(ReadNext(theReader));
                                        }      // Read and save
                                        break;
                                    case XML_TAG_AttemptNo:
                                        if (theMeasurement != null) {
                                            // A malformed or out-of-range number makes XmlConvert
                                            // throw. The exception leaves this method after the
                                            // database and the reader are closed, and rows stored
                                            // before it remain.
                                            theMeasurement.AttemptNo = XmlConvert.ToUInt32(ReadNext(theReader));    // Read and save
                                        }      
                                        break;
                                    case XML_TAG_Hidden:
                                        if (theMeasurement != null) {
                                            // XmlConvert.ToBoolean accepts "true", "false", "1"
                                            // and "0", which covers what XmlConvert.ToString(bool)
                                            // produced on export.
                                            theMeasurement.Hidden = XmlConvert.ToBoolean(ReadNext(theReader));      // Read and save
                                        }      
                                        break;
                                    case XML_TAG_VialID:
                                        if (theMeasurement != null) {
                                            theMeasurement.VialID = ReadNext(theReader);      // Read and save
                                        }                                                     
                                        break;
                                    case XML_TAG_Status:
                                        if (theMeasurement != null) {
                                            // This switch also accepts measurement_OK, which the
                                            // exporter never writes. An unrecognised string leaves
                                            // SampleStatus unchanged.
                                            string theStatusString = ReadNext(theReader);                           // Read and save
                                            switch (theStatusString) {
                                                case SAMPLE_STATUS_CODE_undefined:
                                                    theMeasurement.SampleStatus = SampleStatusCode.undefined;
                                                    break;
                                                case SAMPLE_STATUS_CODE_measurement_OK:
                                                    theMeasurement.SampleStatus = SampleStatusCode.measurement_OK;
                                                    break;
                                                case SAMPLE_STATUS_CODE_under_detection_limit:
                                                    theMeasurement.SampleStatus = SampleStatusCode.under_detection_limit;
                                                    break;
                                                case SAMPLE_STATUS_CODE_above_linearity_limit:
                                                    theMeasurement.SampleStatus = SampleStatusCode.above_linearity_limit;
                                                    break;
                                                case SAMPLE_STATUS_CODE_measurement_failed:
                                                    theMeasurement.SampleStatus = SampleStatusCode.measurement_failed;
                                                    break;
                                                case SAMPLE_STATUS_CODE_above_reportable_range:
                                                    theMeasurement.SampleStatus = SampleStatusCode.above_reportable_range;
                                                    break;
                                                case SAMPLE_STATUS_CODE_below_reportable_range:
                                                    theMeasurement.SampleStatus = SampleStatusCode.below_reportable_range;
                                                    break;
                                                case SAMPLE_STATUS_CODE_outside_reportable_range:
                                                    theMeasurement.SampleStatus = SampleStatusCode.outside_reportable_range;
                                                    break;
                                            }
                                        }
                                        break;
                                    case XML_TAG_Iscus:
                                        // The root is the first element, so a version mismatch
                                        // aborts the import before anything has been stored. The
                                        // check runs because the skip flag starts out false.
                                        string theVersion = theReader.GetAttribute(XML_TAG_VERSION);
                                        if (!("1.0".Equals(theVersion) ||
                                            theVersion.Equals("1.0"))) {
                                            throw new ApplicationException("Incompatible version");
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        } else if (theReader.NodeType == XmlNodeType.EndElement) {
                            // In skip mode only </Admission> gets through; every other end tag
                            // goes straight to the next node.
                            if (admissionAlreadyAdded) {
                                if (theReader.Name.Equals(XML_TAG_Admission)) {
                                    // After the reset, execution falls into the switch below, so
                                    // </Admission> still clears theAdmission and thePatient.
                                    admissionAlreadyAdded = false;
                                } else {
                                    continue;
                                }
                            }
                            switch (theReader.Name) {
                                case XML_TAG_Patient:                                           // Save patient data to db if exists
                                    // The patient is added or updated at its end tag. This happens
                                    // even if the admission later turns out to have no recordings
                                    // and is never stored.
                                    if (!(patientSaved)) {
                                        theDBController.AddOrUpdatePatient(thePatient);
                                        patientSaved = true;
                                    }
                                    break;
                                case XML_TAG_Admission:                                         // Clean up...
                                    theAdmission = null;
                                    thePatient = null;
                                    break;
                                case XML_TAG_Recording:                                         // Clean up...
                                    // The unit and factor go back to their defaults, so the next
                                    // recording does not inherit this one's conversion.
                                    theRecording = null;
                                    theRecordingUnit = DEFAULT_UNIT;
                                    theRecordingUnitFactor = 1;
                                    break;
                                case XML_TAG_Measurement:                                       // Clean up/save...
                                    if (!(theMeasurementSaved)) {
                                        // The measurement is stored with Time as both time
                                        // arguments and no calibration. Zeros and nulls fill the
                                        // remaining fields, which the file does not carry.
                                        theDBController.AddMDMeasurement(
                                            theRecording.IdentityDB,
                                            null,           // Calibration
                                            theMeasurement.Time,
                                            theMeasurement.Time,
                                            theMeasurement.AttemptNo,
                                            theMeasurement.VialID,
                                            theMeasurement.Concentration,
                                            theMeasurement.SampleStatus, 
                                            0, 0, 0, 0, 0, 0, // db1 = default(something like unknown), db2 = 0, pOne = 0....pFour = 0
                                            null, null);    // beamIntData = null, beamPhaseData = null
                                        theMeasurement.RecordingIdentityDB = theRecording.IdentityDB;
                                        theMeasurementSaved = true;
                                    }
                                    theMeasurement = null;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                finally {
                    // The database is closed even when an exception, such as the version check,
                    // aborts the loop; rows already added stay in the database.
                    theDBController.CloseDatabase();
                }
            }
            finally {
                // The reader is closed here, and the caller also closes the underlying stream.
                theReader.Close();
            }
        } 

        /// <summary>
        /// Reads the Events for a patient
        /// </summary>
        /// <param name="theReader">where to read</param>
        /// <param name="noOfLines">number of lines in file</param>
        protected void DoReadPatientEventsFromRM(XmlTextReader theReader, int noOfLines) {   // Presumes that the reader has just opened the document
            // Reads an Events file. The loop collects Patient fields and one EventPoint per Event
            // element. At each </Event> it adds the event through the machine's data handler,
            // unless the patient already has an equal event or has no admission.
            try {
                theReader.WhitespaceHandling = WhitespaceHandling.None;
                DBController theDBController = DBController.GetUniqueInstance();
                // theMachine provides theDataHandler, through which new events are added.
                Machine theMachine = Machine.GetUniqueInstance();

                theDBController.OpenDatabase();
                try {
                    Patient thePatient = null;
                    bool patientSaved = false;
                    EventPoint theNewEvent = null;
                    bool eventSaved = false;
                    int lineNumber = 0;

                    while (theReader.Read())
                    {
                        lineNumber = theReader.LineNumber;
     
                        if (theReader.NodeType == XmlNodeType.Element)
                        {
                            switch (theReader.Name)
                            {
                                case XML_TAG_Patient:                                       // Read patient data
                                    // In the written layout Patient comes before every Event, so
                                    // thePatient is already set when each </Event> is handled.
                                    thePatient = new Patient();
                                    patientSaved = false;
                                    break;
                                case XML_TAG_PatientID:
                                    thePatient.PatientID = ReadNext(theReader);             // Read and save
                                    break;
                                case XML_TAG_FirstName:
                                    thePatient.FirstName = ReadNext(theReader);             // Read and save
                                    break;
                                case XML_TAG_LastName:
                                    thePatient.LastName = ReadNext(theReader);              // Read and save
                                    break;
                                case XML_TAG_Time:                                     // Load and save Event data
                                    // Time and EventText are applied only inside an Event element;
                                    // outside one they are ignored.
                                    if (theNewEvent != null)
                                    {
                                        theNewEvent.Time = XmlConvert.ToDateTime(ReadNext(theReader),
                                            XMLCONVERT_TOSTRING_DATE_FORMAT);
                                    }
                                    break;
                                
                                case XML_TAG_Iscus:
                                    // The same version check as in the admission import; it aborts
                                    // before any patient or event is stored.
                                    string theVersion = theReader.GetAttribute(XML_TAG_VERSION);
                                    if (!("1.0".Equals(theVersion) ||
                                        theVersion.Equals("1.0")))
                                    {
                                        throw new ApplicationException("Incompatible version");
                                    }
                                    break;
                                case XML_TAG_EventText:
                                    if (theNewEvent != null)
                                    {
                                        theNewEvent.EventText = ReadNext(theReader);        // Read and save
                                    }
                                    break;
                                case XML_TAG_Event:
                                    // Each Event element starts a new EventPoint, and eventSaved
                                    // is reset so that event is handled once at its end tag.
                                    theNewEvent = new EventPoint();
                                    eventSaved = false;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (theReader.NodeType == XmlNodeType.EndElement)
                        {
                            switch ((string)theReader.Name)
                            {
                                case XML_TAG_Patient:                                      // Save patient data to db if exists
                                    if (!(patientSaved))
                                    {
                                        // The patient is added or updated before any of its events
                                        // are compared or added.
                                        theDBController.AddOrUpdatePatient(thePatient);
                                        patientSaved = true;
                                    }
                                    break;
                                case XML_TAG_Event:
                                    EventSeries existingEvents;
                                    bool showNewEvent;
                                    if (!eventSaved)
                                    {
                                        // Every event already stored for this patient ID is
                                        // compared using EventPoint.Equals. If one matches, the
                                        // imported event is not added again, so re-importing the
                                        // same file adds nothing new.
                                        existingEvents = theDBController.GetEvents(thePatient.PatientID);
                                        showNewEvent = true;
                                        foreach (EventPoint existingEvent in existingEvents.theEventPoints)
                                        {
                                            if (existingEvent.Equals(theNewEvent))
                                                showNewEvent = false;
                                        }
                                        if (showNewEvent)
                                        {
                                            // Events are added only for a patient with at least
                                            // one admission; otherwise the event is dropped
                                            // without a message.
                                            PatientAdmission[] theAdmissions = theDBController.GetAdmissionsForPatient(thePatient.PatientID);
                                            if (theAdmissions != null && theAdmissions.Length > 0)           // Only if the patient has an admission
                                            {
                                                // The event goes through theMachine.theDataHandler
                                                // rather than straight to DBController.
                                                theMachine.theDataHandler.AddEvent(new PatientIdentifier(thePatient.PatientID), theNewEvent.Time, theNewEvent.EventText);
                                            }
                                        }
                                        // eventSaved is set even when the event was skipped, so a
                                        // repeated end tag cannot add it later.
                                        eventSaved = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                finally
                {
                    // The database is closed whether the loop finishes or throws.
                    theDBController.CloseDatabase();
                }
            }
            finally
            {
                // The reader is closed here, and the caller also closes its stream.
                theReader.Close();
            }
        }

        /// <summary>
        /// Check if the Root Folder Exists
        /// </summary>
        /// <param name="fullFileName">The path of the Folder to be checked for existence</param>
        /// <returns>Returns True if the Folder to be checked for Existence exists else retruns False.</returns>
        /// This has been Done because, we do not have the information about the SchemeHandler etc., as we are accessing SD Memory somewhere hard coding.
        private bool RootFolderExists(string fullFileName)
        {
            // A path is split on backslashes, so a leading "\" gives an empty first part and "\\"
            // gives two empty parts.
            // Mono's Path.Combine joins with '/' where Windows CE joins with '\': split on both.
            string[] pathContents = fullFileName.Split('\\', '/');
            // For example, "\SDMEM\1234\" splits into "", "SDMEM", "1234", "", and only "\SDMEM"
            // is checked. The name match ignores case, but the existence check uses the casing
            // given.
            if (pathContents.Length > 1 && pathContents[0].Length == 0 
                && pathContents[1].ToUpper().Equals("SDMEM")){
                   return System.IO.Directory.Exists("\\" + pathContents[1]);
            }
            // "Hard Disk" is handled the same way: a path beginning "\Hard Disk\" checks only that
            // top-level folder.
            if (pathContents.Length > 1 && pathContents[0].Length == 0 
                && pathContents[1].ToUpper().Equals("HARD DISK")){
                   return System.IO.Directory.Exists("\\" + pathContents[1]);
            }
            // Two empty leading parts mark a UNC path. For example, "\\srv\share\p\" splits into
            // "", "", "srv", "share", "p", "".
            if (pathContents.Length > 2 && pathContents[0].Length == 0 && pathContents[1].Length == 0)
            {
                string tmp = "";
                // The loop stops before the last two parts. For the example above that is i = 2
                // and 3, giving "srv\share", so the patient folder and the empty trailing part are
                // left out and only the share is checked.
                for (int pathTempCounter = 2; pathTempCounter < pathContents.Length - 2; pathTempCounter++)
                {
                    tmp = System.IO.Path.Combine(tmp, pathContents[pathTempCounter]);
                }
                // Combining with the leading "\\" rebuilds the UNC form, "\\srv\share" in the
                // example.
                tmp = System.IO.Path.Combine(@"\\", tmp);
                return System.IO.Directory.Exists(tmp);
            }
            // Any other form, such as a drive letter or a relative path, yields false, and both
            // save methods then return without writing.
            return false;
        }

        /// <summary>
        /// Calls the implementation/conversion from DB to XML
        /// </summary>
        /// <param name="patientAdmissions">Array of PatientAdmission to save</param>
        /// <param name="folderPath">where to save</param>
        /// <param name="inHiddenFolder">for application hidden folder</param>
        internal void SavePatientAdmissionsToRM(PatientAdmission[] patientAdmissions, 
            string folderPath, bool inHiddenFolder) {               
            // Writes each admission to its own file, named from its UniqueID, inside the patient's
            // folder or an optional hidden subfolder. The file lock is held while writing, and the
            // write is tried at most twice.
            string thePatientIDFolder;
            string theAdmissionFolder;
            PatientAdmission[] theAdmissions;
            int tries;

            foreach (PatientAdmission theAdmission in patientAdmissions) {
                // One XML-file shall contain ONE Admission!
                thePatientIDFolder = Path.Combine(folderPath, BackgroundDataHandler.GetPatientIDFolder(theAdmission.PatientID) + "\\");
                // The trailing backslash leaves an empty last part after splitting, which
                // RootFolderExists relies on to drop the patient folder from a UNC path. A missing
                // root ends the whole method without a message, so later admissions in the array
                // are not saved.
                if (!RootFolderExists(thePatientIDFolder))             // still exists?
                    return;
                // The patient folder is created only when the root exists and the folder itself is
                // absent.
                if (RootFolderExists(thePatientIDFolder) && !Directory.Exists(thePatientIDFolder)) 
                    Directory.CreateDirectory(thePatientIDFolder);      // create patient folder if missing
                // When DataStructureHidden is false, the caller's request for a hidden folder is
                // ignored.
                if (!DataStructureHidden)
                    inHiddenFolder = false;
                if (inHiddenFolder) {
                    // The name returned by BackgroundDataHandler.CheckXMLHiddenDirectory becomes a
                    // subfolder of the patient folder.
                    thePatientIDFolder = Path.Combine(thePatientIDFolder, BackgroundDataHandler.CheckXMLHiddenDirectory(thePatientIDFolder, true));
                }
                // The file name comes from the admission's GUID, so exporting the same admission
                // again overwrites the same file, since XmlTextWriter creates or truncates the
                // file it opens.
                theAdmissionFolder = Path.Combine(thePatientIDFolder, BackgroundDataHandler.GetFileName(theAdmission.UniqueID));
                // The lock is taken before any attempt and released in the finally block,
                // whichever way the attempts end.
                PatientXMLDataHandler.RequestLockOnFile(theAdmissionFolder);
                try {
                    theAdmissions = new PatientAdmission[] { theAdmission };
                    // Two attempts at most. If the first returns false or throws, tries drops to 1
                    // and a new writer is made; a second failure drops it to 0 and shows the
                    // dialog. Success sets it to 0 to leave the loop.
                    tries = 2;                        
                    while (tries > 0) {
                        try {        
                            if (DoSavePatientAdmissionsToRM(theAdmissions,
                                        new XmlTextWriter(theAdmissionFolder, System.Text.Encoding.UTF8))) {
                                tries = 0;
                            } else {
                                tries--;                            // and 2 tries only, file is locked etc.
                                if (tries == 0) {
                                    FormYesNo.InvokeShowDialog("Unknown error when trying to save to Removable media");
                                }
                            }
                        }
                        catch {
                            // Exceptions reaching this catch escaped DoSavePatientAdmissionsToRM's
                            // own catch, for instance the XmlTextWriter constructor failing to
                            // open the file.
                            tries--;
                            if (tries == 0) {
                                FormYesNo.InvokeShowDialog("Unknown error when trying to save to Removable media");
                            }
                                   //not much to do here...
                        }
                    }
                }
                finally {
                    // Releasing in finally keeps the lock from outliving this admission even after
                    // both attempts fail.
                    PatientXMLDataHandler.ReleaseLockOnFile(theAdmissionFolder);
                }
            }
        }

        /// <summary>
        /// Saves the events of a patient to the removable media
        /// </summary>
        /// <param name="eventSeries">Events to save</param>
        /// <param name="folderPath">where to save</param>
        /// <param name="aPatient">Patient to save events for</param>
        /// <param name="inHiddenFolder">for application hidden folder</param>
        internal void SavePatientEventsToRM(EventSeries eventSeries,
            string folderPath, Patient aPatient, bool inHiddenFolder) {
            // Writes the patient's whole event series to a single Events.xml file, laid out as the
            // Iscus root, then Events, then Patient, then one Event per point, which is the layout
            // DoReadPatientEventsFromRM reads. The folder path is built directly from PatientID.
            string thePatientIDFolder;
            thePatientIDFolder = Path.Combine(folderPath, aPatient.PatientID);
            // When the root is missing, the method returns without a message and nothing is
            // written.
            if (!RootFolderExists(thePatientIDFolder))             // still exists?
                return;
            if (RootFolderExists(thePatientIDFolder) && !Directory.Exists(thePatientIDFolder))
                Directory.CreateDirectory(thePatientIDFolder);      // create patient folder if missing

            if (!DataStructureHidden)
                inHiddenFolder = false;
            if (inHiddenFolder) {
                thePatientIDFolder = Path.Combine(thePatientIDFolder, BackgroundDataHandler.CheckXMLHiddenDirectory(thePatientIDFolder, true));
            }
            // The fixed file name means each save replaces the patient's previous events file.
            string eventsFile = Path.Combine(thePatientIDFolder, @"Events.xml");
            PatientXMLDataHandler.RequestLockOnFile(eventsFile);
            try {
                // The constructor is outside the inner try, so if it throws, the exception reaches
                // the caller; the outer finally still releases the lock.
                XmlTextWriter theWriter = new XmlTextWriter(eventsFile, System.Text.Encoding.UTF8);
                theWriter.Formatting = Formatting.Indented;
                try {
                    try {
                        theWriter.WriteStartDocument();
                        theWriter.WriteStartElement(XML_TAG_Iscus, // <Iscus Version="1.0" xmlns="...">
                            XML_MILEDEX_NAMESPACE_ISCUS_FLEX);
                        theWriter.WriteAttributeString(XML_TAG_VERSION, "1.0");

                        theWriter.WriteStartElement(XML_TAG_Events);        // <Events>
                        // Patient is written before the events because the importer uses
                        // thePatient's ID when each </Event> arrives.
                        theWriter.WriteStartElement(XML_TAG_Patient); // <Patient><PatientID>XXX</PatientID><FirstName>...</FirstName><LastName>...</LastName></Patient>
                        //          <PatientID>XXX</PatientID>
                        theWriter.WriteElementString(XML_TAG_PatientID,     // <PatientID>  
                            aPatient.PatientID);
                        //          <FirstName>XXX</FirstName>
                        theWriter.WriteElementString(XML_TAG_FirstName, aPatient.FirstName);
                        //          <LastName>XXX</LastName>
                        theWriter.WriteElementString(XML_TAG_LastName, aPatient.LastName);
                        theWriter.WriteEndElement();      // </Patient>
                        // Each event becomes one Event element holding its Time and EventText.
                        foreach (EventPoint theEvent in eventSeries.theEventPoints)
                        {
                            theWriter.WriteStartElement(XML_TAG_Event);
                            theWriter.WriteElementString(XML_TAG_Time,
                                XmlConvert.ToString(theEvent.Time,
                                XMLCONVERT_TOSTRING_DATE_FORMAT));
                            theWriter.WriteElementString(XML_TAG_EventText,
                                theEvent.EventText);
                            theWriter.WriteEndElement();
                        }
                        theWriter.WriteEndElement();      // </Events>
                        theWriter.WriteEndElement();      // </Iscus-flex>
                        theWriter.WriteEndDocument();     // End
                    }
                    catch (Exception e) {
                        // Errors during writing are shown with the exception message and not
                        // rethrown; the partly written file is then closed and left in place.
                        FormYesNo.InvokeShowDialog(e.Message);
                    }
                }
                finally {
                    // The writer is closed whether or not writing succeeded.
                    theWriter.Close();
                }
            }
            finally {
                // The lock is released last, after the file is closed.
                PatientXMLDataHandler.ReleaseLockOnFile(eventsFile);
            }
        }

        /// <summary>
        /// Reads the specified Patient File and updates the database
        /// </summary>
        /// <param name="fileName">fileName of file</param>
        internal void ReadPatientAdmissionsFromRM(string fileName)
        {
            // The lock covers both passes over the file: the line count and the parse.
            PatientXMLDataHandler.RequestLockOnFile(fileName);
            try
            {
               // This first pass only counts lines for progress reporting; an empty file gives 0.
               int lineCount = 0;
               using (StreamReader fileToCount = new StreamReader(fileName))
               {
                   while (fileToCount.ReadLine() != null)
                   {
                       lineCount++;
                   }
               }

               // The file is opened a second time for parsing. FileMode.Open throws if the file
               // has disappeared since the count, and the lock is still released.
               FileStream thePatientAdmissionFileStream = new FileStream(fileName, FileMode.Open);
               try
                {
                    XmlTextReader theXMLTR = new XmlTextReader(thePatientAdmissionFileStream);
                    // With no resolver, the reader fetches no external DTDs or entities named in
                    // the file.
                    theXMLTR.XmlResolver = null;
                    // The parsing routine closes the reader, and the finally block below also
                    // closes the stream.
                    DoReadPatientAdmissionsFromRM(theXMLTR, lineCount);
                }
                finally
                {
                    thePatientAdmissionFileStream.Close();
                }
            }
            finally
            {
                // The lock is released even when counting, opening or parsing throws.
                PatientXMLDataHandler.ReleaseLockOnFile(fileName);
            }
        }

        /// <summary>
        /// Reads the specified Events File and updates the database
        /// </summary>
        /// <param name="fileName">fileName of file</param>
        internal void ReadPatientEventsFromRM(string fileName)
        {
            PatientXMLDataHandler.RequestLockOnFile(fileName);
            try
            {
                // Uses the same two-pass pattern as the admission import; this count is passed on
                // to the events parser.
                int lineCount = 0;
                using (StreamReader fileToCount = new StreamReader(fileName))
                {
                    while (fileToCount.ReadLine() != null)
                    {
                        lineCount++;
                    }
                }

                FileStream theEventFileStream = new FileStream(fileName, FileMode.Open);
                try
                {
                    XmlTextReader theXMLTR = new XmlTextReader(theEventFileStream);
                    // External DTDs and entities are not fetched while parsing the events file.
                    theXMLTR.XmlResolver = null;
                    DoReadPatientEventsFromRM(theXMLTR, lineCount);
                }
                finally
                {
                    theEventFileStream.Close();
                }
            }
            finally
            {
                // The lock is released whatever the outcome of the import.
                PatientXMLDataHandler.ReleaseLockOnFile(fileName);
            }
        }

    }
}
