using System;

namespace MILEDEX.ViewLibrary.DataClasses
{
	/// <summary>
	/// The content of a bottle position; SolutionIDCode is the code of its type (reagent
	/// composite, calibrator, auto control...).
	/// </summary>
	public abstract class AbstractBottleInfo : ICloneable
	{
		public string SolutionIDCode = "";

		/// <summary>
		/// Each class creates its own copy with its own fields in DoClone; the code is copied
		/// here.
		/// </summary>
		public object Clone()
		{
			AbstractBottleInfo c = (AbstractBottleInfo)DoClone();
			c.SolutionIDCode = SolutionIDCode;
			return c;
		}

		protected abstract object DoClone();
	}
}
