/*
 * Translates generic Command objects into calls on the ISCUS hardware API and writes the outcome
 * back into the command, mostly as errorcode and MethodNo. RunCommand picks a branch by the
 * command's runtime type. The motion branches share one lock and keep cached motor positions: they
 * read the motor before a move, log any difference from the cache, move, read again, and flag 1001
 * when the move reported success but the new reading misses the expected target. Rack moves first
 * re-home through CheckReagentHome or CheckVialHome when the cache is stale. An InitializeCommand
 * blocks other callers while it runs and sets RackStepperMotor and the rack targets that the rack
 * branches read, so it belongs before any rack command. The numeric helpers turn the API's voltage
 * doubles into uint counts for GetMeasurementCommand.
 */
using System;
using System.Threading;
using MILEDEX.IscusClassLibrary;
using MILEDEX;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.AdapterLibrary;

namespace IscusAdapter
{
	/// <summary>
	/// Owns one IscusAPI instance and the cached motor state below, with RunCommand as the entry
	/// point. RackStepperMotor stays false until an InitializeCommandRackStepper runs. Until then,
	/// rack commands take the non-stepper calls MoveReagentRack, MoveVialRack and MixReagent.
	/// </summary>
	public class CoreAdapter : MILEDEX.AdapterLibrary.IHardwareAdapter
	{

		#region members

		private const uint RACK_SPEED_DEFAULT = 300;
		private const uint RACK_RAMP_DEFAULT = 6000;
		private const uint MIX_SPEED_DEFAULT = 600;
		private const uint MIX_RAMP_DEFAULT = 10000;
		/// <summary>
		/// Step size passed to rack homing, to the positioned rack moves and to the correction
		/// moves after a relative rack move; the first move of a relative command and the X, Z and
		/// syringe moves use IscusAPI.stepsize instead.
		/// </summary>
		private const uint STEPSIZE_DEFAULT = 256;

		private const string FIRMWARE_VERSION_STEPPER_MOTOR = "ISCUS API Version: 1.0.0.5\nMCU API Version: 1.0.0.7\r\nMCU Driver Version: 1.0.0.3\r\nFPGA VHDL Version: 1.0.0.6\r\n";
		private const string FIRMWARE_VERSION_DC_MOTOR = "ISCUS API Version: 1.0.0.3\nMCU API Version: 1.0.0.4\r\nMCU Driver Version: 1.0.0.1\r\nFPGA VHDL Version: 0.0.1.2\r\n";
		private const uint VERSION_MISMATCH_ERROR = 1002;

		public const double TEMP_IN_VOLTAGE_FOR_0_VOLT = 0;
		public const double TEMP_IN_VOLTAGE_FOR_25_VOLT = 5;
		/// <summary>
		/// These two values bound a detector input span of 0.63 V used by DetectorFromDouble and
		/// DoubleFromDetector: 1.85 maps to 1,500,000 counts and 2.48 to 3,000,000 counts.
		/// </summary>
		public const double DETECTOR_IN_VOLTAGE_FOR_5VOLTS = 2.48;
		public const double DETECTOR_IN_VOLTAGE_FOR_0VOLTS = 1.85;

		/// <summary>
		/// Largest allowed difference, in encoder counts, between the cached rack encoder and a
		/// fresh reading before a positioned rack move re-homes. The uint difference is cast to int
		/// first: cached 5000 and read 5012 give 4294967284, which becomes -12, so Math.Abs yields
		/// 12, and 12 exceeds 10.
		/// </summary>
		private const int MAX_DEVIATION_FOR_RACK_IN_ANALYSIS_POSITION = 10;
		/// <summary>
		/// Every hardware call goes through this instance. Besides its methods it holds stepsize
		/// and the rack target positions (reagentMixPosition, vialLockPosition and so on), which
		/// RunCommand reads and which InitializeCommandRackStepper and
		/// UpdateStepperMotorPositionCommand overwrite.
		/// </summary>
		public IscusAPI IscusAPI;

		/// <summary>
		/// Last known cannula and syringe positions, set to 0 by InitializeCommand. Motion commands
		/// compare them with a fresh reading before moving, log a difference and adopt the reading.
		/// Relative, aspirate and dispense moves then check the post-move reading against cache
		/// plus or minus the request.
		/// </summary>
		internal uint XPosition;
		internal uint ZPosition;
		internal uint SyrPosition;
		internal uint WashPosition;

		internal uint XEncoder;
		internal uint ZEncoder;
		internal uint SyrEncoder;
		internal uint WashEncoder;

		/// <summary>
		/// Cached rack positions start at uint.MaxValue. A positioned rack move compares this cache
		/// with a fresh reading and re-homes while the two differ. Error paths write uint.MaxValue
		/// back for the same effect.
		/// </summary>
		internal uint ReagentRackHolderPosition = uint.MaxValue;
		internal uint VialRackHolderPosition = uint.MaxValue;
		internal uint ReagentRackHolderEncoder;
		internal uint VialRackHolderEncoder;

		/// <summary>
		/// True after InitializeCommandRackStepper and false after a plain InitializeCommand. It
		/// selects between the stepper rack logic and the single API calls for rack moves and
		/// mixing, and it gates the idle commands for the wash, reagent and vial motors.
		/// </summary>
		internal bool RackStepperMotor;
		/// <summary>
		/// The homed flags record whether the rack has been homed since the last initialization or
		/// target change. The idle flags record that SetIdleReagent or SetIdleVial was issued. Load
		/// and mix moves re-home an idle rack; analysis and lock moves do not.
		/// </summary>
		internal bool vialRackHomed;
		internal bool vialRackIsIdle=true;
		internal bool reagentRackHomed;
		internal bool reagentRackIsIdle = true;

		/// <summary>
		/// Starts signalled so RunCommand proceeds. InitializeCommand resets it for the duration of
		/// initialization, so other threads entering RunCommand block at WaitOne until the finally
		/// block sets it again.
		/// </summary>
		private ManualResetEvent initializationSemaphore = new ManualResetEvent(true);

		/// <summary>
		/// Delay in milliseconds applied at the start of RunCommand when positive.
		/// </summary>
		private int sleepTime;
		public uint sampleFactor = 1000;

		/// <summary>
		/// Lock shared by the motion branches of RunCommand (homing, relative moves, aspirate,
		/// dispense, sensor move, rack moves, mixing, idle), so at most one of them drives a motor
		/// at a time. Measurement, configuration, query and initialization branches do not take it.
		/// </summary>
		private object OnlyOneStepperMotorAtTheTimeConstraint = new object();

		#endregion

		#region constructor

		public CoreAdapter()
		{
			IscusAPI = new IscusAPI();
		}
		#endregion

		#region public methods

		/// <summary>
		/// Converts a sensor voltage into a uint in hundredths of the linear value computed below,
		/// returning 0 for non-positive results. Example: 1.0 gives (5 - 4.7037) * -17.3518 +
		/// 80.7938 = 75.6525, which times 100 rounds to 7565. An input of 0.0 gives -5.9652, which
		/// becomes 0.
		/// </summary>
		public uint ToTemperature(double aDouble)
		{
			double Ohm = (5 - 4.703703703703703 * aDouble) * -17.3518 + 80.7938;
			// Math.Round without a mode rounds halves to even, so a product of 1250.5 becomes
			// 1250.
			Ohm = Math.Round(Ohm * 100);
			// A negative value would not fit a uint, so this check returns 0 for it and also for
			// exactly zero.
			if (Ohm > 0)
			{
				return (uint)Ohm;
			}
			return 0;
		}

		/// <summary>
		/// Maps a voltage linearly onto counts: 0.125 gives 1,500,000, 2.5 gives 3,000,000 and
		/// 1.3125 gives 2,250,000. GetMeasurementCommand uses it for the reference, 5 V, 24 V and 0
		/// V readings.
		/// </summary>
		public uint FromDouble(double aDouble)
		{
			return (uint)Math.Round(1.5E6 + ((aDouble - 0.125) / (2.5 - 0.125)) * 1.5E6);
		}

		/// <summary>
		/// Goes the opposite way to DetectorFromDouble but scales to 0–5 rather than back to the
		/// raw voltage. The two steps reduce to (counts / 1,500,000 - 1) * 5, so 1,500,000 gives 0,
		/// 2,250,000 gives 2.5 and 3,000,000 gives 5.
		/// </summary>
		public double DoubleFromDetector(uint counts)
		{
			double waveFormVoltage = ((counts / 1500000.0) - 1) * ( DETECTOR_IN_VOLTAGE_FOR_5VOLTS - DETECTOR_IN_VOLTAGE_FOR_0VOLTS) + DETECTOR_IN_VOLTAGE_FOR_0VOLTS;
			double returnValue = (waveFormVoltage - DETECTOR_IN_VOLTAGE_FOR_0VOLTS) * 5.0D / (DETECTOR_IN_VOLTAGE_FOR_5VOLTS - DETECTOR_IN_VOLTAGE_FOR_0VOLTS); 
			return returnValue;
		}

		/// <summary>
		/// Maps a detector voltage to counts, with 1.85 at 1,500,000 and 2.48 at 3,000,000, so
		/// 2.165 gives 2,250,000. Feeding that result through DoubleFromDetector yields 2.5, not
		/// 2.165, because that method maps onto 0–5.
		/// </summary>
		public uint DetectorFromDouble(double aDouble)
		{
			uint value = (uint)Math.Round(1.5E6 + ((aDouble - DETECTOR_IN_VOLTAGE_FOR_0VOLTS) / (DETECTOR_IN_VOLTAGE_FOR_5VOLTS - DETECTOR_IN_VOLTAGE_FOR_0VOLTS)) * 1.5E6);
			return value;
		}

