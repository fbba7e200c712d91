/*
 * A TabControl that plays the click sound before normal click handling; it stays silent while
 * Sound.Silent is set.
 */
using System;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Tab control with sound
    /// </summary>
    public class TabControlSound : TabControl
    {
        public TabControlSound()
        {
        }

        protected override void OnClick(EventArgs e)
        {
            Sound.PlayClick();
            base.OnClick(e);
        }
    }
}
