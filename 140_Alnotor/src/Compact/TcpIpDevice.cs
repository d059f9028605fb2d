// Written from its callers (PrinterFactory, PrinterSelectAction, TcpDeviceView); in no part.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Alnotor.Printing;
using Alnotor.Warehouse;

namespace Alnotor.Compact
{
	/// <summary>
	/// A network (Wi-Fi) printer: its address is "tcp://IP:Port", with "@model" where the model is known; a label
	/// goes to it over a TCP connection.
	/// </summary>
	public class TcpIpDevice : PrinterBase
	{
		private const string prefixUrl = "tcp://";
		private string printerModel;

		public TcpIpDevice(string url)
		{
			string address = url.Substring(prefixUrl.Length);
			int at = address.IndexOf('@');
			if (at >= 0)
			{
				printerModel = address.Substring(at + 1);
				address = address.Substring(0, at);
			}
			int colon = address.LastIndexOf(':');
			IP = IPAddress.Parse(address.Substring(0, colon));
			Port = int.Parse(address.Substring(colon + 1));
		}

		public IPAddress IP { get; private set; }

		public int Port { get; private set; }

		public override string Name { get { return IP + ":" + Port; } }

		public override string PrinterModel { get { return printerModel; } }

		public override string Url
		{
			get { return prefixUrl + Name + (printerModel == null ? "" : "@" + printerModel); }
		}

		public static bool CouldBeTcpIpUrl(string url)
		{
			return url != null && url.StartsWith(prefixUrl, StringComparison.OrdinalIgnoreCase);
		}

		public override Stream Connect()
		{
			TcpClient client = new TcpClient();
			client.Connect(IP, Port);
			return client.GetStream();
		}

		/// <summary>Connects once to see whether the printer answers.</summary>
		public bool CanConnect()
		{
			using (Stream stream = Connect())
				return stream != null;
		}

		public override void PrepareBeforePrinting()
		{
		}

		public override void Print(string labelBody)
		{
			using (Stream stream = Connect())
				LabelTemplate.SendLabelToStream(stream, this, labelBody);
		}

		public override void Close()
		{
		}

		public override void Dispose()
		{
		}

		public override bool CompareUrl(string url)
		{
			return CouldBeTcpIpUrl(url) && string.Equals(Name, new TcpIpDevice(url).Name, StringComparison.OrdinalIgnoreCase);
		}

		public override void SetPrinterModel(string model)
		{
			printerModel = model;
		}
	}
}
