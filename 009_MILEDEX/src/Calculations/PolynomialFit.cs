/*
 * Fits a cubic y = Dx³ + Cx² + Bx + A to calibration points by least squares, subtracts stored
 * blank coefficients, and finds extreme and end values of the slope over an x range.
 * FindOptimum(array, …) is the main entry: it shifts x to start at zero, calls FindABCD (which
 * sets Res2Sum), computes Residuals, subtracts Blanks, and then runs the range FindOptimum. That
 * call fills the shared optima array and sets Res2SumNorm. ErrorSumsOK reads optima (through
 * MaxMinSlopeRatio), Res2Sum and Res2SumNorm, so it must be called after a fit to grade the
 * calibration.
 */
using System;
using MILEDEX.Common;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.CoreLibrary;

namespace MILEDEX.Calculations
{
    /// <summary> summary description for PolynomialFit. </summary>
    public class PolynomialFit
    {
        // ---------------------------- Fields ----------------------------

        public  Coefficients theCoefficients;
        /// <summary> Blank signals. </summary>
        private  Coefficients Blanks;
        /// <summary>
        /// Slope results indexed by the OptimumEnum value: three slots, reset to -1.0 on every
        /// range search and read by MaxMinSlopeRatio.
        /// </summary>
        public  double[]  optima;
        /// <summary>
        /// Used only to dispatch a Res2SumRI run-information message when ErrorSumsOK passes on the
        /// high residual band.
        /// </summary>
        private ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();
        /// <summary>
        /// Allowed relative deviation of MaxMinSlopeRatio from the expected ratio; 0.5 unless a
        /// constructor overrides it.
        /// </summary>
        private double MMRC_LEVEL_PF = 0.5;
        /// <summary> Value indicating regression line is not valid </summary>
        public const int notValid = -200;
        /// <summary>
        /// ErrorSumsOK checks the slope ratio only when maxSlope is above this value.
        /// </summary>
        private const double MMRC_MIN_SLOPE = 0.1;
        /// <summary>
        /// A Res2Sum below this passes the residual check without any run-information message.
        /// </summary>
        private double RES2SUM_LEVEL = 0.8;
        /// <summary>
        /// Set by FindABCD as the sum of squared fit residuals.
        /// </summary>
        private double _res2Sum;
        private double _res2SumNorm;
        /// <summary>
        /// Filled by FindOptimum(array, …) from the full fit, before blanks are subtracted.
        /// </summary>
        public double[]  Residuals;
        public double[]  Values;
        /// <summary>
        /// A Res2Sum from RES2SUM_LEVEL up to below this still passes but is flagged as high.
        /// </summary>
        private double RES2SUM_LEVEL_HIGH = 5.0;
        /// <summary>
        /// A Res2SumNorm below this passes the residual check on its own, whatever Res2Sum is.
        /// </summary>
        private const double RES2SUMNORM_LEVEL = 4.0;
        // ---------------------------- Constructors ----------------------------

        public PolynomialFit(double mmrc_level)
        {
            // Taken as given, including zero or negative values, unlike the two-argument
            // constructor.
            MMRC_LEVEL_PF = mmrc_level;
            optima = new double[3];
            theCoefficients = new Coefficients(0, 0, 0, 0);
            ClearBlanks();
        }
        // ---------------------------- Public Methods ----------------------------

