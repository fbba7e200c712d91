/*
 * A control painted entirely by hand to look like a text box. It draws a background, aligned text,
 * an optional colored marker on the left, an optional drop-down arrow on the right, and a flat,
 * single or 3D border. Each appearance property invalidates the control, so OnPaint redraws from
 * the stored fields. Focus is reported through its own GotFocus event. That event fires on real
 * focus, and inside a ComboboxOwnerDrawn parent it fires on a tap instead of focus being taken.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Owner drawn textbox.
    /// </summary>
    public class TextBoxOwnerDrawn : Control
    {
        private bool _autoSize;
        private Color _borderColor = Color.Black;
        /// <summary>
        /// Backs the GotFocus event declared here, which hides Control.GotFocus. Handlers attached
        /// through a plain Control reference do not receive these raises.
        /// </summary>
        private event EventHandler GotFocusHandler;


        /// <summary>
        /// Stored only; OnResize skips its repaint when this is true, and nothing here sizes the
        /// control to its text.
        /// </summary>
        public bool AutoSize
        {
            get { return _autoSize; }
            set
            {
                if (_autoSize != value)
                {
                    _autoSize = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// GotFocus handler.
        /// </summary>
        public event EventHandler GotFocus
        {
            add { GotFocusHandler += value; }
            remove { GotFocusHandler -= value; }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }

        private BorderStyle _borderStyle;
        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Reserves a square the height of the control at the right edge for the arrow and shifts
        /// right- and centre-aligned text left by that width.
        /// </summary>
        private bool _downArrow;
        public bool DownArrow
        {
            get { return _downArrow; }
            set
            {
                if (_downArrow != value)
                {
                    _downArrow = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Drawn centred inside the marker for the SquareWithNumber and CircleWithNumber styles.
        /// </summary>
        private int _indicatorNumber;
        public int IndicatorNumber
        {
            get { return _indicatorNumber; }
            set
            {
                if (_indicatorNumber != value)
                {
                    _indicatorNumber = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Any value other than None also widens the text's left indent from 4 pixels to the
        /// control height, leaving a square for the marker.
        /// </summary>
        private IndicatorEnum _indicator;
        public IndicatorEnum Indicator
        {
            get { return _indicator; }
            set
            {
                if (_indicator != value)
                {
                    _indicator = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this repaints even when the value is unchanged.
        /// </summary>
        private TextAlignExtended _textAlign;
        public TextAlignExtended TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Passed to PatientColors.GetPatientColor to pick the marker's fill color.
        /// </summary>
        private int _patientPosition;
        public int PatientPosition
        {
            get { return _patientPosition; }
            set
            {
                _patientPosition = value;
                Invalidate();
            }
        }

        /// <summary>
        /// BackColor is white by default, and OnPaint fills the whole client area with it.
        /// </summary>
        public TextBoxOwnerDrawn()
        {
            BackColor = Color.White;
        }
        /// <summary>
        /// Paints in a fixed order (background, text, marker, arrow, border), so later parts cover
        /// earlier ones. For example, the arrow's fill hides any text that reaches into the
        /// right-hand square.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            //Background
            e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);

            //draw text
            if (Text.Length > 0)
            {
                int leftIndent, downArrowWidth;
                leftIndent = 4;
                downArrowWidth = 0;
                SizeF size = e.Graphics.MeasureString(Text, Font);
                if (Indicator != IndicatorEnum.None)
                {
                    leftIndent = Height;
                }
                if (DownArrow)
                {
                    downArrowWidth = Height;
                }
                // Centred X is (client width − text width − leftIndent − arrow width) / 2 +
                // leftIndent. With width 200, height 20, text 60 wide and both marker and arrow
                // on, that is (200−60−20−20)/2+20 = 70. Right alignment subtracts only the arrow
                // width.
                switch (_textAlign)
                {
                    case TextAlignExtended.TopCenter:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), (ClientSize.Width - size.Width - leftIndent - downArrowWidth) / 2 + leftIndent, 0);
                        break;
                    case TextAlignExtended.TopLeft:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), leftIndent, 0);
                        break;
                    case TextAlignExtended.TopRight:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), ClientSize.Width - size.Width - downArrowWidth, 0);
                        break;
                    case TextAlignExtended.MiddleCenter:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), (ClientSize.Width - size.Width - leftIndent - downArrowWidth) / 2 + leftIndent, (ClientSize.Height - size.Height) / 2);
                        break;
                    case TextAlignExtended.MiddleLeft:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), leftIndent, (ClientSize.Height - size.Height) / 2);
                        break;
                    case TextAlignExtended.MiddleRight:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), ClientSize.Width - size.Width - downArrowWidth, (ClientSize.Height - size.Height) / 2);
                        break;
                    // The Down alignments put the text's bottom 1 pixel above the client bottom: y
                    // = client height − text height − 1.
                    case TextAlignExtended.DownCenter:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), (ClientSize.Width - size.Width - leftIndent - downArrowWidth) / 2 + leftIndent, ClientSize.Height - size.Height - 1);
                        break;
                    case TextAlignExtended.DownLeft:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), leftIndent, ClientSize.Height - size.Height - 1);
                        break;
                    case TextAlignExtended.DownRight:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), ClientSize.Width - size.Width - downArrowWidth, ClientSize.Height - size.Height - 1);
                        break;
                }
            }

            //draw indicator       
            int indicatorSpare = 3;
            // The marker is a square inset 3 pixels. Height 20 gives a 14-pixel square at (3,3),
            // and with a 3D border it moves to (4,4) and shrinks to 13.
            int  indicatorSize = Height - (2 * indicatorSpare);
            if (this.BorderStyle == BorderStyle.Fixed3D)
            {
                indicatorSpare += 1;
                indicatorSize -= 1;
            }
            SizeF numberSize = e.Graphics.MeasureString(IndicatorNumber.ToString(), Font);
            // Offsets of the number inside the square relative to its top-left corner. They are
            // truncated, then halved by integer division, and become negative when the number is
            // larger than the square.
            int numberX = (int)(indicatorSize - numberSize.Width) / 2;
            int numberY = (int)(indicatorSize - numberSize.Height) / 2;
            // Like the text, the marker is drawn only when Text is not empty.
            if (Text.Length > 0)
            {
                switch (Indicator)
                {
                    case IndicatorEnum.Square:
                        e.Graphics.FillRectangle(new SolidBrush(PatientColors.GetPatientColor(_patientPosition)), indicatorSpare, indicatorSpare, indicatorSize, indicatorSize);
                        break;
                    case IndicatorEnum.SquareWithNumber:
                        e.Graphics.FillRectangle(new SolidBrush(PatientColors.GetPatientColor(_patientPosition)), indicatorSpare, indicatorSpare, indicatorSize, indicatorSize);
                        e.Graphics.DrawString(IndicatorNumber.ToString(), Font, new SolidBrush(this.ForeColor), indicatorSpare + numberX, indicatorSpare + numberY);
                        break;
                    case IndicatorEnum.Circle:
                        e.Graphics.FillEllipse(new SolidBrush(PatientColors.GetPatientColor(_patientPosition)), indicatorSpare, indicatorSpare, indicatorSize, indicatorSize);
                        break;
                    case IndicatorEnum.CircleWithNumber:
                        e.Graphics.FillEllipse(new SolidBrush(PatientColors.GetPatientColor(_patientPosition)), indicatorSpare, indicatorSpare, indicatorSize, indicatorSize);
                        e.Graphics.DrawString(IndicatorNumber.ToString(), Font, new SolidBrush(this.ForeColor), indicatorSpare + numberX, indicatorSpare + numberY);
                        break;
                }
            }

            //draw Down arrow
            if (_downArrow)
            {
                // Blanks a square as wide as the control is high at the right edge, then fills a
                // downward triangle in it. With Width 200 and Height 30 the points are (180,10),
                // (190,10) and (185,20).
                e.Graphics.FillRectangle(new SolidBrush(BackColor), Width - Height, 0, Width, Width);
                Point[] arrow = { new Point(Width - 2 * Height / 3, Height / 3), new Point(Width - Height / 3, Height / 3), new Point(Width - Height / 2, 2 * Height / 3) };
                e.Graphics.FillPolygon(new SolidBrush(Color.Black), arrow);
            }

            //Border
            switch (_borderStyle)
            {
                case BorderStyle.FixedSingle:
                    // Width and height are reduced by one so the right and bottom lines fall
                    // inside the client area.
                    e.Graphics.DrawRectangle(new Pen(BorderColor), 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                    break;
                // Draws two line pairs for a sunken look: dark then shadow lines on the top and
                // left, light then white lines on the bottom and right.
                case BorderStyle.Fixed3D:
                    var borderDark = new Pen(Color.FromArgb(173, 169, 144));
                    var borderShadow = new Pen(Color.FromArgb(102, 102, 102));
                    var borderLight = new Pen(Color.FromArgb(231, 231, 214));
                    var borderWhite = new Pen(Color.White);
                    e.Graphics.DrawLine(borderDark, 0, 0, ClientRectangle.Width - 2, 0);                // top
                    e.Graphics.DrawLine(borderDark, 0, 0, 0, ClientRectangle.Height - 2);                // left
                    e.Graphics.DrawLine(borderShadow, 1, 1, ClientRectangle.Width - 3, 1);              // top
                    e.Graphics.DrawLine(borderShadow, 1, 1, 1, ClientRectangle.Height - 3);              // left
                    e.Graphics.DrawLine(borderLight, 1, ClientRectangle.Height - 2, ClientRectangle.Width - 2, ClientRectangle.Height - 2);   // bottom
                    e.Graphics.DrawLine(borderLight, ClientRectangle.Width - 2, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);   // right
                    e.Graphics.DrawLine(borderWhite, 0, ClientRectangle.Height - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 1); // bottom
                    e.Graphics.DrawLine(borderWhite, ClientRectangle.Width - 1, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1); // right
                    break;
                case BorderStyle.None:
                    break;
            }
        }




        /// <summary>
        /// After the base handling, raises this control's own GotFocus event if anyone subscribed.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (GotFocusHandler != null)
            {
                GotFocusHandler(this, e);
            }
        }

        /// <summary>
        /// Inside a ComboboxOwnerDrawn a tap raises GotFocus without taking focus. Anywhere else,
        /// Focus() is requested and the event then comes from OnGotFocus.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Parent is ComboboxOwnerDrawn)
            {
                if (GotFocusHandler != null)
                {
                    GotFocusHandler(this, e);
                }
            }
            else
            {
                this.Focus();
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // With AutoSize off, a resize repaints so alignment and the arrow follow the new size.
            if (!_autoSize)
            {
                Invalidate();
            }
        }
    }
}
