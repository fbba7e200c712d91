using System;
using System.Collections.Generic;

using MILEDEX.CannulaStop;
using MILEDEX.Commands;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.Scheduling;
using MILEDEX.WorkPackages;
using MILEDEX.Common;
using MILEDEX.Calculations;
using MILEDEX.RunInformation;

namespace MILEDEX.Production
{
    /// <summary>
    /// The abstract class to implement a part of a production test. Used as super class
    /// when creating a production test with a specific part.
    /// </summary>
    /// Every subclass must handle adding them-self to the queue.
    internal abstract class ProductionTestPart
    {
        // Priority delta per iteration
        protected const byte PRIORITY_DELTA = 10;

        // MINOR TESTS SINGLETONS
        internal const string
            PRODUCTION_TEST_MINOR_StrayLight_Water = "Water",
            PRODUCTION_TEST_MINOR_StrayLight_AmidoBlack = "Amidoblack",
            PRODUCTION_TEST_MINOR_StrayLight_NO2 = "NO2";

        /// <summary>
        /// These strings double as display names and as minor-test keys in the database, so
        /// changing one breaks the link to rows already stored.
        /// </summary>
        internal const string
            PRODUCTION_TEST_MINOR_Repeatability_NO205 = "0.5ul from vial",
            PRODUCTION_TEST_MINOR_Repeatability_NO202 = "0.2ul from vial";

        internal const string
            PRODUCTION_TEST_MINOR_CarryOver_05_NO2_H2O = "0.5 ul NO2 + H2O",
            PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O = "H2O + H2O",
            PRODUCTION_TEST_MINOR_CarryOver_5_NO2_H2O ="5 ul NO2 + H2O";

        internal const string
            PRODUCTION_TEST_MINOR_Glucose_Calibration = "Calibration",
            PRODUCTION_TEST_MINOR_Glucose_Sample = "Glucose sample";

        internal const string
            PRODUCTION_TEST_MINOR_Cell_Test = "Cell test";

        /// <summary>
        /// Fail reasons are cut to 50 characters before they are stored, and both of these fit
        /// within that.
        /// </summary>
        internal const string
            STD_DEV_TOO_HIGH = "SD high",
            AIR_GAP_ISSUE = "Air Gap issue";

        // COMMON COMPONENTS
        /// <summary>
        /// The view controller object; used to get values to use in tests and to fire information to the view.
        /// The value is set by the ViewFacade constructor.
        /// </summary>
        protected static ViewFacade theViewController = ViewFacade.GetUniqueInstance();
        /// <summary>
        /// The database controller object; used to store the results.
        /// </summary>
        protected DBController theDBController = DBController.GetUniqueInstance();
        /// <summary>
        /// Calculation object
        /// </summary>
        protected static Calculate theCalculate = new Calculate();
        // END COMMON COMPONENTS

        /// <summary>
        /// Whether this part is completed or yet to complete
        /// </summary>
        protected bool _completed = false;
        /// <summary>
        /// True as long as all measurements has been successful. Once one measurement fails (the check is 
        /// up to the actual subclass) the final test will return false.  
        /// </summary>
        protected bool _testStillOK = true;
        /// <summary>
        /// The batch this part belongs to. A part can have more than one batch. Each batch consists
        /// of one measurement node per iteration.
        /// </summary>
        protected int _batch = 0;
        /// <summary>
        /// Current iteration 
        /// </summary>
        protected int _iteration = 0;
        /// <summary>
        /// Always one request from one of the possible parts regardless how many times they asks.
        /// If set to 0 the current part did not request a WP. If set to 1 the WP should have been 
        /// used by now and hence the part should not request another WP. See DoGetWorkPackage in
        /// any of the subclasses.
        /// </summary>
        protected int _noOfWPRequests = 0;
        /// <summary>
        /// The actual id of this production test
        /// </summary>
        protected int _currentProductionTest = 0;

        /// <summary>
        /// A unique id for each object. Is is unique for each incarnation of this application.
        /// </summary>
        internal int QueueNumber;
        /// <summary>
        /// The source of the queue number per incarnation of this application.
        /// </summary>
        internal static int QueueNumberSeed = 0;
        /// <summary>
        /// True if this test is a success. This returns the total result, meaning it also includes
        /// person input like writing the serial number.
        /// </summary>
        internal bool TestOK
        {
            // A part that failed also reports Completed, so completion alone never means success.
            get
            {
                // The test is OK if the production is stil true and if the test is complete
                return _testStillOK && Completed();
            }
        }

        /// <summary>
        /// Constructor needs the id if the production test that created it and the batch size
        /// to be able to update the view representation correct.
        /// </summary>
        /// <param name="currentProductionTest">The database id of the parent production test
        /// for this part</param>
        /// <param name="batch">How many samples or other replicates this part handles. It will create
        /// at least this many measurement nodes per row</param>
        protected ProductionTestPart(int currentProductionTest, int batch)
        {
            // The seed is static and not locked, so queue numbers stay unique only while parts are
            // created on a single thread.
            QueueNumber = QueueNumberSeed;
            QueueNumberSeed++;

            _currentProductionTest = currentProductionTest;
            _batch = batch;
        }

        /// <summary>
        /// Fired when an iteration of a part, or the whole part, has completed
        /// </summary>
        internal static event PartCompletedDelegate OnPartCompleted;

        /// <summary>
        /// Fired in case of a failure to complete the test 
        /// </summary>
        internal static event FailedDelegate OnFailed;

        internal static event RepeatabilityValues OnRepeatabilityValues;