        public PolynomialFit(double mmrc_level, double Res2SumLevel)
        {
            // A non-positive level keeps the 0.5 default.
            if (mmrc_level > 0)
                MMRC_LEVEL_PF = mmrc_level;
            RES2SUM_LEVEL = Res2SumLevel;
            optima = new double[3];
            theCoefficients = new Coefficients(0, 0, 0, 0);
            ClearBlanks();
        }
        /// <summary>
        /// Ratio of optima[0] to optima[1], normally the SearchMax and SearchMin slopes. Example:
        /// optima {4, 2} gives 2.
        /// </summary>
        public double MaxMinSlopeRatio {
            get {
                if (Math.Abs (optima[1]) > 1E-10) {
                    return Math.Abs (optima[0] / optima[1]);
                } else if (optima[1] > 0) {
                    return Math.Abs (optima[0] / 1E-10);
                } else {
                    return Math.Abs (optima[0] / 1E-10);
                }
            }
        }
        public double Res2Sum {
            get {
                return _res2Sum;
            }
            set {
                _res2Sum = value;
            }
        }
        /// <summary>
        /// Square root of Res2Sum divided by the selected slope, set by the range FindOptimum; zero
        /// when that slope is zero.
        /// </summary>
        public double Res2SumNorm {
            get {
                return _res2SumNorm;
            }
            set {
                _res2SumNorm = value;
            }
        }

        public CalibrationOutcome ErrorSumsOK(double mmrc)
        {
            double dummy = 0;

            // Passes false for the slope-ratio check, so mmrc is not used here. A zero
            // concentration and detection limit also keep the concentration checks from changing
            // the outcome.
            return ErrorSumsOK(false, false, mmrc, 0, ref dummy, 0, "");

        }

        /// <summary>
        /// Same as the one-argument form, except that a non-empty reagent allows the high-residual
        /// message to be dispatched.
        /// </summary>
        public CalibrationOutcome ErrorSumsOK(double mmrc, string reagent)
        {
            double dummy = 0;

            return ErrorSumsOK(false, false, mmrc, 0, ref dummy, 0, reagent);

        }

