// Stand-in for CFSerialClass, the Compact Framework serial port library the code was built
// against. Its SerialPort takes the settings under the library's names and hands them on to
// System.IO.Ports.SerialPort; port n is opened under the device name "COMn:".
using System;
using System.IO.Ports;

namespace CFSerialClass.SerialIO
{
    /// <summary>
    /// A serial port set up by number, bit rate, parity letter, data bits and stop bits, opened and
    /// closed through PortOpen.
    /// </summary>
    public class SerialPort
    {
        private System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort();

        public SerialPort(int commPort, int bitRate, string parity, int dataBits, float stopBits)
        {
            CommPort = commPort;
            BitRate = bitRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
        }

        /// <summary>
        /// Raising of receive events; nothing listens to them here.
        /// </summary>
        public bool EnableOnComm
        {
            set { }
        }

        public int CommPort
        {
            set { port.PortName = String.Format("COM{0}:", value); }
        }

        public int BitRate
        {
            set { port.BaudRate = value; }
        }

        public int DataBits
        {
            set { port.DataBits = value; }
        }

        /// <summary>
        /// "N", "O", "E", "M" or "S", in the order of System.IO.Ports.Parity.
        /// </summary>
        public string Parity
        {
            set { port.Parity = (System.IO.Ports.Parity)"NOEMS".IndexOf(value); }
        }

        /// <summary>
        /// 1, 1.5 or 2.
        /// </summary>
        public float StopBits
        {
            set { port.StopBits = value == 1.5f ? System.IO.Ports.StopBits.OnePointFive : (System.IO.Ports.StopBits)(int)value; }
        }

        public bool RTSEnable
        {
            set { port.RtsEnable = value; }
        }

        public bool DTREnable
        {
            set { port.DtrEnable = value; }
        }

        public bool PortOpen
        {
            set
            {
                if (value)
                    port.Open();
                else
                    port.Close();
            }
        }

        /// <summary>
        /// Clear To Send from the other end.
        /// </summary>
        public bool CTS
        {
            get { return port.CtsHolding; }
        }

        public void Output(string s)
        {
            port.Write(s);
        }
    }
}
