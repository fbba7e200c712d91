/*
 * Runs every query of the analyzer against its single SQL Server Compact database file, through
 * one shared connection whose users are counted. Public members build parameterised SQL and go
 * through a few private helpers. Execute, Insert, Scalar and ReadIdentities open and close the
 * counted connection around their work, while Reader and the GetTable overloads hand back a reader
 * on a connection they leave open. Positional values bind as @p0, @p1 and so on, column filters as
 * @w0.., and set values as @s0.. with explicit types and sizes. InitiateDatabase prepares the file
 * at start. Old data is removed in bounded batches: the identities are listed first and the rows
 * are then deleted one by one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using MILEDEX.Database;

namespace MILEDEX.DatabaseAdminCe
{
    /// <summary>
    /// The analyzer's database: the file \NAND Store\MCU\IscusDB.sdf, created with its structure
    /// and first rows (IscusDB.sql) on the first start. One connection is shared and counted:
    /// OpenConnection and CloseConnection pair up, and the file is closed when the count is back
    /// at zero. Members that are called without an open connection open it for themselves; a
    /// returned reader keeps it open until the count next reaches zero.
    /// </summary>
    public class IscusDBAdmin : IDatabaseAdminCe
    {
        /// <summary>
        /// The SqlCeEngine that creates the file, the shared connection and the backup copy all use
        /// this one path; InitiateDatabase creates the file when it is missing.
        /// </summary>
        private const string DATABASE_FILE = @"\NAND Store\MCU\IscusDB.sdf";
        /// <summary>
        /// Each requested backup overwrites this file, so only the latest copy is kept.
        /// </summary>
        private const string BACKUP_FILE = @"\NAND Store\MCU\IscusDB.bak";
        /// <summary>
        /// Present while a backup of the database is requested for the next start.
        /// </summary>
        private const string BACKUP_REQUEST_FILE = @"\NAND Store\MCU\IscusDB.bak.request";
        /// <summary>
        /// The default source for InitiateCalibratorResponses when no file name is given.
        /// </summary>
        private const string CALIBRATOR_RESPONSES_FILE = @"\NAND Store\MCU\CalibratorResponses.xml";
        /// <summary>
        /// SqlCeEngine uses this string to create the file and the shared connection uses it to
        /// open it, so both address the same file.
        /// </summary>
        private const string CONNECTION_STRING = "Data Source=" + DATABASE_FILE;
        /// <summary>
        /// The name of the embedded manifest resource that CreateBlankDatabase reads and splits
        /// into statements.
        /// </summary>
        private const string SCRIPT_RESOURCE = "IscusDB.sql";
        /// <summary>
        /// The engine's error while another program holds the database file.
        /// </summary>
        private const int SSCE_M_FILESHAREVIOLATION = 25035;

        /// <summary>
        /// Pipettor factor (1/10 ul to microsteps) of the 500 ul syringe; a smaller syringe needs
        /// proportionally more steps.
        /// </summary>
        private const double FACTOR_500_SYRINGE = 725.6692914;
        /// <summary>
        /// Together with FACTOR_500_SYRINGE, this gives the stored factor FACTOR_500_SYRINGE * 500
        /// / size. Halving the size to 250 doubles the factor to about 1451.34.
        /// </summary>
        private const uint SYRINGE_SIZE_500 = 500;
        /// <summary>
        /// The share of the nominal level allowed either way for the low auto-control: 0.2 gives a
        /// band from 0.8 to 1.2 times the nominal level.
        /// </summary>
        private const double LOW_CONTROL_TOLERANCE = 0.2;
        /// <summary>
        /// The spacing of production-test samples: value i is stored at i * 1000 ms.
        /// </summary>
        private const int MS_PER_SAMPLE = 1000;

        /// <summary>
        /// The tables in the order they can be filled, each with the part of the database it
        /// belongs to.
        /// </summary>
        private static readonly object[,] TABLES = {
            { "Machine", DataBasePart.General }, { "XYZPosition", DataBasePart.General },
            { "Unit", DataBasePart.Racks_Chemistry_Definitions }, { "Analyte", DataBasePart.Racks_Chemistry_Definitions },
            { "LinearityInterval", DataBasePart.Racks_Chemistry_Definitions }, { "ParameterConversion", DataBasePart.Racks_Chemistry_Definitions },
            { "ReagentType", DataBasePart.Racks_Chemistry_Definitions }, { "ReagentTypeLinearityData", DataBasePart.Racks_Chemistry_Definitions },
            { "ReagentCompositeType", DataBasePart.Racks_Chemistry_Definitions }, { "ReagentCompositeTypeLinData", DataBasePart.Racks_Chemistry_Definitions },
            { "CalibratorType", DataBasePart.Racks_Chemistry_Definitions }, { "CalibratorAnalyte", DataBasePart.Racks_Chemistry_Definitions },
            { "CalibratorResponseConstraint", DataBasePart.Racks_Chemistry_Definitions }, { "RackType", DataBasePart.Racks_Chemistry_Definitions },
            { "RackTypeCalibratorTypeLnk", DataBasePart.Racks_Chemistry_Definitions }, { "RackTypeReagentCompositeTypeLnk", DataBasePart.Racks_Chemistry_Definitions },
            { "ServiceCompositeType", DataBasePart.Racks_Chemistry_Definitions }, { "VialLocation", DataBasePart.Racks_Chemistry_Definitions },
            { "BottlePosition", DataBasePart.Racks_Chemistry_Definitions }, { "Rack", DataBasePart.Racks_Chemistry_Definitions },
            { "ReagentComposite", DataBasePart.Racks_Chemistry_Definitions }, { "SynthesizedSolution", DataBasePart.Racks_Chemistry_Definitions },
            { "RackHolder", DataBasePart.General }, { "CatheterLocation", DataBasePart.General },
            { "Patient", DataBasePart.PatientData }, { "Admission", DataBasePart.PatientData }, { "Recording", DataBasePart.PatientData },
            { "Events", DataBasePart.PatientData },
            { "Calibration", DataBasePart.Calibrations }, { "CalibrationInjection", DataBasePart.Calibrations },
            { "CalibrationInjectionPoint", DataBasePart.Calibrations },
            { "MDMeasurement", DataBasePart.PatientData }, { "MDMeasurementPoint", DataBasePart.PatientData },
            { "ControlSample", DataBasePart.Calibrations }, { "ControlSamplePoint", DataBasePart.Calibrations },
            { "MajorTest", DataBasePart.ProductionTests }, { "MinorTest", DataBasePart.ProductionTests },
            { "ProductionTest", DataBasePart.ProductionTests }, { "ProductionTestCase", DataBasePart.ProductionTests },
            { "Sample", DataBasePart.ProductionTests },
            { "ServiceItem", DataBasePart.Service }, { "ServiceOccasion", DataBasePart.Service }, { "ServiceAction", DataBasePart.Service } };

        /// <summary>
        /// GetUniqueInstance creates this lazily, and the private constructor leaves it the only
        /// instance.
        /// </summary>
        private static IscusDBAdmin uniqueInstance;

        /// <summary>
        /// EnsureOpen creates this on first use, and it is reused from then on. Closing only closes
        /// it, so later calls reopen the same object.
        /// </summary>
        private SqlCeConnection theConnection;
        /// <summary>
        /// The number of OpenConnection calls not yet matched by CloseConnection. It never goes
        /// below zero, because CloseConnection only decrements a positive count.
        /// </summary>
        private int theOpenCount;
        /// <summary>
        /// TotalCloseConnection(true) sets this. While it is set, EnsureOpen refuses to open and
        /// every call that needs the connection throws InvalidOperationException. UnlockDatabase or
        /// TotalCloseConnection(false) clears it.
        /// </summary>
        private bool isLocked;
        /// <summary>
        /// TransmitDatabase reads this before each table. StopTransmitDatabase sets it from
        /// outside, so the loop ends after the table in hand.
        /// </summary>
        private bool stopTransmit;

        /// <summary>
        /// Private, so instances come only from GetUniqueInstance.
        /// </summary>
        private IscusDBAdmin()
        {
        }

        /// <summary>
        /// The first call creates the instance and every later call returns that same object.
        /// </summary>
        public static IscusDBAdmin GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new IscusDBAdmin();
            }
            return uniqueInstance;
        }

        //-------------------------------------------------------------------------
        // Connection

        public void OpenConnection()
        {
            // The lock keeps the open and the count change together for concurrent callers.
            // Monitor locks are reentrant, so helpers that already hold the lock can call this
            // again on the same thread.
            lock (this)
            {
                // The file is opened before the count is raised, so a failed open or a locked
                // database leaves the count unchanged.
                EnsureOpen();
                theOpenCount++;
            }
        }

        public void CloseConnection()
        {
            lock (this)
            {
                // An unmatched close leaves the count at zero instead of making it negative.
                if (theOpenCount > 0)
                {
                    theOpenCount--;
                }
                // Only the close that brings the count to zero shuts the file. At zero, every
                // further close also shuts it, which also closes a connection left open for an
                // uncounted reader.
                if (theOpenCount == 0 && theConnection != null)
                {
                    theConnection.Close();
                }
            }
        }

        /// <summary>
        /// Closes the file whatever the count; with lockIt nothing opens it again until
        /// UnlockDatabase. Returns the count of openings that were still pending.
        /// </summary>
        public int TotalCloseConnection(bool lockIt)
        {
            lock (this)
            {
                // The count is taken before the reset so the caller learns how many openings were
                // cut off.
                int openCount = theOpenCount;
                // The count is reset so that later CloseConnection calls from those cut-off users
                // find zero and leave it there.
                theOpenCount = 0;
                if (theConnection != null)
                {
                    // The file is closed even while readers or other users are still pending.
                    theConnection.Close();
                }
                // The flag is assigned rather than only set, so a call with false also clears an
                // earlier lock.
                isLocked = lockIt;
                return openCount;
            }
        }

        public void UnlockDatabase()
        {
            lock (this)
            {
                // This only clears the flag; the file opens again on the next call that needs it.
                isLocked = false;
            }
        }

        /// <summary>
        /// Has no lock of its own, so every caller runs it inside lock (this). It opens the shared
        /// connection without touching the count.
        /// </summary>
        private void EnsureOpen()
        {
            if (isLocked)
            {
                throw new InvalidOperationException("The database is closed and locked");
            }
            if (theConnection == null)
            {
                // Created only once. The connection string never changes, so later calls only
                // reopen this object.
                theConnection = new SqlCeConnection(CONNECTION_STRING);
            }
            // This reopens the file after CloseConnection or TotalCloseConnection has closed it.
            if (theConnection.State != ConnectionState.Open)
            {
                theConnection.Open();
            }
        }

        //-------------------------------------------------------------------------
        // Commands: values are bound as @p0, @p1, ... in the order given.

        private SqlCeCommand NewCommand(string sql, object[] values)
        {
            // The command uses the shared connection as it stands, so callers make sure the
            // connection is open before running it.
            SqlCeCommand cmd = new SqlCeCommand(sql, theConnection);
            // Value i binds to the name @p plus i: the third value binds to @p2. Each SQL text
            // must number its placeholders in the order the values are passed.
            for (int i = 0; i < values.Length; i++)
            {
                // A null value becomes DBNull.Value so it is written as SQL NULL. The same name
                // may appear more than once in the text and then carries the same value each time.
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// Runs one statement and returns the count of rows it touched. Several callers treat a
        /// count of 0 as the cue to insert instead of update.
        /// </summary>
        private int Execute(string sql, params object[] values)
        {
            lock (this)
            {
                // This is a counted open. When a caller already holds the connection, it only
                // raises the count, and the CloseConnection in the finally block leaves the file
                // open.
                OpenConnection();
                try
                {
                    using (SqlCeCommand cmd = NewCommand(sql, values))
                    {
                        return cmd.ExecuteNonQuery();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Runs an INSERT into a table with an identity column and returns the new identity.
        /// </summary>
        private int Insert(string sql, params object[] values)
        {
            // The lock and one counted open are held across both steps. The identity is therefore
            // read on the same open connection, with no insert from another thread in between.
            lock (this)
            {
                OpenConnection();
                try
                {
                    Execute(sql, values);
                    // @@IDENTITY gives the last identity made on this connection. Convert.ToInt32
                    // accepts whatever numeric type it comes back as.
                    return Convert.ToInt32(Scalar("SELECT @@IDENTITY"));
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// The first column of the first row: DBNull for NULL, null when there is no row.
        /// </summary>
        private object Scalar(string sql, params object[] values)
        {
            lock (this)
            {
                OpenConnection();
                try
                {
                    using (SqlCeCommand cmd = NewCommand(sql, values))
                    {
                        // Callers that unbox this result with a cast such as (int) or (double)
                        // throw when it is null or DBNull.Value.
                        return cmd.ExecuteScalar();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// The returned reader is the caller's to close. The connection is opened without counting,
        /// so nothing closes it while the reader is being read.
        /// </summary>
        private IDataReader Reader(string sql, params object[] values)
        {
            lock (this)
            {
                EnsureOpen();
                return NewCommand(sql, values).ExecuteReader();
            }
        }

        /// <summary>
        /// The first column of at most maxCount rows.
        /// </summary>
        private List<int> ReadIdentities(int maxCount, string sql, params object[] values)
        {
            List<int> l = new List<int>();
            lock (this)
            {
                // The counted open brackets the uncounted Reader call, so the connection closes
                // again after the read when no one else holds it.
                OpenConnection();
                try
                {
                    // The list is complete and the reader is disposed before the caller runs any
                    // statement on these identities.
                    using (IDataReader rdr = Reader(sql, values))
                    {
                        // The count is checked before Read, so no row past maxCount is fetched:
                        // maxCount 3 with 10 matching rows gives 3 identities. The first column
                        // must be an int.
                        while (l.Count < maxCount && rdr.Read())
                        {
                            l.Add(rdr.GetInt32(0));
                        }
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
            return l;
        }

        /// <summary>
        /// Runs the statement once per identity and returns the count of identities.
        /// </summary>
        private int ExecuteForEach(List<int> identities, params string[] sql)
        {
            // Each identity gets every statement in the order given, for example its point rows
            // deleted first and then its flag updated.
            foreach (int id in identities)
            {
                foreach (string s in sql)
                {
                    Execute(s, id);
                }
            }
            // The result counts identities, not affected rows, so it equals the batch size even
            // when a statement touched nothing.
            return identities.Count;
        }

        /// <summary>
        /// Adds a series of points (time, value) under one owner row in a single transaction.
        /// </summary>
        private void AddPoints(string table, string ownerColumn, int owner, uint[] values, uint[] times)
        {
            lock (this)
            {
                OpenConnection();
                try
                {
                    // All points of one owner are written under one transaction and committed
                    // together after the last one. An exception before Commit leaves them
                    // uncommitted.
                    using (SqlCeTransaction tr = theConnection.BeginTransaction())
                    {
                        // values and times are paired by index, so point i gets times[i] and
                        // values[i]. times needs at least as many entries as values.
                        for (int i = 0; i < values.Length; i++)
                        {
                            // The table and owner column are placed into the SQL text; every
                            // caller in this class passes them as literals.
                            Execute("INSERT INTO " + table + " (" + ownerColumn + ", TimeInMs, SampleValue) VALUES (@p0, @p1, @p2)", owner, times[i], values[i]);
                        }
                        tr.Commit();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        private static void AddParameter(SqlCeCommand cmd, string name, SqlDbType dbType, int size, object value)
        {
            // The explicit type and size fix the parameter's SQL type instead of inferring it from
            // the value. A null value becomes DBNull.Value, which is SQL NULL.
            cmd.Parameters.Add(name, dbType, size).Value = value ?? DBNull.Value;
        }

        private static string Where(string[] whereColumns, string[] comparison)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < whereColumns.Length; i++)
            {
                sb.Append(i == 0 ? " WHERE [" : " AND [").Append(whereColumns[i]).Append("] ").Append(comparison[i]).Append(" @w").Append(i);
            }
            return sb.ToString();
        }

        //-------------------------------------------------------------------------
        // Creation, start and backup

        /// <summary>
        /// Makes a new database file with the structure and first rows of IscusDB.sql, replacing
        /// the present one and all data in it.
        /// </summary>
        public void CreateBlankDatabase()
        {
            lock (this)
            {
                // Ends every open or counted use of the file and clears any lock, because the file
                // is deleted next.
                TotalCloseConnection(false);
                // The old file and all its data are removed. File.Delete does nothing when the
                // file is missing.
                File.Delete(DATABASE_FILE);
                using (SqlCeEngine engine = new SqlCeEngine(CONNECTION_STRING))
                {
                    // CreateDatabase makes an empty file at DATABASE_FILE, which the script then
                    // fills.
                    engine.CreateDatabase();
                }
                string script;
                // The script is read from the embedded resource named exactly SCRIPT_RESOURCE.
                using (StreamReader sr = new StreamReader(typeof(IscusDBAdmin).Assembly.GetManifestResourceStream(SCRIPT_RESOURCE)))
                {
                    script = sr.ReadToEnd();
                }
                OpenConnection();
                try
                {
                    // All statements of the script run under one transaction, which is committed
                    // only at the end.
                    using (SqlCeTransaction tr = theConnection.BeginTransaction())
                    {
                        StringBuilder statement = new StringBuilder();
                        // Statements are gathered line by line. A line whose first characters are
                        // -- is skipped, and a line whose trimmed end is ; closes the statement.
                        // So "CREATE TABLE T (" followed by "ID int);" runs as one statement. Text
                        // after the last ; never runs.
                        foreach (string line in script.Split('\n'))
                        {
                            if (line.StartsWith("--"))
                            {
                                continue;
                            }
                            statement.Append(line).Append('\n');
                            if (line.TrimEnd().EndsWith(";"))
                            {
                                // Trailing whitespace and the semicolon are removed, and each
                                // statement runs as a command of its own.
                                Execute(statement.ToString().TrimEnd().TrimEnd(';'));
                                // The buffer is emptied for the next statement.
                                statement.Length = 0;
                            }
                        }
                        tr.Commit();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Brings the database (the one file this class opens) to the structure of IscusDB.sql,
        /// Machine.DBRevision 2: revision 1 lacks Machine.KitVersion.
        /// </summary>
        public bool UpdateDatabaseStructure(String dbFullFileName)
        {
            // At revision 2 or higher there is nothing to do, and the result is false; after an
            // upgrade it is true. The cast needs DBRevision to be an int column holding a value.
            if ((int)GetSingle("Machine", "DBRevision") >= 2)
            {
                return false;
            }
            // The default gives KitVersion 1 to every existing row.
            Execute("ALTER TABLE Machine ADD KitVersion int NOT NULL DEFAULT 1");
            // The revision is raised only after the column exists, so a failed ALTER leaves
            // revision 1 and the upgrade runs again at the next start.
            Execute("UPDATE Machine SET DBRevision = @p0", 2);
            return true;
        }

        /// <summary>
        /// Run at each start until it succeeds: makes a requested backup, creates the database on
        /// the first start, updates the structure of an older one and proves it can be read.
        /// Returns false while another program holds the file.
        /// </summary>
        public bool InitiateDatabase()
        {
            try
            {
                // A request counts only when there is a database to copy; otherwise it stays in
                // place for a later start.
                if (File.Exists(BACKUP_REQUEST_FILE) && File.Exists(DATABASE_FILE))
                {
                    // The file is closed so that it can be copied.
                    TotalCloseConnection(false);
                    File.Copy(DATABASE_FILE, BACKUP_FILE, true);
                    // The request is removed only after the copy succeeds, so a failed copy is
                    // tried again at the next start.
                    File.Delete(BACKUP_REQUEST_FILE);
                }
                if (!File.Exists(DATABASE_FILE))
                {
                    // This runs only when the file is missing; an existing file is never recreated
                    // here.
                    CreateBlankDatabase();
                }
                // This runs at every start; on a current file it only reads DBRevision.
                UpdateDatabaseStructure(DATABASE_FILE);
                // Reading the Machine row shows the file can be opened and queried; the result is
                // not kept.
                GetMachineSerialNo();
                return true;
            }
            catch (SqlCeException e)
            {
                // Only the share violation ends in false, so the caller can try again. Any other
                // engine error propagates.
                if (e.NativeError == SSCE_M_FILESHAREVIOLATION)
                {
                    return false;
                }
                throw;
            }
        }

        /// <summary>
        /// The backup is made at the next start, before the database is opened.
        /// </summary>
        public void AddRequestToBackupDB()
        {
            // InitiateDatabase checks only whether the file exists; the time written is just its
            // content.
            File.WriteAllText(BACKUP_REQUEST_FILE, DateTime.Now.ToString());
        }

        //-------------------------------------------------------------------------
        // Generic access by table and column names

        public System.Collections.ArrayList GetTablesInUpdateOrder(System.UInt32 dataBaseParts)
        {
            ArrayList l = new ArrayList();
            // GetLength(0) is the number of rows in TABLES. Column 0 holds the table name and
            // column 1 its part.
            for (int i = 0; i < TABLES.GetLength(0); i++)
            {
                // A table is taken when its part shares any bit with dataBaseParts. The order of
                // TABLES is kept, so among the General tables Machine and XYZPosition always come
                // before RackHolder and CatheterLocation.
                if ((dataBaseParts & (uint)(DataBasePart)TABLES[i, 1]) != 0)
                {
                    l.Add(TABLES[i, 0]);
                }
            }
            return l;
        }

        public IDataReader GetTable(String tableName)
        {
            // Returns every row and column. The table name is bracketed into the text, and the
            // open reader is the caller's to close.
            return Reader("SELECT * FROM [" + tableName + "]");
        }

        public IDataReader GetTable(String tableName, String whereColumn, SqlDbType dbType, Object theValue)
        {
            // An equality filter on one column, with size 0 and no ordering.
            return GetTable(tableName, whereColumn, dbType, 0, theValue, "=", "", true);
        }

        public IDataReader GetTable(String tableName, String whereColumn, SqlDbType dbType, int size, Object theValue)
        {
            // An equality filter on one column with the given size, and no ordering.
            return GetTable(tableName, whereColumn, dbType, size, theValue, "=", "", true);
        }

        public IDataReader GetTable(String tableName, String whereColumn, SqlDbType dbType, int size, Object theValue, String comparison, String orderByColumn, bool ascendingOrder)
        {
            // Wraps the single column and its settings into one-element arrays for the general
            // overload.
            return GetTable(tableName, new string[] { whereColumn }, new SqlDbType[] { dbType }, new int[] { size }, new object[] { theValue }, new string[] { comparison }, orderByColumn, ascendingOrder);
        }

        /// <summary>
        /// The arrays are read by index up to whereColumns.Length, so dbTypes, sizes, values and
        /// comparison need at least that many entries. Empty arrays give all rows.
        /// </summary>
        public IDataReader GetTable(String tableName, String[] whereColumns, SqlDbType[] dbTypes, int[] sizes, Object[] values, String[] comparison, String orderByColumn, bool ascendingOrder)
        {
            string sql = "SELECT * FROM [" + tableName + "]" + Where(whereColumns, comparison);
            // An empty orderByColumn leaves the order to the engine. Otherwise a column such as
            // CalibrationTime with ascendingOrder false adds " ORDER BY [CalibrationTime] DESC".
            if (orderByColumn.Length > 0)
            {
                sql += " ORDER BY [" + orderByColumn + "]" + (ascendingOrder ? " ASC" : " DESC");
            }
            lock (this)
            {
                // As in Reader, the connection is opened without counting, so it stays open for
                // the returned reader.
                EnsureOpen();
                SqlCeCommand cmd = new SqlCeCommand(sql, theConnection);
                for (int i = 0; i < whereColumns.Length; i++)
                {
                    // The names match those Where puts into the text, so value i binds to @w plus
                    // i.
                    AddParameter(cmd, "@w" + i, dbTypes[i], sizes[i], values[i]);
                }
                return cmd.ExecuteReader();
            }
        }

        public void UpdateTable(String tableName, String setColumn, String whereColumn, SqlDbType setDbType, SqlDbType whereDbType, int setSize, int whereSize, Object theSetValue, Object theWhereValue)
        {
            // A one-column update with an equality filter on whereColumn.
            UpdateTable(tableName, new SetColumn[] { new SetColumn(setColumn, setDbType, setSize, theSetValue) }, whereColumn, whereDbType, whereSize, theWhereValue);
        }

        /// <summary>
        /// Sets the column in every row (the Machine table has one).
        /// </summary>
        public void UpdateTable(String tableName, String setColumn, SqlDbType setDbType, int setSize, Object theSetValue)
        {
            // A null whereColumn leaves out the WHERE clause; the where type and value passed here
            // are then not used.
            UpdateTable(tableName, new SetColumn[] { new SetColumn(setColumn, setDbType, setSize, theSetValue) }, null, setDbType, 0, null);
        }

        public void UpdateTable(String tableName, SetColumn[] setColumns, String whereColumn, SqlDbType whereDbType, int whereSize, Object theWhereValue)
        {
            // The SET list binds @s0, @s1 and so on to setColumns in order. A null whereColumn
            // updates every row.
            StringBuilder sql = new StringBuilder("UPDATE [" + tableName + "] SET ");
            for (int i = 0; i < setColumns.Length; i++)
            {
                // Two columns A and B give "SET [A] = @s0, [B] = @s1".
                sql.Append(i == 0 ? "[" : ", [").Append(setColumns[i].Name).Append("] = @s").Append(i);
            }
            if (whereColumn != null)
            {
                // With one column, Where yields " WHERE [column] = @w0", which the parameter added
                // below matches.
                sql.Append(Where(new string[] { whereColumn }, new string[] { "=" }));
            }
            lock (this)
            {
                OpenConnection();
                try
                {
                    using (SqlCeCommand cmd = new SqlCeCommand(sql.ToString(), theConnection))
                    {
                        for (int i = 0; i < setColumns.Length; i++)
                        {
                            AddParameter(cmd, "@s" + i, setColumns[i].DbType, setColumns[i].Size, setColumns[i].Value);
                        }
                        if (whereColumn != null)
                        {
                            AddParameter(cmd, "@w0", whereDbType, whereSize, theWhereValue);
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// The column of the first row, in the column's own type; DBNull.Value for NULL.
        /// </summary>
        public Object GetSingle(String tableName, String columnName)
        {
            // Without a filter, the first row is whichever row the engine returns first, so this
            // suits one-row tables such as Machine.
            return Scalar("SELECT [" + columnName + "] FROM [" + tableName + "]");
        }

        /// <summary>
        /// The column of the first row where whereColumn equals theValue; null when no row does.
        /// </summary>
        public Object GetSingle(String tableName, String columnName, String whereColumn, SqlDbType dbType, int size, Object theValue)
        {
            lock (this)
            {
                OpenConnection();
                try
                {
                    // When several rows match, only the first one returned counts. A NULL in that
                    // row comes back as DBNull.Value.
                    using (SqlCeCommand cmd = new SqlCeCommand("SELECT [" + columnName + "] FROM [" + tableName + "]" + Where(new string[] { whereColumn }, new string[] { "=" }), theConnection))
                    {
                        AddParameter(cmd, "@w0", dbType, size, theValue);
                        return cmd.ExecuteScalar();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        public void DeleteFromTable(String tableName, Object whereColumn, SqlDbType dbType, int size, Object theValue)
        {
            // The one-column form of the general overload.
            DeleteFromTable(tableName, new object[] { whereColumn }, new SqlDbType[] { dbType }, new int[] { size }, new object[] { theValue });
        }

        public void DeleteFromTable(String tableName, Object[] whereColumns, SqlDbType[] dbTypes, int[] sizes, Object[] values)
        {
            // The column names may come as any objects and are turned into strings with
            // Convert.ToString.
            string[] columns = Array.ConvertAll<object, string>(whereColumns, Convert.ToString);
            lock (this)
            {
                OpenConnection();
                try
                {
                    // Every column is compared with =. Empty arrays produce no WHERE clause and so
                    // delete every row of the table.
                    using (SqlCeCommand cmd = new SqlCeCommand("DELETE FROM [" + tableName + "]" + Where(columns, Array.ConvertAll<string, string>(columns, delegate(string c) { return "="; })), theConnection))
                    {
                        for (int i = 0; i < columns.Length; i++)
                        {
                            AddParameter(cmd, "@w" + i, dbTypes[i], sizes[i], values[i]);
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Hands each table, in update order, to xmlCallback as a UTF-16 XML document named after
        /// the machine, after telling progressCallback how far the transfer has come. A table
        /// that can't be read is handed on empty with the error.
        /// </summary>
        public void TransmitDatabase(String machineIdentifier, OnTableXmlDataDelegateDB xmlCallback, OnDbTransmitProgressDelegateDB progressCallback)
        {
            // The flag is cleared at the start, so a stop requested before this call has no
            // effect.
            stopTransmit = false;
            // Takes every table whose part matches DataBasePart.All, in fill order.
            ArrayList tables = GetTablesInUpdateOrder((uint)DataBasePart.All);
            // One counted open keeps the file open across all tables. The readers from GetTable
            // reuse it, and the file closes only in the finally block.
            OpenConnection();
            try
            {
                for (int i = 0; i < tables.Count && !stopTransmit; i++)
                {
                    string tableName = (string)tables[i];
                    // Progress is the share of tables already done, in whole percent, reported
                    // before each table. With 4 tables it reads 0, 25, 50 and 75; the loop itself
                    // never reports 100.
                    progressCallback((uint)(i * 100 / tables.Count), tableName);
                    // Each table gets its own DataSet named after the machine, so each XML
                    // document holds exactly one table.
                    DataSet ds = new DataSet(machineIdentifier);
                    DataTable table = ds.Tables.Add(tableName);
                    string error = "";
                    // Exceptions are caught per table, so one unreadable table does not end the
                    // transfer.
                    try
                    {
                        using (IDataReader rdr = GetTable(tableName))
                        {
                            table.Load(rdr);
                        }
                    }
                    catch (Exception e)
                    {
                        error = e.Message;
                    }
                    using (StringWriter sw = new StringWriter())
                    {
                        // WriteSchema puts the table's schema ahead of the data, so the receiver
                        // can rebuild the column types.
                        ds.WriteXml(sw, XmlWriteMode.WriteSchema);
                        // Encoding.Unicode gives UTF-16 little-endian bytes without a byte-order
                        // mark.
                        xmlCallback(Encoding.Unicode.GetBytes(sw.ToString()), tableName, error);
                    }
                }
            }
            finally
            {
                CloseConnection();
            }
        }

        public void StopTransmitDatabase()
        {
            // This only sets the flag. The transfer stops before the next table, not in the middle
            // of one.
            stopTransmit = true;
        }

        //-------------------------------------------------------------------------
        // Machine

        public void UpdateMachine(String serialNo, String columnName, SqlDbType dbType, Object theValue)
        {
            // The machine row is chosen by SerialNo, bound as NVarChar of
            // DBTableNameConstant.NVARCHAR_DEFAULT_SIZE. The set value is given size 0.
            UpdateTable("Machine", columnName, "SerialNo", dbType, SqlDbType.NVarChar, 0, DBTableNameConstant.NVARCHAR_DEFAULT_SIZE, theValue, serialNo);
        }

        /// <summary>
        /// The value as text; an empty string for NULL.
        /// </summary>
        public String GetMachineParameter(String serialNo, String columnName)
        {
            // Convert.ToString also returns an empty string when no machine has this serial
            // number, because the lookup then returns null.
            return Convert.ToString(GetSingle("Machine", columnName, "SerialNo", SqlDbType.NVarChar, DBTableNameConstant.NVARCHAR_DEFAULT_SIZE, serialNo));
        }

        public String GetMachineSerialNo()
        {
            // The cast throws when SerialNo is NULL and gives null when the Machine table has no
            // row.
            return (string)GetSingle("Machine", "SerialNo");
        }

        public void SetMachineSerialNo(String newSerialNo)
        {
            // There is no WHERE clause, so every Machine row gets the new serial number.
            Execute("UPDATE Machine SET SerialNo = @p0", newSerialNo);
        }

        public void DeleteMachineRecords()
        {
            // Removes every row, after which GetSingle on Machine finds nothing.
            Execute("DELETE FROM Machine");
        }

        /// <summary>
        /// Writes the column and returns what it then holds.
        /// </summary>
        private UInt32 SetMachineValue(string columnName, object value)
        {
            // The column name is placed into the text, and every Machine row is updated.
            Execute("UPDATE Machine SET [" + columnName + "] = @p0", value);
            // Reading the value back returns what the column actually stores.
            return GetMachineValue(columnName);
        }

        private UInt32 GetMachineValue(string columnName)
        {
            // The column must hold an int, because unboxing any other type throws.
            return (uint)(int)GetSingle("Machine", columnName);
        }

        public UInt32 SetSyringeSpeed(UInt32 speed)
        {
            return SetMachineValue("SpeedPipettingAspirate", speed);
        }

        public UInt32 SetSyringeSpeedLow(UInt32 speed)
        {
            return SetMachineValue("SpeedPipettingLow", speed);
        }

        public UInt32 SetSyringeRamp(UInt32 ramp)
        {
            return SetMachineValue("RampPipettingAspirate", ramp);
        }

        public UInt32 SetSyringeRampLow(UInt32 ramp)
        {
            return SetMachineValue("RampPipettingLow", ramp);
        }

        /// <summary>
        /// The size is kept as the pipettor factor that goes with it.
        /// </summary>
        public UInt32 SetSyringeSize(UInt32 size)
        {
            // The size is stored as a factor, FACTOR_500_SYRINGE * 500 / size: 250 gives about
            // 1451.34 and 1000 about 362.83.
            Execute("UPDATE Machine SET FactorPipettordeciulTouStep = @p0", FACTOR_500_SYRINGE * SYRINGE_SIZE_500 / size);
            // The size is derived back from the stored factor and rounded, so a factor of about
            // 1451.34 gives 250. The column must come back as a double for the cast.
            return (uint)Math.Round(FACTOR_500_SYRINGE * SYRINGE_SIZE_500 / (double)GetSingle("Machine", "FactorPipettordeciulTouStep"));
        }

        /// <summary>
        /// The getters read the same columns the setters above write and read back.
        /// </summary>
        public UInt32 GetSyringeSpeed()
        {
            return GetMachineValue("SpeedPipettingAspirate");
        }

        public UInt32 GetSyringeSpeedLow()
        {
            return GetMachineValue("SpeedPipettingLow");
        }

        public UInt32 GetSyringeRamp()
        {
            return GetMachineValue("RampPipettingAspirate");
        }

        public UInt32 GetSyringeRampLow()
        {
            return GetMachineValue("RampPipettingLow");
        }

        public UInt32 SetWastePumpSpeed(UInt32 speed)
        {
            // Writes the SpeedReturnPump column of the Machine row and returns what it then holds.
            return SetMachineValue("SpeedReturnPump", speed);
        }

        //-------------------------------------------------------------------------
        // Positions

        public int GetXYZPositionFromName(String name)
        {
            // A name with no row makes the result null, and unboxing it to int throws.
            return (int)Scalar("SELECT ID FROM XYZPosition WHERE Name = @p0", name);
        }

        public void UpdateSpecifiedZPosition(String positionName, int zPosition)
        {
            // Every position with this name gets the new height.
            Execute("UPDATE XYZPosition SET ZPos = @p0 WHERE Name = @p1", zPosition, positionName);
        }

        public void UpdateWashBinZPosition(int washBinZ)
        {
            // The row is found through the Machine table's WashbinPosition, so no position name is
            // needed.
            Execute("UPDATE XYZPosition SET ZPos = @p0 WHERE ID = (SELECT WashbinPosition FROM Machine)", washBinZ);
        }

        public void UpdateReagentZPosition(int reagentNr, int reagentZPos)
        {
            // Reagent positions are named by number, so reagent 3 is the row named "Reagent 3".
            UpdateSpecifiedZPosition("Reagent " + reagentNr, reagentZPos);
        }

        public void SetVialType(int vialNumber, bool setToControlSample)
        {
            // All vial locations at any XYZPosition with this VialPosition change together.
            Execute("UPDATE VialLocation SET IsControl = @p0 WHERE XYZPosition IN (SELECT ID FROM XYZPosition WHERE VialPosition = @p1)", setToControlSample, vialNumber);
        }

        //-------------------------------------------------------------------------
        // Patients, admissions, events and recordings

        public void AddPatient(String patientID, String firstName, String lastName)
        {
            Execute("INSERT INTO Patient (PatientID, FirstName, LastName) VALUES (@p0, @p1, @p2)", patientID, firstName, lastName);
        }

        public void UpdatePatient(String patientID, String firstName, String lastName)
        {
            // The identifier goes in as both old and new, so only the names change and the
            // admissions keep their link.
            UpdatePatient(patientID, patientID, firstName, lastName);
        }

        /// <summary>
        /// The admissions of the patient follow a new identifier.
        /// </summary>
        public void UpdatePatient(String currentPatientID, String newPatientID, String newFirstName, String newLastName)
        {
            // The patient row is renamed before its admissions are pointed at the new identifier.
            Execute("UPDATE Patient SET PatientID = @p0, FirstName = @p1, LastName = @p2 WHERE PatientID = @p3", newPatientID, newFirstName, newLastName, currentPatientID);
            Execute("UPDATE Admission SET Patient = @p0 WHERE Patient = @p1", newPatientID, currentPatientID);
        }

        public int AddAdmission(String machineSerialNo, String patientID, DateTime admissionTime, Guid uniqueID, String admissionMachineSerialNo)
        {
            // Returns the new admission's identity, read by Insert on the same connection.
            return Insert("INSERT INTO Admission (Machine, Patient, AdmissionDate, UniqueID, AdmissionMachine) VALUES (@p0, @p1, @p2, @p3, @p4)",
                machineSerialNo, patientID, admissionTime, uniqueID, admissionMachineSerialNo);
        }

        public int AddAdmission(String machineSerialNo, String patientID, DateTime admissionTime, out Guid uniqueID, String admissionMachineSerialNo)
        {
            // A fresh GUID is made here and handed back to the caller through uniqueID.
            uniqueID = Guid.NewGuid();
            return AddAdmission(machineSerialNo, patientID, admissionTime, uniqueID, admissionMachineSerialNo);
        }

        public IDataReader GetAdmissions(String patientID)
        {
            // Oldest admission first; the reader is the caller's to close.
            return Reader("SELECT * FROM Admission WHERE Patient = @p0 ORDER BY AdmissionDate", patientID);
        }

        public void UpdateAdmissionEndDate(Guid uniqueID, DateTime endDate)
        {
            // The admission is found by its GUID, not by its identity.
            Execute("UPDATE Admission SET EndDate = @p0 WHERE UniqueID = @p1", endDate, uniqueID);
        }

        /// <summary>
        /// Ends every admission that has not ended.
        /// </summary>
        public void UpdateAdmissionEndDateForNulls(DateTime endDate)
        {
            // Only admissions with no end date are changed; those already ended keep theirs.
            Execute("UPDATE Admission SET EndDate = @p0 WHERE EndDate IS NULL", endDate);
        }

        public int AddEvent(int admission, DateTime timestamp, String text)
        {
            // Text is bracketed because it is also the name of an SQL type.
            return Insert("INSERT INTO Events (Admission, EventTime, [Text]) VALUES (@p0, @p1, @p2)", admission, timestamp, text);
        }

        public bool DeleteEvent(int admission, DateTime timestamp, String text)
        {
            // An event is identified by admission, time and text together. The result is true when
            // at least one such row was removed, and duplicates all go.
            return Execute("DELETE FROM Events WHERE Admission = @p0 AND EventTime = @p1 AND [Text] = @p2", admission, timestamp, text) > 0;
        }

        public bool ModifyEvent(int admission, DateTime timestamp, String text, DateTime newTimestamp, String newText)
        {
            // The event is found by its old time and text and given the new ones; the result is
            // false when none matched.
            return Execute("UPDATE Events SET EventTime = @p0, [Text] = @p1 WHERE Admission = @p2 AND EventTime = @p3 AND [Text] = @p4", newTimestamp, newText, admission, timestamp, text) > 0;
        }

        public IDataReader GetEvents(int admission)
        {
            // Oldest event first.
            return Reader("SELECT * FROM Events WHERE Admission = @p0 ORDER BY EventTime", admission);
        }

        public void AddCatheterLocation(String name)
        {
            Execute("INSERT INTO CatheterLocation (Name) VALUES (@p0)", name);
        }

        public int AddRecording(int admission, String analyte, String catheterLocation, DateTime start)
        {
            // Returns the recording's identity, which MD measurements then refer to.
            return Insert("INSERT INTO Recording (Admission, Analyte, CatheterLocation, Start) VALUES (@p0, @p1, @p2, @p3)", admission, analyte, catheterLocation, start);
        }

        public IDataReader GetRecordings(String patientID)
        {
            // Recordings reach the patient through their admission, ordered by start with the
            // oldest first.
            return Reader("SELECT r.* FROM Recording r JOIN Admission a ON r.Admission = a.ID WHERE a.Patient = @p0 ORDER BY r.Start", patientID);
        }

        //-------------------------------------------------------------------------
        // MD measurements

        public void AddMDMeasurement(int[] recordings, DateTime[] measurementTimes, DateTime[] injectionTimes, UInt32[] attempts, String[] theVialIDs, double[] theConcentrations,
            int[] measurementStatus, UInt32[] waterValue, UInt32[] offset, double[] A, double[] B, double[] C, double[] D)
        {
            // The arrays are parallel and read by index up to recordings.Length. Each row is its
            // own insert, not part of one transaction.
            for (int i = 0; i < recordings.Length; i++)
            {
                // Calibration is not set here, and CurveData and Hidden are both 0 because no
                // points are stored.
                Execute("INSERT INTO MDMeasurement (Recording, MeasurementTimestamp, InjectionTime, Attempt, VialID, Concentration, MeasurementStatus, WaterValue, [Offset],"
                    + " A, B, C, D, CurveData, Hidden) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, 0, 0)",
                    recordings[i], measurementTimes[i], injectionTimes[i], attempts[i], theVialIDs[i], theConcentrations[i], measurementStatus[i], waterValue[i], offset[i],
                    A[i], B[i], C[i], D[i]);
            }
        }

        public void AddMDMeasurementAndSamples(int recording, int calibration, DateTime measurementTime, DateTime injectionTime,
            UInt32 attempt, String vialID, double theConcentration, int measurementStatus, UInt32 waterValue, UInt32 offset,
            double A, double B, double C, double D, UInt32[] theSamples, UInt32[] theTimes, bool setCalibrationToNull)
        {
            // CurveData is 1 only when there are samples; a null or empty array gives 0.
            // setCalibrationToNull stores NULL in place of calibration.
            int id = Insert("INSERT INTO MDMeasurement (Recording, Calibration, MeasurementTimestamp, InjectionTime, Attempt, VialID, Concentration, MeasurementStatus,"
                + " WaterValue, [Offset], A, B, C, D, CurveData, Hidden) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, 0)",
                recording, setCalibrationToNull ? (object)DBNull.Value : calibration, measurementTime, injectionTime, attempt, vialID, theConcentration, measurementStatus,
                waterValue, offset, A, B, C, D, theSamples != null && theSamples.Length > 0);
            // A measurement read back from a medium comes without its curve (null).
            if (theSamples != null)
            {
                // The points are tied to the new identity; an empty array writes none.
                AddPoints("MDMeasurementPoint", "MDMeasurementID", id, theSamples, theTimes);
            }
        }

        public void SetMDMeasurementHidden(int recording, DateTime measurementTime, UInt32 attempt, bool hidden)
        {
            // A measurement is found by recording, time and attempt together.
            Execute("UPDATE MDMeasurement SET Hidden = @p0 WHERE Recording = @p1 AND MeasurementTimestamp = @p2 AND Attempt = @p3", hidden, recording, measurementTime, attempt);
        }

        /// <summary>
        /// The MD measurements of the analyte, newest injection first.
        /// </summary>
        public IDataReader FetchMDSamples(String analyteCode)
        {
            // Measurements reach the analyte through their recording.
            return Reader("SELECT m.* FROM MDMeasurement m JOIN Recording r ON m.Recording = r.ID WHERE r.Analyte = @p0 ORDER BY m.InjectionTime DESC", analyteCode);
        }

        //-------------------------------------------------------------------------
        // Calibrations and control samples

        public int AddCalibration(int rackType, int rackIndividualCode, DateTime expireDate, String reagentType, String linearityInterval, DateTime calibrationTime, int calibrationOrder)
        {
            // Returns the identity that this calibration's injections and control samples refer
            // to.
            return Insert("INSERT INTO Calibration (RackRackType, RackIndividualCode, RackExpireDate, ReagentType, LinearityInterval, CalibrationTime, CalibrationOrder)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", rackType, rackIndividualCode, expireDate, reagentType, linearityInterval, calibrationTime, calibrationOrder);
        }

        public int AddCalibration(String reagentType, String linearityInterval, DateTime calibrationTime, int calibrationOrder)
        {
            // The rack columns are not named here and so are left to their defaults.
            return Insert("INSERT INTO Calibration (ReagentType, LinearityInterval, CalibrationTime, CalibrationOrder) VALUES (@p0, @p1, @p2, @p3)",
                reagentType, linearityInterval, calibrationTime, calibrationOrder);
        }

        public void UpdateCalibration(int identityInDB, int calibrationOrder)
        {
            // Only the order of the calibration with this identity changes.
            Execute("UPDATE Calibration SET CalibrationOrder = @p0 WHERE ID = @p1", calibrationOrder, identityInDB);
        }

        public IDataReader GetCalibration(int rackType, int rackIndividualCode, DateTime expireDate, String reagentType)
        {
            // The rack is identified by type, individual code and expire date together, as in
            // Rack. Oldest calibration first.
            return Reader("SELECT * FROM Calibration WHERE RackRackType = @p0 AND RackIndividualCode = @p1 AND RackExpireDate = @p2 AND ReagentType = @p3 ORDER BY CalibrationTime",
                rackType, rackIndividualCode, expireDate, reagentType);
        }

        /// <summary>
        /// The calibrations of the reagent type made from timeLimit on.
        /// </summary>
        public IDataReader GetCalibration(DateTime timeLimit, String reagentType)
        {
            // Oldest first; a calibration made exactly at timeLimit is included.
            return Reader("SELECT * FROM Calibration WHERE CalibrationTime >= @p0 AND ReagentType = @p1 ORDER BY CalibrationTime", timeLimit, reagentType);
        }

        public IDataReader GetCalibrationInjection(int calibration)
        {
            return Reader("SELECT * FROM CalibrationInjection WHERE Calibration = @p0 ORDER BY InjectionTime", calibration);
        }

        public void AddCalibrationInjection(int calibration, bool blankInjection, DateTime injectionTime, uint waterValue, uint offset,
            UInt32[] thePoints, UInt32[] theTimes, bool approved, double coeffA, double coeffB, double coeffC, double coeffD,
            double Res2Sum)
        {
            // The new identity becomes the owner of the curve points written next.
            int id = Insert("INSERT INTO CalibrationInjection (Calibration, Blank, InjectionTime, WaterValue, [Offset], Approved, A, B, C, D, Res2Sum)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                calibration, blankInjection, injectionTime, waterValue, offset, approved, coeffA, coeffB, coeffC, coeffD, Res2Sum);
            // Points and times are paired by index and written in one transaction.
            AddPoints("CalibrationInjectionPoint", "CalibrationInjection", id, thePoints, theTimes);
        }

        /// <summary>
        /// The blank or calibrator injections of the reagent type, newest first.
        /// </summary>
        public IDataReader FetchCalibrations(bool blank, String aReagentType)
        {
            // A true blank picks the blank injections, and false picks the calibrator injections.
            return Reader("SELECT ci.* FROM CalibrationInjection ci JOIN Calibration c ON ci.Calibration = c.ID WHERE ci.Blank = @p0 AND c.ReagentType = @p1 ORDER BY ci.InjectionTime DESC",
                blank, aReagentType);
        }

        public void AddControlSample(int calibrationDbId, String analyte, DateTime controlSampleTime, double concentration,
            uint waterLevel, uint offset, uint attempt, int measurementStatus, double A, double B, double C, double D, UInt32[] points, UInt32[] times)
        {
            // A null calibrator type marks a manual control sample, and its auto-control result is
            // stored as NULL too.
            AddAutoControlSample(calibrationDbId, analyte, controlSampleTime, concentration, waterLevel, offset, attempt, measurementStatus, A, B, C, D, points, times, null, null);
        }

        public void AddAutoControlSample(int calibrationDbId, String analyte, DateTime controlSampleTime, double concentration,
            uint waterLevel, uint offset, uint attempt, int measurementStatus, double A, double B, double C, double D, UInt32[] points, UInt32[] times,
            String calibratorType, int autoControlResult)
        {
            // The result is boxed so the private overload can also take NULL for it.
            AddAutoControlSample(calibrationDbId, analyte, controlSampleTime, concentration, waterLevel, offset, attempt, measurementStatus, A, B, C, D, points, times, calibratorType, (object)autoControlResult);
        }

        /// <summary>
        /// A control sample without a calibrator type is a manual one.
        /// </summary>
        private void AddAutoControlSample(int calibrationDbId, String analyte, DateTime controlSampleTime, double concentration,
            uint waterLevel, uint offset, uint attempt, int measurementStatus, double A, double B, double C, double D, UInt32[] points, UInt32[] times,
            String calibratorType, object autoControlResult)
        {
            // AutoControl is derived: it is true exactly when a calibrator type is given.
            int id = Insert("INSERT INTO ControlSample (Calibration, Analyte, ControlSampleTime, Concentration, WaterLevel, [Offset], Attempt, MeasurementStatus, A, B, C, D,"
                + " AutoControl, CalibratorType, AutoControlResult) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)",
                calibrationDbId, analyte, controlSampleTime, concentration, waterLevel, offset, attempt, measurementStatus, A, B, C, D,
                calibratorType != null, calibratorType, autoControlResult);
            // The curve is stored under the new control sample's identity.
            AddPoints("ControlSamplePoint", "ControlSample", id, points, times);
        }

        //-------------------------------------------------------------------------
        // Racks, bottles and remaining volumes

        public void AddRack(int rackType, int rackIndividualCode, DateTime expireDate, String machineSerialNo, DateTime startUsage, bool hasBeenMixed, bool hasBeenPierced)
        {
            Execute("INSERT INTO Rack (RackType, IndividualCode, ExpireDate, Machine, StartUsage, HasBeenMixed, HasBeenPierced) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                rackType, rackIndividualCode, expireDate, machineSerialNo, startUsage, hasBeenMixed, hasBeenPierced);
        }

        public IDataReader GetRack(int rackType, int rackIndividualCode, DateTime expireDate)
        {
            // A rack is keyed by type, individual code and expire date; the reader is the caller's
            // to close.
            return Reader("SELECT * FROM Rack WHERE RackType = @p0 AND IndividualCode = @p1 AND ExpireDate = @p2", rackType, rackIndividualCode, expireDate);
        }

        public void SaveRackStatus(int rackType, int individualCode, DateTime expireDate, String machine, DateTime startUsage, bool hasBeenMixed, bool hasBeenPierced)
        {
            // Updates first; when no row matched, the rack is new and is inserted with the same
            // values.
            if (Execute("UPDATE Rack SET Machine = @p0, StartUsage = @p1, HasBeenMixed = @p2, HasBeenPierced = @p3 WHERE RackType = @p4 AND IndividualCode = @p5 AND ExpireDate = @p6",
                machine, startUsage, hasBeenMixed, hasBeenPierced, rackType, individualCode, expireDate) == 0)
            {
                AddRack(rackType, individualCode, expireDate, machine, startUsage, hasBeenMixed, hasBeenPierced);
            }
        }

        public void UpdateRackHolder(int code, int rackTypeCode, int rackIndividualCode)
        {
            // Sets the rack and clears its expire date.
            Execute("UPDATE RackHolder SET RackTypeCode = @p0, RackIndividualCode = @p1, RackExpireDate = NULL WHERE Code = @p2", rackTypeCode, rackIndividualCode, code);
        }

        public void UpdateRackHolder(int code, int rackTypeCode, int rackIndividualCode, DateTime rackExpireDate)
        {
            // Sets the rack together with its expire date.
            Execute("UPDATE RackHolder SET RackTypeCode = @p0, RackIndividualCode = @p1, RackExpireDate = @p2 WHERE Code = @p3", rackTypeCode, rackIndividualCode, rackExpireDate, code);
        }

        public void UpdateRackHolder(int codeOfRackHolderToClear)
        {
            // Clears all three rack columns, which leaves the holder empty.
            Execute("UPDATE RackHolder SET RackTypeCode = NULL, RackIndividualCode = NULL, RackExpireDate = NULL WHERE Code = @p0", codeOfRackHolderToClear);
        }

        public void AddRackType(String miledexRef, bool productionRack, bool reusable, int typeCode)
        {
            // Values bind by position, so typeCode fills Code even though it is the last argument.
            Execute("INSERT INTO RackType (Code, MILEDEXReference, Reusable, ProductionRack) VALUES (@p0, @p1, @p2, @p3)", typeCode, miledexRef, reusable, productionRack);
        }

        public void AddRackTypeReagentCompositeTypeLnk(int rackType, String reagentCompositeType, int xyzPosition, int pierceXyzPosition, int priority)
        {
            Execute("INSERT INTO RackTypeReagentCompositeTypeLnk (RackType, ReagentCompositeType, XYZPosition, PierceXYZPosition, Priority) VALUES (@p0, @p1, @p2, @p3, @p4)",
                rackType, reagentCompositeType, xyzPosition, pierceXyzPosition, priority);
        }

        public void AddServiceCompositeType(String name, int rackType, int xyzPosition, String type, String typeExtra1, String typeExtra2, int capacity)
        {
            Execute("INSERT INTO ServiceCompositeType (Name, RackType, XYZPosition, CompositeType, TypeExtra1, TypeExtra2, Capacity) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                name, rackType, xyzPosition, type, typeExtra1, typeExtra2, capacity);
        }

        /// <summary>
        /// Added only when the rack has a row of its own.
        /// </summary>
        public void AddReagentComposite(String compositeType, int rackTypeCode, int rackIndividualCode, DateTime rackExpireDate, int remainingVolume)
        {
            // The rack key is copied from the matching Rack row by INSERT ... SELECT. The
            // remaining volume binds as @p1, between the composite type and the rack key.
            Execute("INSERT INTO ReagentComposite (CompositeType, RackTypeCode, RackIndividualCode, RackExpireDate, RemainingVolume)"
                + " SELECT @p0, RackType, IndividualCode, ExpireDate, @p1 FROM Rack WHERE RackType = @p2 AND IndividualCode = @p3 AND ExpireDate = @p4",
                compositeType, remainingVolume, rackTypeCode, rackIndividualCode, rackExpireDate);
        }

        public void UpdateReagentCompositeRemainingVolume(int rackType, int individualCode, DateTime expireDate, String reagentCompositeType, int newRemainingVolume)
        {
            // Updates first and inserts when no row matched; that insert in turn needs the rack
            // row.
            if (Execute("UPDATE ReagentComposite SET RemainingVolume = @p0 WHERE RackTypeCode = @p1 AND RackIndividualCode = @p2 AND RackExpireDate = @p3 AND CompositeType = @p4",
                newRemainingVolume, rackType, individualCode, expireDate, reagentCompositeType) == 0)
            {
                AddReagentComposite(reagentCompositeType, rackType, individualCode, expireDate, newRemainingVolume);
            }
        }

        public Object GetReagentCompositeRemainingVolume(int rackType, int individualCode, DateTime expireDate, String reagentCompositeType)
        {
            // The result is null when no composite row exists and DBNull.Value when its volume is
            // NULL.
            return Scalar("SELECT RemainingVolume FROM ReagentComposite WHERE RackTypeCode = @p0 AND RackIndividualCode = @p1 AND RackExpireDate = @p2 AND CompositeType = @p3",
                rackType, individualCode, expireDate, reagentCompositeType);
        }

        /// <summary>
        /// Kept only when the rack has a row of its own.
        /// </summary>
        public void UpdateCalibratorRemainingVolume(int rackType, int rackIndividualCode, DateTime expireDate, String calibratorType, int newRemainingVolume)
        {
            // The same pattern of updating first and inserting when nothing matched. The insert
            // copies the key from Rack, so without a rack row nothing is added.
            if (Execute("UPDATE SynthesizedSolution SET RemainingVolume = @p0 WHERE RackType = @p1 AND IndividualCode = @p2 AND ExpireDate = @p3 AND CalibratorType = @p4",
                newRemainingVolume, rackType, rackIndividualCode, expireDate, calibratorType) == 0)
            {
                Execute("INSERT INTO SynthesizedSolution (RackType, IndividualCode, ExpireDate, CalibratorType, RemainingVolume)"
                    + " SELECT RackType, IndividualCode, ExpireDate, @p0, @p1 FROM Rack WHERE RackType = @p2 AND IndividualCode = @p3 AND ExpireDate = @p4",
                    calibratorType, newRemainingVolume, rackType, rackIndividualCode, expireDate);
            }
        }

        public void UpdateSynthesizedSolutionRemainingVolume(int rackType, int individualCode, DateTime expireDate, String calibratorType, int remainingVolume)
        {
            // Writes the same table and columns as UpdateCalibratorRemainingVolume.
            UpdateCalibratorRemainingVolume(rackType, individualCode, expireDate, calibratorType, remainingVolume);
        }

        public Object GetSynthesizedSolutionRemainingVolume(int rackType, int individualCode, DateTime expireDate, String calibratorType)
        {
            // The result is null when there is no row and DBNull.Value when the volume is NULL.
            return Scalar("SELECT RemainingVolume FROM SynthesizedSolution WHERE RackType = @p0 AND IndividualCode = @p1 AND ExpireDate = @p2 AND CalibratorType = @p3",
                rackType, individualCode, expireDate, calibratorType);
        }

        /// <summary>
        /// A new bottle in the position has not been pierced yet.
        /// </summary>
        public void UpdateBottlePosition_ReagentComposite(int positionNo, DateTime startUsage, String compositeType, int remainingVolume)
        {
            // These position updates keep at most one of CompositeType and CalibratorType set;
            // this one sets the composite and clears the calibrator.
            Execute("UPDATE BottlePosition SET StartUsage = @p0, CompositeType = @p1, CalibratorType = NULL, RemainingVolume = @p2, HasBeenPierced = 0 WHERE PositionNo = @p3",
                startUsage, compositeType, remainingVolume, positionNo);
        }

        public void UpdateBottlePosition_Calibrator(int positionNo, DateTime startUsage, String calibratorType, int remainingVolume)
        {
            // Sets the calibrator and clears the composite, with the pierced flag reset.
            Execute("UPDATE BottlePosition SET StartUsage = @p0, CompositeType = NULL, CalibratorType = @p1, RemainingVolume = @p2, HasBeenPierced = 0 WHERE PositionNo = @p3",
                startUsage, calibratorType, remainingVolume, positionNo);
        }

        public void UpdateBottlePosition_Clear(int positionNo)
        {
            // A volume of 0 and no type mark the position as empty.
            Execute("UPDATE BottlePosition SET StartUsage = NULL, CompositeType = NULL, CalibratorType = NULL, RemainingVolume = 0, HasBeenPierced = 0 WHERE PositionNo = @p0", positionNo);
        }

        public void UpdateBottlePosition_RemainingVolume(int positionNo, int remainingVolume)
        {
            // Only the volume changes; the types and the pierced flag stay.
            Execute("UPDATE BottlePosition SET RemainingVolume = @p0 WHERE PositionNo = @p1", remainingVolume, positionNo);
        }

        public void UpdateBottlePosition_Pierce(int positionNo, bool hasBeenPierced)
        {
            Execute("UPDATE BottlePosition SET HasBeenPierced = @p0 WHERE PositionNo = @p1", hasBeenPierced, positionNo);
        }

        //-------------------------------------------------------------------------
        // Chemistry definitions

        public void AddUnit(String unit, bool isMolar, double slope)
        {
            // The unit row is added with its molar flag and slope as given.
            Execute("INSERT INTO Unit (UnitName, IsMolar, Slope) VALUES (@p0, @p1, @p2)", unit, isMolar, slope);
        }

        public void AddReagentType(String reagentTypeName, String analyte, int intervalInMilliseconds, int delayTimeInIntervals,
            int noOfMeasurements, bool wavelengthVIS, TimeSpan calibrationInterval, TimeSpan maxAllowedCalibrationInterval, bool useBlank, bool useExtremeMax, String linearityInterval)
        {
            // Time spans are stored as ticks of 100 ns each, so one day is 864000000000.
            Execute("INSERT INTO ReagentType (ReagentTypeName, Analyte, IntervalInMilliseconds, DelayTimeInIntervals, NoOfMeasurements, WavelengthVIS, CalibrationInterval,"
                + " MaxAllowedCalibrationInterval, UseBlank, UseExtremeMax, CurrentLinearityInterval) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                reagentTypeName, analyte, intervalInMilliseconds, delayTimeInIntervals, noOfMeasurements, wavelengthVIS, calibrationInterval.Ticks,
                maxAllowedCalibrationInterval.Ticks, useBlank, useExtremeMax, linearityInterval);
        }

        public void AddReagentTypeLinearityData(String linearityInterval, String reagentTypeName, TimeSpan life, double linearityLimit, double detectionLimit, int sampleVolume,
            double initialAbsorbanceBlankMax, double initialAbsorbanceBlankMin, double TimeZeroOffset, double TimeZeroOffsetDeviationLimit, double BlankSlopeMax, double BlankSlopeMin,
            double SampleTimeZeroOffset, double SampleTimeZeroDeviationLimit)
        {
            // Life is stored as ticks too.
            Execute("INSERT INTO ReagentTypeLinearityData (LinearityInterval, ReagentTypeName, Life, LinearityLimit, DetectionLimit, SampleVolume, InitialAbsorbanceBlankMax,"
                + " InitialAbsorbanceBlankMin, TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
                linearityInterval, reagentTypeName, life.Ticks, linearityLimit, detectionLimit, sampleVolume, initialAbsorbanceBlankMax, initialAbsorbanceBlankMin,
                TimeZeroOffset, TimeZeroOffsetDeviationLimit, BlankSlopeMax, BlankSlopeMin, SampleTimeZeroOffset, SampleTimeZeroDeviationLimit);
        }

        public void AddReagentCompositeType(String name, String reagentType, int capacity, int stepsAfterSensor)
        {
            Execute("INSERT INTO ReagentCompositeType (ReagentCompositeTypeName, ReagentType, Capacity, StepsAfterSensor) VALUES (@p0, @p1, @p2, @p3)",
                name, reagentType, capacity, stepsAfterSensor);
        }

        public void AddReagentCompositeTypeLinData(String linearityInterval, String reagentCompositeType, int volumePerInjection)
        {
            Execute("INSERT INTO ReagentCompositeTypeLinData (LinearityInterval, ReagentCompositeTypeName, VolumePerInjection) VALUES (@p0, @p1, @p2)",
                linearityInterval, reagentCompositeType, volumePerInjection);
        }

        public void UpdateReagentType(String reagentTypeName, bool useExtremeMax)
        {
            // Only UseExtremeMax changes, for the named reagent type.
            Execute("UPDATE ReagentType SET UseExtremeMax = @p0 WHERE ReagentTypeName = @p1", useExtremeMax, reagentTypeName);
        }

        public void UpdateCalibrationInterval(String reagentTypeName, TimeSpan calibrationInterval, TimeSpan maxAllowedCalibrationInterval)
        {
            Execute("UPDATE ReagentType SET CalibrationInterval = @p0, MaxAllowedCalibrationInterval = @p1 WHERE ReagentTypeName = @p2",
                calibrationInterval.Ticks, maxAllowedCalibrationInterval.Ticks, reagentTypeName);
        }

        public void SetGlucoseDelay(UInt32 delay)
        {
            // The glucose reagent is addressed by its fixed name, GlucoseReagent.
            Execute("UPDATE ReagentType SET DelayTimeInIntervals = @p0 WHERE ReagentTypeName = @p1", delay, "GlucoseReagent");
        }

        public UInt32 GetGlucoseDelay()
        {
            // The casts need the row to exist and the column to hold an int.
            return (uint)(int)Scalar("SELECT DelayTimeInIntervals FROM ReagentType WHERE ReagentTypeName = @p0", "GlucoseReagent");
        }

        /// <summary>
        /// Sets one column of the linearity data of the reagent type, in the given linearity
        /// interval or (li null) in all of them.
        /// </summary>
        private void UpdateLinearityData(string columnName, String reagentTypeName, String li, object value)
        {
            // @p2 appears twice and binds the same li value. NULL matches every interval;
            // otherwise only the named interval matches.
            Execute("UPDATE ReagentTypeLinearityData SET [" + columnName + "] = @p0 WHERE ReagentTypeName = @p1 AND (@p2 IS NULL OR LinearityInterval = @p2)",
                value, reagentTypeName, li);
        }

        private object GetLinearityData(string columnName, String reagentTypeName, String li)
        {
            // Here li is compared directly, so a null li matches no row and the result is null.
            return Scalar("SELECT [" + columnName + "] FROM ReagentTypeLinearityData WHERE ReagentTypeName = @p0 AND LinearityInterval = @p1", reagentTypeName, li);
        }

        public void UpdateLinearityLimit(String reagentTypeName, String li, double value)
        {
            UpdateLinearityData("LinearityLimit", reagentTypeName, li, value);
        }

        public void UpdateDetectionLimit(String reagentTypeName, String li, double value)
        {
            UpdateLinearityData("DetectionLimit", reagentTypeName, li, value);
        }

        public double GetDetectionLimit(String reagentTypeName, String li)
        {
            // The cast needs a row whose value is a non-NULL double.
            return (double)GetLinearityData("DetectionLimit", reagentTypeName, li);
        }

        public UInt32 GetPyruvatePreclinicalLinearityLimit()
        {
            // The cast truncates toward zero, so a stored 12.7 is returned as 12.
            return (uint)(double)GetLinearityData("LinearityLimit", "PyruvateReagent", "PreClinical");
        }

        public void SetPyruvatePreclinicalLinearityLimit(UInt32 level)
        {
            // The level is converted to a double for the column.
            UpdateLinearityLimit("PyruvateReagent", "PreClinical", level);
        }

        /// <summary>
        /// Lifts the lower limit of the initial blank absorbance (to 0) in every linearity
        /// interval.
        /// </summary>
        public void UpdateInitialBlankMin(String reagentTypeName)
        {
            // A null li means every linearity interval of the reagent type.
            UpdateLinearityData("InitialAbsorbanceBlankMin", reagentTypeName, null, 0.0);
        }

        public void UpdateInitialBlankMax(String reagentTypeName, int value)
        {
            // The value is stored as a double, in every linearity interval.
            UpdateLinearityData("InitialAbsorbanceBlankMax", reagentTypeName, null, (double)value);
        }

        public void UpdateInitialAbsorbanceBlankMin(String reagentType, int blankMin)
        {
            // The value is stored as a double, in every linearity interval.
            UpdateLinearityData("InitialAbsorbanceBlankMin", reagentType, null, (double)blankMin);
        }

        public void UpdateBlankSlopeMax(String reagentTypeName, double blankSlopeMax)
        {
            UpdateLinearityData("BlankSlopeMax", reagentTypeName, null, blankSlopeMax);
        }

        public void UpdateBlankSlopeMin(String reagentTypeName, double blankSlopeMin)
        {
            UpdateLinearityData("BlankSlopeMin", reagentTypeName, null, blankSlopeMin);
        }

        /// <summary>
        /// The life in days, in every linearity interval.
        /// </summary>
        public void SetReagentLife(String reagentType, int life)
        {
            // For example, 30 days become 25920000000000 ticks.
            UpdateLinearityData("Life", reagentType, null, TimeSpan.FromDays(life).Ticks);
        }

        /// <summary>
        /// The sample volume of the reagent type and the reagent volume of its bottles, in the
        /// given linearity interval or (null) in all of them.
        /// </summary>
        public void UpdateReagentVolumes(String reagentType, String linearityinterval, int sampleVolume, int reagentVolume)
        {
            // The sample volume goes to the reagent type's linearity data, and the reagent volume
            // goes to every composite type of that reagent type.
            UpdateLinearityData("SampleVolume", reagentType, linearityinterval, sampleVolume);
            // As in UpdateLinearityData, a NULL @p1 matches every interval.
            Execute("UPDATE ReagentCompositeTypeLinData SET VolumePerInjection = @p0 WHERE (@p1 IS NULL OR LinearityInterval = @p1)"
                + " AND ReagentCompositeTypeName IN (SELECT ReagentCompositeTypeName FROM ReagentCompositeType WHERE ReagentType = @p2)",
                reagentVolume, linearityinterval, reagentType);
        }

        public void UpdateReagentVolumes(String reagentType, int sampleVolume, int reagentVolume)
        {
            UpdateReagentVolumes(reagentType, null, sampleVolume, reagentVolume);
        }

        /// <summary>
        /// One row per reagent type, linearity interval and composite type, so a type with two
        /// composite types yields two rows. The columns are type name, interval, sample volume and
        /// volume per injection.
        /// </summary>
        private const string SAMPLE_REAGENT_VOLUMES = "SELECT d.ReagentTypeName, d.LinearityInterval, d.SampleVolume, l.VolumePerInjection FROM ReagentTypeLinearityData d"
            + " JOIN ReagentType t ON d.ReagentTypeName = t.ReagentTypeName JOIN ReagentCompositeType c ON c.ReagentType = d.ReagentTypeName"
            + " JOIN ReagentCompositeTypeLinData l ON l.ReagentCompositeTypeName = c.ReagentCompositeTypeName AND l.LinearityInterval = d.LinearityInterval";

        /// <summary>
        /// { sample volume, reagent volume } in 1/10 ul.
        /// </summary>
        public int[] GetSampleReagentVolumes(String reagentType, String linearityinterval)
        {
            lock (this)
            {
                OpenConnection();
                try
                {
                    // Only the first joined row is read; its columns 2 and 3 are the sample volume
                    // and the reagent volume.
                    using (IDataReader rdr = Reader(SAMPLE_REAGENT_VOLUMES + " WHERE d.ReagentTypeName = @p0 AND d.LinearityInterval = @p1", reagentType, linearityinterval))
                    {
                        rdr.Read();
                        return new int[] { rdr.GetInt32(2), rdr.GetInt32(3) };
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        public StringBuilder GetSampleReagentVolumes()
        {
            // A null filter gives every row.
            return GetSampleReagentVolumes(null);
        }

        /// <summary>
        /// One line per reagent type and linearity interval, of the given linearity interval or
        /// analyte or (null) of all.
        /// </summary>
        public StringBuilder GetSampleReagentVolumes(String linearityIntervalOrAnalyte)
        {
            // The one value is tried both as a linearity interval and as an analyte; null gives
            // all rows.
            return Lines(SAMPLE_REAGENT_VOLUMES + " WHERE @p0 IS NULL OR d.LinearityInterval = @p0 OR t.Analyte = @p0", "{0} {1}: sample {2}, reagent {3}", linearityIntervalOrAnalyte);
        }

        public StringBuilder GetDetectionLimits()
        {
            return GetDetectionLimits(null);
        }

        public StringBuilder GetDetectionLimits(String linearityIntervalOrAnalyte)
        {
            // Uses the same filter as the volume lines.
            return Lines("SELECT d.ReagentTypeName, d.LinearityInterval, d.DetectionLimit FROM ReagentTypeLinearityData d JOIN ReagentType t ON d.ReagentTypeName = t.ReagentTypeName"
                + " WHERE @p0 IS NULL OR d.LinearityInterval = @p0 OR t.Analyte = @p0", "{0} {1}: {2}", linearityIntervalOrAnalyte);
        }

        private StringBuilder Lines(string sql, string format, params object[] values)
        {
            StringBuilder sb = new StringBuilder();
            lock (this)
            {
                OpenConnection();
                try
                {
                    using (IDataReader rdr = Reader(sql, values))
                    {
                        // One buffer is reused for every row; its length follows the query's
                        // columns, which the format's indexes must stay within.
                        object[] row = new object[rdr.FieldCount];
                        while (rdr.Read())
                        {
                            rdr.GetValues(row);
                            // The format takes the row values by column index. With "{0} {1}:
                            // {2}", the row GlucoseReagent, PreClinical, 5 gives "GlucoseReagent
                            // PreClinical: 5", ended by CR LF.
                            sb.AppendFormat(format, row).Append("\r\n");
                        }
                    }
                }
                finally
                {
                    CloseConnection();
                }
            }
            return sb;
        }

        public void UpdateReagentCapacity(String reagentType, UInt32 capacity)
        {
            // Every composite type of the reagent type gets the capacity.
            Execute("UPDATE ReagentCompositeType SET Capacity = @p0 WHERE ReagentType = @p1", capacity, reagentType);
        }

        //-------------------------------------------------------------------------
        // Calibrators and controls

        public void AddCalibratorType(String name, int noOfCalibratorInjections, TimeSpan life, int capacity, bool isAutoControl, int stepsAfterSensor)
        {
            // Life is stored as ticks.
            Execute("INSERT INTO CalibratorType (CalibratorTypeName, NoOfCalibratorInjections, Life, Capacity, IsAutoControl, StepsAfterSensor) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                name, noOfCalibratorInjections, life.Ticks, capacity, isAutoControl, stepsAfterSensor);
        }

        public void AddCalibratorAnalyte(String analyte, String calibratorType, double concentration)
        {
            // Arguments bind by position, so calibratorType fills CalibratorType even though
            // analyte comes first.
            Execute("INSERT INTO CalibratorAnalyte (CalibratorType, Analyte, Concentration) VALUES (@p0, @p1, @p2)", calibratorType, analyte, concentration);
        }

        public void AddCalibratorResponseConstraint(String calibratorType, String reagentType, String linearityInterval, double responseLimitMax, double responseLimitMin)
        {
            Execute("INSERT INTO CalibratorResponseConstraint (CalibratorType, ReagentType, LinearityInterval, ResponseLimitMax, ResponseLimitMin) VALUES (@p0, @p1, @p2, @p3, @p4)",
                calibratorType, reagentType, linearityInterval, responseLimitMax, responseLimitMin);
        }

        /// <summary>
        /// Appended to the constraint updates so that only calibrator types that are not
        /// auto-controls are changed.
        /// </summary>
        private const string NON_AUTO_CONTROL = " AND CalibratorType IN (SELECT CalibratorTypeName FROM CalibratorType WHERE IsAutoControl = 0)";

        /// <summary>
        /// The accepted response of the calibrators (not the auto-controls) for the reagent type.
        /// </summary>
        public void UpdateCalibratorConstraint(String reagentTypeName, String linearityInterval, double min, double max)
        {
            // Both limits of the one linearity interval are set together.
            Execute("UPDATE CalibratorResponseConstraint SET ResponseLimitMin = @p0, ResponseLimitMax = @p1 WHERE ReagentType = @p2 AND LinearityInterval = @p3" + NON_AUTO_CONTROL,
                min, max, reagentTypeName, linearityInterval);
        }

        public void SetLactateCalibratorResponseUpperLimit(Double upperLimit)
        {
            // Applies to every linearity interval of LactateReagent.
            Execute("UPDATE CalibratorResponseConstraint SET ResponseLimitMax = @p0 WHERE ReagentType = @p1" + NON_AUTO_CONTROL, upperLimit, "LactateReagent");
        }

        /// <summary>
        /// The accepted concentrations of the low auto-control: its nominal level
        /// +/- LOW_CONTROL_TOLERANCE.
        /// </summary>
        public void UpdateLowControlsConstraints()
        {
            // A correlated subquery giving the nominal concentration of this row's calibrator type
            // for the analyte of its reagent type.
            const string NOMINAL = "(SELECT a.Concentration FROM CalibratorAnalyte a JOIN ReagentType t ON a.Analyte = t.Analyte"
                + " WHERE a.CalibratorType = CalibratorResponseConstraint.CalibratorType AND t.ReagentTypeName = CalibratorResponseConstraint.ReagentType)";
            // A nominal level of 2.0 gives limits 1.6 and 2.4. Only the rows of AutoControlLow are
            // changed.
            Execute("UPDATE CalibratorResponseConstraint SET ResponseLimitMin = @p0 * " + NOMINAL + ", ResponseLimitMax = @p1 * " + NOMINAL + " WHERE CalibratorType = @p2",
                1 - LOW_CONTROL_TOLERANCE, 1 + LOW_CONTROL_TOLERANCE, "AutoControlLow");
        }

        public double GetNominalControlLevel(String CalibratorType, String AnalyteCode)
        {
            // The unboxing needs a matching row with a double concentration.
            return (double)Scalar("SELECT Concentration FROM CalibratorAnalyte WHERE CalibratorType = @p0 AND Analyte = @p1", CalibratorType, AnalyteCode);
        }

        private double GetCalibratorResponseConstraint(string columnName, String CalibratorType, String AnalyteCode, String LinearityInterval)
        {
            // The analyte is matched through the constraint's reagent type. The column name is
            // placed into the text, and only the two limit columns are passed.
            return (double)Scalar("SELECT c.[" + columnName + "] FROM CalibratorResponseConstraint c JOIN ReagentType t ON c.ReagentType = t.ReagentTypeName"
                + " WHERE c.CalibratorType = @p0 AND t.Analyte = @p1 AND c.LinearityInterval = @p2", CalibratorType, AnalyteCode, LinearityInterval);
        }

        public double GetCalibratorResponseConstraintMin(String CalibratorType, String AnalyteCode, String LinearityInterval)
        {
            return GetCalibratorResponseConstraint("ResponseLimitMin", CalibratorType, AnalyteCode, LinearityInterval);
        }

        public double GetCalibratorResponseConstraintMax(String CalibratorType, String AnalyteCode, String LinearityInterval)
        {
            return GetCalibratorResponseConstraint("ResponseLimitMax", CalibratorType, AnalyteCode, LinearityInterval);
        }

        public void InitiateCalibratorResponses()
        {
            // Uses the fixed file in the same folder as the database.
            InitiateCalibratorResponses(CALIBRATOR_RESPONSES_FILE);
        }

        /// <summary>
        /// Takes the nominal levels and accepted responses from an XML file with CalibratorAnalyte
        /// and CalibratorResponseConstraint rows (as TransmitDatabase writes them).
        /// </summary>
        public void InitiateCalibratorResponses(String fileName)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(fileName);
            // A table missing from the file is skipped, so a file may carry either set.
            if (ds.Tables.Contains("CalibratorAnalyte"))
            {
                foreach (DataRow row in ds.Tables["CalibratorAnalyte"].Rows)
                {
                    // Only existing rows change; a row in the file with no matching database row
                    // is ignored.
                    Execute("UPDATE CalibratorAnalyte SET Concentration = @p0 WHERE CalibratorType = @p1 AND Analyte = @p2",
                        Convert.ToDouble(row["Concentration"]), row["CalibratorType"], row["Analyte"]);
                }
            }
            if (ds.Tables.Contains("CalibratorResponseConstraint"))
            {
                foreach (DataRow row in ds.Tables["CalibratorResponseConstraint"].Rows)
                {
                    Execute("UPDATE CalibratorResponseConstraint SET ResponseLimitMin = @p0, ResponseLimitMax = @p1 WHERE CalibratorType = @p2 AND ReagentType = @p3 AND LinearityInterval = @p4",
                        Convert.ToDouble(row["ResponseLimitMin"]), Convert.ToDouble(row["ResponseLimitMax"]), row["CalibratorType"], row["ReagentType"], row["LinearityInterval"]);
                }
            }
        }

        /// <summary>
        /// Calibrator types are named "Calibrator" and their number.
        /// </summary>
        public bool UseCalibrator(System.UInt32 calibratorType)
        {
            // Calibrator type 3 looks for the non-auto-control type named Calibrator3; the result
            // is true when that type exists.
            return Scalar("SELECT CalibratorTypeName FROM CalibratorType WHERE CalibratorTypeName = @p0 AND IsAutoControl = 0", "Calibrator" + calibratorType) != null;
        }

        public System.UInt32 GetCalibratorType()
        {
            // The reverse: the first non-auto-control type, such as Calibrator3, gives 3. A name
            // whose rest is not a number makes Parse throw.
            return uint.Parse(((string)Scalar("SELECT CalibratorTypeName FROM CalibratorType WHERE IsAutoControl = 0")).Substring("Calibrator".Length));
        }

        //-------------------------------------------------------------------------
        // Production tests

        public void AddMajorTest(String name, String description)
        {
            Execute("INSERT INTO MajorTest (Name, Description) VALUES (@p0, @p1)", name, description);
        }

        public void AddMinorTest(String majorTest, String name, String description)
        {
            // name binds before majorTest, which matches the column order.
            Execute("INSERT INTO MinorTest (Name, MajorTest, Description) VALUES (@p0, @p1, @p2)", name, majorTest, description);
        }

        public int AddProductionTest(String machine, DateTime testStart)
        {
            // Returns the identity that the test cases refer to.
            return Insert("INSERT INTO ProductionTest (Machine, TestStart) VALUES (@p0, @p1)", machine, testStart);
        }

        public void AddProductionTestCaseAndValues(int productionTest, String minorTest, int batch, int number, double resultValue, bool success, double[] theValues)
        {
            // No water value or offset is given, so both are stored as NULL.
            AddProductionTestCaseAndValues(productionTest, minorTest, batch, number, resultValue, success, theValues, DBNull.Value, DBNull.Value);
        }

        public void AddProductionTestCaseAndValues(int productionTest, String minorTest, int batch, int number, double resultValue, bool success, double[] theValues, int waterValue, int offset)
        {
            // The values are boxed so the private overload can also take NULL.
            AddProductionTestCaseAndValues(productionTest, minorTest, batch, number, resultValue, success, theValues, (object)waterValue, (object)offset);
        }

        /// <summary>
        /// The values are kept as samples taken one second apart.
        /// </summary>
        private void AddProductionTestCaseAndValues(int productionTest, String minorTest, int batch, int number, double resultValue, bool success, double[] theValues, object waterValue, object offset)
        {
            // The new case's identity owns the samples written below.
            int id = Insert("INSERT INTO ProductionTestCase (ProductionTest, MinorTest, Batch, Number, ResultValue, Success, WaterValue, [Offset]) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                productionTest, minorTest, batch, number, resultValue, success, waterValue, offset);
            for (int i = 0; i < theValues.Length; i++)
            {
                // Value i is sample number i at i * MS_PER_SAMPLE ms, so the third value (i = 2)
                // is at 2000 ms. Each value is its own insert.
                Execute("INSERT INTO Sample (ProductionTestCase, Number, TimeInMs, SampleValue) VALUES (@p0, @p1, @p2, @p3)", id, i, i * MS_PER_SAMPLE, theValues[i]);
            }
        }

        public void UpdateProductionTestCase(int productionTest, String minorTest, int batch, bool success, String failReason, String comment)
        {
            // Every case of the batch is set, whatever its Number.
            Execute("UPDATE ProductionTestCase SET Success = @p0, FailReason = @p1, Comment = @p2 WHERE ProductionTest = @p3 AND MinorTest = @p4 AND Batch = @p5",
                success, failReason, comment, productionTest, minorTest, batch);
        }

        public void UpdateProductionTestCasePostAnalysis(int productionTest, String minorTest, int batch, int number, bool postAnalysisSuccess, String failReason, String comment)
        {
            // Only the one case with this Number changes.
            Execute("UPDATE ProductionTestCase SET PostAnalysisOK = @p0, FailReason = @p1, Comment = @p2 WHERE ProductionTest = @p3 AND MinorTest = @p4 AND Batch = @p5 AND Number = @p6",
                postAnalysisSuccess, failReason, comment, productionTest, minorTest, batch, number);
        }

        public void UpdateProductionTestCasePostAnalysis(int productionTest, String minorTest, int batch, bool postAnalysisSuccess, String failReason, String comment)
        {
            // Every case of the batch is set.
            Execute("UPDATE ProductionTestCase SET PostAnalysisOK = @p0, FailReason = @p1, Comment = @p2 WHERE ProductionTest = @p3 AND MinorTest = @p4 AND Batch = @p5",
                postAnalysisSuccess, failReason, comment, productionTest, minorTest, batch);
        }

        /// <summary>
        /// Columns in this order: MajorTest, MinorTest, Batch, Number, Success, PostAnalysisOK,
        /// ResultValue, FailReason, Comment.
        /// </summary>
        public IDataReader GetProductionTestCases(int productionTest)
        {
            // Ordered by case identity, that is, in the order the cases were added.
            return Reader("SELECT m.MajorTest, c.MinorTest, c.Batch, c.Number, c.Success, c.PostAnalysisOK, c.ResultValue, c.FailReason, c.Comment"
                + " FROM ProductionTestCase c JOIN MinorTest m ON c.MinorTest = m.Name WHERE c.ProductionTest = @p0 ORDER BY c.ID", productionTest);
        }

        public IDataReader GetProductionTests(String machineSerialNo)
        {
            // Newest test first.
            return Reader("SELECT * FROM ProductionTest WHERE Machine = @p0 ORDER BY ID DESC", machineSerialNo);
        }

        //-------------------------------------------------------------------------
        // Removal of old data

        /// <summary>
        /// An admission is empty when it has ended and holds neither MD measurements nor events.
        /// </summary>
        private const string EMPTY_ADMISSION = "NOT EXISTS (SELECT * FROM Recording r JOIN MDMeasurement m ON m.Recording = r.ID WHERE r.Admission = Admission.ID)"
            + " AND NOT EXISTS (SELECT * FROM Events e WHERE e.Admission = Admission.ID)";

        public int DeleteUnusedAdmissions()
        {
            // Only ended admissions go; the EMPTY_ADMISSION test is joined with AND.
            return Execute("DELETE FROM Admission WHERE EndDate IS NOT NULL AND " + EMPTY_ADMISSION);
        }

        public int DeleteUnusedPatients()
        {
            // Patients whose admissions have all been removed, for example by
            // DeleteUnusedAdmissions, are removed as well.
            return Execute("DELETE FROM Patient WHERE NOT EXISTS (SELECT * FROM Admission WHERE Admission.Patient = Patient.PatientID)");
        }

        /// <summary>
        /// Removes every patient and admission, and so every recording, MD measurement and event.
        /// Returns the count of admissions removed.
        /// </summary>
        public int DeleteAllPatientData()
        {
            // Admissions go first and then patients; the count returned is that of the admissions.
            int count = Execute("DELETE FROM Admission");
            Execute("DELETE FROM Patient");
            return count;
        }

        public int DeleteOldAdmissions(DateTime timeLimit, int activeAdmission)
        {
            // activeAdmission is kept however old it is.
            return Execute("DELETE FROM Admission WHERE AdmissionDate < @p0 AND ID <> @p1", timeLimit, activeAdmission);
        }

        public int DeleteOldMDMeasurements(DateTime timeLimit)
        {
            // int.MaxValue puts no practical limit on the batch.
            return DeleteOldMDMeasurements(timeLimit, int.MaxValue);
        }

        public int DeleteOldMDMeasurements(DateTime timeLimit, int maxDeleteCount)
        {
            // Identities are collected first, up to maxDeleteCount, and then deleted one by one. A
            // caller can repeat the call until it returns 0.
            return ExecuteForEach(ReadIdentities(maxDeleteCount, "SELECT ID FROM MDMeasurement WHERE MeasurementTimestamp < @p0", timeLimit),
                "DELETE FROM MDMeasurement WHERE ID = @p0");
        }

        public int DeleteOldMDMeasurementPoints(DateTime timeLimit)
        {
            return DeleteOldMDMeasurementPoints(timeLimit, int.MaxValue);
        }

        /// <summary>
        /// Removes the curves of at most maxDeleteCount old MD measurements; returns their count.
        /// </summary>
        public int DeleteOldMDMeasurementPoints(DateTime timeLimit, int maxDeleteCount)
        {
            // CurveData = 1 picks only measurements that still have points. Setting it to 0 once
            // the points are gone keeps the next batch from picking the same ones.
            return ExecuteForEach(ReadIdentities(maxDeleteCount, "SELECT ID FROM MDMeasurement WHERE MeasurementTimestamp < @p0 AND CurveData = 1", timeLimit),
                "DELETE FROM MDMeasurementPoint WHERE MDMeasurementID = @p0", "UPDATE MDMeasurement SET CurveData = 0 WHERE ID = @p0");
        }

        public int DeleteEventsWithEmptyAdmission(DateTime timeLimit, int maxDeleteCount)
        {
            // Events older than timeLimit whose admission has no MD measurement, deleted one
            // identity at a time.
            return ExecuteForEach(ReadIdentities(maxDeleteCount, "SELECT ID FROM Events WHERE EventTime < @p0 AND NOT EXISTS (SELECT * FROM Recording r"
                + " JOIN MDMeasurement m ON m.Recording = r.ID WHERE r.Admission = Events.Admission)", timeLimit), "DELETE FROM Events WHERE ID = @p0");
        }

        /// <summary>
        /// Removes the curves of at most maxDeleteCount old control samples; returns their count.
        /// </summary>
        public int DeleteOldControlSamplePoints(DateTime timeLimit, int maxDeleteCount)
        {
            // Only samples that still have points are selected, so each batch moves on to new
            // ones.
            return ExecuteForEach(ReadIdentities(maxDeleteCount, "SELECT ID FROM ControlSample WHERE ControlSampleTime < @p0"
                + " AND EXISTS (SELECT * FROM ControlSamplePoint p WHERE p.ControlSample = ControlSample.ID)", timeLimit), "DELETE FROM ControlSamplePoint WHERE ControlSample = @p0");
        }

        public int DeleteOldControlSamples(DateTime timeLimit)
        {
            // Removes whole rows, whether or not their points are still there.
            return Execute("DELETE FROM ControlSample WHERE ControlSampleTime < @p0", timeLimit);
        }

        public int DeleteOldProductionTests(DateTime timeLimit)
        {
            // Removes every production test started before timeLimit.
            return Execute("DELETE FROM ProductionTest WHERE TestStart < @p0", timeLimit);
        }

        public int DeleteOldRacksStartUsage(DateTime timeLimit)
        {
            // Removes racks whose usage started before timeLimit.
            return Execute("DELETE FROM Rack WHERE StartUsage < @p0", timeLimit);
        }

        public int DeleteOldRacksExpireDate(DateTime timeLimit)
        {
            // Removes racks that expired before timeLimit.
            return Execute("DELETE FROM Rack WHERE ExpireDate < @p0", timeLimit);
        }

        public int DeleteOldCalibrations(DateTime timeLimit)
        {
            // Removes calibrations made before timeLimit.
            return Execute("DELETE FROM Calibration WHERE CalibrationTime < @p0", timeLimit);
        }

        public int DeleteOldCalibrationInjectionPoints(DateTime timeLimit)
        {
            // Removes the points of injections older than timeLimit; the injections themselves
            // stay.
            return Execute("DELETE FROM CalibrationInjectionPoint WHERE CalibrationInjection IN (SELECT ID FROM CalibrationInjection WHERE InjectionTime < @p0)", timeLimit);
        }
    }
}
