/*
 * Draws one reagent bottle as a circle whose fill colour shows its status and whose masked top and
 * bottom bands show how much reagent remains. A blocked calibration adds a cross, a low linearity
 * interval adds a small blue dot, and the outline and cross pens switch between black and white to
 * contrast with the fill. For control bottles the colour comes from FailingLevel, which sums up
 * the per-analyte results kept in ACStatus; each change to ACStatus or to a drawn property
 * repaints the indicator. Blinking works by toggling the whole control's visibility every 500 ms.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MILEDEX;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    ///  Represents the reagent indicator (ReagentVialStatus), which is one indicator for each reagent with its status.
    /// </summary>
    public class ReagentVialStatus : Panel
    {
        #region Global variables .....................................................

        public string AnalyteCode = "", ReagentCode = ""; // set by programmer, top-level

        /// <summary>
        /// Raised from OnMouseDown with the mouse arguments, so it fires on press rather than on
        /// release.
        /// </summary>
        public event OnClickDelegate OnClick;
        /// <summary>
        /// The interval is fixed at 500 ms; the timer runs only while Blink is true.
        /// </summary>
        Timer blinkTimer = new Timer();
        /// <summary>
        /// Current blink phase, copied into Visible on each tick; forced back to true when blinking
        /// stops.
        /// </summary>
        bool isShown = true;
        /// <summary>
        /// Only the Low value draws anything, and only for the calibration statuses (see OnPaint).
        /// </summary>
        private LinearityIntervalEnum _linearityInterval;

        // Status/Blink are set by finist, bot-level
        public AutoControlStatus ACStatus; // set by finist, read by program, bot-level
        private RemainingReagentEnum _remaining;
        private bool _blink;
        private EnumReagentType _reagentType;
        private int _position;
        private bool _silent;
        /// <summary>
        /// Starts as NotCalibrated, so a new indicator paints yellow until its status is set.
        /// </summary>
        ReagentStatus _status = ReagentStatus.NotCalibrated; // Private

        /// <summary>
        /// SetPens recolours both pens on each paint that has a fill brush, so any colour set
        /// elsewhere lasts only until the next paint.
        /// </summary>
        internal Pen theTextPen = new Pen(Color.Black);
        internal Pen thePerimeterPen = new Pen(Color.White);

        #endregion

        /// <summary>
        /// The timer is set up here but not started; Blink starts it.
        /// </summary>
        public ReagentVialStatus()
        {
            blinkTimer.Interval = 500;
            blinkTimer.Tick += new EventHandler(blinkTimer_Tick);
            // ACStatus gets this control as its owner, so setting any analyte result repaints this
            // indicator.
            ACStatus = new AutoControlStatus(this); // The grid is filled automatically by program
        }

        #region Interface to set OnClick function .....................................

        /// <summary>
        /// The click sound plays unless Silent, then OnClick is raised when it has subscribers;
        /// base runs first, so ordinary MouseDown handlers see the press before both.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (!_silent)
                MILEDEX.WinCEControls.Sound.PlayClick();
            if (OnClick != null)
                OnClick(e);
        }

        #endregion

        #region Interface to get/set ..................................................

        public LinearityIntervalEnum LinearityInterval
        {
            get { return _linearityInterval; }
            set
            {
                _linearityInterval = value;
                this.Invalidate(); // new linearity interval, force paint event
            }
        }

        /// <summary>
        /// Analyte order in ReagentStatus.osl
        /// </summary>
        public string GetOrderedReagent(int reagentOrder)
        {
            // Index 0 to 5 gives the analyte of ACStatus slot 0 to 5; any other index gives an
            // empty string.
            switch (reagentOrder)
            {
                case 0: return "Glucose";
                case 1: return "Lactate";
                case 2: return "Pyruvate";
                case 3: return "Glycerol";
                case 4: return "Glutamate";
                case 5: return "Urea";
                default: return "";
            }
        }

        /// <summary>
        /// A status set here can be replaced later by setting ReagentType, which derives the
        /// OtherUse statuses.
        /// </summary>
        public ReagentStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                this.Invalidate(); // new status, force paint event
            }
        }

        public EnumReagentType ReagentType
        {
            get { return _reagentType; }
            set
            {
                // The range tests depend on the declared order of EnumReagentType: every type from
                // CleaningFluid_Hypoclorite upward counts as cleaning.
                _reagentType = value;
                // A bottle of no analyte is drawn as what it holds (the OtherUse statuses, a control by its results);
                // an analyte's status comes from its calibration.
                if (value == EnumReagentType.Calibrator)
                    _status = ReagentStatus.OtherUseCalibrator;
                else if (value >= EnumReagentType.ControlLow && value <= EnumReagentType.ControlElevated)
                    _status = ReagentStatus.OtherUseControl;
                else if (value >= EnumReagentType.Production_Amidoblack && value <= EnumReagentType.Production_Calib)
                    _status = ReagentStatus.OtherUseProduction;
                else if (value >= EnumReagentType.CleaningFluid_Hypoclorite)
                    _status = ReagentStatus.OtherUseCleaning;
                else if (_status >= ReagentStatus.OtherUseCalibrator)
                    _status = ReagentStatus.NotUsed;
                // The indicator repaints even when the type, and so the status, is unchanged.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Bottle position of the reagent (1 to 8).
        /// </summary>
        public int Position
        {
            // Only stored; changing the position does not repaint.
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Starts false, so the indicator clicks on a tap until this is set.
        /// </summary>
        public bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }

        public RemainingReagentEnum Remaining
        {
            get { return _remaining; }
            set
            {
                // The remaining level decides which bands of the circle OnPaint masks out.
                _remaining = value;
                this.Invalidate(); // remaining changed, force paint event
            }
        }

        /// <summary>
        /// Setting Blink neither repaints nor resets the phase when turned on; the first tick hides
        /// the control if it was showing.
        /// </summary>
        public bool Blink
        {
            get { return _blink; }
            set
            {
                _blink = value;
                // The timer's Tick toggles visibility, so a stopped timer freezes the current
                // phase until the lines below restore it.
                blinkTimer.Enabled = _blink;

                // If blink is turned off, make sure that indicator
                // is shown on next paint.
                if (!_blink)
                {
                    isShown = true;
                    // Without this, an indicator stopped during a hidden phase would stay
                    // invisible.
                    this.Visible = true;
                }
            }
        }

        /// <summary>
        /// Black pens when the red or green channel is above 127, otherwise white ones. Yellow
        /// (255,255,0) and Green (0,128,0) get black; Blue (0,0,255) gets white.
        /// </summary>
        private void SetPens(Color aColor)
        {
            if ((aColor.R > 127) || (aColor.G > 127))
            {
                thePerimeterPen.Color = Color.Black;
                theTextPen.Color = Color.Black;
            }
            else
            {
                thePerimeterPen.Color = Color.White;
                theTextPen.Color = Color.White;
            }
        }

        #endregion

        /// <summary>
        /// Returns 0 when every slot is OK or NotUsed, 1 when at least one is Unknown and none has
        /// failed, and 2 when any slot is TooLow, TooHigh or Failed. For OK, Unknown, NotUsed,
        /// TooHigh, NotUsed, NotUsed, the Unknown sets 1 and the TooHigh raises it to 2; a later
        /// Unknown cannot lower it because of the fLvl == 0 test.
        /// </summary>
        public int FailingLevel()
        {
            int fLvl = 0;
            for (int i = 0; i < ACStatus.GetLength(); i++)
            {
                switch (ACStatus[i])
                {
                    case AutoControlStatusEnum.OK:
                    case AutoControlStatusEnum.NotUsed: continue;
                    case AutoControlStatusEnum.Unknown: if (fLvl == 0) fLvl = 1; break;
                    case AutoControlStatusEnum.TooLow:
                    case AutoControlStatusEnum.TooHigh:
                    // A value not listed in this switch leaves the level unchanged.
                    case AutoControlStatusEnum.Failed: fLvl = 2; break;
                }
            }
            return fLvl;
        }

        #region Paint, draws reagent indicator .......................................
        /// <summary>
        /// The order is: fill chosen by status, bands masked by Remaining, then the cross, the
        /// linearity dot and finally the outline, which is drawn on top of everything.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle r = this.ClientRectangle;

            // Stays null for a status without a case, which skips the fill and leaves the pens as
            // they were.
            SolidBrush mainIndicatorBrush = null;
            switch (_status)
            {
                case ReagentStatus.Calibrated:
                    mainIndicatorBrush = new SolidBrush(Color.LawnGreen);
                    break;

                case ReagentStatus.CalibrationFailed:
                case ReagentStatus.CalibrationFailedThusBlocked:
                    // No difference for instrument. (Please see enum for details)
                    mainIndicatorBrush = new SolidBrush(Color.Red);
                    break;

                case ReagentStatus.NotCalibrated:
                case ReagentStatus.WaitingForCalibration:
                    mainIndicatorBrush = new SolidBrush(Color.Yellow);
                    break;

                // A bottle found in its position (hardware test), white as VialStatus draws a vial.
                case ReagentStatus.Closed:
                    mainIndicatorBrush = new SolidBrush(Color.White);
                    break;
                
                case ReagentStatus.OtherUseCalibrator:
                    mainIndicatorBrush = new SolidBrush(Color.Gray);
                    break;
                
                case ReagentStatus.OtherUseControl:
                    // A control bottle turns light blue, yellow or red as its auto control results
                    // go from all fine to unknown to failing.
                    switch (FailingLevel())
                    {
                        case 0: mainIndicatorBrush = new SolidBrush(Color.LightBlue); break;
                        case 1: mainIndicatorBrush = new SolidBrush(Color.Yellow  ); break;
                        case 2: mainIndicatorBrush = new SolidBrush(Color.Red     ); break;
                    }
                    break;

                case ReagentStatus.OtherUseCleaning:
                    mainIndicatorBrush = new SolidBrush(Color.Cyan);
                    break;
                
                case ReagentStatus.OtherUseProduction:
                    mainIndicatorBrush = new SolidBrush(Color.LightGray);
                    break;

                case ReagentStatus.NotUsed:
                    // A bottle with no use is drawn in the parent's background colour, so only its
                    // outline stands out.
                    if (this.Parent != null)
                        mainIndicatorBrush = new SolidBrush(this.Parent.BackColor); // should be same color as background
                    else
                        mainIndicatorBrush = new SolidBrush(Color.LightBlue); // just an alternative
                    break;
            }

            if (mainIndicatorBrush != null)
            {
                // The bands are painted in this control's BackColor over the ellipse. With Height
                // 40, AlmostFull masks the top 8 px; HalfFull masks the top 8 px and 8 px from y =
                // 32; AlmostEmpty masks the top 10 px and 10 px from y = 30.
                switch (Remaining)
                {
                    case RemainingReagentEnum.Full:
                        e.Graphics.FillEllipse(mainIndicatorBrush, 0, 0, r.Width - 1, r.Height - 1);
                        SetPens(mainIndicatorBrush.Color);
                        break;

                    case RemainingReagentEnum.AlmostFull:
                        e.Graphics.FillEllipse(mainIndicatorBrush, 0, 0, r.Width - 1, r.Height - 1);
                        e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, 0, r.Width - 1, r.Height / 5);
                        SetPens(mainIndicatorBrush.Color);
                        break;

                    case RemainingReagentEnum.HalfFull:
                        e.Graphics.FillEllipse(mainIndicatorBrush, 0, 0, r.Width - 1, r.Height - 1);
                        e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, 0, r.Width - 1, r.Height / 5);
                        e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, r.Height * 4 / 5, r.Width - 1, r.Height / 5);
                        SetPens(mainIndicatorBrush.Color);
                        break;

                    case RemainingReagentEnum.AlmostEmpty:
                        e.Graphics.FillEllipse(mainIndicatorBrush, 0, 0, r.Width - 1, r.Height - 1);
                        e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, 0, r.Width - 1, r.Height / 4);
                        e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, r.Height * 3 / 4, r.Width - 1, r.Height / 4);
                        // AlmostEmpty and Empty choose the pens from BackColor, since little or no
                        // fill is left behind the outline.
                        SetPens(BackColor);
                        break;

                    case RemainingReagentEnum.Empty:
                        // Empty draws no fill at all; only the outline and any markers remain.
                        SetPens(BackColor);
                        break;
                }
            }

            // Blocked?
            if (_status == ReagentStatus.CalibrationFailedThusBlocked)
            {
                // Two diagonals from (1,1), inset by 3 px on the right and bottom, so the cross
                // stays inside the ellipse's bounds.
                e.Graphics.DrawLine(thePerimeterPen, 1, 1, r.Width - 3, r.Height - 3);
                e.Graphics.DrawLine(thePerimeterPen, 1, r.Height - 3, r.Width - 3, 1);
            }

            // Linearity?
            if (_status == ReagentStatus.Calibrated ||
                _status == ReagentStatus.CalibrationFailed ||
                _status == ReagentStatus.CalibrationFailedThusBlocked ||
                _status == ReagentStatus.NotCalibrated ||
                _status == ReagentStatus.WaitingForCalibration)
            {
                // Only for the calibration statuses, a quarter-width blue dot is centred
                // horizontally 2 px above the bottom. With Width 40 and Height 40 the dot is 10 px
                // wide, at x = 15, y = 28.
                int indicatorSize;
                switch (_linearityInterval)
                {
                    case LinearityIntervalEnum.Low:
                        indicatorSize = r.Width / 4;
                        e.Graphics.FillEllipse(new SolidBrush(Color.Blue), (r.Width - indicatorSize) / 2, r.Height - indicatorSize - 2, indicatorSize, indicatorSize);
                        break;
                }
            }

            // Perimeter circle
            e.Graphics.DrawEllipse(thePerimeterPen, 0, 0, r.Width - 1, r.Height - 1);
        }
        #endregion

        #region Blink stuff ........................................................
        void blinkTimer_Tick(object sender, EventArgs e)
        {
            isShown = !isShown;
            // While hidden the control also takes no taps, because the whole panel is invisible,
            // not just its drawing.
            this.Visible = isShown;
        }
        #endregion
    } // end class

} // end namespace
