/*
 * Abstract removable-media run-info base, adding nothing to RunInfo.
 */
namespace MILEDEX.RunInformation
{
    public abstract class RemovableMediaRI:RunInfo
    {
        protected RemovableMediaRI() : base()
        {
        }
    }
}
