/*
 * Gathers the fixed strings and sizes the rest of the program shares: position names, production
 * and service type names, test names, and, under each table header, a table-name string followed
 * by the names grouped under it. Every member of the first class is a const, so callers read it
 * through the type name, and the compiler copies each value into the calling code; changing a
 * value takes effect only after every assembly that uses it is rebuilt. The second class,
 * SetColumn, bundles a name with a SqlDbType, a size and an object value, so a name from the first
 * class can travel with its type and data. Many values repeat across groups, so a string alone
 * does not say which group it came from.
 */
using System;
using System.Linq;

namespace MILEDEX.Database
{
    /// <summary>
    /// Serves only as a home for constants and keeps no state; the empty public constructor at its
    /// end gives an instance nothing the type name does not already give. The class is neither
    /// static nor sealed, so it can still be instantiated or derived from. Comparisons against
    /// these strings are exact, so the spacing and case in each value matter exactly as written.
    /// </summary>
    public class DBTableNameConstant
    {
        /* -------------------- GENERAL CONSTANTS -------------------- */

        public const int NVARCHAR_DEFAULT_SIZE = 50;
        /// <summary>
        /// Sixteen equals the byte length of a System.Guid, as returned by Guid.ToByteArray. A GUID
        /// in its hyphenated text form takes 36 characters, so this size only fits the binary form.
        /// </summary>
        public const int GUID_SQL_SIZE = 16;

        /* -------------------- XYZPosition -------------------- */
        public const string XYZPositionName_Vial_1 = "Vial 1";
        /// <summary>
        /// The plain vial names put a space between the word and the number ("Vial 2", not
        /// "Vial2"). A hand-typed variant without the space compares unequal, so lookups should go
        /// through these constants.
        /// </summary>
        public const string XYZPositionName_Vial_2 = "Vial 2";
        public const string XYZPositionName_Vial_3 = "Vial 3";
        public const string XYZPositionName_Control_1 = "Control 1";
        public const string XYZPositionName_Reagent1 = "Reagent 1";
        public const string XYZPositionName_Reagent2 = "Reagent 2";
        public const string XYZPositionName_Reagent3 = "Reagent 3";
        public const string XYZPositionName_Reagent4 = "Reagent 4";
        public const string XYZPositionName_Reagent5 = "Reagent 5";
        /// <summary>
        /// "Calibrator 1" keeps the space, as the reagent names do, while the two extra bottle
        /// positions run together with no space ("ExtraBottlePosition1"). Code that builds these
        /// names from a prefix and a number cannot use one pattern for both families.
        /// </summary>
        public const string XYZPositionName_Calibrator1 = "Calibrator 1";
        public const string XYZPositionName_ExtraBottlePosition1 = "ExtraBottlePosition1";
        public const string XYZPositionName_ExtraBottlePosition2 = "ExtraBottlePosition2";
        /// <summary>
        /// Each pierce name is its base name with "Pierce" appended and no separator: "Reagent 1" +
        /// "Pierce" gives "Reagent 1Pierce", and "ExtraBottlePosition2" + "Pierce" gives
        /// "ExtraBottlePosition2Pierce". This holds for all eight pairs here. A pierce name can
        /// therefore be built from its base name by concatenation, and the base name recovered by
        /// removing the trailing "Pierce".
        /// </summary>
        public const string XYZPositionName_Reagent1Pierce = "Reagent 1Pierce";
        public const string XYZPositionName_Reagent2Pierce = "Reagent 2Pierce";
        public const string XYZPositionName_Reagent3Pierce = "Reagent 3Pierce";
        public const string XYZPositionName_Reagent4Pierce = "Reagent 4Pierce";
        public const string XYZPositionName_Reagent5Pierce = "Reagent 5Pierce";
        public const string XYZPositionName_Calibrator1Pierce = "Calibrator 1Pierce";
        public const string XYZPositionName_ExtraBottlePosition1Pierce = "ExtraBottlePosition1Pierce";
        public const string XYZPositionName_ExtraBottlePosition2Pierce = "ExtraBottlePosition2Pierce";
        /// <summary>
        /// These nine names are single PascalCase words with no digits, unlike the numbered
        /// positions above. None of them equals any numbered name in this group.
        /// </summary>
        public const string XYZPositionName_Normal = "Normal";
        public const string XYZPositionName_ReagentAnalysis = "ReagentAnalysis";
        public const string XYZPositionName_VialAnalysis = "VialAnalysis";
        public const string XYZPositionName_ReagentLoad = "ReagentLoad";
        public const string XYZPositionName_VialLoad = "VialLoad";
        public const string XYZPositionName_ReagentMix = "ReagentMix";
        public const string XYZPositionName_VialLock = "VialLock";
        public const string XYZPositionName_CannulaChange = "CannulaChange";
        public const string XYZPositionName_ShutdownLock = "ShutdownLock";

        /// <summary>
        /// Sixteen names of the form "Vial N FORSCUS", with N from 1 to 16. "Vial 1" is a prefix of
        /// "Vial 1 FORSCUS" and also of "Vial 10 FORSCUS" through "Vial 16 FORSCUS". Comparisons
        /// against these names must therefore test the whole string: a StartsWith or Contains test
        /// on "Vial 1" would match eight entries here.
        /// </summary>
        public const string XYZPositionName_Vial_1_FORSCUS = "Vial 1 FORSCUS";
        public const string XYZPositionName_Vial_2_FORSCUS = "Vial 2 FORSCUS";
        public const string XYZPositionName_Vial_3_FORSCUS = "Vial 3 FORSCUS";
        public const string XYZPositionName_Vial_4_FORSCUS = "Vial 4 FORSCUS";
        public const string XYZPositionName_Vial_5_FORSCUS = "Vial 5 FORSCUS";
        public const string XYZPositionName_Vial_6_FORSCUS = "Vial 6 FORSCUS";
        public const string XYZPositionName_Vial_7_FORSCUS = "Vial 7 FORSCUS";
        public const string XYZPositionName_Vial_8_FORSCUS = "Vial 8 FORSCUS";
        public const string XYZPositionName_Vial_9_FORSCUS = "Vial 9 FORSCUS";
        public const string XYZPositionName_Vial_10_FORSCUS = "Vial 10 FORSCUS";
        public const string XYZPositionName_Vial_11_FORSCUS = "Vial 11 FORSCUS";
        public const string XYZPositionName_Vial_12_FORSCUS = "Vial 12 FORSCUS";
        public const string XYZPositionName_Vial_13_FORSCUS = "Vial 13 FORSCUS";
        public const string XYZPositionName_Vial_14_FORSCUS = "Vial 14 FORSCUS";
        public const string XYZPositionName_Vial_15_FORSCUS = "Vial 15 FORSCUS";
        public const string XYZPositionName_Vial_16_FORSCUS = "Vial 16 FORSCUS";

