namespace MILEDEX.RunInformation
{
	/// <summary>
	/// The analysis of a sample starts (Analyzing true) or ends. Position is the vial, or the
	/// bottle of an auto control.
	/// </summary>
	public abstract class AbstractAnalyzingSampleRI : RunInfo
	{
		public bool Analyzing;
		public int Position;
		public string AnalyteCode;

		protected AbstractAnalyzingSampleRI(bool analyzing, int position, string analyteCode)
		{
			Analyzing = analyzing;
			Position = position;
			AnalyteCode = analyteCode;
		}
	}

	public class AnalyzingSampleRI : AbstractAnalyzingSampleRI
	{
		public AnalyzingSampleRI(bool analyzing, int vialNumber, string analyteCode)
			: base(analyzing, vialNumber, analyteCode) {}
	}

	public class AnalyzingAutoControlSampleRI : AbstractAnalyzingSampleRI
	{
		public AnalyzingAutoControlSampleRI(bool analyzing, int bottleNumber, string analyteCode)
			: base(analyzing, bottleNumber, analyteCode) {}
	}
}
