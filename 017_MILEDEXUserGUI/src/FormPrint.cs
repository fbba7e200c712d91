/*
 * Shows a list of patient-data lines with an OK button and a Print button. The constructor and
 * UpdatePatientData fill the list and record which screen the form was opened from. OnShowForm
 * disables the status bar and records this form as the last dialog. OK clears the list and returns
 * to the screen it was opened from, either the parameters screen or the graphs screen. Print
 * either calls formGraphs.InvokedPrint directly or first goes through the CLIA state in
 * FormInitial.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using MILEDEX.WinCEControls;
using MILEDEX.OSAccess;

namespace MILEDEX.UserGUI
{
	#region FormPrint

	public class FormPrint : System.Windows.Forms.Form, IForscusForms
	{
		#region Members

		public bool AlarmOff;
		private DateTime AlarmOffTime = DateTime.MinValue;
		public TimeSpan AlarmOffTimeInterval = new TimeSpan(0, 0, 120);
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
		private ColoredButton coloredButtonOK;
		public bool WantsFocus;
		private FormInitial formInitial;
		private ColoredButton coloredButtonPrint;
		private DateTime lastShowTime = DateTime.MinValue;
		public bool IsDisplayingMessageBox;
		public Form ModalDialog;
		private MILEDEX.WinCEControls.ListBoxOwnerDrawn listBoxPatientData;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Set by UpdatePatientData. Chooses which screen, and which status tab, the OK button
		/// returns to.
		/// </summary>
		private bool FromPrintTabInIscusParameters;
		private DialogForm lastDialog;

		private ArrayList theAddedLines = new ArrayList();

		#endregion Members

		#region Constructors

		public FormPrint(FormInitial f, ArrayList patientData, bool fromPrintTabInIscusParameters)
		{
			InitializeComponent();
			// This runs before formInitial is assigned, which works because UpdatePatientData only
			// touches the list box and the flag.
			UpdatePatientData(patientData, fromPrintTabInIscusParameters);
			this.formInitial = f;
			// The size is set after InitializeComponent, so it overrides any size applied from the
			// resources.
			this.Width = 786;
			this.Height = 517;
		}

		#endregion Constructors

		#region Methods

		public void UpdatePatientData(ArrayList patientData, bool fromPrintTabInIscusParameters)
		{
			this.FromPrintTabInIscusParameters = fromPrintTabInIscusParameters;
			// EndUpdate sits in the finally block, so the list box resumes drawing even if reading
			// patientData or adding an item throws, for example on a null list.
			this.listBoxPatientData.BeginUpdate();
			try
			{
				this.listBoxPatientData.Items.Clear();
				for (int i = 0; i < patientData.Count; i++)
				{
					this.listBoxPatientData.Items.Add(patientData[i]);
				}
			}
			finally
			{
				this.listBoxPatientData.EndUpdate();
			}
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrint));
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.coloredButtonOK = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonPrint = new MILEDEX.WinCEControls.ColoredButton();
			this.listBoxPatientData = new MILEDEX.WinCEControls.ListBoxOwnerDrawn();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// transparentLabel1
			// 
			resources.ApplyResources(this.transparentLabel1, "transparentLabel1");
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabel1.Blink = 0;
			this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel1.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel1.Transparent = false;
			// 
			// coloredButtonOK
			// 
			resources.ApplyResources(this.coloredButtonOK, "coloredButtonOK");
			this.coloredButtonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonOK.BackColorControl = null;
			this.coloredButtonOK.Blink = 0;
			this.coloredButtonOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonOK.LastControl = null;
			this.coloredButtonOK.MultipleLines = false;
			this.coloredButtonOK.Name = "coloredButtonOK";
			this.coloredButtonOK.NextControl = this.coloredButtonPrint;
			this.coloredButtonOK.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.NormalImage")));
			this.coloredButtonOK.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonOK.PressedImage")));
			this.coloredButtonOK.RepeatKey = false;
			this.coloredButtonOK.Transparent = true;
			this.coloredButtonOK.Type = MILEDEX.WinCEControls.KeyType.UpKey;
			this.coloredButtonOK.Click += new System.EventHandler(this.coloredButtonOK_Click);
			// 
			// coloredButtonPrint
			// 
			resources.ApplyResources(this.coloredButtonPrint, "coloredButtonPrint");
			this.coloredButtonPrint.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonPrint.BackColorControl = null;
			this.coloredButtonPrint.Blink = 0;
			this.coloredButtonPrint.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonPrint.LastControl = null;
			this.coloredButtonPrint.MultipleLines = false;
			this.coloredButtonPrint.Name = "coloredButtonPrint";
			this.coloredButtonPrint.NextControl = null;
			this.coloredButtonPrint.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.NormalImage")));
			this.coloredButtonPrint.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonPrint.PressedImage")));
			this.coloredButtonPrint.RepeatKey = false;
			this.coloredButtonPrint.Transparent = true;
			this.coloredButtonPrint.Type = MILEDEX.WinCEControls.KeyType.DownKey;
			this.coloredButtonPrint.Click += new System.EventHandler(this.coloredButtonPrint_Click);
			// 
			// listBoxPatientData
			// 
			resources.ApplyResources(this.listBoxPatientData, "listBoxPatientData");
			this.listBoxPatientData.AutoSize = false;
			this.listBoxPatientData.BackColor = System.Drawing.Color.White;
			this.listBoxPatientData.BorderColor = System.Drawing.Color.Black;
			this.listBoxPatientData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxPatientData.ForeColor = System.Drawing.Color.Black;
			this.listBoxPatientData.Indicator = MILEDEX.WinCEControls.IndicatorEnum.None;
			this.listBoxPatientData.InhibitIndexChangeDelegate = false;
			this.listBoxPatientData.LoosingFocus = false;
			this.listBoxPatientData.MarkedIndex = -1;
			this.listBoxPatientData.MaxShownItems = 22;
			this.listBoxPatientData.Name = "listBoxPatientData";
			this.listBoxPatientData.OriginalWidth = 740;
			this.listBoxPatientData.SelectedIndex = -1;
			this.listBoxPatientData.Silent = false;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			// 
			// FormPrint
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.listBoxPatientData);
			this.Controls.Add(this.coloredButtonPrint);
			this.Controls.Add(this.coloredButtonOK);
			this.Controls.Add(this.transparentLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPrint";
			this.ResumeLayout(false);
		}

		private void coloredButtonOK_Click(object sender, System.EventArgs e)
		{
			// The list is cleared so that stale patient lines are gone before the next
			// UpdatePatientData call.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.listBoxPatientData.Items.Clear();
			if (this.FromPrintTabInIscusParameters)
			{
				this.formInitial.SetLastDialog(DialogForm.DialogFormIscusParameters);
				this.formInitial.DoShow(DialogForm.DialogFormIscusParameters);
				// The status bar is re-enabled on the tab that matches the screen being returned
				// to; OnShowForm disabled it.
				this.formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditActions);
			}
			else
			{
				this.formInitial.SetLastDialog(DialogForm.DialogFormGraphs);
				this.formInitial.DoShow(DialogForm.DialogFormGraphs);
				this.formInitial.FormStatusEnable(true, FormStatus.DialogIndicatorTab.ditGraph);
			}
			this.Hide();
		}

		private void coloredButtonPrint_Click(object sender, System.EventArgs e)
		{
			// This is an exact equality on the integer value, not a flag test. It matches only
			// when the filter holds exactly these two flags and nothing else.
			if ((int)this.formInitial.theIViewController.GetUsageFilter() == (int)(GraphPageContents.DetailResume | GraphPageContents.ShowUsageWhenRunning))
			{
				this.Invoke(new System.EventHandler(this.formInitial.formGraphs.InvokedPrint)); //Direct print to XE50
				return;
			}
			switch (this.formInitial.CLIAIsActive)
			{
				// With CLIA active, printing continues only once the authorization request for
				// sample printing returns true.
				case CLIAIsActive.Yes:
					if (!CLIA.SendAuthorizationRequest(AuthorizeCathegory.AccessSamplePrintingApplication, this.formInitial.formStatus.GetAnalyteCombination()))
					{
					  CLIA.SendAuthorizationRequest(AuthorizeCathegory.AccessSamplePrintingApplication, this.formInitial.formStatus.GetAnalyteCombination());
					  return;
					}
					break; //OK
					
				// With CLIA inactive, the print is sent straight to the graphs form, as in the
				// filter case above.
				case CLIAIsActive.No:
					this.Invoke(new System.EventHandler(this.formInitial.formGraphs.InvokedPrint)); 
					return;

				default:
					if (!this.formInitial.IsCLIAActive())
						MessageBox.Show("CLIA not found 6");
					break; //No status on CLIA: Wait
			}
		}
		
		public void DoShow()
		{
			base.Show();
			// The status form is raised after Show so that it stays above this form.
			this.formInitial.formStatus.BringToFront();
		}
		
		
		public void OnShowForm()
		{
			// The current last dialog is saved before being overwritten with this form.
			this.lastDialog=this.formInitial.GetLastDialog();
			this.formInitial.FormStatusEnable(false);
			this.formInitial.SetLastDialog(DialogForm.DialogFormPrint);
		}
		
		public void Activate()
		{
		}
		
		#endregion Methods
	}

	#endregion FormPrint
}
