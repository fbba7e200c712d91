/*
 * Gathers the string codes, unit labels, default intervals and storage paths shared across the
 * program, so that separate parts compare against the same text. Every member except QCDataPath is
 * a const, which C# copies into each assembly that uses it at compile time, so changing a value
 * also needs a rebuild of those assemblies.
 */
namespace MILEDEX.Common
{
	/// <summary>
	/// Contains constants that are common for both the CDE and Connection Manager
	/// </summary>
	public class CommonConstants
	{
		#region analyte constants
		/// <summary>
		/// Analyte codes are compared as exact strings, so spelling and case must stay as they are;
		/// each of the six values here is also the prefix of a reagent type below.
		/// </summary>
		public const string ANALYTE_CODE_GLUCOSE =	"Glucose";
		public const string ANALYTE_CODE_LACTATE = "Lactate";
		public const string ANALYTE_CODE_PYRUVATE = "Pyruvate";
		public const string ANALYTE_CODE_UREA = "Urea";
		public const string ANALYTE_CODE_GLYCEROL = "Glycerol";
		public const string ANALYTE_CODE_GLUTAMATE = "Glutamate";
		#endregion//analyte constants

		#region parameter constants
		/// <summary>
		/// Each ratio has a code without punctuation and a separate short label, for example
		/// LPRatio and L/P; these are different strings and cannot stand in for each other.
		/// </summary>
		public const string PARAMETER_CODE_LPRATIO =	"LPRatio";
		public const string LPRATIO =	"L/P";
		public const string PARAMETER_CODE_LGRATIO =	"LGRatio";
		public const string LGRATIO =	"L/G";
		public const string PARAMETER_CODE_GLRATIO =	"GLRatio";
		public const string GLRATIO =	"G/L";

		#endregion//parameter constants

		#region linearity interval
		public const string LINEARITY_INTERVAL_NORMAL =	"Normal";
		public const string LINEARITY_INTERVAL_PRECLINICAL =	"PreClinical";
		#endregion //linearity interval


		#region unit constants
		public const string UNIT_NAME_mM =			"mM";
		public const string UNIT_NAME_M =			"M";
		/// <summary>
		/// The three micro units start with the µ character rather than the letter u, so a match
		/// against text spelled with u will fail.
		/// </summary>
		public const string UNIT_NAME_uM =			"µM";
		public const string UNIT_NAME_mmol_per_L =	"mmol/L";
		public const string UNIT_NAME_mol_per_L =	"mol/L";
		public const string UNIT_NAME_umol_per_L =	"µmol/L";
		public const string UNIT_NAME_g_per_L =		"g/L";
		public const string UNIT_NAME_g_per_dL =	"g/dL";
		public const string UNIT_NAME_mg_per_dL =	"mg/dL";
		public const string UNIT_NAME_mg_per_L =	"mg/L";
		public const string UNIT_NAME_mg_per_mL =	"mg/mL";
		public const string UNIT_NAME_ug_per_L =	"µg/L";
		public const string UNIT_NAME_ug_per_mL =	"µg/mL";
		#endregion//unit constants
 
		#region sample constants
		public const string CALIBRATOR_A =				"CalibratorA"; 
		public const string CALIBRATOR_B =				"CalibratorB";
		public const string CONTROL_SAMPLES =			"ControlSamples";
		public const string REAGENT_KIT =				"ReagentKit";
		public const string USING_REAGENT_KIT =			"UsingReagentKit";
		#endregion //sample constants

		#region sample types
		public const string CALIBRATOR_TYPE_1 =					"Calibrator1";
		public const string CALIBRATOR_TYPE_2 =					"Calibrator2";
		public const string AUTO_CONTROL_SAMPLE_TYPE_Low =	"AutoControlLow";
		public const string AUTO_CONTROL_SAMPLE_TYPE_Medium =	"AutoControlMedium";
		public const string AUTO_CONTROL_SAMPLE_TYPE_High =	"AutoControlHigh";
		
