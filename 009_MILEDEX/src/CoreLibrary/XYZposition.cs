/*
 * Positions in X and Z, plus a sensor-relative step count on SensorPosition. X and the sensor
 * steps are stored raw and read through the static offsets OffsetX and ZSensorOffset, so changing
 * an offset shifts every position at once. A read-only flag, set by the constructors or
 * ShallowClone, makes Z writes and SetXPosition throw. Equality needs identical runtime types and
 * matching offset-adjusted values.
 */
using System;
using MILEDEX.Commands;

namespace MILEDEX.CoreLibrary
{
    public class XYZPosition : IPosition
    {
        private uint _zPosition;
        private uint _xPosition;

        private bool _readOnly;

        internal uint ZPosition
        {
            get
            {
                return _zPosition;
            }
            set
            {
                if (_readOnly)
                    throw new InvalidOperationException("Read only");
                _zPosition = value;
            }
        }

        /// <summary>
        /// Shared by all instances: XPosition reads add it and writes subtract it.
        /// </summary>
        internal static int OffsetX = 0;

        internal uint XPosition
        {
            get
            {
                // With OffsetX = 100 and 400 stored, reads give 500, and setting 500 stores 400
                // again.
                return (uint)((long)_xPosition + OffsetX);
            }
            set
            {
                _xPosition = (uint)(value - OffsetX);
            }
        }

        /// <summary>
        /// Stores the raw value with no offset removed, so with OffsetX = 100, SetXPosition(500)
        /// reads back as 600.
        /// </summary>
        internal void SetXPosition(uint newPosition)
        {
            if (_readOnly)
                throw new InvalidOperationException("Read only");
            _xPosition = newPosition;
        }

        internal XYZPosition ShallowClone(bool setReadOnly)
        {
            // MemberwiseClone keeps the runtime type and every field, including the sensor steps,
            // so the copy still compares equal. Only the copy gets the new read-only flag.
            XYZPosition retval = (XYZPosition)MemberwiseClone();
            retval._readOnly = setReadOnly;
            return retval;
        }

        internal XYZPosition()
        {
            _readOnly = false;
        }
        internal XYZPosition(bool readOnly, uint posX, uint posZ)
        {
            _xPosition = posX;
            _zPosition = posZ;
            _readOnly = readOnly;
        }

        internal XYZPosition(bool readOnly, XYZPosition copyFrom)
        {
            _xPosition = copyFrom._xPosition;
            // Copies the raw stored X, so both positions read the same X under the current offset.
            _zPosition = copyFrom.ZPosition;
            _readOnly = readOnly;
        }

        internal uint GetOneDimensionPosition(MovementDirection direction)
        {
            switch (direction)
            {
                case MovementDirection.MoveInX:
                    return XPosition;
                case MovementDirection.MoveInZ:
                    return ZPosition;
                default:
                    // Only X and Z are handled: reading another direction throws, whereas setting
                    // one is silently ignored.
                    throw new ArgumentOutOfRangeException();
            }
        }

        internal void SetOneDimensionPosition(MovementDirection direction, uint newValue)
        {
            switch (direction)
            {
                case MovementDirection.MoveInX:
                    XPosition = newValue;
                    break;
                case MovementDirection.MoveInZ:
                    ZPosition = newValue;
                    break;
            }
        }

        internal void SetPositionXYZ(XYZPosition newXYZPosition)
        {
            // Takes the raw X of the source, so the result reads the same as the source under the
            // same offset.
            SetXPosition(newXYZPosition._xPosition);
            ZPosition = newXYZPosition._zPosition;
        }

        internal virtual bool DoEquals(XYZPosition anotherPosition)
        {
            return (XPosition == (anotherPosition).XPosition && ZPosition == (anotherPosition).ZPosition);
        }

        /// <summary>
        /// This is an internal overload, not an override of object.Equals, so default equality
        /// elsewhere still compares references.
        /// </summary>
        internal bool Equals(XYZPosition anotherPosition)
        {
            if (anotherPosition == null)
                return false;

            Type myType = GetType();
            Type anotherType = anotherPosition.GetType();
            // The exact runtime type must match: a SensorPosition and an AirPosition with the same
            // X and Z are unequal.
            if (!myType.Equals(anotherType))
                return false;

            return DoEquals(anotherPosition);
        }

        public XYZPosition GetPosition()
        {
            return this;
        }
    }

    public class SensorPosition : XYZPosition
    {
        internal static int ZSensorOffset = 0;

        private uint _stepsAfterSensor;

        public uint StepsAfterSensor
        {
            get
            {
                // Adds the shared ZSensorOffset to the stored steps on every read.
                return (uint)((long)_stepsAfterSensor + (long)ZSensorOffset);
            }
        }

        /// <summary>
        /// Is ONLY to be used when the sensorposition has not yet been set the first time
        ///  -the reference point for the position is then set by this method.
        /// </summary>
        internal void SetStepsAfterSensor(uint newValue)
        {
            _stepsAfterSensor = newValue;
        }

        internal override bool DoEquals(XYZPosition anotherPosition)
        {
            // The cast succeeds when reached through Equals, which has already checked that both
            // types match.
            SensorPosition sensorPos = anotherPosition as SensorPosition;
            return (base.DoEquals((anotherPosition)) && sensorPos.StepsAfterSensor == StepsAfterSensor);
        }
    }

    internal class AboveWashBinLocation : SensorPosition
    {
    }

    internal class AirPosition : XYZPosition
    {
    }
}
