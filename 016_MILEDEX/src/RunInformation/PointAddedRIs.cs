using System;
using MILEDEX.SeriesBase;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// A sample result has been stored. Number is the vial, or the bottle when IsBottle is set.
	/// </summary>
	public class MeasurementPointAddedRI : RunInfo
	{
		public double Concentration;
		public SampleStatusCode Status;
		public string AnalyteCode;
		public DateTime SampleTime;
		public int Number;
		public string VialID;
		public bool IsBottle;

		public MeasurementPointAddedRI(double concentration, SampleStatusCode status, string analyteCode,
			DateTime sampleTime, int number, string vialID, bool isBottle)
		{
			Concentration = concentration;
			Status = status;
			AnalyteCode = analyteCode;
			SampleTime = sampleTime;
			Number = number;
			VialID = vialID;
			IsBottle = isBottle;
		}
	}

	/// <summary>
	/// A control sample result has been stored. Number is the bottle of an auto control, else
	/// the vial.
	/// </summary>
	public class ControlSamplePointAddedRI : RunInfo
	{
		public double Concentration;
		public SampleStatusCode Status;
		public string AnalyteCode;
		public DateTime SampleTime;
		public int Number;
		public bool IsAutoControl;

		public ControlSamplePointAddedRI(double concentration, SampleStatusCode status, string analyteCode,
			DateTime sampleTime, int number, bool isAutoControl)
		{
			Concentration = concentration;
			Status = status;
			AnalyteCode = analyteCode;
			SampleTime = sampleTime;
			Number = number;
			IsAutoControl = isAutoControl;
		}
	}
}
