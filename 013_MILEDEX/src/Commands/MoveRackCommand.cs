using MILEDEX.Common;

namespace MILEDEX.Commands
{
	/// <summary>Sorry, no documentation was extracted for this command.</summary>
	public class MoveRackCommand : RunMotorCommand
	{
		/// <summary>
		/// The copy logic in AssignTo writes rack fields first and then defers to the base class,
		/// so motor settings come from RunMotorCommand.
		/// </summary>
		public MoveRackCommand() : base() { }
		public uint ChangeNotificationPattern;
		public RackPosition_enum theRackPosition;
		public uint RackNo;

		protected override void AssignTo(Command dest)
		{
			((MoveRackCommand)dest).ChangeNotificationPattern = ChangeNotificationPattern;
			((MoveRackCommand)dest).theRackPosition = theRackPosition;
			((MoveRackCommand)dest).RackNo = RackNo;
			base.AssignTo(dest);
		}

		/// <summary>
		/// Overruled to prevent the Service Log from accumulate to DeviceErrors for FaultCommand dialogs
		/// </summary>
		/// <returns></returns>
		protected override bool DoAddErrorToServiceLog()
		{
			// E_DROP_RACK is compared twice in this test. Only E_DROP_RACK and E_DROP_SAMPLE
			// bypass the base decision and return false.
			if (errorcode != (uint)Errors.E_DROP_RACK && errorcode != (uint)Errors.E_DROP_SAMPLE && errorcode != (uint)Errors.E_DROP_RACK)
				return base.DoAddErrorToServiceLog();
			return false;
		}


		/// <summary>
		/// A "theRackPosition" field is decoded by name here, and every other field falls through
		/// to the base decoder.
		/// </summary>
		internal override void DecodeSpecial(string fieldName, string theValue)
		{
			if (fieldName == "theRackPosition")
			{
				theRackPosition = RackPositionDecoder.DecodeRackPosition(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}
	}
}
