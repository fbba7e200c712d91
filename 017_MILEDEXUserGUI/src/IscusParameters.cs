/*
 * Holds the analyser's user settings as static fields and saves them to, or loads them from, one
 * XML file on the SD card, the USB disk, a network share or the NAND store. A singleton instance
 * is created once through GetUniqueInstance with the catheter list and the main form. That call
 * builds the per-analyte table, and the instance then serves as the lock object for reads and
 * writes. Per-analyte and per-catheter display limits live in parameterAnalyte and
 * parameterCatheter, which UpdateCatheters and NewCatheters resize or rebuild from the form's
 * catheter list. WriteXML writes every field. ReadXML parses the fields back and reads the file a
 * second time when unknown catheters had to be added, so their values land in the resized table.
 */
using System;
using System.IO;
using System.Globalization;

using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using MILEDEX;
using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.WinCEControls;
using MILEDEX.Common.GUI;

namespace MILEDEX.UserGUI
{
	/// <summary>
	/// This class contains all the User definable parameters. It uses a singleton pattern of
	/// the same type as Java. For it to work the StarterGUI should start with an
	/// initialization of the class by the following line:
	/// 
	/// IscusParameters uniqueIscusParameters = IscusParameters.GetUniqueInstance(catheterLocations, formInitial);
	/// 
	/// After that any page could invoke the IscusParameters by the following line:
	/// 
	/// IscusParameters uniqueIscusParameters = IscusParameters.GetUniqueInstance();
	/// 
	/// </summary>
	/// 
	public class IscusParameters
	{
		/// <summary>
		/// Singleton Pattern instance.
		/// </summary>
		private static IscusParameters uniqueInstance;
		/// <summary>
		/// One entry per name in Analytes.Name, built by the constructor in that same order. An
		/// index here is therefore also an index into the Analytes default tables, and FindAnalyte
		/// maps a name to it.
		/// </summary>
		public static ParameterAnalyte[] parameterAnalyte;
		/// <summary>
		/// Indexed [analyte, catheter]. The first dimension is fixed at 8 by UpdateCatheters and
		/// NewCatheters, and the second has one column per catheter location. Every row holds the
		/// same name in a given column, which lets FindCatheter search row 0 alone. It stays null
		/// until one of those two methods runs.
		/// </summary>
		public static ParameterCatheter[,] parameterCatheter;
		public static bool AutomaticPrintOut;
		/// <summary>
		/// WriteXML saves only the Hours and Minutes parts, so seconds and whole days are dropped;
		/// DoReadXML rebuilds the value from those two parts.
		/// </summary>
		public static TimeSpan DailyPrintTime;
		public static bool Sound;
		public static bool TrendReminder;
		public static bool OutsideNormalIntervalIndicator;
		public static bool SendDataToHost;
		public static bool SendDataOnSerialPort;
		public static bool SendLogToHost;
		/// <summary>
		/// Falls back to 60 when the saved text is not an integer; the value is written and read
		/// back without any range check.
		/// </summary>
		public static int BatchInterval = 60;
		// Interval in minutes of measurements in one batch. '0' implies no batch
		public static XIntervalEnum TimeScale;
		public static string RemoteDataHost = "";
		public static string RemoteDataPort = "";
		public static string RemoteLogHost = "";
		public static string RemoteLogPort = "";
		public static bool AutomaticallyReconnectToNetwork = true;
		public static string NetworkStore = "";
		/// <summary>
		/// Holds one of the three vial type strings below by default, but DoReadXML copies any
		/// saved text into it unchecked.
		/// </summary>
		public static string MicrovialType = IscusParameters.MicroVialString;
		/// <summary>
		/// File name used on every medium; the directory comes from the chosen XMLSource or from a
		/// subdirectory given by the caller.
		/// </summary>
		const string XML_FILE = "IscusParameters.xml";
		public const string APPLICATIONS_DIR = "IscusApplicationsSettings";
		/// <summary>
		/// Set by the constructor. WriteXML, ReadXML, the catheter methods and the Show... setters
		/// all reach the user interface through it, so it must be set before any of them runs.
		/// </summary>
		public static FormInitial formInitial = null;
		public const string MicroVialString = "MicroVial";
		public const string ChromacolString = "Chromacol";
		public const string ETHString = "ETH";
		/// <summary>
		/// Restored as raw text by DoReadXML, and reset to this name when the saved element is
		/// empty.
		/// </summary>
		public static string ClickFile = "menusel.wav";
		/// <summary>
		/// Becomes true after ReadXML(string) or ReadXML(XMLSource) has run, whether or not the
		/// file could be read.
		/// </summary>
		public static bool ReadFirstTime = false;
		public static bool UseSIP = true;
		public static bool LockAnalysisPositions = false;
		public static bool ConfirmBottle = false;
		public static ExportProtocolEnum Protocol = ExportProtocolEnum.XML;
		public static bool AutoControlRunAtReagentChange = true;
		public static bool AutoControlRunAfterCalibration = true;
		/// <summary>
		/// Backing field of AutoControlRunRegularlyInterval. Reading it directly gives the stored
		/// interval even while the property reports zero.
		/// </summary>
		public static TimeSpan _autoControlRunRegularlyInterval = TimeSpan.FromHours(6.0);
		public static bool UseVialID = false;
		public static bool LogErrors = true;
		public static bool LogRunInfo = true;
		public const string TimeOrder = "Time";
		public const string RandomOrder = "Random";
		public const string NormalOrder = "Normal";
		/// <summary>
		/// DoReadXML maps any saved text other than the Time or Random constants to NormalOrder.
		/// </summary>
		public static string AnalysisOrder = NormalOrder;
		/// <summary>
		/// DoReadXML accepts only 1 to 8 from the file and keeps the current value for any other
		/// number.
		/// </summary>
		public static int NrOfPatientPositions = 8;
		public static int StartingHour = 0;
		public static int FadingValue = 90;
		public static int FadingTrend = 180;
		/// <summary>
		/// Restored to 6 hours when the saved text is not an integer.
		/// </summary>
		public static TimeSpan CalibrationInterval = TimeSpan.FromHours(6.0);
		public static bool StartInRemoteMode = true;
		public static bool StartFTP = false;
		public static bool TemperatureInCelsius = true;
		public static bool PrinterAskBeforePrinting = true;
		public static int DelayBeforeAutomaticScroll = 60;
		public static bool ShowCellTemperature = true;
		/// <summary>
		/// Each of the three Show... properties writes its backing field, copies the value to the
		/// matching static flag on XYPoint and invalidates formInitial.formGraphs so the graphs
		/// redraw. Setting one before formInitial and its formGraphs exist throws a
		/// NullReferenceException.
		/// </summary>
		public static bool ShowOutsideReportableRanges
		{
			get
			{
				return IscusParameters._ShowOutsideReportableRanges;
			}
			set
			{
				IscusParameters._ShowOutsideReportableRanges = value;
				XYPoint.ShowOutsideReportableRange = IscusParameters._ShowOutsideReportableRanges;
				IscusParameters.formInitial.formGraphs.Invalidate();
			}
		}
		private static bool _ShowOutsideReportableRanges = true;
		public static bool ShowUnderDetectionLimit
		{
			get
			{
				return IscusParameters._ShowUnderDetectionLimit;
			}
			set
			{
				IscusParameters._ShowUnderDetectionLimit = value;
				XYPoint.ShowUnderDetectionLimit = IscusParameters._ShowUnderDetectionLimit;
				IscusParameters.formInitial.formGraphs.Invalidate();
			}
		}
		/// <summary>
		/// Public backing field; assigning it directly skips the XYPoint update and the redraw that
		/// the ShowUnderDetectionLimit setter performs.
		/// </summary>
		public static bool _ShowUnderDetectionLimit = true;
		public static bool ShowAboveLinearityInterval
		{
			get
			{
				return IscusParameters._ShowAboveLinearityInterval;
			}
			set
			{
				IscusParameters._ShowAboveLinearityInterval = value;
				XYPoint.ShowAboveLinearityInterval = IscusParameters._ShowAboveLinearityInterval;
				IscusParameters.formInitial.formGraphs.Invalidate();
			}
		}
		/// <summary>
		/// Public backing field; assigning it directly skips the XYPoint update and the redraw that
		/// ShowAboveLinearityInterval performs.
		/// </summary>
		public static bool _ShowAboveLinearityInterval = true;
		/// <summary>
		/// The three cell temperature values are written with the invariant culture and read back
		/// through GetDouble, which accepts either a dot or a comma.
		/// </summary>
		public static double CellTemperatureOffset = -0.25;
		public static double CellTemperatureTooLow = 36.4;
		public static double CellTemperatureTooHigh = 38.4;
		public static bool DataStructureHidden = false;
		public static AddToLogfileEnum AddToLogfile = AddToLogfileEnum.RuledByCLIA;
		public static int SuppressTime = 60;
		public static ResetCalibrationHistoryEnum ResetCalibrationHistory = ResetCalibrationHistoryEnum.Ask;
		public static MoveCLIAAtEnum MoveCLIAAt = MoveCLIAAtEnum.Never;
		public static int SampleInjections = 1;
		public static bool IncludeResultsInCLIALog = false;
		public static int ForceFan = -1; //-1 default, 0 Off or 1 On
		public static ChangeIDEnum ChangeID = ChangeIDEnum.RuledByCLIA;
		public static bool FocusOnVialIDWhenVialInserted = false;
		public static bool UseBarcodeScanner = false;
		public static int SecondCalibrationDelay = 60;
		public static bool AirGapIssueShowInServiceLog = false;
		public static bool AirGapIssueProcess = false;
		/// <summary>
		/// Non-numeric saved text resets it to 0.
		/// </summary>
		public static int ScreenSaver = 0;
		public static bool QCDataLog = false;
		public static LinearityIntervalEnum DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Low;
		/// <summary>
		/// Unsigned like the other uint settings: negative or non-numeric saved text fails
		/// uint.Parse, and the reader then falls back to 6.
		/// </summary>
		public static uint ArchiveLimitMonths = 6;
		public static bool ASTMQC = false;
		public static bool HideReturnPumpRI = true;
		public static uint TipVolume = 10;
		public static uint RinsingFluidWarning = 0;
		public static uint ReturnPumpSpeedHigh = 100;
		public static bool AdmissionChangeAllow = false;
		public static bool ServiceCodeProtection = true;
		public static int ReturnPumpRunsInARow = 50;
		/// <summary>
		/// Falls back to 5.0 when the saved text cannot be parsed.
		/// </summary>
		public static double MMRC_LEVEL = 5.0;
		public static bool MinMaxInIntervalCheck = true;
		public static uint PyruvatePreclinicalLinearityLimit = 300;
		public static bool NetworkErrorsLog = false;
		public static bool CliaNominalCLCALC = true;
		public static bool CliaLevelsCalc = false;
		public static bool CliaNominalCLManualCalc = false;
		public static bool CheckLotNumber = true;
		public static bool AutosaveServiceLogAtReagentSwitch = true;

