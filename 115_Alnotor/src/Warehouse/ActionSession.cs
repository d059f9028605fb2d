/*
 * Keeps a session's named values and acts as the ILocalScope through which compiled expressions
 * and text templates read and write variables, object properties and functions. Values live in a
 * case-insensitive table per instance, beside a static table shared by every instance.
 * GetVariableValue looks a name up in this order: fixed built-in names, then data tables, then the
 * instance table, then the shared table. Names wrapped in braces are treated as expressions. Reads
 * of them go through FindTemplateValue, which parses and evaluates them against this session, and
 * writes go through SetTemplateValue, which compiles an assignment. ActiveSession creates one
 * instance on first use and installs it as the default expression scope.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
using MultiLang;
using Environment = Alnotor.Warehouse.Environment;
using ExpressionsParser = Alnotor.Parsing.Parsers.ExpressionsParser;
using TemplatesParser = Alnotor.Parsing.Parsers.TemplatesParser;

namespace Alnotor.Warehouse
{
	// Session context holding various objects such as DOCUMENT, PARAMETERS, etc.
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ActionSession : ILocalScope
	{
		ArrayList errorList = null;

		/// <summary>
		/// Created on the first read of ActiveSession and never reset by this class. The
		/// constructor is internal, so other assemblies reach a session through that property.
		/// </summary>
		private static ActionSession activeSession;
		IDebuggerAssignAction debuggerAssignAction = null;

		/// <summary>
		/// Shared by all sessions. Only SetGlobalValue writes it, and GetVariableValue consults it
		/// as the last fallback, after the instance table. Keys match ordinally ignoring case, so
		/// "Rate" and "RATE" are one entry.
		/// </summary>
		private static Hashtable globalVals = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));

		public ArrayList ErrorList
		{
			get { return this.errorList; }
			set { this.errorList = value; }
		}

		public IDebuggerAssignAction DebuggerAssignAction
		{
			get { return this.debuggerAssignAction; }
			set { this.debuggerAssignAction = value; }
		}

		IDebuggerAssignAction ILocalScope.DebuggerAssignAction
		{
			get { return this.debuggerAssignAction; }
		}

		internal ActionSession()
		{
		}

		public static ActionSession ActiveSession
		{
			get
			{
				if (activeSession == null)
				{
					activeSession = new ActionSession();

					// The new instance also becomes CompiledExpression.DefaultLocalScope. Later
					// reads return the cached instance without touching that setting again.
					CompiledExpression.DefaultLocalScope = activeSession;
				}

				return activeSession;
			}
		}

		/// <summary>
		/// Per-instance variable table, matched with invariant culture ignoring case. The indexer,
		/// Contains, SetWithoutEvent and GetVariableValue read it, and SetTemplateValue parks its
		/// value here under "__value__".
		/// </summary>
		private Hashtable sessionObjects = Hashtable.Synchronized(new Hashtable(StringComparer.InvariantCultureIgnoreCase));

		public Document Document { get; set; }

		/// <summary>
		/// Удобный интерфейс, позволяющий получить доступ к установленным в сессиии значениям
		/// </summary>
		public object this[string name]
		{
			get
			{
				// A braced name such as "{Document.Number}" is evaluated as an expression, with
				// the literal check skipped. Any other name is a plain table read: it returns null
				// when the name is absent and does not consult the built-in names or the shared
				// table that GetVariableValue uses.
				if (name.StartsWith("{") && name.EndsWith("}"))
					return this.FindTemplateValue(name, true);
				else
					return sessionObjects[name];
			}
			set { this.SetWithoutEvent(name, value); }
		}

		/// <summary>
		/// Метод изменяет переменную сессии так, чтобы не вызывалось событие установки значения, если оно не задано.
		/// </summary>
		/// <param name="name">Название переменной сессии.</param>
		/// <param name="value">Значение переменной.</param>
		/// <returns>Возвращает, было ли фактическое изменение значения или нет</returns>
		internal bool SetWithoutEvent(string name, object value)
		{
			// A braced name becomes an assignment through SetTemplateValue, and the method then
			// reports a change without comparing anything.
			if (name.StartsWith("{") && name.EndsWith("}"))
			{
				this.SetTemplateValue(name, value);
				return true;
			}
			else
			{
				object prevValue = sessionObjects[name];
				// On object, != compares references. Two separately boxed equal values, such as
				// setting the int 5 twice, therefore count as a change and are stored again, while
				// passing the very same instance returns false.
				if (prevValue != value)
				{
					sessionObjects[name] = value;
					// The replaced value is disposed only when no other key still holds it, and
					// this is checked after the new value is stored. If "A" and "B" refer to one
					// disposable, overwriting "A" leaves it alive. Exceptions from Dispose are
					// swallowed so the assignment still succeeds.
					if (prevValue != null && prevValue is IDisposable && !this.sessionObjects.ContainsValue(prevValue))
						try
						{
							((IDisposable)prevValue).Dispose();
						}
						catch { }
					return true;
				}
				else
					return false;
			}
		}

		/// <summary>
		/// Проверка наличия переменной в сессии
		/// </summary>
		public bool Contains(string name)
		{
			// Checks only the instance table. Built-in names, table names and shared global values
			// report false here even though GetVariableValue can resolve them.
			return sessionObjects.ContainsKey(name);
		}

		/// <summary>
		/// Получение объекта из сессии по строковому пути
		/// </summary>
		public object FindTemplateValue(string name)
		{
			// Without the guarantee, the leading-character check in _FindTemplateValue may return
			// the input text unchanged.
			return this.FindTemplateValue(name, false);
		}

		/// <summary>
		/// Получение объекта из сессии по строковому пути
		/// </summary>
		public object FindTemplateValue(string name, bool expressionGuaranteed)
		{
			object value = this._FindTemplateValue(name, expressionGuaranteed);
			return value;
		}

		/// <summary>
		/// Получение объекта из сессии по строковому пути
		/// </summary>
		public object _FindTemplateValue(string name, bool expressionGuaranteed)
		{
			// Every failure, whether in parsing, compiling or evaluating, is logged and turned
			// into null. Callers therefore cannot tell an error from an expression that evaluates
			// to null.
			try
			{
				if (string.IsNullOrEmpty(name))
					return null;

				// Этот блок - эвристический: чтобы на вход не принимались простые числа и строки, не заключённые в шаблонные скобки
				if (!expressionGuaranteed)
				{
					// Skips leading whitespace and looks at the first real character. A "{" lets
					// parsing continue; anything else returns the text itself as a literal, so
					// "42" or "abc" come back as those strings. A name made only of whitespace
					// leaves the loop and is parsed.
					for (int i = 0; i < name.Length; i++)
					{
						if (Char.IsWhiteSpace(name[i]))
							continue;
						if (name[i] == '{')
							break;
						return name;
					}
				}

				if (String.Equals(name, "{null}", StringComparison.OrdinalIgnoreCase))
					return null;
				else if (String.Equals(name, "{empty}", StringComparison.OrdinalIgnoreCase))
					return String.Empty;

				CodeItem exprCode;
				// Only a string whose very first and last characters are braces is parsed as a
				// template, taking its first top-level "expr" item. Anything else, including "
				// {x}" with leading spaces, is handed whole to the expression parser.
				if (name[0] == '{' && name[name.Length - 1] == '}')
					exprCode = TemplatesParser.Parse(name).Body.FindFirstShallow("expr");
				else
					exprCode = ExpressionsParser.Parse(name).Body;

				CompiledExpression compiled = CompiledExpression.Compile(exprCode);
				object exprValue = compiled.Evaluate(this);
				return exprValue;
			}
			catch (Exception e)
			{
				Log.Write("ActionSession.FindTemplateValue(" + name + "):", e);

				return null;
			}
		}

		/// <summary>
		/// Метод для обработки шаблонов.
		/// </summary>
		public string ProcessTemplateToString(string template)
		{
			return this.ProcessTemplate(template).ToFormattedString();
		}

		/// <summary>
		/// Метод для обработки шаблонов.
		/// При ошибке парсинга, пишет её в лог и при этом возвращает строку с ошибкой
		/// </summary>
		public TextBlock ProcessTemplate(string template)
		{
			// With a second bool argument, C# overload resolution prefers ProcessTemplate(string,
			// bool removeUnnecessarySymbols) over the overload whose fTrim has a default. This
			// call therefore refreshes against this session and trims, rather than taking the
			// fParseNewLines path.
			return this.ProcessTemplate(template, true);
		}

		/// <summary>
		/// Метод для обработки шаблонов.
		/// В данном методе нет такого упрощения, как определение заключённых в скобки выражений. Любой текст будет считаться шаблоном.
		/// </summary>
		public TextBlock ProcessTemplate(string template, bool fParseNewLines, bool fTrim = true)
		{
			return this.ProcessTemplate(null, template, fParseNewLines, fTrim);
		}

		/// <summary>
		/// Метод для обработки шаблонов.
		/// При ошибке парсинга, пишет её в лог и при этом возвращает строку с ошибкой
		/// </summary>
		public TextBlock ProcessTemplate(object source, string template, bool fParseNewLines, bool fTrim)
		{
			try
			{
				TextBlock result = TextBlock.Parse(template, fParseNewLines, fTrim);
				// Unlike the removeUnnecessarySymbols path, Refresh gets only the source here, not
				// this session.
				result.Refresh(source);
				return result;
			}
			catch (Exception e)
			{
				Log.Write("ActionSession.ProcessTemplate(" + template + "):", e);
				// On any failure the caller still gets a TextBlock holding a translated error
				// text, so no exception leaves this method.
				return TextBlock.Parse("template processing error".TR());
			}
		}

		public TextBlock ProcessTemplate(string template, bool removeUnnecessarySymbols)
		{
			return this.ProcessTemplate(null, template, removeUnnecessarySymbols);
		}

		/// <summary>
		/// Метод для обработки шаблонов.
		/// При ошибке парсинга, пишет её в лог и при этом возвращает строку с ошибкой.
		/// </summary>
		public TextBlock ProcessTemplate(object source, string template, bool removeUnnecessarySymbols)
		{
			try
			{
				TextBlock result = TextBlock.Parse(template);
				// Refresh receives both the source and this session, and trimming runs afterwards
				// only when requested.
				result.Refresh(source, this);
				if (removeUnnecessarySymbols)
					result.Trim();
				return result;
			}
			catch (Exception e)
			{
				Log.Write("ActionSession.ProcessTemplate(" + template + "):", e);
				return TextBlock.Parse("template processing error".TR());
			}
		}

		public void EvaluateCode(string code)
		{
			if (code == null) return;

			try
			{
				// First attempt: strip surrounding whitespace and braces, then compile and run the
				// text as a single expression, so "{x = 1}" becomes "x = 1". The expression runs
				// without a scope argument.
				string stripped = code.Trim().TrimStart('{').TrimEnd('}');
				CompiledExpression ce = CompiledExpression.Compile(stripped);
				ce.Evaluate();
				return;
			}
			catch
			{
			}

			// Reached only when the expression attempt threw for any reason. The original,
			// unstripped text is then compiled as a code block, and errors from this step
			// propagate to the caller.
			CompiledCode cc = CompiledCode.Compile(code);
			cc.Evaluate();
		}

		public object EvaluateExpression(string expression)
		{
			return EvaluateExpression(expression, false);
		}

		public object EvaluateExpression(string expression, bool fDoNotDebug)
		{
			try
			{
				object value = null;

				// Braces and outer whitespace are removed, so "{a + b}" and "a + b" evaluate
				// alike. A null expression is passed to Compile unchanged.
				if (expression != null)
					expression = expression.Trim().TrimStart('{').TrimEnd('}');

				CompiledExpression ce = CompiledExpression.Compile(expression);
				value = ce.Evaluate();
				return value;
			}
			catch (Exception e)
			{
				Log.Write(string.Format("ActionSession.EvaluateExpression({0}):", expression), e);
				// Unlike FindTemplateValue, errors are logged and then rethrown, so callers such
				// as DocumentQuery.SelectLines see the failure.
				throw;
			}
		}

		/// <summary>
		/// Задание значения переменной-объекта.
		/// </summary>
		/// <param name="name">Путь к переменной</param>
		/// <param name="value">значение переменной</param>
		public void SetTemplateValue(string name, object value)
		{
			try
			{
				if (name == null || name.Length == 0)
					throw new ArgumentException("The path cannot be empty or null.".TR());

				if (String.Equals(name, "{null}", StringComparison.OrdinalIgnoreCase))
					throw new ArgumentException("The {null} value cannot be changed.".TR());

				// Only the outer braces are removed. "{Document.Number}" becomes
				// "Document.Number", which then forms the assignment "Document.Number =
				// __value__".
				if (name[0] == '{' && name[name.Length - 1] == '}')
					name = name.Substring(1, name.Length - 2);

				// The value reaches the assignment through a session variable rather than as text
				// in the expression, so any object can be assigned. The entry stays in the table
				// afterwards, and it is written directly, so SetWithoutEvent's disposal of the
				// previous value does not apply.
				sessionObjects["__value__"] = value;

				CompiledExpression.Compile(name + " = __value__").Evaluate(this);
			}
			catch (Exception e)
			{
				Log.Write(string.Format("ActionSession.SetTemplateValue({0}, {1}):", name, value), e);
				throw;
			}
		}

		public virtual object GetVariableValue(string name)
		{
			// Built-in names, matched after lower-casing, take priority over anything stored in
			// the session or global tables, so a session entry named "Document" is never returned
			// here. Only "item" and "selectedproduct" are read from the instance table.
			switch (name.ToLowerInvariant())
			{
				case "item":
				case "selectedproduct":
					return this.sessionObjects[name];
				case "document":
					return this.Document;
				case "unknownproduct":
					return ServerProductsList.UnknownProduct;
				case "currentdate":
					return DateTime.Now;
				case "warehouses":
					return Environment.Instance.Warehouses;
				case "go":
					return GO.GetGO();
				case "math":
					return MathOps.GetMath();
				case "empty":
					return string.Empty;
				case "null":
					return null;
				case "true":
					return true;
				case "false":
					return false;
				case "products":
					return ProductsBook.InternalProducts;
			}

			// A name that matches a configured document table yields a table accessor from the
			// storage connector, again ahead of session values.
			DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(name);
			if (tableInfo != null)
				return StorageConnector.Instance.GetTableAccessor(name);

			// The last two steps are the instance table, then the shared global table. A name
			// found in neither yields null rather than an error, because Hashtable returns null
			// for missing keys.
			if (sessionObjects.ContainsKey(name))
				return sessionObjects[name];
			else
				return globalVals[name];
		}

		public virtual void SetVariableValue(string name, object value)
		{
			// Writes go through the indexer. A braced name becomes a template assignment, and a
			// plain name is stored by SetWithoutEvent, including its disposal of a replaced value.
			this[name] = value;
		}

		public virtual object GetPropertyValue(object obj, string propertyName)
		{
			if (obj == null)
				return null;

			// Brace characters anywhere in the name are removed, so "{Price}" and "Price" address
			// the same member.
			if (propertyName.IndexOfAny(new[] { '{', '}' }) != -1)
				propertyName = propertyName.Replace("{", "").Replace("}", "");

			try
			{
				if (obj is IExpandable)
					return ((IExpandable)obj).GetField(propertyName);
				return Alnotor.Reflection.GetPropertyValue(obj, propertyName);
			}
			catch
			{
				// Any exception from the lookup becomes null only when the object's type, or a
				// base type, carries IgnoreMissingMemberExceptionsAttribute. Otherwise it is
				// rethrown.
				object[] ignoreAttributes = obj.GetType().GetCustomAttributes(typeof(IgnoreMissingMemberExceptionsAttribute), true);
				if (ignoreAttributes != null && ignoreAttributes.Length != 0)
					return null;
				throw;
			}
		}

		public virtual void SetPropertyValue(object obj, string propertyName, object value)
		{
			if (propertyName.IndexOfAny(new[] { '{', '}' }) != -1)
				propertyName = propertyName.Replace("{", "").Replace("}", "");

			// The order of these checks decides the write path: Expandable first, then
			// IExpandable, then DocumentItemCollection, then plain reflection.
			if (obj is Expandable)
			{
				Expandable exp = (Expandable)obj;
				// Documents and document items may only have existing fields written, and a
				// missing one raises MissingFieldException naming the type and field. Other
				// Expandable objects reach SetField without this check.
				if (obj is Document)
				{
					if (!exp.ContainsField(propertyName))
						throw new MissingFieldException(string.Format("When writing a value on the path '{0}', the field '{1}' was not found.".TR(), "", obj.GetType().FullName + "." + propertyName));
				}
				else if (obj is DocumentItem)
				{
					if (!exp.ContainsField(propertyName))
						throw new MissingFieldException(string.Format("When writing a value on the path '{0}', the field '{1}' was not found.".TR(), "", obj.GetType().FullName + "." + propertyName));
				}

				((Expandable)obj).SetField(propertyName, value);
			}
			else if (obj is IExpandable)
			{
				((IExpandable)obj).SetField(propertyName, value);
			}
			else if (obj is DocumentItemCollection)
			{
				DocumentItemCollection col = (DocumentItemCollection)obj;

				// A collection write is accepted only when DocumentItem has a public property of
				// that name, ignoring case. It is then applied through the collection's
				// SetFieldValue.
				if (typeof(DocumentItem).GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public) == null)
				{
					throw new MissingFieldException(string.Format("When writing a value on the path '{0}', the field '{1}' was not found.".TR(), string.Empty, obj.GetType().FullName + "." + propertyName));
				}

				((DocumentItemCollection)obj).SetFieldValue(propertyName, value);
			}
			else
			{
				// Non-public properties are found here, but the write happens only when a public
				// setter exists. Otherwise, or when no such property exists, the call silently
				// does nothing. The value is first converted to the property's type.
				PropertyInfo prop = obj.GetType().GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

				if (prop != null && prop.CanWrite && prop.GetSetMethod(false) != null)
				{
					prop.SetValue(obj, Convertion.Convert(value, prop.PropertyType), null);
				}
			}
		}

		/// <summary>
		/// Result of the CDATA function: it joins the string form of every non-null argument and
		/// exposes it as DisplayedText. For example ("a", null, 5) gives "a5", and a null argument
		/// array gives an empty text.
		/// </summary>
		class CDATA
		{
			public CDATA(object[] args)
			{
				if (args == null)
					text = string.Empty;
				else
				{
					StringBuilder sb = new StringBuilder();
					foreach (object arg in args)
						if (arg != null)
							sb.Append(arg);
					text = sb.ToString();
				}
			}

			string text;
			public string DisplayedText
			{
				get { return text; }
			}
		}

		public virtual object InvokeFunction(string name, object[] args)
		{
			if (String.Equals(name, "CDATA", StringComparison.OrdinalIgnoreCase))
			{
				return new CDATA(args);
			}

			MethodInfo method = null;
			try
			{
				// Any public method of the runtime type, instance or static, can be called by name
				// ignoring case. GetMethod throws AmbiguousMatchException when several overloads
				// match.
				method = GetType().GetMethod(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			}
			catch (AmbiguousMatchException)
			{
				// Several public overloads share this name; let the default binder pick one by the arguments.
				return GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, this, args);
			}
			if (method == null)
			{
				throw new MissingMethodException("unknown function '".TR() + name + "'");
			}

			// Arguments are passed as they are, so a count or type mismatch surfaces as a
			// reflection exception. Exceptions thrown inside the method arrive wrapped in
			// TargetInvocationException.
			return method.Invoke(this, args);
		}

		/// <summary>
		/// Задание глобального значения, доступного во всех сессиях независимо от смены документов.
		/// </summary>
		public static void SetGlobalValue(string key, object val)
		{
			// The value becomes visible to every session through GetVariableValue, but only where
			// no built-in name, table name or session variable of the same name takes precedence.
			globalVals[key] = val;
		}
	}
}
