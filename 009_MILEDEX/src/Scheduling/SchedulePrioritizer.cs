using System;
using System.Collections.Generic;

namespace MILEDEX.Scheduling {
	/// <summary>
	/// The purpose of this class is to allow customized scheduling algorithms.
	/// This is the abstract superclass used to select a WorkPackage from the
	/// scheduler for eventual execution.  Subclasses implement an algorithm using
	/// whatever criteria are available.
	/// </summary>
	abstract internal class SchedulePrioritizer
	{
		protected SchedulePrioritizer()	{		}
		virtual internal void Reset() {}
		virtual internal WorkPackages.WorkPackage Next() { return null;  }
		virtual internal void AddWorkPackage(WorkPackages.WorkPackage wp) {}
		abstract internal void RemoveWorkPackage(WorkPackages.WorkPackage wp);
		virtual internal void PriorityChanged() {}
	}

	/// <summary>
	/// Allocates work to the machine in a chronological fasion.
	/// </summary>
	/// 
	internal class ChronologicalOrder : SchedulePrioritizer
	{
		// enumerator for our list, allowing a next() function
		private System.Collections.IEnumerator theEnumerator;

		/// <summary>
		/// Packages run in the order they were added; nothing here reorders them by priority.
		/// </summary>
		private System.Collections.Generic.List<WorkPackages.WorkPackage> theList = 
			new System.Collections.Generic.List<MILEDEX.WorkPackages.WorkPackage>();

		internal ChronologicalOrder()
		{
			// The enumerator walks theList itself, so any change to the list requires a fresh
			// enumerator.
			theEnumerator = theList.GetEnumerator();
		}

		internal override void Reset()
		{
			// Sends the next call to Next back to the first package.
			theEnumerator.Reset();
		}
		internal override void PriorityChanged(){}

		/// <summary>
		/// Returns null once the end of the list is reached and keeps returning null until Reset or
		/// a list change.
		/// </summary>
		internal override WorkPackages.WorkPackage Next()
		{
			if (theEnumerator.MoveNext())
				return theEnumerator.Current as WorkPackages.WorkPackage;
			else
				return null;
		}
		/// <summary>
		/// Adding a package restarts the enumeration from the start of the list.
		/// </summary>
		internal override void AddWorkPackage(WorkPackages.WorkPackage wp)
		{
			theList.Add(wp);
			// recreate the iterator to accout for changes in the list
			theEnumerator = theList.GetEnumerator();
			theEnumerator.Reset();
		}
		internal override void RemoveWorkPackage(WorkPackages.WorkPackage wp)
		{
			// Unknown packages are ignored and the current position is kept; a removal restarts
			// the enumeration.
			if (theList.Contains(wp))
			{
				theList.Remove(wp);
				//recreate the iterator to accout for changes in the list
				theEnumerator = theList.GetEnumerator();
				theEnumerator.Reset();
			}
		}
	}
}