        /* -------------------- Production -------------------- */
        public const string PRODUCTION_TYPE_Amidoblack = "Amidoblack";
        /// <summary>
        /// "Amidoblack" and "NO2" also appear below as stray light minor test values, so one string
        /// serves both groups. A value read back on its own cannot show which group it belongs to.
        /// </summary>
        public const string PRODUCTION_TYPE_NO2 = "NO2";
        public const string PRODUCTION_TYPE_H2O = "H2O";
        public const string PRODUCTION_TYPE_GlucoseReag = "GlucoseReag";
        /// <summary>
        /// "H2O_limited" is the only production type value with an underscore. It starts with
        /// "H2O", so a prefix test for "H2O" would match both this entry and the plain "H2O" entry.
        /// </summary>
        public const string PRODUCTION_TYPE_H2O_limited = "H2O_limited";
        public const string PRODUCTION_TYPE_Calibrator = "Calibrator";

        /// <summary>
        /// The grouping into a type and the fluids under it exists only in the constant names. The
        /// three strings share no common prefix, so nothing in a value links a fluid name to its
        /// type.
        /// </summary>
        public const string SERVICE_TYPE_CleaningFluid = "CleaningFluid";
        public const string SERVICE_CleaningFluid_Hypoclorite = "Hypoclorite";
        public const string SERVICE_CleaningFluid_NitricAcid = "NitricAcid";

        /// <summary>
        /// PRODUCTION_TEST_MAJOR_Cell_Repeatability stores only "Cell", while the other
        /// repeatability test stores "Repeatability". Words in the constant name are therefore not
        /// guaranteed to appear in its value. "Glucose" is also a prefix of the minor value
        /// "Glucose sample" below.
        /// </summary>
        public const string PRODUCTION_TEST_MAJOR_StrayLight = "StrayLight";
        public const string PRODUCTION_TEST_MAJOR_Repeatability = "Repeatability";
        public const string PRODUCTION_TEST_MAJOR_CarryOver = "CarryOver";
        public const string PRODUCTION_TEST_MAJOR_Glucose = "Glucose";
        public const string PRODUCTION_TEST_MAJOR_Cell_Repeatability = "Cell";

        /// <summary>
        /// Minor test values are grouped by the major test named in the constant, but the strings
        /// carry no reference to it: "Water", "Amidoblack" and "NO2" say nothing of stray light.
        /// Pairing a minor value with its major test depends on which constant was chosen, not on
        /// the text.
        /// </summary>
        public const string PRODUCTION_TEST_MINOR_StrayLight_Water = "Water";
        public const string PRODUCTION_TEST_MINOR_StrayLight_AmidoBlack = "Amidoblack";
        public const string PRODUCTION_TEST_MINOR_StrayLight_NO2 = "NO2";
        /// <summary>
        /// Spacing differs between the groups. The repeatability values write "0.5ul" and "0.2ul"
        /// with no space, while the carry-over values write "0.5 ul" and "5 ul" with one. Equality
        /// tests compare these exactly, so a value written in one group's style does not match the
        /// other group's.
        /// </summary>
        public const string PRODUCTION_TEST_MINOR_Repeatability_NO205 = "0.5ul from vial";
        public const string PRODUCTION_TEST_MINOR_Repeatability_NO202 = "0.2ul from vial";
        public const string PRODUCTION_TEST_MINOR_CarryOver_05_NO2_H2O = "0.5 ul NO2 + H2O";
        public const string PRODUCTION_TEST_MINOR_CarryOver_H2O_H2O = "H2O + H2O";
        public const string PRODUCTION_TEST_MINOR_CarryOver_5_NO2_H2O = "5 ul NO2 + H2O";
        /// <summary>
        /// "Calibration" is the same string as TABLENAME_Calibration and as the Calibration entries
        /// under later table headers, so a search for this literal also finds those unrelated uses.
        /// </summary>
        public const string PRODUCTION_TEST_MINOR_Glucose_Calibration = "Calibration";        
        public const string PRODUCTION_TEST_MINOR_Glucose_Sample = "Glucose sample";
        public const string PRODUCTION_TEST_MINOR_Cell_Test = "Cell test";

        /// <summary>
        /// An adjustment position name and its two targets. The Reagent1 target has the same value
        /// as XYZPositionName_Reagent1 ("Reagent 1"), so either constant yields an equal string.
        /// "Washbin" appears nowhere among the position names above.
        /// </summary>
        public const string PRODUCTION_XZOffsetAdjustmentPosition = "XZOffsetAdjustmentPosition";
        public const string PRODUCTION_XZOffsetAdjustmentPosition_Reagent1 = "Reagent 1";
        public const string PRODUCTION_XZOffsetAdjustmentPosition_Washbin = "Washbin";

        /* -------------------- BEGIN Table: ADMISSION -------------------- */
        public const string TABLENAME_Admission = "Admission";

        /// <summary>
        /// "ID" is shared by entries for many tables here, including Admission, Calibration,
        /// Events, MDMeasurement and XYZPosition. The string alone does not say which table it
        /// belongs to; it has to be paired with the matching TABLENAME_ value.
        /// </summary>
        public const string Admission_ID = "ID";

        /// <summary>
        /// "Machine" is the same string as TABLENAME_Machine. ProductionTest, Rack, RackHolder and
        /// ServiceOccasion also hold an entry with exactly this value.
        /// </summary>
        public const string Admission_Machine = "Machine";

        /// <summary>
        /// The _nullable suffix exists only in the constant name; the value is plain "Patient".
        /// Once the string is stored or compared, nothing in it records the suffix.
        /// </summary>
        public const string Admission_Patient_nullable= "Patient";

        public const string Admission_AdmissionDate = "AdmissionDate";

        /// <summary>
        /// "AdmissionMachine" differs from Admission_Machine's "Machine", which keeps the two
        /// Admission entries as distinct strings.
        /// </summary>
        public const string Admission_AdmissionMachine_nullable = "AdmissionMachine";

        public const string Admission_UniqueID = "UniqueID";
        
        public const string Admission_Note_nullable = "Note";
        
        /// <summary>
        /// The constant name says AdmissionEndDate, but the value is "EndDate". Code that spells
        /// the name out instead of using the constant would look for a string this class does not
        /// define.
        /// </summary>
        public const string Admission_AdmissionEndDate_nullable = "EndDate";
        
        public const string Admission_MDDataReduced_nullable = "MDDataReduced";
        /* -------------------- END Table: ADMISSION -------------------- */

        /* -------------------- BEGIN Table: ANALYTE -------------------- */
        public const string TABLENAME_Analyte = "Analyte";
        
        /// <summary>
        /// The Analyte group has no "ID" entry; its listed values start with "AnalyteName". Its
        /// "UsageFilter" value is the same string as Machine_UsageFilter.
        /// </summary>
        public const string Analyte_AnalyteName = "AnalyteName";
        
        public const string Analyte_StorageUnit = "StorageUnit";
        
        public const string Analyte_PresentationUnit = "PresentationUnit";
        
        public const string Analyte_MolarWeight = "MolarWeight";
        
        public const string Analyte_UsageFilter = "UsageFilter";
        
        public const string Analyte_AnalysisInjections = "AnalysisInjections";
        /* -------------------- END Table: ANALYTE -------------------- */

        /* -------------------- BEGIN Table: BOTTLEPOSITION -------------------- */
        public const string TABLENAME_BottlePosition = "BottlePosition";
        
        public const string BottlePosition_PositionNo = "PositionNo";
        
        public const string BottlePosition_RackType = "RackType";
        
