using System;

namespace MILEDEX.Common.GUI
{
	/// <summary>
	/// One line of the status message list: a run information or an error from the core, with
	/// the time it came. Lines of the same InfoType replace each other in the list.
	/// </summary>
	public class RunInfoListBox
	{
		public int MessageNr;
		public string InfoType;
		public bool IsRunInfo;
		public string MessageString;
		public bool ExtendedInformation;
		public DateTime Time = DateTime.Now;

		public RunInfoListBox(int aMessageNr, string anInfoType, bool isRunInfo, string aMessageString)
		{
			MessageNr = aMessageNr;
			InfoType = anInfoType;
			IsRunInfo = isRunInfo;
			MessageString = aMessageString;
		}

		/// <summary>
		/// What the owner-drawn list paints.
		/// </summary>
		public override string ToString()
		{
			return ToString(ExtendedInformation);
		}

		public string ToString(bool extended)
		{
			string line = Time.ToString("HH:mm") + " " + MessageString;
			if (extended)
			{
				line += string.Format(" ({0} {1})", InfoType, MessageNr);
			}
			return line;
		}
	}
}
