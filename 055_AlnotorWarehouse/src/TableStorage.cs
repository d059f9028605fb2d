using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Designates the service that operates DocumentTables collection
    /// </summary>
    public class TableStorage
    {
        /// <summary>
        /// Class specifies the collection of table lines to fetch fields
        /// </summary>
        /// <remarks>
        /// Inside the filtering mechanism, for each line in the table, lines are made that contain fetched fields.
        /// To do that, fields and their totals types are specified in this class. 
        /// On TableStorage.FilterLines stage the filtering itself is executed.</remarks>
        public class FieldFetch
        {
            private FieldTotals fieldTotals = FieldTotals.None;
            private IFieldAccessor accessor;
            private string fieldName = "";

            /// <summary>
            /// Initialize a new instance of the FieldFetch class
            /// </summary>
            public FieldFetch() { }

            /// <summary>
            /// Fetched field name
            /// </summary>
            public string FieldName
            {
                get
                {
                    return fieldName;
                }
                set
                {
                    fieldName = value;
                }
            }

            /// <summary>
            /// Gets/sets the selection type to use on the current field: Sum/None
            /// </summary>
            public FieldTotals FieldTotals
            {
                get
                {
                    return fieldTotals;
                }
                set
                {
                    fieldTotals = value;
                }
            }

            /// <summary>
            /// Designates the accessor to properties of a class that contain the current fetched field
            /// </summary>
            /// <remarks>
            /// The fetching mechanism is universal: it implies fetching fields from both user table lines and 
            /// from standard data model classes, i.e. from 
            /// code generated from DataCollection and from other IExpandable classes. As the latter have no independant
            /// access as to standard model classes, the FieldAccessor is used to access common .NET properties
            /// and IExpandable classes as well. On the fetching stage the fields are extracted from an objects accessed 
            /// by using the IFieldAccessor interface implementers.
            /// </remarks>
            public IFieldAccessor Accessor
            {
                get
                {
                    return accessor;
                }
                set
                {
                    accessor = value;
                }
            }

            /// <summary>
            /// Adds two objects using their internal primitive types
            /// </summary>
            public static object Add(object v1, object v2)
            {
                // A missing value counts as zero, so a sum over lines where the field is absent
                // still yields a number rather than failing.
                if (v1 == null) v1 = 0;
                if (v2 == null) v2 = 0;

                // The wider type wins: any double makes the result double, then float,
                // then decimal, then long, then int. For example 2 and 3.5 give 5.5, and 2L and 3 give 5L.
                if (v1 is double || v2 is double) return QuickConvert.ToDouble(v1) + QuickConvert.ToDouble(v2);
                else if (v1 is float || v2 is float) return Convert.ToSingle(v1) + Convert.ToSingle(v2);
                else if (v1 is decimal || v2 is decimal) return Convert.ToDecimal(v1) + Convert.ToDecimal(v2);
                else if (v1 is long || v2 is long) return Convert.ToInt64(v1) + Convert.ToInt64(v2);
                else if (v1 is int || v2 is int) return Convert.ToInt32(v1) + Convert.ToInt32(v2);
                else return v1.ToString() + v2.ToString();
            }
        }

        /// <summary>
        /// A set of readable or writable fields. 
        /// </summary>
        private class FieldFetchCollection : ThreadSafeCollection<FieldFetch>
        {
            /// <summary>
            /// Initializes a new instance of the class
            /// </summary>
            public FieldFetchCollection() { }
        }

        /// <summary>
        /// Type of totals calculated for a fetched field
        /// </summary>
        public enum FieldTotals
        {
            /// <summary>
            /// The field is used as a grouping key
            /// </summary>
            None = 0,

            /// <summary>
            /// The field values are summed up
            /// </summary>
            Sum = 1,
        }

        /// <summary>
        /// Class designates  the field accessing mechanism: gets or sets field values for an object
        /// </summary>
        public interface IFieldAccessor
        {
            /// <summary>
            /// Gets a value of the object field
            /// </summary>
            /// <param name="item">The instance of the object to access</param>
            /// <returns>The value of the field, null if not found</returns>
            object GetField(IExpandable item);

            /// <summary>
            /// Sets a value to the object field
            /// </summary>
            /// <param name="item">The instance of the object to access</param>
            /// <param name="value">The new value for the field</param>
            void SetField(IExpandable item, object value);
        }

        /// <summary>
        /// Class that implements the IFieldAccessor interface for accessing to common .NET properties
        /// </summary>
        private class PropertyAccessor : IFieldAccessor
        {
            PropertyInfo propertyInfo;
            public PropertyAccessor(PropertyInfo propertyInfo)
            {
                this.propertyInfo = propertyInfo;
            }

            public object GetField(IExpandable item)
            {
                return this.propertyInfo.GetValue(item, null);
            }

            public void SetField(IExpandable item, object value)
            {
                this.propertyInfo.SetValue(item, value, null);
            }
        }

        /// <summary>
        /// Class that implements the interface for accessing the IExpandable fields.
        /// </summary>
        private class FieldAccessor : IFieldAccessor
        {
            private string fieldName;
            public FieldAccessor(string fieldName)
            {
                this.fieldName = fieldName;
            }

            public object GetField(IExpandable item)
            {
                return item.GetField(this.fieldName);
            }

            public void SetField(IExpandable item, object value)
            {
                item.SetField(this.fieldName, value);
            }
        }

        /// <summary>
        /// Class that compares objects with fields that are accessed directly through .NET properties
        /// </summary>
        private class PropertyComparer : System.Collections.IComparer
        {
            private int acs;
            private PropertyInfo property;
            public PropertyComparer(PropertyInfo property, bool ascending)
            {
                this.property = property;
                acs = ascending ? 1 : -1;
            }

            public int Compare(object x, object y)
            {
                object vx = property.GetValue(x, null);
                object vy = property.GetValue(y, null);

                return TableStorage.Compare(vx, vy) * acs;
            }
        }

        /// <summary>
        /// Class that compares objects by the fields accessed through the IExpandable interface
        /// </summary>
        private class FieldComparer : IComparer
        {
            private int acs;
            private string fieldName;
            public FieldComparer(string fieldName, bool ascending)
            {
                this.fieldName = fieldName;
                acs = ascending ? 1 : -1;
            }

            public int Compare(object x, object y)
            {
                object vx = ((IExpandable)x).GetField(fieldName);
                object vy = ((IExpandable)y).GetField(fieldName);

                return TableStorage.Compare(vx, vy) * acs;
            }
        }

        /// <summary>
        /// One serializer instance is shared by every load, save and backup, so its type
        /// registrations made in the static constructor apply everywhere.
        /// </summary>
        private static Alnotor.DataCollection.Xml.XmlSerializer serializer = null;
        private static DocumentTableCollection tables = new DocumentTableCollection();
        private static string path = "";

        /// <summary>
        /// Types must be registered before the first file is read or written; the model assembly is
        /// added so table lines of model types can be deserialized by name.
        /// </summary>
        static TableStorage()
        {
            serializer = new Alnotor.DataCollection.Xml.XmlSerializer();
            ((Alnotor.DataCollection.Xml.XmlSerializerBase)serializer).TypeProvider.AddAssembly(typeof(DocumentTable).Assembly);
            ((Alnotor.DataCollection.Xml.XmlSerializerBase)serializer).TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
            ((Alnotor.DataCollection.Xml.XmlSerializerBase)serializer).TypeProvider.Add(typeof(object), "__ComObject", true);
        }

        /// <summary>
        /// Initializes the TablesStorage service with the specified path
        /// </summary>
        /// <param name="tabpath">The path to the tables folder where document tables are stored</param>
        public static void Initialize(string tabpath)
        {
            path = tabpath;
            Update();
        }

        /// <summary>
        /// Access to the static collection containing document tables
        /// </summary>
        public static DocumentTableCollection Tables
        {
            get
            {
                return tables;
            }
        }

        /// <summary>
        /// Gets the path to persist tables in
        /// </summary>
        public static string TablesPath
        {
            get
            {
                return path;
            }
        }

        /// <summary>
        /// Updates the tables collection from the internal storage
        /// </summary>
        public static void Update()
        {
            // Without a configured folder the current collection is kept as it is instead of being
            // replaced by an empty one.
            if (path == "" || path == null)
                return;

            // The collection is replaced before the folder check, so a missing folder leaves an
            // empty collection rather than the previously loaded tables.
            tables = new DocumentTableCollection();
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            if (!dirInfo.Exists)
                return;
            FileInfo[] finfos = dirInfo.GetFiles("*.xml");
            foreach (FileInfo finfo in finfos)
            {
                // The search pattern can also match longer extensions on some file systems, so
                // each file's extension is checked again.
                if (finfo.Extension.ToLower() != ".xml")
                continue;

                DocumentTable table = serializer.DeserializeFile(finfo.FullName) as DocumentTable;

                // Files that do not deserialize to a DocumentTable are skipped silently.
                if (table != null) tables.Add(table);
            }
        }

        /// <summary>
        /// Adds empty tables for the SQL tables described in the environment
        /// </summary>
        /// <param name="dirInfo">The tables folder</param>
        private static void UpdateSQLiteTables(DirectoryInfo dirInfo)
        {
            foreach (DocumentTableInfo info in Environment.Instance.Tables)
            {
                if (info.IsSQLTable)
                {
                    DocumentTable table = new DocumentTable();
                    table.Name = info.Name;
                    tables.Add(table);
                }
            }
        }

        /// <summary>
        /// Persists the tables collection to the internal storage
        /// </summary>
        public static void Persist()
        {
            // The folder is created on demand so a first save works on a fresh installation.
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            if (!dirInfo.Exists)
                dirInfo.Create();

            foreach (DocumentTable table in tables)
                Persist(table);
        }

        /// <summary>
        /// Sets the specified document table to the collection
        /// </summary>
        /// <param name="table">The table to store</param>
        public static void SetTable(DocumentTable table)
        {
            if (table == null) return;
            // A table without a version gets a new random one before it is stored and saved.
            if (string.IsNullOrEmpty(table.Version)) table.Version = Guid.NewGuid().ToString();

            // Names are unique in the collection: an existing table with the same name is
            // replaced, not duplicated.
            DocumentTable temp = tables.FindByName(table.Name);
            if (temp != null)
                tables.Remove(temp);

            tables.Add(table);
            Persist(table);
        }

        /// <summary>
        /// Removes the specified document table from the collection
        /// </summary>
        /// <param name="table">The table to remove</param>
        public static void RemoveTable(DocumentTable table)
        {
            // The file name is the lower-cased table name, matching the name Persist writes, so
            // the table is found on disk whatever its case.
            tables.Remove(table);

            //remove the file stored on disk

            string tabFile = Path.Combine(path, table.Name.ToLower() + ".xml");
            File.Delete(tabFile);
        }

        /// <summary>
        /// Removes the specified document table from the collection
        /// </summary>
        /// <param name="name">The table name to remove</param>
        public static void RemoveTable(string name)
        {
            DocumentTable table = tables.FindByName(name);
            if (table == null)
                return;

            RemoveTable(table);
        }

        /// <summary>
        /// Clears the collection of the document tables
        /// </summary>
        public static void Clear()
        {
            // Each call shrinks the collection by one, so the loop ends once every table and its
            // file is removed.
            while (tables.Count > 0)
                RemoveTable(tables[0]);
        }

        /// <summary>
        /// Renames the document table to a new name
        /// </summary>
        /// <param name="oldName">Old name for the table to rename</param>
        /// <param name="newName">New name that should identify the table</param>
        /// <remarks>
        /// This operation is more complicated than just Name property change.
        /// It makes sure that the old table is deleted from the internal storage.
        /// </remarks>
        public static void Rename(string oldName, string newName)
        {
            // An unknown old name is ignored.
            DocumentTable table = tables.FindByName(oldName);
            if (table == null)
                return;
            // The old file must be deleted before the name changes, because the file name is
            // derived from the current name; SetTable then writes a file under the new name.
            RemoveTable(table);

            table.Name = newName;
            SetTable(table);
        }

        /// <summary>
        /// Gets the table by the specified Document Table of algorithm description type
        /// </summary>
        /// <param name="dti">Document Table of algorithm description</param>
        public static DocumentTable GetTable(DocumentTableInfo dti)
        {
            return GetTable(dti.Name);
        }

        /// <summary>
        /// Gets the table by the specified name or uni identificator
        /// </summary>
        /// <param name="name">Name of or uni identificator of the table to get</param>
        public static DocumentTable GetTable(string name)
        {
            return tables.FindByName(name);
        }

        /// <summary>
        /// Gets the table by the standart identificator
        /// </summary>
        /// <param name="name">Standart identificator of the table to get</param>
        public static DocumentTable GetTableByUni(string name)
        {
            // Unlike GetTable, this matches the Info.Uni value ignoring case and skips tables
            // without Info.
            foreach (DocumentTable table in tables)
                if ((table != null) && (table.Info != null))
                    if (string.Equals(table.Info.Uni, name, StringComparison.OrdinalIgnoreCase))
                        return table;
            return null;
        }

        /// <summary>
        /// Persists the table to the internal storage
        /// </summary>
        public static bool Persist(DocumentTable table)
        {
            // The table name lower-cased with an .xml extension is the storage file name; Update
            // loads every .xml file in the folder back.
            string tabFile = Path.Combine(path, table.Name.ToLower() + ".xml");
            SerializeTable(table, path, tabFile, false);
            return true;
        }

        /// <summary>
        /// Backups the all tables to the file
        /// </summary>
        /// <param name="backupFolder">The folder to store the backup files in</param>
        public static void BackupAllTables(string backupFolder)
        {
            foreach (DocumentTable table in tables)
            {
                // Backup file names keep the table name's original case, unlike the storage files.
                string path = Path.Combine(backupFolder, table.Name + ".xml");
                BackupTable(table, path);
            }
        }
        /// <summary>
        /// Backups the table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="backupFilePath">The backup file path.</param>
        private static void BackupTable(DocumentTable table, string backupFilePath)
        {
            if (table == null)
                return;
            FileInfo finfo = new FileInfo(backupFilePath);
            if (finfo == null)
                return;
            SerializeTable(table, finfo.DirectoryName, finfo.FullName, false);
        }

        /// <summary>
        /// Serializes the table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="dirPath">The dir path.</param>
        /// <param name="tablePath">The table path.</param>
        private static void SerializeTable(DocumentTable table, string dirPath, string tablePath, bool pack = false)
        {
            // The target folder is created if needed so both storage and backup writes succeed on
            // a new folder.
            DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
            if (!dirInfo.Exists)
                dirInfo.Create();

            try
            {
                serializer.Serialize(table, tablePath);
            }
            catch
            {
                throw;
            }

            // Packing happens only after the file is fully written.
            if (pack)
                AdvancedOps.Pack(tablePath);
        }

        /// <summary>
        /// Creates an empty IList of the same type as the ICollection provided
        /// </summary>
        /// <param name="example">Collection to create a similar list for</param>
        public static IList CreateLines(ICollection example)
        {
            // A collection of the same concrete list type is created when possible, so the result
            // keeps any typed behaviour; if the type cannot be created, an ArrayList is used
            // instead.
            try
            {
                if (example is IList)
                    return Activator.CreateInstance(example.GetType()) as IList;
                else
                    return new ArrayList();
            }
            catch
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Creates the accessors wrappers around the collection of field names
        /// </summary>
        /// <param name="fields">Names of the fields to fetch, optionally wrapped in sum()</param>
        /// <remarks>
        /// The interface has two implementations: FieldAccessor and PropertyAccesor.
        /// The first one gets and sets the document table line field values. The Property accessor
        /// gets and sets classes which have standard .NET properties.</remarks>
        private static FieldFetchCollection GetFieldFetches(StringCollection fields)
        {
            FieldFetchCollection list = new FieldFetchCollection();
            foreach (string str in fields)
            {
                FieldFetch fieldFetch = new FieldFetch();
                string field = str.Trim();
                // A field written as sum(Qty) is fetched as Qty and summed; any other field is a
                // grouping key.
                if (field.StartsWith("sum(", StringComparison.OrdinalIgnoreCase) &&
                    field.EndsWith(")", StringComparison.OrdinalIgnoreCase))
                {
                    // Removes the four leading characters and the closing bracket: "sum(Qty)" of
                    // length 8 becomes "Qty".
                    field = field.Substring(4, field.Length - 5);
                    fieldFetch.FieldTotals = FieldTotals.Sum;
                }
                fieldFetch.FieldName = field;
                fieldFetch.Accessor = GetAccessor(field);
                list.Add(fieldFetch);
            }
            return list;
        }

        /// <summary>
        /// Sorts the input ArrayList of lines by a sequence of keys
        /// </summary>
        /// <param name="sortBy">Array of strings that contain the fields to sort by</param>
        /// <param name="lines">The collection of table lines to be sorted</param>
        private static void SortLines(ArrayList lines, StringCollection sortBy, int fieldIndex, int from, int to)
        {
            // A range of one line, or running out of sort keys, ends the recursion.
            if (from == to || fieldIndex >= sortBy.Count)
                return;

            string field = sortBy[fieldIndex];

            var comparer = GetComparer(field);
            // The range is inclusive, so its length is to - from + 1; for from 2 and to 5 four
            // lines are sorted.
            lines.Sort(from, to - from + 1, comparer);

            // After sorting by the current key, each run of equal lines is sorted by the next key.
            // A range of a single line is not split further.
            if (to - from >= 1)
            {
                int start = from;
                for (int i = from; i < to; i++)
                {
                    // A boundary between two different values closes the run from start to i.
                    if (comparer.Compare(lines[i], lines[i + 1]) != 0)
                    {
                        SortLines(lines, sortBy, fieldIndex + 1, start, i);
                        start = i + 1;
                    }
                }
                // The last run up to the end of the range is never closed inside the loop, so it
                // is sorted here.
                SortLines(lines, sortBy, fieldIndex + 1, start, to);
            }
        }

        /// <summary>
        /// Filters the lines in the table according to the given set of FieldFetch objects
        /// </summary>
        /// <param name="selectedLines">Selected table lines, that contains all fields and objects that they were fetched from</param>
        /// <param name="fieldFetches">Fields that should present in the result of the function</param>
        private static ArrayList FilterLines(ArrayList selectedLines, FieldFetchCollection fieldFetches)
        {
            ArrayList result = new ArrayList();
            // Each line is copied first, so summing writes into the copies and the source lines
            // stay unchanged.
            foreach (IExpandable item in selectedLines)
            {
                object resultItem = CloneItem(item, fieldFetches) as Row;
                result.Add(resultItem);
            }

            // Only non-summed fields form the grouping key; lines with equal key values are
            // merged.
            System.Collections.ArrayList comparers = new System.Collections.ArrayList();
            foreach (FieldFetch fieldFetch in fieldFetches)
                if (fieldFetch.FieldTotals == FieldTotals.None)
                    comparers.Add(GetComparer(fieldFetch.FieldName));

            // Pairwise comparison costs quadratic time in the number of lines. The first line of
            // each group keeps the position and collects the sums.
            for (int i = 0; i < result.Count; i++)
                for (int j = i + 1; j < result.Count; j++)
                {
                    bool isequal = true;
                    foreach (IComparer comparer in comparers)
                        if (comparer.Compare(result[i], result[j]) != 0)
                        {
                            isequal = false;
                            break;
                        }
                    if (!isequal)
                        continue;

                    foreach (FieldFetch fieldFetch in fieldFetches)
                        if (fieldFetch.FieldTotals == FieldTotals.Sum)
                        {
                            object obj1 = fieldFetch.Accessor.GetField(result[i] as IExpandable);
                            object obj2 = fieldFetch.Accessor.GetField(result[j] as IExpandable);

                            object objResult = FieldFetch.Add(obj1, obj2);
                            fieldFetch.Accessor.SetField(result[i] as IExpandable, objResult);
                        }

                    // After a merge, j steps back so the line that moved into position j is still
                    // compared.
                    result.RemoveAt(j);
                    j--;
                }

            return result;
        }

        /// <summary>
        /// Clones item
        /// </summary>
        /// <param name="sourceItem">The source item</param>
        /// <param name="fieldFetches">Set of fields to fetch</param>
        private static IExpandable CloneItem(IExpandable sourceItem, FieldFetchCollection fieldFetches)
        {
            // The copy must be the same type as the source and needs a public parameterless
            // constructor.
            IExpandable resultItem = Activator.CreateInstance(sourceItem.GetType()) as IExpandable;
            foreach (FieldFetch fieldFetch in fieldFetches)
            {
                // A matching .NET property, found ignoring case, is copied directly; otherwise the
                // value goes through the expandable field interface.
                PropertyInfo propertyInfo = sourceItem.GetType().GetProperty(fieldFetch.FieldName,
                    BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Instance);

                if (propertyInfo != null)
                {
                    object v = propertyInfo.GetValue(sourceItem, null);
                    propertyInfo.SetValue(resultItem, v, null);
                }
                else
                    resultItem.SetField(fieldFetch.FieldName, sourceItem.GetField(fieldFetch.FieldName));
            }
            return resultItem;
        }

        /// <summary>
        /// Gets the table lines comparer by the name of the field.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <returns>The comparer for the field, optionally suffixed with asc or desc</returns>
        public static System.Collections.IComparer GetComparer(string fieldName)
        {
            bool acs = true;

            // A trailing " asc" or " desc" sets the direction; "Qty desc" sorts by Qty descending.
            // Without a suffix the order is ascending.
            string fname = fieldName.Trim();
            if (fname.EndsWith(" asc", StringComparison.OrdinalIgnoreCase))
                fieldName = fname.Substring(0, fname.Length - 4).Trim();
            else if (fname.EndsWith(" desc", StringComparison.OrdinalIgnoreCase))
            {
                fieldName = fname.Substring(0, fname.Length - 5).Trim();
                acs = false;
            }

            // Names matching a DocumentItem property compare by that property; all others compare
            // through GetField.
            PropertyInfo pi = typeof(DocumentItem).GetProperty(fieldName,
                BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Instance);
            if (pi != null)
                return new PropertyComparer(pi, acs);
            else
                return new FieldComparer(fieldName, acs);
        }

        /// <summary>
        /// Static generic implementation of comparing two cells 
        /// </summary>
        public static int Compare(object x, object y)
        {
            // Null sorts before a string. The right-hand value is converted to the left-hand type
            // first, so a number and its text form can compare as equal.
            if (x == null && y == null) return 0;
            else if (x == null && y is string) return -1;
            else if (y == null && x is string) return 1;
            else if (x is IComparable) return ((IComparable)x).CompareTo(Alnotor.DataCollection.Convertion.Convert(y, x.GetType()));
            else if (y is IComparable) return -((IComparable)y).CompareTo(Alnotor.DataCollection.Convertion.Convert(x, y.GetType()));
            else return 0;
        }

        /// <summary>
        /// Creates a new IFieldAccessor object for the specified field name
        /// </summary>
        /// <param name="fieldName">A name of the field</param>
        public static IFieldAccessor GetAccessor(string fieldName)
        {
            // Chosen the same way as in GetComparer, so fetching and comparing read a field from
            // the same place.
            PropertyInfo pi = typeof(DocumentItem).GetProperty(fieldName,
                BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Instance);
            if (pi != null)
                return new PropertyAccessor(pi);
            else
                return new FieldAccessor(fieldName);
        }
    }
}
