/*
 * A service screen for viewing and editing stored XYZ positions and machine parameters through an
 * IViewController. ReadParameters pulls the position array and rebuilds the parameter combo box
 * with a fresh value for each entry. UpdateParameters then copies the current position and the
 * selected parameter's value into the input fields. Each save handler sends one edited record to
 * the controller, then calls ReadParameters and UpdateParameters so the screen shows what the
 * controller now holds. theViewController must be assigned and ReadParameters run before the
 * position buttons are used, because theXYZPositions stays null until then.
 */
using System;
using System.Windows.Forms;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;



namespace MILEDEX.ServiceGUI_Iscus
{
    public partial class FormParameters : Form
    {
        /// <summary>
        /// Combo box item that pairs a parameter key with its label and the value read when the
        /// list was built; that value is not refreshed until ReadParameters rebuilds the list.
        /// </summary>
        private class MachineParameterInfo
        {
            public MachineParameterInfo(MachineParameter aParam, string aName, string aValue)
            {
                Param = aParam;
                Name = aName;
                Value = aValue;
            }

            public string Name;
            public MachineParameter Param;
            public string Value;

            /// <summary>
            /// The combo box shows each item through ToString, so the label is what the user sees.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Kept so the Closed handler can clear this form's entry on the parent.
        /// </summary>
        private frmServiceMain ParentForm;

        internal IViewController theViewController;

        /// <summary>
        /// Null until the first successful GetXYZPositions call; a failed later call leaves the
        /// previous array in place.
        /// </summary>
        private XYZPositionInfo[] theXYZPositions;

        /// <summary>
        /// Index into theXYZPositions; it is not reset when the array is reloaded, so a shorter new
        /// array sends UpdateParameters into its fallback branch.
        /// </summary>
        private int currentXYZPosition = 0;
        /// <summary>
        /// Remembered selection, so ReadParameters can reselect the same entry after it clears and
        /// rebuilds the list.
        /// </summary>
        private int currentMachineParameter = 0;

        // constructor
        public FormParameters(frmServiceMain parentForm)
        {
            InitializeComponent();

            ParentForm = parentForm;
        }

