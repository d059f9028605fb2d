/*
 * Holds a warehouse's cells, combining an in-memory list with an optional SQLite cell table and a
 * server lookup. The SQLite file is opened lazily from the documents folder: the warehouse
 * constructor opens it, and later reads of Count or SQLTable retry until it opens. Count and
 * Contains cover both the list and the table, but Add, Remove, IndexOf and the indexer touch only
 * the in-memory list. Barcode and id lookups follow the configured search order. Each device
 * search scans the list, may build a cell from a template, and then falls back to the table.
 * Dispose releases the SQLite file.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;

using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коллекция - Ячейки склада.
    /// </summary>
    [EntityType(EntityTypeCode.CellCollection)]
    [Intellisense(true)]
    public class CellCollection : CollectionBase, IDisposable
    {
        /// <summary>
        /// Leaves the warehouse null, so SQL lookups keyed by StorageId are not used by Count.
        /// </summary>
        [Intellisense(false)]
        public CellCollection()
        {
        }

        [Intellisense(false)]
        public CellCollection(Warehouse warehouse)
        {
            // The warehouse is stored before the file is opened because the SQLTable getter only
            // reopens the file when a warehouse is set.
            _warehouse = warehouse;
			InitializeSQLCells(PathConfiguration.DocumentsPath);
        }

        /// <summary>
        /// Requested SQL mode; it becomes effective only while SQLTable also resolves to a table.
        /// </summary>
        private bool _usingSQL;

        [Intellisense(false)]
        public bool UsingSQLTable
        {
            // Reading SQLTable here may try to open the SQLite file again.
            get { return _usingSQL && SQLTable != null; }
            set { _usingSQL = value; }
        }

        public override int Count
        {
            get
            {
				// Each read retries opening the file while SQL mode is off, so a cells file that
				// appears later is picked up.
				if (!UsingSQLTable)
				{
					InitializeSQLCells(PathConfiguration.DocumentsPath);
				}
                
				// Adds the table's rows for this warehouse's StorageId to the in-memory count; for
				// example, 3 listed cells and 40 stored rows give 43.
				if (UsingSQLTable && _warehouse != null)
					return base.Count + (int)SQLTableCells.CountByWarehouse(_warehouse.StorageId);
                else
				    return base.Count;
            }
        }

        /// <summary>
        /// Проверяет, есть ли ячейка в коллекции.
        /// </summary>
        public bool Contains(Cell cell)
        {
            if (List.Contains(cell))
                return true;

            // Falls back to FindById, which follows the search order and may therefore return a
            // template-built cell or a server result.
            if (!String.IsNullOrEmpty(cell.Id) && UsingSQLTable && FindById(cell.Id) != null)
                return true;

            return false;
        }
        /// <summary>
        /// Its StorageId scopes every SQLite count and lookup.
        /// </summary>
        private Warehouse _warehouse;

        [Intellisense(false)]
        public Warehouse Warehouse
        {
            get { return _warehouse; }
        }


        #region Конструкторы и деструкторы
        [Intellisense(false)]
        public CellCollection(System.Collections.ICollection collection)
        {
            // Every entry is validated before any is added, so one rejected entry leaves the list
            // empty.
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object entry in collection)
                OnValidate(entry);
            InnerList.AddRange(collection);
        }
        #endregion

        #region Работа внутреннего списка
        /// <summary>
        /// Проверка добавляемого элемента
        /// </summary>
        protected override void OnValidate(object element)
        {
            // Accepts Cell and its subclasses and rejects null.
            if (element == null || !typeof(Cell).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Cell).FullName + " type");
            base.OnValidate(element);
        }

        /// <summary>
        /// Вызовется при попытке установить значение
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an element in place is refused, so cells can only be added or removed.
            throw new NotSupportedException();
        }

		/// <summary>
		/// Добавляет ячейку в коллекцию
		/// </summary>
        [Intellisense(false)]
		public int Add(Alnotor.Warehouse.Cell cell)
        {
            // Adds to the in-memory list only; the SQLite table is not written.
            return List.Add(cell);
        }

        [Intellisense(false)]
        public int IndexOf(Cell cell)
        {
            return List.IndexOf(cell);
        }

        [Intellisense(false)]
        public void Remove(Cell cell)
        {
            List.Remove(cell);
        }

        [Intellisense(false)]
        public Cell this[int index]
        {
            get
            {
                // The indexer covers only the in-memory list. Cells counted from the SQLite table
                // are reached through the Find methods.
                return List[index] as Cell;
            }
        }

        #endregion

        #region Поиск в коллекции

        public Cell FindByBarcode(string barcode)
        {
            return FindByBarcode(barcode, true);
        }

        private Cell FindByBarcode(string barcode, bool useTemplates)
        {
            Cell result = null;

            // With no configured order, the device is searched first and the server only when the
            // device finds nothing.
            if (Environment.CellSearchOrder.Count == 0)
            {
                result = FindByBarcodeOnDevice(barcode, useTemplates);
                
                if (result == null)
                {
                    result = FindByBarcodeOnServer(barcode);
                }
            }
            else
            {
                // Modes are tried in order, and the first non-null result wins. Modes with a
                // server or ERP part query the server; the rest search the device.
                foreach (var searchMode in Environment.CellSearchOrder.GetCombinedModes())
                {
                    if (searchMode.HasServerOrErp())
                        result = FindByBarcodeOnServer(barcode);
                    else
                        result = FindByBarcodeOnDevice(barcode, useTemplates);

                    if (result != null)
                        break;
                }
            }
            return result;
        }

        private Cell FindByBarcodeOnDevice(string barcode, bool useTemplates)
        {
            Cell result = null;
            // Count includes the SQLite rows, so the table is still searched when the in-memory
            // list is empty.
            if (Count > 0)
            {
                foreach (Cell cell in this)
                {
                    // An exact barcode match returns immediately, even if an earlier cell matched
                    // only by id.
                    if (cell.Barcode == barcode)
                        return cell;
                    // An id match is only remembered, so a later barcode or template match takes
                    // precedence. If several cells match by id, the last one is kept.
                    if (cell.Id == barcode)
                        result = cell;

                    if (useTemplates)
                    {
                        // A stored barcode can be a template. The first template that parses the
                        // scanned value produces a new, unlisted cell.
                        TemplateDescription template = TemplateParser.ProcessTemplate(cell.Barcode);
                        if (template != null)
                        {
                            ParsingResult parsed = TemplateParser.Parse(barcode, template);
                            if (parsed != null)
                            {
                                Cell cell_1 = new Cell();
                                cell_1.Barcode = barcode;
                                string name = cell.Name;
                                foreach (string key in parsed.Values.Keys)
                                {
                                    // Each parsed key fills its placeholder in the template cell's
                                    // name; for example, a name "Rack {row}" with row=5 becomes
                                    // "Rack 5".
                                    name = name.Replace("{" + key + "}", parsed.Values[key]);
                                    cell_1.SetField(key, parsed.Values[key]);
                                }
                                cell_1.Name = name;
                                return cell_1;
                            }
                        }
                    }
                }
                // The table is consulted only when no in-memory cell matched by id.
                if (result != null)
                    return result;
                if (UsingSQLTable)
                    result = SQLTableCells.FindCellByIdentity(this.Warehouse.StorageId, barcode);

            }
            return result;
        }

        private Cell FindByIdOnDevice(string id, bool useTemplates)
        {
            if (Count > 0)
            {
                foreach (Cell cell in this)
                {
                    // Unlike the barcode search, the first id match is returned and nothing is
                    // remembered for later.
                    if (cell.Id == id)
                        return cell;

                    if (useTemplates)
                    {
                        TemplateDescription template = TemplateParser.ProcessTemplate(cell.Barcode);
                        if (template != null)
                        {
                            ParsingResult parsed = TemplateParser.Parse(id, template);
                            if (parsed != null)
                            {
                                Cell cell_1 = new Cell();
                                cell_1.Barcode = id;
                                string name = cell.Name;
                                foreach (string key in parsed.Values.Keys)
                                {
                                    name = name.Replace("{" + key + "}", parsed.Values[key]);
                                    cell_1.SetField(key, parsed.Values[key]);
                                }
                                cell_1.Name = name;
                                return cell_1;
                            }
                        }
                    }
                }
                // Looks the id up in the table as the last device step.
                if (UsingSQLTable)
                    return SQLTableCells.FindCellById(this.Warehouse.StorageId, id);
            }
            return null;
        }

        private Cell FindByBarcodeOnServer(string barcode)
        {
            Cell result = null;
            // The server is queried only when server search is enabled and the app is online. The
            // current warehouse id is passed, or an empty string when there is none.
            if (MainApp.GetOne().ServerSearchAvailable && MainApp.Online)
            {
                result = DataExchanging.GetCellByIdentity(barcode, MainApp.CurrentWarehouse != null ? MainApp.CurrentWarehouse.Id : "");
            }
            return result;
        }

        private Cell FindByIdOnServer(string id)
        {
            Cell result = null;
            if (MainApp.GetOne().ServerSearchAvailable && MainApp.Online)
            {
                result = DataExchanging.GetCellById(id, MainApp.CurrentWarehouse != null ? MainApp.CurrentWarehouse.Id : "");
            }
            return result;
        }

        /// <summary>
        /// Возвращает коллекцию объектов по имени.
        /// </summary>
        [Intellisense(false)]
        public CellCollection FindByName(string name)
        {
            // The result starts empty and only the entries whose name matches are added to it.
            CellCollection result = new CellCollection();
            // Only the in-memory list is enumerated; SQLite rows are not matched by name.
            if (Count == 0)
                return result;
            foreach (Cell cell in this)
                if (String.Equals(cell.Name, name, StringComparison.OrdinalIgnoreCase))
                    result.Add(cell);
            return result;
        }

        public Cell FindById(string id)
        {
            return FindById(id, true);
        }

        [Intellisense(false)]
        public Cell FindById(string id, bool useTemplates)
        {
            Cell result = null;

            // Uses the same ordering rules as the barcode search, but with id lookups.
            if (Environment.CellSearchOrder.Count == 0)
            {
                result = FindByIdOnDevice(id, useTemplates);

                if (result == null)
                {
                    result = FindByIdOnServer(id);
                }
            }
            else
            {
                foreach (var searchMode in Environment.CellSearchOrder.GetCombinedModes())
                {
                    if (searchMode.HasServerOrErp())
                        result = FindByIdOnServer(id);
                    else
                        result = FindByIdOnDevice(id, useTemplates);

                    if (result != null)
                        break;
                }
            }

            return result;
        }
        #endregion


        [Intellisense(false)]
        public virtual void Dispose()
        {
            // Exceptions while closing the file are swallowed. Clearing the field makes repeated
            // calls and the finalizer call do nothing.
            if (_sqliteFile != null)
            {
                try
                {
                    _sqliteFile.Dispose();
                }
                catch
                {
                }
               
                _sqliteFile = null;
            }
        }

		private void InitializeSQLCells(string folderPath)
		{
			// An already opened file is kept, so repeated calls are cheap.
			if (_sqliteFile != null)
				return;

		    // With no cells file, SQL mode is switched off and later calls retry the check.
		    if (!File.Exists(Path.Combine(folderPath, "Alnotor.Warehouse.Cells.sqlite")))
		    {
		        UsingSQLTable = false;
		        return;
		    }

		    try
		    {
		        _sqliteFile = SQLiteFile.GetCellsFile(folderPath,
		            SQLiteFile.OpenType.ReadWrite);
		        UsingSQLTable = true;
		    }
		    catch (Exception eInit)
		    {
		        // On failure, the error is logged and the file stays null, so SQLTable returns
		        // null and UsingSQLTable stays false.
		        Log.Write(LR.Get("Error loading the cell file."), eInit);
		    }
			
		}

        /// <summary>
        /// Null when the table is not a SQLiteTableCells.
        /// </summary>
        protected virtual SQLiteTableCells SQLTableCells { get { return this.SQLTable as SQLiteTableCells; } }
        SQLiteFile _sqliteFile;

        /// <summary>
        /// Releases the SQLite file if the owner never called Dispose.
        /// </summary>
        ~CellCollection()
        {
            Dispose();
        }


        protected SQLiteTable SQLTable
        {
            get
            {
                // Returns null while SQL mode is off, even if a file is open.
                if (!_usingSQL)
                    return null;

                if (_sqliteFile == null)
                {
                    // Reopening is attempted only for a collection bound to a warehouse.
                    if (this.Warehouse != null)
						InitializeSQLCells(PathConfiguration.DocumentsPath);
                    if (_sqliteFile == null)
                        return null;
                }
                return _sqliteFile.Cells;
            }
        }
    }
}
