/*
 * Turns timed absorbance readings into a calibration for one reagent, and then turns sample
 * readings into concentrations with it. A blank injection is fitted first, and its coefficients
 * become the baseline (SetBlankLevels) for every later calibrator and sample fit. Two calibrator
 * injections are then fitted and checked against response limits, against recent calibrations,
 * against each other and by their slope ratios; the mean of their optima becomes the calibration
 * factor. A sample's response is divided by that mean, scaled by the calibrator concentration and
 * classified against detection, linearity and reportable limits. Progress is kept in the
 * NeedAnother and IsValid flags, which DoNeedAnotherBlankInjection,
 * DoNeedAnotherCalibrationInjection and IsValid report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MILEDEX.SeriesBase;

namespace MILEDEX.Calculations
{
	/// <summary>
	/// Each instance holds one calibration run. ValidCalibrations and NewCalibDeviatesTooMuch cast
	/// every entry of theReagent.theCalibrations from index 1 on to this type, so those entries
	/// must all be TimeDependentCalibration objects.
	/// </summary>
	class TimeDependentCalibration : CoreLibrary.Calibration
	{
        /// <summary>
        /// Multiplier that turns NrOfADs into the time span compared against timeValues in
        /// CalculateNrOfPointsFromTime; with NrOfADs = 29 the span is 29000 time units.
        /// </summary>
        private const int intFactor = 1000;

		/// <summary>
		/// Largest relative difference allowed between a new calibration factor and the mean of
		/// recent factors; 0.2 means 20 percent.
		/// </summary>
		public const double NEW_CALIBRATION_DEVIATION_LIMIT = 0.2; 
		/// <summary>
		/// Largest coefficient of variation allowed between the two calibrator injection responses,
		/// checked in CalibrationInjectionDeviatesTooMuch.
		/// </summary>
		public const double CALIBRATION_INJECTION_DEVIATION_LIMIT = 0.0505;
		/// <summary>
		/// Window in hours: NewCalibDeviatesTooMuch averages only calibrations whose timestamp plus
		/// this many hours is later than this calibration's timestamp.
		/// </summary>
		public const int CALIBRATION_COMPARE_TIME_FOR_MEAN = 24; 
		/// <summary>
		/// Number of most recent qualifying factors that NewCalibDeviatesTooMuch averages, as a
		/// mean.
		/// </summary>
		public const int NO_OF_CALIBRATIONS_FOR_MEDIAN = 5; 
		public const double DEVIATION_LIMIT_FOR_MEDIAN = 0.1; 
		/// <summary>
		/// Starting step size for the Newton loop in FindRoot, so the loop condition holds on its
		/// first pass.
		/// </summary>
		public const double DEVIATION_LIMIT_FOR_ORIGO = Double.MaxValue; 
        /// <summary>
        /// Upper X bound for FindOptimum and MinMaxInInterval; together with intFactor it also sets
        /// the time span that decides how many readings are fitted.
        /// </summary>
        private const int NrOfADs = 29;

        /// <summary>
        /// Limit for Abs(mmrc1/mmrc2) - 1 when the second calibrator injection is accepted.
        /// </summary>
        const double MMRC_LEVEL = 0.5;

		/// <summary>
		/// Progress flags: the blank, the first and the second calibrator injection are each still
		/// wanted until they are accepted or a retry limit ends them.
		/// </summary>
		bool NeedAnotherBlank = true;
		bool NeedAnotherCalibInj1 = true;
		bool NeedAnotherCalibInj2 = true;
            
        /// <summary>
        /// Set when the blank, the first and the second injection are accepted; Calib2IsValid is
        /// the value IsValid reports.
        /// </summary>
        private bool BlankIsValid;
	    private bool Calib1IsValid;
	    private bool Calib2IsValid;
		/// <summary>
		/// Concentration of this reagent's analyte in the calibrator, read in the constructor; it
		/// scales the calibrator response limits and the sample concentrations.
		/// </summary>
		double CalibratorConcentration = 1.0;
		/// <summary>
		/// Fit of the latest blank; its coefficients are passed to SetBlankLevels before every
		/// calibrator and sample fit.
		/// </summary>
		PolynomialFit blankPolFit = new PolynomialFit();
        /// <summary>
        /// Max/min slope ratios from the first and second calibrator fits; mmrcCalib is their mean
        /// and is passed to ErrorSumsOK for samples.
        /// </summary>
        private double mmrc1;
        private double mmrc2;
        private double mmrcCalib;
	    /// <summary>
	    /// Separate fits for the first and the second calibrator injection, chosen by
	    /// Calib1IsValid.
	    /// </summary>
	    PolynomialFit Calib1PolFit = new PolynomialFit();
	    PolynomialFit Calib2PolFit = new PolynomialFit();
	    
        /// <summary>
        /// Receives the two accepted injection responses once the second injection passes.
        /// </summary>
        private SingleCalibration CalibrationResults;
	    
        /// <summary>
        /// Sets whether fits search for a maximum (SearchEnd) or a minimum; with SearchMin the
        /// responses are negated after fitting.
        /// </summary>
        private OptimumEnum optimum = OptimumEnum.SearchEnd;

		/// <summary>
		/// Sets the search direction and looks up the calibrator concentration for the reagent's
		/// analyte. The first entry whose analyte code matches is used; if none matches, an
		/// exception is thrown after the base constructor has run.
		/// </summary>
		public TimeDependentCalibration(CoreLibrary.Reagent aReagent, CannulaStop.Calibrator aCalibrator, 
			CoreLibrary.LinearityInterval aLinearityInterval) : base(aReagent, aCalibrator, aLinearityInterval)
		{
			CalibrationResults = new SingleCalibration();
			// Both optima start as NaN, so a sample computed before the second calibrator
			// injection is accepted gets a NaN concentration.
			CalibrationOptimum = new double[2] {Double.NaN, Double.NaN};

            // UseExtremeMax true selects SearchEnd; false selects SearchMin.
            optimum = aReagent.theReagentType.UseExtremeMax == true ? OptimumEnum.SearchEnd : OptimumEnum.SearchMin;
            if (optimum == OptimumEnum.SearchEnd)
	        {
	            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, "Searching for maximum");
	        }
            else if (optimum == OptimumEnum.SearchMin)
	        {
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, "Searching for minimum");
	        }
 
			// The loop returns on the first match, so reaching the throw means no concentration
			// entry matched the analyte code.
			foreach (CoreLibrary.AnalyteConcentration ac in theCalibrator.theCalibratorType.AnalyteConcentrations)
			{
				if (ac.theAnalyte.Code == theReagent.theReagentType.theAnalyte.Code)
				{
					CalibratorConcentration = ac.Concentration;
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append(String.Format("Calibrator concentration for {1} is {0,6:f3}\n", CalibratorConcentration, theReagent.theReagentType.theAnalyte.Code));
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
					return;
				}
			}
			throw new Exception("Calibrator Concentration not found");
		}

        /// <summary>
        /// Counts how many leading readings fall within paramNrOfADs * intFactor of the first time
        /// value, by returning the index of the first reading past that span. Example: times 0,
        /// 10000, 20000, 29000, 29500 with paramNrOfADs 29 give a span of 29000; 29000 is not past
        /// it but 29500 is, so 4 is returned and readings 0 to 3 are used. If no reading is past
        /// the span the full length is returned; an empty array throws on timeValues[0].
        /// </summary>
        public uint CalculateNrOfPointsFromTime(uint[] timeValues, int paramNrOfADs)
        {
            uint firstTimeValue = timeValues[0];

            for (uint i = 1; i < timeValues.Length; i++)
            {
                // The subtraction is unsigned, so a time value smaller than the first wraps to a
                // large number and ends the count there. For a non-empty array the result is at
                // least 1, so the callers' startIndex - 1 cannot wrap.
                if (timeValues[i] - firstTimeValue > paramNrOfADs * intFactor)
                {
                    return i;
                }
            }

            return (uint)timeValues.Length;
        }

		/// <summary>
		/// Takes blank coefficients fitted elsewhere instead of raw readings, reruns the optimum
		/// search over 0..NrOfADs on them and applies the same limit checks as DoAddBlankInjection.
		/// </summary>
		protected override void DoAddBlankInjectionCalculated(bool approved, double coeffA, double coeffB, double coeffC, double coeffD, 
			double Res2Sum)
		{
			blankPolFit.theCoefficients.A = coeffA;
			blankPolFit.theCoefficients.B = coeffB;
			blankPolFit.theCoefficients.C = coeffC;
			blankPolFit.theCoefficients.D = coeffD;
			// A placeholder string is added only so that BlankInjectionResults.Count, used for the
			// injection number and the retry limit, goes up.
			string s = "aBlank";
			BlankInjectionResults.Add(s);

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			blankPolFit.Res2Sum = Res2Sum;
			// Fills blankPolFit.optima, which the slope checks below read; the return value is not
			// used.
			blankPolFit.FindOptimum(0, NrOfADs, optimum);
			// Unlike DoAddBlankInjection, the range checks below run even when the error sums
			// fail, and a failing check overwrites this status.
			CalibrationStatus = blankPolFit.ErrorSumsOK(0);

			CoreLibrary.ReagentType rt = theReagent.theReagentType;
			// The checks run in order and stop at the first failure: A outside the initial
			// absorbance interval, then optima[0] above the slope maximum, then optima[1] below
			// the slope minimum.
			if (coeffA < rt.GetInitialAbsorbanceBlankMin(theLinearityInterval) 
				|| coeffA > rt.GetInitialAbsorbanceBlankMax(theLinearityInterval)) 
			{
                // If String.Format throws, a short log line is written in its place and the status
                // below is still set.
                try
                {
                    sb.Append(String.Format("{3}: Initial blank absorbance {0,6:f3} is outside approved interval {1,6:f3} - {2,6:f3}\n",
                                coeffA, rt.GetInitialAbsorbanceBlankMin(theLinearityInterval),
                                rt.GetInitialAbsorbanceBlankMax(theLinearityInterval), theReagent.theReagentType.theAnalyte.Code));
                }
                catch
                {
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Initial blank absorbance problem");
                }
				if (coeffA < rt.GetInitialAbsorbanceBlankMin(theLinearityInterval))
				{
					CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.InitialAbsorbanceTooLow;
				}
				else
				{
					CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.InitialAbsorbanceTooHigh;
				}
            }
			else if (blankPolFit.optima[0] > rt.GetBlankSlopeMax(theLinearityInterval))
			{
                try
                {
                    sb.Append(String.Format("{2}: Blank slope {0,6:f3} is above approved level {1,6:f3}. \n",
                        blankPolFit.optima[0], rt.GetBlankSlopeMax(theLinearityInterval), theReagent.theReagentType.theAnalyte.Code));
                }
                catch
                {
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Blank slope problems");
                }
				CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.MaxAbsorbanceTooLow;
			}
            else if (blankPolFit.optima[1] < rt.GetBlankSlopeMin(theLinearityInterval))
			{
                try
                {
                    sb.Append(String.Format("{2}: Blank slope {0,6:f3} is below approved level {1,6:f3}. \n",
                        blankPolFit.optima[1], rt.GetBlankSlopeMin(theLinearityInterval), theReagent.theReagentType.theAnalyte.Code));
                }
                catch
                {
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Blank slope problems");
                }
				CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.MaxAbsorbanceTooHigh;
			}
			// An accepted blank ends blank requests and lets DoNeedAnotherCalibrationInjection go
			// on.
			if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
			{
				NeedAnotherBlank = false;
				BlankIsValid = true;
                approved = true;
                try
                {
                    sb.Append(String.Format("{0} blank injection no {1} approved\n", theReagent.theReagentType.theAnalyte.Code, BlankInjectionResults.Count));
                }
                catch
                {
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Blank injection approved problem");
                }
			}
			else
			{
				approved = false;
                try
                {
                    sb.Append(String.Format("{0} blank injection no {1} NOT approved\n", theReagent.theReagentType.theAnalyte.Code, BlankInjectionResults.Count));
                }
                catch
                {
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Blank injection not approved problem");
                }
			}
            // The log is written before the early return, so both accepted and rejected blanks are
            // logged.
            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
			if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
			{
				return;
			}

			// Retry limit: after the first failed blank, NeedAnotherBlank stays true. From the
			// second recorded blank on, a failure stops blank requests and marks the blank
			// invalid, which also stops calibrator requests.
			if (BlankInjectionResults.Count > 1)
			{
				if (NeedAnotherBlank) 
				{
					BlankIsValid = false;
				}
				NeedAnotherBlank = false;
			}
		}

        /// <summary>
        /// Fits a blank from raw readings and their times, returns the fitted coefficients and
        /// error sum through the out parameters, and sets CalibrationStatus and the blank flags.
        /// </summary>
        protected override void DoAddBlankInjection(double[] values, uint[] timeValues, out bool approved, out double coeffA, out double coeffB, out double coeffC, out double coeffD, out double Res2Sum)
        {
            // Replaced by CalculateNrOfPointsFromTime before it is used.
            uint startIndex = 29;

            // Every reading is logged, not only the ones fitted, and only when the calibration
            // filter is on.
            if (Common.LogMaster.FilterIsActive(Common.LogMaster.Filter_Calibration))
            {
                System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
                sb2.Append(String.Format("Blank for {0} ({1} values):\r\n", theReagent.theReagentType.theAnalyte.Code, values.Length.ToString()));
                for (int i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
                {
                    sb2.Append(values[i].ToString());
                    sb2.Append("\r\n");
                }
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb2.ToString());
            }
            // Only the first startIndex readings are copied and fitted, so values must hold at
            // least that many entries.
            startIndex = CalculateNrOfPointsFromTime(timeValues, NrOfADs);
            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Last " + startIndex.ToString() + " values used");
            double[] sendValues = new double[startIndex];
            for (int i = 0; i < startIndex; i++)
            {
                sendValues[i] = values[i];
            }
            // Fits over indices 0 to startIndex - 1 and fills the coefficients, Res2Sum and the
            // optima read below.
            blankPolFit.FindOptimum(sendValues, timeValues, 0, startIndex - 1, optimum);

            BlankInjectionValues bin = new BlankInjectionValues();
            bin.Values = sendValues;
            BlankInjectionResults.Add(bin);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            coeffA = blankPolFit.theCoefficients.A;
            coeffB = blankPolFit.theCoefficients.B;
            coeffC = blankPolFit.theCoefficients.C;
            coeffD = blankPolFit.theCoefficients.D;
            Res2Sum = blankPolFit.Res2Sum;
            // The limit checks below run only when the error sums pass; the first failing check
            // sets the status.
            CalibrationStatus = blankPolFit.ErrorSumsOK(0, theReagent.theReagentType.theAnalyte.Code + " Blank");
            if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
            {
                
                CoreLibrary.ReagentType rt = theReagent.theReagentType;
                if (coeffA < rt.GetInitialAbsorbanceBlankMin(theLinearityInterval) || coeffA > rt.GetInitialAbsorbanceBlankMax(theLinearityInterval))
                {
                    sb.Append(String.Format("{3}: Initial blank absorbance {0,6:f3} is outside approved interval {1,6:f3} - {2,6:f3}\n",
                        coeffA, rt.GetInitialAbsorbanceBlankMin(theLinearityInterval), rt.GetInitialAbsorbanceBlankMax(theLinearityInterval), theReagent.theReagentType.theAnalyte.Code));
                    if (coeffA < rt.GetInitialAbsorbanceBlankMin(theLinearityInterval))
                    {
                        CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.InitialAbsorbanceTooLow;
                    }
                    else
                    {
                        CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.InitialAbsorbanceTooHigh;
                    }
                }
                else if (blankPolFit.optima[0] > rt.GetBlankSlopeMax(theLinearityInterval))
                {
                    try
                    {
                        sb.Append(String.Format("{2}: Blank slope {0,6:f3} is above approved level {1,6:f3}. \n",
                            blankPolFit.optima[0], rt.GetBlankSlopeMax(theLinearityInterval), theReagent.theReagentType.theAnalyte.Code));
                    }
                    catch
                    {
                        MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Blank slope problems");
                    }
                    CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.MaxAbsorbanceTooLow;
                }
                else if (blankPolFit.optima[1] < rt.GetBlankSlopeMin(theLinearityInterval))
                {
                    try
                    {
                        sb.Append(String.Format("{2}: Blank slope {0,6:f3} is below approved level {1,6:f3}. \n",
                            blankPolFit.optima[1], rt.GetBlankSlopeMin(theLinearityInterval), theReagent.theReagentType.theAnalyte.Code));
                    }
                    catch
                    {
                        MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Blank slope problems");
                    }
                    CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.MaxAbsorbanceTooHigh;
                }
            }
            if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
            {
                NeedAnotherBlank = false;
				BlankIsValid = true;
                sb.Append(String.Format("{0} blank injection no {1} approved\n", theReagent.theReagentType.theAnalyte.Code, BlankInjectionResults.Count));
                approved = true;
            }
            else
            {
                sb.Append(String.Format("{0} blank injection no {1} NOT approved\n", theReagent.theReagentType.theAnalyte.Code, BlankInjectionResults.Count));
                approved = false;
            }
            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
            if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
            {
                return;
            }

            // Same retry limit as the calculated variant: a failure at the second or a later
            // recorded blank ends blank requests with BlankIsValid false.
            if (BlankInjectionResults.Count > 1)
            {
                if (NeedAnotherBlank)
                {
                    BlankIsValid = false;
                }
                NeedAnotherBlank = false;
            }
        }

        /// <summary>
        /// Readings without time values cannot be windowed, so this overload only throws.
        /// </summary>
        protected override void DoAddBlankInjection(double[] values)
        {
            throw new ApplicationException("Use other function with timeValues");
        }

		/// <summary>
		/// Returns the median and sorts the caller's list in place. Example: 4, 1, 3, 2 sorts to 1,
		/// 2, 3, 4 and gives (2 + 3) / 2 = 2.5; an odd count returns the middle item. An empty list
		/// throws on the first index read.
		/// </summary>
		protected double Median(List<double> theValues)
		{
			theValues.Sort();
			if (theValues.Count % 2 == 0)
			{
				double secondMiddleValue = (double)theValues[theValues.Count / 2];
				double firstMiddleValue = (double)theValues[theValues.Count / 2 -1];
				return(secondMiddleValue + firstMiddleValue)/2;
			}
			else
			{
				return (double)theValues[theValues.Count / 2];
			}
		}

		/// <summary>
		/// Counts this reagent's calibrations, from index 1 on, that have calibrationOrder above
		/// zero, IsValid true and the same linearity interval. It holds the lock on theCalibrations
		/// while it iterates. In this file its result only feeds log text.
		/// </summary>
		protected int ValidCalibrations()
		{
			int valid = 0;
			lock(theReagent.theCalibrations)
			{
				// Index 0 is skipped.
				for(int i = 1; i < theReagent.theCalibrations.Count; i++)
				{
					TimeDependentCalibration c = (TimeDependentCalibration)theReagent.theCalibrations[i];
					if (c.calibrationOrder > 0 && c.IsValid() && (c.theLinearityInterval.Equals(theLinearityInterval) == true))
					{
						++valid;
					}
				}
			}
			return valid;
		}

		/// <summary>
		/// Compares aMean with the mean of up to the last five qualifying calibration factors and
		/// reports whether it differs by more than 20 percent of that mean. oldMean returns that
		/// mean, or 0 when no calibration qualifies, in which case false is returned.
		/// </summary>
		protected bool NewCalibDeviatesTooMuch(double aMean, out double oldMean)
		{
			List<double> calibrationFactors = new List<double>();
			lock(theReagent.theCalibrations)
			{
				for(int i = 1; i < theReagent.theCalibrations.Count; i++)
				{
					TimeDependentCalibration c = (TimeDependentCalibration)theReagent.theCalibrations[i];
                    if (c.calibrationOrder > 0 && c.Valid() && c.theLinearityInterval.Equals(this.theLinearityInterval))
                    {
						// Keeps only calibrations whose timestamp plus 24 hours is later than this
						// calibration's timestamp.
						if (c.timestamp.AddHours(CALIBRATION_COMPARE_TIME_FOR_MEAN).CompareTo(timestamp) > 0)
						{
							calibrationFactors.Add(c.CalibrationFactor);
						}
					}
				}
			}
			oldMean = 0;
			if (calibrationFactors.Count > 0)
			{
				// Takes the last NO_OF_CALIBRATIONS_FOR_MEDIAN entries in list order, or all of
				// them when there are fewer. Example: factors 1.0, 1.1, 1.2 give a mean of 1.1;
				// aMean 1.4 gives |0.3 / 1.1| = 0.27, above 0.2, so true is returned.
				int start = calibrationFactors.Count - NO_OF_CALIBRATIONS_FOR_MEDIAN;
				if (start < 0)
				{
					start = 0;
				}
				int no = 0;
				for (int i = start; i < calibrationFactors.Count; i++)
				{
					oldMean += calibrationFactors[i];
					no += 1;
				}
				if (no > 0)
				{
					oldMean = oldMean / no;
					double test = Math.Abs((aMean - oldMean)/oldMean);
					if (test > NEW_CALIBRATION_DEVIATION_LIMIT)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Puts the coefficient of variation of the two responses into dev and reports whether it
		/// is above CALIBRATION_INJECTION_DEVIATION_LIMIT.
		/// </summary>
		protected bool CalibrationInjectionDeviatesTooMuch(double inj1, double inj2, ref double dev)
		{
			// The square-root term equals |inj1 - inj2| / sqrt(2), the sample standard deviation
			// of two values; dividing by their mean (inj1 + inj2) / 2 gives the relative spread.
			// Example: 1.0 and 1.1 give 0.0707 / 1.05 = 0.067, above 0.0505, so true; 1.0 and 1.05
			// give 0.0354 / 1.025 = 0.035, so false.
			dev = Math.Sqrt((inj1*inj1 + inj2*inj2 - (inj1 + inj2)*(inj1 + inj2)/2));
			dev = 2*dev/(inj1 + inj2);
			if (dev > CALIBRATION_INJECTION_DEVIATION_LIMIT)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Root of the linear part A + B x alone, which is -A / B; returns -1000 when B is zero.
		/// </summary>
		protected double FindRoot(PolynomialFit pf)
		{
			if (pf.theCoefficients.B != 0)
			{
				return -pf.theCoefficients.A/pf.theCoefficients.B;
			}
			else
			{
				return -1000;
			}
		}

		/// <summary>
		/// Newton iteration x = x - y(x) / y'(x), starting from initialGuess. It stops when a step
		/// moves x by 0.01 or less, when the derivative at x is exactly zero, or after 100 steps,
		/// and returns the last x in every case.
		/// </summary>
		protected double FindRoot(PolynomialFit pf, double initialGuess)
		{
			double	x = initialGuess;
			double lastX = Double.MinValue;
			double deviation = DEVIATION_LIMIT_FOR_ORIGO;
			double iter = 0;
			while ((deviation > 0.01) && (pf.YPrim(x) != 0) && (iter < 100))
			{
				iter++;
				lastX = x;
				x = x - pf.YValue(x)/pf.YPrim(x);
				deviation = Math.Abs(x - lastX);
			}
			return x;
		}

		/// <summary>
		/// Shifts the linear root by the reagent's time zero offset and returns TimeZeroOffsetError
		/// when the magnitude of the result is above the allowed deviation; otherwise it returns
		/// the enum's default value, which callers compare only with TimeZeroOffsetError. Example:
		/// A 0.5 and B 0.1 give a root of -5; an offset of 4 gives -1, within a limit of 2. With B
		/// zero the root is -1000 before the offset is added.
		/// </summary>
		protected ViewLibrary.Enumerations.CalibrationOutcome TimeZeroOffsetOKForCalibration(PolynomialFit pf)
		{
			double x = FindRoot(pf);
			x += theReagent.theReagentType.GetTimeZeroOffset(theLinearityInterval);
			if (theReagent.theReagentType.GetTimeZeroOffsetDeviationLimit(theLinearityInterval) < Math.Abs(x))
			{
				return ViewLibrary.Enumerations.CalibrationOutcome.TimeZeroOffsetError;
			}
			else
			{
				return default(ViewLibrary.Enumerations.CalibrationOutcome);
			}
		}
		/// <summary>
		/// Always returns Approved, so the time zero offset branch in DoSampleInjection is never
		/// taken.
		/// </summary>
		protected ViewLibrary.Enumerations.CalibrationOutcome TimeZeroOffsetOKForSample(PolynomialFit pf)
		{
			return ViewLibrary.Enumerations.CalibrationOutcome.Approved;
		}
		/// <summary>
		/// Runs the calibrator acceptance steps of DoAddCalibratorInjection on coefficients fitted
		/// elsewhere: the first accepted injection keeps its optimum and slope ratio, and the
		/// second is combined with it into the calibration factor. Unlike the raw variant it does
		/// not call SetBlankLevels.
		/// </summary>
		protected override void	DoAddCalibratorInjectionCalculated(bool approved, double coeffA, double coeffB, double coeffC, double coeffD, 
			double Res2Sum)
		{
			double tryToExcludePreviousCalibration = 0.0;
			CoreLibrary.CalibratorResponseConstraint crc;
			// Placeholder entry so that CalibratorInjectionResults.Count, used for the retry
			// limit, goes up.
			string s = "aCalib";
			CalibratorInjectionResults.Add(s);

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

            approved = false;

            double aValue;
            // Calib1PolFit takes the injection until a first injection is accepted, and
            // Calib2PolFit after that. Calib1IsValid is not cleared when a second injection is
            // rejected, so later retries also go to Calib2PolFit.
            PolynomialFit pf = this.Calib2PolFit;
            if (!this.Calib1IsValid)
            {
                pf = this.Calib1PolFit;
            }
            pf.theCoefficients.A = coeffA;
            pf.theCoefficients.B = coeffB;
            pf.theCoefficients.C = coeffC;
            pf.theCoefficients.D = coeffD;
            pf.Res2Sum = Res2Sum;
			aValue = pf.FindOptimum(0,NrOfADs, this.optimum);
			// With a minimum search, every limit, mean and ratio below works on the negated
			// optimum.
			if (this.optimum == OptimumEnum.SearchMin)
			{
				aValue = -aValue;
			}


			CalibrationStatus = pf.ErrorSumsOK(0);
			if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
			{
				// A time zero offset error also discards the blank: NeedAnotherBlank is set and
				// BlankIsValid is cleared, so DoNeedAnotherCalibrationInjection returns false
				// until a new blank is accepted.
				if (TimeZeroOffsetOKForCalibration(pf) == ViewLibrary.Enumerations.CalibrationOutcome.TimeZeroOffsetError)
				{
					approved = false;
					CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.TimeZeroOffsetError;
					sb.Append(String.Format("{0} calibrator response outside TimeZeroOffset interval\r\n", theReagent.theReagentType.theAnalyte.Code));
					NeedAnotherBlank = true;
					BlankIsValid = false;
				}
				else
				{
					// The response limits are the constraint's Min and Max times
					// CalibratorConcentration. Example: Min 0.2, Max 0.6 and a concentration of
					// 2.0 accept responses from 0.4 to 1.2.
					crc = theCalibrator.theCalibratorType.GetCalibratorResponseConstraintFromReagentType(theReagent.theReagentType, theLinearityInterval);
					if ((aValue < crc.Min*CalibratorConcentration) 
					 || (aValue > crc.Max*CalibratorConcentration))
					{
						if (aValue < crc.Min*CalibratorConcentration)
						{
							CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibratorResponseTooLow;
						}
						else
						{
							CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibratorResponseTooHigh;
						}
						sb.Append(String.Format("{3} Calibrator response {0,6:f3} not within limits {1,6:f3} - {2,6:f3}\r\n", 
							aValue, crc.Min*CalibratorConcentration, crc.Max*CalibratorConcentration, theReagent.theReagentType.Code));
						approved = false;
					}
					else 
					{
						sb.Append(String.Format("{3} Calibrator response {0,6:f3} is within limits {1,6:f3} - {2,6:f3}\r\n", 
							aValue, crc.Min*CalibratorConcentration, crc.Max*CalibratorConcentration, theReagent.theReagentType.theAnalyte.Code));
						// NeedAnotherCalibInj1 false means a first response is already held in
						// CalibrationOptimum[0], so this injection is the second.
						if (NeedAnotherCalibInj1 == false)
						{
							// The factor is the mean of both responses and is set before the
							// checks, so a rejected second injection still leaves it changed.
							CalibrationFactor = (CalibrationOptimum[0] + aValue)/2;
							// The second injection must pass three checks in order: closeness to
							// recent calibration factors, the coefficient of variation with the
							// first injection, and the slope ratio. Each failure sets
							// NeedAnotherCalibInj1, so the next injection starts a new pair.
							if (NewCalibDeviatesTooMuch(CalibrationFactor, out tryToExcludePreviousCalibration))
							{
								sb.Append(String.Format("{2} Calibrator response {0,6:f3}, deviates too much from previous calibrations {1,6:f3}\r\n",
									(CalibrationOptimum[0] + aValue)/2, tryToExcludePreviousCalibration, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("based on {0} calibrator injections\r\n", ValidCalibrations()));
								NeedAnotherCalibInj1 = true;
								CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibrationFactorTooHigh;
							}
							else
							{
								sb.Append(String.Format("{2} Calibrator response {0,6:f3} OK, previous calibration = {1,6:f3}\r\n",
									(CalibrationOptimum[0] + aValue)/2, tryToExcludePreviousCalibration, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("mmrc2 = {0,6:f3}", mmrc2));
								sb.Append(String.Format("based on {0} calibrator injections\r\n", ValidCalibrations()));
								double dev = 0;
								if (CalibrationInjectionDeviatesTooMuch(CalibrationOptimum[0], aValue, ref dev))
								{
									sb.Append(String.Format("{0} calibration injections deviate too much\r\n", theReagent.theReagentType.theAnalyte.Code));
									NeedAnotherCalibInj1 = true;
									CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibratorResponseDeviationTooLarge;
								}
								else
								{
     								mmrc2 = pf.MaxMinSlopeRatio;
									// One-sided check: it fails only when mmrc1 is more than half
									// again as large as mmrc2. Example: 1.8 / 1.0 - 1 = 0.8 fails;
									// 1.2 / 1.0 - 1 = 0.2 passes, and so does 0.5 / 1.0 - 1 =
									// -0.5.
									if ((Math.Abs(mmrc1/mmrc2) - 1) > MMRC_LEVEL)
									{
										NeedAnotherCalibInj1 = true;
										CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.MMRCtooLarge;
									}
									else
									{
										// The pair is accepted: the averaged slope ratio is kept
										// for samples, the calibration becomes valid and both
										// responses are recorded.
										mmrcCalib = (mmrc1 + mmrc2)/2; 
										NeedAnotherCalibInj2 = false;
										Calib2IsValid = true;
										CalibrationOptimum[1] = aValue;
										sb.Append(String.Format("Second calibrator injection response for {1} is {0,6:f3}\n", aValue, theReagent.theReagentType.theAnalyte.Code));
										sb.Append(String.Format("mmrcCalib = {0,6:f3}\n", mmrcCalib));
										CalibrationResults.AddInjectionResponse(CalibrationOptimum[0]);
										CalibrationResults.AddInjectionResponse(CalibrationOptimum[1]);
										CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.Approved;
									}
								}
							}
						}
						else
						{
							// A first injection is compared on its own against recent calibration
							// factors before it is kept.
							if (NewCalibDeviatesTooMuch(aValue, out tryToExcludePreviousCalibration))
							{
								sb.Append(String.Format("{2} Calibrator response {0,6:f3}, deviates too much from previous calibrations {1,6:f3}\r\n",
									aValue, tryToExcludePreviousCalibration, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("based on {0} calibrator injections\r\n", ValidCalibrations()));
								approved = false;
								CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibrationFactorTooHigh;
							}
							else
							{
								NeedAnotherCalibInj1 = false;
								Calib1IsValid = true;
								mmrc1 = pf.MaxMinSlopeRatio;
								CalibrationOptimum[0] = aValue;
								sb.Append(String.Format("First calibrator injection response for {1} is {0,6:f3}\n", aValue, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("mmrc1 = {0,6:f3}\n", mmrc1));
							}
						}
					}
				}
				MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
			}
			else
			{
				sb.Append(String.Format("Calibrator injection for {0} wasn't approved\n", theReagent.theReagentType.theAnalyte.Code));
				MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
			}
			if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
			{
				return;
			}
			// Retry limit for calibrator injections: once more than three are recorded, any
			// failure ends all requests and leaves Calib2IsValid false unless the pair was already
			// accepted.
			if (CalibratorInjectionResults.Count > 3)
			{
				NeedAnotherCalibInj1 = false;
				if (NeedAnotherCalibInj2)
				{
					Calib2IsValid = false;
				}
				NeedAnotherCalibInj2 = false;
				NeedAnotherBlank = false;
			}
		}

		/// <summary>
		/// Time values are needed to select the fitted readings, so this overload only throws.
		/// </summary>
		protected override void DoAddCalibratorInjection(double[] values)
		{
		    throw new ApplicationException("Use function with timeValues");
		}

		/// <summary>
		/// Fits a calibrator injection from raw readings against the blank baseline and returns the
		/// fit through the out parameters. Acceptance follows the same first/second injection
		/// sequence as DoAddCalibratorInjectionCalculated, and approved also reports the outcome.
		/// </summary>
		protected override void DoAddCalibratorInjection(double[] values, uint[] timeValues, out bool approved,
            out double coeffA, out double coeffB, out double coeffC, out double coeffD, out double Res2Sum)
		{
			double tryToExcludePreviousCalibration = 0.0;
		    // Overwritten by CalculateNrOfPointsFromTime before it is used.
		    uint startIndex = 29;
			CoreLibrary.CalibratorResponseConstraint crc;
			
            StringBuilder  sb;
            int i;

            if (Common.LogMaster.FilterIsActive(Common.LogMaster.Filter_Calibration))
            {
                sb = new StringBuilder();
                sb.Append(String.Format("Calibrator Injection for {0} ({1} values):\r\n",
                    theReagent.theReagentType.theAnalyte.Code, values.GetLength(0).ToString()));
                for (i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
                {
                    sb.Append(values[i].ToString());
                    sb.Append("\r\n");
                }
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
            }
            startIndex = CalculateNrOfPointsFromTime(timeValues, NrOfADs);
            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Last " + startIndex.ToString() + " values used");
            approved = false;
            double aValue;

            PolynomialFit pf = this.Calib2PolFit;
		    if (!this.Calib1IsValid)
            {
                pf = this.Calib1PolFit;
            }

            // The blank coefficients become the baseline for this fit, so a blank must already
            // have been fitted.
            pf.SetBlankLevels(blankPolFit.theCoefficients);
            double[] sendValues = new double[startIndex];
            for (i = 0; i < startIndex; i++)
            {
                sendValues[i] = values[i];
            }
            // Indices 0 to startIndex - 1 are fitted; startIndex is at least 1 here.
            aValue = pf.FindOptimum(sendValues, timeValues, 0, startIndex - 1, this.optimum);
			if (this.optimum == OptimumEnum.SearchMin)
			{
				aValue = -aValue;
			}

            coeffA = pf.theCoefficients.A;
            coeffB = pf.theCoefficients.B;
            coeffC = pf.theCoefficients.C;
            coeffD = pf.theCoefficients.D;
            Res2Sum = pf.Res2Sum;
            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation,
                String.Format("{4} calibration coefficients set to A={0}, B={1}, C={2}, D={3}",
                    coeffA.ToString(), coeffB.ToString(), coeffC.ToString(), coeffD.ToString(), theReagent.theReagentType.theAnalyte.Code));

            CalibrationInjectionValues civ = new CalibrationInjectionValues();
            civ.Values = sendValues;
            CalibratorInjectionResults.Add(civ);
			sb = new System.Text.StringBuilder();

			// Every check below runs only when the fit's error sums pass.
			CalibrationStatus = pf.ErrorSumsOK(0, theReagent.theReagentType.theAnalyte.Code + " Calibrator");
			if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
			{
				if (TimeZeroOffsetOKForCalibration(pf) == ViewLibrary.Enumerations.CalibrationOutcome.TimeZeroOffsetError)
				{
					approved = false;
					CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.TimeZeroOffsetError;
					sb.Append(String.Format("{0} calibrator response outside TimeZeroOffset interval\r\n", theReagent.theReagentType.theAnalyte.Code));
					NeedAnotherBlank = true;
					BlankIsValid = false;
				}
				else
				{
					crc = theCalibrator.theCalibratorType.GetCalibratorResponseConstraintFromReagentType(theReagent.theReagentType, theLinearityInterval);
					if ((aValue < crc.Min*CalibratorConcentration) 
					 || (aValue > crc.Max*CalibratorConcentration))
					{
						if (aValue < crc.Min*CalibratorConcentration)
						{
							CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibratorResponseTooLow;
						}
						else
						{
							CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibratorResponseTooHigh;
						}
						sb.Append(String.Format("{3} Calibrator response {0,6:f3} not within limits {1,6:f3} - {2,6:f3}\n", 
							aValue, crc.Min*CalibratorConcentration, crc.Max*CalibratorConcentration, theReagent.theReagentType.Code));
						approved = false;
					}
					else 
					{
						sb.Append(String.Format("{3} Calibrator response {0,6:f3} is within limits {1,6:f3} - {2,6:f3}\r\n", 
							aValue, crc.Min*CalibratorConcentration, crc.Max*CalibratorConcentration, theReagent.theReagentType.theAnalyte.Code));
						// This is the second injection of a pair, because a first response is
						// already held in CalibrationOptimum[0].
						if (NeedAnotherCalibInj1 == false)
						{
							CalibrationFactor = (CalibrationOptimum[0] + aValue)/2;
							// approved is set true before the deviation checks, and each rejection
							// below sets it back to false.
							approved = true;
							// Each failing check below sets NeedAnotherCalibInj1, so the next
							// injection is taken as a new first one and must be matched again.
							if (NewCalibDeviatesTooMuch(CalibrationFactor, out tryToExcludePreviousCalibration))
							{
								sb.Append(String.Format("{2} Calibrator response {0,6:f3}, deviates too much from previous calibrations {1,6:f3}\r\n",
									(CalibrationOptimum[0] + aValue)/2, tryToExcludePreviousCalibration, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("based on {0} calibrations\r\n", ValidCalibrations()));
								NeedAnotherCalibInj1 = true;
								approved = false;
								CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibrationFactorTooHigh;
							}
							else
							{
								sb.Append(String.Format("{2} Calibrator response {0,6:f3} OK, previous calibration = {1,6:f3}\r\n",
									(CalibrationOptimum[0] + aValue)/2, tryToExcludePreviousCalibration, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("based on {0} calibrations\r\n", ValidCalibrations()));
								double dev = 0;
								if (CalibrationInjectionDeviatesTooMuch(CalibrationOptimum[0], aValue, ref dev))
								{
									sb.Append(String.Format("{0} calibration injections deviate too much\r\n", theReagent.theReagentType.theAnalyte.Code));
									NeedAnotherCalibInj1 = true;
									approved = false;
									CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibratorResponseDeviationTooLarge;
								}
								else
								{
     								mmrc2 = pf.MaxMinSlopeRatio;
                                    sb.Append(String.Format("mmrc2 = {0,6:f3}\n", mmrc2));
                                    // Example: mmrc1 1.8 and mmrc2 1.2 give 1.5 - 1 = 0.5, which
                                    // is not above MMRC_LEVEL, so the pair passes.
                                    if ((Math.Abs(mmrc1 / mmrc2) - 1) > MMRC_LEVEL)
									{
										NeedAnotherCalibInj1 = true;
										CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.MMRCtooLarge;
										approved = false;
                                        sb.Append(String.Format("Needs another calibration since (Abs(mmrc1/mmrc2)-1 > MMRC_Level) {0}/{1}-1 = {2} > {3}",
                                            mmrc1, mmrc2, Math.Abs(mmrc1/mmrc2) - 1, MMRC_LEVEL));
									}
									else
									{
										mmrcCalib = (mmrc1 + mmrc2)/2; 
                                        sb.Append(String.Format("mmrcCalib = {0,6:f3}\n", mmrcCalib));
										Calib2IsValid = true;
										NeedAnotherCalibInj2 = false;
										CalibrationOptimum[1] = aValue;
                                        sb.Append(String.Format("Second calibrator injection response for {1} is {0,6:f3}\n", aValue, theReagent.theReagentType.theAnalyte.Code));
										CalibrationResults.AddInjectionResponse(CalibrationOptimum[0]);
										CalibrationResults.AddInjectionResponse(CalibrationOptimum[1]);
										CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.Approved;
									}
								}
							}
						}
						else
						{
							// A first injection is kept only if it stays within 20 percent of the
							// recent calibration mean on its own.
							if (NewCalibDeviatesTooMuch(aValue, out tryToExcludePreviousCalibration))
							{
								sb.Append(String.Format("{2} Calibrator response {0,6:f3}, deviates too much from previous calibrations {1,6:f3}\r\n",
									aValue, tryToExcludePreviousCalibration, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("based on {0} calibrations\r\n", ValidCalibrations()));
								approved = false;
								CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.CalibrationFactorTooHigh;
							}
							else
							{
								NeedAnotherCalibInj1 = false;
								Calib1IsValid = true;
								mmrc1 = pf.MaxMinSlopeRatio;
								CalibrationOptimum[0] = aValue;
                                sb.Append(String.Format("First calibrator injection response for {1} is {0,6:f3}\n", aValue, theReagent.theReagentType.theAnalyte.Code));
								sb.Append(String.Format("mmrc1 = {0,6:f3}\n", mmrc1));
								approved = true;
							}
						}
					}
				}
				MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
			}
			else
			{
				// When the error sums fail, both residual sums and the fitted readings are logged
				// as a comma-separated list.
				approved = false;
				sb.Append(String.Format("Calibrator injection for {1} gave Res2Sum = {0,6:f3}\n", pf.Res2Sum.ToString(), theReagent.theReagentType.theAnalyte.Code));
				MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
				sb = new System.Text.StringBuilder();
				sb.Append(String.Format("Calibrator injection for {1} gave Res2SumNorm = {0,6:f3}\n", pf.Res2SumNorm.ToString(), theReagent.theReagentType.theAnalyte.Code));
				MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
                string valStr = "";
                for (int valI = sendValues.GetLowerBound(0); valI <= sendValues.GetUpperBound(0); valI++)
                {
                    valStr += sendValues[valI].ToString() + ",";
                }
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration | MILEDEX.Common.LogMaster.Filter_Results, "Array = " + valStr.ToString());
			}
			if (CalibrationStatus == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
			{
				return;
			}
			// Same limit as the calculated variant: a failure with more than three injections
			// recorded stops further calibrator and blank requests.
			if (CalibratorInjectionResults.Count > 3)
			{
				NeedAnotherCalibInj1 = false;
				if (NeedAnotherCalibInj2)
				{
					Calib2IsValid = false;
				}
				NeedAnotherCalibInj2 = false;
				NeedAnotherBlank = false;
			}
		}

		/// <summary>
		/// True until a blank is accepted or the blank retry limit is reached; a time zero offset
		/// error on a calibrator sets it again.
		/// </summary>
		protected override bool DoNeedAnotherBlankInjection()
		{
			return NeedAnotherBlank;
		}
		
        /// <summary>
        /// Reports whether the fitted cubic A + B x + C x^2 + D x^3 has two stationary points
        /// inside the fitting range. Setting the derivative B + 2C x + 3D x^2 to zero gives x =
        /// infl ± delta, with infl = -C / (3D) and delta = sqrt(infl^2 - B / (3D)). Example: B 48,
        /// C -15, D 1 give infl 5 and delta 3, so points 2 and 8 lie inside 0 to 29 and true is
        /// returned.
        /// </summary>
        protected bool MinMaxInInterval(PolynomialFit pf)
		{
			double infl = 0.0;
			double delta = 0.0;
			double min = 0.0;
			double max = 0.0;
			infl = -pf.theCoefficients.C / 3.0 / pf.theCoefficients.D;

			delta = Math.Sqrt(infl*infl - pf.theCoefficients.B/3.0/pf.theCoefficients.D);
			// A negative discriminant gives NaN; double.Equals treats NaN as equal to NaN, so NaN
			// is caught here and turned into zero, meaning no separate extrema.
			if (delta.Equals(double.NaN))
			{
				delta = 0.0;
			}
			min = infl - delta;
			max = infl + delta;
			if (delta != 0)
			{
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, string.Format("Curve fit: Inflection point = {0}, Local min. = {1}, max. = {2}", infl, min, max));
			}
			else
			{
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, String.Format("Curve fit: Terrace point = {0}",
					infl));
			}
			// A zero delta, meaning no real or only a repeated stationary point, counts as no
			// min/max pair. Otherwise the lower point must lie strictly between 0 and NrOfADs, and
			// the upper point must lie below NrOfADs.
			if (delta == 0)
			{
				return false;
			}
			else if (min > 0 && (min < NrOfADs) && max < NrOfADs)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Readings without time values cannot be windowed; this overload only throws.
        /// </summary>
        protected override SampleStatusCode DoSampleInjection(double[] values, out double concentration, out double A, out double B, out double C, out double D)
        {
            throw new ApplicationException("Use function with timeValues");
        }

        /// <summary>
        /// Fits a sample injection against the blank baseline, turns the response into a
        /// concentration with the calibration and classifies it. The checks run in order: fit error
        /// sums (failure gives measurement_failed and concentration 0), detection limit, linearity
        /// limit, the optional min/max check, then reportable range for non-control samples. A to D
        /// return the fit coefficients on every path that reaches the fit.
        /// </summary>
        protected override SampleStatusCode DoSampleInjection(double[] values, uint[] timeValues, out double concentration, out double A, out double B, out double C, out double D,
			bool isControlSample, double mmrc_level, bool minMaxCheck)
		{
			A = 0;
            B = 0;
            C = 0;
            D = 0;
            double response;

            // Uses the same reading window as the blank and calibrator fits.
            uint startIndex = CalculateNrOfPointsFromTime(timeValues, NrOfADs);

            if (MILEDEX.Common.LogMaster.FilterIsActive(MILEDEX.Common.LogMaster.Filter_Calculation))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(String.Format("Sample for {0} ({1} values):\r\n", theReagent.theReagentType.theAnalyte.Code, startIndex.ToString()));
                for (int i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
                {
                    sb.Append(String.Format("{0}\r\n", values[i]));
                }
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, sb.ToString());
            }

            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, "Last " + startIndex.ToString() + " values used");

            PolynomialFit pf;
            double[] sendValues = new double[startIndex];
            for (int i = 0; i < startIndex; i++)
            {
                sendValues[i] = values[i];
            }
	        // Each sample gets a new fit, built with the caller's mmrc_level rather than
	        // MMRC_LEVEL.
	        pf = new PolynomialFit(mmrc_level);
	        pf.SetBlankLevels(blankPolFit.theCoefficients);
            response = pf.FindOptimum(sendValues, timeValues, 0, startIndex - 1, optimum);
			if (optimum == OptimumEnum.SearchMin)
			{
				response = -response;
			}

            A = pf.theCoefficients.A;
            B = pf.theCoefficients.B;
            C = pf.theCoefficients.C;
            D = pf.theCoefficients.D;
            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation,
                String.Format("{4} injection coefficients set to A={0}, B={1}, C={2}, D={3}",
                    A.ToString(), B.ToString(), C.ToString(), D.ToString(), theReagent.theReagentType.theAnalyte.Code));

            // The concentration is the response divided by the mean of the two calibrator optima,
            // times the calibrator concentration. Example: optima 0.40 and 0.44 (mean 0.42), a
            // response of 0.21 and a calibrator concentration of 2.0 give 0.21 / 0.42 × 2.0 = 1.0.
            concentration = 2 * response / (CalibrationOptimum[1] + CalibrationOptimum[0]) * CalibratorConcentration;
			// ErrorSumsOK also receives whether the concentration is above the detection limit,
			// the averaged calibration slope ratio and the response. It takes concentration by
			// ref, so the limit checks below use whatever value it leaves.
			if (pf.ErrorSumsOK(true, concentration > theReagent.theReagentType.GetDetectionLimit(theLinearityInterval), mmrcCalib,
                                response, ref concentration, theReagent.theReagentType.GetDetectionLimit(theLinearityInterval), theReagent.theReagentType.theAnalyte.Code + " Sample")
                == ViewLibrary.Enumerations.CalibrationOutcome.Approved)
			{
				if (TimeZeroOffsetOKForSample(pf) == ViewLibrary.Enumerations.CalibrationOutcome.TimeZeroOffsetError)
				{
					CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.TimeZeroOffsetError;
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation,
                        String.Format("{0} sample response outside TimeZeroOffset interval\r\n", theReagent.theReagentType.theAnalyte.Code));
					return SampleStatusCode.measurement_failed;
				}
				// Computed before the limit checks but acted on only after them, and it fails the
				// sample only when minMaxCheck is set.
				bool hasMinMax = MinMaxInInterval(pf);
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, String.Format("{0} sample injection response is {1,6:f3}",
                    theReagent.theReagentType.theAnalyte.Code, response));
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, String.Format("Res2Sum = {0,6:f3}", pf.Res2Sum));
                MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, String.Format("Res2SumNorm = {0,6:f3}", pf.Res2SumNorm));
				StringBuilder sb = new StringBuilder();
				sb.Append(String.Format("Calibration factor for {1} is {0,6:f3}\n", CalibrationFactor, theReagent.theReagentType.theAnalyte.Code));
				MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calibration, sb.ToString());
				// The detection and linearity limits are checked before the min/max result, so an
				// out-of-range sample reports those codes even when its curve has a min/max pair.
				if (concentration < theReagent.theReagentType.GetDetectionLimit(theLinearityInterval))
				{
					if (MILEDEX.Common.LogMaster.FilterIsActive(MILEDEX.Common.LogMaster.Filter_Results))
					{
                        MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation,
                            string.Format("Concentration = {0} is under detection limit {1}",
                                concentration.ToString(), theReagent.theReagentType.GetDetectionLimit(theLinearityInterval).ToString()));
					}
					return SampleStatusCode.under_detection_limit;
				}
				else if (concentration > theReagent.theReagentType.GetLinearityLimit(theLinearityInterval))
				{
					if (MILEDEX.Common.LogMaster.FilterIsActive(MILEDEX.Common.LogMaster.Filter_Results))
					{
                        MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation,
                            String.Format("Concentration = {0} is above linearity interval {1}",
                                concentration.ToString(), theReagent.theReagentType.GetLinearityLimit(theLinearityInterval).ToString()));
					}
					return SampleStatusCode.above_linearity_limit;
				}
				else if (hasMinMax)
				{
					MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, String.Format("{0} sample response polynomial fit has both local min and max values in X interval (0-30)", theReagent.theReagentType.theAnalyte.Code));
                    if (minMaxCheck)
                    {
                        CalibrationStatus = ViewLibrary.Enumerations.CalibrationOutcome.MinMaxCheckFails;
                        MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, String.Format("{0} sample injection response is {1,6:f3} but failing as MinMaxCheck is ON\r\n", theReagent.theReagentType.theAnalyte.Code, response));
                        return SampleStatusCode.measurement_failed;
                    }
				}
				// Control samples skip the reportable range check.
				if (!isControlSample)
				{
					string analytecode = theReagent.theReagentType.theAnalyte.Code;
					MILEDEX.Chemistry.Analyte reportableRangeAnalyte = MILEDEX.Chemistry.Analyte.GetAnalyteFromCode(analytecode);
					double correctionFactor = 1;
					// The reportable limits are divided by the factor that converts the analyte's
					// storage unit to its presentation unit before they are compared with the
					// concentration.
					correctionFactor = MILEDEX.Chemistry.Unit.Convert(reportableRangeAnalyte.StorageUnit, reportableRangeAnalyte.PresentationUnit, reportableRangeAnalyte);
					if (concentration < MILEDEX.OSAccess.CLIA.reportableRanges.GetEvaluatedMin(analytecode) / correctionFactor)
					{
						if (MILEDEX.Common.LogMaster.FilterIsActive(MILEDEX.Common.LogMaster.Filter_Results))
						{
                            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation,
                                String.Format("Concentration = {0} is below reportable range {1}",
                                    concentration.ToString(), theReagent.theReagentType.theAnalyte.Code).ToString());
						}
						return SampleStatusCode.below_reportable_range;
					}
					else if (concentration > MILEDEX.OSAccess.CLIA.reportableRanges.GetEvaluatedMax(theReagent.theReagentType.theAnalyte.Code) / correctionFactor)
					{
						if (MILEDEX.Common.LogMaster.FilterIsActive(MILEDEX.Common.LogMaster.Filter_Results))
						{
                            MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation,
                                String.Format("Concentration = {0} is above reportable range {1}",
                                    concentration.ToString(), theReagent.theReagentType.theAnalyte.Code).ToString());
						}
						return SampleStatusCode.above_reportable_range;
					}
				}
				if (MILEDEX.Common.LogMaster.FilterIsActive(MILEDEX.Common.LogMaster.Filter_Results))
				{
                    MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, 
                        String.Format("Concentration is within limits (>{0} and <{1})",
                            theReagent.theReagentType.GetDetectionLimit(theLinearityInterval), 
                            theReagent.theReagentType.GetLinearityLimit(theLinearityInterval)));
				}
				return SampleStatusCode.measurement_OK;
			}
			else
			{
				// A failed fit reports concentration 0, whatever value was computed above.
				concentration = 0;
				if (MILEDEX.Common.LogMaster.FilterIsActive(MILEDEX.Common.LogMaster.Filter_Results))
				{
					MILEDEX.Common.LogMaster.AddToLog(MILEDEX.Common.LogMaster.Filter_Calculation, "Measurement failed");
				}
				return SampleStatusCode.measurement_failed;
			}
		}

		/// <summary>
		/// Valid only once a second calibrator injection has been accepted.
		/// </summary>
		protected override bool IsValid()
		{
			return Calib2IsValid;
		}

		/// <summary>
		/// The blank comes first because calibrator and sample fits use its coefficients as their
		/// baseline.
		/// </summary>
		protected override bool	DoPerformBlankInjectionFirst()
		{
			return true;
		}

		/// <summary>
		/// No calibrator injections are requested while the blank is invalid; otherwise requests
		/// continue until a pair is accepted or the retry limit ends them.
		/// </summary>
		protected override bool DoNeedAnotherCalibrationInjection()
		{
			if ((DoPerformBlankInjectionFirst() == true) && (BlankIsValid == false))
			{
				return false;
			}
			return NeedAnotherCalibInj2;
		}
	}
}
