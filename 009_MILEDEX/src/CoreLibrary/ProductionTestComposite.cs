using System;

using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;

namespace MILEDEX.CoreLibrary
{
	/// <summary>
	/// Composite <see cref="ServiceComposite"/> that provides the location and type of solution.
	/// </summary>
	internal class ProductionTestComposite : ServiceComposite
	{
		/// <summary>
		/// The type of composite
		/// </summary>
		internal TestComposite theTestComposite;
		/// <summary>
		/// The actual calibrator to use
		/// </summary>
		internal Calibrator actualCalibrator;			
		/// <summary>
		/// The actual reagent to use
		/// </summary>
		internal Reagent actualReagent;		
		/// <summary>
		/// Create the bottle information object, used to create the actual bottle in the bottle manager.
		/// </summary>
		/// <returns>The bottle information object</returns>
		protected override AbstractBottleInfo DoCreateBottleInfo() 
		{
			// Any TestComposite value not handled in the switch leaves SolutionIDCode as the
			// default of BottleInfo_ProductionTestComposite.
			AbstractBottleInfo result = new BottleInfo_ProductionTestComposite();

			switch (theTestComposite)
			{
				case TestComposite.testCompositeAmidoBlack:
					// Amido black
					result.SolutionIDCode = "Amidoblack";
					break;
				case TestComposite.testCompositeNO2:
					// NO2
					result.SolutionIDCode = "NO2";
					break;
				case TestComposite.testCompositeH2O:
					// H2O
					result.SolutionIDCode = "H2O";
					break;
				case TestComposite.testCompositeH2O_LimitedVolume:
					// H2O limited volume
					result.SolutionIDCode = "H2O_limited";
					break;
				case TestComposite.testCompositeGlucoseReagent:
					// Glucose Reagent
					result.SolutionIDCode = "GlucoseReag";
					break;
				case TestComposite.testCompositeCalibrator:
					// Kalibrator
					result.SolutionIDCode = "Calibrator";
					break;
			}
			return result;
		}

		/// <summary>
		/// Returns the correct position to be able to invalidate the object at stop time
		/// 
		/// </summary>
		/// <returns>The Position Object of the solution</returns>
		public override XYZPosition GetPosition()
		{
			// Hands out a clone, so a caller that invalidates the position at stop time changes
			// the copy and not the stored sample location.
			return _sampleLocation.ShallowClone(true);
		}
	}
}
