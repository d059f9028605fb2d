/*
 * Implements cell exchange with the mobile side in three ways. The folder and device exchangers
 * keep a CellExchangeFileCore over a local 'Alnotor.Warehouse.Cells.sqlite' in the connection data
 * folder. On a non-overwriting upload they first fetch the current file, let the core write cells
 * into it, and after EndUploadCells send the file back. Each passes itself to the core, so
 * template cells come back through its UploadTemplateCells. The server exchanger keeps no local
 * file and sends cells in batches of 200, and removal lists, as serialized strings to DataStorage.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Alnotor.Infrastructure;
using Alnotor.Security;
using Alnotor.Warehouse;
using Alnotor.DataCollection;
using System.Security;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс, реализующий обмен с мобильной базой по протоколу "Сетевая папка"
	/// </summary>
	[ComVisible(false)]
	public class CellFolderExchanger : FolderExchangerBase, ICellExchanger, ICellExchangerFileCoreSupport
	{
		#region Публичные методы класса

		/// <summary>
		/// Core of this exchanger, bound to its own file and owner.
		/// </summary>
		public CellExchangeFileCore _exch;

		public CellFolderExchanger(AppInstance currentApp, StorageConnector storageConnector)
			: base(currentApp, storageConnector)
		{
			// The core must use the same local path that EndUploadCells later uploads.
			String fileName = Path.Combine(currentApp.Folders.GetConnectionDataFolder(""), "Alnotor.Warehouse.Cells.sqlite");
			_exch = new CellExchangeFileCore(fileName, this);
		}

		public CellCollection GetCells(String strWarehouseId)
		{
			return _exch.GetCells(strWarehouseId);
		}

		public void BeginUploadCells(String warehouseId, Boolean overwrite)
		{
			// The caller passes a warehouse Id, but the core and the upload work with the
			// warehouse's StorageId.
			Warehouse warehouse = Environment.Instance.Warehouses.FindWarehouseByIdOrDefault(warehouseId);
			if (warehouse == null)
				throw new Exception(string.Format(MultiLang.TR.Translate("AZ6y2A-331", "The warehouse with the specified Id= '{0}' was not found."), warehouseId));

			// Свяжемся с папкой обмена и загрузим необходимые данные
			if (!overwrite)
				GetLocalFileNameFromExchangeFolder("Alnotor.Warehouse.Cells.sqlite");
			_exch.BeginUploadCells(warehouse.StorageId, overwrite);
		}

		public void UploadCells(CellCollection rows)
		{
			_exch.UploadCells(rows);
		}

		public void EndUploadCells()
		{
			// The core closes its file in a finally block, so the upload below reads a closed,
			// committed file; if the core throws, nothing is uploaded.
			_exch.EndUploadCells();

			String localFileName = Path.Combine(currentApp.Folders.GetConnectionDataFolder(""), "Alnotor.Warehouse.Cells.sqlite");
			String remoteFileNamePath = BeginExchange();
			ExchangeOps.UploadFile(localFileName, Path.Combine(remoteFileNamePath, Path.GetFileName(localFileName)));
		}

		public void ResetUploadCells()
		{
			_exch.ResetUploadCells();
		}

		private void ResetUploadCells(StringCollection Ids)
		{
			_exch.RemoveCellsByIds(Ids);
		}

		public void UploadTemplateCells(CellCollection cells, String warehouseStorageId, Boolean overwrite)
		{
			// Сложности: несколько складов

			Environment env = GetEnvironment();

			// Lookup falls back from StorageId to Id, and then to the only warehouse when exactly
			// one exists; with several warehouses and no match it throws.
			Warehouse warehouse = env.Warehouses.FindByStorageId(warehouseStorageId);	// найдём по StorageId - для динамических
			if (warehouse == null)
				warehouse = env.Warehouses.FindById(warehouseStorageId);	// иначе найдём по Id - для обычных
			if (warehouse == null && env.Warehouses.Count == 1)
				warehouse = env.Warehouses[0];	// иначе - возьмём единственный склад независимо от его кода

			if (warehouse == null)
				throw new Exception(string.Format(MultiLang.TR.Translate("AZA4qg-49", "A warehouse with StorageId={0} was not found."), warehouseStorageId));

			if (overwrite)
				warehouse.Cells.Clear();

			foreach (Cell cell in cells)
				warehouse.Cells.Add(cell);

			UpdateEnvironment(env);
		}

		private void UpdateEnvironment(Environment env)
		{
			String localFileName = GetExchangeEnvironmentFileName();
			String remoteFileNamePath = GetEnvironmentFileName();
			ExchangeOps.UploadFile(localFileName, remoteFileNamePath);
		}

		public IDataPageRetriever GetCellsDataPageRetriever(String warehouseId, String whereQuery)
		{
			// The local copy is refreshed from the exchange folder before paging, so the retriever
			// reads current data.
			GetLocalFileNameFromExchangeFolder("Alnotor.Warehouse.Cells.sqlite");
			String dir = currentApp.Folders.GetConnectionDataFolder("");
			return new LocalSQLiteFileCellsDataPageRetriever(dir, warehouseId, whereQuery);
		}

		public void RemoveCellsByIds(StringCollection Ids)
		{
			_exch.RemoveCellsByIds(Ids);
		}

		public void RemoveCellsByBarcodes(StringCollection barcodes)
		{
			_exch.RemoveCellsByBarcodes(barcodes);
		}

		#endregion Публичные методы класса
	}

	/// <summary>
	/// Класс, реализующий обмен с мобильной базой по протоколу "КПК"
	/// </summary>
	[ComVisible(false)]
	public class CellDeviceExchanger : DeviceExchangerBase, ICellExchanger, ICellExchangerFileCoreSupport
	{
		#region Приватные поля класса

		private CellExchangeFileCore _exch;

		#endregion Закрытые поля класса

		#region Публичные методы класса

		public CellDeviceExchanger(AppInstance currentApp, StorageConnector connector)
			: base(currentApp, connector)
		{
			String fileName = Path.Combine(currentApp.Folders.GetConnectionDataFolder(""), "Alnotor.Warehouse.Cells.sqlite");
			_exch = new CellExchangeFileCore(fileName, this);
		}

		public CellCollection GetCells(String strWarehouseId)
		{
			return _exch.GetCells(strWarehouseId);
		}

		public void BeginUploadCells(String warehouseId, Boolean overwrite)
		{
			Warehouse warehouse = Environment.Instance.Warehouses.FindWarehouseByIdOrDefault(warehouseId);
			if (warehouse == null)
				throw new Exception(string.Format(MultiLang.TR.Translate("AZ6y2A-331", "The warehouse with the specified Id= '{0}' was not found."), warehouseId));

			if (!overwrite)
				VerifyLocalFile("Alnotor.Warehouse.Cells.sqlite", false);

			_exch.BeginUploadCells(warehouse.StorageId, overwrite);
		}

		public void UploadCells(CellCollection rows)
		{
			_exch.UploadCells(rows);
		}

		public void EndUploadCells()
		{
			_exch.EndUploadCells();

			try
			{
				// The connection opened here is closed in the finally block even if the upload
				// fails.
				ConnectWithTerminal();
				String localFileName = Path.Combine(currentApp.Folders.GetConnectionDataFolder(""), "Alnotor.Warehouse.Cells.sqlite");
				String remoteFileName = Path.Combine(GetTerminalAppDataFolder(), "Alnotor.Warehouse.Cells.sqlite");
				UploadFile(localFileName, remoteFileName);
			}
			finally
			{
				CloseTerminalConnection(null);
			}
		}

		public void ResetUploadCells()
		{
			_exch.ResetUploadCells();
		}

		public void UploadTemplateCells(CellCollection cells, String warehouseStorageId, Boolean overwrite)
		{
		}

		public IDataPageRetriever GetCellsDataPageRetriever(String warehouseId, String whereQuery)
		{
			VerifyLocalFile("Alnotor.Warehouse.Cells.sqlite", false);
			String dir = currentApp.Folders.GetConnectionDataFolder("");
			return new LocalSQLiteFileCellsDataPageRetriever(dir, warehouseId, whereQuery);
		}

		public void RemoveCellsByIds(StringCollection Ids)
		{
			_exch.RemoveCellsByIds(Ids);
		}

		public void RemoveCellsByBarcodes(StringCollection barcodes)
		{
			_exch.RemoveCellsByBarcodes(barcodes);
		}

		#endregion Публичные методы класса
	}

	[ComVisible(false)]
	public class CellServerExchanger : ServerExchangerBase, ICellExchanger
	{
		#region Приватные поля класса

		/// <summary>
		/// Number of cells buffered before one serialized batch is sent to the server.
		/// </summary>
		const int _cellsCacheSize = 200;
		CellCollection _cellsCache = new CellCollection();
		Boolean _uploadStarted = false;

		#endregion Закрытые поля класса

		#region Приватные методы класса

		void ProcessCellsCache()
		{
			if (_cellsCache.Count <= 0)
				return;

			// The whole buffer goes out as one serialized string and is cleared only after the
			// server call returns.
			string strData = storageConnector.SaveObjectToString(_cellsCache);
			this.DataStorage.UploadCells(strData);
			_cellsCache.Clear();
		}

		#endregion Приватные методы класса

		#region Публичные методы класса

		public CellServerExchanger(AppInstance currentApp, StorageConnector storageConnector)
			: base(currentApp, storageConnector)
		{

		}

		public CellServerExchanger(String strServerUrl, StorageConnector storageConnector)
			: base(strServerUrl, storageConnector)
		{

		}

		public CellCollection GetCells(String strWarehouseId)
		{
			String inventoryData = this.DataStorage.GetCells(strWarehouseId);
			CellCollection cellsData = storageConnector.LoadObjectFromString(inventoryData) as CellCollection;
			return cellsData;
		}

		public void BeginUploadCells(String warehouseId, Boolean overwrite)
		{
			if (_uploadStarted)
				throw new Exception(CellExchangeFileCore.CELL_UPLOAD_STARTED);

			this.DataStorage.BeginUploadCells(warehouseId, overwrite);
			_uploadStarted = true;
		}

		public void UploadCells(CellCollection rows)
		{
			if (!_uploadStarted)
				throw new Exception(CellExchangeFileCore.CELL_UPLOAD_NOTSTARTED);

			try
			{
				foreach (Cell cell in rows)
				{
					// For example, 450 cells send two batches of 200, and the last 50 wait for the
					// next UploadCells or for EndUploadCells.
					_cellsCache.Add(cell);

					if (_cellsCache.Count < _cellsCacheSize)
						continue;

					ProcessCellsCache();
				}
			}
			catch
			{
				// The flag is still set here, so the reset's guard passes; it clears the buffer
				// and the server-side session.
				ResetUploadCells();
				_uploadStarted = false;
				throw;
			}
		}

		public void EndUploadCells()
		{
			if (!_uploadStarted)
				throw new Exception(CellExchangeFileCore.CELL_UPLOAD_NOTSTARTED);

			try
			{
				// Sends any cells left in the buffer before the server closes the session.
				ProcessCellsCache();
				this.DataStorage.EndUploadCells();
			}
			catch
			{
				ResetUploadCells();
				throw;
			}
			finally
			{
				// The session is marked closed whether the end succeeds or fails.
				_uploadStarted = false;
			}
		}

		public void ResetUploadCells()
		{
			// Unlike the file-based exchangers, resetting without an open session throws.
			if (!_uploadStarted)
				throw new Exception(CellExchangeFileCore.CELL_UPLOAD_NOTSTARTED);

			try
			{
				_cellsCache.Clear();
				this.DataStorage.ResetUploadCells();
			}
			finally
			{
				_uploadStarted = false;
			}
		}

		public IDataPageRetriever GetCellsDataPageRetriever(String warehouseId, String whereQuery)
		{
			return new ServerCellsDataPageRetriever(storageConnector, warehouseId, whereQuery);
		}

		public void RemoveCellsByIds(StringCollection Ids)
		{
			String ids = storageConnector.SaveObjectToString(Ids);
			this.DataStorage.RemoveCellsByIds(ids);
		}

		public void RemoveCellsByBarcodes(StringCollection barcodes)
		{
			String strBarcodes = this.storageConnector.SaveObjectToString(barcodes);
			this.DataStorage.RemoveCellsByBarcodes(strBarcodes);
		}

		#endregion Публичные методы класса
	}
}
