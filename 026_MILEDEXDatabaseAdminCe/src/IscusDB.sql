-- IscusDB: the structure of the analyzer's database and the rows a first start needs.
-- Read by IscusDBAdmin.CreateBlankDatabase; one statement per ";" at the end of a line.
-- Spans (Life, intervals, times) are TimeSpan ticks in bigint columns; volumes are in 1/10 ul.

CREATE TABLE Machine (SerialNo nvarchar(50) NOT NULL PRIMARY KEY, ManufactureDate datetime NULL, ShipmentDate datetime NULL,
 ServiceLastService datetime NULL, ServiceWarningTime bigint NULL, ServiceIntervalTime bigint NULL, ServiceWarningUse int NULL, ServiceIntervalUse int NULL,
 UptimeAnalysisCycles int NOT NULL, UptimeRinseCycles int NOT NULL, TotalUptime bigint NULL, TotalStartups int NULL,
 FactorPipettordeciulTouStep float NOT NULL, FactorWashdeciulTouStep float NOT NULL, CenterVolume int NOT NULL, AirGapVolume int NOT NULL, OffsetX int NOT NULL,
 WashbinPosition int NULL, AboveWashbinPosition int NULL,
 WasteContainerCapacity int NOT NULL, WasteContainerRemainingVolume int NOT NULL, WasteCyclesAfterSensor int NOT NULL,
 WashContainerCapacity int NOT NULL, WashContainerRemainingVolume int NOT NULL, WashCyclesAfterSensor int NOT NULL,
 OffsetVIS int NOT NULL, OffsetUV int NOT NULL, GuiCode int NOT NULL, SimulatorAdapter bit NOT NULL, FlushVolume int NOT NULL, AutoDeleteTime bigint NULL,
 ZSensorOffset int NOT NULL, RemoteDataClientPort int NULL, RemoteDataClient nvarchar(50) NULL, RemoteDataClientExportProtocol int NOT NULL,
 SpeedX int NOT NULL, RampX int NOT NULL, SpeedZ int NOT NULL, RampZ int NOT NULL,
 SpeedPipettingAspirate int NOT NULL, RampPipettingAspirate int NOT NULL, SpeedPipettingDispense int NOT NULL, RampPipettingDispense int NOT NULL,
 SpeedPipettingLow int NOT NULL, RampPipettingLow int NOT NULL, SpeedPipettingVerySlow int NOT NULL, RampPipettingVerySlow int NOT NULL,
 SpeedWashAspirate int NOT NULL, RampWashAspirate int NOT NULL, SpeedWashDispense int NOT NULL, RampWashDispense int NOT NULL,
 SpeedReturnPump int NOT NULL, RampReturnPump int NOT NULL, BaudRate int NULL, WarmupDelayInSeconds int NOT NULL, DataReductionTime bigint NULL,
 RMSaveRoot nvarchar(255) NULL, DBRevision int NOT NULL, UsageFilter int NOT NULL, UptimeCleaningRacks int NOT NULL, ZSensorEmptyPos int NOT NULL,
 Hardware int NOT NULL, SpeedRea int NOT NULL, RampRea int NOT NULL, SpeedHatch int NOT NULL, RampHatch int NOT NULL, HatchTriggerPos int NOT NULL,
 ShutdownTimestamp datetime NULL, SensorOffsetETH int NOT NULL, SensorOffsetChromacol int NOT NULL, KitVersion int NOT NULL);
CREATE TABLE XYZPosition (ID int NOT NULL PRIMARY KEY, Name nvarchar(50) NULL, XPos int NOT NULL, ZPos int NULL, ReaPos int NULL, HatchPos int NULL,
 StepsAfterSensor int NULL, BottlePosition int NULL, VialPosition int NULL);
CREATE TABLE Unit (UnitName nvarchar(50) NOT NULL PRIMARY KEY, IsMolar bit NOT NULL, Slope float NOT NULL);
CREATE TABLE Analyte (AnalyteName nvarchar(50) NOT NULL PRIMARY KEY, StorageUnit nvarchar(50) NOT NULL, PresentationUnit nvarchar(50) NOT NULL,
 MolarWeight float NOT NULL, UsageFilter int NOT NULL, AnalysisInjections int NOT NULL);
CREATE TABLE LinearityInterval (LinearityInterval nvarchar(50) NOT NULL PRIMARY KEY);
CREATE TABLE ParameterConversion (Analyte nvarchar(50) NOT NULL, FromGroup nvarchar(50) NOT NULL, ToGroup nvarchar(50) NOT NULL, Slope float NOT NULL, [Offset] float NOT NULL);
CREATE TABLE ReagentType (ReagentTypeName nvarchar(50) NOT NULL PRIMARY KEY, Analyte nvarchar(50) NOT NULL, IntervalInMilliseconds int NOT NULL,
 DelayTimeInIntervals int NOT NULL, NoOfMeasurements int NOT NULL, WavelengthVIS bit NOT NULL, CalibrationInterval bigint NOT NULL,
 MaxAllowedCalibrationInterval bigint NOT NULL, UseBlank bit NOT NULL, UseExtremeMax bit NOT NULL, CurrentLinearityInterval nvarchar(50) NOT NULL);
CREATE TABLE ReagentTypeLinearityData (LinearityInterval nvarchar(50) NOT NULL, ReagentTypeName nvarchar(50) NOT NULL, Life bigint NOT NULL,
 LinearityLimit float NOT NULL, DetectionLimit float NOT NULL, SampleVolume int NOT NULL, InitialAbsorbanceBlankMax float NOT NULL,
 InitialAbsorbanceBlankMin float NOT NULL, TimeZeroOffset float NOT NULL, TimeZeroOffsetDeviationLimit float NOT NULL, BlankSlopeMax float NOT NULL,
 BlankSlopeMin float NOT NULL, SampleTimeZeroOffset float NOT NULL, SampleTimeZeroDeviationLimit float NOT NULL, PRIMARY KEY (LinearityInterval, ReagentTypeName));
