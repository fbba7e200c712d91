using System;
using System.Windows.Forms;

namespace MILEDEX.ViewLibrary.DataClasses
{
    public class WaterValueData
    {
        public DateTime theTime;
        private int _theWaterValue;
        public int theOffset;
        public double theWaterValueInmVolt;

        public WaterValueData(DateTime aTime, int aWaterValue, int aOffset)
        {
            theTime = aTime;
            theWaterValue = aWaterValue;
            theOffset = aOffset;
        }

        /// <summary>
        /// Setting the raw value always refreshes theWaterValueInmVolt, so the two fields stay
        /// consistent.
        /// </summary>
        public int theWaterValue
        {
            get { return _theWaterValue; }
            set 
            { 
                _theWaterValue = value;
                // Each raw count is 1/300000 mV, and 0 maps to -5 mV; for example 1500000 gives 0
                // mV and 3000000 gives 5 mV. theOffset is not applied here.
                theWaterValueInmVolt = ((double)_theWaterValue / 300000) - 5;

            }
        }
    }
}
