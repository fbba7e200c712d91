using System;
using System.Collections.Generic;
using MILEDEX.WorkPackages;
using MILEDEX.Common;

namespace MILEDEX.Scheduling
{
    class PrioritizerGenerationOne : SchedulePrioritizer
    {
        private List<WorkPackage> theList = new List<WorkPackage>();
        private int currentIndex;

        bool sortNeeded;

        private class WPComparer : IComparer<WorkPackage>
        {
            /// <summary>
            /// Higher priority sorts first; equal priorities go oldest timestamp first, so 5 comes
            /// before 3 and a 10:00 package before a 10:05 one.
            /// </summary>
            public int Compare(WorkPackage xWP, WorkPackage yWP)
            {
                //compare by priority
                if (xWP.Priority == yWP.Priority)
                    return xWP.Timestamp.CompareTo(yWP.Timestamp); //if Prio is equal, compare timestamp
                else
                    return yWP.Priority.CompareTo(xWP.Priority); //otherwise compare Prios					
            }
        }

        /// <summary>
        /// Sorting invalidates any running iteration, so the index is reset and the next call to
        /// Next starts from the top.
        /// </summary>
        private void SortList()
        {
            // sort using Collections.Sort Using WPComparer
            theList.Sort(new WPComparer());
            sortNeeded = false;
            Reset();
        }

        internal override void AddWorkPackage(WorkPackage wp)
        {
            if (!theList.Contains(wp))
                theList.Add(wp);
            else
                LogMaster.AddToLogXml(UInt64.MaxValue, String.Format("{0} wp issued by {1} already in queue", wp.ToString(), wp.theIssuer.ToString()));

            // Set even for duplicates, so a rejected add still forces a resort and restarts
            // iteration.
            sortNeeded = true;
        }

        internal override WorkPackage Next()
        {
            if (sortNeeded)
                SortList();

            // Index starts at -1 after Reset, so the first call returns element 0; once past the
            // end it keeps returning null until Reset.
            currentIndex++;

            // return the wp at the next index or null if last elemen is reached
            if (currentIndex < theList.Count)
                return (WorkPackage)theList[currentIndex];
            else
                return null;
        }

        internal override void PriorityChanged()
        {
            // sortNeeded -> sort on next call to Next()
            sortNeeded = true;
        }

        /// <summary>
        /// Removal does not adjust currentIndex, so removing an earlier element makes the next call
        /// skip one package.
        /// </summary>
        internal override void RemoveWorkPackage(WorkPackage wp)
        {
            theList.Remove(wp);
        }

        internal override void Reset()
        {
            // reset index for iteration
            currentIndex = -1;
        }

    }
}
