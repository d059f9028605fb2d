/*
 * Keeps named values for a running action as a list of session pairs matched by key without regard
 * to case, and lets the expression and code evaluators read and write them through the ILocalScope
 * members. The indexer is the write path: it inserts new keys at the front, stamps the update time
 * and raises ValueChanged. GetVariableValue and SetVariableValue send evaluator variable access to
 * those same entries. Names with no entry fall back to a few built-in values. Property reads and
 * writes on other objects go through IExpandable, document columns or reflection.
 */
using System;
using System.Collections;
using System.Linq;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Design
{
	internal class ActionSession : SessionPairCollection, ILocalScope {

		#region Fields
    /// <summary>
    /// Bound document, returned for the built-in variable "document" and used by SetPropertyValue
    /// to look up column types; it is null when the session is built with the parameterless
    /// constructor.
    /// </summary>
    public Document Document;
        ArrayList errorList;
		#endregion

		#region Properties
    public ArrayList ErrorList
    {
      get { return this.errorList; }
      set { this.errorList = value; }
    }

		IDebuggerAssignAction ILocalScope.DebuggerAssignAction
		{
			get { return null; }
		}
		#endregion

		#region Constructors and Destructors
		public ActionSession():
      this(null)
		{
		}

		public ActionSession(Document document)
		{
			this.Document = document;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Keys match case-insensitively, so "Buffer" and "buffer" address one entry; reading a
		/// missing key gives null, the same as reading a key stored with a null value.
		/// </summary>
		public object this[string name]
		{
			get
			{
                // Lookup and update run under a lock on the session object, so two indexer calls
                // on the same session do not interleave.
                lock (this)
                {
                    var f = this.Find(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase));
                    if (f == null)
                        return null;
                    return f.Object;
                }
			}

			set
			{
                lock (this)
                {
                    var f = this.Find(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase));
                    if (f == null)
                    {
                        f = new SessionPair(this, null, name, value, true);
                        // New keys inserted here go to index 0, while an existing key keeps its
                        // position when its value changes.
                        Insert(0, f);
                    }
                    else
                    {
                        // This is reference comparison on object, so a boxed value type that is
                        // equal in value still counts as a change; assigning the same reference
                        // returns without stamping the time or raising ValueChanged.
                        if (f.Object == value)
                            return;
                        f.Object = value;
                    }
                    f.SetUpdateDateTime(DateTime.Now);
                    // Перемещать в начало нет смысла, на пример, в сессии может хранится адрес установленный в CellHandling.
                } // lock
				// The event is raised after the lock is released, so handlers run without holding
				// it.
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		public bool Contains(string name)
		{
            return this.Find(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase)) != null;
		}

		/// <summary>
		/// Событие вызывается когда что-то изменилось в сессии
		/// </summary>
		public event EventHandler ValueChanged;

        public void ClearSession()
        {
            this.Clear();
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes a fixed set of per-operation keys and leaves all other keys in place; each key
        /// actually found raises its own ValueChanged, and missing keys are skipped silently.
        /// </summary>
        public void ClearSessionPartly()
        {
            Remove(SessionKeys.Buffer);
            Remove(SessionKeys.FirstStorage);
            Remove(SessionKeys.SecondStorage);
            Remove(SessionKeys.ScannedBarcode);
            Remove(SessionKeys.SelectedLine);
            Remove(SessionKeys.SelectedLines);
            Remove(SessionKeys.SelectedPallet);
            Remove(SessionKeys.SelectedProduct);
            Remove(SessionKeys.SSCCPallet);
            Remove(SessionKeys.WorkflowFinishedOnError);
            Remove(SessionKeys.GroupFinished);
            Remove("GlobalFinished");
            Remove("Immediatelyaborted");
            Remove("Immediatelyfinished");
            Remove("LocalFinished");
        }

        public void Remove(string name)
        {
            var f = this.Find(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase));
            if (f == null)
                return;
            this.Remove(f);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Orders pairs newest-first by update time: if x was updated earlier than y it returns 1,
        /// placing x after y, and equal times return 0.
        /// </summary>
        private int _sortSessionPairs(SessionPair x, SessionPair y)
        {
            DateTime xdt = x.GetUpdateDateTime();
            DateTime ydt = y.GetUpdateDateTime();
            if (xdt < ydt)
                return 1;
            else if (xdt > ydt)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Returns null when code is null, when both compilers throw, or when the evaluated result
        /// is itself null, so callers cannot tell these cases apart.
        /// </summary>
        public object EvaluateCode(string code)
        {
            if (code == null)
                return null;
            // Сначала пытаемся выполнить выражение (как правило пути), во многих случаях сделать это быстрее чем при 
            // помощи Code
            try
            {
                // Trim removes surrounding whitespace, then every leading '{' and trailing '}' is
                // removed, so " {Document.Number} " becomes "Document.Number"; the fallback below
                // compiles the untrimmed text.
                string tcode = code.Trim().TrimStart('{').TrimEnd('}');
                var exp = Parsing.CompiledExpression.Compile(tcode);
                return exp.Evaluate(this);
            }
            catch
            {
                // Если это не выражение (не путь или имя переменной, но может быть кодом), 
                // то обрабатываем его при помощи компилятора кода
            }
            try
            {
                var exp = Parsing.CompiledCode.Compile(code);
                return exp.Evaluate(this);
            }
            catch 
            {
            }
            // Нормального комментария типа ошибки нет, поэтому игнорируем его
            return null;
        }

		#region ILocalScope Members

		/// <summary>
		/// Session entries take priority over the built-in names, so an entry keyed "true" or
		/// "document" shadows the built-in value; unknown names return null, as "null" does.
		/// </summary>
		public object GetVariableValue(string name)
		{
            var sp = this.Find(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase));
            if(sp != null)
            {
                return sp.Object;
            }
			switch(name.ToLowerInvariant())
			{
                case "document":
						return this.Document;
                case "unknownproduct":
						return ServerProductsList.UnknownProduct;
                case "currentdate":
                    return DateTime.Now;
                case "warehouses":
                    return Environment.Instance.Warehouses;
                case "empty":
					return string.Empty;
				case "null":
					return null;
				case "true":
					return true;
				case "false":
					return false;
				default:
					return null;
			}
		}

		/// <summary>
		/// Goes through the indexer, so assignments from evaluated code are stamped and raise
		/// ValueChanged like direct writes.
		/// </summary>
		public void SetVariableValue(string name, object value) {
			this[name] = value;
		}

        /// <summary>
        /// Braces are stripped from the name before lookup, and a null object yields null. If the
        /// read throws and the object's type carries IgnoreMissingMemberExceptionsAttribute
        /// (inherited included), null is returned; otherwise the exception is rethrown.
        /// </summary>
        public object GetPropertyValue(object obj, string propertyName)
        {
            try
            {
                if (obj == null)
                    return null;
                propertyName = propertyName.Replace("{", "").Replace("}", "");
                if (obj is IExpandable)
                {
                    return (obj as IExpandable).GetField(propertyName);
                }
                else
                {
                    return Alnotor.Reflection.GetPropertyValue(obj, propertyName);
                }
            }
            catch
            {
                Object[] atts = obj.GetType().GetCustomAttributes(typeof(IgnoreMissingMemberExceptionsAttribute), true);
                if (atts != null && atts.Length > 0)
                    return null;

                throw;
            }
        }

		/// <summary>
		/// Writes go through IExpandable.SetField, through document columns for a
		/// DocumentItemCollection, or otherwise through a reflected property with a public setter;
		/// a property that is missing or lacks a public setter is skipped without error.
		/// </summary>
		public void SetPropertyValue(object obj, string propertyName, object value) {
            if (propertyName.IndexOfAny(new char[] { '{', '}' }) != -1)
            {
                    propertyName = propertyName.Replace("{", "").Replace("}", "");
            }

            if (obj is IExpandable)
            {
                (obj as IExpandable).SetField(propertyName, value);
            }
            else if (obj is DocumentItemCollection)
            {
                var dc = obj as DocumentItemCollection;

                // When the bound document's type has a column with this name, the value is first
                // converted to that column's field type. For other names the value is written
                // unconverted, and only if DocumentItem has a public property of that name
                // (case-insensitive); otherwise MissingFieldException is thrown.
                if (this.Document != null && Document.DocumentType != null && Document.DocumentType.Columns.Contains(propertyName))
                {
                    Type fieldType = FieldInfo.GetTypeFromTypeCode(Document.DocumentType.Columns[propertyName].FieldType);
                    (obj as DocumentItemCollection).SetFieldValue(propertyName, DataCollection.Convertion.Convert(value, fieldType));
                }
                else
                {
                    if (typeof(DocumentItem).GetProperty(propertyName, 
                        System.Reflection.BindingFlags.IgnoreCase | 
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.Static |
                        System.Reflection.BindingFlags.Public) == null)
                    {
                        throw new System.MissingFieldException(string.Format(MultiLang.TR.Translate( "BN52dw-2536","When writing the value along the path '{0}', the field '{1}' was not found."), string.Empty, obj.GetType().FullName + "." + propertyName));
                    }
                    (obj as DocumentItemCollection).SetFieldValue(propertyName, value);
                }
            }
            else
            {
                var prop = obj.GetType().GetProperty(propertyName,
                        System.Reflection.BindingFlags.IgnoreCase |
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.Static |
                        System.Reflection.BindingFlags.Public |
                        System.Reflection.BindingFlags.NonPublic);
                if (prop != null && prop.CanWrite && (prop.GetSetMethod(false) != null))
                {
                    prop.SetValue(obj, DataCollection.Convertion.Convert(value, prop.PropertyType), null);
                }
            }
		}

		/// <summary>
		/// Every function call resolves to null.
		/// </summary>
		public object InvokeFunction(string name, object[] args) {
			return null; // Не делаем...
		}

		#endregion
        /// <summary>
        /// Метод возвращает сессию, отсортированную по ключу
        /// </summary>
        /// <param name="actionSession">Входная сессия</param>
        /// <returns>Отсортированная сессия</returns>
        public static ActionSession GetSortedActionSession(ActionSession actionSession)
        {
            // The copy shares the source's Document. Pairs are ordered by Key with the default
            // string comparer and added through Add rather than the indexer, so this method stamps
            // no update times and raises no ValueChanged on the new session.
            ActionSession sortedSession = new ActionSession(actionSession.Document);
            foreach (SessionPair sp in actionSession.Cast<SessionPair>().OrderBy(a => a.Key))
            {
                sortedSession.Add(sp);
            }
            return sortedSession;
        }
		#endregion
    }
}
