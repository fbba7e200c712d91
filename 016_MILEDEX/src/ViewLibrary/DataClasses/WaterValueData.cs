using System;
using System.Windows.Forms;

namespace MILEDEX.ViewLibrary.DataClasses
{
    public class WaterValueData : IComparable<WaterValueData>
    {
        public DateTime theTime;
        private int _theWaterValue;
        public int theOffset;
        public double theWaterValueInVolt;

        public WaterValueData(DateTime aTime, int aWaterValue, int aOffset)
        {
            theTime = aTime;
            theWaterValue = aWaterValue;
            theOffset = aOffset;
        }

        /// <summary>
        /// Setting the raw value always refreshes theWaterValueInVolt, so the two fields stay
        /// consistent.
        /// </summary>
        public int theWaterValue
        {
            get { return _theWaterValue; }
            set 
            { 
                _theWaterValue = value;
                // Each raw count is 1/300000 V, and 0 maps to -5 V (as the detector conversion of
                // the hardware adapter); for example 1500000 gives 0 V and 3000000 gives 5 V.
                // theOffset is not applied here.
                theWaterValueInVolt = ((double)_theWaterValue / 300000) - 5;

            }
        }

        /// <summary>
        /// Ordered by time, as the other points of the service graphs.
        /// </summary>
        public int CompareTo(WaterValueData other)
        {
            return theTime.CompareTo(other.theTime);
        }
    }
}
