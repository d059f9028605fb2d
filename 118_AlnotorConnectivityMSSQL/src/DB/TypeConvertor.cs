using System;
using System.Data;

namespace Alnotor.Connectivity.MSSQL.DB
{
    /// <summary>
    /// The SQL Server type of a command parameter, from the CLR type of the value an invoke passes (written from
    /// SqlServerConnector.InvokeMethod, its caller).
    /// </summary>
    public static class TypeConvertor
    {
        public static SqlDbType ToSqlDbType(Type type)
        {
            if (type == typeof(Guid)) return SqlDbType.UniqueIdentifier;
            if (type == typeof(byte[])) return SqlDbType.VarBinary;
            if (type == typeof(TimeSpan)) return SqlDbType.Time;
            if (type == typeof(DateTimeOffset)) return SqlDbType.DateTimeOffset;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return SqlDbType.Bit;
                case TypeCode.Byte: return SqlDbType.TinyInt;
                case TypeCode.Int16: return SqlDbType.SmallInt;
                case TypeCode.Int32: return SqlDbType.Int;
                case TypeCode.Int64: return SqlDbType.BigInt;
                case TypeCode.Single: return SqlDbType.Real;
                case TypeCode.Double: return SqlDbType.Float;
                case TypeCode.Decimal: return SqlDbType.Decimal;
                case TypeCode.DateTime: return SqlDbType.DateTime;
                case TypeCode.Char:
                case TypeCode.String: return SqlDbType.NVarChar;
                default: return SqlDbType.Variant;
            }
        }
    }
}
