/*
 * Declares the operations for maintaining the MILEDEX database: opening and closing the
 * connection, adding and updating admissions, patients, racks, reagents, calibrations,
 * measurements and production tests, generic reads and writes on any table, pruning of old rows,
 * and sending tables out through callbacks. The internal DataBasePart flags select groups of
 * tables and reach GetTablesInUpdateOrder as a plain uint. Methods that return
 * System.Data.IDataReader hand back forward-only ADO.NET readers, which the caller reads and then
 * closes. TransmitDatabase reports back through the two delegates declared after the interface.
 */
using System;
using System.Text;

// DataBasePart is for the implementation of IDatabaseAdminCe, which lives in MILEDEX.DatabaseAdminCe.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MILEDEX.DatabaseAdminCe")]

namespace MILEDEX.Database
{
    /// <summary>
    /// Bit flags for choosing groups of tables. Each named part below All is a single bit, so parts
    /// combine with bitwise OR: PatientData | Calibrations gives 2 | 4 = 6. The enum has no access
    /// modifier, so it is internal to this assembly.
    /// </summary>
    enum DataBasePart : uint
    {
        /// <summary>
        /// Every bit is set, so a test such as (All &amp; Service) != 0 holds for each part.
        /// </summary>
        All = uint.MaxValue,
        PatientData = 2,
        Calibrations = 4,
        ProductionTests = 8,
        Service = 16,
        Racks_Chemistry_Definitions = 32,
        General = 64
    }

    /// <summary>
    /// Declaration of the admin database interface for CE.
    /// </summary>
    public interface IDatabaseAdminCe
    {
        void OpenConnection();

        void CloseConnection();

        /// <summary>
        /// Takes a lockIt flag and returns an int. It pairs with UnlockDatabase, which takes no
        /// arguments.
        /// </summary>
        int TotalCloseConnection(bool lockIt);
        void UnlockDatabase();

        /// <summary>
        /// The two overloads differ only in how the Guid travels. This one takes an identifier
        /// chosen by the caller.
        /// </summary>
        int AddAdmission(String machineSerialNo, String patientID, DateTime admissionTime, Guid uniqueID, String admissionMachineSerialNo);
        /// <summary>
        /// Here uniqueID is out, so the implementation must assign it before returning and the
        /// caller receives it.
        /// </summary>
        int AddAdmission(String machineSerialNo, String patientID, DateTime admissionTime, out Guid uniqueID, String admissionMachineSerialNo);
        System.Data.IDataReader GetAdmissions(String patientID);
        void UpdateAdmissionEndDate(Guid uniqueID, DateTime endDate);
        /// <summary>
        /// Takes no admission key, unlike UpdateAdmissionEndDate, so it is not limited to a single
        /// admission.
        /// </summary>
        void UpdateAdmissionEndDateForNulls(DateTime endDate);

        void UpdateBottlePosition_ReagentComposite(int positionNo, DateTime startUsage, String compositeType, int remainingVolume);
        void UpdateBottlePosition_Calibrator(int positionNo, DateTime startUsage, String calibratorType, int remainingVolume);
        /// <summary>
        /// Takes only the position number. The ReagentComposite and Calibrator variants also set
        /// start time, type and volume.
        /// </summary>
        void UpdateBottlePosition_Clear(int positionNo);
        void UpdateBottlePosition_RemainingVolume(int positionNo, int remainingVolume);
        void UpdateBottlePosition_Pierce(int positionNo, bool hasBeenPierced);
        
        void UpdateCalibration(int identityInDB, int calibrationOrder);
        /// <summary>
        /// The first overload ties the calibration to a rack through rackType, rackIndividualCode
        /// and expireDate. The second takes no rack at all.
        /// </summary>
        int AddCalibration(int rackType, int rackIndividualCode, DateTime expireDate, String reagentType, String linearityInterval, DateTime calibrationTime, int calibrationOrder);
        int AddCalibration(String reagentType, String linearityInterval, DateTime calibrationTime, int calibrationOrder);
        System.Data.IDataReader GetCalibration(int rackType, int rackIndividualCode, DateTime expireDate, String reagentType);
        /// <summary>
        /// This overload looks up by a time limit and reagent type rather than by rack, matching
        /// the rack-less AddCalibration.
        /// </summary>
        System.Data.IDataReader GetCalibration(DateTime timeLimit, String reagentType);

