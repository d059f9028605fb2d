/*
 * Stages a table update in a working file and then puts it in place of the table's result file.
 * PrepareUpdate sets the shared state and decides whether the working file is the result file
 * itself (server-only SQL tables) or a "_temp" copy of it. GetObject and SaveObject read and write
 * the table through the working file name. EndUpdateFile moves the working file and its "-pdiff"
 * companion over the result file and then creates a patch. PrepareUpdate has to run first, because
 * GetTempTableFileName reads _updateTableInfo.Name.
 */
using System;
using System.IO;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	public class TableExchangeFileCoreSupport : ITableExchangeFileCoreSupport
	{
		XmlSerializer _serializer;
		DocumentTableInfo _updateTableInfo;
		/// <summary>
		/// True only for server-only SQL tables updated without overwrite. It makes the working
		/// file name equal the result file name.
		/// </summary>
		bool _modifyOriginalTable;

		public TableExchangeFileCoreSupport(string mainTablesFolder, XmlSerializer serializer)
		{
			MainTablesFolder = mainTablesFolder;
			_serializer = serializer;
		}

		public XmlSerializer Serializer
		{
			get { return _serializer; }
		}

		public string MainTablesFolder
		{
			get;
			set;
		}
	
		#region IDataStorageCreator Members

		/// <summary>
		/// With overwrite, patches are deleted and nothing is copied, so the working file exists
		/// only once SaveObject writes it. Without overwrite, patches are initialized, and the
		/// result file is copied to "_temp" unless the table is a server-only SQL table.
		/// </summary>
		public void PrepareUpdate(DocumentTableInfo tableInfo, bool overwrite)
		{
			_updateTableInfo = tableInfo;
			_modifyOriginalTable = false;

			if (!overwrite)
			{
				PatchesManager.InitPatches(tableInfo);
			}
			else
			{
				PatchesManager.DeletePatches(tableInfo);
			}

			if (overwrite)
			{
				return;
			}

			if (!overwrite && tableInfo.IsSQLTable &&
				tableInfo.ServerSide && !tableInfo.DeviceSide)
			{
				//на сервере обновление SQL таблицы - это проста операция вставки строки без переполнения всей таблицы
				_modifyOriginalTable = true;
				return;
			}

			string tempServerTableFileName = GetTempTableFileName(tableInfo);
			string resultServerTableFileName = GetResultTableFileName(tableInfo); 
			//копируем исходную серверную таблицу в любом случае для последующего объединения в многопотоке
			CopyTableFileSafe(tableInfo, resultServerTableFileName, tempServerTableFileName);
		}

		/// <summary>
		/// A stale "-pdiff" at the destination is deleted first so it cannot pair with a fresh
		/// copy. A missing source file means nothing is copied.
		/// </summary>
		private void CopyTableFileSafe(DocumentTableInfo tableInfo, string srcFile, string destFile)
		{
			if (tableInfo.IsSQLTable)
			{
				SQLiteConnectionPool.Instance.LockTableAndCloseConnections(srcFile);
			}
			try
			{
				
				if (File.Exists(srcFile))
				{
					File.Delete(destFile + "-pdiff");
					File.Copy(srcFile, destFile, true);
					if (File.Exists(srcFile + "-pdiff"))
					{
						File.Copy(srcFile + "-pdiff", destFile + "-pdiff", true);
					}
				}
			}
			finally
			{
				if (tableInfo.IsSQLTable)
				{
					SQLiteConnectionPool.Instance.ReleaseTableWrite(srcFile);
				}
			}
		}

		public string GetTableFolderPath()
		{
			return MainTablesFolder;
		}

		/// <summary>
		/// For example, the non-SQL table "Goods" in folder F gives F/Goods.xml as the result file
		/// and F/Goods.xml_temp as the working file.
		/// </summary>
		public string GetTempTableFileName(DocumentTableInfo tableInfo)
		{
			if (tableInfo.Name == this._updateTableInfo.Name && _modifyOriginalTable)
			{
				return this.GetResultTableFileName(tableInfo);
			}
			else
			{
				return this.GetResultTableFileName(tableInfo) + "_temp";
			}
		}

		public string GetResultTableFileName(DocumentTableInfo tableInfo)
		{
			string result = "";
			if (tableInfo.IsSQLTable)
			{
				result = Path.Combine(this.GetTableFolderPath(), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name));
			}
			else
			{
				result = Path.Combine(this.GetTableFolderPath(), tableInfo.Name + ".xml");
			}
			return result;
		}

		public DocumentTableInfo GetTableInfoByName(string tableName)
		{
			// переопределили получение информации о таблице
			// теперь создание таблиц будет осуществляться на основе этой информации
			return Environment.Instance.Tables.FindByName(tableName);
		}

		public string GetTableFileName(DocumentTableInfo tableInfo)
		{
			return GetTempTableFileName(tableInfo);
		}

		/// <summary>
		/// Does nothing when the working and result names match case-insensitively, or when the
		/// working file is missing; no patch is made in either case. The old result file is first
		/// moved to a GUID-suffixed name and deleted only after the working file has taken its
		/// place. Errors are logged and rethrown, and a patch is created only on success.
		/// </summary>
		public void EndUpdateFile(DocumentTable table, DocumentTableInfo tableInfo)
		{
			string tempFileName = this.GetTempTableFileName(tableInfo);
			string resultFileName = this.GetResultTableFileName(tableInfo);

			if (tempFileName.ToLower() == resultFileName.ToLower())
			{
				return;
			}

			//после успешной обработки обновления таблицы, помещаем новый файл таблицы на место старой
			if (File.Exists(tempFileName))
			{
				if (!tableInfo.IsSQLTable)
				{
					//необходимо обновить объект таблицы в хранилище
					TableStorage.RemoveTable(tableInfo.Name);
					TableStorage.Tables.Add(table);
				}

				bool shouldReleaseDbLock = false;
				if(tableInfo.IsSQLTable)
				{
					SQLiteConnectionPool.Instance.LockTableAndCloseConnections(resultFileName);
					shouldReleaseDbLock = true;
				}

				try
				{
					string deleteFilename = resultFileName + "_" + Guid.NewGuid();
					if (File.Exists(deleteFilename))
					{
						File.Delete(deleteFilename);						
					}

					if (File.Exists(resultFileName))
					{
						File.Move(resultFileName, deleteFilename);
					}
					File.Delete(resultFileName + "-pdiff");
					if (File.Exists(tempFileName + "-pdiff"))
					{
						File.Move(tempFileName + "-pdiff", resultFileName + "-pdiff");
					}
					File.Move(tempFileName, resultFileName);
					if (File.Exists(deleteFilename)) File.Delete(deleteFilename);
				}
				catch (Exception ex)
				{
					Log.Write("EndUpdateFile", ex, Log.LogType.ErrorInternal);
					throw;
				}
				finally
				{
					if (shouldReleaseDbLock)
					{
						SQLiteConnectionPool.Instance.ReleaseTableWrite(resultFileName);
					}
				}
				PatchesManager.CreatePatch(tableInfo, false);
			}
		}

		/// <summary>
		/// Returns null when the working file does not exist, for example after an overwrite
		/// PrepareUpdate and before any SaveObject.
		/// </summary>
		public DocumentTable GetObject(DocumentTableInfo tableInfo)
		{			
			string fileName = GetTempTableFileName(tableInfo);
			if (File.Exists(fileName))
			{
				return _serializer.DeserializeFile(GetTempTableFileName(tableInfo)) as DocumentTable;
			}

			return null;
		}

		public void SaveObject(DocumentTable table,DocumentTableInfo tableInfo)
		{
			_serializer.Serialize(table, GetTempTableFileName(tableInfo));
		}
		#endregion
	}

}
