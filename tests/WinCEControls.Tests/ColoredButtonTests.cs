using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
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

		//________________________________________________________________________________
		/// <summary>
		/// Escape typed on a shown FormWithTryAction that holds a label (as the Transport mode
		/// screen) reaches the form and clicks its Cancel key.
		/// </summary>
		[Fact]
		public void EscapeTypedOnAFormWithALabelClicksItsCancelKey()
		{
			FormWithTryAction form = new FormWithTryAction();
			form.Controls.Add(new TransparentLabel());
			ColoredButton cancel = new ColoredButton();
			cancel.Type = KeyType.CancelKey;
			form.Controls.Add(cancel);
			bool clicked = false;
			cancel.Click += delegate { clicked = true; };
			OpenInputMethod();
			form.Show();
			try
			{
				Pump(() => false);
				Point center = form.PointToScreen(new Point(form.ClientSize.Width / 2, form.ClientSize.Height / 2));
				Process.Start("xdotool", string.Format("mousemove {0} {1} key Escape", center.X, center.Y)).WaitForExit();
				Pump(() => clicked);
				Assert.True(clicked);
			}
			finally
			{
				form.Close();
			}
		}

		/// <summary>
		/// Mono reads the pointer XSetLocaleModifiers returns as a bool from its low byte, so in
		/// about one process of 16 it takes success for failure and opens no X input method; without
		/// one, a typed Escape gives no KeyPress. This opens it as Mono meant to, before the form's
		/// windows are made.
		/// </summary>
		static void OpenInputMethod()
		{
			object keyboard = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11")
				.GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			FieldInfo xim = keyboard.GetType().GetField("xim", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo setupXim = keyboard.GetType().GetMethod("SetupXIM", BindingFlags.NonPublic | BindingFlags.Instance);
			// Each try holds a new block, so that the next modifiers string lands elsewhere.
			for (int i = 0; i < 16 && (IntPtr)xim.GetValue(keyboard) == IntPtr.Zero; i++)
			{
				Marshal.AllocHGlobal(1);
				setupXim.Invoke(keyboard, null);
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
