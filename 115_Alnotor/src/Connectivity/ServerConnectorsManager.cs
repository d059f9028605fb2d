/*
 * Static entry point that forwards connector registration and event calls to one
 * IServerEventsStrategy. Intialize must run first: every other call goes through CheckInit, which
 * throws until a strategy is set.
 */
using System;
using Alnotor.Warehouse;


namespace Alnotor.Connectivity
{
    [System.Runtime.InteropServices.ComVisible(false)]    
    public class ServerConnectorsManager
    {
        private static IServerEventsStrategy _strategy = null;

        /// <summary>
        /// A previous strategy that implements IDisposable is disposed before the new one takes
        /// over; passing null returns the manager to the uninitialized state.
        /// </summary>
        public static void Intialize(IServerEventsStrategy strategy)
        {
            if (_strategy != null && _strategy is IDisposable)
                ((IDisposable)_strategy).Dispose();
            
            _strategy = strategy;
        }

        public static bool IsInitialized
        {
            get { return _strategy != null; }
        }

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
            // Throws a plain Exception whose message is passed through LR.Get.
            if (_strategy == null)
                throw new Exception(LR.Get("ServerConnectorsManager is not initialized."));
        }
    }

}
