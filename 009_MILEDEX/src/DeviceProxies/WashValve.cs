using System;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;

namespace MILEDEX.DeviceProxies
{
	/// <summary>
	/// Summary description for WashValve.
	/// </summary>
	internal class WashValve : DeviceProxy
	{

		/// <summary>
		/// The cached position lets a repeat request return All_OK without sending a command; it is
		/// only reliable while nothing else moves the valve.
		/// </summary>
		WashValvePosition theWashValvePosition;
		MachineController theMC;

		public HardwareCommandResult OpenToCannula() 
		{
			if ( theWashValvePosition == WashValvePosition.OpenToCannula )
				return HardwareCommandResult.All_OK;

			// The controller is fetched on first use rather than at construction.
			if ( theMC == null )
				theMC = MachineController.GetUniqueInstance();

			SetWashValveCommand command = new SetWashValveCommand();
			// Call set valve with this modifier 
			command.loadingWashSyringe = false;
			
			HardwareCommandResult result = HardwareCommandResult.All_OK;

			try
			{
				theMC.RunCommand(command, 1, ref result);
				theWashValvePosition = WashValvePosition.OpenToCannula;
			}
			catch (Exception e)
			{
				// After a failed command the real valve position is not known, so the next open
				// call always sends the command again.
				theWashValvePosition = WashValvePosition.unknown;
				// rethrow the exception as we don't want Machine to reintialize
				throw e;
			}
			
			return result;
		}

		public HardwareCommandResult OpenToRinseContainer() 
		{
			if ( theWashValvePosition == WashValvePosition.OpenToRinseContainer )
				return HardwareCommandResult.All_OK;

			if ( theMC == null )
				theMC = MachineController.GetUniqueInstance();

			SetWashValveCommand command = new SetWashValveCommand();
			// Call set valve with this modifier 
			command.loadingWashSyringe = true;
			
			// Stays All_OK unless RunCommand writes a different result through the ref parameter.
			HardwareCommandResult result = HardwareCommandResult.All_OK;

			try
			{
				theMC.RunCommand(command, 1, ref result);
				theWashValvePosition = WashValvePosition.OpenToRinseContainer;
			}
			catch (Exception e)
			{
				// Same rule as OpenToCannula: a failure forgets the cached position so the next
				// call retries.
				theWashValvePosition = WashValvePosition.unknown;
				// rethrow the exception as we don't want Machine to reintialize
				throw e;
			}
			
			return result;
		}

	}
}
