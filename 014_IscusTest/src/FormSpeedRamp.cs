using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MILEDEX.WinCEControls;

namespace IscusTest
{
	/// <summary>
	/// Asks for the speed, and the ramp where the motor has one, of one motor. Form1 sets the
	/// limits, the values, the caption and the ramp's visibility before ShowDialog and reads the
	/// values back when it returns OK.
	/// </summary>
	public class FormSpeedRamp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelSpeed;
		public MILEDEX.WinCEControls.SIPNumUpDown sipNumericUpDownSpeed;
		public MILEDEX.WinCEControls.TransparentLabel transparentLabelRamp;
		public MILEDEX.WinCEControls.SIPNumUpDown sipNumericUpDownRamp;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FormSpeedRamp()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelSpeed = new System.Windows.Forms.Label();
			this.sipNumericUpDownSpeed = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.transparentLabelRamp = new MILEDEX.WinCEControls.TransparentLabel();
			this.sipNumericUpDownRamp = new MILEDEX.WinCEControls.SIPNumUpDown();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelSpeed
			// 
			this.labelSpeed.Location = new System.Drawing.Point(8, 8);
			this.labelSpeed.Name = "labelSpeed";
			this.labelSpeed.Size = new System.Drawing.Size(100, 24);
			this.labelSpeed.Text = "Speed";
			// 
			// sipNumericUpDownSpeed
			// 
			this.sipNumericUpDownSpeed.Location = new System.Drawing.Point(112, 8);
			this.sipNumericUpDownSpeed.Name = "sipNumericUpDownSpeed";
			this.sipNumericUpDownSpeed.Size = new System.Drawing.Size(200, 48);
			// 
			// transparentLabelRamp
			// 
			this.transparentLabelRamp.Location = new System.Drawing.Point(8, 64);
			this.transparentLabelRamp.Name = "transparentLabelRamp";
			this.transparentLabelRamp.Size = new System.Drawing.Size(100, 24);
			this.transparentLabelRamp.Text = "Ramp";
			this.transparentLabelRamp.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// sipNumericUpDownRamp
			// 
			this.sipNumericUpDownRamp.Location = new System.Drawing.Point(112, 64);
			this.sipNumericUpDownRamp.Name = "sipNumericUpDownRamp";
			this.sipNumericUpDownRamp.Size = new System.Drawing.Size(200, 48);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(112, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(96, 32);
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(216, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 32);
			this.buttonCancel.Text = "Cancel";
			// 
			// FormSpeedRamp
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(320, 160);
			this.Controls.Add(this.labelSpeed);
			this.Controls.Add(this.sipNumericUpDownSpeed);
			this.Controls.Add(this.transparentLabelRamp);
			this.Controls.Add(this.sipNumericUpDownRamp);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "FormSpeedRamp";
			this.Text = "FormSpeedRamp";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
