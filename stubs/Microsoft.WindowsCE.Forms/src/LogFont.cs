// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.LogFont and its enums: the
// Win32 LOGFONT description that Font.FromLogFont turns into a (rotated) font. Laid out as a
// LOGFONTW so that Font.FromLogFont can read it.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    public enum LogFontCharSet : byte
    {
        Default = 1
    }

    public enum LogFontPrecision : byte
    {
        Default = 0
    }

    public enum LogFontClipPrecision : byte
    {
        Default = 0
    }

    public enum LogFontQuality : byte
    {
        ClearType = 5
    }

    public enum LogFontPitchAndFamily : byte
    {
        Default = 0
    }

    /// <summary>
    /// Height, rotation (Escapement and Orientation in tenths of a degree), face and rendering
    /// choices of a font.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public class LogFont
    {
        public int Height;
        public int Width;
        public int Escapement;
        public int Orientation;
        public int Weight;
        public byte Italic;
        public byte Underline;
        public byte StrikeOut;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public LogFontPitchAndFamily PitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string FaceName;
    }
}