CREATE TABLE ReagentCompositeType (ReagentCompositeTypeName nvarchar(50) NOT NULL PRIMARY KEY, ReagentType nvarchar(50) NOT NULL, Capacity int NOT NULL,
 StepsAfterSensor int NOT NULL);
CREATE TABLE ReagentCompositeTypeLinData (LinearityInterval nvarchar(50) NOT NULL, ReagentCompositeTypeName nvarchar(50) NOT NULL,
 VolumePerInjection int NOT NULL, PRIMARY KEY (LinearityInterval, ReagentCompositeTypeName));
CREATE TABLE CalibratorType (CalibratorTypeName nvarchar(50) NOT NULL PRIMARY KEY, Life bigint NOT NULL, Capacity int NOT NULL,
 NoOfCalibratorInjections int NOT NULL, IsAutoControl bit NOT NULL, StepsAfterSensor int NOT NULL);
CREATE TABLE CalibratorAnalyte (CalibratorType nvarchar(50) NOT NULL, Analyte nvarchar(50) NOT NULL, Concentration float NOT NULL,
 PRIMARY KEY (CalibratorType, Analyte));
CREATE TABLE CalibratorResponseConstraint (CalibratorType nvarchar(50) NOT NULL, ReagentType nvarchar(50) NOT NULL, LinearityInterval nvarchar(50) NOT NULL,
 ResponseLimitMax float NOT NULL, ResponseLimitMin float NOT NULL, PRIMARY KEY (CalibratorType, ReagentType, LinearityInterval));
CREATE TABLE RackType (Code int NOT NULL PRIMARY KEY, MILEDEXReference nvarchar(50) NULL, Reusable bit NOT NULL, ProductionRack bit NOT NULL);
CREATE TABLE RackTypeCalibratorTypeLnk (RackType int NOT NULL, CalibratorType nvarchar(50) NOT NULL, XYZPosition int NOT NULL, PierceXYZPosition int NOT NULL,
 Priority int NOT NULL);
CREATE TABLE RackTypeReagentCompositeTypeLnk (RackType int NOT NULL, ReagentCompositeType nvarchar(50) NOT NULL, XYZPosition int NOT NULL,
 PierceXYZPosition int NOT NULL, Priority int NOT NULL);
CREATE TABLE ServiceCompositeType (Name nvarchar(50) NOT NULL, RackType int NOT NULL, XYZPosition int NOT NULL, CompositeType nvarchar(50) NOT NULL,
 TypeExtra1 nvarchar(50) NULL, TypeExtra2 nvarchar(50) NULL, Capacity int NULL);
CREATE TABLE VialLocation (ID int NOT NULL PRIMARY KEY, RackType int NOT NULL, XYZPosition int NOT NULL, IsControl bit NOT NULL);
CREATE TABLE BottlePosition (PositionNo int NOT NULL PRIMARY KEY, RackType int NOT NULL, StartUsage datetime NULL, CompositeType nvarchar(50) NULL,
 CalibratorType nvarchar(50) NULL, RemainingVolume int NOT NULL, BlockedByReagentSet bit NOT NULL, XYZPosition int NOT NULL, PierceXYZPosition int NOT NULL,
 Priority int NOT NULL, HasBeenPierced bit NOT NULL);
CREATE TABLE Rack (RackType int NOT NULL, IndividualCode int NOT NULL, ExpireDate datetime NOT NULL, Machine nvarchar(50) NOT NULL, StartUsage datetime NOT NULL,
 HasBeenMixed bit NOT NULL, HasBeenPierced bit NOT NULL, PRIMARY KEY (RackType, IndividualCode, ExpireDate));
CREATE TABLE ReagentComposite (CompositeType nvarchar(50) NOT NULL, RackTypeCode int NOT NULL, RackIndividualCode int NOT NULL, RackExpireDate datetime NOT NULL,
 RemainingVolume int NOT NULL,
 FOREIGN KEY (RackTypeCode, RackIndividualCode, RackExpireDate) REFERENCES Rack (RackType, IndividualCode, ExpireDate) ON DELETE CASCADE);
CREATE TABLE SynthesizedSolution (RackType int NOT NULL, IndividualCode int NOT NULL, ExpireDate datetime NOT NULL, CalibratorType nvarchar(50) NOT NULL,
 RemainingVolume int NOT NULL,
 FOREIGN KEY (RackType, IndividualCode, ExpireDate) REFERENCES Rack (RackType, IndividualCode, ExpireDate) ON DELETE CASCADE);
CREATE TABLE RackHolder (Code int NOT NULL PRIMARY KEY, Machine nvarchar(50) NOT NULL, MotorCode int NOT NULL, RackTypeCode int NULL, RackIndividualCode int NULL,
 RackExpireDate datetime NULL, RackCanBeRemoved bit NOT NULL, Speed int NOT NULL, LoadPos int NOT NULL, BackPos int NOT NULL, NormalPos int NOT NULL);
CREATE TABLE CatheterLocation (Name nvarchar(50) NOT NULL PRIMARY KEY);
CREATE TABLE Patient (PatientID nvarchar(50) NOT NULL PRIMARY KEY, FirstName nvarchar(50) NOT NULL, LastName nvarchar(50) NOT NULL, Sex nvarchar(50) NULL,
 DateOfBirth datetime NULL);
