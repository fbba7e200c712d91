/*
 * Time-stamped values for the service graphs: ServiceCurvePoint keeps a time and a protected value
 * and orders points by time alone, and CalibrationFactor shows that value as theCalibrationFactor,
 * with four more fields.
 */
using System;

namespace MILEDEX.ViewLibrary.DataClasses
{
    public abstract class ServiceCurvePoint : IComparable<ServiceCurvePoint>
    {
        public DateTime theTime;
        protected double theValue;

        public ServiceCurvePoint(DateTime aTime, double aValue)
        {
            theTime = aTime;
            theValue = aValue;
        }

        public int CompareTo(ServiceCurvePoint other)
        {
            // Points with equal times compare as 0, whatever their values.
            return theTime.CompareTo( other.theTime );
        }
    }


    public class CalibrationFactor : ServiceCurvePoint, IComparable<CalibrationFactor>
    {
        public double theCalibrationFactor { get { return theValue; } set { theValue = value; } }

        public double A;
        public double B;
        public double C;
        public double D;

        public CalibrationFactor(DateTime aTime, double aValue) : base( aTime, aValue ) { }

        /// <summary>
        /// Gives CalibrationFactor lists the same time order as the base comparison.
        /// </summary>
        public int CompareTo(CalibrationFactor cf)
        {
            return base.CompareTo( cf );
        }
    }
}
