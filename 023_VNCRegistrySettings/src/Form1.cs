/*
 * Mirrors the StartWinVNC registry value in a checkbox: the constructor reads it once, and each
 * later change writes 1 or 0 back and calls OS_Access.SaveRegistry. The Hosts button opens
 * FormHosts modally, and Close ends the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MILEDEX.OSAccess;

namespace VNCRegistrySettings
{
	/// <summary>
	/// The settings window: whether the analyzer starts the VNC server (HKLM\Ident StartWinVNC,
	/// read when the analyzer starts) and the hosts table in FormHosts.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region Class members

		private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
		private System.Windows.Forms.CheckBox cbStartWinVNC;
		private System.Windows.Forms.Button btnHosts;
		private System.Windows.Forms.Button btnClose;
		#endregion Class Members

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// A missing value reads as 0, as the analyzer reads it. The handler is added after
			// this, so showing the setting writes nothing.
			cbStartWinVNC.Checked = Convert.ToBoolean(Registry.GetValue(
				@"HKEY_LOCAL_MACHINE\" + OS_Access.IDENT_KEY, OS_Access.STARTWINVNC, (object)0));
			cbStartWinVNC.CheckedChanged += new EventHandler(this.cbStartWinVNC_CheckedChanged);
		}

		#region Control events

		private void cbStartWinVNC_CheckedChanged(object sender, EventArgs e)
		{
			// The value is written as soon as the checkbox changes, with no confirm or undo step,
			// as 1 or 0, the form the constructor reads back.
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + OS_Access.IDENT_KEY,
				OS_Access.STARTWINVNC, cbStartWinVNC.Checked ? 1 : 0);
			// Runs after every write, so each toggle is handed to OS_Access.SaveRegistry straight
			// away.
			OS_Access.SaveRegistry();
		}

		private void btnHosts_Click(object sender, EventArgs e)
		{
			// ShowDialog blocks this form until FormHosts closes. This form is passed to its
			// constructor.
			new FormHosts(this).ShowDialog();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// The form has no border or control box, so this button is its visible way to close.
			this.Close();
		}
		#endregion Control events

		#region Designer generated code

		/// <summary>
		/// This function is required for designer support - do not modify
		/// the contents of this function.
		/// </summary>
		private void InitializeComponent()
		{
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.cbStartWinVNC = new System.Windows.Forms.CheckBox();
			this.btnHosts = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.Blink = 0;
			this.transparentLabel1.Font = new Font("Arial", 16F, FontStyle.Regular);
			this.transparentLabel1.FrameColor = Color.Black;
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Location = new Point(258, 15);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new Size(284, 31);
			this.transparentLabel1.Text = "VNC Registry Settings";
			this.transparentLabel1.TextAlign = ContentAlignment.TopCenter;
			this.transparentLabel1.Transparent = false;
			// 
			// cbStartWinVNC
			// 
			this.cbStartWinVNC.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.cbStartWinVNC.Location = new Point(33, 67);
			this.cbStartWinVNC.Name = "cbStartWinVNC";
			this.cbStartWinVNC.Size = new Size(443, 35);
			this.cbStartWinVNC.TabIndex = 1;
			this.cbStartWinVNC.Text = "Start WinVNC with the analyzer";
			// 
			// btnHosts
			// 
			this.btnHosts.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.btnHosts.Location = new Point(505, 67);
			this.btnHosts.Name = "btnHosts";
			this.btnHosts.Size = new Size(199, 35);
			this.btnHosts.TabIndex = 2;
			this.btnHosts.Text = "Hosts";
			this.btnHosts.Click += new EventHandler(this.btnHosts_Click);
			// 
			// btnClose
			// 
			this.btnClose.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.btnClose.Location = new Point(505, 381);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(199, 35);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// Form1
			// 
			this.ClientSize = new Size(800, 600);
			this.ControlBox = false;
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnHosts);
			this.Controls.Add(this.cbStartWinVNC);
			this.Controls.Add(this.transparentLabel1);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "VNC Registry Settings";
			this.ResumeLayout(false);
		}
		#endregion Designer generated code
	}
}
