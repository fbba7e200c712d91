/*
 * A borderless service window shows machine statistics, the running software version, the latest
 * error text and run information. On load, it queries the view controller for its counters and
 * formats them into one label. Error and run-information text is pushed in from outside through
 * the internal methods. A check box writes a static flag on FormTimedMessage that controls whether
 * run-information windows are hidden.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.ViewLibrary.Enumerations;


namespace MILEDEX.ServiceGUI_Iscus
{
    public class FormInfo : Form
    {
        /// <summary>
        /// Placeholders 0 to 3 take the raw parameter values, while {4:F0} shows uptime hours with
        /// no decimals.
        /// </summary>
        private const string STATISTICS_TEXT = "Total Startups:{0}\nAnalysis Cycles:{1}\nRinse Cycles:{2}\nCleaning racks:{3}\nTotal Uptime:{4:F0}h\n";
        private Panel panel20;
        private Label lblStatistics;
        private Panel panel19;
        private Label label20;
        private Label lblError;
        private Panel panel11;
        private CheckBox chkDisableRunInfoDialog;
        private Label lblSWVersion;
        private Label lblRunInformation;
        private IViewController theIViewController;
        private Model_ServiceGUI theModel;

        public FormInfo(IViewController aIViewController, Model_ServiceGUI aModel)
        {
            InitializeComponent();
            theIViewController = aIViewController;
            theModel = aModel;
            // The model is handed the form only after the controls exist, so any call back into
            // them finds them built.
            theModel.FormCreated(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.panel20 = new System.Windows.Forms.Panel();
            this.lblStatistics = new System.Windows.Forms.Label();
            this.panel19 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.lblError = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.lblRunInformation = new System.Windows.Forms.Label();
            this.chkDisableRunInfoDialog = new System.Windows.Forms.CheckBox();
            this.lblSWVersion = new System.Windows.Forms.Label();
            this.panel20.SuspendLayout();
            this.panel19.SuspendLayout();
            this.panel11.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel20
            // 
            this.panel20.BackColor = System.Drawing.Color.White;
            this.panel20.Controls.Add(this.lblStatistics);
            this.panel20.Location = new System.Drawing.Point(8, 8);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(208, 168);
            // 
            // lblStatistics
            // 
            this.lblStatistics.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.lblStatistics.Location = new System.Drawing.Point(0, 0);
            this.lblStatistics.Name = "lblStatistics";
            this.lblStatistics.Size = new System.Drawing.Size(200, 176);
            this.lblStatistics.Text = @"Statistics...";
            // 
            // panel19
            // 
            this.panel19.BackColor = System.Drawing.Color.White;
            this.panel19.Controls.Add(this.label20);
            this.panel19.Controls.Add(this.lblError);
            this.panel19.Location = new System.Drawing.Point(245, 3);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(536, 224);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(100, 20);
            this.label20.Text = @"Error";
            // 
            // lblError
            // 
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(8, 24);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(528, 200);
            this.lblError.Text = @"no error";
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.White;
            this.panel11.Controls.Add(this.lblRunInformation);
            this.panel11.Location = new System.Drawing.Point(5, 243);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(776, 256);

            // 
            // lblRunInformation
            // 
            this.lblRunInformation.ForeColor = System.Drawing.Color.Blue;
            this.lblRunInformation.Location = new System.Drawing.Point(8, 8);
            this.lblRunInformation.Name = "lblRunInformation";
            this.lblRunInformation.Size = new System.Drawing.Size(760, 248);
            this.lblRunInformation.Text = @"Field for RunInformation";
            // 
            // chkDisableRunInfoDialog
            // 
            this.chkDisableRunInfoDialog.Location = new System.Drawing.Point(16, 208);
            this.chkDisableRunInfoDialog.Name = "chkDisableRunInfoDialog";
            this.chkDisableRunInfoDialog.Size = new System.Drawing.Size(223, 20);
            this.chkDisableRunInfoDialog.TabIndex = 0;
            this.chkDisableRunInfoDialog.Text = "Hide Run Information Windows";
            this.chkDisableRunInfoDialog.CheckStateChanged += new System.EventHandler(this.chkDisableRunInfoDialog_CheckStateChanged);
            // 
            // lblSWVersion
            // 
            this.lblSWVersion.Location = new System.Drawing.Point(18, 187);
            this.lblSWVersion.Name = "lblSWVersion";
            this.lblSWVersion.Size = new System.Drawing.Size(198, 20);
            this.lblSWVersion.Text = "SW Ver. Unknown";
            // 
            // FormInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(786, 503);
            this.ControlBox = false;
            this.Controls.Add(this.lblSWVersion);
            this.Controls.Add(this.chkDisableRunInfoDialog);
            this.Controls.Add(this.panel20);
            this.Controls.Add(this.panel19);
            this.Controls.Add(this.panel11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInfo";
            this.Text = "FormInfo";
            this.Load += new System.EventHandler(this.FormInfo_Load);
            this.panel20.ResumeLayout(false);
            this.panel19.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void UpdateStatistics()
        {
            // The wait cursor covers the controller queries, and the finally block restores the
            // cursor even if a query throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {

                TimeSpan uptime;
                try
                {
                    // The parameter is treated as a tick count in 100 ns units, so 72,000,000,000
                    // gives TotalHours 2, shown as "2h".
                    uptime =
                        new TimeSpan(Convert.ToInt64(
                                         theIViewController.GetMachineParameter(
                                             MachineParameter.TotalUptime)));
                }
                catch
                {
                    // A failed read or conversion shows 0h instead of aborting, but the other four
                    // parameters have no such guard.
                    uptime = new TimeSpan(0);
                }


                lblStatistics.Text =
                    string.Format(
                        STATISTICS_TEXT,
                        theIViewController.GetMachineParameter(MachineParameter.TotalStartups),
                        theIViewController.GetMachineParameter(MachineParameter.TotalAnalysisCycles),
                        theIViewController.GetMachineParameter(MachineParameter.TotalRinseCycles),
                        theIViewController.GetMachineParameter(MachineParameter.NoOfCleaningWithRacks),
                        uptime.TotalHours);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        internal void DisplayPrinterText(object sender, EventArgs e)
        {
            // The current time is prefixed to the model's static printer message, and the handler
            // signature lets this method be attached to an event.
            lblRunInformation.Text =
                String.Format("{0} {1}", DateTime.Now,  Model_ServiceGUI.printerMessage);
        }

        internal void ShowRunInfo(string s)
        {
            lblRunInformation.Text = s;
        }

        internal void DisplayError(String errorString)
        {
            lblError.Text = errorString;

        }

        private void FormInfo_Load(object sender, EventArgs e)
        {
            UpdateStatistics();
            // The version shown is that of the assembly containing this form.
            lblSWVersion.Text = String.Format("SW ver = {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        private void chkDisableRunInfoDialog_CheckStateChanged(object sender, EventArgs e)
        {
            // The flag is static on FormTimedMessage, so the setting is shared rather than tied to
            // this form.
            FormTimedMessage.HideRunInfoWindows = chkDisableRunInfoDialog.Checked;
        }
    }
}
