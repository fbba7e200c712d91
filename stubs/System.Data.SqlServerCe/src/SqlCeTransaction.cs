// Stand-in for SQL Server Compact's SqlCeTransaction (System.Data.SqlServerCe), handing on to a
// SQLite transaction (Mono.Data.Sqlite).
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : IDisposable
    {
        private SqliteTransaction theTransaction;

        internal SqlCeTransaction(SqliteTransaction aTransaction)
        {
            theTransaction = aTransaction;
        }

        public void Commit()
        {
            theTransaction.Commit();
        }

        /// <summary>
        /// Disposing a transaction that was not committed rolls it back.
        /// </summary>
        public void Dispose()
        {
            theTransaction.Dispose();
        }
    }
}
