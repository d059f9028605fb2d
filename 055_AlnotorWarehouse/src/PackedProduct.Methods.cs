/*
 * Behaviour of a product paired with a packing: building pairs, filling one from a parsed barcode,
 * and switching the compact serialization mode on and off. TurnOnSmallSerializing registers the
 * base packing and the chosen packing in the product's serializingPackings and fixes a barcode on
 * each. TurnOffSmallSerializing clears those barcodes. Fill maps known parsing keys onto SSCC, the
 * two dates and Quantity, and stores every other key as a FieldValue converted according to its
 * pattern.
 */
using System;
using System.Drawing.Design;
using System.Xml.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	public partial class PackedProduct
	{
        #region Конструкторы

		public PackedProduct(Product product, Packing packing)
		{
			this.product = product;
			this.packing = packing;
		}
        
        #endregion
        
        #region Публичные методы
        public static PackedProduct CreatePackedProductForResult(Product product)
        {
            PackedProduct pp = new PackedProduct(product, null);
            // A packing is set only when the product has exactly one; with several or none, the
            // result keeps a null packing.
            if (product != null && product.Packings.Count == 1)
                pp.packing = product.BasePacking;
            
            return pp;
        }
		
		public override string ToString()
		{
			string Res = product != null ? product.Name : "";
			// Example: product "Milk" with packing "Box" gives "Milk (Box)". An empty or null
			// packing name gives just "Milk", and a null product starts from "" before any suffix.
			if (packing != null && packing.Name != "" && packing.Name != null) Res += " (" + packing.Name + ")";
			return Res;
		}
        
        public void TurnOnSmallSerializing(string barcode)
        {
            if (packing != null)
            {
                // A null barcode falls back to the packing's first barcode, or to "" when it has
                // none; an explicit "" is kept as given.
                if (barcode == null)
                {
                    if (packing.Barcodes.Count > 0) barcode = packing.Barcodes[0];
                    else barcode = "";
                }
                packing.BarcodeForSerializing = barcode;
            }
            if (product == null) return;
            // The list is created only once. The base packing goes in first and gets its own first
            // barcode, unless a barcode is already set on it.
            if (product.Packings.serializingPackings == null)
            {
                product.Packings.serializingPackings = new PackingCollection();
                Packing pack = this.Product.BasePacking;
                if (pack != null)
                {
                    if (pack.BarcodeForSerializing == null)
                    {
                        pack.BarcodeForSerializing = pack.Barcodes.Count == 0 ? "" : pack.Barcodes[0];
                    }

                    product.Packings.serializingPackings.Add(pack);
                }
            }
            // The Contains check keeps the chosen packing from being added twice, for example when
            // it is the base packing itself.
            if (packing != null && !product.Packings.serializingPackings.Contains(packing))
                product.Packings.serializingPackings.Add(packing);
        }
        
        public void TurnOffSmallSerializing()
        {
            if (product != null)
            {
                // Clears the product-level state and the base packing's barcode before the chosen
                // packing's, which may be the same object.
                product.TurnOffSmallSerializing();
                Packing pack = product.BasePacking;
                if (pack != null) pack.BarcodeForSerializing = null;
            }
            
            if (packing != null)
            {
                packing.BarcodeForSerializing = null;
            }
        }


        public static void PackProduct(Product product, PackedProductCollection packedProducts, bool ignoreQuantityPolicy, bool onlyBasePack)
        { 
            // product is dereferenced on every path, so it must not be null.
            if (onlyBasePack)
            {
                PackedProduct pak = new PackedProduct(product, product.BasePacking);
                packedProducts.Add(pak);
                return;
            }

            // With a quantity policy that is not ignored, only the base packing is paired.
            // Otherwise one PackedProduct per packing is appended, so a product with three
            // packings adds three entries.
            if (!ignoreQuantityPolicy && product.QuantityPolicy != null)
            {
                PackedProduct pak = new PackedProduct(product, product.BasePacking);
                packedProducts.Add(pak);
            }
            else
            {
                //Сращиваются все упаковки возможные для выбранного товара (с поддержкой иерархии упаковок)
                foreach (Packing pack in product.Packings)
                {
                    PackedProduct pak = new PackedProduct(product, pack);
                    packedProducts.Add(pak);
                }
            }           
        } 
        #endregion

        /// <summary>
        /// Парсит результат (расшифровку штрихкода), находит информацию о товаре и его упаковке
        /// </summary>
        /// <param name="pRes">Расшифровка</param>
        [IntellisenseAttribute(false)]
        public void Fill(ParsingResult pRes)
        {
            if (pRes == null) return;
            
            foreach (string fieldName in pRes.Values.Keys)
            {
                // "SKU" and "SSCC" both write SSCC; an empty or null value leaves the current one
                // unchanged.
                if(fieldName == "SKU" || fieldName == "SSCC")
                {
                    string value = pRes.Values[fieldName];
                    if (value != null && value != "") this.SSCC = value;
                }
                else if (fieldName == "Date" || fieldName == "RegisteredDate")
                {                                                   
                    string value = pRes.Values[fieldName];                    
                    if (value != null && value != "")
                    {                        
                        string format = pRes.PatternInfos[fieldName];  
                        // The pattern stored for the key is the exact date format; a value that
                        // does not match it raises FormatException out of Fill.
                        this.RegistrationDate = DateTime.ParseExact(value, format, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (fieldName == "ExpDate" || fieldName == "ExpiredDate")
                {
                    string value = pRes.Values[fieldName];
                    if (value != null && value != "")
                    {
                        string format = pRes.PatternInfos[fieldName]; 
                        this.ExpiredDate = DateTime.ParseExact(value, format, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if(fieldName == "Quantity")
                {
                    string value = pRes.Values["Quantity"];
                    if (value != null && value != "")
                    {
                        this.Quantity = AdvancedOps.ConvertToDecimal(value, pRes.PatternInfos["Quantity"]);
                    }
                }
                else
                {
                    FieldValue fv = new FieldValue();
                    fv.FieldName = fieldName;
                    string res = pRes.Values[fieldName];
                    string pattern = pRes.PatternInfos[fieldName];
                    bool doneFloat = false;
                    // Conversion driven by the pattern. A pattern containing '.' is tried as a
                    // number first. If that fails or is not tried, a pattern that parses as an
                    // integer (for example "8") keeps res as the raw string. Any other pattern is
                    // tried as a date format, and the raw string is the final fallback.
                    if (pattern.IndexOf('.') >= 0)
                    {
                        try
                        {
                            double value = AdvancedOps.ConvertToDouble(res, pattern);
                            fv.Value = value;
                            doneFloat = true;
                        }
                        catch { }
                    }
                    if (!doneFloat)
                    {
                        try
                        {
                            Int32 intValue = System.Convert.ToInt32(pattern);
                            fv.Value = res;
                        }
                        catch
                        {
                            try
                            {
                                fv.Value = DateTime.ParseExact(res, pattern, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                fv.Value = res;
                            }
                        }
                        
                    }
                    // A null res is stored as "", so every added FieldValue has a value.
                    if (fv.Value == null) fv.Value = "";
                    this.Fields.Add(fv);
                }
                
            }
        }

        [IntellisenseAttribute(false)]
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            // Without an active session or document type, only the base lookup is used.
            if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.DocumentType == null)
            {
                return base.GetAssociatedFieldInfo(fieldName);
            }

            // A column of the document type with this field name takes priority over the base
            // result.
            FieldInfo res = ActionSession.ActiveSession.DocumentType.Columns.FindByFieldName(fieldName);

            if (res != null)
            {
                return res;
            }
            else
            {
                return base.GetAssociatedFieldInfo(fieldName);
            }
        }
	}

}
