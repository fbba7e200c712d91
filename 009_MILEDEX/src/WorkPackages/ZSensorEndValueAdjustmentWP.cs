using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;
using System.Collections.Generic;
using System.Data;
using System.Runtime;
using System.Threading;
using MILEDEX.DeviceProxies;
using MILEDEX.Common;
namespace MILEDEX.WorkPackages
{
    internal class ZSensorEndValueAdjustmentWP : MechanicalCalibrationWP
    {
        /// <summary>
        /// The cannula and every rack holder are locked, as the step moves holders to their load
        /// position and drives the cannula.
        /// </summary>
        protected override bool DoRequestLock(List<LockableResource> items)
        {
			items.Add(theMachine.theCannula);
			items.AddRange(theMachine.theRackHolders.ToArray());
            return base.DoRequestLock(items);
        }
        private const int MEASUREMENT_REPEATS = 4;
        /// <summary>
        /// Added to the highest reading, e.g. 10000 measured gives 10256 saved.
        /// </summary>
        private const uint Z_TRIGGER_END_POSITION_MARGIN = 256;

        private SensorPosition ZMeasurementPos;

        /// <summary>
        /// Initializes the object and sets member values to default;
        /// </summary>
        internal ZSensorEndValueAdjustmentWP(SensorPosition thePosWhereToMeasureZ)
        {
            ZMeasurementPos = thePosWhereToMeasureZ;
        }

        /// <summary>
        /// Method to be overloaded in calibration object to execute a specific functionality.
        /// </summary>
        protected override void DoExecute()
        {
            // Initialize Server
            var server = ViewFacade.GetUniqueInstance();
            server.DispatchRunInformation(new SimpleFeedbackRI("Ejecting rack holder to be able to measurement z sensor max trigger position"));

            // Holders without a load position are skipped.
            foreach (RackHolder rackholder in theMachine.theRackHolders)
            {
                if (rackholder.LoadPosition != null)
                    theMachine.theCannula.GotoPosition(rackholder.LoadPosition);
            }
            SensorPosition position = new SensorPosition(false, ZMeasurementPos);
            // Zero steps after the sensor, so the reading is where the Z sensor triggers.
            position.SetStepsAfterSensor(0);
            uint[] measurements = new uint[MEASUREMENT_REPEATS];
            uint maxMes = 0;
            for (int i = 0; i < measurements.Length; i++)
            {
                // Go to position
                theMachine.theCannula.GotoPosition(position);
                // Waits two seconds after each move before reading the Z position.
                System.Threading.Thread.Sleep(2 * 1000);
                // Read position
                uint mes;
                theMachine.theCannula.ReadZPosition(out mes);
                // Save position
                measurements[i] = mes;
                // Compare with current maximum. If bigger, save as new maximum
                if (mes > maxMes)
                    maxMes = mes;
                // Shows the running maximum, not this single reading.
                server.DispatchRunInformation(new SimpleFeedbackRI(string.Format("Measured {0} uSteps", maxMes)));
                // The cannula returns to air position between readings so each of the four
                // approaches starts from the same place.
                theMachine.theCannula.GotoAirPosition();
            }
            // New position = max measurment + margin
            theMachine.theCannula.ZTriggerEmptyPos = maxMes + Z_TRIGGER_END_POSITION_MARGIN;

            // Save new value to database
            DBController.GetUniqueInstance().UpdateMachine(theMachine.SerialNo, "ZSensorEmptyPos", SqlDbType.Int, (int)maxMes + (int)Z_TRIGGER_END_POSITION_MARGIN);
            server.DispatchRunInformation(new SimpleFeedbackRI(string.Format("New value : {0} uSteps", (int)maxMes + (int)Z_TRIGGER_END_POSITION_MARGIN)));

            DoGotoSafeHaven(false);
        }

        /// <summary>
        /// Needs to be overloaded in the calibration object;
        /// moves the table to its safe position.
        /// </summary>
        protected override void DoGotoSafeHaven(bool aborted)
        {
            //To avoid collision
            // move ZMotor up
            theMachine.theCannula.GoToSafeHaven(aborted);
            // The cannula moves to its safe position before the base behaviour runs.
            base.DoGotoSafeHaven(aborted);
        }
    }
}
