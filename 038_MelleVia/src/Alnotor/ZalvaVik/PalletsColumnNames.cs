namespace Alnotor.ZalvaVik
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Alnotor;
    using Newtonsoft.Json;

    #endregion

    /// <summary>
    /// The Pallet named columns class.
    /// </summary>
    public class PalletsColumnNames
    {
        #region static

        /// <summary>
        /// The barcode column.
        /// </summary>
        public static string barcodeColumn = "barcode";

        /// <summary>
        /// The mapping.
        /// </summary>
        private static Dictionary<string, string> Mapping = new Dictionary<string, string>(1);

        /// <summary>
        /// Initializes static members of the <see cref="PalletsColumnNames"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static PalletsColumnNames()
        {
            // An empty target makes barcode a known field that keeps its given name.
            Mapping.Add(barcodeColumn, "");
        }

        /// <summary>
        /// The translate obsolete field name.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The System.String.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TranslateObsoleteFieldName(string value)
        {
            // Unlike ProductColumnNames, null or empty input throws. The method name is passed as
            // the parameter name.
            if (String.IsNullOrEmpty(value))
                throw new ArgumentNullException("TranslateObsoleteFieldName");

            // find if it's known field
            foreach (var item in Mapping)
            {
                // compare normal propertyName
                if (ExchangeHelper.CheckName(item.Key, value))
                {
                    // The only entry has an empty value, so a match returns the input as passed.
                    if (String.IsNullOrEmpty(item.Value))
                        return value;

                    return item.Value;
                }
            }

            // With the current mapping, every call that does not throw returns value unchanged.
            return value;
        }

        #endregion
    }
}
