/*
 * A keyboard button that carries one ModifierKey. When it is pressed, SipControl adds that
 * modifier to the layout's CurrentModifiers list or removes it. The face shows a fixed caption,
 * and a toggle-style button that is pushed also gets a small green dot.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MILEDEX.WinCEControls.SIP
{
    public class ModifierKeyButton : KeyButtonBase
    {
        public ModifierKey ModifierKey;
        private string Caption;
        public ModifierKeyButton() : base() { }
        public ModifierKeyButton(Rectangle aBounds, ModifierKey modKey, string aCaption)
            : base(aBounds)
        {
            ModifierKey = modKey;
            Caption = aCaption;
        }
        protected override void DoMouseUp(List<ModifierKey> currentModifiers)
        {
            base.DoMouseUp(currentModifiers);
        }
        protected override string GetButtonText(List<ModifierKey> currentModifiers)
        {
            return Caption;
        }
        protected override void DoPaint(Graphics canvas, Rectangle clipRect, List<ModifierKey> currentModifiers, Font aFont, bool IsBackSpace)
        {
            base.DoPaint(canvas, clipRect, currentModifiers, aFont, IsBackSpace);
            //Toggle line
            if (Style == ButtonStyle.bsToggleButton && Pushed)
            {
                // The 7-pixel dot is drawn after the base paint so it stays on top, 10 pixels in
                // from the right edge and 10 down from the top.
                canvas.FillEllipse(new SolidBrush(Color.LightGreen), Bounds.Right - 10, Bounds.Top + 10, 7, 7);
            }
        }
    }
}
