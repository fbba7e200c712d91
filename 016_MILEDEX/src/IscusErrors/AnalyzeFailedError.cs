namespace MILEDEX.IscusErrors
{
	/// <summary>
	/// The analysis of a sample failed. Number is the bottle of an auto control, else the vial.
	/// </summary>
	public class AnalyzeFailedError : IscusError
	{
		public string AnalyteCode = "";
		public int Number;
		public bool IsAutoControl;

		public AnalyzeFailedError(string analyteCode, int number, bool isAutoControl)
		{
			AnalyteCode = analyteCode;
			Number = number;
			IsAutoControl = isAutoControl;
		}

		public override string DebugString()
		{
			return string.Format("Analysis of {0} in {1} {2} failed. {3}", AnalyteCode, IsAutoControl ? "bottle" : "vial", Number, base.DebugString());
		}
	}

	/// <summary>
	/// A calibration injection for the analyte failed.
	/// </summary>
	public class InjectionProcessError : IscusError
	{
		public string AnalyteCode = "";

		public InjectionProcessError(string analyteCode)
		{
			AnalyteCode = analyteCode;
		}

		public override string DebugString()
		{
			return string.Format("Injection of {0} failed. {1}", AnalyteCode, base.DebugString());
		}
	}
}
