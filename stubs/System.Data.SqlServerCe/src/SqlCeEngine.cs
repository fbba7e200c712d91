// Stand-in for SQL Server Compact's SqlCeEngine (System.Data.SqlServerCe): creates the database
// file as an empty SQLite database (Mono.Data.Sqlite).
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private string theConnectionString;

        public SqlCeEngine(string connectionString)
        {
            theConnectionString = connectionString;
        }

        public void CreateDatabase()
        {
            SqliteConnection.CreateFile(SqlCeConnection.FileName(theConnectionString));
        }

        public void Dispose()
        {
        }
    }
}
