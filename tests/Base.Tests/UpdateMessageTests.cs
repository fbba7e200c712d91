/*
 * Opens Update's FormYesNo with its longest message and lets a timer inspect the visible dialog.
 * The timer measures the height the label's wrapped text needs, records where the label lies in
 * the form's client area, and clicks OK through a private field. Once ShowDialog returns, the test
 * checks that the result is OK, that the text fits the label, and that the label lies inside the
 * dialog.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Update;
using Xunit;

namespace Base.Tests
{
	public class UpdateMessageTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// Update's message box shows the whole of its longest message (the failed database
		/// backup) inside the dialog, and OK closes it.
		/// </summary>
		[Fact]
		public void TheDatabaseBackupMessageShowsWhole()
		{
			string text = "Unable to backup Iscus DataBase, use your data SD-card at next start-up to preserve settings!!!";
			SizeF needed = SizeF.Empty;
			Rectangle shown = Rectangle.Empty;
			Size client = Size.Empty;
			// This is the Windows Forms Timer, so Tick runs on the UI thread while the modal loop
			// of ShowDialog is pumping messages.
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is FormYesNo && form.Visible)
					{
						// The timer is stopped first, so the dialog is measured and closed only
						// once.
						timer.Stop();
						Control label = (Control)typeof(FormYesNo).GetField("labelYesNoCancel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
						using (Graphics g = label.CreateGraphics())
						{
							// Passing the label's width makes MeasureString wrap the text, so the
							// height it returns is the height the whole message needs.
							needed = g.MeasureString(label.Text, label.Font, label.ClientSize.Width);
						}
						// The label's rectangle goes through screen coordinates into the form's
						// client coordinates, so it can be compared with the form's ClientSize.
						shown = form.RectangleToClient(label.RectangleToScreen(label.ClientRectangle));
						client = form.ClientSize;
						((Button)typeof(FormYesNo).GetField("coloredButtonOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
						break;
					}
				}
			};
			timer.Start();
			Assert.Equal(DialogResult.OK, FormYesNo.ShowDialog(text, "DataBase problems", MessageBoxButtons.OK));
			Assert.True(needed.Height <= shown.Height, needed.Height + " > " + shown.Height);
			Assert.True(new Rectangle(Point.Empty, client).Contains(shown), shown + " outside " + client);
		}
	}
}
