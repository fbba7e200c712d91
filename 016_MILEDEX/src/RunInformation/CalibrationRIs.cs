using System;
using MILEDEX.ViewLibrary;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// A calibration injection for the reagent starts (Calibrating true) or ends.
	/// </summary>
	public class CalibratingRI : RunInfo
	{
		public bool Calibrating;
		public string ReagentCode;

		public CalibratingRI(bool calibrating, string reagentCode)
		{
			Calibrating = calibrating;
			ReagentCode = reagentCode;
		}
	}

	/// <summary>
	/// The calibration state of a reagent has changed; Value is the new calibration factor, or
	/// NaN.
	/// </summary>
	public class CalibrationChangeRI : RunInfo
	{
		public CalibrationStatus Status;
		public double Value;

		public CalibrationChangeRI(CalibrationStatus status, double value)
		{
			Status = status;
			Value = value;
		}
	}

	public class CalibrationCompletedRI : RunInfo
	{
		public string AnalyteCode;
		public DateTime calibTime;
		public string linearityInterval;

		public CalibrationCompletedRI(string analyteCode)
		{
			AnalyteCode = analyteCode;
		}
	}

	/// <summary>
	/// The fit of a curve gave a residual sum between the two levels.
	/// </summary>
	public class Res2SumRI : RunInfo
	{
		public double Res2Sum;
		public double Level;
		public double LevelHigh;
		public string Reagent;

		public Res2SumRI(double res2Sum, double level, double levelHigh, string reagent)
		{
			Res2Sum = res2Sum;
			Level = level;
			LevelHigh = levelHigh;
			Reagent = reagent;
		}
	}
}
