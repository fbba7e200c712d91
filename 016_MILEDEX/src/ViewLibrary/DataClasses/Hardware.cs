using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.ViewLibrary.DataClasses
{
	/// <summary>
	/// The hardware version of the machine and the number of its vial and bottle positions.
	/// </summary>
	public class Hardware
	{
		public MachineHardwareEnum MachineVersion = MachineHardwareEnum.NotSet;
		public int NoOfVials;
		public int NoOfBottlePositions;
	}
}
