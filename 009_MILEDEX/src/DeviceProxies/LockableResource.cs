/*
 * Exposes a Locked flag whose getter and setter go through virtual methods, so subclasses can
 * change how the lock state is read or stored.
 */
using MILEDEX.Common;
using MILEDEX.Scheduling;

namespace MILEDEX.DeviceProxies
{
    public class LockableResource : ILockMechanism
    {
        protected bool _locked;
        protected virtual bool GetLocked()
        {
            return _locked;
        }
        protected virtual void SetLocked(bool isLocked)
        {
            _locked = isLocked;
        }

        #region ILockMechanism Members

        public bool Locked
        {
            get
            {
                return GetLocked();
            }
            set
            {
                SetLocked(value);
            }
        }
        #endregion
    }

}
