/*
 * Single server-side gate that decides whether a request's addresses are blocked and reacts to
 * failed logins. IsBlockedIP checks each address against the white list and then the black list.
 * ProcessBadAuth feeds failed password attempts into the counter storage, adds an address that
 * trips a limit to the black list, and picks the refusal response. Both methods get the direct
 * address, and the last forwarded one when configured, through GetAdresses.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public class IPFilterService
    {
        private static IPFilterService _instance;
        private static object _lockSingletone = new object();

        /// <summary>
        /// Получить Singletone объект ресурса фильтрации запросов.
        /// Только для серверного приложения!
        /// </summary>
        public static IPFilterService Instance
        {
            // Double-checked lock. The instance is published only after Init returns, so
            // IsInitialized turns true only for a loaded object.
            get
            {
                if (_instance == null)
                {
                    lock (_lockSingletone)
                    {
                        if (_instance == null)
                        {
                            var instance = new IPFilterService();
                            instance.Init();
                            _instance = instance;
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Признак того что ресурс проинициализирован
        /// </summary>
        public static bool IsInitialized
        {
            get
            {
                return _instance != null;
            }
        }


        IPCounterStorage _ipCounter;
        WhiteListStorage _whitelist = new WhiteListStorage();
        BlackListStorage _blacklist = new BlackListStorage();

        /// <summary>
        /// Настройки IP фильтров
        /// </summary>
        public IPFilterSettings Settings { get; private set; }

        /// <summary>
        /// Возвращает TRUE, если запрос нужно заблокировать. FALSE если запрос проходит
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool IsBlockedIP(IRequestSource request)
        {
            // A null Settings does not disable the check. Init always sets it, so a null value
            // only arises for an instance whose Init has not run.
            if (Settings != null && !Settings.IsEnabled)
            {
                return false;
            }

            var addresses = GetAdresses(request);

            foreach (var ip in addresses)
            {
                // Loopback addresses are never blocked, and a white-list match overrides any
                // black-list match for the same address.
                if (!System.Net.IPAddress.IsLoopback(ip))
                {
                    if (!IsInWhiteList(ip))
                    {
                        if (IsInBlackList(ip))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Сохранить настройки
        /// </summary>
        internal void Save()
        {
            _whitelist.Save();
        }

        /// <summary>
        /// Settings come from the app instance's data-service settings, or from a new default
        /// AppInstanceServer when there is no app instance. They must exist before the counter
        /// storage is built, because that storage keeps this reference.
        /// </summary>
        public void Init()
        {
            Settings = new IPFilterSettings(DataStorage.AppInstance == null ? new Infrastructure.AppInstanceServer() : DataStorage.AppInstance.GetSettings().ServerSettings.DataService);
            _whitelist.Load();
            _blacklist.Load();
            _ipCounter = new IPCounterStorage(Settings);
        }

        private bool IsInWhiteList(IPAddress ip)
        {
            return _whitelist.IsInList(ip);
        }

        private bool IsInBlackList(IPAddress ip)
        {
            return _blacklist.IsInList(ip);
        }

        /// <summary>
        /// An attempt is counted only when a password was given and the address is not
        /// white-listed. When the counter refuses, the address is added to the black list once and
        /// the ban is logged.
        /// </summary>
        private bool IsBanned(IPAddress ip, AuthType typeauth, string pass, string login)
        {
            if (!String.IsNullOrEmpty(pass))
            {
                if (!IsInWhiteList(ip))
                {
                    bool isban = !_ipCounter.Add(ip);
                    if (isban)
                    {
                        if (!IsInBlackList(ip))
                        {
                            _blacklist.Add(new SingleIpAddressEntry(ip));
                        }

                        Alnotor.Log.Write("Забанен ip адрес:" + ip.ToString());
                        return isban;
                    }
                }
            }
            return false;
        }

        public AuthResponse ProcessBadAuth(IRequestSource request, AuthType typeauth, string pass, string login = "")
        {
            // Token authentication never counts toward a ban. The loop stops at the first banned
            // address, and loopback addresses are skipped.
            if (Settings.IsEnabled && typeauth != AuthType.Token)
            {
                bool isban = false;
                var addresses = GetAdresses(request);


                foreach (var ip in addresses)
                {
                    if (!System.Net.IPAddress.IsLoopback(ip))
                    {
                        isban = IsBanned(ip, typeauth, pass, login);
                    }
                    if (isban) break;
                }

                if (isban)
                {
                    // IPFilterSettings sets DenyAction to Forbidden in its constructor. An action
                    // with no case here, such as Unauthorized, falls through to the unauthorized
                    // response below.
                    switch (this.Settings.DenyAction)
                    {
                        case DenyActionType.Abort:
                            return AuthResponse.Create_ServiceUnAvailable();
                        case DenyActionType.Forbidden:
                            return AuthResponse.Create_Forbidden();
                        case DenyActionType.NotFound:
                            return AuthResponse.Create_NotFound();
                    }
                }
            }

            return AuthResponse.Create_UnAuthorized();
        }

        /// <summary>
        /// The direct address comes first. A remote address that does not parse gives an empty
        /// list, which makes both callers treat the request as not blocked.
        /// </summary>
        private List<IPAddress> GetAdresses(IRequestSource request)
        {
            List<IPAddress> ipaddress = new List<IPAddress>();

            IPAddress ipaddr = null;
            if (IPAddress.TryParse(request.GetIPAddress(), out ipaddr))
            {
                ipaddress.Add(ipaddr);

                if (Settings.IsForwarder || System.Net.IPAddress.IsLoopback(ipaddr))
                {
                    var forwarder = request.GetIPAddressForwarder();

                    if (!String.IsNullOrEmpty(forwarder))
                    {
                        var ips = forwarder.Split(',');
                        if (ips.Length > 0)
                        {
                            //Берем только последний адрес: его добавил ближайший прокси, предыдущие адреса передает сам клиент.
                            IPAddress ipadr = null;
                            if (IPAddress.TryParse(ips[ips.Length - 1].Trim(), out ipadr) && ipadr != null)
                            {
                                ipaddress.Add(ipadr);
                            }
                        }
                    }
                }
            }
            return ipaddress;
        }
    }
}
