/*
 * Holds the per-session variable store that scripts read and write, and resolves names,
 * properties, function calls and brace templates against it. ActionSession implements ILocalScope,
 * so compiled code and expressions call back into GetVariableValue, GetPropertyValue,
 * SetPropertyValue and InvokeFunction while they run. Some property writes to a document, its
 * items or rows of in-document tables are recorded as AssignChange entries, which EvaluateCode
 * collects and returns. ActionSessionTemp puts case-insensitive temporary variables over a parent
 * scope and forwards everything else to that parent. SessionHelper decides whether a string is
 * plain text, a single {expression} or code, and evaluates it against any scope.
 */
#pragma warning disable 618
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
using Alnotor.Warehouse.Debugging;
using MathParser;
using static Alnotor.Log;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Session values live in one synchronized Hashtable. The document and document type given to
    /// the constructor are fallbacks, used only while no "Document" value is stored in that table.
    /// </summary>
    public class ActionSession
        : ILocalScope
    {
        public ActionSession(Document document, DocumentType docType)
        {
            this.document = document;
            this.documentType = docType;
        }

        /// <summary>
        /// With no document given, Document comes only from a stored "Document" session value, and
        /// DocumentType stays null until such a value is stored.
        /// </summary>
        public ActionSession()
        { }

        /// <summary>
        /// Runs once per process, before any ActionSession member is used. It sets up the
        /// identifier regex used by CalcValue and installs a QueryBuilder as
        /// CompiledExpression.DefaultQueryBuilder for expressions compiled afterwards.
        /// </summary>
        static ActionSession()
        {
            // Matches dotted names such as "Document.Number". It also matches digit runs such as
            // "2" or "1.5", which CalcValue skips.
            regex = new Regex(@"(\w+\.)*\w+", RegexOptions.Singleline);
            CompiledExpression.DefaultQueryBuilder = new QueryBuilder();
        }


        #region ILocalScope Members

        /// <summary>
        /// AssignAction sets this to a fresh list before evaluation and back to null afterwards, so
        /// it is null outside that window.
        /// </summary>
        private ArrayList errorList;
        public ArrayList ErrorList
        {
            get { return errorList; }
            set { errorList = value; }
        }

        private IDebuggerAssignAction debuggerAssignAction;
        public IDebuggerAssignAction DebuggerAssignAction
        {
            get { return debuggerAssignAction; }
            set { debuggerAssignAction = value; }
        }
        /// <summary>
        /// The interface exposes only a getter; the public property's setter is for callers that
        /// hold an ActionSession.
        /// </summary>
        IDebuggerAssignAction ILocalScope.DebuggerAssignAction
        {
            get { return debuggerAssignAction; }
        }


        /// <summary>
        /// Braces are removed from anywhere in the name, so "{Qty}" and "Q{ty}" both read "Qty".
        /// IExpandable objects answer from their own fields; all other objects go through
        /// reflection.
        /// </summary>
        public virtual object GetPropertyValue(object obj, string propertyName)
        {
            if (propertyName.IndexOfAny(new[] { '{', '}' }) != -1)
                propertyName = propertyName.Replace("{", "").Replace("}", "");

            if (obj is IExpandable)
            {
                return (obj as IExpandable).GetField(propertyName);
            }

            return Reflection.GetPropertyValue(obj, propertyName);
        }

        /// <summary>
        /// Resolution order: reserved names (matched case-insensitively), then ItemUid names, then
        /// configured table names, then the session store. A name found nowhere yields null,
        /// because the Hashtable indexer returns null for a missing key.
        /// </summary>
        public virtual object GetVariableValue(string name)
        {
            if (name.IndexOfAny(new[] { '{', '}' }) != -1)
                name = name.Replace("{", "").Replace("}", "");

            switch (name.ToLowerInvariant())
            {
                // reserved variables:
                case "item":
                    // Reads the session value stored under "item"; the store's keys ignore case.
                    return sessionObjects[name];
                case "document":
                    return Document;
                case "unknownproduct":          // Неизвестный товар
                    return ProductsManager.UnknownProduct;
                case "currentdate":             // Текущая дата
                    // Read from the clock on every call, which is why SetVariableValue refuses to
                    // assign it.
                    return DateTime.Now;
                case "warehouses":              // Список складов
                    return Environment.Instance.Warehouses;
                case "globalvars":              // Глобальные переменные
                    return GlobalVars.GetOne();
                case "go":
                    return GO.GetGO();
                case "math":
                case "mathoperations":          // Математические операции
                    return MathOps.GetMath();
                case "stringoperations":        // Операции со строками
                    return StringOperations.Get();
                case "app":                     // Код приложения (вытаскиваем данные, показывая формы и т.п.)
                    // Builds a new wrapper around the current runtime context on each read.
                    return new Alnotor.ZalvaVik.Execution.Wrappers.AppCodeView(BaseRuntimeContext.Current);
                case "servercontext":           // Серверный контекст
                    return BaseRuntimeContext.Current;
                case "empty":                   // Пустота
                    return String.Empty;
                case "null":                    // Ничего
                    return null;
                case "true":                    // Истина
                    return true;
                case "false":                   // Ложь
                    return false;
                case "products":                // Товары
                    return ProductsAccessObject.GetObject();
                case "authorization":           // Авторизация
                    return AuthorizationAccessObject.GetObject();
            }

            // if this is indirect text item
            if (name.StartsWith("ItemUid", StringComparison.OrdinalIgnoreCase))
            {
                // Only the first lookup of a given ItemUid name searches the document. Later calls
                // skip this block and, unless a table has the same name, return the cached entry
                // from the last line.
                if (!sessionObjects.ContainsKey(name))
                {
                    // Substring(7) drops the seven-character "ItemUid" prefix and underscores
                    // become hyphens: "ItemUid1a_2b" looks up uid "1a-2b". A null result is cached
                    // as well, so that uid is not searched again.
                    string uid = name.Substring(7).Replace('_', '-');
                    DocumentItem item = Document.FindItemByUid(uid);

                    // add it to session db to speed things up
                    sessionObjects[name] = item;
                    return item;
                }
            }

            // A table name found here always yields a fresh HybridTable wrapper; a session value
            // with the same name is then never returned. A process with no configuration (the print
            // server's label sessions) has no tables.
            Environment environment = Environment.Instance;
            DocumentTableInfo tableInfo = environment == null ? null : environment.Tables.FindByName(name);
            if (tableInfo != null)
                return new HybridTable(Document, tableInfo);

            return sessionObjects[name];
        }

        public virtual object InvokeFunction(string name, object[] args)
        {
            if (string.Equals(name, "CDATA", StringComparison.OrdinalIgnoreCase))
                return new CDATA(args);

            // Any public method of this instance can be called from a script, matched
            // case-insensitively; an overloaded name is bound by the arguments.
            MethodInfo method;
            try
            {
                // GetMethod throws AmbiguousMatchException when the name has several overloads.
                // The catch then lets InvokeMember choose an overload from the runtime argument
                // types.
                method = GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.IgnoreCase);
            }
            catch (AmbiguousMatchException)
            {
                return GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.IgnoreCase, null, this, args);
            }
            if (null == method)
                throw new MissingMethodException("unknown function '" + name + "'");

            // The arguments are passed through unchanged; if their count or types do not match the
            // method, reflection throws.
            return method.Invoke(this, args);
        }

        /// <summary>
        /// Dispatches on the runtime type: Expandable first (with change tracking), then any other
        /// IExpandable, then DocumentItemCollection, then a reflected public setter. Only
        /// documents, declared or current items, and rows of tables in a document are tracked;
        /// those AssignChange entries are what EvaluateCode returns.
        /// </summary>
        public virtual void SetPropertyValue(object obj, string propertyName, object value)
        {
            if (propertyName.IndexOfAny(new[] { '{', '}' }) != -1)
                propertyName = propertyName.Replace("{", "").Replace("}", "");

            if (obj is Expandable)
            {
                Expandable expandable = obj as Expandable;
                if (obj is Document)
                {
                    // A missing field is only logged at debug level; the write still goes ahead
                    // below.
                    if (!expandable.ContainsField(propertyName))
                        Log.Write(string.Format(LR.Get("Не найдено поле '{0}' в документе типа '{1}'. Проверьте, верно ли указан тип документа."), propertyName, ((Document)obj).DocumentTypeName), LogType.Debug);

                    // The change is recorded before SetField runs, so it stays in the list even if
                    // SetField then throws.
                    lastChange = new AssignChange(obj, propertyName, value);
                    lastChanges.Add(lastChange);
                }
                else if (obj is DocumentItem)
                {
                    if (!expandable.ContainsField(propertyName))
                        Log.Write(string.Format(LR.Get("Не найдено поле '{0}' в строке документа. Возможно, что строка еще не добавлена в документ. Присваивать дополнительные поля строки рекомендуется после её добавления в документ."), propertyName), LogType.Debug);

                    DocumentItem item = obj as DocumentItem;
                    if (item.IsDeclaredItem || item.IsCurrentItem)
                    {
                        lastChange = new AssignChange(item, propertyName, value);
                        lastChanges.Add(lastChange);
                    }
                }
                else if (obj is Row)
                {
                    var item = obj as Row;
                    var table = item.ParentTable;
                    if (table != null && table.IsTableInDocument)
                    {
                        // The parent table is passed along so that the change can be tied to that
                        // table.
                        lastChange = new AssignChange(item, propertyName, value, table);
                        lastChanges.Add(lastChange);
                    }
                }

                (obj as Expandable).SetField(propertyName, value);
            }
            else if (obj is IExpandable)
            {
                (obj as IExpandable).SetField(propertyName, value);
            }
            else if (obj is DocumentItemCollection)
            {
                // A known column gets the value converted to its native type, and the early return
                // skips the generic path below.
                if (documentType != null && documentType.Columns.Contains(propertyName))
                {
                    Type type = documentType.Columns[propertyName].FieldNativeType;
                    (obj as DocumentItemCollection).SetFieldValue(propertyName, Convertion.Convert(value, type));
                    return;
                }

                // The warning appears only when DocumentItem has no public property of that name.
                // The value is then stored without conversion.
                if (typeof(DocumentItem).GetProperty(propertyName, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public) == null)
                {
                    Log.Write(string.Format(LR.Get("Не найдено поле '{0}' для коллекции строк. Возможно, что коллекция не имеет принадлежности к документу или имя поля неверно."), propertyName), LogType.Debug);
                }

                (obj as DocumentItemCollection).SetFieldValue(propertyName, value);
            }
            else
            {
                // getting property info for "set" operation
                PropertyInfo info = obj.GetType().GetProperty(propertyName, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // Even though the lookup includes non-public properties, only a property with a
                // public setter is written, after converting the value to its type. In every other
                // case the assignment does nothing.
                if (info != null && info.CanWrite && info.GetSetMethod(false) != null)
                    info.SetValue(obj, Convertion.Convert(value, info.PropertyType), null);
            }
        }
        /// <summary>
        /// Rejects CurrentDate because GetVariableValue always answers that name from the clock.
        /// Every other name goes through the indexer, which raises notifications only when the
        /// stored value changes.
        /// </summary>
        public virtual void SetVariableValue(string name, object value)
        {
            if (name.IndexOfAny(new[] { '{', '}' }) != -1)
                name = name.Replace("{", "").Replace("}", "");

            if (string.Equals(name, "CurrentDate", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Текущая дата CurrentDate в сессии не может быть изменена.");

            this[name] = value;
            return;
        }


        #endregion

        private static ActionSession activeSession;
        /// <summary>
        /// Uses the active session of the current server session when there is one. Otherwise it
        /// creates one process-wide ActionSession on first use and returns that same instance on
        /// later calls.
        /// </summary>
        public static ActionSession ActiveSession
        {
            get
            {
                ServerSession session = ServerSession.Get();
                if (session != null)
                    return session.ActiveSession;

                //некоторые действия запускаются вне пользовтельской сессии
                if (activeSession == null)
                    activeSession = new ActionSession();

                return activeSession;
            }
        }

        public Alnotor.Warehouse.Compact.Debugger CurrentDebuger { get; set; }

        /// <summary>
        /// Holds the AssignChange entries made during one EvaluateCode call. The list is cleared
        /// when the call starts and again after it is copied.
        /// </summary>
        private List<AssignChange> lastChanges = new List<AssignChange>();
        private AssignChange lastChange;

        /// <summary>
        /// Строки новых товаров, недостающие позиции, в которые было бы удобно добавлять.
        /// </summary>
        public ProductCollection NewProducts
        {
            get
            {
                // Builds a new ProductCollection on every read; nothing is kept between reads.
                return new ProductCollection();
            }
        }

        /// <summary>
        /// Keys compare case-insensitively under the invariant culture, so "Qty" and "QTY" share
        /// one entry. The Synchronized wrapper serializes single calls, but enumeration still needs
        /// the SyncRoot lock.
        /// </summary>
        private Hashtable sessionObjects = Hashtable.Synchronized(new Hashtable(StringComparer.InvariantCultureIgnoreCase));
        private Document document;
        private DocumentType documentType;

        public SessionPairCollection GetCurrentSessionObjects()
        {
            SessionPairCollection coll = new SessionPairCollection();
            // Enumerating a Hashtable is not thread-safe even through the synchronized wrapper. A
            // write from another thread during the loop would make the enumerator throw, so the
            // write is held off by this lock.
            lock (sessionObjects.SyncRoot)
            {
                foreach (DictionaryEntry pair in sessionObjects)
                {
                    SessionPair sp = new SessionPair((string)pair.Key, pair.Value);
                    coll.Add(sp);
                }
            }
            return coll;
        }

        /// <summary>
        /// Дейтвующий документ
        /// </summary>
        public Document Document
        {
            get
            {
                // A stored "Document" value overrides the constructor's document. A stored value
                // of any other type fails the as-cast and is ignored.
                Document obj = sessionObjects["Document"] as Document;
                if (obj != null)
                    return obj;

                return document;
            }
        }

        /// <summary>
        /// Вид документа
        /// </summary>
        public DocumentType DocumentType
        {
            get
            {
                // The local reads the Document property rather than the field, so the type of a
                // document stored in the session wins over the constructor's documentType.
                Document document = Document;
                if (document != null)
                    return document.DocumentType;

                return documentType;
            }
        }

        /// <summary>
        /// Получение значения из Сессии
        /// </summary>
        public object this[string name]
        {
            get
            {
                return sessionObjects[name];
            }
            set
            {
                // The != compares references. Storing the boxed value 5 twice gives two different
                // boxes, so the second store still counts as a change and fires the events.
                if (sessionObjects[name] != value)
                {
                    sessionObjects[name] = value;
                    if (ValueChanged != null)
                        ValueChanged(this, EventArgs.Empty);
                    if (CurrentDebuger != null)
                        CurrentDebuger.Session_ValueChanged(this, new ValueChangedEventArgs(name, value));
                }
            }

        }
        //позволяет объекту задать значение сессии без вызова события ValueChanged
        //чтобы не провоцировать перепостроение
        internal void SetWithoutEvent(string name, object value)
        {
            // Still notifies the debugger so its view stays in step. There is no equality check,
            // so this always writes.
            sessionObjects[name] = value;
            if (CurrentDebuger != null)
                CurrentDebuger.Session_ValueChanged(this, new ValueChangedEventArgs(name, value));
        }

        /// <summary>
        /// Есть ли такое имя в сессии?
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Contains(string name)
        {
            return sessionObjects.ContainsKey(name);
        }

        public event EventHandler ValueChanged;
        //удаляет все value из сессии
        public void ClearSession()
        {
            // Unlike the per-key path in ClearSessionAction, this also drops any "GlobalVars"
            // entry.
            sessionObjects.Clear();
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
            if (CurrentDebuger != null)
                CurrentDebuger.ActionSessionClear();
        }
        //удаляет только value с заданным key
        //используется например в ClearSessionAction
        public void Remove(string name)
        {
            // Removing a missing key does nothing to the table, but ValueChanged and the debugger
            // are notified anyway.
            sessionObjects.Remove(name);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
            if (CurrentDebuger != null)
                CurrentDebuger.RemoveActionSessionValue(name);
        }


        /// <summary>
        /// Replaces each token from FinderTokens.GetBraceData with its evaluated value: DateTime as
        /// dd/MM/yyyy, null as empty text, and anything else through ToString. Any exception is
        /// logged, and the fixed error text is returned instead of a partial result.
        /// </summary>
        public string ProcessTemplate(string template)
        {
            try
            {
                if (template == "")
                    return "";
                string result = template;
                List<string> list = FinderTokens.GetBraceData(template);
                foreach (string s in list)
                {
                    object val = FindTemplateValue(s);
                    string val2 = "";

                    if (val != null)
                    {
                        if (val is DateTime)
                        {
                            val2 = ((DateTime)val).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        }
                        else if (val == null)
                        {
                            val2 = "(null)";
                        }
                        else
                            val2 = val.ToString();
                    }

                    // Replace changes every occurrence of the token text, so a token that appears
                    // twice is filled in by its first pass.
                    result = result.Replace(s, val2);
                }
                return result;
            }
            catch (Exception exp)
            {
                Log.Write("ActionSession.ProcessTemplate(" + template + "):", exp);
                return "ошибка обработки шаблона";
            }
        }

        /// <summary>
        /// Вычисление выражения с сохранением форматирования: "1+1:00". {A:00}, {23 - 2 * 2 / A / B + (A = A - B) - (A = A + B):00}
        /// </summary>
        public object CalcValue(string s)
        {
            // Splits at the first colon into expression and format, replaces identifiers with
            // their values, evaluates with MathParser, and formats the result when a format is
            // given. Returns "" when no identifier was found or every one found was
            // DateTime.MinValue, returns the substituted text when the parser rejects it, and
            // returns null on an exception.
            string exp, format;
            int pos = s.IndexOf(':');
            if (pos == -1)
            {
                exp = s;
                format = "";
            }
            else
            {
                format = s.Substring(pos + 1);
                exp = s.Substring(0, pos);
            }

            // Эпичная строка - для невражения в {идентификаторы}
            exp = exp.Replace(" ", "");
            bool expectedResult = format.Length > 0 && format.IndexOf("(0)") == -1;

            string replExp = exp.Clone() as string;
            bool hasID = false;
            var m = regex.Match(exp);
            // Matches that start with a digit are skipped, so later identifiers after a numeric
            // literal such as "2*A" are still replaced.
            int offset = 0;
            while (m.Success)
            {
                // char.IsLetter also rejects '_', so a name such as "_x" is left in the text
                // unreplaced.
                if (m.Value.Length == 0 || !char.IsLetter(m.Value[0]))
                {
                    m = m.NextMatch();
                    continue;
                }
                // The value is looked up as the template "{name}", so a dotted path such as
                // "Document.Number" is resolved by the expression evaluator.
                object res = FindTemplateValue("{" + m.Value + "}");

                if (res is DateTime)
                {
                    if (((DateTime)res) != DateTime.MinValue)
                        hasID = true;
                }
                else
                    hasID = true;

                string result;
                // Doubles are written in the invariant culture, so the decimal separator is '.'
                // whatever the current culture is.
                if (res is double)
                    result = ((double)res).ToString(CultureInfo.InvariantCulture);
                else if (res is DateTime)
                    result = ((DateTime)res).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                else if (res != null)
                    result = res.ToString();
                else
                    result = "";

                // The match is replaced at its own position, so a name that is part of a longer
                // name is left intact.
                replExp = replExp.Substring(0, m.Index + offset) + result + replExp.Substring(m.Index + offset + m.Length);
                // Example: "A+BB" with A=10 and BB=3. "A" at index 0 gives "10+BB" and offset 1.
                // "BB" at original index 2 is cut at 2+1=3, giving "10+3", and the offset returns
                // to 0.
                offset += result.Length - m.Length;
                m = m.NextMatch();
            }

            if (!hasID)
                return "";

            double dres = 0;
            try
            {
                // Mode.DEG makes the parser treat angles in trigonometric functions as degrees.
                var mp = new MathParser.Parser(Mode.DEG);
                if (mp.Evaluate(replExp))
                    dres = mp.Result;
                else
                {
                    Log.Write(string.Format("Ошибка вычисления выражения {0}", replExp));
                    return replExp;
                }

                if (format != string.Empty && format != null)
                   return AdvancedOps.Format(dres, format);

                return dres;
            }
            catch (Exception ex)
            {
                Log.Write(string.Format("Ошибка вычисления выражения {0}", replExp), ex);
                return null;
            }
        }

        /// <summary>
        /// Passes expressionGuaranteed false, so text that does not start with '{' comes back
        /// unchanged.
        /// </summary>
        public object FindTemplateValue(string name)
        {
            return SessionHelper.FindTemplateValue(name, false, this);
        }

        public object FindTemplateValue(string name, bool expressionGuaranteed)
        {
            return SessionHelper.FindTemplateValue(name, expressionGuaranteed, this);
        }

        /// <summary>
        /// Вычислить, если выражение, является просто именем переменной,
        /// искать ее в сессии
        /// </summary>
        static Regex regex;

        /// <summary>
        /// Вычисление кода :/
        /// </summary>
        public AssignChange[] EvaluateCode(string code)
        {
            // Clearing first means a change left over from an earlier call that threw cannot
            // appear in this result.
            lastChanges.Clear();
            if (code == null)
                return null;

            AssignChange[] retVal = null;
            try
            {
                //evaluating for {Code}
                CompiledCode compiledCode = CompiledCode.Compile(code);
                // Passing this as the scope routes property writes through SetPropertyValue, which
                // fills lastChanges.
                compiledCode.Evaluate(this);
                retVal = lastChanges.ToArray();
                lastChanges.Clear();
                return retVal;
            }
            catch (ParsingException exMessage)
            {
                Log.Write(string.Format(LR.Get("Не удалось распарсить выражение {0} для вычисления."), code), exMessage, LogType.Error);
            }
            catch (Exception exp1)
            {
                Log.Write(string.Format(LR.Get("Не удалось вычислить выражение {0}."), code), exp1, LogType.Error);
            }

                // After a logged failure, the text without its outer braces is compiled and run as
                // a single expression. Exceptions from this fallback reach the caller.
                string expr = code.Trim().TrimStart('{').TrimEnd('}');
                CompiledExpression compiledExpr = CompiledExpression.Compile(expr);
                compiledExpr.Evaluate();
                retVal = lastChanges.ToArray();
                lastChanges.Clear();
                return retVal;
        }


        /// <summary>
        /// Выполнить выражение, из тех, что между { и }
        /// </summary>
        public object EvaluateExpression(string expression)
        {
            return SessionHelper.EvaluateExpression(expression, this);
        }

        /// <summary>
        /// InvokeFunction returns this for CDATA(...). It joins the non-null arguments in order:
        /// CDATA("a", null, 5) gives "a5". A null argument array gives empty text.
        /// </summary>
        private class CDATA
        {
            private string text;

            public CDATA(object[] args)
            {
                if (args == null)
                {
                    text = string.Empty;
                    return;
                }

                StringBuilder builder = new StringBuilder();
                foreach (object arg in args)
                {
                    if (arg != null)
                        builder.Append(arg);
                }
                text = builder.ToString();
            }

            public string DisplayedText
            {
                get { return text; }
            }
        }
    }

    /// <summary>
    /// Класс, представляющий обертку вокруг реальной сессии, создающий временные переменные 
    /// без сиюминутных изменений реальной сессии, не забывающий про родительскую сессию.
    /// Используется для того, чтобы, например, определить внутри Bid`a временные переменные,
    /// которые нигде больше не будут доступны.
    /// <remarks>
    ///     Временные переменные после определения тут же покрывают собой переменные этого же имени из parent-сессии.
    /// </remarks>
    /// </summary>
    public class ActionSessionTemp : ActionSession
    {
        private readonly ILocalScope _parent;

        public ILocalScope Parent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Temporary names compare with ordinal ignore-case, while the session store uses the
        /// invariant culture.
        /// </summary>
        protected readonly Dictionary<string, object> _vars =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each named variable starts with the parent's current value. A duplicate name, even one
        /// that differs only in case, makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public ActionSessionTemp(ILocalScope parent, params string[] tempVars)
        {
            _parent = parent;

            if (tempVars != null && tempVars.Length > 0)
            {
                foreach (string v in tempVars)
                {
                    _vars.Add(v, parent.GetVariableValue(v));
                }
            }
        }

        /// <summary>
        /// Assigning through the indexer means a repeated parameter name keeps its last value.
        /// </summary>
        public ActionSessionTemp(ILocalScope parent, IEnumerable<DocumentQueryInternalParameter> queryParams)
        {
            _parent = parent;

            foreach (var p in queryParams)
            {
                _vars[p.Name] = p.Value;
            }
        }

        /// <summary>
        /// Creates or overwrites a temporary variable. After this call, SetVariableValue for that
        /// name stays local.
        /// </summary>
        public void SetTempVariableValue(string name, object value)
        {
            _vars[name] = value;
        }

        /// <summary>
        /// Only names declared in this scope shadow the parent. Every other name, reserved ones
        /// included, is read through the parent.
        /// </summary>
        public override object GetVariableValue(string name)
        {
            if (_vars.ContainsKey(name))
            {
                return _vars[name];
            }
            return _parent.GetVariableValue(name);
        }

        /// <summary>
        /// Assigning to an undeclared name writes to the parent. A script therefore cannot create a
        /// new temporary by assignment; only the constructors or SetTempVariableValue can.
        /// </summary>
        public override void SetVariableValue(string name, object value)
        {
            if (_vars.ContainsKey(name))
            {
                _vars[name] = value;
                return;
            }
            _parent.SetVariableValue(name, value);
        }

        public override object GetPropertyValue(object obj, string propertyName)
        {
            return _parent.GetPropertyValue(obj, propertyName);
        }

        /// <summary>
        /// Property writes go to the parent, so an ActionSession parent records them in its own
        /// change list.
        /// </summary>
        public override void SetPropertyValue(object obj, string propertyName, object value)
        {
            _parent.SetPropertyValue(obj, propertyName, value);
        }

        public override object InvokeFunction(string name, object[] args)
        {
            return _parent.InvokeFunction(name, args);
        }
    }

    /// <summary>
    /// Stateless helpers that evaluate text against any ILocalScope, so temporary scopes can use
    /// them as well as sessions.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// Выполнить выражение, из тех, что между { и } (при сохранении однотипности варианта вызова c ActionSession.EvaluateExpression)
        /// </summary>
        public static object EvaluateExpression(string expression, ILocalScope localScope)
        {
            try
            {
                object retVal = null;
                if (expression != null)
                    expression = expression.Trim().TrimStart('{').TrimEnd('}');

                CompiledExpression expr = CompiledExpression.Compile(expression);

                retVal = expr.Evaluate(localScope);

                return retVal;
            }
            catch (Exception exp)
            {
                Log.Write(string.Format("ActionSession.EvaluateExpression({0}):", expression), exp);
                // The bare throw rethrows the original exception with its stack trace, after it
                // has been logged.
                throw;
            }
        }



        //This method is similar to CalcValue.
        //But returns exact value of calculation without converting it to the string.
        private static object EvalCompiledCode(string name, ILocalScope scope)
        {
            //how can we calculate value: as a code or as an expression?
            //lets first check for code: EvaluateCode
            Exception senPrevError = null;
            try
            {
                // Tries the text as code first; if that fails, the second block parses it as an
                // expression.
                var compiledCode = CompiledCode.Compile(name);

                //evaluating for {Code}
                return compiledCode.Evaluate(scope);
            }
            catch (Exception exp)
            {
                senPrevError = exp;
            }

            try
            {
                string expr = name.Trim().TrimStart('{').TrimEnd('}');
                CodeItem codeItem = ExpressionsParser.Parse(expr).Body;
                CompiledExpression compiledExpr = CompiledExpression.Compile(codeItem);

                //evaluating for {Expression}
                return compiledExpr.Evaluate(scope);
            }
            catch (Exception)
            {
                // The exception from the second attempt is dropped. The caller receives the code
                // error from the first attempt, which is logged here.
                if (senPrevError != null)
                {
                    Log.Write(LR.GetLog("EvaluateCode first attempt exception"), senPrevError, LogType.Error);
                    throw senPrevError;
                }

                Log.Write(LR.GetLog("EvaluateCode CompiledExpression exception"), senPrevError, LogType.Error);
                throw senPrevError;
            }
        }

        /// <summary>
        /// Text whose first non-blank character is not '{' comes back unchanged, e.g. "  Total",
        /// unless expressionGuaranteed is set. A whole "{...}" is parsed as a template and its
        /// "expr" node is evaluated; anything else goes to EvalCompiledCode. Failures are logged
        /// and yield null; an all-blank name trims to "" and fails at name[0].
        /// </summary>
        public static object FindTemplateValue(string name, bool expressionGuaranteed, ILocalScope scope)
        {
            try
            {
                if (String.IsNullOrEmpty(name))
                    return null;

                CodeItem item;

                if (!expressionGuaranteed)
                {
                    for (int i = 0; i < name.Length; i++)
                    {
                        if (!Char.IsWhiteSpace(name[i]))
                        {
                            if (name[i] == '{') //if we have { in the beginning - we have to try to evaluate as an expression
                                break;

                            return name;
                        }
                    }
                }

                name = name.Trim();

                // These checks run after trimming and ignore case, so " {NULL} " gives null
                // without any parsing.
                if (String.Equals(name, "{null}", StringComparison.OrdinalIgnoreCase)) return null;
                if (String.Equals(name, "{empty}", StringComparison.OrdinalIgnoreCase)) return "";

                if (name[0] == '{' && name[name.Length - 1] == '}')
                {
                    item = TemplatesParser.Parse(name).Body.FindFirstShallow("expr");

                    CompiledExpression compiledExpr = CompiledExpression.Compile(item);

                    object res = compiledExpr.Evaluate(scope);
                    return res;
                }

                return EvalCompiledCode(name, scope);
            }
            catch (Exception exp)
            {
                Log.Write("ActionSession.FindTemplateValue(" + name + "):", exp);
                return null;
            }
        }
    }
}
