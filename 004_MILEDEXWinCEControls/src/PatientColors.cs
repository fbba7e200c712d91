using System;
using System.Drawing;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// The colour of each patient position, in the order of PatientColorEnum: 1 yellow, 2 blue,
    /// 3 red, 4 green, 5 purple, 6 white, 7 black. Any other position has no colour (None).
    /// </summary>
    public class PatientColors
    {
        public static readonly Color None = Color.Empty;

        public static Color GetPatientColor(int position)
        {
            switch ((PatientColorEnum)position)
            {
                case PatientColorEnum.Yellow: return Color.Yellow;
                case PatientColorEnum.Blue: return Color.Blue;
                case PatientColorEnum.Red: return Color.Red;
                case PatientColorEnum.Green: return Color.Green;
                case PatientColorEnum.Purple: return Color.Purple;
                case PatientColorEnum.White: return Color.White;
                case PatientColorEnum.Black: return Color.Black;
                default: return None;
            }
        }
    }
}
