/*
 * Builds a list entry from one text line: a '/' makes a mask entry, otherwise a '-' makes a range,
 * otherwise a single address. Null, empty or unparsable text gives null, and parse errors are
 * logged.
 */
using System;
namespace Alnotor.Warehouse.DataService.Authorization.IPFilter.Entry
{
    public class IpAddressCreator
    {
        public static IpAddressEntry CreateFromString(string ip)
        {
            if (String.IsNullOrEmpty(ip)) return null;
            try
            {
                if (ip.Contains("/"))
                {
                    return new MaskAddressEntry(ip);
                }
                if (ip.Contains("-"))
                {
                    return new RangeIpAddressEntry(ip);
                }
                return new SingleIpAddressEntry(ip);
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка чтения ip адреса:" + ip, ex);
                return null;
            }
        }
    }
}
