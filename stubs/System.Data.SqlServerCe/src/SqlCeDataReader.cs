// Stand-in for SQL Server Compact's SqlCeDataReader (System.Data.SqlServerCe), handing on to a
// SQLite reader (Mono.Data.Sqlite). An identity column, which SQLite holds as INTEGER, is read as
// the int it is in SQL Server Compact. Closing the reader ends its SQLite statement, so that the
// file can be closed.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : IDataReader
    {
        private SqliteDataReader theReader;
        private SqliteCommand theCommand;

        internal SqlCeDataReader(SqliteDataReader aReader, SqliteCommand aCommand)
        {
            theReader = aReader;
            theCommand = aCommand;
        }

        private bool IsIdentity(int i)
        {
            return theReader.GetDataTypeName(i) == "INTEGER";
        }

        public bool Read()
        {
            try
            {
                return theReader.Read();
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e);
            }
        }

        public object GetValue(int i)
        {
            object value = theReader.GetValue(i);
            // Unlike SQL Server Compact, which returns each column's own type, this stub returns
            // any long from a column declared INTEGER as an int. The cast is unchecked, so a value
            // outside int range wraps.
            return (value is long && IsIdentity(i)) ? (object)(int)(long)value : value;
        }

        public int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
            {
                values[i] = GetValue(i);
            }
            return n;
        }

        public Type GetFieldType(int i)
        {
            // Any column declared INTEGER is reported as int here, to match the value GetValue
            // returns.
            return IsIdentity(i) ? typeof(int) : theReader.GetFieldType(i);
        }

        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public int FieldCount { get { return theReader.FieldCount; } }
        public int Depth { get { return theReader.Depth; } }
        public bool IsClosed { get { return theReader.IsClosed; } }
        public int RecordsAffected { get { return theReader.RecordsAffected; } }
        public int GetOrdinal(string name) { return theReader.GetOrdinal(name); }
        public string GetName(int i) { return theReader.GetName(i); }
        public string GetDataTypeName(int i) { return theReader.GetDataTypeName(i); }
        public bool IsDBNull(int i) { return theReader.IsDBNull(i); }
        public bool GetBoolean(int i) { return theReader.GetBoolean(i); }
        public byte GetByte(int i) { return theReader.GetByte(i); }
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return theReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
        public char GetChar(int i) { return theReader.GetChar(i); }
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return theReader.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
        public IDataReader GetData(int i) { return theReader.GetData(i); }
        public DateTime GetDateTime(int i) { return theReader.GetDateTime(i); }
        public decimal GetDecimal(int i) { return theReader.GetDecimal(i); }
        public double GetDouble(int i) { return theReader.GetDouble(i); }
        public float GetFloat(int i) { return theReader.GetFloat(i); }
        public Guid GetGuid(int i) { return theReader.GetGuid(i); }
        public short GetInt16(int i) { return theReader.GetInt16(i); }
        public int GetInt32(int i) { return theReader.GetInt32(i); }
        public long GetInt64(int i) { return theReader.GetInt64(i); }
        public string GetString(int i) { return theReader.GetString(i); }
        public DataTable GetSchemaTable() { return theReader.GetSchemaTable(); }
        public bool NextResult() { return theReader.NextResult(); }
        public void Close() { theReader.Close(); theCommand.Dispose(); }
        public void Dispose() { Close(); }
    }
}