		/// <summary>
		/// Reads a double for a given culture
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static double GetDouble(string value, double defaultValue)
		{
			double returnValue;
			// Both '.' and ',' are turned into the current culture's decimal separator before
			// parsing, so the separator used in the file does not matter. Example: under a culture
			// whose separator is '.', "36,4" becomes "36.4" and parses to 36.4. Text that holds
			// both marks, such as "1,234.5", becomes "1.234.5", fails to parse and yields
			// defaultValue.
			string currentDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			string dot = ".";
			string comma = ",";

			// A null value throws here, before the try, so the exception goes to the caller;
			// DoReadXML wraps each call in its own try and applies the default there.
			value = value.Replace(dot, currentDecimalSeparator).Replace(comma, currentDecimalSeparator);

			try
			{
				// double.Parse uses the current culture, which is why the separators were
				// rewritten first; any parse failure returns defaultValue.
				returnValue = double.Parse(value);
			}
			catch
			{
				returnValue = defaultValue;
			}

			return returnValue;
		}

		/// <summary>
		/// Gets unique instance, updates the catheterLocations
		/// </summary>
		/// <param name="catheterLocations"></param>
		/// <param name="f"></param>
		/// <returns></returns>
		public static IscusParameters GetUniqueInstance(string[] catheterLocations, FormInitial f)
		{
			// The instance is created only on the first call, which also runs the constructor that
			// sets formInitial and builds parameterAnalyte. Later calls ignore f.
			if (uniqueInstance == null)
			{
				uniqueInstance = new IscusParameters(catheterLocations, f);
			}
			// The catheter table is rebuilt on every call that passes a non-null list, not only
			// the first one. NewCatheters replaces all catheter settings with defaults, so loaded
			// values are lost if this is called again after ReadXML.
			if (catheterLocations != null)
			{
				IscusParameters.NewCatheters(catheterLocations);
			}
			return uniqueInstance;
		}

		/// <summary>
		/// Gets unique instance
		/// </summary>
		/// <returns></returns>
		public static IscusParameters GetUniqueInstance()
		{
			// Returns null until the two-argument overload has run. WriteXML and DoReadXML lock on
			// this value, and locking on null throws ArgumentNullException.
			return IscusParameters.uniqueInstance;
		}

		/// <summary>
		/// Constructor, allocates memory for different variables
		/// </summary>
		/// <param name="catheterLocations"></param>
		/// <param name="f"></param>
		public IscusParameters(string[] catheterLocations, FormInitial f)
		{
			// Prepare the constructor of the singleton instance
			IscusParameters.formInitial = f;

			// One ParameterAnalyte per analyte name, in the order of Analytes.Name. This must
			// exist before NewCatheters or UpdateCatheters runs, because both read
			// parameterAnalyte[i].Unit for the unit conversion.
			parameterAnalyte = new ParameterAnalyte[Analytes.Name.Length];

			// Each new instance resets TimeScale to 24 hours; a later ReadXML overwrites it from
			// the file.
			IscusParameters.TimeScale = XIntervalEnum.hours24;
			for (int i = 0; i < IscusParameters.parameterAnalyte.Length; i++)
			{
				IscusParameters.parameterAnalyte[i] = new ParameterAnalyte(Analytes.Name[i], "mM", Analytes.DefaultMaxValue[i], Analytes.DefaultNormalIntervalLevel[i]);
			}

			// The placeholder unit "mM" is replaced here by the unit the view controller reports
			// for each analyte, so f.theIViewController must already be usable when the
			// constructor runs.
			for (int i = 0; i < IscusParameters.parameterAnalyte.Length; i++)
			{
				IscusParameters.parameterAnalyte[i].Unit = f.theIViewController.GetDisplayUnitForAnalyte(IscusParameters.parameterAnalyte[i].Name);
			}
		}

		/// <summary>
		/// Plain wrapper over _useCassetteCode; it is saved and restored like the other boolean
		/// settings.
		/// </summary>
		public static bool UseCassetteCode
		{
			get { return _useCassetteCode; }
			set { _useCassetteCode = value; }
		}

		private static bool _useCassetteCode = false;

		/// <summary>
		/// While AutoControlRunAfterCalibration is true the getter reports zero, whatever interval
		/// is stored. Example: a stored 6 hours with the flag true reads as 00:00:00, and with the
		/// flag false reads as 06:00:00. The setter always stores the value, so the interval
		/// reappears when the flag is cleared.
		/// </summary>
		public static TimeSpan AutoControlRunRegularlyInterval
		{
			get
			{
				if (AutoControlRunAfterCalibration == true)
				{
					return TimeSpan.FromHours(0);
				}
				return _autoControlRunRegularlyInterval;
			}
			set
			{
				_autoControlRunRegularlyInterval = value;
			}
		}

		public static string[] GetApplications(XMLSource xmlSource)
		{
			// Returns the full paths of the subdirectories of IscusApplicationsSettings on the
			// chosen medium, or null when that directory is absent. Any source other than USB and
			// SDCard, SMC included, is treated as the network store, and only while
			// UseNetworkStore is true.
			if (ApplicationDirExists(xmlSource) == true)
			{
				if (xmlSource.Equals(XMLSource.USB) == true)
				{
					return Directory.GetDirectories(Path.Combine("\\Hard Disk\\", IscusParameters.APPLICATIONS_DIR));
				}
				if (xmlSource.Equals(XMLSource.SDCard) == true)
				{
					return Directory.GetDirectories(Path.Combine("\\SDMEM\\", IscusParameters.APPLICATIONS_DIR));
				}
				if (IscusParameters.UseNetworkStore == true)
				{
					return Directory.GetDirectories(Path.Combine(IscusParameters.NetworkStore, IscusParameters.APPLICATIONS_DIR));
				}
			}
			return null;
		}

		public static bool ApplicationDirExists()
		{
			// The parameterless form checks the SD card alone.
			return ApplicationDirExists(XMLSource.SDCard);
		}

		public static bool ApplicationDirExists(XMLSource xmlSource)
		{
			// Uses the same source mapping as GetApplications: USB is \Hard Disk and SDCard is
			// \SDMEM. Any other source means the network store and gives false while
			// UseNetworkStore is false.
			if (xmlSource.Equals(XMLSource.USB) == true)
			{
				return Directory.Exists(Path.Combine("\\Hard Disk\\", IscusParameters.APPLICATIONS_DIR));
			}
			if (xmlSource.Equals(XMLSource.SDCard) == true)
			{
				return Directory.Exists(Path.Combine("\\SDMEM\\", IscusParameters.APPLICATIONS_DIR));
			}
			if (IscusParameters.UseNetworkStore == true)
			{
				return Directory.Exists(Path.Combine(IscusParameters.NetworkStore, IscusParameters.APPLICATIONS_DIR));
			}
			return false;
		}

		/// <summary>
		/// Whether or not a xml file exists on a specified medium
		/// </summary>
		/// <param name="xmlSource"></param>
		/// <returns></returns>
		public static bool XMLFileExistsOnMedia(XMLSource xmlSource)
		{
			// SMC always reports false here, and NetworkStore reports false while UseNetworkStore
			// is false.
			switch (xmlSource)
			{
				case XMLSource.SDCard:
					return File.Exists(Path.Combine("\\SDMEM\\", XML_FILE));
				case XMLSource.USB:
					return File.Exists(Path.Combine("\\Hard Disk\\", XML_FILE));
				case XMLSource.NetworkStore:
					if (IscusParameters.UseNetworkStore == true)
					{
						return File.Exists(Path.Combine(IscusParameters.NetworkStore, XML_FILE));
					}
					break;
				case XMLSource.SMC:
					return false;
			}
			return false;
		}

		public static bool XMLFileExistsOnSDCard()
		{
			return File.Exists(Path.Combine("\\SDMEM\\", XML_FILE));
		}

