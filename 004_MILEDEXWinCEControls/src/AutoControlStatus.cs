using System;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Auto control result of each analyte of a reagent indicator, indexed in GetOrderedReagent
    /// order (0 Glucose to 5 Urea); all start NotUsed. A change repaints the indicator.
    /// </summary>
    public class AutoControlStatus
    {
        private AutoControlStatusEnum[] status = new AutoControlStatusEnum[6];
        private ReagentVialStatus owner;

        public AutoControlStatus(ReagentVialStatus anOwner)
        {
            owner = anOwner;
            for (int i = 0; i < status.Length; i++)
                status[i] = AutoControlStatusEnum.NotUsed;
        }

        public AutoControlStatusEnum this[int index]
        {
            get { return status[index]; }
            set
            {
                status[index] = value;
                owner.Invalidate();
            }
        }

        public int GetLength()
        {
            return status.Length;
        }
    }
}
