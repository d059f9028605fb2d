/*
 * Describes a query over document lines — source, filter, sort keys and field list — and runs the
 * filter and sort over an in-memory list. A filter can be given as field/value pairs, which
 * ConvertToWhereExpression rewrites once into a boolean expression over "item", or directly as
 * WhereExpression. SelectLines evaluates that expression through an ActionSession for each line,
 * binding the line to the session variable "Item", and keeps the lines that yield true. It then
 * orders them by the SortBy keys. Each sort key gets a comparer that reads a public property when
 * the line type has one and an expandable field otherwise, with an optional " asc" or " desc"
 * suffix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Alnotor.DataCollection;
using MultiLang;

namespace Alnotor.Warehouse
{
    [TypeConverter(typeof(DocumentQueryConverter))]
    [ComVisible(true),
        ProgId("Alnotor.Warehouse.DocumentQuery"),
        Guid("15E64D87-2007-4A92-9415-FA503C535945"),
        ClassInterface(ClassInterfaceType.AutoDual)]
    public class DocumentQuery : BusinessObject
    {
        private DocumentLines documentLines;
        private string from;
        /// <summary>
        /// Field/value filter pairs. ConvertToWhereExpression turns them into whereExpression and
        /// then empties this collection.
        /// </summary>
        private FieldValueCollection where = new FieldValueCollection();
        private string whereExpression = "";
        private IQueryElement whereRootElement = null;
        private List<DocumentQueryInternalParameter> _params = new List<DocumentQueryInternalParameter>();
        private bool copySelection = false;
        private string tableAlias;
        private bool useTableAliasForItem = false;


        /// <summary>
        /// Sort keys in priority order, each optionally ending in " asc" or " desc", for example
        /// "Date desc".
        /// </summary>
        private StringCollection sortBy = new StringCollection();
        private StringCollection groupBy = new StringCollection();
        private StringCollection fields = new StringCollection();

        public enum FieldTotals
        {
            None,
            Sum
        }

        public class FieldFetch
        {
            private string fieldName = "";
            private FieldTotals fieldTotals = FieldTotals.None;

            public FieldFetch()
            {
            }

            public string FieldName
            {
                get { return fieldName; }
                set { fieldName = value; }
            }

            public FieldTotals FieldTotals
            {
                get { return fieldTotals; }
                set { fieldTotals = value; }
            }

            /// <summary>
            /// Adds two values with numeric promotion. Nulls count as 0, and double wins over
            /// float, float over long, long over int: Add(2, 1.5) gives 3.5, and Add(null, 4L)
            /// gives 4L. With an int operand the other value is converted to int, so Add(2, "5")
            /// gives 7, while a string that does not parse falls back to concatenation: Add(3, "x")
            /// gives "3x". With no such numeric operand the string forms are concatenated: Add("a",
            /// "b") gives "ab".
            /// </summary>
            public static object Add(object v1, object v2)
            {
                if (v1 == null)
                    v1 = 0;
                if (v2 == null)
                    v2 = 0;

                if (v1 is double || v2 is double)
                    return Alnotor.DataCollection.Convertion.ToDouble(v1) + Alnotor.DataCollection.Convertion.ToDouble(v2);
                else if (v1 is float || v2 is float)
                    return Convert.ToSingle(v1) + Convert.ToSingle(v2);
                else if (v1 is long || v2 is long)
                    return Convert.ToInt64(v1) + Convert.ToInt64(v2);
                else if (v1 is int || v2 is int)
                {
                    try
                    {
                        return Convert.ToInt32(v1) + Convert.ToInt32(v2);
                    }
                    catch (FormatException)
                    {
                        return v1.ToString() + v2.ToString();
                    }
                }
                else
                    return v1.ToString() + v2.ToString();
            }
        }

        private class FieldFetchCollection : System.Collections.CollectionBase
        {
            public void Add(FieldFetch item)
            {
                List.Add(item);
            }

            public FieldFetch this[int index]
            {
                get { return List[index] as FieldFetch; }
                set { List[index] = value; }
            }
        }

        public DocumentQuery()
        {
        }

        /// <summary>
        /// Keeps the given collection as Where by reference, so ConvertToWhereExpression later
        /// clears the caller's collection.
        /// </summary>
        public DocumentQuery(DocumentLines documentLines, FieldValueCollection where)
        {
            this.documentLines = documentLines;
            this.where = where;
        }

        /// <summary>
        /// Exposed as text. The setter parses the enum name ignoring case, so "current" selects
        /// Current, and an unknown name throws from Enum.Parse.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.DocumentLinesEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string DocumentLines
        {
            get { return this.documentLines.ToString(); }
            set { this.documentLines = (DocumentLines) Enum.Parse(typeof (DocumentLines), value, true); }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string From
        {
            get { return this.from; }
            set { this.from = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CopySelection
        {
            get { return this.copySelection; }
            set { this.copySelection = value; }
        }

        [Editor("Alnotor.Warehouse.Design.FieldValueCollectionEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
         System.ComponentModel.Browsable(false),
         ComVisible(false)]
        public FieldValueCollection Where
        {
            get { return this.where; }
        }

        [Editor("Alnotor.Warehouse.Design.StringConditionEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string WhereExpression
        {
            get { return this.whereExpression; }
            set { this.whereExpression = value; }
        }

        [Browsable(false)]
        public IQueryElement WhereRootElement
        {
            get { return this.whereRootElement; }
            set { this.whereRootElement = value; }
        }

        [ComVisible(false)]
        public bool ConvertToWhereExpression()
        {
            // An existing WhereExpression wins and leaves the pairs untouched, and with no pairs
            // there is nothing to convert. The return value tells whether a conversion happened.
            if (!string.IsNullOrEmpty(this.whereExpression))
                return false;
            if (this.where == null || this.where.Count == 0)
                return false;

            // сформировать на основе where выражение whereExpression 
            string resWhere = "";
            foreach (FieldValue fieldVal in this.where)
            {
                // Field names are lower-cased, stripped of braces and prefixed with "item." unless
                // already present, so "{Article}" and "Item.Article" both become "item.article".
                string field = fieldVal.FieldName.ToLowerInvariant().Replace("{", string.Empty).Replace("}", string.Empty);
                
                if (!field.StartsWith("item."))
                {
                    field = "item." + field;
                }
                
                string write_op = "";
                if (fieldVal.Value != null)
                    write_op = fieldVal.Value.ToString().Replace("{", "").Replace("}", "");
                // A value whose first character is =, >, < or ! is taken as an operator plus
                // operand and appended as is, so ">5" on Qty gives "item.qty>5". Any other value
                // gets an equality test added.
                if (write_op.IndexOfAny(new char[] {'=', '>','<','!'}, 0) != 0) // начиная с первого символа не содержит операторов сравнения
                {
                    decimal r;
                    // Equality without quotes is used when the raw value contained a brace, is
                    // true or false ignoring case, or parses as a decimal: "{Document.Store}"
                    // gives "==Document.Store" and "12.5" gives "==12.5". Everything else,
                    // including a null value, becomes a string literal, and null gives =="".
                    if (!((fieldVal.Value == null || fieldVal.Value.ToString().IndexOf('{') < 0) && (string.Compare(write_op, "true", true) != 0 && string.Compare(write_op, "false", true) != 0)) || // Ключ фильтра является выражением или логическим значением
                        Decimal.TryParse(write_op, out r)) // Ключ фильтра является десятичным числом
                        write_op = "==" + write_op;
                    else
                    {
                        // если ключ фильтра является строкой, то его необходимо взять в кавычки, иначе ошибка парсинга
                        write_op = write_op.Replace("\\","\\\\");
                        // Backslashes are escaped before quotes so the quote escapes added here
                        // are not doubled. A"1 becomes =="A\"1".
                        write_op = write_op.Replace("\"","\\\"");
                        write_op = "==\"" + write_op + "\"";
                    }
                }
                // Conditions are joined with " && ". Pairs Article=A1 and Qty=5 give
                // item.article=="A1" && item.qty==5.
                if (!string.IsNullOrEmpty(resWhere))
                    resWhere += " && ";
                resWhere += field + write_op;
            }
            // The pairs are cleared once converted, so a later copyWhereToSession finds nothing to
            // copy and a second conversion is skipped.
            this.whereExpression = resWhere;
            // Очистить объект where
            this.@where.Clear();
            return true;
        }

        [Browsable(false)]
        public List<DocumentQueryInternalParameter> QueryParameters
        {
            get { return this._params; }
            set { this._params = value; }
        }

        [Browsable(false), ComVisible(false)]
        public bool WhereCompiled { get; set; }

        [Browsable(false)]
        public string TableAlias
        {
            get
            {
                // With no explicit alias and UseTableAliasForItem set, a From without a dot serves
                // as the alias, for example "Orders". A dotted From such as
                // "Document.CurrentItems" gives no fallback.
                if (String.IsNullOrEmpty(this.tableAlias) && useTableAliasForItem && From != null && !From.Contains("."))
                    return From;
                return this.tableAlias;
            }
            set { this.tableAlias = value; }
        }

        [Browsable(false)]
        public bool UseTableAliasForItem
        {
            get { return this.useTableAliasForItem; }
            set { this.useTableAliasForItem = value; }
        }

        /// <summary>
        /// Gives the name the where expression uses for the line: "Item" unless
        /// UseTableAliasForItem is set, and then the trimmed alias or an empty string.
        /// </summary>
        [ComVisible(false)]
        public string GetTableNameForWhereExpression()
        {
            return useTableAliasForItem ? (this.TableAlias == null ? "" : this.TableAlias.Trim()) : "Item";
        }

        [Editor("Alnotor.Warehouse.Design.SortByGroupByFieldsEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public StringCollection SortBy
        {
            get { return this.sortBy; }
        }

        [Editor("Alnotor.Warehouse.Design.SortByGroupByFieldsEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public StringCollection GroupBy
        {
            get { return this.groupBy; }
        }

        [Editor("Alnotor.Warehouse.Design.ListEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
         System.ComponentModel.Browsable(false)]
        public StringCollection Fields
        {
            get { return this.fields; }
        }

        /// <summary>
        /// Builds readable query text. With no fields, an empty From, Current lines, where
        /// "item.qty&gt;0" and SortBy "Name", it gives "select (*) from Document.CurrentItems where
        /// item.qty&gt;0 sort by Name". An explicit From such as "{Buffer}" replaces the lines name
        /// and loses its outer braces.
        /// </summary>
        public override string ToString()
        {
            string fieldsNames = "*";
            if (this.fields.Count > 0)
                fieldsNames = string.Join(", ", this.fields.ToArray());
            string whereExp = "";
            if (!string.IsNullOrEmpty(this.whereExpression))
                whereExp = " where " + this.whereExpression;
            string groupBy = "";
            if (this.groupBy.Count > 0)
                groupBy = " group by " + string.Join(", ", this.groupBy.ToArray());
            string sortBy = "";
            if (this.sortBy.Count > 0)
                sortBy = " sort by " + string.Join(", ", this.sortBy.ToArray());
            string from = "";
            if (this.from == "" || this.from == null)
                from = DocumentLinesToStr(this.documentLines);
            else
                from = this.from;

            from = from.Trim().TrimStart(new char[] { '{' }).TrimEnd(new char[] { '}' });

            return string.Format("select ({0}) from {1}{2}{3}{4}", fieldsNames, from, whereExp, groupBy, sortBy);
        }

        public string DocumentLinesToStr(DocumentLines vl)
        {
            switch (vl)
            {
                case Alnotor.Warehouse.DocumentLines.Declared:
                    return "Document.DeclaredItems";
                case Alnotor.Warehouse.DocumentLines.Current:
                    return "Document.CurrentItems";
                case Alnotor.Warehouse.DocumentLines.CurrentAndDeclared:
                    return "Document.CurrentAndDeclaredItems (не поддерживается)";
                case Alnotor.Warehouse.DocumentLines.Buffer:
                    return "Buffer";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Publishes each remaining filter pair as a session variable keyed by its field name.
        /// Through the session indexer, a braced name is assigned as a template path.
        /// </summary>
        private void copyWhereToSession(ActionSession session)
        {
            foreach (FieldValue fieldVal in Where)
            {
                session[fieldVal.FieldName] = fieldVal.Value;
            }
        }

        /// <summary>
        /// Returns the filtered and sorted lines. It returns null when allLines is null or when
        /// anything fails, including a line whose expression yields null; failures are logged, not
        /// thrown.
        /// </summary>
        public IList SelectLines(IList allLines, ActionSession session)
        {
            try
            {

                if (allLines == null)
                    return null;

                ArrayList res = new ArrayList(allLines.Count);

                // The conversion changes the query itself: after the first call the pairs are gone
                // and WhereExpression holds their expression.
                ConvertToWhereExpression();
                string evalExpr = WhereExpression;
                if (!string.IsNullOrEmpty(evalExpr))
                {
                    copyWhereToSession(session);

                    foreach (object line in allLines)
                    {
                        // Each line is exposed to the expression as the session variable "Item",
                        // and the last line stays bound there after the loop.
                        session["Item"] = line;
                        
                        object evalRes = session.EvaluateExpression(evalExpr);
                        
                        if (evalRes == null)
                            throw new Exception(string.Format("The {0} expression returns null. True or false is expected.".TR(), evalExpr));
                        
                        // A non-boolean result drops the line silently, whereas null aborts the
                        // whole selection.
                        if (evalRes is bool)
                            if ((bool) evalRes)
                                res.Add(line);
                    }
                }
                else
                {
                    // Without a filter, the input list itself is returned when nothing would
                    // change it. Otherwise a copy is made, although grouping and field lists are
                    // not applied in this method.
                    if (groupBy.Count == 0 && sortBy.Count == 0 && fields.Count == 0 && !copySelection)
                        return allLines;
                    else
                        foreach (object line in allLines)
                            res.Add(line);
                }
                if (sortBy.Count > 0 && res.Count > 0)
                {
                    SortLines(res, sortBy, 0, 0, res.Count - 1);
                }
                return res;
            }
            catch (Exception e)
            {
                Log.Write("SelectLines", e);
                return null;
            }
        }

        [Obfuscation(Exclude = true)]
        private class PropertyComparer : IComparer
        {
            int acs;
            PropertyInfo property;

            public PropertyComparer(PropertyInfo property, bool ascending)
            {
                this.property = property;
                this.acs = ascending ? 1 : -1;
            }

            public int Compare(object x, object y)
            {
                object p1 = property.GetValue(x, null);
                object p2 = property.GetValue(y, null);
                return DocumentQuery.Compare(p1, p2) * this.acs;
            }
        }

        [Obfuscation(Exclude = true)]
        private class FielldsComparer : IComparer
        {
            List<IComparer> comparers = new List<IComparer>();

            public FielldsComparer(IList lines, StringCollection fieldNames)
            {
                // All keys are resolved once against the type of the first line, so the list must
                // not be empty and its lines are expected to share that type.
                Type firstDataType = lines[0].GetType();
                foreach (string fieldName in fieldNames)
                {
                    IComparer comparer = GetComparer(firstDataType, fieldName);
                    comparers.Add(comparer);
                }
            }

            public int Compare(object x, object y)
            {
                // Keys are compared in order and the first non-zero result decides, so later keys
                // only break ties.
                foreach (IComparer comparer in comparers)
                {
                    int res = comparer.Compare(x, y);
                    if (res != 0)
                        return res;
                }
                return 0;
            }
        }

        [Obfuscation(Exclude = true)]
        private class FieldComparer : IComparer
        {
            int acs;
            string fieldName;

            public FieldComparer(string fieldName, bool ascending)
            {
                this.fieldName = fieldName;
                this.acs = ascending ? 1 : -1;
            }

            public int Compare(object x, object y)
            {
                // Lines must implement IExpandable, and the field is read by name through
                // GetField.
                object p1 = ((IExpandable)x).GetField(fieldName);
                object p2 = ((IExpandable)y).GetField(fieldName);
                return DocumentQuery.Compare(p1, p2) * this.acs;
            }
        }

        public static IComparer GetComparer(Type dataType, string fieldName)
        {
            bool ascending = true;
            // A trailing " asc" or " desc", in any case, is stripped and sets the direction.
            // "Price desc" sorts by Price descending; without a suffix the order is ascending.
            if (fieldName.ToLowerInvariant().EndsWith(" asc"))
                fieldName = fieldName.Substring(0, fieldName.Length - 4).Trim();
            else if (fieldName.ToLowerInvariant().EndsWith(" desc"))
            {
                fieldName = fieldName.Substring(0, fieldName.Length - 5).Trim();
                ascending = false;
            }

            if (dataType == null)
                dataType = typeof(DocumentItem);

            // A public property of that name, matched ignoring case, is read by reflection;
            // otherwise the key is treated as an expandable field. A null type falls back to
            // DocumentItem.
            PropertyInfo property = dataType.GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (property != null)
                return new PropertyComparer(property, ascending);
            else
                return new FieldComparer(fieldName, ascending);
        }


        /// <summary>
        /// Nulls order before any value. Otherwise the first comparable operand decides after the
        /// other is converted to its runtime type, so comparing 5 with "7" converts "7" to int. If
        /// neither is comparable, equal objects give 0 and unequal ones give 1.
        /// </summary>
        public static int Compare(object x, object y)
        {
            if (x == null && y == null)
                return 0;
            if (x == null && y != null)
                return -1;
            if (y == null && x != null)
                return 1;
            IComparable xc1 = x as IComparable;
            if (xc1 != null)
                return xc1.CompareTo(Convertion.Convert(y, xc1.GetType()));
            IComparable yc1 = y as IComparable;
            if (yc1 != null)
                return yc1.CompareTo(Convertion.Convert(x, yc1.GetType()));
            if (x.Equals(y))
                return 0;
            return 1;
        }

        /// <summary>
        /// Рекурсивно выполняется сортировка и подсортировки
        /// </summary>
        private void SortLines(ArrayList lines, StringCollection sortBy, int fieldIndex, int from, int to)
        {
            if (lines == null || lines.Count == 0)
                return;
            if (from == to || fieldIndex >= sortBy.Count)
                return;

            string fieldName = sortBy[fieldIndex];
            // The comparer is built from the first line's type and sorts only the range from..to.
            IComparer comparer = GetComparer(lines[0].GetType(), fieldName);

            // Сортируем список
            lines.Sort(from, to - from + 1, comparer);

            // Выполняем подсортировку
            if (to - from > 0)
            {
                // After sorting, each run of neighbours equal on this key is sorted by the next
                // key. With keys Group, Name and groups A, A, B, the run 0..1 is sorted by Name
                // when the A/B boundary is met at i = 1, and the final run 2..2 returns at once.
                int subSortFrom = from;
                for (int i = from; i < to; i++)
                {
                    if (comparer.Compare(lines[i], lines[i + 1]) != 0)
                    {
                        // Значения не равны, выполняем подсортировку и обновляем индексы подсортировки
                        SortLines(lines, sortBy, fieldIndex + 1, subSortFrom, i);
                        subSortFrom = i + 1;
                    }
                }
                SortLines(lines, sortBy, fieldIndex + 1, subSortFrom, to);
            }
        }

        public void SortLines(ArrayList lines)
        {
            if (this.sortBy.Count == 0 || lines == null || lines.Count == 0)
                return;
            SortLines(lines, this.sortBy, 0, 0, lines.Count - 1);
        }

        /// <summary>
        /// In-place quicksort with the middle element as the pivot value. The two indexes move
        /// inward past elements already on the correct side and swap out-of-place pairs, then the
        /// partitions first..right and left..last are sorted recursively.
        /// </summary>
        private void Quicksort(IList elements, IComparer comparer, int first, int last)
        {
            if (first < last)
            {
                int left = first, right = last;
                Object middle = elements[(left + right) / 2];
                do
                {
                    while (comparer.Compare(elements[left], middle) < 0) left++;
                    while (comparer.Compare(elements[right], middle) > 0) right--;
                    if (left <= right)
                    {
                        object tmp = elements[left];
                        elements[left] = elements[right];
                        elements[right] = tmp;
                        left++;
                        right--;
                    }
                } while (left <= right);
                Quicksort(elements, comparer, first, right);
                Quicksort(elements, comparer, left, last);
            }
        }

        /// <summary>
        /// Sorts any IList in place by comparing all keys at once through FielldsComparer and
        /// Quicksort. An argument typed as ArrayList binds to the ArrayList overload above instead.
        /// </summary>
        public void SortLines(IList lines)
        {
            if (this.sortBy.Count == 0 || lines == null || lines.Count == 0)
                return;
            Quicksort(lines, new FielldsComparer(lines, this.sortBy), 0, lines.Count - 1);
        }

    }

    [System.Runtime.InteropServices.ComVisible(false)]
    class DocumentQueryConverter : ExpandableObjectConverter
    {
        public DocumentQueryConverter() { }

        /// <summary>
        /// Refusing conversion to String keeps the query from being shown or edited as a single
        /// text value, while ExpandableObjectConverter still exposes its properties.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return false;
            else
                return base.CanConvertTo(context, destinationType);
        }
    }

}