        /// <summary>
        /// "StartUsage" appears here with the _nullable suffix and again under Rack without it. The
        /// suffix differs between the two groups, but the string is identical.
        /// </summary>
        public const string BottlePosition_StartUsage_nullable = "StartUsage";
        
        public const string BottlePosition_CompositeType_nullable = "CompositeType";

        public const string BottlePosition_CalibratorType_nullable = "CalibratorType";

        public const string BottlePosition_RemainingVolume = "RemainingVolume";
        
        public const string BottlePosition_BlockedByReagentSet = "BlockedByReagentSet";

        /// <summary>
        /// "XYZPosition" is both TABLENAME_XYZPosition and an entry under BottlePosition,
        /// RackTypeCalibratorTypeLnk, RackTypeReagentCompositeTypeLnk, ServiceCompositeType and
        /// VialLocation.
        /// </summary>
        public const string BottlePosition_XYZPosition = "XYZPosition";

        /// <summary>
        /// "PierceXYZPosition" and "Priority" recur with identical values in both Lnk groups below,
        /// so these three groups share the same strings.
        /// </summary>
        public const string BottlePosition_PierceXYZPosition = "PierceXYZPosition";

        public const string BottlePosition_Priority = "Priority";

        /// <summary>
        /// "HasBeenPierced" is the same value as Rack_HasBeenPierced.
        /// </summary>
        public const string BottlePosition_HasBeenPierced = "HasBeenPierced";
        
        /* -------------------- END Table: BOTTLEPOSITION -------------------- */

        /* -------------------- BEGIN Table: CALIBRATION -------------------- */
        public const string TABLENAME_Calibration = "Calibration";

        public const string Calibration_ID = "ID";
        
        public const string Calibration_ReagentType = "ReagentType";
        
        public const string Calibration_LinearityInterval = "LinearityInterval";
        
        /// <summary>
        /// The value repeats the word, "RackRackType", exactly as the constant name does. It is not
        /// "RackType" and not RackHolder's "RackTypeCode".
        /// </summary>
        public const string Calibration_RackRackType_nullable = "RackRackType";
        
        public const string Calibration_RackIndividualCode_nullable = "RackIndividualCode";
        
        public const string Calibration_RackExpireDate_nullable = "RackExpireDate";
        
        public const string Calibration_CalibrationTime = "CalibrationTime";
        
        public const string Calibration_CalibrationOrder = "CalibrationOrder";

        /// <summary>
        /// "Success" appears again under ProductionTestCase, with the _nullable suffix in both
        /// groups.
        /// </summary>
        public const string Calibration_Success_nullable = "Success";
        /* -------------------- END Table: CALIBRATION -------------------- */

        /* -------------------- BEGIN Table: CALIBRATIONINJECTION -------------------- */
        public const string TABLENAME_CalibrationInjection = "CalibrationInjection";
        
        public const string CalibrationInjection_ID = "ID";
        
        public const string CalibrationInjection_Calibration = "Calibration";
        
        public const string CalibrationInjection_Blank = "Blank";
        
        public const string CalibrationInjection_InjectionTime = "InjectionTime";
        
        public const string CalibrationInjection_WaterValue = "WaterValue";
        
        public const string CalibrationInjection_Offset = "Offset";
        
        public const string CalibrationInjection_Approved = "Approved";
        
        /// <summary>
        /// The four single-letter values "A" through "D" recur with the same strings under
        /// ControlSample and MDMeasurement, so searching for one of these literals finds all three
        /// groups.
        /// </summary>
        public const string CalibrationInjection_A = "A";
        
        public const string CalibrationInjection_B = "B";
        
        public const string CalibrationInjection_C = "C";
        
        public const string CalibrationInjection_D = "D";
        
        /// <summary>
        /// "Res2Sum" has a digit inside the word and has to be copied character for character.
        /// </summary>
        public const string CalibrationInjection_Res2Sum = "Res2Sum";
        /* -------------------- END Table: CALIBRATIONINJECTION -------------------- */

        /* -------------------- BEGIN Table: CALIBRATIONINJECTIONPOINT -------------------- */
        public const string TABLENAME_CalibrationInjectionPoint = "CalibrationInjectionPoint";
        
        /// <summary>
        /// The parent entry here, "CalibrationInjection", equals TABLENAME_CalibrationInjection,
        /// and ControlSamplePoint does the same with "ControlSample". MDMeasurementPoint instead
        /// uses "MDMeasurementID".
        /// </summary>
        public const string CalibrationInjectionPoint_CalibrationInjection = "CalibrationInjection";
        
        /// <summary>
        /// "TimeInMs" and "SampleValue" recur with identical values under ControlSamplePoint,
        /// MDMeasurementPoint and Sample.
        /// </summary>
        public const string CalibrationInjectionPoint_TimeInMs = "TimeInMs";
        
        public const string CalibrationInjectionPoint_SampleValue = "SampleValue";
        /* -------------------- END Table: CALIBRATIONINJECTIONPOINT -------------------- */

        /* -------------------- BEGIN Table: CALIBRATORANALYTE -------------------- */
        public const string TABLENAME_CalibratorAnalyte = "CalibratorAnalyte";
        
        /// <summary>
        /// "CalibratorType" equals TABLENAME_CalibratorType. It recurs under BottlePosition,
        /// CalibratorResponseConstraint, ControlSample, RackTypeCalibratorTypeLnk and
        /// SynthesizedSolution.
        /// </summary>
        public const string CalibratorAnalyte_CalibratorType = "CalibratorType";
        
        public const string CalibratorAnalyte_Analyte = "Analyte";
        
        public const string CalibratorAnalyte_Concentration = "Concentration";
        
        /* -------------------- END Table: CALIBRATORANALYTE -------------------- */

        /* -------------------- BEGIN Table: CALIBRATORRESPONSECONSTRAINT -------------------- */
        public const string TABLENAME_CalibratorResponseConstraint = "CalibratorResponseConstraint";

        public const string CalibratorResponseConstraint_CalibratorType = "CalibratorType";
        
        public const string CalibratorResponseConstraint_ReagentType = "ReagentType";
        
        public const string CalibratorResponseConstraint_LinearityInterval = "LinearityInterval";
        
        /// <summary>
        /// Max is listed before Min here, as it is for the InitialAbsorbanceBlank and BlankSlope
        /// pairs under ReagentTypeLinearityData.
        /// </summary>
        public const string CalibratorResponseConstraint_ResponseLimitMax = "ResponseLimitMax";
        
        public const string CalibratorResponseConstraint_ResponseLimitMin = "ResponseLimitMin";
        /* -------------------- END Table: CALIBRATORRESPONSECONSTRAINT -------------------- */

        /* -------------------- BEGIN Table: CALIBRATORTYPE -------------------- */
        public const string TABLENAME_CalibratorType = "CalibratorType";
        
        /// <summary>
        /// The name entry here is "CalibratorTypeName", not plain "Name". In contrast,
        /// CatheterLocation, MajorTest, MinorTest, ServiceItem, ServiceCompositeType and
        /// XYZPosition all use "Name".
        /// </summary>
        public const string CalibratorType_CalibratorTypeName = "CalibratorTypeName";
        
        public const string CalibratorType_Life = "Life";
        
