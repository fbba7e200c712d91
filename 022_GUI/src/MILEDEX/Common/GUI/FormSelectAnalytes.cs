/*
 * Shows a dialog of six analyte check boxes, fills them from a list of ReagentsSelected entries
 * and, when OK is pressed, writes each box's state back to the matching entry. The constructor and
 * btnOk_Click both map analyte codes to boxes with the same six string comparisons, so adding an
 * analyte means changing both places. Cancel closes the dialog without touching the list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using MILEDEX.WinCEControls;

namespace MILEDEX.Common.GUI
{
	public class FormSelectAnalytes : Form
	{
		private CheckBoxSound cbAnalyte1;
		private CheckBoxSound cbAnalyte2;
		private CheckBoxSound cbAnalyte3;
		private CheckBoxSound cbAnalyte4;
		private CheckBoxSound cbAnalyte5;
		private CheckBoxSound cbAnalyte6;

		private FormForscusVials formForscusVials;
		private int thePosition;
		private TransparentPanel pnlAnalytes;
		public ColoredButton btnOk;
		public ColoredButton btnCancel;
		private TransparentLabel lblHeader;
		private ArrayList theReagentsSelected ;
		public FormSelectAnalytes(FormForscusVials aForm, int position, ref ArrayList reagentsSelected, string header, bool blockUrea )
		{
			InitializeComponent();
			Height = 568;
			Top = 0;
			
			lblHeader.Text = header;

			formForscusVials = aForm;
			thePosition = position;
			theReagentsSelected = reagentsSelected;

			// Every box starts disabled and unchecked, so an analyte with no entry in the list
			// stays greyed out and counts as not selected.
			foreach( Control c in pnlAnalytes.Controls )
			{
				if( c is CheckBoxSound )
				{
					c.Enabled = false;
					((CheckBox)c).Checked = false;
				}
			}
			foreach(ReagentsSelected r in reagentsSelected)
			{
				if( r.AnalyteCode == "Glucose")
				{
					cbAnalyte1.Enabled =  r.ReagentIsUsed ;
					// A box is ticked when its reagent is not blocked, while Enabled only follows
					// ReagentIsUsed, so a used but blocked reagent shows as an enabled, empty box.
					cbAnalyte1.Checked = !r.Blocked;
					cbAnalyte1.Text = r.AnalyteLocalName; 
				}

                if (r.AnalyteCode == "Lactate")
				{
					cbAnalyte2.Enabled =  r.ReagentIsUsed ;
					cbAnalyte2.Checked = !r.Blocked;
					cbAnalyte2.Text = r.AnalyteLocalName; 
				}

                if (r.AnalyteCode == "Pyruvate")
				{
					cbAnalyte3.Enabled =  r.ReagentIsUsed ;
					cbAnalyte3.Checked = !r.Blocked;
					cbAnalyte3.Text = r.AnalyteLocalName; 
				}

                if (r.AnalyteCode == "Glycerol")
				{
					cbAnalyte4.Enabled =  r.ReagentIsUsed ;
					cbAnalyte4.Checked = !r.Blocked; 
					cbAnalyte4.Text = r.AnalyteLocalName; 
				}

                if (r.AnalyteCode == "Glutamate")
				{
					cbAnalyte5.Enabled =  r.ReagentIsUsed ;
					cbAnalyte5.Checked = !r.Blocked; 
					cbAnalyte5.Text = r.AnalyteLocalName; 
				}

                if (r.AnalyteCode == "Urea")
				{
					// With blockUrea set, the Urea box is hidden and unchecked, so pressing OK
					// marks the Urea entry as blocked.
					if(blockUrea) 
					{
						cbAnalyte6.Visible = false;
						cbAnalyte6.Checked = false;
					}
					else
					{
						cbAnalyte6.Visible = true;
						cbAnalyte6.Enabled =  r.ReagentIsUsed ;
						cbAnalyte6.Checked = !r.Blocked;
						cbAnalyte6.Text = r.AnalyteLocalName;
					}
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.cbAnalyte1 = new MILEDEX.WinCEControls.CheckBoxSound();
			this.lblHeader = new MILEDEX.WinCEControls.TransparentLabel();
			this.cbAnalyte2 = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbAnalyte3 = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbAnalyte4 = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbAnalyte5 = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbAnalyte6 = new MILEDEX.WinCEControls.CheckBoxSound();
			this.btnOk = new MILEDEX.WinCEControls.ColoredButton();
			this.pnlAnalytes = new MILEDEX.WinCEControls.TransparentPanel();
			this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
			// 
			// cbAnalyte1
			// 
            this.cbAnalyte1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbAnalyte1.Location = new System.Drawing.Point(32, 32);
			this.cbAnalyte1.Silent = true;
			this.cbAnalyte1.Size = new System.Drawing.Size(224, 32);
			this.cbAnalyte1.Text = "Glucose";
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = false;
			this.lblHeader.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.lblHeader.Blink = 0;
            this.lblHeader.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.lblHeader.Framed = false;
			this.lblHeader.Location = new System.Drawing.Point(8, 16);
			this.lblHeader.Size = new System.Drawing.Size(616, 32);
			this.lblHeader.Text = "Select analytes for position";
			this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblHeader.Transparent = false;
			// 
			// cbAnalyte2
			// 
            this.cbAnalyte2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbAnalyte2.Location = new System.Drawing.Point(32, 80);
			this.cbAnalyte2.Silent = true;
			this.cbAnalyte2.Size = new System.Drawing.Size(224, 32);
			this.cbAnalyte2.Text = "Lactate";
			// 
			// cbAnalyte3
			// 
            this.cbAnalyte3.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbAnalyte3.Location = new System.Drawing.Point(32, 128);
			this.cbAnalyte3.Silent = true;
			this.cbAnalyte3.Size = new System.Drawing.Size(224, 32);
			this.cbAnalyte3.Text = "Pyruvate";
			// 
			// cbAnalyte4
			// 
            this.cbAnalyte4.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbAnalyte4.Location = new System.Drawing.Point(272, 32);
			this.cbAnalyte4.Silent = true;
			this.cbAnalyte4.Size = new System.Drawing.Size(224, 32);
			this.cbAnalyte4.Text = "Glycerol";
			// 
			// cbAnalyte5
			// 
            this.cbAnalyte5.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbAnalyte5.Location = new System.Drawing.Point(272, 80);
			this.cbAnalyte5.Silent = true;
			this.cbAnalyte5.Size = new System.Drawing.Size(224, 32);
			this.cbAnalyte5.Text = "Glutamate";
			// 
			// cbAnalyte6
			// 
            this.cbAnalyte6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbAnalyte6.Location = new System.Drawing.Point(272, 128);
			this.cbAnalyte6.Silent = true;
			this.cbAnalyte6.Size = new System.Drawing.Size(224, 32);
			this.cbAnalyte6.Text = "Urea";
			// 
			// btnOk
			// 
			this.btnOk.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.btnOk.Blink = 0;
            this.btnOk.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnOk.LastControl = null;
            this.btnOk.Location = new System.Drawing.Point(160, 320);
			this.btnOk.NextControl = this.btnCancel;
			this.btnOk.NormalImage = null;
			this.btnOk.PressedImage = null;
			this.btnOk.RepeatKey = false;
			this.btnOk.Size = new System.Drawing.Size(104, 48);
			this.btnOk.Text = "OK";
			this.btnOk.Type = MILEDEX.WinCEControls.KeyType.OKKey;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// pnlAnalytes
			// 
			this.pnlAnalytes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.pnlAnalytes.Controls.Add(this.cbAnalyte4);
			this.pnlAnalytes.Controls.Add(this.cbAnalyte6);
			this.pnlAnalytes.Controls.Add(this.cbAnalyte1);
			this.pnlAnalytes.Controls.Add(this.cbAnalyte2);
			this.pnlAnalytes.Controls.Add(this.cbAnalyte3);
			this.pnlAnalytes.Controls.Add(this.cbAnalyte5);
			this.pnlAnalytes.Framed = false;
			this.pnlAnalytes.Location = new System.Drawing.Point(56, 80);
			this.pnlAnalytes.Size = new System.Drawing.Size(552, 200);
			this.pnlAnalytes.Transparent = false;

			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.btnCancel.Blink = 0;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnCancel.LastControl = null;
            this.btnCancel.Location = new System.Drawing.Point(352, 320);
			this.btnCancel.NextControl = this.btnOk;
			this.btnCancel.NormalImage = null;
			this.btnCancel.PressedImage = null;
			this.btnCancel.RepeatKey = false;
			this.btnCancel.Size = new System.Drawing.Size(104, 48);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FormSelectAnalytes
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(192)), ((System.Byte)(224)));
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pnlAnalytes);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblHeader);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "FormSelectAnalytes";

		}
		#region event handler methods
		private void btnOk_Click(object sender, EventArgs e)
		{
			CheckBoxSound m = null;

			// Entries are changed in place, so the caller's list holds the new Blocked values
			// afterwards; an entry whose code matches none of the six names keeps its old value.
			foreach(ReagentsSelected r in theReagentsSelected)
			{
				m = null;
                if (r.AnalyteCode == "Glucose") m = cbAnalyte1;
                if (r.AnalyteCode == "Lactate") m = cbAnalyte2;
                if (r.AnalyteCode == "Pyruvate") m = cbAnalyte3;
                if (r.AnalyteCode == "Glycerol") m = cbAnalyte4;
                if (r.AnalyteCode == "Glutamate") m = cbAnalyte5;
                if (r.AnalyteCode == "Urea") m = cbAnalyte6;

				if( m != null )
				{
					r.Blocked = ! m.Checked;
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
	}
}
