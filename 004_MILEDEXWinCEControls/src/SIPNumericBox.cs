/*
 * Limits a text box to numeric input and keeps a parsed double alongside its text. Key presses are
 * filtered to digits, one leading minus and, unless IntegerOnly is set, one decimal separator.
 * Each text change is parsed with InvariantParse.DoParse, which swaps '.' and ',' to the current
 * culture's separator. The parsed number is clamped into Minimum..Maximum, or stored as NaN when
 * parsing fails. Assigning Value writes the formatted number back to Text, leaving the control
 * does so for typed input, and the Up and Down arrow keys step the value by one.
 */
using System;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Text box that accepts numeric input within a range.
    /// </summary>
    public class SIPNumericBox : SIPTextBox
	{
        #region fields
        // system properties
        bool AlreadyInTextChanging = false;

        // Fields to support this custom control
        private bool _rollOver = false;
        private bool _IntegerOnly = true;
        /// <summary>
        /// The defaults are the full double range, so the box is unbounded until Minimum or Maximum
        /// is set.
        /// </summary>
        private double _minimum = -1.7976931348623157E+308;
        private double _maximum = 1.7976931348623157E+308;
        private double _value;
        #endregion

        #region Construction
        public SIPNumericBox()
        {
        }
        #endregion

        #region Custom Methods and Properties to Support this Control State

        public bool RollOver
        {
            get
            {
                return _rollOver;
            }
            set
            {
                _rollOver = value;
            }
        }

        /// <summary>
        /// Clamps the value into range before storing it: with Minimum 0, a value of -5 is stored
        /// as 0.
        /// </summary>
        internal bool SetValue(double value)
        {
            bool valueChanged = _value != value;

            if (value < _minimum)
            {
                _value = _minimum;
                valueChanged = true;
            }
            else if (value > _maximum)
            {
                _value = _maximum;
                valueChanged = true;
            }
            else
            {
                _value = value;
            }

            valueChanged = !double.IsNaN(_value);

            return valueChanged;
        }

        public bool IntegerOnly
        {
            get
            {
                return _IntegerOnly;
            }
            set
            {
                _IntegerOnly = value;
            }
        }

        public double Value
        {
            get
            {
                return _value;
            }

            set
            {
                // The flag from SetValue is true whenever the stored value is a number, and only
                // then is Text rewritten.
                if (SetValue(value))
                {
                    this.Text = _value.ToString();
                }
            }
        }

        public bool ValueIsValid
        {
            get
            {
                return !double.IsNaN(_value);
            }
        }

        public double Minimum
        {
            get
            {
                return _minimum;
            }
            // Keeps Minimum <= Maximum by raising Maximum when needed, then pulls Value into
            // range. Example: with Maximum 10 and Value 8, setting Minimum to 20 gives Maximum 20
            // and Value 20.
            set
            {
                _minimum = value;
                if (_maximum < _minimum)
                    Maximum = _minimum;
                if (Value > _maximum)
                    Value = _maximum;
                if (Value < _minimum)
                    Value = _minimum;
            }
        }

        public double Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                _maximum = value;
                // Mirrors the Minimum rule: a new Maximum below Minimum drags Minimum down with
                // it.
                if (_minimum > _maximum)
                    Minimum = _maximum;
                if (Value > _maximum)
                    Value = _maximum;
                if (Value < _minimum)
                    Value = _minimum;
            }
        }
        #endregion

        #region Overridden Events
        /// <summary>
        /// Any character not listed below is marked Handled, so it never reaches the text.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            switch (c)
            {
                case (char)Keys.Back: // handle backspace
                case (char)Keys.Tab: // handler tab
                case (char)Keys.Enter: // return key
                    base.OnKeyPress(e);
                    break;

                case (char)Keys.Escape:
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    base.OnKeyPress(e);
                    break;

                // A minus is accepted only when none is present yet, Minimum is negative and the
                // caret is at position 0.
                case '-':
                    if (this.Text.IndexOf('-') > -1)
                    {
                        e.Handled = true; // if text already has negative in it, disallow more
                    }
                    else if (_minimum >= 0)
                    {
                        e.Handled = true;
                    }
                    else if (this.SelectionStart == 0)
                    {
                        base.OnKeyPress(e); // allow one leading negative
                    }
                    else
                    {
                        e.Handled = true;
                    }
                    break;

                case '.':
                case ',':
                    // A separator is accepted only when IntegerOnly is false and neither '.' nor
                    // ',' is already in the text.
                    if (_IntegerOnly == true)
                    {
                        e.Handled = true; // do not allow decimals for Integer only fields
                    }
                    else if (this.Text.IndexOf(".") > -1)
                    {
                        e.Handled = true; // if text already has a period in it, disallow more
                    }
                    else if (this.Text.IndexOf(",") > -1)
                    {
                        e.Handled = true; // if text already has a comma in it, disallow more
                    }
                    else
                    {
                        base.OnKeyPress(e);
                    }
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// The arrow keys step by one within this box's own range and wrap when RollOver is set;
        /// the base class still receives the key afterwards.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    if (Value > _minimum)
                        Value = Value - 1;
                    else
                    {
                        if (RollOver)
                            Value = Maximum;
                        else
                            Value = Minimum;
                    }
                    break;

                case Keys.Up:
                    if (Value < _maximum)
                        Value = Value + 1;
                    else
                    {
                        if (RollOver)
                            Value = Minimum;
                        else
                            Value = Maximum;
                    }
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // protect against re-entrence
            if (AlreadyInTextChanging == true)
                return;
            // The guard stops a nested TextChanged, such as a TextChanged handler assigning Text,
            // from parsing again. The finally block always raises the event and clears the flag.
            AlreadyInTextChanging = true;

            try
            {
                string s = this.Text;
                bool b = true;
                try
                {
                    // Empty or partial text such as "-" fails to parse and leaves NaN, so
                    // ValueIsValid reports false while Text stays as typed.
                    b = SetValue(InvariantParse.DoParse(s));
                }
                catch
                {
                    _value = double.NaN;
                }
            }
            finally
            {
                base.OnTextChanged(e);
                AlreadyInTextChanging = false;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Reassigning the stored value rewrites Text in its formatted form, e.g. typed "007"
            // becomes "7"; a NaN value leaves the text untouched.
            Value = _value;
            base.OnLostFocus(e);
        }
        #endregion
    }
}
