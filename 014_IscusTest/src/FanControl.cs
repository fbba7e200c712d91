/*
 * Panel that lets a user switch a fan on and set its speed as a percentage. Toggling the check box
 * sets On, which shows or hides the spinner and label; spinner changes flow into Percent. Both
 * properties report changes through ChangedFan.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IscusTest
{
	/// <summary>
	/// Summary description for FanControl.
	/// </summary>
	public class FanControl : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Raised on every On assignment and every nonzero Percent assignment.
		/// </summary>
		public event ChangedFanEvent ChangedFan;
		
		private System.Windows.Forms.CheckBox cbOn;
		private System.Windows.Forms.Label labelPercent;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool _on;
		/// <summary>
		/// Last nonzero percentage, starting at 100 like the spinner.
		/// </summary>
		private int _percent = 100;
		private System.Windows.Forms.NumericUpDown numericUpDownPercent;

		public virtual void OnChangedFan(EventArgs e)
		{
			if (ChangedFan != null) 
			{
				ChangedFan(this,e);
			}
		}

		public bool On
		{
			get
			{
				return _on;
			}
			set
			{
				_on = value;
				numericUpDownPercent.Visible = value;
				labelPercent.Visible = value;
				this.OnChangedFan(EventArgs.Empty);
			}
		}

		public int Percent
		{
			get
			{
				return _percent;
			}
			set
			{
				// Zero means off: unchecking cbOn drives On to false, and restoring the spinner
				// to, say, 40 fires ValueChanged, setting Percent back to 40.
				if (value == 0)
				{
					cbOn.Checked = false;
					numericUpDownPercent.Value = _percent;
				}
				else
				{
					_percent = value;
					numericUpDownPercent.Value = value;
					this.OnChangedFan(EventArgs.Empty);
				}
			}
		}
		public FanControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code


		private void InitializeComponent()
		{
			this.cbOn = new System.Windows.Forms.CheckBox();
			this.numericUpDownPercent = new System.Windows.Forms.NumericUpDown();
			this.labelPercent = new System.Windows.Forms.Label();
			// 
			// cbOn
			// 
			this.cbOn.Checked = false;
			this.cbOn.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.cbOn.Text = "On";
			this.cbOn.CheckStateChanged += new System.EventHandler(this.cbOn_CheckedChanged);
			// 
			// numericUpDownPercent
			// 
			this.numericUpDownPercent.Increment = new System.Decimal(1);
			this.numericUpDownPercent.Location = new System.Drawing.Point(40, 0);
			this.numericUpDownPercent.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownPercent.Value = new System.Decimal(100);
			this.numericUpDownPercent.ValueChanged += new System.EventHandler(this.numericUpDownPercent_ValueChanged);
			// 
			// labelPercent
			// 
			this.labelPercent.Location = new System.Drawing.Point(88, 0);
			this.labelPercent.Size = new System.Drawing.Size(16, 24);
			this.labelPercent.Text = "%";
			this.labelPercent.Visible = false;
			// 
			// FanControl
			// 
			this.Controls.Add(this.labelPercent);
			this.Controls.Add(this.numericUpDownPercent);
			this.Controls.Add(this.cbOn);
			this.Size = new System.Drawing.Size(104, 24);

		}

		#endregion

		#region Events

		private void cbOn_CheckedChanged(object sender, System.EventArgs e)
		{
			On = cbOn.Checked;
		}
		#endregion

		private void numericUpDownPercent_ValueChanged(object sender, System.EventArgs e)
		{
			Percent = (int)numericUpDownPercent.Value;
		}
	}
}
