namespace MILEDEX.Common.GUI
{
	/// <summary>
	/// The eight analyte rows of the parameters and graphs: the six analyte codes of the core,
	/// then the lactate/pyruvate and lactate/glucose ratios. Maxima and normal levels are in the
	/// default unit of the row.
	/// </summary>
	public static class Analytes
	{
		public static readonly string[] Name = { "Glucose", "Lactate", "Pyruvate", "Glycerol", "Glutamate", "Urea", "LPRatio", "LGRatio" };
		public static readonly string[] DefaultUnit = { "mM", "mM", "uM", "uM", "uM", "mM", "", "" };
		public static readonly int[] DefaultMaxValue = { 20, 10, 500, 500, 100, 20, 100, 2 };
		public static readonly int[] DefaultNormalIntervalLevel = { 6, 2, 150, 100, 20, 8, 25, 1 };
		public static readonly int[] NrOfDecimals = { 2, 2, 0, 0, 0, 2, 1, 2 };
	}
}