        /// <summary>
        /// Grades the last fit. A slope-ratio failure wins first. Otherwise the calibration is
        /// approved if either Res2Sum or Res2SumNorm is below its level; else the most recent
        /// failing check decides the outcome. Approval can still fail on concentration, and a
        /// slightly negative concentration is clamped to zero through the ref parameter.
        /// </summary>
        public CalibrationOutcome ErrorSumsOK(bool checkMinMaxSlopeRatio, bool aboveDetectionLimit, double mmrc, 
            double maxSlope, ref double concentration, double detectionLimit, string reagent)
        {
            bool Res2SumIsBad = false;
            bool Res2SumIsHigh = false;
            // Returned only if no later branch overwrites it or returns early.
            CalibrationOutcome retVal = CalibrationOutcome.IllegalCalibrationConcentration;

            // A positive detection limit overrides the caller's aboveDetectionLimit flag with a
            // comparison of the concentration against it.
            if (detectionLimit > 0)
                aboveDetectionLimit = (concentration > detectionLimit);

            bool belowCriticalMinMax = false;

            if (checkMinMaxSlopeRatio && aboveDetectionLimit)
            {
                if (mmrc == 0)
                    throw new DivideByZeroException();

                // Slopes at or below 0.1 skip the ratio check entirely, so belowCriticalMinMax
                // stays false.
                if (maxSlope > MMRC_MIN_SLOPE)
                {
                    // Relative deviation of the measured ratio from the expected one. Example:
                    // ratio 3.2 with mmrc 2 gives |1.6 − 1| = 0.6, which exceeds 0.5 and fails;
                    // ratio 3 gives exactly 0.5, which passes.
                    double levelResult = Math.Abs(MaxMinSlopeRatio / mmrc - 1);

                    if (levelResult > MMRC_LEVEL_PF)
                    {
                        LogMaster.AddToLog(LogMaster.Filter_Calibration,
                            string.Format("ErrorSumsOK failed due to MaxMinSlopeRatio (Abs({0}/{1})-1 = {2} > {3:F1}))",
                                                        MaxMinSlopeRatio, mmrc, Math.Abs(MaxMinSlopeRatio / mmrc - 1), MMRC_LEVEL_PF));

						LogMaster.AddToLog(LogMaster.Filter_Calibration,
							string.Format("MaxMinSlopeRatio alternative criterion ({0}/{1} = {2}))",
							optima[0], optima[1],
							MaxMinSlopeRatio, MMRC_LEVEL_PF));

                        belowCriticalMinMax = true;
                        retVal = CalibrationOutcome.FailedMMRC;
                    }
                    else
                    {
                        LogMaster.AddToLog(LogMaster.Filter_Calibration,
                            string.Format("MaxMinSlopeRatio (Abs({0}/{1})-1 = {2} < {3:F1}) is OK)",
                            MaxMinSlopeRatio, mmrc, Math.Abs(MaxMinSlopeRatio / mmrc - 1), MMRC_LEVEL_PF));
						LogMaster.AddToLog(LogMaster.Filter_Calibration,
							string.Format("MaxMinSlopeRatio alternative criterion ({0}/{1} = {2}))",
							optima[0], optima[1],
							MaxMinSlopeRatio, MMRC_LEVEL_PF));
                    }
                }
            }
            // Res2SumIsBad set true here marks the residual check as passed; it leads to Approved
            // at the end.
            if (Res2Sum < RES2SUM_LEVEL)
            {
                LogMaster.AddToLog(LogMaster.Filter_Calibration,
                     string.Format("Res2Sum {0}<{1}", Res2Sum.ToString(), RES2SUM_LEVEL.ToString()));
                Res2SumIsBad = true;
            }
            else if (Res2Sum < RES2SUM_LEVEL_HIGH)
            {
                // Middle band, for example Res2Sum 2 with the default levels: it passes but is
                // marked high.
                LogMaster.AddToLog(LogMaster.Filter_Calibration,
                    string.Format("Res2Sum {0}<{1} (HIGH)", Res2Sum.ToString(), RES2SUM_LEVEL_HIGH.ToString()));
                Res2SumIsHigh = true;
                Res2SumIsBad = true;
            }
            else
            {
                // Res2Sum of 5.0 or more is a failure only if Res2SumNorm below also fails to
                // pass.
                retVal = CalibrationOutcome.FailedRes2Sum;
            }

            // Passing here clears the high flag, so the Res2Sum message is sent only when the pass
            // came from Res2Sum alone.
            if (Res2SumNorm < RES2SUMNORM_LEVEL)
            {
                LogMaster.AddToLog(LogMaster.Filter_Calibration,
                     string.Format("Res2SumNorm {0}<{1}", Res2SumNorm.ToString(), RES2SUMNORM_LEVEL.ToString()));
                Res2SumIsBad = true;
                Res2SumIsHigh = false;
            }
            else
            {
                // Overwrites FailedRes2Sum or FailedMMRC in retVal. FailedMMRC is still returned
                // first through belowCriticalMinMax.
                retVal = CalibrationOutcome.FailedRes2SumNorm;
            }

            if (Res2SumIsBad)
            {
                // An empty reagent suppresses the dispatch.
                if (Res2SumIsHigh && reagent != "")
                {
                    theViewFacade.DispatchRunInformation(new RunInformation.Res2SumRI(Res2Sum, RES2SUM_LEVEL, RES2SUM_LEVEL_HIGH, reagent));
                }
            }
            // Logs when both residual checks failed and the ratio check did not.
            if (!Res2SumIsBad && !belowCriticalMinMax)
            {
                LogMaster.AddToLog(LogMaster.Filter_Calibration,
                    string.Format("ErrorSums failed as Res2Sum {0}>{1} and Res2SumNorm {2}>{3}", 
                    Res2Sum.ToString(), RES2SUM_LEVEL.ToString(), Res2SumNorm.ToString(), RES2SUMNORM_LEVEL));
            }

            if (belowCriticalMinMax)
            {
                return CalibrationOutcome.FailedMMRC;
            }
            else if (Res2SumIsBad)
            {
                // Example: with detectionLimit 0.1, concentration −0.2 is illegal, while −0.05 is
                // set to 0 and approved.
                if (concentration < -detectionLimit)
                    return CalibrationOutcome.IllegalCalibrationConcentration;
                else if (concentration < 0)
                    concentration = 0;

                return CalibrationOutcome.Approved;
            }
            // Both residual checks failed without a ratio failure: FailedRes2SumNorm, since that
            // branch always runs last in this case.
            return retVal;
        }
        /// <summary>
        /// Find the polynomial coeffisients
        /// y = Dx^3 + Cx^2 + Bx + A
        /// </summary>
        /// <param name="arrayY"></param>
        /// <param name="arrayX"></param>
        public void FindABCD(double[] arrayY, uint[] arrayX)
        {
            double sumX = 0;
            double sumXX = 0;
            double sumXXX = 0;
            double sumXXXX = 0;
            double sumXXXXX = 0;
            double sumXXXXXX = 0;
            double power;
            int N;
            double sumY = 0;
            double sumXY = 0;
            double sumXXY = 0;
            double sumXXXY = 0;
            double product;
            double[] localX;

            // arrayX must hold at least as many items as arrayY. Fewer than four distinct x values
            // make the denominators below zero, which yields NaN or infinity rather than an
            // exception.
            N = arrayY.Length;
            localX = new double[N];
            // X is divided by 1000 before fitting, so the coefficients refer to the scaled x;
            // callers pass the same scale to YValue.
            for (int i = 0; i < N; i++)
            {
                localX[i] = arrayX[i] / doubleFactor;
            }

            // One pass builds the power sums Σx…Σx⁶ and Σy, Σxy, Σx²y, Σx³y by multiplying power
            // up step by step.
            for (int i = 0; i < N; i++)
            {
                power = localX[i];
                sumX += power;
                product = arrayY[i];
                sumY += product;
                sumXY += power * product;
                // From here power is x², and product becomes x²·y for Σx²y and, times x, Σx³y.
                power *= localX[i];
                product = power * arrayY[i];
                sumXX += power;
                sumXXY += product;
                power *= localX[i];
                sumXXX += power;
                sumXXXY += product * localX[i];
                power *= localX[i];
                sumXXXX += power;
                power *= localX[i];
                sumXXXXX += power;
                sumXXXXXX += power * localX[i];
            }

            double tempA;
            double tempB;
            double tempC;

            // Each normal equation k is combined with the first one as Σxᵏ·row0 − N·rowk, which
            // removes A and leaves three equations in B, C, D: s11·B + s12·C + s13·D = tempA, and
            // so on.
            tempA = sumX * sumY - N * sumXY;
            tempB = sumXX * sumY - N * sumXXY;
            tempC = sumXXX * sumY - N * sumXXXY;
            double s11 = sumX * sumX - N * sumXX;
            double s12 = sumX * sumXX - N * sumXXX;
            double s13 = sumX * sumXXX - N * sumXXXX;
            double s22 = sumXX * sumXX - N * sumXXXX;
            double s23 = sumXX * sumXXX - N * sumXXXXX;
            double s33 = sumXXX * sumXXX - N * sumXXXXXX;
            // Eliminates B in the same way, leaving D1·C + D2·D = D4 and D2·C + D3·D = D5.
            double D1 = s12 * s12 - s11 * s22;
            double D2 = s12 * s13 - s11 * s23;
            double D3 = s13 * s13 - s11 * s33;
            double D4 = tempA * s12 - tempB * s11;
            double D5 = tempA * s13 - tempC * s11;
            // Solves that 2×2 system for D, then back-substitutes into the reduced equations for C
            // and B and into the first normal equation for A.
            theCoefficients.D = (D2 * D4 - D1 * D5) / (D2 * D2 - D1 * D3);
            theCoefficients.C = (D4 - D2 * theCoefficients.D) / D1;
            theCoefficients.B = (tempA - s12 * theCoefficients.C - s13 * theCoefficients.D) / s11;
            theCoefficients.A = (sumY - sumX * theCoefficients.B - sumXX * theCoefficients.C - sumXXX * theCoefficients.D) / N;
            // Residuals are taken at the scaled x values with the coefficients just found, before
            // any blank subtraction.
            Res2Sum = 0.0;
            for (int i = 0; i < N; i++)
            {
                double temp;
                temp = arrayY[i] - YValue(localX[i]);
                Res2Sum += (temp * temp);
            }
        }

