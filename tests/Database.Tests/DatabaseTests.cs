/*
 * Tests IscusDBAdmin on the real database file, starting each test with FirstStart, which removes
 * the file and runs InitiateDatabase. The tests cover startup and reopening, a requested backup,
 * adding admissions and measurements, migration from revision 1, sending every table as XML,
 * locking with TotalCloseConnection(true), and the removal of old curve points in batches.
 * Reader-based queries need OpenConnection before them and CloseConnection in a finally block.
 * GetSingle manages its connection itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using System.Xml;
using MILEDEX.Database;
using MILEDEX.DatabaseAdminCe;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The database as the analyzer starts it (InitiateDatabase, then GetSingle) and as the core
    /// uses it, on the real file \NAND Store\MCU\IscusDB.sdf, which each test creates anew.
    /// </summary>
    public class DatabaseTests : IClassFixture<DeviceFolders>
    {
        private const string DATABASE_FILE = @"\NAND Store\MCU\IscusDB.sdf";
        private const string BACKUP_FILE = @"\NAND Store\MCU\IscusDB.bak";

        private readonly IscusDBAdmin theDB = IscusDBAdmin.GetUniqueInstance();

        /// <summary>
        /// A first start on a folder without a database.
        /// </summary>
        private void FirstStart()
        {
            // The connection is closed first so that the file can be deleted.
            theDB.TotalCloseConnection(false);
            File.Delete(DATABASE_FILE);
            Assert.True(theDB.InitiateDatabase());
        }

        [Fact]
        public void FirstStartCreatesTheDatabaseAndASecondStartOpensTheSameData()
        {
            FirstStart();
            Assert.True(File.Exists(DATABASE_FILE));
            Assert.Equal(1, (int)theDB.GetSingle("Machine", "GuiCode"));
            Assert.False((bool)theDB.GetSingle("Machine", "SimulatorAdapter"));
            // A row with a null column gives DBNull.Value. Compare the Assert.Null case below,
            // where no row matches at all.
            Assert.Equal(DBNull.Value, theDB.GetSingle("Machine", "ShutdownTimestamp"));

            theDB.UpdateMachine(theDB.GetMachineSerialNo(), "GuiCode", SqlDbType.Int, 0);
            // The GuiCode of 0 is read back after a full close and a new InitiateDatabase, which
            // shows the change was written to the file.
            theDB.TotalCloseConnection(false);
            Assert.True(theDB.InitiateDatabase());
            Assert.Equal(0, (int)theDB.GetSingle("Machine", "GuiCode"));
        }

        [Fact]
        public void ABackupRequestedIsMadeAtTheNextStart()
        {
            FirstStart();
            File.Delete(BACKUP_FILE);
            theDB.AddRequestToBackupDB();
            // The request alone writes no backup; the backup is made only by the next
            // InitiateDatabase.
            Assert.False(File.Exists(BACKUP_FILE));

            Assert.True(theDB.InitiateDatabase());
            // Equal file lengths show the backup is a copy of the database file.
            Assert.Equal(new FileInfo(DATABASE_FILE).Length, new FileInfo(BACKUP_FILE).Length);
        }

        [Fact]
        public void AnAdmissionAddedComesBackForItsPatient()
        {
            FirstStart();
            theDB.AddPatient("P1", "Ann", "Smith");
            Guid uniqueID;
            int id = theDB.AddAdmission(theDB.GetMachineSerialNo(), "P1", new DateTime(2020, 5, 1, 8, 30, 0), out uniqueID, null);

            // The reader needs an open connection, and the finally block closes it even when an
            // assertion fails.
            theDB.OpenConnection();
            try
            {
                using (IDataReader rdr = theDB.GetAdmissions("P1"))
                {
                    Assert.True(rdr.Read());
                    Assert.Equal(id, rdr.GetInt32(rdr.GetOrdinal("ID")));
                    Assert.Equal(uniqueID, rdr.GetGuid(rdr.GetOrdinal("UniqueID")));
                    Assert.Equal(new DateTime(2020, 5, 1, 8, 30, 0), rdr.GetDateTime(rdr.GetOrdinal("AdmissionDate")));
                    Assert.True(rdr.IsDBNull(rdr.GetOrdinal("EndDate")));
                    // A second Read returning false shows exactly one admission was stored for P1.
                    Assert.False(rdr.Read());
                }
            }
            finally
            {
                theDB.CloseConnection();
            }
            Assert.Equal("P1", theDB.GetSingle("Admission", "Patient", "UniqueID", SqlDbType.NVarChar, 50, uniqueID));
            // With no row for P2, GetSingle returns null rather than DBNull.Value.
            Assert.Null(theDB.GetSingle("Patient", "PatientID", "PatientID", SqlDbType.NVarChar, 50, "P2"));
        }

        [Fact]
        public void ADatabaseOfTheFirstStructureGetsTheKitVersionAtTheNextStart()
        {
            FirstStart();
            // The connection is closed so that a separate SqlCeConnection can open the file and
            // alter it.
            theDB.TotalCloseConnection(false);
            SqlCeConnection old = new SqlCeConnection("Data Source=" + DATABASE_FILE);
            old.Open();
            // Dropping KitVersion and setting DBRevision to 1 turns the new database back into the
            // first structure.
            new SqlCeCommand("ALTER TABLE Machine DROP COLUMN KitVersion", old).ExecuteNonQuery();
            SqlCeCommand revision = new SqlCeCommand("UPDATE Machine SET DBRevision = @p0", old);
            revision.Parameters.AddWithValue("@p0", 1);
            revision.ExecuteNonQuery();
            old.Close();

            Assert.True(theDB.InitiateDatabase());
            Assert.Equal(1, (int)theDB.GetSingle("Machine", "KitVersion"));
            // The next start adds KitVersion with the value 1 and raises DBRevision from 1 to 2.
            Assert.Equal(2, (int)theDB.GetSingle("Machine", "DBRevision"));
        }

        [Fact]
        public void AMeasurementReadBackWithoutItsCurveIsStored()
        {
            FirstStart();
            int admission = theDB.AddAdmission(theDB.GetMachineSerialNo(), null, DateTime.Now, Guid.NewGuid(), null);
            int recording = theDB.AddRecording(admission, "Glucose", "Liver", DateTime.Now);

            // The -1 and the two null arrays store the measurement without a curve. Its
            // concentration of 1.8 must still be readable.
            theDB.AddMDMeasurementAndSamples(recording, -1, DateTime.Now, DateTime.Now, 1, "V1", 1.8, 0, 0, 0, 0, 0, 0, 0, null, null, true);

            Assert.Equal(1.8, (double)theDB.GetSingle("MDMeasurement", "Concentration", "Recording", SqlDbType.Int, 0, recording));
        }

        [Fact]
        public void TransmitDatabaseHandsEveryTableToItsCallback()
        {
            FirstStart();
            List<string> tables = new List<string>();
            theDB.TransmitDatabase("000000(1.1.2020 12:00)",
                delegate(byte[] xmlDoc, string tableName, string error)
                {
                    // Every table must arrive without an error, as well-formed XML in UTF-16.
                    // LoadXml throws if the XML is not well formed.
                    Assert.Equal("", error);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(Encoding.Unicode.GetString(xmlDoc));
                    tables.Add(tableName);
                },
                delegate(uint procent, string tableName) { });

            Assert.Equal(43, tables.Count);
            // Tables are handed over in the same order that GetTablesInUpdateOrder(uint.MaxValue)
            // returns.
            Assert.Equal(theDB.GetTablesInUpdateOrder(uint.MaxValue).ToArray(), tables.ToArray());
        }

        [Fact]
        public void ATotalCloseLocksTheDatabaseUntilItIsUnlocked()
        {
            FirstStart();
            theDB.OpenConnection();
            theDB.OpenConnection();
            // Both opens are counted and closed together, and the true argument locks the
            // database.
            Assert.Equal(2, theDB.TotalCloseConnection(true));
            // While locked, even GetSingle throws InvalidOperationException; UnlockDatabase makes
            // it usable again.
            Assert.Throws<InvalidOperationException>(() => theDB.GetSingle("Machine", "GuiCode"));

            theDB.UnlockDatabase();
            Assert.Equal(1, (int)theDB.GetSingle("Machine", "GuiCode"));
        }

        [Fact]
        public void OldCurvesAreRemovedAtMostMaxDeleteCountAtATime()
        {
            FirstStart();
            int admission = theDB.AddAdmission(theDB.GetMachineSerialNo(), null, DateTime.Now, Guid.NewGuid(), null);
            int recording = theDB.AddRecording(admission, "Glucose", "Liver", DateTime.Now);
            foreach (DateTime time in new DateTime[] { DateTime.Now.AddDays(-3), DateTime.Now.AddDays(-2), DateTime.Now.AddDays(-2), DateTime.Now })
            {
                // Each measurement stores a curve of two points. Three of the measurements are
                // older than the one-day cutoff used below.
                theDB.AddMDMeasurementAndSamples(recording, 0, time, time, 1, null, 5.0, 0, 1000, 10, 0, 0, 0, 0, new uint[] { 900, 910 }, new uint[] { 0, 1000 }, true);
            }

            Assert.Equal(2, theDB.DeleteOldMDMeasurementPoints(DateTime.Now.AddDays(-1), 2));
            Assert.Equal(1, theDB.DeleteOldMDMeasurementPoints(DateTime.Now.AddDays(-1), 2));
            // The maximum is 2, so the three old measurements are cleared as 2, then 1, then 0.
            Assert.Equal(0, theDB.DeleteOldMDMeasurementPoints(DateTime.Now.AddDays(-1), 2));
            theDB.OpenConnection();
            try
            {
                using (IDataReader rdr = theDB.GetTable("MDMeasurementPoint"))
                {
                    Assert.True(rdr.Read() && rdr.Read());
                    // Exactly two points remain, which are the curve of the recent measurement.
                    Assert.False(rdr.Read());
                }
            }
            finally
            {
                theDB.CloseConnection();
            }
        }
    }
}
