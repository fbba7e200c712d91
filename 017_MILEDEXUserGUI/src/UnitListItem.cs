namespace MILEDEX.UserGUI
{
	/// <summary>
	/// An item of the unit combo: the unit as the core names it, shown in its translated text.
	/// </summary>
	public class UnitListItem
	{
		public string Unit;
		public string TranslatedUnit;
		public UnitListItem(string aUnit, string translatedUnit)
		{
			this.Unit = aUnit;
			this.TranslatedUnit = translatedUnit;
		}
		public override string ToString()
		{
			return this.TranslatedUnit;
		}
	}
}