        /// <summary>
        /// Calculate the derivat of the polynomial function
        /// </summary>
        /// <param name="x">The X value</param>
        /// <returns></returns>
        public double YPrim(double x)
        {
            // Derivative 3Dx² + 2Cx + B in Horner form, using the current coefficients.
            return ((3 * theCoefficients.D * x + 2 * theCoefficients.C) * x + theCoefficients.B);
        }

        /// <summary>
        /// Calculate the derivat of the polynomial function
        /// with the givn polynomial  
        /// </summary>
        /// <param name="B">The B coeffisients</param>
        /// <param name="C">The C coeffisients</param>
        /// <param name="D">The D coeffisients</param>
        /// <param name="x">The X value</param>
        /// <returns></returns>
        private static double YPrim(double B, double C, double D, double x)
        {
            // Same derivative, for explicit coefficients, so the static FindOptimum needs no
            // instance.
            return ((3 * D * x + 2 * C) * x + B);
        }

        /// <summary>
        /// Calculate the Y value of the polynomial function
        /// y = Dx^3 + Cx^2 + Bx + A
        /// </summary>
        /// <param name="x">The X value</param>
        /// <returns>Y value of the specified polynomial</returns>
        public double YValue(double x)
        {
            // A scale factor of 1 leaves x unchanged, so x must already be on the fit's scale.
            return YValue(x, 1);            
        }

