/*
 * Holds display settings for analytes and catheters, and a form that lists service-log entries.
 * ParameterCatheter works out how many decimals to show from the top of its Y scale. FormLogfile
 * fills its list box from formActions.PopulateServiceLogStrings, filtered by the water-level and
 * calibration check boxes, and can split each entry into 32-character lines. Other code can call
 * ListBoxNeedsUpdate to flash the update button, and the list is reloaded only when the user
 * presses it. Pressing OK returns to the code-selection dialog or the actions dialog, depending on
 * the mode, and then clears formActions.theLogfileForm.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using MILEDEX.Common;
using ViewServiceLog;

namespace MILEDEX.UserGUI
{
#region class Parameter
    /// <summary>
    /// Layoutparameters for an analyte.
    /// </summary>
    public class ParameterAnalyte
    {
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }

        public int DefaultMax
        {
            get
            {
                return _defaultMax;
            }
            set
            {
                _defaultMax = value;
            }
        }

        public int DefaultNormalLevel
        {
            get
            {
                return _defaultNormalLevel;
            }
            set
            {
                _defaultNormalLevel = value;
            }
        }

        private string _name = "";
        private string _unit = "";
        /// <summary>
        /// Upper bound for the spinboxes; _defaultNormalLevel is the starting value within that
        /// range.
        /// </summary>
        private int _defaultMax = 100;	//To control values in the spinboxes.
        private int _defaultNormalLevel = 50;

        public ParameterAnalyte(string name, string unit, int defaultMax, int defaultNormalLevel)
        {
            _name = name;
            _unit = unit;
            _defaultMax = defaultMax;
            _defaultNormalLevel = defaultNormalLevel;
        }
    }

    /// <summary>
    /// Layoutparameters for a catheter.
    /// </summary>
    public class ParameterCatheter
    {
        internal const uint NR_OF_PARAMETERS = 8;

        private string _name = "";
        private bool _useNormalInterval = false;
        private double _normalIntervalMax = 75;
        private double _normalIntervalMin = 25;
        private double _yScaleMax = 100;
        private double _yScaleMin = 0;
        private int _decimals = 0;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public bool UseNormalInterval
        {
            get
            {
                return _useNormalInterval;
            }
            set
            {
                _useNormalInterval = value;
            }
        }

        public double NormalIntervalMax
        {
            get
            {
                return _normalIntervalMax;
            }
            set
            {
                _normalIntervalMax = value;
            }
        }

        public double NormalIntervalMin
        {
            get
            {
                return _normalIntervalMin;
            }
            set
            {
                _normalIntervalMin = value;
            }
        }

        public double YScaleMax
        {
            get
            {
                return _yScaleMax;
            }
            set
            {
                _yScaleMax = value;
                // Decimals come from the new maximum: 0.5 gives 3, 5 gives 2, 50 gives 1, and 150
                // or more gives 0. Setting YScaleMax overwrites any value given to Decimals
                // earlier, so set Decimals after YScaleMax if you want your own value.
                _decimals = 3;

				if (_yScaleMax >= 1.0)
                    _decimals = 2;
                if (_yScaleMax >= 10.0)
                    _decimals = 1;
				if (_yScaleMax >= 100.0)
					_decimals = 0;
            }
        }

        public double YScaleMin
        {
            get
            {
                return _yScaleMin;
            }
            set
            {
                _yScaleMin = value;
            }
        }

        public int Decimals
        { 
            get 
            {
                return _decimals;
            }
            set 
            {
                _decimals = value;
            }
        }
    }
    #endregion

    /// <summary>
    /// Shows the service log.
    /// </summary>
    public class FormLogfile : MILEDEX.WinCEControls.FormWithTryAction, IForscusForms
    {
        private MILEDEX.WinCEControls.ColoredButton coloredButtonPrint;
        private MILEDEX.WinCEControls.ColoredButton coloredButtonOK;
        private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
        private MILEDEX.WinCEControls.ColoredButton btnClear;
        private MILEDEX.WinCEControls.CheckBoxSound cbIncludeCalibrations;
        private MILEDEX.WinCEControls.CheckBoxSound cbWaterLevels;
        private MILEDEX.WinCEControls.CheckBoxSound cbWordWrap;
        private MILEDEX.WinCEControls.ColoredButton btnUpdate;
        private MILEDEX.WinCEControls.ListBoxOwnerDrawn lbLogfile;
        private System.Windows.Forms.Label label1;

        private FormActions formActions;
        /// <summary>
        /// Set once in the constructor. It picks which controls are shown, what
        /// PopulateServiceLogStrings returns, and which dialog OK returns to.
        /// </summary>
        private bool ShowCalibrationsOnly;

        public FormLogfile(FormActions f, ArrayList logEntries, bool showCalibrationsOnly)
        {
            InitializeComponent();
            formActions = f;
            ShowCalibrationsOnly = showCalibrationsOnly;

			// Cosmetics
			lbLogfile.BeginUpdate();
			try
			{
				if (ShowCalibrationsOnly)
				{
					cbWaterLevels.Checked = false;
					cbWaterLevels.Visible = false;
					cbIncludeCalibrations.Visible = false;
					cbWordWrap.Visible = false;
					btnClear.Visible = false;
					label1.Visible = false;
					coloredButtonPrint.Visible = false;
				}
				else //Not show calibrations only
				{   
					lbLogfile.Items.Clear();
					foreach(object logEntry in logEntries)
						lbLogfile.Items.Add(logEntry);
				}
			}
			finally
			{
				lbLogfile.EndUpdate();
			}
            
            // Runs after the controls are configured, so SetFormAttributes sees the final
            // visibility.
            formActions.formInitial.SetFormAttributes(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogfile));
			this.coloredButtonPrint = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonOK = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.btnClear = new MILEDEX.WinCEControls.ColoredButton();
			this.cbIncludeCalibrations = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbWaterLevels = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbWordWrap = new MILEDEX.WinCEControls.CheckBoxSound();
			this.btnUpdate = new MILEDEX.WinCEControls.ColoredButton();
			this.lbLogfile = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// coloredButtonPrint
			// 
			resources.ApplyResources(this.coloredButtonPrint, "coloredButtonPrint");
			this.coloredButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
			this.coloredButtonPrint.BackColorControl = null;
			this.coloredButtonPrint.Blink = 0;
			this.coloredButtonPrint.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonPrint.LastControl = null;
			this.coloredButtonPrint.MultipleLines = false;
			this.coloredButtonPrint.Name = "coloredButtonPrint";
			this.coloredButtonPrint.NextControl = null;
			this.coloredButtonPrint.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.NormalImage")));
			this.coloredButtonPrint.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.PressedImage")));
			this.coloredButtonPrint.RepeatKey = false;
			this.coloredButtonPrint.Transparent = true;
			this.coloredButtonPrint.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonPrint.Click += new System.EventHandler(this.coloredButtonPrint_Click);
			// 
			// coloredButtonOK
			// 
			resources.ApplyResources(this.coloredButtonOK, "coloredButtonOK");
			this.coloredButtonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
			this.coloredButtonOK.BackColorControl = null;
			this.coloredButtonOK.Blink = 0;
			this.coloredButtonOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonOK.LastControl = null;
			this.coloredButtonOK.MultipleLines = false;
			this.coloredButtonOK.Name = "coloredButtonOK";
			this.coloredButtonOK.NextControl = this.coloredButtonPrint;
			this.coloredButtonOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.NormalImage")));
			this.coloredButtonOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.PressedImage")));
			this.coloredButtonOK.RepeatKey = false;
			this.coloredButtonOK.Transparent = true;
			this.coloredButtonOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
            this.coloredButtonOK.Click += new System.EventHandler(this.coloredButtonOK_Click);
			// 
			// transparentLabel1
			// 
			resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
			this.transparentLabel1.Blink = 0;
			this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
			this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel1.Transparent = false;
			// 
			// btnClear
			// 
			resources.ApplyResources(this.btnClear, "btnClear");
			this.btnClear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
			this.btnClear.BackColorControl = null;
			this.btnClear.Blink = 0;
			this.btnClear.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnClear.LastControl = null;
			this.btnClear.MultipleLines = false;
			this.btnClear.Name = "btnClear";
			this.btnClear.NextControl = null;
			this.btnClear.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnClear.NormalImage")));
			this.btnClear.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnClear.PressedImage")));
			this.btnClear.RepeatKey = false;
			this.btnClear.Transparent = true;
			this.btnClear.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// cbIncludeCalibrations
			// 
			resources.ApplyResources(this.cbIncludeCalibrations, "cbIncludeCalibrations");
			this.cbIncludeCalibrations.Checked = true;
			this.cbIncludeCalibrations.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbIncludeCalibrations.Name = "cbIncludeCalibrations";
			this.cbIncludeCalibrations.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
			this.cbIncludeCalibrations.Silent = false;
			this.cbIncludeCalibrations.CheckStateChanged += new System.EventHandler(this.cbIncludeCalibrations_CheckStateChanged);
			// 
			// cbWaterLevels
			// 
			resources.ApplyResources(this.cbWaterLevels, "cbWaterLevels");
			this.cbWaterLevels.Checked = true;
			this.cbWaterLevels.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbWaterLevels.Name = "cbWaterLevels";
			this.cbWaterLevels.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
			this.cbWaterLevels.Silent = false;
			this.cbWaterLevels.CheckStateChanged += new System.EventHandler(this.cbIncludeCalibrations_CheckStateChanged);
			// 
			// cbWordWrap
			// 
			resources.ApplyResources(this.cbWordWrap, "cbWordWrap");
			this.cbWordWrap.Name = "cbWordWrap";
			this.cbWordWrap.PenColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
			this.cbWordWrap.Silent = false;
			this.cbWordWrap.CheckStateChanged += new System.EventHandler(this.cbWordWrap_CheckStateChanged);
			// 
			// btnUpdate
			// 
			resources.ApplyResources(this.btnUpdate, "btnUpdate");
			this.btnUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(153)))));
			this.btnUpdate.BackColorControl = null;
			this.btnUpdate.Blink = 0;
			this.btnUpdate.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnUpdate.LastControl = null;
			this.btnUpdate.MultipleLines = false;
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.NextControl = this.coloredButtonPrint;
			this.btnUpdate.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.NormalImage")));
			this.btnUpdate.PressedImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.PressedImage")));
			this.btnUpdate.RepeatKey = false;
			this.btnUpdate.Transparent = true;
			this.btnUpdate.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// lbLogfile
			// 
			resources.ApplyResources(this.lbLogfile, "lbLogfile");
			this.lbLogfile.AutoSize = false;
			this.lbLogfile.BackColor = System.Drawing.Color.White;
			this.lbLogfile.BorderColor = System.Drawing.Color.Black;
			this.lbLogfile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbLogfile.ForeColor = System.Drawing.Color.Black;
            this.lbLogfile.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.lbLogfile.InhibitIndexChangeDelegate = false;
			this.lbLogfile.LoosingFocus = false;
			this.lbLogfile.MarkedIndex = -1;
			this.lbLogfile.MaxShownItems = 22;
			this.lbLogfile.Name = "lbLogfile";
			this.lbLogfile.OriginalWidth = 500;
			this.lbLogfile.SelectedIndex = -1;
			this.lbLogfile.Silent = false;
			this.lbLogfile.SelectedIndexChanged += new System.EventHandler(this.lbLogfile_SelectedIndexChanged_1);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
			this.label1.Name = "label1";
			// 
			// FormLogfile
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
			this.ControlBox = false;
			this.Controls.Add(this.lbLogfile);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.cbWordWrap);
			this.Controls.Add(this.cbWaterLevels);
			this.Controls.Add(this.cbIncludeCalibrations);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.coloredButtonPrint);
			this.Controls.Add(this.coloredButtonOK);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLogfile";
			this.GotFocus += new System.EventHandler(this.FormLogfile_GotFocus);
			this.ResumeLayout(false);

        }

        private void coloredButtonOK_Click(object sender, System.EventArgs e)
        {
            // Each branch records the dialog as last before showing it. Only the actions branch
            // turns the status form back on, which OnShowForm and GotFocus had turned off.
            if (ShowCalibrationsOnly)
            {	// Ex: if calibration failed, then go back to code selection.
                formActions.formInitial.SetLastDialog(DialogForm.DialogFormCassetteCode);
                formActions.formInitial.DoShow(DialogForm.DialogFormCassetteCode);
            }
            else
            {
                formActions.formInitial.SetLastDialog(DialogForm.DialogFormActions);
                formActions.formInitial.DoShow(DialogForm.DialogFormActions);
                formActions.formInitial.FormStatusEnable(true);
            }
            // Cleared before Close so formActions no longer holds a reference to a closed form.
            formActions.theLogfileForm = null;
            this.Close();
        }

        /// <summary>
        /// Keeps the current filter check boxes and changes only the wrap setting.
        /// </summary>
        private void RefreshListbox(bool wordWrap)
        {
            RefreshListbox(cbWaterLevels.Checked, cbIncludeCalibrations.Checked, wordWrap);
        }

        public void RefreshListbox()
        {
            RefreshListbox(cbWaterLevels.Checked, cbIncludeCalibrations.Checked, cbWordWrap.Checked);
        }
        
        /// <summary>
        /// Only flags that the list is stale, by showing a blinking update button. The list is
        /// reloaded when the user presses it.
        /// </summary>
        public void ListBoxNeedsUpdate()
        {
            btnUpdate.Visible = true;
            btnUpdate.Blink = 500;
        }

        private void RefreshListbox(bool includeWaterLevels, bool includeCalibrations, bool wordWrap)
        {
            Cursor currentCursor = Cursor.Current;
            try
            {
                // The form is disabled and the wait cursor shown while reloading. The finally
                // block undoes both, even when an exception is swallowed.
                this.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;

                // Hiding the button ends the stale-list prompt started by ListBoxNeedsUpdate.
                btnUpdate.Visible = false;
                btnUpdate.Blink = 500;

                lbLogfile.Items.Clear();
                // The third argument is always true here, and ToPrinter also gets true in that
                // position, so the screen and the printout use the same setting.
                ArrayList res = formActions.PopulateServiceLogStrings(includeWaterLevels, includeCalibrations, true, ShowCalibrationsOnly);
                foreach (object logEntry in res)
                {
                    if (wordWrap)
                    {
                        string logEntryStr;
                        try
                        {
                            logEntryStr = logEntry.ToString();
                            // Cuts each entry into 32-character rows. A 70-character entry gives
                            // rows of 32, 32 and 6; a 64-character entry gives exactly two rows;
                            // an empty entry still adds one empty row.
                            while (logEntryStr.Length > 32)
                            {
                                lbLogfile.Items.Add(logEntryStr.Substring(0, 32));
                                logEntryStr = logEntryStr.Substring(32, logEntryStr.Length - 32);
                            }
                            lbLogfile.Items.Add(logEntryStr);
                        }
                        catch { }
                    }
                    else
                    {
                        // Without wrap, the original objects are kept rather than strings, so the
                        // list box controls how they are shown.
                        lbLogfile.Items.Add(logEntry);
                    }
                }
            }
            catch { }
            finally
            {
                this.Enabled = true;
                Cursor.Current = currentCursor;
            }
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            // The list is reloaded only when ClearServiceLog reports success; otherwise the old
            // entries stay on screen.
            if (formActions.ClearServiceLog())
                RefreshListbox();
        }

        private void coloredButtonPrint_Click(object sender, System.EventArgs e)
        {
            // Prints only after the user confirms. The current filter and wrap check boxes are
            // passed on, so the printout matches the screen.
            if (formActions.formInitial.AskForPrint())
            {
                formActions.ToPrinter(cbWaterLevels.Checked, cbIncludeCalibrations.Checked, true, cbWordWrap.Checked);
            }
        }

        /// <summary>
        /// Both the calibration and water-level check boxes are wired to this handler, so changing
        /// either one reloads with all three check-box states.
        /// </summary>
        private void cbIncludeCalibrations_CheckStateChanged(object sender, System.EventArgs e)
        {
            RefreshListbox();
        }

        private void lbLogfile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = lbLogfile.SelectedIndex;
            if (index >= 0)
            {
                string txtToShow;
                if (lbLogfile.Items[index] is ServiceLogItem)
                    txtToShow = ((ServiceLogItem)lbLogfile.Items[index]).ToStringShort();
                else
                    txtToShow = lbLogfile.Items[index].ToString();
                FormYesNo.ShowDialog(txtToShow);
            }
        }
        
        #region IForscusForms Members
        
        /// <summary>
        /// Called when the form is shown. It turns off the status form and records this dialog as
        /// the last one, which is how OK's SetLastDialog call later replaces it.
        /// </summary>
        public void OnShowForm()
        {
            formActions.formInitial.FormStatusEnable(false);
            formActions.formInitial.SetLastDialog(DialogForm.DialogFormLogfile);
        }

        /// <summary>
        /// Hook for Activate since we can not get anything from Deactivate if user is pushing a key.
        /// </summary>
        public void Activate()
        {
        }

        #endregion

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            RefreshListbox();
        }

        private void FormLogfile_GotFocus(object sender, System.EventArgs e)
        {
            // Turns the status form off again each time focus returns, because another dialog may
            // have turned it back on.
            formActions.formInitial.FormStatusEnable(false);
        }

        private void cbWordWrap_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Reloads rather than reformatting the current rows, because wrapped rows no longer
            // hold the original entries.
            RefreshListbox(cbWordWrap.Checked);
        }

        private void lbLogfile_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            int index = lbLogfile.SelectedIndex;
            if (index >= 0)
            {
                // With wrap on, the selected item is a single row of at most 32 characters, not
                // the whole entry. Rows of 10 characters or fewer do not open the dialog.
                string txtToShow = lbLogfile.SelectedItem.ToString();
                if (txtToShow.Length > 10) //Just to make sure
                    FormYesNo.ShowDialog(txtToShow, 30);
            }
        }
    }
}
