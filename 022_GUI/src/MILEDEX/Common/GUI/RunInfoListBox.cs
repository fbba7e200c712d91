using System;

namespace MILEDEX.Common.GUI
{
	/// <summary>
	/// One line of a status message list: a run information or another message of a kind
	/// (InfoType), with the time it came; lines of one kind replace each other in the list.
	/// </summary>
	public class RunInfoListBox
	{
		public string InfoType;
		public bool IsRunInfo;
		public string MessageString;
		public int MessageNr;
		/// <summary>
		/// Shows the kind and the number too.
		/// </summary>
		public bool ExtendedInformation;
		private DateTime theTime = DateTime.Now;

		public RunInfoListBox(int aMessageNr, string anInfoType, bool isRunInfo, string aMessageString)
		{
			MessageNr = aMessageNr;
			InfoType = anInfoType;
			IsRunInfo = isRunInfo;
			MessageString = aMessageString;
		}

		public override string ToString()
		{
			return ToString(ExtendedInformation);
		}

		/// <summary>
		/// The time and the text; extended adds the kind and the number.
		/// </summary>
		public string ToString(bool extended)
		{
			string time = theTime.ToShortDateString() + " " + theTime.ToLongTimeString() + " ";
			if (!extended)
			{
				return time + MessageString;
			}
			return time + InfoType + " (" + MessageNr + "): " + MessageString;
		}
	}
}
