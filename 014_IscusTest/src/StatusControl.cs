/*
 * A small panel with two check boxes that shows the state of one position. The left box carries
 * the caption, and the narrow red box on its right carries the dynamic state.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IscusTest
{
	/// <summary>
	/// Summary description for StatusControl.
	/// </summary>
	public class StatusControl : System.Windows.Forms.Panel
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.CheckBox cbStaticStatus;
		private System.Windows.Forms.CheckBox cbDynamicStatus;
		private bool _staticStatus;
		private bool _dynamicStatus;

		private string _text = "";
		/// <summary>
		/// Each setter stores the value and also checks the matching box, so the field and the
		/// display stay in step.
		/// </summary>
		public bool StaticStatus{
			get{
				return _staticStatus;
			}
			set {
				_staticStatus = value;
				cbStaticStatus.Checked = value;
			}
		}
		public bool DynamicStatus{
			get{
				return _dynamicStatus;
			}
			set {
				_dynamicStatus = value;
				cbDynamicStatus.Checked = value;
			}
		}

		/// <summary>
		/// Replaces the default "Vial 1" label of the left box.
		/// </summary>
		public string Caption {
			get {
				return _text;
			}
			set {
				_text = value;
				cbStaticStatus.Text = _text;
			}
		}

		/// <summary>
		/// The designer code disables the panel, so users cannot toggle the boxes; only code
		/// changes them.
		/// </summary>
		public StatusControl()
		{
				InitializeComponent();
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbStaticStatus = new System.Windows.Forms.CheckBox();
			this.cbDynamicStatus = new System.Windows.Forms.CheckBox();
			// 
			// cbStaticStatus
			// 
			this.cbStaticStatus.Size = new System.Drawing.Size(52, 24);
			this.cbStaticStatus.Text = "Vial 1";
			// 
			// cbDynamicStatus
			// 
			this.cbDynamicStatus.BackColor = System.Drawing.Color.Red;
			this.cbDynamicStatus.ForeColor = System.Drawing.Color.Red;
			this.cbDynamicStatus.Location = new System.Drawing.Point(52, 0);
			this.cbDynamicStatus.Size = new System.Drawing.Size(20, 24);
			// 
			// StatusControl
			// 
			this.Controls.Add(this.cbDynamicStatus);
			this.Controls.Add(this.cbStaticStatus);
			this.Enabled = false;
			this.Size = new System.Drawing.Size(72, 24);

		}
	}
}
