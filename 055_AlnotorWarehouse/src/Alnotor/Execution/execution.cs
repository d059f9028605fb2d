using System;
using System.Collections.Generic;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Execution;
using Action = Alnotor.Warehouse.Action;

namespace Alnotor.Execution
{
	/// <summary>
	/// Класс приложения, исполняющего последовательность действий
	/// </summary>
	/// <remarks>
	/// Приложение запускает на исполнение логические действия (деятельности), в соответствии с правилами, заложенными в переходах между ними.
	/// В классе заложены простые алгоритмы исполнения.
	/// В простейшем варианте осуществляется последовательный переход от одного действия к другому.
	/// </remarks>
	public class SimpleApplication
	{
		public SimpleApplication(string name, ActionCollection actions, ActionSession session, SimpleApplication parrentApp = null)
		{
			this.Name = name;
			if (actions == null)
				throw new ArgumentException("Actions cannot be null", "actions");

			if (actions.Count == 0)
				throw new ArgumentException("Actions doesnot contain any operations", "actions");

			this.actions = actions;
			if (session == null)
				throw new ArgumentException("Session cannot be null", "session");

			this.Session = session;
			this.parrentApp = parrentApp;
			this.SetDebbuger(parrentApp?.CurrentDebuger);
		}

		/// <summary> Завершить отладку текущего и родительских приложений </summary>
		internal void EndDebug()
		{
			SetDebbuger(null);
			parrentApp?.EndDebug();
		}

		private readonly Dictionary<string, object> _applicationObjects = new Dictionary<string, object>();

		public object GetApplicationObject(string id)
		{
			object result;
			if (_applicationObjects.TryGetValue(id, out result))
				return result;
			return null;
		}

		public void SetApplicationObject(string id, object value)
		{
			_applicationObjects[id] = value;
		}

		private Debugger debuger;
		private ActionCollection actions;
		private SimpleApplication parrentApp;
		internal const string ErrorInDebugInServerStr = "Error in Debug!!! In Sever!!!";


		/// <summary> Текущий отладчик </summary>
		public Debugger CurrentDebuger
		{
			get { return this.debuger; }
		}

		/// <summary> Назначить отладчик </summary>
		public void SetDebbuger(Debugger currentDebuger)
		{
			this.debuger = currentDebuger;

			Session.CurrentDebuger = currentDebuger;
			if (debuger != null)
			{
				debuger.SetCurrentApplication(this);
			}
		}

		/// <summary> Наименование приложения </summary>
		public string Name { get; protected set; }

		/// <summary> Рабочий цикл </summary>
		public virtual bool Cyclic { get; set; }

		/// <summary> Флаг, показывающий, что выполнение приложения - идет в данный момент </summary>
		public bool Working { get; protected set; }

		/// <summary> Текущее действие </summary>
		public Action CurrentAction { get; protected set; }

		/// <summary> Сессия </summary>
		public ActionSession Session { get; protected set; }

		/// <summary> Запрос передачи управления на следующее действие </summary>
		/// <remarks>
		/// Независимый обработчик этого события может управлять логикой исполнения.
		/// </remarks>
		public event ActionFlowEventHandler Flow;

