using System;
using System.IO;
using System.Web.Services;

using Alnotor.Security;
using Alnotor.Warehouse.DataService.Authorization;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The device's exchange calls that no part declares on the server (in no part; written from the handheld client's
	/// calls, 140's proxy and data service): the products book the device downloads, and the device's log.
	/// </summary>
	public partial class DataStorage
	{
		/// <summary>The products book's version, with its update's (the device compares it with its own).</summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.User)]
		public string GetProductsVersion()
		{
			return ProductsBook.GetProductsFullVersion();
		}

		/// <summary>The book's files for the devices (ProductsBook.zip) are written again where missing or of another version.</summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.User)]
		public void RefreshProductsFile(string deviceInfoXml)
		{
			ProductsBook.CheckForAllFilesAvailable();
		}

		/// <summary>
		/// The last zip of the whole products book (fullBook) or of its update, as the book's writing keeps it for the
		/// devices, in Base64 as the label templates go; "" when there is none.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.User)]
		public string BeginGetProductsBookZip(string strDeviceInfoXml, bool fullBook)
		{
			string path = fullBook ? ProductsBookAsync.LastProductsBookFilePath : ProductsBookAsync.LastProductsUpdateFilePath;
			return path == null ? "" : Convert.ToBase64String(File.ReadAllBytes(path));
		}

		/// <summary>The device's log, kept as &lt;device id&gt;.log in the devices' log folder (the designer's client logs).</summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.User)]
		public void SaveClientErrorLog(string deviceId, string logText)
		{
			Directory.CreateDirectory(PathConfiguration.ClientErrorsPath);
			File.WriteAllText(Path.Combine(PathConfiguration.ClientErrorsPath, deviceId.ToLower() + ".log"), logText);
		}
	}
}
