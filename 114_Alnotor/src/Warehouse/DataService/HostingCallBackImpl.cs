using System.Collections.Generic;
using System.Threading;
using Alnotor.Hosting;

namespace Alnotor.Warehouse.DataService
{
    /// <summary>
    /// Callback interface Implementation for linking with server hosting mechanism
    /// </summary>
    public class HostingCallBackImpl : IHostingCallBack
    {
        /// <summary>
        /// Called by the hosting after the web method (or any other service method) completes, including error or
        /// timeout execution termination
        /// </summary>
        /// <param name="methodName">The name of the methos calle</param>
        public void OnEndWebServiceCall( string methodName )
        {
            //clean the session association
            ServerSession.Remove( Thread.CurrentThread );
        }
    }
}
