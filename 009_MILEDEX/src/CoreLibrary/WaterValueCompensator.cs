/*
 * Converts raw readings into scaled log ratios against a water reference, with an offset
 * subtracted from both; the array overload applies the single-value form to each element, keeping
 * input order.
 */
using System;

namespace MILEDEX.CoreLibrary
{
	/// <summary>
	/// Summary description for WaterValueCompensator.
	/// </summary>
	internal class WaterValueCompensator
	{
		public static double Compensate(uint waterLevel, uint offset, uint uncompensated)
		{
			// Guard stops unsigned subtraction wrapping and division by zero, returning NaN
			// instead; example: water 1100, offset 100, reading 200 gives log10(1000/100)*1000 =
			// 1000.
			if (waterLevel > offset && uncompensated > offset)
				return (Math.Log10(((double)(waterLevel - offset)) / ((double)(uncompensated - offset)))) * 1000;
			else
				return double.NaN;
		}

		public static double [] Compensate(uint waterLevel, uint offset, uint[] uncompensated)
		{
			double[] compensatedList = new double[uncompensated.Length];
			
			for (int i = 0; i < uncompensated.Length; i++)
				compensatedList[i] = Compensate(waterLevel, offset, uncompensated[i]);

			return compensatedList;
		}
	}
}
