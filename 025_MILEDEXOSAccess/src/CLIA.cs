using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.WindowsCE.Forms;
using MILEDEX.WinCEControls;

namespace MILEDEX.OSAccess
{
	/// <summary>
	/// Both ends of the link between the analyzer and the CLIA module (001, CLIAModule.exe). The
	/// module keeps the users, control levels, reportable ranges and the CLIA log; the analyzer
	/// asks it for authorizations and reports what it did. They share the files in
	/// \NAND Store\MCU\CLIA and send each other window messages.
	/// To the module's window, found by its title "ISCUSflexCLIAModule": 1064 authorization
	/// request (WParam category + 256 * analyte bits, LParam the analyzer's window), 1065 event
	/// (WParam event number, LParam its argument), 1067 show the log, 1068 show (0) or hide,
	/// 1069 is CLIA active (LParam the analyzer's window), 1073 barcode scanner, 1074 calculation
	/// flags, 1075 check lot number.
	/// To the analyzer's window (mainHandle): 1066 authorization answer (WParam category, LParam 1
	/// authorized, 0 not), 1069 CLIA active (WParam 1 or 0), 1070 control levels changed, 1071
	/// reportable ranges changed, 1072 log viewer closed.
	/// </summary>
	public static class CLIA
	{
		private const string CLIA_FOLDER = @"\NAND Store\MCU\CLIA\";
		private const string CLIA_INI = CLIA_FOLDER + "CLIA.ini";
		private const string CONTROL_LEVELS_INI = CLIA_FOLDER + "ControlLevels.ini";
		private const string NOMINAL_CONTROL_LEVELS_INI = CLIA_FOLDER + "NominalControlLevels.ini";
		private const string REPORTABLE_RANGES_INI = CLIA_FOLDER + "ReportableRanges.ini";
		private const string LAST_USERS_INI = CLIA_FOLDER + "LastUsers.ini";
		private const string LAST_EVENT_INI = CLIA_FOLDER + "LastEvent.ini";
		private const string LAST_SAMPLE_FILE = CLIA_FOLDER + "LastSample.txt";
		private const string LAST_CONTROLS_FILE = CLIA_FOLDER + "LastControls.txt";
		private const string CLIA_LOG_FILE = CLIA_FOLDER + "CLIALog.txt";
		private const string CLIA_MODULE_WINDOW = "ISCUSflexCLIAModule";
		private const double GLUCOSE_MG_PER_MMOL = 18.02;

		private const int WM_AUTHORIZE = 1064;
		private const int WM_EVENT = 1065;
		private const int WM_AUTHORIZED_ACTION = 1066;
		private const int WM_CONTROL_LEVELS_UPDATE = 1070;
		private const int WM_REPORTABLE_RANGES_UPDATE = 1071;

		/// <summary>
		/// Keys of NominalControlLevels.ini: the glucose unit flag (22 characters, FormControlLevels
		/// keeps that many) and the glucose nominal in each unit.
		/// </summary>
		public const string GlucoseUnitIsmg_per_dL = "GlucoseUnitIsmg_per_dL";
		public const string GlucosemMName = "GlucosemM";
		public const string GlucosemgName = "Glucosemg";

		/// <summary>
		/// The analyzer's message window, which gets the answers. The analyzer sets it to its own
		/// window; the module takes it from each authorization request.
		/// </summary>
		public static int mainHandle;
		public static bool CheckLotNumber;
		public static ControlLevels controlLevels = new ControlLevels();
		public static NominalControlLevels nominalControlLevels = new NominalControlLevels();
		public static ReportableRanges reportableRanges = new ReportableRanges();

		private static GlucoseUnitEnum glucoseUnit = GlucoseUnitEnum.GLU_UNIT_MMOLL;
		private static IniFile cliaIni = new IniFile();
		private static string lastEvent = "";
		private static string lastEventType = "";
		private static string lastSample = "";
		private static string[] lastControls = new string[0];

		#region Messages
		//____________________________________________________________________________________
		/// <summary>
		/// Asks the CLIA module to authorize; the answer comes as message 1066. False when the
		/// module's window is not there.
		/// </summary>
		public static bool SendAuthorizationRequest(AuthorizeCathegory category, int analytesCombination)
		{
			return SendToCLIAModule(WM_AUTHORIZE, (int)category + (analytesCombination * 256), mainHandle);
		}

		public static void SendISCUSflexEvent(int anEvent)
		{
			SendToCLIAModule(WM_EVENT, anEvent, 0);
		}

		public static void SendISCUSflexEvent(int anEvent, TypeOfEvent typeOfEvent)
		{
			SendToCLIAModule(WM_EVENT, anEvent, (int)typeOfEvent);
		}

