/*
 * Serial-port vial detector. DoStart opens COM1 and starts a thread-pool loop that polls for the
 * firmware version, bottles and vials until a version reply arrives. Received bytes are gathered
 * into CommBuffer, cut into carriage-return-terminated messages, and dispatched by their first
 * letter to the vial, bottle, temperature and version handlers. DoStop sends a closing command
 * sequence, clears the version and closes the port. theSerialPort is null whenever no port is
 * open, and the senders check for that.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO.Ports;
using System.Threading;
using IscusTest;

namespace IscusTest
{
	internal abstract class VialDetector_FORSCUS_Custom : VialDetector
	{	
		protected const int VIAL_COUNT = 16;
		protected const int BOTTLE_COUNT = 8;

		#region Serial port code
		protected SerialPort theSerialPort;
		internal void OpenSerialPort()
		{
			try {
				lock(this) {
					// Uses fixed settings: COM1, 19200 baud, even parity, 8 data bits, one stop
					// bit, with RTS and DTR held low. The receive handler is attached before Open
					// so no incoming data is missed.
					this.theSerialPort = new SerialPort("COM1:",19200,Parity.Even,8,StopBits.One);
					this.theSerialPort.DataReceived += new SerialDataReceivedEventHandler(this.theSerialPort_OnComm);
					this.theSerialPort.RtsEnable = false;
					this.theSerialPort.DtrEnable = false;
					this.theSerialPort.Open();
				}
			} catch {
				// A port that did not open is dropped, so nothing is sent to it or read from it.
				this.theSerialPort = null;
				System.Windows.Forms.MessageBox.Show("Unable to open internal serial port for vial detection");
			}
		}

		/// <summary>
		/// Disposes and clears the port under the lock, so SendString, which checks for null under
		/// the same lock, does not write to a disposed port.
		/// </summary>
		internal void CloseSerialPort()
		{
			if(theSerialPort != null) {
				lock(this) {
					this.theSerialPort.Dispose();
					this.theSerialPort = null;
				}
			}
		}
		#endregion

		#region Custom stuff
		// we can't model it, so we put custom code here

		protected string CommBuffer = "";
		protected object CommBufferLock = new object();

		/// <summary>
		/// Follows the CheckVials pattern for the bottle positions. Only the form is updated per
		/// position, and the bottle mask is rebuilt solely from the string, so BottlesBinary
		/// matches _Bottles afterwards.
		/// </summary>
		protected void CheckBottles(string s) {
			bool change = false;
			uint oldBottlesPattern = this.BottlesBinary;
			for(int i = 0; i < s.Length; i++) {
				if(s[i] != this._Bottles[i]) {
					change = true;
					lock(theForm) {
						theForm.Invoke(new Form1.UpdateBottlePositionDelegate(theForm.UpdateBottlePosition), new object[] {i + 1, s[i] == "0".ToCharArray()[0]});
					}
				}
			}
			if(this.FirstTime) {
				this.FirstTime = false;
			}
			lock(this) {
				lock(this) {
					this._Bottles = s;
					this._BottlesBinary = 0;
					uint binaryMask = 1;
					for(int i = 0; i < this._Bottles.Length; i++) {
						if(this._Bottles[i] == '1') {
							this._BottlesBinary += binaryMask;
						}
						binaryMask *= 2;
					}
				}
			}
			if(change && OnBottlesChanged != null) {
				OnBottlesChanged(oldBottlesPattern, this.BottlesBinary);
			}
		}

		/// <summary>
		/// A reply that does not parse as an integer is ignored, and Temperature keeps its last
		/// value.
		/// </summary>
		protected void CheckTemperature(string s) {
			try {
				int temp = int.Parse(s);
				lock(this) {
					Temperature = temp;
				}
			} catch {
			}
		}

		/// <summary>
		/// Drops messages shorter than three characters, unknown first letters and any exception
		/// from the handlers. A vial report must be exactly "V" plus 16 digits and a bottle report
		/// "B" plus 8, each only while its polling is not inhibited; a version reply is "R" plus
		/// two characters. Example: "V1000000000000001" marks vials 1 and 16 as present.
		/// </summary>
		protected void HandleMessage(string s)
		{
			try {
				if(s.Length > 2) {
					switch(s.Substring(0,1)) {
						case "V":
							if((s.Length == VIAL_COUNT + 1) && !VialDetector._InhibitPollingVials) {
								this.CheckVials(s.Substring(1, VIAL_COUNT));
							}
							break;
						case "B":
							if((s.Length == BOTTLE_COUNT + 1) && !VialDetector._InhibitPollingReagents) {
								this.CheckBottles(s.Substring(1, BOTTLE_COUNT));
							}
							break;
						case "T":
							if(s.Length > 2) {
								this.CheckTemperature(s.Substring(1, s.Length - 1));
							}
							break;
						case "R":
							if(s.Length == 3) {
								FirmwareVersion = s.Substring(1, 2);
							}
							break;
						default:
							break;
					}
				}
			} catch {
				// no action in this version
			}
		}

		protected ASCIIEncoding ascii = new ASCIIEncoding();

		protected void theSerialPort_OnComm(object sender, SerialDataReceivedEventArgs e)
		{
			// Reads everything currently available, which may be part of a message or several
			// messages at once.
			byte[] retVal = new byte[theSerialPort.BytesToRead];
			this.theSerialPort.Read(retVal, 0, retVal.Length);
			string result = ascii.GetString(retVal,0, retVal.Length);

            string[] theMessages;
			lock(this.CommBufferLock) {
				CommBuffer += result;
  				// Line feeds are stripped after splitting on carriage returns, so both CR and CR
  				// LF endings work.
  				theMessages = (CommBuffer.Split('\r'));
				for(int i = 0; i < theMessages.Length; i++) {
					theMessages[i] = theMessages[i].Replace ("\n","");
				}
				
				//string has terminator at end
				if(theMessages[theMessages.Length-1] == "") {
					CommBuffer="";
    				foreach (string item in theMessages){
						if(item != "") {
							this.HandleMessage (item);
						}
					}
				} else {
					// An unterminated tail is kept for the next read. Example: a buffer of "B1100"
					// followed by "0000\rT3" splits into "B11000000" and "T3"; the first is
					// handled and "T3" waits for its terminator.
					CommBuffer = theMessages[theMessages.Length - 1];
					for(int i = 0; i < (theMessages.Length - 1); i++) {
						if(theMessages[i] != "") {
							this.HandleMessage (theMessages[i]);
						}
					}
				}

			}

		}
		//
		protected bool FirstTime = true; //to prevent spurious bottle events at beginning

        /// <summary>
        /// Sends a fixed command sequence and waits one second before closing the port. It then
        /// clears FirmwareVersion so that the next start's QueryVersion loop runs again.
        /// </summary>
        protected override void DoStop()
        {
            if (this.theSerialPort != null)
            {
                this.SendString("\r");
                this.SendString("N\r");
                this.SendString("\r");
                this.SendString("O\r");
                Thread.Sleep(1000);
            }
            this.FirmwareVersion = "";
            this.CloseSerialPort();
        }

        protected override void DoStart() {
            this.OpenSerialPort();
            // If the port failed to open, QueryVersion finds it null and returns at once.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.QueryVersion));
        }
        private void SendString(string s) {
            byte[] txData = ascii.GetBytes(s);
            lock(this) {
                if (this.theSerialPort != null) {
                    theSerialPort.Write(txData, 0, txData.Length);
                }
            }
		}

		/// <summary>
		/// First discards whatever input is waiting, then repeats the R, B and V queries about
		/// every 5.3 seconds until HandleMessage stores a version reply. Bottle and vial replies to
		/// these queries are used only while their polling is not inhibited.
		/// </summary>
		private void QueryVersion(object obj) {
			lock(this) {
				if(theSerialPort == null) {
					return;
				}
				ascii.GetBytes(this.theSerialPort.ReadExisting());
			}
			while(this.FirmwareVersion.Length == 0) {
			
				this.SendString("\r");
				Thread.Sleep(100);
				this.SendString("R\r");
				Thread.Sleep(100);
				this.SendString("B\r");
				Thread.Sleep(100);
				this.SendString("V\r");
				Thread.Sleep(5000);
			}
		}
		#endregion

		protected override void DoAskForTemperature() {
			this.SendString("T\r");
		}

        /// <summary>
        /// InhibitPolling calls this only on a change. It asks at once for the current state of
        /// each class that is not inhibited, with a 10 ms gap between the two requests.
        /// </summary>
        protected override void InhibitPollingChanged() {
            if(! VialDetector._InhibitPollingVials) {
				this.SendString("V\r");
				Thread.Sleep(10);
			}
			if(! VialDetector._InhibitPollingReagents) {
				this.SendString("B\r");
			}
        }
	}
}
