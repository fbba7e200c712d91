/*
 * Instrument adapter contract: runs commands, converts detector counts to doubles.
 */
using MILEDEX.Commands;

namespace MILEDEX.AdapterLibrary
{
	public interface IHardwareAdapter
	{
		void RunCommand(Command aCommand);

		double DoubleFromDetector(uint counts);
	}
}