        System.Data.IDataReader GetCalibrationInjection(int calibration);
        /// <summary>
        /// thePoints and theTimes are passed side by side as raw UInt32 arrays, along with four
        /// coefficients and Res2Sum for one injection of the given calibration.
        /// </summary>
        void AddCalibrationInjection(int calibration, bool blankInjection, DateTime injectionTime, uint waterValue, uint offset,
            UInt32[] thePoints, UInt32[] theTimes, bool approved, double coeffA, double coeffB, double coeffC, double coeffD, 
            double Res2Sum);

        void AddCalibratorAnalyte(String analyte, String calibratorType, double concentration);
        void AddCalibratorResponseConstraint(String calibratorType, String reagentType, String linearityInterval, double responseLimitMax, double responseLimitMin);
        void AddCalibratorType(String name, int noOfCalibratorInjections, TimeSpan life, int capacity, bool isAutoControl, int stepsAfterSensor);

        void AddCatheterLocation(String name);

        void AddControlSample(int calibrationDbId, String analyte, DateTime controlSampleTime, double concentration,
            uint waterLevel, uint offset, uint attempt, int measurementStatus, double A, double B, double C, double D, UInt32[] points, UInt32[] times);

        /// <summary>
        /// Takes every parameter of AddControlSample plus calibratorType and autoControlResult.
        /// </summary>
        void AddAutoControlSample(int calibrationDbId, String analyte, DateTime controlSampleTime, double concentration,
            uint waterLevel, uint offset, uint attempt, int measurementStatus, double A, double B, double C, double D, UInt32[] points, UInt32[] times,
            String calibratorType, int autoControlResult);

        int AddEvent(int admission, DateTime timestamp, String text);
        /// <summary>
        /// Events are addressed by admission, timestamp and text. No event id appears in these
        /// signatures, so DeleteEvent and ModifyEvent take the same three values, and ModifyEvent
        /// also takes the replacements.
        /// </summary>
        bool DeleteEvent(int admission, DateTime timestamp, String text);
        bool ModifyEvent(int admission, DateTime timestamp, String text, DateTime newTimestamp, String newText);
        System.Data.IDataReader GetEvents(int admission);

        void SetMachineSerialNo(String newSerialNo);
        /// <summary>
        /// Writes one column chosen by name. The SqlDbType describes how theValue is typed, so the
        /// type passed should match the column.
        /// </summary>
        void UpdateMachine(String serialNo, String columnName, System.Data.SqlDbType dbType, Object theValue);
        String GetMachineParameter(String serialNo, String columnName);
        String GetMachineSerialNo();
        void DeleteMachineRecords();

        void AddMajorTest(String name, String description);

        void SetMDMeasurementHidden(int recording, DateTime measurementTime, UInt32 attempt, bool hidden);

        void AddMinorTest(String majorTest, String name, String description);

        void AddPatient(String patientID, String firstName, String lastName);
        void UpdatePatient(String patientID, String firstName, String lastName);
        /// <summary>
        /// The four-argument overload lets the patient ID itself change. The three-argument form
        /// keeps patientID as the key.
        /// </summary>
        void UpdatePatient(String currentPatientID, String newPatientID, String newFirstName, String newLastName);

        int AddProductionTest(String machine, DateTime testStart);
        void UpdateProductionTestCase(int productionTest, String minorTest, int batch, bool success, String failReason, String comment);
        void UpdateProductionTestCasePostAnalysis(int productionTest, String minorTest, int batch, int number, bool postAnalysisSuccess, String failReason, String comment);
        /// <summary>
        /// Same as the overload above but without the number argument.
        /// </summary>
        void UpdateProductionTestCasePostAnalysis(int productionTest, String minorTest, int batch, bool postAnalysisSuccess, String failReason, String comment);

