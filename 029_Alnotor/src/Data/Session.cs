/*
 * Keeps one process-wide Session, created on first read of ActiveSession, whose Hashtable maps
 * root names to objects and raises ValueChanged from the indexer (on a change), Remove and
 * ClearSession. ProcessTemplate cuts each {…} token out of a text and hands it to
 * FindTemplateValue. That method returns literals, sends tokens holding arithmetic operators to
 * CalcValue, or walks a dotted path from a stored root through public properties, parameterless
 * methods and IExpandable fields, applying an optional format after the first colon via Format.
 * SetTemplateValue walks the same kind of path to write a value, taking field and column types
 * from the DocumentType property.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Text.RegularExpressions;
using Alnotor.ZalvaVik;

namespace Alnotor.Data
{
    /// <summary>
    /// Обеспечивает временное сохранение настроек сеанса
    /// </summary>
    public class Session
    {
        /// <summary>
        /// The constructor is private, so the only instance is the one ActiveSession creates.
        /// </summary>
        private Session() { }
        private static Session activeSession;
        /// <summary>
        /// Keys are root names (the part before the first dot of a path); a missing key reads as
        /// null because Hashtable returns null for it.
        /// </summary>
        private Hashtable sessionObjects = new Hashtable();

        /// <summary>
        /// Получить текущую сессию
        /// </summary>
        public static Session ActiveSession 
        { 
            get 
            { 
                // Created lazily on the first read; every later read returns the same object, so
                // all callers share one set of values.
                if (activeSession == null) activeSession = new Session();
                return activeSession;
            } 
        }

        /// <summary>
        /// Получить или установить значение объекта по заданному имени
        /// </summary>
        public object this[string name]
        {
            get { return sessionObjects[name]; }
            set
            {
                // Object != compares references, so storing a separately boxed but equal number or
                // a new equal string still counts as a change and raises ValueChanged.
                if (sessionObjects[name] != value)
                {
                    sessionObjects[name] = value;
                    if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Stores the value without raising ValueChanged, even when it differs from the current
        /// one.
        /// </summary>
        public void SetWithoutEvent(string name, object value)
        {
            sessionObjects[name] = value;
        }

        /// <summary>
        /// Проверяет наличие объекта в сессии по заданному имени
        /// </summary>
        /// <param name="name">Имя объекта</param>
        /// <returns>True - если объект существует, False - если такого объекта нету</returns>
        public bool Contains(string name)
        {
            return sessionObjects.ContainsKey(name);
        }

        /// <summary>
        /// Событие изменения значения в сессии
        /// </summary>
        public event EventHandler ValueChanged;
           
        /// <summary>
        /// Очистка значений в сессии
        /// </summary>
        public void ClearSession()
        {
            // Raises ValueChanged even if the session was already empty.
            sessionObjects.Clear();
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Удаляет из сессии объект по имени
        /// </summary>
        /// <param name="name">Имя объекта</param>
        public void Remove(string name)
        {
            // Removing an absent name is not an error, and ValueChanged is raised either way.
            sessionObjects.Remove(name);
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Обрабатывает шаблон, заменяя переменные их значемиями. 
        /// Пример: текст: "{Folder.Name} - {Count}", будет обработано в "Накладные - 8", если Folder.Name = "Накладные" и Count = 8.
        /// </summary>
        /// <param name="template">Шаблон для обработки</param>
        /// <returns>Возвращает обработанную строку - шаблон, где макроимена заменены значениями.</returns>
        public string ProcessTemplate(string template)
        {
            try
            {
                // A null template fails at template.Length below and is turned into the error text
                // by the catch.
                if (template == "") return "";
                int pos1 = 0;
                string sResult = template;
                NameValueCollection nv = new NameValueCollection();

                // Positions are searched in the unchanged template while replacements go into
                // sResult, so substituted values never shift the scan or get scanned again.
                while (pos1 < template.Length)
                {
                    int startPos = template.IndexOf('{', pos1);
                    if (startPos == -1) { break; }
                    // The token ends at the first '}' after '{', so "{a{b}" yields the token
                    // "{a{b}"; this is why formats use parentheses instead of braces.
                    int endPos = template.IndexOf('}', startPos);
                    if (endPos == -1) { break; }
                    int nameLength = endPos - startPos + 1;
                    if (nameLength <= 0) { pos1 = startPos; continue; }
                    // The token keeps its braces, which FindTemplateValue expects in order to tell
                    // a template name from a literal.
                    string name = template.Substring(startPos, nameLength);
                    object val = FindTemplateValue(name);
                    string val_str = "";

                    if (val != null)
                    {
                        // Dates are written as day/month/year with the invariant culture, so the
                        // separator is always '/'.
                        if (val is DateTime) val_str = ((DateTime)val).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); else
                        val_str = val.ToString();
                    }
                    // Replace changes every occurrence of the token at once; a token with no value
                    // becomes an empty string. For "{A}+{A}" with A = 2 the first pass already
                    // gives "2+2".
                    sResult = sResult.Replace(name, val_str);
                    pos1 = endPos + 1;
                }
                return sResult;
            }
            catch { return Resource.ОшибкаОбработкиШаблона; }
        }
       public object CalcValue(string s)
        {
            string exp, fmt;
            // Only the first colon splits, so "Price*Count:(0:0.00)" gives expression
            // "Price*Count" and format "(0:0.00)".
            int fmtPos = s.IndexOf(":");
            if (fmtPos == -1)
            {
                exp = s;
                fmt = "";
            }
            else
            {
                fmt = s.Substring(fmtPos + 1);
                exp = s.Substring(0, fmtPos);
            }
            exp = exp.Replace(" ", "");
            bool unZeroFmt = fmt.Length > 0 && fmt.IndexOf("(0)") == -1;
            string res = exp.Clone() as string;
            bool RealValueFound = false;
            // shift is how far res has moved from exp after earlier substitutions, so match
            // indexes taken from exp can still be applied to res.
            int shift = 0;
            Match m = regex.Match(exp);
            // Matches are dotted names such as "Folder.Name"; matches that do not start with a
            // letter are number literals and are skipped.
            while (m.Success)
            {
                if (m.Value.Length == 0 || !Char.IsLetter(m.Value[0])) { m = m.NextMatch(); continue; }
                object val = FindTemplateValue("{" + m.Value + "}");
                // Missing or empty values become 0 so the expression stays parsable; they do not
                // count as a real value.
                if (val == null || val.ToString() == "") val = 0;
                else if (val is DateTime) 
                {
                    if ((DateTime)val != DateTime.MinValue) RealValueFound = true;
                }
                else RealValueFound = true;
                string StrVal;
                if (val is double) StrVal = ((double)val).ToString(CultureInfo.InvariantCulture);
                else if (val is DateTime) StrVal = ((DateTime)val).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                else StrVal = Convert.ToString(val, CultureInfo.InvariantCulture);

                // Example: exp "Price*Count", Price = 2.5 (double), Count = 4. "Price" becomes
                // "2.5" and shift turns -2, so Count at index 6 of exp is replaced at index 4 of
                // res, giving "2.5*4".
                res = res.Remove(m.Index + shift, m.Length).Insert(m.Index + shift, StrVal);
                shift += StrVal.Length - m.Length;
                m = m.NextMatch();
            }
            // When every name was missing, empty or DateTime.MinValue, the result is an empty
            // string rather than a number.
            if (!RealValueFound) return "";
            double dbl = 0;
            try
            {
                MathParser.Parser p = new MathParser.Parser(MathParser.Mode.DEG);
                // If the parser rejects the text, the substituted expression string is returned
                // instead of a number.
                if (p.Evaluate(res))
                    dbl = p.Result;
                else
                    return res;

                // With a format the result is a string from Format; without one it is the double
                // itself.
                if (fmt != String.Empty && fmt != null) return Format(dbl, fmt);
                return dbl;
            }
            catch 
            {
            }
            // Reached only when parsing or formatting throws.
            return null;
        }

        /// <summary>
        /// Форматирует объект
        /// </summary>
        /// <param name="obj">Объект для форматирования</param>
        /// <param name="format">Форматная строка, которая применяется к объекту</param>
        /// <returns>Возвращает текстовое представление объекта</returns>
        public static string Format(object obj, string format)
        {
            if (obj == null) return "";
            // Every parenthesis becomes a brace, so "(0:dd.MM.yyyy)" turns into "{0:dd.MM.yyyy}";
            // format text can therefore sit inside a {…} template token, but a literal parenthesis
            // cannot appear in the output.
            format = format.Replace("(", "{");
            format = format.Replace(")", "}");
            // String.Format uses the current culture here; a malformed format string throws
            // FormatException and yields the error text instead.
            try { return String.Format(format, obj); }
            catch { return Resource.ОшибкаФорматирования; }
        }

        /// <summary>
        /// Находит в сессии значение по его имени
        /// </summary>
        /// <param name="name">Имя значения</param>
        /// <returns>Возвращает значение или null, если значение не найдено.</returns>
        public object FindTemplateValue(string name)
        {
            if (name == null || name == String.Empty) return null;
            try
            {
                name = name.Trim();
                object result = null;
                // Text without a leading brace is returned as is, so numeric literals pass through
                // unchanged.
                if (!name.StartsWith("{")) return name; // нелиетральное значение типа 35 в {35:0}
                if (name == "{null}") return null;
                if (name == "{empty}") return "";
                // Braces are removed only when both ends carry them; "{abc" keeps its opening
                // brace.
                if (name[0] == '{' && name[name.Length - 1] == '}') name = name.Substring(1, name.Length - 2);
                String fmt = "";
                int fmtPos = name.IndexOf(":"); // форматитрующая строка fmtPos1: fmtPos2:
                string exp = name; // выражение
                // A colon at position 0 is not treated as a format separator.
                if (fmtPos > 0)
                {
                    fmt = name.Substring(fmtPos + 1);
                    exp = name.Substring(0, fmtPos);
                }

                // поиск математических операторов
                char[] Operands = new Char[] { '+', '-', '/', '*', '^' };
                // Any operator character, '-' included, sends the token to CalcValue first, so a
                // name containing a hyphen is evaluated as a subtraction.
                if (exp.IndexOfAny(Operands) >= 0)
                {
                    result = CalcValue(name);
                    // The calculated value is accepted unless it is null or equals the token text;
                    // CalcValue's empty string for "no values found" is accepted too. Otherwise
                    // the token falls through to a plain path lookup using exp.
                    if (result != null && result.ToString() != name) 
                    {
                        if (result is decimal) result = Convert.ToDouble(result);
                        return result;
                    }
                    else result = null;
                }


                name = exp;
                string[] names = name.Split('.');
                if (names.Length == 0) return null;
                // CurrentDate is read on every call, so two lookups in one template can differ.
                if (names[0] == "CurrentDate") result = DateTime.Now;
                else
                    result = sessionObjects[names[0]];

                // With a single name the format is applied even to null, which Format turns into
                // an empty string.
                if (names.Length == 1)
                {
                    if (fmt != String.Empty && fmt != null) return Format(result, fmt); else
                        return result;
                }
                if (result == null) return null;
                int n = 1;
                while (n < names.Length)
                {
                    try
                    {
                        // поиск в обычных свойствах класса
                        if (names[n].EndsWith("()"))
                        {
                            // Only public parameterless methods are found; the name is the segment
                            // without its trailing "()".
                            System.Reflection.MethodInfo mi = result.GetType().GetMethod(names[n].Substring(0, names[n].Length - 2), new Type[] { });
                            if (mi != null)
                            {
                                result = mi.Invoke(result, (object[])null);
                                n++;
                                continue;
                            }
                        }
                        else
                        {
                            // A public property takes priority; IExpandable fields are consulted
                            // only when no property of that name exists.
                            System.Reflection.PropertyInfo pi = result.GetType().GetProperty(names[n]);
                            if (pi != null)
                            {
                                result = pi.GetValue(result, null);
                                n++;
                                continue;
                            }
                            else
                            // поиск в расширяемых свойствах
                            if (result is Alnotor.Warehouse.IExpandable)
                            {
                                result = (result as Alnotor.Warehouse.IExpandable).GetField(names[n]);
                                n++;
                                continue;
                            }
                        }
                    }
                    catch { return null; }
                    // A segment that matches no method, property or expandable field ends the
                    // lookup with null.
                    return null;
                }
                if (fmt != String.Empty && fmt != null) return Format(result, fmt); else
                    return result;
            }
            catch { return Resource.Ошибка2 + name; }
        }

        /// <summary>
        /// Получить или установить тип документа, который в данный момент обрабатывается.
        /// Если для получения или задания значений используется "реальный" тип, данный параметр не задействуется.
        /// </summary>
        public Alnotor.Warehouse.DocumentType DocumentType
        {
            get
            {
                return documentType;
            }
            set
            {
                documentType = value;
            }
        }

        /// <summary>
        /// Задает значение в контексте сеанса
        /// </summary>
        public void SetTemplateValue(string name, object value)
        {

            try
            {
                // These checks mean only brace-wrapped names are written to; a plain name, a
                // method call or {null} is rejected.
                if (name == null || name.Length == 0) throw new ArgumentException("name");
                if (name.IndexOf('{') == -1) throw new ArgumentException("name");
                if (name.EndsWith("()")) throw new ArgumentException("name");
                if (name == "{null}") throw new ArgumentException("name");
                if (name[0] == '{' && name[name.Length - 1] == '}') name = name.Substring(1, name.Length - 2);
                string[] names = name.Split('.');
                if (names.Length == 0) throw new ArgumentException("name");
                object result = null;
                // CurrentDate cannot be assigned; it is valid only as the root of a longer path.
                if (names[0] == "CurrentDate")
                {
                    if (names.Length == 1) throw new ArgumentException("name");
                    result = DateTime.Now;
                }
                else
                    if (sessionObjects.ContainsKey(names[0]))
                    {
                        // A single name goes through the indexer, so ValueChanged is raised when
                        // the value changes; a new name is added the same way.
                        if (names.Length == 1) { this[names[0]] = value; return; }
                        result = sessionObjects[names[0]];
                    }
                    else
                    {
                        if (names.Length == 1) { this[names[0]] = value; return; }
                        throw new MissingFieldException(String.Format(Resource.МетодНеНайден0, name));
                    }

                // Walks every segment except the last, which is the member to be written.
                for (int n = 1; n < names.Length - 1; n++)
                {

                    // A null reached mid-path is reported with the full path.
                    if (result == null) throw new ArgumentException(String.Format(Resource.ПоПути0НайденNull, name));
                    if (names[n].EndsWith("()"))
                    {
                        string methodname = names[n].Substring(0, names[n].Length - 2);
                        System.Reflection.MethodInfo mi = result.GetType().GetMethod(methodname, new Type[] { });
                        if (mi == null) throw new MissingFieldException(String.Format(Resource.МетодНеНайден0, name));
                        result = mi.Invoke(result, null);
                    }
                    else
                    {
                        System.Reflection.PropertyInfo pi = result.GetType().GetProperty(names[n]);
                        if (pi != null)
                            result = pi.GetValue(result, null);
                        else
                        {
                            // Fields are looked up on Document, IExpandable and DocumentItem in
                            // that order; the first match supplies the collection.
                            Alnotor.Warehouse.FieldValueCollection fvc = null;
                            if (result is Alnotor.Warehouse.Document)
                            {
                                fvc = (result as Alnotor.Warehouse.Document).Fields;
                            }
                            else if (result is Alnotor.Warehouse.IExpandable)
                            {
                                fvc = (result as Alnotor.Warehouse.IExpandable).Fields;
                            }
                            else if (result is Alnotor.Warehouse.DocumentItem)
                            {
                                fvc = (result as Alnotor.Warehouse.DocumentItem).Fields;
                            }
                            if (fvc == null) throw new MissingMethodException(name);
                            Alnotor.Warehouse.FieldValue fv = fvc.FindByFieldName(names[n]);
                            // A missing field gives null, which the next iteration reports.
                            if (fv == null) result = null;
                            else
                                result = fv.Value;
                        }
                    }
                }
                string LastName = names[names.Length - 1];
                // Object is the default target type; Document, DocumentItem and
                // DocumentItemCollection targets may narrow it from DocumentType, and IExpandable
                // sets it to null to store the value unconverted.
                Type tp = typeof(Object);

                // A public property on the target always wins and receives the value converted to
                // its own type.
                System.Reflection.PropertyInfo spi = result.GetType().GetProperty(LastName);
                if (spi != null) { spi.SetValue(result, Alnotor.DataCollection.Convertion.Convert(value, spi.PropertyType), null); return; }
                Alnotor.Warehouse.FieldValueCollection coll = null;
                // Branches are tried in order, so the first matching type decides how the field is
                // written.
                if (result is Alnotor.Warehouse.Document)
                {
                    coll = (result as Alnotor.Warehouse.Document).Fields;
                    if (documentType != null)
                    {
                        Alnotor.Warehouse.FieldInfo fi = documentType.Fields.FindByFieldName(LastName);
                        if (fi == null) throw new MissingMemberException(LastName);
                        tp = Alnotor.Warehouse.FieldInfo.GetTypeFromTypeCode(fi.FieldType);
                    }
                }
                else if (result is Alnotor.Warehouse.PackedProduct)
                {
                    coll = (result as Alnotor.Warehouse.PackedProduct).Fields;
                }
                else if (result is Alnotor.Warehouse.DocumentItem) // поиск в колонках документа
                {
                    Alnotor.Warehouse.DocumentItem dr = result as Alnotor.Warehouse.DocumentItem;
                    // Writing a column of a DocumentItem reads DocumentType.Columns, so
                    // DocumentType must be set for this case.
                    Alnotor.Warehouse.FieldInfo fi = documentType.Columns.FindByFieldName(LastName);
                    if (fi == null) throw new MissingFieldException(result.GetType().FullName + "." + LastName);
                    coll = dr.Fields;
                    tp = Alnotor.Warehouse.FieldInfo.GetTypeFromTypeCode(fi.FieldType);
                }
                else
                    if (result is Alnotor.Warehouse.DocumentItemCollection)
                    {
                        // A column known to the document type is written converted to the column's
                        // type across the collection; otherwise the name must be a public property
                        // of DocumentItem and the value is passed unconverted.
                        if (documentType != null && documentType.Columns.Contains(LastName))
                        {
                            tp = Alnotor.Warehouse.FieldInfo.GetTypeFromTypeCode(documentType.Columns[LastName].FieldType);
                            (result as Alnotor.Warehouse.DocumentItemCollection).SetFieldValue(LastName,
                                Alnotor.DataCollection.Convertion.Convert(value, tp));
                            return;
                        }
                        else if (typeof(Alnotor.Warehouse.DocumentItem).GetProperty(LastName) == null) throw new MissingFieldException(LastName); // нет такого свойства
                        (result as Alnotor.Warehouse.DocumentItemCollection).SetFieldValue(LastName, value); // вызов растянутого на случай, если коллекция пустая
                        return;
                    }
                    else
                        if (result is Alnotor.Warehouse.IExpandable)
                        {
                            tp = null;
                            coll = (result as Alnotor.Warehouse.IExpandable).Fields;
                        }

                // The target has no property and no field collection, so the member cannot be
                // written.
                if (coll == null) throw new MissingMemberException(result.GetType().FullName + "." + LastName);
                Alnotor.Warehouse.FieldValue fvv = coll.FindByFieldName(LastName);
                // An absent field is added and an existing one is overwritten; the value is
                // converted unless the type is null.
                if (tp == null)
                {
                    if (fvv == null) coll.Add(LastName, value); else
                    coll[LastName] = value;
                }
                else
                {
                    
                    if (fvv == null) coll.Add(LastName, Alnotor.DataCollection.Convertion.Convert(value, tp)); else
                        coll[LastName] = Alnotor.DataCollection.Convertion.Convert(value, tp);
                }
            }
            catch (Exception) { throw; }

        }
       
        /// <summary>
        /// Used only by SetTemplateValue to look up field and column types.
        /// </summary>
        private Alnotor.Warehouse.DocumentType documentType;// Текущий тип документа
        /// <summary>
        /// Matches dotted chains of word characters; because \w includes digits, number literals
        /// such as "3.5" match too and are skipped by CalcValue.
        /// </summary>
        private static Regex regex = new Regex(@"(\w+\.)*\w+", RegexOptions.Singleline);

    }
}
