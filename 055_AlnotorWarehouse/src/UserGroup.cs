using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using Alnotor.Collections;
using Alnotor.Common.API;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Security;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Группа пользователей системы.
	/// </summary>
	[Guid("077dcf37-86ee-4635-bd46-77411b1ff372")]
	[ProgId("Alnotor.Warehouse.UserGroup")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityBind("Alnotor.Warehouse.UserGroup")]
	[EntityType(EntityTypeCode.Object)]
	[Summary("Группа пользователей. Содержит настройки возможностей пользователя в системе", "")]
	public class UserGroup : IXmlSelfSerializable
	{
		string id;
		string name;
		bool batchMode = false;
		bool serverSideInventory = false;
		StringCollection documentTypeNames = new StringCollection();

		private Dictionary<string, string> _dictDocumentTypeNames = new Dictionary<string, string>();

		private string autorunDocumentTypeName = "";

		private string onStartHandlerName = "";
		private string onFinishHandlerName = "";

		/// <summary>
		/// Создает экземпляр класса <see cref="Alnotor.Warehouse.UserGroup"/>.
		/// </summary>
		public UserGroup()
		{
		}

		/// <summary>
		/// Идентификатор группы пользователей, однозначно идентифицирующий экземпляр <see cref="Alnotor.Warehouse.UserGroup"/>.
		/// </summary>
		[LocalizedName("Id", "")]
		[LocalizedName("Id", "ru-RU")]
		[Summary("Имя пользователя.", "")]
		[Primary]
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				if (id != value)
				{
					id = value;
					OnIdChanged();
				}
			}
		}

		/// <summary>
		/// Вызывается при изменении значения свойства <see cref="Alnotor.Warehouse.UserGroup.Id"/>.
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}

		/// <summary>
		/// Уникальное наименование пользовательской группы.
		/// </summary>
		[LocalizedName("Name", "")]
		[LocalizedName("Name", "ru-RU")]
		[Summary("Уникальное наименование группы.", "")]
		[Primary]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (name != value)
				{
					name = value;
					// A group with no Id takes its Name as Id, so setting Name first on a new
					// group also gives it a key for FindById.
					if (id == null || id.Length == 0)
					{
						id = value;
					}
					OnNameChanged();
				}
			}
		}

		/// <summary>
		/// Вызывается при изменении значения свойства <see cref="Alnotor.Warehouse.UserGroup.Name"/>.
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}

		/// <summary>
		/// Resolves each stored name against the global document type list; names with no matching
		/// type are skipped, so the result can be shorter than DocumentTypeNames.
		/// </summary>
		public DocumentTypeCollection GetDocumentTypes()
		{
			var result = new DocumentTypeCollection();
			foreach (string docTypeName in documentTypeNames)
			{
				var docType = Environment.Instance.DocumentTypes.FindByName(docTypeName);
				if (docType == null) continue;
				result.Add(docType);
			}
			return result;
		}

		/// <summary>
		/// Возвращает коллекцию типов документов, к которым
		/// имеет доступ группа пользователей.
		/// </summary>
		public StringCollection DocumentTypeNames
		{
			get
			{
				return documentTypeNames;
			}
		}


		/// <summary>
		/// Looks up the current DocumentTypeNames, so names added after loading are seen here too.
		/// </summary>
		public bool ContainsDocumentTypeName(string strDocumentTypeName)
		{
			return documentTypeNames.Contains(strDocumentTypeName);
		}

		/// <summary>
		/// Возвращает или задает значение, определяющее режим обработки документов в пользовательской группе.
		/// При значении <b>true</b> - режим обработки документов - пакетный, иначе - интерактивный.
		/// </summary>
		[LocalizedName("BatchMode", "")]
		[LocalizedName("BatchMode", "ru-RU")]
		[Summary("Свойство, позволяющее задать тип обмена данными с сервером. Если true - обмен производится вручную, по запросу пользователем. Иначе, обмен будет производиться периодически, с интервалом, задланным в настройках клиентского приложения.", "")]
		public bool BatchMode
		{
			get
			{
				return batchMode;
			}
			set
			{
				if (batchMode != value)
				{
					batchMode = value;
					OnBatchModeChanged();
				}
			}
		}

		/// <summary>
		/// Позволяет задать права возможных операций, выполняемых при работе с документами, для группы пользователей.
		/// </summary>
		public RoleUserGroup Role { get; set; }

		/// <summary>
		/// Вызывается при изменении свойства <see cref="Alnotor.Warehouse.UserGroup.BatchMode"/>.
		/// </summary>
		protected virtual void OnBatchModeChanged()
		{
		}

		/// <summary>
		/// Возвращает или задает значение, определяющее режим обработки номенклатурного справочника в пользовательской группе.
		/// При значении <b>true</b> - номенклатурный справочник не будет передаваться на терминал- наличие постоянной связи с сервером для работы с справочником обязательно,иначе - справочник будет храниться на терминале и синхронизируется с сервером в процессе обмена.
		/// </summary>
		[LocalizedName("ServerSideInventory", "")]
		[LocalizedName("ServerSideInventory", "ru-RU")]
		[Summary("Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут искаться на сервере( необходимо наличие постоянной связи с сервером), иначе - справочник номенклатуры будет загружаться на терминал при операции обмена данными и использоваться локально.", "")]
		public bool ServerSideInventory
		{
			get
			{
				return serverSideInventory;
			}
			set
			{
				if (serverSideInventory != value)
				{
					serverSideInventory = value;
					OnServerSideInventoryChanged();
				}
			}
		}

		/// <summary>
		/// Вызывается при изменении свойства <see cref="Alnotor.Warehouse.UserGroup.ServerSideInventory"/>.
		/// </summary>
		protected virtual void OnServerSideInventoryChanged()
		{
		}

		/// <summary>
		/// Пользователи принадлежащие пользовательской группе.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Never)]
		[ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Xml)]
		public UserCollection Users
		{
			// Users are not stored on the group; they are looked up by Id on every read and
			// excluded from XML output.
			get { return Authorization.Users.FindByGroupId(Id); }
		}

		/// <summary>
		/// Имя типа документа, выполняемого по умолчанию при входе пользователя.
		/// </summary>
		public string AutorunDocumentTypeName
		{
			get
			{
				return autorunDocumentTypeName;
			}
			set
			{
				autorunDocumentTypeName = value;
			}
		}

		/// <summary>
		/// Название обработчика, вызываемого при входе пользователя.
		/// </summary>
		public string OnStartHandlerName
		{
			get
			{
				return onStartHandlerName;
			}
			set
			{
				onStartHandlerName = value;
			}
		}
		/// <summary>
		/// Название обработчика, вызываемого при выходе пользователя.
		/// </summary>
		public string OnFinishHandlerName
		{
			get
			{
				return onFinishHandlerName;
			}
			set
			{
				onFinishHandlerName = value;
			}
		}

		#region xml deserialization

		// загрузка из XML
		public UserGroup(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Registers the legacy DocumentTypes node so ReadNode below can still read files that
			// store whole document types instead of names.
			schema.AddEntry("DocumentTypes", typeof(DocumentTypeCollection));

			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
			{
				// Only attribute entries are read in this loop; the name list and legacy types are
				// read as nodes below.
				if (!entry.TreatAsAttribute) continue;

				string str = formater.ReadAttribute(schema, entry.XmlMemberName, false);
				// A missing attribute leaves the field at its initializer value instead of
				// overwriting it with null.
				if (str != null)
					entry.BasedOn.SetValue(this, Convertion.Convert(str, entry.MemberType), null);
			}

			documentTypeNames = formater.ReadNode(this, schema, "DocumentTypeNames", false) as StringCollection;
			if (documentTypeNames == null)  documentTypeNames = new StringCollection();
			// Duplicates are dropped while keeping first-seen order, e.g. ["A","B","A"] becomes
			// ["A","B"].
			if (documentTypeNames.Count > 1) documentTypeNames = new StringCollection(documentTypeNames.Distinct().ToArray());

			DocumentTypeCollection oldDocs = formater.ReadNode(this, schema, "DocumentTypes", false) as DocumentTypeCollection;
			if (oldDocs != null)
			{
				// Merges legacy document types by name, adding only names not already listed, so a
				// file with both forms still yields each name once.
				foreach (DocumentType dt in oldDocs)
				{
					if (!documentTypeNames.Contains(dt.Name))
						documentTypeNames.Add(dt.Name);
				}
			}

			// Built after the merge so ContainsDocumentTypeName covers names from both the new and
			// legacy nodes.
			foreach (string typeId in documentTypeNames)
				_dictDocumentTypeNames[typeId] = typeId;
		}

		// сохранение в XML
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Attributes are written before any nodes, matching the order the loading constructor
			// reads them.
			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
			{
				if (!entry.TreatAsAttribute) continue;

				formater.WriteAttribute(schema, entry.XmlMemberName, entry.BasedOn.GetValue(this, null), false);
			}

			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
			{
				if (entry.TreatAsAttribute) continue;

				if (entry.XmlMemberName == "DocumentTypes") continue;  // Не нужно сохранять старые типы документов, все они теперь записываются в DocumentTypeNames

				object value = entry.BasedOn.GetValue(this, null);
				// The type is written out only when the runtime type differs from the declared
				// member type, so a subclass can be restored on load.
				formater.WriteNode(schema, entry.XmlMemberName, value, ((value != null) && (value.GetType() != entry.MemberType)));
			}
		}

		#endregion
	}
}
