/*
 * DoClone returns a newly constructed instance, copying no fields from this object.
 */
namespace MILEDEX.ViewLibrary.DataClasses
{
	public class BottleInfo_No_Bottle : AbstractBottleInfo
	{
		protected override object DoClone()
		{
			BottleInfo_No_Bottle c = new BottleInfo_No_Bottle();
			return c;
		}
	}
}
