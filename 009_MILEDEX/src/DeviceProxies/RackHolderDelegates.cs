/*
 * Callback signatures for rack ejection and insertion notifications that carry the RackHolder.
 */
namespace MILEDEX.DeviceProxies
{
    internal delegate void RemovableRackEjectedDelegate(RackHolder sender);
    internal delegate void RemovableRackInsertedDelegate(uint rackCode, uint uniqueNo, System.DateTime expireDate, RackHolder Holder);
}