        /// <summary>
        /// Called when one part is completed. The implementing class should first fire FailedDelegate
        /// and then FirePartCompleted.
        /// </summary>
        /// <param name="currentIteration">the actual iteration that has just completed.</param>
        /// <param name="aValue">the result of this iteration</param>
        /// <param name="success">if this iteration was a success</param>
        /// <param name="completed">if unset all remaining parts are to be cancelled. All can, however, not be cancelled.
        /// The actual implementing class addes the measured value to its values and depending on the value rejected resets
        /// them, or computes the end result.</param>
        /// <param name="comment">the comment to be shown in the list in the view. May also be propagated to the test report</param>
        protected void FirePartCompleted(int currentIteration, string aValue, bool success, bool completed, string comment) 
        {
            // With no subscriber nothing happens, and the result is never shown.
            if (OnPartCompleted != null) 
            {
                // Once the part has failed, success is forced to false even when this iteration
                // passed.
                OnPartCompleted(
                    QueueNumber,
                    GetPartName(),
                    currentIteration,
                    BatchSize(), 
                    aValue,
                    _testStillOK == false ? false : success, 
                    completed,
                    comment);
            }
        }
        
        /// <summary>
        /// Fired in case of failure when SIGMA is measured.
        /// </summary>
        /// <param name="failReason"></param>
        /// <param name="comment"></param>
        protected void FireFailed(string failReason, string comment) 
        {
            // This test has failed.
            _testStillOK = false;
            // Remaining parts should be cancelled so mark as completed (even though not all have been performed)

            _completed = true;

            // The database update sits inside the subscriber check, so with no OnFailed subscriber
            // the failure is never stored, although the part is still marked failed and completed.
            if (OnFailed != null) 
            {
                // Make a defensive copy of the actual test result just in case the remote object
                // goes away between the notifying of the view and the storing of the results.
                theDBController.UpdateProductionTestCase(
                    _currentProductionTest,
                    DoGetMinorTest(),
                    _batch,					// need to save the batch or the result will be updated to all batches in the production test.
                    false,
                    failReason.Substring(0, Math.Min(50, failReason.Length)),// max nbr of char in anam is 50.
                    comment);
                // The result is stored before the view is told, so the stored row does not depend
                // on the handler.
                OnFailed(failReason, comment);
            }
        }

        /// <summary>
        /// Passes the list reference itself; subscribers see the same list that Calculate returns.
        /// </summary>
        protected void FireRepeatabilityValues(List<double> values)
        {
            if (OnRepeatabilityValues != null)
            {
                OnRepeatabilityValues(values);
            }
        }

        /// <summary>
        /// To avoid having to remember creating a RunInformation object and passing to the ProductionTest
        /// </summary>
        /// <param name="messageText"></param>
        protected void SendGeneralProductionRI(string messageText)
        {
            // Builds the run information object here so callers only need to pass the text.
            GeneralProductionTestRI aRunInformation = new GeneralProductionTestRI();
            aRunInformation.Message = messageText;
            theViewController.DispatchRunInformation(aRunInformation);
        }

        /// <summary>
        /// The mean value of the array values
        /// </summary>
        /// <param name="values">some values</param>
        /// <returns>the mean value</returns>
        protected double Mean(double[] values)
        {
            // An empty array divides 0 by 0 and gives NaN rather than throwing. For example {2, 4,
            // 6} gives 4.
            double mean = 0;
            foreach (double v in values) 
            {
                mean += v;
            }
            return mean / (double)values.Length;
        }

        #region Parent methods

        /// <summary>
        /// get work to perform.
        /// </summary>
        /// <remarks>Every implementation must handle the fact that this is a polling call required to not
        /// have side effects but only supply work when needed. Hence repeated calls can not be removed.</remarks>
        /// <returns>The work package(s) to perform. The <see cref="WorkPackage.Execute"/> method must be
        /// able to handle one or many work packages given to it in one go.</returns>
        internal WorkPackage[] GetWorkpackages()
        {
            // The counter goes up on every poll, even when no work was returned, so subclasses
            // that check _noOfWPRequests > 0 supply work only on the first call.
            WorkPackage[] result = DoGetWorkpackages();
            _noOfWPRequests++;
            // Callers never receive null, only an empty array when there is no work.
            return result == null ? new WorkPackage[0] : result;
        }

        /// <summary>
        /// Gets the name shown in display such as in queue, or in the production test info.
        /// </summary>
        /// <returns></returns>
        internal abstract string GetPartName();

        /// <summary>
        /// Used to perform the requested work package.
        /// </summary>
        /// <param name="aWorkPackage">The requested work package. When called can be
        /// a single or an array. It must work in both cases.</param>
        internal void PerformAction(WorkPackage aWorkPackage)
        {
            try
            {
                // Any exception becomes a test failure with the comment "Software exception", so
                // it never reaches the scheduler.
                DoPerformAction(aWorkPackage);
            }
            catch(Exception e)
            {
                // FireFailed also sets _completed, which stops further polling for work on this
                // part.
                FireFailed(e.Message, "Software exception");
            }
        }

        /// <summary>
        /// Whether this part is completed or not
        /// </summary>
        /// <returns>true if completed, false otherwise</returns>
        internal bool Completed()
        {
            return _completed;
        }

        /// <summary>
        /// The number of iterations shown in the view, which is passed with every part-completed
        /// event.
        /// </summary>
        internal abstract int BatchSize();

        /// <summary>
        /// Get the work packages to do.
        /// </summary>
        /// <returns>done</returns>
        protected abstract WorkPackage[] DoGetWorkpackages();
        /// <summary>
        /// Perform the work given in the work package
        /// </summary>
        /// <param name="aWorkPackage">The requested work package. When called can be
        /// a single or an array. It must work in both cases.</param>
        protected abstract void DoPerformAction(WorkPackage aWorkPackage);
        /// <summary>
        /// The name of the minor test <see cref="ProductionTestMinor"/>. Used to store the
        /// data in the database
        /// </summary>
        /// <returns>done</returns>
        protected abstract string DoGetMinorTest();
        #endregion
    }

    #region OpticalTest
    /// <summary>
    /// Implementation of the optical test, meaning measuring stray light and solvent and solvent blank.
    /// </summary>
    /// <remarks>
    /// Note that this test only creates on request from the TestFacade.
    /// The test does not create other tests at all.
    /// </remarks>
    internal class OpticalTest : ProductionTestPart
    {
        // 1 iteration for optical tests
        protected const int NO_OF_ITERATIONS = 1;

