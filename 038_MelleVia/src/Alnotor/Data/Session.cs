/*
 * Holds one application-wide store of named values and evaluates brace templates and expressions
 * against it. Text goes through the templates or expressions parser, becomes a code tree, is
 * compiled by CompiledExpression, and is then evaluated with the session as scope, so expressions
 * read and write session values through GetVariableValue, SetVariableValue and call session
 * methods through InvokeFunction. Writes through the indexer, Remove and ClearSession raise
 * ValueChanged, while SetWithoutEvent and the internal TemplateValue slot do not. One static math
 * object, created in the static constructor, does the arithmetic for SUM and formatting bindings.
 */
using System;
using System.Collections;
using System.Reflection;
using Alnotor.Data;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Tasks;
using Alnotor.Warehouse;
using Alnotor.ZalvaVik;
namespace Alnotor.Data
{
    public class Session : ILocalScope
    {
        private Hashtable sessionObjects;
        /// <summary>
        /// Created on first read of ActiveSession; the private constructor makes this the only way
        /// to get an instance.
        /// </summary>
        private static Session activeSession;
        public static Session ActiveSession
        {
            get { if (activeSession == null) { activeSession = new Session(); } return activeSession; }
        }

        public object this[string name]
        {
            get { return sessionObjects[name]; }
            set
            {
                // The check uses object ==, so it compares references: assigning a second boxed 5
                // over an existing boxed 5 still counts as a change and fires the event.
                if (sessionObjects[name] == value) { return; }
                sessionObjects[name] = value;
                if (ValueChanged == null) { return; }
                ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stores a value without raising ValueChanged, as SUM does for each item it visits.
        /// </summary>
        internal void SetWithoutEvent(string name, object value)
        {
            sessionObjects[name] = value;
        }
        public bool Contains(string name)
        {
            return sessionObjects.ContainsKey(name);
        }
        public event EventHandler ValueChanged;
        private Session()
        {
            sessionObjects = new Hashtable();
        }
        public void ClearSession()
        {
            sessionObjects.Clear();
            if (ValueChanged == null) { return; }
            ValueChanged(this, EventArgs.Empty);
        }
        public void Remove(string name)
        {
            sessionObjects.Remove(name);
            if (ValueChanged == null) { return; }
            ValueChanged(this, EventArgs.Empty);
        }

        private DocumentType documentType;

        public DocumentType DocumentType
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
        /// The shared math object is built once per type, before any instance exists, so every call
        /// to SUM and each bind evaluation uses the same IMath.
        /// </summary>
        static Session() { math = new Alnotor.ZalvaVik.Math(); }

        public object FindTemplateValue(string name) { return FindTemplateValue(name, false); }

        /// <summary>
        /// Returns null for empty names, for a lone quote, and for any parse or evaluation error
        /// (which is logged); a pair of quotes gives an empty string.
        /// </summary>
        public object FindTemplateValue(string name, bool expressionGuaranteed)
        {
            object result;
            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    bool isPlainText = false;
                    if (!expressionGuaranteed)
                    {
                        int index = 0;
                        for (; index < name.Length; ++index)
                            if (!char.IsWhiteSpace(name[index])) { break; }
                        // Plain text is anything whose first non-blank character is not a brace: "
                        // abc" gives index 2, 'a' is not '{', so "  abc" is returned as is. A name
                        // made only of blanks leaves index at the length, so it is evaluated as an
                        // expression.
                        isPlainText = index < name.Length && name[index] != '{';
                    }
                    if (isPlainText)
                    { result = name; }
                    else if (name == "\"")
                    { result = null; }
                    else if (name == "\"\"")
                    { result = ""; }
                    else
                    {
                        CodeItem code;
                        // Only a name that starts and ends with braces goes through the templates
                        // parser, and just its first variable item is compiled; anything else,
                        // including plain text when expressionGuaranteed is true, is parsed as a
                        // bare expression.
                        if (name[0] == '{' && name[name.Length - 1] == '}')
                        { code = (CodeItem)((CodeItem)Parsers.TemplatesParser.Parse(name).Body).FindFirstShallow("variable"); }
                        else
                        { code = (CodeItem)Parsers.ExpressionsParser.Parse(name).Body; }
                        result = CompiledExpression.Compile(code).Evaluate(this);
                    }
                }
                else { result = null; }
            }
            catch (Exception ex) { Log.Write("Invalid template \"" + name + "\"", ex); result = null; }
            return result;
        }
        public void SetTemplateValue(string name, object value)
        {
            try
            {
                if (string.IsNullOrEmpty(name)) { throw new ArgumentException(LR.Get("Name can not be null or empty.")); }
                if (name == "\"") { throw new ArgumentException(LR.Get("Name is not valid.")); }
                // "{a.b}" becomes "a.b", which is then compiled as the assignment "a.b =
                // TemplateValue".
                if ((name[0] == '{' && name[name.Length - 1] == '}'))
                { name = name.Substring(1, name.Length - 2); }
                // The value travels to the expression through the session slot TemplateValue,
                // written without an event; unlike FindTemplateValue, errors are logged and then
                // rethrown.
                sessionObjects["TemplateValue"] = value;
                CompiledExpression.Compile(name + " = TemplateValue").Evaluate(this);
            }
            catch (Exception ex) { Log.Write(string.Format("Can not set template \"{0}\" to {1}", name, value), ex); throw; }
        }


