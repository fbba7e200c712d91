/*
 * Shows the vial rack while it is out, keeps each vial indicator in step with the status form and
 * the view controller, and lets the user correct the sample time of newly inserted catheter vials.
 * A catheter label turned red by SetVial marks its vial as editable. Clicking such a vial opens a
 * list of times counting back from the eject request time, and the chosen time is written to the
 * red labels. Closing, by button or after 60 seconds without input measured by a one-second timer,
 * passes that time to the controller for each red vial and then closes the rack.
 */
using System.Data;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using MILEDEX.DateTimeFix2016;

namespace MILEDEX.UserGUI
{
	public class FormVials : System.Windows.Forms.Form
	{
		/// <summary>
		/// Seconds since the last ResetTimer after which vialTimer_Tick closes the form as if Close
		/// were pressed.
		/// </summary>
		private const int CLOSE_AFTER_INACTIVITY_TIME_IN_SECONDS = 60;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonClose;
		private System.Windows.Forms.Label transparentLabelVial1;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator1;
		private System.Windows.Forms.ImageList imageList1;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator2;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator3;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator4;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelHeading;
		private System.Windows.Forms.Label transparentLabelVial2;
		private System.Windows.Forms.Label transparentLabelVial3;
		private System.Windows.Forms.Label transparentLabelVial4;

		private FormInitial formInitial;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelEjection;
		/// <summary>
		/// Ticks every second once enabled; each tick only compares now against timerTime, so the
		/// limit is detected up to one second late.
		/// </summary>
		private System.Windows.Forms.Timer vialTimer = new System.Windows.Forms.Timer();
		private System.Windows.Forms.Panel panelVials;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonCancel;
		private System.Windows.Forms.Label labelCatheterIII;
		private System.Windows.Forms.Label labelCatheterII;
		private System.Windows.Forms.Label labelCatheterI;
		private System.Windows.Forms.Label labelControl;
		private MILEDEX.WinCEControls.ComboBoxSound comboBoxSoundNewSampleTime;
		private System.Windows.Forms.Label labelNewSampleTime;
		private MILEDEX.WinCEControls.TransparentPanel transparentPanelNewSampleTime;
		/// <summary>
		/// Time of the vial rack eject request, reloaded in FormVials_GotFocus; it heads the time
		/// list and is shown on the control vial's label.
		/// </summary>
		private DateTime sampleTime;
		/// <summary>
		/// Time picked for the catheter vials; it starts equal to sampleTime and is what
		/// coloredButtonClose_Click passes to the controller.
		/// </summary>
		private DateTime newSampleTime;
		/// <summary>
		/// The sampleTime the time list was last built from, so the list is rebuilt only when that
		/// time changes and otherwise keeps the user's selection.
		/// </summary>
		private DateTime sampleTimeForCombo;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonLater;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonPrevious;
		private bool _vialRackIsOut;

		/// <summary>
		/// List entry that keeps the full DateTime but displays only the short time, so handlers
		/// can read the exact value back from SelectedItem.
		/// </summary>
		private class TimeItem 
		{
			public DateTime theDateTime;
			public TimeItem(DateTime aDateTime) 
			{
				theDateTime = aDateTime;
			}
			public override string ToString()
			{
				return theDateTime.ToString("t");
			}
		}

		/// <summary>
		/// Moment of the last user activity; vialTimer_Tick measures inactivity from it.
		/// </summary>
		private DateTime timerTime = DateTimeFix.Now;
		public bool formIsActive = false;

		public FormVials(FormInitial f)
		{
			InitializeComponent();
			this.LostFocus += new EventHandler (this.FormVials_LostFocus);
			formInitial = f;

			// 1 second interval
			vialTimer.Interval = 1000;
			vialTimer.Tick += new EventHandler (this.vialTimer_Tick);
			// Starts with the ejection message and Cancel showing and the vial panel hidden.
			VialRackIsOut = false;

			// Clicks on the background, the time panel and the catheter labels reach the same
			// handlers as the indicators, so the whole area can accept a pending time or open the
			// list.
			panelVials.Click += new EventHandler (this.panelVials_Click);
			transparentPanelNewSampleTime.Click += new EventHandler (this.panelVials_Click);
			labelCatheterI.Click += new System.EventHandler (this.vialIndicator1_Click);
			labelCatheterII.Click += new System.EventHandler (this.vialIndicator2_Click);
			labelCatheterIII.Click += new System.EventHandler (this.vialIndicator3_Click);
			vialIndicator1.Click += new System.EventHandler (this.vialIndicator1_Click);
			vialIndicator2.Click += new System.EventHandler (this.vialIndicator2_Click);
			vialIndicator3.Click += new System.EventHandler (this.vialIndicator3_Click);
			comboBoxSoundNewSampleTime.MouseMove += new System.Windows.Forms.MouseEventHandler (this.comboBoxSoundNewSampleTime_MouseMove);
		}

		/// <summary>
		/// Switches between the ejection message with Cancel (rack not out) and the vial panel with
		/// heading and Close (rack out). Setting it true while the form is shown restarts the
		/// inactivity countdown.
		/// </summary>
		public bool VialRackIsOut
		{
			get { return _vialRackIsOut; }
			set 
			{
				_vialRackIsOut = value;
				panelVials.Visible = value;
				transparentLabelEjection.Visible = !value;
				transparentLabelHeading.Visible = value;
				coloredButtonCancel.Visible = !value;
				coloredButtonClose.Visible = value;

				if (value && this.Visible)
				{
					ResetTimer();
				}
			}
		}

