/*
 * Describes one additional field: its name, alias, type name, value template, EAN.128 application
 * identifier, SQL index flags and folder. A FieldInfo is built in code from a name and TypeCode,
 * read from XML one attribute at a time through ReadValue, or restored by binary deserialization,
 * which brings back only the name. WriteObjectData writes the same attribute names that ReadValue
 * accepts, so a field survives an XML round trip. The owning FieldInfoCollection, recorded through
 * SetParentCollection, lets DisplayName build its translation key. The transliterated Uni name is
 * cached until FieldName or Alias changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.Barcoding;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Translit = System.Translit;

namespace Alnotor.Warehouse
{
	[Guid("88d89afd-8a91-46ce-80de-bb5f45135e88"), EntityType(EntityTypeCode.Object)]
	[EntityBind("Alnotor.Warehouse.FieldInfo")]
	[Summary("Описание дополнительного поля")]
	[LocalizedName("FieldInfo")]
	[ProgId("Alnotor.Warehouse.FieldInfo")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class FieldInfo : IXmlSelfSerializable
	{
		public FieldInfo()
		{

		}

		string @alias = "";

		string fieldName;
		FieldInfoCollection _parentCollection;
		string fieldType = "String";
		bool _embeddedField;
		string valueTemplate = "";
		/// <summary>
		/// Cache for Uni. Null means it must be recomputed from FieldName.
		/// </summary>
		string _uni;
		string comment;
		/// <summary>
		/// -1 means no EAN.128 application identifier. For negative values WriteObjectData omits
		/// the attribute unless eanAICompat holds text.
		/// </summary>
		int eanAI = -1;
		/// <summary>
		/// Original eanAI attribute text when it was read as None or as an Ean128AI member name. It
		/// is kept so WriteObjectData writes back the same text, and cleared when a number is read
		/// or EanAI changes.
		/// </summary>
		string eanAICompat;
		bool _isSQLKeyIndex;
		bool _isSQLIndex;
		bool _isSQLSubstringIndex;
		/// <summary>
		/// Applies one XML attribute by name and ignores unknown names. bool.Parse throws
		/// FormatException for anything other than true or false; the XML constructor swallows that
		/// per attribute, leaving the value at its default.
		/// </summary>
		protected virtual void ReadValue(string name, string value)
		{
			switch (name)
			{
				case "fieldName":
					fieldName = value;
					break;
				case "alias":
					this.@alias = value;
					break;
				case "comment":
					this.comment = value;
					break;
				case "fieldType":
					fieldType = value;
					break;
				case "valueTemplate":
					valueTemplate = value;
					break;
				case "oneTimeTemplateExecution":
					OneTimeTemplateExecution = bool.Parse(value);
					break;
				case "eanAI":
					// eanAI accepts three forms. A number is stored as is, with anything below -1
					// raised to -1: "-5" becomes -1 and "10" stays 10. The word None, in any case,
					// gives -1 but keeps the text. An Ean128AI member name is converted by
					// Ean128.ConvertFromEnum and also keeps the text. Any other text leaves both
					// fields unchanged.
					int i;
					if (int.TryParse(value, out i))
					{
						if (i < -1)
							i = -1;
						eanAI = i;
						eanAICompat = null;
					}
					else if (string.Equals(value, "None", StringComparison.OrdinalIgnoreCase))
					{
						eanAI = -1;
						eanAICompat = value;
					}
					else
					{
						Alnotor.Barcoding.Ean128AI eanAIValue;
						if (System.Enum.TryParse(value, out eanAIValue))
						{
							eanAI = Ean128.ConvertFromEnum(eanAIValue);
							eanAICompat = value;
						}
					}
					break;
				case "isSQLKeyIndex":
					_isSQLKeyIndex = bool.Parse(value);
					break;
				case "isSQLIndex":
					_isSQLIndex = bool.Parse(value);
					break;
				case "isSQLSubstringIndex":
					_isSQLSubstringIndex = bool.Parse(value);
					break;
				// Both spellings are accepted; WriteObjectData writes dirName.
				case "DirName":
				case "dirName":
					DirName = value;
					break;
			}
		}

		/// <summary>
		/// Reads every attribute the formatter offers, with one ReadValue call each. A failing
		/// attribute is dropped and reading continues with the next one, so a malformed value
		/// leaves that property at its initializer default.
		/// </summary>
		public FieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string name;
			string value;
			while (formater.ReadAttribute(out name, out value))
			{
				try
				{
					ReadValue(name, value);
				}
				catch (Exception)
				{
					//при сборке сериализатора нам эти исключения ни к чему
				}
			}
			var defaultValueName = "";
			// если есть узел defaultValue, то мы его не обрабатываем (видимо, обрабатывает его что-то еще).
			// а если мы его не пропустим, то все сломается
			if (formater.PeekNode(out defaultValueName) && string.Compare(defaultValueName, "DefaultValue", true) == 0)
			{
				formater.Skip(this, schema, defaultValueName);
			}
		}

		/// <summary>
		/// Stores the enum name, so TypeCode.Int32 becomes "Int32", which FieldTypeCode and
		/// FieldNativeType parse back.
		/// </summary>
		public FieldInfo(string name, TypeCode fieldType)
		{
			fieldName = name;
			this.fieldType = fieldType.ToString();
		}

		/// <summary>
		/// Same as above, plus the embedded flag. This constructor is the only place that sets it,
		/// and IsEmbedded reports it.
		/// </summary>
		public FieldInfo(string name, TypeCode fieldType, bool embedded)
			: this(name, fieldType)
		{
			_embeddedField = embedded;
		}

		[Browsable(false), ComVisible(false)]
		public string DirName { get; set; }

		/// <summary>
		/// Returns the bare FieldName when DirName is null or empty. Otherwise it joins the two
		/// with Path.Combine, so "Docs" and "Qty" give "Docs\Qty" on Windows.
		/// </summary>
		[ComVisible(false)]
		public string FullName()
		{
			if (string.IsNullOrEmpty(DirName))
				return this.FieldName;
			else
				return Path.Combine(DirName, this.FieldName);
		}

		internal void SetParentCollection(FieldInfoCollection parentCollection)
		{
			SetParentCollection(parentCollection, false);
		}

		/// <summary>
		/// Assigns the owner only when forced, when no owner is set yet, or when clearing it with
		/// null. Without force, a field that already has an owner keeps its first collection, so
		/// DisplayName still uses that one. FieldInfoCollection.SetParent passes force to claim all
		/// its fields.
		/// </summary>
		internal void SetParentCollection(FieldInfoCollection parentCollection, bool force)
		{
			if (force || (_parentCollection == null || parentCollection == null))
			{
				_parentCollection = parentCollection;
			}
		}
		/// <summary>
		/// Copies all serialized entries into a table and restores only fieldName, through
		/// Convertion.Convert. Every other member keeps its initializer, so fieldType stays
		/// "String" and eanAI stays -1.
		/// </summary>
		private FieldInfo(SerializationInfo info, StreamingContext context)
		{
			var dict = new Hashtable();

			var enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var element = enumerator.Current;
				dict.Add(element.Name, element.Value);
			}

			if (dict.Contains("fieldName"))
				fieldName = Convertion.Convert(dict["fieldName"], typeof(string)) as string;
		}

		/// <summary>
		/// Имя поля
		/// </summary>
		[LocalizedName("FieldName")]
		[Summary("Уникальное имя дополнительного поля.")]
		[Primary]
		public string FieldName
		{
			get { return fieldName; }
			set
			{
				// A changed name clears the cached Uni so it is recomputed from the new name, then
				// the hook for derived classes runs.
				if (fieldName != value)
				{
					fieldName = value;
					_uni = null;
					OnFieldNameChanged();
				}
			}
		}

		protected virtual void OnFieldNameChanged()
		{

		}

		/// <summary>
		/// Отображаемое имя для терминала
		/// </summary>
		[XmlSerializable(XmlSerializationType.Simple)]
		public string DisplayName
		{
			// Builds a translation key from the owner: "Document.{type}.{field}" for a document
			// type, "Table.{table}.{field}" for a table, "Product.{field}" for a product, and the
			// bare field name when there is no collection or owner. Field Qty in document type
			// Invoice gives "Document.Invoice.Qty". When LR.Get returns the key itself, the field
			// name is passed to Translit.ConvertToDisplayText instead.
			get
			{
				var trid = "";
				if (_parentCollection == null)
					trid = fieldName;
				else
				{
					var parentDocument = _parentCollection.ParentDocument;
					if (parentDocument != null)
						trid = string.Format("Document.{0}.{1}", parentDocument.Name, fieldName);
					else
					{
						var parentTable = _parentCollection.ParentTable;
						if (parentTable != null)
							trid = string.Format("Table.{0}.{1}", parentTable.Name, fieldName);
						else
						{
							var parentProduct = _parentCollection.ParentProduct;
							if (parentProduct != null)
								trid = string.Format("Product.{0}", fieldName);
							else
								trid = fieldName;
						}
					}
				}

				var displayText = LR.Get(trid, "DisplayNames");
				if (displayText == trid)
					return Translit.ConvertToDisplayText(fieldName);
				else
					return displayText;
			}
			// The setter discards its value; the text is always computed.
			set { ; }
		}

		[XmlSerializable(XmlSerializationType.Simple)]
		public bool IsEmbedded
		{
			get { return _embeddedField; }
			// The setter discards its value, so the flag can only come from the three-argument
			// constructor.
			set { ; }
		}

		/// <summary>
		/// Альяс для импорта
		/// </summary>
		public string Alias
		{
			get { return this.@alias; }
			set
			{
				// Also clears the cached Uni, as the FieldName setter does.
				this.@alias = value;
				this._uni = null;
			}
		}


		public string Uni
		{
			// Computed on first read by Translit.GetBestTranslit from FieldName and cached in
			// _uni. The setter discards its value.
			get { return _uni ?? (_uni = Translit.GetBestTranslit(FieldName)); }
			set { ; }
		}

		/// <summary>
		/// Комментарий
		/// </summary>
		[ComVisible(false)]
		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				// Empty strings are stored as null, so the getter never returns an empty string
				// and WriteObjectData receives null for an empty comment.
				if (string.IsNullOrEmpty(value))
				{
					comment = null;
				}
				else
					comment = value;
			}
		}

		/// <summary>
		/// Тип поля
		/// </summary>
		public string FieldType
		{
			get { return fieldType; }
			set { fieldType = value; }
		}

		/// <summary>
		/// Получить тип в виде <see cref="TypeCode"/>
		/// </summary>
		public TypeCode FieldTypeCode
		{
			get
			{
				// Otherwise the name is parsed ignoring case, so "int32" gives TypeCode.Int32. A
				// name that is not a TypeCode member makes Enum.Parse throw ArgumentException.
				if (string.IsNullOrEmpty(fieldType)) return TypeCode.String;
				if (string.Compare(fieldType, "Picture", true) == 0) return TypeCode.SByte; // Это просто так будет муссор в базу не класть.
				return (TypeCode)System.Enum.Parse(typeof(TypeCode), fieldType, true);
			}
		}

		/// <summary>
		/// Получить тип в виде системного типа
		/// </summary>
		public Type FieldNativeType
		{
			get { return GetTypeFromTypeCode(fieldType); }
		}

		/// <summary>
		/// Maps a TypeCode to its CLR type. SByte maps to Picture, which mirrors FieldTypeCode, and
		/// the codes not listed (Empty, UInt16, UInt32, UInt64) return null.
		/// </summary>
		public static Type GetTypeFromTypeCode(TypeCode tc)
		{
			switch (tc)
			{
				case TypeCode.Boolean:
					return typeof(bool);
				case TypeCode.Byte:
					return typeof(Byte);
				case TypeCode.Char:
					return typeof(Char);
				case TypeCode.DateTime:
					return typeof(DateTime);
				case TypeCode.DBNull:
					return typeof(DBNull);
				case TypeCode.Decimal:
					return typeof(Decimal);
				case TypeCode.Double:
					return typeof(double);
				case TypeCode.Int16:
					return typeof(Int16);
				case TypeCode.Int32:
					return typeof(Int32);
				case TypeCode.Int64:
					return typeof(Int64);
				case TypeCode.Object:
					return typeof(object);
				case TypeCode.SByte:
					return typeof(Picture);
				case TypeCode.Single:
					return typeof(float);
				case TypeCode.String:
					return typeof(string);
				default:
					return null;
			}
		}

		/// <summary>
		/// An empty name gives string, and "Picture" in any case gives Picture before any parsing.
		/// Other names go through Enum.Parse ignoring case, so "SByte" also yields Picture and an
		/// unknown name throws ArgumentException.
		/// </summary>
		public static Type GetTypeFromTypeCode(string tc)
		{
			if (string.IsNullOrEmpty(tc)) return typeof(string);
			if (string.Compare(tc, "Picture", true) == 0) return typeof(Picture);
			return GetTypeFromTypeCode((TypeCode)System.Enum.Parse(typeof(TypeCode), tc, true));
		}

		/// <summary>
		/// One TypeProvider shared by all calls to GetTypeFromTypeName.
		/// </summary>
		[NonSerialized]
		private static Alnotor.DataCollection.DataAccess.TypeProvider typeProvider = new Alnotor.DataCollection.DataAccess.TypeProvider();

		public static Type GetTypeFromTypeName(string typeName)
		{
			return typeProvider.GetType(typeName);
		}

		/// <summary>
		/// Флаг, определяющий, допустимо ли редактировать поле
		/// </summary>
		/// <remarks>
		/// Эквивалентен определению наличия заполненного <see cref="ValueTemplate"/> при отсутствии <see cref="OneTimeTemplateExecution"/>
		/// </remarks>
		public bool ReadOnly
		{
			get
			{
				// A non-empty template that is re-evaluated every time makes the field read-only
				// regardless of _readOnly. The internal setter only has an effect on fields
				// without such a template.
				if (!string.IsNullOrEmpty(ValueTemplate) && !OneTimeTemplateExecution) return true;
				return _readOnly;
			}
			// 115's copy of this class: a field may also be set read-only (StorageConnector does for properties without a setter)
			internal set
			{
				_readOnly = value;
			}
		}
		bool _readOnly = false;

		/// <summary>
		/// Шаблон значения
		/// </summary>
		/// <remarks>
		/// Допустимые обозначения на данный момент <see cref="TemplateArguments.CurrentDate"/>, <see cref="TemplateArguments.UserCaption"/>, 
		/// <see cref="TemplateArguments.UserFullName"/>, <see cref="TemplateArguments.UserName"/>, <see cref="TemplateArguments.Counter"/><br/>
		/// Плюс, если доступно, любые значения полей документа, заключенные в фигурные скобки.
		/// </remarks>
		public string ValueTemplate
		{
			get { return valueTemplate; }
			set
			{
				// Null is ignored, so this setter never stores null over the initial empty string.
				if (value == null) return;
				valueTemplate = value;
			}
		}

		/// <summary>
		/// Флаг использования шаблона добавочного поля только при добавлении строк (значение устанавливается при вставке строки и сбросе шаблона при оставлении таблицы).
		/// </summary>
		public bool OneTimeTemplateExecution { get; set; }

		/// <summary>
		/// Код EAN.128 AI
		/// </summary>
		public int EanAI
		{
			get { return eanAI; }
			set
			{
				// A real change drops eanAICompat, so the next write emits the number, or nothing
				// when the number is negative.
				if (eanAI != value)
				{
					eanAI = value;
					eanAICompat = null;
				}
			}
		}

		/// <summary>
		/// Флаг указывает, является ли поле частью ключа. для SQL
		/// </summary>
		public bool IsSQLKeyIndex
		{
			get { return _isSQLKeyIndex; }
			set { _isSQLKeyIndex = value; }
		}

		/// <summary>
		/// Флаг указывает, является ли поле индексируемым для SQL
		/// </summary>
		public bool IsSQLIndex
		{
			get { return _isSQLIndex; }
			set { _isSQLIndex = value; }
		}

		/// <summary>
		/// Флаг указывает, является ли поле индексируемым SQL используюшим LIKE %%
		/// </summary>
		public bool IsSQLSubstringIndex
		{
			get { return _isSQLSubstringIndex; }
			set { _isSQLSubstringIndex = value; }
		}


		/// <summary>
		/// DateTime and SByte (used for Picture) count as numbers here. Boolean, Char, String,
		/// Object and the unsigned 16 to 64 bit codes do not.
		/// </summary>
		public static bool IsTypeCodeNumber(TypeCode tc)
		{
			switch (tc)
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
				case TypeCode.DateTime:
					return true;
				default:
					return false;
			}

		}

		/// <summary>
		/// Writes attributes under the names ReadValue reads. eanAI is written as the kept text
		/// when eanAICompat is set, as the number when it is 0 or more, and omitted otherwise, so
		/// the default -1 produces no attribute. DisplayName, IsEmbedded and Uni are not written.
		/// </summary>
		public virtual void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "alias", this.Alias, false);
			formater.WriteAttribute(schema, "comment", this.Comment, false);
			if (!string.IsNullOrEmpty(eanAICompat))
				formater.WriteAttribute(schema, "eanAI", eanAICompat);
			else if (eanAI >= 0)
				formater.WriteAttribute(schema, "eanAI", eanAI);
			formater.WriteAttribute(schema, "fieldName", this.FieldName, false);
			formater.WriteAttribute(schema, "fieldType", this.FieldType, false);
			formater.WriteAttribute(schema, "isSQLIndex", this.IsSQLIndex, false);
			formater.WriteAttribute(schema, "isSQLKeyIndex", this.IsSQLKeyIndex, false);
			formater.WriteAttribute(schema, "isSQLSubstringIndex", this.IsSQLSubstringIndex, false);
			formater.WriteAttribute(schema, "oneTimeTemplateExecution", this.OneTimeTemplateExecution, false);
			formater.WriteAttribute(schema, "valueTemplate", this.ValueTemplate, false);
			formater.WriteAttribute(schema, "dirName", this.DirName, false);
		}
	}
}
