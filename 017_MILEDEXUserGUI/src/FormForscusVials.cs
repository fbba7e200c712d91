/*
 * Drives the vial-rack screen: a grid of 16 vial slots, a patient picker, and a detail panel for
 * the selected slot's sample time, vial ID and analyte choices. Setting the rack-out flag shows
 * the grid, and the first visible timer tick after that rebuilds the sample-time list and locks
 * time edits. SetVial reports per-slot changes, and taps on slots change the selection. Both write
 * each slot's state into its indicator and into the shared vial status store reached through the
 * owning FormInitial. Sample times, IDs and analyte choices go to the view controller as they
 * change, or for all slots on close. A one-second timer closes the screen after 120 seconds
 * without activity, and closing hands control back to the graphs screen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using MILEDEX.Common;
using MILEDEX.WinCEControls;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.Data;
using MILEDEX.SeriesBase;
using MILEDEX.OSAccess;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.UserGUI
{
	/// <summary>
	/// Keeps its per-slot state in the sixteen indicators, which mirror the status store entries of
	/// the same number; theLastVial marks the slot the detail panel edits.
	/// </summary>
	public class FormForscusVials : System.Windows.Forms.Form
	{
		/// <summary>
		/// Seconds without a reset of timerTime after which vialTimer_Tick closes the screen
		/// through the Close handler, storing all vial data as a normal close does.
		/// </summary>
		private const int CLOSE_AFTER_INACTIVITY_TIME_IN_SECONDS = 120;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonClose;
		private System.Windows.Forms.ImageList imageList1;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator1;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator2;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator3;
		private MILEDEX.WinCEControls.VialIndicator vialIndicator4;
		private FormInitial formInitial;
		/// <summary>
		/// Ticks once a second on the UI thread, so its handler can touch controls directly; it
		/// runs the deferred after-eject setup and the inactivity check.
		/// </summary>
		private System.Windows.Forms.Timer vialTimer = new System.Windows.Forms.Timer();
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelEjection;
		/// <summary>
		/// Start of the current inactivity window; ResetTimer moves it to now, and any tick more
		/// than 120 seconds after it closes the screen.
		/// </summary>
		private DateTime timerTime = DateTime.Now;
		private System.Windows.Forms.Panel panelVials;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonCancel;
		/// <summary>
		/// One flag per slot, indexed by vial number minus one; true disables the time combo and
		/// the earlier/later buttons for that slot. The after-eject setup sets every flag, and
		/// SetVial clears a slot's flag only when a vial is inserted there whose position is not
		/// 999.
		/// </summary>
		private bool[] blockVialTimeChange = new bool[FormPatient.NR_OF_VIALS];
		private MILEDEX.WinCEControls.ColoredButton coloredButtonLater;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonPrevious;
		private VialIndicator vialIndicator8;
		private VialIndicator vialIndicator7;
		private VialIndicator vialIndicator6;
		private VialIndicator vialIndicator5;
		private VialIndicator vialIndicator12;
		private VialIndicator vialIndicator11;
		private VialIndicator vialIndicator10;
		private VialIndicator vialIndicator9;
		private VialIndicator vialIndicator16;
		private VialIndicator vialIndicator15;
		private VialIndicator vialIndicator14;
		private VialIndicator vialIndicator13;

		// By this vial display the time text
		private TransparentPanel panelTime;
		public bool AllowControls
		{
			get
			{
				return _allowControls;
			}
			set
			{
				_allowControls = value;
			}
		}

		public bool AllowControlsOnly
		{
			get
			{
				return _allowControlsOnly;
			}
			set
			{
				_allowControlsOnly = value;
			}
		}

		/// <summary>
		/// Slot whose details the time panel shows and edits; while it is null, time and ID edits
		/// are not applied to any slot.
		/// </summary>
		private VialIndicator theLastVial = null;
		internal SIPTextBox tbVialID;
		private TransparentLabel labelVialID;
		private TransparentLabel transparentLabel17;
		private TransparentLabel transparentLabel19;
        private TransparentPanel transparentPanel1;
		private TransparentLabel transparentLabel20;
		private TransparentPanel pnlSelectedVial;
		private TransparentLabel lblVial1;
		private TransparentLabel lblVial2;
		private TransparentLabel lblVial3;
		private TransparentLabel lblVial4;
		private TransparentLabel lblVial5;
		private TransparentLabel lblVial6;
		private TransparentLabel lblVial7;
		private TransparentLabel lblVial9;
		private TransparentLabel lblVial10;
		private TransparentLabel lblVial11;
		private TransparentLabel lblVial12;
		private TransparentLabel lblVial13;
		private TransparentLabel lblVial14;
		private TransparentLabel lblVial15;
		private TransparentLabel lblVial16;
		private TransparentLabel lblVial8;
		private SIPTextBox labelCatheterName;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn comboBoxSoundNewSampleTime;
		private TransparentPanel pnlReagentIndicators;
		private ReagentVialStatus reagentVialStatus6;
		private ReagentVialStatus reagentVialStatus5;
		private ReagentVialStatus reagentVialStatus3;
		private ReagentVialStatus reagentVialStatus4;
		private ReagentVialStatus reagentVialStatus2;
		private ReagentVialStatus reagentVialStatus1;
		private TransparentLabel transparentLabel1;
		private MILEDEX.WinCEControls.ComboboxOwnerDrawn cboxPatients;
		/// <summary>
		/// Patient position last passed to DoShow; FillSampleTimeCombo collects times only from
		/// slots at this position or at 999.
		/// </summary>
		private int thePatientPosition;
		/// <summary>
		/// Index of the last patient switch that went through; used to undo a selection that
		/// cboxPatients_SelectedIndexChanged refuses.
		/// </summary>
		private int LastSelectedIndex;
		private Label lblControlLevel;


		private bool _allowControls;
		private PictureBox pictureBox1;
		private PictureBox pBoxVialType;
		private bool _allowControlsOnly;
		/// <summary>
		/// Set when the rack comes out and cleared by the first tick that finds the form visible,
		/// so the after-eject setup runs once for each time the flag is set.
		/// </summary>
		private bool needToDoStuff;

		public FormForscusVials(FormInitial f)
		{
			//
			// Required for Windows Form Designer support
			//	
			InitializeComponent();
			// Kept for the form's whole life; almost every method reaches the status store, the
			// view controller and the other screens through it.
			formInitial = f;
			// The reagent tiles name their analytes by reagent type, as the status bar's tiles do.
			foreach (Control c in pnlReagentIndicators.Controls)
				f.formStatus.SetReagentVialType((ReagentVialStatus)c, ((ReagentVialStatus)c).ReagentType);
			// Interval in milliseconds; the timer is only started later, by ResetTimer.
			vialTimer.Interval = 1000;
			vialTimer.Tick += new EventHandler(vialTimer_Tick);
			// Starts in the rack-in layout: ejection label and Cancel shown, vial grid hidden,
			// timer not running.
			VialRackIsOut = false;
			panelVials.Click+=new EventHandler(panelVials_Click);
			panelTime.Click+=new EventHandler(panelTime_Click);
			// The designer also wires the form's Click to panelVials_Click, so a click on the form
			// runs both handlers.
			this.Click += new EventHandler(panelTime_Click);
			
			comboBoxSoundNewSampleTime.MouseMove+=new MouseEventHandler(comboBoxSoundNewSampleTime_MouseMove);
			// PN: Resize for tablet
			this.Width = 786;
			this.Height = 517;
		}

		/// <summary>
		/// Only ever removes the vial ID box's input panel; passing true leaves whatever panel it
		/// already has.
		/// </summary>
		public void UseSIP(bool useSIP)
		{
			if (!useSIP)
				this.tbVialID.theInputPanel = null;
		}

		bool _vialRackIsOut;
		/// <summary>
		/// Switches between the rack-in layout (ejection label and Cancel) and the rack-out layout
		/// (vial grid, patient picker and Close), focusing whichever button is shown.
		/// </summary>
		public bool VialRackIsOut
		{
			get
			{
				return _vialRackIsOut;
			}
			set
			{
				_vialRackIsOut = value;
				panelVials.Visible = value;
				transparentLabelEjection.Visible = !value;
				cboxPatients.Visible = value;
				coloredButtonCancel.Visible = !value;
				// GX 10/01/07 CER329 - Error in user guidance.
				// Valid only for uniVet
				if (coloredButtonCancel.Visible == true)
				{
					coloredButtonCancel.Focus();
				}
				coloredButtonClose.Visible = value;
				// GX 10/01/07 CER329 - Error in user guidance.
				// Valid only for uniVet
				if (coloredButtonClose.Visible == true)
				{
					coloredButtonClose.Focus();
				}
				if (value) // Forsche nach die Werte einmal nachdem die Tür offen ist
				{
					// The list rebuild is left to the next visible timer tick; ResetTimer starts
					// that timer and opens a fresh 120-second window.
					needToDoStuff = true;
					ResetTimer();
				}
			}
		}


		/// <summary>
		/// Maps a 1-based vial number to its indicator; any number outside 1 to 16 yields null,
		/// which SetVial and SetVialPatientPosition treat as a no-op and the setup methods as an
		/// error.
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
				case 5:
					return vialIndicator5;
				case 6:
					return vialIndicator6;
				case 7:
					return vialIndicator7;
				case 8:
					return vialIndicator8;
				case 9:
					return vialIndicator9;
				case 10:
					return vialIndicator10;
				case 11:
					return vialIndicator11;
				case 12:
					return vialIndicator12;
				case 13:
					return vialIndicator13;
				case 14:
					return vialIndicator14;
				case 15:
					return vialIndicator15;
				case 16:
					return vialIndicator16;
				default:
					return null;
			}
		}

		public bool	formIsActive = false;
				
		/// <summary>
		/// Shows the screen with patient position 0 rather than a chosen patient.
		/// </summary>
		public void DoShow()
		{
			this.DoShow(0);
		}

		/// <summary>
		/// Converts the 1-based patient position to the combo's 0-based index, e.g. position 3
		/// selects index 2.
		/// </summary>
		internal void SelectPatient(int patientPosition)
		{
			this.cboxPatients.SelectedIndex = patientPosition - 1;
		}
		/// <summary>
		/// Reloads every slot for the newly chosen patient before showing it: indicator states from
		/// the status store, then catheter names, then a warning when a cassette code is in use but
		/// empty, and finally DoShow, which fills in the times.
		/// </summary>
		private void PrepareAfterPatientSwitch(int patientPosition)
		{
			Cursor.Current = Cursors.WaitCursor;
			SetupVialsFromStatus(patientPosition);
			for (int i = 0; i < FormPatient.NR_OF_VIALS; i++)
			{
				SetCatheter(i + 1, formInitial.formStatus.GetVialCatheterLocation(i + 1));
			}	
			Cursor.Current = Cursors.Default;

			if (formInitial.formCassetteCode.UseCassetteCode == true)
			{
				if (formInitial.formCassetteCode.CassetteCode == "")
				{
					FormYesNo.ShowDialog(formInitial.LocRM.GetString("strReagentCassetteIsMissing"));
				}
			}

			this.SetHeader(formInitial.formPatient.GetPatientID(),
				formInitial.formPatient.GetPatientFirstName(),
				formInitial.formPatient.GetPatientLastName(),
				formInitial.formPatient.GetCurrentPatientPosition());
			this.UseSIP(IscusParameters.UseSIP);
			this.DoShow(patientPosition);
		}

		/// <summary>
		/// Stores the position, clears the selection, and refreshes each slot's vial type. For
		/// slots of this patient or at 999 that are not batch vials it also refreshes the sample
		/// time: an empty slot gets the rack's eject request time, copied back into the status
		/// store, and an occupied one takes its stored time.
		/// </summary>
		public void DoShow(int position)
		{
			this.thePatientPosition = position;

			theLastVial = null;
			for (int i = 0; i < FormPatient.NR_OF_VIALS; i++)
			{
				MILEDEX.WinCEControls.VialIndicator viali = FindIndicator(i + 1);
				if (viali != null)
				{
                    // The image for some types of microvials
                    switch (IscusParameters.MicrovialType)
                    {
                        case "MicroVial":
                            viali.MicroVialType = VialTypeEnum.vtMicrovial;
                            break;
                        case "ETH":
                            viali.MicroVialType = VialTypeEnum.vtPreclinicalVials_ETH;
                            break;
                        case "Chromacol":
                            viali.MicroVialType = VialTypeEnum.vtPreclinicalVials_Chromacol;
                            break;
                        default: 
                           break;
                    }

                    MILEDEX.WinCEControls.VialStatus vs = formInitial.formStatus.FindVialStatus(i + 1);
					// Position 999 is accepted for every patient, as it is elsewhere in this form.
					if (vs.Position == position || vs.Position == 999)
					{
						if (!vs.BatchVial)
						{
							if (vs.Status == MILEDEX.WinCEControls.VialStatusEnum.NoVial)
							{
								// An empty slot has no sample time of its own, so it defaults to
								// the eject request and the store is kept in step.
								viali.VialDateTime = formInitial.theIViewController.GetVialRackEjectRequestTime();
								vs.VialDateTime = viali.VialDateTime;
							}
							else
							{
								viali.VialDateTime = vs.VialDateTime;
							}
						}
					}
				}
			}
			// PN: Some version have the left icon that we set depending on the MicroVialType parameter
			if (this.imageList1.Images.Count > 11)
            {
                // The ETH and Chromacol icons are taken from indices 12 and 11 of the image list;
                // MicroVial clears the icon and other values leave the current one.
                switch (IscusParameters.MicrovialType)
                {
                    case "MicroVial":
                        Image image0 = null;
                        this.pBoxVialType.Image = image0;
                        break;
                    case "ETH":
                        Image image2 = imageList1.Images[12];
                        this.pBoxVialType.Image = image2;
                        break;
                    case "Chromacol":
                        Image image3 = imageList1.Images[11];
                        this.pBoxVialType.Image = image3;
                        break;
                    default:
                        break;
                }
            }
			// The status screen is disabled while this one is shown. The detail panel is hidden
			// before Show, and afterwards every indicator is locked against editing.
			formIsActive=true;
			formInitial.FormStatusEnable(false);
			FixLabel(null, false);
			this.Show();
			foreach (System.Windows.Forms.Control ib in panelVials.Controls)
			{
				if (ib is MILEDEX.WinCEControls.VialIndicator)
				{
					MILEDEX.WinCEControls.VialIndicator vi = (MILEDEX.WinCEControls.VialIndicator)ib;
					vi.Editable = false;
				}
			}
			// The vial ID box follows the parameter here, but FixLabel hides it again for any
			// selected slot at position 0 or 999.
			tbVialID.Visible = IscusParameters.UseVialID;
		}
		/// <summary>
		/// Restarts the 120-second inactivity window and makes sure the timer is running; called on
		/// most user interactions and when the rack comes out.
		/// </summary>
		public void ResetTimer()
		{
			timerTime = System.DateTime.Now;
			vialTimer.Enabled = true;
		}

		private bool IsAnyVialPresent()
		{
			for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
			{
				if (formInitial.formStatus.GetVialStatus(i) != MILEDEX.WinCEControls.VialStatusEnum.NoVial)
				{
					return false;
				}
			}
			return true;
		}

		public void SetVialIDTextBox(string aVialID)
		{
			this.tbVialID.Text = aVialID;
		}
		/// <summary>
		/// Selects the list item whose time matches aTime to the minute, found through
		/// TimeItem.Equals; a time not in the list gives index -1 and clears the selection. When
		/// the match is already selected and the vial is new, only a repaint is requested.
		/// </summary>
		public void SetSampleTimeCombo(DateTime aTime, bool newVial)
		{
			int indx = -1;
			TimeItem ti = new TimeItem(aTime);
			indx = comboBoxSoundNewSampleTime.Items.IndexOf(ti);
			if (indx != comboBoxSoundNewSampleTime.SelectedIndex)
			{
				comboBoxSoundNewSampleTime.SelectedIndex = indx;
			}
			else if (newVial) // Der gleiche index, aber ein neue datum, dann die Anzeige aktuell halten.
			{
				comboBoxSoundNewSampleTime.Invalidate();
			}
		}

		/// <summary>
		/// Overload for callers that do not report analysis progress.
		/// </summary>
		public MILEDEX.WinCEControls.VialStatusEnum SetVial(int vial, bool isEmpty, bool setStatus)
		{
			return this.SetVial(vial, isEmpty, setStatus, AnalysingVial.DontCare);
		}

		/// <summary>
		/// Updates one slot after the rack reports a change and returns the state the slot ended
		/// in. It returns NotAvailable without change when the rack is in, the form is hidden or
		/// the number is outside 1 to 16. Analysis progress overrides everything else and changes
		/// only the indicator. setStatus marks a real insertion or removal: it selects the slot and
		/// writes the result to the status store, and only then does a new vial get the eject time,
		/// a derived ID and analyte choices.
		/// </summary>
		internal MILEDEX.WinCEControls.VialStatusEnum SetVial(int vial, bool isEmpty, bool setStatus, AnalysingVial analysingVial)
		{
			MILEDEX.WinCEControls.VialStatusEnum retVal = MILEDEX.WinCEControls.VialStatusEnum.NotAvailable;
			if (!VialRackIsOut)
			{
				return retVal;
			}
			else
			{
				// Any slot change while the vial grid is showing counts as activity and restarts
				// the inactivity window.
				if (!transparentLabelEjection.Visible && this.Visible == true)
				{
					ResetTimer();
				} 
			}
			if (!this.Visible)
			{
				return retVal;
			}
			MILEDEX.WinCEControls.VialIndicator viali = FindIndicator(vial);
			if (viali == null)
			{
				return retVal;
			}
			
			// GX 010905 08-31-2005
			if (setStatus) theLastVial = viali;

			// GX 08-10-2005 10:33 Put the states into the vial indicators

			// GX 08-23-2005 13:20 Fix requirement 9.9.2
			if (analysingVial == AnalysingVial.IsReady)
			{
				// Ready and Analysing are set on the indicator only; the status store is left as
				// it is.
				viali.Status = VialStatusEnum.Ready;
				return viali.Status;
			}
			else if (analysingVial == AnalysingVial.IsAnalying)
			{
				viali.Status = VialStatusEnum.Analysing;
				return viali.Status;
			}

			if (isEmpty)
			{
				// Removal clears the batch flag, shows the slot empty with the eject time and
				// hides the detail panel; with setStatus the store gets the same state and time
				// and the slot becomes read-only.
				viali.BatchVial = false;
				viali.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
				viali.VialDateTime = formInitial.theIViewController.GetVialRackEjectRequestTime();
				FixLabel(viali, false);
				if (setStatus)
				{
					formInitial.formStatus.SetVialStatus(vial, MILEDEX.WinCEControls.VialStatusEnum.NoVial);
					// GX 010905 CER374 08-31-2005
					formInitial.formStatus.FindVialStatus(vial).VialDateTime = formInitial.theIViewController.GetVialRackEjectRequestTime();
					viali.Editable = false;
				}
				this.Focus(); // GX 033005 POC
				return VialStatusEnum.NoVial;
			}

			// Tells the controller whether this slot may be used, from the availability
			// SetupVialsFromStatus gave it for the current patient.
			formInitial.theIViewController.SetVialPositionBlocked(viali.VialNr,!viali.IsAvailable);
			if (viali.IsAvailable)
			{
				// GX 09-02-2005 12:14:43 reload from the background thread
				bool[] analyzedVials = formInitial.theIViewController.AnalyzedVials(true);

				// A vial that is already analysed shows Ready only on a refresh without setStatus;
				// an insertion goes through the new-vial path below.
				if (analyzedVials[vial-1]&&!setStatus)
				{
					viali.Status = VialStatusEnum.Ready;
					if (setStatus) formInitial.formStatus.SetVialStatus(vial, MILEDEX.WinCEControls.VialStatusEnum.Ready);
					retVal = VialStatusEnum.Ready;
				}
				else
				{
					retVal = MILEDEX.WinCEControls.VialStatusEnum.Vial;
					viali.Status = MILEDEX.WinCEControls.VialStatusEnum.Vial;
					if (setStatus)
					{
						formInitial.formStatus.SetVialStatus(vial, MILEDEX.WinCEControls.VialStatusEnum.Vial);
						viali.Editable = true;
						// GX 010905 CER374 08-31-2005
						viali.VialDateTime = formInitial.theIViewController.GetVialRackEjectRequestTime();
						// The time and ID are set before SetReagentVialStatus, which may turn the
						// slot Ready when no analyte is chosen; the check right after returns
						// Ready in that case.
						SetSampleTimeCombo(viali.VialDateTime, true);
						viali.VialID = SetNewVialID(viali.VialNr);
						// Time edits are opened for this slot unless it sits at 999.
						blockVialTimeChange[vial-1] = (viali.Position == 999);
						FixLabel(viali, true);
						SetVialIDTextBox(viali.VialID);
						SetReagentVialStatus(viali, true);
						if (viali.Status.Equals(VialStatusEnum.Ready))
						{
							retVal = VialStatusEnum.Ready;
						}
						if (tbVialID.Visible && IscusParameters.FocusOnVialIDWhenVialInserted)
							tbVialID.Focus();
					}
				}
			}
			else
			{
				// The slot is not available to this patient, so it is shown and stored as
				// NotAvailable and a question sound is played.
				retVal = VialStatusEnum.NotAvailable;
				viali.Status = VialStatusEnum.NotAvailable;
				if (setStatus) formInitial.formStatus.SetVialStatus(vial, VialStatusEnum.NotAvailable);
				MILEDEX.WinCEControls.Sound.PlayQuestion();
			}
			return retVal;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		// Windows CE brings a form it shows to the front, Mono leaves it where it stood: bring it up once shown.
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			if (value)
				BringToFront();
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Creates and lays out all controls from resources. The image list gets 13 images, which
		/// the indicators share and DoShow reads by index. The indicators carry VialNr 1 to 16,
		/// each with its own click handler. Cancel and Close both use coloredButtonClose_Click, and
		/// the form's Click goes to panelVials_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForscusVials));
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.panelVials = new System.Windows.Forms.Panel();
			this.pBoxVialType = new System.Windows.Forms.PictureBox();
			this.transparentLabelEjection = new MILEDEX.WinCEControls.TransparentLabel();
			this.cboxPatients = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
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
			this.vialIndicator4 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator3 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator2 = new MILEDEX.WinCEControls.VialIndicator();
			this.vialIndicator1 = new MILEDEX.WinCEControls.VialIndicator();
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
			this.pnlSelectedVial = new MILEDEX.WinCEControls.TransparentPanel();
			this.panelTime = new MILEDEX.WinCEControls.TransparentPanel();
			this.lblControlLevel = new System.Windows.Forms.Label();
			this.pnlReagentIndicators = new MILEDEX.WinCEControls.TransparentPanel();
			this.reagentVialStatus6 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus5 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus3 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus4 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus2 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.reagentVialStatus1 = new MILEDEX.WinCEControls.ReagentVialStatus();
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.comboBoxSoundNewSampleTime = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.coloredButtonLater = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonPrevious = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
			this.labelCatheterName = new MILEDEX.WinCEControls.SIPTextBox();
			this.transparentLabel20 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel19 = new MILEDEX.WinCEControls.TransparentLabel();
			this.labelVialID = new MILEDEX.WinCEControls.TransparentLabel();
			this.tbVialID = new MILEDEX.WinCEControls.SIPTextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.transparentLabel17 = new MILEDEX.WinCEControls.TransparentLabel();
			this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonClose = new MILEDEX.WinCEControls.ColoredButton();
			this.panelVials.SuspendLayout();
			this.panelTime.SuspendLayout();
			this.pnlReagentIndicators.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			resources.ApplyResources(this.imageList1, "imageList1");
			this.imageList1.Images.Clear();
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
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
			// 
			// panelVials
			// 
			resources.ApplyResources(this.panelVials, "panelVials");
			this.panelVials.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.panelVials.Controls.Add(this.pBoxVialType);
			this.panelVials.Controls.Add(this.transparentLabelEjection);
			this.panelVials.Controls.Add(this.cboxPatients);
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
			this.panelVials.Controls.Add(this.pnlSelectedVial);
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
			this.panelVials.Controls.Add(this.panelTime);
			this.panelVials.Name = "panelVials";
			// 
			// pBoxVialType
			// 
			resources.ApplyResources(this.pBoxVialType, "pBoxVialType");
			this.pBoxVialType.Name = "pBoxVialType";
			// 
			// transparentLabelEjection
			// 
			resources.ApplyResources(this.transparentLabelEjection, "transparentLabelEjection");
			this.transparentLabelEjection.AutoSize = false;
			this.transparentLabelEjection.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.transparentLabelEjection.Blink = 0;
			this.transparentLabelEjection.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabelEjection.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelEjection.Framed = false;
			this.transparentLabelEjection.Name = "transparentLabelEjection";
			this.transparentLabelEjection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelEjection.Transparent = false;
			// 
			// cboxPatients
			// 
			resources.ApplyResources(this.cboxPatients, "cboxPatients");
			this.cboxPatients.AutoSize = false;
			this.cboxPatients.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cboxPatients.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
			this.cboxPatients.MaxShownItems = 8;
			this.cboxPatients.Name = "cboxPatients";
			this.cboxPatients.SelectedIndex = -1;
			this.cboxPatients.ShowingItems = false;
			this.cboxPatients.Silent = true;
			this.cboxPatients.SelectedIndexChanged += new System.EventHandler(this.cboxPatients_SelectedIndexChanged);
			// 
			// vialIndicator16
			// 
			resources.ApplyResources(this.vialIndicator16, "vialIndicator16");
			this.vialIndicator16.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator16.BatchVial = false;
			this.vialIndicator16.Dimmed = false;
			this.vialIndicator16.Editable = false;
			this.vialIndicator16.Framed = true;
			this.vialIndicator16.imageList = this.imageList1;
			this.vialIndicator16.IsAvailable = true;
			this.vialIndicator16.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator16.Name = "vialIndicator16";
			this.vialIndicator16.PatientColor = System.Drawing.Color.White;
			this.vialIndicator16.Position = 0;
			this.vialIndicator16.Silent = false;
			this.vialIndicator16.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator16.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator16.VialID = "";
			this.vialIndicator16.VialNr = 16;
			this.vialIndicator16.MyClick += new System.EventHandler(this.vialIndicator16_Click);
			// 
			// vialIndicator15
			// 
			resources.ApplyResources(this.vialIndicator15, "vialIndicator15");
			this.vialIndicator15.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator15.BatchVial = false;
			this.vialIndicator15.Dimmed = false;
			this.vialIndicator15.Editable = false;
			this.vialIndicator15.Framed = true;
			this.vialIndicator15.imageList = this.imageList1;
			this.vialIndicator15.IsAvailable = false;
			this.vialIndicator15.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator15.Name = "vialIndicator15";
			this.vialIndicator15.PatientColor = System.Drawing.Color.White;
			this.vialIndicator15.Position = 0;
			this.vialIndicator15.Silent = false;
			this.vialIndicator15.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator15.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator15.VialID = "";
			this.vialIndicator15.VialNr = 15;
			this.vialIndicator15.MyClick += new System.EventHandler(this.vialIndicator15_Click);
			// 
			// vialIndicator14
			// 
			resources.ApplyResources(this.vialIndicator14, "vialIndicator14");
			this.vialIndicator14.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator14.BatchVial = false;
			this.vialIndicator14.Dimmed = false;
			this.vialIndicator14.Editable = false;
			this.vialIndicator14.Framed = true;
			this.vialIndicator14.imageList = this.imageList1;
			this.vialIndicator14.IsAvailable = false;
			this.vialIndicator14.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator14.Name = "vialIndicator14";
			this.vialIndicator14.PatientColor = System.Drawing.Color.White;
			this.vialIndicator14.Position = 0;
			this.vialIndicator14.Silent = false;
			this.vialIndicator14.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator14.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator14.VialID = "";
			this.vialIndicator14.VialNr = 14;
			this.vialIndicator14.MyClick += new System.EventHandler(this.vialIndicator14_Click);
			// 
			// vialIndicator13
			// 
			resources.ApplyResources(this.vialIndicator13, "vialIndicator13");
			this.vialIndicator13.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator13.BatchVial = false;
			this.vialIndicator13.Dimmed = false;
			this.vialIndicator13.Editable = false;
			this.vialIndicator13.Framed = true;
			this.vialIndicator13.imageList = this.imageList1;
			this.vialIndicator13.IsAvailable = false;
			this.vialIndicator13.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator13.Name = "vialIndicator13";
			this.vialIndicator13.PatientColor = System.Drawing.Color.White;
			this.vialIndicator13.Position = 0;
			this.vialIndicator13.Silent = false;
			this.vialIndicator13.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator13.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator13.VialID = "";
			this.vialIndicator13.VialNr = 13;
			this.vialIndicator13.MyClick += new System.EventHandler(this.vialIndicator13_Click);
			// 
			// vialIndicator12
			// 
			resources.ApplyResources(this.vialIndicator12, "vialIndicator12");
			this.vialIndicator12.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator12.BatchVial = false;
			this.vialIndicator12.Dimmed = false;
			this.vialIndicator12.Editable = false;
			this.vialIndicator12.Framed = true;
			this.vialIndicator12.imageList = this.imageList1;
			this.vialIndicator12.IsAvailable = true;
			this.vialIndicator12.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator12.Name = "vialIndicator12";
			this.vialIndicator12.PatientColor = System.Drawing.Color.White;
			this.vialIndicator12.Position = 0;
			this.vialIndicator12.Silent = false;
			this.vialIndicator12.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator12.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator12.VialID = "";
			this.vialIndicator12.VialNr = 12;
			this.vialIndicator12.MyClick += new System.EventHandler(this.vialIndicator12_Click);
			// 
			// vialIndicator11
			// 
			resources.ApplyResources(this.vialIndicator11, "vialIndicator11");
			this.vialIndicator11.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator11.BatchVial = false;
			this.vialIndicator11.Dimmed = false;
			this.vialIndicator11.Editable = false;
			this.vialIndicator11.Framed = true;
			this.vialIndicator11.imageList = this.imageList1;
			this.vialIndicator11.IsAvailable = false;
			this.vialIndicator11.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator11.Name = "vialIndicator11";
			this.vialIndicator11.PatientColor = System.Drawing.Color.White;
			this.vialIndicator11.Position = 0;
			this.vialIndicator11.Silent = false;
			this.vialIndicator11.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator11.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator11.VialID = "";
			this.vialIndicator11.VialNr = 11;
			this.vialIndicator11.MyClick += new System.EventHandler(this.vialIndicator11_Click);
			// 
			// vialIndicator10
			// 
			resources.ApplyResources(this.vialIndicator10, "vialIndicator10");
			this.vialIndicator10.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator10.BatchVial = false;
			this.vialIndicator10.Dimmed = false;
			this.vialIndicator10.Editable = false;
			this.vialIndicator10.Framed = true;
			this.vialIndicator10.imageList = this.imageList1;
			this.vialIndicator10.IsAvailable = false;
			this.vialIndicator10.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator10.Name = "vialIndicator10";
			this.vialIndicator10.PatientColor = System.Drawing.Color.White;
			this.vialIndicator10.Position = 0;
			this.vialIndicator10.Silent = false;
			this.vialIndicator10.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator10.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator10.VialID = "";
			this.vialIndicator10.VialNr = 10;
			this.vialIndicator10.MyClick += new System.EventHandler(this.vialIndicator10_Click);
			// 
			// vialIndicator9
			// 
			resources.ApplyResources(this.vialIndicator9, "vialIndicator9");
			this.vialIndicator9.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator9.BatchVial = false;
			this.vialIndicator9.Dimmed = false;
			this.vialIndicator9.Editable = false;
			this.vialIndicator9.Framed = true;
			this.vialIndicator9.imageList = this.imageList1;
			this.vialIndicator9.IsAvailable = false;
			this.vialIndicator9.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator9.Name = "vialIndicator9";
			this.vialIndicator9.PatientColor = System.Drawing.Color.White;
			this.vialIndicator9.Position = 0;
			this.vialIndicator9.Silent = false;
			this.vialIndicator9.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator9.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator9.VialID = "";
			this.vialIndicator9.VialNr = 9;
			this.vialIndicator9.MyClick += new System.EventHandler(this.vialIndicator9_Click);
			// 
			// vialIndicator8
			// 
			resources.ApplyResources(this.vialIndicator8, "vialIndicator8");
			this.vialIndicator8.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator8.BatchVial = false;
			this.vialIndicator8.Dimmed = false;
			this.vialIndicator8.Editable = false;
			this.vialIndicator8.Framed = true;
			this.vialIndicator8.imageList = this.imageList1;
			this.vialIndicator8.IsAvailable = true;
			this.vialIndicator8.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator8.Name = "vialIndicator8";
			this.vialIndicator8.PatientColor = System.Drawing.Color.White;
			this.vialIndicator8.Position = 0;
			this.vialIndicator8.Silent = false;
			this.vialIndicator8.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator8.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator8.VialID = "";
			this.vialIndicator8.VialNr = 8;
			this.vialIndicator8.MyClick += new System.EventHandler(this.vialIndicator8_Click);
			// 
			// vialIndicator7
			// 
			resources.ApplyResources(this.vialIndicator7, "vialIndicator7");
			this.vialIndicator7.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator7.BatchVial = false;
			this.vialIndicator7.Dimmed = false;
			this.vialIndicator7.Editable = false;
			this.vialIndicator7.Framed = true;
			this.vialIndicator7.imageList = this.imageList1;
			this.vialIndicator7.IsAvailable = false;
			this.vialIndicator7.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator7.Name = "vialIndicator7";
			this.vialIndicator7.PatientColor = System.Drawing.Color.White;
			this.vialIndicator7.Position = 0;
			this.vialIndicator7.Silent = false;
			this.vialIndicator7.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator7.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator7.VialID = "";
			this.vialIndicator7.VialNr = 7;
			this.vialIndicator7.MyClick += new System.EventHandler(this.vialIndicator7_Click);
			// 
			// vialIndicator6
			// 
			resources.ApplyResources(this.vialIndicator6, "vialIndicator6");
			this.vialIndicator6.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator6.BatchVial = false;
			this.vialIndicator6.Dimmed = false;
			this.vialIndicator6.Editable = false;
			this.vialIndicator6.Framed = true;
			this.vialIndicator6.imageList = this.imageList1;
			this.vialIndicator6.IsAvailable = false;
			this.vialIndicator6.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator6.Name = "vialIndicator6";
			this.vialIndicator6.PatientColor = System.Drawing.Color.White;
			this.vialIndicator6.Position = 0;
			this.vialIndicator6.Silent = false;
			this.vialIndicator6.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator6.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator6.VialID = "";
			this.vialIndicator6.VialNr = 6;
			this.vialIndicator6.MyClick += new System.EventHandler(this.vialIndicator6_Click);
			// 
			// vialIndicator5
			// 
			resources.ApplyResources(this.vialIndicator5, "vialIndicator5");
			this.vialIndicator5.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator5.BatchVial = false;
			this.vialIndicator5.Dimmed = false;
			this.vialIndicator5.Editable = false;
			this.vialIndicator5.Framed = true;
			this.vialIndicator5.imageList = this.imageList1;
			this.vialIndicator5.IsAvailable = false;
			this.vialIndicator5.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator5.Name = "vialIndicator5";
			this.vialIndicator5.PatientColor = System.Drawing.Color.White;
			this.vialIndicator5.Position = 0;
			this.vialIndicator5.Silent = false;
			this.vialIndicator5.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator5.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator5.VialID = "";
			this.vialIndicator5.VialNr = 5;
			this.vialIndicator5.MyClick += new System.EventHandler(this.vialIndicator5_Click);
			// 
			// vialIndicator4
			// 
			resources.ApplyResources(this.vialIndicator4, "vialIndicator4");
			this.vialIndicator4.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator4.BatchVial = false;
			this.vialIndicator4.Dimmed = false;
			this.vialIndicator4.Editable = false;
			this.vialIndicator4.Framed = true;
			this.vialIndicator4.imageList = this.imageList1;
			this.vialIndicator4.IsAvailable = true;
			this.vialIndicator4.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator4.Name = "vialIndicator4";
			this.vialIndicator4.PatientColor = System.Drawing.Color.White;
			this.vialIndicator4.Position = 0;
			this.vialIndicator4.Silent = false;
			this.vialIndicator4.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator4.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator4.VialID = "";
			this.vialIndicator4.VialNr = 4;
			this.vialIndicator4.MyClick += new System.EventHandler(this.vialIndicator4_Click);
			// 
			// vialIndicator3
			// 
			resources.ApplyResources(this.vialIndicator3, "vialIndicator3");
			this.vialIndicator3.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator3.BatchVial = false;
			this.vialIndicator3.Dimmed = false;
			this.vialIndicator3.Editable = false;
			this.vialIndicator3.Framed = true;
			this.vialIndicator3.imageList = this.imageList1;
			this.vialIndicator3.IsAvailable = false;
			this.vialIndicator3.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator3.Name = "vialIndicator3";
			this.vialIndicator3.PatientColor = System.Drawing.Color.White;
			this.vialIndicator3.Position = 0;
			this.vialIndicator3.Silent = false;
			this.vialIndicator3.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator3.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator3.VialID = "";
			this.vialIndicator3.VialNr = 3;
			this.vialIndicator3.MyClick += new System.EventHandler(this.vialIndicator3_Click);
			// 
			// vialIndicator2
			// 
			resources.ApplyResources(this.vialIndicator2, "vialIndicator2");
			this.vialIndicator2.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator2.BatchVial = false;
			this.vialIndicator2.Dimmed = false;
			this.vialIndicator2.Editable = false;
			this.vialIndicator2.Framed = true;
			this.vialIndicator2.imageList = this.imageList1;
			this.vialIndicator2.IsAvailable = false;
			this.vialIndicator2.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator2.Name = "vialIndicator2";
			this.vialIndicator2.PatientColor = System.Drawing.Color.White;
			this.vialIndicator2.Position = 0;
			this.vialIndicator2.Silent = false;
			this.vialIndicator2.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator2.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator2.VialID = "";
			this.vialIndicator2.VialNr = 2;
			this.vialIndicator2.MyClick += new System.EventHandler(this.vialIndicator2_Click);
			// 
			// vialIndicator1
			// 
			resources.ApplyResources(this.vialIndicator1, "vialIndicator1");
			this.vialIndicator1.BackColor = System.Drawing.Color.LightBlue;
			this.vialIndicator1.BatchVial = false;
			this.vialIndicator1.Dimmed = false;
			this.vialIndicator1.Editable = false;
			this.vialIndicator1.Framed = true;
			this.vialIndicator1.imageList = this.imageList1;
			this.vialIndicator1.IsAvailable = false;
			this.vialIndicator1.MicroVialType = MILEDEX.WinCEControls.VialTypeEnum.vtMicrovial;
			this.vialIndicator1.Name = "vialIndicator1";
			this.vialIndicator1.PatientColor = System.Drawing.Color.White;
			this.vialIndicator1.Position = 0;
			this.vialIndicator1.Silent = false;
			this.vialIndicator1.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			this.vialIndicator1.VialDateTime = new System.DateTime(2007, 1, 1, 0, 0, 0, 0);
			this.vialIndicator1.VialID = "";
			this.vialIndicator1.VialNr = 1;
			this.vialIndicator1.MyClick += new System.EventHandler(this.vialIndicator1_Click);
			// 
			// lblVial1
			// 
			resources.ApplyResources(this.lblVial1, "lblVial1");
			this.lblVial1.AutoSize = false;
			this.lblVial1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial1.Blink = 0;
			this.lblVial1.FrameColor = System.Drawing.Color.Black;
			this.lblVial1.Framed = false;
			this.lblVial1.Name = "lblVial1";
			this.lblVial1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial1.Transparent = false;
			// 
			// lblVial2
			// 
			resources.ApplyResources(this.lblVial2, "lblVial2");
			this.lblVial2.AutoSize = false;
			this.lblVial2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial2.Blink = 0;
			this.lblVial2.FrameColor = System.Drawing.Color.Black;
			this.lblVial2.Framed = false;
			this.lblVial2.Name = "lblVial2";
			this.lblVial2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial2.Transparent = false;
			// 
			// lblVial3
			// 
			resources.ApplyResources(this.lblVial3, "lblVial3");
			this.lblVial3.AutoSize = false;
			this.lblVial3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial3.Blink = 0;
			this.lblVial3.FrameColor = System.Drawing.Color.Black;
			this.lblVial3.Framed = false;
			this.lblVial3.Name = "lblVial3";
			this.lblVial3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial3.Transparent = false;
			// 
			// lblVial4
			// 
			resources.ApplyResources(this.lblVial4, "lblVial4");
			this.lblVial4.AutoSize = false;
			this.lblVial4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial4.Blink = 0;
			this.lblVial4.FrameColor = System.Drawing.Color.Black;
			this.lblVial4.Framed = false;
			this.lblVial4.Name = "lblVial4";
			this.lblVial4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial4.Transparent = false;
			// 
			// lblVial5
			// 
			resources.ApplyResources(this.lblVial5, "lblVial5");
			this.lblVial5.AutoSize = false;
			this.lblVial5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial5.Blink = 0;
			this.lblVial5.FrameColor = System.Drawing.Color.Black;
			this.lblVial5.Framed = false;
			this.lblVial5.Name = "lblVial5";
			this.lblVial5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial5.Transparent = false;
			// 
			// lblVial6
			// 
			resources.ApplyResources(this.lblVial6, "lblVial6");
			this.lblVial6.AutoSize = false;
			this.lblVial6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial6.Blink = 0;
			this.lblVial6.FrameColor = System.Drawing.Color.Black;
			this.lblVial6.Framed = false;
			this.lblVial6.Name = "lblVial6";
			this.lblVial6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial6.Transparent = false;
			// 
			// lblVial7
			// 
			resources.ApplyResources(this.lblVial7, "lblVial7");
			this.lblVial7.AutoSize = false;
			this.lblVial7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial7.Blink = 0;
			this.lblVial7.FrameColor = System.Drawing.Color.Black;
			this.lblVial7.Framed = false;
			this.lblVial7.Name = "lblVial7";
			this.lblVial7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial7.Transparent = false;
			// 
			// lblVial8
			// 
			resources.ApplyResources(this.lblVial8, "lblVial8");
			this.lblVial8.AutoSize = false;
			this.lblVial8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial8.Blink = 0;
			this.lblVial8.FrameColor = System.Drawing.Color.Black;
			this.lblVial8.Framed = false;
			this.lblVial8.Name = "lblVial8";
			this.lblVial8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial8.Transparent = false;
			// 
			// lblVial9
			// 
			resources.ApplyResources(this.lblVial9, "lblVial9");
			this.lblVial9.AutoSize = false;
			this.lblVial9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial9.Blink = 0;
			this.lblVial9.FrameColor = System.Drawing.Color.Black;
			this.lblVial9.Framed = false;
			this.lblVial9.Name = "lblVial9";
			this.lblVial9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial9.Transparent = false;
			// 
			// lblVial10
			// 
			resources.ApplyResources(this.lblVial10, "lblVial10");
			this.lblVial10.AutoSize = false;
			this.lblVial10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial10.Blink = 0;
			this.lblVial10.FrameColor = System.Drawing.Color.Black;
			this.lblVial10.Framed = false;
			this.lblVial10.Name = "lblVial10";
			this.lblVial10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial10.Transparent = false;
			// 
			// lblVial11
			// 
			resources.ApplyResources(this.lblVial11, "lblVial11");
			this.lblVial11.AutoSize = false;
			this.lblVial11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial11.Blink = 0;
			this.lblVial11.FrameColor = System.Drawing.Color.Black;
			this.lblVial11.Framed = false;
			this.lblVial11.Name = "lblVial11";
			this.lblVial11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial11.Transparent = false;
			// 
			// lblVial12
			// 
			resources.ApplyResources(this.lblVial12, "lblVial12");
			this.lblVial12.AutoSize = false;
			this.lblVial12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial12.Blink = 0;
			this.lblVial12.FrameColor = System.Drawing.Color.Black;
			this.lblVial12.Framed = false;
			this.lblVial12.Name = "lblVial12";
			this.lblVial12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial12.Transparent = false;
			// 
			// lblVial13
			// 
			resources.ApplyResources(this.lblVial13, "lblVial13");
			this.lblVial13.AutoSize = false;
			this.lblVial13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial13.Blink = 0;
			this.lblVial13.FrameColor = System.Drawing.Color.Black;
			this.lblVial13.Framed = false;
			this.lblVial13.Name = "lblVial13";
			this.lblVial13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial13.Transparent = false;
			// 
			// lblVial14
			// 
			resources.ApplyResources(this.lblVial14, "lblVial14");
			this.lblVial14.AutoSize = false;
			this.lblVial14.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial14.Blink = 0;
			this.lblVial14.FrameColor = System.Drawing.Color.Black;
			this.lblVial14.Framed = false;
			this.lblVial14.Name = "lblVial14";
			this.lblVial14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial14.Transparent = false;
			// 
			// lblVial15
			// 
			resources.ApplyResources(this.lblVial15, "lblVial15");
			this.lblVial15.AutoSize = false;
			this.lblVial15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial15.Blink = 0;
			this.lblVial15.FrameColor = System.Drawing.Color.Black;
			this.lblVial15.Framed = false;
			this.lblVial15.Name = "lblVial15";
			this.lblVial15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial15.Transparent = false;
			// 
			// lblVial16
			// 
			resources.ApplyResources(this.lblVial16, "lblVial16");
			this.lblVial16.AutoSize = false;
			this.lblVial16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblVial16.Blink = 0;
			this.lblVial16.FrameColor = System.Drawing.Color.Black;
			this.lblVial16.Framed = false;
			this.lblVial16.Name = "lblVial16";
			this.lblVial16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblVial16.Transparent = false;
			// 
			// pnlSelectedVial
			// 
			resources.ApplyResources(this.pnlSelectedVial, "pnlSelectedVial");
			this.pnlSelectedVial.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.pnlSelectedVial.Frame = MILEDEX.WinCEControls.FrameType.OpenLeftRight;
			this.pnlSelectedVial.Framed = true;
			this.pnlSelectedVial.Name = "pnlSelectedVial";
			this.pnlSelectedVial.PenColor = System.Drawing.Color.Black;
			this.pnlSelectedVial.Transparent = false;
			// 
			// panelTime
			// 
			resources.ApplyResources(this.panelTime, "panelTime");
			this.panelTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.panelTime.Controls.Add(this.lblControlLevel);
			this.panelTime.Controls.Add(this.pnlReagentIndicators);
			this.panelTime.Controls.Add(this.transparentLabel1);
			this.panelTime.Controls.Add(this.comboBoxSoundNewSampleTime);
			this.panelTime.Controls.Add(this.coloredButtonLater);
			this.panelTime.Controls.Add(this.coloredButtonPrevious);
			this.panelTime.Controls.Add(this.transparentPanel1);
			this.panelTime.Controls.Add(this.labelCatheterName);
			this.panelTime.Controls.Add(this.transparentLabel20);
			this.panelTime.Controls.Add(this.transparentLabel19);
			this.panelTime.Controls.Add(this.labelVialID);
			this.panelTime.Controls.Add(this.tbVialID);
			this.panelTime.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.panelTime.Framed = true;
			this.panelTime.Name = "panelTime";
			this.panelTime.PenColor = System.Drawing.Color.Black;
			this.panelTime.Transparent = false;
			// 
			// lblControlLevel
			// 
			resources.ApplyResources(this.lblControlLevel, "lblControlLevel");
			this.lblControlLevel.Name = "lblControlLevel";
			// 
			// pnlReagentIndicators
			// 
			resources.ApplyResources(this.pnlReagentIndicators, "pnlReagentIndicators");
			this.pnlReagentIndicators.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus6);
			this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus5);
			this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus3);
			this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus4);
			this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus2);
			this.pnlReagentIndicators.Controls.Add(this.reagentVialStatus1);
			this.pnlReagentIndicators.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.pnlReagentIndicators.Framed = true;
			this.pnlReagentIndicators.Name = "pnlReagentIndicators";
			this.pnlReagentIndicators.PenColor = System.Drawing.Color.Black;
			this.pnlReagentIndicators.Transparent = false;
			// 
			// reagentVialStatus6
			// 
			resources.ApplyResources(this.reagentVialStatus6, "reagentVialStatus6");
			this.reagentVialStatus6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.reagentVialStatus6.Blink = false;
			this.reagentVialStatus6.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus6.Name = "reagentVialStatus6";
			this.reagentVialStatus6.Position = 0;
			this.reagentVialStatus6.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Urea;
			this.reagentVialStatus6.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
			this.reagentVialStatus6.Silent = false;
			this.reagentVialStatus6.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
			this.reagentVialStatus6.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus6_OnClick);
			// 
			// reagentVialStatus5
			// 
			resources.ApplyResources(this.reagentVialStatus5, "reagentVialStatus5");
			this.reagentVialStatus5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.reagentVialStatus5.Blink = false;
			this.reagentVialStatus5.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus5.Name = "reagentVialStatus5";
			this.reagentVialStatus5.Position = 0;
			this.reagentVialStatus5.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Glutamate;
			this.reagentVialStatus5.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
			this.reagentVialStatus5.Silent = false;
			this.reagentVialStatus5.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
			this.reagentVialStatus5.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus5_OnClick);
			// 
			// reagentVialStatus3
			// 
			resources.ApplyResources(this.reagentVialStatus3, "reagentVialStatus3");
			this.reagentVialStatus3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.reagentVialStatus3.Blink = false;
			this.reagentVialStatus3.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus3.Name = "reagentVialStatus3";
			this.reagentVialStatus3.Position = 0;
			this.reagentVialStatus3.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Pyruvate;
			this.reagentVialStatus3.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
			this.reagentVialStatus3.Silent = false;
			this.reagentVialStatus3.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
			this.reagentVialStatus3.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus3_OnClick);
			// 
			// reagentVialStatus4
			// 
			resources.ApplyResources(this.reagentVialStatus4, "reagentVialStatus4");
			this.reagentVialStatus4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.reagentVialStatus4.Blink = false;
			this.reagentVialStatus4.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus4.Name = "reagentVialStatus4";
			this.reagentVialStatus4.Position = 0;
			this.reagentVialStatus4.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Glycerol;
			this.reagentVialStatus4.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
			this.reagentVialStatus4.Silent = false;
			this.reagentVialStatus4.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
			this.reagentVialStatus4.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus4_OnClick);
			// 
			// reagentVialStatus2
			// 
			resources.ApplyResources(this.reagentVialStatus2, "reagentVialStatus2");
			this.reagentVialStatus2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.reagentVialStatus2.Blink = false;
			this.reagentVialStatus2.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus2.Name = "reagentVialStatus2";
			this.reagentVialStatus2.Position = 0;
			this.reagentVialStatus2.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Lactate;
			this.reagentVialStatus2.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
			this.reagentVialStatus2.Silent = false;
			this.reagentVialStatus2.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
			this.reagentVialStatus2.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus2_OnClick);
			// 
			// reagentVialStatus1
			// 
			resources.ApplyResources(this.reagentVialStatus1, "reagentVialStatus1");
			this.reagentVialStatus1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(203)), ((System.Byte)(203)));
			this.reagentVialStatus1.Blink = false;
			this.reagentVialStatus1.LinearityInterval = MILEDEX.WinCEControls.LinearityIntervalEnum.Normal;
			this.reagentVialStatus1.Name = "reagentVialStatus1";
			this.reagentVialStatus1.Position = 0;
			this.reagentVialStatus1.ReagentType = MILEDEX.WinCEControls.EnumReagentType.Glucose;
			this.reagentVialStatus1.Remaining = MILEDEX.WinCEControls.RemainingReagentEnum.Full;
			this.reagentVialStatus1.Silent = false;
			this.reagentVialStatus1.Status = MILEDEX.WinCEControls.ReagentStatus.Calibrated;
			this.reagentVialStatus1.OnClick += new MILEDEX.WinCEControls.OnClickDelegate(this.reagentVialStatus1_OnClick);
			// 
			// transparentLabel1
			// 
			resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.transparentLabel1.Blink = 0;
			this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabel1.Transparent = false;
			// 
			// comboBoxSoundNewSampleTime
			// 
			resources.ApplyResources(this.comboBoxSoundNewSampleTime, "comboBoxSoundNewSampleTime");
			this.comboBoxSoundNewSampleTime.AutoSize = false;
			this.comboBoxSoundNewSampleTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.comboBoxSoundNewSampleTime.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.comboBoxSoundNewSampleTime.MaxShownItems = 8;
			this.comboBoxSoundNewSampleTime.Name = "comboBoxSoundNewSampleTime";
			this.comboBoxSoundNewSampleTime.SelectedIndex = -1;
			this.comboBoxSoundNewSampleTime.ShowingItems = false;
			this.comboBoxSoundNewSampleTime.Silent = false;
			this.comboBoxSoundNewSampleTime.Click += new System.EventHandler(this.comboBoxSoundNewSampleTime_Click);
			this.comboBoxSoundNewSampleTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxSoundNewSampleTime_SelectedIndexChanged);
			// 
			// coloredButtonLater
			// 
			resources.ApplyResources(this.coloredButtonLater, "coloredButtonLater");
			this.coloredButtonLater.BackColorControl = null;
			this.coloredButtonLater.Blink = 0;
			this.coloredButtonLater.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonLater.ForeColor = System.Drawing.Color.Green;
			this.coloredButtonLater.LastControl = null;
			this.coloredButtonLater.MultipleLines = false;
			this.coloredButtonLater.Name = "coloredButtonLater";
			this.coloredButtonLater.NextControl = null;
			this.coloredButtonLater.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonLater.NormalImage")));
			this.coloredButtonLater.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonLater.PressedImage")));
			this.coloredButtonLater.RepeatKey = false;
			this.coloredButtonLater.Transparent = true;
			this.coloredButtonLater.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonLater.Click += new System.EventHandler(this.coloredButtonLater_Click);
			// 
			// coloredButtonPrevious
			// 
			resources.ApplyResources(this.coloredButtonPrevious, "coloredButtonPrevious");
			this.coloredButtonPrevious.BackColorControl = null;
			this.coloredButtonPrevious.Blink = 0;
			this.coloredButtonPrevious.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonPrevious.ForeColor = System.Drawing.Color.Green;
			this.coloredButtonPrevious.LastControl = null;
			this.coloredButtonPrevious.MultipleLines = false;
			this.coloredButtonPrevious.Name = "coloredButtonPrevious";
			this.coloredButtonPrevious.NextControl = null;
			this.coloredButtonPrevious.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrevious.NormalImage")));
			this.coloredButtonPrevious.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrevious.PressedImage")));
			this.coloredButtonPrevious.RepeatKey = false;
			this.coloredButtonPrevious.Transparent = false;
			this.coloredButtonPrevious.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonPrevious.Click += new System.EventHandler(this.coloredButtonPrevious_Click);
			// 
			// transparentPanel1
			// 
			resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
			this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanel1.Framed = true;
			this.transparentPanel1.Name = "transparentPanel1";
			this.transparentPanel1.PenColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(178)), ((System.Byte)(178)));
			this.transparentPanel1.Transparent = false;
			// 
			// labelCatheterName
			// 
			this.labelCatheterName.AcceptsTab = true;
			resources.ApplyResources(this.labelCatheterName, "labelCatheterName");
			this.labelCatheterName.DiacriticCharacters = false;
			this.labelCatheterName.FolderProof = false;
			this.labelCatheterName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.labelCatheterName.GreekCharacters = false;
			this.labelCatheterName.LastControl = null;
			this.labelCatheterName.Name = "labelCatheterName";
			this.labelCatheterName.NextControl = null;
			this.labelCatheterName.Numeric = false;
			this.labelCatheterName.ReadOnly = true;
			this.labelCatheterName.RussianCharacters = false;
			this.labelCatheterName.theInputPanel = null;
			this.labelCatheterName.UpperCase = false;
			// 
			// transparentLabel20
			// 
			resources.ApplyResources(this.transparentLabel20, "transparentLabel20");
			this.transparentLabel20.AutoSize = false;
			this.transparentLabel20.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.transparentLabel20.Blink = 0;
			this.transparentLabel20.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel20.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel20.Framed = false;
			this.transparentLabel20.Name = "transparentLabel20";
			this.transparentLabel20.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabel20.Transparent = false;
			// 
			// transparentLabel19
			// 
			resources.ApplyResources(this.transparentLabel19, "transparentLabel19");
			this.transparentLabel19.AutoSize = false;
			this.transparentLabel19.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.transparentLabel19.Blink = 0;
			this.transparentLabel19.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel19.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel19.Framed = false;
			this.transparentLabel19.Name = "transparentLabel19";
			this.transparentLabel19.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.transparentLabel19.Transparent = false;
			// 
			// labelVialID
			// 
			resources.ApplyResources(this.labelVialID, "labelVialID");
			this.labelVialID.AutoSize = false;
			this.labelVialID.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
			this.labelVialID.Blink = 0;
			this.labelVialID.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.labelVialID.FrameColor = System.Drawing.Color.Black;
			this.labelVialID.Framed = false;
			this.labelVialID.Name = "labelVialID";
			this.labelVialID.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelVialID.Transparent = false;
			// 
			// tbVialID
			// 
			this.tbVialID.AcceptsTab = true;
			resources.ApplyResources(this.tbVialID, "tbVialID");
			this.tbVialID.DiacriticCharacters = false;
			this.tbVialID.FolderProof = false;
			this.tbVialID.GreekCharacters = false;
			this.tbVialID.LastControl = null;
			this.tbVialID.Name = "tbVialID";
			this.tbVialID.NextControl = null;
			this.tbVialID.Numeric = false;
			this.tbVialID.RussianCharacters = false;
			this.tbVialID.theInputPanel = null;
			this.tbVialID.UpperCase = false;
			this.tbVialID.GotFocus += new System.EventHandler(this.tbVialID_GotFocus);
			this.tbVialID.TextChanged += new System.EventHandler(this.tbVialID_TextChanged);
			this.tbVialID.LostFocus += new System.EventHandler(this.tbVialID_LostFocus);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			// 
			// transparentLabel17
			// 
			resources.ApplyResources(this.transparentLabel17, "transparentLabel17");
			this.transparentLabel17.AutoSize = false;
			this.transparentLabel17.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabel17.Blink = 0;
			this.transparentLabel17.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel17.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel17.Framed = false;
			this.transparentLabel17.Name = "transparentLabel17";
			this.transparentLabel17.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel17.Transparent = false;
			// 
			// coloredButtonCancel
			// 
			resources.ApplyResources(this.coloredButtonCancel, "coloredButtonCancel");
			this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.coloredButtonCancel.BackColorControl = null;
			this.coloredButtonCancel.Blink = 0;
			this.coloredButtonCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonCancel.LastControl = null;
			this.coloredButtonCancel.MultipleLines = false;
			this.coloredButtonCancel.Name = "coloredButtonCancel";
			this.coloredButtonCancel.NextControl = null;
			this.coloredButtonCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.NormalImage")));
			this.coloredButtonCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.PressedImage")));
			this.coloredButtonCancel.RepeatKey = false;
			this.coloredButtonCancel.Transparent = true;
			this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonClose_Click);
			// 
			// coloredButtonClose
			// 
			resources.ApplyResources(this.coloredButtonClose, "coloredButtonClose");
			this.coloredButtonClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.coloredButtonClose.BackColorControl = null;
			this.coloredButtonClose.Blink = 0;
			this.coloredButtonClose.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonClose.LastControl = null;
			this.coloredButtonClose.MultipleLines = false;
			this.coloredButtonClose.Name = "coloredButtonClose";
			this.coloredButtonClose.NextControl = null;
			this.coloredButtonClose.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonClose.NormalImage")));
			this.coloredButtonClose.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonClose.PressedImage")));
			this.coloredButtonClose.RepeatKey = false;
			this.coloredButtonClose.Transparent = true;
			this.coloredButtonClose.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonClose.Click += new System.EventHandler(this.coloredButtonClose_Click);
			// 
			// FormForscusVials
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.transparentLabel17);
			this.Controls.Add(this.coloredButtonCancel);
			this.Controls.Add(this.coloredButtonClose);
			this.Controls.Add(this.panelVials);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormForscusVials";
			this.LostFocus += new System.EventHandler(this.FormForscusVials_LostFocus);
			this.Click += new System.EventHandler(this.panelVials_Click);
			this.panelVials.ResumeLayout(false);
			this.panelTime.ResumeLayout(false);
			this.pnlReagentIndicators.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Leaves the screen. The timer stops first so no inactivity close can fire again. Then the
		/// form hides, the controller cancels the open request and closes the rack, and the graphs
		/// screen is recorded as the last dialog and shown.
		/// </summary>
		public void DoClose()
		{
			vialTimer.Enabled = false;
			formInitial.formGraphs.Enabled = true;
			this.DialogResult = DialogResult.OK;
			this.Hide();
			formInitial.theIViewController.CancelOpenVialRack();
			formInitial.SetLastDialog(DialogForm.DialogFormGraphs);
			formInitial.theIViewController.CloseVialRack();
			formInitial.DoShow(DialogForm.DialogFormGraphs);
		}

		/// <summary>
		/// Handles Close, Cancel and the inactivity timeout. Before closing it sends every slot's
		/// sample time and vial ID to the controller, with the last user of the normal-sample
		/// application as operator. This includes empty slots and slots of other patients.
		/// </summary>
		private void coloredButtonClose_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < FormPatient.NR_OF_VIALS; i++)
			{
				MILEDEX.WinCEControls.VialStatus vs = formInitial.formStatus.FindVialStatus(i + 1);
				if (vs != null)
				{
					formInitial.theIViewController.SetSampleDateTime(i + 1, vs.VialDateTime);
					formInitial.theIViewController.SetVialID(i + 1, vs.VialID);
					formInitial.theIViewController.SetOperatorIdentity(i + 1, MILEDEX.OSAccess.CLIA.GetLastUser(AuthorizeCathegory.NormalSamplesRunApplication));
				}
			}
			this.AllowControlsOnly = false;
			this.DoClose();
		}

		/// <summary>
		/// Losing focus hands message display back to the status area.
		/// </summary>
		private void FormForscusVials_LostFocus(object sender, System.EventArgs e)
		{
			formInitial.ActivateStatusMessages();
		}

		/// <summary>
		/// Replaces the patient list entry by entry with the items given.
		/// </summary>
		public void SetPatientCombo(MILEDEX.WinCEControls.ListBoxListArray thePatients)
		{
			cboxPatients.Items.Clear();
			foreach (object loOb in thePatients)
			{
				cboxPatients.Items.Add(loOb);
			}
		}

		public void SetHeader(string patientID, string patientFirstName, string patientLastName, int positionNr)
		{
		}

		/// <summary>
		/// Rebuilds all 16 indicators from the status store for one patient and throws if an
		/// indicator is missing. A slot counts as this patient's when its stored position equals
		/// patientPosition, or is 999 and it is not a batch vial; the CLIA microvial case uses the
		/// same rule. Such a slot shows its stored state, except that Analysing becomes Vial and
		/// NotAvailable becomes NoVial. Any other slot is dimmed, unavailable, empty and given
		/// position 0. The batch flag is copied in both cases.
		/// </summary>
		public void SetupVialsFromStatus(int patientPosition)
		{
			MILEDEX.WinCEControls.VialStatusEnum foundVialStatusEnum = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
			for (int i = 0; i < FormPatient.NR_OF_VIALS; i++)
			{
				MILEDEX.WinCEControls.VialIndicator vi = FindIndicator(i + 1);
				if (vi == null)
				{
					throw new Exception(String.Format("Can't find indicator {0}", i+1));
				}
				vi.Editable = false;
				MILEDEX.WinCEControls.VialStatus vs = formInitial.formStatus.FindVialStatus(i + 1);
				if (vs != null)
				{
					foundVialStatusEnum = vs.Status;
				}
                int actualPatientPosition = formInitial.formStatus.FindVialStatus(i + 1).Position;
				//  so far vial has been only logically removed
				//  but not assigned to another patient
				bool isAreAssigned;
                if (formInitial.CLIAIsActive == CLIAIsActive.Yes && formInitial.CLIAControls == CLIAControls.Microvials)
				{
					isAreAssigned = (patientPosition == actualPatientPosition || (actualPatientPosition == 999 && (!vs.BatchVial)));
				}
				else
				{
					isAreAssigned = (patientPosition == actualPatientPosition || (actualPatientPosition == 999 && (!vs.BatchVial)));
				}
				if (isAreAssigned)
				{
					if (foundVialStatusEnum == MILEDEX.WinCEControls.VialStatusEnum.Analysing)
					{
						foundVialStatusEnum = MILEDEX.WinCEControls.VialStatusEnum.Vial;
					}
					else if (foundVialStatusEnum == MILEDEX.WinCEControls.VialStatusEnum.NotAvailable)
					{
						foundVialStatusEnum = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
					}
					vi.Status = foundVialStatusEnum;
					vi.Visible = true;
					vi.Dimmed = false;
					vi.IsAvailable = true;
					vi.Position = actualPatientPosition;
				}
				else
				{
					vi.IsAvailable = false;
					vi.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
					vi.Visible = true;
					vi.Dimmed = true;
					vi.Position = 0;
				}
				vi.BatchVial = vs.BatchVial;
			}
		}

		/// <summary>
		/// vialPosition must be 1 to 16, since FindIndicator returns null otherwise; the name
		/// becomes the indicator text, which FixLabel shows as the catheter name.
		/// </summary>
		public void SetCatheter(int vialPosition, string catheterName)
		{
			MILEDEX.WinCEControls.VialIndicator vi = FindIndicator(vialPosition);
			vi.Text = catheterName;
		}

		/// <summary>
		/// Sets states from two parallel arrays indexed by vial number minus one; presentVials sets
		/// the count, and analyzedVials must be at least as long. Present and available gives Ready
		/// if analysed, else Vial. Present but unavailable gives NotAvailable, and absent gives
		/// NoVial. More than 16 entries throws.
		/// </summary>
		public void SetupVials(bool[] analyzedVials, bool[] presentVials)
		{
			for (int i = 0; i < presentVials.Length; i++)
			{
				MILEDEX.WinCEControls.VialIndicator vi = FindIndicator(i + 1);
				if (vi == null)
				{
					throw new Exception(String.Format("Can't find indicator {0}", i+1));
				}
				if (presentVials[i])
				{
					if (vi.IsAvailable)
					{
						if (analyzedVials[i])
						{
							vi.Status = MILEDEX.WinCEControls.VialStatusEnum.Ready;
						}
						else
						{
							vi.Status = MILEDEX.WinCEControls.VialStatusEnum.Vial;
						}
					}
					else
					{
						vi.Status = MILEDEX.WinCEControls.VialStatusEnum.NotAvailable;
					}
				}
				else
				{
					vi.Status = MILEDEX.WinCEControls.VialStatusEnum.NoVial;
				}
			}
		}

		/// <summary>
		/// The first visible tick after the rack comes out runs the setup once. Once now minus
		/// timerTime exceeds 120 seconds, the timer stops before the close handler runs, so the
		/// close happens once. E.g. timerTime 10:00:00 closes on the first tick after 10:02:00.
		/// </summary>
		private void vialTimer_Tick(object sender, System.EventArgs e)
		{
			if (needToDoStuff && this.Visible)
			{
				needToDoStuff = false;
				this.DoStuffThatNeedsToBeDoneAfterEject();
			}
			if (DateTime.Now.Subtract(this.timerTime) > TimeSpan.FromSeconds(CLOSE_AFTER_INACTIVITY_TIME_IN_SECONDS))
			{
				vialTimer.Enabled = false;
				this.coloredButtonClose_Click(sender, e);
			}
		}

		private void ResetLabelStyle(TransparentLabel aLabel)
		{
			aLabel.ForeColor = Color.Black;
		}

		/// <summary>
		/// Runs once per ejection from the timer. It rebuilds the time list and locks time edits on
		/// every slot until SetVial unlocks a newly inserted one. It also takes over status
		/// handling and records this screen as the last dialog.
		/// </summary>
		private void DoStuffThatNeedsToBeDoneAfterEject()
		{
			this.FillSampleTimeCombo();
			for (int i = 0; i < blockVialTimeChange.Length; i++)
			{
				blockVialTimeChange[i] = true;
			}
			formInitial.FormStatusEnable(false);
			formInitial.ActivateStatusMessages();
			formInitial.SetLastDialog(DialogForm.DialogFormForscusVials);
			if (formInitial.theIViewController.GetUsageFilter() == UsageFilter.CLIA)
			{
				// With the CLIA usage filter the reagent panel ends at the left edge of the sixth
				// tile (urea), which hides that tile; otherwise it reaches that tile's right edge
				// plus the first tile's left offset, giving equal margins.
				pnlReagentIndicators.Width = reagentVialStatus6.Left;
				BlockUrea(true);
			}
			else
			{
				pnlReagentIndicators.Width = reagentVialStatus6.Right + reagentVialStatus1.Left;
				BlockUrea(false);
			}
		}

		/// <summary>
		/// Same 1-to-16 mapping as FindIndicator, for the number labels under the slots; null
		/// otherwise.
		/// </summary>
		private TransparentLabel GetVialLabel(int vialNr)
		{
			switch (vialNr)
			{
				case 1:
					return this.lblVial1;
				case 2:
					return this.lblVial2;
				case 3:
					return this.lblVial3;
				case 4:
					return this.lblVial4;
				case 5:
					return this.lblVial5;
				case 6:
					return this.lblVial6;
				case 7:
					return this.lblVial7;
				case 8:
					return this.lblVial8;
				case 9:
					return this.lblVial9;
				case 10:
					return this.lblVial10;
				case 11:
					return this.lblVial11;
				case 12:
					return this.lblVial12;
				case 13:
					return this.lblVial13;
				case 14:
					return this.lblVial14;
				case 15:
					return this.lblVial15;
				case 16:
					return this.lblVial16;
				default:
					return null;
			}
		}

		/// <summary>
		/// Only vialNr's label gets the detail panel's lighter grey, and only when show is true;
		/// every other label, and all labels when show is false, gets the grid's background grey.
		/// E.g. vialNr 5 with show true lightens label 5 only.
		/// </summary>
		private void SetBCForVialLabels(int vialNr, bool show)
		{
			for (int i = 1; i <= FormPatient.NR_OF_VIALS; i++)
			{
				TransparentLabel tLabel = GetVialLabel(i);
				if (tLabel != null)
				{
					if (i == vialNr && show != false)
					{
						tLabel.BackColor = Color.FromArgb(248, 248, 248);
					}
					else
					{
						tLabel.BackColor = Color.FromArgb(221, 221, 221);
					}
				}
			}
		}

		/// <summary>
		/// Syncs the detail panel with a slot. null hides the panel and selection frame and clears
		/// every label highlight. Otherwise show sets their visibility, and the slot's block flag
		/// enables or disables time edits. The frame moves over the slot, and the catheter name and
		/// ID are taken from the indicator.
		/// </summary>
		private void FixLabel(MILEDEX.WinCEControls.VialIndicator vialIndicator, bool show)
		{
			if (vialIndicator == null)
			{
				panelTime.Visible = false;
				panelVials.Invalidate();
				pnlSelectedVial.Visible = false;
				SetBCForVialLabels(1, false);
				return;
			}
			panelTime.Visible = show;
			pnlSelectedVial.Visible = show;
			comboBoxSoundNewSampleTime.Enabled = !blockVialTimeChange[vialIndicator.VialNr - 1];
			coloredButtonPrevious.Enabled = !blockVialTimeChange[vialIndicator.VialNr - 1];
			coloredButtonLater.Enabled = !blockVialTimeChange[vialIndicator.VialNr - 1];
			if (pnlSelectedVial.Left != vialIndicator.Left)
			{
				pnlSelectedVial.Left = vialIndicator.Left;
			}
			SetBCForVialLabels(vialIndicator.VialNr, show);
			labelCatheterName.Text = vialIndicator.Text;
			lblControlLevel.Visible = false;
			// Slots at 0 or 999 have no vial ID. Under CLIA microvial controls a 999 slot may show
			// its control level instead, fixed by slot: 14 low, 15 normal, 16 elevated.
			if (vialIndicator.Position == 0 || vialIndicator.Position == 999)
			{
				tbVialID.Visible = false;
				labelVialID.Visible = false;
				if (formInitial.CLIAIsActive == CLIAIsActive.Yes && formInitial.CLIAControls == CLIAControls.Microvials && vialIndicator.Position == 999)
				{
					string txtControlLevel = "";
					switch (vialIndicator.VialNr)
					{
						case 14:
							txtControlLevel = "Low" + " Control";
							lblControlLevel.Visible = true;
							break;
						case 15:
							txtControlLevel = "Normal" + " Control";
							lblControlLevel.Visible = true;
							break;
						case 16:
							txtControlLevel = "Elevated" + " Control";
							lblControlLevel.Visible = true;
							break;
						default:
							lblControlLevel.Visible = false;
							break;
					}
					lblControlLevel.Text = txtControlLevel;
				}
			}
			else
			{
				tbVialID.Visible = IscusParameters.UseVialID;
				labelVialID.Visible = IscusParameters.UseVialID;
				tbVialID.Text = vialIndicator.VialID;
			}
			this.panelVials.Invalidate();
		}

		/// <summary>
		/// Rebuilds the time list from scratch between BeginUpdate and EndUpdate, ending the update
		/// even if a call throws. The eject request time comes first. Each distinct time of this
		/// patient's or 999 slots that hold a vial follows. Then come 288 five-minute steps back
		/// from the eject time, covering 24 hours. The selected slot, if any, is reselected at its
		/// time.
		/// </summary>
		private void FillSampleTimeCombo()
		{
			this.comboBoxSoundNewSampleTime.BeginUpdate();
			try   
			{
				this.comboBoxSoundNewSampleTime.Items.Clear();
				DateTime aTime = formInitial.theIViewController.GetVialRackEjectRequestTime();
				this.comboBoxSoundNewSampleTime.Items.Add(new TimeItem(aTime));

				for (int i = 0; i < FormPatient.NR_OF_VIALS; i++)
				{
					MILEDEX.WinCEControls.VialIndicator viali = FindIndicator(i + 1);
					if (viali != null)
					{
						if (this.thePatientPosition == viali.Position || viali.Position == 999)
						{
							if (viali.Status != MILEDEX.WinCEControls.VialStatusEnum.NoVial)
							{
								TimeItem loTimei = new TimeItem(viali.VialDateTime);
								if (this.comboBoxSoundNewSampleTime.Items.IndexOf(loTimei) == -1)
								{
									this.comboBoxSoundNewSampleTime.Items.Add(new TimeItem(viali.VialDateTime));
								}
							}
						}
					}
				}
				// E.g. an eject at 10:07 gives 10:05, 10:00, 9:55 and so on; these steps are not
				// checked against the vial times added above.
				for (int i = 0; i < 288; i++)
				{
					aTime = this.PreviousXMinuteItem(aTime, 5);
					this.comboBoxSoundNewSampleTime.Items.Add(new TimeItem(aTime));
				}
				if (this.theLastVial != null)
				{
					this.SetSampleTimeCombo(this.theLastVial.VialDateTime, true);
				}
			} 
			finally
			{
				this.comboBoxSoundNewSampleTime.EndUpdate();
			}
		}

		/// <summary>
		/// Writes only to the status store; the controller learns the ID on focus loss, on a switch
		/// to another slot or on close.
		/// </summary>
		private void SetFormStatusVialID(int vialNr, string vialID)
		{
			MILEDEX.WinCEControls.VialStatus vs = formInitial.formStatus.FindVialStatus(vialNr);
			if (vs != null)
			{
				vs.VialID = vialID;
			}
		}

		/// <summary>
		/// Returns a suggested ID for a vial just placed. It returns "" when vial IDs are off, the
		/// slot has no store entry, its position is 0 or beyond the registered patients, or the
		/// patient's catheter has no earlier ID. Otherwise it takes the ID of the latest last point
		/// among the six analyte series and passes it to StepupVialID within the box's length
		/// limit. The result goes to the store and the text box.
		/// </summary>
		private string SetNewVialID(int position)
		{
			if (IscusParameters.UseVialID)
			{
				{
					MILEDEX.WinCEControls.VialStatus vs = formInitial.formStatus.FindVialStatus(position);
					if (vs == null)
					{
						return "";
					}
					if (vs.Position == 0 || vs.Position > formInitial.formPatient.theRegisteredPatients.Length)
					{
						return "";
					}

					string aCatheter = vs.Catheter;
					string aPatientID = ((MILEDEX.Data.Patient)formInitial.formPatient.theRegisteredPatients[vs.Position - 1]).PatientID;
					MILEDEX.SeriesBase.PatientIdentifier pi = new MILEDEX.SeriesBase.PatientIdentifier(aPatientID);
					// Starts at the earliest date, so Glucose, checked first, sets the baseline
					// whenever its series has points.
					DateTime maxLastPoint = DateTime.MinValue;
					MILEDEX.SeriesBase.Series ser = formInitial.theIViewController.GetSeries(pi, aCatheter, "Glucose");
					string aVialID = "";
					if (ser != null)
					{
						if (ser.theXYPoints.Count != 0)
						{
							maxLastPoint = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time;
							aVialID = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).VialID;
						}
					}
					ser = formInitial.theIViewController.GetSeries(pi, aCatheter, "Lactate");
					if (ser != null)
					{
						if (ser.theXYPoints.Count != 0)
						{
							// Only a strictly later point replaces the candidate, so on a tie the
							// analyte checked first keeps it. E.g. Glucose ends at 10:00 with ID A
							// and Lactate at 10:20 with ID B, so B is passed on.
							if (maxLastPoint.CompareTo(((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time) < 0)
							{
								maxLastPoint = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time;
								aVialID = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).VialID;
							}
						}
					}
					ser = formInitial.theIViewController.GetSeries(pi, aCatheter, "Pyruvate");
					if (ser != null)
					{
						if (ser.theXYPoints.Count != 0)
						{
							if (maxLastPoint.CompareTo(((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time) < 0)
							{
								maxLastPoint = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time;
								aVialID = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).VialID;
							}
						}
					}
					ser = formInitial.theIViewController.GetSeries(pi, aCatheter, "Glycerol");
					if (ser != null)
					{
						if (ser.theXYPoints.Count != 0)
						{
							if (maxLastPoint.CompareTo(((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time) < 0)
							{
								maxLastPoint = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time;
								aVialID = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).VialID;
							}
						}
					}
					ser = formInitial.theIViewController.GetSeries(pi, aCatheter, "Glutamate");
					if (ser != null)
					{
						if (ser.theXYPoints.Count != 0)
						{
							if (maxLastPoint.CompareTo(((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time) < 0)
							{
								maxLastPoint = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time;
								aVialID = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).VialID;
							}
						}
					}
					ser = formInitial.theIViewController.GetSeries(pi, aCatheter, "Urea");
					if (ser != null)
					{
						if (ser.theXYPoints.Count != 0)
						{
							if (maxLastPoint.CompareTo(((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time) < 0)
							{
								maxLastPoint = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).Time;
								aVialID = ((MILEDEX.SeriesBase.XYPointMD)ser.theXYPoints[ser.theXYPoints.Count - 1]).VialID;
							}
						}
					}
					if (aVialID == "")
					{
						return "";
					}
					aVialID = formInitial.StepupVialID(aVialID, tbVialID.MaxLength);
					this.SetFormStatusVialID(position, aVialID);
					this.tbVialID.Text = aVialID;
					return aVialID;
				}
			}
			return "";
		}

		/// <summary>
		/// Sets the six analyte tiles for a vial and derives its state. For a new vial, tiles whose
		/// code is in the inserted analytes list become Full and the rest Empty, and each choice is
		/// sent to the controller. For a known vial the choices are read back from the controller.
		/// Tiles with no analyte code are always Empty.
		/// </summary>
		private void SetReagentVialStatus(MILEDEX.WinCEControls.VialIndicator aVial, bool newVial)
		{
			string[] analyzed = null;
			if (newVial)
			{
				analyzed = formInitial.formStatus.GetInsertedAnalytes();
			}
			// Stays true only while no tile ends Full; if it stays true the vial is marked Ready
			// in indicator and store, otherwise a Ready vial goes back to Vial.
			bool isReagentOk = true;
			foreach (object anObj in pnlReagentIndicators.Controls)
			{
				if (anObj is ReagentVialStatus)
				{
					ReagentVialStatus rvs = (ReagentVialStatus)anObj;
					if (rvs.AnalyteCode != null)
					{
						if (newVial)
						{
							rvs.Remaining = RemainingReagentEnum.Empty;
							foreach (string aCode in analyzed)
							{
								if (aCode.Equals(rvs.AnalyteCode))
								{
									rvs.Remaining = RemainingReagentEnum.Full;
									isReagentOk = false;
									break;
								}
							}
							formInitial.theIViewController.SetAnalyseForAnalyte(aVial.VialNr, rvs.AnalyteCode, rvs.Remaining == RemainingReagentEnum.Full);
						}
						else
						{
							if (formInitial.theIViewController.GetAnalyseForAnalyte(aVial.VialNr, rvs.AnalyteCode))
							{
								rvs.Remaining = RemainingReagentEnum.Full;
								isReagentOk = false;
							}
							else
							{
								rvs.Remaining = RemainingReagentEnum.Empty;
							}
						}
					}
					else
					{
						rvs.Remaining = RemainingReagentEnum.Empty;
					}
				}
			}
			if (isReagentOk)
			{
				aVial.Status = VialStatusEnum.Ready;
				formInitial.formStatus.SetVialStatus(aVial.VialNr, VialStatusEnum.Ready);
			}
			else if (aVial.Status.Equals(VialStatusEnum.Ready))
			{
				aVial.Status = VialStatusEnum.Vial;
				formInitial.formStatus.SetVialStatus(aVial.VialNr, VialStatusEnum.Vial);
			}
		}

		/// <summary>
		/// Handles a tap on a slot; batch vials ignore taps. When switching from another selected
		/// slot with the ID box visible, that slot's ID and operator are committed first. An empty
		/// slot is marked present and gets a new ID, analytes and the eject time. An unavailable
		/// one is marked absent. An occupied one loads its details, or is marked absent when tapped
		/// again while selected.
		/// </summary>
		private void vialIndicatorClick(int vial, MILEDEX.WinCEControls.VialIndicator vialIndicator)
		{
			coloredButtonClose.Focus();
			if (vialIndicator.BatchVial)
			{
				return;
			}
			// Reference comparison; also true on the first tap after DoShow cleared the selection.
			bool newVial = !(theLastVial == vialIndicator);
			if ((newVial && (theLastVial != null) && tbVialID.Visible))
			{
				formInitial.theIViewController.SetVialID(theLastVial.VialNr, theLastVial.VialID);
				formInitial.theIViewController.SetOperatorIdentity(theLastVial.VialNr, MILEDEX.OSAccess.CLIA.GetLastUser(AuthorizeCathegory.NormalSamplesRunApplication));
			}
			theLastVial = vialIndicator;
			FixLabel(vialIndicator, true);
			if (vialIndicator.Status == MILEDEX.WinCEControls.VialStatusEnum.NoVial)
			{
				formInitial.theIViewController.SetVialPresence(vialIndicator.VialNr, true);
				vialIndicator.VialID = SetNewVialID(vialIndicator.VialNr);
				SetReagentVialStatus(theLastVial, true);
				SetSampleTimeCombo(formInitial.theIViewController.GetVialRackEjectRequestTime(), true);
			}
			else
			{
				if (vialIndicator.Status == MILEDEX.WinCEControls.VialStatusEnum.NotAvailable)
				{
					formInitial.theIViewController.SetVialPresence(vialIndicator.VialNr, false);
					return;
				}

				else if (vialIndicator.Status == MILEDEX.WinCEControls.VialStatusEnum.Vial || vialIndicator.Status == MILEDEX.WinCEControls.VialStatusEnum.Ready || vialIndicator.Status == MILEDEX.WinCEControls.VialStatusEnum.Analysing)
				{
					if (newVial)
					{
						SetSampleTimeCombo(theLastVial.VialDateTime, false);
						SetVialIDTextBox(theLastVial.VialID);
						SetReagentVialStatus(theLastVial, false);
					}
					else
					{
						formInitial.theIViewController.SetVialPresence(vialIndicator.VialNr, false);
					}
				}
			}
		}

		private void vialIndicator1_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(1, vialIndicator1);
		}

		private void vialIndicator2_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(2, vialIndicator2);
		}

		private void vialIndicator3_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(3, vialIndicator3);
		}

		/// <summary>
		/// List item for the time combo, shown in the short time pattern of the current culture.
		/// </summary>
		private class TimeItem
		{
			public TimeItem(DateTime aDateTime)
			{
				theDateTime = aDateTime;
			}
			public override string ToString()
			{
				return theDateTime.ToString("t");
			}

			/// <summary>
			/// Equal to another TimeItem when year through minute match, so seconds are ignored:
			/// 10:05:12 equals 10:05:59. This lets IndexOf find a vial time in the list.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj is TimeItem)
				{
					DateTime tmpTime = ((TimeItem)obj).theDateTime;
					return this.theDateTime.Year == tmpTime.Year
						&& this.theDateTime.Month == tmpTime.Month
						&& this.theDateTime.Day == tmpTime.Day
						&& this.theDateTime.Hour == tmpTime.Hour
						&& this.theDateTime.Minute == tmpTime.Minute;
				}
				return base.Equals(obj);
			}
			public DateTime theDateTime;
		}
		private class SpecialTimeItem : TimeItem
		{
			public SpecialTimeItem(DateTime aDateTime)
				: base(aDateTime)
			{
			}
		}

		/// <summary>
		/// Returns the previous multiple of the granularity with seconds dropped. A time already on
		/// a boundary steps back a fixed five minutes, e.g. 10:00:30 gives 9:55. Any other time
		/// rounds down within its hour, e.g. 10:07 gives 10:05. The only caller passes 5.
		/// </summary>
		private DateTime PreviousXMinuteItem(DateTime aDateTime, int minuteGranularity)
		{
			DateTime retVal;
			int min = aDateTime.Minute;
			if (min % minuteGranularity == 0)
			{
				aDateTime = aDateTime.Subtract(new TimeSpan(0, 5, 0));
				retVal = new DateTime(aDateTime.Year,
					aDateTime.Month,
					aDateTime.Day,
					aDateTime.Hour,
					aDateTime.Minute,
					0);
				return retVal;
			}
			int hour = aDateTime.Hour;
			min = (min / minuteGranularity) * minuteGranularity;
			retVal = new DateTime(aDateTime.Year,
				aDateTime.Month,
				aDateTime.Day,
				hour,
				min,
				0);
			return retVal;
		}

		/// <summary>
		/// Applies the chosen time to the selected slot and its store entry; with no selection or
		/// no selected slot, only the timer is reset.
		/// </summary>
		private void comboBoxSoundNewSampleTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ResetTimer();
			if (comboBoxSoundNewSampleTime.SelectedIndex > -1 && theLastVial != null)
			{
				theLastVial.VialDateTime = ((TimeItem)comboBoxSoundNewSampleTime.SelectedItem).theDateTime;
				MILEDEX.WinCEControls.VialStatus vs = formInitial.formStatus.FindVialStatus(theLastVial.VialNr);
				if (vs != null)
				{
					vs.VialDateTime = theLastVial.VialDateTime;
				}
			}
		}

		/// <summary>
		/// Counts as activity, reapplies the combo's current time to the selected slot, and moves
		/// focus off the edit controls.
		/// </summary>
		private void panelVials_Click(object sender, System.EventArgs e)
		{
			ResetTimer();
			this.comboBoxSoundNewSampleTime_SelectedIndexChanged(sender, e);
			coloredButtonClose.Focus();
		}

		/// <summary>
		/// The list runs backward from the eject time, so a higher index means an earlier time.
		/// </summary>
		private void UpDownNewSampleTime(bool up)
		{
			if (up)
			{
				comboBoxSoundNewSampleTime.SelectedIndex++;
			}
			else
			{
				comboBoxSoundNewSampleTime.SelectedIndex--;
			}
		}

		/// <summary>
		/// Moves the selection one item up the list, stopping at the first item.
		/// </summary>
		private void coloredButtonPrevious_Click(object sender, System.EventArgs e)
		{
			if (comboBoxSoundNewSampleTime.SelectedIndex > 0)
			{
				this.UpDownNewSampleTime(false);
			}
		}

		/// <summary>
		/// Moves the selection one item down the list, stopping at the last item.
		/// </summary>
		private void coloredButtonLater_Click(object sender, System.EventArgs e)
		{
			if (comboBoxSoundNewSampleTime.SelectedIndex < comboBoxSoundNewSampleTime.Items.Count - 1)
			{
				this.UpDownNewSampleTime(true);
			}
		}

		private void comboBoxSoundNewSampleTime_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ResetTimer();
		}

		private void vialIndicator4_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(4, vialIndicator4);
		}

		private void vialIndicator5_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(5, vialIndicator5);
		}

		private void vialIndicator6_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(6, vialIndicator6);
		}

		private void vialIndicator7_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(7, vialIndicator7);
		}

		private void vialIndicator8_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(8, vialIndicator8);
		}

		private void vialIndicator9_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(9, vialIndicator9);
		}

		private void vialIndicator10_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(10, vialIndicator10);
		}

		private void vialIndicator11_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(11, vialIndicator11);
		}

		private void vialIndicator12_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(12, vialIndicator12);
		}

		private void vialIndicator13_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(13, vialIndicator13);
		}

		private void vialIndicator14_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(14, vialIndicator14);
		}

		private void vialIndicator15_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(15, vialIndicator15);
		}

		private void vialIndicator16_Click(object sender, System.EventArgs e)
		{
			this.vialIndicatorClick(16, vialIndicator16);
		}

		private void labelTime_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Keeps indicator and store in step on every keystroke; the controller is told on focus
		/// loss.
		/// </summary>
		private void tbVialID_TextChanged(object sender, System.EventArgs e)
		{
			if (theLastVial != null)
			{
				theLastVial.VialID = tbVialID.Text;
				this.SetFormStatusVialID(theLastVial.VialNr, theLastVial.VialID);
			}
		}

		/// <summary>
		/// Commits the typed ID to indicator, store and controller, with the last user of the
		/// normal-sample application as operator.
		/// </summary>
		private void tbVialID_LostFocus(object sender, System.EventArgs e)
		{
			if (theLastVial != null)
			{
				theLastVial.VialID = this.tbVialID.Text;
				this.SetFormStatusVialID(theLastVial.VialNr, theLastVial.VialID);
				formInitial.theIViewController.SetVialID(theLastVial.VialNr, theLastVial.VialID);
				formInitial.theIViewController.SetOperatorIdentity(theLastVial.VialNr, MILEDEX.OSAccess.CLIA.GetLastUser(AuthorizeCathegory.NormalSamplesRunApplication));
			}
		}

		/// <summary>
		/// Unknown vial numbers are ignored.
		/// </summary>
		public void SetVialPatientPosition(int vial, int patientPosition)
		{
			MILEDEX.WinCEControls.VialIndicator vi = null;
			vi = FindIndicator(vial);
			if (vi == null)
			{
				return;
			}
			vi.Position = patientPosition;
		}

		private void BlockUrea(bool doBlock)
		{
		}

		/// <summary>
		/// Toggles one analyte tile. With a slot selected, the choice goes to the controller. The
		/// slot then becomes Ready when every tile is Empty, or drops from Ready to Vial otherwise.
		/// With no slot selected only the tile changes.
		/// </summary>
		private void ReagentVialStatus_Click(MILEDEX.WinCEControls.ReagentVialStatus rvs)
		{
			this.coloredButtonClose.Focus();
			if (rvs.Remaining == RemainingReagentEnum.Full)
			{
				rvs.Remaining = RemainingReagentEnum.Empty;
			}
			else
			{
				rvs.Remaining = RemainingReagentEnum.Full;
			}
			if (this.theLastVial != null)
			{
				formInitial.theIViewController.SetAnalyseForAnalyte(this.theLastVial.VialNr, rvs.AnalyteCode, rvs.Remaining == RemainingReagentEnum.Full);
				bool isReagentOk = true;
				foreach (object anObj in pnlReagentIndicators.Controls)
				{
					if (anObj is ReagentVialStatus)
					{
						rvs = (ReagentVialStatus)anObj;
						if (rvs.Remaining != RemainingReagentEnum.Empty)
						{
							isReagentOk = false;
						}
					}
				}
				if (isReagentOk)
				{
					theLastVial.Status = VialStatusEnum.Ready;
					formInitial.formStatus.SetVialStatus(theLastVial.VialNr, VialStatusEnum.Ready);
				}
				else if (theLastVial.Status == VialStatusEnum.Ready)
				{
					theLastVial.Status = VialStatusEnum.Vial;
					formInitial.formStatus.SetVialStatus(theLastVial.VialNr, VialStatusEnum.Vial);
				}
			}
		}

		private void reagentVialStatus1_OnClick(EventArgs e)
		{
			this.ReagentVialStatus_Click(reagentVialStatus1);
		}

		private void reagentVialStatus2_OnClick(EventArgs e)
		{
			this.ReagentVialStatus_Click(reagentVialStatus2);
		}

		private void reagentVialStatus3_OnClick(EventArgs e)
		{
			this.ReagentVialStatus_Click(reagentVialStatus3);
		}

		private void reagentVialStatus4_OnClick(EventArgs e)
		{
			this.ReagentVialStatus_Click(reagentVialStatus4);
		}

		private void reagentVialStatus5_OnClick(EventArgs e)
		{
			this.ReagentVialStatus_Click(reagentVialStatus5);
		}

		private void reagentVialStatus6_OnClick(EventArgs e)
		{
			this.ReagentVialStatus_Click(reagentVialStatus6);
		}

		/// <summary>
		/// A switch is refused, and the previous index restored, when the new item's text has at
		/// most 6 characters and the previous one's has more. E.g. going from a 9-character entry
		/// to a 4-character one is undone. An accepted switch is remembered and reloads the screen
		/// for position index + 1.
		/// </summary>
		private void cboxPatients_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboxPatients.SelectedIndex > -1)
			{
				if (cboxPatients.SelectedItem.ToString().Length <= 6 && LastSelectedIndex >= 0 && (cboxPatients.Items[LastSelectedIndex].ToString().Length > 6))
				{
					if (cboxPatients.SelectedIndex != this.LastSelectedIndex)
					{
						cboxPatients.SelectedIndex = this.LastSelectedIndex;
					}
				}
				else
				{
					LastSelectedIndex = cboxPatients.SelectedIndex;
					PrepareAfterPatientSwitch(cboxPatients.SelectedIndex + 1);
				}
			}
		}

		/// <summary>
		/// With SIP enabled, moves focus to the form and opens the SIP form for vial ID entry. It
		/// copies the label, the current ID and the function caption into it, raises its controls
		/// and selects the whole ID so typing replaces it.
		/// </summary>
		private void SIPFocusProcessing(object sender)
		{
			if (!IscusParameters.UseSIP) return;
			this.Focus();
			formInitial.SIPfor = SIPforEnum.VialID;
			this.formInitial.formSIP.labelVialID.Text = this.labelVialID.Text;
			this.formInitial.formSIP.tbVialID.Text = this.tbVialID.Text;
			this.formInitial.formSIP.lbFunc.Text = this.transparentLabel17.Text;
			this.formInitial.formSIP.lbFunc.Visible = true;
			this.formInitial.formSIP.pnVialID.BringToFront();
			this.formInitial.formSIP.lbFunc.BringToFront();
			this.formInitial.formSIP.btOK.BringToFront();
			this.formInitial.formSIP.btCancel.BringToFront();
			this.formInitial.formSIP.Show();
			this.formInitial.formSIP.tbVialID.Focus();
			this.formInitial.formSIP.tbVialID.SelectAll();
		}

		private void tbVialID_GotFocus(object sender, EventArgs e)
		{
			SIPFocusProcessing(sender);

		}

		/// <summary>
		/// Moves focus to Close, away from the combo and the ID box.
		/// </summary>
		private void panelTime_Click(object sender, EventArgs e)
		{
			coloredButtonClose.Focus();
		}

		private void comboBoxSoundNewSampleTime_Click(object sender, EventArgs e)
		{
			
		}
	}
}
