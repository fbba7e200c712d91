using System;

namespace MILEDEX.UserGUI
{
    /// <summary>
    /// Class to store reagents status!
    /// </summary>
    public class ReagentsSelected
    {
        /// <summary>
        /// Defines whether the reagent is used.
        /// </summary>
        public bool ReagentIsUsed = false;

        public bool Blocked = false;

        public string AnalyteLocalName = "";

        /// <summary>
        /// Reagent code for the analyte, i.e. ALT
        /// </summary>
        public string AnalyteCode = "";

        /// <summary>
        /// Position of the reagent in the reagent holder.
        /// </summary>
        public int PositionInReagentHolder = -1;

        public ReagentsSelected(int position, bool isUsed, string name, string localname)
        {
            // Positions are 1-based and only 1 to 8 are accepted; anything else, including 0 and
            // the -1 default, throws before any field is set.
            if (position < 1 || position > 8)
                throw new Exception(string.Format("Exception: Position parameter ({0}) is outside valid interval (1..8)", position));

            this.PositionInReagentHolder = position;

            this.ReagentIsUsed = isUsed;
            // The name parameter holds the analyte code, not a display name.
            this.AnalyteCode = name;
            this.AnalyteLocalName = localname;
            // A new reagent always starts unblocked, whatever its use state.
            this.Blocked = false; 
        }
    }
}
