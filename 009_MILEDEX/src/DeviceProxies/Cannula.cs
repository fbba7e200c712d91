/*
 * Drives the needle carriage (the X and Z motors) and the two holder motors (Rea and hatch)
 * through one shared instance that builds motor commands and runs them on the MachineController.
 * It tracks three pieces of state. currentXYZPosition holds the last read or commanded step count
 * for each axis. performedXYZPosition is a copy of the last target that was fully reached, and it
 * is null after any homing or failure. currentStepsAfterCannulaSensor holds the Z offset below the
 * cannula sensor. GotoPosition orders the moves: it checks X against its encoder, lifts Z before
 * moving the holders or X, moves the hatch and Rea in a collision-safe order, and finishes with an
 * absolute or sensor-relative Z move. A thread-pool loop started by ReaServo keeps the Rea motor
 * on its encoder reading.
 */
using System;
using System.Text;


using MILEDEX.CannulaStop;


using MILEDEX.Commands;

using MILEDEX.CoreLibrary;

using MILEDEX.IscusErrors;

using MILEDEX.Common;

using MILEDEX.AdapterLibrary;

using MILEDEX.RunInformation;

namespace MILEDEX.DeviceProxies
{
  /// <summary>
  /// Represents the needle mounted on X and Z
  /// </summary>
  class Cannula : DeviceProxy
  {
    /// <summary>
    /// Sentinel for an unknown sensor-relative Z offset; DoGotoSensor treats any negative value as
    /// unknown and re-finds the sensor.
    /// </summary>
    const int STEPS_AFTER_CANNULA_SENSOR_UNKNOWN = -1;

    /// <summary>
    /// Largest allowed gap, in microsteps, between a motor's reported position and its encoder
    /// count times ENCODER_TO_uSteps before the motor is taken to have been moved by an outside
    /// force.
    /// </summary>
    const double MAX_DEVIATION_FOR_ENCODER = 512;

    /// <summary>
    /// Tolerance in steps for the in-position checks, and for deciding whether X is near the wash
    /// bin or has changed enough to need a move.
    /// </summary>
    const int STEPS_DIFF_LIMIT = 25;

    /// <summary>
    /// Encoder counts to microsteps; for example, 10 encoder counts equal 384 microsteps.
    /// </summary>
    const double ENCODER_TO_uSteps = 38.4;

    /// <summary>
    /// Rea servo dead band in microsteps: 256 / 38.4 is about 6.67, so a drift of 6 encoder counts
    /// (230.4) is tolerated and a drift of 7 (268.8) is corrected.
    /// </summary>
    const double SERVO_LIMIT_uSteps = 256;

#region Singleton
    private static Cannula uniqueInstance;


    /// <summary>
    /// Creates the instance on first call, with the hatch, Rea and Z flags of the tracked position
    /// set active; later calls return the same object.
    /// </summary>
    internal static Cannula GetUniqueInstance()
    {
      if (uniqueInstance == null)
      {
        uniqueInstance = new Cannula();
        uniqueInstance.currentXYZPosition = new XYZPosition();
        uniqueInstance.currentXYZPosition.HatchPositionActive = true;
        uniqueInstance.currentXYZPosition.ReaPositionActive = true;
        uniqueInstance.currentXYZPosition.ZPositionActive = true;
      }
      return uniqueInstance;
    }
#endregion

#region Member variables

    /// <summary>
    /// Last known step count per axis, written after successful moves and motor position reads.
    /// </summary>
    private XYZPosition currentXYZPosition;
    /// <summary>
    /// Copy of the last target reached through GotoPosition or DoGotoSensor; homing and failures
    /// set it to null so the next GotoPosition cannot match it.
    /// </summary>
    private XYZPosition performedXYZPosition;

    /// <summary>
    /// Z distance below the cannula sensor after the last sensor-relative move; any other Z
    /// movement resets it to the unknown sentinel.
    /// </summary>
    private int currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN;

    private MachineController theMachineController = MachineController.GetUniqueInstance();

    //distance between cannula sensor and Z 0 (reservoir empty)
    internal uint ZTriggerEmptyPos = 1049000;

    /// <summary>
    /// Targets for GotoPosition; the wash bin X coordinate also decides whether Z must be lifted
    /// before holder moves and whether an aborted safe-haven call goes to air.
    /// </summary>
    internal WashBinLocation theWashBinLocation;

    internal AboveWashBinLocation theAboveWashBinLocation;

    internal LockPosition theShutdownLockPosition;

    internal NormalPosition theNormalPosition;

    /// <summary>
    /// Speed and ramp pairs are never assigned in this class; each axis's pair is copied into every
    /// move or home command for that axis.
    /// </summary>
    internal uint SpeedX;

    internal uint RampX;

    internal uint SpeedRea;

    internal uint RampRea;

    internal uint SpeedHatch;

    internal uint RampHatch;

    internal uint SpeedZ;

    internal uint RampZ;

#endregion

    private Cannula()
    {
    }

