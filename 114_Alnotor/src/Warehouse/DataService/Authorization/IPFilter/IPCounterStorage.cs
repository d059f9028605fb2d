/*
 * Counts login attempts in the ASP.NET cache to decide when an address should be refused. Each
 * attempt adds a cache item with a random key that expires DenyOnDiffIPTime milliseconds later,
 * and the item's removal callback lowers the matching counter, so each counter holds the attempts
 * made within that window. One counter covers all addresses and trips a global block; a
 * per-address container stored under the address string covers each client. Only Add does work;
 * the other interface members are empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Net;
using System.Threading;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public class IPCounterStorage : IStorage<IPAddress>
    {
        IPFilterSettings settings;

        public IPCounterStorage(IPFilterSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Per-address counter, kept in the cache under the address text.
        /// </summary>
        private class CacheConteiner
        {
            /// <summary>
            /// Обратный счетчик соединений
            /// </summary>
            public volatile int Count;

            /// <summary>
            /// Коллекция ключей с обратным отсчетом. Что бы можно было декрементировать значение Count по истечении времени строки в кеше.
            /// </summary>
            public Cache CacheCount = HttpRuntime.Cache;
        }

        /// <summary>
        /// Признак блокировки по любому ip
        /// </summary>
        bool _blockAll = false;

        /// <summary>
        /// Общий обратный счетчик соединений
        /// </summary>
        volatile int _ipallcount = 0;

        /// <summary>
        /// кеш с обратным епериодом для счетчика
        /// </summary>
        Cache _cacheAll = HttpRuntime.Cache;

        /// <summary>
        /// кеш определенных ip адресов
        /// </summary>
        Cache _cacheIps = HttpRuntime.Cache;

        /// <summary>
        /// Добавляет ip адрес в лог подключений. Возвращает TRUE если подключение разрешено.
        /// </summary>
        /// <param name="ip">адрес</param>
        /// <returns>TRUE если подключение разрешено</returns>
        public bool Add(IPAddress ip)
        {
            bool ret = true;
            try
            {
                // While the global block holds, every attempt is refused without being counted,
                // and only the expiry callback below can lift the block.
                if (_blockAll) return false;

                DateTime d = DateTime.Now;
                string key = Guid.NewGuid().ToString();
                d = d.AddMilliseconds(settings.DenyOnDiffIPTime);

                int count = Interlocked.Increment(ref _ipallcount);
                _cacheAll.Add(key, 1, null, d, TimeSpan.Zero, CacheItemPriority.Normal, ((k, x, r) =>
                {
                    // Example with DenyOnDiffIPCount 10: the eleventh attempt inside the window
                    // makes the count 11 and sets the block. When one of those items expires, the
                    // count drops to 10 and the block clears.
                    if (Interlocked.Decrement(ref _ipallcount) <= settings.DenyOnDiffIPCount)
                        _blockAll = false;
                }));
                if (count > settings.DenyOnDiffIPCount)
                {
                    ret = false;
                    _blockAll = true;
                }

                // The first attempt from an address only creates its container and is not counted.
                // Example with DenyOnOneIPCount 3: attempts two to four give counts 1 to 3 and
                // pass, and the fifth gives 4 and is refused.
                var ipkey = ip.ToString();
                var ipobj = _cacheIps.Get(ip.ToString());
                if (ipobj != null)
                {
                    CacheConteiner isipcount = ipobj as CacheConteiner;
                    if (isipcount == null)
                    {
                        isipcount = new CacheConteiner();
                    }

                    _cacheIps[ipkey] = isipcount;

                    int counteachip = Interlocked.Increment(ref isipcount.Count);

                    isipcount.CacheCount.Add(Guid.NewGuid().ToString(), 1, null, d, TimeSpan.Zero, CacheItemPriority.Normal, ((k, x, r) =>
                    {
                        CacheConteiner cnt = isipcount;
                        if (cnt != null)
                        {
                            Interlocked.Decrement(ref cnt.Count);
                        }
                    }));

                    // A per-address refusal returns at once. A global refusal still runs this
                    // counting and then returns through ret.
                    if (counteachip > settings.DenyOnOneIPCount)
                    {
                        return false;
                    }
                }
                else
                {
                    _cacheIps.Add(ipkey, new CacheConteiner(), null, DateTime.MaxValue, new TimeSpan(0, 0, 0, 0, settings.DenyOnOneIPTime), CacheItemPriority.Normal, null);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the attempt is allowed unless the global count had
                // already tripped before the error.
                Log.Write("Ошибка проверки ип адреса!", ex);
            }
            return ret;
        }

        #region IStorage<IPAddress> Members


        public bool IsInList(IPAddress ip)
        {
            return false;
        }

        public void Load()
        {
            
        }

        public bool Remove(IPAddress ip)
        {
            return false;
        }

        public void Save()
        {
            
        }

        #endregion
    }
}
