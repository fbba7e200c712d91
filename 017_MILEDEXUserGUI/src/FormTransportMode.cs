/*
 * Steps the user through transport mode, with SetPhase deciding which buttons and texts are
 * active. Loading calls ReOpen, which asks the view controller for TransportMode LoadRack.
 * RacksAreOut enables Done, and Done requests UnLoadRack with the rack code read at construction.
 * RacksAreIn sends ASTM results if that protocol is set, suspends workpackages, closes the
 * database and logs the shut-down. Cancel requests eTransportMovePositionerRight and re-enables
 * the main forms. While focused the form registers itself as formInitial.formTransportMode and
 * clears that on closing, and DoClose returns to the dialog shown when it was built.
 */
namespace MILEDEX.UserGUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using MILEDEX.ViewLibrary;
	using MILEDEX.ViewLibrary.Enumerations;
	using MILEDEX.Common;
	using MILEDEX.CoreLibrary;
	using MILEDEX.Data;
	using MILEDEX.WinCEControls;

	public class FormTransportMode : FormWithTryAction, IForscusForms
	{
		/// <summary>
		/// SetPhase maps each phase to button and label states. RacksAreIn jumps straight to
		/// phaseIscusIsReady, and the phaseRacksAreIn case changes nothing.
		/// </summary>
		enum TransportModePhases
		{
			phaseBefore,
			phaseRacksAreOut,
			phaseAfterDone,
			phaseRacksAreIn,
			phaseIscusIsReady
		}

		#region Class variables
	    private MILEDEX.WinCEControls.TransparentLabel transparentLabelHeading;
	    private MILEDEX.WinCEControls.ColoredButton coloredButtonDone;
	    private MILEDEX.WinCEControls.ColoredButton coloredButtonCancel;
	    private MILEDEX.WinCEControls.TransparentLabel transparentLabelPleaseWait;
	    private MILEDEX.WinCEControls.TransparentLabel transparentLabelRemove;
	    private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
	    private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
	    /// <summary>
	    /// Shown only in phaseIscusIsReady, where every other text is hidden.
	    /// </summary>
	    private MILEDEX.WinCEControls.TransparentLabel transparentLabel4;
		private MILEDEX.UserGUI.FormInitial formInitial;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Reagent set code fetched once at construction. It is passed with UnLoadRack and the
		/// cancel move, but not with LoadRack.
		/// </summary>
		private string currentRackCode;
		/// <summary>
		/// The dialog that was current when this form was built; DoClose makes it the last dialog
		/// again and shows it.
		/// </summary>
		DialogForm lastDialog;

		#endregion

		#region Constructor, Dispose and Layout
		/// <summary>
		/// The rack code is read once, when the form is built, and is reused for both the Done and
		/// the End transport-mode calls. The dialog shown then is the one DoClose returns to.
		/// </summary>
		public FormTransportMode(FormInitial f)
		{
			//
			// Windows CE .NET Form woth Visual Stribe Layout
			//
			InitializeComponent();
			formInitial = f;
			currentRackCode = f.theIViewController.CurrentReagentSetCode();
			lastDialog = f.GetLastDialog();

			formInitial.SetFormAttributes(this, 517);
			// The indicators stay off while this form exists; the Closing handler turns them back
			// on.
			formInitial.formStatus.EnableReagentAndVialIndicators(false);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Windows CE .NET Form woth Visual Stribe Layout
		/// </summary>
		/// <remarks>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </remarks>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTransportMode));
			this.transparentLabelHeading = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabelRemove = new MILEDEX.WinCEControls.TransparentLabel();
			this.coloredButtonDone = new MILEDEX.WinCEControls.ColoredButton();
			this.coloredButtonCancel = new MILEDEX.WinCEControls.ColoredButton();
			this.transparentLabelPleaseWait = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel4 = new MILEDEX.WinCEControls.TransparentLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// transparentLabelHeading
			// 
			resources.ApplyResources(this.transparentLabelHeading, "transparentLabelHeading");
			this.transparentLabelHeading.AutoSize = false;
			this.transparentLabelHeading.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabelHeading.Blink = 0;
			this.transparentLabelHeading.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabelHeading.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelHeading.Framed = false;
			this.transparentLabelHeading.Name = "transparentLabelHeading";
			this.transparentLabelHeading.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabelHeading.Transparent = false;
			// 
			// transparentLabelRemove
			// 
			resources.ApplyResources(this.transparentLabelRemove, "transparentLabelRemove");
			this.transparentLabelRemove.AutoSize = false;
			this.transparentLabelRemove.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabelRemove.Blink = 0;
			this.transparentLabelRemove.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabelRemove.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelRemove.Framed = false;
			this.transparentLabelRemove.Name = "transparentLabelRemove";
			this.transparentLabelRemove.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabelRemove.Transparent = false;
			// 
			// coloredButtonDone
			// 
			resources.ApplyResources(this.coloredButtonDone, "coloredButtonDone");
			this.coloredButtonDone.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonDone.BackColorControl = null;
			this.coloredButtonDone.Blink = 0;
			this.coloredButtonDone.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonDone.LastControl = null;
			this.coloredButtonDone.MultipleLines = false;
			this.coloredButtonDone.Name = "coloredButtonDone";
			this.coloredButtonDone.NextControl = this.coloredButtonCancel;
			this.coloredButtonDone.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDone.NormalImage")));
			this.coloredButtonDone.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonDone.PressedImage")));
			this.coloredButtonDone.RepeatKey = false;
			this.coloredButtonDone.Transparent = true;
			this.coloredButtonDone.Type = MILEDEX.WinCEControls.KeyType.None;
			this.coloredButtonDone.Click += new System.EventHandler(this.coloredButtonDone_Click);
			// 
			// coloredButtonCancel
			// 
			resources.ApplyResources(this.coloredButtonCancel, "coloredButtonCancel");
			this.coloredButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
			this.coloredButtonCancel.BackColorControl = null;
			this.coloredButtonCancel.Blink = 0;
			this.coloredButtonCancel.DrawStyle = MILEDEX.WinCEControls.DrawStyleEnum.Normal;
			this.coloredButtonCancel.LastControl = null;
			this.coloredButtonCancel.MultipleLines = false;
			this.coloredButtonCancel.Name = "coloredButtonCancel";
			this.coloredButtonCancel.NextControl = this.coloredButtonDone;
			this.coloredButtonCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.NormalImage")));
			this.coloredButtonCancel.PressedImage = ((System.Drawing.Image)(resources.GetObject("coloredButtonCancel.PressedImage")));
			this.coloredButtonCancel.RepeatKey = false;
			this.coloredButtonCancel.Transparent = true;
			this.coloredButtonCancel.Type = MILEDEX.WinCEControls.KeyType.CancelKey;
			this.coloredButtonCancel.Click += new System.EventHandler(this.coloredButtonCancel_Click);
			// 
			// transparentLabelPleaseWait
			// 
			resources.ApplyResources(this.transparentLabelPleaseWait, "transparentLabelPleaseWait");
			this.transparentLabelPleaseWait.AutoSize = false;
			this.transparentLabelPleaseWait.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabelPleaseWait.Blink = 0;
			this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabelPleaseWait.FrameColor = System.Drawing.Color.Black;
			this.transparentLabelPleaseWait.Framed = false;
			this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
			this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabelPleaseWait.Transparent = false;
			// 
			// transparentLabel3
			// 
			resources.ApplyResources(this.transparentLabel3, "transparentLabel3");
			this.transparentLabel3.AutoSize = false;
			this.transparentLabel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabel3.Blink = 0;
			this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel3.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel3.Framed = false;
			this.transparentLabel3.Name = "transparentLabel3";
			this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel3.Transparent = false;
			// 
			// transparentLabel2
			// 
			resources.ApplyResources(this.transparentLabel2, "transparentLabel2");
			this.transparentLabel2.AutoSize = false;
			this.transparentLabel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabel2.Blink = 0;
			this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel2.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel2.Framed = false;
			this.transparentLabel2.Name = "transparentLabel2";
			this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel2.Transparent = false;
			// 
			// transparentLabel4
			// 
			resources.ApplyResources(this.transparentLabel4, "transparentLabel4");
			this.transparentLabel4.AutoSize = false;
			this.transparentLabel4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.transparentLabel4.Blink = 0;
			this.transparentLabel4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(57)), ((System.Byte)(57)), ((System.Byte)(57)));
			this.transparentLabel4.FrameColor = System.Drawing.Color.Black;
			this.transparentLabel4.Framed = false;
			this.transparentLabel4.Name = "transparentLabel4";
			this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.transparentLabel4.Transparent = false;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			// 
			// FormTransportMode
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.transparentLabelPleaseWait);
			this.Controls.Add(this.transparentLabelRemove);
			this.Controls.Add(this.transparentLabel4);
			this.Controls.Add(this.coloredButtonCancel);
			this.Controls.Add(this.coloredButtonDone);
			this.Controls.Add(this.transparentLabelHeading);
			this.Controls.Add(this.transparentLabel2);
			this.Controls.Add(this.transparentLabel3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTransportMode";
			this.Load += new System.EventHandler(this.FormTransportMode_Load);
			this.GotFocus += new System.EventHandler(this.FormTransportMode_GotFocus);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormTransportMode_Closing);
			this.ResumeLayout(false);
		}

		private void SetPhase(TransportModePhases DonePhase)
		{
			switch (DonePhase)
			{
				case TransportModePhases.phaseBefore:
					this.coloredButtonDone.Enabled = false;
					this.coloredButtonCancel.Enabled = true;
					this.transparentLabelPleaseWait.Visible = true;
					this.transparentLabelRemove.Visible = false;
					this.transparentLabel2.Visible = false;
					this.transparentLabel3.Visible = false;
					this.transparentLabel4.Visible = false;
					break;
				case TransportModePhases.phaseRacksAreOut:
					this.coloredButtonDone.Enabled = true;
					this.coloredButtonCancel.Enabled = true;
					this.transparentLabelPleaseWait.Visible = false;
					this.transparentLabelRemove.Visible = true;
					this.transparentLabel2.Visible = true;
					this.transparentLabel3.Visible = true;
					this.transparentLabel4.Visible = false;
					break;
				case TransportModePhases.phaseAfterDone:
					this.coloredButtonDone.Enabled = false;
					this.coloredButtonCancel.Enabled = false;
					this.transparentLabelPleaseWait.Visible = true;
					this.transparentLabelRemove.Visible = false;
					this.transparentLabel2.Visible = false;
					this.transparentLabel3.Visible = false;
					this.transparentLabel4.Visible = false;
					break;
				case TransportModePhases.phaseRacksAreIn:
					break;
				case TransportModePhases.phaseIscusIsReady:
				{
					if (IscusParameters.Protocol == ExportProtocolEnum.ASTM)
					{
						// Positions 1 to 16 are walked. For each, the patient ID comes from the
						// vial's Position, and ComposeASTMFinally builds the record from it.
						for (int i = 1; i <= 16; i++)
						{
							MILEDEX.WinCEControls.VialStatus vial = this.formInitial.formStatus.FindVialStatus(i);
							string StrPatientID = this.formInitial.formPatient.GetPatientID(vial.Position);
							Patient p = new Patient(StrPatientID);
							string strSampleTypeResult = SamplesResults.ComposeASTMFinally(p, vial.Catheter, vial.VialDateTime,  i);
							// A null record means there is nothing to send for that vial, so it is
							// skipped.
							if (strSampleTypeResult != null)
								formInitial.theIViewController.SendEventsToRemote(p, this.formInitial.GetAdmissionFromPatientID(p.PatientID), strSampleTypeResult);
						}

					}
					// Workpackages are suspended after the results are sent and before the
					// database is force-closed.
					this.formInitial.theIViewController.SuspendAllWorkpackages(true);

					coloredButtonDone.Enabled = false;
					this.transparentLabelPleaseWait.Visible = false;
					this.transparentLabelRemove.Visible = false;
					this.transparentLabel2.Visible = false;
					this.transparentLabel3.Visible = false;
					this.transparentLabel4.Visible = true;
					formInitial.theIViewController.ForceCloseDatabase();
					// The service log line is the current time as yyMMdd HH:mm, followed by the
					// shut-down text.
					LogMaster.AppendServiceLog(string.Format("{0} - Iscus shut-down", DateTime.Now.ToString("yyMMdd HH:mm")));
					this.coloredButtonCancel.Enabled = false;
				}
					break;
			}
		}
		#endregion

		#region Button events
		private void coloredButtonDone_Click(object sender, System.EventArgs e)
		{
			// Done and Cancel are disabled before the controller call, so neither can be pressed
			// while UnLoadRack runs.
			SetPhase(TransportModePhases.phaseAfterDone);
			try
			{
				formInitial.theIViewController.TransportMode(TransportModeEnum.UnLoadRack, currentRackCode);

			} 
			catch (Exception ex)
			{
				MILEDEX.Common.FormYesNo.ShowDialog(string.Format("Iscus prepare for transportation error = {0}", ex.Message));
				// After an error the form returns to phaseRacksAreOut, so Done and Cancel are enabled again.
				SetPhase(TransportModePhases.phaseRacksAreOut);
			}
		}

		/// <summary>
		/// Sets CancellingTransportMode before requesting the positioner move, then re-enables the
		/// three main forms; it does not close this form itself.
		/// </summary>
		public void DoCancel()
		{
			formInitial.CancellingTransportMode = true;
			formInitial.theIViewController.TransportMode(TransportModeEnum.eTransportMovePositionerRight, currentRackCode);
			formInitial.formActions.Enabled = true;
			formInitial.formGraphs.Enabled = true;
			formInitial.formPatient.Enabled = true;
		}

		private void coloredButtonCancel_Click(object sender, System.EventArgs e)
		{
			DoCancel();
		}

		private void FormTransportMode_GotFocus(object sender, System.EventArgs e)
		{
			this.formInitial.FormStatusEnable(false);	//denna one ska diabla samtliga som på senaste formet
			formInitial.ActivateStatusMessages();	// och denn activerar statusmeddelande för detta formet
			// The Closing handler sets this reference back to null.
			this.formInitial.formTransportMode = this;

		}



		/// <summary>
		/// Restores the remembered dialog as the last dialog, shows it and re-enables the status
		/// form. Close then raises Closing, which turns the indicators back on.
		/// </summary>
		public void DoClose()
		{
			this.formInitial.SetLastDialog(this.lastDialog);
			this.formInitial.DoShow(this.lastDialog);
			this.formInitial.FormStatusEnable(true);
			Close();
		}
		#endregion


		private void FormTransportMode_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			formInitial.formStatus.EnableReagentAndVialIndicators(true);
			formInitial.formTransportMode = null;
		}

		#region formInitial events
		/// <summary>
		/// Not called in this file. It enables Done and Cancel and shows the removal texts.
		/// </summary>
		public void RacksAreOut()
		{
			SetPhase(TransportModePhases.phaseRacksAreOut);
		}

		public void RacksAreIn()
		{
			SetPhase(TransportModePhases.phaseIscusIsReady);
		}
		#endregion

		/// <summary>
		/// Resets the dialog to phaseBefore and starts LoadRack without a rack code. Load calls it,
		/// and because it is public it can restart the sequence on an open form.
		/// </summary>
		public void ReOpen()
		{
			SetPhase(TransportModePhases.phaseBefore);
			formInitial.theIViewController.TransportMode(TransportModeEnum.LoadRack);
		}

		private void FormTransportMode_Load(object sender, System.EventArgs e)
		{
			ReOpen();
		}

		public void OnShowForm()
		{
			// Goes through formActions' own formInitial reference to disable the status form and
			// record this dialog as the last one.
			formInitial.formActions.formInitial.FormStatusEnable(false);
			formInitial.formActions.formInitial.SetLastDialog(DialogForm.DialogFormTransportMode);
		}

		public void Activate()
		{
		}
	}
}
