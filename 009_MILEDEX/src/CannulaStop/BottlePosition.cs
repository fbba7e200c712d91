using System;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;

namespace MILEDEX.CannulaStop
{
    class BottlePosition : GenericBottleLocation
    {
        internal DateTime StartUsage;
        internal BottlePositionStatus bottleStatus = BottlePositionStatus.mounted;
        internal delegate void OnPresentSolutionChangedDelegate(BottlePosition sender);
        internal OnPresentSolutionChangedDelegate OnPresentSolutionChanged; 
        protected AbstractSynthesizedSolution _presentSolution;
        internal AbstractSynthesizedSolution PresentSolution
        {
            get
            {
                return _presentSolution;
            }
            set
            {
                if (_presentSolution != value)
                {
                    _presentSolution = value;
                    // The pierced state resets whenever the solution changes, so a new content
                    // counts as unopened until it is pierced again.
                    HasBeenPierced = false; // the bottle will be declared as open only once its content is changed from whatever it contains else
                    // The change event fires only when the solution actually changes. Setting the
                    // same reference again does nothing.
                    if (OnPresentSolutionChanged != null)
                    {
                        OnPresentSolutionChanged(this);
                    }
                }
            }
        }

        internal bool BlockedByReagentSet;
        internal byte Priority;
    
        #region #6.3 added for pierceCap
        // the bottle will be declared as open only once its content is changed from whatever it contains else
        internal bool HasBeenPierced;
        #endregion  #6.3 added for pierceCap
    }
}
