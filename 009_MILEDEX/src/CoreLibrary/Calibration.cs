/*
 * Holds one calibration for a reagent, calibrator and linearity interval, together with its fitted
 * factors and outcome. Each internal method forwards to a protected virtual Do* hook, whose base
 * version returns a neutral default: not valid, no further injections needed, blank injection
 * first, zero coefficients and failed samples. The Add* wrappers skip the hook for null value
 * arrays and return zeroed outputs. Calibrations sort by calibrationOrder, then by creation
 * timestamp.
 */
using System;
using System.Collections;
using MILEDEX.SeriesBase;

namespace MILEDEX.CoreLibrary
{
    public class Calibration : IComparable
    {
        internal bool ShallRunInProduction;
        protected internal Reagent theReagent;
        internal CannulaStop.Calibrator theCalibrator;
        public LinearityInterval theLinearityInterval;
        /// <summary>
        /// The two factor properties read elements 0 and 1. A null or too-short array makes them
        /// return NaN instead of throwing; for example, {2.5} gives a first factor of 2.5 and a
        /// second of NaN.
        /// </summary>
        public double[] CalibrationOptimum;
        internal MILEDEX.ViewLibrary.Enumerations.CalibrationOutcome CalibrationStatus;
        public int calibrationOrder = 0;
        internal int IdentifierInDB;
        public double CalibrationFactorFirst
        {
            get
            {
                try
                {
                    return CalibrationOptimum[0];
                }
                catch
                {
                    return Double.NaN;
                }
            }
        }

        public double CalibrationFactorSecond
        {
            get
            {
                try
                {
                    return CalibrationOptimum[1];
                }
                catch
                {
                    return Double.NaN;
                }
            }
        }
        /// <summary>
        /// Integer division gives 255 / 2 = 127.
        /// </summary>
        internal byte PriorityDelta = byte.MaxValue/2;

        public double CalibrationFactor = Double.NaN;

        #region "Fitting matrices" based code

        internal System.Collections.ArrayList CalibratorInjectionResults = new System.Collections.ArrayList();
        internal System.Collections.ArrayList BlankInjectionResults = new System.Collections.ArrayList();

        #endregion "Fitting matrices" based code
        #region "selectable" calibration results")

        /// <summary>
        /// Set when the object is created, and used only as the tie-breaker in CompareTo.
        /// </summary>
        public DateTime timestamp = DateTime.Now;

        #endregion "selectable" calibration results")

        #region Internal Methods
        internal Calibration(Reagent aReagent, CannulaStop.Calibrator aCalibrator, LinearityInterval aLinearityInterval)
        {
            theReagent = aReagent;
            theCalibrator = aCalibrator;
            theLinearityInterval = aLinearityInterval;
        }

        /// <summary>
        /// A non-Calibration argument compares as equal (0). For example, orders 1 and 2 give -1;
        /// with equal orders, the calibration created earlier sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            int result;
            if ( !(obj is Calibration))
            {
                return 0 ;
            }
            else
            {
                result = this.calibrationOrder.CompareTo((obj as Calibration).calibrationOrder);
                if (result == 0)
                {
                    result = this.timestamp.CompareTo((obj as Calibration).timestamp);
                }
                return result; 
            }
        }
    /// <summary>
    /// Check the validity of the existing calibration and linearity interval
    /// </summary>
    /// <returns>true if the calibration is valid, otherwise false</returns>
    protected virtual bool IsValid()
    {
        // The base version returns false, so validity depends entirely on an override.
        return false;
    }

    protected virtual bool DoNeedAnotherBlankInjection()
    {
        return false;
    }

    protected virtual bool DoNeedAnotherCalibrationInjection()
    {
        return false;
    }

    /// <summary>
    /// The base version returns true, so the blank is measured before the calibrator unless an
    /// override says otherwise.
    /// </summary>
    protected virtual bool DoPerformBlankInjectionFirst()
    {
        return true;
    }

    protected virtual void DoAddBlankInjection(double[] values)
    {
    }

    /// <summary>
    /// The base version only assigns the outputs C# requires: not approved, all coefficients and
    /// the residual sum zero.
    /// </summary>
    protected virtual void DoAddBlankInjection(double[] values, uint[] timeValues, out bool approved, out double coeffA, out double coeffB, out double coeffC, out double coeffD, out double Res2Sum)
    {
        //defaults:
        approved = false;
        coeffA = 0;
        coeffB = 0;
        coeffC = 0;
        coeffD = 0;
        Res2Sum = 0;
    }

    protected virtual void DoAddBlankInjectionCalculated(bool approved, double coeffA, double coeffB, double coeffC, double coeffD, double Res2Sum)
    {
    }

    protected virtual void DoAddCalibratorInjection(double[] values)
    {
    }

