/*
 * CheckBox that plays a click whenever its check state changes, unless Silent is set; it starts
 * silent, so clearing Silent turns the sound on. PenColor simply reads and writes ForeColor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MILEDEX.WinCEControls
{
    public class CheckBoxSound : CheckBox
    {
        private bool _silent = true;
        public CheckBoxSound()
        {
        }

        protected override void OnCheckStateChanged(EventArgs e)
        {
            if (!_silent)
                MILEDEX.WinCEControls.Sound.PlayClick();
            base.OnCheckStateChanged(e);
        }

        public bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }

        public Color PenColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

    }
}