		public static void SendISCUSflexEvent(ActionIDEnum anEvent)
		{
			SendISCUSflexEvent((int)anEvent);
		}

		public static void SendISCUSflexAuthorizedAction(AuthorizeCathegory category, bool authorized)
		{
			SendToMain(WM_AUTHORIZED_ACTION, (int)category, authorized ? 1 : 0);
		}

		public static void SendISCUSflexUpdate()
		{
			SendToMain(WM_CONTROL_LEVELS_UPDATE, 0, 0);
		}

		public static void SendReportableRangesUpdate()
		{
			SendToMain(WM_REPORTABLE_RANGES_UPDATE, 0, 0);
		}

		public static bool SendToCLIAModule(int msg, int wParam, int lParam)
		{
			IntPtr hWnd = MessageWindow.FindWindow(CLIA_MODULE_WINDOW);
			if (hWnd == IntPtr.Zero)
			{
				return false;
			}
			Message aMessage = Message.Create(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
			MessageWindow.SendMessage(ref aMessage);
			return true;
		}

		private static void SendToMain(int msg, int wParam, int lParam)
		{
			Message aMessage = Message.Create(new IntPtr(mainHandle), msg, new IntPtr(wParam), new IntPtr(lParam));
			MessageWindow.SendMessage(ref aMessage);
		}
		#endregion

		#region Units
		public static GlucoseUnitEnum GlucoseUnit
		{
			get { return glucoseUnit; }
			set
			{
				// The analyzer sets the unit; the module reads it back through
				// UpdateNominalControlLevels.
				glucoseUnit = value;
				IniFile ini = ReadIni(NOMINAL_CONTROL_LEVELS_INI);
				ini.SetValue(GlucoseUnitIsmg_per_dL, (value == GlucoseUnitEnum.mg_dL) ? "1" : "0");
				WriteIni(NOMINAL_CONTROL_LEVELS_INI, ini);
			}
		}

		public static void SetGlucoseUnit(bool useMmolPerLiter)
		{
			glucoseUnit = useMmolPerLiter ? GlucoseUnitEnum.GLU_UNIT_MMOLL : GlucoseUnitEnum.mg_dL;
		}

		public static string GetUnit(string analyte)
		{
			if (analyte == "Glucose")
			{
				return (glucoseUnit == GlucoseUnitEnum.mg_dL) ? "mg/dL" : "mmol/L";
			}
			return GetValue(cliaIni, "Units", analyte, "mmol/L");
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Reads the analyte units that the analyzer last set.
		/// </summary>
		public static void GetCLIAIni()
		{
			cliaIni = ReadIni(CLIA_INI);
		}

		public static void SetUnits(List<string> analytes, List<string> units, List<double> conversions)
		{
			IniFile ini = new IniFile();
			for (int i = 0; i < analytes.Count; i++)
			{
				ini.SetValue("Units", analytes[i], units[i]);
				ini.SetValue("Conversion", analytes[i], ToText(conversions[i]));
			}
			WriteIni(CLIA_INI, ini);
			cliaIni = ini;
		}
		#endregion

		#region Control levels and reportable ranges
		public static void SetControlLevel(string level, string analyte, double value, ControlLevelType type)
		{
			switch (type)
			{
				case ControlLevelType.Min:
					controlLevels.Get(level).Min.Get(analyte).Value = value;
					break;
				case ControlLevelType.Max:
					controlLevels.Get(level).Max.Get(analyte).Value = value;
					break;
				default:
					nominalControlLevels.Get(level).Get(analyte).Value = value;
					break;
			}
		}

		public static void SetPreventSelection(PreventSelection preventSelection)
		{
			controlLevels.PreventSelection = preventSelection;
		}

		public static void SetActivateLowControlsCheck(bool activate)
		{
			controlLevels.Low.ActivateControlsCheck = activate;
		}

		public static void SetActivateNormalControlsCheck(bool activate)
		{
			controlLevels.Normal.ActivateControlsCheck = activate;
		}

		public static void SetActivateElevatedControlsCheck(bool activate)
		{
			controlLevels.Elevated.ActivateControlsCheck = activate;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Reads the limits, the check flags and the prevent selection; what the file lacks keeps
		/// its value.
		/// </summary>
		public static void UpdateControlLevels()
		{
			IniFile ini = ReadIni(CONTROL_LEVELS_INI);
			controlLevels.PreventSelection = (PreventSelection)Enum.Parse(typeof(PreventSelection),
				GetValue(ini, "", "PreventSelection", controlLevels.PreventSelection.ToString()));
			foreach (Level aLevel in controlLevels.Items)
			{
				aLevel.ActivateControlsCheck = GetValue(ini, aLevel.Name, "ActivateControlsCheck", aLevel.ActivateControlsCheck ? "1" : "0") == "1";
				foreach (AnalyteValue aMin in aLevel.Min.Items)
				{
					aMin.Value = InvariantParse.DoParse(GetValue(ini, aLevel.Name, aMin.Name + "Min", ToText(aMin.Value)));
				}
				foreach (AnalyteValue aMax in aLevel.Max.Items)
				{
					aMax.Value = InvariantParse.DoParse(GetValue(ini, aLevel.Name, aMax.Name + "Max", ToText(aMax.Value)));
				}
			}
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Writes ControlLevels.ini and, with withNominalControlLevels, the nominal values into
		/// NominalControlLevels.ini. False when a file could not be written.
		/// </summary>
		public static bool SaveControlLevels(bool withNominalControlLevels)
		{
			IniFile ini = new IniFile();
			ini.SetValue("PreventSelection", controlLevels.PreventSelection.ToString());
			foreach (Level aLevel in controlLevels.Items)
			{
				ini.SetValue(aLevel.Name, "ActivateControlsCheck", aLevel.ActivateControlsCheck ? "1" : "0");
				foreach (AnalyteValue aMin in aLevel.Min.Items)
				{
					ini.SetValue(aLevel.Name, aMin.Name + "Min", ToText(aMin.Value));
				}
				foreach (AnalyteValue aMax in aLevel.Max.Items)
				{
					ini.SetValue(aLevel.Name, aMax.Name + "Max", ToText(aMax.Value));
				}
			}
			bool saved = WriteIni(CONTROL_LEVELS_INI, ini);
			if (withNominalControlLevels)
			{
				IniFile nominalIni = ReadIni(NOMINAL_CONTROL_LEVELS_INI);
				nominalIni.SetValue(GlucoseUnitIsmg_per_dL, (glucoseUnit == GlucoseUnitEnum.mg_dL) ? "1" : "0");
				foreach (Level aLevel in controlLevels.Items)
				{
					AnalyteValues nominal = nominalControlLevels.Get(aLevel.Name);
					foreach (AnalyteValue aValue in nominal.Items)
					{
						nominalIni.SetValue(aLevel.Name, aValue.Name, ToText(aValue.Value));
					}
					double glucose = nominal.Glucose.Value;
					bool mgPerdL = glucoseUnit == GlucoseUnitEnum.mg_dL;
					nominalIni.SetValue(aLevel.Name, GlucosemMName, ToText(mgPerdL ? glucose / GLUCOSE_MG_PER_MMOL : glucose));
					nominalIni.SetValue(aLevel.Name, GlucosemgName, ToText(mgPerdL ? glucose : glucose * GLUCOSE_MG_PER_MMOL));
				}
				saved = WriteIni(NOMINAL_CONTROL_LEVELS_INI, nominalIni) && saved;
			}
			return saved;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Reads the nominal values; glucose is taken in the unit the file's flag names. Returns
		/// true when that unit is mmol/L.
		/// </summary>
		public static bool UpdateNominalControlLevels()
		{
			IniFile ini = ReadIni(NOMINAL_CONTROL_LEVELS_INI);
			bool mgPerdL = ini.GetValue(GlucoseUnitIsmg_per_dL) == "1";
			foreach (Level aLevel in controlLevels.Items)
			{
				AnalyteValues nominal = nominalControlLevels.Get(aLevel.Name);
				foreach (AnalyteValue aValue in nominal.Items)
				{
					aValue.Value = InvariantParse.DoParse(GetValue(ini, aLevel.Name, aValue.Name, ToText(aValue.Value)));
				}
				nominal.Glucose.Value = InvariantParse.DoParse(GetValue(ini, aLevel.Name,
					mgPerdL ? GlucosemgName : GlucosemMName, ToText(nominal.Glucose.Value)));
			}
			return !mgPerdL;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// The LOT of the nominal control levels; false when none is stored.
		/// </summary>
		public static bool GetLOT(ref string lot)
		{
			string storedLot = ReadIni(NOMINAL_CONTROL_LEVELS_INI).GetValue("LOT");
			if (storedLot == null)
			{
				return false;
			}
			lot = storedLot;
			return true;
		}

		public static void UpdateReportableRanges()
		{
			IniFile ini = ReadIni(REPORTABLE_RANGES_INI);
			reportableRanges.UseReportableRanges = GetValue(ini, "", "UseReportableRanges", reportableRanges.UseReportableRanges ? "1" : "0") == "1";
			foreach (AnalyteValue aMin in reportableRanges.Min.Items)
			{
				aMin.Value = InvariantParse.DoParse(GetValue(ini, aMin.Name, "Min", ToText(aMin.Value)));
			}
			foreach (AnalyteValue aMax in reportableRanges.Max.Items)
			{
				aMax.Value = InvariantParse.DoParse(GetValue(ini, aMax.Name, "Max", ToText(aMax.Value)));
			}
		}

		public static bool SaveReportableRanges()
		{
			IniFile ini = new IniFile();
			ini.SetValue("UseReportableRanges", reportableRanges.UseReportableRanges ? "1" : "0");
			for (int i = 0; i < reportableRanges.Min.Items.Length; i++)
			{
				ini.SetValue(reportableRanges.Min.Items[i].Name, "Min", ToText(reportableRanges.Min.Items[i].Value));
				ini.SetValue(reportableRanges.Max.Items[i].Name, "Max", ToText(reportableRanges.Max.Items[i].Value));
			}
			return WriteIni(REPORTABLE_RANGES_INI, ini);
		}
		#endregion

		#region Last user, event, sample and controls
		//____________________________________________________________________________________
		/// <summary>
		/// The user last authorized for the category, as the module keeps it in LastUsers.ini;
		/// "UNKNOWN" when none is stored.
		/// </summary>
		public static string GetLastUser(AuthorizeCathegory category)
		{
			string key = "";
			switch (category)
			{
				case AuthorizeCathegory.AccessQualityAssuranceApplication:
					key = "LastQAUser";
					break;
				case AuthorizeCathegory.AccessControlSettingsApplication:
				case AuthorizeCathegory.AccessPrintingApplication:
				case AuthorizeCathegory.AccessSamplePrintingApplication:
				case AuthorizeCathegory.CopyApplication:
				case AuthorizeCathegory.DataBaseApplication:
					key = "LastControlUser";
					break;
				case AuthorizeCathegory.NormalSamplesRunApplication:
					key = "LastNormalUser";
					break;
				case AuthorizeCathegory.BatchSamplesRunApplication:
					key = "LastBatchUser";
					break;
				case AuthorizeCathegory.CarriageActionReagentCalibrators:
				case AuthorizeCathegory.ChangeAnalyserOnlineOrOfflineApplication:
					key = "LastSwitchUser";
					break;
				case AuthorizeCathegory.AccessEventsSettingsApplication:
				case AuthorizeCathegory.CarriageActionError:
				case AuthorizeCathegory.CarriageActionWarning:
					key = "LastEventUser";
					break;
				case AuthorizeCathegory.ChangeExternalStatusApplication:
				case AuthorizeCathegory.Administrator:
					key = "LastAdminUser";
					break;
			}
			return GetValue(ReadIni(LAST_USERS_INI), "LastUsers", key, "UNKNOWN");
		}

		//____________________________________________________________________________________
		/// <summary>
		/// The analyzer keeps the event it last added, changed or deleted for the CLIA log.
		/// </summary>
		public static void SetLastEvent(string anEvent, TypeOfEvent typeOfEvent)
		{
			IniFile ini = new IniFile();
			ini.SetValue("Event", anEvent);
			ini.SetValue("Type", typeOfEvent.ToString());
			WriteIni(LAST_EVENT_INI, ini);
		}

		public static void UpdateLastEvent()
		{
			IniFile ini = ReadIni(LAST_EVENT_INI);
			lastEvent = GetValue(ini, "", "Event", lastEvent);
			lastEventType = GetValue(ini, "", "Type", lastEventType);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// LastSample.txt holds the last sample, LastControls.txt one line per last control
		/// result: the quoted fields of a CLIA log line from ISCUSID on.
		/// </summary>
		public static void UpdateLastSample()
		{
			if (File.Exists(LAST_SAMPLE_FILE))
			{
				lastSample = File.ReadAllText(LAST_SAMPLE_FILE).Trim();
			}
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Takes each last control result as the Last value of its level (Low, Normal or
		/// Elevated, in the Dilution field) and analyte.
		/// </summary>
		public static void UpdateLastControl()
		{
			if (!File.Exists(LAST_CONTROLS_FILE))
			{
				return;
			}
			lastControls = File.ReadAllLines(LAST_CONTROLS_FILE);
			foreach (string line in lastControls)
			{
				string[] fields = GetFields("\"\",\"\"," + line);
				Level aLevel = controlLevels.Get(fields[(int)CLIALogIndex.Dilution]);
				if ((aLevel != null) && (aLevel.Last.Get(fields[(int)CLIALogIndex.Analyte]) != null))
				{
					aLevel.Last.Get(fields[(int)CLIALogIndex.Analyte]).Value = InvariantParse.DoParse(fields[(int)CLIALogIndex.Result]);
				}
			}
		}
		#endregion

		#region CLIA log
		public static string[] GetCLIALog()
		{
			return File.ReadAllLines(CLIA_LOG_FILE);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Appends "time","user", then the text: as it is when it is already quoted fields, else
		/// quoted as one field.
		/// </summary>
		public static void AppendToCLIALog(string text, string user)
		{
			if (!text.StartsWith("\""))
			{
				text = "\"" + text + "\"";
			}
			using (StreamWriter aFile = new StreamWriter(CLIA_LOG_FILE, true))
			{
				aFile.WriteLine(string.Format("\"{0}\",\"{1}\",{2}", DateTime.Now.ToString(), user, text));
			}
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Logs the last sample; without includeResult the result fields stay empty.
		/// </summary>
		public static void WriteSampleToCLIALog(string user, bool includeResult)
		{
			if (lastSample == "")
			{
				return;
			}
			string[] fields = GetFields("\"\",\"\"," + lastSample);
			if (!includeResult)
			{
				fields[(int)CLIALogIndex.Result] = "";
				fields[(int)CLIALogIndex.ReadValue] = "";
			}
			AppendToCLIALog("\"" + string.Join("\",\"", fields, (int)CLIALogIndex.ISCUSID, fields.Length - (int)CLIALogIndex.ISCUSID) + "\"", user);
		}

		public static void WriteControlToCLIALog(string user)
		{
			foreach (string line in lastControls)
			{
				AppendToCLIALog(line, user);
			}
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Appends the last control results, each after its time, to the control log.
		/// </summary>
		public static void WriteToControlLog(string controlLog)
		{
			using (StreamWriter aFile = new StreamWriter(controlLog, true))
			{
				foreach (string line in lastControls)
				{
					aFile.WriteLine(string.Format("\"{0}\",{1}", DateTime.Now.ToString(), line));
				}
			}
		}

		public static void WriteEventToCLIALog(string user, TypeOfEvent typeOfEvent)
		{
			AppendToCLIALog(string.Format("\"{0}\",\"{1} {2}\"", typeOfEvent, lastEventType, lastEvent), user);
		}

		public static void WriteSwitchRCToCLIALog(string user)
		{
			AppendToCLIALog("Switch of reagent and calibrator", user);
		}

		public static void WritePatientDataPrintToCLIALog(string user)
		{
			AppendToCLIALog("Patient data printed", user);
		}

		public static void WritePatientDataCopyToCLIALog(string user)
		{
			AppendToCLIALog("Patient data copied", user);
		}

		public static void WriteOpenDatabaseToCLIALog(string user)
		{
			AppendToCLIALog("Database opened", user);
		}

		public static void WriteOpenServiceCodeToCLIALog(string user)
		{
			AppendToCLIALog("Service code opened", user);
		}

		public static void WriteOpenAdminCLIAToCLIALog(string user)
		{
			AppendToCLIALog("CLIA administration opened", user);
		}

		public static void WritePatientDataHandlingSettingsToCLIALog(string user)
		{
			AppendToCLIALog("Patient data handling settings opened", user);
		}

		public static void WriteQATabOpenToCLIALog(string user)
		{
			AppendToCLIALog("QA tab opened", user);
		}
		#endregion

		//____________________________________________________________________________________
		/// <summary>
		/// The text between the double quotes of a CLIA log line.
		/// </summary>
		private static string[] GetFields(string line)
		{
			string[] parts = line.Split('"');
			string[] fields = new string[parts.Length / 2];
			for (int i = 0; i < fields.Length; i++)
			{
				fields[i] = parts[(2 * i) + 1];
			}
			return fields;
		}

		private static string GetValue(IniFile ini, string section, string key, string defaultValue)
		{
			string value = ini.GetValue(section, key);
			return (value == null) ? defaultValue : value;
		}

		private static string ToText(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// An empty ini file when the file cannot be read.
		/// </summary>
		private static IniFile ReadIni(string fileName)
		{
			try
			{
				using (StreamReader aFile = new StreamReader(fileName))
				{
					return new IniFile(aFile);
				}
			}
			catch (IOException)
			{
				return new IniFile();
			}
		}

		private static bool WriteIni(string fileName, IniFile ini)
		{
			try
			{
				using (StreamWriter aFile = new StreamWriter(fileName))
				{
					ini.Save(aFile);
				}
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
	}
}
