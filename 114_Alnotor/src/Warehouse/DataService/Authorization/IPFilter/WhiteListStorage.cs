/*
 * Keeps the address entries that are exempt from all blocking, both in memory and in whitelist.dat
 * under the Server folder of the main path. One reader-writer lock guards the list for lookups,
 * edits, loading and saving. The modified flag lets Save skip the file when no fixed entry has
 * changed. IPFilterService.Save writes this list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Net;
using Alnotor.Warehouse.DataService.Authorization.IPFilter.Entry;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public class WhiteListStorage : IStorage<IpAddressEntry>
    {
        private const string FILE_NAME = "whitelist.dat";

        /// <summary>
        /// Entries are kept in insertion order, and duplicates are allowed.
        /// </summary>
        List<IpAddressEntry> ipList = new List<IpAddressEntry>();
        ReaderWriterLock _lock = new ReaderWriterLock();
        /// <summary>
        /// Raised only by adding or removing a fixed entry, the only kind Save writes.
        /// </summary>
        bool modified = true;

        public WhiteListStorage()
        {
            modified = true;
        }

        /// <summary>
        /// Linear scan under the read lock. A true from any entry's Contains ends it, and null
        /// entries are skipped.
        /// </summary>
        public bool IsInList(IPAddress ip)
        {
            try
            {
                _lock.AcquireReaderLock(-1);
                foreach (var ipAddress in ipList)
                {
                    if (ipAddress != null)
                    {
                        if (ipAddress.Contains(ip))
                        {
                            return true;
                        }
                    }
                }

            }
            finally
            {

                _lock.ReleaseReaderLock();
            }
            return false;
        }

        public bool Add(IpAddressEntry ip)
        {
            if (ip.IsFixed)
            {
                modified = true;
            }
            try
            {
                _lock.AcquireWriterLock(-1);

                ipList.Add(ip);

            }
            finally
            {
                _lock.ReleaseWriterLock();
            }
            return true;
        }

        /// <summary>
        /// Writes one line per fixed entry in its ToString form, the format IpAddressCreator reads
        /// back. A failed write leaves the flag set, so a later Save retries.
        /// </summary>
        public void Save()
        {
            if (!modified) return;
            try
            {
                var fileName = Path.Combine(Path.Combine(PathConfiguration.MainPath, "Server"), FILE_NAME);
                _lock.AcquireReaderLock(-1);

                File.WriteAllLines(fileName, ipList.Where(x => x.IsFixed).Select(x => x.ToString()).ToArray());
                modified = false;
            }
            catch (Exception ex)
            {
                modified = true;
                Log.Write("Ошибка при записи белого списка ip адресов!", ex);
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Appends parsed lines to the current list without clearing it. Unparsable lines come back
        /// null from IpAddressCreator and are dropped, and a missing file leaves the list as it
        /// was.
        /// </summary>
        public void Load()
        {
            this.modified = false;
            var fileName = Path.Combine(Path.Combine(PathConfiguration.MainPath, "Server"), FILE_NAME);
            if (File.Exists(fileName))
            {
                try
                {
                    _lock.AcquireWriterLock(-1);

                    foreach (var line in File.ReadAllLines(fileName))
                    {
                        IpAddressEntry ipadress = IpAddressCreator.CreateFromString(line);
                        if (ipadress != null)
                        {
                            ipList.Add(ipadress);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("Ошибка при чтении белого списка ip адресов!", ex);
                }
                finally
                {
                    _lock.ReleaseWriterLock();
                }
            }
        }


        /// <summary>
        /// Removes only the very instance given, since the shown entry classes keep reference
        /// equality.
        /// </summary>
        public bool Remove(IpAddressEntry ip)
        {
            if (ip.IsFixed)
            {
                modified = true;
            }
            try
            {
                _lock.AcquireWriterLock(-1);

                return ipList.Remove(ip);

            }
            finally
            {
                _lock.ReleaseWriterLock();
            }
        }
    }
}
