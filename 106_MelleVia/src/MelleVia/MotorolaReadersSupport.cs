using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Symbol.RFID3;
using System.Net.NetworkInformation;
using System.Net;
using System.Threading;
using System.Text.RegularExpressions;
using Alnotor;

namespace MelleVia
{
    /// <summary>
    /// Finds one vendor's networked RFID readers on the local subnets and builds reader entries for
    /// them.
    /// </summary>
    class MotorolaReadersSupport: RfidReadersSupport
    {
        internal static readonly Regex urlRegex = new Regex(@"^(https?://)?" +
                                     @"((?<model>[^@]*)\@)?" +
                                     @"(?<ip>\d\d\d?\.\d\d?\d?\.\d\d?\d?\.\d\d?\d?)" +
                                     @"(\:(?<port>\d+))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static bool IsUrlValid(string url)
        {
            return urlRegex.IsMatch(url);
        }

        public override RfidReaderModel DetermineReaderModel(string url, bool express)
        {
            Match m = urlRegex.Match(url);
            if (!m.Success) return null;

            var models = m.Groups["model"].ToString();
            // A model prefix in the address decides the model by itself. An unknown prefix gives
            // null without touching the network.
            if (models.Length > 0)
            {
                if (models.StartsWith("MotorolaFX74", StringComparison.InvariantCultureIgnoreCase) ||
                    models.StartsWith("FX74", StringComparison.InvariantCultureIgnoreCase)) return MotorolaReaderModels.MotorolaFX7400;

                if (models.StartsWith("MotorolaXR48", StringComparison.InvariantCultureIgnoreCase) ||
                    models.StartsWith("XR48", StringComparison.InvariantCultureIgnoreCase)) return MotorolaReaderModels.MotorolaXR480;
                
                return null;
            }

            // Express mode never probes the network, so an address without a prefix gives null.
            if (!express)
            {
                IPAddress ip = IPAddress.Parse(m.Groups["ip"].ToString());
                return DetermineReaderModel(ip);
            }

            return null;
        }

        /// <summary> Determines the type/model of the device </summary>
        public static RfidReaderModel DetermineReaderModel(IPAddress ip)
        {
            var hostname = Dns.GetHostName();
            var rdns = Dns.GetHostEntry(ip.ToString());

            // When reverse lookup returns this machine's own host name, that name says nothing
            // about the device, so the model is read from its web page instead.
            if (rdns.HostName == hostname)
            {
                try
                {
                    System.Net.WebClient w = new System.Net.WebClient();
                    byte[] response = w.DownloadData("http://" + ip.ToString());
                    string s = System.Text.Encoding.UTF8.GetString(response);
                    if (s.Contains("Motorola RFID Reader Configuration")) return MotorolaReaderModels.MotorolaFX7400;
                    if (s.Contains("RFID Reader Admin Console")) return MotorolaReaderModels.MotorolaXR480;
                    return null;
                }
                catch
                {
                    // Any download or decoding failure counts as not a recognised reader.
                    return null;
                }
            }
            else if (rdns.HostName.StartsWith("FX7400")) return MotorolaReaderModels.MotorolaFX7400;
            else if (rdns.HostName.StartsWith("XR4X")) return MotorolaReaderModels.MotorolaXR480;
            return null;
        }

        /// <summary>
        /// Search for readers withing LAN subnets
        /// </summary>
        public override RfidReaderCollection LookupReaders(ReaderFoundEventHandler readerFound)
        {
            // Returns null rather than an empty collection when no network is available.
            if (!NetworkInterface.GetIsNetworkAvailable()) return null;
            var result = new RfidReaderCollection();

            object theadlock = new object();
            var ipAdrList = new List<IPAddress>();

            // This address is always probed, whatever adapters are present.
            ipAdrList.Add(IPAddress.Parse("169.254.10.1"));

            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (UnicastIPAddressInformation ip4 in adapter.GetIPProperties().UnicastAddresses)
                    {
                        if (ip4.Address.IsAdressLocal() || ip4.IPv4Mask.IsSubnetLocal())
                        {
                            foreach (var ip in ip4.Address.EnumerateSubnet(ip4.IPv4Mask)) ipAdrList.Add(ip);
                        }
                    }
                }
            }
            // done drops as each probe thread finishes and began drops as each one starts. Both
            // are shared across threads, so they change only under theadlock.
            var done = ipAdrList.Count;
            var began = ipAdrList.Count;
            var running = 0;

