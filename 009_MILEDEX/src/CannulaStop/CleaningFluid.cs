/*
 * ServiceComposite accepts only a null, ServiceCompositeLocation or BottlePosition sample
 * location, creates production-test-composite bottle info, and counts as prepared once theRack is
 * set. CleaningFluid keeps all of that but, when creating bottle info, stamps a solution ID code
 * chosen from FluidType.
 */
using System;

namespace MILEDEX.CannulaStop
{
    internal class ServiceComposite: AbstractSynthesizedSolution
    {
        protected override void DoSetSampleLocation( SensorPosition location )
        {
            // A null location is passed on to the base rather than rejected; any other location
            // type throws.
            if ( location == null || location is ServiceCompositeLocation || location is BottlePosition )
            {
                base.DoSetSampleLocation( location );
            }
            else
            {
                throw new ApplicationException( "Must be a ServiceCompositeLocation or BottlePosition!" );
            }
        }

        protected override ViewLibrary.DataClasses.AbstractBottleInfo DoCreateBottleInfo()
        {
            return new ViewLibrary.DataClasses.BottleInfo_ProductionTestComposite();
        }

        /// <summary>
        /// The match is by bottle-info type alone, so a CleaningFluid bottle also matches, whatever
        /// its SolutionIDCode.
        /// </summary>
        protected override bool IsSameSolutionType( ViewLibrary.DataClasses.AbstractBottleInfo bottleInfo )
        {
            return bottleInfo is ViewLibrary.DataClasses.BottleInfo_ProductionTestComposite;
        }

        internal override bool HasBeenPrepared()
        {
            return theRack != null;
        }
    }

    internal class CleaningFluid : ServiceComposite
	{
		public enum	CleaningFluidType
		{
			cftUnknown		= 0,
			cftHypoclorite	= 1,
			cftNitricAcid	= 2
		}

		public CleaningFluidType FluidType;

		protected override ViewLibrary.DataClasses.AbstractBottleInfo DoCreateBottleInfo()
		{
			ViewLibrary.DataClasses.AbstractBottleInfo theBottleInfo = 
				new ViewLibrary.DataClasses.BottleInfo_ProductionTestComposite();
			// cftUnknown has no case, so the new bottle info keeps its default SolutionIDCode.
			switch (this.FluidType)
			{
				case CleaningFluidType.cftHypoclorite:
					theBottleInfo.SolutionIDCode = "Hypoclorite";
					break;

				case CleaningFluidType.cftNitricAcid:
					theBottleInfo.SolutionIDCode = "NitricAcid";
					break;
			}
			return theBottleInfo;
		}
	}
}