        /// <summary>
        /// The triple rackType, rackIndividualCode and expireDate identifies a rack here and in
        /// GetRack, SaveRackStatus, UpdateCalibratorRemainingVolume, AddReagentComposite and the
        /// remaining-volume methods.
        /// </summary>
        void AddRack(int rackType, int rackIndividualCode, DateTime expireDate, String machineSerialNo, DateTime startUsage, bool hasBeenMixed, bool hasBeenPierced);

        System.Data.IDataReader GetRack(int rackType, int rackIndividualCode, DateTime expireDate);

        void SaveRackStatus(int rackType, int individualCode, DateTime expireDate, String machine, DateTime startUsage, bool hasBeenMixed, bool hasBeenPierced);

        void UpdateCalibratorRemainingVolume(int rackType, int rackIndividualCode, DateTime expireDate, String calibratorType, int newRemainingVolume);

        void UpdateRackHolder(int code, int rackTypeCode, int rackIndividualCode);
        void UpdateRackHolder(int code, int rackTypeCode, int rackIndividualCode, DateTime rackExpireDate);
        /// <summary>
        /// The single-argument form takes only the holder code to clear. The other two also assign
        /// a rack, and one of them adds its expire date.
        /// </summary>
        void UpdateRackHolder(int codeOfRackHolderToClear);

        void AddRackType(String miledexRef, bool productionRack, bool reusable, int typeCode);
        void AddRackTypeReagentCompositeTypeLnk(int rackType, String reagentCompositeType, int xyzPosition, int pierceXyzPosition, int priority);

        void AddReagentComposite(String compositeType, int rackTypeCode, int rackIndividualCode, DateTime rackExpireDate, int remainingVolume);
        void UpdateReagentCompositeRemainingVolume(int rackType, int individualCode, DateTime expireDate, String reagentCompositeType, int newRemainingVolume);
        /// <summary>
        /// Returns Object rather than int, so callers inspect or cast the value before use.
        /// GetSynthesizedSolutionRemainingVolume follows the same pattern.
        /// </summary>
        Object GetReagentCompositeRemainingVolume(int rackType, int individualCode, DateTime expireDate, String reagentCompositeType);

        void UpdateReagentType(String reagentTypeName, bool useExtremeMax);
        void UpdateLowControlsConstraints();
        void UpdateCalibratorConstraint(String reagentTypeName, String linearityInterval, double min, double max);
        void UpdateLinearityLimit(String reagentTypeName, String li, double value);
        void UpdateDetectionLimit(String reagentTypeName, String li, double value);
        double GetDetectionLimit(String reagentTypeName, String li);
        /// <summary>
        /// Returns the limits as text in a StringBuilder. The parameterless overload takes no
        /// filter, while this one takes one linearity interval or analyte.
        /// </summary>
        StringBuilder GetDetectionLimits(String linearityIntervalOrAnalyte);
        StringBuilder GetDetectionLimits();
        void UpdateInitialBlankMin(String reagentTypeName);
        void UpdateInitialBlankMax(String reagentTypeName, int value);
        void UpdateBlankSlopeMax(String reagentTypeName, double blankSlopeMax);
        void UpdateBlankSlopeMin(String reagentTypeName, double blankSlopeMin);
        void UpdateCalibrationInterval(String reagentTypeName, TimeSpan calibrationInterval, TimeSpan maxAllowedCalibrationInterval);
        void UpdateSpecifiedZPosition(String positionName, int zPosition);
        void UpdateWashBinZPosition(int washBinZ);
        void UpdateReagentZPosition(int reagentNr, int reagentZPos);
        void UpdateInitialAbsorbanceBlankMin(String reagentType, int blankMin);
        void UpdateReagentVolumes(String reagentType, int sampleVolume, int reagentVolume);
        /// <summary>
        /// This overload adds a linearity interval, so volumes can be set for one interval instead
        /// of the reagent type as a whole.
        /// </summary>
        void UpdateReagentVolumes(String reagentType, String linearityinterval, int sampleVolume, int reagentVolume);
        /// <summary>
        /// Reads back with the same reagent type and linearity interval key as the four-argument
        /// UpdateReagentVolumes, and returns the volumes as an int array.
        /// </summary>
        int[] GetSampleReagentVolumes(String reagentType, String linearityinterval);
        StringBuilder GetSampleReagentVolumes();
        StringBuilder GetSampleReagentVolumes(String linearityIntervalOrAnalyte);
        void UpdateReagentCapacity(String reagentType, UInt32 capacity);
        void SetGlucoseDelay(UInt32 delay);
        UInt32 GetGlucoseDelay();
        void SetReagentLife(String reagentType, int life);

