/*
 * Fills and handles the scaling, units, printing and tab parts of the Iscus settings form.
 * PrepareFields builds the analyte, unit and catheter lists once unless forced. Selection handlers
 * then move values between the scaling boxes and the analyte by catheter parameter array through
 * PopulateScalingFields and RememberScalingFields, and an all-catheters entry is edited through
 * common values. A unit change rescales that analyte's catheter data by a conversion factor.
 * Printing writes a text copy to each media folder that exists and then prints if asked, while the
 * tab handler opens the printing and QA tabs according to the CLIA state.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MILEDEX.Common;
using MILEDEX.Common.GUI;
using MILEDEX.Common.GUI.Enums;
using MILEDEX.OSAccess;
using MILEDEX.Printer.XE_50;
using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;
using TransparentPanel = MILEDEX.WinCEControls.TransparentPanel;

namespace MILEDEX.UserGUI
{
    /// Form with items related to Iscus Settings
    public partial class FormIscusParameters : FormWithTryAction, IForscusForms
    {
        #region Public
        /// <summary>
        /// Landscape mode function for prepare fields
        /// </summary>
        /// <param name="forcePrepare"></param>
        public void PrepareFields(bool forcePrepare)
        {
            // isPrepared makes repeat calls return at once unless forcePrepare is true.
            if (!forcePrepare && isPrepared)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // The old mute state is saved and restored in finally, so an exception still leaves
            // sound as it was.
            bool oldSound = Sound.Silent;
            Sound.Silent = true;
            comboBoxSoundUnit.BeginUpdate();
            comboBoxAnalytes.BeginUpdate();
            listBoxAnalytes.BeginUpdate();

            try
            {
                // Creates fresh analyte entries with mM as a placeholder unit and default max and
                // normal levels; the real display unit is read from the view controller below.
                parameterAnalyte = new ParameterAnalyte[Analytes.Name.Length];
                for (int i = 0; i < parameterAnalyte.Length; i++)
                {
                    parameterAnalyte[i] = new ParameterAnalyte(Analytes.Name[i], "mM", Analytes.DefaultMaxValue[i], Analytes.DefaultNormalIntervalLevel[i]);
                }
                // Catheter data comes from the stored parameters, so editing starts from what was
                // last saved.
                parameterCatheter = IscusParameters.parameterCatheter;

                // Rebuilt before the other lists so that a catheter can be selected at the end.
                FixComboBoxCatheters();


                comboBoxSoundUnit.Items.Clear();

                for (int i = 0; i < parameterAnalyte.Length; i++)
                {
                    parameterAnalyte[i].Unit = formInitial.theIViewController.GetDisplayUnitForAnalyte(parameterAnalyte[i].Name);
                }
                foreach (string s in formInitial.theIViewController.GetUnits())
                {
                    UnitListItem item = new UnitListItem(s, formInitial.TranslateUnit(s));
                    comboBoxSoundUnit.Items.Add(item);
                }

                comboBoxAnalytes.Items.Clear();
                listBoxAnalytes.Items.Clear();
                string[] sfromDisp = formInitial.theIViewController.GetAllAnalyteCodes();

                // Only the first eight analyte names are considered. LPRatio and LGRatio are added
                // on the first pass of the inner loop, so they appear whenever the controller
                // returns at least one code, and they get no translated unit. Any other name is
                // listed only if the controller reports it, and the break adds it once. Combo
                // positions therefore do not have to match analyte indices.
                for (int i = 0; i < 8; i++)
                {
                    foreach (string ss in sfromDisp)
                    {
                        if (Analytes.Name[i] == "LPRatio")
                        {
                            comboBoxAnalytes.Items.Add(new AnalyteListItem(Analytes.Name[i], formInitial.LocRM.GetString("str" + Analytes.Name[i])));
                            listBoxAnalytes.Items.Add(new AnalyteListItem(Analytes.Name[i], formInitial.LocRM.GetString("str" + Analytes.Name[i]), parameterAnalyte[i].Unit, ""));
                            break;
                        }
                        else
                        {
                            if (Analytes.Name[i] == "LGRatio")
                            {
                                comboBoxAnalytes.Items.Add(new AnalyteListItem(Analytes.Name[i], formInitial.LocRM.GetString("str" + Analytes.Name[i])));
                                listBoxAnalytes.Items.Add(new AnalyteListItem(Analytes.Name[i], formInitial.LocRM.GetString("str" + Analytes.Name[i]), parameterAnalyte[i].Unit, ""));
                                break;
                            }
                            else
                            {
                                if (ss == Analytes.Name[i])
                                {
                                    comboBoxAnalytes.Items.Add(new AnalyteListItem(Analytes.Name[i], formInitial.LocRM.GetString("str" + Analytes.Name[i])));
                                    listBoxAnalytes.Items.Add(new AnalyteListItem(Analytes.Name[i], formInitial.LocRM.GetString("str" + Analytes.Name[i]), parameterAnalyte[i].Unit, formInitial.TranslateUnit(parameterAnalyte[i].Unit)));
                                    break;
                                }
                            }

                        }
                    }

                }


                // Defaults to the first analyte and, if present, the first catheter, so the
                // scaling boxes have something to show.
                if (comboBoxAnalytes.SelectedIndex < 0)
                {
                    comboBoxAnalytes.SelectedIndex = 0;
                }
                if (comboBoxCatheters.Items.Count > 0 && comboBoxCatheters.SelectedIndex < 0)
                {
                    comboBoxCatheters.SelectedIndex = 0;
                }
                // Set only after every list is built; if anything throws, the next call prepares
                // again.
                isPrepared = true;
            }
            finally
            {
                comboBoxSoundUnit.EndUpdate();
                comboBoxAnalytes.EndUpdate();
                listBoxAnalytes.EndUpdate();
                Cursor.Current = Cursors.Default;
                Sound.Silent = oldSound;
            }
        }

        /// <summary>
        /// Sets the scaling.
        /// </summary>
        private void SetScaling()
        {
            if (comboBoxAnalytes.SelectedIndex >= 0 && comboBoxCatheters.SelectedIndex >= 0)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Looked up by storage name because the combo may leave analytes out.
                    int aAnalyte = IscusParameters.FindAnalyte(((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName);

                    // An unknown name shows a message and returns before any write; the finally
                    // still resets the cursor.
                    if (aAnalyte < 0)
                    {
                        FormYesNo.ShowDialog(string.Format("Unable to find analyte {0}", ((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName));
                        return;
                    }

                    // Ratio analytes skip the display unit update, but the catheter branches below
                    // still store the selected unit.
                    if (((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName != "LPRatio" &&
                        ((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName != "LGRatio" &&
                       comboBoxSoundUnit.SelectedIndex >= 0)
                    {

                        UnitListItem unitItem = comboBoxSoundUnit.SelectedItem as UnitListItem;
                        // reload true makes the view controller apply this single change at once.
                        this.SetDisplayUnitForAnalyte(((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName, unitItem.Unit, true);

                        IscusParameters.parameterAnalyte[aAnalyte].Unit = unitItem.Unit;



                    }

                    int aCatheter = IscusParameters.FindCatheter(comboBoxCatheters.SelectedItem.ToString());

                    if (comboBoxCatheters.SelectedItem.ToString() == formInitial.LocRM.GetString("stringAllCatheters"))
                    {
                        aCatheter = 0;
                        // The FindCatheter result is discarded and every column from 0 is written.
                        for (; aCatheter < IscusParameters.parameterCatheter.GetLength(1); aCatheter++)
                        {
                            IscusParameters.parameterCatheter[aAnalyte, aCatheter].UseNormalInterval = checkBoxUseNormalInterval.Checked;
                            if (sipNumericBoxNormalIntervalMax.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMax = sipNumericBoxNormalIntervalMax.Value;
                            }
                            if (sipNumericBoxNormalIntervalMin.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMin = sipNumericBoxNormalIntervalMin.Value;
                            }
                            if (sipNumericBoxYMax.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].YScaleMax = sipNumericBoxYMax.Value;
                            }
                            if (sipNumericBoxYMin.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].YScaleMin = sipNumericBoxYMin.Value;
                            }

                            // unit
                            if (comboBoxSoundUnit.SelectedIndex >= 0)
                            {
                                UnitListItem unitItem = comboBoxSoundUnit.SelectedItem as UnitListItem;
                                IscusParameters.parameterAnalyte[aAnalyte].Unit = unitItem.Unit;
                            }
                        }
                    }
                    else
                    {
                        if (aCatheter >= 0)
                        {
                            IscusParameters.parameterCatheter[aAnalyte, aCatheter].UseNormalInterval = checkBoxUseNormalInterval.Checked;
                            if (sipNumericBoxNormalIntervalMax.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMax = sipNumericBoxNormalIntervalMax.Value;
                            }
                            if (sipNumericBoxNormalIntervalMin.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMin = sipNumericBoxNormalIntervalMin.Value;
                            }
                            if (sipNumericBoxYMax.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].YScaleMax = sipNumericBoxYMax.Value;
                            }
                            if (sipNumericBoxYMin.ValueIsValid)
                            {
                                IscusParameters.parameterCatheter[aAnalyte, aCatheter].YScaleMin = sipNumericBoxYMin.Value;
                            }
                            // unit
                            if (comboBoxSoundUnit.SelectedIndex >= 0)
                            {
                                UnitListItem unitItem = comboBoxSoundUnit.SelectedItem as UnitListItem;
                                IscusParameters.parameterAnalyte[aAnalyte].Unit = unitItem.Unit;
                            }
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
        /// Remembers the scaling fields on focus.
        /// </summary>
        private void RememberScalingFieldsOnFocus(object sender, System.EventArgs e)
        {
            // The combo position is used directly as the catheter column of parameterCatheter.
            int aAnalyte = this.GetAnalyteIndex();
            int aCatheter = comboBoxCatheters.SelectedIndex;

            // With nothing selected there is nothing to save; the check comes before ToString
            // would be called on null.
            if (comboBoxCatheters.SelectedItem == null)
            {
                return;
            }

            if (aAnalyte >= 0 && aCatheter >= 0)
            {
                if (comboBoxCatheters.SelectedItem.ToString() == formInitial.LocRM.GetString("stringAllCatheters"))
                {
                    this.RememberScalingFields(aAnalyte);
                }
                else
                {
                    this.RememberScalingFields(aAnalyte, aCatheter);
                }
            }
        }



        // sometimes comboBoxAnalytes.SelectedIndex = 5, if UREA disabled
        // need 6
        // if UREA enabled - no problem
        private int GetAnalyteIndex()
        {
            int aAnalyte = comboBoxAnalytes.SelectedIndex;


            // Only the CLIA usage filter shifts the index: combo positions above 4 get 1 added, so
            // 5 becomes 6, while 0 to 4 stay the same.
            UsageFilter aFilter = formInitial.theIViewController.GetUsageFilter();
            if (aFilter != UsageFilter.C_LIA_CHECK && aFilter == UsageFilter.CLIA)
            {
                if (aAnalyte > 4)
                    aAnalyte += 1;
            }

            return aAnalyte;
        }

        /// <summary>
        /// Populates the scaling fields on focus.
        /// </summary>
        private void PopulateScalingFieldsOnFocus(object sender, System.EventArgs e)
        {
            // Fills the boxes with sounds muted and restores the previous mute state afterwards;
            // the form is also marked dirty.
            bool oldSound = Sound.Silent;
            Sound.Silent = true;
            this.PopulateScalingFields(GetAnalyteIndex(), comboBoxCatheters.SelectedIndex);
            this.isReturnDirty = true;
            Sound.Silent = oldSound;
        }

        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Gets the common value.
        /// </summary>
        /// <returns>
        /// If not all catheters is same - return empty string.
        /// Return common value (as string) for all catheters.
        /// </returns>
        private string GetCommonValue(SipNumBox sipNumBox, string analyte)
        {
            double returnValue = 0;
            int aAnalyte;
            int cc;
            int cc1;
            int cc2;
            int cc3;
            try
            {
                // A negative FindAnalyte result makes the array access throw, and the catch turns
                // that into an empty string.
                aAnalyte = IscusParameters.FindAnalyte(analyte);
                switch (sipNumBox)
                {
                    case SipNumBox.YMax:
                        returnValue = IscusParameters.parameterCatheter[aAnalyte, 0].YScaleMax;
                        // Compares catheter columns 1 to Count - 2 with column 0, because the last
                        // combo item is the all-catheters entry. With three catheters the combo
                        // holds 4 items, so columns 1 and 2 are compared.
                        for (cc = 1; cc < comboBoxCatheters.Items.Count - 1; cc++)
                        {
                            if (returnValue != IscusParameters.parameterCatheter[aAnalyte, cc].YScaleMax)
                            {
                                return ""; //no common value
                            }
                        }

                        break;

                    case SipNumBox.YMin:
                        returnValue = IscusParameters.parameterCatheter[aAnalyte, 0].YScaleMin;
                        for (cc1 = 1; cc1 < comboBoxCatheters.Items.Count - 1; cc1++)
                        {
                            if (returnValue != IscusParameters.parameterCatheter[aAnalyte, cc1].YScaleMin)
                            {
                                return ""; //no common value
                            }
                        }

                        break;

                    case SipNumBox.NormalIntervalMax:
                        returnValue = IscusParameters.parameterCatheter[aAnalyte, 0].NormalIntervalMax;
                        for (cc2 = 1; cc2 < comboBoxCatheters.Items.Count - 1; cc2++)
                        {
                            if (returnValue != IscusParameters.parameterCatheter[aAnalyte, cc2].NormalIntervalMax)
                            {
                                return ""; //no common value
                            }
                        }

                        break;

                    case SipNumBox.NormalIntervalMin:
                        returnValue = IscusParameters.parameterCatheter[aAnalyte, 0].NormalIntervalMin;
                        for (cc3 = 1; cc3 < comboBoxCatheters.Items.Count - 1; cc3++)
                        {
                            if (returnValue != IscusParameters.parameterCatheter[aAnalyte, cc3].NormalIntervalMin)
                            {
                                return ""; //no common value
                            }
                        }

                        break;
                }

                // A blank box means the catheters differ; a shared value is shown with default
                // double formatting.
                return returnValue.ToString();
            }
            catch
            {
                return ""; // caught exception, return empty string
            }
        }

        /// <summary>
        /// Gets the common value.
        /// </summary>
        /// <returns>
        /// If not all catheters is same - return Indeterminate.
        /// Return common value (as CheckState) for all catheters.
        /// </returns>
        private CheckState GetCommonCheckState(string analyte)
        {
            int aAnalyte;
            int cc;
            bool returnValue;
            try
            {
                // Reads IscusParameters rather than the form's own array, like GetCommonValue.
                aAnalyte = IscusParameters.FindAnalyte(analyte);
                returnValue = IscusParameters.parameterCatheter[aAnalyte, 0].UseNormalInterval;
                // Uses the same catheter range as GetCommonValue; any difference gives
                // Indeterminate, the third state of the check box.
                for (cc = 1; cc < comboBoxCatheters.Items.Count - 1; cc++)
                {
                    if (returnValue != IscusParameters.parameterCatheter[aAnalyte, cc].UseNormalInterval)
                    {
                        return CheckState.Indeterminate; //no common value
                    }
                }
                if (returnValue)
                {
                    return CheckState.Checked;
                }
                else
                {
                    return CheckState.Unchecked;
                }

            }
            catch
            {
                return CheckState.Indeterminate; // caught exception, return Indeterminate
            }
        }

        /// <summary>
        /// Sets the common values.
        /// </summary>
        private void SetCommonValues()
        {
            // Runs only when the all-catheters item and an analyte are selected; each box gets the
            // shared value or blank.
            if (comboBoxCatheters.SelectedIndex > -1 &&
                comboBoxCatheters.SelectedItem.ToString() == formInitial.LocRM.GetString("stringAllCatheters") &&
                comboBoxAnalytes.SelectedIndex > -1)
            {
                sipNumericBoxYMax.Text = this.GetCommonValue(SipNumBox.YMax, ((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName);
                sipNumericBoxYMin.Text = this.GetCommonValue(SipNumBox.YMin, ((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName);
                sipNumericBoxNormalIntervalMax.Text = this.GetCommonValue(SipNumBox.NormalIntervalMax, ((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName);
                sipNumericBoxNormalIntervalMin.Text = this.GetCommonValue(SipNumBox.NormalIntervalMin, ((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName);
                checkBoxUseNormalInterval.CheckState = this.GetCommonCheckState(((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName);
            }
        }
        /// <summary>
        /// analyte combobox selection changed
        /// </summary>
        private void comboBoxAnalytes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            bool oldSound = Sound.Silent;
            Sound.Silent = true;
            // Ratio analytes hide the Y unit labels; other analytes show the unit from
            // parameterAnalyte at the corrected index.
            int aAnalyte = this.GetAnalyteIndex();
            // NWLandscape1.0: view needs to have an unit update for current analyte
            if (aAnalyte > -1)
            {
                if (((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName == "LPRatio")
                {
                    this.labelYMaxUnit.Visible = false;
                    this.labelYMinUnit.Visible = false;
                }
                else
                {
                    if (((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName == "LGRatio")
                    {
                        this.labelYMaxUnit.Visible = false;
                        this.labelYMinUnit.Visible = false;
                    }
                    else
                    {
                        this.labelYMaxUnit.Visible = true;
                        this.labelYMinUnit.Visible = true;
                        this.labelYMaxUnit.Text = parameterAnalyte[aAnalyte].Unit;
                        this.labelYMinUnit.Text = parameterAnalyte[aAnalyte].Unit;
                    }
                }

            }
            // The boxes are then filled for the newly selected analyte.
            PopulateScalingFieldsOnFocus(sender, e);
            Sound.Silent = oldSound;
        }

        #endregion Public
        #region Event handling

        /// <summary>
        /// Builds the lines of the parameter text file: title, current date and time, then for each
        /// analyte its unit and, for each catheter, the Y scale as min/max and the normal interval
        /// as min-max or not used. Analytes whose translated name is UREA are skipped unless the
        /// hardware is NOVA_PLUS.
        /// </summary>
        private System.Collections.ArrayList printParameters()
        {
            System.Collections.ArrayList printStrings = new System.Collections.ArrayList();
            printStrings.Add(formInitial.LocRM.GetString("stringIscus"));
            printStrings.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString(MyCultureInfo.ShortTimeFormat));
            printStrings.Add("");

            string aStr = "";
            for (int aAnalyte = 0; aAnalyte < this.parameterCatheter.GetLength(0); aAnalyte++)
            {
                aStr = formInitial.LocRM.GetString("str" + IscusParameters.parameterAnalyte[aAnalyte].Name);
                if (formInitial.theHardware != MachineHardwareEnum.NOVA_PLUS)
                {
                    if (aStr.ToUpper() == "UREA")
                        continue;
                }
                printStrings.Add(formInitial.LocRM.GetString("stringAnalyte") + ": " + aStr + " (" + IscusParameters.parameterAnalyte[aAnalyte].Unit + ")");
                for (int aCatheter = 0; aCatheter < this.parameterCatheter.GetLength(1); aCatheter++)
                {
                    printStrings.Add(" " + formInitial.LocRM.GetString("stringCatheter") + ": " + this.parameterCatheter[aAnalyte, aCatheter].Name);
                    printStrings.Add("  " + formInitial.LocRM.GetString("stringYScale") + ": " + this.parameterCatheter[aAnalyte, aCatheter].YScaleMin.ToString() + "/" + this.parameterCatheter[aAnalyte, aCatheter].YScaleMax.ToString());
                    // The use flag is read from IscusParameters while the numbers come from the
                    // form's array.
                    if (IscusParameters.parameterCatheter[aAnalyte, aCatheter].UseNormalInterval)
                    {
                        printStrings.Add("  " + formInitial.LocRM.GetString("stringNormalInterval") + ": " + this.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMin.ToString() + "-" + this.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMax.ToString());
                    }
                    else
                    {
                        printStrings.Add("  " + formInitial.LocRM.GetString("stringNormalInterval") + ": " + formInitial.LocRM.GetString("strNotUsed"));
                    }
                }
                printStrings.Add("");
            }
            return printStrings;
        }

        /// <summary>
        /// Writes the lines to IscusParameters.txt in the given device's storage folder; a null
        /// path skips the write. The media indicator is reset in finally, and a failing Close is
        /// ignored.
        /// </summary>
        private void DoTheActualSave(ArrayList printStrings, PatientDataDeviceEnum dataDevice)
        {
            string aPath = FormInitial.GetStoragePath(dataDevice, true);
            if (aPath != null)
            {
                // false overwrites any existing file instead of appending.
                StreamWriter aSW = new StreamWriter(Path.Combine(aPath, "IscusParameters.txt"), false);
                try
                {
                    foreach (string stringLine in printStrings)
                    {
                        aSW.WriteLine(stringLine);
                    }
                }
                finally
                {
                    this.formInitial.formStatus.SetExternalMedia();
                    try
                    {
                        aSW.Close();
                    }
                    catch
                    { }
                }
            }
        }

        private void coloredButtonPrint_Click(object sender, System.EventArgs e)
        {

            // A reason not to close, or a port conflict, stops the handler before anything is
            // saved or printed.
            if (StopClose(null, false)) return;
            if (ConflictingPortNumber()) return;
            System.Collections.ArrayList printStrings = this.printParameters();
            try
            {
                // Each medium is tried on its own, so a failure on one is swallowed and does not
                // stop the next.
                if (Directory.Exists(@"\SDMEM\"))
                {
                    this.formInitial.formStatus.SetExternalMedia(ExternalMedia.SDCard);
                    this.DoTheActualSave(printStrings, PatientDataDeviceEnum.SDCard);
                }
            }
            catch
            {
            }
            try
            {
                if (Directory.Exists(@"\Hard Disk\"))
                {
                    this.formInitial.formStatus.SetExternalMedia(ExternalMedia.USBMemory);
                    this.DoTheActualSave(printStrings, PatientDataDeviceEnum.USB);
                }
            }
            catch
            {
            }

            // The network copy is made only when network storage is on and its folder exists.
            if (IscusParameters.UseNetworkStore)
            {
                try
                {
                    if (Directory.Exists(IscusParameters.NetworkStore))
                    {
                        this.formInitial.formStatus.SetExternalMedia(ExternalMedia.MediaNetworkStoreSave);
                        this.DoTheActualSave(printStrings, PatientDataDeviceEnum.Network);
                    }
                }
                catch
                {
                }
            }

            this.formInitial.formStatus.SetExternalMedia();


            // The printed output repeats the file content plus a time scale line; any printer
            // error is shown in a dialog.
            if (this.formInitial.AskForPrint())
            {
                try
                {
                    FormPrinterMessages.Query(false); // security according to SSW 2.1 (86)

                    FormPrinterMessages.SelectFont(PrintCommands.FontSize.Points10);
                    FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("stringIscus"));
                    FormPrinterMessages.PrintLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString(MyCultureInfo.ShortTimeFormat));
                    FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("stringTimeScale") + ": " + cbTimeScale.SelectedItem.ToString());
                    FormPrinterMessages.PrintLine("");

                    string aStr = "";
                    for (int aAnalyte = 0; aAnalyte < this.parameterCatheter.GetLength(0); aAnalyte++)
                    {
                        aStr = formInitial.LocRM.GetString("str" + IscusParameters.parameterAnalyte[aAnalyte].Name);
                        if (formInitial.theHardware != MachineHardwareEnum.NOVA_PLUS)
                        {
                            if (aStr.ToUpper() == "UREA")
                                continue;
                        }
                        FormPrinterMessages.PrintLine(formInitial.LocRM.GetString("stringAnalyte") + ": " + aStr + " (" + IscusParameters.parameterAnalyte[aAnalyte].Unit + ")");
                        for (int aCatheter = 0; aCatheter < this.parameterCatheter.GetLength(1); aCatheter++)
                        {
                            FormPrinterMessages.PrintLine(" " + formInitial.LocRM.GetString("stringCatheter") + ": " + this.parameterCatheter[aAnalyte, aCatheter].Name);
                            FormPrinterMessages.PrintLine("  " + formInitial.LocRM.GetString("stringYScale") + ": " + this.parameterCatheter[aAnalyte, aCatheter].YScaleMin.ToString() + "/" + this.parameterCatheter[aAnalyte, aCatheter].YScaleMax.ToString());
                            if (IscusParameters.parameterCatheter[aAnalyte, aCatheter].UseNormalInterval)
                            {
                                FormPrinterMessages.PrintLine("  " + formInitial.LocRM.GetString("stringNormalInterval") + ": " + this.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMin.ToString() + "-" + this.parameterCatheter[aAnalyte, aCatheter].NormalIntervalMax.ToString());
                            }
                            else
                            {
                                FormPrinterMessages.PrintLine("  " + formInitial.LocRM.GetString("stringNormalInterval") + ": " + formInitial.LocRM.GetString("strNotUsed"));
                            }
                        }
                        FormPrinterMessages.PrintLine("");
                    }
                    FormPrinterMessages.FeedPrintOut();
                }
                catch (Exception error)
                {
                    FormYesNo.ShowDialog(error.Message);
                }
            }
        }

        private void coloredButtonPrintAll_Click(object sender, System.EventArgs e)
        {
            // MinValue to MaxValue asks the graph form for the whole time range.
            formInitial.formGraphs.PrintToForm(DateTime.MinValue, DateTime.MaxValue, true);
        }

        /// <summary>
        /// Sets the return value on event.
        /// </summary>
        private void SetDirtyOnEvent(object sender, System.EventArgs e)
        {
            this.isReturnDirty = true;
        }

        /// <summary>
        /// Unit changed sound settings
        /// Recalculate all units
        /// </summary>
        /// <param name="analyte">Analyte index</param>
        /// <param name="oldUnit">Unit before combobox selection change</param>
        /// <param name="newUnit">Unit after selection change</param>
        private void UnitChangeSettings(int analyte, string oldUnit, string newUnit)
        {
            // Multiplies each catheter value of the analyte by the factor from the old unit to the
            // new one; with a factor of 18, a Y max of 10 becomes 180.
            double factor = 1;
            for (int aCatheter = 0; aCatheter < this.parameterCatheter.GetLength(1); aCatheter++)
            {
                // Fetched inside the loop, once per catheter, with the same arguments each time.
                factor = formInitial.theIViewController.GetConversionFactor(oldUnit, newUnit, this.parameterAnalyte[analyte].Name);
                this.parameterCatheter[analyte, aCatheter].NormalIntervalMax *= factor;
                this.parameterCatheter[analyte, aCatheter].NormalIntervalMin *= factor;
                this.parameterCatheter[analyte, aCatheter].YScaleMax *= factor;
                this.parameterCatheter[analyte, aCatheter].YScaleMin *= factor;
            }
            // Called with the combo index corrected for a filtered UREA.
            this.PopulateScalingFields(GetAnalyteIndex(), comboBoxCatheters.SelectedIndex);
        }

        /// <summary>
        /// Handles the Click event of the comboBoxSoundUnit control.
        /// </summary>
        private void comboBoxSoundUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The analyte index is looked up by the storage name of the item selected in the list
            // box on the Units tab, since that list may leave some analytes out.
            int listIndex = listBoxAnalytes.SelectedIndex;
            int aAnalyte = listIndex >= 0 ? IscusParameters.FindAnalyte(((AnalyteListItem)listBoxAnalytes.SelectedItem).StorageName) : -1;
            if (aAnalyte >= 0 && aAnalyte < this.parameterAnalyte.GetLength(0) && comboBoxSoundUnit.SelectedIndex >= 0)
            {
                UnitListItem unit = comboBoxSoundUnit.SelectedItem as UnitListItem;
                // Only a real change rescales the data; selecting the same unit again only marks
                // the form dirty.
                if (this.parameterAnalyte[aAnalyte].Unit != unit.Unit)
                {
                    string oldUnit = this.parameterAnalyte[aAnalyte].Unit;
                    this.parameterAnalyte[aAnalyte].Unit = unit.Unit;

                    UnitChangeSettings(aAnalyte, oldUnit, this.parameterAnalyte[aAnalyte].Unit);
                    // Affect Unit combobox
                    AnalyteListItem aItem = new AnalyteListItem(((AnalyteListItem)listBoxAnalytes.SelectedItem).StorageName, ((AnalyteListItem)listBoxAnalytes.SelectedItem).ToStringName,
                                                                this.parameterAnalyte[aAnalyte].Unit, formInitial.TranslateUnit(this.parameterAnalyte[aAnalyte].Unit));
                    // The list item is replaced rather than edited so the list shows the new unit
                    // text, and the selection is put back at the same position.
                    listBoxAnalytes.Items.RemoveAt(listIndex);
                    listBoxAnalytes.Items.Insert(listIndex, aItem);
                    listBoxAnalytes.SelectedIndex = listIndex;
                    listBoxAnalytes.Refresh();
                    // The Y unit labels follow only when the scaling tab shows the same analyte.
                    if (((AnalyteListItem)comboBoxAnalytes.SelectedItem).StorageName == (listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName)
                    {
                        this.labelYMaxUnit.Text = this.parameterAnalyte[aAnalyte].Unit;
                        this.labelYMinUnit.Text = this.parameterAnalyte[aAnalyte].Unit;
                    }
                }
                this.isReturnDirty = true;
            }
            // Runs on every call, whether or not anything changed.
            comboBoxSoundUnit.Silent = false;
        }

        /// <summary>
        /// Handles the Click event of the coloredButtonSameY control.
        /// </summary>
        private void coloredButtonSameY_Click(object sender, System.EventArgs e)
        {
            // Copies the boxes to every catheter of the current analyte; a catheter must be
            // selected even though only the analyte is used.
            int aAnalyte = this.GetAnalyteIndex();
            int aCatheter = comboBoxCatheters.SelectedIndex;
            if (aAnalyte >= 0 && aCatheter >= 0)
            {
                this.RememberScalingFields(aAnalyte);
            }
        }

        #endregion Event handling

        #region Implementation of IForscusForms
        public void SetSettingsTab(SettingsTabs aTab)
        {
            // Tab positions are fixed from scaling at 0 to QA at 8; the tab handler relies on 3
            // for printing, 5 for network and 8 for QA.
            switch (aTab)
            {
                case (SettingsTabs.Scaling):
                    this.tabControl1.SelectedIndex = 0;
                    break;
                case (SettingsTabs.Units):
                    this.tabControl1.SelectedIndex = 1;
                    break;
                case (SettingsTabs.Catheters):
                    this.tabControl1.SelectedIndex = 2;
                    break;
                case (SettingsTabs.Printing):
                    this.tabControl1.SelectedIndex = 3;
                    break;
                case (SettingsTabs.Miscellaneous):
                    this.tabControl1.SelectedIndex = 4;
                    break;
                case (SettingsTabs.Network):
                    this.tabControl1.SelectedIndex = 5;
                    break;
                case (SettingsTabs.SDCard):
                    this.tabControl1.SelectedIndex = 6;
                    break;
                case (SettingsTabs.Analyses):
                    this.tabControl1.SelectedIndex = 7;
                    break;
                case (SettingsTabs.QA):
                    this.tabControl1.SelectedIndex = 8;
                    break;
            }
        }

        /// <summary>
        /// panel QA enable/disable
        /// </summary>
        public void QATabEnable(bool enable)
        {
            this.transparentPanel18.Enabled = enable;
            // Also records whether QA was opened; the tab handler reads this flag and OnShowForm
            // clears it.
            this.temporaryCLIAOpened = enable; // [19969]
        }

        public void PrintingTabEnable(bool enable)
        {
            this.transparentPanel10.Enabled = enable;
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Handles the SelectedIndexChanged event of the tabControl1 control.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Sound.PlayClick();

            // Finds which of the four scaling boxes has focus and pairs it with its counterpart,
            // max with min, before the tab changes; with none focused both stay null.
            SIPNumericBox sipNumBoxOrigin = null;
            SIPNumericBox sipNumBoxAssociated = null;

            if (this.sipNumericBoxNormalIntervalMax.Focused)
            {
                sipNumBoxOrigin = this.sipNumericBoxNormalIntervalMax;
                sipNumBoxAssociated = this.sipNumericBoxNormalIntervalMin;
            }
            if (this.sipNumericBoxNormalIntervalMin.Focused)
            {
                sipNumBoxOrigin = this.sipNumericBoxNormalIntervalMin;
                sipNumBoxAssociated = this.sipNumericBoxNormalIntervalMax;
            }
            if (this.sipNumericBoxYMax.Focused)
            {
                sipNumBoxOrigin = this.sipNumericBoxYMax;
                sipNumBoxAssociated = this.sipNumericBoxYMin;
            }
            if (this.sipNumericBoxYMin.Focused)
            {
                sipNumBoxOrigin = this.sipNumericBoxYMin;
                sipNumBoxAssociated = this.sipNumericBoxYMax;
            }
            SetAttributeForSipNumericBox(sipNumBoxOrigin, sipNumBoxAssociated);


            switch (tabControl1.SelectedIndex)
            {
                case 3:  //Printing
                    PrintingTabEnable(true);
                    break;
                case 8:  //QA
                    // In CLIA-check usage the QA tab is always open.
                    if (formInitial.theIViewController.GetUsageFilter() == UsageFilter.C_LIA_CHECK)
                    {
                        QATabEnable(true);
                        break;
                    }
                    else
                    {
                        // Unknown tries to detect CLIA, shows a message if it is absent and keeps
                        // QA closed. No opens QA. Yes opens it only if it was opened earlier in
                        // this showing; otherwise an authorization request is sent, and sent once
                        // more if the first returns false.
                        switch (formInitial.CLIAIsActive)
                        {
                            case CLIAIsActive.Unknown:
                                if (!formInitial.IsCLIAActive())
                                {
                                    MessageBox.Show("CLIA not found 6");
                                }
                                QATabEnable(false);
                                break;

                            case CLIAIsActive.No:
                                QATabEnable(true);
                                break;

                            case CLIAIsActive.Yes:
                                this.QATabEnable(this.temporaryCLIAOpened); //[3244]
                                if (!this.temporaryCLIAOpened &&
                                    !CLIA.SendAuthorizationRequest(AuthorizeCathegory.AccessQualityAssuranceApplication, this.formInitial.formStatus.GetAnalyteCombination()))
                                {
                                    CLIA.SendAuthorizationRequest(AuthorizeCathegory.AccessQualityAssuranceApplication, formInitial.formStatus.GetAnalyteCombination());
                                }
                                break;
                        }
                    }
                    break;
            }


            // Changing SelectedIndex here raises this handler again; the != checks keep it from
            // setting an index that is already current.
            if (this.StopClose(null, false))
            {
                if (tabControl1.SelectedIndex != 0)
                {
                    this.tabControl1.SelectedIndex = 0;
                }
            }

            // A port conflict forces the Network tab at index 5; otherwise focus goes to the tab
            // control.
            if (ConflictingPortNumber())
            {
                if (tabControl1.SelectedIndex != 5)
                {
                    this.tabControl1.SelectedIndex = 5;
                }
            }
            else
            {
                tabControl1.Focus();
            }
        }

        #endregion Event Handlers

        private void coloredButtonSetRemoteDataHost_Click(object sender, System.EventArgs e)
        {
        }

        public void OnShowForm()
        {
            // Prepares the main form for this dialog each time it is shown.
            this.formInitial.ForceGetDataDevice();
            this.formInitial.FormStatusEnable(false);
            this.formInitial.ActivateStatusMessages();
            this.formInitial.SetLastDialog(DialogForm.DialogFormIscusParameters);

            // Cleared on each showing, so QA needs a fresh opening every time.
            this.temporaryCLIAOpened = false; // [19992]

            // Shown on the QA or Printing tab with CLIA Yes or Unknown, the form falls back to the
            // scaling tab; CLIA-check usage and CLIA No keep the tab.
            if (this.tabControl1.SelectedIndex == 8 || this.tabControl1.SelectedIndex == 3)
            {
                if (formInitial.theIViewController.GetUsageFilter() == UsageFilter.C_LIA_CHECK)
                {
                    return;
                }
                switch (this.formInitial.CLIAIsActive)
                {
                    case (CLIAIsActive.No):
                        break;

                    case (CLIAIsActive.Yes):
                        this.tabControl1.SelectedIndex = 0;
                        break;

                    case (CLIAIsActive.Unknown):
                        this.tabControl1.SelectedIndex = 0;
                        break;
                }
            }
        }

        private void FormIscusParameters_GotFocus(object sender, System.EventArgs e)
        {
        }
    }
}
