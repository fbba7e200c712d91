/*
 * Production-test run-info types. An abstract base builds on the simple status type and has a
 * general variant. Module-test feedback, failure and warning variants each copy their constructor
 * string into the inherited Message. Stepper-motor position and rack-ejected subtypes sit on other
 * bases.
 */
using System;

namespace MILEDEX.RunInformation
{
    public abstract class ProductionTestRI:SimpleStatusInformationRI
    {
        protected ProductionTestRI() : base()
        {
        }
    }

    public class GeneralProductionTestRI:ProductionTestRI
    {
        public GeneralProductionTestRI():base()
        {
        }
    }

    public class StepperMotorPositionReadyToAdjustRI:StepperMotorPositionRI
    {
        public StepperMotorPositionReadyToAdjustRI():base()
        {
        }
    }

    public class ModuleTestFeedbackRI : ProductionTestRI
    {
        /// <summary>
        /// Message is set after the implicit base constructor runs, and the text is not checked
        /// here.
        /// </summary>
        public ModuleTestFeedbackRI(String feedback)
        {
            this.Message = feedback;
        }
    }
    public class ModuleTestFailFeedbackRI : ProductionTestRI
    {
        public ModuleTestFailFeedbackRI(String failReason)
        {
            this.Message = failReason;
        }
    }

    /// <summary>
    /// Same shape as the failure variant, so only the type tells a warning apart.
    /// </summary>
    public class ModuleTestWarningFeedbackRI : ProductionTestRI
    {
        public ModuleTestWarningFeedbackRI(String failReason)
        {
            this.Message = failReason;
        }
    }

    public class RackEjectedRI:RackRI
    {
        public RackEjectedRI() : base() { }
    }
}