		/// <summary>
		/// Returns the API error code of the backlight call unchanged.
		/// </summary>
		public uint SetLCDBackLight(uint percentage)
		{
			return IscusAPI.SetLCDBacklight(percentage);
		}

		/// <summary>
		/// Returns the API error code; the current backlight percentage arrives through the ref
		/// argument.
		/// </summary>
		public uint GetLCDBackLight(ref uint percentage)
		{
			return IscusAPI.GetLCDBacklight(ref percentage);
		}


		/// <summary>
		/// Reads the position and encoder of one motor into a new GetMotorPositionCommand whose
		/// errorcode carries the API result. RunCommand calls it before and after each move to
		/// refresh the cached fields.
		/// </summary>
		private GetMotorPositionCommand AskForStatus(Motors aMotor)
		{
			GetMotorPositionCommand theGetMotorPositionCommand = new GetMotorPositionCommand();
			theGetMotorPositionCommand.motor = aMotor;
			// A motor value outside these six cases makes no API call, so the returned command
			// carries whatever values its constructor set.
			switch (aMotor)
			{
				case Motors.DirectionXMotor:
					theGetMotorPositionCommand.errorcode = IscusAPI.GetXStepMotor(ref theGetMotorPositionCommand.Encoder, ref theGetMotorPositionCommand.Position);
					break;
				case Motors.DirectionZMotor:
					theGetMotorPositionCommand.errorcode = IscusAPI.GetZStepMotor(ref theGetMotorPositionCommand.Encoder, ref theGetMotorPositionCommand.Position);
					break;
				case Motors.ReagentHolderMotor:
					theGetMotorPositionCommand.errorcode = IscusAPI.GetReagentStepMotor(ref theGetMotorPositionCommand.Encoder, ref theGetMotorPositionCommand.Position);
					break;
				case Motors.VialHolderMotor:
					theGetMotorPositionCommand.errorcode = IscusAPI.GetVialStepMotor(ref theGetMotorPositionCommand.Encoder, ref theGetMotorPositionCommand.Position);
					break;
				case Motors.PipettingSyringeMotor:
					theGetMotorPositionCommand.errorcode = IscusAPI.GetSyrStepMotor(ref theGetMotorPositionCommand.Encoder, ref theGetMotorPositionCommand.Position);
					break;
				case Motors.WashSyringeMotor:
					theGetMotorPositionCommand.errorcode = IscusAPI.GetWashStepMotor(ref theGetMotorPositionCommand.Encoder, ref theGetMotorPositionCommand.Position);
					break;
			}
			return theGetMotorPositionCommand;
		}


		/// <summary>
		/// Homes the reagent rack unless the binary input reports it as in place, then refreshes
		/// ReagentRackHolderPosition and ReagentRackHolderEncoder. It returns false when the
		/// position read fails, leaving MethodNo 58 and that error in g; otherwise it returns
		/// reagentRackHomed, so a failed homing also returns false with its error in g.errorcode.
		/// The MoveRackCommand branches break out on a false result.
		/// </summary>
		private bool CheckReagentHome(ref MoveRackCommand g)
		{
			uint motorPosition = 0;
			uint motorEncoder = 0;
			uint readData = 0;
			uint errorcode = IscusAPI.GetBinaryIn(ref readData);
			// A failed input read is treated as all bits clear, which leads into the homing
			// branch.
			if (errorcode > 0) readData = 0;
			// With none of the RACK_NOT_OK_PATTERN bits set, the rack is homed at the command's
			// speed and ramp. With one or more set, the rack counts as homed without moving, and
			// g.errorcode keeps its previous value.
			if ((readData & Parameters.RACK_NOT_OK_PATTERN) == 0)
			{
				g.errorcode = IscusAPI.GoToHomeReagent(g.Speed, g.Ramp, STEPSIZE_DEFAULT);
				if (g.errorcode == 0)
				{
					reagentRackHomed = true;
					reagentRackIsIdle = false;
				}
				else reagentRackHomed = false;
			}
			else
				reagentRackHomed = true;
			// MethodNo 54 is set on both branches, so a caller that breaks on a false return
			// reports 54 unless the position read below replaces it with 58.
			g.MethodNo = 54;

			errorcode = IscusAPI.GetReagentStepMotor(ref motorEncoder, ref motorPosition);
			if (errorcode == 0)
			{
				ReagentRackHolderPosition = motorPosition;
				ReagentRackHolderEncoder = motorEncoder;
			}
			else
			{
				g.MethodNo = 58;
				g.errorcode = errorcode;
				return false;
			}

			return reagentRackHomed;
		}

		/// <summary>
		/// Same sequence as CheckReagentHome, applied to the vial rack: GoToHomeVial, vialRackHomed
		/// and vialRackIsIdle, MethodNo 55, and the cached vial position and encoder.
		/// </summary>
		private bool CheckVialHome(ref MoveRackCommand g)
		{
			uint motorPosition = 0;
			uint motorEncoder = 0;
			uint readData = 0;
			uint errorcode = IscusAPI.GetBinaryIn(ref readData);
			if (errorcode > 0) readData = 0;
			if ((readData & Parameters.RACK_NOT_OK_PATTERN) == 0)
			{
				g.errorcode = IscusAPI.GoToHomeVial(g.Speed, g.Ramp, STEPSIZE_DEFAULT);
				if (g.errorcode == 0)
				{
					vialRackHomed = true;
					vialRackIsIdle = false;
				}
				else vialRackHomed = false;
			}
			else
				vialRackHomed = true;
			g.MethodNo = 55;

			errorcode = IscusAPI.GetVialStepMotor(ref motorEncoder, ref motorPosition);
			if (errorcode == 0)
			{
				VialRackHolderPosition = motorPosition;
				VialRackHolderEncoder = motorEncoder;
			}
			else
			{
				g.MethodNo = 58;
				g.errorcode = errorcode;
				return false;
			}

			return vialRackHomed;
		}









