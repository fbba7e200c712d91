/*
 * Shows a rack of up to 16 vial slots and lets the user mark which slots hold vials, pick each
 * vial's sample time and ID, and choose its analytes. The view controller supplies the eject
 * request time, the analysed vials and the blocked analytes, and receives vial presence, analyte
 * choices and the closing of the rack. The same per-slot data is kept in the FormStatusBar
 * singleton's VialStatus records. SetVial or a slot click makes an indicator the selected one
 * (theLastVial), and FixLabel then places the catheter-name and time panels next to it, joined to
 * it by lines drawn in panelVials_Paint. An inactivity timer, the Close button and the Cancel
 * button all end in DoClose.
 */
namespace MILEDEX.Common.GUI
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using MILEDEX.WinCEControls;
	using MILEDEX.ViewLibrary.Interfaces;
	
	public class FormForscusVials : System.Windows.Forms.Form
	{
		#region Fields

		/// <summary>
		/// vialTimer_Tick compares against TimeSpan.FromSeconds of this value, so 6000 means 100
		/// minutes without a ResetTimer call before the form closes itself.
		/// </summary>
		private const int CLOSE_AFTER_INACTIVITY_TIME_IN_SECONDS = 6000;
		/// <summary>
		/// The patient position of a vial with no patient (the indicators start at it).
		/// </summary>
		public const int POSITION_NOT_SET = 0;

		/// <summary>
		/// Supplies the eject request time, the analysed vials, the usage filter and the blocked
		/// analytes, and receives vial presence, analyte choices and the closing of the rack.
		/// </summary>
		private MILEDEX.ViewLibrary.Interfaces.IViewController theIViewController;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonClose;
		private System.Windows.Forms.ImageList imageList1;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator1;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator2;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator3;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator4;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelHeading;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelEjection;
		private System.Windows.Forms.Panel panelVials;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonCancel;
		private MILEDEX.WinCEControls.ComboBoxSound comboBoxSoundNewSampleTime;
		/// <summary>
		/// Eject request time, read again on every GotFocus or VisibleChanged; SetVial gives it to
		/// vials marked empty.
		/// </summary>
		private System.DateTime sampleTime;
		/// <summary>
		/// First entry of the time combo; AcceptNewSampleTime replaces it with the selection, so
		/// the next refill starts from the chosen time.
		/// </summary>
		private System.DateTime newSampleTime;
		private System.DateTime sampleTimeForCombo;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonLater;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonPrevious;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator8;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator7;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator6;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator5;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator12;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator11;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator10;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator9;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator16;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator15;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator14;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator13;

		/// <summary>
		/// End points of the two vertical connector lines drawn by panelVials_Paint: the top one
		/// runs from the catheter-name panel down to the selected indicator, the bottom one from
		/// the time panel up to its bottom; lineStartY equal to lineEndY means nothing is drawn.
		/// </summary>
		private int lineStartX;
		private int lineStartY;
		private int bottomLineStartY;
		private int lineEndX;
		private int lineEndY;
		private int bottomLineEndY;
		private MILEDEX.WinCEControls.TransparentPanel panelTime;
		private MILEDEX.WinCEControls.TransparentPanel panelCatheterName;
		private System.Windows.Forms.Label labelCatheterName;
		/// <summary>
		/// Indicator that the combo, the vial ID box and the analyte dialog act on. It is null
		/// until a slot is selected, and panelTime, which holds the analyte button, only becomes
		/// visible after it has been set.
		/// </summary>
		private VialIndicator theLastVial;
		private SIPTextBox tbVialID;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private ColoredButton btnSelectAnalytes;
		private TransparentLabel labelVialID;
		private bool blockUrea;

		#endregion Fields
		private TransparentLabel lblVial1;
		private TransparentLabel lblVial2;
		private TransparentLabel lblVial3;
		private TransparentLabel lblVial4;
		private TransparentLabel lblVial5;
		private TransparentLabel lblVial6;
		private TransparentLabel lblVial7;
		private TransparentLabel lblVial8;
		private TransparentLabel lblVial9;
		private TransparentLabel lblVial10;
		private TransparentLabel lblVial11;
		private TransparentLabel lblVial12;
		private TransparentLabel lblVial13;
		private TransparentLabel lblVial14;
		private TransparentLabel lblVial15;
		private TransparentLabel lblVial16;
		private CommonGui theCommonGui;
		private bool _vialRackIsOut;
		/// <summary>
		/// DoShow sets this to true; it is public so other code can read it.
		/// </summary>
		public bool formIsActive;

		#region Construction/Destruction

		/// <summary>
		/// Shows the first visCounter controls and hides the rest, because the counter is
		/// decremented before the test. For example, 8 vials pass 16, which keeps indicators and
		/// labels 1 to 8 visible and hides 9 to 16; zero or less hides every control.
		/// </summary>
		private void SetVisibleHelper(Control[] controls, int visCounter)
		{
			foreach (Control c in controls)
			{
				visCounter--;
				c.Visible = visCounter >= 0;
			}
		}
		/// <summary>
		/// Ticks once a second after ResetTimer enables it; timerTime holds the moment of the last
		/// user activity.
		/// </summary>
		private System.Windows.Forms.Timer vialTimer = new System.Windows.Forms.Timer();
		private System.DateTime timerTime = System.DateTime.Now;

		/// <summary>
		/// InitializeComponent has to run first because every later step touches its controls.
		/// noOfVials is doubled because the array passed below pairs each indicator with its number
		/// label.
		/// </summary>
		public FormForscusVials(MILEDEX.ViewLibrary.Interfaces.IViewController anIViewController, int noOfVials)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			theIViewController = anIViewController;
			theCommonGui = CommonGui.GetUniqueInstance(theIViewController);

			// The CLIA usage filter is passed on to the analyte selection dialog as
			// blockUrea.
			blockUrea = theIViewController.GetUsageFilter() == MILEDEX.ViewLibrary.Enumerations.UsageFilter.CLIA;
			
			vialTimer.Interval = 1000;
			vialTimer.Tick += new EventHandler(vialTimer_Tick);
			
			// Starts in the ejection layout. The setter does not start the timer here because the
			// form is not yet visible.
			VialRackIsOut = false;

			// Clicks on the vial panel and clicks on the form itself, wired in
			// InitializeComponent, both go to panelVials_Click.
			panelVials.Click += new EventHandler(panelVials_Click);
			this.comboBoxSoundNewSampleTime.MouseMove += new MouseEventHandler(comboBoxSoundNewSampleTime_MouseMove);

			panelVials.Paint += new PaintEventHandler(panelVials_Paint);

			this.SetVisibleHelper(
				new Control[] 
				{
					this.vialIndicator1,
					this.lblVial1,
					this.vialIndicator2,
					this.lblVial2,
					this.vialIndicator3,
					this.lblVial3,
					this.vialIndicator4,
					this.lblVial4,
					this.vialIndicator5,
					this.lblVial5,
					this.vialIndicator6,
					this.lblVial6,
					this.vialIndicator7,
					this.lblVial7,
					this.vialIndicator8,
					this.lblVial8,
					this.vialIndicator9,
					this.lblVial9,
					this.vialIndicator10,
					this.lblVial10,
					this.vialIndicator11,
					this.lblVial11,
					this.vialIndicator12,
					this.lblVial12,
					this.vialIndicator13,
					this.lblVial13,
					this.vialIndicator14,
					this.lblVial14,
					this.vialIndicator15,
					this.lblVial15,
					this.vialIndicator16,
					this.lblVial16
				},
				noOfVials * 2);


		}
		#endregion Construction/Destruction

		#region Properties

		/// <summary>
		/// True switches to the vial layout (vial panel, heading and Close button). False switches
		/// to the ejection label and the Cancel button, which sits at the same spot and has the
		/// same handler. Setting true while the form is visible restarts the inactivity countdown.
		/// </summary>
		public bool VialRackIsOut
		{
			set
			{
				_vialRackIsOut = value;
				panelVials.Visible = value;
				transparentLabelEjection.Visible = !value;
				transparentLabelHeading.Visible = value;
				coloredButtonCancel.Visible = !value;
				coloredButtonClose.Visible = value;
				if ((value) && (this.Visible))
					this.ResetTimer();
			}
			get
			{
				return _vialRackIsOut;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Maps a 1-based slot number to its indicator. Any number outside 1 to 16 gives null,
		/// which callers either skip or turn into an exception.
		/// </summary>
		public VialIndicator FindIndicator(int vial)
		{
			switch(vial)
			{
				case 1: return vialIndicator1;
				case 2: return vialIndicator2;
				case 3: return vialIndicator3;
				case 4: return vialIndicator4;
				case 5: return vialIndicator5;
				case 6: return vialIndicator6;
				case 7: return vialIndicator7;
				case 8: return vialIndicator8;
				case 9: return vialIndicator9;
				case 10: return vialIndicator10;
				case 11: return vialIndicator11;
				case 12: return vialIndicator12;
				case 13: return vialIndicator13;
				case 14: return vialIndicator14;
				case 15: return vialIndicator15;
				case 16: return vialIndicator16;

				default: return null;
			}
		}

		public void DoShow()
		{
			this.DoShow(0);
		}
		/// <summary>
		/// For each slot up to MaxVials it sets the vial type from IscusParameters.MicrovialType,
		/// and an unrecognised type string leaves the indicator's type unchanged. For slots whose
		/// status record has this patient position, it also copies the sample time. It then
		/// disables the status bar's indicators, hides the detail panels, shows the form and locks
		/// every indicator against editing.
		/// </summary>
		public void DoShow(int position)
		{
			for(int i=0; i<FormStatusBar.GetUniqueInstance().MaxVials; i++)
			{
				VialIndicator v = this.FindIndicator(i+1);
				if(v != null)
				{
					VialStatus vs = FormStatusBar.GetUniqueInstance().FindVialStatus(i+1);
					switch(IscusParameters.MicrovialType)
					{
						case("MicroVial"):
							v.MicroVialType = VialTypeEnum.vtMicrovial;
							break;
						case("Chromacol"):
							v.MicroVialType = VialTypeEnum.vtPreclinicalVials_Chromacol;
							break;
						case("ETH"):
							v.MicroVialType = VialTypeEnum.vtPreclinicalVials_ETH;
							break;
					}

					// Only this patient's slots get times. An empty slot takes the controller's
					// eject request time, which is written back to its status record so both sides
					// agree; an occupied slot takes the record's time.
					if(vs.Position == position) // Same patient
					{
						if(vs.Status == VialStatusEnum.NoVial)
						{
							v.VialDateTime = theIViewController.GetVialRackEjectRequestTime();
							vs.VialDateTime = v.VialDateTime;
						}
						else
							v.VialDateTime = vs.VialDateTime;
					}
				}
			}
			formIsActive = true;
			FormStatusBar.GetUniqueInstance().EnableReagentAndVialIndicators(false);

			FixLabel(null, false);

			this.Show();
			foreach (Control c in panelVials.Controls)
			{
				if (c is VialIndicator)
				{
					VialIndicator v = (VialIndicator)c;
					v.Editable = false;
				}
			}
			this.tbVialID.Visible = IscusParameters.UseVialID;
		}

		/// <summary>
		/// Called on every user action: moves the inactivity reference to now and makes sure the
		/// timer is running.
		/// </summary>
		public void ResetTimer()
		{
			timerTime = System.DateTime.Now;
			vialTimer.Enabled = true;
		}

		bool IsAnyVialPresent()
		{
			for (int i = 1; i <= FormStatusBar.GetUniqueInstance().MaxVials; i++)
				if (FormStatusBar.GetUniqueInstance().GetVialStatus(i) != VialStatusEnum.NoVial)
					return false;
			return true;
		}

		/// <summary>
		/// Method for setting the contents of the vial id textbox
		/// Does not generate any events...
		/// </summary>
		/// <param name="aVialID"></param>
		public void SetVialIDTextBox(string aVialID)
		{
			tbVialID.Text = aVialID;
		}

		/// <summary>
		/// Selects the combo entry whose time equals aTime exactly, date and seconds included, and
		/// leaves the selection unchanged when none matches (10:33 in a list of 10:37, 10:35, 10:30
		/// matches nothing). A new selection raises SelectedIndexChanged, which writes the time
		/// back to theLastVial and its status record.
		/// </summary>
		public void SetSampleTimeCombo(DateTime aTime)
		{
			this.sampleTimeForCombo = aTime;
			
			TimeItem ti = new TimeItem(this.sampleTimeForCombo);
			for(int i=0; i< this.comboBoxSoundNewSampleTime.Items.Count; i++)
			{
				if(((TimeItem)comboBoxSoundNewSampleTime.Items[i]).Equals(ti))
				{
					comboBoxSoundNewSampleTime.SelectedIndex = i;
					return;
				}		
			}
		}


		/// <summary>
		/// Applies a vial change for one slot, and only while the rack is out and the form is
		/// visible. An empty slot becomes NoVial with sampleTime. An available slot becomes Vial or
		/// Ready, and an unavailable one becomes NotAvailable with the question sound. With
		/// setStatus the slot also becomes theLastVial and its state is written to the status bar;
		/// for a new vial it also gets the combo time, ID box, panels and analyte blink.
		/// </summary>
		public void SetVial(int vial, bool isEmpty, bool setStatus)
		{
			if(!VialRackIsOut)
				return;
			if(!this.Visible)
				return;

			if(this.transparentLabelEjection.Visible == false && this.Visible == true)
				this.ResetTimer();

			VialIndicator v = FindIndicator(vial); 
			if(v==null)
				return;

			if(setStatus == true) this.theLastVial = FindIndicator(vial);

			if(isEmpty) 
			{
				v.Status = VialStatusEnum.NoVial;
				v.VialDateTime = sampleTime;
				FixLabel(v, false);
				if(setStatus)
				{
					FormStatusBar.GetUniqueInstance().SetVialStatus(vial, VialStatusEnum.NoVial);
					FormStatusBar.GetUniqueInstance().FindVialStatus(vial).VialDateTime = sampleTime;
					v.Editable = false;
				}
				Sound.PlayClick();
			}
			else
			{
				if(v.IsAvailable == true)
				{
					// Slot numbers are 1-based, so the flag for this vial is at index vial-1 and
					// the array must cover the slot.
					bool[] analyzedVials = theIViewController.AnalyzedVials(true);
					
					if (analyzedVials[vial-1] && !setStatus)
					{
						v.Status = VialStatusEnum.Ready;
						if(setStatus)
							FormStatusBar.GetUniqueInstance().SetVialStatus(vial, VialStatusEnum.Ready);
					}
					else
					{
						v.Status = VialStatusEnum.Vial;
						if(setStatus)
						{
							FormStatusBar.GetUniqueInstance().SetVialStatus(vial, VialStatusEnum.Vial);
							v.Editable = true;
							// Set date, vialID
							SetSampleTimeCombo(v.VialDateTime);
							
							v.VialID = SetNewVialID(v.VialNr);
							
							FixLabel(v, true);
							// Go get blocked analytes!
							CheckBlockedAnalytes(vial);
							
							this.SetVialIDTextBox(v.VialID);
						}
					}
					Sound.PlayClick();
				}
				else
				{
					v.Status = VialStatusEnum.NotAvailable;
					if(setStatus)
						FormStatusBar.GetUniqueInstance().SetVialStatus(vial, VialStatusEnum.NotAvailable);

					Sound.PlayQuestion();
				}
			}

		}
		#endregion Methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormForscusVials));
			this.transparentLabelHeading = new MILEDEX.WinCEControls.TransparentLabel();
			this.coloredButtonClose = new MILEDEX.WinCEControls.ColoredButton();
			this.labelCatheterName = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.vialIndicator1 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator2 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator3 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator4 = new MILEDEX.WinCEControls.VialIndicator();
			this.transparentLabelEjection = new MILEDEX.WinCEControls.TransparentLabel();
			this.panelVials = new System.Windows.Forms.Panel();
			this.lblVial1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial2 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial3 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial4 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial5 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial6 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial7 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial8 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial9 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial10 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial11 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial12 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial13 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial14 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial15 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblVial16 = new MILEDEX.WinCEControls.TransparentLabel();
			this.panelCatheterName = new MILEDEX.WinCEControls.TransparentPanel();
			this.panelTime = new MILEDEX.WinCEControls.TransparentPanel();
			this.btnSelectAnalytes = new MILEDEX.WinCEControls.ColoredButton();
			this.labelVialID = new MILEDEX.WinCEControls.TransparentLabel();
			this.tbVialID = new MILEDEX.WinCEControls.SIPTextBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.coloredButtonLater = new MILEDEX.WinCEControls.ColoredButton();
			this.comboBoxSoundNewSampleTime = new MILEDEX.WinCEControls.ComboBoxSound();
			this.coloredButtonPrevious = new MILEDEX.WinCEControls.ColoredButton();
			this.vialIndicator16 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator15 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator14 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator13 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator12 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator11 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator10 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator9 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator8 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator7 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator6 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator5 = new MILEDEX.WinCEControls.VialIndicator();
			this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
			// 
			// transparentLabelHeading
			// 
			this.transparentLabelHeading.AutoSize = false;
			this.transparentLabelHeading.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.transparentLabelHeading.Blink = 0;
			this.transparentLabelHeading.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.transparentLabelHeading.Framed = false;
			this.transparentLabelHeading.Location = new System.Drawing.Point(64, 8);
			this.transparentLabelHeading.Size = new System.Drawing.Size(584, 40);
			this.transparentLabelHeading.Text = "Place new vials in holder";
			this.transparentLabelHeading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelHeading.Transparent = false;
			// 
			// coloredButtonClose
			// 
			this.coloredButtonClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonClose.Blink = 0;
			this.coloredButtonClose.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.coloredButtonClose.LastControl = null;
			this.coloredButtonClose.Location = new System.Drawing.Point(302, 404);
			this.coloredButtonClose.NextControl = null;
			this.coloredButtonClose.NormalImage = null;
			this.coloredButtonClose.PressedImage = null;
			this.coloredButtonClose.RepeatKey = false;
			this.coloredButtonClose.Size = new System.Drawing.Size(120, 48);
			this.coloredButtonClose.Text = "Close";
			this.coloredButtonClose.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonClose.Click += new System.EventHandler(this.coloredButtonClose_Click);
			// 
			// labelCatheterName
			// 
			this.labelCatheterName.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.labelCatheterName.Location = new System.Drawing.Point(1, 1);
			this.labelCatheterName.Size = new System.Drawing.Size(144, 32);
			this.labelCatheterName.Text = "CNS Worse";
			this.labelCatheterName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// imageList1
			// 
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
			this.imageList1.ImageSize = new System.Drawing.Size(20, 120);
			// 
			// vialIndicator1
			// 
			this.vialIndicator1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator1.Dimmed = false;
			this.vialIndicator1.Editable = false;
			this.vialIndicator1.Framed = true;
			this.vialIndicator1.imageList = this.imageList1;
			this.vialIndicator1.IsAvailable = true;
			this.vialIndicator1.Location = new System.Drawing.Point(24, 56);
			this.vialIndicator1.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator1.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator1.Position = 0;
			this.vialIndicator1.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator1.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator1.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator1.VialID = "";
			this.vialIndicator1.VialNr = 1;
			this.vialIndicator1.MyClick += new System.EventHandler(this.vialIndicator1_Click);
			// 
			// vialIndicator2
			// 
			this.vialIndicator2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator2.Dimmed = false;
			this.vialIndicator2.Editable = false;
			this.vialIndicator2.Framed = true;
			this.vialIndicator2.imageList = this.imageList1;
			this.vialIndicator2.IsAvailable = true;
			this.vialIndicator2.Location = new System.Drawing.Point(64, 56);
			this.vialIndicator2.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator2.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator2.Position = 0;
			this.vialIndicator2.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator2.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator2.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator2.VialID = "";
			this.vialIndicator2.VialNr = 2;
			this.vialIndicator2.MyClick += new System.EventHandler(this.vialIndicator2_Click);
			// 
			// vialIndicator3
			// 
			this.vialIndicator3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator3.Dimmed = false;
			this.vialIndicator3.Editable = false;
			this.vialIndicator3.Framed = true;
			this.vialIndicator3.imageList = this.imageList1;
			this.vialIndicator3.IsAvailable = true;
			this.vialIndicator3.Location = new System.Drawing.Point(104, 56);
			this.vialIndicator3.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator3.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator3.Position = 0;
			this.vialIndicator3.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator3.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator3.VialID = "";
			this.vialIndicator3.VialNr = 3;
			this.vialIndicator3.MyClick += new System.EventHandler(this.vialIndicator3_Click);
			// 
			// vialIndicator4
			// 
			this.vialIndicator4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator4.Dimmed = false;
			this.vialIndicator4.Editable = false;
			this.vialIndicator4.Framed = true;
			this.vialIndicator4.imageList = this.imageList1;
			this.vialIndicator4.IsAvailable = true;
			this.vialIndicator4.Location = new System.Drawing.Point(144, 56);
			this.vialIndicator4.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator4.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator4.Position = 0;
			this.vialIndicator4.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator4.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator4.VialID = "";
			this.vialIndicator4.VialNr = 4;
			this.vialIndicator4.MyClick += new System.EventHandler(this.vialIndicator4_Click);
			// 
			// transparentLabelEjection
			// 
			this.transparentLabelEjection.AutoSize = false;
			this.transparentLabelEjection.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.transparentLabelEjection.Blink = 0;
			this.transparentLabelEjection.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.transparentLabelEjection.Framed = false;
			this.transparentLabelEjection.Location = new System.Drawing.Point(212, 48);
			this.transparentLabelEjection.Size = new System.Drawing.Size(288, 32);
			this.transparentLabelEjection.Text = "Vials will soon be ejected";
			this.transparentLabelEjection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelEjection.Transparent = false;
			// 
			// panelVials
			// 
			this.panelVials.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.panelVials.Controls.Add(this.lblVial1);
			this.panelVials.Controls.Add(this.lblVial2);
			this.panelVials.Controls.Add(this.lblVial3);
			this.panelVials.Controls.Add(this.lblVial4);
			this.panelVials.Controls.Add(this.lblVial5);
			this.panelVials.Controls.Add(this.lblVial6);
			this.panelVials.Controls.Add(this.lblVial7);
			this.panelVials.Controls.Add(this.lblVial8);
			this.panelVials.Controls.Add(this.lblVial9);
			this.panelVials.Controls.Add(this.lblVial10);
			this.panelVials.Controls.Add(this.lblVial11);
			this.panelVials.Controls.Add(this.lblVial12);
			this.panelVials.Controls.Add(this.lblVial13);
			this.panelVials.Controls.Add(this.lblVial14);
			this.panelVials.Controls.Add(this.lblVial15);
			this.panelVials.Controls.Add(this.lblVial16);
			this.panelVials.Controls.Add(this.panelCatheterName);
			this.panelVials.Controls.Add(this.panelTime);
			this.panelVials.Controls.Add(this.vialIndicator16);
			this.panelVials.Controls.Add(this.vialIndicator15);
			this.panelVials.Controls.Add(this.vialIndicator14);
			this.panelVials.Controls.Add(this.vialIndicator13);
			this.panelVials.Controls.Add(this.vialIndicator12);
			this.panelVials.Controls.Add(this.vialIndicator11);
			this.panelVials.Controls.Add(this.vialIndicator10);
			this.panelVials.Controls.Add(this.vialIndicator9);
			this.panelVials.Controls.Add(this.vialIndicator8);
			this.panelVials.Controls.Add(this.vialIndicator7);
			this.panelVials.Controls.Add(this.vialIndicator6);
			this.panelVials.Controls.Add(this.vialIndicator5);
			this.panelVials.Controls.Add(this.vialIndicator4);
			this.panelVials.Controls.Add(this.vialIndicator3);
			this.panelVials.Controls.Add(this.vialIndicator2);
			this.panelVials.Controls.Add(this.vialIndicator1);
			this.panelVials.Location = new System.Drawing.Point(0, 40);
			this.panelVials.Size = new System.Drawing.Size(736, 336);
			// 
			// lblVial1
			// 
			this.lblVial1.AutoSize = false;
			this.lblVial1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial1.Blink = 0;
			this.lblVial1.Framed = false;
			this.lblVial1.Location = new System.Drawing.Point(32, 186);
			this.lblVial1.Size = new System.Drawing.Size(16, 16);
			this.lblVial1.Text = "1";
			this.lblVial1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial1.Transparent = false;
			// 
			// lblVial2
			// 
			this.lblVial2.AutoSize = false;
			this.lblVial2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial2.Blink = 0;
			this.lblVial2.Framed = false;
			this.lblVial2.Location = new System.Drawing.Point(72, 186);
			this.lblVial2.Size = new System.Drawing.Size(16, 16);
			this.lblVial2.Text = "2";
			this.lblVial2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial2.Transparent = false;
			// 
			// lblVial3
			// 
			this.lblVial3.AutoSize = false;
			this.lblVial3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial3.Blink = 0;
			this.lblVial3.Framed = false;
			this.lblVial3.Location = new System.Drawing.Point(112, 186);
			this.lblVial3.Size = new System.Drawing.Size(16, 16);
			this.lblVial3.Text = "3";
			this.lblVial3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial3.Transparent = false;
			// 
			// lblVial4
			// 
			this.lblVial4.AutoSize = false;
			this.lblVial4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial4.Blink = 0;
			this.lblVial4.Framed = false;
			this.lblVial4.Location = new System.Drawing.Point(152, 186);
			this.lblVial4.Size = new System.Drawing.Size(16, 16);
			this.lblVial4.Text = "4";
			this.lblVial4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial4.Transparent = false;
			// 
			// lblVial5
			// 
			this.lblVial5.AutoSize = false;
			this.lblVial5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial5.Blink = 0;
			this.lblVial5.Framed = false;
			this.lblVial5.Location = new System.Drawing.Point(208, 186);
			this.lblVial5.Size = new System.Drawing.Size(16, 16);
			this.lblVial5.Text = "5";
			this.lblVial5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial5.Transparent = false;
			// 
			// lblVial6
			// 
			this.lblVial6.AutoSize = false;
			this.lblVial6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial6.Blink = 0;
			this.lblVial6.Framed = false;
			this.lblVial6.Location = new System.Drawing.Point(248, 186);
			this.lblVial6.Size = new System.Drawing.Size(16, 16);
			this.lblVial6.Text = "6";
			this.lblVial6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial6.Transparent = false;
			// 
			// lblVial7
			// 
			this.lblVial7.AutoSize = false;
			this.lblVial7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial7.Blink = 0;
			this.lblVial7.Framed = false;
			this.lblVial7.Location = new System.Drawing.Point(288, 186);
			this.lblVial7.Size = new System.Drawing.Size(16, 16);
			this.lblVial7.Text = "7";
			this.lblVial7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial7.Transparent = false;
			// 
			// lblVial8
			// 
			this.lblVial8.AutoSize = false;
			this.lblVial8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial8.Blink = 0;
			this.lblVial8.Framed = false;
			this.lblVial8.Location = new System.Drawing.Point(328, 186);
			this.lblVial8.Size = new System.Drawing.Size(16, 16);
			this.lblVial8.Text = "8";
			this.lblVial8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial8.Transparent = false;
			// 
			// lblVial9
			// 
			this.lblVial9.AutoSize = false;
			this.lblVial9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial9.Blink = 0;
			this.lblVial9.Framed = false;
			this.lblVial9.Location = new System.Drawing.Point(384, 186);
			this.lblVial9.Size = new System.Drawing.Size(16, 16);
			this.lblVial9.Text = "9";
			this.lblVial9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial9.Transparent = false;
			// 
			// lblVial10
			// 
			this.lblVial10.AutoSize = false;
			this.lblVial10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial10.Blink = 0;
			this.lblVial10.Framed = false;
			this.lblVial10.Location = new System.Drawing.Point(424, 186);
			this.lblVial10.Size = new System.Drawing.Size(16, 16);
			this.lblVial10.Text = "10";
			this.lblVial10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial10.Transparent = false;
			// 
			// lblVial11
			// 
			this.lblVial11.AutoSize = false;
			this.lblVial11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial11.Blink = 0;
			this.lblVial11.Framed = false;
			this.lblVial11.Location = new System.Drawing.Point(464, 186);
			this.lblVial11.Size = new System.Drawing.Size(16, 16);
			this.lblVial11.Text = "11";
			this.lblVial11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial11.Transparent = false;
			// 
			// lblVial12
			// 
			this.lblVial12.AutoSize = false;
			this.lblVial12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial12.Blink = 0;
			this.lblVial12.Framed = false;
			this.lblVial12.Location = new System.Drawing.Point(504, 186);
			this.lblVial12.Size = new System.Drawing.Size(16, 16);
			this.lblVial12.Text = "12";
			this.lblVial12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial12.Transparent = false;
			// 
			// lblVial13
			// 
			this.lblVial13.AutoSize = false;
			this.lblVial13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial13.Blink = 0;
			this.lblVial13.Framed = false;
			this.lblVial13.Location = new System.Drawing.Point(560, 186);
			this.lblVial13.Size = new System.Drawing.Size(16, 16);
			this.lblVial13.Text = "13";
			this.lblVial13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial13.Transparent = false;
			// 
			// lblVial14
			// 
			this.lblVial14.AutoSize = false;
			this.lblVial14.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial14.Blink = 0;
			this.lblVial14.Framed = false;
			this.lblVial14.Location = new System.Drawing.Point(600, 186);
			this.lblVial14.Size = new System.Drawing.Size(16, 16);
			this.lblVial14.Text = "14";
			this.lblVial14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial14.Transparent = false;
			// 
			// lblVial15
			// 
			this.lblVial15.AutoSize = false;
			this.lblVial15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial15.Blink = 0;
			this.lblVial15.Framed = false;
			this.lblVial15.Location = new System.Drawing.Point(640, 186);
			this.lblVial15.Size = new System.Drawing.Size(16, 16);
			this.lblVial15.Text = "15";
			this.lblVial15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial15.Transparent = false;
			// 
			// lblVial16
			// 
			this.lblVial16.AutoSize = false;
			this.lblVial16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblVial16.Blink = 0;
			this.lblVial16.Framed = false;
			this.lblVial16.Location = new System.Drawing.Point(680, 186);
			this.lblVial16.Size = new System.Drawing.Size(16, 16);
			this.lblVial16.Text = "16";
			this.lblVial16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial16.Transparent = false;
			// 
			// panelCatheterName
			// 
			this.panelCatheterName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.panelCatheterName.Controls.Add(this.labelCatheterName);
			this.panelCatheterName.Framed = true;
			this.panelCatheterName.Location = new System.Drawing.Point(32, 8);
			this.panelCatheterName.Size = new System.Drawing.Size(146, 34);
			this.panelCatheterName.Transparent = false;
			// 
			// panelTime
			// 
			this.panelTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.panelTime.Controls.Add(this.btnSelectAnalytes);
			this.panelTime.Controls.Add(this.labelVialID);
			this.panelTime.Controls.Add(this.tbVialID);
			this.panelTime.Controls.Add(this.coloredButtonLater);
			this.panelTime.Controls.Add(this.comboBoxSoundNewSampleTime);
			this.panelTime.Controls.Add(this.coloredButtonPrevious);
			this.panelTime.Framed = true;
			this.panelTime.Location = new System.Drawing.Point(24, 208);
			this.panelTime.Size = new System.Drawing.Size(272, 120);
			this.panelTime.Transparent = false;
			// 
			// btnSelectAnalytes
			// 
			this.btnSelectAnalytes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.btnSelectAnalytes.Blink = 0;
			this.btnSelectAnalytes.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnSelectAnalytes.LastControl = null;
			this.btnSelectAnalytes.Location = new System.Drawing.Point(200, 72);
			this.btnSelectAnalytes.NextControl = null;
			this.btnSelectAnalytes.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnSelectAnalytes.NormalImage")));
			this.btnSelectAnalytes.PressedImage = null;
			this.btnSelectAnalytes.RepeatKey = false;
			this.btnSelectAnalytes.Size = new System.Drawing.Size(64, 40);
			this.btnSelectAnalytes.Type = MILEDEX.WinCEControls.KeyType.None;
			this.btnSelectAnalytes.Click += new System.EventHandler(this.cbSelectAnalytes_Click);
			// 
			// labelVialID
			// 
			this.labelVialID.AutoSize = false;
			this.labelVialID.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.labelVialID.Blink = 0;
			this.labelVialID.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
			this.labelVialID.Framed = false;
			this.labelVialID.Location = new System.Drawing.Point(16, 56);
			this.labelVialID.Size = new System.Drawing.Size(118, 20);
			this.labelVialID.Text = "Vial ID";
			this.labelVialID.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelVialID.Transparent = false;
			// 
			// tbVialID
			// 
			this.tbVialID.AcceptsTab = true;
			this.tbVialID.DiacriticCharacters = false;
			this.tbVialID.FolderProof = false;
			this.tbVialID.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.tbVialID.GreekCharacters = false;
			this.tbVialID.LastControl = null;
			this.tbVialID.Location = new System.Drawing.Point(15, 80);
			this.tbVialID.MaxLength = 10;
			this.tbVialID.NextControl = null;
			this.tbVialID.Size = new System.Drawing.Size(118, 31);
			this.tbVialID.Text = "1234567890";
			this.tbVialID.LostFocus += new System.EventHandler(this.tbVialID_LostFocus);
			this.tbVialID.TextChanged += new System.EventHandler(this.tbVialID_TextChanged);
			this.tbVialID.theInputPanel = this.inputPanel1;
			// 
			// coloredButtonLater
			// 
			this.coloredButtonLater.Blink = 0;
			this.coloredButtonLater.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.coloredButtonLater.LastControl = null;
			this.coloredButtonLater.Location = new System.Drawing.Point(224, 8);
			this.coloredButtonLater.NextControl = null;
			this.coloredButtonLater.NormalImage = null;
			this.coloredButtonLater.PressedImage = null;
			this.coloredButtonLater.RepeatKey = false;
			this.coloredButtonLater.Size = new System.Drawing.Size(33, 33);
			this.coloredButtonLater.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonLater.Click += new System.EventHandler(this.coloredButtonLater_Click);
			// 
			// comboBoxSoundNewSampleTime
			// 
			this.comboBoxSoundNewSampleTime.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.comboBoxSoundNewSampleTime.Location = new System.Drawing.Point(48, 8);
			this.comboBoxSoundNewSampleTime.Silent = true;
			this.comboBoxSoundNewSampleTime.Size = new System.Drawing.Size(176, 33);
			this.comboBoxSoundNewSampleTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxSoundNewSampleTime_SelectedIndexChanged);
			// 
			// coloredButtonPrevious
			// 
			this.coloredButtonPrevious.Blink = 0;
			this.coloredButtonPrevious.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.coloredButtonPrevious.LastControl = null;
			this.coloredButtonPrevious.Location = new System.Drawing.Point(15, 8);
			this.coloredButtonPrevious.NextControl = null;
			this.coloredButtonPrevious.NormalImage = null;
			this.coloredButtonPrevious.PressedImage = null;
			this.coloredButtonPrevious.RepeatKey = false;
			this.coloredButtonPrevious.Size = new System.Drawing.Size(33, 33);
			this.coloredButtonPrevious.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonPrevious.Click += new System.EventHandler(this.coloredButtonPrevious_Click);
			// 
			// vialIndicator16
			// 
			this.vialIndicator16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator16.Dimmed = false;
			this.vialIndicator16.Editable = false;
			this.vialIndicator16.Framed = true;
			this.vialIndicator16.imageList = this.imageList1;
			this.vialIndicator16.IsAvailable = true;
			this.vialIndicator16.Location = new System.Drawing.Point(672, 56);
			this.vialIndicator16.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator16.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator16.Position = 0;
			this.vialIndicator16.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator16.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator16.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator16.VialID = "";
			this.vialIndicator16.VialNr = 16;
			this.vialIndicator16.MyClick += new System.EventHandler(this.vialIndicator16_Click);
			// 
			// vialIndicator15
			// 
			this.vialIndicator15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator15.Dimmed = false;
			this.vialIndicator15.Editable = false;
			this.vialIndicator15.Framed = true;
			this.vialIndicator15.imageList = this.imageList1;
			this.vialIndicator15.IsAvailable = true;
			this.vialIndicator15.Location = new System.Drawing.Point(632, 56);
			this.vialIndicator15.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator15.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator15.Position = 0;
			this.vialIndicator15.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator15.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator15.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator15.VialID = "";
			this.vialIndicator15.VialNr = 15;
			this.vialIndicator15.MyClick += new System.EventHandler(this.vialIndicator15_Click);
			// 
			// vialIndicator14
			// 
			this.vialIndicator14.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator14.Dimmed = false;
			this.vialIndicator14.Editable = false;
			this.vialIndicator14.Framed = true;
			this.vialIndicator14.imageList = this.imageList1;
			this.vialIndicator14.IsAvailable = true;
			this.vialIndicator14.Location = new System.Drawing.Point(592, 56);
			this.vialIndicator14.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator14.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator14.Position = 0;
			this.vialIndicator14.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator14.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator14.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator14.VialID = "";
			this.vialIndicator14.VialNr = 14;
			this.vialIndicator14.MyClick += new System.EventHandler(this.vialIndicator14_Click);
			// 
			// vialIndicator13
			// 
			this.vialIndicator13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator13.Dimmed = false;
			this.vialIndicator13.Editable = false;
			this.vialIndicator13.Framed = true;
			this.vialIndicator13.imageList = this.imageList1;
			this.vialIndicator13.IsAvailable = true;
			this.vialIndicator13.Location = new System.Drawing.Point(552, 56);
			this.vialIndicator13.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator13.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator13.Position = 0;
			this.vialIndicator13.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator13.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator13.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator13.VialID = "";
			this.vialIndicator13.VialNr = 13;
			this.vialIndicator13.MyClick += new System.EventHandler(this.vialIndicator13_Click);
			// 
			// vialIndicator12
			// 
			this.vialIndicator12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator12.Dimmed = false;
			this.vialIndicator12.Editable = false;
			this.vialIndicator12.Framed = true;
			this.vialIndicator12.imageList = this.imageList1;
			this.vialIndicator12.IsAvailable = true;
			this.vialIndicator12.Location = new System.Drawing.Point(496, 56);
			this.vialIndicator12.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator12.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator12.Position = 0;
			this.vialIndicator12.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator12.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator12.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator12.VialID = "";
			this.vialIndicator12.VialNr = 12;
			this.vialIndicator12.MyClick += new System.EventHandler(this.vialIndicator12_Click);
			// 
			// vialIndicator11
			// 
			this.vialIndicator11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator11.Dimmed = false;
			this.vialIndicator11.Editable = false;
			this.vialIndicator11.Framed = true;
			this.vialIndicator11.imageList = this.imageList1;
			this.vialIndicator11.IsAvailable = true;
			this.vialIndicator11.Location = new System.Drawing.Point(456, 56);
			this.vialIndicator11.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator11.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator11.Position = 0;
			this.vialIndicator11.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator11.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator11.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator11.VialID = "";
			this.vialIndicator11.VialNr = 11;
			this.vialIndicator11.MyClick += new System.EventHandler(this.vialIndicator11_Click);
			// 
			// vialIndicator10
			// 
			this.vialIndicator10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator10.Dimmed = false;
			this.vialIndicator10.Editable = false;
			this.vialIndicator10.Framed = true;
			this.vialIndicator10.imageList = this.imageList1;
			this.vialIndicator10.IsAvailable = true;
			this.vialIndicator10.Location = new System.Drawing.Point(416, 56);
			this.vialIndicator10.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator10.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator10.Position = 0;
			this.vialIndicator10.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator10.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator10.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator10.VialID = "";
			this.vialIndicator10.VialNr = 10;
			this.vialIndicator10.MyClick += new System.EventHandler(this.vialIndicator10_Click);
			// 
			// vialIndicator9
			// 
			this.vialIndicator9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator9.Dimmed = false;
			this.vialIndicator9.Editable = false;
			this.vialIndicator9.Framed = true;
			this.vialIndicator9.imageList = this.imageList1;
			this.vialIndicator9.IsAvailable = true;
			this.vialIndicator9.Location = new System.Drawing.Point(376, 56);
			this.vialIndicator9.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator9.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator9.Position = 0;
			this.vialIndicator9.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator9.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator9.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator9.VialID = "";
			this.vialIndicator9.VialNr = 9;
			this.vialIndicator9.MyClick += new System.EventHandler(this.vialIndicator9_Click);
			// 
			// vialIndicator8
			// 
			this.vialIndicator8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator8.Dimmed = false;
			this.vialIndicator8.Editable = false;
			this.vialIndicator8.Framed = true;
			this.vialIndicator8.imageList = this.imageList1;
			this.vialIndicator8.IsAvailable = true;
			this.vialIndicator8.Location = new System.Drawing.Point(320, 56);
			this.vialIndicator8.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator8.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator8.Position = 0;
			this.vialIndicator8.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator8.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator8.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator8.VialID = "";
			this.vialIndicator8.VialNr = 8;
			this.vialIndicator8.MyClick += new System.EventHandler(this.vialIndicator8_Click);
			// 
			// vialIndicator7
			// 
			this.vialIndicator7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator7.Dimmed = false;
			this.vialIndicator7.Editable = false;
			this.vialIndicator7.Framed = true;
			this.vialIndicator7.imageList = this.imageList1;
			this.vialIndicator7.IsAvailable = true;
			this.vialIndicator7.Location = new System.Drawing.Point(280, 56);
			this.vialIndicator7.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator7.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator7.Position = 0;
			this.vialIndicator7.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator7.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator7.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator7.VialID = "";
			this.vialIndicator7.VialNr = 7;
			this.vialIndicator7.MyClick += new System.EventHandler(this.vialIndicator7_Click);
			// 
			// vialIndicator6
			// 
			this.vialIndicator6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator6.Dimmed = false;
			this.vialIndicator6.Editable = false;
			this.vialIndicator6.Framed = true;
			this.vialIndicator6.imageList = this.imageList1;
			this.vialIndicator6.IsAvailable = true;
			this.vialIndicator6.Location = new System.Drawing.Point(240, 56);
			this.vialIndicator6.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator6.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator6.Position = 0;
			this.vialIndicator6.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator6.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator6.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator6.VialID = "";
			this.vialIndicator6.VialNr = 6;
			this.vialIndicator6.MyClick += new System.EventHandler(this.vialIndicator6_Click);
			// 
			// vialIndicator5
			// 
			this.vialIndicator5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator5.Dimmed = false;
			this.vialIndicator5.Editable = false;
			this.vialIndicator5.Framed = true;
			this.vialIndicator5.imageList = this.imageList1;
			this.vialIndicator5.IsAvailable = true;
			this.vialIndicator5.Location = new System.Drawing.Point(200, 56);
			this.vialIndicator5.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator5.PatientColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.vialIndicator5.Position = 0;
			this.vialIndicator5.Size = new System.Drawing.Size(32, 128);
			this.vialIndicator5.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator5.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator5.VialID = "";
			this.vialIndicator5.VialNr = 5;
			this.vialIndicator5.MyClick += new System.EventHandler(this.vialIndicator5_Click);
			// 
			// coloredButtonCancel
			// 
			this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonCancel.Blink = 0;
			this.coloredButtonCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.coloredButtonCancel.LastControl = null;
			this.coloredButtonCancel.Location = new System.Drawing.Point(302, 404);
			this.coloredButtonCancel.NextControl = null;
			this.coloredButtonCancel.NormalImage = null;
			this.coloredButtonCancel.PressedImage = null;
			this.coloredButtonCancel.RepeatKey = false;
			this.coloredButtonCancel.Size = new System.Drawing.Size(120, 48);
			this.coloredButtonCancel.Text = "Cancel";
			this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonClose_Click);
			// 
			// FormForscusVials
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(734, 468);
			this.ControlBox = false;
			this.Controls.Add(this.coloredButtonCancel);
			this.Controls.Add(this.transparentLabelEjection);
			this.Controls.Add(this.coloredButtonClose);
			this.Controls.Add(this.transparentLabelHeading);
			this.Controls.Add(this.panelVials);
			this.Location = new System.Drawing.Point(50, 50);
			this.MaximizeBox = false;
			this.Click += new System.EventHandler(this.panelVials_Click);
			this.GotFocus += new System.EventHandler(this.FormForscusVials_GotFocus);
			// Mono raises no GotFocus on a form whose control takes the focus: run it when shown.
			this.VisibleChanged += new System.EventHandler(this.FormForscusVials_GotFocus);
			this.LostFocus += new System.EventHandler(this.FormForscusVials_LostFocus);

		}
		#endregion

		/// <summary>
		/// Stops the timer first so a tick cannot close the form a second time. It then hides the
		/// form with an OK result and asks the controller to cancel the pending open and close the
		/// rack, in that order. The Close button, the Cancel button and the inactivity timeout all
		/// end here.
		/// </summary>
		public void DoClose()
		{
			vialTimer.Enabled = false;
			this.DialogResult = DialogResult.OK;
			Hide();
			theIViewController.CancelOpenVialRack();
			theIViewController.CloseVialRack();
		}
		private void coloredButtonClose_Click(object sender, System.EventArgs e)
		{
			this.DoClose();
		}

		private void FormForscusVials_LostFocus(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The localized strAnalyzeHeader string receives the patient ID as {0}, the first name as
		/// {1} and the last name as {2}.
		/// </summary>
		public void SetHeader(string patientID, string patientFirstName, string patientLastName)
		{
			transparentLabelHeading.Text = string.Format(theCommonGui.GetString("strAnalyzeHeader"), patientID, patientFirstName, patientLastName);
		}

		/// <summary>
		/// Rebuilds every slot from the status bar and makes all of them visible and non-editable;
		/// it throws when MaxVials exceeds 16. For example, with patientPosition 2, a slot on
		/// catheter 3 becomes dimmed, NoVial and unavailable, so a later SetVial on it yields
		/// NotAvailable.
		/// </summary>
		public void SetupVialsFromStatus(int patientPosition)
		{
			for(int i=0; i<FormStatusBar.GetUniqueInstance().MaxVials; i++)
			{
				VialIndicator v = this.FindIndicator(i+1);
				if(v == null) 
					throw new Exception(string.Format("Can't find indicator {0}", i+1));
				v.Editable = false;

				VialStatusEnum vs = FormStatusBar.GetUniqueInstance().GetVialStatus(i+1);
				int cathNr = FormStatusBar.GetUniqueInstance().GetVialInfo(false, i+1).Position;
				// A catheter position of 999 matches every patient. Analysing is shown as Vial and
				// NotAvailable is shown as NoVial. Slots that belong to another patient are dimmed and
				// not available.
				if(patientPosition == cathNr || cathNr == 999)
				{
					if(vs == VialStatusEnum.Analysing)
						vs = VialStatusEnum.Vial;
					else if (vs == VialStatusEnum.NotAvailable)
						vs = VialStatusEnum.NoVial;
					
					v.Status = vs;
					v.Visible = true;
					v.Dimmed = false;
					v.IsAvailable = true;
				}
				else
				{
					v.IsAvailable = false;
					v.Status = VialStatusEnum.NoVial;
					v.Visible = true;
					v.Dimmed = true;
				}
			}
		}

		/// <summary>
		/// The text set here is what FixLabel copies into the catheter-name label when the slot is
		/// selected.
		/// </summary>
		public void SetCatheter(int vialPosition, string catheterName)
		{
			VialIndicator vi = this.FindIndicator(vialPosition);
			vi.Text = catheterName;
		}
		/// <summary>
		/// The length of presentVials decides how many slots are set, so analyzedVials must be at
		/// least as long, and more than 16 entries throws. An absent slot becomes NoVial. A present
		/// slot becomes NotAvailable if it is unavailable, Ready if analysed, and Vial otherwise.
		/// The status bar is not touched.
		/// </summary>
		public void SetupVials(bool[] analyzedVials, bool[] presentVials)
		{
			for(int i=0; i<presentVials.Length; i++)
			{
				VialIndicator v = this.FindIndicator(i+1);
				if(v == null) 
					throw new Exception(string.Format("Can't find indicator {0}", i+1));
				if(presentVials[i])
				{
					if(v.IsAvailable)
						if (analyzedVials[i])
							v.Status = VialStatusEnum.Ready;
						else
							v.Status = VialStatusEnum.Vial;
					else
						v.Status = VialStatusEnum.NotAvailable;
				}
				else
					v.Status = VialStatusEnum.NoVial;
			}
		}

		#region UI stuff

		private void FormForscusVials_Click(object sender, System.EventArgs e)
		{
			ResetTimer();
			AcceptNewSampleTime();
			if(this.tbVialID.Visible == true)
				AcceptNewVialID();
		}
		/// <summary>
		/// Each second it checks the time since the last activity. Past the limit it disables
		/// itself, keeps the current combo choice and closes the form the same way the Close button
		/// does.
		/// </summary>
		private void vialTimer_Tick(object sender, System.EventArgs e)
		{
			if (DateTime.Now.Subtract(timerTime) > TimeSpan.FromSeconds(CLOSE_AFTER_INACTIVITY_TIME_IN_SECONDS))
			{
				vialTimer.Enabled = false;
				AcceptNewSampleTime();
				if (this.tbVialID.Visible == true)
					AcceptNewVialID();
				coloredButtonClose_Click(sender, e);
			}
		}

		private void ResetLabelStyle(TransparentLabel aLabel)
		{
			aLabel.ForeColor = Color.Black;
		}

		/// <summary>
		/// Also wired to VisibleChanged, so each time the form is shown or hidden it rereads the
		/// eject request time and rebuilds the time list from it.
		/// </summary>
		private void FormForscusVials_GotFocus(object sender, System.EventArgs e)
		{
			this.sampleTime = theIViewController.GetVialRackEjectRequestTime();
			this.newSampleTime = sampleTime;
			FillSampleTimeCombo();
		}

		/// <summary>
		/// Null hides both detail panels and collapses the lines. Otherwise the lines run down the
		/// indicator's centre, for example Left 200 and Width 32 give X 216. With show true, the
		/// top line runs from the catheter panel's bottom (8+34=42) to the indicator's top (56),
		/// and the bottom line from panelTime's top (208) to the indicator's bottom (184).
		/// </summary>
		private void FixLabel(VialIndicator vialIndicator, bool show)
		{
			if(vialIndicator == null)
			{
				panelCatheterName.Visible = false;
				panelTime.Visible = false;
				// Making the top line zero-length is the signal for panelVials_Paint to draw
				// nothing.
				this.lineStartY = lineEndY;
				this.panelVials.Invalidate();
				return;
			}
			this.lineStartX = vialIndicator.Left + (vialIndicator.Width / 2) ; // 2 = half of width of indicator.Width
			this.lineEndX = this.lineStartX;
			if(show) 
			{
				this.lineStartY = panelCatheterName.Bottom;
				this.bottomLineStartY = panelTime.Top;
				this.lineEndY = vialIndicator.Top;
				this.bottomLineEndY = vialIndicator.Bottom;
			}
			else 
			{
				this.lineStartY = lineEndY;
				// Collapses both lines; only the top one is tested in Paint.
				this.bottomLineEndY = this.bottomLineStartY;
			}

			this.panelCatheterName.Visible = show;
			PlacePanels(vialIndicator.VialNr, vialIndicator);

			this.panelTime.Visible = show;
			this.labelCatheterName.Text = vialIndicator.Text;
			// Positions 0 and above 10 hide the ID box.
			if (vialIndicator.Position == 0 || vialIndicator.Position > 10) // No patient inserted  
				this.tbVialID.Visible = false;
			else
			{
				this.tbVialID.Visible = IscusParameters.UseVialID;
				// Setting Text raises tbVialID_TextChanged, which copies the text into theLastVial
				// and its status record.
				this.tbVialID.Text = vialIndicator.VialID;
			}

			panelVials.Invalidate();
		}

		/// <summary>
		/// Combo entry: its text is the time in the current culture's short time pattern "t", and
		/// Equals compares the full DateTime, date and seconds included.
		/// </summary>
		private class TimeItem
		{
			public DateTime theDateTime;
			public TimeItem(DateTime aDateTime)
			{
				this.theDateTime = aDateTime;
			}
			public override string ToString()
			{
				return this.theDateTime.ToString("t");
			}

			public override bool Equals(object obj)
			{
				return (((TimeItem)obj).theDateTime.Equals(this.theDateTime));
			}

		}

		/// <summary>
		/// The first entry is newSampleTime unchanged, followed by 144 steps back to 5-minute
		/// marks, about 12 hours in all. For example, 10:37:20 gives 10:37:20, 10:35, 10:30 and so
		/// on. The selected vial's time is then reselected if it is in the list.
		/// </summary>
		private void FillSampleTimeCombo()
		{
			
			this.comboBoxSoundNewSampleTime.Items.Clear();

			DateTime t = this.newSampleTime;

			this.comboBoxSoundNewSampleTime.Items.Add(new TimeItem(this.newSampleTime));
			// Populate the combo backwards...
			for (int i = 0; i < 144; i++)
			{
				t = this.PreviousXMinuteItem(t, 5);
				this.comboBoxSoundNewSampleTime.Items.Add(new TimeItem(t));
			}

			if(this.theLastVial != null)
				this.SetSampleTimeCombo(this.theLastVial.VialDateTime);
		}

		private string StepupVialID(string vialID)
		{
			if (vialID == "") return vialID;
			if (vialID == null) return "";

			string f = vialID;

			string s = "0123456789";
			char[] ch = s.ToCharArray();
			bool changed = false;
			while (f.Length > 0 && f.LastIndexOfAny(ch) == (f.Length - 1))
			{
				f = f.Remove(f.Length - 1, 1);
				changed = true;
			}

			if (changed)
			{
				vialID = vialID.Remove(0, f.Length);

				try
				{
					// Step up rest...
					int intLen = vialID.Length;
					int vint = int.Parse(vialID);
					vint++;
					vialID = string.Format("000000000{0}", vint);
					vialID = vialID.Remove(0, vialID.Length - intLen);

					string s1 = f + vialID;
					while (s1.Length > 10)
					{
						vialID = vialID.Remove(0, 1);
						s1 = f + vialID;
					}
					return f + vialID;
				}
				catch
				{
					return vialID;
				}
			}
			return vialID;
		}
		/// <summary>
		/// Does nothing when the status bar has no record for the slot.
		/// </summary>
		private void SetFormStatusVialID(int vialNr, string vialID)
		{
			VialStatus cs = FormStatusBar.GetUniqueInstance().FindVialStatus(vialNr);
			if (cs != null)
				cs.VialID = vialID;
		}

		private string SetNewVialID(int position)
		{

			if (!IscusParameters.UseVialID) return "";

			return "";
		}

		private bool IndicateVialPresence(VialIndicator vialIndicator)
		{
			if(vialIndicator.Status == VialStatusEnum.NoVial) // If vial removed...
			{
				theIViewController.SetVialPresence(vialIndicator.VialNr, true);
				return false;
			}
			else if(vialIndicator.Status == VialStatusEnum.NotAvailable) // if vial denied
			{
				theIViewController.SetVialPresence(vialIndicator.VialNr, false);
			}
			else if(vialIndicator.Status == VialStatusEnum.Vial || vialIndicator.Status == VialStatusEnum.Ready || vialIndicator.Status == VialStatusEnum.Analysing) // if vial accepted!
			{
				theIViewController.SetVialPresence(vialIndicator.VialNr, false);
				return false;
			}
			return false;
		}

		/// <summary>
		/// The analyte button blinks with 500 when the controller reports any blocked analyte for
		/// the slot, and stops blinking (0) otherwise.
		/// </summary>
		private void CheckBlockedAnalytes(int vial)
		{
			if(this.theIViewController.GetBlockedAnalytesForVialPosition(vial).Length > 0)
				this.btnSelectAnalytes.Blink = 500;
			else
				this.btnSelectAnalytes.Blink = 0;
		}

		/// <summary>
		/// Slots 1 to 11 left-align both panels with the indicator. Slots 12 to 16 right-align them
		/// so they stay inside the vial panel; for slot 16, Right 704 minus panelTime's width of
		/// 272 gives Left 432. Any other number leaves the panels where they are.
		/// </summary>
		private void PlacePanels(int vial, VialIndicator vialIndicator)
		{
			switch (vial)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
					this.panelCatheterName.Left = vialIndicator.Left;
					this.panelTime.Left = vialIndicator.Left;
					break;
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
					this.panelCatheterName.Left = vialIndicator.Right - this.panelCatheterName.Width;
					this.panelTime.Left = vialIndicator.Right - this.panelTime.Width;
					break;
				default:
					return;
			}

		}

		/// <summary>
		/// f is true when the click moves the selection to another slot. The clicked slot always
		/// becomes selected, with panels and blink refreshed. An empty slot reports presence true
		/// to the controller, and a denied slot reports false. An occupied slot that was newly
		/// selected only loads its time, ID and blink; a second click on the already selected
		/// occupied slot reports presence false.
		/// </summary>
		private void vialIndicatorClick(int vial, VialIndicator vialIndicator, bool checkEditable)
		{
			bool f = !(theLastVial == vialIndicator);
			this.theLastVial = vialIndicator;
			FixLabel(vialIndicator, true);
			CheckBlockedAnalytes(vial);
			if (vialIndicator.Status == VialStatusEnum.NoVial)
			{
				theIViewController.SetVialPresence(vialIndicator.VialNr, true);
				vialIndicator.VialID = SetNewVialID(vialIndicator.VialNr);
				return;
			}
			else if (vialIndicator.Status == VialStatusEnum.NotAvailable) // if vial denied
			{
				theIViewController.SetVialPresence(vialIndicator.VialNr, false);
				return;
			}
			else if (vialIndicator.Status == VialStatusEnum.Vial || vialIndicator.Status == VialStatusEnum.Ready || vialIndicator.Status == VialStatusEnum.Analysing) // if vial accepted!
			{
				if (f)
				{
					this.SetSampleTimeCombo(this.theLastVial.VialDateTime);
					this.SetVialIDTextBox(this.theLastVial.VialID);
					this.CheckBlockedAnalytes(this.theLastVial.VialNr);
					return;
				}
				theIViewController.SetVialPresence(vialIndicator.VialNr, false);
			}

		}

		private void vialIndicator1_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(1, vialIndicator1, true);

		}

		private void vialIndicator2_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(2, vialIndicator2, true);
		}

		private void vialIndicator3_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(3, vialIndicator3, true);
		}

		/// <summary>
		/// When the minute is already a multiple of the granularity it subtracts a fixed five
		/// minutes and keeps the seconds (10:35:20 becomes 10:30:20). Otherwise it rounds down to
		/// the multiple and clears the seconds on the same date (10:37:20 becomes 10:35:00).
		/// </summary>
		private DateTime PreviousXMinuteItem(DateTime aDateTime, int minuteGranularity)
		{
			int min = aDateTime.Minute;
			if (min % minuteGranularity == 0) // Even ending...
				aDateTime = aDateTime.Subtract(new TimeSpan(0, 5, 0));
			else
			{
				int hours = aDateTime.Hour;
				min = (min / minuteGranularity) * minuteGranularity; // Round down to minute item! (ie 5 => 0)
				aDateTime = new DateTime(aDateTime.Year, aDateTime.Month, aDateTime.Day, hours, min, 0);
			}
			return aDateTime;
		}

		/// <summary>
		/// Runs for user picks and also for SetSampleTimeCombo and the arrow buttons. It restarts
		/// the countdown and stores the chosen time in the selected indicator and its status
		/// record.
		/// </summary>
		private void comboBoxSoundNewSampleTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ResetTimer();
			if ((comboBoxSoundNewSampleTime.SelectedIndex > -1) && (theLastVial != null))
			{
				theLastVial.VialDateTime = ((TimeItem)comboBoxSoundNewSampleTime.SelectedItem).theDateTime;
				VialStatus cs = FormStatusBar.GetUniqueInstance().FindVialStatus(theLastVial.VialNr);
				if (cs != null) cs.VialDateTime = theLastVial.VialDateTime;
			}
		}

        /// <summary>
        /// The stored time becomes the first entry the next time FillSampleTimeCombo runs.
        /// </summary>
        private void AcceptNewSampleTime()
        {
            if (this.comboBoxSoundNewSampleTime.SelectedIndex > -1)
                this.newSampleTime = ((TimeItem)this.comboBoxSoundNewSampleTime.SelectedItem).theDateTime;
        }

		private void AcceptNewVialID()
		{
			if (this.tbVialID.Visible)
				{
				}
		}
		/// <summary>
		/// Handles clicks on the panel and on the form. It re-applies the current combo choice to
		/// the selected vial and keeps it for the next refill.
		/// </summary>
		private void panelVials_Click(object sender, System.EventArgs e)
		{
			ResetTimer();
			comboBoxSoundNewSampleTime_SelectedIndexChanged(sender, e);
			AcceptNewSampleTime();
			if (this.tbVialID.Visible == true)
				AcceptNewVialID();
		}

		/// <summary>
		/// The list runs from the newest time at index 0 backwards, so a higher index is an earlier
		/// time; both callers keep the index within 0 to Count-1.
		/// </summary>
		private void UpDownNewSampleTime(bool up)
		{
			if(up)
				comboBoxSoundNewSampleTime.SelectedIndex++;
			else
				comboBoxSoundNewSampleTime.SelectedIndex--;
		}

		private void coloredButtonPrevious_Click(object sender, System.EventArgs e)
		{
			if (comboBoxSoundNewSampleTime.SelectedIndex > 0)
				UpDownNewSampleTime(false);
		}

		private void coloredButtonLater_Click(object sender, System.EventArgs e)
		{
			if (comboBoxSoundNewSampleTime.SelectedIndex < comboBoxSoundNewSampleTime.Items.Count-1)
				UpDownNewSampleTime(true);
		}

		private void comboBoxSoundNewSampleTime_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ResetTimer();
		}

		private void vialIndicator4_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(4, vialIndicator4, true);
		}

		private void vialIndicator5_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(5, vialIndicator5, true);
		}

		private void vialIndicator6_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(6, vialIndicator6, true);
		}

		private void vialIndicator7_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(7, vialIndicator7, true);
		}

		private void vialIndicator8_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(8, vialIndicator8, true);
		}

		private void vialIndicator9_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(9, vialIndicator9, true);
		}

		private void vialIndicator10_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(10, vialIndicator10, true);
		}

		private void vialIndicator11_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(11, vialIndicator11, true);
		}

		private void vialIndicator12_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(12, vialIndicator12, true);
		}

		private void vialIndicator13_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(13, vialIndicator13, true);
		}

		private void vialIndicator14_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(14, vialIndicator14, true);
		}

		private void vialIndicator15_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(15, vialIndicator15, true);
		}

		private void vialIndicator16_Click(object sender, System.EventArgs e)
		{
			vialIndicatorClick(16, vialIndicator16, true);
		}


		/// <summary>
		/// Draws both connector lines in black unless FixLabel has collapsed the top one.
		/// </summary>
		private void panelVials_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(lineStartY == lineEndY)
				return;
			e.Graphics.DrawLine(new Pen(Color.Black), this.lineStartX, this.lineStartY, this.lineEndX, this.lineEndY);
			e.Graphics.DrawLine(new Pen(Color.Black), this.lineStartX, this.bottomLineStartY, this.lineEndX, this.bottomLineEndY);
		}

		private void labelTime_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// This handler and the LostFocus handler both copy the box's text into the selected
		/// indicator and its status record.
		/// </summary>
		private void tbVialID_TextChanged(object sender, System.EventArgs e)
		{
			if (this.theLastVial != null)
			{
				this.theLastVial.VialID = this.tbVialID.Text;
				this.SetFormStatusVialID(this.theLastVial.VialNr, this.theLastVial.VialID);
			}
		}

		private void tbVialID_LostFocus(object sender, System.EventArgs e)
		{
			if (this.theLastVial != null)
			{
				this.theLastVial.VialID = this.tbVialID.Text;
				this.SetFormStatusVialID(this.theLastVial.VialNr, this.theLastVial.VialID);
			}
		}

		/// <summary>
		/// FixLabel reads this Position to decide whether the ID box is shown; slot numbers outside
		/// 1 to 16 are ignored.
		/// </summary>
		public void SetVialPatientPosition(int vial, int patientPosition)
		{
			VialIndicator vi = null;
			vi = this.FindIndicator(vial);
			if (vi == null) return;
			vi.Position = patientPosition;
		}

		#endregion UI stuff

		/// <summary>
		/// Lists the reagent slots 1 to 8 that are Calibrated, each labelled by the localized
		/// string "str" plus its analyte code and marked Blocked when the controller does not
		/// analyse it for this vial. The dialog edits that list. On OK every entry is written back
		/// to the controller. The blink is then refreshed and the dialog disposed, whatever the
		/// result.
		/// </summary>
		private void cbSelectAnalytes_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList blocked = new System.Collections.ArrayList();

			for (int i = 1; i < 9; i++)
			{
				ReagentVialStatus rv = FormStatusBar.GetUniqueInstance().GetReagentVial(i);
				if (rv != null)
				{
					if (rv.Status == ReagentStatus.Calibrated)
					{
						string tbm = this.theCommonGui.GetString("str" + rv.AnalyteCode);
						ReagentsSelected rs = new ReagentsSelected(rv.Position, true, rv.AnalyteCode, tbm);
						rs.Blocked = !theIViewController.GetAnalyseForAnalyte(this.theLastVial.VialNr, rs.AnalyteCode);
						blocked.Add(rs);
					}
				}
			}

			string ff = FormStatusBar.GetUniqueInstance().GetVialCatheterLocation(this.theLastVial.VialNr);

			string tr = "";
			// The header format receives the catheter location, an empty string and the vial
			// number.
			string vn = string.Format(this.theCommonGui.GetString("strFormSelectAnalytesHeader"), ff, tr, theLastVial.VialNr);

			FormSelectAnalytes freag = new FormSelectAnalytes(this, this.theLastVial.VialNr, ref blocked, vn, this.blockUrea);
			if (freag.ShowDialog() == DialogResult.OK)
			{
				foreach(ReagentsSelected rs in blocked)
				{
					this.theIViewController.SetAnalyseForAnalyte(this.theLastVial.VialNr, rs.AnalyteCode, !rs.Blocked);
				}
			}
			this.CheckBlockedAnalytes(this.theLastVial.VialNr);
			freag.Dispose();
		}
	}
}
