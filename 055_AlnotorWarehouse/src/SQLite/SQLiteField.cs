/*
 * Describes one column of a SQLite table and converts values between .NET and SQLite forms. Static
 * helpers map .NET types to SQLite storage classes and translate values both ways: dates become
 * OLE Automation doubles, booleans become 1L or 0L, and strings can be lowercased for a second
 * column named by CreateCaseInsensitiveFieldName. An instance is checked once in _init and is then
 * read-only except for AggregateFunc, which shapes SelectFieldExpr. Schema text comes from the
 * definition-string methods, while queries use positional "?" placeholders with parameters from
 * CreateParameter.
 */
using System;
using System.Data.SQLite;

namespace Alnotor.Warehouse.SQLite
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SQLiteField
    {
        /// <summary>
        /// Bits combined by GetSerializeSearchFlags.
        /// </summary>
        public const int SEARCH_KEY_FIELD_FLAG = 0x1;
        public const int CASE_INSESNSITIVE_KEY_FIELD_FLAG = 0x2;

        private bool _isNotNULL;
        private bool _isKey;
        private bool _isSearch;
        private bool _isCaseInsesitiveLike;
        private string _fieldName;        
        private Type _fieldType;
        private SQLiteFieldType _sqliteType;
        private string _aggregateFunc;
        /// <summary>
        /// January 1 of year 100 is the earliest date the OLE Automation format can hold;
        /// NetValueToSQLite stores it as 0, just like DateTime.MinValue.
        /// </summary>
        public static DateTime MINOADATE = new DateTime(100, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        
        /// <summary>
        /// Compares name (case-sensitive), .NET type, the case-insensitive flag and key status
        /// only, so fields that differ just in search, not-null or aggregate settings count as
        /// equal.
        /// </summary>
        public static bool CompareFieldsByRecreation(SQLiteField f1, SQLiteField f2)
        {
            if (f1.FieldName != f2.FieldName) return false;            
            if (f1.FieldType != f2.FieldType) return false;
            if (f1.IsCaseInsensitiveLike != f2.IsCaseInsensitiveLike) return false;            
            if (f1.IsKey != f2.IsKey) return false;            
            return true;
        }

        /// <summary>
        /// For example "Name" becomes "lowercase__Name__".
        /// </summary>
        public static string CreateCaseInsensitiveFieldName(string fieldName)
        {
            return string.Format("lowercase__{0}__", fieldName);
        }

        public static object NetValueToSQLite(object obj)
        {
            // Null becomes DBNull so that the parameter writes SQL NULL.
            if (obj == null)
                return DBNull.Value;
                        
            if (obj.GetType() == typeof(DateTime))
            {
                DateTime dtValue = (DateTime)obj;
                // Both "no date" values map to 0, which SQLiteValueToNet reads back as
                // DateTime.MinValue, so a stored MINOADATE returns as MinValue.
                if (dtValue == DateTime.MinValue || dtValue == MINOADATE)
                {
                    return 0;
                }
                else return dtValue.ToOADate();
            }
            if (obj.GetType() == typeof(Boolean))
            {
                if ((Boolean)obj) return 1L;
                else return 0L;
            }
            return obj;
        }

        /// <summary>
        /// Feeds the lowercase column: strings are lowercased with the current culture, and other
        /// values fall through to the normal conversion.
        /// </summary>
        public static object NetValueToSQLiteLowerCase(object obj)
        {
            if (obj == null)
                return DBNull.Value;

            if (obj.GetType() == typeof(String))
            {
                return ((String)obj).ToLower();
            }
            else
                return NetValueToSQLite(obj);
        }

        public static object SQLiteValueToNet(Type fieldType, object obj)
        {
            // Reverses NetValueToSQLite, using the declared field type rather than the stored
            // value's type to choose the conversion.
            if (obj == DBNull.Value)            
                return null;
            

            if (fieldType == typeof(System.DateTime))
            {
                double od = Convert.ToDouble(obj);
                // A stored 0 stands for an empty date; any other number is an OLE Automation date,
                // such as 1.5 for noon on 31 December 1899.
                if (od == 0)
                {
                    return DateTime.MinValue;
                }
                else
                    return DateTime.FromOADate(od);
            }
            if (fieldType == typeof(Boolean))
            {
                // Reads back the 1L/0L written by NetValueToSQLite; any value but 1 gives false.
                if ((long)obj == 1) return true;
                else return false;
            }
            
            // Narrows numbers to the declared primitive type, for example a boxed long 5 read for
            // an int field becomes int 5; non-primitive types such as string or decimal are
            // returned as they are.
            if (fieldType != obj.GetType() && fieldType.IsPrimitive)
            {
                return Convert.ChangeType(obj, fieldType, System.Globalization.CultureInfo.InvariantCulture);
            }
            return obj;
        }

        /// <summary>
        /// Null, an empty string and DateTime.MinValue count as empty; a number 0 or a date of year
        /// 100 does not.
        /// </summary>
        public static bool IsEmptyValue(object value)
        {
            if (value == null)
                return true;

            DateTime? dateTime = value as DateTime?;
            if (dateTime != null && 
                (!dateTime.HasValue || dateTime.Equals(DateTime.MinValue))
                )
                return true;

            if (value is string && string.IsNullOrEmpty((string)value))
                return true;

            return false;
        }

        /// <summary>
        /// Only the listed types map; anything else, including unsigned integers and arrays of
        /// types other than byte, throws, so for example int[] is rejected while byte[] becomes
        /// BLOB.
        /// </summary>
        public static SQLiteFieldType GetSQLiteType(Type type)
        {
            if (type == typeof(bool)) return SQLiteFieldType.INTEGER;
            if (type == typeof(DateTime)) return SQLiteFieldType.REAL;            
            if (type == typeof(char)) return SQLiteFieldType.TEXT;
            if (type == typeof(string)) return SQLiteFieldType.TEXT;
            if (type == typeof(byte)) return SQLiteFieldType.INTEGER;
            if (type == typeof(short)) return SQLiteFieldType.INTEGER;
            if (type == typeof(int)) return SQLiteFieldType.INTEGER;
            if (type == typeof(long)) return SQLiteFieldType.INTEGER;
            if (type == typeof(float)) return SQLiteFieldType.REAL;
            if (type == typeof(double)) return SQLiteFieldType.REAL;
            if (type == typeof(decimal)) return SQLiteFieldType.DECIMAL;
            if (type == typeof(Picture)) return SQLiteFieldType.BLOB;
            if (type.IsArray && type.GetElementType() == typeof(byte))
                return SQLiteFieldType.BLOB;

            throw new Exception(MultiLang.TR.Translate("AZ6xBQ-310", "The data type is not supported for SQLite tables."));
        }       

        public SQLiteField(string name, Type fieldType, bool isKey, bool isSearch, bool notNull)
        {
            _init(name, fieldType, isKey, isSearch, notNull, false);
        }

        public SQLiteField(string name, Type fieldType, bool isKey, bool isSearch, bool notNull, bool isCaseInsensitiveLike)        
        {
            _init(name, fieldType, isKey, isSearch, notNull, isCaseInsensitiveLike);            
        }

        //makes an exactly equal copy of the current one, keeping the "key" status
        public SQLiteField GetCopy()
        {
            var copy = new SQLiteField(FieldName, FieldType, IsKey, IsSearch, IsNotNULL, IsCaseInsensitiveLike);
            return copy;
        }

        private void _init(string name, Type fieldType, bool isKey, bool isSearch, bool notNull, bool isCaseInsensitiveLike)
        {            
            // Throws for null or empty names; an unsupported type throws inside GetSQLiteType
            // before any field is assigned.
            if (string.IsNullOrEmpty(name))
            {
                throw new Exception(MultiLang.TR.Translate("AZ6xAg-309", "The table field name cannot be empty"));
            }
            if (GetSQLiteType(fieldType) == SQLiteFieldType.UNKNOWN)
            {
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6xAQ-308", "The '{0}' data type of the table field is not supported"), fieldType.ToString()));
            }

            _fieldName = name;
            _fieldType = fieldType;
            _isNotNULL = notNull;
            _isKey = isKey;
            _isSearch = isSearch;
            // The case-insensitive option is kept only for string fields, so it is silently false
            // for, say, an int field.
            _isCaseInsesitiveLike = isCaseInsensitiveLike && (fieldType == typeof(string));
            
        }

        public bool IsNotNULL { get { return _isNotNULL; } }
        public bool IsKey { get { return _isKey; } }
        public bool IsSearch { get { return _isSearch; } }
        public bool IsCaseInsensitiveLike { get { return _isCaseInsesitiveLike; } }

        public int GetSerializeSearchFlags()
        {
            // For example a search field that is also case-insensitive gives 1 | 2 = 3.
            int result = (IsSearch ? SEARCH_KEY_FIELD_FLAG : 0) | (IsCaseInsensitiveLike ? CASE_INSESNSITIVE_KEY_FIELD_FLAG : 0);
            return result;
        }

        public string FieldName { get { return _fieldName; } }
        /// <summary>
        /// Matches "rowid" in any letter case.
        /// </summary>
        public bool IsRowID { get { return String.Compare(FieldName, "ROWID", true) == 0; } }

        public string SelectFieldExpr
        {
            get
            {   
                // With AggregateFunc "SUM" and field "Price" this yields "SUM(Price)".
                if (string.IsNullOrEmpty(AggregateFunc))
                    return FieldName;
                else
                    return AggregateFunc + "("+FieldName+")";
            }
        }

        public string CaseInsensitiveFieldName 
        { 
            get 
            { 
                return CreateCaseInsensitiveFieldName(FieldName);                 
            } 
        } 

        public Type FieldType { get { return _fieldType; } }
        public SQLiteFieldType DBFieldType 
        {
            get
            {
                // Computed on the first read while the cached value is still UNKNOWN, then reused.
                if (_sqliteType == SQLiteFieldType.UNKNOWN)
                    _sqliteType = GetSQLiteType(FieldType);
                return _sqliteType;
            }
        }
        public bool CanAggregate
        {
            get
            {   
                // The implicit ROWID column is never aggregated.
                if(IsRowID)
                    return false;

                TypeCode netCode = Type.GetTypeCode(FieldType);
                // Only numeric types from Int16 upward qualify; byte, bool, char, DateTime, string
                // and blobs return false.
                switch(netCode)
                {
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                    case TypeCode.Single:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        return true;

                    default:
                        return false;
                }
            }            
        }
        public string AggregateFunc
        {
            get { return _aggregateFunc; }
            set { _aggregateFunc = value; }
        }

        private string GetDefaultConstraintString()
        {
            switch(DBFieldType)
            {
                case SQLiteFieldType.TEXT:
                    // Text columns default to the empty string and numeric ones to 0; blobs get no
                    // DEFAULT clause.
                    return "DEFAULT \"\"";
                case SQLiteFieldType.INTEGER:
                case SQLiteFieldType.REAL:
                case SQLiteFieldType.DECIMAL:
                    return "DEFAULT 0";
                case SQLiteFieldType.BLOB:
                    return ""; //blobs are not supported by DEFAULT clause
                default:
                    return "";
            }
        }

        //used for creating a schema
        public string GetFieldDefinitionString()
        {
            string str = FieldName + " " + DBFieldType.TypeName();
            // A key column is NOT NULL even when notNull was false.
            if (IsNotNULL || IsKey) str += " NOT NULL";
            str = str + " " + GetDefaultConstraintString();
            return str;
        }

        //used for creating a schema
        public string GetCaseInsensitiveFieldDefinitionString()
        {
            string str = CaseInsensitiveFieldName + " " + DBFieldType.TypeName();
            // Unlike the main column, key status alone does not make this column NOT NULL.
            if (IsNotNULL) str += " NOT NULL";
            str = str + " " + GetDefaultConstraintString();
            return str;
        }

        //used for making queries (same order must be used for values and names)
        public string GetParamName(int index)
        {
            // The index is not used: every parameter is the positional "?", so values must be
            // bound in the same order as the names.
            return "?";
        }

        public System.Data.SQLite.SQLiteParameter CreateParameter()
        {
            // The parameter's DbType follows the SQLite storage class of the field.
            return new SQLiteParameter(DBFieldType.DBType());
        }
    }

}
