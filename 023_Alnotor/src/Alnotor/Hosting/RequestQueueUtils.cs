/*
 * Uses reflection to reach ASP.NET's private HttpRuntime instance and its request queue. It can
 * log that queue's private fields, or overwrite the queue's two minimum-free-thread fields with
 * the values from web.config's httpRuntime section. The queue is looked up on first use of Queue
 * and cached once it is found. Wherever a private field is not found, the lookup or setter does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.Configuration;

namespace Alnotor.Hosting
{
    /// <summary>
    /// Preserve Free Threads Setting of IIS
    /// </summary>
    public static class RequestQueueUtils
    {
        /// <summary>
        /// Only a non-null result is kept, so while the runtime or queue is unavailable, each read
        /// of Queue repeats the reflection lookup.
        /// </summary>
        static void Initialze()
        {
            if (_queue != null)
                return;

            _queue = GetRequestQueue();
        }

        static object _queue;

        static object Queue
        {
            get
            {
                Initialze();
                return _queue;
            }
        }

        static bool _configUpdated = false;

        /// <summary>
        /// Logs every private instance field of the queue as "Queue.Name = value", writing
        /// &lt;null&gt; for null values. Nothing is logged when the queue cannot be found.
        /// </summary>
        public static void Diagnose()
        {
            if (Queue == null)
                return;

            FieldInfo[] fields = Queue.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            if (fields == null || fields.Length == 0)
            {
                return;
            }
            foreach (var fInfo in fields)
            {
                string value = "";
                object fValue = fInfo.GetValue(Queue);
                if (fValue == null)
                {
                    value = "<null>";
                }
                else
                {
                    value = fValue.ToString();
                }
                HostingLog.LogCall(String.Format("Queue.{0} = {1}", fInfo.Name, value));
            }
        }

        /// <summary>
        /// _configUpdated is set only after both setters have run, so a missing section or queue
        /// leaves a later call free to try again. Every exception is swallowed.
        /// </summary>
        public static void UpdateMinThreadsFromWebConfig()
        {
            try
            {
                if (_configUpdated)
                    return;

                var runtime = WebConfigurationManager.GetSection("system.web/httpRuntime") as HttpRuntimeSection;
                if (runtime == null)
                    return;

                if (Queue == null)
                    return;

                SetMinFreeThreads(runtime.MinFreeThreads);
                SetMinLocalRequestFreeThreads(runtime.MinLocalRequestFreeThreads);
                _configUpdated = true;

                return;
            }
            catch { }
        }

        /// <summary>
        /// Requires Queue to be non-null, because GetType on a null Queue throws;
        /// UpdateMinThreadsFromWebConfig checks this before calling.
        /// </summary>
        public static void SetMinFreeThreads(System.Int32 count)
        {
            FieldInfo prop = Queue.GetType().GetField("_minExternFreeThreads", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
            if (prop != null)
                prop.SetValue(Queue, count);
        }

        public static void SetMinLocalRequestFreeThreads(System.Int32 count)
        {
            FieldInfo prop = Queue.GetType().GetField("_minLocalFreeThreads", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
            if (prop != null)
                prop.SetValue(Queue, count);
        }

        static object GetRequestQueue()
        {
            var activeRuntime = GetActiveRuntime();
            if (activeRuntime == null)
                return null;

            // Returns the value of the runtime's private _requestQueue field, or null when the
            // runtime or the field is missing.
            FieldInfo prop = activeRuntime.GetType().GetField("_requestQueue", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
            if (prop == null)
                return null;

            return prop.GetValue(activeRuntime);
        }

        static HttpRuntime GetActiveRuntime()
        {
            // _theRuntime is a static field, so GetValue is given a null target.
            FieldInfo prop = typeof(HttpRuntime).GetField("_theRuntime", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
            if (prop == null)
                return null;
            var activeRuntime = prop.GetValue(null) as HttpRuntime;
            return activeRuntime;
        }
    }
}
