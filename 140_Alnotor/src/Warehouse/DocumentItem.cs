/*
 * Represents one line of a warehouse document: which product and packing it concerns, how much was
 * declared and how much was actually handled, where the goods are stored, and any extra expandable
 * fields. Quantity properties convert between packings by resolving the Product and Packing from
 * their ids, and comparison helpers test field values against other expandable objects. An item
 * reaches its Document through the owning DocumentItemCollection, which it uses to set the
 * modified flag, keep field indexes current, resolve bound lines by uid and rebuild cached lists.
 * Items are written through ISerializable, and are saved and loaded through the XML constructor
 * and WriteObjectData, which use matching attribute names. An import region turns temporary name,
 * marking and barcode values into product and packing ids.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Позиция в документе. Позиция описывает
	/// с каким товаром, и в каком объеме
	/// должна производиться операция пользователя.
	/// </summary>
	[EntityType(EntityTypeCode.DocumentItem_GUID)]
	[EntityBind("Alnotor.Warehouse.DocumentItem")]
	[Summary("Позиция в документе. Позиция описывает с каким товаром, и в каком объеме должна производиться операция пользователя")]
    [Guid("9c98a9a9-099c-438d-a9ff-2e53fb789767")]
    [Intellisense(true)]
	public class DocumentItem : Expandable, ISerializable, IXmlSelfSerializable, IServerHostedItem
	{
		/// <summary>
		/// Every new item starts with a fresh GUID string, so ToString, BindedLine resolution and
		/// the XML uid attribute have an identifier before any loading happens. Clone(true) and the
		/// XML constructor may replace it.
		/// </summary>
		private string uid = Guid.NewGuid().ToString();
		/// <summary>
		/// Уникальный идентификатор данной позиции
		/// </summary>
		public string Uid { get { return uid; } protected set { uid = value; } }

		/// <summary>
		/// Factory that is equivalent to the parameterless constructor, so the item is marked as
		/// created on the device.
		/// </summary>
		public static DocumentItem Create()
		{
			return new DocumentItem();
		}

		/// <summary>
		/// Items built in code count as device-created. The XML constructor does not chain to this
		/// one and sets createdBy from the stored attribute instead.
		/// </summary>
		public DocumentItem()
		{
			createdBy = CreatedBy.Device;
		}

		/// <summary>
		/// Owning collection. It stays null while the item is detached, and then IsDeclaredItem and
		/// IsCurrentItem are false, BindedLine cannot resolve a uid, and field changes do not reach
		/// any document.
		/// </summary>
		private DocumentItemCollection lines;
		/// <summary>
		///Ссылка на коллекцию, в которую входит данная позиция
		/// </summary>
		[XmlSerializable(XmlSerializationType.IndirectSerializable)]
        public DocumentItemCollection Lines => lines;

		/// <summary>
		/// Called by the collection when the item is placed in it. Only the reference is stored,
		/// and no caches are cleared here.
		/// </summary>
		internal void InternalSetDocumentLines(DocumentItemCollection lines)
		{
			if (this.lines != lines) 
			{
				this.lines = lines;
			}
		}

		/// <summary>
		/// Cached list that holds this item, kept together with indexInOwnerCollection so the
		/// item's slot can be reached without searching.
		/// </summary>
		private IList ownerCollection;
		/// <summary>
		/// Связанная коллекция в которой лежит этот экземпляр DocItem для ускорения доступа
		/// </summary>
		[XmlSerializable(XmlSerializationType.IndirectSerializable)]
		[Intellisense(false)]
		internal IList OwnerCollection { get { return ownerCollection; } }

		/// <summary>
		/// The index stays -1 until SetOwnerCollection places the item.
		/// </summary>
		private int indexInOwnerCollection = -1;
		/// <summary>
		/// Позиция в коллекции для ускорения доступа
		/// </summary>
		[XmlSerializable(XmlSerializationType.IndirectSerializable)]
		[Intellisense(false)]
		internal int IndexInOwnerCollection { get { return indexInOwnerCollection; } }

		/// <summary>
		/// Устанавливает списками в которых находится этот документ. Для ускорения работы
		/// </summary>
		/// <param name="list"></param>
		/// <param name="index"></param>
		internal void SetOwnerCollection(IList list, int index)
		{
			// Both values are stored as given, with no check that list[index] is this item, so the
			// caller must call this again whenever the item moves.
			ownerCollection = list;
			indexInOwnerCollection = index;
		}

        /// <summary>
        /// Определяет, искомый элемент явлется документ элементом.
        /// </summary>
        public bool IsDeclaredItem
        {
            get 
            {
                // A detached item is never declared. Otherwise the answer is the collection's
                // flag, so every item in one collection gives the same result.
                if (lines == null)
                    return false;
                return lines.IsDeclaredItems;
            }
        }
        /// <summary>
        /// Определяет, является ли элемент текущим документ.
        /// </summary>
        public bool IsCurrentItem
        {
            get
            {
                // Same rule as IsDeclaredItem, using the collection's current-items flag.
                if (lines == null)
                    return false;
                return lines.IsCurrentItems;
            }
        }

		/// <summary>
		/// Set to Device by the parameterless constructor and read from the createdBy attribute
		/// when loading from XML.
		/// </summary>
		private CreatedBy createdBy;
		/// <summary>
		/// Кем была создана данная позиция. На сервере, или терминале?
		/// </summary>
		[Intellisense(false)]
        public CreatedBy CreatedBy { get { return createdBy; } set { createdBy = value; } }

		/// <summary>
		/// Указывает, была ли данная позиция создана на терминале.
		/// </summary>
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
        public bool IsDeviceCreated { get { return createdBy == CreatedBy.Device; } }

		/// <summary>
		/// Resets the cached ParentCurrentItems and, through bindedLine, the cache of a directly
		/// held bound line. The BindedLine setter calls this on both the old and the new target so
		/// their lists are rebuilt on the next read.
		/// </summary>
		internal void ClearCache()
		{
            cachedParentCurrentItems = null;
            if (bindedLine != null)
                bindedLine.ClearCache();
		}
		
		/// <summary>
		/// Holds the result of the search in ParentCurrentItems until ClearCache resets it to null.
		/// </summary>
		private DocumentItemCollection cachedParentCurrentItems;
		[XmlSerializable(XmlSerializationType.IndirectSerializable)]
		/// <summary>
		/// Текущие позиции привязанные к данной декларированной позиции.
		/// </summary>
		public virtual IList ParentCurrentItems
		{
			get 
			{
                // Only declared items attached to a document get a real list. The first read
                // searches the document's CurrentItems for items bound to this one and caches the
                // result until ClearCache. Any other item receives a new empty collection on every
                // call, and that collection is not cached.
                if (this.IsDeclaredItem && this.lines.Document != null)
                {
                    if (cachedParentCurrentItems != null)
                        return cachedParentCurrentItems;

                    cachedParentCurrentItems = lines.Document.CurrentItems.FindByBindedLine(this);
                    return cachedParentCurrentItems;
                }
                else
                {
                    return new DocumentItemCollection();
                }
			}
		}

        private string productId;
        /// <summary>
        /// Идентификатор товара для которого описана данная позиция
        /// </summary>
		[LocalizedName("ProductId", "ru-RU")]
        [LocalizedName("ProductId", "")]
		[Summary("Идентификатор товара для которого описана данная позиция")]
        public string ProductId
        {
            get { return productId; }
            set
            {
                // The hook runs only when the id actually changes, so assigning the same value
                // again does nothing.
                if (productId != value)
                {
                    productId = value;
                    OnProductIdChanged();
                }
            }
        }

        protected virtual void OnProductIdChanged()
        {
        }

        private decimal declaredQuantity;
        /// <summary>
        /// Количество объявленное  в документе. Свойство заполняется при выгрузке документа из учетной системы, чтобы ограничить объем товара данного типа, с котором оперирует пользователь в документе.
        /// </summary>
		[LocalizedName("DeclaredQuantity", "ru-RU")]
        [LocalizedName("DeclaredQuantity", "")]
		[Summary("Заданное количество в позиции. Свойство заполняется при выгрузке документа из учетной системы, чтобы ограничить объем товара данного типа, с котором оперирует пользователь в документе.")]
		public decimal DeclaredQuantity
        {
            get { return declaredQuantity; }
            set
            {
                if (declaredQuantity != value)
                {
                    declaredQuantity = value;
                    OnDeclaredQuantityChanged();
                }
            }
        }

        /// <summary>
        /// Wraps any failure from GetField in an Exception. Its message is the localized "field {0}
        /// not found" text with the name inserted, and the original exception becomes the inner
        /// exception.
        /// </summary>
        internal object GetFieldEx(string fieldName)
        {
            try
            {
                return GetField(fieldName);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(LR.Get("field {0} not found"), fieldName), ex);
            }
        }

		/// <summary>
		/// Writes the value without calling OnDeclaredQuantityChanged, so no change hook fires.
		/// </summary>
		internal void InternalSetDeclaredQuantity(decimal value)
		{
			this.declaredQuantity = value;
		}
		
		/// <summary>
		/// Количество докумена, конвертированное в единицы измерения по штриход коду
		/// </summary>
		public decimal DeclaredQuantityInUnits
		{
			get
			{
				// Without a resolvable packing the raw declared value is returned. Otherwise
				// ConvertTo is called with null as the target packing.
				if (Packing == null)
					return DeclaredQuantity;
				return Packing.ConvertTo(DeclaredQuantity, null);
			}
		}
		
		/// <summary>
		/// Количество докумена, конвертированное в базовою упаковку по штриход коду
		/// </summary>
		public decimal DeclaredQuantityInBasePacking
		{
			get
			{
				// With no resolvable product the raw declared value is returned unchanged.
				// Otherwise it is converted to the product's base packing through
				// GetDeclaredQuantityInPacking.
				if (this.Product == null)
					return DeclaredQuantity;
				return GetDeclaredQuantityInPacking(Product.BasePacking);
			}
		}

        /// <summary>
        /// Short alias that returns exactly DeclaredQuantityInBasePacking.
        /// </summary>
        public decimal DeclaredQtyInBasePacking { get { return DeclaredQuantityInBasePacking; } }

        protected virtual void OnDeclaredQuantityChanged()
        {
        }

        public delegate void CurrentQuantityChangingEventHandler(object sender, EventArgs ea);

        /// <summary>
        /// The event is static, so every subscriber hears changes from every item. The item itself
        /// is passed as sender, and EventArgs.Empty carries no data.
        /// </summary>
        private void RaiseCurrentQuantityChanging()
        {
            if (CurrentQuantityChanging != null)
                CurrentQuantityChanging(this, EventArgs.Empty);
        }

        private decimal currentQuantity;
        /// <summary>
        /// Количество товара в позиции
        /// </summary>
		[LocalizedName("CurrentQuantity", "ru-RU")]
        [LocalizedName("CurrentQuantity", "")]
		[Summary("Текущее количество твоара в позиции. Показывает какое реальное количество твоара задействовано пользователем.")]
		public decimal CurrentQuantity
		{
			get { return currentQuantity; }
			set
			{
				// The incoming value is rounded before the comparison, so a value that rounds to
				// the stored one counts as no change and raises nothing.
				value = Compact.AdvancedOps.Round(value);
				if (currentQuantity != value)
				{
                    // Raised before the field is written, so handlers still read the old
                    // CurrentQuantity from the sender.
                    RaiseCurrentQuantityChanging();

					currentQuantity = value;
					OnCurrentQuantityChanged();
				}
			}
		}

		/// <summary>
		/// Конечное количество товара в позиции с автоматическим созданием позиции товара под лавной позицией.
		/// (для серийников)
		/// </summary>
		public decimal CurrentQuantityWithBinding
		{
			get { return currentQuantity; }
			set
			{
				// Unlike CurrentQuantity, this setter stores the value without rounding. The same
				// static changing event still fires first.
				if (currentQuantity != value)
				{
         			RaiseCurrentQuantityChanging();

					// chgQty is the signed difference. For example, going from 2 to 5 gives 3 and
					// going from 5 to 2 gives -3, and only that delta, not the new total, is
					// passed on to the bound line.
					decimal chgQty = value - currentQuantity;

					currentQuantity = value;
					// The bound line is adjusted only when it and both packings resolve; otherwise
					// only this item changes. The converted delta is added through the bound
					// line's CurrentQuantity setter, so it is rounded there and raises the
					// changing event again for that line.
					if (this.BindedLine != null && this.BindedLine.Packing != null && this.Packing != null)
					{
						this.BindedLine.CurrentQuantity += Packing.ConvertTo(chgQty, BindedLine.Packing);
					}

					OnCurrentQuantityChanged();
				}
			}
		}

		/// <summary>
		/// Текущее количество, конвертированное в единицы измерения по штриход коду
		/// </summary>
		public decimal CurrentQuantityInUnits
		{
			get
			{
				if (Packing == null)
					return CurrentQuantity;
				return Packing.ConvertTo(CurrentQuantity, null);
			}
		}

        /// <summary>
        /// Short alias that returns exactly CurrentQuantityInUnits.
        /// </summary>
        public decimal CurrentQtyInUnits { get { return CurrentQuantityInUnits; } }

		/// <summary>
		/// Текущее количество, конвертированное в базовую упаковку по товару
		/// </summary>
		public decimal CurrentQuantityInBasePacking
		{
			get
			{
				// Same fallback as DeclaredQuantityInBasePacking: the raw value when no product
				// resolves, otherwise a rounded conversion to the product's base packing.
				if (this.Product == null)
					return CurrentQuantity;
				return GetCurrentQuantityInPacking(Product.BasePacking);
			}
		}

        /// <summary>
        /// Short alias that returns exactly CurrentQuantityInBasePacking.
        /// </summary>
        public decimal CurrentQtyInBasePacking { get { return CurrentQuantityInBasePacking; } }

        public static event CurrentQuantityChangingEventHandler CurrentQuantityChanging;

        /// <summary>
        /// Writes the field directly: no rounding, no CurrentQuantityChanging event and no
        /// OnCurrentQuantityChanged call.
        /// </summary>
        internal void InternalSetCurrentQuantity(decimal value)
        {
            currentQuantity = value;
        }

        protected virtual void OnCurrentQuantityChanged()
        {
        }

        private string firstStorageId;
        /// <summary>
        /// Первый идентификатор позиции хранения к которой привязан товар. В качестве позиции может выступать ячейка или палета.
        /// </summary>
        public string FirstStorageId
        {
            get { return firstStorageId; }
            set
            {
                if (firstStorageId != value)
                {
                    firstStorageId = value;
                }
            }
        }

        /// <summary>
        /// Barcode of the first storage position, kept separate from its id. FirstStorage searches
        /// by id first and then by this barcode.
        /// </summary>
        private string firstStorageBarcode;
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
	    [Intellisense(false)]
        public string FirstStorageBarcode
        {
            get { return firstStorageBarcode; }
            set
            {
                firstStorageBarcode = value;
            }
        }

        private string secondStorageId;
        /// <summary>
        /// Второй идентификатор позиции хранения к которой привязан товар. В качестве позиции может выступать ячейка или палета.
        /// </summary>
        public string SecondStorageId
        {
            get { return secondStorageId; }
            set
            {
                if (secondStorageId != value)
                {
                    secondStorageId = value;
                }
            }
        }

        private string secondStorageBarcode;
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
	    [Intellisense(false)]
        public string SecondStorageBarcode
        {
            get { return secondStorageBarcode; }
            set
            {
                secondStorageBarcode = value;
            }
        }

        /// <summary>
        /// Первый идентификатор позиции хранения к которой привязан товар. В качестве позиции может выступать ячейка или палета.
        /// </summary>
        [Summary("Первый идентификатор позиции хранения к которой привязан товар. В качестве позиции может выступать ячейка или палета.")]
		[Obsolete("Свойство устарело. Пользуйтесь FirstStorageID для ID ячейки/палеты, и FirstStorageBarcode для ШК")]
		[Intellisense(false)]
        public string FirstCellId
        {
            // Legacy accessor that reads and writes the barcode field, not firstStorageId.
            get { return firstStorageBarcode; }
            set
            {
                if (firstStorageBarcode != value)
                {
                    firstStorageBarcode = value;
                }
            }
        }

        /// <summary>
        /// Второй идентификатор позиции хранения к которой привязан товар. В качестве позиции может выступать ячейка или палета.
        /// </summary>
        [LocalizedName("SecondCellId", "")]
        [Summary("Второй идентификатор позиции хранения к которой привязан товар. В качестве позиции может выступать ячейка или палета.")]
		[Obsolete("Свойство устарело. Пользуйтесь SecondStorageID для ID ячейки/палеты, и SecondStorageBarcode для ШК")]
		[Intellisense(false)]
        public string SecondCellId
        {
            // Also maps to the barcode field. A change runs OnSecondCellIdChanged.
            get { return secondStorageBarcode; }
            set
            {
                if (secondStorageBarcode != value)
                {
                    secondStorageBarcode = value;
                    OnSecondCellIdChanged();
                }
            }
        }

        protected virtual void OnFirstCellIdChanged()
        {
        }

        protected virtual void OnSecondCellIdChanged()
        {
        }

        private string packingId;
        /// <summary>
        /// Идентификатор упаковки для заданного товара. Товар задается свойством <see cref="ProductId"/>.
        /// </summary>
		[LocalizedName("PackingId", "ru-RU")]
        [LocalizedName("PackingId", "")]
		[Summary("Идентификатор упаковки для заданного товара. Товар задается свойством <see cref=\"Alnotor.Warehouse.DocumentItem.ProductId\">ProductId</see>.")]
		public string PackingId
        {
            get { return packingId; }
            set
            {
                if (packingId != value)
                {
                    packingId = value;
                    OnPackingIdChanged();
                }
            }
        }

        protected virtual void OnPackingIdChanged()
        {
        }

        /// <summary>
        /// The Pallet property also uses this value to look up a pallet.
        /// </summary>
        private string sSCC;
        /// <summary>
        /// Serial Shipping Container Code. Уникальный номер единицы хранения. Служит для идентификации конкретных экземпляров товара. Заполняется из штрихкода товара по шаблону при выполнении операции.
        /// </summary>
		[LocalizedName("SKU", "ru-RU")]
		[LocalizedName("SSCC", "")]
		[Summary("Serial shipping container code. уникальный номер единицы хранения. Служит для идентификации конкретных экземпляров товара. Заполняется из штрихкода товара по шаблону при выполнении операции.")]
		public string SSCC
		{
			get { return sSCC; }
			set
			{
				if (sSCC != value)
				{
					sSCC = value;
					OnSSCCChanged();
				}
			}
		}

		protected virtual void OnSSCCChanged()
        {
        }

        private DateTime registeredDate;

        /// <summary>
        /// Дата регистрации товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо автоматически.
        /// </summary>
        [LocalizedName("RegisteredDate", "ru-RU")]
        [LocalizedName("RegisteredDate", "")]
        [Summary("Срок годности товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо автоматически.")]
        public DateTime RegisteredDate
        {
            get
            {
                return registeredDate;
            }

            set
            {
                if (registeredDate != value)
                {
                    registeredDate = value;
                    OnRegisteredDateChanged();
                }
            }
        }

        /// <summary>
        /// Alias that forwards to RegisteredDate, so setting either property runs
        /// OnRegisteredDateChanged once on a change.
        /// </summary>
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
        public DateTime RegistrationDate { get { return RegisteredDate; } set { RegisteredDate = value; } }

        /// <summary>
        /// Plain stored number with no link to IndexInOwnerCollection. Nothing in this class
        /// assigns it.
        /// </summary>
        private int index;
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
        [Intellisense(false)]
        public int Index { get { return index; } set { index = value; } }

        protected virtual void OnRegisteredDateChanged()
        {}

        private DateTime expiredDate;

        /// <summary>
        /// Срок годности товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо ручным выбором.
        /// </summary>
        [LocalizedName("ExpiredDate", "ru-RU")]
        [LocalizedName("ExpiredDate", "")]
        [Summary("Срок годности товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо ручным выбором.")]
        public DateTime ExpiredDate
        {
            get
            {
                return expiredDate;
            }

            set
            {
                if (expiredDate != value)
                {
                    expiredDate = value;
                    OnExpiredDateChanged();
                }
            }
        }

        protected virtual void OnExpiredDateChanged()
        {}

        public override void SetField(string fieldName, object value)
        {
            // Passes preventUpdateIndex as false, so the owning collection's field index is kept
            // current by default.
            SetField(fieldName, value, false);
        }

        public override void SetField(string fieldName, object value, bool preventUpdateIndex)
        {
            // The index is updated only when allowed, when the item is attached, and when the
            // collection reports that it indexes this field name. The old value is read before the
            // write because the index needs both the old and the new key to move the item.
            bool updateIndex = !preventUpdateIndex && lines != null && lines.CheckUpdateIndex(fieldName);
            object oldValue = null;
            if (updateIndex)
                oldValue = base.GetField(fieldName);
            base.SetField(fieldName, value, preventUpdateIndex);
            if (updateIndex)
            {
                // The new value is read back rather than taken from the argument, so the index
                // receives what GetField returns after the write.
                object newValue = base.GetField(fieldName);
                lines.UpdateFieldIndex(this, fieldName, oldValue, newValue);
            }
        }


        #region ISerializable Members

        /// <summary>
        /// Null strings are left out of the SerializationInfo, while both quantities, both dates
        /// and the fields collection are always added. uid, createdBy and binding data are not
        /// written here.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (productId != null)
            {
                info.AddValue("productId", productId);
            }
            info.AddValue("declaredQuantity", declaredQuantity);
            info.AddValue("currentQuantity", currentQuantity);
            if (firstStorageBarcode != null)
            {
                info.AddValue("firstStorageBarcode", firstStorageBarcode);
            }
            if (firstStorageId != null)
            {
                info.AddValue("firstStorageId", firstStorageId);
            }
            if (packingId != null)
            {
                info.AddValue("packingId", packingId);
            }
            if (sSCC != null)
            {
                info.AddValue("sSCC", sSCC);
            }
            info.AddValue("registeredDate", registeredDate);
            info.AddValue("expiredDate", expiredDate);

            if (secondStorageBarcode != null)
            {
                info.AddValue("secondStorageBarcode", secondStorageBarcode);
            }
            if (secondStorageId != null)
            {
                info.AddValue("secondStorageId", secondStorageId);
            }

            info.AddValue("fields", fields);

        }

        #endregion

        public decimal GetDeclaredQuantityInPacking(Packing packing)
        {
            // Without a packing id, the declared value is treated as single units and divided by
            // the target's UnitsQuantity; for example, 12 / 6 = 2. With a packing id, the Packing
            // property converts it.
            if ((PackingId == null) || (PackingId == ""))
            {
                return DeclaredQuantity / packing.UnitsQuantity;
            }
            else
            {
                return Packing.ConvertTo(DeclaredQuantity, packing);
            }
        }

        /// <summary>
        /// Получает задекларированное количество заданного товара, в соответствии с указанной упаковкой.
        /// </summary>
        /// <param name="product">Товар</param>
        /// <param name="p">Упаковка</param>
        /// <returns>Количество</returns>
        public decimal GetDeclaredQuantityInPacking(Product product, Packing p)
        {
            // Items for another product contribute 0, so callers can sum this value across lines
            // of mixed products.
            if (productId != product.Id)
                return 0;
            else
                return GetDeclaredQuantityInPacking(p);
        }
        public decimal GetCurrentQuantityInPacking(Product product, Packing p)
        {
            // Same product filter as the declared overload, applied to the rounded current
            // quantity.
            if (productId != product.Id)
                return 0;
            else
                return GetCurrentQuantityInPacking(p);
        }
        public decimal GetCurrentQuantityInPacking(Packing packing)
        {
            // Rounds the converted value with the same routine the CurrentQuantity setter uses.
            return Compact.AdvancedOps.Round(GetCurrentQuantityInPackingNoRound(packing));
        }

        /// <summary>
        /// Может быть полезен для округления конвертированного текущего количества
        /// без риска первода в строку, с округлением, и обратно при необходимости
        /// парсинга из строки
        /// </summary>
        /// <param name="packing"></param>
        /// <returns></returns>
        internal decimal GetCurrentQuantityInPackingNoRound(Packing packing)
        {
            // Same rule as GetDeclaredQuantityInPacking. For example, a current quantity of 9 with
            // no packing id and a target UnitsQuantity of 3 gives 3.
            if ((PackingId == null) || (PackingId == ""))
            {
                return CurrentQuantity / packing.UnitsQuantity;
            }
            else
            {
                return Packing.ConvertTo(CurrentQuantity, packing);
            }
        }

        /// <summary>
        /// Starts false and only SetAdditionalDataLoaded changes it, always to true. Nothing in
        /// this class resets it.
        /// </summary>
        private bool _loadedAdditionalData = false;
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
        public bool IsAdditionalDataLoaded
        {
            get { return _loadedAdditionalData; }
        }

        public void SetAdditionalDataLoaded()
        {

            _loadedAdditionalData = true;
        }

        /// <summary>
        /// Текущие товар идентифицируемым свойством <see cref="ProductId"/>
        /// </summary>
        public Product Product
        {
            get
            {
                // A null or empty id means no product, and no lookup is made.
                if (string.IsNullOrEmpty(productId))
                    return null;
                
                // Lookups go through ProductsManager, which may first cache products from this
                // item. Any exception is logged and turned into null, so callers see a missing
                // product rather than an error.
                try
                {
                    //Пытаемся найти товар заданный в позиции
                    if (ProductsManager.UseProductsCacheByDocumentItem)
                        ProductsManager.CacheProductsByFirstDocumentItem(this);

                    return ProductsManager.FindByIds(productId, packingId);
                }
                catch (Exception errors) 
                {
                    Log.Write(errors);
                    return null; 
                }
            }
            set
            {
                // Null clears the id to an empty string, not to null; the getter treats both as no
                // product.
                if (value == null)
                {
                    this.ProductId = "";
                }
                else
                {
                    this.ProductId = value.Id;
                }
            }
        }

        /// <summary>
        /// Упаковка товара, заданного в поле <see cref="ProductId"/>.
        /// </summary>
        public Packing Packing
        {
            get
            {
                // A packing needs both an id and a resolvable product, so a missing product gives
                // null even when packingId is set.
                if (string.IsNullOrEmpty(packingId))
                    return null;

				Product product = Product;
				if (product == null)
					return null;

                Packing rezPacking = product.Packings.FindById(PackingId);
				// An id not found among the product's packings yields a new Packing with
				// UnitsQuantity 1 instead of null, so conversions still have an object to call.
				if (rezPacking == null)
				{
					rezPacking = new Packing();
					rezPacking.UnitsQuantity = 1;
				}
            	return rezPacking;
            }
            set
            {
                if (value == null)
                {
                    this.PackingId = "";
                }
                else
                {
                    this.PackingId = value.Id;
                }
            }
        }


        /// <summary>
        /// Первая позиция хранения привязанная к данной позиции
        /// </summary>
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
        public object FirstStorage
        {
            get
            {
                // Null is returned straight away only when both id and barcode are empty.
                // Otherwise the search tries cells by id, then cells by barcode, then pallets by
                // id, then pallets by barcode, and returns the first hit or null.
                if (string.IsNullOrEmpty(firstStorageId) && string.IsNullOrEmpty(firstStorageBarcode))
                    return null;

                Cell rezCell = Compact.AdvancedOps.FindCell(firstStorageId);
                if (rezCell == null)
                    rezCell = Compact.AdvancedOps.FindCell(firstStorageBarcode);

                if (rezCell != null)
                    return rezCell;
                
                Pallet rezPallet = Compact.AdvancedOps.FindPallet(firstStorageId);
                if (rezPallet == null)
                    rezPallet = Compact.AdvancedOps.FindPallet(firstStorageBarcode);

                return rezPallet;
            }
            set
            {
                // Null clears both id and barcode to empty strings. A Cell stores its Id and a
                // Pallet stores its Barcode, both into firstStorageId only; the barcode field
                // keeps its old value, and any other object type is ignored.
                if (value == null)
                {
                    this.firstStorageId = "";
                    this.firstStorageBarcode = "";
                }
                else if (value is Cell)
                {
                    this.firstStorageId = (value as Cell).Id;
                }
                else if (value is Pallet)
                {
                    this.firstStorageId = (value as Pallet).Barcode;
                }
            }
        }

        /// <summary>
        /// Вторая позиция хранения привязанная к данной позиции
        /// </summary>
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
        public object SecondStorage
        {
            // Same search order and setter rules as FirstStorage, applied to the second storage
            // fields.
            get
            {
                if (string.IsNullOrEmpty(secondStorageId) && string.IsNullOrEmpty(secondStorageBarcode))
                    return null;

                Cell rezCell = Compact.AdvancedOps.FindCell(secondStorageId);
                if (rezCell == null)
                    rezCell = Compact.AdvancedOps.FindCell(secondStorageBarcode);
                
                if (rezCell != null)
                    return rezCell;

                Pallet rezPallet = Compact.AdvancedOps.FindPallet(secondStorageId);
                if (rezPallet == null)
                    rezPallet = Compact.AdvancedOps.FindPallet(secondStorageBarcode);

                return rezPallet;
            }
            set
            {
                if (value == null)
                {
                    this.secondStorageId = "";
                    this.secondStorageBarcode = "";
                }
                else if (value is Cell)
                {
                    this.secondStorageId = (value as Cell).Id;
                }
                else if (value is Pallet)
                {
                    this.secondStorageId = (value as Pallet).Barcode;
                }
            }
        }

        /// <summary>
        /// Палета задаваемая в поле <see cref="SSCC"/>
        /// </summary>
        [XmlSerializable(XmlSerializationType.IndirectSerializable)]
        public Pallet Pallet
        {
            get
            {
                // A null or empty SSCC gives null without a lookup. Otherwise the SSCC is looked
                // up as a pallet barcode, which may also give null.
                if (sSCC == null || sSCC == string.Empty)
                    return null;

                Pallet rezPallet = Compact.AdvancedOps.FindPallet(sSCC);
                return rezPallet;
            }
            set
            {
                // Null clears SSCC to an empty string. A pallet stores its Barcode through the
                // SSCC setter, so OnSSCCChanged runs.
                if (value == null)
                {
                    this.SSCC = "";
                }
                else
                {
                    this.SSCC = value.Barcode;
                }
            }
        }


        /// <summary>
        /// Задан
        /// </summary>
        public string DeclaredQuantityString
        {
            get
            {
                // When the product cannot be resolved, the localized "product receipt error" text
                // is returned instead of a quantity. A product without a QuantityPolicy uses the
                // GetQuantityString overload that takes only the packing.
                Product product = Product;
                if (product == null)
                    return LR.Get("product receipt error");

				if (product.QuantityPolicy == null)
					return Compact.AdvancedOps.GetQuantityString(Packing, this.declaredQuantity);
				return Compact.AdvancedOps.GetQuantityString(Product, Packing, this.declaredQuantity);
			}
        }

        public string CurrentQuantityString
        {
            get
            {
                // Same rules as DeclaredQuantityString, applied to currentQuantity.
                Product product = Product;
                if (product == null)
                    return LR.Get("product receipt error");

				if (product.QuantityPolicy == null)
					return Compact.AdvancedOps.GetQuantityString(Packing, this.currentQuantity);
				return Compact.AdvancedOps.GetQuantityString(Product, Packing, this.currentQuantity);
			}
        }

        /// <summary>
        /// Разница между текущим количеством и заданным. Определяет перегруз.
        /// </summary>
        public decimal Overload
        {
            // The result is signed. With a declared 10, a current 12 gives 2 and a current 8 gives
            // -2, so a negative value means a shortfall.
            get { return CurrentQuantity - DeclaredQuantity; }
        }

        /// <summary>
        /// Разница между заданным количеством и текущим. Определяет недогруз.
        /// </summary>
        public decimal Underload
        {
            // Mirror of Overload: declared 10 and current 8 give 2. It has the same value as
            // RemainsQuantity.
            get { return DeclaredQuantity - CurrentQuantity; }
        }

        /// <summary>
        /// Определяет, есть ли недогруз, или перегруз.
        /// </summary>
        public bool UnderloadedOrOverloaded
        {
            get
            {
                // Uses decimal equality, which ignores scale, so 10 and 10.00 count as equal.
                return (CurrentQuantity != DeclaredQuantity);
            }
        }

        /// <summary>
        /// Определяет, завершена ли данная позиция. Завершена, то есть 
        /// не нужно выполонять операций, сохраняющих возможность редактирования,
        /// с текущим и заданным количеством.
        /// </summary>
        public bool Completed
        {
            get
            {
                // Any surplus counts as complete. With a declared 10, a current 10 or 12 gives
                // true, and a declared quantity of 0 makes the line complete from the start.
                if (this.CurrentQuantity >= this.DeclaredQuantity)
                    return true;
                else return false;
            }
        }

        public override string ToString()
        {
            // Any non-empty uid yields a compact key made of "itemuid" plus the uid with hyphens
            // turned into underscores; for example, "ab-cd" becomes "itemuidab_cd". The brace
            // listing below is reached only when uid is null or empty.
            if (!string.IsNullOrEmpty(uid))
            {
                return "itemuid" + uid.Replace('-', '_');
            }

            // Empty strings and MinValue dates are left out, while both quantities are always
            // listed. Dates use the dd/MM/yyyy pattern, and each extra field is appended as name=
            // 'value' or name= null.
            var items = new System.Collections.ArrayList();
            if (firstStorageId != null && firstStorageId.Length > 0) items.Add("FIrstStorageId= '" + firstStorageId + "'");
            if (firstStorageBarcode != null && firstStorageBarcode.Length > 0) items.Add("FirstStorageBarcode= '" + firstStorageBarcode + "'");
            if (secondStorageId != null && secondStorageId.Length > 0) items.Add("SecondStotrageId= '" + secondStorageId + "'");
            if (secondStorageBarcode != null && secondStorageBarcode.Length > 0) items.Add("SecondStotrageBarcode= '" + secondStorageBarcode + "'");
            if (sSCC != null && sSCC.Length > 0) items.Add("SSCC= '" + sSCC + "'");
            if (productId != null && productId.Length > 0) items.Add("ProductId= '" + productId + "'");
            if (packingId != null && packingId.Length > 0) items.Add("PackingId= '" + packingId + "'");
            items.Add("CurrentQuantity= '" + currentQuantity + "'");
            items.Add("DeclaredQuantity= '"+ declaredQuantity + "'");
            if (registeredDate != System.DateTime.MinValue) items.Add("RegisteredDate= '" + registeredDate.ToString("dd/MM/yyyy") + "'");
            if (expiredDate != System.DateTime.MinValue) items.Add("ExpiredDate= '" + expiredDate.ToString("dd/MM/yyyy") + "'");

            foreach (FieldValue value in fields)
            {
                if (value.value == null)
                {
                    items.Add(value.FieldName + "= null");
                }
                else
                {
                    items.Add( value.FieldName + "= '" + value.value + "'"); 
                }                
            }

            // Entries are joined with "; " inside braces; for example {ProductId= 'P';
            // CurrentQuantity= '1'; DeclaredQuantity= '2'}.
            return '{' + string.Join("; ", items.ToArray(typeof(string)) as string[]) + '}';
        }

        public DocumentItem Clone()
        {
            // The parameterless overload always gives the copy a new uid.
            return Clone(true);
        }

        public DocumentItem Clone(bool createNewUID)
        {
            // The new item starts as device-created from the constructor. CopyTo does not carry
            // createdBy, the collection links, the index or lastEditBy, so the clone is detached.
            DocumentItem rtn = new DocumentItem();
            this.CopyTo(rtn);

            // With createNewUID false, the copy keeps the uid that CopyTo gave it, so both items
            // share one uid.
            if (createNewUID)
                rtn.uid = System.Guid.NewGuid().ToString();
            
            return rtn;
        }

		public void CopyTo(DocumentItem item)
		{
			// Private fields are copied directly, so no change hooks or events fire on the target.
			// The exception is BindedLine, which goes through both property accessors; that clears
			// the caches of the old and new bound lines and stores either a uid or a direct
			// reference.
			item.uid = uid;
		    item.currentQuantity = currentQuantity;
		    item.declaredQuantity = declaredQuantity;
		    item.expiredDate = expiredDate;
		    item.registeredDate = registeredDate;
		    item.sSCC = sSCC;
			item.BindedLine = BindedLine;

            item.firstStorageId = firstStorageId;
            item.firstStorageBarcode = firstStorageBarcode;
            item.secondStorageId = secondStorageId;
            item.secondStorageBarcode = secondStorageBarcode;
			
			item.packingId = packingId;
		    item.productId = productId;

            // The target's extra fields are replaced, and each FieldValue is cloned rather than
            // shared with the source.
            item.fields.Clear();
            foreach (FieldValue value in fields)
            {
                item.fields.Add(value.Clone());
            }            
		}

        public static DocumentItem Create(PackedProduct packedProduct, DocumentType docType)
        {
            // Values go through the public setters, so change hooks run, CurrentQuantity is
            // rounded and the static changing event fires.
            DocumentItem di = new DocumentItem();

            di.ProductId = packedProduct.Product.Id;
            di.PackingId = packedProduct.Packing.Id;
            di.RegisteredDate = packedProduct.RegistrationDate;
            di.SSCC = packedProduct.SSCC;
            di.ExpiredDate = packedProduct.ExpiredDate;
            di.CurrentQuantity = packedProduct.Quantity;

            // Only extra fields whose name is a column of docType are copied; the other fields of
            // the packed product are dropped.
            foreach (FieldValue value in packedProduct.Fields)
            {
                if (docType.Columns.FindByFieldName(value.FieldName) != null) di.Fields.Add(value.Clone());
            }

            return di;
        }

        /// <summary>
        /// Недогруз добряющий до декларированного количества
        /// </summary>
        public decimal RemainsQuantity
        {
            // Same value as Underload. It is negative when more than the declared quantity has
            // been handled.
            get { return (declaredQuantity - currentQuantity); }
        }

		/// <summary>
		/// УИД позиции связанной по общей партии
		/// </summary>
		[Intellisense(false)]
		public string BindedLineUid { get { return bindedLineUid; } set { bindedLineUid = value; } }

		/// <summary>
		/// An empty string, not null, means no binding by uid.
		/// </summary>
		protected string bindedLineUid = "";

		private DocumentItem bindedLine;

		/// <summary>
		/// Позиция связанная по общей партии
		/// </summary>
		public virtual DocumentItem BindedLine
		{
			get
			{
				// A stored uid is resolved against the document's DeclaredItems on each read, so
				// the result follows that collection. When there is no uid, no document or no
				// match, the directly held reference is returned instead, and that may be null.
				if (string.IsNullOrEmpty(bindedLineUid) || this.Lines == null || this.Lines.Document == null)
					return bindedLine;

				DocumentItem res = this.Lines.Document.DeclaredItems.FindByUid(bindedLineUid);

				if (res == null)
					return bindedLine;
				
				return res;
			}

			set
			{
				// The previously bound line's cache is cleared on every path, by uid or direct.
				DocumentItem oldLine = BindedLine;
				if (oldLine != null)
					oldLine.ClearCache();

				// The new line's cache is cleared as well, so its ParentCurrentItems includes this
				// item on the next read.
				if (value != null)
				{
					value.ClearCache();

					// A line without a uid cannot be found again by uid, so it is held directly
					// and any stored uid is cleared. A line with a uid is stored only by that uid
					// and the direct reference is dropped, so reading BindedLine while detached
					// then returns null.
					if (string.IsNullOrEmpty(value.uid))
					{
						if (bindedLine != null)
							bindedLine.ClearCache();

						bindedLine = value;
						this.bindedLineUid = "";
						return;
					}
					else
					{
						bindedLineUid = value.uid;
						bindedLine = null;
					}
				}
				else
				{
					// Null removes both the uid and the direct form of the binding.
					bindedLineUid = "";
					bindedLine = null;
				}
			}
		}

		private DocumentType GetDocumentType()
		{
			DocumentType dt = null;
			// The active session's document type wins when it is set and is not
			// DocumentType.Empty. Otherwise the type is found by the owning document's type name,
			// and the result is null when neither source is available.
			if (Compact.ActionSession.ActiveSession != null
				&& Compact.ActionSession.ActiveSession.DocumentType != null
				&& Compact.ActionSession.ActiveSession.DocumentType != DocumentType.Empty)
			{
				dt = Compact.ActionSession.ActiveSession.DocumentType;
			}
			else if (lines != null && lines.Document != null)
			{
				Document doc = lines.Document;
				dt = Environment.DocumentTypes.FindByName(doc.DocumentTypeName);
			}

			return dt;
		}

		[Intellisense(false)]
		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			// A column of the document type takes priority over the base field info. The base
			// answer is used when there is no type or no matching column.
			DocumentType dt = GetDocumentType();
			if (dt == null)
				return base.GetAssociatedFieldInfo(fieldName);

			FieldInfo info = dt.Columns.FindByFieldName(fieldName);
			if (info != null)
				return info;

			return base.GetAssociatedFieldInfo(fieldName);
		}

		[Intellisense(false)]
		public override FieldGroup GetAssociatedFieldGroup(string groupName)
		{
			DocumentType dt = GetDocumentType();
			if (dt == null)
				return base.GetAssociatedFieldGroup(groupName);

			// Same priority as GetAssociatedFieldInfo: a group from the document type's columns
			// first, then the base lookup.
			FieldGroup group = GetFieldGroup(groupName, dt.Columns);
			if (group != null)
				return group;

			return base.GetAssociatedFieldGroup(groupName);
		}

		[Intellisense(false)]
		public override object GetField(string fieldName)
		{
			// Names are matched case-insensitively, so "PRODUCTID" and "productId" both return the
			// raw id. "product" and "packing" return resolved objects, which may be null, and
			// every other name goes to the base lookup.
			switch (fieldName.ToLowerInvariant()) 
			{
				case "productid":
					return productId;
				case "product":
					return this.Product;
				case "packingid":
					return packingId;
				case "packing":
					return this.Packing;
			};
			return base.GetField(fieldName);
		}

		protected override void OnFieldSetted(string fieldName, object value)
		{
			// Any field set marks the owning document as modified; a detached item changes nothing
			// else.
			if (lines != null && lines.Document != null)
			{
				lines.Document.Modified = true;
			}
		}

		[Intellisense(false)]
		public bool CompareAllFields(IExpandable obj, DocumentType docType)
		{
			// Only fields present on obj are checked, and with a docType only those that are its
			// columns. Fields that exist only on this item are ignored.
			foreach (FieldValue value in obj.Fields)
			{
				if (docType == null || docType.Columns.FindByFieldName(value.FieldName) != null)
				{
					object currVal = GetField(value.FieldName);
					// A null value here matches a null or empty-text value there; for example,
					// null against "" passes, while null against "A" fails.
					if (currVal == null)
					{
						if (value.Value == null || string.IsNullOrEmpty(value.Value.ToString()))
							continue;
						return false;
					}

					// Equals compares type as well as value, so a boxed decimal 1 and a boxed int
					// 1 count as different.
					if (!currVal.Equals(value.Value))
						return false;
				}
			}
			return true;
		}

		[Intellisense(false)]
		public bool CompareFields(StringCollection comparingFieldNames, IExpandable obj, DocumentType docType)
		{
			// A null or empty name list falls back to comparing all fields.
			if (comparingFieldNames == null || comparingFieldNames.Count == 0)
				return CompareAllFields(obj, docType);

			foreach (string fieldName in comparingFieldNames)
			{
				// These names are skipped by exact, case-sensitive match, so storage positions and
				// SSCC never affect the result, while a differently cased name such as "sscc" is
				// still compared.
				if (fieldName == "FirstCellId"
					|| fieldName == "FirstStorage" || fieldName == "FirstStorageBarcode"
					|| fieldName == "SecondCellId"
					|| fieldName == "SecondStorage" || fieldName == "SecondStorageBarcode"
					|| fieldName == "SSCC")
					continue;

				object currVal = GetField(fieldName);
				object objVal = obj.GetField(fieldName);

				if (currVal == null)
				{
					// Same null rule as CompareAllFields. It applies in one direction only: a
					// value here with null there fails through Equals.
					if (objVal == null || string.IsNullOrEmpty(objVal.ToString()))
						continue;
					return false;
				}

				if (!currVal.Equals(objVal))
					return false;
			}
			
			return true;
		}

		#region IXmlSelfSerializable Members

		[Intellisense(false)]
		public DocumentItem(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// A fresh uid is prepared first, so a missing uid attribute still leaves a unique
			// value.
			Guid guid = Guid.NewGuid();
			uid = guid.ToString();
			
			indexInOwnerCollection = -1;
			bindedLineUid = "";

			uid = formater.ReadAttribute(schema, "uid") ?? uid;
			productId = formater.ReadAttribute(schema, "productId");
			packingId = formater.ReadAttribute(schema, "packingId");
			// Unlike the storage and date reads below, these reads have no try block, so any
			// exception they raise leaves the constructor.
			currentQuantity = Convertion.ToDecimal(formater.ReadAttribute(schema, "currentQuantity"));
			declaredQuantity = Convertion.ToDecimal(formater.ReadAttribute(schema, "declaredQuantity"));
            
            string firstCellID = null;
		    string firstStorageID = null;
		    string firstStorageBarcode = null;
            // Each read is wrapped, so a failure leaves that value null.
            try { firstCellID = formater.ReadAttribute(schema, "firstCellId"); } catch { }
            try { firstStorageID = formater.ReadAttribute(schema, "firstStorageId"); } catch { }
            try { firstStorageBarcode = formater.ReadAttribute(schema, "firstStorageBarcode"); } catch { }
            // The newer id and barcode attributes win over the legacy firstCellId. When only a
            // barcode is present it also becomes the id, and a legacy value fills both; for
            // example, barcode "B" with no id stores id "B" and barcode "B".
            if (!string.IsNullOrEmpty(firstStorageID) || !string.IsNullOrEmpty(firstStorageBarcode))
            {
                this.firstStorageId = firstStorageID;
                this.firstStorageBarcode = firstStorageBarcode;
                if (string.IsNullOrEmpty(this.firstStorageId))
                    this.firstStorageId = this.firstStorageBarcode;
            }
            else if (!string.IsNullOrEmpty(firstCellID))
            {
                this.firstStorageId = firstCellID;
                this.firstStorageBarcode = firstCellID;
            }

            string secondCellID = null;
            string secondStorageID = null;
            string secondStorageBarcode = null;
            try { secondCellID = formater.ReadAttribute(schema, "secondCellId"); }
            catch { }
            try { secondStorageID = formater.ReadAttribute(schema, "secondStorageId"); }
            catch { }
            try { secondStorageBarcode = formater.ReadAttribute(schema, "secondStorageBarcode"); }
            catch { }
            // Same precedence as for the first storage position, using the second-position
            // attributes.
            if (!string.IsNullOrEmpty(secondStorageID) || !string.IsNullOrEmpty(secondStorageBarcode))
            {
                this.secondStorageId = secondStorageID;
                this.secondStorageBarcode = secondStorageBarcode;
                if (string.IsNullOrEmpty(this.secondStorageId))
                    this.secondStorageId = this.secondStorageBarcode;
            }
            else if (!string.IsNullOrEmpty(secondCellID))
            {
                this.secondStorageId = secondCellID;
                this.secondStorageBarcode = secondCellID;
            }

		    this.sSCC = formater.ReadAttribute(schema, "sSCC");
            
            // Dates are converted only when present. An empty or unconvertible value leaves
            // DateTime.MinValue, which WriteObjectData then omits.
            try
            {
                var dt = formater.ReadAttribute(schema, "registeredDate");
                if (!string.IsNullOrEmpty(dt))
                    registeredDate = (DateTime) Convertion.Convert(dt, typeof (DateTime));
            }
            catch
            {
            }
            try
            {
                var dt = formater.ReadAttribute(schema, "expiredDate");
                if (!string.IsNullOrEmpty(dt))
                    expiredDate = (DateTime) Convertion.Convert(dt, typeof (DateTime));
            }
            catch
            {
            }

			var blInclude = false;
			// A stored blUid means the binding was saved by uid, so the nested BindedLine node is
			// not read.
			this.bindedLineUid = formater.ReadAttribute(schema, "blUid");
			if (!string.IsNullOrEmpty(this.bindedLineUid))
			{
				blInclude = true;
			}

			// A missing attribute means Unknown, which matches WriteObjectData omitting Unknown.
			// An unparsable value is ignored and leaves the field at its type default.
			var createdBy = formater.ReadAttribute(schema, "createdBy");
			if (!string.IsNullOrEmpty(createdBy))
			{
				try
				{
					this.createdBy = (CreatedBy)Convertion.ConvertEnumFromString(createdBy, typeof(CreatedBy));
				}
				catch
				{
				}
			}
			else
			{
				this.createdBy = CreatedBy.Unknown;
			}

            // uid is empty here only when the attribute itself was empty, because the fallback is
            // a fresh GUID.
            if (!string.IsNullOrEmpty(uid))
            {
                this.lastEditBy = formater.ReadAttribute(schema, "lastEditBy");
            }
            
			if (!blInclude)
			{
				try
				{
					// Out-of-memory and format errors propagate. Any other failure while reading
					// the nested line leaves bindedLine null.
					bindedLine = formater.ReadNode(this, schema, "BindedLine") as DocumentItem;
				}
				catch (OutOfMemoryException)
				{
                    throw;
				}
				catch (FormatException)
				{
                    throw;
				}
				catch (Exception )
				{
				}
			}

			// A missing Fields node gives an empty collection, so fields is never null after
			// loading.
			fields = formater.ReadNode(this, schema, "Fields") as FieldValueCollection;
			if (fields == null)
				fields = new FieldValueCollection();

			// Document.OnLoadingUpdate is called once for each loaded item.
			Document.OnLoadingUpdate();
		}

		[Intellisense(false)]
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			//здесь нужна UID позиция, чтобы можно было указать на BindedLine
			if (!string.IsNullOrEmpty(uid))
				formater.WriteAttribute(schema, "uid", uid);

			// These attribute names match the ones the XML constructor reads. The legacy
			// firstCellId and secondCellId attributes are not written.
			formater.WriteAttribute(schema, "productId", productId);
			formater.WriteAttribute(schema, "packingId", packingId);
			formater.WriteAttribute(schema, "currentQuantity", currentQuantity);
			formater.WriteAttribute(schema, "declaredQuantity", declaredQuantity);
            
            formater.WriteAttribute(schema, "firstStorageId", firstStorageId);
            formater.WriteAttribute(schema, "firstStorageBarcode", firstStorageBarcode);
            formater.WriteAttribute(schema, "secondStorageId", secondStorageId);
            formater.WriteAttribute(schema, "secondStorageBarcode", secondStorageBarcode);

			formater.WriteAttribute(schema, "sSCC", sSCC);
            
            // MinValue dates are skipped, and the reader leaves absent dates at MinValue.
            if (registeredDate != DateTime.MinValue)
			    formater.WriteAttribute(schema, "registeredDate", registeredDate);
            if (expiredDate != DateTime.MinValue)
			    formater.WriteAttribute(schema, "expiredDate", expiredDate);



			var blInclude = false;
			// A uid binding is written as blUid. Only when there is none is a directly held bound
			// line written in full as a nested node, so at most one of the two forms appears.
			if (!string.IsNullOrEmpty(this.bindedLineUid))
			{
				formater.WriteAttribute(schema, "blUid", this.bindedLineUid);
				blInclude = true;
			}

			// Unknown is not written, since a missing attribute is read back as Unknown.
			if (this.createdBy != CreatedBy.Unknown)
			{
				formater.WriteAttribute(schema, "createdBy", this.createdBy);
			}

			if (!blInclude && bindedLine != null)
				formater.WriteNode(schema, "BindedLine", bindedLine);
			
			formater.WriteNode(schema, "Fields", fields);
			
			// Document.IncreaseSavedLines is called once for each written item.
			Document.IncreaseSavedLines();
		}

		#endregion

        /// <summary>
        /// Assigned only by the XML constructor; the property has no setter.
        /// </summary>
        private string lastEditBy;
        public string LastEditBy { get { return lastEditBy; } }

        #region Поля необходимые для импорта документа

        private string productName;
        public string ProductName
        {
            get 
            {
                // An import value, when set, overrides the name of the resolved product. An item
                // with neither gives an empty string.
                if (!string.IsNullOrEmpty(productName))
                    return productName;

                Product product = Product;
                if (product != null)
                    return product.Name;

                return string.Empty;
            }
            set { productName = value; }
        }
        private PackedProduct FeelPack(Product product)
        {
            // Wraps the product with a null packing, so FillByProductName never sets packingId
            // through this path.
            PackedProduct pp = new PackedProduct(product, null);
            return pp;
        }
        PackedProduct GetPackedProductByName(string name)
        {
            // The first match wins when several products share the name.
            var prod = ProductsBook.Products.FindByName(name);
            if (prod.Count > 0)
                return FeelPack(prod[0]);
            else
                return null;
        }

        /// <summary>
        /// метод ссобственно заполнения
        /// </summary>
        [Intellisense(false)]
        public void FillByProductName()
        {
            // The fill methods do nothing once a product id is known, so only the first successful
            // one in FillByVirtualProductPackingFields takes effect. They assign fields directly
            // and bypass the ProductId and PackingId change hooks.
            if (!string.IsNullOrEmpty(this.productId))
                return;

            if (!string.IsNullOrEmpty(this.productName))
            {
                var pp = GetPackedProductByName(this.productName);
                if (pp != null)
                {
                    if (pp.Product != null)
                        this.productId = pp.Product.Id;
                    if (pp.Packing != null)
                        this.packingId = pp.Packing.Id;
                }
            }
        }

        private string productMarking;
        public string ProductMarking
        {
            get
            {
                // An import value overrides the marking of the resolved product; with neither, an
                // empty string is returned.
                if (!string.IsNullOrEmpty(productMarking))
                    return productMarking;

                Product product = Product;
                if (product != null)
                    return product.Marking;

                return string.Empty;
            }
            set { productMarking = value; }
        }
        Product GetProductByMarking(string marking)
        {
            // The first product with the marking wins, and only its product id is used; the
            // packing id is left unchanged.
            var prods = ProductsBook.Products.FindByMarking(marking);
            if (prods.Count > 0)
                return prods[0];
            else
                return null;
        }

        /// <summary>
        /// метод собственно заполнения
        /// </summary>
        [Intellisense(false)]
        public void FillByProductMarking()
        {
            if (!string.IsNullOrEmpty(this.productId))
                return;

            if (!string.IsNullOrEmpty(this.productMarking))
            {
                var prod = GetProductByMarking(this.productMarking);
                if (prod != null)
                    this.productId = prod.Id;
            }
        }

        private string productBarcode;
        public string ProductBarcode
        {
            get
            {
                // Priority is the import value, then the resolved packing's barcode when it is
                // non-empty, then the product's barcode, and finally an empty string.
                if (!string.IsNullOrEmpty(productBarcode))
                    return productBarcode;

                Packing packing = Packing;
                if (packing != null && !string.IsNullOrEmpty(packing.Barcode))
                    return packing.Barcode;

                Product product = Product;
                if (product != null)
                    return product.Barcode;

                return string.Empty;
            }
            set { productBarcode = value; }
        }
        [Intellisense(false)]
        public void FillByProductBarcode()
        {
            if (!string.IsNullOrEmpty(this.productId))
                return;

            if (!string.IsNullOrEmpty(this.productBarcode))
            {
                // A single barcode match may set both the product and the packing id.
                var pp = GetPackedProductByBarcode(this.productBarcode);
                if (pp != null)
                {
                    if (pp.Product != null)
                        this.productId = pp.Product.Id;
                    if (pp.Packing != null)
                        this.packingId = pp.Packing.Id;
                }
            }
        }
        private PackedProduct GetPackedProductByBarcode(string barcode)
        {
            // The first entry found by packing barcode wins.
            var barcodes = ProductsBook.Products.FindByPackingBarcode(barcode);
            if (barcodes.Count > 0)
                return barcodes[0];
            else
                return null;
        }

        private string packingName;
        public string PackingName
        {
            get
            {
                // An import value overrides the name of the resolved packing.
                if (!string.IsNullOrEmpty(packingName))
                    return packingName;

                Packing packing = Packing;
                if (packing != null)
                    return packing.Name;

                return string.Empty;
            }
            set { packingName = value; }
        }

        private double packingUnitsQuantity;
        public double PackingUnitsQuantity
        {
            get
            {
                // Zero counts as not set, so an imported 0 falls through to the resolved packing's
                // UnitsQuantity.
                if (packingUnitsQuantity != 0)
                    return packingUnitsQuantity;

                Packing packing = Packing;
                if (packing != null)
                    return Convert.ToDouble(packing.UnitsQuantity);

                return 0;
            }
            set { packingUnitsQuantity = value; }
        }

        [Intellisense(false)]
        public void FillByPackingName()
        {
            // Needs a known product and no packing id. An unknown product or packing name stores
            // an empty string, which still counts as no packing.
            if (!string.IsNullOrEmpty(this.packingId))
                return;
            if (!string.IsNullOrEmpty(this.productId) && !string.IsNullOrEmpty(packingName))
            {
                this.packingId = GetPackingIdByName(this.productId, this.packingName);
            }
        }
        private Product GetProductById(string id)
        {
            return ProductsBook.Products.FindById(id);
        }
        private string GetPackingIdByName(string productId, string packingName)
        {
            // Returns an empty string, not null, when the product or the named packing is missing;
            // with several matches, the first one wins.
            string result = string.Empty;
            var product = GetProductById(productId);
            if (product != null)
            {
                var packings = product.Packings.FindByName(packingName);
                if (packings.Count != 0)
                    result = packings[0].Id;
            }
            return result;
        }
        /// <summary> 
        /// Заполнение, нужно вызывать после заполнения воркером виртуальных полей. 
        /// <param name="clear">
        /// если этот параметр (clear) задан как true, то после заполнения будет произведена очиска 
        /// </param>
        /// </summary>
        [Intellisense(false)]
        public void FillByVirtualProductPackingFields(bool clear)
        {
            // The order gives the barcode priority: it runs first and can set both ids, after
            // which marking and name do nothing. Then the packing name is tried, and if a product
            // is known but still has no packing, the product's base packing id is used.
            FillByProductBarcode();
            FillByProductMarking();
            FillByProductName();
            FillByPackingName();
            if (!string.IsNullOrEmpty(this.productId) && string.IsNullOrEmpty(this.packingId))
            {
                if (this.Product != null)
                    this.packingId = this.Product.BasePackingId;
            }
            if( clear)
                ClearVirtualProductPackingFields();
        }

        /// <summary>
        /// Очистка временно сохраненных плявок, нужно вызывать, после окончания разбора импорта документа
        /// </summary>
        [Intellisense(false)]
        public void ClearVirtualProductPackingFields()
        {
            // Resets all four import values to null, so their getters fall back to the resolved
            // product and packing.
            this.productBarcode = null;
            this.productMarking = null;
            this.productName = null;
            this.packingName = null;
        }

        /// <summary>
        /// метод возвращает true если значения временных полей ProductMarking, ProductBarcode, ProductName, PackingName пусты 
        /// </summary>
        /// <returns></returns>
        [Intellisense(false)]
        public bool IsEmptyVirtualProductPackingFields()
        {
            // Checks the same four import values that ClearVirtualProductPackingFields resets; an
            // empty string counts as empty.
            return (string.IsNullOrEmpty(this.productBarcode) && string.IsNullOrEmpty(this.productMarking) && string.IsNullOrEmpty(this.productName) && string.IsNullOrEmpty(packingName));
        }
        #endregion
    }
}
