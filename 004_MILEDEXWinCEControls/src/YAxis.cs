/*
 * Draws the vertical value axis of a chart hosted in a CEGraphics parent and maps data values to
 * pixel rows, with BeginValue at the bottom pixel and EndValue at the top. OnResize sets the pixel
 * range that GetPixelFromValue, GetTickPixels and OnPaint rely on, so it must run before any
 * mapping or painting. OnPaint draws the end and begin labels, a rotated unit label and the tick
 * marks. While the scale is not red, each paint records the current begin and end values as the
 * defaults. A tap computes a rounded end value from the parent's data maximum and toggles into a
 * red, fitted scale; turning RedScale off restores the recorded defaults.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;

#endregion

namespace MILEDEX.WinCEControls
{
    public class YAxis : Axis
    {
        /// <summary>
        /// Created once in the constructor with a 90 degree rotation and used for the unit label.
        /// </summary>
        Font RotatedFont;

        /// <summary>
        /// When set, a tap puts the begin value at zero instead of the data minimum.
        /// </summary>
        private bool _autoZero;
        private double _defaultBeginValue;

        public bool AutoZero
        {
            get { return _autoZero; }
            set { _autoZero = value; }
        }
        private double _beginValue;
        /// <summary>
        /// Captured by OnPaint on every non-red paint and copied back into _endValue when RedScale
        /// is switched off.
        /// </summary>
        private double _defaultEndValue = 100;
        private double _endValue = 100;
        private string _unit = "mM";

        /// <summary>
        /// True while the tap-fitted scale is shown; the begin and end labels are then drawn in
        /// red.
        /// </summary>
        private bool _redScale;

        public YAxis(Color color):
            base(color)
        {
            penColor = color;
            this.Width = 35;
            RotatedFont = CreateRotatedFont("Arial", 90);
        }
        
        /// <summary>
        /// Escapement is given in tenths of a degree, so 90 becomes 900. If Font.FromLogFont
        /// throws, a plain unrotated 10-point font of the same face is returned instead, so the
        /// result is never null.
        /// </summary>
        Font CreateRotatedFont(string fontname, int angleInDegrees)
        {
            // First, create a LOGFONT object.
            LogFont logFont = new LogFont();

            // Second, set the LOGFONT attributes for a vertical font creation:
            // (1) Give the font a height.
            logFont.Height = 10;
            // (4) Specify an *Escapement* for the font: the angle of rotation of 
            //     the text.
            logFont.Escapement = angleInDegrees * 10;
            // (5) Specify that the rest of the characters should be oriented
            //     at the same angle. This was the undocumented part of
            //     making this technique work!!!
            logFont.Orientation = logFont.Escapement;
            // (6) Specify a typeface name for the font. You will be able to 
            //     pass this as a parameter in the end. This technique wouldn't
            //     have worked with all typefaces. It seems that it only works
            //     with typefaces that are truetype themselves -- ''Arial'',
            //     ''Times New Roman'', and ''Lucida Console'' work.
            logFont.FaceName = fontname;
            // (7) Specify the char set
            logFont.CharSet = LogFontCharSet.Default;
            // (8) Specify a out precision
            logFont.OutPrecision = LogFontPrecision.Default;
            // (9) Specify a clipping precision
            logFont.ClipPrecision = LogFontClipPrecision.Default;
            // (10) Specify a quality
            logFont.Quality = LogFontQuality.ClearType;
            // (11) Specify pitch and family
            logFont.PitchAndFamily = LogFontPitchAndFamily.Default;

            // Create a .NET Font object and return it. You'll be drawing the
            // text with it.
            try
            {
                return Font.FromLogFont(logFont);
            }
            catch
            {
                // Windows CE ar inte riktigt rätt, så som fonten skapas... men den funkar 
                // vilket är huvudsaken
                return new Font(fontname, 10, FontStyle.Regular);
            }
        }

        public double BeginValue
        {
            get { return _beginValue; }
            set { _beginValue = value; }
        }

        /// <summary>
        /// Clearing RedScale first means that, when the scale was red, the defaults are restored
        /// and a repaint is requested before the new end value is stored. For example, if RedScale
        /// is true and EndValue is set to 50, the begin value drops back to its default and the end
        /// value becomes 50.
        /// </summary>
        public double EndValue
        {
            get { return _endValue; }
            set 
            {
                RedScale = false;
                _endValue = value;
            }
        }

        /// <summary>
        /// Acts only on an actual change, so setting the same value neither restores the defaults
        /// nor repaints.
        /// </summary>
        public bool RedScale
        {
            get { return _redScale; }
            set 
            {
                if (_redScale != value)
                {
                    _redScale = value;
                    if (!_redScale)
                    {
                        _endValue = _defaultEndValue;
                        _beginValue = _defaultBeginValue;
                    }
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Suggests more decimals for small scales: an EndValue of 0.5 gives 3, 5 gives 2, 50 gives
        /// 1, and 100 or more gives 0.
        /// </summary>
        public int DecimalsProposal
        {
            get
            {
                if (EndValue < 1.0)
                    return 3;
                else if (EndValue < 10.0)
                    return 2;
                else if (EndValue < 100.0)
                    return 1;
                else 
                    return 0;
            }
        }

        /// <summary>
        /// Scales linearly and then flips vertically. With BeginValue 0, EndValue 100, BeginPixel 5
        /// and EndPixel 199, the value 50 gives round(50*194/100) = 97, which becomes pixel 102.
        /// BeginValue lands on EndPixel and EndValue on BeginPixel. A NaN value yields EndPixel +
        /// 1000, far below the control.
        /// </summary>
        public int GetPixelFromValue(double aValue)
        {
            int iTemp;

            if (double.IsNaN(aValue))
                iTemp = -1000;
            else
                iTemp = (int)Math.Round((aValue - BeginValue) * (EndPixel - BeginPixel) / (EndValue - BeginValue));

            iTemp = EndPixel - iTemp;
            return iTemp;
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// The tick count depends on height: 10 at 200 pixels or more, 5 from 100, 2 from 50, and 1
        /// below that. Ticks start at BeginPixel and are spaced with integer division, so the last
        /// tick falls short of EndPixel. For a height of 150 (EndPixel 149) they land at 5, 33, 62,
        /// 91 and 120.
        /// </summary>
        public int[] GetTickPixels(out int nrOfTicks)
        {
            nrOfTicks = 10;
            if (ClientRectangle.Height < 200)
            {
                nrOfTicks = 5;
            }
            if (ClientRectangle.Height < 100)
            {
                nrOfTicks = 2;
            }
            if (ClientRectangle.Height < 50)
            {
                nrOfTicks = 1;
            }

            int[] aPoints = new int[nrOfTicks];
            for (int i = 0; i < nrOfTicks; i++)
            {
                aPoints[i] = BeginPixel + i * (EndPixel - BeginPixel) / nrOfTicks;
            }
            return aPoints;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Pen aPen = new Pen(penColor);
            int nrOfTicks = 10;
            e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);

            e.Graphics.DrawLine(aPen, AxisPosition, BeginPixel, AxisPosition, EndPixel);
            Font f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            Font f2 = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
            SolidBrush blackBrush = new SolidBrush(Color.Black);
            SolidBrush redBrush = new SolidBrush(Color.Red);
            string s;
            // A label longer than four characters switches both labels to the smaller 8-point
            // font.
            bool bWideAxis = false;

            s = EndValue.ToString();
            if (s.Length > 4)
                bWideAxis = true;
            s = BeginValue.ToString();
            if (s.Length > 4)
                bWideAxis = true;
            
            if (bWideAxis)
            {
                // Left-pad to six characters; longer values are shown whole, so only padding is
                // removed.
                s = "     " + EndValue.ToString();
                // For example, 12345 becomes "     12345" (10 characters), 4 characters are
                // removed and " 12345" is left; 1234567 loses all 5 pad characters.
                s = s.Remove(0, Math.Min(5, s.Length - 6));
                if (RedScale)
                    e.Graphics.DrawString(s, f2, redBrush, 0, 0);
                else
                {
                    // Recording the default only on non-red paints keeps the value that switching
                    // RedScale off will return to.
                    _defaultEndValue = _endValue;
                    e.Graphics.DrawString(s, f2, blackBrush, 0, 0);
                }
                s = "     " + BeginValue.ToString();
                s = s.Remove(0, Math.Min(5, s.Length - 6));
                if (RedScale)
                    e.Graphics.DrawString(s, f2, redBrush, 0, EndPixel - 10);
                else
                {
                    _defaultBeginValue = _beginValue;
                    e.Graphics.DrawString(s, f2, blackBrush, 0, EndPixel - 10);
                }
            }
            else
            {
                s = "   " + EndValue.ToString();
                // Labels here have at most four characters, so padding with three spaces and
                // trimming to four right-aligns them; for example, "5" becomes "   5".
                s = s.Remove(0, s.Length - 4);
                if (RedScale)
                    e.Graphics.DrawString(s, f, redBrush, 0, 0);
                else
                {
                    _defaultEndValue = _endValue;
                    e.Graphics.DrawString(s, f, blackBrush, 0, 0);
                }
                s = "   " + BeginValue.ToString();
                s = s.Remove(0, s.Length - 4);
                if (RedScale)
                    e.Graphics.DrawString(s, f, redBrush, 0, EndPixel - 13);
                else
                {
                    _defaultBeginValue = _beginValue;
                    e.Graphics.DrawString(s, f, blackBrush, 0, EndPixel - 13);
                }
            }

            if (RotatedFont != null)
            {
                // Text rotated by 90 degrees runs upward from its origin, so starting at the
                // vertical centre plus half the text length centres the label.
                Size s2 = e.Graphics.MeasureString(_unit, RotatedFont).ToSize();

                e.Graphics.DrawString(
                    _unit,
                    RotatedFont,
                    blackBrush,
                    10,
                    this.ClientSize.Height / 2 + s2.Width / 2,
                    new StringFormat(StringFormatFlags.NoClip));
            }
            else
            {
                Size s2 = e.Graphics.MeasureString(_unit, f2).ToSize();
                e.Graphics.DrawString(
                    _unit,
                    f2,
                    blackBrush,
                    this.ClientSize.Width / 2 - s2.Width / 2,
                    20);
            }

            int iTemp;
            int[] aPoints = GetTickPixels(out nrOfTicks);

            for (int i = 0; i < nrOfTicks; i++)
            {
                iTemp = aPoints[i];
                // Ticks at index 0 and 5 are drawn 5 pixels long, the others 2 pixels.
                if ((i % 5) == 0)
                {
                    e.Graphics.DrawLine(aPen, AxisPosition, iTemp, AxisPosition - 5, iTemp);
                }
                else
                    e.Graphics.DrawLine(aPen, AxisPosition, iTemp, AxisPosition - 2, iTemp);
            }
            // Closes the scale with a long tick at EndPixel, which GetTickPixels never includes.
            e.Graphics.DrawLine(aPen, AxisPosition, EndPixel, AxisPosition - 5, EndPixel);
        }

        /// <summary>
        /// The pixel range is set before base.OnResize raises Resize, so handlers already see the
        /// new layout.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            BeginPixel = 5;
            EndPixel = ClientSize.Height - 1;
            AxisPosition = ClientSize.Width - 1;
            base.OnResize(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Sound.PlayClick();
            // The parent must be a CEGraphics; any other parent makes this cast throw.
            if (((CEGraphics)Parent).theTimeScrollBar != null)
            {
                ((CEGraphics)Parent).theTimeScrollBar.lastValueChangeTime = DateTime.Now;
            }

            double minValue = ((CEGraphics)Parent).MinValue();
            double maxValue = ((CEGraphics)Parent).MaxValue();

            double optimalAutoAxisEndValue;
            double d;

            // Rounds the data maximum up to 1, 2, 5 or 10 times its power of ten. For 37, log10
            // gives 1.568, the power is 10 and the fraction gives 3.7, which is above 2, so the
            // result is 50. For 0.8 the power is 0.1 and the fraction gives 8, so the result is 1.
            // For exactly 100 the result stays 100.
            d = Math.Log10(maxValue);
            optimalAutoAxisEndValue = Math.Floor(d);
            d = d - optimalAutoAxisEndValue;
            // Truncates the power to three decimals, so maxima below 0.001 give 0 here, and that 0
            // is then replaced by 1.
            optimalAutoAxisEndValue = (int)(Math.Pow(10, optimalAutoAxisEndValue) * 1000) / 1000d;
            d = Math.Pow(10, d);
            if (d > 5)
                optimalAutoAxisEndValue = optimalAutoAxisEndValue * 10;
            else if (d > 2)
                optimalAutoAxisEndValue = optimalAutoAxisEndValue * 5;
            else if (d > 1)
                optimalAutoAxisEndValue = optimalAutoAxisEndValue * 2;

            if (optimalAutoAxisEndValue == 0)
            {
                optimalAutoAxisEndValue = 1;
            }

            // The first tap switches to the fitted value in red. When the axis already shows the
            // fitted value, the tap leaves red mode instead. If RedScale was true, turning it off
            // restores the default begin value over the zero just set.
            if (optimalAutoAxisEndValue != EndValue)
            {
                EndValue = optimalAutoAxisEndValue;
                RedScale = true;
            }
            else
            {
                if (this.AutoZero)
                {
                    this.BeginValue = 0;
                }
                RedScale = false;
            }
            // On the fitted scale the begin value is zero with AutoZero, otherwise the data
            // minimum when it lies below the end value.
            if (RedScale)
            {
                if (!this.AutoZero && minValue < EndValue)
                    this.BeginValue = minValue;
                else
                    this.BeginValue = 0;
            }
            
            ((CEGraphics)Parent).CEGraphics_OnTouchYAxis(); 
        }
    }
}
