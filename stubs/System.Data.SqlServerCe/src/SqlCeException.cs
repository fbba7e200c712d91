// Stand-in for SQL Server Compact's SqlCeException (System.Data.SqlServerCe): carries the errors
// of the SQLite engine (Mono.Data.Sqlite) that the stand-in hands on to.
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// An error reported by the database engine. NativeError is SQL Server Compact's number of
    /// the error; 25035 (file sharing violation) while another connection holds the file.
    /// </summary>
    public class SqlCeException : DbException
    {
        private const int SSCE_M_FILESHAREVIOLATION = 25035;

        private int nativeError;

        internal SqlCeException(SqliteException e)
            : base(e.Message, e)
        {
            nativeError = (e.ErrorCode == SQLiteErrorCode.Busy || e.ErrorCode == SQLiteErrorCode.Locked) ? SSCE_M_FILESHAREVIOLATION : (int)e.ErrorCode;
        }

        public int NativeError
        {
            get { return nativeError; }
        }
    }
}