        // overrides
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        // private
        private void UpdateParameters()
        {
            try
            {
                // Because the fields are refilled from the stored array, edits in numX or
                // numStepsAfterSensor that were not saved are lost whenever this runs, including
                // on a combo selection change.
                Cursor.Current = Cursors.WaitCursor;
                XYZPositionInfo xyzInfo = theXYZPositions[currentXYZPosition];
                lblID.Text = xyzInfo.PositionID.ToString();
                lblName.Text = xyzInfo.Name;
                numX.Text = xyzInfo.XPosition.ToString();
                numStepsAfterSensor.Text = xyzInfo.StepsAfterSensor.ToString();
                if (cboxMachineParameter.SelectedItem != null)
                {
                    txtMachineParameterValue.Text = (cboxMachineParameter.SelectedItem as MachineParameterInfo).Value;
                    // Only updated when an item is selected, so a cleared list keeps the last
                    // valid index for the next rebuild.
                    currentMachineParameter = cboxMachineParameter.SelectedIndex;
                }
                else
                {
                    txtMachineParameterValue.Text = "";
                }
            }
            catch
            {
                // Any failure, such as a null array or an index past its end, blanks every field.
                // It also empties the parameter list, which stays empty until ReadParameters runs
                // again.
                lblID.Text = "---";
                lblName.Text = "---";
                numX.Text = "";
                numStepsAfterSensor.Text = "";
                cboxMachineParameter.Items.Clear();
                txtMachineParameterValue.Text = "";
            }  
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        //internal
        internal void ReadParameters()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    theXYZPositions = theViewController.GetXYZPositions();
                }
                catch
                {
                    // The previous positions are kept; UpdateParameters handles a missing array.
                }
                try
                {
                    // The list is rebuilt in a fixed order of 26 entries, indexes 0 to 25. For
                    // example, Speed_X is index 15 and Ramp_Z is index 25.
                    cboxMachineParameter.Items.Clear();
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.AirGapVolume, "AirGap (1/10 µL)", theViewController.GetMachineParameter(MachineParameter.AirGapVolume)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.CenterVolume, "Center Volume (1/10 µL)", theViewController.GetMachineParameter(MachineParameter.CenterVolume)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.FlushVolume, "Flush Volume", theViewController.GetMachineParameter(MachineParameter.FlushVolume)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.OffsetUV, "OffsetUV", theViewController.GetMachineParameter(MachineParameter.OffsetUV)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.OffsetVIS, "OffsetVIS", theViewController.GetMachineParameter(MachineParameter.OffsetVIS)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.OffsetX, "OffsetX", theViewController.GetMachineParameter(MachineParameter.OffsetX)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.ZSensorOffset, "ZSensorOffset", theViewController.GetMachineParameter(MachineParameter.ZSensorOffset)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.GUICode, "GuiCode", theViewController.GetMachineParameter(MachineParameter.GUICode)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedPipettingAspirate, "Speed_Pipetting_Aspirate", theViewController.GetMachineParameter(MachineParameter.SpeedPipettingAspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedPipettingDispense, "Speed_Pipetting_Dispense", theViewController.GetMachineParameter(MachineParameter.SpeedPipettingDispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedPipettingLow, "Speed_Pipetting_Low", theViewController.GetMachineParameter(MachineParameter.SpeedPipettingLow)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedPipettingVerySlow, "Speed_Pipetting_Very_Slow", theViewController.GetMachineParameter(MachineParameter.SpeedPipettingVerySlow)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedReturnPump, "Speed_ReturnPump", theViewController.GetMachineParameter(MachineParameter.SpeedReturnPump)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedWashAspirate, "Speed_Wash_Aspirate", theViewController.GetMachineParameter(MachineParameter.SpeedWashAspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedWashDispense, "Speed_Wash_Dispense", theViewController.GetMachineParameter(MachineParameter.SpeedWashDispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedX, "Speed_X", theViewController.GetMachineParameter(MachineParameter.SpeedX)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.SpeedZ, "Speed_Z", theViewController.GetMachineParameter(MachineParameter.SpeedZ)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampPipettingAspirate, "Ramp_Pipetting_Aspirate", theViewController.GetMachineParameter(MachineParameter.RampPipettingAspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampPipettingDispense, "Ramp_Pipetting_Dispense", theViewController.GetMachineParameter(MachineParameter.RampPipettingDispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampPipettingLow, "Ramp_Pipetting_Low", theViewController.GetMachineParameter(MachineParameter.RampPipettingLow)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampPipettingVerySlow, "Ramp_Pipetting_Very_Slow", theViewController.GetMachineParameter(MachineParameter.RampPipettingVerySlow)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampReturnPump, "Ramp_ReturnPump", theViewController.GetMachineParameter(MachineParameter.RampReturnPump)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampWashAspirate, "Ramp_Wash_Aspirate", theViewController.GetMachineParameter(MachineParameter.RampWashAspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampWashDispense, "Ramp_Wash_Dispense", theViewController.GetMachineParameter(MachineParameter.RampWashDispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampX, "Ramp_X", theViewController.GetMachineParameter(MachineParameter.RampX)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.RampZ, "Ramp_Z", theViewController.GetMachineParameter(MachineParameter.RampZ)));
                    // Clamps the remembered index into the rebuilt list. For example, a stored 30
                    // against 26 items falls back to 0.
                    if (currentMachineParameter < 0 || currentMachineParameter >= cboxMachineParameter.Items.Count)
                    {
                        currentMachineParameter = 0;
                    }
                    cboxMachineParameter.SelectedIndex = currentMachineParameter;
                }
                catch
                {
                    // If any single GetMachineParameter call throws, the whole list is cleared
                    // rather than left half built.
                    cboxMachineParameter.Items.Clear();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        // events
        private void btnNextXYZPosition_Click(object sender, EventArgs e)
        {
            // Wraps around. With 3 positions, index 2 becomes 3, which is not below Length, so it
            // returns to 0.
            currentXYZPosition++;
            if (currentXYZPosition >= theXYZPositions.Length)
            {
                currentXYZPosition = 0;
            }
            UpdateParameters();
        }




        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormParameters_Closed(object sender, EventArgs e)
        {
            // Drops the parent's reference to this instance once the form has closed.
            ParentForm.frmParameters = null;
            DialogResult = DialogResult.OK;
        }

        private void btnSaveXYZPosition_Click(object sender, EventArgs e)
        {
            try
            {
                XYZPositionInfo xyzInfo = theXYZPositions[currentXYZPosition];
                // A parse failure or a missing position lands in the catch below, and nothing is
                // sent to the controller.
                xyzInfo.XPosition = (uint)int.Parse(numX.Text);
                xyzInfo.StepsAfterSensor = (uint)int.Parse(numStepsAfterSensor.Text);
                theViewController.SetXYZPosition(xyzInfo);
            }
            catch
            {
                FormTimedMessage.DisplayInfo("Failed", 10000);
            }
            // Reloads on both success and failure, so the fields show the controller's stored
            // values rather than the typed text.
            ReadParameters();
            UpdateParameters();

        }

        /// <summary>
        /// Runs whenever the selection changes, including when the selection changes while
        /// ReadParameters rebuilds the list.
        /// </summary>
        private void cboxMachineParameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateParameters();
        }

        private void btnSaveMachineParameters_Click(object sender, EventArgs e)
        {
            try
            {
                // With no item selected, info is null and the next line throws, which is reported
                // through the same "Failed" message. The value is sent as raw text, so the
                // controller decides whether it is valid.
                MachineParameterInfo info = (cboxMachineParameter.SelectedItem as MachineParameterInfo);
                theViewController.SetMachineParameter(info.Param, txtMachineParameterValue.Text); 
            }
            catch
            {
                FormTimedMessage.DisplayInfo("Failed", 10000);
            }
            // Rebuilding the list reads back the saved value and reselects the same entry through
            // currentMachineParameter.
            ReadParameters();
            UpdateParameters();
        }

    }
}
