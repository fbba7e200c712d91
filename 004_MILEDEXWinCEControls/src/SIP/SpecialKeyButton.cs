/*
 * A Backspace, Return, Left or Right key with a fixed caption; SipControl reads ButtonType to
 * choose the action. Its Paint calls the base five-argument overload, passing true as the last
 * flag only for Backspace.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MILEDEX.WinCEControls.SIP
{
    public class SpecialKeyButton : KeyButtonBase
    {
        public enum SpecialKeyType
        {
            sktBackspace,
            sktReturn,
            sktLeft,
            sktRight
        }

        public SpecialKeyType ButtonType;

        private string Caption;
        private const string WingDingsName = "WingDings";

        /// <summary>
        /// Each button creates its own 12-point WingDings font instance.
        /// </summary>
        Font wingDings = new Font(WingDingsName, 12, FontStyle.Regular);

        public SpecialKeyButton() : base() { }
        public SpecialKeyButton(Rectangle aBounds, string aButtonText, SpecialKeyType aButtonType)
            : base(aBounds)
        {
            Caption = aButtonText;
            ButtonType = aButtonType;
        }

        protected override string GetButtonText(List<ModifierKey> currentModifiers)
        {
            return Caption;
        }

        public override void Paint(Graphics canvas, Rectangle clipRect, List<ModifierKey> currentModifiers, Font aFont)
        {
            base.Paint(canvas, clipRect, currentModifiers, aFont, ButtonType == SpecialKeyType.sktBackspace);
        }
    }
}
