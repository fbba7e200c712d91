using System;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.CoreLibrary;
using MILEDEX.Exceptions;

namespace MILEDEX.CannulaStop
{
	/// <summary>
	/// This class represents a real calibrator solution, that is, a virtual equivalent of the physical solution.
	/// </summary>
	public class Calibrator : AbstractSynthesizedSolution
	{
		/// <summary>
		/// Specifies the location where the sample is for a sampler operation.
		/// </summary>
		/// <param name="location">The location can be a BottlePosition or CalibratorLocation</param>
		protected override void DoSetSampleLocation(SensorPosition location)
		{
			// Null is let through so the sample location can be cleared; any other position type
			// is rejected.
			if (location == null || location is CalibratorLocation || location is BottlePosition)
				base.DoSetSampleLocation(location);
			else
				throw new ApplicationException("Must be a CalibratorLocation or BottlePosition");
		}

		public override XYZPosition GetPosition()
		{
			// Returns a shallow clone so callers cannot move the stored sample location.
			if (_sampleLocation == null)
				return null;
			return _sampleLocation.ShallowClone(true);
		}


		/// <summary>
		/// Both values are computed but nothing is checked against them, so this override never
		/// raises a volume error.
		/// </summary>
		protected override void DoVolumeChecks()
		{
			uint remainingVolume = this.RemainingVolume;
			uint maxVolume = theCalibratorType.Capacity / 10;
		}


		#region BottleInfo creation and identification

		protected override AbstractBottleInfo DoCreateBottleInfo()
		{
			BottleInfo_Calibrator bsi = new BottleInfo_Calibrator();
			// The calibrator type code is what IsSameSolutionType later compares bottles against.
			bsi.SolutionIDCode = theCalibratorType.Code;
			return bsi;
		}

		#endregion

		public override AbstractSynthesizedSolution Clone()
		{
			// Memberwise copy, so the clone shares the same calibrator type and location objects.
			return (Calibrator)this.MemberwiseClone();
		}

		public string LotNumber = "";

		protected override bool IsSameSolutionType(MILEDEX.ViewLibrary.DataClasses.AbstractBottleInfo bottleInfo)
		{

			// A bottle matches only if it is a calibrator bottle and its code equals this
			// calibrator type's code.
			return (bottleInfo is BottleInfo_Calibrator) && (bottleInfo.SolutionIDCode == this.theCalibratorType.Code);
		}


	}
}
