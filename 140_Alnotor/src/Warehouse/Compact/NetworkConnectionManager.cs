using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The connection check of online exchange (in no part; written from ConnectionManager, which makes it unless
    /// the exchange goes through folders, and after BatchConnectionManager): every CycleInterval the data service's
    /// connection is checked and MainApp.Online follows it; paused, stopped or debugged, nothing is checked.
    /// </summary>
    internal class NetworkConnectionManager : ConnectionManager, IDisposable
    {
        private Timer _cycleTimer;

        void IDisposable.Dispose()
        {
            StopImpl(false);
        }

        protected override void BeginImpl(int delay, bool clearManagerState)
        {
            if (_cycleTimer != null)
                Stop(clearManagerState);
            _cycleTimer = new Timer(CheckConnection, null, delay, CycleInterval);
            Stopped = false;
        }

        protected override void StopImpl(bool clearManagerState)
        {
            if (_cycleTimer != null)
            {
                _cycleTimer.Dispose();
                _cycleTimer = null;
            }
            base.StopImpl(clearManagerState);
        }

        private void CheckConnection(object state)
        {
            if (Paused || ManualSync || ExchangeCheckPaused || MainApp.IsDebug || MainApp.DataStorageService == null)
                return;
            CommonDevice.Current.OnBeginCheckConnection();
            bool online = MainApp.DataStorageService.CheckConnection(StartupCheckConnectionTimeout);
            if (MainApp.Online != online)
                MainApp.Online = online;
        }
    }
}
