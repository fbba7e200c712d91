using System;

namespace Core_Iscus.Calculations
{
    /// <summary>
    /// Helpers for numeric analysis of sampled curves.
    /// </summary>
    public static class MathFunctions
    {
        /// <summary>
        /// Takes an input array of x-values and an array of corresponding y-values, and calculates the first derivative
        /// for each value except the last one (which the derivative cannot be calculated for).
        /// </summary>
        /// <param name="X">Relative x values</param>
        /// <param name="Y">Corresponding y values</param>
        /// <returns>Array containing the relative first derivative between X[0]-X[Length-2]</returns>
        public static double[] FirstDerivative(uint[] X, double[] Y)
        {
            return FirstDerivative(X,Y,1);
        }

        /// <summary>
        /// Takes an input array of x-values and an array of corresponding y-values, and calculates the first derivative
        /// for each value except the last one (which the derivative cannot be calculated for).
        /// </summary>
        /// <param name="X">Relative x values</param>
        /// <param name="Y">Corresponding y values</param>
        /// <param name="factor">Factor for interpreting the resulting derivative values.</param>
        /// <returns>Array containing the relative first derivative between X[0]-X[Length-2]</returns>
        public static double[] FirstDerivative(uint[] X, double[] Y, double factor)
        {
            // The result has one entry fewer than X, so X needs at least one element; an empty X
            // makes the length negative and throws. Y must be at least as long as X.
            double[] retVal = new double[X.Length - 1];
            for (int i = 0; i < X.Length-1; i++)
            {
                // Equal neighbouring x values would divide by zero, so double.MaxValue marks that
                // slope instead. Example: X {0, 2, 2}, Y {1, 5, 6} gives {2, MaxValue}.
                if (X[i + 1] != X[i])
                {
                    // The x difference is computed in uint, so X must not decrease; a smaller next
                    // x wraps to a huge positive divisor.
                    retVal[i] = ((Y[i + 1]-Y[i])/(X[i + 1]-X[i]))*factor;
                }
                else
                {
                    retVal[i] = double.MaxValue;
                }
            }
            return retVal;
        }

    }
}