CREATE TABLE Admission (ID int IDENTITY(1,1) PRIMARY KEY, Machine nvarchar(50) NOT NULL,
 Patient nvarchar(50) NULL REFERENCES Patient (PatientID) ON DELETE CASCADE ON UPDATE CASCADE, AdmissionDate datetime NOT NULL,
 AdmissionMachine nvarchar(50) NULL, UniqueID uniqueidentifier NOT NULL, Note nvarchar(50) NULL, EndDate datetime NULL, MDDataReduced bit NULL);
CREATE TABLE Recording (ID int IDENTITY(1,1) PRIMARY KEY, Admission int NOT NULL REFERENCES Admission (ID) ON DELETE CASCADE,
 CatheterLocation nvarchar(50) NOT NULL, Analyte nvarchar(50) NOT NULL, Start datetime NOT NULL);
CREATE TABLE Events (ID int IDENTITY(1,1) PRIMARY KEY, Admission int NOT NULL REFERENCES Admission (ID) ON DELETE CASCADE, EventTime datetime NOT NULL,
 [Text] nvarchar(255) NOT NULL);
CREATE TABLE Calibration (ID int IDENTITY(1,1) PRIMARY KEY, ReagentType nvarchar(50) NOT NULL, LinearityInterval nvarchar(50) NOT NULL, RackRackType int NULL,
 RackIndividualCode int NULL, RackExpireDate datetime NULL, CalibrationTime datetime NOT NULL, CalibrationOrder int NOT NULL, Success bit NULL);
CREATE TABLE CalibrationInjection (ID int IDENTITY(1,1) PRIMARY KEY, Calibration int NOT NULL REFERENCES Calibration (ID) ON DELETE CASCADE, Blank bit NOT NULL,
 InjectionTime datetime NOT NULL, WaterValue int NOT NULL, [Offset] int NOT NULL, Approved bit NOT NULL, A float NOT NULL, B float NOT NULL, C float NOT NULL,
 D float NOT NULL, Res2Sum float NOT NULL);
CREATE TABLE CalibrationInjectionPoint (CalibrationInjection int NOT NULL REFERENCES CalibrationInjection (ID) ON DELETE CASCADE, TimeInMs int NOT NULL,
 SampleValue int NOT NULL);
CREATE TABLE MDMeasurement (ID int IDENTITY(1,1) PRIMARY KEY, Recording int NOT NULL REFERENCES Recording (ID) ON DELETE CASCADE,
 Calibration int NULL REFERENCES Calibration (ID) ON DELETE SET NULL, MeasurementTimestamp datetime NOT NULL, Attempt int NOT NULL, Concentration float NOT NULL,
 MeasurementStatus int NOT NULL, WaterValue int NOT NULL, [Offset] int NOT NULL, CurveData bit NOT NULL, Hidden bit NOT NULL, VialID nvarchar(50) NULL,
 InjectionTime datetime NOT NULL, A float NOT NULL, B float NOT NULL, C float NOT NULL, D float NOT NULL);
CREATE TABLE MDMeasurementPoint (MDMeasurementID int NOT NULL REFERENCES MDMeasurement (ID) ON DELETE CASCADE, TimeInMs int NOT NULL, SampleValue int NOT NULL);
CREATE TABLE ControlSample (ID int IDENTITY(1,1) PRIMARY KEY, Calibration int NULL REFERENCES Calibration (ID) ON DELETE SET NULL, Analyte nvarchar(50) NOT NULL,
 ControlSampleTime datetime NOT NULL, Concentration float NOT NULL, WaterLevel int NOT NULL, [Offset] int NOT NULL, MeasurementStatus int NOT NULL,
 Attempt int NOT NULL, AutoControl bit NOT NULL, CalibratorType nvarchar(50) NULL, AutoControlResult int NULL, A float NOT NULL, B float NOT NULL,
 C float NOT NULL, D float NOT NULL);
CREATE TABLE ControlSamplePoint (ControlSample int NOT NULL REFERENCES ControlSample (ID) ON DELETE CASCADE, TimeInMs int NOT NULL, SampleValue int NOT NULL);
CREATE TABLE MajorTest (Name nvarchar(50) NOT NULL PRIMARY KEY, Description nvarchar(255) NOT NULL);
CREATE TABLE MinorTest (Name nvarchar(50) NOT NULL PRIMARY KEY, MajorTest nvarchar(50) NOT NULL, Description nvarchar(255) NOT NULL);
CREATE TABLE ProductionTest (ID int IDENTITY(1,1) PRIMARY KEY, Machine nvarchar(50) NOT NULL, TestStart datetime NOT NULL, TestEnd datetime NULL);
CREATE TABLE ProductionTestCase (ID int IDENTITY(1,1) PRIMARY KEY, ProductionTest int NOT NULL REFERENCES ProductionTest (ID) ON DELETE CASCADE,
 MinorTest nvarchar(50) NOT NULL, Batch int NOT NULL, Number int NOT NULL, Success bit NULL, PostAnalysisOK bit NULL, ResultValue float NULL,
 WaterValue int NULL, [Offset] int NULL, FailReason nvarchar(255) NULL, Comment nvarchar(255) NULL);
CREATE TABLE Sample (ProductionTestCase int NOT NULL REFERENCES ProductionTestCase (ID) ON DELETE CASCADE, Number int NOT NULL, TimeInMs int NOT NULL,
 SampleValue float NOT NULL);
CREATE TABLE ServiceItem (ID int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(50) NOT NULL);
CREATE TABLE ServiceOccasion (ID int IDENTITY(1,1) PRIMARY KEY, Machine nvarchar(50) NOT NULL, Start datetime NOT NULL, Stop datetime NULL,
 Engineer nvarchar(50) NOT NULL, Note nvarchar(255) NULL);
