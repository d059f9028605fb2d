using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Alnotor.Barcoding;
using Alnotor.Common;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	#region FieldInfo

	/// <summary>
	/// Object type for FieldInfoCollections.
	/// Include names, alias, type of field and default value for user defined field.
	/// Please attant, when we modify FieldInfo we need modify Database structure.
	/// </summary>
	[EntityType(EntityTypeCode.FieldInfo)]
	[EntityBind("Alnotor.Warehouse.FieldInfo")]
	[LocalizedName("FieldInfo")]
	[Guid("88d89afd-8a91-46ce-80de-bb5f45135e88")]
	public class FieldInfo : IXmlSelfSerializable
	{
		string fieldName;
		string alias = "";
		string fieldType = "String";
		string valueTemplate = "";
		/// <summary>
		/// -1 means the value is not split into barcode components. ParseAIStringInt maps every
		/// invalid input to this value.
		/// </summary>
		int eanAI = -1; //по умолчанию не разбирается на компоненты

		/// <summary>
		/// The default is used when "fieldOwners" is missing or fails to parse.
		/// </summary>
		FieldOwner _fieldOwners = FieldOwner.Object; //по умолчанию поле используется только для строк

		/// <summary>
		/// Constructor.
		/// </summary>
		public FieldInfo()
		{
		}

		/// <summary>
		/// If we need override initialization logic - override this function in heir
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		protected virtual void ReadValue(string name, string value)
		{
			// Names are case-sensitive, except that both "DirName" and "dirName" are accepted.
			// Unknown names are ignored.
			switch (name)
			{
				case "fieldName":
					fieldName = value;
					break;
				case "alias":
					this.alias = value;
					break;
				case "fieldType":
					this.fieldType = value;
					break;
				case "valueTemplate":
					this.valueTemplate = value;
					break;
				case "oneTimeTemplateExecution":
					// A value that is not "true" or "false" throws here. The caller swallows the
					// error, so the field keeps its previous value.
					OneTimeTemplateExecution = bool.Parse(value);
					break;
				case "eanAI":
					eanAI = ParseAIStringInt(value);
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
				case "DirName":
				case "dirName":
					DirName = value;
					break;
				case "fieldOwners":
					try
					{
						// Parsing ignores case. A value that fails to parse leaves the default in
						// place.
						_fieldOwners = (FieldOwner)System.Enum.Parse(typeof(FieldOwner), value, true);
					}
					catch {}
					break;
			}
		}

		public FieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string name = string.Empty, value = string.Empty;

			// Reads every attribute. A failure on one attribute is ignored, so a single malformed
			// value does not stop the load.
			while (formater.ReadAttribute(out name, out value))
			{
				try
				{
					ReadValue(name, value);
				}
				catch (Exception) {}
			}

			//нужно считать и выбросить DefaultValue, так как 
			//и узнали тип, и больше он нам не нужен
			try
			{
				string nodeName = "";
				// A DefaultValue child node is skipped only when it is the next node. The name
				// check ignores case.
				if (formater.PeekNode(out nodeName) && string.Compare(nodeName, "DefaultValue", true) == 0)
				{
					formater.Skip(this, schema, nodeName);
				}
			}
			catch (Exception) {}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fieldName">Name of field.</param>
		/// <param name="fieldType">Type of field.</param>
		public FieldInfo(string fieldName, TypeCode fieldType)
		{
			this.fieldName = fieldName;
			this.fieldType = fieldType.ToString();
		}

		/// <summary>
		/// Разобрать строку с AI в число, для обработки в EANLib. Недопустимые значения трактуются как -1 - не разбирать
		/// </summary>
		/// <param name="aiStr"></param>
		/// <returns></returns>
		private int ParseAIStringInt(string aiStr)
		{
			if (string.IsNullOrEmpty(aiStr))
				return -1;
			// Numeric input is parsed directly. For example, "10" gives 10 and "-5" gives -1,
			// because anything below -1 is clamped to -1.
			if (char.IsDigit(aiStr[0]) || aiStr[0] == '-')
			{
				//может быть циферки, и тогда его нужно спарсить
				try
				{
					var result = int.Parse(aiStr);
					if (result < -1)
						result = -1;
					return result;
				}
				catch (Exception)
				{
					return -1;
				}
			}
			//у меня просили, чтобы None вообще не понимался, что таких строк нет в AI,
			//но если есть, то таки да, будем считать за явное указание на None, а не ошибку в вводе строки
			if (string.Equals(aiStr, "None", StringComparison.OrdinalIgnoreCase))
			{
				return -1;
			}
			//пробуем сконвертировать из названия AI в номер
			try
			{
				// Otherwise the string is read as an Ean128AI member name, ignoring case, and
				// converted to its AI code. An unknown name gives -1.
				var result = System.Enum.Parse(typeof(Ean128AI), aiStr, true);
				if (result != null) //парсим из имени перечисления в код Ean128AI
					return Ean128.ConvertFromEnum((Ean128AI)result);
			}
			catch (Exception) {}
			return -1;
		}

		/// <summary>
		/// Restores only fieldName. Every other setting keeps its field default.
		/// </summary>
		FieldInfo(SerializationInfo info, StreamingContext context)
		{
			// Set properties from deserialization input.
			Hashtable hash = new Hashtable();
			SerializationInfoEnumerator sie = info.GetEnumerator();
			while (sie.MoveNext())
			{
				SerializationEntry entry = sie.Current;
				hash.Add(entry.Name, entry.Value);
			}
			if (hash.Contains("fieldName"))
				this.fieldName = (Convertion.Convert(hash["fieldName"], typeof(string)) as string);
		}

		/// <summary>
		/// Name of field.
		/// </summary>
		[PrimaryAttribute]
		[LocalizedName("FieldName")]
		public string FieldName
		{
			get { return fieldName; }
			set
			{
				if (fieldName != value)
				{
					fieldName = value;
					// The cached Uni is cleared so it is recomputed from the new name.
					_uni = null;
					OnFieldNameChanged();
				}
			}
		}

		/// <summary>
		/// Alias of field.
		/// </summary>
		public string Alias
		{
			get { return this.alias; }
			set
			{
				this.alias = value;
				// Uni is computed from FieldName only, so this reset merely forces a recompute
				// that gives the same result.
				_uni = null;
			}
		}

		string _uni;
		/// <summary>
		/// Transliterated name of field.
		/// Used for faster search in collections.
		/// </summary>
		public string Uni
		{
			get
			{
				if (_uni == null)
				{
					_uni = Translit.GetBestTranslit(FieldName);
				}
				return _uni;
			}
		}

		/// <summary>
		/// If we change FieldName, we need re-create Database structure or do other action.
		/// We create virtual function for override behavior on diferrents wapper.
		/// </summary>
		protected virtual void OnFieldNameChanged()
		{
		}

		/// <summary>
		/// Type of field.
		/// </summary>
		public string FieldType
		{
			get { return this.fieldType; }
			set { this.fieldType = value; }
		}

		/// <summary>
		/// Type of field in native .NET.
		/// </summary>
		public Type FieldNativeType
		{
			get { return GetTypeFromTypeCode(this.fieldType); }
		}

		/// <summary>
		/// Type code of field.
		/// </summary>
		public TypeCode FieldTypeCode
		{
			get
			{
				// "Picture" maps to SByte, matching GetTypeFromTypeCode(TypeCode). Any other
				// unknown name makes Enum.Parse throw.
				if (string.IsNullOrEmpty(fieldType)) return TypeCode.String;
				if (string.Compare(fieldType, "Picture", true) == 0)
					return TypeCode.SByte;//Picture
				return (TypeCode)System.Enum.Parse(typeof(TypeCode), fieldType, true);
			}
		}

		/// <summary>
		/// When we create an object use template to calculate value field, we should
		/// disable user to change that value.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				// The field is read-only when a template exists that runs on every calculation. A
				// template that runs once leaves the field editable.
				if (!string.IsNullOrEmpty(this.ValueTemplate) //когда есть на значение шаблон и шаблон не одноразовый
				    && !this.OneTimeTemplateExecution)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Template to user value of field when user create object of DataCollection.
		/// </summary>
		public string ValueTemplate
		{
			get { return this.valueTemplate; }
			set
			{
				// Null is ignored, so ValueTemplate never becomes null through this setter.
				if (value == null) return;
				this.valueTemplate = value;
			}
		}

		/// <summary>
		/// To force that the template value is being calculated once (when a new object is created).
		/// Only for new tables for now
		/// </summary>
		public bool OneTimeTemplateExecution { get; set; }

		/// <summary>
		/// AI for barcode parsing
		/// </summary>
		public int EanAI
		{
			get { return eanAI; }
			set { eanAI = value; }
		}

		/// <summary>
		/// Index определяет, что поле является ключом записи в БД - поставить в БД пометку IsPrimaryKey = 1				
		/// Там для последующей сортировки массива, нужно будет сделать связки между полями и позциями в массиве - поэтому keyIndex
		/// </summary>
		private bool _isSQLKeyIndex;

		public bool IsSQLKeyIndex
		{
			get { return _isSQLKeyIndex; }
			set { _isSQLKeyIndex = value; }
		}

		/// <summary>
		/// IsSQLIndex определяет, нужен ли индекс на это поле
		/// </summary>
		private bool _isSQLIndex;

		public bool IsSQLIndex
		{
			get { return _isSQLIndex; }
			set { _isSQLIndex = value; }
		}

		/// <summary>
		/// Substring Optimized(инвертированного индекса) оптимизация выборки Like по подстроке в тексте 'TextField'
		/// </summary>
		private bool _isSQLSubstringIndex;

		public bool IsSQLSubstringIndex
		{
			get { return _isSQLSubstringIndex; }
			set { _isSQLSubstringIndex = value; }
		}

		/// <summary>
		/// Какое поле - свойство или строчное поле или общее... 
		/// </summary>
		public FieldOwner FieldOwners
		{
			get
			{
				return _fieldOwners;
			}
			set
			{
				_fieldOwners = value;
			}
		}

		/// <summary>
		/// Путь к таблице
		/// </summary>
		public string DirName { get; set; }

		/// <summary>
		/// Set the type of field, string value version - for ReadValue only!
		/// </summary>
		/// <param name="tc">Type of field.</param>
		/// <returns>Type of field.</returns>
		public static Type GetTypeFromTypeCode(string tc)
		{
			if (string.IsNullOrEmpty(tc)) return typeof(string);
			// "Picture" is checked before Enum.Parse, since it is not a TypeCode name.
			if (string.Compare(tc, "Picture", true) == 0)
				return typeof(Picture);
			return GetTypeFromTypeCode((TypeCode)System.Enum.Parse(typeof(TypeCode), tc, true));
		}

		/// <summary>
		/// Set the type of field.
		/// </summary>
		/// <param name="tc">Type of field.</param>
		/// <returns>Type of field.</returns>
		public static Type GetTypeFromTypeCode(TypeCode tc)
		{
			// SByte stands for Picture fields, so an actual sbyte field type cannot be expressed.
			if (tc == TypeCode.SByte) return typeof(Picture);
			return Convertion.ToType(tc);
		}

		public static bool IsTypeCodeNumber(TypeCode tc)
		{
			switch (tc)
			{
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
				// DateTime is counted as a number here.
				case TypeCode.DateTime:
					return true;
				default:
					return false;
			}
		}

		public virtual void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "alias", this.Alias, false);
			// eanAI is written only when it is 0 or greater. When it is absent on read, the
			// default of -1 applies.
			if (eanAI >= 0)
				formater.WriteAttribute(schema, "eanAI", eanAI);
			//порядок записи атрибутов важен так как иначе при чтении нарушается логика
			formater.WriteAttribute(schema, "fieldName", this.FieldName, false);
			formater.WriteAttribute(schema, "fieldType", this.FieldType, false);
			formater.WriteAttribute(schema, "isSQLIndex", this.IsSQLIndex, false);
			formater.WriteAttribute(schema, "isSQLKeyIndex", this.IsSQLKeyIndex, false);
			formater.WriteAttribute(schema, "isSQLSubstringIndex", this.IsSQLSubstringIndex, false);
			formater.WriteAttribute(schema, "oneTimeTemplateExecution", this.OneTimeTemplateExecution, false);
			formater.WriteAttribute(schema, "valueTemplate", this.ValueTemplate, false);
			formater.WriteAttribute(schema, "fieldOwners", this.FieldOwners, false);					
		}
	}

	#endregion
}