		/// <summary>
		/// Each composite type is the plain reagent type with Composite appended, for example
		/// GlucoseReagent and GlucoseReagentComposite.
		/// </summary>
		public const string REAGENT_TYPE_GLUCOSE =				"GlucoseReagent";
		public const string REAGENT_COMPOSITE_TYPE_GLUCOSE =	"GlucoseReagentComposite";
		public const string REAGENT_TYPE_LACTATE =				"LactateReagent";
		public const string REAGENT_COMPOSITE_TYPE_LACTATE =	"LactateReagentComposite";
		public const string REAGENT_TYPE_PYRUVATE =				"PyruvateReagent";
		public const string REAGENT_COMPOSITE_TYPE_PYRUVATE =	"PyruvateReagentComposite";
		public const string REAGENT_TYPE_GLYCEROL =				"GlycerolReagent";
		public const string REAGENT_COMPOSITE_TYPE_GLYCEROL =	"GlycerolReagentComposite";
		public const string REAGENT_TYPE_GLUTAMATE =			"GlutamateReagent";
		public const string REAGENT_COMPOSITE_TYPE_GLUTAMATE =	"GlutamateReagentComposite";
		public const string REAGENT_TYPE_UREA =					"UreaReagent";
		public const string REAGENT_COMPOSITE_TYPE_UREA =		"UreaReagentComposite";
		#endregion//sample types

		#region PRODUCTION types
		public const string PRODUCTION_TYPE_Amidoblack =	"Amidoblack";
		public const string PRODUCTION_TYPE_NO2 = "NO2";
		public const string PRODUCTION_TYPE_H2O = "H2O";
		/// <summary>
		/// GlucoseReag is a different string from REAGENT_TYPE_GLUCOSE (GlucoseReagent), so the two
		/// cannot be swapped in comparisons.
		/// </summary>
		public const string PRODUCTION_TYPE_GlucoseReag =	"GlucoseReag";
		public const string PRODUCTION_TYPE_H2O_limited = "H2O_limited";
		public const string PRODUCTION_TYPE_Calibrator = "Calibrator";
		#endregion//PRODUCTION types

		#region service types
		public const string SERVICE_CleaningFluid_Hypoclorite = "Hypoclorite";
		public const string SERVICE_CleaningFluid_NitricAcid = "NitricAcid";
		#endregion//service types
		/// <summary>
		/// A static field rather than a const, so it can be reassigned at run time and callers read
		/// its current value; its value equals ROOT_STORE + SUB_STORE + QCData.txt.
		/// </summary>
		public static string QCDataPath = @"\NAND Store\MCU\QCData.txt";

		/// <summary>
		/// The default interval of 6 hours is half of the 12-hour maximum.
		/// </summary>
		public const int DEFAULT_CALIBRATION_INTERVAL_IN_HOURS = 6;
		public const int DEFAULT_MAX_CALIBRATION_INTERVAL_IN_HOURS = 12;
		/// <summary>
		/// Store roots begin and end with a backslash, so a folder name can be appended directly.
		/// </summary>
		public const string SDMEM_STORE							=	@"\SDMEM\";
		public const string USB_STORE							=	@"\Hard Disk\";
		/// <summary>
		/// ARCHIVE and ADMISSION_DATA_SUB_STORE have no trailing backslash, unlike BACKUP_FOLDER
		/// and SUB_STORE, so a separator must be added before anything is appended to them.
		/// </summary>
		public const string ARCHIVE								=	"Archive";
		public const string ADMISSION_DATA_SUB_STORE			=	"Data";

		public const string BACKUP_FOLDER						=	@"BACKUP\";
		public const int MEASUREMENT_TIME_SLOT = 125; // seconds
		/// <summary>
		/// ROOT_STORE + SUB_STORE gives \NAND Store\MCU\, the folder that holds the file named by
		/// QCDataPath.
		/// </summary>
		public const string ROOT_STORE = @"\NAND Store\";
		public const string SUB_STORE = @"MCU\";
	
	}
}