        public double YValue(double x, int scaleFactor)
        {
            // Lets callers pass raw x values; FindOptimum(array, …) passes 1000 to match FindABCD.
            if (scaleFactor != 1)
            {
                x /= scaleFactor;
            }
            return ((theCoefficients.D * x + theCoefficients.C) * x + theCoefficients.B) * x + theCoefficients.A;
        }

        /// <summary>
        /// Clear blank levels and set to zero
        /// </summary>
        public void ClearBlanks()
        {
            // Keeps an existing Blanks object and clears it rather than replacing it.
            if(Blanks == null)
                Blanks = new Coefficients(0.0,0.0,0.0,0.0);
            else
                Blanks.Clear();
        }

        /// <summary>
        /// Set blank levels
        /// </summary>
        /// <param name="coeffs"> coefficients</param>
        public void SetBlankLevels(Coefficients coeffs)
        {
            if (Blanks == null)
                Blanks = new Coefficients(coeffs.A, coeffs.B, coeffs.C, coeffs.D);
            else
                coeffs.CopyTo(Blanks);

            // The check skips building the log string when calibration logging is off.
            if (LogMaster.FilterIsActive(LogMaster.Filter_Calibration))
            {
                LogMaster.AddToLog(LogMaster.Filter_Calibration, 
                    string.Format("Blank coefficients set to A={0}, B={1}, C={2}, D={3}",
                            Blanks.A.ToString(), Blanks.B.ToString(), Blanks.C.ToString(), Blanks.D.ToString()));
            }
        }

