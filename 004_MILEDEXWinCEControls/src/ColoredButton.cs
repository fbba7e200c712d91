using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Owner-drawn button: a raised face in BackColor or the Normal/Pressed images, with its text.
    /// It clicks on a tap, on Enter while it has focus, on DoClick and on its key in TryAction.
    /// </summary>
    public class ColoredButton : Control
    {
        private Image _normalImage;
        private Image _pressedImage;
        private KeyType _type = KeyType.None;
        private DrawStyleEnum _drawStyle = DrawStyleEnum.Normal;
        private Control _backColorControl;
        private Control _nextControl;
        private Control _lastControl;
        private bool _multipleLines;
        private bool _repeatKey;
        private bool _transparent;
        private int _blink;

        private bool pressed;
        /// <summary>
        /// Set while a held key has clicked, so releasing it gives no further click.
        /// </summary>
        private bool repeated;
        private bool blinkOn;
        private Timer blinkTimer = new Timer();
        private Timer repeatTimer = new Timer();

        public ColoredButton()
        {
            SetStyle(ControlStyles.StandardClick, false);
            // Mono gives a tapped control the focus (CE leaves it where it was): a tap doesn't take it here.
            SetStyle(ControlStyles.Selectable, false);
            blinkTimer.Tick += new EventHandler(blinkTimer_Tick);
            repeatTimer.Tick += new EventHandler(repeatTimer_Tick);
        }

        public Image NormalImage
        {
            get { return _normalImage; }
            set { _normalImage = value; Invalidate(); }
        }

        public Image PressedImage
        {
            get { return _pressedImage; }
            set { _pressedImage = value; Invalidate(); }
        }

        /// <summary>
        /// The kind of key: OK and Yes keys answer Enter, Cancel, No and Close keys answer Escape
        /// (TryAction); Up and Down keys without images draw an arrow.
        /// </summary>
        public KeyType Type
        {
            get { return _type; }
            set { _type = value; Invalidate(); }
        }

        public DrawStyleEnum DrawStyle
        {
            get { return _drawStyle; }
            set { _drawStyle = value; Invalidate(); }
        }

        /// <summary>
        /// The control whose BackColor shows around a Transparent button; null means the parent.
        /// </summary>
        public Control BackColorControl
        {
            get { return _backColorControl; }
            set { _backColorControl = value; Invalidate(); }
        }

        public Control NextControl
        {
            get { return _nextControl; }
            set { _nextControl = value; }
        }

        public Control LastControl
        {
            get { return _lastControl; }
            set { _lastControl = value; }
        }

        /// <summary>
        /// Wraps the text over several lines instead of one.
        /// </summary>
        public bool MultipleLines
        {
            get { return _multipleLines; }
            set { _multipleLines = value; Invalidate(); }
        }

        /// <summary>
        /// Clicks again and again while held: the first repeat after 500 ms, then every 100 ms.
        /// </summary>
        public bool RepeatKey
        {
            get { return _repeatKey; }
            set { _repeatKey = value; }
        }

        /// <summary>
        /// Shows the background of BackColorControl (or the parent) around the face, and the
        /// colour of the image's top left pixel as see-through.
        /// </summary>
        public bool Transparent
        {
            get { return _transparent; }
            set { _transparent = value; Invalidate(); }
        }

        /// <summary>
        /// Blink interval in milliseconds; each tick swaps between the normal and pressed look.
        /// 0 stops blinking.
        /// </summary>
        public int Blink
        {
            get { return _blink; }
            set
            {
                _blink = value;
                if (_blink == 0)
                {
                    blinkTimer.Enabled = false;
                    blinkOn = false;
                }
                else
                {
                    blinkTimer.Interval = _blink;
                    blinkTimer.Enabled = true;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Clicks the button when the character is its key: Enter for OK and Yes keys, Escape for
        /// Cancel, No and Close keys. Hidden and disabled buttons take no key.
        /// </summary>
        public bool TryAction(char aChar)
        {
            if (!Visible || !Enabled)
            {
                return false;
            }
            bool isMyKey = false;
            switch (_type)
            {
                case KeyType.OKKey:
                case KeyType.YesKey:
                    isMyKey = aChar == '\r';
                    break;
                case KeyType.CancelKey:
                case KeyType.NoKey:
                case KeyType.CloseKey:
                    isMyKey = aChar == (char)27;
                    break;
            }
            if (isMyKey)
            {
                DoClick();
            }
            return isMyKey;
        }

        public void DoClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressed = true;
            repeated = false;
            if (_repeatKey)
            {
                repeatTimer.Interval = 500;
                repeatTimer.Enabled = true;
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            repeatTimer.Enabled = false;
            bool click = pressed && !repeated && ClientRectangle.Contains(e.X, e.Y);
            pressed = false;
            Invalidate();
            if (click)
            {
                DoClick();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                DoClick();
            }
        }

        private void repeatTimer_Tick(object sender, EventArgs e)
        {
            repeatTimer.Interval = 100;
            repeated = true;
            DoClick();
        }

        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            blinkOn = !blinkOn;
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Background, then the image (TextAndImage, OnlyImage) or the raised face (Normal, or no
        /// image), then the text (not for OnlyImage). Pressed and blink-on look sunken.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            bool down = pressed || blinkOn;
            Color background = BackColor;
            if (_transparent)
            {
                Control backControl = _backColorControl != null ? _backColorControl : Parent;
                if (backControl != null)
                {
                    background = backControl.BackColor;
                }
            }
            g.Clear(background);

            Image image = (down && _pressedImage != null) ? _pressedImage : _normalImage;
            bool drawImage = image != null && (_drawStyle == DrawStyleEnum.TextAndImage || _drawStyle == DrawStyleEnum.OnlyImage);
            if (drawImage)
            {
                ImageAttributes attributes = new ImageAttributes();
                if (_transparent && image is Bitmap)
                {
                    Color key = ((Bitmap)image).GetPixel(0, 0);
                    attributes.SetColorKey(key, key);
                }
                g.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            else if (_drawStyle != DrawStyleEnum.OnlyText)
            {
                g.FillRectangle(new SolidBrush(down ? ControlPaint.Dark(BackColor, 0f) : BackColor), r);
                ControlPaint.DrawBorder3D(g, r, down ? Border3DStyle.Sunken : Border3DStyle.Raised);
                if (_type == KeyType.UpKey || _type == KeyType.DownKey)
                {
                    int cx = r.Width / 2, cy = r.Height / 2, d = Math.Min(r.Width, r.Height) / 4;
                    Point[] arrow = (_type == KeyType.UpKey)
                        ? new Point[] { new Point(cx - d, cy + d / 2), new Point(cx + d, cy + d / 2), new Point(cx, cy - d / 2) }
                        : new Point[] { new Point(cx - d, cy - d / 2), new Point(cx + d, cy - d / 2), new Point(cx, cy + d / 2) };
                    g.FillPolygon(new SolidBrush(ForeColor), arrow);
                }
            }

            if (_drawStyle != DrawStyleEnum.OnlyImage && Text.Length > 0)
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                if (!_multipleLines)
                {
                    format.FormatFlags = StringFormatFlags.NoWrap;
                }
                Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
                g.DrawString(Text, Font, new SolidBrush(textColor), r, format);
            }
        }
    }
}
