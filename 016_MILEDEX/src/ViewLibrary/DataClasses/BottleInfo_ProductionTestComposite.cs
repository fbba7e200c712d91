/*
 * DoClone returns a newly constructed default instance of this class, setting no fields from the
 * source.
 */
namespace MILEDEX.ViewLibrary.DataClasses
{
	public class BottleInfo_ProductionTestComposite : AbstractBottleInfo
	{
		protected override object DoClone()
		{
			BottleInfo_ProductionTestComposite c = new BottleInfo_ProductionTestComposite();
			return c;
		}
	}
}