        /// <summary>
        /// Static slope search over the fixed interval [0, 28] for given coefficients. It returns
        /// -1.0 when D is zero, because the slots keep their reset value.
        /// </summary>
        public static double FindOptimum(double B,
                                         double C,
                                         double D,
                                         OptimumEnum optimum)
        {
            const double XMin = 0.0;
            const double XMax = 28.0;
            double result = double.MinValue;
            double[] optima = new double[3];

            // The slots are indexed by (int)d, so the iterated enum values must lie within 0..2.
            for (int i = optima.GetLowerBound(0); i <= optima.GetUpperBound(0); i++)
            {
                optima[i] = -1.0;
            }
            if (D != 0.0)
            {
                for (OptimumEnum d = OptimumEnum.SearchMax;
                                 d <= OptimumEnum.SearchEnd; d++)
                {
                    // The derivative is a parabola with its vertex at x = −C/(3D); it counts only
                    // if the vertex lies inside the interval.
                    if ((XMin <= -C / 3.0 / D) & (XMax >= -C / 3.0 / D))
                    {
                        switch (d)
                        {
                            case OptimumEnum.SearchMax:
                            case OptimumEnum.SearchMin:
                                // Example: B=1, C=−3, D=0.1 puts the vertex at x=10 with slope
                                // −29; the slopes at 0 and 28 are 1 and 68.2, so Max=68.2, Min=−29
                                // and End=68.2.
                                result = YPrim(B, C, D, -C / 3.0 / D);
                                break;
                            default:
                                result = 0.0;
                                break;
                        }
                    }
                    else
                    {
                        // Without an interior vertex, start from a sentinel so that the endpoint
                        // comparisons below always replace it.
                        switch (d)
                        {
                            case OptimumEnum.SearchMax:
                                result = double.MinValue;
                                break;
                            case OptimumEnum.SearchMin:
                                result = double.MaxValue;
                                break;
                            default:
                                result = 0;
                                break;
                        }
                    }
                    // The extreme slope is either at the vertex or at an endpoint, so comparing
                    // the two endpoints completes the search.
                    switch (d)
                    {
                        case OptimumEnum.SearchMax:
                            if (result < YPrim(B, C, D, XMin))
                            {
                                result = YPrim(B, C, D, XMin);
                            }
                            if (result < YPrim(B, C, D, XMax))
                            {
                                result = YPrim(B, C, D, XMax);
                            }
                            // Slot for SearchMax.
                            optima[(int)d] = result;
                            break;
                        case OptimumEnum.SearchMin:
                            if (result > YPrim(B, C, D, XMin))
                            {
                                result = YPrim(B, C, D, XMin);
                            }
                            if (result > YPrim(B, C, D, XMax))
                            {
                                result = YPrim(B, C, D, XMax);
                            }
                            optima[(int)d] = result;
                            break;
                        // End is the slope at the upper bound only, whatever the vertex gives.
                        case OptimumEnum.SearchEnd:
                            result = YPrim(B, C, D, XMax);
                            optima[(int)d] = result;
                            break;
                    }
                }
            }
            // Returns -1.0 when D is zero.
            return optima[(int)optimum];
        }

        /// <summary>
        /// Same search as the static version on the current coefficients and a caller-given
        /// interval. Here the results are written to the instance optima, which MaxMinSlopeRatio
        /// later reads, and Res2SumNorm is derived from the selected slope.
        /// </summary>
        public double FindOptimum(double xMin,
                                  double xMax,
                                  OptimumEnum optimum)
        {
            double result = double.MinValue;

            // Every call resets all three slots, so a D of zero leaves them all at -1.0.
            for (int i = optima.GetLowerBound(0); i <= optima.GetUpperBound(0); i++)
            {
                optima[i] = -1.0;
            }
            // Uses D after blank subtraction when called from FindOptimum(array, …).
            if (theCoefficients.D != 0.0)
            {
                for (OptimumEnum d = OptimumEnum.SearchMax;
                                 d <= OptimumEnum.SearchEnd; d++)
                {
                    // Non-short-circuit & evaluates both bounds; with doubles that gives the same
                    // result as &&.
                    if ((xMin <= -theCoefficients.C / 3.0 / theCoefficients.D)
                        & (xMax >= -theCoefficients.C / 3.0 / theCoefficients.D))
                    {
                        switch (d)
                        {
                            case OptimumEnum.SearchMax:
                            case OptimumEnum.SearchMin:
                                result = YPrim(-theCoefficients.C / 3.0 / theCoefficients.D);
                                break;
                            default:
                                result = 0.0;
                                break;
                        }
                    }
                    else
                    {
                        switch (d)
                        {
                            case OptimumEnum.SearchMax:
                                result = double.MinValue;
                                break;
                            case OptimumEnum.SearchMin:
                                result = double.MaxValue;
                                break;
                            default:
                                result = 0;
                                break;
                        }
                    }
                    switch (d)
                    {
                        case OptimumEnum.SearchMax:
                            if (result < YPrim(xMin))
                            {
                                result = YPrim(xMin);
                            }
                            if (result < YPrim(xMax))
                            {
                                result = YPrim(xMax);
                            }
                            optima[(int)d] = result;
                            break;
                        case OptimumEnum.SearchMin:
                            if (result > YPrim(xMin))
                            {
                                result = YPrim(xMin);
                            }
                            if (result > YPrim(xMax))
                            {
                                result = YPrim(xMax);
                            }
                            optima[(int)d] = result;
                            break;
                        case OptimumEnum.SearchEnd:
                            result = YPrim(xMax);
                            optima[(int)d] = result;
                            break;
                    }
                }
            }

            // Example: Res2Sum 0.25 and a selected slope of 2 give 0.5 / 2 = 0.25. When D was
            // zero, the slope −1 makes Res2SumNorm equal to √Res2Sum.
            if (optima[(int)optimum] != 0)
            {
                Res2SumNorm = Math.Sqrt(Res2Sum) / optima[(int)optimum];
            }
            else
            {
                Res2SumNorm = 0;
            }
            // A negative slope would otherwise give a negative norm, which would always pass the
            // threshold in ErrorSumsOK.
            Res2SumNorm = Math.Abs(Res2SumNorm);

            if (LogMaster.FilterIsActive(LogMaster.Filter_Calibration))
                            LogMaster.AddToLog(LogMaster.Filter_Calibration, 
                                string.Format("Optimum = {0}", optima[(int)optimum].ToString()));

            return optima[(int)optimum];
        }

