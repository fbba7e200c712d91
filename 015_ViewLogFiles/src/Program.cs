using System;
using System.Windows.Forms;

namespace ViewLogFiles
{
    /// <summary>
    /// Started by the service program as ViewLogFiles.exe "&lt;serial&gt; [&lt;networkpath&gt;] [&lt;index&gt;]".
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The entries of the log combo, in the order InitializeComponent adds them.
        /// </summary>
        public enum FileIndexes
        {
            AirgapLogfile,
            ActivityLogfile,
            TemperatureLogfile,
            CellTemperatureLogfile,
            TestReport,
            TestReportAll,
            QCDataLogfile
        }

        public static string SerialNumber = "";
        /// <summary>
        /// "" when no network store is used.
        /// </summary>
        public static string NetworkPath = "";
        public static int IndexToData = 0;

        /// <summary>
        /// The main entry point for the application. After the serial number a number is the
        /// log to show, anything else the network store.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                SerialNumber = args[0];
            }
            int index;
            for (int i = 1; i < args.Length; i++)
            {
                if (Int32.TryParse(args[i], out index))
                {
                    IndexToData = index;
                }
                else
                {
                    NetworkPath = args[i];
                }
            }
            Application.Run(new ViewLogFiles());
        }
    }
}