		/// <summary>
		/// Whether or not a xml file exists in a specified directory
		/// </summary>
		/// <param name="subDir"></param>
		/// <returns></returns>
		public static bool XMLFileExistsOnMedia(string subDir)
		{
			// The subdirectory is joined with a literal backslash rather than Path.Combine, so an
			// empty subDir checks \IscusParameters.xml at the root.
			return File.Exists(subDir + @"\" + XML_FILE);
		}

		public static bool XMLFileExistsOnUSB()
		{
			return File.Exists(Path.Combine("\\Hard Disk\\", XML_FILE));
		}

		/// <summary>
		/// Write the XML file
		/// </summary>
		/// <param name="subSDDir"></param>
		public static void WriteXML(string subSDDir)
		{
			// Shortcut for writing into a given SD card subdirectory; an empty string means the
			// \SDMEM root.
			WriteXML(subSDDir, XMLSource.SDCard);
		}

		public static void WriteXML(XMLSource xmlSource)
		{
			// An empty subdirectory selects the default location of the medium.
			WriteXML("", xmlSource);
		}

		public static void WriteXML(string subSDDir, XMLSource xmlSource)
		{
			// Locks on the singleton so a write made here cannot overlap with DoReadXML, which
			// takes the same lock. GetUniqueInstance must therefore already return an instance.
			lock (GetUniqueInstance())
			{
				// Stays empty for NetworkStore with no subdirectory while UseNetworkStore is
				// false. File.Delete then throws ArgumentException, which reaches the caller.
				string fileName = "";
				switch (xmlSource)
				{
					case XMLSource.SDCard:
						// A non-empty subSDDir overrides the medium root for SDCard, USB and
						// NetworkStore alike; SMC always uses \NAND Store.
						if (subSDDir != "")
						{
							fileName = Path.Combine(subSDDir, XML_FILE);
						}
						else
						{
							fileName = Path.Combine("\\SDMEM\\", XML_FILE);
						}
						break;
					case XMLSource.USB:
						if (subSDDir != "")
						{
							fileName = Path.Combine(subSDDir, XML_FILE);
						}
						else
						{
							fileName = Path.Combine("\\Hard Disk\\", XML_FILE);
						}
						break;
					case XMLSource.NetworkStore:
						if (subSDDir != "")
						{
							fileName = Path.Combine(subSDDir, XML_FILE);
						}
						else
						{
							if (UseNetworkStore == true)
							{
								fileName = Path.Combine(IscusParameters.NetworkStore, XML_FILE);
							}
						}
						break;
					case XMLSource.SMC:
						fileName = Path.Combine("\\NAND Store\\", XML_FILE);
						break;
				}
				try
				{
					// The old file is removed before the writer creates a new one; File.Delete
					// does not throw when the file is missing.
					File.Delete(fileName);

					try
					{
						// Writes UTF-16 text; XmlTextReader detects that encoding from the file
						// when reading.
						XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.Unicode);

						try
						{
							// Brings parameterCatheter in line with the form's current sorted
							// catheter list before saving. Columns for removed locations are
							// dropped and new ones get default values.
							IscusParameters.UpdateCatheters(formInitial.GetCatheterLocationsSorted());

							writer.WriteStartDocument();
							writer.Formatting = Formatting.Indented;
							writer.WriteStartElement("IscusParameters");
							writer.WriteElementString("AnalysisOrder", AnalysisOrder);
							writer.WriteElementString("TimeScale", TimeScale.ToString());

							// Extra batch measuring
							writer.WriteElementString("BatchInterval", BatchInterval.ToString());
							writer.WriteElementString("NrOfPatientPositions", NrOfPatientPositions.ToString());
							writer.WriteElementString("FadingValue", FadingValue.ToString());
							writer.WriteElementString("FadingTrend", FadingTrend.ToString());
							writer.WriteElementString("StartingHour", StartingHour.ToString());
							// Booleans are written with bool.ToString, which gives "True" or
							// "False", the exact strings that DoReadXML compares against.
							writer.WriteElementString("AutomaticPrintOut", AutomaticPrintOut.ToString());
							// The daily print time is split into an hour element and a minute
							// element that DoReadXML recombines. Example: 07:30 is saved as 7 and
							// 30.
							writer.WriteElementString("DailyPrintTimeHour", DailyPrintTime.Hours.ToString());
							writer.WriteElementString("DailyPrintTimeMinute", DailyPrintTime.Minutes.ToString());
							writer.WriteElementString("Sound", Sound.ToString());
							writer.WriteElementString("ClickFile", ClickFile);
							writer.WriteElementString("TrendReminder", TrendReminder.ToString());
							writer.WriteElementString("OutsideNormalIntervalIndicator", OutsideNormalIntervalIndicator.ToString());
							writer.WriteElementString("SendDataToHost", SendDataToHost.ToString());
							writer.WriteElementString("RemoteDataHost", RemoteDataHost);
							writer.WriteElementString("RemoteDataPort", RemoteDataPort);
							// Enums are saved by name, and DoReadXML matches the same names.
							writer.WriteElementString("Protocol", Protocol.ToString());

							writer.WriteElementString("SendDataOnSerialPort", SendDataOnSerialPort.ToString());
							writer.WriteElementString("SendLogToHost", SendLogToHost.ToString());
							writer.WriteElementString("RemoteLogHost", RemoteLogHost);
							writer.WriteElementString("RemoteLogPort", RemoteLogPort);
							writer.WriteElementString("AutomaticallyReconnectToNetwork", AutomaticallyReconnectToNetwork.ToString());
							writer.WriteElementString("UseNetworkStore", UseNetworkStore.ToString());
							writer.WriteElementString("NetworkStore", NetworkStore);
							writer.WriteElementString("MicrovialType", MicrovialType.ToString());
							writer.WriteElementString("UseCassetteCode", UseCassetteCode.ToString());
							writer.WriteElementString("AutoControlRunAtReagentChange", AutoControlRunAtReagentChange.ToString());
							writer.WriteElementString("AutoControlRunAfterCalibration", AutoControlRunAfterCalibration.ToString());
							// Whole hours of the TimeSpan are written. Example: 30 hours is
							// saved as 30, and 1.5 hours as 1. The backing field is
							// written so that the zero returned by the getter when
							// AutoControlRunAfterCalibration is true is not saved.
							writer.WriteElementString("AutoControlRunRegularlyInterval", ((int)IscusParameters._autoControlRunRegularlyInterval.TotalHours).ToString());
							writer.WriteElementString("UseVialID", UseVialID.ToString());
							writer.WriteElementString("LogErrors", LogErrors.ToString());
							writer.WriteElementString("LogRunInfo", LogRunInfo.ToString());
							writer.WriteElementString("UseSIP", UseSIP.ToString());
							writer.WriteElementString("LockAnalysisPositions", LockAnalysisPositions.ToString());
							writer.WriteElementString("ConfirmBottle", ConfirmBottle.ToString());
							// Same rule as above: only whole hours are saved, so fractions of an
							// hour are lost.
							writer.WriteElementString("CalibrationInterval", ((int)CalibrationInterval.TotalHours).ToString());
							writer.WriteElementString("StartInRemoteMode", StartInRemoteMode.ToString());
							writer.WriteElementString("StartFTP", StartFTP.ToString());
							writer.WriteElementString("TemperatureInCelsius", TemperatureInCelsius.ToString());
							writer.WriteElementString("PrinterAskBeforePrinting", PrinterAskBeforePrinting.ToString());
							writer.WriteElementString("DelayBeforeAutomaticScroll", DelayBeforeAutomaticScroll.ToString());
							writer.WriteElementString("ShowOutsideReportableRanges", ShowOutsideReportableRanges.ToString());
							writer.WriteElementString("ShowAboveLinearityInterval", ShowAboveLinearityInterval.ToString());
							writer.WriteElementString("ShowUnderDetectionLimit", ShowUnderDetectionLimit.ToString());
							writer.WriteElementString("ShowCellTemperature", ShowCellTemperature.ToString());
							// The invariant culture always writes a dot separator, for example
							// -0.25, whatever the device culture.
							writer.WriteElementString("CellTemperatureOffset", CellTemperatureOffset.ToString(CultureInfo.InvariantCulture));
							writer.WriteElementString("CellTemperatureTooLow", CellTemperatureTooLow.ToString(CultureInfo.InvariantCulture));
							writer.WriteElementString("CellTemperatureTooHigh", CellTemperatureTooHigh.ToString(CultureInfo.InvariantCulture));
							writer.WriteElementString("DataStructureHidden", DataStructureHidden.ToString());
							writer.WriteElementString("AddToLogfile", AddToLogfile.ToString());
							writer.WriteElementString("SuppressTime", SuppressTime.ToString());
							writer.WriteElementString("ResetCalibrationHistory", ResetCalibrationHistory.ToString());
							writer.WriteElementString("MoveCLIAAt", MoveCLIAAt.ToString());
							writer.WriteElementString("SampleInjections", SampleInjections.ToString());
							writer.WriteElementString("IncludeResultsInCLIALog", IncludeResultsInCLIALog.ToString());
							writer.WriteElementString("ForceFan", ForceFan.ToString());
							writer.WriteElementString("ChangeID", ChangeID.ToString());
							writer.WriteElementString("FocusOnVialIDWhenVialInserted", FocusOnVialIDWhenVialInserted.ToString());
							writer.WriteElementString("UseBarcodeScanner", UseBarcodeScanner.ToString());
							writer.WriteElementString("SecondCalibrationDelay", SecondCalibrationDelay.ToString());
							writer.WriteElementString("AirGapIssueShowInServiceLog", AirGapIssueShowInServiceLog.ToString());
							writer.WriteElementString("AirGapIssueProcess", AirGapIssueProcess.ToString());
							writer.WriteElementString("ScreenSaver", ScreenSaver.ToString());
							writer.WriteElementString("QCDataLog", QCDataLog.ToString());
							writer.WriteElementString("DefaultLinearityIntervalPyruvate", DefaultLinearityIntervalPyruvate.ToString());
							writer.WriteElementString("ArchiveLimitMonths", ArchiveLimitMonths.ToString());
							writer.WriteElementString("ASTMQC", ASTMQC.ToString());
							writer.WriteElementString("HideReturnPumpRI", HideReturnPumpRI.ToString());
							writer.WriteElementString("TipVolume", TipVolume.ToString());
							writer.WriteElementString("RinsingFluidWarning", RinsingFluidWarning.ToString());
							writer.WriteElementString("ReturnPumpSpeedHigh", ReturnPumpSpeedHigh.ToString());
							writer.WriteElementString("AdmissionChangeAllow", AdmissionChangeAllow.ToString());
							writer.WriteElementString("ServiceCodeProtection", ServiceCodeProtection.ToString());
							writer.WriteElementString("ReturnPumpRunsInARow", ReturnPumpRunsInARow.ToString());
							// Written with the current culture, so the separator depends on the
							// device. GetDouble accepts either mark on reading, so a file written
							// under one culture still loads under another.
							writer.WriteElementString("MMRC_LEVEL", IscusParameters.MMRC_LEVEL.ToString());
							writer.WriteElementString("MinMaxInIntervalCheck", IscusParameters.MinMaxInIntervalCheck.ToString());
							writer.WriteElementString("PyruvatePreclinicalLinearityLimit", IscusParameters.PyruvatePreclinicalLinearityLimit.ToString());
							writer.WriteElementString("NetworkErrorsLog", NetworkErrorsLog.ToString());
							writer.WriteElementString("CliaNominalCLCALC", CliaNominalCLCALC.ToString());
							writer.WriteElementString("CliaLevelsCalc", CliaLevelsCalc.ToString());
							writer.WriteElementString("CliaNominalCLManualCalc", CliaNominalCLManualCalc.ToString());
							writer.WriteElementString("CheckLotNumber", CheckLotNumber.ToString());
							writer.WriteElementString("AutosaveServiceLogAtReagentSwitch", AutosaveServiceLogAtReagentSwitch.ToString());

							// One Analyte element per name in Analytes.Name that FindAnalyte finds
							// in parameterAnalyte. Each holds its unit and one CatheterLocation
							// child per column of parameterCatheter.
							writer.WriteStartElement("Analytes");
							foreach (string s in Analytes.Name)
							{
								int iAnalyte = FindAnalyte(s);
								if (iAnalyte >= 0)
								{

									writer.WriteStartElement("Analyte");
									writer.WriteElementString("Name", s);
									// The two ratio analytes are always saved with the unit None
									// instead of their parameterAnalyte unit.
									if (s == "LPRatio")
									{
										writer.WriteElementString("Unit", "None");
									}
                                    else if (s == "LGRatio")
                                    {
                                        writer.WriteElementString("Unit", "None");
                                    }
                                    else
									{
										writer.WriteElementString("Unit", parameterAnalyte[iAnalyte].Unit);
									}
									// The column count comes from parameterCatheter, just resized
									// by UpdateCatheters, so each analyte gets one entry per
									// current catheter location.
									for (int i = 0; i < parameterCatheter.GetLength(1); i++)
									{
										writer.WriteStartElement("CatheterLocation");
										writer.WriteElementString("Catheter", parameterCatheter[iAnalyte, i].Name);
										if (i >= 0)
										{
											// Scale and interval limits use the invariant culture
											// and are read back with InvariantParse.DoParse.
											writer.WriteElementString("YScaleMin", parameterCatheter[iAnalyte, i].YScaleMin.ToString(CultureInfo.InvariantCulture));
											writer.WriteElementString("YScaleMax", parameterCatheter[iAnalyte, i].YScaleMax.ToString(CultureInfo.InvariantCulture));
											writer.WriteElementString("UseNormalInterval", parameterCatheter[iAnalyte, i].UseNormalInterval.ToString());
											writer.WriteElementString("NormalIntervalMin", parameterCatheter[iAnalyte, i].NormalIntervalMin.ToString(CultureInfo.InvariantCulture));
											writer.WriteElementString("NormalIntervalMax", parameterCatheter[iAnalyte, i].NormalIntervalMax.ToString(CultureInfo.InvariantCulture));
										}
										writer.WriteEndElement();
									}
									writer.WriteEndElement();
								}
							}
							writer.WriteEndElement();
							writer.WriteEndDocument();
						}
						finally
						{
							// Closing in finally releases the file even when writing throws; the
							// exception still propagates to the caller.
							writer.Close();
						}
					}
					catch (Exception e)
					{
						throw e;
					}

				}
				catch (Exception e)
				{
					throw e;
				}
			}
		}