    /// <summary>
    /// Marks the Rea coordinate of the last performed target with UInt32.MaxValue and sets the
    /// tracked current Rea coordinate to 0.
    /// </summary>
    internal void SetReaPositionUnknown()
    {
      if (performedXYZPosition != null)
      {
        performedXYZPosition.SetReaPosition(UInt32.MaxValue);
      }
      currentXYZPosition.SetOneDimensionPosition(MovementDirection.DirectionReaMotor, 0);
    }

    /// <summary>
    /// Reads one motor's position and stores it; returns false only when a successful read shows
    /// more than MAX_DEVIATION_FOR_ENCODER between position and encoder. A failed read returns true
    /// and leaves the stored value unchanged.
    /// </summary>
    private bool UpdateCurrentPosition(MovementDirection direction)
    {
      HardwareCommandResult result = HardwareCommandResult.All_OK;
      GetMotorPositionCommand theCommand = new GetMotorPositionCommand();

      switch (direction)
      {
        case MovementDirection.DirectionX:
          theCommand.motor = Motors.DirectionXMotor;
          break;
        case MovementDirection.DirectionZ:
          theCommand.motor = Motors.DirectionZMotor;
          break;
        case MovementDirection.DirectionReaMotor:
          theCommand.motor = Motors.ReagentHolderMotor;
          break;
        case MovementDirection.DirectionHatchMotor:
          theCommand.motor = Motors.VialHolderMotor;
          break;
        default:
          throw new Exception("Error in call. Code kanm8913");
      }

      theMachineController.RunCommand(theCommand, 1, ref result);
      if (theCommand.success)
      {
        currentXYZPosition.SetOneDimensionPosition(direction, theCommand.Position);
        //check whether motor can seriously be rotated nearly encoder clicks
        double stepDif = theCommand.Encoder * ENCODER_TO_uSteps;
        // Example: Position 40000 with Encoder 1030 gives 39552, a gap of 448, which passes;
        // Encoder 1028 gives 39475.2, a gap of 524.8, which returns false.
        if (Math.Abs(stepDif - theCommand.Position) > MAX_DEVIATION_FOR_ENCODER)
          return false;
      }
      return true;
    }

    /// <summary>
    /// Drives one axis to its home sensor, then re-reads and encoder-checks that axis, throwing if
    /// the cannula did not end up or the motor appears moved.
    /// </summary>
    private HardwareCommandResult GoHome(MovementDirection direction)
    {
      int resultCode = 0;

      HardwareCommandResult result = HardwareCommandResult.All_OK;

      if (direction == MovementDirection.DirectionZ)
      {
        // Homing Z leaves the sensor-relative offset meaningless until the next DoGotoSensor.
        currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN;
      }

      // Any homing invalidates the last performed target, so a following GotoPosition to the same
      // target will move again.
      performedXYZPosition = null;

      GoToHomeCannulaCommand theCommand = new GoToHomeCannulaCommand();
      theCommand.direction = direction;
      switch (direction)
      {
        case MovementDirection.DirectionX:
          theCommand.Speed = this.SpeedX;
          theCommand.Ramp = this.RampX;
          break;
        case MovementDirection.DirectionZ:
          theCommand.Speed = this.SpeedZ;
          theCommand.Ramp = this.RampZ;
          break;
        case MovementDirection.DirectionReaMotor:
          theCommand.Speed = this.SpeedRea;
          theCommand.Ramp = this.RampRea;
          break;
        case MovementDirection.DirectionHatchMotor:
          theCommand.Speed = this.SpeedHatch;
          theCommand.Ramp = this.RampHatch;
          break;
        default:
          break;
      }
      theMachineController.RunCommand(theCommand, 1, ref result);

      // After Z homing, the top sensor must be active and the cannula sensor inactive; otherwise
      // the method throws before the position is re-read.
      if (direction == MovementDirection.DirectionZ)
      {
        if (!CannulaIsUp())
        {
          throw new ApplicationException("Z_AXIS_HOME_SENSOR_NOT_ACTIVATED");
        }
      }
      resultCode |= (int)result;

      // The re-read also refreshes currentXYZPosition for this axis, which DoGotoPosition uses
      // when it retries after homing.
      if (!UpdateCurrentPosition(direction))
      {
        throw new ApplicationException("Motor seems to be moved");
      }

      return (HardwareCommandResult)resultCode;
    }

    /// <summary>
    /// Compares with the last performed target, so the result is about completed GotoPosition
    /// calls, not about live motor readings.
    /// </summary>
    internal bool IsInPosition(XYZPosition aPosition)
    {
      return aPosition.Equals(performedXYZPosition);
    }

    internal bool HatchInPosition(uint aPos)
    {
      // The uint difference is cast to int to get a signed value: 100 - 110 wraps to 4294967286,
      // which casts to -10, and Math.Abs gives 10, below 25, so the hatch counts as in position.
      return Math.Abs((int)(currentXYZPosition.HatchPosition - aPos)) < STEPS_DIFF_LIMIT;
    }
    
