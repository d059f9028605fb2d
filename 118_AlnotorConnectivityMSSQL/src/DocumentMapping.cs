/*
 * Describes how one document type maps to external SQL. It holds a query that lists documents,
 * lookups by id and by barcode, and insert and update statements for the header and for the plan
 * and fact line items. Separate insert and update sets mean the caller picks one set by whether
 * the document is new or already stored. The line-item and extra-table lists are created once and
 * have no setter, so entries are added to the existing lists. DocumentMappingCollection is only a
 * named list of these mappings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Alnotor.Connectivity.MSSQL.Interfaces;

namespace Alnotor.Connectivity.MSSQL
{
    public class DocumentMapping : TableMapping, IDocumentMapping
    {
        [Category("Шапка")]
        [DisplayName("Запрос списка документов")]
        public override string SQLTemplate { get; set; }
        /// <summary>
        /// Only the external name is hidden, so NameMS still shows in the grid.
        /// </summary>
        [Browsable(false)]
        public override string NameExt { get; set; }
        [Category("Шапка")]
        [DisplayName("Поиск документа по id")]
        [Description("SQL запрос поиска документа по id. Для параметров поиска используются константа @docId")]
        public string SQLSearchByIdDoc { get; set; }
        [Category("Шапка")]
        [DisplayName("Поиск документа по ШК")]
        [Description("SQL запрос поиска документа по ШК. Для параметров поиска используются константа @barcode")]
        public string SQLSearchByBarcodeDoc { get; set; }
        /// <summary>
        /// Used when the document is new, together with the two line-item inserts below.
        /// </summary>
        [Category("Новый документ")]
        [DisplayName("Сохранение документа (Вставка)")]
        public string SQLFinishDocInsert { get; set; }
        [Category("Новый документ")]
        [DisplayName("Сохранение табличной части \"Факт\"")]
        public string SQLFinishCurrentItemInsert { get; set; }
        [Category("Новый документ")]
        [DisplayName("Сохранение табличной части \"План\"")]
        public string SQLFinishDeclaredItemInsert { get; set; }
        /// <summary>
        /// Used when the document already exists, together with the two line-item updates below.
        /// </summary>
        [Category("Обновление документа")]
        [DisplayName("Сохранение документа")]
        public string SQLFinishDocUpdate { get; set; }
        [Category("Обновление документа")]
        [DisplayName("Сохранение табличной части \"Факт\"")]
        public string SQLFinishCurrentItemUpdate { get; set; }
        [Category("Обновление документа")]
        [DisplayName("Сохранение табличной части \"План\"")]
        public string SQLFinishDeclaredItemUpdate { get; set; }
        /// <summary>
        /// Items are DocumentItemMapping, which hides table names, so each item is given by its SQL
        /// template and field pairs.
        /// </summary>
        [Category("Табличная часть")]
        [DisplayName("План")]
        public List<DocumentItemMapping> DeclaredItems { get; } = new List<DocumentItemMapping>();
        [Category("Табличная часть")]
        [DisplayName("Факт")]
        public List<DocumentItemMapping> CurrentItems { get; } = new List<DocumentItemMapping>();
        /// <summary>
        /// Each extra table has its own read query and its own insert and update statements.
        /// </summary>
        [Category("Дополнительные таблицы")]
        [DisplayName("Таблицы")]
        [Description("SQL запросы для дополнительных таблиц")]
        public List<ExtTableMapping> ExtTableMapping { get; } = new List<ExtTableMapping>();
    }
    public class DocumentMappingCollection : List<DocumentMapping>
    {
    }
}