		/// <summary>
		/// Read the XML file and return true if something changed
		/// </summary>
		/// <param name="subSDDir"></param>
		public static bool ReadXML(string subSDDir)
		{
			bool somethingChanged = false;

			// The first pass returns true when the file named catheter locations the form did not
			// know and they were added. Values for such a catheter are skipped on that pass
			// because its index is -1. UpdateCatheters then widens the table and the file is read
			// again to fill the new columns. Example: the file lists a third catheter, pass one
			// adds it, the table grows from 2 to 3 columns, and pass two loads its limits.
			if (DoReadXML(subSDDir) == true)
			{
				IscusParameters.UpdateCatheters(IscusParameters.formInitial.GetCatheterLocationsSorted());
				DoReadXML(subSDDir);
				somethingChanged = true;
			}
			// Refreshes the parameter form's fields from the loaded values whether or not the file
			// was found or parsed.
			IscusParameters.formInitial.formIscusParameters.PrepareFields(true);
			IscusParameters.ReadFirstTime = true;
			return somethingChanged;
		}

		public static bool ReadXML(XMLSource xmlSource)
		{
			bool somethingChanged = false;

			// Same two-pass read as the overload above, but from the default location of the given
			// medium.
			if (DoReadXML(xmlSource) == true)
			{
				IscusParameters.UpdateCatheters(IscusParameters.formInitial.GetCatheterLocationsSorted());
				DoReadXML(xmlSource);
				somethingChanged = true;
			}
			IscusParameters.formInitial.formIscusParameters.PrepareFields(true);
			IscusParameters.ReadFirstTime = true;
			return somethingChanged;
		}

		public static bool ReadXML(string subDir, XMLSource xmlSource)
		{
			// Single pass only: no table resize, no form refresh and no change to ReadFirstTime,
			// so values for catheters added by this call are not loaded.
			return DoReadXML(subDir, xmlSource);
		}

		private static bool DoReadXML(XMLSource xmlSource)
		{
			return DoReadXML("", xmlSource);
		}
		/// <summary>
		/// Do read the XML file and return true if something changed (one more level)
		/// </summary>
		/// <param name="subSDDir"></param>
		private static bool DoReadXML(string subSDDir)
		{
			// This form always reads from the SD card, using subSDDir when it is not empty.
			return DoReadXML(subSDDir, XMLSource.SDCard);
		}

