/*
 * A base for wash and waste containers that tracks remaining volume and a stop countdown driven by
 * a sensor. While the sensor reads inactive, CheckSensor rearms the countdown to
 * NoOfCyclesAfterSensorActivation and runs the deactivation hook. Once the sensor is active, every
 * UpdateVolume call counts one cycle down. CheckSensor runs the activation hook with the cycles
 * left and returns false when the count reaches zero. OkToRun reads the machine sensors and
 * refuses with an error when the door pattern is set.
 */
using Core_Iscus.Calculations;

using MILEDEX.CoreLibrary;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.AdapterLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.DeviceProxies
{
    abstract class AbstractWashWasteContainer : DeviceProxy
    {
        private MachineController theMachineController = MachineController.GetUniqueInstance();
        protected uint _stop_sequence_count;
        /// <summary>
        /// Starts as activated with a zero count, so an active sensor on the first check stops at
        /// once until an inactive reading rearms the countdown.
        /// </summary>
        private bool _stop_sequence_activated = true;

        protected uint SensorPattern;
        internal uint NoOfCyclesAfterSensorActivation;
        internal uint RemainingVolume;
        internal uint TotalVolume;
        protected void ResetVolume()
        {
            RemainingVolume = TotalVolume;
        }
        protected bool CheckSensor(bool sensorActive)
        {
            if (sensorActive)
            {
                if (!_stop_sequence_activated)
                {
                    _stop_sequence_activated = true;
                }
                this.DoSensorActivatedAction(_stop_sequence_count);
                // The count is unsigned, so this holds only at zero.
                if (_stop_sequence_count <= 0)
                {
                    return false;
                }
            }
            else if (_stop_sequence_activated)
            {
                _stop_sequence_activated = false;
                _stop_sequence_count = NoOfCyclesAfterSensorActivation;
                this.DoSensorDeactivatedAction();
            }
            return true;
        }
        internal void UpdateVolume(uint aVolume)
        {
            if (aVolume <= RemainingVolume)
            {
                RemainingVolume -= aVolume;
            }
            else
            {
                RemainingVolume = 0;
            }
            if (_stop_sequence_activated)
            {
                if (_stop_sequence_count > 0)
                {
                    _stop_sequence_count--;
                }
            }
        }

        protected abstract void DoSensorActivatedAction(uint remainingCycles);
        protected abstract void DoSensorDeactivatedAction();

        internal virtual bool OkToRun(ref IscusErrors.WashWasteError error)
        {
            SensorPattern = Machine.GetUniqueInstance().GetSensors();
            bool doorSensorActive = ((SensorPattern & Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN) == Parameters.WASH_WASTE_DOOR_SENSOR_PATTERN);
            if (doorSensorActive)
            {
                error = new IscusErrors.WashWasteDoorNotClosedError();
                // With the countdown zeroed, a following CheckSensor with the sensor active
                // returns false.
                _stop_sequence_count = 0;
                return false;
            }
            return true;
        }
    }
}