		/// <summary> Ведение цикла исполнения приложения </summary>
		public ActionResult ExecuteApplication()
		{
			// Если нет действий для исполнения - приложение кончается
			if (actions == null || actions.Count == 0)
				return new ActionResult("", ApplicationState.Normal);

			// Working is set to true here and nothing in the shown code ever sets it back, so it
			// stays true after the loop ends by any path.
			Working = true;
			Action prevAction = null;
			// Первоначально - в качестве выполняемого действия берем первое в списке
			Action nextAction = actions[0];

			// Получить ссылку на дебагер через Session
			if (debuger != null)
				debuger.SetCurrentApplication(this);

			ISynchronousAction syncAction;
			ActionResult result;

			// Each pass runs exactly one action. A pass either continues with the resolved next
			// action or breaks with the result to return. When there is no next action and the
			// result was not replaced, the action's own result is returned.
			while (true)
			{
				try
				{
					// The debugger sees the transition before the Flow handlers do. On the first
					// pass prevAction is null and nextAction is the first action.
					if (debuger != null)
						debuger.OnFlow(Session, prevAction, nextAction);

					if (Flow != null)
					{
						var eargs = new ActionFlowEventArgs(prevAction, nextAction);
						Flow(this, eargs);
						// If a Flow handler sets BreakApp, the application ends as LocalFinish
						// before the pending action starts.
						if (eargs.BreakApp)
						{
							result = new ActionResult("", ApplicationState.LocalFinish);
							break;
						}
					}

					prevAction = nextAction;

					syncAction = prevAction as ISynchronousAction;
					// Only ISynchronousAction is supported. Any other action type ends up in the
					// catch below and becomes InternalError.
					if (syncAction == null)
						throw new InvalidOperationException(string.Format(LR.Get("Текущий контекст выполнения поддерживает исполнение только простых синхронных действий. Действие типа '{0}' не удовлетворяет этому условию."), prevAction.GetType()));

					result = syncAction.Begin(Session, this);

					// A nested application started by the action may have claimed the debugger, so
					// it is pointed back at this application.
					if (debuger != null) debuger.SetCurrentApplication(this);

					nextAction = null;

					// Only a Normal result is routed. For any other state, nextAction stays null
					// and the loop returns the action's own result unchanged.
					if (result.State == ApplicationState.Normal) // В случае иных результатов, приложение завершается
						nextAction = FindNextAction(prevAction, result.NextActionName, out result);

					if (nextAction != null) continue;
					
					// FindNextAction sets result to null when it falls through to an ordinary next
					// action, and also when a non-cyclic scenario runs off its end. That second
					// case is rewritten here as a plain Normal finish.
					if(result == null) result = new ActionResult("", ApplicationState.Normal);
					break;
				}
				catch (Exception ex)
				{
					// Запись информации об ошибке в лог файл
					
					string err = string.Format(LR.Get("Выполнение операции '{0}' было прервано на действии '{1}' из-за внутренней ошибки."), this, prevAction);
					Log.Write(err, ex);
			
					// When a debugger is attached, this blocks in WaitErrorEvent until the
					// debugger releases it, and only then returns InternalError.
					if (debuger != null)
					{
						string errStr = ErrorInDebugInServerStr+ex.ToString();
						debuger.WriteToLog(errStr);
						debuger.WaitErrorEvent();
					}

					result = new ActionResult("", ApplicationState.InternalError, err);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Resolves a transition name. Keywords end the application and return null with outState
		/// set. "continue" restarts at the first action. Any other name is looked up in the
		/// collection, and if nothing matches, the next action in order is taken.
		/// </summary>
		private Action FindNextAction(Action currentAction, string name, out ActionResult outState)
		{
			Action nextAction = null;
			outState = null;

			if (!string.IsNullOrEmpty(name))
			{
				// The "up:" prefix is case-sensitive, unlike the keywords below. For example,
				// "up:Main" finishes locally and passes "Main" as the next name to the caller.
				if (name.StartsWith("up:"))
				{
					// Переход к указанному приложению с выходом из текущего
					string nextApp = name.Substring(3);
					
					outState = new ActionResult(nextApp, ApplicationState.LocalFinish);
					return nextAction;
				}

				// Выходные состояния
				if (string.Compare(name, "break", true) == 0 || string.Compare(name, "finishproc", true) == 0 || string.Compare(name, "endsub", true) == 0)
				{
					outState = new ActionResult("", ApplicationState.LocalFinish);
					return nextAction;
				}

				if (string.Compare(name, "cancel", true) == 0 || string.Compare(name, "back", true) == 0)
				{
					outState = new ActionResult("", ApplicationState.BackFinish);
					return nextAction;
				}

                if (string.Compare(name, "abort", true) == 0)
                {
                    outState = new ActionResult("", ApplicationState.Abort);
                    return nextAction;
                }

                if (string.Compare(name, "release", true) == 0)
				{
					outState = new ActionResult("", ApplicationState.ReleaseDocument);
					return nextAction;
				}

				if (string.Compare(name, "return", true) == 0)
				{
					outState = new ActionResult("", ApplicationState.Finish);
					return nextAction;
				}

				// Продолжить выполнение приложения с начала
				if (string.Compare(name, "continue", true) == 0)
				{
					nextAction = actions[0];
				}
				else // Ищем имя дейтсвия в коллекции
				{
					nextAction = actions.FindByName(name);
				}
			}

			// Если не найдено действие, то берется следующее по сценарию
			if (nextAction == null)
			{
				int ind = -1;
				int currInd = actions.IndexOf(currentAction);
				// With five actions, index 4 is the last. In cyclic mode it wraps to index 0;
				// otherwise it returns null with outState still null. IndexOf returning -1 leads
				// to index 0.
				if (currInd >= actions.Count - 1)
				{
					if (Cyclic) // В циклическом режиме всегда выполняется первое действие
						ind = 0;
					else
						return null; // если не циклическое, то это конец
				}
				else
				{
					ind = currInd + 1;
				}

				nextAction = actions[ind];
			}

			return nextAction;
		}

		public override string ToString()
		{
			return this.Name;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}

namespace Alnotor.Execution
{
	/// <summary> Аргументы запроса передачи управления на следующее действие </summary>
	public class ActionFlowEventArgs
	{
		/// <summary>
		/// Set by a Flow handler to stop the application before NextAction starts.
		/// </summary>
		private bool breakApp;

		public ActionFlowEventArgs(Action previous, Action next)
		{
			this.PreviousAction = previous;
			this.NextAction = next;
		}

		/// <summary> Предыдущее действие </summary>
		public Action PreviousAction { get; private set; }

		/// <summary> Следующее действие </summary>
		public Action NextAction { get; private set; }

		/// <summary> Прервать выполнение приложения </summary>
		public bool BreakApp
		{
			get { return breakApp; }
			set { breakApp = value; }
		}
	}
}

namespace Alnotor.Execution
{
	/// <summary> Результат выполнения действия </summary>
	public class ActionResult : EventArgs
	{
		public ActionResult(string nextActionName, ApplicationState state, string err = "")
		{
			this.NextActionName = nextActionName;
			this.State = state;
			this.Error = err;
		}

		public ActionResult(string nextActionName)
			: this(nextActionName, ApplicationState.Normal, "")
		{
		}

		public ActionResult()
			: this("")
		{
		}

		/// <summary> Запрашиваемое следующее действие </summary>
		public string NextActionName { get; private set; }

		/// <summary> Ошибка, если возникла </summary>
		public string Error { get; set; }

		/// <summary> Состояние завершения приложения </summary>
		public ApplicationState State { get; private set; }

		/// <summary> Признак того, что прервадось штатно (а не из-за ошибки или прерывания)</summary>
		public bool IsSuccess
		{
			// Abort, Finish, ReleaseDocument and InternalError are treated as unsuccessful.
			get { return this.State == ApplicationState.Normal || this.State == ApplicationState.LocalFinish || this.State == ApplicationState.BackFinish || this.State == ApplicationState.DocumentFinish; }
		}
	}
}
