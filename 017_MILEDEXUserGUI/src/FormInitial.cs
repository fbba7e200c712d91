using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using Message = Microsoft.WindowsCE.Forms.Message;
using MILEDEX.Common;
using MILEDEX.Common.GUI;
using MILEDEX.Common.GUI.Enums;
using MILEDEX.Data;
using MILEDEX.IscusErrors;
using MILEDEX.OSAccess;
using MILEDEX.Printer.XE_50;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;
using MILEDEX.WinCEControls;

namespace MILEDEX.UserGUI
{
	/// <summary>
	/// The user GUI as the core sees it (IView) and its main form: the background with the header
	/// of the shown screen. It creates and owns the screens, switches between them, hands each
	/// run information and error from the core to the screen that shows it, and runs the action
	/// the CLIA module has authorized.
	/// </summary>
	public class FormInitial : Form, IView
	{
		#region Constants and static members
		public const int NR_OF_REAGENT_VIALS = 8;
		/// <summary>
		/// The form area above the status bar (FormStatus is pinned at Top 559).
		/// </summary>
		private const int FORM_HEIGHT = 559;
		private const int WM_AUTHORIZED_ACTION = 1066;
		private const int WM_SHOW_CLIA_LOG = 1067;
		private const int WM_CLIA_IS_ACTIVE = 1069;
		private const int WM_CONTROL_LEVELS_UPDATE = 1070;
		private const int WM_REPORTABLE_RANGES_UPDATE = 1071;
		private const int WM_CLIA_LOG_CLOSED = 1072;

		/// <summary>
		/// The 12 hour clock texts, read from \NAND Store\AM.dat and PM.dat; empty for the 24 hour
		/// clock.
		/// </summary>
		public static string theAMstring = "";
		public static string thePMstring = "";
		/// <summary>
		/// The catheter name of a control sample vial (patient position 999).
		/// </summary>
		public static string ControlSampleString = "";
		public static PrintCommands Printer = new PrintCommands(2);
		public static CLIAIsActive CLIAIsActiveStatic = CLIAIsActive.Unknown;
		#endregion

		#region Nested types
		public class ReagentRack
		{
			public DateTime expireDate;
			public uint rackType;
			public uint uniqueNo;
		}

		public class ReagentsInserted
		{
			/// <summary>
			/// One bit per auto-control slot of a reagent indicator.
			/// </summary>
			public static int Inserted;
		}

		public class FormMan
		{
			public enum FormAttributes
			{
				Forscus
			}
		}

		/// <summary>
		/// The analyzer's window for the CLIA module's answers (CLIA.mainHandle).
		/// </summary>
		private class CLIAMessageWindow : MessageWindow
		{
			private FormInitial formInitial;

			public CLIAMessageWindow(FormInitial f)
			{
				formInitial = f;
			}

			protected override void WndProc(ref Message m)
			{
				switch (m.Msg)
				{
					case WM_AUTHORIZED_ACTION:
						formInitial.AuthorizedAction((AuthorizeCathegory)m.WParam.ToInt32(), m.LParam.ToInt32() == 1);
						break;
					case WM_CLIA_IS_ACTIVE:
						formInitial.CLIAIsActive = (m.WParam.ToInt32() == 1) ? CLIAIsActive.Yes : CLIAIsActive.No;
						formInitial.formActions.CLIAActivated = (formInitial.CLIAIsActive == CLIAIsActive.Yes);
						break;
					case WM_CONTROL_LEVELS_UPDATE:
						CLIA.UpdateControlLevels();
						break;
					case WM_REPORTABLE_RANGES_UPDATE:
						CLIA.UpdateReportableRanges();
						break;
					case WM_CLIA_LOG_CLOSED:
						formInitial.formActions.Enabled = true;
						formInitial.formStatus.EnableDialogSelector(true);
						break;
				}
				base.WndProc(ref m);
			}
		}
		#endregion

		#region Members
		public ResourceManager LocRM = new ResourceManager("MILEDEX.UserGUI.Strings", typeof(FormInitial).Assembly);
		public IViewController theIViewController;
		public FormStatus formStatus;
		public FormSIP formSIP;
		public FormPatient formPatient;
		public FormGraphs formGraphs;
		public FormActions formActions;
		public FormIscusParameters formIscusParameters;
		public FormCassetteCode formCassetteCode;
		public FormTransportMode formTransportMode;
		public FormStatusMessages formStatusMessages;
		public FormPrinterMessages formPrinterMessages;
		public FormChangeNeedle formChangeNeedle;
		public FormDateTime formDateTime;
		public FormDatabase formDatabase;
		public FormControlSamples formControlSamples;
		public Form formBackground;
		private FormSelectOverridenSensors formSelectOverridenSensors;

