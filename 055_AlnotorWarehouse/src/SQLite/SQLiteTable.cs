/*
 * Maps a typed list of field descriptors onto one SQLite table, plus two companion tables: one
 * holds the table's version and last change time, the other records the field layout. Initialize
 * either reads the recorded layout and migrates the table to the requested one, or creates the
 * table, its indexes and both companion tables. Migration adds a single column in place when it
 * can, otherwise copies rows into a rebuilt table, and as a last resort drops and recreates it
 * empty after a file backup. Every database method follows one connection pattern:
 * CreateOrExistConnection reports whether it opened the connection, and only then does the method
 * dispose it. BeginTrans/CommitTrans/RollbackTrans keep one connection open across calls. Insert,
 * update and remove statements are cached with parallel field lists, and are rebuilt whenever the
 * field set or value layout changes.
 */
using System;
using System.IO;
using System.Data;
using Alnotor;
using Alnotor.Barcoding;
using MultiLang;
using Alnotor.Warehouse;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Base for typed tables; subclasses pass their field array and multi-column index list to the
    /// constructor or to Initialize, and decide through NeedUIDField and HasUIDField whether the
    /// table carries the __UID__ column.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class SQLiteTable : IDisposable
    {
        /// <summary>
        /// Name of the date column in the version table; VerifyVersionTable treats a version table
        /// without it as an older layout and recreates it.
        /// </summary>
        public const string LAST_CHANGE_DATE = "LastChangeDate";

        /// <summary>
        /// FieldIndex value that marks the layout-table row storing the multi-column index list
        /// instead of a field; ReadTableStruct and WriteTableStruct both key on it.
        /// </summary>
        private const int MULTI_COLUMN_INDEX_FIELD_NUMBER = -1;

        /// <summary>
        /// Unique index on FieldIndex in the layout table; because index names are schema-wide,
        /// DropTable and RestructureTableInternal drop it by name.
        /// </summary>
        private const string UNK_STRUCT_FIELD_INDEX_NAME = "UNK_STRUCT_FIELD_INDEX";
        /// <summary>
        /// Column that holds a text unique id per row. It is filled by copying the single key field
        /// or by a trigger, and GetValuesFromReader always moves it to the end of a row.
        /// </summary>
        public const string UID_FIELD_NAME = "__UID__";


        /// <summary>
        /// Connection shared by every method of this instance; null when none is open. A method
        /// that finds it non-null joins it and leaves closing to whoever opened it.
        /// </summary>
        private SQLiteCustomConnection _connection = null;

        /// <summary>
        /// Current field layout keyed by field name; rebuilt by ReadTableStruct,
        /// InitTableByFieldsArr and migrations, and read by every SQL generator.
        /// </summary>
        private SQLiteFieldDict _fields = new SQLiteFieldDict();
        /// <summary>
        /// Guards creation and disposal of _connection, so two threads cannot both open one or
        /// dispose it twice.
        /// </summary>
        private object _lockConnectionProperty = new object();

        /// <summary>
        /// Fields of the cached insert command in parameter order; Insert walks it in step with the
        /// incoming values to know which ones need a second, lower-case parameter.
        /// </summary>
        private List<SQLiteField> _insertCmdFields = new List<SQLiteField>();

        /// <summary>
        /// Shared descriptors for the implicit ROWID and __UID__ columns, used wherever a key or
        /// value names them rather than a declared field.
        /// </summary>
        private static SQLiteField _rowidField = new SQLiteField("ROWID", typeof(long), false, false, false);
        private static SQLiteField _uidField = new SQLiteField("__UID__", typeof(string), false, false, false);

        /// <summary>
        /// File that supplies connections and the path used for backups and for the last-write time
        /// fallback.
        /// </summary>
        protected SQLiteFile _file;

        /// <summary>
        /// Cached insert command, reused while the value names match _insertCmdFields in order;
        /// cleared by ReleaseCommands or its Disposed handler.
        /// </summary>
        private SQLiteCommand _insertCommand = null;

        /// <summary>
        /// Field lists for the cached remove and update commands; each is rebuilt by the matching
        /// SQL generator whenever its command is rebuilt.
        /// </summary>
        private List<SQLiteField> _removeCmdFields = new List<SQLiteField>();
        private List<SQLiteField> _updateCmdFields = new List<SQLiteField>();

        private SQLiteCommand _updateCommand = null;
        private SQLiteCommand _removeCmd = null;
        /// <summary>
        /// Raw multi-column index text, such as "Code, Date desc; Name"; _multiIndexList is its
        /// parsed form, cached until set to null.
        /// </summary>
        private string _multiColumnSearchIndexList = null;
        private List<List<SQLiteFieldIndex>> _multiIndexList = null;
        /// <summary>
        /// Bare table name; TableName wraps it in single quotes, and index, trigger and companion
        /// table names are built from it.
        /// </summary>
        protected string _tableName;

        /// <summary>
        /// SQLite's result code for a constraint violation; WriteTableStruct ignores row inserts
        /// that fail with it.
        /// </summary>
        protected const int SQLITE_CONSTRAINT = 19;

        public SQLiteCustomConnection Connection { get { return _connection; } }

        /// <summary>
        /// Full construction: opens or creates the table immediately, so the file must be usable
        /// here.
        /// </summary>
        protected SQLiteTable(SQLiteFile file, string tableName, SQLiteField[] fields, string multiColumnIndexList)
        {
            Initialize(file, tableName, fields, multiColumnIndexList);
        }

        /// <summary>
        /// Partial constructions leave _tableName empty; the subclass must call Initialize before
        /// using the table, and Initialize refuses a second call once a name is set.
        /// </summary>
        protected SQLiteTable(SQLiteFile file)
        {
            _file = file;
        }

        protected SQLiteTable()
        {
        }

        public SQLiteFieldDict Fields { get { return _fields; } }
        public string MultiColumnSearchIndexList { get { return _multiColumnSearchIndexList; } }

        /// <summary>
        /// Parses MultiColumnSearchIndexList into index groups and caches the result. Groups are
        /// split by ';', fields by ',', and an optional direction follows a space, defaulting to
        /// "asc". Example: "Code, Date desc; Name" yields [Code asc, Date desc] and [Name asc]. A
        /// group naming any unknown field is dropped entirely, and if no group survives the method
        /// returns null. Callers that change the list must clear _multiIndexList first.
        /// </summary>
        public List<List<SQLiteFieldIndex>> GetMultiColumnIndexList()
        {
            if (_multiIndexList != null)
                return _multiIndexList;
            if (string.IsNullOrEmpty(MultiColumnSearchIndexList))
                return null;

            string[] items = MultiColumnSearchIndexList.Split(';');
            if (items.Length == 0)
                return null;

            // The cache is assigned before parsing, so a result with no groups is turned back into
            // null at the end instead of being cached as an empty list.
            _multiIndexList = new List<List<SQLiteFieldIndex>>();
            foreach (var i in items)
            {
                string item = i.Trim();
                string[] indexes = item.Split(',');
                if (indexes.Length == 0)
                    continue;
                List<SQLiteFieldIndex> fieldIndexes = new List<SQLiteFieldIndex>();

                foreach (var itemIndex in indexes)
                {
                    string trimmedIndex = itemIndex.Trim();
                    string[] itemDetails = trimmedIndex.Split(' ');
                    string fieldName = trimmedIndex;
                    string orderDir = "asc";

                    // With a single word the whole trimmed item is the field name; with two or
                    // more words only the first two are used.
                    if (itemDetails.Length >= 2)
                    {
                        fieldName = itemDetails[0];
                        orderDir = itemDetails[1];
                    }

                    SQLiteField field = GetFieldByName(fieldName);
                    if (field == null)
                    {
                        // One missing field invalidates the whole group, because an index over
                        // only part of its columns would not be what the list asked for.
                        fieldIndexes.Clear();
                        break;
                    }

                    SQLiteFieldIndex fieldIndex = new SQLiteFieldIndex(field, orderDir);
                    fieldIndexes.Add(fieldIndex);
                }

                if (fieldIndexes.Count > 0)
                    _multiIndexList.Add(fieldIndexes);
            }
            if (_multiIndexList.Count <= 0)
                _multiIndexList = null;
            return _multiIndexList;
        }

        private List<SQLiteFieldValue> _keyValues;

        /// <summary>
        /// Builds, on first call only, a list with one entry per key field and null values, and
        /// returns that same list instance to every later caller. It therefore reflects the key
        /// fields present at the first call, and callers share and may overwrite its values.
        /// </summary>
        protected List<SQLiteFieldValue> CreateKeyValuesList()
        {
            if (_keyValues == null)
            {
                _keyValues = new List<SQLiteFieldValue>();
                foreach (SQLiteField field in _fields.Values)
                {
                    if (field.IsKey)
                        _keyValues.Add(new SQLiteFieldValue(field.FieldName, null));
                }
            }
            return _keyValues;
        }

        /// <summary>
        /// Opens an existing table or creates a new one. An existing table first has its recorded
        /// layout read back, then is migrated towards fields and multiColumnIndexList; a new table
        /// is created straight from them. Throws when called a second time or when the resulting
        /// layout has no fields, and the second check runs after any creation or migration.
        /// </summary>
        protected void Initialize(SQLiteFile file, string tableName, SQLiteField[] fields, string multiColumnIndexList)
        {
            if (!string.IsNullOrEmpty(_tableName))
                throw new Exception(TR.Translate("AZ6wuw-302", "The SQL table is already initialized."));

            _file = file;
            _tableName = tableName;

            // ReadTableStruct must run before validation, because the migration helpers compare
            // the new fields against _fields as recorded in the file.
            if (IsTableExists)
            {
                //проверяем соответсвует ли полученная структура реальной структуре таблицы в файле
                ReadTableStruct();
                ValidateCurrentTableStruct(fields, multiColumnIndexList);

                if (!_file.IsReadOnlyFile)      //150376 нельзя трогать файлы внутри SimpleUpdate
                {
                    // A table whose __UID__ column exists but lacks its unique index gets the
                    // index and fill trigger added. The true argument stops AddUIDColumnAndIndexes
                    // from adding the column again.
                    if (IfContainsUIDColumn() && !IfContainsUIDUniqueIndex())
                    {
                        Alnotor.Log.Write(string.Format(TR.Translate("AmxAkg-447", "Adding UID column unique index to the table {0} ({1})..."), TableName, _file.FileName), Alnotor.Log.LogType.Journal);
                        AddUIDColumnAndIndexes(true);
                        Alnotor.Log.Write(string.Format(TR.Translate("AmxAkw-448", "Adding UID column unique index to the table {0} ({1}): OK"), TableName, _file.FileName), Alnotor.Log.LogType.Journal);
                    }
                }
            }
            else
            {
                // Stored before InitTableByFieldsArr, because CreateTable builds the multi-column
                // indexes and WriteTableStruct records the list from this field.
                _multiColumnSearchIndexList = multiColumnIndexList;
                InitTableByFieldsArr(fields);

                if (!_file.IsReadOnlyFile)      //150376 нельзя трогать файлы внутри SimpleUpdate
                    ValidateUIDColumn();
            }

            if (_fields.Count <= 0)
                throw new Exception(TR.Translate("AZ6wuw-301", "The SQL table must contain at least one field"));
        }

        /// <summary>
        /// Replaces the in-memory layout with fields, creates the table and its companion tables,
        /// and writes the layout table. AddField adds in array order, so that order fixes column
        /// order and index numbering.
        /// </summary>
        protected virtual void InitTableByFieldsArr(SQLiteField[] fields)
        {
            _fields.Clear();

            foreach (SQLiteField field in fields)
                AddField(field);

            CreateTable();
            WriteTableStruct();
        }

        /// <summary>
        /// Copies the whole database file into a BackUp folder beside it, adding a yyyyMMddHHmmssff
        /// stamp to the name, for example wh.sqlite becomes BackUp\wh&lt;stamp&gt;.sqlite. An empty
        /// table is not backed up, and any failure is only logged so that migration can go on.
        /// </summary>
        private void BackUp()
        {
            try
            {
                if (this.RecordsCount == 0)
                    return;

                string dirName = Path.Combine(Path.GetDirectoryName(_file.FileName), "BackUp");
                if (!Directory.Exists(dirName))
                    Directory.CreateDirectory(dirName);

                string fileName = Path.GetFileNameWithoutExtension(_file.FileName);
                string extension = Path.GetExtension(_file.FileName);
                string newFileName = Path.Combine(dirName, fileName + DateTime.Now.ToString("yyyyMMddHHmmssff") + extension);

                File.Copy(_file.FileName, newFileName);
            }
            catch (Exception e)
            {
                Alnotor.Log.Write(TR.Translate("AZ6wuA-300", "BackUp SqLite"), e);
            }
        }

        /// <summary>
        /// Deletes the table, its indexes, its version and layout tables and any leftover rename
        /// target. Index drops come first because their names are rebuilt from _fields, which still
        /// describes the table being dropped.
        /// </summary>
        protected virtual void DropTable(bool backUp)
        {
            if (backUp)
                BackUp();

            DropFieldsIndex();
            DropMultiColumnIndex();

            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = "DROP INDEX IF EXISTS " + '\'' + UNK_STRUCT_FIELD_INDEX_NAME + '\'';
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "DROP TABLE  IF EXISTS " + TableName;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "DROP TABLE IF EXISTS " + TableVersionName;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "DROP TABLE IF EXISTS " + TableStructName;
                    cmd.ExecuteNonQuery();

                    // Предыдущая таблица для обработки переключения версий. Ее нужно удалить если она осталась на диске
                    string tempTableName = TableName.Substring(0, TableName.Length - 1) + "TempOldTable" + '\'';
                    cmd.CommandText = "DROP TABLE IF EXISTS " + tempTableName;
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        protected virtual void DropFieldsIndex()
        {
            ExecuteSQL(GetDropIndexSQL());
        }

        /// <summary>
        /// The cached parse is cleared because the drop is usually followed by a new list, and
        /// GetMultiColumnIndexList would otherwise keep returning the old groups.
        /// </summary>
        protected virtual void DropMultiColumnIndex()
        {
            ExecuteSQL(GetDropMultiColumnIndexSQL());
            _multiIndexList = null;
        }

        /// <summary>
        /// True when every character code is below 128, and also for an empty string.
        /// </summary>
        private bool IsAsciiString(string fieldName)
        {
            string str = fieldName;
            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                if (ch >= 128)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Matching key for field names during restructuring: an all-ASCII name is lower-cased, so
        /// "Name" and "NAME" count as the same column; a name with any non-ASCII character is
        /// compared exactly.
        /// </summary>
        private string GetFieldName(string fieldName)
        {
            if (IsAsciiString(fieldName))
                return fieldName.ToLower();
            return fieldName;
        }

        protected bool IfContainsUIDColumn()
        {
            return IfContainsColumn(TableName, UID_FIELD_NAME);
        }

        protected bool IfContainsColumn(string tableName, string columnName)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("PRAGMA TABLE_INFO({0})", tableName);
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string column = reader.GetString(1);
                            if (string.Compare(column, columnName, true) == 0)
                                return true;
                        }
                    }
                }

                return false;
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Поиск поля-ключа, если их несколько, то
        /// </summary>
        /// <returns>
        /// возвращает поле если это один ключ, иначе null
        /// </returns>
        private SQLiteField FindOnlyOneUniqueField()
        {
            // Returns the key field only when there is exactly one: none leaves null, and a second
            // key resets to null and stops the loop.
            SQLiteField result = null;
            foreach (KeyValuePair<string, SQLiteField> item in _fields)
                if (item.Value.IsKey)
                {
                    if (result == null)
                        result = item.Value;
                    else
                    {
                        result = null;
                        break;
                    }
                }
            return result;
        }

        /// <summary>
        /// Same unique index name that IfContainsUIDUniqueIndex looks for, UNK_IDX_ followed by the
        /// bare table name and __UID__.
        /// </summary>
        private string GetUIDUniqueIndexSQLString()
        {
            return string.Format("CREATE UNIQUE INDEX IF NOT EXISTS 'UNK_IDX_{0}{1}' ON {2} ({3})", _tableName, UID_FIELD_NAME, TableName, UID_FIELD_NAME);
        }

        /// <summary>
        /// Makes __UID__ unique and installs an after-insert trigger. The trigger replaces an empty
        /// __UID__ with lower-case hex from random blobs of 4, 2, 2, 2 and 6 bytes, giving
        /// 8-4-4-4-12 character groups. Both statements use IF NOT EXISTS, so repeated calls are
        /// harmless.
        /// </summary>
        private void CreateUIDIndexAndTrigger()
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = GetUIDUniqueIndexSQLString();
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = string.Format(@"CREATE TRIGGER IF NOT EXISTS '__UID_FILLER_{2}' AFTER INSERT ON {0}
FOR EACH ROW WHEN NEW.__UID__ = ''
BEGIN
  UPDATE {1} SET __UID__ = lower(hex(randomblob(4))) || '-' || lower(hex(randomblob(2))) || '-' || lower(hex(randomblob(2))) || '-' || lower(hex(randomblob(2))) || '-' || lower(hex(randomblob(6))) 
    WHERE ROWID = NEW.ROWID;
END", TableName, TableName, _tableName);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Looks up the UID index by its exact name in sqlite_master; an index on __UID__ created
        /// under another name is not recognised.
        /// </summary>
        private bool IfContainsUIDUniqueIndex()
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("SELECT count(*) FROM sqlite_master WHERE type='index' and name='UNK_IDX_{0}{1}'", _tableName, UID_FIELD_NAME);
                    long count = (long)cmd.ExecuteScalar();
                    return count >= 1;
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Добавить колонку UID в существующую таблицу.
        /// </summary>
        private void AddUIDColumnAndIndexes(bool columnExists)
        {
            // With exactly one key field, each row's UID is copied from that key. Otherwise the
            // CreateAlnotorGUID SQL function generates it, and that function must be registered on
            // the connection.
            SQLiteField uniqueField = FindOnlyOneUniqueField();//Если есть одно поле-ключ делаем UID = KeyField

            // BeginTrans replaces any open connection with a new transactional one, so the column
            // change, the fill, the index and the version bump commit or roll back together.
            BeginTrans();
            try
            {
                if (!columnExists)
                {
                    // The empty-string default gives every existing row the value that both the
                    // UPDATE below and the fill trigger treat as "no UID yet".
                    ExecuteSQL(string.Format("ALTER TABLE {0} ADD COLUMN {1} NOT NULL DEFAULT ''", TableName, UID_FIELD_NAME));
                }

                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    //Если есть одно поле-ключ делаем UID = KeyField иначе Create UID by our way
                    if (uniqueField != null)
                        cmd.CommandText = string.Format("UPDATE {0} SET {1} = {2} WHERE {3} = ''", TableName, UID_FIELD_NAME, uniqueField.FieldName, UID_FIELD_NAME);
                    else
                        cmd.CommandText = string.Format("UPDATE {0} SET {1} = CreateAlnotorGUID() WHERE {2} = ''", TableName, UID_FIELD_NAME, UID_FIELD_NAME);
                    cmd.ExecuteNonQuery();
                }

                // Created after the fill, so the unique index is built over rows that already hold
                // distinct values rather than many empty strings.
                CreateUIDIndexAndTrigger();
                NewVersion();
                this.CommitTrans();
            }
            catch (System.Exception)
            {
                this.RollbackTrans();
                throw;
            }
        }

        /// <summary>
        /// Adds the UID column only when the subclass asks for it and it is missing. The file is
        /// backed up first, and a failure is logged rather than thrown, so the table stays usable
        /// without the column.
        /// </summary>
        private void ValidateUIDColumn()
        {
            if (!NeedUIDField || IfContainsUIDColumn())
                return;

            BackUp();
            try
            {
                Alnotor.Log.Write(string.Format(TR.Translate("AZ6wsA-299", "Adding UID column to the table {0} ({1})..."), TableName, _file.FileName), Alnotor.Log.LogType.Journal);
                AddUIDColumnAndIndexes(false);
                Alnotor.Log.Write(string.Format(TR.Translate("AZ6wrA-298", "Adding UID column to the table {0} ({1}): OK"), TableName, _file.FileName), Alnotor.Log.LogType.Journal);
            }
            catch (Exception e)
            {
                Alnotor.Log.Write(string.Format(TR.Translate("AZ6wqQ-297", "Error adding UID column to the table {0}"), TableName), e, Alnotor.Log.LogType.Error);
            }
        }

        /// <summary>
        /// True when some requested field is a key and is not in the current layout. A new key
        /// cannot be filled from the old rows, so RestructureTableInternal gives up and the table
        /// is recreated instead.
        /// </summary>
        private bool AddedKeyFields(SQLiteField[] newfields)
        {
            foreach (SQLiteField field in newfields)
            {
                SQLiteField oldField = null;
                if (!_fields.TryGetValue(field.FieldName, out oldField))
                    if (field.IsKey)
                        return true;
            }

            return false;
        }

        public bool IsFieldExist(string fieldName)
        {
            string sql = string.Format("PRAGMA table_info({0})", this.TableName);

            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (SQLiteDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            string name = rd.GetString(1);
                            if (name == fieldName)
                                return true;
                        }
                    }
                    return false;
                }
            }
            finally
            {
                if (mustClose)
                    this.DisposeConnection();
            }
        }

        /// <summary>
        /// если добавляется только одно поле, и оно не первичный ключ - то разрешает добавить его оператом ALTER TABLE
        /// </summary>
        /// <param name="newfields"></param>
        /// <returns></returns>
        private SQLiteField OnlyAddNotUniqueColumn(SQLiteField[] newfields)
        {
            // Counts requested fields that already exist and match their stored definition; any
            // mismatch, or a second new field, rejects the in-place path at once.
            SQLiteField addField = null;
            int ccc = 0;
            foreach (SQLiteField field in newfields)
            {
                SQLiteField oldField = null;
                if (this._fields.TryGetValue(field.FieldName, out oldField))
                {
                    if (!SQLiteField.CompareFieldsByRecreation(field, oldField))
                        return null;
                    else
                        ccc++;
                }
                else
                {
                    if (addField != null)
                        return null;
                    else
                        addField = field;
                }
            }

            // Requires exactly one new field. Example: stored {A, B}, requested {A, B, C}: ccc is
            // 2 and 3 - 1 = 2, so C qualifies. Requested {A, B} gives ccc 2 against 1 and returns
            // null.
            if (ccc != (newfields.Length - 1))
                return null;
            if (addField != null)
            {
                // A key would need the unique index rebuilt over data that ALTER TABLE leaves
                // empty, and a case-insensitive field needs a second column, so both go through
                // the full copy instead.
                if (addField.IsKey)
                    return null;

                if (addField.IsCaseInsensitiveLike)
                    return null;

                if (this.IsFieldExist(addField.FieldName))
                    return null;                 
            }

            return addField;
        }

        /// <summary>
        /// Runs SQL with positional parameters whose DbType comes from each value's runtime type,
        /// so every parameter must be non-null. Returns the affected row count and joins any open
        /// connection or transaction.
        /// </summary>
        public int ExecSQLWithParams(string SQL, IList<object> parameters)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    foreach (object parameter in parameters)
                        {
                            cmd.Parameters.Add(new SQLiteParameter(SQLiteField.GetSQLiteType(parameter.GetType()).DBType(), parameter));
                        }
                    
                    return cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }
        /// <summary>
        /// Runs a statement and returns ExecuteNonQuery's count, on the shared connection when one
        /// is open.
        /// </summary>
        public int ExecSQL(string SQL)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = SQL;
                    return cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Возвращает счетчик для поиска по индексам
        /// </summary>
        /// <returns></returns>
        private int GetIndexCounter()
        {
            int indexCounter = 0;
            foreach (SQLiteField field in _fields.Values)
            {
                if (!field.IsKey)
                    if (field.IsSearch)
                        indexCounter++;
                if (field.IsCaseInsensitiveLike)
                    indexCounter++;
            }

            return indexCounter;
        }

        /// <summary>
        /// Adds newField with ALTER TABLE and brings indexes, layout and version in line. When some
        /// existing field's search flag changed, all field indexes are dropped and rebuilt from the
        /// new layout; otherwise only a search index for the new column is added. GetIndexCounter
        /// runs while _fields still lacks the new field, so the new index takes the next free
        /// number.
        /// </summary>
        private void AddColumn(SQLiteField[] newfields, string multiColumnIndexStr, SQLiteField newField)
        {
            ExecuteSQL(string.Format("ALTER TABLE {0} ADD COLUMN {1}", this.TableName, newField.GetFieldDefinitionString()));

            bool ph = false;

            //сначала поля индексов
            if (IsFieldsIndexChanged(newfields, newField))
            {
                // The drop must run before _fields is replaced, because index names are derived
                // from the field set they were created with.
                DropFieldsIndex();

                _fields.Clear();
                foreach (SQLiteField field in newfields)
                    AddField(field);

                CreateFieldsIndex();

                ph = true;
            }
            else
            {

                string sqlIndexTxt = "";
                int indexCounter = GetIndexCounter();
                if (newField.IsSearch)
                {
                    if (!string.IsNullOrEmpty(sqlIndexTxt))
                        sqlIndexTxt += "\r\n";

                    sqlIndexTxt += GetCreateSearchIndexSQL(newField, indexCounter);
                    indexCounter++;
                }

                if (!string.IsNullOrEmpty(sqlIndexTxt))
                    ExecuteSQL(sqlIndexTxt);
            }

            // In the rebuild branch _fields already holds newfields; this copy is only needed on
            // the other path.
            if( ph == false )
            {
                _fields.Clear();
                foreach (SQLiteField field in newfields)
                    AddField(field);
            }

            // The multi-column indexes are rebuilt only when the list text changed, compared as
            // plain strings, so reordering the same list also triggers a rebuild.
            if (this.MultiColumnSearchIndexList != multiColumnIndexStr)
            {
                this.DropMultiColumnIndex();
                this._multiIndexList = null;
                this._multiColumnSearchIndexList = multiColumnIndexStr;
                CreateMultiColumnIndex();
            }

            this.WriteTableStruct();
            NewVersion();
        }
        /// <summary>
        /// Migrates data into a table with the new layout. It returns false, leaving the caller to
        /// drop and recreate, when there is no stored layout, a key field is added, or no column
        /// survives. A single new ordinary column goes through AddColumn. Otherwise the old table
        /// is renamed, a new one is created from newfields, shared columns are copied across, and
        /// the renamed table is dropped. Uses _connection directly, so the caller must hold an open
        /// connection.
        /// </summary>
        private bool RestructureTableInternal(SQLiteField[] newfields, string multiColumnIndexList)
        {
            //восстанавливаем структуру

            if (_fields == null || _fields.Count == 0)
                return false;

            if (AddedKeyFields(newfields))
                return false;

            SQLiteField addField = OnlyAddNotUniqueColumn(newfields);  
            if (addField != null)
            {
                AddColumn(newfields, multiColumnIndexList, addField);
                return true;
            }


            // Requested fields keyed by the ASCII-lower-cased name, so stored and requested
            // columns that differ only in ASCII case are copied across.
            Dictionary<string, SQLiteField> nfields = new Dictionary<string, SQLiteField>();
            foreach (SQLiteField field in newfields)
                nfields.Add(GetFieldName(field.FieldName), field);


            List<string> listFieldsInsert = new List<string>();              // те по которым будем вставлять в новую изменяемую таблицу
            List<string> listFieldsSelectFromOld = new List<string>();       // те по которым будем выбирать из старой заменяемой

            foreach (KeyValuePair<string, SQLiteField> item in _fields)
            {
                string key = GetFieldName(item.Key);
                if (nfields.ContainsKey(key))
                {
                    SQLiteField newField = nfields[key];
                    listFieldsInsert.Add(item.Key);
                    listFieldsSelectFromOld.Add(item.Key);

                    // Case-insensitive companion columns: when both layouts have one it is copied
                    // as is. When only the new layout has one, it is computed from the old column
                    // through the SQL function ToSQLiteLowerCase, which must be available on the
                    // connection.
                    if (item.Value.IsCaseInsensitiveLike && newField.IsCaseInsensitiveLike)
                    {
                        string key1 = item.Value.CaseInsensitiveFieldName;
                        listFieldsInsert.Add(key1);
                        listFieldsSelectFromOld.Add(key1);
                    }
                    else if (newField.IsCaseInsensitiveLike)
                    {
                        string key1 = item.Value.CaseInsensitiveFieldName;
                        listFieldsInsert.Add(key1);
                        listFieldsSelectFromOld.Add(string.Format("ToSQLiteLowerCase({0})", item.Key));
                    }
                }
            }

            // With no common columns nothing is worth copying; the false return sends the caller
            // down the drop-and-recreate path.
            if (listFieldsInsert.Count == 0)
                return false;

            bool hasUIDColumn = IfContainsUIDColumn();
            if (hasUIDColumn)
            {
                listFieldsInsert.Add(UID_FIELD_NAME);
                listFieldsSelectFromOld.Add(UID_FIELD_NAME);
            }

            string strFieldsInsert = string.Join(",", listFieldsInsert.ToArray());
            string strFieldsSelectFromOld = string.Join(",", listFieldsSelectFromOld.ToArray());
            string tempOldTableName = TableName.Substring(0, TableName.Length - 1) + "TempOldTable" + '\'';
            string sqlCopyOldToNew = string.Format("INSERT INTO {0} ({2})  SELECT {3} FROM {1}", TableName, tempOldTableName, strFieldsInsert, strFieldsSelectFromOld);
            // Renaming first frees the original name for the new table, and the rows are copied
            // back from the renamed one.
            string sqlRename = string.Format("ALTER TABLE {0} RENAME TO {1}", TableName, tempOldTableName);

            using (SQLiteCommand cmd = _connection.CreateCommand())
            {
                cmd.CommandText = sqlRename;
                cmd.ExecuteNonQuery();

                // _fields must hold the new layout before GetCreateTableSQL, which reads it to
                // build the new column list.
                _fields.Clear();
                foreach (SQLiteField field in newfields)
                {
                    AddField(field);
                }

                cmd.CommandText = GetCreateTableSQL();
                cmd.ExecuteNonQuery();

                cmd.CommandText = sqlCopyOldToNew;
                cmd.ExecuteNonQuery();

                // Delete OLD table...

                DropFieldsIndex();
                // SQLite index names are schema-wide and stay with the renamed table, so they are
                // dropped before the CREATE INDEX IF NOT EXISTS statements below, which would
                // otherwise be skipped.
                DropMultiColumnIndex();

                cmd.CommandText = "DROP INDEX IF EXISTS " + '\'' + UNK_STRUCT_FIELD_INDEX_NAME + '\'';
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DROP TABLE IF EXISTS " + tempOldTableName;
                cmd.ExecuteNonQuery();

                // Dropping the version table means VerifyVersionTable below writes a fresh random
                // version, so readers of Version see that the table changed.
                cmd.CommandText = "DROP TABLE IF EXISTS " + TableVersionName;
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DROP TABLE IF EXISTS " + TableStructName;
                cmd.ExecuteNonQuery();

                // Create New structure
                this._multiColumnSearchIndexList = multiColumnIndexList;
                this._multiIndexList = null;
                CreateFieldsIndex();
                CreateMultiColumnIndex();

                VerifyVersionTable(cmd);

                cmd.CommandText = GetCreateStructTableSQL();
                cmd.ExecuteNonQuery();

                WriteTableStruct();
            }

            // The rebuilt table lost the UID index and fill trigger along with the old table, so
            // both are created again when the column was carried over.
            if (hasUIDColumn)
                CreateUIDIndexAndTrigger();

            return true;
        }

        /// <summary>
        /// Overridable hook around the built-in migration; a subclass can replace it, and a false
        /// return or an exception makes RestructureOrDropTable drop and recreate.
        /// </summary>
        protected virtual bool RestructureTable(SQLiteField[] newfields, string multiColumnIndexList)
        {
            return RestructureTableInternal(newfields, multiColumnIndexList);
        }

        /// <summary>
        /// Backs the file up once, then tries migration. If migration returns false or throws, the
        /// exception is logged and the table is dropped without a second backup and recreated empty
        /// from newfields, so the backup is then the only copy of the old rows.
        /// </summary>
        private void RestructureOrDropTable(SQLiteField[] newfields, string multiColumnIndexList)
        {
            BackUp();

            try
            {
                if (RestructureTable(newfields, multiColumnIndexList))
                    return;
            }
            catch (Exception e)
            {
                Alnotor.Log.Write(e);
            }

            DropTable(false);

            this._multiColumnSearchIndexList = multiColumnIndexList;
            InitTableByFieldsArr(newfields);
        }

        /// <summary>
        /// Nothing changes on a read-only connection. A layout needing new or changed columns goes
        /// through restructuring; otherwise only the indexes are checked, and the layout and
        /// version are rewritten when they changed. The UID check runs after the connection from
        /// this call is released, because AddUIDColumnAndIndexes opens its own transactional
        /// connection.
        /// </summary>
        protected virtual void ValidateCurrentTableStruct(SQLiteField[] newfields, string multiColumnIndexList)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                // Нельзя делать в read-only connection.
                if (SQLiteFile.IsReadOnlyConnection(_connection))
                    return;

                //проверяем требуется ли пробрасывать структуру
                if (NeedRecreateTable(newfields))
                {
                    RestructureOrDropTable(newfields, multiColumnIndexList);
                }
                else if ( ValidateCurrentTableSearchIndexes(multiColumnIndexList, newfields))
                {
                    WriteTableStruct();
                    NewVersion();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }

            ValidateUIDColumn();
        }

        /// <summary>
        /// Rebuilds the single-column indexes when any search flag or the field count differs, then
        /// the multi-column indexes when the list text differs. Returns true if anything was
        /// rebuilt. Two empty or null lists count as equal, so null and "" do not trigger a
        /// rebuild.
        /// </summary>
        protected virtual bool ValidateCurrentTableSearchIndexes(string multiColumnIndexStr, SQLiteField[] newfields)
        {
            bool ret = false;
                
            //затем проверяем правильные ли индексы для таблицы 
            if (IsFieldsIndexChanged(newfields))
            {
                DropFieldsIndex();

                _fields.Clear();
                foreach (SQLiteField field in newfields)
                    AddField(field);

                CreateFieldsIndex();

                ret = true;
            }

            if (string.IsNullOrEmpty(MultiColumnSearchIndexList) && string.IsNullOrEmpty(multiColumnIndexStr))
                return ret;
            if (MultiColumnSearchIndexList != multiColumnIndexStr)
            {
                DropMultiColumnIndex();
                this._multiIndexList = null;
                this._multiColumnSearchIndexList = multiColumnIndexStr;
                CreateMultiColumnIndex();

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Counts differ, a requested field is unknown, or a search flag differs. The
        /// case-insensitive flag is not compared here.
        /// </summary>
        protected virtual bool IsFieldsIndexChanged(SQLiteField[] newfields)
        {
            if (this.Fields.Count != newfields.Length)
                return true;

            for (int i = 0; i < newfields.Length; i++)
            {
                SQLiteField field1 = GetFieldByName(newfields[i].FieldName);
                if (field1 == null) return true;
                if (field1.IsSearch != newfields[i].IsSearch)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same search-flag check as the other overload, skipping the just-added field by
        /// reference, because GetFieldByName cannot find it yet.
        /// </summary>
        private bool IsFieldsIndexChanged(SQLiteField[] newfields, SQLiteField addedField)
        {
            for (int i = 0; i < newfields.Length; i++)
            {
                if (newfields[i] != addedField)
                {
                    SQLiteField field1 = GetFieldByName(newfields[i].FieldName);
                    if (field1 == null) return true;
                    if (field1.IsSearch != newfields[i].IsSearch)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when more fields are requested than stored, when any requested field is missing, or
        /// when one differs under CompareFieldsByRecreation. Fewer requested fields that all match
        /// return false. Example: stored {A, B, C}, requested {A, B} gives c = 2 = length, so no
        /// rebuild, and column C stays in the file while the index check drops it from _fields.
        /// </summary>
        protected virtual bool NeedRecreateTable(SQLiteField[] newfields)
        {
            // Если количество полей разное, значит структура изменилась
            if (_fields.Count < newfields.Length)
                return true;

            int c = 0;
            foreach (SQLiteField field in newfields)
            {
                SQLiteField oldField = null;
                if (_fields.TryGetValue(field.FieldName, out oldField))
                {
                    if (!SQLiteField.CompareFieldsByRecreation(field, oldField))
                        return true;
                    else
                        c++;
                }
            }

            if (c != newfields.Length)
                return true;

            return false;

        }

        /// <summary>
        /// Subclass switches: NeedUIDField makes creation and validation add the __UID__ column,
        /// and HasUIDField makes selects return it.
        /// </summary>
        protected virtual bool NeedUIDField { get { return false; } }

        public virtual bool HasUIDField { get { return false; } }


        #region IDisposable Members

        /// <summary>
        /// Rolls back and closes any connection this table holds and frees cached commands. Errors
        /// are swallowed so disposal never throws.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public virtual void Dispose()
        {
            try
            {
                this.RollbackTrans();
                ReleaseCommands();
            }
            catch
            {
            }
        }

        #endregion


        #region Работа с транзакциями

        /// <summary>
        /// Single-quoted table name for SQL text, 'Goods' for table Goods; the quotes are also why
        /// the temporary-table name is built by cutting off the last character.
        /// </summary>
        public string TableName { get { return string.Format("'{0}'", _tableName); } }

        public SQLiteCustomConnection GetCurrentConnection()
        {
            return _connection;
        }

        /// <summary>
        /// Создает точку сохранения
        /// </summary>
        /// <returns></returns>
        public string BeginSavepoint()
        {
            bool needTransComplete = false;
            string savepointName = Guid.NewGuid().ToString();
            if (_connection == null || _connection.Transaction == null)
            {
                this.BeginTrans();
                needTransComplete = true;
            }

            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("SAVEPOINT '{0}'", savepointName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Alnotor.Log.Write(string.Format(TR.Translate("AZ6wpA-296", "Error create savepoint to the table {0}"), TableName), e, Alnotor.Log.LogType.Error);
                try
                {
                    if (needTransComplete)
                        this.RollbackTrans();
                }
                catch (Exception e1)
                {
                    Alnotor.Log.Write(string.Format(TR.Translate("AZ6wog-295", "Error to rollback transaction after savepoint exception to the table {0}"), TableName), e1, Alnotor.Log.LogType.Error);
                }
                throw;
            }

            return savepointName;
        }

        /// <summary>
        /// Releases the named savepoint; only valid inside the transaction that created it,
        /// otherwise InvalidOperationException is thrown.
        /// </summary>
        public void CommitSavepoint(string savepointName)
        {
            if (_connection == null || _connection.Transaction == null)
                throw new InvalidOperationException(string.Format(TR.Translate("AZ6wnw-294", "CommitSavepoint. Not in transaction. Table {0}"), TableName));

            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("RELEASE SAVEPOINT '{0}'", savepointName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Alnotor.Log.Write(string.Format(TR.Translate("AZ6wlA-293", "Error comminting savepoint to the table {0}"), TableName), e, Alnotor.Log.LogType.Error);
                throw;
            }
        }

        /// <summary>
        /// Undoes work back to the named savepoint without ending the outer transaction.
        /// </summary>
        public void RollbackSavepoint(string savepointName)
        {
            if (_connection == null || _connection.Transaction == null)
                throw new InvalidOperationException(string.Format(TR.Translate("AZ6wkQ-292", "RollbackSavepoint. Not in transaction. Table {0}"), TableName));

            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("ROLLBACK TRANSACTION TO SAVEPOINT '{0}'", savepointName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Alnotor.Log.Write(string.Format(TR.Translate("AZ6whQ-291", "Error rolling back savepoint to the table {0}"), TableName), e, Alnotor.Log.LogType.Error);
                throw;
            }
        }

        /// <summary>
        /// Always starts from a fresh connection: any held connection is disposed first, then a new
        /// one begins the transaction. Because _connection stays set, every later call joins it
        /// until CommitTrans or RollbackTrans disposes it.
        /// </summary>
        public void BeginTrans()
        {
            if (_connection != null)
                DisposeConnection();
            CreateOrExistConnection(false);
            _connection.BeginTransaction();
        }

        /// <summary>
        /// Commits when a connection is held, then disposes it; with no connection it only clears
        /// state.
        /// </summary>
        public void CommitTrans()
        {
            if (_connection != null)
            {
                _connection.CommitTransaction();
            }
            DisposeConnection();
        }

        /// <summary>
        /// Disposing the connection raises ConnectionDisposing, whose handler releases the cached
        /// commands bound to it.
        /// </summary>
        public void DisposeConnection()
        {
            lock (this._lockConnectionProperty) 
            {
                if (_connection != null)
                {
                    _connection.Dispose();
                    _connection = null;
                }
            }
        }
        /// <summary>
        /// Same shape as CommitTrans; Dispose relies on it being safe to call with no connection
        /// open.
        /// </summary>
        public void RollbackTrans()
        {
            if (_connection != null)
            {
                _connection.RollbackTransaction();
            }
            DisposeConnection();
        }

        //закрывать, если соединение создали здесь!!!
        /// <returns>
        /// true - если вызывающая сторона должна закрывать соединение,
        /// false - если соединение уже создано и не требуется закрывать.
        /// </returns>
        public bool CreateOrExistConnection(bool inTransaction)
        {
            // The handler is removed before being added so it is attached exactly once, even if
            // the file hands back a connection already subscribed.
            lock (this._lockConnectionProperty)
            {
                bool res;

                if (_connection == null)
                {
                    _connection = _file.GetConnection(inTransaction);
                    _connection.ConnectionDisposing -= Connection_ConnectionDisposing;
                    _connection.ConnectionDisposing += Connection_ConnectionDisposing;
                    res = true;
                }
                else
                    res = false;
                return res;
            }
        }

        /// <summary>
        /// Cached commands belong to the connection being disposed, so they are released and
        /// rebuilt on the next use.
        /// </summary>
        private void Connection_ConnectionDisposing(SQLiteCustomConnection connection)
        {
            if (connection != null)
            {
                connection.ConnectionDisposing -= Connection_ConnectionDisposing;
                ReleaseCommands();
            }
        }

        private bool CreateOrExistConnection()
        {
            return CreateOrExistConnection(false);
        }

        //возвращает ранее добавленный филд
        private SQLiteField GetFieldByName(string fieldName)
        {
            SQLiteField field;
            if (_fields.TryGetValue(fieldName, out field))
                return field;
            return null;
        }

        /// <summary>
        /// A key is usable when it names ROWID, the row UID, or a known field. GetRemoveSQL,
        /// GetUpdateSQL and the parameter-filling loops all follow this rule, so placeholders and
        /// values stay aligned.
        /// </summary>
        private bool IsUsableKey(SQLiteFieldValue key)
        {
            return key.IsRowUID || key.IsRowID || GetFieldByName(key.FieldName) != null;
        }

        /// <summary>
        /// Looks up a declared field first; only when none matches does "rowid", in any case, map
        /// to the shared ROWID descriptor.
        /// </summary>
        private SQLiteField GetFieldByNameAllowRowid(string fieldName)
        {
            SQLiteField field = GetFieldByName(fieldName);
            if (field != null)
                return field;

            if (string.Compare(fieldName, "rowid", true) == 0)
                return GetRowIDField();

            return null;
        }

        //добавляет филд в список
        private void AddField(SQLiteField field)
        {
            SQLiteField oldField = GetFieldByName(field.FieldName);
            if (oldField == null)
                _fields.Add(field.FieldName, field);
            else
                _fields[field.FieldName] = field;

            ReleaseCommands();
        }

        private SQLiteField AddField(string fieldName, Type fieldType, bool isKey, bool isSearch, bool notNull, bool isCaseInsensitiveLike)
        {
            SQLiteField field = new SQLiteField(fieldName, fieldType, isKey, isSearch, notNull, isCaseInsensitiveLike);
            AddField(field);
            return field;
        }

        /// <summary>
        /// Creates the table and its indexes only when missing. The UID index and trigger, version
        /// table and layout table are ensured every time, using IF NOT EXISTS statements.
        /// </summary>
        private void CreateTable()
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    if (!IsTableExists)
                    {
                        cmd.CommandText = this.GetCreateTableSQL();
                        cmd.ExecuteNonQuery();
                        CreateFieldsIndex();
                        CreateMultiColumnIndex();
                    }

                    if (NeedUIDField)
                        CreateUIDIndexAndTrigger();

                    VerifyVersionTable(cmd);

                    cmd.CommandText = GetCreateStructTableSQL();
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Ensures the version table exists and holds a row. A table without LastChangeDate is
        /// dropped and recreated, keeping its old version string and taking the file's last write
        /// time as the change date. A missing row gets a new GUID version and the current time.
        /// Parameters are added to the caller's command, so callers reuse it only by setting new
        /// CommandText.
        /// </summary>
        private void VerifyVersionTable(SQLiteCommand cmd)
        {
            bool exists = false;
            string version = Guid.NewGuid().ToString();
            DateTime modifyDate = DateTime.Now;

            cmd.CommandText = GetCreateVersionTableSQL();
            cmd.ExecuteNonQuery();

            cmd.CommandText = "SELECT Version FROM " + TableVersionName;
            using (SQLiteDataReader rdr = cmd.ExecuteReader())
            {
                exists = rdr.Read();
                if (exists)
                    version = rdr.GetString(0);
            }

            if (!this.IfContainsColumn(TableVersionName, LAST_CHANGE_DATE))
            {
                modifyDate = File.GetLastWriteTime(_file.FileName);
                cmd.CommandText = "DROP TABLE IF EXISTS " + TableVersionName;
                cmd.ExecuteNonQuery();

                cmd.CommandText = GetCreateVersionTableSQL();
                cmd.ExecuteNonQuery();
                exists = false;
            }

            if (!exists)
            {
                // Вставка новой записи
                cmd.CommandText = "INSERT INTO " + TableVersionName + "(Version, LastChangeDate) VALUES (?,?)";
                // Positional parameters in the order of the two placeholders: the version text,
                // then the change date.
                cmd.Parameters.Add(new SQLiteParameter(DbType.String));
                cmd.Parameters.Add(new SQLiteParameter(DbType.DateTime));

                cmd.Parameters[0].Value = version;
                cmd.Parameters[1].Value = modifyDate;

                cmd.ExecuteNonQuery();
            }
        }



        /// <summary>
        /// Возвращает имя индекса для поиска по полю
        /// </summary>
        /// <param name="indexCounter"></param>
        /// <returns></returns>
        private string GetSearchSQLIndexName(int indexCounter)
        {
            return "SEARCH_IDX_" + _tableName + indexCounter.ToString();
        }

        private string GetSearchCaseInSensitiveSQLIndexName(int indexCounter)
        {
            return "SEARCH_IDXCI_" + _tableName + indexCounter.ToString();
        }

        /// <summary>
        /// Builds the script for the key and search indexes. Key fields form one composite
        /// UNK_IDX_&lt;table&gt; unique index in field order. Each search field and each
        /// case-insensitive companion gets a numbered index, the counter rising once per index.
        /// Example: Id key, Name search, Code search and case-insensitive yields UNK_IDX_Goods(Id),
        /// SEARCH_IDX_Goods0(Name), SEARCH_IDX_Goods1(Code) and SEARCH_IDXCI_Goods2 on Code's
        /// companion column.
        /// </summary>
        private string GetIndexSQL()
        {
            string sqlIndexTxt = "";
            string keyIndex = "";
            int indexCounter = 0;
            foreach (SQLiteField field in _fields.Values)
            {
                if (field.IsKey)
                {
                    if (string.IsNullOrEmpty(keyIndex))
                    {
                        keyIndex = "CREATE UNIQUE INDEX IF NOT EXISTS " + '\'' + "UNK_IDX_" + _tableName + '\'' + " ON " + this.TableName + "(";
                        keyIndex += field.FieldName;
                    }
                    else
                        keyIndex += ", " + field.FieldName;
                }

                if (field.IsSearch)
                {
                    if (!string.IsNullOrEmpty(sqlIndexTxt))
                        sqlIndexTxt += "\r\n";

                    sqlIndexTxt += GetCreateSearchIndexSQL(field, indexCounter);
                    indexCounter++;
                }

                if (field.IsCaseInsensitiveLike)
                {
                    if (!string.IsNullOrEmpty(sqlIndexTxt))
                        sqlIndexTxt += "\r\n";
                    sqlIndexTxt += GetCreateCaseInSensitiveSearchIndexSQL(field, indexCounter);
                    indexCounter++;
                }
            }

            if (!string.IsNullOrEmpty(keyIndex))
                keyIndex += ")";

            string retValue = keyIndex;
            if (!string.IsNullOrEmpty(retValue))
                retValue += ";\r\n";

            retValue += sqlIndexTxt;

            return retValue;
        }

        /// <summary>
        /// One CREATE INDEX per parsed group, numbered from 0 in list order, as
        /// MULTISEARCH_IDX_&lt;table&gt;_&lt;n&gt;; returns an empty string when there are no
        /// groups, which ExecuteSQL skips.
        /// </summary>
        private string GetCreateMultiColumnIndexSQL()
        {
            int indexCounter = 0;
            List<List<SQLiteFieldIndex>> multiIndexList = GetMultiColumnIndexList();
            if (multiIndexList == null || multiIndexList.Count <= 0)
                return "";

            string retValue = "";
            foreach (List<SQLiteFieldIndex> item in multiIndexList)
            {
                retValue += GetCreateMultiColumnIndex(item, indexCounter);
                indexCounter++;
            }

            return retValue;
        }

        /// <summary>
        /// Rebuilds the same names as the create script from the cached groups, so it must run
        /// before the list changes or _multiIndexList is cleared.
        /// </summary>
        string GetDropMultiColumnIndexSQL()
        {
            int indexCounter = 0;
            List<List<SQLiteFieldIndex>> multiIndexList = GetMultiColumnIndexList();
            if (multiIndexList == null || multiIndexList.Count <= 0)
                return "";

            string retValue = "";
            foreach (List<SQLiteFieldIndex> item in multiIndexList)
            {
                retValue += "DROP INDEX IF EXISTS " + '\'' + "MULTISEARCH_IDX_" + _tableName + "_" + indexCounter.ToString() + '\'' + " ;\r\n";
                indexCounter++;
            }
            return retValue;
        }

        /// <summary>
        /// Each column is written as its field name, a space and the string form of its Direction,
        /// separated by commas, in the group's order.
        /// </summary>
        private string GetCreateMultiColumnIndex(List<SQLiteFieldIndex> fields, int counter)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE INDEX IF NOT EXISTS " + '\'' + "MULTISEARCH_IDX_" + _tableName + "_" + counter.ToString() + '\'');
            sb.Append(" ON " + this.TableName + "(");

            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0)
                    sb.Append(",");
                sb.Append(fields[i].Field.FieldName);
                sb.Append(" ").Append(fields[i].Direction.ToString());
            }

            sb.Append(");\r\n");

            return sb.ToString();
        }

        private string GetCreateSearchIndexSQL(SQLiteField field, int indexCounter)
        {
            string retValue = "CREATE INDEX IF NOT EXISTS " + '\'' + GetSearchSQLIndexName(indexCounter) + '\'' + " ON " + this.TableName + "(" + field.FieldName + ");";
            return retValue;
        }

        private string GetCreateCaseInSensitiveSearchIndexSQL(SQLiteField field, int indexCounter)
        {
            string retValue = "CREATE INDEX IF NOT EXISTS " + '\'' + GetSearchCaseInSensitiveSQLIndexName(indexCounter) + '\'' + " ON " + this.TableName + "(" + field.CaseInsensitiveFieldName + ");";
            return retValue;
        }

        private string GetDropSearchIndexSQL(SQLiteField field, int indexCounter)
        {
            string retValue = "DROP INDEX IF EXISTS " + '\'' + "SEARCH_IDX_" + _tableName + indexCounter.ToString() + '\'';
            return retValue;
        }

        private string GetDropCaseInSensitiveSearchIndexSQL(SQLiteField field, int indexCounter)
        {
            string retValue = "DROP INDEX IF EXISTS " + '\'' + "SEARCH_IDXCI_" + _tableName + indexCounter.ToString() + '\'';
            return retValue;
        }

        /// <summary>
        /// Rebuilds the index names that GetIndexSQL creates by walking _fields in the same order,
        /// so it must run while _fields still holds the layout the indexes were made from.
        /// </summary>
        private string GetDropIndexSQL()
        {
            string sqlIndexTxt = "";
            int indexCounter = 0;
            string keyIndex = null;
            foreach (SQLiteField field in _fields.Values)
            {
                if (string.IsNullOrEmpty(keyIndex) && field.IsKey)
                {
                    keyIndex = "DROP INDEX IF EXISTS " + '\'' + "UNK_IDX_" + _tableName + '\'';
                }
                else if (field.IsSearch)
                {
                    if (!string.IsNullOrEmpty(sqlIndexTxt))
                        sqlIndexTxt += ";\r\n";

                    sqlIndexTxt += GetDropSearchIndexSQL(field, indexCounter);
                    indexCounter++;
                }

                if (field.IsCaseInsensitiveLike)
                {
                    if (!string.IsNullOrEmpty(sqlIndexTxt))
                        sqlIndexTxt += ";\r\n";

                    sqlIndexTxt += GetDropCaseInSensitiveSearchIndexSQL(field, indexCounter);
                    indexCounter++;
                }
            }

            string retValue = keyIndex;
            if (!string.IsNullOrEmpty(retValue))
                retValue += ";\r\n";

            retValue += sqlIndexTxt;

            return retValue;
        }

        private void CreateFieldsIndex()
        {
            ExecuteSQL(GetIndexSQL());
        }

        private void CreateMultiColumnIndex()
        {
            ExecuteSQL(GetCreateMultiColumnIndexSQL());
        }

        /// <summary>
        /// An empty script is skipped. The generated scripts put several semicolon-separated
        /// statements in one command text.
        /// </summary>
        private void ExecuteSQL(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return;

            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// TableName is already single-quoted, so it appears in the sqlite_master query as a string
        /// literal.
        /// </summary>
        private bool IsTableExists
        {
            get
            {
                bool mustClose = CreateOrExistConnection();
                try
                {
                    using (SQLiteCommand cmd = _connection.CreateCommand())
                    {
                        cmd.CommandText = string.Format("SELECT COUNT(*) FROM sqlite_master WHERE type={0} AND name={1}", "'table'", TableName);
                        long count = (long)cmd.ExecuteScalar();
                        return count > 0;
                    }
                }
                finally
                {
                    if (mustClose)
                        DisposeConnection();
                }
            }
        }

        /// <summary>
        /// Только для внутреннего вызова!!!
        /// </summary>
        public void VerifyOnRunServer()
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                // Нельзя делать в read-only connection.
                if (SQLiteFile.IsReadOnlyConnection(_connection))
                    return;

                using (SQLiteCommand cmd = _connection.CreateCommand())
                    VerifyVersionTable(cmd);
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }


        /// <summary>
        /// Возвращает версию таблицы
        /// </summary>
        public string Version
        {
            // On a writable connection the version row is created first if missing, so the
            // exception at the end is reached only when the row is absent and could not be
            // written.
            get
            {
                bool mustClose = CreateOrExistConnection();
                try
                {
                    using (SQLiteCommand cmd = _connection.CreateCommand())
                    {
                        // Нельзя делать в read-only connection.
                        if (!SQLiteFile.IsReadOnlyConnection(_connection))
                            VerifyVersionTable(cmd);
                        cmd.CommandText = "SELECT Version FROM " + TableVersionName;

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                                return rdr.GetString(0);
                        }
                    }
                }
                finally
                {
                    if (mustClose)
                        DisposeConnection();
                }

                throw new Exception(TR.Translate("AmxBtQ-451", "No version is specified in the SQLite database file. The file is corrupted."));
            }
        }

        //Last Modify Date хранится в PC в версии таблицы
        public DateTime LastChangeDate
        {
            // Calls VerifyVersionTable, then reads the stored change date. Without the date column
            // it falls back to the file's last write time, and returns DateTime.MinValue when the
            // file does not exist either.
            get
            {
                bool mustClose = CreateOrExistConnection();
                try
                {
                    using (SQLiteCommand cmd = _connection.CreateCommand())
                    {
                        VerifyVersionTable(cmd);

                        if (this.IfContainsColumn(TableVersionName, SQLiteTable.LAST_CHANGE_DATE))
                        {
                            cmd.CommandText = "SELECT LastChangeDate FROM " + TableVersionName;
                            using (SQLiteDataReader rdr = cmd.ExecuteReader())
                            {
                                if (rdr.Read())
                                    return rdr.GetDateTime(0);
                            }
                        }
                        else if (File.Exists(_file.FileName))
                            return File.GetLastWriteTime(_file.FileName);
                        return DateTime.MinValue;
                    }
                }
                finally
                {
                    if (mustClose)
                        DisposeConnection();
                }
            }
        }

        /// <summary>
        /// Обновляет версию таблицы
        /// </summary>
        public void NewVersion()
        {
            NewVersion(null);
        }

        /// <summary>
        /// Writes a new version, a fresh GUID unless strVersion is given, with the current time
        /// where the date column exists. It then updates the shared cache in SQLiteTableCommon
        /// under the bare table name, so other holders of this table see the change.
        /// </summary>
        public void NewVersion(string strVersion)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    VerifyVersionTable(cmd);

                    string version = string.IsNullOrEmpty(strVersion) ? Guid.NewGuid().ToString() : strVersion;
                    DateTime modifyDate = DateTime.Now;

                    if (this.IfContainsColumn(TableVersionName, SQLiteTable.LAST_CHANGE_DATE))
                    {
                        cmd.CommandText = "UPDATE " + TableVersionName + " SET Version = ?, LastChangeDate = ?";
                        cmd.Parameters.Add(new SQLiteParameter(DbType.String));
                        cmd.Parameters.Add(new SQLiteParameter(DbType.DateTime));
                        cmd.Parameters[0].Value = version;
                        cmd.Parameters[1].Value = modifyDate;
                    }
                    else
                    {
                        cmd.CommandText = "UPDATE " + TableVersionName + " SET Version = ?";
                        cmd.Parameters.Add(new SQLiteParameter(DbType.String));
                        cmd.Parameters[0].Value = version;
                    }

                    cmd.ExecuteNonQuery();

                    //для сериализации таблиц, чтобы можно было проверить с прошлой версией, что данные совпадают только когда есть статическая ссылка на таблицу
                    SQLiteTableCommon.UpdateSQLiteTableVersion(_tableName, version);
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Puts an empty version into the shared cache for this table name, so the next comparison
        /// against the cache does not match the stored version.
        /// </summary>
        public void ResetVersionCache()
        {
            SQLiteTableCommon.UpdateSQLiteTableVersion(_tableName, "");
        }


        /// <summary>
        /// Удаляет запись из таблицы по ключевым полям.
        /// </summary>
        /// <param name="keys">Набор полей для поиска записи (должны быть установлены все поля-ключи)</param>
        protected virtual void Remove(List<SQLiteFieldValue> keys)
        {
            AutoBeginTransaction();

            bool mustClose = CreateOrExistConnection(true);
            try
            {
                using (SQLiteCommand cmdRemove = GetRemoveCommand(_connection, keys, false))
                {
                    int i = 0;
                    foreach (SQLiteFieldValue keyFieldValue in keys)
                    {
                        // Parameters are filled in the order of keys, which must be the order
                        // GetRemoveSQL used to build the command; keys it left out are skipped.
                        if (!IsUsableKey(keyFieldValue))
                            continue;
                        cmdRemove.Parameters[i].Value = SQLiteField.NetValueToSQLite(keyFieldValue.FieldValue);
                        i++;
                    }

                    cmdRemove.ExecuteNonQuery();

                    _recordsCountValid = false;
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Удаляет записи из таблицы по указанной строке запроса с параметрами.
        /// </summary>
        /// <param name="whereExpression">Строка запроса на удаление записей. Параметры передаются в качестве параметров SQliteCommand.</param>
        /// <param name="parameters">Параметры запроса.</param>
        /// <returns>количество удаленных записей</returns>
        public virtual int RemoveRows(string whereExpression, IEnumerable<DocumentQueryInternalParameter> parameters)
        {
            if (string.IsNullOrEmpty(whereExpression))
                throw new ArgumentException(TR.Translate("AZ6wgA-290", "WhereExpression can not be null or empty."), "whereExpression");
            AutoBeginTransaction();
            bool mustClose = this.CreateOrExistConnection(true);
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1}", TableName, whereExpression);
                    SetParameters(cmd, parameters);
                    int count = (int)cmd.ExecuteNonQuery();
                    if(count>0)
                        _recordsCountValid = false;
                    return count;
                }
            }
            finally
            {
                if (mustClose)
                    this.DisposeConnection();
            }
        }

        /// <summary>
        /// Binds parameters by name: an existing parameter of that name gets the new value,
        /// otherwise a new one is added. A null list binds nothing.
        /// </summary>
        private void SetParameters(SQLiteCommand cmd, IEnumerable<DocumentQueryInternalParameter> parameters)
        {
            if (parameters == null)
                return;

            foreach (DocumentQueryInternalParameter parameter in parameters)
            {
                if (cmd.Parameters.Contains(parameter.Name))
                    cmd.Parameters[parameter.Name].Value = SQLiteField.NetValueToSQLite(parameter.Value);
                else
                {
                    SQLiteParameter p1 = new SQLiteParameter(parameter.Name, SQLiteField.NetValueToSQLite(parameter.Value));
                    cmd.Parameters.Add(p1);
                }
            }
        }

        /// <summary>
        /// Overridable hook called before inserts, updates and removes so a subclass can open a
        /// transaction; the callers ignore its result.
        /// </summary>
        protected virtual bool AutoBeginTransaction()
        {
            return false;
        }

        /// <summary>
        /// Adds columns for any unknown value names first, then binds values through the cached
        /// insert command. Each value fills one parameter, and a case-insensitive field fills a
        /// second from NetValueToSQLiteLowerCase. Example: values Name (case-insensitive) and Qty
        /// bind parameters 0 and 1 from Name and 2 from Qty. Parameters beyond the values are set
        /// to DBNull. An insert affecting no rows throws, and the cached count is invalidated.
        /// </summary>
        protected virtual void Insert(List<SQLiteFieldValue> values)
        {
            bool needUpdateVersion = AddAbsentFields(values);               // первоначалльно делается только при открытии таблицы, теперь - разрешаем динамически добавлять

            AutoBeginTransaction();
            bool mustClose = CreateOrExistConnection(true);
            try
            {
                SQLiteCommand cmdInsert = GetInsertCommand(_connection, values, false, false);
                int i = 0;
                int iInsertField = 0;
                foreach (SQLiteFieldValue keyFieldValue in values)
                {
                    cmdInsert.Parameters[i].Value = SQLiteField.NetValueToSQLite(keyFieldValue.FieldValue);
                    i++;
                    // _insertCmdFields is parallel to values, because AddAbsentFields made every
                    // named value a known field before the command was built.
                    SQLiteField insertField = _insertCmdFields[iInsertField];
                    if (insertField.IsCaseInsensitiveLike)
                    {
                        cmdInsert.Parameters[i].Value = SQLiteField.NetValueToSQLiteLowerCase(keyFieldValue.FieldValue);
                        i++;
                    }
                    iInsertField++;
                }

                while (i < cmdInsert.Parameters.Count)
                {
                    cmdInsert.Parameters[i].Value = DBNull.Value;
                    i++;
                }

                int recCount = (int)cmdInsert.ExecuteNonQuery();
                if (recCount == 0)
                    throw new Exception(string.Format(TR.Translate("AZ6wdw-289", "The entry was not added, possibly invalid field names were specified in the '{0}' command"), cmdInsert.CommandText));

                _recordsCountValid = false;
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Обновляет 1 поле
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <param name="qi"></param>
        public void Update(string fieldName, object fieldValue, SQLiteQueryInfo qi)
        {
            SQLiteField firstField = null;
            if (!this.Fields.TryGetValue(fieldName, out firstField))
                throw new InvalidOperationException(string.Format(Alnotor.LR.GetLog("Field = {0} is missing"), fieldName));

            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    if (qi == null || string.IsNullOrEmpty(qi.WhereExpression))
                        cmd.CommandText = string.Format("UPDATE {0} SET {1} = ?", TableName, fieldName);
                    else
                        cmd.CommandText = string.Format("UPDATE {0} SET {1} = ? WHERE {2}", TableName, fieldName, qi.WhereExpression);
                    cmd.Parameters.Add(firstField.CreateParameter());

                    cmd.Parameters[0].Value = SQLiteField.NetValueToSQLite(fieldValue);

                    if (qi != null)
                    {
                        foreach (DocumentQueryInternalParameter parameter in qi.ParamList)
                        {
                            Type t = null;
                            if (parameter.Value == null)
                                t = typeof(string);
                            else
                                t = parameter.Value.GetType();
                            SQLiteFieldType fieldType = SQLiteField.GetSQLiteType(t);
                            if (fieldType == SQLiteFieldType.UNKNOWN)
                            {
                                fieldType = SQLiteFieldType.TEXT;

                                parameter.Value = parameter.Value.ToString();

                            }

                            cmd.Parameters.Add(new SQLiteParameter(parameter.Name, fieldType.DBType()));
                            cmd.Parameters[cmd.Parameters.Count - 1].Value = SQLiteField.NetValueToSQLite(parameter.Value);
                        }
                    }

                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("SqLiteTable update error... table = " + _file.FileName, e, Alnotor.Log.LogType.Error);
                throw;
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Обновляет запись в таблице по ключевым полям.
        /// </summary>
        /// <param name="keys">Набор полей для поиска записи (должны быть установлены все поля-ключи)</param>
        /// <param name="values">Новые значения полей. (ключевые поля не затрагиваются)</param>
        protected virtual void Update(List<SQLiteFieldValue> keys, List<SQLiteFieldValue> values)
        {
            bool needUpdateVersion = AddAbsentFields(values);               // первоначалльно делается только при открытии таблицы, теперь - разрешаем динамически добавлять

            AutoBeginTransaction();

            bool mustClose = CreateOrExistConnection(true);
            try
            {
                using (SQLiteCommand cmdUpdate = GetUpdateCommand(_connection, keys, values, needUpdateVersion))
                {
                    int i = 0;
                    int iUpdateField = 0;
                    foreach (SQLiteFieldValue fieldValue in values)
                    {
                        if (fieldValue.IsRowUID == false)
                        {
                            cmdUpdate.Parameters[i].Value = SQLiteField.NetValueToSQLite(fieldValue.FieldValue);
                            i++;
                            SQLiteField updField = _updateCmdFields[iUpdateField];
                            if (updField.IsCaseInsensitiveLike)
                            {
                                cmdUpdate.Parameters[i].Value = SQLiteField.NetValueToSQLiteLowerCase(fieldValue.FieldValue);
                                i++;
                            }
                            iUpdateField++;
                        }
                    }

                    // Key parameters occupy the tail of the list, so their start is the total
                    // count minus the usable keys. Example: values Name (case-insensitive) and Qty
                    // plus key Id give 4 parameters and a start of 3; the value loop already ends
                    // at 3, so nothing is padded.
                    int keysIndex = cmdUpdate.Parameters.Count - keys.FindAll(IsUsableKey).Count;
                    while (i < keysIndex)
                    {
                        cmdUpdate.Parameters[i].Value = DBNull.Value;
                        i++;
                    }

                    foreach (SQLiteFieldValue keyValue in keys)
                    {
                        if (!IsUsableKey(keyValue))
                            continue;
                        cmdUpdate.Parameters[i].Value = SQLiteField.NetValueToSQLite(keyValue.FieldValue);
                        i++;
                    }

                    cmdUpdate.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Возвращает запись из таблицы по ключевым полям.
        /// </summary>
        /// <param name="keys">Набор полей для поиска записи. Если не указаны - возвращаются все записи</param>
        /// <returns>Массив значений</returns>
        protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys)
        {
            return Select(keys, null, null);
        }

        /// <summary>
        /// Возвращает запись из таблицы по ключевым полям.
        /// </summary>
        /// <param name="keys">Набор полей для поиска записи. Если не указаны - возвращаются все записи</param>
        /// <param name="listFields">Список полей для выборочного отображения</param>
        /// <returns>Массив значений</returns>
        protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys, List<string> listFields)
        {
            return Select(keys, listFields, null);
        }

        /// <summary>
        /// Возвращает запись из таблицы по ключевым полям.
        /// </summary>
        /// <param name="keys">Набор полей для поиска записи. Если не указаны - возвращаются все записи</param>
        /// <param name="listFields">Список полей для выборочного отображения</param>
        /// <param name="listGroupBy">Список полей для сортировки</param>
        /// <returns>Массив значений</returns>
        protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys, List<string> listFields, List<string> listGroupBy)
        {
            return Select(keys, listFields, listGroupBy, false);
        }

        /// <summary>
        /// Возвращает запись из таблицы по ключевым полям.
        /// </summary>
        /// <param name="keys">Набор полей для поиска записи. Если не указаны - возвращаются все записи</param>
        /// <param name="listFields">Список полей для выборочного отображения</param>
        /// <param name="listGroupBy">Список полей для сортировки</param>
        /// <returns>Массив значений</returns>
        protected List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys, List<string> listFields, List<string> listGroupBy, bool notDispose)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmdSelect = GetSelectCmd(_connection, keys, listFields, listGroupBy))
                {
                    if ((keys != null) && (keys.Count > 0))
                    {
                        int i = 0;
                        foreach (SQLiteFieldValue keyValue in keys)
                        {
                            if (keyValue.FieldValue != null)
                            {
                                if (keyValue.IsRowUID)
                                    cmdSelect.Parameters[i].Value = SQLiteField.NetValueToSQLite(keyValue.FieldValue);
                                else
                                {
                                    SQLiteField field = GetFieldByNameAllowRowid(keyValue.FieldName);
                                    if (field == null)
                                        continue;
                                    cmdSelect.Parameters[i].Value = SQLiteField.NetValueToSQLite(keyValue.FieldValue);
                                }
                                ++i;
                            }
                        }

                    }

                    List<List<SQLiteFieldValue>> results = new List<List<SQLiteFieldValue>>();
                    using (SQLiteDataReader rdr = cmdSelect.ExecuteReader())
                        while (rdr.Read())
                            results.Add(GetValuesFromReader(rdr, listFields));


                    return results;
                }
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("SqLiteTable select error... table = " + _file.FileName, e, Alnotor.Log.LogType.Error);
                throw;
            }
            finally
            {
                if (mustClose && !notDispose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Runs an arbitrary query; only result columns named like known fields, plus __UID__,
        /// reach the returned rows, so computed or aliased columns are dropped.
        /// </summary>
        protected List<List<SQLiteFieldValue>> Select(string sqlQuery)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = sqlQuery;
                    List<List<SQLiteFieldValue>> results = new List<List<SQLiteFieldValue>>();
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        while (rdr.Read())
                            results.Add(GetValuesFromReader(rdr, null));
                    return results;
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Turns one reader row into field values converted to .NET types by each field's
        /// FieldType. Columns matching no field are skipped, listFields filters the rest when
        /// given, and __UID__ is always added last.
        /// </summary>
        private List<SQLiteFieldValue> GetValuesFromReader(SQLiteDataReader rdr, List<string> listFields)
        {
            List<SQLiteFieldValue> fieldValues = new List<SQLiteFieldValue>();
            SQLiteFieldValue uidValue = null;
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                string fieldName = rdr.GetName(i);
                if (fieldName == UID_FIELD_NAME)
                {
                    uidValue = new SQLiteFieldValue(UID_FIELD_NAME, rdr.GetValue(i));
                    continue;
                }
                SQLiteField field;
                if (_fields.TryGetValue(fieldName, out field))
                {
                    if (listFields == null || listFields.Contains(fieldName))
                    {
                        object value = SQLiteField.SQLiteValueToNet(field.FieldType, rdr.GetValue(i));
                        fieldValues.Add(new SQLiteFieldValue(field.FieldName, value));
                    }
                }
            }
            if (uidValue != null) //adding UID in last field. To determine the primary key form
                fieldValues.Add(uidValue);
            return fieldValues;
        }

        /// <summary>
        /// Добавляет отсутствующие поля в описание таблицы. 
        /// </summary>
        /// <param name="values">Параметры для вставки.</param>
        /// <returns>Вернет true если таблица была изменена.</returns>
        private bool AddAbsentFields(List<SQLiteFieldValue> values)
        {
            if (values == null || values.Count <= 0)
                return false;
            bool ret = false;
            foreach (SQLiteFieldValue value in values)
                ret |= AddFieldIfAbsent(value);
            return ret;
        }

        /// <summary>
        /// A name missing from the layout becomes a plain non-key, non-search field typed from its
        /// value, or as string when the value is null. The column is then added to the table and
        /// the layout table rewritten.
        /// </summary>
        private bool AddFieldIfAbsent(SQLiteFieldValue fieldValue)
        {
            if (fieldValue.IsRowUID)
                return false;

            SQLiteField field = GetFieldByName(fieldValue.FieldName);
            if (field != null)
                return false;
            else
            {
                if (fieldValue.FieldValue == null)
                    field = AddField(fieldValue.FieldName, typeof(string), false, false, false, false);
                else
                    field = AddField(fieldValue.FieldName, fieldValue.FieldValue.GetType(), false, false, false, false);

                RuntimeAddColumn(field);
                return true;
            }

        }

        /// <summary>
        /// Disposes each cached command and clears its field list, so the next insert, update or
        /// remove builds fresh SQL from the current layout.
        /// </summary>
        private void ReleaseCommands()
        {
            if (_insertCommand != null)
            {
                _insertCommand.Dispose();
                _insertCommand = null;
                _insertCmdFields.Clear();
            }
            if (_updateCommand != null)
            {
                _updateCommand.Dispose();
                _updateCommand = null;
                _updateCmdFields.Clear();
            }
            if (_removeCmd != null)
            {
                _removeCmd.Dispose();
                _removeCmd = null;
                _removeCmdFields.Clear();
            }
        }

        /// <summary>
        /// Column definitions in _fields order, preceded by __UID__ when NeedUIDField, and with
        /// each case-insensitive field followed at once by its companion column. Example: Name
        /// case-insensitive and Qty with UID give __UID__, Name, Name's companion, Qty.
        /// </summary>
        private string GetCreateTableSQL()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("CREATE TABLE IF NOT EXISTS ").Append(this.TableName).Append(" (");

            int count = 0;
            if (NeedUIDField)
            {
                count++;
                sb.Append(GetUIDField().GetFieldDefinitionString());
            }

            foreach (SQLiteField field in _fields.Values)
            {
                if (count > 0)
                    sb.Append(", ");
                sb.Append(field.GetFieldDefinitionString());
                if (field.IsCaseInsensitiveLike)
                {
                    sb.Append(", ");
                    sb.Append(field.GetCaseInsensitiveFieldDefinitionString());
                }
                count++;
            }

            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Companion table names, for example 'Goods_Version' and 'Goods_Struct' for table Goods,
        /// quoted like TableName.
        /// </summary>
        protected virtual string TableVersionName { get { return '\'' + _tableName + "_Version" + '\''; } }
        private string TableStructName { get { return '\'' + _tableName + "_Struct" + '\''; } }

        private string GetCreateVersionTableSQL()
        {
            string str = "CREATE TABLE IF NOT EXISTS " + TableVersionName +
                " (Version TEXT NOT NULL, LastChangeDate DATETIME NOT NULL)";
            return str;
        }

        /// <summary>
        /// Layout table: one row per field in FieldIndex order, IsSearch holding the serialized
        /// search flags, plus an optional row with FieldIndex -1 for the multi-column index list.
        /// The unique index on FieldIndex is created in the same script.
        /// </summary>
        private string GetCreateStructTableSQL()
        {
            string str = "CREATE TABLE IF NOT EXISTS " + TableStructName +
                @" (FieldIndex INT NOT NULL, 
                    FieldName TEXT NOT NULL,
                    FieldType TEXT NOT NULL, 
                    IsKey INT NOT NULL,
                    IsSearch INT NOT NULL,
                    IsNotNULL INT NOT NULL);
                    CREATE UNIQUE INDEX IF NOT EXISTS " + UNK_STRUCT_FIELD_INDEX_NAME + " ON " + TableStructName + "(FieldIndex);";
            return str;
        }

        /// <summary>
        /// Builds the column list and the VALUES list in two passes over the same values, filling
        /// insertingFields in step with the first pass. Values naming unknown fields are skipped in
        /// both passes, and a case-insensitive field contributes its companion column with a second
        /// placeholder built from the same index i.
        /// </summary>
        private string GetInsertSQL(List<SQLiteFieldValue> values, List<SQLiteField> insertingFields, bool canIgnore)
        {
            string sql;
            StringBuilder sb = new StringBuilder();

            if (canIgnore)
                sb.Append("INSERT OR IGNORE INTO " + this.TableName + " (");
            else
                sb.Append("INSERT INTO " + this.TableName + " (");

            int i = 0;
            insertingFields.Clear();
            foreach (SQLiteFieldValue keyFieldValue in values)
            {
                if (keyFieldValue.IsRowUID)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(UID_FIELD_NAME);
                    insertingFields.Add(GetUIDField());
                }
                else
                {
                    SQLiteField keyField = GetFieldByName(keyFieldValue.FieldName);
                    if (keyField == null)
                        continue;
                    if (i > 0)
                        sb.Append(", ");
                    insertingFields.Add(keyField);
                    sb.Append(keyField.FieldName);
                    if (keyField.IsCaseInsensitiveLike)
                    {
                        sb.Append(", ");
                        sb.Append(keyField.CaseInsensitiveFieldName);
                    }
                }
                i++;
            }

            sb.Append(") VALUES (");

            i = 0;
            foreach (SQLiteFieldValue keyFieldValue in values)
            {
                if (keyFieldValue.IsRowUID)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append("?");
                }
                else
                {
                    SQLiteField keyField = GetFieldByName(keyFieldValue.FieldName);
                    if (keyField == null)
                        continue;
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(keyField.GetParamName(i));
                    if (keyField.IsCaseInsensitiveLike)
                    {
                        sb.Append(", ");
                        sb.Append(keyField.GetParamName(i));
                    }
                }
                i++;
            }

            sb.Append(")");

            sql = sb.ToString();
            return sql;
        }

        protected List<SQLiteField> InsertCmdFields { get { return _insertCmdFields; } }
        /// <summary>
        /// The cached insert is reused only when the value names match the cached fields one for
        /// one, in order; any difference rebuilds it.
        /// </summary>
        private bool _needRecreateInsert(List<SQLiteFieldValue> values)
        {
            if (_insertCommand == null)
                return true;
            if (_insertCmdFields.Count != values.Count)
                return true;
            for (int i = 0; i < values.Count; i++)
                if (values[i].FieldName != _insertCmdFields[i].FieldName)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns the cached insert command, rebuilt when recreate is set or the value names
        /// changed, and otherwise reattached to the given connection. Each field gets one
        /// parameter, and a second one when case-insensitive, matching the layout Insert fills.
        /// </summary>
        protected SQLiteCommand GetInsertCommand(
            SQLiteCustomConnection connection,
            List<SQLiteFieldValue> values, bool recreate, bool canIgnore)
        {
            if (recreate || _needRecreateInsert(values))
                if (_insertCommand != null)
                {
                    _insertCommand.Dispose();
                    _insertCommand = null;
                    _insertCmdFields.Clear();
                }

            if (_insertCommand != null)
            {
                if (_insertCommand.Connection != connection.Connection)
                    _insertCommand.Connection = connection.Connection;
                return _insertCommand;
            }

            SQLiteCommand result = connection.CreateCommand();
            result.Disposed += new EventHandler(CmdInsert_Disposed);

            result.CommandText = GetInsertSQL(values, _insertCmdFields, canIgnore);
            foreach (SQLiteField field in _insertCmdFields)
            {
                result.Parameters.Add(field.CreateParameter());
                if (field.IsCaseInsensitiveLike)
                    result.Parameters.Add(field.CreateParameter());
            }
            _insertCommand = result;
            return _insertCommand;
        }

        /// <summary>
        /// Clears the cache when the command is disposed elsewhere, so a disposed command is never
        /// handed out again.
        /// </summary>
        private void CmdInsert_Disposed(object sender, EventArgs e)
        {
            _insertCommand = null;
            SQLiteCommand del = sender as SQLiteCommand;
            if (del != null)
                del.Disposed -= CmdInsert_Disposed;
        }

        /// <summary>
        /// Writes assignments for known fields and ROWID, skipping __UID__ values and other unknown
        /// names; a case-insensitive field also sets its companion column. Keys become ANDed "= ?"
        /// conditions. If keys are given but none is usable, it throws instead of updating every
        /// row; with no keys at all there is no WHERE clause.
        /// </summary>
        private string GetUpdateSQL(List<SQLiteFieldValue> keys, List<SQLiteFieldValue> values, List<SQLiteField> updateCmdFields)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("UPDATE " + this.TableName + " SET ");

            int i = 0;
            updateCmdFields.Clear();
            foreach (SQLiteFieldValue fieldValue in values)
            {
                if (!fieldValue.IsRowUID)
                {
                    SQLiteField outField = GetFieldByName(fieldValue.FieldName);
                    if (outField == null)
                    {
                        if (!fieldValue.IsRowID)
                            continue;
                        outField = GetRowIDField();
                    }
                    updateCmdFields.Add(outField);
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(outField.FieldName + " = " + outField.GetParamName(i));
                    i++;

                    if (outField.IsCaseInsensitiveLike)
                    {
                        i++;
                        sb.Append(", ");
                        sb.Append(outField.CaseInsensitiveFieldName + " = " + outField.GetParamName(i));
                    }
                }
            }

            if ((keys != null) && keys.Count > 0)
            {
                int j = 0;
                sb.Append(" WHERE ");
                foreach (SQLiteFieldValue keyValue in keys)
                {
                    if (!IsUsableKey(keyValue))
                        continue;
                    if (j > 0)
                        sb.Append(" AND ");

                    if (keyValue.IsRowUID || keyValue.IsRowID)
                        sb.Append("(" + keyValue.FieldName + " = ?)");
                    else
                    {
                        SQLiteField field = GetFieldByName(keyValue.FieldName);
                        if (field == null)
                            continue;
                        sb.Append("(" + keyValue.FieldName + " = ?)");
                    }
                    j++;
                    i++;
                }

                if (j <= 0)
                    throw new Exception(string.Format(TR.Translate("AmxB5A-452", "When updating the {0} table, no key fields are specified"), TableName));
            }

            return sb.ToString();
        }

        /// <summary>
        /// The cached remove is reused only when the key names match the cached fields in order.
        /// </summary>
        private bool _needRecreateRemoveCommand(List<SQLiteFieldValue> keys)
        {
            if (_removeCmdFields == null)
                return true;
            if (_removeCmdFields.Count != keys.Count)
                return true;
            for (int j = 0; j < keys.Count; j++)
                if (keys[j].FieldName != _removeCmdFields[j].FieldName)
                    return true;
            return false;
        }
        /// <summary>
        /// Returns the cached remove command reattached to the given connection, or builds a new
        /// one with one parameter per key that GetRemoveSQL kept.
        /// </summary>
        private SQLiteCommand GetRemoveCommand(SQLiteCustomConnection connection, List<SQLiteFieldValue> keys, bool recreate)
        {
            if (recreate || _needRecreateRemoveCommand(keys))
                if (_removeCmd != null)
                {
                    _removeCmd.Dispose();
                    _removeCmd = null;
                    _removeCmdFields.Clear();
                }
            if (_removeCmd != null)
            {
                _removeCmd.Connection = connection.Connection;
                return _removeCmd;
            }

            _removeCmd = connection.CreateCommand();
            _removeCmd.Disposed += new EventHandler(CmdRemove_Disposed);
            _removeCmd.CommandText = GetRemoveSQL(keys, _removeCmdFields);
            foreach (SQLiteField field in _removeCmdFields)
                _removeCmd.Parameters.Add(field.CreateParameter());

            return _removeCmd;
        }
        private void CmdRemove_Disposed(object sender, EventArgs e)
        {
            _removeCmd = null;
            SQLiteCommand del = sender as SQLiteCommand;
            if (del != null)
                del.Disposed -= CmdRemove_Disposed;
        }

        /// <summary>
        /// ANDs an equality per key, using the UID or ROWID descriptor for those keys and skipping
        /// other unknown names, with keyFields in the same order. With no usable keys the text ends
        /// in a bare WHERE.
        /// </summary>
        private string GetRemoveSQL(List<SQLiteFieldValue> keys, List<SQLiteField> keyFields)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("DELETE FROM " + this.TableName + " WHERE ");

            int i = 0;
            keyFields.Clear();
            foreach (SQLiteFieldValue keyValue in keys)
            {
                SQLiteField field = null;
                if (keyValue.IsRowUID)
                    field = GetUIDField();
                else
                {
                    field = GetFieldByName(keyValue.FieldName);
                    if (field == null)
                    {
                        if (!keyValue.IsRowID)
                            continue;
                        field = GetRowIDField();
                    }
                }
                keyFields.Add(field);
                if (i > 0)
                    sb.Append(" AND ");
                sb.Append("(" + field.FieldName + " = " + field.GetParamName(i) + ")");
                i++;
            }

            return sb.ToString();
        }

        protected List<SQLiteField> UpdateCmdFields { get { return _updateCmdFields; } }
        /// <summary>
        /// Compares against the value names only, so a change of keys alone does not rebuild the
        /// cached update.
        /// </summary>
        private bool _needRecreateUpdateCommand(List<SQLiteFieldValue> values)
        {
            if (_updateCommand == null)
                return true;
            if (_updateCmdFields.Count != values.Count)
                return true;
            for (int i = 0; i < values.Count; i++)
                if (values[i].FieldName != _updateCmdFields[i].FieldName)
                    return true;
            return false;
        }

        public static SQLiteField GetRowIDField()
        {
            return _rowidField;
        }

        public static SQLiteField GetUIDField()
        {
            return _uidField;
        }

        /// <summary>
        /// Returns SELECT fields list for standard Select Generation Queries.
        /// </summary>
        /// <returns>Full list of Fields, including "ROWID" and "__UID__".</returns>
        public virtual List<SQLiteField> GetStdSelectFieldList()
        {
            List<SQLiteField> fl = new List<SQLiteField>();
            bool rowIDFieldPresent = false;
            foreach (SQLiteField field in this.Fields.Values)
            {
                if (field.IsRowID)
                    rowIDFieldPresent = true;
                fl.Add(field);
            }
            if (!rowIDFieldPresent)
                fl.Add(GetRowIDField());
            if (HasUIDField)
                fl.Add(GetUIDField());
            return fl;
        }

        /// <summary>
        /// True only for a .sqlite extension, compared case-insensitively.
        /// </summary>
        public static bool IsSQLiteTableFileName(string tableFileName)
        {
            return string.Compare(Path.GetExtension(tableFileName), ".sqlite", true) == 0;
        }

        /// <summary>
        /// Returns the cached update command or builds it. Parameters go first per assigned field,
        /// with a second one for case-insensitive fields, then one per usable key, UID keys through
        /// CreateRowUIDQueryParameter. Update passes recreate as true when new columns were added,
        /// so the cached SQL cannot miss them.
        /// </summary>
        protected SQLiteCommand GetUpdateCommand(
            SQLiteCustomConnection connection,
            List<SQLiteFieldValue> keys,
            List<SQLiteFieldValue> values,
            bool recreate)
        {
            if (recreate || _needRecreateUpdateCommand(values)) //изменилась структура
                if (_updateCommand != null)
                {
                    _updateCommand.Dispose();
                    _updateCommand = null;
                    _updateCmdFields.Clear();
                }

            if (_updateCommand != null)
            {
                _updateCommand.Connection = connection.Connection;
                return _updateCommand;
            }

            SQLiteCommand result = connection.CreateCommand();
            result.Disposed += new EventHandler(CmdUpd_Disposed);
            _updateCommand = result;

            result.CommandText = GetUpdateSQL(keys, values, _updateCmdFields);
            foreach (SQLiteField field in _updateCmdFields)
            {
                result.Parameters.Add(field.CreateParameter());
                if (field.IsCaseInsensitiveLike)
                    result.Parameters.Add(field.CreateParameter());
            }

            if ((keys != null) && keys.Count > 0)
            {
                foreach (SQLiteFieldValue keyValue in keys)
                {
                    if (keyValue.IsRowUID)
                        result.Parameters.Add(SQLiteFieldValue.CreateRowUIDQueryParameter());
                    else
                    {
                        SQLiteField field = GetFieldByName(keyValue.FieldName);
                        if (field == null)
                        {
                            if (!keyValue.IsRowID)
                                continue;
                            field = GetRowIDField();
                        }
                        if (field == null)
                            throw new Exception(string.Format(TR.Translate("AY7POQ-2", "The specified request field was not found '{0}'"), keyValue.FieldName));
                        result.Parameters.Add(field.CreateParameter());
                    }
                }
            }

            return result;
        }
        private void CmdUpd_Disposed(object sender, EventArgs e)
        {
            _updateCommand = null;
            SQLiteCommand del = sender as SQLiteCommand;
            if (del != null)
                del.Disposed -= CmdUpd_Disposed;
        }

        /// <summary>
        /// Builds " GROUP BY a, b" from the list as given, or an empty string when there is nothing
        /// to group by.
        /// </summary>
        private string GetGroupBySQL(List<string> listGroupBy)
        {
            StringBuilder sbGroupBy = new StringBuilder();

            if ((listGroupBy != null) && listGroupBy.Count > 0)
            {
                sbGroupBy.Append(" GROUP BY ");
                for (int i = 0; i < listGroupBy.Count; i++)
                {
                    if (i > 0)
                        sbGroupBy.Append(", ");

                    sbGroupBy.Append(listGroupBy[i]);
                }
            }

            return sbGroupBy.ToString();
        }

        /// <summary>
        /// Selects listFields as given or every field in layout order, adding __UID__ only when
        /// HasUIDField and there is no grouping. Each key whose field, or ROWID, is known or that
        /// is the row UID becomes an ANDed condition. A null value is written as IS NULL with no
        /// placeholder, which is why parameters are created only for non-null keys.
        /// </summary>
        private string GetSelectSQL(List<SQLiteFieldValue> keys, List<string> listFields, List<string> listGroupBy)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            if (listFields == null || listFields.Count == 0)
            {
                int count = 0;
                foreach (SQLiteField field in _fields.Values)
                {
                    if (count > 0)
                        sb.Append(", ");
                    sb.Append(field.FieldName);
                    count++;
                }

                if (HasUIDField)
                    if (listGroupBy == null || listGroupBy.Count == 0)
                        sb.Append(", ").Append(UID_FIELD_NAME);
            }
            else
            {
                for (int i = 0; i < listFields.Count; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(listFields[i]);
                }
            }
            sb.Append(" FROM " + this.TableName);

            if ((keys != null) && (keys.Count > 0))
            {
                int i = 0;
                sb.Append(" WHERE ");
                foreach (SQLiteFieldValue keyValue in keys)
                {
                    if (!keyValue.IsRowUID && GetFieldByNameAllowRowid(keyValue.FieldName) == null)
                        continue;
                    if (i > 0)
                        sb.Append(" AND ");
                    if (keyValue.IsRowUID)
                        sb.Append(string.Format("({0} = ?)", keyValue.FieldName));
                    else
                    {
                        SQLiteField field = GetFieldByNameAllowRowid(keyValue.FieldName);
                        if (field == null)
                            continue;
                        if (keyValue.FieldValue == null)
                            sb.Append(string.Format("({0} IS NULL)", keyValue.FieldName));
                        else
                            sb.Append(string.Format("({0} = {1})", keyValue.FieldName, field.GetParamName(i)));
                    }
                    i++;
                }
            }
            string strGroupBy = GetGroupBySQL(listGroupBy);
            sb.Append(strGroupBy);

            return sb.ToString();
        }

        /// <summary>
        /// Creates a new command each time, not cached; parameters are added in key order, skipping
        /// null values and unknown fields to match the placeholders written by GetSelectSQL.
        /// </summary>
        private SQLiteCommand GetSelectCmd(
            SQLiteCustomConnection connection,
            List<SQLiteFieldValue> keys,
            List<string> listFields,
            List<string> listGroupBy)
        {
            SQLiteCommand cmd = connection.CreateCommand();
            cmd.CommandText = GetSelectSQL(keys, listFields, listGroupBy);

            if ((keys != null) && (keys.Count > 0))
            {
                foreach (SQLiteFieldValue keyValue in keys)
                {
                    if (keyValue.FieldValue != null)
                    {
                        if (keyValue.IsRowUID)
                            cmd.Parameters.Add(SQLiteFieldValue.CreateRowUIDQueryParameter());
                        else
                        {
                            SQLiteField field = GetFieldByNameAllowRowid(keyValue.FieldName);
                            if (field != null)
                                cmd.Parameters.Add(field.CreateParameter());
                        }
                    }
                }
            }
            return cmd;
        }

        /// <summary>
        /// Rewrites the layout table from scratch: one row per field, numbered in _fields order,
        /// and the -1 row for the multi-column list when it is set. A row rejected with
        /// SQLITE_CONSTRAINT is skipped and the loop continues; any other error is rethrown.
        /// </summary>
        private void WriteTableStruct()
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = "DROP TABLE IF EXISTS" + TableStructName;
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = GetCreateStructTableSQL();
                    cmd.ExecuteNonQuery();

                    // Insert new row
                    cmd.CommandText = @"INSERT INTO " + TableStructName + @" (FieldIndex, FieldName, FieldType, IsKey, IsSearch, IsNotNULL) VALUES (?, ?, ?, ?, ?, ?)";
                    cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));
                    cmd.Parameters.Add(new SQLiteParameter(DbType.String));
                    cmd.Parameters.Add(new SQLiteParameter(DbType.String));
                    cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));
                    cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));
                    cmd.Parameters.Add(new SQLiteParameter(DbType.Int32));

                    int i = 0;
                    foreach (SQLiteField fld in _fields.Values)
                    {
                        int j = 0;
                        cmd.Parameters[j++].Value = i;
                        cmd.Parameters[j++].Value = fld.FieldName;
                        cmd.Parameters[j++].Value = fld.FieldType.ToString();
                        cmd.Parameters[j++].Value = fld.IsKey ? 1 : 0;
                        // Serialized search flags; ReadTableStruct reads bit 1 as IsSearch and bit
                        // 2 as IsCaseInsensitiveLike.
                        cmd.Parameters[j++].Value = fld.GetSerializeSearchFlags();
                        cmd.Parameters[j++].Value = fld.IsNotNULL ? 1 : 0;
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (SQLiteException e)
                        {
                            if (e.ErrorCode != SQLITE_CONSTRAINT)
                                throw;
                        }

                        i++;
                    }

                    if (!string.IsNullOrEmpty(MultiColumnSearchIndexList))
                    {
                        int j = 0;
                        cmd.Parameters[j++].Value = MULTI_COLUMN_INDEX_FIELD_NUMBER;
                        cmd.Parameters[j++].Value = MultiColumnSearchIndexList;
                        cmd.Parameters[j++].Value = 0;
                        cmd.Parameters[j++].Value = 0;
                        cmd.Parameters[j++].Value = 0;
                        cmd.Parameters[j++].Value = 0;
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (SQLiteException e)
                        {
                            if (e.ErrorCode != SQLITE_CONSTRAINT)
                                throw;
                        }
                    }
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Rebuilds _fields from the layout table in FieldIndex order. The -1 row comes first and
        /// restores the multi-column list instead of a field. Cached commands are released first
        /// because the layout they were built for is being replaced. The layout table is created if
        /// missing, so a table without one reads as having no fields.
        /// </summary>
        private void ReadTableStruct()
        {
            ReleaseCommands();
            _fields.Clear();

            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = this.GetCreateStructTableSQL();
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "SELECT FieldName, FieldType, IsKey, IsSearch, IsNotNULL, FieldIndex FROM " +
                        TableStructName + " ORDER BY FieldIndex";
                    using (SQLiteDataReader rd = cmd.ExecuteReader())
                        while (rd.Read())
                        {
                            int fieldIndex = rd.GetInt32(5);
                            if (fieldIndex == MULTI_COLUMN_INDEX_FIELD_NUMBER)
                            {
                                _multiColumnSearchIndexList = rd.GetString(0);
                                continue;
                            }

                            int flags = rd.GetInt32(3);
                            // The type is resolved from the name stored by WriteTableStruct, which
                            // is FieldType.ToString().
                            SQLiteField field = new SQLiteField(
                                rd.GetString(0),        // FieldName
                                System.Type.GetType(rd.GetString(1)),    // FieldType
                                rd.GetInt32(2) != 0,    // IsKey
                                (flags & 1) != 0,   // IsSearch
                                rd.GetInt32(4) != 0,  // IsNotNULL
                                (flags & 2) != 0                 // IsCaseInsensitiveLike
                            );
                            _fields.Add(rd.GetString(0), field);
                        }
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// A "duplicate" error means the column is already in the file, so the in-memory field is
        /// simply kept. Any other error is rethrown, and the layout table is rewritten afterwards.
        /// </summary>
        private void RuntimeAddColumn(SQLiteField field)
        {
            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("ALTER TABLE {0} ADD COLUMN {1}", TableName, field.GetFieldDefinitionString());
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException e)
                    {
                        if (e.Message.IndexOf("duplicate") < 0)
                            throw;
                    }
                }

                WriteTableStruct();
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }
        }

        /// <summary>
        /// Counts rows only when the cache is stale; Insert, Remove, RemoveRows and
        /// ResetCachedValues mark it stale, and updates leave it valid because they do not change
        /// the count.
        /// </summary>
        private void ValidateRecordsCount()
        {
            if (_recordsCountValid)
                return;

            bool mustClose = CreateOrExistConnection();
            try
            {
                using (SQLiteCommand cmd = _connection.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM " + TableName;
                    _recordsCount = (long)cmd.ExecuteScalar();
                }
            }
            finally
            {
                if (mustClose)
                    DisposeConnection();
            }

            _recordsCountValid = true;
        }

        private long _recordsCount;
        private bool _recordsCountValid;

        protected bool RecordsCountValid { get { return _recordsCountValid; } set { _recordsCountValid = value; } }

        public long RecordsCount
        {
            get
            {
                ValidateRecordsCount();
                return _recordsCount;
            }
        }

        public virtual void ResetCachedValues()
        {
            _recordsCountValid = false;
        }

        /// <summary>
        /// The checksum over the table's columns and unique index.
        /// </summary>
        public ResultCheckSummTable GetChechSumTable()
        {
            return GetChechSumTable(null);
        }

        /// <summary>
        /// Computes the checksum inside a transaction on a fresh connection, optionally restricted
        /// by strQuery. On any error the transaction is rolled back, the error logged, and an empty
        /// ResultCheckSummTable returned instead of throwing.
        /// </summary>
        public ResultCheckSummTable GetChechSumTable(string strQuery)
        {
            try
            {
                this.BeginTrans();
                string strTableName = _tableName;
                ResultCheckSummTable retValue = CheckSumTable.GetCheckSummTable(this._connection, strTableName, strQuery);
                this.CommitTrans();

                return retValue;
            }
            catch (Exception e)
            {
                this.RollbackTrans();
                Alnotor.Log.Write("GetChechSumTable", e);
            }

            return new ResultCheckSummTable();
        }

        #endregion
    }
}
