/*
 * Holds the SQL text used to look up products by id, barcode, name, pack id, product plus pack,
 * and a full product list. Each description gives the parameter name its query must use, such as
 * @prodId or @prodBarcode. The inherited template and both table names are hidden, so only these
 * queries and the field mappings can be edited. ProductMappingCollection is only a named list of
 * these mappings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Alnotor.Connectivity.MSSQL.Interfaces;

namespace Alnotor.Connectivity.MSSQL
{
    public class ProductMapping : TableMapping, IProductMapping
    {
        [Browsable(false)]
        public override string SQLTemplate { get; set; }
        [Browsable(false)]
        public override string NameMS { get; set; }
        [Browsable(false)]
        public override string NameExt { get; set; }
        [Category("SQL")]
        [DisplayName("Запрос по ID товара")]
        [Description("Поиск товара по id. Для параметра поиска используются константа @prodId")]
        public string SQLByProductId { get; set; }
        [Category("SQL")]
        [DisplayName("Запрос по ШК товара")]
        [Description("Поиск товара по ШК. Для параметра поиска используются константа @prodBarcode")]
        public string SQLByProductIdentity { get; set; }
        [Category("SQL")]
        [DisplayName("Запрос товара по наименованию")]
        [Description("Поиск товара по наименованию. Для параметра поиска используются константа @prodName")]
        public string SQLByProductName { get; set; }
        [Category("SQL")]
        [DisplayName("Запрос упаковки")]
        [Description("Поиск упаковки по id. Для параметра поиска используются константа @packId")]
        public string SQLByPackId { get; set; }
        /// <summary>
        /// Its description gives no parameter name, unlike the single-key lookups above.
        /// </summary>
        [Category("SQL")]
        [DisplayName("Запрос по ID товара и ID упаковки ")]
        public string SQLByProductAndPackId { get; set; }
        [Category("SQL")]
        [DisplayName("Запрос списка товаров")]
        public string SQLGetProductList { get; set; }
    }
    public class ProductMappingCollection : List<ProductMapping>
    {
    }
}
