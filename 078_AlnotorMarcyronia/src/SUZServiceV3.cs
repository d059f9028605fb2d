using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
    /// <summary>
    /// Base of the third-version SUZ clients (SUZServiceV3Light, ...Milk, ...). It differs from SUZServiceV2
    /// in the URL suffix, to which each product group appends its own segment, and in calls that take the
    /// default timeout.
    /// </summary>
    public class SUZServiceV3 : SUZServiceBase
    {
        public SUZServiceV3()
        {
        }

        public SUZServiceV3(string url) : base(url)
        {
        }

        public SUZServiceV3(string url, string clientToken) : base(url, clientToken)
        {
        }

        public SUZServiceV3(ISUZAuthParamsProvider authProvider) : base(authProvider)
        {
        }

        public SUZServiceV3(string url, ISUZAuthParamsProvider authProvider) : base(url, authProvider)
        {
        }

        public SUZServiceV3(string url, string clientToken, ISUZAuthParamsProvider authProvider)
            : base(url, clientToken, authProvider)
        {
        }

        protected override string DefaultUrlSuffix => "/api/v3";

        /// <summary>
        /// The full address of a method of this client, e.g. "/orders" under ".../api/v3/light".
        /// </summary>
        protected Uri PrepareUri(string relativeUri)
        {
            return CombineUri(relativeUri);
        }

        protected T Invoke<T>(Uri uri, string method, byte[] data)
        {
            return Invoke<T>(uri, method, data, 0);
        }

        protected T Invoke<T>(Uri uri, string method, Dictionary<string, string> hdrs, byte[] data)
        {
            return Invoke<T>(uri, method, hdrs, data, 0);
        }

        protected override void CheckConnection(int timeout)
        {
            Invoke<string>(PrepareUri("/ping"), "GET", null, timeout);
        }
    }
}
