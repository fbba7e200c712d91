/*
 * Base class that tracks which vial and reagent bottle positions are occupied. Occupancy is kept
 * both as '0'/'1' strings and as bit masks, where position n maps to bit n-1. Subclasses set
 * VialCount and BottleCount, feed detector reports into CheckVials and their own bottle handling,
 * and supply device work through the virtual Do* and *Changed hooks. Start and Stop wrap DoStart
 * and DoStop with a running flag, so repeated calls do nothing. Changes reach the form through
 * Invoke and reach listeners through OnVialsChanged and OnBottlesChanged.
 */
using System.Windows.Forms;
using System.IO.Ports;
using IscusTest;

namespace IscusTest
{
	/// <summary>
	/// Both callbacks get the pattern before and after a change as bit masks, with bit 0 standing
	/// for position 1.
	/// </summary>
	internal delegate void OnVialsChangedDelegate(uint oldVialPattern, uint newVialPattern);
	internal delegate void OnBottlesChangedDelegate(uint oldBottlePattern, uint newBottlePattern);

	internal abstract class VialDetector
	{	
		internal OnVialsChangedDelegate OnVialsChanged;
		internal OnBottlesChangedDelegate OnBottlesChanged;
		// events for change in vl

		#region abstract methods
	    protected virtual void IntensePollingChanged()
		{
		}
		#endregion

		#region Properties
		protected bool _IntensePolling = false;
		internal int Temperature = 0;
		/// <summary>
		/// Setting the property always calls IntensePollingChanged, even when the value is
		/// unchanged.
		/// </summary>
		internal bool IntensePolling{
			get {
				return this._IntensePolling; 
			}
			set {
				this._IntensePolling = value;
				IntensePollingChanged();
			}
		}
		/// <summary>
		/// These flags are static, so every detector instance shares them. Both start true, so the
		/// serial subclass ignores V and B reports until InhibitPolling clears them.
		/// </summary>
		static protected bool _InhibitPollingReagents = true;
		static protected bool _InhibitPollingVials = true;
		protected virtual void InhibitPollingChanged()
		{
		}
		internal bool InhibitPollingReagents {
			get {
				return VialDetector._InhibitPollingReagents;
			}
		}
		internal bool InhibitPollingVials{
			get {
				return VialDetector._InhibitPollingVials;
			}
		}
		internal void InhibitPolling(bool inhibitVials, bool inhibitReagents)
		{
			// only update if needed (else crash)
			if((VialDetector._InhibitPollingVials != inhibitVials) || (VialDetector._InhibitPollingReagents != inhibitReagents)) {
				VialDetector._InhibitPollingVials = inhibitVials;
				VialDetector._InhibitPollingReagents = inhibitReagents;
				InhibitPollingChanged();
			}
		}
		//
		protected uint _VialsBinary = 0;
		/// <summary>
		/// Holds one character per vial position, with the first character for position 1; '1'
		/// means present.
		/// </summary>
		protected string _Vials = "0000000000000000";
		/// <summary>
		/// This mask is maintained bit by bit through SendGuiMessage, apart from _VialsBinary,
		/// which is rebuilt from the string. VialsBinary, VialPresent and the vial change event all
		/// read this one.
		/// </summary>
		protected uint _VialsBinary_Total = 0;
		internal string Vials {
			get {
				string res;
				lock(this) {
					res = _Vials; 
				}
				return res;
			}
		}
		//
		protected uint _BottlesBinary = 0;
		protected string _Bottles = "00000000";
		internal string Bottles {
			get {
				string res;
				lock(this) {
					res = _Bottles;
				}
				return res;
			}
		}
		//
		private bool running = false;
		internal string _FirmwareVersion = "";
		internal string FirmwareVersion {
			get {
				string res;
				lock(this._FirmwareVersion) {
					res = this._FirmwareVersion;
				}
				return res;
			}
			set {
				lock(this._FirmwareVersion) {
					_FirmwareVersion = value;
				}
			}
		}

		static internal bool VialDetectionStarted = false;
		/// <summary>
		/// bottleNo is 1-based and must lie within the string length (1 to 8 with the default), or
		/// Substring throws. Example: bottleNo 3 marked present turns "00000000" into "00100000"
		/// and sets bit 2 (value 4).
		/// </summary>
		internal void SetInitalBottlePresence(int bottleNo, bool isPresent) {
			lock(this) {
				if(isPresent)
				{
					_Bottles = _Bottles.Substring(0,bottleNo - 1) + "1" + _Bottles.Substring(bottleNo, _Bottles.Length - bottleNo);
					_BottlesBinary |= (1U << (bottleNo - 1));
				}
				else
				{
					_Bottles = _Bottles.Substring(0,bottleNo - 1) + "0" + _Bottles.Substring(bottleNo, _Bottles.Length - bottleNo);
					_BottlesBinary &= (uint)(~(1U << (bottleNo - 1)));
				}
			}
		}