CREATE TABLE ServiceAction (ID int IDENTITY(1,1) PRIMARY KEY, ServiceOccasion int NOT NULL REFERENCES ServiceOccasion (ID) ON DELETE CASCADE,
 ServiceItem int NOT NULL, Note nvarchar(255) NULL);

-- One machine: the ISCUS hardware, vials through the board's binary inputs (Hardware 1), user GUI (GuiCode 1), the instrument itself (SimulatorAdapter 0).
-- Service warning after 335 days of a 365-day interval; 500 ul syringe factor; 10 minutes warm-up; structure revision 2; kit version 1.
INSERT INTO Machine (SerialNo, ServiceWarningTime, ServiceIntervalTime, UptimeAnalysisCycles, UptimeRinseCycles, TotalUptime, TotalStartups, FactorPipettordeciulTouStep, FactorWashdeciulTouStep, CenterVolume, AirGapVolume, OffsetX, WashbinPosition, AboveWashbinPosition, WasteContainerCapacity, WasteContainerRemainingVolume, WasteCyclesAfterSensor, WashContainerCapacity, WashContainerRemainingVolume, WashCyclesAfterSensor, OffsetVIS, OffsetUV, GuiCode, SimulatorAdapter, FlushVolume, ZSensorOffset, RemoteDataClientExportProtocol, SpeedX, RampX, SpeedZ, RampZ, SpeedPipettingAspirate, RampPipettingAspirate, SpeedPipettingDispense, RampPipettingDispense, SpeedPipettingLow, RampPipettingLow, SpeedPipettingVerySlow, RampPipettingVerySlow, SpeedWashAspirate, RampWashAspirate, SpeedWashDispense, RampWashDispense, SpeedReturnPump, RampReturnPump, WarmupDelayInSeconds, DBRevision, UsageFilter, UptimeCleaningRacks, ZSensorEmptyPos, Hardware, SpeedRea, RampRea, SpeedHatch, RampHatch, HatchTriggerPos, SensorOffsetETH, SensorOffsetChromacol, KitVersion) VALUES
 ('000000', 289440000000000, 315360000000000, 0, 0, 0, 0, 725.6692914, 725.6692914, 900, 10, 0, 9, 10, 1000000, 1000000, 20, 1000000, 1000000, 20, 0, 0, 1, 0, 500, 0, 0, 1000, 6000, 1000, 6000, 800, 2000, 800, 2000, 283, 2000, 100, 1000, 283, 2000, 283, 2000, 80, 1000, 600, 2, 0, 0, 1049000, 1, 300, 6000, 300, 6000, 1150000, 0, 0, 1);

