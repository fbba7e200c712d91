using System;
using System.Collections;
using MILEDEX.SeriesBase;
using MILEDEX.WinCEControls;
using Xunit;

namespace WinCEControls.Tests
{
	public class TrendTests
	{
		static ArrayList Points(params object[] concentrationAndStatus)
		{
			ArrayList points = new ArrayList();
			for (int i = 0; i < concentrationAndStatus.Length; i += 2)
				points.Add(new XYPoint(DateTime.Now.AddMinutes(i), (double)concentrationAndStatus[i], 1, (SampleStatusCode)concentrationAndStatus[i + 1]));
			return points;
		}

		//________________________________________________________________________________
		/// <summary>
		/// The trend compares the last two values measured OK: more than a tenth up or down is Up
		/// or Down, less is Neutral; failed measurements are skipped; one value is Unknown.
		/// </summary>
		[Fact]
		public void TrendFollowsTheLastTwoValuesMeasuredOK()
		{
			SampleStatusCode ok = SampleStatusCode.measurement_OK;
			Assert.Equal(Trend.ClinicalTrendEnum.Up, Trend.ClinicalTrend(Points(2.0, ok, 2.5, ok)));
			Assert.Equal(Trend.ClinicalTrendEnum.Down, Trend.ClinicalTrend(Points(2.0, ok, 1.5, ok)));
			Assert.Equal(Trend.ClinicalTrendEnum.Neutral, Trend.ClinicalTrend(Points(2.0, ok, 2.1, ok)));
			Assert.Equal(Trend.ClinicalTrendEnum.Neutral, Trend.ClinicalTrend(Points(2.0, ok, 2.1, ok, 9.0, SampleStatusCode.measurement_failed)));
			Assert.Equal(Trend.ClinicalTrendEnum.Unknown, Trend.ClinicalTrend(Points(2.0, ok, 9.0, SampleStatusCode.measurement_failed)));
		}
	}
}
