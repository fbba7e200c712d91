/*
 * Holds a timed residual from ServiceCurvePoint, exposes the stored value as Diff, and leaves the
 * ordering to the base class CompareTo.
 */
using System;
using MILEDEX.RunInformation;
using MILEDEX.SeriesBase;

namespace MILEDEX.ViewLibrary.DataClasses
{
	public class ResidualData : ServiceCurvePoint, IComparable<ResidualData>
	{

		public Double Diff
		{
			get { return theValue; }		
		}

		#region Constructor

		public ResidualData( DateTime aTime, Double aValue ) : base( aTime, aValue ) {}

		#endregion

		#region Compare

		public int CompareTo( ResidualData rd )
		{
			return base.CompareTo( rd );
		}
		#endregion

	}
}
