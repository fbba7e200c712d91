using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.RunInformation;
using System;

namespace MILEDEX.AutoControlSamples
{
    /// <summary>
    /// Used for autocontrol procedure
    /// </summary>
    internal class AutoControlSample : CannulaStop.AbstractSynthesizedSolution
    {
        /// <summary>
        /// Autocontrol sample lot number
        /// </summary>
        public string LotNumber = "";

        /// <summary>
        /// When this risk has been exceeded the user will get a warning on screen.
        /// </summary>
        private const int NO_OF_REMAINING_INJECTIONS_WHEN_STARTING_TO_WARN = 15;

        /// <summary>
        /// Volume drawn per autocontrol injection, used as the divisor that turns remaining volume
        /// into a count of injections.
        /// </summary>
        private const int VOLUME_PER_INJECTION_AUTOCONTROL = 10;

        /// <summary>
        /// Sets the location of the sample
        /// </summary>
        /// <param name="location">Location</param>
        protected override void DoSetSampleLocation(CannulaStop.SensorPosition location)
        {
            // A null location is passed through so the sample can be cleared; any other kind of
            // position is rejected before the base class stores it.
            if (location == null || location is CannulaStop.AutoControlLocation ||
                location is CannulaStop.BottlePosition)
            {
                base.DoSetSampleLocation(location);
            }
            else
            {
                throw new ApplicationException("Must be an AutoControlLocation or BottlePosition!");
            }
        }

        /// <summary>
        /// Gets the current position of this sample
        /// It is similar to the SampleLocation, but contains presence information of that position
        /// </summary>
        /// <returns>Current position of this sample</returns>
        public override CannulaStop.XYZPosition GetPosition()
        {
            if (_sampleLocation == null)
                return null;
            return _sampleLocation.ShallowClone(true);
        }

        /// <summary>
        /// Creates the bottle info for this sample
        /// </summary>
        /// <returns>Bottle info</returns>
        protected override ViewLibrary.DataClasses.AbstractBottleInfo DoCreateBottleInfo()
        {
            // The bottle info carries the calibrator code so that IsSameSolutionType can later
            // match it against this sample.
            MILEDEX.ViewLibrary.DataClasses.BottleInfo_AutoControl result = new MILEDEX.ViewLibrary.DataClasses.BottleInfo_AutoControl();
            result.SolutionIDCode = theCalibratorType.Code;
            return result;
        }

        /// <summary>
        /// Checks if the bottle info is for the same sample type
        /// </summary>
        /// <param name="bottleInfo">Bottle info to check</param>
        /// <returns>True if it is same sample type</returns>
        protected override bool IsSameSolutionType(MILEDEX.ViewLibrary.DataClasses.AbstractBottleInfo bottleInfo)
        {
            // Both the bottle type and the solution code must match; an autocontrol bottle holding
            // another calibrator code is treated as a different solution.
            return (bottleInfo is MILEDEX.ViewLibrary.DataClasses.BottleInfo_AutoControl) && (bottleInfo.SolutionIDCode == theCalibratorType.Code);
        }

        /// <summary>
        /// Manages volume checks for this calibrator
        /// </summary>
        protected override void DoVolumeChecks()
        {
            // Integer division rounds down, so a partial injection does not count; with 149 units
            // left and 10 per injection this gives 14 remaining injections.
            uint no_of_remaining_injections = RemainingVolume / VOLUME_PER_INJECTION_AUTOCONTROL;

            // The warning fires below the threshold, not at it: 15 injections left is silent, 14
            // or fewer warns, and the warning is raised again on every volume check.
            if (no_of_remaining_injections < NO_OF_REMAINING_INJECTIONS_WHEN_STARTING_TO_WARN)
            {
                ReagentWarningVolumeRI warning = new ReagentWarningVolumeRI();
                warning.ReagentCode = theCalibratorType.Code;
                warning.ReagentCompositeCode = theCalibratorType.Code; ;
                warning.RemainingVolume = this.RemainingVolume;
                warning.RemainingInjections = no_of_remaining_injections;
                MILEDEX.CoreLibrary.ViewFacade.GetUniqueInstance().DispatchRunInformation(warning);
            }
        }
    }
}