        UInt32 GetPyruvatePreclinicalLinearityLimit();
        void SetPyruvatePreclinicalLinearityLimit(UInt32 level);
        void SetLactateCalibratorResponseUpperLimit(Double upperLimit);


        /// <summary>
        /// A reagent composite type refers to a reagent type by name, so AddReagentType is the
        /// natural earlier step.
        /// </summary>
        void AddReagentCompositeType(String name, String reagentType, int capacity, int stepsAfterSensor);
        void AddReagentCompositeTypeLinData(String linearityInterval, String reagentCompositeType, int volumePerInjection);

        void AddReagentType(String reagentTypeName, String analyte, int intervalInMilliseconds, int delayTimeInIntervals,
            int noOfMeasurements, bool wavelengthVIS, TimeSpan calibrationInterval, TimeSpan maxAllowedCalibrationInterval, bool useBlank, bool useExtremeMax, String linearityInterval);

        /// <summary>
        /// Linearity data is keyed by linearityInterval and reagentTypeName, the same pair used by
        /// UpdateLinearityLimit, UpdateDetectionLimit and GetDetectionLimit.
        /// </summary>
        void AddReagentTypeLinearityData(String linearityInterval, String reagentTypeName, TimeSpan life, double linearityLimit, double detectionLimit, int sampleVolume,
            double initialAbsorbanceBlankMax, double initialAbsorbanceBlankMin, double TimeZeroOffset, double TimeZeroOffsetDeviationLimit, double BlankSlopeMax, double BlankSlopeMin,
            double SampleTimeZeroOffset, double SampleTimeZeroDeviationLimit);

        int AddRecording(int admission, String analyte, String catheterLocation, DateTime start);

        System.Data.IDataReader GetRecordings(String patientID);

        void AddServiceCompositeType(String name, int rackType, int xyzPosition, String type, String typeExtra1, String typeExtra2, int capacity);

        void UpdateSynthesizedSolutionRemainingVolume(int rackType, int individualCode, DateTime expireDate, String calibratorType, int remainingVolume);
        Object GetSynthesizedSolutionRemainingVolume(int rackType, int individualCode, DateTime expireDate, String calibratorType);

        void AddUnit(String unit, bool isMolar, double slope);

        void SetVialType(int vialNumber, bool setToControlSample);

        int GetXYZPositionFromName(String name);

        /// <summary>
        /// Unlike the void setters elsewhere, each syringe setter returns a UInt32 as well as
        /// taking one.
        /// </summary>
        UInt32 SetSyringeSpeed(UInt32 speed);
        UInt32 SetSyringeSpeedLow(UInt32 speed);
        UInt32 SetSyringeRamp(UInt32 ramp);
        UInt32 SetSyringeRampLow(UInt32 ramp);
        UInt32 SetSyringeSize(UInt32 size); 
        UInt32 GetSyringeSpeed();
        UInt32 GetSyringeSpeedLow();
        UInt32 GetSyringeRamp();
        UInt32 GetSyringeRampLow();

        UInt32 SetWastePumpSpeed(UInt32 speed);

        /// <summary>
        /// Takes one array per field. Entry i of every array belongs to the same measurement, so
        /// all thirteen arrays are expected to have equal length.
        /// </summary>
        void AddMDMeasurement(int[] recordings, DateTime[] measurementTimes, DateTime[] injectionTimes, UInt32[] attempts, String[] theVialIDs, double[] theConcentrations,
            int[] measurementStatus, UInt32[] waterValue, UInt32[] offset, double[] A, double[] B, double[] C, double[] D);

