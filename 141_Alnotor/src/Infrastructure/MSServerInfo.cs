using System;
using System.Collections.Generic;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Информация про сервер ZalvaVik
	/// </summary>
	public class MSServerInfo
	{
		private string _url;
		/// <summary>
		/// Адрес сервера без схемы http и https
		/// </summary>
		public string Address
		{
			get
			{
				try
				{
					Uri uri = new Uri(_url);
					string url = uri.GetLeftPart(UriPartial.Authority);
					if (url.ToLower().IndexOf("https://") >= 0)
					{
						return url.Substring(8);
					}
					else if (url.ToLower().IndexOf("http://") >= 0)
					{
						return url.Substring(7);
					}
					else
					{
						return url;
					}
				}
				catch
				{
					// An unparsable or null URL is returned as stored.
					return _url;
				}
			}
		}

		/// <summary>
		/// Адрес сервера DataService
		/// </summary>
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		/// <summary>
		/// Имя WCF-службы данных ZalvaVik 
		/// </summary>
		public string ServerFriendlyName
		{
			get;
			set;
		}

		public override string ToString()
		{
			return this.Address;
		}
	}

	/// <summary>
	/// Список серверов ZalvaVik
	/// </summary>
	public class MSServerInfoList : List<MSServerInfo>
	{
	}
}
