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
		/// Shows the time and the kind before the text.
		/// </summary>
		public bool ExtendedInformation;
		private DateTime theTime = DateTime.Now;

		/// <summary>
		/// The class index (RunInfoTypeClassIndex in the user GUI) is not kept: nothing reads it back.
		/// </summary>
		public RunInfoListBox(int infoTypeClassIndex, string infoType, bool isRunInfo, string messageString)
		{
			InfoType = infoType;
			IsRunInfo = isRunInfo;
			MessageString = messageString;
		}

		public override string ToString()
		{
			return ToString(ExtendedInformation);
		}

		public string ToString(bool extended)
		{
			if (!extended)
			{
				return MessageString;
			}
			return theTime.ToShortDateString() + " " + theTime.ToLongTimeString() + " " + InfoType + ": " + MessageString;
		}
	}
}
