/*
 * Reports the hardware version read from the machine and the version of the assembly that called
 * DoExecute to the view. It needs no device locks.
 */
using System.Reflection;
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;

namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// Summary description for GetVersionWP.
	/// </summary>
	internal class GetVersionWP : WorkPackage
	{
		protected override void DoExecute()
		{
			VersionInfoRI msg = new VersionInfoRI();
			msg.HardwareVersion = Machine.GetUniqueInstance().DoGetVersion();

			// GetCallingAssembly returns the assembly of the method that invoked DoExecute, so the
			// reported software version is that assembly's version.
			Assembly callingAssemply = Assembly.GetCallingAssembly();
			AssemblyName name = callingAssemply.GetName();
			
			msg.SoftwareVersion = name.Version.ToString();
			ViewFacade.GetUniqueInstance().DispatchRunInformation(msg);
		}

		protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
		{
			return true;
		}
        protected override bool CheckDependentOnRack(DeviceProxies.Rack aRack)
        {
            return base.CheckDependentOnRack(aRack);
        }

	}
}
