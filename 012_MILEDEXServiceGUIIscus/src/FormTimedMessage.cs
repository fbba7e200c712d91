/*
 * Shows short non-modal information popups that close on a timer or when Close is pressed. Every
 * DisplayInfo overload funnels into DoDisplayInfo, which builds a form, records it in a shared
 * static list, colours and shows it, then starts its timer. On a tick, a timed popup closes itself
 * through the Close handler, while an untimed one is only raised to the front again.
 */
using System;
using System.Drawing; 
using System.Windows.Forms; 
using System.Collections; 

namespace MILEDEX.ServiceGUI_Iscus
{
    public class FormTimedMessage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblInfo;
        /// <summary>
        /// When true, DoDisplayInfo returns before creating any form, so every DisplayInfo call
        /// shows nothing.
        /// </summary>
        internal static bool HideRunInfoWindows = false;
        /// <summary>
        /// Set by DoDisplayInfo when no timeout is given; it makes timer ticks re-raise the popup
        /// instead of closing it.
        /// </summary>
        public bool KeepUntilAcknowledged = false;


        public FormTimedMessage()
        {
            InitializeComponent();
        }

        /// <summary>  
        /// Clean up any resources being used.  
        /// </summary>  
        protected override void Dispose(bool disposing) 
        {
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Forms Designer. 
        // It can be modified using the Windows Forms Designer.  
        // Do not modify it using the code editor. 
        private void InitializeComponent() 
        {
            this.timer1 = new System.Windows.Forms.Timer();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            // 
            // timer1 
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnClose 
            // 
            this.btnClose.Location = new System.Drawing.Point(192, 112);
            this.btnClose.Size = new System.Drawing.Size(88, 32);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblInfo 
            // 
            this.lblInfo.Size = new System.Drawing.Size(496, 104);
            this.lblInfo.Text = "label1";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormTimedMessage 
            // 
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(498, 160);
            this.Controls.Add(lblInfo);
            this.Controls.Add(btnClose);
            this.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular);
            this.Location = new System.Drawing.Point(200, 200);
            this.Text = "Information";

        }
		
        public static void DisplayInfo(string infoString, int timeOutInterval_ms, System.Drawing.Color alertColor)
        {
            DoDisplayInfo(infoString, timeOutInterval_ms, alertColor);
        }

        public static void DisplayInfo(string infoString, int timeOutInterval_ms)
        {
            DisplayInfo(infoString, timeOutInterval_ms, System.Drawing.SystemColors.Info);
        }

        /// <summary>
        /// Display a message box until user hits 'x' button
        /// </summary>
        /// <param name="infoString"></param>
        public static void DisplayInfo(string infoString)
        {
            DisplayInfo(infoString, 0, System.Drawing.SystemColors.Info);
        }

        private static void DoDisplayInfo(string infoString, int timeOutInterval_ms, System.Drawing.Color alertColor)
        {
            if (HideRunInfoWindows)
                return;
			
            FormTimedMessage dialog = new FormTimedMessage();
            AddFormRef(dialog);
            dialog.BackColor = alertColor;
            dialog.Show();
            dialog.BringToFront();
            dialog.lblInfo.Text = infoString;
            // A value above 0 is a one-shot close delay, e.g. 3000 closes the popup on the first
            // tick, about three seconds after showing; 0 or a negative value selects the keep-open
            // branch, which DisplayInfo(string) uses by passing 0.
            if (timeOutInterval_ms > 0)
            {
                dialog.timer1.Interval = timeOutInterval_ms;
            }
            else
            {
                // just set some function timeout that's large enough
                dialog.timer1.Interval = 10000;
                dialog.KeepUntilAcknowledged = true;
            }

            dialog.timer1.Enabled = true;
        }

        /// <summary>
        /// Holds a reference to each popup opened by DoDisplayInfo until its Close handler runs;
        /// adds and removes lock on the list itself.
        /// </summary>
        private static System.Collections.ArrayList forms = new System.Collections.ArrayList();

        private static void AddFormRef(FormTimedMessage frm)
        {
            lock (forms)
                forms.Add(frm);
        }
        private static void RemoveFormRef(FormTimedMessage frm)
        {
            lock (forms)
                forms.Remove(frm);
        }

        private void FormTimedMessage_Closed(object sender, System.EventArgs e)
        {
            RemoveFormRef(this);
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Untimed popups are pushed back to the front on every tick so other windows cannot
            // keep them hidden.
            if(KeepUntilAcknowledged)
            {
                BringToFront();
                return;

            }
            btnClose_Click(sender, e);
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // The timer is stopped first so no further tick re-enters this handler while the form
            // closes.
            timer1.Enabled = false;
            RemoveFormRef(this);
            Close();
        }


    }
}
