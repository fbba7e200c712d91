/*
 * Base proxy for syringe pumps. It holds the syringe size, the conversion factor from volume to
 * motor microsteps, and the speed and ramp settings that subclasses copy into motor commands. The
 * syringe size decides whether a caller should take the cell's center volume with the rinse pump
 * instead. AspirateToReducePlay and the lock accessors are hooks that subclasses may override;
 * here they do nothing extra.
 */
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using System;

namespace MILEDEX.DeviceProxies
{
    /// <summary>
    /// DeviceProxy for pipetting syringe device.
    /// Values are assigned after the communication parameters.
    /// </summary>
    abstract internal class AbstractSyringePump : DeviceProxy
    {
        protected MachineController theMachineController = MachineController.GetUniqueInstance();
        /// <summary>
        /// Defaults to 500; PipettingPump's factor setter overwrites it from the factor value.
        /// </summary>
        internal uint PipettingSyringeSize = 500; // possibilities: 100, 250, 500

        /// <summary>
        /// property to get factor used for steps - microsteps
        /// </summary>
        internal double _Factor_deciul_to_usteps = 725.6692914;
        internal virtual double Factor_deciul_to_usteps
        {
            get { return _Factor_deciul_to_usteps; }
            set { _Factor_deciul_to_usteps = value; }
        }

        /// <summary>
        /// Multiplies the volume by the factor and rounds to the nearest whole step with
        /// Convert.ToUInt32; for example, 150 × 725.6692914 = 108850.39 gives 108850. A product
        /// beyond the uint range throws.
        /// </summary>
        protected uint Steps(uint aVolume)
        {
            return Convert.ToUInt32(_Factor_deciul_to_usteps * aVolume);
            // _Factor_deciul_to_usteps already contains syringe size
        }

        /// <summary>
        /// PipettingPump copies these into a command for normal speed, aspirate or dispense pair by
        /// direction; RampDispense is also used for flush.
        /// </summary>
        internal uint SpeedAspirate,
                      SpeedDispense,
                      RampAspirate,
                      RampDispense;

        /// <summary>
        /// True only for 100 and 250; 500 or any other size gives false.
        /// </summary>
        internal bool UseRinsePumpForCenterVolume()
        {
            switch (PipettingSyringeSize)
                { 
                case 100:
                case 250:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Default does no movement and reports success; PipettingPump overrides it with a small
        /// low-speed aspirate.
        /// </summary>
        internal virtual HardwareCommandResult AspirateToReducePlay()
        {
            return HardwareCommandResult.All_OK;
        }

        protected AbstractSyringePump()
        {

        }

        /// <summary>
        /// Pass-through override that keeps the base lock behaviour unchanged.
        /// </summary>
        protected override bool GetLocked()
        {
            return base.GetLocked();
        }

        protected override void SetLocked(bool isLocked)
        {
            base.SetLocked(isLocked);
        }

    }
}
