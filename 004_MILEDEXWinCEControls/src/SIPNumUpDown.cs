/*
 * Builds a numeric entry control from a SIPNumericBox on the left and two ColoredButton step keys
 * stacked on its right, all added as child controls. The buttons step the box's Value by one
 * within this control's own Minimum and Maximum, and wrap to the other end when RollOver is set.
 * Each click then reselects the box's text. Layout flows from this control's Resize into
 * ValueBox_Resize, which sizes and places the buttons from the box's height. Focus and text events
 * from the children are forwarded, so callers see GotFocus, LostFocus and ValueChanged on this
 * control itself.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Numeric box with up and down buttons.
    /// </summary>
    public class SIPNumUpDown : System.Windows.Forms.Control
    {
        #region Private Variables
        /// <summary>
        /// _valueBox holds the actual number; Value, RollOver, MaxLength, ReadOnly, NextControl and
        /// theInputPanel all read and write straight through to it.
        /// </summary>
        private SIPNumericBox _valueBox;
        private ColoredButton UpKey, DownKey;
        /// <summary>
        /// _useBitmap starts true, but the bitmaps are loaded only when the UseBitmap setter runs;
        /// the constructor leaves the buttons in their UpKey/DownKey drawing types.
        /// </summary>
        private bool _useBitmap = true;
        /// <summary>
        /// This range is separate from the value box's own Minimum/Maximum, which this class never
        /// sets; it is applied only by the two setters below and by the button clicks.
        /// </summary>
        private int _maximum = 100;
        private int _minimum = 0;
        /// <summary>
        /// Smallest button size, in pixels, that ValueBox_Resize allows, whatever the box height.
        /// </summary>
        const int IMAGE_SIZE_X = 44;
        const int IMAGE_SIZE_Y = 24;
        #endregion

        #region Properties

        public SIPNumericBox ValueBox
        {
            get
            {
                return _valueBox;
            }
        }

        public bool RollOver
        {
            get
            {
                return _valueBox.RollOver;
            }
            set
            {
                _valueBox.RollOver = value;
            }
        }
        public int Minimum
        {
            get
            {
                return _minimum;
            }
            set
            {
                // Raising the minimum pulls a smaller current value up to it, e.g. value 3 becomes
                // 5 when Minimum is set to 5.
                _minimum = value;
                if (_valueBox.Value < (double)_minimum)
                    _valueBox.Value = (double)_minimum;
            }
        }
        public int Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                // Lowering the maximum clamps a larger current value down to it, e.g. 80 becomes
                // 50 when Maximum is set to 50.
                _maximum = value;
                if (_valueBox.Value > (double)_maximum)
                    _valueBox.Value = (double)_maximum;
            }
        }
        public double Value
        {
            get
            {
                return _valueBox.Value;
            }
            set
            {
                // Goes through the box's Value setter, so the box's own range clamps it and the
                // box rewrites its text.
                _valueBox.Value = value;
            }
        }
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // The font is forwarded only once the value box exists.
                if (_valueBox != null)
                {
                    _valueBox.Font = value;
                }
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                UpKey.BackColor = value;
                DownKey.BackColor = value;
            }
        }
        public bool UseBitmap
        {
            get
            {
                return _useBitmap;
            }
            set
            {
                _useBitmap = value;
                // Loads the normal and pressed arrow bitmaps from the assembly's embedded
                // resources. A stream that is not found is skipped, and that button keeps its
                // previous image. Each button is resized to its normal image plus one pixel.
                if (_useBitmap == true)
                {
                    Assembly asm = Assembly.GetExecutingAssembly();
                    if (asm != null)
                    {
                        System.IO.Stream strmImg = null;
                        strmImg = asm.GetManifestResourceStream("FenmeLia.BtnArrowUp.bmp");
                        if (strmImg != null)
                        {
                            UpKey.NormalImage = new Bitmap(strmImg);
                            UpKey.Size = new Size(UpKey.NormalImage.Width + 1, UpKey.NormalImage.Height + 1);
                        }

                        strmImg = asm.GetManifestResourceStream("FenmeLia.BtnArrowDown.bmp");
                        if (strmImg != null)
                        {
                            DownKey.NormalImage = new Bitmap(strmImg);
                            DownKey.Size = new Size(DownKey.NormalImage.Width + 1, DownKey.NormalImage.Height + 1);
                        }

                        strmImg = asm.GetManifestResourceStream("FenmeLia.BtnArrowUpPressed.bmp");
                        if (strmImg != null)
                        {
                            UpKey.PressedImage = new Bitmap(strmImg);
                        }

                        strmImg = asm.GetManifestResourceStream("FenmeLia.BtnArrowDownPressed.bmp");
                        if (strmImg != null)
                        {
                            DownKey.PressedImage = new Bitmap(strmImg);
                        }

                        // The buttons are pinned to the right edge, up at the top and down at the
                        // bottom, using the current size. The next Resize runs ValueBox_Resize,
                        // which replaces both these positions and the image-based sizes.
                        UpKey.Location = new Point(Width - UpKey.Width - 1, 0);
                        DownKey.Location = new Point(Width - UpKey.Width - 1, Height - DownKey.Height - 1);
                        UpKey.Type = KeyType.None;
                        DownKey.Type = KeyType.None;
                    }
                }
                else
                {
                    // Without bitmaps the images are cleared and the buttons return to their
                    // UpKey/DownKey types.
                    UpKey.NormalImage = null;
                    UpKey.PressedImage = null;
                    UpKey.Type = KeyType.UpKey;
                    DownKey.NormalImage = null;
                    DownKey.PressedImage = null;
                    DownKey.Type = KeyType.DownKey;
                }
                this.Invalidate();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised with this control as sender whenever the value box's text or this control's own
        /// text changes, including changes made by the step buttons.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region Construction
        /// <summary>
        /// Creates the box and both buttons with the same 15.75pt sans-serif font, wires their
        /// events and adds them as children. It ends with a manual layout pass, because no Resize
        /// event has fired yet. The positions set here are replaced by that pass, except the box's
        /// left edge.
        /// </summary>
        public SIPNumUpDown()
        {
            _valueBox = new SIPNumericBox();

            _valueBox.Font = new Font(FontFamily.GenericSansSerif, 15.75F, System.Drawing.FontStyle.Regular);
            _valueBox.Location = new Point(0, this.Height / 4);
            _valueBox.Resize += new EventHandler(ValueBox_Resize);
            _valueBox.TextChanged += new EventHandler(ValueBox_TextChanged);
            _valueBox.GotFocus += new EventHandler(ValueBox_GotFocus);
            _valueBox.LostFocus += new EventHandler(ValueBox_LostFocus);

            UpKey = new ColoredButton();
            UpKey.Font = new Font(FontFamily.GenericSansSerif, 15.75F, System.Drawing.FontStyle.Regular);
            UpKey.Location = new Point(_valueBox.Left + _valueBox.Width + 1, _valueBox.Top - _valueBox.Height / 2);
            UpKey.Size = new Size((_valueBox.Height * 4) / 3, _valueBox.Height);
            UpKey.Text = "";
            UpKey.Type = KeyType.UpKey;
            UpKey.RepeatKey = true;
            UpKey.Transparent = true;
            UpKey.DrawStyle = DrawStyleEnum.TextAndImage;
            UpKey.Click += new System.EventHandler(UpKey_Click);
            UpKey.LostFocus += new EventHandler(UpKey_LostFocus);

            DownKey = new ColoredButton();
            DownKey.Font = new Font(FontFamily.GenericSansSerif, 15.75F, System.Drawing.FontStyle.Regular);
            DownKey.Location = new Point(UpKey.Location.X, UpKey.Location.Y + _valueBox.Height);
            DownKey.Size = UpKey.Size;
            DownKey.Text = "";
            DownKey.Type = KeyType.DownKey;
            DownKey.RepeatKey = true;
            DownKey.Transparent = true;
            DownKey.DrawStyle = DrawStyleEnum.TextAndImage;
            DownKey.Click += new EventHandler(DownKey_Click);
            DownKey.LostFocus += new EventHandler(DownKey_LostFocus);

            this.Controls.Add(_valueBox);
            this.Controls.Add(UpKey);
            this.Controls.Add(DownKey);
            this.Resize += new EventHandler(SIPNumUpDown_Resize);
            this.TextChanged += new EventHandler(SIPNumUpDown_TextChanged);
            this.GotFocus += new EventHandler(SIPNumUpDown_GotFocus);

            SIPNumUpDown_Resize(this, null);
        }
        #endregion

        #region InputPanel Property
        public InputPanel theInputPanel
        {
            get
            {
                return _valueBox.theInputPanel;
            }
            set
            {
                _valueBox.theInputPanel = (InputPanel)value;
            }
        }
        #endregion

        #region NextControl Property
        public Control NextControl
        {
            get
            {
                return _valueBox.NextControl;
            }
            set
            {
                _valueBox.NextControl = value;
            }
        }
        #endregion

        public int MaxLength
        {
            get
            {
                return _valueBox.MaxLength;
            }
            set
            {
                _valueBox.MaxLength = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _valueBox.ReadOnly;
            }
            set
            {
                _valueBox.ReadOnly = value;
            }
        }

        #region Private Methods
        /// <summary>
        /// Steps up by one while the value is below this control's Maximum. At or above it,
        /// RollOver wraps to Minimum; otherwise the value is held at Maximum. With range 0..100 and
        /// value 100, RollOver gives 0 and no RollOver keeps 100.
        /// </summary>
        private void UpKey_Click(object sender, System.EventArgs e)
        {
            if (_valueBox.Value < (double)_maximum)
                _valueBox.Value = _valueBox.Value + 1;
            else
            {
                if (_valueBox.RollOver)
                    _valueBox.Value = (double)Minimum;
                else
                    _valueBox.Value = (double)Maximum;
            }
            // Reuses the focus handler, so this control raises GotFocus and the whole text is
            // selected after each step.
            ValueBox_GotFocus(sender, e);
        }

        /// <summary>
        /// Mirrors UpKey_Click: with Minimum 0 and value 0, RollOver jumps to Maximum, otherwise
        /// the value stays at 0.
        /// </summary>
        private void DownKey_Click(object sender, System.EventArgs e)
        {
            if (_valueBox.Value > (double)_minimum)
                _valueBox.Value = _valueBox.Value - 1;
            else
            {
                if (_valueBox.RollOver)
                    _valueBox.Value = (double)Maximum;
                else
                    _valueBox.Value = (double)Minimum;
            }
            ValueBox_GotFocus(sender, e);
        }

        /// <summary>
        /// Button size follows the box height at a 4:3 width ratio and is raised to at least 44 x
        /// 24. Example: a box height of 30 gives 40 x 30, which is widened to 44 x 30.
        /// </summary>
        private void ValueBox_Resize(object sender, EventArgs e)
        {
            UpKey.Size = new Size((_valueBox.Height * 4) / 3, _valueBox.Height);
            if (UpKey.Height < IMAGE_SIZE_Y)
                UpKey.Height = IMAGE_SIZE_Y;
            if (UpKey.Width < IMAGE_SIZE_X)
                UpKey.Width = IMAGE_SIZE_X;

            // nDsplcmnt centres the up key on the control's upper quarter line, and the down key
            // mirrors it against the bottom edge. Example: control height 60 and button height 30
            // give 15 - 15 = 0, so the up key sits at y 0 and the down key at 60 - 0 - 30 = 30.
            int nDsplcmnt = (this.Height / 4) - (UpKey.Height / 2);
            UpKey.Location = new Point(_valueBox.Right + 1, nDsplcmnt);
            DownKey.Size = UpKey.Size;
            DownKey.Location = new Point(UpKey.Location.X, this.Height - nDsplcmnt - DownKey.Height);
            this.Invalidate();
        }

        /// <summary>
        /// Gives the box all of the width except 46 pixels for the buttons, centres it vertically,
        /// then lays out the buttons. Example: Width 200 gives a box 154 wide, so the buttons start
        /// at x 155.
        /// </summary>
        private void SIPNumUpDown_Resize(object sender, EventArgs e)
        {
            int nOtherWidth = 46;
            _valueBox.Width = this.Width - nOtherWidth;
            _valueBox.Top = (this.Height - _valueBox.Height) / 2;
            ValueBox_Resize(sender, e);
        }

        private void ValueBox_TextChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged.Invoke(this, e);
            }
        }
        /// <summary>
        /// Called by the box's GotFocus and after each button click. OnGotFocus raises this
        /// control's GotFocus, whose handler below moves focus into the box if it is not already
        /// there.
        /// </summary>
        private void ValueBox_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
            ValueBox.SelectAll();
        }
        private void SIPNumUpDown_TextChanged(object sender, EventArgs e)
        {
            ValueBox_TextChanged(sender, e);
        }
        /// <summary>
        /// Focus leaving the box or either button is reported as this control losing focus, even
        /// when focus only moves between its own children.
        /// </summary>
        private void ValueBox_LostFocus(object sender, EventArgs e)
        {
            OnLostFocus(e);
        }
        private void UpKey_LostFocus(object sender, EventArgs e)
        {
            OnLostFocus(e);
        }
        private void DownKey_LostFocus(object sender, EventArgs e)
        {
            OnLostFocus(e);
        }
        /// <summary>
        /// BeginInvoke posts the Focus call to run later on the UI thread, after the current focus
        /// handling returns. InvokeDelegate matches Focus's bool return type.
        /// </summary>
        private void SIPNumUpDown_GotFocus(object sender, EventArgs e)
        {
            if (!_valueBox.Focused)
            {
                this.BeginInvoke(new InvokeDelegate(_valueBox.Focus));
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
        private delegate bool InvokeDelegate();
        #endregion

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // The colour is forwarded to each button only once it exists.
                if (UpKey != null)
                {
                    UpKey.ForeColor = value;
                }
                if (DownKey != null)
                {
                    DownKey.ForeColor = value;
                }

            }
        }
    }
}
