using System.Collections.Generic;
using Alnotor.Warehouse;

namespace SmartsExchange
{
    /// <summary>
    /// Reads rows of a document by name: "DeclaredItems" and "CurrentItems" are the item lists,
    /// any other name a document table.
    /// </summary>
    static class DocumentRows
    {
        public static IEnumerable<Expandable> Get(Document doc, string name, out bool exists)
        {
            exists = true;
            if (name == "DeclaredItems")
                return Items(doc.DeclaredItems);
            if (name == "CurrentItems")
                return Items(doc.CurrentItems);
            var table = doc.Tables.FindByName(name);
            if (table == null)
            {
                exists = false;
                return new List<Expandable>();
            }
            var rows = new List<Expandable>();
            foreach (Row row in table.Rows)
                rows.Add(row);
            return rows;
        }

        static IEnumerable<Expandable> Items(DocumentItemCollection items)
        {
            var rows = new List<Expandable>();
            foreach (DocumentItem item in items)
                rows.Add(item);
            return rows;
        }
    }

    /// <summary>
    /// The document must have items in the named list.
    /// </summary>
    public class ItemsExistsValidator : SimpleDocumentValidator
    {
        string itemsName;

        public ItemsExistsValidator(string itemsName)
        {
            this.itemsName = itemsName;
        }

        public override void CheckDocument(Document doc)
        {
            bool exists;
            foreach (var row in DocumentRows.Get(doc, itemsName, out exists))
                return;
            InvalidDocument(doc, "Нет позиций " + itemsName, DocumentValidationState.Error);
        }
    }

    /// <summary>
    /// The document must have the named table.
    /// </summary>
    public class TableExistsValidator : SimpleDocumentValidator
    {
        string tableName;

        public TableExistsValidator(string tableName)
        {
            this.tableName = tableName;
        }

        public override void CheckDocument(Document doc)
        {
            if (doc.Tables.FindByName(tableName) == null)
                InvalidDocument(doc, "Нет таблицы " + tableName, DocumentValidationState.Error);
        }
    }

    /// <summary>
    /// Every parent reference (childParentField) in the child rows must name a row of the parent
    /// table by its key field. Empty references are top-level.
    /// </summary>
    public class ParentExistsValidator : SimpleDocumentValidator
    {
        string parentTable;
        string childRows;
        string parentKeyField;
        string childParentField;

        public ParentExistsValidator(string parentTable, string childRows, string parentKeyField, string childParentField)
        {
            this.parentTable = parentTable;
            this.childRows = childRows;
            this.parentKeyField = parentKeyField;
            this.childParentField = childParentField;
        }

        public override void CheckDocument(Document doc)
        {
            bool exists;
            var keys = new HashSet<string>();
            foreach (var row in DocumentRows.Get(doc, parentTable, out exists))
            {
                var key = row.GetStringField(parentKeyField);
                if (!string.IsNullOrEmpty(key))
                    keys.Add(key);
            }
            foreach (var row in DocumentRows.Get(doc, childRows, out exists))
            {
                var parent = row.GetStringField(childParentField);
                if (!string.IsNullOrEmpty(parent) && !keys.Contains(parent))
                    InvalidDocument(doc, "Не найден родитель " + parent + " в " + parentTable, DocumentValidationState.Error);
            }
        }
    }
}
