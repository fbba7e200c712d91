using System;
using Microsoft.WindowsCE.Forms;

namespace WinCEControls.Tests
{
	/// <summary>
	/// The other process of the message test: a window titled by the first argument that answers
	/// message 1069 like the CLIA module's handshake (sends 1069 back to the LParam window) and
	/// returns WParam + 1; message 16 ends the program.
	/// </summary>
	public class MessagePeer : MessageWindow
	{
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 1069)
			{
				Message answer = Message.Create(m.LParam, 1069, new IntPtr(1), Hwnd);
				MessageWindow.SendMessage(ref answer);
				m.Result = new IntPtr(m.WParam.ToInt32() + 1);
			}
			else if (m.Msg == 16)
			{
				System.Windows.Forms.Application.Exit();
			}
		}

		public static void Main(string[] args)
		{
			MessagePeer peer = new MessagePeer();
			MessageWindow.SetWindowText(peer.Hwnd, args[0]);
			System.Windows.Forms.Application.Run();
		}
	}
}
