/*
 * Manages a per-document SQLite products file in the documents folder, named from the document.
 * The constructor validates the schema only when the file already exists. ValidateStructure can be
 * called later and does its work at most once per instance, tracked by structureValidated.
 * NewProductsCount reports how many Inventory rows have SourceType 'User', and returns 0 when the
 * file is missing or the query fails.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Alnotor.Warehouse.SQLite.Inventory.Tables;

namespace Alnotor.Warehouse.SQLite.Inventory
{
	public class SQLiteDocumentProductsManager : SQLiteBaseProductsManager
	{
		readonly Document document;
		private bool structureValidated;
		
		public SQLiteDocumentProductsManager(Document document)
		{
			this.document = document;
			var dbPath = GetDatabasePath(false);
			if (File.Exists(dbPath))
			{
				ValidateStructure();
			}
		}

		public void ValidateStructure()
		{
			if (!structureValidated)
			{
				var dbPath = GetDatabasePath(false);
				// Journal mode is checked only for an existing file. Both tables are then opened
				// read-write with the true argument and disposed at once; only the side effect of
				// opening them is needed.
				if (File.Exists(GetDatabasePath(false)))
					SQLiteInventoryHelper.CheckAndSwitchJournalMode(dbPath);
				using (ProductTable productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadWrite, dbPath, true))
				{
				};

				using (PackingTable packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadWrite, dbPath, true))
				{
				}

				// The flag is set only after both tables open without throwing, so a failure lets
				// a later call try again.
				structureValidated = true;
			}
		}

		public int NewProductsCount
		{
			get
			{
				// A missing file returns 0 without opening anything.
				if (NeedCallReadMethods)
					return 0;

				Int64 count = 0;
				try
				{
					using (ProductTable productTable =
						ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, GetDatabasePath(false)))
					{
						using (var command = productTable.Connection.CreateCommand())
						{
							command.CommandText = "SELECT COUNT(*) FROM Inventory WHERE SourceType = 'User'";
							count = (Int64)command.ExecuteScalar();
						}
					}
				}
				catch (Exception ex)
				{
					Log.Write(ex, Log.LogType.Error);
				}

				// A failed query is logged and leaves count at 0. The Int64 result is narrowed to
				// int.
				return (int)count;
			}
		}

		public override bool NeedCallReadMethods
			{
				get
				{
					return !File.Exists(GetDatabasePath(false));
				}
			}

		public override string GetDatabasePath(bool overwrite)
		{
			string suffix = DocumentProductsHelper.GetDocumentProductsFileName(document);
			// For example, a file name of "doc1" gives DocumentsPath/doc1.cpv, or doc1_temp.cpv
			// when overwrite is true.
			return Path.Combine(PathConfiguration.DocumentsPath, suffix + (overwrite ? "_temp" : "") + ".cpv");
		}
	}
}
