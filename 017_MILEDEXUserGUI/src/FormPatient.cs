/*
 * Runs the patient screen: up to eight patient slots, each edited through ID, name and notes
 * boxes, plus a four-row window onto the vials where each row's combo box assigns a catheter
 * location to one vial. Per-vial patient and catheter assignments live in formInitial.formStatus,
 * and per-slot patient data lives in theRegisteredPatients. The constructor seeds both from an XML
 * last-settings file via ReadSettings. DoChangeDialog commits edits: it validates them with
 * CheckLastPatientTextChange, rejects duplicate IDs, registers each slot through
 * theIViewController, then pushes catheter locations and rewrites the file. Guard flags keep
 * handlers from reacting to the form's own control changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using MILEDEX.Common;
using CML = MILEDEX.ViewLibrary;
using MILEDEX.WinCEControls;
using MILEDEX.Data;
using Microsoft.WindowsCE.Forms;
using MILEDEX.Common.GUI;
using MILEDEX.Common.GUI.Enums;
namespace MILEDEX.UserGUI {
    /// <summary>
    /// Summary description for FormPatient.
    /// </summary>
    public class FormPatient : MILEDEX.WinCEControls.FormWithTryAction, IForscusForms {
        /// <summary>
        /// Vial count, overwritten in the constructor from the hardware's NoOfVials. Only four
        /// vials show at once, so the highest first visible vial is NR_OF_VIALS-3 (13 for 16
        /// vials). Being public static, it is one value shared by every instance.
        /// </summary>
        public static int NR_OF_VIALS = 16;
        /// <summary>
        /// ReadSettings and WriteSettings combine this folder with LAST_SETTINGS_FILE for the local
        /// copy. Their SD card variant keeps the same file name and swaps only the folder.
        /// </summary>
        private const string STORAGE_DEVICE = @"\NAND Store\";
        private const string LAST_SETTINGS_FILE = "LastSettings.xml";
        /// <summary>
        /// Sizes theRegisteredPatients. WriteSettings, GetPatientID and the duplicate check in
        /// CheckLastPatientTextChange write the literal 8 for the same count, and the UI loops use
        /// IscusParameters.NrOfPatientPositions, so changing this constant alone does not move all
        /// of them.
        /// </summary>
        public const int MAX_NR_OF_PATIENTS = 8;
		/// <summary>
		/// Label texts filled by SetLabels, either from alias strings or from localized resources.
		/// They are public static, so every instance shares the values last set.
		/// </summary>
		public static string PatientString = "";
		public static string IDString = "";
		public static string FirstNameString = "";
		public static string LastNameString = "";
		public static string NotesString = "";
		public static string CatheterString = "";
		/// <summary>
		/// Text of the last item in every catheter combo. Choosing it opens new-catheter entry
		/// instead of assigning a location. cbCatheterPosition_SelectedIndexChanged matches it by
		/// string equality, so the combos must be rebuilt after SetLabels changes it.
		/// </summary>
		public static string NewCatheterString = "";
		private Label labelFirstName;
		private Label labelLastName;
		private Label labelIDNumber;
		private Label labelNote;
		/// <summary>
		/// Owning form. It supplies formStatus (vial state), theIViewController (patients,
		/// admissions, catheters), LocRM (strings), formSIP and formGraphs.
		/// </summary>
		private FormInitial formInitial;
		/// <summary>
		/// The combo that asked for a new catheter through the SIP form, and that vial's previous
		/// catheter. AddNewCatheterFromSipForm uses them to select the new entry or restore the old
		/// one.
		/// </summary>
		private ComboboxOwnerDrawn ComboBoxForSIPactions;
		private string defaultCatheterForSIPactions;
		private PictureBox picBatchVial1;
		private PictureBox picBatchVial2;
		private PictureBox picBatchVial3;
		private PictureBox picBatchVial4;
        /// <summary>
        /// Set whenever a catheter combo changes. While false, SetCatheterLocations skips pushing
        /// vial locations to the controller. It starts true so the first call always pushes.
        /// </summary>
        private bool combosDirty = true;
        /// <summary>
        /// 1-based number of the vial shown in the top row.
        /// </summary>
        private int _firstDisplayedPosition = 1;
        private int FirstDisplayedPosition 
        {
            get { return _firstDisplayedPosition; }
            set 
            { 
                // Any value outside 1..NR_OF_VIALS-3 is replaced by the top limit, not by 1. With
                // 16 vials: 5 stays 5, 14 becomes 13, and 0 also becomes 13. So a 0 from
                // FindFirstPositionForPatient scrolls to the last window.
                if (value < 1 || value > NR_OF_VIALS-3)
                    _firstDisplayedPosition = NR_OF_VIALS-3;
                else 
                    _firstDisplayedPosition = value; 
            }
        }
		/// <summary>
		/// Patient slot selector. SelectedIndex is the 0-based slot, and the slot number used
		/// elsewhere is SelectedIndex + 1.
		/// </summary>
		public ComboboxOwnerDrawn comboBoxPatientContainers;
		private TransparentPanel transparentPanel1;
		private TransparentLabel transparentLabel1;
		private TransparentLabel lblPatientList;
		private PictureBox pictureBox2;
		/// <summary>
		/// The four row labels. Each shows the vial number as indicator, the vial's patient
		/// position, and the text from GetPositionString.
		/// </summary>
		private TextBoxOwnerDrawn textBoxFirstPosition1;
		private TextBoxOwnerDrawn textBoxFirstPosition2;
		private TextBoxOwnerDrawn textBoxFirstPosition3;
		/// <summary>
		/// The designer gives it a range of 1..13, which matches NR_OF_VIALS-3 for 16 vials.
		/// myScrollbar1_IndexChanged repeats 13 as a literal.
		/// </summary>
		private MyScrollbar myScrollbar1;
		private TextBoxOwnerDrawn textBoxFirstPosition4;
		public ComboboxOwnerDrawn comboBoxCatheter1Position;
		public ComboboxOwnerDrawn comboBoxCatheter2Position;
		public ComboboxOwnerDrawn comboBoxCatheter3Position;
		public ComboboxOwnerDrawn comboBoxCatheter4Position;
        private TransparentPanel pnlClearPosition;
		private PictureBox pictureBox1;

        /// <summary>
        /// 0-based slot whose data the text boxes currently hold, or -1 before any slot is chosen.
        /// Several methods index theRegisteredPatients with it directly. WriteSettings returns at
        /// once while it is -1.
        /// </summary>
        public int LastSelectedPatientContainer = -1;
		
		/// <summary>
		/// Shows the new-patient button and the clear panel only when formStatus allows another
		/// patient at the selected slot number and aNewPatient is false. If aNewPatient is true, or
		/// the slot is not allowed, both are hidden.
		/// </summary>
		private void SetPatientButtons(bool aNewPatient) {
			//if false then all patients are already registered
			if (formInitial.formStatus.OKToShowAnotherPatient(comboBoxPatientContainers.SelectedIndex + 1)) {
				coloredButtonNewPatient.Visible = !aNewPatient;
				pnlClearPosition.Visible = !aNewPatient;
			}
			else {
				coloredButtonNewPatient.Visible = false;
				pnlClearPosition.Visible = false;
			}
		}
		/// <summary>
		/// Re-entry guard for WriteSettings. That method pumps messages with Application.DoEvents
		/// while waiting for the old file to vanish, so an event can call it again; the nested call
		/// returns at once.
		/// </summary>
		private bool isWritingSettings = false;
        // Since we are doing a lot of updating, we need to count the number of reads, to make it possible to know if we are in a read operation or not
        // We may get nasty effects when we write at the same time as we are reading.
		private int isReadingSettings = 0;       // Set this to 1 when in read operation
        // If number of failed attempts (see last if in WriteSettings), try again 
        private int nrOfDeleteAttemps = 0;       // Number of calls of the delete function
        /// <summary>
        /// Together with nrOfDeleteAttemps, these counts build up over the form's lifetime. They
        /// are only reported in the dialog WriteSettings shows after its last attempt fails.
        /// </summary>
        private int nrOfSuccessfulDeleteAttemps = 0;  // nr that succeeded
        private int nrOfSuccessfulWriteAttempts = 0;  // Nr that succeeded

		/// <summary>
		/// The four patient text boxes. UseSIP(false) detaches their input panels.
		/// </summary>
		public SIPTextBox textBoxNotes;
		public SIPTextBox textBoxFirstName;
        public SIPTextBox textBoxLastName;
		public SIPTextBox textBoxIDNumber;

		public ColoredButton coloredButtonNewPatient;
		/// <summary>
		/// While true, cbCatheterPosition_SelectedIndexChanged returns immediately. FixCombos,
		/// ReadSettings and the handler itself set it while they change combo selections, so
		/// selecting from code does not reassign vials.
		/// </summary>
		private bool NoIndexChangeUpdate = false;
		/// <summary>
		/// One entry per slot, holding ID, names, Note and the ThisIsANewPatient flag. Every entry
		/// is created in the constructor, so entries are not null afterwards unless replaced.
		/// </summary>
		public PatientDetailed [] theRegisteredPatients;
        /// <summary>
        /// Re-entry guard for SIPFocusProcessing, which moves focus itself and could otherwise be
        /// triggered again by a GotFocus event.
        /// </summary>
        private bool inSIPFocusProcessing = false;

        /// <summary>
        /// Set by DoChangeDialog whenever it returns ChangeDialogStatus.NoPatientRegistered, and
        /// cleared at the start of each call.
        /// </summary>
        bool noPatientRegistered = false;
        public bool NoPatientRegistered
        {
            get { return noPatientRegistered; }
            set { noPatientRegistered = value; }
        }

        /// <summary>
        /// Order matters here. Controls are built first, then every slot gets an empty
        /// PatientDetailed, then the local settings file fills LastSettings, and only then does
        /// formStatus take it over. ReadSettings runs before NR_OF_VIALS is read from the hardware,
        /// so any vial loop inside it uses the value set earlier.
        /// </summary>
        public FormPatient(FormInitial f) {
			InitializeComponent();

			formInitial = f;

            theRegisteredPatients = new PatientDetailed[MAX_NR_OF_PATIENTS];
            for (int i = 0; i < MAX_NR_OF_PATIENTS; i++)
                this.theRegisteredPatients[i] = new PatientDetailed();
			ReadSettings(false);
			formInitial.formStatus.SetLastSettingsThings();
            //Set the form status to the correct values
			string cat = "";
            
            NR_OF_VIALS = f.theIViewController.GetHardware().NoOfVials;

			// A later slot that names the same vial overwrites an earlier one. Example: slot 3
			// with catheter "A" at vial 5 sets vial 5 to location "A" and patient position 3. A
			// control-sample entry maps to position 999 instead, and UpdateLastSettings stores
			// that entry in every slot.
			for(int i = 0; i < MAX_NR_OF_PATIENTS; i++) {
				for(int j = 0; j < NR_OF_VIALS; j++) {
					cat = LastSettings.Position[i].Catheter[j];
					// "-" or an empty entry marks an unassigned vial. Such vials keep whatever the status form
					// already holds.
					if(cat != "-" && cat != ""){
						formInitial.formStatus.SetVialCatheterLocation(j + 1, cat);
						if(cat == FormInitial.ControlSampleString){
							formInitial.formStatus.SetVialPatientPosition(j + 1, 999);
						}
						else {
							formInitial.formStatus.SetVialPatientPosition(j + 1, i + 1);
						}					
					}
				}
			}			
		}

		/// <summary>
		/// With useSIP true the boxes keep their current input panels; only false changes anything,
		/// by clearing all four.
		/// </summary>
		public void UseSIP(bool useSIP) {
			if(useSIP) {
				return;
			}

			this.textBoxIDNumber.theInputPanel = null;
			this.textBoxLastName.theInputPanel = null;
			this.textBoxFirstName.theInputPanel = null;
			this.textBoxNotes.theInputPanel = null;
		}
				
		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Adds nothing beyond the base class cleanup.
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPatient));
			this.comboBoxPatientContainers = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.labelNote = new System.Windows.Forms.Label();
			this.labelIDNumber = new System.Windows.Forms.Label();
			this.labelLastName = new System.Windows.Forms.Label();
			this.labelFirstName = new System.Windows.Forms.Label();
			this.textBoxNotes = new MILEDEX.WinCEControls.SIPTextBox();
			this.coloredButtonNewPatient = new MILEDEX.WinCEControls.ColoredButton();
			this.textBoxIDNumber = new MILEDEX.WinCEControls.SIPTextBox();
			this.textBoxFirstName = new MILEDEX.WinCEControls.SIPTextBox();
			this.textBoxLastName = new MILEDEX.WinCEControls.SIPTextBox();
			this.picBatchVial1 = new System.Windows.Forms.PictureBox();
			this.picBatchVial2 = new System.Windows.Forms.PictureBox();
			this.picBatchVial3 = new System.Windows.Forms.PictureBox();
			this.picBatchVial4 = new System.Windows.Forms.PictureBox();
			this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lblPatientList = new MILEDEX.WinCEControls.TransparentLabel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.textBoxFirstPosition1 = new MILEDEX.WinCEControls.TextBoxOwnerDrawn();
			this.textBoxFirstPosition2 = new MILEDEX.WinCEControls.TextBoxOwnerDrawn();
			this.textBoxFirstPosition3 = new MILEDEX.WinCEControls.TextBoxOwnerDrawn();
			this.textBoxFirstPosition4 = new MILEDEX.WinCEControls.TextBoxOwnerDrawn();
			this.myScrollbar1 = new MILEDEX.WinCEControls.MyScrollbar();
			this.comboBoxCatheter1Position = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.comboBoxCatheter2Position = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.comboBoxCatheter3Position = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.comboBoxCatheter4Position = new MILEDEX.WinCEControls.ComboboxOwnerDrawn();
			this.pnlClearPosition = new MILEDEX.WinCEControls.TransparentPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// comboBoxPatientContainers
			// 
			this.comboBoxPatientContainers.AutoSize = false;
			this.comboBoxPatientContainers.BackColor = System.Drawing.Color.White;
			this.comboBoxPatientContainers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.comboBoxPatientContainers, "comboBoxPatientContainers");
			this.comboBoxPatientContainers.Indicator = MILEDEX.WinCEControls.IndicatorEnum.Circle;
			this.comboBoxPatientContainers.MaxShownItems = 8;
			this.comboBoxPatientContainers.Name = "comboBoxPatientContainers";
			this.comboBoxPatientContainers.SelectedIndex = -1;
			this.comboBoxPatientContainers.ShowingItems = false;
			this.comboBoxPatientContainers.Silent = false;
			this.comboBoxPatientContainers.TabStop = false;
			this.comboBoxPatientContainers.Click += new System.EventHandler(this.comboBoxPatientContainers_Click);
			this.comboBoxPatientContainers.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// labelNote
			// 
			resources.ApplyResources(this.labelNote, "labelNote");
			this.labelNote.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.labelNote.Name = "labelNote";
			// 
			// labelIDNumber
			// 
			resources.ApplyResources(this.labelIDNumber, "labelIDNumber");
			this.labelIDNumber.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.labelIDNumber.Name = "labelIDNumber";
			// 
			// labelLastName
			// 
			resources.ApplyResources(this.labelLastName, "labelLastName");
			this.labelLastName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.labelLastName.Name = "labelLastName";
			// 
			// labelFirstName
			// 
			resources.ApplyResources(this.labelFirstName, "labelFirstName");
			this.labelFirstName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.labelFirstName.Name = "labelFirstName";
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.AcceptsTab = true;
			this.textBoxNotes.DiacriticCharacters = true;
			resources.ApplyResources(this.textBoxNotes, "textBoxNotes");
			this.textBoxNotes.FolderProof = false;
			this.textBoxNotes.GreekCharacters = false;
			this.textBoxNotes.LastControl = null;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.NextControl = this.coloredButtonNewPatient;
			this.textBoxNotes.Numeric = false;
			this.textBoxNotes.RussianCharacters = false;
			this.textBoxNotes.theInputPanel = null;
			this.textBoxNotes.UpperCase = false;
			this.textBoxNotes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyDown);
			this.textBoxNotes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAny_KeyPress);
			this.textBoxNotes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyUp);
			this.textBoxNotes.GotFocus += new System.EventHandler(this.textBoxNotes_GotFocus);
			this.textBoxNotes.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxNotes.GreekCharacterChanged += new MILEDEX.WinCEControls.SIPTextBox.GreekCharacterChangedHandler(this.textBoxIDNumber_GreekCharacterChanged);
			this.textBoxNotes.LostFocus += new System.EventHandler(this.textBoxNotes_LostFocus);
			// 
			// coloredButtonNewPatient
			// 
			this.coloredButtonNewPatient.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.coloredButtonNewPatient.BackColorControl = null;
			this.coloredButtonNewPatient.Blink = 0;
			this.coloredButtonNewPatient.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.TextAndImage;
			resources.ApplyResources(this.coloredButtonNewPatient, "coloredButtonNewPatient");
			this.coloredButtonNewPatient.LastControl = null;
			this.coloredButtonNewPatient.MultipleLines = true;
			this.coloredButtonNewPatient.Name = "coloredButtonNewPatient";
			this.coloredButtonNewPatient.NextControl = this.textBoxIDNumber;
			this.coloredButtonNewPatient.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNewPatient.NormalImage")));
			this.coloredButtonNewPatient.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonNewPatient.PressedImage")));
			this.coloredButtonNewPatient.RepeatKey = false;
			this.coloredButtonNewPatient.TabStop = false;
			this.coloredButtonNewPatient.Transparent = false;
			this.coloredButtonNewPatient.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonNewPatient.Click += new System.EventHandler(this.coloredButtonNewPatient_Click);
			// 
			// textBoxIDNumber
			// 
			this.textBoxIDNumber.AcceptsTab = true;
			this.textBoxIDNumber.DiacriticCharacters = true;
			this.textBoxIDNumber.FolderProof = true;
			resources.ApplyResources(this.textBoxIDNumber, "textBoxIDNumber");
			this.textBoxIDNumber.GreekCharacters = false;
			this.textBoxIDNumber.LastControl = null;
			this.textBoxIDNumber.Name = "textBoxIDNumber";
			this.textBoxIDNumber.NextControl = this.textBoxFirstName;
			this.textBoxIDNumber.Numeric = false;
			this.textBoxIDNumber.RussianCharacters = false;
			this.textBoxIDNumber.theInputPanel = null;
			this.textBoxIDNumber.UpperCase = false;
			this.textBoxIDNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyDown);
			this.textBoxIDNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAny_KeyPress);
			this.textBoxIDNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyUp);
			this.textBoxIDNumber.GotFocus += new System.EventHandler(this.textBoxIDNumber_GotFocus);
			this.textBoxIDNumber.RussianCharacterChanged += new MILEDEX.WinCEControls.SIPTextBox.RussianCharacterChangedHandler(this.textBoxIDNumber_RussianCharacterChanged);
			this.textBoxIDNumber.TextChanged += new System.EventHandler(this.textBoxIDNumber_TextChanged);
			this.textBoxIDNumber.GreekCharacterChanged += new MILEDEX.WinCEControls.SIPTextBox.GreekCharacterChangedHandler(this.textBoxIDNumber_GreekCharacterChanged);
			this.textBoxIDNumber.LostFocus += new System.EventHandler(this.textBoxIDNumber_LostFocus);
			// 
			// textBoxFirstName
			// 
			this.textBoxFirstName.AcceptsTab = true;
			this.textBoxFirstName.DiacriticCharacters = true;
			resources.ApplyResources(this.textBoxFirstName, "textBoxFirstName");
			this.textBoxFirstName.FolderProof = false;
			this.textBoxFirstName.GreekCharacters = false;
			this.textBoxFirstName.LastControl = null;
			this.textBoxFirstName.Name = "textBoxFirstName";
			this.textBoxFirstName.NextControl = this.textBoxLastName;
			this.textBoxFirstName.Numeric = false;
			this.textBoxFirstName.RussianCharacters = false;
			this.textBoxFirstName.theInputPanel = null;
			this.textBoxFirstName.UpperCase = false;
			this.textBoxFirstName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyDown);
			this.textBoxFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAny_KeyPress);
			this.textBoxFirstName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyUp);
			this.textBoxFirstName.GotFocus += new System.EventHandler(this.textBoxFirstName_GotFocus);
			this.textBoxFirstName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxFirstName.GreekCharacterChanged += new MILEDEX.WinCEControls.SIPTextBox.GreekCharacterChangedHandler(this.textBoxIDNumber_GreekCharacterChanged);
			this.textBoxFirstName.LostFocus += new System.EventHandler(this.textBoxAny_LostFocus);
			// 
			// textBoxLastName
			// 
			this.textBoxLastName.AcceptsTab = true;
			this.textBoxLastName.DiacriticCharacters = true;
			resources.ApplyResources(this.textBoxLastName, "textBoxLastName");
			this.textBoxLastName.FolderProof = false;
			this.textBoxLastName.GreekCharacters = false;
			this.textBoxLastName.LastControl = null;
			this.textBoxLastName.Name = "textBoxLastName";
			this.textBoxLastName.NextControl = this.textBoxNotes;
			this.textBoxLastName.Numeric = false;
			this.textBoxLastName.RussianCharacters = false;
			this.textBoxLastName.theInputPanel = null;
			this.textBoxLastName.UpperCase = false;
			this.textBoxLastName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyDown);
			this.textBoxLastName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAny_KeyPress);
			this.textBoxLastName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxAny_KeyUp);
			this.textBoxLastName.GotFocus += new System.EventHandler(this.textBoxLastName_GotFocus);
			this.textBoxLastName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxLastName.GreekCharacterChanged += new MILEDEX.WinCEControls.SIPTextBox.GreekCharacterChangedHandler(this.textBoxIDNumber_GreekCharacterChanged);
			this.textBoxLastName.LostFocus += new System.EventHandler(this.textBoxAny_LostFocus);
			// 
			// picBatchVial1
			// 
			resources.ApplyResources(this.picBatchVial1, "picBatchVial1");
			this.picBatchVial1.Name = "picBatchVial1";
			// 
			// picBatchVial2
			// 
			resources.ApplyResources(this.picBatchVial2, "picBatchVial2");
			this.picBatchVial2.Name = "picBatchVial2";
			// 
			// picBatchVial3
			// 
			resources.ApplyResources(this.picBatchVial3, "picBatchVial3");
			this.picBatchVial3.Name = "picBatchVial3";
			// 
			// picBatchVial4
			// 
			resources.ApplyResources(this.picBatchVial4, "picBatchVial4");
			this.picBatchVial4.Name = "picBatchVial4";
			// 
			// transparentPanel1
			// 
			this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanel1.Framed = true;
			resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
			this.transparentPanel1.Name = "transparentPanel1";
			this.transparentPanel1.PenColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.transparentPanel1.Transparent = false;
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabel1.Blink = 0;
			resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
			this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel1.Transparent = false;
			// 
			// lblPatientList
			// 
			this.lblPatientList.AutoSize = false;
			this.lblPatientList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblPatientList.Blink = 0;
			resources.ApplyResources(this.lblPatientList, "lblPatientList");
			this.lblPatientList.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.lblPatientList.FrameColor = System.Drawing.Color.Black;
			this.lblPatientList.Framed = false;
			this.lblPatientList.Name = "lblPatientList";
			this.lblPatientList.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblPatientList.Transparent = false;
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			// 
			// textBoxFirstPosition1
			// 
			this.textBoxFirstPosition1.AutoSize = false;
			this.textBoxFirstPosition1.BackColor = System.Drawing.Color.White;
			this.textBoxFirstPosition1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.textBoxFirstPosition1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFirstPosition1.DownArrow = false;
			resources.ApplyResources(this.textBoxFirstPosition1, "textBoxFirstPosition1");
			this.textBoxFirstPosition1.Indicator = MILEDEX.WinCEControls.IndicatorEnum.CircleWithNumber;
			this.textBoxFirstPosition1.IndicatorNumber = 1;
			this.textBoxFirstPosition1.Name = "textBoxFirstPosition1";
			this.textBoxFirstPosition1.PatientPosition = 1;
			this.textBoxFirstPosition1.TabStop = false;
			this.textBoxFirstPosition1.TextAlign = MILEDEX.WinCEControls.TextAlignExtended.MiddleLeft;
			// 
			// textBoxFirstPosition2
			// 
			this.textBoxFirstPosition2.AutoSize = false;
			this.textBoxFirstPosition2.BackColor = System.Drawing.Color.White;
			this.textBoxFirstPosition2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.textBoxFirstPosition2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFirstPosition2.DownArrow = false;
			resources.ApplyResources(this.textBoxFirstPosition2, "textBoxFirstPosition2");
			this.textBoxFirstPosition2.Indicator = MILEDEX.WinCEControls.IndicatorEnum.CircleWithNumber;
			this.textBoxFirstPosition2.IndicatorNumber = 2;
			this.textBoxFirstPosition2.Name = "textBoxFirstPosition2";
			this.textBoxFirstPosition2.PatientPosition = 1;
			this.textBoxFirstPosition2.TabStop = false;
			this.textBoxFirstPosition2.TextAlign = MILEDEX.WinCEControls.TextAlignExtended.MiddleLeft;
			// 
			// textBoxFirstPosition3
			// 
			this.textBoxFirstPosition3.AutoSize = false;
			this.textBoxFirstPosition3.BackColor = System.Drawing.Color.White;
			this.textBoxFirstPosition3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.textBoxFirstPosition3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFirstPosition3.DownArrow = false;
			resources.ApplyResources(this.textBoxFirstPosition3, "textBoxFirstPosition3");
			this.textBoxFirstPosition3.Indicator = MILEDEX.WinCEControls.IndicatorEnum.CircleWithNumber;
			this.textBoxFirstPosition3.IndicatorNumber = 3;
			this.textBoxFirstPosition3.Name = "textBoxFirstPosition3";
			this.textBoxFirstPosition3.PatientPosition = 1;
			this.textBoxFirstPosition3.TabStop = false;
			this.textBoxFirstPosition3.TextAlign = MILEDEX.WinCEControls.TextAlignExtended.MiddleLeft;
			// 
			// textBoxFirstPosition4
			// 
			this.textBoxFirstPosition4.AutoSize = false;
			this.textBoxFirstPosition4.BackColor = System.Drawing.Color.White;
			this.textBoxFirstPosition4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.textBoxFirstPosition4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFirstPosition4.DownArrow = false;
			resources.ApplyResources(this.textBoxFirstPosition4, "textBoxFirstPosition4");
			this.textBoxFirstPosition4.Indicator = MILEDEX.WinCEControls.IndicatorEnum.CircleWithNumber;
			this.textBoxFirstPosition4.IndicatorNumber = 4;
			this.textBoxFirstPosition4.Name = "textBoxFirstPosition4";
			this.textBoxFirstPosition4.PatientPosition = 999;
			this.textBoxFirstPosition4.TabStop = false;
			this.textBoxFirstPosition4.TextAlign = MILEDEX.WinCEControls.TextAlignExtended.MiddleLeft;
			// 
			// myScrollbar1
			// 
			this.myScrollbar1.BackColor = System.Drawing.Color.White;
			this.myScrollbar1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.myScrollbar1.Index = 1;
			this.myScrollbar1.LargeChange = 2;
			resources.ApplyResources(this.myScrollbar1, "myScrollbar1");
			this.myScrollbar1.Maximum = 13;
			this.myScrollbar1.Minimum = 1;
			this.myScrollbar1.Name = "myScrollbar1";
			this.myScrollbar1.Silent = false;
			this.myScrollbar1.TabStop = false;
			this.myScrollbar1.Value = 1;
			this.myScrollbar1.IndexChanged += new System.EventHandler(this.myScrollbar1_IndexChanged);
			// 
			// comboBoxCatheter1Position
			// 
			this.comboBoxCatheter1Position.AutoSize = true;
			this.comboBoxCatheter1Position.BackColor = System.Drawing.Color.White;
			this.comboBoxCatheter1Position.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.comboBoxCatheter1Position, "comboBoxCatheter1Position");
			this.comboBoxCatheter1Position.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.comboBoxCatheter1Position.MaxShownItems = 6;
			this.comboBoxCatheter1Position.Name = "comboBoxCatheter1Position";
			this.comboBoxCatheter1Position.SelectedIndex = -1;
			this.comboBoxCatheter1Position.ShowingItems = false;
			this.comboBoxCatheter1Position.Silent = false;
			this.comboBoxCatheter1Position.TabStop = false;
			this.comboBoxCatheter1Position.SelectedIndexChanged += new System.EventHandler(this.comboBoxCatheter1Position_SelectedIndexChanged);
			// 
			// comboBoxCatheter2Position
			// 
			this.comboBoxCatheter2Position.AutoSize = true;
			this.comboBoxCatheter2Position.BackColor = System.Drawing.Color.White;
			this.comboBoxCatheter2Position.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.comboBoxCatheter2Position, "comboBoxCatheter2Position");
			this.comboBoxCatheter2Position.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.comboBoxCatheter2Position.MaxShownItems = 6;
			this.comboBoxCatheter2Position.Name = "comboBoxCatheter2Position";
			this.comboBoxCatheter2Position.SelectedIndex = -1;
			this.comboBoxCatheter2Position.ShowingItems = false;
			this.comboBoxCatheter2Position.Silent = false;
			this.comboBoxCatheter2Position.TabStop = false;
			this.comboBoxCatheter2Position.SelectedIndexChanged += new System.EventHandler(this.comboBoxCatheter2Position_SelectedIndexChanged);
			// 
			// comboBoxCatheter3Position
			// 
			this.comboBoxCatheter3Position.AutoSize = true;
			this.comboBoxCatheter3Position.BackColor = System.Drawing.Color.White;
			this.comboBoxCatheter3Position.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.comboBoxCatheter3Position, "comboBoxCatheter3Position");
			this.comboBoxCatheter3Position.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.comboBoxCatheter3Position.MaxShownItems = 6;
			this.comboBoxCatheter3Position.Name = "comboBoxCatheter3Position";
			this.comboBoxCatheter3Position.SelectedIndex = -1;
			this.comboBoxCatheter3Position.ShowingItems = false;
			this.comboBoxCatheter3Position.Silent = false;
			this.comboBoxCatheter3Position.TabStop = false;
			this.comboBoxCatheter3Position.SelectedIndexChanged += new System.EventHandler(this.comboBoxCatheter3Position_SelectedIndexChanged);
			// 
			// comboBoxCatheter4Position
			// 
			this.comboBoxCatheter4Position.AutoSize = true;
			this.comboBoxCatheter4Position.BackColor = System.Drawing.Color.White;
			this.comboBoxCatheter4Position.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.comboBoxCatheter4Position, "comboBoxCatheter4Position");
			this.comboBoxCatheter4Position.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.comboBoxCatheter4Position.MaxShownItems = 6;
			this.comboBoxCatheter4Position.Name = "comboBoxCatheter4Position";
			this.comboBoxCatheter4Position.SelectedIndex = -1;
			this.comboBoxCatheter4Position.ShowingItems = false;
			this.comboBoxCatheter4Position.Silent = false;
			this.comboBoxCatheter4Position.TabStop = false;
			this.comboBoxCatheter4Position.SelectedIndexChanged += new System.EventHandler(this.comboBoxCatheter4Position_SelectedIndexChanged);
			// 
			// pnlClearPosition
			// 
			this.pnlClearPosition.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.pnlClearPosition.Framed = true;
			resources.ApplyResources(this.pnlClearPosition, "pnlClearPosition");
			this.pnlClearPosition.Name = "pnlClearPosition";
			this.pnlClearPosition.PenColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(153)), ((System.Byte)(153)));
			this.pnlClearPosition.Transparent = false;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			// 
			// FormPatient
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.comboBoxCatheter1Position);
			this.Controls.Add(this.myScrollbar1);
			this.Controls.Add(this.textBoxFirstPosition4);
			this.Controls.Add(this.textBoxFirstPosition3);
			this.Controls.Add(this.textBoxFirstPosition2);
			this.Controls.Add(this.textBoxFirstPosition1);
			this.Controls.Add(this.comboBoxPatientContainers);
			this.Controls.Add(this.lblPatientList);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.transparentPanel1);
			this.Controls.Add(this.coloredButtonNewPatient);
			this.Controls.Add(this.labelIDNumber);
			this.Controls.Add(this.textBoxLastName);
			this.Controls.Add(this.labelLastName);
			this.Controls.Add(this.labelFirstName);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.textBoxIDNumber);
			this.Controls.Add(this.textBoxFirstName);
			this.Controls.Add(this.labelNote);
			this.Controls.Add(this.comboBoxCatheter2Position);
			this.Controls.Add(this.comboBoxCatheter3Position);
			this.Controls.Add(this.comboBoxCatheter4Position);
			this.Controls.Add(this.pnlClearPosition);
			this.Controls.Add(this.picBatchVial1);
			this.Controls.Add(this.picBatchVial2);
			this.Controls.Add(this.picBatchVial4);
			this.Controls.Add(this.picBatchVial3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPatient";
			this.Load += new System.EventHandler(this.FormPatient_Load);
			this.LostFocus += new System.EventHandler(this.FormPatient_LostFocus);
			this.GotFocus += new System.EventHandler(this.FormPatient_GotFocus);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPatient_MouseDown);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Has an empty body, so the calls to it in this file change nothing.
		/// </summary>
		public void FixContinueLastPatientButton(int patientIndex, bool forceBlank, bool onlyText) {
		}

		/// <summary>
		/// Registers 1-based slot patientNr and returns true when it ends with a usable admission.
		/// An existing active admission is matched by ID; otherwise a new one is started on the
		/// slot's vials. For the selected slot, an existing admission gets its vials reassigned,
		/// and an ID edit must be confirmed. Finally the stored patient and the admission are
		/// brought in line with the slot. The slot's ThisIsANewPatient flag is cleared on success.
		/// </summary>
		private bool RegisterPatient(int patientNr) {
			Patient p;
			// String == does not throw on null, so this test and the next both just reject a slot
			// without an ID.
			if(((Patient)theRegisteredPatients[patientNr-1]).PatientID == "") {
				return false;
			}

			if(((Patient)theRegisteredPatients[patientNr-1]).PatientID == null) {
				return false;
			}

			bool ThisIsANewPatient = false;
			
			PatientAdmission m = null;
			// IDs are compared exactly here, including case. The duplicate checks elsewhere ignore
			// case.
			PatientAdmission[] pa = formInitial.theIViewController.GetActiveAdmissions();
			for(int i = 0; i < pa.Length; i++) {
				if(pa[i].PatientID == ((Patient)theRegisteredPatients[patientNr-1]).PatientID) {
					m = pa[i];
					break;
				}
			}

			// No active admission for this ID, so one is started on the vials formStatus gives
			// this slot. Example: vials 2 and 7 at position patientNr give positions [2, 7].
			if (null == m) {
				int[] positions = GetVialLocations(patientNr);
				m = formInitial.theIViewController.BeginNewAdmission(positions);
				p = new Patient(((Patient)theRegisteredPatients[patientNr-1]).PatientID, ((Patient)theRegisteredPatients[patientNr-1]).FirstName, ((Patient)theRegisteredPatients[patientNr-1]).LastName);
				formInitial.theIViewController.UpdateAdmission(m, p, theRegisteredPatients[patientNr-1].Note);
				ThisIsANewPatient = true;
			}

			// Reached only when BeginNewAdmission returned null.
			if(null == m) {
				FormYesNo.ShowDialog((formInitial.LocRM.GetString("strErrorCreatingPatientAdmission")));
				return false;
			}

			// Only the selected slot has live edits in the text boxes. Other slots use their
			// stored data, as the comment in the else branch explains.
			if(patientNr-1 == comboBoxPatientContainers.SelectedIndex) {
				p = new Patient(textBoxIDNumber.Text, textBoxFirstName.Text, textBoxLastName.Text);
				if (false == ThisIsANewPatient && "" != m.PatientID) {
					//find positions for the already present patient and reassign vials accodingly
					int temp=0;
					// Counts first and then fills, like GetVialLocations, so the array is exactly
					// the size of the slot's vial list.
					for(int i = 0; i < NR_OF_VIALS; i++) {
						if(formInitial.formStatus.GetVialPosition(i + 1) == patientNr) {
							temp++;
						}
					}
					int[] position = new int[temp];
					temp=0;
					for(int i = 0; i < NR_OF_VIALS; i++) {
						if(formInitial.formStatus.GetVialPosition(i + 1) == patientNr) {
							position[temp] = i + 1;
							temp++;
						}
					}
					formInitial.theIViewController.ReassignVialLocations(m, position);
					// The ID in the box differs from the admission's ID on a slot that is not
					// flagged new, so the change is treated as a rename and must be confirmed.
					if(m.PatientID != textBoxIDNumber.Text && theRegisteredPatients[patientNr-1].ThisIsANewPatient == false) {
						Cursor defaultCursor = Cursor.Current;
						Cursor.Current = Cursors.Default;
						// The cursor is forced to default while the dialog is open and restored on
						// both outcomes. Declining puts the stored slot data back into the boxes
						// and returns false without touching the admission's patient data.
						if(FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strUpdatePatient"), m.PatientID, p.PatientID), MessageBoxButtons.YesNo) != DialogResult.Yes) {
							if(patientNr-1 == comboBoxPatientContainers.SelectedIndex) {
								textBoxIDNumber.Text = ((Patient)theRegisteredPatients[patientNr-1]).PatientID;
								textBoxFirstName.Text = ((Patient)theRegisteredPatients[patientNr-1]).FirstName;
								textBoxLastName.Text = ((Patient)theRegisteredPatients[patientNr-1]).LastName;
								textBoxNotes.Text = theRegisteredPatients[patientNr-1].Note;
							}
							Cursor.Current = defaultCursor;
							return false;
						}
						((Patient)theRegisteredPatients[patientNr-1]).PatientID = textBoxIDNumber.Text;
						((Patient)theRegisteredPatients[patientNr-1]).FirstName = textBoxFirstName.Text;
						((Patient)theRegisteredPatients[patientNr-1]).LastName = textBoxLastName.Text;
						theRegisteredPatients[patientNr-1].Note = textBoxNotes.Text;
						Cursor.Current = defaultCursor;
					}
				}
			}
			else {
				p = new Patient(((Patient)theRegisteredPatients[patientNr-1]).PatientID, ((Patient)theRegisteredPatients[patientNr-1]).FirstName, ((Patient)theRegisteredPatients[patientNr-1]).LastName);
				//** above should be patient info in registred patients, not the info in the boxes as that will rename patients based on info of next patient. 
			}							
			Patient patient = null;
			// Looks up the stored patient record by the admission's ID to decide which update is
			// needed.
			Patient[] ap = formInitial.theIViewController.GetAllPatients();
			for(int i = 0; i < ap.Length; i++) {
				if(ap[i].PatientID == m.PatientID) {
					patient = ap[i];
					break;
				}
			}

			// No stored patient yet: attaching p and the slot's note to the admission is enough,
			// and formGraphs is restarted.
			if(null == patient) {
				formInitial.theIViewController.UpdateAdmission(m, p, theRegisteredPatients[patientNr-1].Note);					
				formInitial.formGraphs.Start(false);
			}
			else if(patient.PatientID != ((Patient)theRegisteredPatients[patientNr-1]).PatientID || m.Note != theRegisteredPatients[patientNr-1].Note ||
				patient.FirstName != ((Patient)theRegisteredPatients[patientNr-1]).FirstName || patient.LastName != ((Patient)theRegisteredPatients[patientNr-1]).LastName) {
				// UpdatePatient runs only when both the stored and the slot IDs are non-empty. The
				// admission is updated in either case.
				if(patient.PatientID != "" && ((Patient)theRegisteredPatients[patientNr-1]).PatientID != "") {
					formInitial.theIViewController.UpdatePatient(m.PatientID, p);
				}
				formInitial.theIViewController.UpdateAdmission(m, p, theRegisteredPatients[patientNr-1].Note);
				formInitial.formGraphs.Start(false);
			}
			
			// From now on CheckLastPatientTextChange treats this slot as established, so a later
			// ID edit goes through the rename path.
			theRegisteredPatients[patientNr-1].ThisIsANewPatient=false;
			
			return true;
		}
		
		
        /// <summary>
        /// For every active admission and every slot with the same ID, collects the vials whose
        /// status Position equals that slot number and hands them to the controller. Example: slot
        /// 2 holds ID "X" and vials 3 and 4 have Position 2, so the admission gets [3, 4]. The list
        /// is cleared before each match.
        /// </summary>
        public void ReassignVialsForActiveAdmissions()
        {
            //loops through the active admissions
            ArrayList vialPositions = new ArrayList();
            foreach (PatientAdmission admission in formInitial.theIViewController.GetActiveAdmissions())
                for(int position = 1; position <= MAX_NR_OF_PATIENTS; position++){
                    if (theRegisteredPatients[position - 1] != null && admission.PatientID.Equals(theRegisteredPatients[position - 1].PatientID))
                    {
                        vialPositions.Clear();
                        for (int vialnr = 1; vialnr <= NR_OF_VIALS; vialnr++)
                        {
                            if (formInitial.formStatus.FindVialStatus(vialnr).Position == position)
                                vialPositions.Add(vialnr);
                        }
                        formInitial.theIViewController.ReassignVialLocations(admission, (int[])vialPositions.ToArray(typeof(int)));
                    }
                }
        }

        /// <summary>
        /// Pushes every vial's location from formStatus to the controller, with vial numbers as
        /// 1-based uint. It does nothing while combosDirty is false, and clears the flag after
        /// pushing.
        /// </summary>
        public void SetCatheterLocations()
        {
            if (!combosDirty)
                return;
            
            for (int i = 0; i < NR_OF_VIALS; i++) 
            {
                formInitial.theIViewController.SetCatheterLocation((uint)(i + 1), formInitial.formStatus.GetVialCatheterLocation(i + 1));
            }
            combosDirty = false;
        }
		

		/// <summary>
		/// Returns the 1-based vials whose formStatus position equals patientNr, in ascending
		/// order, or an empty array if there are none. Two passes: the first counts and the second
		/// fills. Example: vials 1 and 5 match, so temp becomes 2 and the result is [1, 5].
		/// </summary>
		public int[] GetVialLocations(int patientNr) {
			int temp=0;
			for(int i = 0; i < NR_OF_VIALS; i++) {
				if(formInitial.formStatus.GetVialPosition(i + 1) == patientNr) {
					temp++;
				}
			}
			int[] positions = new int[temp];
			temp=0;
			for(int i = 0; i < NR_OF_VIALS; i++) {
				if(formInitial.formStatus.GetVialPosition(i + 1) == patientNr) {
					positions[temp++] = i + 1;
				}
			}
			return positions;
		}


		/// <summary>
		/// Copies each slot's ID, names and notes into LastSettings, then rebuilds the per-vial
		/// catheter table from formStatus. For each vial, every slot's entry is reset to "-" first,
		/// and then only the owning slot gets the vial's location. Example: vial 4 at position 2
		/// with catheter "A" gives Position[1].Catheter[3] = "A", with "-" everywhere else.
		/// </summary>
		private void UpdateLastSettings() {
			for(int i=0;i<MAX_NR_OF_PATIENTS;i++){
				LastSettings.Position[i].PatientID = ((Patient)theRegisteredPatients[i]).PatientID;
				LastSettings.Position[i].FirstName = ((Patient)theRegisteredPatients[i]).FirstName;
				LastSettings.Position[i].LastName = ((Patient)theRegisteredPatients[i]).LastName;
				LastSettings.Position[i].Notes = theRegisteredPatients[i].Note;
			}	
			for(int j=0;j<NR_OF_VIALS;j++){
				for(int i=0;i<MAX_NR_OF_PATIENTS;i++){
					LastSettings.Position[i].Catheter[j]="-";
				}
				// Positions above zero are assigned vials; 999 marks a control-sample vial. Zero
				// or below means unassigned.
				if(formInitial.formStatus.GetVialPosition(j+1)>0){
					if(formInitial.formStatus.GetVialPosition(j+1)==999){
						// A control-sample vial has no owning slot, so every slot stores the
						// control-sample string. This is why the constructor maps it back to 999
						// from whichever slot it reads last.
						for(int i=0;i<MAX_NR_OF_PATIENTS;i++){
							LastSettings.Position[i].Catheter[j] = FormInitial.ControlSampleString;
						}
					}else{
						LastSettings.Position[formInitial.formStatus.GetVialPosition(j+1)-1].Catheter[j] = formInitial.formStatus.GetVialCatheterLocation(j+1);
					}
					// Writes the same values back, which also passes the position on to
					// formForscusVials and re-applies it in formStatus.
					formInitial.formStatus.SetVialPatientPosition(j+1, formInitial.formStatus.GetVialPosition(j+1));
					formInitial.formGraphs.formForscusVials.SetVialPatientPosition(j+1, formInitial.formStatus.GetVialPosition(j+1));
					formInitial.formStatus.SetVialCatheterLocation(j+1, formInitial.formStatus.GetVialCatheterLocation(j+1));
				}else{
					// Unassigned vials are normalised to "-" and position 0 in both formStatus and
					// formForscusVials.
					formInitial.formStatus.SetVialCatheterLocation(j+1, "-");
					formInitial.formStatus.SetVialPatientPosition(j+1, 0);
					formInitial.formGraphs.formForscusVials.SetVialPatientPosition(j+1, 0);
				}
			}			
		}
				
		/// <summary>
		/// Commits the patient screen and reports the outcome. It validates the current slot's
		/// edits, folds any text-box changes into the slot, and rejects duplicate IDs across slots.
		/// It then registers every slot under a wait message, settles the selection, and on success
		/// saves catheter locations and the settings file. Each result also records whether no
		/// patient was registered.
		/// </summary>
		public ChangeDialogStatus DoChangeDialog() {
            NoPatientRegistered = false;
            
			// A refused rename or a rejected duplicate entered in the boxes stops the commit
			// before anything is registered.
			if (!CheckLastPatientTextChange(0)) {
                NoPatientRegistered = true;
				return ChangeDialogStatus.NoPatientRegistered;
			}

			bool doCombosFix = false;
			// If the boxes differ from the stored data of the last selected slot,
			// FixPatientSelection(true) copies them into the slot so that RegisterPatient sees
			// them.
			if(LastSelectedPatientContainer>=0) {
				// did we make any changes
				if(((Patient)theRegisteredPatients[LastSelectedPatientContainer]).PatientID != textBoxIDNumber.Text) {
					doCombosFix = true;
				}
				if(((Patient)theRegisteredPatients[LastSelectedPatientContainer]).FirstName != textBoxFirstName.Text) {
					doCombosFix = true;
				}
				if(((Patient)theRegisteredPatients[LastSelectedPatientContainer]).LastName != textBoxLastName.Text) {
					doCombosFix = true;
				}
				if(theRegisteredPatients[LastSelectedPatientContainer].Note != textBoxNotes.Text) {
					doCombosFix = true;
				}
			}

			if(doCombosFix) {
				FixPatientSelection(true);
			}

			// Compares every pair of slots, ignoring case, and skips null or empty IDs. Example:
			// "ab12" in slot 1 and "AB12" in slot 4 count as duplicates. This returns before the
			// status form is disabled, so the finally below does not run for it.
			for (int i = 0; i < MAX_NR_OF_PATIENTS-1; i++) {
				if (((Patient)theRegisteredPatients[i]).PatientID != null) {
					for (int j = i + 1; j < MAX_NR_OF_PATIENTS; j++) {
						if (((Patient)theRegisteredPatients[j]).PatientID != null &&
							((Patient)theRegisteredPatients[i]).PatientID.Length != 0 &&
							((Patient)theRegisteredPatients[j]).PatientID.Length != 0 &&
							((Patient)theRegisteredPatients[i]).PatientID.ToUpper() == ((Patient)theRegisteredPatients[j]).PatientID.ToUpper()) {
							FormYesNo.ShowDialog(formInitial.LocRM.GetString("strRemoveRenameID"),
								String.Format(formInitial.LocRM.GetString("strDuplicatePatientID"), IDString, ((Patient)theRegisteredPatients[i]).PatientID));
							return ChangeDialogStatus.TwoPatientIDsIdentical;
						}
					}
				}
			}

			// unlock forms while waiting
			formInitial.FormStatusEnable(false);
			// The wait cursor, the muted sound and the disabled status form are all undone in the
			// outer finally, on every return path after this point.
			Cursor.Current=Cursors.WaitCursor;
			
			bool silent = MILEDEX.WinCEControls.Sound.Silent;
			MILEDEX.WinCEControls.Sound.Silent = true;
			try 
			{
				bool returnvalue = false;
				// registered marks which 0-based slots succeeded. firstToRegister keeps the lowest
				// of them and is used to move the selection.
				bool[] registered = new bool[IscusParameters.NrOfPatientPositions];
				int firstToRegister = -1;

				for (int i = 0; i < registered.Length; i++) registered[i] = false;

				string pw = formInitial.LocRM.GetString("strPleaseWait");
				try 
				{
					// show the "please wait while registering new patients" message
					for (int i = 0; i < IscusParameters.NrOfPatientPositions; i++) 
					{
						// One progress message per slot. DoEvents lets it paint before
						// RegisterPatient, which may open dialogs or block.
						string s = pw + String.Format("\nP{0}: .", i+1);
						FormYesNo.Show(s);
						Application.DoEvents();
						if (RegisterPatient(i+1)) 
						{
							registered[i] = true;
							returnvalue = true;
							if (firstToRegister < 0) 
							{
								firstToRegister = i;
							}
						}
					}
                } finally {
					// The progress message is hidden even when RegisterPatient throws.
					FormYesNo.DoHide();
				}

				// If nothing is selected, or the selected slot did not register, the selection
				// moves to the first registered slot. Example: slot 3 is selected and empty while
				// slots 1 and 4 register, so index 0 is selected.
				if ((comboBoxPatientContainers.SelectedIndex < 0 || !registered[comboBoxPatientContainers.SelectedIndex]) && firstToRegister >= 0) {
					comboBoxPatientContainers.SelectedIndex = firstToRegister;
				}
				FixOtherCombos();

				if (returnvalue) 
				{
					// Order matters: catheter locations go to the controller first, then
					// LastSettings is rebuilt from formStatus, and only then is the file written
					// from LastSettings.
					SetCatheterLocations();
					UpdateLastSettings();
					WriteSettings(false);
					formInitial.AutomaticPrintoutAllowed = true;
					return ChangeDialogStatus.AtLeastOnePatientRegistered;
				}
				else 
				{
					// No slot registered, but the ID box has text. The current selection is saved,
					// the boxes are copied into that slot, and only that slot is tried again.
					if (textBoxIDNumber.Text != "") 
					{
						// just in this case all the rest worked out fine so reregister now...
						// Save last selection
						LastSelectedPatientContainer = comboBoxPatientContainers.SelectedIndex;
						FixPatientSelection(true);
						if (RegisterPatient(LastSelectedPatientContainer+1))					
						{
							return ChangeDialogStatus.AtLeastOnePatientRegistered;
						}
						else 
						{
							return ChangeDialogStatus.None;
						}
					}
					else 
					{
						// take care about notes and other settings
						UpdateLastSettings();
						// Notes and other settings are still saved, although WriteSettings returns
						// without writing while LastSelectedPatientContainer is -1.
						WriteSettings(false);

						Cursor.Current=Cursors.Default;

						FormYesNo.ShowDialog(formInitial.LocRM.GetString("strEnterPatientID"));
                        NoPatientRegistered = true;
						return ChangeDialogStatus.NoPatientRegistered;
					}
				}
			} 
			finally 
			{
				// Re-enables the status form on the patient tab and restores the saved sound
				// setting and the cursor, whatever path left the try.
				formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditPatient);
				MILEDEX.WinCEControls.Sound.Silent = silent;
				Cursor.Current=Cursors.Default;
			}
			
		}

		/// <summary>
		/// Takes a 1-based slot number and sets the patient combo's SelectedIndex to slot - 1.
		/// Numbers outside 1..NrOfPatientPositions are ignored.
		/// </summary>
		public void SetActivePatient(int patientNr) {
			if(patientNr > 0 && patientNr <= IscusParameters.NrOfPatientPositions) {
				comboBoxPatientContainers.SelectedIndex = patientNr - 1;
			}
		}

		/// <summary>
		/// Passes the 1-based selected slot to formGraphs. With no selection this is 0.
		/// </summary>
		public void FixOtherCombos() {
			formInitial.formGraphs.FixOtherCombos(comboBoxPatientContainers.SelectedIndex + 1);
		}


		/// <summary>
		/// Refreshes the PatientPosition of the four row labels for vials FirstDisplayedPosition to
		/// FirstDisplayedPosition+3. Example: first vial 5 covers vials 5 to 8.
		/// </summary>
		public void SetPatientPositions() {
			for(int i=1; i<=4; i++) {
				GetTextBox(i).PatientPosition = formInitial.formStatus.GetVialPosition(FirstDisplayedPosition+i-1);
			}
		}

		/// <summary>
		/// Maps visible rows 1 to 4 to their label and returns null for any other number.
		/// </summary>
		private TextBoxOwnerDrawn GetTextBox(int PositionNr){
			switch(PositionNr){
				case 1: return textBoxFirstPosition1; 
				case 2: return textBoxFirstPosition2;
				case 3: return textBoxFirstPosition3;
				case 4: return textBoxFirstPosition4;
				default: return null;
			}
		}
		
		/// <summary>
		/// Assigns aCatheterName to vial fPos + cboxNumber - 1 and derives the vial's patient
		/// position from it. Example: fPos 5 and combo 3 give vial 7. "-" gives position 0, the
		/// control-sample string gives 999, and anything else gives PositionNr + 1, because callers
		/// pass the 0-based slot index. ShowPositionsAndLabels, run in the caller's finally,
		/// rewrites the row labels afterwards.
		/// </summary>
		private void FixVialLocations(int fPos, int cboxNumber, int PositionNr, string aCatheterName) {
			//reassign vial location;		
			int Position=fPos+cboxNumber-1;
			formInitial.formStatus.SetVialCatheterLocation(Position, aCatheterName);
			int aPatientPosition;
			if(aCatheterName=="-")
				aPatientPosition=0;
			else
				if(aCatheterName == FormInitial.ControlSampleString)
					aPatientPosition=999;
				else
					aPatientPosition=PositionNr+1;
						
			formInitial.formStatus.SetVialPatientPosition(Position, aPatientPosition);
			formInitial.formGraphs.formForscusVials.SetVialPatientPosition(Position, aPatientPosition);
			formInitial.formStatus.SetVialCatheterLocation(Position, aCatheterName);
			GetTextBox(cboxNumber).PatientPosition=Position;
		}


		/// <summary>
		/// Adds a catheter location to the controller unless an exactly equal (case-sensitive)
		/// entry exists, and refreshes IscusParameters with the sorted list. Returns false for an
		/// existing name. The combos are left to the caller.
		/// </summary>
		private bool AddCatheterLocation(string aCatheter) {
			foreach (string catloc in formInitial.theIViewController.GetCatheterLocations()) 
            {
				if (catloc.Equals(aCatheter)) 
					return false;
			}
			
			formInitial.theIViewController.AddCatheterLocation(aCatheter);
			IscusParameters.UpdateCatheters(formInitial.GetCatheterLocationsSorted());
			return true;
		}
        /// <summary>
        /// Removes the location from all four row combos. A combo that does not contain it is left
        /// unchanged.
        /// </summary>
        public void DeleteCatheterLocationFromAllCombos(string aCatheter)
        {
            DeleteCatheterLocation(comboBoxCatheter1Position, aCatheter);
            DeleteCatheterLocation(comboBoxCatheter2Position, aCatheter);
            DeleteCatheterLocation(comboBoxCatheter3Position, aCatheter);
            DeleteCatheterLocation(comboBoxCatheter4Position, aCatheter);
        }

        private void DeleteCatheterLocation(ComboboxOwnerDrawn aCombo, string aCatheter)
        {
            int selidx = aCombo.Items.IndexOf(aCatheter);
            if (selidx >= 0) {
                aCombo.Items.RemoveAt(selidx);
            }
        }

        /// <summary>
        /// Adds the location to all four combos without changing any selection.
        /// </summary>
        public void AddCatheterLocationToAllCombos(string aCatheter)
        {
            AddItemAndSelectEventually(comboBoxCatheter1Position, aCatheter, false);
            AddItemAndSelectEventually(comboBoxCatheter2Position, aCatheter, false);
            AddItemAndSelectEventually(comboBoxCatheter3Position, aCatheter, false);
            AddItemAndSelectEventually(comboBoxCatheter4Position, aCatheter, false);
        }

        /// <summary>
        /// Appends the catheter only if absent and selects it only when doSelect is true. The
        /// append goes after the new-catheter item, so added entries sit at the end until FixCombos
        /// rebuilds the sorted list. EndUpdate runs in finally, so the combo leaves update mode
        /// even if selecting throws.
        /// </summary>
        private void AddItemAndSelectEventually(ComboboxOwnerDrawn aCombo, string aCatheter, bool doSelect) {
            aCombo.BeginUpdate();
            try {
                // add location if needed
                if (aCombo.Items.IndexOf(aCatheter) < 0) {
                    aCombo.Items.Add(aCatheter);
                }

                // select the added one
                if (doSelect) {
                    // set selected item to the new one
                    int selid = aCombo.Items.IndexOf(aCatheter);
                    if (selid >= 0) {
                        aCombo.SelectedIndex = selid;
                    }
                }
            }
            finally {
                aCombo.EndUpdate();
            }
        }

        /// <summary>
        /// Completes a new-catheter request made through the SIP form. On confirmation, the name is
        /// added to the controller and to all combos, and selected only in the combo that asked. On
        /// cancel, that combo's previous catheter is reselected. If that value is not in its list,
        /// IndexOf yields -1 and SelectedIndex is set to -1.
        /// </summary>
        public void AddNewCatheterFromSipForm(string aCatheter, bool NoCancel)
        {
            if (NoCancel)
            {
                AddCatheterLocation(aCatheter);
                AddItemAndSelectEventually(comboBoxCatheter1Position, aCatheter, ComboBoxForSIPactions.Equals(comboBoxCatheter1Position));
                AddItemAndSelectEventually(comboBoxCatheter2Position, aCatheter, ComboBoxForSIPactions.Equals(comboBoxCatheter2Position));
                AddItemAndSelectEventually(comboBoxCatheter3Position, aCatheter, ComboBoxForSIPactions.Equals(comboBoxCatheter3Position));
                AddItemAndSelectEventually(comboBoxCatheter4Position, aCatheter, ComboBoxForSIPactions.Equals(comboBoxCatheter4Position));
            }
            else
                ComboBoxForSIPactions.SelectedIndex = ComboBoxForSIPactions.Items.IndexOf(defaultCatheterForSIPactions);
        } 


		/// <summary>
		/// Shared handler for the four row combos; comboNr is the row, 1 to 4. It marks the combos
		/// dirty and remembers the vial's current catheter. Picking the new-catheter item starts
		/// catheter entry, either through the SIP form (finished later in
		/// AddNewCatheterFromSipForm) or a modal dialog. Finally the chosen item is applied to the
		/// vial, the graph combos are refreshed, and the rows are redrawn.
		/// </summary>
		private void cbCatheterPosition_SelectedIndexChanged(ComboboxOwnerDrawn aCombo, int comboNr) {
			// Setting the guard first means selections made below, such as selecting the new
			// catheter in every combo, do not re-enter this handler.
			if (NoIndexChangeUpdate) return;
			NoIndexChangeUpdate = true;
			try 
			{
				combosDirty = true;
                if (aCombo.SelectedIndex >= 0) {
					// The vial behind this row. Example: first visible vial 5 and row 2 give vial
					// 6. An empty location is stored as "-" so it can be restored as the combo's
					// first item.
					string backupVialCatheter = formInitial.formStatus.GetVialCatheterLocation(FirstDisplayedPosition -1 + comboNr);
					if (backupVialCatheter.Equals(""))
						backupVialCatheter = "-";

					if(aCombo.SelectedItem.Equals(NewCatheterString)) {
						// The SIP path only sets up and shows formSIP and returns. The new name
						// arrives later through AddNewCatheterFromSipForm, which uses the combo
						// and backup stored here.
						if(IscusParameters.UseSIP){
							formInitial.SIPfor=SIPforEnum.CatheterfromPatient;
							formInitial.formStatus.HideDialogSelector(true);
							formInitial.FormStatusEnable(false);
							string lbCathNameStr = string.Format(formInitial.LocRM.GetString("strEnterANewCatheterName"), CatheterString);
							formInitial.formSIP.lbCathName.Text = lbCathNameStr;
							formInitial.formSIP.sipTextBoxEdit.Text ="";
							formInitial.formSIP.lbFunc.Visible=false;
							formInitial.formSIP.pnCatheter.BringToFront();
							formInitial.formSIP.lbFunc.BringToFront();
							formInitial.formSIP.btOK.BringToFront();
							formInitial.formSIP.btCancel.BringToFront();
							ComboBoxForSIPactions = aCombo;
							defaultCatheterForSIPactions = backupVialCatheter;
							formInitial.formSIP.Show();
							formInitial.formSIP.sipTextBoxEdit.Focus();
							formInitial.formSIP.sipTextBoxEdit.SelectAll();			
                        }else{
							// Without SIP a modal dialog collects the name. OK adds it everywhere
							// and selects it in this combo; anything else restores the previous
							// catheter.
							FormEnterCatheter fec = new FormEnterCatheter(formInitial.LocRM.GetString("strNewCatheter"));
							string fecCaptionStr = string.Format(formInitial.LocRM.GetString("strEnterANewCatheterName"), CatheterString);
							fec.SetCaption(fecCaptionStr);
							fec.UseSIP(IscusParameters.UseSIP);
							if(fec.ShowDialog() == DialogResult.OK) {
								string newCatheter = fec.editNewCatheter.Text;
								AddCatheterLocation(newCatheter);
								AddItemAndSelectEventually(comboBoxCatheter1Position, newCatheter, aCombo.Equals(comboBoxCatheter1Position));
								AddItemAndSelectEventually(comboBoxCatheter2Position, newCatheter, aCombo.Equals(comboBoxCatheter2Position));
								AddItemAndSelectEventually(comboBoxCatheter3Position, newCatheter, aCombo.Equals(comboBoxCatheter3Position));
								AddItemAndSelectEventually(comboBoxCatheter4Position, newCatheter, aCombo.Equals(comboBoxCatheter4Position));
							}
							else {
								// restore the textbox to the correct catheter
								aCombo.SelectedIndex = aCombo.Items.IndexOf(backupVialCatheter);
							}

							fec.Dispose();
							}
					}

					// Runs for both paths with whatever is selected now. After the modal dialog
					// that is the new or the restored catheter.
					if (aCombo.SelectedItem != null) {
						FixVialLocations(FirstDisplayedPosition, comboNr, LastSelectedPatientContainer, aCombo.SelectedItem.ToString());
					}
					
					FixOtherCombos();
				}
			}
			finally 
			{
				// Runs even when nothing was selected, so the guard is always released and the
				// rows always redrawn.
				NoIndexChangeUpdate = false;
				ShowPositionsAndLabels(FirstDisplayedPosition);	
			}
		}
		/// <summary>
		/// Each row combo forwards its change with its own 1-based row number. The same pattern is
		/// used for rows 2, 3 and 4.
		/// </summary>
		private void comboBoxCatheter1Position_SelectedIndexChanged(object sender, System.EventArgs e) {
            cbCatheterPosition_SelectedIndexChanged(comboBoxCatheter1Position, 1);
		}
		private void comboBoxCatheter2Position_SelectedIndexChanged(object sender, System.EventArgs e) {
            cbCatheterPosition_SelectedIndexChanged(comboBoxCatheter2Position, 2);
		}
		private void comboBoxCatheter3Position_SelectedIndexChanged(object sender, System.EventArgs e) {
            cbCatheterPosition_SelectedIndexChanged(comboBoxCatheter3Position, 3);
		}
		/// <summary>
		/// Order on load: labels are set, rows and combos are shown from vial 1, slot 0 is
		/// selected, the scrollbar is hidden except on one hardware variant, and the last patients
		/// are loaded by running the continue handler.
		/// </summary>
		private void FormPatient_Load(object sender, System.EventArgs e) {
			SetLabels(AliasStrings.Use);
			ShowPositionsAndLabels(1);
			SetCatheterCombos(1);
			comboBoxPatientContainers.SelectedIndex = 0;

            if (formInitial.theIViewController.GetHardware().MachineVersion != CML.Enumerations.MachineHardwareEnum.XE50)
            {
                myScrollbar1.Visible = false;
            }
			
			this.coloredButtonContinuePatient_Click(sender, e);
		}

		/// <summary>
		/// Chooses alias or localized texts for the patient fields, stores them in the static
		/// strings and the labels, and rebuilds NewCatheterString from the catheter text.
		/// </summary>
		public void SetLabels(bool useAliases) {
			if(useAliases) {
				 PatientString = AliasStrings.PatientAliasString;
				 IDString = AliasStrings.PatientIDAliasString;
				 FirstNameString = AliasStrings.FirstNameAliasString;
				 LastNameString = AliasStrings.LastNameAliasString;
				 NotesString = AliasStrings.NotesAliasString;
				 CatheterString = AliasStrings.CatheterAliasString;
				 lblPatientList.Text = AliasStrings.PatientListString;
			}
			else {
				 PatientString = formInitial.LocRM.GetString("strPatient");
				 IDString = formInitial.LocRM.GetString("strPatientID");
				 FirstNameString = formInitial.LocRM.GetString("strFirstName");
				 LastNameString = formInitial.LocRM.GetString("strLastName");
				 NotesString = formInitial.LocRM.GetString("strNotes");
				 CatheterString = formInitial.LocRM.GetString("stringCatheter");
				 lblPatientList.Text = formInitial.LocRM.GetString("strPatientList");
			}
			
			NewCatheterString = string.Format(formInitial.LocRM.GetString("strNewCatheter"), CatheterString);

            labelIDNumber.Text = IDString;
            labelFirstName.Text = FirstNameString;
            labelLastName.Text = LastNameString;
            labelNote.Text = NotesString;
		}

        /// <summary>
        /// Copies the four boxes into slot LastSelectedPatientContainer, which must be 0 or more.
        /// </summary>
        private void FixRegisteredPatientFromTextboxes()
        {
            ((Patient)theRegisteredPatients[LastSelectedPatientContainer]).PatientID = textBoxIDNumber.Text;
            ((Patient)theRegisteredPatients[LastSelectedPatientContainer]).FirstName = textBoxFirstName.Text;
            ((Patient)theRegisteredPatients[LastSelectedPatientContainer]).LastName = textBoxLastName.Text;
            theRegisteredPatients[LastSelectedPatientContainer].Note = textBoxNotes.Text;
        }
		
		/// <summary>
		/// Clears the boxes and flags the selected slot as new. If the slot's old ID still has an
		/// admission, that admission is ended and all its admissions are saved to the hard disk, SD
		/// memory and, if configured, the network store. The empty boxes are then stored into the
		/// slot, and the list and rows are redrawn.
		/// </summary>
		private void coloredButtonNewPatient_Click(object sender, System.EventArgs e) {
			//clear content of the editboxes
			textBoxFirstName.Text = "";
			textBoxIDNumber.Text = "";
			textBoxLastName.Text = "";
			textBoxNotes.Text = "";
						
			myScrollbar1.Focus();
			
			theRegisteredPatients[LastSelectedPatientContainer].ThisIsANewPatient = true;
			SetPatientButtons(true);

			// The slot still holds the old ID here, because the cleared boxes are only copied into
			// it a few lines below.
			PatientAdmission A = formInitial.GetAdmissionFromPatientID(theRegisteredPatients[LastSelectedPatientContainer].PatientID);
			if (A != null) {
				formInitial.theIViewController.EndPatientAdmission(A,false);					

				PatientAdmission[] pa = formInitial.theIViewController.GetAllAdmissions(A.PatientID);
				try 
				{
					// Each store is written in its own try, so a failure shows its own message and
					// the other stores are still attempted.
					formInitial.theIViewController.SavePatientAdmissionsToFiles(pa,Path.Combine(@"\Hard Disk\", "Data"),false);
				} 
				catch(Exception ex) 
				{
					FormYesNo.ShowDialog(String.Format(formInitial.LocRM.GetString("strUSBAccessError"),ex.Message));
				}

                try
                {
                    formInitial.theIViewController.SavePatientAdmissionsToFiles(pa, Path.Combine(@"\SDMEM\", "Data"), false);
                }
                catch (Exception ex)
                {
                    FormYesNo.ShowDialog(String.Format(formInitial.LocRM.GetString("strSDMEMAccessError"), ex.Message));
                }

				if (IscusParameters.UseNetworkStore)
				{
					try
					{
						formInitial.theIViewController.SavePatientAdmissionsToFiles(pa,Path.Combine(IscusParameters.NetworkStore, "Data"),false,true);
					}
					catch(Exception ex)
					{
						FormYesNo.ShowDialog(String.Format(formInitial.LocRM.GetString("strNetworkStoreAccessError"),ex.Message));
					}
				}

			}
			FixContinueLastPatientButton(LastSelectedPatientContainer,true,false);
			// Saves the cleared boxes into the slot, which leaves it with an empty ID.
			FixRegisteredPatientFromTextboxes();	
			FixComboBoxPatients();
			ShowPositionsAndLabels(FirstDisplayedPosition);
		}

		
		/// <summary>
		/// Rebuilds the combos without forcing a first selection, with the change handler
		/// suppressed.
		/// </summary>
		public void FixCombos() {
			FixCombos(false);
		}
		/// <summary>
		///     Performs the refilling of combo boxes etc...
		/// </summary>
		public void FixCombos(bool updateAll) {
			FixCombos(updateAll,true);
		}

        /// <summary>
        /// Rebuilds one row combo as "-", the sorted catheters, the control-sample item, then the
        /// new-catheter item, and reselects the previous item by text. Example: catheters ["A",
        /// "B"] with "B" selected before gives 5 items with "B" again at index 2. A previous item
        /// that is gone, or a previous index of 0 or below, ends at index 0 ("-").
        /// </summary>
        private void FixSingleCombo(ComboboxOwnerDrawn aCombo, string[] catheterLocations)
        {
            // store last selection in combobox
            string lastSelectedItem = "";
            if(aCombo.SelectedIndex>0) lastSelectedItem = (string) aCombo.SelectedItem;

            // init combobox settings
            aCombo.BeginUpdate();
            try 
            {
                aCombo.Items.Clear();

                // first items
                aCombo.Items.Add("-");

                // use all available catheters sorted, nr498 or 123.... 
                foreach (string catLoc in catheterLocations) 
                {
                    aCombo.Items.Add(catLoc);
                }

                // fix for the CS button 
                aCombo.Items.Add(FormInitial.ControlSampleString);

                // fix for add button
                aCombo.Items.Add(NewCatheterString);

                // select the last ome, if existing
                int idx = aCombo.Items.IndexOf(lastSelectedItem);
                if (idx > -1) 
                    aCombo.SelectedIndex = idx;
                else 
                    aCombo.SelectedIndex = 0;
            } finally {
                aCombo.EndUpdate();
            }
        }

		/// <summary>
		/// Rebuilds all four row combos from the controller's sorted catheter list and redraws the
		/// rows from formStatus. It returns early with no controller. The finally clears
		/// NoIndexChangeUpdate whatever disableSelectedIndexChange was, and restores the sound
		/// setting.
		/// </summary>
		public void FixCombos(bool updateAll, bool disableSelectedIndexChange) {
			if(formInitial.theIViewController == null) {
				return;
			}
			
			if(disableSelectedIndexChange) {
				NoIndexChangeUpdate = true;
			}

			bool oldSilent = MILEDEX.WinCEControls.Sound.Silent;
			try 
			{
				SetLabels(AliasStrings.Use);

                // more performance when muted
				MILEDEX.WinCEControls.Sound.Silent = true;

				// fix a new list of available catheter locations
				string[] catheterLocations = formInitial.GetCatheterLocationsSorted();

				FixSingleCombo(comboBoxCatheter1Position, catheterLocations);
                FixSingleCombo(comboBoxCatheter2Position, catheterLocations);
                FixSingleCombo(comboBoxCatheter3Position, catheterLocations);
                FixSingleCombo(comboBoxCatheter4Position, catheterLocations);

				// fix the displaying positions
				ShowPositionsAndLabels(FirstDisplayedPosition);
                // Puts each row's vial location from formStatus back into its rebuilt combo.
                SetCatheterCombos();

				// With updateAll, if every row shows "-", row 1 gets the first catheter. Each list
				// holds at least "-", the control-sample item and the new-catheter item, so the
				// count test always passes here.
				if(updateAll && comboBoxCatheter1Position.SelectedIndex == 0 && comboBoxCatheter2Position.SelectedIndex == 0 && comboBoxCatheter3Position.SelectedIndex == 0 && comboBoxCatheter4Position.SelectedIndex == 0 && comboBoxCatheter1Position.Items.Count > 1) {
					comboBoxCatheter1Position.SelectedIndex = 1;
				}
			}
			finally { 
				NoIndexChangeUpdate = false;
				MILEDEX.WinCEControls.Sound.Silent = oldSilent;
			}
		}

		/// <summary>
		/// Applies the sound and trend reminder settings, refreshes buttons and combo states, sets
		/// the header, and shows the form.
		/// </summary>
		public void Activate() {
			Sound.Silent = !IscusParameters.Sound;
			Trend.TrendReminder = IscusParameters.TrendReminder;
			
			CheckNewPatientButton();
        formInitial.SetBackgroundHeader(ForscusForms.FormPatient);
			Show();
		}

		/// <summary>
		/// Each row combo is enabled only if formStatus reports its vial as available. An active
		/// analysis-position lock then disables all four.
		/// </summary>
		public void EnableComboBoxes() {
			comboBoxCatheter1Position.Enabled = formInitial.formStatus.VialIsAvailable(FirstDisplayedPosition);
			comboBoxCatheter2Position.Enabled = formInitial.formStatus.VialIsAvailable(FirstDisplayedPosition+1);
			comboBoxCatheter3Position.Enabled = formInitial.formStatus.VialIsAvailable(FirstDisplayedPosition+2);
			comboBoxCatheter4Position.Enabled = formInitial.formStatus.VialIsAvailable(FirstDisplayedPosition+3);
			
			if(IscusParameters.LockAnalysisPositions) {
				SetLockAnalysisPositions(true);
			}				
		}

		/// <summary>
		/// Checks if the patient is an new one and updates the button accordingly.
		/// </summary>
		public void CheckNewPatientButton() {
			// anyData is true when the ID and name boxes are all empty; the notes box is not
			// checked. In that case the new-patient button and clear panel are hidden. With any
			// text they show, if formStatus allows it.
			if(LastSelectedPatientContainer >= 0) {
				//check if new or contineu button is to show
				bool anyData = textBoxIDNumber.Text == "" && textBoxFirstName.Text == "" && textBoxLastName.Text == "" && textBoxIDNumber.Text == "";
				SetPatientButtons(anyData);
			}
			else {
				SetPatientButtons(false);
			}
			EnableComboBoxes();
		}
	
		/// <summary>
		/// Hooks the form into the shared status area: messages on, status form enabled on the
		/// patient tab, and this dialog recorded as the last one.
		/// </summary>
		public void OnShowForm() {
			formInitial.ActivateStatusMessages();
			formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditPatient);
			formInitial.SetLastDialog(DialogForm.DialogFormPatient);
		}

		/// <summary>
		/// Unlocking enables all four combos without checking vial availability, which is
		/// EnableComboBoxes' job.
		/// </summary>
		public void SetLockAnalysisPositions(bool doLock) {
			comboBoxCatheter1Position.Enabled = ! doLock;
			comboBoxCatheter2Position.Enabled = ! doLock;
			comboBoxCatheter3Position.Enabled = ! doLock;
			comboBoxCatheter4Position.Enabled = ! doLock;
		}

		private void FormPatient_GotFocus(object sender, System.EventArgs e) {
			SetLockAnalysisPositions(IscusParameters.LockAnalysisPositions);
		}

		/// <summary>
		/// Passes the child box's focus loss on to the form's own OnLostFocus, so the base class
		/// handling and the form's LostFocus event run.
		/// </summary>
		private void textBoxAny_LostFocus(object sender, EventArgs e) 
		{
			base.OnLostFocus (e);
		}


		/// <summary>
		/// Loads formInitial.lastPatient and lastNotes into every slot, marks the slots as not new,
		/// and shows the selected slot (slot 0 if none yet) in the boxes. Without last-patient
		/// data, only the slot list is rebuilt, with the selection it already had.
		/// </summary>
		private void coloredButtonContinuePatient_Click(object sender, System.EventArgs e) {
			if(formInitial.lastPatient != null) {
				for(int i=0; i < IscusParameters.NrOfPatientPositions; i++) {
					((Patient)theRegisteredPatients[i]).PatientID = formInitial.lastPatient[i].PatientID;
					((Patient)theRegisteredPatients[i]).FirstName = formInitial.lastPatient[i].FirstName;
					((Patient)theRegisteredPatients[i]).LastName = formInitial.lastPatient[i].LastName;
					theRegisteredPatients[i].Note = formInitial.lastNotes[i];
					theRegisteredPatients[i].ThisIsANewPatient = false;
				}
				if(LastSelectedPatientContainer == -1) {
					LastSelectedPatientContainer = 0;
				}
				
				textBoxFirstName.Text = formInitial.lastPatient[LastSelectedPatientContainer].FirstName;
				textBoxLastName.Text = formInitial.lastPatient[LastSelectedPatientContainer].LastName;
				textBoxIDNumber.Text = formInitial.lastPatient[LastSelectedPatientContainer].PatientID;
				textBoxNotes.Text = formInitial.lastNotes[LastSelectedPatientContainer];
				SetPatientButtons(false);
				
			}
			FixContinueLastPatientButton(LastSelectedPatientContainer,true,false);
			FixComboBoxPatients();
		}

		private void textBox_TextChanged(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Loads LastSettings from the local or SD card settings file. Each LastSetting element
		/// writes into the slot named by its most recent Position child, so Position must come
		/// first, as WriteSettings writes it. Elements with no value throw inside their own try and
		/// fall back to "" or a default. Unknown element names are ignored.
		/// </summary>
		public void ReadSettings(bool fromSDCard) 
        {
			isReadingSettings++;
			try 
			{
				XmlTextReader textReader = null;
				XmlDocument xmlDocument = new XmlDocument();

				// pos and catpos carry over between elements. Until a Position element is read,
				// fields go to index 1, that is slot 2.
				int pos = 1;
				int catpos=1;

				try 
				{
					string path = "";
					if (!fromSDCard)
					{
						path = STORAGE_DEVICE + LAST_SETTINGS_FILE;
					}
					else if (fromSDCard)
					{
						path = @"\SDMEM\" + LAST_SETTINGS_FILE;
					}
					
					textReader = new XmlTextReader(path);
					// With no resolver, external resources such as a referenced DTD are not
					// fetched while loading.
					textReader.XmlResolver = null;

					xmlDocument.Load(textReader);
					XmlNode xmlNode = xmlDocument.DocumentElement;
					XmlNodeList xNL = xmlNode.ChildNodes;
					foreach (XmlNode x in xNL) 
					{
						switch (x.Name) 
						{
							case "LastSetting" : 
								try 
								{
									foreach (XmlNode y in x.ChildNodes) 
									{
										switch (y.Name) 
										{
											case "Position" : 
												try 
												{
													// The file stores 1-based slots. Example:
													// <Position>3</Position> gives index 2. Text that
													// cannot be parsed selects index 0.
													pos = Int32.Parse(y.FirstChild.Value) - 1;
												} 
												catch 
												{
													pos = 0;
												}
												break;
											case "FirstName" : 
												try 
												{
													LastSettings.Position[pos].FirstName = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].FirstName = "";
												}
												break;
											case "LastName" : 
												try 
												{
													LastSettings.Position[pos].LastName = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].LastName = "";
												}
												break;
											case "PatientID" : 
												try 
												{
													LastSettings.Position[pos].PatientID = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].PatientID = "";
												}
												break;
											case "Notes" : 
												try 
												{
													LastSettings.Position[pos].Notes = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].Notes = "";
												}
												break;
											// Each Catheter element holds a 1-based vial Nr
											// followed by its Name. Example: Nr 5 and Name "A" set
											// Catheter[4] = "A" for the current slot.
											case "Catheter" : 
												XmlNodeList _xNL = y.ChildNodes;
												foreach (XmlNode xx in _xNL) 
												{
													switch(xx.Name) 
													{
														case "Nr": 
															try 
															{
																catpos=Int32.Parse(xx.FirstChild.Value)-1;
															} 
															catch 
															{
																catpos=0;
															}
															break;
														case "Name": 
															try 
															{
																LastSettings.Position[pos].Catheter[catpos] = xx.FirstChild.Value;
															}
															catch 
															{
																LastSettings.Position[pos].Catheter[catpos] = "";
															}
															break;
													}
												}
												break;
											case "GraphCatheter1Selection":
												try 
												{
													LastSettings.Position[pos].GraphCatheter1Selection = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].GraphCatheter1Selection = "";
												}
												break;
											case "GraphCatheter2Selection":
												try 
												{
													LastSettings.Position[pos].GraphCatheter2Selection = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].GraphCatheter2Selection = "";
												}
												break;
											case "GraphCatheter3Selection":
												try 
												{
													LastSettings.Position[pos].GraphCatheter3Selection = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].GraphCatheter3Selection = "";
												}
												break;
											case "GraphAnalyte1Selection":
												try 
												{
													LastSettings.Position[pos].GraphAnalyte1Selection = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].GraphAnalyte1Selection = "";
												}
												break;
											case "GraphAnalyte2Selection":
												try 
												{
													LastSettings.Position[pos].GraphAnalyte2Selection = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].GraphAnalyte2Selection = "";
												}
												break;
											case "GraphAnalyte3Selection":
												try 
												{
													LastSettings.Position[pos].GraphAnalyte3Selection = y.FirstChild.Value;
												}
												catch 
												{
													LastSettings.Position[pos].GraphAnalyte3Selection = "";
												}
												break;
										}
									}
								} 
								catch 
								{}
								// An exception inside a LastSetting block abandons the rest of
								// that block only; later top-level elements are still read.
								break;
							case "ReagentCassetteCode":
								try 
								{
									LastSettings.ReagentCassetteCode = x.FirstChild.Value;
								}
								catch 
								{
									LastSettings.ReagentCassetteCode = "";
								}
								break;
							// Accepts the enum names WriteSettings writes. Anything else, or a
							// missing value, means SDCard.
							case "PatientDataDevice" :
								try 
								{
									switch (x.FirstChild.Value) 
									{
										case "USB" :
											LastSettings.PatientDataDevice = PatientDataDeviceEnum.USB;
											break;
										case "SDCard" :
											LastSettings.PatientDataDevice = PatientDataDeviceEnum.SDCard;
											break;
										case "Network" :
											LastSettings.PatientDataDevice = PatientDataDeviceEnum.Network;
											break;
										default :
											LastSettings.PatientDataDevice = PatientDataDeviceEnum.SDCard;
											break;
									}
								} 
								catch 
								{
									LastSettings.PatientDataDevice = PatientDataDeviceEnum.SDCard;
								}
								break;
							case "LastPrintoutTime" :
								try {
									LastSettings.LastPrintoutTime = XmlConvert.ToDateTime(x.FirstChild.Value);
									// A printout time in the future is replaced by ten days before
									// now. A value that cannot be parsed becomes now.
									if (LastSettings.LastPrintoutTime.CompareTo(DateTime.Now) > 0) 
                                    {
										LastSettings.LastPrintoutTime = DateTime.Now.Subtract(TimeSpan.FromDays(10));
									}
								} catch {
									LastSettings.LastPrintoutTime = DateTime.Now;
								}
								break;
							case "LastMoveCLIATime" :
								try 
								{
									LastSettings.LastMoveCLIATime = XmlConvert.ToDateTime(x.FirstChild.Value);
                                    // A future time is clamped to now, and a value that cannot be
                                    // parsed also becomes now.
                                    if (LastSettings.LastMoveCLIATime.CompareTo(DateTime.Now) > 0) 
                                    {
                                        LastSettings.LastMoveCLIATime = DateTime.Now;
                                    }
								} catch {
									LastSettings.LastMoveCLIATime = DateTime.Now;
								}
								break;
						}
					}
				}
				catch 
				{
					// Reached when the file is missing or the XML cannot be loaded. It clears
					// slots from index pos-1 on, so with no Position read yet (pos 1) every slot
					// is cleared. The cassette code and the two times are not reset here.
					for(int i = pos-1; i < MAX_NR_OF_PATIENTS; i++) {
						LastSettings.Position[i].FirstName = "";
						LastSettings.Position[i].LastName = "";
						LastSettings.Position[i].PatientID = "";
						LastSettings.Position[i].Notes = "";
						for (int j = 0; j < NR_OF_VIALS; j++) {
							LastSettings.Position[i].Catheter[j]="";
							LastSettings.Position[i].Catheter[j]="";
							LastSettings.Position[i].Catheter[j]="";
						}
					}
					LastSettings.PatientDataDevice = PatientDataDeviceEnum.SDCard;
				}
				finally {
					// The reader is closed whether loading succeeded or not.
					if (textReader != null) {
						textReader.Close();
					}
				}

                // With the change handler suppressed, rows 1 to 3 select the item matching slot
                // 1's catheter for vials 1 to 3. If several items match, the last wins; if none
                // matches, the selection stays. Row 4 is not set here.
                NoIndexChangeUpdate = true;
					try {
						for (int i = 0; i < this.comboBoxCatheter1Position.Items.Count; i++) 
                        {
							if(comboBoxCatheter1Position.Items[i].ToString() == LastSettings.Position[0].Catheter[0]) {
								comboBoxCatheter1Position.SelectedIndex=i;
							}
						}
						for (int i = 0; i < comboBoxCatheter2Position.Items.Count; i++) 
                        {
							if(comboBoxCatheter2Position.Items[i].ToString() == LastSettings.Position[0].Catheter[1]) {
								comboBoxCatheter2Position.SelectedIndex=i;
							}
						}
						for (int i = 0; i < comboBoxCatheter3Position.Items.Count; i++) 
                        {
							if(comboBoxCatheter3Position.Items[i].ToString() == LastSettings.Position[0].Catheter[2]) {
								comboBoxCatheter3Position.SelectedIndex=i;
							}
						}
                    } 
                    finally {
                        NoIndexChangeUpdate = false;
					}
			}
			finally {
				// The read counter is lowered even if anything above throws, which keeps
				// WriteSettings' check balanced.
				isReadingSettings--;
			}		
		}

		/// <summary>
		/// Writes LastSettings to the local or SD card settings file. It returns without writing
		/// when no slot is selected or a write is already running. A read in progress only triggers
		/// a message. Up to two attempts are made, each deleting the old file, waiting until it is
		/// gone and writing a new one. A message is shown only after the last attempt fails.
		/// </summary>
		public void WriteSettings(bool toSDCard) {
			if (LastSelectedPatientContainer < 0) {
				return;
			}
			
			if (isWritingSettings) {
				return;
			}

			if(isReadingSettings > 0) {
				FormYesNo.ShowDialog("Reading while trying to write");
			}

			isWritingSettings = true;

			string path = "";
			if (!toSDCard) 
			{
				path = STORAGE_DEVICE + LAST_SETTINGS_FILE;
			}
			else if (toSDCard) 
			{
				path = @"\SDMEM\" + LAST_SETTINGS_FILE;
			}

			int trys = 2;
			// formInitial.lastPatient gets the slot's values as they stood in LastSettings, before
			// the boxes overwrite them a few lines below.
			formInitial.lastPatient[LastSelectedPatientContainer] = new Patient(LastSettings.Position[LastSelectedPatientContainer].PatientID, LastSettings.Position[LastSelectedPatientContainer].FirstName, LastSettings.Position[LastSelectedPatientContainer].LastName);
			FixContinueLastPatientButton(LastSelectedPatientContainer,false,true);				
			try 
			{
				LastSettings.Position[LastSelectedPatientContainer].FirstName = textBoxFirstName.Text;
				LastSettings.Position[LastSelectedPatientContainer].LastName = textBoxLastName.Text;
				LastSettings.Position[LastSelectedPatientContainer].PatientID = textBoxIDNumber.Text;
                LastSettings.Position[LastSelectedPatientContainer].Notes = textBoxNotes.Text;
                
				// trys starts at 2, so there are at most two attempts. Success sets it to 0 to
				// leave the loop.
				while(trys > 0) 
				{
					try 
					{
						trys--;
						nrOfDeleteAttemps++;
                        File.Delete(path);
						nrOfSuccessfulDeleteAttemps++;
						// Waits for the delete to take effect while pumping messages.
						// isWritingSettings keeps any nested call from writing in the meantime.
						while(File.Exists(path)) 
						{	
							Application.DoEvents();
						}

						// Create/use the last settings file, either the one on sd card or the one on local disk. 
                        XmlTextWriter xmlTextWriter = new XmlTextWriter(path, Encoding.Unicode);
						try 
						{
							xmlTextWriter.WriteStartDocument();
							xmlTextWriter.Formatting=Formatting.Indented;
							xmlTextWriter.WriteStartElement("LastSettings");

							MILEDEX.WinCEControls.VialStatus vialStatus = null;

							for (int i = 0; i < 8; i++) 
							{
								// Slots with no ID are left out entirely. ReadSettings then leaves
								// those LastSettings entries as they already were.
								if(LastSettings.Position[i].PatientID!=null && LastSettings.Position[i].PatientID !="") 
								{
									xmlTextWriter.WriteStartElement("LastSetting");
									xmlTextWriter.WriteElementString("Position",(i+1).ToString());
									xmlTextWriter.WriteElementString("FirstName",LastSettings.Position[i].FirstName);
									xmlTextWriter.WriteElementString("LastName",LastSettings.Position[i].LastName);
									xmlTextWriter.WriteElementString("PatientID",LastSettings.Position[i].PatientID);
									xmlTextWriter.WriteElementString("Notes",LastSettings.Position[i].Notes);
									for(int j=0;j<NR_OF_VIALS;j++) 
									{
										vialStatus = formInitial.formStatus.FindVialStatus(j+1);
										// Batch vials and vials with no status get no Catheter
										// element, and neither do "-" entries.
										if (vialStatus != null && !vialStatus.BatchVial) 
										{
											if(LastSettings.Position[i].Catheter[j]!="-") 
											{
												xmlTextWriter.WriteStartElement("Catheter");
												xmlTextWriter.WriteElementString("Nr",(j+1).ToString());
												xmlTextWriter.WriteElementString("Name",LastSettings.Position[i].Catheter[j]);
												xmlTextWriter.WriteEndElement();
											}
										}
									}
									xmlTextWriter.WriteElementString("GraphCatheter1Selection",LastSettings.Position[i].GraphCatheter1Selection);
									xmlTextWriter.WriteElementString("GraphCatheter2Selection",LastSettings.Position[i].GraphCatheter2Selection);
									xmlTextWriter.WriteElementString("GraphCatheter3Selection",LastSettings.Position[i].GraphCatheter3Selection);
									xmlTextWriter.WriteElementString("GraphAnalyte1Selection",LastSettings.Position[i].GraphAnalyte1Selection);
									xmlTextWriter.WriteElementString("GraphAnalyte2Selection",LastSettings.Position[i].GraphAnalyte2Selection);
									xmlTextWriter.WriteElementString("GraphAnalyte3Selection",LastSettings.Position[i].GraphAnalyte3Selection);
									xmlTextWriter.WriteEndElement();
								}
							}
							xmlTextWriter.WriteElementString("ReagentCassetteCode",LastSettings.ReagentCassetteCode);
							xmlTextWriter.WriteElementString("PatientDataDevice",LastSettings.PatientDataDevice.ToString());
							xmlTextWriter.WriteElementString("LastPrintoutTime",XmlConvert.ToString(LastSettings.LastPrintoutTime));
							xmlTextWriter.WriteElementString("LastMoveCLIATime",XmlConvert.ToString(LastSettings.LastMoveCLIATime));
							xmlTextWriter.WriteEndElement();
							xmlTextWriter.WriteEndDocument();
							trys = 0;
							nrOfSuccessfulWriteAttempts++;
						} 
						finally 
						{
							// The writer is closed even when writing throws. The catch below then
							// decides whether another attempt follows.
							xmlTextWriter.Close();
						}
					} 
					catch(Exception ex) 
					{
						// The first failure is retried silently. Example: the first delete throws,
						// trys is 1 and the loop runs again; if the second attempt also fails,
						// trys is 0 and the message appears.
						if(trys == 0) 
						{                            
							FormYesNo.ShowDialog(String.Format("Unable to save data in {0}, error {1}\nDelete Attempts = {2}\nSuccessful Delete Attempts = {3}\nSuccessful Write Attempts = {4}",path,ex.Message,nrOfDeleteAttemps,nrOfSuccessfulDeleteAttemps,nrOfSuccessfulWriteAttempts));
						}
					}
				}
			} 
			finally 
			{
				isWritingSettings = false;
			}			
		}

		/// <summary>
		/// True when the settings file exists in the SD card folder.
		/// </summary>
		public bool SettingsFileExistsOnSDCard() {
			return File.Exists(@"\SDMEM\"+LAST_SETTINGS_FILE);
		}
		/// <summary>
		/// The SD card counts as present when its folder exists.
		/// </summary>
		public bool SDCardIsPresent() {
			return Directory.Exists(@"\SDMEM\");
		}
		private void FormPatient_LostFocus(object sender, System.EventArgs e) {
		}
		/// <summary>
		/// Despite its name, isempty is true when the ID box has text. The name and notes boxes are
		/// usable only once an ID is entered.
		/// </summary>
		private void textBoxIDNumber_TextChanged(object sender, System.EventArgs e) {
			bool isempty = textBoxIDNumber.Text!="";
			textBoxFirstName.Enabled=isempty;
			textBoxLastName.Enabled=isempty;
			textBoxNotes.Enabled=isempty;
		}

		/// <summary>
		/// A tap on the form background moves focus to the new-patient button if it is visible,
		/// otherwise to the first row combo.
		/// </summary>
		private void FormPatient_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(coloredButtonNewPatient.Visible) {
				coloredButtonNewPatient.Focus();
			}
			else {
				comboBoxCatheter1Position.Focus();
			}
		}
		
		/// <summary>
		/// A Greek-character toggle in any box applies to all four.
		/// </summary>
		private void textBoxIDNumber_GreekCharacterChanged(bool GreekCharacter) {
			textBoxFirstName.GreekCharacters = GreekCharacter;
			textBoxIDNumber.GreekCharacters = GreekCharacter;
			textBoxLastName.GreekCharacters = GreekCharacter;			
			textBoxNotes.GreekCharacters=GreekCharacter;
		}

		/// <summary>
		/// Returns the first vial assigned to 1-based slot pPos. Failing that, it returns the first
		/// unassigned vial, and failing both it returns 0. Example: vials 1 to 3 belong to slot 1
		/// and vial 4 is free, so slot 2 gets 4.
		/// </summary>
		private int FindFirstPositionForPatient(int pPos) {
			int i=0;
			while((++i) <= NR_OF_VIALS) {
				if(formInitial.formStatus.GetVialPosition(i) == pPos) {
					return i;
				}
			}
			i=0;
			while((++i) <= NR_OF_VIALS) {
				if(formInitial.formStatus.GetVialPosition(i) == 0) {
					return i;
				}
			}
			return 0;
		}
        public void SetCatheterCombos()
        {
            SetCatheterCombos(FirstDisplayedPosition);
        }
        /// <summary>
        /// When a new scrollbar position is activated, the 4 combos need to be set according to that new position. 
        /// </summary>
		public void SetCatheterCombos(int aFirstFreePos) {
            // Same clamp as FirstDisplayedPosition: with 16 vials, 0 or 14 becomes 13. The test
            // that follows is then only false when there are three vials or fewer.
            if (aFirstFreePos < 1 || aFirstFreePos > NR_OF_VIALS - 3)
                aFirstFreePos = NR_OF_VIALS - 3;
                
			if (aFirstFreePos > 0) {
				// Each combo's Text is set to the vial location formStatus holds for its row. The
				// combos are enabled or disabled afterwards.
				comboBoxCatheter1Position.Text = formInitial.formStatus.GetVialCatheterLocation(aFirstFreePos);
				comboBoxCatheter2Position.Text = formInitial.formStatus.GetVialCatheterLocation(aFirstFreePos+1);
				comboBoxCatheter3Position.Text = formInitial.formStatus.GetVialCatheterLocation(aFirstFreePos+2);
				comboBoxCatheter4Position.Text = formInitial.formStatus.GetVialCatheterLocation(aFirstFreePos+3);
			}
            EnableComboBoxes();
		}

		/// <summary>
		/// Takes a 1-based slot and returns the location of its first vial. A slot with no vial
		/// gets the first free vial's location, and null is returned when there is neither.
		/// </summary>
		public string GetPatientCatheterLocation(int patientPositionIndex) {
			int firstPos = FindFirstPositionForPatient(patientPositionIndex);
			if (firstPos > 0 && firstPos <= NR_OF_VIALS) 
			{
				return formInitial.formStatus.GetVialCatheterLocation(firstPos);
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the slot list as "P&lt;n&gt;: " plus each patient's ToStringDetailed, then
		/// reselects LastSelectedPatientContainer, which may be -1.
		/// </summary>
		public void FixComboBoxPatients() {
			comboBoxPatientContainers.BeginUpdate();
			comboBoxPatientContainers.Items.Clear();
			for(int j = 0; j < IscusParameters.NrOfPatientPositions; j++) {
				comboBoxPatientContainers.Items.Add("P" + (j + 1).ToString() + ": " + ((Patient)theRegisteredPatients[j]).ToStringDetailed());
			}
			comboBoxPatientContainers.SelectedIndex = LastSelectedPatientContainer;
			comboBoxPatientContainers.EndUpdate();
		}

		/// <summary>
		/// Switches the text boxes from the previously selected slot to the combo's new selection.
		/// The boxes are first saved into the old slot, with names and notes cleared when the ID is
		/// empty. Then the new slot's data is loaded and the selection is recorded. On one hardware
		/// variant the vial window also jumps to the new slot's first vial. The slot list is always
		/// rebuilt, even without forceChange.
		/// </summary>
		private void FixPatientSelection(bool forceChange) {
			if(forceChange) {

                if (formInitial.theIViewController.GetHardware().MachineVersion == CML.Enumerations.MachineHardwareEnum.XE50)
                {
                    FirstDisplayedPosition = FindFirstPositionForPatient(comboBoxPatientContainers.SelectedIndex + 1);
                }
				
				if(LastSelectedPatientContainer >= 0) {
					((Patient)theRegisteredPatients[LastSelectedPatientContainer]).PatientID = textBoxIDNumber.Text;
					if (textBoxIDNumber.Text == "") {
						textBoxFirstName.Text = "";
						textBoxLastName.Text = "";	
						textBoxNotes.Text = "";
					}
					((Patient)theRegisteredPatients[LastSelectedPatientContainer]).FirstName = textBoxFirstName.Text;
					((Patient)theRegisteredPatients[LastSelectedPatientContainer]).LastName = textBoxLastName.Text;
					theRegisteredPatients[LastSelectedPatientContainer].Note = textBoxNotes.Text;
				}
				
				// With nothing selected, the previous slot is reselected before its data is loaded
				// back.
				if(comboBoxPatientContainers.SelectedIndex < 0) {
					comboBoxPatientContainers.SelectedIndex = LastSelectedPatientContainer;
				}
				
				textBoxIDNumber.Text = ((Patient)theRegisteredPatients[comboBoxPatientContainers.SelectedIndex]).PatientID;
				textBoxFirstName.Text = ((Patient)theRegisteredPatients[comboBoxPatientContainers.SelectedIndex]).FirstName;
				textBoxLastName.Text = ((Patient)theRegisteredPatients[comboBoxPatientContainers.SelectedIndex]).LastName;
				textBoxNotes.Text = theRegisteredPatients[comboBoxPatientContainers.SelectedIndex].Note;
				FixContinueLastPatientButton(comboBoxPatientContainers.SelectedIndex, true, false);
				
				myScrollbar1.Index = FirstDisplayedPosition;
				LastSelectedPatientContainer = comboBoxPatientContainers.SelectedIndex;
			}
			FixComboBoxPatients();
		}
		
		/// <summary>
		/// Handler for the patient slot combo. It acts only when the selection really moved to a
		/// different slot.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {
			ComboboxOwnerDrawn cbox = sender as ComboboxOwnerDrawn;
			if(LastSelectedPatientContainer != cbox.SelectedIndex) 
			{
				FixPatientSelection(true);
        CheckNewPatientButton();
			}
		}

		/// <summary>
		/// Builds the text of a row label from a 1-based vial number, always with a leading space.
		/// A batch vial gives the localized batch word in brackets, and slot positions give "
		/// P&lt;n&gt; &lt;ID&gt;". Position 999 gives " (CS)", and anything else a single space.
		/// Example: position 2 with ID "X1" gives " P2 X1".
		/// </summary>
		private string GetPositionString(int aVialPos) {			
			int p = formInitial.formStatus.GetVialPosition(aVialPos);
			MILEDEX.WinCEControls.VialStatus status = formInitial.formStatus.FindVialStatus(aVialPos);
			if(status != null && status.BatchVial)
				return string.Format(" ({0})", formInitial.LocRM.GetString("strBatch"));
			else if(p > 0 && p <= IscusParameters.NrOfPatientPositions) 
				return " P"+ p.ToString() + " " + ((Patient)theRegisteredPatients[p-1]).PatientID;
			else 
				if(p == 999) 
					return " (CS)";
				else 
					return " ";
		}
		
		private void ShowPositionsAndLabels(int firstPos) {
			// Only the upper end is clamped here. With 16 vials, 15 becomes 13.
			if(firstPos > NR_OF_VIALS-3)
				firstPos = NR_OF_VIALS-3;

			textBoxFirstPosition1.PatientPosition=formInitial.formStatus.GetVialPosition(firstPos);
			textBoxFirstPosition2.PatientPosition=formInitial.formStatus.GetVialPosition(firstPos+1);
			textBoxFirstPosition3.PatientPosition=formInitial.formStatus.GetVialPosition(firstPos+2);
			textBoxFirstPosition4.PatientPosition=formInitial.formStatus.GetVialPosition(firstPos+3);		

			textBoxFirstPosition1.IndicatorNumber=firstPos;
			textBoxFirstPosition2.IndicatorNumber=firstPos+1;
			textBoxFirstPosition3.IndicatorNumber=firstPos+2;
			textBoxFirstPosition4.IndicatorNumber=firstPos+3;

			textBoxFirstPosition1.Text = GetPositionString(firstPos);
			textBoxFirstPosition2.Text = GetPositionString(firstPos+1);
			textBoxFirstPosition3.Text = GetPositionString(firstPos+2);
			textBoxFirstPosition4.Text = GetPositionString(firstPos+3);

			// For each row, the combo shows for a normal vial and the batch picture shows for a
			// batch vial, never both.
			comboBoxCatheter1Position.Visible = ! formInitial.formStatus.FindVialStatus(firstPos).BatchVial;
			picBatchVial1.Visible = ! comboBoxCatheter1Position.Visible;
			comboBoxCatheter2Position.Visible = ! formInitial.formStatus.FindVialStatus(firstPos+1).BatchVial;
			picBatchVial2.Visible = ! comboBoxCatheter2Position.Visible;
			comboBoxCatheter3Position.Visible = ! formInitial.formStatus.FindVialStatus(firstPos+2).BatchVial;
			picBatchVial3.Visible = ! comboBoxCatheter3Position.Visible;
			comboBoxCatheter4Position.Visible = ! formInitial.formStatus.FindVialStatus(firstPos+3).BatchVial;
			picBatchVial4.Visible = ! comboBoxCatheter4Position.Visible;
		}

        /// <summary>
        /// Moves the vial window up one row while it is not already at vial 1.
        /// </summary>
        private void cbUp_Click(object sender, System.EventArgs e)
        {
            if (FirstDisplayedPosition > 1)
            {
                FirstDisplayedPosition -= 1;
                ShowPositionsAndLabels(FirstDisplayedPosition);
                SetCatheterCombos();
            }
        }

        /// <summary>
        /// Moves the vial window down one row while it has not reached NR_OF_VIALS-3.
        /// </summary>
        private void cbDown_Click(object sender, System.EventArgs e)
        {
            if (FirstDisplayedPosition < NR_OF_VIALS-3)
            {
                FirstDisplayedPosition += 1;
                ShowPositionsAndLabels(FirstDisplayedPosition);
                SetCatheterCombos();
            }
        }

		private void comboBoxCatheter4Position_SelectedIndexChanged(object sender, System.EventArgs e) {
            cbCatheterPosition_SelectedIndexChanged(comboBoxCatheter4Position, 4);
		}
		/// <summary>
		/// Returns the 0-based slot whose ID equals patientID exactly, or -1. An empty patientID
		/// matches the first slot without an ID.
		/// </summary>
		public int GetPatientPosition(string patientID) {
			for(int i = 0; i < theRegisteredPatients.Length; i++) {
				if(((Patient)theRegisteredPatients[i]).PatientID == patientID) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 1-based slot number, or 0 when nothing is selected.
		/// </summary>
		public int GetCurrentPatientPosition() {
			return comboBoxPatientContainers.SelectedIndex + 1;
		}

		/// <summary>
		/// White when nothing is selected, otherwise the color PatientColors assigns to the 1-based
		/// slot.
		/// </summary>
		public Color GetPatientColor() {
			if(comboBoxPatientContainers.SelectedIndex < 0) {
				return Color.White;
			}
			return PatientColors.GetPatientColor(comboBoxPatientContainers.SelectedIndex+1);
		}

		/// <summary>
		/// Takes a 1-based position and returns null outside 1 to 8.
		/// </summary>
		public string GetPatientID(int position) {
			if(position < 1 || position > 8) {
				return null;
			}
			return ((Patient)theRegisteredPatients[position-1]).PatientID;
		}
		/// <summary>
		/// This getter and the two that follow return the selected slot's data, or null when
		/// nothing is selected.
		/// </summary>
		public string GetPatientID() {
			if(comboBoxPatientContainers.SelectedIndex < 0) {
				return null;
			}
			return ((Patient)theRegisteredPatients[comboBoxPatientContainers.SelectedIndex]).PatientID;
		}
		public string GetPatientLastName() {
			if(comboBoxPatientContainers.SelectedIndex < 0) {
				return null;
			}
			return ((Patient)theRegisteredPatients[comboBoxPatientContainers.SelectedIndex]).LastName;
		}
		public string GetPatientFirstName() {
			if(comboBoxPatientContainers.SelectedIndex < 0) {
				return null;
			}
			return ((Patient)theRegisteredPatients[comboBoxPatientContainers.SelectedIndex]).FirstName;
		}

		private void comboboxOwnerDrawn1_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Accepts scrollbar values 1 to 13, the same range the designer sets, and moves the
		/// four-row window there.
		/// </summary>
		private void myScrollbar1_IndexChanged(object sender, System.EventArgs e) {
			int scrollbarIndex = myScrollbar1.Index;
			if (scrollbarIndex > 0 && scrollbarIndex <= 13) {
				FirstDisplayedPosition = scrollbarIndex;
				ShowPositionsAndLabels(FirstDisplayedPosition);
				SetCatheterCombos();
			}
		}

		/// <summary>
		/// Passes a box's key press on to the form's own OnKeyPress.
		/// </summary>
		private void textBoxAny_KeyPress(object sender, KeyPressEventArgs e) {
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Checks if Patient ID has changed and acts accordingly
		/// </summary>
		public bool CheckLastPatientTextChange(int ms) {
			Cursor oldCursor = Cursor.Current;

			try {
				int updatePatient = comboBoxPatientContainers.SelectedIndex;
				if (updatePatient > -1) {
					//** Below handles if this is this is a new patient ID or renamign of a patient
					if(((Patient)theRegisteredPatients[updatePatient]).PatientID != textBoxIDNumber.Text && 
						((Patient)theRegisteredPatients[updatePatient]).PatientID != "" && 
						theRegisteredPatients[updatePatient].ThisIsANewPatient == false) 
					{
						Cursor.Current = Cursors.Default;

						//** First check if this is a new patient or just a renaming of a current patient
						if (textBoxIDNumber.Text == "" || CheckPatientInDatabase(textBoxIDNumber.Text)) {
							if (textBoxIDNumber.Text != "") {
								FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strAlreadyInDatabase"), textBoxIDNumber.Text));
							}
							if(updatePatient == comboBoxPatientContainers.SelectedIndex) {
								textBoxIDNumber.Text = ((Patient)theRegisteredPatients[updatePatient]).PatientID;
								textBoxFirstName.Text = ((Patient)theRegisteredPatients[updatePatient]).FirstName;
								textBoxLastName.Text = ((Patient)theRegisteredPatients[updatePatient]).LastName;
								textBoxNotes.Text = theRegisteredPatients[updatePatient].Note;
							}
							return false;
						}

						bool answer = true;
						try 
						{
							// When ID changes are ruled by CLIA and CLIA is active, the rename is
							// refused without asking. The boxes are restored and true is returned.
							if (IscusParameters.ChangeID.Equals(ChangeIDEnum.RuledByCLIA) && formInitial.CLIAIsActive.Equals(CLIAIsActive.Yes)) {
								answer = false;
							}
							
							if (answer)
								answer = FormYesNo.ShowDialog(string.Format(formInitial.LocRM.GetString("strUpdatePatient"),((Patient)theRegisteredPatients[updatePatient]).PatientID, textBoxIDNumber.Text),MessageBoxButtons.YesNo).Equals(DialogResult.Yes);
							
							if(!answer) {
								if(updatePatient == comboBoxPatientContainers.SelectedIndex) {
									textBoxIDNumber.Text = ((Patient)theRegisteredPatients[updatePatient]).PatientID;
									textBoxFirstName.Text = ((Patient)theRegisteredPatients[updatePatient]).FirstName;
									textBoxLastName.Text = ((Patient)theRegisteredPatients[updatePatient]).LastName;
									textBoxNotes.Text = theRegisteredPatients[updatePatient].Note;
								}
								Cursor.Current = oldCursor;
								return true;
							}
						} 
						finally 
						{
						}

						//rename pacient in theRegisteredPatients
						Patient p = theRegisteredPatients[updatePatient];
						Patient newPatient = new Patient(textBoxIDNumber.Text, textBoxFirstName.Text, textBoxLastName.Text);

						//rename pacient in database
						foreach (PatientAdmission admission in formInitial.theIViewController.GetAllAdmissions(p.PatientID)) 
                        {
							if (!admission.Closed) 
							{
								formInitial.theIViewController.EndPatientAdmission(admission, false);
							}
							// Remember the last note...
							formInitial.theIViewController.UpdateAdmission(admission, newPatient, textBoxNotes.Text, false);
						}

						((Patient)theRegisteredPatients[updatePatient]).PatientID = textBoxIDNumber.Text;
						((Patient)theRegisteredPatients[updatePatient]).FirstName = textBoxFirstName.Text;
						((Patient)theRegisteredPatients[updatePatient]).LastName = textBoxLastName.Text;
						theRegisteredPatients[updatePatient].Note = textBoxNotes.Text;

						FixRegisteredPatientFromTextboxes();
						FixComboBoxPatients();
						// The row labels show patient IDs, so they are redrawn after a rename.
						ShowPositionsAndLabels(FirstDisplayedPosition);
					} 
					else if(((Patient)theRegisteredPatients[updatePatient]).PatientID != textBoxIDNumber.Text && ((Patient)theRegisteredPatients[updatePatient]).PatientID == "") 
					{
						//check for id copy
						for(int index = 0; index < 8; index++) {
							// Another slot already has this ID, ignoring case. Example: slot 1
							// holds "ab" and "AB" is typed into slot 3. The boxes are cleared and
							// false is returned.
							if(index != updatePatient && ((Patient)theRegisteredPatients[index]).PatientID.ToUpper().Equals(textBoxIDNumber.Text.ToUpper())) {								
								textBoxIDNumber.Text = "";
								textBoxFirstName.Text = "";
								textBoxLastName.Text = "";
								textBoxNotes.Text = "";

								FormYesNo.ShowDialog(String.Format(formInitial.LocRM.GetString("strAlreadyRegistered"),((Patient)theRegisteredPatients[index]).PatientID));
								return false;
							}
						}
						
						// An ID already in the database (ignoring case) takes that record's
						// spelling and names. The notes come from the admission with the latest
						// AdmissionEndDate, and with equal dates the first one seen wins. With no
						// match nothing is stored here, and DoChangeDialog's comparison copies the
						// boxes later.
						Patient[] patients = formInitial.theIViewController.GetAllPatients();
						foreach(Patient patient in patients) {
							if(patient.PatientID.ToUpper().Equals(textBoxIDNumber.Text.ToUpper())) {
								//insert data found from patient database
								textBoxIDNumber.Text = patient.PatientID;
								textBoxFirstName.Text = patient.FirstName;
								textBoxLastName.Text = patient.LastName;
								
								//try to find any notes for that patient among his admissions, take the last one
								PatientAdmission[] pAdmissions = formInitial.theIViewController.GetAllAdmissions(patient.PatientID);
								DateTime latestDate=DateTime.MinValue;
								textBoxNotes.Text="";
								foreach(PatientAdmission pAdmission in pAdmissions) {
									if(pAdmission.AdmissionEndDate > latestDate) {
										latestDate = pAdmission.AdmissionEndDate;
										textBoxNotes.Text = pAdmission.Note;
									}
								}

								FormYesNo.ShowDialog(String.Format(formInitial.LocRM.GetString("strAlreadyInDatabase"),patient.PatientID));

								FixRegisteredPatientFromTextboxes();
								FixComboBoxPatients();
								return true;
							}
						}
					}
					else if (((Patient)theRegisteredPatients[updatePatient]).FirstName != textBoxFirstName.Text ||
						((Patient)theRegisteredPatients[updatePatient]).LastName != textBoxLastName.Text ||
						theRegisteredPatients[updatePatient].Note != textBoxNotes.Text) 
					{
						// Only names or notes changed, so they are stored into the slot and the
						// list text is refreshed.
						FixRegisteredPatientFromTextboxes();							
						FixComboBoxPatients();
					}
				}
				return true;
			} 
			finally 
			{
				// The cursor from entry is restored on every return path.
				Cursor.Current = oldCursor;
			}
		}

		/// <summary>
		/// True when any stored patient's ID equals newPatientID, ignoring case.
		/// </summary>
		private bool CheckPatientInDatabase(string newPatientID) {
			Patient[] patients = formInitial.theIViewController.GetAllPatients();
			foreach (Patient p in patients) 
			{
				if (p.PatientID.ToUpper().Equals(newPatientID.ToUpper())) 
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clicking the slot list first validates the pending edits of the current slot.
		/// </summary>
		private void comboBoxPatientContainers_Click(object sender, EventArgs e) {
			CheckLastPatientTextChange(0);
		}

		/// <summary>
		/// With SIP enabled, hands editing of the patient fields to formSIP. It copies the four
		/// boxes and their labels there, shows it, and focuses the field matching the box that got
		/// focus. When CLIA rules ID changes and is active, an existing ID is locked and focus goes
		/// to the first name. The status form is disabled here and not re-enabled by this method.
		/// </summary>
		private void SIPFocusProcessing(object sender) {
			if(!IscusParameters.UseSIP) {
				return;
			}
			if(inSIPFocusProcessing) {
				return;
			}
			inSIPFocusProcessing = true;
			
			formInitial.formStatus.HideDialogSelector(true);
			formInitial.FormStatusEnable(false);
			pictureBox1.Enabled = false;

			try {			
				// Focus leaves the text boxes before formSIP opens. The inSIPFocusProcessing flag
				// keeps the resulting focus events from re-entering this method.
				myScrollbar1.Focus();
				formInitial.formSIP.txtbPatID.Text=textBoxIDNumber.Text;
				formInitial.formSIP.txtbFirstName.Text=textBoxFirstName.Text;
				formInitial.formSIP.txtbLastName.Text=textBoxLastName.Text;
				formInitial.formSIP.txtbNotes.Text= textBoxNotes.Text;
				formInitial.formSIP.lbPatID.Text = labelIDNumber.Text;
				formInitial.formSIP.lbFirstName.Text = labelFirstName.Text;
				formInitial.formSIP.lbLastName.Text = labelLastName.Text;
				formInitial.formSIP.lbNotes.Text = labelNote.Text;
				formInitial.formSIP.lbFunc.Visible=false;
				formInitial.formSIP.pnPatient.BringToFront();
				formInitial.formSIP.btOK.BringToFront();
				formInitial.formSIP.btCancel.BringToFront();
				formInitial.SIPfor=SIPforEnum.Patient;
				if(IscusParameters.ChangeID.Equals(ChangeIDEnum.RuledByCLIA) && formInitial.CLIAIsActive.Equals(CLIAIsActive.Yes))
				{
					if(textBoxIDNumber.Text.Equals(""))
						formInitial.formSIP.txtbPatID.Enabled=true;
					else {
						formInitial.formSIP.txtbPatID.Enabled=false;                        
						formInitial.formSIP.Show();
						formInitial.formSIP.txtbFirstName.Focus();
						return;
					}
				}
				else
					formInitial.formSIP.txtbPatID.Enabled=true;

				formInitial.formSIP.Show();
				if(sender==textBoxIDNumber)
					formInitial.formSIP.txtbPatID.Focus();
				else if(sender==textBoxFirstName)
					formInitial.formSIP.txtbFirstName.Focus();
				else if(sender==textBoxLastName)
					formInitial.formSIP.txtbLastName.Focus();
				else if(sender==textBoxNotes)
					formInitial.formSIP.txtbNotes.Focus();
			} finally {
				inSIPFocusProcessing = false;
			}
		}
		/// <summary>
		/// Each patient box routes its GotFocus here with itself as sender, which decides the field
		/// focused in formSIP.
		/// </summary>
		private void textBoxIDNumber_GotFocus(object sender, EventArgs e) {
			SIPFocusProcessing(sender);
		}
		private void textBoxFirstName_GotFocus(object sender, EventArgs e) {
			 SIPFocusProcessing(sender);
		}
		private void textBoxLastName_GotFocus(object sender, EventArgs e) {
			SIPFocusProcessing(sender);
		}
		private void textBoxNotes_GotFocus(object sender, EventArgs e) {
			SIPFocusProcessing(sender);		
		}

		/// <summary>
		/// Leaving the notes or ID box passes the focus loss on to the form and then validates the
		/// slot's edits. The name boxes only pass the focus loss on.
		/// </summary>
		private void textBoxNotes_LostFocus(object sender, EventArgs e) {
			textBoxAny_LostFocus (sender, e);
			CheckLastPatientTextChange(0);
		}

		private void textBoxIDNumber_LostFocus(object sender, EventArgs e) {
			textBoxAny_LostFocus (sender, e);
			CheckLastPatientTextChange(0);
		}

		/// <summary>
		/// A Russian-character toggle in any box applies to all four.
		/// </summary>
		private void textBoxIDNumber_RussianCharacterChanged(bool RussianCharacter) {
			textBoxFirstName.RussianCharacters = RussianCharacter;
			textBoxIDNumber.RussianCharacters = RussianCharacter;
			textBoxLastName.RussianCharacters = RussianCharacter;
			textBoxNotes.RussianCharacters = RussianCharacter;		
		}

		/// <summary>
		/// Passes a box's key release on to the form's own OnKeyUp, and the next handler does the
		/// same for key presses through OnKeyDown.
		/// </summary>
		private void textBoxAny_KeyUp(object sender, KeyEventArgs e) {
			base.OnKeyUp (e);
		}

		private void textBoxAny_KeyDown(object sender, KeyEventArgs e) {
			base.OnKeyDown (e);
		}

    }
}
