/*
 * A label painted by hand, with an optional frame, optional auto-width and optional blinking. Text
 * is drawn along the top in one of three horizontal alignments. A Windows Forms Timer, started
 * through Blink, flips Visible on each tick. The label is made non-selectable in its constructor
 * and repaints whenever its text changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Transparent ownerdrawn label.
    /// </summary>
    public class TransparentLabel : Control
    {
        private bool _autoSize;
        Timer timer = new Timer();

        private ContentAlignment _textAlign = ContentAlignment.TopCenter;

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

        private Color _frameColor = Color.Black;

        private bool _transparent;
        public bool Transparent
        {
            get { return _transparent; }
            set { _transparent = value;}
        }

        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                Invalidate();
            }
        }

        private int _blink;
        /// <summary>
        /// The value is the timer interval in milliseconds. For example, 500 hides and shows the
        /// label every 500 ms, while 0 stops the timer and forces the label visible.
        /// </summary>
        public int Blink
        {
            get { return _blink; }
            set
            {
                _blink = value;
                if (_blink == 0)
                {
                    timer.Enabled = false;
                    Visible = true;
                }
                else
                {
                    timer.Interval = _blink;
                    timer.Enabled = true;
                }
            }
        }

        private bool _framed;
        public bool Framed
        {
            get { return _framed; }
            set { _framed = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        
        public Color FrameColor
        {
            get { return _frameColor; }
            set
            {
                _frameColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Two phase LBL paint
        /// First phase measures text, AutoSize Width attribute is calculated
        /// Second phase: draw text with selected text alignment at the top of the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Text.Length > 0)
            {
                SizeF size = e.Graphics.MeasureString(Text, Font);
                // The width becomes the measured text width plus 10, recomputed on every paint; a
                // measured 73.6 gives (int)73.6 + 10 = 83.
                if (AutoSize)
                {
                    Width = (int)size.Width + 10;
                }

                // Only the three Top alignments draw text, so any other ContentAlignment leaves it
                // undrawn. Text sits 2 pixels below the top; TopLeft also indents 2 pixels and
                // TopRight is flush with the right edge.
                switch (_textAlign)
                {
                    case ContentAlignment.TopCenter:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), (ClientSize.Width - size.Width) / 2, 2);
                        break;
                    case ContentAlignment.TopLeft:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), 2, 2);
                        break;
                    case ContentAlignment.TopRight:
                        e.Graphics.DrawString(Text, Font, new SolidBrush(this.ForeColor), ClientSize.Width - size.Width, 2);
                        break;
                }
            }
            if (_framed)
            {
                // The frame is one pixel smaller than the client area so its right and bottom
                // lines stay visible.
                e.Graphics.DrawRectangle(new Pen(FrameColor), 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The timer keeps running while the label is hidden, so the next tick shows it again.
            Visible = !Visible;
        }



        public TransparentLabel()
        {
            // Mono gives a shown form's first control or a tapped one the focus (CE leaves it on the form): a label takes none.
            SetStyle(ControlStyles.Selectable, false);
            // The timer stays off until Blink is set to a non-zero value.
            timer.Enabled = false;
            timer.Tick += new EventHandler(timer_Tick);
            // A text change repaints so the new text is drawn and AutoSize recomputes the width.
            TextChanged += new EventHandler(TransparentLabel_TextChanged);
        }

        void TransparentLabel_TextChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
