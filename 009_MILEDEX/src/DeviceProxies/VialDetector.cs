/*
 * Tracks which vial positions and reagent bottle positions are occupied and reports changes
 * through run-information messages and the OnVialsChanged callback. The abstract base holds
 * presence both as '0'/'1' strings and as bit masks in which bit n-1 stands for position n, and
 * its Start and Stop call the DoStart/DoStop hooks only when a running flag allows it. One branch
 * reads carriage-return terminated V, B, T and R messages from a serial port and keeps requesting
 * them until a firmware version arrives. The other branch runs a background thread that samples
 * four sensor bits from the machine. Singleton subclasses fix the position counts, and the Manual_
 * variants give CheckVials an empty body, so detected vial changes are dropped.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Text;
using System.Windows.Forms;

using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;

namespace MILEDEX.DeviceProxies
{
    /// <summary>
    ///	VialDetector
    /// </summary>
    internal abstract class VialDetector
    {
        protected ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();
        /// <summary>
        /// Called with the previous and the new vial bit masks when a change is seen; it may be
        /// null. It runs on whichever thread noticed the change: the serial receive thread, the
        /// sensor thread or the caller of SendManualUpdate.
        /// </summary>
        internal OnVialsChangedDelegate OnVialsChanged = null;
        /// <summary>
        /// String representing human readable vial presence pattern
        /// E.g. "1001") probably read from proxy data referring to input
        /// register. The first character is vial 1 (position 1) etc.
        /// </summary>
        protected string _Vials = "0000000000000000";
        /// <summary>
        /// Eight characters, one per bottle position, matching the width that CheckBottles receives
        /// from the serial stream. It is updated together with _BottlesBinary.
        /// </summary>
        protected string _Bottles = "00000000";
        protected bool _IntensePolling = false;
        /// <summary>
        /// Static, so inhibiting polling affects every detector instance at once. It is changed
        /// only through InhibitPolling.
        /// </summary>
        protected static bool _InhibitPollingReagents = false;
        protected static bool _InhibitPollingVials = false;

        protected virtual void IntensePollingChanged()
        {
        }
        /// <summary>
        /// Setting this always calls IntensePollingChanged, even when the value does not change.
        /// The ISCUS polling loop reads the field to choose how long to sleep between reads.
        /// </summary>
        internal bool IntensePolling
        {
            get { return _IntensePolling; }
            set 
            {
                _IntensePolling = value;
                IntensePollingChanged();
            }
        }
        protected virtual void InhibitPollingChanged()
        {
        }
        internal bool InhibitPollingReagents
        {
            get { return _InhibitPollingReagents; }
        }
        internal bool InhibitPollingVials
        {
            get { return _InhibitPollingVials; }
        }
        /// <summary>
        /// Both flags are updated, and InhibitPollingChanged is called, only when at least one flag
        /// really changes, so repeated calls with the same values send nothing to the device.
        /// </summary>
        internal void InhibitPolling(bool inhibitVials, bool inhibitReagents)
        {
            if (_InhibitPollingVials != inhibitVials
                || _InhibitPollingReagents != inhibitReagents)
            {
                _InhibitPollingVials = inhibitVials;
                _InhibitPollingReagents = inhibitReagents;
                InhibitPollingChanged();
            }
        }
        internal string Vials
        {
            get { lock (this) { return _Vials; } }
        }
        internal string Bottles
        {
            get { lock (this) { return _Bottles; } }
        }
        internal string _FirmwareVersion = "";
        internal string FirmwareVersion
        {
            get { lock (_FirmwareVersion) { return _FirmwareVersion; } }
            set { lock (_FirmwareVersion) { _FirmwareVersion = value; } }
        }
        /// <summary>
        /// Positions are 1-based and must fall within _Bottles. For example, bottleNo 3 present
        /// rewrites character index 2 to '1' and sets bit 2 (value 4) in _BottlesBinary. Absent
        /// clears the same bit by ANDing with the inverted single-bit mask.
        /// </summary>
        internal void SetInitalBottlePresence(int bottleNo, bool isPresent)
        {
            lock (this)
            {
                if (isPresent)
                {
                    _Bottles = _Bottles.Substring(0, bottleNo - 1) + "1" + _Bottles.Substring(bottleNo, _Bottles.Length - bottleNo);
                    _BottlesBinary = _BottlesBinary | (uint)1 << (bottleNo - 1);
                }
                else
                {
                    _Bottles = _Bottles.Substring(0, bottleNo - 1) + "0" + _Bottles.Substring(bottleNo, _Bottles.Length - bottleNo);
                    _BottlesBinary = _BottlesBinary & (uint)((1 << (bottleNo - 1)) ^ 0xffffffff);
                }
            }
        }
        /// <summary>
        /// Rebuilt from the last vial pattern that CheckVials stored.
        /// </summary>
        protected uint _VialsBinary = 0;
        /// <summary>
        /// The running vial mask, changed one bit at a time in SendGuiMessage. VialsBinary,
        /// VialPresent and the change callbacks all report this value.
        /// </summary>
        protected uint _VialsBinary_Total = 0;
        protected uint _BottlesBinary = 0;
        /// <summary>
        /// Sets the highest position that VialPresent accepts. Each subclass constructor sets it,
        /// and the manual singletons compare it to decide whether to build a new instance.
        /// </summary>
        internal int VialCount = 0;
        internal int BottleCount = 0;
        internal int Temperature = 0;
        /// <summary>
        /// Lets a caller mark a 1-based position as filled or empty by hand. The mask and the UI
        /// are updated through SendGuiMessage, and OnVialsChanged fires with the old and new masks
        /// when they differ.
        /// </summary>
        internal void SendManualUpdate(int position, bool vialPresent)
        {
            uint Previous;

            Previous = _VialsBinary_Total;
            SendGuiMessage(position, !vialPresent);
            if (Previous != VialsBinary)
            {
                if (OnVialsChanged != null)
                    OnVialsChanged(Previous, _VialsBinary_Total);
            }
        }
        /// <summary>
        /// Bit pattern of vials - the first bit is vial 1 (position 1) etc.
        /// </summary>
        internal uint VialsBinary
        {
            get { return _VialsBinary_Total; }
        }
        /// <summary>
        /// Positions out of range, including 0 and anything above VialCount, read as absent. For
        /// example, position 3 tests bit 2 (mask 4) of the running mask.
        /// </summary>
        internal bool VialPresent(int positionNumber)
        {
            lock (this)
            {
                if ((positionNumber < 1) || (positionNumber > VialCount))
                {
                    return false;
                }
                return (_VialsBinary_Total & (uint)(1 << (positionNumber - 1))) > 0;
            }
        }
        /// <summary>
        /// Same rule as VialPresent, but checked against BottleCount and the bottle mask, so a
        /// detector with BottleCount 0 reports no bottle as present.
        /// </summary>
        internal bool BottlePresent(int positionNumber)
        {
            lock (this)
            {
                if ((positionNumber < 1) || (positionNumber > BottleCount))
                {
                    return false;
                }
                return (_BottlesBinary & (uint)(1 << (positionNumber - 1))) > 0;
            }
        }
        internal uint BottlesBinary
        {
            get { lock (this) { return _BottlesBinary; } }
        }
        static VialDetector()
        {
        }
        internal static bool VialDetectionStarted = false;
        /// <summary>
        /// Changes one bit of the running mask (empty clears it, otherwise sets it) before
        /// dispatching an MDVialPositionRI carrying the same position and state.
        /// </summary>
        protected void SendGuiMessage(int vialPosition, bool empty)
        {
            if (empty)
            {
                _VialsBinary_Total &= ~((uint)1 << (vialPosition - 1));
            }
            else
            {
                _VialsBinary_Total |= (uint)1 << (vialPosition - 1);
            }
            MDVialPositionRI theRunInfo = new MDVialPositionRI();
            theRunInfo.Position = vialPosition;
            theRunInfo.IsEmpty = empty;
            theViewFacade.DispatchRunInformation(theRunInfo);
        }
        /// <summary>
        /// Compares each character of the new pattern with the stored one and reports every
        /// differing position through SendGuiMessage. It then stores the pattern and rebuilds
        /// _VialsBinary from it, and fires OnVialsChanged once if any position differed. s must be
        /// no longer than the stored pattern, because the stored pattern is indexed by the same i.
        /// </summary>
        protected virtual void CheckVials(string s)
        {
            bool raiseEvent = false;
            uint prevValue = VialsBinary;
            for(int i = 0; i < s.Length; i++)
            {
                if (s[i] != _Vials[i])
                {
                    raiseEvent = true;
                    SendGuiMessage(i + 1, (s[i] == "0".ToCharArray()[0]));
                }
            }
            lock(this)
            {
                lock(this)
                {
                    _Vials = s;
                    _VialsBinary = 0;
                    // Character i adds 2^i to the mask, so '1010' gives 1 + 4 = 5.
                    uint factor = 1;
                    for(int i = 0; i < _Vials.Length; i++)
                    {
                        if (_Vials[i] == '1')
                            _VialsBinary += factor;
                        factor *= 2;
                    }
                }
            }
            if (raiseEvent && OnVialsChanged != null)
                OnVialsChanged(prevValue, _VialsBinary_Total);
        }
        bool running = false;
        protected virtual void DoStop()
        {
        }
        /// <summary>
        /// The running flag makes repeated Stop or Start calls do nothing after the first, so the
        /// hooks never run twice in a row.
        /// </summary>
        internal void Stop()
        {
            if (running)
            {
                DoStop();
                running = false;
            }
        }
        protected virtual void DoStart()
        {
        }
        internal void Start()
        {
            if (!running)
            {
                DoStart();
                running = true;
            }
        }
    }

    /// <summary>
    /// Serial-port detector for a unit with 16 vials and 8 bottles. Bytes arriving on the port are
    /// buffered, split into carriage-return terminated messages and dispatched by their first
    /// letter.
    /// </summary>
    internal abstract class VialDetector_FORSCUS_Custom : VialDetector
    {
        protected const int VIAL_COUNT = 16;
        protected const int BOTTLE_COUNT = 8;
        protected SerialPort theSerialPort = null;
        /// <summary>
        /// Holds a trailing partial message between DataReceived events until its carriage return
        /// arrives.
        /// </summary>
        protected string CommBuffer = "";
        protected object CommBufferLock = new object();
        /// <summary>
        /// True until the first bottle report has been processed, so the initial bottle state is
        /// stored without dispatching per-position messages.
        /// </summary>
        protected bool FirstTime = true;
        /// <summary>
        /// Opens the port with fixed settings and attaches the DataReceived handler before Open, so
        /// incoming data is handled from the moment the port opens.
        /// </summary>
        internal void OpenSerialPort()
        {
            try
            {
                lock(this)
                {
                    theSerialPort = new SerialPort("COM1:",19200, Parity.Even, 8, StopBits.One);
                    theSerialPort.DataReceived += new SerialDataReceivedEventHandler(theSerialPort_OnComm);
                    theSerialPort.RtsEnable = false;
                    theSerialPort.DtrEnable = false;
                    theSerialPort.Open();
                }
            }
            catch
            {
                // A port that did not open is dropped, so nothing is sent to it or read from it;
                // the failure is shown to the user and not rethrown.
                theSerialPort = null;
                MessageBox.Show("Unable to open internal serial port for vial detection");
            }
        }
        /// <summary>
        /// Disposing the SerialPort closes it. The field is cleared under the same lock that
        /// SendString and QueryVersion take, so after this they see null.
        /// </summary>
        internal void CloseSerialPort()
        {
            if (theSerialPort != null)
            {
                lock(this)
                {
                    theSerialPort.Dispose();
                    theSerialPort = null;
                }
            }
        }
        /// <summary>
        /// Bottle changes are dispatched as BottlePositionRI only on new ISCUS hardware, and only
        /// after the first report. On the other listed hardware the comparison still runs but
        /// nothing is sent. The pattern and mask are then replaced as CheckVials does for vials,
        /// but without any callback.
        /// </summary>
        protected void CheckBottles(string s)
        {
            uint prevValue = BottlesBinary;
            for(int i = 0; i < s.Length; i++)
            {
                if (s[i] != _Bottles[i])
                {
                    BottlePositionRI theRunInfo = new BottlePositionRI();
                    theRunInfo.Position = i + 1;
                    theRunInfo.IsEmpty = (s[i] == "0".ToCharArray()[0]);
                    theRunInfo.bottlePositionStatus = RunInformation.BottlePositionStatus.Vacant;
                    switch (Machine.GetUniqueInstance().Hardware)
                    { // Notice, that bottle position status on MDShell is handled elsewhere
                        case ISCUSHardwareVersion.hwvFORSCUS:
                        case ISCUSHardwareVersion.hwvOldISCUS:
                            // Not handled
                            break;
                        case ISCUSHardwareVersion.hwvNewISCUS:
                            if (!FirstTime)
                                theViewFacade.DispatchRunInformation(theRunInfo);
                            break;
                    }
                }
            }
            if (FirstTime)
                FirstTime = false;
            lock (this)
            {
                _Bottles = s;
                _BottlesBinary = 0;
                uint factor = 1;
                lock(this)
                {
                    for(int i = 0; i < _Bottles.Length; i++)
                    {
                        if (_Bottles[i] == '1')
                            _BottlesBinary += factor;
                        factor *= 2;
                    }
                }
            }
        }
        /// <summary>
        /// A value that does not parse as an integer is ignored, and Temperature keeps its last
        /// value.
        /// </summary>
        protected void CheckTemperature(string s)
        {
            try
            {
                int newTemperature = Int32.Parse(s);
                lock(this)
                {
                      Temperature = newTemperature;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Each message is a letter followed by a payload. V needs exactly 16 characters after the
        /// letter, B exactly 8, R exactly 2 and T at least 2, e.g. 'B10000001' (length 9) passes
        /// '10000001' to CheckBottles. Messages shorter than 3 characters, with another length or
        /// letter, or arriving while that kind of polling is inhibited are dropped. Exceptions are
        /// swallowed so that one bad message does not end the receive handler.
        /// </summary>
        protected void HandleMessage(string s)
        {
            try
            {
                if (s.Length > 2)
                {
                    switch(s.Substring(0,1))
                    {
                        case "V":
                            if ((s.Length == VIAL_COUNT+1) && (!_InhibitPollingVials))
                            {
                                CheckVials(s.Substring(1,VIAL_COUNT));
                            }
                            break;
                        case "B":
                            if ((s.Length == BOTTLE_COUNT+1) && (!_InhibitPollingReagents))
                            {
                                CheckBottles(s.Substring(1,BOTTLE_COUNT));
                            }
                            break;
                        case "T":
                            if (s.Length > 2)
                            {
                                CheckTemperature(s.Substring(1, s.Length-1));
                            }
                            break;
                        case "R":
                            if (s.Length == 3)
                                FirmwareVersion = s.Substring(1,2);
                            break;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Appends the new bytes to CommBuffer and splits it on carriage returns, removing line
        /// feeds. If the text ended in '\r', the last piece is empty, every piece is a whole
        /// message and the buffer is cleared. Otherwise the last piece stays in the buffer, e.g.
        /// receiving 'R12\rB10' handles 'R12' and keeps 'B10' until the rest arrives.
        /// </summary>
        protected void theSerialPort_OnComm(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] buf = new byte[theSerialPort.BytesToRead];
            theSerialPort.Read(buf,0,buf.Length);
            string s = ascii.GetString(buf,0,buf.Length);
            // CommBuffer is reassigned inside this lock, so the lock is taken on an object of its
            // own.
            lock(CommBufferLock)
            {
                CommBuffer = CommBuffer + s;
                string[] theStrings = CommBuffer.Split('\r');
                for(int i = 0; i < theStrings.Length; i++)
                {
                    theStrings[i] = theStrings[i].Replace("\n","");
                }
                if (theStrings[theStrings.Length-1] == "")
                { // The final string came through
                    CommBuffer = "";
                    foreach(string theString in theStrings)
                    {
                        if (theString != "")
                        {
                            HandleMessage(theString);
                        }
                    }
                }
                else
                { // There are more characters to come
                    CommBuffer = theStrings[theStrings.Length-1]; // take out the last part
                    for(int i = 0; i < theStrings.Length - 1; i++)
                    {
                        if(theStrings[i]!= "")
                            HandleMessage(theStrings[i]);
                    }
                }
            }
        }
        protected ASCIIEncoding ascii = new ASCIIEncoding();
        /// <summary>
        /// If the port is open, sends a short sequence of commands and waits one second. It then
        /// clears the firmware version and closes the port.
        /// </summary>
        protected override void DoStop()
        {
            if (theSerialPort != null)
            {
                SendString("\r");
                SendString("N\r");
                SendString("\r");
                SendString("O\r");
                Thread.Sleep(1000);
            }
            FirmwareVersion = "";
            CloseSerialPort();
        }
        /// <summary>
        /// Opens the port, then queries the version on a thread-pool thread, so Start returns
        /// without waiting for the device to answer.
        /// </summary>
        protected override void DoStart()
        {
            OpenSerialPort();
            ThreadPool.QueueUserWorkItem(new WaitCallback(QueryVersion));
        }
        /// <summary>
        /// Writes under the same lock that guards the port field and does nothing when the port is
        /// not open.
        /// </summary>
        private void SendString(string s)
        {
            byte[] data2send = ascii.GetBytes(s);
            lock(this)
            {
                if (theSerialPort != null)
                {
                    theSerialPort.Write(data2send,0,data2send.Length);
                }
            }
        }
        /// <summary>
        /// Discards anything already buffered, then repeats rounds of R, B and V requests until an
        /// R reply sets FirmwareVersion. Each round takes about 5.3 seconds (three 100 ms pauses
        /// plus 5000 ms). The B and V replies also give the initial bottle and vial state.
        /// </summary>
        private void QueryVersion(object obj)
        {
            string immediateSkip;
            lock(this)
            {
                // Nothing to read if the port failed to open in OpenSerialPort.
                if (theSerialPort == null)
                    return;
                immediateSkip = theSerialPort.ReadExisting();
                byte[] buf = new System.Text.ASCIIEncoding().GetBytes(immediateSkip);
            }
            while(FirmwareVersion.Length == 0) 
            {
                SendString("\r");
                Thread.Sleep(100);
                SendString("R\r");
                Thread.Sleep(100);
                SendString("B\r");
                Thread.Sleep(100);
                SendString("V\r");
                Thread.Sleep(5000);
            }
        }
        /// <summary>
        /// For whichever of vials or bottles is not inhibited, asks the device for a fresh V or B
        /// report so the stored state catches up at once. The 10 ms pause separates the two
        /// requests.
        /// </summary>
        protected override void InhibitPollingChanged()
        {
            if (!_InhibitPollingVials)
            {
                SendString("V\r");
                Thread.Sleep(10);
            }
            if (!_InhibitPollingReagents)
                SendString("B\r");
        }
    }
    /// <summary>
    /// Fixes the counts of the serial unit; the finalizer closes the port when the object is
    /// collected. The instance is created on the first GetUniqueInstance call and reused
    /// afterwards.
    /// </summary>
    internal class VialDetector_FORSCUS : VialDetector_FORSCUS_Custom
    {
        static VialDetector_FORSCUS uniqueInstance = null;
        private VialDetector_FORSCUS()
            : base()
        {
            VialCount = VIAL_COUNT;
            BottleCount = BOTTLE_COUNT;
        }
        ~VialDetector_FORSCUS()
        {
            CloseSerialPort();
        }
        internal static VialDetector_FORSCUS GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new VialDetector_FORSCUS();
            }
            return uniqueInstance;
        }
    }
    /// <summary>
    /// Polls the machine's sensor word on a dedicated background thread and turns four of its bits
    /// into a four-character vial pattern, with vial 1 first.
    /// </summary>
    internal abstract class VialDetector_ISCUS_Custom : VialDetector
    {
        /// <summary>
        /// Each mask selects the sensor bit for one vial position. Their order in ReadVialSensors
        /// fixes which character of the pattern each bit becomes.
        /// </summary>
        protected const uint POSITION_VIAL1_PATTERN = 0x800;
        protected const uint POSITION_VIAL2_PATTERN = 0x1000;
        protected const uint POSITION_VIAL3_PATTERN = 0x2000;
        protected const uint POSITION_VIAL4_PATTERN = 0x4000;
        protected Machine theMachine = Machine.GetUniqueInstance();
        protected const int CHECK_INTERVAL_INTENSE = 200;
        protected const int CHECK_INTERVAL_LOW = 2000;
        protected bool aborted = false;
        protected Thread checkSensorsThread = null;
        /// <summary>
        /// Waits in one-second steps until VialDetectionStarted is set, then loops while not
        /// aborted and while this thread is still checkSensorsThread, so a thread replaced by a
        /// later DoStart exits at its next check. A sensor word with only the vial 2 and vial 4
        /// bits set yields '0101'. It sleeps 200 ms between reads with IntensePolling on and 2000
        /// ms otherwise.
        /// </summary>
        internal void ReadVialSensors()
        {
            while (!VialDetectionStarted)
                Thread.Sleep(1000);
            while (!aborted && checkSensorsThread == Thread.CurrentThread)
            {
                // Read the sensors
                uint data;
                string sensorstr;
                lock (this)
                {
                    data = theMachine.GetSensors();
                    sensorstr = (((data & POSITION_VIAL1_PATTERN) > 0) ? "1" : "0");
                    sensorstr = sensorstr + (((data & POSITION_VIAL2_PATTERN) > 0) ? "1" : "0");
                    sensorstr = sensorstr + (((data & POSITION_VIAL3_PATTERN) > 0) ? "1" : "0");
                    sensorstr = sensorstr + (((data & POSITION_VIAL4_PATTERN) > 0) ? "1" : "0");
                    CheckVials(sensorstr);
                }

                if (_IntensePolling)
                {
                    Thread.Sleep(CHECK_INTERVAL_INTENSE);
                }
                else
                {
                    Thread.Sleep(CHECK_INTERVAL_LOW);
                }
            }
        }
        /// <summary>
        /// Only sets the flag. The thread sees it after its current sleep, so up to about two
        /// seconds can pass before polling ends.
        /// </summary>
        protected override void DoStop()
        {
            aborted = true;
        }
        protected override void DoStart()
        {
            aborted = false;
            // A new thread is started on every Start; a thread ends once Stop sets the abort flag
            // or a later Start replaces it, and as a background thread it does not hold up exit.
            ThreadStart checkSensorsDelegate = new ThreadStart(ReadVialSensors);
            checkSensorsThread = new Thread(checkSensorsDelegate);
            checkSensorsThread.IsBackground = true;
            checkSensorsThread.Start();
        }
    }
    /// <summary>
    /// Four vial positions and no bottles; the instance is created on the first call and reused
    /// afterwards.
    /// </summary>
    internal class VialDetector_ISCUS : VialDetector_ISCUS_Custom
    {
        static VialDetector_ISCUS uniqueInstance = null;
        private VialDetector_ISCUS()
            : base()
        {
            VialCount = 4;
            BottleCount = 0;
        }
        ~VialDetector_ISCUS()
        {
            aborted = true;
        }
        internal static VialDetector_ISCUS GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new VialDetector_ISCUS();
            }
            return uniqueInstance;
        }
    }
    /// <summary>
    /// Serial detector whose vial reports are dropped, because its CheckVials does nothing, so vial
    /// state changes only through SendManualUpdate. Bottle reports still reach CheckBottles, but
    /// with BottleCount 0 BottlePresent is false for every position.
    /// </summary>
    internal class VialDetector_Manual_FORSCUS : VialDetector_FORSCUS_Custom
    {
        static VialDetector_Manual_FORSCUS uniqueInstance = null;
        private VialDetector_Manual_FORSCUS(int theVialCount)
            : base()
        {
            VialCount = theVialCount;
            BottleCount = 0;
        }
        ~VialDetector_Manual_FORSCUS()
        {
        }
        /// <summary>
        /// A request with a different vial count replaces the stored instance with a new one that
        /// starts from the default patterns.
        /// </summary>
        internal static VialDetector_Manual_FORSCUS GetUniqueInstance(int theVialCount)
        {
            if ((uniqueInstance == null) || (uniqueInstance.VialCount != theVialCount))
            {
                uniqueInstance = new VialDetector_Manual_FORSCUS(theVialCount);
            }
            return uniqueInstance;
        }
        protected override void CheckVials(string s) // Inhibit event to be passed to handlers
        {
        }
    }
    /// <summary>
    /// Sensor-polling variant whose CheckVials does nothing, so the thread still reads the sensors
    /// but vial state changes only through SendManualUpdate.
    /// </summary>
    internal class VialDetector_Manual_ISCUS : VialDetector_ISCUS_Custom
    {
        static VialDetector_Manual_ISCUS uniqueInstance = null;
        private VialDetector_Manual_ISCUS(int theVialCount)
            : base()
        {
            VialCount = theVialCount;
            BottleCount = 0;
        }
        ~VialDetector_Manual_ISCUS()
        {
        }
        internal static VialDetector_Manual_ISCUS GetUniqueInstance(int theVialCount)
        {
            if ((uniqueInstance == null) || (uniqueInstance.VialCount != theVialCount))
            {
                uniqueInstance = new VialDetector_Manual_ISCUS(theVialCount);
            }
            return uniqueInstance;
        }
        protected override void CheckVials(string s) // Inhibit event to be passed to handlers
        {
        }
    }
    /// <summary>
    /// Has no device: Start and Stop run only the empty base hooks, so vial state changes only
    /// through SendManualUpdate.
    /// </summary>
    internal class VialDetector_Full_Manual : VialDetector
    {
        static VialDetector_Full_Manual uniqueInstance = null;
        private VialDetector_Full_Manual(int theVialCount)
        {
            VialCount = theVialCount;
            BottleCount = 0;
        }
        ~VialDetector_Full_Manual()
        {
        }
        /// <summary>
        /// As with the other manual singletons, asking for a different vial count builds a new
        /// instance.
        /// </summary>
        internal static VialDetector_Full_Manual GetUniqueInstance(int theVialCount)
        {
            if ((uniqueInstance == null) || (uniqueInstance.VialCount != theVialCount))
            {
                uniqueInstance = new VialDetector_Full_Manual(theVialCount);
            }
            return uniqueInstance;
        }
    }
}
