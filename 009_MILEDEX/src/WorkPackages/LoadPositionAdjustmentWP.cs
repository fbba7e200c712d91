/*
 * Measures how far two rack holders move between two encoder readings. DoExecute drives each
 * holder to its general position and reads the motors of the holders with CodeAndShellOrder 1 and
 * 2. It then announces the load and MD positions to the view as ready to adjust and waits until
 * the work package is aborted. Next it reads both motors again, turns each difference into
 * MeasuredOffset_Reagent or MeasuredOffset_Vial, and resets every holder. DoGotoSafeHaven resets
 * them the same way.
 */
using System;
using System.Collections;
using MILEDEX.Commands;

namespace MILEDEX.WorkPackages
{
    internal class LoadPositionAdjustmentWP : MechanicalCalibrationWP
    {
        public int MeasuredOffset_Vial;
        public int MeasuredOffset_Reagent;

        protected override bool CheckDependentOnRack(MILEDEX.DeviceProxies.Rack aRack)
        {
            return base.CheckDependentOnRack(aRack);
        }

        protected override bool DoRequestLock(ArrayList items)
        {            
            // All rack holders are added to the lock request before it is passed on to the base.
            items.AddRange(theMachine.theRackHolders);
            return base.DoRequestLock(items);
        }

        protected override void DoExecute()
        {
            // uint.MaxValue marks a reading not yet taken; the check after the loop relies on it.
            uint innerEncoderPosition = uint.MaxValue;
            uint outerEncoderPosition = uint.MaxValue;

            ArrayList rackHoldersOrdered = theMachine.theRackHoldersOrdered(false);

            foreach(MILEDEX.DeviceProxies.RackHolder holderToMove in rackHoldersOrdered)
            {
                holderToMove.GoToPosition(MILEDEX.Common.RackPosition.General, null);

                if (holderToMove.CodeAndShellOrder == 1u)
                {
                    holderToMove.GetMotorPosition(out outerEncoderPosition);
                }
                else if (holderToMove.CodeAndShellOrder == 2u)
                {
                    holderToMove.GetMotorPosition(out innerEncoderPosition);
                }
                else
                {
                    // Holders with any other order are skipped and are not released here.
                    continue;
                }
                holderToMove.Release();
            }

            if (innerEncoderPosition == uint.MaxValue || outerEncoderPosition == uint.MaxValue)
            {
                throw new ApplicationException("Did not read both encoder positions");
            }            
            
            {
                MILEDEX.RunInformation.StepperMotorPositionReadyToAdjustRI msgToSend =
                   new MILEDEX.RunInformation.StepperMotorPositionReadyToAdjustRI();
                msgToSend.theMotorPosition = MILEDEX.ViewLibrary.Enumerations.StepperMotorPosition.spLoadPosition;
                MILEDEX.CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(msgToSend);
                msgToSend = new MILEDEX.RunInformation.StepperMotorPositionReadyToAdjustRI();
                msgToSend.theMotorPosition = MILEDEX.ViewLibrary.Enumerations.StepperMotorPosition.spMDPosition;
                MILEDEX.CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(msgToSend);
                
                // Wait until finished...
                while (!_aborted)
                {
                    // Polls every 500 ms; only _aborted becoming true ends the wait, and the
                    // motors are read again after that.
                    System.Threading.Thread.Sleep((int)500);
                }
                

                
                uint thePosition;
                foreach (MILEDEX.DeviceProxies.RackHolder holderToMove in rackHoldersOrdered)
                {
                    if (holderToMove.CodeAndShellOrder == 1u)
                    {
                        holderToMove.GetMotorPosition(out thePosition);
                        // The unsigned difference wraps, and the int cast turns it back into a
                        // signed count: 990 minus 1000 gives -10, which is then scaled by
                        // ENCODER_TO_uSteps and rounded.
                        MeasuredOffset_Reagent = (int) Math.Round((double)ENCODER_TO_uSteps * (int)(thePosition - outerEncoderPosition));
                    }
                    else if (holderToMove.CodeAndShellOrder == 2u)
                    {
                        holderToMove.GetMotorPosition(out thePosition);
                        MeasuredOffset_Vial = (int)Math.Round((double)ENCODER_TO_uSteps * (int)(thePosition - innerEncoderPosition));
                    }
                }
                // Reset...
                {
                    // Every holder is reset before returning, in the order
                    // theRackHoldersOrdered(true) gives.
                    ArrayList holders = theMachine.theRackHoldersOrdered(true);
                    foreach (MILEDEX.DeviceProxies.RackHolder holder in holders)
                    {
                        holder.Reset();
                    }
                    return;
                }
               
                
            }
        }

        protected override void DoGotoSafeHaven()
        {
            // Holders are reset before the base safe-haven handling runs.
            ArrayList holders = theMachine.theRackHoldersOrdered(true);
            foreach (MILEDEX.DeviceProxies.RackHolder holder in holders)
            {
                holder.Reset();
            }
            base.DoGotoSafeHaven();
        }


        protected override void DoWithdrawWorkpackage()
        {
            base.DoWithdrawWorkpackage();
        }
    }
}
