/*
 * Drives the return (waste) pump and picks its speed from the washbin sensor and from past
 * failures. Pump runs one waste-pump command only when the washbin sensor does not report empty.
 * After a successful run it sets Speed back to SpeedLow, and after a failed command it raises
 * Speed to SpeedHigh. ForcePump can also count how often the bin was found not empty. Too many in
 * a row raise Speed to SpeedHigh and dispatch run information. It then calls Pump and adds a set
 * number of extra pump runs. Speed, SpeedLow, SpeedHigh and Ramp are shared state that carries
 * over between calls.
 */
using System;
using System.Threading;

using MILEDEX.ViewLibrary;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.IscusErrors;
using MILEDEX.Common;
using MILEDEX.Commands;
using MILEDEX.AdapterLibrary;

namespace MILEDEX.DeviceProxies
{
    internal class ReturnPump : DeviceProxy
    {
        private const UInt32 MAX_NR_OF_CONSECUTIVE_NOT_EMPTY_WASHBIN = 4;

        internal UInt32 Speed;
        internal UInt32 SpeedLow;
        internal UInt32 SpeedHigh;
        internal UInt32 Ramp;

        /// <summary>
        /// Counts ForcePump calls with returnIfEmpty that found the bin not empty; each empty
        /// reading lowers it by one, but never below zero.
        /// </summary>
        internal UInt32 nrOfConsecutiveNonEmptyWashBin;


        public HardwareCommandResult ForcePump(int noOfPumpsInARow, Boolean returnIfEmpty)
        {
            HardwareCommandResult theResult = HardwareCommandResult.All_OK;

            try
            {
                if (returnIfEmpty)
                {
                    if (Machine.GetUniqueInstance().GetSensor(Parameters.WASHBIN_EMPTY_PATTERN)) // If it is empty.
                    {
                        if (nrOfConsecutiveNonEmptyWashBin > 0)
                        {
                            nrOfConsecutiveNonEmptyWashBin--;
                        }
                        return theResult;
                    }

                    // The fifth not-empty reading in a row (4 becomes 5) exceeds the limit; the
                    // counter is then held at 5, so a single empty reading brings it back under
                    // the limit.
                    nrOfConsecutiveNonEmptyWashBin++;
                    if (nrOfConsecutiveNonEmptyWashBin > MAX_NR_OF_CONSECUTIVE_NOT_EMPTY_WASHBIN)
                    {
                        theViewFacade.DispatchRunInformation(new ReturnPumpRI(nrOfConsecutiveNonEmptyWashBin));
                        nrOfConsecutiveNonEmptyWashBin = (MAX_NR_OF_CONSECUTIVE_NOT_EMPTY_WASHBIN + 1);
                        // This only affects the next Pump call, because Pump resets Speed to
                        // SpeedLow after a successful run, so the extra runs below normally go at
                        // low speed.
                        Speed = SpeedHigh;
                    }
                }

                theResult = Pump();

                System.Threading.Thread.Sleep(1000);
                // The command is built after Pump so that it uses whatever Speed Pump left behind.
                RunWastePumpCommand theCommand = new RunWastePumpCommand();
                theCommand.Speed = Speed;
                theCommand.Ramp = Ramp;
                // Runs noOfPumpsInARow times; zero or a negative count runs none.
                for (int i = noOfPumpsInARow; i > 0; i--)
                {
                    MachineController.GetUniqueInstance().RunCommand(theCommand, 1, ref theResult);
                }
            }
            catch (Exception)
            {
            }
            return theResult;

        }
        public HardwareCommandResult ForcePump(int noOfPumpsInARow)
        {
            return ForcePump(noOfPumpsInARow, false);
        }
        
        public HardwareCommandResult Pump()
        {
            HardwareCommandResult theResult = HardwareCommandResult.All_OK;
            if (Machine.GetUniqueInstance().GetSensor(Parameters.WASHBIN_EMPTY_PATTERN)) // If it is empty.
            {
                return theResult;
            }

            RunWastePumpCommand theCommand = new RunWastePumpCommand();
            theCommand.Speed = Speed;
            theCommand.Ramp = Ramp;
            try
            {
               MachineController.GetUniqueInstance().RunCommand(theCommand, 1, ref theResult);
            }
            catch (Exception e)
            {
                // A failed command makes the next attempt use SpeedHigh; the exception is still
                // passed on, and ForcePump swallows it.
                if (!theCommand.success) //Maybe this error is due to high wash valve speed
                {
                    Speed = SpeedHigh;
                    ReturnPumpError theReturnPumpError = new ReturnPumpError();
                    theReturnPumpError.ExceptionMessage = e.Message;
                    ErrorHandler.GetUniqueInstance().AddErrorReport(theReturnPumpError, this, 0);
                }
                throw e;
            }
            Speed = SpeedLow;
            return theResult;
        }
    }
}
