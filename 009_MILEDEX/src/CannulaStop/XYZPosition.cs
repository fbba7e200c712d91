/*
 * A motor position for the X axis, the Z axis, a reagent motor and a hatch motor, plus name,
 * database and numbering fields. Every axis except X has an active flag. Values are stored raw.
 * The X, reagent and hatch properties add shared static offsets on read and subtract them on
 * write. The Set... methods store raw values and refuse changes once the position is read-only.
 * Copies are made by the copy constructor, by Assign/AssignTo (which subclasses extend) and by
 * ShallowClone. Equality compares runtime type, active flags and the offset-adjusted values of
 * active axes, and per-direction access maps a MovementDirection onto these properties.
 */
using System;
using System.Collections.Generic;

using MILEDEX.Commands;
using MILEDEX.IscusErrors;
using MILEDEX.DeviceProxies;
using MILEDEX.Common;

namespace MILEDEX.CannulaStop
{
    public class XYZPosition : IPosition
    {
        /// <summary>
        /// The copy constructor copies none of these four fields. AssignTo copies only Name.
        /// ShallowClone copies all of them.
        /// </summary>
        internal int DatabaseIdentity = int.MinValue;
        internal string Name;
        internal int BottleNumber = int.MaxValue;
        internal int VialNumber = int.MaxValue;
        
        private bool _readOnly;
        /// <summary>
        /// The static offsets are shared by all positions and applied only in the X, reagent and
        /// hatch property accessors, never to the stored fields.
        /// </summary>
        internal static int OffsetX = 0; // to simplify home -> for testing only
        internal static int OffsetRea = 0; // to simplify home -> for testing only
        internal static int OffsetHatch = 0; // to simplify home -> for testing only
        private uint _xPosition;
        private uint _zPosition;
        internal bool ZPositionActive;
        /// <summary>
        /// Compared with the raw reagent position in HatchMustBeOpen, where no offset is applied.
        /// </summary>
        internal static uint REAGENT_HATCH_TRIGGER_POSITION;
        private uint _reaPosition;
        internal bool ReaPositionActive;
        private uint _hatchPosition;
        internal bool HatchPositionActive;
        internal XYZPosition()
        {
            _readOnly = false;
        }

        internal XYZPosition(bool readOnly, uint posX, bool useRea, uint posRea, bool useHatch, uint posHatch, bool useZ, uint posZ)
        {
            _readOnly = readOnly;
            _xPosition = posX;
            ReaPositionActive = useRea;
            _reaPosition = posRea;
            HatchPositionActive = useHatch;
            _hatchPosition = posHatch;
            ZPositionActive = useZ;
            _zPosition = posZ;
        }

        /// <summary>
        /// Name, database and numbering fields are not copied. The read-only flag comes from the
        /// argument, not from the source.
        /// </summary>
        internal XYZPosition(bool readOnly, XYZPosition copyFrom)
        {

            _xPosition = copyFrom._xPosition;
            ReaPositionActive = copyFrom.ReaPositionActive;
            _reaPosition = copyFrom._reaPosition;
            HatchPositionActive = copyFrom.HatchPositionActive;
            _hatchPosition = copyFrom._hatchPosition;
            ZPositionActive = copyFrom.ZPositionActive;
            _zPosition = copyFrom._zPosition;
            _readOnly = readOnly;
        }

