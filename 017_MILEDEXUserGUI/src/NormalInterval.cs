/*
 * Sorts a number into below, within or above a range held in two public fields, with both bounds
 * counted as normal.
 */
namespace MILEDEX.UserGUI
{
	public class NormalInterval
	{
		public double Max;
		public double Min;
		public NormalInterval(double aMin, double aMax)
		{
			this.Max = aMax;
			this.Min = aMin;
		}
		public NormalIntervalComparisonEnum CheckValue(double aValue)
		{
			if (aValue < this.Min)
			{
				return NormalIntervalComparisonEnum.PointIsBelowNormalInterval;
			}
			if (aValue > this.Max)
			{
				return NormalIntervalComparisonEnum.PointIsAboveNormalInterval;
			}
			// Values equal to Min or Max reach here, and so does NaN, since it fails both
			// comparisons.
			return NormalIntervalComparisonEnum.PointIsWithinNormalInterval;
		}
	}

}