        /// <summary>
        /// Text with no brace is returned unchanged, empty input gives an empty string, and any
        /// failure gives the text "{Invalid template}" instead of an exception.
        /// </summary>
        public object ProcessTemplate(string template)
        {
            object result;
            try
            {
                if (!string.IsNullOrEmpty(template))
                {
                    if (template == "\"") { result = ""; }          //уловка для правильного биндинга
                    else if (template == "\"\"") { result = ""; }
                    else if (template.IndexOfAny(new char[] { '{', '}' }) != -1)
                    {
                        Code code = (Code)Parsers.TemplatesParser.Parse(template);
                        result = ParseCodeItem((CodeItem)code.Body);
                    }
                    else { result = template; }
                }
                else { result = ""; }
            }
            catch (Exception ex) { Log.Write("Invalid template \"" + template + "\"", ex); result = "{Invalid template}"; }
            return result;
        }
        /// <summary>
        /// Turns a parsed template tree into a value: container items with one child pass that
        /// child's result through unchanged, containers with several children are joined into one
        /// string, bind items are evaluated, and leaves give back their source text.
        /// </summary>
        private object ParseCodeItem(CodeItem codeItem)
        {
            object result;
            try
            {
                if (codeItem.GrammarItem.ReferenceName == "variable" ||
                    (codeItem.GrammarItem.ReferenceName == "index" && codeItem.ChildItems.Count > 1) ||
                    codeItem.GrammarItem.ReferenceName == "string")
                {
                    if (codeItem.ChildItems.Count == 1) { result = ParseCodeItem(codeItem.ChildItems[0]); }
                    else
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        foreach (CodeItem ci in codeItem.ChildItems) { sb.Append(ParseCodeItem(ci)); }
                        result = sb.ToString();
                    }
                }
                else if (codeItem.GrammarItem.ReferenceName == "bind")
                {
                    object childItem = codeItem.FindFirstShallow("variable");
                    CodeItem formatItem = (CodeItem)codeItem.FindFirstShallow("index");
                    // Evaluated with the default global scope and the shared math object, unlike
                    // FindTemplateValue, which passes only the session.
                    object value = CompiledExpression.Compile((CodeItem)childItem).Evaluate(this, CompiledExpression.DefaultGlobalScope, math);
                    // A format is applied only when an index item exists, the value is neither
                    // null nor an empty string, and the format item itself resolves to a string;
                    // in every other case the raw value is returned.
                    if (formatItem == null) { result = value; }
                    else if (value == null) { result = value; }
                    else if (value is string && (value as string) == "") { result = ""; }
                    else
                    {
                        object format = ParseCodeItem(formatItem);
                        if (format is string) { result = Formatter.Format((string)format, value); }
                        else { result = value; }
                    }
                }
                else if (codeItem.ChildItems.Count == 1) { result = ParseCodeItem(codeItem.ChildItems[0]); }
                else
                {
                    string codeString = codeItem.GetCode();
                    if (codeString.IndexOf("\"") != -1)
                    { codeString = codeString.Replace("\"", "{"); }
                    if (codeString.IndexOf("{") != -1)
                    { codeString = codeString.Replace("{", "{"); }

                    result = codeString;
                }
            }
            catch (Exception) { result = "{Invalid template}"; }
            return result;
        }


        private static IMath math;
        /// <summary>
        /// Starts from null and folds each item's result into it with math.Add, so an empty
        /// collection gives null. Each item is placed under "math.CurrentItem" in the active
        /// session before itemExpr is processed, which lets the template refer to it.
        /// </summary>
        public object SUM(IEnumerable collection, string itemExpr)
        {
            object result = null;
            IEnumerator list = collection.GetEnumerator();
            try
            {
                while (list.MoveNext())
                {
                    object item = list.Current;
                    ActiveSession.SetWithoutEvent("math.CurrentItem", item);
                    object v = ActiveSession.ProcessTemplate(itemExpr);
                    result = math.Add(result, v);
                }
            }
            finally
            {
                // The enumerator is disposed in finally so it is released even when a template or
                // Add throws.
                IDisposable disposable = list as IDisposable;
                if (disposable != null) { disposable.Dispose(); }
            }
            return result;
        }


        public object IF(bool condition, object o1, object o2) { if (!condition) { return o2; } return o1; }

        public object GetVariableValue(string name)
        {
            return sessionObjects[name];
        }
        public void SetVariableValue(string name, object value)
        {
            // Braces are stripped, so "{total}" and "total" set the same key; the write goes
            // through the indexer and can raise ValueChanged.
            if (name.IndexOfAny(new char[] { '{', '}' }) != -1)
            { name = name.Replace("{", "").Replace("}", ""); }
            this[name] = value;
        }

        /// <summary>
        /// Expressions call functions by method name on the session, such as SUM or IF; the
        /// arguments must match that method's parameters, and an unknown name raises
        /// MissingMethodException.
        /// </summary>
        public object InvokeFunction(string name, object[] args)
        {
            MethodInfo mi = this.GetType().GetMethod(name);
            if (mi == null) { throw new MissingMethodException("Function " + name + " does not exist."); }
            return mi.Invoke(this, args);
        }

    }
}
