namespace Alnotor.Connectivity.Marcyronia.DB
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Linq;

    using static Alnotor.Log;
    using Alnotor.Warehouse;
    using Alnotor.Warehouse.SQLite;
    using Alnotor.Warehouse.SQLite.Queryable;
    using Alnotor.Warehouse.SQLite.Queryable.Exceptions;
    using Alnotor.Marcyronia;
    using Alnotor.Marcyronia.ISMP;
    using Alnotor.Marcyronia.ISMP.ISMPModel;



    using Alnotor.Marcyronia.General.GeneralModel;
    using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
    using Alnotor.Marcyronia.General.GeneralModel.CISRequest;

    /// <summary>
    /// Класс для работы с внутренней базой данных
    /// </summary>
    public class Storage
    {
        #region Singleton functionality

        /// <summary>
        /// Словарь-кеш экземпляров/объектов хранилища, разделенных по группам продуктов
        /// </summary>
        private static Dictionary<ProductGroup, Storage> _pgStorages = new Dictionary<ProductGroup, Storage>();


        /// <summary>
        /// Instance of the conector
        /// </summary>
        private static Storage _instance;

        /// <summary>
        /// Блокировщик потоков
        /// </summary>
        private object _lockObj = new object();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="pg">группа продуктов</param>
        private Storage(ProductGroup pg)
        {
            this.ProductGroup = pg;
        }

        /// <summary>
        /// Получение объекта интерфейса хранения кодов маркировки Честного Знака по нестандартной группе выпускаемых товаров
        /// </summary>
        /// <param name="pg">группа продуктов E_MARCYRONIA_SOFT_ProductGroup_XML</param>
        /// <returns>экземпляр дескриптора хранилища для группы продуктов</returns>
        public static Storage GetByProductGroup(ProductGroup pg)
        {
            // There is one Storage per product group, created on first request, and the dictionary
            // lock keeps two threads from adding the same group.
            lock (_pgStorages)
            {
                if (!_pgStorages.ContainsKey(pg))
                {
                    _pgStorages.Add(pg, new Storage(pg));
                }

                return _pgStorages[pg];
            }
        }
        #endregion

        /// <summary>
        /// Product group
        /// </summary>
        public ProductGroup ProductGroup { get; private set; }

        #region CIS Request store methods

        /// <summary>
        /// Обновить заказ
        /// </summary>
        /// <param name="document">обновление заказа</param>
        public void UpdateCISRequest(CISOrderConnectorDocument document)
        {
            // Every operation holds this instance's lock and opens and disposes its own table,
            // because Open refuses a table name that is already open.
            lock (_lockObj)
            {
                using (CISRequestTable table = CISRequestTable.Open(ProductGroup))
                {
                    table.Update(document);
                }
            }
        }

        /// <summary>
        /// Получить заказ
        /// </summary>
        /// <param name="orderId">идентификатор заказа</param>
        /// <returns>документ заказа</returns>
        public CISOrderConnectorDocument GetCISRequest(string orderId)
        {
            lock (_lockObj)
            {
                using (CISRequestTable table = CISRequestTable.Open(ProductGroup))
                {
                    return table.GetDocumentsByOrderId(orderId);
                }
            }
        }

        /// <summary>
        /// Обновить состояние заказа
        /// </summary>
        /// <param name="orderId">идентификатор заказа</param>
        /// <param name="status">статус</param>
        public void UpdateCISRequestStatuses(string orderId, OrderStatus status)
        {
            lock (_lockObj)
            {
                using (CISRequestTable table = CISRequestTable.Open(ProductGroup))
                {
                    table.UpdateDocumentStatus(orderId, status);
                }
            }
        }

        /// <summary>
        /// Получить заказы
        /// </summary>
        /// <param name="totalCount">максимальное количество документов</param>
        /// <returns>коллекция документов заказов</returns>
        public IList<CISOrderConnectorDocument> GetNotEmitedDocuments(int totalCount)
        {
            lock (_lockObj)
            {
                using (CISRequestTable table = CISRequestTable.Open(ProductGroup))
                {
                    return table.GetNotEmitedDocuments(totalCount);
                }
            }
        }
        #endregion

        #region Таблица кодов марок
        /// <summary>
        /// Сохранить код марки
        /// </summary>
        /// <param name="cis">коды марок</param>
        public void UpdateCIS(CISInfo cis)
        {
            lock (_lockObj)
            {
                using (CISTable table = CISTable.Open(ProductGroup))
                {
                    table.UpdateCIS(cis);
                }
            }
        }

        /// <summary>
        /// Установить состояние кода марки
        /// </summary>
        /// <param name="id">Код марки</param>
        /// <param name="state">новое состояние кода марки</param>
        /// <returns>Количество измененных записей; -1 - данные не задействованы в запросе; -2 - Query error</returns>
        internal int SetRecordState(Object id, string state)
        {
            lock (_lockObj)
            {
                using (CISTable table = CISTable.Open(ProductGroup))
                {
                    return table.SetRecordState(id, state, ProductGroup);
                }
            }
        }

        /// <summary>
        /// Пакетное сохранение кодов марок
        /// </summary>
        /// <param name="cislist">набор кодов</param>
        public void UpdateCIS(IList<CISInfo> cislist)
        {
            // Null or empty input returns before the lock, so no table is opened and no
            // transaction is started.
            if (cislist == null || cislist.Count == 0)
            {
                return;
            }

            lock (_lockObj)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                using (CISTable table = CISTable.Open(ProductGroup))
                {
                    try
                    {
                        table.BeginTrans();

                        foreach (CISInfo code in cislist)
                        {
                            // A failed code that is not a SQLite error is only logged and skipped,
                            // so the remaining codes are still committed.
                            try
                            {
                                table.UpdateCIS(code);
                            }
                            catch (Exception ex)
                            {
                                Log.Write("Ошибка сохранения кода марки " + code.FullCIS + " в базу данных.", ex);

                                // Определяем относится ли данное исключение к exception ErrorSQliteIo
                                if (ex is SQLiteException || (ex.InnerException != null && ex.InnerException.GetType().Name.Contains("SQLiteException")))
                                {
                                    // This rethrow leaves the loop, and the outer catch rolls back
                                    // the whole batch and wraps the error in a
                                    // MarcyroniaException.
                                    throw new EmergencyStateException(ex, Alnotor.Warehouse.Main.AppInstance.Folders.MainDataFolder, "d:\\zips");
                                }
                            }
                        }

                        table.CommitTrans();
                    }
                    catch (Exception ex)
                    {
                        table.RollbackTrans();
                        throw new MarcyroniaException("Error saving block to cisinternal table for " + ProductGroup.ToString(), ex);
                    }

                    // When the batch fails, the time is not logged, because the exception leaves
                    // before this line.
                    sw.Stop();
                    Log.Write(string.Format("{0}", sw.Elapsed), LogType.Performance);
                }
            }
        }

        /// <summary>
        /// Truncate The tail 
        /// </summary>
        /// <param name="theDate">older</param>
        internal int TruncateTail(DateTime theDate)
        {
            lock (_lockObj)
            {
                using (CISTable table = CISTable.Open(ProductGroup))
                {
                    return table.TruncateFullCis(theDate, ProductGroup);
                }
            }
        }

        /// <summary>
        /// Truncate The tail 
        /// </summary>
        /// <param name="item">код марки</param>
        internal int TruncateTail(string item)
        {
            lock (_lockObj)
            {
                using (CISTable table = CISTable.Open(ProductGroup))
                {
                    return table.TruncateFullCis(item, ProductGroup);
                }
            }
        }

        /// <summary>
        /// Получить коды марок согласно фильтру
        /// </summary>
        /// <param name="status">статус маркировки</param>
        /// <param name="fromDate">дата эмиссии, начиная с которой осуществлять поиск</param>
        /// <param name="emssionType">тип эмиссии кода</param>
        /// <returns>коллекция кодов со свойствами</returns>
        public IList<CISInfo> GetCISList(string status, DateTime? fromDate, EmissionType? emssionType)
        {
            lock (_lockObj)
            {
                using (CISTable table = CISTable.Open(ProductGroup))
                {
                    return table.Get(status, fromDate, emssionType);
                }
            }
        }

        #endregion

        #region Tools

        /// <summary>
        /// Преобразует внутренний тип данных sqlite в указанный тип данных
        /// </summary>
        /// <typeparam name="T">класс эмуляции данных из таблицы БД</typeparam>
        /// <param name="row">Колекция данных содержащая все поля записи</param> 
        /// <returns>Объект представляющий строку таблицы БД</returns>
        public static T Convert<T>(List<SQLiteFieldValue> row) where T : new()           
        {
            var obj = new T();
            Type tt = typeof(T);

            foreach (SQLiteFieldValue fieldValue in row)
            {
                // IGNORE Case
                PropertyInfo pi = tt.GetProperty(fieldValue.FieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static);

                if (pi == null)
                {
                    continue;
                }

                object val = fieldValue.FieldValue;
                // A null column value leaves the property at its default.
                if (val == null)
                {
                    continue;
                }

                var valueType = pi.PropertyType;

                // Если это Nullable тип - взять его базовый тип
                var t = Nullable.GetUnderlyingType(valueType);
                if (t != null)
                {
                    valueType = t;
                }

                // конвертация перечислений из строки
                if (valueType.IsEnum)
                {
                    var v = val as string;
                    // An empty enum string leaves the property unset; an unknown name makes
                    // Enum.Parse throw and stops the conversion.
                    if (string.IsNullOrEmpty(v))
                    {
                        continue;
                    }
                    val = Enum.Parse(valueType, v);
                }
                else if (valueType == typeof(DateTime))
                {
                    // конвертация DateTime ISO-8601 в системный DateTime
                    val = Utils.ParseISMPDateTime(val as string);
                }
                else if (valueType == typeof(int) && val is string)
                {
                    // конвертация числовых значений, Т.к. Параметр CountChildren
                    // сохранен в как текстовое
                    int intVal;
                    // Text that cannot be parsed becomes 0 instead of raising an error.
                    int.TryParse(val as string, out intVal);
                    val = intVal;
                }

                pi.SetValue(obj, val, new object[] { });
            }

            return obj;
        }

        /// <summary>
        /// Конвертировать таблицу данных в список объектов базы данных
        /// </summary>
        /// <typeparam name="T">модель класса запмси данных</typeparam>
        /// <param name="rows">таблица записей</param>
        /// <returns>коллекция объектов данных</returns>
        public static List<T> Convert<T>(List<List<SQLiteFieldValue>> rows) where T : new()
        {
            var tbl = new List<T>();
            // A null rows list throws here; the table methods check Select results for null before
            // calling this.
            foreach (var row in rows)
            {
                tbl.Add(Storage.Convert<T>(row));
            }

            return tbl;
        }

        /// <summary>
        /// Резервное копирование таблиц базы данных
        /// </summary>
        /// <returns>удалось ли копирование</returns>
        public bool Backup()
        {
            lock (_lockObj)
            {
                string backupFolder = GetBackupFolderPath();

                try
                {
                    // When the group has no database file yet, there is nothing to copy, and that
                    // counts as success.
                    if (!File.Exists(BaseInternalTable.GetSourceFileName(this.ProductGroup)))
                    {
                        return true;
                    }

                    // The oldest copy is removed before the new one is written, so at most the
                    // limit of copies is kept.
                    this.ValidateBackupedFileCount(backupFolder);

                    // The timestamp in the name sorts from year down to milliseconds, which lets
                    // ordinary string sorting find the oldest copy.
                    string fileName = string.Format("{0}_{1}.sqlite", BaseInternalTable.GetTableName(this.ProductGroup), DateTime.Now.ToString("yyyy.MM.dd_HH.mm.ss.fff"));
                    fileName = Path.Combine(backupFolder, fileName);
                    File.Copy(BaseInternalTable.GetSourceFileName(this.ProductGroup), fileName, true);
                    Log.Write(string.Format("База кодов марок скопирована в резервный файл '{0}'", fileName), LogType.Information);
                    // Emergency state is cleared only after a copy succeeds.
                    EmergencyState.Clear();
                    return true;
                }
                catch (IOException ioEx)
                {
                    // exception ErrorSQliteIo это deep exception
                    throw new EmergencyStateException(ioEx, backupFolder);
                }
                catch (Exception ex)
                {
                    Log.Write("Ошибка при резервном копирвании базы кодов марок", ex);
                }

                return false;
            }
        }

        /// <summary>
        /// Вадидация размера папки - если внутренние бэкапы превышают максимальный порог, удалить старый бэкап
        /// </summary>
        /// <param name="folder">папка с файлами базы внутренней маркировки</param>
        private void ValidateBackupedFileCount(string folder)
        {
            try
            {
                // The pattern also matches other files whose names start with the table name, and
                // those count toward the limit too.
                var files = Directory.GetFiles(folder, string.Format("{0}*.sqlite", BaseInternalTable.GetTableName(this.ProductGroup)));
                // Only one file is deleted per call, so a folder already over the limit shrinks by
                // one copy at each backup.
                if (files.Length >= _maxBackupCount)
                {
                    var sorted = files.ToList();
                    sorted.Sort();
                    File.Delete(sorted[0]);
                    Log.Write(string.Format("Файл бэкапа кодов марок '{0}' удален", sorted[0]));
                }
            }
            catch (Exception ex)
            {
                // A failed delete is logged and does not stop the backup.
                Log.Write("Ошибка при удалении файла бэкапа кодов марок", ex);
            }
        }

        /// <summary>
        /// Проверить существует ли указанный путь (если нет - создать)
        /// </summary>
        /// <returns>переданный путь</returns>
        private string GetBackupFolderPath()
        {
            string backupFolder = Path.Combine(Alnotor.Warehouse.PathConfiguration.DocumentBackupsPath, "ISMPInternalTableBackup");
            try
            {
                if (!Directory.Exists(backupFolder))
                {
                    Directory.CreateDirectory(backupFolder);
                }
            }
            catch
            {
                // If the subfolder cannot be created, backups go straight into the main backup
                // folder.
                return Alnotor.Warehouse.PathConfiguration.DocumentBackupsPath;
            }

            return backupFolder;
        }



        /// <summary>
        /// Счетчик резервных копий/бэкапов (максимальное количество записей, которые могут находиться в папке с бэкапами, для дальнейшего удаления)
        /// </summary>
        private int _maxBackupCount = 100;

        #endregion
    }
}
