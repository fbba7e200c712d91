/*
 * Handles the parts of the parameters form that save settings and manage catheter locations.
 * Settings are written as XML through IscusParameters, either to internal storage or to the
 * external media chosen in SetDataDevice. SetDataDevice also decides which load and store
 * controls, language choices and application lists are offered. Adding or deleting a catheter
 * location updates the controller, then the shared IscusParameters catheter table, then this
 * form's own copy via UpdateCathetersLocal, and sets catheterAddedOrDeleted. The Return handler
 * then either reloads everything from stored XML or applies and saves the edited settings;
 * Activate is what loads the shared values and clears the dirty flags that Return later reads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Resources;
using System.Windows.Forms;

using MILEDEX.Common;
using MILEDEX.Common.GUI.Enums;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;
using MILEDEX.Common.GUI;

namespace MILEDEX.UserGUI
{
    public partial class FormIscusParameters : FormWithTryAction, IForscusForms
    {
        #region Methods

        #region Public

        /// <summary>
        /// Maps the flag to a storage target: true writes to the SD card, false to internal storage
        /// (SMC), both with an empty subfolder.
        /// </summary>
        public void SaveXML(bool toSDCard)
        {
            if (toSDCard)
                SaveXML(XMLSource.SDCard);
            else
                SaveXML(XMLSource.SMC);
        }

        /// <summary>
        /// Always targets the SD card; subSDDir is passed through unchanged as the folder for
        /// WriteXML.
        /// </summary>
        public void SaveXML(string subSDDir)
        {
            SaveXML(subSDDir, XMLSource.SDCard);
        }

        /// <summary>
        /// Saves to the given source with an empty subfolder string.
        /// </summary>
        public void SaveXML(XMLSource xmlSource)
        {
            SaveXML("", xmlSource);
        }

        /// <summary>
        /// Every overload ends here. While writing, the status bar shows an external-media
        /// indicator for SD card, USB or network store; SMC has no case and leaves the indicator
        /// unchanged. The finally block resets the indicator whether or not WriteXML succeeds.
        /// Errors are not rethrown but shown in a dialog, with a separate text for the SD card, so
        /// callers cannot tell that a save failed.
        /// </summary>
        public void SaveXML(string subSDDir, XMLSource xmlSource)
        {
            try
            {
                switch (xmlSource)
                {
                    case XMLSource.SDCard:
                        formInitial.formStatus.SetExternalMedia(ExternalMedia.SDCardSave);
                        break;
                    case XMLSource.USB:
                        formInitial.formStatus.SetExternalMedia(ExternalMedia.USBMemorySave);
                        break;
                    case XMLSource.NetworkStore:
                        formInitial.formStatus.SetExternalMedia(ExternalMedia.MediaNetworkStoreSave);
                        break;
                }
                IscusParameters.WriteXML(subSDDir, xmlSource);
            }
            catch (Exception e)
            {
                if (xmlSource == XMLSource.SDCard)
                    FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strXMLCreateErrorOnSDCard"), e.Message));
                else
                    FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strXMLCreateError"), e.Message));
            }
            finally
            {
                formInitial.formStatus.SetExternalMedia();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Rebuilds this form's catheter table (8 analyte rows by one column per catheter location)
        /// so its columns follow IscusParameters.parameterCatheter. Entries for locations that
        /// still exist are kept. A missing local table starts as 8 x 0, so the size test below
        /// fails whenever the shared table has any columns, and a full rebuild follows.
        /// </summary>
        private void UpdateCathetersLocal()
        {
            if (this.parameterCatheter == null)
            {
                this.parameterCatheter = new ParameterCatheter[8, 0];
            }
            // quickcheck for differences in catheter locations
            bool foundDifference;
            int i, j;
            // Fast path: with equal column counts, only the row-0 names are compared. If every
            // shared location has a local counterpart, the table is left as it is. Two empty
            // tables also take this path and return.
            if (IscusParameters.parameterCatheter.GetLength(1) == this.parameterCatheter.GetLength(1))
            {
                foundDifference = false;
                for (i = 0; i < IscusParameters.parameterCatheter.GetLength(1); i++)
                {
                    // Searches local columns from last to first; reaching j == 0 without a break
                    // means shared column i has no match.
                    for (j = this.parameterCatheter.GetLength(1) - 1; j >= 0; j--)
                    {
                        if (IscusParameters.parameterCatheter[0, i].Name == this.parameterCatheter[0, j].ToString())
                            break;
                        // if no match was found, a difference was found and no further
                        // checking is necessary
                        if (j == 0)
                            foundDifference = true;
                    }
                    if (foundDifference)
                        break;
                }
                if (!foundDifference)
                {
                    return;
                }
            }
            // Full rebuild in the shared table's column order. For each analyte row and shared
            // column, a local entry with the same Name in that same row is reused as the same
            // object. Otherwise a fresh entry with default scaling is created.
            ParameterCatheter[,] pc = new ParameterCatheter[8, IscusParameters.parameterCatheter.GetLength(1)];
            bool found = false;
            int index = -1;
            double conversionFactor = 1;
            for (int analyteIndex = 0; analyteIndex < 8; analyteIndex++)
            {

                for (int i2 = 0; i2 < IscusParameters.parameterCatheter.GetLength(1); i2++)
                {
                    for (int j2 = 0; j2 < this.parameterCatheter.GetLength(1); j2++)
                    {
                        if ((i2 < IscusParameters.parameterCatheter.GetLength(1)) && (j2 < this.parameterCatheter.GetLength(1)) && IscusParameters.parameterCatheter[analyteIndex, i2].Name == parameterCatheter[analyteIndex, j2].Name)
                        {
                            found = true;
                            index = j2;
                            break;
                        }
                    }
                    // found is reset after each column (below), so a match for one column is not
                    // carried over to the next.
                    if (found)
                    {
                        pc[analyteIndex, i2] = this.parameterCatheter[analyteIndex, index];
                    }
                    else
                    {
                        // New entries take their name from row 0 of the shared table, so every row
                        // of a new column carries the first analyte row's location name.
                        pc[analyteIndex, i2] = new ParameterCatheter();
                        pc[analyteIndex, i2].Name = IscusParameters.parameterCatheter[0, i2].Name;
                        try
                        {
                            // Defaults are held in the analyte's default unit and converted to the
                            // unit currently chosen on this form. For example, a factor of 0.5
                            // with a default maximum of 20 gives a YScaleMax of 10. If the
                            // conversion throws, the factor falls back to 1 and the raw default is
                            // used.
                            conversionFactor = formInitial.theIViewController.GetConversionFactor(Analytes.DefaultUnit[analyteIndex], this.parameterAnalyte[analyteIndex].Unit, Analytes.Name[analyteIndex]);
                        }
                        catch
                        {
                            conversionFactor = 1;
                        }
                        pc[analyteIndex, i2].YScaleMax = Analytes.DefaultMaxValue[analyteIndex] * conversionFactor;
                        pc[analyteIndex, i2].NormalIntervalMax = Analytes.DefaultNormalIntervalLevel[analyteIndex] * conversionFactor;
                        // Min is set equal to Max, so a new entry starts with a zero-width normal
                        // interval.
                        pc[analyteIndex, i2].NormalIntervalMin = pc[analyteIndex, i2].NormalIntervalMax; // default.
                    }
                    found = false;
                }
            }
            // Only this form's copy is replaced here; the shared table is not assigned.
            this.parameterCatheter = pc;
        }

        /// <summary>
        /// Leaves the form after deciding what to do with unsaved changes. StopClose or a port
        /// conflict keeps the form open. A catheter add or delete skips the question and is treated
        /// as Yes, since the controller and patient form were already updated when the location
        /// changed. Otherwise the user chooses to save, discard or cancel.
        /// </summary>
        private void coloredButtonReturn_Click(object sender, EventArgs e)
        {
            if (this.StopClose(null, false))
                return;
            if (ConflictingPortNumber())
                return;
            if (isReturnDirty || catheterAddedOrDeleted)
            {
                DialogResult dlgResult;
                if (catheterAddedOrDeleted)
                    dlgResult = DialogResult.Yes;
                else
                    dlgResult = FormYesNo.ShowDialog(formInitial.LocRM.GetString("strSaveBeforeContinue"), MessageBoxButtons.YesNoCancel);
                double upperLimitSampleInjections;
                switch (dlgResult)
                {
                    // Discard: analyte units are restored from the controller, and the shared
                    // parameters are rebuilt from the sorted catheter locations and reloaded from
                    // internal storage. This form then takes that catheter table and restores the
                    // sound state recorded by Activate.
                    case DialogResult.No:
                        // Strange but should for the unexpected new catheter add
                        for (int i = 0; i < this.parameterAnalyte.Length; i++)
                        {
                            this.parameterAnalyte[i].Unit = formInitial.theIViewController.GetDisplayUnitForAnalyte(this.parameterAnalyte[i].Name);
                        }
                         // this call is needed to build the global parameter class
                        IscusParameters.GetUniqueInstance(formInitial.GetCatheterLocationsSorted(), formInitial);
                        IscusParameters.ReadXML(XMLSource.SMC);
                        parameterCatheter = IscusParameters.parameterCatheter;
                        Sound.Silent = !InitialSoundSetting;

                        Sound.ClickFile = ClickFile;
                        break;
                    case DialogResult.Yes:
                        // Above 3 injections the user must confirm a warning that quotes 1.5 times
                        // the chosen count as an upper limit; for example, 4 gives 6. Answering No
                        // returns with nothing applied and the form still open.
                        if (udMultipleSampleInjections.Value > 3)
                        {
                            upperLimitSampleInjections = 1.5 * udMultipleSampleInjections.Value;
                            if (FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strWarnForMultipleInjections"), udMultipleSampleInjections.Value, upperLimitSampleInjections.ToString()), MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                return;
                            }
                        }

                        Cursor.Current = Cursors.WaitCursor;
                        try
                        {
                            // Brings this form's table in line with the current locations before
                            // the form's values are applied.
                            if (catheterAddedOrDeleted)
                            {
                                UpdateCathetersLocal();
                            }
                            SetIscusParameters();

                            // Set in the Trend class
                            Trend.TrendReminder = IscusParameters.TrendReminder;
                            // Set in the analysis.
                            formInitial.theIViewController.SetVialDetection(IscusParameters.MicrovialType == "MicroVial");

                            // The injection count is set on the shared parameters and on every
                            // analyte code the controller returns.
                            IscusParameters.SampleInjections = (int)udMultipleSampleInjections.Value;
                            foreach (string analyteCode in formInitial.theIViewController.GetAllAnalyteCodes())
                            {
                                formInitial.theIViewController.UpdateAnalyteAnalysisInjections(analyteCode, (int)udMultipleSampleInjections.Value);
                            }

                            // Saves to internal storage (SMC) only; elsewhere in this file only
                            // the store button writes to external media.
                            SaveXML(false);

                            // Set the remote host on the communication object
                            formInitial.SetRemote(RemoteHostChanged, RemoteLogChanged);

                            // Set the autocontrolpanes
                            formInitial.SetAutoControl();

                            // Each of these passes a value taken from IscusParameters, so they
                            // must stay after SetIscusParameters.
                            formInitial.theIViewController.SetTemporaryCalibrationInterval(IscusParameters.CalibrationInterval);
                            formInitial.SetUseSIP(IscusParameters.UseSIP);
                            formInitial.formPatient.SetLockAnalysisPositions(IscusParameters.LockAnalysisPositions);
                            formInitial.formGraphs.SetAllGraphs(true, false);
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }
                        break;
                    case DialogResult.Cancel:
                        return;
                }
            }
            // Reached after No, after Yes, or when nothing changed; Cancel and the early returns
            // skip it and keep this form visible.
            formInitial.DoShow(formInitial.formActions);
            this.Hide();
        }

        /// <summary>
        /// Prepares the form for each showing. It takes the shared catheter table as this form's
        /// copy, fills the fields, and records the sound check box so that Discard can restore it.
        /// </summary>
        public void Activate()
        {
            parameterCatheter = IscusParameters.parameterCatheter;
            PopulateFields(true);
            InitialSoundSetting = checkBoxSound.Checked;

            this.Show();
            // Flags are cleared last, after filling and showing, so change handlers fired while
            // controls are set (such as the check-box handlers here that set isReturnDirty) do not
            // leave a freshly opened form marked dirty.
            isReturnDirty = false;
            catheterAddedOrDeleted = false;
        }

        /// <summary>
        /// One-time setup when the form loads: colours the tab pages, prepares and fills the
        /// fields, shows the device's address and reads the remote client, port and protocol into
        /// fields.
        /// </summary>
        private void FormIscusParameters_Load(object sender, EventArgs e)
        {
            Color color = Color.FromArgb(152, 192, 224);
            this.tabPageCatheters.BackColor = color;
            this.tabPageNetwork.BackColor = color;
            this.tabPagePrinting.BackColor = color;
            this.tabPageScaling.BackColor = color;
            this.tabPageSDCard.BackColor = color;
            this.tabPageSound.BackColor = color;
            this.tabPageUnits.BackColor = color;
            this.tabPageVialType.BackColor = color;
            this.tabPageQA.BackColor = color;
            PrepareFields(true);
            PopulateFields();
            // Uses the first address returned for the local host name.
            this.labelIP.Text = "ISCUSflex IP = " + Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();

            formInitial.ForceGetDataDevice();

            SetLabel();

            formInitial.theIViewController.GetRemoteClient(out this.remoteClient, out this.port, out this.eProt);
        }

        private void checkBoxSameYAxis_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// NextControl sets where input moves after the Y maximum box. While the normal-interval
        /// panel is hidden, input skips to the Y minimum box, so the hidden boxes are never
        /// reached.
        /// </summary>
        private void checkBoxUseNormalInterval_CheckStateChanged(object sender, EventArgs e)
        {
            panelNormalInterval.Visible = checkBoxUseNormalInterval.Checked;
            if (checkBoxUseNormalInterval.Checked)
                this.sipNumericBoxYMax.NextControl = sipNumericBoxNormalIntervalMax;
            else
                this.sipNumericBoxYMax.NextControl = sipNumericBoxYMin;
            isReturnDirty = true;
        }

        /// <summary>
        /// Hour, minute and AM/PM can be edited only while automatic daily printout is on.
        /// </summary>
        private void DailyPrintTimeEnable(bool enable)
        {
            comboBoxSoundDailyPrintTimeHour.Enabled = enable;
            comboBoxSoundDailyPrintTimeMinute.Enabled = enable;
            this.rbAM.Enabled = enable;
            this.rbPM.Enabled = enable;
        }

        private void checkBoxSoundAutomaticPrintOut_CheckStateChanged(object sender, EventArgs e)
        {
            DailyPrintTimeEnable(checkBoxSoundAutomaticPrintOut.Checked);
            isReturnDirty = true;
        }

        /// <summary>
        /// Builds selectedSubDir from the media root (SD card \SDMEM\, USB \Hard Disk\, anything
        /// else \NAND Store\) plus subDir; the store button later appends the language folder to
        /// this same value. Each language button is enabled only if that language folder holds a
        /// settings XML, and the panel is shown when at least one is enabled.
        /// </summary>
        private void ShowHidePanelLanguages(XMLSource xmlSource, string subDir)
        {
            switch (xmlSource)
            {
                case XMLSource.SDCard:
                    selectedSubDir = @"\SDMEM\" + subDir;
                    break;
                case XMLSource.USB:
                    selectedSubDir = @"\Hard Disk\" + subDir;
                    break;
                default:
                    selectedSubDir = @"\NAND Store\" + subDir;
                    break;
            }

            radioButtonDEAT.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\DE-AT");
            radioButtonDELU.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\DE-LU");
            radioButtonDK.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\DK");
            radioButtonEN.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\EN");
            radioButtonES.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\ES");
            radioButtonFR.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\FR");
            radioButtonIT.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\IT");
            radioButtonNL.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\NL");
            radioButtonSV.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + @"\SV");
            panelLanguages.Visible = (radioButtonDEAT.Enabled || radioButtonDELU.Enabled || radioButtonDK.Enabled || radioButtonEN.Enabled || radioButtonES.Enabled || radioButtonFR.Enabled || radioButtonIT.Enabled || radioButtonNL.Enabled || radioButtonSV.Enabled);
            // This only ever enables the load button; when the panel is hidden, the button keeps
            // the state SetDataDevice gave it.
            if (panelLanguages.Visible)
            {
                coloredButtonLoadSettings.Enabled = true;
            }
        }

        /// <summary>
        /// Without a source, the SD card is assumed.
        /// </summary>
        private void ShowHidePanelApplications()
        {
            ShowHidePanelApplications(XMLSource.SDCard);
        }

        /// <summary>
        /// Shows the application picker when the given source has an applications folder, listing
        /// file names only. The list itself comes from the source derived from PATIENT_DATA_DEVICE,
        /// not from xmlSource. With no folder, both the applications panel and the language panel
        /// are hidden.
        /// </summary>
        private void ShowHidePanelApplications(XMLSource xmlSource)
        {
            if (IscusParameters.ApplicationDirExists(xmlSource))
            {
                panelApplications.Visible = true;
                comboBoxApplications.Items.Clear();
                foreach (string appPath in IscusParameters.GetApplications(formInitial.GetDataSource(PATIENT_DATA_DEVICE)))
                {
                    comboBoxApplications.Items.Add(Path.GetFileName(appPath));
                }
                return;
            }
            panelApplications.Visible = false;
            panelLanguages.Visible = false;
        }

        /// <summary>
        /// Only the empty string means no media. Any other device string is compared with the USB
        /// device and the network store, and anything else is treated as an SD card. In each case
        /// tab 6 and the load and store labels are named after the media. Loading is allowed only
        /// if a settings XML already exists there, and PATIENT_DATA_DIR becomes the Data folder
        /// under the device.
        /// </summary>
        public void SetDataDevice(string patientDataDevice)
        {
            PATIENT_DATA_DEVICE = patientDataDevice;
            if (PATIENT_DATA_DEVICE != "")
            {
                // Patient datadevice is where language datafiles are allowed, and applications for new user interfaces.
                // Start by assuming a storage media was found, and thus XML files are allowed on this media.
                // Hide the Mount button.
                this.transparentPanelMountSD.Visible = false;
                // Enable the load- and storage capabilities..
                this.labelLoadFromSD.Enabled = true;
                this.labelStoreOnSD.Enabled = true;
                this.coloredButtonStoreSettings.Enabled = true;
                if (PATIENT_DATA_DEVICE == formInitial.PATIENT_DATA_DEVICE_USB)
                {
                    this.tabControl1.TabPages[6].Text = formInitial.LocRM.GetString("strUSB");
                    this.labelLoadFromSD.Text = string.Format(formInitial.LocRM.GetString("strLoadFromExternalMedia"), formInitial.LocRM.GetString("strUSB"));
                    this.labelStoreOnSD.Text = string.Format(formInitial.LocRM.GetString("strStoreToExternalMedia"), formInitial.LocRM.GetString("strUSB"));

                    this.coloredButtonLoadSettings.Enabled = IscusParameters.XMLFileExistsOnMedia(XMLSource.USB);
                    ShowHidePanelApplications(XMLSource.USB);
                }
                else if (PATIENT_DATA_DEVICE.Equals(IscusParameters.NetworkStore))
                {
                    this.tabControl1.TabPages[6].Text = formInitial.LocRM.GetString("strNetwork");
                    this.labelLoadFromSD.Text = string.Format(formInitial.LocRM.GetString("strLoadFromExternalMedia"), formInitial.LocRM.GetString("strNetwork"));
                    this.labelStoreOnSD.Text = string.Format(formInitial.LocRM.GetString("strStoreToExternalMedia"), formInitial.LocRM.GetString("strNetwork"));
                    this.coloredButtonLoadSettings.Enabled = IscusParameters.XMLFileExistsOnMedia(XMLSource.NetworkStore);
                    ShowHidePanelApplications(XMLSource.NetworkStore);
                }
                else
                {
                    this.tabControl1.TabPages[6].Text = formInitial.LocRM.GetString("strSDCard");
                    this.labelLoadFromSD.Text = string.Format(formInitial.LocRM.GetString("strLoadFromExternalMedia"), formInitial.LocRM.GetString("strSDCard"));
                    this.labelStoreOnSD.Text = string.Format(formInitial.LocRM.GetString("strStoreToExternalMedia"), formInitial.LocRM.GetString("strSDCard"));
                    this.coloredButtonLoadSettings.Enabled = IscusParameters.XMLFileExistsOnMedia(XMLSource.SDCard);
                    ShowHidePanelApplications(XMLSource.SDCard);
                }
                PATIENT_DATA_DIR = Path.Combine(PATIENT_DATA_DEVICE, "Data");
            }
            else
            {
                // Showe the mount button.
                this.transparentPanelMountSD.Visible = true;
                // Disable XML load and store controls.
                this.labelLoadFromSD.Enabled = false;
                this.labelStoreOnSD.Enabled = false;
                this.coloredButtonLoadSettings.Enabled = false;
                this.coloredButtonStoreSettings.Enabled = false;
                // Hide panels with "new panels".
                this.panelLanguages.Visible = false;
                this.panelApplications.Visible = false;
                // Without media, tab 6 and the labels fall back to the SD-card wording.
                this.tabControl1.TabPages[6].Text = formInitial.LocRM.GetString("strSDCard");
                this.labelLoadFromSD.Text = string.Format(formInitial.LocRM.GetString("strLoadFromExternalMedia"), formInitial.LocRM.GetString("strSDCard"));
                this.labelStoreOnSD.Text = string.Format(formInitial.LocRM.GetString("strStoreToExternalMedia"), formInitial.LocRM.GetString("strSDCard"));
            }
        }

        /// <summary>
        /// Losing focus hides the form without the save prompt of the Return button, and the dirty
        /// flags stay as they are.
        /// </summary>
        private void FormIscusParameters_LostFocus(object sender, System.EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Enabling sending also selects the host text so it can be retyped at once.
        /// </summary>
        private void checkBoxSendData_CheckStateChanged(object sender, System.EventArgs e)
        {
            this.panelRemoteDataHost.Enabled = this.checkBoxSendData.Checked;
            if (checkBoxSendData.Checked)
            {
                this.sipTextBoxRemoteDataHost.Focus();
                this.sipTextBoxRemoteDataHost.SelectAll();
            }

            this.isReturnDirty = true;
        }

        /// <summary>
        /// Writes the current settings to the media chosen by PATIENT_DATA_DEVICE. Except under the
        /// CLIA usage filter, default reagent positions are first written to the SD card root, to
        /// internal storage and, if different, to the device's root. Each of these writes has its
        /// own empty catch, so one failing medium stops neither the others nor the settings save.
        /// </summary>
        private void coloredButtonStoreSettings_Click(object sender, EventArgs e)
        {
            XMLSource xmlSource = formInitial.GetDataSource(this.PATIENT_DATA_DEVICE);
            if (formInitial.theIViewController.GetUsageFilter() != UsageFilter.CLIA)
            {
                // Store default positions in XML format.
                try
                {
                    DefaultReagentPositions.WriteXML(FormInitial.GetStoragePathRoot(XMLSource.SDCard));
                }
                catch
                { }
                try
                {
                    DefaultReagentPositions.WriteXML(FormInitial.GetStoragePathRoot(XMLSource.SMC));
                }
                catch
                { }
                try
                {
                    if (xmlSource != XMLSource.SMC)
                        DefaultReagentPositions.WriteXML(FormInitial.GetStoragePathRoot(xmlSource));
                }
                catch
                { }
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Form values are applied to the shared parameters before the SD lock check, so a
                // locked card leaves them applied but unsaved, with no message.
                SetIscusParameters();
                if (xmlSource == XMLSource.SDCard && !CommonGui.SDMemUnlocked(@"\SDMEM\"))
                {
                    return;
                }
                // With the language panel shown, the file goes into the checked language's folder
                // under selectedSubDir, as set by ShowHidePanelLanguages. EN is tested in a
                // separate if after the else-if chain.
                if (this.panelLanguages.Visible)
                {
                    // The panel is visible, and only one language can be "checked".
                    if (radioButtonDEAT.Checked)
                        SaveXML(this.selectedSubDir + @"\DE-AT", xmlSource);
                    else if (radioButtonDELU.Checked)
                        SaveXML(this.selectedSubDir + @"\DE-LU", xmlSource);
                    else if (radioButtonSV.Checked)
                        SaveXML(this.selectedSubDir + @"\SV", xmlSource);
                    else if (radioButtonDE.Checked)
                        SaveXML(this.selectedSubDir + @"\DE", xmlSource);
                    else if (radioButtonDK.Checked)
                        SaveXML(this.selectedSubDir + @"\DK", xmlSource);
                    else if (radioButtonIT.Checked)
                        SaveXML(this.selectedSubDir + @"\IT", xmlSource);
                    else if (radioButtonFR.Checked)
                        SaveXML(this.selectedSubDir + @"\FR", xmlSource);
                    else if (radioButtonNL.Checked)
                        SaveXML(this.selectedSubDir + @"\NL", xmlSource);
                    else if (radioButtonES.Checked)
                        SaveXML(this.selectedSubDir + @"\ES", xmlSource);
                    if (this.radioButtonEN.Checked)
                        SaveXML(this.selectedSubDir + @"\EN", xmlSource);
                }
                else
                {
                    // Otherwise the file goes straight to the media's own location.
                    SaveXML(xmlSource);
                }
                // Load is enabled once a store has been attempted; SaveXML reports its own errors
                // and gives no failure result.
                this.coloredButtonLoadSettings.Enabled = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds the typed location. Empty text, "-", and the localized "all catheters" and "new
        /// catheter" texts are ignored without a message. A name equal to an existing one when case
        /// is ignored, or any exception while adding, shows the "unable to add" message.
        /// </summary>
        private void coloredButtonAdd_Click(object sender, EventArgs e)
        {
            this.sipTextBoxEdit.Text = this.sipTextBoxEdit.Text.Trim();
            if (this.sipTextBoxEdit.Text != "" && this.sipTextBoxEdit.Text.ToUpper() != formInitial.LocRM.GetString("stringAllCatheters").ToUpper() && this.sipTextBoxEdit.Text != "-" && this.sipTextBoxEdit.Text.ToUpper() != formInitial.LocRM.GetString("strNewCatheter").ToUpper())
            {
                bool success = true;
                foreach (string location in listBoxCatheterLocations.Items)
                {
                    if (location.ToUpper() == this.sipTextBoxEdit.Text.ToUpper())
                        success = false;
                }
                if (success)
                {
                    this.listBoxCatheterLocations.BeginUpdate();
                    this.comboBoxCatheters.BeginUpdate();
                    try
                    {
                        // Use an arraylist to both add and sort the items, then clear
                        // both listboxes and repopulate
                        ArrayList arList = new ArrayList();
                        // The current items plus the new name are sorted with ArrayList's default
                        // comparer. The combo's selection is saved by text first, because both
                        // lists are cleared before refilling.
                        foreach (string item in this.listBoxCatheterLocations.Items)
                            arList.Add(item);

                        arList.Add(this.sipTextBoxEdit.Text);
                        arList.Sort();
                        this.listBoxCatheterLocations.Items.Clear();

                        // select the currently selected item after sorting
                        string currentSelectedItemText = "";
                        if (this.comboBoxCatheters.SelectedIndex >= 0)
                            currentSelectedItemText = ((object)this.comboBoxCatheters.SelectedItem).ToString();
                        this.comboBoxCatheters.Items.Clear();
                        foreach (string item in arList)
                            this.listBoxCatheterLocations.Items.Add(item);

                        // also add all catheters
                        arList.Add(formInitial.LocRM.GetString("stringAllCatheters"));

                        // The "all catheters" entry is appended after sorting, so it is always
                        // last in the combo and absent from the list box.
                        foreach (string item in arList)
                            this.comboBoxCatheters.Items.Add(item);

                        // Restores the previous selection by its text; with nothing selected
                        // before, the empty text is normally not found and -1 leaves the combo
                        // without a selection.
                        this.comboBoxCatheters.SelectedIndex = this.comboBoxCatheters.Items.IndexOf(currentSelectedItemText);

                        // Order matters here: the controller gets the location first, the shared
                        // table is rebuilt from the controller's list, and then this form's table
                        // follows the shared one.
                        this.formInitial.theIViewController.AddCatheterLocation(this.sipTextBoxEdit.Text);
                        IscusParameters.UpdateCatheters(formInitial.theIViewController.GetCatheterLocations());
                        this.UpdateCathetersLocal();
                        this.catheterAddedOrDeleted = true;
                        this.formInitial.formPatient.AddCatheterLocationToAllCombos(this.sipTextBoxEdit.Text);
                        // The text is cleared last, so if an earlier step throws, the typed name
                        // stays in the box.
                        this.sipTextBoxEdit.Text = "";
                    }
                    catch
                    {
                        success = false;
                    }
                    finally
                    {
                        this.listBoxCatheterLocations.EndUpdate();
                        this.comboBoxCatheters.EndUpdate();
                    }
                }
                if (!success)
                {
                    FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("stringUnableToAddCL"), FormPatient.CatheterString));
                }
            }
        }

        /// <summary>
        /// Deletes the selected location after confirmation. The controller decides whether it may
        /// go; if it refuses, the "in use" message is shown and nothing on the form changes.
        /// </summary>
        private void coloredButtonDelete_Click(object sender, EventArgs e)
        {
            if (this.listBoxCatheterLocations.SelectedIndex >= 0)
            {
                int selIndex = this.listBoxCatheterLocations.SelectedIndex;
                if (FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("stringReallyDeleteCL"), ((object)this.listBoxCatheterLocations.Items[selIndex]).ToString(), FormPatient.CatheterString), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (formInitial.theIViewController.DeleteCatheterLocation(((object)this.listBoxCatheterLocations.Items[selIndex]).ToString()))
                    {
                        // The text is read before the item is removed, because afterwards selIndex
                        // no longer refers to it.
                        string locationText = ((object)this.listBoxCatheterLocations.Items[selIndex]).ToString();
                        int comboIndex = this.comboBoxCatheters.Items.IndexOf(locationText);
                        if (comboIndex > -1)
                            this.comboBoxCatheters.Items.RemoveAt(comboIndex);
                        this.listBoxCatheterLocations.Items.RemoveAt(selIndex);
                        // The shared table is rebuilt from the sorted locations, then this form's
                        // table follows it.
                        IscusParameters.UpdateCatheters(formInitial.GetCatheterLocationsSorted());
                        this.UpdateCathetersLocal();
                        this.catheterAddedOrDeleted = true;
                        this.formInitial.formPatient.DeleteCatheterLocationFromAllCombos(locationText);
                        // Clearing the selection and hiding Delete stops a second delete from
                        // hitting whatever item moved into the old index.
                        this.listBoxCatheterLocations.SelectedIndex = -1;
                        this.coloredButtonDelete.Visible = false;
                    }
                    else
                        FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strCatheterInUse"), FormPatient.CatheterString, ((object)this.listBoxCatheterLocations.Items[selIndex]).ToString()));
                }
            }
        }

        private void listBoxCatheterLocations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is shown only while an item is selected, and the selected name is copied into
            // the edit box.
            this.coloredButtonDelete.Visible = (this.listBoxCatheterLocations.SelectedIndex >= 0);
            if (this.listBoxCatheterLocations.SelectedIndex >= 0)
            {
                this.sipTextBoxEdit.Text = ((object)this.listBoxCatheterLocations.SelectedItem).ToString();
            }
        }

        /// <summary>
        /// Both short overloads end in PopulateFields(setComboBoxItems, false); the form's Load
        /// passes false for setComboBoxItems and Activate passes true.
        /// </summary>
        private void PopulateFields()
        {
            PopulateFields(false);
        }

        /// <summary>
        /// The vial shown with Vial status is the selected type. If none is, the result falls
        /// back to "MicroVial".
        /// </summary>
        private string MicrovialType()
        {
            // The vials are checked in the order Microvial, Chromacol, ETH, so if more than one
            // shows Vial, the first one in that order wins.
            if (this.viMicrovial.Status == VialStatusEnum.Vial)
            {
                return "MicroVial";
            }
            if (this.viChromacol.Status == VialStatusEnum.Vial)
            {
                return "Chromacol";
            }
            if (this.viETH.Status == VialStatusEnum.Vial)
            {
                return "ETH";
            }
            return "MicroVial";
        }

        /// <summary>
        /// Marks exactly one vial as chosen and greys the other labels. It also passes the choice to the
        /// controller right away, not on save.
        /// </summary>
        private void SetMicrovialType(VialTypeEnum microvialType)
        {
            // A value outside these three cases changes no control and sends nothing to the
            // controller.
            switch (microvialType)
            {
                case VialTypeEnum.vtMicrovial:
                    this.lblMicrovial.ForeColor = SystemColors.ControlText;
                    this.viMicrovial.Status = VialStatusEnum.Vial;
                    this.lblChromacol.ForeColor = SystemColors.GrayText;
                    this.viChromacol.Status = VialStatusEnum.NoVial;
                    this.lblETH.ForeColor = SystemColors.GrayText;
                    this.viETH.Status = VialStatusEnum.NoVial;
                    this.formInitial.theIViewController.SetVialType(VialTypeEnum.vtMicrovial);
                    break;
                case VialTypeEnum.vtPreclinicalVials_Chromacol:
                    this.lblMicrovial.ForeColor = SystemColors.GrayText;
                    this.viMicrovial.Status = VialStatusEnum.NoVial;
                    this.lblChromacol.ForeColor = SystemColors.ControlText;
                    this.viChromacol.Status = VialStatusEnum.Vial;
                    this.lblETH.ForeColor = SystemColors.GrayText;
                    this.viETH.Status = VialStatusEnum.NoVial;
                    this.formInitial.theIViewController.SetVialType(VialTypeEnum.vtPreclinicalVials_Chromacol);
                    break;
                case VialTypeEnum.vtPreclinicalVials_ETH:
                    this.lblMicrovial.ForeColor = SystemColors.GrayText;
                    this.viMicrovial.Status = VialStatusEnum.NoVial;
                    this.lblChromacol.ForeColor = SystemColors.GrayText;
                    this.viChromacol.Status = VialStatusEnum.NoVial;
                    this.lblETH.ForeColor = SystemColors.ControlText;
                    this.viETH.Status = VialStatusEnum.Vial;
                    this.formInitial.theIViewController.SetVialType(VialTypeEnum.vtPreclinicalVials_ETH);
                    break;
            }
        }

        private void PopulateFields(bool setComboBoxItems)
        {
            PopulateFields(setComboBoxItems, false);
        }

        #endregion

        #endregion
    }
}
