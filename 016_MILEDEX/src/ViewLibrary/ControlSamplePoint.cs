using System;
using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.ViewLibrary
{
	/// <summary>
	/// A stored control sample result (ControlSample table) with the rack it was measured with.
	/// </summary>
	public class ControlSamplePoint : XYPoint
	{
		public string AnalyteCode;
		public string CalibratorType;
		public bool IsAutoControl;
		public AutoControlResultEnum AutoControlResult;
		public int RackType;
		public int RackIndividualCode;
		public DateTime RackExpireDate;
	}
}
