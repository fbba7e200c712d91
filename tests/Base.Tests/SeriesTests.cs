/*
 * Checks that a sorted series formats each point with its status marker. A point under the
 * detection limit gets "*" and a point above the linearity limit gets ">", each with three
 * significant digits.
 */
using System;
using System.Globalization;
using System.Threading;
using MILEDEX.SeriesBase;
using Xunit;

namespace Base.Tests
{
	public class SeriesTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// A series formats each point with the marker of its sample status.
		/// </summary>
		[Fact]
		public void PointsFormatWithTheirStatusMarker()
		{
			// With the invariant culture the decimal separator is ".", so the expected strings
			// hold on any machine.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Series series = new Series();
			series.theXYPoints.Add(new XYPoint(DateTime.Now, 5.123, 1, SampleStatusCode.under_detection_limit));
			series.theXYPoints.Add(new XYPoint(DateTime.Now.AddMinutes(-1), 50.0, 1, SampleStatusCode.above_linearity_limit));
			// The 50.0 point is a minute older and ends up first, so sorting puts points in
			// ascending time.
			series.Sort();
			Assert.Equal(">50.0", ((XYPoint)series.theXYPoints[0]).FormattedValue());
			// The value 5.123 is shown as 5.12, the same three significant digits that 50.0 keeps.
			Assert.Equal("*5.12", ((XYPoint)series.theXYPoints[1]).FormattedValue());
		}
	}
}
