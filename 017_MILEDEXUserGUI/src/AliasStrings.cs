/*
 * Keeps one shared set of alias strings, their default values and a Use flag in static fields, and
 * saves them to or loads them from an XML file named Aliases.xml in the storage folder that
 * FormInitial.GetStoragePath picks for an XMLSource value. WriteXML writes the current values as
 * child elements of an Aliases root. ReadXML first resets every field to its default and then
 * overrides it from matching elements. SetToDefaults does the same reset without touching any
 * file. The instance returned by GetUniqueInstance has no fields of its own, so all callers share
 * the static values.
 */
using System;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using System.IO;
using MILEDEX.OSAccess;
using System.Xml;
using MILEDEX;
using MILEDEX.Common.GUI;

namespace MILEDEX.UserGUI {
    #region class AliasStrings

    public class AliasStrings {
        #region variables

        public static  string CatheterAliasString = "";
        public static string PatientAliasString = "";
        public static string PatientIDAliasString = "";
        public static string FirstNameAliasString = "";
        public static string LastNameAliasString = "";
        public static string NotesAliasString = "";
        /// <summary>
        /// ReadXML sets this to true only when the element text is exactly "True", which is the
        /// text bool.ToString produces in WriteXML.
        /// </summary>
        public static bool Use = false;

        public static string PatientDefaultAliasString = "";
        public static string PatientIDDefaultAliasString = "";
        public static string FirstNameDefaultAliasString = "";
        public static string LastNameDefaultAliasString = "";
        public static string CatheterDefaultAliasString = "";
        public static string NotesDefaultAliasString = "";
        public static string PatientListDefaultAliasString = "";
        /// <summary>
        /// Unlike the other strings, this one starts as null until ReadXML or SetToDefaults assigns
        /// it.
        /// </summary>
        public static string PatientListString;

        private static AliasStrings uniqueInstance;

        private const string AliasesXmlFile = "Aliases.xml";
        #endregion

        /// <summary>
        /// Creates the instance on first call and returns that same object on later calls.
        /// </summary>
        public static AliasStrings GetUniqueInstance() {
            if (uniqueInstance == null) {
                uniqueInstance = new AliasStrings();
            }
            return uniqueInstance;
        }

        public AliasStrings() {
        }

        public static bool WriteXML(XMLSource xmlTarget) {
            bool retVal = false;
            String filename = Path.Combine(FormInitial.GetStoragePath(xmlTarget), AliasStrings.AliasesXmlFile);
            // Deleting an existing file makes the writer start from an empty file. This step is
            // outside the try block, so a failure here reaches the caller instead of returning
            // false.
            if (System.IO.File.Exists(filename)) {
                System.IO.File.Delete(filename);
            }
            try {
                // Encoding.Unicode writes the file as UTF-16.
                XmlTextWriter xWriter = new XmlTextWriter(filename, System.Text.Encoding.Unicode);
                try {
                    xWriter.Formatting = System.Xml.Formatting.Indented;
                    xWriter.WriteStartDocument();
                    xWriter.WriteStartElement("Aliases");
                    xWriter.WriteElementString("Use", AliasStrings.Use.ToString());
                    xWriter.WriteElementString("Patient", AliasStrings.PatientAliasString);
                    xWriter.WriteElementString("PatientID", AliasStrings.PatientIDAliasString);
                    xWriter.WriteElementString("FirstName", AliasStrings.FirstNameAliasString);
                    xWriter.WriteElementString("LastName", AliasStrings.LastNameAliasString);
                    xWriter.WriteElementString("Notes", AliasStrings.NotesAliasString);
                    xWriter.WriteElementString("Catheter", AliasStrings.CatheterAliasString);
                    xWriter.WriteElementString("PatientList", AliasStrings.PatientListString);
                    // WriteEndDocument also closes the still-open Aliases element.
                    xWriter.WriteEndDocument();
                } finally {
                    xWriter.Flush();
                    xWriter.Close();
                    retVal = true;
                }
            } catch {
            }
            return retVal;
        }

