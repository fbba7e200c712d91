using System;
using System.Text;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    /// <summary>
    /// Sends typed characters to a form: theForm gets the focus and then the keys, as if typed.
    /// </summary>
    public class SendKeys
    {
        public static Form theForm;

        public static void Send(string keys)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in keys)
            {
                switch (c)
                {
                    case '\r': sb.Append("{ENTER}"); break;
                    case (char)27: sb.Append("{ESC}"); break;
                    case '\b': sb.Append("{BACKSPACE}"); break;
                    case '+': case '^': case '%': case '~': case '(': case ')': case '{': case '}': case '[': case ']':
                        sb.Append('{').Append(c).Append('}');
                        break;
                    default: sb.Append(c); break;
                }
            }
            if (theForm != null)
                theForm.Focus();
            System.Windows.Forms.SendKeys.Send(sb.ToString());
        }
    }
}