    internal bool ReaInPosition(uint aPos)
    {
      double diff = Math.Abs((int)(currentXYZPosition.ReaPosition - aPos));
      return diff < STEPS_DIFF_LIMIT;
    }

    private bool CannulaSensorIsActive()
    {
      return Machine.GetUniqueInstance().GetSensor(Parameters.CANNULA_SENSOR_PATTERN);
    }

    /// <summary>
    /// Up means the Z top sensor is active while the cannula sensor is not; GoHome and GotoPosition
    /// use this as the precondition for moving holders or X.
    /// </summary>
    private bool CannulaIsUp()
    {
      return Machine.GetUniqueInstance().GetSensor(Parameters.Z_TOP_POSITION_PATTERN) && !CannulaSensorIsActive();
    }

    internal HardwareCommandResult ReadZPosition(out uint position)
    {
      GetMotorPositionCommand theCommand = new GetMotorPositionCommand();
      theCommand.motor = Motors.DirectionZMotor;
      HardwareCommandResult result = HardwareCommandResult.All_OK;
      theMachineController.RunCommand(theCommand, 1, ref result);
      position = theCommand.Position;
      return result;
    }

    private HardwareCommandResult ReadXPosition(out uint position)
    {
      GetMotorPositionCommand theCommand = new GetMotorPositionCommand();
      theCommand.motor = Motors.DirectionXMotor;
      HardwareCommandResult result = HardwareCommandResult.All_OK;
      theMachineController.RunCommand(theCommand, 1, ref result);
      position = theCommand.Position;
      return result;
    }

    /// <summary>
    /// Places Z at StepsAfterSensor below the cannula sensor, with up to two tries. When the sensor
    /// is already active and the offset is known, it moves only the difference. Otherwise it drives
    /// down to the sensor and then moves the full StepsAfterSensor.
    /// </summary>
    private HardwareCommandResult DoGotoSensor(SensorPosition theNewPosition)
    {
      int resultCode = 0;

      // two attempts to start with the cannula sensor
      for (int tries = 0; tries <= 1; tries++)
      {
        Int32 desiredZ = (Int32)theNewPosition.StepsAfterSensor;

        // An active sensor with an unknown offset gives no usable reference, so Z is homed first
        // to clear the sensor.
        if (CannulaSensorIsActive() && (currentStepsAfterCannulaSensor < 0))
        {
          resultCode |= (int)GotoAirPosition();
        }

        // The sensor is still active after homing only if the offset is known; when it is still
        // unknown, the method throws.
        if (CannulaSensorIsActive())
        {
          if (currentStepsAfterCannulaSensor < 0)
          {
            throw new ApplicationException("Failed to go home!");
          }
          // Example: a target of 500 steps after the sensor with a current offset of 200 gives a
          // relative move of 300; a target of 150 gives -50.
          desiredZ = (Int32)theNewPosition.StepsAfterSensor - currentStepsAfterCannulaSensor;
        }
        else
        {
          // The sensor search is run with the second RunCommand argument set to 0, and a failure
          // is caught here to allow one retry.
          MoveCannulaToCannulaSensorCommand theCommand0 = new MoveCannulaToCannulaSensorCommand();
          theCommand0.Speed = this.SpeedZ;
          theCommand0.Ramp = this.RampZ;
          HardwareCommandResult result0 = HardwareCommandResult.All_OK;
          try
          {
            MachineController.GetUniqueInstance().RunCommand(theCommand0, 0, ref result0);
          }
          catch (Exception exc)
          {
            currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN;
            if (tries == 1)
            {
              throw exc;
            }
            else
            {
              // The first failed sensor search sets the collected result to 1 and restarts the
              // loop; the second failure rethrows.
              resultCode = 1; //warn
              continue;
            }
          }
          resultCode |= (int)result0;
        }

        uint zPos;
        resultCode |= (int)this.ReadZPosition(out zPos);
        currentXYZPosition.ZPosition = zPos;

        MoveCannulaRelativeCommand theCommand = new MoveCannulaRelativeCommand();
        theCommand.Distance = desiredZ;
        theCommand.direction = MovementDirection.DirectionZ;
        theCommand.Speed = this.SpeedZ;
        theCommand.Ramp = this.RampZ;
        try
        {
          HardwareCommandResult result1 = HardwareCommandResult.All_OK;
          MachineController.GetUniqueInstance().RunCommand(theCommand, 0, ref result1);
          resultCode |= (int)result1;
          // The offset is recorded only after the relative move succeeds, so a failure leaves it
          // at whatever the earlier steps set.
          currentStepsAfterCannulaSensor = (Int32)theNewPosition.StepsAfterSensor;
        }
        catch (Exception exc)
        {
          // if we get here the sensor hit trial failed the first time
          if (tries == 1)
          {
            throw exc;
          }

          // A failed relative move homes Z, which makes the offset unknown, so the next try
          // searches the sensor again from the top.
          this.GoHome(MovementDirection.DirectionZ);
          resultCode |= 1; //warn
          continue;
        }
        // sensor searching succeeded, don't do it again
        break;

      }
      // performedXYZPosition is set on the success path; GotoPosition overwrites it with its own
      // copy afterwards.
      performedXYZPosition = theNewPosition.ShallowClone(false);
      uint zz;
      resultCode |= (int)this.ReadZPosition(out zz);
      currentXYZPosition.ZPosition = zz;
      return (HardwareCommandResult)resultCode;
    }

