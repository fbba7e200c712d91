/*
 * Holds the analyser's configuration in static fields and saves it to, or loads it from, an XML
 * settings file on the \SDMEM\ card, the \Hard Disk\ USB root, a \NAND Store\ path, a
 * sub-directory or a configured network store. A single lazily created instance stores the view
 * controller, builds the per-analyte list with display units, and the static methods then use that
 * controller for unit conversion and catheter registration. Per-catheter chart and normal-interval
 * settings live in a table indexed [analyte, catheter], which NewCatheters builds from scratch and
 * UpdateCatheters rebuilds while keeping rows whose names survive. WriteXML first aligns that
 * table with the catheter list held by FormIscusParameters and then writes every field. ReadXML
 * parses the file, registers unknown catheter names, rebuilds the table and parses again so their
 * values land.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;

namespace MILEDEX.Common.GUI
{
    /// <summary>
    /// Will load the configuration for the current iscus
    /// To change any parameter use the FormIscusParameters
    /// 
    /// </summary>

    public class IscusParameters
    {
        
        /// <summary>
        /// Returns the one shared instance and creates it on the first call, storing
        /// anIViewController as the static controller. The controller is only taken on that first
        /// call; later calls ignore it. Any non-null catheter array replaces the whole catheter
        /// table with default values on every call, so values read from a file are lost if this is
        /// called again with a list after ReadXML.
        /// </summary>
        public static IscusParameters GetUniqueInstance(string[] catheterLocations, IViewController anIViewController)
        {
            // The instance is created at most once per process, and no locking guards this check,
            // so the first call should come from the thread that sets up the forms.
            if (uniqueInstance == null)
            { 
                uniqueInstance = new IscusParameters(catheterLocations, anIViewController);
            }
            // A null array leaves the existing catheter table untouched. This is how a caller gets
            // the instance without resetting per-catheter settings.
            if (catheterLocations != null)
            {
                // NewCatheters rebuilds every row from the defaults scaled by each analyte's
                // current unit, so it relies on the constructor having already filled
                // parameterAnalyte.
                NewCatheters(catheterLocations);
            }
            return uniqueInstance;
        }

        /// <summary>
        /// Returns null until the overload that takes a controller has run once; callers that use
        /// this form must run after setup.
        /// </summary>
        public static IscusParameters GetUniqueInstance()
        {
            return uniqueInstance;
        }

        /// <summary>
        /// Private so that instances come only from GetUniqueInstance. It fills the static
        /// per-analyte list, one entry per name in Analytes.Name, with the default maximum and
        /// normal level for each analyte. A second pass then asks the controller for each analyte's
        /// display unit. The controller must therefore be non-null here, because the second loop
        /// calls it directly.
        /// </summary>
        private IscusParameters(string[] catheterLocations, IViewController anIViewController)
        {
            theIViewController = anIViewController;
            // The chart time scale starts at 24 hours. A TimeScale element read from file replaces
            // it later.
            TimeScale = XIntervalEnum.hours24;

            // The array length follows Analytes.Name, and FindAnalyte later maps names to these
            // positions. The catheter table's first dimension uses the same index for each
            // analyte.
            parameterAnalyte = new ParameterAnalyte[Analytes.Name.Length];
            for (int i = 0; i < parameterAnalyte.Length; i++)
            {
                parameterAnalyte[i] = new ParameterAnalyte(
                    Analytes.Name[i], 
                    "mM", // Default unit, to be overridden by theIViewController.GetDisplayUnitForAnalyte
                    Analytes.DefaultMaxValue[i], 
                    Analytes.DefaultNormalIntervalLevel[i]
                );
            }

            // Set initial units
            for (int i = 0; i < parameterAnalyte.Length; i++)
            {
                // The units are kept apart from construction so that every analyte exists before
                // the controller is asked. NewCatheters and UpdateCatheters later pass these units
                // to GetConversionFactor to scale the default limits.
                parameterAnalyte[i].Unit = theIViewController.GetDisplayUnitForAnalyte(parameterAnalyte[i].Name);
            }
        }

        /// <summary>
        /// Each of these three static setters also copies the value into the matching static flag
        /// on XYPoint, so plotted points follow the setting at once. The setting must go through
        /// the property; assigning the backing field alone leaves XYPoint unchanged.
        /// </summary>
        public static bool ShowOutsideReportableRanges {
            get { return _ShowOutsideReportableRanges; }
            set
            {
                _ShowOutsideReportableRanges = value;
                XYPoint.ShowOutsideReportableRange = _ShowOutsideReportableRanges;
            }
        }
        /// <summary>
        /// Same pattern as above: the stored flag and XYPoint.ShowUnderDetectionLimit are set
        /// together.
        /// </summary>
        public static bool ShowUnderDetectionLimit {
            get { return _ShowUnderDetectionLimit; }
            set
            {
                _ShowUnderDetectionLimit = value;
                XYPoint.ShowUnderDetectionLimit = _ShowUnderDetectionLimit;
            }
        }
        /// <summary>
        /// Same pattern as above: the stored flag and XYPoint.ShowAboveLinearityInterval are set
        /// together.
        /// </summary>
        public static bool ShowAboveLinearityInterval {
            get { return _ShowAboveLinearityInterval; }
            set
            {
                _ShowAboveLinearityInterval = value;
                XYPoint.ShowAboveLinearityInterval = _ShowAboveLinearityInterval;
            }
        }

        #region "Directory and typeconv methods"
        /// <summary>
        /// Lists the sub-directories of the applications settings folder on the USB root when onUSB
        /// is true, otherwise on the SD card root. Each returned directory can be passed as a
        /// sub-directory to ReadXML or WriteXML, which combine it with the settings file name.
        /// </summary>
        public static string[] GetApplications(bool onUSB)
        {
            if (ApplicationDirExists(onUSB))
            {
                if (onUSB)
                    return System.IO.Directory.GetDirectories(@"\Hard Disk\" + APPLICATIONS_DIR);
                else
                    return System.IO.Directory.GetDirectories(@"\SDMEM\" + APPLICATIONS_DIR);
            }

            // Returns null rather than an empty array when the folder is missing on the chosen
            // medium, so callers must test for null before iterating.
            return null;
        }

        /// <summary>
        /// Uses the SD card, because false selects the \SDMEM\ root in the overload below.
        /// </summary>
        public static bool ApplicationDirExists()
        {
            return ApplicationDirExists(false);
        }

        /// <summary>
        /// USB true checks the \Hard Disk\ root; false checks the \SDMEM\ root. These are the same
        /// roots that GetApplications lists.
        /// </summary>
        public static bool ApplicationDirExists(bool USB)
        {
            if (USB)
                return System.IO.Directory.Exists(@"\Hard Disk\" + APPLICATIONS_DIR);
            return System.IO.Directory.Exists(@"\SDMEM\" + APPLICATIONS_DIR);
        }
        /// <summary>
        /// Only the SDCard and USB sources are checked here. Every other source, including SMC and
        /// NetworkStore, reports false even when a file exists there.
        /// </summary>
        public static bool XMLFileExistsOnMedia(XMLSource xmlSource)
        {
            switch (xmlSource)
            {
                case XMLSource.SDCard:
                    return System.IO.File.Exists("\\SDMEM\\" + XML_FILE);
                case XMLSource.USB:
                    return System.IO.File.Exists(@"\Hard Disk\" + XML_FILE);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Same check as the SDCard case above, using the fixed \SDMEM\ root.
        /// </summary>
        public static bool XMLFileExistsOnSDCard()
        {
            return System.IO.File.Exists(@"\SDMEM\" + XML_FILE);
        }

        /// <summary>
        /// The sub-directory is joined with a backslash by string concatenation. A subDir that
        /// already ends in a backslash therefore yields a doubled separator, which the file system
        /// call receives as it is.
        /// </summary>
        public static bool XMLFileExistsOnMedia(string subDir)
        {
            return System.IO.File.Exists(subDir + @"\" + XML_FILE);
        }

        /// <summary>
        /// Same check as the USB case above, using the fixed \Hard Disk\ root.
        /// </summary>
        public static bool XMLFileExistsOnUSB()
        {
            return System.IO.File.Exists(@"\Hard Disk\" + XML_FILE);
        }
        #endregion

        #region "XML read+write"
        /// <summary>
        /// Writes to a sub-directory on the SD card. An empty string falls back to the \SDMEM\ root
        /// in the overload below.
        /// </summary>
        public static void WriteXML(string subSDDir)
        {
            WriteXML(subSDDir, XMLSource.SDCard);
        }

        /// <summary>
        /// Writes to the root of the given medium, because the empty sub-directory selects the
        /// fixed root path.
        /// </summary>
        public static void WriteXML(XMLSource xmlSource)
        {
            WriteXML("", xmlSource);
        }

        /// <summary>
        /// Builds the target path, deletes any old file, refreshes the catheter table from the
        /// form, and writes all settings as an indented UTF-16 XML document. The element names
        /// written here are the ones DoReadXML switches on, so a rename on one side must be made on
        /// the other.
        /// </summary>
        public static void WriteXML(string subSDDir, XMLSource xmlSource)
        {
            string fileName = "";

            // For SDCard and USB a non-empty sub-directory replaces the root path. SMC always uses
            // the \NAND Store\ root and ignores the sub-directory.
            switch (xmlSource)
            {
                case XMLSource.SDCard:
                    if (subSDDir != "")
                        fileName = Path.Combine(subSDDir, XML_FILE);
                    else
                        fileName = @"\SDMEM\" + XML_FILE;
                    break;

                case XMLSource.USB:
                    if (subSDDir != "")
                        fileName = Path.Combine(subSDDir, XML_FILE);
                    else
                        fileName = @"\Hard Disk\" + XML_FILE;
                    break;

                // SMC does not look at subSDDir, so WriteXML with a sub-directory and SMC still
                // writes to the \NAND Store\ root.
                case XMLSource.SMC:
                    fileName = @"\NAND Store\" + XML_FILE;
                    break;
            }

            try
            {
                // The old file is removed before a new writer is opened on the same name. The loop
                // below waits until the delete becomes visible.
                System.IO.File.Delete(fileName);

                // Make sure that the file is removed, that file system operations happens asynchronously
                while (System.IO.File.Exists(fileName))
                    System.Windows.Forms.Application.DoEvents();

                try
                {
                    // Encoding.Unicode writes UTF-16 with a byte order mark; XmlTextReader in
                    // DoReadXML detects that encoding when loading.
                    XmlTextWriter textWriter = new XmlTextWriter(fileName, Encoding.Unicode);
                    try
                    {
                        // The form's sorted catheter list is taken as the current set.
                        // UpdateCatheters then adds columns for new names and drops columns for
                        // names no longer present, so the file matches what the form shows.
                        FormIscusParameters iscusParams = FormIscusParameters.GetUniqueInstance(theIViewController);
                        string[] catheterLocations = iscusParams.GetCatheterLocationsSorted();
                        // If the form's list has the same names as the table, UpdateCatheters
                        // returns without change. Otherwise the rebuilt table keeps values for
                        // surviving names and gives new names scaled defaults.
                        UpdateCatheters(catheterLocations);
                         System.Windows.Forms.Application.DoEvents();
                        // All scalar settings are flat children of one IscusParameters root,
                        // followed by a single Analytes element. The reader switches on element
                        // names, so their order is free except inside Analytes.
                        textWriter.WriteStartDocument();
                        textWriter.Formatting = Formatting.Indented;
                        textWriter.WriteStartElement("IscusParameters");
                        // Each value is written with its ToString. Booleans become "True" or
                        // "False", which is the exact, case-sensitive text the reader compares
                        // against. Enums become their member names, which the reader matches with
                        // Equals against the enum's ToString.
                        textWriter.WriteElementString("AnalysisOrder", AnalysisOrder.ToString());
                        textWriter.WriteElementString("TimeScale", TimeScale.ToString());
                        textWriter.WriteElementString("BatchInterval", BatchInterval.ToString());
                        textWriter.WriteElementString("NrOfPatientPositions", NrOfPatientPositions.ToString());
                        textWriter.WriteElementString("FadingValue", FadingValue.ToString());
                        textWriter.WriteElementString("FadingTrend", FadingTrend.ToString());
                        textWriter.WriteElementString("StartingHour", StartingHour.ToString());
                        textWriter.WriteElementString("AutomaticPrintOut", AutomaticPrintOut.ToString());
                        // The print time is split into two integer elements. For example, 07:30
                        // becomes DailyPrintTimeHour 7 and DailyPrintTimeMinute 30, and the reader
                        // rebuilds it from both.
                        textWriter.WriteElementString("DailyPrintTimeHour", DailyPrintTime.Hours.ToString());
                        textWriter.WriteElementString("DailyPrintTimeMinute", DailyPrintTime.Minutes.ToString());
                        textWriter.WriteElementString("Sound", Sound.ToString());
                        textWriter.WriteElementString("ClickFile", ClickFile);
                        textWriter.WriteElementString("TrendReminder", TrendReminder.ToString());
                        textWriter.WriteElementString("OutsideNormalIntervalIndicator", OutsideNormalIntervalIndicator.ToString());
                        textWriter.WriteElementString("SendDataToHost", SendDataToHost.ToString());
                        textWriter.WriteElementString("RemoteDataHost", RemoteDataHost);
                        textWriter.WriteElementString("RemoteDataPort", RemoteDataPort);
                        textWriter.WriteElementString("Protocol", Protocol.ToString());
                        textWriter.WriteElementString("SendDataOnSerialPort", SendDataOnSerialPort.ToString());
                        textWriter.WriteElementString("SendLogToHost", SendLogToHost.ToString());
                        textWriter.WriteElementString("RemoteLogHost", RemoteLogHost);
                        textWriter.WriteElementString("RemoteLogPort", RemoteLogPort);
                        textWriter.WriteElementString("AutomaticallyReconnectToNetwork", AutomaticallyReconnectToNetwork.ToString());
                        textWriter.WriteElementString("UseNetworkStore", UseNetworkStore.ToString());
                        textWriter.WriteElementString("NetworkStore", NetworkStore);
                        textWriter.WriteElementString("MicrovialType", MicrovialType.ToString());
                        textWriter.WriteElementString("UseCassetteCode", UseCassetteCode.ToString());
                        textWriter.WriteElementString("AutoControlRunAtReagentChange", AutoControlRunAtReagentChange.ToString());
                        textWriter.WriteElementString("AutoControlRunAfterCalibration", AutoControlRunAfterCalibration.ToString());
                        // Only whole hours are kept, because the cast truncates. An interval of
                        // 6.5 hours is written as "6" and reads back as 6 hours.
                        textWriter.WriteElementString("AutoControlRunRegularlyInterval", ((int)AutoControlRunRegularlyInterval.TotalHours).ToString());
                        textWriter.WriteElementString("UseVialID", UseVialID.ToString());
                        textWriter.WriteElementString("LogErrors", LogErrors.ToString());
                        textWriter.WriteElementString("LogRunInfo", LogRunInfo.ToString());
                        textWriter.WriteElementString("UseSIP", UseSIP.ToString());
                        textWriter.WriteElementString("LockAnalysisPositions", LockAnalysisPositions.ToString());
                        textWriter.WriteElementString("ConfirmBottle", ConfirmBottle.ToString());
                        // Truncated to whole hours, the same way as the control run interval
                        // above.
                        textWriter.WriteElementString("CalibrationInterval", ((int)CalibrationInterval.TotalHours).ToString());
                        textWriter.WriteElementString("StartInRemoteMode", StartInRemoteMode.ToString());
                        textWriter.WriteElementString("StartFTP", StartFTP.ToString());
                        textWriter.WriteElementString("TemperatureInCelsius", TemperatureInCelsius.ToString());
                        textWriter.WriteElementString("PrinterAskBeforePrinting", PrinterAskBeforePrinting.ToString());
                        textWriter.WriteElementString("DelayBeforeAutomaticScroll", DelayBeforeAutomaticScroll.ToString());
                        // These three read their properties, and the reader assigns the same
                        // properties, so loading a file also updates the XYPoint display flags.
                        textWriter.WriteElementString("ShowOutsideReportableRanges", ShowOutsideReportableRanges.ToString());
                        textWriter.WriteElementString("ShowAboveLinearityInterval", ShowAboveLinearityInterval.ToString());
                        textWriter.WriteElementString("ShowUnderDetectionLimit", ShowUnderDetectionLimit.ToString());
                        textWriter.WriteElementString("ShowCellTemperature", ShowCellTemperature.ToString());
                        // The invariant culture always writes a point separator, for example
                        // "-0.25". The reader passes the text through GetDouble, which converts
                        // either point or comma to the current culture's separator.
                        textWriter.WriteElementString("CellTemperatureOffset", CellTemperatureOffset.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        textWriter.WriteElementString("CellTemperatureTooLow", CellTemperatureTooLow.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        textWriter.WriteElementString("CellTemperatureTooHigh", CellTemperatureTooHigh.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        textWriter.WriteElementString("DataStructureHidden", DataStructureHidden.ToString());
                        textWriter.WriteElementString("AddToLogfile", AddToLogfile.ToString());
                        textWriter.WriteElementString("SuppressTime", SuppressTime.ToString());
                        textWriter.WriteElementString("ResetCalibrationHistory", ResetCalibrationHistory.ToString());
                        textWriter.WriteElementString("MoveCLIAAt", MoveCLIAAt.ToString());
                        textWriter.WriteElementString("SampleInjections", SampleInjections.ToString());
                        textWriter.WriteElementString("IncludeResultsInCLIALog", IncludeResultsInCLIALog.ToString());
                        textWriter.WriteElementString("ForceFan", ForceFan.ToString());
                        textWriter.WriteElementString("ChangeID", ChangeID.ToString());
                        textWriter.WriteElementString("FocusOnVialIDWhenVialInserted", FocusOnVialIDWhenVialInserted.ToString());
                        textWriter.WriteElementString("UseBarcodeScanner", UseBarcodeScanner.ToString());
                        textWriter.WriteElementString("SecondCalibrationDelay", SecondCalibrationDelay.ToString());
                        textWriter.WriteElementString("AirGapIssueShowInServiceLog", AirGapIssueShowInServiceLog.ToString());
                        textWriter.WriteElementString("AirGapIssueProcess", AirGapIssueProcess.ToString());
                        textWriter.WriteElementString("ScreenSaver", ScreenSaver.ToString());
                        textWriter.WriteElementString("QCDataLog", QCDataLog.ToString());
                        textWriter.WriteElementString("DefaultLinearityIntervalPyruvate", DefaultLinearityIntervalPyruvate.ToString());
                        textWriter.WriteElementString("ArchiveLimitMonths", ArchiveLimitMonths.ToString());
                        textWriter.WriteElementString("ASTMQC", ASTMQC.ToString());
                        textWriter.WriteElementString("HideReturnPumpRI", HideReturnPumpRI.ToString());
                        textWriter.WriteElementString("TipVolume", TipVolume.ToString());
                        textWriter.WriteElementString("RinsingFluidWarning", RinsingFluidWarning.ToString());
                        textWriter.WriteElementString("ReturnPumpSpeedHigh", ReturnPumpSpeedHigh.ToString());
                        textWriter.WriteElementString("AdmissionChangeAllow", AdmissionChangeAllow.ToString());
                        textWriter.WriteElementString("ServiceCodeProtection", ServiceCodeProtection.ToString());
                        textWriter.WriteElementString("ReturnPumpRunsInARow", ReturnPumpRunsInARow.ToString());
                        // This double uses the current culture, and the reader parses it with
                        // double.Parse under the current culture. A file is read back as written
                        // only while both sides use the same decimal separator.
                        textWriter.WriteElementString("MMRC_LEVEL", MMRC_LEVEL.ToString());
                        textWriter.WriteElementString("MinMaxInIntervalCheck", MinMaxInIntervalCheck.ToString());
                        textWriter.WriteElementString("PyruvatePreclinicalLinearityLimit", PyruvatePreclinicalLinearityLimit.ToString());
                        textWriter.WriteElementString("NetworkErrorsLog", NetworkErrorsLog.ToString());
                        textWriter.WriteElementString("CliaNominalCLCALC", CliaNominalCLCALC.ToString());
                        textWriter.WriteElementString("CliaLevelsCalc", CliaLevelsCalc.ToString());
                        textWriter.WriteElementString("CliaNominalCLManualCalc", CliaNominalCLManualCalc.ToString());
                        textWriter.WriteElementString("CheckLotNumber", CheckLotNumber.ToString());
                        textWriter.WriteElementString("AutosaveServiceLogAtReagentSwitch", AutosaveServiceLogAtReagentSwitch.ToString());
                        // The nested block is Analytes > Analyte > Name, Unit, then one
                        // CatheterLocation for each catheter column. The reader needs Name before
                        // the locations and Catheter before the values inside each location, which
                        // is the order written here.
                        textWriter.WriteStartElement("Analytes");
                        // Iterates the static name list rather than parameterAnalyte, then maps
                        // each name back to its index. Names that FindAnalyte cannot locate are
                        // skipped without output.
                        foreach (string analyte in Analytes.Name)
                        {
                            // DoEvents keeps the UI message loop running while the nested block is
                            // written.
                            System.Windows.Forms.Application.DoEvents();
                            // a is both the parameterAnalyte index and the first index into
                            // parameterCatheter, so both arrays must keep the same analyte order.
                            int a = FindAnalyte(analyte);
                            if (a >= 0)
                            {
                                textWriter.WriteStartElement("Analyte");
                                textWriter.WriteElementString("Name", analyte);
                                if (analyte == "LPRatio")
                                {
                                    textWriter.WriteElementString("Unit", "None");//LP Ratio is unitless.
                                }
                                else if (analyte == "LGRatio")
                                {
                                    textWriter.WriteElementString("Unit", "None");//LG Ratio is unitless.
                                }
                                else
                                {
                                    textWriter.WriteElementString("Unit", parameterAnalyte[a].Unit);
                                }
                                // One CatheterLocation for each column of the catheter table.
                                // After the UpdateCatheters call above, the columns are in the
                                // order of the form's sorted list.
                                for (int j = 0; j < parameterCatheter.GetLength(1); j++)
                                { 
                                    textWriter.WriteStartElement("CatheterLocation");
                                    // The Catheter name comes first in each location, because the
                                    // reader resolves the column index from it before it stores
                                    // any value that follows.
                                    textWriter.WriteElementString("Catheter", parameterCatheter[a, j].Name);
                                    if (j >= 0)
                                    {
                                        // These doubles use the invariant culture, matching how
                                        // DoReadXML parses them with InvariantParse.
                                        textWriter.WriteElementString("YScaleMin", parameterCatheter[a, j].YScaleMin.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                        textWriter.WriteElementString("YScaleMax", parameterCatheter[a, j].YScaleMax.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                        textWriter.WriteElementString("UseNormalInterval", parameterCatheter[a, j].UseNormalInterval.ToString());
                                        textWriter.WriteElementString("NormalIntervalMin", parameterCatheter[a, j].NormalIntervalMin.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                        textWriter.WriteElementString("NormalIntervalMax", parameterCatheter[a, j].NormalIntervalMax.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                    // Closes CatheterLocation; the WriteEndElement after the loop
                                    // closes the Analyte element.
                                    textWriter.WriteEndElement();
                                }
                                textWriter.WriteEndElement();

                            }
                        }
                        // Closes Analytes. WriteEndDocument then closes the root and any other
                        // elements still open.
                        textWriter.WriteEndElement();
                        textWriter.WriteEndDocument();
                    }
                    finally
                    {
                        // Closing in finally releases the file handle even if building the
                        // catheter list or writing throws part way through.
                        textWriter.Close();
                    }
                }
                catch (Exception err)
                {
                    throw err;
                }

            }
            catch (Exception err)
            {
                throw err;
            }

        }



        /// <summary>
        /// Loads settings from the SD card, or from a sub-directory in place of its root, and
        /// refreshes the form. It returns true only when the file named catheters that the table
        /// did not have. A missing or unreadable file also returns false, so the result cannot tell
        /// "no file" apart from "no new catheters".
        /// </summary>
        public static bool ReadXML(string subSDDir)
        {
            bool newCatheterFound = false;

            // On the first pass, values for unknown catheters are skipped because FindCatheter
            // returns -1. Those names are handed to the controller and the pass reports true.
            if (DoReadXML(subSDDir))
            {
                FormIscusParameters iscusParams = FormIscusParameters.GetUniqueInstance(theIViewController);
                string[] catheterLocations = iscusParams.GetCatheterLocationsSorted();
                // Rebuilds the table against the form's sorted catheter list, adding columns for
                // the names just registered and keeping the values already read for existing
                // columns.
                UpdateCatheters(catheterLocations);
                // The second pass reads the same file against the widened table, so values for
                // catheters that now have a column are stored. Its return value is not used.
                DoReadXML(subSDDir);
                newCatheterFound = true;
            }

            // The form is refreshed in every case, whether or not the file loaded. ReadFirstTime
            // is then set true, even when nothing was read.
            FormIscusParameters.GetUniqueInstance(theIViewController).PrepareFields(true);
            ReadFirstTime = true;

            return newCatheterFound;
        }

        /// <summary>
        /// Same sequence as the string overload, but the file path comes from the chosen medium's
        /// root. It returns true only when new catheters were found.
        /// </summary>
        public static bool ReadXML(XMLSource xmlSource)
        {
            bool newCatheterFound = false;

            if (DoReadXML(xmlSource))
            {
                FormIscusParameters iscusParams = FormIscusParameters.GetUniqueInstance(theIViewController);
                string[] catheterLocations = iscusParams.GetCatheterLocationsSorted();
                UpdateCatheters(catheterLocations);
                DoReadXML(xmlSource);
                newCatheterFound = true;
            }

            FormIscusParameters.GetUniqueInstance(theIViewController).PrepareFields(true);
            ReadFirstTime = true;

            return newCatheterFound;
        }


        /// <summary>
        /// A bare single read: no catheter rebuild, no second pass, no form refresh and no change
        /// to ReadFirstTime. The caller must do those steps if it needs them.
        /// </summary>
        public static bool ReadXML(string subDir, XMLSource xmlSource)
        {
            return DoReadXML(subDir, xmlSource);
        }

        /// <summary>
        /// Reads from the root of the given medium, because an empty sub-directory selects the root
        /// path.
        /// </summary>
        private static bool DoReadXML(XMLSource xmlSource)
        {
            return DoReadXML("", xmlSource);
        }

        /// <summary>
        /// Treats the argument as a directory on the SD card source.
        /// </summary>
        private static bool DoReadXML(string subSDDir)
        {
            return DoReadXML(subSDDir, XMLSource.SDCard);
        }

        /// <summary>
        /// Chooses the file, loads it into an XmlDocument and applies each known child element of
        /// the root to the matching static field. Elements that are absent keep their current
        /// values, and unknown element names are ignored. It returns false when the file cannot be
        /// loaded. Otherwise it returns whether any Catheter name in the file was missing from the
        /// table; those names are also passed to the controller's AddCatheterLocation.
        /// </summary>
        private static bool DoReadXML(string subSDDir, XMLSource xmlSource)
        {
            int batch = 0;
            int minute = 0;
            int hour = 0;
            XmlTextReader textReader = null;
            bool newCatheterFound = false;

            // The \NAND Store\ path is the starting value, so a NetworkStore source with
            // UseNetworkStore false, or any source the switch does not list, reads from there.
            string fileName = @"\NAND Store\" + XML_FILE;

            switch (xmlSource)
            {
                case XMLSource.SDCard:
                    // A sub-directory replaces the root path entirely, for USB too.
                    if (subSDDir != "")
                        fileName = Path.Combine(subSDDir, XML_FILE);
                    else
                        fileName = Path.Combine(@"\SDMEM\", XML_FILE);
                    break;
                case XMLSource.USB:
                    if (subSDDir != "")
                        fileName = Path.Combine(subSDDir, XML_FILE);
                    else
                        fileName = Path.Combine(@"\Hard Disk\", XML_FILE);
                    break;

                // NetworkStore is the path loaded earlier, so this source needs the store settings
                // to be in memory already, for example from a prior read of another medium.
                case XMLSource.NetworkStore:
                    if (UseNetworkStore)
                    {
                        fileName = System.IO.Path.Combine(NetworkStore, XML_FILE);
                    }
                    break;
                case XMLSource.SMC:
                    fileName = Path.Combine(@"\NAND Store\", XML_FILE);
                    break;
            }

            XmlDocument xmlDoc = new XmlDocument();


            // Load the file, if not exists return false
            try
            {
                // Any failure to open or parse, such as a missing file or malformed XML, lands in
                // the catch below and gives false. No field has been changed at that point.
                textReader = new XmlTextReader(fileName);
                // With no resolver, the reader fetches no external entities or DTDs that a
                // document references.
                textReader.XmlResolver = null;
                xmlDoc.Load(textReader);

            }
            catch
            {
                if (textReader != null)
                {
                    textReader.Close();
                }
                // The reader is closed here because the finally block further down only covers the
                // parsing stage.
                return false;
            }

            try
            {
                // Only direct children of the root are examined; the Analytes element is walked
                // separately in its own case.
                XmlNode root = xmlDoc.DocumentElement;
                XmlNodeList childNodes = root.ChildNodes;

                // The whole walk sits in one try whose catch is empty. An exception outside a
                // case's own try, such as an empty TimeScale, AnalysisOrder or Protocol element
                // where FirstChild is null, stops processing of all later elements but keeps the
                // values already applied.
                foreach (XmlNode childNode in childNodes)
                {
                    switch (childNode.Name)
                    {
                        case "TimeScale":
                            // Only the nine listed names change the scale; any other text leaves
                            // TimeScale at its current value.
                            switch (childNode.FirstChild.Value)
                            {
                                case "hours1":
                                    TimeScale = XIntervalEnum.hours1;
                                    break;
                                case "hours2":
                                    TimeScale = XIntervalEnum.hours2;
                                    break;
                                case "hours4":
                                    TimeScale = XIntervalEnum.hours4;
                                    break;
                                case "hours6":
                                    TimeScale = XIntervalEnum.hours6;
                                    break;
                                case "hours12":
                                    TimeScale = XIntervalEnum.hours12;
                                    break;
                                case "hours24":
                                    TimeScale = XIntervalEnum.hours24;
                                    break;
                                case "hours48":
                                    TimeScale = XIntervalEnum.hours48;
                                    break;
                                case "hours72":
                                    TimeScale = XIntervalEnum.hours72;
                                    break;
                                case "hours96":
                                    TimeScale = XIntervalEnum.hours96;
                                    break;
                            }
                            break;
                        case "AnalysisOrder":
                             // Compares against the public order constants. Any text other than
                             // Time or Random, including Normal itself, selects NormalOrder.
                             switch (childNode.FirstChild.Value)
                             {
                                case TimeOrder:
                                    AnalysisOrder = TimeOrder;
                                    break;
                                case RandomOrder:
                                    AnalysisOrder = RandomOrder;
                                    break;
                                default:  // As otherwise, Normal Order Should be used
                                    AnalysisOrder = NormalOrder;
                                    break;
                             } 
                            break;
                        case "BatchInterval":
                            try
                            {
                                // The parsed value is stored without a range check. Text that is
                                // empty or not an integer gives 60.
                                batch = int.Parse(childNode.FirstChild.Value);
                                BatchInterval = batch;
                            }
                            catch
                            {
                                BatchInterval = 60;
                            }
                            break;
                        case "NrOfPatientPositions":
                            try
                            {
                                int pos = int.Parse(childNode.FirstChild.Value);
                                // Only 1 to 8 is accepted. For example, 12 parses but keeps the
                                // previous count, while "x" fails to parse and sets 8.
                                if ((pos > 0) && (pos < 9))
                                    NrOfPatientPositions = pos;
                            }
                            catch
                            {
                                NrOfPatientPositions = 8;
                            }
                            break;
                        case "FadingValue":
                            try
                            {
                                // No range check; a parse failure sets 90. FadingTrend below
                                // follows the same pattern with 180.
                                int fade = int.Parse(childNode.FirstChild.Value);
                                FadingValue = fade;
                            }
                            catch
                            {
                                FadingValue = 90;
                            }
                            break;
                        case "FadingTrend":
                            try
                            {
                                int fade = int.Parse(childNode.FirstChild.Value);
                                FadingTrend = fade;
                            }
                            catch
                            {
                                FadingTrend = 180;
                            }
                            break;
                        case "StartingHour":
                            try
                            {
                                // Unparsable or empty text sets hour 0. Any parsed integer, even
                                // one outside 0 to 23, is stored as it is.
                                StartingHour = int.Parse(childNode.FirstChild.Value);
                            }
                            catch
                            {
                                StartingHour = 0;
                            }
                            break;
                        case "AutomaticPrintOut":
                            try
                            {
                                // Booleans whose field defaults to false use this pattern: set
                                // false, then true only for the exact text "True". "true" or "1"
                                // gives false, and an empty element throws inside the try after
                                // the reset, so it also stays false.
                                AutomaticPrintOut = false;
                                if (childNode.FirstChild.Value == "True")
                                    AutomaticPrintOut = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "DailyPrintTimeHour":
                            try
                            {
                                // hour and minute are locals that persist across the loop, so
                                // whichever element comes second yields the full time. With Hour 7
                                // then Minute 30, the first step gives 07:00 and the second 07:30.
                                // A failed parse only resets the local and leaves DailyPrintTime
                                // as it was.
                                hour = int.Parse(childNode.FirstChild.Value);
                                DailyPrintTime = TimeSpan.FromHours(hour);
                                DailyPrintTime = DailyPrintTime.Add(TimeSpan.FromMinutes(minute));
                            }
                            catch
                            {
                                hour = 0;
                            }
                            break;
                        case "DailyPrintTimeMinute":
                            try
                            {
                                // Same rebuild from the other side: with Minute 30 read before
                                // Hour 7, this gives 00:30 and the hour step gives 07:30. The
                                // minute value is not limited, so 90 adds an hour and a half.
                                minute = int.Parse(childNode.FirstChild.Value);
                                DailyPrintTime = TimeSpan.FromHours(hour);
                                DailyPrintTime = DailyPrintTime.Add(TimeSpan.FromMinutes(minute));
                            }
                            catch
                            {
                                minute = 0;
                            }
                            break;
                        case "Sound":
                            try
                            {
                                Sound = false;
                                if (childNode.FirstChild.Value == "True")
                                    Sound = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;

                        case "TrendReminder":
                            try
                            {
                                TrendReminder = false;
                                if (childNode.FirstChild.Value == "True")
                                    TrendReminder = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;

                        case "OutsideNormalIntervalIndicator":
                            try
                            {
                                OutsideNormalIntervalIndicator = false;
                                if (childNode.FirstChild.Value == "True")
                                    OutsideNormalIntervalIndicator = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;

                        case "ClickFile":
                            try
                            {
                                // An empty element throws because FirstChild is null, which falls
                                // back to the default click sound file.
                                ClickFile = childNode.FirstChild.Value;
                            }
                            catch
                            {
                                ClickFile = "menusel.wav";
                            }
                            break;
                        case "SendDataToHost":
                            try
                            {
                                SendDataToHost = false;
                                if (childNode.FirstChild.Value == "True")
                                    SendDataToHost = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "RemoteDataHost":
                            try
                            {
                                // The ToString on a string value is a no-op. An empty element ends
                                // in the catch and clears the host to an empty string; the two
                                // port and log host cases below do the same.
                                RemoteDataHost = childNode.FirstChild.Value.ToString();
                            }
                            catch
                            {
                                RemoteDataHost = "";
                            }
                            break;
                        case "RemoteDataPort":
                            try
                            {
                                RemoteDataPort = childNode.FirstChild.Value.ToString();
                            }
                            catch
                            {
                                RemoteDataPort = "";
                            }
                            break;
                        case "SendDataOnSerialPort":
                            try
                            {
                                SendDataOnSerialPort = false;
                                if (childNode.FirstChild.Value == "True")
                                    SendDataOnSerialPort = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "SendLogToHost":
                            try
                            {
                                SendLogToHost = false;
                                if (childNode.FirstChild.Value == "True")
                                    SendLogToHost = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "RemoteLogHost":
                            try
                            {
                                RemoteLogHost = childNode.FirstChild.Value.ToString();
                            }
                            catch
                            {
                                RemoteLogHost = "";
                            }
                            break;
                        case "RemoteLogPort":
                            try
                            {
                                RemoteLogPort = childNode.FirstChild.Value.ToString();
                            }
                            catch
                            {
                                RemoteLogPort = "";
                            }
                            break;
                        case "AutomaticallyReconnectToNetwork":
                            try
                            {
                                // Default-true booleans invert the pattern: set true, then false
                                // only for the exact text "False". An empty element throws after
                                // the set, so it stays true.
                                AutomaticallyReconnectToNetwork = true;
                                if (childNode.FirstChild.Value == "False")
                                    AutomaticallyReconnectToNetwork = false;
                            }
                            catch
                            {

                            }
                            break;
                        case "UseNetworkStore":
                            try
                            {
                                UseNetworkStore = false;
                                if (childNode.FirstChild.Value == "True")
                                    UseNetworkStore = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "NetworkStore":
                            try
                            {
                                NetworkStore = childNode.FirstChild.Value.ToString();
                            }
                            catch
                            {
                                NetworkStore = "";
                            }
                            break;
                        case "MicrovialType":
                            try
                            {
                                // Any text is accepted, so a value other than the MicroVial or
                                // Chromacol constants is stored unchanged. Only an empty element
                                // falls back to MicroVialString.
                                MicrovialType = childNode.FirstChild.Value.ToString();
                            }
                            catch
                            {
                                MicrovialType = MicroVialString;
                            }
                            break;
                        case "UseCassetteCode":
                            try
                            {
                                UseCassetteCode = false;
                                if (childNode.FirstChild.Value == "True")
                                    UseCassetteCode = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "AutoControlRunAtReagentChange":
                            try
                            {
                                AutoControlRunAtReagentChange = false;
                                if (childNode.FirstChild.Value == "True")
                                    AutoControlRunAtReagentChange = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "AutoControlRunAfterCalibration":
                            try
                            {
                                AutoControlRunAfterCalibration = false;
                                if (childNode.FirstChild.Value == "True")
                                    AutoControlRunAfterCalibration = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "UseVialID":
                            try
                            {
                                UseVialID = false;
                                if (childNode.FirstChild.Value == "True")
                                    UseVialID = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "LogErrors":
                            try
                            {
                                LogErrors = false;
                                if (childNode.FirstChild.Value == "True")
                                    LogErrors = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "LogRunInfo":
                            try
                            {
                                LogRunInfo = false;
                                if (childNode.FirstChild.Value == "True")
                                    LogRunInfo = true;
                            }
                            catch
                            {
                                ;
                            }
                            break;
                        case "AutoControlRunRegularlyInterval":
                            try
                            {
                                // The file holds whole hours, as written by WriteXML; non-integer
                                // text falls back to 6 hours.
                                AutoControlRunRegularlyInterval = TimeSpan.FromHours(int.Parse(childNode.FirstChild.Value));
                            }
                            catch
                            {
                                AutoControlRunRegularlyInterval = TimeSpan.FromHours(6);
                            }
                            break;
                        case "UseSIP":
                            try
                            {
                                UseSIP = true;
                                if (childNode.FirstChild.Value == "False")
                                    UseSIP = false;
                            }
                            catch
                            {
                            }
                            break;
                        case "LockAnalysisPositions":
                            try
                            {
                                // The field is declared false, yet this case sets true for any
                                // text other than the exact "False", and for an empty element.
                                LockAnalysisPositions = true;
                                if (childNode.FirstChild.Value == "False")
                                    LockAnalysisPositions = false;
                            }
                            catch
                            {
                                LockAnalysisPositions = true;
                            }
                            break;
                        case "ConfirmBottle":
                            try
                            {
                                ConfirmBottle = false;
                                if (childNode.FirstChild.Value == "True")
                                    ConfirmBottle = true;
                            }
                            catch
                            {
                            }
                            break;
                        case "CalibrationInterval":
                            try
                            {
                                CalibrationInterval = TimeSpan.FromHours(int.Parse(childNode.FirstChild.Value));
                            }
                            catch
                            {
                                CalibrationInterval = TimeSpan.FromHours(6);
                            }
                            break;
                        case "StartInRemoteMode":
                            try
                            {
                                StartInRemoteMode = true;
                                if (childNode.FirstChild.Value == "False")
                                    StartInRemoteMode = false;
                            }
                            catch
                            {
                                StartInRemoteMode = true;
                            }
                            break;
                        case "StartFTP":
                            try
                            {
                                StartFTP = false;
                                if (childNode.FirstChild.Value == "True")
                                    StartFTP = true;
                            }
                            catch
                            {
                                StartFTP = false;
                            }
                            break;
                        case "TemperatureInCelsius":
                            try
                            {
                                TemperatureInCelsius = true;
                                if (childNode.FirstChild.Value == "False")
                                    TemperatureInCelsius = false;
                            }
                            catch
                            {
                                TemperatureInCelsius = true;
                            }
                            break;
                        case "PrinterAskBeforePrinting":
                            try
                            {
                                PrinterAskBeforePrinting = false;
                                if (childNode.FirstChild.Value == "True")
                                    PrinterAskBeforePrinting = true;
                            }
                            catch
                            {
                                PrinterAskBeforePrinting = false;
                            }
                            break;
                        case "DelayBeforeAutomaticScroll":
                            try
                            {
                                int delay = int.Parse(childNode.FirstChild.Value);
                                DelayBeforeAutomaticScroll = delay;
                            }
                            catch
                            {
                                DelayBeforeAutomaticScroll = 60;
                            }
                            break;
                        case "ShowOutsideReportableRanges":
                            try
                            {
                                ShowOutsideReportableRanges = true;
                                if (childNode.FirstChild.Value == "False")
                                    ShowOutsideReportableRanges = false;
                            }
                            catch
                            {
                                ShowOutsideReportableRanges = true;
                            }
                            break;
                        case "ShowAboveLinearityInterval":
                            try
                            {
                                ShowAboveLinearityInterval = true;
                                if (childNode.FirstChild.Value == "False")
                                    ShowAboveLinearityInterval = false;
                            }
                            catch
                            {
                                ShowAboveLinearityInterval = true;
                            }
                            break;
                        case "ShowUnderDetectionLimit":
                            try
                            {
                                ShowUnderDetectionLimit = true;
                                if (childNode.FirstChild.Value == "False")
                                    ShowUnderDetectionLimit = false;
                            }
                            catch
                            {
                                ShowUnderDetectionLimit = true;
                            }
                            break;
                        case "ShowCellTemperature":
                            try
                            {
                                ShowCellTemperature = false;
                                if (childNode.FirstChild.Value == "True")
                                    ShowCellTemperature = true;
                            }
                            catch
                            {
                                ShowCellTemperature = false;
                            }
                            break;
                        case "CellTemperatureOffset":
                            try
                            {
                                // GetDouble already returns the default on a parse failure. The
                                // catch here covers an empty element, where reading
                                // FirstChild.Value throws before GetDouble is called.
                                CellTemperatureOffset = GetDouble(childNode.FirstChild.Value, -0.25);
                            }
                            catch
                            {
                                CellTemperatureOffset = -0.25;
                            }
                            break;
                        case "CellTemperatureTooLow":
                            try
                            {
                                CellTemperatureTooLow = GetDouble(childNode.FirstChild.Value, 36.4);
                            }
                            catch
                            {
                                CellTemperatureTooLow = 36.4;
                            }
                            break;
                        case "CellTemperatureTooHigh":
                            try
                            {
                                CellTemperatureTooHigh = GetDouble(childNode.FirstChild.Value, 38.4);
                            }
                            catch
                            {
                                CellTemperatureTooHigh = 38.4;
                            }
                            break;
                        case "DataStructureHidden":
                            try
                            {
                                // The try sets true before reading the value, but an empty element
                                // then throws and the catch sets false. Empty therefore means
                                // false here, while any non-empty text other than "False" means
                                // true.
                                DataStructureHidden = true;
                                if (childNode.FirstChild.Value == "False")
                                    DataStructureHidden = false;
                            }
                            catch
                            {
                                DataStructureHidden = false;
                            }
                            break;
                        case "AddToLogfile":
                            try
                            {
                                // Starts from RuledByCLIA and switches only on an exact match with
                                // the Always or Never member names, so unknown text keeps
                                // RuledByCLIA.
                                AddToLogfile = AddToLogfileEnum.RuledByCLIA;
                                if (childNode.FirstChild.Value.Equals(AddToLogfileEnum.Always.ToString()))
                                    AddToLogfile = AddToLogfileEnum.Always;
                                else if (childNode.FirstChild.Value.Equals(AddToLogfileEnum.Never.ToString()))
                                    AddToLogfile = AddToLogfileEnum.Never;
                            }
                            catch
                            {
                                AddToLogfile = AddToLogfileEnum.RuledByCLIA;
                            }
                            break;
                        case "SuppressTime":
                            try
                            {
                                SuppressTime = int.Parse(childNode.FirstChild.Value);
                            }
                            catch
                            {
                                SuppressTime = 60;
                            }
                            break;
                        case "ResetCalibrationHistory":
                            try
                            {
                                ResetCalibrationHistory = ResetCalibrationHistoryEnum.Ask;
                                if (childNode.FirstChild.Value.Equals(ResetCalibrationHistoryEnum.Always.ToString()))
                                    ResetCalibrationHistory = ResetCalibrationHistoryEnum.Always;
                                else if (childNode.FirstChild.Value.Equals(ResetCalibrationHistoryEnum.Never.ToString()))
                                    ResetCalibrationHistory = ResetCalibrationHistoryEnum.Never;
                            }
                            catch
                            {
                                ResetCalibrationHistory = ResetCalibrationHistoryEnum.Ask;
                            }
                            break;
                        case "MoveCLIAAt":
                            try
                            {
                                // Each branch compares against an enum member name. Unmatched text
                                // keeps Never, which the first line of the try already set, so the
                                // final Never branch changes nothing.
                                MoveCLIAAt = MoveCLIAAtEnum.Never;
                                if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.EveryDay.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.EveryDay;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Sunday.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Sunday;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Monday.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Monday;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Tuesday.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Tuesday;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Wednesday.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Wednesday;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Thursday.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Thursday;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Friday.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Friday;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Saturday.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Saturday;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.EveryMonth.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.EveryMonth;
                                else if (childNode.FirstChild.Value.Equals(MoveCLIAAtEnum.Never.ToString()))
                                    MoveCLIAAt = MoveCLIAAtEnum.Never;
                            }
                            catch
                            {
                                MoveCLIAAt = MoveCLIAAtEnum.Never;
                            }
                            break;
                        case "SampleInjections":
                            {
                                try
                                {
                                    SampleInjections = int.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    SampleInjections = 1;
                                }
                                break;
                            }
                        case "IncludeResultsInCLIALog":
                            {
                                try
                                {
                                    IncludeResultsInCLIALog = false;
                                    if (childNode.FirstChild.Value == "True")
                                        IncludeResultsInCLIALog = true;
                                }
                                catch
                                {
                                    IncludeResultsInCLIALog = false;
                                }
                                break;
                            }
                        case "ForceFan":
                            {
                                try
                                {
                                    ForceFan = int.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    ForceFan = 1;
                                }
                                break;
                            }
                        case "ChangeID":
                            {
                                try
                                {
                                    // Only the Ask member name is recognised; every other value,
                                    // including an empty element, ends as RuledByCLIA.
                                    ChangeID = ChangeIDEnum.RuledByCLIA;
                                    if (childNode.FirstChild.Value.Equals(ChangeIDEnum.Ask.ToString()))
                                        ChangeID = ChangeIDEnum.Ask;
                                }
                                catch
                                {
                                    ChangeID = ChangeIDEnum.RuledByCLIA;
                                }
                                break;
                            }
                        case "FocusOnVialIDWhenVialInserted":
                            {
                                try
                                {
                                    FocusOnVialIDWhenVialInserted = false;
                                    if (childNode.FirstChild.Value == "True")
                                        FocusOnVialIDWhenVialInserted = true;
                                }
                                catch
                                {
                                    FocusOnVialIDWhenVialInserted = false;
                                }
                            }
                            break;
                        case "UseBarcodeScanner":
                            {
                                try
                                {
                                    UseBarcodeScanner = false;
                                    if (childNode.FirstChild.Value == "True")
                                        UseBarcodeScanner = true;
                                }
                                catch
                                {
                                    UseBarcodeScanner = false;
                                }
                                break;
                            }
                        case "SecondCalibrationDelay":
                            {
                                try
                                {
                                    SecondCalibrationDelay = int.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    SecondCalibrationDelay = 40;
                                }
                            }
                            break;
                        case "AirGapIssueShowInServiceLog":
                            {
                                try
                                {
                                    AirGapIssueShowInServiceLog = false;
                                    if (childNode.FirstChild.Value == "True")
                                        AirGapIssueShowInServiceLog = true;
                                }
                                catch
                                {
                                    AirGapIssueShowInServiceLog = false;
                                }
                            }
                            break;
                        case "AirGapIssueProcess":
                            {
                                try
                                {
                                    AirGapIssueProcess = false;
                                    if (childNode.FirstChild.Value == "True")
                                        AirGapIssueProcess = true;
                                }
                                catch
                                {
                                    AirGapIssueProcess = false;
                                }
                            }
                             break;
                        case "ScreenSaver":
                             {
                                 try
                                 {
                                     ScreenSaver = int.Parse(childNode.FirstChild.Value);
                                 }
                                 catch
                                 {
                                     ScreenSaver = 0;
                                 }

                             } break;

                        case "QCDataLog":
                            {
                                try
                                {
                                    QCDataLog = false;
                                    if (childNode.FirstChild.Value == "True")
                                        QCDataLog = true;
                                }
                                catch
                                {
                                    QCDataLog = false;
                                }

                            } break;
                        case "DefaultLinearityIntervalPyruvate":
                            {
                                try
                                {
                                    // Only the Low member name selects Low; anything else gives
                                    // Normal.
                                    DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Normal;
                                    if (childNode.FirstChild.Value.Equals(LinearityIntervalEnum.Low.ToString()))
                                        DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Low;
                                }
                                catch
                                {
                                    DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Normal;
                                }
                            } break;
                        case "ArchiveLimitMonths":
                            {
                                try
                                {
                                    // uint.Parse rejects negative text, so "-1" falls back to 6.
                                    // The three uint settings below follow the same rule with
                                    // their own fallbacks.
                                    ArchiveLimitMonths = uint.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    ArchiveLimitMonths = 6;
                                }
                                break;
                            }
                        case "ASTMQC":
                            {
                                try
                                {
                                    ASTMQC = false;
                                    if (childNode.FirstChild.Value == "True")
                                        ASTMQC = true;
                                }
                                catch
                                {
                                    ASTMQC = false;
                                }
                                break;
                            }
                        case "HideReturnPumpRI":
                            {
                                try
                                {
                                    HideReturnPumpRI = false;
                                    if (childNode.FirstChild.Value == "True")
                                        HideReturnPumpRI = true;
                                }
                                catch
                                {
                                    HideReturnPumpRI = false;
                                }
                                break;
                            }
                        case "TipVolume":
                            {
                                try
                                {
                                    TipVolume = uint.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    TipVolume = 0;
                                }
                                break;
                            }
                        case "RinsingFluidWarning":
                            {
                                try
                                {
                                    RinsingFluidWarning = uint.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    RinsingFluidWarning = 0;
                                }
                                break;
                            }
                        case "ReturnPumpSpeedHigh":
                            {
                                try
                                {
                                    ReturnPumpSpeedHigh = uint.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    ReturnPumpSpeedHigh = 80;
                                }
                                break;
                            }
                        case "AdmissionChangeAllow":
                            {
                                try
                                {
                                    AdmissionChangeAllow = false;
                                    if (childNode.FirstChild.Value == "True")
                                        AdmissionChangeAllow = true;
                                }
                                catch
                                {
                                    AdmissionChangeAllow = false;
                                }
                                break;
                            }
                        case "ServiceCodeProtection":
                            {
                                try
                                {
                                    ServiceCodeProtection = false;
                                    if (childNode.FirstChild.Value == "True")
                                        ServiceCodeProtection = true;
                                }
                                catch
                                {
                                    ServiceCodeProtection = false;
                                }
                                break;
                            }
                        case "ReturnPumpRunsInARow":
                            {
                                try
                                {
                                    ReturnPumpRunsInARow = int.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    ReturnPumpRunsInARow = 50;
                                }
                                break;
                            }
                        case "MMRC_LEVEL":
                            {
                                try
                                {
                                    // Parsed with the current culture, the same culture WriteXML
                                    // used to format it. A separator from another culture either
                                    // fails, giving 0.5, or is read as a group separator.
                                    MMRC_LEVEL = double.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    MMRC_LEVEL = 0.5;
                                }
                                break;
                            }
                        case "MinMaxInIntervalCheck":
                            {
                                try
                                {
                                    // An empty element throws after the field is set false, and
                                    // the catch then sets true, so empty means true here.
                                    // Non-empty text other than "True" means false.
                                    MinMaxInIntervalCheck = false;
                                    if (childNode.FirstChild.Value == "True")
                                        MinMaxInIntervalCheck = true;
                                }
                                catch
                                {
                                    MinMaxInIntervalCheck = true;
                                }
                                break;
                            }
                        case "PyruvatePreclinicalLinearityLimit":
                            {
                                try
                                {
                                    PyruvatePreclinicalLinearityLimit = uint.Parse(childNode.FirstChild.Value);
                                }
                                catch
                                {
                                    PyruvatePreclinicalLinearityLimit = 300;
                                }
                                break;
                            }
                        case "NetworkErrorsLog":
                            {
                                try
                                {
                                    NetworkErrorsLog = false;
                                    if (childNode.FirstChild.Value == "True")
                                        NetworkErrorsLog = true;
                                }
                                catch
                                {
                                    NetworkErrorsLog = false;
                                }
                                break;
                            }
                        case "CliaNominalCLCALC":
                            {
                                try
                                {
                                    CliaNominalCLCALC = true;
                                    if (childNode.FirstChild.Value=="False")
                                        CliaNominalCLCALC = false;
                                }
                                catch
                                {
                                    CliaNominalCLCALC = true;
                                }
                                break;
                            }
                        case "CliaLevelsCalc":
                            {
                                try
                                {
                                    CliaLevelsCalc = false;
                                    if (childNode.FirstChild.Value == "True")
                                        CliaLevelsCalc = true;
                                }
                                catch
                                {
                                    CliaLevelsCalc = false;
                                }
                                break;
                            }
                        case "CliaNominalCLManualCalc":
                            {
                                try
                                {
                                    CliaNominalCLManualCalc = false;
                                    if (childNode.FirstChild.Value == "True")
                                        CliaNominalCLManualCalc = true;
                                }
                                catch
                                {
                                    CliaNominalCLManualCalc = false;
                                }
                                break;
                            }
                        case "CheckLotNumber":
                            {
                                try
                                {
                                    CheckLotNumber = true;
                                    if (childNode.FirstChild.Value == "False")
                                        CheckLotNumber = false;
                                }
                                catch
                                {
                                    CheckLotNumber = true;
                                }
                                break;
                            }
                            case "AutosaveServiceLogAtReagentSwitch":
                            {

                                try
                                {
                                    AutosaveServiceLogAtReagentSwitch = true;
                                    if (childNode.FirstChild.Value == "False")
                                        AutosaveServiceLogAtReagentSwitch = false;
                                }
                                catch
                                {
                                    AutosaveServiceLogAtReagentSwitch = true;
                                }
                                    break;
                            }
                        case "Analytes":
                            {
                                // Each child is expected to be an Analyte element. The inner
                                // switch looks only at Name, Unit and CatheterLocation, so other
                                // children are ignored.
                                XmlNodeList analytes = childNode.ChildNodes;
                                foreach (XmlNode analyteNode in analytes)
                                {
                                    // The reset for each analyte means that values under an
                                    // Analyte without a recognised Name are all skipped by the a
                                    // >= 0 guards.
                                    int a = -1;
                                    foreach (XmlNode node in analyteNode.ChildNodes)
                                    {
                                        switch (node.Name)
                                        {
                                            case "Name":
                                                // A name that is not in parameterAnalyte gives -1,
                                                // and every value for that analyte is then dropped.
                                                a = FindAnalyte(node.FirstChild.Value);
                                                break;
                                            case "Unit":
                                                String unitFound= node.FirstChild.Value;
                                                break;
                                            case "CatheterLocation":
                                                {
                                                    // The reset for each location means a location whose
                                                    // Catheter element is missing or unknown stores none
                                                    // of its values.
                                                    int c = -1;
                                                    foreach (XmlNode locationNode in node.ChildNodes)
                                                    {
                                                        switch (locationNode.Name)
                                                        {
                                                            case "Catheter":
                                                                // c stays -1 for an unknown name even after it is
                                                                // registered. This is why ReadXML rebuilds the table
                                                                // and runs a second pass.
                                                                c = FindCatheter(locationNode.FirstChild.Value);
                                                                if (c == -1) // If catheter is new add to FTEIOMS so backwards compatibility is kept
                                                                {
                                                                    theIViewController.AddCatheterLocation(locationNode.FirstChild.Value);
                                                                    newCatheterFound = true;
                                                                }
                                                                break;
                                                            case "UseNormalInterval":
                                                                // Values are stored only when both the analyte row
                                                                // and the catheter column were resolved earlier in
                                                                // the same element. Only the exact texts "True" and
                                                                // "False" change the flag.
                                                                if ((a >= 0) && (c >= 0))
                                                                {
                                                                    switch (locationNode.FirstChild.Value)
                                                                    { 
                                                                        case "True":
                                                                            parameterCatheter[a, c].UseNormalInterval = true;
                                                                            break;
                                                                        case "False":
                                                                            parameterCatheter[a, c].UseNormalInterval = false;
                                                                            break;
                                                                    
                                                                    }
                                                                }
                                                                break;
                                                            case "NormalIntervalMax":
                                                                if ((a >= 0) && (c >= 0))
                                                                {
                                                                    try
                                                                    {
                                                                        // The values are read with the invariant parser,
                                                                        // matching the invariant culture WriteXML uses for
                                                                        // them. A parse failure is swallowed and keeps the
                                                                        // previous value.
                                                                        parameterCatheter[a, c].NormalIntervalMax = MILEDEX.WinCEControls.InvariantParse.DoParse(locationNode.FirstChild.Value);
                                                                    }
                                                                    catch
                                                                    {
                                                                        ;
                                                                    }
                                                                }
                                                                break;
                                                            case "NormalIntervalMin":
                                                                if ((a >= 0) && (c >= 0))
                                                                {
                                                                    try
                                                                    {
                                                                        parameterCatheter[a, c].NormalIntervalMin = MILEDEX.WinCEControls.InvariantParse.DoParse(locationNode.FirstChild.Value);
                                                                    }
                                                                    catch
                                                                    {
                                                                        ;
                                                                    }
                                                                }
                                                                break;
                                                            case "YScaleMax":
                                                                if ((a >= 0) && (c >= 0))
                                                                {
                                                                    try
                                                                    {
                                                                        parameterCatheter[a, c].YScaleMax = MILEDEX.WinCEControls.InvariantParse.DoParse(locationNode.FirstChild.Value);
                                                                    }
                                                                    catch
                                                                    {
                                                                        ;
                                                                    }
                                                                }
                                                                break;
                                                            case "YScaleMin":
                                                                if ((a >= 0) && (c >= 0))
                                                                {
                                                                    try
                                                                    {
                                                                        parameterCatheter[a, c].YScaleMin = MILEDEX.WinCEControls.InvariantParse.DoParse(locationNode.FirstChild.Value);
                                                                    }
                                                                    catch
                                                                    {
                                                                        ;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                    break;
                                                }
                                        }
                                    }
                                }
                                break;
                            }
                        case "Protocol":
                            // An empty Protocol element throws here, outside any inner try, and
                            // the outer catch then ends the walk for every later element.
                            string exportType = childNode.FirstChild.Value;
                            switch (exportType)
                            {
                                // Unknown protocol names fall back to XML.
                                case "XML": Protocol = ExportProtocolEnum.XML; break;
                                case "MILEDEXExt": Protocol = ExportProtocolEnum.MILEDEXExt; break;
                                case "ASTM": Protocol = ExportProtocolEnum.ASTM; break;
                                default: Protocol = ExportProtocolEnum.XML; break;
                            }
                            break;
                    }

                }
            }
            catch
            {
            }
            finally
            {
                // Runs after a successful load, whether the walk finished or was cut short by an
                // exception.
                textReader.Close();
            }

            // True if at least one Catheter name was passed to AddCatheterLocation during this
            // pass, even if the walk stopped early afterwards.
            return newCatheterFound;
        }


        /// <summary>
        /// Scans analytes by name and then that row's columns by catheter name. It returns the
        /// Decimals of the first match, or 1 when either name is not found.
        /// </summary>
        public static int GetDecimalsFromCatheterAndAnalyte(string catheter, string analyte)
        {
            for (int a = 0; a < parameterAnalyte.Length; a++)
            {
                if (analyte == parameterAnalyte[a].Name)
                {
                    for (int j = 0; j < parameterCatheter.GetLength(1); j++)
                    {
                        if (parameterCatheter[a,j].Name == catheter)
                        {
                            return parameterCatheter[a,j].Decimals;
                        }
                    }

                }

            }
            // 1 is the fallback decimal count for unknown analyte or catheter names.
            return 1;
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name, returning the first index or -1. The result
        /// indexes both parameterAnalyte and the first dimension of parameterCatheter.
        /// </summary>
        public static int FindAnalyte(string analyteName)
        {
            for (int i = 0; i < parameterAnalyte.Length; i++)
            {
                if (analyteName == parameterAnalyte[i].Name)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Searches row 0 only. This works because NewCatheters and UpdateCatheters fill every
        /// analyte row from the same name array in the same order, so all rows share the column
        /// names.
        /// </summary>
        public static int FindCatheter(string cathetername)
        {
            for (int j = 0; j < parameterCatheter.GetLength(1); j++)
            {
                if (cathetername == parameterCatheter[0, j].Name)
                {
                    return j;
                }
            }
            return -1;
        }

        /// <summary>
        /// Will add new catheters and remove the old ones
        /// </summary>
        /// <param name="catheters"></param>
        public static void UpdateCatheters(string[] catheters)
        {
            // A null table becomes 8 rows with no columns, so every requested name counts as new
            // and the rebuild below creates it.
            if (parameterCatheter == null)
            {
                parameterCatheter = new ParameterCatheter[8, 0];
            }

            // Trigger on only have the same number of catheters and different
            if (catheters.Length == parameterCatheter.GetLength(1))
            {
                // Example: table columns [A, B] and request [A, C]. The lengths match, A is found,
                // C is not, so the flag is set and the table is rebuilt. A request of [B, A] finds
                // every name and returns early, leaving the columns in their old order [A, B].
                bool hitTopOfList = false;

                for (int i = 0; i < catheters.Length; i++)
                {
                    // The scan runs from the last column down to column 0, so reaching index 0
                    // without a match proves the name is absent from row 0.
                    for (int j = parameterCatheter.GetLength(1) - 1; j >= 0; j--)
                    {
                        if (catheters[i] == parameterCatheter[0, j].ToString())
                        {
                            // found the catheter, break and start with the next
                            break;
                        }
                        else if (j == 0)
                        {
                            // when we are at the top, we have a new catheter
                            hitTopOfList = true;
                        }
                    }
                    if (hitTopOfList)
                    {
                        // if this it true the new catheter has been found and no need to continue
                        break;
                    }
                }

                // if another new catheter has been found already then continue. If not return
                if (!hitTopOfList)
                {
                    // No new catheters found, return and do nothing
                    return;
                }
            }

            // if we are here, there are new catheters and we need to update
            ParameterCatheter[,] newCatheters = new ParameterCatheter[8, catheters.Length];
            // oldCatheterFound and old carry the outcome of the inner search into the copy step.
            // The flag is cleared after each column so the next name starts fresh.
            bool oldCatheterFound = false;
            int old = -1;

            double tempFactor = 1.0;

            // The rebuild always covers analyte rows 0 to 7, so Analytes.DefaultUnit, the other
            // Analytes default arrays and parameterAnalyte need at least eight entries.
            for (int analyte = 0; analyte < 8; analyte++)
            {
                for (int j = 0; j < catheters.Length; j++)
                {
                    for (int i = 0; i < parameterCatheter.GetLength(1); i++)
                    {
                        // If it is a string match save the catheter parameters
                        if (catheters[j] == parameterCatheter[analyte, i].Name)
                        {
                            oldCatheterFound = true;
                            old = i;
                            break;
                        }
                    }
                    if (oldCatheterFound)
                    {
                        // The existing ParameterCatheter object is moved into the new column by
                        // reference, so its scale, normal interval and decimals are kept.
                        newCatheters[analyte, j] = parameterCatheter[analyte, old];
                    }
                    else
                    {
                        // A name that is new to this analyte row gets a fresh entry built from
                        // that analyte's defaults.
                        newCatheters[analyte, j] = new ParameterCatheter();
                        newCatheters[analyte, j].Name = catheters[j];
                        try
                        {
                            // The factor converts from the analyte's default unit to its current
                            // display unit. Any failure, such as an analyte the controller does
                            // not handle, leaves the defaults unscaled with factor 1.0.
                            tempFactor = theIViewController.GetConversionFactor(Analytes.DefaultUnit[analyte], parameterAnalyte[analyte].Unit, Analytes.Name[analyte]);
                        }
                        catch
                        {
                            tempFactor = 1.0;
                        }
                        newCatheters[analyte, j].YScaleMax = Analytes.DefaultMaxValue[analyte] * tempFactor;
                        newCatheters[analyte, j].NormalIntervalMax = Analytes.DefaultNormalIntervalLevel[analyte] * tempFactor;
                        // Minimum and maximum of the normal interval start equal. For example, a
                        // default level of 5 with factor 2 gives both min and max 10, and
                        // YScaleMax becomes the default maximum times 2.
                        newCatheters[analyte, j].NormalIntervalMin = newCatheters[analyte, j].NormalIntervalMax;
                    }
                    oldCatheterFound = false;
                }
            }

            // The old array is replaced in one assignment, so readers see either the old or the
            // new table, never a half-built one.
            parameterCatheter = newCatheters;
        }

        /// <summary>
        /// Discards the whole table and creates one column per given name, with defaults scaled to
        /// each analyte's display unit. Unlike UpdateCatheters, nothing from the old table is kept,
        /// even for names that already existed.
        /// </summary>
        public static void NewCatheters(string[] catheters)
        {
            double tempFactor = 1.0;
            // The array is sized from catheters.Length, so an empty array gives a table with no
            // columns and a null array throws here.
            parameterCatheter = new ParameterCatheter[8, catheters.Length];
            for (int analyte = 0; analyte < 8; analyte++)
            {
                for (int i = 0; i < parameterCatheter.GetLength(1); i++)
                {
                    parameterCatheter[analyte, i] = new ParameterCatheter();
                    parameterCatheter[analyte, i].Name = catheters[i];

                    try
                    {
                        tempFactor = theIViewController.GetConversionFactor(Analytes.DefaultUnit[analyte], parameterAnalyte[analyte].Unit, Analytes.Name[analyte]);
                    }
                    catch
                    {
                        // nothing, the analyte is not handled by this autosampler
                        tempFactor = 1.0;
                    }
                    parameterCatheter[analyte, i].YScaleMax = Analytes.DefaultMaxValue[analyte] * tempFactor;
                    parameterCatheter[analyte, i].NormalIntervalMax = Analytes.DefaultNormalIntervalLevel[analyte] * tempFactor;
                    parameterCatheter[analyte, i].NormalIntervalMin = parameterCatheter[analyte, i].NormalIntervalMax;
                }
            }
        }

        #endregion

        /// <summary>
        /// Accepted values for MicrovialType; MicroVialString is also the fallback when that
        /// element is empty.
        /// </summary>
        public const string MicroVialString = "MicroVial";
        public const string ChromacolString = "Chromacol";

        /// <summary>
        /// Values of AnalysisOrder. DoReadXML matches them as case labels, so they must stay
        /// compile-time constants.
        /// </summary>
        public const string TimeOrder = "Time";
        public const string RandomOrder = "Random";
        public const string NormalOrder = "Normal";

        public const string ETHString = "ETH";

        /// <summary>
        /// Fixed file name, joined to each medium root or sub-directory by the write, read and
        /// exists methods.
        /// </summary>
        private const string XML_FILE = "IscusParameters.xml";
        /// <summary>
        /// Folder under the SD card or USB root whose sub-directories GetApplications lists as
        /// separate settings sets.
        /// </summary>
        public const string APPLICATIONS_DIR = "IscusApplicationsSettings";

        /// <summary>
        /// Set once by GetUniqueInstance; null until the first call that passes a controller.
        /// </summary>
        private static IscusParameters uniqueInstance;
        public static XIntervalEnum TimeScale;
        public static int StartingHour;
        /// <summary>
        /// One entry for each analyte with name, unit, default maximum and normal level, in
        /// Analytes.Name order.
        /// </summary>
        public static ParameterAnalyte[] parameterAnalyte;
        /// <summary>
        /// Indexed [analyte, catheter] with 8 analyte rows; every row holds the same catheter names
        /// in the same column order.
        /// </summary>
        public static ParameterCatheter[,] parameterCatheter;
        public static bool AutomaticPrintOut;
        /// <summary>
        /// Built from the hour and minute elements when reading, and split back into them when
        /// writing.
        /// </summary>
        public static TimeSpan DailyPrintTime;
        public static bool Sound;
        public static bool TrendReminder;
        public static bool OutsideNormalIntervalIndicator;
        public static bool SendDataToHost;
        public static string RemoteDataHost;
        public static string RemoteDataPort;
        public static bool SendDataOnSerialPort;
        public static bool SendLogToHost;
        public static string RemoteLogHost;
        public static string RemoteLogPort;
        public static bool UseNetworkStore;
        public static string NetworkStore;

        /// <summary>
        /// These initial values apply until a file is read, and they stay in place for any element
        /// the file lacks.
        /// </summary>
        public static int BatchInterval = 60;
        public static bool AutomaticallyReconnectToNetwork = false;
        public static string MicrovialType = MicroVialString;
        /// <summary>
        /// Set by the private constructor. The static methods use it for display units, conversion
        /// factors and registering new catheter names.
        /// </summary>
        public static  IViewController theIViewController = null;

        public static string ClickFile = @"menusel.wav";
     
        /// <summary>
        /// Set true by both ReadXML overloads after a read attempt, whether or not the file loaded.
        /// </summary>
        public static bool ReadFirstTime = false;

        public static bool UseSIP = true;
        /// <summary>
        /// Declared false, but DoReadXML sets true for anything other than an exact "False", as
        /// noted in that case.
        /// </summary>
        public static  bool LockAnalysisPositions = false;
        public static bool ConfirmBottle = false;
        public static bool UseCassetteCode = true;
        public static ExportProtocolEnum Protocol = ExportProtocolEnum.XML;
        public static bool AutoControlRunAtReagentChange = true;
        public static bool AutoControlRunAfterCalibration = true;
        /// <summary>
        /// Both intervals are saved and read as whole hours, so only whole-hour values survive a
        /// save and reload.
        /// </summary>
        public static TimeSpan AutoControlRunRegularlyInterval = TimeSpan.FromHours(6);
        public static bool UseVialID = false;
        public static bool LogErrors = true;
        public static bool LogRunInfo = true;

        public static string AnalysisOrder = NormalOrder;
        public static int NrOfPatientPositions = 8;
        public static int FadingValue = 90;
        public static int FadingTrend = 180;
        public static TimeSpan CalibrationInterval = TimeSpan.FromHours(6);

        public static bool StartInRemoteMode = true;
        public static bool StartFTP = false;

        public static bool TemperatureInCelsius = true;
        public static bool PrinterAskBeforePrinting = false;
        public static int DelayBeforeAutomaticScroll = 60;
        public static bool ShowCellTemperature = false;
        /// <summary>
        /// Backing fields for the three display properties; only the properties also update
        /// XYPoint.
        /// </summary>
        private static bool _ShowOutsideReportableRanges = true;
        public static bool _ShowUnderDetectionLimit = true;
        public static bool _ShowAboveLinearityInterval = true;
       
        /// <summary>
        /// Written with the invariant culture and read back through GetDouble, falling back to
        /// these same values when parsing fails.
        /// </summary>
        public static double CellTemperatureOffset = -0.25;
        public static double CellTemperatureTooLow = 36.4;
        public static double CellTemperatureTooHigh = 38.4;
        public static bool   DataStructureHidden = false;
        public static AddToLogfileEnum AddToLogfile = AddToLogfileEnum.RuledByCLIA;
        public static int SuppressTime = 60;
        public static ResetCalibrationHistoryEnum ResetCalibrationHistory = ResetCalibrationHistoryEnum.Ask;
        public static MoveCLIAAtEnum MoveCLIAAt = MoveCLIAAtEnum.Never;
        public static int SampleInjections = 1;
        public static bool IncludeResultsInCLIALog = false;
        /// <summary>
        /// Declared -1, while DoReadXML falls back to 1 when the element cannot be parsed.
        /// </summary>
        public static int ForceFan = -1;
        public static ChangeIDEnum ChangeID = ChangeIDEnum.RuledByCLIA;
        public static bool FocusOnVialIDWhenVialInserted = false;
        public static bool UseBarcodeScanner = false;
        public static int SecondCalibrationDelay = 40;
        public static bool AirGapIssueShowInServiceLog = false;
        public static bool AirGapIssueProcess = false;
        public static int ScreenSaver = 0;
        public static bool QCDataLog = false;
        public static LinearityIntervalEnum DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Normal;
        public static uint ArchiveLimitMonths = 6;
        public static bool ASTMQC = false;
        public static bool HideReturnPumpRI = false;
        public static uint TipVolume = 0;
        public static uint RinsingFluidWarning = 0;
        public static uint ReturnPumpSpeedHigh = 80;
        public static bool AdmissionChangeAllow = false;
        public static bool ServiceCodeProtection = false;
        public static int ReturnPumpRunsInARow = 50;
        public static double MMRC_LEVEL = 0.5;
        public static bool MinMaxInIntervalCheck = true;
        public static uint PyruvatePreclinicalLinearityLimit = 300;
        public static bool NetworkErrorsLog = false;
        public static bool CliaNominalCLCALC = true;
        public static bool CliaLevelsCalc = false;
        public static bool CliaNominalCLManualCalc = false;
        public static bool CheckLotNumber = true;
        public static bool AutosaveServiceLogAtReagentSwitch = true;

        //Sometimes, a double string has a comma seperator and sometimes it has a point as seperator, so lets try to convert
        public static double GetDouble(string value, double defaultValue)
        {
            // Holds the parsed value or the fallback; the method never throws for unparsable text,
            // only for a null value.
            double result;
            //Try parsing in the current culture
            string ss = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Both the point and the comma are replaced, so either form of the number can be
            // parsed.
            string cs = ".";
            string cs2 = ",";
            // Example: in a culture whose separator is a comma, "36.4" becomes "36,4" and parses
            // to 36.4. The replace runs outside the try, so a null value throws. Text with
            // grouping, such as "1,234.5", becomes "1.234.5" in a point culture and yields the
            // default.
            value = value.Replace(cs, ss).Replace(cs2, ss);
            try
            {
                // Parses with the current culture, whose decimal separator is now the only
                // separator left in the text.
                result = double.Parse(value);
            }
            catch
            {
                // Any parse failure, including empty or non-numeric text, returns the caller's
                // default instead.
                result = defaultValue;
            }
            return result;
        }
    }
}