        /// <summary>
        /// xMin and xMax are indexes into arrayX, not x values. arrayX is modified in place, and
        /// array is copied into Values.
        /// </summary>
        public double FindOptimum(double[] array,
                                  uint[] arrayX,
                                  uint xMin,
                                  uint xMax,
                                  OptimumEnum optimum)
        {
            int index = 0;

            //Save received calibration points
            Values = new double[array.GetUpperBound(0) - array.GetLowerBound(0) + 1];
            array.CopyTo(Values, 0);

            // Sized like Values and filled after the fit.
            Residuals = new double[array.GetUpperBound(0) - array.GetLowerBound(0) + 1];

            //Reset calibration point starting from 0
            for (int i = arrayX.Length - 1; i >= 0; i--)
            {
                // Runs from the end so that arrayX[0] is zeroed last; going forward would zero it
                // first and leave the other points unshifted. Example: {500, 1500, 2500} becomes
                // {0, 1000, 2000}.
                arrayX[i] -= arrayX[0];
            }
            // Converts the indexes into shifted x values; both indexes must be valid for arrayX.
            xMin = arrayX[(int)xMin];
            xMax = arrayX[(int)xMax];

// Calculate the fitted calibration line
            FindABCD(array, arrayX);

// Calculate the Residuals
            for (index = 0; index < Residuals.Length; index++)
            {
                // Passes 1000 so YValue applies the same x scaling FindABCD used.
                Residuals[index] = array[index] - YValue(arrayX[index], intFactor);
            }

            //Remove the blank values
            theCoefficients.A -=  Blanks.A;
            // Blanks affect only the slope search below; Res2Sum and Residuals keep the
            // unsubtracted fit.
            theCoefficients.B -=  Blanks.B;
            theCoefficients.C -=  Blanks.C;
            theCoefficients.D -=  Blanks.D;

            // Shifted x values are scaled by 1000, for example index 3 of {0, 1000, 2000, 3000}
            // becomes 3.0.
            return FindOptimum(xMin / doubleFactor, xMax / doubleFactor, optimum);
        }
        // ---------------------------- Constants ----------------------------

        private const double doubleFactor = 1000.0;
        /// <summary>
        /// Integer form of the 1000 scale, for the YValue overload that takes an int.
        /// </summary>
        private const int intFactor = 1000;

        /// <summary>
        /// Keeps the field defaults of 0.5 for the ratio level and 0.8 for the residual level.
        /// </summary>
        public PolynomialFit()
        {
            optima = new double[3];
            theCoefficients = new Coefficients(0, 0, 0, 0);
            ClearBlanks();
        }
    }
}
