using System;
using System.Drawing;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Panel that can show its parent's background and draw a frame in PenColor.
    /// </summary>
    public class TransparentPanel : Panel
    {
        private bool _transparent;
        private bool _framed;
        private Color _penColor = Color.Black;
        private FrameType _frame = FrameType.Box;

        /// <summary>
        /// Paints the parent's BackColor instead of its own.
        /// </summary>
        public bool Transparent
        {
            get { return _transparent; }
            set { _transparent = value; Invalidate(); }
        }

        public bool Framed
        {
            get { return _framed; }
            set { _framed = value; Invalidate(); }
        }

        public Color PenColor
        {
            get { return _penColor; }
            set { _penColor = value; Invalidate(); }
        }

        /// <summary>
        /// Which sides a Framed panel draws: all (Box), left and right (OpenTopBottom), top and
        /// bottom (OpenLeftRight) or none.
        /// </summary>
        public FrameType Frame
        {
            get { return _frame; }
            set { _frame = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_transparent && Parent != null)
                e.Graphics.Clear(Parent.BackColor);
            else
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_framed)
                return;
            Pen pen = new Pen(_penColor);
            int right = ClientRectangle.Width - 1, bottom = ClientRectangle.Height - 1;
            if (_frame == FrameType.Box || _frame == FrameType.OpenTopBottom)
            {
                e.Graphics.DrawLine(pen, 0, 0, 0, bottom);
                e.Graphics.DrawLine(pen, right, 0, right, bottom);
            }
            if (_frame == FrameType.Box || _frame == FrameType.OpenLeftRight)
            {
                e.Graphics.DrawLine(pen, 0, 0, right, 0);
                e.Graphics.DrawLine(pen, 0, bottom, right, bottom);
            }
        }
    }
}
