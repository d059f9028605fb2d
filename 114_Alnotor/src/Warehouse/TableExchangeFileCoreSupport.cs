/*
 * Maps table infos to files in the main tables folder and carries out the work-file swap used by
 * the exchange cores. Edits go to a work file named after the result file plus _temp.
 * PrepareUpdate seeds that file with a copy of the current result unless overwriting.
 * EndUpdateFile copies the work file over the result and deletes it.
 */
using System;
using System.IO;
using System.Web;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	public class TableExchangeFileCoreSupport : ITableExchangeFileCoreSupport
	{
		public void PrepareUpdate(DocumentTableInfo tableInfo, bool overwrite)
		{
			if (overwrite)
				return;

			/*Начиная с версии zalvavik 1.9 мы посылаем только изменения для таблиц SQLite 
			В временный файл копируем таблицу данных, которая уже существуем,для начала работы.
			Если она еще не существует, то клиент должен отправить всю таблицу целиком*/

			string tempTableName = this.GetTempTableFileName(tableInfo);
			string tableName = this.GetResultTableFileName(tableInfo);
			if (File.Exists(tableName))
				File.Copy(tableName, tempTableName, true);
		}

		public string GetTableFolderPath()
		{
			return DataStorage.AppInstance.Folders.MainTablesFolder;
		}

		public string GetTempTableFileName(DocumentTableInfo tableInfo)
		{
			// For an XML table named Goods, this gives Goods.xml_temp in the tables folder.
			return GetResultTableFileName(tableInfo) + "_temp";
		}

		public string GetResultTableFileName(DocumentTableInfo tableInfo)
		{
			string fileName = "";
			if (tableInfo.IsSQLTable)
				fileName = Path.Combine(GetTableFolderPath(), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name));
			else
				fileName = Path.Combine(GetTableFolderPath(), tableInfo.Name + ".xml");
			return fileName;
		}

		public DocumentTableInfo GetTableInfoByName(string tableName)
		{
			return Environment.Instance.Tables.FindByName(tableName);
		}

		public string GetTableFileName(DocumentTableInfo tableInfo)
		{
			return GetTempTableFileName(tableInfo);
		}

		public void EndUpdateFile(DocumentTable table, DocumentTableInfo tableInfo)
		{
			string tempTableName = GetTempTableFileName(tableInfo);
			string tableName = GetResultTableFileName(tableInfo);

			// Without a work file nothing happens, and the result file stays as it was.
			if (File.Exists(tempTableName))
			{
				// XML tables also replace their in-memory TableStorage entry with the passed
				// table; SQLite callers pass null and skip this step.
				if (!tableInfo.IsSQLTable)
				{
					TableStorage.RemoveTable(tableInfo.Name);
					TableStorage.Tables.Add(table);
				}
				File.Copy(tempTableName, tableName, true);
				File.Delete(tempTableName);
			}
		}

		public DocumentTable GetObject(DocumentTableInfo tableInfo)
		{
			// No work file yields null, which the XML core turns into an empty table.
			if (File.Exists(GetTempTableFileName(tableInfo)))
				return DataStorage.Serializer.DeserializeFile(GetTempTableFileName(tableInfo)) as DocumentTable;

			return null;
		}

		public void SaveObject(DocumentTable table, DocumentTableInfo tableInfo)
		{
			DataStorage.Serializer.Serialize(table, GetTempTableFileName(tableInfo));
		}
	}
}
