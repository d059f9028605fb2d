using System;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Configuration of working directory paths and files.
	/// </summary>
	public sealed class PathConfiguration
	{
		#region Private constructor
		// Configuration of working directory paths and files.
		private PathConfiguration()
		{ }
		#endregion

		#region Configured paths

		/// <summary>
		/// Directory in which are placed the general settings of the entire type program.
		/// </summary>
		private static string configurationPath = "";

		/// <summary>
		/// The path for the configuration filed.
		/// </summary>
		static string possibleConfigurationPath;

		/// <summary>
		/// The path to configuration catalog.
		/// </summary>
		public static string ConfigurationPath
		{
			get { return configurationPath; }
			set { configurationPath = value; }
		}

		/// <summary>
		/// The path for configuration taking in account and last saved.
		/// </summary>
		public static string MainConfigurationPath
		{
			get
			{
				// Falls back to MainDocumentsPath when MainPath was never set or was set to null,
				// or when its Configuration folder does not exist. Directory.Exists runs on every
				// read, so the result changes as soon as the folder is created.
				if(possibleConfigurationPath != null)
				{
					if(System.IO.Directory.Exists(possibleConfigurationPath))
						return possibleConfigurationPath;
					else
						return MainDocumentsPath;
				}
				else
				{
					return MainDocumentsPath;
				}
			}
		}

		/// <summary>
		/// The main folder for the database.
		/// </summary>
		private static string mainPath = string.Empty;

		/// <summary>
		/// The main path for the database.
		/// </summary>
		public static string MainPath
		{
			get
			{
				return mainPath;
			}
			set
			{
				if(value == null)
				{
					mainPath = string.Empty;
					possibleConfigurationPath = null;
				}
				else
				{
					mainPath = value;
					// For example, MainPath "\Program Files\Wh" gives the candidate "\Program
					// Files\Wh\Configuration". It is used only if that directory exists.
					possibleConfigurationPath = System.IO.Path.Combine(mainPath, "Configuration");
				}
				// Documents is derived from the main path only while MainDocumentsPath is still
				// empty, so a value set earlier survives. After a null MainPath this gives the
				// relative "Documents".
				if(mainDocumentsPath == null || mainDocumentsPath.Length == 0)
					mainDocumentsPath = System.IO.Path.Combine(mainPath, "Documents");
			}
		}

		/// <summary>Folder for documents.</summary>
		private static string documentsPath = string.Empty;

		/// <summary>
		/// The path with documents.
		/// </summary>
		public static string DocumentsPath
		{
			get { return documentsPath; }
			set { documentsPath = value; }
		}

		/// <summary>Folder documents, taking in account.</summary>
		private static string mainDocumentsPath = string.Empty;

		/// <summary>
		/// The path with documents, taking in account.
		/// </summary>
		public static string MainDocumentsPath
		{
			get { return mainDocumentsPath; }
			set
			{
				mainDocumentsPath = value;
				// Whichever of MainPath and MainDocumentsPath is set first also seeds the other.
				// This setter never touches the Configuration candidate, so MainConfigurationPath
				// still falls back here.
				if (mainPath == null || mainPath.Length == 0)
					mainPath = value;
			}
		}

		/// <summary>
		/// Directory of other books.
		/// </summary>
		private static string booksPath = string.Empty;

		/// <summary>
		/// The path with photos, books.
		/// </summary>
		public static string BooksPath
		{
			// The fallback is DocumentsPath, not MainDocumentsPath. Every path built on BooksPath
			// moves with documents until books are set explicitly.
			get { return string.IsNullOrEmpty(booksPath) ? DocumentsPath : booksPath; }
			set { booksPath = value; }
		}

		/// <summary>
		/// The path with the tables of the server.
		/// </summary>
		public static string TablesPath
		{
			get { return System.IO.Path.Combine(BooksPath, "Tables"); }
		}

		/// <summary>
		/// Returns <c>true</c> if the documents are on a removable storage device.
		/// </summary>
		public static bool DocumentsAreOnSDCard()
		{
			// Checks the documentsPath field, not MainDocumentsPath. The prefixes are
			// case-sensitive. "\SD\" needs the trailing separator, so "\SDX" does not match.
			if(documentsPath == null) return false;
			if(documentsPath.StartsWith("\\Storage Card")) return true;
			if(documentsPath.StartsWith("\\Flash File Store")) return true;
			if(documentsPath.StartsWith("\\SD Card")) return true;
			if(documentsPath.StartsWith("\\MM Card")) return true;
			if(documentsPath.StartsWith("\\SD\\")) return true;
			return false;
		}
		/// <summary>
		/// Описания документов
		/// </summary>
		public static string DocumentDescriptionPath
		{ get { return System.IO.Path.Combine(DocumentsPath, "Alnotor.Warehouse.DocumentDescriptions.xml"); } }

		/// <summary>
		/// Окружение пользователя
		/// </summary>
		public static string EnvironmentPath
		{ get { return System.IO.Path.Combine(ConfigurationPath, "Alnotor.Warehouse.Environment.xml"); } }

		/// <summary>
		/// Пример авторизации
		/// </summary>
		public static string AuthorizationPath
		{ get { return System.IO.Path.Combine(ConfigurationPath, "Alnotor.Warehouse.Authorization.xml"); } }

		/// <summary>
		/// Склады
		/// </summary>
		public static string WarehousesPath
		{ get { return System.IO.Path.Combine(ConfigurationPath, "Alnotor.Warehouse.Warehouses.xml"); } }

		/// <summary>
		/// Общие поля, используемые в процессе. 
		/// </summary>
		public static string CommonFieldsFilePath
		{ get { return System.IO.Path.Combine(ConfigurationPath, "CommonFields.xml"); } }

		/// <summary>
		/// Совместно с каталогом "DocumentDescriptions" задает текущее описание процесса работающей программы.
		/// </summary>
		public static string ProductSchemaFilePath
		{
			// Like the other ConfigurationPath files, this is a bare relative name while
			// ConfigurationPath is still empty.
			get { return System.IO.Path.Combine(ConfigurationPath, "ProductSchema.xml"); }
		}
		/// <summary>
		///  Справочник товаров.
		/// </summary>
		public static string ProductsBookPath
		{
			get { return System.IO.Path.Combine(BooksPath, "Alnotor.Warehouse.ProductsBook.xml"); }
		}

		/// <summary>
		///  Lookup тоже самое что "Справочник товаров", только несериализованный и другой формат.
		/// </summary>
		public static string ProductsLookupPath
		{
			get { return System.IO.Path.Combine(BooksPath, "products.trie.1"); }
		}

		/// <summary>
		///  Сертификаты для https
		/// </summary>
		public static string HttpsCertificates
		{
			get { return System.IO.Path.Combine(ConfigurationPath, "Certificates"); }
		}

		/// <summary>
		/// Справочник индексов для товаров.
		/// </summary>
		public static string ProductsIndexPath
		{
			get { return System.IO.Path.Combine(BooksPath, "productsIndex.txt"); }
		}

		/// <summary>
		/// Справочник единиц (номенклатурный).
		/// </summary>
		public static string UnitsBookPath
		{
			get { return System.IO.Path.Combine(BooksPath, "Alnotor.Warehouse.UnitsBook.xml"); }
		}

		/// <summary>
		/// Справочник единиц (классификатор).
		/// </summary>
		public static string ClassificatorsBookPath
		{
			get { return System.IO.Path.Combine(ConfigurationPath, "Alnotor.Warehouse.ClassificatorsBook.xml"); }
		}

		/// <summary>
		/// Справочник контрольно-кассовых машин.
		/// </summary>
		public static string CashRegistersBookPath
		{
			get { return System.IO.Path.Combine(ConfigurationPath, "Alnotor.Warehouse.CashRegistersBook.xml"); }
		}

		/// <summary>
		/// Справочник паллет.
		/// </summary>
		public static string PalletsBookPath
		{
			get { return System.IO.Path.Combine(ConfigurationPath, "Alnotor.Warehouse.PalletsBook.xml"); }
		}


		/// <summary>
		/// Справочник ячеек.
		/// </summary>
		public static string CellsBookPath
		{
			get { return System.IO.Path.Combine(ConfigurationPath, "Alnotor.Warehouse.CellsBook.xml"); }
		}

		/// <summary>
		/// Каталог a log-scribing.
		/// </summary>
		public static string LogPath
		{
			// Resolved again on every access; the value is not stored here.
			get { return FolderInfo.GetLogFilePath(FolderInfo.LevelType.Server, FolderInfo.LogFunction.WarehouseMobileLog, "", null); }
		}
		/// <summary>
		/// Каталог с шаблонами печати ценников.
		/// </summary>
		public static string LabelTemplatesPath
		{ get { return System.IO.Path.Combine(ConfigurationPath, "LabelTemplates"); } }

		/// <summary>
		/// Каталог с шаблонами печати форм.
		/// </summary>
		public static string FormTemplatesPath
		{ get { return System.IO.Path.Combine(ConfigurationPath, "FormTemplates"); } }

		/// <summary>
		/// Папка сообщений.
		/// </summary>
		public static string MessagesFolder
		{
			get { return "Messages"; }
		}

		/// <summary>
		/// Путь к сообщениям.
		/// </summary>
		public static string MessagesPath
		{
			get { return System.IO.Path.Combine(ConfigurationPath, MessagesFolder); }
		}

		/// <summary>
		/// Папка входящих сообщений.
		/// </summary>
		public static string InboxFolder
		{
			get { return "Inbox"; }
		}

		/// <summary>
		/// Путь к входящим сообщениям.
		/// </summary>
		public static string InboxPath
		{
			get { return System.IO.Path.Combine(MessagesPath, InboxFolder); }
		}

		/// <summary>
		/// Папка исходящих сообщений.
		/// </summary>
		public static string OutboxFolder
		{
			get { return "Outbox"; }
		}

		/// <summary>
		/// Путь к исходящим сообщениям.
		/// </summary>
		public static string OutboxPath
		{
			get { return System.IO.Path.Combine(MessagesPath, OutboxFolder); }
		}

		/// <summary>
		/// Путь к звукам.
		/// </summary>
		public static string SoundsPath
		{
			// Sounds live directly in the configuration root, with no subfolder.
			get { return ConfigurationPath; }
		}

		/// <summary>
		/// Путь к логотипу
		/// </summary>
		public static string LogoPath
		{
			// До первого обращения к папке Configuration каталог может не существовать - в этом случае лого храним в общей папке
			get { return System.IO.Path.Combine(MainPath, "logo.png"); }
		}

		#endregion

		/// <summary>
		/// The Configuration folder of the selected database (its AppInfo's), where the test macros, EDO and MDLP
		/// files are kept.
		/// </summary>
		public static string DatabaseConfigurationPath { get; set; }

		/// <summary>
		/// The data folder of the selected database, where the MDLP documents are written (MDLPConvert).
		/// </summary>
		public static string DatabaseDataPath { get; set; }
	}

}
