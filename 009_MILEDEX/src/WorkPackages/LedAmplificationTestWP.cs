/*
 * Selects a wavelength on the light source, takes one detector sample and reports it as a raw
 * count and a converted voltage to the view.
 */
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;

namespace MILEDEX.WorkPackages
{
	/// <summary>
	/// Measures the detector level for a given wavelength and reports count and voltage.
	/// </summary>
	internal class LedAmplificationTestWP : WorkPackage
	{
		internal WavelengthNames Wavelength;

		private const uint SAMPLE_TIMESLOT = 100;
	    private static MILEDEX.DeviceProxies.Machine theMachine = MILEDEX.DeviceProxies.Machine.GetUniqueInstance();

		/// <summary>
		/// A dirty cell makes the lock request fail without adding any items.
		/// </summary>
		protected override bool DoRequestLock(System.Collections.Generic.List<LockableResource> items)
		{
            if (theMachine.measurementDevice.theCell.IsDirty)
            {
                return false;
            }
            items.Add(theMachine.theCannula);
            items.Add(theMachine.theADConverter);
            items.Add(theMachine.theWashValve);
            items.Add(theMachine.thePipettingPump);
            return base.DoRequestLock(items);
		}

		/// <summary>
		/// Starts a measurement with SAMPLE_TIMESLOT and reads a single value, the first element of
		/// the returned vector.
		/// </summary>
		private uint MeasureOne()
		{
			theMachine.measurementDevice.theDetector.InitiateMeasurement(SAMPLE_TIMESLOT);
			uint[] measurementVector, errorFlags;
			theMachine.measurementDevice.theDetector.Measure(1, out measurementVector, out errorFlags);
			return measurementVector[0];
		}

		protected override void DoExecute()
		{
			// The wavelength must be set before MeasureOne, since the sample is taken with
			// whatever wavelength is active.
			theMachine.measurementDevice.theLightSource.ActiveWavelength = Wavelength;

			uint measurement = MeasureOne();
            
			LedLevelRI aRunInformation = new LedLevelRI();
			aRunInformation.Count = measurement;
            // The hardware adapter converts the raw count to a voltage.
            aRunInformation.Voltage = theMachine.theMachineController.HardwareAdapter.DoubleFromDetector(measurement);
			ViewFacade.GetUniqueInstance().DispatchRunInformation(aRunInformation);
		}
	}
}
