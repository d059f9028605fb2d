/*
 * Carries the result of a client data request between threads: one side fills the properties and
 * calls RaiseGotResult, the other blocks in WaitForResult.
 */
using System;
using System.Threading;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
    public class GetClientDataAsyncState : IDisposable
    {
        public DateTime CallTime { get; set; }
        public Boolean Completed { get; set; }
        public NeedExchangeState NeedExchangeState { get; set; }
        public MessageCollection Messages { get; set; }

        private ManualResetEvent _waitGotResultEvent = new ManualResetEvent(false);

        public void RaiseGotResult()
        {
            if(_waitGotResultEvent != null)
                _waitGotResultEvent.Set();
        }

        public bool WaitForResult(int waitTimeout)
        {
            if (_waitGotResultEvent == null)
                return false;

            // The event is manual-reset, so once raised every later wait returns true at once;
            // false means the timeout elapsed or Dispose already ran.
            return _waitGotResultEvent.WaitOne(waitTimeout, false);
        }

        public void Dispose()
        {
            if(_waitGotResultEvent != null)
            {
                _waitGotResultEvent.Dispose();
                _waitGotResultEvent = null;
            }
        }
    }
}
