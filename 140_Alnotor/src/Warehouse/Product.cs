/*
 * Holds one catalogue item: its identifier, name, unit, barcode, article, SKU, packings,
 * classifier ids and extra fields inherited from Expandable. Most setters store a value and call a
 * virtual On…Changed hook only when the new value differs from the stored one. Several read-only
 * properties look up the active session's document and total this product's current and declared
 * items in its base packing. The item can be saved in two ways. One is binary serialization
 * through SerializationInfo. The other is a self-written XML form: scalar values become
 * attributes, then the ClassificatorIds, Fields, QuantityPolicy and Packings nodes follow, with
 * Packings last. The XML reader may defer packings to a TriePackingCollection, sized by the "pcnt"
 * attribute, instead of reading them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Товар (номенклатурная позиция)
	/// </summary>
	[Guid("090763ae-4ebd-45e0-afee-0bccc537c580")]
	[Intellisense(true)]
	[EntityType(EntityTypeCode.SimpleObject)]
	[EntityBind("Alnotor.Warehouse.Product")]
	[Summary("Позиция номенклатуры (товар)")]
	public class Product : Expandable, ISerializable, IXmlSelfSerializable
	{
		/// <summary>
		/// Backing store for Id; Equals compares products by this value alone.
		/// </summary>
		string id;

		/// <summary>
		/// Идентификатор
		/// </summary>
		[LocalizedName("Ид", "ru-RU")]
		[LocalizedName("Id", "")]
		[Summary("Уникальный идентификатор товара.")]
		[Primary]
		public string Id
		{
			get { return id; }
			set
			{
				// String comparison is by value, so assigning an equal string does not call
				// OnIdChanged.
				if (id != value)
				{
					id = value;
					OnIdChanged();
				}
			}
		}

		/// <summary>
		/// Метод вызывается при изменении свойства <see cref="Id">Id</see>. 
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}

		/// <summary>
		/// Метод решает равенство двух товаров
		/// </summary>
		/// <param name="obj">другой товар</param>
		/// <returns>Равенство двух товаров определяется равенством их идентификаторов</returns>
		public override bool Equals(object obj)
		{
			// Any non-Product argument, including null, gives false; two products whose Id strings
			// are equal, or both null, are equal.
			Product b = obj as Product;
			if (b == null)
				return false;
			else
				if (this.Id == b.Id)
					return true;
				else
					return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Compact.TrieProductsWrapper SourceTrie;
		internal int Offset;

		string name;

		/// <summary>
		/// Наименование
		/// </summary>
		[LocalizedName("Имя", "ru-RU")]
		[LocalizedName("Name", "")]
		[Summary("Наименование товара.")]
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					OnNameChanged();
				}
			}
		}

		/// <summary>
		/// метод вызывается при изменении свойства <see cref="Name">Имя</see>. 
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}

		string unitId;

		/// <summary>
		/// Идентификатор единицы измерения
		/// </summary>
		[LocalizedName("БазоваяЕдиница", "ru-RU")]
		[LocalizedName("Units", "")]
		[Summary("Идентификатор единицы измерения для товара.")]
		public string UnitId
		{
			get { return unitId; }
			set
			{
				if (unitId != value)
				{
					unitId = value;
					OnUnitIdChanged();
				}
			}
		}

		/// <summary>
		/// Метод вызывается при изменении свойства <see cref="UnitId">Идентификатор единицы измерения</see>. 
		/// </summary>
		protected virtual void OnUnitIdChanged()
		{
		}

		double unitConvertionRate;

		/// <summary>
		/// Коэффициент преобразования единиц измерения из весовой в объемную.
		/// </summary>
		[LocalizedName("КоэффПересчетаЕдиниц", "ru-RU")]
		[LocalizedName("UnitsConvertionRate", "")]
		[Summary("Коэффициент преобразования единицы измерения из весовой в объемную, или наоборот, в зависимости от значения свойства <see cref=\"Alnotor.Warehouse.Unit.IsWeight\">Unit.IsWeight</see>.")]
		public double UnitConvertionRate
		{
			get { return unitConvertionRate; }
			set
			{
				if (unitConvertionRate != value)
				{
					unitConvertionRate = value;
					OnUnitConvertionRateChanged();
				}
			}
		}

		/// <summary>
		/// Метод вызывается при изменении свойства <see cref="UnitConvertionRate">Коэффициент преобразования 
		/// единиц измерения из весовой в объемную</see>. 
		/// </summary>
		protected virtual void OnUnitConvertionRateChanged()
		{
		}

		/// <summary>
		/// Each instance gets its own collection, which the constructors bind to this product
		/// through InternalSetProduct. The setter stores the given collection without that call.
		/// </summary>
		PackingCollection packings = new PackingCollection();

		/// <summary>
		/// Коллекция типов упаковок <see cref="Packing">Packing</see>
		/// </summary>
		[LocalizedName("Упаковки", "ru-RU")]
		[LocalizedName("Packings", "")]
		[Summary("Коллекция типов упаковок для товара. Подробнее смотрите <see cref=\"Alnotor.Warehouse.Packing\">Packing</see>.")]
		[DefaultValue("code: new Alnotor.Warehouse.PackingCollection()")]

		public PackingCollection Packings
		{
			get { return packings; }
			set { packings = value; }
		}

		string barcode;

		/// <summary>
		/// Штрихкод
		/// </summary>
		[LocalizedName("Штрихкод", "ru-RU")]
		[LocalizedName("Barcode", "")]
		[Summary("Основной штрихкод товара.")]
		public string Barcode
		{
			get { return barcode; }
			set
			{
				if (barcode != value)
				{
					// The stored value is trimmed, so " 4601234567890 " is kept as
					// "4601234567890". The comparison above uses the untrimmed value, so assigning
					// the padded form again still calls the hook. A null value throws here because
					// Trim is called on it.
					barcode = value.Trim();
					OnBarcodeChanged();
				}
			}
		}

		/// <summary>
		/// Выдает первый GTIN, обнаруженный в &laquo;поштучном&raquo; штрихкоде товара или в штрихкодах его упаковок.
		/// Если GTIN ни в одном из штрихкодов не найден - вернет пустую строку.
		/// </summary>
		public string GTINBarcode
		{
			get
			{
				if (!string.IsNullOrEmpty(barcode))
				{
				    // Only an 8-, 13- or 14-character own barcode is passed to BarcodeData. Any
				    // other length skips straight to the packings.
				    if (barcode.Length == 14 || barcode.Length == 13 || barcode.Length == 8)
					{
						// 02 - название приложения с GTIN для набора кодов
						string gs1barcode = new BarcodeData(barcode).GTINBase;
						// A GTIN base starting with "02" is not returned. The search then
						// continues with the packings.
						if (!string.IsNullOrEmpty(gs1barcode) && !gs1barcode.StartsWith("02"))
							return gs1barcode;
					}
				}

				// Packings are tried in collection order, and the first non-empty GTINBarcode
				// wins.
				foreach (Packing p in this.Packings)
				{
					string gs1barcode = p.GTINBarcode;
					if (!string.IsNullOrEmpty(gs1barcode))
						return gs1barcode;
				}

				// The caller gets an empty string, never null, when no GTIN is found.
				return "";
			}
		}

		/// <summary>
		/// Метод вызывается при изменении свойства <see cref="Barcode">Штрихкод</see>. 
		/// </summary>
		protected virtual void OnBarcodeChanged()
		{
		}

		string basePackingId;

		[LocalizedName("BasePackingId", "ru-RU")]
		[LocalizedName("BasePackingId", "")]
		[Summary("Основной тип упаковки", "ru-RU")]
		public string BasePackingId
		{
			get { return basePackingId; }
			set
			{
				if (basePackingId != value)
				{
					basePackingId = value;
					OnBasePackingIdChanged();
				}
			}
		}

		/// <summary>
		/// Метод вызывается при изменении <see cref="BasePackingId">Основной варианта упаковки</see>. 
		/// </summary>
		protected virtual void OnBasePackingIdChanged()
		{
		}

		string marking;

		/// <summary>
		/// Артикул
		/// </summary>
		[LocalizedName("Marking", "")]
		[Summary("Артикул товара.")]
		public string Marking
		{
			get { return marking; }
			set
			{
				if (marking != value)
				{
					marking = value.Trim();
					OnMarkingChanged();
				}
			}
		}

		string sku;

		/// <summary>
		/// Trimmed like Barcode, but there is no change hook for SKU.
		/// </summary>
		public string SKU
		{
			get { return sku; }
			set
			{
				if (sku != value)
				{
					sku = value.Trim();
				}
			}
		}

		/// <summary>
		/// Метод вызывается при изменении свойства <see cref="Marking">Артикул</see>. 
		/// </summary>
		protected virtual void OnMarkingChanged()
		{
		}

		QuantityPolicy quantityPolicy;

		/// <summary>
		/// Политика управления количеством
		/// </summary>
		[LocalizedName("QuantityPolicy", "")]
		[Summary("Политика управления количеством")]
		public QuantityPolicy QuantityPolicy
		{
			get { return quantityPolicy; }
			set
			{
				// The casts force a reference comparison. A different policy object with equal
				// content still counts as a change and calls the hook.
				if ((object)quantityPolicy != (object)value)
				{
					quantityPolicy = value;
					OnQuantityPolicyChanged();
				}
			}
		}

		/// <summary>
		/// Метод вызывается при изменении свойства <see cref="QuantityPolicy">Политика управления количеством</see>. 
		/// </summary>
		protected virtual void OnQuantityPolicyChanged()
		{
		}

		int versionNumber;

		[LocalizedName("VersionNumber", "")]
		[Intellisense(false)]
		public int VersionNumber
		{
			get { return versionNumber; }
			set
			{
				if (versionNumber != value)
				{
					versionNumber = value;
					OnVersionNumberChanged();
				}
			}
		}

		/// <summary>
		/// Метод вызывается при изменении свойства <see cref="VersionNumber">Версия товара</see>. 
		/// </summary>
		protected virtual void OnVersionNumberChanged()
		{
		}

		/// <summary>
		/// Null strings and null collections are left out, so the deserializing constructor keeps
		/// its field defaults for them. The rate, packings, quantity policy and version are always
		/// written.
		/// </summary>
		void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (id != null) info.AddValue("id", id);
			if (name != null) info.AddValue("name", name);
			if (unitId != null) info.AddValue("unitId", unitId);
			info.AddValue("unitConvertionRate", unitConvertionRate);
			info.AddValue("packings", packings);
			if (barcode != null) info.AddValue("barcode", barcode);
			if (basePackingId != null) info.AddValue("basePackingId", basePackingId);
			if (marking != null) info.AddValue("marking", marking);
			if (sku != null) info.AddValue("sku", sku);
			if (fields != null) info.AddValue("fields", fields);
			if (classificatorIds != null) info.AddValue("classificatorIds", classificatorIds);
			info.AddValue("quantityPolicy", quantityPolicy);
			info.AddValue("versionNumber", versionNumber);
		}
		/// <summary>
		/// The explicit interface member forwards to the private method, which keeps GetObjectData
		/// off the public surface.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		Product(SerializationInfo info, StreamingContext context)
		{
			// All entries are copied into a Hashtable keyed by name, so each key can be tested
			// with Contains. A missing key leaves the field at its initializer or default value.
			Hashtable _fields = new Hashtable();

			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
				_fields.Add(enumerator.Current.Name, enumerator.Current.Value);
			if (_fields.Contains("id"))
				id = Convertion.Convert(_fields["id"], typeof(string)) as string;
			if (_fields.Contains("name"))
				name = Convertion.Convert(_fields["name"], typeof(string)) as string;
			if (_fields.Contains("unitId"))
				unitId = Convertion.Convert(_fields["unitId"], typeof(string)) as string;
			if (_fields.Contains("unitConvertionRate"))
				unitConvertionRate = (double)Convertion.Convert(_fields["unitConvertionRate"], typeof(double));
			// A fresh collection is bound to this instance first, and the stored packings are then
			// added one by one. The stored collection itself is not kept.
			packings = new PackingCollection();
			packings.InternalSetProduct(this);
			if (_fields.Contains("packings"))
			{
				foreach (Packing _pack in _fields["packings"] as IEnumerable)
					packings.Add(_pack);
			}
			if (_fields.Contains("barcode"))
				barcode = Convertion.Convert(_fields["barcode"], typeof(string)) as string;
			if (_fields.Contains("basePackingId"))
				basePackingId = Convertion.Convert(_fields["basePackingId"], typeof(string)) as string;
			if (_fields.Contains("marking"))
				marking = Convertion.Convert(_fields["marking"], typeof(string)) as string;
			if (_fields.Contains("sku"))
				sku = Convertion.Convert(_fields["sku"], typeof(string)) as string;
			if (_fields.Contains("fields"))
				fields = _fields["fields"] as FieldValueCollection;
			// The "as" cast leaves classificatorIds null if the stored value is not a
			// StringCollection.
			if (_fields.Contains("classificatorIds"))
				classificatorIds = _fields["classificatorIds"] as StringCollection;
			if (_fields.Contains("quantityPolicy"))
				quantityPolicy = Convertion.Convert(_fields["quantityPolicy"], typeof(QuantityPolicy)) as QuantityPolicy;
			if (_fields.Contains("versionNumber"))
				versionNumber = (int)Convertion.Convert(_fields["versionNumber"], typeof(int));
		}

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public Product()
		{
			// Binds the collection created by the field initializer to this product.
			packings.InternalSetProduct(this);
		}

		/// <summary>
		/// Выдает строковое представление объекта
		/// </summary>
		/// <returns>Возвращает имя объекта</returns>
		public override string ToString()
		{
			// Returns Name unchanged, which may be null.
			return Name;
		}

		/// <summary>
		/// Базовая упаковка
		/// </summary>
		public Packing BasePacking
		{
			get
			{
				// A null or empty BasePackingId falls back to the first packing. With no packings
				// at all, this throws with a localized message naming the product, rather than
				// returning null.
				if (basePackingId == null || basePackingId == "")
				{
					if (this.Packings.Count > 0)
						return this.Packings[0];
					else
						throw new Exception(string.Format(LR.GetLog("Базовая упаковка не найдена. У товара '{0}' c кодом '{1}' отсутствуют упаковки."),
							this.Name, this.Id));
				}
				else
					return this.Packings.FindById(basePackingId);
			}
		}

		/// <summary>
		/// Exposed read-only. Only the two deserializing constructors replace this instance.
		/// </summary>
		StringCollection classificatorIds = new StringCollection();

		[Intellisense(false)]
		public StringCollection ClassificatorIds
		{
			get { return classificatorIds; }
		}

		public decimal CurrentQuantity
		{
			get
			{
				// Without an active session or document, the quantity is 0.
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return 0m;

				// Each current item is converted to the base packing without rounding. Only the
				// total is rounded, by AdvancedOps.Round, so per-item rounding errors do not add
				// up. BasePacking is evaluated once per item and can throw if the product has no
				// packings.
				decimal result = decimal.Zero;
				foreach (DocumentItem item in ActionSession.ActiveSession.Document.CurrentItems.FindByProductId(this.Id))
					result = result + item.GetCurrentQuantityInPackingNoRound(this.BasePacking);

				return AdvancedOps.Round(result);
			}
		}

		[XmlSerializable(XmlSerializationType.NotSerializable)]
		public ICollection CurrentItems
		{
			get
			{
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return new DocumentItemCollection();
				// For a server-hosted document, the items come from the ServerHostedDocument's own
				// CurrentItems rather than the base document's.
				if (ActionSession.ActiveSession.Document.ServerHosted)
					return (ActionSession.ActiveSession.Document as ServerHostedDocument).CurrentItems.FindByProductId(this.Id);
				return ActionSession.ActiveSession.Document.CurrentItems.FindByProductId(this.Id);
			}
		}

		[XmlSerializable(XmlSerializationType.NotSerializable)]
		public ICollection DeclaredItems
		{
			get
			{
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return new DocumentItemCollection();
				if (ActionSession.ActiveSession.Document.ServerHosted)
					return (ActionSession.ActiveSession.Document as ServerHostedDocument).DeclaredItems.FindByProductId(this.Id);
				return ActionSession.ActiveSession.Document.DeclaredItems.FindByProductId(this.Id);
			}
		}

		public decimal DeclaredQuantity
		{
			get
			{
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return decimal.Zero;

				// Unlike CurrentQuantity, the declared total is returned without rounding.
				decimal result = decimal.Zero;
				foreach (DocumentItem item in ActionSession.ActiveSession.Document.DeclaredItems.FindByProductId(this.Id))
					result = result + item.GetDeclaredQuantityInPacking(this.BasePacking);

				return result;
			}
		}

		public decimal Overload
		{
			get
			{
				// Positive when more was counted than declared. For example, current 12 and
				// declared 10 give Overload 2 and Underload −2.
				return this.CurrentQuantity - this.DeclaredQuantity;
			}
		}

		public decimal Underload
		{
			get
			{
				return this.DeclaredQuantity - this.CurrentQuantity;
			}
		}

		public bool Overloaded
		{
			get
			{
				// Checked per item, not on totals. The result is true if any single current item
				// of this product has a positive Overload, even if the totals balance.
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return false;
				foreach (DocumentItem item in ActionSession.ActiveSession.Document.CurrentItems)
					if (item.ProductId == this.Id && item.Overload > decimal.Zero)
						return true;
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
					if (item.ProductId == this.Id && item.Underload > decimal.Zero)
						return true;
				return false;
			}
		}

		public bool DoesNotDeclared
		{
			get
			{
				// With no session or document, the product counts as not declared.
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return true;

				// An entry in either the declared or the current items makes the product count as
				// declared.
				foreach (DocumentItem item in ActionSession.ActiveSession.Document.DeclaredItems)
					if (item.ProductId == this.Id)
						return false;

				foreach (DocumentItem item in ActionSession.ActiveSession.Document.CurrentItems)
					if (item.ProductId == this.Id)
						return false;

				return true;
			}
		}

		/// <summary>
		/// Упаковывает продукт в упаковку по умолчанию.
		/// </summary>
		[Intellisense(false)]
		public PackedProduct PackDefault()
		{
			// BasePacking throws when there are no packings and no base id. So the null branch is
			// reached only when a non-empty BasePackingId matches no packing.
			if (BasePacking != null)
				return new PackedProduct(this, BasePacking);
			else
				return null;
		}

		/// <summary>
		/// Упаковка товара в базовую упаковку.
		/// </summary>
		/// <returns>Упакованный в базовую упаковку товар</returns>
		public PackedProduct Pack()
		{
			return PackDefault();
		}

		/// <summary>
		/// Упаковывает в базовую упаковку товара и задает цифровую величину.
		/// </summary>
		/// <param name="quantity">Необходимое количество</param>
		/// <returns>В случае успешного завершения, возвращает <see cref="PackedProduct">упакованный товар</see>. В случае ошибки возвращает null</returns>
		public PackedProduct Pack(decimal quantity)
		{
			// Same rules as PackDefault, plus the quantity is set on the new PackedProduct.
			if (BasePacking != null)
				return new PackedProduct(this, BasePacking) { Quantity = quantity };
			else
				return null;
		}


		/// <summary>
		/// Упаковывает продукт в соответствующую упаковке, с указанной цифровой величиной
		/// </summary>
		/// <param name="packingId">id упаковки</param>
		/// <param name="quantity">цифровая величина</param>
		/// <returns>В случае если упаковка найдена возвращается соответствующий <see cref="PackedProduct">упакованный товар</see>. В случае ошибки возвращает null</returns>
		public PackedProduct Pack(string packingId, decimal quantity)
		{
			// An unknown packing id returns null instead of throwing.
			Packing packing = this.Packings.FindById(packingId);
			if (packing == null)
				return null;
			return new PackedProduct(this, packing) { Quantity = quantity };
		}

		[Intellisense(false)]
		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			// The product schema from Environment is searched first, and the base lookup is used
			// only when it has no such field.
			FieldInfo result = Environment.ProductSchema.Fields.FindByFieldName(fieldName);
			if (result != null)
				return result;

			return base.GetAssociatedFieldInfo(fieldName);
		}

		[Intellisense(false)]
		public override FieldGroup GetAssociatedFieldGroup(string groupName)
		{
			FieldGroup result = GetFieldGroup(groupName, Environment.ProductSchema.Fields);
			if (result != null)
				return result;

			return base.GetAssociatedFieldGroup(groupName);
		}

		[Intellisense(false)]
		public override object GetField(string fieldName)
		{
			// "id" in any letter case returns the Id property directly. Every other name goes to
			// the Expandable lookup.
			if (string.Equals(fieldName, "id", StringComparison.OrdinalIgnoreCase))
				return this.Id;
			return base.GetField(fieldName);
		}

		public bool ContainsInDeclared
		{
			get
			{
				// With no session or document the result is false, without consulting any
				// collection.
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return false;

				return ActionSession.ActiveSession.Document.DeclaredItems.Contains(this);
			}
		}

		public bool ContainsInCurrent
		{
			get
			{
				if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
					return false;

				return ActionSession.ActiveSession.Document.CurrentItems.Contains(this);
			}
		}

		/// <summary>
		/// Содержит ли товар хотя бы 1 неудаленный документный позиция в указанной коллекции
		/// </summary>
		public bool ContainsIn(DocumentItemCollection coll)
		{
			return coll.Contains(this);
		}

		/// <summary>
		/// Starts true. Only the XML constructor clears it, when it replaces the packings with a
		/// TriePackingCollection instead of reading them.
		/// </summary>
		bool allpackingsLoaded = true;
		/// <summary>
		/// Если считанная коллекция товара содержит поле "ПРОЧИТАННЫХ УПАКОВОК", которое меньше количества упаковок, 
		/// то AllPackingsLoaded = false, означающая, что не все упаковки считаны. поэтому на Equals можно нарваться 
		/// 
		/// false - не все прочитаны
		/// true - все упаковки прочитаны
		/// </summary>
		[Intellisense(false)]
		public bool AllPackingsLoaded
		{
			get { return allpackingsLoaded; }
		}

		/// <summary>
		/// When non-empty, WriteObjectData writes this collection as the Packings node instead of
		/// the full packings. It is null until SetImportantPacking first runs.
		/// </summary>
		PackingCollection importantTriePackings;
		
		/// <summary>
		/// Сохраняет упаковку для последующей записи вместо полной коллекции упаковок
		/// </summary>
		/// <param name="packing"></param>
		[Intellisense(false)]
		internal void SetImportantPacking(Packing packing)
		{
			if (importantTriePackings == null)
				importantTriePackings = new PackingCollection();

			// Packings are matched by Id, so adding a second packing with the same Id keeps the
			// first one.
			if (importantTriePackings.FindById(packing.Id) == null)
				importantTriePackings.Add(packing);
		}

		/// <summary>
		/// Сбрасывает сохраненные упаковки
		/// </summary>
		[Intellisense(false)]
		internal void ClearImportantPackings()
		{
			// Setting this back to null makes WriteObjectData write the full packings again.
			importantTriePackings = null;
		}

		[Intellisense(false)]
		public Product(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Reads attributes first. A name without an underscore is either a known scalar or an
			// extra string field. A name with an underscore is split at the first underscore into
			// a type prefix and a field name. This matches the "TypeName_FieldName" form
			// WriteObjectData produces.
			string name = "";
			string value = "";
			int pcnt = 0;
			while (formater.ReadAttribute(out name, out value))
			{
				int idx = name.IndexOf('_');
				if (idx < 0)
				{
					if (name == "barcode")
					{
						this.barcode = value;
						continue;
					}
					if (name == "basePackingId")
					{
						this.basePackingId = value;
						continue;
					}
					if (name == "id")
					{
						this.id = value;
						continue;
					}
					if (name == "marking")
					{
						this.marking = value;
						continue;
					}
					if (name == "sku")
					{
						this.sku = value;
						continue;
					}
					if (name == "name")
					{
						this.name = value;
						continue;
					}
					if (name == "pcnt")
					{
						// An empty or missing pcnt leaves 0, which means the Packings node is read
						// normally.
						if (!string.IsNullOrEmpty(value))
							pcnt = Convertion.ToInt32(value);
						continue;
					}
					if (name == "unitConvertionRate")
					{
						// Invariant culture is used, so "0.5" parses the same whatever the
						// machine's locale.
						this.unitConvertionRate = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
						continue;
					}
					if (name == "versionNumber")
					{
						this.versionNumber = Convert.ToInt32(value);
						continue;
					}

					// An unrecognised plain attribute becomes an extra field holding the raw
					// string.
					FieldValue _fieldValue = new FieldValue();
					_fieldValue.FieldName = name;
					_fieldValue.Value = value;
					this.fields.Add(_fieldValue);
				}
				else
				{//PrimitiveTypeName_FieldName
					string prim = name.Substring(0, idx);
					string field_name = "";
					// For example, "Int32_Weight" with "5" resolves Int32 and stores field Weight
					// = 5. For "my_field", the prefix "my" does not resolve, so the whole name is
					// kept and the value stays a string.
					Type valueType = formater.TypeProvider.GetType(prim);
					if (valueType == null)
					{
						valueType = typeof(string);
						field_name = name;
					}
					else
					{
						field_name = name.Substring(idx + 1);
					}
					object _value = Convertion.Convert(value, valueType);
					// If conversion yields null, the raw attribute text is kept as the value.
					if (_value == null)
						_value = value;

					FieldValue _fieldValue = new FieldValue();
					_fieldValue.FieldName = field_name;
					_fieldValue.Value = _value;
					this.fields.Add(_fieldValue);
				}
			}
			string nodeName;
			object compositeValue;

			{
				// At most four child nodes are handled: ClassificatorIds, Fields and
				// QuantityPolicy in any order, then Packings, which ends the loop. The loop also
				// stops when PeekNode reports no further node.
				int loopCount = 4;

				for(int i=0; i<loopCount; i++)
				{
					compositeValue = null;
					nodeName = "";
					formater.PeekNode(out nodeName);
					if (nodeName == null)
						break;

					if (0 == string.Compare(nodeName, "Packings", true))
					{
						// The packing strategy depends on whether the formatter's context carries
						// a "ServerHosted" key.
						bool serverHost = ((IDictionary<string, object>)formater.ContextParams).ContainsKey("ServerHosted");

						// Outside a server-hosted context, a positive pcnt means the Packings node
						// is only peeked, not read. A TriePackingCollection for pcnt packings
						// stands in for it, and AllPackingsLoaded becomes false.
						if (!serverHost && pcnt > 0)
						{
							this.packings = new TriePackingCollection(this, pcnt);
							allpackingsLoaded = false;
							break;
						}

						//пытаемся считать как packings
						try
						{
							// A read failure is swallowed. In that case the empty collection from
							// the field initializer stays in place.
							formater.ReadNode(this, schema, out nodeName, out compositeValue);
							this.packings = compositeValue as PackingCollection;
						}
						catch { }

						// An empty or unreadable Packings node still falls back to the lazy
						// collection when pcnt is positive, even in a server-hosted context.
						if (this.packings == null || this.packings.Count == 0)
						{
							if (pcnt > 0)
							{
								this.packings = new TriePackingCollection(this, pcnt);
								allpackingsLoaded = false;
							}
						}

						// The "as" cast above yields null when the node is not a
						// PackingCollection; an empty collection replaces it here.
						if (this.packings == null)
						{
							this.packings = new PackingCollection();
						}

						// Whichever collection ended up here is bound to this product before the
						// loop ends.
						packings.InternalSetProduct(this);
						break;
					}

					// Any other node is read and then dispatched by case-insensitive name. A node
					// with an unknown name is consumed and ignored, but it still uses up one of
					// the four passes.
					formater.ReadNode(this, schema, out nodeName, out compositeValue);
					if (0 == string.Compare(nodeName, "ClassificatorIds", true))
					{
						this.classificatorIds = compositeValue as StringCollection;
						continue;
					}
					if (0 == string.Compare(nodeName, "Fields", true))
					{
						FieldValueCollection _fieldValueCollection = compositeValue as FieldValueCollection;
						if (_fieldValueCollection != null)
						{
							// Extra fields from the Fields node are appended after those already
							// taken from attributes.
							foreach (FieldValue _fieldValue in _fieldValueCollection)
								this.fields.Add(_fieldValue);
						}
						continue;
					}
					if (0 == string.Compare(nodeName, "QuantityPolicy", true))
					{
						this.quantityPolicy = compositeValue as QuantityPolicy;
						continue;
					}
				}
			}
			
			// The "as" casts above can leave these null, so each one is reset to an empty
			// collection.
			if (this.classificatorIds == null)
				this.classificatorIds = new StringCollection();
			if (this.fields == null)
				this.fields = new FieldValueCollection();
			if (this.packings == null)
				this.packings = new PackingCollection();
		}



		/// <summary>
		/// Scalars are written as attributes in a fixed order. UnitId and QuantityPolicy are not
		/// among them; QuantityPolicy is written as a node below.
		/// </summary>
		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "barcode", this.barcode, false);
			formater.WriteAttribute(schema, "basePackingId", this.basePackingId, false);
			formater.WriteAttribute(schema, "id", this.id, false);
			formater.WriteAttribute(schema, "marking", this.marking, false);
			formater.WriteAttribute(schema, "sku", this.sku, false);
			formater.WriteAttribute(schema, "name", this.name, false);
			formater.WriteAttribute(schema, "unitConvertionRate", this.unitConvertionRate, false);
			formater.WriteAttribute(schema, "versionNumber", this.versionNumber, false);

			FieldValueCollection _frw = new FieldValueCollection();

			foreach (FieldValue _fieldValue in fields)
			{
				// Fields with a null value are not written at all.
				if (_fieldValue.Value == null)
					continue;
				Type t = _fieldValue.Value.GetType();
				if (t.IsPrimitive ||
					t == typeof(DateTime) ||
					t == typeof(decimal))
				{
					// Primitives, DateTime and decimal carry their CLR type name as a prefix, e.g.
					// a decimal Price becomes "Decimal_Price". This lets the reader convert the
					// value back to its type.
					string tmpFieldName = t.Name + "_" + _fieldValue.FieldName;
					formater.WriteAttribute(schema, tmpFieldName, _fieldValue.Value, false);
				}
				else
					if (t == typeof(string))
					{
						formater.WriteAttribute(schema, _fieldValue.FieldName, _fieldValue.Value);
					}
					else
					{
						// Values that are neither simple types nor strings are gathered and
						// written together in the Fields node.
						_frw.Add(_fieldValue);
					}
			}

			// Nodes are written in the order the reader expects, with Packings last because the
			// reader stops after that node. Empty or null parts are skipped, and the reader then
			// keeps its defaults for them.
			if (this.ClassificatorIds.Count > 0)
				formater.WriteNode(schema, "ClassificatorIds", this.classificatorIds, false);

			if (_frw.Count > 0)
				formater.WriteNode(schema, "Fields", _frw, false);

			if (this.QuantityPolicy != null)
				formater.WriteNode(schema, "QuantityPolicy", this.quantityPolicy, false);

			// The choice between the saved important packings and the full collection is made
			// under a lock on this instance. If important packings exist, only they are written
			// and the method returns.
			lock (this)
			{
				if (importantTriePackings != null && importantTriePackings.Count != 0)
				{
					formater.WriteNode(schema, "Packings", importantTriePackings, false);
					return;
				}

				if (packings.Count > 0)
				{
					formater.WriteNode(schema, "Packings", this.packings, false);
				}
			}
		}
	}
}
