/*
 * Moves warehouse data between the application's local connection data folder and a shared
 * exchange folder, serving as a folder-based ICommonExchanger. Writes usually land in the local
 * config folder first and are then copied or uploaded into the folder returned by BeginExchange.
 * ExchangeOps.WriteUpdateFile then marks that exchange folder as changed. Reads go the other way:
 * an exchange file is copied locally and deserialized from the copy. Products are uploaded as a
 * batch of BeginUploadProducts, any number of UploadProducts calls and EndUploadProducts; the
 * flags stored at the start of a batch also govern later product saves. Environment edits change
 * the loaded Environment, save it for TSD and persist the edited item's own file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Alnotor.Infrastructure;
using Alnotor.Licensing;

namespace Alnotor.Warehouse
{
	// ReSharper disable once InconsistentNaming
    [System.Runtime.InteropServices.ComVisible(false)]
	public class FolderExchangeHelper : FolderExchangerBase, ICommonExchanger
	{
		/// <summary>
		/// Set by BeginUploadProducts. When false, EndUploadProducts loads the existing book before
		/// EndPersist, so the uploaded products are merged into it instead of replacing it.
		/// </summary>
		private bool overwriteProductsBook = true;
		/// <summary>
		/// Read by every product save in this class (WriteProducts and the per-document
		/// PersistProducts), not only by the batch upload that sets it.
		/// </summary>
		private bool useFullTextSearch = true;

		public FolderExchangeHelper(AppInstance currentApp, StorageConnector storageConnector) : base(currentApp, storageConnector)
		{ }
		/// <summary>
		/// Constant, so this exchanger reports the connection-exchange mode regardless of state.
		/// </summary>
		public AppInstanceMode Mode { get { return AppInstanceMode.ConnectionExchange; } }

		protected AppInstance CurrentApp { get { return currentApp; } }
		protected StorageConnector StorageConnector { get { return storageConnector; } }

		public bool OverwriteProductsBook { get { return overwriteProductsBook; } set { overwriteProductsBook = value; } }
		public bool UseFullTextSearch { get { return useFullTextSearch; } set { useFullTextSearch = value; } }

		/// <summary>
		/// Forwards to the base overload, passing this instance as the exchanger.
		/// </summary>
		public void PreloadProducts()
		{
			PreloadProducts(this);
		}

		// ReSharper disable once InconsistentNaming
		public void BeginUploadProducts(bool anyway, bool overwriteExisting, bool generateFullTextSearch)
		{
			// The flags are stored in fields because EndUploadProducts and WriteProducts read the
			// fields, not these arguments.
			this.overwriteProductsBook = overwriteExisting;
			this.useFullTextSearch = generateFullTextSearch;
			// Persisting targets the local connection data folder; nothing reaches the exchange
			// folder until EndUploadProducts calls WriteProductsAndConfiguration.
			string docsFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			ProductsBookAsync.BeginPersist(docsFolder, overwriteExisting, generateFullTextSearch, false);
		}
		// ReSharper disable once InconsistentNaming
		public void UploadProducts(ProductCollection products)
		{
			// Only appends to the pending batch, so it must come between BeginUploadProducts and
			// EndUploadProducts.
			ProductsBookAsync.AddProducts(products);
		}

		public void EndUploadProducts()
		{
			// When not overwriting, the current book is loaded into memory first so EndPersist can
			// merge it with the uploaded products.
			if (!overwriteProductsBook)
				LoadProducts(true, true, false, false);

			// Receives the flags recorded at BeginUploadProducts, so a batch started with
			// overwrite true stays an overwrite.
			ProductsBookAsync.EndPersist(overwriteProductsBook, useFullTextSearch);

			// Replaces the cached book with a fresh one filled from the batch result, so
			// GetProducts returns the uploaded set without reloading from disk.
			this.products = new ProductsBook();
			ProductsBook.Version = ProductsBookAsync.Version;

			foreach (Product p in ProductsBookAsync.Products)
			{
				ProductsBook.Products.Add(p);
			}

			string docsFolder = this.currentApp.Folders.GetConnectionDataFolder("");
			// The combined path is built but the steps below take the folder itself.
			string configFilename = Path.Combine(docsFolder, PRODUCTS_FILENAME);

			ProductsBook.SetLocalProducts(docsFolder);
			ProductsBook.SetLocalProducts(ProductsBook.Products);

			// Publishes the saved product files together with the whole configuration, and writes
			// the update marker.
			WriteProductsAndConfiguration();
		}

		public void RemoveProducts(ProductCollection products)
		{
			// Null or empty input returns before BeginExchange, so no files are written and no
			// update marker appears.
			if (products == null || products.Count == 0) return;
			string docsFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			// GetProducts loads the book from disk when nothing is cached, so the removals below
			// act on a loaded book.
			ProductsBook book = this.GetProducts();
			foreach (Product p in products)
			{
				// Each incoming product is matched by Id to the book's own instance, so Remove
				// gets an object the collection holds.
				Product productInBook = ProductsBook.Products.FindById(p.Id);
				ProductsBook.Products.Remove(productInBook);
			}

			ProductsBook.UpdateVersion(); //The version should be updated after changes!
			// WriteProducts saves into configFolder and uploads the main, index, version and trie
			// files; the update marker follows once.
			this.WriteProducts(book, configFolder, docsFolder);
			ExchangeOps.WriteUpdateFile("", docsFolder);
		}

		public void RemoveProduct(string strProductId)
		{
			string docsFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			ProductsBook book = this.GetProducts();
			// The single-Id form of RemoveProducts, with the same load, remove, version and write
			// sequence.
			Product productInBook = ProductsBook.Products.FindById(strProductId);
			ProductsBook.Products.Remove(productInBook);

			ProductsBook.UpdateVersion(); //The version should be updated after changes!
			this.WriteProducts(book, configFolder, docsFolder);
			ExchangeOps.WriteUpdateFile("", docsFolder);
		}

		public void ClearProducts()
		{
			string docsFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			// Starts from an empty book and writes it out, so the exchange folder gets an empty
			// product set with a new version instead of having its files deleted.
			this.products = new ProductsBook();
			ProductsBook.Products.Clear();
			ProductsBook.UpdateVersion(); //The version should be updated after changes!
			this.WriteProducts(this.products, configFolder, docsFolder);
			ExchangeOps.WriteUpdateFile("", docsFolder);
		}

		/// <summary>
		/// Lazy load on first call; a book already cached, for example by EndUploadProducts or
		/// ClearProducts, is returned without touching disk.
		/// </summary>
		public override ProductsBook GetProducts()
		{
			if (this.products == null) 
				this.LoadProducts(true, true, false, true);
			return this.products;
		}

		public string GetProductsVersion()
		{
			// A cached book with a non-empty version answers directly; otherwise the version is
			// read from products.ver in the exchange folder.
			if (this.products != null && !String.IsNullOrEmpty(ProductsBook.Version) )
				return ProductsBook.Version;
				
				string exchangeFolder = this.GetExchangeFolder();
				string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");
				// The version file is copied to a temporary file and read from that copy, not read
				// in place from the exchange folder.
				string tempVerFile = Path.GetTempFileName();
				if (System.IO.File.Exists(System.IO.Path.Combine(exchangeFolder, "products.ver")))
				{
					ExchangeOps.TryCopyFile(System.IO.Path.Combine(exchangeFolder, "products.ver"), tempVerFile);
				}
				if (System.IO.File.Exists(tempVerFile))
				{
					string version = ExchangeOps.ReadTextFile(tempVerFile);
					return version;
				}
			// Reached only when neither the cache nor the temporary file supplied a version.
			return "";
		}

		// ReSharper disable once InconsistentNaming
		public Product GetProductById(string id, string docId)
		{
			// This and the lookup methods below each forward to the base implementation, passing
			// this exchanger as the source.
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
			// Each document is saved locally and then uploaded. Its attachments and any products
			// built from its items are uploaded beside it.
			string exchangeFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			//Checking and processing of products from documents must be done before application of it's rules
			Environment environment = Environment.Current;
			// Stays false when there is no current Environment, and in that case no document
			// products are processed at all.
			bool createBook = false;

			if (environment != null)
			{
				//Create a ProductBook if document rules require creating it or not
				createBook = GetCreateDocProductsBook(environment);
			}
			
			foreach (Document document in documents)
			{
				//So documents could be retrieved...
				if (string.IsNullOrEmpty(document.UserId)) document.UserId = document.Appointment;

				// The type-dependent file name also names the attachment folder: a document saved
				// as "Order1.xml" gets its attachments in an "Order1" folder next to it.
				string docFileName = document.GetDocumentFileNameByDocumentType();

				//Uploading attachments from document
				if (document.Attachments.Count > 0)
				{
					var dirName = Path.Combine(exchangeFolder, Path.GetFileNameWithoutExtension(docFileName));
					if (!Directory.Exists(dirName))
					{
						Directory.CreateDirectory(dirName);
					}
					foreach (DocumentAttachment docAttach in document.Attachments)
					{
						// An attachment whose source file no longer exists is skipped without
						// logging.
						if (File.Exists(docAttach.AttachmentPath))
						{
							var curFileName = Path.Combine(dirName, docAttach.Filename);
							ExchangeOps.UploadFile(docAttach.AttachmentPath, curFileName);
						}
					}
				}

				// Creating products from the values of the document items
				if (environment != null)
				{
					// A failure while building one document's products is logged, and the document
					// itself is still saved and uploaded below.
					try
					{
						//Get the list of products
						ProductCollection productCollection = DocumentProductsHelper.ProcessDocumentProducts(document,
							createBook, environment.ProductSchema, null);

						//Saving
						if (productCollection != null && productCollection.Count > 0)
						{
							// Products are persisted under a per-document folder inside the config
							// folder. Every file found there is then copied into the same-named
							// folder in the exchange folder.
							string localProductDir = Path.Combine(configFolder,
								DocumentProductsHelper.GetDocumentProductsDir(document));
							
							ProductsBook.PersistProducts(productCollection, localProductDir, useFullTextSearch);
							
							//Checkimg for existing products
							var filesList = Directory.GetFiles(localProductDir);
							if (filesList.Length > 0)
							{
								var exchFolder = Path.Combine(exchangeFolder, DocumentProductsHelper.GetDocumentProductsDir(document));
								//Nonexistent folder - create it
								if (!Directory.Exists(exchFolder))
								{
									Directory.CreateDirectory(exchFolder);
								}
                                foreach (string prodFile in filesList)
								{
									var fileName = Path.Combine(exchFolder, Path.GetFileName(prodFile));
									ExchangeOps.UploadFile(prodFile, fileName);
								}
							}
						}
					}
					catch(Exception ex)
					{
						Log.Write(string.Format(MultiLang.TR.Translate("AZ6tiw-228", "Error when processing {0}document items ."),document.Name), ex);
					}
				}
				// Serialized with the storage connector's serializer, saved under the config
				// folder and uploaded under the same file name.
				string documentText = ExchangeOps.SaveObjectToString(document, storageConnector.Serializer);
				string configFileName = Path.Combine(configFolder, docFileName);
				ExchangeOps.SaveXmlContent(configFileName, documentText);

                ExchangeOps.UploadFile(configFileName, Path.Combine(exchangeFolder, docFileName));
			}

			// Written once after the loop, so even an empty collection marks the exchange folder
			// as updated.
			ExchangeOps.WriteUpdateFile("", exchangeFolder); //Update time belongs to exchangeFolder, not to configFolder
		}

		public void SetInProcessDocument(Document document)
		{
            // Any stored document with the same Id is removed first, together with its description
            // files and products folder, before the new copy is written.
            RemoveDocument(document.Id);
			DocumentCollection docs = new DocumentCollection();
			docs.Add(document);
			SetDocuments(docs);
		}

		public DocumentCollection GetDocuments(StringCollection idList, string docType, bool checkForFinish)
		{
			string docsFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			// Only top-level XML files are scanned; attachment and document-product subfolders are
			// not read as documents.
			var files = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);
			IList objs = this.GetFolderDocuments(files, configFolder, docsFolder, docType, checkForFinish, idList);

			DocumentCollection list = new DocumentCollection(objs);
            
			// The list is already filtered by GetFolderDocuments and sorted by DocumentsComparer.
			AfterLoadDocuments(list, "");
			return list;
		}

		public void RemoveDocument(string documentId)
		{
			string docsFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			var files = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);
			// The empty type filter and false finish check match every document. Returning true on
			// the first Id match stops the enumeration, so at most one matching document is
			// removed per call.
			this.EnumFolderDocuments(files, configFolder, docsFolder, "", false, document => {
				if (document.Id == documentId)
				{
					this.RemoveDocumentFromFolder(docsFolder, document);
					return true;
				}
				return false;
			});
		}

		/// <summary>
		/// An item without a FilePath is persisted into the Metadata subfolder of the main data
		/// folder; otherwise it stays in the folder its file came from.
		/// </summary>
		private string GetDirName(DocumentTableInfo table)
		{
			string dirName = currentApp.Folders.MainDataFolder;
			if (String.IsNullOrEmpty(table.FilePath)) return Path.Combine(dirName, "Metadata");
			else return Path.GetDirectoryName(table.FilePath);
		}
		private void CopyToExchangeFolder(string filePath)
		{
			string fileName = Path.GetFileName(filePath);
			string exchangeFolder = this.BeginExchange();
            // Keeps the source file name and places it at the root of the exchange folder.
            ExchangeOps.UploadFile(filePath, Path.Combine(exchangeFolder, fileName));
		}

		public void SetDocumentType(DocumentType docType, string strDocTypeName)
		{
			// An empty name falls back to the type's own name, so the lookup below then finds the
			// type by itself.
			if (String.IsNullOrEmpty(strDocTypeName)) strDocTypeName = docType.Name;

			Environment env = this.GetEnvironment();
			var oldDocType = env.DocumentTypes.FindByName(strDocTypeName);

            // The type is replaced in place. Lookup tries the given name, then the type's own
            // name, and reinserts at the found index, or appends when neither matches. Example:
            // with [A, B, C] and name "B", B is removed from index 1 and the new type is inserted
            // at 1.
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

			// The whole environment is saved before the type's own file is written.
			SaveFullEnvironmentForTSD(env, true, true);

			// The previous path is captured before persisting so CheckAndRemoveOldFile can compare
			// it with the path PersistToFile returns.
			string oldFileName = docType.FilePath;
			this.BackupFile(docType.FilePath);
            
			string newFile = EnvironmentFiles.PersistToFile(docType, GetDirName(docType));

			CheckAndRemoveOldFile(oldFileName, newFile);
		}

		public void SetProductSchema(ProductSchema productSchema)
		{
			Environment env = this.GetEnvironment();
			env.ProductSchema = productSchema;
			// Bumping Version before SetEnvironment makes the change visible through
			// GetEnvironmentUpdateInfo; SetEnvironment backs up, stamps LastUpdate and uploads.
			env.Version++;
			SetEnvironment(env);
		}

		public void SetOperation(Operation operation, string strOperationName)
		{
			if(String.IsNullOrEmpty(strOperationName)) strOperationName = operation.Name;

			Environment env = this.GetEnvironment();
			
			// The same replace-in-place rule as SetDocumentType: match by given name, then by own
			// name, else append at the end.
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

			// The list is replaced wholesale; warehouses not in the argument are dropped.
			env.Warehouses.Clear();
			foreach (Warehouse warehouse in warehouses)
			{
				env.Warehouses.Add(warehouse);
			}
			SaveFullEnvironmentForTSD(env, true, true);

			string docsFolder = this.BeginExchange();
			string whsFileName = Path.Combine(docsFolder, WAREHOUSES_FILENAME);
			// The current warehouses file in the exchange folder is backed up, and the new list is
			// then persisted straight into the exchange folder.
			this.BackupFile(whsFileName);

			EnvironmentFiles.PersistToFile(env.Warehouses, docsFolder);
		}


		public void SetTablesInfo(DocumentTableInfoCollection infos)
		{
			var dirName = Path.Combine(currentApp.Folders.MainDataFolder, "Metadata");

			foreach (DocumentTableInfo table in infos)
			{
				// Each table is persisted into Metadata, and RemoveOldFiles then receives the full
				// set for that folder.
				EnvironmentFiles.PersistToFile(table, dirName);
			}

			EnvironmentFiles.RemoveOldFiles(infos, dirName);

			Environment env = this.GetEnvironment();
			// When the caller passes env.Tables itself, clearing it would empty the very
			// collection being copied, so the copy is skipped.
			if (!object.ReferenceEquals(env.Tables, infos))
			{
				env.Tables.Clear();

				foreach (DocumentTableInfo table in infos)
				{
					env.Tables.Add(table);
				}
			}

			this.SaveFullEnvironmentForTSD(env, true, true);
		}

		private void BackupEnvironment()
		{
			string mainFolder = currentApp.Folders.MainDataFolder;
			string finalSrcName = Path.Combine(mainFolder, ENV_FILENAME);

			string backupDir = currentApp.Folders.MainBackupFolder;

			string fileName = "Environment" + String.Format("_{0}", DateTime.Now.ToString("yyyyMMdd_HHmmssff"));
			string finalDestName = Path.Combine(backupDir, fileName);
			// Copies the current environment from the main data folder into the backup folder
			// before SetEnvironment overwrites it.
			EnvironmentFiles.BackupEnvironment(mainFolder, backupDir, true);
		}

		public void SetEnvironment(Environment environment)
		{
			// The backup runs before LastUpdate is stamped and the object is saved, so it holds
			// the previous state.
			BackupEnvironment();
			environment.LastUpdate = DateTime.Now;
			this.SaveAndUploadObject(environment, ENV_FILENAME);
		}

		public EnvironmentUpdateInfo GetEnvironmentUpdateInfo()
		{
			Environment env = this.GetEnvironment();
			// A missing environment gives an empty info object, not null.
			if (env == null) return new EnvironmentUpdateInfo();
			EnvironmentUpdateInfo info = new EnvironmentUpdateInfo();
			info.LastUpdate = env.LastUpdate;
			info.OwnerUserMachineName = env.OwnerUserMachineName;
			info.OwnerUserName = env.OwnerUserName;
			info.Version = env.Version;
			return info;
		}

		public Authorization GetAuthorization()
		{
			object oAuth = this.GetObjectFromFileFromExchangeFolder(AUTH_FILENAME);
			// The model's Authorization is a singleton: reading it fills its static users and groups and gives back its type.
			if (oAuth == (object)typeof(Authorization)) return new Authorization();
			// A missing file, or an object of any other type, gives null.
			if (oAuth == null || !(oAuth is Authorization)) return null;
			return oAuth as Authorization;
		}

		public void SetAuthorization(Authorization authorization)
		{
			SaveAndUploadObject(authorization, AUTH_FILENAME);
		}

		public PalletsBook GetPallets()
		{
			object oPallets = this.GetObjectFromFileFromExchangeFolder(PALLETS_FILENAME);
			// The model's PalletsBook is a singleton: reading it fills its static pallets and gives back its type.
			if (oPallets == (object)typeof(PalletsBook)) return new PalletsBook();
			// A missing file, or an object of any other type, gives null.
			if (oPallets == null || !(oPallets is PalletsBook)) return null;
			return oPallets as PalletsBook;
		}

		public void SetPallets(PalletsBook palletsBook)
		{
			Environment env = this.GetEnvironment();
			// The environment is saved for TSD before the pallets file is saved and uploaded.
			this.SaveFullEnvironmentForTSD(env, true, true);
			this.SaveAndUploadObject(palletsBook, PALLETS_FILENAME);
		}

		public ProductCollection GetUserAddedProducts(bool filterReplaced)
		{
			string exchangeFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			ProductCollection result = null;
			string exchangeFile = Path.Combine(exchangeFolder, "NewProducts.xml");
			// Returns null, not an empty collection, when the exchange folder has no
			// NewProducts.xml; UpdateUserAddedProducts checks for this.
			if (!File.Exists(exchangeFile)) return null;

			string localConfigFile = Path.Combine(configFolder, "NewProducts.xml");
			// The file is copied into the config folder and deserialized from that local copy.
			ExchangeOps.TryCopyFile(exchangeFile, localConfigFile);
			result = ExchangeOps.LoadObjectFromFile(localConfigFile, storageConnector.Serializer) as ProductCollection;
			return result;
		}

		public void UpdateUserAddedProducts(StringCollection barcodes)
		{
			// Null or empty barcodes return before any file is read.
			if(barcodes == null || barcodes.Count == 0)
				return;

			ProductCollection newProd = this.GetUserAddedProducts(true);
            if (newProd == null) return;

			//We need to update database and to remove these barcodes from NewProducts
			if (this.products == null)
				this.LoadProducts(true, true, false, true);

			//Need to create new book to remove duplicated items
			newProd = UpdateNewProducts(newProd, ProductsBook.Products, barcodes); 
			// Saves the book and rewrites or deletes NewProducts.xml in both folders, then marks
			// the exchange folder updated.
			WriteNewProducts(this.products, newProd);
			
		}


		private void UploadResources(string mainDataFolder, string exchangeFolder)
		{
			this.UploadFiles(mainDataFolder, "*.resources", exchangeFolder);
		}

		private void UploadFiles(string mainDataFolder, string searchPattern, string exchangeFolder)
		{
			var files = Directory.GetFiles(mainDataFolder, searchPattern, SearchOption.TopDirectoryOnly);
			foreach (var f in files)
			{
				// Only top-level matches are copied, each under its own file name.
				ExchangeOps.TryCopyFile(f, Path.Combine(exchangeFolder, Path.GetFileName(f)));
			}
		}
		/// <summary>
		///     Uploads license files is this folder to TSD folder
		/// </summary>
		public void UploadLicenses()
		{
			this.WriteLicenses("", "", true);
		}

		private void WriteLicenses(string exchangeFolder, string configFolder, bool writeUpdate)
		{
			// An empty exchange folder, as passed by UploadLicenses, makes both folders resolve
			// here; WriteProductsAndConfiguration passes its own folders.
			if (string.IsNullOrEmpty(exchangeFolder))
			{
                exchangeFolder = this.BeginExchange();
                configFolder = this.currentApp.Folders.GetConnectionDataFolder("");
			}

			List<string> licenses = LicenseManager.GetLicenseFiles(new[] {currentApp.Folders.LicenseFolder, FolderInfo.GetPlatformLicenseDir()});

			// i advances only when an entry is kept, because RemoveAt shifts the next entry into
			// slot i. Example: [a, b, c] with b incompatible: keep a (i=1), remove b so c moves to
			// 1, keep c (i=2), done.
			for (int i=0; i<licenses.Count; )
			{
				string f = licenses[i];
				try
				{
					LicensingInfo info = LicenseManager.GetLicensingInfo(f);
					if (!info.IsCompatibleByAppId(currentApp.AppId))
					{
						licenses.RemoveAt(i);
					}
					else
					{
						i++;
					}
				}
				catch (Exception ex)
				{
					// A license file that cannot be read is dropped from the list and logged, and
					// the loop goes on.
					licenses.RemoveAt(i);
					Log.Write(String.Format(MultiLang.TR.Translate("AZ6tig-227", "Error loading license file '{0}'"), f), ex);
				}
			}
			
            foreach (string f in licenses) WriteLicenseFile(exchangeFolder, f);
			
			// The update marker is written only when requested and at least one license was
			// copied.
			if (writeUpdate && licenses.Count > 0) ExchangeOps.WriteUpdateFile(configFolder, exchangeFolder);
		}

		private void WriteLicenseFile(string exchangeFolder, string licenseFileName)
		{
			string fileName = Path.GetFileName(licenseFileName);
			ExchangeOps.TryCopyFile(licenseFileName, Path.Combine(exchangeFolder, fileName));
		}

		public void UploadProducts()
		{
			this.WriteProductsAndConfiguration();
		}

		protected override void CopyLabelFile(string sourceFileName, string targetFileName)
		{
			ExchangeOps.TryCopyFile(sourceFileName, targetFileName);
		}
		protected void CopyEnvironmentForTSD()
		{
			Environment env =
				Environment.LoadFromDirectory(currentApp.Folders.MainDataFolder, currentApp.Folders.MainBackupFolder);
			// Reloads the environment from the main data folder instead of using a cached one.
			this.SaveFullEnvironmentForTSD(env, true, false);
		}

		/// <summary>
		/// Looks for the file in docsFolder (plus an optional subfolder) and falls back to the main
		/// data folder. The file found is copied into the connection data folder and that local
		/// path is returned. Null means the folder or file is missing in both places.
		/// </summary>
		protected string GetLocalFileNameFromExchangeFolder(string docsFolder, string objFileName, string subfolder = "")
		{
			if (string.IsNullOrEmpty(docsFolder) || !Directory.Exists(docsFolder)) return null;
			if (!string.IsNullOrEmpty(subfolder)) docsFolder = Path.Combine(docsFolder, subfolder);
			string backFile = Path.Combine(docsFolder, objFileName);

			if (!File.Exists(backFile))
			{
				docsFolder = currentApp.Folders.MainDataFolder;
				if (string.IsNullOrEmpty(docsFolder) || !Directory.Exists(docsFolder)) return null;
				if (!string.IsNullOrEmpty(subfolder)) docsFolder = Path.Combine(docsFolder, subfolder);
				backFile = Path.Combine(docsFolder, objFileName);
				if (!File.Exists(backFile)) return null;
			}
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");
			string localFile = Path.Combine(configFolder, objFileName);
			ExchangeOps.TryCopyFile(backFile, localFile);

			return localFile;
		}

		private void WriteProductsAndConfiguration()
		{
			this.WriteProductsAndConfiguration(false);
		}

		private void WriteProductsAndConfiguration(bool uploadTables)
		{
			string exchangeFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			if (uploadTables)
				this.UploadTables(currentApp.Folders.MainDataFolder, exchangeFolder);

			// Product files are published only when a local products file exists. The zip is
			// always written, and the plain files are copied too unless the exchange folder is a
			// network path.
			string docsProductsFile = GetLocalFileNameFromExchangeFolder(configFolder, PRODUCTS_FILENAME);
			if (!string.IsNullOrEmpty(docsProductsFile))
			{
				ExchangeOps.PackProductsToZip(configFolder, exchangeFolder);
				bool isExchangeFolderNetworkPath = ExchangeOps.PathIsNetworkPath(exchangeFolder);
				if (!isExchangeFolderNetworkPath)
				{
					//TSD does not understand zipped products yet
					ExchangeOps.TryCopyFile(docsProductsFile, Path.Combine(exchangeFolder, PRODUCTS_FILENAME));
					ExchangeOps.TryCopyFile(GetLocalFileNameFromExchangeFolder(configFolder, "productsIndex.txt"), Path.Combine(exchangeFolder, "productsIndex.txt"));
					ExchangeOps.TryCopyFile(GetLocalFileNameFromExchangeFolder(configFolder, "products.trie"), Path.Combine(exchangeFolder, "products.trie"));
					ExchangeOps.TryCopyFile(GetLocalFileNameFromExchangeFolder(configFolder, "products.trie.1"), Path.Combine(exchangeFolder, "products.trie.1"));
					ExchangeOps.TryCopyFile(GetLocalFileNameFromExchangeFolder(configFolder, "products.trie.2"), Path.Combine(exchangeFolder, "products.trie.2"));
					ExchangeOps.TryCopyFile(GetLocalFileNameFromExchangeFolder(configFolder, "products.trie.3"), Path.Combine(exchangeFolder, "products.trie.3"));
				}
				// products.ver is copied for both local and network exchange folders.
				ExchangeOps.TryCopyFile(GetLocalFileNameFromExchangeFolder(configFolder, "products.ver"), Path.Combine(exchangeFolder, "products.ver"));
			}
            
			// A first marker follows the products; a second one is written after the configuration
			// below.
			ExchangeOps.WriteUpdateFile(configFolder, exchangeFolder);

			// Control panel connections stop here, so they publish products but no configuration.
			if (this.connector.IsControlPanel) return;

			string sourceFolder = currentApp.Folders.MainDataFolder;

			string resultConfigFolder = configFolder;

			string appInfoFileName = Path.Combine(resultConfigFolder, APPINFO_FILENAME);
			// App info is serialized into the config folder and then copied under the same name
			// into the exchange folder.
			var info = currentApp.CreateAppInstanceInfo(true, false);
			string text = info.Serialize();
			ExchangeOps.SaveXmlContent(appInfoFileName, text);
			ExchangeOps.TryCopyFile(appInfoFileName, Path.Combine(exchangeFolder, APPINFO_FILENAME));

			string sourceFileName = Path.Combine(sourceFolder, ENV_FILENAME);
			if (File.Exists(sourceFileName))
			{
				// The environment is not copied as a file; it is reloaded and saved for TSD.
				CopyEnvironmentForTSD();
			}

			sourceFileName = Path.Combine(sourceFolder, WAREHOUSES_FILENAME);
			if (File.Exists(sourceFileName))
				ExchangeOps.TryCopyFile(sourceFileName, Path.Combine(exchangeFolder, WAREHOUSES_FILENAME));

			sourceFileName = Path.Combine(sourceFolder, AUTH_FILENAME);
			if (File.Exists(sourceFileName))
				ExchangeOps.TryCopyFile(sourceFileName, Path.Combine(exchangeFolder, AUTH_FILENAME));

			// Resources are copied from the application folder first and from the main data folder
			// second.
			this.UploadResources(currentApp.Folder, exchangeFolder);

			this.UploadResources(sourceFolder, exchangeFolder);
			this.UploadFiles(sourceFolder, "*.css", exchangeFolder);
			this.UploadFiles(sourceFolder, "*.jpg", exchangeFolder);
			this.UploadFiles(sourceFolder, "*.png", exchangeFolder);
			this.UploadFiles(sourceFolder, "*.bmp", exchangeFolder);
			this.UploadFiles(sourceFolder, "*.gif", exchangeFolder);

			this.UploadFiles(sourceFolder, "*.wav", exchangeFolder);
			this.UploadFiles(sourceFolder, "*.wmv", exchangeFolder);
			this.UploadFiles(sourceFolder, "*.mp3", exchangeFolder);

			this.UploadFiles(sourceFolder, "lang*.txt", exchangeFolder);

			sourceFileName = Path.Combine(sourceFolder, PALLETS_FILENAME);
			if (File.Exists(sourceFileName))
				ExchangeOps.TryCopyFile(sourceFileName, Path.Combine(exchangeFolder, PALLETS_FILENAME));

			// Passes false so no separate marker is written; the final WriteUpdateFile covers the
			// licenses.
			this.WriteLicenses(exchangeFolder, configFolder, false);

			sourceFileName = Path.Combine(sourceFolder, "PrinterModels.xml");
			if (File.Exists(sourceFileName))
				ExchangeOps.TryCopyFile(sourceFileName, Path.Combine(exchangeFolder, "PrinterModels.xml"));

			this.WriteLabelTemplates(exchangeFolder);

			ExchangeOps.WriteUpdateFile(configFolder, exchangeFolder);
		}
		
		private void WriteNewProducts(ProductsBook book, ProductCollection newProducts)
		{
			string exchangeFolder = this.BeginExchange();
			string configFolder = this.currentApp.Folders.GetConnectionDataFolder("");

			this.WriteProducts(book, configFolder, exchangeFolder);

			string destFile = Path.Combine(exchangeFolder, "NewProducts.xml");
			string localFile = Path.Combine(configFolder, "NewProducts.xml");
			// A null or empty list deletes both copies instead of writing an empty file.
			if (newProducts == null || newProducts.Count == 0)
			{
				if (File.Exists(localFile)) File.Delete(localFile);
				//NewProducts.xml may not contain any products
				if (File.Exists(destFile)) File.Delete(destFile);
			}
			else
			{
				string text = ExchangeOps.SaveObjectToString(newProducts, storageConnector.Serializer);
				ExchangeOps.SaveXmlContent(localFile, text);
				ExchangeOps.UploadFile(localFile, destFile);
			}
			ExchangeOps.WriteUpdateFile(configFolder, exchangeFolder);
		}

		private void WriteProducts(ProductsBook book, string configFolder, string docsFolder)
		{
			// SaveProducts writes the book's files into configFolder, and each is uploaded under
			// the same name in the order below.
			ExchangeOps.SaveProducts(book, useFullTextSearch, configFolder);

			ExchangeOps.UploadFile(Path.Combine(configFolder, PRODUCTS_FILENAME), Path.Combine(docsFolder, PRODUCTS_FILENAME));
			ExchangeOps.UploadFile(Path.Combine(configFolder, "productsIndex.txt"), Path.Combine(docsFolder, "productsIndex.txt"));
			ExchangeOps.UploadFile(Path.Combine(configFolder, "products.ver"), Path.Combine(docsFolder, "products.ver"));
			ExchangeOps.UploadFile(Path.Combine(configFolder, "products.trie"), Path.Combine(docsFolder, "products.trie"));
			ExchangeOps.UploadFile(Path.Combine(configFolder, "products.trie.1"), Path.Combine(docsFolder, "products.trie.1"));
			ExchangeOps.UploadFile(Path.Combine(configFolder, "products.trie.2"), Path.Combine(docsFolder, "products.trie.2"));
			ExchangeOps.UploadFile(Path.Combine(configFolder, "products.trie.3"), Path.Combine(docsFolder, "products.trie.3"));
		}

		private IList GetFolderDocuments(string[] files, string configFolder, string docsFolder, string docType, bool checkForFinish, StringCollection idList)
		{
			ArrayList docs = new ArrayList();
			EnumFolderDocuments(files, configFolder, docsFolder, docType, checkForFinish, delegate(Document document)
			{
				// A null idList keeps every document, otherwise only listed Ids. The callback
				// always returns false, so every file is visited before the list is sorted.
				if (idList != null)
				{
					if (idList.Contains(document.Id))
						docs.Add(document);
				}
				else docs.Add(document);
				return false;
			});
			docs.Sort(new DocumentsComparer());
			return docs;
		}

		/// <summary>
		/// Returning true from the callback stops EnumFolderDocuments at that document.
		/// </summary>
		private delegate bool ProcessDoc(Document document);

		private void EnumFolderDocuments(string[] files, string configFolder, string docsFolder, string docType, bool checkForFinish, ProcessDoc action)
		{
			foreach (string file in files)
			{
				string name = Path.GetFileName(file);

				// License files, "Alnotor." files and "d_" description files are skipped, so they
				// are never loaded as documents.
				if (name.StartsWith("license"))
				{
					continue;
				}

				if (name.StartsWith("Alnotor.") || name.StartsWith("d_"))
				{
					continue;
				}

				string configFile = Path.Combine(configFolder, Path.GetFileName(file));
				// file already includes the folder from Directory.GetFiles; when that path is
				// rooted, Path.Combine returns it unchanged.
				string docsFile = Path.Combine(docsFolder, file);
				ExchangeOps.TryCopyFile(docsFile, configFile);

				object o = null;
				try
				{
					o = ExchangeOps.LoadObjectFromFile(configFile, storageConnector.Serializer);
				}
				catch (Exception ex)
				{
					Log.Write(String.Format(MultiLang.TR.Translate("AZ6tiQ-226", "Failed to upload the '{0}' file (as a document)."), configFile), ex);
				}
				// The local copy is deleted whether or not loading succeeded.
				File.Delete(configFile);

				if (o != null)
				{
					if (!(o is Document))
					{
						continue;
					}
				}
				Document doc = o as Document;
				// Failed loads and objects that are not documents are skipped.
				if (doc == null) continue;

				// An empty docType matches every type; checkForFinish keeps only finished
				// documents.
				if (!string.IsNullOrEmpty(docType) && doc.DocumentTypeName != docType) continue;
				if (checkForFinish && !doc.Finished) continue;

				if (action(doc)) return;
			}
		}

		private void RemoveDocumentFromFolder(string docsFolder, Document doc)
		{
			// Both the type-based and the common file names are removed, each with its own
			// description file. The update marker is written only when a description file was
			// actually deleted.
			string fileName = doc.GetDocumentFileNameByDocumentType();
			string docFile = Path.Combine(docsFolder, fileName);
			if (File.Exists(docFile)) ExchangeOps.TryDeleteFile(docFile);
			string descriptionFile = Path.Combine(docsFolder, "d_" + fileName);

			if (File.Exists(descriptionFile))
			{
				ExchangeOps.TryDeleteFile(descriptionFile);
				ExchangeOps.WriteUpdateFile("", docsFolder);
			}

			docFile = Path.Combine(docsFolder, doc.GetCommonDocumentFileName());
			if (File.Exists(docFile)) ExchangeOps.TryDeleteFile(docFile);
			descriptionFile = Path.Combine(docsFolder, doc.GetCommonTrackDocumentFileName());

			if (File.Exists(descriptionFile))
			{
				ExchangeOps.TryDeleteFile(descriptionFile);
				ExchangeOps.WriteUpdateFile("", docsFolder);
			}

			var fileName1 = Path.Combine(docsFolder, DocumentProductsHelper.GetDocumentProductsDir(doc));
			if (Directory.Exists(fileName1))
			{
				// The document's products folder is deleted recursively, including every file
				// uploaded by SetDocuments.
				Directory.Delete(fileName1, true);
			}
		}

		public void UploadBase()
		{
			// Same as UploadProducts but with the Tables folder uploaded as well.
			this.WriteProductsAndConfiguration(true);
		}

		private void UploadTables(string mainDataFolder, string destFolder)
		{
			string srcTablesFolder = Path.Combine(mainDataFolder, "Tables");
			string destTablesFolder = Path.Combine(destFolder, "Tables");
			// The source Tables folder is created when missing, so the Directory.GetFiles calls
			// below have a folder to read.
			if (!Directory.Exists(srcTablesFolder)) Directory.CreateDirectory(srcTablesFolder);
			if (!Directory.Exists(destTablesFolder)) Directory.CreateDirectory(destTablesFolder);

			UploadFiles(srcTablesFolder, "*.xml", destTablesFolder);
            UploadFiles(srcTablesFolder, "*.sqlite", destTablesFolder);
		}

		public bool CheckConnection()
		{
			// Always true; nothing is checked for a folder exchange.
			return true;
		}

		public GlobalVars GetGlobalVars()
		{
			string docsFolder = this.BeginExchange();
			string fileName = Path.Combine(docsFolder, GlobalVars.DefaultFileName);
			if (!File.Exists(fileName)) return null;

			// Read directly from the exchange folder with no local copy, unlike documents and new
			// products; a missing file gives null.
			return ExchangeOps.LoadObjectFromFile(fileName, serializer) as GlobalVars;
		}

		public void SetGlobalVars(GlobalVars globalVars)
		{
			string docsFolder = this.BeginExchange();
			string fileName = Path.Combine(docsFolder, GlobalVars.DefaultFileName);
			string text = ExchangeOps.SaveObjectToString(globalVars, serializer);
			// Written directly into the exchange folder, with no local copy and no update marker.
			ExchangeOps.SaveXmlContent(fileName, text);
		}

		public DocumentCollection FindDocuments(DocumentCollection list, DocumentQuery query)
		{
			// The list is returned unchanged, and the query is not applied here.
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
