using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using System.Threading;

namespace MILEDEX.DeviceProxies
{
    /// <summary>
    /// Execution flag that EmptySyringe hands to MachineController.RunCommand in the place of
    /// its retry count.
    /// </summary>
    internal enum CommandExecutionFlag { NoNewTipFlag }

    /// <summary>
    /// This class represents the proxy class of the hardware pipetting syringe.
    /// It allows all high-level syringe functionalities, which are translated into
    /// syringe commands.
    /// </summary>
    internal class PipettingPump : AbstractSyringePump
    {
        internal const int DEFAULT_WAIT_AFTERASPIRATE_PASS_TIP = 0;
        internal const int DEFAULT_WAIT_AFTER_ASPIRATE = 3000;

        internal bool AllowErrorCheck
        {
            get { return _allowErrorCheck; }
            set { _allowErrorCheck = value; }
        }
        private bool _allowErrorCheck = true;
        internal uint TipVolume = 10;	//Volume DIP TIP

        // The pump can run at different speeds
        internal const int FLUSH_SPEED = 400;
        // depending on the phase it flushes either the cell (normal)
        // or the tip (speedLow)
        internal uint SpeedLow,
                       RampLow,
                       SpeedVerySlow,
                       RampVerySlow;
        /*
        Syringe factor
         */
        internal override double Factor_deciul_to_usteps
        {
            // The setter derives the syringe size from the factor and pushes the factor on to the
            // command classes, so it must be set before sizes or commands are used.
            get { return _Factor_deciul_to_usteps; }
            set
            {
                _Factor_deciul_to_usteps = value;
                // secure consistency between actual pipetting syringe size and calibration factor processed by PC
                if (_Factor_deciul_to_usteps > 3000)
                {
                    // A factor above 3000 maps to the 100 syringe, above 1000 to 250, and anything
                    // else to 500. The boundaries are exclusive, so exactly 1000 gives 500.
                    PipettingSyringeSize = 100;
                }
                else if (_Factor_deciul_to_usteps > 1000)
                {
                    PipettingSyringeSize = 250;
                }
                else
                {
                    PipettingSyringeSize = 500;
                }
                // used to Compare isFinished
                AspirateCommand.Factor_Pipettor_ul_To_uStep = this.Factor_deciul_to_usteps * 10;
                DispenseCommand.Factor_Pipettor_ul_To_uStep = this.Factor_deciul_to_usteps * 10;
            }
        }

        private static PipettingPump uniqueInstance;
        private PipettingPump() { }

