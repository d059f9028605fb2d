/*
 * Holds the performance counters of one action (call count, total, self, min, max and first-call
 * times) and turns them into display and log figures. FromString parses a semicolon-separated
 * record into the raw fields and then calls Init. Init resolves the action through the Debugger
 * singleton by id and fills the name and class name. AvgTime and SetPercent derive values from the
 * totals, SetPercent measuring against a grand total supplied by the caller.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using Action = Alnotor.Warehouse.Action;

namespace Alnotor.Diagnostics
{
	/// <summary>
	/// Содержит информацию о счетчике производительности <see cref="Activity"/>.
	/// для используется для вывода информации о производительности в интерфейсе пользователя <see cref="ActionPerformanceWindow"/>
	/// и <see cref="ActionPerformanceChart"/>
	/// </summary>
	public class ActionPerformanceInfo
	{
        #region Variables

        /// <summary>
        /// Key used by Init to find the ActionManager; when no manager is found it also becomes the
        /// display name.
        /// </summary>
        private string _id;
        private string _name;
        private string _className;

        private long _callCount;
        private long _totalTime;
        private long _lastTime;

        private bool _started;
        private DateTime _beginDate;
        private DateTime _endDate;
        /// <summary>
        /// The only counter with a setter; every other counter is fixed once FromString has parsed
        /// it.
        /// </summary>
        private long selfTime;
        private long timeFirstCall = 0;
        private long selfTimeFirstCall = 0;
        private long minTime = 0;
        private long maxTime = 0;
        #endregion

        private Action action;
        private ActionManager actMngr; 

        #region Methods

        /// <summary>
        /// Строковое представление профиля действия. Используется при логировании работы счетчиков производительности
        /// </summary>
        /// <returns>Строка со статистикой выполнения действия</returns>
		public override string ToString()
        {
			// Uses the raw id when Init left no display name.
			return string.Format("DIAGNOSTICS ACTION: '{0}'-{1}. Last call = {2}. Total call count = {3}. Total time = {4}. Avg Time = {5}",
                string.IsNullOrEmpty(Name) ? _id : Name, ClassName, _lastTime, CallCount, TotalTime, AvgTime);
        }

		/// <summary>
		/// Resolves the ActionManager for _id and copies its display text and the action's runtime
		/// type name.
		/// </summary>
		private void Init()
		{
			Debugger mdbg = Debugger.Instance;
			actMngr = mdbg.GetActionManager(_id);
			if (actMngr == null)
			{
				// The first lookup can miss while ids are still unassigned, so AssignActionIds
				// runs before a single retry.
				mdbg.AssignActionIds();
				actMngr = mdbg.GetActionManager(_id);
				if (actMngr == null)
				{
					// When no manager is found the Action property returns null, and callers must
					// allow for that.
					action = null;
					_name = _id;
					_className = MultiLang.TR.Translate("BLZJfA-2513", "Action not found");
					return;
				}
			}
			action = actMngr.Action;
			_name = actMngr.GetDisplayText();
			_className = action.GetType().Name;
		}

		/// <summary>
		/// Создает экземпляр <see cref="ActionPerformanceInfo"/> на основании строки со значениями, разделенными ';'
		/// </summary>
		/// <param name="str">Строковое представление</param>
		/// <returns>Экземпляр класса <see cref="ActionPerformanceInfo"/></returns>
		public static ActionPerformanceInfo FromString(string str)
        {
            // Field order is id, call count, total time, self time, min, max, then optionally
            // first-call time and first-call self time. Fewer than six fields throws
            // IndexOutOfRangeException, and a non-numeric value makes long.Parse throw
            // FormatException.
            string[] buff = str.Split(';');
            CultureInfo culture = CultureInfo.CreateSpecificCulture("ru-RU");
            ActionPerformanceInfo newActionPerformanceInfo = new ActionPerformanceInfo() {
                _id = buff[0],
                _callCount = long.Parse(buff[1]),
                _totalTime = long.Parse(buff[2]),
                selfTime = long.Parse(buff[3]),
                minTime = long.Parse(buff[4]),
                maxTime = long.Parse(buff[5])
            };

            // Records with six or seven fields leave both first-call values at 0. AvgTime treats a
            // 0 first-call time as not recorded.
            if (buff.Length >= 8)
            {
                newActionPerformanceInfo.timeFirstCall = long.Parse(buff[6]);
                newActionPerformanceInfo.selfTimeFirstCall = long.Parse(buff[7]);
            }

			// Must run after _id is assigned, because the lookup is keyed by it.
			newActionPerformanceInfo.Init();
            return newActionPerformanceInfo;
        }

        [Browsable(false)]
        public Action Action
        {
            get { return action; }
        }

        #endregion

        public static string GetCsvHeader()
        {
			// Nine semicolon-separated captions with a trailing separator.
			return "Начало;Конец;ИД;Имя;Класс;Тек. время;Кол-во;Сум. время;Сред.Время;"; 
        }

        private static string FormatDateTime(DateTime dt)
        {
            // D2 pads to at least two digits, so a day of 5 and a month of 3 give "05.03", while
            // the year keeps all its digits.
            return string.Format("{0:D2}.{1:D2}.{2:D2} {3:D2}:{4:D2}:{5:D2}", dt.Day, dt.Month, dt.Year, dt.Hour, dt.Minute, dt.Second); 
        }

        public string Name
        {
            get { return _name; }
        }

        public string ClassName
        {
            get { return _className; }
        }

        public long CallCount
        {
            get { return _callCount; }
        }

        public long TotalTime
        {
            get { return _totalTime; }
        }

        public long SelfTime
        {
			get { return selfTime; }

			set { selfTime = value; }
        }

		/// <summary>
		/// Возвращает среднее время выполнения действия 
		/// </summary>
		public long AvgTime
        {
            get
            {
                // With zero or one call the total already is the average, and it is 0 when there
                // were no calls.
                if (CallCount < 2)
                {
					return _totalTime;
                }
                else if (timeFirstCall > 0)
                {
					// Leaves the first call out: total 1000, first call 400 and 4 calls give (1000
					// - 400) / 3 = 200. The cast truncates any fraction.
					return (long)((TotalTime - timeFirstCall) / (double)(CallCount - 1));
                }
                else
                {
					// Plain mean, for example 1000 over 4 calls gives 250.
					return (long)(TotalTime / (double)CallCount);
                }
            }
        }

		public long MinTime
		{
			get
			{
				return minTime;
			}
		}

		public long MaxTime
		{
			get
			{
				return maxTime;
			}
		}

		/// <summary>
		/// Stays null until SetPercent is called.
		/// </summary>
		public string Percent { get; set; }

		/// <summary>
		/// Задает процент в суммарном времени действия
		/// </summary>
		public void SetPercent(long timeSummary)
        {
            // A zero grand total would divide by zero, so the action is reported as the whole of
            // it.
            if (timeSummary == 0)
            {
                Percent = "100";
                return;
            }

            // TotalTime 250 against a total of 1000 gives "25.00", written with the current
            // culture's decimal separator.
            Percent = string.Format("{0:0.00}", ((TotalTime / (double)timeSummary) * 100));
        }
    }
}
