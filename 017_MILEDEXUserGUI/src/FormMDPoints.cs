/*
 * Lets the user hide or unhide individual points of one graph series and then applies the choices
 * to the graphs. Setup fills the list with copies of the series points, so hide and unhide edits
 * change only the copies and Cancel discards them. OK copies each changed flag back to the series
 * point at the same index, passes the point to the graphs form, redraws all graphs and returns to
 * the graphs screen. This index matching relies on the list keeping the series order throughout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using MILEDEX.WinCEControls;
using MILEDEX.SeriesBase;
using MILEDEX.Common;

namespace MILEDEX.UserGUI
{
	/// <summary>
	/// Manual MD-points are choosen here.
	/// </summary>
	public class FormMDPoints : FormWithTryAction, IForscusForms
	{
		private MILEDEX.WinCEControls.TransparentPanel transparentPanel1;
		private MILEDEX.WinCEControls.RadioButtonSound rbUnhidePoint;
		private MILEDEX.WinCEControls.TransparentLabel lblHeader;
		private MILEDEX.WinCEControls.ColoredButton btnOK;
		private MILEDEX.WinCEControls.CheckBoxSound cbSaveInDatabase;
		private MILEDEX.WinCEControls.ColoredButton btnCancel;
		private MILEDEX.WinCEControls.CheckBoxSound cbApplyToVials;
		private MILEDEX.WinCEControls.RadioButtonSound rbHidePoint;
		/// <summary>
		/// Series whose points are listed and written back on OK; list item i corresponds to
		/// theXYPoints[i].
		/// </summary>
		private MILEDEX.WinCEControls.XYSeries theXYSeries;
		private FormGraphs formGraphs;
		private int Curve;
		private MILEDEX.WinCEControls.ListBoxOwnerDrawn lbMDPoints;
		private string patientID;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblExtra;
		private FormInitial formInitial;

		/// <summary>
		/// Setup reads formGraphs.formInitial, so formGraphs must be assigned before it runs.
		/// </summary>
		public FormMDPoints(FormGraphs f, FormInitial fi, int curve, MILEDEX.WinCEControls.XYSeries xySeries, string theAnalyte, string theUnit, string patID)
		{
			InitializeComponent();
			formGraphs = f;
			formInitial = fi;
			Setup(curve, xySeries, theAnalyte, theUnit, patID);
			formGraphs.formInitial.SetFormAttributes(this, FormInitial.FormMan.FormAttributes.Forscus);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMDPoints));
			this.transparentPanel1 = new MILEDEX.WinCEControls.TransparentPanel();
			this.rbHidePoint = new MILEDEX.WinCEControls.RadioButtonSound();
			this.rbUnhidePoint = new MILEDEX.WinCEControls.RadioButtonSound();
			this.lblHeader = new MILEDEX.WinCEControls.TransparentLabel();
			this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
			this.cbApplyToVials = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbSaveInDatabase = new MILEDEX.WinCEControls.CheckBoxSound();
			this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.lbMDPoints = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblExtra = new System.Windows.Forms.Label();
			this.transparentPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// transparentPanel1
			// 
			resources.ApplyResources(this.transparentPanel1, "transparentPanel1");
			this.transparentPanel1.BackColor =  System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentPanel1.Controls.Add(this.rbHidePoint);
			this.transparentPanel1.Controls.Add(this.rbUnhidePoint);
			this.transparentPanel1.Frame = MILEDEX.WinCEControls.FrameType.Box;
			this.transparentPanel1.Framed = false;
			this.transparentPanel1.Name = "transparentPanel1";
			this.transparentPanel1.PenColor =  System.Drawing.Color.Black;
			this.transparentPanel1.Transparent = false;
			// 
			// rbHidePoint
			// 
			resources.ApplyResources(this.rbHidePoint, "rbHidePoint");
			this.rbHidePoint.Name = "rbHidePoint";
			this.rbHidePoint.PenColor =  System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.rbHidePoint.Silent = false;
			this.rbHidePoint.Click += new System.EventHandler(this.rbHidePoint_Click);
			// 
			// rbUnhidePoint
			// 
			resources.ApplyResources(this.rbUnhidePoint, "rbUnhidePoint");
			this.rbUnhidePoint.Name = "rbUnhidePoint";
			this.rbUnhidePoint.PenColor =  System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.rbUnhidePoint.Silent = false;
			this.rbUnhidePoint.Click += new System.EventHandler(this.rbUnhidePoint_Click);
			// 
			// lblHeader
			// 
			resources.ApplyResources(this.lblHeader, "lblHeader");
			this.lblHeader.AutoSize = false;
			this.lblHeader.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.lblHeader.Blink = 0;
			this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.lblHeader.FrameColor = System.Drawing.Color.Black;
			this.lblHeader.Framed = false;
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblHeader.Transparent = false;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.btnOK.BackColorControl = null;
			this.btnOK.Blink = 0;
			this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnOK.LastControl = null;
			this.btnOK.MultipleLines = false;
			this.btnOK.Name = "btnOK";
			this.btnOK.NextControl = null;
			this.btnOK.NormalImage = (System.Drawing.Image)resources.GetObject("btnOK.NormalImage");
			this.btnOK.PressedImage = (System.Drawing.Image)resources.GetObject("btnOK.PressedImage");
			this.btnOK.RepeatKey = false;
			this.btnOK.Transparent = true;
			this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// cbApplyToVials
			// 
			resources.ApplyResources(this.cbApplyToVials, "cbApplyToVials");
			this.cbApplyToVials.Name = "cbApplyToVials";
			this.cbApplyToVials.PenColor =  System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.cbApplyToVials.Silent = false;
			// 
			// cbSaveInDatabase
			// 
			resources.ApplyResources(this.cbSaveInDatabase, "cbSaveInDatabase");
			this.cbSaveInDatabase.Checked = true;
			this.cbSaveInDatabase.CheckState = CheckState.Checked;
			this.cbSaveInDatabase.Name = "cbSaveInDatabase";
			this.cbSaveInDatabase.PenColor =  System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.cbSaveInDatabase.Silent = false;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.btnCancel.BackColorControl = null;
			this.btnCancel.Blink = 0;
			this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnCancel.LastControl = null;
			this.btnCancel.MultipleLines = false;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.NextControl = null;
			this.btnCancel.NormalImage = (System.Drawing.Image)resources.GetObject("btnCancel.NormalImage");
			this.btnCancel.PressedImage = (System.Drawing.Image)resources.GetObject("btnCancel.PressedImage");
			this.btnCancel.RepeatKey = false;
			this.btnCancel.Transparent = true;
			this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CloseKey;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbMDPoints
			// 
			resources.ApplyResources(this.lbMDPoints, "lbMDPoints");
			this.lbMDPoints.AutoSize = false;
			this.lbMDPoints.BackColor = System.Drawing.Color.White;
			this.lbMDPoints.BorderColor = System.Drawing.Color.Black;
			this.lbMDPoints.BorderStyle = BorderStyle.FixedSingle;
			this.lbMDPoints.ForeColor = System.Drawing.Color.Black;
			this.lbMDPoints.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.lbMDPoints.InhibitIndexChangeDelegate = false;
			this.lbMDPoints.LoosingFocus = false;
			this.lbMDPoints.MarkedIndex = -1;
			this.lbMDPoints.MaxShownItems = 17;
			this.lbMDPoints.Name = "lbMDPoints";
			this.lbMDPoints.OriginalWidth = 470;
			this.lbMDPoints.SelectedIndex = -1;
			this.lbMDPoints.Silent = false;
			this.lbMDPoints.SelectedIndexChanged += new System.EventHandler(this.lbMDPoints_SelectedIndexChanged);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			// 
			// lblExtra
			// 
			resources.ApplyResources(this.lblExtra, "lblExtra");
			this.lblExtra.Name = "lblExtra";
			// 
			// FormMDPoints
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.ControlBox = false;
			this.Controls.Add(this.lblExtra);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lbMDPoints);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cbSaveInDatabase);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.transparentPanel1);
			this.Controls.Add(this.cbApplyToVials);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMDPoints";
			this.GotFocus += new System.EventHandler(this.FormMDPoints_GotFocus);
			this.transparentPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion		

		private void lbMDPoints_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so the radio buttons are updated only
			// for a real selection.
			if(lbMDPoints.SelectedIndex > -1)
			{
				XYPointMD xyPoint = lbMDPoints.SelectedItem as XYPointMD;
				rbHidePoint.Checked = xyPoint.Hidden;
				rbUnhidePoint.Checked = !xyPoint.Hidden;
			}
		}

		public void Setup(int curve, MILEDEX.WinCEControls.XYSeries xySeries, string theAnalyte,string theUnit, string patID)
		{
			theXYSeries = xySeries;
			Curve = curve;
			// The analyte name is localized through the resource key "str" plus the analyte.
			theAnalyte = formGraphs.formInitial.LocRM.GetString("str" + theAnalyte);
			patientID = patID;
			lblHeader.Text = string.Format(formGraphs.formInitial.LocRM.GetString("strMDPointsFormHeader"), patID, xySeries.theSeries.CatheterLocation, theAnalyte);
			lbMDPoints.BeginUpdate();
			try
			{
                lbMDPoints.Items.Clear();
                // Each point is copied rather than shared, so edits stay local until OK; an
                // element that is not an XYPointMD throws here.
                foreach (XYPointMD xyPoint in theXYSeries.theSeries.theXYPoints)
                {
                    XYPointMD newPointMD = new XYPointMD(xyPoint.Time, xyPoint.Concentration, theUnit, xyPoint.AttemptNo, xyPoint.SampleStatus,
                        xyPoint.RecordingIdentityDB, xyPoint.VialID);
                    newPointMD.Hidden = xyPoint.Hidden;
                    lbMDPoints.Items.Add(newPointMD);
                }
				if(theXYSeries.LastSelectedPoint != null)
				{
					for(int i = 0; i < lbMDPoints.Items.Count; i++)
					{
						// The last point selected on the graph is found with Equals against the
						// copies and becomes the initial selection.
						if(theXYSeries.LastSelectedPoint.Equals(lbMDPoints.Items[i]))
						{
							lbMDPoints.SelectedIndex = i;
							break;
						}
					}
				}
			}
			finally
			{
				lbMDPoints.EndUpdate();
			}
			
			// For a calculated series, the hide/unhide panel and the apply-to-vials box are not
			// shown.
			cbApplyToVials.Visible = !theXYSeries.theSeries.Calculated;
			transparentPanel1.Visible = !theXYSeries.theSeries.Calculated;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			formInitial.DoShow(formInitial.formGraphs);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			for(int i = 0; i < lbMDPoints.Items.Count; i ++)
			{
                // With apply-to-vials checked, every point is sent on; otherwise only points whose
                // flag changed are. For example, with three points and only the second toggled,
                // there is one call.
                if (cbApplyToVials.Checked || ((XYPointMD)lbMDPoints.Items[i]).Hidden != ((XYPointMD)theXYSeries.theSeries.theXYPoints[i]).Hidden)
				{
                    ((XYPointMD)theXYSeries.theSeries.theXYPoints[i]).Hidden = ((XYPointMD)lbMDPoints.Items[i]).Hidden;
                    formGraphs.SetHiddenAttributesForPoint(new PatientIdentifier(patientID), theXYSeries.theSeries.CatheterLocation, (XYPointMD)lbMDPoints.Items[i], cbSaveInDatabase.Checked, cbApplyToVials.Checked);
				}
			}

			formGraphs.SetAllGraphs(false, false);			
			// Reuses the Cancel path to hide this form and show the graphs form.
			btnCancel_Click(sender, e);
		}

		private void rbHidePoint_Click(object sender, System.EventArgs e)
		{
			if(lbMDPoints.SelectedIndex > -1)
			{
				int index = lbMDPoints.SelectedIndex;
				XYPointMD xyPoint = lbMDPoints.SelectedItem as XYPointMD;
				xyPoint.Hidden = rbHidePoint.Checked;

				// The same object is reinserted at its old index, so the order still matches the
				// series and the selection is restored.
				lbMDPoints.Items.RemoveAt(index);
				lbMDPoints.Items.Insert(index, xyPoint);
				lbMDPoints.SelectedIndex = index;
				lbMDPoints.Invalidate();

			}
		}

		private void rbUnhidePoint_Click(object sender, System.EventArgs e)
		{
			if(lbMDPoints.SelectedIndex > -1)
			{
				int index = lbMDPoints.SelectedIndex;
				XYPointMD xyPoint = lbMDPoints.SelectedItem as XYPointMD;
				// The flag is the inverse of the unhide button, so both buttons set Hidden
				// consistently.
				xyPoint.Hidden = !rbUnhidePoint.Checked;

				lbMDPoints.Items.RemoveAt(index);
				lbMDPoints.Items.Insert(index, xyPoint);
				lbMDPoints.SelectedIndex = index;
			}
		}

		/// <summary>
		/// The status area is disabled whenever this form gains focus.
		/// </summary>
		private void FormMDPoints_GotFocus(object sender, System.EventArgs e)
		{
			formGraphs.formInitial.FormStatusEnable(false);
		}

		#region IForscusForms Members

		public void OnShowForm()
		{
			formInitial.FormStatusEnable(false);
			// Records this dialog as the last one shown.
			formInitial.SetLastDialog(DialogForm.DialogFormMDPoints);
		}

        public void Activate() { }

		#endregion
	}
}
