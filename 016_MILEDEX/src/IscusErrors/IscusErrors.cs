/*
 * Defines analyzer error types. Each type sets its ErrorLevel in its constructor and describes
 * itself by putting a fixed sentence in front of the text from the base DebugString. A base
 * constructor runs before a derived one, so each assignment here replaces any level set higher up
 * the chain. The abstract WashWasteError gives all five wash and waste errors
 * UserInteractionNeeded, and RackInsertError does the same for its three subclasses on top of
 * RackMoveError.
 */
using MILEDEX.SeriesBase;

namespace MILEDEX.IscusErrors
{
	/// <summary>
	/// Summary description for MixingError.
	/// </summary>
	public class MixingError : IscusError
	{
		public MixingError()
		{
			// Runs after the IscusError constructor, so this level replaces any default that
			// constructor sets.
			ErrorLevel = ErrorLevelEnumeration.HardwareFailure;
		}

		public override string DebugString()
		{
			// The fixed description comes first, followed by whatever detail the base class adds.
			return string.Format( "Mixing error. {0}", base.DebugString() );
		}
	}

	public class PiercingError : IscusError
	{
		public PiercingError()
		{
			ErrorLevel = ErrorLevelEnumeration.HardwareFailure;
		}

		public override string DebugString()
		{
			return string.Format( "Piercing error. {0}", base.DebugString() );
		}
	}

	public class DBError : IscusError
	{
		public DBError()
		{
			ErrorLevel = ErrorLevelEnumeration.DBFailure;
		}

		public override string DebugString()
		{
			return string.Format( "Database error. {0}", base.DebugString() );
		}
	}

	#region Begin Wash Related Errors

	public abstract class WashWasteError : IscusError
	{
		public WashWasteError() : base()
		{
			// None of the subclasses below declares a constructor, so all of them keep this level.
			ErrorLevel = ErrorLevelEnumeration.UserInteractionNeeded;
		}
	}

	public class WashContainerEmptyError : WashWasteError
	{
		public override string DebugString()
		{
			return string.Format( "Rinsing fluid container is empty. {0}", base.DebugString() );
		}
	}

	public class WasteContainerFullError : WashWasteError
	{
		public override string DebugString()
		{
			return string.Format( "Waste container is full. {0}", base.DebugString() );
		}
	}

	public class WashBottleNotPresentError : WashWasteError
	{
		public override string DebugString()
		{
			return string.Format( "Rinsing fluid container is not present. {0}", base.DebugString() );
		}
	}

	public class WasteBottleNotPresentError : WashWasteError
	{
		public override string DebugString()
		{
			return string.Format( "Waste bottle is not present. {0}", base.DebugString() );
		}
	}

	public class WashWasteDoorNotClosedError : WashWasteError
	{
		public override string DebugString()
		{
			return string.Format( "Wash-Waste door is not closed. {0}", base.DebugString() );
		}
	}

	#endregion

	#region Rack Related Errors

	public class RackInsertError : RackMoveError
	{
		public RackInsertError() : base()
		{
			// Runs after RackMoveError's constructor, so it replaces whatever level that
			// constructor assigns.
			ErrorLevel = ErrorLevelEnumeration.UserInteractionNeeded;
		}
	}

	public class RackInsertBarError : RackInsertError
	{
		public override string DebugString()
		{
			return string.Format( "The rack hit the bar. {0}", base.DebugString() );
		}
	}

	public class RackInsertEmptyCodeError : RackInsertError
	{
		public override string DebugString()
		{
			return string.Format( "Empty cassette code. {0}", base.DebugString() );
		}
	}

	public class RackInsertCodeButNoRackError : RackInsertError
	{
		public override string DebugString()
		{
			return string.Format( "Cassette code but no rack. {0}", base.DebugString() );
		}
	}

	#endregion

	#region Find Center Related Errors

	/// <summary>
	/// Declares no constructor, so its level stays whatever IscusError itself assigns.
	/// </summary>
	public class FindCenterVolumeError : IscusError
	{
		public override string DebugString()
		{
			return string.Format( "Find Center Volume failed. {0}", base.DebugString() );
		}
	}

	#endregion
}
