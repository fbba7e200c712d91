namespace MILEDEX.IscusErrors
{
	/// <summary>
	/// A hardware command failed; MethodNo and ErrorCode are those of the command.
	/// </summary>
	public class HWCommunicationError : IscusError
	{
		public uint MethodNo;
		public uint ErrorCode;

		public HWCommunicationError()
		{
			ErrorLevel = ErrorLevelEnumeration.HardwareFailure;
		}

		public override string DebugString()
		{
			return string.Format("Hardware communication error, method {0}, error code {1}. {2}", MethodNo, ErrorCode, base.DebugString());
		}
	}
}
