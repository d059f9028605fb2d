/*
 * Holds two static callback objects that a host can assign and read. GetRequestStatistics builds a
 * snapshot of the request counters from Request_next's static counts.
 */
using Cassini;
using Alnotor.Hosting.Statistics;

namespace Alnotor.Hosting
{
    public static class HostingCallBack
    {
        #region MemberVars

        /// <summary>
        /// Both fields are static, so one callback and one statistics provider are shared by all
        /// callers in the AppDomain; each is null until a host assigns it.
        /// </summary>
        private static IHostingCallBack _callback = null;
        private static IHostingStatistic _callbackStatistic = null;
      
        #endregion MemberVars

        #region Property

        public static IHostingCallBack CallBacks
        {
            get
            {
                return _callback;
            }
            set
            {
                _callback = value;
            }
        }

        public static IHostingStatistic StatisticGenerateCallBacks
        {
            get
            {
                return _callbackStatistic;
            }
            set
            {
                _callbackStatistic = value;
            }
        }

        #endregion Property
        #region Public Method

        /// <summary>
        /// Each call returns a new object whose four values are copied one at a time from
        /// Request_next; later changes to the live counters do not update it.
        /// </summary>
        public static RequestStatistics GetRequestStatistics()
        {
            RequestStatistics retR = new RequestStatistics();
            retR.TotalRequestInProcessCount = Request_next.AllRequestCount;            
            retR.StreamRequestInProcessCount = Request_next.StreamRequestCount;
            retR.StreamRequestFailedInProcessCount = Request_next.StreamRequestFailedCount;
            retR.TotalRequestFailedInProcessCount = Request_next.AllRequestFailedCount;
            return retR;
        }

        #endregion Public Method
    }
}