        /// <summary>
        /// True selects the VIS wavelength, false selects the Max (UV) wavelength.
        /// </summary>
        private bool _vis;
        private ProductionTestComposite _composite;

        public OpticalTest(int currentProductionTest, bool useVIS, ProductionTestComposite useComposite)
            : base(currentProductionTest, NO_OF_ITERATIONS)
        {
            _vis = useVIS;
            _composite = useComposite;
        }

        protected override string DoGetMinorTest()
        {
            // Failures of this part are stored under the water minor test even when the
            // stray-light check is the one that failed.
            return PRODUCTION_TEST_MINOR_StrayLight_Water;
        }

        /// <summary>
        /// The number to show in the display.
        /// </summary>
        /// <returns></returns>
        internal override int BatchSize()
        {
            return NO_OF_ITERATIONS;
        }

        internal override string GetPartName()
        {
            return _vis == true ? "Optical (VIS)" : "Optical (UV)";
        }

        /// <summary>
        /// Actual implementation of the GetWorkPackage in the super class.
        /// </summary>
        protected override WorkPackage[] DoGetWorkpackages()
        {
            // Always make only one request.
            if (_noOfWPRequests > 0)
            {
                // After the first poll the part stops asking for work, so only one optical work
                // package is ever made.
                return null;
            }

            // Return the work stray light work package with one iteration
            return new WorkPackage[] { 
                new OpticalTestWP(_vis == true ? WavelengthNames.WavelengthVIS : WavelengthNames.WavelengthUV, _composite)
            };
        }

        /// <summary>
        /// Subtracts as doubles, because uint arithmetic would wrap around when a reading is below
        /// the offset. For example 100 - 120 gives -20.
        /// </summary>
        private double[] AdjustForOffset(uint[] values, uint offset) 
        {
            double[] result = new double[values.Length];
            for (int i = 0; i < values.Length; i++) 
            {
                result[i] = ((double)values[i]) - ((double)offset);                
            }
            return result;
        }

        /// <summary>
        /// Actual implementation of the PerformAction in the super class
        /// </summary>
        protected override void DoPerformAction(WorkPackage aWorkPackage)
        {
            if (aWorkPackage is OpticalTestWP)
            {
                // Always double check
                _iteration++;

                OpticalTestWP opticalTestWP = aWorkPackage as OpticalTestWP;
                // Must run before the values are read, because the water and stray-light arrays
                // are filled by Execute.
                aWorkPackage.Execute();

                // The UV detector offset is applied in both VIS and UV mode.
                uint offset = Machine.GetUniqueInstance().measurementDevice.theDetector.OffsetUV;
                // Fetched but not used below.
                ADConverter converter = Machine.GetUniqueInstance().theADConverter;

                // Solvent blank test results
                double[] adjustedWaterValues = AdjustForOffset(opticalTestWP.WaterValues, offset);
                // The water values are checked and stored before stray light, because the
                // stray-light ratio uses the water mean.
                bool waterOK = theCalculate.WaterValuesOK(adjustedWaterValues, _vis);
                // The fourth argument picks a row per wavelength: 1 for VIS and 2 for UV.
                theDBController.AddProductionTestCase(
                    _currentProductionTest,
                    PRODUCTION_TEST_MINOR_StrayLight_Water,
                    1,
                    _vis == true ? 1 : 2,
                    Mean(adjustedWaterValues),
                    waterOK,
                    adjustedWaterValues);
                // The water row is finalised at once with no fail reason or comment.
                theDBController.UpdateProductionTestCasePostAnalysis(
                    _currentProductionTest,
                    PRODUCTION_TEST_MINOR_StrayLight_Water,
                    1,
                    _vis == true ? 1 : 2,
                    waterOK,
                    null,
                    null);

                // Stray light test Amido black/NO2
                double[] adjustedStrayLightValues = AdjustForOffset(opticalTestWP.Values, offset);
                // In VIS mode the result goes under Amidoblack, otherwise under NO2.
                bool strayLightOK = theCalculate.StrayLightOK(adjustedStrayLightValues, _vis);

                theDBController.AddProductionTestCase(
                    _currentProductionTest,
                    _vis == true ? PRODUCTION_TEST_MINOR_StrayLight_AmidoBlack : PRODUCTION_TEST_MINOR_StrayLight_NO2,
                    1,
                    1,
                    Mean(adjustedStrayLightValues),
                    strayLightOK,
                    adjustedStrayLightValues);

                // The stray-light mean as a percentage of the water mean. For example water 1000.0
                // and stray 5.0 give "1000.0-5.0 (0.5%)". A water mean of 0 gives Infinity or NaN.
                string comment = string.Format("{0:F1}-{1:F1} ({2:F1}%)",
                    Mean(adjustedWaterValues), Mean(adjustedStrayLightValues),
                    100.0 * Mean(adjustedStrayLightValues) / Mean(adjustedWaterValues));

                theDBController.UpdateProductionTestCasePostAnalysis(
                    _currentProductionTest,
                    _vis == true ? PRODUCTION_TEST_MINOR_StrayLight_AmidoBlack : PRODUCTION_TEST_MINOR_StrayLight_NO2,
                    1,
                    1,
                    strayLightOK,
                    null,
                    comment);

                // The part passes only if both checks passed.
                FirePartCompleted(_iteration, comment, (strayLightOK == false ? false : waterOK), true, comment);

                // Passed with value true is reported as completed here, and the failure path below
                // also marks the part complete through FireFailed.
                if (strayLightOK == true && waterOK == true) 
                {
                    if (_vis)
                    {
                        LogMaster.AddToLog(4096ul, "StrayLight VIS OK");
                    }
                    else
                    {
                        LogMaster.AddToLog(4096ul, "StrayLight UV OK");
                    }
                }
                else 
                {
                    // This is a SIGMA error, as opposed to a txt error which is thrown in the core itself.
                    string failReason = strayLightOK == true ? "" : "Stray light failed.";
                    if (waterOK == false) 
                    {
                        failReason += "Solvent blank failed";
                    }
                    // Marks the part complete and failed; the event order is part-completed first,
                    // then failed.
                    FireFailed(failReason, comment);
                    
                    if (_vis)
                    {
                        LogMaster.AddToLog(4096ul, "StrayLight VIS FAILED");
                    }
                    else
                    {
                        LogMaster.AddToLog(4096ul, "StrayLight UV FAILED");
                    }
                }

                // Set on every path, so the part is treated as finished after a single work
                // package.
                _completed = true;
            }
        }
    }
    #endregion OpticalTest

