/*
 * Holds an analyte's storage key, display name and unit pair, and renders it for list display as
 * the name with the translated unit in parentheses.
 */
namespace MILEDEX.Common.GUI
{
	public class AnalyteListItem
	{
		public string StorageName;
		public string ToStringName;
		public string Unit;
		public string TranslatedUnit;
		public override string ToString()
		{
			// A null unit is not equal to "", so it would give "Name ()".
			if (this.TranslatedUnit == "")
			{
				return this.ToStringName;
			}
			return this.ToStringName + " (" + this.TranslatedUnit + ")";
		}
		public AnalyteListItem(string storageName, string toStringName)
		{
			this.StorageName = storageName;
			this.ToStringName = toStringName;
			// Both units start empty, so ToString shows the name alone.
			this.Unit = "";
			this.TranslatedUnit = "";
		}
		/// <summary>
		/// The unit shows as it is (the service GUI does not translate units).
		/// </summary>
		public AnalyteListItem(string storageName, string toStringName, string aUnit)
			: this(storageName, toStringName, aUnit, aUnit)
		{
		}
		/// <summary>
		/// Only TranslatedUnit affects ToString; Unit keeps the raw form.
		/// </summary>
		public AnalyteListItem(string storageName, string toStringName, string aUnit, string translatedUnit)
		{
			this.StorageName = storageName;
			this.ToStringName = toStringName;
			this.Unit = aUnit;
			this.TranslatedUnit = translatedUnit;
		}
	}
}
