/*
 * Base for mechanical calibration packages: it supplies the machine, production-test priority, and
 * an abort flag that Abort sets and subclass loops poll.
 */
using MILEDEX.DeviceProxies;

namespace MILEDEX.WorkPackages
{
	internal abstract class MechanicalCalibrationWP : WorkPackage
	{
		#region Constants (Cannula)

		protected const double ENCODER_TO_uSteps = 38.4;

		#endregion

        protected MILEDEX.DeviceProxies.Machine theMachine = MILEDEX.DeviceProxies.Machine.GetUniqueInstance();

        protected bool _aborted = false;
        internal MechanicalCalibrationWP()
        {
            this.Priority = PRIORITY_BASE_ProductionTest;
        }
        /// <summary>
        /// Only sets the flag; a running package stops when its loop next checks _aborted.
        /// </summary>
        internal void Abort()
        {
            this._aborted = true;
        }

    }
}