    private HardwareCommandResult DoGotoPosition(MovementDirection direction, uint newPosition)
    {
      return DoGotoPosition(direction, newPosition, false);
    }

    /// <summary>
    /// Moves one axis to an absolute step position by sending the signed difference from the
    /// tracked position. After a failure it reports rack errors for holder motors, homes the axis
    /// and tries once more from the re-read position.
    /// </summary>
    private HardwareCommandResult DoGotoPosition(MovementDirection direction, uint newPosition, bool setHatchIdle)
    {
      HardwareCommandResult result = HardwareCommandResult.All_OK;

      // two attempts if a rack is around 
      for (int tries = 0; tries <= 1; tries++)
      {
        // make coordinate even
        if ((newPosition - currentXYZPosition.GetOneDimensionPosition(direction)) % 2 != 0)
        {
          // Example: from 1000 to 1235 the difference 235 is odd, so the target becomes 1234 and
          // the move is 234 steps.
          newPosition--;
        }

        MoveCannulaRelativeCommand theCommand = new MoveCannulaRelativeCommand();
        theCommand.SetHatchIdle = setHatchIdle;
        theCommand.Distance = (int)newPosition - (int)currentXYZPosition.GetOneDimensionPosition(direction);
        // A zero distance returns before the Z case below runs, so the sensor-relative Z offset
        // stays valid when Z does not move.
        if (theCommand.Distance == 0)
        {
          return result;
        }
        theCommand.direction = direction;
        switch (direction)
        {
          case MovementDirection.DirectionX:
            theCommand.Speed = this.SpeedX;
            theCommand.Ramp = this.RampX;
            break;
          case MovementDirection.DirectionZ:
            // A direct Z move makes the sensor-relative offset invalid.
            currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN; // must be unknown
            theCommand.Speed = this.SpeedZ;
            theCommand.Ramp = this.RampZ;
            break;
          case MovementDirection.DirectionReaMotor:
            theCommand.Speed = this.SpeedRea;
            theCommand.Ramp = this.RampRea;
            break;
          case MovementDirection.DirectionHatchMotor:
            theCommand.Speed = this.SpeedHatch;
            theCommand.Ramp = this.RampHatch;
            break;
          default:
            break;
        }
        try
        {
          theMachineController.RunCommand(theCommand, 0, ref result);
          // The tracked position takes the target only when RunCommand returns without throwing.
          currentXYZPosition.SetOneDimensionPosition(theCommand.direction, newPosition);
        }
        catch (Exception exc)
        {
          // in case of a rack error we handle it ourselfs
          switch (theCommand.direction)
          {
            case MovementDirection.DirectionReaMotor:
            case MovementDirection.DirectionHatchMotor:
              uint rackHld;
              if (theCommand.direction == MovementDirection.DirectionReaMotor)
              {
                rackHld = 1;
              }
              else
              {
                rackHld = 2;
              }


              // An inward holder move that fails with any error code other than 1001 is reported
              // as an insert error (the bar variant for codes 7 and 9) and rethrown at once with
              // no retry. Other holder failures are reported as move errors and go on to the
              // retry.
              if ((theCommand.MovingInwards()) && (theCommand.errorcode != 1001))
              {
                RackMoveError rackError;
                if ((theCommand.errorcode == 7) ||
                    (theCommand.errorcode == 9))
                {
                  rackError = new RackInsertBarError();
                }
                else
                {
                  rackError = new RackInsertError();
                }

                rackError.RackHolderCode = rackHld;
                Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(rackError, this, 0);
                throw exc;
              }
              else
              {
                RackMoveError rackError = new RackMoveError();
                rackError.RackHolderCode = rackHld;
                Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(rackError, this, 0);
              }
              break;
            default:
              break;
          }

          // we failed on our second try; give back the exception
          if (tries == 1)
          {
            throw exc;
          }

          // drive to the trigger position of the cannula sensor to find another crossing later on
          result = HardwareCommandResult.recovered_but_OK;
          // Homing re-reads and encoder-checks this axis, so the second try computes its distance
          // from the position that homing produced.
          this.GoHome(direction);
          continue;
        }

        // we got here, the others it would have thrown an exception
        break;
      }
      return result;
    }

    internal HardwareCommandResult GotoPosition(IPosition newPosition)
    {
      //forward to GotoPosition(,false) without setting Hatch idle after move
      return GotoPosition(newPosition, false);
    }

