/*
 * Acts as the view of the service GUI. AttachViewController loads the hardware, settings and
 * stored XYZ positions, and GetMainForm then builds the main window and starts the core. Run info
 * and errors arrive from the core, are queued under a lock and are shown by invoking handlers on
 * the main form's thread. Screens are created on demand and kept in fields, so each has one
 * instance. Reports are built as lists of lines with font markers, then sent to the printer or a
 * file. Database copies run on a worker thread that feeds XML tables to the server or to an open
 * writer, then close the status form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using MILEDEX;
using MILEDEX.Common;
using MILEDEX.Common.GUI;
using MILEDEX.IscusErrors;
using MILEDEX.OSAccess;
using MILEDEX.RunInformation;
using MILEDEX.SeriesBase;
using MILEDEX.ServiceGUI_Iscus.cmawebservices2;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.DataClasses;
using MILEDEX.ViewLibrary.Delegates;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.ViewLibrary.Interfaces;

namespace MILEDEX.ServiceGUI_Iscus
{
	/// <summary>
	/// Model class
	/// </summary>
	public partial class Model_ServiceGUI : IView
	{
		#region Variables
		/// <summary>
		/// Web-service client used both to upload database parts and to fetch the machine
		/// identifier; its timeout is set to 30 s only when a server upload starts.
		/// </summary>
		internal cmawebservices2.ProductionService_IscusNG webService = new MILEDEX.ServiceGUI_Iscus.cmawebservices2.ProductionService_IscusNG();
		internal string CurrentlyEnteredRackCode = "";

		internal const string NAME_OF_PRODUCTION_TEST_Optical = "Optical";
		internal const string NAME_OF_PRODUCTION_TEST_Repeatability_with_vials_05_ul = "Repeatability with vials 0.5 µl";
		internal const string NAME_OF_PRODUCTION_TEST_Repeatability_with_vials_02_ul = "Repeatability with vials 0.2 µl";
		internal const string NAME_OF_PRODUCTION_TEST_Carry_over = "Carry over";
		internal const string NAME_OF_PRODUCTION_TEST_Glucose = "Glucose";

		/// <summary>
		/// All three reagent load constants are 1140000, so DEFAULT_REAGENT_LOAD_POSITION_IN_DB
		/// returns the same value on every hardware.
		/// </summary>
		internal const uint DEFAULT_REAGENT_LOAD_POSITION_IN_DB_FORSCUS_NEWGEAR = 1140000;
		internal const uint DEFAULT_REAGENT_LOAD_POSITION_IN_DB_FORSCUS = 1140000;
		internal const uint DEFAULT_REAGENT_LOAD_POSITION_IN_DB_ISCUS = 1140000;
		/// <summary>
		/// Each position property checks for XE50 first, so NewXZGear only changes the result on
		/// other machines; on XE50 the ISCUS constant is returned whatever the gear setting.
		/// Initialize reads these once to seed the proposed positions, so changing NewXZGear
		/// afterwards does not update those copies.
		/// </summary>
		internal uint DEFAULT_REAGENT_LOAD_POSITION_IN_DB 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEFAULT_REAGENT_LOAD_POSITION_IN_DB_ISCUS;

				if (NewXZGear)
					return DEFAULT_REAGENT_LOAD_POSITION_IN_DB_FORSCUS_NEWGEAR;
				return DEFAULT_REAGENT_LOAD_POSITION_IN_DB_FORSCUS;
			}
		}

		internal const uint DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB_FORSCUS_NEWGEAR = 1135496;
		internal const uint DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB_FORSCUS = 1125000;
		internal const uint DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB_ISCUS = 1125000;
		internal uint DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB_ISCUS;

				if (NewXZGear)
					return DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB_FORSCUS_NEWGEAR;
				return DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB_FORSCUS;
			}
		}

		internal const uint DEFAULT_REAGENT_MIX_POSITION_IN_DB_FORSCUS_NEWGEAR = 1039504;
		internal const uint DEFAULT_REAGENT_MIX_POSITION_IN_DB_FORSCUS = 1100000;
		internal const uint DEFAULT_REAGENT_MIX_POSITION_IN_DB_ISCUS = 1030000;
		/// <summary>
		/// Mix position differs on all three paths: 1030000 on XE50, 1039504 with the new gear,
		/// 1100000 otherwise.
		/// </summary>
		internal uint DEFAULT_REAGENT_MIX_POSITION_IN_DB 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEFAULT_REAGENT_MIX_POSITION_IN_DB_ISCUS;

				if (NewXZGear)
					return DEFAULT_REAGENT_MIX_POSITION_IN_DB_FORSCUS_NEWGEAR;
				return DEFAULT_REAGENT_MIX_POSITION_IN_DB_FORSCUS;
			}
		}
		/// <summary>
		/// Hatch defaults do not depend on hardware; the open value seeds both the reagent and the
		/// vial hatch-open proposals.
		/// </summary>
		internal uint DEFAULT_HATCH_OPEN_POSITION_IN_DB = 940000;
		internal uint DEFAULT_HATCH_CLOSE_POSITION_IN_DB = 1010000;

		internal const uint DEFAULT_VIAL_LOAD_POSITION_IN_DB_FORSCUS_NEWGEAR = 1161792;
		internal const uint DEFAULT_VIAL_LOAD_POSITION_IN_DB_FORSCUS = 1130000;
		internal const uint DEFAULT_VIAL_LOAD_POSITION_IN_DB_ISCUS = 1070000;
		internal uint DEFAULT_VIAL_LOAD_POSITION_IN_DB 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEFAULT_VIAL_LOAD_POSITION_IN_DB_ISCUS;

				if (NewXZGear)
					return DEFAULT_VIAL_LOAD_POSITION_IN_DB_FORSCUS_NEWGEAR;
				return DEFAULT_VIAL_LOAD_POSITION_IN_DB_FORSCUS;
			}
		}

		internal const uint DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB_FORSCUS_NEWGEAR = 1090620;
		internal const uint DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB_FORSCUS = 1111100;
		internal const uint DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB_ISCUS = 997976;

		internal uint DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB_ISCUS;

				if (NewXZGear)
					return DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB_FORSCUS_NEWGEAR;
				return DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB_FORSCUS;
			}
		}

		internal const uint DEFAULT_VIAL_LOCK_POSITION_IN_DB_ISCUS = 959476;
		/// <summary>
		/// Both branches return the ISCUS lock position, so every machine gets 959476.
		/// </summary>
		internal uint DEFAULT_VIAL_LOCK_POSITION_IN_DB 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEFAULT_VIAL_LOCK_POSITION_IN_DB_ISCUS;
				return DEFAULT_VIAL_LOCK_POSITION_IN_DB_ISCUS;
			}
		}

		internal const int CONST_MICROSTEPS = 256;
		/// <summary>
		/// Kept in step with NewXZGear by its setter: 256 by default, 960 once the new gear is set.
		/// </summary>
		internal int XZGearStep = CONST_MICROSTEPS;
		
		internal const string WASHBIN_POSITION_NAME_IN_DB		= "Washbin";
		internal const string ABOVEWASHBIN_POSITION_NAME_IN_DB	= "AboveWashbin";
		internal const string REAGENT1_POSITION_NAME_IN_DB		= "Reagent 1";
		internal const string REAGENT1_PIERCE_POSITION_NAME_IN_DB	= "Reagent 1Pierce";

		private const int XHomePos						= 1034944;

		internal const uint DEFAULT_POSITION_IN_DB_X_WashBin_FORSCUS	= 1015552;
		internal const uint DEFAULT_POSITION_IN_DB_X_WashBin_ISCUS	= 1147392; // ISCUS
		/// <summary>
		/// XE50 uses the ISCUS wash-bin X position 1147392; all other hardware, whatever the gear,
		/// uses 1015552.
		/// </summary>
		internal uint DEFAULT_POSITION_IN_DB_X_WashBin 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEFAULT_POSITION_IN_DB_X_WashBin_ISCUS;
				return DEFAULT_POSITION_IN_DB_X_WashBin_FORSCUS;
			}
		}

		/// <summary>
		/// Pierce positions sit 2560 units from their reagent or calibrator position:
		/// Reagent1Pierce is 1480060 - 2560 = 1477500, while Reagent2 to 5 and Calibrator1 pierce
		/// 2560 higher, for example 1421692 + 2560 = 1424252. Reagents are spaced 58368 apart
		/// (1480060 - 1421692).
		/// </summary>
		private const int PiercePositionOffsetX			= 2560;
		/// <summary>
		/// Vials 1 to 3 are 30720 apart (1118720 - 1088000); Control_1 follows Vial_3 by 31230.
		/// </summary>
		private const int DEFAULT_POSITION_IN_DB_X_Vial_1 = 1118720;
		private const int DEFAULT_POSITION_IN_DB_X_Vial_1_FORSCUS = 1475840;
		private const int DEFAULT_POSITION_IN_DB_X_Vial_2 = 1088000;
		private const int DEFAULT_POSITION_IN_DB_X_Vial_3 = 1057280;
		private const int DEFAULT_POSITION_IN_DB_X_Control_1 = 1026050;
		internal const int DEFAULT_POSITION_IN_DB_X_Reagent1 = 1480060;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent2 = 1421692;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent3 = 1363324;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent4 = 1304956;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent5 = 1246588;
		private const int DEFAULT_POSITION_IN_DB_X_Calibrator1 = 1194600;
		internal const int DEFAULT_POSITION_IN_DB_X_Reagent1Pierce = 1477500;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent2Pierce = 1424252;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent3Pierce = 1365884;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent4Pierce = 1307516;
		private const int DEFAULT_POSITION_IN_DB_X_Reagent5Pierce = 1249148;
		private const int DEFAULT_POSITION_IN_DB_X_Calibrator1Pierce = 1197160;

		/// <summary>
		/// Proposed positions start from the DEFAULT_* values in Initialize and are then
		/// overwritten by ReagentLoad and VialLoad entries read from the controller; they are int
		/// copies of the uint defaults.
		/// </summary>
		internal int _proposedVialAnalysisPosition;
		internal int _proposedVialLockPosition;
		internal int _proposedVialLoadPosition;
		internal int _proposedReagentMixPosition;
		internal int _proposedReagentAnalysisPosition;
		internal int _proposedReagentLoadPosition;
		internal int _proposedHatchClosePosition;
		internal int _proposedHatchOpenPosition_Reagent;
		internal int _proposedHatchOpenPosition_Vial;

		private frmServiceMain mainForm;
		private FormStatusBar	theFormStatusBar;
		private FormStep1 theFormStep1;
		private FormStep2 theFormStep2;
		private FormStep3 theFormStep3;
		FormStep4 theFormStep4;
		FormStep5 theFormStep5;
		FormModuleTest theFormModuleTest;
		FormService theFormService;
		FormInfo theFormInfo;
		FormDevelopment theFormDevelopment;
		FormManualControl theFormManualControl;
		FormSensorTest theFormSensorTest;
		private MILEDEX.Common.GUI.FormForscusVials formForscusVials;

		MILEDEX.Common.GUI.FormCassetteCode		formReagents;
		internal FormStatus theFormStatus;

		/// <summary>
		/// Set in Initialize; every DEFAULT_* position property and DEGREES_PER_uSTEP dereference
		/// it, so none of them can be read before AttachViewController.
		/// </summary>
		internal Hardware theHardware;

		IViewController theIViewController;
		/// <summary>
		/// Filled by DoDispatchInfo on the caller's thread and locked on itself, so any reader on
		/// the main form's thread has to take the same lock.
		/// </summary>
		Queue runInfoQueue = new Queue();
		/// <summary>
		/// Errors queued by DoError and drained first in, first out by DisplayErrors, both under a
		/// lock on the list.
		/// </summary>
		ArrayList errorQueue = new ArrayList();

		#region Printer
		/// <summary>
		/// Shared by all instances; PrintHeader and PrintStringsToPrinter drive it, and its status
		/// events feed printerMessage.
		/// </summary>
		static internal MILEDEX.Printer.XE_50.PrintCommands thePrinter = new MILEDEX.Printer.XE_50.PrintCommands(2);
		/// <summary>
		/// Accumulated printer warnings, one per line, trimmed to 100 characters and cleared by any
		/// status that needs no message.
		/// </summary>
		static internal string printerMessage = "";

		// this flag indicates that the printer should be reset before the next printout, due to some union of events: 
		// lost communication, restored communication
		static internal bool resetBeforePrintout = true;

		/// <summary>
		/// Row width of the 8-point font, used to centre the service log columns; the report's rule
		/// lines are 30 characters.
		/// </summary>
		private const int CHARACTERS_PER_ROW_8 = 31;
		#endregion Printer

		/// <summary>
		/// Indexes 0 to 3 are reported as service groups A to D by EnterServiceCode.
		/// </summary>
		internal bool[] enabledServiceGroups = new bool[4]; 

		internal delegate void SimpleEventHandler();
		internal XZOffsetAdjustMode theXZOffsetMode;
		internal enum XZOffsetMode
		{
			offsetModeNormal = 0, 
			offsetModeReagent1 = 1,
			offsetModeWashBin = 2
		}

		/// <summary>
		/// Passed to the status bar as its patient count.
		/// </summary>
		private const int MAX_NR_OF_PATIENTS = 8;

		internal string mediaString;

		internal MILEDEX.ViewLibrary.XYZPositionInfo thePositionInfo_Reagent1;
		internal MILEDEX.ViewLibrary.XYZPositionInfo thePositionInfo_Reagent1_Pierce;
		internal MILEDEX.ViewLibrary.XYZPositionInfo	thePositionInfo_WashBin;
		internal MILEDEX.ViewLibrary.XYZPositionInfo	thePositionInfo_AboveWashBin;

		internal bool UVperformed = false;
		internal bool VISperformed = false;

		/// <summary>
		/// 0.000390625 is 1/2560, so one millimetre of hatch travel is 2560 microsteps.
		/// </summary>
		internal const double MM_PER_uSTEP_Hatch = 0.000390625;
		/// <summary>Degrees per uStep for ISCUS rotational axis</summary>
		private const double DEGREES_PER_uSTEP_ISCUS = 0.00075;
		private const double DEGREES_PER_uSTEP_FORSCUS = 0.00015;
		/// <summary>
		/// Worked example: 10000 microsteps are 7.5 degrees on XE50, 1.5 degrees with the old gear
		/// and 0.48 degrees with the new gear. As with the positions, XE50 ignores NewXZGear.
		/// </summary>
		internal double DEGREES_PER_uSTEP 
		{
			get
			{
				if (theHardware.MachineVersion==MachineHardwareEnum.XE50)
					return DEGREES_PER_uSTEP_ISCUS;
				
				if (NewXZGear)
					return 0.000048;
				
				return DEGREES_PER_uSTEP_FORSCUS;
			}
		}
		internal const uint RACK_CODE_PRODUCTION = 0;
		internal const uint RACK_CODE_CLEANING = 255;

		internal const int SERVICE_GUI = 0;
		internal const int USER_GUI = 1;

		internal bool adjustSyringesOnly = false;

		private bool _newXZGear = false;
		/// <summary>
		/// Setting the flag also sets XZGearStep, so the two always change together.
		/// </summary>
		internal bool NewXZGear 
		{
			set
			{
				_newXZGear = value;
				if(value)
				{
					this.XZGearStep = 960;
				}
				else
				{
					this.XZGearStep = Model_ServiceGUI.CONST_MICROSTEPS;
				}
			}
			get
			{
				return this._newXZGear;
			}
		}

		/// <summary>
		/// Writer for saving the database to removable media. The transfer, cancel and end handlers
		/// guard it with lock(this), and it is set to null once closed, so later table callbacks
		/// report that nothing was saved.
		/// </summary>
		internal StreamWriter swSaveDbToSdCard;
		#endregion Variables

		#region Private handling and initialisation
		/// <summary>
		/// Places the reagent screen at the origin at 800 by 568; with the 32-pixel status bar this
		/// makes 600 rows. AttachViewController calls it, and OpenReagents calls it again if the
		/// form is gone.
		/// </summary>
		private void CreateFormCassetteCode()
		{
			formReagents = new MILEDEX.Common.GUI.FormCassetteCode(this.theIViewController, true);
			formReagents.UseCassetteCode = MILEDEX.Common.GUI.IscusParameters.UseCassetteCode;
			formReagents.SetupHardware(this.theIViewController.GetHardware().MachineVersion);
			
			formReagents.Height = 568;
			formReagents.Width = 800;
			formReagents.Top = 0;
			formReagents.Left = 0;
		}

		/// <summary>
		/// Registers a form built elsewhere so GetFormFromIndex, ViewLogFile and the error display
		/// reuse it instead of creating another; forms of other types are ignored.
		/// </summary>
		internal void FormCreated(System.Windows.Forms.Form aForm)
		{
			if (aForm is FormStep1) this.theFormStep1 = aForm as FormStep1;
			if (aForm is FormStep2) this.theFormStep2 = aForm as FormStep2;
			if (aForm is FormStep3) this.theFormStep3 = aForm as FormStep3;
			if (aForm is FormStep4) this.theFormStep4 = aForm as FormStep4;
			if (aForm is FormStep5) this.theFormStep5 = aForm as FormStep5;
			if (aForm is FormModuleTest) this.theFormModuleTest = aForm as FormModuleTest;
			if (aForm is FormService) this.theFormService = aForm as FormService;
			if (aForm is FormInfo) this.theFormInfo = aForm as FormInfo;
			if (aForm is FormDevelopment) this.theFormDevelopment = aForm as FormDevelopment;
			if (aForm is FormManualControl) this.theFormManualControl = aForm as FormManualControl;
			if (aForm is FormSensorTest) this.theFormSensorTest = aForm as FormSensorTest;
		}

		/// <summary>
		/// Must run after theIViewController is set, since hardware, status bar, parameters and
		/// positions all come from it. theHardware is assigned first because the DEFAULT_* getters
		/// used below read it.
		/// </summary>
		private void Initialize()
		{
			theHardware = theIViewController.GetHardware();
			theFormStatusBar = new FormStatusBar(theIViewController, MAX_NR_OF_PATIENTS, theHardware.NoOfVials);
			theFormStatusBar.Height = 32;
			theFormStatusBar.Width = 800;
			theFormStatusBar.Show();
			OS_Access.SetAsTopmost(theFormStatusBar);

		    CommonGui.GetUniqueInstance(theIViewController);
			// The settings the screens read and write (IscusParameters) are loaded as the user GUI
			// loads them.
			IscusParameters.GetUniqueInstance(FormIscusParameters.GetUniqueInstance(theIViewController).GetCatheterLocationsSorted(), theIViewController);
			IscusParameters.ReadXML(XMLSource.SMC);

			// The defaults are applied first, so any position missing from the controller's list
			// keeps its hardware default.
			_proposedReagentAnalysisPosition = (int)this.DEFAULT_REAGENT_ANALYSIS_POSITION_IN_DB;
			_proposedReagentMixPosition = (int)this.DEFAULT_REAGENT_MIX_POSITION_IN_DB;
			_proposedVialLockPosition = (int)this.DEFAULT_VIAL_LOCK_POSITION_IN_DB;
			_proposedVialAnalysisPosition = (int)this.DEFAULT_VIAL_ANALYSIS_POSITION_IN_DB;
			_proposedVialLoadPosition = (int)this.DEFAULT_VIAL_LOAD_POSITION_IN_DB;
			_proposedReagentLoadPosition = (int)this.DEFAULT_REAGENT_LOAD_POSITION_IN_DB;
			_proposedHatchClosePosition = (int)this.DEFAULT_HATCH_CLOSE_POSITION_IN_DB;
			_proposedHatchOpenPosition_Reagent = (int)this.DEFAULT_HATCH_OPEN_POSITION_IN_DB;
			_proposedHatchOpenPosition_Vial = (int)this.DEFAULT_HATCH_OPEN_POSITION_IN_DB;
			// Only entries named ReagentLoad and VialLoad are used. A VialLoad entry is applied
			// only on HS12 and NOVA_PLUS; XE50 and any other hardware skip it.
			XYZPositionInfo[] aList = theIViewController.GetXYZPositions();
			foreach (XYZPositionInfo posInfo in aList)
			{
				switch (posInfo.Name)
				{
					case "ReagentLoad":
						_proposedHatchOpenPosition_Reagent = (int)posInfo.HatchPosition;
						_proposedReagentLoadPosition = (int)posInfo.ReaPosition;
						break;
					case "VialLoad":
						switch (theHardware.MachineVersion)
						{
							case MachineHardwareEnum.XE50:
								break;
							case MachineHardwareEnum.HS12:
							case MachineHardwareEnum.NOVA_PLUS:
								_proposedHatchOpenPosition_Vial = (int)posInfo.HatchPosition;
								_proposedVialLoadPosition = (int)posInfo.ReaPosition;
								break;
						}
						break;
				}
			}
			thePrinter.StatusEvent += new MILEDEX.Printer.XE_50.PrintCommands.StatusEventHandler(thePrinter_StatusEvent);
		}
		#endregion Private handling and initialisation

		#region Public handling
		/// <summary>
		/// Controller entry point for run info; DoDispatchInfo queues it and marshals the display
		/// to the UI thread.
		/// </summary>
		public void DispatchInfo(MILEDEX.RunInformation.RunInfo runInfo)
		{
			this.DoDispatchInfo(runInfo);
		}

		/// <summary>
		/// Order matters: store the controller, run Initialize, create step 4 eagerly, then the
		/// reagent screen. GetMainForm has to follow, because it starts the core.
		/// </summary>
		public void AttachViewController(MILEDEX.ViewLibrary.Interfaces.IViewController aViewController)
		{
			this.theIViewController = aViewController;
			Initialize();
			theFormStep4 = new FormStep4(theIViewController, this);
			// The reagent screen is made before the core starts, so the bottles and calibrations
			// the core reports at start reach it.
			CreateFormCassetteCode();
		}

		/// <summary>
		/// Writes a start-up entry to the service log before creating the main window; the caller
		/// gets the form only after StartCore has returned.
		/// </summary>
		public System.Windows.Forms.Form GetMainForm()
		{
			MILEDEX.Common.LogMaster.AppendServiceLog(string.Format("{0} - Service start-up", DateTime.Now.ToString("yyMMdd HH:mm")));
			this.mainForm = new frmServiceMain(this);
			this.mainForm.AttachViewController(theIViewController);
			// Windows CE creates a form's window with the form; here it is made now, so that the
			// run info and errors of the core can be invoked on it before the form is shown.
			IntPtr mainWindow = this.mainForm.Handle;
			this.theIViewController.StartCore();
			return this.mainForm;
		}

		/// <summary>
		/// Creates each screen on first request and returns the same instance afterwards; an
		/// unknown index falls back to step 1, created if needed.
		/// </summary>
		internal System.Windows.Forms.Form GetFormFromIndex(int anIndex)
		{
			switch (anIndex)
			{
				case frmServiceMain.INDEX_FORM_STEP1:
					if (this.theFormStep1 == null) this.theFormStep1 = new FormStep1(this.theIViewController, this);
					return this.theFormStep1;
				case frmServiceMain.INDEX_FORM_STEP2:
					if (this.theFormStep2 == null) this.theFormStep2 = new FormStep2(this.theIViewController, this);
					return this.theFormStep2;
				case frmServiceMain.INDEX_FORM_STEP3:
					if (this.theFormStep3 == null) this.theFormStep3 = new FormStep3(this.theIViewController, this);
					return this.theFormStep3;
				case frmServiceMain.INDEX_FORM_STEP4:
					if (this.theFormStep4 == null) this.theFormStep4 = new FormStep4(this.theIViewController, this);
					return this.theFormStep4;
				case frmServiceMain.INDEX_FORM_STEP5:
					if (this.theFormStep5 == null) this.theFormStep5 = new FormStep5(this.theIViewController, this);
					return this.theFormStep5;
				case frmServiceMain.INDEX_FORM_SERVICE:
					if (this.theFormService == null) this.theFormService = new FormService(this.theIViewController, this);
					return this.theFormService;
				case frmServiceMain.INDEX_FORM_MODULE_TEST:
					if (this.theFormModuleTest == null) this.theFormModuleTest = new FormModuleTest(this.theIViewController, this);
					return this.theFormModuleTest;
				case frmServiceMain.INDEX_FORM_INFO:
					if (this.theFormInfo == null) this.theFormInfo = new FormInfo(this.theIViewController, this);
					return this.theFormInfo;
				case frmServiceMain.INDEX_FORM_DEVELOPMENT:
					if (this.theFormDevelopment == null) this.theFormDevelopment = new FormDevelopment(this.theIViewController, this);
					return this.theFormDevelopment;
			}
			if (this.theFormStep1 == null) this.theFormStep1 = new FormStep1(this.theIViewController, this);
			return this.theFormStep1;
		}
		#endregion Public handling

		/// <summary>
		/// Reuses one sensor test form and resets it before each show. Once this form exists,
		/// DisplayErrors no longer raises a timed pop-up for every error.
		/// </summary>
		internal void RunSensorTest()
		{
			if (this.theFormSensorTest == null)
				this.theFormSensorTest = new FormSensorTest(this.theIViewController, this);
			theFormSensorTest.ResetTest();
			theFormSensorTest.Show();
		}

		internal event SimpleEventHandler OnUpdateEnabledServiceGroups;
		internal event SimpleEventHandler OnUpdateCurrentOffsets;

		/// <summary>
		/// Matching ignores case, since both sides are upper-cased. Group D is cleared first. Two
		/// codes add A to C, one adds only C, and one sets only D and clears A to C. An unknown
		/// code changes only D, so earlier unlocks stay. Example: on a fresh instance the C-only
		/// code returns "Unlocked: C". OnUpdateEnabledServiceGroups is raised without a null check,
		/// so it needs a subscriber first.
		/// </summary>
		internal string EnterServiceCode(string code)
		{
			code=code.ToUpper();
			enabledServiceGroups[3] = false;
			if (code.Equals("dart".ToUpper()))
			{
				enabledServiceGroups[0] = true;
				enabledServiceGroups[1] = true;
				enabledServiceGroups[2] = true;
			}
			else
				if (code.Equals("main".ToUpper()))
				{
					enabledServiceGroups[0] = true;
					enabledServiceGroups[1] = true;
					enabledServiceGroups[2] = true;
				}
				else
					if (code.Equals("1A2B3".ToUpper()))
					{
						enabledServiceGroups[2] = true;
					}
					else
						if (code.Equals("xzgear".ToUpper()))
						{
							enabledServiceGroups[0] = false;
							enabledServiceGroups[1] = false;
							enabledServiceGroups[2] = false;
							enabledServiceGroups[3] = true;
						}

			this.OnUpdateEnabledServiceGroups();
			StringBuilder result = new StringBuilder();
			result.Append("Unlocked:");
			if (enabledServiceGroups[0]) result.Append(" A");
			if (enabledServiceGroups[1]) result.Append(" B");
			if (enabledServiceGroups[2]) result.Append(" C");
			if (enabledServiceGroups[3]) result.Append(" D");
			return result.ToString();
		}
		
		/// <summary>
		/// Requires theFormStep1 to exist, through FormCreated or GetFormFromIndex.
		/// </summary>
		internal void ViewLogFile(int dataIndex)
		{
			theFormStep1.LaunchViewLogFiles(dataIndex);
		}

		#region Generic methods 
		/// <summary>
		/// Queues the item under the queue lock and logs it unless it is a TemperatureRI. It then
		/// runs DisplayRunInfo on the main form's thread with Invoke, which blocks until that
		/// returns. Before GetMainForm has created the form, items only accumulate in the queue.
		/// </summary>
		private void DoDispatchInfo(RunInfo runInfo)
		{
			lock (this.runInfoQueue)
			{
				this.runInfoQueue.Enqueue(runInfo);
			}
			if (!(runInfo is TemperatureRI))
			{
				MILEDEX.Common.LogMaster.AddToLog(LogMaster.Filter_General, runInfo.GetDebugString());
			}
			// send RunInfo to GUI 
			if (this.mainForm != null)
			{
				this.mainForm.Invoke(new EventHandler(this.DisplayRunInfo));
			}
		}

		/// <summary>
		/// Forwards text only once the info screen has been created.
		/// </summary>
		private void ShowRunInfo(string s)
		{
			if (theFormInfo != null) theFormInfo.ShowRunInfo(s);
		}

		/// <summary>
		/// Runs on the main form's thread through DoError and empties the whole queue each time, so
		/// one invoke can show errors queued by several calls. Each error goes to the info screen
		/// with a timestamp if that screen exists, to a 5-second pop-up unless the sensor test form
		/// exists, and to the status bar.
		/// </summary>
		private void DisplayErrors(object sender, System.EventArgs e)
		{
			lock (this.errorQueue)
			{
				while (this.errorQueue.Count > 0)
				{
					IscusError error = errorQueue[0] as IscusError;
					errorQueue.RemoveAt(0);

					string msgText;
					// With subsequent errors the text is "Primary error:" plus the first error,
					// then a line "Subsequent errors:" with each further error in parentheses.
					if (error.SubsequentErrors.Count > 0)
					{
						StringBuilder sb = new StringBuilder(string.Format("Primary error:{0}", error.DebugString()));
						sb.Append("\nSubsequent errors:");
						foreach (IscusError e2 in error.SubsequentErrors)
						{
							sb.Append(string.Format("({0})", e2.DebugString()));
						}
						msgText = sb.ToString();
					}
					else
					{
						msgText = error.DebugString();
					}

					if (theFormInfo != null)
						theFormInfo.DisplayError(string.Format("{0} {1}", DateTime.Now, msgText));

					if (theFormSensorTest == null)
						FormTimedMessage.DisplayInfo(msgText, 5000);

					this.theFormStatusBar.DisplayError(error);
				}
			}
		}

		/// <summary>
		/// Requires mainForm to be set by GetMainForm. The error is queued before the invoke so
		/// DisplayErrors finds it.
		/// </summary>
		private void DoError(IscusError anError)
		{
			lock (this.errorQueue)
			{
				this.errorQueue.Add(anError);
			}
			this.mainForm.Invoke(new EventHandler(this.DisplayErrors));
		}

		/// <summary>
		/// Maps a printer status to display text. Conditions needing no action give an empty text,
		/// which clears printerMessage; others are appended. Communication errors, faults,
		/// exceptions and sleep set resetBeforePrintout, so the next PrintHeader resets DTR first.
		/// </summary>
		private void thePrinter_StatusEvent(object sender, MILEDEX.Printer.XE_50.CommEventArgs e)
		{
			string msg = e.Message.ToString() + " " + e.Condition.ToString() + ": " + e.ConditionValue;
			// "Not Set" marks cases no branch handled, such as other message types or unlisted
			// values. It becomes an empty text below, so those cases also clear printerMessage.
			string displayMsg="Not Set";
			switch (e.Message)
			{
				case MILEDEX.Printer.XE_50.MessageType.Status:
				case MILEDEX.Printer.XE_50.MessageType.Reply:
					switch (e.Condition)
					{
						case MILEDEX.Printer.XE_50.ConditionType.CommandError:
							displayMsg = "Printer Command Error" + e.ConditionValue.ToString();
							break;
						case MILEDEX.Printer.XE_50.ConditionType.DoorStatus:
							if (e.ConditionValue=="Door closed") 
								displayMsg="";
							else
								displayMsg="Please close printer door"; 
							break;
						case MILEDEX.Printer.XE_50.ConditionType.PaperStatus:
							if (e.ConditionValue=="Paper OK") 
								displayMsg="";
							else
								displayMsg="Please load printer Paper"; 
							break;
						case MILEDEX.Printer.XE_50.ConditionType.CommunicationsError:
							displayMsg="Printer Communication Error"; 
							resetBeforePrintout = true;
							break;
						case MILEDEX.Printer.XE_50.ConditionType.Unknown:
							displayMsg=""; 
							break;
						case MILEDEX.Printer.XE_50.ConditionType.FaultDetected:
							switch (e.ConditionValue)
							{
								case "Printhead fault":
									displayMsg="PrinterFaultDetected0";
									break;
								case "Logic board fault":
									displayMsg="PrinterFaultDetected1";
									break;
								case "Paper source fault":
									displayMsg="PrinterFaultDetected2";
									break;
							}
							resetBeforePrintout = true;
							break;
						case MILEDEX.Printer.XE_50.ConditionType.PrinterState:
							switch (e.ConditionValue)
							{
								case "On-line":
									displayMsg="";
									break;
								case "Off-line":
									displayMsg="Printer is off-line";
									break;
								case "Exception":
									displayMsg="Printer Exception";
									resetBeforePrintout = true;
									break;
								case "Sleep":
									displayMsg="Printer Sleep";
									resetBeforePrintout = true;
									break;
							}
							break;
					}
					break;
			}
			if (displayMsg=="Not Set") displayMsg="";
			if (displayMsg=="")
			{
				printerMessage = "";
			}
			else
			{
				printerMessage = printerMessage + displayMsg + "\n";
				// Remove(1, Length - 100) keeps the first character and the last 99: with 130
				// characters, the 30 starting at index 1 are removed.
				if (printerMessage.Length>100)
				{
					printerMessage=printerMessage.Remove(1, printerMessage.Length-100);
				}
			}
			
			// The text is shown through the info screen on the main form's thread.
			if (theFormInfo!=null)
				this.mainForm.Invoke(new EventHandler(this.theFormInfo.DisplayPrinterText));
		}
		
		/// <summary>
		/// Controller entry point for errors, handled by DoError.
		/// </summary>
		public void Error(MILEDEX.IscusErrors.IscusError anError)
		{
			this.DoError(anError);
		}

		#endregion

		#region Reports and database transfer
		/// <summary>
		/// Clears resetBeforePrintout after one reset, so a single DTR reset covers every report
		/// until the printer reports another problem. Points8 and Points10 are font markers, not
		/// text: PrintStringsToPrinter switches font on them and PrintStringsToFile drops them.
		/// </summary>
		internal static ArrayList PrintHeader(string heading, string serialNo)
		{
			ArrayList result = new ArrayList();

			// Somehow printer communication Acknowledge messages can get lost on the serial interrupt, specific to Windows CE
			// This method provokes the printer to start communicating again
			if (resetBeforePrintout)
			{
				thePrinter.ResetDTR();
				resetBeforePrintout = false;
			}

			result.Add("Points8");
			result.Add("______________________________");
			result.Add("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
			result.Add("------------------------------");
			result.Add("Points10");
			result.Add(heading);
			result.Add("Points8");
			result.Add(DateTime.Now.ToString());
			result.Add(serialNo);
			result.Add("------------------------------");
			result.Add("");
			return result;
		}

		/// <summary>
		/// Leaves room for a signature, then adds ten empty lines after the end line.
		/// </summary>
		internal static ArrayList PrintFooter()
		{
			ArrayList result = new ArrayList();

			result.Add("------------------------------");
			result.Add("Approved by (Signature):");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("______________________________");
			result.Add("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
			result.Add("______________________________");
			result.Add("                 End of report");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");
			result.Add("");

			return result;
		}

		/// <summary>
		/// When the card folder exists, copies the whole service log to Logfile.txt under
		/// \SDMEM\BACKUP, replacing the earlier copy and ignoring any write error. It then formats
		/// the same lines for the report.
		/// </summary>
		private ArrayList PrintServiceLog()
		{
			ArrayList result = new ArrayList();
			result.Add("");
			result.Add("");
			result.Add("------------------------------");
			result.Add("Mechanical errors:");
			string[] serviceLogarray = this.theIViewController.GetServiceLog();

			try
			{
				if (Directory.Exists("\\SDMEM\\"))
				{
					if (!(Directory.Exists("\\SDMEM\\BACKUP\\"))) Directory.CreateDirectory("\\SDMEM\\BACKUP\\");
					StreamWriter swLogfile = new StreamWriter("\\SDMEM\\BACKUP\\" + "Logfile.txt", false); //filename
					try
					{
						foreach(string aLogLine in serviceLogarray)
						{
							swLogfile.WriteLine(aLogLine);
						}
					}
					finally
					{
					swLogfile.Close();
					}
				}
			}
			catch (System.Exception)
			{
			}
			// An empty log prints a placeholder instead of the column header.
			if(serviceLogarray.Length==0) result.Add("<no errors>");
			else
			{
				result.Add("");
				result.Add("Date-Time   -> Method => Error");
				foreach(string aLogLine in serviceLogarray)
				{
					string[] logparts = aLogLine.Split('\t');
					// Only lines shorter than the 31-character row with exactly three
					// tab-separated parts are spread out. For a 24-character line, frontPad is (31
					// - 24) / 2 = 3 and backPad is 31 - 24 - 3 = 4, giving 4 spaces before the
					// method and 3 before the error. Other lines print as they are.
					if (aLogLine.Length<CHARACTERS_PER_ROW_8 && logparts.Length==3)
					{
						int frontPad = (CHARACTERS_PER_ROW_8 - aLogLine.Length)/2;
						int backPad = CHARACTERS_PER_ROW_8 - aLogLine.Length - frontPad;
						result.Add(logparts[0] 
							+ logparts[1].PadLeft(backPad+logparts[1].Length)
							+ logparts[2].PadLeft(frontPad+logparts[2].Length));
					}
					else result.Add(aLogLine);
				}
				result.Add("");
			}
			result.Add("------------------------------");
			result.Add("");
			result.Add("");
			return result;
		}


		/// <summary>
		/// Sends each line to the printer on the caller's thread; entries are compared to the
		/// marker strings with Equals.
		/// </summary>
		internal static void PrintStringsToPrinter(ArrayList printStrings)
		{
			foreach (object printString in printStrings)
			{
				if(printString.Equals("Points10")) thePrinter.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points10);
				else if(printString.Equals("Points8")) thePrinter.SelectFont(MILEDEX.Printer.XE_50.PrintCommands.FontSize.Points8);
				else thePrinter.PrintLine(printString.ToString());
			}
		}
		/// <summary>
		/// Writes the lines, without font markers, to a file under \NAND Store\MCU, replacing any
		/// existing one, and returns its full path. Any exception gives an empty string instead.
		/// </summary>
		internal static string PrintStringsToFile(ArrayList printStrings, string baseFileName)
		{
			baseFileName = Path.Combine(@"\NAND Store\MCU", baseFileName);
			try
			{
				StreamWriter sw = File.CreateText(baseFileName);
				try
				{
					foreach (object printString in printStrings)
					{
						if(!printString.Equals("Points10") && !printString.Equals("Points8"))
							sw.WriteLine(printString.ToString());
					}
				}
				finally
				{
					sw.Close();
				}
				return baseFileName;
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// printLatestOnly sets latestCount to 0, which drops to -1 after the first test, so only
		/// the first test the controller returns is printed; otherwise the count never stops the
		/// loop. An exception shows a 10-second message, and the lines built so far are still
		/// returned.
		/// </summary>
		internal ArrayList PrintProductionTests(bool printLatestOnly)
		{
			ArrayList printStrings = new ArrayList();
			int latestCount = 3;
			if (printLatestOnly) latestCount=0;
			// Column widths for batch, number, result and value; a longer text is not cut and
			// simply widens the row.
			int[] columnWidths = new int[]{6, 3, 7, 15};
			try
			{
				string serialNo = this.theIViewController.GetSerialNo();
				foreach (object o in PrintHeader("Production Test Report", serialNo))
				{
					printStrings.Add(o);
				}
				printStrings.Add("Points8");
				ProductionTestInfo[] aRunList = this.theIViewController.GetProductionTests(serialNo);
				foreach (ProductionTestInfo aProductionTest in aRunList)
				{
					printStrings.Add("------------------------------");
					printStrings.Add(string.Format("Production Test id: {0}", aProductionTest.ProductionTestID));
					printStrings.Add(string.Format("Start: {0}", aProductionTest.Start));
					if (aProductionTest.End > DateTime.MinValue) printStrings.Add(string.Format("End: {0}", aProductionTest.End));
					ProductionTestCaseInfo[] caseList = this.theIViewController.GetProductionTestCases(aProductionTest.ProductionTestID);
					string lastMajor = "";
					string lastMinor = "";
					string lastComment = "";
					foreach (ProductionTestCaseInfo productionTestcase in caseList)
					{
						string realMajor = productionTestcase.MajorTest;
						string realMinor = productionTestcase.MinorTest;
						string comment = productionTestcase.Comment;
						// A new major test prints its heading in 10-point text and clears
						// lastMinor, so the minor title and the column header follow.
						if (!lastMajor.Equals(realMajor)) 
						{
							lastMajor = realMajor;
							lastMinor = "";
							printStrings.Add("");
                            printStrings.Add("----".PadLeft(17));
                            printStrings.Add("");
							printStrings.Add("Points10");
							printStrings.Add(string.Format("{0}", lastMajor));
							printStrings.Add("Points8");
						}
						if (!lastMinor.Equals(realMinor)) 
						{
							printStrings.Add("");
							printStrings.Add(string.Format("{0}", realMinor));
						}
						// A new non-empty comment clears lastMinor, so the column header repeats
						// under it even when the minor test is unchanged.
						if (productionTestcase.Comment.Length>0)
						{
							if (!lastComment.Equals(comment))
							{
								lastComment=comment;
								lastMinor = "";
								printStrings.Add(productionTestcase.Comment);
							}
						}
						if (!lastMinor.Equals(realMinor))
						{
							lastMinor = realMinor;
							printStrings.Add(string.Format("{0}{1}{2}", "Batch".PadLeft(columnWidths[0]), "No".PadLeft(columnWidths[1]), "Result".PadLeft(columnWidths[2])));
						}
						string successResult;
						// Result text: nil in either field gives FailReason or "unknown"; both OK
						// gives "OK"; OK with a failed post-analysis gives FailReason or "FAIL
						// (post)"; anything else gives FailReason or "FAIL".
						if (productionTestcase.Success==ProductionTestCaseInfo.Result.nil ||
							productionTestcase.PostAnalysisOK==ProductionTestCaseInfo.Result.nil)
						{
							successResult=productionTestcase.FailReason;
							if (successResult.Length==0) successResult="unknown";
						}
						else
						{
							if (productionTestcase.Success==ProductionTestCaseInfo.Result.OK)
							{
								if (productionTestcase.PostAnalysisOK==ProductionTestCaseInfo.Result.OK)
									successResult="OK";
								else
								{
									successResult=productionTestcase.FailReason;
									if (successResult.Length==0) successResult="FAIL (post)";
								}
							}
							else
							{
								successResult=productionTestcase.FailReason;
								if (successResult.Length==0) successResult="FAIL";
							}
						}
						string strValue="";
						// g3 keeps three significant digits, so 12.345 prints as (12.3).
						if (productionTestcase.HasValue) strValue=string.Format("({0:g3})", productionTestcase.Value);
						printStrings.Add(string.Format("{0}{1}{2}{3}", 
							productionTestcase.Batch.ToString().PadLeft(columnWidths[0]), 
							productionTestcase.Number.ToString().PadLeft(columnWidths[1]), 
							successResult.PadLeft(+columnWidths[2]),
							strValue.PadLeft(columnWidths[3])));
					}
					printStrings.Add("------------------------------");
					printStrings.Add("Test performed by (Signature):");
					printStrings.Add("");
					printStrings.Add("");
					printStrings.Add("");
					printStrings.Add("");
					printStrings.Add("------------------------------");
					latestCount--;
					if (printLatestOnly && latestCount < 0) break;
				}
				foreach(object o in this.PrintServiceLog())
				{
					printStrings.Add(o);
				}
				foreach (object o in PrintFooter())
				{
					printStrings.Add(o);
				}
			}
			catch (Exception e)
			{
				FormTimedMessage.DisplayInfo(string.Format("Print error:{0}",e.Message),10000);
			}
			return printStrings;
		}

		/// <summary>
		/// Called on the worker thread for each table. A read error is shown, but the table is
		/// still uploaded. A non-empty status from UploadDBPart is thrown, so the catch reports the
		/// table as failed with the error flag set.
		/// </summary>
		internal void DoSendXMLToServer(byte[] xmlDoc, string tableName, string error)
		{
			this.theFormStatus.UpdateInformation(string.Format("Sending data from {0} to the server...", tableName), false);

			try
			{
				if (error != null && error.Length > 0)
				{
					this.theFormStatus.UpdateInformation(string.Format("Error : {0}", error), true);
				}

				string status = this.webService.UploadDBPart(xmlDoc);
				if (status.Length > 0)
				{
					throw new ApplicationException(status);
				}
				this.theFormStatus.UpdateInformation(string.Format("Data from {0} has been sent to the server...", tableName), false);
			}
			catch (Exception exception)
			{
				this.theFormStatus.UpdateInformation(string.Format("Upload from {0} failed...{1}", tableName, exception.Message), true);
			}
		}

		/// <summary>
		/// Stops the controller's transfer and closes the media writer under the same lock as
		/// DoSendXMLToSD, so a table arriving afterwards is reported as not saved.
		/// </summary>
		internal void SendDatabaseToServerCancel(object sender, EventArgs e)
		{
			this.theIViewController.StopTransmitDatabase();
			lock(this)
			{
				if (this.swSaveDbToSdCard != null)
				{
					this.swSaveDbToSdCard.Close();
					this.swSaveDbToSdCard = null;
				}
			}
		}

		/// <summary>
		/// Progress callback from the transfer; shows the progress value and the table being read.
		/// </summary>
		internal void DoDBTransmitProgress(uint progress, string tableName)
		{
			theFormStatus.UpdateProgress(progress);
			theFormStatus.UpdateInformation(string.Format("Reading table {0}", tableName), false);
		}

		/// <summary>
		/// Writes each table under lock(this), so the write cannot overlap cancel or end closing
		/// the writer. A read error is written as a line before the table. The XML bytes are
		/// decoded as UTF-16 (Encoding.Unicode) and written as one entry followed by an empty line.
		/// </summary>
		internal void DoSendXMLToSD(byte[] xmlDoc, string tableName, string error)
		{
			theFormStatus.UpdateInformation(string.Format("Saving data from {0} on the {1}...", tableName, this.mediaString), false);

			try
			{
				lock(this)
				{
					if (error != null && error.Length > 0)
					{
						theFormStatus.UpdateInformation(string.Format("Error : {0}", error), true);
						if (this.swSaveDbToSdCard != null)
						{
							Encoding unicodeEncoding = System.Text.Encoding.Unicode;
							this.swSaveDbToSdCard.WriteLine(error);
						}
					}

					if (this.swSaveDbToSdCard != null)
					{
						System.Text.Encoding unicodeEncoding = System.Text.Encoding.Unicode;
						this.swSaveDbToSdCard.WriteLine(unicodeEncoding.GetString(xmlDoc, 0, xmlDoc.Length));
						this.swSaveDbToSdCard.WriteLine("");
						this.theFormStatus.UpdateInformation(string.Format("Data from {0} has been saved on the {1}...", tableName, this.mediaString), false);
					}
					else
					{
						theFormStatus.UpdateInformation(string.Format("Data from {0} has NOT been saved on the {1}...stopping", tableName, this.mediaString), true);
					}
				}
			}
			catch (Exception exception)
			{
				theFormStatus.UpdateInformation(string.Format("Save failed...{0}", exception.Message), true);
			}
		}

		/// <summary>
		/// The identifier is the serial number followed by the current date and time in brackets.
		/// The transfer runs on a new thread and finishes through EndSendDatabaseToServer.
		/// </summary>
		internal void StartSendDatabaseToSD()
		{
			ThreadContainer x = new ThreadContainer();
			string machineIdentifier = string.Format("{0}({1} {2})", this.theIViewController.GetSerialNo(), DateTime.Now.ToShortDateString(), DateTime.Now.ToString(MyCultureInfo.ShortTimeFormat));
			x.machineIdentifier=machineIdentifier;
			x.theIViewController = this.theIViewController;
			x.OnTableXmlData = new OnTableXmlDataDelegate(this.DoSendXMLToSD);
			x.OnDbTransmitProgress = new OnDbTransmitProgressDelegate(this.DoDBTransmitProgress);
			x.OnCompleted = new EventHandler(this.EndSendDatabaseToServer);
			new Thread(new ThreadStart(x.Run)).Start();
		}

		/// <summary>
		/// Sets a 30-second timeout, then asks the server for the machine identifier on the calling
		/// thread before the worker starts, so that request can block the caller.
		/// </summary>
		internal void StartSendDatabaseToServer()
		{
			webService.Timeout = 30000;
			ThreadContainer x = new ThreadContainer();
			x.machineIdentifier = this.webService.GetMachineIdentifier(theIViewController.GetSerialNo());
			x.theIViewController = this.theIViewController;
			x.OnTableXmlData = new OnTableXmlDataDelegate(this.DoSendXMLToServer);
			x.OnDbTransmitProgress = new OnDbTransmitProgressDelegate(this.DoDBTransmitProgress);
			x.OnCompleted = new EventHandler(this.EndSendDatabaseToServer);
			new Thread(new ThreadStart(x.Run)).Start();
		}

		/// <summary>
		/// Runs on the main form's thread. A failure kept in the container, or any upload error
		/// flagged on the status form, gives a red "Upload FAILED." with duration 0; otherwise a
		/// 20-second success message is shown. theFormStatus is cleared even if closing it throws.
		/// </summary>
		private void Invoked_EndSendDatabaseToServer(object sender, EventArgs e)
		{
			ThreadContainer container = sender as ThreadContainer;
			try
			{
				if (this.theFormStatus.ThereWereUploadErrors() || (container != null && container.failure != null))
				{
					FormTimedMessage.DisplayInfo("Upload FAILED.", 0, Color.Red);
				}
				else
				{
					FormTimedMessage.DisplayInfo("Copy database ended.", 20000);
				}
				this.theFormStatus.Close();
			}
			finally
			{
				this.theFormStatus = null;
			}
		}

		/// <summary>
		/// Bundles the controller, callbacks and identifier for one transfer; running and failure
		/// record how it ended.
		/// </summary>
		internal class ThreadContainer
		{
			public IViewController theIViewController;
			public OnTableXmlDataDelegate OnTableXmlData;
			public OnDbTransmitProgressDelegate OnDbTransmitProgress;
			public EventHandler OnCompleted;
			public string machineIdentifier;
			public bool running = true;
			public Exception failure;

			/// <summary>
			/// Runs on a worker thread. Transfer exceptions are kept in failure, and OnCompleted is
			/// always raised, so the status form is closed even after a failure.
			/// </summary>
			public void Run()
			{
				try
				{
					this.theIViewController.TransmitDatabase(machineIdentifier, OnTableXmlData, OnDbTransmitProgress);
				}
				catch (Exception exception)
				{
					failure = exception;
				}
				finally
				{
					running = false;
					this.OnCompleted(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Raised on the worker thread at the end of either transfer. The writer is closed first
		/// under lock(this). The sender is then passed through Invoke so
		/// Invoked_EndSendDatabaseToServer can read its failure, and the worker waits until that
		/// handler finishes.
		/// </summary>
		internal void EndSendDatabaseToServer(object sender, EventArgs e)
		{
			lock(this)
			{
				if (this.swSaveDbToSdCard != null)
				{
					if (this.swSaveDbToSdCard != null)
					{
						this.swSaveDbToSdCard.Close();
						this.swSaveDbToSdCard = null;
					}
				}
			}
			this.mainForm.Invoke(new EventHandler(this.Invoked_EndSendDatabaseToServer), new object[] { sender, e });
		}

		/// <summary>
		/// Under lock(this), marks every vial from 1 to NoOfVials as a patient vial with no
		/// position in the controller, the vial form and the status bar, then opens the rack. Only
		/// when the form is hidden is it reloaded from status, with catheter locations copied from
		/// the status bar; it is brought to the front each time.
		/// </summary>
		internal void OpenVials()
		{
			lock(this)
			{
				if (this.formForscusVials == null)
				{
					this.formForscusVials = new FormForscusVials(this.theIViewController, this.theHardware.NoOfVials);
				}
				for (int i=1;i<=this.theHardware.NoOfVials;i++)
				{
					this.theIViewController.SetVialPositionType(i, VialPositionTypeEnum.PatientVial);
					this.formForscusVials.SetVialPatientPosition(i, FormForscusVials.POSITION_NOT_SET);
					FormStatusBar.GetUniqueInstance().SetVialPatientPosition(i, FormForscusVials.POSITION_NOT_SET);
				}
				this.theIViewController.OpenVialRack();
				if (!this.formForscusVials.Visible)
				{
					this.formForscusVials.SetupVialsFromStatus(1);
					for (int i = 0; i < this.theHardware.NoOfVials; i++)
					{
						formForscusVials.SetCatheter(i + 1, FormStatusBar.GetUniqueInstance().GetVialCatheterLocation(i + 1));
					}

					this.formForscusVials.DoShow();
				}
				this.formForscusVials.BringToFront();
			}
		}

		/// <summary>
		/// Recreates the reagent screen if needed and refreshes it with the current UseCassetteCode
		/// before activating it.
		/// </summary>
		internal void OpenReagents()
		{
			if (this.formReagents == null)
			{
				CreateFormCassetteCode();
			}
			this.formReagents.Setup(IscusParameters.UseCassetteCode);
			this.formReagents.Activate();
		}

		#endregion

	}
}
