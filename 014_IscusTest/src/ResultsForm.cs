/*
 * A fixed-size window with a Close button on top and a multiline text box filling the rest of the
 * window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IscusTest
{
	/// <summary>
	/// Summary description for ResultsForm.
	/// </summary>
	public class ResultsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// The text box is public so the code that opens the form can write the results text
		/// straight into it.
		/// </summary>
		public System.Windows.Forms.TextBox textBoxResults;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonClose;

		public ResultsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The form holds no components container, so only the base cleanup runs.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.textBoxResults = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.textBoxResults);
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(360, 568);
			// 
			// textBoxResults
			// 
			this.textBoxResults.Location = new System.Drawing.Point(0, 0);
			this.textBoxResults.Multiline = true;
			this.textBoxResults.Name = "textBoxResults";
			this.textBoxResults.Size = new System.Drawing.Size(360, 568);
			this.textBoxResults.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonClose);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(360, 40);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(40, 8);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(96, 24);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// ResultsForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(362, 608);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "ResultsForm";
			this.Text = "ResultsForm";
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