    /// <summary>
    /// Moves all active axes of the target in a safe order and records the target as performed.
    /// setHatchIdle only reaches the hatch move that follows the Rea move.
    /// </summary>
    internal HardwareCommandResult GotoPosition(IPosition newPosition, bool setHatchIdle)
    {
      int resultCode = 0;

      //update ui
      SendSimpleStatusRI(SimpleStatusRI.StatusString.STR_MoveCannula);

      XYZPosition position = newPosition.GetPosition();

      // same position as the last controlled command? do nothing
      if (position.Equals(performedXYZPosition))
      {
        // The target is compared with the last performed target; homing and failures set that
        // target to null.
        return HardwareCommandResult.All_OK;
      }

      try
      {
        // An air target homes Z only; X, Rea and hatch keep their positions, and the call returns
        // before the X encoder check.
        if (position is AirPosition)
        {
          resultCode |= (int)GotoAirPosition();
          performedXYZPosition = position.ShallowClone(false);
          return (HardwareCommandResult)resultCode;
        }

        // update x position
        if (!UpdateCurrentPosition(MovementDirection.DirectionX))
        {
          // An X mismatch with its encoder leads to lifting Z and homing X; a mismatch on the
          // following check throws.
          GoHome(MovementDirection.DirectionZ);
          GoHome(MovementDirection.DirectionX);

          if (!UpdateCurrentPosition(MovementDirection.DirectionX))
          {
            throw new ApplicationException("X Motor probably moved");
          }
        }

        // UInt32.MaxValue means Rea was not moved in this call; otherwise this holds the Rea
        // encoder count read right after the Rea move, for the drift check after X moves.
        uint rdRet = UInt32.MaxValue;
        uint reaPos;

        if (((position.HatchPositionActive) && (position.HatchPosition != currentXYZPosition.HatchPosition))
             ||
            ((position.ReaPositionActive) && (position.ReaPosition != currentXYZPosition.ReaPosition))
           )
        {
          // hatch or rea movements will be done: make new Z position for cannula
          if (Math.Abs((int)(currentXYZPosition.XPosition - theWashBinLocation.XPosition)) > STEPS_DIFF_LIMIT)
          {
            // the cannula is away from its wash position
            // need to move cannula up first, but only if it is down
            while (CannulaIsUp() == false)
            {
              // GoHome throws when the cannula is still not up after homing Z, so a failed lift
              // ends in an exception.
              resultCode |= (int)GoHome(MovementDirection.DirectionZ);
            }
          }

          // check whether rea and hatch have moved
          if (position.ReaPositionActive)
          {
            if (!UpdateCurrentPosition(MovementDirection.DirectionReaMotor))
            {
              //if rack error is not active (since this is no move error)
              if (!Machine.GetUniqueInstance().GetSensor(Parameters.RACK_NOT_OK_PATTERN))
              {
                // it may happen, that even the rea hasn't been moved
                // e.g. You can open the cover while ISCUS is in Goto Sample and there
                // is an error pending. Then the cover opened prior to any error, no Rea
                // move took place and this would be an exception. Therefore:
                try
                {
                  //drive rea sensor
                  GoHome(MovementDirection.DirectionReaMotor);
                }
                catch //sensor not hit --> fail
                {
                }
                // The rack-not-OK sensor is read again because homing may change it; the method
                // throws only if it is still inactive and Rea still disagrees with its encoder.
                if (!Machine.GetUniqueInstance().GetSensor(Parameters.RACK_NOT_OK_PATTERN) && !UpdateCurrentPosition(MovementDirection.DirectionReaMotor))
                {
                  throw new ApplicationException("Rea Motor probably moved");
                }
              }
            }
          }

          if (position.HatchPositionActive)
          {
            if (!UpdateCurrentPosition(MovementDirection.DirectionHatchMotor))
            {
              GoHome(MovementDirection.DirectionHatchMotor);
              if (!UpdateCurrentPosition(MovementDirection.DirectionHatchMotor))
              {
                throw new ApplicationException("Hatch Motor probably moved");
              }
            }
          }

          // take care of collision prevention between rea and hatch
          if (position.ReaPositionActive && position.HatchMustBeOpen(false))
          {
            // When the target needs the hatch open, the hatch moves before Rea; otherwise Rea
            // moves first and the hatch follows.
            if (position.HatchPositionActive)
            {
              resultCode |= (int)DoGotoPosition(MovementDirection.DirectionHatchMotor, position.HatchPosition);
            }
            if (position.ReaPositionActive)
            {
              resultCode |= (int)DoGotoPosition(MovementDirection.DirectionReaMotor, position.ReaPosition);
              rdRet = GetReaEncoderPos(out reaPos);
            }

          }
          else
          {
            if (position.ReaPositionActive)
            {
              resultCode |= (int)DoGotoPosition(MovementDirection.DirectionReaMotor, position.ReaPosition);
              rdRet = GetReaEncoderPos(out reaPos);
            }
            if (position.HatchPositionActive)
            {
              resultCode |= (int)DoGotoPosition(MovementDirection.DirectionHatchMotor, position.HatchPosition, setHatchIdle);
            }
          }
        } // if (((position.HatchPositionActive) && (position.HatchPosition != currentXYZPosition.HatchPosition))) || 
        //   ((position.ReaPositionActive)   && (position.ReaPosition != currentXYZPosition.ReaPosition)) )

        if (((performedXYZPosition == null) && (Math.Abs((int)(position.XPosition - currentXYZPosition.XPosition)) >= STEPS_DIFF_LIMIT))
              ||
             ((performedXYZPosition != null) && (position.XPosition != performedXYZPosition.XPosition))
           )
        {
          // we need to move cannulaX, make sure that we have to move Z only below the cannula sensor
          while (CannulaIsUp() == false)
          {
            resultCode |= (int)GoHome(MovementDirection.DirectionZ);
          }

          // X is moved when there is no performed target and X differs by at least 25 steps, or
          // when there is a performed target whose X differs at all; Z is lifted first in both
          // cases.
          resultCode |= (int)DoGotoPosition(MovementDirection.DirectionX, position.XPosition);
        }
        if (rdRet != UInt32.MaxValue)
        {
          uint pos;
          uint readReaEQP = GetReaEncoderPos(out pos);
          //check wheter Rea has been moved by other motors influences
          double dif = ENCODER_TO_uSteps * ((Int32)rdRet - (Int32)readReaEQP);
          // Example: rdRet 1000 and a new reading of 993 give 7 × 38.4 = 268.8, which is above
          // 256, so the method throws; a reading of 994 gives 230.4 and passes.
          if (Math.Abs(dif) > SERVO_LIMIT_uSteps)
            throw new ApplicationException("Rea was moved");
        }

        // A sensor target places Z relative to the cannula sensor; any other target moves Z to an
        // absolute position only if its Z flag is active.
        if (position is SensorPosition)
        {
          resultCode |= (int)DoGotoSensor((SensorPosition)position);
        }
        else
        {
          if (position.ZPositionActive)
          {
            resultCode |= (int)DoGotoPosition(MovementDirection.DirectionZ, position.ZPosition);
          }
        }

      } // try
      catch (Exception e)
      {
        // A partial move leaves the axes in an unknown mix, so the performed target is cleared
        // before rethrowing.
        performedXYZPosition = null;
        throw e;
      } //catch

      // Stored as a copy of the target.
      performedXYZPosition = position.ShallowClone(false);

      return (HardwareCommandResult)resultCode;
    }