            ParameterizedThreadStart pts=null;

            void q(object state)
            {
                READER_TYPE readerType = READER_TYPE.FX;
                IPHostEntry rdns = null;
                var ip = (IPAddress)state;
                MotorolaRfidReader reader = null;
                RfidReaderModel model = null;

                try
                {
                    lock (theadlock) { began--; running++; }

                    //검색 대상이 모토롤라 리더가 아님을 확인하면 쿼리할 필요가 없다.
                    model = DetermineReaderModel(ip);
                    // Not a recognised reader, so there is no login attempt. The reader stays
                    // null, so the callback is skipped, but finally still updates the counters.
                    if (model==null) return;
                    if (model==MotorolaReaderModels.MotorolaFX7400) readerType = READER_TYPE.FX;
                    else readerType = READER_TYPE.XR;

                    //리더 관리 객체
                    ReaderManagement ddm = new ReaderManagement();
                    LoginInfo lig = new LoginInfo();

                    lig.HostName = ip.ToString();

                    //공장 초기화를 반영하지 전까지는 비밀번호는 admin / change 로 고정하므로, 이 값을 입력 후 로그인 한다.
                    lig.UserName = "admin";
                    lig.Password = "change";
                    lig.SecureMode = SECURE_MODE.HTTP;
                    lig.ForceLogin = true;

                    //로그인 시도
                    ddm.Login(lig, readerType);

                    //리더 속성에 쿼리
                    var url = string.Format("http://{0}@{1}:{2}", model.Name, ip, ddm.LLRPConnection.Config.Port);
                    var name = ddm.ReaderInfo.Name;
                    switch (readerType)
                    {
                        case READER_TYPE.FX: model = MotorolaReaderModels.MotorolaFX7400; break;
                        default: model = MotorolaReaderModels.MotorolaXR480; break;
                    }
                    reader = new MotorolaRfidReader(url, name, model);
                    
                    lock (result) result.Add(reader);

                    ddm.Logout();
                }
                catch (OperationFailureException ex)
                {
                    Log.Write(ex, "Symbol.RFID3.OperationFailureException, " + ip.ToString());
                    // With these two failures the device is still listed, with no port in its
                    // address. Its name falls back to "Motorola" unless rdns is set.
                    if (ex.StatusDescription == "RM command processing failed" ||
                        ex.StatusDescription == "Invalid Username or password")
                    {
                        if (readerType == READER_TYPE.FX) model = MotorolaReaderModels.MotorolaFX7400; 
                        else model = MotorolaReaderModels.MotorolaXR480;
                        var url = string.Format("http://{0}@{1}", model.Name, ip);
                        var name = "Motorola";
                        if (rdns != null) name = rdns.HostName;
                        reader = new MotorolaRfidReader(url, name, model);
                        lock (result) result.Add(reader);
                    }
                }
                catch (Exception ex)
                {
                    if (Api.DetailedLog) Log.Write(ex, ip.ToString());
                }
                finally
                {
                    // The lock keeps callback invocations from these threads from running
                    // concurrently.
                    if (readerFound != null && reader!=null) lock (typeof(RfidReader)) readerFound.Invoke(reader);
                    lock (theadlock) { done--; running--; }
                }
            }

            foreach (var ip in ipAdrList)
            {
                // Once more than 100 probes are running, pause 200 ms before starting the next
                // thread.
                if (running > 100) Thread.Sleep(200);
                if (pts == null) pts = new ParameterizedThreadStart(q);
                new Thread(pts) { IsBackground = true, Name = ip.ToString() }.Start(ip);
            }
            // Only when a callback is given does this block until every probe thread has finished.
            if (readerFound != null) while (done > 0) Thread.Sleep(100);

            return result;
        }

    }

}
