/*
 * Extends a bottle location with a link to the reagent composite it holds, and keeps that link
 * when the location is copied.
 */
using MILEDEX.CoreLibrary;

namespace MILEDEX.CannulaStop
{
    internal class ReagentCompositeLocation : GenericBottleLocation
    {
        internal ReagentComposite theReagentComposite;

        protected override void AssignTo(XYZPosition dest)
        {
            base.AssignTo(dest);

            // The link is copied only when the destination is also a composite location.
            if (dest is ReagentCompositeLocation)
            {
                ((ReagentCompositeLocation)dest).theReagentComposite = theReagentComposite;
            }
        }
    }
}
