/*
 * A base for device proxies that is lockable and can wrap a status value in a SimpleStatusRI and
 * dispatch it through the shared view facade.
 */
using MILEDEX.Commands;

using MILEDEX.Common;
using MILEDEX.RunInformation;
using MILEDEX.AdapterLibrary;
using MILEDEX.CoreLibrary;

namespace MILEDEX.DeviceProxies
{
    abstract class DeviceProxy : LockableResource
    {
        protected ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();

        protected void SendSimpleStatusRI(SimpleStatusRI.StatusString aStatus)
        {
            SimpleStatusRI theSimpleStatusRI = new SimpleStatusRI();
            theSimpleStatusRI.Status = aStatus;
            theViewFacade.DispatchRunInformation(theSimpleStatusRI);
        }
    }
}
