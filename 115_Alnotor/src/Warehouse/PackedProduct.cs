using System;
using System.Collections.Generic;
using Alnotor.Warehouse.VendorLib;
using System.Runtime.Serialization;
using System.Collections;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.DataCollection.Xml;
#if !NORMTYPES
using System.Globalization;
#endif
namespace Alnotor.Warehouse
{
    /// <summary>
    /// Упакованный товар. Класс реализует внутреннюю логику в части пар товар-упаковка.
    /// Насколько это возможно, классы предыдущего уровня Product\Packing должны реализовывать
    /// обще-товарные данные (мнемокод, описания и т.д.)
    /// </summary>
    [Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.BusinessObject)]
    [Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.PackedProduct")]
    [Guid("6e8ecbe2-41c8-47e4-8e62-4369d80764cc")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.PackedProduct")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PackedProduct : Alnotor.DataCollection.Expandable
    {
        private Product product;
        private Packing packing;
        private string sSCC;
        private DateTime expiredDate;
        private decimal quantity;
        private DateTime registrationDate;
        private int packingoffset = -1;


        QuantityItemCollection quantities = new QuantityItemCollection();

        public PackedProduct()
		{
		}
		
        public static Alnotor.Warehouse.PackedProduct CreatePackedProductForResult(Product product)
        {
            PackedProduct p = new PackedProduct(product, (Packing)null);
            if (product != null && product.Packings.Count == 1)
                p.packing = product.BasePacking;
            return p;
        }

        /// <summary>
        /// SerializationInfo and StreamingContext.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private PackedProduct(SerializationInfo info, StreamingContext context)
		{
            Hashtable si = new Hashtable();
            foreach (SerializationEntry se in info)
            {
                si.Add(se.Name, se.Value);
            }
            if (si.Contains("product"))
                product = Alnotor.DataCollection.Convertion.Convert(si["product"], typeof(Alnotor.Warehouse.Product)) as Alnotor.Warehouse.Product;
            if (si.Contains("packing"))
                packing = Alnotor.DataCollection.Convertion.Convert(si["packing"], typeof(Alnotor.Warehouse.Packing)) as Alnotor.Warehouse.Packing;
            if (si.Contains("sSCC"))
                sSCC = Convertion.Convert(si["sSCC"], typeof(string)) as string;
            if (si.Contains("expiredDate"))
                expiredDate = (System.DateTime)Convertion.Convert(si["expiredDate"], typeof(System.DateTime));
            if (si.Contains("quantity"))
                quantity = (System.Decimal)Convertion.Convert(si["quantity"], typeof(System.Decimal));
            if (si.Contains("registrationDate"))
                registrationDate = (System.DateTime)Convertion.Convert(si["registrationDate"], typeof(System.DateTime));

            quantities = new QuantityItemCollection();
            if (si.Contains("quantities"))
            {
                foreach (QuantityItem s in si["quantities"] as IEnumerable)
                    quantities.Add(s);
            }
            fields = new FieldValueCollection();
            if (si.Contains("fields"))
            {
                foreach (FieldValue s in si["fields"] as IEnumerable)
                    fields.Add(s);
            }
        }

        #region Свойства

        /// <summary>
        /// Товар.
        /// </summary>
        public Alnotor.Warehouse.Product Product
        {
            get
            {
                return this.product;
            }
            set
            {
                if (product != value)
                {
                    product = value;
                    OnProductChanged();
                }
            }
        }

        /// <summary>
        /// Called when [product changed].
        /// </summary>
        protected virtual void OnProductChanged()
        {
        }

        /// <summary>
        /// Сдвиг (индекс) упаковки в Product.Packings. -1, если не указана именно упаковка, а только сдвиг от общего списка.
        /// </summary>
        internal int PackingOffset
        {
            get { return packingoffset; }
        }

        /// <summary>
        /// Упаковка.
        /// </summary>
        public Alnotor.Warehouse.Packing Packing
        {
            get
            {
                return this.packing;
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
        /// Called when [packing changed].
        /// </summary>
        protected virtual void OnPackingChanged()
        {
        }

        /// <summary>
        /// Штрих-код SSCC на упаковку.
        /// </summary>
        public string SSCC
        {
            get
            {
                return this.sSCC;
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

        /// <summary>
        /// Called when [SSCC changed].
        /// </summary>
        protected virtual void OnSSCCChanged()
        {
        }

        /// <summary>
        /// Срок годности.
        /// </summary>
        public DateTime ExpiredDate
        {
            get
            {
                return this.expiredDate;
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

        /// <summary>
        /// Called when [expired date changed].
        /// </summary>
        protected virtual void OnExpiredDateChanged()
        {
        }

        /// <summary>
        /// Количество товара в упаковке.
        /// </summary>
        public decimal Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                if (quantity != value)
                {
                    quantity = value;
                    OnQuantityChanged();
                }
            }
        }

        /// <summary>
        /// Called when [quantity changed].
        /// </summary>
        protected virtual void OnQuantityChanged()
        {
        }

        /// <summary>
        /// Дата регистрации товара.
        /// </summary>
        public DateTime RegistrationDate
        {
            get
            {
                return this.registrationDate;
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
        /// Called when [registration date changed].
        /// </summary>
        protected virtual void OnRegistrationDateChanged()
        {
        }

        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Inherit)]
        public DateTime RegisteredDate
        {
            get { return this.RegistrationDate; }
            set { this.RegistrationDate = value; }
        }

        /// <summary>
        /// Количественные значения.
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.QuantityItemCollection()")]
        public QuantityItemCollection Quantities
        {
            get { return quantities; }
        }
        #endregion


        public PackedProduct(Product product, Packing packing)
        {
            this.product = product;
            this.packing = packing;
        }

        public PackedProduct(Product product, int packingOffset)
        {
            this.product = product;
            this.packingoffset = packingOffset;
        }

        public void Fill(Alnotor.Parsing.ParsingResult pRes)
        {
            if (pRes == null) return;
            foreach (string field in pRes.Values.Keys)
            {
                if (field == "SKU" || field == "SSCC")
                {
                    string v = pRes.Values[field];
                    if (v != null && v !="")
                        SSCC = v;
                }
                else if (field == "Date" || field == "RegisteredDate")
                {
                    string v = pRes.Values[field];
                    if (v != null && v != "")
                    {
                        string p = pRes.PatternInfos[field];
                        RegistrationDate = DateTime.ParseExact(v, p, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (field == "ExpDate" || field == "ExpiredDate")
                {
                    string v = pRes.Values[field];
                    if (v != null && v !="")
                    {
                        string p = pRes.PatternInfos[field];
                        ExpiredDate = DateTime.ParseExact(v, p, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (field == "Quantity")
                {
                    string v = pRes.Values[field];
                    if (v != null && v != "")
                        Quantity = (decimal)Alnotor.Warehouse.Compact.AdvancedOps.ConvertToDecimal(v, pRes.PatternInfos[field]);
                }
                else
                {
                    FieldValue fv = new FieldValue();
                    fv.FieldName = field;
                    string val = pRes.Values[field];
                    string form = pRes.PatternInfos[field];
                    bool isvalued = false;
                    // Пробуем парсить как дробное число
                    if (form.IndexOf('.') >= 0)
                    {
                        try
                        {
                            var d = Alnotor.Warehouse.Compact.AdvancedOps.ConvertToDouble(val, form);
                            fv.Value = d;
                            isvalued = true;
                        }
                        catch { }
                    }
                    // Пробуем конвертиловать как число
                    if (!isvalued)
                    {
                        try
                        {
                            int z = Convert.ToInt32(form);
                            fv.Value = val;
                        }
                        catch
                        {
                            // Пробуем конвертиловать как дату
                            try
                            {
                                fv.Value = DateTime.ParseExact(val, form, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                // Конвертиловать не получилось - пишем как есть
                                fv.Value = val;
                            }
                        }
                    }
                    if (fv.Value == null) fv.Value = "";
                    this.Fields.Add(fv);
                }
            }
        }
    }
}