        /// <summary>
        /// This function helps to set two variables inside the command data
        /// This routine sets Runmotordata depending on the pipettor speed setting Run Speed and Ramp
        /// </summary>
        /// <param name="runMotor"></param>
        /// <param name="aSpeed"></param>
        private void SetSpeedAndRamp(RunMotorCommand runMotor, Speed aSpeed, bool aspirate)
        {
            // sFlush always uses the fixed FLUSH_SPEED with the dispense ramp, whatever the
            // direction. Any other value leaves the command's speed and ramp at its own defaults.
            switch (aSpeed)
            {
                case Speed.sFlush:
                    runMotor.Speed = FLUSH_SPEED;
                    runMotor.Ramp = RampDispense;
                    break;
                case Speed.sNormal:
                    if (aspirate)
                    {
                        runMotor.Speed = SpeedAspirate;
                        runMotor.Ramp = RampAspirate;
                    }
                    else
                    {
                        runMotor.Speed = SpeedDispense;
                        runMotor.Ramp = RampDispense;
                    }
                    break;
                case Speed.sLow:
                    runMotor.Speed = SpeedLow;
                    runMotor.Ramp = RampLow;
                    break;
                case Speed.sVerySlow:
                    runMotor.Speed = SpeedVerySlow;
                    runMotor.Ramp = RampVerySlow;
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// Homes the plunger, which pushes out everything in the syringe. NoNewTipFlag is passed to
        /// the controller for this move only.
        /// </summary>
        internal HardwareCommandResult EmptySyringe(Speed aSpeed)
        {
            SendSimpleStatusRI(SimpleStatusRI.StatusString.sPipettorMove);

            GoToHomeSyringeCommand cmd = new GoToHomeSyringeCommand();
            SetSpeedAndRamp(cmd, aSpeed, false);
            cmd.AllowErrorCheck = this.AllowErrorCheck;
            HardwareCommandResult HWcmdResult = HardwareCommandResult.All_OK;
            theMachineController.RunCommand(cmd, (uint)CommandExecutionFlag.NoNewTipFlag, ref HWcmdResult);

            return HWcmdResult;
        }

        /// <summary>
        /// Empty syringe at flush speed.
        /// Note: it does not matter whether the syringe is flush or dip speed type.
        /// Affects flush cell, dip tip.
        /// </summary>
        /// <returns></returns>
        internal HardwareCommandResult Reset()
        {
            // Flush speed is used whichever syringe type is fitted.
            return EmptySyringe(Speed.sFlush);
        }

        public enum Speed
        {
            sNormal,
            sLow,
            sVerySlow,
            sFlush
        };

        /// <summary>
        /// This implements a Dispense command
        /// </summary>
        /// <param name="Volume">Volume in units of 0.1 microLiter</param>
        /// <param name="aSpeed"> Speed can be LOW=1 or Normal=0 </param>
        internal HardwareCommandResult Dispense(uint Volume, Speed aSpeed)
        {
            // Unlike Aspirate and EmptySyringe, AllowErrorCheck is not copied onto this command.
            SendSimpleStatusRI(SimpleStatusRI.StatusString.sPipettorMove);

            DispenseCommand cmd = new DispenseCommand();
            SetSpeedAndRamp(cmd, aSpeed, false);
            cmd.Steps = Steps(Volume);
            HardwareCommandResult HWcmdResult = HardwareCommandResult.All_OK;
            theMachineController.RunCommand(cmd, 0, ref HWcmdResult);

            return    HWcmdResult;
        }

        internal HardwareCommandResult Aspirate(uint Volume, Speed aSpeed, int sleepTime)
        {
            SendSimpleStatusRI(SimpleStatusRI.StatusString.sPipettorAspirate);
            // Any aspiration marks the cell dirty before the move is even attempted.
            Machine.GetUniqueInstance().measurementDevice.theCell.IsDirty = true;

            AspirateCommand cmd = new AspirateCommand();
            SetSpeedAndRamp(cmd, aSpeed, true);
            cmd.Steps = Steps(Volume);
            cmd.AllowErrorCheck = this.AllowErrorCheck;
            HardwareCommandResult HWcmdResult = HardwareCommandResult.All_OK;

            theMachineController.RunCommand(cmd, 0, ref HWcmdResult);
            // The wait is skipped for zero or negative sleepTime, and it runs even if the command
            // reported an error.
            if (sleepTime > 0)
            {
                Thread.Sleep(sleepTime);
            }
            return HWcmdResult;
        }
        internal override HardwareCommandResult AspirateToReducePlay()
        {
            // Scales 30 deciul with the syringe size; 100 gives 6, 250 gives 15, 500 gives 30.
            // Integer division truncates.
            uint steps = 30 * PipettingSyringeSize / 500;
            return Aspirate(steps, Speed.sLow, DEFAULT_WAIT_AFTER_ASPIRATE);
        }

        /// <summary>
        /// Method to get the unique pipetting syringe object.
        /// </summary>
        /// <returns></returns>
        internal static PipettingPump GetUniqueInstance()
        {
            // Lazy singleton without locking, so the first call is assumed to happen on one thread
            // only.
            if (uniqueInstance == null)
            {
                uniqueInstance = new PipettingPump();
            }

            return uniqueInstance;
        }
    }
}
