using System;
using System.Windows.Forms;
using MILEDEX.WinCEControls;
using Xunit;

namespace WinCEControls.Tests
{
	public class ColoredButtonTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// Keys sent to a FormWithTryAction click the button whose key they are: Enter the OK
		/// key, Escape the Cancel key, and no other button.
		/// </summary>
		[Fact]
		public void KeysSentToTheFormClickTheButtonOfThatKey()
		{
			FormWithTryAction form = new FormWithTryAction();
			Panel panel = new Panel();
			ColoredButton ok = new ColoredButton();
			ok.Type = KeyType.OKKey;
			ColoredButton cancel = new ColoredButton();
			cancel.Type = KeyType.CancelKey;
			panel.Controls.Add(cancel);
			form.Controls.Add(ok);
			form.Controls.Add(panel);
			string clicked = "";
			ok.Click += delegate { clicked += "OK "; };
			cancel.Click += delegate { clicked += "Cancel "; };
			form.Show();
			try
			{
				MILEDEX.WinCEControls.SendKeys.theForm = form;
				MILEDEX.WinCEControls.SendKeys.Send("\r");
				Pump(() => clicked == "OK ");
				MILEDEX.WinCEControls.SendKeys.Send(((char)27).ToString());
				Pump(() => clicked == "OK Cancel ");
				Assert.Equal("OK Cancel ", clicked);
			}
			finally
			{
				form.Close();
			}
		}

		static void Pump(Func<bool> done)
		{
			for (int i = 0; i < 100 && !done(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}
	}
}