        /// <summary>
        /// The single-measurement form also carries the raw samples and times. setCalibrationToNull
        /// lets the row be stored without a calibration link even though a calibration id is
        /// passed.
        /// </summary>
        void AddMDMeasurementAndSamples(int recording, int calibration, DateTime measurementTime, DateTime injectionTime,
            UInt32 attempt, String vialID, double theConcentration, int measurementStatus, UInt32 waterValue, UInt32 offset, 
            double A, double B, double C, double D, UInt32[] theSamples, UInt32[] theTimes, bool setCalibrationToNull);

        void AddProductionTestCaseAndValues(int productionTest, String minorTest, int batch, int number, double resultValue, bool success, double[] theValues);
        /// <summary>
        /// Adds waterValue and offset to the otherwise identical overload above.
        /// </summary>
        void AddProductionTestCaseAndValues(int productionTest, String minorTest, int batch, int number, double resultValue, bool success, double[] theValues, int waterValue, int offset);


        System.Data.IDataReader GetProductionTestCases(int productionTest);

        System.Data.IDataReader GetProductionTests(String machineSerialNo);

        void CreateBlankDatabase();
        /// <summary>
        /// Takes a full file name and returns a bool success flag. CreateBlankDatabase takes no
        /// arguments and returns nothing.
        /// </summary>
        bool UpdateDatabaseStructure(String dbFullFileName);

        void AddRequestToBackupDB();

        bool InitiateDatabase();

        /// <summary>
        /// The delete and prune methods return an int, and their meaning is fixed by the
        /// implementation.
        /// </summary>
        int DeleteUnusedAdmissions();
        int DeleteUnusedPatients();
        int DeleteAllPatientData();

        /// <summary>
        /// activeAdmission is passed alongside the time limit, so pruning by age can take the
        /// admission currently in use into account.
        /// </summary>
        int DeleteOldAdmissions(DateTime timeLimit, int activeAdmission);
        int DeleteOldMDMeasurements(DateTime timeLimit);
        /// <summary>
        /// Overloads with maxDeleteCount bound how many rows one call may remove, so a large
        /// backlog can be pruned across several calls.
        /// </summary>
        int DeleteOldMDMeasurements(DateTime timeLimit, int maxDeleteCount);
        int DeleteOldMDMeasurementPoints(DateTime timeLimit);
        int DeleteOldMDMeasurementPoints(DateTime timeLimit, int maxDeleteCount);
        int DeleteEventsWithEmptyAdmission(DateTime timeLimit, int maxDeleteCount);
        int DeleteOldControlSamplePoints(DateTime timeLimit, int maxDeleteCount);
        int DeleteOldControlSamples(DateTime timeLimit);
        int DeleteOldProductionTests(DateTime timeLimit);
        int DeleteOldRacksStartUsage(DateTime timeLimit);
        int DeleteOldCalibrations(DateTime timeLimit);
        int DeleteOldCalibrationInjectionPoints(DateTime timeLimit);
        int DeleteOldRacksExpireDate(DateTime timeLimit);

        double GetNominalControlLevel(String CalibratorType, String AnalyteCode);

        void InitiateCalibratorResponses();
        /// <summary>
        /// Same operation as the parameterless overload, but it is given a file name to read from.
        /// </summary>
        void InitiateCalibratorResponses(String fileName);

        double GetCalibratorResponseConstraintMin(String CalibratorType, String AnalyteCode, String LinearityInterval);
        double GetCalibratorResponseConstraintMax(String CalibratorType, String AnalyteCode, String LinearityInterval);

        /// <summary>
        /// Here the calibrator type is a UInt32, while other methods name calibrator types with
        /// strings.
        /// </summary>
        bool UseCalibrator(System.UInt32 calibratorType);
        System.UInt32 GetCalibratorType();

