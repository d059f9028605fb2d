using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using Alnotor.Diagnostics;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact.Forms.Common
{
    public static class ConnectionUtils
    {
        /// <summary>
        /// Milliseconds, used both as the web service Timeout and as the ICMP ping timeout.
        /// </summary>
        private const int ServicePingTimeout = 3000;

        public static bool GetAppServerPingStatus(string appServerUrl)
        {
            try
            {
                // Any failure, including the 3-second timeout, yields false.
                var webService = ManagerService.GetService(appServerUrl);
                webService.Timeout = ServicePingTimeout;
                webService.Ping();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string GetAddressFromHost(string host)
        {
            try
            {
                var address = host;
                if (!address.Contains("//")) 
                {
                    address = "http://" + address;
                }
                
                var uri = new Uri(address);
                return uri.Host;
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        public static bool GetDataSeverConnectionStatus()
        {
            try
            {
                // Success only means the call returned; a WebException is rethrown for the caller,
                // and any other exception gives false.
                MainApp.DataStorageService.GetDataServerConnectionStatus();
                return true;
            }
            catch (WebException)
            {
                throw;
            }
            catch
            {
                return false;
            }
        }

        public static bool GetPingAddressStatus(string serviceUrl)
        {
            try
            {
                if (serviceUrl.IndexOf("//") < 0)
                {
                    serviceUrl = "http://" + serviceUrl;
                }
                var uri = new Uri(serviceUrl);
                using (var ping = new Ping())
                {
                    // Ping resolves the host name itself; a resolution failure throws and is
                    // caught, giving false.
                    var reply = ping.Send(uri.Host, ServicePingTimeout);
                    if (reply == null)
                        return false;
                    return reply.Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsLocalIpAddress(string addr)
        {
            if (string.IsNullOrEmpty(addr))
            {
                return false;
            }
            // Lower and upper bounds are paired by index and compared byte by byte below.
            byte[][] localRangesMin =
            {
                IPAddress.Parse("10.0.0.0").GetAddressBytes(),
                IPAddress.Parse("100.64.0.0").GetAddressBytes(),
                IPAddress.Parse("172.16.0.0").GetAddressBytes(),
                IPAddress.Parse("192.168.0.0").GetAddressBytes()
            };
            byte[][] localRangesMax = 
            {
                IPAddress.Parse("10.255.255.255").GetAddressBytes(),
                IPAddress.Parse("100.124.255.255").GetAddressBytes(),
                IPAddress.Parse("172.31.255.255").GetAddressBytes(),
                IPAddress.Parse("192.168.255.255").GetAddressBytes()
            };
            if (addr.IndexOf("//") < 0)
            {
                addr = "http://" + addr;
            }
            // This parse is outside the try, so a string that Uri rejects throws to the caller.
            var uri = new Uri(addr);
            try
            {
                var ipList = Dns.GetHostAddresses(uri.Host);
                foreach (var ip in ipList)
                {
                    // Only IPv4 addresses are tested; IPv6 results are skipped.
                    if (ip.AddressFamily != AddressFamily.InterNetwork) continue;
                    var ipBytes = ip.GetAddressBytes();
                    for (var i = 0; i < localRangesMin.Length; i++)
                    {
                        var allEqual = true;
                        var inRange = true;
                        var localRangeMin = localRangesMin[i];
                        var localRangeMax = localRangesMax[i];
                        for (var j = 0; j < localRangeMin.Length && (allEqual && inRange); j++)
                        {
                            allEqual &= ipBytes[j] >= localRangeMin[j];
                            inRange &= ipBytes[j] <= localRangeMax[j];
                            if (j == localRangeMin.Length - 1 && allEqual && inRange)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (SocketException ex)
            {
                // A resolve failure whose message contains this text counts as local; other socket
                // errors are logged and give false.
                if (ex.Message.Contains("Could not resolve host"))
                {
                    return true;
                }
                Log.Write(ex, Log.LogType.Error);
            }
            return false;
        }

        public static bool IsLocalIpAddress(IList<string> addresses)
        {
            // Returns true as soon as one address is local; a null or empty list gives false.
            if (addresses == null || addresses.Count == 0)
            {
                return false;
            }
            foreach (var address in addresses)
            {
                if (IsLocalIpAddress(address))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
