/*
 * Holds one menu entry parsed from the INI file: RunItem starts its program with the stored
 * arguments without waiting, and ToString builds the line it is shown with.
 */
using MILEDEX.OSAccess;

namespace Start
{
	/// <summary>
	/// Summary description for ProcessListBoxItem.
	/// </summary>
	public class ProcessListBoxItem
	{
		private string ApplicationName;
		private string DisplayName;
		private string CommandLine;

		public ProcessListBoxItem(string applicationName, string displayName)
		{
			ApplicationName = applicationName;
            DisplayName = displayName;
			CommandLine = "";
		}

        public ProcessListBoxItem(string applicationName, string commandLine, string displayName)
		{
			ApplicationName = applicationName;
            DisplayName = displayName;
			CommandLine = commandLine;
		}

		public void RunItem()
		{
			OS_Access.CreateProcessNoWait(ApplicationName, CommandLine);
		}

		/// <summary>
		/// Example: display "My App", program "/SDMEM/App.exe" and arguments "-x" give "My App -
		/// /SDMEM/App.exe -x".
		/// </summary>
		public override string ToString()
		{
			if (CommandLine == "")
			{
				return DisplayName + " - " + ApplicationName;
			}
			else
			{
				return DisplayName + " - " + ApplicationName + " " + CommandLine;
			}
		}
	}
}
