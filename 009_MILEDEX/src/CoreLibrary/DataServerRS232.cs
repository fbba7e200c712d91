/*
 * Sends data-server text over a serial link. The constructor configures the port with an
 * open-connection message and DoSendText forwards text. Close sends a close-connection message,
 * then closes the sender.
 */
using MILEDEX.Common;

namespace MILEDEX.CoreLibrary
{
    internal class DataServerRS232 : DataServer
    {
        private RS232DataDispatchCentral theSender = new RS232DataDispatchCentral();
        
        internal DataServerRS232(int comPort, int baudRate) : base()
        {
            theSender.SetRemoteHost(true, comPort, baudRate, "<?xml version=\"1.0\" encoding=\"utf-16\"?><Iscus><Connection>Open</Connection></Iscus>");
        }

        protected override void DoSendText(string text)
        {
            theSender.SendText(text);
        }

        public override void Close()
        {
            if (theSender != null)
            {
                DoSendText("<?xml version=\"1.0\" encoding=\"utf-16\"?><Iscus><Connection>Close</Connection></Iscus>");
                theSender.Close();
                // Clearing the sender makes a second Close do nothing.
                theSender = null;
            }
        }
    }
}
