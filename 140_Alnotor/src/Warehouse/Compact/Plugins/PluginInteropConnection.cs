/*
 * Holds the Android service connection to one plugin and gives access to it through a
 * ClientPluginInvoker. OnServiceConnected stores the binder, and the first read of Invoker builds
 * the invoker over that binder, using the current InvokerTimeout. Timeout events from the invoker
 * are passed on through OnInvokeTimeout. OnServiceDisconnected clears both the binder and the
 * invoker, so the next read of Invoker builds a new one.
 */
using System;
using Android.Content;
using Android.OS;
using Alnotor.PluginInterop;
using Com.Alnotor.Plugin;
using ComponentType = Android.Content.ComponentName;

namespace Alnotor.Warehouse.Compact.Plugins
{
    public class PluginInteropConnection : Java.Lang.Object, IPluginConnection
    {
        /// <summary>
        /// Stays -1 until InvokerTimeout is set; the factory sets 5000 when it creates each
        /// connection.
        /// </summary>
        private int _invokerTimeout = -1;

        public bool IsConnected
        {
            // True only while a binder is held: it turns true in OnServiceConnected and false
            // again in OnServiceDisconnected.
            get { return _binder != null; }
        }

        private ClientPluginInvoker _invoker;
        private IBinder _binder;

        public ClientPluginInvoker Invoker
        {
            get
            {
                if (_invoker == null)
                {
                    // The timeout is read only here, so changing InvokerTimeout later does not
                    // affect an invoker that already exists.
                    _invoker = new ClientPluginInvoker(IPluginInteropStub.AsInterface(_binder), InvokerTimeout);
                    // Removing the handler before adding it keeps it from being attached twice.
                    _invoker.OnTimeout -= _invoker_OnTimeout;
                    _invoker.OnTimeout += _invoker_OnTimeout;
                }

                return _invoker;
            }
        }

        public int InvokerTimeout
        {
            get { return _invokerTimeout; }
            set { _invokerTimeout = value; }
        }

        public void OnServiceConnected(ComponentType name, IBinder service)
        {
            try
            {
                PrintToLogInfo("OnServiceConnected");
                _binder = service;
            }
            catch (Exception ex)
            {
                Log.Write("OnServiceConnected exception", ex);
                // Rethrows after logging so the caller still sees the failure.
                throw;
            }
        }

        public void OnServiceDisconnected(ComponentType name)
        {
            PrintToLogInfo("OnServiceDisconnected");
            _binder = null;
            if (_invoker != null)
            {
                _invoker.OnTimeout -= _invoker_OnTimeout;
                // Dropping the invoker makes the next read of Invoker build one over a new binder
                // instead of keeping the old one.
                _invoker = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_invoker != null)
            {
                _invoker.OnTimeout -= _invoker_OnTimeout;
            }
        }

        public event ClientPluginInvoker.OnTimeoutEventHandler OnInvokeTimeout;

        private void _invoker_OnTimeout(EventArgs ea)
        {
            // Copying the delegate into a local first means a subscriber that leaves between the
            // null check and the call cannot cause a null call.
            var handler = OnInvokeTimeout;
            if (handler != null)
                handler(ea);
        }

        private void PrintToLogInfo(string methodName)
        {
            Log.Write(string.Format("PluginInteropConnection.{0}", methodName), Log.LogType.Info);
        }
    }
}