		public SIPforEnum SIPfor;
		public CLIAControls CLIAControls = CLIAControls.AutoControls;
		public Patient[] lastPatient;
		public string[] lastNotes;
		public MachineHardwareEnum theHardware;
		public string theCalibrator = "";
		public string MainBoardIdentity = "";
		public string MeasurementCellIdentity = "";
		public string DetectorIdentity = "";
		public string CannulaType = "";
		public bool AutomaticPrintoutAllowed = false;
		public bool ChangingSampleNeedle = false;
		public bool CancellingTransportMode = false;
		/// <summary>
		/// While false the clock does not look for inserted or removed external media.
		/// </summary>
		public bool EnableXMScanning = true;

		/// <summary>
		/// The external medium that patient data and settings go to: an SD card, a USB memory or
		/// the network store; empty when there is none.
		/// </summary>
		public string PATIENT_DATA_DEVICE = "";
		public string PATIENT_DATA_DIR = "";
		public string PATIENT_DATA_DEVICE_USB = OS_Access.USB_HARDDISK;
		public string PATIENT_DATA_DEVICE_SDMEM = OS_Access.SDMEM_CARD;
		public string LastPatientDataDevice = "";

		private CLIAMessageWindow theCLIAMessageWindow;
		private Label labelHeader;
		private Timer timerClock;
		private Form lastShownForm;
		private ReagentRack theReagentRack;
		private bool statusMessagesActive = true;
		private Queue runInfoQueue = new Queue();
		private Queue errorQueue = new Queue();
		#endregion

		#region Constructor
		public FormInitial()
		{
			formBackground = this;
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = new Rectangle(0, 0, 800, 600);
			this.BackColor = Color.FromArgb(221, 221, 221);
			this.Text = "ISCUSflex";
			labelHeader = new Label();
			labelHeader.Bounds = new Rectangle(8, 8, 784, 32);
			labelHeader.Font = new Font("Arial", 16F, FontStyle.Bold);
			this.Controls.Add(labelHeader);

			theAMstring = ReadFirstLine(@"\NAND Store\AM.dat");
			thePMstring = ReadFirstLine(@"\NAND Store\PM.dat");
			ControlSampleString = LocRM.GetString("strControlSample");
			theCalibrator = LocRM.GetString("strCalibrator");

			// The identity of the parts, as the migration or the service has written it.
			MainBoardIdentity = ReadIdentity("MainBoard");
			DetectorIdentity = ReadIdentity("Detector");
			MeasurementCellIdentity = ReadIdentity("Cell");
			CannulaType = ReadIdentity("Cannula");

			theCLIAMessageWindow = new CLIAMessageWindow(this);
			CLIA.mainHandle = theCLIAMessageWindow.Hwnd.ToInt32();
		}

		private static string ReadFirstLine(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return "";
			}
			using (StreamReader sr = new StreamReader(fileName))
			{
				string line = sr.ReadLine();
				return (line == null) ? "" : line.Trim();
			}
		}

