namespace Alnotor.Warehouse
{
	public class WirelessDeviceView
	{
		public WirelessDeviceView()
		{
		}

		public string Name { get; set; }

		public string Url { get; set; }

		public string Address { get; set; }

		public override string ToString()
		{
			return string.Format("{0} ({1})", Name, Url);
		}

		public string Description { get;  set; }


		public uint MajorClass { get;  set; }


		public uint MinorClass { get;  set; }
	}
}