        /// <summary>
        /// Takes a uint so that combined DataBasePart flags can be passed after a cast. For
        /// example, (uint)(DataBasePart.Service | DataBasePart.General) is 80. The result is an
        /// untyped ArrayList.
        /// </summary>
        System.Collections.ArrayList GetTablesInUpdateOrder(System.UInt32 dataBaseParts);

        System.Data.IDataReader GetTable(String tableName);
        /// <summary>
        /// Each filter value travels with its SqlDbType, and in the longer overloads with a size,
        /// so it can be bound as a typed parameter.
        /// </summary>
        System.Data.IDataReader GetTable(String tableName, String whereColumn, System.Data.SqlDbType dbType, Object theValue);
        System.Data.IDataReader GetTable(String tableName, String whereColumn, System.Data.SqlDbType dbType, int size, Object theValue);
        /// <summary>
        /// Adds a comparison operator in place of plain equality, plus an order-by column and a
        /// direction.
        /// </summary>
        System.Data.IDataReader GetTable(String tableName, String whereColumn, System.Data.SqlDbType dbType, int size, Object theValue, String comparison, String orderByColumn, bool ascendingOrder);
        /// <summary>
        /// Several conditions are passed as parallel arrays, where index i of whereColumns,
        /// dbTypes, sizes, values and comparison describes one condition.
        /// </summary>
        System.Data.IDataReader GetTable(String tableName, String[] whereColumns, System.Data.SqlDbType[] dbTypes, int[] sizes, Object[] values, String[] comparison, String orderByColumn, bool ascendingOrder);

        void UpdateTable(String tableName, String setColumn, String whereColumn, System.Data.SqlDbType setDbType, System.Data.SqlDbType whereDbType, int setSize, int whereSize, Object theSetValue, Object theWhereValue);

        /// <summary>
        /// No where column is given, so this form is not restricted to matching rows.
        /// </summary>
        void UpdateTable(String tableName, String setColumn, System.Data.SqlDbType setDbType, int setSize, Object theSetValue);

        /// <summary>
        /// Sets several columns in one call, each described by a SetColumn entry, for rows matching
        /// a single where column.
        /// </summary>
        void UpdateTable(String tableName, SetColumn[] setColumns, String whereColumn, System.Data.SqlDbType whereDbType, int whereSize, Object theWhereValue);

        Object GetSingle(String tableName, String columnName);
        /// <summary>
        /// The short overload reads a column with no filter. This one restricts it by one typed
        /// where value, and both return Object.
        /// </summary>
        Object GetSingle(String tableName, String columnName, String whereColumn, System.Data.SqlDbType dbType, int size, Object theValue);

        void DeleteFromTable(String tableName, Object whereColumn, System.Data.SqlDbType dbType, int size, Object theValue);

        /// <summary>
        /// The array form deletes by several conditions, one entry per index across the four
        /// arrays.
        /// </summary>
        void DeleteFromTable(String tableName, Object[] whereColumns, System.Data.SqlDbType[] dbTypes, int[] sizes, Object[] values);

        /// <summary>
        /// Sends tables for the given machine. xmlCallback receives each table as bytes with its
        /// name and an error string, and progressCallback receives progress with the current table
        /// name.
        /// </summary>
        void TransmitDatabase(String machineIdentifier, OnTableXmlDataDelegateDB xmlCallback, OnDbTransmitProgressDelegateDB progressCallback);
        /// <summary>
        /// Stops a transfer started by TransmitDatabase.
        /// </summary>
        void StopTransmitDatabase();

        System.Data.IDataReader FetchCalibrations(bool blank, String aReagentType);

        System.Data.IDataReader FetchMDSamples(String analyteCode);
    }

    /// <summary>
    /// Progress callback for TransmitDatabase: procent comes with the name of the table being
    /// handled.
    /// </summary>
    public delegate void OnDbTransmitProgressDelegateDB(uint procent, String tableName);
    /// <summary>
    /// Data callback for TransmitDatabase: carries one table's XML document as a byte array, the
    /// table name and an error string.
    /// </summary>
    public delegate void OnTableXmlDataDelegateDB(byte[] xmlDoc, String tableName, String error);
}