        /// <summary>
        /// A one-way latch: setting true marks the position read-only, and setting false throws
        /// even when the position is already writable.
        /// </summary>
        internal bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                if (value)
                {
                    _readOnly = value;
                }
                else
                {
                    throw new ApplicationException(
                        "It is not possible to unset read-only");
                }
            }
        }

        /// <summary>
        /// With a raw value of 1000 and an OffsetX of 20, a read returns 1020 and writing 1020
        /// stores 1000. This setter does not consult the read-only flag; SetXPosition does.
        /// </summary>
        internal uint XPosition
        {
            get { return (uint)(_xPosition + OffsetX); }
            set { _xPosition = (uint)(value - OffsetX); }
        }
        /// <summary>
        /// Stores the value raw, with no offset.
        /// </summary>
        internal void SetXPosition(uint newPosition)
        {

            if (_readOnly)
            {
                throw new System.InvalidOperationException("Read only");
            }
            _xPosition = newPosition;
        }

        /// <summary>
        /// Reading throws while the Z axis is inactive. Writing checks the read-only flag but does
        /// not activate the axis. No offset applies to Z.
        /// </summary>
        internal uint ZPosition
        {
            get
            {
                if (!ZPositionActive)
                {
                    throw new ApplicationException("Z position unused");
                }
                return _zPosition;
            }
            set
            {
                if (_readOnly)
                {
                    throw new System.InvalidOperationException("Read only");
                }
                _zPosition = value;
            }
        }
        internal void SetZPosition(uint newPosition)
        {

            if (_readOnly)
            {
                throw new System.InvalidOperationException("Read only");
            }
            _zPosition = newPosition;
        }
        /// <summary>
        /// Compares the raw reagent position with the trigger, and an inactive reagent axis gives
        /// false. Example: with trigger 500 and raw 300, the result is true when increasing
        /// outwards and false otherwise. A position equal to the trigger gives false in both
        /// directions.
        /// </summary>
        internal bool HatchMustBeOpen(bool increasingOutwards)
        {
            if (increasingOutwards)
            {
                return ReaPositionActive && _reaPosition < REAGENT_HATCH_TRIGGER_POSITION;
            }
            else
            {
                return ReaPositionActive && _reaPosition > REAGENT_HATCH_TRIGGER_POSITION;
            }
        }
        internal uint ReaPosition
        {
            get
            {
                if (!ReaPositionActive)
                {
                    throw new ApplicationException("Reagent position unused");
                }

                if (_reaPosition == uint.MaxValue)
                {
                    //Special case for "outside of reach"
                    //where an overflow should not occur
                    return uint.MaxValue;
                }
                else
                {
                    //Normal case:
                    return (uint)(_reaPosition + OffsetRea);
                }
            }
            // Ignores the read-only flag and leaves ReaPositionActive unchanged, unlike
            // SetReaPosition.
            set { _reaPosition = (uint)(value - OffsetRea); }
        }

        /// <summary>
        /// Activating the axis here means later ReaPosition reads no longer throw.
        /// </summary>
        internal void SetReaPosition(uint newPosition)
        {
            if (_readOnly)
            {
                throw new System.InvalidOperationException("Read only");
            }
            _reaPosition = newPosition;
            ReaPositionActive = true;
        }
        /// <summary>
        /// Writes the raw value even on a read-only position and leaves the active flag as it was.
        /// </summary>
        internal void SetReaPosition_CAUTION_USE_ONLY_IN_SERVICE_MODE(uint newPosition)
        {
            _reaPosition = newPosition;
        }
        internal void SetHatchPosition_CAUTION_USE_ONLY_IN_SERVICE_MODE(uint newPosition)
        {
            _hatchPosition = newPosition;
        }
        /// <summary>
        /// Same inactive check and uint.MaxValue pass-through as ReaPosition, but using
        /// OffsetHatch.
        /// </summary>
        internal uint HatchPosition
        {
            get
            {
                if (!HatchPositionActive)
                {
                    throw new System.ApplicationException("Hatch position unused");

                }
                if (_hatchPosition == uint.MaxValue)
                {
                    //Special case for "Outside reagent reach"
                    //where an overflow should not occur
                    return uint.MaxValue;
                }
                else
                {
                    return (uint)(_hatchPosition + OffsetHatch);
                }
            }
            set { _hatchPosition = (uint)(value - OffsetHatch); }
        }
        internal void SetHatchPosition(uint newPosition)
        {
            if (_readOnly)
            {
                throw new System.InvalidOperationException("Read only");
            }
            _hatchPosition = newPosition;
            HatchPositionActive = true;
        }

        /// <summary>
        /// Copies the read-only flag and Name along with every axis value and flag, so an assigned
        /// destination can become read-only. Database and numbering fields keep their old values.
        /// Overrides call base and then add their own fields.
        /// </summary>
        protected virtual void AssignTo(XYZPosition dest)
        {
            dest.Name = this.Name;
            dest._readOnly = this._readOnly;
            dest._xPosition = this._xPosition;
            dest.ZPositionActive = this.ZPositionActive;
            dest._zPosition = this._zPosition;
            dest._reaPosition = this._reaPosition;
            dest.ReaPositionActive = this.ReaPositionActive;
            dest._hatchPosition = this._hatchPosition;
            dest.HatchPositionActive = this.HatchPositionActive;
        }

        /// <summary>
        /// Calls the source's AssignTo, so the source's runtime type decides which extra fields are
        /// copied into this object.
        /// </summary>
        public void Assign(XYZPosition source)
        {
            source.AssignTo(this);
        }

        /// <summary>
        /// MemberwiseClone keeps the runtime subclass and copies every field, including those
        /// AssignTo skips, and then the read-only flag is set as requested.
        /// </summary>
        internal XYZPosition ShallowClone(bool setReadOnly)
        {
            XYZPosition retVal = (XYZPosition)MemberwiseClone();
            retVal._readOnly = setReadOnly;
            return retVal;
        }

        /// <summary>
        /// Reads go through the properties. The X, reagent and hatch results therefore include
        /// offsets, and Z, reagent or hatch reads throw while that axis is inactive. An unknown
        /// direction throws ArgumentOutOfRangeException.
        /// </summary>
        internal uint GetOneDimensionPosition(MovementDirection direction)
        {
            switch (direction)
            {
                case MovementDirection.DirectionX:
                    return this.XPosition;
                case MovementDirection.DirectionZ:
                    return this.ZPosition;
                case MovementDirection.DirectionReaMotor:
                    return this.ReaPosition;
                case MovementDirection.DirectionHatchMotor:
                    return this.HatchPosition;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Uses the offset-subtracting setters. An unknown direction is silently ignored.
        /// </summary>
        internal void SetOneDimensionPosition(MovementDirection direction, uint newValue)
        {
            switch (direction)
            {
                case MovementDirection.DirectionX:
                    this.XPosition = newValue;
                    break;
                case MovementDirection.DirectionZ:
                    this.ZPosition = newValue;
                    break;
                case MovementDirection.DirectionReaMotor:
                    this.ReaPosition = newValue;
                    break;
                case MovementDirection.DirectionHatchMotor:
                    this.HatchPosition = newValue;
                    break;
                default:
                    break;

            }
        }
        /// <summary>
        /// Passes the source's raw fields to this position's setters. Reagent and hatch become
        /// active even if they are inactive in the source. On a read-only target, SetXPosition
        /// throws first, so nothing changes.
        /// </summary>
        internal void SetPositionXZReaHatch(XYZPosition newXYZPosition)
        {
            this.SetXPosition(newXYZPosition._xPosition);
            this.ZPosition = newXYZPosition._zPosition;
            this.SetReaPosition(newXYZPosition._reaPosition);
            this.SetHatchPosition(newXYZPosition._hatchPosition);
        }
        /// <summary>
        /// Requires identical active flags first, then compares each active axis through its
        /// property, then X. Offsets are added on both sides. The flag tests in the final return
        /// repeat the opening check.
        /// </summary>
        internal virtual bool DoEquals(XYZPosition anotherPosition)
        {
            if (ZPositionActive == anotherPosition.ZPositionActive
            && ReaPositionActive == anotherPosition.ReaPositionActive
            && HatchPositionActive == anotherPosition.HatchPositionActive)
            {
                if (ZPositionActive)
                {
                    if (ZPosition != anotherPosition.ZPosition) return false;
                }
                if (ReaPositionActive)
                {
                    if (ReaPosition != anotherPosition.ReaPosition) return false;
                }
                if (HatchPositionActive)
                {
                    if (HatchPosition != anotherPosition.HatchPosition) return false;
                }
                return XPosition == anotherPosition.XPosition
                        && ZPositionActive == anotherPosition.ZPositionActive
                        && ReaPositionActive == anotherPosition.ReaPositionActive
                        && HatchPositionActive == anotherPosition.HatchPositionActive;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Null or a different runtime type gives false, which also keeps the cast in
        /// SensorPosition.DoEquals valid. This is an overload, not an override of object.Equals.
        /// </summary>
        internal bool Equals(XYZPosition anotherPosition)
        {
            return anotherPosition != null
            && GetType().Equals(anotherPosition.GetType())
            && DoEquals(anotherPosition);
        }
        #region IPosition Members

        /// <summary>
        /// Returns this same object, not a copy; AbstractVialSample instead hands out a read-only
        /// clone.
        /// </summary>
        public XYZPosition GetPosition()
        {
            return this;
        }
        #endregion

        internal static List<XYZPosition> AllKnownPoints_CAUTION_USE_ONLY_IN_SERVICE_MODE = new List<XYZPosition>();
    }
}
