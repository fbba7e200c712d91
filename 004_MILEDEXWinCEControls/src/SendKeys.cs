using System;
using System.Reflection;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Posts typed characters to theForm itself (not to its focused control), each as a WM_CHAR
    /// message to the form's window, so that the form's own key handling sees them.
    /// </summary>
    public class SendKeys
    {
        public static Form theForm;

        private const int WM_CHAR = 0x0102;
        private static MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        public static void Send(string keys)
        {
            Form aForm = theForm;
            foreach (char c in keys)
            {
                object[] message = new object[] { Message.Create(aForm.Handle, WM_CHAR, new IntPtr(c), IntPtr.Zero) };
                aForm.BeginInvoke(new MethodInvoker(delegate { wndProc.Invoke(aForm, message); }));
            }
        }
    }
}