    protected virtual void DoAddCalibratorInjection(double[] values, uint[] timeValues, out bool approved, out double coeffA, out double coeffB, out double coeffC, out double coeffD, out double Res2Sum)
    {
        //defaults:
        approved = false;
        coeffA = 0;
        coeffB = 0;
        coeffC = 0;
        coeffD = 0;
        Res2Sum = 0;
    }

    protected virtual void DoAddCalibratorInjectionCalculated(bool approved, double coeffA, double coeffB, double coeffC, double coeffD, double Res2Sum)
    {
    }

    /// <summary>
    /// The base version reports every sample as failed with a zero concentration and zero
    /// coefficients.
    /// </summary>
    protected virtual SampleStatusCode DoSampleInjection(double[] values, out double concentration, out double A, out double B, out double C, out double D)
    {
        concentration = 0;
        A = 0;
        B = 0;
        C = 0;
        D = 0;
        return SampleStatusCode.measurement_failed;
    }

    protected virtual SampleStatusCode DoSampleInjection(double[] values, uint[] timeValues, out double concentration, out double A, out double B, out double C, out double D,
                                                        bool isControlSample, double mmrc_level, bool minMaxCheck)
    {
        concentration = 0;
        A = 0;
        B = 0;
        C = 0;
        D = 0;
        return SampleStatusCode.measurement_failed;
    }
    #endregion Internal Methods

    #region Public Methods

    internal bool PerformBlankInjectionFirst()
    {
        return DoPerformBlankInjectionFirst();
    }

    internal bool Valid()
    {
        return IsValid();
    }

    internal bool NeedAnotherBlankInjection()
    {
        return DoNeedAnotherBlankInjection();
    }

    internal bool NeedAnotherCalibrationInjection()
    {
        return DoNeedAnotherCalibrationInjection();
    }

    internal void AddBlankInjectionCalculated(bool approved, double coeffA, double coeffB, double coeffC, double coeffD, double Res2Sum)
    {
        DoAddBlankInjectionCalculated(approved, coeffA, coeffB, coeffC, coeffD, Res2Sum);
    }

    /// <summary>
    /// A null array is ignored, and the hook is not called.
    /// </summary>
    internal void AddBlankInjection(double[] compensatedValues)
    {
        if (compensatedValues == null)
        {
            return;
        }
        DoAddBlankInjection(compensatedValues);
    }

    /// <summary>
    /// For a null array the hook is skipped, and the outputs match the base hook's defaults: not
    /// approved and all zeros.
    /// </summary>
    internal void AddBlankInjection(double[] compensatedValues, uint[] timeValues, out bool approved, out double coeffA, out double coeffB, out double coeffC, out double coeffD, out double Res2Sum)
    {
        if (compensatedValues == null)
        {
            approved = false;
            coeffA = 0;
            coeffB = 0;
            coeffC = 0;
            coeffD = 0;
            Res2Sum = 0;
            return;
        }
        DoAddBlankInjection(compensatedValues, timeValues, out approved, out coeffA, out coeffB, out coeffC, out coeffD, out Res2Sum);
    }

    internal void AddCalibratorInjectionCalculated(bool approved, double coeffA, double coeffB, double coeffC, double coeffD, double Res2Sum)
    {
        DoAddCalibratorInjectionCalculated(approved, coeffA, coeffB, coeffC, coeffD, Res2Sum);
    }

    internal void AddCalibratorInjection(double[] compensatedValues)
    {
        if (compensatedValues == null)
        {
            return;
        }
        DoAddCalibratorInjection(compensatedValues);
    }

    internal void AddCalibratorInjection(double[] compensatedValues, uint[] timeValues, out bool approved, out double coeffA, out double coeffB, out double coeffC, out double coeffD, out double Res2Sum)
    {
        if (compensatedValues == null)
        {
            approved = false;
            coeffA = 0;
            coeffB = 0;
            coeffC = 0;
            coeffD = 0;
            Res2Sum = 0;
            return;
        }
        DoAddCalibratorInjection(compensatedValues, timeValues, out approved, out coeffA, out coeffB, out coeffC, out coeffD, out Res2Sum);
    }

    /// <summary>
    /// Unlike the Add* wrappers, this passes values to the hook without a null check.
    /// </summary>
    internal SampleStatusCode SampleInjection(double[] values, out double concentration, out double A, out double B, out double C, out double D)
    {
        return DoSampleInjection(values, out concentration, out A, out B, out C, out D);
    }

    internal SampleStatusCode SampleInjection(double[] values, uint[] timeValues, out double concentration, out double A, out double B, out double C, out double D,
                                                bool isControlSample, double mmrc_level, bool minMaxCheck)
    {
        return DoSampleInjection(values, timeValues, out concentration, out A, out B, out C, out D, isControlSample, mmrc_level, minMaxCheck);
    }

    #endregion Public Methods
    }
}
