/*
 * Mapping for an extra table attached to a document. It has a read query and separate save
 * statements for a new document and for an existing one. The external table name is hidden from
 * the grid.
 */
using System.ComponentModel;

namespace Alnotor.Connectivity.MSSQL
{
    public class ExtTableMapping : TableMapping
    {
        [Category("Запрос данных")]
        [DisplayName("Запрос таблицы")]
        public override string SQLTemplate { get; set; }
        [Category("Новый документ (INSERT)")]
        [DisplayName("Сохранение таблицы")]
        public string SQLFinishInsert { get; set; }
        [Category("Обновление документа (UPDATE)")]
        [DisplayName("Сохранение таблицы")]
        public string SQLFinishUpdate { get; set; }
        [Browsable(false)]
        public override string NameExt { get; set; }
    }
}
