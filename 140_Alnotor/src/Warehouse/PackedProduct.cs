/*
 * Represents one product line with a chosen packing, a quantity, an SSCC, expiry and registration
 * dates, and extra named fields inherited from Expandable. The packing is either held directly or
 * loaded on the first read of Packing from an offset through TriePackingCollection. When the
 * product has a QuantityPolicy, Quantity is not stored but derived from the Quantities breakdown,
 * and setting it rebuilds that breakdown. Values arrive through the constructors, the property
 * setters or Fill from a ParsingResult. They leave through binary ISerializable or through the XML
 * constructor and WriteObjectData pair, which use the same attribute and node names.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Продукт (товар) с конкретной выбранной упаковкой.
    /// </summary>
    [EntityType(EntityTypeCode.Item)]
    [EntityBind("Alnotor.Warehouse.PackedProduct")]
    [Summary("Внутренний формат представления товара с выбранной упаковкой", "")]
    [System.Runtime.InteropServices.GuidAttribute("6e8ecbe2-41c8-47e4-8e62-4369d80764cc")]
    [Intellisense(true)]
    public class PackedProduct : Expandable, ISerializable, Alnotor.DataCollection.Xml.IXmlSelfSerializable
    {
        /// <summary>
        /// Backing field for Product. The constructors, Clone and the XML constructor assign it
        /// directly, so OnProductChanged fires only through the Product setter.
        /// </summary>
        Product product=null;

        /// <summary>
        /// Продукт в данном PackedProduct
        /// </summary>
        [LocalizedName("Product", "ru-RU")]
        [LocalizedName("Product", "")]
        [Summary("Выбранный продукт.", "")]
        public Product Product
        {
            get
            {
                return product;
            }
            set
            {
                // Assigning a value that passes this check as unchanged leaves both the field and
                // the hook untouched.
                if (product != value)
                {
                    product = value;
                    OnProductChanged();
                }
            }
        }

        /// <summary>
        /// Overridable hook, empty here, called by the Product setter after the field changes.
        /// </summary>
        protected virtual void OnProductChanged()
        {
        }

        /// <summary>
        /// Идентификатор (код) Product.
        /// </summary>
        public string ProductId
        {
            get
            {
                // Goes through the property, so a missing product gives an empty string rather
                // than null.
                if (Product != null)
                    return Product.Id;
                else
                    return "";
            }
        }


        /// <summary>
        /// Offset of a packing to load lazily, where -1 means no offset was given. Only the offset
        /// constructor and Clone set it.
        /// </summary>
        private int packingoffset = -1;
        /// <summary>
        /// Упаковка не задана.
        /// </summary>
        [Intellisense(false)]
        public bool WithoutPacking
        {
            get
            {
                // True only when no packing is cached and no offset is pending, so a product built
                // from an offset counts as having a packing before it is loaded.
                return packing == null && packingoffset == -1;
            }
        }

        /// <summary>
        /// Упаковка загружена.
        /// </summary>
        [Intellisense(false)]
        public bool PackingLoaded
        {
            get
            {
                // Reads the field rather than the property, so checking it never triggers the lazy
                // load.
                return packing != null;
            }
        }


        /// <summary>
        /// Смещение упаковки в ProductsManager
        /// </summary>
        internal int PackingOffset
        {
            get
            {
                return packingoffset;
            }
        }

        Packing packing=null;

        /// <summary>
        /// Упаковка товара
        /// </summary>
        [LocalizedName("Packing", "ru-RU")]
        [LocalizedName("Packing", "")]
        [Summary("Выбранная упаковка.", "")]
        public Packing Packing
        {
            get
            {
                // Lazy load: when no packing is cached, a product is set and the offset is 0 or
                // more, the packing is fetched once and kept in the field, and later reads return
                // that cached object. Without a product the offset is never used.
                if (packing == null && product != null && packingoffset > -1)
                    packing = TriePackingCollection.LoadByOffset(product, packingoffset, true);
                return packing;
            }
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
        /// Идентификатор упаковки (PackingId)
        /// </summary>
        public string PackingId
        {
            get
            {
                // Reading Packing here can trigger the lazy load from the offset.
                if (Packing != null)
                    return Packing.Id;
                else
                    return "";
            }
        }

        /// <summary>
        /// Заменить упаковку с пересчетом количества
        /// </summary>
        public void ChangePacking(Packing newPack)
        {
            // The current quantity is converted from the old packing to the new one before the
            // packing is replaced, so the conversion still sees the old packing. The field is
            // assigned directly, so OnPackingChanged does not fire. Only the stored field is
            // converted, so under a quantity policy the Quantities items are left as they were.
            quantity = newPack.ConvertFrom(quantity, this.Packing);
            packing = newPack;
        }

        protected virtual void OnPackingChanged()
        {
        }

        /// <summary>
        /// Fill sets this from the SKU or SSCC keys, and binary serialization leaves it out when it
        /// is null.
        /// </summary>
        string sSCC;
        /// <summary>
        /// Аналогично свойству в DocumentItem
        /// </summary>
        [LocalizedName("SKU", "ru-RU")]
        [LocalizedName("SSCC", "")]
        [Summary("Аналогично свойству в <see cref=\"Alnotor.Warehouse.DocumentItem\">DocumentItem</see>.", "")]
        public string SSCC
        {
            get
            {
                return sSCC;
            }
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

        /// <summary>
        /// Holds DateTime.MinValue until it is set, and the XML constructor also leaves that value
        /// when the attribute cannot be converted.
        /// </summary>
        DateTime expiredDate;
        /// <summary>
        /// Аналогично свойству в DocumentItem
        /// </summary>
        [LocalizedName("ExpiredDate", "ru-RU")]
        [LocalizedName("ExpiredDate", "")]
        [Summary("Аналогично свойству в <see cref=\"Alnotor.Warehouse.DocumentItem\">DocumentItem</see>.", "")]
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
        {
        }
        /// <summary>
        /// Stored quantity, starting at 1. The getter uses it only when there is no QuantityPolicy,
        /// but QuantityString, QuantityInBasePacking, ChangePacking, serialization and Clone read
        /// the field in every case.
        /// </summary>
        decimal quantity = 1;

        /// <summary>
        /// Количество товара
        /// </summary>
        /// <remarks>При применении политики ввода количества не заполняется.</remarks>
        [LocalizedName("Quantity", "ru-RU")]
        [LocalizedName("Quantity", "")]
        [Summary("Количество товара. При применении политики ввода количества не заполняется.", "")]
        public decimal Quantity
        {
            get
            {
                // Without a product or policy, the stored field is returned. Otherwise the result
                // is the sum over Quantities of each item's quantity times its packing's
                // UnitsQuantity. For example, 2 items of a 12-unit packing plus 1 of a 1-unit
                // packing give 25.
                if (product == null || product.QuantityPolicy == null)
                    return quantity;
                else
                {
                    decimal sum = 0;
                    foreach (QuantityItem quantityItem in Quantities)
                        sum += quantityItem.Packing.UnitsQuantity * quantityItem.Quantity;
                    return sum;
                }
            }
            set
            {
                // With a policy, the value is split across the policy's packings in the listed
                // order. Every packing except the last takes the whole number of its units that
                // fit, and the last takes whatever remains, which may be fractional. For example,
                // 25 with packings of 12 and 1 units gives 2 and 1, and with 12 and 5 units it
                // gives 2 and 0.2.
                if (product != null && product.QuantityPolicy != null)
                {
                    // Earlier items are discarded first. If a packing id is not found, the
                    // exception leaves only the items added before it.
                    Quantities.Clear();
                    decimal lastQty = value;
                    for (int i = 0; i < product.QuantityPolicy.PackingIds.Count; i++)
                    {
                        Packing packing = this.Product.Packings.FindById(product.QuantityPolicy.PackingIds[i]);
                        if (packing == null)
                            throw new Exception(string.Format(LR.Get("Package with code {0} was not found for the product with code {1}"), product.QuantityPolicy.PackingIds[i], product.Id));

                        decimal qty = 0;
                        if (i == product.QuantityPolicy.PackingIds.Count - 1)
                            qty = lastQty / packing.UnitsQuantity;
                        else
                            qty = (int)(lastQty / packing.UnitsQuantity);
                        QuantityItem quantityItem = new QuantityItem();
                        quantityItem.Packing = packing;
                        quantityItem.Quantity = qty;
                        this.Quantities.Add(quantityItem);
                        // Subtracts the units this packing took, so the next packing sees only the
                        // remainder.
                        lastQty -= qty * packing.UnitsQuantity;
                    }
                    // Under a policy this fires on every set, even when the total is unchanged,
                    // and the stored quantity field is not touched on this path.
                    OnQuantityChanged();
                }
                else
                {
                    if (quantity != value)
                    {
                        quantity = value;
                        OnQuantityChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Количество в базовых единицах измерения
        /// </summary>
        public decimal QuantityInUnits
        {
            get
            {
                // Under a policy, Quantity is already a sum in units, so it is returned without
                // conversion. Without a packing it is also returned as is. Otherwise the packing's
                // ConvertTo is called with a null target.
                if (Packing == null || (product != null && product.QuantityPolicy != null))
                    return Quantity;
                else
                    return Packing.ConvertTo(Quantity, null);
            }
        }

        /// <summary>
        /// Количество в базовых единицах измерения
        /// </summary>
        public decimal QtyInUnits
        {
            get
            {
                // Short alias that returns QuantityInUnits unchanged.
                return QuantityInUnits;
            }
        }

        /// <summary>
        /// Количество в базовой упаковке товара
        /// </summary>
        public decimal QuantityInBasePacking
        {
            get
            {
                // Without a product or packing, Quantity is returned. Otherwise the stored field,
                // not Quantity, is converted from the selected packing to the product's
                // BasePacking, so under a policy the Quantities breakdown plays no part here.
                if (product == null || Packing == null)
                    return Quantity;
                else
                    return Packing.ConvertTo(quantity, product.BasePacking);
            }
        }

        /// <summary>
        /// Количество в базовой упаковке товара
        /// </summary>
        public decimal QtyInBasePacking
        {
            get
            {
                // Short alias that returns QuantityInBasePacking unchanged.
                return QuantityInBasePacking;
            }
        }

        /// <summary>
        /// XML attribute alias of Quantity. Both accessors go through Quantity, including the
        /// policy split on set.
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Attribute)]
        public decimal CurrentQuantity
        {
            get { return Quantity; }
            set { Quantity = value; }
        }

        /// <summary>
        /// A second XML attribute alias of Quantity that behaves the same as CurrentQuantity.
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Attribute)]
        public decimal DeclaredQuantity
        {
            get { return Quantity; }
            set { Quantity = value; }
        }

        /// <summary>
        /// Overridable hook, empty here, called after the Quantity setter changes the value or
        /// rebuilds the breakdown.
        /// </summary>
        protected virtual void OnQuantityChanged()
        {
        }

        DateTime registrationDate;
        /// <summary>
        /// Аналогично свойству в DocumentItem
        /// </summary>
        [LocalizedName("RegistrationDate", "ru-RU")]
        [LocalizedName("RegistrationDate", "")]
        [Summary("Аналогично свойству в <see cref=\"Alnotor.Warehouse.DocumentItem\">DocumentItem</see>.", "")]
        public DateTime RegistrationDate
        {
            get
            {
                return registrationDate;
            }
            set
            {
                if (registrationDate != value)
                {
                    registrationDate = value;
                    OnRegistrationDateChanged();
                }
            }
        }

        /// <summary>
        /// XML attribute alias of RegistrationDate, so setting it also fires
        /// OnRegistrationDateChanged.
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Attribute)]
        public DateTime RegisteredDate
        {
            get { return RegistrationDate; }
            set { RegistrationDate = value; }
        }

        protected virtual void OnRegistrationDateChanged()
        {
        }


        /// <summary>
        /// Breakdown of the quantity by packing, rebuilt by the Quantity setter when the product
        /// has a policy. The property has no setter, but the collection it returns can still be
        /// changed.
        /// </summary>
        [LocalizedName("Quantities", "")]
        [Summary("Количество при применении политики ввода количества.", "")]
        [System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.QuantityItemCollection()")]
        public QuantityItemCollection Quantities
        {
            get
            {
                return quantities;
            }
        }

        /// <summary>
        /// The XML constructor replaces this with the deserialized collection, or with a new empty
        /// one when the node is absent.
        /// </summary>
        QuantityItemCollection quantities = new QuantityItemCollection();

        #region GetObjectData ISerializable
        /// <summary>
        /// Writes the resolved Packing, which can trigger the lazy load, and does not store the
        /// offset itself. sSCC is added only when it is not null, and fields comes from the base
        /// class.
        /// </summary>
        void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("product", product);
            info.AddValue("packing", Packing);
            if (sSCC != null)
                info.AddValue("sSCC", sSCC);
            info.AddValue("expiredDate", expiredDate);
            info.AddValue("quantity", quantity);
            info.AddValue("registrationDate", registrationDate);
            info.AddValue("quantities", quantities);
            info.AddValue("fields", fields);
        }
        #endregion GetObjectData ISerializable

        /// <summary>
        /// Leaves product and packing null, the offset at -1 and the quantity at 1.
        /// </summary>
        public PackedProduct()
        {
        }

        public PackedProduct(string productId, string packingId)
        {
            // Both objects are kept only when the product and then its packing are found. If
            // either lookup fails, both stay null. The fields are set directly, so no change hooks
            // fire.
            Product foundProduct = ProductsManager.FindByIds(productId, packingId);
            if (foundProduct != null)
            {
                Packing foundPacking = foundProduct.Packings.FindById(packingId);
                if (foundPacking != null)
                {
                    this.product = foundProduct;
                    this.packing = foundPacking;
                }
            }
        }

        public PackedProduct(Alnotor.Warehouse.Product product, Alnotor.Warehouse.Packing packing)
        {
            this.product = product;
            this.packing = packing;
        }

        /// <summary>
        /// Stores only the offset and leaves the packing unloaded until Packing is first read.
        /// </summary>
        public PackedProduct(Alnotor.Warehouse.Product product, int packingOffset)
        {
            this.product = product;
            this.packingoffset = packingOffset;
        }

        public static PackedProduct CreatePackedProductForResult(Alnotor.Warehouse.Product product)
        {
            // The cast selects the Packing overload, so the offset stays -1. A product with
            // exactly one packing gets its BasePacking selected, and with none or several the
            // packing stays null.
            PackedProduct p = new PackedProduct(product, (Packing)null);
            if (product != null)
            {
                if (product.Packings.Count == 1)
                {
                    p.packing = product.BasePacking;
                }
            }
            return p;
        }

        public override string ToString()
        {
            // Returns the product name, followed by the packing name in parentheses only when
            // there is no quantity policy and the packing has a name. For example, a product named
            // Milk with a packing named Box gives Milk (Box).
            if (product == null)
                return "";
            StringBuilder sb = new StringBuilder();

            sb.Append(product.Name);

            if (product.QuantityPolicy == null &&
                Packing != null && !String.IsNullOrEmpty(Packing.Name))
                sb.AppendFormat(null, " ({0})", Packing.Name);

            return sb.ToString();
        }

        public override bool Equals(object obj)
        {
            // If the type doesn't match, it's definitely not equal
            if (!(obj is PackedProduct))
                return false;
            // Two objects are equal when the other is a PackedProduct and all seven properties
            // below pass their != checks. Fields are not compared, Quantity is read through the
            // property, and reading Packing on either side may trigger the lazy load.
            // PackedProductCollection relies on this for its duplicate check and for removal.
            PackedProduct other = (PackedProduct)obj;

            if (SSCC != other.SSCC)
                return false;
            if (ExpiredDate != other.ExpiredDate)
                return false;
            if (Quantity != other.Quantity)
                return false;
            if (RegistrationDate != other.RegistrationDate)
                return false;
            if (Quantities != other.Quantities)
                return false;
            if (Product != other.Product)
                return false;
            if (Packing != other.Packing)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Получить строку с единицами измерения и их количествами.
        /// </summary>
        /// <remarks>В политике ввода количества есть свои разбиения по количеству. Если же у товара нет политики ввода количества, то
        /// берётся количество из выбранной упаковки.</remarks>
        public string QuantityString
        {
            get
            {
                // There are three cases. Without a policy, the stored quantity is formatted with
                // the packing. A policy with items joins each item's quantity, in invariant
                // culture, with its packing name, so items 2 Box and 3 Piece give "2 Box 3 Piece".
                // A policy with no items falls back to the product-aware overload.
                if (product == null)
                    return "";
                if (product.QuantityPolicy == null)
                    return Compact.AdvancedOps.GetQuantityString(Packing, quantity);

                if (quantities.Count > 0)
                {
                    string result = "";
                    foreach (QuantityItem qty in quantities)
                    {
                        if (result != "")
                            result += " ";
                        result += qty.Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        if (qty.Packing != null && qty.Packing.Name != null)
                            result = result + " " + qty.Packing.Name;
                    }
                    return result;
                }
                else
                    return Compact.AdvancedOps.GetQuantityString(product, Packing, quantity);
            }
        }

        public string Name
        {
            get
            {
                if (Product != null)
                    return Product.Name;
                else
                    return "";
            }
        }

        [Intellisense(false)]
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            // The columns of the active session's document type are searched first. The base
            // lookup is used when there is no session, no document type or no matching column.
            if (Compact.ActionSession.ActiveSession == null || Compact.ActionSession.ActiveSession.DocumentType == null)
                return base.GetAssociatedFieldInfo(fieldName);
            FieldInfo res = Compact.ActionSession.ActiveSession.DocumentType.Columns.FindByFieldName(fieldName);
            if (res != null)
                return res;
            return base.GetAssociatedFieldInfo(fieldName);
        }

        [Intellisense(false)]
        public override FieldGroup GetAssociatedFieldGroup(string groupName)
        {
            // Same order as GetAssociatedFieldInfo: the active document type's columns first, then
            // the base class.
            if (Compact.ActionSession.ActiveSession == null || Compact.ActionSession.ActiveSession.DocumentType == null)
                return base.GetAssociatedFieldGroup(groupName);
            FieldGroup res = GetFieldGroup(groupName, Compact.ActionSession.ActiveSession.DocumentType.Columns);
            if (res != null)
                return res;
            return base.GetAssociatedFieldGroup(groupName);
        }

        [Intellisense(false)]
        public override object GetField(string fieldName)
        {
            // These four names match case-insensitively, and any other name goes to the base. A
            // null name throws on ToLowerInvariant.
            switch (fieldName.ToLowerInvariant())
            {
                case "product":
                    return Product;

                case "productid":
                    return ProductId;

                case "packingid":
                    return PackingId;

                case "packing":
                    return Packing;
            }
            return base.GetField(fieldName);
        }

        [Intellisense(false)]
        public void Fill(ParsingResult pRes)
        {
            // A null result is ignored. Keys are routed by exact, case-sensitive name. Known keys
            // go through the typed property setters, so the change hooks fire, and a null or empty
            // value leaves the property unchanged.
            if (pRes == null)
                return;
            foreach (string key in pRes.Values.Keys)
            {
                if (key == "SKU" || key == "SSCC")
                {
                    string val = pRes.Values[key];
                    if (val != null && val != "")
                        SSCC = val;
                }
                else if (key == "Date" || key == "RegisteredDate")
                {
                    string val = pRes.Values[key];
                    if (val != null && val != "")
                    {
                        string format = pRes.PatternInfos[key];
                        // ParseExact with the key's pattern and invariant culture throws
                        // FormatException on a mismatch. That stops the fill, while keys handled
                        // earlier stay applied.
                        RegistrationDate = DateTime.ParseExact(val, format, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (key == "ExpDate" || key == "ExpiredDate")
                {
                    string val = pRes.Values[key];
                    if (val != null && val != "")
                    {
                        string format = pRes.PatternInfos[key];
                        ExpiredDate = DateTime.ParseExact(val, format, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (key == "Quantity")
                {
                    string val = pRes.Values["Quantity"];
                    if (val != null && val != "")
                        Quantity = Compact.AdvancedOps.ConvertToDecimal(val, pRes.PatternInfos["Quantity"]);
                }
                else
                {
                    // Any other key becomes an extra field whose value type is guessed from its
                    // pattern.
                    FieldValue fv = new FieldValue();
                    fv.FieldName = key;
                    string val = pRes.Values[key];
                    string format = pRes.PatternInfos[key];

                    bool success = false;
                    // A pattern containing a dot is tried as a number first. If that fails, the
                    // checks below still run.
                    if (format.IndexOf('.') >= 0)
                    {
                        try
                        {
                            double dval = Compact.AdvancedOps.ConvertToDouble(val, format);
                            fv.Value = dval;
                            success = true;
                        }
                        catch
                        {
                        }
                    }

                    if (!success)
                    {
                        try
                        {
                            // A pattern that is itself an integer keeps the raw string, so pattern
                            // 5 stores the text unchanged. Otherwise a date parse with the pattern
                            // is tried, and the raw string is the last fallback.
                            Convert.ToInt32(format);
                            fv.Value = val;
                        }
                        catch
                        {
                            try
                            {
                                fv.Value = DateTime.ParseExact(val, format, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                fv.Value = val;
                            }
                        }
                    }
                    // A null value is stored as an empty string instead.
                    if (fv.Value == null)
                        fv.Value = "";

                    // Unlike the known keys, empty values are still added here.
                    Fields.Add(fv);
                }
            }
        }

        #region Xml Self Serialization
        [Intellisense(false)]
        public PackedProduct(Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
        {
            // Conversion failures are swallowed, which leaves DateTime.MinValue in place.
            try
            {
                expiredDate = (DateTime)Alnotor.DataCollection.Convertion.Convert(formater.ReadAttribute(schema, "expiredDate", false), typeof(DateTime));
            }
            catch
            {
            }
            try
            {
                registrationDate = (DateTime)Alnotor.DataCollection.Convertion.Convert(formater.ReadAttribute(schema, "registrationDate", false), typeof(DateTime));
            }
            catch
            {
            }
            sSCC = formater.ReadAttribute(schema, "sSCC", false);
            // Assigned to the field directly, so no policy split or hook runs during
            // deserialization.
            quantity = Alnotor.DataCollection.Convertion.ToDecimal(formater.ReadAttribute(schema, "quantity", false));
            fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
            if (fields == null)
                fields = new FieldValueCollection();
            // Packing and Product are read from the nodes that WriteObjectData writes. The offset
            // stays -1, so no lazy loading happens afterwards.
            packing = formater.ReadNode(this, schema, "Packing", false) as Packing;
            product = formater.ReadNode(this, schema, "Product", false) as Product;
            quantities = formater.ReadNode(this, schema, "Quantities", false) as QuantityItemCollection;
            // A missing Quantities node gives an empty collection, just as a missing Fields node
            // does above.
            if (quantities == null)
                quantities = new QuantityItemCollection();
        }

        [Intellisense(false)]
        public void WriteObjectData(Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "expiredDate", ExpiredDate, false);
            formater.WriteAttribute(schema, "registrationDate", RegistrationDate, false);

            formater.WriteAttribute(schema, "sSCC", sSCC, false);
            formater.WriteAttribute(schema, "quantity", quantity, false);

            if (product != null)
            {
                // Locking the product keeps the marks set here and cleared after the write from
                // mixing with another PackedProduct's WriteObjectData on the same product.
                lock (product)
                {
                    // The base packing, the selected packing and every packing in Quantities are
                    // marked on the product before the Product node is written, then cleared right
                    // after, so the marks last only for that write.
                    Packing bp = product.BasePacking;
                    if (bp != null)
                        product.SetImportantPacking(bp);

                    // This local shadows the packing field, and reading the property can load the
                    // packing from its offset.
                    Packing packing = this.Packing;
                    if (packing != null)
                        product.SetImportantPacking(packing);

                    if (quantities != null && quantities.Count > 0)
                    {
                        foreach (QuantityItem item in quantities)
                        {
                            product.SetImportantPacking(item.Packing);
                        }
                    }
                    formater.WriteNode(schema, "Product", this.Product, false);
                    product.ClearImportantPackings();
                }
            }
            // The Packing and Fields nodes are written whether or not there is a product.
            // Quantities is written only when it is not empty, and the XML constructor turns its
            // absence back into an empty collection.
            formater.WriteNode(schema, "Packing", this.Packing, false);
            formater.WriteNode(schema, "Fields", fields, false);
            if (quantities != null && quantities.Count > 0)
                formater.WriteNode(schema, "Quantities", quantities, false);
        }
        #endregion Xml Self Serialization

        /// <summary>
        /// Make a copy of PackedProduct.
        /// </summary>
        public PackedProduct Clone()
        {
            // The copy shares the Product and Packing references. The offset is copied, so an
            // unloaded packing can still load later. Quantity items and fields are rebuilt as new
            // objects that still point at the same packings and values.
            PackedProduct res = new PackedProduct();
            res.product = product;
            res.packing = packing;
            res.packingoffset = packingoffset;
            res.sSCC = sSCC;
            res.expiredDate = expiredDate;
            res.registrationDate = registrationDate;
            res.quantity = quantity;
            if (quantities != null)
                foreach (QuantityItem src in quantities)
                {
                    QuantityItem quat = new QuantityItem();
                    quat.Quantity = src.Quantity;
                    quat.Packing = src.Packing;
                    res.quantities.Add(quat);
                }
            if (fields != null)
                foreach (FieldValue f in fields)
                {
                    FieldValue nf = new FieldValue(f.FieldName, f.value);
                    res.fields.Add(nf);
                }
            return res;
        }
    }
}
