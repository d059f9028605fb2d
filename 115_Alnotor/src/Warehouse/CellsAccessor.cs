/*
 * Presents the cells of one warehouse to COM callers as a lazily paged list that can be edited.
 * Reads go through _getRow, which first maps a visible row index past deleted source rows. It then
 * prefers a pending modified or added row, and otherwise asks a page cache filled by a retriever
 * that exchangeHelper supplies. Edits are only recorded in _changedRows and the two deleted sets
 * until CommitChanges sends deletions plus the changed and added cells in one upload session. It
 * then calls Refresh, which drops all pending state and reloads. Count caches the source total in
 * _count and adds the pending correction to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.Reflect;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    #region CellsAccessor

    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.CellsAccessor")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ReflectionAlias("ДоступКТаблице")]
    [Guid("104C07A4-8DA7-4422-A7D7-D3E9F40F0D8D")]
    public class CellsAccessor : BusinessObject, IList<Cell>, IEnumerator<Cell>, IList, ITypedList
    {
        #region Private fields
        private Warehouse warehouse = null;
        /// <summary>
        /// Passed as the size argument to every DataCache this class builds, both in the
        /// constructor and in InitCache.
        /// </summary>
        private static int CACHE_SIZE = 200;

        /// <summary>
        /// Holds the StorageId of the resolved warehouse, which need not equal the id passed to the
        /// constructor (see CheckWarehouseId).
        /// </summary>
        private string warehouseId;
        /// <summary>
        /// Null means no filter; the same string reaches the retriever for both counting and
        /// paging.
        /// </summary>
        private string whereQuery; //не обязательный параметр


        /// <summary>
        /// Used both to run the upload protocol (begin, remove, upload, end) and to supply the page
        /// retriever used for reads.
        /// </summary>
        private ICellExchanger exchangeHelper;
        /// <summary>
        /// Created lazily by InitCache and set back to null by ReInitCache, so that a new retriever
        /// and cache are built.
        /// </summary>
        private DataCache _memoryDataCache;
        private IDataPageRetriever _dataPageRetriever;
        /// <summary>
        /// Filled by Remove only for rows that already existed in the source, using their pre-edit
        /// barcode and id; IsDeletedBarcode and IsDeletedId read them, and Refresh clears them.
        /// </summary>
        private HashSet<string> deletedBarcodes = new HashSet<string>(); //штрихкоды, которые нужно удалить при синхронизации
        private HashSet<string> deletedIds = new HashSet<string>(); //идентификаторы, которые нужно удалить при синхронизации
        /// <summary>
        /// Pending added, modified and deleted rows, keyed by the IdForKey field (GetKey) and
        /// ordered by the OriginalIndex field (GetIndex).
        /// </summary>
        private RowStatusList<string, Cell> _changedRows;
        /// <summary>
        /// Row last returned by MoveNext for the IEnumerator this object implements itself;
        /// iterators made by GetEnumerator do not touch it.
        /// </summary>
        private Cell current;

        /// <summary>
        /// Текущая позиция перебора. Должна соответствовать позиции, следующей за последним выбранным объектом
        /// </summary>
        private int currentInd = -1;
        #endregion

        #region Properties

        /// <summary>
        /// Идентификатор склада, к таблице которого выполняется доступ
        /// </summary>
        [ReflectionAlias("ИдСклада")]
        public string WarehouseId { get { return warehouseId; } }

        /// <summary>
        /// Возвращает диапазон ячеек в формате ICollection
        /// </summary>
        [ComVisible(false)]
        public IList<Cell> Cells { get { return this; } }

        /// <summary>
        /// Возвращает список списки ячеек - шаблонов существующих на складе
        /// </summary>
        [ReflectionAlias("ШаблоныЯчеек")]
        public CellCollection CellTemplates
        {
            get
            {
                // Builds a new collection on every call from the warehouse's own Cells list; the
                // result is empty when that list is null or empty.
                CellCollection result = new CellCollection();
                if (warehouse.Cells == null || warehouse.Cells.Count == 0)
                    return result;
                else
                {
                    foreach (Cell item in warehouse.Cells)
                    {
                        result.Add(item);
                    }
                    return result;
                }
            }
        }
        #endregion

        /// <summary>
        /// Выполняет перезагрузку ранее выгруженных с сервера данных
        /// Использовать в случае выполнения внешних манипуляций с товаром, когда ранее выгруженные объекты
        /// могут стать не актуальными.
        /// </summary>
        /// <remarks>
        /// Внимание! При выполнении этой опрерации измененные или вновь созданные
        /// записи могут быть сброшены.
        /// </remarks>
        [ComVisible(false)]
        public void Refresh()
        {
            // Discards every pending add, edit and deletion without sending them, rewinds the
            // built-in enumerator, and rebuilds the cache from a retriever newly requested from
            // exchangeHelper.
            deletedBarcodes.Clear();
            deletedIds.Clear();
            _changedRows.Clear();

            this.Reset();
            ReInitCache();
            // Marks the source count as unknown, so the next Count call queries the new retriever.
            _count = -1;
        }

        #region Internal methods


        /// <summary>
        /// Определяет ссылку на склад по идентификатору в хранилище или по идентификатору склада
        /// </summary>
        /// <param name="warehouseStorageId">идентификатор в хранилище объекта Warehouse</param>
        private void FindWarehouse(string warehouseStorageId)
        {
            // Resolves only once; later calls keep the warehouse already found, whatever id they
            // pass.
            if (warehouse == null)
            {
                Environment env = Environment.Current;
                // Lookup order is by StorageId, then by Id, then the only bound warehouse when
                // exactly one exists, whatever the id; if all of these fail it throws.
                warehouse = env.Warehouses.FindByStorageId(warehouseStorageId);
                if (warehouse == null) warehouse = env.Warehouses.FindById(warehouseStorageId);
                if (warehouse == null && env.Warehouses.Count == 1) warehouse = env.Warehouses[0]; //единственный привязанный склад

                if (warehouse == null) throw new Exception(String.Format(MultiLang.TR.Translate("AZA4qg-49", "A warehouse with StorageId={0} was not found."), warehouseStorageId));
            }
        }

        /// <summary>
        /// Выполняет проверку идентификатора WarehouseId на соответствие привязанному складу
        /// </summary>
        /// <param name="warehouseStorageId">идентификатор в хранилище склада</param>
        /// <returns>Возвращает StorageId привязанного склада</returns>
        private string CheckWarehouseId(string warehouseStorageId)
        {
            // Normalizes the id. Passing a warehouse's Id yields its StorageId, and with a single
            // bound warehouse any id yields that warehouse's StorageId.
            FindWarehouse(warehouseStorageId);
            return warehouse.StorageId;
        }

        /// <summary>
        /// конструктор класса без обязательного параметра : фильтра строк
        /// </summary>
        /// <param name="warehouseId">Идентификатор склада</param>
        /// <param name="exchangeHelper">ссылка на объект сервера для выполнения запросов</param>
        /// <param name="whereQuery">SQL-условие - фильтр таблицы</param>
        internal CellsAccessor(string warehouseId, ICellExchanger exchangeHelper, string whereQuery = null)
        {
            // Both checks run before warehouse resolution, so an empty id fails with
            // ArgumentNullException rather than with a lookup error.
            if (string.IsNullOrEmpty(warehouseId)) throw new ArgumentNullException("warehouseId");
            if (exchangeHelper == null) throw new ArgumentNullException("exchangeHelper");

            this.warehouseId = CheckWarehouseId(warehouseId);
            this.exchangeHelper = exchangeHelper;
            this.whereQuery = whereQuery;

            // The tracker computes keys and order through GetKey and GetIndex, so every cell
            // handed to it must carry an int OriginalIndex field.
            _changedRows = new RowStatusList<string, Cell>(GetKey, GetIndex);
        }

        /// <summary>
        /// конструктор класса с необязательным параметром : фильтра строк
        /// </summary>
        /// <param name="warehouseId">Идентификатор склада</param>
        /// <param name="exchangeHelper">ссылка на объект сервера для выполнения запросов</param>
        /// <param name="retriver">ссылка на объект получения данных с сервера</param>
        /// <param name="whereQuery">SQL-условие - фильтр таблицы</param>
        internal CellsAccessor(string warehouseId, ICellExchanger exchangeHelper, IDataPageRetriever retriver, string whereQuery = null)
            : this(warehouseId, exchangeHelper, whereQuery)
        {
            if (retriver == null) throw new ArgumentNullException("retriver");

            // The supplied retriever stays in use until Refresh. ReInitCache then replaces it with
            // one from exchangeHelper, because InitCache finds a null cache.
            _dataPageRetriever = retriver;
            _memoryDataCache = new DataCache(_dataPageRetriever, CACHE_SIZE);
        }
        #endregion

        /// <summary>
        /// Возвращает фильтр строки для доступа к таблице.
        /// </summary>
        /// <value>
        /// Строка фильтра SQL в формате "ИмяПоля1='Значение1' OR ИмяПоля2='Значение2'"
        /// Если фильтр не задан, то значение примет null.
        /// </value>
        [ComVisible(true)]
        public string WhereQuery
        {
            get
            {
                return whereQuery;
            }
        }

        /// <summary>
        /// Начало выгрузки объектов CellCollection на сервер
        /// </summary>
        /// <param name="overwrite">Задает требование удаления имеющихся данных при начале выгрузки</param>
        [ReflectionAlias("НачатьВыгрузку")]
        public void BeginUpload(bool overwrite)
        {
            try
            {
                // Opens the server upload session for this warehouse; overwrite true makes the
                // session replace the existing cells, which Clear relies on.
                exchangeHelper.BeginUploadCells(warehouseId, overwrite);
            }
            catch (Exception e)
            {
                // Lets StorageConnector handle the error first, then rethrows the same exception
                // with its original stack; the other upload wrappers follow the same pattern.
                StorageConnector.ProcessException(e);
                throw;
            }
        }

        /// <summary>
        /// Выполняет выгрузку объектов CellCollection на сервер
        /// </summary>
        /// <param name="cells">Выгружаемые данные</param>
        [ReflectionAlias("ДобавитьВВыгрузку")]
        public void Upload(CellCollection cells)
        {
            try
            {
                exchangeHelper.UploadCells(cells);
            }
            catch (Exception e)
            {
                StorageConnector.ProcessException(e);
                throw;
            }
        }

        /// <summary>
        /// Завершение выгрузки ячеек на сервер
        /// </summary>
        [ReflectionAlias("ЗавершитьВыгрузку")]
        public void EndUpload()
        {
            try
            {
                exchangeHelper.EndUploadCells();
            }
            catch (Exception e)
            {
                StorageConnector.ProcessException(e);
                throw;
            }
        }

        /// <summary>
        /// Отмена текущей отправки выгрузки ячеек на сервер
        /// </summary>
        [ReflectionAlias("СброситьВыгрузку")]
        public void ResetUpload()
        {
            try
            {
                exchangeHelper.ResetUploadCells();
            }
            catch (Exception e)
            {
                StorageConnector.ProcessException(e);
                throw;
            }
        }

        
        private DataCache MemoryDataCache
        {
            get
            {
                // Makes sure the cache exists before every read, so row access works even after
                // the constructor that takes no retriever.
                InitCache();
                return _memoryDataCache;
            }
        }

        private void ReInitCache()
        {
            _memoryDataCache = null;
            InitCache();
        }

        private void InitCache()
        {
            // Returns at once when a cache already exists, which is what keeps a retriever passed
            // to the constructor in use.
            if (_memoryDataCache != null)
                return;

            // The retriever is requested with the current warehouseId and whereQuery, so the
            // filter applies to both counts and pages.
            _dataPageRetriever = exchangeHelper.GetCellsDataPageRetriever(warehouseId, whereQuery);
            if (_dataPageRetriever == null) throw new Exception("dataPageRetriever must not be null.");

            _memoryDataCache = new DataCache(_dataPageRetriever, CACHE_SIZE);
        }

        private string GetKey(Cell item)
        {
            // The key is stored on the cell itself as a GUID generated on first use, so one Cell
            // object keeps the same key across the added, modified and deleted sets.
            var uid = item.GetStringField("IdForKey");
            if (uid == null)
            {
                uid = Guid.NewGuid().ToString();
                item.SetField("IdForKey", uid);
            }
            return uid;
        }

        private string GetOldBarcode(Cell item)
        {
            // Falls back to the current Barcode when no OldBarcode field is present; CommitChanges
            // sends this value for deletion, and Remove records it.
            var barcode = item.GetStringField(oldBarodeName);
            if (barcode == null) barcode = item.Barcode;
            return barcode;
        }

        private string GetOldId(Cell item)
        {
            // Uses the same fallback as GetOldBarcode, reading the OldId field and falling back to
            // Id.
            var id = item.GetStringField("OldId");
            if (id == null) id = item.Id;
            return id;
        }

        private int GetIndex(Cell item)
        {
            // The unboxing cast requires OriginalIndex to hold an int; the retrievers stamp it on
            // loaded cells, and Add stamps it on new ones.
            return (int)item.GetField("OriginalIndex");
        }


        [ComVisible(false)]        
        public void CellChaged(Cell cell)
        {
            // Must be called after editing a cell taken from this list; an edit that is never
            // reported here is not tracked, and CommitChanges does not send it.
            _changedRows.ChangeRow(cell);
        }

        private Cell _getRow(int rowIndex, ref int originalIndex)
        {
            // Reading Count here also loads _count on first use, and the added-row offset below
            // depends on that value.
            if (rowIndex < 0 || rowIndex >= Count)
                return null;

            // Skips over deleted source positions. Example: with OriginalIndex 2 and 5 deleted,
            // visible row 4 maps to original index 6.
            originalIndex = _changedRows.GetOriginalIndex(rowIndex);

            Cell row = null;
            // A pending edit of a source row takes priority over the cached copy of that row.
            row = _changedRows.GetModifiedRow(originalIndex);
            if (row != null)
                return row;
            else
            {
                // Added rows come after the source rows, and the offset is a position in the added
                // set ordered by OriginalIndex. Example: with _count 10, added rows stamped 10 and
                // 11 and no deletions, visible row 11 gives position 1, which is the second added
                // row.
                row = _changedRows.GetAddedRow(originalIndex - _count);
                if (row != null)
                    return row;
                else
                {
                    // Untouched source rows come from the page cache.
                    row = MemoryDataCache.RetrieveElement(originalIndex) as Cell;
                    return row;
                }
            }
        }

        [ComVisible(false)]
        public int IndexOf(Cell item)
        {
            throw new NotSupportedException();
        }

        [ComVisible(false)]
        public void Insert(int index, Cell item)
        {
            throw new NotSupportedException();
        }

        [ComVisible(false)]
        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Возвращает элемент согласно выбранному порядку. При попытке присвоить новый элемент по индексу будет будет сгенерировано исключение.
        /// </summary>
        [ReflectionAlias("Элемент")]
        public Cell this[int index] 
        {
            get 
            {
                int ind = -1;
                // An out-of-range index returns null rather than throwing.
                return _getRow(index, ref ind);
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Добавляет новый объект в коллекцию, если указанный объект сам не является коллекцией.
        /// Для непустого объекта, потребуется его повторное сохранение.
        /// </summary>
        /// <param name="item">Объект для добавления. Объект должен реализовывать требуемы тип объекта доступа, или иначе вызовет исключение.</param>
        [ReflectionAlias("Добавить")]
        public void Add(Cell item)
        {
            if (item == null) throw new ArgumentNullException("item");
            // Reading Count loads _count from the source, so the new row's OriginalIndex lands
            // after all source rows. Example: 10 source rows and 2 earlier additions give
            // OriginalIndex 12.
            if (_count == -1) { int total = Count; }
            item.SetField("OriginalIndex", _count + _changedRows.AddedRowCount);

            var i = item as Cell;
            // A cell with no Id gets a new GUID, so every added cell carries an Id for
            // CheckIdInModified to compare.
            if (string.IsNullOrEmpty(i.Id))
                i.Id = Guid.NewGuid().ToString();
            // AddRow throws when the cell's key is already tracked in any pending set, so adding
            // the same object twice fails.
            _changedRows.AddRow(item);
        }

        [ComVisible(false)]
        public bool IsAddedCell ( Cell row )
        {
            return _changedRows.IsAddedRow(row);
        }

        /// <summary>
        /// Очищает вообще все ячейки. Вызывает сервер, что бы сменил текущую выгрузку ячеек на пустое множество.
        /// </summary>
        /// <remarks>При неудачном удалении может стать недоступен метод Count, Item и т.д.
        /// Будет исключение, если у пользователя нет доступа к записи</remarks>
        [ReflectionAlias("Очистить")]
        public void Clear()
        {
            // An overwrite session closed with nothing uploaded leaves the server with no cells
            // for this warehouse; Refresh then drops pending changes and reloads the now empty
            // source. These calls do not pass errors through StorageConnector.ProcessException.
            exchangeHelper.BeginUploadCells(warehouseId, true);
            exchangeHelper.EndUploadCells();
            Refresh();
        }

        [ComVisible(false)]
        public bool Contains(Cell item)
        {
            throw new NotSupportedException();
        }

        [ComVisible(false)]
        public void CopyTo(Cell[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        //Возвращает кол-во записей. Можно применять при формировании выгрузки
        // -1  - значит отсутствует кеширование
        private int _count = -1;
        [ReflectionAlias("Количество")]
        public int Count
        {
            get
            {
                // The result is the source total plus added rows minus deleted source rows.
                // Example: 100 source rows, 2 added and 1 deleted give 101.
                if (_count != -1)
                    return _count + _changedRows.RowCountCorrection;

                // The source total is fetched only once per Refresh, so later changes at the
                // source are not seen until the next Refresh.
                InitCache();
                _count = _dataPageRetriever.GetCount();

                return _count + _changedRows.RowCountCorrection;
            }
        }

        [ComVisible(false)]
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Удаление объекта из коллекции. Эквивалентно удалению строки таблицы.
        /// </summary>
        /// <param name="item">Объект, удаляемый из коллекции</param>
        /// <returns>Всегда True</returns>
        [ReflectionAlias("Удалить")]
        public bool Remove(Cell item)
        {
            // Rows added in this session never reached the server, so only source rows are
            // recorded, by their pre-edit barcode and id, for deletion.
            if (!IsAddedCell(item))
            {
                deletedBarcodes.Add(GetOldBarcode(item));
                deletedIds.Add(GetOldId(item));
            }

            // The tracker moves a modified row to the deleted set, drops an added row entirely,
            // and ignores a row that is already deleted.
            _changedRows.DeleteRow(item);
            return true;
        }

        /// <summary>
        /// Проверяет, не удалена ли ячейка с указанным штрих-кодом
        /// </summary>
        /// <param name="barcode">Штрих-код ячейки</param>
        /// <returns></returns>
        [ComVisible(false)]
        public bool IsDeletedBarcode(string barcode)
        {
            return deletedBarcodes.Contains(barcode);
        }

        /// <summary>
        /// Проверяет, не удалена ли ячейка с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификатор ячейки склада</param>
        /// <returns></returns>
        [ComVisible(false)]
        public bool IsDeletedId(string id)
        {
            return deletedIds.Contains(id);
        }

        [ComVisible(false)]
        public IEnumerator<Cell> GetEnumerator()
        {
            // Each call starts from row 0 and stops at the first null row; it is independent of
            // currentInd and Current, and it looks up each row only when that step is reached.
            int ind = -1;
            for (int i = 0; ; i++)
            {
                Cell row = _getRow(i, ref ind);
                if (row == null)
                    yield break;
                yield return row;
            }
        }

        [ComVisible(false)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Возвращает текущий объект выбранный в процессе перебора объекта IEnumerator для текущей позиции объекта.
        /// </summary>
        [ComVisible(false)]
        public Cell Current
        {
            get
            {
                return current;
            }
        }

        [ComVisible(false)]
        public void Dispose()
        {
            // Disposing only rewinds the built-in enumerator; the cache and the pending changes
            // stay.
            this.Reset();
        }

        [ComVisible(false)]
        object IEnumerator.Current
        {
            get
            {
                return current;
            }
        }

        /// <summary>
        /// Переходит к следующему объекту перебора
        /// </summary>
        /// <returns>Возвращает true, если следующий объект найден.</returns>
        [ComVisible(false)]
        public bool MoveNext()
        {
            // -1 means iteration has not started, so the first call reads row 0.
            if (currentInd == -1)
            {
                currentInd = 0;
            }

            int ind = -1;
            current = _getRow(currentInd, ref ind);
            bool result = (current != null);
            // The position advances only when a row is found, so once past the end every later
            // call returns false and Current is null.
            if (result)
                currentInd++;

            return result;
        }

        /// <summary>
        /// Сбрасывает итерационное перечисление в начальное значение, то есть на -1 позицию
        /// </summary>
        [ComVisible(false)]
        public void Reset()
        {
            currentInd = -1;
            current = null;
        }

        #region Сброс выгрузки ячеек в случае её неудачи
        private void SetCellCollection(CellCollection result, List<Cell> list, List<CellsWhithAddedFields> restoredCells)
        {
            foreach (var cell in list)
            {
                // Building the wrapper strips the bookkeeping fields from the cell before it joins
                // the upload collection, and keeps them for RestoreCells.
                restoredCells.Add(new CellsWhithAddedFields(cell));
                result.Add(cell);
            }
        }

        private void RestoreCells(List<CellsWhithAddedFields> restoredCells)
        {
            foreach (var restoredCell in restoredCells)
            {
                // Puts the stripped fields back, so the cells stay usable by the tracker after a
                // failed commit.
                restoredCell.RestoreCell();
            }
        }
        #endregion


        [ComVisible(false)]
        public bool CheckBarcodeInModified(Cell origCell, string newBarcode)
        {
            // Checks only pending added and modified rows, not cached source rows. It returns
            // false when another pending row, compared by reference with origCell, already has
            // newBarcode.
            var addedRows = _changedRows.GetAddedRows();
            var modifiedRows = _changedRows.GetModifiedRows();

            foreach (var item in addedRows)
            {
                if (item == origCell)
                    continue;
                if (item.Barcode == newBarcode)
                    return false;
            }

            foreach (var item in modifiedRows)
            {
                if (item == origCell)
                    continue;
                if (item.Barcode == newBarcode)
                    return false;
            }

            return true;
        }

        [ComVisible(false)]
        public bool CheckIdInModified(Cell origCell, string id)
        {
            // Applies the same rule as CheckBarcodeInModified, comparing Id instead of Barcode.
            var addedRows = _changedRows.GetAddedRows();
            var modifiedRows = _changedRows.GetModifiedRows();

            if (addedRows.Where(c => c != origCell).Any(c => c.Id == id))
                return false;

            else if (modifiedRows.Where(c => c != origCell).Any(c => c.Id == id))
                return false;

            return true;
        }

        /// <summary>
        /// Удаляет добавленные для проверки дублей поля OldBarcode, OldId и IdForKey
        /// </summary>
        /// <param name="changedCells"></param>
        private void RemoveOldBarcode(List<Cell> changedCells)
        {
            foreach (var groupCodesCell in changedCells)
            {
                // Matching fields are gathered first and removed afterwards, so Fields is not
                // modified while it is being enumerated.
                List<FieldValue> rem = new List<FieldValue>();
                foreach (var cf in groupCodesCell.Fields)
                {
                    if (cf.FieldName == oldBarodeName || cf.FieldName == "OldId" || cf.FieldName == "IdForKey")
                        rem.Add(cf);
                }
                foreach (var cf in rem)
                    groupCodesCell.Fields.Remove(cf);
            }
        }

        private string oldBarodeName = "OldBarcode";
        /// <summary>
        /// Выгружает изменения в ячейки на сервер
        /// </summary>
        /// <remarks>В случае неудачной синхронизации восстанавливаются служебные поля ячеек</remarks>
        public void CommitChanges()
        {
            // Deleted rows are identified by their pre-edit barcode through GetOldBarcode rather
            // than by their tracker key.
            var deletedRows = _changedRows.GetDeletedRows(GetOldBarcode);
            //проверяем изменения в ячейках
            var addedRows = _changedRows.GetAddedRows();
            var changedRows = _changedRows.GetModifiedRows();

            //если изменений нет, то выходим
            if (deletedRows.Length == 0 && addedRows.Count == 0 && changedRows.Count == 0)
                return;
            //При успешной отсылке прекращается действие синхронизации
            bool successfulUpload = false;
            //Начинаем выгрузку
            BeginUpload(false);

            //переменная для восстановления складских мест в случае неуспешного завершения синхронизации
            List<CellsWhithAddedFields> restoredCells = new List<CellsWhithAddedFields>();
            // BeginUpload runs before the try block, so a failure there leaves every cell
            // untouched, with nothing to restore.
            try
            {
                //производим удаление ячеек на сервере
                if (deletedRows.Length != 0)
                    exchangeHelper.RemoveCellsByBarcodes(new StringCollection(deletedRows));

                //Обработка складских мест изменённых или добавленных
                CellCollection newCells = new CellCollection();
                // Changed rows are placed ahead of added ones in the single upload collection, and
                // each cell loses its bookkeeping fields as it is added.
                if (changedRows.Count > 0)
                    SetCellCollection(newCells, changedRows, restoredCells);
                if (addedRows.Count > 0)
                    SetCellCollection(newCells, addedRows, restoredCells);
                //Выгрузка созданных или изменённых складских мест
                if (newCells.Count > 0)
                    Upload(newCells);

                EndUpload();

                //Удаляем добавленные для проверки дублей поля OldBarcode
                RemoveOldBarcode(changedRows);
                // After a successful end, the remaining OldBarcode fields are removed as well;
                // OldId and IdForKey were already stripped while newCells was built.
                RemoveOldBarcode(addedRows);

                // Set before Refresh, so a failure inside Refresh is rethrown without restoring
                // fields on cells that were already committed.
                successfulUpload = true;
                Refresh();
            }
            catch (Exception)
            {
                // Restores only the cells wrapped so far, then rethrows; the pending sets stay as
                // they were.
                if (!successfulUpload)
                {
                    RestoreCells(restoredCells);
                }
                throw;
            }
        }

        int IList.Add(object value)
        {
            // A value that is not a Cell becomes null, so Add throws ArgumentNullException; the
            // returned position is always 0, not the row's index.
            this.Add(value as Cell);
            return 0;
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as Cell);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as Cell);
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, value as Cell);
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        void IList.Remove(object value)
        {
            this.Remove(value as Cell);
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = value as Cell;
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // The cast fails for arrays that are not Cell[]; otherwise CopyTo throws
            // NotSupportedException.
            this.CopyTo((Cell[])array, index);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        #region ITypedList Members

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return null;
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return "(unknown)";
        }

        #endregion


        [ReflectionAlias("ВыбратьЯчейки")]
        public CellsAccessor SeleсtCells ( string whereStr )
        {
            // Builds a separate accessor for the same warehouse with whereStr as its only filter.
            // This accessor's filter and pending changes are not carried over, and reads use the
            // retriever exchangeHelper provides.
            return new CellsAccessor(warehouseId, exchangeHelper, whereStr);  
        }
    }

    #endregion
}
