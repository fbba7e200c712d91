/*
 * Converts A/D counts into levels and takes single readings through the shared machine controller.
 * A reading runs two commands in order: one configures the measurement source and time slot, the
 * next fetches one value. Both commands share one error variable passed by reference, and that
 * variable is returned. Any exception is rethrown to the caller.
 */
using System;

using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.AdapterLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.Common;


namespace MILEDEX.DeviceProxies
{
    class ADConverter : DeviceProxy
    {
        private MachineController theMachineController = MachineController.GetUniqueInstance();
        internal const uint ReferenceLevelCount = 2706000;
        internal const uint ZeroLevelCount = 1500000;
        internal const double ReferenceLevel = 4020.0;

        /// <summary>
        /// Scales the offset-corrected count linearly, so that the 1,206,000-count span between the
        /// reference and zero constants equals ReferenceLevel. For example, count 2,706,000 with
        /// offset 1,500,000 gives 4020.0, and count 1,500,000 with the same offset gives 0. The
        /// literals repeat the two count constants.
        /// </summary>
        internal double CountToLevel(uint count, uint offset)
        {
            // Subtracting as doubles lets a count below the offset give a negative level instead
            // of wrapping.
            double cOfs = (double)count - (double)offset;
            double cZero = 1.5E6;
            double cRef = 2.706E6;
            double retVal = cOfs / (cRef - cZero);
            retVal *= ReferenceLevel;
            return retVal;
        }

        internal double[] CountToLevel(uint[] counts, uint offset)
        {
            double[] retVal = new double[counts.Length];
            for (int counter = counts.Length - 1; counter >= 0; counter--)
            {
                retVal[counter] = CountToLevel(counts[counter], offset);
            }
            return retVal;
        }


        internal HardwareCommandResult MeasureSingle(MILEDEX.Commands.MeasurementSource theSource, ref uint theResult, uint timeSlot)
        {
            try
            {
                HardwareCommandResult availableErrors = HardwareCommandResult.All_OK;
                ConfigMeasureCommand configMeasure = new ConfigMeasureCommand();
                configMeasure.aMeasurementSource = theSource;
                configMeasure.TimeSlot =timeSlot;

                theMachineController.RunCommand(configMeasure, 1, ref availableErrors);

                GetMeasurementCommand getMeasurement = new GetMeasurementCommand();
                getMeasurement.theMeasurementSource = theSource;
                getMeasurement.NoOfReadings = 1;

                theMachineController.RunCommand(getMeasurement, 1, ref availableErrors);
                theResult = getMeasurement.Values[0];
                return availableErrors;
            }
            catch (Exception ax)
            {
              throw ax;
            }
        }

    }
 }
