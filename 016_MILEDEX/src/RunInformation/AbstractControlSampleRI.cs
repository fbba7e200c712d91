using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Base class for the results of control samples.
	/// </summary>
	public abstract class AbstractControlSampleRI : RunInfo
	{
		public string AnalyteCode;
		public string LinearityInterval;
		public double Concentration;
		public SampleStatusCode MeasurementStatus;
		public uint AttemptNo;
	}

	/// <summary>
	/// The result of an auto control sample and how it was judged.
	/// </summary>
	public class AutoControlSampleRI : AbstractControlSampleRI
	{
		public string AutoControlSampleType;
		public string CalibratorType;
		public AutoControlResultEnum AutoControlResult;
		public bool LastSampleResult;
		public string LotNumber;
	}
}
