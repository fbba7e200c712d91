/*
 * Copies lot and expire date pairs between formCLIA.theLotsAndExpireDates and one text box and
 * date picker per row, and writes them back only when OK is pressed. The constructor fills the
 * rows. SetReagentKitEnabled then leaves either the reagent kit row or the single reagent and
 * calibrator rows editable. Switching calibrator reloads the store and refills only the calibrator
 * row. OK copies all nine rows back, saves them under AdministratorName, calls
 * LotsAndExpireDateContinue and closes. Both buttons close through DoClose.
 */
using System;
using System.Windows.Forms;
using MILEDEX.WinCEControls;

namespace CLIAModule
{
	/// <summary>
	/// Registers the lot and expire date of the reagent kit (or of the single reagents and the
	/// calibrator in use), the glutamate reagent, the control samples and the rinsing fluid. Opened
	/// by the analyzer (message 1065, event 11); OK saves them through FormCLIA's
	/// LotsAndExpireDates under the administrator who authorized it.
	/// </summary>
	public class FormRegisterLotAndExpireDate : System.Windows.Forms.Form
	{
		/// <summary>
		/// The calibrator whose lot is registered with the single reagents: B when set, else A.
		/// Kept for the life of the module, also when the form is closed.
		/// </summary>
		public static bool UsingCalibratorB = false;

		/// <summary>
		/// The owning form: it supplies theLotsAndExpireDates and AdministratorName, receives
		/// RecordActivity calls, and has its theFormRegisterLotAndExpireDate reference cleared in
		/// DoClose.
		/// </summary>
		private FormCLIA formCLIA;

		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Label lblLot;
		private System.Windows.Forms.Label lblExpireDate;
		private System.Windows.Forms.Label lblReagentKit;
		private System.Windows.Forms.Label lblGlucose;
		private System.Windows.Forms.Label lblLactate;
		private System.Windows.Forms.Label lblPyruvate;
		private System.Windows.Forms.Label lblGlycerol;
		private System.Windows.Forms.Label lblCalibrator;
		private System.Windows.Forms.Label lblGlutamate;
		private System.Windows.Forms.Label lblControlSamples;
		private System.Windows.Forms.Label lblRinsingFluid;
		private MILEDEX.WinCEControls.SIPTextBox tbReagentKit;
		private MILEDEX.WinCEControls.SIPTextBox tbGlucose;
		private MILEDEX.WinCEControls.SIPTextBox tbLactate;
		private MILEDEX.WinCEControls.SIPTextBox tbPyruvate;
		private MILEDEX.WinCEControls.SIPTextBox tbGlycerol;
		private MILEDEX.WinCEControls.SIPTextBox tbCalibrator;
		private MILEDEX.WinCEControls.SIPTextBox tbGlutamate;
		private MILEDEX.WinCEControls.SIPTextBox tbControlSamples;
		private MILEDEX.WinCEControls.SIPTextBox tbRinsingFluid;
		private System.Windows.Forms.DateTimePicker dtReagentKit;
		private System.Windows.Forms.DateTimePicker dtGlucose;
		private System.Windows.Forms.DateTimePicker dtLactate;
		private System.Windows.Forms.DateTimePicker dtPyruvate;
		private System.Windows.Forms.DateTimePicker dtGlycerol;
		private System.Windows.Forms.DateTimePicker dtCalibrator;
		private System.Windows.Forms.DateTimePicker dtGlutamate;
		private System.Windows.Forms.DateTimePicker dtControlSamples;
		private System.Windows.Forms.DateTimePicker dtRinsingFluid;
		private MILEDEX.WinCEControls.CheckBoxSound cbUsingReagentKit;
		private MILEDEX.WinCEControls.CheckBoxSound cbUsingCalibratorB;
		private MILEDEX.WinCEControls.ColoredButton btnOK;
		private MILEDEX.WinCEControls.ColoredButton btnCancel;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		public FormRegisterLotAndExpireDate(FormCLIA aForm)
		{
			formCLIA = aForm;
			// Must run first, because the lines below read and set controls that
			// InitializeComponent creates.
			InitializeComponent();
			// Restores the calibrator choice kept in the static field, so the box shows the last
			// selection even on a fresh form.
			cbUsingCalibratorB.Checked = UsingCalibratorB;
			LotsAndExpireDates lots = formCLIA.theLotsAndExpireDates;
			cbUsingReagentKit.Checked = lots.UsingReagentKit;
			GetLotAndExpireDate(lots.ReagentKit, tbReagentKit, dtReagentKit);
			GetLotAndExpireDate(lots.ReagentGlucose, tbGlucose, dtGlucose);
			GetLotAndExpireDate(lots.ReagentLactate, tbLactate, dtLactate);
			GetLotAndExpireDate(lots.ReagentPyruvate, tbPyruvate, dtPyruvate);
			GetLotAndExpireDate(lots.ReagentGlycerol, tbGlycerol, dtGlycerol);
			GetLotAndExpireDate(Calibrator, tbCalibrator, dtCalibrator);
			GetLotAndExpireDate(lots.ReagentGlutamate, tbGlutamate, dtGlutamate);
			GetLotAndExpireDate(lots.ControlSamples, tbControlSamples, dtControlSamples);
			GetLotAndExpireDate(lots.RinsingFluid, tbRinsingFluid, dtRinsingFluid);
			// Called directly so the enabled rows match the loaded choice, whether or not setting
			// Checked raised CheckStateChanged.
			SetReagentKitEnabled();
		}

