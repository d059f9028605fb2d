/*
 * Defines two changes that act on a Document. One inserts or removes a single row of a named table
 * and can undo that. The other copies a per-user state onto the document. Both have parameterless
 * constructors and settable properties, so they can be created empty and filled property by
 * property.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Добавляет/удаляет строку из таблиц документа.
    /// </summary>
    public class AddRemoveInDocTableChange : Change
    {
        public AddRemoveInDocTableChange()
        {
        }

        public AddRemoveInDocTableChange(string tableName, Row row, int index, bool add)
        {
            TableName = tableName;
            Row = row;
            Index = index;
            Add = add;
        }

        /// <summary>
        /// Имя связанной таблицы.
        /// </summary>
        public string TableName { get; set; }

        public Row Row { get; set; }
        /// <summary>
        /// Индекс строки, которую надо удалить или добавить.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// true - надо добавить, false - удалить.
        /// </summary>
        public bool Add { get; set; }

        public override void Apply(Document document)
        {
            // An incomplete change (no table name, no row or a negative index) is ignored silently
            // in both Apply and Rollback rather than raising an error.
            if (string.IsNullOrEmpty(TableName) || Row == null || Index < 0)
            {
                return;
            }
            DocumentTable table = document.Tables.FindByName(TableName);
            // Apply creates a missing table under TableName, so adding the first row works on a
            // document that has no such table yet. Rollback does not create one and just returns.
            if (table == null)
            {
                table = new DocumentTable();
                table.Name = TableName;
                document.Tables.Add(table);
            }

            // Index equal to Rows.Count passes, so a row can be appended. For example, with 3
            // rows, index 3 inserts at the end, while index 4 returns with no change. For a
            // removal, index 3 passes here and RemoveAt then throws.
            if (Index > table.Rows.Count)
            {
                //сюда стараемся не попасть
                return;
            }

            if (Add)
            {
                // A failure is logged with the table name, document id and index, then rethrown so
                // the caller still sees the original exception.
                try
                {
                    table.Rows.Insert(Index, Row);
                }
                catch (Exception err)
                {
                    Alnotor.Log.Write("Не удалось добавить строку в таблицу " + TableName + " документа " +
                        document.Id + " c индексом " + Index.ToString(), err);
                    throw;
                }
            }
            else
            {
                try
                {
                    table.Rows.RemoveAt(Index);
                }
                catch (Exception err)
                {
                    Alnotor.Log.Write("Не удалось добавить строку в таблицу " + TableName + " документа " +
                        document.Id + " c индексом " + Index.ToString(), err);
                    throw;
                }
            }
        }

        public override void Rollback(Document document)
        {
            if (string.IsNullOrEmpty(TableName) || Row == null || Index < 0)
            {
                return;
            }
            DocumentTable table = document.Tables.FindByName(TableName);
            if (table == null)
            {
                return;
            }
            // Table view updates stay stopped while the row is undone and are resumed in finally,
            // so they resume even when the undo throws.
            document.StopViewTables();
            try
            {
                // Rollback mirrors Apply at the same Index: an added row is removed there and a
                // removed row is reinserted there. Positions only line up if later changes to the
                // same table were rolled back before this one.
                if (Add)
                {
                    try
                    {
                        //откатываем добавление строки
                        table.Rows.RemoveAt(Index);
                    }
                    catch (Exception err)
                    {
                        Alnotor.Log.Write("Не удалось октатить добавление строки в таблицу " + TableName + " документа " +
                            document.Id + " c индексом " + Index.ToString(), err);
                        throw;
                    }
                }
                else
                {
                    try
                    {
                        table.Rows.Insert(Index, Row);
                    }
                    catch (Exception err)
                    {
                        Alnotor.Log.Write("Не удалось откатить удаление строки таблицы " + TableName + " документа " +
                         document.Id + " c индексом " + Index.ToString(), err);
                        throw;
                    }
                }
            }
            finally
            {
                document.BeginViewTables();
            }
        }
    }

    /// <summary>
    /// Устанавливает новое состояние документа.
    /// </summary>
    public class SetDocumentStateChange : Change
    {
        private DocumentState docState;

        public SetDocumentStateChange()
        {
        }
        public SetDocumentStateChange(DocumentState docState)
        {
            this.docState = docState;
        }
        public DocumentState State
        {
            get { return docState; }
            set { docState = value; }
        }

        /// <summary>
        /// The stored state is matched to the document's state by UserId. On a match, its six
        /// finished, in-process and modified flags and dates are copied onto the existing object.
        /// With no match, the stored object itself is added to the document.
        /// </summary>
        public override void Apply(Document document)
        {
            if (docState == null)
            {
                return;
            }
            DocumentState srcState = document.States.FindByUserId(docState.UserId);
            if (srcState != null)
            {
                srcState.Finished = docState.Finished;
                srcState.FinishedDate = docState.FinishedDate;
                srcState.InProcess = docState.InProcess;
                srcState.InProcessDate = docState.InProcessDate;
                srcState.Modified = docState.Modified;
                srcState.ModifiedDate = docState.ModifiedDate;
            }
            else
            {
                document.States.Add(docState);
            }
        }

        public override void Rollback(Document document)
        {
            throw new NotImplementedException();
        }
    }
}
