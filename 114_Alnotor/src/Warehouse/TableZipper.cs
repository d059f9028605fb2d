/*
 * Builds zip archives of exchange tables in background tasks and shares them between clients that
 * ask for the same set of tables. Each request maps to a key from GetZipKey and then to a
 * ZipContainer, which holds the zipping task, a reference count and, for split requests, the keys
 * of its per-table archives. Each client holds up to three keys: in work, ready, and handed out.
 * Clients poll IsAnyZipReadyForClient, which starts work, then call BeginGetTablesZip for the file
 * paths and EndGetTablesZip to release them. Unreferenced containers are deleted after a grace
 * period, and lockObject, taken re-entrantly, guards all shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Alnotor.Warehouse
{
    internal class TableZipper : IZipTablesManager
    {
        /// <summary>
        /// Grace period in minutes between a container reaching zero references and its entry and
        /// file becoming eligible for deletion.
        /// </summary>
        private const int MINUTES_TILL_DELETE = 30;
        /// <summary>
        /// Prefix for combined-archive keys. The trailing newline separates it from the table names
        /// that follow, which are newline-joined as well.
        /// </summary>
        private const string ALL_ZIP_KEY = "#AllZips\n";
        /// <summary>
        /// When more clients than this are registered, IsAnyZipReadyForClient answers at once
        /// instead of waiting on an in-progress task.
        /// </summary>
        private const int MAX_CLIENTS_TO_WAIT = 3;
        /// <summary>
        /// Upper bound in milliseconds on that wait.
        /// </summary>
        private const int MAX_MS_TO_WAIT = 1000;

        private string dataFolder;
        private object lockObject = new object();

        /// <summary>
        /// References counts client slots, and through SoloKeys parent split containers, that hold
        /// this entry. Task resolves to the archive path or paths, or to an empty string on
        /// failure. SoloKeys is set only for split containers. EndLiveTime is when an unreferenced
        /// container may go. RealFileName stays empty for split containers, which own no file.
        /// </summary>
        private class ZipContainer
        {
            public int References = 0;
            public Task<string> Task;
            public string[] SoloKeys = null;
            public DateTime EndLiveTime = DateTime.MaxValue;
            public string RealFileName = string.Empty;
        }

        /// <summary>
        /// inWorkZipKey is the archive being built for the client, readyZipKey its latest finished
        /// one, and beginZipKey the one handed out by BeginGetTablesZip and not yet released; an
        /// empty string means none. Filling or clearing a slot adds or removes a container
        /// reference, and promotion from in work to ready carries the existing reference over.
        /// </summary>
        private class ClientContainer
        {
            public string inWorkZipKey = string.Empty;
            public string readyZipKey = string.Empty;
            public string beginZipKey = string.Empty;
        }

        /// <summary>
        /// Keyed by GetZipKey output. Entries leave only through the cleanup pass in
        /// CleanUpOldZipKeys.
        /// </summary>
        private Dictionary<string, ZipContainer> zipDictionary = new Dictionary<string, ZipContainer>();
        private Dictionary<string, ClientContainer> clientDictionary = new Dictionary<string, ClientContainer>();
        /// <summary>
        /// Keys whose containers reached zero references. minDeleteTime is the earliest deadline
        /// among them, or MaxValue when nothing is due, and lets each poll skip cleanup cheaply.
        /// </summary>
        private HashSet<string> zipKeysToDelete = new HashSet<string>();
        private DateTime minDeleteTime = DateTime.MaxValue;

        /// <summary>
        /// Removes leftover archives when the manager is built so files from earlier runs do not
        /// pile up. The folder must already exist, or EnumerateFiles throws.
        /// </summary>
        public TableZipper(string strConnectionDataFolder)
        {
            dataFolder = strConnectionDataFolder;
            CleanDataFolder();
        }

        private void CleanDataFolder()
        {
            // The pattern matches the "Tables_<guid>.zip" names created by GetSingleZipTask, and
            // also names with extra suffixes after ".zip".
            string[] tableFiles = Directory.EnumerateFiles(dataFolder, "Table*.zip*").ToArray();
            foreach (var file in tableFiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                    // A file that cannot be deleted is logged and skipped, and construction
                    // continues.
                    Log.Write(String.Format(LR.Get("Ошибка удаления временного файла для соединения. Файл: {0}"), file), Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// Passed on to ZipTablesToFile by every zipping task started after it is set.
        /// </summary>
        public bool Enabled { get; set; }

        #region IZipTablesManager Members

        /// <summary>
        /// Registers the client on its first call, updates its slots, may start zipping, and
        /// returns whether a ready archive exists. When nothing is ready and no more than
        /// MAX_CLIENTS_TO_WAIT clients are registered, it waits up to MAX_MS_TO_WAIT for the
        /// client's in-progress task, so short jobs can be answered in the same call.
        /// </summary>
        public bool IsAnyZipReadyForClient(List<string> forExchange, List<string> forExchangeSQL, bool bSeparateZips, InvokeArgs args, string clientKey)
        {
            Task<string> zipTask = null;
            lock (lockObject)
            {
                // Runs on every poll but only schedules work once the earliest deletion deadline
                // has passed.
                CleanUpOldZipKeys();
                if (!clientDictionary.ContainsKey(clientKey))
                {
                    clientDictionary.Add(clientKey, new ClientContainer());
                }
                ClientContainer client = clientDictionary[clientKey];
                bool found = IsAnyZipReadyForClientUnsafe(forExchange, forExchangeSQL, bSeparateZips, args, client);

                if (found || clientDictionary.Count > MAX_CLIENTS_TO_WAIT)
                {
                    return found;
                }
                if (client.inWorkZipKey != string.Empty)
                {
                    zipTask = zipDictionary[client.inWorkZipKey].Task;
                }
            }

            // The wait runs after the lock is released so other clients are not blocked. A true
            // result here does not promote the key to ready; the next poll or BeginGetTablesZip
            // does that.
            if (zipTask != null)
            {
                zipTask.Wait(MAX_MS_TO_WAIT);

                if ((zipTask.IsCompleted) && (zipTask.Result != string.Empty))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Caller must hold lockObject. Trace: on a first request for A and B combined, key
        /// "#AllZips\nA\nB" is absent and in-work is empty, so in-work takes the key, StartZipping
        /// creates the container with one reference, and false is returned. A later poll finds the
        /// task finished, promotes the key to ready, and returns true.
        /// </summary>
        private bool IsAnyZipReadyForClientUnsafe(List<string> forExchange, List<string> forExchangeSQL, bool bSeparateZips, InvokeArgs args, ClientContainer clientContainer)
        {
            string zipKey = GetZipKey(forExchange, forExchangeSQL, bSeparateZips);
            // A finished task with an empty result counts as failed. The same request restarts it
            // with no extra reference, reusing the container and its file path.
            if ((zipDictionary.ContainsKey(zipKey)) && (zipDictionary[zipKey].Task.IsCompleted) && 
                (zipDictionary[zipKey].Task.Result == string.Empty))
            {
                StartZipping(forExchange, forExchangeSQL, bSeparateZips, args, 0);
            }
            // Promotes a finished in-work archive to ready and releases the previously ready one;
            // the in-work reference carries over to the ready slot.
            if ((clientContainer.inWorkZipKey != string.Empty) && 
                (zipDictionary[clientContainer.inWorkZipKey].Task.IsCompleted) && 
                (zipDictionary[clientContainer.inWorkZipKey].Task.Result != string.Empty))
            {
                RemoveReference(clientContainer.readyZipKey);
                clientContainer.readyZipKey = clientContainer.inWorkZipKey;
                clientContainer.inWorkZipKey = string.Empty;
            }

            // A request for the archive the client already holds or is building leaves the slots
            // unchanged.
            if (zipKey == clientContainer.readyZipKey || zipKey == clientContainer.inWorkZipKey)
            {
                return clientContainer.readyZipKey != string.Empty;
            }

            if (zipDictionary.ContainsKey(zipKey))
            {
                // Another client already finished this archive. This client takes a reference to
                // it and drops both of its current slots.
                if ((zipDictionary[zipKey].Task.IsCompleted) && (zipDictionary[zipKey].Task.Result != string.Empty))
                {
                    AddReference(zipKey);

                    RemoveReference(clientContainer.inWorkZipKey);
                    RemoveReference(clientContainer.readyZipKey);
                    clientContainer.readyZipKey = zipKey;
                    clientContainer.inWorkZipKey = string.Empty;
                }
                else if (clientContainer.inWorkZipKey == string.Empty)
                {
                    AddReference(zipKey);
                    clientContainer.inWorkZipKey = zipKey;
                }
                return clientContainer.readyZipKey != string.Empty;
            }
            else
            {
                // Nothing exists yet for this key. A new job starts only when the client has none
                // in progress; otherwise the request is ignored until that job finishes.
                if (clientContainer.inWorkZipKey == string.Empty)
                {
                    clientContainer.inWorkZipKey = zipKey;
                    StartZipping(forExchange, forExchangeSQL, bSeparateZips, args, 1);
                }
                return clientContainer.readyZipKey != string.Empty;
            }
        }

        /// <summary>
        /// Recursion passes the increment to each per-table container of a split archive, so shared
        /// per-table archives stay alive while any combined holder does. Unknown keys, including
        /// the empty string, are ignored, and the nested lock on lockObject is re-entrant.
        /// </summary>
        private void AddReference(string zipKey)
        {
            lock (lockObject)
            {
                if (zipDictionary.ContainsKey(zipKey))
                {
                    var zipContainer = zipDictionary[zipKey];
                    zipContainer.References++;
                    if (zipContainer.SoloKeys != null)
                    {
                        for (int i = 0; i < zipContainer.SoloKeys.Length; i++)
                        {
                            AddReference(zipContainer.SoloKeys[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddReference. The parent and every per-table child are each checked for zero
        /// references after their decrement.
        /// </summary>
        private void RemoveReference(string zipKey)
        {
            lock (lockObject)
            {
                if (zipDictionary.ContainsKey(zipKey))
                {
                    var zipContainer = zipDictionary[zipKey];
                    zipContainer.References--;
                    if (zipContainer.SoloKeys != null)
                    {
                        for (int i = 0; i < zipContainer.SoloKeys.Length; i++)
                        {
                            RemoveReference(zipContainer.SoloKeys[i]);
                        }
                    }
                    CheckForZeroReferenceUnsafe(zipKey, zipContainer);
                }
            }
        }

        /// <summary>
        /// Caller must hold lockObject. Deletion is scheduled rather than done: the deadline
        /// becomes now plus MINUTES_TILL_DELETE. minDeleteTime is set only when the set had been
        /// empty, since a key added later is due no earlier than those already queued.
        /// </summary>
        private void CheckForZeroReferenceUnsafe(string zipKey, ZipContainer zipContainer)
        {
            if (zipContainer.References <= 0)
            {
                zipContainer.EndLiveTime = DateTime.Now + TimeSpan.FromMinutes(MINUTES_TILL_DELETE);
                zipKeysToDelete.Add(zipKey);
                if (zipKeysToDelete.Count == 1)
                {
                    minDeleteTime = zipContainer.EndLiveTime;
                }
            }
        }

        /// <summary>
        /// Hands out the client's ready archive by pinning it in beginZipKey with its own reference
        /// until EndGetTablesZip. It fills retTableKeys from the key and returns the task result:
        /// one path, or newline-joined paths for a split archive. readyOrInWork reports whether
        /// anything is ready or pending, even when the returned string is empty.
        /// </summary>
        public string BeginGetTablesZip(string clientKey, List<string> retTableKeys, ref bool readyOrInWork)
        {
            lock (lockObject)
            {
                readyOrInWork = false;
                if (clientDictionary.ContainsKey(clientKey))
                {
                    ClientContainer client = clientDictionary[clientKey];
                    if (client.inWorkZipKey != string.Empty)
                    {
                        if ((zipDictionary[client.inWorkZipKey].Task.IsCompleted) && 
                            (zipDictionary[client.inWorkZipKey].Task.Result != string.Empty))
                        {
                            RemoveReference(client.readyZipKey);
                            client.readyZipKey = client.inWorkZipKey;
                            client.inWorkZipKey = string.Empty;
                        }
                        readyOrInWork = true;
                    }

                    if (client.readyZipKey != string.Empty)
                    {
                        if (client.beginZipKey != string.Empty)
                        {
                            RemoveReference(client.beginZipKey);
                        }
                        AddReference(client.readyZipKey);
                        client.beginZipKey = client.readyZipKey;
                        readyOrInWork = true;
                    }
                    if (client.beginZipKey != string.Empty && zipDictionary.ContainsKey(client.beginZipKey))
                    {
                        if (retTableKeys != null)
                        {
                            // A combined key yields "#AllZips" as its first element because the
                            // prefix ends with the separator: "#AllZips\nA\nB" gives "#AllZips",
                            // "A" and "B".
                            retTableKeys.AddRange(client.beginZipKey.Split('\n'));
                        }

                        // Reading Result under the lock does not block here, because a key only
                        // reaches the ready slot, and from there beginZipKey, once its task has
                        // finished.
                        return zipDictionary[client.beginZipKey].Task.Result;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Releases the handed-out archive. If it is still the client's ready archive, the ready
        /// slot is cleared and its reference dropped as well, so the next poll asks for a fresh
        /// archive instead of returning the same one.
        /// </summary>
        public void EndGetTablesZip(string clientKey)
        {
            lock (lockObject)
            {
                if (clientDictionary.ContainsKey(clientKey))
                {
                    ClientContainer client = clientDictionary[clientKey];
                    if (client.beginZipKey != string.Empty)
                    {
                        if (client.readyZipKey == client.beginZipKey)
                        {
                            RemoveReference(client.beginZipKey);
                            client.readyZipKey = string.Empty;
                        }
                        RemoveReference(client.beginZipKey);
                        client.beginZipKey = string.Empty;
                    }
                }
            }
        }
        

        #endregion
        
        /// <summary>
        /// Example: separate=false with tables A and B gives "#AllZips\nA\nB". A single table never
        /// gets the prefix, so it shares its key with the per-table entry of split archives. Note
        /// the two lists are joined as one newline-separated list.
        /// </summary>
        private static string GetZipKey(List<string> forExchange, List<string> forExchangeSQL, bool separateZips)
        {
            int tablesCount = forExchange.Count + forExchangeSQL.Count;
            string zipKey = (separateZips || (tablesCount == 1) ? "" : ALL_ZIP_KEY) + string.Join("\n", forExchange.Concat(forExchangeSQL));
            return zipKey;
        }

        /// <summary>
        /// Caller must hold lockObject. A missing container is created with a new
        /// "Tables_&lt;guid&gt;.zip" path and, when addRef is 0, queued for deletion at once so an
        /// unclaimed archive is still cleaned up. An existing container whose task is running or
        /// succeeded is reused with addRef added. Only a failed one gets a new task, which keeps
        /// the same path.
        /// </summary>
        private Task<string> GetSingleZipTask(List<string> forExchange, List<string> forExchangeSQL, bool bSeparateZips, InvokeArgs invokeArgs, int addRef)
        {
            string realFileName;
            lock (lockObject)
            {
                string zipKey = GetZipKey(forExchange, forExchangeSQL, bSeparateZips);
                ZipContainer zipContainer;
                if (!zipDictionary.ContainsKey(zipKey))
                {
                    zipContainer = new ZipContainer();
                    zipDictionary.Add(zipKey, zipContainer);
                    zipContainer.RealFileName = Path.Combine(dataFolder, String.Format("Tables_{0}.zip", Guid.NewGuid()));
                    zipContainer.SoloKeys = null;
                    if (addRef == 0)
                    {
                        CheckForZeroReferenceUnsafe(zipKey, zipContainer);
                    }
                }
                else
                {
                    zipContainer = zipDictionary[zipKey];
                    if (!(zipContainer.Task.IsCompleted && zipContainer.Task.Result == string.Empty))
                    {
                        zipContainer.References += addRef;
                        return zipContainer.Task;
                    }
                }
                zipContainer.References += addRef;
                
                // The path is copied into a local under the lock so the task works on the value
                // fixed here.
                realFileName = zipContainer.RealFileName;
                
                zipContainer.Task = Task.Run(() =>
                {
                    try
                    {
                        // Any exception from zipping becomes an empty result, which callers treat
                        // as failure and may restart.
                        return BaseRuntimeContext.Current.TablesManager.ZipTablesToFile(realFileName, ref forExchange, ref forExchangeSQL, invokeArgs, Enabled);
                    }
                    catch
                    {
                        return string.Empty;
                    }
                });

                return zipContainer.Task;
            }
        }

        /// <summary>
        /// Blocks with no timeout until the client's in-progress archive finishes. It returns at
        /// once for an unknown client, when a ready archive exists, or when nothing is in progress,
        /// and it waits outside the lock.
        /// </summary>
        public void WaitToReady(string clientKey)
        {
            Task zipTask = null;
            lock (lockObject)
            {
                if (clientDictionary.ContainsKey(clientKey))
                {
                    ClientContainer client = clientDictionary[clientKey];
                    if (client.readyZipKey != string.Empty)
                    {
                        return;
                    }
                    if (client.inWorkZipKey != string.Empty)
                    {
                        zipTask = zipDictionary[client.inWorkZipKey].Task;
                    }
                }
            }
            if (zipTask != null)
            {
                zipTask.Wait();
            }
        }

        /// <summary>
        /// Builds a split archive from one single-table archive per table, keyed by the table name
        /// alone, so each is shared with any other request for that table. The container owns no
        /// file, and SoloKeys lists the per-table keys. The task result joins the per-table paths
        /// with newlines, or is empty if any table failed.
        /// </summary>
        private void GetManyZipTask(List<string> forExchange, List<string> forExchangeSQL, bool bSeparateZips, InvokeArgs invokeArgs, int addRef)
        {
            lock (lockObject)
            {
                string zipKey = GetZipKey(forExchange, forExchangeSQL, bSeparateZips);
                ZipContainer zipContainer;
                if (!zipDictionary.ContainsKey(zipKey))
                {
                    zipContainer = new ZipContainer();
                    zipDictionary.Add(zipKey, zipContainer);
                    zipContainer.RealFileName = string.Empty;
                    zipContainer.SoloKeys = forExchange.Concat(forExchangeSQL).ToArray();
                }
                else
                {
                    zipContainer = zipDictionary[zipKey];
                    if (!(zipContainer.Task.IsCompleted && zipContainer.Task.Result == string.Empty))
                    {
                        zipContainer.References += addRef;
                        return;
                    }
                }
                zipContainer.References += addRef;
                zipContainer.Task = Task.Run(async () =>
                {
                    try
                    {
                        // Throttling: after queuing each table, while total processor use is at
                        // least 75 percent, the loop awaits the oldest table task not yet awaited
                        // before queuing more. The first NextValue call only primes the counter,
                        // whose first reading returns 0.
                        System.Diagnostics.PerformanceCounter cpuCounter = new System.Diagnostics.PerformanceCounter("Processor", "% Processor Time", "_Total");
                        List<Task<string>> waitList = new List<Task<string>>();
                        int lastWaited = 0;

                        cpuCounter.NextValue();
                        for (int i = 0; i < forExchange.Count; i++)
                        {
                            List<string> forExchangeTemp = new List<string>();
                            List<string> forExchangeSQLTemp = new List<string>();
                            forExchangeTemp.Add(forExchange[i]);
                            lock (lockObject)
                            {
                                // Each per-table container receives the parent's reference count
                                // at the moment of this call as its addRef.
                                waitList.Add(GetSingleZipTask(forExchangeTemp, forExchangeSQLTemp, true, invokeArgs, zipContainer.References));
                            }
                            while (cpuCounter.NextValue() >= 75 && lastWaited < waitList.Count)
                            {
                                await waitList[lastWaited];
                                lastWaited++;
                            }
                        }
                        for (int i = 0; i < forExchangeSQL.Count; i++)
                        {
                            List<string> forExchangeTemp = new List<string>();
                            List<string> forExchangeSQLTemp = new List<string>();
                            forExchangeSQLTemp.Add(forExchangeSQL[i]);
                            lock (lockObject)
                            {
                                waitList.Add(GetSingleZipTask(forExchangeTemp, forExchangeSQLTemp, true, invokeArgs, zipContainer.References));
                            }
                            while (cpuCounter.NextValue() >= 75 && lastWaited < waitList.Count)
                            {
                                await waitList[lastWaited];
                                lastWaited++;
                            }
                        }

                        // Every per-table task is awaited before any result is checked, so a
                        // failure is reported only after all tables finish.
                        await Task.WhenAll(waitList.ToArray());
                        if (waitList.Where(t => t.Result == string.Empty).Count() > 0)
                        {
                            return string.Empty;
                        }

                        return string.Join("\n", waitList.Select(v => v.Result).Where(v => v != string.Empty).ToArray());
                    }
                    catch
                    {
                        return string.Empty;
                    }
                });
            }
        }

        /// <summary>
        /// Caller must hold lockObject. A combined request, or a split request with exactly one
        /// table, gets one archive file; a split request with two or more tables goes through
        /// per-table archives. A single table yields the same key either way, because GetZipKey
        /// leaves out the prefix for it.
        /// </summary>
        private void StartZipping(List<string> forExchange, List<string> forExchangeSQL, bool bSeparateZips, InvokeArgs invokeArgs, int addRef)
        {
            lock (lockObject)
            {
                string zipKey = GetZipKey(forExchange, forExchangeSQL, bSeparateZips);
                if ((!bSeparateZips) || (forExchange.Count + forExchangeSQL.Count == 1))
                {
                    GetSingleZipTask(forExchange, forExchangeSQL, bSeparateZips, invokeArgs, addRef);
                }
                else
                {
                    GetManyZipTask(forExchange, forExchangeSQL, bSeparateZips, invokeArgs, addRef);
                }
            }
        }

        /// <summary>
        /// Once the earliest deadline has passed, schedules a background pass that rebuilds the
        /// deletion set. The deadline is checked again inside the task because several polls may
        /// schedule passes before the first one runs.
        /// </summary>
        private void CleanUpOldZipKeys()
        {
            lock (lockObject)
            {
                if (minDeleteTime < DateTime.Now)
                {
                    Task.Factory.StartNew(() =>
                    {
                        lock (lockObject)
                        {
                            if (minDeleteTime < DateTime.Now)
                            {
                                HashSet<string> keysToDelete = new HashSet<string>();
                                minDeleteTime = DateTime.MaxValue;
                                foreach (string zipKey in zipKeysToDelete)
                                {
                                    ZipContainer zipContainer = zipDictionary[zipKey];
                                    // A container whose task is still running gets its deadline
                                    // pushed back by another grace period.
                                    if (!zipContainer.Task.IsCompleted)
                                    {
                                        zipContainer.EndLiveTime = DateTime.Now + TimeSpan.FromMinutes(MINUTES_TILL_DELETE);
                                    }
                                    // Only containers still at zero references and past their
                                    // deadline are removed. A file-backed container goes only once
                                    // its file is deleted and otherwise gets another grace period;
                                    // a split container owns no file and is dropped directly.
                                    if (zipContainer.References == 0 && zipContainer.EndLiveTime < DateTime.Now)
                                    {
                                        if (zipContainer.RealFileName != string.Empty)
                                        {
                                            if (TryDeleteFile(zipDictionary[zipKey].RealFileName))
                                            {
                                                zipDictionary.Remove(zipKey);
                                                continue;
                                            }
                                            zipContainer.EndLiveTime = DateTime.Now + TimeSpan.FromMinutes(MINUTES_TILL_DELETE);
                                        }
                                        else
                                        {
                                            zipDictionary.Remove(zipKey);
                                            continue;
                                        }
                                    }
                                    // Containers that regained references leave the set here and
                                    // rejoin when their count drops to zero again. The rest stay,
                                    // and minDeleteTime becomes the earliest of their deadlines.
                                    if (zipContainer.References == 0)
                                    {
                                        keysToDelete.Add(zipKey);
                                        if (zipContainer.EndLiveTime < minDeleteTime)
                                        {
                                            minDeleteTime = zipContainer.EndLiveTime;
                                        }
                                    }

                                }
                                zipKeysToDelete = keysToDelete;
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Only IOException, such as a file still in use, gives false, which leads to a retry after
        /// another grace period. File.Delete does not fail for a missing file, so a container whose
        /// file was never written is still removed.
        /// </summary>
        private bool TryDeleteFile(string realFileName)
        {
            try
            {
                File.Delete(realFileName);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        
    }
}
