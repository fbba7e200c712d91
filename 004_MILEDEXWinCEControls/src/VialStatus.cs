/*
 * Round panel that shows one vial slot: a two-pixel ring in the patient colour, a fill chosen by
 * status, a centred caption, and a square frame for batch or framed slots. Setting Position looks
 * up the patient colour, which may reset the background. Setting Status to Analysing starts a 500
 * ms timer that blinks the control by toggling Visible, and any other status stops it. The other
 * properties hold vial data that ToString formats and CopyTo moves onto another instance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MILEDEX.WinCEControls
{
    public class VialStatus : Panel
    {
        private System.Windows.Forms.Timer blinkTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Starts at midnight; SetDate and SetTime each replace only their own half of this value.
        /// </summary>
        private DateTime _VialDateTime = new DateTime(2007, 1, 1);
        private string _vialID = "";
        private string _Name = "";
        private string _Catheter = "";
        private Color _patientColor = System.Drawing.Color.FromArgb(0, 0, 0);
        private Brush theBlackBrush;
        private Brush theGrayBrush;
        private Brush theWhiteBrush;
        private Font theFont;
        /// <summary>
        /// Which half of the blink cycle is showing; reset to true when blinking stops so the
        /// control is not left hidden.
        /// </summary>
        private bool isShown = true;
        private bool _active;
        private VialStatusEnum _status = VialStatusEnum.NoVial;
        private int _VialNr;
        private bool _silent = false;
        private string _caption = "";
        private bool _batchVial = false;
        private int _position = 0;
        private bool _blink = false;
        private bool _framed = false;

        /// <summary>
        /// Brushes and the 12-point font are made once per instance for OnPaint; the timer is wired
        /// here but stays off until Blink is set.
        /// </summary>
        public VialStatus()
        {
            blinkTimer.Interval = 500;
            blinkTimer.Tick += new EventHandler(blinkTimer_Tick);
            theBlackBrush = new SolidBrush(Color.Black);
            theGrayBrush = new SolidBrush(Color.Gray);
            theWhiteBrush = new SolidBrush(Color.White);
            theFont = new Font(FontFamily.GenericSansSerif, 12F, FontStyle.Regular);
        }

        public DateTime VialDateTime
        {
            get { return _VialDateTime; }
            set { _VialDateTime = value; }
        }

        public string VialID
        {
            get { return _vialID; }
            set { _vialID = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Catheter
        {
            get { return _Catheter; }
            set { _Catheter = value; }
        }

        /// <summary>
        /// Null, the empty string and a lone dash all count as no catheter; any other text, even a
        /// single space, counts as set.
        /// </summary>
        public bool CatheterIsEmpty()
        {
            if (_Catheter == null)
                return true;
            if (_Catheter.Equals(""))
                return true;
            if (_Catheter.Equals("-"))
                return true;
            return false;
        }

        public bool Active
        {
            get { return _active; }
            set { _active = value; }

        }
        /// <summary>
        /// Keeps the current time of day and takes the date from the text; a time inside the text
        /// is added on top of the kept one. DateTime.Parse uses the current culture and throws on
        /// text it can't read.
        /// </summary>
        public void SetDate(string aDate)
        {
            _VialDateTime = DateTime.Parse(aDate).Add(_VialDateTime.TimeOfDay);
        }
        /// <summary>
        /// Keeps the date part and replaces the time of day; e.g. SetTime("08:15") on a value at
        /// 14:30 gives the same day at 08:15, and any date in the text is dropped.
        /// </summary>
        public void SetTime(string aTime)
        {
            _VialDateTime = _VialDateTime.Date.Add(DateTime.Parse(aTime).TimeOfDay);
        }

        public override string ToString()
        {
            return "Vial " + VialNr.ToString() + ": " + Name + " " 
                + Catheter + " " + VialDateTime.ToString() + " (" + VialID + ")";
        }


        public int VialNr
        {
            get { return _VialNr; }
            set { _VialNr = value; }
        }
        public Color PatientColor
        {
            get { return _patientColor; }
            set
            {
                // Only a real change resets the background and repaints, so assigning the current
                // colour does nothing.
                if (_patientColor != value)
                {
                    _patientColor = value;
                    // With no patient colour, or on a batch vial, the background takes the
                    // parent's colour (a fixed colour without a parent). BatchVial is read only
                    // here, so changing it later does not redo this.
                    if (_patientColor == PatientColors.None || BatchVial)
                    {
                        if (this.Parent != null)
                            BackColor = this.Parent.BackColor;
                        else
                            BackColor = System.Drawing.Color.FromArgb(0, 51, 102);
                    }
                    else
                        BackColor = BackColor;

                    this.Invalidate();
                }
            }
        }

        public VialStatusEnum Status
        {
            get { return _status; }

            set
            {
                // Every assignment repaints, even of the same value; the Blink setter then starts
                // or stops the timer and makes the control visible again when it stops.
                _status = value;
                this.Invalidate();
                switch (_status)
                {
                    case VialStatusEnum.Vial:
                    case VialStatusEnum.Ready:
                    case VialStatusEnum.NoVial:
                    case VialStatusEnum.NotAvailable:
                    case VialStatusEnum.unknown:
                        Blink = false;
                        break;

                    case VialStatusEnum.Analysing:
                        Blink = true;
                        break;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The base Click event fires first; only controls at least 20 by 20 pixels that are
            // not silent play the sound.
            if (Width >= 20 && Height >= 20 && !Silent)
                MILEDEX.WinCEControls.Sound.PlayClick();
        }

        public bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }

        public bool BatchVial
        {
            get { return _batchVial; }
            set
            {
                if (value != _batchVial)
                {
                    _batchVial = value;
                    this.Invalidate();
                }
            }

        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }

        }
        public int Position
        {
            get { return _position; }
            set 
            {
                _position = value;
                // Every Position assignment recomputes the colour, which then goes through
                // PatientColor's change check.
                PatientColor = PatientColors.GetPatientColor(_position);
            }

        }

        /// <summary>
        /// Draws the black square frame that batch vials always get.
        /// </summary>
        public bool Framed
        {
            get { return _framed; }
            set
            {
                _framed = value;
                this.Invalidate();
            }
        }

        public bool Blink
        {
            get { return _blink; }
            set
            {
                _blink = value;
                // Turning blink off stops the timer and forces the control visible, so it can't
                // freeze in the hidden half of the cycle.
                blinkTimer.Enabled = _blink;
                if (!_blink)
                {
                    isShown = true;
                    Visible = true;
                }

            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            System.Drawing.Rectangle r = this.ClientRectangle;
            // Batch vials (and framed slots) get a black square frame around the circle to tell
            // them apart.
            if (_batchVial || _framed)
                e.Graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black),
                    0, 0, r.Width - 1, r.Height - 1);
            // The ring is two one-pixel ellipses at insets 0 and 1, and fills start at inset 2;
            // e.g. a 40x40 control gets rings of 39 and 37 pixels and a 35-pixel fill.
            e.Graphics.DrawEllipse(new System.Drawing.Pen(PatientColor), 0, 0, r.Width - 1, r.Height - 1);
            e.Graphics.DrawEllipse(new System.Drawing.Pen(PatientColor), 1, 1, r.Width - 3, r.Height - 3);
            // Used to centre the caption, shifted one pixel left: a 40-wide control with 14-wide
            // text draws it at x = (40-14)/2-1 = 12.
            SizeF size = e.Graphics.MeasureString(_caption, theFont);

            switch (_status)
            {
                case VialStatusEnum.Vial:
                    e.Graphics.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.White),
                        2, 2, r.Width - 5, r.Height - 5);
                    e.Graphics.DrawString(_caption, theFont, theBlackBrush,
                        (r.Width - size.Width) / 2 - 1, (r.Height - size.Height) / 2);
                    break;
                case VialStatusEnum.NotAvailable:
                    e.Graphics.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.White),
                        2, 2, r.Width - 5, r.Height - 5);
                    e.Graphics.DrawString(_caption, theFont, theBlackBrush,
                        (r.Width - size.Width) / 2 - 1, (r.Height - size.Height) / 2);
                    // A red cross from corner to corner inside the ring, drawn over the caption.
                    e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Red),
                        1, 1, r.Width - 3, r.Height - 3);
                    e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Red),
                        1, r.Height - 3, r.Width - 3, 1);
                    break;
                // The only state with a grey fill; Analysing is drawn like Vial and differs only
                // by blinking.
                case VialStatusEnum.Ready:
                    e.Graphics.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.DarkGray),
                        2, 2, r.Width - 5, r.Height - 5);
                    e.Graphics.DrawString(_caption, theFont, theBlackBrush,
                        (r.Width - size.Width) / 2 - 1, (r.Height - size.Height) / 2);
                    break;
                case VialStatusEnum.Analysing:
                    e.Graphics.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.White),
                        2, 2, r.Width - 5, r.Height - 5);
                    e.Graphics.DrawString(_caption, theFont, theBlackBrush,
                        (r.Width - size.Width) / 2 - 1, (r.Height - size.Height) / 2);
                    break;
                case VialStatusEnum.NoVial:
                case VialStatusEnum.unknown:
                    // An empty slot, or one of unknown state, fills with the parent background so
                    // only the ring and caption show.
                    if (Parent != null)
                        e.Graphics.FillEllipse(new System.Drawing.SolidBrush(Parent.BackColor),
                            2, 2, r.Width - 5, r.Height - 5);
                    else
                        e.Graphics.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.LightBlue),
                            2, 2, r.Width - 5, r.Height - 5);
                    e.Graphics.DrawString(_caption, theFont, theBlackBrush,
                        (r.Width - size.Width) / 2 - 1, (r.Height - size.Height) / 2);
                    break;
            }

        }
        /// <summary>
        /// Each 500 ms tick flips visibility, so the control shows and hides once per second.
        /// </summary>
        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            isShown = !isShown;
            Visible = isShown;
        }

        /// <summary>
        /// Status is copied after Blink, so the target's blinking follows the copied status, and
        /// Position after PatientColor, so the target's colour ends up looked up from its position.
        /// If the source is caught in its hidden blink half, the target stays hidden until its own
        /// timer shows it.
        /// </summary>
        public void CopyTo(VialStatus aVialStatus)
        {
            aVialStatus.Active = Active;
            aVialStatus.PatientColor = PatientColor;
            aVialStatus.Blink = Blink;
            aVialStatus.Caption = Caption;
            aVialStatus.Catheter = Catheter;
            // Mono's Enabled is false for every control on a disabled form (CE's is the control's own): a tile there is copied enabled.
            aVialStatus.Enabled = Enabled || (Parent != null && !Parent.Enabled);
            aVialStatus.BatchVial = BatchVial;
            aVialStatus.Name = Name;
            aVialStatus.PatientColor = PatientColor;
            aVialStatus.Position = Position;
            aVialStatus.Status = Status;
            aVialStatus.VialDateTime = VialDateTime;
            aVialStatus.VialNr = VialNr;
            aVialStatus.Visible = this.Visible;
            aVialStatus.VialID = VialID;
        }

    }
}
