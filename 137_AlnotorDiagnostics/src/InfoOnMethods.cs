using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Diagnostics
{
    /// <summary>
    /// Accumulates call count, total, min, max and first-call times for one action id, in
    /// Environment.TickCount milliseconds.
    /// </summary>
    public class ActionPerformanceInfo
    {
        #region construcrtor



        #endregion

        #region vars

        protected string _id;
        protected string _name;
        protected string _className;
        protected long _callCount;
        protected long _totalTime;
        protected long _lastTime;
        protected bool _started;
        protected DateTime _beginDate;
        protected DateTime _endDate;
        private long _totalTimeInnerMethods;
        //time(end) - time(begin)
        private long _timeFirstCall;
        private long _selfTimeFirstCall;

        /// <summary>
        /// Sentinels meaning no value yet; MinTime and MaxTime then fall back to the first call
        /// time.
        /// </summary>
        protected long minTime = long.MaxValue;
        protected long maxTime = -1;

        #endregion


        #region properties

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        public long CallCount
        {
            get { return _callCount; }
            set { _callCount = value; }
        }

        public long TotalTime
        {
            get { return _totalTime; }
            set { _totalTime = value; }
        }

        public long LastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }

        public long AvgTime
        {
            get
            {
                if (CallCount == 0)
                {
                    return 0;
                }
                // Truncates toward zero, e.g. total 10 over 3 calls gives 3.
                return (long)((double)TotalTime / (double)CallCount);
            }
        }

        public long TotalTimeInnerMethods
        {
            get { return _totalTimeInnerMethods; }
            set { _totalTimeInnerMethods = value; }
        }

        public long TimeFirstCall
        {
            get { return _timeFirstCall; }
            set { _timeFirstCall = value; }
        }

        public long SelfTimeFirstCall
        {
            get { return _selfTimeFirstCall; }
            set { _selfTimeFirstCall = value; }
        }

        protected long MaxTime
        {
            get
            {
                if (maxTime == -1)
                {
                    return TimeFirstCall;
                }
                return maxTime;
            }
        }

        protected long MinTime
        {
            get
            {
                if (minTime == long.MaxValue)
                {
                    return TimeFirstCall;
                }
                return minTime;
            }
        }

        #endregion


        #region methods

        /// <summary>
        /// A second Begin before End overwrites the start tick, so only the latest start is
        /// measured.
        /// </summary>
        public virtual void Begin()
        {
            LastTime = Environment.TickCount;
            _started = true;
            _beginDate = DateTime.Now;
        }

        public bool End()
        {
            if (!_started)
            {
                return false;
            }
            // LastTime holds the start tick until here and becomes the elapsed time.
            LastTime = Environment.TickCount - LastTime;
            TotalTime += LastTime;
            if (CallCount == 0)
            {
                TimeFirstCall = LastTime;
            }
            CallCount++;
            _started = false;
            _endDate = DateTime.Now;

            // The first call is kept apart in TimeFirstCall and left out of min and max, so min
            // and max cover repeat calls only.
            if (CallCount > 1)
            {
                if (LastTime < minTime)
                {
                    minTime = LastTime;
                }
                if (LastTime > maxTime)
                {
                    maxTime = LastTime;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as End, and also adds this call's elapsed time to the parent's inner-method total,
        /// so the parent's self time excludes it.
        /// </summary>
        public virtual bool EndWithParent(ActionPerformanceInfo parentActionPerformanceInfo)
        {
            if (!_started)
            {
                return false;
            }
            LastTime = Environment.TickCount - LastTime;
            TotalTime += LastTime;
            if (CallCount == 0)
            {
                TimeFirstCall = LastTime;
                SelfTimeFirstCall = TimeFirstCall - TotalTimeInnerMethods;
            }
            CallCount++;
            _started = false;
            _endDate = DateTime.Now;

            if (CallCount > 1)
            {
                if (LastTime < minTime)
                {
                    minTime = LastTime;
                }
                if (LastTime > maxTime)
                {
                    maxTime = LastTime;
                }
            }

            if (parentActionPerformanceInfo != null)
            {
                // The parent must be ended after its children for this to count toward its own
                // first-call self time.
                parentActionPerformanceInfo.TotalTimeInnerMethods += LastTime;
            }
            return true;
        }

        public override string ToString()
        {
            const string ToStr = "DIAGNOSTICS ACTION: '{0}'-{1}. Last call = {2}. Total call count = {3}. Total time = {4}. Avg Time = {5}";
            return string.Format(ToStr, string.IsNullOrEmpty(Name) ? Id : Name,
                ClassName, LastTime, CallCount, TotalTime, AvgTime);
        }

        public string GetCsvString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(FormatDateTime(_beginDate)).Append(";");
            sb.Append(FormatDateTime(_endDate)).Append(";");
            sb.Append(Id).Append(";");
            sb.Append(Name).Append(";");
            sb.Append(ClassName).Append(";");
            sb.Append(LastTime).Append(";");
            sb.Append(CallCount).Append(";");
            sb.Append(TotalTime).Append(";");
            sb.Append(AvgTime).Append(";");
            return sb.ToString();
        }

        public string GetCsvString2()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Id).Append(";");
            sb.Append(CallCount).Append(";");
            sb.Append(TotalTime).Append(";");
            // Self time: total time minus time spent in nested actions.
            sb.Append(TotalTime - TotalTimeInnerMethods).Append(";");
            sb.Append(MinTime).Append(";");
            sb.Append(MaxTime).Append(";");
            sb.Append(TimeFirstCall).Append(";");
            sb.Append(SelfTimeFirstCall).Append(";");

            return sb.ToString();
        }

        /// <summary>
        /// Column order must match GetCsvString.
        /// </summary>
        public static string GetCsvHeader()
        {
            return "Начало;Конец;ИД;Имя;Класс;Тек. время;Кол-во;Сум. время;Сред.Время;";
        }

        #endregion


        #region [private] methods

        private static string FormatDateTime(DateTime dt)
        {
            return string.Format("{0:D2}.{1:D2}.{2:D2} {3:D2}:{4:D2}:{5:D2}",
                      dt.Day, dt.Month, dt.Year, dt.Hour, dt.Minute, dt.Second);
        }

        #endregion

    }

    /// <summary>
    /// Keeps a stack of start ticks so nested or overlapping Begin calls on the same id each get
    /// their own End, innermost first.
    /// </summary>
    public class GroupActionPerformanceInfo : ActionPerformanceInfo
    {
        #region public methods

        public override void Begin()
        {
            stack.Push(Environment.TickCount);
            _beginDate = DateTime.Now;
        }

        public override bool EndWithParent(ActionPerformanceInfo parentActionPerformanceInfo)
        {
            if (stack.Count == 0)
            {
                return false;
            }

            LastTime = Environment.TickCount - stack.Pop();
            TotalTime += LastTime;
            if (CallCount == 0)
            {
                TimeFirstCall = LastTime;
                // As in the base class, self time here is elapsed time minus nested time, e.g.
                // 500 ms with 300 ms inside children gives 200.
                SelfTimeFirstCall = TimeFirstCall - TotalTimeInnerMethods;
            }
            CallCount++;
            _endDate = DateTime.Now;

            if (CallCount > 1)
            {
                if (LastTime < minTime)
                {
                    minTime = LastTime;
                }
                if (LastTime > maxTime)
                {
                    maxTime = LastTime;
                }
            }

            if (parentActionPerformanceInfo != null)
            {
                parentActionPerformanceInfo.TotalTimeInnerMethods += LastTime;
            }

            return true;
        }

        #endregion

        #region vars

        private Stack<long> stack = new Stack<long>();

        #endregion

    }
}