    internal HardwareCommandResult GotoAirPosition()
    {
      // Air means Z homed to the top sensor; the call throws if the cannula is not up afterwards.
      return GoHome(MovementDirection.DirectionZ);
    }


    internal HardwareCommandResult GotoNormalPosition()
    {
      // The normal position is the only caller here that asks for the hatch to be set idle after
      // its move.
      return GotoPosition(theNormalPosition, true); 
    }

    internal HardwareCommandResult GotoWashbinPosition(bool above)
    {
      if (above)
      {
        return this.GotoPosition(theAboveWashBinLocation);
      }
      else
      {
        return this.GotoPosition(theWashBinLocation);
      }
    }

    internal void GoToSafeHaven(bool aborted)
    {
      // The Rea servo is switched off before any move so its loop stops sending corrections.
      this.ReaServo(false);
      LogMaster.AddToLog(262144, "Cannula - Go to Safe Haven");
      if (aborted)
      {
        // if we are already Washed
        if (!(Math.Abs((int)(currentXYZPosition.XPosition - theWashBinLocation.XPosition)) <= STEPS_DIFF_LIMIT))
        {
          // move to air
          GotoAirPosition();
        }
      }
      else
      {
        // Reset the Cannula: go all home
        Reset();
        // After the full reset, the cannula goes through the normal position and then down into
        // the wash bin; an aborted run only lifts Z, and only when X is more than 25 steps from
        // the wash bin.
        GotoNormalPosition();
        GotoWashbinPosition(false);
      }
    }

    /// <summary>
    /// Moves the axis by +amplitude and then by -amplitude, for a net displacement of zero. Errors
    /// are swallowed and the tracked position is not updated.
    /// </summary>
    void Shake(MovementDirection direction, int amplitude)
    {
      HardwareCommandResult result = HardwareCommandResult.All_OK;

      for (int sign = 1; sign >= -1; sign -= 2)
      {
        MoveCannulaRelativeCommand theCommand = new MoveCannulaRelativeCommand();
        theCommand.Distance = sign * amplitude;
        theCommand.direction = direction;
        switch (direction)
        {
          case MovementDirection.DirectionX:
            theCommand.Speed = this.SpeedX;
            theCommand.Ramp = this.RampX;
            break;
          case MovementDirection.DirectionZ:
            currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN; // must be unknown
            theCommand.Speed = this.SpeedZ;
            theCommand.Ramp = this.RampZ;
            break;
          default:
            break;
        }
        // shaking is a special case: wrong drive and even stopping is not critical
        try
        { 
          theMachineController.RunCommand(theCommand, 0, ref result, false);
        }
        catch (Exception)
        { 
        }
      }
    }

