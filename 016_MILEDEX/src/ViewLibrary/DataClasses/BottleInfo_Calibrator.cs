/*
 * DoClone returns a newly constructed instance, setting no fields from this object.
 */
namespace MILEDEX.ViewLibrary.DataClasses
{
	public class BottleInfo_Calibrator : AbstractBottleInfo
	{
		protected override object DoClone()
		{
			BottleInfo_Calibrator c = new BottleInfo_Calibrator();

			return c;
		}
	}
}
