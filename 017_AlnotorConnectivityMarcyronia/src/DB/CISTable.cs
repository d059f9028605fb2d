namespace Alnotor.Connectivity.Marcyronia.DB
{
    using System;
    using System.Text;
    using System.Collections.Generic;

    using Alnotor.Warehouse;
    using Alnotor.Warehouse.SQLite;
    using Alnotor.Warehouse.SQLite.Queryable;
    using Alnotor.Marcyronia;
    using Alnotor.Marcyronia.ISMP.ISMPModel;


    using Alnotor.Marcyronia.General.GeneralModel;
    using Alnotor.Marcyronia.General.GeneralModel.CISProduct;

    /// <summary>
    /// Таблица кодов марок Честного Знака
    /// </summary>
    internal class CISTable : BaseInternalTable
    {
        /// <summary>
        /// Идентификатор внутренней таблицы хранения кодов марок
        /// </summary>
        public new const string TABLE_NAME = "InternalCIS";

        /// <summary>
        /// Открыть файл
        /// </summary>
        /// <param name="pg">группа продуктов</param>
        /// <returns>таблица в файле</returns>
        public static CISTable Open(ProductGroup pg)
        {
            return Open<CISTable>(
                CreateTableInfo(pg),
                (SQLiteTableFile file, DocumentTableInfo info) => { return new CISTable(file, info); }, pg);
        }

        /// <summary>
        /// Обновить/сохранить состояние кода
        /// </summary>
        /// <param name="cis">структура о коде маркировки</param>
        public void UpdateCIS(CISInfo cis)
        {
            // No field set is passed, unlike the order table, so every property of CISInfo is
            // handed to the conversion.
            Row row = Convertor.Instance.Convert(cis, null);
            this.PrepareRow(row);
            // CIS is the key column, so saving an existing code updates its row instead of adding
            // another one.
            AddRowWithUpdate(row, new FieldInfoCache());
        }

        /// <summary>
        /// Найти коды марок согласно фильтру
        /// </summary>
        /// <param name="status">статус маркировки</param>
        /// <param name="fromDate">дата эмиссии, начиная с которой осуществлять поиск</param>
        /// <param name="emissionType">тип эмиссии кода</param>
        /// <returns>собрание кодов со свойствами</returns>
        public IList<CISInfo> Get(string status, DateTime? fromDate, EmissionType? emissionType)
        {
            List<List<SQLiteFieldValue>> res;
            var filter = new StringBuilder();

            // Only rows with a non-empty FullCIS are returned, so codes whose full code is blank
            // are never listed.
            filter.Append("FullCIS <> ''");

            if (emissionType != null)
            {
                // The filter is never empty here, so every added condition is joined with AND.
                if (filter.Length > 0)
                {
                    filter.Append(" AND ");
                }
                // The emission type is written as its enum name, the same text the row conversion
                // stores.
                filter.Append("EmissionType = '" + emissionType.Value.ToString() + "'");
            }


            if (string.IsNullOrEmpty(status) == false)
            {
                if (filter.Length > 0)
                {
                    filter.Append(" AND ");
                }
                // Single quotes are doubled so the status stays inside the SQL literal; a null or
                // empty status adds no condition.
                filter.Append("Status = '" + status.Replace("'", "''") + "'");
            }

            if (fromDate != null)
            {
                if (filter.Length > 0)
                {
                    filter.Append(" AND ");
                }
                // The date is formatted the same way PrepareRow stores it, so the string
                // comparison matches time order.
                filter.Append("EmissionDate >= '" + Utils.FormatISMPDateTime(fromDate.Value) + "'");
            }

            // The filter always holds the FullCIS condition, so this branch is never taken.
            if (filter.Length <= 0)
            {
                res = Select("SELECT * FROM " + TableName);
            }
            else
            {
                res = Select("SELECT * FROM " + TableName + " WHERE " + filter.ToString());
            }

            // A null result from Select is returned as an empty list.
            if (res == null)
            {
                return new List<CISInfo>();
            }

            var coll = Storage.Convert<CISInfo>(res);
            return coll;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="sqlFile">Файл для хранения данных</param>
        /// <param name="dti">Описание структуры таблицы  <see cref="DocumentTableInfo"/></param>
        private CISTable(SQLiteTableFile sqlFile, DocumentTableInfo dti)
           : base(sqlFile, dti)
        {
        }

        /// <summary>
        /// Возвращает описание таблицы <see cref="DocumentTableInfo"/>;
        /// </summary>
        /// <param name="pg">группа продуктов</param>
        /// <returns>описание таблицы</returns>
        private static DocumentTableInfo CreateTableInfo(ProductGroup pg)
        {
            DocumentTableInfo tableInfo = new DocumentTableInfo();
            tableInfo.Name = GetTableName(pg);
            tableInfo.IsSQLTable = true;
            FieldInfo fi;

            // CIS
            fi = new FieldInfo("CIS", System.TypeCode.String);
            fi.IsSQLIndex = true;
            // CIS is the key used by the insert-or-update in UpdateCIS.
            fi.IsSQLKeyIndex = true;
            tableInfo.Fields.Add(fi);

            // GTIN
            fi = new FieldInfo("GTIN", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // TNVedEaes
            fi = new FieldInfo("TNVedEaes", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // TNVedEaesGroup
            fi = new FieldInfo("TNVedEaesGroup", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // ProductName
            fi = new FieldInfo("ProductName", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // EmissionDate
            fi = new FieldInfo("EmissionDate", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // OwnerInn
            fi = new FieldInfo("OwnerInn", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // OwnerName
            fi = new FieldInfo("OwnerName", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // CISType
            fi = new FieldInfo("CISType", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // MarkingType
            fi = new FieldInfo("MarkingType", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // Status
            fi = new FieldInfo("Status", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // EmissionType
            fi = new FieldInfo("EmissionType", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // OrderId
            fi = new FieldInfo("OrderId", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // OrderLineId
            fi = new FieldInfo("OrderLineId", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // FullCIS
            fi = new FieldInfo("FullCIS", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // PackType
            fi = new FieldInfo("PackType", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            // CountChildren
            fi = new FieldInfo("CountChildren", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            return tableInfo;
        }

        /// <summary>
        /// Установить состояние кода марки
        /// </summary>
        /// <param name="id">Код марки</param>
        /// <param name="state">новое состояние кода марки</param>
        /// <param name="productGroup">группа продуктов</param>
        /// <returns>Количество измененных записей; -1 - данные не задействованы в запросе; -2 - Query error</returns>
        public int SetRecordState(Object id, string state, Alnotor.Marcyronia.ISMP.ISMPModel.ProductGroup productGroup)
        {
            string tableName = BaseInternalTable.GetTableName(productGroup);
            // The new status is written into the SQL text with its single quotes doubled, and the
            // code is passed as a parameter. The table name comes from the group argument, not
            // from this table's own name.
            return this.ExecSQLWithParams(
            "update " + tableName + " set status = '" + (state ?? string.Empty).Replace("'", "''") + "' where cis =?", new List<Object>() { id });
        }
        
        /// <summary>
        /// Удаление фрагмента для кодов, прошедших через resent/pop
        /// </summary>
        /// <param name="item">дата эмиссии, до которой включительно обрабатываются коды</param>
        /// <param name="productGroup">группа продуктов</param>
        /// <returns>количество измененных записей</returns>
        internal int TruncateFullCis(DateTime item, ProductGroup productGroup)
        {
            string tableName = BaseInternalTable.GetTableName(productGroup);
            // Every full code whose emission date is on or before the given date is reset to the
            // short CIS; rows already equal to CIS are not counted.
            string query = $"update {tableName} set FullCis = CIS where FullCis != CIS and EmissionDate <= ?";
            // This format must match how emission dates are stored, or the text comparison with <=
            // will pick the wrong rows.
            var repath = item.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            return this.ExecSQLWithParams(query , new List<Object>() { repath });
        }

        /// <summary>
        /// Удаление фрагмента для кодов, прошедших через resent/pop
        /// </summary>
        /// <param name="item">код марки</param>
        /// <param name="productGroup">группа продуктов</param>
        /// <returns>количество измененных записей</returns>
        internal int TruncateFullCis(string item, ProductGroup productGroup)
        {
            string tableName = BaseInternalTable.GetTableName(productGroup);
            // Only the full code of one code is reset to its CIS; an unknown code changes nothing.
            string query = $"update {tableName} set FullCis = CIS where cis =?";
            return this.ExecSQLWithParams(query, new List<Object>() { item });
        }

    }
}
