/*
 * Data holder for four request counters that HostingCallBack.GetRequestStatistics fills from
 * Request_next: requests in process and failed requests, each counted for all requests and for
 * stream requests.
 */
namespace Alnotor.Hosting.Statistics
{
    /// <summary>
    /// All counters start at zero and have public setters, so an instance is a mutable copy that
    /// does not follow later changes in the live counts.
    /// </summary>
    public class RequestStatistics
    {

        private int _streamRequestInProcessCount = 0;
        private int _streamRequestFailedInProcessCount = 0;

        private int _totalRequestInProcessCount = 0;
        private int _totalRequestFailedInProcessCount = 0;
        
        public int StreamRequestInProcessCount
        {
            get { return _streamRequestInProcessCount; }
            set { _streamRequestInProcessCount = value; }
        }

        public int TotalRequestInProcessCount
        {
            get { return _totalRequestInProcessCount; }
            set { _totalRequestInProcessCount = value; }
        }

        public int StreamRequestFailedInProcessCount
        {
            get { return _streamRequestFailedInProcessCount; }
            set { _streamRequestFailedInProcessCount = value; }
        }

        public int TotalRequestFailedInProcessCount
        {
            get { return _totalRequestFailedInProcessCount; }
            set { _totalRequestFailedInProcessCount = value; }
        }
    }
}