    #region InjectionPart
    /// <summary>
    /// The abstract class for a part with injections. Prepares for the different injections.
    /// </summary>
    internal abstract class InjectionPart : ProductionTestPart
    {
        /// <summary>
        /// The base batch is always 1; subclasses that need another batch overwrite _batch.
        /// </summary>
        protected InjectionPart(int currentProductionTest) : base(currentProductionTest, 1)
        { 
        }

        /// <summary>
        /// Create and prepare a injection work package. Used in both repeatability and carryover test.
        /// </summary>
        /// <param name="useNO2">True if using NO2. false if not (amido black)</param>
        /// <param name="aSample">The sample to use</param>
        /// <param name="sampleVolume">how much sample volume to use</param>
        /// <param name="aReagentReplacement">The reagent replacement to use</param>
        /// <param name="reagentReplacementVolume">The actual reagent replacement volume</param>
        /// <param name="priority">The actual priority</param>
        /// <returns>the created and prepared work package</returns>
        protected WorkPackage CreateNO2H2OInjection(
            bool useNO2, Sample aSample, uint sampleVolume, Sample aReagentReplacement, uint reagentReplacementVolume,
            byte priority) 
        {
            // Uses a glucose delay of 96 by default.
            return CreateNO2H2OInjection(
                useNO2, aSample, sampleVolume, aReagentReplacement, reagentReplacementVolume, priority, 96);
        }

        /// <summary>
        /// Create and prepare a injection work package. Used in both repeatability and carryover test.
        /// </summary>
        /// <param name="useNO2">True if using NO2. false if not (amido black)</param>
        /// <param name="aSample">The sample to use</param>
        /// <param name="sampleVolume">how much sample volume to use</param>
        /// <param name="aReagentReplacement">The reagent replacement to use</param>
        /// <param name="reagentReplacementVolume">The actual reagent replacement volume</param>
        /// <param name="priority">The actual priority</param>
        /// <returns>the created and prepared work package</returns>
        /// <param name="delay">The delay in gluose measurement time</param>
        protected WorkPackage CreateNO2H2OInjection(
            bool useNO2, Sample aSample, uint sampleVolume, Sample aReagentReplacement, uint reagentReplacementVolume,
            byte priority, uint delay) 
        {
            // The reagent replacement is passed as theH2O, so water stands for the reagent in
            // these injections.
            return new RepeatabilityInjectionWP(delay)
            {
                NO2Repeatability = useNO2,
                theSample = aSample,
                SampleVolume = sampleVolume,
                theH2O = aReagentReplacement,
                H2OVolume = reagentReplacementVolume,
                Priority = priority,
            };            
        }
    }
    #endregion

    #region Repeatability
    /// <summary>
    /// Abstract super class for Repeatability with vials.
    /// </summary>
    internal abstract class RepeatabilityInjection : InjectionPart
    {
        // 20 iterations for repeatability tests
        protected const int NO_OF_ITERATIONS = 20;

        /// <summary>
        /// Kept here but not used by the vial subclass shown.
        /// </summary>
        protected bool _vis;
        protected ProductionTestComposite _sample;
        protected ProductionTestComposite _reagent;
        /// <summary>
        /// Defaults used only for the second set of injections, which needs both the sample and the
        /// reagent to be set.
        /// </summary>
        protected uint _sampleVolume = 5;
        protected uint _reagentVolume = 145;

        protected RepeatabilityInjection(
            int currentProductionTest,
            int batch, 
            bool useVIS, 
            ProductionTestComposite useSample, 
            ProductionTestComposite useReagent)
            : base(currentProductionTest) 
        {
            // Overwrites the batch of 1 that InjectionPart sets.
            _batch = batch;
            _vis = useVIS;
            _sample = useSample;
            _reagent = useReagent;
        }

        internal override int BatchSize()
        {
            // Always 20 for the display, no matter how many vials or retries there are.
            return NO_OF_ITERATIONS;
        }
    }

    /// <summary>
    /// A repeatability test requeueing the same WPs until the target number of iterations is reached. 
    /// </summary>
    /// <remarks>
    /// Note that the creation of this test is first initiated on a request for work.
    /// The number of Work packages to supply is decided by the size of the vial arrray.  
    /// </remarks>
    internal class RepeatabilityInjectionWithVials : RepeatabilityInjection
    {
        // Fixed volume at 2 uL
        private const uint VOLUME_SMALL = 2;
        /// <summary>
        /// Sample and water always add up to 150: 5 + 145, or 2 + 148.
        /// </summary>
        private const uint VOLUME_NORMAL = 5;
        // How many times to retry 
        internal const int NR_OF_RETRIES = 5;

        private bool _smallVolume;
        private Sample[] _vials;
        /// <summary>
        /// Must be between 1 and the length of _vials; 0 would throw DivideByZeroException in the
        /// loop below.
        /// </summary>
        private int _vialsUsedCount;
        private List<double> values;

        /// <summary>
        /// The number of tries that was required to perform the required iterations.
        /// This is the hit/miss value. -1 denotes unset, 0 denotes allowed but no tries performed,
        /// 20 is not any hit at all during the allowed iterations.
        /// This value is used by the test report.
        /// </summary>
        internal int actualTries = -1;

