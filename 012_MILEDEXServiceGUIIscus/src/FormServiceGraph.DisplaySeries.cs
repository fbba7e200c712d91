namespace MILEDEX.ServiceGUI_Iscus
{
	using System;
	using MILEDEX.WinCEControls;
	using MILEDEX.SeriesBase;

	/// <summary>
	/// FormServiceGraph: putting a loaded series on the graphs.
	/// </summary>
	public partial class FormServiceGraph
	{
		/// <summary>
		/// Shows main in the upper graph, from its lowest value (or zero) to its highest plus 10%, the
		/// range the "=" button returns to. A graph on the time scroll bar gets the whole time of the
		/// series to scroll over (one step a minute); an injection curve is shown from its first point
		/// on, with its residuals below when showResiduals is set.
		/// </summary>
		private void DisplaySeries(Series main, Series residuals, bool showResiduals, string title, string unit)
		{
			graphMain.AddXYSeries(main, title, unit);
			lastMin = 0.0;
			lastMax = 0.0;
			if (main.theXYPoints.Count > 0)
			{
				lastMin = Math.Min(0.0, graphMain.MinValue());
				lastMax = graphMain.MaxValue();
				DateTime first = ((XYPoint)main.theXYPoints[0]).Time;
				DateTime last = ((XYPoint)main.theXYPoints[main.theXYPoints.Count - 1]).Time;
				if (graphMain.theTimeScrollBar != null)
				{
					graphMain.SetXRange(first, last);
					graphMain.SetXInterval(first);
					timeScrollBar1.Minimum = 0;
					timeScrollBar1.Maximum = (int)last.Subtract(first).TotalMinutes;
				}
				else
				{
					graphMain.SetXInterval(first, XIntervalEnum.minutes2);
					graphResiduals.SetXInterval(first, XIntervalEnum.minutes2);
				}
			}
			graphMain.SetYInterval(Math.Round(lastMin, 1), Math.Round(lastMax * 1.1, 1));
			graphMain.Invalidate();
			graphMain.InvalidateXYSeries();

			if (showResiduals)
			{
				graphResiduals.AddXYSeries(residuals, title, "");
				if (residuals.theXYPoints.Count > 0)
				{
					graphResiduals.SetYInterval(Math.Min(0.0, graphResiduals.MinValue()) * 1.1, Math.Max(0.0, graphResiduals.MaxValue()) * 1.1);
				}
				graphResiduals.Invalidate();
				graphResiduals.InvalidateXYSeries();
			}
		}
	}
}
