/*
 * Moves the parameter form's values between its controls, the static IscusParameters store and the
 * view controller. PrepareFields builds the per-analyte array and the analyte, unit and catheter
 * combos; PopulateFields then fills every control and must come after it, because its scaling step
 * reads parameterAnalyte. The scaling boxes show one cell of parameterCatheter, indexed by analyte
 * row and catheter column, through PopulateScalingFields and write it back through the
 * RememberScalingFields overloads, which also set isReturnDirty. SetIscusParameters stores the
 * form's state back into IscusParameters and passes analysis order, display units and series
 * reloads to the view controller, while loading settings from a medium refills the form through
 * PopulateFields.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Net;
using System.Windows.Forms;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;

namespace MILEDEX.Common.GUI
{
    public partial class FormIscusParameters : FormWithTryAction
    {
        /// <summary>
        /// Fills every control from the stored parameters and the view controller; with
        /// setComboBoxItems true the catheter combo is rebuilt from the freshly filled list box
        /// before the scaling boxes are shown. parameterAnalyte must already exist, since the
        /// scaling step reads its length.
        /// </summary>
        private void PopulateFields(bool setComboBoxItems)
        {
            // Sound stays silent while the controls are set and is set again from the sound
            // checkbox near the end of this method.
            Sound.Silent = true;
            // An analysis order other than these three texts leaves all three radio buttons as
            // they were.
            if (IscusParameters.AnalysisOrder == "Normal")
                rbAnalysisOrderNormal.Checked = true;
            else if (IscusParameters.AnalysisOrder == "Time")
                rbAnalysisOrderTime.Checked = true;
            else if (IscusParameters.AnalysisOrder == "Random")
                rbAnalysisOrderRandom.Checked = true;
            checkBoxSoundAutomaticPrintOut.Checked = IscusParameters.AutomaticPrintOut;
            comboBoxSoundDailyPrintTimeHour.SelectedIndex = IscusParameters.DailyPrintTime.Hours;
            // The minute combo holds 5-minute steps, so its position is the minutes divided by 5:
            // 35 minutes selects position 7. The hour combo position equals the hour itself.
            comboBoxSoundDailyPrintTimeMinute.SelectedIndex = IscusParameters.DailyPrintTime.Minutes/5;
            String host;
            int port;
            ExportProtocolEnum protocol;
            // A host reported by the view controller counts as sending switched on: the checkbox
            // is ticked, host, port and protocol come from the live client and the panel is
            // enabled. Without one the stored host and port are shown in a disabled panel.
            theIViewController.GetRemoteClient(out host,out port,out protocol);
                if (host != null && host.Length > 0)
                {
                    checkBoxSendData.Checked = true;
                    sipTextBoxRemoteDataHost.Text = host;
                    sipTextBoxRemoteDataPort.Text = port.ToString();
                    panelRemoteDataHost.Enabled = true;
                    switch (protocol)
                    {
                        case ExportProtocolEnum.ASTM:
                            rbASTM.Checked = true;
                            break;
                        case ExportProtocolEnum.MILEDEXExt:
                            rbMiledexExt.Checked = true;
                            break;
                        default:
                            rbXML.Checked = true;
                            break;
                    }
                }
                else
                {
                    checkBoxSendData.Checked = false;
                    sipTextBoxRemoteDataHost.Text = IscusParameters.RemoteDataHost;
                    sipTextBoxRemoteDataPort.Text = IscusParameters.RemoteDataPort;
                    switch(IscusParameters.Protocol)
                    {
                        case ExportProtocolEnum.ASTM:
                            rbASTM.Checked = true;
                            break;
                        case ExportProtocolEnum.MILEDEXExt:
                            rbMiledexExt.Checked = true;
                            break;
                        default:
                           rbXML.Checked = true;
                           break;
                    }
                    panelRemoteDataHost.Enabled = false;
                }

            checkBoxSendLog.Checked = IscusParameters.SendLogToHost;
            // A vial type text other than these three leaves the vial type controls unchanged.
            switch(IscusParameters.MicrovialType)
            {
                case "MicroVial":
                    SetMicrovialType(VialTypeEnum.vtMicrovial);
                    break;
                case "ETH":
                    SetMicrovialType(VialTypeEnum.vtPreclinicalVials_ETH);
                    break;
                case "Chromacol":
                    SetMicrovialType(VialTypeEnum.vtPreclinicalVials_Chromacol);
                    break;
            }
            // The injection count is read for Glucose only and shown for all analytes; more than
            // one injection ticks the checkbox and shows the up-down control.
            udMultipleSampleInjections.Value=theIViewController.GetAnalyteAnalysisInjections ("Glucose");
            cbMultipleSampleInjections.Checked = udMultipleSampleInjections.Value > 1;
            udMultipleSampleInjections.Visible = cbMultipleSampleInjections.Checked;
            sipTextBoxRemoteLogHost.Text = IscusParameters.RemoteLogHost;
            sipTextBoxRemoteLogPort.Text = IscusParameters.RemoteLogPort;
            switch (IscusParameters.Protocol)
            {
                case ExportProtocolEnum.ASTM:
                    rbASTM.Checked = true;
                    break;
                case ExportProtocolEnum.XML:
                    rbXML.Checked = true;
                    break;
                case ExportProtocolEnum.MILEDEXExt:
                    rbMiledexExt.Checked = true;
                    break;
                default:
                    // None selected.
                    rbASTM.Checked = false;
                    rbXML.Checked = false;
                    rbMiledexExt.Checked = false;
                    break;
            }

            checkBoxSound.Checked = IscusParameters.Sound;
            cbTrendReminder.Checked = IscusParameters.TrendReminder;
            cbOutsideNormalIntervalIndicator.Checked = IscusParameters.OutsideNormalIntervalIndicator;

            // The list is cleared before being refilled so repeated calls, such as after loading
            // settings, do not add the same catheter twice.
            listBoxCatheterLocations.Items.Clear();

            foreach (string catheter in GetCatheterLocationsSorted())
            {
                listBoxCatheterLocations.Items.Add(catheter);
            }

            if (setComboBoxItems) FixComboBoxCatheters(true);

            // GetAnalyteIndex turns the combo position into an Analytes row before the boxes are
            // filled for the chosen pair.
            PopulateScalingFields(GetAnalyteIndex(), comboBoxCatheters.SelectedIndex);

            // Combo positions 0–4 follow this enum order. Any other value falls back to 24 hours,
            // and saving uses the same fallback.
            switch (IscusParameters.TimeScale)
            {
                case XIntervalEnum.hours12:
                    cbTimeScale.SelectedIndex = 0;
                    break;
                case XIntervalEnum.hours24:
                    cbTimeScale.SelectedIndex = 1;
                    break;
                case XIntervalEnum.hours48:
                    cbTimeScale.SelectedIndex = 2;
                    break;
                case XIntervalEnum.hours72:
                    cbTimeScale.SelectedIndex = 3;
                    break;
                case XIntervalEnum.hours96:
                    cbTimeScale.SelectedIndex = 4;
                    break;
                default:
                    cbTimeScale.SelectedIndex = 1;
                    break;
            }


            Sound.Silent = !checkBoxSound.Checked;

            // Any click file other than menupop.wav, the empty text included, selects the menusel
            // sound.
            ClickFile = IscusParameters.ClickFile;
            switch (ClickFile)
            {
                case "menusel.wav":
                case "":
                default:
                    radioButtonSoundMenuSelSound.Checked = true;
                    radioButtonSoundMenuPopSound.Checked = false;
                    break;
                case "menupop.wav":
                    radioButtonSoundMenuSelSound.Checked = false;
                    radioButtonSoundMenuPopSound.Checked = true;
                    break;
            }

            // Program Run Tab page
            this.cbRunAtReagentChange.Checked = IscusParameters.AutoControlRunAtReagentChange;
            // The whole interval is shown in hours. For example, 1 day 6 hours shows as 30.
            this.udHours.Value = IscusParameters.AutoControlRunRegularlyInterval.Days*24 + IscusParameters.AutoControlRunRegularlyInterval.Hours;

            // Log Tab Tab page
            this.cbUseVialID.Checked = IscusParameters.UseVialID;

            this.cbLogErrors.Checked = IscusParameters.LogErrors;
            this.cbLogInfo.Checked = IscusParameters.LogRunInfo;

            // The label shows the first address that the device's own host name resolves to.
            this.labelIP.Text = "ISCUS IP = " +
                Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
        }

        /// <summary>
        /// Shows the stored normal interval and Y scale of one analyte row and catheter column in
        /// the edit boxes. Negative indices, meaning no selection, leave the boxes as they are; the
        /// "all catheters" entry goes to SetCommonValues instead of a single column, and a column
        /// beyond the array's second dimension is skipped.
        /// </summary>
        private void PopulateScalingFields(int analyteIndex, int catheterIndex)
        {
            if (analyteIndex < 0) return;
            if (catheterIndex < 0) return;
            if (analyteIndex < parameterAnalyte.GetLength(0))
            {
                if (comboBoxCatheters.SelectedItem.ToString() ==
                    theCommonGui.GetString("stringAllCatheters"))
                {
                    SetCommonValues();
                    return;
                }


                {
                    if (catheterIndex < parameterCatheter.GetLength(1))
                    {
                        checkBoxUseNormalInterval.Checked =
                            parameterCatheter[analyteIndex, catheterIndex].UseNormalInterval;
                        sipNumericBoxNormalIntervalMax.Text =
                            parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMax.ToString();
                        sipNumericBoxNormalIntervalMin.Text =
                            parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMin.ToString();

                        sipNumericBoxYMax.Text = parameterCatheter[analyteIndex, catheterIndex].YScaleMax.ToString();
                        sipNumericBoxYMin.Text = parameterCatheter[analyteIndex, catheterIndex].YScaleMin.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the edit boxes back into one cell of parameterCatheter. The checkbox is always
        /// taken, but a numeric box only when ValueIsValid, so a box whose text is not a valid
        /// number leaves the old value in place. Out-of-range indices write nothing and leave
        /// isReturnDirty as it was.
        /// </summary>
        private void RememberScalingFields(int analyteIndex, int catheterIndex)
        {
            if (analyteIndex < parameterAnalyte.GetLength(0) && catheterIndex < parameterCatheter.GetLength(1))
            {
                parameterCatheter[analyteIndex, catheterIndex].UseNormalInterval =
                    checkBoxUseNormalInterval.Checked;
                if (sipNumericBoxNormalIntervalMax.ValueIsValid)
                {
                    parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMax =
                        sipNumericBoxNormalIntervalMax.Value;
                }
                if (sipNumericBoxNormalIntervalMin.ValueIsValid)
                {
                    parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMin =
                        sipNumericBoxNormalIntervalMin.Value;
                }

                if (sipNumericBoxYMax.ValueIsValid)
                {
                    parameterCatheter[analyteIndex, catheterIndex].YScaleMax = sipNumericBoxYMax.Value;
                }
                if (sipNumericBoxYMin.ValueIsValid)
                {
                    parameterCatheter[analyteIndex, catheterIndex].YScaleMin = sipNumericBoxYMin.Value;
                }
                isReturnDirty = true;
            }
        }

        /// <summary>
        /// The same write-back applied to every catheter column of one analyte row, used when the
        /// "all catheters" entry is selected; with four catheters all four cells of the row get the
        /// same values.
        /// </summary>
        private void RememberScalingFields(int analyteIndex)
        {
            if (analyteIndex < parameterAnalyte.GetLength(0))
            {
                for (int i = 0; i < parameterCatheter.GetLength(1); i++)
                {
                    parameterCatheter[analyteIndex, i].UseNormalInterval =
                        checkBoxUseNormalInterval.Checked;
                    if (sipNumericBoxNormalIntervalMax.ValueIsValid)
                    {
                        parameterCatheter[analyteIndex, i].NormalIntervalMax =
                            sipNumericBoxNormalIntervalMax.Value;
                    }
                    if (sipNumericBoxNormalIntervalMin.ValueIsValid)
                    {
                        parameterCatheter[analyteIndex, i].NormalIntervalMin =
                            sipNumericBoxNormalIntervalMin.Value;
                    }

                    if (sipNumericBoxYMax.ValueIsValid)
                    {
                        parameterCatheter[analyteIndex, i].YScaleMax = sipNumericBoxYMax.Value;
                    }
                    if (sipNumericBoxYMin.ValueIsValid)
                    {
                        parameterCatheter[analyteIndex, i].YScaleMin = sipNumericBoxYMin.Value;
                    }
                    isReturnDirty = true;
                }
            }
        }

        /// <summary>
        /// Copies the form's state into IscusParameters and passes the analysis order, display
        /// units and series reloads on to the view controller. The analysis order object matches
        /// the radio button chosen, with Normal taken whenever neither Random nor Time is checked.
        /// </summary>
        private void SetIscusParameters()
        {
            AnalysisOrder newAnalysisOrder;
            if (rbAnalysisOrderRandom.Checked)
            {
                newAnalysisOrder = new AnalysisOrder_Randomized();
                IscusParameters.AnalysisOrder = "Random";
            }
            else if (rbAnalysisOrderTime.Checked)
            {
                newAnalysisOrder = new AnalysisOrder_Chronological();
                IscusParameters.AnalysisOrder = "Time";
            }
            else
            {
                newAnalysisOrder = new AnalysisOrder_Normal();
                IscusParameters.AnalysisOrder = "Normal";
            }

            theIViewController.SetAnalysisOrder(newAnalysisOrder);

            // Pending edits in the scaling boxes are written into parameterCatheter first, because
            // that array is stored into IscusParameters further down; without this the last edit
            // would not be saved.
            RememberScalingFieldsOnFocus(this, new EventArgs());
            // Reverses the mapping used when filling the combo: position 2 stores 48 hours, and no
            // selection (-1) stores 24 hours.
            switch (cbTimeScale.SelectedIndex)
            {
                case 0:
                    IscusParameters.TimeScale = XIntervalEnum.hours12;
                    break;
                case 1:
                    IscusParameters.TimeScale = XIntervalEnum.hours24;
                    break;
                case 2:
                    IscusParameters.TimeScale = XIntervalEnum.hours48;
                    break;
                case 3:
                    IscusParameters.TimeScale = XIntervalEnum.hours72;
                    break;
                case 4:
                    IscusParameters.TimeScale = XIntervalEnum.hours96;
                    break;
                default:
                    IscusParameters.TimeScale = XIntervalEnum.hours24;
                    break;
            }
            {
                IscusParameters.AutomaticPrintOut = checkBoxSoundAutomaticPrintOut.Checked;
                // The print time is rebuilt only when both combos have a selection; otherwise the
                // stored time stays. The item texts are parsed as integers, so hour item 14 and
                // minute item 35 give 14:35.
                if (comboBoxSoundDailyPrintTimeHour.SelectedIndex >= 0 && comboBoxSoundDailyPrintTimeMinute.SelectedIndex >= 0)
                {
                    IscusParameters.DailyPrintTime = System.TimeSpan.FromTicks(0);
                    IscusParameters.DailyPrintTime =
                        IscusParameters.DailyPrintTime.Add(
                            System.TimeSpan.FromHours(int.Parse(comboBoxSoundDailyPrintTimeHour.SelectedItem.ToString())));
                    IscusParameters.DailyPrintTime =
                        IscusParameters.DailyPrintTime.Add(
                            System.TimeSpan.FromMinutes(int.Parse(comboBoxSoundDailyPrintTimeMinute.SelectedItem.ToString())));
                }
            }

            // Host and port are stored as typed even when sending is switched off, so they
            // reappear in the disabled panel next time.
            IscusParameters.SendDataToHost = checkBoxSendData.Checked;
            IscusParameters.RemoteDataHost = sipTextBoxRemoteDataHost.Text;
            IscusParameters.RemoteDataPort = sipTextBoxRemoteDataPort.Text;
            IscusParameters.SendDataOnSerialPort = checkBoxSendSerialData.Checked;
            IscusParameters.SendLogToHost = checkBoxSendLog.Checked;
            IscusParameters.MicrovialType = MicrovialType();
            IscusParameters.RemoteLogHost = sipTextBoxRemoteLogHost.Text;
            IscusParameters.RemoteLogPort = sipTextBoxRemoteLogPort.Text;
            IscusParameters.Sound = checkBoxSound.Checked;
            IscusParameters.TrendReminder = cbTrendReminder.Checked;
            IscusParameters.OutsideNormalIntervalIndicator =
                cbOutsideNormalIntervalIndicator.Checked;
            IscusParameters.parameterCatheter = parameterCatheter;
            IscusParameters.parameterAnalyte = parameterAnalyte;

            // The click file is taken from Sound rather than from the radio buttons, so it is
            // whatever Sound holds at the moment of saving.
            IscusParameters.ClickFile = Sound.ClickFile;

            // Set the new display units in the Iscus database.
            // This will cause all applicable rows to change.

            for (int i = 0; i < comboBoxAnalytes.Items.Count; i++)
            {
                // Each analyte in the combo has its unit found by locating its storage name in
                // Analytes.Name, whose position is also its parameterAnalyte index; the ratio rows
                // are included.
                string storageName = ((AnalyteListItem)comboBoxAnalytes.Items[i]).StorageName;
                theIViewController.SetDisplayUnitForAnalyte(storageName, parameterAnalyte[Array.IndexOf(Analytes.Name, storageName)].Unit, false);

            }

            // Both series are reloaded only after every listed analyte's unit has been passed to
            // the view controller.
            theIViewController.ReloadSeriesFromDB();
            theIViewController.ReloadEventSeriesFromDB();

            IscusParameters.UseVialID = cbUseVialID.Checked;

            IscusParameters.LogErrors = this.cbLogErrors.Checked;
            IscusParameters.LogRunInfo = this.cbLogInfo.Checked;
            // udHours holds whole hours and TimeSpan normalises them, so 30 becomes 1 day 6 hours,
            // which PopulateFields shows as 30 again. Minutes of a stored interval are not kept by
            // this round trip.
            IscusParameters.AutoControlRunRegularlyInterval = new TimeSpan ((int) udHours.Value, 00, 00);
            IscusParameters.AutoControlRunAtReagentChange = cbRunAtReagentChange.Checked;
        }


        /// <summary>
        /// Loads parameters from the medium named by PATIENT_DATA_DEVICE and refills the form. t
        /// names the last step reached, and the catch shows it in a message box so no exception
        /// leaves the click handler. With the language panel visible the file comes from the chosen
        /// language's subfolder of selectedSubDir; otherwise from the medium's default place.
        /// </summary>
        private void coloredButtonLoadSettings_Click(object sender, EventArgs e)
        {
            string t = "";

            XMLSource xs = CommonGui.GetDataSource(PATIENT_DATA_DEVICE);

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                t = " Before ReadXML";

                bool innerChange = false;

                if (panelLanguages.Visible)
                {
                    if (radioButtonDEAT.Checked)
                        innerChange = IscusParameters.ReadXML(selectedSubDir + "\\DE-AT", xs);
                    else
                        if (radioButtonDELU.Checked)
                            innerChange = IscusParameters.ReadXML(selectedSubDir + "\\DE-LU", xs);
                        else
                            if (radioButtonSV.Checked)
                                innerChange = IscusParameters.ReadXML(selectedSubDir + "\\SV", xs);
                            else
                                if (radioButtonDE.Checked)
                                    innerChange = IscusParameters.ReadXML(selectedSubDir + "\\DE", xs);
                                else
                                    if (radioButtonDK.Checked)
                                        innerChange = IscusParameters.ReadXML(selectedSubDir + "\\DK", xs);
                                    else
                                        if (radioButtonIT.Checked)
                                            innerChange = IscusParameters.ReadXML(selectedSubDir + "\\IT", xs);
                                        else
                                            if (radioButtonFR.Checked)
                                                innerChange = IscusParameters.ReadXML(selectedSubDir + "\\FR", xs);
                                            else
                                                if (radioButtonNL.Checked)
                                                    innerChange = IscusParameters.ReadXML(selectedSubDir + "\\NL", xs);
                                                else
                                                    if (radioButtonES.Checked)
                                                        innerChange = IscusParameters.ReadXML(selectedSubDir + "\\ES", xs);
                    if (radioButtonEN.Checked)
                      innerChange = IscusParameters.ReadXML(selectedSubDir + "\\EN", xs);
                }
                else
                {
                    innerChange = IscusParameters.ReadXML(xs);
                }

                // A true result from ReadXML marks the catheter set as changed.
                if (innerChange)
                    catheterAddedOrDeleted = true;


                t = "After ReadXML";

                // The form's array is replaced by the loaded one before refilling, so the scaling
                // boxes show loaded values; PopulateFields(true) also rebuilds the catheter combo.
                parameterCatheter = IscusParameters.parameterCatheter;

                t = "After parameterCatheter";

                PopulateFields(true);
            }
            catch
            {
                MessageBox.Show(string.Format("Error at {0}", t));
            }
            finally
            {
                // The wait cursor is reset whether loading succeeds or fails.
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Ticking shows the log host panel and puts the cursor in the host box with its text
        /// selected for overwriting; any change marks the form dirty.
        /// </summary>
        private void checkBoxSendLog_CheckStateChanged(object sender, EventArgs e)
        {
            panelRemoteLogHost.Visible = checkBoxSendLog.Checked;
            if (checkBoxSendLog.Checked == true)
            {
                sipTextBoxRemoteLogHost.Focus();
                sipTextBoxRemoteLogHost.SelectAll();
            }
            isReturnDirty = true;
        }

        /// <summary>
        /// Sound follows the checkbox at once, and the sound choices are enabled only while sound
        /// is on.
        /// </summary>
        private void checkBoxSound_CheckStateChanged(object sender, EventArgs e)
        {
            Sound.Silent = !checkBoxSound.Checked;
            transparentPanelSoundChoices.Enabled = checkBoxSound.Checked;
            isReturnDirty = true;
        }

        public void FixComboBoxCatheters()
        {
            FixComboBoxCatheters(false);
        }

        /// <summary>
        /// Rebuilds the catheter combo from the list box in sorted order, then appends the "all
        /// catheters" entry last. Its position therefore equals the catheter count, so code meeting
        /// it compares the item text rather than the index. ArrayList.Sort uses the default
        /// comparer, which orders strings by the current culture.
        /// </summary>
        public void FixComboBoxCatheters(bool fixCombos)
        {
            comboBoxCatheters.Items.Clear();
            ArrayList tmpArrayList = new ArrayList();
            foreach (string s in listBoxCatheterLocations.Items)
            {
                tmpArrayList.Add(s);
            }

            tmpArrayList.Sort();

            foreach (string s in tmpArrayList)
            {
                comboBoxCatheters.Items.Add(s);
            }

            comboBoxCatheters.Items.Add(theCommonGui.GetString("stringAllCatheters"));
        }

        public void DeleteComboBoxCatheter(string s)
        {
        }

        /// <summary>
        /// Builds the analyte array and fills the unit, analyte and catheter combos, once per form
        /// unless forcePrepare is set. Sound is muted during the work and, like the cursor,
        /// restored in the finally block.
        /// </summary>
        public void PrepareFields(bool forcePrepare)
        {
            if (!forcePrepare && isPrepared) return;
            Cursor.Current = Cursors.WaitCursor;
            bool oldSilent = Sound.Silent;
            Sound.Silent = true;
            try
            {
                // One entry per Analytes row with that row's default maximum and normal level; the
                // "mM" unit is replaced in the next loop by the display unit the view controller
                // holds.
                parameterAnalyte = new ParameterAnalyte[Analytes.Name.Length];
                for (int i = 0; i < parameterAnalyte.Length; i++)
                {
                    parameterAnalyte[i] = new ParameterAnalyte(
                        Analytes.Name[i], "mM",
                        Analytes.DefaultMaxValue[i],
                        Analytes.DefaultNormalIntervalLevel[i]);
                }

                for (int i = 0; i < parameterAnalyte.Length; i++)
                {
                    parameterAnalyte[i].Unit = theIViewController.GetDisplayUnitForAnalyte(parameterAnalyte[i].Name);
                }


                // Arrays are reference types, so this shares the array object IscusParameters
                // holds and edits through parameterCatheter reach it directly.
                parameterCatheter = IscusParameters.parameterCatheter;

                FixComboBoxCatheters();
                
                comboBoxSoundUnit.Items.Clear();
                foreach (string unit in theIViewController.GetUnits(  ))
                    comboBoxSoundUnit.Items.Add(unit);

                comboBoxAnalytes.Items.Clear();
                listBoxAnalytes.Items.Clear();

                string[] analyteCodes = theIViewController.GetAllAnalyteCodes();

                int i2;
                // Rows are added in Analytes order. The two ratio rows are added on the first pass
                // of the inner loop whatever the code, so they appear whenever the core reports at
                // least one code; any other row appears only when its name is among the core's
                // codes, so combo positions can differ from Analytes indices.
                for (i2 = 0; i2 < Analytes.Name.Length; i2++)
                {

                    foreach (string ac in analyteCodes)
                    {
                        if (Analytes.Name[i2] == "LPRatio")
                        {
                            comboBoxAnalytes.Items.Add(
                                new AnalyteListItem(Analytes.Name[i2], theCommonGui.GetString("str" + Analytes.Name[i2])));
                            listBoxAnalytes.Items.Add(
                                new AnalyteListItem(Analytes.Name[i2], theCommonGui.GetString("str" + Analytes.Name[i2]),
                                                    parameterAnalyte[i2].Unit));
                            break;
                        }
                        else if (Analytes.Name[i2] == "LGRatio")
                        {
                            comboBoxAnalytes.Items.Add(
                                new AnalyteListItem(Analytes.Name[i2], theCommonGui.GetString("str" + Analytes.Name[i2])));
                            listBoxAnalytes.Items.Add(
                                new AnalyteListItem(Analytes.Name[i2], theCommonGui.GetString("str" + Analytes.Name[i2]),
                                                    parameterAnalyte[i2].Unit));
                            break;
                        }
                        else if (ac == Analytes.Name[i2])
                        {
                            comboBoxAnalytes.Items.Add(
                                new AnalyteListItem(Analytes.Name[i2], theCommonGui.GetString("str" + Analytes.Name[i2])));
                            listBoxAnalytes.Items.Add(
                                new AnalyteListItem(Analytes.Name[i2], theCommonGui.GetString("str" + Analytes.Name[i2]),
                                                    parameterAnalyte[i2].Unit));
                            break;
                        }
                    }
                }

                // With nothing selected yet, the first analyte and, when there is one, the first
                // catheter are selected, so the scaling boxes have a pair to show.
                if (comboBoxAnalytes.SelectedIndex < 0)
                {
                    comboBoxAnalytes.SelectedIndex = 0;
                }

                if (comboBoxCatheters.Items.Count > 0)
                {
                    if (comboBoxCatheters.SelectedIndex < 0)
                    {
                        comboBoxCatheters.SelectedIndex = 0;
                    }
                }

                // Later calls without forcePrepare return at once.
                isPrepared = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                Sound.Silent = oldSilent;
            }
        }

        /// <summary>
        /// Writes the edit boxes and the selected unit straight into IscusParameters' arrays for
        /// the selected analyte and catheter, and passes a chosen unit to the view controller for
        /// analytes other than the two ratios. Nothing happens unless both combos have a selection.
        /// </summary>
        private void SetScaling()
        {
            if (comboBoxAnalytes.SelectedIndex >= 0 &&
                comboBoxCatheters.SelectedIndex >= 0)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The analyte is found by storage name rather than by combo position; a
                    // negative result shows a message and stops before anything is written.
                    int analyteIndex = IscusParameters.FindAnalyte(((AnalyteListItem) comboBoxAnalytes.SelectedItem).StorageName);
                    if (analyteIndex < 0)
                    {
                        FormYesNo.ShowDialog(string.Format("Unable to find analyte {0}",
                                                           (comboBoxAnalytes.SelectedItem as AnalyteListItem)
                                                               .StorageName));
                        return;
                    }
                    if (!(((AnalyteListItem) comboBoxAnalytes.SelectedItem).StorageName == "LPRatio" ||
                          ((AnalyteListItem) comboBoxAnalytes.SelectedItem).StorageName == "LGRatio"))
                    {
                        if(comboBoxSoundUnit.SelectedIndex >= 0)
                        {
                            theIViewController.SetDisplayUnitForAnalyte(
                                ((AnalyteListItem) comboBoxAnalytes.SelectedItem).StorageName,
                                comboBoxSoundUnit.SelectedItem.ToString(), true);
                            IscusParameters.parameterAnalyte[analyteIndex].Unit = comboBoxSoundUnit.SelectedItem.ToString();
                        }
                    }
                    
                    // For "all catheters" the result of FindCatheter is replaced by a loop over
                    // every column; a single catheter it cannot find (negative) gets nothing
                    // written.
                    int catheterIndex =
                        IscusParameters.FindCatheter(comboBoxCatheters.SelectedItem.ToString());
                    if (comboBoxCatheters.SelectedItem.ToString() ==
                        theCommonGui.GetString("stringAllCatheters"))
                    {
                        catheterIndex = 0;
                        for (;
                            catheterIndex < IscusParameters.parameterCatheter.GetLength(1);
                            catheterIndex++)
                        {
                            IscusParameters.parameterCatheter[analyteIndex, catheterIndex].UseNormalInterval =
                                checkBoxUseNormalInterval.Checked;
                            if (sipNumericBoxNormalIntervalMax.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMax =
                                    sipNumericBoxNormalIntervalMax.Value;
                            }
                            if (sipNumericBoxNormalIntervalMin.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMin =
                                    sipNumericBoxNormalIntervalMin.Value;
                            }
                            if (sipNumericBoxYMax.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[analyteIndex, catheterIndex].YScaleMax =
                                    sipNumericBoxYMax.Value;
                            }
                            if (sipNumericBoxYMin.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[analyteIndex, catheterIndex].YScaleMin =
                                    sipNumericBoxYMin.Value;
                            }
                            if (comboBoxSoundUnit.SelectedIndex >= 0)
                            {
                                IscusParameters.parameterAnalyte[analyteIndex].Unit = comboBoxSoundUnit.SelectedItem.ToString();
                            }
                        }
                    }
                    else if (catheterIndex >= 0)
                    {
                        IscusParameters.parameterCatheter[analyteIndex, catheterIndex].UseNormalInterval =
                            checkBoxUseNormalInterval.Checked;
                        if (sipNumericBoxNormalIntervalMax.ValueIsValid)
                        {
                            IscusParameters.parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMax =
                                sipNumericBoxNormalIntervalMax.Value;
                        }
                        if (sipNumericBoxNormalIntervalMin.ValueIsValid)
                        {
                            IscusParameters.parameterCatheter[analyteIndex, catheterIndex].NormalIntervalMin =
                                sipNumericBoxNormalIntervalMin.Value;
                        }
                        if (sipNumericBoxYMax.ValueIsValid)
                        {
                            IscusParameters.parameterCatheter[analyteIndex, catheterIndex].YScaleMax =
                                sipNumericBoxYMax.Value;
                        }
                        if (sipNumericBoxYMin.ValueIsValid)
                        {
                            IscusParameters.parameterCatheter[analyteIndex, catheterIndex].YScaleMin =
                                sipNumericBoxYMin.Value;
                        }
                        if (comboBoxSoundUnit.SelectedIndex >= 0)
                        {
                            IscusParameters.parameterAnalyte[analyteIndex].Unit = comboBoxSoundUnit.SelectedItem.ToString();
                        }
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Writes the boxes back for the current selection, choosing the all-columns overload for
        /// the "all catheters" entry, whose index would otherwise point past the last column.
        /// </summary>
        private void RememberScalingFieldsOnFocus(object sender, EventArgs e)
        {
            int analyteIndex = GetAnalyteIndex();
            int catheterIndex = comboBoxCatheters.SelectedIndex;
            if (analyteIndex >= 0 && catheterIndex >= 0)
            {
                if (comboBoxCatheters.SelectedItem.ToString() ==
                    theCommonGui.GetString("stringAllCatheters"))
                    RememberScalingFields(analyteIndex);
                else
                    RememberScalingFields(analyteIndex, catheterIndex);
            }
        }

        /// <summary>
        /// Maps the analyte combo position to an Analytes row. Under the CLIA usage filter
        /// positions above 4 move up by one, so position 5 gives row 6, LPRatio; other filters use
        /// the position as it is.
        /// </summary>
        private int GetAnalyteIndex()
        {
            int analyteIndex = comboBoxAnalytes.SelectedIndex;
            
            UsageFilter filter = theIViewController.GetUsageFilter();
            if (filter != UsageFilter.C_LIA_CHECK && filter == UsageFilter.CLIA && analyteIndex > 4)
            {
                analyteIndex++;
            }

            return analyteIndex;
        }
    }
}
