/*
 * Holds a plain view of a TCP/IP device. The copying constructor takes the name, URL, printer
 * model, port, and the IP as text from an Alnotor.Compact.TcpIpDevice, and ToString shows "Name
 * (Url)".
 */
using System;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Представление сетевого (TCP/IP) устройства
    /// </summary>
    public class TcpDeviceView
    {
        public TcpDeviceView(Alnotor.Compact.TcpIpDevice source)
        {
            Name = source.Name;
            Url = source.Url;
            IP = source.IP.ToString();
            PrinterModel = source.PrinterModel;
            Port = source.Port;
        }

        public TcpDeviceView()
        {
        }

        public string Name { get; set; }

        public string Url { get; set; }

        public string IP { get; set; }

        public override string ToString()
        {
            return String.Format("{0} ({1})", Name, Url);
        }

        public string PrinterModel { get; set; }

        public int Port { get; set; }
    }
}
