/*
 * Records one row insertion or removal in a named document table so it can be applied to a
 * document and later undone. Apply inserts Row at Index when Add is true and removes the row at
 * Index otherwise, creating the table if it is missing. Rollback does the inverse, between
 * StopViewTables and BeginViewTables calls on the document. Failures are logged with table name,
 * document id and index, then rethrown.
 */
using System;
using System.Linq;

namespace Alnotor.Warehouse.Compact
{
	public class AddRemoveInDocTableChange : Change
	{
		public AddRemoveInDocTableChange()
		{
		}

		public AddRemoveInDocTableChange(String tableName, Row row, int index, bool add)
		{
			this.TableName = tableName;
			this.Row = row;
			this.Index = index;
			this.Add = add;
		}

		public String TableName { get; set; }

		public Row Row { get; set; }

		public int Index { get; set; }

		public bool Add { get; set; }

		public override void Apply(Document document)
		{
			// An incomplete record is skipped silently rather than raising an error.
			if (String.IsNullOrEmpty(TableName) || Row == null || Index < 0)
			{
				return;
			}
			var table = document.Tables.FindByName(TableName);
			if (table == null)
			{
				table = new DocumentTable();
				table.Name = TableName;
				document.Tables.Add(table);
			}
			// An index equal to Rows.Count passes so an insert can append: with 3 rows, index 3 is
			// accepted, but a removal at 3 fails and reaches the catch below.
			if (Index > table.Rows.Count)
			{
				return;
			}
			if (Add)
			{
				try
				{
					table.Rows.Insert(Index, Row);
				}
				catch (Exception exp)
				{
					Log.Write(String.Format("Не удалось добавить строку в таблицу {0} документа {1} c индексом {2}", TableName, document.Id, Index), exp);
					throw exp;
				}
			}
			else
			{
				try
				{
					table.Rows.RemoveAt(Index);
				}
				catch (Exception exp)
				{
					Log.Write(String.Format("Не удалось удалить строку из таблицы {0} документа {1} c индексом {2}", TableName, document.Id, Index), exp);
					throw exp;
				}
			}
		}

		public override void Rollback(Document document)
		{
			if (String.IsNullOrEmpty(TableName) || Row == null || Index < 0)
			{
				return;
			}
			var table = document.Tables.FindByName(TableName);
			// Unlike Apply, a missing table is not created, since there is nothing to undo.
			if (table == null)
			{
				return;
			}
			document.StopViewTables();
			try
			{
				if (Add)
				{
					try
					{
						table.Rows.RemoveAt(Index);
						// Returning here still runs the finally block, so BeginViewTables follows.
						return;
					}
					catch (Exception exp)
					{
						Log.Write(String.Format("Не удалось октатить добавление строки в таблицу {0} документа {1} c индексом {2}", TableName, document.Id, Index), exp);
						throw exp;
					}
				}

				try
				{
					table.Rows.Insert(Index, Row);
					return;
				}
				catch (Exception exp)
				{
					Log.Write(String.Format("Не удалось откатить удаление строки таблицы {0} документа {1} c индексом {2}", TableName, document.Id, Index), exp);
					throw exp;
				}
			}
			finally
			{
				// Runs on every path, including a rethrown exception, so StopViewTables is always
				// matched.
				document.BeginViewTables();
			}
		}
	}
}
