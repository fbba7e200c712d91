/*
 * Runs a subclass status check periodically from a timer, and on demand from the thread pool, one
 * check at a time. A call that arrives while a check runs and another call is already queued
 * returns at once. Other calls poll every 100 ms until the running flag clears, then claim it.
 * Exceptions from DoCheckStatus are logged, and the flag is cleared afterwards in every case.
 * ForceCheckStatus queues a check that first waits until ActiveManagersStarted is set.
 */
using System;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.RunInformation;
using MILEDEX.AdapterLibrary;
using Core_Iscus.Calculations;
using System.Threading;
using MILEDEX.IscusErrors;

namespace MILEDEX.Scheduling
{
    abstract class ActiveManager : Manager
    {
        private Timer _timer;
        private bool _running;
        private int queueCount;

        internal static bool ActiveManagersStarted = false;

        protected abstract void DoCheckStatus();

        private void CheckStatus(object state)
        {
            //EXCLUSIVE BLOCK A
            lock (GetType())
            {
                // The queued call will still run a full check after the current one, so dropping
                // this call loses no pass.
                if (_running && queueCount > 0)
                {
                    return;
                }
                queueCount++;
                //END EXCLUSIVE BLOCK A
            }
            //EXCLUSIVE BLOCK B
            try
            {
                while (true)
                {
                    lock (GetType())
                    {
                        if (!_running)
                        {
                            _running = true;
                            break;
                        }
                    }
                    System.Threading.Thread.Sleep(100);
                }
            }
            finally
            {
                lock (GetType())
                {
                    _running = true;
                    queueCount--;
                    //END EXCLUSIVE BLOCK B
                }
            }
            try
            {
                try
                {
                    DoCheckStatus();
                }
                catch (Exception ex)
                {
                    LogMaster.AddToLog(
                        28907024ul,
                      String.Format("Check status failed. Error : {0}", ex.Message));
                }
            }
            finally
            {

                lock (GetType())
                {
                    _running = false;
                }
            }
        }
        /// <summary>
        /// Hack for items inserted during initialization
        /// </summary>
        /// <param name="state"></param>
        private void WaitASecThenCheckStatus(object state)
        {
            do
            {
                // Sleeps at least one second, then keeps polling every second until
                // ActiveManagersStarted is true.
                Thread.Sleep(1000);
            } while (ActiveManagersStarted == false);
            this.CheckStatus(state);
        }
 
        internal void ForceCheckStatus()
        {
            /* 
             * To make sure that all waiting requests are present and allow the scheduler
             * to go on (as rapidly as possible)
             */
            ThreadPool.QueueUserWorkItem(new WaitCallback(WaitASecThenCheckStatus));
        }

        /// <summary>
        /// Both times are milliseconds. The timer fires CheckStatus after firstTimeoutMs and then
        /// every timeoutMs, and overlapping callbacks are serialised inside CheckStatus.
        /// </summary>
        internal void Start(int firstTimeoutMs, int timeoutMs)
        {
            TimerCallback timerDelegate = new TimerCallback(CheckStatus);
            _timer = new Timer(timerDelegate, null, firstTimeoutMs, timeoutMs);
        }
    }
}
