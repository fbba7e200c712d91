/*
 * Declares CellNeedsWashDelegate, a callback type that takes no arguments and returns nothing.
 */
using MILEDEX.AdapterLibrary;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.WorkPackages;
using MILEDEX.Calculations;
using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary;

namespace MILEDEX.DeviceProxies
{
    internal delegate void CellNeedsWashDelegate();
}
