using MILEDEX.SeriesBase;

namespace MILEDEX.IscusErrors
{
	/// <summary>
	/// Summary description for NoReagentError.
	/// </summary>
	public class NoReagentError : IscusError
	{
		/// <summary>
		/// Defaults to empty so the field is never null when the constructor is given a non-null
		/// code.
		/// </summary>
		public string AnalyteCode = "";

		public NoReagentError( string analyteCode )
		{
			AnalyteCode = analyteCode;
		}
	}
}
