namespace MILEDEX.IscusErrors
{
	/// <summary>
	/// A rack holder failed to move its rack.
	/// </summary>
	public class RackMoveError : IscusError
	{
		/// <summary>
		/// The code of the rack holder that failed (1 reagent, 2 vial).
		/// </summary>
		public uint RackHolderCode;

		public RackMoveError()
		{
			ErrorLevel = ErrorLevelEnumeration.HardwareFailure;
		}

		public override string DebugString()
		{
			return string.Format("Rack holder {0} failed to move. {1}", RackHolderCode, base.DebugString());
		}
	}
}