		#region helper functions to set vial status
		/// <summary>
		/// Maps vial numbers 1 to 4 to their indicators; any other number gives null, which callers
		/// treat as a no-op or an error.
		/// </summary>
		public MILEDEX.WinCEControls.VialIndicator FindIndicator(int vial) 
		{
			switch (vial)
			{
				case 1:
					return vialIndicator1;
				case 2:
					return vialIndicator2;
				case 3:
					return vialIndicator3;
				case 4:
					return vialIndicator4;
			}
			return null;
		}

		/// <summary>
		/// Disables the status form's reagent and vial indicators before showing, and marks the
		/// form active.
		/// </summary>
		public void DoShow()
		{
			formIsActive = true;
			formInitial.formStatus.EnableReagentAndVialIndicators(false);
			Show();
		}

		/// <summary>
		/// Also enables the timer, so every input handler that calls this starts the countdown even
		/// if it was stopped.
		/// </summary>
		public void ResetTimer()
		{
			timerTime = DateTimeFix.Now;
			vialTimer.Enabled = true;
		}

		/// <summary>
		/// Hides the time panel once vials 1, 2 and 3 are all recorded as NoVial, since no catheter
		/// vial is left whose time could be chosen.
		/// </summary>
		private void CheckAllVials()
		{
			if (transparentPanelNewSampleTime.Visible &&
				formInitial.formStatus.GetVialStatus(1) == VialStatusEnum.NoVial &&
				formInitial.formStatus.GetVialStatus(2) == VialStatusEnum.NoVial &&
				formInitial.formStatus.GetVialStatus(3) == VialStatusEnum.NoVial)
			{
				transparentPanelNewSampleTime.Visible = false;
			}
		}
        