		internal int VialCount = 0;
		internal int BottleCount= 0;
		static internal Form1 theForm = null;

		/// <summary>
		/// The caller passes presence while SendGuiMessage takes emptiness, hence the negation. The
		/// event fires only when the total mask actually changed.
		/// </summary>
		internal void SendManualUpdate(int position, bool vialPresent)
		{
			uint oldVialPattern = _VialsBinary_Total;
			this.SendGuiMessage(position, !vialPresent);
			if(oldVialPattern != this.VialsBinary) {
				if(OnVialsChanged != null) {
					OnVialsChanged(oldVialPattern, _VialsBinary_Total);
				}
			}
		}
		internal uint VialsBinary {
			get {
				return this._VialsBinary_Total;
			}
		}
		/// <summary>
		/// Positions outside 1..VialCount give false, and VialCount stays 0 until a subclass sets
		/// it.
		/// </summary>
		internal bool VialPresent(int positionNumber) {
			lock(this) {
				if(positionNumber < 1 || positionNumber > VialCount) {
					return false;
				}
				return ((this._VialsBinary_Total & (1 << (positionNumber - 1))) != 0);
			}
		}
		internal bool BottlePresent(int positionNumber) {
			lock(this) {
				if(positionNumber < 1 || positionNumber > BottleCount) {
					return false;
				}
				return ((this._BottlesBinary & (1 << (positionNumber - 1))) != 0);
			}
		}
		internal uint BottlesBinary {
			get {
				lock(this) {
					return this._BottlesBinary;
				}
			}
		}

		/// <summary>
		/// Changes only _VialsBinary_Total; the caller updates the form. Example: position 3
		/// reported empty clears bit 2 (value 4).
		/// </summary>
		protected void SendGuiMessage(int vialPosition, bool empty)
		{
			if(empty) {
				_VialsBinary_Total &= (uint)(~(1 << (vialPosition - 1)));
			} else {
				_VialsBinary_Total |= (uint)(1 << (vialPosition - 1));
			}
		}

		/// <summary>
		/// For each character that differs from the stored string, the method updates the total
		/// mask and, through Invoke, the form's display of that position on the UI thread. It then
		/// stores s and rebuilds _VialsBinary with the first character as bit 0. Example:
		/// "1000000000000001" gives 0x8001. s must not be longer than the stored string.
		/// </summary>
		protected virtual void CheckVials(string s) {
			bool change = false;
			uint oldVialPattern = VialsBinary;
			for(int i = 0; i < s.Length; i++) {
				if(s[i] != this._Vials[i]) {
					change = true;
					SendGuiMessage(i + 1, (s[i] == "0".ToCharArray()[0]));
					lock(theForm) {
						theForm.Invoke(new Form1.UpdateVialPositionDelegate(theForm.UpdateVialPosition), new object[] {i + 1, s[i] == "0".ToCharArray()[0]});
					}
				}
			}
			lock(this) {
				lock(this) {
					this._Vials = s;
					this._VialsBinary = 0;
					uint binaryMask = 1;
					for(int i = 0; i < this._Vials.Length; i++) {
						if(this._Vials[i] == '1') {
							this._VialsBinary += binaryMask;
						}
						binaryMask *= 2;
					}
				}
			}
			if(change && OnVialsChanged != null) {
				OnVialsChanged(oldVialPattern, _VialsBinary_Total);
			}
		}
		#endregion

		protected VialDetector()
		{ 
		}
	    protected virtual void DoAskForTemperature() 
		{
		}
		/// <summary>
		/// Each public entry point checks running, so its hook runs only between Start and Stop.
		/// </summary>
		internal void AskForTemperature()
		{
			if(this.running) {
				DoAskForTemperature();
			}
		}
        protected virtual void DoStop()
		{
		}
		internal void Stop()
		{
			if(this.running) {
				this.DoStop();
				this.running = false;
			}
		}
		protected virtual void DoStart()
		{
		}
		/// <summary>
		/// A second Start before a Stop does not run DoStart again.
		/// </summary>
		internal void Start()
		{
			if(! this.running) {
				this.DoStart();
				this.running = true;
			}
		}
	}
}
