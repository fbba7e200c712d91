/*
 * Holds a linearity interval's name, with a shared Normal instance; Equals counts two intervals as
 * equal when their names match, and also accepts a plain string holding the same name.
 */
using System;

namespace MILEDEX.CoreLibrary
{
	/// <summary>
	/// Summary description for LinearityInterval.
	/// </summary>
	public class LinearityInterval
	{
		public string Name;
		public LinearityInterval(string name)
		{
			Name = name;
		}

		public static LinearityInterval Normal = new LinearityInterval("Normal");

		public override bool Equals(object obj)
		{
			if (obj is LinearityInterval)
			{
				return Name.Equals(((LinearityInterval)obj).Name);
			}
            if (obj is string)
            {
                return Name.Equals((string)obj);
            }
			return base.Equals (obj);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}
}