    internal void ShakeX(int amplitude)
    {
      Shake(MovementDirection.DirectionX, amplitude);
    }


    /// <summary>
    /// Z is homed first, and its GoHome throws unless the cannula is up, so X and the holders never
    /// move while the needle is down; the four results are combined with OR.
    /// </summary>
    internal HardwareCommandResult Reset()
    {
      int result = (int)GoHome(MovementDirection.DirectionZ);
      result |= (int)GoHome(MovementDirection.DirectionX);
      result |= (int)GoHome(MovementDirection.DirectionReaMotor);
      result |= (int)GoHome(MovementDirection.DirectionHatchMotor);
      return (HardwareCommandResult)result;
    }


    internal HardwareCommandResult ResetRea()
    {
      // The cannula is parked in the wash bin before Rea is homed.
      GotoWashbinPosition(false);
      int result = (int)GoHome(MovementDirection.DirectionReaMotor);
      return (HardwareCommandResult)result;
    }

    internal HardwareCommandResult ReleaseXZ()
    {
      int result = 0;

      HardwareCommandResult subResult = HardwareCommandResult.All_OK;

      MotorSetIdleCommand theCommand = new MotorSetIdleCommand();

      // release X
      theCommand.motor = Motors.DirectionXMotor;
      // subResult is reused for both commands, and each result is ORed into the return value.
      theMachineController.RunCommand(theCommand, 1, ref subResult);
      result |= (int)subResult;

      // release Z
      theCommand = new MotorSetIdleCommand();

      theCommand.motor = Motors.DirectionZMotor;
      // Setting Z idle drops the sensor-relative offset.
      currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN;
      theMachineController.RunCommand(theCommand, 1, ref subResult);
      result |= (int)subResult;

      return (HardwareCommandResult)result;
    }

    /// <summary>
    /// Moves Z by deltaZ without updating the tracked Z position and marks the sensor offset
    /// unknown, so the next sensor target searches the sensor again.
    /// </summary>
    internal HardwareCommandResult AdjustForNewSensorOffset(int deltaZ)
    {
      HardwareCommandResult result = HardwareCommandResult.All_OK;
      MoveCannulaRelativeCommand theCommand = new MoveCannulaRelativeCommand();
      theCommand.Distance = deltaZ;
      theCommand.direction = MovementDirection.DirectionZ;
      theCommand.Speed = this.SpeedZ;
      theCommand.Ramp = this.RampZ;
      currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN;

      MachineController.GetUniqueInstance().RunCommand(theCommand, 0, ref result);
      return result;
    }

    internal HardwareCommandResult AdjustMotorPos(int distance, MovementDirection direction)
    {
      HardwareCommandResult result = HardwareCommandResult.All_OK;
      // make coordinate even
      if ((distance % 2) != 0)
      {
        // Odd distances are made even by decrementing: 7 becomes 6, and -7 (because -7 % 2 is -1)
        // becomes -8.
        distance--;
      }

      MoveCannulaRelativeCommand theCommand = new MoveCannulaRelativeCommand();
      theCommand.Distance = distance;
      if (theCommand.Distance == 0)
      {
        return result;
      }
      theCommand.direction = direction;
      switch (direction)
      {
        case MovementDirection.DirectionX:
          theCommand.Speed = this.SpeedX;
          theCommand.Ramp = this.RampX;
          break;
        case MovementDirection.DirectionZ:
          currentStepsAfterCannulaSensor = STEPS_AFTER_CANNULA_SENSOR_UNKNOWN; // must be unknown
          theCommand.Speed = this.SpeedZ;
          theCommand.Ramp = this.RampZ;
          break;
        case MovementDirection.DirectionReaMotor:
          theCommand.Speed = this.SpeedRea;
          theCommand.Ramp = this.RampRea;
          break;
        case MovementDirection.DirectionHatchMotor:
          theCommand.Speed = this.SpeedHatch;
          theCommand.Ramp = this.RampHatch;
          break;
        default:
          break;
      }

      theMachineController.RunCommand(theCommand, 0, ref result);
      // The position is re-read after the move; the encoder check result is ignored here.
      UpdateCurrentPosition(direction);

      return result;
    }

#region Rea servo angle handlers

    /// <summary>
    /// servoActive is the on switch; servoGeneration lets a newer servo loop make an older one
    /// exit; _servoActivated records whether the current loop has issued a correction.
    /// </summary>
    private bool servoActive;
    private int servoGeneration;
    private bool _servoActivated;
    internal bool ServoActivated
    {
      get { return _servoActivated; }
    }
    
