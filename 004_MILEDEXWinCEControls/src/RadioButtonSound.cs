/*
 * Plays the click sound each time the button becomes checked, but only once Silent is set to
 * false, because it starts true.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Radio button that can click when it gets checked; it starts out silent.
    /// </summary>
    public class RadioButtonSound : RadioButton
    {
        private bool _silent = true;
        public RadioButtonSound()
        {
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // The sound comes before base raises CheckedChanged, and a button that becomes
            // unchecked plays nothing because Checked is already false.
            if (!_silent && Checked)
                MILEDEX.WinCEControls.Sound.PlayClick();
            base.OnCheckedChanged(e);
        }

        public bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }

        /// <summary>
        /// PenColor is just another name for ForeColor, so setting either changes both.
        /// </summary>
        public Color PenColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

    }
}
