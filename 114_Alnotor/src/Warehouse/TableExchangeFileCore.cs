/*
 * Applies row changes from clients to environment tables through a begin, edit and end session.
 * TableExchangeFileCore defines the session: BeginUpdate, then any of UploadRows, RemoveRows and
 * UpdateRows, then EndUpdate, or ResetUpdate to drop it. CreateExchangeFileCore picks the SQLite
 * or XML variant by IsSQLTable. The XML variant edits a whole DocumentTable in memory, while the
 * SQLite variant edits the file named by the support object and compares checksums so that an
 * unchanged table keeps its version. Both finish through the support object's EndUpdateFile, and a
 * failed edit ends the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using Alnotor.Collections;
using Alnotor.Hosting;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class TableExchangeFileCoreXml : TableExchangeFileCore
	{
		private DocumentTable _uploadTable = null;
		private bool _updateVersion = false;

		public TableExchangeFileCoreXml(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support) : base(tableInfo, support)
		{
		}

		/// <summary>
		/// There is no check for a running session. Overwrite starts from an empty table; otherwise
		/// the table is loaded through the support object, or created empty when nothing is stored.
		/// </summary>
		public override void BeginUpdate(bool overwrite)
		{
			if (overwrite)
			{
				_uploadTable = new DocumentTable();
				_uploadTable.Name = _tableInfo.Name;
				_updateVersion = false;
			}
			else
			{
				string fileName = this._support.GetTableFileName(this._tableInfo);
				_updateVersion = File.Exists(fileName);

				_uploadTable = _support.GetObject(_tableInfo);
				if (_uploadTable == null)
				{
					_uploadTable = new DocumentTable();
					_uploadTable.Name = _tableInfo.Name;
				}
			}
		}

		/// <summary>
		/// Stamps a new version and saves through the support object, then lets it finish the file.
		/// The session is cleared even if these steps throw.
		/// </summary>
		public override void EndUpdate()
		{
			if (_uploadTable == null)
				throw new System.Exception(TABLE_UPDATE_NOTSTARTED);

			try
			{
				if (_uploadTable != null)
				{
					_uploadTable.NewVersion();
					_support.SaveObject(_uploadTable, _tableInfo);
				}
				_support.EndUpdateFile(_uploadTable, _tableInfo);
			}
			finally
			{
				_uploadTable = null;
			}
		}

		public override void ResetUpdate()
		{
			_uploadTable = null;
		}

		public override void UploadRows(RowCollection rows)
		{
			try
			{
				if (_uploadTable == null)
					throw new System.Exception(TABLE_UPDATE_NOTSTARTED);

				foreach (Row r in rows)
				{
					if(r == null)
						throw new System.Exception("Строка таблицы не должна быть null.");
					_uploadTable.Rows.Add(r);
				}
			}
			catch
			{
				// Any failure, including a null row, drops the session, so later calls throw
				// TABLE_UPDATE_NOTSTARTED until BeginUpdate runs again.
				_uploadTable = null;
				throw;
			}
		}

		public override void RemoveRows(string[] rowUids)
		{
			// An empty array returns before the session check, so it never throws.
			if (rowUids.Length == 0)
				return;

			try
			{
				if (_uploadTable == null)
					throw new System.Exception(TABLE_UPDATE_NOTSTARTED);

				foreach (string rowUid in rowUids)
					this._removeRowFromTable(rowUid);
			}
			catch
			{
				_uploadTable = null;
				throw;
			}
		}

		public override void UpdateRows(RowCollection rows)
		{
			if (rows.Count <= 0)
				return;

			try
			{
				if (_uploadTable == null)
					throw new System.Exception(TABLE_UPDATE_NOTSTARTED);

				foreach (Row row in rows)
					this._updateRowFromTable(row);
			}
			catch
			{
				_uploadTable = null;
				throw;
			}
		}

		/// <summary>
		/// Removes only the first row with a matching Uid; unknown uids are ignored.
		/// </summary>
		private void _removeRowFromTable(string rowuid)
		{
			if (_uploadTable == null)
				return;

			for (int i = 0; i < _uploadTable.Rows.Count; ++i)
				if (_uploadTable.Rows[i].Uid == rowuid)
				{
					_uploadTable.Rows.RemoveAt(i);
					return;
				}
		}

		/// <summary>
		/// A row whose Uid matches no stored row is ignored rather than added.
		/// </summary>
		private void _updateRowFromTable(Row row)
		{
			if (_uploadTable == null)
				return;

			foreach(Row r in this._uploadTable.Rows)
				if (r.Uid == row.Uid)
				{
					this._copyRow(row, r);
					return;
				}
		}

		/// <summary>
		/// Only fields present in the source row are written, and the stored row's other fields
		/// keep their values.
		/// </summary>
		private void _copyRow(Row srcRow, Row destRow)
		{
			foreach (FieldValue fv in srcRow.Fields)
				destRow.SetField(fv.FieldName, fv.Value);
		}
	}
	[ComVisible(false)]
	public class TableExchangeFileCoreSQLite : TableExchangeFileCore
	{
		public TableExchangeFileCoreSQLite(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support) : base(tableInfo, support)
		{

		}

		/// <summary>
		/// A non-null file means a session is running.
		/// </summary>
		SQLiteTableFile _tableFile = null;
		/// <summary>
		/// True when editing an existing work file in place, that is, without overwrite and with
		/// the file already present. False when the table is written from scratch.
		/// </summary>
		bool _updateVersion = false;
		/// <summary>
		/// Baseline checksum and its query, taken at BeginUpdate and compared in canSetNewVercion.
		/// </summary>
		ResultCheckSummTable rcst = null;

		/// <summary>
		/// Closes the table file if one is open; errors from Dispose are swallowed.
		/// </summary>
		private void FinalizeTableConnection()
		{
			if (_tableFile == null)
				return;
			try
			{
				_tableFile.Dispose();
				_tableFile = null;
			}
			catch
			{ }
		}

		public override void BeginUpdate(bool overwrite)
		{
			if (this._tableFile != null)
				throw new System.Exception(TABLE_UPDATE_STARTED);
			string tableName = this._support.GetTableFileName(this._tableInfo);
			if (File.Exists(tableName))
			{
				_updateVersion = true;
			}
			else
			{
				_updateVersion = false;
			}
			if (overwrite) _updateVersion = false;
			_tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(tableName, this._tableInfo, overwrite ? (SQLiteFile.OpenType.Write) : (SQLiteFile.OpenType.ReadWrite));
			// For an in-place edit, the baseline checksum is taken from the work file before any
			// change.
			if (_updateVersion)
			{
				SQLiteTableCommon tb = _tableFile.EnvironmentTable;
				rcst = tb.GetChechSumTable(null);
			}
			else
			{
				// Otherwise the baseline is the current result file, named by stripping the _temp
				// suffix that TableExchangeFileCoreSupport.GetTableFileName appends. That file's
				// version is kept as OldVersion.
				tableName = tableName.Substring(0, tableName.Length - "_temp".Length);
				using (SQLiteTableFile _tf = SQLiteFile.GetEnvironmentTableFileByFileName(tableName, this._tableInfo, SQLiteFile.OpenType.ReadWrite))
				{
					using (SQLiteTableCommon tb = _tf.EnvironmentTable)
					{
						rcst = tb.GetChechSumTable(null);
						rcst.OldVersion = tb.Version;

					}

				}

			}




		}
		/// <summary>
		/// Returns true, meaning stamp a new version, when the checksums differ or either one could
		/// not be computed. When they match, an in-place edit keeps its version, and a rewritten
		/// table gets the result file's old version back. If that old version is empty, a new
		/// version is stamped instead.
		/// </summary>
		private bool canSetNewVercion()
		{
			if (rcst == null || !rcst.Successfully) return true;
			SQLiteTableCommon tb = _tableFile.EnvironmentTable;
			ResultCheckSummTable rcst2 = tb.GetChechSumTable(rcst.StrQuery);
			if (!rcst2.Successfully) return true;
			if (rcst2.CheckSum == rcst.CheckSum)
			{
				if (!_updateVersion)
				{
					if (string.IsNullOrEmpty(rcst.OldVersion)) return true;
					_tableFile.EnvironmentTable.NewVersion(rcst.OldVersion);
				}
				Log.Write("checkSumTable " + tb.TableName + " равны");
				return false;
			}
			else return true;
		}

		public override void EndUpdate()
		{
			// Without a session this returns quietly, unlike the XML variant, which throws.
			if (_tableFile == null) return;
			try
			{
				if (_tableFile != null && canSetNewVercion())
					_tableFile.EnvironmentTable.NewVersion();
				// The file is closed before EndUpdateFile, which copies it over the result and
				// deletes it.
				this.FinalizeTableConnection();

				try
				{
					this._support.EndUpdateFile(null, this._tableInfo);
				}
				catch (IOException ex)
				{
					// If the file swap fails with an IOException, the stored table version is set
					// to an empty string before rethrowing.
					SQLiteTableCommon.UpdateSQLiteTableVersion(_tableInfo.Name, "");
					throw ex;
				}
			}

			finally
			{
				this.FinalizeTableConnection();
			}
		}



		public override void ResetUpdate()
		{
			this.FinalizeTableConnection();
		}

		public override void UploadRows(RowCollection rows)
		{
			if (rows.Count <= 0)
				return;

			if (this._tableFile == null)
				throw new System.Exception(TABLE_UPDATE_NOTSTARTED);

			try
			{
				this._tableFile.EnvironmentTable.AddRows(rows);
			}
			catch
			{
				this.FinalizeTableConnection();
				throw;
			}
		}

		public override void RemoveRows(string[] uids)
		{
			if (uids.Length == 0) return;

			if (this._tableFile == null)
				throw new System.Exception(TABLE_UPDATE_NOTSTARTED);

			try
			{
				this._tableFile.EnvironmentTable.RemoveRows(uids);
			}
			catch
			{
				this.FinalizeTableConnection();
				throw;
			}
		}

		public override void UpdateRows(RowCollection rows)
		{
			if (rows.Count <= 0)
				return;

			if (this._tableFile == null)
				throw new System.Exception(TABLE_UPDATE_NOTSTARTED);

			try
			{
				this._tableFile.EnvironmentTable.UpdateRows(rows);
			}
			catch
			{
				this.FinalizeTableConnection();
				throw;
			}
		}

	}

	[ComVisible(false)]
	public abstract class TableExchangeFileCore
	{
		public const string TABLE_UPDATE_STARTED = "Обновление данных таблицы уже начато. Закончите текущий процесс обновления и повторите попытку.";
		public const string TABLE_UPDATE_NOTSTARTED = "Обновление данных таблицы еще не начато. Для запуска обновления вызовите соотвествующую функцию Begin.";

		public abstract void BeginUpdate(bool overwrite/*Очистить таблицу, удалить все данные*/);

		public abstract void EndUpdate();

		public abstract void ResetUpdate();

		public abstract void UploadRows(RowCollection rows);
		public abstract void RemoveRows(string[] uids);
		public abstract void UpdateRows(RowCollection rows);

		protected ITableExchangeFileCoreSupport _support;
		protected DocumentTableInfo _tableInfo;

		public static TableExchangeFileCore CreateExchangeFileCore(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support)
		{
			if(tableInfo.IsSQLTable)
				return new TableExchangeFileCoreSQLite(tableInfo, support);
			else
				return new TableExchangeFileCoreXml(tableInfo, support);
		}

		public DocumentTableInfo TableInfo { get { return _tableInfo; } }

		public TableExchangeFileCore(DocumentTableInfo tableInfo, ITableExchangeFileCoreSupport support)
		{
			this._support = support;
			this._tableInfo = tableInfo;
		}

		/// <summary>
		/// Runs a full non-overwrite session in a fixed order: removals, then additions, then
		/// updates. If an edit step throws, EndUpdate is skipped, and that step has already ended
		/// the session.
		/// </summary>
		public virtual void ApplyChanges(RowCollection added, RowCollection changed, string[] removedUids)
		{
			this.BeginUpdate(false);
			this.RemoveRows(removedUids);
			this.UploadRows(added);
			this.UpdateRows(changed);
			this.EndUpdate();
		}
	}

	[ComVisible(false)]
	public class TableExchangeFileCoreStorage
	{
		Dictionary<string, TableExchangeFileCore> _dict = new Dictionary<string, TableExchangeFileCore>();

		public void Add(TableExchangeFileCore exchFileCore)
		{
			TableExchangeFileCore searchResult = null;
			// Only one core is allowed per table name; a second Add for the same name throws.
			if (this._dict.TryGetValue(exchFileCore.TableInfo.Name, out searchResult))
				throw new System.Exception(string.Format("Внутренняя ошибка. TableExchangeFileCoreStorage.Add. TableExchangeFileCore для таблицы '{0}' уже создан.", exchFileCore.TableInfo.Name));

			this._dict.Add(exchFileCore.TableInfo.Name, exchFileCore);
		}

		public TableExchangeFileCore Get(string tableName)
		{
			TableExchangeFileCore searchResult = null;
			if (this._dict.TryGetValue(tableName, out searchResult))
				return searchResult;
			else
				return null;
		}

		/// <summary>
		/// Удаляет загрузчик для указанной таблицы данных. Предварительно вызывается его ResetUpdate()
		/// </summary>
		public void Remove(string tableName)
		{
			TableExchangeFileCore tefc = null;
			if (!this._dict.TryGetValue(tableName, out tefc)) //Не нашли, ничего не делаем
				return;

			// Each core is reset under a lock on itself before it leaves the dictionary.
			lock (tefc)
			{
				tefc.ResetUpdate();
			}

			this._dict.Remove(tableName);
		}

		public void Clear()
		{
			foreach (TableExchangeFileCore tefc in this._dict.Values)
				lock (tefc)
				{
					tefc.ResetUpdate();
				}

			this._dict.Clear();
		}
	}
}