    /// <summary>
    /// returns the Rea encoder value; pos receives the Rea position in absolute Micro Steps
    /// </summary>
    private uint GetReaEncoderPos(out uint pos)
    {

      HardwareCommandResult result = HardwareCommandResult.All_OK;
      GetMotorPositionCommand theCommand = new GetMotorPositionCommand();

      theCommand.motor = Motors.ReagentHolderMotor;

      theMachineController.RunCommand(theCommand, 0, ref result, false);

      pos = theCommand.Position;
      return theCommand.Encoder;
    }
    
    /// <summary>
    /// Moves Rea by requestedPosition minus 38.4 times its encoder count, if that exceeds the dead
    /// band. Example: 40000 requested with encoder 1030 gives 448, so it moves 448 steps.
    /// </summary>
    internal bool MoveReaToPositionUsingEncoder(uint requestedPosition)
    {
      uint position;

      //absolute 1/4 microsteps of Rea Encoder
      uint encoder = GetReaEncoderPos(out position); 

      // compensate any movement in encoder direction (e.g. caused by drive of Z)
      // compare in " 1/4 microsteps"
      double dif = requestedPosition - (ENCODER_TO_uSteps * (double)encoder);

      if (Math.Abs(dif) > SERVO_LIMIT_uSteps)
      {
        MoveCannulaRelativeCommand theCommand = new MoveCannulaRelativeCommand();
        theCommand.Distance = Convert.ToInt32(dif);
        if ((theCommand.Distance % 2) != 0)
        {
          theCommand.Distance--;
        }
        theCommand.direction = MovementDirection.DirectionReaMotor;
        theCommand.Speed = this.SpeedRea;
        theCommand.Ramp = this.RampRea;
        try
        {
          HardwareCommandResult result = HardwareCommandResult.All_OK;

          theMachineController.RunCommand(theCommand, 0, ref result);
        }
        catch (Exception)
        {
        }
        // Returns true whenever a correction was sent, even if the move threw; that exception is
        // swallowed.
        return true;
      }
      return false;
    }

    /// <summary>
    /// Thread-pool loop: it records a reference encoder count once at start, then every 200 ms
    /// moves Rea back by the encoder drift converted to microsteps. It stops when the servo is
    /// switched off or a newer generation starts.
    /// </summary>
    private void DoServo(object obj)
    {
      //reference encoder value in microsteps
      uint position;
      uint encoder = GetReaEncoderPos(out position); //microsteps
      int generation = (int)obj;

      while ( servoActive && generation == servoGeneration )
      {
        //actually moved encoder value in microsteps
        uint currentEncoder;
        //actually moved position value in microsteps
        uint currentPosition;

        currentEncoder = GetReaEncoderPos(out currentPosition); //microsteps
        System.Threading.Thread.Sleep(200);

        // compensate any movement in encoder direction (e.g. caused by drive of Z)
        double dif = ENCODER_TO_uSteps * ((int)encoder - (int)currentEncoder);

        // The switch and generation are checked again after the sleep, so a loop switched off or
        // replaced during the sleep sends no move.
        if (Math.Abs(dif) > SERVO_LIMIT_uSteps && servoActive && generation == servoGeneration)
        {
          _servoActivated = true;
          MoveCannulaRelativeCommand theCommand = new MoveCannulaRelativeCommand();
          theCommand.Distance = Convert.ToInt32(dif);
          if ((theCommand.Distance % 2) != 0)
          {
            theCommand.Distance--;
          }
          theCommand.direction = MovementDirection.DirectionReaMotor;
          theCommand.Speed = this.SpeedRea;
          theCommand.Ramp = this.RampRea;

	        try
          {
            HardwareCommandResult result = HardwareCommandResult.All_OK;
            if (servoActive && generation == servoGeneration)
            {
              theMachineController.RunCommand(theCommand, 0, ref result);
            }
          }
          catch (Exception)
          {
          }
        }
      }
    }

    /// <summary>
    /// While the servo is active, begin false stops it and begin true does nothing; while it is
    /// inactive, begin true starts a new loop and begin false does nothing.
    /// </summary>
    internal void ReaServo(bool begin)
    {
      if (servoActive)
      {
        servoActive = begin;
      }
      else
      {
        if (begin)
        {
          servoActive = true;
          _servoActivated = false;
          // The generation is increased before the loop is queued, so a loop still finishing from
          // an earlier start sees a mismatch and exits.
          servoGeneration++;
          System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DoServo), servoGeneration);
        }
      }
    }

#endregion

    /// <summary>
    /// Repeats a full Reset until X agrees with its encoder, with no limit on tries. It then takes
    /// the current readings as the performed target and moves to the sensor target.
    /// </summary>
    internal HardwareCommandResult GotoPositionXOffsetAdjust(SensorPosition newPosition)
    {
      while (!UpdateCurrentPosition(MovementDirection.DirectionX))
      {
        Reset();
      }
      // With a performed target set, GotoPosition compares X exactly rather than with the 25-step
      // tolerance, and a changed X is moved.
      performedXYZPosition = currentXYZPosition.ShallowClone(true);
      return GotoPosition(newPosition);
    }


  }
}
