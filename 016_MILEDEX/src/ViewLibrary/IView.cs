using System.Windows.Forms;
using MILEDEX.IscusErrors;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Interfaces;

namespace MILEDEX.ViewLibrary
{
	/// <summary>
	/// Defines what a GUI (the view) offers the core. The core attaches itself through
	/// AttachViewController, sends RunInfo through DispatchInfo and errors through Error; both
	/// arrive on a thread of the core, not on the GUI thread.
	/// </summary>
	public interface IView
	{
		void AttachViewController(IViewController aViewController);
		void DispatchInfo(RunInfo runInfo);
		void Error(IscusError anError);
		Form GetMainForm();
	}
}
