/*
 * A hardware-failure error for the return pump, whose debug text leads with the stored exception
 * message.
 */
namespace MILEDEX.IscusErrors
{
	public class ReturnPumpError : IscusError
	{
		public string ExceptionMessage = "";

		public ReturnPumpError()
		{
			ErrorLevel = ErrorLevelEnumeration.HardwareFailure;
		}

		public override string DebugString()
		{
			return string.Format("Return pump error: {0}. {1}", ExceptionMessage, base.DebugString());
		}
	}
}
