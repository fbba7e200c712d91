/*
 * Declares two callback types: one receives a Rack, and the other receives the old and the new
 * vial pattern.
 */
using MILEDEX.AdapterLibrary;
using MILEDEX.CannulaStop;
using MILEDEX.Calculations;
using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.RunInformation;
using MILEDEX.WorkPackages;
namespace MILEDEX.DeviceProxies
{
	internal delegate void DispatchRackInjectedInformationDelegate(Rack aRack);
	internal delegate void OnVialsChangedDelegate(uint oldVialPattern, uint newVialPattern);
}
