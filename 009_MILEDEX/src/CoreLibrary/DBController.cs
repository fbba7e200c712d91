/*
 * Loads and stores the analyser's persistent data in a SQL Server Compact database. Every call
 * goes through an IDatabaseAdminCe handler, which AttachDBHandler must supply before any other
 * method runs. Most readers open the connection, walk an IDataReader and build domain objects,
 * then close the connection in a finally block; the rest forward one call to the handler. The
 * objects built include positions, units, analytes, reagent and calibrator types, racks,
 * calibrations, patients, admissions and measurements. The Refresh methods clear and refill shared
 * static lists that later lookups resolve codes against. So units must be loaded before analytes,
 * analytes before reagent and calibrator types, and all of these before LoadMachineSetup builds
 * the rack holders. DoGetRack keeps the last reagent set it returned so that repeated lookups of
 * the same set skip the database.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlServerCe;
using System.Text;
using MILEDEX.DeviceProxies;
using MILEDEX.ViewLibrary;
using DataClasses = MILEDEX.ViewLibrary.DataClasses;
using Delegates = MILEDEX.ViewLibrary.Delegates;
using MILEDEX.CannulaStop;
using MILEDEX.Database;
using MILEDEX.SeriesBase;
using MILEDEX.Common;
using MILEDEX.Data;
using MILEDEX.Scheduling;
using System.Windows.Forms;

namespace MILEDEX.CoreLibrary
{


    /// <summary>
    /// Single shared access point for database work, obtained through GetUniqueInstance. Its
    /// private constructor keeps other code from creating a second instance. Its only mutable state
    /// is the attached handler and the cached reagent set; everything else lives in the database or
    /// in the static type lists it fills.
    /// </summary>
    internal class DBController
    {
        /// <summary>
        /// Selects which Machine table counter UpdateUptimeData writes. Each member maps to one
        /// column name in that method's switch, and a value outside the four leaves the table
        /// untouched.
        /// </summary>
        internal enum UpTimeDataType { uptimeAnalysisCycles, uptimeRinseCycles, totalStartups, uptimeCleaningRacks }

        internal const int SAMPLE_INTERVAL_WATER_VALUE = 1000;
        /// <summary>
        /// Divisor that turns the TimeInMs column of the injection point tables into seconds; for
        /// example 2500 ms becomes 2.5 s, which is both added to the injection time and used as t
        /// in the cubic residual.
        /// </summary>
        private const int MS_PER_SECOND = 1000;

        /// <summary>
        /// Private, so the only way to obtain an instance is the lazy factory below.
        /// </summary>
        private DBController()
        { }

        /// <summary>
        /// Created on the first GetUniqueInstance call and returned on every later one.
        /// </summary>
        static DBController uniqueInstance;

        /// <summary>
        /// Set only by AttachDBHandler and dereferenced by nearly every method, so calling anything
        /// else before attaching throws NullReferenceException.
        /// </summary>
        private IDatabaseAdminCe theIscusDBAdmin;

        // Store the latest ReagentSet if found in DB (used locally in DBController)
        private ReagentSet lastReturnedReagentSet;

        private CalibrationManager theCalibrationManager = CalibrationManager.GetUniqueInstance();
        /// <summary>
        /// Its DispatchRackInjectedInformation method is wired as each rack holder's event handler
        /// in LoadMachineSetup and is also called directly once a rack has been attached.
        /// </summary>
        private RackManager theRackManager = RackManager.GetUniqueInstance();

        /// <summary>
        /// Creates the instance on first use and hands back the same object afterwards; the
        /// constructor does no database work, so the handler still has to be attached separately.
        /// </summary>
        internal static DBController GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new DBController();
            }
            return uniqueInstance;
        }

        // A custom reagent found in a bottle position (used locally in DBController)
        private class InternalCustomReagentObject
        {
            /// <summary>
            /// The composite found in a custom bottle, the rack reagent that contains it, and the
            /// bottle's start usage time; LoadMachineSetup uses the start time and reagent life to
            /// select which stored calibrations to load.
            /// </summary>
            internal CannulaStop.ReagentComposite theReagentComposite;
            internal Reagent theReagent;
            internal DateTime startUsage;
            /// <summary>
            /// Plain field copy; none of the three arguments is checked for null, and Equals later
            /// dereferences the composite's type.
            /// </summary>
            internal InternalCustomReagentObject(ReagentComposite aReagentComposite, Reagent aReagent, DateTime aStartUsage)
            {
                theReagentComposite = aReagentComposite;
                theReagent = aReagent;
                startUsage = aStartUsage;
            }

            // Two objects are considered equal if they have the same reagent composite type
            public override bool Equals(Object obj)
            {
                // Any other type, including null, is unequal, because the is-test fails for null.
                if (!(obj is InternalCustomReagentObject))
                {
                    return false;
                }
                InternalCustomReagentObject tmp = obj as InternalCustomReagentObject;
                // Equality depends only on the composite type code, so two bottles holding the
                // same composite type compare equal even with different reagents or start times.
                // LoadMachineSetup relies on this to count how many bottles share a type.
                if (!tmp.theReagentComposite.theReagentCompositeType.Code.Equals(theReagentComposite.theReagentCompositeType.Code))
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Replaces any handler attached earlier; later calls always use the most recent one.
        /// </summary>
        internal void AttachDBHandler(IDatabaseAdminCe theDatabaseHandler)
        {
            theIscusDBAdmin = theDatabaseHandler;
        }

        /// <summary>
        /// Thin wrapper; most readers in this class open and close the connection themselves, and
        /// these pairs nest (LoadMachineSetup holds one open while DoGetRack and UpdateXYZPosition
        /// open and close their own).
        /// </summary>
        internal void OpenDatabase()
        {
            theIscusDBAdmin.OpenConnection();
        }

        /// <summary>
        /// Counterpart of OpenDatabase; callers pair the two themselves.
        /// </summary>
        internal void CloseDatabase()
        {
            theIscusDBAdmin.CloseConnection();
        }

        /// <summary>
        /// Writes the current time into ShutdownTimestamp before the full close, so
        /// GetShutdownTimestamp can read it on the next start. The integer returned is passed
        /// straight through from the handler's TotalCloseConnection.
        /// </summary>
        internal int ForceCloseDatabase()
        {
            theIscusDBAdmin.UpdateTable("Machine", "ShutdownTimestamp", SqlDbType.DateTime, 0, DateTime.Now);
            return theIscusDBAdmin.TotalCloseConnection(true);
        }

        /// <summary>
        /// Gives the time stamped by ForceCloseDatabase, or DateTime.MinValue when none is stored
        /// or when the stored time lies after the current clock.
        /// </summary>
        internal DateTime GetShutdownTimestamp()
        {
            object sdts = theIscusDBAdmin.GetSingle("Machine", "ShutdownTimestamp");
            if (sdts == DBNull.Value)
            {
                return DateTime.MinValue;
            }
            // The unboxing cast requires the column to hold a DateTime; any other non-null type
            // throws InvalidCastException.
            DateTime sdt = (DateTime)sdts;
            if (sdt > DateTime.Now)
            {
                return DateTime.MinValue; // Time has been set back. Can't interprit; Let use go on without shutdown event.
            }
            return sdt;
        }

        /// <summary>
        /// Forwards to the handler; any locking rules are the handler's.
        /// </summary>
        internal void UnlockDatabase()
        {
            theIscusDBAdmin.UnlockDatabase();
        }

        // Remove all patient related data from the DB file...
        internal void CreateBlankDatabase()
        {
            // Forwards to the handler, which builds the blank file.
            theIscusDBAdmin.CreateBlankDatabase();
        }

        /// <summary>
        /// Writes one Machine column of the row with the given serial number; the SqlDbType
        /// describes theValue to the handler.
        /// </summary>
        internal void UpdateMachine(string serialNo, string columnName, SqlDbType dbType, object theValue)
        {
            theIscusDBAdmin.UpdateMachine(serialNo, columnName, dbType, theValue);
        }

        /// <summary>
        /// Read from the database on each call, not cached here; GetMachineParameter and
        /// SetServicePerformed call it again for their own lookups.
        /// </summary>
        internal string GetMachineSerialNo()
        {
            return theIscusDBAdmin.GetMachineSerialNo();
        }

        internal void SetMachineSerialNo(string newSerialNo)
        {
            theIscusDBAdmin.SetMachineSerialNo(newSerialNo);
        }

        /// <summary>
        /// Reads three Machine columns: ServiceWarningTime and ServiceIntervalTime as tick counts,
        /// and ServiceLastService as a date. If any is null it returns false early, leaving the out
        /// values at MinValue, MinValue and 366 days. Otherwise nextService is the last service
        /// plus the interval, and the result is true once the warning time has passed since the
        /// last service.
        /// </summary>
        internal bool NeedsService(out DateTime nextService, out DateTime lastService, out TimeSpan serviceInterval)
        {
            nextService = DateTime.MinValue;
            lastService = DateTime.MinValue;
            serviceInterval = TimeSpan.FromDays(366);
            theIscusDBAdmin.OpenConnection();
            try
            {
                object sService = theIscusDBAdmin.GetSingle("Machine", "ServiceWarningTime");
                if (sService == DBNull.Value)
                {
                    return false;
                }
                // The column holds TimeSpan ticks as a boxed long; casting to (long) needs exactly
                // that type.
                TimeSpan tService = new TimeSpan((long)sService);

                sService = theIscusDBAdmin.GetSingle("Machine", "ServiceIntervalTime");
                if (sService == DBNull.Value)
                {
                    return false;
                }
                serviceInterval = new TimeSpan((long)sService);

                sService = theIscusDBAdmin.GetSingle("Machine", "ServiceLastService");
                if (sService == DBNull.Value)
                {
                    return false;
                }
                lastService = (DateTime)sService;
                // nextService uses the full interval while the return value below uses the warning
                // time, so the two can differ.
                nextService = lastService.Add(serviceInterval);

                // Example: warning 330 days, interval 365 days, last service 340 days ago: returns
                // true while nextService still lies 25 days ahead.
                return DateTime.Now > lastService.Add(tService);
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        /// <summary>
        /// Stamps ServiceLastService with now on this machine's row, restarting the NeedsService
        /// count.
        /// </summary>
        internal void SetServicePerformed()
        {
            theIscusDBAdmin.UpdateMachine(GetMachineSerialNo(), "ServiceLastService", SqlDbType.DateTime, DateTime.Now);
        }

        /// <summary>
        /// Forwards to the handler.
        /// </summary>
        internal void AddRequestToBackupDB()
        {
            theIscusDBAdmin.AddRequestToBackupDB();
        }

        //-------------------------------------------------------------------------
        // XYZPosition

        public XYZPositionInfo[] GetXYZPositions()
        {
            // Reads every XYZPosition row into XYZPositionInfo objects. The connection is opened
            // here and closed in the finally, even when reading throws.
            theIscusDBAdmin.OpenConnection();
            try
            {
                List<XYZPositionInfo> ml = new List<XYZPositionInfo>();
                using (IDataReader rdr = theIscusDBAdmin.GetTable("XYZPosition"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            // Ordinals are looked up again for every row; the values are the same
                            // each time.
                            int colName = rdr.GetOrdinal("Name");
                            int colZPos = rdr.GetOrdinal("ZPos");
                            int colReaPos = rdr.GetOrdinal("ReaPos");
                            int colHatchPos = rdr.GetOrdinal("HatchPos");
                            int colStepsAfterSensor = rdr.GetOrdinal("StepsAfterSensor");

                            // A null Name becomes an empty string rather than null.
                            string name = "";
                            if (!rdr.IsDBNull(colName))
                                name = rdr.GetString(colName);

                            int zPos = 0;
                            // Each optional column gets a use flag that is false when the column
                            // is null, with the value left at 0. XYZPositionInfo can then tell an
                            // absent coordinate from a real zero, and SetXYZPosition writes DBNull
                            // back for unused ones.
                            bool useZPos = !rdr.IsDBNull(colZPos);
                            if (useZPos)
                                zPos = rdr.GetInt32(colZPos);

                            int reaPos = 0;
                            bool useReaPos = !rdr.IsDBNull(colReaPos);
                            if (useReaPos)
                                reaPos = rdr.GetInt32(colReaPos);

                            int hatchPos = 0;
                            bool useHatchPos = !rdr.IsDBNull(colHatchPos);
                            if (useHatchPos)
                                hatchPos = rdr.GetInt32(colHatchPos);

                            int stepsAfter = 0;
                            bool useStepsAfter = !rdr.IsDBNull(colStepsAfterSensor);
                            if (useStepsAfter)
                                stepsAfter = rdr.GetInt32(colStepsAfterSensor);

                            // ID and XPos are read without a null check, so those columns must be
                            // non-null. The signed integers are cast to uint, so a negative stored
                            // value would become a very large one.
                            XYZPositionInfo current = new XYZPositionInfo(rdr.GetInt32(rdr.GetOrdinal("ID")), name, (uint)rdr.GetInt32(rdr.GetOrdinal("XPos")), useZPos, (uint)zPos, useReaPos, (uint)reaPos, useHatchPos, (uint)hatchPos, useStepsAfter, (uint)stepsAfter);
                            // Rows are kept in reader order; no sorting is applied.
                            ml.Add(current);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
                // Returned inside the outer try, so CloseConnection in the finally still runs
                // after the array is built.
                return ml.ToArray();
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        /// <summary>
        /// Looks up one position by its Name column and returns null when no row matches.
        /// </summary>
        public XYZPositionInfo GetXYZPosition(string name)
        {
            theIscusDBAdmin.OpenConnection();
            try
            {
                // NVarChar(50) matches the size used by the other Name-keyed updates in this
                // class.
                using (IDataReader rdr = theIscusDBAdmin.GetTable("XYZPosition", "Name", SqlDbType.NVarChar, 50, name))
                {
                    try
                    {
                        if (rdr.Read())
                        {
                            int colName = rdr.GetOrdinal("Name");
                            int colZPos = rdr.GetOrdinal("ZPos");
                            int colReaPos = rdr.GetOrdinal("ReaPos");
                            int colHatchPos = rdr.GetOrdinal("HatchPos");
                            int colStepsAfterSensor = rdr.GetOrdinal("StepsAfterSensor");

                            // Pga. DBNull.Value er det nødvendigt at afklare position 
                            // af interesserede kolonner, før fat i værdient...

                            string tmpName = "";
                            if (!rdr.IsDBNull(colName))
                                tmpName = rdr.GetString(colName);
                            // The name read back must match the requested name exactly
                            // (string.Equals is case-sensitive), otherwise ApplicationException is
                            // thrown; a null Name compares as an empty string.
                            if (!tmpName.Equals(name))
                                throw new ApplicationException("Something rutten in the state of Denmark...");

                            int zPos = 0;
                            bool useZPos = !rdr.IsDBNull(colZPos);
                            if (useZPos)
                                zPos = rdr.GetInt32(colZPos);

                            int reaPos = 0;
                            bool useReaPos = !rdr.IsDBNull(colReaPos);
                            if (useReaPos)
                                reaPos = rdr.GetInt32(colReaPos);

                            int hatchPos = 0;
                            bool useHatchPos = !rdr.IsDBNull(colHatchPos);
                            if (useHatchPos)
                                hatchPos = rdr.GetInt32(colHatchPos);

                            int stepsAfter = 0;
                            bool useStepsAfter = !rdr.IsDBNull(colStepsAfterSensor);
                            if (useStepsAfter)
                                stepsAfter = rdr.GetInt32(colStepsAfterSensor);

                            // Same field mapping as GetXYZPositions, built from the first matching
                            // row only.
                            return new XYZPositionInfo(rdr.GetInt32(rdr.GetOrdinal("ID")), tmpName, (uint)rdr.GetInt32(rdr.GetOrdinal("XPos")), useZPos, (uint)zPos, useReaPos, (uint)reaPos, useHatchPos, (uint)hatchPos, useStepsAfter, (uint)stepsAfter);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            // Reached only when Read found no row; both finally blocks have already run.
            return null;
        }

        /// <summary>
        /// Writes all columns of one position back in a single update keyed by PositionID rather
        /// than Name. A renamed position therefore still updates the same row, and each use flag
        /// that is false stores DBNull.
        /// </summary>
        public void SetXYZPosition(XYZPositionInfo value)
        {
            SetColumn[] len = {
                new SetColumn("Name", SqlDbType.NVarChar, 50, value.Name),
                new SetColumn("XPos", SqlDbType.Int, 0, value.XPosition),
                new SetColumn("ZPos", SqlDbType.Int, 0, value.UseZPosition ? (object)value.ZPosition : DBNull.Value),
                new SetColumn("ReaPos", SqlDbType.Int, 0, value.UseReaPosition ? (object)value.ReaPosition : DBNull.Value),
                new SetColumn("HatchPos", SqlDbType.Int, 0, value.UseHatchPosition ? (object)value.HatchPosition : DBNull.Value),
                new SetColumn("StepsAfterSensor", SqlDbType.Int, 0, value.UseStepsAfterSensor ? (object)value.StepsAfterSensor : DBNull.Value)
                                     };

            // The handler receives the SetColumn array plus the key column, its type, size and
            // value.
            theIscusDBAdmin.UpdateTable("XYZPosition", len, "ID", SqlDbType.Int, 0, value.PositionID);   //Using PositionID for faster lookup
        }

        /// <summary>
        /// Updates only XPos in the row whose Name equals posName; zero matching rows simply update
        /// nothing as far as this code is concerned.
        /// </summary>
        public void UpdateXYZPosition_X(string posName, int newXValue)
        {
            theIscusDBAdmin.UpdateTable("XYZPosition", "XPos", "Name", SqlDbType.Int, SqlDbType.NVarChar, 0, 50, newXValue, posName);
        }
        /// <summary>
        /// Same pattern as the X update, writing ReaPos.
        /// </summary>
        public void UpdateXYZPosition_Rea(string posName, int newReaValue)
        {
            theIscusDBAdmin.UpdateTable("XYZPosition", "ReaPos", "Name", SqlDbType.Int, SqlDbType.NVarChar, 0, 50, newReaValue, posName);
        }
        /// <summary>
        /// Same pattern, writing HatchPos.
        /// </summary>
        public void UpdateXYZPosition_Hatch(string posName, int newHatchValue)
        {
            theIscusDBAdmin.UpdateTable("XYZPosition", "HatchPos", "Name", SqlDbType.Int, SqlDbType.NVarChar, 0, 50, newHatchValue, posName);
        }

        //-------------------------------------------------------------------------
        // Machine table

        public string GetMachineParameter(string columnName)
        {
            // Resolves the serial number first, because the handler selects the Machine row by
            // serial number before reading the named column.
            string sergialNo = theIscusDBAdmin.GetMachineSerialNo();
            return theIscusDBAdmin.GetMachineParameter(sergialNo, columnName);
        }

        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------
        // Transmit database...
        public void TransmitDatabase(string machineIdentifier, Delegates.OnTableXmlDataDelegate xmlCallback, Delegates.OnDbTransmitProgressDelegate progressCallback)
        {
            // Wraps the caller's view-library delegates in the database layer's delegate types so
            // the handler can call back with table XML and progress.
            theIscusDBAdmin.TransmitDatabase(machineIdentifier, new OnTableXmlDataDelegateDB(xmlCallback), new OnDbTransmitProgressDelegateDB(progressCallback));
        }

        public void StopTransmitDatabase()
        {
            // Asks the handler to stop a transfer started by TransmitDatabase.
            theIscusDBAdmin.StopTransmitDatabase();
        }

        //-------------------------------------------------------------------------
        // #Calibrations + #MDMeasurements + #ControlSamples
        // I.e. all sample points used to compensate chepsens factors
        internal DataClasses.WaterValueData[] GetWaterValues(bool includeCalibrations, bool includeMdMeasurements, bool includeControl)
        {
            // Merges (time, water value, offset) samples from up to three tables, chosen by the
            // three flags. The result is sorted once over all sources, using the order defined by
            // WaterValueData. With every flag false it returns an empty array.
            List<DataClasses.WaterValueData> l = new List<DataClasses.WaterValueData>();
            try
            {
                // OpenConnection is inside the try, so the finally's CloseConnection runs even if
                // opening fails.
                theIscusDBAdmin.OpenConnection();
                if (includeCalibrations)
                {
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("CalibrationInjection"))
                    {
                        try
                        {
                            // Ordinals are taken before the first Read; GetOrdinal works on the
                            // reader's schema, so an empty table still gets here without error.
                            int colInjTime = rdr.GetOrdinal("InjectionTime");
                            int colWater = rdr.GetOrdinal("WaterValue");
                            int colOffset = rdr.GetOrdinal("Offset");

                            while (rdr.Read())
                            {
                                l.Add(new DataClasses.WaterValueData(rdr.GetDateTime(colInjTime), rdr.GetInt32(colWater), rdr.GetInt32(colOffset)));
                            }
                        }
                        catch (Exception e)
                        {
                            // Only SqlCeException is rethrown. Any other exception ends the
                            // calibration section quietly, keeping the rows added so far, and the
                            // MD and control sections still run.
                            if (e is SqlCeException)
                            {
                                throw e;
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }

                if (includeMdMeasurements)
                {
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("MDMeasurement"))
                    {
                        try
                        {
                            // MDMeasurement uses the same InjectionTime column name as
                            // CalibrationInjection.
                            int colMeasureTime = rdr.GetOrdinal("InjectionTime");
                            int colWater = rdr.GetOrdinal("WaterValue");
                            int colOffset = rdr.GetOrdinal("Offset");

                            while (rdr.Read())
                            {
                                int water = rdr.GetInt32(colWater);
                                // Rows with a water value of 0 are left out of the result.
                                if (water != 0)
                                {
                                    l.Add(new DataClasses.WaterValueData(rdr.GetDateTime(colMeasureTime), water, rdr.GetInt32(colOffset)));
                                }

                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }

                if (includeControl)
                {
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("ControlSample"))
                    {
                        try
                        {
                            int colControlTime = rdr.GetOrdinal("ControlSampleTime");
                            // The control table names its water column WaterLevel, not WaterValue.
                            int colWater = rdr.GetOrdinal("WaterLevel");
                            int colOffset = rdr.GetOrdinal("Offset");

                            while (rdr.Read())
                            {
                                l.Add(new DataClasses.WaterValueData(rdr.GetDateTime(colControlTime), rdr.GetInt32(colWater), rdr.GetInt32(colOffset)));
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            // Sorting after the merge interleaves the three sources; the caller cannot tell which
            // table a sample came from.
            l.Sort();
            return l.ToArray();
        }

        //-------------------------------------------------------------------------
        // Look up blank calibration data for a specific successful calibration
        private bool GetBlankFactors(int calibrationID, out double blankA, out double blankB, out double blankC, out double blankD)
        {
            // Runs inside its caller's open connection and does not open one itself. All four
            // outputs start at 0.0, so a false result leaves zeros behind.
            blankA = 0.0;
            blankB = 0.0;
            blankC = 0.0;
            blankD = 0.0;

            // Selects injections of this calibration that have Blank set, ordered by
            // InjectionTime, and reads coefficients from the first row only.
            using (IDataReader rdr = theIscusDBAdmin.GetTable("CalibrationInjection",
                new string[] { "Calibration", "Blank" },
                new SqlDbType[] { SqlDbType.Int, SqlDbType.Bit },
                new int[] { 0, 0 },
                new object[] { calibrationID, true },
                new string[] { "=", "=" },
                "InjectionTime", false))
            {
                try
                {
                    // Should only be one row...
                    if (rdr.Read())
                    {
                        blankA = rdr.GetDouble(rdr.GetOrdinal("A"));
                        blankB = rdr.GetDouble(rdr.GetOrdinal("B"));
                        blankC = rdr.GetDouble(rdr.GetOrdinal("C"));
                        blankD = rdr.GetDouble(rdr.GetOrdinal("D"));
                    }
                    else
                    {
                        // No blank injection stored for this calibration; callers then give up and
                        // return an empty curve.
                        return false;
                    }
                }
                finally
                {
                    rdr.Close();
                }
            }
            return true; // All ok...
        }

        /// <summary>
        /// Rebuilds the absorbance curve of one stored calibration injection for a reagent type,
        /// either the blank one or the calibrator one. previous counts back through the rows
        /// FetchCalibrations returns. It also computes residuals against the stored cubic. If too
        /// few rows exist or the blank lookup fails, it returns an empty array and residuals stays
        /// null.
        /// </summary>
        internal DataClasses.AbsorptionData[] GetAbsorptionCurve_Calibration(bool blank, ReagentType aReagentType, uint previous, out DataClasses.ResidualData[] residuals)
        {
            residuals = null;
            // n counts down while rows are read, so previous+1 rows are consumed and the last one
            // is used. Example: previous = 2 reads three rows and takes its fields from the third;
            // previous = 0 takes the first.
            int n = (int)previous; // HD 882610
            List<DataClasses.AbsorptionData> l = new List<DataClasses.AbsorptionData>();
            List<DataClasses.ResidualData> resList = new List<DataClasses.ResidualData>();
           
            int calibID = 0;
            int calibrationCompID = 0;
            int waterValue = 0;
            int offset = 0;
            double calBlankA = 0.0, calBlankB = 0.0, calBlankC = 0.0, calBlankD = 0.0;
            double A = 0.0, B = 0.0, C = 0.0, D = 0.0;
            DateTime injectionTime = DateTime.MinValue;

            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.FetchCalibrations(blank, aReagentType.Code))
                    for (; n >= 0; n--)
                    {
                        // Running out of rows before n reaches 0 returns at once, with residuals
                        // still null.
                        if (rdr.Read())
                        {
                            if (n == 0)
                            {
                                calibID = rdr.GetInt32(rdr.GetOrdinal("ID"));
                                calibrationCompID = rdr.GetInt32(rdr.GetOrdinal("Calibration"));
                                waterValue = rdr.GetInt32(rdr.GetOrdinal("WaterValue"));
                                offset = rdr.GetInt32(rdr.GetOrdinal("Offset"));
                                injectionTime = rdr.GetDateTime(rdr.GetOrdinal("InjectionTime"));
                                A = rdr.GetDouble(rdr.GetOrdinal("A"));
                                B = rdr.GetDouble(rdr.GetOrdinal("B"));
                                C = rdr.GetDouble(rdr.GetOrdinal("C"));
                                D = rdr.GetDouble(rdr.GetOrdinal("D"));
                                break;
                            }
                        }
                        else
                        {
                            return new DataClasses.AbsorptionData[0];
                        }
                    }
                // For calibrator injections the blank coefficients of the same calibration are
                // added to its own. Example: A = 0.10 plus blank A = 0.02 gives 0.12, and the
                // residuals below use the summed polynomial.
                if (!blank)
                {
                    if (GetBlankFactors(calibrationCompID, out calBlankA, out calBlankB, out calBlankC, out calBlankD))
                    {
                        A += calBlankA;
                        B += calBlankB;
                        C += calBlankC;
                        D += calBlankD;
                    }
                    else
                    {
                        return new DataClasses.AbsorptionData[0];
                    }
                }

                // Points belong to the injection through the CalibrationInjection column, keyed by
                // the injection ID read above.
                using (IDataReader rdr = theIscusDBAdmin.GetTable("CalibrationInjectionPoint", "CalibrationInjection", SqlDbType.Int, calibID))
                {
                    try
                    {
                        int colTime = rdr.GetOrdinal("TimeInMs");
                        int colValue = rdr.GetOrdinal("SampleValue");

                        while (rdr.Read())
                        {
                            // Each raw sample is corrected with the injection's water value and
                            // offset before use; all three ints are cast to uint.
                            double compensatedSampleValue = WaterValueCompensator.Compensate((uint)waterValue, (uint)offset, (uint)rdr.GetInt32(colValue));
                            double timeInSeconds = ((double)rdr.GetInt32(colTime)) / DBController.MS_PER_SECOND;
                            // Example: an injection time T and TimeInMs 2500 give a point at T +
                            // 2.5 s.
                            DateTime time = injectionTime.AddSeconds(timeInSeconds);
                            l.Add(new DataClasses.AbsorptionData(time, compensatedSampleValue));
                            // Residual equals sample minus (A + B·t + C·t² + D·t³) with t in
                            // seconds. Example: A = 0.1, B = 0.02, C = D = 0, t = 2.5 gives a fit
                            // of 0.15, so a sample of 0.16 leaves 0.01.
                            double residual = compensatedSampleValue - (A + B * timeInSeconds + C * timeInSeconds * timeInSeconds + D * timeInSeconds * timeInSeconds * timeInSeconds);
                            resList.Add(new DataClasses.ResidualData(time, residual));
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            // Both lists are sorted on their own, by each data class's ordering, before conversion
            // to arrays.
            resList.Sort();
            residuals = resList.ToArray();
            l.Sort();
            return l.ToArray();
        }

        /// <summary>
        /// Same procedure as the calibration curve, but for MD measurements of an analyte. A
        /// measurement whose Calibration column is null is shown without blank compensation and
        /// gets an empty residual array.
        /// </summary>
        internal DataClasses.AbsorptionData[] GetAbsorptionCurve_MDSamples(Chemistry.Analyte anAnalyte, uint previous, out DataClasses.ResidualData[] residuals)
        {
            residuals = null;
            // Same countdown as in the calibration variant: previous = 1 reads two rows and uses
            // the second.
            int n = (int)previous; // HD 882610
            List<DataClasses.AbsorptionData> l = new List<DataClasses.AbsorptionData>();
            List<DataClasses.ResidualData> resList = new List<DataClasses.ResidualData>();

            int measurementID = 0;
            int waterValue = 0;
            int offset = 0;
            bool blankComped = false;
            // int.MinValue is never passed to GetBlankFactors, because blankComped guards that
            // call.
            int calibrationCompID = int.MinValue;
            double calBlankA = 0.0, calBlankB = 0.0, calBlankC = 0.0, calBlankD = 0.0;
            double A = 0.0, B = 0.0, C = 0.0, D = 0.0;
            DateTime injectionTime = DateTime.MinValue;

            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.FetchMDSamples(anAnalyte.Code))
                    for (; n >= 0; n--)
                    {
                        if (rdr.Read())
                        {
                            if (n == 0)
                            {
                                measurementID = rdr.GetInt32(rdr.GetOrdinal("ID"));
                                waterValue = rdr.GetInt32(rdr.GetOrdinal("WaterValue"));
                                offset = rdr.GetInt32(rdr.GetOrdinal("Offset"));
                                injectionTime = rdr.GetDateTime(rdr.GetOrdinal("InjectionTime"));
                                A = rdr.GetDouble(rdr.GetOrdinal("A"));
                                B = rdr.GetDouble(rdr.GetOrdinal("B"));
                                C = rdr.GetDouble(rdr.GetOrdinal("C"));
                                D = rdr.GetDouble(rdr.GetOrdinal("D"));
                                if (!rdr.IsDBNull(rdr.GetOrdinal("Calibration")))
                                {
                                    blankComped = true;
                                    calibrationCompID = rdr.GetInt32(rdr.GetOrdinal("Calibration"));
                                }
                                break;
                            }
                        }
                        else
                        {
                            return new DataClasses.AbsorptionData[0];
                        }
                    }
                // Only measurements linked to a calibration get that calibration's blank
                // coefficients added; if the link exists but no blank row is found, the result is
                // empty.
                if (blankComped)
                {
                    if (GetBlankFactors(calibrationCompID, out calBlankA, out calBlankB, out calBlankC, out calBlankD))
                    {
                        A += calBlankA;
                        B += calBlankB;
                        C += calBlankC;
                        D += calBlankD;
                    }
                    else
                    {
                        return new DataClasses.AbsorptionData[0];
                    }
                }

                // Points are keyed by MDMeasurementID.
                using (IDataReader rdr = theIscusDBAdmin.GetTable("MDMeasurementPoint", "MDMeasurementID", SqlDbType.Int, measurementID))
                {
                    try
                    {
                        int colTime = rdr.GetOrdinal("TimeInMs");
                        int colValue = rdr.GetOrdinal("SampleValue");

                        while (rdr.Read())
                        {
                            double compensatedSampleValue = WaterValueCompensator.Compensate((uint)waterValue, (uint)offset, (uint)rdr.GetInt32(colValue));
                            double timeInSeconds = ((double)rdr.GetInt32(colTime)) / DBController.MS_PER_SECOND;
                            DateTime time = injectionTime.AddSeconds(timeInSeconds);                            
                            l.Add(new DataClasses.AbsorptionData(time, compensatedSampleValue));
                            // Without a calibration link the curve points are still returned, but
                            // no residuals are added.
                            if(blankComped)
                            {
                                double residual = compensatedSampleValue - (A + B * timeInSeconds + C * timeInSeconds * timeInSeconds + D * timeInSeconds * timeInSeconds * timeInSeconds);
                                resList.Add(new DataClasses.ResidualData(time, residual));
                            }
                            
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            resList.Sort();
            residuals = resList.ToArray();
            l.Sort();
            return l.ToArray();
        }

        /// <summary>
        /// Curve and residuals for a control sample of an analyte, read from ControlSample ordered
        /// by ControlSampleTime. It follows the same countdown, compensation and residual rules as
        /// the MD variant.
        /// </summary>
        internal DataClasses.AbsorptionData[] GetAbsorptionCurve_Controls(Chemistry.Analyte anAnalyte, uint previous, out DataClasses.ResidualData[] residuals)
        {
            residuals = null;
            int n = (int)previous; // HD 882610
            List<DataClasses.AbsorptionData> l = new List<DataClasses.AbsorptionData>();
            List<DataClasses.ResidualData> resList = new List<DataClasses.ResidualData>();

            int controlID = 0;
            int waterValue = 0;
            int offset = 0;
            DateTime injectionTime = DateTime.MinValue;
            double calBlankA = 0.0, calBlankB = 0.0, calBlankC = 0.0, calBlankD = 0.0;
            double A = 0.0, B = 0.0, C = 0.0, D = 0.0;
            bool blankComped = false;
            int calibrationCompID = int.MinValue;

            using (IDataReader rdr = theIscusDBAdmin.GetTable("ControlSample",
                    "Analyte", SqlDbType.NVarChar, 50, anAnalyte.Code, "=", "ControlSampleTime", false))
            {
                // There is no break after the n == 0 row, but the loop stops anyway because n then
                // drops to -1; the rows read are the same as in the other two variants.
                for (; n >= 0; n--)
                {
                    if (rdr.Read())
                    {
                        if (n == 0)
                        {
                            controlID = rdr.GetInt32(rdr.GetOrdinal("ID"));
                            // Control rows store the water value in WaterLevel and the time in
                            // ControlSampleTime.
                            waterValue = rdr.GetInt32(rdr.GetOrdinal("WaterLevel"));
                            offset = rdr.GetInt32(rdr.GetOrdinal("Offset"));
                            injectionTime = rdr.GetDateTime(rdr.GetOrdinal("ControlSampleTime"));
                            A = rdr.GetDouble(rdr.GetOrdinal("A"));
                            B = rdr.GetDouble(rdr.GetOrdinal("B"));
                            C = rdr.GetDouble(rdr.GetOrdinal("C"));
                            D = rdr.GetDouble(rdr.GetOrdinal("D"));
                            if (!rdr.IsDBNull(rdr.GetOrdinal("Calibration")))
                            {
                                blankComped = true;
                                calibrationCompID = rdr.GetInt32(rdr.GetOrdinal("Calibration"));
                            }
                        }
                    }
                    else
                    {
                        return new DataClasses.AbsorptionData[0];
                    }
                }
            }
            if (blankComped)
            {
                if (GetBlankFactors(calibrationCompID, out calBlankA, out calBlankB, out calBlankC, out calBlankD))
                {
                    A += calBlankA;
                    B += calBlankB;
                    C += calBlankC;
                    D += calBlankD;
                }
                else
                {
                    return new DataClasses.AbsorptionData[0];
                }
            }

            // Points are linked through the ControlSample column.
            using (IDataReader rdr = theIscusDBAdmin.GetTable("ControlSamplePoint", "ControlSample", SqlDbType.Int, controlID))
            {
                try
                {
                    int colTime = rdr.GetOrdinal("TimeInMs");
                    int colValue = rdr.GetOrdinal("SampleValue");

                    while (rdr.Read())
                    {
                        double compensatedSampleValue = WaterValueCompensator.Compensate((uint)waterValue, (uint)offset, (uint)rdr.GetInt32(colValue));
                        double timeInSeconds = ((double)rdr.GetInt32(colTime)) / DBController.MS_PER_SECOND;
                        DateTime time = injectionTime.AddSeconds(timeInSeconds);
                        l.Add(new DataClasses.AbsorptionData(time, compensatedSampleValue));
                        if(blankComped)
                        {
                            double residual = compensatedSampleValue - (A + B * timeInSeconds + C * timeInSeconds * timeInSeconds + D * timeInSeconds * timeInSeconds * timeInSeconds);
                            resList.Add(new DataClasses.ResidualData(time, residual));
                        }                        
                    }
                }
                finally
                {
                    rdr.Close();
                }
            }
            // Sorting and output follow the other curve readers.
            resList.Sort();
            residuals = resList.ToArray();
            l.Sort();
            return l.ToArray();
        }

        //-------------------------------------------------------------------------
        // Calibration Drift

        internal DataClasses.CalibrationFactor[] GetCalibrationDrift(ReagentType aReagentType)
        {
            // Turns every non-blank calibration injection of the reagent type into a
            // CalibrationFactor at its injection time. The value is 0.0 and the cubic coefficients
            // are attached, so callers can follow how the coefficients drift over time. Sorted
            // before return.
            List<DataClasses.CalibrationFactor> l = new List<DataClasses.CalibrationFactor>();

            int calibID = 0;
            int waterValue = 0;
            int offset = 0;
            DateTime injectionTime = DateTime.MinValue;
            double A = 0.0, B = 0.0, C = 0.0, D = 0.0;

            theIscusDBAdmin.OpenConnection();
            try
            {
                // false asks FetchCalibrations for non-blank injections, matching the blank
                // argument in GetAbsorptionCurve_Calibration.
                using (IDataReader rdr = theIscusDBAdmin.FetchCalibrations(false, aReagentType.Code))
                {
                    while (rdr.Read())
                    {
                        calibID = rdr.GetInt32(rdr.GetOrdinal("ID"));
                        waterValue = rdr.GetInt32(rdr.GetOrdinal("WaterValue"));
                        offset = rdr.GetInt32(rdr.GetOrdinal("Offset"));
                        injectionTime = rdr.GetDateTime(rdr.GetOrdinal("InjectionTime"));
                        A = rdr.GetDouble(rdr.GetOrdinal("A"));
                        B = rdr.GetDouble(rdr.GetOrdinal("B"));
                        C = rdr.GetDouble(rdr.GetOrdinal("C"));
                        D = rdr.GetDouble(rdr.GetOrdinal("D"));

                        // The second argument is fixed at 0.0; only the coefficients carry
                        // information here.
                        DataClasses.CalibrationFactor cf = new DataClasses.CalibrationFactor(injectionTime, 0.0);
                        cf.A = A;
                        cf.B = B;
                        cf.C = C;
                        cf.D = D;

                        l.Add(cf);
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            l.Sort();
            return l.ToArray();
        }

        //-------------------------------------------------------------------------
        // Production Test

        public DataClasses.ProductionTestCaseInfo[] GetProductionTestCases(int productionTest)
        {
            // Builds one ProductionTestCaseInfo per case row of a production test. Columns are
            // read by the fixed ordinals below, and nullable results map to a three-state Result.
            List<DataClasses.ProductionTestCaseInfo> l = new List<DataClasses.ProductionTestCaseInfo>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetProductionTestCases(productionTest))
                {
                    while (rdr.Read())
                    {
                        DataClasses.ProductionTestCaseInfo pci = new DataClasses.ProductionTestCaseInfo();
                        // Added to the list before its fields are filled; because it is a
                        // reference the list sees the filled values.
                        l.Add(pci);

                        // Ordinals are retrived from GetProductionTestCases in ProductionTestCase table, but they are hardcoded here
                        pci.MajorTest = rdr.GetString(COLUMN_majorTest);
                        pci.MinorTest = rdr.GetString(COLUMN_minorTest);
                        pci.Batch = rdr.GetInt32(COLUMN_batch);
                        pci.Number = rdr.GetInt32(COLUMN_number);

                        // Ordinal 4 is the same column as COLUMN_success; null becomes nil, true
                        // OK, false fail.
                        if (rdr.IsDBNull(4))
                        {
                            pci.Success = DataClasses.ProductionTestCaseInfo.Result.nil;
                        }
                        else if (rdr.GetBoolean(COLUMN_success))
                        {
                            pci.Success = DataClasses.ProductionTestCaseInfo.Result.OK;
                        }
                        else
                        {
                            pci.Success = DataClasses.ProductionTestCaseInfo.Result.fail;
                        }

                        // Same three-way mapping for the post-analysis flag.
                        if (rdr.IsDBNull(COLUMN_postAnalysisOK))
                        {
                            pci.PostAnalysisOK = DataClasses.ProductionTestCaseInfo.Result.nil;
                        }
                        else if (rdr.GetBoolean(COLUMN_postAnalysisOK))
                        {
                            pci.PostAnalysisOK = DataClasses.ProductionTestCaseInfo.Result.OK;
                        }
                        else
                        {
                            pci.PostAnalysisOK = DataClasses.ProductionTestCaseInfo.Result.fail;
                        }

                        // HasValue records whether Value holds real data, since a null double
                        // cannot be stored in it.
                        pci.HasValue = !rdr.IsDBNull(COLUMN_value);
                        if (pci.HasValue)
                        {
                            pci.Value = rdr.GetDouble(COLUMN_value);
                        }

                        // Ordinals 7 and 8 are the fail reason and comment columns; null becomes
                        // an empty string.
                        if (rdr.IsDBNull(7))
                        {
                            pci.FailReason = "";
                        }
                        else
                        {
                            pci.FailReason = rdr.GetString(COLUMN_failReason);
                        }

                        if (rdr.IsDBNull(8))
                        {
                            pci.Comment = "";
                        }
                        else
                        {
                            pci.Comment = rdr.GetString(COLUMN_comment);
                        }

                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return l.ToArray();
        }

        /// <summary>
        /// Positions 0 to 8 of the row set returned by GetProductionTestCases: major test, minor
        /// test, batch, number, success, post-analysis, value, fail reason, comment. Reordering
        /// that query's columns requires updating these together.
        /// </summary>
        private const int COLUMN_majorTest = 0;
        private const int COLUMN_minorTest = 1;
        private const int COLUMN_batch = 2;
        private const int COLUMN_number = 3;
        private const int COLUMN_success = 4;
        private const int COLUMN_postAnalysisOK = 5;
        private const int COLUMN_value = 6;
        private const int COLUMN_failReason = 7;
        private const int COLUMN_comment = 8;

        /// <summary>
        /// Lists this machine's production tests ordered by ID; a null TestEnd becomes
        /// DateTime.MinValue.
        /// </summary>
        public DataClasses.ProductionTestInfo[] GetProductionTests(string serialNo)
        {
            List<DataClasses.ProductionTestInfo> l = new List<DataClasses.ProductionTestInfo>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("ProductionTest", "Machine", SqlDbType.NVarChar, 50, serialNo, "=", "ID", false))
                {
                    // Ordinals come from the schema, so they are valid before the first Read.
                    int colId = rdr.GetOrdinal("ID");
                    int colTestStart = rdr.GetOrdinal("TestStart");
                    int colTestEnd = rdr.GetOrdinal("TestEnd");
                    while (rdr.Read())
                    {
                        DataClasses.ProductionTestInfo pti = new DataClasses.ProductionTestInfo();
                        l.Add(pti);
                        pti.ProductionTestID = rdr.GetInt32(colId);
                        pti.Start = rdr.GetDateTime(colTestStart);
                        if (rdr.IsDBNull(colTestEnd))
                        {
                            pti.End = DateTime.MinValue;
                        }
                        else
                        {
                            pti.End = rdr.GetDateTime(colTestEnd);
                        }
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }

            return l.ToArray();
        }

        //-------------------------------------------------------------------------
        // Delete old data Methods

        internal void DeleteEmptyAdmissions()
        {
            // The forwarded handler method is named DeleteUnusedAdmissions; both refer to the same
            // operation.
            theIscusDBAdmin.DeleteUnusedAdmissions();
        }

        internal void DeleteUnusedPatients()
        {
            // Forwards to the handler.
            theIscusDBAdmin.DeleteUnusedPatients();
        }

        internal void DeleteOldAdmissions(int activeAdmission, DateTime timeLimit)
        {
            // The handler takes the arguments in the opposite order (timeLimit first);
            // activeAdmission is passed through so the handler can treat it separately.
            theIscusDBAdmin.DeleteOldAdmissions(timeLimit, activeAdmission);
        }

        internal int DeleteAllPatientData()
        {
            // Returns the handler's count unchanged.
            return theIscusDBAdmin.DeleteAllPatientData();
        }

        internal void DeleteOldMDMeasurements(DateTime timeLimit)
        {
            // Forwards without a cap; the overload below adds maxDeleteCount and returns a count.
            theIscusDBAdmin.DeleteOldMDMeasurements(timeLimit);
        }

        internal int DeleteOldMDMeasurements(DateTime timeLimit, int maxDeleteCount)
        {
            // Capped variant; the returned int comes straight from the handler, so a caller can
            // repeat the call until it reports fewer than the cap.
            return theIscusDBAdmin.DeleteOldMDMeasurements(timeLimit, maxDeleteCount);
        }

        internal void DeleteOldMDMeasurementPoints(DateTime timeLimit)
        {
            // Same split as the measurement deletes: this one has no cap.
            theIscusDBAdmin.DeleteOldMDMeasurementPoints(timeLimit);
        }

        internal int DeleteOldMDMeasurementPoints(DateTime timeLimit, int maxDeleteCount)
        {
            // Capped point deletion returning the handler's count.
            return theIscusDBAdmin.DeleteOldMDMeasurementPoints(timeLimit, maxDeleteCount);
        }

        internal int DeleteEventsWithEmptyAdmission(DateTime timeLimit, int maxDeleteCount)
        {
            // Capped deletion of events, returning the handler's count.
            return theIscusDBAdmin.DeleteEventsWithEmptyAdmission(timeLimit, maxDeleteCount);
        }

        internal void DeleteOldProductionTests(DateTime timeLimit)
        {
            // Forwards to the handler.
            theIscusDBAdmin.DeleteOldProductionTests(timeLimit);
        }

        internal int DeleteOldControlSamples(DateTime timeLimit)
        {
            // Returns the handler's count.
            return theIscusDBAdmin.DeleteOldControlSamples(timeLimit);
        }

        internal int DeleteOldControlSamplePoints(DateTime timeLimit, int maxDeleteCount)
        {
            // Capped deletion returning the handler's count.
            return theIscusDBAdmin.DeleteOldControlSamplePoints(timeLimit, maxDeleteCount);
        }

        internal void DeleteOldRacksStartUsage(DateTime timeLimit)
        {
            // Forwards to the handler.
            theIscusDBAdmin.DeleteOldRacksStartUsage(timeLimit);
        }

        internal void DeleteOldCalibrations(DateTime timeLimit)
        {
            // Forwards to the handler.
            theIscusDBAdmin.DeleteOldCalibrations(timeLimit);
        }

        internal int DeleteOldCalibrationInjectionPoints(DateTime timeLimit)
        {
            // Returns the handler's count.
            return theIscusDBAdmin.DeleteOldCalibrationInjectionPoints(timeLimit);
        }

        internal int DeleteOldRacksExpireDate(DateTime timeLimit)
        {
            // Returns the handler's count.
            return theIscusDBAdmin.DeleteOldRacksExpireDate(timeLimit);
        }

        /// <summary>
        /// Maps the current row of a Patient reader; the reader must already be positioned on a
        /// row. GetString is used without null checks, so the three columns must be non-null.
        /// </summary>
        private Patient ReadPatient(IDataReader rdr)
        {
            Patient thePatient = new Patient();
            thePatient.PatientID = rdr.GetString(rdr.GetOrdinal("PatientID"));
            thePatient.LastName = rdr.GetString(rdr.GetOrdinal("LastName"));
            thePatient.FirstName = rdr.GetString(rdr.GetOrdinal("FirstName"));
            return thePatient;
        }

        /// <summary>
        /// Maps the current Admission row. Patient and Note become empty strings when null.
        /// AdmissionMachine and EndDate are assigned only when present, so the object keeps its
        /// defaults otherwise. MDDataReduced maps null to Off, true to On and false to Unknown.
        /// </summary>
        private PatientAdmission ReadPatientAdmission(IDataReader rdr)
        {
            PatientAdmission pa = new PatientAdmission();
            pa.IdentityDB = rdr.GetInt32(rdr.GetOrdinal("ID"));
            pa.AdmissionDate = rdr.GetDateTime(rdr.GetOrdinal("AdmissionDate"));
            int colPat = rdr.GetOrdinal("Patient");
            if (rdr.IsDBNull(colPat))
            {
                pa.PatientID = "";
            }
            else
            {
                pa.PatientID = rdr.GetString(colPat);
            }
            // UniqueID is read without a null check and must be present.
            pa.UniqueID = rdr.GetGuid(rdr.GetOrdinal("UniqueID"));
            int colNote = rdr.GetOrdinal("Note");
            if (rdr.IsDBNull(colNote))
            {
                pa.Note = "";
            }
            else
            {
                pa.Note = rdr.GetString(colNote);
            }
            int colAdmissionMachine = rdr.GetOrdinal("AdmissionMachine");
            if (!rdr.IsDBNull(colAdmissionMachine))
            {
                pa.CreatedByMachine = rdr.GetString(colAdmissionMachine);
            }
            int colEndDate = rdr.GetOrdinal("EndDate");
            if (!rdr.IsDBNull(colEndDate))
            {
                pa.AdmissionEndDate = rdr.GetDateTime(colEndDate);
            }
            int colDataRed = rdr.GetOrdinal("MDDataReduced");
            if (rdr.IsDBNull(colDataRed))
            {
                pa.DataReduction = PatientAdmission.DataReductionState.Off;
            }
            else
            {
                if (rdr.GetBoolean(colDataRed))
                {
                    pa.DataReduction = PatientAdmission.DataReductionState.On;
                }
                else
                {
                    pa.DataReduction = PatientAdmission.DataReductionState.Unknown;
                }
            }

            return pa;
        }

        //-------------------------------------------------------------------------
        // Units table

        internal void RefreshUnits()
        {
            // Clears the static list first, so if reading fails part way the list holds only the
            // units read so far. RefreshAnalytes resolves unit names against this list, so it must
            // run after this method.
            Chemistry.Unit.availableUnits.Clear();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Unit"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            // Each unit is identified by its UnitName; IsMolar and Slope come from
                            // the same row.
                            Chemistry.Unit u = new Chemistry.Unit(rdr.GetString(rdr.GetOrdinal("UnitName")));
                            u.IsMolar = rdr.GetBoolean(rdr.GetOrdinal("IsMolar"));
                            u.Slope = rdr.GetDouble(rdr.GetOrdinal("Slope"));
                            Chemistry.Unit.availableUnits.Add(u);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        //-------------------------------------------------------------------------
        // Analyte table

        internal void RefreshAnalytes()
        {
            // Clears and refills the static analyte list. GetUnitFromName depends on RefreshUnits
            // having run, and the reagent and calibrator refreshes depend on this list.
            Chemistry.Analyte.availableAnalytes.Clear();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Analyte"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            Chemistry.Analyte c = new Chemistry.Analyte();
                            c.Code = rdr.GetString(rdr.GetOrdinal("AnalyteName"));
                            c.MolarWeight = rdr.GetDouble(rdr.GetOrdinal("MolarWeight"));
                            c.PresentationUnit = Chemistry.Unit.GetUnitFromName(rdr.GetString(rdr.GetOrdinal("PresentationUnit")));
                            c.StorageUnit = Chemistry.Unit.GetUnitFromName(rdr.GetString(rdr.GetOrdinal("StorageUnit")));
                            c.UsageFilter = rdr.GetInt32(rdr.GetOrdinal("UsageFilter"));
                            // AnalysisInjections is also read and written on its own by
                            // GetAnalyteAnalysisInjections and UpdateAnalyteAnalysisInjections.
                            c.AnalysisInjections = rdr.GetInt32(rdr.GetOrdinal("AnalysisInjections"));

                            Chemistry.Analyte.availableAnalytes.Add(c);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        //-------------------------------------------------------------------------
        // Reagent table

        internal void RefreshReagentTypes()
        {
            // Reads four tables in a fixed order: reagent types, their linearity data, composite
            // types, then composite linearity data. Each later table resolves names against
            // objects created by an earlier one, so the order cannot change. Only the reagent type
            // list is cleared at the start.
            ReagentType.availableReagentTypes.Clear();
            theIscusDBAdmin.OpenConnection();
            try
            {
                // Read from ReagentType table
                using (IDataReader rdr = theIscusDBAdmin.GetTable("ReagentType"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            ReagentType current = new ReagentType();
                            current.Code = rdr.GetString(rdr.GetOrdinal("ReagentTypeName"));
                            // Analyte codes must already exist from RefreshAnalytes.
                            current.theAnalyte = Chemistry.Analyte.GetAnalyteFromCode(rdr.GetString(rdr.GetOrdinal("Analyte")));
                            // Durations and counts are stored as signed ints and cast to uint.
                            current.MeasurementInterval = (uint)rdr.GetInt32(rdr.GetOrdinal("IntervalInMilliseconds"));
                            current.DelayTimeInIntervals = (uint)rdr.GetInt32(rdr.GetOrdinal("DelayTimeInIntervals"));
                            current.NoOfMeasurements = (uint)rdr.GetInt32(rdr.GetOrdinal("NoOfMeasurements"));
                            bool wavelengthIsVisibleDB = rdr.GetBoolean(rdr.GetOrdinal("WavelengthVIS"));
                            // The bit column chooses between the two wavelengths: true gives VIS,
                            // false gives UV.
                            if (wavelengthIsVisibleDB == true)
                            {
                                current.usedWavelength = Commands.WavelengthNames.WavelengthVIS;
                            }
                            else
                            {
                                current.usedWavelength = Commands.WavelengthNames.WavelengthUV;
                            }
                            // Both intervals are stored as TimeSpan tick counts in bigint columns,
                            // hence GetInt64.
                            current.CalibrationInterval = new System.TimeSpan(rdr.GetInt64(rdr.GetOrdinal("CalibrationInterval")));
                            current.MaxAllowedCalibrationInterval = new System.TimeSpan(rdr.GetInt64(rdr.GetOrdinal("MaxAllowedCalibrationInterval")));
                            current.UseBlank = rdr.GetBoolean(rdr.GetOrdinal("UseBlank"));
                            current.UseExtremeMax = rdr.GetBoolean(rdr.GetOrdinal("UseExtremeMax"));
                            // The current linearity interval is rebuilt from its stored name;
                            // UpdateLinearityIntervalForReagentType writes the same column.
                            current.theLinearityInterval = new LinearityInterval(rdr.GetString(rdr.GetOrdinal("CurrentLinearityInterval")));

                            ReagentType.availableReagentTypes.Add(current);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }

                // Read from ReagentTypeLinearityData table
                using (IDataReader rdr = theIscusDBAdmin.GetTable("ReagentTypeLinearityData"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            ReagentTypeLinearityIntervalSetting setting = new ReagentTypeLinearityIntervalSetting();
                            string reagentTypeName = rdr.GetString(rdr.GetOrdinal("ReagentTypeName"));
                            // The reagent type named in the row must have been loaded in the block
                            // above.
                            ReagentType reagType = ReagentType.GetReagentTypeFromCode(reagentTypeName);
                            // The setting is attached before its fields are filled; being a
                            // reference, the fields set below are visible through the reagent
                            // type.
                            reagType.theReagentTypeLinearityIntervalSettings.Add(setting);

                            string linIntName = rdr.GetString(rdr.GetOrdinal("LinearityInterval"));
                            setting.theLinearityInterval = new LinearityInterval(linIntName);
                            // Life is stored as ticks; GetReagentLife reads the same column and
                            // turns it into whole days.
                            setting.Life = new System.TimeSpan(rdr.GetInt64(rdr.GetOrdinal("Life")));
                            setting.LinearityLimit = rdr.GetDouble(rdr.GetOrdinal("LinearityLimit"));
                            setting.DetectionLimit = rdr.GetDouble(rdr.GetOrdinal("DetectionLimit"));
                            setting.SampleVolume = (uint)rdr.GetInt32(rdr.GetOrdinal("SampleVolume"));
                            setting.InitialAbsorbanceBlankMax = rdr.GetDouble(rdr.GetOrdinal("InitialAbsorbanceBlankMax"));
                            setting.InitialAbsorbanceBlankMin = rdr.GetDouble(rdr.GetOrdinal("InitialAbsorbanceBlankMin"));
                            setting.TimeZeroOffset = (double)rdr.GetDouble(rdr.GetOrdinal("TimeZeroOffset"));
                            setting.TimeZeroOffsetDeviationLimit = (double)rdr.GetDouble(rdr.GetOrdinal("TimeZeroOffsetDeviationLimit"));
                            setting.BlankSlopeMax = (double)rdr.GetDouble(rdr.GetOrdinal("BlankSlopeMax"));
                            setting.BlankSlopeMin = (double)rdr.GetDouble(rdr.GetOrdinal("BlankSlopeMin"));
                            setting.SampleTimeZeroOffset = (double)rdr.GetDouble(rdr.GetOrdinal("SampleTimeZeroOffset"));
                            setting.SampleTimeZeroDeviationLimit = (double)rdr.GetDouble(rdr.GetOrdinal("SampleTimeZeroDeviationLimit"));
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }

                using (IDataReader rdr = theIscusDBAdmin.GetTable("ReagentCompositeType"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            ReagentCompositeType rct = new ReagentCompositeType();
                            rct.Code = rdr.GetString(rdr.GetOrdinal("ReagentCompositeTypeName"));
                            rct.Capacity = (uint)rdr.GetInt32(rdr.GetOrdinal("Capacity"));
                            // StepsAfterSensor is kept as a signed int here, unlike the uint
                            // capacity.
                            rct.StepsAfterSensor = (int)rdr.GetInt32(rdr.GetOrdinal("StepsAfterSensor"));
                            string reagString = rdr.GetString(rdr.GetOrdinal("ReagentType"));
                            ReagentType rt = ReagentType.GetReagentTypeFromCode(reagString);
                            rct.theReagentType = rt;
                            // The link is made in both directions: composite to reagent type, and
                            // reagent type to its list of composite types.
                            rt.theReagentCompositeTypes.Add(rct);
                            // Also appended to the global composite type list, which
                            // GetReagentCompositeTypeFromCode searches below and in DoGetRack.
                            ReagentCompositeType.availableReagentCompositeTypes.Add(rct);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }

                using (IDataReader rdr = theIscusDBAdmin.GetTable("ReagentCompositeTypeLinData"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            ReagentCompositeTypeLinearityIntervalSetting setting = new ReagentCompositeTypeLinearityIntervalSetting();
                            setting.VolumePerInjection = (uint)rdr.GetInt32(rdr.GetOrdinal("VolumePerInjection"));
                            string linName = rdr.GetString(rdr.GetOrdinal("LinearityInterval"));
                            setting.theLinearityInterval = new LinearityInterval(linName);

                            string RCTName = rdr.GetString(rdr.GetOrdinal("ReagentCompositeTypeName"));
                            // The composite type must come from the block just above in the same
                            // call.
                            ReagentCompositeType rct = ReagentCompositeType.GetReagentCompositeTypeFromCode(RCTName);
                            rct.theReagentCompositeTypeLinearityIntervalSettings.Add(setting);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        private bool GetHolderPositionValue(string columnName, out uint value)
        {
            // Reads one integer Machine column as a rack holder position. Null gives false with
            // value 0; otherwise the boxed int is unboxed and converted to uint.
            value = 0;
            object res = theIscusDBAdmin.GetSingle("Machine", columnName);
            if (res == DBNull.Value)
            {
                return false;
            }
            value = (uint)(int)res;
            return true;
        }

        /// <summary>
        /// Derives the six holder positions from named XYZPosition rows. Most take the Rea
        /// coordinate, while VialLock takes the Hatch coordinate. Names not found leave their
        /// output at 0, and the method returns true in every case.
        /// </summary>
        internal bool GetRackHolderPositions(out uint reagentMixPos, out uint reagentAnalysisPos, out uint reagentLoadPos, out uint vialAnalysisPos, out uint vialLoadPos, out uint vialLockPos)
        {
            reagentMixPos = 0;
            reagentAnalysisPos = 0;
            reagentLoadPos = 0;
            vialAnalysisPos = 0;
            vialLoadPos = 0;
            vialLockPos = 0;
            // Opens and closes its own connection through GetXYZPositions.
            XYZPositionInfo[] theXYZPositions = GetXYZPositions();
            foreach (XYZPositionInfo xyzEntry in theXYZPositions)
            {
                // Unknown names fall through the switch without effect; if a name occurs twice,
                // the later row wins.
                switch (xyzEntry.Name)
                {
                    case "ReagentAnalysis":
                        reagentAnalysisPos = xyzEntry.ReaPosition;
                        break;

                    case "VialAnalysis":
                        vialAnalysisPos = xyzEntry.ReaPosition;
                        break;

                    case "ReagentLoad":
                        reagentLoadPos = xyzEntry.ReaPosition;
                        break;

                    case "VialLoad":
                        vialLoadPos = xyzEntry.ReaPosition;
                        break;

                    case "ReagentMix":
                        reagentMixPos = xyzEntry.ReaPosition;
                        break;

                    case "VialLock":
                        vialLockPos = xyzEntry.HatchPosition;
                        break;
                }
            }
            return true;
        }

        internal void RefreshCalibratorTypes()
        {
            //Reset list
            CalibratorType.availableCalibratorTypes.Clear();
            // Reads three tables in order: the calibrator types first, then their analyte
            // concentrations and response constraints, which both look types up by code. Analytes
            // and reagent types must already be loaded.
            theIscusDBAdmin.OpenConnection();
            try
            {
                // CalibratorType
                using (IDataReader rdr = theIscusDBAdmin.GetTable("CalibratorType"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            CalibratorType current = new CalibratorType();
                            current.Code = rdr.GetString(rdr.GetOrdinal("CalibratorTypeName"));
                            // The column is NoOfCalibratorInjections while the property is
                            // NoOfCalibrationInjections; both refer to the same value.
                            current.NoOfCalibrationInjections = rdr.GetInt32(rdr.GetOrdinal("NoOfCalibratorInjections"));

                            current.Life = new System.TimeSpan(rdr.GetInt64(rdr.GetOrdinal("Life")));
                            current.Capacity = (uint)rdr.GetInt32(rdr.GetOrdinal("Capacity"));
                            current.StepsAfterSensor = rdr.GetInt32(rdr.GetOrdinal("StepsAfterSensor"));
                            // IsAutoControl decides, in DoGetRack, whether a rack calibrator
                            // becomes an auto-control sample or a plain calibrator.
                            current.IsAutoControl = rdr.GetBoolean(rdr.GetOrdinal("IsAutoControl"));

                            CalibratorType.availableCalibratorTypes.Add(current);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }

                // CalibratorAnalyte
                using (IDataReader rdr = theIscusDBAdmin.GetTable("CalibratorAnalyte"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            CalibratorType current = CalibratorType.GetCalibratorTypeFromCode(rdr.GetString(rdr.GetOrdinal("CalibratorType")));
                            Chemistry.Analyte analyte = Chemistry.Analyte.GetAnalyteFromCode(rdr.GetString(rdr.GetOrdinal("Analyte")));
                            // One concentration entry per CalibratorAnalyte row is added to the
                            // type found by code.
                            current.AnalyteConcentrations.Add(new AnalyteConcentration(analyte, rdr.GetDouble(rdr.GetOrdinal("Concentration"))));
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }

                // CalibratorResponseConstraint
                using (IDataReader rdr = theIscusDBAdmin.GetTable("CalibratorResponseConstraint"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            CalibratorResponseConstraint current = new CalibratorResponseConstraint();
                            CalibratorType type = CalibratorType.GetCalibratorTypeFromCode(rdr.GetString(rdr.GetOrdinal("CalibratorType")));
                            ReagentType reagType = ReagentType.GetReagentTypeFromCode(rdr.GetString(rdr.GetOrdinal("ReagentType")));
                            string linName = rdr.GetString(rdr.GetOrdinal("LinearityInterval"));
                            current.Max = rdr.GetDouble(rdr.GetOrdinal("ResponseLimitMax"));
                            current.Min = rdr.GetDouble(rdr.GetOrdinal("ResponseLimitMin"));
                            // Each constraint is keyed by reagent type and linearity interval on
                            // its calibrator type.
                            type.AddCalibratorResponseConstraintForReagentType(reagType, new LinearityInterval(linName), current);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        internal void RefreshCalibratorTypes(string fileName)
        {
            // The handler loads calibrator responses from the file first. Then, for auto-control
            // types only, the loop overwrites each analyte's concentration and the min/max
            // constraint for that analyte's first reagent type and current linearity interval. It
            // works on the list from the parameterless overload, so that must have run first.
            theIscusDBAdmin.InitiateCalibratorResponses(fileName);

            foreach (CalibratorType aCalibratorType in CalibratorType.availableCalibratorTypes)
            {
                if (aCalibratorType.IsAutoControl)
                {
                    foreach (AnalyteConcentration analConc in aCalibratorType.AnalyteConcentrations)
                    {
                        analConc.Concentration = theIscusDBAdmin.GetNominalControlLevel(aCalibratorType.Code, analConc.theAnalyte.Code);
                        // Only the first reagent type of the analyte is updated, under its current
                        // linearity interval.
                        ReagentType aReagentType = ReagentType.GetFirstReagentTypeFromAnalyte(analConc.theAnalyte);
                        double constraintMin = theIscusDBAdmin.GetCalibratorResponseConstraintMin(aCalibratorType.Code, analConc.theAnalyte.Code, aReagentType.theLinearityInterval.Name);
                        double constraintMax = theIscusDBAdmin.GetCalibratorResponseConstraintMax(aCalibratorType.Code, analConc.theAnalyte.Code, aReagentType.theLinearityInterval.Name);
                        aCalibratorType.UpdateCalibratorResponseConstraintForReagentType(aReagentType, aReagentType.theLinearityInterval, constraintMin, constraintMax);
                    }
                }
            }
        }

        /// <summary>
        /// Builds display lines for the nominal low and elevated auto-control levels. Each group
        /// opens with one empty string, and urea is left out when isUSA is true. Each concentration
        /// is also refreshed from the handler, and values and limits are scaled by the
        /// storage-to-presentation conversion factor.
        /// </summary>
        public List<string> GetNominalControlLevels(bool isUSA)
        {
            // isUnitConversionAllowed holds the factor returned by Chemistry.Unit.Convert; 1.0
            // means the units agree.
            double isUnitConversionAllowed = 1.0;
            CalibratorResponseConstraint aLimit;
            bool isFirstElevated = true;
            bool isFirstLow = true;
            List<string> list = new List<string>();
            foreach (CalibratorType aCalibratorType in CalibratorType.availableCalibratorTypes)
            {
                if (aCalibratorType.IsAutoControl)
                {
                    switch (aCalibratorType.Code)
                    {
                        case "AutoControlLow":
                            foreach (AnalyteConcentration analConc in aCalibratorType.AnalyteConcentrations)
                            {
                                // Limits come from the first reagent type of the analyte under its
                                // current linearity interval, as in
                                // RefreshCalibratorTypes(string).
                                ReagentType aReagentType = ReagentType.GetFirstReagentTypeFromAnalyte(analConc.theAnalyte);                                
                                aLimit = aCalibratorType.GetCalibratorResponseConstraintFromReagentType(aReagentType, aReagentType.theLinearityInterval);
                                analConc.Concentration = theIscusDBAdmin.GetNominalControlLevel(aCalibratorType.Code, analConc.theAnalyte.Code);
                                if (!isUSA || !analConc.theAnalyte.Code.Equals("Urea"))
                                {
                                    // Only the low branch fills a missing presentation unit from
                                    // the storage unit; the elevated branch relies on it having
                                    // been set.
                                    if (analConc.theAnalyte.PresentationUnit == null)
                                    {
                                        analConc.theAnalyte.PresentationUnit = analConc.theAnalyte.StorageUnit;
                                    }
                                    isUnitConversionAllowed = Chemistry.Unit.Convert(analConc.theAnalyte.StorageUnit, analConc.theAnalyte.PresentationUnit, analConc.theAnalyte);
                                    // Adds one blank line before the first low entry only,
                                    // separating the groups in the returned list.
                                    if (isFirstLow)
                                    {
                                        list.Add("");
                                        isFirstLow = false;
                                    }
                                    // With factor 1 the numbers print unformatted. Otherwise two
                                    // decimals are used: factor 18, concentration 5.0, limits 4.5
                                    // to 5.5 give "Low X = 90.00 unit  (81.00 - 99.00)".
                                    if (isUnitConversionAllowed == 1)
                                    {
                                        list.Add(String.Format("Low {0} = {1} {2}  ({3} - {4})", analConc.theAnalyte.Code, analConc.Concentration * isUnitConversionAllowed, analConc.theAnalyte.PresentationUnit.Name, aLimit.Min * isUnitConversionAllowed, aLimit.Max * isUnitConversionAllowed));
                                    }
                                    else
                                    {
                                        list.Add(String.Format("Low {0} = {1:F2} {2}  ({3:F2} - {4:F2})", analConc.theAnalyte.Code, analConc.Concentration * isUnitConversionAllowed, analConc.theAnalyte.PresentationUnit.Name, aLimit.Min * isUnitConversionAllowed, aLimit.Max * isUnitConversionAllowed));
                                    }
                                }
                            }
                            break;
                        case "AutoControlHigh":
                            foreach (AnalyteConcentration analConc in aCalibratorType.AnalyteConcentrations)
                            {
                                ReagentType aReagentType = ReagentType.GetFirstReagentTypeFromAnalyte(analConc.theAnalyte);                                
                                aLimit = aCalibratorType.GetCalibratorResponseConstraintFromReagentType(aReagentType, aReagentType.theLinearityInterval);
                                analConc.Concentration = theIscusDBAdmin.GetNominalControlLevel(aCalibratorType.Code, analConc.theAnalyte.Code);
                                if (!isUSA || !analConc.theAnalyte.Code.Equals("Urea"))
                                {
                                    isUnitConversionAllowed = Chemistry.Unit.Convert(analConc.theAnalyte.StorageUnit, analConc.theAnalyte.PresentationUnit, analConc.theAnalyte);
                                    if (isFirstElevated)
                                    {
                                        list.Add("");
                                        isFirstElevated = false;
                                    }
                                    if (isUnitConversionAllowed == 1)
                                    {                                        
                                        list.Add(String.Format("Elevated {0} = {1} {2}  ({3} - {4})", analConc.theAnalyte.Code, analConc.Concentration * isUnitConversionAllowed, analConc.theAnalyte.PresentationUnit.Name, aLimit.Min * isUnitConversionAllowed, aLimit.Max * isUnitConversionAllowed));
                                    }
                                    else
                                    {                                        
                                        list.Add(String.Format("Elevated {0} = {1:F2} {2}  ({3:F2} - {4:F2})", analConc.theAnalyte.Code, analConc.Concentration * isUnitConversionAllowed,  analConc.theAnalyte.PresentationUnit.Name, aLimit.Min * isUnitConversionAllowed, aLimit.Max * isUnitConversionAllowed));
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return list;
        }

        internal void LoadMachineSetup()
        {
            // Fills the shared Machine object and static position settings from the Machine and
            // XYZPosition tables, then builds every rack holder. Most scalar reads are bare
            // unboxing casts, so those columns must be non-null and of the exact stored type, or
            // InvalidCastException is thrown. Nullable columns are tested against DBNull first.
            Machine theMachine = Machine.GetUniqueInstance();

            // The serial number is taken from the database, not from a value already held by
            // Machine.
            theMachine.SerialNo = theIscusDBAdmin.GetMachineSerialNo();

            object res = theIscusDBAdmin.GetSingle("Machine", "Hardware");
            res = theIscusDBAdmin.GetSingle("Machine", "Hardware");
            // The value is parsed from its string form, so any stored numeric type is accepted as
            // long as it prints as an integer.
            theMachine.Hardware = (ISCUSHardwareVersion)int.Parse(res.ToString());

            // Retrieve misc machine data from the Machine table...
            CannulaStop.XYZPosition.REAGENT_HATCH_TRIGGER_POSITION = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "HatchTriggerPos");
            // TotalUptime is stored as ticks and left unchanged on the machine when null.
            object uptimeObject = theIscusDBAdmin.GetSingle("Machine", "TotalUptime");
            if (!(uptimeObject is DBNull))
            {
                TimeSpan totalUptime = new TimeSpan((long)uptimeObject);
                theMachine.TotalUptime = totalUptime;
            }

            // Counters are unboxed directly; UpdateUptimeData writes them back by column name.
            theMachine.UsageFilter = (int)theIscusDBAdmin.GetSingle("Machine", "UsageFilter");
            theMachine.UptimeAnalysisCycles = (int)theIscusDBAdmin.GetSingle("Machine", "UptimeAnalysisCycles");
            theMachine.UptimeRinseCycles = (int)theIscusDBAdmin.GetSingle("Machine", "UptimeRinseCycles");
            theMachine.UptimeCleaningRacks = (int)theIscusDBAdmin.GetSingle("Machine", "UptimeCleaningRacks");
            uptimeObject = theIscusDBAdmin.GetSingle("Machine", "TotalStartups");
            if (!(uptimeObject is DBNull))
            {
                theMachine.TotalStartups = (int)uptimeObject;
            }

            // The pump factors are stored as float columns read as double.
            theMachine.thePipettingPump.Factor_deciul_to_usteps = (double)theIscusDBAdmin.GetSingle("Machine", "FactorPipettordeciulTouStep");
            theMachine.theRinsePump.Factor_deciul_to_usteps = (double)theIscusDBAdmin.GetSingle("Machine", "FactorWashdeciulTouStep");

            // A boxed int can only be unboxed to int, so these reads cast to int first and then to
            // uint.
            theMachine.measurementDevice.theCell.CenterVolume = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "CenterVolume");
            theMachine.measurementDevice.theCell.AirGapVolume = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "AirGapVolume");
            // OffsetX is static, so it applies to every XYZPosition.
            CannulaStop.XYZPosition.OffsetX = (int)theIscusDBAdmin.GetSingle("Machine", "OffsetX");
            // The washbin location objects built here are reused further down for the empty rack
            // attached to holder code 0.
            int id = (int)theIscusDBAdmin.GetSingle("Machine", "WashbinPosition");
            CannulaStop.WashBinLocation wbl = new CannulaStop.WashBinLocation();
            UpdateXYZPosition(wbl, id);
            id = (int)theIscusDBAdmin.GetSingle("Machine", "AboveWashbinPosition");
            CannulaStop.AboveWashBinLocation awbl = new CannulaStop.AboveWashBinLocation();
            UpdateXYZPosition(awbl, id);
            // The remaining volumes reflect the state stored in the database when this method
            // runs.
            theMachine.theWasteContainer.TotalVolume = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "WasteContainerCapacity");
            theMachine.theWasteContainer.RemainingVolume = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "WasteContainerRemainingVolume");
            theMachine.theWasteContainer.NoOfCyclesAfterSensorActivation = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "WasteCyclesAfterSensor");
            theMachine.theWashContainer.TotalVolume = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "WashContainerCapacity");
            theMachine.theWashContainer.RemainingVolume = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "WashContainerRemainingVolume");
            theMachine.theWashContainer.NoOfCyclesAfterSensorActivation = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "WashCyclesAfterSensor");
            theMachine.measurementDevice.theDetector.OffsetVIS = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "OffsetVIS");
            theMachine.measurementDevice.theDetector.OffsetUV = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "OffsetUV");
            // FlushVolume sits on a separate singleton, not on Machine.
            WashVirtualDevice.GetUniqueInstance().FlushVolume = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "FlushVolume");

            // A null AutoDeleteTime becomes TimeSpan.MaxValue, so no finite age limit is set.
            uptimeObject = theIscusDBAdmin.GetSingle("Machine", "AutoDeleteTime");
            if (!(uptimeObject is DBNull))
            {
                theMachine.theGeneralManager.RemoveOldDataTimeLimit = new TimeSpan((long)uptimeObject);
            }
            else
            {
                theMachine.theGeneralManager.RemoveOldDataTimeLimit = TimeSpan.MaxValue;
            }

            CannulaStop.SensorPosition.ZSensorOffset = (int)theIscusDBAdmin.GetSingle("Machine", "ZSensorOffset");

            // Host, port and protocol are read up front; only the protocol is unboxed without a
            // null check.
            object portObj = theIscusDBAdmin.GetSingle("Machine", "RemoteDataClientPort");
            object dataClientObj = theIscusDBAdmin.GetSingle("Machine", "RemoteDataClient");
            object exportProtocol = theIscusDBAdmin.GetSingle("Machine", "RemoteDataClientExportProtocol");
            ViewLibrary.Enumerations.ExportProtocolEnum protocolEnum;
            // Inverse of the mapping in UpdateRemoteDataClient: 0, 1 and 2 select the three
            // protocol members, and any other stored number falls back to XML.
            switch ((int)exportProtocol)
            {
                case 0:
                    protocolEnum = ViewLibrary.Enumerations.ExportProtocolEnum.XML;
                    break;
                case 1:
                    protocolEnum = ViewLibrary.Enumerations.ExportProtocolEnum.MILEDEXExt;
                    break;
                case 2:
                    protocolEnum = ViewLibrary.Enumerations.ExportProtocolEnum.ASTM;
                    break;
                default:
                    protocolEnum = ViewLibrary.Enumerations.ExportProtocolEnum.XML;
                    break;
            }
            // A remote client is configured only when both host and port are present; otherwise
            // SetRemoteClient is not called at all.
            if ((!(dataClientObj is DBNull)) && (!(portObj is DBNull)))
            {
                theMachine.theDataHandler.SetRemoteClient((String)dataClientObj, (int)portObj, protocolEnum);
            }

            // Retrieve speed and ramp data from the Machine table...
            theMachine.theCannula.SpeedX = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedX"); // Fixed
            // Axis speeds and ramps are unboxed from int columns and converted to uint like the
            // other hardware values.
            theMachine.theCannula.RampX = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampX"); // Fixed
            theMachine.theCannula.SpeedRea = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedRea"); // Fixed
            theMachine.theCannula.RampRea = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampRea"); // Fixed
            theMachine.theCannula.SpeedHatch = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedHatch"); // Fixed
            theMachine.theCannula.RampHatch = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampHatch"); // Fixed
            theMachine.theCannula.SpeedZ = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedZ");   // Fixed
            theMachine.theCannula.RampZ = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampZ");   // Fixed
            theMachine.thePipettingPump.SpeedAspirate = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedPipettingAspirate");
            theMachine.thePipettingPump.RampAspirate = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampPipettingAspirate");
            theMachine.thePipettingPump.SpeedDispense = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedPipettingDispense");
            theMachine.thePipettingPump.RampDispense = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampPipettingDispense");
            theMachine.thePipettingPump.SpeedLow = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedPipettingLow");
            theMachine.thePipettingPump.RampLow = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampPipettingLow");
            theMachine.thePipettingPump.SpeedVerySlow = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedPipettingVerySlow");
            theMachine.thePipettingPump.RampVerySlow = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampPipettingVerySlow");
            theMachine.theRinsePump.SpeedAspirate = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedWashAspirate");
            theMachine.theRinsePump.RampAspirate = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampWashAspirate");
            theMachine.theRinsePump.SpeedDispense = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedWashDispense");
            theMachine.theRinsePump.RampDispense = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampWashDispense");
            theMachine.theReturnPump.Speed = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "SpeedReturnPump");
            // The return pump has no separate low speed column, so its low speed equals its normal
            // speed.
            theMachine.theReturnPump.SpeedLow = theMachine.theReturnPump.Speed;
            theMachine.theReturnPump.Ramp = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "RampReturnPump");
            // Stored in whole seconds and converted to a TimeSpan.
            theMachine.measurementDevice.theCell.MinimumTimeBeforeStableTemperature = TimeSpan.FromSeconds((int)theIscusDBAdmin.GetSingle("Machine", "WarmupDelayInSeconds"));

            // Same null rule as AutoDeleteTime: a missing value becomes TimeSpan.MaxValue.
            uptimeObject = theIscusDBAdmin.GetSingle("Machine", "DataReductionTime");
            if (!(uptimeObject is DBNull))
            {
                theMachine.theGeneralManager.ReduceOldDataTimeLimit = new TimeSpan((long)uptimeObject);
            }
            else
            {
                theMachine.theGeneralManager.ReduceOldDataTimeLimit = TimeSpan.MaxValue;
            }

            // The removable media root changes only when a value is stored.
            uptimeObject = theIscusDBAdmin.GetSingle("Machine", "RMSaveRoot");
            if (!(uptimeObject is DBNull))
            {
                PatientXMLDataHandler.RemovableMediaRoot = (string)uptimeObject;
            }

            theMachine.theCannula.ZTriggerEmptyPos = (uint)(int)theIscusDBAdmin.GetSingle("Machine", "ZSensorEmptyPos");
            // Named positions are found by their Name column, and each object is handed to its
            // owner before UpdateXYZPosition fills it. The owner holds a reference, so the filled
            // coordinates are visible there.
            id = (int)theIscusDBAdmin.GetSingle("XYZPosition", "ID", "Name", SqlDbType.NVarChar, 50, "XZOffsetAdjustmentPosition");
            CannulaStop.SensorPosition sp = new CannulaStop.SensorPosition();
            theMachine.theProductionManager.XZOffsetAdjustmentPosition = sp;
            UpdateXYZPosition(sp, id);
            // The position named "Reagent 1" doubles as the glucose offset adjustment point.
            id = (int)theIscusDBAdmin.GetSingle("XYZPosition", "ID", "Name", SqlDbType.NVarChar, 50, "Reagent 1");
            sp = new CannulaStop.SensorPosition();
            theMachine.theProductionManager.XZOffsetAdjustmentPosition_Glucose = sp;
            UpdateXYZPosition(sp, id);
            id = (int)theIscusDBAdmin.GetSingle("XYZPosition", "ID", "Name", SqlDbType.NVarChar, 50, "Washbin");
            sp = new CannulaStop.SensorPosition();
            theMachine.theProductionManager.XZOffsetAdjustmentPosition_WashBin = sp;
            UpdateXYZPosition(sp, id);
            // ShutdownLock and Normal get their own position subclasses, unlike the sensor
            // positions above.
            id = (int)theIscusDBAdmin.GetSingle("XYZPosition", "ID", "Name", SqlDbType.NVarChar, 50, "ShutdownLock");
            CannulaStop.LockPosition lp = new CannulaStop.LockPosition();
            theMachine.theCannula.theShutdownLockPosition = lp;
            UpdateXYZPosition(lp, id);
            id = (int)theIscusDBAdmin.GetSingle("XYZPosition", "ID", "Name", SqlDbType.NVarChar, 50, "Normal");
            CannulaStop.NormalPosition np = new CannulaStop.NormalPosition();
            theMachine.theCannula.theNormalPosition = np;
            UpdateXYZPosition(np, id);
            id = (int)theIscusDBAdmin.GetSingle("XYZPosition", "ID", "Name", SqlDbType.NVarChar, 50, "CannulaChange");
            CannulaStop.SensorPosition ctp = new CannulaStop.SensorPosition();
            theMachine.theGeneralManager.CannulaChangePosition = ctp;
            UpdateXYZPosition(ctp, id);

            // Locks on the handler object, so this block excludes any other code that locks the
            // same instance while the holders are built.
            lock (theIscusDBAdmin)
            {
                // Held open across the holder loop; the nested GetRack and UpdateXYZPosition calls
                // open and close around their own reads.
                theIscusDBAdmin.OpenConnection();
                try
                {
                    // Try to load any RackHolder from DB.
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("RackHolder"))
                    {
                        try
                        {
                            // Temporary variable
                            CannulaStop.Calibrator calibratorInRack = null;

                            // One RackHolder per row. Each gets fixed positions and, if a rack
                            // type code is stored, the rack loaded for it, so the holders end up
                            // reflecting the racks present at the last save.
                            while (rdr.Read())
                            {
                                RackHolder holder = new RackHolder();
                                // Each holder forwards rack injection events to the rack manager.
                                holder.OnDispatchRackInjectedInformation += new DispatchRackInjectedInformationDelegate(theRackManager.DispatchRackInjectedInformation);

                                // CodeAndShellOrder is also the key SaveRackHolderStatus uses to
                                // write the holder back.
                                holder.CodeAndShellOrder = (uint)rdr.GetInt32(rdr.GetOrdinal("Code"));
                                holder.MotorCode = (int)rdr.GetInt32(rdr.GetOrdinal("MotorCode"));
                                holder._rackCanBeRemoved = rdr.GetBoolean(rdr.GetOrdinal("RackCanBeRemoved"));

                                // Load, back and normal positions are marked read-only once
                                // loaded, so later code cannot move them.
                                holder.LoadPosition = new CannulaStop.XYZPosition();
                                UpdateXYZPosition(holder.LoadPosition, rdr.GetInt32(rdr.GetOrdinal("LoadPos")));
                                holder.LoadPosition.ReadOnly = true;

                                holder.BackPosition = new CannulaStop.XYZPosition();
                                UpdateXYZPosition(holder.BackPosition, rdr.GetInt32(rdr.GetOrdinal("BackPos")));
                                holder.BackPosition.ReadOnly = true;

                                holder.NormalPosition = new CannulaStop.XYZPosition();
                                UpdateXYZPosition(holder.NormalPosition, rdr.GetInt32(rdr.GetOrdinal("NormalPos")));
                                holder.NormalPosition.ReadOnly = true;

                                // The holder is attached to the machine before its rack is loaded,
                                // so a holder with no rack still exists.
                                theMachine.AttachRackHolder(holder);

                                // In case there exists a rack, try to load it...
                                if (!rdr.IsDBNull(rdr.GetOrdinal("RackTypeCode")))
                                {
                                    Rack theRack;

                                    int indRackCode = rdr.GetOrdinal("RackIndividualCode");
                                    int expRackDate = rdr.GetOrdinal("RackExpireDate");
                                    // Without an individual code and expire date only a plain Rack
                                    // can be built from the type code. With both present, the
                                    // reagent set path can restore remaining volumes, mixing and
                                    // piercing state and stored calibrations.
                                    if (rdr.IsDBNull(indRackCode) || rdr.IsDBNull(expRackDate))
                                    {
                                        // No previous status for this rack exists...
                                        theRack = GetRack((uint)rdr.GetInt32(rdr.GetOrdinal("RackTypeCode")));
                                    }
                                    else
                                    {
                                        // Previous status could exists...
                                        bool oldRackFound;
                                        // This overload may return a set cached from an earlier
                                        // call or null when the type is unknown or an analyte is
                                        // disabled.
                                        theRack = GetRack(out oldRackFound,
                                                        (uint)rdr.GetInt32(rdr.GetOrdinal("RackTypeCode")),
                                                        (uint)rdr.GetInt32(rdr.GetOrdinal("RackIndividualCode")),
                                                        rdr.GetDateTime(rdr.GetOrdinal("RackExpireDate")));
                                        if (theRack != null)
                                        {
                                            if (theRack.fCalibratorLocations != null)
                                            {
                                                if (theRack.fCalibratorLocations.Count > 0)
                                                {
                                                    // Takes the set's first calibrator. Because
                                                    // calibratorInRack is declared outside the row loop,
                                                    // it is still set when a later holder's custom
                                                    // bottle rack is processed.
                                                    calibratorInRack = theRack.fCalibratorLocations[0].calibrator;
                                                }
                                            }
                                        }
                                    }
                                    if (theRack != null)
                                    {
                                        holder.AttachRack(theRack);

                                        // Add calibration, if any...                                    
                                        if (theRack.fCustomBottleLocations.Count > 0)
                                        {
                                            // A rack with custom bottle positions becomes the
                                            // machine's custom reagent rack; the custom reagent
                                            // list below is built from it.
                                            theMachine.theCustomReagentRack = theRack;

                                            // Create the list of custom reagents:
                                            List<InternalCustomReagentObject> customReagents = new List<InternalCustomReagentObject>();
                                            // Each filled bottle is sorted out: a composite is
                                            // paired with the rack reagent that contains it, and a
                                            // calibrator bottle sets calibratorInRack when none is
                                            // known yet.
                                            foreach (BottlePosition iopPosition in theMachine.theCustomReagentRack.fCustomBottleLocations)
                                            {
                                                if (iopPosition.PresentSolution != null)
                                                {
                                                    if (iopPosition.PresentSolution is ReagentComposite)
                                                    {
                                                        ReagentComposite iopComposite = iopPosition.PresentSolution as ReagentComposite;
                                                        foreach (Reagent reag in theMachine.theCustomReagentRack.theReagents)
                                                        {
                                                            // Only the first containing reagent is used; a
                                                            // composite that no rack reagent contains is not
                                                            // added.
                                                            if (reag.theReagentComposite.Contains(iopComposite))
                                                            {
                                                                customReagents.Add(new InternalCustomReagentObject(iopComposite, reag, iopPosition.StartUsage));
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    else if (iopPosition.PresentSolution is CannulaStop.Calibrator)
                                                    {
                                                        // iopPosition.thePresentSolution is Calibrator
                                                        if (calibratorInRack == null)
                                                        {
                                                            // The first calibrator seen, from a reagent set or a
                                                            // bottle, becomes the one used for calibrations.
                                                            calibratorInRack = iopPosition.PresentSolution as CannulaStop.Calibrator;
                                                        }
                                                        else
                                                        {
                                                            // Only one calibrator is assumed. Hence clear lists
                                                            // and invalidate the search!
                                                            customReagents.Clear();
                                                            // A second calibrator empties the list and clears
                                                            // calibratorInRack, so no calibrations are loaded.
                                                            // For example, if a reagent set already supplied one
                                                            // at the step above, any custom calibrator bottle
                                                            // causes this.
                                                            calibratorInRack = null;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            if (calibratorInRack != null)
                                            {
                                                // Fake support for more than one reagent is still here
                                                // but if a really unique reagent must be supported then..
                                                // Note that this is the approved way to use the database query
                                                // as it returns the "life" of the rack...
                                                foreach (InternalCustomReagentObject crgo1 in customReagents)
                                                {
                                                    // count includes the object itself, so 1 means its
                                                    // composite type is unique among the bottles. If two
                                                    // bottles hold the same type, both get a count of 2
                                                    // and neither gets calibrations loaded.
                                                    int count = 0;
                                                    foreach (InternalCustomReagentObject crgo2 in customReagents)
                                                    {
                                                        if (crgo1.Equals(crgo2))
                                                            ++count;
                                                    }
                                                    if (count <= 1)
                                                    {
                                                        // Stored calibrations are selected by the bottle's
                                                        // start usage time and its reagent type code.
                                                        using (IDataReader rdr2 = theIscusDBAdmin.GetCalibration(crgo1.startUsage, crgo1.theReagentComposite.theReagentCompositeType.theReagentType.Code))
                                                        {
                                                            // Each row returned is a uniqe Calibration (or patient calibration...).
                                                            while (rdr2.Read())
                                                            {
                                                                DateTime timestamp = rdr2.GetDateTime(rdr2.GetOrdinal("CalibrationTime"));
                                                                // Calibrations time-stamped in the future, or later
                                                                // than start usage plus the reagent life, are
                                                                // skipped. With a 30-day life, one made 31 days
                                                                // after start usage is ignored.
                                                                if ((timestamp <= DateTime.Now) && (timestamp <= crgo1.startUsage.Add(crgo1.theReagent.theReagentType.GetLife())))
                                                                {
                                                                    // The factory builds the calibration for this
                                                                    // reagent, calibrator and current linearity
                                                                    // interval. The database ID, time and order are then
                                                                    // set, and the stored injections replayed.
                                                                    Calibration theCalibration = CalibrationManager.GetUniqueInstance().theCalibrationFactory.GetCalibration(crgo1.theReagent, calibratorInRack, crgo1.theReagent.theReagentType.theLinearityInterval);
                                                                    theCalibration.IdentifierInDB = rdr2.GetInt32(rdr2.GetOrdinal("ID"));
                                                                    theCalibration.timestamp = timestamp;
                                                                    theCalibration.calibrationOrder = rdr2.GetInt32(rdr2.GetOrdinal("CalibrationOrder"));

                                                                    // Traverse each injection calculated during this calibration...
                                                                    using (IDataReader rdr3 = theIscusDBAdmin.GetCalibrationInjection(theCalibration.IdentifierInDB))
                                                                    {
                                                                        while (rdr3.Read())
                                                                        {
                                                                            int injectionId = rdr3.GetInt32(rdr3.GetOrdinal("ID")); // Not used...
                                                                            int waterLevel = rdr3.GetInt32(rdr3.GetOrdinal("WaterValue"));
                                                                            int offset = rdr3.GetInt32(rdr3.GetOrdinal("Offset"));
                                                                            bool approved = rdr3.GetBoolean(rdr3.GetOrdinal("Approved"));
                                                                            double A = rdr3.GetDouble(rdr3.GetOrdinal("A"));
                                                                            double B = rdr3.GetDouble(rdr3.GetOrdinal("B"));
                                                                            double C = rdr3.GetDouble(rdr3.GetOrdinal("C"));
                                                                            double D = rdr3.GetDouble(rdr3.GetOrdinal("D"));
                                                                            double Res2Sum = rdr3.GetDouble(rdr3.GetOrdinal("Res2Sum"));
                                                                            // The Blank flag routes each stored injection to the
                                                                            // blank or the calibrator list. The coefficients and
                                                                            // residual sum are narrowed to float.
                                                                            if (rdr3.GetBoolean(rdr3.GetOrdinal("Blank")))
                                                                            {
                                                                                theCalibration.AddBlankInjectionCalculated(approved, (float)A, (float)B, (float)C, (float)D, (float)Res2Sum);
                                                                            }
                                                                            else
                                                                            {
                                                                                theCalibration.AddCalibratorInjectionCalculated(approved, (float)A, (float)B, (float)C, (float)D, (float)Res2Sum);
                                                                            }

                                                                        }
                                                                    }

                                                                    // Added to the reagent found for this bottle.
                                                                    crgo1.theReagent.AddCalibration(theCalibration);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Called once per loaded rack, after any calibrations were
                                        // attached.
                                        theRackManager.DispatchRackInjectedInformation(theRack);
                                    }
                                }


                                // Temporary hack to get access to one specific "Rack" with no space on it.
                                if (holder.CodeAndShellOrder == 0)
                                {
                                    // Holder code 0 gets a rack without bottle or vial positions,
                                    // carrying only the washbin locations read earlier, and the
                                    // rack manager is told about it.
                                    Rack rack = new Rack();
                                    rack.fWashBinLocation = wbl;
                                    rack.fAboveWashBinLocation = awbl;
                                    holder.AttachRack(rack);
                                    theRackManager.DispatchRackInjectedInformation(rack);
                                }
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }
                finally
                {
                    theIscusDBAdmin.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Builds a Rack from its type code. With lookForReagentSet it builds a ReagentSet carrying
        /// calibrators, reagent composites and service composites, and restores stored volumes and
        /// state when the set was seen before. Without it, a plain Rack gets vial and bottle
        /// positions. Returns null for an unknown type code, or for a set with a disabled analyte.
        /// </summary>
        private Rack DoGetRack(out bool oldRackFound, uint rackCode, uint uniqueNo, DateTime expireDate, bool lookForReagentSet)
        {
            Rack theRack;
            // The ReagentSet carries the individual code and expiry date used both for the cache
            // comparison and as the key of its stored rows.
            if (lookForReagentSet)
            {
                theRack = new ReagentSet();
                ((ReagentSet)theRack).IndividualCode = uniqueNo;
                ((ReagentSet)theRack).ExpireDate = expireDate;
            }
            else
            {
                theRack = new Rack();
            }

            theRack.TypeCode = rackCode;

            oldRackFound = false;
            if (lookForReagentSet)
            {
                // Look for fast exit, due to last returned ReagentSet is correct one...
                if (lastReturnedReagentSet != null)
                {
                    // Equality is decided by ReagentSet.Equals against the freshly built probe. If
                    // it reports equal, the cached object is returned with oldRackFound true and
                    // no database access.
                    if (lastReturnedReagentSet.Equals(theRack))
                    {
                        oldRackFound = true;
                        return lastReturnedReagentSet;
                    }
                }
            }

            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("RackType", "Code", SqlDbType.Int, (int)rackCode))
                {
                    try
                    {
                        // An unknown type code clears the cache and returns null.
                        if (!rdr.Read())
                        {
                            lastReturnedReagentSet = null;
                            return null;
                        }
                        theRack.IsProductionRack = rdr.GetBoolean(rdr.GetOrdinal("ProductionRack"));
                        // A matching stored set row marks the set as seen before and restores its
                        // first usage, mixing and piercing flags; oldRackFound gates the volume
                        // restores below.
                        if (lookForReagentSet)
                            using (IDataReader rdr2 = theIscusDBAdmin.GetRack((int)rackCode, (int)uniqueNo, expireDate))
                            {
                                // Should return a row, since it was requested of the ReagentSet table...
                                try
                                {
                                    if (rdr2.Read())
                                    {
                                        oldRackFound = true;
                                        if (theRack is ReagentSet)
                                        {
                                            ((ReagentSet)theRack).FirstUsage = rdr2.GetDateTime(rdr2.GetOrdinal("StartUsage"));
                                        }

                                        theRack.HasBeenMixed = rdr2.GetBoolean(rdr2.GetOrdinal("HasBeenMixed"));
                                        theRack.HasBeenPierced = rdr2.GetBoolean(rdr2.GetOrdinal("HasBeenPierced"));
                                    }
                                }
                                finally
                                {
                                    rdr2.Close();
                                }


                            }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }

                // Calibrators are read before reagent composites, because a new reagent only loads
                // stored calibrations when the rack already has a calibrator location.
                if (lookForReagentSet)
                {
                    // Deal with the RackTypes calibrators...
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("RackTypeCalibratorTypeLnk", "RackType", SqlDbType.Int, rackCode))
                    {
                        try
                        {
                            while (rdr.Read())
                            {
                                string calibratorType = rdr.GetString(rdr.GetOrdinal("CalibratorType"));
                                CalibratorType calType = CalibratorType.GetCalibratorTypeFromCode(calibratorType);
                                AbstractSynthesizedSolution calibrator;
                                // Auto-control types become AutoControlSample, others Calibrator;
                                // the location class below follows the same flag.
                                if (calType.IsAutoControl)
                                {
                                    calibrator = new MILEDEX.AutoControlSamples.AutoControlSample();
                                }
                                else
                                {
                                    calibrator = new Calibrator();
                                }

                                calibrator.theCalibratorType = CalibratorType.GetCalibratorTypeFromCode(calibratorType);

                                // Try to load info about used remaining volume...
                                if (oldRackFound)
                                {
                                    // A set seen before restores the stored remaining volume; when
                                    // nothing is stored, it starts at the type's full capacity.
                                    object remVol = theIscusDBAdmin.GetSynthesizedSolutionRemainingVolume((int)rackCode, (int)uniqueNo, expireDate, calibratorType);
                                    if ((remVol != DBNull.Value) && (remVol != null))
                                    {
                                        uint remainingVolume = (uint)(int)remVol;
                                        calibrator.SetRemainingVolume(remainingVolume);
                                    }
                                    else
                                    {
                                        // Set to capacity
                                        calibrator.SetRemainingVolume(calibrator.theCalibratorType.Capacity);
                                    }
                                }
                                else
                                {
                                    calibrator.SetRemainingVolume(calibrator.theCalibratorType.Capacity);
                                }

                                // XYZPosition
                                int idValue = rdr.GetInt32(rdr.GetOrdinal("XYZPosition"));
                                // The location subclass matches the solution chosen above, so the
                                // casts when attaching agree.
                                GenericBottleLocation calibratorLocation;
                                if (calibrator.theCalibratorType.IsAutoControl)
                                {
                                    calibratorLocation = new AutoControlLocation();
                                }
                                else
                                {
                                    calibratorLocation = new CalibratorLocation();
                                }
                                UpdateXYZPosition(calibratorLocation, idValue);

                                // (Create and set) SensorPosition
                                idValue = rdr.GetInt32(rdr.GetOrdinal("PierceXYZPosition"));
                                // The piercing position is a separate XYZPosition row referenced
                                // by PierceXYZPosition.
                                SensorPosition piercingPosition = new SensorPosition();
                                calibratorLocation.PiercingPosition = piercingPosition;
                                UpdateXYZPosition(piercingPosition, idValue);

                                // Auto-control pairs and calibrator pairs go to separate attach
                                // methods on the rack.
                                if (calibrator.theCalibratorType.IsAutoControl)
                                {
                                    theRack.AttachAutoControl((AutoControlLocation)calibratorLocation, (MILEDEX.AutoControlSamples.AutoControlSample)calibrator);
                                }
                                else
                                {
                                    theRack.AttachCalibrator((CalibratorLocation)calibratorLocation, (Calibrator)calibrator);
                                }
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }

                    // Deal with the RackTypes ReagentCompositeType's...
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("RackTypeReagentCompositeTypeLnk", "RackType", SqlDbType.Int, rackCode))
                    {
                        try
                        {
                            while (rdr.Read())
                            {
                                // Fetch the ReagentType and locate the corresponding 
                                // Reagent (if it exists). If not create a new reagent 
                                // and add it to the rack "theReagents"
                                string reagentComopositeName = rdr.GetString(rdr.GetOrdinal("ReagentCompositeType"));
                                // The composite's reagent type is looked up by a single-value
                                // query, since this link table names only the composite type.
                                string reagentType = (string)theIscusDBAdmin.GetSingle("ReagentCompositeType", "ReagentType", "ReagentCompositeTypeName", SqlDbType.NVarChar, 50, reagentComopositeName);

                                // Several composites of one reagent type share one Reagent; only
                                // the first creates it and loads its calibrations.
                                Reagent reagent = theRack.GetReagent(reagentType);
                                if (reagent == null)
                                {
                                    reagent = new Reagent();
                                    reagent.theReagentType = ReagentType.GetReagentTypeFromCode(reagentType);
                                    if (lookForReagentSet)
                                    {
                                        // Only the first calibrator location is used; a rack
                                        // without any gets a reagent with no loaded calibrations.
                                        if (theRack.fCalibratorLocations.Count > 0)
                                        {
                                            CalibratorLocation theCalLoc = theRack.fCalibratorLocations[0];
                                            CannulaStop.Calibrator calibrator = theCalLoc.calibrator;
                                            // Calibrations stored for this exact set, identified
                                            // by type, individual code and expire date, and for
                                            // this reagent type.
                                            using (IDataReader rdr3 = theIscusDBAdmin.GetCalibration((int)rackCode, (int)uniqueNo, expireDate, reagentType))
                                            {
                                                // Each row returned is a uniqe Calibration (or patient calibration...).
                                                while (rdr3.Read())
                                                {
                                                    Calibration theCalibration = CalibrationManager.GetUniqueInstance().theCalibrationFactory.GetCalibration(reagent, calibrator, reagent.theReagentType.theLinearityInterval);
                                                    theCalibration.IdentifierInDB = rdr3.GetInt32(rdr3.GetOrdinal("ID"));
                                                    theCalibration.timestamp = rdr3.GetDateTime(rdr3.GetOrdinal("CalibrationTime"));
                                                    theCalibration.calibrationOrder = rdr3.GetInt32(rdr3.GetOrdinal("CalibrationOrder"));

                                                    using (IDataReader rdr4 = theIscusDBAdmin.GetCalibrationInjection(theCalibration.IdentifierInDB))
                                                    {
                                                        // Traverse each injection calculated during this calibration...
                                                        while (rdr4.Read())
                                                        {
                                                            int injectionId = rdr4.GetInt32(rdr4.GetOrdinal("ID")); // Not used...
                                                            int waterLevel = rdr4.GetInt32(rdr4.GetOrdinal("WaterValue"));
                                                            int offset = rdr4.GetInt32(rdr4.GetOrdinal("Offset"));
                                                            bool approved = rdr4.GetBoolean(rdr4.GetOrdinal("Approved"));
                                                            double A = rdr4.GetDouble(rdr4.GetOrdinal("A"));
                                                            double B = rdr4.GetDouble(rdr4.GetOrdinal("B"));
                                                            double C = rdr4.GetDouble(rdr4.GetOrdinal("C"));
                                                            double D = rdr4.GetDouble(rdr4.GetOrdinal("D"));
                                                            double Res2Sum = rdr4.GetDouble(rdr4.GetOrdinal("Res2Sum"));
                                                            if (rdr4.GetBoolean(rdr4.GetOrdinal("Blank")))
                                                            {
                                                                theCalibration.AddBlankInjectionCalculated(approved, (float)A, (float)B, (float)C, (float)D, (float)Res2Sum);
                                                            }
                                                            else
                                                            {
                                                                theCalibration.AddCalibratorInjectionCalculated(approved, (float)A, (float)B, (float)C, (float)D, (float)Res2Sum);
                                                            }
                                                        }
                                                    }

                                                    // Each stored calibration is added in reader order
                                                    // with its injections already replayed.
                                                    reagent.AddCalibration(theCalibration);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Should be defined as a method if more in need of retrieving this...
                                int priority = rdr.GetInt32(rdr.GetOrdinal("Priority"));
                                // Convert.ToByte throws OverflowException for values outside 0 to
                                // 255.
                                reagent.CalibrationPriority = System.Convert.ToByte(priority);

                                // Make all into ReagentCompositeLocation as these are about to be updated...
                                int idValue = rdr.GetInt32(rdr.GetOrdinal("XYZPosition"));

                                ReagentComposite reagentComposite = new ReagentComposite();
                                reagentComposite.theReagentCompositeType = ReagentCompositeType.GetReagentCompositeTypeFromCode(reagentComopositeName);

                                // Starts at full capacity; a set seen before then takes the stored
                                // volume, or gets a row added with that full volume when none
                                // exists yet.
                                reagentComposite.SetRemainingVolume(reagentComposite.theReagentCompositeType.Capacity);
                                if (oldRackFound)
                                {
                                    // Try to load info about used remaining volume...
                                    object remVol = theIscusDBAdmin.GetReagentCompositeRemainingVolume((int)rackCode, (int)uniqueNo, expireDate, reagentComposite.theReagentCompositeType.Code);
                                    if ((remVol != DBNull.Value) && (remVol != null))
                                    {
                                        uint remainingVolume = (uint)(int)remVol;
                                        reagentComposite.SetRemainingVolume(remainingVolume);
                                    }
                                    else
                                    {
                                        theIscusDBAdmin.AddReagentComposite(reagentComposite.theReagentCompositeType.Code, (int)rackCode, (int)uniqueNo, expireDate, (int)reagentComposite.RemainingVolume); // Will only be added if it has a RackHolderRow...
                                    }

                                }

                                ReagentCompositeLocation compositeLocation = new ReagentCompositeLocation();
                                // Composite positions, like calibrator positions, come from
                                // XYZPosition rows referenced by ID.
                                UpdateXYZPosition(compositeLocation, idValue);

                                // SensorPosition
                                idValue = rdr.GetInt32(rdr.GetOrdinal("PierceXYZPosition"));
                                SensorPosition piercingPosition = new SensorPosition();
                                compositeLocation.PiercingPosition = piercingPosition;
                                UpdateXYZPosition(piercingPosition, idValue);
                                // Ties reagent, location and composite together on the rack.
                                theRack.AttachReagentComposite(reagent, compositeLocation, reagentComposite);
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }

                    // Service composites are bottles whose meaning comes from CompositeType plus
                    // the optional TypeExtra1 and TypeExtra2 strings; null extras become empty
                    // strings.
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("ServiceCompositeType", "RackType", SqlDbType.Int, rackCode))
                    {
                        try
                        {
                            while (rdr.Read())
                            {
                                int value = rdr.GetInt32(rdr.GetOrdinal("XYZPosition"));

                                ServiceCompositeLocation serviceLocation = new ServiceCompositeLocation();
                                UpdateXYZPosition(serviceLocation, value);

                                // If Service composite is really a composite, then extract the corrsponding
                                // Reagent or Calibrator, else create the corrsponding "fake" composite type...

                                // Try to find the composite solutions for this service composite...
                                string compositeSolution = rdr.GetString(rdr.GetOrdinal("CompositeType")); // extra1
                                int typeExtraOrdinal = rdr.GetOrdinal("TypeExtra1");
                                string typeExtra1 = "";
                                if (!rdr.IsDBNull(typeExtraOrdinal))
                                {
                                    typeExtra1 = rdr.GetString(typeExtraOrdinal);
                                }
                                typeExtraOrdinal = rdr.GetOrdinal("TypeExtra2");
                                string typeExtra2 = "";
                                if (!rdr.IsDBNull(typeExtraOrdinal))
                                {
                                    typeExtra2 = rdr.GetString(typeExtraOrdinal);
                                }

                                // CleaningFluid takes its fluid type from TypeExtra1; a value
                                // other than the two names leaves the default fluid type.
                                if (compositeSolution.Equals("CleaningFluid"))
                                {
                                    CleaningFluid cleaningFluid = new CleaningFluid();
                                    if (typeExtra1.Equals("Hypoclorite"))
                                    {
                                        cleaningFluid.FluidType = CannulaStop.CleaningFluid.CleaningFluidType.cftHypoclorite;
                                    }
                                    else if (typeExtra1.Equals("NitricAcid"))
                                    {
                                        cleaningFluid.FluidType = CannulaStop.CleaningFluid.CleaningFluidType.cftNitricAcid;
                                    }

                                    theRack.AttachServiceComposite(cleaningFluid, serviceLocation);
                                }
                                else
                                {
                                    ProductionTestComposite serviceComposite = new ProductionTestComposite();
                                    // Names not listed leave theTestComposite at its default, but
                                    // the composite is still attached at the end.
                                    switch (compositeSolution)
                                    {
                                        case "Amidoblack":
                                            serviceComposite.theTestComposite = TestComposite.testCompositeAmidoBlack;
                                            break;
                                        case "NO2":
                                            serviceComposite.theTestComposite = TestComposite.testCompositeNO2;
                                            break;
                                        case "H2O":
                                            serviceComposite.theTestComposite = TestComposite.testCompositeH2O;
                                            break;
                                        // Builds a reagent of type TypeExtra1 with one full
                                        // composite of type TypeExtra2, placed at the service
                                        // location's coordinates and sensor steps.
                                        case "GlucoseReag":
                                            serviceComposite.theTestComposite = TestComposite.testCompositeGlucoseReagent;
                                            Reagent theReagent = new Reagent();
                                            theReagent.theReagentType = ReagentType.GetReagentTypeFromCode(typeExtra1);

                                            serviceComposite.actualReagent = theReagent;
                                            ReagentComposite theComposite = new ReagentComposite();

                                            theComposite.theReagentCompositeType = ReagentCompositeType.GetReagentCompositeTypeFromCode(typeExtra2);

                                            theComposite.SetRemainingVolume(theComposite.theReagentCompositeType.Capacity);
                                            theReagent.theReagentComposite.Add(theComposite);
                                            theComposite.theRack = theRack;

                                            ReagentCompositeLocation aPos = new ReagentCompositeLocation();
                                            aPos.SetPositionXZReaHatch(serviceLocation);
                                            aPos.SetStepsAfterSensor(serviceLocation.StepsAfterSensor);

                                            theComposite.SampleLocation = aPos;
                                            aPos.theReagentComposite = theComposite;
                                            break;
                                        case "H2O_limited":
                                            serviceComposite.theTestComposite = TestComposite.testCompositeH2O_LimitedVolume;
                                            break;

                                        // Builds a calibrator of type TypeExtra1 at the service
                                        // location; unlike the rack's own calibrators its volume
                                        // is not set here.
                                        case "Calibrator":
                                            {
                                                serviceComposite.theTestComposite = TestComposite.testCompositeCalibrator;
                                                CalibratorLocation calibratorLocation = new CalibratorLocation();
                                                calibratorLocation.SetPositionXZReaHatch(serviceLocation);
                                                calibratorLocation.SetStepsAfterSensor(serviceLocation.StepsAfterSensor);
                                                CannulaStop.Calibrator aCalibrator = new Calibrator();
                                                aCalibrator.theCalibratorType = CalibratorType.GetCalibratorTypeFromCode(typeExtra1);

                                                aCalibrator.theRack = theRack;

                                                aCalibrator.SampleLocation = calibratorLocation;
                                                calibratorLocation.calibrator = aCalibrator;
                                                serviceComposite.actualCalibrator = aCalibrator;
                                                break;
                                            }

                                        default:
                                            break;


                                    }
                                    theRack.AttachServiceComposite(serviceComposite, serviceLocation);
                                }
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }
                else
                {
                    // The plain rack path: vial locations and bottle positions keyed by rack type
                    // only; uniqueNo and expireDate are not used here.
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("VialLocation", "RackType", SqlDbType.Int, rackCode))
                    {
                        try
                        {

                            while (rdr.Read())
                            {
                                int idValue = rdr.GetInt32(rdr.GetOrdinal("XYZPosition"));
                                bool isControl = rdr.GetBoolean(rdr.GetOrdinal("IsControl"));
                                // IsControl is fixed when the vial location is created.
                                VialLocation vialLocation = new VialLocation(isControl);
                                theRack.fVialLocations.Add(vialLocation);
                                UpdateXYZPosition(vialLocation, idValue);
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }

                    // The bottle positions...
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("BottlePosition", "RackType", SqlDbType.Int, rackCode))
                    {
                        try
                        {
                            while (rdr.Read())
                            {
                                BottlePosition position = new BottlePosition();

                                int idValue = rdr.GetInt32(rdr.GetOrdinal("XYZPosition"));
                                UpdateXYZPosition(position, idValue);
                                position.BlockedByReagentSet = rdr.GetBoolean(rdr.GetOrdinal("BlockedByReagentSet"));

                                SensorPosition piercingPosition = new SensorPosition();
                                position.PiercingPosition = piercingPosition;
                                int pierceValue = rdr.GetInt32(rdr.GetOrdinal("PierceXYZPosition"));
                                UpdateXYZPosition(piercingPosition, pierceValue);
                                // The byte cast keeps only the low eight bits of the stored
                                // priority.
                                position.Priority = (byte)rdr.GetInt32(rdr.GetOrdinal("Priority"));
                                int remainingVolume = rdr.GetInt32(rdr.GetOrdinal("RemainingVolume"));
                                int startUsageOrdinal = rdr.GetOrdinal("StartUsage");
                                // A bottle with no stored start usage is treated as starting now.
                                if (!rdr.IsDBNull(startUsageOrdinal))
                                {
                                    position.StartUsage = rdr.GetDateTime(startUsageOrdinal);
                                }
                                else
                                {
                                    position.StartUsage = DateTime.Now;
                                }

                                int compositeTypeOrdinal = rdr.GetOrdinal("CompositeType");
                                int calTypeOrdinal = rdr.GetOrdinal("CalibratorType");
                                ReagentCompositeType compType;
                                CalibratorType calType;
                                // A composite type takes precedence over a calibrator type; a
                                // position with neither is attached as empty.
                                if (!rdr.IsDBNull(compositeTypeOrdinal))
                                {
                                    // Custom reagentComposite in position!
                                    ReagentComposite customComposite = new ReagentComposite();
                                    // StepsAfterSensor for the bottle comes from the composite
                                    // type, as for calibrators below.
                                    compType = ReagentCompositeType.GetReagentCompositeTypeFromCode(rdr.GetString(compositeTypeOrdinal));
                                    customComposite.theReagentCompositeType = compType;
                                    customComposite.SetRemainingVolume((uint)remainingVolume);
                                    customComposite.Timestamp = position.StartUsage;
                                    position.SetStepsAfterSensor((uint)compType.StepsAfterSensor);

                                    string reagentType = (string)theIscusDBAdmin.GetSingle("ReagentCompositeType", "ReagentType", "ReagentCompositeTypeName", SqlDbType.NVarChar, 50, compType.Code);
                                    Reagent reagent = theRack.GetReagent(reagentType);
                                    // The bottle's priority and start usage are copied to a new
                                    // reagent, with insertion time set to now.
                                    if (reagent == null)
                                    {
                                        reagent = new Reagent();
                                        reagent.theReagentType = ReagentType.GetReagentTypeFromCode(reagentType);
                                        reagent.CalibrationPriority = position.Priority;
                                        reagent.InsertionTime = DateTime.Now;
                                        reagent.SealBreakageTime = position.StartUsage;
                                    }

                                    theRack.AttachCustomBottle(reagent, position, customComposite);
                                }
                                else if (!rdr.IsDBNull(calTypeOrdinal))
                                {
                                    // Custom calibrator in position!
                                    string calTypeString = rdr.GetString(calTypeOrdinal);
                                    calType = CalibratorType.GetCalibratorTypeFromCode(calTypeString);
                                    position.SetStepsAfterSensor((uint)calType.StepsAfterSensor);
                                    if (calType.IsAutoControl)
                                    {
                                        MILEDEX.AutoControlSamples.AutoControlSample acs = new MILEDEX.AutoControlSamples.AutoControlSample();
                                        acs.theCalibratorType = calType;
                                        acs.SetRemainingVolume((uint)remainingVolume);
                                        acs.Timestamp = position.StartUsage;
                                        // Auto-control bottles take the machine's lot for
                                        // "ControlSamples".
                                        acs.LotNumber = Machine.GetUniqueInstance().GetLotForReagent("ControlSamples");
                                        theRack.AttachCustomBottle(null, position, acs);
                                    }
                                    else
                                    {
                                        Calibrator custCali = new Calibrator();
                                        custCali.theCalibratorType = calType;
                                        custCali.SetRemainingVolume((uint)remainingVolume);
                                        custCali.Timestamp = position.StartUsage;
                                        theRack.AttachCustomBottle(null, position, custCali);
                                    }
                                }
                                else
                                {
                                    position.PresentSolution = null;
                                    theRack.AttachCustomBottle(null, position, null);
                                }
                                if (position.PresentSolution != null)
                                {
                                    // Update the confirmation that vial detector has detected vial setting...
                                    Machine.GetUniqueInstance().theVialDetector.SetInitalBottlePresence(position.BottleNumber, true);
                                }
                                // HasBeenPierced is set after attachment, for every bottle
                                // position including empty ones.
                                position.HasBeenPierced = rdr.GetBoolean(rdr.GetOrdinal("HasBeenPierced"));
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }

            if (lookForReagentSet)
            {
                if (theRack != null)
                {
                    // Only reagent sets are filtered: if any reagent's analyte is disabled under
                    // the machine's usage filter, the whole set becomes null.
                    int theFilter = Machine.GetUniqueInstance().UsageFilter;
                    foreach (Reagent r in theRack.theReagents)
                    {
                        if (!r.theReagentType.theAnalyte.Enabled(theFilter))
                        {
                            // Disabled
                            theRack = null;
                            break;
                        }
                    }
                }
            }
            if (lookForReagentSet)
            {
                // The cache is overwritten on every reagent set lookup, including with null, so a
                // rejected set is re-read in full next time.
                lastReturnedReagentSet = theRack as ReagentSet;
            }
            return theRack;
        }

        internal Rack GetRack(uint rackCode)
        {
            bool oldRackFound;
            // Passes 0 and DateTime(0) for the individual code and expiry, which the plain rack
            // path does not read.
            return DoGetRack(out oldRackFound, rackCode, 0, new DateTime(0), false);
        }

        internal Rack GetRack(out bool oldRackFound, uint rackCode, uint uniqueNo, DateTime expireDate)
        {
            // Goes through the cache and restores stored state; oldRackFound reports whether the
            // set was cached or already had a stored row.
            return DoGetRack(out oldRackFound, rackCode, uniqueNo, expireDate, true);
        }


        internal void SaveRackStatus(int rackType, int individualCode, DateTime expireDate, string machine, DateTime startUsage, bool hasBeenMixed, bool hasBeenPierced)
        {
            // Forwards the set's identity and state for the handler to store.
            theIscusDBAdmin.SaveRackStatus(rackType, individualCode, expireDate, machine, startUsage, hasBeenMixed, hasBeenPierced);
        }

        internal void UpdateReagentCompositeRemainingVolume(int rackType, int individualCode, DateTime expireDate, string reagentCompositeType, int remainingVolume)
        {
            // The set is identified by type, individual code and expire date together with the
            // composite type name.
            theIscusDBAdmin.UpdateReagentCompositeRemainingVolume(rackType, individualCode, expireDate, reagentCompositeType, remainingVolume);
        }

        internal void UpdateReagentType(string reagentTypeName, bool useExtremeMax)
        {
            // Forwards to the handler.
            theIscusDBAdmin.UpdateReagentType(reagentTypeName, useExtremeMax);
        }

        internal void UpdateInitialBlankMin(string reagentTypeName)
        {
            theIscusDBAdmin.UpdateInitialBlankMin(reagentTypeName);
        }

        internal void UpdateInitialBlankMax(string reagentTypeName, int value)
        {
            // The value is passed as an int.
            theIscusDBAdmin.UpdateInitialBlankMax(reagentTypeName, value);
        }

        internal void UpdateBlankSlopeMax(string reagentTypeName, double blankSlopeMax)
        {
            theIscusDBAdmin.UpdateBlankSlopeMax(reagentTypeName, blankSlopeMax);
        }


        internal void UpdateBlankSlopeMin(string reagentTypeName, double blankSlopeMin)
        {
            theIscusDBAdmin.UpdateBlankSlopeMin(reagentTypeName, blankSlopeMin);
        }

        internal void UpdateCalibratorRemainingVolume(int rackType, int individualCode, DateTime expireDate, string calibratorType, int remainingVolume)
        {
            // Same key as the composite volume update, naming the calibrator type instead.
            theIscusDBAdmin.UpdateCalibratorRemainingVolume(rackType, individualCode, expireDate, calibratorType, remainingVolume);
        }

        internal void UpdateLowControlsConstraints()
        {
            theIscusDBAdmin.UpdateLowControlsConstraints();
        }

        public void UpdateCalibratorConstraint(string reagentTypeName, string linearityInterval, double min, double max)
        {
            // Constraint is identified by reagent type and linearity interval name.
            theIscusDBAdmin.UpdateCalibratorConstraint(reagentTypeName, linearityInterval, min, max);
        }

        internal void UpdateLinearityLimit(string reagentTypeName, string li, double value)
        {
            theIscusDBAdmin.UpdateLinearityLimit(reagentTypeName, li, value);
        }

        internal void UpdateDetectionLimit(string reagentTypeName, string li, double value)
        {
            theIscusDBAdmin.UpdateDetectionLimit(reagentTypeName, li, value);
        }

        // Detection limit is needed for sanity checking when downloading
        internal double GetDetectionLimit(string reagentTypeName, string li)
        {
            // Forwards to the handler.
            return theIscusDBAdmin.GetDetectionLimit(reagentTypeName, li);
        }

        internal StringBuilder GetDetectionLimits(string linearityIntervalOrAnalyte)
        {
            return theIscusDBAdmin.GetDetectionLimits(linearityIntervalOrAnalyte);
        }

        internal StringBuilder GetDetectionLimits()
        {
            return theIscusDBAdmin.GetDetectionLimits();
        }

        internal void UpdateCalibrationInterval(string reagentTypeName, TimeSpan calibrationInterval, TimeSpan maxAllowedCalibrationInterval)
        {
            // Both intervals go to the handler together.
            theIscusDBAdmin.UpdateCalibrationInterval(reagentTypeName, calibrationInterval, maxAllowedCalibrationInterval);
        }

        internal void UpdateSpecifiedZPosition(string positionName, int zPosition)
        {
            theIscusDBAdmin.UpdateSpecifiedZPosition(positionName, zPosition);
        }

        internal void UpdateWashBinZPosition(int washBinZ)
        {
            theIscusDBAdmin.UpdateWashBinZPosition(washBinZ);
        }

        internal void UpdateReagentZPosition(int reagentNr, int reagentZPos)
        {
            // Forwards to the handler.
            theIscusDBAdmin.UpdateReagentZPosition(reagentNr, reagentZPos);
        }

        internal void UpdateInitialAbsorbanceBlankMin(string reagentType, int blankMin)
        {
            theIscusDBAdmin.UpdateInitialAbsorbanceBlankMin(reagentType, blankMin);
        }

        internal void UpdateReagentVolumes(string reagentType, int sampleVolume, int reagentVolume)
        {
            // This overload has no linearity interval; the next one narrows the update to one
            // interval.
            theIscusDBAdmin.UpdateReagentVolumes(reagentType, sampleVolume, reagentVolume);
        }

        internal void UpdateReagentVolumes(string reagentType, string linearityinterval, int sampleVolume, int reagentVolume)
        {
            theIscusDBAdmin.UpdateReagentVolumes(reagentType, linearityinterval, sampleVolume, reagentVolume);
        }

        internal int[] GetSampleReagentVolumes(string reagentType, string linearityinterval)
        {
            // Returns the handler's array unchanged.
            return theIscusDBAdmin.GetSampleReagentVolumes(reagentType, linearityinterval);
        }

        internal StringBuilder GetSampleReagentVolumes(string linearityIntervalOrAnalyte)
        {
            return theIscusDBAdmin.GetSampleReagentVolumes(linearityIntervalOrAnalyte);
        }

        internal StringBuilder GetSampleReagentVolumes()
        {
            return theIscusDBAdmin.GetSampleReagentVolumes();
        }

        internal void UpdateReagentCapacity(string reagentType, uint capacity)
        {
            theIscusDBAdmin.UpdateReagentCapacity(reagentType, capacity);
        }

        internal void SetGlucoseDelay(uint delay)
        {
            theIscusDBAdmin.SetGlucoseDelay(delay);
        }

        internal uint GetGlucoseDelay()
        {
            return theIscusDBAdmin.GetGlucoseDelay();
        }

        internal uint GetPyruvatePreclinicalLinearityLimit()
        {
            return theIscusDBAdmin.GetPyruvatePreclinicalLinearityLimit();
        }

        internal void SetPyruvatePreclinicalLinearityLimit(uint level)
        {
            theIscusDBAdmin.SetPyruvatePreclinicalLinearityLimit(level);
        }

        internal void SetLactateCalibratorResponseUpperLimit(double upperLimit)
        {
            theIscusDBAdmin.SetLactateCalibratorResponseUpperLimit(upperLimit);
        }

        internal void SetReagentsLife(int life)
        {
            // Applies the same life to six reagent type names listed here; any other reagent type
            // is not changed.
            theIscusDBAdmin.SetReagentLife("GlucoseReagent", life);
            theIscusDBAdmin.SetReagentLife("LactateReagent", life);
            theIscusDBAdmin.SetReagentLife("PyruvateReagent", life);
            theIscusDBAdmin.SetReagentLife("GlycerolReagent", life);
            theIscusDBAdmin.SetReagentLife("GlutamateReagent", life);
            theIscusDBAdmin.SetReagentLife("UreaReagent", life);
        }

        internal int GetReagentLife(string reagentType)
        {
            // Pick life from one row only... 
            long lifeTicks = (long)theIscusDBAdmin.GetSingle("ReagentTypeLinearityData", "Life", "ReagentTypeName", SqlDbType.NVarChar, 50, reagentType);
            TimeSpan life = TimeSpan.FromTicks(lifeTicks);
            return life.Days;
        }

        internal void SaveRackHolderStatus(RackHolder aRackHolder)
        {
            // A ReagentSet saves its identity on the holder; a plain rack writes nothing; an empty
            // holder gets its rack cleared.
            if (aRackHolder.theRack != null)
            {
                if (aRackHolder.theRack is ReagentSet)
                {
                    theIscusDBAdmin.UpdateRackHolder((int)aRackHolder.CodeAndShellOrder, (int)((ReagentSet)aRackHolder.theRack).TypeCode, (int)((ReagentSet)aRackHolder.theRack).IndividualCode, ((ReagentSet)aRackHolder.theRack).ExpireDate);
                }
            }
            else
            {
                theIscusDBAdmin.UpdateRackHolder((int)aRackHolder.CodeAndShellOrder);
            }
        }


        //-------------------------------------------------------------------------
        // XYZPosition table

        private void UpdateXYZPosition(CannulaStop.XYZPosition thePosition, int xyzPositionID)
        {
            // Loads one XYZPosition row into an existing position object by ID. It records the ID,
            // registers the object in the global known-points list if not already there, and sets
            // each optional coordinate's active flag from whether its column is null.
            thePosition.DatabaseIdentity = xyzPositionID;

            // The Contains check keeps the same object from being added twice when a position is
            // reloaded.
            if (!CannulaStop.XYZPosition.AllKnownPoints_CAUTION_USE_ONLY_IN_SERVICE_MODE.Contains(thePosition))
            {
                CannulaStop.XYZPosition.AllKnownPoints_CAUTION_USE_ONLY_IN_SERVICE_MODE.Add(thePosition);
            }

            Machine theMachine = Machine.GetUniqueInstance();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("XYZPosition", "ID", SqlDbType.Int, xyzPositionID))
                {
                    try
                    {
                        // A missing row raises a DBError through the machine's error handler.
                        if (!rdr.Read())
                        {
                            IscusErrors.DBError aDBError = new IscusErrors.DBError();
                            theMachine.theErrorHandler.AddErrorReport(aDBError, this, 0);
                        }
                        // XPos is read without a null check.
                        thePosition.SetXPosition((uint)rdr.GetInt32(rdr.GetOrdinal("XPos")));
                        int ordinal = rdr.GetOrdinal("Name");
                        if (rdr.IsDBNull(ordinal))
                        {
                            thePosition.Name = null;
                        }
                        else
                        {
                            thePosition.Name = rdr.GetString(ordinal);
                        }

                        ordinal = rdr.GetOrdinal("ZPos");
                        thePosition.ZPositionActive = !rdr.IsDBNull(ordinal);
                        if (thePosition.ZPositionActive)
                        {
                            thePosition.SetZPosition((uint)rdr.GetInt32(ordinal));
                        }

                        ordinal = rdr.GetOrdinal("ReaPos");
                        thePosition.ReaPositionActive = !rdr.IsDBNull(ordinal);
                        if (thePosition.ReaPositionActive)
                        {
                            thePosition.SetReaPosition((uint)rdr.GetInt32(ordinal));
                        }

                        ordinal = rdr.GetOrdinal("HatchPos");
                        thePosition.HatchPositionActive = !rdr.IsDBNull(ordinal);
                        if (thePosition.HatchPositionActive)
                        {
                            thePosition.SetHatchPosition((uint)rdr.GetInt32(ordinal));
                        }

                        // Sensor steps are stored only on SensorPosition objects; other position
                        // types ignore the column.
                        if (thePosition is CannulaStop.SensorPosition)
                        {
                            if (!rdr.IsDBNull(rdr.GetOrdinal("StepsAfterSensor")))
                            {
                                ((CannulaStop.SensorPosition)thePosition).SetStepsAfterSensor((uint)rdr.GetInt32(rdr.GetOrdinal("StepsAfterSensor")));
                            }
                        }

                        ordinal = rdr.GetOrdinal("BottlePosition");
                        if (rdr.IsDBNull(ordinal))
                        {
                            // DoGetRack passes BottleNumber to the vial detector's presence
                            // setting.
                            thePosition.BottleNumber = int.MaxValue; // Not ONLY_X on normal rack's - MaxValue seems to be used...
                        }
                        else
                        {
                            thePosition.BottleNumber = rdr.GetInt32(ordinal);
                        }

                        ordinal = rdr.GetOrdinal("VialPosition");
                        if (rdr.IsDBNull(ordinal))
                        {
                            thePosition.VialNumber = int.MaxValue; // Not ONLY_X on normal rack's - MaxValue seems to be used...
                        }
                        else
                        {
                            thePosition.VialNumber = rdr.GetInt32(ordinal);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        //-------------------------------------------------------------------------
        // CatheterLocation table

        internal void AddCatheterLocation(string locationName)
        {
            // Forwards to the handler.
            theIscusDBAdmin.AddCatheterLocation(locationName);
        }

        internal bool DeleteCatheterLocation(string locationName)
        {
            // Any Recording that references this location makes the single-value query return
            // non-null, and the method then returns false without deleting.
            object o = theIscusDBAdmin.GetSingle("Recording", "Admission", "CatheterLocation", SqlDbType.NVarChar, 50, locationName);
            if (o != null)
            {
                // Can't delete location currently used by a recording!
                return false;
            }
            // Deletes by name; true is returned once the delete has been issued.
            theIscusDBAdmin.DeleteFromTable("CatheterLocation", new object[] { "Name" }, new SqlDbType[] { SqlDbType.NVarChar }, new int[] { 50 }, new object[] { locationName });
            return true;
        }

        //-------------------------------------------------------------------------
        // Vial Table

        internal void SetVialType(int vialNumber, bool setToControlSample)
        {
            // Forwards to the handler.
            theIscusDBAdmin.SetVialType(vialNumber, setToControlSample);
        }

        //-------------------------------------------------------------------------
        // Analyte Table

        internal void UpdateAnalyteAnalysisInjections(string analyteName, int noOfInjections)
        {
            // Writes the count for the analyte named; the in-memory Analyte is not updated here.
            theIscusDBAdmin.UpdateTable("Analyte", "AnalysisInjections", "AnalyteName", SqlDbType.Int, SqlDbType.NVarChar, 0, 50, noOfInjections, analyteName);
        }

        internal int GetAnalyteAnalysisInjections(string analyteName)
        {
            // The unboxing cast requires a non-null int; a missing analyte throws rather than
            // returning 0.
            return (int)theIscusDBAdmin.GetSingle("Analyte", "AnalysisInjections", "AnalyteName", SqlDbType.NVarChar, 50, analyteName);
        }

        //-------------------------------------------------------------------------
        // BottlePosition Table

        internal void UpdateBottlePosition_ReagentComposite(int positionNo, string compositeTypeIdCode, DateTime startUsage)
        {
            // The composite type must exist in the loaded list; the new bottle starts at its full
            // capacity.
            ReagentCompositeType type = ReagentCompositeType.GetReagentCompositeTypeFromCode(compositeTypeIdCode);
            if (type == null)
                throw new ApplicationException("This is not a reagent composite");
            this.UpdateBottlePosition_ReagentComposite(positionNo, compositeTypeIdCode, startUsage, (int)type.Capacity);
        }

        internal void UpdateBottlePosition_ReagentComposite(int positionNo, string compositeTypeIdCode, DateTime startUsage, int remainingVolume)
        {
            // The handler takes start usage before the type code.
            theIscusDBAdmin.UpdateBottlePosition_ReagentComposite(positionNo, startUsage, compositeTypeIdCode, remainingVolume);
        }

        internal void UpdateBottlePosition_Calibrator(int positionNo, string calibratorTypeIdCode, DateTime startUsage)
        {
            // Rejects unknown and auto-control types; UpdateBottlePosition_AutoControl accepts
            // only the latter, and both write through the same handler call.
            CalibratorType calType = CalibratorType.GetCalibratorTypeFromCode(calibratorTypeIdCode);
            if ((calType == null) || calType.IsAutoControl)
                throw new ApplicationException("This is not a calibrator");
            int remainingVolume = (int)calType.Capacity;

            theIscusDBAdmin.UpdateBottlePosition_Calibrator(positionNo, startUsage, calibratorTypeIdCode, remainingVolume);
        }

        /// <summary>
        /// Uppdatera locationen med autocontrol med nya tidsstämpeln
        /// </summary>
        internal void UpdateBottlePosition_AutoControl(int positionNo, string calibratorTypeIdCode, DateTime startUsage)
        {
            CalibratorType calType = CalibratorType.GetCalibratorTypeFromCode(calibratorTypeIdCode);
            // Inverse check of the calibrator variant; the bottle starts at full capacity.
            if ((calType == null) || (!calType.IsAutoControl))
                throw new ApplicationException("This is not an auto-control");
            int remainingVolume = (int)calType.Capacity;

            theIscusDBAdmin.UpdateBottlePosition_Calibrator(positionNo, startUsage, calibratorTypeIdCode, remainingVolume);
        }

        internal void UpdateBottlePosition_NoBottle(int positionNo)
        {
            // Clears the position through the handler.
            theIscusDBAdmin.UpdateBottlePosition_Clear(positionNo);
        }

        internal void UpdateBottlePosition_RemainingVolume(int positionNo, int remainingVolume)
        {
            theIscusDBAdmin.UpdateBottlePosition_RemainingVolume(positionNo, remainingVolume);
        }

        internal void UpdateBottlePosition_Pierce(int positionNo, bool hasBeenPierced)
        {
            theIscusDBAdmin.UpdateBottlePosition_Pierce(positionNo, hasBeenPierced);
        }

        internal void UpdateLinearityIntervalForReagentType(ReagentType reagType, LinearityInterval currentLinearityInterval)
        {
            // Stores the interval by name; RefreshReagentTypes rebuilds it from this column.
            theIscusDBAdmin.UpdateTable("ReagentType", "CurrentLinearityInterval", "ReagentTypeName", SqlDbType.NVarChar, SqlDbType.NVarChar, 50, 50, currentLinearityInterval.Name, reagType.Code);
        }

        //-------------------------------------------------------------------------
        // Calibration table

        internal void AddCalibrationInjection(int calibration, bool blankInjection, DateTime injectionTime, uint waterValue, uint offset, uint[] thePoints, uint[] theTimes, bool approved,
            double coeffA, double coeffB, double coeffC, double coeffD, double Res2Sum)
        {
            // Points and times are parallel arrays handed to the handler unchanged.
            theIscusDBAdmin.AddCalibrationInjection(calibration, blankInjection, injectionTime, waterValue, offset, thePoints, theTimes, approved, coeffA, coeffB, coeffC, coeffD, Res2Sum);
        }

        internal void UpdateCalibration(int identityInDB, int calibrationOrder)
        {
            // Forwards to the handler.
            theIscusDBAdmin.UpdateCalibration(identityInDB, calibrationOrder);
        }

        internal int AddCalibration(int rackType, int rackIndividualCode, DateTime expireDate, string reagentType, string linearityInterval, DateTime calibrationTime, int calibrationOrder)
        {
            // Returns the new calibration's database ID; this overload ties it to a rack set.
            return (theIscusDBAdmin.AddCalibration(rackType, rackIndividualCode, expireDate, reagentType, linearityInterval, calibrationTime, calibrationOrder));
        }

        internal int AddCalibration(string reagentType, string linearityInterval, DateTime calibrationTime, int calibrationOrder)
        {
            // Overload without rack identity, returning the new ID.
            return theIscusDBAdmin.AddCalibration(reagentType, linearityInterval, calibrationTime, calibrationOrder);
        }

        internal void SetCalibrationResult(int calibrationDbId, bool success)
        {
            // Success is a bit column keyed by calibration ID.
            theIscusDBAdmin.UpdateTable("Calibration", "Success", "ID", SqlDbType.Bit, SqlDbType.Int, 0, 0, success, calibrationDbId);
        }


        //-------------------------------------------------------------------------
        // CalibratorType table

        internal bool UseCalibrator(uint calibratorType)
        {
            // Forwards to the handler.
            return theIscusDBAdmin.UseCalibrator(calibratorType);
        }

        internal uint GetCalibratorType()
        {
            return theIscusDBAdmin.GetCalibratorType();
        }

        // Patient-Admission
        //-------------------------------------------------------------------------
        // Patient-Admission: Patient
        internal Data.Patient GetPatient(string patientID)
        {
            // Returns the first patient with this ID or null.
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Patient", "PatientID", SqlDbType.NVarChar, 50, patientID))
                {
                    try
                    {
                        if (rdr.Read())
                        {
                            return ReadPatient(rdr);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return null;
        }

        internal Data.Patient[] GetAllPatients()
        {
            // Each patient is marked Final only when all its admissions are closed. The
            // per-patient GetAdmissionsForPatient call runs a separate query with its own
            // open/close pair inside this one.
            theIscusDBAdmin.OpenConnection();
            try
            {
                List<Data.Patient> l = new List<Data.Patient>();
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Patient"))
                {
                    try
                    {
                        Data.Patient thePatient;
                        PatientAdmission[] patAdmissions;
                        // New method: Instead of checking all of event DB, expensive!, do it differently...
                        GC.Collect();
                        while (rdr.Read())
                        {
                            thePatient = new Data.Patient();
                            thePatient.PatientID = rdr.GetString(rdr.GetOrdinal("PatientID"));
                            thePatient.LastName = rdr.GetString(rdr.GetOrdinal("LastName"));
                            thePatient.FirstName = rdr.GetString(rdr.GetOrdinal("FirstName"));
                            // Check the <<closed>> state...
                            thePatient.Final = true;
                            patAdmissions = GetAdmissionsForPatient(thePatient.PatientID);
                            foreach (PatientAdmission pa in patAdmissions)
                            {
                                // One open admission is enough to clear Final; a patient with no
                                // admissions stays Final.
                                if (!(pa.Closed))
                                {
                                    thePatient.Final = false;
                                }
                            }
                            l.Add(thePatient);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
                return l.ToArray();
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        // Patient-Admission: Admission
        internal PatientAdmission[] GetAdmissionsForPatient(string patientID)
        {
            // Admissions in the order the handler's GetAdmissions returns them.
            List<PatientAdmission> l = new List<PatientAdmission>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetAdmissions(patientID))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            l.Add(ReadPatientAdmission(rdr));
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return l.ToArray();
        }

        internal PatientAdmission GetAdmission(int admissionID)
        {
            theIscusDBAdmin.OpenConnection();
            try
            {
                // First match by integer ID or null.
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Admission", "ID", SqlDbType.Int, admissionID))
                {
                    try
                    {
                        if (rdr.Read())
                        {
                            PatientAdmission pa = ReadPatientAdmission(rdr);
                            return pa;
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return null;
        }

        internal PatientAdmission GetAdmission(Guid uniqueID)
        {
            theIscusDBAdmin.OpenConnection();
            try
            {
                // The Guid is wrapped in SqlGuid for the UniqueIdentifier parameter.
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Admission", "UniqueID", SqlDbType.UniqueIdentifier, new SqlGuid(uniqueID)))
                {
                    try
                    {
                        if (rdr.Read())
                        {
                            PatientAdmission pa = ReadPatientAdmission(rdr);
                            return pa;
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return null;
        }

        internal PatientAdmission[] GetAllAdmissions()
        {
            List<PatientAdmission> l = new List<PatientAdmission>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                // Every admission in the table, mapped by ReadPatientAdmission.
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Admission"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            l.Add(ReadPatientAdmission(rdr));
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return l.ToArray();
        }

        internal PatientAdmission[] GetAllAdmissions(string patientID)
        {
            List<PatientAdmission> l = new List<PatientAdmission>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                // Matches the Patient column directly instead of using the handler's
                // GetAdmissions.
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Admission", "Patient", SqlDbType.NVarChar, 50, patientID))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            l.Add(ReadPatientAdmission(rdr));
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return l.ToArray();
        }

        internal void AddOrUpdatePatient(Data.Patient newPatient)
        {
            // A null result, as opposed to DBNull.Value, is taken to mean no patient row exists,
            // so the patient is added; otherwise it is updated.
            if (theIscusDBAdmin.GetSingle("Patient", "PatientID", "PatientID", SqlDbType.NVarChar, 50, newPatient.PatientID) == null)
            {
                theIscusDBAdmin.AddPatient(newPatient.PatientID, newPatient.FirstName, newPatient.LastName);
            }
            else
            {
                theIscusDBAdmin.UpdatePatient(newPatient.PatientID, newPatient.FirstName, newPatient.LastName);
            }
        }

        internal void DeletePatient(string patientID)
        {
            // Deletes by ID only; admissions referencing the patient are not touched here.
            theIscusDBAdmin.DeleteFromTable("Patient", new object[] { "PatientID" }, new SqlDbType[] { SqlDbType.NVarChar }, new int[] { 50 }, new object[] { patientID });
        }

        internal int AddPatientAdmission(string serialNo, string patientID, DateTime admissionTime, Guid uniqueID, string admissionMachineSerialNo)
        {
            // Returns the new admission's database ID.
            return theIscusDBAdmin.AddAdmission(serialNo, patientID, admissionTime, uniqueID, admissionMachineSerialNo);
        }

        internal int AddPatientAdmission(string serialNo, string patientID, DateTime admissionTime, out Guid uniqueID)
        {
            // The handler generates the unique ID; the admission machine is passed as null.
            return theIscusDBAdmin.AddAdmission(serialNo, patientID, admissionTime, out uniqueID, null);
        }

        internal void SetAdmissionNote(int admission, string admissionNote)
        {
            // The note column is written as NVarChar(50).
            theIscusDBAdmin.UpdateTable("Admission", "Note", "ID", SqlDbType.NVarChar, SqlDbType.Int, 50, 0, admissionNote, admission);
        }

        internal void UpdateAdmissionEndDate(Guid uniqueID, DateTime endDate)
        {
            // Forwards to the handler.
            theIscusDBAdmin.UpdateAdmissionEndDate(uniqueID, endDate);
        }

        internal void UpdateAdmissionEndDateForNulls(DateTime endDate)
        {
            // Sets the end date on admissions that have none, as the method name says.
            theIscusDBAdmin.UpdateAdmissionEndDateForNulls(endDate);
        }

        internal void SetPatientForAdmission(int admission, Data.Patient aPatient, string admissionNote)
        {
            theIscusDBAdmin.OpenConnection();
            // It happens that this method is called just before lock release is performed. Hence .Collect is used to speed up the lockRelease()
            // this will remove the serious pause, still observed from time to time at this point in the logic.
            GC.Collect();
            // Updates the note first. A patient with a non-empty ID is added or updated and
            // linked. Otherwise any existing link is removed, and the old patient is deleted when
            // it has no admissions left.
            try
            {
                // set note to admission
                theIscusDBAdmin.UpdateTable("Admission", "Note", "ID", SqlDbType.NVarChar, SqlDbType.Int, 50, 0/*Undefined!*/, admissionNote, admission);

                if ((aPatient != null) && (aPatient.PatientID.Length > 0))
                {
                    // set patientID to admission
                    using (IDataReader rdr = theIscusDBAdmin.GetTable("Patient", "PatientID", SqlDbType.NVarChar, 50, aPatient.PatientID))
                    {
                        try
                        {
                            // An existing row means update, no row means add; either way the
                            // admission is then linked to this ID.
                            if (rdr.Read())
                            {
                                // update current patient
                                theIscusDBAdmin.UpdatePatient(aPatient.PatientID, aPatient.FirstName, aPatient.LastName);
                            }
                            else
                            {
                                // add new patient
                                theIscusDBAdmin.AddPatient(aPatient.PatientID, aPatient.FirstName, aPatient.LastName);
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                    theIscusDBAdmin.UpdateTable("Admission", "Patient", "ID", SqlDbType.NVarChar, SqlDbType.Int, 50, 0/*Undefined!*/, aPatient.PatientID, admission);
                }
                else
                {
                    // as string yields null both for a DBNull column and for a missing row, so in
                    // either case nothing is unlinked.
                    string oldPatientID = theIscusDBAdmin.GetSingle("Admission", "Patient", "ID", SqlDbType.Int, 0, admission) as string;
                    if (oldPatientID != null)
                    {
                        // We should remove admission from patient
                        theIscusDBAdmin.UpdateTable("Admission", "Patient", "ID", SqlDbType.NVarChar, SqlDbType.Int, 50, 0/*Undefined!*/, DBNull.Value, admission);
                        using (IDataReader rdr = theIscusDBAdmin.GetAdmissions(oldPatientID))
                        {
                            try
                            {
                                // A patient left without admissions is deleted; one still linked
                                // elsewhere is kept.
                                if (!(rdr.Read()))
                                {
                                    // Old patient has no admission!?
                                    // If so it should be removed also!
                                    theIscusDBAdmin.DeleteFromTable("Patient", "PatientID", SqlDbType.NVarChar, 50, oldPatientID);
                                }
                            }
                            finally
                            {
                                rdr.Close();
                            }
                        }
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        internal void UpdatePatient(string currentPatientID, Data.Patient newPatientInfo)
        {
            // The old ID selects the row, so the patient's ID itself can change in the same call.
            theIscusDBAdmin.UpdatePatient(currentPatientID, newPatientInfo.PatientID, newPatientInfo.FirstName, newPatientInfo.LastName);
        }

        internal void DeleteAdmission(Guid admissionGuid)
        {
            // We might need to remove patient also...
            string patientID = theIscusDBAdmin.GetSingle("Admission", "Patient", "UniqueID", SqlDbType.NVarChar, 50, admissionGuid) as string;
            // Remove admission...
            theIscusDBAdmin.DeleteFromTable("Admission", "UniqueID", SqlDbType.UniqueIdentifier, 16, admissionGuid);
            // Check if patient also has to be removed...
            if (patientID != null)
            {
                // Same orphan cleanup as SetPatientForAdmission: the patient is removed when the
                // deleted admission was its last.
                using (IDataReader rdr = theIscusDBAdmin.GetAdmissions(patientID))
                {
                    try
                    {
                        if (!(rdr.Read()))
                        {
                            // Old patient has no admission!?
                            // If so it should be removed also!
                            theIscusDBAdmin.DeleteFromTable("Patient", "PatientID", SqlDbType.NVarChar, 50, patientID);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
        }
        //-------------------------------------------------------------------------
        // Patient-Admission: Event
        internal int AddEvent(int admission, DateTime timestamp, string text)
        {
            // Returns the handler's value unchanged.
            return (theIscusDBAdmin.AddEvent(admission, timestamp, text));
        }

        internal bool DeleteEvent(int admission, DateTime timestamp, string text)
        {
            // Returns the handler's result; the event is identified by admission, time and text
            // together.
            return theIscusDBAdmin.DeleteEvent(admission, timestamp, text);
        }

        internal bool ModifyEvent(int admission, DateTime timestamp, string text, DateTime newTimestamp, string newText)
        {
            // Old time and text identify the event; the new values replace them.
            return theIscusDBAdmin.ModifyEvent(admission, timestamp, text, newTimestamp, newText);
        }

        //-------------------------------------------------------------------------
        // Patient-Admission: Recording

        internal int AddRecording(int admission, string analyte, string catheterLocation, DateTime start)
        {
            // Returns the new recording's ID.
            return theIscusDBAdmin.AddRecording(admission, analyte, catheterLocation, start);
        }

        internal void AddMDMeasurement(int[] recordings, DateTime[] measurementTimes, DateTime[] injectionTimes, uint[] attempts, string[] theVialIDs, double[] theConcentrations,
            int[] measurementStatus, uint[] waterValues, uint[] offset, double[] A, double[] B, double[] C, double[] D)
        {
            // Batch variant: every array is parallel, one entry per measurement.
            theIscusDBAdmin.AddMDMeasurement(recordings, measurementTimes, injectionTimes, attempts, theVialIDs, theConcentrations,
                measurementStatus, waterValues, offset, A, B, C, D);
        }

        internal void AddMDMeasurement(int recording, Calibration theCalibration, DateTime measurementTime, DateTime injectionTime, uint attempt, string theVialID, double theConcentration,
            SampleStatusCode measurementStatus, uint waterValue, uint offset, double A, double B, double C, double D, uint[] theSamples, uint[] theTimes)
        {
            // Without a calibration the handler gets -1 as its ID and true as the last flag; with
            // one, the calibration's database ID and false.
            if (theCalibration != null)
            {
                theIscusDBAdmin.AddMDMeasurementAndSamples(recording, theCalibration.IdentifierInDB, measurementTime, injectionTime, attempt, theVialID, theConcentration,
                    (int)measurementStatus, waterValue, offset, A, B, C, D, theSamples, theTimes, false);
            }
            else
            {
                theIscusDBAdmin.AddMDMeasurementAndSamples(recording, -1, measurementTime, injectionTime, attempt, theVialID, theConcentration,
                    (int)measurementStatus, waterValue, offset, A, B, C, D, theSamples, theTimes, true);
            }
        }

        internal void SetMDMeasurementHidden(int recording, DateTime measurementTime, uint attempt, bool hidden)
        {
            // The measurement is identified by recording, time and attempt.
            theIscusDBAdmin.SetMDMeasurementHidden(recording, measurementTime, attempt, hidden);
        }

        internal void AddControlSample(int calibrationDbId, string analyte, DateTime controlSampleTime, double concentration, uint waterLevel, uint offset, uint attempt,
            SampleStatusCode measurementStatus, double A, double B, double C, double D, uint[] points, uint[] times)
        {
            // The status enum is passed as its integer value.
            theIscusDBAdmin.AddControlSample(calibrationDbId, analyte, controlSampleTime, concentration, waterLevel, offset, attempt, (int)measurementStatus, A, B, C, D, points, times);
        }

        internal void AddAutoControlSample(int calibrationDbId, string analyte, DateTime controlSampleTime, double concentration, uint waterLevel, uint offset, uint attempt,
            SampleStatusCode measurementStatus, double A, double B, double C, double D, uint[] points, uint[] times, string calibratorType, ViewLibrary.Enumerations.AutoControlResultEnum autoControlResult)
        {
            // Adds the calibrator type and auto-control result, both converted as the handler
            // expects.
            theIscusDBAdmin.AddAutoControlSample(calibrationDbId, analyte, controlSampleTime, concentration, waterLevel, offset, attempt, (int)measurementStatus, A, B, C, D, points, times, calibratorType, (int)autoControlResult);
        }

        internal ArrayList GetControlSamples(DateTime limit)
        {
            // Collects control samples at or after limit, converted to presentation units. Where a
            // linked calibration has all three rack columns, each sample also gets that rack's
            // identity.
            ArrayList al = new ArrayList();
            GC.Collect();
            theIscusDBAdmin.OpenConnection();
            try
            {
                // ">=" compares ControlSampleTime with limit; the empty order column asks for no
                // explicit ordering.
                using (IDataReader rdr1 = theIscusDBAdmin.GetTable("ControlSample", "ControlSampleTime", SqlDbType.DateTime, 0, limit, ">=", "", false))
                {
                    // The first Read both tests for rows and positions the reader, so the do-while
                    // below handles that row before reading more.
                    if (rdr1.Read())
                    {
                        int colAnalyte = rdr1.GetOrdinal("Analyte");
                        int colCalibr = rdr1.GetOrdinal("Calibration");
                        int colTimestamp = rdr1.GetOrdinal("ControlSampleTime");
                        int colConc = rdr1.GetOrdinal("Concentration");
                        int colAttempt = rdr1.GetOrdinal("Attempt");
                        int colMeasStatus = rdr1.GetOrdinal("MeasurementStatus");
                        int colIsAutoControl = rdr1.GetOrdinal("AutoControl");
                        int colCalibratorType = rdr1.GetOrdinal("CalibratorType");
                        int colAutoControlResult = rdr1.GetOrdinal("AutoControlResult");
                        int ii = 0; // Garbage collection counter...
                        do
                        {
                            ii++;  // Try to avoid exchange of memory extensions with disk...
                            // ii counts rows, so collection and message pumping happen on rows 5,
                            // 10, 15 and so on.
                            if (ii % 5 == 0)
                            {
                                // Do memory manageing every 5th point...
                                GC.Collect();
                                Application.DoEvents();
                            }

                            ControlSamplePoint cp = new ControlSamplePoint();
                            cp.AnalyteCode = rdr1.GetString(colAnalyte);
                            cp.Time = rdr1.GetDateTime(colTimestamp);

                            cp.IsAutoControl = rdr1.GetBoolean(colIsAutoControl);
                            if (!rdr1.IsDBNull(colAutoControlResult))
                            {
                                cp.AutoControlResult = (ViewLibrary.Enumerations.AutoControlResultEnum)rdr1.GetInt32(colAutoControlResult);
                            }
                            if (!rdr1.IsDBNull(colCalibratorType))
                            {
                                cp.CalibratorType = rdr1.GetString(colCalibratorType);
                            }

                            Chemistry.Analyte analyte = Chemistry.Analyte.GetAnalyteFromCode(cp.AnalyteCode);
                            // The factor converts stored to presentation units; 1.0 leaves the
                            // value as stored, otherwise it is multiplied.
                            double comp = Chemistry.Unit.Convert(analyte.StorageUnit, analyte.PresentationUnit, analyte);
                            cp.Concentration = rdr1.GetDouble(colConc);
                            if (comp != 1.0)
                            {
                                cp.Concentration = comp * cp.Concentration;
                            }
                            cp.AttemptNo = (uint)(rdr1.GetInt32(colAttempt));
                            cp.SampleStatus = (SampleStatusCode)(rdr1.GetInt32(colMeasStatus));

                            //Calibration Info
                            if (!rdr1.IsDBNull(colCalibr))
                            {
                                // Fetch calibration info...
                                using (IDataReader rdr2 = theIscusDBAdmin.GetTable("Calibration", "ID", SqlDbType.Int, rdr1.GetInt32(colCalibr)))
                                {
                                    // Rack identity is copied only when expire date, type and
                                    // individual code are all present.
                                    if (rdr2.Read())
                                    {
                                        int colExpire = rdr2.GetOrdinal("RackExpireDate");
                                        int colType = rdr2.GetOrdinal("RackRackType");
                                        int colIndividual = rdr2.GetOrdinal("RackIndividualCode");
                                        // Transfer...
                                        if (!rdr2.IsDBNull(colExpire) && !rdr2.IsDBNull(colType) && !rdr2.IsDBNull(colIndividual))
                                        {
                                            cp.RackExpireDate = rdr2.GetDateTime(colExpire);
                                            cp.RackType = rdr2.GetInt32(colType);
                                            cp.RackIndividualCode = rdr2.GetInt32(colIndividual);
                                        }
                                    }
                                }
                            }
                            al.Add(cp);
                        }
                        while (rdr1.Read());
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return al;
        }
        //-------------------------------------------------------------------------
        // Patient-Admission: Event, Recording, MDMeasurement

        internal EventSeries GetEvents(string patientID)
        {
            // Events from every admission of the patient are appended admission by admission, in
            // the order the handler returns them; no sorting is done here.
            EventSeries theEvents = new EventSeries();
            theEvents.thePatientIdentifier = new PatientIdentifier(patientID);
            // Admissions are fetched before this connection is opened, with their own open/close
            // pair.
            PatientAdmission[] patAdmissions = GetAdmissionsForPatient(patientID);
            theIscusDBAdmin.OpenConnection();
            try
            {
                foreach (PatientAdmission pa in patAdmissions)
                {
                    GC.Collect();
                    using (IDataReader rdr = theIscusDBAdmin.GetEvents(pa.IdentityDB))
                    {
                        try
                        {
                            // Ordinals are read once, after the first row is found, and reused for
                            // the rest.
                            if (rdr.Read())
                            {
                                int colID = rdr.GetOrdinal("ID");
                                int colAdmission = rdr.GetOrdinal("Admission");
                                int colTimestamp = rdr.GetOrdinal("EventTime");
                                int colText = rdr.GetOrdinal("Text");
                                do
                                {
                                    EventPoint ep = new EventPoint();
                                    ep.Time = rdr.GetDateTime(colTimestamp);
                                    ep.EventText = rdr.GetString(colText);
                                    theEvents.theEventPoints.Add(ep);
                                }
                                while (rdr.Read());
                            }
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return theEvents;
        }

        internal List<Data.Recording> GetRecordings(string patientID)
        {
            // Recordings for all of the patient's admissions, as returned by the handler's
            // GetRecordings.
            List<Data.Recording> l = new List<Data.Recording>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetRecordings(patientID))
                {
                    try
                    {
                        if (rdr.Read())
                        {
                            int colID = rdr.GetOrdinal("ID");
                            int colAdmission = rdr.GetOrdinal("Admission");
                            int colCatheter = rdr.GetOrdinal("CatheterLocation");
                            int colAnalyte = rdr.GetOrdinal("Analyte");
                            int colStart = rdr.GetOrdinal("Start");
                            do
                            {
                                Data.Recording rec = new Data.Recording();
                                rec.CatheterLocation = rdr.GetString(colCatheter);
                                rec.IdentityDB = rdr.GetInt32(colID);
                                rec.AnalyteCode = rdr.GetString(colAnalyte);
                                rec.StartTime = rdr.GetDateTime(colStart);
                                rec.AdmissionCodeDB = rdr.GetInt32(colAdmission);
                                l.Add(rec);
                            }
                            while (rdr.Read());
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return l;
        }

        internal List<Data.Recording> GetRecordings(int admission)
        {
            // Recordings of one admission, read straight from the Recording table.
            List<Data.Recording> l = new List<Data.Recording>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("Recording", "Admission", SqlDbType.Int, admission))
                {
                    try
                    {
                        if (rdr.Read())
                        {
                            int colCatheter = rdr.GetOrdinal("CatheterLocation");
                            int colStart = rdr.GetOrdinal("Start");
                            int colAnalyte = rdr.GetOrdinal("Analyte");
                            int colID = rdr.GetOrdinal("ID");
                            int colAdmission = rdr.GetOrdinal("Admission");
                            do
                            {
                                Data.Recording rec = new Data.Recording();
                                rec.CatheterLocation = rdr.GetString(colCatheter);
                                rec.AnalyteCode = rdr.GetString(colAnalyte);
                                rec.StartTime = rdr.GetDateTime(colStart);
                                rec.IdentityDB = rdr.GetInt32(colID);
                                rec.AdmissionCodeDB = rdr.GetInt32(colAdmission);
                                l.Add(rec);
                            }
                            while (rdr.Read());
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return l;
        }

        internal List<XYPointMD> GetMDMeasurements(int recording)
        {
            // Measurements of one recording. The unit label is always "mM" and the concentration
            // is passed on exactly as stored, without the conversion GetControlSamples applies.
            List<XYPointMD> l = new List<XYPointMD>();
            theIscusDBAdmin.OpenConnection();
            try
            {
                using (IDataReader rdr = theIscusDBAdmin.GetTable("MDMeasurement", "Recording", SqlDbType.Int, recording))
                {
                    try
                    {
                        if (rdr.Read())
                        {
                            int colTime = rdr.GetOrdinal("MeasurementTimestamp");
                            int colConc = rdr.GetOrdinal("Concentration");
                            int colAttempt = rdr.GetOrdinal("Attempt");
                            int colStatus = rdr.GetOrdinal("MeasurementStatus");
                            int colHidden = rdr.GetOrdinal("Hidden");
                            int colVialID = rdr.GetOrdinal("VialID");
                            do
                            {
                                string vialID;
                                // A null VialID stays null, unlike the empty-string rule in
                                // ReadPatientAdmission.
                                if (!(rdr.IsDBNull(colVialID)))
                                {
                                    vialID = rdr.GetString(colVialID);
                                }
                                else
                                {
                                    vialID = null;
                                }
                                XYPointMD under = new XYPointMD(rdr.GetDateTime(colTime), rdr.GetDouble(colConc), "mM", (uint)rdr.GetInt32(colAttempt),
                                    (SampleStatusCode)rdr.GetInt32(colStatus), recording, vialID);
                                // Hidden is set only when true, leaving the XYPointMD default
                                // otherwise.
                                if (rdr.GetBoolean(colHidden) == true)
                                {
                                    under.Hidden = true;
                                }

                                l.Add(under);
                            }
                            while (rdr.Read());
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
            return l;
        }

        internal string[] GetCatheterLocations()
        {
            theIscusDBAdmin.OpenConnection();
            try
            {
                // Names in the order the table returns them.
                List<string> l = new List<string>();
                using (IDataReader rdr = theIscusDBAdmin.GetTable("CatheterLocation"))
                {
                    try
                    {
                        while (rdr.Read())
                        {
                            GC.Collect();
                            string name = rdr.GetString(rdr.GetOrdinal("Name"));
                            l.Add(name);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
                return l.ToArray();
            }
            finally
            {
                theIscusDBAdmin.CloseConnection();
            }
        }

        //-------------------------------------------------------------------------
        // Production Test

        internal int AddProductionTest(string machine, DateTime testStart)
        {
            // Returns the new production test's ID.
            return (theIscusDBAdmin.AddProductionTest(machine, testStart));
        }

        internal void AddProductionTestCase(int ProductionTest, string minorTest, int batch, int number, double resultValue, bool success, double[] theValues)
        {
            // Overload without water value and offset.
            theIscusDBAdmin.AddProductionTestCaseAndValues(ProductionTest, minorTest, batch, number, resultValue, success, theValues);
        }

        internal void AddProductionTestCase(int ProductionTest, string minorTest, int batch, int number, double resultValue, bool success, double[] theValues, uint waterValue, uint offset)
        {
            // The uint values are cast to int, which wraps values above int.MaxValue in the
            // default unchecked context.
            theIscusDBAdmin.AddProductionTestCaseAndValues(ProductionTest, minorTest, batch, number, resultValue, success, theValues, (int)waterValue, (int)offset);
        }

        internal void UpdateProductionTestCase(int currentProductionTest, string minorTest, int batch, bool success, string failReason, string comment)
        {
            // The case is identified by test, minor test and batch.
            theIscusDBAdmin.UpdateProductionTestCase(currentProductionTest, minorTest, batch, success, failReason, comment);
        }

        internal void UpdateProductionTestCasePostAnalysis(int currentProductionTest, string minorTest, int batch, int number, bool postAnalysisSuccess, string failReason, string comment)
        {
            // This overload also takes number; the next one updates by batch alone.
            theIscusDBAdmin.UpdateProductionTestCasePostAnalysis(currentProductionTest, minorTest, batch, number, postAnalysisSuccess, failReason, comment);
        }

        internal void UpdateProductionTestCasePostAnalysis(int currentProductionTest, string minorTest, int batch, bool postAnalysisSuccess, string failReason, string comment)
        {
            theIscusDBAdmin.UpdateProductionTestCasePostAnalysis(currentProductionTest, minorTest, batch, postAnalysisSuccess, failReason, comment);
        }

        internal void UpdateOffset(Commands.WavelengthNames wavelength, int newOffset)
        {
            // Only the two known wavelengths are written; any other value does nothing.
            switch (wavelength)
            {
                case Commands.WavelengthNames.WavelengthVIS:
                    {
                        theIscusDBAdmin.UpdateMachine(Machine.GetUniqueInstance().SerialNo, "OffsetVIS", SqlDbType.Int, newOffset);
                        break;
                    }
                case Commands.WavelengthNames.WavelengthUV:
                    {
                        theIscusDBAdmin.UpdateMachine(Machine.GetUniqueInstance().SerialNo, "OffsetUV", SqlDbType.Int, newOffset);
                        break;
                    }
            }
        }

        internal void UpdateCenterVolume(int newCenterVolume)
        {
            // Written to this machine's row by serial number.
            theIscusDBAdmin.UpdateMachine(Machine.GetUniqueInstance().SerialNo, "CenterVolume", SqlDbType.Int, newCenterVolume);
        }

        internal void UpdateUptimeData(System.TimeSpan newUptime)
        {
            // Stored as ticks in a bigint column, matching how LoadMachineSetup reads TotalUptime.
            theIscusDBAdmin.UpdateMachine(Machine.GetUniqueInstance().SerialNo, "TotalUptime", SqlDbType.BigInt, newUptime.Ticks);
        }

        internal void UpdateUptimeData( UpTimeDataType type, int newValue)
        {
            // Maps the enum to its Machine column; a value outside the four returns before
            // anything is written.
            string msgType = null;
            switch (type)
            {
                case UpTimeDataType.uptimeAnalysisCycles:
                    msgType = "UptimeAnalysisCycles";
                    break;

                case UpTimeDataType.uptimeRinseCycles:
                    msgType = "UptimeRinseCycles";
                    break;

                case UpTimeDataType.totalStartups:
                    msgType = "TotalStartups";
                    break;

                case UpTimeDataType.uptimeCleaningRacks:
                    msgType = "UptimeCleaningRacks";
                    break;

                default:
                    return;
            }
            theIscusDBAdmin.UpdateMachine(Machine.GetUniqueInstance().SerialNo, msgType, SqlDbType.Int, newValue);
        }

        internal void UpdateDisplayUnitForAnalyte(string analyteCode, string newUnit)
        {
            // Writes the presentation unit by name; the in-memory Analyte is left unchanged.
            theIscusDBAdmin.UpdateTable("Analyte", "PresentationUnit", "AnalyteName", SqlDbType.NVarChar, SqlDbType.NVarChar, 50, 50, newUnit, analyteCode);
        }

        internal void UpdateRemoteDataClient(string remoteClient, int port, ViewLibrary.Enumerations.ExportProtocolEnum epe)
        {
            // Inverse of the mapping in LoadMachineSetup: XML 0, the extended protocol 1, ASTM 2.
            int protocolDB = 0;
            // Don't like these constants...
            switch (epe)
            {
                case ViewLibrary.Enumerations.ExportProtocolEnum.XML:
                    protocolDB = 0;
                    break;
                case ViewLibrary.Enumerations.ExportProtocolEnum.MILEDEXExt:
                    protocolDB = 1;
                    break;
                case ViewLibrary.Enumerations.ExportProtocolEnum.ASTM:
                    protocolDB = 2;
                    break;
                default:
                    protocolDB = 0;
                    break;
            }
            // A null or empty host clears host and port but leaves the stored protocol, so
            // LoadMachineSetup then skips configuring a client.
            if ((remoteClient == null) || (remoteClient.Length == 0))
            {
                theIscusDBAdmin.UpdateTable("Machine", "RemoteDataClient", SqlDbType.NVarChar, 50, DBNull.Value);
                theIscusDBAdmin.UpdateTable("Machine", "RemoteDataClientPort", SqlDbType.Int, 0, DBNull.Value);
            }
            else
            {
                theIscusDBAdmin.UpdateTable("Machine", "RemoteDataClient", SqlDbType.NVarChar, 50, remoteClient);
                theIscusDBAdmin.UpdateTable("Machine", "RemoteDataClientPort", SqlDbType.Int, 0, port);
                theIscusDBAdmin.UpdateTable("Machine", "RemoteDataClientExportProtocol", SqlDbType.Int, 0, protocolDB);
            }
        }

        internal void UpdateSerialActive(int baudRate, bool active)
        {
            // Inactive is stored as a null BaudRate, active as the given rate.
            if (active)
            {
                theIscusDBAdmin.UpdateTable("Machine", "BaudRate", SqlDbType.Int, 0, baudRate);
            }
            else
            {
                theIscusDBAdmin.UpdateTable("Machine", "BaudRate", SqlDbType.Int, 0, DBNull.Value);
            }
        }

        public uint SetSyringeSpeed(uint speed)
        {
            // Returns whatever value the handler reports.
            return theIscusDBAdmin.SetSyringeSpeed(speed);
        }

        public uint SetSyringeSpeedLow(uint speed)
        {
            // Same pattern for the low speed.
            return theIscusDBAdmin.SetSyringeSpeedLow(speed);
        }

        public uint SetSyringeRamp(uint ramp)
        {
            // Forwards and returns the handler's value.
            return theIscusDBAdmin.SetSyringeRamp(ramp);
        }

        public uint SetSyringeRampLow(uint ramp)
        {
            return theIscusDBAdmin.SetSyringeRampLow(ramp);
        }

        public uint SetSyringeSize(uint size)
        {
            // Forwards and returns the handler's value.
            return theIscusDBAdmin.SetSyringeSize(size);
        }

        public uint GetSyringeSpeed()
        {
            // Getter counterpart read from the handler.
            return theIscusDBAdmin.GetSyringeSpeed();
        }

        public uint GetSyringeSpeedLow()
        {
            return theIscusDBAdmin.GetSyringeSpeedLow();
        }

        public uint GetSyringeRamp()
        {
            return theIscusDBAdmin.GetSyringeRamp();
        }

        public uint GetSyringeRampLow()
        {
            return theIscusDBAdmin.GetSyringeRampLow();
        }

        public uint SetWastePumpSpeed(uint speed)
        {
            // Forwards and returns the handler's value.
            return theIscusDBAdmin.SetWastePumpSpeed(speed);
        }
        //-------------------------------------------------------------------------
    }
}
