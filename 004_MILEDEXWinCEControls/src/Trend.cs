using System;
using System.Collections;
using MILEDEX.SeriesBase;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Clinical trend of a series: the direction of its last two valid values, and the sound that
    /// reminds the user when a trend changes.
    /// </summary>
    public class Trend
    {
        public enum ClinicalTrendEnum
        {
            Unknown,
            Up,
            Down,
            Neutral
        }

        /// <summary>
        /// Whether TrendRemind sounds; set from the user's parameters.
        /// </summary>
        public static bool TrendReminder;

        /// <summary>
        /// A change of at most this part of the earlier value counts as Neutral.
        /// </summary>
        private const double NEUTRAL_PART = 0.1;

        /// <summary>
        /// Compares the last two shown points measured OK: Up or Down when the later one differs by
        /// more than a tenth of the earlier one, else Neutral; Unknown with fewer than two.
        /// </summary>
        public static ClinicalTrendEnum ClinicalTrend(ArrayList thePoints)
        {
            XYPoint last = null;
            for (int i = thePoints.Count - 1; i >= 0; i--)
            {
                XYPoint point = thePoints[i] as XYPoint;
                if (point == null || point.Hidden || point.SampleStatus != SampleStatusCode.measurement_OK)
                    continue;
                if (last == null)
                {
                    last = point;
                    continue;
                }
                double change = last.Concentration - point.Concentration;
                if (Math.Abs(change) <= Math.Abs(point.Concentration) * NEUTRAL_PART)
                    return ClinicalTrendEnum.Neutral;
                return change > 0 ? ClinicalTrendEnum.Up : ClinicalTrendEnum.Down;
            }
            return ClinicalTrendEnum.Unknown;
        }

        public static void TrendRemind()
        {
            if (TrendReminder)
                Sound.Play("question.wav", true);
        }
    }
}
