/*
 * Shared list contract: IsInList always tests a plain address, while Add and Remove take the
 * storage's own entry type.
 */
using Alnotor.Warehouse.DataService.Authorization.IPFilter.Entry;
using System.Net;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public enum AuthType
    { 
        Device =0,
        Token =1,
        LoginPass =2
    }

    public interface IStorage<E>
    {
        bool IsInList(IPAddress ip);

        bool Add(E ip);

        bool Remove(E ip);

        void Save();

        void Load();
    }

}
