/*
 * Extends the standard NumericUpDown so that an assigned InputPanel is enabled while the control
 * has focus and disabled when focus leaves. Without an InputPanel, both focus handlers only pass
 * through to the base class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace MILEDEX.WinCEControls
{
	/// <summary>
	/// Numeric up-down control that enables the input panel while focused.
	/// </summary>
	public class SIPNumericUpDown : System.Windows.Forms.NumericUpDown
	{
        #region Private Variables
        /// <summary>
        /// Holds a snapshot of Text, taken each time the control gains focus.
        /// </summary>
        private string editString;
		Control _nextControl;
		private InputPanel _inputPanel = null;
        #endregion

        #region Font Property (overriden)

		/// <summary>
		/// Hides the base Font with new and forwards both accessors to it.
		/// </summary>
		new public Font Font
		{
			set
			{
				base.Font = value;
			}
			get
			{
				return base.Font;
			}
		}

		#endregion

		#region NextControl Property

		public Control NextControl
		{
			get 
			{ 
				return _nextControl; 
			}
			set 
			{ 
				_nextControl = value;
			}
		}
		#endregion 

        #region InputPanel Property
        public InputPanel theInputPanel
        {
            get
            {
                return _inputPanel;
            }
            set
            {
                _inputPanel = (InputPanel)value;
            }
        }
        #endregion

        #region Overridden Event Members
        protected override void OnGotFocus(EventArgs e)
        {
            // backup text in case of invalid data on master page
            editString = this.Text;
            // The panel is enabled before the base raises GotFocus, so handlers of that event
            // already see it enabled.
            if (_inputPanel != null)
            {
                _inputPanel.Enabled = true;
            }
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (_inputPanel != null)
            {
                _inputPanel.Enabled = false;
            }
            base.OnLostFocus(e);
        }
        #endregion
    }
}
