/*
 * Keeps track of which work package locked which device. LockItems locks a whole list only if none
 * of its items is locked yet, and records a counted entry per item and requester. UnlockItem and
 * UnlockItems release one count at a time, while UnlockAll drops every entry of a package. All
 * public methods serialize on the LockMechanism type object.
 */
using System.Collections;
using MILEDEX.WorkPackages;
using MILEDEX.DeviceProxies;

namespace MILEDEX.Scheduling
{
    /// <summary>
	/// LockMechanism holds function for (un)locking devices.
	/// </summary>
	internal class LockMechanism
	{
		private class LockReferenceHolder
		{
			internal WorkPackage lockRequestedBy;
			internal ILockMechanism lockedObject;
			internal LockReferenceHolder(WorkPackage theLockRequestedBy, ILockMechanism theLockedObject)
			{
				this.lockRequestedBy = theLockRequestedBy;
				this.lockedObject = theLockedObject;
			}
			/// <summary>
			/// An entry starts at one lock; DoAddLock raises the count when the same package locks
			/// the same item again.
			/// </summary>
			internal uint LockCount = 1;
		}
		/// <summary>
		/// Shared by all callers; the private helpers assume the caller already holds
		/// lock(typeof(LockMechanism)).
		/// </summary>
		private static System.Collections.Generic.List<LockReferenceHolder> _requestedLocks = new System.Collections.Generic.List<LockReferenceHolder>();

		private static void DoAddLock(ILockMechanism singleItem, WorkPackage requestedBy)
		{
			foreach (LockReferenceHolder lockHolder in _requestedLocks)
			{
				// Raises the count of a matching entry; a new entry is added only when none
				// matches, so one item has at most one entry per package.
				if (lockHolder.lockedObject == singleItem && lockHolder.lockRequestedBy == requestedBy)
				{
					lockHolder.LockCount++;
					return;
				}
			}
			_requestedLocks.Add(new LockReferenceHolder(requestedBy, singleItem));
		}

		/// <summary>
		/// All or nothing: if any item is already locked, it returns false and locks none. The same
		/// item listed twice passes the first check and ends with a count of 2. With a null
		/// requester no entry is recorded, so none of the unlock methods here clear that lock.
		/// </summary>
		internal static bool LockItems(System.Collections.Generic.List<LockableResource> itemsToLock, WorkPackage requestedBy)
		{
			lock(typeof(LockMechanism))
			{
				foreach (ILockMechanism singleItem in itemsToLock)
				{
					if (singleItem.Locked)
					{
						return false;
					}
				}
				foreach (ILockMechanism singleItem in itemsToLock)
				{
					singleItem.Locked = true;
					if (requestedBy != null)
					{
						DoAddLock(singleItem, requestedBy);
					}
				}
			}
			return true;
		}		
		/// <summary>
		/// Example: an item locked twice by one package stays locked after the first unlock (count
		/// 2 to 1) and is released by the second. Only the first matching entry is handled.
		/// </summary>
		private static void RemoveReferenceAndUnlock(ILockMechanism theItemToUnlock, WorkPackage theLockRequestedBy)
		{
            for (int i = _requestedLocks.Count-1; i >= 0 ; i--)
            {
                LockReferenceHolder lockHolder = _requestedLocks[i];
                if (lockHolder.lockRequestedBy == theLockRequestedBy && lockHolder.lockedObject == theItemToUnlock)
                {
                    if (lockHolder.LockCount > 1)
                    {
                        lockHolder.LockCount--;
                    }
                    else
                    {
                        DoUnlockItem(theItemToUnlock);
                        _requestedLocks.RemoveAt(i);
                    }
                    break;
                }
            }
		}
		private static void DoUnlockItem(ILockMechanism theItemToUnlock)
		{
			theItemToUnlock.Locked = false;
		}
		internal static void UnlockItem(ILockMechanism theItemToUnlock, WorkPackage theLockRequestedBy)
		{
			lock(typeof(LockMechanism))
			{
				RemoveReferenceAndUnlock(theItemToUnlock, theLockRequestedBy);
			}
		}
		internal static void UnlockItems(System.Collections.IEnumerable items, WorkPackage theLockRequestedBy)
		{
			lock(typeof(LockMechanism))
			{
				foreach (ILockMechanism singleItem in items)
				{
					RemoveReferenceAndUnlock(singleItem, theLockRequestedBy);
				}
			}
        }
		/// <summary>
		/// Releases every item of the package at once, ignoring lock counts.
		/// </summary>
		internal static void UnlockAll(WorkPackage theLockRequestedBy)
		{
            lock (typeof(LockMechanism))
            {
                for (int i = _requestedLocks.Count - 1; i >= 0; i--)
                {
                    LockReferenceHolder lockHolder = _requestedLocks[i];
                    if (lockHolder.lockRequestedBy == theLockRequestedBy)
                    {
                        _requestedLocks.RemoveAt(i);
                        DoUnlockItem(lockHolder.lockedObject);
                    }
                }
            }
		}
	}
}
