using System;
using System.Diagnostics;
using System.Drawing;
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

		//________________________________________________________________________________
		/// <summary>
		/// A question asked after the "please wait" note has come and gone comes up over the screen
		/// shown since, where a tap reaches it.
		/// </summary>
		[Fact]
		public void AQuestionAfterTheNoteComesUpOverTheScreenShownSince()
		{
			FormYesNo.Show("Please wait");
			Application.DoEvents();
			FormYesNo.DoHide();
			Form screen = new Form();
			screen.StartPosition = FormStartPosition.Manual;
			screen.Bounds = new Rectangle(0, 0, 800, 600);
			screen.Show();
			screen.BringToFront();
			Application.DoEvents();
			Form atTap = null;
			Timer timer = new Timer();
			timer.Interval = 500;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormYesNo && form.Visible)
					{
						timer.Stop();
						Point center = form.PointToScreen(new Point(form.ClientSize.Width / 2, form.ClientSize.Height / 2));
						Xdotool(string.Format("mousemove {0} {1}", center.X, center.Y));
						string location = Xdotool("getmouselocation").Trim();
						Control window = Control.FromHandle(new IntPtr(long.Parse(location.Substring(location.LastIndexOf(':') + 1))));
						atTap = (window == null) ? null : window.FindForm();
						((ColoredButton)form.Controls["coloredButtonNo"]).DoClick();
						break;
					}
				}
			};
			timer.Start();
			try
			{
				FormYesNo.ShowDialog("Really shut down?", MessageBoxButtons.YesNo);
				Assert.True(atTap is FormYesNo);
			}
			finally
			{
				screen.Dispose();
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Return on a question answers Yes, also after No was tapped on the question before.
		/// </summary>
		[Fact]
		public void ReturnAnswersYesAfterATappedNo()
		{
			bool tapped = false;
			Timer timer = new Timer();
			timer.Interval = 500;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormYesNo && form.Visible)
					{
						Control no = form.Controls["coloredButtonNo"];
						Point center = no.PointToScreen(new Point(no.Width / 2, no.Height / 2));
						Xdotool(tapped ? "key Return" : string.Format("mousemove {0} {1} click 1", center.X, center.Y));
						tapped = true;
						break;
					}
				}
			};
			timer.Start();
			Assert.Equal(DialogResult.No, FormYesNo.ShowDialog("Print now?", MessageBoxButtons.YesNo));
			DialogResult second = FormYesNo.ShowDialog("Print now?", MessageBoxButtons.YesNo);
			timer.Stop();
			Assert.Equal(DialogResult.Yes, second);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A question answered (Yes tapped) more than 5 s after it opened returns the answer given.
		/// </summary>
		[Fact]
		public void AQuestionAnsweredAfter5SecondsReturnsTheAnswerGiven()
		{
			Timer timer = new Timer();
			timer.Interval = 6000;
			timer.Tick += delegate
			{
				timer.Stop();
				foreach (Form form in Application.OpenForms)
					if (form is FormYesNo && form.Visible)
					{
						Point yes = form.Controls["coloredButtonYes"].PointToScreen(new Point(50, 20));
						Xdotool(string.Format("mousemove {0} {1} click 1", yes.X, yes.Y));
					}
			};
			timer.Start();
			Assert.Equal(DialogResult.Yes, FormYesNo.ShowDialog("Delete patient?", MessageBoxButtons.YesNo));
		}

		//________________________________________________________________________________
		/// <summary>
		/// A question that cannot be shown, because the "please wait" note is still up, answers
		/// Cancel, not OK.
		/// </summary>
		[Fact]
		public void AQuestionThatCannotBeShownAnswersCancel()
		{
			FormYesNo.Show("Please wait");
			Application.DoEvents();
			Form note = null;
			foreach (Form form in Application.OpenForms)
				if (form is FormYesNo)
					note = form;
			try
			{
				Assert.Equal(DialogResult.Cancel, FormYesNo.ShowDialog("Delete patient?", MessageBoxButtons.YesNo));
			}
			finally
			{
				note.Hide();
			}
		}

		static string Xdotool(string arguments)
		{
			Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
			string output = xdotool.StandardOutput.ReadToEnd();
			xdotool.WaitForExit();
			return output;
		}
	}
}
