using System;
using System.IO;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Address and file-name helpers on strings, written from their callers (AppsManager, AppInstance,
	/// AppInstanceCollection, AppInstanceSettings, AppInstanceInfo, ConnectionBarcode; 140's server list).
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// The address with a scheme: "host:9000/abc/" becomes "http://host:9000/abc/"; an address that
		/// already has one ("https://...") is kept.
		/// </summary>
		public static string HttpView(this string address)
		{
			address = address.Trim();
			return address.Contains("://") ? address : "http://" + address;
		}

		/// <summary>
		/// "host:port" of an address; a missing port is the given default (with an empty default, only
		/// the host). An address that is no URI throws.
		/// </summary>
		public static string ExtractAddressPort(this string address, string defaultPort)
		{
			Uri uri = new Uri(address.HttpView());
			string port = uri.IsDefaultPort ? defaultPort : uri.Port.ToString();
			return string.IsNullOrEmpty(port) ? uri.Host : string.Format("{0}:{1}", uri.Host, port);
		}

		/// <summary>
		/// The name with the characters a file name cannot have replaced by "_".
		/// </summary>
		public static string CleanForFileName(this string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}
	}
}
