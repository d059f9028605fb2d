/*
 * Holds one process-wide IServerEventsStrategy in a static field and forwards connector
 * registration, clearing and event calls to it. Intialize must run first, because every other call
 * goes through CheckInit, which throws if no strategy is set.
 */
using System;

namespace Alnotor.Connectivity
{
    public class ServerConnectorsManager
    {
        private static IServerEventsStrategy _strategy;

        public static void Intialize(IServerEventsStrategy strategy)
        {
            // Replacing a strategy first disposes the previous one when it implements IDisposable.
            // Passing null clears the field, so IsInitialized becomes false.
            if (_strategy != null && _strategy is IDisposable)
                (_strategy as IDisposable).Dispose();

            _strategy = strategy;
        }

        public static bool IsInitialized { get { return _strategy != null; } }

        public static void Add(IConnectivityBase connector)
        {
            CheckInit();
            _strategy.AddConnector(connector);
        }

        public static void ClearConnections()
        {
            CheckInit();
            _strategy.ClearConnections();
        }

        public static object RunEvent(EventType eventType, ServerEventParams prms)
        {
            CheckInit();
            return _strategy.RunEvent(eventType, prms);
        }

        public static bool EventExists(EventType eventType)
        {
            CheckInit();
            return _strategy.EventExists(eventType);
        }

        private static void CheckInit()
        {
            if (_strategy == null)
            {
                throw new Exception(LR.Get("ServerConnectorsManager is not initialized."));
            }
        }
    }
}