        /// <summary>
        /// "Capacity" also appears under ReagentCompositeType and, with the _nullable suffix, under
        /// ServiceCompositeType.
        /// </summary>
        public const string CalibratorType_Capacity = "Capacity";
        
        public const string CalibratorType_NoOfCalibratorInjections = "NoOfCalibratorInjections";
        
        public const string CalibratorType_IsAutoControl = "IsAutoControl";
        
        /// <summary>
        /// "StepsAfterSensor" recurs under ReagentCompositeType and, with the _nullable suffix,
        /// under XYZPosition.
        /// </summary>
        public const string CalibratorType_StepsAfterSensor = "StepsAfterSensor";
        /* -------------------- END Table: CALIBRATORTYPE -------------------- */

        /* -------------------- BEGIN Table: CATHETERLOCATION -------------------- */
        public const string TABLENAME_CatheterLocation = "CatheterLocation";
        
        public const string CatheterLocation_Name = "Name";
        /* -------------------- END Table: CATHETERLOCATION -------------------- */

        /* -------------------- BEGIN Table: CONTROLSAMPLE -------------------- */
        public const string TABLENAME_ControlSample = "ControlSample";
        
        public const string ControlSample_ID = "ID";
        
        public const string ControlSample_Calibration_nullable = "Calibration";
        
        public const string ControlSample_Analyte = "Analyte";
        
        public const string ControlSample_ControlSampleTime = "ControlSampleTime";
        
        public const string ControlSample_Concentration = "Concentration";
        
        public const string ControlSample_WaterLevel = "WaterLevel";
        
        public const string ControlSample_Offset = "Offset";
        
        public const string ControlSample_MeasurementStatus = "MeasurementStatus";
        
        /// <summary>
        /// "Attempt" also appears under MDMeasurement.
        /// </summary>
        public const string ControlSample_Attempt = "Attempt";
        
        public const string ControlSample_AutoControl = "AutoControl";

        public const string ControlSample_CalibratorType_nullable = "CalibratorType";

        public const string ControlSample_AutoControlResult_nullable = "AutoControlResult";
        
        public const string ControlSample_A = "A";
        
        public const string ControlSample_B = "B";
        
        public const string ControlSample_C = "C";
        
        public const string ControlSample_D = "D";
        /* -------------------- END Table: CONTROLSAMPLE -------------------- */

        /* -------------------- BEGIN Table: CONTROLSAMPLEPOINT -------------------- */
        public const string TABLENAME_ControlSamplePoint = "ControlSamplePoint";

        public const string ControlSamplePoint_ControlSample = "ControlSample";
        
        /// <summary>
        /// The constant name repeats TimeInMs, but the value is a single "TimeInMs", the same as in
        /// the other point groups.
        /// </summary>
        public const string ControlSamplePoint_TimeInMs_TimeInMs = "TimeInMs";
        
        public const string ControlSamplePoint_SampleValue = "SampleValue";
        /* -------------------- END Table: CONTROLSAMPLEPOINT -------------------- */

        /* -------------------- BEGIN Table: EVENTS -------------------- */
        public const string TABLENAME_Events = "Events";
        
        public const string Events_ID = "ID";
        
        public const string Events_Admission = "Admission";
        
        public const string Events_EventTime = "EventTime";
        
        public const string Events_Text = "Text";
        /* -------------------- END Table: EVENTS -------------------- */

        /* -------------------- BEGIN Table: LINEARITYINTERVAL -------------------- */
        public const string TABLENAME_LinearityInterval = "LinearityInterval";
        
        /// <summary>
        /// This group lists one entry, and its value equals the table name. The same
        /// "LinearityInterval" string appears under Calibration, CalibratorResponseConstraint,
        /// ReagentCompositeTypeLinData and ReagentTypeLinearityData. ReagentType uses a different
        /// value, "CurrentLinearityInterval".
        /// </summary>
        public const string LinearityInterval_LinearityInterval = "LinearityInterval";
        /* -------------------- END Table: LINEARITYINTERVAL -------------------- */

        /* -------------------- BEGIN Table: MACHINE -------------------- */
        public const string TABLENAME_Machine = "Machine";
        
        public const string Machine_SerialNo = "SerialNo";
        
        public const string Machine_ManufactureDate_nullable = "ManufactureDate";
        
        public const string Machine_ShipmentDate_nullable = "ShipmentDate";
        
        public const string Machine_ServiceLastService_nullable = "ServiceLastService";
        
        public const string Machine_ServiceWarningTime_nullable = "ServiceWarningTime";
        
        public const string Machine_ServiceIntervalTime_nullable = "ServiceIntervalTime";
        
        public const string Machine_ServiceWarningUse_nullable = "ServiceWarningUse";
        
        public const string Machine_ServiceIntervalUse_nullable = "ServiceIntervalUse";
        
        public const string Machine_UptimeAnalysisCycles = "UptimeAnalysisCycles";
        
        public const string Machine_UptimeRinseCycles = "UptimeRinseCycles";
        
        public const string Machine_TotalUptime_nullable = "TotalUptime";
        
        public const string Machine_TotalStartups_nullable = "TotalStartups";
        
        /// <summary>
        /// The underscores in the constant name are dropped from the value:
        /// Machine_Factor_Pipettor_deciul_To_uStep becomes "FactorPipettordeciulTouStep". The
        /// lowercase "deciul" and "uStep" are kept exactly as in the name.
        /// </summary>
        public const string Machine_Factor_Pipettor_deciul_To_uStep = "FactorPipettordeciulTouStep";
        
        public const string Machine_Factor_Wash_deciul_To_uStep = "FactorWashdeciulTouStep";
        
        public const string Machine_CenterVolume = "CenterVolume";
        
        public const string Machine_AirGapVolume = "AirGapVolume";
        
        public const string Machine_OffsetX = "OffsetX";
        
        public const string Machine_WashbinPosition_nullable = "WashbinPosition";
        
        public const string Machine_AboveWashbinPosition_nullable = "AboveWashbinPosition";
        
        public const string Machine_WasteContainerCapacity = "WasteContainerCapacity";
        
        public const string Machine_WasteContainerRemainingVolume = "WasteContainerRemainingVolume";
        
        public const string Machine_WasteCyclesAfterSensor = "WasteCyclesAfterSensor";
        
        public const string Machine_WashContainerCapacity = "WashContainerCapacity";
        
        public const string Machine_WashContainerRemainingVolume = "WashContainerRemainingVolume";
        
        public const string Machine_WashCyclesAfterSensor = "WashCyclesAfterSensor";
        
        public const string Machine_OffsetVIS = "OffsetVIS";
        
        public const string Machine_OffsetUV = "OffsetUV";
        
        public const string Machine_GuiCode = "GuiCode";
        
        public const string Machine_SimulatorAdapter = "SimulatorAdapter";
        
        public const string Machine_FlushVolume = "FlushVolume";
        
        public const string Machine_AutoDeleteTime_nullable = "AutoDeleteTime";
        
        public const string Machine_ZSensorOffset = "ZSensorOffset";
        
        public const string Machine_RemoteDataClientPort = "RemoteDataClientPort";
        
        public const string Machine_RemoteDataClient = "RemoteDataClient";
        
