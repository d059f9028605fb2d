using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Alnotor.Connectivity;
using Alnotor.Infrastructure;
using Alnotor.Licensing;
using MultiLang;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Common exchange with the terminal connected to this computer (device mode): the device-side
	/// counterpart of FolderExchangeHelper. Objects are saved in the connection data folder and copied
	/// into the client's data folder on the device (GetTerminalAppDataFolder) where the folder helper
	/// copies them into the exchange folder; documents are read from there. Also the settings of the
	/// client on the device (appSettings of ZalvaVik.exe.config in its program folder).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DeviceExchangeHelper : DeviceExchangerBase, ICommonExchanger
	{
		private bool overwriteProductsBook = true;
		private bool useFullTextSearch = true;

		/// <summary>
		/// The product book files the terminal reads loose (it does not read ProductsBook.zip).
		/// </summary>
		private static readonly string[] productFiles = { PRODUCTS_FILENAME, "productsIndex.txt", "products.ver", "products.trie", "products.trie.1", "products.trie.2", "products.trie.3" };

		public DeviceExchangeHelper(AppInstance currentApp, StorageConnector storageConnector) : base(currentApp, storageConnector)
		{ }

		public AppInstanceMode Mode { get { return AppInstanceMode.Device; } }

		/// <summary>
		/// Connects to the device attached now (see ConnectWithDevice) and keeps it as the
		/// exchangers' shared connection.
		/// </summary>
		public static ITerminal GetTerminal(AppInstance appInstance)
		{
			terminal = ConnectWithDevice(appInstance);
			return terminal;
		}

		public string GetTerminalSetting(string settingName)
		{
			ConnectWithTerminal();
			return GetTerminalSetting(terminal, GetRemoteProgrammPath(terminal), settingName);
		}

		/// <summary>
		/// Writes the value (its string form) under the key in the client's config on the device,
		/// adding the key when it is absent.
		/// </summary>
		public void SetTerminalSetting(string settingName, object settingValue)
		{
			ConnectWithTerminal();
			string configPath = Path.Combine(GetRemoteProgrammPath(terminal), "ZalvaVik.exe.config");
			if (!terminal.DeviceFileExists(configPath)) throw new KnownException(TR.Translate("AZ6t0g-236", "The settings file was not found on the terminal on the path: ") + configPath);
			string localConfigPath = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
			terminal.CopyFileFromDevice(localConfigPath, configPath, true);
			XmlDocument configDoc = new XmlDocument();
			configDoc.Load(localConfigPath);
			XmlNode appSettings = configDoc.SelectSingleNode("configuration/appSettings");
			if (appSettings == null)
				appSettings = configDoc.DocumentElement.AppendChild(configDoc.CreateElement("appSettings"));
			XmlElement node = appSettings.SelectSingleNode("add[translate(@key, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='" + settingName.ToLower() + "']") as XmlElement;
			if (node == null)
			{
				node = configDoc.CreateElement("add");
				node.SetAttribute("key", settingName);
				appSettings.AppendChild(node);
			}
			node.SetAttribute("value", settingValue == null ? "" : settingValue.ToString());
			configDoc.Save(localConfigPath);
			terminal.CopyFileToDevice(localConfigPath, configPath, true);
		}

		public void PreloadProducts()
		{
			PreloadProducts(this);
		}

		public void BeginUploadProducts(bool anyway, bool overwriteExisting, bool generateFullTextSearch)
		{
			this.overwriteProductsBook = overwriteExisting;
			this.useFullTextSearch = generateFullTextSearch;
			ProductsBookAsync.BeginPersist(this.currentApp.Folders.GetConnectionDataFolder(""), overwriteExisting, generateFullTextSearch, false);
		}

		public void UploadProducts(ProductCollection products)
		{
			ProductsBookAsync.AddProducts(products);
		}

		public void EndUploadProducts()
		{
			// Not overwriting: the terminal's current book is loaded first so EndPersist merges with it.
			if (!overwriteProductsBook)
				LoadProducts(true, true, false, false);

			ProductsBookAsync.EndPersist(overwriteProductsBook, useFullTextSearch);

			this.products = new ProductsBook();
			ProductsBook.Version = ProductsBookAsync.Version;
			foreach (Product p in ProductsBookAsync.Products)
				ProductsBook.Products.Add(p);

			string docsFolder = this.currentApp.Folders.GetConnectionDataFolder("");
			ProductsBook.SetLocalProducts(docsFolder);
			ProductsBook.SetLocalProducts(ProductsBook.Products);

			WriteProductsAndConfiguration(false);
		}

		public void RemoveProducts(ProductCollection products)
		{
			if (products == null || products.Count == 0) return;
			ProductsBook book = this.GetProducts();
			foreach (Product p in products)
				ProductsBook.Products.Remove(ProductsBook.Products.FindById(p.Id));
			WriteChangedProducts(book);
		}

		public void RemoveProduct(string strProductId)
		{
			ProductsBook book = this.GetProducts();
			ProductsBook.Products.Remove(ProductsBook.Products.FindById(strProductId));
			WriteChangedProducts(book);
		}

		public void ClearProducts()
		{
			this.products = new ProductsBook();
			ProductsBook.Products.Clear();
			WriteChangedProducts(this.products);
		}

		/// <summary>
		/// After a change the version is renewed (terminals detect changes by it), the book is
		/// written and copied onto the terminal, and the update marker is set there.
		/// </summary>
		private void WriteChangedProducts(ProductsBook book)
		{
			string docsFolder = GetTerminalAppDataFolder();
			ProductsBook.UpdateVersion();
			WriteProducts(book, this.currentApp.Folders.GetConnectionDataFolder(""), docsFolder);
			WriteUpdateFile("", docsFolder);
		}

		public override ProductsBook GetProducts()
		{
			if (this.products == null)
				this.LoadProducts(true, true, false, true);
			return this.products;
		}

		public string GetProductsVersion()
		{
			if (this.products != null && !String.IsNullOrEmpty(ProductsBook.Version))
				return ProductsBook.Version;

			// products.ver is read from the terminal through a temporary copy; without it the
			// (empty) temp file gives an empty version.
			string tempVerFile = Path.GetTempFileName();
			DownloadFile(Path.Combine(GetTerminalAppDataFolder(), "products.ver"), tempVerFile, false);
			return ExchangeOps.ReadTextFile(tempVerFile);
		}

		public Product GetProductById(string id, string docId)
		{
			return this.GetProductById(this, id, docId);
		}
		public int GetProductIndexById(string id)
		{
			return this.GetProductIndexById(this, id);
		}
		public Product GetProductByIndex(int index)
		{
			return GetProductByIndex(this, index);
		}
		public IList FindProductsByName(string name)
		{
			return this.FindProductsByName(this, name);
		}
		public IList FindProductsByMarking(string marking)
		{
			return this.FindProductsByMarking(this, marking);
		}
		public IList FindProductsByBarcode(string barcode)
		{
			return this.FindProductsByBarcode(this, barcode);
		}
		public ProductCollection FindProductsAnyPropContainsWord(string word)
		{
			return this.FindProductsAnyPropContainsWord(this, word);
		}
		public ProductCollection FindProductsByProp(string propName, object value)
		{
			return this.FindProductsByProp(this, propName, value);
		}

		public void SetDocuments(DocumentCollection documents)
		{
			string exchangeFolder = GetTerminalAppDataFolder();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			Environment environment = Environment.Current;
			bool createBook = false;
			if (environment != null)
				createBook = GetCreateDocProductsBook(environment);

			foreach (Document document in documents)
			{
				if (string.IsNullOrEmpty(document.UserId)) document.UserId = document.Appointment;

				string docFileName = document.GetDocumentFileNameByDocumentType();

				if (document.Attachments.Count > 0)
				{
					string dirName = GetTerminalDocumentAttachmentsFolder(Path.GetFileNameWithoutExtension(docFileName), true);
					foreach (DocumentAttachment docAttach in document.Attachments)
					{
						if (File.Exists(docAttach.AttachmentPath))
							UploadFile(docAttach.AttachmentPath, Path.Combine(dirName, docAttach.Filename));
					}
				}

				if (environment != null)
				{
					// As in the folder exchange, a failure with the document's products is only logged.
					try
					{
						ProductCollection productCollection = DocumentProductsHelper.ProcessDocumentProducts(document,
							createBook, environment.ProductSchema, null);
						if (productCollection != null && productCollection.Count > 0)
						{
							string localProductDir = Path.Combine(configFolder, DocumentProductsHelper.GetDocumentProductsDir(document));
							ProductsBook.PersistProducts(productCollection, localProductDir, useFullTextSearch);

							var filesList = Directory.GetFiles(localProductDir);
							if (filesList.Length > 0)
							{
								string productsDir = GetTerminalDocumentProductsFolder(document, true);
								foreach (string prodFile in filesList)
									UploadFile(prodFile, Path.Combine(productsDir, Path.GetFileName(prodFile)));
							}
						}
					}
					catch (Exception ex)
					{
						Log.Write(string.Format(TR.Translate("AZ6tiw-228", "Error when processing {0}document items ."), document.Name), ex);
					}
				}
				string documentText = ExchangeOps.SaveObjectToString(document, serializer);
				string configFileName = Path.Combine(configFolder, docFileName);
				ExchangeOps.SaveXmlContent(configFileName, documentText);
				UploadFile(configFileName, Path.Combine(exchangeFolder, docFileName));
			}

			WriteUpdateFile("", exchangeFolder);
		}

		public void SetInProcessDocument(Document document)
		{
			RemoveDocument(document.Id);
			DocumentCollection docs = new DocumentCollection();
			docs.Add(document);
			SetDocuments(docs);
		}

		public DocumentCollection GetDocuments(StringCollection idList, string docType, bool checkForFinish)
		{
			string docsFolder = GetTerminalAppDataFolder();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			ArrayList docs = new ArrayList();
			EnumTerminalDocuments(configFolder, docsFolder, docType, checkForFinish, delegate(Document document)
			{
				if (idList == null || idList.Contains(document.Id))
					docs.Add(document);
				return false;
			});
			docs.Sort(new DocumentsComparer());

			DocumentCollection list = new DocumentCollection();
			foreach (Document document in docs)
				list.Add(document);

			AfterLoadDocuments(list, "");
			return list;
		}

		public void RemoveDocument(string documentId)
		{
			string docsFolder = GetTerminalAppDataFolder();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			EnumTerminalDocuments(configFolder, docsFolder, "", false, document => {
				if (document.Id == documentId)
				{
					this.RemoveDocumentFromTerminal(docsFolder, document);
					return true;
				}
				return false;
			});
		}

		private delegate bool ProcessDoc(Document document);

		/// <summary>
		/// Downloads each document file of the terminal's data folder into the connection data folder,
		/// reads it and deletes the local copy; licence, "Alnotor." and "d_" (description) files are skipped.
		/// A true result of the action stops the scan.
		/// </summary>
		private void EnumTerminalDocuments(string configFolder, string docsFolder, string docType, bool checkForFinish, ProcessDoc action)
		{
			foreach (string file in terminal.EnumFiles(docsFolder, "*.xml"))
			{
				string name = Path.GetFileName(file);
				if (name.StartsWith("license") || name.StartsWith("Alnotor.") || name.StartsWith("d_"))
					continue;

				string configFile = Path.Combine(configFolder, name);
				if (!DownloadFile(Path.Combine(docsFolder, name), configFile))
					continue;

				object o = null;
				try
				{
					o = ExchangeOps.LoadObjectFromFile(configFile, serializer);
				}
				catch (Exception ex)
				{
					Log.Write(String.Format(TR.Translate("AZ6tiQ-226", "Failed to upload the '{0}' file (as a document)."), configFile), ex);
				}
				File.Delete(configFile);

				Document doc = o as Document;
				if (doc == null) continue;
				if (!string.IsNullOrEmpty(docType) && doc.DocumentTypeName != docType) continue;
				if (checkForFinish && !doc.Finished) continue;

				if (action(doc)) return;
			}
		}

		private void RemoveDocumentFromTerminal(string docsFolder, Document doc)
		{
			string fileName = doc.GetDocumentFileNameByDocumentType();
			DeleteFromTerminal(Path.Combine(docsFolder, fileName));
			if (DeleteFromTerminal(Path.Combine(docsFolder, "d_" + fileName)))
				WriteUpdateFile("", docsFolder);

			DeleteFromTerminal(Path.Combine(docsFolder, doc.GetCommonDocumentFileName()));
			if (DeleteFromTerminal(Path.Combine(docsFolder, doc.GetCommonTrackDocumentFileName())))
				WriteUpdateFile("", docsFolder);

			string productsDir = Path.Combine(docsFolder, DocumentProductsHelper.GetDocumentProductsDir(doc));
			if (terminal.DeviceDirectoryExists(productsDir))
				terminal.DeleteDeviceDirectory(productsDir, true);
		}

		private static bool DeleteFromTerminal(string file)
		{
			if (!terminal.DeviceFileExists(file)) return false;
			terminal.DeleteDeviceFile(file);
			return true;
		}

		public void SetDocumentType(DocumentType docType, string strDocTypeName)
		{
			if (String.IsNullOrEmpty(strDocTypeName)) strDocTypeName = docType.Name;

			Environment env = this.GetEnvironment();
			var oldDocType = env.DocumentTypes.FindByName(strDocTypeName);
			int index = env.DocumentTypes.Count;
			if (oldDocType != null)
			{
				index = env.DocumentTypes.IndexOf(oldDocType);
				env.DocumentTypes.RemoveAt(index);
			}
			else
			{
				var oldType2 = env.DocumentTypes.FindByName(docType.Name);
				if (oldType2 != null)
				{
					index = env.DocumentTypes.IndexOf(oldType2);
					env.DocumentTypes.RemoveAt(index);
				}
			}
			env.DocumentTypes.Insert(index, docType);

			SaveFullEnvironmentForTSD(env, true, true);

			string oldFileName = docType.FilePath;
			this.BackupFile(docType.FilePath);
			string newFile = EnvironmentFiles.PersistToFile(docType, GetDirName(docType));
			CheckAndRemoveOldFile(oldFileName, newFile);
		}

		public void SetProductSchema(ProductSchema productSchema)
		{
			Environment env = this.GetEnvironment();
			env.ProductSchema = productSchema;
			env.Version++;
			SetEnvironment(env);
		}

		public void SetOperation(Operation operation, string strOperationName)
		{
			if (String.IsNullOrEmpty(strOperationName)) strOperationName = operation.Name;

			Environment env = this.GetEnvironment();
			int index = env.Operations.Count;
			var oldOp = env.Operations.FindByName(strOperationName);
			if (oldOp != null)
			{
				index = env.Operations.IndexOf(oldOp);
				env.Operations.RemoveAt(index);
			}
			else
			{
				var oldOp2 = env.Operations.FindByName(operation.Name);
				if (oldOp2 != null)
				{
					index = env.Operations.IndexOf(oldOp2);
					env.Operations.RemoveAt(index);
				}
			}
			env.Operations.Insert(index, operation);

			SaveFullEnvironmentForTSD(env, true, true);

			string oldFileName = operation.FilePath;
			this.BackupFile(operation.FilePath);
			string newFile = EnvironmentFiles.PersistToFile(operation, GetDirName(operation));
			CheckAndRemoveOldFile(oldFileName, newFile);
		}

		public void SetWarehouses(WarehouseCollection warehouses)
		{
			Environment env = this.GetEnvironment();
			env.Warehouses.Clear();
			foreach (Warehouse warehouse in warehouses)
				env.Warehouses.Add(warehouse);
			SaveFullEnvironmentForTSD(env, true, true);

			// The warehouses file is written in the connection data folder (the earlier one backed up)
			// and copied onto the terminal.
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");
			string whsFileName = Path.Combine(configFolder, WAREHOUSES_FILENAME);
			this.BackupFile(whsFileName);
			EnvironmentFiles.PersistToFile(env.Warehouses, configFolder);
			UploadFile(whsFileName, Path.Combine(GetTerminalAppDataFolder(), WAREHOUSES_FILENAME));
		}

		public void SetTablesInfo(DocumentTableInfoCollection infos)
		{
			var dirName = Path.Combine(currentApp.Folders.MainDataFolder, "Metadata");
			foreach (DocumentTableInfo table in infos)
				EnvironmentFiles.PersistToFile(table, dirName);
			EnvironmentFiles.RemoveOldFiles(infos, dirName);

			Environment env = this.GetEnvironment();
			if (!object.ReferenceEquals(env.Tables, infos))
			{
				env.Tables.Clear();
				foreach (DocumentTableInfo table in infos)
					env.Tables.Add(table);
			}
			this.SaveFullEnvironmentForTSD(env, true, true);
		}

		public void SetEnvironment(Environment environment)
		{
			EnvironmentFiles.BackupEnvironment(currentApp.Folders.MainDataFolder, currentApp.Folders.MainBackupFolder, true);
			environment.LastUpdate = DateTime.Now;
			this.SaveAndUploadObject(environment, ENV_FILENAME);
		}

		/// <summary>
		/// Device counterpart of FolderExchangerBase.SaveFullEnvironmentForTSD: the environment is written
		/// in the connection data folder and copied onto the terminal (unless upload is false); with
		/// updateEnvironment it first gets a new version and is also written to the main data folder.
		/// </summary>
		private void SaveFullEnvironmentForTSD(Environment env, bool upload, bool updateEnvironment)
		{
			if (updateEnvironment)
			{
				env.LastUpdate = DateTime.Now;
				env.Version++;
			}
			SaveFullEnvironmentForTSD(env);
			if (upload)
				UploadFile(Path.Combine(currentApp.Folders.GetConnectionDataFolder(""), ENV_FILENAME), Path.Combine(GetTerminalAppDataFolder(), ENV_FILENAME));
			if (updateEnvironment)
				Environment.PersistOnlyEnvironment(env, currentApp.Folders.MainDataFolder);
		}

		/// <summary>
		/// Device counterpart of FolderExchangerBase.SaveAndUploadObject: saved in the connection data
		/// folder and the main data folder, then copied onto the terminal.
		/// </summary>
		private void SaveAndUploadObject(object obj, string fileName)
		{
			ConnectWithTerminal();
			UploadObjectToTerminal(obj, fileName);
		}

		public EnvironmentUpdateInfo GetEnvironmentUpdateInfo()
		{
			Environment env = this.GetEnvironment();
			EnvironmentUpdateInfo info = new EnvironmentUpdateInfo();
			if (env == null) return info;
			info.LastUpdate = env.LastUpdate;
			info.OwnerUserMachineName = env.OwnerUserMachineName;
			info.OwnerUserName = env.OwnerUserName;
			info.Version = env.Version;
			return info;
		}

		/// <summary>
		/// Read from the terminal, else from the main data folder (as the folder exchange falls back).
		/// </summary>
		public Authorization GetAuthorization()
		{
			object oAuth = GetObjectFromTerminal(AUTH_FILENAME) ?? GetObjectFromMainDataFolder(AUTH_FILENAME);
			// The model's Authorization is a singleton: reading it fills its static users and groups and gives back its type.
			if (oAuth == (object)typeof(Authorization)) return new Authorization();
			return oAuth as Authorization;
		}

		public void SetAuthorization(Authorization authorization)
		{
			SaveAndUploadObject(authorization, AUTH_FILENAME);
		}

		public PalletsBook GetPallets()
		{
			object oPallets = GetObjectFromTerminal(PALLETS_FILENAME) ?? GetObjectFromMainDataFolder(PALLETS_FILENAME);
			// The model's PalletsBook is a singleton: reading it fills its static pallets and gives back its type.
			if (oPallets == (object)typeof(PalletsBook)) return new PalletsBook();
			return oPallets as PalletsBook;
		}

		public void SetPallets(PalletsBook palletsBook)
		{
			Environment env = this.GetEnvironment();
			this.SaveFullEnvironmentForTSD(env, true, true);
			this.SaveAndUploadObject(palletsBook, PALLETS_FILENAME);
		}

		/// <summary>
		/// The products terminals added (NewProducts.xml on the terminal), or null when there are none.
		/// filterReplaced is not read (as in the folder exchange).
		/// </summary>
		public ProductCollection GetUserAddedProducts(bool filterReplaced)
		{
			return GetObjectFromTerminal("NewProducts.xml") as ProductCollection;
		}

		public void UpdateUserAddedProducts(StringCollection barcodes)
		{
			if (barcodes == null || barcodes.Count == 0)
				return;

			ProductCollection newProd = this.GetUserAddedProducts(true);
			if (newProd == null) return;

			if (this.products == null)
				this.LoadProducts(true, true, false, true);

			newProd = UpdateNewProducts(newProd, ProductsBook.Products, barcodes);
			WriteNewProducts(this.products, newProd);
		}

		private void WriteNewProducts(ProductsBook book, ProductCollection newProducts)
		{
			string exchangeFolder = GetTerminalAppDataFolder();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			this.WriteProducts(book, configFolder, exchangeFolder);

			string destFile = Path.Combine(exchangeFolder, "NewProducts.xml");
			string localFile = Path.Combine(configFolder, "NewProducts.xml");
			if (newProducts == null || newProducts.Count == 0)
			{
				if (File.Exists(localFile)) File.Delete(localFile);
				DeleteFromTerminal(destFile);
			}
			else
			{
				ExchangeOps.SaveXmlContent(localFile, ExchangeOps.SaveObjectToString(newProducts, serializer));
				UploadFile(localFile, destFile);
			}
			WriteUpdateFile(configFolder, exchangeFolder);
		}

		private void WriteProducts(ProductsBook book, string configFolder, string docsFolder)
		{
			ExchangeOps.SaveProducts(book, useFullTextSearch, configFolder);
			UploadProductFiles(configFolder, docsFolder);
		}

		private void UploadProductFiles(string fromFolder, string terminalFolder)
		{
			foreach (string f in productFiles)
				UploadFile(Path.Combine(fromFolder, f), Path.Combine(terminalFolder, f));
		}

		private void UploadFiles(string sourceFolder, string searchPattern, string terminalFolder)
		{
			foreach (var f in Directory.GetFiles(sourceFolder, searchPattern, SearchOption.TopDirectoryOnly))
				UploadFile(f, Path.Combine(terminalFolder, Path.GetFileName(f)));
		}

		/// <summary>
		/// Uploads license files is this folder to TSD folder
		/// </summary>
		public void UploadLicenses()
		{
			this.WriteLicenses("", true);
		}

		private void WriteLicenses(string exchangeFolder, bool writeUpdate)
		{
			if (string.IsNullOrEmpty(exchangeFolder))
				exchangeFolder = GetTerminalAppDataFolder();

			List<string> licenses = LicenseManager.GetLicenseFiles(new[] {currentApp.Folders.LicenseFolder, FolderInfo.GetPlatformLicenseDir()});
			// Only the licences compatible with this application go to the terminal; an unreadable one
			// is dropped (as in the folder exchange).
			for (int i = 0; i < licenses.Count; )
			{
				string f = licenses[i];
				try
				{
					LicensingInfo info = LicenseManager.GetLicensingInfo(f);
					if (!info.IsCompatibleByAppId(currentApp.AppId))
						licenses.RemoveAt(i);
					else
						i++;
				}
				catch (Exception ex)
				{
					licenses.RemoveAt(i);
					Log.Write(String.Format(TR.Translate("AZ6tig-227", "Error loading license file '{0}'"), f), ex);
				}
			}

			foreach (string f in licenses)
				UploadFile(f, Path.Combine(exchangeFolder, Path.GetFileName(f)));

			if (writeUpdate && licenses.Count > 0) WriteUpdateFile("", exchangeFolder);
		}

		public void UploadProducts()
		{
			this.WriteProductsAndConfiguration(false);
		}

		public void UploadBase()
		{
			this.WriteProductsAndConfiguration(true);
		}

		/// <summary>
		/// Label templates go to the terminal (WriteLabelTemplates creates their folders through
		/// CreateDirectoryIfNeed and copies through CopyLabelFile).
		/// </summary>
		protected override void CopyLabelFile(string sourceFileName, string targetFileName)
		{
			UploadFile(sourceFileName, targetFileName);
		}

		protected override void CreateDirectoryIfNeed(string dirName)
		{
			if (!terminal.DeviceDirectoryExists(dirName))
				terminal.CreateDeviceDirectory(dirName);
		}

		/// <summary>
		/// Copies the product book and (except for the control panel) the configuration onto the terminal:
		/// the same set of files, in the same order, as FolderExchangeHelper copies into the exchange folder.
		/// </summary>
		private void WriteProductsAndConfiguration(bool uploadTables)
		{
			string exchangeFolder = GetTerminalAppDataFolder();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");
			string sourceFolder = currentApp.Folders.MainDataFolder;

			if (uploadTables)
			{
				string srcTablesFolder = Path.Combine(sourceFolder, "Tables");
				string destTablesFolder = Path.Combine(exchangeFolder, "Tables");
				if (!Directory.Exists(srcTablesFolder)) Directory.CreateDirectory(srcTablesFolder);
				CreateDirectoryIfNeed(destTablesFolder);
				UploadFiles(srcTablesFolder, "*.xml", destTablesFolder);
				UploadFiles(srcTablesFolder, "*.sqlite", destTablesFolder);
			}

			// The book is taken from the connection data folder, else from the main data folder.
			string productsFolder = File.Exists(Path.Combine(configFolder, PRODUCTS_FILENAME)) ? configFolder : sourceFolder;
			if (File.Exists(Path.Combine(productsFolder, PRODUCTS_FILENAME)))
				UploadProductFiles(productsFolder, exchangeFolder);

			WriteUpdateFile(configFolder, exchangeFolder);

			if (this.connector.IsControlPanel) return;

			string appInfoFileName = Path.Combine(configFolder, APPINFO_FILENAME);
			ExchangeOps.SaveXmlContent(appInfoFileName, currentApp.CreateAppInstanceInfo(true, false).Serialize());
			UploadFile(appInfoFileName, Path.Combine(exchangeFolder, APPINFO_FILENAME));

			if (File.Exists(Path.Combine(sourceFolder, ENV_FILENAME)))
			{
				CopyEnvironmentForTSD();
				UploadFile(Path.Combine(configFolder, ENV_FILENAME), Path.Combine(exchangeFolder, ENV_FILENAME));
			}

			// A pattern without wildcards matches just that file, so a missing one is skipped.
			UploadFiles(sourceFolder, WAREHOUSES_FILENAME, exchangeFolder);
			UploadFiles(sourceFolder, AUTH_FILENAME, exchangeFolder);

			UploadFiles(currentApp.Folder, "*.resources", exchangeFolder);
			foreach (string pattern in new[] { "*.resources", "*.css", "*.jpg", "*.png", "*.bmp", "*.gif", "*.wav", "*.wmv", "*.mp3", "lang*.txt", PALLETS_FILENAME })
				UploadFiles(sourceFolder, pattern, exchangeFolder);

			this.WriteLicenses(exchangeFolder, false);

			UploadFiles(sourceFolder, "PrinterModels.xml", exchangeFolder);

			this.WriteLabelTemplates(exchangeFolder);

			WriteUpdateFile(configFolder, exchangeFolder);
		}

		public bool CheckConnection()
		{
			// Connecting to the attached device is the check; a failure throws a KnownException.
			return ConnectWithTerminal();
		}

		public GlobalVars GetGlobalVars()
		{
			return GetObjectFromTerminal(GlobalVars.DefaultFileName) as GlobalVars;
		}

		/// <summary>
		/// Global variables go onto the terminal with no update marker (as in the folder exchange).
		/// </summary>
		public void SetGlobalVars(GlobalVars globalVars)
		{
			string localFile = Path.Combine(this.currentApp.Folders.GetConnectionDataFolder(""), GlobalVars.DefaultFileName);
			ExchangeOps.SaveXmlContent(localFile, ExchangeOps.SaveObjectToString(globalVars, serializer));
			UploadFile(localFile, Path.Combine(GetTerminalAppDataFolder(), GlobalVars.DefaultFileName));
		}

		public DocumentCollection FindDocuments(DocumentCollection list, DocumentQuery query)
		{
			return list; //This should be done on TSD
		}

		public DocumentCollection FindDocumentsByAnyPropContainsWord(DocumentCollection list, string word)
		{
			return list; //This should be done on TSD
		}

		public DocumentCollection FindDocumentsByProp(DocumentCollection list, string propName, object value)
		{
			return list; //This should be done on TSD
		}
	}
}
