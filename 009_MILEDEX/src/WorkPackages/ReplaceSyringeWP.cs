/*
 * Guides an operator through replacing or adjusting the pipetting and wash syringes. DoExecute
 * moves the cannula to the washbin, washes if the cell is dirty, and opens the wash valve to the
 * rinse container. Unless adjustOnly is set, it draws both syringes fully back and waits for the
 * operator. It then resets both pumps, waits again for the adjustment, and finally washes the
 * system. Each wait blocks on an AutoResetEvent that one Continue call releases, so a full run
 * needs two Continue calls and adjustOnly needs one. Each state change is sent to the view as a
 * ReplaceSyringeRI.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using MILEDEX.Commands;
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using MILEDEX.Exceptions;
using MILEDEX.AdapterLibrary;

namespace MILEDEX.WorkPackages
{
    class ReplaceSyringeWP : WorkPackage
    {
        /// <summary>
        /// CurrentState casts these values straight to ReplaceSyringeRI.ReplacementState, so the
        /// numbers have to match that enum.
        /// </summary>
        internal enum WorkpackageState
        {
            wpsPreparingReplace = 0,
            wpsReplace = 1,
            wpsPreparingAdjust = 2,
            wpsAdjust = 3,
            wpsEnding = 4,
            wpsReplacementCompleted = 5
        }

        // ---------------------------

        Boolean _adjustOnly;
        private const UInt32 ASPIRATE_STEP_PIPETTING = 100;
        private const UInt32 ASPIRATE_STEP_RINSE = 100;

        protected Cannula theCannula = Cannula.GetUniqueInstance();
        protected CoreLibrary.ViewFacade theViewFacade = CoreLibrary.ViewFacade.GetUniqueInstance();
        protected Machine theMachine = Machine.GetUniqueInstance();
        private WorkpackageState _currentState;
        /// <summary>
        /// Starts unset; each Continue releases exactly one WaitOne, and a Continue that arrives
        /// before the wait is kept for it.
        /// </summary>
        private AutoResetEvent waitGuard = new AutoResetEvent(false);

        internal ReplaceSyringeWP(Boolean adjustOnly)
        {
            _adjustOnly = adjustOnly;
        }

        protected override void DoGotoSafeHaven(Boolean aborted)
        {
            theCannula.GoToSafeHaven(aborted);
            theViewFacade.DispatchRunInformation(new ReplaceSyringeRI(ReplaceSyringeRI.ReplacementState.rsCancelled));

        }

        protected override bool DoRequestLock(List<LockableResource> items)
        {
            items.Add(theCannula);
            items.Add(theMachine.thePipettingPump);
            items.Add(theMachine.theRinsePump);
            items.Add(theMachine.theReturnPump);
            return base.DoRequestLock(items);
        }

        internal void Continue()
        {
            waitGuard.Set();
        }

        internal WorkpackageState CurrentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                _currentState = value;
                theViewFacade.DispatchRunInformation(new ReplaceSyringeRI((ReplaceSyringeRI.ReplacementState)value));
            }
        }

        protected override void DoExecute()
        {
            theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Starting Syringe Replacement"));
            theCannula.GotoWashbinPosition(false);
            if (theMachine.measurementDevice.theCell.IsActuallyDirty())
            {
                WashVirtualDevice.GetUniqueInstance().WashSystem(false);
            }
            theMachine.theWashValve.OpenToRinseContainer(); // PodD!!!
            if (!_adjustOnly)
            {
                try
                {
                    theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Aspirating pipetting syringe"));
                    // Keeps aspirating in 100-unit steps; only an exception from Aspirate ends the
                    // loop, and the catch swallows it.
                    while (true)
                    {
                        theMachine.thePipettingPump.Aspirate(ASPIRATE_STEP_PIPETTING, PipettingPump.Speed.sNormal, 0);
                    }
                }
                catch
                {
                }

                try
                {
                    theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Aspirating wash syringe"));
                    while (true)
                    {
                        theMachine.theRinsePump.Aspirate(ASPIRATE_STEP_RINSE);
                    }
                }
                catch
                {
                }
                #region AllOK
                CurrentState = WorkpackageState.wpsReplace;
                theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Please replace syringes"));
                // Blocks until the operator calls Continue.
                waitGuard.WaitOne();
                #endregion
            }
            theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Moving to adjustment position"));
            CurrentState = WorkpackageState.wpsPreparingAdjust;
            // RinsePump.Reset opens the valve to the cannula and homes the wash syringe.
            theMachine.thePipettingPump.Reset();
            theMachine.theRinsePump.Reset();
            CurrentState = WorkpackageState.wpsAdjust;

            theViewFacade.DispatchRunInformation(new SimpleFeedbackRI("Please adjust syringes"));

            // Second wait, released by another Continue once the operator has adjusted the
            // syringes.
            waitGuard.WaitOne();

            CurrentState = WorkpackageState.wpsEnding;

            WashVirtualDevice.GetUniqueInstance().WashSystem(true);

            CurrentState = WorkpackageState.wpsReplacementCompleted;
        }
    }
}