		/// <summary>
		/// run a command from the ISCUS hardware
		/// </summary>
		/// <param name="aCommand"> the processed command it has to be cast to the specified command type (e.g. MoveCommand)</param>
		public void RunCommand(Command aCommand)
		{
			// Blocks while an InitializeCommand on another thread has reset the event, and returns
			// at once otherwise.
			initializationSemaphore.WaitOne();
			uint errorcode;
			// Passed as the last argument of the non-stepper MoveReagentRack and MoveVialRack
			// calls.
			uint rackCoverPattern = 3000;
			if (sleepTime > 0)
			{
				System.Threading.Thread.Sleep(sleepTime);
			}
			// Each branch starts from errorcode 0. A branch that makes no API call therefore
			// reports success, for example the wash idle case without RackStepperMotor or an
			// unmatched enum value.
			aCommand.errorcode = 0;
			// Holds the most recent status read; the aspirate branch logs it as XML after the
			// move.
			GetMotorPositionCommand aGetMotorPositionCommand = null;

			// Homing of X, Z or a rack. For X and Z the cached position is compared with the
			// hardware before homing, a difference is logged, and the post-homing reading becomes
			// the new cache value.
			if (aCommand is GoToHomeCannulaCommand)
			{
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					GoToHomeCannulaCommand g = aCommand as GoToHomeCannulaCommand;
					switch (g.direction)
					{
						case MovementDirection.DirectionX:
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionXMotor);
							if (this.XPosition != aGetMotorPositionCommand.Position)
							{
								// A mismatch goes to the general log and to the service log as
								// "yyMMdd HH:mm XHome diff". Here diff is cached minus read,
								// computed as a long and cast to int, so cached 1200 and read 1195
								// log 5.
								LogMaster.AddToLog(524288UL, String.Format("X-position error: XPos = {0}, Pos = {1}", this.XPosition, aGetMotorPositionCommand.Position));
								LogMaster.AppendServiceLog(
									String.Format("{0} {1} {2}",
									DateTime.Now.ToString("yyMMdd HH:mm"),
									"XHome",
									(int)(this.XPosition - (int)aGetMotorPositionCommand.Position)));
							}
							this.XPosition = aGetMotorPositionCommand.Position;
							this.XEncoder = aGetMotorPositionCommand.Encoder;
							// The homing result goes into g.errorcode, but the cache is refreshed
							// from a new reading whatever that result is.
							g.errorcode = IscusAPI.GoToHomeX(g.Speed, g.Ramp, IscusAPI.stepsize);
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionXMotor);
							this.XPosition = aGetMotorPositionCommand.Position;
							this.XEncoder = aGetMotorPositionCommand.Encoder;
							g.MethodNo = 1;
							break;
						case MovementDirection.DirectionZ:
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionZMotor);
							if (this.ZPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Z-position error: ZPos = {0}, Pos = {1}", this.ZPosition, aGetMotorPositionCommand.Position));
								LogMaster.AppendServiceLog(
									String.Format("{0} {1} {2}",
									DateTime.Now.ToString("yyMMdd HH:mm"),
									"ZHome",
									(int)(this.ZPosition - (int)aGetMotorPositionCommand.Position)));
							}
							this.ZPosition = aGetMotorPositionCommand.Position;
							this.ZEncoder = aGetMotorPositionCommand.Encoder;
							g.errorcode = IscusAPI.GoToHomeZ(g.Speed, g.Ramp, IscusAPI.stepsize);
							g.MethodNo = 2;
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionZMotor);
							this.ZPosition = aGetMotorPositionCommand.Position;
							this.ZEncoder = aGetMotorPositionCommand.Encoder;
							break;
						// Rack homing reuses CheckReagentHome through a temporary MoveRackCommand
						// carrying the speed and ramp. Its boolean result is not used; only the
						// errorcode and MethodNo left in the temporary command are copied back.
						case MovementDirection.DirectionReaMotor:
							MoveRackCommand aMoveRackCommand = new MoveRackCommand();
							aMoveRackCommand.Speed = g.Speed;
							aMoveRackCommand.Ramp = g.Ramp;
							this.CheckReagentHome(ref aMoveRackCommand);
							g.errorcode = aMoveRackCommand.errorcode;
							g.MethodNo = aMoveRackCommand.MethodNo;
							break;
						// DirectionHatchMotor maps to the vial rack here and in the relative move
						// branch below.
						case MovementDirection.DirectionHatchMotor:
							MoveRackCommand vaMoveRackCommand = new MoveRackCommand();
							vaMoveRackCommand.Speed = g.Speed;
							vaMoveRackCommand.Ramp = g.Ramp;
							this.CheckVialHome(ref vaMoveRackCommand);
							g.errorcode = vaMoveRackCommand.errorcode;
							g.MethodNo = vaMoveRackCommand.MethodNo;
							break;

					}
				}
			}

			else if (aCommand is GoToHomeSyringeCommand)
			{
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					GoToHomeSyringeCommand g = aCommand as GoToHomeSyringeCommand;
					// Syringe homing follows the X and Z homing pattern but logs a mismatch only
					// to the general log, not the service log.
					switch (g.theSyringeMotor)
					{
						case SyringeMotor.pipettingSyringe:
							aGetMotorPositionCommand = AskForStatus(Motors.PipettingSyringeMotor);
							if (this.SyrPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Syr-position error: SyrPos = {0}, Pos = {1}", this.SyrPosition, aGetMotorPositionCommand.Position));
							}
							this.SyrPosition = aGetMotorPositionCommand.Position;
							this.SyrEncoder = aGetMotorPositionCommand.Encoder;
							g.errorcode = IscusAPI.GoToHomeSyr(g.Speed, g.Ramp, IscusAPI.stepsize);
							g.MethodNo = 3;
							aGetMotorPositionCommand = AskForStatus(Motors.PipettingSyringeMotor);
							this.SyrPosition = aGetMotorPositionCommand.Position;
							this.SyrEncoder = aGetMotorPositionCommand.Encoder;
							break;
						case SyringeMotor.washSyringe:
							aGetMotorPositionCommand = AskForStatus(Motors.WashSyringeMotor);
							if (this.WashPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Wash-position error: WashPos = {0}, Pos = {1}", this.WashPosition, aGetMotorPositionCommand.Position));
							}
							this.WashPosition = aGetMotorPositionCommand.Position;
							this.WashEncoder = aGetMotorPositionCommand.Encoder;
							g.errorcode = IscusAPI.GoToHomeWash(g.Speed, g.Ramp, IscusAPI.stepsize);
							g.MethodNo = 11;
							aGetMotorPositionCommand = AskForStatus(Motors.WashSyringeMotor);
							this.WashPosition = aGetMotorPositionCommand.Position;
							this.WashEncoder = aGetMotorPositionCommand.Encoder;
							break;
					}
				}
			}
			else if (aCommand is MoveCannulaRelativeCommand) // move relative to current position
			{
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					MoveCannulaRelativeCommand g = aCommand as MoveCannulaRelativeCommand;
					// Scratch outputs for the direct position reads in the X and rack branches.
					uint BackEncoder = 0, currentPosition = 0;
					switch (g.direction)
					{
						case MovementDirection.DirectionX:
							// The requested distance is saved because the stall path below may
							// overwrite g.Distance; the final check uses this saved value.
							int requestedMovement = g.Distance;
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionXMotor);
							if (this.XPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("X-position error: XPos = {0}, Pos = {1}", this.XPosition, aGetMotorPositionCommand.Position));
							}
							this.XPosition = aGetMotorPositionCommand.Position;
							this.XEncoder = aGetMotorPositionCommand.Encoder;
							// A positive distance moves forward by that many steps. Zero and
							// negative distances take the backward path, with the magnitude as the
							// step count.
							if (g.Distance > 0)
								g.errorcode = IscusAPI.MoveRelativeX((uint)g.Distance, g.Speed, g.Ramp, true, IscusAPI.stepsize);
							else //Check for backlash
							{
								GetMotorPositionCommand aGetMotorPositionCommand2 = new GetMotorPositionCommand();
								BackEncoder = 0; currentPosition = 0;
								// The position before the backward move is read directly so that a
								// stalled move can be completed from it.
								IscusAPI.GetXStepMotor(ref BackEncoder, ref currentPosition);
								g.errorcode = IscusAPI.MoveRelativeX((uint)(- g.Distance), g.Speed, g.Ramp, false, IscusAPI.stepsize);
								// Error code 2 from the backward move triggers a second backward
								// move at speed 100 for the rest of the way. Example: start 1000
								// and Distance -200 give target 800, because the uint addition
								// wraps to a subtraction. A reading of 900 after the stall sets
								// g.Distance to 100 and moves 100 steps back. This changes
								// g.Distance and g.Speed on the caller's command.
								if (g.errorcode == 2)
								{
									uint target = currentPosition + (uint)g.Distance;
									IscusAPI.GetXStepMotor(ref BackEncoder, ref currentPosition);
									g.Distance = (int)(currentPosition - target);
									g.Speed = 100;
									g.errorcode = IscusAPI.MoveRelativeX((uint)g.Distance, g.Speed,  g.Ramp, false, IscusAPI.stepsize);
								}
							}
							g.MethodNo = 4;
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionXMotor);
							// The check uses the saved request, and the mixed uint and int
							// arithmetic is promoted to long: cached 1000 plus -200 must equal the
							// read 800, otherwise errorcode becomes 1001. The check is skipped
							// when the move already reported an error.
							if (g.errorcode == 0 && XPosition + requestedMovement != aGetMotorPositionCommand.Position)
							{
								g.errorcode = 1001;
								LogMaster.AddToLog(524288UL, String.Format("X-position error: XPos = {0}, Pos = {1}", this.XPosition, aGetMotorPositionCommand.Position));
							}
							this.XPosition = aGetMotorPositionCommand.Position;
							this.XEncoder = aGetMotorPositionCommand.Encoder;
							break;
						case MovementDirection.DirectionZ:
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionZMotor);
							if (this.ZPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Z-position error: ZPos = {0}, Pos = {1}", this.ZPosition, aGetMotorPositionCommand.Position));
							}
							this.ZPosition = aGetMotorPositionCommand.Position;
							this.ZEncoder = aGetMotorPositionCommand.Encoder;
							// Z has no stall handling: the sign picks the direction, the magnitude
							// is the step count, and g.Distance stays unchanged for the check
							// below.
							if (g.Distance > 0)
								g.errorcode = IscusAPI.MoveRelativeZ((uint)g.Distance, g.Speed, g.Ramp, true, IscusAPI.stepsize);
							else
								g.errorcode = IscusAPI.MoveRelativeZ((uint)(-g.Distance), g.Speed, g.Ramp, false, IscusAPI.stepsize);
							g.MethodNo = 5;
							aGetMotorPositionCommand = AskForStatus(Motors.DirectionZMotor);
							if (g.errorcode == 0 && ZPosition + g.Distance != aGetMotorPositionCommand.Position)
							{
								g.errorcode = 1001;
								LogMaster.AddToLog(524288UL, String.Format("Z-position error: ZPos = {0}, Pos = {1}", this.ZPosition, aGetMotorPositionCommand.Position));
							}
							this.ZPosition = aGetMotorPositionCommand.Position;
							this.ZEncoder = aGetMotorPositionCommand.Encoder;
							break;


						// Relative reagent rack move with one correction step. The starting
						// reading is logged and cached first, with the service log tag "ReaRel".
						case MovementDirection.DirectionReaMotor:
							aGetMotorPositionCommand = AskForStatus(Motors.ReagentHolderMotor);
							if (this.ReagentRackHolderPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Reagent motor position error: ZPos = {0}, Pos = {1}", this.ReagentRackHolderPosition, aGetMotorPositionCommand.Position));
								LogMaster.AppendServiceLog(
									String.Format("{0} {1} {2}",
									DateTime.Now.ToString("yyMMdd HH:mm"),
									"ReaRel",
									(int)(this.ReagentRackHolderPosition - (int)aGetMotorPositionCommand.Position)));
							}
							this.ReagentRackHolderPosition = aGetMotorPositionCommand.Position;
							this.ReagentRackHolderEncoder = aGetMotorPositionCommand.Encoder;
							if (g.Distance > 0)
								g.errorcode = IscusAPI.MoveRelativeReagent((uint)g.Distance, g.Speed, g.Ramp, true, IscusAPI.stepsize);
							else
								g.errorcode = IscusAPI.MoveRelativeReagent((uint)(-g.Distance), g.Speed, g.Ramp, false, IscusAPI.stepsize);
							this.reagentRackIsIdle = false;
							g.MethodNo = 56;
							// Codes 0 and 2 lead to a correction based on a fresh reading. Code 1
							// and every other code return at once, leaving the cached reagent
							// position at the starting reading.
							switch (g.errorcode)
							{
								case 0:
								case 2:
									// A failed read replaces the error code with the read error
									// and sets MethodNo 58; the verification switch below then
									// handles that code.
									g.errorcode = IscusAPI.GetReagentStepMotor(ref BackEncoder, ref currentPosition);
									if (g.errorcode > 0)
									{
										g.MethodNo = 58;
									}
									else
									{
										// The remaining distance is the request minus the distance
										// actually travelled. Start 500, Distance 300 and a
										// reading of 700 give 100 more steps forward; a reading of
										// 850 gives -50, a 50-step move backward.
										int newDistance = g.Distance - (int)(currentPosition - aGetMotorPositionCommand.Position);
										// With nothing left to move, the error code is cleared and
										// the break leaves this switch, going straight to
										// verification.
										if (Math.Abs(newDistance) > 0)
										{
											g.errorcode = IscusAPI.MoveRelativeReagent((uint)Math.Abs(newDistance), g.Speed, g.Ramp, (newDistance > 0), STEPSIZE_DEFAULT);
										}
										else
										{
											g.errorcode = 0;
											break;
										}
										this.reagentRackIsIdle = false;
										g.MethodNo = 56;
									}
									break;
								case 1:
								default:
									return;
							}
							aGetMotorPositionCommand = AskForStatus(Motors.ReagentHolderMotor);
							// Verification against start plus request: code 0 becomes 1001 on a
							// miss. Code 2 (from the correction move) is cleared on a hit and
							// otherwise raised by 2000 to 2002. Any other code gets 2000 added,
							// but only on a miss.
							switch (g.errorcode)
							{
								case 0:
									if (this.ReagentRackHolderPosition + g.Distance != aGetMotorPositionCommand.Position)
									{
										g.errorcode = 1001;
										LogMaster.AddToLog(524288UL, String.Format("Reagent motor position error: ZPos = {0}, Pos = {1}", this.ReagentRackHolderPosition, aGetMotorPositionCommand.Position));
									}
									break;
								case 2:
									if (this.ReagentRackHolderPosition + g.Distance == aGetMotorPositionCommand.Position)
										g.errorcode = 0;
									else
										g.errorcode += 2000;
									break;
								default:
									if (this.ReagentRackHolderPosition + g.Distance != aGetMotorPositionCommand.Position)
										g.errorcode += 2000;
									break;
							}
							// Whichever verification case applied, the cache ends at the last
							// reading.
							this.ReagentRackHolderPosition = aGetMotorPositionCommand.Position;
							this.ReagentRackHolderEncoder = aGetMotorPositionCommand.Encoder;
							break;
						// Relative vial rack move. MoveRelativeVial also returns a hatch and level
						// bit pattern, which is merged into g.ChangeNotificationPattern.
						case MovementDirection.DirectionHatchMotor:
							aGetMotorPositionCommand = AskForStatus(Motors.VialHolderMotor);
							if (this.VialRackHolderPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Hatch motor position error: ZPos = {0}, Pos = {1}", this.VialRackHolderPosition, aGetMotorPositionCommand.Position));
							}
							this.VialRackHolderPosition = aGetMotorPositionCommand.Position;
							this.VialRackHolderEncoder = aGetMotorPositionCommand.Encoder;
							uint hatchAndlevel = 0;
							if (g.Distance > 0)
								g.errorcode = IscusAPI.MoveRelativeVial((uint)g.Distance, g.Speed, g.Ramp, true, IscusAPI.stepsize, ref hatchAndlevel);
							else
							{
								g.errorcode = IscusAPI.MoveRelativeVial((uint)(-g.Distance), g.Speed, g.Ramp, false, IscusAPI.stepsize, ref hatchAndlevel);
							}
							g.ChangeNotificationPattern |= hatchAndlevel;
							g.MethodNo = 57;
							// Code 2 triggers one correction move, computed as in the reagent
							// branch. Codes 0, 1 and other codes go straight on to the status
							// read. The position check below runs only when the code is 0.
							switch (g.errorcode)
							{
								case 2:
									g.errorcode = IscusAPI.GetVialStepMotor(ref BackEncoder, ref currentPosition);
									if (g.errorcode > 0)
									{
										g.MethodNo = 59;
									}
									else
									{
										// Remaining distance is the request minus the distance
										// travelled. Example: start 200, Distance -100 and a
										// reading of 150 give a travelled distance of -50 after
										// the uint wrap and int cast, so -100 - (-50) = -50, which
										// is 50 steps backward.
										int newDistance = g.Distance - (int)(currentPosition - aGetMotorPositionCommand.Position);
										g.errorcode = IscusAPI.MoveRelativeVial((uint)Math.Abs(newDistance), g.Speed, g.Ramp, (newDistance > 0), STEPSIZE_DEFAULT, ref hatchAndlevel);
										this.reagentRackIsIdle = false;
										g.MethodNo = 57;
									}
									break;
								case 0:
									break;
								case 1:
									break;
							}
							aGetMotorPositionCommand = AskForStatus(Motors.VialHolderMotor);
							if (g.errorcode == 0 && VialRackHolderPosition + g.Distance != aGetMotorPositionCommand.Position)
							{
								g.errorcode = 1001;
								LogMaster.AddToLog(524288UL, String.Format("Hatch motor position error: ZPos = {0}, Pos = {1}", this.VialRackHolderPosition, aGetMotorPositionCommand.Position));
							}
							VialRackHolderPosition = aGetMotorPositionCommand.Position;
							VialRackHolderEncoder = aGetMotorPositionCommand.Encoder;
							// When the command's SetHatchIdle is set, the vial motor is set idle
							// after the move, whatever the move's outcome.
							if (((MoveCannulaRelativeCommand)(aCommand)).SetHatchIdle)
							{
								IscusAPI.SetIdleVial();
							}
							break;

					}
				}
			}
			else if (aCommand is AspirateCommand)
			{
				// Aspirate moves the chosen syringe forward by g.Steps. The expected end position
				// is the cached start plus Steps, compared as a long, and a miss after a
				// successful move result becomes 1001.
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					AspirateCommand g = aCommand as AspirateCommand;
					switch (g.theSyringeMotor)
					{
						case SyringeMotor.pipettingSyringe:
							aGetMotorPositionCommand = AskForStatus(Motors.PipettingSyringeMotor);
							if (this.SyrPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Syr-position error: SyrPos = {0}, Pos = {1}", this.SyrPosition, aGetMotorPositionCommand.Position));
							}
							this.SyrPosition = aGetMotorPositionCommand.Position;
							this.SyrEncoder = aGetMotorPositionCommand.Encoder;
							g.errorcode = IscusAPI.MoveRelativeSyr(g.Steps, g.Speed, g.Ramp, true, IscusAPI.stepsize);
							g.MethodNo = 6;
							aGetMotorPositionCommand = AskForStatus(Motors.PipettingSyringeMotor);
							if (g.errorcode == 0 && (long)(this.SyrPosition + g.Steps) != aGetMotorPositionCommand.Position)
							{
								g.errorcode = 1001;
								LogMaster.AddToLog(524288UL, String.Format("Syr-position error: SyrPos = {0}, Pos = {1}", this.SyrPosition, aGetMotorPositionCommand.Position));
							}
							this.SyrPosition = aGetMotorPositionCommand.Position;
							this.SyrEncoder = aGetMotorPositionCommand.Encoder;
							break;

						case SyringeMotor.washSyringe:
							aGetMotorPositionCommand = AskForStatus(Motors.WashSyringeMotor);
							if (this.WashPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Wash-position error: WashPos = {0}, Pos = {1}", this.WashPosition, aGetMotorPositionCommand.Position));
							}
							this.WashPosition = aGetMotorPositionCommand.Position;
							this.WashEncoder = aGetMotorPositionCommand.Encoder;
							g.errorcode = IscusAPI.MoveRelativeWashPump(g.Steps, g.Speed, g.Ramp, true, IscusAPI.stepsize);
							g.MethodNo = 10;
							aGetMotorPositionCommand = AskForStatus(Motors.WashSyringeMotor);
							if (g.errorcode == 0 && (long)(this.WashPosition + g.Steps) != aGetMotorPositionCommand.Position)
							{
								g.errorcode = 1001;
								LogMaster.AddToLog(524288UL, String.Format("Wash-position error: WashPos = {0}, Pos = {1}", this.WashPosition, aGetMotorPositionCommand.Position));
							}
							this.WashPosition = aGetMotorPositionCommand.Position;
							this.WashEncoder = aGetMotorPositionCommand.Encoder;
							break;
					}
					// When the log filter has this category enabled, the last status read (taken
					// after the move) is written as XML. aGetMotorPositionCommand is null only if
					// no syringe case matched.
					if ((LogMaster.fFilterMask & 1048576UL) > 0 && aGetMotorPositionCommand != null)
					{
						LogMaster.AddToLogXml(1048576UL, aGetMotorPositionCommand.CreateLogEntryXml());
					}
				}
			}
			else if (aCommand is DispenseCommand)
			{
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					// Dispense mirrors aspirate in the backward direction, so the expected end
					// position is the cached start minus Steps.
					DispenseCommand g = aCommand as DispenseCommand;
					switch (g.theSyringeMotor)
					{
						case SyringeMotor.pipettingSyringe:
							aGetMotorPositionCommand = AskForStatus(Motors.PipettingSyringeMotor);
							if (this.SyrPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Syr-position error: SyrPos = {0}, Pos = {1}", this.SyrPosition, aGetMotorPositionCommand.Position));
							}
							this.SyrPosition = aGetMotorPositionCommand.Position;
							this.SyrEncoder = aGetMotorPositionCommand.Encoder;
							g.errorcode = IscusAPI.MoveRelativeSyr(g.Steps, g.Speed, g.Ramp, false, IscusAPI.stepsize);
							g.MethodNo = 6;
							aGetMotorPositionCommand = AskForStatus(Motors.PipettingSyringeMotor);
							if (g.errorcode == 0 && (SyrPosition - g.Steps) != aGetMotorPositionCommand.Position)
							{
								g.errorcode= 1001;
								LogMaster.AddToLog(524288UL, String.Format("Syr-position error: SyrPos = {0}, Pos = {1}", this.SyrPosition, aGetMotorPositionCommand.Position));
							}
							this.SyrPosition = aGetMotorPositionCommand.Position;
							this.SyrEncoder = aGetMotorPositionCommand.Encoder;
							break;

						case SyringeMotor.washSyringe:
							aGetMotorPositionCommand = AskForStatus(Motors.WashSyringeMotor);
							if (this.WashPosition != aGetMotorPositionCommand.Position)
							{
								LogMaster.AddToLog(524288UL, String.Format("Wash-position error: WashPos = {0}, Pos = {1}", this.WashPosition, aGetMotorPositionCommand.Position));
							}
							this.WashPosition = aGetMotorPositionCommand.Position;
							this.WashEncoder = aGetMotorPositionCommand.Encoder;
							g.errorcode = IscusAPI.MoveRelativeWashPump(g.Steps, g.Speed, g.Ramp, false, IscusAPI.stepsize);
							g.MethodNo = 10;
							aGetMotorPositionCommand = AskForStatus(Motors.WashSyringeMotor);
							if (g.errorcode == 0 && (WashPosition - g.Steps) != aGetMotorPositionCommand.Position)
							{
								g.errorcode = 1001;
								LogMaster.AddToLog(524288UL, String.Format("Wash-position error: WashPos = {0}, Pos = {1}", this.WashPosition, aGetMotorPositionCommand.Position));
							}
							this.WashPosition = aGetMotorPositionCommand.Position;
							this.WashEncoder = aGetMotorPositionCommand.Encoder;
							break;
					}
				}
			}
			else if (aCommand is MoveCannulaToCannulaSensorCommand)
			{
				// Moves Z with MoveZRelativeCannula, which takes no distance from the command.
				// After the move the new reading is adopted without an expected-position check. A
				// mismatch found before the move is service-logged with the tag "ZSens".
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					aGetMotorPositionCommand = AskForStatus(Motors.DirectionZMotor);
					if (this.ZPosition != aGetMotorPositionCommand.Position)
					{
						LogMaster.AddToLog(524288UL, String.Format("Z-position error: ZPos = {0}, Pos = {1}", this.ZPosition, aGetMotorPositionCommand.Position));
						LogMaster.AppendServiceLog(
							String.Format("{0} {1} {2}",
							DateTime.Now.ToString("yyMMdd HH:mm"),
							"ZSens",
							(int)(this.ZPosition - (int)aGetMotorPositionCommand.Position)));
					}
					this.ZPosition = aGetMotorPositionCommand.Position;
					this.ZEncoder = aGetMotorPositionCommand.Encoder;
					MoveCannulaToCannulaSensorCommand g = aCommand as MoveCannulaToCannulaSensorCommand;
					g.errorcode = IscusAPI.MoveZRelativeCannula(g.Speed, g.Ramp, IscusAPI.stepsize);
					g.MethodNo = 7;
					aGetMotorPositionCommand = AskForStatus(Motors.DirectionZMotor);
					this.ZPosition = aGetMotorPositionCommand.Position;
					this.ZEncoder = aGetMotorPositionCommand.Encoder;
				}
			}
			else if (aCommand is MoveRackCommand)
			{
				// Positioned rack moves. With RackStepperMotor set, the branch reads the motor,
				// re-homes when the cache is stale and skips the move if the rack is already at
				// the target. Otherwise it computes direction and step count from a fresh reading,
				// moves, and refreshes the cache. Without RackStepperMotor, a single API rack call
				// takes a position index.
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					MoveRackCommand g = aCommand as MoveRackCommand;
					// FalseCount receives the encoder value and MotorPos the position from each
					// read.
					uint FalseCount = 0, MotorPos = 0;
					// RackNo 1 is the reagent rack and 2 the vial rack. Any other number leaves
					// errorcode 0 and MethodNo unchanged.
					switch (g.RackNo)
					{

						case 1:
							//reagent motor
							g.MethodNo = 8;//move reagent rack
							switch (g.theRackPosition)
							{
								// For the reagent rack, analysis and lock share one target,
								// reagentAnalysisPosition.
								case RackPosition_enum.analysis_position:
								case RackPosition_enum.lock_position:
									if (this.RackStepperMotor)
									{
										g.errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										// The rack is re-homed when the cache differs from the
										// read position, when the encoder drift exceeds
										// MAX_DEVIATION_FOR_RACK_IN_ANALYSIS_POSITION, or when the
										// rack is not homed. A false result from CheckReagentHome
										// ends the case with its error and MethodNo left in g.
										if (this.ReagentRackHolderPosition != MotorPos
											|| Math.Abs((int)(this.ReagentRackHolderEncoder - FalseCount)) > MAX_DEVIATION_FOR_RACK_IN_ANALYSIS_POSITION
											|| !this.reagentRackHomed)
											if (!this.CheckReagentHome(ref g)) break;
										// If the rack is already at the target after the check,
										// success is reported with MethodNo 56 and no move is
										// made.
										if (IscusAPI.reagentAnalysisPosition == this.ReagentRackHolderPosition)
										{
											g.MethodNo = 56;
											g.errorcode = 0;
											break;
										}

										// A fresh read is needed here because CheckReagentHome may
										// have moved the rack.
										g.errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										bool Forward;
										uint stepsReagent;
										// Direction and magnitude come from the target and the
										// current reading, keeping the uint subtraction
										// non-negative. Target 4000 and reading 1500 give 2500
										// steps forward; a reading of 5200 gives 1200 steps
										// backward.
										if (IscusAPI.reagentAnalysisPosition > MotorPos)
										{
											Forward = true;
											stepsReagent = IscusAPI.reagentAnalysisPosition - MotorPos;
										}
										else
										{
											Forward = false;
											stepsReagent = MotorPos - IscusAPI.reagentAnalysisPosition;
										}
										g.errorcode = IscusAPI.MoveRelativeReagent(stepsReagent, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT);
										this.reagentRackIsIdle = false;
										g.MethodNo = 56;
										// After the move the motor is set idle and the flag is
										// set. The next load or mix move, which re-homes an idle
										// rack, therefore passes through CheckReagentHome first.
										IscusAPI.SetIdleReagent();
										this.reagentRackIsIdle = true;
										errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (errorcode == 0)
										{
											this.ReagentRackHolderPosition = MotorPos;
											this.ReagentRackHolderEncoder = FalseCount;
										}
										else
										{
											g.MethodNo = 58;
											g.errorcode = errorcode;
										}
										// On an error the cache becomes uint.MaxValue, so the next
										// positioned move re-homes. This branch leaves
										// reagentRackHomed as it is.
										if (g.errorcode > 0) this.ReagentRackHolderPosition = uint.MaxValue;
									}
									else
									{
										// Without stepper racks the API moves the rack to an
										// indexed position: 1 here, 2 for load and 3 for mix.
										g.errorcode = IscusAPI.MoveReagentRack(1, g.Speed, rackCoverPattern);
									}
									break;
								case RackPosition_enum.load_position:
									if (this.RackStepperMotor)
									{
										g.errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										// Load also re-homes when reagentRackIsIdle is set, which
										// holds after an analysis move or a reagent idle command.
										if (this.ReagentRackHolderPosition != MotorPos
											|| Math.Abs((int)(this.ReagentRackHolderEncoder - FalseCount)) > MAX_DEVIATION_FOR_RACK_IN_ANALYSIS_POSITION
											|| !this.reagentRackHomed
											|| this.reagentRackIsIdle)
											if (!this.CheckReagentHome(ref g)) break;
										if (IscusAPI.reagentLoadPosition == this.ReagentRackHolderPosition)
										{
											g.MethodNo = 56;
											g.errorcode = 0;
											break;
										}
										g.errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										bool Forward;
										uint stepsReagent;
										if (IscusAPI.reagentLoadPosition > MotorPos)
										{
											Forward = true;
											stepsReagent = IscusAPI.reagentLoadPosition - MotorPos;
										}
										else
										{
											Forward = false;
											stepsReagent = MotorPos - IscusAPI.reagentLoadPosition;
										}
										g.errorcode = IscusAPI.MoveRelativeReagent(stepsReagent, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT);
										// Unlike the analysis case, no SetIdleReagent is issued
										// here and reagentRackIsIdle stays false.
										this.reagentRackIsIdle = false;
										g.MethodNo = 56;
										errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (errorcode == 0)
										{
											this.ReagentRackHolderPosition = MotorPos;
											this.ReagentRackHolderEncoder = FalseCount;
										}
										else
										{
											g.MethodNo = 58;
											g.errorcode = errorcode;
										}
										// An error here also clears reagentRackHomed, so the next
										// positioned reagent move re-homes.
										if (g.errorcode > 0)
										{
											this.ReagentRackHolderPosition = uint.MaxValue;
											this.reagentRackHomed = false;
										}
									}
									else
									{
										g.errorcode = IscusAPI.MoveReagentRack(2, g.Speed, rackCoverPattern);
									}
									break;
								case RackPosition_enum.mix_position: // mixer position
									if (this.RackStepperMotor)
									{
										g.errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										if (this.ReagentRackHolderPosition != MotorPos
											|| Math.Abs((int)(this.ReagentRackHolderEncoder - FalseCount)) > 
												MAX_DEVIATION_FOR_RACK_IN_ANALYSIS_POSITION
											|| !this.reagentRackHomed
											|| this.reagentRackIsIdle)
											if (!this.CheckReagentHome(ref g)) break;
										if (IscusAPI.reagentMixPosition == this.ReagentRackHolderPosition)
										{
											g.MethodNo = 56;
											g.errorcode = 0;
											break;
										}
										g.errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										bool Forward;
										uint stepsReagent;
										if (IscusAPI.reagentMixPosition > MotorPos)
										{
											Forward = true;
											stepsReagent = IscusAPI.reagentMixPosition - MotorPos;
										}
										else
										{
											Forward = false;
											stepsReagent = MotorPos - IscusAPI.reagentMixPosition;
										}
										g.errorcode = IscusAPI.MoveRelativeReagent(stepsReagent, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT);
										this.reagentRackIsIdle = false;
										g.MethodNo = 56;
										// Error code 2 from the mix move triggers one more move to
										// the mix position, computed from a fresh reading. Other
										// codes fall through to the cache refresh.
										switch (g.errorcode)
										{
											case 2:
												g.errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
												if (g.errorcode > 0)
												{
													g.MethodNo = 58;
													break;
												}
												if (IscusAPI.reagentMixPosition > MotorPos)
												{
													Forward = true;
													stepsReagent = IscusAPI.reagentMixPosition - MotorPos;
												}
												else
												{
													Forward = false;
													stepsReagent = MotorPos - IscusAPI.reagentMixPosition;
												}
												g.errorcode = IscusAPI.MoveRelativeReagent(stepsReagent, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT);
												this.reagentRackIsIdle = false;
												g.MethodNo = 56;
												break;
											case 0:
												break;
											case 1:
												break;
										}
										errorcode = IscusAPI.GetReagentStepMotor(ref FalseCount, ref MotorPos);
										if (errorcode == 0)
										{
											this.ReagentRackHolderPosition = MotorPos;
											this.ReagentRackHolderEncoder = FalseCount;
										}
										else
										{
											g.MethodNo = 58;
											g.errorcode = errorcode;
										}
										if (g.errorcode > 0)
										{
											this.ReagentRackHolderPosition = uint.MaxValue;
										}
									}
									else
									{
										g.errorcode = IscusAPI.MoveReagentRack(3, g.Speed, rackCoverPattern);
									}
									break;
							}
							break;


						case 2:
							g.MethodNo = 9; //move vial rack
							switch (g.theRackPosition)
							{
								case RackPosition_enum.lock_position:
								case RackPosition_enum.analysis_position:
									if (this.RackStepperMotor)
									{
										uint vialAnalysis;
										// For the vial rack, the lock and analysis positions
										// have targets of their own.
										if (g.theRackPosition == RackPosition_enum.lock_position)
											vialAnalysis = IscusAPI.vialLockPosition;
										else
											vialAnalysis = IscusAPI.vialAnalysisPosition;
										g.errorcode = IscusAPI.GetVialStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										// Same re-homing rule as the reagent analysis case, using
										// CheckVialHome.
										if (this.VialRackHolderPosition != MotorPos
											|| Math.Abs((int)(this.VialRackHolderEncoder - FalseCount)) > MAX_DEVIATION_FOR_RACK_IN_ANALYSIS_POSITION
											|| !this.vialRackHomed)
											if (!this.CheckVialHome(ref g)) break;
										// MethodNo 56 is reported here as well when the vial rack
										// is already at the target.
										if (vialAnalysis == this.VialRackHolderPosition)
										{
											g.MethodNo = 56;
											g.errorcode = 0;
											break;
										}
										g.errorcode = IscusAPI.GetVialStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 59;
											break;
										}
										bool Forward;
										uint steps;
										if (vialAnalysis > MotorPos)
										{
											Forward = true;
											steps = vialAnalysis - MotorPos;
										}
										else
										{
											Forward = false;
											steps = MotorPos - vialAnalysis;
										}
										uint hatchAndLevel = 0;
										g.errorcode = IscusAPI.MoveRelativeVial(steps, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT, ref hatchAndLevel);
										this.vialRackIsIdle = false;
										g.ChangeNotificationPattern |= hatchAndLevel;
										g.MethodNo = 57;
										// Code 2 leads to one retry from a fresh reading, and a
										// failed retry clears vialRackHomed. Code 1 and other
										// codes clear vialRackHomed and return without idling the
										// motor or refreshing the cache.
										switch (g.errorcode)
										{
											case 2:
												g.errorcode = IscusAPI.GetVialStepMotor(ref FalseCount, ref MotorPos);
												if (g.errorcode > 0)
												{
													g.MethodNo = 59;
													break;
												}
												if (vialAnalysis > MotorPos)
												{
													Forward = true;
													steps = vialAnalysis - MotorPos;
												}
												else
												{
													Forward = false;
													steps = MotorPos - vialAnalysis;
												}
												g.errorcode = IscusAPI.MoveRelativeVial(steps, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT, ref hatchAndLevel);
												this.vialRackIsIdle = false;
												g.ChangeNotificationPattern |= hatchAndLevel;
												g.MethodNo = 57;
												if (g.errorcode > 0) this.vialRackHomed = false;
												break;
											case 0:
												break;
											case 1:
											default:
												this.vialRackHomed = false;
												return;
										}

										// After a successful or retried move the vial motor is set
										// idle and vialRackIsIdle is set, so a following load move
										// re-homes first.
										IscusAPI.SetIdleVial();
										this.vialRackIsIdle = true;
										errorcode = IscusAPI.GetVialStepMotor(ref FalseCount, ref MotorPos);
										if (errorcode == 0)
										{
											this.VialRackHolderPosition = MotorPos;
											this.VialRackHolderEncoder = FalseCount;
										}
										else
										{
											g.MethodNo = 58;
											g.errorcode = errorcode;
											break;
										}
										if (g.errorcode > 0) this.VialRackHolderPosition = uint.MaxValue;
									}
									else
									{
										// Non-stepper vial rack call; it takes the notification
										// pattern by reference together with position index 1 (2
										// for load).
										g.errorcode = IscusAPI.MoveVialRack(1, g.Speed, ref g.ChangeNotificationPattern, rackCoverPattern);
									}
									break;
								case RackPosition_enum.load_position:
									if (this.RackStepperMotor)
									{
										g.errorcode = IscusAPI.GetVialStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 58;
											break;
										}
										// Load re-homes when the vial rack is idle, in addition to
										// the three conditions used for analysis.
										if (this.VialRackHolderPosition != MotorPos
											|| Math.Abs((int)(this.VialRackHolderEncoder - FalseCount)) > MAX_DEVIATION_FOR_RACK_IN_ANALYSIS_POSITION
											|| !this.vialRackHomed
											|| this.vialRackIsIdle)
											if (!this.CheckVialHome(ref g)) break;
										if (IscusAPI.vialLoadPosition == this.VialRackHolderPosition)
										{
											g.MethodNo = 56;
											g.errorcode = 0;
											break;
										}
										g.errorcode = IscusAPI.GetVialStepMotor(ref FalseCount, ref MotorPos);
										if (g.errorcode > 0)
										{
											g.MethodNo = 59;
											break;
										}
										bool Forward;
										uint steps;
										
										
										if (IscusAPI.vialLoadPosition > MotorPos)
										{
											Forward = true;
											steps = IscusAPI.vialLoadPosition - MotorPos;
										}
										else
										{
											Forward = false;
											steps = MotorPos - IscusAPI.vialLoadPosition;
										}
										// Here the notification pattern is passed to
										// MoveRelativeVial by reference directly, instead of
										// through a local that is OR-ed in.
										g.errorcode = IscusAPI.MoveRelativeVial(steps, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT, ref g.ChangeNotificationPattern);
										this.vialRackIsIdle = false;
										g.MethodNo = 57;
										errorcode = IscusAPI.GetVialStepMotor(ref FalseCount, ref MotorPos);
										if (errorcode == 0)
										{
											this.VialRackHolderPosition = MotorPos;
											this.VialRackHolderEncoder = FalseCount;
										}
										else
										{
											g.MethodNo = 58;
											g.errorcode = errorcode;
											break;
										}
										// An error clears both the cache and vialRackHomed, which
										// forces CheckVialHome on the next positioned vial move.
										if (g.errorcode > 0)
										{
											this.VialRackHolderPosition = uint.MaxValue;
											this.vialRackHomed = false;
										}
									}
									else
									{
										g.errorcode = IscusAPI.MoveVialRack(2, g.Speed, ref g.ChangeNotificationPattern, rackCoverPattern);
									}
									break;

							}
							break;
					}
				}
			}
			else if (aCommand is ConfigMeasureCommand)
			{
				// Configures a measurement source. This branch and the non-motion branches after
				// it run without the motor lock.
				ConfigMeasureCommand g = aCommand as ConfigMeasureCommand;
				switch (g.aMeasurementSource)
				{
					case MeasurementSource.detector_signal_sensor:
						g.errorcode = IscusAPI.ConfigDetecSig(g.TimeSlot);
						g.MethodNo = 14;
						break;
					case MeasurementSource.detector_temperature_sensor:
						// These sources are configured with a fixed argument of 200; only the
						// detector signal takes the command's TimeSlot.
						g.errorcode = IscusAPI.ConfigDetecTemp(200);
						g.MethodNo = 15;
						break;
					case MeasurementSource.voltage_reference:
						g.errorcode = IscusAPI.ConfigRefVoltage(200);
						g.MethodNo = 16;
						break;
					case MeasurementSource.voltage_5:
						g.errorcode = IscusAPI.Config5V(200);
						g.MethodNo = 17;
						break;
					case MeasurementSource.voltage_24:
						g.errorcode = IscusAPI.Config24V(200);
						g.MethodNo = 18;
						break;
					case MeasurementSource.voltage_0:
						g.errorcode = IscusAPI.Config0V(200);
						g.MethodNo = 19;
						break;
                    case MeasurementSource.chassis_temperature_sensor:
						g.errorcode = IscusAPI.ConfigTemp(200);
						g.MethodNo = 20;
						break;
				}
			}
			else if (aCommand is GetMeasurementCommand)
			{
				GetMeasurementCommand g = aCommand as GetMeasurementCommand;
				// The buffers are sized by NoOfReadings. The detector branch fills and converts
				// every reading; the other sources read one value into element 0, which needs
				// NoOfReadings of at least 1, or the index throws IndexOutOfRangeException.
				// g.Values and g.Times must hold at least NoOfReadings elements.
				double[] val = new double[g.NoOfReadings];
				uint[] timeVal = new uint[g.NoOfReadings];
				switch (g.theMeasurementSource)
				{
					case MeasurementSource.detector_signal_sensor:
						g.errorcode = IscusAPI.GetDetecSig(val, g.NoOfReadings, timeVal);
						for (int i = 0; i < val.GetLength(0); i++)
						{
							// Detector voltages become counts through DetectorFromDouble; times
							// are copied unchanged.
							g.Values[i] = DetectorFromDouble(val[i]);
							g.Times[i] = timeVal[i];
						}
						g.MethodNo = 21;
						break;
					case MeasurementSource.detector_temperature_sensor:
						g.errorcode = IscusAPI.GetDetecTemp(ref val[0], ref g.Times[0]);
						// Temperature sources go through ToTemperature and voltage sources through
						// FromDouble.
						g.Values[0] = this.ToTemperature(val[0]);
						g.MethodNo = 22;
						break;
					case MeasurementSource.voltage_reference:
						g.errorcode = IscusAPI.GetRefVoltage(ref val[0], ref g.Times[0]);
						g.Values[0] = this.FromDouble(val[0]);
						g.MethodNo = 23;
						break;
					case MeasurementSource.voltage_5:
						g.errorcode = IscusAPI.Get5V(ref val[0], ref g.Times[0]);
						g.Values[0] = this.FromDouble(val[0]);
						g.MethodNo = 24;
						break;
					case MeasurementSource.voltage_24:
						g.errorcode = IscusAPI.Get24V(ref val[0], ref g.Times[0]);
						g.Values[0] = this.FromDouble(val[0]);
						g.MethodNo = 25;
						break;
					case MeasurementSource.voltage_0:
						g.errorcode = IscusAPI.Get0V(ref val[0], ref g.Times[0]);
						g.Values[0] = this.FromDouble(val[0]);
						g.MethodNo = 26;
						break;
					case MeasurementSource.chassis_temperature_sensor:
						g.errorcode = IscusAPI.GetTemp(ref val[0], ref g.Times[0]);
						g.Values[0] = this.ToTemperature(val[0]);
						g.MethodNo = 27;
						break;
				}
			}
			else if (aCommand is SetWavelengthCommand)
			{
				SetWavelengthCommand g = aCommand as SetWavelengthCommand;
				// Wavelength names map to API codes Black 0, VIS 1 and UV 2. MethodNo 28 is set
				// whichever branch ran.
				switch (g.theWavelength)
				{
					case WavelengthNames.WavelengthBlack:
						// An unlisted wavelength leaves the error code at 0.
						g.errorcode = IscusAPI.SetWaveLength(0);
						break;
					case WavelengthNames.WavelengthUV:
						g.errorcode = IscusAPI.SetWaveLength(2);
						break;
					case WavelengthNames.WavelengthVIS:
						g.errorcode = IscusAPI.SetWaveLength(1);
						break;
				}
				g.MethodNo = 28;
			}
			else if (aCommand is SetFanCommand)
			{
				SetFanCommand g = aCommand as SetFanCommand;
				g.errorcode = IscusAPI.SetFan(g.Speed);
				g.MethodNo = 29;
			}
			else if (aCommand is GetVialStatusCommand)
			{
				GetVialStatusCommand g = aCommand as GetVialStatusCommand;
				// Vial status and binary inputs are written straight into the command's pattern
				// fields by reference.
				g.errorcode = IscusAPI.GetVialStatus(ref g.StatusPattern);
				g.MethodNo = 30;
			}
			else if (aCommand is RunWastePumpCommand)
			{
				RunWastePumpCommand g = aCommand as RunWastePumpCommand;
				// The waste pump runs at the command's speed with a fixed second argument of 5000.
				g.errorcode = IscusAPI.RunWastePump(g.Speed, 5000);
				g.MethodNo = 31;
			}
			else if (aCommand is SetWashValveCommand)
			{
				SetWashValveCommand g = aCommand as SetWashValveCommand;
				// The valve argument is the negation of loadingWashSyringe, so loading passes
				// false.
				g.errorcode = IscusAPI.SetMagneticValve(!g.loadingWashSyringe);
				g.MethodNo = 32;
			}
			else if (aCommand is GetBinaryInCommand)
			{
				GetBinaryInCommand g = aCommand as GetBinaryInCommand;
				g.errorcode = IscusAPI.GetBinaryIn(ref g.ValuePattern);
				g.MethodNo = 34;
			}
			else if (aCommand is GetVersionCommand)
			{
				GetVersionCommand g = aCommand as GetVersionCommand;
				// Version words arrive in a 128-element buffer, which becomes the command's
				// HardwareVersion.
				ushort[] readData = new ushort[128];
				g.errorcode = IscusAPI.GetVersion(readData);
				g.HardwareVersion = readData;
				g.MethodNo = 35;
			}
			else if (aCommand is AbortCommand)
			{
				AbortCommand g = aCommand as AbortCommand;
				// Abort is called with the mask 0x1FF, the same mask used before a reset.
				g.errorcode = IscusAPI.Abort(0x1FF);
				g.MethodNo = 36;
			}
			else if (aCommand is ResetCommand)
			{
				ResetCommand g = aCommand as ResetCommand;
				// Reset runs in finally, so it is attempted even if Abort throws, and any
				// exception from Abort still propagates afterwards. The Abort result is discarded,
				// only the Reset code is returned, and no MethodNo is set.
				try
				{
					IscusAPI.Abort(0x1FF);
				}
				finally
				{
					g.errorcode = IscusAPI.Reset();
				}
			}
			else if (aCommand is MixReagentCommand)
			{
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					MixReagentCommand g = aCommand as MixReagentCommand;


					// Stepper mixing moves the reagent rack between the mix and analysis positions
					// g.Tilts times. A failure returns at once with the API code and MethodNo 54
					// (homing), 58 (position read) or 56 (move). The lock is released on these
					// returns because lock exits in a finally.
					if (this.RackStepperMotor)
					{
						if (!this.reagentRackHomed)
						{
							g.errorcode = IscusAPI.GoToHomeReagent(g.Speed, g.Ramp, STEPSIZE_DEFAULT);
							if (g.errorcode > 0)
							{
								g.MethodNo = 54;
								return;
							}
						}
						this.reagentRackHomed = true;
						uint ReagentMotorPosition = 0, ReagentEncoder = 0;


						// Zero or negative Tilts run no iteration and report errorcode 0 with
						// MethodNo 38. This loop does not refresh ReagentRackHolderPosition, so
						// the next MoveRackCommand compares the older cache with the reading.
						for (long i = g.Tilts; i > 0; --i)
						{
							g.errorcode = IscusAPI.GetReagentStepMotor(ref ReagentEncoder, ref ReagentMotorPosition);
							if (g.errorcode > 0)
							{
								g.MethodNo = 58;
								return;
							}
							bool Forward;
							uint stepsReagent;
							if (IscusAPI.reagentMixPosition > ReagentMotorPosition)
							{
								Forward = true;
								stepsReagent = IscusAPI.reagentMixPosition - ReagentMotorPosition;
							}
							else
							{
								Forward = false;
								stepsReagent = ReagentMotorPosition - IscusAPI.reagentMixPosition;
							}
							g.errorcode = IscusAPI.MoveRelativeReagent(stepsReagent, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT);
							this.reagentRackIsIdle = false;
							// Code 2 gives one retry toward the mix position from a new reading,
							// code 0 continues, and any other code returns with MethodNo 56.
							switch (g.errorcode)
							{
								case 2:
									g.errorcode = IscusAPI.GetReagentStepMotor(ref ReagentEncoder, ref ReagentMotorPosition);
									if (g.errorcode > 0)
									{
										g.MethodNo = 58;
										return;
									}
									if (IscusAPI.reagentMixPosition > ReagentMotorPosition)
									{
										Forward = true;
										stepsReagent = IscusAPI.reagentMixPosition - ReagentMotorPosition;
									}
									else
									{
										Forward = false;
										stepsReagent = ReagentMotorPosition - IscusAPI.reagentMixPosition;
									}
									g.errorcode = IscusAPI.MoveRelativeReagent(stepsReagent, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT);
									this.reagentRackIsIdle = false;
									break;
								case 0:
									break;
								default:
									g.MethodNo = 56;
									return;
							}
							if (g.errorcode > 0)
							{
								g.MethodNo = 56;
								return;
							}
							g.errorcode = IscusAPI.GetReagentStepMotor(ref ReagentEncoder, ref ReagentMotorPosition);
							if (g.errorcode > 0)
							{
								g.MethodNo = 58;
								return;
							}
							// Each tilt ends with a move back to reagentAnalysisPosition, computed
							// from a fresh reading.
							if (IscusAPI.reagentAnalysisPosition > ReagentMotorPosition)
							{
								Forward = true;
								stepsReagent = IscusAPI.reagentAnalysisPosition - ReagentMotorPosition;
							}
							else
							{
								Forward = false;
								stepsReagent = ReagentMotorPosition - IscusAPI.reagentAnalysisPosition;
							}
							g.errorcode = IscusAPI.MoveRelativeReagent(stepsReagent, g.Speed, g.Ramp, Forward, STEPSIZE_DEFAULT);
							this.reagentRackIsIdle = false;
							if (g.errorcode > 0)
							{
								g.MethodNo = 56;
								return;
							}
						}
					}
					else
					{
						// Without stepper racks, one API call performs all tilts with the
						// command's timeout.
						g.errorcode = IscusAPI.MixReagent(g.Speed, g.Tilts, g.Timeout);
					}
					g.MethodNo = 38;
				}
			}
			else if (aCommand is GetMotorPositionCommand)
			{
				// Direct position query without the motor lock. Reagent and vial report MethodNo
				// 58 and 59, numbers the rack branches also use for failed position reads.
				GetMotorPositionCommand g = aCommand as GetMotorPositionCommand;
				uint aPos = 0;
				switch (g.motor)
				{
					case Motors.DirectionXMotor:
						g.errorcode = IscusAPI.GetXStepMotor(ref g.Encoder, ref aPos);
						g.Position = aPos;
						g.MethodNo = 39;
						break;
					case Motors.DirectionZMotor:
						g.errorcode = IscusAPI.GetZStepMotor(ref g.Encoder, ref aPos);
						g.Position = aPos;
						g.MethodNo = 40;
						break;
					case Motors.PipettingSyringeMotor:
						g.errorcode = IscusAPI.GetSyrStepMotor(ref g.Encoder, ref aPos);
						g.Position = aPos;
						g.MethodNo = 41;
						break;
					case Motors.WashSyringeMotor:
						g.errorcode = IscusAPI.GetWashStepMotor(ref g.Encoder, ref aPos);
						g.Position = aPos;
						g.MethodNo = 42;
						break;
					case Motors.ReagentHolderMotor:
						g.errorcode = IscusAPI.GetReagentStepMotor(ref g.Encoder, ref aPos);
						g.Position = aPos;
						g.MethodNo = 58;
						break;

					case Motors.VialHolderMotor:
						g.errorcode = IscusAPI.GetVialStepMotor(ref g.Encoder, ref aPos);
						g.Position = aPos;
						g.MethodNo = 59;
						break;
				}
			}
			else if (aCommand is UpdateStepperMotorPositionCommand)
			{
				// Replaces one stored rack target and clears that rack's homed flag, so its next
				// positioned move re-homes before heading to the new value. An unknown selector
				// returns errorcode 1.
				aCommand.errorcode = 0;
				switch (((UpdateStepperMotorPositionCommand)aCommand).MotorPositionToChange)
				{
					case UpdateStepperMotorPositionCommand.MotorPosition.reagentMixPosition:
						IscusAPI.reagentMixPosition = ((UpdateStepperMotorPositionCommand)aCommand).NewValue;
						this.reagentRackHomed = false;
						break;
					case UpdateStepperMotorPositionCommand.MotorPosition.reagentAnalysisPosition:
						IscusAPI.reagentAnalysisPosition = ((UpdateStepperMotorPositionCommand)aCommand).NewValue;
						this.reagentRackHomed = false;
						break;
					case UpdateStepperMotorPositionCommand.MotorPosition.reagentLoadPosition:
						IscusAPI.reagentLoadPosition = ((UpdateStepperMotorPositionCommand)aCommand).NewValue;
						this.reagentRackHomed = false;
						break;
					case UpdateStepperMotorPositionCommand.MotorPosition.vialAnalysisPosition:
						IscusAPI.vialAnalysisPosition = ((UpdateStepperMotorPositionCommand)aCommand).NewValue;
						this.vialRackHomed = false;
						break;
					case UpdateStepperMotorPositionCommand.MotorPosition.vialLoadPosition:
						IscusAPI.vialLoadPosition = ((UpdateStepperMotorPositionCommand)aCommand).NewValue;
						this.vialRackHomed = false;
						break;
					case UpdateStepperMotorPositionCommand.MotorPosition.vialLockPosition:
						IscusAPI.vialLockPosition = ((UpdateStepperMotorPositionCommand)aCommand).NewValue;
						this.vialRackHomed = false;
						break;
					default:
						aCommand.errorcode = 1;
						break;
				}
			}
			else if (aCommand is InitializeCommand)
			{
				// Other callers wait at WaitOne while this runs, and the finally block sets the
				// event again even if an API call throws.
				this.initializationSemaphore.Reset();
				try
				{
					// The cannula and syringe caches restart at 0; the rack position caches are
					// not reset here.
					this.XPosition = 0;
					this.ZPosition = 0;
					this.SyrPosition = 0;
					this.WashPosition = 0;
					this.XEncoder = 0;
					this.ZEncoder = 0;
					this.SyrEncoder = 0;
					this.WashEncoder = 0;
					// The rack-stepper subclass is tested first inside this branch. It sets
					// RackStepperMotor, loads the six rack targets from the command whatever
					// Initialize returned, and clears both homed flags.
					if (aCommand is InitializeCommandRackStepper)
					{
						InitializeCommand g = aCommand as InitializeCommand;
						g.errorcode = IscusAPI.Initialize();
						g.MethodNo = 44;
						this.RackStepperMotor = true;
						IscusAPI.reagentMixPosition = ((InitializeCommandRackStepper)aCommand).reagentMixPosition;
						IscusAPI.reagentAnalysisPosition = ((InitializeCommandRackStepper)aCommand).reagentAnalysisPosition;
						IscusAPI.reagentLoadPosition = ((InitializeCommandRackStepper)aCommand).reagentLoadPosition;
						IscusAPI.vialAnalysisPosition = ((InitializeCommandRackStepper)aCommand).vialAnalysisPosition;
						IscusAPI.vialLoadPosition = ((InitializeCommandRackStepper)aCommand).vialLoadPosition;
						IscusAPI.vialLockPosition = ((InitializeCommandRackStepper)aCommand).vialLockPosition;
						this.vialRackHomed = false;
						this.reagentRackHomed = false;
						// After a successful initialize, the version is read into a scratch
						// GetVersionCommand.
						if (g.errorcode == 0)
						{
							GetVersionCommand versionCheck = new GetVersionCommand();
							ushort[] readData = new ushort[128];
							versionCheck.errorcode = IscusAPI.GetVersion(readData);
							versionCheck.HardwareVersion = readData;
							versionCheck.HardwareVersionString.Equals(FIRMWARE_VERSION_STEPPER_MOTOR);
							IscusAPI.SetLCDBacklight(100); //Anzeige heller für den Servicetechniker
						}
					}
					else
					{
						// A plain InitializeCommand selects the non-stepper rack calls and leaves
						// the stored rack targets and homed flags untouched.
						InitializeCommand g = aCommand as InitializeCommand;
						g.errorcode = IscusAPI.Initialize();
						g.MethodNo = 44;
						this.RackStepperMotor = false;
						if (g.errorcode == 0)
						{
							GetVersionCommand versionCheck = new GetVersionCommand();
							ushort[] readData = new ushort[128];
							versionCheck.errorcode = IscusAPI.GetVersion(readData);
							versionCheck.HardwareVersion = readData;
							versionCheck.HardwareVersionString.Equals(FIRMWARE_VERSION_DC_MOTOR);
						}
					}
				}
				finally
				{
					this.initializationSemaphore.Set();
				}
			}
			else if (aCommand is CalibrateCommand)
			{
				CalibrateCommand g = aCommand as CalibrateCommand;
				g.errorcode = IscusAPI.Calibrate();
				g.MethodNo = 45;
			}
			else if (aCommand is MotorSetIdleCommand)
			{
				lock (OnlyOneStepperMotorAtTheTimeConstraint)
				{
					// Idle commands: X, Z and the pipetting syringe call the API directly, while
					// wash, reagent and vial need RackStepperMotor. Without it the wash case keeps
					// errorcode 0, and reagent and vial report 1.
					MotorSetIdleCommand g = aCommand as MotorSetIdleCommand;
					switch (g.motor)
					{
						case Motors.DirectionXMotor:
							g.errorcode = IscusAPI.SetIdleX();
							g.MethodNo = 48;
							break;
						case Motors.DirectionZMotor:
							g.errorcode = IscusAPI.SetIdleZ();
							g.MethodNo = 49;
							break;
						case Motors.PipettingSyringeMotor:
							g.errorcode = IscusAPI.SetIdleSyringe();
							g.MethodNo = 50;
							break;
						case Motors.WashSyringeMotor:
							if (this.RackStepperMotor)
								g.errorcode = IscusAPI.SetIdleWash();
							g.MethodNo = 51;
							break;
						case Motors.ReagentHolderMotor:
							if (this.RackStepperMotor)
							{
								g.errorcode = IscusAPI.SetIdleReagent();
								this.reagentRackIsIdle = true;
							}
							else
							{
								g.errorcode = 1;
							}
							g.MethodNo = 52;
							break;

						case Motors.VialHolderMotor:
							if (this.RackStepperMotor)
							{
								g.errorcode = IscusAPI.SetIdleVial();
								this.vialRackIsIdle = true;
							}
							else
							{
								g.errorcode = 1;
							}
							g.MethodNo = 53;
							break;
					}
				}
			}
			else
			{
				// Unrecognised command types report 255 without an API call.
				aCommand.errorcode = 255;

			}
		}


		#endregion

	}
}
