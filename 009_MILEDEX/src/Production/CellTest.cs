/*
 * Runs a cell repeatability test by injecting one sample repeatedly and judging the spread of the
 * compensated readings. On the first request it issues twenty counted injection packages plus five
 * spares for air-gap retries. Each executed package is recorded in the database and passed to the
 * calculation helper, and the twentieth counted injection yields the final verdict. _iteration and
 * actualTries together decide how many retries remain.
 */
using System;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.Exceptions;
using MILEDEX.WorkPackages;

namespace MILEDEX.Production
{
    internal class CellTest : ProductionTestPart
    {
        private const int CELL_TEST_BATCH_SIZE = 20;
        private const string CELL_TEST_PART_NAME = "Cell test injection";

        protected ProductionTestComposite _sample;

        /// <summary>
        /// Counts every executed injection, air-gap failures included. It goes from -1 to 0 at the
        /// first counted injection and is not reset after that.
        /// </summary>
        internal int actualTries = -1;
        internal const int NR_OF_RETRIES = 5;

        /// <summary>
        /// Inititate the cell test with a sample
        /// </summary>
        /// <param name="sample"></param>
        internal CellTest(ProductionTestComposite sample, int currentProductionTest, int batch)
            : base(currentProductionTest, batch)
        {
            _sample = sample;
        }

        internal override int BatchSize()
        {
            return CELL_TEST_BATCH_SIZE;
        }

        protected override string DoGetMinorTest() { return PRODUCTION_TEST_MINOR_Cell_Test; }

        internal override string GetPartName()
        {
            return CELL_TEST_PART_NAME;
        }

        protected override WorkPackage [] DoGetWorkpackages()
        {
            // Only the first request issues packages; later requests return null so the injections
            // are not queued twice.
            if (_noOfWPRequests > 0)
            {
                return null;
            }

            uint delay = theViewController.GetGlucoseDelay();

            // Twenty counted injections plus NR_OF_RETRIES spares, so a retried slot still has a
            // package to run.
            WorkPackage [] result = new WorkPackage[CELL_TEST_BATCH_SIZE + NR_OF_RETRIES];
            for (int i = 0; i < CELL_TEST_BATCH_SIZE + NR_OF_RETRIES; i++)
            {
                CellTestInjectionWP wP = new CellTestInjectionWP(delay);
                wP.theSample = _sample;
                result[i] = wP;
            }

            return result;           
        }

        protected override void DoPerformAction(WorkPackage aWorkPackage)
        {
            if (aWorkPackage is CellTestInjectionWP)
            {
                _iteration++;

                if (_iteration == 1)
                {
                    theCalculate.ResetCellTest();
                    if (actualTries < 0)
                    {
                        actualTries = 0;
                    }
                }

                CellTestInjectionWP cellWP = aWorkPackage as CellTestInjectionWP;

                try
                {
                    actualTries++;
                    cellWP.Execute();
                }
                catch (AirGapIssueException e)
                {
                    if (theViewController.GetProcessAirGapIssues())
                    {
                        // actualTries - _iteration equals the air-gap failures before this one.
                        // For example, after 3 good and 2 failed injections, a new failure gives
                        // _iteration 4 and actualTries 6, a difference of 2, so it retries. The
                        // sixth failure gives a difference of 5 and fails the part. Decrementing
                        // _iteration lets the next spare package take the same slot.
                        if (actualTries - _iteration < NR_OF_RETRIES)
                        {
                            _iteration--;
                        }
                        else
                        {
                            FireFailed(e.Message, e.Message);
                            FirePartCompleted(actualTries, e.Message, false, true, e.Message);
                        }
                        return;
                    }
                }

                // With air-gap processing off, the exception is absorbed and the reading is still
                // recorded.
                theCalculate.AddCellRepeatabilityMeasurement(cellWP.CompensatedValues);
                double nextMeanCV;
                // This is the interim pass flag for each injection. The helper checks whether
                // repeatability over the batch already looks bad and yields nextMeanCV for the
                // progress text.
                Boolean tempResult = !theCalculate.CellRepeatabilityLookingBad(CELL_TEST_BATCH_SIZE, out nextMeanCV);
                theDBController.AddProductionTestCase(_currentProductionTest, PRODUCTION_TEST_MINOR_Cell_Test, _batch, _iteration,
                    Mean(cellWP.CompensatedValues), tempResult, cellWP.CompensatedValues, cellWP.WaterLevel, (uint) cellWP.Offset);

                // On the last counted injection the interim flag is replaced by the
                // CellRepeatabilityOK verdict, the stored case is updated and the part is marked
                // complete.
                if (_iteration == CELL_TEST_BATCH_SIZE)
                {
                    tempResult = theCalculate.CellRepeatabilityOK();
                    string actualErrorType = null;
                    if (!tempResult)
                    {
                        actualErrorType = STD_DEV_TOO_HIGH;
                    }
                    string autxt = string.Format("{0:F3} ({1:F2})", Mean(cellWP.CompensatedValues), nextMeanCV);
                    theDBController.UpdateProductionTestCasePostAnalysis(_currentProductionTest, PRODUCTION_TEST_MINOR_Cell_Test, _batch, tempResult, actualErrorType, autxt);
                    FirePartCompleted(_iteration, string.Format("{0:F3} ({1:F2})", Mean(cellWP.CompensatedValues), nextMeanCV), tempResult, true, autxt);
                    _completed = true;
                }
                else
                {
                    FirePartCompleted(_iteration, string.Format("{0:F3} (>={1:F2})", Mean(cellWP.CompensatedValues), nextMeanCV), tempResult, false, null);
                }

                // A failure can be fired for an interim result, so it may occur before all twenty
                // injections are done.
                if (!tempResult)
                {
                    FireFailed(STD_DEV_TOO_HIGH, null);
                }
            }
        }
    }
}