		/// <summary>
		/// Updates one vial's indicator after insertion or removal. When setStatus is true it also
		/// records the status on the status form and adjusts the label. An unknown vial number
		/// returns right after the timer reset. Removing a vial hides its label and turns it black,
		/// so it is no longer editable.
		/// </summary>
		public void SetVial(int vial, bool isEmpty, bool setStatus)
		{
			// Counts as activity only while the vial panel is shown, that is, while the ejection
			// message is hidden.
			if ((! transparentLabelEjection.Visible) && this.Visible)
			{
				ResetTimer();
			}

			VialIndicator aVialIndicator = FindIndicator(vial);
			if (aVialIndicator == null) 
			{
				return;
			}

			if (isEmpty)
			{
				aVialIndicator.Status = VialStatusEnum.NoVial;
				if (setStatus)
				{
					formInitial.formStatus.SetVialStatus(vial, VialStatusEnum.NoVial);
					CheckAllVials();
					ResetIndicatorStyle(aVialIndicator);
					Label aLabel = LabelFromVialIndicator(aVialIndicator);
					if (aLabel != null)
					{
						aLabel.Visible = false;
					}
				}
				Sound.PlayClick();
			} 
			else
			{
				// An indicator without location text shows NotAvailable and plays a question sound
				// instead of a click.
				if (aVialIndicator.IsAvailable)
				{
					// The controller's array is indexed from zero, so vial 1 reads entry 0.
					bool[] analyzed = formInitial.theIViewController.AnalyzedVials(true);
					// Ready is shown only for an analysed vial when setStatus is false; with
					// setStatus true the vial gets Vial and the label update below.
					if (analyzed[vial - 1] && ! setStatus)
					{
						aVialIndicator.Status = VialStatusEnum.Ready;
						if (setStatus)
						{
							formInitial.formStatus.SetVialStatus(vial, VialStatusEnum.Ready);
						}
					}
					else
					{
						aVialIndicator.Status = VialStatusEnum.Vial;
						if (setStatus)
						{
							formInitial.formStatus.SetVialStatus(vial, VialStatusEnum.Vial);
							// Catheter vials 1 to 3 get a red label with newSampleTime, which
							// makes them editable. The control vial shows sampleTime and stays
							// black, so its time cannot be changed here.
							if (aVialIndicator != vialIndicator4)
							{
								SetIndicatorStyle(aVialIndicator);
								LabelFromVialIndicator(aVialIndicator).Text = newSampleTime.ToString("t");
							} else
							{
								labelControl.Text = sampleTime.ToString("t");
							}
							Label aLabel = LabelFromVialIndicator(aVialIndicator);
							if (aLabel != null)
							{
								aLabel.Visible = true;
							}
						}
					}
					Sound.PlayClick();
				} 
				else
				{
					aVialIndicator.Status = VialStatusEnum.NotAvailable;
					if (setStatus)
					{
						formInitial.formStatus.SetVialStatus(vial, VialStatusEnum.NotAvailable);
					}
					Sound.PlayQuestion();
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#endregion

		/// <summary>
		/// An empty string marks vial 1 as not available, and the text is also passed to the
		/// controller as catheter location 1; Vial2Text and Vial3Text do the same for vials 2 and
		/// 3.
		/// </summary>
		public string Vial1Text
		{
			get 
			{
				return transparentLabelVial1.Text;
			}
			set 
			{
				transparentLabelVial1.Text= value;
				vialIndicator1.IsAvailable = value != "";
				formInitial.theIViewController.SetCatheterLocation (1, value);
			}
		}

		public string Vial2Text
		{
			get 
			{
				return transparentLabelVial2.Text;
			}
			set 
			{
				transparentLabelVial2.Text= value;
				vialIndicator2.IsAvailable = value != "";
				formInitial.theIViewController.SetCatheterLocation (2, value);
			}
		}

		public string Vial3Text
		{
			get 
			{
				return transparentLabelVial3.Text;
			}
			set 
			{
				transparentLabelVial3.Text= value;
				vialIndicator3.IsAvailable = value != "";
				formInitial.theIViewController.SetCatheterLocation (3, value);
			}
		}

        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MILEDEX.UserGUI.FormVials));
			this.transparentLabelHeading = new MILEDEX.WinCEControls.TransparentLabel();
			this.coloredButtonClose = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentLabelVial1 = new System.Windows.Forms.Label();
			this.transparentLabelVial2 = new System.Windows.Forms.Label();
			this.transparentLabelVial3 = new System.Windows.Forms.Label();
			this.transparentLabelVial4 = new System.Windows.Forms.Label();
			this.vialIndicator1 = new MILEDEX.WinCEControls.VialIndicator();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.vialIndicator2 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator3 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator4 = new MILEDEX.WinCEControls.VialIndicator();
			this.transparentLabelEjection = new MILEDEX.WinCEControls.TransparentLabel();
			this.panelVials = new System.Windows.Forms.Panel();
			this.labelCatheterIII = new System.Windows.Forms.Label();
			this.labelCatheterII = new System.Windows.Forms.Label();
			this.labelCatheterI = new System.Windows.Forms.Label();
			this.labelControl = new System.Windows.Forms.Label();
			this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentPanelNewSampleTime = new MILEDEX.WinCEControls.TransparentPanel();
			this.coloredButtonPrevious = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonLater = new MILEDEX.WinCEControls.ColoredButton();
			this.labelNewSampleTime = new System.Windows.Forms.Label();
			this.comboBoxSoundNewSampleTime = new MILEDEX.WinCEControls.ComboBoxSound();

			this.transparentLabelHeading.AutoSize = false;
			this.transparentLabelHeading.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.transparentLabelHeading.Blink = 0;
			this.transparentLabelHeading.Enabled = ((bool)(resources.GetObject("transparentLabelHeading.Enabled")));
			this.transparentLabelHeading.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelHeading.Font")));
			this.transparentLabelHeading.Framed = false;
			this.transparentLabelHeading.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelHeading.Location")));
			this.transparentLabelHeading.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelHeading.Size")));
			this.transparentLabelHeading.Text = resources.GetString("transparentLabelHeading.Text");
			this.transparentLabelHeading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelHeading.Transparent = false;
			this.transparentLabelHeading.Visible = ((bool)(resources.GetObject("transparentLabelHeading.Visible")));
			this.coloredButtonClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonClose.Blink = 0;
			this.coloredButtonClose.Enabled = ((bool)(resources.GetObject("coloredButtonClose.Enabled")));
			this.coloredButtonClose.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonClose.Font")));
			this.coloredButtonClose.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonClose.Location")));
			this.coloredButtonClose.NormalImage = null;
			this.coloredButtonClose.PressedImage = null;
			this.coloredButtonClose.RepeatKey = false;
			this.coloredButtonClose.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonClose.Size")));
			this.coloredButtonClose.Text = resources.GetString("coloredButtonClose.Text");
			this.coloredButtonClose.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
			this.coloredButtonClose.Visible = ((bool)(resources.GetObject("coloredButtonClose.Visible")));
			this.coloredButtonClose.Click += new System.EventHandler(this.coloredButtonClose_Click);
			this.transparentLabelVial1.Enabled = ((bool)(resources.GetObject("transparentLabelVial1.Enabled")));
			this.transparentLabelVial1.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelVial1.Font")));
			this.transparentLabelVial1.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelVial1.Location")));
			this.transparentLabelVial1.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelVial1.Size")));
			this.transparentLabelVial1.Text = resources.GetString("transparentLabelVial1.Text");
			this.transparentLabelVial1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transparentLabelVial1.TextAlign")));
			this.transparentLabelVial1.Visible = ((bool)(resources.GetObject("transparentLabelVial1.Visible")));

			this.transparentLabelVial2.Enabled = ((bool)(resources.GetObject("transparentLabelVial2.Enabled")));
			this.transparentLabelVial2.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelVial2.Font")));
			this.transparentLabelVial2.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelVial2.Location")));
			this.transparentLabelVial2.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelVial2.Size")));
			this.transparentLabelVial2.Text = resources.GetString("transparentLabelVial2.Text");
			this.transparentLabelVial2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transparentLabelVial2.TextAlign")));
			this.transparentLabelVial2.Visible = ((bool)(resources.GetObject("transparentLabelVial2.Visible")));
			this.transparentLabelVial3.Enabled = ((bool)(resources.GetObject("transparentLabelVial3.Enabled")));
			this.transparentLabelVial3.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelVial3.Font")));
			this.transparentLabelVial3.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelVial3.Location")));
			this.transparentLabelVial3.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelVial3.Size")));
			this.transparentLabelVial3.Text = resources.GetString("transparentLabelVial3.Text");
			this.transparentLabelVial3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transparentLabelVial3.TextAlign")));
			this.transparentLabelVial3.Visible = ((bool)(resources.GetObject("transparentLabelVial3.Visible")));
			this.transparentLabelVial4.Enabled = ((bool)(resources.GetObject("transparentLabelVial4.Enabled")));
			this.transparentLabelVial4.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelVial4.Font")));
			this.transparentLabelVial4.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelVial4.Location")));
			this.transparentLabelVial4.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelVial4.Size")));
			this.transparentLabelVial4.Text = resources.GetString("transparentLabelVial4.Text");
			this.transparentLabelVial4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("transparentLabelVial4.TextAlign")));
			this.transparentLabelVial4.Visible = ((bool)(resources.GetObject("transparentLabelVial4.Visible")));
			this.vialIndicator1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator1.Enabled = ((bool)(resources.GetObject("vialIndicator1.Enabled")));
			this.vialIndicator1.Framed = true;
			this.vialIndicator1.imageList = this.imageList1;
			this.vialIndicator1.IsAvailable = false;
			this.vialIndicator1.Location = ((System.Drawing.Point)(resources.GetObject("vialIndicator1.Location")));
			this.vialIndicator1.Size = ((System.Drawing.Size)(resources.GetObject("vialIndicator1.Size")));
			this.vialIndicator1.Status = MILEDEX.WinCEControls.VialStatusEnum.NotAvailable;
			this.vialIndicator1.Text = resources.GetString("vialIndicator1.Text");
			this.vialIndicator1.Visible = ((bool)(resources.GetObject("vialIndicator1.Visible")));

			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
			this.vialIndicator2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator2.Enabled = ((bool)(resources.GetObject("vialIndicator2.Enabled")));
			this.vialIndicator2.Framed = true;
			this.vialIndicator2.imageList = this.imageList1;
			this.vialIndicator2.IsAvailable = false;
			this.vialIndicator2.Location = ((System.Drawing.Point)(resources.GetObject("vialIndicator2.Location")));
			this.vialIndicator2.Size = ((System.Drawing.Size)(resources.GetObject("vialIndicator2.Size")));
			this.vialIndicator2.Status = MILEDEX.WinCEControls.VialStatusEnum.Vial;
			this.vialIndicator2.Text = resources.GetString("vialIndicator2.Text");
			this.vialIndicator2.Visible = ((bool)(resources.GetObject("vialIndicator2.Visible")));
			this.vialIndicator3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator3.Enabled = ((bool)(resources.GetObject("vialIndicator3.Enabled")));
			this.vialIndicator3.Framed = true;
			this.vialIndicator3.imageList = this.imageList1;
			this.vialIndicator3.IsAvailable = false;
			this.vialIndicator3.Location = ((System.Drawing.Point)(resources.GetObject("vialIndicator3.Location")));
			this.vialIndicator3.Size = ((System.Drawing.Size)(resources.GetObject("vialIndicator3.Size")));
			this.vialIndicator3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator3.Text = resources.GetString("vialIndicator3.Text");
			this.vialIndicator3.Visible = ((bool)(resources.GetObject("vialIndicator3.Visible")));
			this.vialIndicator4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator4.Enabled = ((bool)(resources.GetObject("vialIndicator4.Enabled")));
			this.vialIndicator4.Framed = true;
			this.vialIndicator4.imageList = this.imageList1;
			this.vialIndicator4.IsAvailable = true;
			this.vialIndicator4.Location = ((System.Drawing.Point)(resources.GetObject("vialIndicator4.Location")));
			this.vialIndicator4.Size = ((System.Drawing.Size)(resources.GetObject("vialIndicator4.Size")));
			this.vialIndicator4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator4.Text = resources.GetString("vialIndicator4.Text");
			this.vialIndicator4.Visible = ((bool)(resources.GetObject("vialIndicator4.Visible")));
			this.transparentLabelEjection.AutoSize = false;
			this.transparentLabelEjection.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.transparentLabelEjection.Blink = 0;
			this.transparentLabelEjection.Enabled = ((bool)(resources.GetObject("transparentLabelEjection.Enabled")));
			this.transparentLabelEjection.Font = ((System.Drawing.Font)(resources.GetObject("transparentLabelEjection.Font")));
			this.transparentLabelEjection.Framed = false;
			this.transparentLabelEjection.Location = ((System.Drawing.Point)(resources.GetObject("transparentLabelEjection.Location")));
			this.transparentLabelEjection.Size = ((System.Drawing.Size)(resources.GetObject("transparentLabelEjection.Size")));
			this.transparentLabelEjection.Text = resources.GetString("transparentLabelEjection.Text");
			this.transparentLabelEjection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelEjection.Transparent = false;
			this.transparentLabelEjection.Visible = ((bool)(resources.GetObject("transparentLabelEjection.Visible")));
			this.panelVials.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.panelVials.Controls.Add(this.transparentLabelVial2);
			this.panelVials.Controls.Add(this.transparentLabelVial3);
			this.panelVials.Controls.Add(this.transparentLabelVial4);
			this.panelVials.Controls.Add(this.vialIndicator4);
			this.panelVials.Controls.Add(this.vialIndicator3);
			this.panelVials.Controls.Add(this.vialIndicator2);
			this.panelVials.Controls.Add(this.vialIndicator1);
			this.panelVials.Controls.Add(this.transparentLabelVial1);
			this.panelVials.Controls.Add(this.labelCatheterIII);
			this.panelVials.Controls.Add(this.labelCatheterII);
			this.panelVials.Controls.Add(this.labelCatheterI);
			this.panelVials.Controls.Add(this.labelControl);
			this.panelVials.Enabled = ((bool)(resources.GetObject("panelVials.Enabled")));
			this.panelVials.Location = ((System.Drawing.Point)(resources.GetObject("panelVials.Location")));
			this.panelVials.Size = ((System.Drawing.Size)(resources.GetObject("panelVials.Size")));
			this.panelVials.Text = resources.GetString("panelVials.Text");
			this.panelVials.Visible = ((bool)(resources.GetObject("panelVials.Visible")));
			this.labelCatheterIII.Enabled = ((bool)(resources.GetObject("labelCatheterIII.Enabled")));
			this.labelCatheterIII.Font = ((System.Drawing.Font)(resources.GetObject("labelCatheterIII.Font")));
			this.labelCatheterIII.Location = ((System.Drawing.Point)(resources.GetObject("labelCatheterIII.Location")));
			this.labelCatheterIII.Size = ((System.Drawing.Size)(resources.GetObject("labelCatheterIII.Size")));
			this.labelCatheterIII.Text = resources.GetString("labelCatheterIII.Text");
			this.labelCatheterIII.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCatheterIII.TextAlign")));
			this.labelCatheterIII.Visible = ((bool)(resources.GetObject("labelCatheterIII.Visible")));
			this.labelCatheterII.Enabled = ((bool)(resources.GetObject("labelCatheterII.Enabled")));
			this.labelCatheterII.Font = ((System.Drawing.Font)(resources.GetObject("labelCatheterII.Font")));
			this.labelCatheterII.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelCatheterII.Location = ((System.Drawing.Point)(resources.GetObject("labelCatheterII.Location")));
			this.labelCatheterII.Size = ((System.Drawing.Size)(resources.GetObject("labelCatheterII.Size")));
			this.labelCatheterII.Text = resources.GetString("labelCatheterII.Text");
			this.labelCatheterII.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCatheterII.TextAlign")));
			this.labelCatheterII.Visible = ((bool)(resources.GetObject("labelCatheterII.Visible")));
			this.labelCatheterI.Enabled = ((bool)(resources.GetObject("labelCatheterI.Enabled")));
			this.labelCatheterI.Font = ((System.Drawing.Font)(resources.GetObject("labelCatheterI.Font")));
			this.labelCatheterI.Location = ((System.Drawing.Point)(resources.GetObject("labelCatheterI.Location")));
			this.labelCatheterI.Size = ((System.Drawing.Size)(resources.GetObject("labelCatheterI.Size")));
			this.labelCatheterI.Text = resources.GetString("labelCatheterI.Text");
			this.labelCatheterI.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCatheterI.TextAlign")));
			this.labelCatheterI.Visible = ((bool)(resources.GetObject("labelCatheterI.Visible")));
			this.labelControl.Enabled = ((bool)(resources.GetObject("labelControl.Enabled")));
			this.labelControl.Font = ((System.Drawing.Font)(resources.GetObject("labelControl.Font")));
			this.labelControl.Location = ((System.Drawing.Point)(resources.GetObject("labelControl.Location")));
			this.labelControl.Size = ((System.Drawing.Size)(resources.GetObject("labelControl.Size")));
			this.labelControl.Text = resources.GetString("labelControl.Text");
			this.labelControl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelControl.TextAlign")));
			this.labelControl.Visible = ((bool)(resources.GetObject("labelControl.Visible")));
			this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonCancel.Blink = 0;
			this.coloredButtonCancel.Enabled = ((bool)(resources.GetObject("coloredButtonCancel.Enabled")));
			this.coloredButtonCancel.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonCancel.Font")));
			this.coloredButtonCancel.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonCancel.Location")));
			this.coloredButtonCancel.NormalImage = null;
			this.coloredButtonCancel.PressedImage = null;
			this.coloredButtonCancel.RepeatKey = false;
			this.coloredButtonCancel.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonCancel.Size")));
			this.coloredButtonCancel.Text = resources.GetString("coloredButtonCancel.Text");
			this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
			this.coloredButtonCancel.Visible = ((bool)(resources.GetObject("coloredButtonCancel.Visible")));
			this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonClose_Click);
			this.transparentPanelNewSampleTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.transparentPanelNewSampleTime.Controls.Add(this.coloredButtonPrevious);
			this.transparentPanelNewSampleTime.Controls.Add(this.coloredButtonLater);
			this.transparentPanelNewSampleTime.Controls.Add(this.labelNewSampleTime);
			this.transparentPanelNewSampleTime.Controls.Add(this.comboBoxSoundNewSampleTime);
			this.transparentPanelNewSampleTime.Enabled = ((bool)(resources.GetObject("transparentPanelNewSampleTime.Enabled")));
			this.transparentPanelNewSampleTime.Framed = false;
			this.transparentPanelNewSampleTime.Location = ((System.Drawing.Point)(resources.GetObject("transparentPanelNewSampleTime.Location")));
			this.transparentPanelNewSampleTime.Size = ((System.Drawing.Size)(resources.GetObject("transparentPanelNewSampleTime.Size")));
			this.transparentPanelNewSampleTime.Text = resources.GetString("transparentPanelNewSampleTime.Text");
			this.transparentPanelNewSampleTime.Transparent = false;
			this.transparentPanelNewSampleTime.Visible = ((bool)(resources.GetObject("transparentPanelNewSampleTime.Visible")));
			this.coloredButtonPrevious.Blink = 0;
			this.coloredButtonPrevious.Enabled = ((bool)(resources.GetObject("coloredButtonPrevious.Enabled")));
			this.coloredButtonPrevious.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonPrevious.Font")));
			this.coloredButtonPrevious.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonPrevious.Location")));
			this.coloredButtonPrevious.NormalImage = null;
			this.coloredButtonPrevious.PressedImage = null;
			this.coloredButtonPrevious.RepeatKey = false;
			this.coloredButtonPrevious.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonPrevious.Size")));
			this.coloredButtonPrevious.Text = resources.GetString("coloredButtonPrevious.Text");
			this.coloredButtonPrevious.Type = MILEDEX.WinCEControls.KeyType.UpKey;
			this.coloredButtonPrevious.Visible = ((bool)(resources.GetObject("coloredButtonPrevious.Visible")));
			this.coloredButtonPrevious.Click += new System.EventHandler(this.coloredButtonPrevious_Click);
			this.coloredButtonLater.Blink = 0;
			this.coloredButtonLater.Enabled = ((bool)(resources.GetObject("coloredButtonLater.Enabled")));
			this.coloredButtonLater.Font = ((System.Drawing.Font)(resources.GetObject("coloredButtonLater.Font")));
			this.coloredButtonLater.Location = ((System.Drawing.Point)(resources.GetObject("coloredButtonLater.Location")));
			this.coloredButtonLater.NormalImage = null;
			this.coloredButtonLater.PressedImage = null;
			this.coloredButtonLater.RepeatKey = false;
			this.coloredButtonLater.Size = ((System.Drawing.Size)(resources.GetObject("coloredButtonLater.Size")));
			this.coloredButtonLater.Text = resources.GetString("coloredButtonLater.Text");
			this.coloredButtonLater.Type = MILEDEX.WinCEControls.KeyType.DownKey;
			this.coloredButtonLater.Visible = ((bool)(resources.GetObject("coloredButtonLater.Visible")));
			this.coloredButtonLater.Click += new System.EventHandler(this.coloredButtonLater_Click);
			this.labelNewSampleTime.Enabled = ((bool)(resources.GetObject("labelNewSampleTime.Enabled")));
			this.labelNewSampleTime.Font = ((System.Drawing.Font)(resources.GetObject("labelNewSampleTime.Font")));
			this.labelNewSampleTime.Location = ((System.Drawing.Point)(resources.GetObject("labelNewSampleTime.Location")));
			this.labelNewSampleTime.Size = ((System.Drawing.Size)(resources.GetObject("labelNewSampleTime.Size")));
			this.labelNewSampleTime.Text = resources.GetString("labelNewSampleTime.Text");
			this.labelNewSampleTime.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewSampleTime.TextAlign")));
			this.labelNewSampleTime.Visible = ((bool)(resources.GetObject("labelNewSampleTime.Visible")));
			this.comboBoxSoundNewSampleTime.Enabled = ((bool)(resources.GetObject("comboBoxSoundNewSampleTime.Enabled")));
			this.comboBoxSoundNewSampleTime.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxSoundNewSampleTime.Font")));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource4"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource5"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource6"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource7"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource8"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource9"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource10"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource11"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource12"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource13"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource14"));
			this.comboBoxSoundNewSampleTime.Items.Add(resources.GetString("resource15"));
			this.comboBoxSoundNewSampleTime.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxSoundNewSampleTime.Location")));
			this.comboBoxSoundNewSampleTime.Silent = true;
			this.comboBoxSoundNewSampleTime.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxSoundNewSampleTime.Size")));
			this.comboBoxSoundNewSampleTime.Text = resources.GetString("comboBoxSoundNewSampleTime.Text");
			this.comboBoxSoundNewSampleTime.Visible = ((bool)(resources.GetObject("comboBoxSoundNewSampleTime.Visible")));
			this.comboBoxSoundNewSampleTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxSoundNewSampleTime_SelectedIndexChanged);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.transparentPanelNewSampleTime);
			this.Controls.Add(this.coloredButtonCancel);
			this.Controls.Add(this.panelVials);
			this.Controls.Add(this.transparentLabelEjection);
			this.Controls.Add(this.coloredButtonClose);
			this.Controls.Add(this.transparentLabelHeading);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Click += new System.EventHandler(this.panelVials_Click);
			this.GotFocus += new System.EventHandler(this.FormVials_GotFocus);
			this.LostFocus += new System.EventHandler(this.FormVials_LostFocus);

		}

        		
		/// <summary>
		/// Clears the red label colour, so the next GotFocus reloads sampleTime. The rack is told
		/// to cancel opening and to close only after the form is hidden.
		/// </summary>
		public void DoCancel()
		{
			vialTimer.Enabled = false;
			formInitial.formGraphs.Enabled = true;
			DialogResult = DialogResult.OK;
			ResetLabelStyle(labelCatheterI);
			ResetLabelStyle(labelCatheterII);
			ResetLabelStyle(labelCatheterIII);

			Hide();
			formInitial.theIViewController.CancelOpenVialRack();
			formInitial.theIViewController.CloseVialRack();
		}

		private void coloredButtonClose_Click(object sender, System.EventArgs e)
		{
			// The chosen time is handed to each catheter vial that takes it (its label is editable)
			// before DoCancel hides the form, resets the labels and closes the rack.
			for (int vial = 1; vial <= 3; vial++)
			{
				if (IsEditable (FindIndicator (vial)))
				{
					formInitial.theIViewController.SetSampleDateTime (vial, newSampleTime);
				}
			}
			DoCancel();
		}


		/// <summary>
		/// Each loss of focus hands status messages back to the initial form and records the graphs
		/// dialog as the last one.
		/// </summary>
		private void FormVials_LostFocus(object sender, System.EventArgs e)
		{
			formInitial.ActivateStatusMessages();
			formInitial.SetLastDialog(DialogForm.DialogFormGraphs);
		}

		/// <summary>
		/// Copies the status form's statuses to the indicators for as many vials as the hardware
		/// reports, showing NoVial as Vial. A vial count above four throws, because FindIndicator
		/// returns null.
		/// </summary>
		public void SetupVialsFromStatus()
		{
			for (int i= 0; i < formInitial.theIViewController.GetHardware().NoOfVials; i++)
			{
				VialIndicator v = FindIndicator (i + 1);
				if (v == null) 
				{
					throw new Exception (String.Format ("Can't find indicator {0}", i + 1));
				}
				VialStatusEnum vs = formInitial.formStatus.GetVialStatus (i + 1);
				if (vs == VialStatusEnum.NoVial)
				{
					vs = VialStatusEnum.Vial;
				}
				v.Status = vs;
			}
		}
		
		/// <summary>
		/// The analysed array must be at least as long as presentVials. Absent gives NoVial,
		/// present but unavailable gives NotAvailable, otherwise Ready if analysed or Vial if not.
		/// </summary>
		public void SetupVials(bool[] analyzedVials, bool[] presentVials)
		{
			for (int i = 0; i < presentVials.Length; i++) 
			{
				VialIndicator v = FindIndicator (i + 1);
				if (v == null) 
				{
					throw new Exception (String.Format ("Can't find indicator {0}", i + 1));
				}
				if (presentVials [i]) 
				{
					if (v.IsAvailable) 
					{
						if (analyzedVials [i]) 
						{
							v.Status = VialStatusEnum.Ready;
						} else 
						{ 
							v.Status = VialStatusEnum.Vial;
						}
					} else 
					{
						v.Status = VialStatusEnum.NotAvailable;
					}
				} else 
				{
					v.Status = VialStatusEnum.NoVial;
				}
			}
		}

		private void FormVials_Click(object sender, System.EventArgs e)
		{
			ResetTimer();
			if (transparentPanelNewSampleTime.Visible) 
			{
				AcceptNewSampleTime();
			}
		}

		private void vialTimer_Tick(object sender, System.EventArgs e)
		{
			// With timerTime 10:00:00 and now 10:01:01 the gap is 61 s, above 60, so the form
			// closes; at exactly 60 s it stays open.
			if (DateTimeFix.Now.Subtract (timerTime) > TimeSpan.FromSeconds (CLOSE_AFTER_INACTIVITY_TIME_IN_SECONDS)) 
			{
				vialTimer.Enabled = false;


				// A time still open in the list is taken first, so the close passes it on.
				if (transparentPanelNewSampleTime.Visible) 
				{
					AcceptNewSampleTime();
				}
				coloredButtonClose_Click (sender, e);
			}
		}

		private void ResetLabelStyle(Label aLabel) 
		{
			aLabel.ForeColor = SystemColors.ControlText;
		}

		private void SetLabelStyle(Label aLabel)
		{
			aLabel.ForeColor = Color.Red;
		}

		private void SetIndicatorStyle(VialIndicator vialIndicator)
		{
			SetLabelStyle (LabelFromVialIndicator(vialIndicator));
		}

		private void ResetIndicatorStyle(VialIndicator vialIndicator)
		{
			ResetLabelStyle (LabelFromVialIndicator(vialIndicator));
		}

		private void SetLabel (Label aLabel, string s)
		{
			if (IsEditable (aLabel))
			{
				aLabel.Text = s;
			}
		}

		/// <summary>
		/// Writes only to red labels, so vials confirmed earlier keep their times.
		/// </summary>
		private void SetAllLabels (string s)
		{
			if (IsEditable (vialIndicator1))
			{
				LabelFromVialIndicator(vialIndicator1).Text = s;
			}
			if (IsEditable (vialIndicator2))
			{
				LabelFromVialIndicator(vialIndicator2).Text = s;
			}
			if (IsEditable (vialIndicator3))
			{
				LabelFromVialIndicator(vialIndicator3).Text = s;
			}
		}

		/// <summary>
		/// Red text is the only marker of an editable catheter label; a null label is never
		/// editable.
		/// </summary>
		private bool IsEditable (Label aLabel)
		{
			if (aLabel == null)
				return false;
			return aLabel.ForeColor == Color.Red;
		}

		private bool IsEditable (VialIndicator vialIndicator)
		{
			return IsEditable (LabelFromVialIndicator (vialIndicator));
		}

		/// <summary>
		/// Vials 1 to 3 map to the catheter labels and vial 4 to the control label; anything else
		/// gives null.
		/// </summary>
		private Label LabelFromVialIndicator (VialIndicator vialIndicator)
		{
			if (vialIndicator == vialIndicator1)
				return labelCatheterI;
			if (vialIndicator == vialIndicator2)
				return labelCatheterII;
			if (vialIndicator == vialIndicator3)
				return labelCatheterIII;
			if (vialIndicator == vialIndicator4)
				return labelControl;
			return null;
		}

		private void TimeStampIndicator (VialIndicator vialIndicator, DateTime aDateTime)
		{
			LabelFromVialIndicator(vialIndicator).Text = aDateTime.ToString ("t");
		}

		/// <summary>
		/// Runs only when no catheter label is red, so returning to the form mid-edit keeps
		/// newSampleTime and the red labels.
		/// </summary>
		private void FormVials_GotFocus(object sender, System.EventArgs e)
		{
			if (! IsEditable (labelCatheterI) && 
				! IsEditable (labelCatheterII) &&
				! IsEditable (labelCatheterIII))
			{
				sampleTime = formInitial.theIViewController.GetVialRackEjectRequestTime();
				newSampleTime = sampleTime;
				formInitial.ActivateStatusMessages();
				formInitial.SetLastDialog(DialogForm.DialogFormForscusVials);
				transparentPanelNewSampleTime.Visible = false;
				ResetIndicatorStyle (vialIndicator1);
				ResetIndicatorStyle (vialIndicator2);
				ResetIndicatorStyle (vialIndicator3);
			}
		}

		/// <summary>
		/// Returns true when the vial is editable, so panelVials_Click can stop at the first such
		/// vial. The first click opens the time panel and a second click accepts the selection.
		/// </summary>
		private bool vialIndicatorClick (int vial, VialIndicator vialIndicator)
		{
			if (IsEditable (vialIndicator)) 
			{
				if (! transparentPanelNewSampleTime.Visible) 
				{
					transparentPanelNewSampleTime.Visible = true;

					//		 check if new sample time should be filled in

					if (sampleTime != sampleTimeForCombo) 
					{
						// The list holds sampleTime and then 288 earlier five-minute steps, 24
						// hours back. Selecting index 0 raises SelectedIndexChanged, which resets
						// newSampleTime and the red labels to sampleTime.
						sampleTimeForCombo = sampleTime;

						comboBoxSoundNewSampleTime.Items.Clear();
						DateTime t = sampleTime;
						comboBoxSoundNewSampleTime.Items.Add (new TimeItem (sampleTime));
						for (int i = 0; i < 288; i++) 
						{
							t = PreviousXMinuteItem(t, 5);
							comboBoxSoundNewSampleTime.Items.Add (new TimeItem (t));
						}
						comboBoxSoundNewSampleTime.SelectedIndex = 0;
					}
				} else 
				{
					AcceptNewSampleTime();
				}
				return true;
			}
			return false;
		}

		private void vialIndicator1_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick (1, vialIndicator1);
		}

		private void vialIndicator2_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick (2, vialIndicator2);
		}

		private void vialIndicator3_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick (3, vialIndicator3);
		}

		/// <summary>
		/// Off a boundary it truncates to the boundary and zeroes seconds, so 10:07:30 becomes
		/// 10:05:00. On a boundary it subtracts five minutes and keeps the seconds, so 10:05:42
		/// becomes 10:00:42 and then 09:55:42.
		/// </summary>
		private DateTime PreviousXMinuteItem (DateTime aDateTime, int minuteGranularity)
		{
			int minute = aDateTime.Minute;
			if (minute % minuteGranularity == 0) 
			{
				aDateTime = aDateTime.Subtract (new TimeSpan (0, 5, 0));
			} else 
			{
				int hour = aDateTime.Hour;
				minute = (minute / minuteGranularity) * minuteGranularity;
				aDateTime = new DateTime (aDateTime.Year, aDateTime.Month, aDateTime.Day, hour, minute, 0);
			}
			return aDateTime;
		}

		/// <summary>
		/// Each change counts as activity and shows the chosen time on every red label at once.
		/// </summary>
		private void comboBoxSoundNewSampleTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ResetTimer();
			if (comboBoxSoundNewSampleTime.SelectedIndex > -1)
			{
				newSampleTime = ((TimeItem) comboBoxSoundNewSampleTime.SelectedItem).theDateTime;
				SetAllLabels (newSampleTime.ToString ("t"));
			}
		}

		/// <summary>
		/// Takes the current selection, if any, and hides the panel; nothing happens while the
		/// panel is hidden.
		/// </summary>
		private void AcceptNewSampleTime()
		{
			if (transparentPanelNewSampleTime.Visible)
			{
				if (comboBoxSoundNewSampleTime.SelectedIndex > -1)
				{
					newSampleTime = ((TimeItem) comboBoxSoundNewSampleTime.SelectedItem).theDateTime;
					SetAllLabels (newSampleTime.ToString ("t"));
				}
				transparentPanelNewSampleTime.Visible = false;
			}
		}

		/// <summary>
		/// With the panel open, a click accepts the selection. Otherwise it opens the panel for the
		/// first editable vial among 1, 2 and 3.
		/// </summary>
		private void panelVials_Click(object sender, System.EventArgs e)
		{
			ResetTimer();
			if (transparentPanelNewSampleTime.Visible)
			{
				AcceptNewSampleTime();
			} else 
			{
				if (vialIndicatorClick (1, vialIndicator1)) 
				{
					return;
				}
				if (vialIndicatorClick (2, vialIndicator2))
				{
					return;
				}
				if (vialIndicatorClick (3, vialIndicator3))
				{
					return;
				}
			}
		}

		/// <summary>
		/// Index 0 is the latest time, so this moves one entry up to a later time and stops at the
		/// top.
		/// </summary>
		private void coloredButtonPrevious_Click(object sender, System.EventArgs e)
		{
			if (comboBoxSoundNewSampleTime.SelectedIndex > 0)
			{
				comboBoxSoundNewSampleTime.SelectedIndex = comboBoxSoundNewSampleTime.SelectedIndex - 1;
			}
		}

		/// <summary>
		/// Moves one entry down to an earlier time and stops at the last entry.
		/// </summary>
		private void coloredButtonLater_Click(object sender, System.EventArgs e)
		{
			if (comboBoxSoundNewSampleTime.SelectedIndex < comboBoxSoundNewSampleTime.Items.Count - 1)
			{
				comboBoxSoundNewSampleTime.SelectedIndex = comboBoxSoundNewSampleTime.SelectedIndex + 1;
			}
		}

		/// <summary>
		/// Moving over the list counts as activity.
		/// </summary>
		private void comboBoxSoundNewSampleTime_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ResetTimer();
		}
	}
}
