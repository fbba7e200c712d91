namespace MILEDEX.ViewLibrary.DataClasses
{
	/// <summary>
	/// Abstract marker type; the concrete subclass chosen selects how samples are ordered for
	/// processing.
	/// </summary>
	public abstract class AnalysisOrder
	{
	}

	/// <summary>
	/// Define a normal order of a list of samples to be processed, i.e. a simple FIFO order.
	/// </summary>
	public class AnalysisOrder_Normal : AnalysisOrder
	{
	}

  public class AnalysisOrder_Randomized : AnalysisOrder
  {
  }

	/// <summary>
	/// Samples are processed in the order they were taken, the oldest first unless
	/// AnalyzeOldestFirst is cleared.
	/// </summary>
	public class AnalysisOrder_Chronological : AnalysisOrder
	{
		public bool AnalyzeOldestFirst = true;
	}
}