        public static bool ReadXML(XMLSource xmlSource) {
            bool retVal = false;
            String filename = Path.Combine(FormInitial.GetStoragePath(xmlSource), AliasesXmlFile);

            XmlDocument xmlDoc = new XmlDocument();
            // Setting XmlResolver to null stops the reader from resolving external resources such
            // as a DTD referenced by the file.
            XmlTextReader xReader = new XmlTextReader(filename);
            xReader.XmlResolver = null;

            // Load the file into the XmlDocument
            try {
                // A missing or malformed file throws here and goes to the outer catch. The method
                // then returns false and leaves every field unchanged, because the reset to
                // defaults runs only after a successful load.
                xmlDoc.Load(xReader);
                try {
                    try {
                        // root holds the root node.
                        XmlNode root = xmlDoc.DocumentElement;
                        XmlNodeList nodeList = root.ChildNodes; // Get all the nodes under the root (returns Children of the root only)
                        // The reset runs before the loop, so any element missing from the file
                        // falls back to its default, and Use falls back to false.
                        AliasStrings.PatientAliasString = AliasStrings.PatientDefaultAliasString;
                        AliasStrings.PatientIDAliasString = AliasStrings.PatientIDDefaultAliasString;
                        AliasStrings.FirstNameAliasString = AliasStrings.FirstNameDefaultAliasString;
                        AliasStrings.LastNameAliasString = AliasStrings.LastNameDefaultAliasString;
                        AliasStrings.NotesAliasString = AliasStrings.NotesDefaultAliasString;
                        AliasStrings.CatheterAliasString = AliasStrings.CatheterDefaultAliasString;
                        AliasStrings.PatientListString = AliasStrings.PatientListDefaultAliasString;
                        AliasStrings.Use = false;
                        // Only direct children of the root are read, and the root's own name is
                        // not checked. Unknown names are ignored, and a repeated element
                        // overwrites the value set by an earlier one.
                        foreach (XmlNode cnode in nodeList) { // Loop over all the nodes
                            // An empty element such as <Notes /> has no FirstChild. The resulting
                            // exception is swallowed here, so that field keeps its default and the
                            // remaining nodes are still read.
                            try {
                                // Make sure there is a correct node name
                                switch (cnode.Name) {
                                    case "Patient": AliasStrings.PatientAliasString = cnode.FirstChild.Value; break;
                                    case "PatientID": AliasStrings.PatientIDAliasString = cnode.FirstChild.Value; break;
                                    case "FirstName": AliasStrings.FirstNameAliasString = cnode.FirstChild.Value; break;
                                    case "LastName": AliasStrings.LastNameAliasString = cnode.FirstChild.Value; break;
                                    case "Notes": AliasStrings.NotesAliasString = cnode.FirstChild.Value; break;
                                    case "Catheter": AliasStrings.CatheterAliasString = cnode.FirstChild.Value; break;
                                    case "PatientList": AliasStrings.PatientListString = cnode.FirstChild.Value; break;
                                    case "Use":
                                    // The comparison is case-sensitive, so "true" leaves Use
                                    // false.
                                    if (cnode.FirstChild.Value == "True") {
                                        AliasStrings.Use = true;
                                    }
                                    break;
                                }
                            } catch {
                            }
                        } // end of for loop
                    } finally {
                        if (xReader != null) {
                            xReader.Close();
                        }
                        // Once Load has succeeded, retVal becomes true regardless of how
                        // individual nodes were handled.
                        retVal = true;
                    }
                } catch {
                }
            } catch {
                if (xReader != null) {
                    xReader.Close();      //If there is an exception close the connection to the xml file as well!
                }
            }
            return retVal;
        }

        /// <summary>
        /// Resets the same seven strings as ReadXML but leaves Use at its current value.
        /// </summary>
        public static void SetToDefaults() {
            AliasStrings.PatientAliasString = AliasStrings.PatientDefaultAliasString;
            AliasStrings.PatientIDAliasString = AliasStrings.PatientIDDefaultAliasString;
            AliasStrings.FirstNameAliasString = AliasStrings.FirstNameDefaultAliasString;
            AliasStrings.LastNameAliasString = AliasStrings.LastNameDefaultAliasString;
            AliasStrings.NotesAliasString = AliasStrings.NotesDefaultAliasString;
            AliasStrings.CatheterAliasString = AliasStrings.CatheterDefaultAliasString;
            AliasStrings.PatientListString = AliasStrings.PatientListDefaultAliasString;
        }
    }
    #endregion
}
