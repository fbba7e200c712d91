/*
 * Handles the settings form's control events: it keeps edits in range, records unsaved changes and
 * can move text entry to a separate input form. Most handlers compare a control with the stored
 * IscusParameters value and set isReturnDirty when they differ, and this file never clears that
 * flag. The Y‑scale and normal‑interval boxes are corrected on LostFocus and then recoloured by
 * SetAttributeForSipNumericBox, which uses the settingAttribute field to stop its own focus
 * changes from re-entering it. When UseSIP is on, focusing an editable box copies this form's
 * labels and values into formInitial.formSIP, shows the matching panel and focuses the matching
 * box there.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MILEDEX;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;
using MILEDEX.OSAccess;
using MILEDEX.Common.GUI;

#endregion

namespace MILEDEX.UserGUI {
    #region class FormIscusParameters

    public partial class FormIscusParameters : FormWithTryAction, IForscusForms {
        #region enum SipNumBox

        private enum SipNumBox {
            YMax = 0,
            YMin = 1,
            NormalIntervalMax = 2,
            NormalIntervalMin = 3
        }

        #endregion

        /// <summary>
        /// Values are used as indexes into tabControl1.TabPages to read page titles, so they must
        /// follow the page order of the tab control.
        /// </summary>
        public enum SettingsTabs {
            Scaling = 0,
            Units = 1,
            Catheters = 2,
            Printing = 3,
            Miscellaneous = 4,
            Network = 5,
            SDCard = 6,
            Analyses = 7,
            QA = 8,
        }

        /// <summary>
        /// A negative SelectedIndex means nothing is selected, and the unit combo is then left as
        /// it is.
        /// </summary>
        private void listBoxAnalytes_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (listBoxAnalytes.SelectedIndex >= 0) {
                // The unit combo is hidden for the two ratio entries; for any other StorageName it
                // is shown.
                comboBoxSoundUnit.Visible = (listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName != "LPRatio" && (listBoxAnalytes.SelectedItem as AnalyteListItem).StorageName != "LGRatio";
                // Silent is set before the selection is changed from code below, and this method
                // does not reset it.
                comboBoxSoundUnit.Silent = true;
                String unit = (listBoxAnalytes.SelectedItem as AnalyteListItem).Unit;
                bool unitSelected = false;
                // Takes the first combo item whose Unit equals the analyte's unit, using an exact,
                // case-sensitive string comparison.
                for (int i = 0;i < comboBoxSoundUnit.Items.Count;i++) {
                    if ((comboBoxSoundUnit.Items[i] as UnitListItem).Unit.Equals(unit)) {
                        comboBoxSoundUnit.SelectedIndex = i;
                        unitSelected = true;
                        break;
                    }
                }
                // If no item matches, the selection is cleared rather than left on the previous
                // analyte's unit.
                if (!unitSelected) {
                    comboBoxSoundUnit.SelectedIndex = -1;
                }
            }
        }

        private void radioButtonSoundMenuSelSound_CheckedChanged(object sender, System.EventArgs e) {
            if (radioButtonSoundMenuSelSound.Checked) {
                // The new click sound is assigned first, so PlayClick plays the sound just chosen
                // as a preview.
                Sound.ClickFile = "menusel.wav";
                Sound.PlayClick();
                isReturnDirty = true;
            }
        }

        private void radioButtonSoundMenuPopSound_CheckedChanged(object sender, System.EventArgs e) {
            if (radioButtonSoundMenuPopSound.Checked) {
                Sound.ClickFile = "menupop.wav";
                Sound.PlayClick();
                isReturnDirty = true;
            }
        }

        private void FormIscusParameters_MouseDown(object sender, MouseEventArgs e) {
            // Tapping an empty part of the form moves focus to the Return button, which takes
            // focus away from any edit box and so runs that box's LostFocus handler.
            coloredButtonReturn.Focus();
        }

        private void checkBoxUseNormalInterval_Click(object sender, System.EventArgs e) {
            // Sets where input moves after YMax: to the interval maximum when the normal interval
            // is used, otherwise straight to YMin, skipping the interval boxes.
            if (checkBoxUseNormalInterval.Checked) {
                sipNumericBoxYMax.NextControl = this.sipNumericBoxNormalIntervalMax;
            } else {
                sipNumericBoxYMax.NextControl = this.sipNumericBoxYMin;
            }
        }

        private void sipNumericBoxYMin_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Rejects the edit unless YMin is strictly below YMax; for example, 10 and 10 cancels.
            e.Cancel = sipNumericBoxYMin.Value >= sipNumericBoxYMax.Value;
        }

        private void sipNumericBoxYMax_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            e.Cancel = sipNumericBoxYMin.Value >= sipNumericBoxYMax.Value;
        }

        /// <summary>
        /// snb is the box that was just edited and snb2 its partner; both boxes are painted the
        /// same colour so the pair shows as one invalid or valid range.
        /// </summary>
        private void SetAttributeForSipNumericBox(SIPNumericBox snb, SIPNumericBox snb2) {
            if (snb == null || snb2 == null) return;
            // Focus() below can raise focus events that lead back here; the flag makes those
            // nested calls return at once.
            if (settingAttribute) return;

            settingAttribute = true;

            // When StopClose returns true for snb, both boxes turn yellow and snb gets the focus
            // with its text selected so it can be retyped; otherwise both go back to white.
            if (StopClose(snb, true)) {
                snb.BackColor = System.Drawing.Color.Yellow;
                snb2.BackColor = System.Drawing.Color.Yellow;
                snb.Focus();
                snb.SelectAll();
                Sound.PlayClick();
            } else {
                snb.BackColor = System.Drawing.Color.White;
                snb2.BackColor = System.Drawing.Color.White;
            }

            // Cleared only at the end; nothing between here and the set above leaves the method
            // early, so the flag cannot stay set.
            settingAttribute = false;
        }

        /// <summary>
        /// Makes YMax greater than YMin. Example: YMax 5, YMin 10 becomes YMin 0 and YMax stays 5;
        /// YMax -3, YMin 2 sets YMin to 0 and, since -3 is still not above 0, sets YMax to 1.
        /// </summary>
        private void FixYScale() {
            if (sipNumericBoxYMax.Value <= sipNumericBoxYMin.Value) {
                sipNumericBoxYMin.Value = 0;
                if (sipNumericBoxYMax.Value <= sipNumericBoxYMin.Value) {
                    sipNumericBoxYMax.Value = 1;
                }
            }
        }

        private void sipNumericBoxYMin_LostFocus(object sender, System.EventArgs e) {
            // The range is corrected before it is coloured, so the colouring checks the corrected
            // values.
            FixYScale();
            this.SetAttributeForSipNumericBox(sipNumericBoxYMin, sipNumericBoxYMax);
        }

        private void sipNumericBoxYMax_LostFocus(object sender, System.EventArgs e) {
            FixYScale();
            this.SetAttributeForSipNumericBox(sipNumericBoxYMax, sipNumericBoxYMin);
        }

        /// <summary>
        /// Unlike the Y scale, equal values are allowed here; only a minimum above the maximum is
        /// changed. Example: min 8, max 5 becomes min 5.
        /// </summary>
        private void FixIntervalMaxMin() {
            if (sipNumericBoxNormalIntervalMin.Value > sipNumericBoxNormalIntervalMax.Value) {
                // so set the min to be the max to be the same value.
                sipNumericBoxNormalIntervalMin.Value = sipNumericBoxNormalIntervalMax.Value;
            }
        }

        private void sipNumericBoxNormalIntervalMax_LostFocus(object sender, System.EventArgs e) {
            FixIntervalMaxMin();
            this.SetAttributeForSipNumericBox(sipNumericBoxNormalIntervalMax, sipNumericBoxNormalIntervalMin);
        }

        private void sipNumericBoxNormalIntervalMin_LostFocus(object sender, System.EventArgs e) {
            FixIntervalMaxMin();
            this.SetAttributeForSipNumericBox(sipNumericBoxNormalIntervalMin, sipNumericBoxNormalIntervalMax);
        }

        private void comboBoxApplications_SelectedIndexChanged(object sender, System.EventArgs e) {
            // -1 means no application is selected.
            if (comboBoxApplications.SelectedIndex > -1) {
                XMLSource xmlTarget = formInitial.GetDataSource(PATIENT_DATA_DEVICE);
                // The path is relative to the patient-data source and joins the folder with the
                // selected item's text, for example IscusApplicationsSettings\ followed by the
                // application name.
                ShowHidePanelLanguages(
                    xmlTarget,
                    "IscusApplicationsSettings\\" + comboBoxApplications.SelectedItem.ToString()
                    );
            } else {
                // With no application there is nothing to load, so the language panel is hidden
                // and loading is disabled.
                panelLanguages.Visible = false;
                coloredButtonLoadSettings.Enabled = false;
            }
        }

        private void viMicrovial_MyClick(object sender, System.EventArgs e) {
            // The change is flagged whatever the current vial type is, even if the same type is
            // clicked again.
            isReturnDirty = true;
            SetMicrovialType(VialTypeEnum.vtMicrovial);
        }

        private void viPreclinical_MyClick(object sender, System.EventArgs e) {
            isReturnDirty = true;
            SetMicrovialType(VialTypeEnum.vtPreclinicalVials_Chromacol);
        }

        private void cbRunRegularly_CheckStateChanged(object sender, System.EventArgs e) {

        }

        private void cbMultipleSampleInjections_CheckStateChanged(object sender, System.EventArgs e) {
            // The injection count is shown only while multiple injections are on. Turning it on
            // raises a value below 2 to 2, so 1 becomes 2; turning it off resets the value to 1.
            udMultipleSampleInjections.Visible = cbMultipleSampleInjections.Checked;
            if (udMultipleSampleInjections.Visible && udMultipleSampleInjections.Value < 2) {
                udMultipleSampleInjections.Value = 2;
            }
            if (!udMultipleSampleInjections.Visible) {
                udMultipleSampleInjections.Value = 1;
            }
        }

        private void btnRunAutoControlNow_Click(object sender, EventArgs e) {
            // Starts the automatic controls at once through the view controller; it does not set
            // isReturnDirty.
            this.formInitial.theIViewController.RunAutoControlsNow();
        }

        private void cbTrendReminder_CheckStateChanged(object sender, EventArgs e) {
            // Flags a change only when the box differs from the stored value. Changing it back
            // later does not clear the flag.
            if (cbTrendReminder.Checked != IscusParameters.TrendReminder) {
                isReturnDirty = true;
            }
        }

        private void viETH_MyClick(object sender, System.EventArgs e) {
            isReturnDirty = true;
            SetMicrovialType(VialTypeEnum.vtPreclinicalVials_ETH);
        }


        private void cbLogErrors_CheckStateChanged(object sender, System.EventArgs e) {
            // Any change to this box flags the form, even one that restores the stored value.
            isReturnDirty = true;
        }

        private void cbLogInfo_CheckStateChanged(object sender, System.EventArgs e) {
            isReturnDirty = true;
        }

        private void cbOutsideNormalIntervalIndicator_CheckStateChanged(object sender, System.EventArgs e) {
            if (cbOutsideNormalIntervalIndicator.Checked != IscusParameters.OutsideNormalIntervalIndicator) {
                isReturnDirty = true;
            }
        }

        private void cbTimeScale_SelectedIndexChanged(object sender, System.EventArgs e) {
            // The combo's index order is 12, 24, 48, 72 and 96 hours (0 to 4). Example: stored
            // hours48 with index 2 selected is unchanged; index 3 flags a change. A TimeScale
            // outside these cases never flags.
            switch (IscusParameters.TimeScale) {
                case XIntervalEnum.hours12:
                    if (cbTimeScale.SelectedIndex != 0) {
                        isReturnDirty = true;
                    }
                    break;
                case XIntervalEnum.hours24:
                    if (cbTimeScale.SelectedIndex != 1) {
                        isReturnDirty = true;
                    }
                    break;
                case XIntervalEnum.hours48:
                    if (cbTimeScale.SelectedIndex != 2) {
                        isReturnDirty = true;
                    }
                    break;
                case XIntervalEnum.hours72:
                    if (cbTimeScale.SelectedIndex != 3) {
                        isReturnDirty = true;
                    }
                    break;
                case XIntervalEnum.hours96:
                    if (cbTimeScale.SelectedIndex != 4) {
                        isReturnDirty = true;
                    }
                    break;
                default:
                    break;
            }
        }

        private void udMultipleSampleInjections_LostFocus(object sender, EventArgs e) {
            // Brings a typed value back into Minimum to Maximum when the box is left; for example,
            // with a maximum of 5, a value of 9 becomes 5.
            if (udMultipleSampleInjections.Value > udMultipleSampleInjections.Maximum) {
                udMultipleSampleInjections.Value = udMultipleSampleInjections.Maximum;
            }
            if (udMultipleSampleInjections.Value < udMultipleSampleInjections.Minimum) {
                udMultipleSampleInjections.Value = udMultipleSampleInjections.Minimum;
            }
        }

        private void sipTextBoxEdit_TextChanged(object sender, EventArgs e) {
        }



        private void cbUseSIP_CheckStateChanged(object sender, EventArgs e) {
            if (cbUseSIP.Checked != IscusParameters.UseSIP) {
                isReturnDirty = true;
            }
        }

        /// <summary>
        /// These panel handlers, like the form's MouseDown, move focus to a fixed control so a tap
        /// on the panel takes focus off any edit box.
        /// </summary>
        private void transparentPanel2_MouseDown(object sender, MouseEventArgs e) {
            coloredButtonPrint.Focus();
        }

        private void transparentPanel5_MouseDown(object sender, MouseEventArgs e) {
            coloredButtonAdd.Focus();
        }

        private void transparentPanel16_MouseDown(object sender, MouseEventArgs e) {
            checkBoxSendData.Focus();
        }

        private void panelNormalInterval_GotFocus(object sender, EventArgs e) {
        }

        /// <summary>
        /// Does nothing unless UseSIP is on. The Return button takes focus first, so the tapped box
        /// here no longer holds the focus while editing goes on in formSIP. Which group the sender
        /// belongs to picks both the SIPfor value and the formSIP panel that is filled.
        /// </summary>
        private void SIPFocusProcessing(object sender) {
            if (IscusParameters.UseSIP) {
                coloredButtonReturn.Focus();

                if (sender.Equals(sipNumericBoxYMax) || sender.Equals(sipNumericBoxYMin) ||
                    sender.Equals(sipNumericBoxNormalIntervalMax) ||
                    sender.Equals(sipNumericBoxNormalIntervalMin)) {
                    // In this branch formSIP is shown before it is filled; in the catheter and
                    // network branches it is shown after.
                    formInitial.SIPfor = SIPforEnum.Scaling;
                    formInitial.formSIP.Show();
                    formInitial.formSIP.labelYAxisScale.Text = labelYAxisScale.Text;
                    formInitial.formSIP.labelYMax.Text = labelYMax.Text;
                    formInitial.formSIP.labelYMin.Text = labelYMin.Text;
                    formInitial.formSIP.sipNumericBoxYMax.Text = sipNumericBoxYMax.Text;
                    formInitial.formSIP.sipNumericBoxYMin.Text = sipNumericBoxYMin.Text;
                    formInitial.formSIP.labelYMaxUnit.Visible = labelYMaxUnit.Visible;
                    formInitial.formSIP.labelYMinUnit.Visible = labelYMinUnit.Visible;
                    formInitial.formSIP.labelYMaxUnit.Text = labelYMaxUnit.Text;
                    formInitial.formSIP.labelYMinUnit.Text = labelYMinUnit.Text;
                    formInitial.formSIP.checkBoxUseNormalInterval.Text = checkBoxUseNormalInterval.Text;
                    // Checked is assigned only when it differs, so no extra check-change event is
                    // raised on formSIP when the value is the same.
                    if (formInitial.formSIP.checkBoxUseNormalInterval.Checked !=
                        checkBoxUseNormalInterval.Checked) {
                        formInitial.formSIP.checkBoxUseNormalInterval.Checked = checkBoxUseNormalInterval.Checked;
                    }
                    formInitial.formSIP.labelNormalIntervalMax.Text = labelNormalIntervalMax.Text;
                    formInitial.formSIP.labelNormalIntervalMin.Text = labelNormalIntervalMin.Text;
                    formInitial.formSIP.panelNormalInterval.Visible = panelNormalInterval.Visible;
                    formInitial.formSIP.sipNumericBoxNormalIntervalMax.Text = sipNumericBoxNormalIntervalMax.Text;
                    formInitial.formSIP.sipNumericBoxNormalIntervalMin.Text = sipNumericBoxNormalIntervalMin.Text;
                    // The panel title is taken from the Scaling tab's page text through the enum
                    // index.
                    formInitial.formSIP.lbFunc.Text = tabControl1.TabPages[(int)SettingsTabs.Scaling].Text;
                    formInitial.formSIP.lbFunc.Visible = true;
                    // The panel is brought to the front first, then the title and the OK and
                    // Cancel buttons, so those three stay above the panel.
                    formInitial.formSIP.pnScaling.BringToFront();
                    formInitial.formSIP.lbFunc.BringToFront();
                    formInitial.formSIP.btOK.BringToFront();
                    formInitial.formSIP.btCancel.BringToFront();

                    // Focuses the formSIP box that matches the box tapped here and selects its
                    // text, so typing replaces the old value.
                    if (sender.Equals(sipNumericBoxYMax)) {
                        formInitial.formSIP.sipNumericBoxYMax.Focus();
                        formInitial.formSIP.sipNumericBoxYMax.SelectAll();
                    } else if (sender.Equals(sipNumericBoxYMin)) {
                        formInitial.formSIP.sipNumericBoxYMin.Focus();
                        formInitial.formSIP.sipNumericBoxYMin.SelectAll();
                    } else if (sender.Equals(sipNumericBoxNormalIntervalMax)) {
                        formInitial.formSIP.sipNumericBoxNormalIntervalMax.Focus();
                        formInitial.formSIP.sipNumericBoxNormalIntervalMax.SelectAll();
                    } else if (sender.Equals(sipNumericBoxNormalIntervalMin)) {
                        formInitial.formSIP.sipNumericBoxNormalIntervalMin.Focus();
                        formInitial.formSIP.sipNumericBoxNormalIntervalMin.SelectAll();
                    }
                } else if (sender.Equals(sipTextBoxEdit)) {
                    // The catheter name label is hidden and only the edited text is copied.
                    formInitial.SIPfor = SIPforEnum.Catheter;
                    formInitial.formSIP.sipTextBoxEdit.Text = sipTextBoxEdit.Text;
                    formInitial.formSIP.lbFunc.Text = tabControl1.TabPages[(int)SettingsTabs.Catheters].Text;
                    formInitial.formSIP.lbFunc.Visible = true;
                    formInitial.formSIP.lbCathName.Visible = false;
                    formInitial.formSIP.pnCatheter.BringToFront();
                    formInitial.formSIP.lbFunc.BringToFront();
                    formInitial.formSIP.btOK.BringToFront();
                    formInitial.formSIP.btCancel.BringToFront();
                    formInitial.formSIP.Show();
                    formInitial.formSIP.sipTextBoxEdit.Focus();
                    formInitial.formSIP.sipTextBoxEdit.SelectAll();
                } else if (sender.Equals(sipTextBoxRemoteDataHost) ||
                           sender.Equals(sipTextBoxRemoteDataPort) ||
                           sender.Equals(sipTextBoxRemoteLogHost) ||
                           sender.Equals(sipTextBoxRemoteLogPort) ||
                           sender.Equals(tbNetworkStorage)) {
                    formInitial.SIPfor = SIPforEnum.Network;
                    formInitial.formSIP.checkBoxSendData.Text = checkBoxSendData.Text;
                    formInitial.formSIP.label1.Text = label1.Text;
                    formInitial.formSIP.label5.Text = label5.Text;
                    formInitial.formSIP.sipTextBoxRemoteDataHost.Text = sipTextBoxRemoteDataHost.Text;
                    formInitial.formSIP.sipTextBoxRemoteDataPort.Text = sipTextBoxRemoteDataPort.Text;
                    formInitial.formSIP.checkBoxSendLog.Text = checkBoxSendLog.Text;
                    formInitial.formSIP.sipTextBoxRemoteLogHost.Text = sipTextBoxRemoteLogHost.Text;
                    formInitial.formSIP.sipTextBoxRemoteLogPort.Text = sipTextBoxRemoteLogPort.Text;
                    // The network-storage text and check box map to formSIP controls with
                    // different names (tbNetworkStoreSIP, cbNetworkStoreSIP).
                    formInitial.formSIP.tbNetworkStoreSIP.Text = tbNetworkStorage.Text;
                    formInitial.formSIP.cbNetworkStoreSIP.Text = cbNetworkStorage.Text;
                    formInitial.formSIP.cbNetworkStoreSIP.Checked = cbNetworkStorage.Checked;
                    formInitial.formSIP.checkBoxSendData.Checked = checkBoxSendData.Checked;
                    formInitial.formSIP.panelRemoteDataHost.Enabled = panelRemoteDataHost.Enabled;
                    formInitial.formSIP.checkBoxSendLog.Checked = checkBoxSendLog.Checked;
                    formInitial.formSIP.panelRemoteLogHost.Visible = panelRemoteLogHost.Visible;
                    formInitial.formSIP.lbFunc.Text = tabControl1.TabPages[(int)SettingsTabs.Network].Text;
                    formInitial.formSIP.lbFunc.Visible = true;
                    formInitial.formSIP.pnNetwork.BringToFront();
                    formInitial.formSIP.lbFunc.BringToFront();
                    formInitial.formSIP.btOK.BringToFront();
                    formInitial.formSIP.btCancel.BringToFront();
                    formInitial.formSIP.Show();

                    if (sender.Equals(sipTextBoxRemoteDataHost)) {
                        formInitial.formSIP.sipTextBoxRemoteDataHost.Focus();
                        formInitial.formSIP.sipTextBoxRemoteDataHost.SelectAll();
                    } else if (sender.Equals(sipTextBoxRemoteDataPort)) {
                        formInitial.formSIP.sipTextBoxRemoteDataPort.Focus();
                        formInitial.formSIP.sipTextBoxRemoteDataPort.SelectAll();
                    } else if (sender.Equals(sipTextBoxRemoteLogHost)) {
                        formInitial.formSIP.sipTextBoxRemoteLogHost.Focus();
                        formInitial.formSIP.sipTextBoxRemoteLogHost.SelectAll();
                    } else if (sender.Equals(sipTextBoxRemoteLogPort)) {
                        formInitial.formSIP.sipTextBoxRemoteLogPort.Focus();
                        formInitial.formSIP.sipTextBoxRemoteLogPort.SelectAll();
                    } else if (sender.Equals(tbNetworkStorage)) {
                        // tbNetworkStorage maps to tbNetworkStoreSIP, not to a control with the
                        // same name.
                        formInitial.formSIP.tbNetworkStoreSIP.Focus();
                        formInitial.formSIP.tbNetworkStoreSIP.SelectAll();
                    }
                }
            }
        }

        /// <summary>
        /// Each GotFocus handler below passes its sender on, and SIPFocusProcessing uses that
        /// sender to choose the formSIP panel and box.
        /// </summary>
        private void sipNumericBoxYMax_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipTextBoxEdit_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipNumericBoxYMin_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipNumericBoxNormalIntervalMax_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipNumericBoxNormalIntervalMin_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipTextBoxRemoteDataHost_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipTextBoxRemoteLogHost_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipTextBoxRemoteDataPort_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void sipTextBoxRemoteLogPort_GotFocus(object sender, EventArgs e) {
            SIPFocusProcessing(sender);
        }

        private void cbRunAfterCalibration_CheckStateChanged(object sender, EventArgs e) {
            // When the run follows calibration, the hour-interval panel is hidden; unchecking
            // shows it again.
            this.pnlRunEveryXHour.Visible = !cbRunAfterCalibration.Checked;
        }

        private void sipTextBoxRemoteLogHost_LostFocus(object sender, EventArgs e) {
        }

        private void sipTextBoxRemoteLogPort_LostFocus(object sender, EventArgs e) {
        }

        private void cbRunAtReagentChange_CheckStateChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Shared by several up-down controls. Only SIPNumUpDown senders are clamped to their
        /// Minimum and Maximum; every sender, clamped or not, is then passed to SetDirtyOnEvent.
        /// </summary>
        private void SIPud_ValueChanged(object sender, EventArgs e) {
            SIPNumUpDown sud;
            if (sender is SIPNumUpDown) {
                sud = sender as SIPNumUpDown;
                if (sud.Value > sud.Maximum) {
                    sud.Value = sud.Maximum;
                }
                if (sud.Value < sud.Minimum) {
                    sud.Value = sud.Minimum;
                }
            }
            SetDirtyOnEvent(sender, e);
        }

        private void labelAnalyte_ParentChanged(object sender, EventArgs e) {

        }

        private void cbNetworkStorage_CheckStateChanged(object sender, EventArgs e) {
            // The storage text box is shown and focused only while network storage is checked;
            // each change flags the form whatever the new state is.
            tbNetworkStorage.Visible = cbNetworkStorage.Checked;
            if (tbNetworkStorage.Visible) {
                tbNetworkStorage.Focus();
            }
            this.isReturnDirty = true;
        }

        private void cbLockAnalysisPositions_CheckStateChanged(object sender, EventArgs e) {
            if (cbLockAnalysisPositions.Checked != IscusParameters.LockAnalysisPositions) {
                isReturnDirty = true;
            }
        }

        private void cbNetworkStorage_Click(object sender, EventArgs e) {
            // Unlike the other check boxes, which only set isReturnDirty, this writes the setting
            // straight into IscusParameters on each click.
            IscusParameters.AutomaticallyReconnectToNetwork = cbNetworkStorage.Checked;
        }

    }
    #endregion
}
