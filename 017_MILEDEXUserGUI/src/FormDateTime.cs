/*
 * Lets the user view and set the device's local date and time with six numeric spinners, plus an
 * AM/PM pair that is used when FormInitial.theAMstring is not empty. When the form is activated or
 * its visibility changes, it fills every field from DateTime.Now. While UpdateSeconds is true,
 * UpdateTime keeps refreshing only the time fields, and focusing any time spinner clears that flag
 * so clock ticks do not overwrite the user's edits. The Set button converts 12-hour input back to
 * 24-hour and applies it with OS_Access.SetLocalTime. It then passes the difference from the
 * previous time to the view controller and status messages and returns to the actions screen.
 * PatientForListbox formats patient rows for list boxes and provides comparers for sorting them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.WindowsCE.Forms;

using MILEDEX.WinCEControls;

using MILEDEX.Common;
using MILEDEX.OSAccess;


namespace MILEDEX.UserGUI {
    /// <summary>
    /// A plain record whose ToString output depends on the shared static lbFormat, so changing
    /// lbFormat changes the text of every instance on its next ToString call.
    /// </summary>
    class PatientForListbox {
        // Static value to determine which format to use.
        public static ListboxItemFormat lbFormat = ListboxItemFormat.IDNameDate;

        /// <summary>
        /// Sorts newest EndDateTime first because y is compared to x; an item ending on the 5th
        /// sorts ahead of one ending on the 3rd.
        /// </summary>
        public class internalComparerDate : IComparer {
            int IComparer.Compare(object x, object y) {
                return (y as PatientForListbox).EndDateTime.CompareTo((x as PatientForListbox).EndDateTime);
            }
        }

        /// <summary>
        /// Sorts ascending by LastName using string.CompareTo; a null LastName on x throws.
        /// </summary>
        public class internalComparerName : IComparer {
            int IComparer.Compare(object x, object y) {
                return (x as PatientForListbox).LastName.CompareTo((y as PatientForListbox).LastName);
            }
        }

        public class internalComparerID : IComparer {
            int IComparer.Compare(object x, object y) {
                return (x as PatientForListbox).PatientID.CompareTo((y as PatientForListbox).PatientID);
            }
        }

        public string PatientID, LastName, FirstName, Note;
        public DateTime EndDateTime;
        /// <summary>
        /// When false, ToString wraps the whole line in parentheses.
        /// </summary>
        public bool Final;

        public PatientForListbox() { }

        public PatientForListbox(string aPatientID, string aFirstName, string aLastName, string aNote, bool aFinal, DateTime aEndDateTime) {
            PatientID = aPatientID; FirstName = aFirstName; LastName = aLastName; Note = aNote; Final = aFinal; EndDateTime = aEndDateTime;
        }

        public override string ToString() {
            return ToString(lbFormat);
        }

        // Controls what is shown in the Listboxes.
        private string ToString(ListboxItemFormat lbif) {
            // Slots 0 to 6 hold the fields and separators, so each format only changes argument
            // order. For example, IDNameDate for a non-final "17", Ann Lee gives "(17 | Ann Lee |
            // <short date>)".
            string output = "{0}{1}{2}{3}{4}{5}{6}";
            if (!Final) output = "(" + output + ")";
            switch (lbif) {
                case ListboxItemFormat.DateIDName:
                    return String.Format(output, EndDateTime.ToShortDateString(), " | ", PatientID, " | ", FirstName, " ", LastName);
                case ListboxItemFormat.NameIDDate:
                    return String.Format(output, FirstName, " ", LastName, "|", PatientID, " | ", EndDateTime.ToShortDateString());
                case ListboxItemFormat.IDNameDate:
                // Any format value not listed above falls back to the ID-first layout.
                default:
                    return String.Format(output, PatientID, " | ", FirstName, " ", LastName, " | ", EndDateTime.ToShortDateString());
            }
        }
    }

	public class FormDateTime : MILEDEX.WinCEControls.FormWithTryAction, IForscusForms {
		private MILEDEX.WinCEControls.TransparentLabel transparentLabelPatient;
		public  MILEDEX.WinCEControls.ColoredButton coloredButtonReturn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonSetDateTime;
        /// <summary>
        /// The owning main form, required from the constructor; it is used for the last-dialog
        /// marker, navigation and time-change notifications.
        /// </summary>
        FormInitial formInitial;

        MILEDEX.WinCEControls.SIPNumUpDown numericUpDownMinutes;
        MILEDEX.WinCEControls.SIPNumUpDown numericUpDownHours;
        MILEDEX.WinCEControls.SIPNumUpDown numericUpDownSeconds;
        MILEDEX.WinCEControls.SIPNumUpDown numericUpDownYear;
        MILEDEX.WinCEControls.SIPNumUpDown numericUpDownMonth;
        MILEDEX.WinCEControls.SIPNumUpDown numericUpDownDay;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Panel pnlAMPM;
        private System.Windows.Forms.RadioButton rbAM;
        private System.Windows.Forms.RadioButton rbPM;
        /// <summary>
        /// Gates UpdateTime. Activated and a successful Set path set it to true, and focusing a
        /// time spinner sets it to false.
        /// </summary>
        bool UpdateSeconds = true;

		public FormDateTime(FormInitial f)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            formInitial = f;
		}

        /// <summary>
        /// Whatever useSIP is, every spinner's theInputPanel is set to null, the same state
        /// InitializeComponent leaves.
        /// </summary>
        public void UseSIP(bool useSIP) {
            numericUpDownYear.theInputPanel = null;
            numericUpDownMonth.theInputPanel = null;
            numericUpDownDay.theInputPanel = null;
            numericUpDownHours.theInputPanel = null;
            numericUpDownMinutes.theInputPanel = null;
            numericUpDownSeconds.theInputPanel = null;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>

		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDateTime));
            this.transparentLabelPatient = new MILEDEX.WinCEControls.TransparentLabel();
            this.coloredButtonReturn = new MILEDEX.WinCEControls.ColoredButton();
            this.numericUpDownHours = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.numericUpDownMinutes = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.numericUpDownSeconds = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.numericUpDownYear = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.numericUpDownMonth = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.numericUpDownDay = new MILEDEX.WinCEControls.SIPNumUpDown();
            this.coloredButtonSetDateTime = new MILEDEX.WinCEControls.ColoredButton();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlAMPM = new System.Windows.Forms.Panel();
            this.rbPM = new System.Windows.Forms.RadioButton();
            this.rbAM = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlAMPM.SuspendLayout();
            this.SuspendLayout();
            // 
            // transparentLabelPatient
            // 
            resources.ApplyResources(this.transparentLabelPatient, "transparentLabelPatient");
            this.transparentLabelPatient.AutoSize = false;
            this.transparentLabelPatient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.transparentLabelPatient.Blink = 0;
            this.transparentLabelPatient.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(57)))), ((int)(((byte)(57)))));
            this.transparentLabelPatient.FrameColor = System.Drawing.Color.Black;
            this.transparentLabelPatient.Framed = false;
            this.transparentLabelPatient.Name = "transparentLabelPatient";
            this.transparentLabelPatient.TabStop = false;
            this.transparentLabelPatient.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.transparentLabelPatient.Transparent = false;
            // 
            // coloredButtonReturn
            // 
            resources.ApplyResources(this.coloredButtonReturn, "coloredButtonReturn");
            this.coloredButtonReturn.BackColor = System.Drawing.Color.LightGray;
            this.coloredButtonReturn.BackColorControl = null;
            this.coloredButtonReturn.Blink = 0;
            this.coloredButtonReturn.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.coloredButtonReturn.LastControl = null;
            this.coloredButtonReturn.MultipleLines = false;
            this.coloredButtonReturn.Name = "coloredButtonReturn";
            this.coloredButtonReturn.NextControl = this.numericUpDownHours;
            this.coloredButtonReturn.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.NormalImage")));
            this.coloredButtonReturn.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonReturn.PressedImage")));
            this.coloredButtonReturn.RepeatKey = false;
            this.coloredButtonReturn.TabStop = false;
            this.coloredButtonReturn.Transparent = true;
            this.coloredButtonReturn.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonReturn.Click += new System.EventHandler(this.coloredButtonReturn_Click);
            // 
            // numericUpDownHours
            // 
            resources.ApplyResources(this.numericUpDownHours, "numericUpDownHours");
            this.numericUpDownHours.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.numericUpDownHours.ForeColor = System.Drawing.Color.Green;
            this.numericUpDownHours.Maximum = 23;
            this.numericUpDownHours.MaxLength = 2;
            this.numericUpDownHours.Minimum = 0;
            this.numericUpDownHours.Name = "numericUpDownHours";
            this.numericUpDownHours.NextControl = this.numericUpDownMinutes;
            this.numericUpDownHours.ReadOnly = false;
            this.numericUpDownHours.RollOver = true;
            this.numericUpDownHours.theInputPanel = null;
            this.numericUpDownHours.UseBitmap = true;
            this.numericUpDownHours.Value = 0;
            this.numericUpDownHours.ValueChanged += new System.EventHandler(this.numericUpDownHours_ValueChanged);
            this.numericUpDownHours.GotFocus += new System.EventHandler(this.numericUpDownSeconds_GotFocus);
            // 
            // numericUpDownMinutes
            // 
            resources.ApplyResources(this.numericUpDownMinutes, "numericUpDownMinutes");
            this.numericUpDownMinutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.numericUpDownMinutes.ForeColor = System.Drawing.Color.Green;
            this.numericUpDownMinutes.Maximum = 59;
            this.numericUpDownMinutes.MaxLength = 2;
            this.numericUpDownMinutes.Minimum = 0;
            this.numericUpDownMinutes.Name = "numericUpDownMinutes";
            this.numericUpDownMinutes.NextControl = this.numericUpDownSeconds;
            this.numericUpDownMinutes.ReadOnly = false;
            this.numericUpDownMinutes.RollOver = true;
            this.numericUpDownMinutes.theInputPanel = null;
            this.numericUpDownMinutes.UseBitmap = true;
            this.numericUpDownMinutes.Value = 0;
            this.numericUpDownMinutes.GotFocus += new System.EventHandler(this.numericUpDownSeconds_GotFocus);
            // 
            // numericUpDownSeconds
            // 
            resources.ApplyResources(this.numericUpDownSeconds, "numericUpDownSeconds");
            this.numericUpDownSeconds.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.numericUpDownSeconds.ForeColor = System.Drawing.Color.Green;
            this.numericUpDownSeconds.Maximum = 59;
            this.numericUpDownSeconds.MaxLength = 2;
            this.numericUpDownSeconds.Minimum = 0;
            this.numericUpDownSeconds.Name = "numericUpDownSeconds";
            this.numericUpDownSeconds.NextControl = this.numericUpDownYear;
            this.numericUpDownSeconds.ReadOnly = false;
            this.numericUpDownSeconds.RollOver = true;
            this.numericUpDownSeconds.theInputPanel = null;
            this.numericUpDownSeconds.UseBitmap = true;
            this.numericUpDownSeconds.Value = 0;
            this.numericUpDownSeconds.GotFocus += new System.EventHandler(this.numericUpDownSeconds_GotFocus);
            // 
            // numericUpDownYear
            // 
            resources.ApplyResources(this.numericUpDownYear, "numericUpDownYear");
            this.numericUpDownYear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.numericUpDownYear.ForeColor = System.Drawing.Color.Green;
            this.numericUpDownYear.Maximum = 2099;
            this.numericUpDownYear.MaxLength = 4;
            this.numericUpDownYear.Minimum = 2009;
            this.numericUpDownYear.Name = "numericUpDownYear";
            this.numericUpDownYear.NextControl = this.numericUpDownMonth;
            this.numericUpDownYear.ReadOnly = false;
            this.numericUpDownYear.RollOver = false;
            this.numericUpDownYear.theInputPanel = null;
            this.numericUpDownYear.UseBitmap = true;
            this.numericUpDownYear.Value = 2009;
            this.numericUpDownYear.ValueChanged += new System.EventHandler(this.numericUpDownYear_ValueChanged);
            this.numericUpDownYear.LostFocus += new System.EventHandler(this.numericUpDownYear_LostFocus);
            // 
            // numericUpDownMonth
            // 
            resources.ApplyResources(this.numericUpDownMonth, "numericUpDownMonth");
            this.numericUpDownMonth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.numericUpDownMonth.ForeColor = System.Drawing.Color.Green;
            this.numericUpDownMonth.Maximum = 12;
            this.numericUpDownMonth.MaxLength = 2;
            this.numericUpDownMonth.Minimum = 1;
            this.numericUpDownMonth.Name = "numericUpDownMonth";
            this.numericUpDownMonth.NextControl = this.numericUpDownDay;
            this.numericUpDownMonth.ReadOnly = false;
            this.numericUpDownMonth.RollOver = true;
            this.numericUpDownMonth.theInputPanel = null;
            this.numericUpDownMonth.UseBitmap = true;
            this.numericUpDownMonth.Value = 1;
            this.numericUpDownMonth.ValueChanged += new System.EventHandler(this.numericUpDownMonth_ValueChanged);
            this.numericUpDownMonth.Click += new System.EventHandler(this.numericUpDownMonth_Click);
            // 
            // numericUpDownDay
            // 
            resources.ApplyResources(this.numericUpDownDay, "numericUpDownDay");
            this.numericUpDownDay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.numericUpDownDay.ForeColor = System.Drawing.Color.Green;
            this.numericUpDownDay.Maximum = 31;
            this.numericUpDownDay.MaxLength = 2;
            this.numericUpDownDay.Minimum = 1;
            this.numericUpDownDay.Name = "numericUpDownDay";
            this.numericUpDownDay.NextControl = this.coloredButtonSetDateTime;
            this.numericUpDownDay.ReadOnly = false;
            this.numericUpDownDay.RollOver = true;
            this.numericUpDownDay.theInputPanel = null;
            this.numericUpDownDay.UseBitmap = true;
            this.numericUpDownDay.Value = 1;
            this.numericUpDownDay.ValueChanged += new System.EventHandler(this.numericUpDownDay_ValueChanged);
            // 
            // coloredButtonSetDateTime
            // 
            resources.ApplyResources(this.coloredButtonSetDateTime, "coloredButtonSetDateTime");
            this.coloredButtonSetDateTime.BackColor = System.Drawing.Color.LightGray;
            this.coloredButtonSetDateTime.BackColorControl = null;
            this.coloredButtonSetDateTime.Blink = 0;
            this.coloredButtonSetDateTime.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.OnlyText;
            this.coloredButtonSetDateTime.LastControl = null;
            this.coloredButtonSetDateTime.MultipleLines = false;
            this.coloredButtonSetDateTime.Name = "coloredButtonSetDateTime";
            this.coloredButtonSetDateTime.NextControl = this.coloredButtonReturn;
            this.coloredButtonSetDateTime.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonSetDateTime.NormalImage")));
            this.coloredButtonSetDateTime.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonSetDateTime.PressedImage")));
            this.coloredButtonSetDateTime.RepeatKey = false;
            this.coloredButtonSetDateTime.Transparent = true;
            this.coloredButtonSetDateTime.Type = MILEDEX.WinCEControls.KeyType.None;
            this.coloredButtonSetDateTime.Click += new System.EventHandler(this.coloredButtonSetDateTime_Click);
            this.coloredButtonSetDateTime.GotFocus += new System.EventHandler(this.coloredButtonSetDateTime_GotFocus);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.numericUpDownHours);
            this.panel1.Controls.Add(this.numericUpDownMinutes);
            this.panel1.Controls.Add(this.numericUpDownSeconds);
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.panel2.Controls.Add(this.numericUpDownDay);
            this.panel2.Controls.Add(this.numericUpDownMonth);
            this.panel2.Controls.Add(this.numericUpDownYear);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Name = "panel2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // pnlAMPM
            // 
            resources.ApplyResources(this.pnlAMPM, "pnlAMPM");
            this.pnlAMPM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.pnlAMPM.Controls.Add(this.rbPM);
            this.pnlAMPM.Controls.Add(this.rbAM);
            this.pnlAMPM.Name = "pnlAMPM";
            // 
            // rbPM
            // 
            resources.ApplyResources(this.rbPM, "rbPM");
            this.rbPM.Name = "rbPM";
            // 
            // rbAM
            // 
            resources.ApplyResources(this.rbAM, "rbAM");
            this.rbAM.Checked = true;
            this.rbAM.Name = "rbAM";
            // 
            // FormDateTime
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.ControlBox = false;
            this.Controls.Add(this.pnlAMPM);
            this.Controls.Add(this.transparentLabelPatient);
            this.Controls.Add(this.coloredButtonSetDateTime);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.coloredButtonReturn);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDateTime";
            this.Load += new System.EventHandler(this.FormDateTime_Load);
            this.Activated += new System.EventHandler(this.FormDateTime_Activated);
            // Mono raises no Activated on this form: run it when shown.
            this.VisibleChanged += new System.EventHandler(this.FormDateTime_Activated);
            this.GotFocus += new System.EventHandler(this.FormDateTime_GotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormDateTime_MouseDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlAMPM.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
        }

        /// <summary>
        /// The last-dialog marker is recorded before Show, so the form is already marked when
        /// VisibleChanged refills the fields.
        /// </summary>
        public void Activate() {
            formInitial.SetLastDialog(DialogForm.DialogFormDateTime);
            Show();
        }

        /// <summary>
        /// Only February's day maximum depends on the year. Within the year spinner's 2009–2099
        /// range, divisibility by 4 matches leap years, so 2012 gives 29 and 2013 gives 28.
        /// </summary>
        private void numericUpDownYear_ValueChanged(object sender, EventArgs e) {
            if (numericUpDownMonth.Value == 2) {
                if (numericUpDownYear.Value % 4 == 0)
                    numericUpDownDay.Maximum = 29;
                else
                    numericUpDownDay.Maximum = 28;
            }
        }

        /// <summary>
        /// Sets the day maximum to the month's length. Value is a double, so it is cast to int for
        /// the switch.
        /// </summary>
        private void numericUpDownMonth_ValueChanged(object sender, EventArgs e) {
            switch ((int)numericUpDownMonth.Value) {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12: numericUpDownDay.Maximum = 31; break;
                case 2: {
                        if ((int)numericUpDownYear.Value % 4 == 0) numericUpDownDay.Maximum = 29; else numericUpDownDay.Maximum = 28;
                        break;
                    }
                case 4:
                case 6:
                case 9:
                case 11: numericUpDownDay.Maximum = 30; break;
            }
        }

        /// <summary>
        /// Writes dt into the spinners only while the form is visible. In 12-hour mode, hour 0
        /// shows as 12 AM, 1–11 are AM, 12 is PM, and 13–23 drop by 12 as PM; for example, 15
        /// becomes 3 PM.
        /// </summary>
        private void UpdateFields(DateTime dt,bool onlyTime) {
            if (Visible) {
                int hour = dt.Hour;
                if (FormInitial.theAMstring != "") {
                    switch(hour) {
                        case 0:
                            hour = 12;
                            rbAM.Checked = true;
                            break;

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
                            rbAM.Checked = true;
                            break;

                        case 12:
                            rbPM.Checked = true;
                            break;

                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                            hour = hour - 12;
                            rbPM.Checked = true;
                            break;
                    }
                }

                // LastHourValue is reset to -1 first, so if ValueChanged fires, the hour handler
                // takes its default branch and does not flip the AM/PM choice just set from the
                // clock.
                if (numericUpDownHours.Value != hour) { LastHourValue = -1; numericUpDownHours.Value = hour; }
                if (numericUpDownMinutes.Value != (double)dt.Minute) numericUpDownMinutes.Value = (double)dt.Minute;
                if (numericUpDownSeconds.Value != (double)dt.Second) numericUpDownSeconds.Value = (double)dt.Second;
                // The year is set before the month, so the month handler computes February's day
                // maximum from the new year; the day is set last, after the maximum is adjusted.
                if (!onlyTime) {
                    numericUpDownYear.Value = (double)dt.Year;
                    numericUpDownMonth.Value = (double)dt.Month;
                    numericUpDownDay.Value = (double)dt.Day;
                }
            }
        }

        /// <summary>
        /// Receiving focus disables the status form, marks this dialog as last and reactivates
        /// status messages.
        /// </summary>
        private void FormDateTime_GotFocus(object sender, EventArgs e) {
            formInitial.FormStatusEnable(false);
            formInitial.SetLastDialog(DialogForm.DialogFormDateTime);
            formInitial.ActivateStatusMessages();
        }

        private void coloredButtonSetDateTime_Click(object sender, EventArgs e) {
            // Clamps the year into range before it is read.
            numericUpDownYear_LostFocus(sender, e);
            TimeSpan delta = new TimeSpan(0,0,0);
            int hour = (int)numericUpDownHours.Value;
            // Converts 12-hour input to 24-hour: PM adds 12 to hours 1–11 (12 PM stays 12) and AM
            // turns 12 into 0, so 7 PM becomes 19 and 12 AM becomes 0.
            if (FormInitial.theAMstring != "") {
                if (rbPM.Checked) {
                    if (hour < 12) hour = hour + 12;
                }
                else {
                    if (hour == 12) hour = 0;
                }
            }
            // Create DateTime from input values
            try {                
                // The DateTime constructor throws for impossible combinations such as day 31 in a
                // 30-day month. The catch then shows "Failed" and delta stays zero.
                DateTime dt=new DateTime((int)numericUpDownYear.Value,(int)numericUpDownMonth.Value, (int)numericUpDownDay.Value, hour, (int)numericUpDownMinutes.Value, (int)numericUpDownSeconds.Value);
                delta = dt.Subtract(DateTime.Now);
                OS_Access.SetLocalTime(dt);
            }
            catch {
                FormYesNo.ShowDialog("Failed");
            }
            // These notifications run even after a failure, in that case with a zero delta.
            formInitial.theIViewController.TimeChanged(delta);
            formInitial.formStatusMessages.TimeChanged(delta);
            UpdateSeconds = true;
            coloredButtonReturn_Click(sender, e);
        }

        /// <summary>
        /// dtString is not read. Only the time fields are updated, so date edits survive clock
        /// ticks.
        /// </summary>
        public void UpdateTime(string dtString,DateTime dt) {
            if(UpdateSeconds)
                UpdateFields(dt, true);
        }

        private void coloredButtonReturn_Click(object sender, EventArgs e) {
            // Hiding the form hands the last-dialog marker and the screen back to the actions screen.
            formInitial.SetLastDialog(DialogForm.DialogFormActions);
            formInitial.DoShow(formInitial.formActions);
            Hide();
        }

        /// <summary>
        /// Shared by the hours, minutes and seconds spinners, so focusing any of them stops clock
        /// refreshes until Set or the next activation.
        /// </summary>
        private void numericUpDownSeconds_GotFocus(object sender, EventArgs e) {
            UpdateSeconds = false;
        }

        /// <summary>
        /// Tapping the background moves focus to the Set button, whose GotFocus handler clamps the
        /// year.
        /// </summary>
        private void FormDateTime_MouseDown(object sender, MouseEventArgs e) {
            coloredButtonSetDateTime.Focus();
        }

        private void pictureBox2_MouseDown(object sender, MouseEventArgs e) {
            coloredButtonSetDateTime.Focus();
        }

        private void numericUpDownMonth_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Clamps the year into Minimum..Maximum (2009–2099); for example, 2150 becomes 2099 and
        /// 1999 becomes 2009.
        /// </summary>
        private void numericUpDownYear_LostFocus(object sender, EventArgs e) {
            if (numericUpDownYear.Value < numericUpDownYear.Minimum) {
                numericUpDownYear.Value = numericUpDownYear.Minimum;
            }

            if (numericUpDownYear.Value > numericUpDownYear.Maximum) {
                numericUpDownYear.Value = numericUpDownYear.Maximum;
            }
        }

        private void coloredButtonSetDateTime_GotFocus(object sender, EventArgs e) {
            numericUpDownYear_LostFocus(sender, e);
        }

        private void numericUpDownDay_ValueChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// 24-hour mode hides AM/PM and allows hours 0–23. 12-hour mode shows the radio buttons
        /// with the configured labels and allows 1–12.
        /// </summary>
        private void FormDateTime_Load(object sender, EventArgs e) {
            if (FormInitial.theAMstring == "") {
                pnlAMPM.Visible = false;
                numericUpDownHours.Minimum = 0;
                numericUpDownHours.Maximum = 23;
            }
            else {
                pnlAMPM.Visible = true;
                numericUpDownHours.Minimum = 1;
                numericUpDownHours.Maximum = 12;

                rbAM.Text = FormInitial.theAMstring;
                rbPM.Text = FormInitial.thePMstring;
            }
        }

        /// <summary>
        /// The previous hour shown; -1 means none is known, so no AM/PM flip happens.
        /// </summary>
        double LastHourValue = -1;
        /// <summary>
        /// In 12-hour mode, flips AM/PM when the hour crosses between 11 and 12 in either
        /// direction, as a clock does at noon or midnight. For example, 11 AM stepped up to 12
        /// becomes PM and 12 PM stepped down to 11 becomes AM, while 12 to 1 keeps the same half.
        /// </summary>
        private void numericUpDownHours_ValueChanged(object sender, EventArgs e) {
            if (FormInitial.theAMstring != "") {
                switch ((int)LastHourValue) {
                    case 12:
                        if (numericUpDownHours.Value == 11) {
                            if (rbAM.Checked)
                                rbPM.Checked = true;
                            else
                                rbAM.Checked = true;
                        }
                        break;
                    case 11:
                        if (numericUpDownHours.Value == 12) {
                            if (rbAM.Checked)
                                rbPM.Checked = true;
                            else
                                rbAM.Checked = true;
                        }
                        break;
                    default:
                        break;
                }

            }
            LastHourValue = numericUpDownHours.Value;

        }

        #region IForscusForms Member

        /// <summary>
        /// Nothing runs when the form is shown through this interface.
        /// </summary>
        public void OnShowForm() {
        }
        #endregion

        /// <summary>
        /// Also runs on VisibleChanged, so it fires on hide as well, but UpdateFields ignores a
        /// hidden form. It refills all fields, date included, and re-enables the seconds refresh.
        /// </summary>
        private void FormDateTime_Activated(object sender, EventArgs e) {
            DateTime dt = DateTime.Now;
            UpdateFields(dt,false);
            UpdateSeconds = true;
        }
	}
}
