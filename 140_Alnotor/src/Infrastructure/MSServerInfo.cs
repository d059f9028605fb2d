using System;

namespace Alnotor.Infrastructure
{
	public class MSServerInfo
	{
		private string _url;
		private string _ServerFriendlyName;
		private string _ipAddressUrl;

		public string Address
		{
			get
			{
				try
				{
					System.Uri t_parse = new System.Uri(_url);
					string address = t_parse.GetLeftPart(UriPartial.Authority);

					if (address.ToLower().IndexOf("https://") >= 0)
						return address.Substring(8);
					else if (address.ToLower().IndexOf("http://") >= 0)
						return address.Substring(7);

					return address;
				}
				catch { return _url; }
			}
		}

		/// <summary>
		/// Полный URL овский адрес сервера вместе с протоколом, доменом и именем приложения, например, http://[Address]/WMSTCPService/WMSTCPService.asmx
		/// </summary>
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		/// <summary>
		/// Имя сервера для отображения в интерфейсе
		/// </summary>
		public string ServerFriendlyName
		{
			get { return _ServerFriendlyName; }
			set { _ServerFriendlyName = value; }
		}

		/// <summary>
		/// Lists and combo boxes show the server by its address, not by its display name.
		/// </summary>
		public override string ToString()
		{
			return Address;
		}

		public string IPAddressUrl
		{
			get { return _ipAddressUrl; }
			set { _ipAddressUrl = value; }
		}
	}
}
