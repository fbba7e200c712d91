/*
 * Defines values for the Shift, Control and Caps Lock modifier keys.
 */
using System;

namespace MILEDEX.WinCEControls.SIP
{
    [Flags()]
    public enum ModifierKey
    {
        ShiftKey = 16,
        ControlKey = 17,
        CapsLock = 20
    };
}
