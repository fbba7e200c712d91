// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.Message: a window message (target
// window, message number, two parameters and the result the window answers).
using System;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        private IntPtr _hWnd;
        private int _msg;
        private IntPtr _wParam;
        private IntPtr _lParam;
        private IntPtr _result;

        public IntPtr HWnd
        {
            get { return _hWnd; }
        }

        public int Msg
        {
            get { return _msg; }
        }

        public IntPtr WParam
        {
            get { return _wParam; }
        }

        public IntPtr LParam
        {
            get { return _lParam; }
        }

        public IntPtr Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            Message m = new Message();
            m._hWnd = hWnd;
            m._msg = msg;
            m._wParam = wparam;
            m._lParam = lparam;
            return m;
        }
    }
}
