using System;
using Cassini;
using Alnotor;

namespace Alnotor.Hosting
{
    /// <summary>
    /// Supplies an HTML fragment for the dashboard home page.
    /// </summary>
    public interface IHostingStatistic
    {
        /// <summary>
        /// Calls when retriving dashboard home page
        /// </summary>
        /// <returns>html string, that will be rendered on dashboard home page</returns>
        String OnRequestStatisticBody();
    }

    /// <summary>
    /// Notified with the method name when a web service call ends.
    /// </summary>
    public interface IHostingCallBack
    {
        void OnEndWebServiceCall(string methodName);
    }
}
