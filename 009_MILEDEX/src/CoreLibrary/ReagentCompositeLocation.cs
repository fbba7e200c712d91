namespace MILEDEX.CoreLibrary
{
    /// <summary>
    /// Back-reference from the slot to the reagent container placed in it.
    /// </summary>
    internal class ReagentCompositeLocation : SensorPosition
    {
        internal ReagentComposite theReagentComposite;
    }
}