        /// <summary>
        /// The sample composite is passed as null to the base class, so the Set Installed block
        /// below never runs for this class.
        /// </summary>
        internal RepeatabilityInjectionWithVials(
            int currentProductionTest,
            int batch,
            bool useVIS,
            bool smallVolume,
            ProductionTestComposite useWater,
            Sample[] useVials,
            int vialsUsedCount)
            : base(currentProductionTest, batch, useVIS, null, useWater) 
        {
            _smallVolume = smallVolume;
            _vials = useVials;
            _vialsUsedCount = vialsUsedCount;
        }

        /// <summary>
        /// The minor test name, used in the database
        /// </summary>
        /// <returns>done</returns>
        protected override string DoGetMinorTest()
        {
            if (!_smallVolume)
            {
                return PRODUCTION_TEST_MINOR_Repeatability_NO205;
            }
            return PRODUCTION_TEST_MINOR_Repeatability_NO202;
        }

        internal override string GetPartName()
        {
            if (!_smallVolume)
            {
                return PRODUCTION_TEST_MINOR_Repeatability_NO205;
            }
            return PRODUCTION_TEST_MINOR_Repeatability_NO202;
        }

        /// <summary>
        /// Create the NO2/Water repeatability injection WP
        /// </summary>
        protected override WorkPackage[] DoGetWorkpackages()
        {
            // This class requests only once, at initial startup. The test runs until the required
            // number of iterations are performed.
            if (_noOfWPRequests > 0)
            {
                return null; // no more 
            }

            // One delay value is read once and shared by all injections in the batch.
            uint delay = theViewController.GetGlucoseDelay();

            List<WorkPackage> result = new List<WorkPackage>();
            // Create NO2/H2O, all injections at once with different priority.
            // The diff in priority is to get the first injections prior in queue in case the
            // injector moves while requests are still outstanding. It will probably go thru and then
            // reach the top again. Same with the priorities for the cores.
            for (int i = NO_OF_ITERATIONS - 1; i >= 0; i--)
            {
                Sample aVial;
                // Locked because the vial array may be shared with other parts.
                lock (_vials) { aVial = _vials[i % _vialsUsedCount]; }
                if (_smallVolume)
                {
                    result.Add(
                        CreateNO2H2OInjection(
                            false,		// not NO2
                            aVial,		// sample vial
                            VOLUME_SMALL,// 2 uL sample
                            _reagent,	// water
                            150 - VOLUME_SMALL,		// 148 reagent replacement
                            (byte)(255 - i - PRIORITY_DELTA),		// calculated priority
                            delay));
                }
                else 
                {
                    result.Add(
                        CreateNO2H2OInjection(
                            false,		// not NO2
                            aVial,		// sample vial
                            VOLUME_NORMAL,// sample
                            _reagent,	// water
                            150 - VOLUME_NORMAL,		// 145 reagent replacement
                            (byte)(255 - i - PRIORITY_DELTA),		// priority
                            delay));
                }
            }

            string message;

            if (_smallVolume) 
            {
                message = string.Format("Repeatability with vials scheduled 0.2 ul ({0} parts)", 
                    NO_OF_ITERATIONS);
            } 
            else 
            {
                message = string.Format("Repeatability with vials scheduled 0.5 ul ({0} parts)", 
                    NO_OF_ITERATIONS);
            }

            SendGeneralProductionRI(message);

            LogMaster.AddToLog(4096ul, message);

            // Create NO2/water on request if both the sample and the reagent are set.
            // Used in the Set Installed test 
            if (_sample != null && _reagent != null) 
            {
                // Create NO2/H2O, all injections at once with different priority.
                // The diff in priority is to get the first injections prior in queue in case the
                // injector moves while requests are still outstanding. It will probably go thru and then
                // reach the top again. Same with the priorities for the cores.
                for (int i = 20 + 5; i > 0; i--)
                {
                    // Priority 7257 does not fit in a byte, so this would need an explicit cast to
                    // compile. The loop adds 25 work packages, from i = 25 down to 1.
                    result.Add(
                        new RepeatabilityInjectionWP(delay)
                        {
                            theSample = _sample,
                            SampleVolume = _sampleVolume,
                            theH2O = _reagent,
                            H2OVolume = _reagentVolume,
                            Priority = 7257,
                        });
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Perform the actual NO2/Water repeatability measurement
        /// </summary>
        /// <param name="aWorkPackage"></param>
        protected override void DoPerformAction(WorkPackage aWorkPackage)
        {
            if (aWorkPackage is RepeatabilityInjectionWP)
            {
                // Always double check
                _iteration++;
                // Statistics are reset on the first counted iteration. A retry that rolls
                // _iteration back to 0 resets them again.
                if (_iteration == 1)
                {
                    theCalculate.ResetRepeatabilityTest();
                    // Goes from -1 (unset) to 0 only once, so tries are counted across the whole
                    // part.
                    if (actualTries < 0)
                    {
                        actualTries = 0;
                    }
                }

                RepeatabilityInjectionWP aRepeatabilityInjectionWP = aWorkPackage
                    as RepeatabilityInjectionWP;
                try
                {
                    // Counted before Execute, so failed attempts count too.
                    actualTries++;
                    aRepeatabilityInjectionWP.Execute();
                }
                catch (Exceptions.AirGapIssueException exc)
                {
                    // When air-gap handling is off, the exception is swallowed and the measurement
                    // is still recorded.
                    if (theViewController.GetProcessAirGapIssues())
                    {
                        // This issue is not counted so decrease the iteration counter by one
                        if (actualTries - _iteration < NR_OF_RETRIES)
                        {
                            // Undoes the increment so the same iteration number is used again. No
                            // new work package is queued here.
                            _iteration--;
                            return;
                        }
                        else // or decreace forever!
                        {
                            FireFailed(exc.Message, exc.Message);
                            // Passes actualTries instead of the iteration number as the current
                            // iteration.
                            FirePartCompleted(actualTries, exc.Message, false, true, exc.Message);
                            return;
                        }
                    }
                }

                // Add to statistics
                theCalculate.AddRepeatabilityMeasurement(aRepeatabilityInjectionWP.CompensatedValues);

                // Save to db
                double coefficientOfVariation;

                // An early check against the full 20-iteration target, made while values are still
                // being collected.
                bool result = !theCalculate.RepeatabilityLookingBad(
                    _smallVolume == true ? Calculate.repeatabilityTest.smallSample : Calculate.repeatabilityTest.normalSample,
                    NO_OF_ITERATIONS,
                    out coefficientOfVariation);

                // Save nothing in the analysis field, it is used only once when the test is finally complete.
                theDBController.AddProductionTestCase(
                    _currentProductionTest,
                    _smallVolume == true ? PRODUCTION_TEST_MINOR_Repeatability_NO202 : PRODUCTION_TEST_MINOR_Repeatability_NO205,
                    _batch,
                    _iteration,
                    Mean(aRepeatabilityInjectionWP.CompensatedValues),
                    result,
                    aRepeatabilityInjectionWP.CompensatedValues,
                    aRepeatabilityInjectionWP.WaterLevel,
                    aRepeatabilityInjectionWP.Offset);


                // Here coefficientOfVariation is shown as is, while the carry-over test multiplies
                // it by 100.
                string comment = string.Format("{0:F1} ({1:F2}%)", Mean(aRepeatabilityInjectionWP.CompensatedValues), coefficientOfVariation);

                // Direct view update
                values = theCalculate.GetValues();
                FireRepeatabilityValues(values);

                // if enough measurements, calculate the result and complete this part and fire it.
                if (_iteration == NO_OF_ITERATIONS)
                {
                    // Recalculate based on the measured values rather than on the values as they appeared
                    // while being measured.
                    result = theCalculate.RepeatabilityOK(
                        _smallVolume == true ? Calculate.repeatabilityTest.smallSample : Calculate.repeatabilityTest.normalSample);
                    string failReason = null;
                    if (!result)
                    {
                        failReason = STD_DEV_TOO_HIGH;
                    }
                    // Store the overall result in the analysis field
                    theDBController.UpdateProductionTestCasePostAnalysis(
                        _currentProductionTest,
                        _smallVolume == true ? PRODUCTION_TEST_MINOR_Repeatability_NO202 : PRODUCTION_TEST_MINOR_Repeatability_NO205,
                        _batch,
                        result,
                        failReason,
                        comment);

                    // Part-completed is fired before FireFailed, as the base class requires.
                    FirePartCompleted(_iteration, comment, result, true, comment);
                    _completed = true;
                }
                else
                {
                    FirePartCompleted(_iteration,
                        string.Format("{0:F1} (>={1:F2}%)", Mean(aRepeatabilityInjectionWP.CompensatedValues), coefficientOfVariation),
                        result, false, comment);
                }

                // A bad early check also fires FireFailed before iteration 20, which marks the
                // part completed.
                if (!result)
                {
                    FireFailed(STD_DEV_TOO_HIGH, comment);
                }
            }
        }
    }
    #endregion

    #region Carry Over
    /// <summary>
    /// Implementation of the carry over test
    /// </summary>
    /// <remarks>
    /// Note that the creation of this test is first initiated on a request for work.
    /// This test creates a finite number of requests for work on first initiated and will not
    /// respond to rerequests.
    /// </remarks>
    internal class CarryOverPart : InjectionPart
    {
        // Number of tests
        private const int NO_OF_ITERATIONS = 12;

        internal int actualTries = -1;
        // The number of retries allowed for every request of a new WP
        internal const int NR_OF_RETRIES = 5;

        private Sample _water;
        private Sample _limitedWater;
        private Sample[] _vials;

        internal CarryOverPart(int currentProductionTest, Sample useWater, Sample useLimitedWater, Sample[] useVials)
            : base(currentProductionTest) 
        {
            _water = useWater;
            _limitedWater = useLimitedWater;
            _vials = useVials;
        }

        /// <summary>
        /// The number to show in the display.
        /// </summary>
        /// <returns></returns>
        internal override int BatchSize()
        {
            return NO_OF_ITERATIONS;
        }

        /// <summary>
        /// The minor test name, used in the database
        /// </summary>
        /// <returns>done</returns>
        protected override string DoGetMinorTest()
        {
            // Three iterations per group: iterations 1 to 3 give group 0, and 10 to 12 give group
            // 3. Before the first iteration, (0 - 1) / 3 is 0 under C# truncation, so the first
            // name is returned.
            switch ((_iteration - 1) / 3) // 0,1,2 or 3, same as the index to GetWP
            {
                case 0:
                    return PRODUCTION_TEST_MINOR_CarryOver_05_NO2_H2O;
                case 1:
                    return PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O;
                case 2:
                    return PRODUCTION_TEST_MINOR_CarryOver_5_NO2_H2O;
                case 3:
                    return PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O; // limited volume
            }
            // Only reached after iteration 12 or after a rollback below zero.
            return "";
        }

        internal override string GetPartName()
        {
            // The displayed name follows the current iteration, so it changes as the groups
            // advance.
            return DoGetMinorTest();
        }

        /// <summary>
        /// Create the injection work packages
        /// </summary>
        protected override WorkPackage[] DoGetWorkpackages()
        {
            // This class requests only once, at initial startup. The test runs until the required
            // number of iterations are performed.
            if (_noOfWPRequests > 0)
            {
                return null; // no more 
            }

            // Create all work packages at once, then return.
            List<WorkPackage> result = new List<WorkPackage>();

            // Needs at least 4 vials, because index reaches 3 (i / 3 for i up to 11).
            for (uint i = 0; i < NO_OF_ITERATIONS; i++)
            {
                Sample aVial;
                int index = (int)i / 3;
                // Locked because the vial array may be shared with other parts.
                lock (_vials) { aVial = _vials[index]; }

                switch (index)
                {
                    // The volume 5 here matches the "0.5 ul" in the test name, as 5 does with the
                    // 0.5 ul name in the repeatability test.
                    case 0: // NO2 0.5 uL + 145 uL water
                        result.Add(
                            CreateNO2H2OInjection(
                            true,		// NO2
                            aVial,		// Vial
                            5,          // 5 uL, NO2 volume
                            _water,		// water
                            145,		// water replacement
                            (byte)(255 - i - PRIORITY_DELTA)));
                        break;
                    case 1: // 145 uL water + 145 uL water
                        result.Add(
                            CreateNO2H2OInjection(
                            true,		// NO2, makes no difference in water test
                            aVial,		// Vial
                            5,          // normally 5 uL, makes no difference in water test
                            _water,		// water
                            145,		// water replacement
                            (byte)(255 - i - PRIORITY_DELTA)));
                        break;
                    // 50 + 100 keeps the 150 total.
                    case 2: // 5 uL NO2 + 145 uL water
                        result.Add(
                            CreateNO2H2OInjection(
                            true,		// NO2
                            aVial,		// Vial
                            50,          // 50 uL, NO2 volume
                            _water,		// water
                            100,		// water replacement
                            (byte)(255 - i - PRIORITY_DELTA)));
                        break;
                    // Only this group uses the limited-volume water.
                    case 3: // 145 uL water + 145 uL water (limited)
                        result.Add(
                            CreateNO2H2OInjection(
                            true,		// NO2, makes no difference in water test
                            aVial,		// Vial
                            50,          // normally 50 uL, makes no difference in water test
                            _limitedWater,		// water
                            100,		// water replacement
                            (byte)(255 - i - PRIORITY_DELTA)));
                        break;
                }
            }
            string comment = string.Format("Carry over test scheduled ({0} parts)", NO_OF_ITERATIONS);
            SendGeneralProductionRI(comment);

            LogMaster.AddToLog(4096ul, comment);

            return result.ToArray();
        }

        /// <summary>
        /// Perform the actual NO2/Water injection
        /// </summary>
        /// <param name="aWorkPackage"></param>
        protected override void DoPerformAction(WorkPackage aWorkPackage)
        {
            // Work packages of any other type are ignored without being counted.
            if (aWorkPackage is RepeatabilityInjectionWP)
            {
                // Always double check
                _iteration++;
                RepeatabilityInjectionWP aInjectionWP = aWorkPackage
                    as RepeatabilityInjectionWP;

                // Resets the carry-over statistics on the first counted iteration.
                if (_iteration == 1)
                {
                    theCalculate.ResetCarryOverTest();
                    if (actualTries < 0)
                    {
                        actualTries = 0;
                    }
                }
                try
                {
                    actualTries++;
                    aInjectionWP.Execute();
                }
                catch (Exceptions.AirGapIssueException exc)
                {
                    if (theViewController.GetProcessAirGapIssues())
                    {
                        // This issue is not counted so decrease the iteration counter by one
                        if (actualTries - _iteration < NR_OF_RETRIES)
                        {
                            _iteration--;
                            return;
                        }
                        else // or decreace forever!
                        {
                            FireFailed(exc.Message, exc.Message);
                            FirePartCompleted(actualTries, exc.Message, false, true, exc.Message);
                            return;
                        }
                    }
                }

                // Add to statistics
                theCalculate.AddCarryOverMeasurement(aInjectionWP.CompensatedValues);

                string minorText = "";
                // Battery 2 separates the limited-water rows from the normal H2O + H2O rows, which
                // share the same minor name.
                uint battery = 1;
                switch ((_iteration - 1) / 3) // 0,1,2 or 3, same as the index to GetWP
                {
                    case 0:
                        minorText = PRODUCTION_TEST_MINOR_CarryOver_05_NO2_H2O;
                        break;
                    case 1:
                        minorText = PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O;
                        break;
                    case 2:
                        minorText = PRODUCTION_TEST_MINOR_CarryOver_5_NO2_H2O;
                        break;
                    case 3:
                        minorText = PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O;  // limited water
                        battery = 2;
                        break;
                }

                // Save to db
                // Note the Water level and offset. This was the values used by the first of the measurements of the test. 
                // Hence only valid for the first 2 nodes. But without any better way to save them this is what to do.
                theDBController.AddProductionTestCase(
                    _currentProductionTest,
                    minorText,
                    (int)battery,
                    ((_iteration - 1) % 3) + 1,
                    Mean(aInjectionWP.CompensatedValues),
                    true,
                    aInjectionWP.CompensatedValues,
                    aInjectionWP.WaterLevel,
                    aInjectionWP.Offset);

                // if enough measurements, calculate the result and complete this part and fire it.
                bool testCompleted = true;

                // Uses >= so that the evaluation still happens if the count goes past 12.
                if (_iteration >= NO_OF_ITERATIONS)
                {
                    double coefficientOfVariation;
                    testCompleted = theCalculate.CarryOverOK(out coefficientOfVariation);

                    // In the case of a fail try to find out why
                    string failReason = null;
                    if (!testCompleted)
                    {
                        failReason = "Carry over"; // Max length is 50 characters
                    }

                    // The mean is from the last injection only, and the coefficient is turned into
                    // a percentage. For example 0.012 gives 1.20%.
                    string comment = string.Format("{0:F1} ({1:F2}%)",
                        Mean(aInjectionWP.CompensatedValues), 100.0 * coefficientOfVariation);

                    // Store the overall result in the analysis field for the first 5 nodes
                    // (just to allow moving a test element while not causing the overall result to be uknown
                    theDBController.UpdateProductionTestCasePostAnalysis(
                        _currentProductionTest,
                        PRODUCTION_TEST_MINOR_CarryOver_05_NO2_H2O,
                        1,
                        testCompleted,
                        failReason,
                        comment); 
                    // Battery 1 of H2O + H2O; the limited group is battery 2, below.
                    theDBController.UpdateProductionTestCasePostAnalysis(
                        _currentProductionTest,
                        PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O,
                        1,
                        testCompleted,
                        failReason,
                        comment); 
                    theDBController.UpdateProductionTestCasePostAnalysis(
                        _currentProductionTest,
                        PRODUCTION_TEST_MINOR_CarryOver_5_NO2_H2O,
                        1,
                        testCompleted,
                        failReason,
                        comment); 
                   
                    // Only last one is updated 
                    theDBController.UpdateProductionTestCasePostAnalysis(
                        _currentProductionTest,
                        PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O,
                        2,	// 2
                        testCompleted,
                        failReason,
                        comment); 
                 
                    FirePartCompleted(_iteration, comment, testCompleted, true, comment);
                    // Here the failure is fired after part-completed, so the failed event comes
                    // last.
                    if (!testCompleted)
                    {
                        FireFailed(failReason, comment);
                    }
                    _completed = true;
                }
                else
                {
                    // Just show how far we have got
                    FirePartCompleted(_iteration, string.Format("{0:F1} ", Mean(aInjectionWP.CompensatedValues)), testCompleted, false, null);
                }
            }
        }
    }
    #endregion

    #region CalibrationPart
    /// <summary>
    /// Implementation of the calibration part.
    /// </summary>
    internal class CalibrationPart : ProductionTestPart
    {
        // Each iteration calls the calibration manager
        private const int NO_OF_ITERATIONS = 1;

        private ProductionTestComposite _reagent;
        private ProductionTestComposite _calibrator;
        private bool _running;

        internal CalibrationPart(
            int currentProductionTest,
            int batch,
            ProductionTestComposite useGlucoseReagent, 
            ProductionTestComposite useCalibrator)
            : base(currentProductionTest, batch)
        {
            // Reagent is assigned by the main ProductionTest after creating and preparing the bottle
            // with the composite contained (cfr. setting reagent). Therefore it is important to wait
            // to create the WP until reagent is set. Hence do not create the WP in GetWorkPackages.
            if (useGlucoseReagent.actualReagent == null || useCalibrator.actualCalibrator == null)
            {
                // Checked here because the work package is only made when the part is polled, and
                // it needs the reagent and calibrator already set.
                throw new ApplicationException("Must be assigned. Code kan9238nb893");
            }
            _reagent = useGlucoseReagent;
            _calibrator = useCalibrator;
        }

        internal override int BatchSize()
        {
            return NO_OF_ITERATIONS;
        }

        protected override string DoGetMinorTest()
        {
            return PRODUCTION_TEST_MINOR_Glucose_Calibration;
        }

        internal override string GetPartName()
        {
            return PRODUCTION_TEST_MINOR_Glucose_Calibration;
        }

        protected override WorkPackage[] DoGetWorkpackages()
        {
            // If currently running, just wait until completed, see completed
            if (!_running)
            {
                // Polling again after completion would return another callback; DoPerformAction
                // takes it and runs the calibration again.
                return new WorkPackage[] { new CallbackWP() };
            }
            return null;
        }

        protected override void DoPerformAction(WorkPackage aWorkPackage)
        {
            // Defensive coding.
            if (!_running && aWorkPackage is CallbackWP)
            {
                // Always double check
                _iteration++;

                bool result = false;
                // Set before the try block, so the finally block always clears it.
                _running = true;
                Calibration theCalibration = null;

                try
                {
                    CalibrationManager aCalibrationManager = CalibrationManager.GetUniqueInstance();
                    string message = string.Format("Forcing calibration ({0} parts)", NO_OF_ITERATIONS);
                    SendGeneralProductionRI(message);

                    LogMaster.AddToLog(4096ul, message);

                    // Synchronous, so the whole calibration runs on this thread before any results
                    // are stored.
                    aCalibrationManager.ForceCalibrationSynchronous(
                        _calibrator.actualCalibrator,
                        _reagent.actualReagent,
                        out theCalibration);

                    // A null calibration throws here, and the finally block then reports a failure
                    // with an empty value.
                    result = theCalibration.Valid();

                    // Blank and calibrator injections share one running node index, with the
                    // blanks first.
                    int index = 1;
                    foreach (InjectionValues values in theCalibration.BlankInjectionResults)
                    {

                        theDBController.AddProductionTestCase(
                            _currentProductionTest,
                            PRODUCTION_TEST_MINOR_Glucose_Calibration,
                            _batch,
                            index,
                            theCalibration == null ? 0 : theCalibration.CalibrationFactor,
                            result,
                            values.Values);
                        index++;
                    }
                    foreach (InjectionValues values in theCalibration.CalibratorInjectionResults)
                    {
                        theDBController.AddProductionTestCase(
                            _currentProductionTest,
                            PRODUCTION_TEST_MINOR_Glucose_Calibration,
                            _batch,
                            index,
                            theCalibration == null ? 0 : theCalibration.CalibrationFactor,
                            result,
                            values.Values);
                        index++;
                    }
                    // Save into analysis field
                    theDBController.UpdateProductionTestCasePostAnalysis(
                        _currentProductionTest,
                        PRODUCTION_TEST_MINOR_Glucose_Calibration,
                        _batch,
                        result,
                        null,
                        null);
                }
                finally
                {
                    // Runs even when an exception occurred, so the part always ends, and failed if
                    // result is still false.
                    _completed = true;
                    _running = false;

                    FirePartCompleted(
                        _iteration,
                        theCalibration == null ? "" : string.Format("{0:F2}", theCalibration.CalibrationFactor), // max 10 chars
                        result,
                        true,
                        null);
                    // This failure event comes after part-completed, as with the other parts.
                    if (!result)
                    {
                        FireFailed("Calibration failed", null);
                    }
                }
            }
        }
    }
    #endregion
}
