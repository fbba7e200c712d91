/*
 * DoClone returns a newly constructed instance, copying no fields from this object.
 */
namespace MILEDEX.ViewLibrary.DataClasses
{
	public class BottleInfo_AutoControl : AbstractBottleInfo
	{
		protected override object DoClone()
		{
			BottleInfo_AutoControl c = new BottleInfo_AutoControl();
			return c;
		}
	}

}
