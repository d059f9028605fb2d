using System;
using System.Runtime.InteropServices;
using Alnotor.Execution;

namespace Alnotor.Warehouse
{
	/// <summary>Действие "Проверить выполнение условия". 
	/// По результатам проверки переходит на соединенное направление, 
	/// соответственно "да" или "нет". 
	/// Проверяет условие, введенное в поле Expression.
	/// Например: $(MainRecord.Description.Length) &lt; 3.
	/// Эквивалентно конструкции [if][else][/if]. 
	/// </summary>
	[ClassInterface( ClassInterfaceType.AutoDual ), ProgId( "Alnotor.Warehouse.ConditionAction" ), Guid( "53538EC2-9584-438b-B107-6DFFC4C80818" )]
	public class ConditionAction : Action, ISynchronousAction
	{
		/// <summary>Конструктор</summary>
		public ConditionAction() { }

	    /// <summary>
	    /// Empty by default; this string is passed unchanged as the transition of the result.
	    /// </summary>
	    private string yesDirection = "";

	    private string noDirection = "";

		public string YesDirection
		{
			get { return yesDirection; }
			set { yesDirection = value; }
		}

		public string NoDirection
		{
			get { return noDirection; }
			set { noDirection = value; }
		}

		string _expression;
		/// <summary>Выражение для проверки условия</summary>
		public string Expression 
		{
			get { return _expression; }
			set { _expression = value; }
		}
		
        /// <summary>Основной метод. Выполняет проверку введенного условия и 
        /// возвращает переход с ответом да/нет</summary>
		public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
		{
            // Compare never throws: any evaluation error is logged inside it and reported as
            // false, so a failing expression takes the "no" direction.
            if (Compare(session))
            {
                return new ActionResult(yesDirection, ApplicationState.Normal, ""); // YES
            }
            else
            {
                return new ActionResult(noDirection, ApplicationState.Normal, ""); // NO
            }
		}

		private bool Compare(ActionSession session)
		{
			try
			{
				if (!String.IsNullOrEmpty(_expression))
				{
					object result = session.EvaluateExpression(_expression);
					if (result == null)
						throw new Exception(String.Format(LR.Get("Выражение {0} возвращает null. Ожидается true или false."), _expression));

					if (result is bool)
						return (bool)result;
                    else
						throw new Exception(String.Format(LR.Get("Выражение {0} возвращает {1}, тип = {2}. Ожидается true или false."),
								_expression, result.ToString(), result.GetType().Name));
				}

				// An empty or null expression counts as true, so the action then always follows
				// the "yes" direction.
				return true; // если выражение пустое, считаем его верным
			}
			catch (Exception e)
			{
				// Only a non-empty expression that returns exactly a bool can choose "yes" by its
				// value; null, any other type or an evaluation error ends here as a warning and a
				// false result.
				Log.Write("ConditionAction.Compare", e, Log.LogType.Warning);
				return false;
			}
		}

	}
}
