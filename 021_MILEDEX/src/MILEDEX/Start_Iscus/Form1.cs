/*
 * Counts down on a borderless screen before touch screen calibration, and the user can skip it.
 * Each timer tick lowers the progress bar, and when the bar reaches its minimum, Calibrate runs
 * and the form closes.
 */
namespace MILEDEX.Start_Iscus
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using MILEDEX.OSAccess;
	using MILEDEX.WinCEControls;

	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar1;
		private MILEDEX.WinCEControls.ColoredButton coloredButtonCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer1;

		public Form1()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			progressBar1 = new System.Windows.Forms.ProgressBar();
			label1 = new System.Windows.Forms.Label();
			timer1 = new System.Windows.Forms.Timer();
			this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(80, 120);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(488, 20);
			this.progressBar1.Value = 100;
			// 
			// label1
			// 
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular);
			label1.Location = new System.Drawing.Point(120, 72);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(448, 48);
			label1.Text = "Touch screen calibration will start soon";
			// 
			// timer1
			// 
			timer1.Enabled = true;
			timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// coloredButtonCancel
			// 
			this.coloredButtonCancel.BackColorControl = null;
			this.coloredButtonCancel.Blink = 0;
			this.coloredButtonCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold);
			this.coloredButtonCancel.LastControl = null;
			this.coloredButtonCancel.Location = new System.Drawing.Point(256, 176);
			this.coloredButtonCancel.MultipleLines = false;
			this.coloredButtonCancel.Name = "coloredButtonCancel";
			this.coloredButtonCancel.NextControl = null;
			this.coloredButtonCancel.NormalImage = null;
			this.coloredButtonCancel.PressedImage = null;
			this.coloredButtonCancel.RepeatKey = false;
			this.coloredButtonCancel.Size = new System.Drawing.Size(120, 48);
			this.coloredButtonCancel.TabIndex = 0;
			this.coloredButtonCancel.Text = "Skip";
			this.coloredButtonCancel.Transparent = false;
			this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// Form
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.ControlBox = false;
			this.Controls.Add(this.coloredButtonCancel);
			this.Controls.Add(label1);
			this.Controls.Add(progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "Form1";
			this.ResumeLayout(false);
		}
		
		static void Main() 
		{
			Application.Run(new Form1());
		}
		
		/// <summary>
		/// Start and run the calibration
		/// </summary>
		private void Calibrate()
		{
			OS_Access.StartToutchCalibration();
			OS_Access.SaveRegistry();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			int valeur = progressBar1.Value;
			valeur -= 2;
			// The bar starts at 100 and drops by 2 per tick, so on the 50th tick the value reaches
			// 0, the default minimum, and calibration starts.
			if(valeur<=progressBar1.Minimum)
			{
				Calibrate();
				this.Close();
			}
			else
				progressBar1.Value = valeur;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Closes the form without calling Calibrate, so the registry is not saved.
			this.Close();
		}
	}
}
