using System;

namespace MILEDEX.ViewLibrary
{
	/// <summary>
	/// The calibration state of one reagent as the core reports it to the view.
	/// </summary>
	public class CalibrationStatus
	{
		public enum CalibrationState
		{
			Calibrated,
			Failed,
			/// <summary>
			/// Not calibrated yet, or the last calibration is no longer valid.
			/// </summary>
			FirstTime,
			/// <summary>
			/// Calibration is blocked: it failed too often, or the reagent has expired.
			/// </summary>
			Expired
		}

		/// <summary>
		/// How much of the first reagent bottle is left, to the nearest quarter; Empty when no
		/// injection is left.
		/// </summary>
		public enum RemainingPartEnum
		{
			Empty,
			Quarter,
			Part_1_2,
			ThreeQuarters,
			Full
		}

		public string AnalyteCode;
		public string ReagentCode;
		public string RackCode;
		public CalibrationState Status;
		public RemainingPartEnum RemainingPart;
		public int RemainingInjections;
		public DateTime ObtainedExpireDate;
		public DateTime CalibrationTime;
		public DateTime NextScheduledCalibration;
	}
}
