// Stand-in for CFSerialClass, the Compact Framework serial port library the code was built
// against. Its SerialPort keeps the settings under the library's names and hands the work on to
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
        private int _commPort;
        private string _parity;
        private float _stopBits;
        private bool _enableOnComm;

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
            get { return _enableOnComm; }
            set { _enableOnComm = value; }
        }

        public int CommPort
        {
            get { return _commPort; }
            set
            {
                port.PortName = String.Format("COM{0}:", value);
                _commPort = value;
            }
        }

        public int BitRate
        {
            get { return port.BaudRate; }
            set { port.BaudRate = value; }
        }

        public int DataBits
        {
            get { return port.DataBits; }
            set { port.DataBits = value; }
        }

        /// <summary>
        /// "N", "O", "E", "M" or "S".
        /// </summary>
        public string Parity
        {
            get { return _parity; }
            set
            {
                switch (value)
                {
                    case "O": port.Parity = System.IO.Ports.Parity.Odd; break;
                    case "E": port.Parity = System.IO.Ports.Parity.Even; break;
                    case "M": port.Parity = System.IO.Ports.Parity.Mark; break;
                    case "S": port.Parity = System.IO.Ports.Parity.Space; break;
                    default: port.Parity = System.IO.Ports.Parity.None; break;
                }
                _parity = value;
            }
        }

        /// <summary>
        /// 1, 1.5 or 2.
        /// </summary>
        public float StopBits
        {
            get { return _stopBits; }
            set
            {
                if (value == 2f)
                    port.StopBits = System.IO.Ports.StopBits.Two;
                else if (value == 1.5f)
                    port.StopBits = System.IO.Ports.StopBits.OnePointFive;
                else
                    port.StopBits = System.IO.Ports.StopBits.One;
                _stopBits = value;
            }
        }

        public bool RTSEnable
        {
            get { return port.RtsEnable; }
            set { port.RtsEnable = value; }
        }

        public bool DTREnable
        {
            get { return port.DtrEnable; }
            set { port.DtrEnable = value; }
        }

        public bool PortOpen
        {
            get { return port.IsOpen; }
            set
            {
                if (value && !port.IsOpen)
                    port.Open();
                else if (!value && port.IsOpen)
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
