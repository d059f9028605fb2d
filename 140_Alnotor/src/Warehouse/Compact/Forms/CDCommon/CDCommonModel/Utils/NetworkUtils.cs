using System;
using System.Net.NetworkInformation;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.Utils
{
    /// <summary>
    /// Checks reachability by ICMP ping to public DNS servers. Each ping waits up to 3000 ms, so a
    /// full check can block for about 6 s.
    /// </summary>
    public static class NetworkUtils
    {
        /// <summary>
        /// The scheme prefix lets Uri extract the host; the ping goes to the bare address.
        /// </summary>
        const string YANDEX_DNS = "http://77.88.8.8";
        const string GOOGLE_DNS = "http://8.8.8.8";

        public static bool LastPingStatus { get; set; }

        public static bool GetInternetAccessState()
        {
            //Известная проблема для экранов терминалов - пинги для сетей из инструкции решили не делать и хватит достаточности только ссылок
            //https://github.com/dotnet/core/issues/1692

            try
            {
                // The second server is tried only when the first does not reply.
                bool isInternetAccess = GetPingStatus(YANDEX_DNS); //пинг DNS яндекса (если не будет доступа, пинг DNS гугла)
                if (!isInternetAccess)
                {
                    isInternetAccess = GetPingStatus(GOOGLE_DNS);
                }
                LastPingStatus = isInternetAccess;
                return isInternetAccess;
            }
            catch (Exception ex)
            {
                // если инет не работает, то выскочит исключение, в блоке исключения вернем, что инета нет
                LastPingStatus = false;
                return false;
            }
        }

        /// <summary>Вовзаращет результат пинга сайта, используется класс ping, данный метод всегда при нормальном интернете будет возвращать true, в случае если для нас критично
        /// инет подключен или нет, данный метод не подходит. Для нас более подойдет проверка на доступность работы с сервисом, habr.com/ru/post/419873 отзыв про встроенный ping, что его достаточно</summary>
        /// <param name="url">Url для ping'а</param>
        public static bool GetPingStatus(string url)
        {
            try
            {
                if (url.IndexOf("//") < 0)
                    url = "http://" + url;

                var uri = new Uri(url);
                using (Ping ping = new Ping())
                {
                    // Any status other than Success, and any exception, gives false.
                    // LastPingStatus is written here and again by the caller.
                    if (ping.Send(uri.Host, 3000).Status == IPStatus.Success)
                    {
                        LastPingStatus = true;
                        return true;
                    }
                    LastPingStatus = false;
                    return false;
                }
            }
            catch
            {
                LastPingStatus = false;
                return false;
            }
        }
    }
}
