using System;
using MILEDEX.RunInformation;
using MILEDEX.SeriesBase;

namespace MILEDEX.ViewLibrary.DataClasses
{
	public class AbsorptionData : ServiceCurvePoint, IComparable<AbsorptionData>
	{

		/// <summary>
		/// Exposes the base point's stored value under an absorbance name; it is read-only.
		/// </summary>
		public Double AbsorbanceValue
		{
			get { return theValue; }
		}

		#region Constructor

		/// <summary>
		/// Constructs a new object of the AbsorptionData class.
		/// </summary>
		/// <param name="aTime">The time the data was registered.</param>
		/// <param name="aValue">The measured absorbance</param>
		public AbsorptionData( DateTime aTime, Double aValue ) : base( aTime, aValue ) 
		{
		}

		#endregion

		#region Compare

		/// <summary>
		/// Ordering is left entirely to ServiceCurvePoint; this only gives a typed IComparable
		/// overload.
		/// </summary>
		public int CompareTo( AbsorptionData ad )
		{
			return base.CompareTo( ad );
		}
		#endregion

	}
}