-- Positions in motor microsteps. IDs 0-6 and 26-41 are the ones the service GUI's 'Set defaults' addresses.
-- Bottles 1-8 (BottlePosition) and vials 1-16 (VialPosition) are numbered as the serial vial detector counts them.
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (0, 'Reagent 1', 1469440, 126720, 1125000, NULL, NULL, 1, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (1, 'ReagentAnalysis', 1034944, 205000, 1125000, NULL, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (2, 'ReagentMix', 1034944, 205000, 1000000, NULL, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (3, 'ReagentLoad', 1034944, 205000, 1140000, NULL, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (4, 'Calibrator 1', 1177600, 126720, 1125000, NULL, NULL, 6, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (5, 'VialLoad', 1034944, 205000, 920000, NULL, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (6, 'VialAnalysis', 1034944, 205000, 1030000, NULL, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (7, 'VialLock', 1034944, NULL, NULL, 959476, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (8, 'Normal', 1034944, 205000, NULL, NULL, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (9, 'Washbin', 1016320, 126720, NULL, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (10, 'AboveWashbin', 1016320, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (11, 'Reagent 2', 1411072, 126720, 1125000, NULL, NULL, 2, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (12, 'Reagent 3', 1352704, 126720, 1125000, NULL, NULL, 3, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (13, 'Reagent 4', 1294336, 126720, 1125000, NULL, NULL, 4, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (14, 'Reagent 5', 1235968, 126720, 1125000, NULL, NULL, 5, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (15, 'Reagent 1Pierce', 1469440, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (16, 'Reagent 2Pierce', 1411072, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (17, 'Reagent 3Pierce', 1352704, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (18, 'Reagent 4Pierce', 1294336, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (19, 'Reagent 5Pierce', 1235968, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (20, 'Calibrator 1Pierce', 1177600, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (21, 'XZOffsetAdjustmentPosition', 1016320, 126720, NULL, NULL, 0, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (22, 'ExtraBottlePosition1', 1109760, 126720, 1125000, NULL, NULL, 7, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (23, 'ExtraBottlePosition2', 1053440, 126720, 1125000, NULL, NULL, 8, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (24, 'ExtraBottlePosition1Pierce', 1109760, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (25, 'ExtraBottlePosition2Pierce', 1053440, 126720, 1125000, NULL, 3000, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (26, 'Vial 1 FORSCUS', 1475840, 33480, NULL, NULL, 1000, NULL, 1);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (27, 'Vial 2 FORSCUS', 1447680, 33480, NULL, NULL, 1000, NULL, 2);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (28, 'Vial 3 FORSCUS', 1419520, 33480, NULL, NULL, 1000, NULL, 3);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (29, 'Vial 4 FORSCUS', 1391360, 33480, NULL, NULL, 1000, NULL, 4);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (30, 'Vial 5 FORSCUS', 1363200, 33480, NULL, NULL, 1000, NULL, 5);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (31, 'Vial 6 FORSCUS', 1335040, 33480, NULL, NULL, 1000, NULL, 6);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (32, 'Vial 7 FORSCUS', 1306880, 33480, NULL, NULL, 1000, NULL, 7);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (33, 'Vial 8 FORSCUS', 1278720, 33480, NULL, NULL, 1000, NULL, 8);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (34, 'Vial 9 FORSCUS', 1250560, 33480, NULL, NULL, 1000, NULL, 9);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (35, 'Vial 10 FORSCUS', 1222400, 33480, NULL, NULL, 1000, NULL, 10);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (36, 'Vial 11 FORSCUS', 1194240, 33480, NULL, NULL, 1000, NULL, 11);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (37, 'Vial 12 FORSCUS', 1166080, 33480, NULL, NULL, 1000, NULL, 12);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (38, 'Vial 13 FORSCUS', 1137920, 33480, NULL, NULL, 1000, NULL, 13);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (39, 'Vial 14 FORSCUS', 1109760, 33480, NULL, NULL, 1000, NULL, 14);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (40, 'Vial 15 FORSCUS', 1081600, 33480, NULL, NULL, 1000, NULL, 15);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (41, 'Vial 16 FORSCUS', 1053440, 33480, NULL, NULL, 1000, NULL, 16);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (42, 'CannulaChange', 1250560, 126720, NULL, NULL, 0, NULL, NULL);
INSERT INTO XYZPosition (ID, Name, XPos, ZPos, ReaPos, HatchPos, StepsAfterSensor, BottlePosition, VialPosition) VALUES (43, 'ShutdownLock', 1016320, 126720, 920000, 959476, 2000, NULL, NULL);

-- Units: a molar and a mass unit convert through the analyte's molar weight (g/mol): mM to mg/dL is 0.1/1 * weight.
INSERT INTO Unit (UnitName, IsMolar, Slope) VALUES ('mM', 1, 1);
INSERT INTO Unit (UnitName, IsMolar, Slope) VALUES ('uM', 1, 1000);
INSERT INTO Unit (UnitName, IsMolar, Slope) VALUES ('mg/dL', 0, 0.1);
-- Analytes; UsageFilter 0 leaves the analyte out under CLIA (Machine.UsageFilter 1).
INSERT INTO Analyte (AnalyteName, StorageUnit, PresentationUnit, MolarWeight, UsageFilter, AnalysisInjections) VALUES ('Glucose', 'mM', 'mM', 180.16, 1, 1);
INSERT INTO Analyte (AnalyteName, StorageUnit, PresentationUnit, MolarWeight, UsageFilter, AnalysisInjections) VALUES ('Lactate', 'mM', 'mM', 90.08, 1, 1);
INSERT INTO Analyte (AnalyteName, StorageUnit, PresentationUnit, MolarWeight, UsageFilter, AnalysisInjections) VALUES ('Pyruvate', 'uM', 'uM', 88.06, 1, 1);
INSERT INTO Analyte (AnalyteName, StorageUnit, PresentationUnit, MolarWeight, UsageFilter, AnalysisInjections) VALUES ('Glycerol', 'uM', 'uM', 92.09, 1, 1);
INSERT INTO Analyte (AnalyteName, StorageUnit, PresentationUnit, MolarWeight, UsageFilter, AnalysisInjections) VALUES ('Glutamate', 'uM', 'uM', 147.13, 1, 1);
INSERT INTO Analyte (AnalyteName, StorageUnit, PresentationUnit, MolarWeight, UsageFilter, AnalysisInjections) VALUES ('Urea', 'mM', 'mM', 60.06, 0, 1);
INSERT INTO LinearityInterval (LinearityInterval) VALUES ('Normal');
INSERT INTO LinearityInterval (LinearityInterval) VALUES ('PreClinical');

-- Reagents: 29 readings 1 s apart after 96 intervals (the glucose delay for syringe speed 800), calibration every 6 h, at most 12 h.
INSERT INTO ReagentType (ReagentTypeName, Analyte, IntervalInMilliseconds, DelayTimeInIntervals, NoOfMeasurements, WavelengthVIS, CalibrationInterval, MaxAllowedCalibrationInterval, UseBlank, UseExtremeMax, CurrentLinearityInterval) VALUES ('GlucoseReagent', 'Glucose', 1000, 96, 29, 1, 216000000000, 432000000000, 1, 0, 'Normal');
INSERT INTO ReagentType (ReagentTypeName, Analyte, IntervalInMilliseconds, DelayTimeInIntervals, NoOfMeasurements, WavelengthVIS, CalibrationInterval, MaxAllowedCalibrationInterval, UseBlank, UseExtremeMax, CurrentLinearityInterval) VALUES ('LactateReagent', 'Lactate', 1000, 96, 29, 1, 216000000000, 432000000000, 1, 0, 'Normal');
INSERT INTO ReagentType (ReagentTypeName, Analyte, IntervalInMilliseconds, DelayTimeInIntervals, NoOfMeasurements, WavelengthVIS, CalibrationInterval, MaxAllowedCalibrationInterval, UseBlank, UseExtremeMax, CurrentLinearityInterval) VALUES ('PyruvateReagent', 'Pyruvate', 1000, 96, 29, 1, 216000000000, 432000000000, 1, 0, 'Normal');
INSERT INTO ReagentType (ReagentTypeName, Analyte, IntervalInMilliseconds, DelayTimeInIntervals, NoOfMeasurements, WavelengthVIS, CalibrationInterval, MaxAllowedCalibrationInterval, UseBlank, UseExtremeMax, CurrentLinearityInterval) VALUES ('GlycerolReagent', 'Glycerol', 1000, 96, 29, 1, 216000000000, 432000000000, 1, 0, 'Normal');
INSERT INTO ReagentType (ReagentTypeName, Analyte, IntervalInMilliseconds, DelayTimeInIntervals, NoOfMeasurements, WavelengthVIS, CalibrationInterval, MaxAllowedCalibrationInterval, UseBlank, UseExtremeMax, CurrentLinearityInterval) VALUES ('GlutamateReagent', 'Glutamate', 1000, 96, 29, 1, 216000000000, 432000000000, 1, 0, 'Normal');
INSERT INTO ReagentType (ReagentTypeName, Analyte, IntervalInMilliseconds, DelayTimeInIntervals, NoOfMeasurements, WavelengthVIS, CalibrationInterval, MaxAllowedCalibrationInterval, UseBlank, UseExtremeMax, CurrentLinearityInterval) VALUES ('UreaReagent', 'Urea', 1000, 96, 29, 0, 216000000000, 432000000000, 1, 0, 'Normal');
-- Limits in the analyte's storage unit; absorbances in mAbs; sample volume in 1/10 ul; life 5 days; time zero (the
-- reagent's draw) 97 s before the first reading kept.
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('Normal', 'GlucoseReagent', 4320000000000, 25, 0.1, 2, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('PreClinical', 'GlucoseReagent', 4320000000000, 5, 0.02, 5, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('Normal', 'LactateReagent', 4320000000000, 12, 0.1, 5, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('PreClinical', 'LactateReagent', 4320000000000, 2.5, 0.02, 10, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('Normal', 'PyruvateReagent', 4320000000000, 1500, 10, 5, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('PreClinical', 'PyruvateReagent', 4320000000000, 300, 2, 10, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('Normal', 'GlycerolReagent', 4320000000000, 1500, 10, 5, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('PreClinical', 'GlycerolReagent', 4320000000000, 300, 2, 10, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('Normal', 'GlutamateReagent', 4320000000000, 150, 1, 5, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('PreClinical', 'GlutamateReagent', 4320000000000, 30, 0.5, 10, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('Normal', 'UreaReagent', 4320000000000, 25, 0.5, 5, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax, InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit) VALUES ('PreClinical', 'UreaReagent', 4320000000000, 5, 0.1, 10, 600, 50, 97, 5, 0.5, -0.5, 0, 5);
-- Reagent bottles of 3 ml, 10 ul reagent per injection.
INSERT INTO ReagentCompositeType (ReagentCompositeTypeName, ReagentType, Capacity, StepsAfterSensor) VALUES ('GlucoseReagentComposite', 'GlucoseReagent', 30000, 2000);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('Normal', 'GlucoseReagentComposite', 100);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('PreClinical', 'GlucoseReagentComposite', 100);
INSERT INTO ReagentCompositeType (ReagentCompositeTypeName, ReagentType, Capacity, StepsAfterSensor) VALUES ('LactateReagentComposite', 'LactateReagent', 30000, 2000);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('Normal', 'LactateReagentComposite', 100);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('PreClinical', 'LactateReagentComposite', 100);
INSERT INTO ReagentCompositeType (ReagentCompositeTypeName, ReagentType, Capacity, StepsAfterSensor) VALUES ('PyruvateReagentComposite', 'PyruvateReagent', 30000, 2000);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('Normal', 'PyruvateReagentComposite', 100);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('PreClinical', 'PyruvateReagentComposite', 100);
INSERT INTO ReagentCompositeType (ReagentCompositeTypeName, ReagentType, Capacity, StepsAfterSensor) VALUES ('GlycerolReagentComposite', 'GlycerolReagent', 30000, 2000);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('Normal', 'GlycerolReagentComposite', 100);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('PreClinical', 'GlycerolReagentComposite', 100);
INSERT INTO ReagentCompositeType (ReagentCompositeTypeName, ReagentType, Capacity, StepsAfterSensor) VALUES ('GlutamateReagentComposite', 'GlutamateReagent', 30000, 2000);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('Normal', 'GlutamateReagentComposite', 100);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('PreClinical', 'GlutamateReagentComposite', 100);
INSERT INTO ReagentCompositeType (ReagentCompositeTypeName, ReagentType, Capacity, StepsAfterSensor) VALUES ('UreaReagentComposite', 'UreaReagent', 30000, 2000);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('Normal', 'UreaReagentComposite', 100);
INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES ('PreClinical', 'UreaReagentComposite', 100);

-- Calibrator and the three auto-control levels, 3 ml, 5 days.
INSERT INTO CalibratorType (CalibratorTypeName, Life, Capacity, NoOfCalibratorInjections, IsAutoControl, StepsAfterSensor) VALUES ('Calibrator1', 4320000000000, 30000, 2, 0, 2000);
INSERT INTO CalibratorType (CalibratorTypeName, Life, Capacity, NoOfCalibratorInjections, IsAutoControl, StepsAfterSensor) VALUES ('AutoControlLow', 4320000000000, 30000, 1, 1, 2000);
INSERT INTO CalibratorType (CalibratorTypeName, Life, Capacity, NoOfCalibratorInjections, IsAutoControl, StepsAfterSensor) VALUES ('AutoControlMedium', 4320000000000, 30000, 1, 1, 2000);
INSERT INTO CalibratorType (CalibratorTypeName, Life, Capacity, NoOfCalibratorInjections, IsAutoControl, StepsAfterSensor) VALUES ('AutoControlHigh', 4320000000000, 30000, 1, 1, 2000);
-- Concentrations in the analyte's storage unit.
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('Calibrator1', 'Glucose', 10);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('Calibrator1', 'Lactate', 5);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('Calibrator1', 'Pyruvate', 250);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('Calibrator1', 'Glycerol', 250);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('Calibrator1', 'Glutamate', 50);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('Calibrator1', 'Urea', 10);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlLow', 'Glucose', 2);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlLow', 'Lactate', 1);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlLow', 'Pyruvate', 50);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlLow', 'Glycerol', 50);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlLow', 'Glutamate', 10);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlLow', 'Urea', 2);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlMedium', 'Glucose', 5);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlMedium', 'Lactate', 2.5);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlMedium', 'Pyruvate', 150);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlMedium', 'Glycerol', 150);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlMedium', 'Glutamate', 30);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlMedium', 'Urea', 5);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlHigh', 'Glucose', 12);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlHigh', 'Lactate', 6);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlHigh', 'Pyruvate', 400);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlHigh', 'Glycerol', 400);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlHigh', 'Glutamate', 80);
INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES ('AutoControlHigh', 'Urea', 12);
-- Calibrator: accepted response per unit of concentration, 0.4-2.4 mAbs/s at the calibrator's concentration as the
-- pyruvate limits that CoreLoader sets (six times that for PreClinical samples).
-- Auto-controls: accepted concentration, nominal level +/- 20 %.
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'GlucoseReagent', 'Normal', 0.24, 0.04);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'GlucoseReagent', 'PreClinical', 1.44, 0.24);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'LactateReagent', 'Normal', 0.48, 0.08);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'LactateReagent', 'PreClinical', 2.88, 0.48);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'PyruvateReagent', 'Normal', 0.0096, 0.0016);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'PyruvateReagent', 'PreClinical', 0.0576, 0.0096);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'GlycerolReagent', 'Normal', 0.0096, 0.0016);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'GlycerolReagent', 'PreClinical', 0.0576, 0.0096);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'GlutamateReagent', 'Normal', 0.048, 0.008);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'GlutamateReagent', 'PreClinical', 0.288, 0.048);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'UreaReagent', 'Normal', 0.24, 0.04);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('Calibrator1', 'UreaReagent', 'PreClinical', 1.44, 0.24);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'GlucoseReagent', 'Normal', 2.4, 1.6);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'GlucoseReagent', 'PreClinical', 2.4, 1.6);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'LactateReagent', 'Normal', 1.2, 0.8);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'LactateReagent', 'PreClinical', 1.2, 0.8);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'PyruvateReagent', 'Normal', 60.0, 40.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'PyruvateReagent', 'PreClinical', 60.0, 40.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'GlycerolReagent', 'Normal', 60.0, 40.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'GlycerolReagent', 'PreClinical', 60.0, 40.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'GlutamateReagent', 'Normal', 12.0, 8.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'GlutamateReagent', 'PreClinical', 12.0, 8.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'UreaReagent', 'Normal', 2.4, 1.6);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlLow', 'UreaReagent', 'PreClinical', 2.4, 1.6);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'GlucoseReagent', 'Normal', 6.0, 4.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'GlucoseReagent', 'PreClinical', 6.0, 4.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'LactateReagent', 'Normal', 3.0, 2.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'LactateReagent', 'PreClinical', 3.0, 2.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'PyruvateReagent', 'Normal', 180.0, 120.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'PyruvateReagent', 'PreClinical', 180.0, 120.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'GlycerolReagent', 'Normal', 180.0, 120.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'GlycerolReagent', 'PreClinical', 180.0, 120.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'GlutamateReagent', 'Normal', 36.0, 24.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'GlutamateReagent', 'PreClinical', 36.0, 24.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'UreaReagent', 'Normal', 6.0, 4.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlMedium', 'UreaReagent', 'PreClinical', 6.0, 4.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'GlucoseReagent', 'Normal', 14.4, 9.6);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'GlucoseReagent', 'PreClinical', 14.4, 9.6);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'LactateReagent', 'Normal', 7.2, 4.8);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'LactateReagent', 'PreClinical', 7.2, 4.8);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'PyruvateReagent', 'Normal', 480.0, 320.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'PyruvateReagent', 'PreClinical', 480.0, 320.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'GlycerolReagent', 'Normal', 480.0, 320.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'GlycerolReagent', 'PreClinical', 480.0, 320.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'GlutamateReagent', 'Normal', 96.0, 64.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'GlutamateReagent', 'PreClinical', 96.0, 64.0);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'UreaReagent', 'Normal', 14.4, 9.6);
INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES ('AutoControlHigh', 'UreaReagent', 'PreClinical', 14.4, 9.6);

-- Racks: 1 holds the eight custom bottle positions (reagents 1-5, calibrator, two auto-controls), 2 the sixteen vials.
-- Rack type 1 is also the reagent cassette whose code the user types: the five reagents in 1-5 (glucose calibrated first) and the calibrator in 6.
INSERT INTO RackType (Code, MILEDEXReference, Reusable, ProductionRack) VALUES (1, NULL, 1, 0);
INSERT INTO RackType (Code, MILEDEXReference, Reusable, ProductionRack) VALUES (2, NULL, 1, 0);
-- Rack type 0 is the production rack (Step 4's production code): the test solutions in the cassette's slots 1-6.
INSERT INTO RackType (Code, MILEDEXReference, Reusable, ProductionRack) VALUES (0, NULL, 1, 1);
INSERT INTO ServiceCompositeType (Name, RackType, XYZPosition, CompositeType, TypeExtra1, TypeExtra2, Capacity) VALUES ('Amidoblack', 0, 0, 'Amidoblack', NULL, NULL, NULL);
INSERT INTO ServiceCompositeType (Name, RackType, XYZPosition, CompositeType, TypeExtra1, TypeExtra2, Capacity) VALUES ('NO2', 0, 11, 'NO2', NULL, NULL, NULL);
INSERT INTO ServiceCompositeType (Name, RackType, XYZPosition, CompositeType, TypeExtra1, TypeExtra2, Capacity) VALUES ('H2O', 0, 12, 'H2O', NULL, NULL, NULL);
INSERT INTO ServiceCompositeType (Name, RackType, XYZPosition, CompositeType, TypeExtra1, TypeExtra2, Capacity) VALUES ('H2O_limited', 0, 13, 'H2O_limited', NULL, NULL, NULL);
INSERT INTO ServiceCompositeType (Name, RackType, XYZPosition, CompositeType, TypeExtra1, TypeExtra2, Capacity) VALUES ('GlucoseReag', 0, 14, 'GlucoseReag', 'GlucoseReagent', 'GlucoseReagentComposite', NULL);
INSERT INTO ServiceCompositeType (Name, RackType, XYZPosition, CompositeType, TypeExtra1, TypeExtra2, Capacity) VALUES ('Calibrator', 0, 4, 'Calibrator', 'Calibrator1', NULL, NULL);
INSERT INTO RackTypeReagentCompositeTypeLnk (RackType, ReagentCompositeType, XYZPosition, PierceXYZPosition, Priority) VALUES (1, 'GlucoseReagentComposite', 0, 15, 5);
INSERT INTO RackTypeReagentCompositeTypeLnk (RackType, ReagentCompositeType, XYZPosition, PierceXYZPosition, Priority) VALUES (1, 'LactateReagentComposite', 11, 16, 4);
INSERT INTO RackTypeReagentCompositeTypeLnk (RackType, ReagentCompositeType, XYZPosition, PierceXYZPosition, Priority) VALUES (1, 'PyruvateReagentComposite', 12, 17, 3);
INSERT INTO RackTypeReagentCompositeTypeLnk (RackType, ReagentCompositeType, XYZPosition, PierceXYZPosition, Priority) VALUES (1, 'GlycerolReagentComposite', 13, 18, 2);
INSERT INTO RackTypeReagentCompositeTypeLnk (RackType, ReagentCompositeType, XYZPosition, PierceXYZPosition, Priority) VALUES (1, 'GlutamateReagentComposite', 14, 19, 1);
INSERT INTO RackTypeCalibratorTypeLnk (RackType, CalibratorType, XYZPosition, PierceXYZPosition, Priority) VALUES (1, 'Calibrator1', 4, 20, 6);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (1, 1, 0, 1, 0, 15, 1, 0);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (2, 1, 0, 1, 11, 16, 2, 0);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (3, 1, 0, 1, 12, 17, 3, 0);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (4, 1, 0, 1, 13, 18, 4, 0);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (5, 1, 0, 1, 14, 19, 5, 0);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (6, 1, 0, 1, 4, 20, 6, 0);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (7, 1, 0, 0, 22, 24, 7, 0);
INSERT INTO BottlePosition (PositionNo, RackType, RemainingVolume, BlockedByReagentSet, XYZPosition, PierceXYZPosition, Priority, HasBeenPierced) VALUES (8, 1, 0, 0, 23, 25, 8, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (1, 2, 26, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (2, 2, 27, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (3, 2, 28, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (4, 2, 29, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (5, 2, 30, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (6, 2, 31, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (7, 2, 32, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (8, 2, 33, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (9, 2, 34, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (10, 2, 35, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (11, 2, 36, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (12, 2, 37, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (13, 2, 38, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (14, 2, 39, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (15, 2, 40, 0);
INSERT INTO VialLocation (ID, RackType, XYZPosition, IsControl) VALUES (16, 2, 41, 0);
-- Holders: 0 the wash bin, 1 the machine shell (reagent motor) taking the removable reagent cassette, none in yet, 2 the MD shell (hatch motor),
-- 3 the bottle positions that stay on the reagent motor beside a cassette (1-6 blocked while one is in, so 7-8 keep the auto-controls).
INSERT INTO RackHolder (Code, Machine, MotorCode, RackCanBeRemoved, Speed, LoadPos, BackPos, NormalPos) VALUES (0, '000000', 0, 0, 300, 8, 8, 8);
INSERT INTO RackHolder (Code, Machine, MotorCode, RackCanBeRemoved, Speed, LoadPos, BackPos, NormalPos) VALUES (1, '000000', 1, 1, 300, 3, 2, 1);
INSERT INTO RackHolder (Code, Machine, MotorCode, RackTypeCode, RackCanBeRemoved, Speed, LoadPos, BackPos, NormalPos) VALUES (2, '000000', 2, 2, 0, 300, 5, 7, 6);
INSERT INTO RackHolder (Code, Machine, MotorCode, RackTypeCode, RackCanBeRemoved, Speed, LoadPos, BackPos, NormalPos) VALUES (3, '000000', 1, 1, 0, 300, 3, 2, 1);

-- Production tests.
INSERT INTO MajorTest (Name, Description) VALUES ('StrayLight', 'StrayLight');
INSERT INTO MajorTest (Name, Description) VALUES ('Repeatability', 'Repeatability');
INSERT INTO MajorTest (Name, Description) VALUES ('CarryOver', 'CarryOver');
INSERT INTO MajorTest (Name, Description) VALUES ('Glucose', 'Glucose');
INSERT INTO MajorTest (Name, Description) VALUES ('Cell', 'Cell');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('Water', 'StrayLight', 'Water');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('Amidoblack', 'StrayLight', 'Amidoblack');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('NO2', 'StrayLight', 'NO2');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('0.5ul from vial', 'Repeatability', '0.5ul from vial');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('0.2ul from vial', 'Repeatability', '0.2ul from vial');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('0.5 ul NO2 + H2O', 'CarryOver', '0.5 ul NO2 + H2O');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('H2O + H2O', 'CarryOver', 'H2O + H2O');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('5 ul NO2 + H2O', 'CarryOver', '5 ul NO2 + H2O');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('Calibration', 'Glucose', 'Calibration');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('Glucose sample', 'Glucose', 'Glucose sample');
INSERT INTO MinorTest (Name, MajorTest, Description) VALUES ('Cell test', 'Cell', 'Cell test');
