/*
 * Base mapping between one MS table and one external table: their names, an SQL template and pairs
 * of field names. Subclasses override the virtual properties to hide or relabel them in the
 * property grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Alnotor.Connectivity.MSSQL.Interfaces;

namespace Alnotor.Connectivity.MSSQL
{
    public class TableMapping : ITableMapping
    {
        [Category("Таблица")]
        [DisplayName("Имя таблицы MS")]
        public virtual string NameMS { get; set; }
        [Category("Таблица")]
        [DisplayName("Имя внешней таблицы")]
        public virtual string NameExt { get; set; }
        [Category("SQL")]
        [DisplayName("SQL запрос")]
        public virtual string SQLTemplate { get; set; }
        /// <summary>
        /// Created once with no setter, so field pairs are added to this list, never swapped for a
        /// new one.
        /// </summary>
        [Category("Соответствие полей")]
        [DisplayName("Поля")]
        public virtual List<FieldMapping> Fields { get; } = new List<FieldMapping>();
    }

}
