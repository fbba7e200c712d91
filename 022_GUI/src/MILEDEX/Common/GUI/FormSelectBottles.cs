/*
 * Lets the user pick the content of one cassette bottle position from a combo box and, when OK is
 * pressed, passes the choice to a FormCassetteCode through SetBottlePositionContent and
 * SetLinearityInterval. The constructor fills the list, sets the starting selection and then
 * decides from position, cassetteIsOK and isUSA which controls are editable or shown. Changing the
 * selection re-runs the linearity panel and new-bottle rules.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MILEDEX.WinCEControls;

namespace MILEDEX.Common.GUI
{
	public class FormSelectBottles : FormWithTryAction
	{
		private ComboBoxSound cbSelectBottle;
		private ColoredButton btnOK;
		private ColoredButton btnCancel;
		private TransparentLabel transparentLabel1;
		private FormCassetteCode frmCassetteCode;
		private TransparentPanel panelLinearityInterval;
		private RadioButtonSound rbNormalInterval;
		private RadioButtonSound rbPreclinicalInterval;
		private System.Windows.Forms.Label label1;
		private CheckBoxSound cbNewBottle;
		int Position;
		private CheckBoxSound cbBottleInserted;
		int Selection;
		public FormSelectBottles(FormCassetteCode f, int position, string text, int selection, string[] cbStrings, bool cassetteIsOK, int currentLinearityInterval, bool isUSA )
		{
			InitializeComponent();

			frmCassetteCode = f;
			Position = position;
			transparentLabel1.Text = string.Format( text, position );

			foreach(string s in (string[])cbStrings)
			{
				cbSelectBottle.Items.Add( s );
			}

			// Selection must be stored before SelectedIndex is set, because setting the index can
			// raise SelectedIndexChanged, whose new-bottle rule compares against Selection.
			Selection = selection;
			cbSelectBottle.SelectedIndex = selection;
			
			if(isUSA)
			{
				cbSelectBottle.Enabled = false;
				panelLinearityInterval.Visible = false;
			}
			else
			{
				switch( currentLinearityInterval )
				{
					case 0:
						rbNormalInterval.Checked = true;
						break;
					case 1:
						rbPreclinicalInterval.Checked = true;
						break;
					default:
						rbNormalInterval.Checked = false;
						rbPreclinicalInterval.Checked = false;
						break;
				}
			}

			if( cassetteIsOK )
			{
				switch( position )
				{
					case 1: case 2: case 3: case 4: case 5: case 6:
						cbSelectBottle.Enabled = false;
						break;
					case 7: case 8:
						if( ! isUSA )
						{
							cbSelectBottle.Enabled = true;
						}
						break;
					default:
						if( ! isUSA )
						{
							cbSelectBottle.Enabled = true;
						}
						break;
				}
			}
			// This runs after the selection event, so position 6 hides the linearity panel
			// whatever the selected item made it.
			if( position == 6 )
			{
				panelLinearityInterval.Visible = false;
			}
			else if( ! isUSA )
			{
				SetLinearityPanelVisibility( selection ); 
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.cbSelectBottle = new MILEDEX.WinCEControls.ComboBoxSound();
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
			this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.panelLinearityInterval = new MILEDEX.WinCEControls.TransparentPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.rbPreclinicalInterval = new MILEDEX.WinCEControls.RadioButtonSound();
			this.rbNormalInterval = new MILEDEX.WinCEControls.RadioButtonSound();
			this.cbNewBottle = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbBottleInserted = new MILEDEX.WinCEControls.CheckBoxSound();

			// 
			// cbSelectBottle
			// 
            this.cbSelectBottle.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular);
			this.cbSelectBottle.Location = new System.Drawing.Point(136, 72);
			this.cbSelectBottle.Silent = true;
			this.cbSelectBottle.Size = new System.Drawing.Size(256, 39);
			this.cbSelectBottle.SelectedIndexChanged += new System.EventHandler(this.cbSelectBottle_SelectedIndexChanged);
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.transparentLabel1.Blink = 0;
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Location = new System.Drawing.Point(48, 24);
			this.transparentLabel1.Size = new System.Drawing.Size(448, 32);
			this.transparentLabel1.Text = "Select bottle content for position 1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel1.Transparent = false;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.btnOK.Blink = 0;
            this.btnOK.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnOK.LastControl = null;
			this.btnOK.Location = new System.Drawing.Point(96, 264);
			this.btnOK.NextControl = this.btnCancel;
			this.btnOK.NormalImage = null;
			this.btnOK.PressedImage = null;
			this.btnOK.RepeatKey = false;
			this.btnOK.Size = new System.Drawing.Size(120, 48);
			this.btnOK.Text = "OK";
			this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.btnCancel.Blink = 0;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
			this.btnCancel.LastControl = null;
			this.btnCancel.Location = new System.Drawing.Point(312, 264);
			this.btnCancel.NextControl = this.btnOK;
			this.btnCancel.NormalImage = null;
			this.btnCancel.PressedImage = null;
			this.btnCancel.RepeatKey = false;
			this.btnCancel.Size = new System.Drawing.Size(120, 48);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panelLinearityInterval
			// 
			this.panelLinearityInterval.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.panelLinearityInterval.Controls.Add(this.label1);
			this.panelLinearityInterval.Controls.Add(this.rbPreclinicalInterval);
			this.panelLinearityInterval.Controls.Add(this.rbNormalInterval);
			this.panelLinearityInterval.Framed = false;
			this.panelLinearityInterval.Location = new System.Drawing.Point(136, 160);
			this.panelLinearityInterval.Size = new System.Drawing.Size(256, 80);
			this.panelLinearityInterval.Transparent = false;
			// 
			// label1
			// 
            this.label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(40, 8);
			this.label1.Size = new System.Drawing.Size(184, 32);
			this.label1.Text = "Linearity Interval";
			// 
			// rbPreclinicalInterval
			// 
            this.rbPreclinicalInterval.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.rbPreclinicalInterval.Location = new System.Drawing.Point(176, 48);
			this.rbPreclinicalInterval.Silent = true;
			this.rbPreclinicalInterval.Size = new System.Drawing.Size(72, 20);
			this.rbPreclinicalInterval.Text = "Low";
			// 
			// rbNormalInterval
			// 
            this.rbNormalInterval.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.rbNormalInterval.Location = new System.Drawing.Point(24, 48);
			this.rbNormalInterval.Silent = true;
			this.rbNormalInterval.Text = "Normal";
			// 
			// cbNewBottle
			// 
            this.cbNewBottle.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbNewBottle.Location = new System.Drawing.Point(128, 128);
			this.cbNewBottle.Silent = true;
			this.cbNewBottle.Size = new System.Drawing.Size(176, 20);
			this.cbNewBottle.Text = "New bottle";
			// 
			// cbBottleInserted
			// 
            this.cbBottleInserted.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.cbBottleInserted.Location = new System.Drawing.Point(312, 128);
			this.cbBottleInserted.Silent = true;
			this.cbBottleInserted.Size = new System.Drawing.Size(216, 20);
			this.cbBottleInserted.Text = "Bottle inserted";
			// 
			// FormSelectBottles
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(530, 320);
			this.ControlBox = false;
			this.Controls.Add(this.cbBottleInserted);
			this.Controls.Add(this.cbNewBottle);
			this.Controls.Add(this.panelLinearityInterval);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.cbSelectBottle);
            this.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.Location = new System.Drawing.Point(100, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Select Bottle Content";

		}
		#region event handler methods
		private void btnOK_Click(object sender, EventArgs e)
		{
			if( cbSelectBottle.SelectedIndex > -1 )
			{
				if( cbBottleInserted.Checked )
				{
					// The item index is cast straight to EnumReagentType, so the combo box items
					// must follow the enum's numeric order.
					EnumReagentType theType = (EnumReagentType) cbSelectBottle.SelectedIndex;
					frmCassetteCode.SetBottlePositionContent( Position, theType, cbNewBottle.Checked);
					// The interval is recorded only while the panel shows; if neither radio button
					// is checked, nothing is sent.
					if( panelLinearityInterval.Visible )
					{
						if( rbNormalInterval.Checked )
						{
							frmCassetteCode.SetLinearityInterval( theType, "Normal" );
						}
						if( rbPreclinicalInterval.Checked )
						{
							frmCassetteCode.SetLinearityInterval( theType, "PreClinical" );
						}
					}
				}
				else
				{
					// When the bottle is not marked as inserted, the position is cleared to
					// Unknown and never flagged as new.
					EnumReagentType theType = EnumReagentType.Unknown;
					frmCassetteCode.SetBottlePositionContent( Position, theType, false);
				}
			}
			// With no item selected (index -1), the form just closes and records nothing.
			Close();
		}

		private void SetLinearityPanelVisibility( int selection )
		{
			switch( selection )
			{
				case 1: case 2: case 3: case 4:
					panelLinearityInterval.Visible = true;
					break;
				case 5: case 6:
					panelLinearityInterval.Visible = false;
					break;
				default:
					panelLinearityInterval.Visible = false;
					break;
			}
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		private void SetNewBottleVisibility( int selection )
		{
			if( selection == 0)
			{
				cbNewBottle.Visible = false;
				cbNewBottle.Checked = false;
			}
			// Example: started at item 2, picking 3 shows the box ticked and going back to 2 shows
			// it unticked; started at item 0, any pick keeps it hidden but ticked.
			if( selection != Selection && Selection != 0 )
			{
				cbNewBottle.Visible = true;
				cbNewBottle.Checked = true;
			}
			else
			{
				if( Selection == 0 )
				{
					cbNewBottle.Visible = false;
					cbNewBottle.Checked = true;
				}
				else
				{
					if( selection == Selection )
					{
						cbNewBottle.Visible = true;
						cbNewBottle.Checked = false;
					}
				}
			}
		}

		private void cbSelectBottle_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetLinearityPanelVisibility( cbSelectBottle.SelectedIndex );
			SetNewBottleVisibility( cbSelectBottle.SelectedIndex );

		}
	}
}