        public const string Machine_RemoteDataClientExportProtocol = "RemoteDataClientExportProtocol";

        /// <summary>
        /// Speed and ramp values come in pairs with matching suffixes, and the underscores are
        /// removed. For example, Machine_Speed_Pipetting_Very_Slow gives "SpeedPipettingVerySlow",
        /// and its partner gives "RampPipettingVerySlow". There are nine such pairs in this block.
        /// </summary>
        public const string Machine_Speed_X = "SpeedX";
        public const string Machine_Ramp_X = "RampX";
        public const string Machine_Speed_Z = "SpeedZ";
        public const string Machine_Ramp_Z = "RampZ";
        public const string Machine_Speed_Pipetting_Aspirate = "SpeedPipettingAspirate";
        public const string Machine_Ramp_Pipetting_Aspirate = "RampPipettingAspirate";
        public const string Machine_Speed_Pipetting_Dispense = "SpeedPipettingDispense";
        public const string Machine_Ramp_Pipetting_Dispense = "RampPipettingDispense";
        public const string Machine_Speed_Pipetting_Low = "SpeedPipettingLow";
        public const string Machine_Ramp_Pipetting_Low = "RampPipettingLow";
        public const string Machine_Speed_Pipetting_Very_Slow = "SpeedPipettingVerySlow";
        public const string Machine_Ramp_Pipetting_Very_Slow = "RampPipettingVerySlow";
        public const string Machine_Speed_Wash_Aspirate = "SpeedWashAspirate";
        public const string Machine_Ramp_Wash_Aspirate = "RampWashAspirate";
        public const string Machine_Speed_Wash_Dispense = "SpeedWashDispense";
        public const string Machine_Ramp_Wash_Dispense = "RampWashDispense";
        public const string Machine_Speed_ReturnPump = "SpeedReturnPump";
        public const string Machine_Ramp_ReturnPump = "RampReturnPump";

        /// <summary>
        /// The value "BaudRate" drops the "Serial" part of the constant name.
        /// </summary>
        public const string Machine_Serial_BaudRate_nullable = "BaudRate";
        public const string Machine_WarmupDelayInSeconds = "WarmupDelayInSeconds";
        public const string Machine_DataReductionTime_nullable = "DataReductionTime";
        /// <summary>
        /// The value "RMSaveRoot" is shorter than the constant name, so a text search using the
        /// name's words will not find this string.
        /// </summary>
        public const string Machine_RemovableMediaSaveRoot_nullable = "RMSaveRoot";
        /// <summary>
        /// The constant says DatabaseRevision, but the value is "DBRevision".
        /// </summary>
        public const string Machine_DatabaseRevision = "DBRevision";
        public const string Machine_UsageFilter = "UsageFilter";
        public const string Machine_UptimeCleaningRacks = "UptimeCleaningRacks";
        public const string Machine_ZSensorEmptyPos = "ZSensorEmptyPos";
        public const string Machine_Hardware = "Hardware";
        /// <summary>
        /// The Rea and Hatch speed and ramp values follow the same pairing and underscore removal
        /// as the block above.
        /// </summary>
        public const string Machine_Speed_Rea = "SpeedRea";
        public const string Machine_Ramp_Rea = "RampRea";
        public const string Machine_Speed_Hatch = "SpeedHatch";
        public const string Machine_Ramp_Hatch = "RampHatch";
        /// <summary>
        /// "HatchTriggerPos" shortens Position to Pos, as RackHolder's "LoadPos", "BackPos" and
        /// "NormalPos" and XYZPosition's "XPos" do.
        /// </summary>
        public const string Machine_HatchTriggerPosition = "HatchTriggerPos";
        public const string Machine_ShutdownTimestamp_nullable = "ShutdownTimestamp";

	/// <summary>
	/// Each value keeps only the ends of the constant name: "SensorOffsetETH" and
	/// "SensorOffsetChromacol". "PreclinicalVials" does not appear in either string.
	/// </summary>
	public const string Machine_SensorOffset_PreclinicalVials_ETH = "SensorOffsetETH";
	public const string Machine_SensorOffset_PreclinicalVials_Chromacol = "SensorOffsetChromacol";

        /* -------------------- END Table: MACHINE -------------------- */

        /* -------------------- BEGIN Table: MAJORTEST -------------------- */
        public const string TABLENAME_MajorTest = "MajorTest";
        
        public const string MajorTest_Name = "Name";
        
        /// <summary>
        /// "Description" also appears under MinorTest.
        /// </summary>
        public const string MajorTest_Description = "Description";
        /* -------------------- END Table: MAJORTEST -------------------- */

        /* -------------------- BEGIN Table: MDMEASUREMENT -------------------- */
        public const string TABLENAME_MDMeasurement = "MDMeasurement";
        
        public const string MDMeasurement_ID = "ID";
        
        public const string MDMeasurement_Recording = "Recording";
        
        public const string MDMeasurement_Calibration_nullable = "Calibration";
        
        public const string MDMeasurement_MeasurementTimestamp = "MeasurementTimestamp";
        
        public const string MDMeasurement_Attempt = "Attempt";
        
        public const string MDMeasurement_Concentration = "Concentration";
        
        public const string MDMeasurement_MeasurementStatus = "MeasurementStatus";
        
        public const string MDMeasurement_WaterValue = "WaterValue";
        
        public const string MDMeasurement_Offset = "Offset";
        
        /// <summary>
        /// The constant name says HasCurveData, but the value is "CurveData".
        /// </summary>
        public const string MDMeasurement_HasCurveData = "CurveData";
        
        public const string MDMeasurement_Hidden = "Hidden";
        
        public const string MDMeasurement_VialID_nullable = "VialID";
        
        public const string MDMeasurement_InjectionTime = "InjectionTime";
        
        public const string MDMeasurement_A = "A";
        
        public const string MDMeasurement_B = "B";
        
        public const string MDMeasurement_C = "C";
        
        public const string MDMeasurement_D = "D";
        /* -------------------- END Table: MDMEASUREMENT -------------------- */

        /* -------------------- BEGIN Table: MDMEASUREMENTPOINT -------------------- */
        public const string TABLENAME_MDMeasurementPoint = "MDMeasurementPoint";
        
        /// <summary>
        /// The parent entry here is "MDMeasurementID", with an ID suffix. This differs from
        /// MDMeasurement's own "ID" entry and from the other point groups, whose parent entry is
        /// the parent table name alone.
        /// </summary>
        public const string MDMeasurementPoint_MDMeasurementID = "MDMeasurementID";
        
        public const string MDMeasurementPoint_TimeInMs = "TimeInMs";
        
        public const string MDMeasurementPoint_SampleValue = "SampleValue";
        /* -------------------- END Table: MDMEASUREMENTPOINT -------------------- */

        /* -------------------- BEGIN Table: MINORTEST -------------------- */
        public const string TABLENAME_MinorTest = "MinorTest";
        
        public const string MinorTest_Name = "Name";
        
        /// <summary>
        /// "MajorTest" equals TABLENAME_MajorTest.
        /// </summary>
        public const string MinorTest_MajorTest = "MajorTest";
        
        public const string MinorTest_Description = "Description";
        /* -------------------- END Table: MINORTEST -------------------- */

