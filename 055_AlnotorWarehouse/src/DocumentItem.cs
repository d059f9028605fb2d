namespace Alnotor.Warehouse
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization;
	using Alnotor.Common.API;
	using Alnotor.DataCollection;
	using Alnotor.DataCollection.Xml;

    /// <summary>
	/// Позиция в документе. Позиция описывает с каким товаром, и в каком объеме должна производиться операция пользователя
	/// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.DocumentItem")]
    [Guid("9c98a9a9-099c-438d-a9ff-2e53fb789767")]
    [EntityType(EntityTypeCode.ListItem)]
    [EntityBind("Alnotor.Warehouse.DocumentItem")]
    [Summary("Позиция в документе. Позиция описывает с каким товаром, и в каком объеме должна производиться операция пользователя", "")]
    public class DocumentItem : Expandable, ISerializable, IXmlSelfSerializable, IServerHostedItem
    {
        string uid = "";

        /// <summary>
        /// Создает позицию документа с новым уникальным идентификатором.
        /// </summary>
        public DocumentItem()
        {
            CreateGuid();
        }

        /// <summary>
        /// Уникальный идентификатор позиции
        /// </summary>
        public string Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        private DocumentItemCollection lines;
        /// <summary>
        /// Коллекция строк, которой принадлежит документ. Если строка не принадлежит документу -  "свойство = null". 
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        [XmlSerializable]
        public DocumentItemCollection Lines
        {
            get { return lines; } 
        }

        internal void InternalSetDocumentLines(DocumentItemCollection lines)
        {
            // Reassigning the owner collection does not clear an existing uid, because CreateGuid
            // only generates one when uid is empty.
            if (this.lines != lines)
                this.lines = lines;

            // Items placed in a server-hosted document must have a uid so that edit info (see
            // LastEditBy) can be keyed by it.
            if (this.lines != null &&
                this.lines.Document != null &&
                this.lines.Document.ServerHosted)
                this.CreateGuid();
        }

        /// <summary>
        /// Свойство показывает, принадлежит ли данный документ заданным строкам (Declared Lines)
        /// </summary>
        public bool IsDeclaredItem
        {
            get
            {
                if (lines == null)
                    return false;
                else
                    return lines.IsDeclaredItems;
            }
        }

        /// <summary>
        /// Свойство показывает, принадлежит ли данный документ фактическим строкам (Current Lines) документа.
        /// </summary>
        public bool IsCurrentItem
        {
            get
            {
                if (lines == null)
                    return false;
                else
                    return lines.IsCurrentItems;
            }
        }

        private CreatedBy createdBy;
        /// <summary>
        /// Указывает по какой причине создан данный объект DocumentItem: Создано сервером при перезгрузке справочников, или создано пользователем на DCT
        /// </summary>
        [ApiNonSerializable]
	    public Alnotor.Warehouse.CreatedBy CreatedBy
	    {
		    get { return createdBy; }
            set { createdBy = value; }
	    }

        /// <summary>
        /// Свойство показывает, создана ли данная позиция документа на ТСД
        /// </summary>
        [XmlSerializable]
	    public bool IsDeviceCreated
	    {
		    get { return createdBy == CreatedBy.Device; }
	    }

        private string productId = null;
        /// <summary>
        /// Идентификатор товара для которого описана данная позиция
        /// </summary>
        [LocalizedName("ProductId", "ru-RU", Text = "Код номенклатуры")]
        [LocalizedName("ProductId", Text="Product Id")]
        [Summary("Идентификатор товара для которого описана данная позиция")]
        public string ProductId
        {
            get { return productId; }
            set 
            {
                if (productId != value)
                {
                    productId = value;
                    OnProductIdChanged();
                }
            }
        }

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.ProductId"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnProductIdChanged()
		{
		}

        private decimal declaredQuantity = decimal.Zero;
        /// <summary>
        /// Заданное количество в позиции. Свойство заполняется при выгрузке документа из учетной системы,
        /// чтобы ограничить объем товара данного типа, с котором оперирует пользователь в документе.
        /// </summary>
        [LocalizedName("DeclaredQuantity", "ru-RU", Text = "Заданное количество в позиции")]
        [LocalizedName("DeclaredQuantity", Text = "Declared quantity")]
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

        internal void InternalSetDeclaredQuantity(decimal value)
        {
            declaredQuantity = value;
        }

        /// <summary>
        /// Заданное количество товара в упаковке позиции
        /// </summary>
        public decimal DeclaredQuantityInUnits
        {
            get
            {
                var packing = this.Packing;
                if (packing == null)
                   return DeclaredQuantity;
                else
                    return packing.ConvertTo(DeclaredQuantity, null);
            }
        }

        /// <summary>
        /// Заданное количество товара в упаковке номенклатуры
        /// </summary>
        public decimal DeclaredQuantityInBasePacking
        {
            get
            {
                var product = this.Product;
                if (product == null)
                    return DeclaredQuantity;
                else
                    return GetDeclaredQuantityInPacking(product.BasePacking);
            }
        }

        /// <summary>
        /// Заданное количество товара в упаковке номенклатуры
        /// </summary>
        public decimal DeclaredQtyInBasePacking
        {
            get { return DeclaredQuantityInBasePacking; }
        }

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.DeclaredQuantity"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnDeclaredQuantityChanged()
		{
		}

        private decimal currentQuantity = decimal.Zero;
        /// <summary>
        /// Текущее количество твоара в позиции. Показывает какое реальное количество твоара задействовано пользователем.
        /// </summary>
        [LocalizedName("CurrentQuantity", "ru-RU", Text = "Фактическое количество в позиции")]
        [LocalizedName("CurrentQuantity", Text="Current Quantity")]
        [Summary("Текущее количество твоара в позиции. Показывает какое реальное количество твоара задействовано пользователем.")]
        public decimal CurrentQuantity
        {
            get { return currentQuantity; }
            set 
            {                
                // Values are rounded with AdvancedOps.Round before comparison, so a change smaller
                // than the rounding step does not fire OnCurrentQuantityChanged.
                value = AdvancedOps.Round(value);
                if (currentQuantity != value)
                {
                    currentQuantity = value;
                    OnCurrentQuantityChanged();
                }
            }
        }

        /// <summary>
        /// Фактическое количество товара в упаковке позиции
        /// </summary>
        public decimal CurrentQuantityInUnits
        {
            get
            {
                var packing = this.Packing;
                if (packing == null)
                    return CurrentQuantity;
                else
                    return packing.ConvertTo(CurrentQuantity, null);
            }
        }

        /// <summary>
        /// Фактическое количество товара в упаковке позиции
        /// </summary>
        public decimal CurrentQtyInUnits
        {
            get { return CurrentQuantityInUnits; }
        }

        /// <summary>
        /// Фактическое количество товара в упаковке позиции
        /// </summary>
        public decimal CurrentQuantityInBasePacking
        {
            get
            {
                var product = this.Product;
                if (product == null)
                    return CurrentQuantity;
                else
                    return GetCurrentQuantityInPacking(product.BasePacking);
            }
        }

        /// <summary>
        /// Фактическое количество товара в упаковке позиции
        /// </summary>
        public decimal CurrentQtyInBasePacking
        {
            get { return CurrentQuantityInBasePacking; }
        }

        internal void InternalSetCurrentQuantity(decimal value)
        {
            currentQuantity = value;
        }
        
        /// <summary>
        /// То же, что CurrentQuantity с тем отличием, что изменения в количестве отрабатываются сразу у всех связанных остальных Current Items.
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public decimal CurrentQuantityWithBinding
        {
            get { return currentQuantity; }
            // Unlike CurrentQuantity, this setter does not round the value.
            set
            {
                if (currentQuantity != value)
                {
                    // Only the difference is passed on, so the bound line accumulates changes from
                    // several current lines. For example, going from 2 to 5 in a packing of 6
                    // units adds 3 packs, converted into the bound line's packing.
                    decimal q = value - currentQuantity;
                    currentQuantity = value;

                    if (BindedLine != null)
                    {
                        // When either packing cannot be resolved, the local quantity still changes
                        // but the bound line is left untouched.
                        if ((BindedLine.Packing != null) && (this.Packing != null))
                            BindedLine.CurrentQuantity += this.Packing.ConvertTo(q, BindedLine.Packing);
                    }

                    OnCurrentQuantityChanged();
                }
            }
        }

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.CurrentQuantity"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnCurrentQuantityChanged()
		{
		}

        private string firstStorageId = null;
        private string firstStorageBarcode = null;

        /// <summary>
        /// Если свойство заполнено, то в нем идентификатор элемента учета. Если не заполнено, то ШК
        /// </summary>
        public string FirstStorageId
        {
            get
            {
                // The getter falls back to the barcode when no id is set, so a value read here may
                // be a barcode even though the id field is empty.
                return string.IsNullOrEmpty(firstStorageId) ? firstStorageBarcode : firstStorageId;
            }
            set
            {
                firstStorageId = value;
            }
        }      

        private string secondStorageId = null;
        private string secondStorageBarcode = null;

        /// <summary>
        /// Если свойство заполнено, то в нем идентификатор элемента учета. Если не заполнено, то ШК
        /// </summary>
        public string SecondStorageId
        {
            get
            {
                return string.IsNullOrEmpty(secondStorageId) ? secondStorageBarcode : secondStorageId;
            }
            set
            {
                secondStorageId = value;
            }
        }


        /// <summary>
        /// ШК первой ячейки, необходим для работы с документами, в которых работа ведется с ШК ячеек.
        /// </summary>
        [XmlSerializable]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public string FirstStorageBarcode
        {
            get
            {
                // Mirror of FirstStorageId: the barcode getter falls back to the id, so each
                // getter returns whichever of the two is filled.
                return string.IsNullOrEmpty(firstStorageBarcode) ? firstStorageId : firstStorageBarcode;
            }
            set
            {
                firstStorageBarcode = value;
            }
        }

        /// <summary>
        /// ШК второй ячейки, необходим для работы с документами, в которых работа ведется с ШК ячеек
        /// </summary>
        [XmlSerializable]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public string SecondStorageBarcode
        {
            get
            {
                return string.IsNullOrEmpty(secondStorageBarcode) ? secondStorageId : secondStorageBarcode;
            }
            set
            {
                secondStorageBarcode = value;
            }
        }

        /// <summary>
        /// ШК первой ячейки, необходим для работы с документами, в которых работа ведется с ШК ячеек
        /// </summary>
        [Obsolete("Свойство устарело. Пользуйтесь FirstStorageId для ID ячейки/палеты.")]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public string FirstCellId
        {
            get
            {
                return FirstStorageBarcode;
            }
            set
            {
                // The comparison uses the raw barcode field, not the getter's id fallback, so
                // assigning the value the getter returned can still fire the change event.
                if (firstStorageBarcode != value)
                {
                    firstStorageBarcode = value;
                    OnFirstCellIdChanged();
                }
            }
        }

        /// <summary>
        /// ШК второй ячейки, необходим для работы с документами, в которых работа ведется с ШК ячеек
        /// </summary>
        [Obsolete("Свойство устарело. Пользуйтесь SecondStorageID для ID ячейки/палеты, и SecondStorageBarcode для ШК")]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public string SecondCellId
        {
            get
            {
                return SecondStorageBarcode;
            }
            set
            {
                if (secondStorageBarcode != value)
                {
                    secondStorageBarcode = value;
                    OnSecondCellIdChanged();
                }
            }
        }

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.FirstCellId"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnFirstCellIdChanged()
		{
		}

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.SecondCellId"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnSecondCellIdChanged()
		{
		}

        private string packingId = null;
        /// <summary>
        /// Идентификатор  упаковки для заданного товара. Товар задается свойством <see cref="Alnotor.Warehouse.DocumentItem.ProductId"/>.
        /// </summary>
        [LocalizedName("PackingId", "ru-RU", Text = "Код упаковки")]
        [LocalizedName("PackingId", Text="Packing Id")]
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

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.PackingId"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnPackingIdChanged()
		{
		}

        private string sSCC = null;
        /// <summary>
        /// Serial shipping container code. уникальный номер единицы хранения. Служит для идентификации конкретных экземпляров товара. Заполняется из штрихкода товара по шаблону при выполнении операции.
        /// </summary>
        [LocalizedName("SKU", "ru-RU", Text="ШК паллеты")]
        [LocalizedName("SSCC", Text = "SSCC number")]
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

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.SSCC"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnSSCCChanged()
		{
		}

        private DateTime registeredDate = DateTime.MinValue;
        /// <summary>
        /// Дата регистрации товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо автоматически.
        /// </summary>
        [LocalizedName("RegisteredDate", "ru-RU", Text="Дата регистрации товара")]
        [LocalizedName("RegisteredDate", Text = "Registered date")]
        [Summary("Срок годности товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо автоматически.")]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public DateTime RegisteredDate
        {
            get { DateTime dt = registeredDate; return dt; }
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
        /// API only. Синоним для DocumentItem.RegisteredDate
        /// </summary>
        [XmlSerializable]
        public DateTime RegistrationDate
        {
            get { return RegisteredDate; }
            set { RegisteredDate = value; }
        }

        private int index = 0;
        /// <summary>
        /// Индекс позиции в документе
        /// </summary>
        [XmlSerializable]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
		
		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.RegisteredDate"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnRegisteredDateChanged()
		{
		}

        private DateTime expiredDate = DateTime.MinValue;
        /// <summary>
        /// Срок годности товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо ручным выбором.
        /// </summary>
        [LocalizedName("ExpiredDate", "ru-RU", Text = "Срок годности товара")]
        [LocalizedName("ExpiredDate", Text = "Expired date")]
        [Summary("Срок годности товара. Инициализируется при занесении конкретного товара в позицию документа пользователем либо из штрихкода по шаблону, либо ручным выбором.")]
        public DateTime ExpiredDate          
        {
            get { DateTime dt = expiredDate; return dt; }
            set 
            {
                if (expiredDate != value)
                {
                    expiredDate = value;
                    OnExpiredDateChanged();
                }
            }
        }

		/// <summary>
		/// Вызывается, когда свойство <see cref="Alnotor.Warehouse.DocumentItem.ExpiredDate"/> изменено.
		/// Присваивание или вызов метода коллекций переводит документ в состояние Dirty.
		/// </summary>
		protected virtual void OnExpiredDateChanged()
		{
		}

        /// <summary>
        /// Метод для сериализации объекта.
        /// </summary>
        /// <param name="info">Кортеж, в который записываются сериализуемые свойства</param>
        /// <param name="context">Контекст сериализации</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (productId != null) info.AddValue("productId", productId);
            info.AddValue("declaredQuantity", declaredQuantity);
            info.AddValue("currentQuantity", currentQuantity);
            if (firstStorageId != null) info.AddValue("firstStorageId", firstStorageId);
            if (firstStorageBarcode != null) info.AddValue("firstStorageBarcode", firstStorageBarcode);
            if (packingId != null) info.AddValue("packingId", packingId);
            if (sSCC != null) info.AddValue("sSCC", sSCC);
            info.AddValue("registeredDate", registeredDate);
            info.AddValue("expiredDate", expiredDate);
            if (secondStorageId != null) info.AddValue("secondStorageId", secondStorageId);
            if (secondStorageBarcode != null) info.AddValue("secondStorageBarcode", secondStorageBarcode);
            info.AddValue("fields", fields);
        }

        /// <summary>
        /// Вычисляет заданное количество в заданной упаковке.
        /// </summary>
        /// <param name="packing">Упаковка товара</param>
        public decimal GetDeclaredQuantityInPacking(Packing packing)
        {
            // Without a packing id, DeclaredQuantity is treated as single units. For example, 12
            // units in a packing of 6 units gives 2. A zero UnitsQuantity throws a
            // DivideByZeroException.
            if ((PackingId == null) || (PackingId == ""))
                return DeclaredQuantity / packing.UnitsQuantity;

            // Packing can be null here if the id does not match any packing of the product, in
            // which case this throws a NullReferenceException.
            return Packing.ConvertTo(DeclaredQuantity, packing);
        }

        /// <summary>
        /// Вычисляет количество текущего состояния в заданной упаковке.
        /// </summary>
        /// <param name="packing">Упаковка товара</param>
        public decimal GetCurrentQuantityInPacking(Packing packing)
        {
            // The unrounded variant is internal, so summing code can add values before rounding
            // once.
            return AdvancedOps.Round(GetCurrentQuantityInPackingNoRound(packing));
        }

        internal decimal GetCurrentQuantityInPackingNoRound(Packing packing)
        {
            if ((PackingId == null) || (PackingId == ""))
                return CurrentQuantity / packing.UnitsQuantity;

            return Packing.ConvertTo(CurrentQuantity, packing);
        }

        /// <summary>
        /// Возвращает номенклатуру, указанную в данной позиции
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public Product Product
		{
			get
			{
				// Both null and empty ids mean "no product"; the Product setter writes "" to
				// clear, not null.
				if ((productId == null) || (productId == ""))
					return null;
				// Lookup failures are logged and reported as null, so callers cannot tell a
				// missing product from a failed lookup.
				try
				{
					string docId = null;
					if (lines != null && lines.Document != null)
						docId = lines.Document.Id;
					// packingId and the document id are passed along, so the same product id may
					// resolve differently depending on the owning document.
					return ProductsManager.FindByIds(productId, packingId, null, docId);
				}
				catch(Exception e)
				{
					Log.Write("DocumentItem.Product", e);
					return null;
				}
			}
			set
			{
				if (value == null)
				{
					ProductId = "";
					return;
				}
				ProductId = value.Id;
			}
		}

        /// <summary>
        /// Возвращает упаковку, указанную в данной позиции
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public Packing Packing
		{
			get
			{
				if ((packingId == null) || (packingId == ""))
					return null;

				Product product = Product;
				if (product == null)
					return null;

				return product.Packings.FindById(PackingId);
			}
			set
			{
				if (value == null)
				{
					PackingId = "";
					return;
				}
				PackingId = value.Id;
			}
        }

        /// <summary>
        /// Возвращает ячейку или паллету, указанную в данной позиции
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        [XmlSerializable]
        public object FirstStorage
        {
            get
            {
                // The getter tries the id first and then the barcode, first as a cell within the
                // document's warehouse (an empty warehouse id when the line is unattached), then
                // as a pallet.
                if (string.IsNullOrEmpty(firstStorageId) && string.IsNullOrEmpty(firstStorageBarcode))
                    return null;
                Cell cell = null;
                if (lines != null && lines.Document != null)
                {
                    cell = AdvancedOps.FindCell(FirstStorageId, lines.Document.WarehouseId);
                    if (cell == null)
                        cell = AdvancedOps.FindCell(FirstStorageBarcode, lines.Document.WarehouseId);
                }
                else
                {
                    cell = AdvancedOps.FindCell(FirstStorageId, "");
                    if (cell == null)
                        cell = AdvancedOps.FindCell(FirstStorageBarcode, "");
                }
                if (cell != null)
                    return cell;
                var p = AdvancedOps.FindPallet(FirstStorageId);
                 if (p == null)
                    p = AdvancedOps.FindPallet(FirstStorageBarcode);
                return p;
            }
            set
            {
                if (value == null)
                {
                    firstStorageId = "";
                    firstStorageBarcode = "";
                    return;
                }

                // Only the id field is set; a previously stored barcode is kept and may still be
                // returned by FirstStorageBarcode. Objects of other types are ignored.
                if (value is Cell)
                {
                    firstStorageId = (value as Cell).Id;
                }
                else if (value is Pallet)
                {
                    firstStorageId = (value as Pallet).Barcode;
                }
                
            }
        }

        /// <summary>
        /// Возвращает ячейку или паллету, указанную в данной позиции
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        [XmlSerializable]
        public object SecondStorage
        {
            get
            {
                if (string.IsNullOrEmpty(secondStorageId) && string.IsNullOrEmpty(secondStorageBarcode))
                    return null;
                Cell cell = null;
                if (lines != null && lines.Document != null)
                {
                    // This uses the raw fields rather than the fallback properties used by
                    // FirstStorage, but it is equivalent because the empty one is tried second.
                    cell = AdvancedOps.FindCell(secondStorageId, lines.Document.WarehouseId);
                    if (cell == null)
                        cell = AdvancedOps.FindCell(secondStorageBarcode, lines.Document.WarehouseId);
                }
                else
                {
                    cell = AdvancedOps.FindCell(secondStorageId, "");
                    if (cell == null)
                        cell = AdvancedOps.FindCell(secondStorageBarcode, "");
                }

                if (cell != null)
                    return cell;
                var p = AdvancedOps.FindPallet(secondStorageId);
                if (p == null)
                    p = AdvancedOps.FindPallet(secondStorageBarcode);
                return p;
            }
            set
            {
                if (value == null)
                {
                    secondStorageId = "";
                    secondStorageBarcode = "";
                    return;
                }

                if (value is Cell)
                {
                    secondStorageId = (value as Cell).Id;
                }
                else if (value is Pallet)
                {
                    secondStorageId = (value as Pallet).Barcode;
                }
            }
        }

        /// <summary>
        /// Возвращает паллету, указанную в данной позиции
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        [XmlSerializable]
        public Pallet Pallet
        {
            get
            {
                if (sSCC == null || sSCC == String.Empty)
                    return null;
                return AdvancedOps.FindPallet(sSCC);
            }
            set
            {
                if (value == null)
                {
                    SSCC = "";
                    return;
                }
                SSCC = value.Barcode;
            }
        }

        /// <summary>
        /// Строку количества. Формат: "<quantity> <номер упаковки>"
        /// </summary>
        public string DeclaredQuantityString
		{
			get
			{
				var product = Product;
				if (product == null)
					throw new Exception(string.Format("Товар по коду '{0}' не найден.", ProductId));
				
				// A product without a quantity policy is formatted from the packing alone.
				if (product.QuantityPolicy == null)
					return AdvancedOps.GetQuantityString(Packing, declaredQuantity);
				else
					return AdvancedOps.GetQuantityString(Product, Packing, declaredQuantity);				
			}
        }

        /// <summary>
        /// Строка фактического количества. Формат: "<quantity> <номер упаковки>"
        /// </summary>
        public string CurrentQuantityString
		{
			get
			{
				var product = Product;
				if (product == null)
					throw new Exception(string.Format("Товар по коду '{0}' не найден.", ProductId));
				
				if (product.QuantityPolicy == null)			
					return AdvancedOps.GetQuantityString(Packing, currentQuantity);
				else
					return AdvancedOps.GetQuantityString(Product, Packing, currentQuantity);
				
			}
		}

        /// <summary>
        /// Перевоз. Свойство фиксирует количество на которое перевезли больше чем заказали Пример: [Заказ: 10шт, Сделано: 11шт] - [перевоз: 1шт].
        /// </summary>
        public decimal Overload
		{
			get
			{
				return CurrentQuantity - DeclaredQuantity;				
			}
		}
		
        /// <summary>
        /// Недовоз. Свойство фиксирует количество на которое перевезли меньше чем заказали Пример: [Заказ: 10шт, Сделано: 09шт] - [недовоз: 1шт].
        /// </summary>
        public decimal Underload
		{
			get
			{
				return DeclaredQuantity - CurrentQuantity;
			}
		}

        /// <summary>
        /// Свойство фиксирует факт недовоза или перевоза. Пример: [Заказ: 10шт, Сделано: 10шт] - [Можно завершить операцию].
        /// </summary>
        public bool UnderloadedOrOverloaded
		{
			get
			{
				return CurrentQuantity != DeclaredQuantity;
			}
		}

        /// <summary>
        /// Свойство фиксирует выполнена ли позиция в документе. Позиция считается выполненной которая на 100% "закрыта" пользователем. 
        /// </summary>
        public bool Completed
		{
			get
			{
				// A line with nothing declared is complete even when nothing was counted, since 0
				// >= 0, and an overload also counts as complete.
				if (CurrentQuantity >= DeclaredQuantity)
					return true;

				return false;
			}
		}

        /// <summary>
        /// Строковое представление коллекции. '{ }' служит для разделения уровней сложного объекта
        /// </summary>
        public override string ToString()
		{
            // When a uid exists, the string contains only the uid, so two lines with the same uid
            // but different contents print the same.
            if (!string.IsNullOrEmpty(uid))
                return "uid" + uid;

            ArrayList rows = new ArrayList();

			if (firstStorageId != null && firstStorageId.Length != 0)
				rows.Add(("FIrstStorageId= '" + firstStorageId + "'"));

			if (firstStorageBarcode != null && firstStorageBarcode.Length != 0)
				rows.Add("FirstStorageBarcode= '" + firstStorageBarcode + "'");

			if (secondStorageId != null && secondStorageId.Length != 0)
				rows.Add("SecondStotrageId= '" + secondStorageId + "'");

			if (secondStorageBarcode != null && secondStorageBarcode.Length != 0)
				rows.Add("SecondStotrageBarcode= '" + secondStorageBarcode + "'");

			if (sSCC != null && sSCC.Length != 0)
				rows.Add("SSCC= '" + sSCC + "'");

            if (productId != null && productId.Length != 0)
                rows.Add("ProductId= '" + productId + "'");

            if (packingId != null && packingId.Length != 0)
                rows.Add("PackingId= '" + packingId + "'");

			rows.Add("CurrentQuantity= '" + currentQuantity + "'");
			rows.Add("DeclaredQuantity= '" + declaredQuantity + "'");

            // A dd/MM/yyyy format string uses "/" as the culture's date separator, so the output
            // differs between locales.
            if (registeredDate != DateTime.MinValue)                
            rows.Add("RegisteredDate= '" + registeredDate.ToString("dd/MM/yyyy") + "'");

            if (expiredDate != DateTime.MinValue)                
            rows.Add("ExpiredDate= '" + expiredDate.ToString("dd/MM/yyyy") + "'");


			foreach (FieldValue fieldAndValue in fields)
            {
                if (fieldAndValue.Value == null)
                {
                    rows.Add(fieldAndValue.FieldName + "= null");
                }
                else
                {
                    rows.Add(fieldAndValue.FieldName + "= '" + fieldAndValue.Value + "'");
                }
            }

			// A non-string field value is stored as its string concatenation, so the cast to
			// string[] succeeds.
			return '{' + String.Join("; ", (string[])rows.ToArray(typeof(string)))+ '}';
        }

        /// <summary>
        /// Создает глубокую копию строки документа. 
        /// </summary>
        public DocumentItem Clone()
        {
            return Clone(true);
        }

        /// <summary>
        /// Создает глубокую копию строки документа. Используется только для внутреннего использования в ядре.
        /// </summary>
        public DocumentItem Clone(bool createNewUID)
        {
            // The new item already has a GUID from its constructor, but CopyTo overwrites it with
            // the source uid; only createNewUID regenerates it.
            DocumentItem newDocumentItem = new DocumentItem();

            CopyTo(newDocumentItem);
            if (createNewUID)
                newDocumentItem.CreateGuidInternal();

            return newDocumentItem;
        }

        public void CopyTo(DocumentItem item)
        {
            // The copy keeps the binding, but not lines, createdBy, index or the product-name
            // fields, so it is unattached and its CreatedBy is the default value.
            item.uid = uid;
            item.bindedLine = bindedLine;
            item.bindedLineUid = bindedLineUid;
            item.currentQuantity = currentQuantity;
            item.declaredQuantity = declaredQuantity;
            
            item.expiredDate = expiredDate;
            item.registeredDate = registeredDate;
            item.sSCC = sSCC;

            item.firstStorageId = firstStorageId;
            item.firstStorageBarcode = firstStorageBarcode;

            item.secondStorageId = secondStorageId;
            item.secondStorageBarcode = secondStorageBarcode;
            item.packingId = packingId;
            item.productId = productId;

            item.fields.Clear();
            foreach (FieldValue fieldValue in fields)
            {
                // Field values are cloned one by one, so editing the copy's fields does not affect
                // the source.
                item.fields.Add(fieldValue.Clone());
            }
        }

        public static DocumentItem Create(PackedProduct packedProduct, DocumentType docType)
        {
            DocumentItem item = new DocumentItem();
            item.ProductId = packedProduct.Product.Id;
            item.PackingId = packedProduct.Packing.Id;

            item.RegisteredDate = packedProduct.RegistrationDate;
            item.SSCC = packedProduct.SSCC;
            item.ExpiredDate = packedProduct.ExpiredDate;

            // Only the current quantity is taken from the packed product; the declared quantity
            // stays 0.
            item.CurrentQuantity = packedProduct.Quantity;

            item.CreatedBy = CreatedBy.Server;

            // Only fields that are columns of the document type are copied; other extra fields of
            // the packed product are dropped.
            foreach (FieldValue fld in packedProduct.Fields)
            {
                if (docType.Columns.FindByFieldName(fld.FieldName) != null)
                    item.Fields.Add(fld.Clone());
            }

            return item;
        }

		#region методы работы с внутренним представлением строки документа
        string bindedLineUid = "";

        /// <summary>
        /// Оставшееся количество (Declared - Current)
        /// </summary>
        public decimal RemainsQuantity
        {
            get
            {
                return declaredQuantity - currentQuantity;
            }
        }


        /// <summary>
        /// Возвращает UID строки, с которой данная строка связана (bind).
        /// </summary>
        public string BindedLineUid
        {
            get { return bindedLineUid; }
            set { bindedLineUid = value; }         
        }

        /// <summary>
        /// Объект строки, с которой данная строка связана (bind).
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public virtual DocumentItem BindedLine
        {
            get 
            {
                // A stored uid is resolved only against the owning document's declared items; when
                // the line is unattached or the uid is not found, the in-memory reference, which
                // may be null, is returned instead.
                if (string.IsNullOrEmpty(bindedLineUid) || this.Lines == null || this.Lines.Document == null)
                    return bindedLine;
                var dItem = this.Lines.Document.DeclaredItems.FindByUid(bindedLineUid);
                if (dItem == null)
                    return bindedLine;
                return dItem;
            }
            set 
            {
                // A line with a uid is remembered only by uid, so the reference is dropped; a line
                // without a uid is kept by reference and any earlier uid is cleared.
                if (value == null || string.IsNullOrEmpty(value.uid))
                {
                    bindedLine = value;
                    bindedLineUid = "";
                }
                else
                {
                    bindedLineUid = value.uid;
                    bindedLine = null;
                }
            }
        }

        DocumentItem bindedLine;

        /// <summary>
        /// Определено только для заданных позиций.  Коллекция строк факта, которые связаны со строкой заданной позиции (parent line). Для факта эта коллекция пуста.
        /// </summary>
        [XmlSerializable]
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.Any)]
        public virtual IList ParentCurrentItems
        {
            get
            {
                // Only declared lines with a uid in a document have bound current lines; any other
                // line gets a new empty collection, so changes to the result are not stored.
                if (IsDeclaredItem && (null != this.Lines) && (null != this.Lines.Document) && !string.IsNullOrEmpty(uid))
                {                    
                    return this.Lines.Document.CurrentItems.FindByBindedLineUid(uid);
                }

                return new DocumentItemCollection();
            }
        }

        #endregion
        #region методы получения объектов данной строки.

        /// <summary>
        /// Возвращает объект описывающий поле элемента документа по заданному имени. Данный метод заменен компонентой Environment.FieldInfos с версии 1.6
        /// </summary>
        /// <param name="fieldName">Имя поля</param>
        /// <returns> Объект <see cref="Alnotor.Warehouse.FieldInfo">FieldInfo</see> описывающий поле</returns>
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
        // For an unattached line, read-only field descriptions are hidden by returning null; for a
        // line inside a document, a document-type column takes precedence over the base lookup.
        if (lines == null || lines.Document == null)
            {
				FieldInfo fi = base.GetAssociatedFieldInfo(fieldName);
				if (fi != null && fi.ReadOnly)
					return null;

				return fi;
			}
	
			Document doc = Lines.Document;
			DocumentType docType = Environment.Instance.DocumentTypes.FindByName(doc.DocumentTypeName);
			if (docType != null)
			{
				FieldInfo fi = docType.Columns.FindByFieldName(fieldName);
				if (fi != null)
					return fi;
			}

			return base.GetAssociatedFieldInfo(fieldName);
		}

		#region методы для работы с типизированными полями документа

        /// <summary>
        /// Сравнивает значения полей заданного объекта со значениями полей данной строки.
        /// Если задан тип документа, сравниваются только поля, являющиеся его колонками.
        /// Пустое значение поля строки считается совпадающим с пустым значением объекта.
        /// </summary>
        public bool CompareAllFields(IExpandable obj, DocumentType docType)
        {
			// Only fields present on obj are checked, so extra fields on this line do not cause a
			// mismatch.
			FieldValueCollection fields = obj.Fields;
			foreach (FieldValue fieldValue in fields)
			{
				if (docType != null)
				{
					if (docType.Columns.FindByFieldName(fieldValue.FieldName) == null)
						continue;
				}

				object myValue = GetField(fieldValue.FieldName);
				if (myValue == null)
				{
					// A missing value here matches a null or empty value on the other side, but
					// not the other way round; an empty value here against a null there fails
					// Equals.
					if (fieldValue.Value == null || string.IsNullOrEmpty(fieldValue.Value.ToString()))
						continue;
					else
						return false;
				}
				// Equals is type-sensitive, so the same number stored as int and as decimal counts
				// as different.
				if (!myValue.Equals(fieldValue.Value))
					return false;
			}

			return true;
		}

		public bool CompareFields(StringCollection comparingFieldNames, IExpandable obj, DocumentType docType)
		{
			if (comparingFieldNames == null || comparingFieldNames.Count == 0)
			{
				//Сравниваются все поля при комплектации, приемке, инвентаризации и т.п., 
				//только не при прочих операциях, где мы работаем с заранее готовыми документами,
				//т.е. когда указываем явно список сравниваемых полей !

				return CompareAllFields(obj, docType);
			}

			//Цикл по сравниваемым полям
			foreach (string field in comparingFieldNames)
			{
				//Сравниваются все поля, кроме перечисленных... 
				//=> сравнение по месту хранения выполняется отдельно !
				switch (field)
				{
					// Storage places and SSCC are skipped even when they are listed, so callers
					// must compare them separately.
					case "FirstCellId":
					case "FirstStorage":
					case "FirstStorageBarcode":
					case "SecondCellId":
					case "SecondStorage":
					case "SecondStorageBarcode":
					case "SSCC":
						continue;
				}

				object myValue = GetField(field);
				object newValue = obj.GetField(field);

				if (myValue == null)
				{
					if (newValue == null || string.IsNullOrEmpty(newValue.ToString()))
						continue;
					else
						return false;
				}
				if (!myValue.Equals(newValue))
					return false;
			}

			return true;
		}
        #endregion

        string productName = null;
        /// <summary>
        /// Наименование товара для "виртуального" товара при комплектации "с нуля".
        /// При создании документа при комплектации "с нуля" есть возможность указать названия товара и упаковки.
        /// В этом случае указанные товар и упаковка будут считаться "виртуальными", то есть не будут сопоставлены существующим, 
        /// и по завершении комплектации будут создан новый товар.
        /// Для номенклатуры эти поля не актуальны.
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.ObjectData)]
        public string ProductName
        {
            get
            {
                if (!string.IsNullOrEmpty(productName))
                    return productName;

                var product = Product;
                if (product != null)
                    return product.Name;

                return string.Empty;
            }
            set
            {
                productName = value;
            }
        }

        /// <summary>
        /// Заполняются поля ProductId и PackingId по имеющемуся наименованию товара
        /// </summary>
        public void FillByProductName()
        {
            // Only productId and packingId are assigned, through the fields and not the
            // properties, so the change callbacks are not raised; an existing productId is never
            // overwritten.
            if (!string.IsNullOrEmpty(productId))
                return;

            if (!string.IsNullOrEmpty(productName))
            {
                PackedProduct packedProduct = GetPackedProductByName(productName);
                if (packedProduct != null)
                {
                    if (packedProduct.Product != null)
                        productId = packedProduct.Product.Id;
                    if (packedProduct.Packing != null)
                        packingId = packedProduct.Packing.Id;
                }
            }
        }

        string productMarking = null;
        /// <summary>
        /// Маркировка ("модель") товара для "виртуального" товара при комплектации "с нуля".
        /// При создании документа при комплектации "с нуля" есть возможность указать маркировку, наименование товара и упаковки.
        /// В этом случае указанные товар и упаковка будут считаться "виртуальными", то есть не будут сопоставлены существующим, 
        /// и по завершении комплектации будут создан новый товар.
        /// Для номенклатуры эти поля не актуальны.
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.ObjectData)]
        public string ProductMarking
        {
            get
            {
                if (!string.IsNullOrEmpty(productMarking))
                    return productMarking;

                var product = Product;
                if (product != null)
                    return product.Marking;

                return string.Empty;
            }
            set
            {
                productMarking = value;
            }
        }

        /// <summary>
        /// Заполняются поля ProductId и PackingId по имеющейся маркировке товара
        /// </summary>
        public void FillByProductMarking()
        {
            if (!string.IsNullOrEmpty(productId))
                return;

            if (!string.IsNullOrEmpty(productMarking))
            {
                Product product = GetProductByMarking(productMarking);
                if (product != null)
                    productId = product.Id;
            }
        }

        string productBarcode = null;
        /// <summary>
        /// Штриход товара или упаковки для "виртуального" товара при комплектации "с нуля".
        /// При создании документа при комплектации "с нуля" есть возможность указать маркировку, 
        /// наименование товара и упаковки, штрихкод товара или упаковки.
        /// В этом случае указанные товар и упаковка будут считаться "виртуальными", то есть не будут сопоставлены существующим, 
        /// и по завершении комплектации будут создан новый товар.
        /// Для номенклатуры эти поля не актуальны.
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.ObjectData)]
        public string ProductBarcode
        {
            get
            {
                if (!string.IsNullOrEmpty(productBarcode))
                    return productBarcode;

                var packing = Packing;
                if (packing != null && !string.IsNullOrEmpty(packing.Barcode))
                    return packing.Barcode;

                var product = Product;
                if (product != null)
                    return product.Barcode;

                return string.Empty;
            }
            set
            {
                productBarcode = value;
            }
        }

        /// <summary>
        /// Заполняются поля ProductId и PackingId по имеющемуся штрихкоду товара или упаковки
        /// </summary>
        public void FillByProductBarcode()
        {
            if (!string.IsNullOrEmpty(productId))
                return;

            if (!string.IsNullOrEmpty(productBarcode))
            {
                PackedProduct packedProduct = GetPackedProductByBarcode(productBarcode);
                if (packedProduct != null)
                {
                    if (packedProduct.Product != null)
                        productId = packedProduct.Product.Id;
                    if (packedProduct.Packing != null)
                        packingId = packedProduct.Packing.Id;
                }
            }
        }

        /// <summary>
        /// Заполняет поля ProductId и PackingId по имеющейся инфомации о "виртуальном" товаре
        /// </summary>
        /// <param name="clear">Очищать ли поля "виртуального" товара после заполнения</param>
        public void FillByVirtualProductPackingFields(bool clear)
        {
            // Barcode goes first because it can set both the product and the packing. The marking
            // and name steps then return early once productId is set, and the packing-name step
            // runs last because it needs a productId.
            FillByProductBarcode();
            FillByProductMarking();
            FillByProductName();
            FillByPackingName();

            // If no packing was resolved, the product's base packing is used, so a matched product
            // always ends up with a packing id.
            if (!string.IsNullOrEmpty(productId) && string.IsNullOrEmpty(packingId) && Product != null)
                    packingId = Product.BasePackingId;
            if (clear)
                ClearVirtualProductPackingFields();
        }

        /// <summary>
        /// Заполняет поля ProductId и PackingId по имеющейся инфомации о "виртуальном" товаре
        /// </summary>
        public void FillByVirtualProductPackingFields()
        {
            FillByVirtualProductPackingFields(true);   
        }

        /// <summary>
        /// Очищает поля для ввода "виртуального" товара - название, маркировка, штрихкод, 
        /// а также название и кф упаковки "виртуального" товара
        /// </summary>
        public void ClearVirtualProductPackingFields()
        {
            productBarcode = null;
            productMarking = null;
            productName = null;

            packingName = null;
            packingUnitsQuantity = decimal.Zero;
        }

        /// <summary>
        /// Возвращает true, если в позиции "виртуальный" товар не задан 
        /// </summary>
        public bool IsWithoutProduct()
        {
            return string.IsNullOrEmpty(ProductId) && 
                string.IsNullOrEmpty(ProductName) && 
                string.IsNullOrEmpty(ProductMarking) && 
                string.IsNullOrEmpty(ProductBarcode);
        }

        /// <summary>
        /// Возвращает true, если в позиции "виртуальная" упаковка не задана 
        /// </summary>
        public bool IsWithoutPacking()
        {
            return string.IsNullOrEmpty(PackingId) && string.IsNullOrEmpty(PackingName);
        }

        string packingName = null;
        /// <summary>
        /// Наименование упаковки для "виртуального" товара при комплектации "с нуля".
        /// При создании документа при комплектации "с нуля" есть возможность указать названия товара и упаковки.
        /// В этом случае указанный товар будет считаться "виртуальным", то есть не будет сопоставлен существующему товару, 
        /// и по завершении комплектации будет создан новый товар. Если название упаковки не указано, то будет создана новая упаковка 
        /// с тем же наименованием, что и у "виртуального" товара.
        /// Для номенклатуры эти поля не актуальны.
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.ObjectData)]
        public string PackingName
        {
            get
            {
                if (!string.IsNullOrEmpty(packingName))
                    return packingName;

                var packing = Packing;
                if (packing != null)
                    return packing.Name;

                return string.Empty;
            }
            set
            {
                packingName = value;
            }
        }

        /// <summary>
        /// Заполняется поле PackingId по имеющемуся наименованию упаковки
        /// </summary>
        public void FillByPackingName()
        {
            if (!string.IsNullOrEmpty(packingId))
                return;

            if (!string.IsNullOrEmpty(productId) && !string.IsNullOrEmpty(packingName))
            {
                packingId = GetPackingIdByName(productId, packingName);
            }
        }

        string GetPackingIdByName(string productId, string packingName)
        {
            string packingId = string.Empty;

            Product product = Product;
            if (product != null)
            {
                PackingCollection packings = product.Packings.FindByName(packingName);
                // When several packings share the name, the first match wins; when none match, the
                // result is an empty string, not null.
                if (packings.Count >= 1)
                    packingId = packings[0].Id;
            }

            return packingId;
        }

        #region методы для получения "виртуального" товара

        /// <summary>
        /// Создает упакованный товар без указания упаковки
        /// </summary>
        /// <param name="product">Товар</param>
        PackedProduct FeelPack(Product product)
        {
            return new PackedProduct(product, null);
        }

        PackedProduct GetPackedProductByName(string name)
        {
            ProductCollection products = ProductsBook.Products.FindByName(name);
            if (products != null && products.Count > 0)
                return FeelPack(products[0]);

            return null;
        }

        Product GetProductByMarking(string marking)
        {
            ProductCollection products = ProductsBook.Products.FindByMarking(marking);
            if (products != null && products.Count > 0)
                return products[0];

            return null;
        }

        PackedProduct GetPackedProductByBarcode(string barcode)
        {
            // A packing barcode is tried before a product barcode because it also identifies the
            // packing; a product-level match leaves the packing null.
            PackedProductCollection packedProducts = ProductsBook.Products.FindByPackingBarcode(barcode);
            if (packedProducts != null && packedProducts.Count > 0)
                return packedProducts[0];

            ProductCollection products = ProductsBook.Products.FindByBarcode(barcode);
            if (products != null && products.Count > 0)
                return FeelPack(products[0]);

            return null;
        }

        #endregion

        decimal packingUnitsQuantity = decimal.Zero;
        /// <summary>
        /// Количество единиц товара в упаковке для "виртуального" товара при комплектации "с нуля".
        /// При создании документа при комплектации "с нуля" есть возможность указать названия товара и упаковки.
        /// В этом случае указанный товар будет считаться "виртуальным", то есть не будет сопоставлен существующему товару, 
        /// и по завершении комплектации будет создан новый товар.
        /// Если у создаваемой упаковки указать количество, то вместе с "виртуальным" товаром будет создана и упаковка 
        /// с указанным количеством единиц товара, иначе (когда указано наименование упаковки, но не указано количество), 
        /// будет создана упаковка с тем же наименованием, что и у "виртуального" товара.
        /// Для номенклатуры эти поля не актуальны.
        /// </summary>
        [ApiNonSerializable(ApiNonSerializableAttribute.ApiNonSerializableType.ObjectData)]
        public decimal PackingUnitsQuantity
        {
            get
            {
                // Zero means "not set", so an explicit zero quantity cannot be stored and the
                // packing's UnitsQuantity is returned instead.
                if (packingUnitsQuantity != decimal.Zero)
                    return packingUnitsQuantity;

                var packing = Packing;
                if (packing != null)
                    return packing.UnitsQuantity;

                return decimal.Zero;
            }
            set
            {
                packingUnitsQuantity = value;
            }
        }

        #endregion

        #region xml
        public DocumentItem(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : this()
        {
            // The parameterless constructor has already assigned a fresh GUID, so a missing "uid"
            // attribute keeps that generated value instead of leaving the line without an
            // identifier.
            this.uid = formater.ReadAttribute(schema, "uid", false) ?? this.uid;

            this.productId = formater.ReadAttribute(schema, "productId", false);
			this.packingId = formater.ReadAttribute(schema, "packingId", false);

            // Quantities are parsed with the invariant culture so that "1.5" reads the same on
            // every device locale; the write side must keep producing invariant text for these to
            // round-trip.
            this.currentQuantity = Convert.ToDecimal(formater.ReadAttribute(schema, "currentQuantity", false), System.Globalization.CultureInfo.InvariantCulture);
            this.declaredQuantity  = Convert.ToDecimal(formater.ReadAttribute(schema, "declaredQuantity", false), System.Globalization.CultureInfo.InvariantCulture);
            string cellId = null, storageId = null, storageBarcode = null;
            try { cellId = formater.ReadAttribute(schema, "firstCellId", false); }
            catch { }
            try { storageId = formater.ReadAttribute(schema, "firstStorageId", false); }
            catch { }
            try { storageBarcode = formater.ReadAttribute(schema, "firstStorageBarcode", false); }
            catch { }
            // Any non-empty "firstStorageId" or "firstStorageBarcode" takes precedence; the
            // "firstCellId" attribute is used only when both are empty, and it is stored as a
            // barcode.
            if (!string.IsNullOrEmpty(storageId) || !string.IsNullOrEmpty(storageBarcode))
            {
                firstStorageId = storageId;
                firstStorageBarcode = storageBarcode;
            }
            else if (!string.IsNullOrEmpty(cellId))
            {
                firstStorageBarcode = cellId;
            }

            // The three locals are cleared first, so if one of these reads throws, the first
            // storage's value is not carried over into the second storage.
            cellId = null; storageId = null; storageBarcode = null;
            try { cellId = formater.ReadAttribute(schema, "secondCellId", false); }
            catch { }
            try { storageId = formater.ReadAttribute(schema, "secondStorageId", false); }
            catch { }
            try { storageBarcode = formater.ReadAttribute(schema, "secondStorageBarcode", false); }
            catch { }
            if (!string.IsNullOrEmpty(storageId) || !string.IsNullOrEmpty(storageBarcode))
            {
                secondStorageId = storageId;
                secondStorageBarcode = storageBarcode;
            }
            else if (!string.IsNullOrEmpty(cellId))
            {
                secondStorageBarcode = cellId;
            }
            this.sSCC = formater.ReadAttribute(schema, "sSCC", false);
            try
            {
                string registeredDateStr = formater.ReadAttribute(schema, "registeredDate", false);
                if (!string.IsNullOrEmpty(registeredDateStr))
                    this.registeredDate = (DateTime)Convertion.Convert(registeredDateStr, typeof(DateTime));
            }
            catch{}
            try
            {
                string expiredDateStr = formater.ReadAttribute(schema, "expiredDate", false);
                if (!string.IsNullOrEmpty(expiredDateStr))
                    this.expiredDate =(DateTime) Convertion.Convert(expiredDateStr, typeof(DateTime));
            }
            catch{}
            productName = formater.ReadAttribute(schema, "productName", false);
            productMarking = formater.ReadAttribute(schema, "productMarking", false);
            productBarcode = formater.ReadAttribute(schema, "productBarcode", false);
            packingName = formater.ReadAttribute(schema, "packingName", false);
            try
            {
                string packingUnitsQuantityStr = formater.ReadAttribute(schema, "packingUnitsQuantity", false);
                if (!string.IsNullOrEmpty(packingUnitsQuantityStr))
                    this.packingUnitsQuantity = Convert.ToDecimal(packingUnitsQuantityStr, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch{}
            var alreadyHaveBindedLineUid = false;

            bindedLineUid = formater.ReadAttribute(schema, "blUid", false);
            if (!string.IsNullOrEmpty(bindedLineUid))
            {
                alreadyHaveBindedLineUid = true;
            }


            // A missing or empty "createdBy" attribute means Unknown; an unrecognised value is
            // swallowed and leaves createdBy at its default.
            string cb = formater.ReadAttribute(schema, "createdBy", false);
            if (!string.IsNullOrEmpty(cb))
            {
                try
                {
                    this.createdBy = (CreatedBy)Convertion.ConvertEnumFromString(cb, typeof(CreatedBy));
                }
                catch { }
            }
            else
                this.createdBy = CreatedBy.Unknown;

            // The nested BindedLine node is only read when no "blUid" attribute is present; when
            // both exist the uid wins and the node is never parsed.
            if (!alreadyHaveBindedLineUid)
            {
                try
                {
                    this.bindedLine = formater.ReadNode(this, schema, "BindedLine", false) as DocumentItem;
                }
                catch { }
            }

            // Fields is never left null after loading, because ToString, CopyTo and
            // WriteObjectData enumerate it without a null check.
            this.fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
            if (this.fields == null)
                this.fields = new FieldValueCollection();

            // Runs after both "blUid" and the nested BindedLine node are read, so a line loaded
            // with an embedded bound line ends up keyed by that line's uid, and the setter logic
            // is bypassed because the fields are assigned directly.
            if (BindedLine != null)
                bindedLineUid = BindedLine.uid;
        }

        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            if (!string.IsNullOrEmpty(uid))
                formater.WriteAttribute(schema, "uid", uid, false);

            formater.WriteAttribute(schema, "productId", productId, false);
            formater.WriteAttribute(schema, "packingId", packingId, false);

            formater.WriteAttribute(schema, "currentQuantity", currentQuantity, false);
			formater.WriteAttribute(schema, "declaredQuantity", declaredQuantity, false);

            // When only a barcode is known, it is also written as "firstStorageId", so a reader
            // that looks only at the id still finds a storage reference.
            formater.WriteAttribute(schema, "firstStorageId", string.IsNullOrEmpty(firstStorageId) ? firstStorageBarcode : firstStorageId, false);
            formater.WriteAttribute(schema, "firstStorageBarcode", firstStorageBarcode, false);
            formater.WriteAttribute(schema, "secondStorageId", string.IsNullOrEmpty(secondStorageId) ? secondStorageBarcode : secondStorageId, false);
            formater.WriteAttribute(schema, "secondStorageBarcode", secondStorageBarcode, false);

            formater.WriteAttribute(schema, "sSCC", sSCC, false);

            // DateTime.MinValue marks an unset date; it is not written, and the reader leaves the
            // field at MinValue when the attribute is absent.
            if (registeredDate != DateTime.MinValue)
                formater.WriteAttribute(schema, "registeredDate", registeredDate, false);

            if (expiredDate != DateTime.MinValue)
                formater.WriteAttribute(schema, "expiredDate", expiredDate, false);

            // Only the uid of the bound line is written, never the nested BindedLine node, so a
            // bound line that has no uid is lost on save.
            if (!string.IsNullOrEmpty(bindedLineUid))
                formater.WriteAttribute(schema, "blUid", bindedLineUid, false);

            if (createdBy != Alnotor.Warehouse.CreatedBy.Unknown)
                formater.WriteAttribute(schema, "createdBy", createdBy, false);

            // LastEditBy returns null for an empty uid anyway; the check only avoids the lookup.
            if (!string.IsNullOrEmpty(uid))
            {
                var creator = this.LastEditBy;
                if (!string.IsNullOrEmpty(creator))
                    formater.WriteAttribute(schema, "lastEditBy", creator, false);
            }
            // An empty Fields collection is omitted, and the reading constructor then creates an
            // empty collection, so the round trip is symmetric.
            if (this.Fields.Count > 0)
                formater.WriteNode(schema, "Fields", this.fields, false);
        }

        #endregion

        public string LastEditBy
        {
            get
            {
                if (string.IsNullOrEmpty(uid) || this.Lines == null || this.Lines.Document == null)
                    return null;
                var info = this.Lines.Document.ServerHostedEditInfo.Get(uid);
                if (info == null)
                    return null;
                var userName = "";
                var user = Alnotor.Warehouse.Environment.Instance.Users.FindById(info.UserId);
                if (user != null)
                    userName = user.Name;

                if (string.IsNullOrEmpty(userName))
                    userName = info.DeviceNameOrIP;
                else
                    userName = userName + ", " + info.DeviceNameOrIP;

                return userName;
            }
        }

        /// <summary>
        /// Создает новый GUID в том случае если он не был создан ранее.
        /// В случае серверного правления документами, каждая позиция
        /// получает свой уникальный номер. 
        /// </summary>
        internal void CreateGuid()
        {
            // An existing uid is never replaced here; use CreateGuidInternal to force a new one.
            if (string.IsNullOrEmpty(uid))
                CreateGuidInternal();
        }

        private void CreateGuidInternal()
        {
            uid = Guid.NewGuid().ToString();
        }
    }
}
