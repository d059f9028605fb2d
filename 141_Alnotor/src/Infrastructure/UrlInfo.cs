using System;
using System.Globalization;

namespace Alnotor.Infrastructure
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class UrlInfo
	{
        AppInstance appInstance;
        public UrlInfo(AppInstance instance)
        {
            appInstance = instance;
        }

		/// <summary>
		/// Appends /swagger to the same base address that RestOdata returns.
		/// </summary>
		public string Swagger
		{
			get
			{
                if (!appInstance.CacheSettings.ServerMode)
                    return "";
                string ds_server = appInstance.ConnectionString;
                string protocol = appInstance.CacheSettings.ServerSettings.DataService.UseHttps ? "https" : "http";
                // The case-insensitive prefix test also matches "https" and any other text that
                // begins with those four letters.
                if (ds_server.StartsWith("http", true, CultureInfo.CurrentCulture))
                    return String.Format("{0}/swagger", ds_server);
                else
                    return String.Format("{0}://{1}/swagger", protocol, ds_server);
			}
		}
        public string RestOdata
        {
            get
            {
                if (!appInstance.CacheSettings.ServerMode)
                    return "";
                string ds_server = appInstance.ConnectionString;
                string protocol = appInstance.CacheSettings.ServerSettings.DataService.UseHttps ? "https" : "http";
                if (ds_server.StartsWith("http", true, CultureInfo.CurrentCulture))
                    return ds_server;
                else 
                    return String.Format("{0}://{1}", protocol, ds_server);
            }
        }

        public string RestOdata1
        {
            get
            {
                if (!appInstance.CacheSettings.ServerMode)
                    return "";
                string ds_server = appInstance.ConnectionString;
                string protocol = appInstance.CacheSettings.ServerSettings.DataService.UseHttps ? "https" : "http";
                if (ds_server.StartsWith("http", true, CultureInfo.CurrentCulture))
                {
                    return String.Format("{0}/api/v1", ds_server);
                }
                else
                {
                    return String.Format("{0}://{1}/api/v1", protocol, ds_server);
                }
            }
        }
    }
}
