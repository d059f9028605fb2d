/*
 * Holds a snapshot of the warehouse configuration: name and comment, owner and version header,
 * component versions, users and groups, warehouses, document types, extra tables, the product
 * schema and several interface and login flags. FromEnvironment fills a new instance by reading
 * each value from Environment.Instance and writing it straight into the backing field or
 * auto-property, so no setter logic or change hook runs during the copy. Collections start as
 * empty instances from field initializers and are replaced by whatever Environment.Instance
 * returns.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Alnotor.Common.API;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    public class EnvironmentObject
    {
        public EnvironmentObject()
        {
        }

        #region Properties
        /// <summary>
        /// Список пользователей системы
        /// </summary>
        UserCollection users = new UserCollection();
        DateTime lastUpdate;
        public DateTime LastUpdate { get { return lastUpdate; } set { lastUpdate = value; } }
        long version;
        public long Version { get { return version; } set { version = value; } }
        string ownerUserName;
        public string OwnerUserName { get { return ownerUserName; } set { ownerUserName = value; } }
        string ownerUserMachineName;
        public string OwnerUserMachineName { get { return ownerUserMachineName; } set { ownerUserMachineName = value; } }
        /// <summary>
        /// Версия сервера
        /// </summary>
        public Version ServerVersion { get; set; }
        /// <summary>
        /// Версия дизайнера
        /// </summary>
        public Version DesignerVersion { get; set; }
        /// <summary>
        /// Версия клиента
        /// </summary>
        public Version ClientVersion { get; set; }
        /// <summary>
        /// Getter only. Outside FromEnvironment, which assigns the field directly, callers can
        /// change the list's contents but cannot replace the list.
        /// </summary>
        public UserCollection Users { get { return users; } }
        /// <summary>
        /// Default name used until FromEnvironment or the setter replaces it. A null stored here is
        /// never returned, because the getter turns it into an empty string.
        /// </summary>
        string name = "Конфигурация";

        /// <summary>
        /// Наименование конфигурации
        /// </summary>
        public string Name
        {
            // Null is reported as an empty string, so Name never returns null, even after
            // FromEnvironment copies a null name.
            get { if (name != null) return name; return ""; }
            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }

		/// <summary>
		/// Комментарий конфигурации
		/// </summary>
        [LocalizedName("Comment", "ru-RU")]
        [LocalizedName("Comment")]
        [Summary("Комментарий конфигурации.")]
		public string Comment
		{
	        get { if (comment != null) return comment; return ""; }
	        set
			{
				// OnCommentChanged runs only on a real change. The getter maps null to an empty
				// string, but this test compares the stored field, so setting an empty string over
				// a null field counts as a change and raises the hook.
				if (comment != value)
				{
					comment = value;
					OnCommentChanged();
				}
			}
		}
		string comment;

		/// <summary>
		/// Hook for derived classes, called after the comment field has been updated.
		/// FromEnvironment writes the field directly and does not call it.
		/// </summary>
		protected virtual void OnCommentChanged()
		{

		}


	    /// <summary>
	    /// Starts true, matching the DefaultValue(true) attribute on BarcodeLogin.
	    /// </summary>
	    bool barcodeLogin = true;
		/// <summary>
		/// Убрать в кнпоку авторизации по дате сканирования штрихкода
		/// </summary>
		[DefaultValue(true)]
	    public bool BarcodeLogin
	    {
		    get { return barcodeLogin; }
		    set
		    {
			    if (barcodeLogin != value)
			    {
				    barcodeLogin = value;
			    }
		    }
	    }

		bool showDetailedMessages;
        /// <summary>
        /// Выводить ли подробные сообщения для пользователя
        /// </summary>
        public bool ShowDetailedMessages
        {
            get { return showDetailedMessages; }
            set { showDetailedMessages = value; }
        }

        UserGroupCollection groups = new UserGroupCollection();

        /// <summary>
        /// Группы пользователей в системе
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.UserGroupCollection()")]
        public UserGroupCollection Groups
        {
            get { return groups; }
        }

        /// <summary>
        /// Starts as an empty string rather than null. The setter stores any value as given,
        /// including null.
        /// </summary>
        string warehouseSelectionText = "";

        public string WarehouseSelectionText
        {
            get { return warehouseSelectionText; }
            set
            {
                warehouseSelectionText = value;
            }
        }

        string exitPassword;

        /// <summary>
        /// Пароль для выхода из режима администрирования
        /// </summary>
        public string ExitPassword
        {
            get { return exitPassword; }
            set
            {
                if (exitPassword != value)
                {
                    exitPassword = value;
                }
            }
        }

        /// <summary>
        /// Настройки поиска и штрихкодирования товаров
        /// </summary>
        private ProductSchema productSchema = new ProductSchema();

        /// <summary>
        /// Getter only: outside FromEnvironment the schema object stays the same for the instance's
        /// lifetime and is changed through its own members.
        /// </summary>
        [LocalizedName("ProductSchema")]
        [Summary("Схема данных номенклатуры.")]
        [DefaultValue("code: new Alnotor.Warehouse.ProductSchema()")]
        [Browsable(false)]
        [XmlSerializable(XmlSerializationType.Complex)]
        public ProductSchema ProductSchema
        {
            get { return productSchema; }
        }



        WarehouseCollection warehouses = new WarehouseCollection();

        /// <summary>
        /// Список складов
        /// </summary>
        [LocalizedName("Warehouses")]
        [Summary("Общие склады в системе.")]
        [DefaultValue("code: new Alnotor.Warehouse.WarehouseCollection()")]
        public WarehouseCollection Warehouses
        {
            get { return warehouses; }
        }

        DocumentTypeCollection documentTypes = new DocumentTypeCollection();

        /// <summary>
        /// Список типов документов
        /// </summary>
        [LocalizedName("DocumentTypes")]
        [Summary("Общие типы документов в системе.")]
        [DefaultValue("code: new Alnotor.Warehouse.DocumentTypeCollection()")]
        public DocumentTypeCollection DocumentTypes
        {
            get { return documentTypes; }
        }

        /// <summary>
        /// Список дополнительных таблиц
        /// </summary>
        private DocumentTableInfoCollection tables = new DocumentTableInfoCollection();

        [LocalizedName("Tables")]
        [Summary("Дополнительные таблицы.")]
        [DefaultValue("code: new Alnotor.Warehouse.DocumentTableInfoCollection()")]
        public DocumentTableInfoCollection Tables
        {
            get { return tables; }
        }

        private bool useBaloons = true;
        /// <summary>
        /// Показывать всплывающие подсказки
        /// </summary>
        public bool UseBaloons
        {
            get { return useBaloons; }
            set { useBaloons = value; }
        }

        /// <summary>
        /// Defaults: asking on logoff is on and automatic release is off. FromEnvironment
        /// overwrites both.
        /// </summary>
        private bool askReleaseDocumentsOnLogoff = true;
        /// <summary>
        /// Флаг вывода диалога при дубликате параметров
        /// </summary>
        public bool AskReleaseDocumentsOnLogoff
        {
            get { return askReleaseDocumentsOnLogoff; }
            set { askReleaseDocumentsOnLogoff = value; }
        }

        private bool autoReleaseDocuments = false;
        /// <summary>
        /// Автоматическое снятие блокировки с документов при входе в конфигурацию
        /// </summary>
        public bool AutoReleaseDocuments
        {
            get { return autoReleaseDocuments; }
            set { autoReleaseDocuments = value; }
        }
        #endregion

	    /// <summary>
	    /// Reads each property of Environment.Instance once and stores it in the matching field or
	    /// auto-property. Where a setter has logic, the field is written instead of the setter, so
	    /// the Comment change hook is not raised. Null Name or Comment values are kept as null, and
	    /// the getters later show them as empty strings.
	    /// </summary>
	    public static EnvironmentObject FromEnvironment()
	    {
		    EnvironmentObject result = new EnvironmentObject();
			result.askReleaseDocumentsOnLogoff = Environment.Instance.AskReleaseDocumentsOnLogoff;
			result.autoReleaseDocuments = Environment.Instance.AutoReleaseDocuments;
			result.barcodeLogin = Environment.Instance.BarcodeLogin;
			result.ClientVersion = Environment.Instance.ClientVersion;
			result.comment = Environment.Instance.Comment;
			result.DesignerVersion = Environment.Instance.DesignerVersion;
			// Collections and the product schema are stored as returned by Environment.Instance
			// rather than rebuilt, so the empty instances created by the field initializers are
			// dropped.
			result.documentTypes = Environment.Instance.DocumentTypes;
			result.exitPassword = Environment.Instance.ExitPassword;
			result.groups = Environment.Instance.Groups;
			result.LastUpdate = Environment.Instance.LastUpdate;
			result.name = Environment.Instance.Name;
			result.OwnerUserMachineName = Environment.Instance.OwnerUserMachineName;
			result.OwnerUserName = Environment.Instance.OwnerUserName;
			result.productSchema = Environment.Instance.ProductSchema;
			result.ServerVersion = Environment.Instance.ServerVersion;
			result.showDetailedMessages = Environment.Instance.ShowDetailedMessages;
			result.tables = Environment.Instance.Tables;
			result.useBaloons = Environment.Instance.UseBaloons;
			result.users = Environment.Instance.Users;
			result.Version = Environment.Instance.Version;
			result.warehouses = Environment.Instance.Warehouses;
		    return result;
	    }
    }

    /// <summary>
    /// Carries only the header values shared with EnvironmentObject: last update time, version
    /// number, and the owner's user and machine names. It has no settings or collections.
    /// </summary>
    public class EnvironmentUpdateInfo
    {
        DateTime lastUpdate;
        public DateTime LastUpdate { get { return lastUpdate; } set { lastUpdate = value; } }
        long version;
        public long Version { get { return version; } set { version = value; } }
        string ownerUserName;
        public string OwnerUserName { get { return ownerUserName; } set { ownerUserName = value; } }
        string ownerUserMachineName;
        public string OwnerUserMachineName { get { return ownerUserMachineName; } set { ownerUserMachineName = value; } }
    }
}