        /* -------------------- BEGIN Table: PARAMETERCONVERSION -------------------- */
        public const string TABLENAME_ParameterConversion = "ParameterConversion";
        
        public const string ParameterConversion_Analyte = "Analyte";
        
        public const string ParameterConversion_FromGroup = "FromGroup";
        
        public const string ParameterConversion_ToGroup = "ToGroup";
        
        /// <summary>
        /// "Slope" also appears under Unit. "Offset" on the next entry recurs under
        /// CalibrationInjection, ControlSample, MDMeasurement and ProductionTestCase.
        /// </summary>
        public const string ParameterConversion_Slope = "Slope";
        
        public const string ParameterConversion_Offset = "Offset";
        /* -------------------- END Table: PARAMETERCONVERSION -------------------- */

        /* -------------------- BEGIN Table: PATIENT -------------------- */
        public const string TABLENAME_Patient = "Patient";
        
        public const string Patient_PatientID = "PatientID";
        
        public const string Patient_FirstName = "FirstName";
        
        public const string Patient_LastName = "LastName";
        
        public const string Patient_Sex_nullable = "Sex";
        
        public const string Patient_DateOfBirth_nullable = "DateOfBirth";
        /* -------------------- END Table: PATIENT -------------------- */

        /* -------------------- BEGIN Table: PRODUCTIONTEST -------------------- */
        public const string TABLENAME_ProductionTest = "ProductionTest";
        
        public const string ProductionTest_ID = "ID";
        
        public const string ProductionTest_Machine = "Machine";
        
        public const string ProductionTest_TestStart = "TestStart";
        
        public const string ProductionTest_TestEnd_nullable = "TestEnd";
        /* -------------------- END Table: PRODUCTIONTEST -------------------- */

        /* -------------------- BEGIN Table: PRODUCTIONTESTCASE -------------------- */
        public const string TABLENAME_ProductionTestCase = "ProductionTestCase";
        
        public const string ProductionTestCase_ID = "ID";
        
        public const string ProductionTestCase_ProductionTest = "ProductionTest";
        
        /// <summary>
        /// "MinorTest" equals TABLENAME_MinorTest, and the entry above it, "ProductionTest", equals
        /// TABLENAME_ProductionTest.
        /// </summary>
        public const string ProductionTestCase_MinorTest = "MinorTest";
        
        public const string ProductionTestCase_Batch = "Batch";
        
        /// <summary>
        /// "Number" also appears under Sample.
        /// </summary>
        public const string ProductionTestCase_Number = "Number";
        
        public const string ProductionTestCase_Success_nullable = "Success";
        
        public const string ProductionTestCase_PostAnalysisOK_nullable = "PostAnalysisOK";
        
        public const string ProductionTestCase_ResultValue_nullable = "ResultValue";
        
        /// <summary>
        /// "WaterValue" and "Offset" carry the _nullable suffix here but not under
        /// CalibrationInjection or MDMeasurement, even though the strings are the same.
        /// </summary>
        public const string ProductionTestCase_WaterValue_nullable = "WaterValue";
        
        public const string ProductionTestCase_Offset_nullable = "Offset";
        
        public const string ProductionTestCase_FailReason_nullable = "FailReason";
        
        public const string ProductionTestCase_Comment_nullable = "Comment";
        /* -------------------- END Table: PRODUCTIONTESTCASE -------------------- */

        /* -------------------- BEGIN Table: RACK -------------------- */
        public const string TABLENAME_Rack = "Rack";

        /// <summary>
        /// SynthesizedSolution uses the same three strings: "RackType", "IndividualCode" and
        /// "ExpireDate". RackHolder and ReagentComposite prefix them with Rack ("RackTypeCode",
        /// "RackIndividualCode", "RackExpireDate"), and Calibration uses "RackRackType" for the
        /// first one.
        /// </summary>
        public const string Rack_RackType = "RackType";
        
        public const string Rack_IndividualCode = "IndividualCode";
        
        public const string Rack_ExpireDate = "ExpireDate";
        
        public const string Rack_Machine = "Machine";
        
        public const string Rack_StartUsage = "StartUsage";
        
        public const string Rack_HasBeenMixed = "HasBeenMixed";

        public const string Rack_HasBeenPierced = "HasBeenPierced";
        /* -------------------- END Table: RACK -------------------- */

        /* -------------------- BEGIN Table: RACKHOLDER -------------------- */
        public const string TABLENAME_RackHolder = "RackHolder";
        
        /// <summary>
        /// "Code" is the same string as RackType_TypeCode.
        /// </summary>
        public const string RackHolder_Code = "Code";
        
        public const string RackHolder_Machine = "Machine";
        
        public const string RackHolder_MotorCode = "MotorCode";
        
        public const string RackHolder_RackTypeCode_nullable = "RackTypeCode";
        
        public const string RackHolder_RackIndividualCode_nullable = "RackIndividualCode";
        
        public const string RackHolder_RackExpireDate_nullable = "RackExpireDate";
        
        public const string RackHolder_RackCanBeRemoved = "RackCanBeRemoved";
        
        /// <summary>
        /// A plain "Speed", unlike the Machine speed values, which all carry a suffix.
        /// </summary>
        public const string RackHolder_Speed = "Speed";
        
        public const string RackHolder_LoadPos = "LoadPos";
        
        public const string RackHolder_BackPos = "BackPos";
        
        public const string RackHolder_NormalPos = "NormalPos";
        /* -------------------- END Table: RACKHOLDER -------------------- */

        /* -------------------- BEGIN Table: RACKTYPE -------------------- */
        public const string TABLENAME_RackType = "RackType";
        
        /// <summary>
        /// The constant name says TypeCode, but the value is "Code", identical to RackHolder_Code.
        /// </summary>
        public const string RackType_TypeCode = "Code";
        
        public const string RackType_MILEDEXReference_nullable = "MILEDEXReference";
        
        public const string RackType_Reusable = "Reusable";
        
        public const string RackType_ProductionRack = "ProductionRack";
        /* -------------------- END Table: RACKTYPE -------------------- */

        /* -------------------- BEGIN Table: RACKTYPECALIBRATORTYPELNK -------------------- */
        public const string TABLENAME_RackTypeCalibratorTypeLnk = "RackTypeCalibratorTypeLnk";
        
        public const string RackTypeCalibratorTypeLnk_RackType = "RackType";
        
        public const string RackTypeCalibratorTypeLnk_CalibratorType = "CalibratorType";
        
        public const string RackTypeCalibratorTypeLnk_XYZPosition = "XYZPosition";

        public const string RackTypeCalibratorTypeLnk_PierceXYZPosition = "PierceXYZPosition";

        public const string RackTypeCalibratorTypeLnk_Priority = "Priority";

        /* -------------------- END Table: RACKTYPECALIBRATORTYPELNK -------------------- */

        /* -------------------- BEGIN Table: RACKTYPEREAGENTCOMPOSITETYPELNK -------------------- */
        public const string TABLENAME_RackTypeReagentCompositeTypeLnk = "RackTypeReagentCompositeTypeLnk";
        
        public const string RackTypeReagentCompositeTypeLnk_RackType = "RackType";       
        
