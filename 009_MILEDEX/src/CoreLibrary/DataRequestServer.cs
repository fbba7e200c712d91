/*
 * Answers XML requests that arrive through a TCPClientHandler started on this host's address at
 * the given port. Each request document reaches theClientHandler_OnDataRequest, which checks for a
 * Request root, branches on its Get or Set child, and writes the answer into an Iscus/Response
 * envelope in a UTF-16 memory stream. Get requests read the current time, the active patients or
 * the active admissions from the DataHandler, and each reader brackets its access in BeginUpdate
 * and EndUpdate. A Set request changes the LogMaster filter mask. On every path the finally block
 * closes the document and sends exactly one response to the requesting endpoint, and Close stops
 * the listener.
 */
using System;
using System.Text;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.IO;
using MILEDEX.Common;
using MILEDEX.Data;
using System.Windows.Forms;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.CoreLibrary
{
    /// <summary>
    /// Handles requests for active patients and admissions, and requests to set the log filter.
    /// </summary>
    internal class DataRequestServer
    {
        const string XML_TAG_REQUEST_ROOT = "Request";
        const string XML_TAG_REQUEST_GET = "Get";
        const string XML_TAG_REQUEST_SET = "Set";
        const string XML_TAG_RESPONSE = "Response";
        const string XML_TAG_REQUEST_TIME = "Time";
        const string XML_TAG_REQUEST_ACTIVE_PATIENTS = "ActivePatients";
        const string XML_TAG_REQUEST_ACTIVE_ANALYTE_CODES = "ActiveAnalyteCodes";
        const string XML_TAG_REQUEST_ACTIVE_CATHETER_LOCATIONS = "ActiveCatheterLocations";
        const string XML_TAG_REQUEST_ADMISSIONS = "Admissions";
        const string XML_TAG_REQUEST_ACTIVE_ADMISSIONS = "ActiveAdmissions";

        const string REQUEST_VERSION = "1.0";
        const string DEFAULT_UNIT = "mM";
        const double DEFAULT_UNIT_CONVERSION_FACTOR = 1.0;

        const string XML_MILEDEX_NAMESPACE_REQUEST = "http://www.device-vendor.example/XMLSchema/2008/PatientRequest.xsd";
        const string XMLCONVERT_TOSTRING_DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss";

        const string ADMISSION_FINAL_CODE_Yes = "Yes";
        const string ADMISSION_FINAL_CODE_No = "No";

        const string SAMPLE_STATUS_CODE_undefined = "undefined";
        const string SAMPLE_STATUS_CODE_measurement_OK = "OK";
        const string SAMPLE_STATUS_CODE_under_detection_limit = "under detection limit";
        const string SAMPLE_STATUS_CODE_above_linearity_limit = "above linearity interval";
        const string SAMPLE_STATUS_CODE_measurement_failed = "failed";

        private DataHandler theDataHandler;
        private int _port;
        internal int Port
        {
            get { return _port; }
        }
        private TCPClientHandler theClientHandler = new TCPClientHandler();
        /// <summary>
        /// The request handler is attached before Start, so it is in place before the listener
        /// begins taking requests.
        /// </summary>
        internal DataRequestServer(int port, DataHandler aDataHandler)
        {
            theDataHandler = aDataHandler;
            _port = port;

            theClientHandler.OnDataRequest += new OnDataRequestDelegate(theClientHandler_OnDataRequest);
            IPAddress[] theAddresses = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
            // Picks the first IPv4 address of the local host and falls back to the first address
            // of any family, such as an IPv6 one, when no IPv4 address exists.
            IPAddress theIPAddress = Array.Find(theAddresses, delegate(IPAddress a) { return a.AddressFamily == AddressFamily.InterNetwork; }) ?? theAddresses[0];
            theClientHandler.Start(theIPAddress, port);
        }
        /// <summary>
        /// Stops the handler only when Close was not called first, because Close sets
        /// theClientHandler to null.
        /// </summary>
        ~DataRequestServer()
        {
            if (theClientHandler != null)
            {
                theClientHandler.Stop();
            }
        }
        internal void Close()
        {
            if (theClientHandler != null)
            {
                theClientHandler.Stop();
            }
            // Setting the field to null makes later Close calls and the finalizer skip Stop.
            theClientHandler = null;
        }

        const string XML_TAG_Admission = "Admission";
        const string XML_TAG_AdmissionDate = "AdmissionDate";
        const string XML_TAG_AdmissionEndDate = "AdmissionEndDate";
        const string XML_TAG_AdmissionGuid = "AdmissionGuid";
        const string XML_TAG_Admission_Final = "final";
        const string XML_TAG_Admission_DataHasBeenReduced = "dataHasBeenReduced";
        const string XML_TAG_AdmissionNote = "AdmissionNote";
        const string XML_TAG_Analyte = "Analyte";
        const string XML_TAG_AnalyteCode = "AnalyteCode";
        const string XML_TAG_AttemptNo = "AttemptNo";
        const string XML_TAG_CatheterLocation = "CatheterLocation";
        const string XML_TAG_Concentration = "Concentration";

        const string XML_TAG_ControlSample = "ControlSample";
        const string XML_TAG_FirstName = "FirstName";
        const string XML_TAG_Iscus = "Iscus";
        const string XML_TAG_LastName = "LastName";
        const string XML_TAG_Machine = "Machine";
        const string XML_TAG_Measurement = "Measurement";
        const string XML_TAG_MDMeasurement = "MDMeasurement";
        const string XML_TAG_Offset = "Offset";
        const string XML_TAG_Patient = "Patient";
        const string XML_TAG_PatientID = "PatientID";
        const string XML_TAG_RackCode = "RackCode";
        const string XML_TAG_Recording = "Recording";
        const string XML_TAG_Samples = "Samples";
        const string XML_TAG_Sample = "Sample";
        const string XML_TAG_Start = "Start";
        const string XML_TAG_Status = "Status";
        const string XML_TAG_Time = "Time";
        const string XML_TAG_LogmasterFilter = "LogmasterFilter";
        const string XML_TAG_TimeStamp = "TimeStamp";
        const string XML_TAG_Unit = "Unit";
        const string XML_TAG_UniqueID = "UniqueID";
        const string XML_TAG_VERSION = "version";
        const string XML_TAG_WaterLevel = "WaterLevel";

        /// <summary>
        /// Writes one Patient element per active patient with its ID and names. A null entry still
        /// gets an empty Patient element, so the element count matches the list length. The
        /// try/finally keeps BeginUpdate and EndUpdate paired even if writing throws.
        /// </summary>
        private void ActivePatients(XmlTextWriter aXmlTextWriter)
        {
            theDataHandler.BeginUpdate();
            try
            {
                foreach (Patient pat in theDataHandler.ActivePatients)
                {
                    aXmlTextWriter.WriteStartElement(XML_TAG_Patient);
                    if (pat != null)
                    {
                        aXmlTextWriter.WriteElementString(XML_TAG_PatientID, pat.PatientID);
                        aXmlTextWriter.WriteElementString(XML_TAG_FirstName, pat.FirstName);
                        aXmlTextWriter.WriteElementString(XML_TAG_LastName, pat.LastName);
                    }
                    aXmlTextWriter.WriteEndElement();
                }
            }
            finally
            {
                theDataHandler.EndUpdate();
            }

        }

        private void Admissions(XmlTextWriter aXmlTextWriter)
        {
            theDataHandler.BeginUpdate();
            try
            {
                aXmlTextWriter.WriteElementString("IMPLEMENTATION", "Not implemented");
            }
            finally
            {
                theDataHandler.EndUpdate();
            }

        }

        /// <summary>
        /// Writes one Admission element per active admission, holding its UniqueID as converted by
        /// XmlConvert. With no active admissions a single empty Admission element is written, so
        /// the response is never without one.
        /// </summary>
        private void ActiveAdmissions(XmlTextWriter aXmlTextWriter)
        {
             theDataHandler.BeginUpdate();
            try
            {
                PatientAdmission[] admissions = theDataHandler.ActivePatientAdmissions;

                foreach (PatientAdmission activeAdmission in admissions)
                {
                    aXmlTextWriter.WriteElementString(XML_TAG_Admission, XmlConvert.ToString(activeAdmission.UniqueID));
                }
                if (admissions.Length == 0)
                {
                    aXmlTextWriter.WriteElementString(XML_TAG_Admission,"");
                }
            }
            finally
            {
                 theDataHandler.EndUpdate();
            }

        }
        private void ActiveAnalyteCodes(XmlTextWriter aXmlTextWriter)
        {
            theDataHandler.BeginUpdate();
            try
            {
                aXmlTextWriter.WriteElementString("IMPLEMENTATION", "Not implemented");
            }
            finally
            {
                theDataHandler.EndUpdate();
            }
        }
        #region TCP Handler
        /// <summary>
        /// Builds the whole reply in memory and sends it as one string. Every branch, including the
        /// early returns and the caught exceptions, passes through the finally block, so the client
        /// always gets a reply wrapped in Iscus/Response version 1.0. A reply such as "Invalid
        /// request" becomes the text content of the Response element.
        /// </summary>
        private void theClientHandler_OnDataRequest(XmlDocument xmlDoc, IPEndPoint remoteEP, int referencePort)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                // Encoding.Unicode matches the StreamReader in finally, which decodes these same
                // bytes back into a string.
                using (XmlTextWriter aWriter = new XmlTextWriter(memStream, Encoding.Unicode))
                {
                    aWriter.WriteStartDocument();
                    aWriter.WriteStartElement(XML_TAG_Iscus);
                    aWriter.WriteStartElement(XML_TAG_RESPONSE);
                    aWriter.WriteAttributeString(XML_TAG_VERSION, REQUEST_VERSION);
                    try
                    {
                        XmlNode rootNode = xmlDoc.DocumentElement;

                        if (!rootNode.LocalName.Equals(XML_TAG_REQUEST_ROOT))
                        {
                            aWriter.WriteString("Invalid request");
                            return;
                        }
                        // Only the first child of Request is examined. If Request has no children,
                        // myNode is null, the LocalName access throws, and the catch answers with
                        // the exception message.
                        XmlNode myNode = rootNode.FirstChild;

                        if (myNode.LocalName.Equals(XML_TAG_REQUEST_GET))
                        {
                            XmlNode theGetMethod = myNode.FirstChild;
                            // Matching uses LocalName, so a namespace prefix on the request
                            // elements does not change which branch is taken.
                            switch (theGetMethod.LocalName)
                            {
                                case XML_TAG_REQUEST_TIME:
                                    // Reports the server's local clock time.
                                    aWriter.WriteElementString(XML_TAG_REQUEST_TIME, XmlConvert.ToString(DateTime.Now));
                                    break;
                                case XML_TAG_REQUEST_ACTIVE_PATIENTS:
                                    ActivePatients(aWriter);
                                    break;
                                case XML_TAG_REQUEST_ADMISSIONS:
                                    Admissions(aWriter);
                                    break;
                                case XML_TAG_REQUEST_ACTIVE_ADMISSIONS:
                                    ActiveAdmissions(aWriter);
                                    break;
                                case XML_TAG_REQUEST_ACTIVE_ANALYTE_CODES:
                                    ActiveAnalyteCodes(aWriter);
                                    break;
                                default:
                                    aWriter.WriteString("Unknown request. Use requests version 1.0");
                                    break;
                            }
                        }
                        else if(myNode.LocalName.Equals(XML_TAG_REQUEST_SET))
                        {
                            XmlNode theSetNode = myNode.FirstChild;
                            // A Set naming any other child is ignored, and the Response element
                            // stays empty.
                            if(theSetNode.LocalName.Equals(XML_TAG_LogmasterFilter))
                            {
                                // The mask is parsed from the element's first child node, its
                                // text. For example, <LogmasterFilter>255</LogmasterFilter> sets
                                // the mask to 255, and the reply contains
                                // <LogmasterFilter><Set>255</Set>. Text that is not an unsigned
                                // 64-bit integer throws before the assignment, leaves the mask
                                // unchanged, and is reported through the catch.
                                LogMaster.fFilterMask = XmlConvert.ToUInt64(theSetNode.FirstChild.Value);
                                // This element is left open here; WriteEndDocument in finally
                                // closes it along with Response and Iscus.
                                aWriter.WriteStartElement(XML_TAG_LogmasterFilter);
                                aWriter.WriteElementString("Set", XmlConvert.ToString(LogMaster.fFilterMask));
                            }
                        }
                        else
                        {
                            aWriter.WriteString("Invalid request");
                            return;
                        }
                    }
                    catch (Exception exc)
                    {
                        // A null xmlDoc fails at DocumentElement inside try and lands here, where
                        // it gets its own message instead of the exception text.
                        if (xmlDoc == null)
                        {
                            aWriter.WriteString("Not a well-formed xml document");
                            return;
                        }
                        aWriter.WriteString(string.Format("Error {0}", exc.Message));
                    }
                    finally
                    {
                        // WriteEndDocument closes every element still open, so the reply stays
                        // well-formed whichever branch wrote into it.
                        aWriter.WriteEndDocument();
                        aWriter.Flush();
                        // Rewinds the stream so ReadToEnd starts at the first byte; without this
                        // the reader would start at the end and send an empty string.
                        memStream.Position = 0;

                        StreamReader reader = new StreamReader(memStream, Encoding.Unicode);
                        theClientHandler.SendResponse(remoteEP, reader.ReadToEnd());
                        memStream.Close();
                        reader.Close();
                    }
                }
            }
        }
        #endregion

    }
}
