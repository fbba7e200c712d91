/*
 * Holds the state of one reagent slot in a cartridge, and the constructor checks that its position
 * is in the range 1..8.
 */
#region Using Directives

using System;
using System.Windows.Forms;

#endregion


namespace MILEDEX.Common.GUI
{
	public class ReagentsSelected
	{
		#region Data members
		// Cartridge
		public bool			  ReagentIsUsed;  
		public bool			  Blocked;
		public string		  AnalyteLocalName;
		public string		  AnalyteCode;
        public int			  PositionInReagentHolder;  // [1..8] = eight different Reagents
		#endregion

		#region Methods
		public ReagentsSelected( int position, bool isUsed, string name, string localname )
		{
			// Both ends of the range are inclusive: 0 or 9 throws, while 1 and 8 pass.
			if (( (position < 1 ) || (position > 8) ))
			{
				throw new Exception(string.Format("Exception: Position parameter ({0}) is outside valid interval (1..8)",position));
			}
			
			PositionInReagentHolder = position;
			ReagentIsUsed = isUsed;
			AnalyteCode	  = name;
			AnalyteLocalName = localname;
			// A new slot starts unblocked whatever isUsed says.
			Blocked = false;
		}
		#endregion
	}
}
