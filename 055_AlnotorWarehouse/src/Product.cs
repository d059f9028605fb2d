/*
 * Represents one product with its identity, name, barcode, article code, packings, classificator
 * ids, custom field values and quantity policy, and calls a virtual hook after each property
 * change. It is saved and read in three ways: through ISerializable with one named entry per
 * member, through an XML formatter that stores simple values as attributes and complex ones as
 * child nodes, and through an older XML reader. Every path that replaces the packing collection
 * links it back to this product. Equality and hashing come from a checksum over the identifying
 * data, and the quantity properties read the active session's document.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;
using Alnotor.Common.API;
using Alnotor.Barcoding;
using System.Linq;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Позиция номенклатуры (товар)
    /// </summary>
    [EntityType(EntityTypeCode.ProductDirectory)]
    [EntityBind("Alnotor.Warehouse.Product")]
    [Summary("Позиция номенклатуры (товар)")]
    [Guid("090763ae-4ebd-45e0-afee-0bccc537c580")]
    [ProgId("Alnotor.Warehouse.Product")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Product: Expandable, ISerializable, IXmlSelfSerializable
    {
		/// <summary>
		/// Links the field-initialized packing collection to its owning product. SetPackings and
		/// both deserializing constructors call InternalSetProduct again after replacing the
		/// collection.
		/// </summary>
		public Product()
		{
			packings.InternalSetProduct(this);
		}

		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			// Field definitions from the global product schema take precedence. The base lookup is
			// used only when the name is not found there.
			FieldInfo info = Environment.Instance.ProductSchema.Fields.FindByFieldName(fieldName);
			return info != null ? info : base.GetAssociatedFieldInfo(fieldName);
		}

        /// <summary>
        /// Идентификатор записи о товаре
        /// </summary>
		[LocalizedName("Ид", "ru-RU")]
		[LocalizedName("Id")]
        [Summary("Уникальный идентификатор товара.")]
        [Primary]
        public string Id
        {
            get
            {
				// Reads never return null and are trimmed, while the setter stores the value as
				// given. A stored " A1 " therefore reads as "A1", but Equals and GetObjectData use
				// the raw field.
				if (id == null)
					return "";
				return id.Trim();
            }
            set
            {
                // The change hook runs only when the new value differs by string equality, so
                // assigning the same value again does nothing. The other setters follow the same
                // rule.
                if (id != value)
                {
                    id = value;
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Empty virtual hook that derived types can override. It is called after the new value has
        /// been stored.
        /// </summary>
        protected virtual void OnIdChanged()
        {
        }

        /// <summary>
        /// Наименование товара
        /// </summary>
		[LocalizedName("Имя", "ru-RU")]
		[LocalizedName("Name")]
        [Summary("Наименование товара.")]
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
                    OnNameChanged();
                }
            }
        }
        protected virtual void OnNameChanged()
        {
        }

        /// <summary>
        /// Идентификатор единицы измерения для товара
        /// </summary>
		[LocalizedName("БазоваяЕдиница", "ru-RU")]
		[LocalizedName("Units")]
        [Summary("Идентификатор единицы измерения для товара.")]
		[Obsolete]
		[ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.NoApi)]
		public string UnitId
        {
            // Obsolete and hidden from the API, but BasePacking still builds a packing from this
            // unit when no base packing id is set.
            get
            {
                return unitId;
            }
            set
            {
                if (unitId != value)
                {
                    unitId = value;
                    OnUnitIdChanged();
                }
            }
        }
        protected virtual void OnUnitIdChanged()
        {
        }

        /// <summary>
        /// Коэффициент преобразования единицы измерения из весовой в объемную, или наоборот, в зависимости от значения свойства <see cref="Unit.IsWeight" />.
        /// </summary>
		[LocalizedName("КоэффПересчетаЕдиниц", "ru-RU")]
		[LocalizedName("UnitsConvertionRate")]
		[Summary("Коэффициент преобразования единицы измерения из весовой в объемную, или наоборот, в зависимости от значения свойства <see cref=\"Alnotor.Warehouse.Unit.IsWeight\">Unit.IsWeight</see>.")]
		[ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.NoApi)]
		[Obsolete]
		public double UnitConvertionRate
        {
            // Stored and serialized, but GetCheckSum does not include it, so changing only this
            // value leaves Equals unaffected.
            get
            {
                return unitConvertionRate;
            }
            set
            {
                if (unitConvertionRate != value)
                {
                    unitConvertionRate = value;
                    OnUnitConvertionRateChanged();
                }
            }
        }
        protected virtual void OnUnitConvertionRateChanged()
        {
        }

        /// <summary>
        /// коллекция упаковок для товара
        /// </summary>
		[LocalizedName("Упаковки", "ru-RU")]
		[LocalizedName("Packings")]
        [Summary("Коллекция типов упаковок для товара. Подробнее смотрите <see cref=\"Alnotor.Warehouse.Packing\">Packing</see>.")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.PackingCollection()")]
		public PackingCollection Packings
        {
            get
            {
                return packings;
            }
        }

        public void SetPackings(PackingCollection pc)
        {
            // pc must not be null, because InternalSetProduct is called on it right away. The old
            // collection is simply dropped.
            packings = pc;
            packings.InternalSetProduct(this);
        }

        /// <summary>
        /// основной штрихкод товара
        /// </summary>
		[LocalizedName("Штрихкод", "ru-RU")]
		[LocalizedName("Barcode")]
        [Summary("Основной штрихкод товара.")]
        public string Barcode
        {
            get
            {
                // Returns an empty string for null and trims on read. The setter also trims, so
                // values set through it have no surrounding spaces.
                if (barcode == null)
                    return "";
                return barcode.Trim();
            }
            set
            {
                if (barcode != value)
                {
                    barcode = value.Trim();
                    OnBarcodeChanged();
                }
            }
        }

		[ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.NoApi)]
		public string GTINBarcode
		{
			get
			{
				// Only raw barcodes of 8, 13 or 14 characters are parsed. BarcodeData's GTINBase
				// is returned unless it is empty or begins with "02". For example, a 13-character
				// barcode whose base starts with "46" is returned directly, while a base starting
				// with "02" falls through to the packings.
				if (!string.IsNullOrEmpty(barcode) && (barcode.Length == 14 || barcode.Length == 13 || barcode.Length == 8))
				{
					BarcodeData data = new BarcodeData(barcode);
					String gtinBarcode = data.GTINBase;

					if (!String.IsNullOrEmpty(gtinBarcode) && !gtinBarcode.StartsWith("02"))
					{
						return gtinBarcode;
					}
				}
				// Fallback: the first packing in collection order that gives a non-empty GTIN
				// wins. If none does, the result is an empty string, never null.
				foreach (Packing pack in Packings)
				{
					String gtinPackingBarcode = pack.GTINBarcode;
					if (!String.IsNullOrEmpty(gtinPackingBarcode))
					{
						return gtinPackingBarcode;
					}
				}
				return "";
			}
		}

        protected virtual void OnBarcodeChanged()
        {
        }

        /// <summary>
        /// основной типа упаковки товара
        /// </summary>
		[LocalizedName("BasePackingId", "ru-RU")]
		[LocalizedName("BasePackingId")]
        [Summary("Основной тип упаковки.", "ru-RU")]
        [Summary("Идентификатор основного типа упаковки. Подробнее смотри <see cref=\"Alnotor.Warehouse.Packing\">Packing</see>.")]
        public string BasePackingId
        {
            get
            {
                return basePackingId;
            }
            set
            {
                if (basePackingId != value)
                {
                    basePackingId = value;
                    OnBasePackingIdChanged();
                }
            }
        }
        protected virtual void OnBasePackingIdChanged()
        {
        }

        /// <summary>
        /// Артикул товара
        /// </summary>
		[LocalizedName("Marking")]
        [Summary("Артикул товара.")]
        public string Marking
        {
            get
            {
				if (marking == null)
					return "";
                return marking;
            }
            set
            {
                if (marking != value)
                {
                    marking = value.Trim();
                    OnMarkingChanged();
                }
            }
        }
        protected virtual void OnMarkingChanged()
        {
        }

        /// <summary>
        /// Политика управления учетом товара
        /// </summary>
		[LocalizedName("QuantityPolicy")]
		[Summary("Политика управления учетом товара.", "ru-RU")]
		[Summary("Политика управления количеством.")]
		public QuantityPolicy QuantityPolicy
        {
            get
            {
                return quantityPolicy;
            }
            set
            {
                // Compared by reference, so assigning a different instance with identical content
                // still counts as a change.
                if (object.ReferenceEquals(quantityPolicy, value) == false)
                {
                    // A policy with no id or with no packing ids is stored as null. The stored
                    // policy is therefore either null or has both, and GetCheckSum hashes its Id
                    // or null.
                    if ((value == null) || (String.IsNullOrEmpty(value.Id)) || (value.PackingIds.Count == 0))
                    {
                        quantityPolicy = null;
                    }
                    else
                    {
                        quantityPolicy = value;
                    }

                    OnQuantityPolicyChanged();
                }
            }
        }
        protected virtual void OnQuantityPolicyChanged()
        {
        }

		/// <summary>
        /// Внутренний номер версии объекта
        /// </summary>
		[LocalizedName("VersionNumber")]
		[Summary("Внутренний номер версии объекта товара. Используется системой для реализации версионности справочника номенклатуры.", "ru-RU")]
		[Summary("Внутреннее свойство системы. Номер версии объекта. Используется сервером и клиентами при синхронизации справочников номенклатуры.")]
		[ApiNonSerializableAttribute(ApiNonSerializableAttribute.ApiNonSerializableType.NoApi)]
		public int VersionNumber
		{
			get
			{
				return this.versionNumber;
			}
			set
			{
				if (this.versionNumber != value)
				{
					this.versionNumber = value;
					this.OnVersionNumberChanged();
				}
			} 
		}

		protected virtual void OnVersionNumberChanged()
		{

		}

		#region ISerializable Members
		/// <summary>
		/// String members are written only when non-null, while the rate, packings, policy and
		/// version number are always written. The deserializing constructor treats every entry as
		/// optional, so both cases read back.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (id != null)
				info.AddValue("id", id);
            if (name != null)
                info.AddValue("name", name);
            if (unitId != null)
                info.AddValue("unitId", unitId);
            info.AddValue("unitConvertionRate", unitConvertionRate);
            info.AddValue("packings", packings);
            if (barcode != null)
                info.AddValue("barcode", barcode);
            if (basePackingId != null)
                info.AddValue("basePackingId", basePackingId);
            if (marking != null)
                info.AddValue("marking", marking);
            if (fields != null)
                info.AddValue("fields", fields);
            if (classificatorIds != null)
                info.AddValue("classificatorIds", classificatorIds);
            info.AddValue("quantityPolicy", quantityPolicy);
			info.AddValue("versionNumber", this.versionNumber);
		}

        Product(SerializationInfo info, StreamingContext context)
        {
			// Entries are copied into a hashtable so each one can be looked up by name and absent
			// ones skipped. Members without an entry keep their initializer or default values.
			Hashtable table = new Hashtable();
			foreach (SerializationEntry info2 in info)
				table.Add(info2.Name, info2.Value);

			if (table.Contains("id"))
				this.id = Convertion.Convert(table["id"], typeof(string)) as string;
			if (table.Contains("name"))
				this.name = Convertion.Convert(table["name"], typeof(string)) as string;
			if (table.Contains("unitId"))
				this.unitId = Convertion.Convert(table["unitId"], typeof(string)) as string;
			if (table.Contains("unitConvertionRate"))
				this.unitConvertionRate = (double)Convertion.Convert(table["unitConvertionRate"], typeof(double));
			// The packing collection is always rebuilt item by item, so a missing "packings" entry
			// gives an empty collection. The rebuilt collection is then linked back to this
			// product.
			this.packings = new PackingCollection();
			if (table.Contains("packings"))
			{
				foreach (Packing pack in table["packings"] as IEnumerable)
					this.packings.Add(pack);
			}
			this.packings.InternalSetProduct(this);
			if (table.Contains("barcode"))
				this.barcode = Convertion.Convert(table["barcode"], typeof(string)) as string;
			if (table.Contains("basePackingId"))
				this.basePackingId = Convertion.Convert(table["basePackingId"], typeof(string)) as string;
			if (table.Contains("marking"))
				this.marking = Convertion.Convert(table["marking"], typeof(string)) as string;
			// These two entries are taken with as casts, so an entry of another type leaves the
			// member null instead of throwing.
			if (table.Contains("fields"))
				this.fields = table["fields"] as FieldValueCollection;
			if (table.Contains("classificatorIds"))
				this.classificatorIds = table["classificatorIds"] as StringCollection;
			if (table.Contains("quantityPolicy"))
				this.quantityPolicy = Convertion.Convert(table["quantityPolicy"], typeof(QuantityPolicy)) as QuantityPolicy;
			if (table.Contains("versionNumber"))
				this.versionNumber = (int)Convertion.Convert(table["versionNumber"], typeof(int));
        }
		#endregion

        internal TrieProductsWrapper SourceTrie;
        internal int Offset;

        string id;
        string name;
        string unitId;
        double unitConvertionRate;
        PackingCollection packings = new PackingCollection();
        string barcode;
        string basePackingId;
        string marking;
        QuantityPolicy quantityPolicy;
		int versionNumber;

        /// <summary>
        /// Базовый тип упаковки товара
        /// </summary>
        public Packing BasePacking
        {
            get
            {
                // With no base packing id, a new packing is built from the unit: Id empty, the
                // unit's name, and UnitsQuantity 1. It is a fresh object on every call, so changes
                // made to it are not kept.
                if ((basePackingId == null) || (basePackingId == ""))
                {
					// Null when unitId is empty or when UnitsBook does not know it.
					if (string.IsNullOrEmpty(unitId) || (UnitsBook.Units.FindById(unitId) == null))
					{
						return null;
					}
					else
					{
						Packing pack = new Packing();
						pack.Id = "";
						pack.Name = UnitsBook.Units.FindById(unitId).Name;
						pack.UnitsQuantity = 1.0m;
						return pack; 
					}
                    
                }
                else
                {
                    // When an id is set, the result always comes from Packings, even if a unit is
                    // also set.
                    return this.Packings.FindById(basePackingId);
                }
            }
        }

        public override bool Equals(object obj)
        {
            // Two products are equal only when their raw id strings match and their checksums
            // compare equal. The checksum leaves out UnitId, UnitConvertionRate and VersionNumber,
            // so products that differ only in those are equal.
            Product p = obj as Product; 
            if (p == null)
                return false;
            if (id != p.id)
                return false;
            return GetCheckSum() == p.GetCheckSum();
        }

        public override int GetHashCode()
        {
            // Takes the hash from the same checksum that Equals compares, so both depend on the
            // same set of members.
            return GetCheckSum().GetHashCode();
        }

		#region Back compatibility to drag-and-drop (xml) serialization of the product schema
        /// <summary>
        /// Older XML reading path over a fixed list of named attributes, filling an existing
        /// instance. Unlike the XML constructor, it reads unitId and replaces fields and
        /// classificatorIds with new empty collections when their nodes are absent.
        /// </summary>
        public void Product_old(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            barcode = formater.ReadAttribute(schema, "barcode", false);
            basePackingId = formater.ReadAttribute(schema, "basePackingId", false);
            id = formater.ReadAttribute(schema, "id", false);
            marking = formater.ReadAttribute(schema, "marking", false);
            name = formater.ReadAttribute(schema, "name", false);
            // The rate is parsed with the invariant culture, so "0.5" reads as 0.5 whatever the
            // machine locale is.
            unitConvertionRate = Convert.ToDouble(formater.ReadAttribute(schema, "unitConvertionRate", false), CultureInfo.InvariantCulture);
            unitId = formater.ReadAttribute(schema, "unitId", false);
			versionNumber = Convert.ToInt32(formater.ReadAttribute(schema, "versionNumber", false));


            classificatorIds = formater.ReadNode(this, schema, "ClassificatorIds", false) as StringCollection;
            if (classificatorIds == null)
                classificatorIds = new StringCollection();
            // Errors while reading the Fields node are swallowed. fields then stays null and is
            // replaced by an empty collection just below.
            try
            {
                fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
            }
            catch
            { }
            if (fields == null)
                fields = new FieldValueCollection();
            quantityPolicy = formater.ReadNode(this, schema, "QuantityPolicy", false) as QuantityPolicy;
            packings = formater.ReadNode(this, schema, "Packings", false) as PackingCollection;
            if (packings == null)
                packings = new PackingCollection();
            packings.InternalSetProduct(this);
        }
		#endregion

        public Product(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
			string attrName = "";
			string attrValue = "";
			// Attributes are consumed one at a time until the formatter reports that none are
			// left.
			while (formater.ReadAttribute(out attrName, out attrValue))
			{
				// An underscore marks a typed custom field that WriteObjectData wrote as
				// TypeName_FieldName. Names without one are either known members or plain string
				// fields.
				int typePosition = attrName.IndexOf('_');
				if (typePosition < 0)
				{
					switch (attrName)
					{
						case "barcode":
							this.barcode = attrValue;
							break;
						case "basePackingId":
							this.basePackingId = attrValue;
							break;
						case "id":
							this.id = attrValue;
							break;
						case "marking":
							this.marking = attrValue;
							break;
						case "name":
							this.name = attrValue;
							break;
						// "pcnt" holds only a packing count written for larger collections. The
						// packings themselves come from the Packings node, so this attribute is
						// skipped.
						case "pcnt":
							break;
						case "unitConvertionRate":
							this.unitConvertionRate = Convert.ToDouble(attrValue, CultureInfo.InvariantCulture);
							break;
						case "versionNumber":
							this.versionNumber = Convert.ToInt32(attrValue);
							break;
						// Any other plain attribute becomes a custom field whose name is the
						// attribute name and whose value is the attribute text.
						default:
							FieldValue fieldValue = new FieldValue();
							fieldValue.FieldName = attrName;
							fieldValue.Value = attrValue;
							fields.Add(fieldValue);
							break;
					}
				}
				else
				{
					// Example: "Decimal_Weight" with value "2.5" splits at the first underscore
					// into "Decimal" and "Weight". If the type provider resolves "Decimal", the
					// converted value is stored under "Weight". If the prefix is not a known type,
					// the whole name, underscore included, becomes a string field.
					string typeName = attrName.Substring(0, typePosition);
					string fieldName = "";
					Type valueType = formater.TypeProvider.GetType(typeName);
					if (valueType != null)
						fieldName = attrName.Substring(typePosition + 1);
					else
					{
						valueType = typeof(string);
						fieldName = attrName;
					}
					// A null conversion result keeps the raw attribute text as the value.
					object value = Convertion.Convert(attrValue, valueType);
					if (value == null)
						value = attrValue;
					FieldValue fieldValue = new FieldValue();
					fieldValue.FieldName = fieldName;
					fieldValue.Value = value;
					fields.Add(fieldValue);
				}
			}


            classificatorIds = formater.ReadNode(this, schema, "ClassificatorIds", false) as StringCollection;
            if (classificatorIds == null)
                classificatorIds = new StringCollection();
			// Complex custom fields from the Fields node are appended after the attribute fields.
			// Read errors there are swallowed, and the attribute fields remain.
			FieldValueCollection dict = null;
            try
            {
                dict = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
            }
            catch
            { }
            if (dict != null)
                foreach (FieldValue field in dict)
                    fields.Add(field);
            quantityPolicy = formater.ReadNode(this, schema, "QuantityPolicy", false) as QuantityPolicy;
            // A missing Packings node gives an empty collection, which is linked back to this
            // product like the other paths.
            packings = formater.ReadNode(this, schema, "Packings", false) as PackingCollection;
            if (packings == null)
                packings = new PackingCollection();
			packings.InternalSetProduct(this);
        }

        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "barcode", barcode, false);
            formater.WriteAttribute(schema, "basePackingId", basePackingId, false);
            formater.WriteAttribute(schema, "id", id, false);
            formater.WriteAttribute(schema, "marking", marking, false);
            formater.WriteAttribute(schema, "name", name, false);
            formater.WriteAttribute(schema, "unitConvertionRate", unitConvertionRate, false);
			// The count is written only outside small-serializing mode and only for more than two
			// packings. For example, three packings give pcnt=3, and two give none.
			if (this.packings.serializingPackings == null && Packings.Count > 2)
				formater.WriteAttribute(schema, "pcnt", Packings.Count);
			formater.WriteAttribute(schema, "versionNumber", versionNumber, false);

			FieldValueCollection nodeFields = new FieldValueCollection();
			// Custom fields are split by value type. Primitives, DateTime and decimal become
			// attributes named TypeName_FieldName, such as "Int32_Count". Strings use the bare
			// field name, other types go to the Fields node, and null values are dropped.
			foreach (FieldValue field in fields)
			{
				if (field.Value != null)
				{
					Type valueType = field.Value.GetType();
					if (valueType.IsPrimitive || valueType == typeof(DateTime) || valueType == typeof(decimal))
					{
						string attrName = valueType.Name + "_" + field.FieldName;
						formater.WriteAttribute(schema, attrName, field.Value, false);
					}
					else if (valueType == typeof(string))
					{
						formater.WriteAttribute(schema, field.FieldName, (string)field.Value, false);
					}
					else
						nodeFields.Add(field);
				}
			}

            // Child nodes are written only when they have content. This matches the reader, which
            // turns absent nodes into empty collections or a null policy.
            if (this.ClassificatorIds.Count > 0)
                formater.WriteNode(schema, "ClassificatorIds", classificatorIds, false);
            if (nodeFields.Count > 0)
                formater.WriteNode(schema, "Fields", nodeFields, false);
            if (QuantityPolicy != null)
                formater.WriteNode(schema, "QuantityPolicy", quantityPolicy, false);
			if (Packings.Count > 0)
				formater.WriteNode(schema, "Packings", packings, false);
        }

        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.NoApi)]
        public StringCollection ClassificatorIds
        {
            get
            {
                return classificatorIds;
            }
        }
        StringCollection classificatorIds = new StringCollection();

        #region Client SW specific members and behaviors
        /// <summary>
        /// Adds a packing to the small-serializing selection at most once per Id. It also records
        /// the packing's first barcode, or an empty string when it has none, in
        /// BarcodeForSerializing.
        /// </summary>
        void AddSerializingPacking(Packing pack)
        {
			if (packings.serializingPackings.FindById(pack.Id) == null)
			{
				pack.BarcodeForSerializing = pack.Barcodes.Count == 0 ? "" : pack.Barcodes[0];
				packings.serializingPackings.Add(pack);
			}
		}

        /// <summary>
        /// Creates the selection on first use and then adds to it, so calls accumulate until
        /// TurnOffSmallSerializing. With fAllPackings, every packing is added and the other
        /// arguments are ignored. Otherwise the given packing is added and, unless
        /// fWithoutBasePacking is set, the base packing too.
        /// </summary>
        public void TurnOnSmallSerializing(Packing pack = null, bool fWithoutBasePacking = false, bool fAllPackings = false)
        {
            if (packings.serializingPackings == null)
                packings.serializingPackings = new PackingCollection();

			if (fAllPackings)
			{
				foreach (Packing p in packings)
				{
					AddSerializingPacking(p);
				}
				return;
			}

			if (pack != null)
				AddSerializingPacking(pack);
			if (fWithoutBasePacking)
				return;
			// BasePacking may be a newly built packing with an empty Id. In that case it takes the
			// empty-Id place in the selection.
			if (BasePacking != null)
				AddSerializingPacking(BasePacking);
        }

        public void TurnOffSmallSerializing()
        {
            // Clears BarcodeForSerializing on every selected packing before dropping the
            // selection, so no packing keeps the value. Turning the mode on again sets it afresh.
            if (packings != null && packings.serializingPackings != null)
                foreach (Packing p in packings.serializingPackings)
                    p.BarcodeForSerializing = null;
            packings.serializingPackings = null;
        }
		#endregion

        [ComVisible(false)]
        public HashCodeObjectsCalculator GetCheckSum()
        {
            // The checksum depends on the order of the Add calls below. Reordering them changes
            // the checksum of every product.
            HashCodeObjectsCalculator hcoc = new HashCodeObjectsCalculator();
            try
            {
                hcoc.Add(Barcode);
                hcoc.Add(BasePackingId);
                hcoc.Add(Id);
                hcoc.Add(Name);
                hcoc.Add(Marking);
                hcoc.Add(QuantityPolicy?.Id);

                // AddFields sorts the fields by name, so their order in the collection does not
                // affect the result.
                hcoc.AddFields(Fields);

                if (packings != null && packings.Count > 0)
                {
                    // Packings are sorted by Id before hashing, so reordering the collection
                    // leaves the checksum unchanged. Each packing's own fields and barcodes are
                    // sorted as well.
                    var pks = from u in packings.Cast<Packing>()
                              orderby u.Id
                              select u;
                    var pksArray = pks.ToList();

                    foreach (Packing packing in pksArray)
                    {
                        hcoc.Add(packing.Barcode);
                        hcoc.Add(packing.Id);
                        hcoc.Add(packing.Marking);
                        hcoc.Add(packing.Name);
                        hcoc.Add(packing.UnitsQuantity);
                        hcoc.Add(packing.UnitsQuantity);

                        hcoc.AddFields(packing.Fields);
                        hcoc.AddStrings(packing.Barcodes, true);
                    }
                }

                // Classificator ids are sorted too. A null or empty list adds a single null
                // marker.
                hcoc.AddStrings(ClassificatorIds, true);

                return hcoc;
            }
            catch (Exception E)
            {
                // Any failure is logged and the partly filled calculator is returned. The checksum
                // then covers only the values added before the error.
                Log.Write("Ошибка вычисления хэша Product", E);
            }
            return hcoc;
        }

        public PackedProduct PackDefault()
        {
            // Null when no base packing is set and none can be built from the unit. The two
            // overloads below behave the same way and also set the quantity.
            if (BasePacking == null) return null;
            return new PackedProduct(this, BasePacking);
        }
        public PackedProduct Pack()
        {
            return PackDefault();
        }
        public PackedProduct Pack(Decimal quantity)
        {
            if (BasePacking == null) return null;
            PackedProduct pp = new PackedProduct(this, BasePacking);
            pp.Quantity = quantity;
            return pp;
        }
        public PackedProduct Pack(string packingId, Decimal quantity)
        {
            // Looks up only this product's own packings. An unknown id gives null rather than an
            // exception.
            Packing p = Packings.FindById(packingId);
            if (p == null) return null;
            PackedProduct pp = new PackedProduct(this, p);
            pp.Quantity = quantity;
            return pp;
        }

        public decimal CurrentQuantity
        {
            get
            {
                // Without an active session or document, the quantity is zero.
                if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                    return Decimal.Zero;

                // Each matching current item is converted to the base packing without rounding,
                // and the total is rounded once at the end. This keeps rounding errors from adding
                // up item by item.
                Decimal result = 0;
                DocumentItemCollection items = ActionSession.ActiveSession.Document.CurrentItems.FindByProductId(Id);
                foreach (DocumentItem item in items)
                {
                    result += item.GetCurrentQuantityInPackingNoRound(BasePacking);
                }

                return AdvancedOps.Round(result);
            }
        }

        [XmlSerializable(XmlSerializationType.Unique)]
        public ICollection CurrentItems
        {
            get
            {
                // Without an active document, an empty collection is returned rather than null.
                if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                    return new DocumentItemCollection();
                return ActionSession.ActiveSession.Document.CurrentItems.FindByProductId(Id);
            }
        }

        [XmlSerializable(XmlSerializationType.Unique)]
        public ICollection DeclaredItems
        {
            get
            {
                if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                    return new DocumentItemCollection();
                return ActionSession.ActiveSession.Document.DeclaredItems.FindByProductId(Id);
            }
        }

        public decimal DeclaredQuantity
        {
            get
            {
                if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                    return Decimal.Zero;

                // Declared amounts are summed in the base packing and returned without the final
                // rounding that CurrentQuantity applies.
                Decimal result = 0;
                DocumentItemCollection items = ActionSession.ActiveSession.Document.DeclaredItems.FindByProductId(Id);
                foreach (DocumentItem item in items)
                {
                    result += item.GetDeclaredQuantityInPacking(BasePacking);
                }
                return result;
            }
        }

        public decimal Overload
        {
            get
            {
                // Positive when more has been counted than declared. For example, current 12 and
                // declared 10 give 2 here, and Underload then gives -2.
                return CurrentQuantity - DeclaredQuantity;
            }
        }

        public decimal Underload
        {
            get
            {
                return DeclaredQuantity - CurrentQuantity;
            }
        }

        public bool Overloaded
        {
            get
            {
                if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                    return false;

                // True as soon as one current item for this product reports a positive Overload.
                // The item-level values decide this, not the product-level totals.
                foreach (DocumentItem item in ActionSession.ActiveSession.Document.CurrentItems)
                {
                    if (item.ProductId == Id && item.Overload > 0) 
                        return true;
                }
                return false;
            }
        }

        public bool Underloaded
        {
            get
            {
                if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                    return false;

                foreach (DocumentItem item in ActionSession.ActiveSession.Document.CurrentItems)
                {
                    if (item.ProductId == Id && item.Underload > 0) 
                        return true;
                }
                return false;
            }
        }

        public bool DoesNotDeclared
        {
            get
            {
                // Without an active document, the product counts as not declared.
                if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                    return true;

                // A product that appears in either the declared or the current items counts as
                // declared. Only absence from both returns true.
                foreach (DocumentItem item in ActionSession.ActiveSession.Document.DeclaredItems)
                {
                    if (item.ProductId == Id)  return false;
                }
                foreach (DocumentItem item in ActionSession.ActiveSession.Document.CurrentItems)
                {
                    if (item.ProductId == Id) return false;
                }
                return true;
            }
        }
    }
}
