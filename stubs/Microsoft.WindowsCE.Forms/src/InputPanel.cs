// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.InputPanel (the soft input panel,
// an on-screen keyboard of the device). This machine has a real keyboard and no SIP: the panel
// only keeps the rectangle it covers.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// The soft input panel: Enabled shows or hides it, Bounds is the screen area it covers.
    /// </summary>
    public class InputPanel : Component
    {
        private Rectangle _bounds = new Rectangle(0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 80, 240, 80);

        public bool Enabled
        {
            set { }
        }

        /// <summary>
        /// The device's panel: 240 x 80 pixels, at first at the bottom left of the screen. Set by
        /// the OS call that moves the panel (OS_Access.MoveSIPWindow).
        /// </summary>
        public Rectangle Bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }
    }
}
