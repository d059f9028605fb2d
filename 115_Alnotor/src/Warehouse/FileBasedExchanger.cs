/*
 * Base class for exchangers that keep warehouse data as files in the application's folders. The
 * constructor stores the app, the connector and the connector's serializer, and every method below
 * uses them. Label templates are .lbl and .raw files under LabelTemplatesPath, and each write or
 * delete is first checked to lie inside that folder. Product lookups go through the static
 * ProductsBook, which PreloadProducts loads on first use by comparing a local version file with
 * the exchanger's version. The class also keeps reference books as serialized XML in the main data
 * folder, checks licenses (trimming documents that fail), writes backups and lists devices;
 * subclasses supply LoadProducts and GetObjectFromFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Alnotor.Common;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Infrastructure;
using Alnotor.Licensing;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class FileBasedExchanger
	{
		/// <summary>
		/// Assigned once in the constructor. serializer is the connector's Serializer and is used
		/// for every object save and load in this class.
		/// </summary>
		protected AppInstance currentApp;
		protected StorageConnector connector;
		protected XmlSerializer serializer;

		#region restore
		/// <summary>
		/// When this is null, the product methods below call GetProducts before reading the static
		/// ProductsBook.Products.
		/// </summary>
		protected ProductsBook products;
		#endregion

		/// <summary>
		/// File names resolved inside the main data folder. ENV_FILENAME is special-cased on both
		/// load and save so it goes through Environment's own directory routines instead of the
		/// serializer.
		/// </summary>
		protected const string ENV_FILENAME = "Alnotor.Warehouse.Environment.xml";
		protected const string WAREHOUSES_FILENAME = "Alnotor.Warehouse.Warehouses.xml";
		protected const string AUTH_FILENAME = "Alnotor.Warehouse.Authorization.xml";
		protected const string PALLETS_FILENAME = "Alnotor.Warehouse.PalletsBook.xml";
		protected const string PRODUCTS_FILENAME = "Alnotor.Warehouse.ProductsBook.xml";
		protected const string PRINTERS_FILENAME = "Alnotor.Warehouse.PrintersBook.xml";
		protected const string CASHREGISTERS_FILENAME = "Alnotor.Warehouse.CashRegistersBook.xml";
		protected const string LABELTEMPLATES_FILENAME = "Alnotor.Warehouse.LabelTemplates.xml";
		protected const string SERVEREVENTS_FILENAME = "Alnotor.Warehouse.ServerEvents.xml";
		protected const string SERVERTASKS_FILENAME = "Alnotor.Warehouse.ServerTasks.xml";
		protected const string APPINFO_FILENAME = "appInfo.xml";

		/// <summary>
		/// PreloadProducts calls this with (false, true, true, false) when a stale local book must
		/// be refreshed, and with (false, true, false, true) when no local book exists.
		/// </summary>
		protected abstract void LoadProducts(bool loadInMemory, bool anyway, bool needDownload = false, bool throwExc = true);

		protected abstract object GetObjectFromFile(string fileName);

		#region Serialize and save objects

		/// <summary>
		/// currentApp must be non-null and the connector must carry a Serializer.
		/// LabelTemplatesPath starts at the app's LabelTemplatesFolder; its setter is internal, so
		/// it can be pointed elsewhere later.
		/// </summary>
		public FileBasedExchanger(AppInstance currentApp, StorageConnector connector)
		{
			if (currentApp == null)
				throw new ArgumentNullException("currentApp");
			if (connector.Serializer == null)
				throw new ArgumentNullException("serializer");

			this.currentApp = currentApp;
			this.connector = connector;
			this.serializer = connector.Serializer;

			LabelTemplatesPath = currentApp.Folders.LabelTemplatesFolder;
		}

		private string SaveObjectToString(object obj)
		{
			return ExchangeOps.SaveObjectToString(obj, this.serializer);
		}

		private void SaveXmlContent(string fileName, string content)
		{
			ExchangeOps.SaveXmlContent(fileName, content);
		}

		private string LoadXmlContent(string fileName)
		{
			return ExchangeOps.LoadXmlContent(fileName);
		}

		/// <summary>
		/// Null or empty XML yields null without calling the serializer. SetLabelTemplate turns
		/// that null into its "Not a label" ArgumentException.
		/// </summary>
		private object LoadObjectFromString(string objectXml)
		{
			if (objectXml == null || objectXml == "")
				return null;
			else
				return serializer.Deserialize(objectXml);
		}

		#endregion Serialize and save objects

		#region Products searching and loading

		/// <summary>
		/// Loading happens only while ProductsBook.ProductsSearchAvaible is false; once it turns
		/// true this returns at once. A local book counts only if ProductsBookExists finds all six
		/// files. If the local version from products.ver differs from exch.GetProductsVersion(), a
		/// download is requested with exceptions suppressed. For example, local "12" against server
		/// "13" triggers the reload, while equal versions just attach the folder through
		/// SetLocalProducts. With no local book, LoadProducts runs without download and lets
		/// exceptions through.
		/// </summary>
		protected void PreloadProducts(ICommonExchanger exch)
		{
			if (ProductsBook.ProductsSearchAvaible)
				return;

			string appFolder = currentApp.Folders.MainDataFolder;
			string dataFolder = currentApp.Folders.GetConnectionDataFolder("");
			if (ProductsBookExists(dataFolder))
			{
				string localVersion = GetLocalProductsVersion(dataFolder);
				string version = exch.GetProductsVersion();
				if (version != localVersion || string.IsNullOrEmpty(localVersion)) //если версия локальная не определена
				{
					LoadProducts(false, true, true, false);
				}
				else
				{
					ProductsBook.SetLocalProducts(dataFolder);
				}
			}
			else
				LoadProducts(false, true, false, true);
		}
		#endregion

		#region Label templates operations

		/// <summary>
		/// Root for every label operation; IsInLabelTemplatesFolder measures containment against
		/// this value.
		/// </summary>
		internal string LabelTemplatesPath { get; set; }

		/// <summary>
		/// Any exception is logged through ProcessException and then rethrown unchanged.
		/// RemoveLabel, GetLabelTemplate, SetLabelTemplate and SetLabelTemplates follow the same
		/// pattern.
		/// </summary>
		public StringCollection GetAvailableLabelNames()
		{
			try
			{
				return GetLabelNames();
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally { }
		}

		private static void ProcessException(Exception exp)
		{
			ProcessException(exp, string.Empty);
		}

		/// <summary>
		/// Logs with the given message; the one-argument overload passes an empty string.
		/// </summary>
		private static void ProcessException(Exception exp, string message)
		{
			Log.Write(message, exp);
		}

		/// <summary>
		/// The comparison is case-insensitive through ToLower, so "A.LBL" passes. A file with no
		/// extension, or one like "a.txt", is rejected.
		/// </summary>
		private bool CheckLabelExtension(FileInfo file)
		{
			string extn = file.Extension;
			if (string.IsNullOrEmpty(extn))
				return false;
			else
			{
				extn = extn.ToLower();
				if (extn == ".lbl" || extn == ".raw")
					return true;
				else
					return false;
			}
		}

		private List<string> PrepareFiles(FileInfo[] files)
		{
			// Holds file names with their extension. Only .lbl and .raw files ever reach this
			// list.
			List<string> labels = new List<string>();
			foreach (var file in files)
			{
				if (!CheckLabelExtension(file))
				{
					continue;
				}

				bool process = true;
				string fnameWithOutExtn = Path.GetFileNameWithoutExtension(file.Name);

				// Compares whole names without extension. A matched
				// .lbl or .raw entry is replaced by the current file, so of two files sharing a
				// name the later one in the listing wins.
				foreach (string label in labels)
				{
					if (Path.GetFileNameWithoutExtension(label) == fnameWithOutExtn)
					{
						if (label.ToLower().EndsWith(".lbl"))
						{
							// The break right after Remove ends the enumeration before the
							// modified list would be iterated again.
							labels.Remove(label);
							break;
						}
						else if (label.ToLower().EndsWith(".raw"))
						{
							labels.Remove(label);
							break;
						}
						else
						{
							process = false;
							break;
						}
					}
				}
				if (process)
					labels.Add(file.Name);
			}
			return labels;
		}

		/// <summary>
		/// Adds names without extension. When useDirName is set they are prefixed with the folder's
		/// own name, so "small.raw" in subfolder "Boxes" becomes "Boxes" joined with "small" by
		/// Path.Combine.
		/// </summary>
		private void GetLabelNames(DirectoryInfo dirInfo, StringCollection labels, bool useDirName)
		{
			FileInfo[] files = dirInfo.GetFiles();

			string dir = "";
			if (useDirName)
				dir = dirInfo.Name;

			List<string> labelList = PrepareFiles(files);

			// An empty result leaves the caller's collection untouched.
			if (labelList == null || labelList.Count == 0)
				return;

			foreach (string fName in labelList)
			{
				labels.Add(Path.Combine(dir, Path.GetFileNameWithoutExtension(fName)));
			}
		}

		/// <summary>
		/// A missing root folder yields an empty collection, not null. Root files are added without
		/// a prefix, then each immediate subfolder is added with its name as prefix. Deeper levels
		/// are not scanned.
		/// </summary>
		private StringCollection GetLabelNames()
		{
			StringCollection labels = new StringCollection();
			if (Directory.Exists(this.LabelTemplatesPath))
			{
				DirectoryInfo dirInfo = new DirectoryInfo(this.LabelTemplatesPath);
				FileInfo[] files = dirInfo.GetFiles();
				DirectoryInfo[] dirs = dirInfo.GetDirectories();

				GetLabelNames(dirInfo, labels, false);
				foreach (DirectoryInfo dir in dirs)
				{
					GetLabelNames(dir, labels, true);
				}
			}
			return labels;
		}

		public void RemoveLabel(string name)
		{
			try
			{
				RemoveLabelInternal(name);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally { }
		}

		/// <summary>
		/// The name may carry a subfolder prefix, as GetLabelNames produces. The .raw file is tried
		/// first, and .lbl only when no .raw exists, so when both exist one call deletes only the
		/// .raw. A missing root folder, a path outside the root, or no file at all makes this
		/// return silently.
		/// </summary>
		private void RemoveLabelInternal(string name)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(LabelTemplatesPath);
			if (!dirInfo.Exists)
				return;

			FileInfo fileInfo = new FileInfo(Path.Combine(dirInfo.FullName, name + ".raw"));
			if (!IsInLabelTemplatesFolder(fileInfo.FullName))
				return;
			if (fileInfo.Exists)
				fileInfo.Delete();
			else
			{
				fileInfo = new FileInfo(Path.Combine(dirInfo.FullName, name + ".lbl"));
				if (!IsInLabelTemplatesFolder(fileInfo.FullName))
					return;
				if (fileInfo.Exists)
					fileInfo.Delete();
			}
		}

		private bool IsInLabelTemplatesFolder(string path)
		{
			// The trailing separator (the system's: Mono gives full paths with '/') stops a sibling folder like "Labels2"
			// from passing as inside "Labels".
			string rootPathFull = Path.GetFullPath(LabelTemplatesPath.Replace('/', '\\')).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string filePathFull = Path.GetFullPath(path.Replace('/', '\\'));
			// Both sides went through GetFullPath, so ".." segments are resolved before the prefix
			// test. For example, root C:\Data\Labels with name ..\x becomes C:\Data\x and fails.
			// The comparison ignores case.
			return filePathFull.StartsWith(rootPathFull, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Both candidate paths must lie inside the templates folder, otherwise the result is null.
		/// The .raw content is read first, and the .lbl is used only when the .raw content comes
		/// back as an empty string; if both are empty the result is null. Name and DirName come
		/// from splitting the full name, and LabelType is derived from the template code itself.
		/// </summary>
		public LabelTemplate GetLabelTemplate(string name)
		{
			try
			{
				if (!Directory.Exists(this.LabelTemplatesPath))
					return null;

				string lName = Path.Combine(this.LabelTemplatesPath, name);
				string lName_old = lName + ".lbl";
				lName = lName + ".raw";
				if (!IsInLabelTemplatesFolder(lName) || !IsInLabelTemplatesFolder(lName_old))
					return null;

				string labelTemplateCode = LoadXmlContent(lName);
				if (labelTemplateCode == "")
				{
					string labelTemplateCode_old = LoadXmlContent(lName_old);
					if (labelTemplateCode_old == "")
						return null;
					labelTemplateCode = labelTemplateCode_old;
				}

				LabelTemplate lbl = new LabelTemplate();
				string DirPath;
				lbl.Name = LabelTemplate.GetNameFromFullName(name, out DirPath);
				lbl.DirName = DirPath;
				lbl.TemplateCode = labelTemplateCode;
				lbl.LabelType = labelTemplateCode.GetTypeLabel();

				return lbl;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally { }
		}

		/// <summary>
		/// The XML must deserialize to a LabelTemplate with a non-empty Name, otherwise
		/// ArgumentException is thrown. The file kind is chosen by LabelType: None goes through
		/// GetLabelRAWFileName, anything else writes a .lbl file. A path outside the root is logged
		/// and the method returns without writing or throwing.
		/// </summary>
		public void SetLabelTemplate(string templateCode)
		{
			try
			{
				LabelTemplate template = LoadObjectFromString(templateCode) as LabelTemplate;
				if (template == null)
					throw new ArgumentException(MultiLang.TR.Translate("AZ6uQA-258","Not a label."), templateCode);
				if (template.Name == null || template.Name == "")
					throw new ArgumentException(MultiLang.TR.Translate("AZ6uPg-257","A label cannot have an empty name."), templateCode);
				if (!Directory.Exists(this.LabelTemplatesPath))
					Directory.CreateDirectory(this.LabelTemplatesPath);

				string lFile;
				if (template.LabelType == LabelTypes.None)
					lFile = GetLabelRAWFileName(template.FullName());
				else
					lFile = GetLabelFileName(template.FullName());
				if (lFile == null)
				{
					Log.Write(MultiLang.TR.Translate("AZ6uOg-256","As for the incorrect path for the labels! ") + template.FullName());
					return;
				}

				SaveXmlContent(lFile, template.TemplateCode);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally { }
		}

		private string GetLabelFileName(string file)
		{
			string fileName = Path.Combine(LabelTemplatesPath, file) + ".lbl";
			var filePathFull = Path.GetFullPath(fileName.Replace('/', '\\'));
			if (!IsInLabelTemplatesFolder(filePathFull))
				return null;
			return filePathFull;
		}

		private string GetLabelRAWFileName(string file)
		{
			string fileName = Path.Combine(LabelTemplatesPath, file) + ".lbl";
			string fileNameR;
			if (!File.Exists(fileName))
				fileNameR = Path.Combine(LabelTemplatesPath, file) + ".raw";
			else
				fileNameR = fileName;
			var filePathFull = Path.GetFullPath(fileNameR.Replace('/', '\\'));
			if (!IsInLabelTemplatesFolder(filePathFull))
				return null;
			return filePathFull;
		}

		/// <summary>
		/// With isFoolCollection set, every existing label name, including its folder prefix, that
		/// FindByName cannot match in templates is deleted before anything is written. Each
		/// template's DirName subfolder is created as needed. A template whose path leaves the root
		/// is logged and skipped, and the rest are still written.
		/// </summary>
		public void SetLabelTemplates(LabelTemplateCollection templates, bool isFoolCollection)
		{
			try
			{
				if (isFoolCollection) //удаляются все шаблоны, которые нет в списке
				{
					StringCollection names = GetLabelNames();
					foreach (string name in names)
					{
						LabelTemplate label = templates.FindByName(name);
						if (label == null)
							RemoveLabelInternal(name);
					}
				}
				if (!Directory.Exists(this.LabelTemplatesPath))
					Directory.CreateDirectory(this.LabelTemplatesPath);

				foreach (LabelTemplate template in templates)
				{
					if (!String.IsNullOrEmpty(template.DirName))
					{
						string thePath = Path.Combine(this.LabelTemplatesPath, template.DirName);
						if (!Directory.Exists(thePath))
							Directory.CreateDirectory(thePath);
					}
					string lFile;
					if (template.LabelType == LabelTypes.None)
						lFile = GetLabelRAWFileName(template.FullName());
					else
						lFile = GetLabelFileName(template.FullName());
					if (lFile == null)
					{
						Log.Write(MultiLang.TR.Translate("AZ6uOg-256", "As for the incorrect path for the labels! ") + template.FullName());
						continue;
					}
					SaveXmlContent(lFile, template.TemplateCode);
				}
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally { }
		}

		/// <summary>
		/// Compares only bare file names, ordinal and case-sensitive. A platform file therefore
		/// matches an app file of the same name in any subfolder.
		/// </summary>
		private bool IsInList(string strFileName, List<string> listFiles)
		{
			foreach (string listFile in listFiles)
			{
				string name = Path.GetFileName(listFile);
				if (strFileName == name)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Without a FilePath the type goes under MainDataFolder\DocumentTypes; otherwise the
		/// folder of its existing file is used.
		/// </summary>
		protected string GetDirName(DocumentType docType)
		{
			string directoryName = currentApp.Folders.MainDataFolder;
			if (string.IsNullOrEmpty(docType.FilePath))
				return Path.Combine(directoryName, "DocumentTypes");
			else
				return Path.GetDirectoryName(docType.FilePath);
		}

		/// <summary>
		/// Same rule as for document types, except the default subfolder comes from the operation's
		/// GetDefaultFileDirectory.
		/// </summary>
		protected string GetDirName(Operation operation)
		{
			string directoryName = currentApp.Folders.MainDataFolder;
			if (string.IsNullOrEmpty(operation.FilePath))
				return Path.Combine(directoryName, operation.GetDefaultFileDirectory());
			else
				return Path.GetDirectoryName(operation.FilePath);
		}

		/// <summary>
		/// Copies the file into MainBackupFolder as name_yyyyMMdd_HHmmssff.ext, a timestamp down to
		/// hundredths of a second. File.Copy is called without overwrite, so if a backup of that
		/// name already exists the copy throws. An empty name or a missing file does nothing.
		/// </summary>
		protected void BackupFile(string fileName)
		{
			if (string.IsNullOrEmpty(fileName)) return;
			if (!File.Exists(fileName)) return;
			string backupFolder = currentApp.Folders.MainBackupFolder;
			string fName = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            string backupName = fName + String.Format("_{0}", DateTime.Now.ToString("yyyyMMdd_HHmmssff")) + ext;
            backupName = Path.Combine(backupFolder, backupName);
			File.Copy(fileName, backupName);
		}

		/// <summary>
		/// Deletes oldFile only when it differs from newFile ignoring case. A failed delete is
		/// logged at Debug level and swallowed.
		/// </summary>
		protected static void CheckAndRemoveOldFile(string oldFile, string newFile)
		{
			if (String.IsNullOrEmpty(oldFile)) return;
			if (!String.Equals(oldFile, newFile, StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					File.Delete(oldFile);
				}
				catch (Exception ex)
				{
					Log.Write(String.Format(MultiLang.TR.Translate("AZ6yxQ-328", "Failed to delete the '{0}'file"), oldFile), ex, Log.LogType.Debug);
				}
			}
		}

		protected virtual void CreateDirectoryIfNeed(string dirName)
		{
			if (!Directory.Exists(dirName))
				Directory.CreateDirectory(dirName);
		}

		/// <summary>
		/// Virtual hook that WriteLabelTemplates calls once per file. The base body copies nothing.
		/// </summary>
		protected virtual void CopyLabelFile(string sourceFileName, string targetFileName)
		{
		}

		/// <summary>
		/// Builds exchangeFolder\LabelTemplates and mirrors the app's template tree into it, then
		/// the platform's tree. A platform file is skipped when any app file has the same bare
		/// name. createdDirs remembers directories already handled so CreateDirectoryIfNeed runs
		/// once per directory. The target root is created even when neither source exists.
		/// </summary>
		protected void WriteLabelTemplates(string exchangeFolder)
		{
			List<string> appFiles = new List<string>();
			string sourceDir = currentApp.Folders.LabelTemplatesFolder;
			string targetDir = Path.Combine(exchangeFolder, "LabelTemplates");
			List<string> createdDirs = new List<string>(20);
			if (!createdDirs.Contains(targetDir))
			{
				createdDirs.Add(targetDir);
				CreateDirectoryIfNeed(targetDir);
			}

			if (Directory.Exists(sourceDir))
			{
				appFiles.AddRange(Directory.GetFiles(sourceDir, "*.*", SearchOption.AllDirectories));
				foreach (string sourceFile in appFiles)
				{
					// Substring(sourceDir.Length + 1) strips the root plus one separator. For
					// example, C:\App\Labels\Boxes\a.raw under root C:\App\Labels becomes
					// Boxes\a.raw, and lands in targetDir\Boxes\a.raw.
					string targetFile = Path.Combine(targetDir, sourceFile.Substring(sourceDir.Length + 1));
					string targetFileDir = Path.GetDirectoryName(targetFile);
					if (!createdDirs.Contains(targetFileDir))
					{
						createdDirs.Add(targetFileDir);
						CreateDirectoryIfNeed(targetFileDir);
					}
					CopyLabelFile(sourceFile, targetFile);
				}
			}

			sourceDir = FolderInfo.GetPlatformLabelTemplatesDir();
			if (Directory.Exists(sourceDir))
			{
				List<string> platformFiles = new List<string>();
				platformFiles.AddRange(Directory.GetFiles(sourceDir, "*.*", SearchOption.AllDirectories));
				foreach (string sourceFile in platformFiles)
				{
					string fileName = Path.GetFileName(sourceFile);
					if (IsInList(fileName, appFiles))
						continue;

					string targetFile = Path.Combine(targetDir, sourceFile.Substring(sourceDir.Length + 1));
					string targetFileDir = Path.GetDirectoryName(targetFile);
					if (!createdDirs.Contains(targetFileDir))
					{
						createdDirs.Add(targetFileDir);
						CreateDirectoryIfNeed(targetFileDir);
					}
					CopyLabelFile(sourceFile, targetFile);
				}
			}
		}

		#endregion Label templates operations

		#region Server Info

		/// <summary>
		/// In Auto mode a document products book is created when the schema is not ERP-side, or
		/// when either the products trie or the internal products already hold entries. Any enum
		/// value not listed falls to true.
		/// </summary>
		protected bool GetCreateDocProductsBook(Environment env)
		{
			switch (env.ProductSchema.DocumentProductsSavingMode)
			{
				case DocumentProductsSavingMode.No:
					return false;
				case DocumentProductsSavingMode.Yes:
					return true;
				case DocumentProductsSavingMode.Auto:
					return !env.ProductSchema.ErpSide || ((ProductsBook.TrieWrapper != null && ProductsBook.TrieWrapper.Count > 0) || (ProductsBook.InternalProducts != null && ProductsBook.InternalProducts.Count > 0));
				default:
					return true;
			}
		}

		/// <summary>
		/// Returns Enabled for every id.
		/// </summary>
		public ConnectorState GetConnectorState(string strConnectorId)
		{
			return ConnectorState.Enabled;
		}
		#endregion

		#region Working with products

		#region PreparingSearch

		/// <summary>
		/// With a docId, the document's own products book in the main data folder is searched
		/// first. Only if that yields nothing are products preloaded and the loaded book searched.
		/// </summary>
		protected Product GetProductById(ICommonExchanger exch, string id, string docId = null)
		{
			if (docId != null)
			{
				string appFolder = currentApp.Folders.MainDataFolder;
				ProductCollection collection = DocumentProductsManager.GetDocumnetProductsBook(appFolder, docId);
				if (collection != null)
				{
					Product pDoc = collection.FindById(id);
					if (pDoc != null)
						return pDoc;
				}
			}
			PreloadProducts(exch);
			return ProductsBook.FindProductInLoadedById(id);
		}

		protected int GetProductIndexById(ICommonExchanger exch, string id)
		{
			return -1;
		}

		/// <summary>
		/// Null when no trie was loaded after preloading. The index is passed straight to the trie.
		/// </summary>
		protected Product GetProductByIndex(ICommonExchanger exch, int index)
		{
			PreloadProducts(exch);
			if (ProductsBook.TrieWrapper == null)
				return null;
			return ProductsBook.TrieWrapper.FindByIndex(index);
		}

		/// <summary>
		/// Returns an empty list when no trie is loaded; otherwise the trie lookup's offsets are
		/// wrapped in a ProductsFromOffsetList.
		/// </summary>
		protected IList FindProductsByName(ICommonExchanger exch, string name)
		{
			PreloadProducts(exch);
			if (ProductsBook.TrieWrapper == null)
				return new List<Product>();
			return new Compact.ProductsFromOffsetList(ProductsBook.TrieWrapper, ProductsBook.TrieWrapper.SearchOffsetsInLookup(name, true));
		}

		protected IList FindProductsByMarking(ICommonExchanger exch, string marking)
		{
			PreloadProducts(exch);
			if (ProductsBook.TrieWrapper == null)
				return new List<Product>();
			return ProductsBook.TrieWrapper.FindByMarkingAndId(marking, false, false);
		}

		/// <summary>
		/// Product barcodes are searched first. The packing search, using the parsed BarcodeData,
		/// runs only when that result is null or empty.
		/// </summary>
		protected IList FindProductsByBarcode(ICommonExchanger exch, string barcode)
		{
			PreloadProducts(exch);
			if (ProductsBook.TrieWrapper == null)
				return new List<Product>();

			var bcd = new Barcoding.BarcodeData(barcode);
			IList productsPacking3 = ProductsBook.TrieWrapper.FindByProductBarcode(barcode, false);
			if (productsPacking3 == null || productsPacking3.Count == 0)
			{
				productsPacking3 = ProductsBook.TrieWrapper.FindByPackingBarcode(bcd, false);
			}
			return productsPacking3;
		}

		protected ProductCollection FindProductsAnyPropContainsWord(ICommonExchanger exch, string word)
		{
			if (products == null)
				GetProducts();
			return ProductsBook.Products.FindProductsAnyPropContainsWord(word);
		}

		protected ProductCollection FindProductsByProp(ICommonExchanger exch, string propName, object value)
		{
			if (products == null)
				GetProducts();
			return FilterDocumentsForPropName.FilterProductsForProp(ProductsBook.Products, propName, value);
		}

		#endregion	

		#region ProductsBook and local products folders worker block
		/// <summary>
		/// All six files must exist. If any one is missing, PreloadProducts treats the book as
		/// absent and does a full load.
		/// </summary>
		protected bool ProductsBookExists(string folder)
		{
			string file = Path.Combine(folder, PRODUCTS_FILENAME);
			return File.Exists(file) && File.Exists(Path.Combine(folder, "productsIndex.txt")) && File.Exists(Path.Combine(folder, "products.trie")) && File.Exists(Path.Combine(folder, "products.trie.1")) && File.Exists(Path.Combine(folder, "products.trie.2")) && File.Exists(Path.Combine(folder, "products.trie.3"));
		}

		protected string GetLocalProductsVersion(string folder)
		{
			string filePath = Path.Combine(folder, "products.ver");
			return ExchangeOps.ReadTextFile(filePath);
		}

		/// <summary>
		/// Merges products created in documents into products. A new product not found by Id is
		/// added whole and removed from newProducts; the i-- keeps the loop on the element that
		/// slid into that slot. For a known product, the packing is dropped from newProduct when
		/// its Id lacks "new_" or its barcode is in barcodes, but it is still merged below. The
		/// method returns null when no remaining packing Id starts with "new_", otherwise the
		/// trimmed list.
		/// </summary>
		protected ProductCollection UpdateNewProducts(ProductCollection newProducts, ProductCollection products, StringCollection barcodes)
		{
			for (int i = 0; i < newProducts.Count; i++)
			{
				Product newProduct = newProducts[i];
				Product product = products.FindById(newProduct.Id);
				if (product == null)
				{
					product = newProduct;
					products.Add(newProduct);
					newProducts.RemoveAt(i);
					i--;
					continue;
				}

				for (int j = 0; j < newProduct.Packings.Count; j++)
				{
					Packing newPacking = newProduct.Packings[j];
					if (!newPacking.Id.StartsWith("new_")) //только если это упаковка создана в документе
					{
						newProduct.Packings.RemoveAt(j);
						j--;
					}
					else
					{
						if (barcodes.Contains(newPacking.Barcode))
						{
							newProduct.Packings.RemoveAt(j);
							j--;
						}
					}

					// A packing unknown by Id with no same-name packing gets its name as Id, or
					// the first free suffix. For example, if Id "Box" is taken, it tries "Box_2",
					// "Box_3" and so on. If it becomes the product's only packing, it is made the
					// base packing.
					if (product.Packings.FindById(newPacking.Id) == null)
					{
						PackingCollection packings = product.Packings.FindByName(newPacking.Name);
						if (packings.Count == 0)
						{
							if (product.Packings.FindById(newPacking.Name) == null)
								newPacking.Id = newPacking.Name;
							else
							{
								int l = 2;
								while (true)
								{
									if (product.Packings.FindById(newPacking.Name + "_" + l) == null)
									{
										newPacking.Id = newPacking.Name + "_" + l;
										break;
									}
									l++;
								}
							}
							product.Packings.Add(newPacking);
							if (product.Packings.Count == 1)
								product.BasePackingId = newPacking.Id;
						}
						else
						{
							// Prefers a same-name packing with equal UnitsQuantity and equal field
							// values, treating null as "". Otherwise the first same-name packing
							// is used, and barcodes are merged into it: set when its barcode is
							// empty, else missing non-empty ones are appended.
							Packing existingPacking = null;

							foreach (Packing existing in packings)
							{
								if (existing.UnitsQuantity != newPacking.UnitsQuantity)
									continue;

								bool breakCheck = false;
								foreach (FieldValue fv in newPacking.Fields)
								{
									object oldVal = existing.GetField(fv.FieldName);
									object newVal = fv.Value;

									if (oldVal == null) oldVal = "";
									if (newVal == null) newVal = "";

									if (!Object.Equals(oldVal, newVal))
									{
										breakCheck = true;
										break;
									}
								}
								if (breakCheck)
									continue;

								existingPacking = existing;
								break;
							}
							if (existingPacking == null) existingPacking = packings[0];

							if (string.IsNullOrEmpty(existingPacking.Barcode))
								existingPacking.Barcode = newPacking.Barcode;
							else
								foreach (var barcode in newPacking.Barcodes)
									if (!string.IsNullOrEmpty(barcode) && !existingPacking.Barcodes.Contains(barcode))
										existingPacking.Barcodes.Add(barcode);
						}
					}
				}
			}

			// Drops products left with no packings after the trimming above.
			for (int i = 0; i < newProducts.Count; i++)
			{
				Product newProduct = newProducts[i];
				if (newProduct.Packings.Count == 0)
				{
					newProducts.RemoveAt(i);
					i--;
				}
			}

			bool newCheck = true;
			foreach (Product newProduct in newProducts)
			{
				foreach (Packing newPacking in newProduct.Packings)
				{
					if (newPacking.Id.StartsWith("new_"))
					{
						newCheck = false;
						break;
					}
				}
				if (!newCheck)
					break;
			}
			if (newCheck)
				newProducts = null;

			return newProducts;
		}




		#endregion

		/// <summary>
		/// The base returns a new ProductsBook and does not assign it to the products field.
		/// </summary>
		public virtual ProductsBook GetProducts()
		{
			return new ProductsBook();
		}

		/// <summary>
		/// Returns a page of ProductsBook.Products with the end clamped to its count. For example,
		/// Count 10, nIndex 8 and nCount 5 copies items 8 and 9; an nIndex at or past Count gives
		/// an empty collection.
		/// </summary>
		public ProductCollection GetProducts(int nIndex, int nCount)
		{
			if (products == null)
				GetProducts();

			ProductCollection newProducts = new ProductCollection();
			int nLength = nIndex + nCount;
			if (nLength > ProductsBook.Products.Count) nLength = ProductsBook.Products.Count;

			for (int i = nIndex; i < nLength; i++)
			{
				newProducts.Add(ProductsBook.Products[i]);
			}
			return newProducts;
		}

		/// <summary>
		/// When products is already set and the internal products are missing or flagged
		/// ProductsOnServer, the full collection is first registered as local products before
		/// counting.
		/// </summary>
		public int GetProductsCount()
		{
			if (products == null)
				GetProducts();
			else
			{
				if (ProductsBook.InternalProducts == null || ProductsBook.InternalProducts.ProductsOnServer)
					ProductsBook.SetLocalProducts(ProductsBook.Products);
			}
			return ProductsBook.Products.Count;
		}

		#endregion

		#region Load-save objects from\to main folder

		/// <summary>
		/// Returns null when the folder is empty or absent, or the file is missing; these cases are
		/// logged only when writeLog is true. The environment file is loaded through
		/// Environment.LoadFromDirectory together with the backup folder; other files are
		/// deserialized with the shared serializer.
		/// </summary>
		protected object GetObjectFromMainDataFolder(string objFileName, bool writeLog = false)
		{
			string folder = currentApp.Folders.MainDataFolder;
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
			{
				if (writeLog)
					Log.Write(MultiLang.TR.Translate("AZ6uMQ-255","There is no folder ") + folder);
				return null;
			}
			else
			{
				string file = Path.Combine(folder, objFileName);
				if (!File.Exists(file))
				{
					if (writeLog)
						Log.Write(string.Format(MultiLang.TR.Translate("AZ6uLw-254","The {0} file is missing from the {1}folder "), objFileName, folder));
					return null;
				}
				else
				{
					if (objFileName == ENV_FILENAME)
					{
						var lastExchangeBackup = currentApp.Folders.MainBackupFolder;
						return Environment.LoadFromDirectory(folder, lastExchangeBackup);
					}
					else
						return ExchangeOps.LoadObjectFromFile(file, serializer);
				}
			}
		}

		/// <summary>
		/// Returns silently when no main data folder is configured, and creates the folder if it
		/// does not exist. The environment is persisted through Environment; other objects are
		/// serialized to XML.
		/// </summary>
		protected void SetObjectToMainDataFolder(string strFileName, object obj)
		{
			string folder = currentApp.Folders.MainDataFolder;
			if (string.IsNullOrEmpty(folder)) return;

			if (!Directory.Exists(folder))
				Directory.CreateDirectory(folder);

			if (strFileName == ENV_FILENAME)
				Environment.PersistToDirectory(obj as Environment, folder);
			else
			{
				strFileName = Path.Combine(folder, strFileName);
				string content = ExchangeOps.SaveObjectToString(obj, serializer);
				ExchangeOps.SaveXmlContent(strFileName, content);
			}
		}

		protected Environment GetLocalEnvironment()
		{
			return GetObjectFromMainDataFolder(ENV_FILENAME, false) as Environment;
		}

		/// <summary>
		/// Like the other getters here, this returns null when the file is missing or holds another
		/// type, since the result goes through an as cast.
		/// </summary>
		public PrintersBook GetPrintersBook()
		{
			return GetObjectFromMainDataFolder(PRINTERS_FILENAME, false) as PrintersBook;
		}

		public void SetPrintersBook(PrintersBook book)
		{
			SetObjectToMainDataFolder(PRINTERS_FILENAME, book);
		}

		public CashRegistersBook GetCashRegistersBook()
		{
			return GetObjectFromMainDataFolder(CASHREGISTERS_FILENAME, false) as CashRegistersBook;
		}

		public void SetCashRegistersBook(CashRegistersBook book)
		{
			SetObjectToMainDataFolder(CASHREGISTERS_FILENAME, book);
		}

		/// <summary>
		/// Unlike the collection-writing overload above, this stores the whole collection as one
		/// XML file in the main data folder rather than as individual template files.
		/// </summary>
		public void SetLabelTemplates(LabelTemplateCollection templates)
		{
			SetObjectToMainDataFolder(LABELTEMPLATES_FILENAME, templates);
		}

		public ServerEvents GetServerEventsBook()
		{
			return GetObjectFromMainDataFolder(SERVEREVENTS_FILENAME, false) as ServerEvents;
		}

		public void SetServerEventsBook(ServerEvents book)
		{
			SetObjectToMainDataFolder(SERVEREVENTS_FILENAME, book);
		}

		public ServerTasks GetServerTasksBook()
		{
			return GetObjectFromMainDataFolder(SERVERTASKS_FILENAME, false) as ServerTasks;
		}

		public void SetServerTasksBook(ServerTasks book)
		{
			SetObjectToMainDataFolder(SERVERTASKS_FILENAME, book);
		}

		public StringCollection GetClientLogNames()
		{
			return null;
		}

		public string GetServerErrorsLog()
		{
			return string.Empty;
		}
		#endregion

		#region Licensing


		/// <summary>
		/// True only when at least one licensing info is returned. Any exception, including the
		/// LicensingException from the external-system filter, is logged and counts as no license.
		/// </summary>
		protected bool SafeCheckLicense(string termId, string documentTypeName, string envId)
		{
			try
			{
				return CheckLicense(termId, documentTypeName, envId).Count > 0;
			}
			catch (Exception ex)
			{
				Log.Write(MultiLang.TR.Translate("AZ6uLA-253","Checking the terminal license"), ex);
				return false;
			}
		}

		/// <summary>
		/// An exception denies the upload. An empty or null info list, or an empty document type
		/// name, allows it, whereas SafeCheckLicense treats an empty list as unlicensed.
		/// </summary>
		protected bool SafeCheckLicenseForUpload(string termId, string documentTypeName, string envId)
		{
			List<LicensingInfo> infos;
			try
			{
				infos = CheckLicense(termId, documentTypeName, envId);
			}
			catch (Exception ex)
			{
				Log.Write(MultiLang.TR.Translate("AZ6uKg-252","Checking the terminal license for document upload"), ex);
				return false;
			}

			if (infos == null || infos.Count == 0 || string.IsNullOrEmpty(documentTypeName))
				return true;

			//здесь понемногу осторожно отходим от "всё можно терминалам по умолчанию"
			//и сузим правило так, чтобы контролировать и запрещать выгрузку документов, которых нету в старых лицензиях
			foreach (LicensingInfo info in infos)
			{
				// A license with no document-type restriction accepts any type, so only licenses
				// that list types can block an upload; forUpload also refuses a listed type the
				// license marks UploadForbidden.
				if (info.AppLicenceData.IsSupportedDocumentType(documentTypeName, envId, forUpload: true))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Searches the platform license folder and the app's license folder for Terminal licenses.
		/// When the connector reports an external system with a Type, old-style licenses are always
		/// kept, and new-style ones are kept only if they list a system supported for it. If none
		/// remain, LicensingException is thrown.
		/// </summary>
		protected List<LicensingInfo> CheckLicense(string deviceId, string documentTypeName, string envId)
		{
			List<LicensingInfo> infos = LicenseManager.CheckLicense(new string[] { FolderInfo.GetPlatformLicenseDir(), currentApp.Folders.LicenseFolder }, deviceId, currentApp, documentTypeName, envId, LicenseManager.DeviceType.Terminal, true);

			if (connector != null && connector.ConnectedExtSystem != null && !String.IsNullOrEmpty(connector.ConnectedExtSystem.Type))
			{
				var newInfos = new List<LicensingInfo>();
				foreach (LicensingInfo info in infos)
				{
					if (info.OldStyle)
					{
						newInfos.Add(info);
					}
					else
					{
						if (info.AppLicenceData == null || info.AppLicenceData.ExternalSystems == null || info.AppLicenceData.ExternalSystems.Count == 0)
							continue;
						List<LicenseExternalSystem> extSystems = info.AppLicenceData.GetSupportedExtSystems(connector.ConnectedExtSystem);
						if (extSystems.Count > 0)
							newInfos.Add(info);
					}
				}
				if (newInfos.Count == 0)
					throw new LicensingException(string.Format(MultiLang.TR.Translate("AZ6uJQ-251","No support for using the external system '{0}', version {1}, or platform '{2}'was found in the license files for device."), connector.ConnectedExtSystem.Name, connector.ConnectedExtSystem.Version, connector.ConnectedExtSystem.Platform));
				infos = newInfos;
			}
			return infos;
		}

		/// <summary>
		/// An empty deviceId skips the check completely. Without a current Environment the check
		/// runs with an empty envId. On failure, items are removed from the end until three remain,
		/// so ten declared items become three, and LicenseStatus is set to 1.
		/// </summary>
		protected void BeforeUploadDocument(string deviceId, Document document)
		{
			//ограничиваем выгрузку первыми тремя строками с "DEMO" в бумаге или с меткой лицензии
			if (String.IsNullOrEmpty(deviceId))
				return;

			Environment env = Environment.Current;
			string envId = "";
			if (env == null)
				Log.Write(MultiLang.TR.Translate("AZ6uIg-250","When uploading documents to the terminal or folder, the configuration for checking the license could not be loaded."));
			else
				envId = env.Id;

			if (!SafeCheckLicenseForUpload(deviceId, document.DocumentTypeName, envId))
			{
				Log.Write(String.Format(MultiLang.TR.Translate("AZ6uHw-249","No license was found for the '{0}' document type that allows uploading such documents. Only three rows are unloaded!"), document.DocumentTypeName));

				while (document.DeclaredItems.Count > 3)
					document.DeclaredItems.RemoveAt(document.DeclaredItems.Count - 1);

				document.LicenseStatus = 1;
			}
		}

		/// <summary>
		/// Documents already license-checked on the device are skipped. The deviceId argument wins
		/// over the document's own DeviceId. An empty id on a document with items is logged and
		/// falls through to cutting. Cutting happens only for documents that carry their own
		/// DeviceId, so one without it is never cut even when the license check fails.
		/// </summary>
		protected void AfterLoadDocuments(DocumentCollection documents, string deviceId)
		{
			Environment env = Environment.Current;
			string envId = "";
			if (env == null)
				Log.Write(MultiLang.TR.Translate("AZ6uHQ-248","When loading documents from the terminal or from a folder, the configuration for license verification could not be loaded."));
			else
				envId = env.Id;

			foreach (Document doc in documents)
			{
				if (LicenseManager.IsLicenseCheckedOnDevice(doc))
					continue;

				string docId = String.IsNullOrEmpty(deviceId) ? doc.DeviceId : deviceId;
				if (doc.CurrentItems.Count > 0 && String.IsNullOrEmpty(docId))
					Log.Write(String.Format(String.Format(MultiLang.TR.Translate("AmxqVQ-460","In the {0}, {1} document, the terminal ID is empty."), doc.Id, doc.Name)));
				else if (SafeCheckLicense(docId, doc.DocumentTypeName, envId))
					continue;

				if (!String.IsNullOrEmpty(doc.DeviceId))
				{
					//при серверной загрузке - удаляем демо строки.
					//при этом физинвентаризации должны перейти в Paused
					LicenseManager.ProcessCutDocIfDemoLicense(doc, true);
				}
			}
		}
		#endregion

		/// <summary>
		/// Backup is disabled only when the cached BackupEnabled setting exists and converts to
		/// false; a missing setting counts as enabled. Without an app, the platform backup path is
		/// used. Any exception is logged and swallowed, so a failed backup never reaches the
		/// caller.
		/// </summary>
		protected void BackupDocument(Document document, string backupType)
		{
			try
			{
				string dir = String.Empty;
				if (currentApp != null)
				{
					dir = currentApp.Folders.BackupPath;
					object value = currentApp.CacheSettings.GetValue("BackupEnabled");
					if (value != null && !Convertion.ToBoolean(value))
						return;
				}
				else
					dir = FolderInfo.GetPlatformBackupPath();

				DateTime now = DateTime.Now;
				string content = ExchangeOps.SaveObjectToString(document, serializer);
				string fname = document.GetBackupDocumentFileName(backupType);
				ExchangeOps.SaveXmlContent(Path.Combine(dir, fname), content);
			}
			catch (Exception ex)
			{
				Log.Write("Backup doc", ex);
			}
		}

		/// <summary>
		/// Entries sharing a DeviceId are merged into the first one, with later fields overwriting
		/// earlier ones. A null result from LicenseManager returns null.
		/// </summary>
		public DeviceInfoCollection GetDevices()
		{
			DeviceInfoCollection finalInfos = new DeviceInfoCollection();
			DeviceInfoCollection licensedInfos = null;
			licensedInfos = LicenseManager.GetAllLicensingInfo(new string[] { FolderInfo.GetPlatformLicenseDir(), currentApp.Folders.LicenseFolder }, currentApp.AppName, currentApp);

			if (licensedInfos == null)
				return null;

			foreach (DeviceInfo licensedInfo in licensedInfos)
			{
				DeviceInfo finalInfo = finalInfos.FindByDeviceId(licensedInfo.DeviceId);
				if (finalInfo == null)
				{
					finalInfos.Add(licensedInfo);
					finalInfo = licensedInfo;
				}
				else
				{
					foreach (FieldValue fv in licensedInfo.Fields)
						finalInfo.SetField(fv.FieldName, fv.Value);
				}

				// A null status counts as "", which marks the device licensed. With duplicates,
				// the last entry's status decides, so "ok" followed by "err…" leaves licensed and
				// autoExchange false.
				string val = licensedInfo.GetField("status") == null ? "" : licensedInfo.GetField("status") as string;
				if (!val.StartsWith("err")) //license is ok
				{
					finalInfo.Fields["licensed"] = true;
				}
				else
				{
					finalInfo.Fields["licensed"] = false;
					finalInfo.Fields["autoExchange"] = false;
				}
			}

			return finalInfos;
		}
	}
}
