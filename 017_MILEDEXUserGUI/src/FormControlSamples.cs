/*
 * Builds a text listing of control sample results from the last 30 days in an owner-drawn list
 * box, and copies that same listing to storage and to the printer. Activate reads the samples
 * through the view controller into the cached controlSamples list, then turns them into list
 * lines, filtered by the two show checkboxes and grouped either by day or by analyte depending on
 * the checked sort radio button. The sort and filter handlers rebuild from the cache without
 * reading again. The refresh button and OnShowForm drop the cache so that the next Activate reads
 * afresh. The print button writes whatever lines the list currently holds, so the saved files and
 * printouts always match the screen.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using MILEDEX.Common.GUI.Enums;
using MILEDEX.SeriesBase;
using MILEDEX.WinCEControls;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;

using FontSize = MILEDEX.Printer.XE_50.PrintCommands.FontSize;
using MILEDEX.Common;
using MILEDEX.OSAccess;

namespace MILEDEX.UserGUI
{
    /// <summary>
    /// Form to display control samples.
    /// </summary>
    public partial class FormControlSamples : FormWithTryAction, IForscusForms
    {
        /// <summary>
        /// Sets how an auto control line is worded: normal samples get a plain value line, auto
        /// controls get a result message, and CLIA auto controls are also checked against the CLIA
        /// control levels when their result is OK.
        /// </summary>
        internal enum ControlType
        {
            Normal,
            AutoControl,
            CLIAAutoControl
        }

        /// <summary>
        /// Cache of ControlSamplePoint objects from the last read. When it is null or empty,
        /// Activate is forced to read again, so clearing or nulling it is how a re-read is
        /// requested.
        /// </summary>
        private ArrayList controlSamples;

        #region OnShowForm

        /// <summary>
        ///  Disable <see cref="FormStatus.FormStatusEnable"/>.
        ///  Store last dialog.
        /// </summary>
        public void OnShowForm()
        {
            // The status display is disabled while this form is up, and the dialog is recorded as
            // the last one shown.
            formInitial.FormStatusEnable(false);
            formInitial.SetLastDialog(DialogForm.DialogFormControlSamples);
            // A visible refresh button means a refresh is pending, so the cache is dropped through
            // the same path the button uses before the form settles.
            if (btnRefresh.Visible)
            {
                btnRefresh_Click(this, null);
            }
            formInitial.ActivateStatusMessages();
        }
        #endregion
        #region SaveToFile

        #region DoTheActualSave
        /// <summary>
        /// Overload for the SD card save, which uses the plain file name with no prefix.
        /// </summary>
        private void DoTheActualSave(PatientDataDeviceEnum dataDevice)
        {
            DoTheActualSave(dataDevice, "");
        }

        /// <summary>
        /// Writes the list's current lines, one per line, after a two-line header, to the file
        /// prefix + "ControlSamples.txt" in the storage folder for dataDevice. Because it reads
        /// listBoxControlSamples and not controlSamples, the file holds only what the filters and
        /// sort order currently show.
        /// </summary>
        private void DoTheActualSave(PatientDataDeviceEnum dataDevice, string prefix)
        {
            // A null storage path means there is nowhere to write for this device, so the method
            // returns without creating a file.
            string savePath = FormInitial.GetStoragePath(dataDevice, true);

            if (savePath == null)
            {
                return;
            }

            // The second argument false overwrites any existing file of the same name. For the SD
            // card the name is always the same, while the USB and network names are made unique by
            // their timestamp prefix.
            StreamWriter sw = new StreamWriter(Path.Combine(savePath, prefix + "ControlSamples.txt"), false);
            try
            {
                // write header to file
                sw.WriteLine(formInitial.LocRM.GetString("strIscusID") + " " + formInitial.theIViewController.GetSerialNo());
                sw.WriteLine(formInitial.LocRM.GetString("strControlSamplesReport"));
                

                // List items are written through ToString, so header lines such as cassette,
                // expiry date and day or analyte headings end up in the file exactly as displayed.
                for (int i = 0; i < listBoxControlSamples.Items.Count; i++)
                {
                    // write the control sample information to the file
                    sw.WriteLine(listBoxControlSamples.Items[i].ToString());
                }
            }
            catch
            {
            }
            finally
            {
                // The external-media status set by the caller is reset whether or not the write
                // succeeded.
                formInitial.formStatus.SetExternalMedia();

                try
                {
                    // Close flushes the buffered lines to the file. Any exception from it is
                    // swallowed, just like exceptions from the writes.
                    sw.Close();
                }
                catch
                {
                }
            }
        }
        #endregion

        #endregion
        #region Event-handlers
        #region coloredButtonPrint_Click
        /// <summary>
        /// Print the controlsamples.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        /// <param name="e">
        /// Event parameters.
        /// </param>
        private void coloredButtonPrint_Click(object sender, EventArgs e)
        {
            // Each destination is tried in its own try block, so a failure on one (SD card, USB,
            // network) does not stop the later ones or the print step.
            try
            {
                // The SD card save runs only when its root folder exists. The status shows the SD
                // save while it is written.
                if (Directory.Exists("\\SDMEM\\"))
                {
                    formInitial.formStatus.SetExternalMedia(ExternalMedia.SDCardSave);
                    DoTheActualSave(PatientDataDeviceEnum.SDCard);
                }
            }
            catch
            {
            }

            // Prefix for the USB and network file names: the current date and time, the serial
            // number and a space, followed by "ControlSamples.txt".
            string theFormattedDate = DateTime.Now.ToString("yyyMMdd HHmm") + " " + formInitial.theIViewController.GetSerialNo() + " ";

            try
            {
                // The USB save runs only when its root folder exists.
                if (Directory.Exists("\\Hard Disk\\"))
                {
                    formInitial.formStatus.SetExternalMedia(ExternalMedia.USBMemorySave);
                    DoTheActualSave(PatientDataDeviceEnum.USB, theFormattedDate);
                }
            }
            catch
            {
            }

            // The network save happens only when it is enabled in the parameters and the
            // configured folder exists at this moment.
            if (IscusParameters.UseNetworkStore)
            {
                try
                {
                    if (Directory.Exists(IscusParameters.NetworkStore))
                    {
                        formInitial.formStatus.SetExternalMedia(ExternalMedia.MediaNetworkStoreSave);
                        DoTheActualSave(PatientDataDeviceEnum.Network, theFormattedDate);
                    }
                }
                catch
                {
                }
            }

            // Clears the media status again once all saves are done, ahead of the print question.
            formInitial.formStatus.SetExternalMedia();

            // Printing happens only if AskForPrint returns true. Otherwise the method ends after
            // the saves.
            if (formInitial.AskForPrint())
            {
                try
                {
                    // Transfer the control samples
                    FormPrinterMessages.SelectFont(FontSize.Points10);
                    FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("strIscusID") + " " + formInitial.theIViewController.GetSerialNo());
                    FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("strControlSamplesReport"));
                    // The header is printed at 10 points and the list lines at 8 points, with one
                    // blank line fed between them.
                    FormPrinterMessages.SelectFont(FontSize.Points8);
                    FormPrinterMessages.FeedLines(1);

                    for (int i = 0; i < listBoxControlSamples.Items.Count; i++)
                    {
                        FormPrinterMessages.PrintLine(listBoxControlSamples.Items[i].ToString());
                    }

                    // Feeds the paper once all lines are printed, so the printout can be torn off.
                    FormPrinterMessages.FeedPrintOut();
                }
                catch
                {
                    // Any printer exception during the header, the lines or the feed is reported
                    // as printer not ready, and printing stops at the point it failed.
                    formInitial.formPrinterMessages.ShowMessage(formInitial.LocRM.GetString("strPrinterNotReady"));
                }
            }
        }
        #endregion

        #region ValueDigitsFormat
        /// <summary>
        /// Returns a fixed-point format string whose decimals shrink as the value grows: 0.5 gives
        /// "F3", 5 gives "F2", 50 gives "F1", and 150 or more gives "F0". Negative values are below
        /// 1 and so also get "F3".
        /// </summary>
        public string ValueDigitsFormat(double value)
        {
            if (value < 1)
            {
                return "F3";
            }
            else if (value < 10)
            {
                return "F2";
            }
            else if (value < 100)
            {
                return "F1";
            }
            else
            {
                return "F0";
            }
        }
        #endregion

        #region StatusCriteria
        /// <summary>
        /// Only samples whose status is measurement_OK or measurement_failed are listed. Every
        /// other status makes the sample drop out of both sort views.
        /// </summary>
        private bool StatusCriteria(SampleStatusCode sampleStatus)
        {
            switch (sampleStatus)
            {
                case SampleStatusCode.measurement_OK:
                case SampleStatusCode.measurement_failed:
                    return true;
            }

            return false;
        }
        #endregion

        #region DisplayRefreshNeeded
        /// <summary>
        /// The refresh panel and button are shown and hidden together. OnShowForm treats the
        /// button's visibility as the flag that a refresh is pending.
        /// </summary>
        public void DisplayRefreshNeeded(bool isNeeded)
        {
            pnlRefresh.Visible = isNeeded;
            btnRefresh.Visible = isNeeded;
        }
        #endregion

        #region Activate
        /// <summary>
        /// Rebuilds the list only if it is empty, and reads only if the cache is empty. With both
        /// already filled, it just shows the form.
        /// </summary>
        public void Activate()
        {
            Activate(false, false);
        }

        /// <summary>
        /// Nesting depth of Activate calls. It is raised on entry and lowered in the finally block,
        /// and it limits a failed read to one retry.
        /// </summary>
        private int ActivateCounter;
        /// <summary>
        /// doRead forces a fresh read from the view controller, and doSort forces the list to be
        /// rebuilt from the cache. The panels are disabled for the whole run and re-enabled in the
        /// finally block.
        /// </summary>
        private void Activate(bool doRead, Boolean doSort)
        {
            // Set for each sample inside the loops. This starting value matters only if no sample
            // is processed.
            ControlType controlType = ControlType.Normal;

            // Update CLIA Control Levels
            OSAccess.CLIA.UpdateControlLevels();

            // Start GUI Related stuff

            Boolean cliaIsActive;

            // Under the C_LIA_CHECK usage filter, CLIA checking is off whatever formInitial
            // reports. Otherwise it is on only for CLIAIsActive.Yes, and Unknown counts as off.
            if (formInitial.theIViewController.GetUsageFilter() == UsageFilter.C_LIA_CHECK)
            {
                cliaIsActive = false;
            }
            else
            {
                switch (formInitial.CLIAIsActive)
                {
                    case CLIAIsActive.Yes:
                        cliaIsActive = true;
                        break;
                    case CLIAIsActive.No:
                    case CLIAIsActive.Unknown:
                    default:
                        cliaIsActive = false;
                        break;
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            // Raised before the try block, so the finally block's decrement always pairs with it,
            // even on the early return after a failed read.
            ActivateCounter++;

            // Disabling the filter and sort panels stops their CheckedChanged handlers from
            // starting another Activate while this one is building the list.
            pnlContent.Enabled = false;
            pnlSort.Enabled = false;

            // A missing or empty cache forces a read, whatever the caller passed.
            if (controlSamples == null)
            {
                doRead = true;
            }
            else if (controlSamples.Count == 0)
            {
                doRead = true;
            }

            try
            {
                if (doRead)
                {
                    try
                    {
                        // Clearing the list here also makes the rebuild condition below true, so
                        // new data is always displayed after a read.
                        listBoxControlSamples.Items.Clear();
                        // only list control samples with age < 30 days
                        controlSamples = (ArrayList)formInitial.theIViewController.GetControlSamples(DateTime.Now - TimeSpan.FromDays(30));
                    }
                    catch (Exception ex)
                    {
                        // On a failed read the cache becomes empty and the failure is logged. The
                        // retry then runs only from a top-level call: the outer call has the
                        // counter at 1 and retries, the nested call sees 2 and stops. The nested
                        // call reads again because the cache is empty.
                        controlSamples = new ArrayList();
                        LogMaster.AddToLog(65536ul, string.Format("Problems in GetControlSamples - {0}", ex.Message));

                        if (ActivateCounter < 2)
                        {
                            Activate(false, false);
                        }
                        // Leaves before the rebuild and before base.Show in this call. Any display
                        // comes from the nested retry. The finally block still restores the
                        // cursor, the counter and the panels.
                        return;
                    }
                }

                // The list is rebuilt only when it is empty (first display or just re-read) or a
                // sort or filter change asked for it. Otherwise the existing lines are kept as
                // they are.
                if (listBoxControlSamples.Items.Count == 0 | doSort)
                {
                    listBoxControlSamples.Items.Clear();
                    // analyte and theMessage persist across loop iterations, so a sample whose
                    // AnalyteCode matches no case keeps the text from the previous sample.
                    string theMessage = "";
                    string analyte = "";
                    string theDisplayUnit;

                    // Last cassette code written as a header, shared by both sort views. An empty
                    // string is also the state after an unreadable cassette.
                    string oldRackCode = "";
                    // BeginUpdate and the EndUpdate in the finally block bracket the rebuild, so
                    // the list is redrawn once and not once per added line.
                    listBoxControlSamples.BeginUpdate();
                    try
                    {
                        if (radioButtonSortOnDate.Checked)
                        {
                            string theRackCode;
                            DateTime theRackExpire;

                            // Sorts the cached list in place. A later rebuild in the other view
                            // sorts it again with its own comparer.
                            controlSamples.Sort(new CompareDate());
                            // MinValue makes the first listed sample write a day header unless its
                            // own date is MinValue.
                            DateTime oldDate = DateTime.MinValue;
                            // The date view writes a cassette header whenever the cassette
                            // changes, then a day header whenever the calendar day changes, then
                            // one indented line per sample carrying only the time of day.
                            foreach (ControlSamplePoint cp in controlSamples)
                            {
                                // Special information for auto control
                                if (cp.IsAutoControl)
                                {
                                    if (cliaIsActive)
                                    {
                                        controlType = ControlType.CLIAAutoControl;
                                    }
                                    else
                                    {
                                        controlType = ControlType.AutoControl;
                                    }

                                    // Samples are counted as auto or normal first, and then
                                    // skipped if their checkbox is cleared. Both checkboxes are
                                    // wired to cboxShowControls_CheckStateChanged.
                                    if (!cboxShowAutoControls.Checked)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Normal control samples
                                    controlType = ControlType.Normal;

                                    if (!cboxShowControls.Checked)
                                    {
                                        continue;
                                    }
                                }

                                // Samples whose status is rejected add nothing, not even cassette
                                // or day headers.
                                if (StatusCriteria(cp.SampleStatus))
                                {
                                    // Maps the stored analyte code to its localized display name
                                    // for the message. Unlisted codes keep the previous name.
                                    switch(cp.AnalyteCode)
                                    {
                                        case "Glucose":
                                            analyte = formInitial.LocRM.GetString("strGlucose");
                                            break;
                                        case "Lactate":
                                            analyte = formInitial.LocRM.GetString("strLactate");
                                            break;
                                        case "Pyruvate":
                                            analyte = formInitial.LocRM.GetString("strPyruvate");
                                            break;
                                        case "Glycerol":
                                            analyte = formInitial.LocRM.GetString("strGlycerol");
                                            break;
                                        case "Glutamate":
                                            analyte = formInitial.LocRM.GetString("strGlutamate");
                                            break;
                                        case "Urea":
                                            analyte = formInitial.LocRM.GetString("strUrea");
                                            break;
                                    }

                                    // The cassette code and expiry come from
                                    // RackCodeConverter.Encode using the sample's rack type,
                                    // expiry and individual code. Two header lines are added only
                                    // when the code differs from the last one written, so a run of
                                    // samples from one cassette shares a single header.
                                    try
                                    {
                                        RackCodeConverter.Encode(
                                            (uint)cp.RackType,
                                            cp.RackExpireDate,
                                            (uint)cp.RackIndividualCode,
                                            out theRackCode,
                                            out theRackExpire);

                                        if (oldRackCode != theRackCode)
                                        {
                                            oldRackCode = theRackCode;
                                            listBoxControlSamples.Items.Add(
                                                formInitial.LocRM.GetString("strReagentCassette") + ": " + theRackCode);
                                            listBoxControlSamples.Items.Add(
                                                formInitial.LocRM.GetString("strExpireDate") + ": " + theRackExpire.ToShortDateString());
                                        }
                                    }
                                    catch
                                    {
                                        // If encoding throws, an "unknown cassette" line is
                                        // written only when the previous header was a real code,
                                        // and the tracked code is reset to "". A run of unreadable
                                        // cassettes therefore gets one unknown line, and a first
                                        // sample that fails gets none.
                                        if (oldRackCode != "")
                                        {
                                            listBoxControlSamples.Items.Add(
                                                formInitial.LocRM.GetString("strReagentCassette") + ": " + formInitial.LocRM.GetString("strUnknown"));
                                            oldRackCode = "";
                                        }
                                    }

                                    // Compares calendar dates only, so samples on the same day at
                                    // different times share one day header.
                                    if (oldDate.Date != cp.Time.Date)
                                    {
                                        oldDate = cp.Time;
                                        listBoxControlSamples.Items.Add(cp.Time.ToShortDateString());
                                    }

                                    theDisplayUnit = formInitial.theIViewController.GetDisplayUnitForAnalyte(cp.AnalyteCode);

                                    // The calibrator text comes from the resource key "str" +
                                    // CalibratorType. For example, "AutoControlLow" looks up
                                    // "strAutoControlLow". It becomes argument {0} of the result
                                    // message formats.
                                    theMessage = formInitial.LocRM.GetString("str" + cp.CalibratorType);

                                    if (cp.IsAutoControl)
                                    {
                                        // Each result picks a localized format that is filled with
                                        // the calibrator text, analyte name, formatted value and
                                        // display unit, in that order. Only ResultOK under CLIA is
                                        // further split by the CLIA level check.
                                        switch (cp.AutoControlResult)
                                        {
                                            case AutoControlResultEnum.ResultOK:

                                                if (controlType == ControlType.CLIAAutoControl)
                                                {
                                                    // One bit per analyte for the CLIA limit check:
                                                    // Glucose 0x01, Lactate 0x02, Pyruvate 0x04,
                                                    // Glycerol 0x08, Glutamate 0x10. Urea and any other
                                                    // code keep 0x00.
                                                    int analyteBitMask = 0x00;

                                                    if (cp.AnalyteCode == "Glucose")
                                                    {
                                                        analyteBitMask = 0x01;
                                                    }
                                                    else if (cp.AnalyteCode == "Lactate")
                                                    {
                                                        analyteBitMask = 0x02;
                                                    }
                                                    else if (cp.AnalyteCode == "Pyruvate")
                                                    {
                                                        analyteBitMask = 0x04;
                                                    }
                                                    else if (cp.AnalyteCode == "Glycerol")
                                                    {
                                                        analyteBitMask = 0x08;
                                                    }
                                                    else if (cp.AnalyteCode == "Glutamate")
                                                    {
                                                        analyteBitMask = 0x10;
                                                    }
                                                    // Stays false when CalibratorType is none of the
                                                    // three auto control levels, and such a sample is
                                                    // then reported as outside limits.
                                                    Boolean cliaControlOK = false;

                                                    // The calibrator level selects the CLIA level set:
                                                    // Low for AutoControlLow, Normal for
                                                    // AutoControlMedium and Elevated for
                                                    // AutoControlHigh. Each is checked against the
                                                    // sample concentration.
                                                    if (cp.CalibratorType.Equals("AutoControlLow"))
                                                    {
                                                        cliaControlOK = OSAccess.CLIA.controlLevels.Low.ControlOK(analyteBitMask, cp.Concentration);
                                                    }
                                                    else if (cp.CalibratorType.Equals("AutoControlMedium"))
                                                    {
                                                        cliaControlOK = OSAccess.CLIA.controlLevels.Normal.ControlOK(analyteBitMask, cp.Concentration);
                                                    }
                                                    else if (cp.CalibratorType.Equals("AutoControlHigh"))
                                                    {
                                                        cliaControlOK = OSAccess.CLIA.controlLevels.Elevated.ControlOK(analyteBitMask, cp.Concentration);
                                                    }

                                                    if (cliaControlOK)
                                                    {
                                                        theMessage = string.Format(formInitial.LocRM.GetString("strCLIAAutoControlSampleOK"),
                                                            theMessage,
                                                            analyte,
                                                            cp.FormattedValue(),
                                                            theDisplayUnit);
                                                    }
                                                    else
                                                    {
                                                        theMessage = string.Format(formInitial.LocRM.GetString("strCLIAAutoControlSampleOutsideLimits"),
                                                            theMessage,
                                                            analyte,
                                                            cp.FormattedValue(),
                                                            theDisplayUnit);
                                                    }
                                                }
                                                else
                                                {
                                                    theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleOK"),
                                                        theMessage,
                                                        analyte,
                                                        cp.FormattedValue(),
                                                        theDisplayUnit);
                                                }

                                                break;

                                            case AutoControlResultEnum.ResultTooHigh:
                                                theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleTooHigh"),
                                                    theMessage,
                                                    analyte,
                                                    cp.FormattedValue(),
                                                    theDisplayUnit);
                                                break;

                                            case AutoControlResultEnum.ResultTooLow:
                                                theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleTooLow"),
                                                    theMessage,
                                                    analyte,
                                                    cp.FormattedValue(),
                                                    theDisplayUnit);
                                                break;

                                            default:
                                                theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleResultUnknown"),
                                                    theMessage,
                                                    analyte,
                                                    cp.FormattedValue(),
                                                    theDisplayUnit);
                                                break;
                                        }

                                        // In the date view the day is already in the header, so
                                        // auto control lines add only the time, indented by two
                                        // spaces.
                                        theMessage = "  " + theMessage + " " + cp.Time.ToString(MyCultureInfo.ShortTimeFormat);
                                    }
                                    else
                                    {
                                        // A normal control line: indented analyte name, formatted
                                        // value, unit and time of day.
                                        theMessage =
                                        string.Format("  {0}: {1} {2} {3}",
                                                      analyte,
                                                      cp.FormattedValue(),
                                                      theDisplayUnit,
                                                      cp.Time.ToString(MyCultureInfo.ShortTimeFormat));
                                    }

                                    listBoxControlSamples.Items.Add(theMessage);
                                }
                            }
                        }
                        else if (radioButtonSortOnAnalyte.Checked)
                        {
                            string theRackCode;
                            DateTime theRackExpire;

                            // Last analyte code given a heading. A heading is repeated when the
                            // cassette changes, even within the same analyte.
                            string oldAnalyte = "";
                            // Set when a cassette header, or an unknown-cassette line, was just
                            // written. It forces an analyte heading below it so that each cassette
                            // block starts with its analyte.
                            Boolean newAnalyte = false;

                            // The analyte view sorts with CompareAnalyte, and each line carries
                            // its own date and time because there are no day headers.
                            controlSamples.Sort(new CompareAnalyte());
                            foreach (ControlSamplePoint cp in controlSamples)
                            {
                                // Special information for auto control
                                if (cp.IsAutoControl)
                                {
                                    if (cliaIsActive)
                                    {
                                        controlType = ControlType.CLIAAutoControl;
                                    }
                                    else
                                    {
                                        controlType = ControlType.AutoControl;
                                    }

                                    if (!cboxShowAutoControls.Checked)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Normal control samples
                                    controlType = ControlType.Normal;

                                    if (!cboxShowControls.Checked)
                                    {
                                        continue;
                                    }
                                }

                                // Same status filter as the date view. Rejected samples leave the
                                // cassette and analyte tracking unchanged.
                                if (StatusCriteria(cp.SampleStatus))
                                {
                                    // Here the localized name goes into theMessage first. It is
                                    // copied into analyte only when a heading is written, so
                                    // analyte keeps its value within a run of the same analyte.
                                    switch (cp.AnalyteCode)
                                    {
                                        case "Glucose":
                                            theMessage = formInitial.LocRM.GetString("strGlucose");
                                            break;
                                        case "Lactate":
                                            theMessage = formInitial.LocRM.GetString("strLactate");
                                            break;
                                        case "Pyruvate":
                                            theMessage = formInitial.LocRM.GetString("strPyruvate");
                                            break;
                                        case "Glycerol":
                                            theMessage = formInitial.LocRM.GetString("strGlycerol");
                                            break;
                                        case "Glutamate":
                                            theMessage = formInitial.LocRM.GetString("strGlutamate");
                                            break;
                                        case "Urea":
                                            theMessage = formInitial.LocRM.GetString("strUrea");
                                            break;
                                    }

                                    try
                                    {
                                        RackCodeConverter.Encode(
                                            (uint)cp.RackType,
                                            cp.RackExpireDate,
                                            (uint)cp.RackIndividualCode,
                                            out theRackCode,
                                            out theRackExpire);

                                        // Besides writing the two cassette lines, a new cassette
                                        // raises newAnalyte so that the analyte heading follows
                                        // it.
                                        if (oldRackCode != theRackCode)
                                        {
                                            newAnalyte = true;
                                            oldRackCode = theRackCode;
                                            listBoxControlSamples.Items.Add(
                                                formInitial.LocRM.GetString("strReagentCassette") + ": " + theRackCode);
                                            listBoxControlSamples.Items.Add(
                                                formInitial.LocRM.GetString("strExpireDate") + ": " + theRackExpire.ToShortDateString());
                                        }
                                    }
                                    catch
                                    {
                                        // Same unknown-cassette rule as the date view, and it also
                                        // forces an analyte heading after the unknown line.
                                        if (oldRackCode != "")
                                        {
                                            newAnalyte = true;
                                            listBoxControlSamples.Items.Add(
                                                formInitial.LocRM.GetString("strReagentCassette") + ": " + formInitial.LocRM.GetString("strUnknown"));
                                            oldRackCode = "";
                                        }
                                    }

                                    // Writes the analyte heading and clears the flag. For example,
                                    // two Glucose samples on one cassette give one heading, but a
                                    // cassette change between them gives a second Glucose heading.
                                    if (oldAnalyte != cp.AnalyteCode || newAnalyte)
                                    {
                                        oldAnalyte = cp.AnalyteCode;
                                        analyte = theMessage;
                                        listBoxControlSamples.Items.Add(theMessage);
                                        theMessage = "";
                                        newAnalyte = false;
                                    }

                                    // The unit is looked up per sample from its analyte code, so
                                    // samples of one analyte share whatever unit the view
                                    // controller reports for that analyte.
                                    theDisplayUnit = formInitial.theIViewController.GetDisplayUnitForAnalyte(cp.AnalyteCode);

                                    theMessage = formInitial.LocRM.GetString("str" + cp.CalibratorType);

                                    if (cp.IsAutoControl)
                                    {
                                        switch (cp.AutoControlResult)
                                        {
                                            case AutoControlResultEnum.ResultOK:
                                                // Same CLIA check and message choice as in the date
                                                // view, reading the same CLIA control level sets.
                                                if (controlType == ControlType.CLIAAutoControl)
                                                {
                                                    int analyteBitMask = 0x00;

                                                    if (cp.AnalyteCode == "Glucose")
                                                    {
                                                        analyteBitMask = 0x01;
                                                    }
                                                    else if (cp.AnalyteCode == "Lactate")
                                                    {
                                                        analyteBitMask = 0x02;
                                                    }
                                                    else if (cp.AnalyteCode == "Pyruvate")
                                                    {
                                                        analyteBitMask = 0x04;
                                                    }
                                                    else if (cp.AnalyteCode == "Glycerol")
                                                    {
                                                        analyteBitMask = 0x08;
                                                    }
                                                    else if (cp.AnalyteCode == "Glutamate")
                                                    {
                                                        analyteBitMask = 0x10;
                                                    }

                                                    Boolean cliaControlOK = false;

                                                    if (cp.CalibratorType.Equals("AutoControlLow"))
                                                    {
                                                        cliaControlOK = OSAccess.CLIA.controlLevels.Low.ControlOK(analyteBitMask, cp.Concentration);
                                                    }
                                                    else if (cp.CalibratorType.Equals("AutoControlMedium"))
                                                    {
                                                        cliaControlOK = OSAccess.CLIA.controlLevels.Normal.ControlOK(analyteBitMask, cp.Concentration);
                                                    }
                                                    else if (cp.CalibratorType.Equals("AutoControlHigh"))
                                                    {
                                                        cliaControlOK = OSAccess.CLIA.controlLevels.Elevated.ControlOK(analyteBitMask, cp.Concentration);
                                                    }

                                                    if (cliaControlOK)
                                                    {
                                                        theMessage = string.Format(formInitial.LocRM.GetString("strCLIAAutoControlSampleOK"),
                                                            theMessage,
                                                            analyte,
                                                            cp.FormattedValue(),
                                                            theDisplayUnit);
                                                    }
                                                    else
                                                    {
                                                        theMessage = string.Format(formInitial.LocRM.GetString("strCLIAAutoControlSampleOutsideLimits"),
                                                            theMessage,
                                                            analyte,
                                                            cp.FormattedValue(),
                                                            theDisplayUnit);
                                                    }
                                                }
                                                else
                                                {
                                                    theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleOK"),
                                                        theMessage,
                                                        analyte,
                                                        cp.FormattedValue(),
                                                        theDisplayUnit);
                                                }

                                                break;

                                            case AutoControlResultEnum.ResultTooHigh:
                                                theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleTooHigh"),
                                                    theMessage,
                                                    analyte,
                                                    cp.FormattedValue(),
                                                    theDisplayUnit);
                                                break;
                                            case AutoControlResultEnum.ResultTooLow:
                                                theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleTooLow"),
                                                        theMessage,
                                                        analyte,
                                                        cp.FormattedValue(),
                                                        theDisplayUnit);
                                                break;
                                            default:
                                                theMessage = string.Format(formInitial.LocRM.GetString("strAutoControlSampleResultUnknown"),
                                                        theMessage,
                                                        analyte,
                                                        cp.FormattedValue(),
                                                        theDisplayUnit);
                                                break;
                                        }

                                        // Auto control lines in this view end with both the short
                                        // date and the time, since no day headers are written.
                                        theMessage = string.Format("  {0} {1} {2}", theMessage, cp.Time.ToShortDateString(), cp.Time.ToString(MyCultureInfo.ShortTimeFormat));
                                    }
                                    else
                                    {
                                        // A normal control line with analyte, value, unit, date
                                        // and time, indented by two spaces under its analyte
                                        // heading.
                                        theMessage =
                                        string.Format("  {0}: {1} {2} {3} {4}",
                                                      analyte,
                                                      cp.FormattedValue(),
                                                      theDisplayUnit,
                                                      cp.Time.ToShortDateString(),
                                                      cp.Time.ToString(MyCultureInfo.ShortTimeFormat));
                                    }

                                    listBoxControlSamples.Items.Add(theMessage);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // EndUpdate runs even if building a line throws, so the list is not left
                        // in update mode.
                        listBoxControlSamples.EndUpdate();
                    }
                }

                // Reached whether or not the list was rebuilt, so calling Activate on a filled
                // list just shows the form again.
                base.Show();
            }
            finally
            {
                // The finally block undoes everything set up before the try: it restores the
                // cursor, lowers the nesting counter and re-enables both panels, even after the
                // early return.
                Cursor.Current = Cursors.Default;
                ActivateCounter--;

                pnlContent.Enabled = true;
                pnlSort.Enabled = true;
            }
        }
        #endregion

        #region On navigation buttons
        #region coloredButtonReturn_Click
        /// <summary>
        /// Show <see cref="FormActions"/>.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        /// <param name="e">
        /// Event parameters.
        /// </param>
        private void coloredButtonReturn_Click(object sender, EventArgs e)
        {
            // Going back keeps the cache and the list lines, so coming back shows the same list
            // unless a refresh was requested in the meantime.
            formInitial.DoShow(formInitial.formActions);

            this.Hide();
        }
        #endregion
        #region radioButtonSortOnDate_CheckedChanged
        private void radioButtonSortOnDate_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both radio buttons when the choice moves, so only the newly
            // checked one triggers the rebuild, and it runs once.
            if (radioButtonSortOnDate.Checked)
            {
                Activate(false, true);
            }
        }
        #endregion

        #region radioButtonSortOnAnalyte_CheckedChanged
        private void radioButtonSortOnAnalyte_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard as the date button, so switching views rebuilds the list only once.
            if (radioButtonSortOnAnalyte.Checked)
            {
                Activate(false, true);
            }
        }
        #endregion

        #endregion
        #region FormControlSamples_GotFocus
        /// <summary>
        /// Wired to the form's GotFocus event in InitializeComponent, and takes no action.
        /// </summary>
        private void FormControlSamples_GotFocus(object sender, EventArgs e)
        {
        }
        #endregion
        #region cboxShowControls_CheckStateChanged
        private void cboxShowControls_CheckStateChanged(object sender, EventArgs e)
        {
            // Shared by both checkboxes. It rebuilds from the cache with the new filter and does
            // not read again.
            Activate(false, true);
        }
        #endregion
        #region btnRefresh_Click
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Hides the refresh panel and button, which also clears the pending-refresh flag that
            // OnShowForm checks.
            DisplayRefreshNeeded(false);
            if(controlSamples != null)
            {
                controlSamples.Clear();
                // Nulling the cache forces the next Activate to read the samples again from the
                // view controller.
                controlSamples = null;
            }
            formInitial.formActions.DisplayControlSamples();
        }
        #endregion
        #region listBoxControlSamples_SelectedIndexChanged
        private void listBoxControlSamples_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, as set in InitializeComponent, and
            // that case is ignored.
            int i = listBoxControlSamples.SelectedIndex;

            if (i >= 0)
            {
                string str = listBoxControlSamples.SelectedItem.ToString();

                // Only lines longer than ten characters open the dialog. Lines of ten characters
                // or fewer are not shown.
                if (str.Length > 10)
                {
                    FormYesNo.ShowDialog(str, 30);
                }
            }
        }
        #endregion
        #endregion
    }
}
