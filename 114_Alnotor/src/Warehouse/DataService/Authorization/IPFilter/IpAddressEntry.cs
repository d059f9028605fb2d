/*
 * Base of all list entries; each subclass decides through Contains whether an address falls inside
 * it.
 */
using System.Net;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public abstract class IpAddressEntry
    {
        public abstract bool Contains(IPAddress ip);

        public bool IsFixed { get; }

        protected IpAddressEntry()
        {
        }
    }
}
