// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.MessageWindow: a hidden window
// that other programs on the device send messages to. Here each window listens on a loopback TCP
// port of its own; the port number is its Hwnd (unique on the machine while the window lives).
// A message sent to that Hwnd, from this or another process, runs the window's WndProc on the
// thread that created the window, and SendMessage returns the Result it sets. A sender keeps
// handling the messages sent to its own windows while it waits, as on the device.
// The window titles (coredll's SetWindowText, GetWindowText and FindWindow for these windows)
// are kept in a folder under the temp path, one file per window: its process id and title.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// Hidden window that receives messages; derived classes handle them in WndProc.
    /// </summary>
    public class MessageWindow : IDisposable
    {
        private static readonly string registryFolder = Path.Combine(Path.GetTempPath(), "MessageWindows");
        private static Dictionary<int, MessageWindow> windowsOfThisProcess = new Dictionary<int, MessageWindow>();
        /// <summary>
        /// Set on a thread that created a window: while it waits for an answer it keeps handling
        /// the messages sent to its windows.
        /// </summary>
        [ThreadStatic]
        private static bool threadOwnsWindows;

        private TcpListener listener;
        private int hwnd;
        /// <summary>
        /// Created on the window's thread; incoming messages are run on that thread through it.
        /// </summary>
        private Control owner;

        public MessageWindow()
        {
            owner = new Control();
            IntPtr ownerHandle = owner.Handle;
            threadOwnsWindows = true;
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            hwnd = ((IPEndPoint)listener.LocalEndpoint).Port;
            lock (windowsOfThisProcess)
            {
                windowsOfThisProcess[hwnd] = this;
            }
            SetWindowText(Hwnd, "");
            Thread listenThread = new Thread(new ThreadStart(Listen));
            listenThread.IsBackground = true;
            listenThread.Start();
        }

        public IntPtr Hwnd
        {
            get { return new IntPtr(hwnd); }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        /// <summary>
        /// Runs the target window's WndProc and returns when it is done, with m.Result set. A
        /// target that is no window (any more) leaves Result zero.
        /// </summary>
        public static void SendMessage(ref Message m)
        {
            int target = m.HWnd.ToInt32();
            MessageWindow local;
            lock (windowsOfThisProcess)
            {
                windowsOfThisProcess.TryGetValue(target, out local);
            }
            if (local != null)
            {
                m.Result = local.Dispatch(m);
            }
            else
            {
                m.Result = SendToOtherProcess(target, m);
            }
        }

        private static IntPtr SendToOtherProcess(int target, Message m)
        {
            if (target <= 0 || target > 65535)
            {
                return IntPtr.Zero;
            }
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    client.Connect(IPAddress.Loopback, target);
                    NetworkStream stream = client.GetStream();
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(m.Msg);
                    writer.Write(m.WParam.ToInt64());
                    writer.Write(m.LParam.ToInt64());
                    writer.Flush();
                    byte[] reply = new byte[8];
                    int received = 0;
                    while (received < reply.Length)
                    {
                        IAsyncResult ar = stream.BeginRead(reply, received, reply.Length - received, null, null);
                        while (!ar.AsyncWaitHandle.WaitOne(10))
                        {
                            if (threadOwnsWindows || Application.MessageLoop)
                            {
                                Application.DoEvents();
                            }
                        }
                        int n = stream.EndRead(ar);
                        if (n == 0)
                        {
                            return IntPtr.Zero;
                        }
                        received += n;
                    }
                    return new IntPtr(BitConverter.ToInt64(reply, 0));
                }
                catch (SocketException)
                {
                    return IntPtr.Zero;
                }
                catch (IOException)
                {
                    return IntPtr.Zero;
                }
            }
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(new WaitCallback(Receive), client);
            }
        }

        private void Receive(object state)
        {
            using (TcpClient client = (TcpClient)state)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    BinaryReader reader = new BinaryReader(stream);
                    int msg = reader.ReadInt32();
                    IntPtr wParam = new IntPtr(reader.ReadInt64());
                    IntPtr lParam = new IntPtr(reader.ReadInt64());
                    IntPtr result = Dispatch(Message.Create(Hwnd, msg, wParam, lParam));
                    new BinaryWriter(stream).Write(result.ToInt64());
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Runs WndProc on the window's thread and waits for it. An exception in WndProc goes to
        /// that thread, as in a real window; the sender then gets Result zero.
        /// </summary>
        private IntPtr Dispatch(Message m)
        {
            if (!owner.InvokeRequired)
            {
                WndProc(ref m);
                return m.Result;
            }
            ManualResetEvent done = new ManualResetEvent(false);
            IntPtr result = IntPtr.Zero;
            try
            {
                owner.BeginInvoke(new MethodInvoker(delegate
                {
                    try
                    {
                        WndProc(ref m);
                        result = m.Result;
                    }
                    finally
                    {
                        done.Set();
                    }
                }));
            }
            catch (InvalidOperationException)
            {
                return IntPtr.Zero;
            }
            done.WaitOne();
            return result;
        }

        public void Dispose()
        {
            lock (windowsOfThisProcess)
            {
                windowsOfThisProcess.Remove(hwnd);
            }
            listener.Stop();
            File.Delete(Path.Combine(registryFolder, hwnd.ToString()));
            owner.Dispose();
        }

        #region Window titles ..........................................................

        public static void SetWindowText(IntPtr hWnd, string text)
        {
            Directory.CreateDirectory(registryFolder);
            File.WriteAllText(Path.Combine(registryFolder, hWnd.ToString()),
                Process.GetCurrentProcess().Id.ToString() + "\n" + text);
        }

        /// <summary>
        /// The title of a window, or "" when there is no such window.
        /// </summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            string[] entry = ReadEntry(Path.Combine(registryFolder, hWnd.ToString()));
            return entry == null ? "" : entry[1];
        }

        /// <summary>
        /// The Hwnd of a living window with this title, or IntPtr.Zero.
        /// </summary>
        public static IntPtr FindWindow(string windowName)
        {
            if (!Directory.Exists(registryFolder))
            {
                return IntPtr.Zero;
            }
            foreach (string file in Directory.GetFiles(registryFolder))
            {
                string[] entry = ReadEntry(file);
                if (entry != null && entry[1] == windowName)
                {
                    return new IntPtr(int.Parse(Path.GetFileName(file)));
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Process id and title of a window; null when there is none or its process has ended.
        /// </summary>
        private static string[] ReadEntry(string file)
        {
            string[] entry;
            try
            {
                entry = File.ReadAllText(file).Split(new char[] { '\n' }, 2);
                Process.GetProcessById(int.Parse(entry[0]));
            }
            catch (IOException)
            {
                return null;
            }
            catch (FormatException)
            {
                // An entry that its window is writing at this moment.
                return null;
            }
            catch (ArgumentException)
            {
                File.Delete(file);
                return null;
            }
            return entry;
        }

        #endregion
    }
}