		/// <summary>
		/// Reads the static flag on every access, so rows loaded or saved after a switch use the
		/// calibrator chosen then; with UsingCalibratorB true this is CalibratorB.
		/// </summary>
		private LotAndExpireDate Calibrator
		{
			get
			{
				return UsingCalibratorB ? formCLIA.theLotsAndExpireDates.CalibratorB : formCLIA.theLotsAndExpireDates.CalibratorA;
			}
		}

		private void GetLotAndExpireDate(LotAndExpireDate aLot, SIPTextBox aTextBox, DateTimePicker aDateTimePicker)
		{
			aTextBox.Text = aLot.Lot;
			aDateTimePicker.Value = aLot.ExpireDate;
		}

		/// <summary>
		/// Only changes the in-memory entry; nothing is stored until SetLotsAndExpireDates runs in
		/// btnOK_Click.
		/// </summary>
		private void SetLotAndExpireDate(LotAndExpireDate aLot, SIPTextBox aTextBox, DateTimePicker aDateTimePicker)
		{
			aLot.Lot = aTextBox.Text;
			aLot.ExpireDate = aDateTimePicker.Value;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// The reagent kit, or the single reagents with their calibrator, are registered.
		/// </summary>
		private void SetReagentKitEnabled()
		{
			bool usingReagentKit = cbUsingReagentKit.Checked;
			tbReagentKit.Enabled = dtReagentKit.Enabled = usingReagentKit;
			tbGlucose.Enabled = dtGlucose.Enabled = !usingReagentKit;
			tbLactate.Enabled = dtLactate.Enabled = !usingReagentKit;
			tbPyruvate.Enabled = dtPyruvate.Enabled = !usingReagentKit;
			tbGlycerol.Enabled = dtGlycerol.Enabled = !usingReagentKit;
			// The calibrator B choice belongs to the single reagents, so it is disabled along with
			// them while the kit is used.
			tbCalibrator.Enabled = dtCalibrator.Enabled = cbUsingCalibratorB.Enabled = !usingReagentKit;
		}

		private void cbUsingReagentKit_CheckStateChanged(object sender, System.EventArgs e)
		{
			SetReagentKitEnabled();
			formCLIA.RecordActivity();
		}

		//____________________________________________________________________________________
		/// <summary>
		/// LotsAndExpireDates reads only the calibrator in use, so the other one is read now.
		/// </summary>
		private void cbUsingCalibratorB_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Set before reloading, so that Calibrator below picks the newly chosen entry.
			UsingCalibratorB = cbUsingCalibratorB.Checked;
			formCLIA.theLotsAndExpireDates.GetLotsAndExpireDates();
			// Only the calibrator row is refilled; edits already typed in the other rows stay in
			// their boxes.
			GetLotAndExpireDate(Calibrator, tbCalibrator, dtCalibrator);
			formCLIA.RecordActivity();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			LotsAndExpireDates lots = formCLIA.theLotsAndExpireDates;
			// All nine rows are copied back, including the disabled ones, so each entry keeps
			// whatever its row shows.
			lots.UsingReagentKit = cbUsingReagentKit.Checked;
			SetLotAndExpireDate(lots.ReagentKit, tbReagentKit, dtReagentKit);
			SetLotAndExpireDate(lots.ReagentGlucose, tbGlucose, dtGlucose);
			SetLotAndExpireDate(lots.ReagentLactate, tbLactate, dtLactate);
			SetLotAndExpireDate(lots.ReagentPyruvate, tbPyruvate, dtPyruvate);
			SetLotAndExpireDate(lots.ReagentGlycerol, tbGlycerol, dtGlycerol);
			// Writes into whichever calibrator is selected now; the other calibrator's entry is
			// not touched.
			SetLotAndExpireDate(Calibrator, tbCalibrator, dtCalibrator);
			SetLotAndExpireDate(lots.ReagentGlutamate, tbGlutamate, dtGlutamate);
			SetLotAndExpireDate(lots.ControlSamples, tbControlSamples, dtControlSamples);
			SetLotAndExpireDate(lots.RinsingFluid, tbRinsingFluid, dtRinsingFluid);
			// A failed save only shows a message; the code still continues and closes below.
			if (!lots.SetLotsAndExpireDates(formCLIA.AdministratorName))
				MILEDEX.Common.FormYesNo.ShowDialog("Unable to save lots and expire dates");
			// Runs whether or not the save succeeded.
			formCLIA.LotsAndExpireDateContinue();
			DoClose();
		}

