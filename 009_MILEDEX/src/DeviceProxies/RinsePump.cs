/*
 * Controls the wash syringe and the wash valve, which connects the syringe to either the rinse
 * container or the cannula. One shared instance comes from GetUniqueInstance. Each move is built
 * as a syringe command and run through theMachineController. Step results are cast to Int32 and
 * OR-ed together, so a flag raised by any step reaches the caller. Reset fetches the wash valve
 * from Machine and has to run before Pump or the OpenValve methods, which use the valve without
 * checking it. Fixed sleeps after valve changes and strokes let the liquid settle.
 */
using System;
using System.Threading;

using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.Common;
using MILEDEX.Exceptions;
using MILEDEX.AdapterLibrary;

using MILEDEX.Commands;

namespace MILEDEX.DeviceProxies
{
    class RinsePump : AbstractSyringePump
    {
        /// <summary>
        /// Settling delays: 1 s after a valve change, and 3 s after an aspirate or a dispense
        /// stroke.
        /// </summary>
        internal const Int32 NIVELLATION_TIME_AFTER_VALVE_CHANGE_MS = 1 * 1000;
        internal const Int32 NIVELLATION_TIME_AFTER_VALVE_ASPIRATE_MS = 1 * 3000;
        internal const Int32 NIVELLATION_TIME_AFTER_VALVE_DISPENSE_MS = 1 * 3000;

        private WashValve theWashValve;
        /// <summary>
        /// Created lazily by GetUniqueInstance; the private constructor stops other code from
        /// making more instances.
        /// </summary>
        private static RinsePump uniqueInstance;

        internal Int32 OpenValveToCannula(Boolean doWait)
        {
            Int32 returnResult = (Int32)theWashValve.OpenToCannula();
            if (doWait)
            {
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_CHANGE_MS);
            }
            return returnResult;
        }

