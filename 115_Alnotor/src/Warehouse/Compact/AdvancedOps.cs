/*
 * Converts numeric strings into double or decimal values using an implied decimal scale taken from
 * a format string, and fills a packed-product collection with product/packing pairs. Both
 * conversions follow the same format rule. The PackProduct overloads choose between adding only
 * the base packing and adding every packing of the product.
 */
using Alnotor.DataCollection;
using System;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>Static support class based on low-level calls</summary>
    internal partial class AdvancedOps
    {
        public static double ConvertToDouble(string doubleStr, string format)
        {
            // A null format is treated as empty, so Split below yields one part and the value is
            // returned unscaled.
            if (format == null)
                format = "";

            // The part after the first '.' or ',' gives the number of implied decimal digits; for
            // "8.2" the parts are "8" and "2".
            string[] parts = format.Split('.', ',');
            if (parts.Length > 1)
            {
                int digits = 0;
                // A missing or non-numeric digit count leaves digits at 0, so the parsed value is
                // returned unscaled.
                try { digits = int.Parse(parts[1]); }
                catch { }
                double r = Convertion.ToDouble(doubleStr);
                if (digits > 0)
                    r /= Math.Pow(10, digits);

                return r;
            }
            else
            {
                return Convertion.ToDouble(doubleStr);
            }
        }

        //как функция, только в Decimal...
        public static decimal ConvertToDecimal(string doubleStr, string format)
        {
            if (format == null)
                format = "";

            string[] parts = format.Split('.', ',');
            if (parts.Length > 1)
            {
                int digits = 0;
                try { digits = int.Parse(parts[1]); }
                catch { }
                decimal r = Convertion.ToDecimal(doubleStr);
                if (digits > 0)
                {
                    // Pow is built by repeated multiplication: for digits 3 the loop runs twice,
                    // giving 10*10*10 = 1000.
                    int Pow = 10;
                    for (int i = 0; i < digits - 1; i++)
                        Pow *= 10;
                    r /= (decimal)Pow;
                }

                return r;
            }
            else
            {
                return Convertion.ToDecimal(doubleStr);
            }
        }

        /// <summary>
        /// Shortcut that allows duplicates by passing noRepeats as false.
        /// </summary>
        public static void PackProduct(Product product, PackedProductCollection packedProducts, bool ignoreQuantityPolicy, bool onlyBasePack)
        {
            PackProduct(product, packedProducts, ignoreQuantityPolicy, onlyBasePack, false);
        }

        /// <summary>Packs given product into given collection</summary>
        /// <param name="packedProducts">Destination collection</param>
        public static void PackProduct(Product product, PackedProductCollection packedProducts, bool ignoreQuantityPolicy, bool onlyBasePack, bool noRepeats)
        {
            // onlyBasePack takes priority over the quantity policy and noRepeats, and adds exactly
            // one entry with the base packing.
            if (onlyBasePack)
            {
                PackedProduct packedProd = new PackedProduct(product, product.BasePacking);
                packedProducts.Add(packedProd);
            }
            else
            {
                // If scanning is not allowed by policy, then set the base package
                if (!ignoreQuantityPolicy && product.QuantityPolicy != null)
                {
                    PackedProduct packedProd = new PackedProduct(product, product.BasePacking);
                    packedProducts.Add(packedProd);
                }
                else // Otherwise scan all packages that are in the product
                {
                    foreach (Packing pack in product.Packings)
                    {
                        // With noRepeats, a packing already present in the collection under this
                        // product id and packing id is skipped, so repeated calls do not add the
                        // same pair twice.
                        if (noRepeats)
                            if (packedProducts.FindByIds(product.Id, pack.Id).Count > 0)
                                continue;

                        PackedProduct packedProd = new PackedProduct(product, pack);
                        packedProducts.Add(packedProd);
                    }
                }
            }
        }
    }
}