		private static string ReadIdentity(string name)
		{
			return Convert.ToString(Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + OS_Access.IDENT_KEY, name, ""));
		}
		#endregion

		#region IView
		/// <summary>
		/// Called before the core thread runs: the screens read their start values from the core.
		/// </summary>
		public void AttachViewController(IViewController aViewController)
		{
			theIViewController = aViewController;
			theHardware = theIViewController.GetHardware().MachineVersion;

			IscusParameters.GetUniqueInstance(GetCatheterLocationsSorted(), this);

			formStatus = new FormStatus(this);
			formSIP = new FormSIP(this);
			formStatusMessages = new FormStatusMessages(this);
			formPrinterMessages = new FormPrinterMessages(this);
			formPatient = new FormPatient(this);
			formActions = new FormActions(this);
			formGraphs = new FormGraphs(this);
			formIscusParameters = new FormIscusParameters(this);
			formCassetteCode = new FormCassetteCode(this);
			formDateTime = new FormDateTime(this);
			formDatabase = new FormDatabase(this);
			formControlSamples = new FormControlSamples(this);
			formSelectOverridenSensors = new FormSelectOverridenSensors(this);
			foreach (Form f in new Form[] { formPatient, formActions, formGraphs, formIscusParameters, formCassetteCode, formDateTime, formDatabase, formControlSamples })
			{
				SetFormAttributes(f);
			}
			// The stored parameters, shown by the parameters screen.
			IscusParameters.ReadXML(XMLSource.SMC);
			// The patient screen's catheter boxes: "-", the catheter locations, control, new catheter.
			formPatient.FixCombos();
			formStatus.StartPosition = FormStartPosition.Manual;
			formStatus.Bounds = new Rectangle(0, FORM_HEIGHT, 800, 600 - FORM_HEIGHT);
			formCassetteCode.SetupHardware(theHardware);
			formGraphs.SetAnalytesInComboBoxes();

			// The patients of the last session, from the settings FormPatient has read.
			lastPatient = new Patient[IscusParameters.NrOfPatientPositions];
			lastNotes = new string[IscusParameters.NrOfPatientPositions];
			for (int i = 0; i < IscusParameters.NrOfPatientPositions; i++)
			{
				LastSettingsItem item = LastSettings.Position[i];
				lastPatient[i] = new Patient(item.PatientID, item.FirstName, item.LastName);
				lastNotes[i] = item.Notes;
			}
			SetUseSIP(IscusParameters.UseSIP);
		}

		/// <summary>
		/// Shows the status bar and the patient screen, then starts the core.
		/// </summary>
		public Form GetMainForm()
		{
			// The background first, the screens over it.
			Show();
			formStatus.Show();
			OS_Access.SetAsTopmost(formStatus);
			formStatus.Started = true;
			formStatus.EnableDialogSelector(true);
			// Hands the usage filter to the core, which makes the auto-control strategy SetAutoControl sets.
			formStatus.SetUsage(true);
			// The core has read the export client configured on the device, which goes before the stored parameters.
			SetRemote(false, true);
			LogMaster.AppendServiceLog(string.Format("{0} - User start-up", DateTime.Now.ToString("yyMMdd HH:mm")));
			SetAutoControl();
			DoShow(DialogForm.DialogFormPatient);

			timerClock = new Timer();
			timerClock.Interval = 1000;
			timerClock.Tick += new EventHandler(timerClock_Tick);
			timerClock.Enabled = true;

			theIViewController.StartCore();
			// Run information that came before the window existed.
			DisplayRunInfo(this, EventArgs.Empty);
			DisplayErrors(this, EventArgs.Empty);
			return this;
		}

		/// <summary>
		/// Called on a pool thread of the core: queued and shown on the UI thread.
		/// </summary>
		public void DispatchInfo(RunInfo runInfo)
		{
			lock (runInfoQueue)
			{
				runInfoQueue.Enqueue(runInfo);
			}
			if (IsHandleCreated)
			{
				Invoke(new EventHandler(DisplayRunInfo));
			}
		}

		public void Error(IscusError anError)
		{
			lock (errorQueue)
			{
				errorQueue.Enqueue(anError);
			}
			if (IsHandleCreated)
			{
				Invoke(new EventHandler(DisplayErrors));
			}
		}
		#endregion

		#region Run information and errors
		private void DisplayRunInfo(object sender, EventArgs e)
		{
			while (true)
			{
				RunInfo ri;
				lock (runInfoQueue)
				{
					if (runInfoQueue.Count == 0)
					{
						return;
					}
					ri = (RunInfo)runInfoQueue.Dequeue();
				}
				ShowRunInfo(ri);
			}
		}

		/// <summary>
		/// Hands a run information to the screen that shows it.
		/// </summary>
		private void ShowRunInfo(RunInfo ri)
		{
			if (ri is TemperatureRI)
			{
				formStatus.HandleTemperature((TemperatureRI)ri);
			}
			else if (ri is CellTemperatureRI)
			{
				formStatus.HandleCellTemperature((CellTemperatureRI)ri);
			}
			else if (ri is SimpleStatusRI)
			{
				formStatus.SetCurrentOperation(((SimpleStatusRI)ri).Status);
			}
			else if (ri is SimpleFeedbackRI)
			{
				formActions.SetManualAction(((SimpleFeedbackRI)ri).Message);
			}
			else if (ri is AnalyzingSampleRI)
			{
				AnalyzingSampleRI asri = (AnalyzingSampleRI)ri;
				formStatus.SetVialInfo(asri.Analyzing, asri.Position, false);
			}
			else if (ri is AnalyzingAutoControlSampleRI)
			{
				AnalyzingAutoControlSampleRI aacri = (AnalyzingAutoControlSampleRI)ri;
				formStatus.SetIsAnalyzing(formStatus.GetReagentVial(aacri.Position), aacri.Analyzing);
			}
			else if (ri is CalibratingRI)
			{
				CalibratingRI cri = (CalibratingRI)ri;
				formStatus.SetIsAnalyzing(formStatus.FindReagentIndicator(cri.ReagentCode), cri.Calibrating);
			}
			else if (ri is MDVialPositionRI)
			{
				MDVialPositionRI vpri = (MDVialPositionRI)ri;
				formStatus.SetVialInfo(false, vpri.Position, vpri.IsEmpty);
				// The open vials screen follows it: a vial put in there takes the rack's eject time.
				formGraphs.formForscusVials.SetVial(vpri.Position, vpri.IsEmpty, true);
				// So does the open batch screen.
				if (formActions.theNewBatchForm != null && formActions.theNewBatchForm.Visible)
					formActions.theNewBatchForm.SetVial(vpri.Position, vpri.IsEmpty, true);
			}
			else if (ri is BottlePositionRI)
			{
				BottlePositionRI bpri = (BottlePositionRI)ri;
				formStatus.SetReagentsInfo(bpri.Position, bpri.Content, bpri.IsEmpty);
				// A bottle the sensor found in a vacant position opens the selection of its content.
				formCassetteCode.SetReagentsInfo(bpri.Position, bpri.Content, bpri.IsEmpty, bpri.bottlePositionStatus == BottlePositionStatus.Vacant);
				if (bpri.Content is BottleInfo_ReagentComposite)
				{
					string analyte = ((BottleInfo_ReagentComposite)bpri.Content).analyteCode;
					formCassetteCode.SetLinearityIntervalForIndicators(bpri.Position, analyte, theIViewController.GetLinearityInterval(analyte));
				}
				if (bpri.IsEmpty && formCassetteCode.theSelectBottlesForm != null)
				{
					formCassetteCode.theSelectBottlesForm.CloseOnRemoval(bpri.Position);
				}
			}
			else if (ri is CalibrationChangeRI || ri is CalibrationCompletedRI)
			{
				formStatus.CheckReagents(true);
				formCassetteCode.UpdateCassetteInformation();
			}
			else if (ri is RackInsertedRI)
			{
				formCassetteCode.NoReagentRack = !((RackInsertedRI)ri).RackAllowed;
				formCassetteCode.UpdateCassetteInformation();
				formCassetteCode.CheckExpireDate();
			}
			else if (ri is NoRackRI || ri is RackEjectedRI)
			{
				formCassetteCode.NoReagentRack = true;
				formCassetteCode.ClearAllReagentIndicators();
			}
			else if (ri is RackHolderRI)
			{
				RackHolderRI rhri = (RackHolderRI)ri;
				if (rhri.Code == (uint)RackModule.SAMPLE_RACK)
				{
					formGraphs.VialRackHolder(rhri.Ejected);
					// So does the batch screen's Vials out, which opens this rack.
					if (formActions.theNewBatchForm != null)
						formActions.theNewBatchForm.RackStatus(rhri.Ejected);
				}
				else if (rhri.Code == (uint)RackModule.Reagent)
				{
					formCassetteCode.ReagentRackIsOut = rhri.Ejected;
				}
			}
			else if (ri is ChangeNeedleRI)
			{
				if (formChangeNeedle != null)
				{
					if (((ChangeNeedleRI)ri).Finished)
					{
						ChangingSampleNeedle = false;
						formChangeNeedle.RacksAreIn();
					}
					else
					{
						formChangeNeedle.RacksAreOut();
					}
				}
			}
			else if (ri is TransportModeRI)
			{
				ShowTransportMode(((TransportModeRI)ri).transportMode);
			}
			else if (ri is ServiceStatusRI)
			{
				formStatus.SetServiceStatus(((ServiceStatusRI)ri).ServiceScheduled);
			}
			else if (ri is FluidRI)
			{
				if (((FluidRI)ri).theFluid == FluidRI.Fluid.Wash)
				{
					formStatus.WashWarning(ri is FluidResetRI);
				}
			}
			else if (ri is RemovableMediaProgressRI)
			{
				RemovableMediaProgressRI rmpri = (RemovableMediaProgressRI)ri;
				formDatabase.RemovableMediaProgress(rmpri.Position, rmpri.EstimatedTotal);
			}
			else if (ri is AbstractControlSampleRI || ri is ControlSamplePointAddedRI)
			{
				formControlSamples.DisplayRefreshNeeded(true);
				AutoControlSampleRI acri = ri as AutoControlSampleRI;
				// The final result of an auto control sets its analyte's slot on the indicators of the bottles holding that control.
				if (acri != null && acri.LastSampleResult)
				{
					EnumReagentType ert = EnumReagentType.ControlNormal;
					if (acri.AutoControlSampleType == "AutoControlLow")
						ert = EnumReagentType.ControlLow;
					else if (acri.AutoControlSampleType == "AutoControlHigh")
						ert = EnumReagentType.ControlElevated;
					AutoControlStatusEnum acs;
					switch (acri.AutoControlResult)
					{
						case AutoControlResultEnum.ResultOK:
							acs = AutoControlStatusEnum.OK;
							break;
						case AutoControlResultEnum.ResultTooLow:
							acs = AutoControlStatusEnum.TooLow;
							break;
						case AutoControlResultEnum.ResultTooHigh:
							acs = AutoControlStatusEnum.TooHigh;
							break;
						default:
							acs = AutoControlStatusEnum.Failed;
							break;
					}
					for (int pos = 1; pos <= NR_OF_REAGENT_VIALS; pos++)
					{
						foreach (ReagentVialStatus rvs in new ReagentVialStatus[] { formStatus.GetReagentVial(pos), formCassetteCode.GetReagentIndicator(pos) })
						{
							for (int i = 0; i < rvs.ACStatus.GetLength(); i++)
							{
								if (rvs.ReagentType == ert && rvs.GetOrderedReagent(i) == acri.AnalyteCode)
								{
									rvs.ACStatus[i] = acs;
								}
							}
						}
					}
				}
			}
			else if (ri is MeasurementPointAddedRI)
			{
				formGraphs.SetAllGraphs(true, false);
			}
			else if (ri is ReagentWarningRI)
			{
				SetReagentWarning(true);
				AddToStatusMessages(new RunInfoListBox(0, ri.GetType().Name, true, ReagentWarningText((ReagentWarningRI)ri)));
			}
		}

		/// <summary>
		/// The transport mode (shut-down) steps: the racks are out, the machine is ready for
		/// transport, or the cancel is done.
		/// </summary>
		private void ShowTransportMode(TransportModeEnum mode)
		{
			if (formTransportMode == null)
			{
				return;
			}
			switch (mode)
			{
				case TransportModeEnum.LoadRack:
					formTransportMode.RacksAreOut();
					break;
				case TransportModeEnum.UnLoadRack:
					formTransportMode.RacksAreIn();
					break;
				case TransportModeEnum.eTransportMovePositionerRight:
					if (CancellingTransportMode)
					{
						CancellingTransportMode = false;
						formTransportMode.DoClose();
					}
					break;
			}
		}

		private string ReagentWarningText(ReagentWarningRI rwri)
		{
			if (rwri is ReagentWarningVolumeRI)
			{
				return string.Format(LocRM.GetString("strReagentWarningVolume"), ((ReagentWarningVolumeRI)rwri).RemainingInjections);
			}
			return string.Format(LocRM.GetString("strReagentWarningTime"), (int)((ReagentWarningTimeRI)rwri).RemainingTime.TotalHours);
		}

		private void DisplayErrors(object sender, EventArgs e)
		{
			while (true)
			{
				IscusError error;
				lock (errorQueue)
				{
					if (errorQueue.Count == 0)
					{
						return;
					}
					error = (IscusError)errorQueue.Dequeue();
				}
				formStatusMessages.LastIscusError = error.DebugString();
				// The status messages hold back while the override dialog is open and come up after it;
				// a sensor error reported while it is open goes to the list only.
				if (error is WashWasteError && !formSelectOverridenSensors.Visible)
				{
					formStatusMessages.ModalDialog = true;
					OverrideSensors();
					formStatusMessages.ModalDialog = false;
				}
				AddToStatusMessages(new RunInfoListBox((int)error.ErrorLevel, error.GetType().Name, false, error.DebugString()));
			}
		}

		private void AddToStatusMessages(RunInfoListBox rlb)
		{
			formStatusMessages.AddToList(rlb);
			if (statusMessagesActive)
			{
				formStatusMessages.DoShow(true);
			}
		}

		/// <summary>
		/// After a wash or waste sensor error the user may tell the core to ignore a sensor that
		/// is known to be faulty.
		/// </summary>
		private void OverrideSensors()
		{
			SensorEnum[] sensors = { SensorEnum.Wash_Waste_Door, SensorEnum.Wash_empty, SensorEnum.WasteBottlePresent, SensorEnum.WasteFull, SensorEnum.WashBottlePresent };
			foreach (SensorEnum sensor in sensors)
			{
				formSelectOverridenSensors.SetSensor(sensor, theIViewController.GetOverriddenSensor(sensor));
			}
			DialogForm lastDialog = GetLastDialog();
			SetLastDialog(DialogForm.DialogFormOverride);
			if (formSelectOverridenSensors.ShowDialog() == DialogResult.OK)
			{
				theIViewController.OverrideSensor(SensorEnum.Wash_Waste_Door, formSelectOverridenSensors.cbHandle.Checked);
				theIViewController.OverrideSensor(SensorEnum.Wash_empty, formSelectOverridenSensors.cbWashEmpty.Checked);
				theIViewController.OverrideSensor(SensorEnum.WasteBottlePresent, formSelectOverridenSensors.cbWasteBottlePresentSensor.Checked);
				theIViewController.OverrideSensor(SensorEnum.WasteFull, formSelectOverridenSensors.cbWasteFullSensor.Checked);
				theIViewController.OverrideSensor(SensorEnum.WashBottlePresent, formSelectOverridenSensors.cbWashBottlePresentSensor.Checked);
			}
			SetLastDialog(lastDialog);
		}

		private void timerClock_Tick(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now;
			string time = (theAMstring == "") ? now.ToString("HH:mm") :
				now.ToString("h:mm") + " " + ((now.Hour < 12) ? theAMstring : thePMstring);
			string dtString = now.ToShortDateString() + " " + time;
			formStatus.transparentLabelDateTime.Text = dtString;
			formDateTime.UpdateTime(dtString, now);
			formStatus.CheckLastCurrentOperation();
			if (EnableXMScanning && GetDataDevice() != PATIENT_DATA_DEVICE)
			{
				ForceGetDataDevice();
			}
		}
		#endregion

		#region CLIA
		public CLIAIsActive CLIAIsActive
		{
			get { return CLIAIsActiveStatic; }
			set { CLIAIsActiveStatic = value; }
		}

		/// <summary>
		/// Asks the CLIA module whether CLIA is active; its answer sets CLIAIsActive. False when
		/// the module is not running.
		/// </summary>
		public bool IsCLIAActive()
		{
			return CLIA.SendToCLIAModule(WM_CLIA_IS_ACTIVE, 0, CLIA.mainHandle);
		}

		/// <summary>
		/// The CLIA module shows its log; it tells when the viewer is closed.
		/// </summary>
		public void ViewCLIALog()
		{
			if (!CLIA.SendToCLIAModule(WM_SHOW_CLIA_LOG, 0, CLIA.mainHandle))
			{
				formActions.Enabled = true;
				formStatus.EnableDialogSelector(true);
			}
		}

		/// <summary>
		/// The CLIA module's answer to an authorization request: an authorized action goes on
		/// where its screen left it, a refused one brings back the screen that asked.
		/// </summary>
		private void AuthorizedAction(AuthorizeCathegory category, bool authorized)
		{
			formStatus.Show();
			if (!authorized)
			{
				DoShow(GetLastDialog());
				return;
			}
			switch (category)
			{
				case AuthorizeCathegory.DataBaseApplication:
					formActions.DoOpenDatabase();
					break;
				case AuthorizeCathegory.ChangeExternalStatusApplication:
					formActions.DoOpenServiceCode();
					break;
				case AuthorizeCathegory.BatchSamplesRunApplication:
					formActions.DoBatchAnalysis();
					break;
				case AuthorizeCathegory.NormalSamplesRunApplication:
					formGraphs.Show();
					formGraphs.DoAnalyse();
					break;
				case AuthorizeCathegory.CarriageActionReagentCalibrators:
					formActions.Show();
					formCassetteCode.DoChangeReagentCassette();
					break;
				case AuthorizeCathegory.AccessEventsSettingsApplication:
				case AuthorizeCathegory.CarriageActionWarning:
					formGraphs.frmEvents.DoOkClick();
					break;
				case AuthorizeCathegory.CarriageActionError:
					formGraphs.frmEvents.DoDelete();
					break;
				case AuthorizeCathegory.AccessSamplePrintingApplication:
					formGraphs.InvokedPrint(this, EventArgs.Empty);
					break;
				case AuthorizeCathegory.AccessQualityAssuranceApplication:
					formIscusParameters.QATabEnable(true);
					break;
			}
		}
		#endregion

		#region Showing the screens
		/// <summary>
		/// Shows a screen in place of the one shown before.
		/// </summary>
		public void DoShow(Form aForm)
		{
			if (aForm == null)
			{
				return;
			}
			if (lastShownForm != null && lastShownForm != aForm && !lastShownForm.IsDisposed)
			{
				lastShownForm.Hide();
			}
			lastShownForm = aForm;
			IForscusForms forscusForm = aForm as IForscusForms;
			if (forscusForm != null)
			{
				forscusForm.Activate();
			}
			aForm.Show();
			aForm.BringToFront();
			if (forscusForm != null)
			{
				forscusForm.OnShowForm();
			}
		}

		public void DoShow(DialogForm aDialog)
		{
			switch (aDialog)
			{
				case DialogForm.DialogFormActions:
					DoShow(formActions);
					break;
				case DialogForm.DialogFormGraphs:
					DoShow(formGraphs);
					break;
				case DialogForm.DialogFormCassetteCode:
					DoShow(formCassetteCode);
					break;
				case DialogForm.DialogFormBatchNew:
					DoShow(formActions.theNewBatchForm);
					break;
				case DialogForm.DialogFormForscusVials:
					DoShow(formGraphs.formForscusVials);
					break;
				case DialogForm.DialogFormIscusParameters:
					DoShow(formIscusParameters);
					break;
				case DialogForm.DialogFormDateTime:
					DoShow(formDateTime);
					break;
				case DialogForm.DialogFormDatabase:
					DoShow(formDatabase);
					break;
				case DialogForm.DialogFormOverride:
					DoShow(formSelectOverridenSensors);
					break;
				case DialogForm.DialogFormEvents:
					DoShow(formGraphs.frmEvents);
					break;
				case DialogForm.DialogFormTransportMode:
					DoShow(formTransportMode);
					break;
				case DialogForm.DialogFormPrint:
					DoShow(formGraphs.formPrint);
					break;
				case DialogForm.DialogFormMDPoints:
					DoShow(formGraphs.frmMDPoints);
					break;
				case DialogForm.DialogFormLogfile:
					DoShow(formActions.theLogfileForm);
					break;
				case DialogForm.DialogFormControlSamples:
					DoShow(formControlSamples);
					break;
				case DialogForm.DialogFormChangeNeedle:
					DoShow(formChangeNeedle);
					break;
				default:
					DoShow(formPatient);
					break;
			}
		}

		public void SetLastDialog(DialogForm aDialog)
		{
			formStatus.LastShownDialog = aDialog;
		}

		public DialogForm GetLastDialog()
		{
			return formStatus.LastShownDialog;
		}

		public void FormStatusEnable(bool enable)
		{
			FormStatusEnable(enable, FormStatus.DialogIndicatorTab.ditNone);
		}

		public void FormStatusEnable(bool enable, FormStatus.DialogIndicatorTab dit)
		{
			formStatus.DoEnable(enable, dit);
		}

		/// <summary>
		/// Whether the status messages may come up over the shown screen.
		/// </summary>
		public void ActivateStatusMessages()
		{
			ActivateStatusMessages(true);
		}

		public void ActivateStatusMessages(bool activate)
		{
			statusMessagesActive = activate;
			if (activate && formStatusMessages.WantsFocus)
			{
				formStatusMessages.DoShow(true);
			}
		}

		public void BringBackgroundToFront()
		{
			formBackground.BringToFront();
			formStatus.BringToFront();
		}

		public void SetBackgroundHeader(ForscusForms aForm)
		{
			switch (aForm)
			{
				case ForscusForms.FormPatient:
					labelHeader.Text = LocRM.GetString("strPatient");
					break;
				case ForscusForms.FormActions:
					labelHeader.Text = LocRM.GetString("strActions");
					break;
				case ForscusForms.FormGraphs:
					labelHeader.Text = LocRM.GetString("strGraphs");
					break;
			}
		}

		/// <summary>
		/// A screen fills the area above the status bar, without border.
		/// </summary>
		public void SetFormAttributes(Form aForm)
		{
			SetFormAttributes(aForm, FORM_HEIGHT);
		}

		public void SetFormAttributes(Form aForm, int height)
		{
			aForm.FormBorderStyle = FormBorderStyle.None;
			aForm.ControlBox = false;
			aForm.ShowInTaskbar = false;
			aForm.StartPosition = FormStartPosition.Manual;
			aForm.Bounds = new Rectangle(0, 0, 800, height);
		}

		public void SetFormAttributes(Form aForm, UserVerifyForm userVerifyForm)
		{
			SetFormAttributes(aForm);
		}

		public void SetFormAttributes(Form aForm, FormMan.FormAttributes formAttributes)
		{
			SetFormAttributes(aForm);
		}
		#endregion

		#region Settings handed on to the core
		public void SetUseSIP(bool useSIP)
		{
			formPatient.UseSIP(useSIP);
			formCassetteCode.UseSIP(useSIP);
			formDateTime.UseSIP(useSIP);
		}

		/// <summary>
		/// Hands the stored remote data host and log host to the core, each only when changed.
		/// </summary>
		public void SetRemote(bool remoteHostChanged, bool remoteLogChanged)
		{
			if (remoteHostChanged)
			{
				int port;
				if (IscusParameters.SendDataToHost && int.TryParse(IscusParameters.RemoteDataPort, out port))
				{
					theIViewController.SetRemoteClient(IscusParameters.RemoteDataHost, port, IscusParameters.Protocol);
				}
				else
				{
					theIViewController.SetRemoteClient("", 0, IscusParameters.Protocol);
				}
			}
			if (remoteLogChanged)
			{
				int port;
				if (IscusParameters.SendLogToHost && int.TryParse(IscusParameters.RemoteLogPort, out port))
				{
					theIViewController.SetRemoteLogHost(IscusParameters.RemoteLogHost, port);
				}
				else
				{
					theIViewController.SetRemoteLogHost("", 0);
				}
			}
		}

		public void SetAutoControl()
		{
			theIViewController.RunAutoControlsOnReagentChange(IscusParameters.AutoControlRunAtReagentChange);
			theIViewController.SetAutoControlInterval(IscusParameters.AutoControlRunRegularlyInterval);
		}

		public void SetReagentRack(ReagentRack aRack)
		{
			theReagentRack = aRack;
		}

		/// <summary>
		/// The CLIA module asks for the lots and expire dates of the new reagents.
		/// </summary>
		public void SetReagentLots()
		{
			CLIA.SendISCUSflexEvent(11);
		}

		/// <summary>
		/// A reagent about to run out makes the reagent button of the actions screen blink.
		/// </summary>
		public void SetReagentWarning(bool doWarn)
		{
			formActions.coloredButtonReagentOpen.Blink = doWarn ? 500 : 0;
		}
		#endregion

		#region Patients and catheters
		public PatientAdmission GetAdmissionFromPatientID(string patientID)
		{
			foreach (PatientAdmission pa in theIViewController.GetActiveAdmissions())
			{
				if (pa.PatientID == patientID)
				{
					return pa;
				}
			}
			return null;
		}

		public string[] GetCatheterLocationsSorted()
		{
			ArrayList AL = new ArrayList(theIViewController.GetCatheterLocations());
			AL.Sort();
			return (string[])AL.ToArray(typeof(string));
		}

		/// <summary>
		/// The next vial ID: the trailing number counted up in its own width, cut from the left
		/// to maxLength. For example "AB0099" becomes "AB0100"; an ID without trailing digits
		/// stays.
		/// </summary>
		public string StepupVialID(string vialID, int maxLength)
		{
			if (vialID == null)
			{
				return "";
			}
			string f = vialID.TrimEnd("0123456789".ToCharArray());
			string digits = vialID.Substring(f.Length);
			if (digits == "")
			{
				return vialID;
			}
			long number = long.Parse(digits) + 1;
			digits = number.ToString().PadLeft(digits.Length, '0');
			digits = digits.Substring(digits.Length - Math.Min(digits.Length, Math.Max(maxLength - f.Length, 0)));
			return f + digits;
		}

		public string TranslateUnit(string unit)
		{
			string text = global::UserGUI.Units.ResourceManager.GetString("str" + unit.Replace('/', '_').Replace('u', 'µ'));
			return (text == null) ? unit : text;
		}

		public string GetCannulaRef()
		{
			int blank = CannulaType.IndexOf(' ');
			return (blank < 0) ? "" : CannulaType.Substring(blank + 1);
		}

		public bool CannulaTypeIsScrew()
		{
			return CannulaType.ToUpper().IndexOf("SCREW") >= 0;
		}

		/// <summary>
		/// True when the printout shall go ahead: asks first when the parameters say so.
		/// </summary>
		public bool AskForPrint()
		{
			if (!IscusParameters.PrinterAskBeforePrinting)
			{
				return true;
			}
			return FormYesNo.ShowDialog(LocRM.GetString("strPrintNow"), MessageBoxButtons.YesNo) == DialogResult.Yes;
		}
		#endregion

		#region External media
		public static string GetStoragePathRoot(XMLSource xmlSource)
		{
			switch (xmlSource)
			{
				case XMLSource.SDCard:
					return @"\SDMEM\";
				case XMLSource.USB:
					return @"\Hard Disk\";
				case XMLSource.NetworkStore:
					if (IscusParameters.UseNetworkStore)
					{
						return IscusParameters.NetworkStore;
					}
					break;
			}
			return @"\NAND Store\";
		}

		public static string GetStoragePath(XMLSource xmlSource)
		{
			return GetStoragePathRoot(xmlSource);
		}

		/// <summary>
		/// The folder on a medium that reports and logs go to; with create the ISCUSflex folder
		/// of the medium, made when missing, else the medium's root. Null when the medium is not
		/// there.
		/// </summary>
		public static string GetStoragePath(PatientDataDeviceEnum dataDevice, bool create)
		{
			string root;
			switch (dataDevice)
			{
				case PatientDataDeviceEnum.SDCard:
					root = OS_Access.SDMEM_CARD;
					break;
				case PatientDataDeviceEnum.USB:
					root = OS_Access.USB_HARDDISK;
					break;
				default:
					if (!IscusParameters.UseNetworkStore)
					{
						return null;
					}
					root = IscusParameters.NetworkStore;
					break;
			}
			if (!Directory.Exists(root + @"\"))
			{
				return null;
			}
			if (!create)
			{
				return root;
			}
			string path = Path.Combine(root, OS_Access.DEVICE_DATA_FOLDER);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// The medium patient data goes to: the SD card, else a USB memory, else the network
		/// store when it is used; empty when there is none.
		/// </summary>
		private string GetDataDevice()
		{
			if (Directory.Exists(PATIENT_DATA_DEVICE_SDMEM + @"\"))
			{
				return PATIENT_DATA_DEVICE_SDMEM;
			}
			if (Directory.Exists(PATIENT_DATA_DEVICE_USB + @"\"))
			{
				return PATIENT_DATA_DEVICE_USB;
			}
			if (IscusParameters.UseNetworkStore && Directory.Exists(IscusParameters.NetworkStore))
			{
				return IscusParameters.NetworkStore;
			}
			return "";
		}

		/// <summary>
		/// Looks for the medium again and tells the parameters and the database screens.
		/// </summary>
		public void ForceGetDataDevice()
		{
			string device = GetDataDevice();
			PATIENT_DATA_DEVICE = device;
			PATIENT_DATA_DIR = (device == "") ? "" : Path.Combine(device, "Data");
			formIscusParameters.SetDataDevice(device);
			// The database screen scans the medium from its first showing on, at each call.
			if (formDatabase.IsHandleCreated)
			{
				formDatabase.SetDataDevice(device, device == PATIENT_DATA_DEVICE_USB, device == PATIENT_DATA_DEVICE_SDMEM, true);
			}
		}

		public XMLSource GetDataSource(string dataDevice)
		{
			if (dataDevice == PATIENT_DATA_DEVICE_SDMEM)
			{
				return XMLSource.SDCard;
			}
			if (dataDevice == PATIENT_DATA_DEVICE_USB)
			{
				return XMLSource.USB;
			}
			if (dataDevice != "" && dataDevice == IscusParameters.NetworkStore)
			{
				return XMLSource.NetworkStore;
			}
			return XMLSource.SMC;
		}

		public string GetDataDeviceString(string dataDevice)
		{
			switch (GetDataSource(dataDevice))
			{
				case XMLSource.SDCard:
					return LocRM.GetString("strSDCard");
				case XMLSource.USB:
					return LocRM.GetString("strUSB");
				case XMLSource.NetworkStore:
					return IscusParameters.NetworkStore.Trim("\\".ToCharArray());
			}
			return "";
		}
		#endregion
	}
}
