/*
 * Keeps six user-editable label aliases and a Use flag in static fields, and saves them to or
 * loads them from an Aliases.xml file on the SD card, USB stick or internal store, chosen by an
 * XMLSource value. WriteXML and ReadXML share the same element names, so a file written by one is
 * read back field by field by the other. SetToDefaults copies the static default strings into the
 * current aliases without reading or writing any file.
 */
using System;
using System.IO;  // TextReader, etc.
using System.Windows.Forms;
using System.Xml; // The XML Library
using System.Collections.Generic; // The List
using System.Text;  // The ASCII Encoding


namespace MILEDEX.Common.GUI
{
public class AliasStrings
{
    // String related to the aliases XML file (not stored in apps folder)
    private const string AliasesXmlFile = "Aliases.xml";

    // Shared instance

    private static AliasStrings uniqueInstance;

    /// <summary>
    /// Creates the shared instance on first call and returns the same one afterwards, though every
    /// alias value is a static field, so the instance itself carries no state.
    /// </summary>
    public static AliasStrings GetUniqueInstance()
    {
        if (uniqueInstance == null)
        {
            uniqueInstance = new AliasStrings();
        }
        return uniqueInstance;
    }

    public AliasStrings()
    {
    }

    // Here are the alias strings

    public static string CatheterAliasString = "";
    /// <summary>
    /// Current aliases, which WriteXML saves and ReadXML overwrites; each one starts as an empty
    /// string until it is loaded or reset.
    /// </summary>
    public static string PatientAliasString = "";
    public static string PatientIDAliasString = "";
    public static string FirstNameAliasString = "";
    public static string LastNameAliasString = "";
    public static string NotesAliasString = "";
    public static bool Use = false;

    /// <summary>
    /// Defaults copied by SetToDefaults; no code here ever changes them from empty.
    /// </summary>
    public static string PatientDefaultAliasString = "";
    public static string PatientIDDefaultAliasString = "";
    public static string FirstNameDefaultAliasString = "";
    public static string LastNameDefaultAliasString = "";
    public static string CatheterDefaultAliasString = "";
    public static string NotesDefaultAliasString = "";

    // Write the Aliases XML File
    public static bool WriteXML(XMLSource xmlTarget)
    {
        bool result = false;
        string xmlFilePath = "";

        // SDCard and USB map to their own folders, and any other value, SMC included, falls
        // through to the NAND Store folder.
        switch (xmlTarget)
        {
            case XMLSource.SDCard:
                xmlFilePath = @"\SDMEM\" + AliasesXmlFile; // Note - SD card is in SDMEM directory
                break;
            case XMLSource.USB:
                xmlFilePath = @"\Hard Disk\" + AliasesXmlFile; // Note - USB stick storage is in Hard Disk directory
                break;
            default:
                xmlFilePath = @"\NAND Store\" + AliasesXmlFile; // Note - Default to SMC directory
                break;
        }

        // Delete the old file if it is there
        if (File.Exists(xmlFilePath))
        {
            File.Delete(xmlFilePath);
        }
        // Spins here, pumping UI messages, and goes on only once the file no longer shows as
        // present, so a new writer is never opened on a file still being removed.
        while (File.Exists(xmlFilePath))
        {
            Application.DoEvents();
        }

        // Write the file
        try
        {
            // Writes UTF-16 text; if the writer cannot be created, the outer catch leaves the
            // result false.
            XmlTextWriter writer = new XmlTextWriter(xmlFilePath, System.Text.Encoding.Unicode);
            try
            {
                Application.DoEvents();
                writer.WriteStartDocument();
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("Aliases");
                // Use is stored as bool.ToString(), giving "True" or "False", which is the exact
                // text ReadXML compares against.
                writer.WriteElementString("Use", Use.ToString());
                writer.WriteElementString("Patient", PatientAliasString);
                writer.WriteElementString("PatientID", PatientIDAliasString);
                writer.WriteElementString("FirstName", FirstNameAliasString);
                writer.WriteElementString("LastName", LastNameAliasString);
                writer.WriteElementString("Notes", NotesAliasString);
                writer.WriteElementString("Catheter", CatheterAliasString);
            }
            finally
            {
                writer.Close();
                result = true;
            }
        }
        catch
        {
        }

        return result;
    }

    // Method to read values from XML file

    public static bool ReadXML(XMLSource xmlSource)
    {
        bool result = false;
        // An XMLSource value outside the three cases below leaves this NAND Store path in place.
        String xmlFilePath = @"\NAND Store\" + AliasesXmlFile; // Assume XML source is the SMC

        // Override if file should be on SD card or USB
        switch (xmlSource)
        {
            case XMLSource.SDCard:
                xmlFilePath = @"\SDMEM\" + AliasesXmlFile; // Note SD Card is in the SDMEM directory
                break;
            case XMLSource.USB:
                xmlFilePath = @"\Hard Disk\" + AliasesXmlFile; // Note:  Use "\\Hard Disk\\" for Storage system on USB
                break;
            case XMLSource.SMC:
                xmlFilePath = @"\NAND Store\" + AliasesXmlFile;
                break;
        }

        // Open the XMLFilePath
        XmlDocument doc = new XmlDocument();
        try
        {
            XmlTextReader reader = new XmlTextReader(xmlFilePath);
            // With no resolver, any external DTD or entity that the file refers to is not fetched.
            reader.XmlResolver = null;
            doc.Load(reader);
            try
            {
                try
                {
                    XmlNode root = doc.DocumentElement;
                    XmlNodeList nodes = root.ChildNodes;

                    // Only direct children of the root are matched by name; unknown elements are
                    // skipped, and an alias with no element in the file keeps the value it had
                    // before.
                    foreach (XmlNode child in nodes)
                    {
                        switch (child.Name)
                        {
                            case "Patient":
                                PatientAliasString = child.InnerText;
                                break;
                            case "PatientID":
                                PatientIDAliasString = child.InnerText;
                                break;
                            case "FirstName":
                                FirstNameAliasString = child.InnerText;
                                break;
                            case "LastName":
                                LastNameAliasString = child.InnerText;
                                break;
                            case "Notes":
                                NotesAliasString = child.InnerText;
                                break;
                            case "Catheter":
                                CatheterAliasString = child.InnerText;
                                break;
                            case "Use":
                                Use = false;
                                // The comparison is case-sensitive, so "true" or "TRUE" in the
                                // file both give false.
                                if (child.InnerText == "True")
                                {
                                    Use = true;
                                }
                                break;
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                // Set once the document has loaded, so true comes back even if the walk over the
                // nodes stopped early in the inner catch; a missing file or a load failure skips
                // this and returns false.
                result = true;
            }
        }
        catch
        {
        }

        return result;
    }

    // Reset the current aliases to their default values

    public static void SetToDefaults()
    {
        // Use is not touched here, so it keeps its current value after a reset.
        PatientAliasString = PatientDefaultAliasString;
        PatientIDAliasString = PatientIDDefaultAliasString;
        FirstNameAliasString = FirstNameDefaultAliasString;
        LastNameAliasString = LastNameDefaultAliasString;
        NotesAliasString = NotesDefaultAliasString;
        CatheterAliasString = CatheterDefaultAliasString;
    }
}
}
