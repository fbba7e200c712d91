// Stand-in for SQL Server Compact's SqlCeParameterCollection and SqlCeParameter
// (System.Data.SqlServerCe), handing on to SQLite parameters (Mono.Data.Sqlite).
using System;
using System.Data.SqlTypes;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameterCollection
    {
        private SqliteParameterCollection theParameters;

        internal SqlCeParameterCollection(SqliteParameterCollection parameters)
        {
            theParameters = parameters;
        }

        /// <summary>
        /// The size argument is ignored here, whereas the library's Add stores it as the
        /// parameter's Size.
        /// </summary>
        public SqlCeParameter Add(string parameterName, SqlDbType dbType, int size)
        {
            SqliteParameter p = new SqliteParameter(parameterName, DbTypeOf(dbType));
            theParameters.Add(p);
            return new SqlCeParameter(p);
        }

        /// <summary>
        /// The type is taken from the value.
        /// </summary>
        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            SqlCeParameter p = new SqlCeParameter(new SqliteParameter(parameterName));
            p.Value = value;
            theParameters.Add(p.theParameter);
            return p;
        }

        private static DbType DbTypeOf(SqlDbType dbType)
        {
            switch (dbType)
            {
                case SqlDbType.Int:
                    return DbType.Int32;
                case SqlDbType.BigInt:
                    return DbType.Int64;
                case SqlDbType.Bit:
                    return DbType.Boolean;
                case SqlDbType.Float:
                    return DbType.Double;
                case SqlDbType.DateTime:
                    return DbType.DateTime;
                case SqlDbType.UniqueIdentifier:
                    return DbType.Guid;
                default:
                    return DbType.String;
            }
        }
    }

    public sealed class SqlCeParameter
    {
        internal SqliteParameter theParameter;

        internal SqlCeParameter(SqliteParameter aParameter)
        {
            theParameter = aParameter;
        }

        /// <summary>
        /// A SqlGuid is handed on as the Guid it holds.
        /// </summary>
        public object Value
        {
            // This stub's Value can only be set, whereas the library's Value can also be read.
            set
            {
                if (value is SqlGuid)
                {
                    value = ((SqlGuid)value).IsNull ? (object)DBNull.Value : ((SqlGuid)value).Value;
                }
                theParameter.Value = value;
            }
        }
    }
}
