/*
 * Defines scenario actions that run against an ActionSession: an assignment that turns its
 * settings into code text and evaluates it, a message baloon, session clearing and a true/false
 * branch, plus a combo box display item and a keyed integer counter collection. Each action's
 * Begin calls base.Begin, works through Session and normally ends with OnFinished; ConditionAction
 * passes the chosen direction to OnFinished. AssignAction and ConditionAction also expose Execute
 * for synchronous use, which returns an ActionEventArgs naming the next direction. AssignAction
 * builds its code string once, caches it, and shares Session.ErrorList with the evaluator only
 * while one evaluation runs.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using Alnotor.Execution;
using Alnotor.Parsing;
using Color = System.Drawing.Color;
using Form = Alnotor.CompactForms.Form;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Присваивание переменной в сессии
	/// </summary>
	public class AssignAction : Action, ISynchronousAction
	{
		/// <summary>
		/// Old-style settings: Source is the value text and Target the variable name.
		/// MakeExpression combines them and is used only when Expression is empty.
		/// </summary>
		private string source;
		private string target;
		/// <summary>
		/// New-style setting. When it is non-empty it takes priority over Source and Target.
		/// </summary>
		private string expression;

		public AssignAction()
		{
		}

		public string Source
		{
			get { return source; }
			set { source = value; }
		}

		public string Target
		{
			get { return target; }
			set { target = value; }
		}

		public string Expression
		{
			get { return expression; }
			set { expression = value; }
		}

		/// <summary>
		/// Cached code text passed to EvaluateCode. Execute rebuilds it only while it is null or
		/// empty, so settings changed after the first run are not picked up.
		/// </summary>
		private string expr;

		private void MakeExpressionNew()
		{
			// The "#=" marker splits the setting into a target on the left and a template on the
			// right. Without the marker, the whole text is used as code.
			var equalsSign = expression.IndexOf("#=");
			if (equalsSign == -1)
			{
				expr = expression;
				return;
			}

			// expr is null or empty here because Execute calls this only in that case. An empty
			// left side therefore leaves just the template call, with no assignment.
			var left = expression.Substring(0, equalsSign);
			if (!string.IsNullOrEmpty(left))
				expr = left + "=";

			var right = expression.Substring(equalsSign + 2);

			// Backslashes are escaped before quotes so the template becomes a valid string
			// literal. For example, "x#=Hi {n}" gives x=…ProcessTemplateToString("Hi {n}").
			expr = expr + "global::Alnotor.Warehouse.Compact.ActionSession.ActiveSession."
			                 + "ProcessTemplateToString(\"" + right.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\")";
		}

		private void MakeExpression()
		{
			expr = null;
			if (this.source == null)
				return;

			string val;
			int pos = 0;
			// Finds the first non-whitespace character. For a blank Source, pos ends equal to
			// Length and the final quoted-literal branch is taken.
			while (pos < source.Length)
			{
				if (!Char.IsWhiteSpace(source[pos]))
					break;
				pos++;
			}

			//если фраза начинается с скобки и заканчивается скобкой и внутри нет других скобок,
			//то выражение рассматривается как выражение кода и берется без скобок
			if (pos < source.Length - 1
				&& source[pos] == '{'
				&& source.EndsWith("}")
				&& !ContainsFormat(source)
				&& source.IndexOf('{', pos + 1) == -1
				&& source.IndexOf('}', pos + 1) == source.Length - 1)
			{
				// Only a single brace pair reaches this branch, such as "  {a + b}", with pos 2,
				// giving "a + b". A format colon such as "{x:N2}" sends the text to the template
				// branch instead.
				val = source.Substring(pos + 1, source.Length - pos - 2);
			}
			else if (pos < source.Length && source[pos] == '\"')
			{
				// Text that starts with a quote is taken as an already-written literal or
				// expression, unchanged.
				val = source;
			}
			else if (source.IndexOf('{', pos) != -1)
			{
				// Braces that are not a single whole-text pair mean template placeholders. The
				// text is evaluated at run time through the active session.
				val = @"global::Alnotor.Warehouse.Compact.ActionSession.ActiveSession." +
				      @"ProcessTemplateToString(""" + source.Replace("\\", "\\\\").Replace("\"", "\\\"") + @""")";
			}
			else
			{
				// Plain text becomes a string literal, with only the quotes escaped.
				val = '\"' + source.Replace("\"", "\\\"") + '\"';
			}

			string name = "";
			if (this.target != null)
				name = this.target.Trim();
			if (string.IsNullOrEmpty(name))
			{
				expr = val;
				return;
			}

			// The target may be written in braces, as "{Var}", and is then used as the bare name
			// Var.
			if (name.StartsWith("{") && name.EndsWith("}"))
				name = name.Substring(1, name.Length - 2);

			expr = name + " = " + val;
		}

		/// <summary>
		/// Returns true when any single colon appears, since that marks a format specifier. "::"
		/// pairs, as in "global::", are skipped two characters at a time: "a::b" gives false,
		/// "x:N2" gives true, and a trailing ":" gives true.
		/// </summary>
		private bool ContainsFormat(string expr)
		{
			int start = 0;
			do
			{
				int colon = expr.IndexOf(':', start);
				if (colon == -1)
					return false;
				if (colon == expr.Length - 1)
					return true;
				if (expr[colon + 1] != ':')
					return true;
				start = colon + 2;
			} while (start < expr.Length);
			return false;
		}

		/// <summary>
		/// Only a CriticalException leaves Begin. Other failures are logged, and the scenario
		/// continues through OnFinished.
		/// </summary>
		public override void Begin()
		{
			try
			{
				base.Begin();
				Execute(Session);
			}
			catch (Exception ex)
			{
				Log.Write("AssignAction.Begin " + expr, ex);
				if (ex is CriticalException)
					throw;
			}
			OnFinished();
		}

		protected override void DisposeInternalResources()
		{
		}

		/// <summary>
		/// In debug mode this blocks the scenario thread on WaitErrorEvent until the debugger
		/// signals, then closes the message.
		/// </summary>
		private void DebugError(string error)
		{
			if (MainApp.IsDebug)
			{
				string err = @"Error in Debug!!!" + error;
				MainApp.Debugger.WriteToLog(err);
				Baloon.ShowErrorAnyway(LR.Get(@"An execution error occurred!\nSee the error information in the 'Debug Error' tab.\nAfter examining the values of the session variables to continue, press F5 or\n other actions to continue debugging."), 0);
				MainApp.Debugger.WaitErrorEvent();
				Baloon.CloseBaloon();
			}
		}

		/// <summary>
		/// Runs from Execute's finally block before ErrorList is cleared, so it sees only the
		/// errors from the last evaluation.
		/// </summary>
		private void WriteErrors()
		{
			ArrayList errors = Session.ErrorList;
			if (errors != null && errors.Count > 0)
			{
				Log.Write(string.Format(LR.Get("Errors in the Assignment Action Id='{0} Name='{1}' number of errors ='{2}'"),
					Id, Name, errors.Count));
				StringBuilder sb = null;
				if (MainApp.IsDebug)
					sb = new StringBuilder();
				foreach (Exception error in errors)
				{
					Log.Write(error);
					if (sb != null)
						sb.AppendLine(error.ToString());
				}
				if (sb != null)
					DebugError(sb.ToString());
			}
		}

		/// <summary>
		/// Выполнить действие
		/// </summary>
		/// <param name="session">Сессия</param>
		public ActionEventArgs Execute(ActionSession session)
		{
			// The code string is built lazily here on the first call, not in the setters.
			try
			{
				if (string.IsNullOrEmpty(expr))
				{
					if (!string.IsNullOrEmpty(expression))
					{
						MakeExpressionNew();
					}
					else
					{
						MakeExpression();
					}
				}
				if (!string.IsNullOrEmpty(expr))
				{
					// A fresh list is made so the evaluator records this run's errors apart from
					// earlier ones.
					Session.ErrorList = new ArrayList();
					AssignChange[] changes;
					if (IsInTestProccess())
					{
						changes = Session.EvaluateCode(expr, Session);
					}
					else
					{
						changes = Session.EvaluateCode(expr);
					}
					
					// The evaluator reports errors through the list rather than by throwing. A
					// critical one, even nested as an InnerException, is rethrown so that it stops
					// the scenario.
					foreach (var neErrorList in Session.ErrorList)
					{
						if (neErrorList is Exception)
						{
							FindAndRaiseCriticalException(neErrorList as Exception);
						}
					}

					// Each change reported by the evaluation is recorded against the session's
					// current document.
					if (changes != null)
					{
						foreach (var change in changes)
						{
							ChangesTrackingManager.SaveForDocument(Session.Document, change);
						}
					}
				}
			}
			catch (Exception ex)
			{
				var logType = Log.LogType.Error;

				// This one exact expression text is logged at debug level instead of as an error.
				if (expr == "СтрокаТекущегоТовара = СтрокиТекущегоТовара[0]")
				{
					logType = Log.LogType.DEBUG;

				}
				Log.Write(string.Format(LR.Get("Code execution error: {0}"), expr) , ex, logType);
				if (ex is CriticalException)
					throw;
			}
			finally
			{
				// Always runs. Errors are reported, the shared list is detached, and any debugger
				// window opened for this assignment is closed and released.
				WriteErrors();
				Session.ErrorList = null;
				if (Session.DebuggerAssignAction != null)
				{
					Session.DebuggerAssignAction.Close();
					Session.DebuggerAssignAction = null;
				}
			}
			return new ActionEventArgs(this.NextDirection);
		}

		/// <summary>
		/// Walks the InnerException chain recursively and throws the first CriticalException it
		/// finds. If there is none, it returns normally.
		/// </summary>
		private void FindAndRaiseCriticalException(Exception exc)
		{
			if (exc is CriticalException)
			{
				throw exc;
			}
			if (exc.InnerException != null)
			{
				FindAndRaiseCriticalException(exc.InnerException);
			}
		}
	}

	/// <summary>
	/// Действие показывающее сообщение
	/// </summary>
	public class BaloonAction : Action
	{
		private bool isError;
		private string text = "";
		private int seconds = 3;

		public BaloonAction()
		{
		}

		/// <summary>
		/// Изменят ли сессию данные
		/// </summary>
		public override bool IsModifyData
		{
			get { return false; }
		}

		/// <summary>
		/// True, если должно останавливаться выполнение сценария до окончания интерактивного
		/// действия
		/// </summary>
		public override bool Interactive
		{
			get
			{
				// The scenario waits for this action only when baloons are enabled and there is
				// text to show.
				if (Environment.UseBaloons && !string.IsNullOrEmpty(text))
					return true;
				else
					return false;
			}
		}

		public override void Begin()
		{
			try
			{
				base.Begin();
				var block = Session.ProcessTemplate(text);

				// Seconds are converted to milliseconds for the baloon calls; the default of 3
				// gives 3000.
				int time = seconds*1000;
				if (isError)
					Baloon.ShowError(block, time, Color.Crimson, Color.White, Session);
				else
				{
					AudioPlayer.PlayCell();
					Baloon.ShowBaloon(block, time, Color.LemonChiffon, Color.Black, Session);
				}
				OnFinished();
			}
			catch (Exception ex)
			{
				Log.Write("BaloonAction.Begin()", ex);
				// OnFinished is also called on failure, so a bad template never stalls the
				// scenario.
				OnFinished();
			}
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public int Seconds
		{
			get { return seconds; }
			set { seconds = value; }
		}

		public bool IsError
		{
			get { return isError; }
			set { isError = value; }
		}

		protected override void DisposeInternalResources()
		{
		}
	}

	/// <summary>
	/// Действие очистки сессии
	/// </summary>
	public class ClearSessionAction : Action
	{
		private bool all = false;
		private StringCollection keyNames = new StringCollection();

		public ClearSessionAction()
		{
		}

		/// <summary>
		/// Начать выполнение
		/// </summary>
		public override void Begin()
		{
			// With All set, the whole session is cleared and KeyNames is ignored.
			base.Begin();
			if (all)
			{
				Session.ClearSession();
			}
			else
			{
				foreach (string key in keyNames)
				{
					// Keys may be written in braces or with spaces, as "{ Name }", and then remove
					// the variable Name.
					string pr = key.Replace("{", "");
					pr = pr.Replace("}", "");
					pr = pr.Trim();
					// The check uses the raw key, so only the exact text "GlobalVars" clears the
					// global variables. "{GlobalVars}" instead removes a session variable named
					// GlobalVars.
					if (key == "GlobalVars")
						GlobalVars.Clear();
					else
						Session.Remove(pr);
				}
			}
			OnFinished();
		}

		public bool All
		{
			get { return all; }
			set { all = value; }
		}

		public StringCollection KeyNames
		{
			get { return keyNames; }
		}

		protected override void DisposeInternalResources()
		{
		}
	}

	/// <summary>
	///	Объект элемента выпадающего списка
	/// </summary>
	public class ComboBoxItem
	{
		public readonly string ItemText;
		public readonly object ItemObject;

		public ComboBoxItem(object itemObject, string itemText)
		{
			this.ItemObject = itemObject;
			this.ItemText = itemText;
		}

		/// <summary>
		/// Returning ItemText lets a list control that displays items through ToString show the
		/// text, while ItemObject carries the value.
		/// </summary>
		public override string ToString()
		{
			return ItemText;
		}
	}

	/// <summary>
	/// Действие условия 
	/// </summary>
	public class ConditionAction : Action, ISynchronousAction
	{
		private string expression;
		private string yesDirection = "";
		private string noDirection = "";

		public ConditionAction()
		{
		}

		/// <summary>
		/// Изменят ли сессию данные
		/// </summary>
		public override bool IsModifyData
		{
			get { return false; }
		}

		public override void Begin()
		{
			base.Begin();
			// The direction chosen by Execute is passed on to OnFinished to pick the next step.
			var res = Execute(Session);
			OnFinished(res);
		}

		/// <summary>
		/// Направление перехода при исполнении условия 
		/// </summary>
		public string YesDirection
		{
			get { return yesDirection; }
			set { yesDirection = value; }
		}

		/// <summary>
		/// Направление перехода, если условие не выполнено 
		/// </summary>
		public string NoDirection
		{
			get { return noDirection; }
			set { noDirection = value; }
		}

		/// <summary>
		/// Выражение
		/// </summary>
		public string Expression
		{
			get { return expression; }
			set { expression = value; }
		}

		protected override void DisposeInternalResources()
		{
		}

		/// <summary>
		/// Выполнить действие
		/// </summary>
		/// <param name="session">Сессия</param>
		public ActionEventArgs Execute(ActionSession session)
		{
			bool res;
			try
			{
				if (!string.IsNullOrEmpty(expression))
				{
					object val = session.EvaluateExpression(expression);
					// A null or non-bool result is thrown here and caught below, so it takes the
					// no-branch rather than stopping the scenario.
					if (val == null)
						throw new Exception(string.Format(LR.Get("The expression does not return a value. True or false is expected."), expression));
					if (val is bool)
						res = (bool) val;
					else
						throw new Exception(string.Format(LR.Get("The expression returns '{1}', type = ' {2}'. True or false is expected."), expression, 
							val.ToString(), val.GetType().Name));
				}
				else
					res = true;
			}
			catch (Exception ex)
			{
				// Any evaluation failure is logged as a warning and treated as false.
				Log.Write(string.Format(LR.Get("Comparison execution error: {0}"), expression), ex, Log.LogType.Warning);
				res = false;
			}
			if (res)
				return new ActionEventArgs(yesDirection);
			else
				return new ActionEventArgs(noDirection);
		}
	}

	public class CountPair
	{
		private int val;
		private string key = "";

		public CountPair()
		{
		}

		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public int Value
		{
			get { return val; }
			set { val = value; }
		}
	}

	/// <summary>
	/// Коллекция пар значений счетчиков
	/// </summary>
	public class CountPairCollection : CollectionBase
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса
		/// </summary>
		public CountPairCollection()
		{
		}

		/// <summary>
		/// Инициализирует коллекцию заданными элементами
		/// </summary>
		/// <param name="collection">Набор элементов</param>
		public CountPairCollection(ICollection collection)
		{
			// Every element is validated before any is added, so one bad element rejects the whole
			// input and leaves the collection empty.
			if (collection == null) throw new ArgumentNullException("collection");
			foreach (object obj in collection)
				OnValidate(obj);
			// InnerList.AddRange bypasses the CollectionBase hooks, which is why the validation
			// loop above is needed.
			InnerList.AddRange(collection);
		}

		/// <summary>
		/// Проверяет, что элемент может входить в коллекцию
		/// </summary>
		protected override void OnValidate(object element)
		{
			// Rejects null and anything that is not a CountPair or derived from one. Add, Insert
			// and the constructor all go through this check.
			if (element == null || !typeof (CountPair).IsAssignableFrom(element.GetType()))
			{
				throw new ArgumentException(GetType().ToString()
				                            + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of "
				                            + typeof (CountPair).FullName + " type");
			}
			base.OnValidate(element);
		}

		/// <summary>
		/// Запрещает замену элемента по индексу
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an element by index is refused. Change a value through the string indexer
			// instead.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Добавляет объект в конец коллекции
		/// </summary>
		/// <param name="sessPair">Объект</param>
		/// <returns>Возвращает позицию, по которой вставлен объект</returns>
		public int Add(CountPair sessPair)
		{
			return List.Add(sessPair);
		}

		/// <summary>
		/// Возвращает индекс заданного объекта
		/// </summary>
		/// <param name="sessPair">Объект коллекции</param>
		/// <returns>Индекс объекта или -1, если объект не входит в коллекцию</returns>
		public int IndexOf(CountPair sessPair)
		{
			return List.IndexOf(sessPair);
		}

		/// <summary>
		/// Возвращает значение, указывающее, содержится ли в коллекции заданный объект
		/// </summary>
		/// <param name="sessPair">Объект коллекции</param>
		/// <returns>True, если объект содержится в коллекции, иначе — false</returns>
		public bool Contains(CountPair sessPair)
		{
			return List.Contains(sessPair);
		}

		/// <summary>
		/// Возвращает значение, указывающее, содержится ли в коллекции объект с заданным ключом
		/// </summary>
		/// <param name="key">Key объекта коллекции</param>
		/// <returns>True, если объект содержится в коллекции, иначе — false</returns>
		public bool Contains(string key)
		{
			// Linear search by key. Add does not prevent duplicate keys, and only the first match
			// matters here.
			foreach (object obj in List)
				if (((CountPair)obj).Key == key) return true;
			return false;
		}

		/// <summary>
		/// Удаляет заданный объект из коллекции
		/// </summary>
		/// <param name="sessPair">Объект коллекции</param>
		public void Remove(CountPair sessPair)
		{
			List.Remove(sessPair);
		}

		/// <summary>
		/// Возвращает объект по заданному индексу
		/// </summary>
		public CountPair this[int index]
		{
			get { return List[index] as CountPair; }
		}

		/// <summary>
		/// Возвращает или задает значение счетчика по заданному ключу
		/// </summary>
		public int this[string key]
		{
			get
			{
				// A missing key reads as 0 and adds nothing. With duplicate keys, the first pair
				// wins.
				foreach(CountPair pair in List)
					if (pair.Key == key)
						return pair.Value;
				return 0;
			}
			set
			{
				// Updates the first pair with this key. If none exists, a new pair is appended, so
				// assigning a missing key creates it.
				foreach (CountPair pair in List)
					if (pair.Key == key)
					{
						pair.Value = value;
						return;
					}
				CountPair val = new CountPair();
				val.Key = key;
				val.Value = value;
				List.Add(val);
			}
		}
	}
}
