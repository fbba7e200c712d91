// Stand-in for SQL Server Compact's SqlCeConnection (System.Data.SqlServerCe), handing on to a
// SQLite connection (Mono.Data.Sqlite) on the same file.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to one database file, named by "Data Source=file" as SQL Server Compact takes
    /// it. Foreign keys are enforced, as SQL Server Compact does.
    /// </summary>
    public sealed class SqlCeConnection
    {
        internal SqliteConnection theConnection;

        public SqlCeConnection(string connectionString)
        {
            theConnection = new SqliteConnection("Data Source=" + FileName(connectionString) + ";BinaryGUID=False");
        }

        /// <summary>
        /// The file named by the connection string, with the device's backslashes turned into the
        /// separator of this system (the SQLite library opens the file itself).
        /// </summary>
        internal static string FileName(string connectionString)
        {
            string file = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim();
            return file.Replace('\\', Path.DirectorySeparatorChar);
        }

        public ConnectionState State
        {
            get { return theConnection.State; }
        }

        public void Open()
        {
            theConnection.Open();
            using (SqlCeCommand cmd = new SqlCeCommand("PRAGMA foreign_keys = ON", this))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void Close()
        {
            theConnection.Close();
        }

        public SqlCeTransaction BeginTransaction()
        {
            return new SqlCeTransaction(theConnection.BeginTransaction());
        }
    }
}
