/*
 * A sample whose bottle-info creation and solution-type comparison go through public wrappers to
 * abstract hooks. It counts as prepared only once its rack is set and that rack has been both
 * mixed and pierced.
 */
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.AdapterLibrary;
using MILEDEX.IscusErrors;
using MILEDEX.CannulaStop;

namespace MILEDEX.CannulaStop
{
    public abstract class AbstractSynthesizedSolution : Sample
    {
        public CalibratorType theCalibratorType;

        protected abstract AbstractBottleInfo DoCreateBottleInfo();

        protected abstract bool IsSameSolutionType(AbstractBottleInfo bottleInfo);

        public AbstractBottleInfo CreateBottleInfo()
        {
            return DoCreateBottleInfo();
        }
        public virtual AbstractSynthesizedSolution Clone()
        {
            return null;
        }
        public bool SameSolutionType(AbstractBottleInfo bottleInfo)
        {
            return IsSameSolutionType(bottleInfo);
        }
        internal override bool HasBeenPrepared()
        {
            // A null rack means not prepared. Both rack flags must be true.
            return (theRack != null && theRack.HasBeenMixed && theRack.HasBeenPierced);
        }
    }
}
