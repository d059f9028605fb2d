/*
 * Decides whether a host counts as private (loopback or one of the private IPv4 ranges) and uses
 * that to accept TLS certificates with errors for such hosts. IPv4Info packs addresses into 32-bit
 * numbers and compares them against fixed ranges. For names it resolves DNS.
 * DefaultCertificatePolicy and RemoteCertificateValidationCallback ask IsPrivateUri whenever
 * certificate validation reports a problem. SetServicePointManagerCertificateValidation installs
 * the callback for the whole process.
 */
using System;
using System.Net;

namespace Alnotor.Security
{
    public class DefaultCertificatePolicy : ICertificatePolicy
    {
        public bool CheckValidationResult(
            ServicePoint sp,
            System.Security.Cryptography.X509Certificates.X509Certificate cert,
            WebRequest req,
            int problem
        )
        {
            // A certificate is accepted when validation reported no problem, or when the request's
            // host counts as private.
            return problem == 0 || (req != null && IPv4Info.IsPrivateUri(req.RequestUri));
        }

        /// <summary>
        /// Accepts a certificate with no policy errors; with errors it accepts only for an
        /// HttpWebRequest whose URI is private.
        /// </summary>
        public static bool RemoteCertificateValidationCallback(
            object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors
        )
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;

            // Other senders, such as other client types, or a null sender, are rejected whenever
            // there is an error.
            if (sender == null || !(sender is HttpWebRequest))
                return false;
            if (IPv4Info.IsPrivateUri(((HttpWebRequest)sender).RequestUri))
                return true;

            return false;
        }

        /// <summary>
        /// Sets the process-wide callback, so it affects every later ServicePointManager-based
        /// HTTPS connection, not just one request.
        /// </summary>
        public static void SetServicePointManagerCertificateValidation()
        {
            ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
        }
    }

    public class IPv4Info
    {
        /// <summary>
        /// Packs the address bytes into one number, highest byte first, so address order matches
        /// numeric order for the range checks.
        /// </summary>
        static uint GetIpNum(string ipString)
        {
            var bytes = IPAddress.Parse(ipString).GetAddressBytes();
            uint ipnum =
                (Convert.ToUInt32(bytes[0]) << 24) +
                (Convert.ToUInt32(bytes[1]) << 16) +
                (Convert.ToUInt32(bytes[2]) << 8) +
                Convert.ToUInt32(bytes[3]);

            return ipnum;
        }

        class IPv4Range
        {
            public uint RangeStart;
            public uint RangeEnd;
        }

        /// <summary>
        /// The bounds are computed once, when the class is first used, and cover 127/8, 192.168/16,
        /// 172.16/12 and 10/8, inclusive at both ends.
        /// </summary>
        static IPv4Range Rng127 = new IPv4Range { RangeStart = GetIpNum("127.0.0.0"), RangeEnd = GetIpNum("127.255.255.255") };
        static IPv4Range Rng192 = new IPv4Range { RangeStart = GetIpNum("192.168.0.0"), RangeEnd = GetIpNum("192.168.255.255") };
        static IPv4Range Rng172 = new IPv4Range { RangeStart = GetIpNum("172.16.0.0"), RangeEnd = GetIpNum("172.31.255.255") };
        static IPv4Range Rng10 = new IPv4Range { RangeStart = GetIpNum("10.0.0.0"), RangeEnd = GetIpNum("10.255.255.255") };

        private static bool isIn127(string ipString) { return isIn127(GetIpNum(ipString)); }
        private static bool isIn127(uint x)
        {
            if (x >= Rng127.RangeStart && x <= Rng127.RangeEnd)
                return true;
            return false;
        }

        private static bool isIn192(string ipString) { return isIn192(GetIpNum(ipString)); }
        private static bool isIn192(uint x)
        {
            if (x >= Rng192.RangeStart && x <= Rng192.RangeEnd)
                return true;
            return false;
        }

        private static bool isIn172(string ipString) { return isIn172(GetIpNum(ipString)); }
        private static bool isIn172(uint x)
        {
            if (x >= Rng172.RangeStart && x <= Rng172.RangeEnd)
                return true;
            return false;
        }

        private static bool isIn10(string ipString) { return isIn10(GetIpNum(ipString)); }
        private static bool isIn10(uint x)
        {
            if (x >= Rng10.RangeStart && x <= Rng10.RangeEnd)
                return true;
            return false;
        }

        /// <summary>
        /// True when the packed address falls in any of the four inclusive ranges.
        /// </summary>
        private static bool IsPrivateIp(uint ip)
        {
            if (isIn127(ip) || isIn192(ip) || isIn172(ip) || isIn10(ip)) return true;
            return false;
        }

        public static bool IsPrivateIp(string ipString)
        {
            return IsPrivateIp(GetIpNum(ipString));
        }

        public static bool IsIpAddress(string ipString)
        {
            try { IPAddress.Parse(ipString); }
            catch { return false; }
            return true;
        }

        public static bool IsPrivateHostName(string hostName)
        {
            try
            {
                // A name without a dot, such as localhost or a bare machine name, is treated as
                // private without any DNS lookup.
                if (!hostName.Contains("."))
                    return true;

                // A name counts as private if any one of its resolved addresses is private.
                var entry = Dns.GetHostEntry(hostName);
                foreach (var item in entry.AddressList)
                {
                    if (IsPrivateIp(item.ToString()))
                        return true;
                }

                return false;
            }
            catch
            {
                // DNS failures and a null name end here as not private.
                return false;
            }
        }

        /// <summary>
        /// An IP literal host is checked directly, and anything else goes through the host-name
        /// path; a null URI gives false.
        /// </summary>
        public static bool IsPrivateUri(Uri uri)
        {
            try
            {
                string str = uri.Host;
                if (!IsIpAddress(str))
                    return IsPrivateHostName(str);
                return IsPrivateIp(str);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A string that is not a valid absolute URI gives false instead of throwing.
        /// </summary>
        public static bool IsPrivateUrl(string url)
        {
            try
            {
                return IsPrivateUri(new Uri(url));
            }
            catch
            {
                return false;
            }
        }
    }
}
