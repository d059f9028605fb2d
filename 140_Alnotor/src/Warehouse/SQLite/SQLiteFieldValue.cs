/*
 * Pairs a column name with a value and an optional key flag, the unit that table inserts, updates,
 * selects and removes pass around in lists. The value is settable, so one instance can be reused
 * as a WHERE parameter across a loop, while the name and key flag stay fixed after construction.
 * IsRowUID and IsRowID recognise the UID column and SQLite's implicit ROWID by case-insensitive
 * name.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor;
using System.Windows.Forms;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.SQLite
{
    [ComVisible(false)]
    public class SQLiteFieldValue
    {
        private string _fieldName;
        private object _fieldValue;
        private bool _isKey;

        public SQLiteFieldValue(string fieldName, object fieldValue, bool isKey) : this(fieldName, fieldValue)
        {
            _isKey = isKey;
        }

        /// <summary>
        /// This overload leaves _isKey at its default false.
        /// </summary>
        public SQLiteFieldValue(string fieldName, object fieldValue)
        {
            _fieldName = fieldName;
            _fieldValue = fieldValue;
        }

        public bool IsRowUID
        {
            get { return (string.Compare(FieldName, SQLiteTable.UID_FIELD_NAME, true) == 0); }
        }

        public bool IsRowID
        {
            get { return (string.Compare(FieldName, "ROWID", true) == 0); }
        }

        /// <summary>
        /// Returns an unnamed string-typed parameter whose value is left unset.
        /// </summary>
        public static SQLiteParameter CreateRowUIDQueryParameter()
        {
            return new SQLiteParameter(DbType.String);
        }

        public string FieldName
        {
            get { return _fieldName; }
        }

        public object FieldValue
        {
            get { return _fieldValue; }
            set { _fieldValue = value; }
        }

        public bool IsKey
        {
            get { return _isKey; }
        }

    }
}
