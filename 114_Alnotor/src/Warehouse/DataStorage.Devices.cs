using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Services;

using Alnotor.Security;
using Alnotor.Warehouse.DataService.Authorization;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The exchange calls that no part declares on the server (in no part; written from the clients' calls: the handheld
	/// client's proxy and data service, 115's ServerExchangeHelper): the products book and the tables the device
	/// downloads, the device's log, and the products book as the 1C connector reads it.
	/// </summary>
	public partial class DataStorage
	{
		/// <summary>The whole products book, its file as the server keeps it (the 1C connector's GetProducts).</summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public string GetProductsBook()
		{
			return LoadXmlContent(PathConfiguration.ProductsBookPath);
		}

		/// <summary>A page of the book: count products from startIndex.</summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public string GetProducts(int startIndex, int count)
		{
			ProductCollection page = new ProductCollection();
			for (int i = startIndex; i < startIndex + count && i < ProductsBook.Products.Count; i++)
				page.Add(ProductsBook.Products[i]);
			return SaveObjectToString(page);
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		[AuthorizationPermit(RoleUserGroup.User)]
		public int GetProductsCount()
		{
			return ProductsBook.Products.Count;
		}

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

		/// <summary>
		/// The tables of the device's configuration that the server has newer than the device (invokeArgsXml: the device's
		/// versions, "#Table:&lt;name&gt;"), zipped as the tables manager zips them for devices, in Base64; "" when none is newer.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.User)]
		public string BeginGetTablesZip(string invokeArgsXml, string deviceInfoXml)
		{
			InvokeArgs args = (InvokeArgs)LoadObjectFromString(invokeArgsXml);
			List<string> forExchange = new List<string>(), forExchangeSQL = new List<string>();
			if (!_intNeedExchangeTables((DeviceInfo)LoadObjectFromString(deviceInfoXml), args, ref forExchange, ref forExchangeSQL, false))
				return "";
			string zip = Path.Combine(AppInstance.Folder, "Tables_" + Guid.NewGuid().ToString("N") + ".zip");
			BaseRuntimeContext.Current.TablesManager.ZipTablesToFile(zip, ref forExchange, ref forExchangeSQL, args);
			try { return Convert.ToBase64String(File.ReadAllBytes(zip)); }
			finally { File.Delete(zip); }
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
