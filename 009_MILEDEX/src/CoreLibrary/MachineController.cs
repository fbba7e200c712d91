/*
 * Runs hardware commands for the rest of the program through one shared MachineController, which
 * passes each command to the adapter in HardwareAdapter and adds retries, logging and error
 * escalation. Callers take the instance from GetUniqueInstance, and HardwareAdapter must be
 * assigned before any command runs. The public overloads try a command up to noOfRetries + 1 times
 * and log every failed try. When all tries fail, they can file an error report with the Machine's
 * error handler, and they then throw HardwareException.
 */
using System;
using System.IO.Ports;
using System.Timers;
using MILEDEX.Common;
using MILEDEX.Commands;
using MILEDEX.Exceptions;
namespace MILEDEX.CoreLibrary
{
    class MachineController
    {
        /// <summary>
        /// Created lazily on the first GetUniqueInstance call and reused after that.
        /// </summary>
        private static MachineController uniqueInstance;

        /// <summary>
        /// Every command goes through this adapter, so it has to be assigned before the first
        /// RunCommand call.
        /// </summary>
        internal AdapterLibrary.IHardwareAdapter HardwareAdapter;
        internal static MachineController GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new MachineController();
            }
            return uniqueInstance;
        }
        private MachineController()
        { }
        /// <summary>
        /// Runs one attempt. The echo log entry is built after the adapter returns, so it is made
        /// from the command as the run left it.
        /// </summary>
        private void RunCommand(Command aCommand)
        {
            this.HardwareAdapter.RunCommand(aCommand);
            if ((LogMaster.fFilterMask & LogMaster.Filter_Echo_Commands) > 0)
            {
                LogMaster.AddToLogXml(LogMaster.Filter_Echo_Commands, aCommand.CreateLogEntryXml());
            }
        }
        /// <summary>
        /// Example with noOfRetries = 1: the loop runs for i = 0 and i = 1, so there are two
        /// attempts; with 0 there is one. A success returns at once and throws nothing. Otherwise
        /// HardwareException is always thrown after the last attempt.
        /// </summary>
        internal void RunCommand(Command aCommand, uint noOfRetries, ref HardwareCommandResult cmdRes, bool automaticalErrorReport)
        {
            for (int i = 0; i <= noOfRetries; i++)
            {
                RunCommand(aCommand);
                if (aCommand.success)
                {
                    // A success after a retry lowers an All_OK result to recovered_but_OK. Any
                    // other result the caller passed in is kept, so an earlier, worse result is
                    // not hidden.
                    if ((i > 0) && (cmdRes == HardwareCommandResult.All_OK))
                    {
                        cmdRes = HardwareCommandResult.recovered_but_OK;
                    }
                    return;
                }
                // Log it
                LogMaster.AddToLogXml(LogMaster.Filter_COMMAND_ERROR,
                                                    aCommand.CreateLogEntryXml());
                // Only commands that ask for it get a tab-separated service log line with time,
                // method number and error code.
                if (aCommand.AddErrorToServiceLog())
                {
                    LogMaster.AppendServiceLog(String.Format("{0}\t{1}\t{2}",
                                                    DateTime.Now.ToString("yyMMdd HH:mm"),
                                                    aCommand.MethodNo, aCommand.errorcode));
                }
            }
            //An Error is added to the list of active errors
            if (automaticalErrorReport)
            {
                // Takes its method number and error code from the last failed attempt. It reaches
                // the error handler through the Machine singleton, so that handler must already be
                // assigned.
                IscusErrors.HWCommunicationError scaleError = new IscusErrors.HWCommunicationError();
                scaleError.MethodNo = aCommand.MethodNo;
                scaleError.ErrorCode = aCommand.errorcode;
                DeviceProxies.Machine.GetUniqueInstance().theErrorHandler.AddErrorReport(scaleError, this, 0);
            }
            throw new HardwareException(string.Format("Run command ({0})failed", aCommand), aCommand.MethodNo, aCommand.errorcode);
        }
        /// <summary>
        /// The same as the four-argument overload, with the automatic error report turned on.
        /// </summary>
        internal void RunCommand(Command aCommand, uint noOfRetries, ref HardwareCommandResult cmdRes)
        {
            RunCommand(aCommand, noOfRetries, ref cmdRes, true);
        }
    }
}