        public const string RackTypeReagentCompositeTypeLnk_ReagentCompositeType = "ReagentCompositeType";
        
        public const string RackTypeReagentCompositeTypeLnk_XYZPosition = "XYZPosition";

        public const string RackTypeReagentCompositeTypeLnk_PierceXYZPosition = "PierceXYZPosition";

        public const string RackTypeReagentCompositeTypeLnk_Priority = "Priority";

        /* -------------------- END Table: RACKTYPEREAGENTCOMPOSITETYPELNK -------------------- */

        /* -------------------- BEGIN Table: REAGENTCOMPOSITE -------------------- */
        public const string TABLENAME_ReagentComposite = "ReagentComposite";
        
        /// <summary>
        /// "CompositeType" recurs under BottlePosition, with the _nullable suffix, and under
        /// ServiceCompositeType.
        /// </summary>
        public const string ReagentComposite_CompositeType = "CompositeType";
        
        public const string ReagentComposite_RackTypeCode = "RackTypeCode";
        
        public const string ReagentComposite_RackIndividualCode = "RackIndividualCode";
        
        public const string ReagentComposite_RackExpireDate = "RackExpireDate";
        
        public const string ReagentComposite_RemainingVolume = "RemainingVolume";
        /* -------------------- END Table: REAGENTCOMPOSITE -------------------- */

        /* -------------------- BEGIN Table: REAGENTCOMPOSITETYPE -------------------- */
        public const string TABLENAME_ReagentCompositeType = "ReagentCompositeType";
        
        /// <summary>
        /// The value is "ReagentCompositeTypeName", not "Name". It matches
        /// ReagentCompositeTypeLinData_ReagentCompositeTypeName and equals the constant's own name
        /// only in part.
        /// </summary>
        public const string ReagentCompositeType_Name = "ReagentCompositeTypeName";
        
        /// <summary>
        /// "ReagentType" equals TABLENAME_ReagentType and recurs under Calibration and
        /// CalibratorResponseConstraint.
        /// </summary>
        public const string ReagentCompositeType_ReagentType = "ReagentType";
        
        public const string ReagentCompositeType_Capacity = "Capacity";
        
        public const string ReagentCompositeType_StepsAfterSensor = "StepsAfterSensor";
        /* -------------------- END Table: REAGENTCOMPOSITETYPE -------------------- */

        /* -------------------- BEGIN Table: REAGENTCOMPOSITETYPELINDATA -------------------- */
        public const string TABLENAME_ReagentCompositeTypeLinData = "ReagentCompositeTypeLinData";
        
        public const string ReagentCompositeTypeLinData_LinearityInterval = "LinearityInterval";
        
        public const string ReagentCompositeTypeLinData_ReagentCompositeTypeName = "ReagentCompositeTypeName";
        
        public const string ReagentCompositeTypeLinData_VolumePerInjection = "VolumePerInjection";
        /* -------------------- END Table: REAGENTCOMPOSITETYPELINDATA -------------------- */

        /* -------------------- BEGIN Table: REAGENTTYPE -------------------- */
        public const string TABLENAME_ReagentType = "ReagentType";
        
        /// <summary>
        /// "ReagentTypeName" matches ReagentTypeLinearityData_ReagentTypeName.
        /// </summary>
        public const string ReagentType_ReagentTypeName = "ReagentTypeName";
        
        public const string ReagentType_Analyte = "Analyte";
        
        public const string ReagentType_IntervalInMilliseconds = "IntervalInMilliseconds";
        
        public const string ReagentType_DelayTimeInIntervals = "DelayTimeInIntervals";
        
        public const string ReagentType_NoOfMeasurements = "NoOfMeasurements";
        
        public const string ReagentType_WavelengthVIS = "WavelengthVIS";
        
        public const string ReagentType_CalibrationInterval = "CalibrationInterval";
        
        public const string ReagentType_MaxAllowedCalibrationInterval = "MaxAllowedCalibrationInterval";
        
        public const string ReagentType_UseBlank = "UseBlank";
        
        public const string ReagentType_UseExtremeMax = "UseExtremeMax";
        
        public const string ReagentType_CurrentLinearityInterval = "CurrentLinearityInterval";
        /* -------------------- END Table: REAGENTTYPE -------------------- */

        /* -------------------- BEGIN Table: REAGENTTYPELINEARITYDATA -------------------- */
        public const string TABLENAME_ReagentTypeLinearityData = "ReagentTypeLinearityData";
        
        public const string ReagentTypeLinearityData_LinearityInterval = "LinearityInterval";
        
        public const string ReagentTypeLinearityData_ReagentTypeName = "ReagentTypeName";
        
        /// <summary>
        /// "Life" also appears under CalibratorType.
        /// </summary>
        public const string ReagentTypeLinearityData_Life = "Life";
        
        public const string ReagentTypeLinearityData_LinearityLimit = "LinearityLimit";
        
        public const string ReagentTypeLinearityData_DetectionLimit = "DetectionLimit";
        
        public const string ReagentTypeLinearityData_SampleVolume = "SampleVolume";
        
        public const string ReagentTypeLinearityData_InitialAbsorbanceBlankMax = "InitialAbsorbanceBlankMax";
        
        public const string ReagentTypeLinearityData_InitialAbsorbanceBlankMin = "InitialAbsorbanceBlankMin";
        
        public const string ReagentTypeLinearityData_TimeZeroOffset = "TimeZeroOffset";
        
        public const string ReagentTypeLinearityData_TimeZeroOffsetDeviationLimit = "TimeZeroOffsetDeviationLimit";
        
        public const string ReagentTypeLinearityData_BlankSlopeMax = "BlankSlopeMax";
        
        public const string ReagentTypeLinearityData_BlankSlopeMin = "BlankSlopeMin";
        
        public const string ReagentTypeLinearityData_SampleTimeZeroOffset = "SampleTimeZeroOffset";
        
        /// <summary>
        /// This value is "SampleTimeZeroDeviationLimit", without the "Offset" that the
        /// TimeZeroOffsetDeviationLimit entry above contains.
        /// </summary>
        public const string ReagentTypeLinearityData_SampleTimeZeroDeviationLimit = "SampleTimeZeroDeviationLimit";
        /* -------------------- END Table: REAGENTTYPELINEARITYDATA -------------------- */

        /* -------------------- BEGIN Table: RECORDING -------------------- */
        public const string TABLENAME_Recording = "Recording";
        
        public const string Recording_ID = "ID";
        
        public const string Recording_Admission = "Admission";
        
        /// <summary>
        /// "CatheterLocation" equals its table name. "Analyte" on the next entry equals
        /// TABLENAME_Analyte and recurs under CalibratorAnalyte, ControlSample, ParameterConversion
        /// and ReagentType.
        /// </summary>
        public const string Recording_CatheterLocation = "CatheterLocation";
        
        public const string Recording_Analyte = "Analyte";
        
        public const string Recording_Start = "Start";
        /* -------------------- END Table: RECORDING -------------------- */

        /* -------------------- BEGIN Table: SAMPLE -------------------- */
        public const string TABLENAME_Sample = "Sample";
        
        /// <summary>
        /// "ProductionTestCase" equals TABLENAME_ProductionTestCase.
        /// </summary>
        public const string Sample_ProductionTestCase = "ProductionTestCase";
        
