using System.Windows.Forms;
using MILEDEX.Common;
using MILEDEX.WinCEControls;
using Xunit;

namespace Common.Tests
{
	public class FormYesNoTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// A Yes/No question shows its Yes and No buttons and returns the answer of the one
		/// pressed.
		/// </summary>
		[Fact]
		public void ShowDialogReturnsTheAnswerOfTheButtonPressed()
		{
			bool yesShown = false;
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormYesNo && form.Visible)
					{
						timer.Stop();
						yesShown = form.Controls["coloredButtonYes"].Visible;
						((ColoredButton)form.Controls["coloredButtonNo"]).DoClick();
						break;
					}
				}
			};
			timer.Start();
			Assert.Equal(DialogResult.No, FormYesNo.ShowDialog("Remove the rack?", MessageBoxButtons.YesNo));
			Assert.True(yesShown);
		}
	}
}
