/*
 * FormStatus shows the progress and status text of a long operation and takes updates from any
 * thread. UpdateProgress and UpdateInformation put a holder in a queue and hand a thread-pool
 * callback to Invoke onto the UI thread, where the matching Invoked method takes one holder and
 * shows it. The static formExists flag is set on Load and cleared on Closing, so updates sent
 * before Load or after closing are dropped. Error messages collect in the list box, which
 * ThereWereUploadErrors checks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace MILEDEX.ServiceGUI_Iscus
{
	public class FormStatus : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ProgressBar progressMain;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.ListBox lboxErrors;
		private System.Windows.Forms.Label label1;
		private System.EventHandler _cancelHandler;
		/// <summary>
		/// Static, so the Load or Closing of one FormStatus changes this flag for every instance.
		/// </summary>
		private static bool formExists = false;

        class ProgressHolder
        {
            public uint Percent;
            public ProgressHolder(uint aPercent)
            {
                this.Percent = aPercent;
            }

        }

        class InfoHolder
        {
            public string Info;
            public bool IsError;
            public InfoHolder(string anInfo, bool isError)
            {
                this.Info = anInfo;
                this.IsError = isError;
            }
        }


        /// <summary>
        /// Each Invoke takes the oldest holder, so the shown values follow the order of the calls
        /// even when pool callbacks run out of order.
        /// </summary>
        Queue theProgressHolderQueue = new Queue();
        Queue theInfoHolderQueue = new Queue();
        /// <summary>
        /// Serialises the callbacks' Invokes. Not the form itself: closing the form locks it while
        /// it is disposed, and a callback holding that lock waits on the UI thread.
        /// </summary>
        object theInvokeLock = new object();



		public FormStatus(uint initialProgress, System.EventHandler cancelHandler)
		{
			InitializeComponent();

			_cancelHandler = cancelHandler;

			// The modulo keeps the value in 0 to 100, the progress bar's default range; an initial
			// 150 shows as 49.
			this.progressMain.Value = (int)initialProgress%101;
			btnCancel.Visible = !(cancelHandler == null);

		}

		public FormStatus()
		{
			InitializeComponent();
		}

		#region "CE .NET Designer"
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.progressMain = new System.Windows.Forms.ProgressBar();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lboxErrors = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            // 
            // progressMain
            // 
            this.progressMain.Location = new System.Drawing.Point(8, 56);
            this.progressMain.Size = new System.Drawing.Size(288, 20);
            // 
            // lblInfo
            // 
            this.lblInfo.Size = new System.Drawing.Size(304, 48);
            this.lblInfo.Text = "Please wait";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(120, 88);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lboxErrors
            // 
            this.lboxErrors.Location = new System.Drawing.Point(8, 136);
            this.lboxErrors.Size = new System.Drawing.Size(288, 171);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 112);
            this.label1.Text = "Errors:";
            // 
            // FormStatus
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.BackColor = System.Drawing.Color.Khaki;
            this.ClientSize = new System.Drawing.Size(306, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lboxErrors);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.progressMain);
            this.Location = new System.Drawing.Point(200, 100);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "Status";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormStatus_Closing);
            this.Load += new System.EventHandler(this.FormStatus_Load);

		}
		#endregion

        private void InvokedUpdateProgress(object o, System.EventArgs e)
        {
            ProgressHolder aProgressHolder=null;
            lock (theProgressHolderQueue)
            {
                aProgressHolder = this.theProgressHolderQueue.Dequeue() as ProgressHolder;
            }
            if (aProgressHolder == null) return;


            this.progressMain.Value  = (int)aProgressHolder.Percent;
            this.Update();
            this.BringToFront();
        }

        private void  CallInvoke_UpdateProgress(object state)
        {
            if (!formExists) return;
            lock (theInvokeLock)
            {
                try
                {
                    // Invoke blocks this pool thread until the UI thread has run
                    // InvokedUpdateProgress, and the lock lets only one callback invoke at a time.
                    this.Invoke(new System.EventHandler(InvokedUpdateProgress));
                }
                catch (InvalidOperationException)
                {
                    // The form closed between the check above and the Invoke: the update is dropped.
                }
            }
        }

		public void UpdateProgress(uint percent)
		{
            if (!formExists) return;
			percent = percent % 101;
            lock (theProgressHolderQueue)
            {
                this.theProgressHolderQueue.Enqueue( new ProgressHolder(percent) );
            }
           // The Invoke runs on a pool thread, so the caller never waits for the UI thread.
           ThreadPool.QueueUserWorkItem(new WaitCallback(CallInvoke_UpdateProgress));
		}


        private void InvokedUpdateInformation(object o, System.EventArgs e)
        {
            InfoHolder anInfoHolder=null;
            lock (theInfoHolderQueue)
            {
                anInfoHolder = this.theInfoHolderQueue.Dequeue() as InfoHolder;
            }
            if (anInfoHolder == null) return;

            this.lblInfo.Text = anInfoHolder.Info;

            // Every message replaces the label text, but only errors are kept in the list box.
            if (anInfoHolder.IsError)
                this.lboxErrors.Items.Add(anInfoHolder.Info);

            this.Update();
            this.BringToFront();
        }

        private void CallInvoke_UpdateInfo(object state)
        {
            // As for the progress: the form may have closed after this callback was queued.
            if (!formExists) return;
            lock (theInvokeLock)
            {
                try
                {
                    this.Invoke(new System.EventHandler(InvokedUpdateInformation));
                }
                catch (InvalidOperationException)
                {
                    // The form closed between the check above and the Invoke: the update is dropped.
                }
            }
        }
		
		public void UpdateInformation(string info, bool isError)		
		{
            if (!formExists) return;
            lock (theInfoHolderQueue) 
            {
                this.theInfoHolderQueue.Enqueue(new InfoHolder(info, isError) );
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(CallInvoke_UpdateInfo));
		}

        public bool ThereWereUploadErrors()
        {
            if (!formExists) return false;
            // Once the form has closed this gives false, even if errors were listed.
            return this.lboxErrors.Items.Count > 0;
        }

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The first constructor shows the button only for a non-null handler, and the
			// parameterless one leaves it hidden.
			_cancelHandler(sender, e);
		}

		private void FormStatus_Load(object sender, System.EventArgs e)
		{
			lboxErrors.Items.Clear();
            // Set here rather than in a constructor, so updates sent between construction and Load
            // are dropped.
            formExists = true;
        }

		private void FormStatus_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            formExists = false;
        }
	}
}