		/// <summary>
		/// Writes nothing back. A calibrator switch made on this form still stays in
		/// UsingCalibratorB.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DoClose();
		}

		/// <summary>
		/// Clears formCLIA's reference to this form and disables the input panel before closing.
		/// </summary>
		public void DoClose()
		{
			formCLIA.theFormRegisterLotAndExpireDate = null;
			inputPanel1.Enabled = false;
			Close();
		}

		/// <summary>
		/// Each key pressed in a lot box or date picker is reported to formCLIA as activity.
		/// </summary>
		private void KeyDown_RecordActivity(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			formCLIA.RecordActivity();
		}

		/// <summary>
		/// A tap on the form itself, outside the controls, is reported as activity.
		/// </summary>
		private void Click_RecordActivity(object sender, System.EventArgs e)
		{
			formCLIA.RecordActivity();
		}

		#region Designer generated code
		/// <summary>
		/// inputPanel1 is created before the SetRow calls, because SetRow hands it to each lot box.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblHeader = new System.Windows.Forms.Label();
			this.lblLot = new System.Windows.Forms.Label();
			this.lblExpireDate = new System.Windows.Forms.Label();
			this.lblReagentKit = new System.Windows.Forms.Label();
			this.lblGlucose = new System.Windows.Forms.Label();
			this.lblLactate = new System.Windows.Forms.Label();
			this.lblPyruvate = new System.Windows.Forms.Label();
			this.lblGlycerol = new System.Windows.Forms.Label();
			this.lblCalibrator = new System.Windows.Forms.Label();
			this.lblGlutamate = new System.Windows.Forms.Label();
			this.lblControlSamples = new System.Windows.Forms.Label();
			this.lblRinsingFluid = new System.Windows.Forms.Label();
			this.tbReagentKit = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbGlucose = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbLactate = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbPyruvate = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbGlycerol = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbCalibrator = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbGlutamate = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbControlSamples = new MILEDEX.WinCEControls.SIPTextBox();
			this.tbRinsingFluid = new MILEDEX.WinCEControls.SIPTextBox();
			this.dtReagentKit = new System.Windows.Forms.DateTimePicker();
			this.dtGlucose = new System.Windows.Forms.DateTimePicker();
			this.dtLactate = new System.Windows.Forms.DateTimePicker();
			this.dtPyruvate = new System.Windows.Forms.DateTimePicker();
			this.dtGlycerol = new System.Windows.Forms.DateTimePicker();
			this.dtCalibrator = new System.Windows.Forms.DateTimePicker();
			this.dtGlutamate = new System.Windows.Forms.DateTimePicker();
			this.dtControlSamples = new System.Windows.Forms.DateTimePicker();
			this.dtRinsingFluid = new System.Windows.Forms.DateTimePicker();
			this.cbUsingReagentKit = new MILEDEX.WinCEControls.CheckBoxSound();
			this.cbUsingCalibratorB = new MILEDEX.WinCEControls.CheckBoxSound();
			this.btnOK = new MILEDEX.WinCEControls.ColoredButton();
			this.btnCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			this.lblHeader.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
			this.lblHeader.Location = new System.Drawing.Point(0, 0);
			this.lblHeader.Size = new System.Drawing.Size(800, 32);
			this.lblHeader.Text = "Register lot and expire date";
			this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labels, lot boxes and expire dates, one row each
			// 
			this.SetRow(this.lblReagentKit, this.tbReagentKit, this.dtReagentKit, "Reagent kit", 104);
			this.SetRow(this.lblGlucose, this.tbGlucose, this.dtGlucose, "Reagent Glucose", 148);
			this.SetRow(this.lblLactate, this.tbLactate, this.dtLactate, "Reagent Lactate", 192);
			this.SetRow(this.lblPyruvate, this.tbPyruvate, this.dtPyruvate, "Reagent Pyruvate", 236);
			this.SetRow(this.lblGlycerol, this.tbGlycerol, this.dtGlycerol, "Reagent Glycerol", 280);
			this.SetRow(this.lblCalibrator, this.tbCalibrator, this.dtCalibrator, "Calibrator", 324);
			this.SetRow(this.lblGlutamate, this.tbGlutamate, this.dtGlutamate, "Reagent Glutamate", 368);
			this.SetRow(this.lblControlSamples, this.tbControlSamples, this.dtControlSamples, "Control Samples", 412);
			this.SetRow(this.lblRinsingFluid, this.tbRinsingFluid, this.dtRinsingFluid, "Rinsing Fluid", 456);
			this.lblLot.Location = new System.Drawing.Point(256, 72);
			this.lblLot.Size = new System.Drawing.Size(200, 28);
			this.lblLot.Text = "Lot";
			this.lblExpireDate.Location = new System.Drawing.Point(480, 72);
			this.lblExpireDate.Size = new System.Drawing.Size(200, 28);
			this.lblExpireDate.Text = "Expire Date";
			// 
			// cbUsingReagentKit
			// 
			this.cbUsingReagentKit.Location = new System.Drawing.Point(16, 40);
			this.cbUsingReagentKit.PenColor = System.Drawing.SystemColors.ControlText;
			this.cbUsingReagentKit.Silent = true;
			this.cbUsingReagentKit.Size = new System.Drawing.Size(280, 32);
			this.cbUsingReagentKit.Text = "Using reagent kit";
			this.cbUsingReagentKit.CheckStateChanged += new System.EventHandler(this.cbUsingReagentKit_CheckStateChanged);
			// 
			// cbUsingCalibratorB
			// 
			this.cbUsingCalibratorB.Location = new System.Drawing.Point(480, 40);
			this.cbUsingCalibratorB.PenColor = System.Drawing.SystemColors.ControlText;
			this.cbUsingCalibratorB.Silent = true;
			this.cbUsingCalibratorB.Size = new System.Drawing.Size(280, 32);
			this.cbUsingCalibratorB.Text = "Using calibrator B";
			this.cbUsingCalibratorB.CheckStateChanged += new System.EventHandler(this.cbUsingCalibratorB_CheckStateChanged);
			// 
			// btnOK
			// 
			this.btnOK.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnOK.Location = new System.Drawing.Point(552, 520);
			this.btnOK.Size = new System.Drawing.Size(112, 64);
			this.btnOK.Text = "OK";
			this.btnOK.Type = MILEDEX.WinCEControls.KeyType.OKKey;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.btnCancel.Location = new System.Drawing.Point(680, 520);
			this.btnCancel.Size = new System.Drawing.Size(112, 64);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FormRegisterLotAndExpireDate
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.ControlBox = false;
			this.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.lblLot);
			this.Controls.Add(this.lblExpireDate);
			this.Controls.Add(this.cbUsingReagentKit);
			this.Controls.Add(this.cbUsingCalibratorB);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormRegisterLotAndExpireDate";
			this.Text = "FormRegisterLotAndExpireDate";
			this.Click += new System.EventHandler(this.Click_RecordActivity);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Places one row at height y: label at x 16, lot box at 256 and date picker at 480, under
		/// the Lot and Expire Date headers. Rows sit 44 px apart from 104, so the Calibrator row
		/// lands at 104 + 5 × 44 = 324.
		/// </summary>
		private void SetRow(Label aLabel, SIPTextBox aTextBox, DateTimePicker aDateTimePicker, string aText, int y)
		{
			aLabel.Location = new System.Drawing.Point(16, y);
			aLabel.Size = new System.Drawing.Size(232, 32);
			aLabel.Text = aText;
			aTextBox.Location = new System.Drawing.Point(256, y);
			aTextBox.Size = new System.Drawing.Size(200, 32);
			// Gives the lot box the form's input panel.
			aTextBox.theInputPanel = this.inputPanel1;
			aTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
			aDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			aDateTimePicker.Location = new System.Drawing.Point(480, y);
			aDateTimePicker.Size = new System.Drawing.Size(200, 32);
			aDateTimePicker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown_RecordActivity);
			this.Controls.Add(aLabel);
			this.Controls.Add(aTextBox);
			this.Controls.Add(aDateTimePicker);
		}
		#endregion
	}
}
