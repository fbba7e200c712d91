/*
 * Sends text lines over an RS-232 serial port as the transport for the dispatch base class.
 * SetRemoteHost creates the nested RS232DispatchCentral and starts its Run loop on a thread-pool
 * thread only when it is newly created; deactivating stops and discards it. The nested class
 * overrides Connect, DoSendData and DoClose: Connect opens the port once, tracked by the portOpen
 * flag, and sends the optional connection message, and each data package goes out as one line.
 */
using System;
using System.Threading;
using CFSerialClass.SerialIO;

namespace MILEDEX.Common
{
    public class RS232DataDispatchCentral : DataDispatchCentral
    {
        #region DispatchCentral stuff
        protected class RS232DispatchCentral : DispatchCentral
        {
            /// <summary>
            /// Set after the port opens and cleared in DoClose; while it is true, Connect returns
            /// at once without reopening the port.
            /// </summary>
            private bool portOpen;

            public int ComPortNo;

            public int BaudRate;

            public CFSerialClass.SerialIO.SerialPort comm;

            public RS232DispatchCentral(int aComPort, int aBaudRate, string connectionMessage)
                : base(connectionMessage)
            {
                this.BaudRate = aBaudRate;
                this.ComPortNo = aComPort;
            }

            protected override bool Connect()
            {
                if (portOpen == true)
                    return true;

                // Even parity, 8 data bits and 1 stop bit; the same settings are assigned again as
                // properties below.
                comm = new CFSerialClass.SerialIO.SerialPort(ComPortNo, BaudRate, "E", 8, 1f);

                comm.EnableOnComm = false;

                // If the port number is rejected, Connect reports failure and the port stays
                // closed.
                try
                {
                    comm.CommPort = ComPortNo;
                }
                catch
                {
                    return false;
                }

                comm.BitRate = BaudRate;

                comm.DataBits = 8;

                comm.Parity = "E";

                comm.StopBits = 1f;

                comm.RTSEnable = true;

                comm.DTREnable = true;

                comm.PortOpen = true;

                portOpen = true;

                // A null or empty message means nothing is sent on connect.
                if (this.ConnectionMessage != null && this.ConnectionMessage.Length > 0)
                    SendLine(this.ConnectionMessage);

                return true;
            }

            protected override void DoClose()
            {
                comm.PortOpen = false;
                portOpen = false;
            }

            protected override bool DoSendData(DispatchCentral.DataPackage dp)
            {
                SendLine(dp.DataToSend);
                return true;
            }

            #region comm foo

            private bool WaitForCTS()
            {
                DateTime now = MILEDEX.DateTimeFix2016.DateTimeFix.Now;

                DateTime timeout = now.AddSeconds(5);

                // Busy-waits until CTS goes high and throws once the 5-second deadline passes.
                while (!comm.CTS)
                {
                    if (MILEDEX.DateTimeFix2016.DateTimeFix.Now > timeout)
                        throw new Exception("COM port not ready");
                    else
                        if (MILEDEX.DateTimeFix2016.DateTimeFix.Now < now)	// we reset to 00:00 at midnight
                        timeout = now.AddSeconds(5);
                }

                return true;
            }

            public void SendLine(string s)
            {
                // Each line ends with a newline followed by a carriage return.
                SendString(s + "\n\r");
            }

            public void SendString(string s)
            {
                comm.Output(s);
            }
            #endregion
        }
        #endregion

        public void SetRemoteHost(bool active, int aComPortNo, int aBaudRate, string connectionMessage)
        {
            if (!active)
            {
                if (theDispatchCentral != null)
                {
                    theDispatchCentral.Stop();
                    theDispatchCentral = null;
                }
            }
            else
            {
                // Only a newly created dispatcher is started. An existing one just stores the new
                // port and baud rate, which take effect on its next Connect after the port has
                // been closed.
                bool startComunications = theDispatchCentral == null;

                if (theDispatchCentral == null)
                    theDispatchCentral = new RS232DispatchCentral(aComPortNo, aBaudRate, connectionMessage);

                ((RS232DispatchCentral)theDispatchCentral).ComPortNo = aComPortNo;

                ((RS232DispatchCentral)theDispatchCentral).BaudRate = aBaudRate;

                if (startComunications)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(theDispatchCentral.Run));
                }
            }
        }
    }
}
