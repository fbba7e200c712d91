/*
 * Bottle information for a reagent composite that carries one analyte code, which its clone copies
 * over.
 */
namespace MILEDEX.ViewLibrary.DataClasses
{
	public class BottleInfo_ReagentComposite : AbstractBottleInfo
	{
		public string analyteCode = "";

		protected override object DoClone()
		{
			BottleInfo_ReagentComposite c = new BottleInfo_ReagentComposite();
			c.analyteCode = analyteCode;
			return c;
		}
	}
}