        internal Int32 OpenValveToRinse(Boolean doWait)
        {
            Int32 returnResult = (Int32)theWashValve.OpenToRinseContainer();
            if (doWait)
            {
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_CHANGE_MS);
            }
            return returnResult;
        }

        /// <summary>
        /// Used in place of the aspirate and dispense settings when Aspirate or Dispense is called
        /// with normalSpeed true, as AspirateToReducePlay does.
        /// </summary>
        internal UInt32 SpeedNormal = 283;
        internal UInt32 RampNormal = 2000;

        private void SetSpeedAndRampAspirate(RunMotorCommand rmCmd)
        {
            rmCmd.Speed = this.SpeedAspirate;
            rmCmd.Ramp = this.RampAspirate;
        }

        private void SetSpeedAndRampDispense(RunMotorCommand rmCmd)
        {
            rmCmd.Speed = this.SpeedDispense;
            rmCmd.Ramp = this.RampDispense;
        }

        /// <summary>
        /// Copied onto the go-home and aspirate commands built below.
        /// </summary>
        private Boolean _allowErrorCheck = true;
        internal Boolean AllowErrorCheck
        {
            set { _allowErrorCheck = value; }
            get { return _allowErrorCheck; }
        }

        internal HardwareCommandResult DoGotoHome()
        {
            // Whether play is reduced after homing follows UseRinsePumpForCenterVolume.
            return DoGotoHome(UseRinsePumpForCenterVolume());
        }

        /// <summary>
        /// Homes the wash syringe at dispense speed, which Pump uses as its dispense stroke after
        /// opening the valve to the cannula.
        /// </summary>
        internal HardwareCommandResult DoGotoHome(Boolean reducePlay)
        {
            GoToHomeSyringeCommand mp_GoToHome = new GoToHomeSyringeCommand();
            mp_GoToHome.theSyringeMotor = SyringeMotor.washSyringe;
            SetSpeedAndRampDispense(mp_GoToHome);
            mp_GoToHome.AllowErrorCheck = AllowErrorCheck;
            HardwareCommandResult theResult = HardwareCommandResult.All_OK;
            theMachineController.RunCommand(mp_GoToHome, 2, ref theResult);
            Int32 returnResult = (Int32)theResult;

            // With reducePlay, a small normal-speed aspirate and a switch to the cannula follow
            // the homing; without it, the syringe motor is set idle instead.
            if (reducePlay)
            {
                returnResult |= (Int32)AspirateToReducePlay();
            }
            else
            {
                MotorSetIdleCommand theCommand = new MotorSetIdleCommand();
                theCommand.motor = Motors.WashSyringeMotor;
                theCommand.errorcode = Command.NO_ERROR;
                theMachineController.RunCommand(theCommand, 0, ref theResult);
                returnResult |= (Int32)theResult;
            }
            return (HardwareCommandResult)returnResult;
        }

        /// <summary>
        /// If the aspirate throws, the syringe is homed and the aspirate retried once; a successful
        /// retry is reported as recovered_but_OK, and a second failure propagates to the caller.
        /// </summary>
        private HardwareCommandResult DoAspirate(UInt32 aVolume)
        {
            AspirateCommand mp_Aspirate = new AspirateCommand();
            SetSpeedAndRampAspirate(mp_Aspirate);
            mp_Aspirate.theSyringeMotor = SyringeMotor.washSyringe;
            mp_Aspirate.Steps = Steps(aVolume);
            mp_Aspirate.AllowErrorCheck = AllowErrorCheck;
            HardwareCommandResult theResult = HardwareCommandResult.All_OK;


            try
            {
                theMachineController.RunCommand(mp_Aspirate, 0, ref theResult);
            }
            catch
            {
                DoGotoHome();
                theMachineController.RunCommand(mp_Aspirate, 0, ref theResult);
                theResult = HardwareCommandResult.recovered_but_OK;
            }

            return theResult;
        }

        /// <summary>
        /// Runs one fill-and-empty cycle: valve to the rinse container, aspirate aVolume, valve to
        /// the cannula, then home to push the liquid out. The sleeps alone add up to 1+3+1+3 = 8 s,
        /// plus 1 s more when the finally block switches the valve back.
        /// </summary>
        internal HardwareCommandResult Pump(UInt32 aVolume)
        {
            Int32 returnResult = 0;
            try
            {
                SendSimpleStatusRI(SimpleStatusRI.StatusString.soFILLSY);

                returnResult |= (Int32)theWashValve.OpenToRinseContainer(); //PodD!!!
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_CHANGE_MS);
                returnResult |= (Int32)DoAspirate(aVolume);
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_ASPIRATE_MS);

                SendSimpleStatusRI(SimpleStatusRI.StatusString.soDISPSY);
                returnResult |= (Int32)theWashValve.OpenToCannula();
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_CHANGE_MS);
                returnResult |= (Int32)DoGotoHome();
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_DISPENSE_MS);
            }
            finally
            {
                // Runs even after an exception and leaves the valve at the rinse container, unless
                // the rinse pump is used for the center volume.
                if (!UseRinsePumpForCenterVolume())
                {
                    returnResult |= (Int32)theWashValve.OpenToRinseContainer(); //Podd

                    Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_CHANGE_MS);
                }
            }
            return (HardwareCommandResult)returnResult;

        }

        internal HardwareCommandResult Reset()
        {
            Int32 returnResult = 0;
            // The wash valve is fetched here on first use; the other methods depend on this.
            if (theWashValve == null)
            {
                theWashValve = Machine.GetUniqueInstance().theWashValve;
            }
            try
            {
                returnResult |= (Int32)theWashValve.OpenToCannula();
                returnResult |= (Int32)DoGotoHome();
            }
            finally
            {
                if (!UseRinsePumpForCenterVolume())
                {
                    returnResult |= (Int32)theWashValve.OpenToRinseContainer();
                }
            }
            return (HardwareCommandResult)returnResult;
        }

        internal HardwareCommandResult Aspirate(UInt32 aVolume)
        {
            return Aspirate(aVolume, false, false);
        }

        /// <summary>
        /// normalSpeed chooses SpeedNormal and RampNormal (283 and 2000) over the aspirate
        /// settings; doWait adds the 3 s settling delay.
        /// </summary>
        internal HardwareCommandResult Aspirate(UInt32 aVolume, Boolean normalSpeed, Boolean doWait)
        {
            AspirateCommand mp_Aspirate = new AspirateCommand();
            if (normalSpeed)
            {
                mp_Aspirate.Speed = (UInt32)SpeedNormal;
                mp_Aspirate.Ramp = (UInt32)RampNormal;
            }
            else
            {
                SetSpeedAndRampAspirate(mp_Aspirate);
            }
            mp_Aspirate.theSyringeMotor = SyringeMotor.washSyringe;
            mp_Aspirate.Steps = Steps(aVolume);
            mp_Aspirate.AllowErrorCheck = AllowErrorCheck;
            HardwareCommandResult theResult = HardwareCommandResult.All_OK;


            theMachineController.RunCommand(mp_Aspirate, 0, ref theResult);

            if (doWait)
            {
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_ASPIRATE_MS);
            }
            return theResult;
        }

        internal HardwareCommandResult Dispense(UInt32 aVolume)
        {
            return Dispense(aVolume, false, false);
        }

        /// <summary>
        /// normalSpeed chooses SpeedNormal and RampNormal over the dispense settings; doWait adds
        /// the 3 s settling delay.
        /// </summary>
        internal HardwareCommandResult Dispense(UInt32 aVolume, Boolean normalSpeed, Boolean doWait)
        {
            DispenseCommand mp_Dispense = new DispenseCommand();
            if (normalSpeed)
            {
                mp_Dispense.Speed = (UInt32)SpeedNormal;
                mp_Dispense.Ramp = (UInt32)RampNormal;
            }
            else
            {
                SetSpeedAndRampDispense(mp_Dispense);
            }
            mp_Dispense.theSyringeMotor = SyringeMotor.washSyringe;
            mp_Dispense.Steps = Steps(aVolume);
            HardwareCommandResult theResult = HardwareCommandResult.All_OK;

            theMachineController.RunCommand(mp_Dispense, 0, ref theResult);

            if (doWait)
            {
                Thread.Sleep(NIVELLATION_TIME_AFTER_VALVE_DISPENSE_MS);
            }
            return theResult;
        }

        /// <summary>
        /// Aspirates 60 volume units at normal speed and waits 3 s, then opens the valve to the
        /// cannula and waits 1 s.
        /// </summary>
        internal override HardwareCommandResult AspirateToReducePlay()
        {
            Int32 returnResult = (Int32)Aspirate(60, true, true);
            returnResult |= OpenValveToCannula(true);
            return (HardwareCommandResult)returnResult;
        }

        private RinsePump()
        {
        }

        public static RinsePump GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new RinsePump();
            }
            return uniqueInstance;
        }
    }
}
