/*
 * Picks a reachable server URL for an app instance by probing the default URL, plus any alternate
 * hosts from the QR connection string, in parallel. The result is cached per app id and default
 * URL. GetActiveServerConnectionUrl parses the connection string and builds cold probe tasks with
 * CreateCheckConnectionTasks. It starts them and waits with WaitForAnyCheckConnectionTask. If
 * nothing succeeds within 7 s, it runs a second round against the data server address on the MS
 * server. Each probe goes through CheckConnectionWithNoThrow, which follows a 302 redirect and
 * counts a 401 answer as reachable. If every round fails, the default URL is returned.
 */
using Alnotor.Infrastructure;
using Alnotor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Compact
{
    public static class CheckConnectionDataStorageHelper
    {
        /// <summary>
        /// Cache keyed by "{appId}#{defaultUrl}" and guarded by locking the dictionary itself.
        /// Entries are never removed, so after the first call a key keeps the same URL for the life
        /// of the process, even if the network changes.
        /// </summary>
        private static Dictionary<string, string> _cachedActiveServerConnectionUrl = new Dictionary<string, string>();

        /// <summary>
        /// Outcome of one probe. Successful results are ordered by Priority, lowest first, when a
        /// winner is picked.
        /// </summary>
        private class TestUrlForCheckConnection
        {
            public string Url { get; set; }
            public int Priority { get; set; }
            public bool Success { get; set; }
        }

        /// <summary>
        /// Returns url based on specified url and appInfo information.
        /// If qr string has any alternative ips then any successfull alternative ip will be returned.
        /// This method return result for certain configuration only once.
        /// </summary>
        /// <param name="appInfo"></param>
        /// <param name="defaultUrl">Url that was used in application scanning by QR</param>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        public static string GetActiveServerConnectionUrl(
            AppInstanceInfo appInfo,
            string defaultUrl,
            string deviceInfo
        )
        {
            // The lock is held only for the lookup and the insert, not during probing. Two
            // concurrent first calls for the same key can both probe; only the first insert is
            // kept, but each caller returns its own result.
            string cachedResultKey = GetActiveConnectionUrlKey(appInfo, defaultUrl);
            lock (_cachedActiveServerConnectionUrl)
            {
                if (_cachedActiveServerConnectionUrl.ContainsKey(cachedResultKey))
                {
                    return _cachedActiveServerConnectionUrl[cachedResultKey];
                }
            }
            try
            {
                MSConnectionString conn = null;
                try
                {
                    // A parse failure is only logged and leaves conn null. There are then no
                    // alternate hosts, and the second round uses the raw QrConnectionString as its
                    // base address.
                    conn = MSConnectionString.Parse(appInfo.QrConnectionString, true);
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write(ex, LogType.Debug);
                }

                // One token is shared by both rounds and cancelled in the finally block. Probes
                // that have not started their check by then return Success = false without
                // touching the network.
                var checkConnectionTokenSource = new CancellationTokenSource();
                try
                {
                    IEnumerable<string> ips = null;
                    if (conn != null && conn.HaveAltHosts)
                    {
                        ips = conn.AltHosts;
                    }

                    // The tasks are created unstarted, so each one must be started before waiting
                    // on it.
                    List<Task<TestUrlForCheckConnection>> tasks = CreateCheckConnectionTasks(defaultUrl, ips, deviceInfo, checkConnectionTokenSource.Token).ToList();
                    tasks.ForEach(task => task.Start());
                    TestUrlForCheckConnection activeConnectionResult = WaitForAnyCheckConnectionTask(tasks, 7000);

                    if (activeConnectionResult == null)
                    {
                        string serverUrlOnMSServer = conn == null ? appInfo.QrConnectionString : conn.DataServerUrlOnMSServer;
                        List<Task<TestUrlForCheckConnection>> addressTasks = CreateCheckConnectionTasks(
                            string.Format("{0}/{1}", serverUrlOnMSServer, appInfo.DataServerName), ips, deviceInfo, checkConnectionTokenSource.Token).ToList();
                        addressTasks.ForEach(task => task.Start());
                        activeConnectionResult = WaitForAnyCheckConnectionTask(addressTasks, 7000);
                    }

                    // If neither round found a working URL, the default URL is returned and also
                    // cached, so later calls skip probing.
                    string resultUrl = defaultUrl;
                    if (activeConnectionResult != null)
                    {
                        resultUrl = activeConnectionResult.Url;
                    }

                    lock (_cachedActiveServerConnectionUrl)
                    {
                        if (!_cachedActiveServerConnectionUrl.ContainsKey(cachedResultKey))
                        {
                            _cachedActiveServerConnectionUrl[cachedResultKey] = resultUrl;
                        }
                    }

                    return resultUrl;
                }
                finally
                {
                    // Cancelling only stops probes that have not yet begun. Probes already inside
                    // CheckConnection run until their own timeout, and their results are ignored.
                    checkConnectionTokenSource.Cancel();
                    checkConnectionTokenSource.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception that reaches here, such as new Uri failing on a non-absolute base
                // when alternate hosts exist, returns defaultUrl without caching it. The next call
                // will probe again.
                Alnotor.Log.Write(ex, LogType.Debug);
            }

            return defaultUrl;
        }

        private static string GetActiveConnectionUrlKey(
            AppInstanceInfo appInstanceInfo,
            string defaultUrl)
        {
            return $"{appInstanceInfo.Id}#{defaultUrl}";
        }

        /// <summary>
        /// Repeatedly waits for any remaining task. After each completion it scans all original
        /// tasks for a finished, successful one with a non-empty Url. It takes the lowest Priority,
        /// keeping list order on ties. It therefore returns the first acceptable winner found so
        /// far and does not wait for earlier-listed probes still running.
        /// </summary>
        private static TestUrlForCheckConnection WaitForAnyCheckConnectionTask(
            IList<Task<TestUrlForCheckConnection>> tasks,
            int timeout
        )
        {
            // Each wait lasts at most a third of the timeout, e.g. 2333 ms of 7000 ms, until
            // about 7 s in total have passed.
            int oneStepTimeout = timeout / 3;
            if (oneStepTimeout < 1)
            {
                oneStepTimeout = 1;
            }
            // This copy shrinks as tasks finish, while `tasks` stays whole for the success scan.
            // The array is rebuilt each loop, so WaitAny's index always matches a position in this
            // list.
            List<Task<TestUrlForCheckConnection>> remaingTasks = tasks.ToList();
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
            while (DateTime.UtcNow < deadline)
            {
                if (remaingTasks.Count == 0)
                {
                    break;
                }
                int waitResult;
                Task[] remaingTasksArray = remaingTasks.ToArray();
                // Waits for the smaller of the step length and the time left, but at least 1 ms.
                // For example, with 500 ms left and a 2333 ms step, it waits 500 ms.
                waitResult = Task.WaitAny(
                    remaingTasksArray,
                    Math.Max(1, Math.Min(oneStepTimeout, (int)(deadline - DateTime.UtcNow).TotalMilliseconds))
                    );
                // WaitAny returns -1 on timeout. In that case nothing is removed and the loop
                // re-checks the deadline.
                if (waitResult >= 0)
                {
                    remaingTasks.RemoveAt(waitResult);
                    TestUrlForCheckConnection successResult = tasks
                        .Where(x => x.IsCompleted && x.Result.Success && !string.IsNullOrEmpty(x.Result.Url))
                        .OrderBy(x => x.Result.Priority)
                        .FirstOrDefault()
                    ?.Result;
                    if (successResult != null)
                    {
                        return successResult;
                    }
                }
            }
            // Returns null when the timeout passes or no finished probe succeeded, even if probes
            // are still running.
            return null;
        }

        private static IList<Task<TestUrlForCheckConnection>> CreateCheckConnectionTasks(
            string baseUrl,
            IEnumerable<string> alternativeIps,
            string deviceInfo,
            CancellationToken cancelToken,
            int connectionTimeout = 7000)
        {
            List<string> urls = new List<string>();
            urls.Add(baseUrl);
            if (alternativeIps != null)
            {
                // Only parsed when alternate hosts exist, so a non-absolute base URL throws only
                // in that case.
                Uri uri = new Uri(baseUrl);
                foreach (var altIp in alternativeIps)
                {
                    string altUrl = $"{uri.Scheme}://{altIp.ToLowerInvariant()}:{uri.Port}{uri.LocalPath}";
                    urls.Add(altUrl);
                }
            }
            List<Task<TestUrlForCheckConnection>> tasks = new List<Task<TestUrlForCheckConnection>>();
            int priorty = 0;
            foreach (var url in urls)
            {
                Task<TestUrlForCheckConnection> task = new Task<TestUrlForCheckConnection>(
                    () =>
                    {
                        TestUrlForCheckConnection result = new TestUrlForCheckConnection()
                        {
                            Url = url,
                            Priority = priorty,
                            Success = false
                        };
                        // Checked inside the task body so a probe scheduled after cancellation
                        // returns a failed result instead of making a connection.
                        if (cancelToken.IsCancellationRequested)
                        {
                            return result;
                        }
                        bool checkConnectionResult = CheckConnectionWithNoThrow(url, connectionTimeout, deviceInfo);
                        result.Success = checkConnectionResult;
                        return result;
                    },
                    cancelToken
                );
                tasks.Add(task);
            }
            return tasks;
        }


        /// <summary>
        /// Turns every outcome into a bool. A normal check returns its result. Any exception is
        /// logged and gives false, except for a WebException carrying a 302 with a Location header
        /// (probed recursively) or a 401 (treated as reachable).
        /// </summary>
        private static bool CheckConnectionWithNoThrow(string url, int timeout, string deviceInfo)
        {
            try
            {
                if (CheckNewConnection(url, timeout, deviceInfo))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex, LogType.Debug);
                var webEx = ex as WebException;
                if (webEx != null)
                {
                    //If the server was deployed with authentification and user dont have cookie
                    //response will be redirected to the auth page
                    //so, we need to handle it
                    //and create new connection
                    try
                    {
                        // A response that is not an HttpWebResponse makes this cast throw; the
                        // inner catch logs it and the method returns false.
                        if (webEx.Response != null && ((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.Redirect)
                        {
                            string location = webEx.Response.Headers["Location"];
                            if (location != null)
                            {
                                return CheckConnectionWithNoThrow(location, timeout, deviceInfo);
                            }
                        }
                        //or user cookie may be not actual and will result in error 
                        if (webEx.Response != null && ((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // A 401 means the server answered, so the address counts as reachable
                            // even though the request was refused.
                            return true;
                        }
                    }
                    catch (Exception ex2)
                    {
                        Alnotor.Log.Write(ex2, LogType.Debug);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Builds a throwaway DataStorage pointed at the URL just to run its connection check with
        /// the given timeout.
        /// </summary>
        private static bool CheckNewConnection(string url, int timeout, string deviceInfo)
        {
            var storage = new DataStorage { Url = url };
            bool check = storage.CheckConnection(deviceInfo, timeout, false);
            return check;
        }
    }
}
