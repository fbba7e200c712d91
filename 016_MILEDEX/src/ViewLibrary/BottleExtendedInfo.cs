using System;

namespace MILEDEX.ViewLibrary
{
	/// <summary>
	/// What the view shows about the content of a bottle position. Code is "Unknown" for an
	/// empty position; TimeStamp is when the bottle was inserted.
	/// </summary>
	public class BottleExtendedInfo
	{
		public string Code;
		public DateTime TimeStamp;
		public uint RemainingVolume;
		public DateTime ObtainedExpireDate;
		public uint RemainingInjections;

		public BottleExtendedInfo(string code, DateTime timeStamp, uint remainingVolume,
			DateTime obtainedExpireDate, uint remainingInjections)
		{
			Code = code;
			TimeStamp = timeStamp;
			RemainingVolume = remainingVolume;
			ObtainedExpireDate = obtainedExpireDate;
			RemainingInjections = remainingInjections;
		}
	}
}
