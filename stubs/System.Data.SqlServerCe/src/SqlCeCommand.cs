// Stand-in for SQL Server Compact's SqlCeCommand (System.Data.SqlServerCe), handing on to a
// SQLite command (Mono.Data.Sqlite). The two points where SQL Server Compact's SQL differs from
// SQLite's and that the callers use are turned over: an "int IDENTITY(1,1) PRIMARY KEY" column and
// "@@IDENTITY".
using System;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDisposable
    {
        private static readonly Regex IDENTITY_COLUMN = new Regex(@"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);

        private SqliteCommand theCommand;
        private SqlCeParameterCollection theParameters;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            commandText = IDENTITY_COLUMN.Replace(commandText, "INTEGER PRIMARY KEY AUTOINCREMENT");
            theCommand = new SqliteCommand(commandText.Replace("@@IDENTITY", "last_insert_rowid()"), connection.theConnection);
            theParameters = new SqlCeParameterCollection(theCommand.Parameters);
        }

        public SqlCeParameterCollection Parameters
        {
            get { return theParameters; }
        }

        public int ExecuteNonQuery()
        {
            try
            {
                return theCommand.ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e);
            }
        }

        public SqlCeDataReader ExecuteReader()
        {
            try
            {
                return new SqlCeDataReader(theCommand.ExecuteReader(), theCommand);
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e);
            }
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            using (SqlCeDataReader rdr = ExecuteReader())
            {
                return rdr.Read() ? rdr.GetValue(0) : null;
            }
        }

        public void Dispose()
        {
            theCommand.Dispose();
        }
    }
}
