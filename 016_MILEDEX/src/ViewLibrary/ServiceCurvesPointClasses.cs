/*
 * Two service-curve point types wrap the base point's time and value, each exposing the stored
 * value under its own property name and ordering instances through the base class comparison.
 */
using System;

namespace MILEDEX.ViewLibrary
{
    public class AbsorptionData : ServiceCurvePoint, IComparable<AbsorptionData>
    {
        public double AbsorbanceValue { get { return theValue; } }

        public AbsorptionData(DateTime aTime, double aValue) : base( aTime, aValue ) { }

        /// <summary>
        /// The typed comparison lets sorting a list of these points use the base ordering without
        /// casting.
        /// </summary>
        public int CompareTo(AbsorptionData ad)
        {
            return base.CompareTo( ad );
        }
    }


    public class ResidualData : ServiceCurvePoint, IComparable<ResidualData>
    {
        public double Diff { get { return theValue; } }

        public ResidualData(DateTime aTime, double aValue) : base( aTime, aValue ) { }

        public int CompareTo(ResidualData rd)
        {
            return base.CompareTo( rd );
        }
    }
}
