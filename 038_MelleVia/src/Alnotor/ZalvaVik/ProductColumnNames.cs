namespace Alnotor.ZalvaVik
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;

    using Alnotor;
    using Newtonsoft.Json;


    /// <summary>
    /// Имена колонок.
    /// </summary>
    public class ProductColumnNames
    {
        /// <summary>
        /// The name column.
        /// </summary>
        public static string nameColumn = "name";

        /// <summary>
        /// The Id column.
        /// </summary>
        public static string idColumn = "product_id";

        /// <summary>
        /// The barcode column.
        /// </summary>
        public static string barcodeColumn = "barcode";

        /// <summary>
        /// The marking column.
        /// </summary>
        public static string markingColumn = "marking";

        /// <summary>
        /// The remains column.
        /// </summary>
        public static string remainsColumn = "remains";

        /// <summary>
        /// The price column.
        /// </summary>
        public static string priceColumn = "price";

        /// <summary>
        /// The packing id column.
        /// </summary>
        public static string packingIdColumn = "packing_id";

        /// <summary>
        /// The packing name column.
        /// </summary>
        public static string packingNameColumn = "packing_name";

        /// <summary>
        /// The units quantity column name.
        /// </summary>
        public static string unitsQuantityColumn = "units_of_measure_qty";

        /// <summary>
        /// The quantity policy column
        /// </summary>
        public static string qtyPolicyColumn = "qty_policy";

        /// <summary>
        /// The mapping.
        /// </summary>
        private static Dictionary<string, string> mapping;

        /// <summary>
        /// Initializes static members of the <see cref="ProductColumnNames"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ProductColumnNames()
        {
            // Nine entries are added. qtyPolicyColumn has no entry, so it passes through
            // unchanged. Keys are read once here, so later changes to the public static fields do
            // not affect the mapping.
            mapping = new Dictionary<string, string>(10);
            //// Add properties views

            mapping.Add(nameColumn, "@name");
            // Add throws on a duplicate key. The column name fields must therefore stay distinct,
            // or the type fails to initialize. Example: "product_id" becomes "@id".
            mapping.Add(idColumn, "@id"); 
            mapping.Add(barcodeColumn, "@barcodes");
            mapping.Add(markingColumn, "@markings");
            mapping.Add(remainsColumn, "@quantity");
            mapping.Add(priceColumn, "@price");
            mapping.Add(packingIdColumn, "@packing");
            mapping.Add(packingNameColumn, "@packing_name");
            mapping.Add(unitsQuantityColumn, "@units_of_measure_qty");
        }

        /// <summary>
        /// Translates the name of the obsolete.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TranslateObsoleteFieldName(string value)
        {
            // Null or empty input gives String.Empty, whereas PalletsColumnNames throws here.
            if (String.IsNullOrEmpty(value))
                return String.Empty;

            // find if it's known field
            foreach (var item in mapping)
            {
                // compare normal propertyName
                if (ExchangeHelper.CheckName(item.Key, value))
                {
                    // An empty mapped value marks a known field whose name is kept as given.
                    if (String.IsNullOrEmpty(item.Value))
                        return value;

                    // The first key that CheckName accepts wins. For example, "barcode" gives
                    // "@barcodes".
                    return item.Value;
                }
            }
            // Unknown names are returned unchanged.
            return value;
        }
    }
}