		private static bool DoReadXML(string subSDDir, XMLSource xmlSource)
		{
			int k;
			int j;

			// An utility variable to remember current analyte
			string analyte = "";

			// Real utility variables 
			int batchMinute = 0;
			// batchHour and batchMinute carry the two print time parts between elements, so
			// DailyPrintTime is rebuilt from both parts whichever element comes second.
			int batchHour = 0;
			string s = "?";
			XmlTextReader xtr = null;
			// The return value: true once a catheter location in the file was unknown and was
			// added to the view controller.
			bool catheterChanged = false;

			// The NAND Store path is also the result for NetworkStore when UseNetworkStore is
			// false. SDCard and USB honour subSDDir here, as WriteXML does.
			string fileName = Path.Combine("\\NAND Store\\", XML_FILE);
			switch (xmlSource)
			{
				case XMLSource.SDCard:
					if (subSDDir != "")
					{
						fileName = Path.Combine(subSDDir, XML_FILE);
					}
					else
					{
						fileName = Path.Combine("\\SDMEM\\", XML_FILE);
					}
					break;
				case XMLSource.USB:
					if (subSDDir != "")
					{
						fileName = Path.Combine(subSDDir, XML_FILE);
					}
					else
					{
						fileName = Path.Combine("\\Hard Disk\\", XML_FILE);
					}
					break;
				case XMLSource.NetworkStore:
					if (UseNetworkStore == true)
					{
						fileName = Path.Combine(IscusParameters.NetworkStore, XML_FILE);
					}
					break;
				case XMLSource.SMC:
					fileName = Path.Combine("\\NAND Store\\", XML_FILE);
					break;
			}
			// Same lock as WriteXML, so reads and writes made through this class do not overlap.
			lock (GetUniqueInstance())
			{
				// Create new document
				XmlDocument doc = new XmlDocument();

				try
				{
					xtr = new XmlTextReader(fileName);
					// With no resolver, external DTDs or entities referenced by the file are not
					// fetched.
					xtr.XmlResolver = null;

					// Any failure from here on, such as a missing file or malformed XML, lands in
					// the empty catch at the end. Settings read so far keep their new values, the
					// rest keep their old ones, and the method returns the catheter flag as it
					// stood.
					doc.Load(xtr);

					XmlNode root = doc.DocumentElement;
					XmlNodeList elemList = root.ChildNodes;
					// Each direct child of the root is matched by element name. Unknown names are
					// ignored and settings with no element keep their current values, so files
					// with fewer elements still load.
					foreach (XmlNode elem in elemList)
					{
						switch (elem.Name)
						{
							case "TimeScale":
								// TimeScale, AnalysisOrder and Protocol have no try of their own.
								// An element with no text makes FirstChild null, the exception
								// reaches the outer catch, and the elements after it are not read.
								// An unrecognised TimeScale name leaves the current value.
								switch (elem.FirstChild.Value)
								{
									case "hours1":
										IscusParameters.TimeScale = XIntervalEnum.hours1;
										break;
									case "hours2":
										IscusParameters.TimeScale = XIntervalEnum.hours2;
										break;
									case "hours4":
										IscusParameters.TimeScale = XIntervalEnum.hours4;
										break;
									case "hours6":
										IscusParameters.TimeScale = XIntervalEnum.hours6;
										break;
									case "hours12":
										IscusParameters.TimeScale = XIntervalEnum.hours12;
										break;
									case "hours24":
										IscusParameters.TimeScale = XIntervalEnum.hours24;
										break;
									case "hours48":
										IscusParameters.TimeScale = XIntervalEnum.hours48;
										break;
									case "hours72":
										IscusParameters.TimeScale = XIntervalEnum.hours72;
										break;
									case "hours96":
										IscusParameters.TimeScale = XIntervalEnum.hours96;
										break;
								}
								break;
							case "AnalysisOrder":
								switch (elem.FirstChild.Value)
								{
									case TimeOrder:
										IscusParameters.AnalysisOrder = TimeOrder;
										break;
									case RandomOrder:
										IscusParameters.AnalysisOrder = RandomOrder;
										break;
									default:
										IscusParameters.AnalysisOrder = NormalOrder;
										break;
								}
								break;

							case "Protocol":
								switch (elem.FirstChild.Value)
								{
									// The default label shares the XML branch, so any unknown
									// protocol name becomes XML.
									default:
									case "XML":
										Protocol = ExportProtocolEnum.XML;
										break;
									case "MILEDEXExt":
										Protocol = ExportProtocolEnum.MILEDEXExt;
										break;
									case "ASTM":
										Protocol = ExportProtocolEnum.ASTM;
										break;
								}
								break;

							case "BatchInterval":
								try
								{
									IscusParameters.BatchInterval = int.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.BatchInterval = 60;
								}
								break;

							case "NrOfPatientPositions":
								try
								{
									int nrOfPatientPositions = int.Parse(elem.FirstChild.Value);
									// Only 1 through 8 are taken. A number outside that range
									// keeps the previous setting, while non-numeric text resets it
									// to 8.
									if ((nrOfPatientPositions > 0) && (nrOfPatientPositions < 9))
									{
										IscusParameters.NrOfPatientPositions = nrOfPatientPositions;
									}
								}
								catch
								{
									IscusParameters.NrOfPatientPositions = 8;
								}
								break;

							case "FadingValue":
								try
								{
									int fadingValue = int.Parse(elem.FirstChild.Value);
									IscusParameters.FadingValue = fadingValue;
								}
								catch
								{
									IscusParameters.FadingValue = 90;
								}
								break;

							case "FadingTrend":
								try
								{
									int fadingTrend = int.Parse(elem.FirstChild.Value);
									IscusParameters.FadingTrend = fadingTrend;
								}
								catch
								{
									IscusParameters.FadingTrend = 180;
								}
								break;

							case "StartingHour":
								try
								{
									IscusParameters.StartingHour = int.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.StartingHour = 0;
								}
								break;

							case "AutomaticPrintOut":
								try
								{
									// Most flags follow this pattern: start from one value and
									// switch only on the exact opposite word. Here the start is
									// false and only "True" turns the flag on, so "true" or "1"
									// reads as false. An empty element makes FirstChild null, and
									// the empty catch leaves false.
									IscusParameters.AutomaticPrintOut = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.AutomaticPrintOut = true;
									}
								}
								catch
								{
								}
								break;

							case "DailyPrintTimeHour":
								try
								{
									// Example: DailyPrintTimeHour 7 arrives first while
									// batchMinute is still 0, giving 07:00. DailyPrintTimeMinute
									// 30 then rebuilds 07:30 from both parts. A failed hour parse
									// resets batchHour but leaves DailyPrintTime unchanged.
									batchHour = int.Parse(elem.FirstChild.Value);
									IscusParameters.DailyPrintTime = TimeSpan.FromHours(batchHour);
									IscusParameters.DailyPrintTime = IscusParameters.DailyPrintTime.Add(TimeSpan.FromMinutes(batchMinute));
								}
								catch
								{
									batchHour = 0;
								}
								break;

							case "DailyPrintTimeMinute":
								try
								{
									batchMinute = int.Parse(elem.FirstChild.Value);
									IscusParameters.DailyPrintTime = TimeSpan.FromHours(batchHour);
									IscusParameters.DailyPrintTime = IscusParameters.DailyPrintTime.Add(TimeSpan.FromMinutes(batchMinute));
								}
								catch
								{
									batchMinute = 0;
								}
								break;


							case "Sound":
								try
								{
									IscusParameters.Sound = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.Sound = true;
									}
								}
								catch
								{
								}
								break;

							case "TrendReminder":
								try
								{
									IscusParameters.TrendReminder = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.TrendReminder = true;
									}
								}
								catch
								{
								}
								break;

							case "OutsideNormalIntervalIndicator":
								try
								{
									IscusParameters.OutsideNormalIntervalIndicator = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.OutsideNormalIntervalIndicator = true;
									}
								}
								catch
								{
								}
								break;

							case "ClickFile":
								try
								{
									// An element with no text throws on FirstChild, and the catch
									// restores the default sound file.
									IscusParameters.ClickFile = elem.FirstChild.Value;
								}
								catch
								{
									IscusParameters.ClickFile = "menusel.wav";
								}
								break;

							case "SendDataToHost":
								try
								{
									IscusParameters.SendDataToHost = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.SendDataToHost = true;
									}
								}
								catch
								{

								}
								break;

							case "RemoteDataHost":
								try
								{
									// String settings take the text as it stands; an empty element
									// gives the empty string through the catch.
									IscusParameters.RemoteDataHost = elem.FirstChild.Value.ToString();
								}
								catch
								{
									IscusParameters.RemoteDataHost = "";
								}
								break;

							case "RemoteDataPort":
								try
								{
									IscusParameters.RemoteDataPort = elem.FirstChild.Value.ToString();
								}
								catch
								{
									IscusParameters.RemoteDataPort = "";
								}
								break;

							case "SendDataOnSerialPort":
								try
								{
									IscusParameters.SendDataOnSerialPort = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.SendDataOnSerialPort = true;
									}
								}
								catch
								{

								}
								break;

