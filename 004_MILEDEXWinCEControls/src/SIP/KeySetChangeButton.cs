/*
 * A keyboard button that switches the whole key set: SipControl hands its Layout to the shared
 * KeyLayout when pressed, and its face always shows the fixed Caption.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MILEDEX.WinCEControls.SIP
{
    public class KeySetChangeButton : KeyButtonBase
    {
        public KeyLayout.ButtonLayout Layout;
        public string Caption;
        public KeySetChangeButton() : base() { }
        public KeySetChangeButton(Rectangle aBounds, KeyLayout.ButtonLayout aLayout, string aCaption)
            : base(aBounds)
        {
            Layout = aLayout;
            Caption = aCaption;
        }
        protected override string GetButtonText(List<ModifierKey> currentModifiers)
        {
            return Caption;
        }
    }
}
