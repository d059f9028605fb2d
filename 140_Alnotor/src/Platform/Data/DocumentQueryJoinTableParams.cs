/*
 * Holds SQL fragments and two lookups that are filled while joins are built for a document query.
 * One lookup maps an item property to its real table name. The other collects the set of tables
 * that each simple item field appears in. The setters overwrite or add entries. The getters return
 * an empty string or an empty list for an unknown key.
 */
using System.Collections.Generic;

namespace Alnotor.Platform.Data
{
    public class DocumentQueryJoinTableParams
    {
        public string SQLSpecificFieldsExpression { get; set; }
        public string SQLSpecificFromExpression { get; set; }
        public string SQLAdditionalGroupByExpression { get; set; }

        /// <summary>
        /// Item property is mapped to real table name
        /// </summary>
        public void SetItemPropertyToRealTableName(string itemProperty, string realTableName)
        {
            _itemPropertyToRealTableName[itemProperty] = realTableName;
        }

        public string GetRealTableNameFromItemProperty(string itemPropertyName)
        {
            string tableName = string.Empty;
            if (_itemPropertyToRealTableName.TryGetValue(itemPropertyName, out tableName))
            {
                return tableName;
            }
            return string.Empty;
        }

        public void AddSimpleItemFieldTable(string simpleItemField, string tableName)
        {
            Dictionary<string, bool> table = null;
            if (!_simpleItemFieldToTableList.TryGetValue(simpleItemField, out table))
            {
                table = new Dictionary<string, bool>();
                _simpleItemFieldToTableList[simpleItemField] = table;
            }
            // The inner dictionary acts as a set, so adding the same table twice keeps one entry.
            // Only its keys are ever read.
            table[tableName] = true;
        }

        public List<string> GetTablesForSimpleItemField(string simpleItemField)
        {
            Dictionary<string, bool> table = null;
            if (!_simpleItemFieldToTableList.TryGetValue(simpleItemField, out table))
            {
                return new List<string>();
            }
            // A new list is built on each call, so callers can change it without affecting the
            // stored set. Its order follows the dictionary's key enumeration.
            var ret = new List<string>();
            foreach (var key in table.Keys)
            {
                ret.Add(key);
            }
            return ret;
        }

        Dictionary<string, string> _itemPropertyToRealTableName = new Dictionary<string, string>();
        Dictionary<string, Dictionary<string, bool>> _simpleItemFieldToTableList = new Dictionary<string, Dictionary<string, bool>>();

    }

}
