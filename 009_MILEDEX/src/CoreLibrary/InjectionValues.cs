namespace MILEDEX.CoreLibrary
{
	/// <summary>
	/// Summary description for InjectionValues.
	/// </summary>
	internal class InjectionValues
	{
		/// <summary>
		/// Raw values with no length or unit rule set here.
		/// </summary>
		internal double[] Values;
	}
}
