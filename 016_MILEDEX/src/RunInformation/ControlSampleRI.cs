using MILEDEX.RunInformation;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Holds information about a control sample that has been analyzed in
	/// the analyzer.
	/// </summary>
	public class ControlSampleRI : AbstractControlSampleRI
	{
		/// <summary>
		/// Creates an instance of ControlSampleRI.
		/// </summary>
		public ControlSampleRI()
		{

		}
	}
}
