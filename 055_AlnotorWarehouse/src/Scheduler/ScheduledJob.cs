/*
 * Holds one scheduled task and decides when it is due. IsNeedRun compares StartTime, EndTime,
 * Period and LastCompleteTime with the current UTC time. Run marks the job JobRunning and executes
 * it on a background thread, either calling JobMethod or finding, by reflection, a static method
 * named by JobAction; RunInternal then records completion time, error code and status. BreakRun
 * stops the thread, first with Interrupt and then with Abort, and marks the job JobStopped. After
 * that IsNeedRun never returns true unless Status is changed.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using System.Security;
using System.Reflection;

namespace Alnotor.Warehouse.Scheduler
{
    public class ScheduledJob
    {
        Thread runningThread;
        public string Id { get; set; }
        public string Description { get; set; }
        public ScheduledJobStatus Status { get; set; }
        public string JobAction { get; set; }
        public Action<Dictionary<string, string>> JobMethod { get; set; }
        public TimeSpan Period { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public Dictionary<string, string> Params { get; set; }

        public DateTime? LastCompleteTime { get; private set; }
        public string ErrorDescription { get; set; }
        public int ErrorCode { get; set; }

        public bool IsNeedRun()
        {
            bool isNeedRun = false;

            // A running or stopped job is never due; both completed statuses allow a further run.
            if (!((Status == ScheduledJobStatus.JobRunning) ||
                (Status == ScheduledJobStatus.JobStopped)))
            {
                DateTime utcTime = DateTime.UtcNow;
                // With no StartTime, the job is due at once if it has never run, and otherwise
                // when strictly more than Period has passed since the last completion. For
                // example, with Period 10 min and a completion at 12:00, it becomes due on the
                // first tick after 12:10.
                if (StartTime == null)
                {
                    //запускать немедленно
                    if (LastCompleteTime == null)
                    {
                        isNeedRun = true;
                    }
                    else
                    {
                        // With a zero Period the job runs only once: after its first completion it
                        // is never due again. The same holds in the branches below.
                        if (Period == TimeSpan.Zero)
                        {
                            isNeedRun = false;
                        }
                        else
                        {
                            //если прошло достаточно много времени после прошлого запуска, можно запускать
                            if (LastCompleteTime.Value.ToUniversalTime() + Period < utcTime)
                                isNeedRun = true;
                        }
                    }
                }
                else
                {
                    if (EndTime == null)
                    {
                        //запускать после начала, если прошлый запуск раньше
                        if (LastCompleteTime == null)
                        {
                            // StartTime is converted with ToUniversalTime, so a value of
                            // unspecified kind is treated as local time.
                            if (StartTime.Value.ToUniversalTime() < utcTime)
                                isNeedRun = true;
                        }
                        else
                        {
                            if (Period == TimeSpan.Zero)
                            {
                                isNeedRun = false;
                            }
                            else
                            {
                                //если время старта наступило
                                //если прошло достаточно много времени после прошлого запуска, можно запускать
                                if (StartTime.Value.ToUniversalTime() < utcTime)
                                {
                                    if (LastCompleteTime.Value.ToUniversalTime() + Period < utcTime)
                                        isNeedRun = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        //запускать если между старной и окончанием, если прошлый запуск оканчивался в эти даты
                        if (EndTime.Value.ToUniversalTime() >= utcTime)
                        {
                            // Reached only while the current time is at or before EndTime. After
                            // EndTime the job is never due, whatever its last run.
                            if (LastCompleteTime == null)
                            {
                                if (StartTime.Value.ToUniversalTime() < utcTime)
                                    isNeedRun = true;
                            }
                            else
                            {
                                if (Period == TimeSpan.Zero)
                                {
                                    isNeedRun = false;
                                }
                                else
                                {
                                    //если прошло достаточно много времени после прошлого запуска, можно запускать
                                    if (StartTime.Value.ToUniversalTime() < utcTime)
                                    {
                                        if (LastCompleteTime.Value.ToUniversalTime() + Period < utcTime)
                                            isNeedRun = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return isNeedRun;
        }

        private void InvokeMethod(string method)
        {
            if (!String.IsNullOrEmpty(method))
            {
                // JobAction must be "TypeName.MethodName". Only the first two dot-separated parts
                // are used, and TypeName is matched against the simple type name, not the
                // namespace-qualified one.
                string[] strMethod = method.Split(new char[] { '.' });
                if (strMethod != null && strMethod.Length >= 2)
                {
                    AppDomain domain = AppDomain.CurrentDomain;
                    var assemblies = domain.GetAssemblies();
                    bool isFound = false;
                    // Searches every assembly loaded in the domain and stops at the first type
                    // with that name that has a static method of that name. If nothing matches,
                    // nothing runs and no error is raised, so the job still completes
                    // successfully.
                    foreach (Assembly asm in assemblies)
                    {
                        if (isFound)
                            break;
                        // GetTypes can throw for an assembly whose types fail to load; the
                        // types that did load are still searched.
                        Type[] types;
                        try { types = asm.GetTypes(); }
                        catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                        if (types == null)
                        {
                            continue;
                        }
                        foreach (Type tp in types)
                        {
                            if (isFound)
                                break;
                            if (tp != null && tp.Name == strMethod[0])
                            {
                                MethodInfo mi = tp.GetMethod(strMethod[1],
                                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                                if (mi != null)
                                {
                                    // The target must accept the Params dictionary as its only
                                    // argument. Exceptions it throws arrive wrapped in
                                    // TargetInvocationException, so ErrorDescription then holds
                                    // the wrapper's message.
                                    mi.Invoke(null, new object[] { Params });
                                    isFound = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void RunInternal()
        {
            int newErrorCode = 0;
            string newErrorDescription = String.Empty;
            try
            {
                // JobMethod takes precedence; JobAction is used only when no delegate is set.
                if (JobMethod == null)
                    this.InvokeMethod(JobAction);
                else
                    JobMethod(this.Params);
            }
            catch (Exception ex)
            {
                this.Status = ScheduledJobStatus.JobErrorCompleted;
                newErrorCode = -1;
                newErrorDescription = ex.Message;
            }
            finally
            {
                // Local time is stored here, and IsNeedRun converts it back to UTC before
                // comparing. It is set on failure too, so a failing job waits a full Period before
                // it is retried.
                this.LastCompleteTime = DateTime.Now;
                this.ErrorCode = newErrorCode;
                this.ErrorDescription = newErrorDescription;
            }
            if (newErrorCode != 0)
                Status = ScheduledJobStatus.JobErrorCompleted;
            else
                Status = ScheduledJobStatus.JobSuccesfullyCompleted;
            runningThread = null;
        }

        public void Run()
        {
            // Set before the thread starts, so the next timer tick sees JobRunning and does not
            // start a second copy.
            Status = ScheduledJobStatus.JobRunning;
            runningThread = new Thread(() => { RunInternal(); });
            // A background thread does not keep the process alive at exit.
            runningThread.IsBackground = true;
            runningThread.Start();
        }

        public void BreakRun()
        {
            if (runningThread != null)
            {
                // TryStopThread returns false only when the stop call throws a SystemException, so
                // Abort is tried only if Interrupt threw.
                if (!TryStopThread(runningThread.Interrupt))
                {
                    if (!TryStopThread(runningThread.Abort))
                    {
                        Log.Write("Unable to abort the thread " + Thread.CurrentThread.ManagedThreadId, Log.LogType.Error);
                    }
                }
                runningThread = null;
                Status = ScheduledJobStatus.JobStopped;
            }
        }

        bool TryStopThread(System.Action action)
        {
            if (runningThread != null && runningThread.IsAlive)
            {
                try
                {
                    action();
                }
                catch (SystemException ex)
                {
                    Log.Write(ex);
                    return false;
                }
            }
            // After the stop call, waits up to five seconds, checking once a second, for the
            // thread to end. The result is true whether or not it ended.
            for (int i = 0; i < 5; i++)
            {
                if (runningThread == null || !runningThread.IsAlive)
                    break;
                Thread.Sleep(1000);
            }
            return true;
        }

        public ScheduledJob()
        {
        }
    }
}
