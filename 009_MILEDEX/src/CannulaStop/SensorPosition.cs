/*
 * An XYZPosition that also carries a count of steps after a sensor. That count is reported with a
 * shared static offset added. Copy construction, AssignTo and equality carry or compare this count
 * on top of the base fields.
 */
using MILEDEX.Commands;
using MILEDEX.Common;

namespace MILEDEX.CannulaStop
{
    public class SensorPosition : XYZPosition
    {
        /// <summary>
        /// Shared by every instance and added only when the count is read, never stored in
        /// _stepsAfterSensor.
        /// </summary>
        internal static int ZSensorOffset; // to simplify home -> for testing only
        protected uint _stepsAfterSensor;

        internal SensorPosition()
            : base()
        {

        }
        internal SensorPosition(bool readOnly, uint posX, bool useRea, uint posRea, bool useHatch, uint posHatch, bool useZ, uint posZ, uint stepsAfterSensor)
            : base(readOnly, posX, useRea, posRea, useHatch, posHatch, useZ, posZ)
        {
            _stepsAfterSensor = stepsAfterSensor;
        }

        internal SensorPosition(bool readOnly, XYZPosition copyFrom)
            : base(readOnly, copyFrom)
        {
            // Only a SensorPosition source supplies a step count; a plain XYZPosition source
            // leaves it at zero.
            if (copyFrom as SensorPosition != null)
            {
                _stepsAfterSensor = (copyFrom as SensorPosition)._stepsAfterSensor;
            }
        }
        protected virtual uint GetStepsAfterSensor()
        {
            // The sum is cast to uint. With 100 stored steps and an offset of -5, the property
            // reads 95.
            return (uint)(_stepsAfterSensor + ZSensorOffset);
        }

        public uint StepsAfterSensor
        {
            get { return GetStepsAfterSensor(); }
        }

        internal void SetStepsAfterSensor(uint newValue)
        {
            _stepsAfterSensor = newValue;
        }

        #region IZSensorPosition Members

        internal override bool DoEquals(XYZPosition anotherPosition)
        {
            // When reached through XYZPosition.Equals, the runtime types already match, so the
            // cast yields a SensorPosition. The offset-adjusted counts are compared.
            return base.DoEquals(anotherPosition) && (anotherPosition as SensorPosition).StepsAfterSensor == this.StepsAfterSensor;
        }

        #endregion
        #region IAssign Members

        protected override void AssignTo(XYZPosition dest)
        {
            base.AssignTo(dest);
            if (dest as SensorPosition != null)
            {
                ((SensorPosition)(dest))._stepsAfterSensor = this._stepsAfterSensor;
            }
        }
        #endregion
    }
}