							case "SendLogToHost":
								try
								{
									IscusParameters.SendLogToHost = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.SendLogToHost = true;
									}
								}
								catch
								{

								}
								break;

							case "RemoteLogHost":
								try
								{
									IscusParameters.RemoteLogHost = elem.FirstChild.Value.ToString();
								}
								catch
								{
									IscusParameters.RemoteLogHost = "";
								}
								break;

							case "RemoteLogPort":
								try
								{
									IscusParameters.RemoteLogPort = elem.FirstChild.Value.ToString();
								}
								catch
								{
									IscusParameters.RemoteLogPort = "";
								}
								break;

							case "AutomaticallyReconnectToNetwork":
								try
								{
									IscusParameters.AutomaticallyReconnectToNetwork = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.AutomaticallyReconnectToNetwork = true;
									}
								}
								catch
								{

								}
								break;

							case "NetworkStore":
								try
								{
									IscusParameters.NetworkStore = elem.FirstChild.Value.ToString();
								}
								catch
								{
									IscusParameters.NetworkStore = "";
								}
								break;

							case "UseNetworkStore":
								try
								{
									// NetworkStore and UseNetworkStore are read independently, and
									// the path is used only when this flag is also true.
									IscusParameters.UseNetworkStore = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.UseNetworkStore = true;
									}
								}
								catch
								{

								}
								break;

							case "MicrovialType":
								try
								{
									// Any text is accepted here, not only the three vial type
									// constants.
									IscusParameters.MicrovialType = elem.FirstChild.Value.ToString();
								}
								catch
								{
									IscusParameters.MicrovialType = MicroVialString;
								}
								break;

							case "UseCassetteCode":
								try
								{
									IscusParameters.UseCassetteCode = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.UseCassetteCode = true;
									}
								}
								catch
								{

								}
								break;

							case "AutoControlRunAtReagentChange":
								try
								{
									IscusParameters.AutoControlRunAtReagentChange = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.AutoControlRunAtReagentChange = true;
									}
								}
								catch
								{

								}
								break;

							case "AutoControlRunAfterCalibration":
								try
								{
									IscusParameters.AutoControlRunAfterCalibration = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.AutoControlRunAfterCalibration = true;
									}
								}
								catch
								{

								}
								break;


							case "UseVialID":
								try
								{
									IscusParameters.UseVialID = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.UseVialID = true;
									}
								}
								catch
								{

								}
								break;

							case "LogErrors":
								try
								{
									IscusParameters.LogErrors = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.LogErrors = true;
									}
								}
								catch
								{
								}
								break;

							case "LogRunInfo":
								try
								{
									IscusParameters.LogRunInfo = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.LogRunInfo = true;
									}
								}
								catch
								{
								}
								break;

							case "AutoControlRunRegularlyInterval":
								try
								{
									// Goes through the property setter, so the stored interval is
									// set even while AutoControlRunAfterCalibration makes the
									// getter report zero. Non-integer text restores 6 hours.
									IscusParameters.AutoControlRunRegularlyInterval = TimeSpan.FromHours(int.Parse(elem.FirstChild.Value));
								}
								catch
								{
									IscusParameters.AutoControlRunRegularlyInterval = TimeSpan.FromHours(6);
								}
								break;

							case "UseSIP":
								try
								{
									// Flags whose start value is true use the opposite pattern:
									// only the exact word "False" turns them off, so unrecognised
									// text leaves them on.
									IscusParameters.UseSIP = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.UseSIP = false;
									}
								}
								catch
								{
								}
								break;

							case "LockAnalysisPositions":
								try
								{
									IscusParameters.LockAnalysisPositions = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.LockAnalysisPositions = false;
									}
								}
								catch
								{
									IscusParameters.LockAnalysisPositions = true;
								}
								break;

							case "ConfirmBottle":
								try
								{
									IscusParameters.ConfirmBottle = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.ConfirmBottle = true;
									}
								}
								catch
								{
								}
								break;

							case "CalibrationInterval":
								try
								{
									// Whole hours only, matching WriteXML; non-integer text
									// restores 6 hours.
									IscusParameters.CalibrationInterval = TimeSpan.FromHours(int.Parse(elem.FirstChild.Value));
								}
								catch
								{
									IscusParameters.CalibrationInterval = TimeSpan.FromHours(6);
								}
								break;

							case "StartInRemoteMode":
								try
								{
									IscusParameters.StartInRemoteMode = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.StartInRemoteMode = false;
									}
								}
								catch
								{
									IscusParameters.StartInRemoteMode = true;
								}
								break;

							case "StartFTP":
								try
								{
									IscusParameters.StartFTP = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.StartFTP = true;
									}
								}
								catch
								{
									IscusParameters.StartFTP = false;
								}
								break;

							case "TemperatureInCelsius":
								try
								{
									IscusParameters.TemperatureInCelsius = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.TemperatureInCelsius = false;
									}
								}
								catch
								{
									IscusParameters.TemperatureInCelsius = true;
								}
								break;

							case "PrinterAskBeforePrinting":
								try
								{
									IscusParameters.PrinterAskBeforePrinting = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.PrinterAskBeforePrinting = true;
									}
								}
								catch
								{
									IscusParameters.PrinterAskBeforePrinting = false;
								}
								break;

							case "DelayBeforeAutomaticScroll":
								try
								{
									int delayBeforeAutomaticScroll = int.Parse(elem.FirstChild.Value);
									IscusParameters.DelayBeforeAutomaticScroll = delayBeforeAutomaticScroll;
								}
								catch
								{
									IscusParameters.DelayBeforeAutomaticScroll = 60;
								}
								break;

							case "ShowOutsideReportableRanges":
								try
								{
									// These assignments go through the Show... setters, so each
									// one updates XYPoint and redraws the graphs. A "False" value
									// therefore causes two redraws, one for true and one for
									// false.
									IscusParameters.ShowOutsideReportableRanges = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.ShowOutsideReportableRanges = false;
									}
								}
								catch
								{
									IscusParameters.ShowOutsideReportableRanges = true;
								}
								break;

							case "ShowAboveLinearityInterval":
								try
								{
									IscusParameters.ShowAboveLinearityInterval = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.ShowAboveLinearityInterval = false;
									}
								}
								catch
								{
									IscusParameters.ShowAboveLinearityInterval = true;
								}
								break;

							case "ShowUnderDetectionLimit":
								try
								{
									IscusParameters.ShowUnderDetectionLimit = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.ShowUnderDetectionLimit = false;
									}
								}
								catch
								{
									IscusParameters.ShowUnderDetectionLimit = true;
								}
								break;

							case "ShowCellTemperature":
								try
								{
									IscusParameters.ShowCellTemperature = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.ShowCellTemperature = true;
									}
								}
								catch
								{
									IscusParameters.ShowCellTemperature = false;
								}
								break;

							case "CellTemperatureOffset":
								try
								{
									// GetDouble already returns the default on bad text, so this
									// catch matters only when FirstChild is null.
									IscusParameters.CellTemperatureOffset = GetDouble(elem.FirstChild.Value, -0.25D);
								}
								catch
								{
									IscusParameters.CellTemperatureOffset = -0.25;
								}
								break;

							case "CellTemperatureTooLow":
								try
								{
									IscusParameters.CellTemperatureTooLow = GetDouble(elem.FirstChild.Value, 36.4);
								}
								catch
								{
									IscusParameters.CellTemperatureTooLow = 36.4;
								}
								break;

							case "CellTemperatureTooHigh":
								try
								{
									IscusParameters.CellTemperatureTooHigh = GetDouble(elem.FirstChild.Value, 38.4);
								}
								catch
								{
									IscusParameters.CellTemperatureTooHigh = 38.4;
								}
								break;

							case "DataStructureHidden":
								try
								{
									IscusParameters.DataStructureHidden = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.DataStructureHidden = false;
									}
								}
								catch
								{
									IscusParameters.DataStructureHidden = false;
								}
								break;

							case "AddToLogfile":
								try
								{
									// Enum settings start from a fixed value and switch only on an
									// exact, case-sensitive name match. Unknown text therefore
									// gives that start value, not the previous setting.
									IscusParameters.AddToLogfile = AddToLogfileEnum.RuledByCLIA;
									if (elem.FirstChild.Value.Equals(AddToLogfileEnum.Always.ToString()))
									{
										IscusParameters.AddToLogfile = AddToLogfileEnum.Always;
									}
									else if (elem.FirstChild.Value.Equals(AddToLogfileEnum.Never.ToString()))
									{
										IscusParameters.AddToLogfile = AddToLogfileEnum.Never;
									}
								}
								catch
								{
									IscusParameters.AddToLogfile = AddToLogfileEnum.RuledByCLIA;
								}
								break;

							case "SuppressTime":
								try
								{
									int suppressTime = int.Parse(elem.FirstChild.Value);
									IscusParameters.SuppressTime = suppressTime;
								}
								catch
								{
									IscusParameters.SuppressTime = 60;
								}
								break;

							case "ResetCalibrationHistory":
								try
								{
									IscusParameters.ResetCalibrationHistory = ResetCalibrationHistoryEnum.Ask;
									if (elem.FirstChild.Value.Equals(ResetCalibrationHistoryEnum.Always.ToString()))
									{
										IscusParameters.ResetCalibrationHistory = ResetCalibrationHistoryEnum.Always;
									}
									else if (elem.FirstChild.Value.Equals(ResetCalibrationHistoryEnum.Never.ToString()))
									{
										IscusParameters.ResetCalibrationHistory = ResetCalibrationHistoryEnum.Never;
									}
								}
								catch
								{
									IscusParameters.ResetCalibrationHistory = ResetCalibrationHistoryEnum.Ask;
								}
								break;

							case "MoveCLIAAt":
								try
								{
									// Each MoveCLIAAt name is tried in turn; anything else stays
									// Never.
									IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Never;
									if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.EveryDay.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.EveryDay;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Sunday.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Sunday;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Monday.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Monday;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Tuesday.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Tuesday;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Wednesday.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Wednesday;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Thursday.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Thursday;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Friday.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Friday;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Saturday.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Saturday;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.EveryMonth.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.EveryMonth;
									}
									else if (elem.FirstChild.Value.Equals(MoveCLIAAtEnum.Never.ToString()))
									{
										IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Never;
									}
								}
								catch
								{
									IscusParameters.MoveCLIAAt = MoveCLIAAtEnum.Never;
								}
								break;

							case "SampleInjections":
								try
								{
									int sampleInjections = int.Parse(elem.FirstChild.Value);
									IscusParameters.SampleInjections = sampleInjections;
								}
								catch
								{
									IscusParameters.SampleInjections = 1;
								}
								break;

							case "IncludeResultsInCLIALog":
								try
								{
									IscusParameters.IncludeResultsInCLIALog = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.IncludeResultsInCLIALog = true;
									}
								}
								catch
								{
									IscusParameters.IncludeResultsInCLIALog = false;
								}
								break;

							case "ForceFan":
								try
								{
									int forceFan = int.Parse(elem.FirstChild.Value);
									IscusParameters.ForceFan = forceFan;
								}
								catch
								{
									IscusParameters.ForceFan = 1;
								}
								break;

							case "ChangeID":
								try
								{
									IscusParameters.ChangeID = ChangeIDEnum.RuledByCLIA;
									// Only Ask is recognised; every other text gives RuledByCLIA.
									if (elem.FirstChild.Value.Equals(ChangeIDEnum.Ask.ToString()))
									{
										IscusParameters.ChangeID = ChangeIDEnum.Ask;
									}
								}
								catch
								{
									IscusParameters.ChangeID = ChangeIDEnum.RuledByCLIA;
								}
								break;

							case "FocusOnVialIDWhenVialInserted":
								try
								{
									IscusParameters.FocusOnVialIDWhenVialInserted = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.FocusOnVialIDWhenVialInserted = true;
									}
								}
								catch
								{
									IscusParameters.FocusOnVialIDWhenVialInserted = false;
								}
								break;

							case "UseBarcodeScanner":
								try
								{
									IscusParameters.UseBarcodeScanner = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.UseBarcodeScanner = true;
									}
								}
								catch
								{
									IscusParameters.UseBarcodeScanner = false;
								}
								break;

							case "SecondCalibrationDelay":
								try
								{
									int secondCalibrationDelay = int.Parse(elem.FirstChild.Value);
									IscusParameters.SecondCalibrationDelay = secondCalibrationDelay;
								}
								catch
								{
									IscusParameters.SecondCalibrationDelay = 40;
								}
								break;

							case "AirGapIssueShowInServiceLog":
								try
								{
									IscusParameters.AirGapIssueShowInServiceLog = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.AirGapIssueShowInServiceLog = true;
									}
								}
								catch
								{
									IscusParameters.AirGapIssueShowInServiceLog = false;
								}
								break;

							case "AirGapIssueProcess":
								try
								{
									IscusParameters.AirGapIssueProcess = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.AirGapIssueProcess = true;
									}
								}
								catch
								{
									IscusParameters.AirGapIssueProcess = false;
								}
								break;

							case "ScreenSaver":
								try
								{
									int screenSaver = int.Parse(elem.FirstChild.Value);
									IscusParameters.ScreenSaver = screenSaver;
								}
								catch
								{
									IscusParameters.ScreenSaver = 0;
								}
								break;

							case "QCDataLog":
								try
								{
									IscusParameters.QCDataLog = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.QCDataLog = true;
									}
								}
								catch
								{
									IscusParameters.QCDataLog = false;
								}
								break;

							case "DefaultLinearityIntervalPyruvate":
								try
								{
									IscusParameters.DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Low;
									// Only Normal is recognised; anything else gives Low.
									if (elem.FirstChild.Value.Equals(LinearityIntervalEnum.Normal.ToString()))
									{
										IscusParameters.DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Normal;
									}
								}
								catch
								{
									IscusParameters.DefaultLinearityIntervalPyruvate = LinearityIntervalEnum.Low;
								}
								break;

							case "ArchiveLimitMonths":
								try
								{
									// uint.Parse rejects negative text, so such a value falls back
									// to 6 months.
									IscusParameters.ArchiveLimitMonths = uint.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.ArchiveLimitMonths = 6;
								}
								break;

							case "ASTMQC":
								try
								{
									IscusParameters.ASTMQC = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.ASTMQC = true;
									}
								}
								catch
								{
									IscusParameters.ASTMQC = false;
								}
								break;

							case "HideReturnPumpRI":
								try
								{
									IscusParameters.HideReturnPumpRI = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.HideReturnPumpRI = true;
									}
								}
								catch
								{
									IscusParameters.HideReturnPumpRI = false;
								}
								break;

							case "TipVolume":
								try
								{
									IscusParameters.TipVolume = uint.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.TipVolume = 0;
								}
								break;

							case "RinsingFluidWarning":
								try
								{
									IscusParameters.RinsingFluidWarning = uint.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.RinsingFluidWarning = 0;
								}
								break;

							case "ReturnPumpSpeedHigh":
								try
								{
									IscusParameters.ReturnPumpSpeedHigh = uint.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.ReturnPumpSpeedHigh = 80;
								}
								break;

							case "AdmissionChangeAllow":
								try
								{
									IscusParameters.AdmissionChangeAllow = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.AdmissionChangeAllow = true;
									}
								}
								catch
								{
									IscusParameters.AdmissionChangeAllow = false;
								}
								break;

							case "ServiceCodeProtection":
								try
								{
									IscusParameters.ServiceCodeProtection = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.ServiceCodeProtection = true;
									}
								}
								catch
								{
									IscusParameters.ServiceCodeProtection = true;
								}
								break;

							case "ReturnPumpRunsInARow":
								try
								{
									IscusParameters.ReturnPumpRunsInARow = int.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.ReturnPumpRunsInARow = 50;
								}
								break;

							case "MMRC_LEVEL":
								try
								{
									IscusParameters.MMRC_LEVEL = GetDouble(elem.FirstChild.Value, 5.0);
								}
								catch
								{
									IscusParameters.MMRC_LEVEL = 5.0;
								}
								break;

							case "MinMaxInIntervalCheck":
								try
								{
									IscusParameters.MinMaxInIntervalCheck = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.MinMaxInIntervalCheck = true;
									}
								}
								catch
								{
									IscusParameters.MinMaxInIntervalCheck = true;
								}
								break;

							case "PyruvatePreclinicalLinearityLimit":
								try
								{
									IscusParameters.PyruvatePreclinicalLinearityLimit = uint.Parse(elem.FirstChild.Value);
								}
								catch
								{
									IscusParameters.PyruvatePreclinicalLinearityLimit = 300;
								}
								break;

							case "NetworkErrorsLog":
								try
								{
									IscusParameters.NetworkErrorsLog = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.NetworkErrorsLog = true;
									}
								}
								catch
								{
									IscusParameters.NetworkErrorsLog = false;
								}
								break;

							case "CliaNominalCLCALC":
								try
								{
									IscusParameters.CliaNominalCLCALC = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.CliaNominalCLCALC = false;
									}
								}
								catch
								{
									IscusParameters.CliaNominalCLCALC = true;
								}
								break;

							case "CliaLevelsCalc":
								try
								{
									IscusParameters.CliaLevelsCalc = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.CliaLevelsCalc = true;
									}
								}
								catch
								{
									IscusParameters.CliaLevelsCalc = false;
								}
								break;

							case "CliaNominalCLManualCalc":
								try
								{
									IscusParameters.CliaNominalCLManualCalc = false;
									if (elem.FirstChild.Value == "True")
									{
										IscusParameters.CliaNominalCLManualCalc = true;
									}
								}
								catch
								{
									IscusParameters.CliaNominalCLManualCalc = false;
								}
								break;

							case "CheckLotNumber":
								try
								{
									IscusParameters.CheckLotNumber = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.CheckLotNumber = false;
									}
								}
								catch
								{
									IscusParameters.CheckLotNumber = true;
								}
								break;

							case "AutosaveServiceLogAtReagentSwitch":
								try
								{
									IscusParameters.AutosaveServiceLogAtReagentSwitch = true;
									if (elem.FirstChild.Value == "False")
									{
										IscusParameters.AutosaveServiceLogAtReagentSwitch = false;
									}
								}
								catch
								{
									IscusParameters.AutosaveServiceLogAtReagentSwitch = true;
								}
								break;

							case "Analytes":
								// Each Analyte child is walked in document order. Name must come
								// before Unit and CatheterLocation, because only the Name element
								// sets k and analyte.
								XmlNodeList analyteNodes = elem.ChildNodes;
								foreach (XmlNode ana in analyteNodes)
								{
									// k resets for each Analyte, so values of an unknown analyte
									// are skipped. analyte keeps the previous name, so a Unit
									// placed before Name would apply to the previous analyte.
									k = -1;
									foreach (XmlNode anee in ana.ChildNodes)
									{
										switch (anee.Name)
										{
											case "Name":
												analyte = anee.FirstChild.Value;
												k = FindAnalyte(analyte);
												break;
											case "Unit":
												s = anee.FirstChild.Value;
												// The unit is passed to the view controller and to
												// the CLIA glucose handling rather than stored in
												// this class.
												formInitial.theIViewController.SetDisplayUnitForAnalyte(analyte, s, true);
												FormIscusParameters.UpdateGlucoseUnitForCLIA(analyte, s);
												break;
											case "CatheterLocation":
												// j resets for each CatheterLocation, so its
												// Catheter child must come first for the limits that
												// follow to be stored.
												j = -1;
												foreach (XmlNode an in anee.ChildNodes)
												{
													switch (an.Name)
													{
														case "Catheter":
															// An unknown location is added to the view
															// controller and the catheter combo boxes are
															// rebuilt, but j stays -1. That location's limits
															// are skipped until ReadXML resizes the table and
															// reads again. With no formInitial, the name is
															// simply skipped.
															j = FindCatheter(an.FirstChild.Value);
															if (j == -1 && formInitial != null)
															{
																formInitial.theIViewController.AddCatheterLocation(an.FirstChild.Value);
																IscusParameters.formInitial.formIscusParameters.FixComboBoxCatheters(true);
																catheterChanged = true;
															}
															break;
														case "YScaleMin":
															// Each limit is stored only when both the analyte
															// and the catheter were found; a parse failure keeps
															// the previous value.
															if (k >= 0 && j >= 0)
															{
																try
																{
																	IscusParameters.parameterCatheter[k, j].YScaleMin = InvariantParse.DoParse(an.FirstChild.Value);
																}
																catch
																{
																}
															}
															break;
														case "YScaleMax":
															if (k >= 0 && j >= 0)
															{
																try
																{
																	IscusParameters.parameterCatheter[k, j].YScaleMax = InvariantParse.DoParse(an.FirstChild.Value);
																}
																catch
																{
																}
															}
															break;
														case "UseNormalInterval":
															if (k >= 0 && j >= 0)
															{
																// Only the exact words True and False change the
																// flag.
																switch (an.FirstChild.Value)
																{
																	case "True":
																		IscusParameters.parameterCatheter[k, j].UseNormalInterval = true;
																		break;
																	case "False":
																		IscusParameters.parameterCatheter[k, j].UseNormalInterval = false;
																		break;
																}
															}
															break;
														case "NormalIntervalMin":
															if (k >= 0 && j >= 0)
															{
																try
																{
																	IscusParameters.parameterCatheter[k, j].NormalIntervalMin = InvariantParse.DoParse(an.FirstChild.Value);
																}
																catch
																{
																}
															}
															break;

														case "NormalIntervalMax":
															if (k >= 0 && j >= 0)
															{
																try
																{
																	IscusParameters.parameterCatheter[k, j].NormalIntervalMax = InvariantParse.DoParse(an.FirstChild.Value);
																}
																catch
																{
																}
															}
															break;
													}
												}
												break;
										}
									}
								}
								break;
						}
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					// The reader is closed here even after an error, which releases the file.
					if (xtr != null)
					{
						xtr.Close();
					}
				}
			}
			return catheterChanged;
		}

		/// <summary>
		/// Get number of decimals from catheter and analyte
		/// </summary>
		/// <param name="catheter"></param>
		/// <param name="analyte"></param>
		/// <returns></returns>
		public static int GetDecimalsFromCatheterAndAnalyte(string catheter, string analyte)
		{
			// Finds the analyte row by name, then the catheter column by name, and returns that
			// entry's Decimals; it returns 1 when either name is not found.
			for (int i = 0; i < IscusParameters.parameterAnalyte.Length; i++)
			{
				if (analyte == IscusParameters.parameterAnalyte[i].Name)
				{
					for (int j = 0; j < IscusParameters.parameterCatheter.GetLength(1); j++)
					{
						if (IscusParameters.parameterCatheter[i, j].Name == catheter)
						{
							return IscusParameters.parameterCatheter[i, j].Decimals;
						}
					}
				}
			}
			return 1;
		}

		/// <summary>
		/// Get number of decimals from analyte
		/// </summary>
		/// <param name="analyte"></param>
		/// <returns></returns>
		public static int GetDecimalsFromAnalyte(string analyte)
		{
			// Uses catheter column 0 to stand for the analyte. It returns 3 when the name is
			// unknown, and also when the table has no columns or is still null, because the
			// resulting exception is swallowed.
			try
			{
				for (int i = 0; i < IscusParameters.parameterAnalyte.Length; i++)
				{
					if (analyte == IscusParameters.parameterAnalyte[i].Name)
					{
						return IscusParameters.parameterCatheter[i, 0].Decimals;
					}
				}
			}
			catch
			{
			}

			return 3;
		}

		/// <summary>
		/// Search for Analyte name, returns the index
		/// </summary>
		/// <param name="analyteName"></param>
		/// <returns></returns>
		public static int FindAnalyte(string analyteName)
		{
			// Exact, case-sensitive match. It returns the index shared by parameterAnalyte, the
			// rows of parameterCatheter and the Analytes tables, or -1 when there is no match.
			for (int i = 0; i < IscusParameters.parameterAnalyte.Length; i++)
			{
				if (analyteName == IscusParameters.parameterAnalyte[i].Name)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Search for catheter name, returns the index
		/// </summary>
		/// <param name="cathetername"></param>
		/// <returns></returns>
		public static int FindCatheter(string cathetername)
		{
			// Searches row 0 alone, which works because every row holds the same name in each
			// column; parameterCatheter must not be null.
			for (int i = 0; i < IscusParameters.parameterCatheter.GetLength(1); i++)
			{
				if (cathetername == IscusParameters.parameterCatheter[0, i].Name)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Updates the catheters
		/// </summary>
		/// <param name="catheters"></param>
		public static void UpdateCatheters(string[] catheters)
		{
			// Create a new table of parameters
			if (IscusParameters.parameterCatheter == null)
			{
				// An empty table with 8 analyte rows and no columns lets the first call fall
				// through to a full rebuild.
				IscusParameters.parameterCatheter = new ParameterCatheter[8, 0];
			}

			// Check if any change is necessary
			if (catheters.Length == IscusParameters.parameterCatheter.GetLength(1))
			{
				// Find if one intersection catheters -- old catheters have been faulty
				bool intersectionFound = false;
				// When the counts match, each requested name is compared with the ToString() text
				// of the row 0 entries, from the last column down. intersectionFound becomes true
				// as soon as a name has no match, which forces the rebuild below. Example: if the
				// entries' text is A and B, a new list [B, A] matches both names, while [A, C]
				// sets the flag at C.
				for (int i = 0; i < catheters.Length; i++)
				{
					for (int j = IscusParameters.parameterCatheter.GetLength(1) - 1; j >= 0; j--)
					{
						if (catheters[i] == IscusParameters.parameterCatheter[0, j].ToString())
						{
							break;
						}
						if (j == 0)
						{
							intersectionFound = true;
						}
					}
					if (intersectionFound)
					{
						break;
					}
				}

				// If no intersection found, the old and new list of catheters are equal
				if (!intersectionFound)
				{
					// Same names in any order leave the table as it is, so its column order can
					// differ from the order of catheters.
					return;
				}
			}

			// Copy the old catheter -- step 1-------------------------------------
			ParameterCatheter[,] parameterCatheterTemp =
					new ParameterCatheter[8, catheters.Length];

			// Do copying of old catheters
			bool foundEqualCatheter = false;
			int indexOfEqualCatheter = -1;
			double conversionFactor = 1.0;

			// Rebuild: for each of the 8 analyte rows and each requested name, reuse the old entry
			// of that row with the same Name, or else create an entry with defaults. Columns whose
			// names are not requested are dropped, and the new column order follows catheters.
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < catheters.Length; j++)
				{
					// Search if there is a catheter name already existing to copy from
					for (int k = 0; k < IscusParameters.parameterCatheter.GetLength(1); k++)
					{
						// Compare the catheter names
						if (catheters[j] == IscusParameters.parameterCatheter[i, k].Name)
						{
							// Copy this catheter
							foundEqualCatheter = true;
							indexOfEqualCatheter = k;
							break;
						}
					}
					// If found, copy
					if (foundEqualCatheter)
					{
						// The matched entry is placed in the new column j, so a location keeps its
						// limits when its position in the list changes.
						parameterCatheterTemp[i, j] =
							IscusParameters.parameterCatheter[i, indexOfEqualCatheter];
					}
					else
					// Catheter not found, create a new catheter
					{
						// Defaults come from the Analytes tables, scaled from the default unit to
						// the analyte's current unit. Example: DefaultMaxValue 10 with a factor of
						// 18 gives YScaleMax 180. NormalIntervalMin is set equal to the scaled
						// NormalIntervalMax.
						parameterCatheterTemp[i, j] = new ParameterCatheter();
						parameterCatheterTemp[i, j].Name = catheters[j];
						try
						{
							// Any failure of the conversion lookup, including a missing
							// formInitial, falls back to a factor of 1, so the defaults stay in
							// the default unit.
							conversionFactor = formInitial.theIViewController.GetConversionFactor(
								Analytes.DefaultUnit[i],
								parameterAnalyte[i].Unit, Analytes.Name[i]);
						}
						catch
						{
							conversionFactor = 1.0;
						}
						parameterCatheterTemp[i, j].YScaleMax =
							Analytes.DefaultMaxValue[i] * conversionFactor;
						parameterCatheterTemp[i, j].NormalIntervalMax =
							Analytes.DefaultNormalIntervalLevel[i] * conversionFactor;
						parameterCatheterTemp[i, j].NormalIntervalMin =
							parameterCatheterTemp[i, j].NormalIntervalMax;
					}
					// Reset for the next name; without it every later name would reuse the last
					// match.
					foundEqualCatheter = false;
				}
			}
			// Finalize the creation by overwriting the old one
			IscusParameters.parameterCatheter = parameterCatheterTemp;
		}

		/// <summary>
		/// Force new catheters
		/// </summary>
		/// <param name="catheters"></param>
		public static void NewCatheters(string[] catheters)
		{
			double conversionFactor = 1.0;
			// Unlike UpdateCatheters, this discards every existing entry: all 8 rows get fresh
			// defaults for each name, so saved limits are lost until ReadXML runs again. An empty
			// array gives a table with no columns.
			IscusParameters.parameterCatheter = new ParameterCatheter[8, catheters.Length];

			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < IscusParameters.parameterCatheter.GetLength(1); j++)
				{
					IscusParameters.parameterCatheter[i, j] = new ParameterCatheter();
					IscusParameters.parameterCatheter[i, j].Name = catheters[j];
					try
					{
						// Same unit scaling as UpdateCatheters. A missing parameterAnalyte or
						// formInitial makes the lookup throw, and a factor of 1 is used.
						conversionFactor = formInitial.theIViewController.GetConversionFactor(
							Analytes.DefaultUnit[i],
							parameterAnalyte[i].Unit, Analytes.Name[i]);
					}
					catch
					{
						conversionFactor = 1.0;
					}
					IscusParameters.parameterCatheter[i, j].YScaleMax =
						Analytes.DefaultMaxValue[i] * conversionFactor;
					IscusParameters.parameterCatheter[i, j].NormalIntervalMax =
						Analytes.DefaultNormalIntervalLevel[i] * conversionFactor;
					IscusParameters.parameterCatheter[i, j].NormalIntervalMin =
						IscusParameters.parameterCatheter[i, j].NormalIntervalMax;
				}
			}
		}

		/// <summary>
		/// Guards every network store path. While it is false, network sources report no file or
		/// directory, WriteXML gets no network file name unless a subdirectory is given, and
		/// DoReadXML keeps the NAND Store path.
		/// </summary>
		public static bool UseNetworkStore = false;
	}
}
