/*
 * Holds the shared constants for reading and writing patient-data XML: version strings, the
 * default unit and its conversion factor, two root namespaces, the date format for outgoing dates,
 * the Yes/No codes for admission attributes, the text written for each sample status, and the
 * element and attribute names. The class is abstract with a protected constructor, so it serves
 * only as a base class. PatientXMLDataHandler derives from it and uses these names unqualified
 * when scanning and rewriting archive files.
 */
namespace MILEDEX.CoreLibrary
{
    /// <summary>
    /// Declares no abstract members; it is abstract only so that it cannot be created on its own.
    /// </summary>
    internal abstract class IscusXML
    {
        //
        // File format versioning
        internal const string FILE_VERSION              = "1.0";    // no DTD/Schema declaration in XML file
        /// <summary>
        /// Holds the same "1.0" as FILE_VERSION, so a version check against either constant gives
        /// the same result.
        /// </summary>
        internal const string FILE_VERSION_1_0          = "1.0";    // Iscus v1 version attribute
        internal const string EXPORT_VERSION            = "1.1";    // DTD header in outgoing XML

        //
        // Engineering unit string
        internal const string DEFAULT_UNIT              = @"mM";    // Milli-Molar
        /// <summary>
        /// A factor of 1 leaves a value in mM unchanged when multiplied.
        /// </summary>
        internal const double DEFAULT_UNIT_CONVERSION_FACTOR = 1; // null conversion for now

        //
        // XML root start tag namespace
        internal const string XML_MILEDEX_NAMESPACE_OLD_ISCUS = @"http://www.vendor-one.example/XMLSchema/2004/PatientData.xsd"; // Old Iscus namespace
        internal const string XML_MILEDEX_NAMESPACE_ISCUS_FLEX = @"http://www.vendor-two.example/XMLSchema/2012/PatientData.xsd";    // New Iscus namespace

        //
        // Default time format for outgoing dates
        internal const string XMLCONVERT_TOSTRING_DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss";

        //
        // Admission xml well known serialization strings
        internal const string ADMISSION_FINAL_CODE_Yes                  = "Yes";
        /// <summary>
        /// These codes are compared with exact, case-sensitive string equality in
        /// PatientXMLDataHandler, so "yes" or "YES" in a file does not count as Yes.
        /// </summary>
        internal const string ADMISSION_FINAL_CODE_No                   = "No";
        internal const string ADMISSION_DATA_HAS_BEEN_REDUCED_CODE_Yes  = "Yes";
        /// <summary>
        /// An attribute value other than these two leaves the data reduction state Unknown when it
        /// is read.
        /// </summary>
        internal const string ADMISSION_DATA_HAS_BEEN_REDUCED_CODE_No   = "No";

        //
        // Sample status code well known names
        internal const string SAMPLE_STATUS_CODE_undefined                  = @"undefined";
        /// <summary>
        /// This is the text form of measurement_OK and differs from the enum member name.
        /// </summary>
        internal const string SAMPLE_STATUS_CODE_measurement_OK             = @"OK";
        internal const string SAMPLE_STATUS_CODE_under_detection_limit      = @"under detection limit";
        internal const string SAMPLE_STATUS_CODE_above_linearity_limit      = @"above linearity interval";
        internal const string SAMPLE_STATUS_CODE_measurement_failed         = @"failed";
        internal const string SAMPLE_STATUS_CODE_below_reportable_range     = @"below reportable range";
        internal const string SAMPLE_STATUS_CODE_above_reportable_range     = @"above reportable range";
        /// <summary>
        /// The three reportable-range texts distinguish below, above and outside, so each needs its
        /// own mapping.
        /// </summary>
        internal const string SAMPLE_STATUS_CODE_outside_reportable_range   = @"outside reportable range";

        //
        // Xml tags for PatientData and Measurement
        internal const string XML_TAG_Admission = @"Admission";
        internal const string XML_TAG_AdmissionDate = @"AdmissionDate";
        internal const string XML_TAG_AdmissionEndDate = @"AdmissionEndDate";
        internal const string XML_TAG_AdmissionGuid = @"AdmissionGuid";
        /// <summary>
        /// Lowercase names used as attributes on the Admission element, not as child elements; they
        /// are matched against the reader's attribute name.
        /// </summary>
        internal const string XML_TAG_Admission_Final = @"final";
        internal const string XML_TAG_Admission_DataHasBeenReduced = @"dataHasBeenReduced";
        internal const string XML_TAG_AdmissionNote = @"AdmissionNote";
        internal const string XML_TAG_Analyte = @"Analyte";
        internal const string XML_TAG_AnalyteCode = @"AnalyteCode";
        internal const string XML_TAG_AttemptNo = @"AttemptNo";
        internal const string XML_TAG_Hidden = @"Hidden";
        internal const string XML_TAG_VialID = @"VialID";
        internal const string XML_TAG_CatheterLocation = @"CatheterLocation";
        internal const string XML_TAG_Concentration = @"Concentration";
        internal const string XML_TAG_ControlSample = @"ControlSample";
        internal const string XML_TAG_AutoControlSample = @"AutoControl";
        internal const string XML_TAG_Calibration = @"Calibration";
        internal const string XML_TAG_FirstName = @"FirstName";
        internal const string XML_TAG_Iscus = @"Iscus";
        internal const string XML_TAG_LastName = @"LastName";
        internal const string XML_TAG_Machine = @"Machine";
        internal const string XML_TAG_Measurement = @"Measurement";
        internal const string XML_TAG_MDMeasurement = @"MDMeasurement";
        internal const string XML_TAG_Offset = "Offset";
        internal const string XML_TAG_Patient = @"Patient";
        internal const string XML_TAG_PatientID = @"PatientID";
        internal const string XML_TAG_RackCode = @"RackCode";
        internal const string XML_TAG_Recording = @"Recording";
        internal const string XML_TAG_Samples = @"Samples";
        internal const string XML_TAG_Sample = @"Sample";
        internal const string XML_TAG_Start = @"Start";
        internal const string XML_TAG_Status = @"Status";
        internal const string XML_TAG_Time = "Time";
        internal const string XML_TAG_TimeStamp = @"TimeStamp";
        internal const string XML_TAG_Unit = @"Unit";
        internal const string XML_TAG_UniqueID = @"UniqueID";
        /// <summary>
        /// Lowercase attribute name, unlike the capitalised element tags around it.
        /// </summary>
        internal const string XML_TAG_VERSION = @"version";
        internal const string XML_TAG_WaterLevel = @"WaterLevel";
        internal const string XML_TAG_EventText = @"EventText";
        internal const string XML_TAG_EventText_Add = @"EventTextAdd";
        internal const string XML_TAG_Event = @"Event";
        internal const string XML_TAG_Events = @"Events";
        /// <summary>
        /// The add, delete and old/new modify tags record edits to event texts as separate
        /// elements.
        /// </summary>
        internal const string XML_TAG_EventText_Delete = @"EventTextDelete";
        internal const string XML_TAG_EventText_Modify_Old = @"EventTextModifyOld";
        internal const string XML_TAG_EventText_Modify_New = @"EventTextModifyNew";
        internal const string XML_TAG_AutoControlSampleType = @"AutoControlSampleType";
        internal const string XML_TAG_AutoControlResult = @"AutoControlResult";

        protected IscusXML()
        {
        }
    }
}
