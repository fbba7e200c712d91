using System;
using System.Diagnostics;
using System.IO;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace WinCEControls.Tests
{
	public class MessageWindowTests
	{
		class RecordingWindow : MessageWindow
		{
			public int LastMsg;
			public int LastWParam;

			protected override void WndProc(ref Message m)
			{
				LastMsg = m.Msg;
				LastWParam = m.WParam.ToInt32();
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A message sent to a window of another process, found by its title, runs that window's
		/// WndProc; its answer sent back meanwhile reaches the sender's window, and the sender
		/// gets its Result.
		/// </summary>
		[Fact]
		public void MessageReachesWindowOfOtherProcessAndItsAnswerComesBack()
		{
			string title = "Peer" + Guid.NewGuid().ToString("N");
			string peerExe = Path.Combine(Path.GetDirectoryName(typeof(MessageWindowTests).Assembly.Location), "MessagePeer.exe");
			Process peer = Process.Start(new ProcessStartInfo("mono", "\"" + peerExe + "\" " + title) { UseShellExecute = false });
			RecordingWindow window = new RecordingWindow();
			try
			{
				IntPtr peerHwnd = IntPtr.Zero;
				for (int i = 0; i < 300 && peerHwnd == IntPtr.Zero; i++)
				{
					System.Threading.Thread.Sleep(100);
					peerHwnd = MessageWindow.FindWindow(title);
				}
				Assert.NotEqual(IntPtr.Zero, peerHwnd);

				Message m = Message.Create(peerHwnd, 1069, new IntPtr(41), window.Hwnd);
				MessageWindow.SendMessage(ref m);

				Assert.Equal(42, m.Result.ToInt32());
				Assert.Equal(1069, window.LastMsg);
				Assert.Equal(1, window.LastWParam);

				Message close = Message.Create(peerHwnd, 16, IntPtr.Zero, IntPtr.Zero);
				MessageWindow.SendMessage(ref close);
				Assert.True(peer.WaitForExit(10000));
			}
			finally
			{
				window.Dispose();
				if (!peer.HasExited)
					peer.Kill();
			}
		}
	}
}
