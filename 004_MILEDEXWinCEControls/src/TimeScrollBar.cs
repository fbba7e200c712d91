/*
 * A horizontal scroll bar whose position sets the visible time window of every registered
 * CEGraphics and of three time labels. Each value change raises OnTimeScroll and then runs
 * ValueChangedFixup. ValueChangedFixup maps the position to a fraction of each graph's range and
 * gives that graph a 24-hour interval. It then rewrites the labels from the first graph only. A
 * one-second timer moves the bar to its last position once no value change has happened for
 * DelayBeforeAutomaticScroll seconds.
 */
using System;
using System.Windows.Forms;
using System.Collections;


namespace MILEDEX.WinCEControls
{
    public delegate void OnTimeScrollDelegate();
    public class TimeScrollBar : HScrollBar
    {
        private Timer ScrollTimer;
        /// <summary>
        /// Stamped on every value change, and by a TimeScroll that hits the top while already
        /// there; the idle delay is measured from it.
        /// </summary>
        public DateTime lastValueChangeTime = DateTime.MinValue;
        public event OnTimeScrollDelegate OnTimeScroll;

        public int DelayBeforeAutomaticScroll
        {
            get { return _delayBeforeScrollToLast; }
            set { _delayBeforeScrollToLast = value; }
        }
        /// <summary>
        /// Seconds of inactivity before the timer scrolls to the end. The constructor reads it
        /// while it is still 60, so the timer is created whatever is set later.
        /// </summary>
        private int _delayBeforeScrollToLast = 60;

        public bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }
        /// <summary>
        /// When true, value changes make no click; mouse presses click regardless.
        /// </summary>
        private bool _silent = true;


        private ArrayList _listOfCEGraphics;

        public ArrayList ListOfCEGraphics
        {
            get
            {
                return _listOfCEGraphics;
            }
            set
            {
                _listOfCEGraphics = value;
            }
        }
        /// <summary>
        /// Returns the first non-null axis among the graphs in list order, or null when none has
        /// one.
        /// </summary>
        public XAxis xAxis
        {
            get
            {
                foreach (CEGraphics ceg in ListOfCEGraphics)
                    if (ceg.xAxis != null)
                        return ceg.xAxis;
                return null;
            }
        }

        public TransparentLabel LabelXStart
        {
            set
            {
                _labelXStart = value;
            }
            get
            {
                return _labelXStart;
            }
        }

        public TransparentLabel LabelXEnd
        {
            set
            {
                _labelXEnd = value;
            }
            get
            {
                return _labelXEnd;
            }
        }

        public TransparentLabel LabelXNow
        {
            set
            {
                _labelXNow = value;
            }
            get
            {
                return _labelXNow;
            }
        }

        private TransparentLabel _labelXStart;
        private TransparentLabel _labelXEnd;
        private TransparentLabel _labelXNow;

        public void AddGraph(CEGraphics g)
        {
            ListOfCEGraphics.Add(g);
            // Also stores this bar in the graph's theTimeScrollBar.
            g.theTimeScrollBar = this;
        }

        public TimeScrollBar()
            : base()
        {
            TimeScrollBarInit(null, null, null);
            // Starting the idle clock here delays the first automatic scroll by the full delay.
            lastValueChangeTime = DateTime.Now;
            if (DelayBeforeAutomaticScroll > 0)
            {
                ScrollTimer = new Timer();
                ScrollTimer.Interval = 1000;
                ScrollTimer.Enabled = true;
                ScrollTimer.Tick += new EventHandler(ScrollTimer_Tick);
            }
            ValueChanged += new EventHandler(TimeScrollBar_ValueChanged);
        }


        /// <summary>
        /// Replaces the graph list with an empty one, so calling it again drops graphs already
        /// added.
        /// </summary>
        public void TimeScrollBarInit(TransparentLabel labelStart, TransparentLabel labelNow, TransparentLabel labelEnd)
        {
            _labelXStart = labelStart;
            _labelXEnd = labelEnd;
            _labelXNow = labelNow;

            ListOfCEGraphics = new ArrayList();

            Maximum = 100;
            Minimum = 0;

        }