        public const string Sample_Number = "Number";
        
        public const string Sample_TimeInMs = "TimeInMs";
        
        public const string Sample_SampleValue = "SampleValue";
        /* -------------------- END Table: SAMPLE -------------------- */

        /* -------------------- BEGIN Table: SERVICEACTION -------------------- */
        public const string TABLENAME_ServiceAction = "ServiceAction";
        
        public const string ServiceAction_ID = "ID";
        
        /// <summary>
        /// "ServiceOccasion" and "ServiceItem" each equal their own table names.
        /// </summary>
        public const string ServiceAction_ServiceOccasion = "ServiceOccasion";
        
        public const string ServiceAction_ServiceItem = "ServiceItem";
        
        /// <summary>
        /// "Note" recurs under Admission and ServiceOccasion, with the _nullable suffix in all
        /// three groups.
        /// </summary>
        public const string ServiceAction_Note_nullable = "Note";
        /* -------------------- END Table: SERVICEACTION -------------------- */

        /* -------------------- BEGIN Table: SERVICEITEM -------------------- */
        public const string TABLENAME_ServiceItem = "ServiceItem";
        
        public const string ServiceItem_ID = "ID";
        
        public const string ServiceItem_Name = "Name";
        /* -------------------- END Table: SERVICEITEM -------------------- */

        /* -------------------- BEGIN Table: SERVICEOCCASION -------------------- */
        public const string TABLENAME_ServiceOccasion = "ServiceOccasion";
        
        public const string ServiceOccasion_ID = "ID";
        
        public const string ServiceOccasion_Machine = "Machine";
        
        public const string ServiceOccasion_Start = "Start";
        
        public const string ServiceOccasion_Stop_nullable = "Stop";
        
        public const string ServiceOccasion_Engineer = "Engineer";
        
        public const string ServiceOccasion_Note_nullable = "Note";
        /* -------------------- END Table: SERVICEOCCASION -------------------- */

        /* -------------------- BEGIN Table: SERVICECOMPOSITETYPE -------------------- */
        public const string TABLENAME_ServiceCompositeType = "ServiceCompositeType";
        
        public const string ServiceCompositeType_Name = "Name";
        
        public const string ServiceCompositeType_RackType = "RackType";
        
        public const string ServiceCompositeType_XYZPosition = "XYZPosition";

        public const string ServiceCompositeType_CompositeType = "CompositeType";
        
        public const string ServiceCompositeType_TypeExtra1_nullable = "TypeExtra1";
        
        public const string ServiceCompositeType_TypeExtra2_nullable = "TypeExtra2";
        
        /// <summary>
        /// This "Capacity" is the only one with the _nullable suffix. CalibratorType and
        /// ReagentCompositeType use the same string without it.
        /// </summary>
        public const string ServiceCompositeType_Capacity_nullable = "Capacity";
        /* -------------------- END Table: SERVICECOMPOSITETYPE -------------------- */
        
        /* -------------------- BEGIN Table: SYNTHESIZEDSOLUTION -------------------- */
        public const string TABLENAME_SynthesizedSolution = "SynthesizedSolution";
        
        public const string SynthesizedSolution_RackType = "RackType";
        
        public const string SynthesizedSolution_IndividualCode = "IndividualCode";
        
        public const string SynthesizedSolution_ExpireDate = "ExpireDate";
        
        public const string SynthesizedSolution_CalibratorType = "CalibratorType";
        
        /// <summary>
        /// "RemainingVolume" recurs under BottlePosition and ReagentComposite.
        /// </summary>
        public const string SynthesizedSolution_RemainingVolume = "RemainingVolume";
        /* -------------------- END Table: SYNTHESIZEDSOLUTION -------------------- */
        
        /* -------------------- BEGIN Table: UNIT -------------------- */
        public const string TABLENAME_Unit = "Unit";
        
        public const string Unit_UnitName = "UnitName";
        
        public const string Unit_IsMolar = "IsMolar";
        
        public const string Unit_Slope = "Slope";
        /* -------------------- END Table: UNIT -------------------- */
        
        /* -------------------- BEGIN Table: VIALLOCATION -------------------- */
        public const string TABLENAME_VialLocation = "VialLocation";
        
        public const string VialLocation_ID = "ID";
        
        public const string VialLocation_RackType = "RackType";
        
        public const string VialLocation_XYZPosition = "XYZPosition";
        
        public const string VialLocation_IsControl = "IsControl";
        /* -------------------- END Table: VIALLOCATION -------------------- */

        /* -------------------- BEGIN Table: XYZPOSITION -------------------- */
        public const string TABLENAME_XYZPosition = "XYZPosition";

        public const string XYZPosition_ID = "ID";
        
        /// <summary>
        /// Within this group, XPos is the only position-style value listed without the _nullable
        /// suffix. Name, ZPos, ReaPos, HatchPos and StepsAfterSensor all carry it.
        /// </summary>
        public const string XYZPosition_Name_nullable = "Name";
        
        public const string XYZPosition_XPos = "XPos";
        
        public const string XYZPosition_ZPos_nullable = "ZPos";

        public const string XYZPosition_ReaPos_nullable = "ReaPos";

        public const string XYZPosition_HatchPos_nullable = "HatchPos";

        public const string XYZPosition_StepsAfterSensor_nullable = "StepsAfterSensor";

        /// <summary>
        /// "BottlePosition" equals TABLENAME_BottlePosition. "VialPosition" on the next entry does
        /// not equal any TABLENAME_ value here; the vial table string is "VialLocation".
        /// </summary>
        public const string XYZPosition_BottlePosition_nullable = "BottlePosition";
        
        public const string XYZPosition_VialPosition_nullable = "VialPosition";
        /* -------------------- END Table: XYZPOSITION -------------------- */

        public DBTableNameConstant()
        {
        }
    }

    /// <summary>
    /// Pairs a name with a SqlDbType, a size and a value, so they can be handed on as one object.
    /// The constructor only copies its four arguments, and every field stays public and writable
    /// afterwards.
    /// </summary>
    public class SetColumn
    {

        /// <summary>
        /// Holds whatever string the caller passes, for example one of the constants above. The
        /// constructor does not check it, so null or an empty string is kept as given.
        /// </summary>
        public string Name;
        /// <summary>
        /// A System.Data.SqlDbType value. Nothing here checks that it fits Size or the runtime type
        /// of Value.
        /// </summary>
        public System.Data.SqlDbType DbType;
        /// <summary>
        /// An Int32 stored unchanged. Zero or a negative number is accepted as it is.
        /// </summary>
        public Int32 Size;
        /// <summary>
        /// Typed as Object, so a value-type argument such as an int is boxed when stored. A null
        /// argument stays null; it is not turned into DBNull.Value.
        /// </summary>
        public Object Value;

        /// <summary>
        /// Assigns each argument to the field of the same role, in order, and does no validation or
        /// conversion.
        /// </summary>
        public SetColumn(string aName, System.Data.SqlDbType aDbType, Int32 aSize, Object aValue)
        {
            Name = aName;
            DbType = aDbType;
            Size = aSize;
            Value = aValue;
        }
    }

}
