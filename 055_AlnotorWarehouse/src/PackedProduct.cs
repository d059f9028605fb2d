/*
 * Holds one product-and-packing choice with its SSCC, registration and expiry dates, quantity and
 * quantity-policy items, and serializes them by hand through ISerializable. Each settable property
 * assigns the new value and then calls a protected virtual OnXxxChanged hook, but only when the
 * value differs, so subclasses react only to real changes; every hook is empty here. The id
 * constructor resolves both objects through the current runtime context's products manager.
 */
using System;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Сериализуемая структура для хранения информации о назначенном оператором товаре, количестве единиц, 
    /// а также составленная из этого уникальная строка, необходимая для использования в агрегирующей таблице.
    /// </summary>
    [System.Runtime.InteropServices.Guid("6e8ecbe2-41c8-47e4-8e62-4369d80764cc")]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.PackedProduct")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.PackedProduct")] //устанавливает привязку кода в логике рантайма к FabriqueType
    [EntityType(EntityTypeCode.Entity)] //для Парсинга
    [Summary("Внутренний формат представления товара с выбранной упаковкой", "")]
    public partial class PackedProduct : Expandable, System.Runtime.Serialization.ISerializable
    {
        
        /// <summary>
        /// Продукт
        /// </summary>
        private Product product;
        /// <summary>
        /// Упаковка
        /// </summary>
        private Packing packing;
        /// <summary>
        /// SSCC
        /// </summary>
        private string sSCC;
        /// <summary>
        /// Срок годности товара
        /// </summary>
        private DateTime expiredDate;
        /// <summary>
        /// Дата регистрации 
        /// </summary>
        private DateTime registrationDate;
        /// <summary>
        /// Количество
        /// </summary>
        private decimal quantity = 1.0M;
        /// <summary>
        /// Коллекция количеств для применения политики ввода количества
        /// для PackedProduct всегда пустая
        /// для PackedProduct в результате содержит количества для политики ввода количества
        /// </summary>
        private QuantityItemCollection quantities = new QuantityItemCollection();

        /// <summary>
        /// Конструктор
        /// </summary>
        public PackedProduct()
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="productId">Id продукта</param>
        /// <param name="packingId">Id упаковки</param>
        public PackedProduct(string productId, string packingId)
        {
            // The product is looked up with both ids; the packing is then searched again, by
            // packingId, within that product's packings.
            Product product = BaseRuntimeContext.Current.ProductsManager.FindByIds(productId, packingId, null, "");

            if (product != null)
            {
                Packing packing = product.Packings.FindById(packingId);
                // Both fields are assigned together only when the product and the packing are both
                // found; otherwise both stay null, and ProductId and PackingId return "".
                if (packing != null)
                {
                    this.product = product;
                    this.packing = packing;
                }
            }
        }
        
        /// <summary>
        /// Id продукта <see cref="Alnotor.Warehouse.Product">Product</see>.
        /// </summary>
        public string ProductId
        {
            get
            {
                // Returns "" instead of null when no product is set.
                if (Product != null)
                {
                    return Product.Id;
                }
                return "";
            }
        }

        /// <summary>
        /// Продукт  <see cref="Alnotor.Warehouse.Product">Product</see>.
        /// </summary>
        [Alnotor.DataCollection.LocalizedName("Product", "ru-RU")]
        [Alnotor.DataCollection.LocalizedName("Product")]
        [Alnotor.DataCollection.Summary("Выбранный продукт.", "")]
        public Product Product
        {
            get { return product; }
            set
            {
                // Assigning a value equal under != to the current one does not fire
                // OnProductChanged.
                if (product != value)
                {
                    product = value;
                    OnProductChanged();
                }
            }
        }

        /// <summary>
        /// Called after the field is updated, so an override reads the new value through Product.
        /// </summary>
        protected virtual void OnProductChanged()
        {
        }

        /// <summary>
        /// Упаковка  <see cref="Alnotor.Warehouse.Packing">Packing</see>.
        /// </summary>
        [Alnotor.DataCollection.LocalizedName("Packing", "ru-RU")]
        [Alnotor.DataCollection.LocalizedName("Packing")]
        [Alnotor.DataCollection.Summary("Выбранная упаковка.", "")]
        public Packing Packing
        {
            get { return packing; }
            set
            {
                if (packing != value)
                {
                    packing = value;
                    OnPackingChanged();
                }
            }
        }

        /// <summary>
        /// Called only after packing holds the new value.
        /// </summary>
        protected virtual void OnPackingChanged()
        {
        }

        /// <summary>
        /// Id упаковки <see cref="Alnotor.Warehouse.Packing">Packing</see>.
        /// </summary>
        public string PackingId
        {
            get
            {
                if (Packing != null)
                {
                    return Packing.Id;
                }
                return "";
            }
        }

        /// <summary>
        /// SSCC упаковки.
        /// </summary>
        [Alnotor.DataCollection.LocalizedName("SKU", "ru-RU")]
        [Alnotor.DataCollection.LocalizedName("SSCC")]
        [Alnotor.DataCollection.Summary("Аналогично свойству в <see cref=\"Alnotor.Warehouse.DocumentItem\">DocumentItem</see>.", "")]
        public string SSCC
        {
            get { return sSCC; }
            set
            {
                // Strings compare by value, so setting the same text again does not call
                // OnSSCCChanged.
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

        /// <summary>
        /// Срок годности товара.
        /// </summary>
        [Alnotor.DataCollection.LocalizedName("ExpiredDate", "ru-RU")]
        [Alnotor.DataCollection.LocalizedName("ExpiredDate")]
        [Alnotor.DataCollection.Summary("Аналогично свойству в <see cref=\"Alnotor.Warehouse.DocumentItem\">DocumentItem</see>.", "")]
        public DateTime ExpiredDate
        {
            get { return expiredDate; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind does
                // not count as a change.
                if (expiredDate != value)
                {
                    expiredDate = value;
                    OnExpiredDateChanged();
                }
            }
        }

        protected virtual void OnExpiredDateChanged()
        {
        }

        /// <summary>
        /// Количество товара.
        /// При применении политики ввода количества не заполняется.
        /// </summary>
        [Alnotor.DataCollection.LocalizedName("Quantity", "ru-RU")]
        [Alnotor.DataCollection.LocalizedName("Quantity")]
        [Alnotor.DataCollection.Summary("Количество товара. При применении политики ввода количества не заполняется.","")]
        public decimal Quantity
        {
            // Defaults to 1 for a new instance.
            get { return quantity; }
            set
            {
                // decimal equality is numeric, so changing 1.0 to 1.00 does not fire the hook.
                if (quantity != value)
                {
                    quantity = value;
                    OnQuantityChanged();
                }
            }
        }

        protected virtual void OnQuantityChanged()
        {
        }

        /// <summary>
        /// Дата регистрации/производства товара.
        /// </summary>
        [Alnotor.DataCollection.LocalizedName("RegistrationDate", "ru-RU")]
        [Alnotor.DataCollection.LocalizedName("RegistrationDate")]
        [Alnotor.DataCollection.Summary("Аналогично свойству в <see cref=\"Alnotor.Warehouse.DocumentItem\">DocumentItem</see>.", "")]
        public DateTime RegistrationDate
        {
            get { return registrationDate; }
            set
            {
                if (registrationDate != value)
                {
                    registrationDate = value;
                    OnRegistrationDateChanged();
                }
            }
        }

        protected virtual void OnRegistrationDateChanged()
        {
        }

        [Alnotor.DataCollection.LocalizedName("Quantities")]
        [Alnotor.DataCollection.Summary("Количество при применении политики ввода количества.", "")]
        [System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.QuantityItemCollection()")]
        public QuantityItemCollection Quantities
        {
            // Read-only reference: callers change the collection's contents but cannot replace it.
            get { return quantities; }
        }

        //Для сериализации
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // product and packing are written as whole objects, not as ids.
            info.AddValue("product", product);
            info.AddValue("packing", packing);
            // SSCC is the only value written conditionally; when it is null, the "sSCC" entry is
            // absent from the serialized data.
            if (sSCC != null) info.AddValue("sSCC", sSCC);
            info.AddValue("expiredDate", expiredDate);
            info.AddValue("quantity", quantity);
            info.AddValue("registrationDate", registrationDate);
            info.AddValue("quantities", quantities);
            // Besides the members declared in this class, the "fields" member is written too, so
            // serialized copies carry it.
            info.AddValue("fields", fields);
        }
    }
}
