/*
 * Stores, reloads and applies the form's settings, and keeps the catheter location lists in step
 * with the view controller. Return and Store both call SetIscusParameters before writing XML
 * through the SaveXML overloads, all of which end in SaveXML(subSDDir, xmlSource). Return also
 * sends remote hosts, the auto-control interval, vial detection and injection counts to the view
 * controller. Adding or deleting a catheter updates the controller, then IscusParameters, then the
 * local parameterCatheter copy through UpdateCathetersLocal, and sets catheterAddedOrDeleted so
 * that Return saves without asking.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Net;
using System.IO;

using MILEDEX.WinCEControls;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.Common.GUI
{
    public partial class FormIscusParameters : FormWithTryAction
    {
        /// <summary>
        /// Call this method when any of these parameters is changed:
        /// RemoteDataHost, RemoteDataPort
        /// RemoteLogHost, RemoteLogPort
        /// ExportProtocol
        /// SendDataToHost
        /// SendLogToHost
        /// </summary>
        public void SetRemote()
        {
            // Applies the values currently in the network controls, not the stored ones.
            SetRemote(false);
        }

        /// <summary>
        /// Set remote settings according to the values read from XML
        /// </summary>
        /// <param name="useStoredSettings"></param>
        public void SetRemote(bool useStoredSettings)
        {
            // The stored branch sets only the log host and leaves the data client as it is.
            if (useStoredSettings)
            {
                // Set remote log host with current port parameters
                try
                {
                    // A missing or non-numeric stored port throws here, and the catch clears the
                    // log host.
                    int port = int.Parse(IscusParameters.RemoteLogPort);

                    if (IscusParameters.SendLogToHost)
                    {
                        theIViewController.SetRemoteLogHost(IscusParameters.RemoteLogHost, port);
                    }
                    else
                    {
                        theIViewController.SetRemoteLogHost("", 0);
                    }
                }
                catch (Exception e)
                {
                    theIViewController.SetRemoteLogHost("", 0);
                }
            }
            else
            {
                // Data is sent only when it is enabled and the port box is valid; otherwise an
                // empty host, port 0 and XML clear the client. If no protocol button is checked,
                // no call is made.
                if (checkBoxSendData.Checked && sipTextBoxRemoteDataPort.ValueIsValid)
                {
                    if (rbXML.Checked)
                    {
                        theIViewController.SetRemoteClient(sipTextBoxRemoteDataHost.Text, (int)sipTextBoxRemoteDataPort.Value, ExportProtocolEnum.XML);
                    }
                    else if (rbASTM.Checked)
                    {
                        theIViewController.SetRemoteClient(sipTextBoxRemoteDataHost.Text, (int)sipTextBoxRemoteDataPort.Value, ExportProtocolEnum.ASTM);
                    }
                    else if (rbMiledexExt.Checked)
                    {
                        theIViewController.SetRemoteClient(sipTextBoxRemoteDataHost.Text, (int)sipTextBoxRemoteDataPort.Value, ExportProtocolEnum.MILEDEXExt);
                    }
                }
                else
                {
                    theIViewController.SetRemoteClient("", 0, ExportProtocolEnum.XML);
                }

                if (checkBoxSendLog.Checked && sipTextBoxRemoteLogPort.ValueIsValid)
                {
                    theIViewController.SetRemoteLogHost(sipTextBoxRemoteLogHost.Text, (int)sipTextBoxRemoteLogPort.Value);
                }
                else
                {
                    // An empty host with port 0 clears the remote log target.
                    theIViewController.SetRemoteLogHost("", 0);
                }
            }
        }

        /// <summary>
        /// Passing false writes to XMLSource.SMC.
        /// </summary>
        public void SaveXML(bool toSDCard)
        {
            if (toSDCard)
            {
                SaveXML(XMLSource.SDCard);
            }
            else
            {
                SaveXML(XMLSource.SMC);
            }
        }

        public void SaveXML(string subSDDir)
        {
            SaveXML(subSDDir, XMLSource.SDCard);
        }

        public void SaveXML(XMLSource xmlSource)
        {
            SaveXML("", xmlSource);
        }

        /// <summary>
        /// The status bar shows a media indicator only for SD card and USB targets. WriteXML errors
        /// become a dialog, worded for the SD card when that was the target, and the indicator is
        /// cleared in every case.
        /// </summary>
        public void SaveXML(string subSDDir, XMLSource xmlSource)
        {
            try
            {
                {
                    switch (xmlSource)
                    {
                        case XMLSource.SDCard:
                            FormStatusBar.GetUniqueInstance().SetExternalMedia(Enums.ExternalMedia.SDCardSave);
                            break;
                        case XMLSource.USB:
                            FormStatusBar.GetUniqueInstance().SetExternalMedia(Enums.ExternalMedia.USBMemorySave);
                            break;
                    }


                    IscusParameters.WriteXML(subSDDir, xmlSource);
                }
            }
            catch (Exception e)
            {
                if (xmlSource == XMLSource.SDCard)
                {
                    FormYesNo.ShowDialog(string.Format(theCommonGui.GetString("strXMLCreateErrorOnSDCard"), e.Message));
                }
                else
                {
                    FormYesNo.ShowDialog(string.Format(theCommonGui.GetString("strXMLCreateError"), e.Message));
                }
            }
            finally
            {
                FormStatusBar.GetUniqueInstance().SetExternalMedia();
            }
        }

        /// <summary>
        /// Rebuilds the local parameterCatheter so its columns match
        /// IscusParameters.parameterCatheter, keeping existing settings by name and adding defaults
        /// for new catheters. Eight analyte rows are assumed. A null copy starts as eight rows with
        /// no columns.
        /// </summary>
        private void UpdateCathetersLocal()
        {
            if (parameterCatheter == null)
            {
                parameterCatheter = new ParameterCatheter[8, 0];
            }

            // Shortcut for equal column counts: each global name is sought in row 0 of the local
            // copy, compared with each entry's ToString(), from the last column back. Here found
            // means a name was missing; if none is missing, the copy is kept and the method
            // returns.
            if (IscusParameters.parameterCatheter.GetLength(1) == parameterCatheter.GetLength(1))
            {
                bool found = false;

                for (int i = 0; i < IscusParameters.parameterCatheter.GetLength(1); i++)
                {
                    for (int j = parameterCatheter.GetLength(1) - 1; j >= 0; j--)
                    {
                        if (IscusParameters.parameterCatheter[0, i].Name == parameterCatheter[0, j].ToString())
                        {
                            break;
                        }
                        else if (j == 0)
                        {
                            found = true;
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }

                if (!found)
                {
                    return;
                }
            }

            // Example: local columns A, C and global columns A, B, C reuse the A and C objects and
            // create B with defaults, in global order. Local columns absent from the global list
            // are dropped.
            ParameterCatheter[,] parameterCatheterTmp = new ParameterCatheter[8, IscusParameters.parameterCatheter.GetLength(1)];

            bool found2 = false;
            int index = -1;
            double c = 1.0;

            // Lets make a new list
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < IscusParameters.parameterCatheter.GetLength(1); j++)
                {
                    for (int k = 0; k < parameterCatheter.GetLength(1); k++)
                    {
                        if (IscusParameters.parameterCatheter[i, j].Name == parameterCatheter[i, k].Name)
                        {
                            found2 = true;
                            index = k;

                            break;
                        }
                    }

                    if (found2)
                    {
                        parameterCatheterTmp[i, j] = parameterCatheter[i, index];
                    }
                    else
                    {
                        // A new catheter takes its name from row 0 and gets defaults converted
                        // from the analyte's default unit to its current unit; a failed conversion
                        // uses factor 1.
                        parameterCatheterTmp[i, j] = new ParameterCatheter();

                        parameterCatheterTmp[i, j].Name = IscusParameters.parameterCatheter[0, j].Name;

                        // Use default values
                        try
                        {
                            c = theIViewController.GetConversionFactor(Analytes.DefaultUnit[i], parameterAnalyte[i].Unit, Analytes.Name[i]);
                        }
                        catch
                        {
                            c = 1.0;
                        }
                        parameterCatheterTmp[i, j].YScaleMax = Analytes.DefaultMaxValue[i] * c;

                        parameterCatheterTmp[i, j].NormalIntervalMax = Analytes.DefaultNormalIntervalLevel[i] * c;
                        // The normal interval starts as a single point, with min equal to max.
                        parameterCatheterTmp[i, j].NormalIntervalMin = parameterCatheterTmp[i, j].NormalIntervalMax;
                    }

                    // Reset for the next column; index is always overwritten before it is read
                    // again.
                    found2 = false;
                }
            }

            parameterCatheter = parameterCatheterTmp;
        }

        private void SetAutoControl()
        {
            // udHours gives the interval in hours, so 6 becomes a 6-hour TimeSpan.
            theIViewController.SetAutoControlInterval(TimeSpan.FromHours(udHours.Value));
        }

        private void coloredButtonReturn_Click(object sender, EventArgs e)
        {
            // An invalid number blocks closing altogether.
            if (StopClose(null, false)) return;

            if (isReturnDirty || catheterAddedOrDeleted)
            {
                DialogResult dr;

                // A catheter change forces Yes without a prompt, because the catheter list has
                // already been changed in the view controller.
                if (catheterAddedOrDeleted)
                {
                    dr = DialogResult.Yes;
                }
                else
                {
                    dr = FormYesNo.ShowDialog(theCommonGui.GetString("strSaveBeforeContinue"), MessageBoxButtons.YesNoCancel);
                }

                switch (dr)
                {
                    case DialogResult.Yes:
                        Cursor.Current = Cursors.WaitCursor;
                        try
                        {
                            if (catheterAddedOrDeleted)
                            {
                                UpdateCathetersLocal();
                            }

                            SetIscusParameters();
                            MILEDEX.WinCEControls.Trend.TrendReminder = IscusParameters.TrendReminder;
                            theIViewController.SetVialDetection(IscusParameters.MicrovialType == "MicroVial");

                            // Set the default no of injections
                            foreach (string analyteCode in theIViewController.GetAllAnalyteCodes())
                            {
                                // Every analyte gets the injection count shown on the form, which
                                // is 1 when multiple injections are off.
                                theIViewController.UpdateAnalyteAnalysisInjections(analyteCode, (int)udMultipleSampleInjections.Value);
                            }

                            SaveXML(false);
                            SetRemote();
                            SetAutoControl();
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }

                        break;
                    case DialogResult.No:
                        // No discards the edits: units are restored from the controller,
                        // IscusParameters is re-read from SMC, and the local copy points at its
                        // array again.
                        for (int i = 0; i < parameterAnalyte.Length; i++)
                        {
                            parameterAnalyte[i].Unit = theIViewController.GetDisplayUnitForAnalyte(parameterAnalyte[i].Name);
                        }

                        IscusParameters.GetUniqueInstance(GetCatheterLocationsSorted(), this.theIViewController);

                        IscusParameters.ReadXML(XMLSource.SMC);
                        parameterCatheter = IscusParameters.parameterCatheter;

                        // Restore original sound settings if not saved
                        Sound.Silent = !InitialSoundSetting;
                        Sound.ClickFile = ClickFile;

                        break;
                    case DialogResult.Cancel:
                        // Cancel keeps the form open.
                        return;
                }
            }

            // Reached after Yes or No, or when there was nothing to save.
            this.Hide();
        }

        public void Activate()
        {
            // Fills the fields and records the sound box state so that a No on Return can restore
            // it.
            PopulateFields();

            InitialSoundSetting = checkBoxSound.Checked;
            this.Show();
            // The flags are cleared after the fields are filled and the form is shown, so any
            // dirtiness that change handlers raise during filling is discarded.
            isReturnDirty = false;
            catheterAddedOrDeleted = false;
        }

        private void FormIscusParameters_Load(object sender, EventArgs e)
        {
            Color c = Color.FromArgb(0x98, 0xc0, 0xe0);
            this.tabPageCatheters.BackColor = c;
            this.tabPageNetwork.BackColor = c;
            this.tabPagePrinting.BackColor = c;
            this.tabPageScaling.BackColor = c;
            this.tabPageSDCard.BackColor = c;
            this.tabPageSound.BackColor = c;
            this.tabPageUnits.BackColor = c;
            this.tabPageVialType.BackColor = c;
            this.tabPageQA.BackColor = c;

            // PrepareFields(true) runs before PopulateFields.
            PrepareFields(true);
            PopulateFields();

            // Shows the first address returned by the DNS lookup of the device's own host name.
            labelIP.Text = "ISCUS IP = " + Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
        }

        private void checkBoxSameYAxis_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxUseNormalInterval_CheckStateChanged(object sender, EventArgs e)
        {
            // Besides the tab order, shows or hides the interval panel; focus moves are handled in
            // checkBoxUseNormalInterval_Click.
            panelNormalInterval.Visible = checkBoxUseNormalInterval.Checked;

            if (checkBoxUseNormalInterval.Checked)
            {
                sipNumericBoxYMax.NextControl = sipNumericBoxNormalIntervalMax;
            }
            else
            {
                sipNumericBoxYMax.NextControl = sipNumericBoxYMin;
            }

            isReturnDirty = true;
        }

        private void checkBoxSoundAutomaticPrintOut_CheckStateChanged(object sender, EventArgs e)
        {
            transparentPanelDailyPrintTime.Enabled = checkBoxSoundAutomaticPrintOut.Checked;
            isReturnDirty = true;
        }

        /// <summary>
        /// Maps the medium to its root (SD card, USB hard disk, otherwise NAND store) and keeps the
        /// result in selectedSubDir for the store handler. Each language button is enabled only if
        /// its XML exists, and the panel is shown when at least one is enabled. This method can
        /// enable the load button but never disables it.
        /// </summary>
        private void ShowHidePanelLanguages(XMLSource xmlSource, string subDir)
        {
            switch (xmlSource)
            {
                case XMLSource.SDCard:
                    selectedSubDir = "\\SDMEM\\" + subDir;
                    break;
                case XMLSource.USB:
                    selectedSubDir = "\\Hard Disk\\" + subDir;
                    break;
                default:
                    selectedSubDir = "\\NAND Store\\" + subDir;
                    break;
            }

            radioButtonDEAT.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\DE-AT");
            radioButtonDELU.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\DE-LU");
            radioButtonDK.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\DK");
            radioButtonEN.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\EN");
            radioButtonES.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\ES");
            radioButtonFR.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\FR");
            radioButtonIT.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\IT");
            radioButtonNL.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\NL");
            radioButtonSV.Enabled = IscusParameters.XMLFileExistsOnMedia(selectedSubDir + "\\SV");

            if (radioButtonDEAT.Enabled || radioButtonDELU.Enabled || radioButtonDK.Enabled || radioButtonEN.Enabled || radioButtonES.Enabled || radioButtonFR.Enabled || radioButtonIT.Enabled || radioButtonNL.Enabled || radioButtonSV.Enabled)
            {
                panelLanguages.Visible = true;
            }
            else
            {
                panelLanguages.Visible = false;
            }

            if (panelLanguages.Visible)
            {
                coloredButtonLoadSettings.Enabled = true;
            }
        }

        private void ShowHidePanelApplications()
        {
            ShowHidePanelApplications(false);
        }

        /// <summary>
        /// Lists application folders by folder name when the application directory exists. The
        /// listing takes its USB choice from the patient-data device.
        /// </summary>
        private void ShowHidePanelApplications(bool USB)
        {
            if (IscusParameters.ApplicationDirExists(USB))
            {
                panelApplications.Visible = true;
                comboBoxApplications.Items.Clear();

                bool fromUSB;
                fromUSB = CommonGui.GetDataSource(PATIENT_DATA_DEVICE) == XMLSource.USB;

                foreach (string app in IscusParameters.GetApplications(fromUSB))
                {
                    comboBoxApplications.Items.Add(Path.GetFileName(app));
                }
            }
            else
            {
                panelApplications.Visible = false;
                panelLanguages.Visible = false;
            }
        }

        private void FormIscusParameters_LostFocus(object sender, EventArgs e)
        {
            // Losing focus hides the form without the save prompt from coloredButtonReturn_Click.
            this.Hide();
        }

        private void checkBoxSendData_CheckStateChanged(object sender, EventArgs e)
        {
            // Enabling data export opens the host panel and focuses the host box for entry.
            panelRemoteDataHost.Enabled = checkBoxSendData.Checked;

            if(checkBoxSendData.Checked)
            {
                sipTextBoxRemoteDataHost.Focus();
                sipTextBoxRemoteDataHost.SelectAll();
            }
            isReturnDirty = true;
        }

        /// <summary>
        /// Saves the current settings to the patient-data medium, into the selected language folder
        /// when the language panel is visible. A locked SD card ends the handler without writing,
        /// after SetIscusParameters has already run. The cursor is reset in finally on every path.
        /// </summary>
        private void coloredButtonStoreSettings_Click(object sender, EventArgs e)
        {
            XMLSource dataSource = CommonGui.GetDataSource(PATIENT_DATA_DEVICE);

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                SetIscusParameters();

                if (dataSource == XMLSource.SDCard)
                {
                    if (!CommonGui.SDMemUnlocked("\\SDMEM\\"))
                    {
                        return;
                    }
                }

                if (panelLanguages.Visible)
                {
                    if (radioButtonDEAT.Checked)
                    {
                        SaveXML(selectedSubDir + "\\DE-AT", dataSource);
                    }
                    else if (radioButtonDELU.Checked)
                    {
                        SaveXML(selectedSubDir + "\\DE-LU", dataSource);
                    }
                    else if (radioButtonSV.Checked)
                    {
                        SaveXML(selectedSubDir + "\\SV", dataSource);
                    }
                    else if (radioButtonDE.Checked)
                    {
                        SaveXML(selectedSubDir + "\\DE", dataSource);
                    }
                    else if (radioButtonDK.Checked)
                    {
                        SaveXML(selectedSubDir + "\\DK", dataSource);
                    }
                    else if (radioButtonIT.Checked)
                    {
                        SaveXML(selectedSubDir + "\\IT", dataSource);
                    }
                    else if (radioButtonFR.Checked)
                    {
                        SaveXML(selectedSubDir + "\\FR", dataSource);
                    }
                    else if (radioButtonNL.Checked)
                    {
                        SaveXML(selectedSubDir + "\\NL", dataSource);
                    }
                    else if (radioButtonES.Checked)
                    {
                        SaveXML(selectedSubDir + "\\ES", dataSource);
                    }

                    // EN is tested apart from the chain above, so it is saved whenever its button
                    // is checked.
                    if (radioButtonEN.Checked)
                    {
                        SaveXML(selectedSubDir + "\\EN", dataSource);
                    }
                }
                else
                {
                    SaveXML(dataSource);
                }

                // Once a save has run, loading becomes available.
                coloredButtonLoadSettings.Enabled = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void coloredButtonAdd_Click(object sender, EventArgs e)
        {
            // Adds a new catheter name unless it is empty, the All Catheters text or "-". Here
            // found means the name is not yet listed.
            if (sipTextBoxEdit.Text != ""
                && sipTextBoxEdit.Text != theCommonGui.GetString("stringAllCatheters")
                && sipTextBoxEdit.Text != "-")
            {
                bool found = true;
                foreach (string item in listBoxCatheterLocations.Items)
                {
                    if (item == sipTextBoxEdit.Text)
                    {
                        found = false;
                    }
                }

                if (found)
                {
                    try
                    {
                        ArrayList catheterItems;
                        catheterItems = new ArrayList();
                        foreach (string item in listBoxCatheterLocations.Items)
                        {
                            catheterItems.Add(item);
                        }
                        catheterItems.Add(sipTextBoxEdit.Text);
                        // Both lists are rebuilt in sorted order, the combo gets All Catheters
                        // last, which the loop bound in GetCommonValue relies on, and the previous
                        // combo selection is restored by its text.
                        catheterItems.Sort();
                        listBoxCatheterLocations.Items.Clear();

                        string selectedItem = comboBoxCatheters.SelectedItem.ToString();
                        comboBoxCatheters.Items.Clear();

                        foreach (string item in catheterItems)
                        {
                            listBoxCatheterLocations.Items.Add(item);
                        }

                        catheterItems.Add(theCommonGui.GetString("stringAllCatheters"));

                        foreach (string item in catheterItems)
                        {
                            comboBoxCatheters.Items.Add(item);
                        }

                        comboBoxCatheters.SelectedIndex = comboBoxCatheters.Items.IndexOf(selectedItem);

                        // The controller is updated first, then IscusParameters from the
                        // controller's list, then the local copy.
                        theIViewController.AddCatheterLocation(sipTextBoxEdit.Text);

                        sipTextBoxEdit.Text = "";

                        IscusParameters.UpdateCatheters(theIViewController.GetCatheterLocations());
                        UpdateCathetersLocal();
                        catheterAddedOrDeleted = true;
                    }
                    catch
                    {
                        // Any failure in the rebuild or the controller calls shows the same
                        // cannot-add message as a duplicate name.
                        found = false;
                    }
                }

                if (!found)
                {
                    FormYesNo.ShowDialog(string.Format(theCommonGui.GetString("stringUnableToAddCL"), CatheterString));
                }
            }
        }

        /// <summary>
        /// Deletion is confirmed first; the controller then refuses it for a catheter in use, which
        /// is reported with strCatheterInUse.
        /// </summary>
        private void coloredButtonDelete_Click(object sender, EventArgs e)
        {
            if (listBoxCatheterLocations.SelectedIndex >= 0)
            {
                int index = listBoxCatheterLocations.SelectedIndex;

                DialogResult dr = FormYesNo.ShowDialog(string.Format(theCommonGui.GetString("stringReallyDeleteCL"), listBoxCatheterLocations.Items[index].ToString(), CatheterString), MessageBoxButtons.YesNo);

                if (dr == DialogResult.Yes)
                {
                    if (theIViewController.DeleteCatheterLocation(listBoxCatheterLocations.Items[index].ToString()))
                    {
                        String catheterName = listBoxCatheterLocations.Items[index].ToString();

                        // Get index from comboBoxCatheters
                        int selectedIndex = comboBoxCatheters.Items.IndexOf(catheterName);

                        // Remove from comboBoxCatheters if found 
                        if (selectedIndex > -1)
                        {
                            comboBoxCatheters.Items.RemoveAt(selectedIndex);
                        }
                        listBoxCatheterLocations.Items.RemoveAt(index);
                        // IscusParameters is updated from the sorted controller list before the
                        // local copy is realigned.
                        IscusParameters.UpdateCatheters(GetCatheterLocationsSorted());

                        UpdateCathetersLocal();

                        catheterAddedOrDeleted = true;
                        // Hidden because the item that was selected is gone.
                        coloredButtonDelete.Visible = false;
                    }
                    else
                    {
                        FormYesNo.ShowDialog(string.Format(theCommonGui.GetString("strCatheterInUse"), CatheterString,listBoxCatheterLocations.Items[index].ToString()));
                    }
                }
            }
        }

        private void listBoxCatheterLocations_SelectedIndexChanged(object sender, EventArgs e)
        {
            coloredButtonDelete.Visible = listBoxCatheterLocations.SelectedIndex >= 0;

            if (listBoxCatheterLocations.SelectedIndex >= 0)
            {
                // Selecting a catheter copies its name into the edit box.
                sipTextBoxEdit.Text = listBoxCatheterLocations.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Copies the controller's locations and sorts them with ArrayList's default comparer, so
        /// Left, Brain, Abdomen gives Abdomen, Brain, Left.
        /// </summary>
        public string[] GetCatheterLocationsSorted()
        {
            ArrayList AL = new ArrayList();
            foreach (string Catheter in theIViewController.GetCatheterLocations())
            {
                AL.Add(Catheter);
            }
            AL.Sort();

            string[] retValue = new string[AL.Count];
            for (int i = 0; i < AL.Count; i++)
            {
                retValue[i] = AL[i].ToString();
            }

            return retValue;
        }

        private void PopulateFields()
        {
            PopulateFields(false);
        }

        /// <summary>
        /// Returns the name of the first vial shown as present, checking MicroVial, Chromacol and
        /// ETH in that order, and MicroVial when none is present.
        /// </summary>
        private string MicrovialType()
        {
            //MicroVial, Chromacol, ETH
            if (viMicrovial.Status == VialStatusEnum.Vial)
            {
                return "MicroVial";
            }
            else if (viChromacol.Status == VialStatusEnum.Vial)
            {
                return "Chromacol";
            }
            else if (viETH.Status == VialStatusEnum.Vial)
            {
                return "ETH";
            }

            return "MicroVial";
        }

        /// <summary>
        /// Shows exactly one vial as present with its label in normal colour, greys the other two,
        /// and passes the type to the controller. Other enum values change nothing.
        /// </summary>
        private void SetMicrovialType(VialTypeEnum microvialType)
        {
            switch (microvialType)
            {
                case VialTypeEnum.vtMicrovial:
                    lblMicrovial.ForeColor = System.Drawing.SystemColors.ControlText;
                    viMicrovial.Status = VialStatusEnum.Vial;
                    lblChromacol.ForeColor = System.Drawing.SystemColors.GrayText;
                    viChromacol.Status = VialStatusEnum.NoVial;
                    lblETH.ForeColor = System.Drawing.SystemColors.GrayText;
                    viETH.Status = VialStatusEnum.NoVial;
                    theIViewController.SetVialType(VialTypeEnum.vtMicrovial);
                    break;
                case VialTypeEnum.vtPreclinicalVials_Chromacol:
                    lblMicrovial.ForeColor = System.Drawing.SystemColors.GrayText;
                    viMicrovial.Status = VialStatusEnum.NoVial;
                    lblChromacol.ForeColor = System.Drawing.SystemColors.ControlText;
                    viChromacol.Status = VialStatusEnum.Vial;
                    lblETH.ForeColor = System.Drawing.SystemColors.GrayText;
                    viETH.Status = VialStatusEnum.NoVial;
                    theIViewController.SetVialType(VialTypeEnum.vtPreclinicalVials_Chromacol);
                    break;
                case VialTypeEnum.vtPreclinicalVials_ETH:
                    lblMicrovial.ForeColor = System.Drawing.SystemColors.GrayText;
                    viMicrovial.Status = VialStatusEnum.NoVial;
                    lblChromacol.ForeColor = System.Drawing.SystemColors.GrayText;
                    viChromacol.Status = VialStatusEnum.NoVial;
                    lblETH.ForeColor = System.Drawing.SystemColors.ControlText;
                    viETH.Status = VialStatusEnum.Vial;
                    theIViewController.SetVialType(VialTypeEnum.vtPreclinicalVials_ETH);
                    break;
            }
        }
    }
}
