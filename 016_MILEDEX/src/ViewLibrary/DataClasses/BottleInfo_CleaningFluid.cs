/*
 * DoClone returns a newly constructed default instance, setting no fields from this object.
 */
namespace MILEDEX.ViewLibrary.DataClasses
{
	public class BottleInfo_CleaningFluid : AbstractBottleInfo
	{
		protected override object DoClone()
		{
			BottleInfo_CleaningFluid c = new BottleInfo_CleaningFluid();
			return c;
		}
	}
}
