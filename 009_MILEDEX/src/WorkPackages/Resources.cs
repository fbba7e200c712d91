/*
 * Declares a parameterless unlock callback type and ILockMechanism, an interface with a read-write
 * Locked flag.
 */
using System.Security.Principal;

using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.WorkPackages;

namespace MILEDEX.WorkPackages
{
    internal delegate void ResourceUnlockedEvent();
}

namespace MILEDEX.Scheduling
{
    internal interface ILockMechanism{bool Locked{get;set;} }
}
