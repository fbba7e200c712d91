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
        /// One combo box entry: the parameter key, its display text and the value read when the
        /// list was built.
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
            /// The combo box shows ToString, so only the display name appears in the list.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        private frmServiceMain ParentForm;

        /// <summary>
        /// Must be assigned before ReadParameters or any button handler runs; every instrument
        /// access goes through it.
        /// </summary>
        internal IViewController theViewController;

        private XYZPositionInfo[] theXYZPositions;

        private int currentXYZPosition = 0;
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
                // The wait cursor is reset in finally so it never stays on after an exception.
                Cursor.Current = Cursors.WaitCursor;
                XYZPositionInfo xyzInfo = theXYZPositions[currentXYZPosition];
                lblID.Text = xyzInfo.PositionID.ToString();
                lblName.Text = xyzInfo.Name;
                numX.Text = xyzInfo.XPosition.ToString();
                numStepsAfterSensor.Text = xyzInfo.StepsAfterSensor.ToString();
                if (cboxMachineParameter.SelectedItem != null)
                {
                    // The value shown is the one cached when the list was last read, not a fresh
                    // read from the instrument.
                    txtMachineParameterValue.Text = (cboxMachineParameter.SelectedItem as MachineParameterInfo).Value;
                    // Remembered so ReadParameters can restore this selection after the list is
                    // rebuilt.
                    currentMachineParameter = cboxMachineParameter.SelectedIndex;
                }
                else
                {
                    txtMachineParameterValue.Text = "";
                }
            }
            catch
            {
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
                // This replaces the array but keeps currentXYZPosition, so a shorter array leaves
                // the index out of range until Next wraps it or UpdateParameters falls into its
                // catch.
                theXYZPositions = theViewController.GetXYZPositions();
                // Parameter reads fail independently of the position read: if any single read
                // throws, the whole list is cleared and no parameter can be selected or saved.
                try
                {
                    // Items are read from the instrument one by one in this fixed order; the order
                    // defines the index stored in currentMachineParameter.
                    cboxMachineParameter.Items.Clear();
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.AirGap, "AirGap (1/10 µL)", theViewController.GetMachineParameter(MachineParameter.AirGap)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.CenterVolume, "Center Volume (1/10 µL)", theViewController.GetMachineParameter(MachineParameter.CenterVolume)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.FlushVolume, "Flush Volume", theViewController.GetMachineParameter(MachineParameter.FlushVolume)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.OffsetUV, "OffsetUV", theViewController.GetMachineParameter(MachineParameter.OffsetUV)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.OffsetVIS, "OffsetVIS", theViewController.GetMachineParameter(MachineParameter.OffsetVIS)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.OffsetX, "OffsetX", theViewController.GetMachineParameter(MachineParameter.OffsetX)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.ZSensorOffset, "ZSensorOffset", theViewController.GetMachineParameter(MachineParameter.ZSensorOffset)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.GuiCode, "GuiCode", theViewController.GetMachineParameter(MachineParameter.GuiCode)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_Pipetting_Aspirate, "Speed_Pipetting_Aspirate", theViewController.GetMachineParameter(MachineParameter.Speed_Pipetting_Aspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_Pipetting_Dispense, "Speed_Pipetting_Dispense", theViewController.GetMachineParameter(MachineParameter.Speed_Pipetting_Dispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_Pipetting_Low, "Speed_Pipetting_Low", theViewController.GetMachineParameter(MachineParameter.Speed_Pipetting_Low)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_Pipetting_Very_Slow, "Speed_Pipetting_Very_Slow", theViewController.GetMachineParameter(MachineParameter.Speed_Pipetting_Very_Slow)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_ReturnPump, "Speed_ReturnPump", theViewController.GetMachineParameter(MachineParameter.Speed_ReturnPump)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_Wash_Aspirate, "Speed_Wash_Aspirate", theViewController.GetMachineParameter(MachineParameter.Speed_Wash_Aspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_Wash_Dispense, "Speed_Wash_Dispense", theViewController.GetMachineParameter(MachineParameter.Speed_Wash_Dispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_X, "Speed_X", theViewController.GetMachineParameter(MachineParameter.Speed_X)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Speed_Z, "Speed_Z", theViewController.GetMachineParameter(MachineParameter.Speed_Z)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_Pipetting_Aspirate, "Ramp_Pipetting_Aspirate", theViewController.GetMachineParameter(MachineParameter.Ramp_Pipetting_Aspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_Pipetting_Dispense, "Ramp_Pipetting_Dispense", theViewController.GetMachineParameter(MachineParameter.Ramp_Pipetting_Dispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_Pipetting_Low, "Ramp_Pipetting_Low", theViewController.GetMachineParameter(MachineParameter.Ramp_Pipetting_Low)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_Pipetting_Very_Slow, "Ramp_Pipetting_Very_Slow", theViewController.GetMachineParameter(MachineParameter.Ramp_Pipetting_Very_Slow)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_ReturnPump, "Ramp_ReturnPump", theViewController.GetMachineParameter(MachineParameter.Ramp_ReturnPump)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_Wash_Aspirate, "Ramp_Wash_Aspirate", theViewController.GetMachineParameter(MachineParameter.Ramp_Wash_Aspirate)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_Wash_Dispense, "Ramp_Wash_Dispense", theViewController.GetMachineParameter(MachineParameter.Ramp_Wash_Dispense)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_X, "Ramp_X", theViewController.GetMachineParameter(MachineParameter.Ramp_X)));
                    cboxMachineParameter.Items.Add(new MachineParameterInfo(MachineParameter.Ramp_Z, "Ramp_Z", theViewController.GetMachineParameter(MachineParameter.Ramp_Z)));
                    // A previous selection index survives a reload, so the same parameter stays
                    // selected after saving; a stale or negative index falls back to the first
                    // entry instead of throwing when assigned to SelectedIndex.
                    if (currentMachineParameter < 0 || currentMachineParameter >= cboxMachineParameter.Items.Count)
                    {
                        currentMachineParameter = 0;
                    }
                    // Setting SelectedIndex raises SelectedIndexChanged, which calls
                    // UpdateParameters and fills the value box from the freshly read list.
                    cboxMachineParameter.SelectedIndex = currentMachineParameter;
                }
                catch
                {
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
            // Stepping wraps to the first position after the last; with three positions the index
            // goes 0, 1, 2, 0. This dereferences theXYZPositions, so ReadParameters must have run
            // first.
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

        /// <summary>
        /// Clearing the parent's reference lets it create a new instance next time, since this one
        /// is closed.
        /// </summary>
        private void FormParameters_Closed(object sender, EventArgs e)
        {
            ParentForm.frmParameters = null;
            DialogResult = DialogResult.OK;
        }

        private void btnSaveXYZPosition_Click(object sender, EventArgs e)
        {
            try
            {
                XYZPositionInfo xyzInfo = theXYZPositions[currentXYZPosition];
                // Parsing as int and casting to uint means a negative entry such as -5 is stored
                // as 4294967291 rather than being rejected; text that is not an integer throws and
                // ends in the "Failed" message.
                xyzInfo.XPosition = (uint)int.Parse(numX.Text);
                xyzInfo.StepsAfterSensor = (uint)int.Parse(numStepsAfterSensor.Text);
                theViewController.SetXYZPosition(xyzInfo);
            }
            catch
            {
                FormTimedMessage.DisplayInfo("Failed", 10000);
            }
            // Reloading after a save shows what the instrument now holds rather than what was
            // typed, whether the save succeeded or failed.
            ReadParameters();
            UpdateParameters();

        }

        private void cboxMachineParameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateParameters();
        }

        /// <summary>
        /// With nothing selected, info is null and the call throws, which is reported as "Failed".
        /// </summary>
        private void btnSaveMachineParameters_Click(object sender, EventArgs e)
        {
            try
            {
                MachineParameterInfo info = (cboxMachineParameter.SelectedItem as MachineParameterInfo);
                // The text is passed on unparsed; any validation is left to the view controller.
                theViewController.SetMachineParameter(info.Param, txtMachineParameterValue.Text); 
            }
            catch
            {
                FormTimedMessage.DisplayInfo("Failed", 10000);
            }
            ReadParameters();
            UpdateParameters();
        }

    }
}
