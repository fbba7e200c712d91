/*
 * Measures the detector's dark signal and makes it the offset. With the light source on the black
 * wavelength, it takes a single reading and saves it as the offset for both UV and VIS, in the
 * database and on the detector. It then reports the count and its voltage to the view. The package
 * runs only when the cell is at temperature and clean, and its devices can be locked.
 */
using System;
using MILEDEX.DeviceProxies;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// Summary description for WorkPackage: MeasureOffsetWP - Measures offset signal and sets it (+ stores the value in DB).
    /// </summary>
    internal class MeasureOffsetWP : WorkPackage
    {
        protected Machine theMachine = Machine.GetUniqueInstance();
        protected WashVirtualDevice theWashVirtualDevice = WashVirtualDevice.GetUniqueInstance();
        protected CoreLibrary.MachineController theMachineController = CoreLibrary.MachineController.GetUniqueInstance();
        /// <summary>
        /// Taken from the machine at construction time.
        /// </summary>
        protected ADConverter theADConverter;
        protected CoreLibrary.ViewFacade theViewFacade = CoreLibrary.ViewFacade.GetUniqueInstance();

        public MeasureOffsetWP()
            : base()
        {
            theADConverter = Machine.GetUniqueInstance().theADConverter;
        }

        #region Internal implementation

        /// <summary>
        /// Starts a measurement and reads back one sample. The first count is the result, and the
        /// times are discarded.
        /// </summary>
        private uint MeasureOne()
        {          
            // Measure Single
            theMachine.measurementDevice.theDetector.InitiateMeasurement(1000);
            uint[] counts;
            uint[] times;
            theMachine.measurementDevice.theDetector.Measure(1, out counts, out times);

            return counts[0];
        }

        #endregion

        protected override void DoExecute()
        {
            theViewFacade.DispatchRunInformation(new MILEDEX.RunInformation.SimpleFeedbackRI("Measuring offset"));
            theMachine.measurementDevice.theLightSource.ActiveWavelength = MILEDEX.Commands.WavelengthNames.WavelengthBlack;
            // The reading is taken only after the LED reports ready for the new wavelength.
            theMachine.measurementDevice.theLightSource.WaitUntilLedReady();
            
            // Measure Single
            uint signal=MeasureOne();
           
            // The same count is stored for both UV and VIS, then also set on the detector.
            MILEDEX.CoreLibrary.DBController.GetUniqueInstance().UpdateOffset(MILEDEX.Commands.WavelengthNames.WavelengthUV, (int)signal);
            MILEDEX.CoreLibrary.DBController.GetUniqueInstance().UpdateOffset(MILEDEX.Commands.WavelengthNames.WavelengthVIS, (int)signal);
                       
            theMachine.measurementDevice.theDetector.OffsetUV = signal;
            theMachine.measurementDevice.theDetector.OffsetVIS = signal;
            
            MILEDEX.RunInformation.FindOffsetRI lRun = new MILEDEX.RunInformation.FindOffsetRI();
            lRun.Offset_count = signal;
            // The voltage is derived from the count by the hardware adapter.
            lRun.Offset_voltage = theMachineController.HardwareAdapter.DoubleFromDetector(signal);;
            MILEDEX.CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(lRun);  

        }

        /// <summary>
        /// Both normal and aborted exits leave the cannula in the safe haven.
        /// </summary>
        protected override void DoGotoSafeHaven(bool aborted)
        {
            // Leave the cannula in the Safehaven
            theMachine.theCannula.GoToSafeHaven(aborted);
        }

        /// <summary>
        /// Returns false without locking anything unless the cell has reached temperature and is
        /// not dirty. Otherwise it adds the cannula, AD converter, wash valve, rinse pump and
        /// pipetting pump, and the base class locks them together.
        /// </summary>
        protected override bool DoRequestLock(System.Collections.Generic.List<MILEDEX.DeviceProxies.LockableResource> items)
        {
            if (!(this.theMachine.measurementDevice.theCell.TemperatureReached() && !this.theMachine.measurementDevice.theCell.IsDirty))
                return false;

            items.Add(Cannula.GetUniqueInstance());
            items.Add(theMachine.theADConverter);
            items.Add(theMachine.theWashValve);
            items.Add(theMachine.theRinsePump);
            items.Add(theMachine.thePipettingPump);

            return base.DoRequestLock(items);
        }

    }
}
