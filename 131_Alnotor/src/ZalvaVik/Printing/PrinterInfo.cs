/*
 * Holds a printer's name, address, port and socket protocol, and builds one from a configuration
 * string of the form "protocol:address:port", "address:port" or a bare address.
 */
using System;
using System.Net.Sockets;

namespace Alnotor.ZalvaVik.Printing
{
	public class PrinterInfo
	{
		private string printerName;
		private ProtocolType protocol;
		private string address;
		private int port;

		public PrinterInfo()
		{
		}

		public PrinterInfo(string printerName, 
						   string address, 
						   ProtocolType protocol, 
						   int port)
		{
			this.printerName = printerName;
			this.address = address;
			this.protocol = protocol;
			this.port = port;
		}

		#region Properties
		public string PrinterName
		{
			get
			{
				return printerName;
			}
			set
			{
				printerName = value;
			}
		}
		
		public ProtocolType Protocol
		{
			get
			{
				return protocol;
			}
			set
			{
				protocol = value;
			}
		}

		public string Address
		{
			get
			{
				return address;
			}
			set
			{
				address = value;
			}
		}

		public int Port
		{
			get
			{
				return port;
			}
			set
			{
				port = value;
			}
		}
		#endregion

		/// <summary>
		/// Both arguments must be non-empty, or ArgumentNullException is thrown. A value with no
		/// colon becomes a TCP printer whose address is the whole value and whose port is 0.
		/// </summary>
		public static PrinterInfo Parse(string printerName, string addressPort)
		{
			if (printerName == null || printerName == String.Empty)
			{
				throw new ArgumentNullException("printerName");
			}

			if (addressPort == null || addressPort == String.Empty)
			{
				throw new ArgumentNullException("addressPort");
			}

			int protocolDelimiter = addressPort.IndexOf(':');
			if (protocolDelimiter < 0)
			{
				// "протокол мас-колонки" не указан, используем `tcp`
				return new PrinterInfo(printerName, addressPort, ProtocolType.Tcp, 0);
			}

			string typeString = addressPort.Substring(0, protocolDelimiter)
                .Trim();
			ProtocolType protocol = ProtocolType.Tcp;
			// Matching is case-insensitive, and an unrecognized protocol name leaves TCP in place
			// because the exception from Enum.Parse is caught.
			try
			{
				protocol = (ProtocolType)Enum.Parse(typeof(ProtocolType), typeString, true);
			}
			catch
			{
                // ignored
			}
			// в этот раз ищем разделитель порта с конца
			int port_delim = addressPort.LastIndexOf(':');
			// With a single colon the first and last colons coincide, so the text before it is the
			// address and not a protocol: "host:9100" gives address "host", TCP and port 9100.
			if (port_delim == protocolDelimiter)
			{
				// протокол не указан, только адрес и порт
				protocol = ProtocolType.Tcp;
				protocolDelimiter = -1;
			}
            string address = addressPort.Substring(
				protocolDelimiter + 1,
				port_delim - protocolDelimiter - 1
			).Trim();
			string port_str = addressPort.Substring(port_delim + 1).Trim();
			// int.Parse throws if the text after the last colon is not a number.
			return new PrinterInfo(printerName, address, protocol, int.Parse(port_str));
		}
	}
}
