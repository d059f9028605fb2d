/*
 * Keeps a process-wide registry of sessions by id and binds each thread to at most one session id,
 * so code on that thread can find its session through Get(). Both maps are static and guarded by
 * lockObj. Add(DeviceInfo, ...) reuses the calling thread's session when its client address, app
 * instance id and DeviceInfo object all match, and otherwise replaces it. Lookups by thread first
 * purge threads that have stopped or aborted, together with their sessions.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    [ProgId("Alnotor.Warehouse.ServerSession")]
    [Guid("99CCE094-6ADD-486b-9076-236A138F460D")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ServerSession
    {
        private static readonly Dictionary<string, ServerSession> serverSessions =
            new Dictionary<string, ServerSession>();

        private static readonly Dictionary<Thread, string> serversessionIds = new Dictionary<Thread, string>();

        private static readonly object lockObj = new object();
        private ActionSession activeSession;

        public static void Add(ServerSession serverSession)
        {
            lock (lockObj)
            {
                if (serverSessions.ContainsKey(serverSession.Id))
                {
                    serverSessions.Remove(serverSession.Id);
                }
                serverSessions[serverSession.Id] = serverSession;
                // When a thread is rebound to a different id, the session it was bound to before
                // is dropped from the registry.
                if (serversessionIds.ContainsKey(Thread.CurrentThread))
                {
                    string oldid = serversessionIds[Thread.CurrentThread];
                    if (oldid != serverSession.Id && serverSessions.ContainsKey(oldid))
                    {
                        serverSessions.Remove(oldid);
                    }
                    serversessionIds.Remove(Thread.CurrentThread);
                }
                serversessionIds[Thread.CurrentThread] = serverSession.Id;
            }
        }

        public static ServerSession Add(DeviceInfo info, string clientIp = "", string serverAppInstanceId = "")
        {
            ServerSession existing = Get();
            if (existing != null)
            {
                // DeviceInfo is compared by reference, so an equal but separate DeviceInfo object
                // still leads to a new session. On any mismatch the thread's old session is
                // removed first.
                if (existing.ClientIP != clientIp || existing.ServerAppInstanceId != serverAppInstanceId ||
                    !ReferenceEquals(info, existing.DeviceInfo))
                {
                    Remove(Thread.CurrentThread);
                }
                else
                {
                    return existing;
                }
            }
            // Every new session gets a fresh GUID string as its id.
            var session = new ServerSession
            {
                Id = System.Guid.NewGuid().ToString(),
                DeviceInfo = info,
                ClientIP = clientIp,
                ServerAppInstanceId = serverAppInstanceId
            };
            Add(session);
            return session;
        }

        /// <summary>
        /// Also unbinds the calling thread, whatever id it was bound to.
        /// </summary>
        public static void Remove(string sessionId)
        {
            lock (lockObj)
            {
                serverSessions.Remove(sessionId);
                serversessionIds.Remove(Thread.CurrentThread);
            }
        }

        public static void Remove(Thread thread)
        {
            lock (lockObj)
            {
                if (serversessionIds.ContainsKey(thread))
                {
                    string sessionId = serversessionIds[thread];
                    serverSessions.Remove(sessionId);
                    serversessionIds.Remove(thread);
                }
            }
        }

        public static ServerSession Get(string sessionId)
        {
            lock (lockObj)
            {
                return serverSessions.ContainsKey(sessionId) ? serverSessions[sessionId] : null;
            }
        }

        public static ServerSession Get()
        {
            return Get(Thread.CurrentThread);
        }

        public static ServerSession Get(Thread thread)
        {
            // Dead threads are purged before the lookup. A thread whose id points to a session
            // that was already removed yields null.
            CleanThreads();
            lock (lockObj)
            {
                // Get(string) takes lockObj again. Monitors are re-entrant on the same thread, so
                // this nesting does not deadlock.
                return serversessionIds.ContainsKey(thread) ? Get(serversessionIds[thread]) : null;
            }
        }

        private static void CleanThreads()
        {
            lock (lockObj)
            {
                var removeList = new List<Thread>();
                foreach (Thread thr in serversessionIds.Keys)
                {
                    // Collects only threads whose state equals Stopped or Aborted. Removal happens
                    // in a second loop because the key collection cannot change while it is being
                    // enumerated.
                    switch (thr.ThreadState)
                    {
                        case ThreadState.Stopped:
                        case ThreadState.Aborted:
                            removeList.Add(thr);
                            break;
                    }
                }
                foreach (Thread thr in removeList)
                {
                    serverSessions.Remove(serversessionIds[thr]);
                    serversessionIds.Remove(thr);
                }
            }
        }

        public static string GetCurrentSessionId()
        {
            var session = Get();
            // Returns null when the calling thread has no session.
            return session?.Id;
        }

        public string Id { get; set; }
        public string ClientIP { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
        public string ServerAppInstanceId { get; set; }

        [XmlSerializable(XmlSerializationType.None)]
        public bool AddSessionToEventCalls { get; set; }

        [XmlSerializable(XmlSerializationType.None)]
        public object PreviousEventCallResult { get; set; }

        public ActionSession ActiveSession
        {
            get
            {
                // Created on first access and replaced by RegisterActiveSession. This field is not
                // guarded by lockObj.
                if (activeSession == null)
                {
                    activeSession = new ActionSession();
                }
                return activeSession;
            }
        }

        public void RegisterActiveSession(ActionSession session)
        {
            activeSession = session;
        }
    }
}