        /// <summary>
        /// Clamps the move. Going below Minimum lands on Minimum; going past Maximum lands on the
        /// top position. For example, Value 50 plus 1000000 with Maximum 100 lands on the top.
        /// </summary>
        public void TimeScroll(int hours)
        {
            if (Value + hours < Minimum)
            {
                if (Value == Minimum)
                    return;
                Value = Minimum;
                return;
            }
            if (Value + hours > Maximum)
            {
                // Maximum - LargeChange + SmallChange is the top position: with Maximum 100,
                // LargeChange 10 and SmallChange 1 it is 91. Assigning an unchanged Value raises
                // no change event, so when already there only the idle clock restarts.
                if (Value == Maximum - LargeChange + SmallChange)
                    lastValueChangeTime = DateTime.Now;
                else
                    Value = Maximum - LargeChange + SmallChange;
                return;
            }
            Value += hours;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Sound.PlayClick();

            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Each paint writes the first graph's full start and end times over the window times
            // that ValueChangedFixup set.
            if (ListOfCEGraphics.Count > 0)
            {
                CEGraphics ceg = (CEGraphics)ListOfCEGraphics[0];
                DateTime end2 = ceg.EndDateTime;
                DateTime start2 = ceg.StartDateTime;


                if (_labelXStart != null)
                    _labelXStart.Text = ceg.StartDateTime.ToShortTimeString();
                if (_labelXEnd != null)
                    _labelXEnd.Text = ceg.EndDateTime.ToShortTimeString();
            }
        }

        public void ValueChangedFixup()
        {
            lastValueChangeTime = DateTime.Now;

            if (!Silent)
                Sound.PlayClick();

            // Fraction of the scrollable span. With Maximum 100, Minimum 0 and LargeChange 10,
            // Value 91 gives 91/91 = 1.0 and Value 0 gives 0. Double division by zero yields
            // infinity or NaN instead of throwing, so the check below can reset the value to 0.
            double value = (double)Value / ((double)Maximum - LargeChange - Minimum + 1);
            if (Maximum - LargeChange - Minimum + 1 == 0)
                value = 0;

            foreach (CEGraphics ceg in ListOfCEGraphics)
            {
                // Ending the range a day early means a fraction of 1.0 puts end at EndDateTime
                // minus a day. The end label, end plus one day, then shows EndDateTime.
                DateTime end2 = ceg.EndDateTime.AddDays(-1);
                DateTime start2 = ceg.StartDateTime;
                DateTime end = new DateTime((long)(value * (double)(end2.Ticks - start2.Ticks)) + start2.Ticks);
                ceg.SetXInterval(end, XIntervalEnum.hours24);
                // The now label shows the middle of the window, 12 hours after end.
                DateTime aDateTime2 = end.AddHours(12.0);
                DateTime aDateTime1 = aDateTime2;

                if (ceg.theXYSeries != null)
                    ceg.theXYSeries.Invalidate();

                // Only the first graph drives the labels.
                if (ReferenceEquals(ceg, ListOfCEGraphics[0]))
                {
                    if (_labelXStart != null)
                    {
                        _labelXStart.Text = end.ToShortTimeString();
                        _labelXStart.Invalidate();
                    }

                    if (_labelXNow != null)
                    {
                        _labelXNow.Text = aDateTime1.ToShortTimeString();
                        _labelXNow.Invalidate();
                    }

                    if (_labelXEnd != null)
                    {
                        _labelXEnd.Text = end.AddDays(1).ToShortTimeString(); ;
                        _labelXEnd.Invalidate();
                    }
                }
                ceg.xAxis.Invalidate();

            }
        }
        protected override void OnValueChanged(EventArgs e)
        {
            // The base call raises ValueChanged, and so OnTimeScroll, before the graphs and labels
            // are updated.
            base.OnValueChanged(e);
            ValueChangedFixup();
        }


        public bool OkToScroll()
        {
            // The same idle test the timer uses: true once more than DelayBeforeAutomaticScroll
            // seconds have passed since lastValueChangeTime.
            return DateTime.Now > lastValueChangeTime.AddSeconds(DelayBeforeAutomaticScroll);
        }

        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now > lastValueChangeTime.AddSeconds(DelayBeforeAutomaticScroll))
            {
                // The huge step overshoots any smaller Maximum, so TimeScroll takes its
                // clamp-to-top branch.
                TimeScroll(1000000);
            }
        }

        private void TimeScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (OnTimeScroll != null)
                OnTimeScroll();
        }

    }

}
