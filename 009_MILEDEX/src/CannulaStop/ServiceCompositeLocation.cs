using MILEDEX.Commands;
using MILEDEX;
using MILEDEX.Exceptions;
using MILEDEX.ViewLibrary.DataClasses;

namespace MILEDEX.CannulaStop
{
	/// <summary> Position object representing a location in the system, where a <see cref="ServiceComposite"/> can be placed.</summary>
	internal class ServiceCompositeLocation : GenericBottleLocation
	{
		/// <summary>
		/// The assigned <see cref="ServiceComposite"/>
		/// </summary>
		internal ServiceComposite theServiceComposite;

        /// <summary>
        /// Make a copy of self available to the argument object of this method.
        /// </summary>
        /// <param name="dest">Receiving object of copy</param>
        protected override void AssignTo(XYZPosition dest)
        {
            // The base copy runs first so that the shared position fields are set before the
            // composite reference is added.
            base.AssignTo(dest);

            // Only a destination of this same type gets the composite; for any other XYZPosition
            // only the base fields are copied.
            if (dest is ServiceCompositeLocation)
            {
                ((ServiceCompositeLocation)dest).theServiceComposite = theServiceComposite;
            }
        }
	}
}
