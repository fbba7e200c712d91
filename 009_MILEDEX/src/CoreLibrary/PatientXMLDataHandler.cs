/*
 * Reads patient archive XML files and flips their admission "final" flag, guarding each file with
 * a process-wide lock keyed on its name. The static lock methods share one list of locked names.
 * ScanForAdmissionData takes the blocking lock, opens the file and passes a reader to
 * DoScanForAdmissionData. That method walks the elements, filling an admission and a patient, and
 * stops at the first measurement-related tag or the end of Admission. It uses
 * CheckFinalAndDataReduced for the Admission attributes and ReadNext for element text.
 * SetAdmissionsFinal rewrites the file line by line through a .tmp copy under the same lock. Each
 * successful lock request must be paired with ReleaseLockOnFile.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using MILEDEX.Data;

namespace MILEDEX.CoreLibrary
{
    internal abstract class PatientXMLDataHandler : IscusXML
    {
        #region Static protection
        /// <summary>
        /// Static, so one root value applies to every handler.
        /// </summary>
        protected static string _removableMediaRoot = @"\SDMEM\";
        internal static bool DataStructureHidden = false;
        /// <summary>
        /// Locking mechanism to avoid that two threads simultaneously try to
        /// access (e.g. write) the same file.
        /// </summary>
        private static List<string> _lockedFiles = new List<string>();
        /// <summary>
        /// Setting this changes the root for all handlers in the process at once.
        /// </summary>
        public static string RemovableMediaRoot
        {
            get { return PatientXMLDataHandler._removableMediaRoot; }
            set { PatientXMLDataHandler._removableMediaRoot = value; }
        }
        /// <summary>
        /// Tries to lock a file, but returns false immediately if the file is already locked.
        /// </summary>
        /// <param name="fileName">File to lock.</param>
        /// <returns>True if lock successful, false otherwise</returns>
        public static bool RequestLockOnFileNonBlocking(string fileName)
        {
            // Locking the list makes the check and the add one step, so two threads cannot both
            // see the name free and both take it.
            lock (_lockedFiles)
            {
                // Names are compared as exact strings, so the same file reached through different
                // path text gets separate locks.
                if (_lockedFiles.Contains(fileName))
                {
                    return false;
                }

                _lockedFiles.Add(fileName);
                return true;
            }
        }

        /// <summary>
        /// There is no timeout: this returns only after the name has been added to the list.
        /// </summary>
        public static void RequestLockOnFile(string fileName)
        {
            while (true)
            {
                lock (_lockedFiles)
                {
                    if (!_lockedFiles.Contains(fileName))
                    {
                        _lockedFiles.Add(fileName);
                        break;
                    }
                }
                // The sleep runs outside the lock, so other threads can release names while this
                // one waits a second before checking again.
                System.Threading.Thread.Sleep(1000);
            }
        }
        public static void ReleaseLockOnFile(string fileName)
        {
            lock (_lockedFiles)
            {
                // No owner is recorded, so any thread can release any name; releasing a name that
                // is not held does nothing.
                _lockedFiles.Remove(fileName);
            }
        }
        #endregion

        /// <summary>
        /// Expects the reader on an element start and leaves it one node further on. For example,
        /// &lt;Note&gt;&lt;/Note&gt; reads the end element and returns "". A first child that is
        /// not a text node, such as CDATA, also gives "".
        /// </summary>
        protected string ReadNext(XmlTextReader theReader)
        {
            // Return the next text in the stream.
            if (theReader.IsEmptyElement)
                return "";

            if (theReader.Read() && theReader.NodeType == XmlNodeType.Text)
            {
                return theReader.Value;
            }
            else
            {
                return "";
            }
        }

        protected void CheckFinalAndDataReduced(XmlTextReader theReader, out bool final, out PatientAdmission.DataReductionState dataReduction)
        {
            // The presence of the 'final' and 'dataHasBeenReduced' attribute(s) does not indicate
            // the sought state, because the default set in case the attributes are missing can differ.

            // Assume default state
            final = true;
            dataReduction = PatientAdmission.DataReductionState.Unknown;
            // Counts the two attributes still sought. For example, final="No"
            // dataHasBeenReduced="Yes" sets final false and the state On, counting 2 to 1 to 0,
            // and returns without reading further attributes.
            int false_is_default = 2;

            // An element with no attributes keeps final true, so the caller treats the admission
            // as completed.
            if (!theReader.MoveToFirstAttribute())
                return;

            do
            {
                // Check for final 'attribute'
                if (theReader.Name == XML_TAG_Admission_Final)
                {
                    // Only the exact text "Yes" gives true; any other value, including an empty
                    // one, gives false.
                    final = (theReader.Value == ADMISSION_FINAL_CODE_Yes);
                    false_is_default--;
                }
                // Check for dataReduced 'attribute'
                else if (theReader.Name == XML_TAG_Admission_DataHasBeenReduced)
                {
                    switch (theReader.Value)
                    {
                        case ADMISSION_DATA_HAS_BEEN_REDUCED_CODE_No:
                            dataReduction = PatientAdmission.DataReductionState.Off;
                            break;

                        case ADMISSION_DATA_HAS_BEEN_REDUCED_CODE_Yes:
                            dataReduction = PatientAdmission.DataReductionState.On;
                            break;
                    }

                    false_is_default--;
                }

                // Both found?
                if (false_is_default == 0)
                    return;
            } while (theReader.MoveToNextAttribute());
        }

        /// <summary>
        /// Returns true once an Admission element has been seen and a stop point is reached. The
        /// admission and patient fields are assigned without null checks. If a UniqueID, PatientID
        /// or similar element comes before its Admission or Patient element, the assignment throws.
        /// ScanForAdmissionData turns that into false.
        /// </summary>
        protected bool DoScanForAdmissionData(XmlTextReader theReader, out PatientAdmission thePatientAdmission, out Patient thePatient)
        {
            // Default return null.
            thePatientAdmission = null;
            thePatient = null;

            try
            {
                // Dropping whitespace nodes lets ReadNext find the text node directly. It also
                // makes whitespace-only content read as "".
                theReader.WhitespaceHandling = WhitespaceHandling.None;
                theReader.MoveToContent();

                // Carries the Admission's final state to the Patient element that follows. A
                // Patient seen before any Admission gets false.
                bool final = false;

                // While there is more to read
                while (theReader.Read())
                {
                    if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_Admission))
                    {
                        thePatientAdmission = new PatientAdmission();

                        // Check for Admission Final (completed) attribute, and Data Reduction state
                        PatientAdmission.DataReductionState dataReduction;
                        this.CheckFinalAndDataReduced(theReader, out final, out dataReduction);
                        // Stamps now as the end date of a final admission. An AdmissionEndDate
                        // element that follows overwrites it.
                        if (final)
                            thePatientAdmission.AdmissionEndDate = DateTime.Now;

                        thePatientAdmission.DataReduction = dataReduction;
                    }


                    // Read admission tags.
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_UniqueID))
                    {
                        // XmlConvert.ToGuid throws on empty or malformed text, ending the scan
                        // with false in ScanForAdmissionData.
                        thePatientAdmission.UniqueID = XmlConvert.ToGuid(ReadNext(theReader));
                    }
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_Machine))
                    {
                        thePatientAdmission.CreatedByMachine = ReadNext(theReader);
                    }
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_AdmissionDate))
                    {
                        // Parses with the exact format, so a value with fractional seconds or a
                        // time zone suffix does not match and throws.
                        thePatientAdmission.AdmissionDate = XmlConvert.ToDateTime(ReadNext(theReader), XMLCONVERT_TOSTRING_DATE_FORMAT);
                    }
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_AdmissionEndDate))
                    {
                        thePatientAdmission.AdmissionEndDate = XmlConvert.ToDateTime(ReadNext(theReader), XMLCONVERT_TOSTRING_DATE_FORMAT);
                    }
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_AdmissionNote))
                    {
                        thePatientAdmission.Note = ReadNext(theReader);
                    }
                    // Read patient tags
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_Patient))
                    {
                        thePatient = new Patient();
                        thePatient.Final = final;
                    }
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_PatientID))
                    {
                        thePatient.PatientID = ReadNext(theReader);
                        // Copies the ID onto the admission as well, so both objects carry it.
                        thePatientAdmission.PatientID = thePatient.PatientID;
                    }
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_FirstName))
                    {
                        thePatient.FirstName = ReadNext(theReader);
                    }
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        theReader.Name.Equals(XML_TAG_LastName))
                    {
                        thePatient.LastName = ReadNext(theReader);
                    }
                    // Dont bother parsing more (measurement tags are not interesting).
                    else if (theReader.NodeType == XmlNodeType.Element &&
                        (theReader.Name.Equals(XML_TAG_Recording) ||
                         theReader.Name.Equals(XML_TAG_CatheterLocation) ||
                         theReader.Name.Equals(XML_TAG_AnalyteCode) ||
                         theReader.Name.Equals(XML_TAG_Start) ||
                         theReader.Name.Equals(XML_TAG_Measurement) ||
                         theReader.Name.Equals(XML_TAG_TimeStamp) ||
                         theReader.Name.Equals(XML_TAG_Concentration) ||
                         theReader.Name.Equals(XML_TAG_AttemptNo) ||
                         theReader.Name.Equals(XML_TAG_Hidden) ||
                         theReader.Name.Equals(XML_TAG_VialID) ||
                         theReader.Name.Equals(XML_TAG_Status)))
                    {
                        // We have the patient now!
                        if (thePatientAdmission != null)
                            return true;
                        else
                            return false;
                    }
                    // Check if reached end admission tag
                    else if (theReader.NodeType == XmlNodeType.EndElement &&
                        theReader.Name.Equals(XML_TAG_Admission))
                    {
                        // Reaching the end of Admission stops the scan, so only the first
                        // admission in a file is read.
                        if (thePatientAdmission != null)
                            return true;
                        else
                            return false;
                    }
                }
            }
            finally
            {
                // Closes the reader on every exit, including exceptions, so the reader cannot be
                // reused after the call.
                theReader.Close();
            }

            // Reached when the document ends without hitting a stop tag.
            return (thePatientAdmission != null) ? true : false;
        }

        /// <summary>
        /// On false, adm and pat may still hold partly filled objects. They are out parameters
        /// written directly by DoScanForAdmissionData before any exception.
        /// </summary>
        public bool ScanForAdmissionData(string fileName, out PatientAdmission adm, out Patient pat)
        {
            adm = null;
            pat = null;

            // Open file for scanning.
            try
            {
                // Inside the try, so the finally releases the name even when opening or parsing
                // the file throws.
                PatientXMLDataHandler.RequestLockOnFile(fileName);
                using (FileStream inFile = File.OpenRead(fileName)) {
                    XmlTextReader inReader = new XmlTextReader(inFile);
                    // With no resolver, external DTDs and entities named in the file are not
                    // fetched.
                    inReader.XmlResolver = null;
                    return this.DoScanForAdmissionData(inReader, out adm, out pat);
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                PatientXMLDataHandler.ReleaseLockOnFile(fileName);
            }
        }

        /// <summary>
        /// Sets the Final-tag in Admission-element in file.
        /// </summary>
        /// <param name="fileName">Archive file to update</param>
        /// <param name="final">New admission final state</param>
        internal bool SetAdmissionsFinal(string fileName, bool final)
        {
            // Update XML-file.
            try
            {
                // Uses the same lock as ScanForAdmissionData, so a scan and a rewrite of one file
                // never overlap.
                PatientXMLDataHandler.RequestLockOnFile(fileName);
                using (FileStream inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                    // FileMode.Create overwrites any .tmp left from an earlier call.
                    using (FileStream outFile = new FileStream(fileName + ".tmp", FileMode.Create, FileAccess.Write)) {
                        bool updated = false;
                        string line="";
                        using (StreamReader fileStreamReader = new StreamReader(inFile)) {
                            using (StreamWriter fileStreamWriter = new StreamWriter(outFile)) {
                                // Works line by line on text instead of parsing the XML. It relies
                                // on the attribute being written exactly as Admission final="No"
                                // or Admission final="Yes" on one line.
                                while (!fileStreamReader.EndOfStream)
                                {
                                    line = fileStreamReader.ReadLine();

                                    // Find admission tag and update it once.
                                    string fromCode = final ? ADMISSION_FINAL_CODE_No : ADMISSION_FINAL_CODE_Yes;
                                    string toCode = final ? ADMISSION_FINAL_CODE_Yes : ADMISSION_FINAL_CODE_No;
                                    // The updated flag limits the change to the first matching
                                    // line.
                                    if (!updated &&
                                        line.IndexOf("Admission final=\""+fromCode+"\"") > -1)
                                    {
                                        line = line.Replace("Admission final=\""+fromCode+"\"", "Admission final=\""+toCode+"\"");
                                        updated = true;
                                    }

                                    // WriteLine ends every line with the platform newline,
                                    // including the last one, so line endings can differ from the
                                    // original.
                                    fileStreamWriter.WriteLine(line);
                                }
                            }
                        }
                    }
                }

                // Replace original file
                // Between the delete and the move only the .tmp file exists. If the move fails,
                // the archive is left under the .tmp name.
                File.Delete(fileName);
                File.Move(fileName + ".tmp", fileName);
            }
                // Failed
            catch
            {
                // If the copy phase fails, the original stays intact and a partial .tmp file may
                // remain.
                return false;
            }
            finally
            {
                // The lock is held through the delete and move, so no other thread can take the
                // file between the rewrite and the swap.
                PatientXMLDataHandler.ReleaseLockOnFile(fileName);
            }

            // Also returned when no matching attribute was found and nothing was changed.
            return true;
        }

    }
}
