/*
 * Stores and reads order requests and marking codes in per-connector SQLite tables, converts raw
 * rows into typed objects, and copies the database file into a rotating backup folder. Every
 * instance method that uses a table opens it by the connector's Id inside a using block and takes
 * the shared lock first, so calls on one Storage run one at a time and no table handle is held
 * between calls. Batch writes run inside one transaction. An SQLite failure there rolls the batch
 * back and surfaces as an EmergencyStateException wrapped in a MarcyroniaException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Alnotor.Warehouse.SQLite.Queryable.Enums;
using Alnotor.Warehouse.SQLite.Queryable.Exceptions;
using Alnotor.Warehouse.SQLite.Queryable;

using CISRequestTable = Alnotor.Connectivity.Marcyronia.Storages.CISRequestTable;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Warehouse.SQLite;
using System.IO;
using System.Diagnostics;
using static Alnotor.Log;

namespace Alnotor.Connectivity.Marcyronia.Storages
{
public class Storage
{
    MarcyroniaConnector _marcyroniaConnector;
    /// <summary>
    /// Used by every instance method that touches tables or backup files; another Storage instance
    /// has its own lock, so it is not serialized against this one.
    /// </summary>
    object _lockObj = new object();
    /// <summary>
    /// When the backup folder already holds this many matching files, one file (the oldest by name)
    /// is deleted before the next copy is made, so the count stays at this limit.
    /// </summary>
    int _maxBackupCount = 100;

    public Storage(MarcyroniaConnector marcyroniaConnector)
    {
        _marcyroniaConnector = marcyroniaConnector;
    }

    public void UpdateCISRequest(Alnotor.Marcyronia.SUZ.SUZV3.Model.OrderDto document)
    {
        lock (_lockObj)
        {
            // Opening per call and disposing at the end of using means each operation sees a
            // freshly opened table and releases it before the lock is freed.
            using (var table = CISRequestTable.Open(_marcyroniaConnector.Id))
            {
                table.Update(document);
            }
        }
    }

    public CISOrderConnectorDocument GetCISRequest(string orderId)
    {
        lock (_lockObj)
        {
            using (var table = CISRequestTable.Open(_marcyroniaConnector.Id))
                return table.GetDocumentsByOrderId(orderId);
        }
    }

    public void UpdateCISRequestStatuses(string orderId, OrderStatus status)
    {
        lock (_lockObj)
        {
            using (var table = CISRequestTable.Open(_marcyroniaConnector.Id))
            {
                table.UpdateDocumentStatus(orderId, status);
            }
        }
    }

    public IList<CISOrderConnectorDocument> GetNotEmitedDocuments(int totalCount)
    {
        lock (_lockObj)
        {
            using (var table = CISRequestTable.Open(_marcyroniaConnector.Id))
            {
                return table.GetNotEmitedDocuments(totalCount);
            }
        }
    }

    public List<CISOrderConnectorDocument> GetHandlerDocuments()
    {
        lock (_lockObj)
        {
            using (var table = CISRequestTable.Open(_marcyroniaConnector.Id))
            {
                return table.GetHandlerDocuments();
            }
        }
    }

    public void UpdateOrderHandlerStatus(string orderid, string status, bool finished)
    {
        lock (_lockObj)
        {
            // These two table updates run one after the other under the lock but not in a shared
            // transaction, so if the CISTable step throws, the handler status written here stays.
            using (var cisRequestTable = CISRequestTable.Open(_marcyroniaConnector.Id))
            {
                cisRequestTable.UpdateOrderHandlerStatus(orderid, finished);
            }
            using (var cisTable = CISTable.Open(_marcyroniaConnector.Id))
            {
                cisTable.SetOrderState(orderid, status);
            }
        }
    }

    public void UpdateCIS(CISInfo cis)
    {
        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {
                table.UpdateCIS(cis);
            }
        }
    }

    internal int SetOrderState(object id, string state)
    {
        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {
                return table.SetOrderState(id, state);
            }
        }
    }

    internal int SetRecordState(object id, string state)
    {
        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {
                return table.SetRecordState(id, state);
            }
        }
    }

    internal void SetRecordsState(IList<string> ids, string state)
    {
        // Null or empty input returns at once, without taking the lock or opening the table.
        if (ids == null || ids.Count == 0) return;

        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {
                try
                {
                    table.BeginTrans();

                    foreach (var id in ids)
                    {
                        // Errors that are not SQLite errors are logged and swallowed, and the loop
                        // moves on, so the commit can still go through with some ids left
                        // unchanged.
                        try
                        {
                            table.SetRecordState(id, state);
                        }
                        catch (Exception ex)
                        {
                            Log.Write($"Error changing record state with Id: {id}", ex, LogType.Error);
                            // An exception counts as an SQLite error if it is an SQLiteException
                            // itself or its inner exception's type name contains
                            // "SQLiteException".
                            if (ex is SQLiteException || (ex.InnerException != null && ex.InnerException.GetType().Name.Contains("SQLiteException")))
                            {
                                // This throw happens inside the outer try. The catch below rolls
                                // the transaction back and wraps it in a MarcyroniaException, so
                                // callers see the emergency as the inner exception.
                                throw new EmergencyStateException(ex, MarcyroniaConnector.Static.PathConfiguration.MainDataFolder, "d:\\zips");
                            }
                        }
                    }

                    // Reached only if the whole loop finishes; any exception escaping the loop
                    // skips the commit and goes to the rollback below.
                    table.CommitTrans();
                }
                catch (Exception ex)
                {
                    table.RollbackTrans();
                    throw new MarcyroniaException("Error changing CIS state in cisinternal table", ex);
                }
            }
        }
    }

    #region Запишем новые марки в таблицу

    /// <summary>
    /// Follows the same transaction pattern as SetRecordsState: per-item errors other than SQLite
    /// ones are logged and skipped, an SQLite error aborts and rolls back the whole list, and a
    /// null or empty list returns without locking.
    /// </summary>
    public void UpdateCIS(IList<CISInfo> cislist)
    {
        if (cislist == null || cislist.Count == 0) return;

        lock (_lockObj)
        {
            // Times the work from inside the lock through the commit; a failed batch throws before
            // sw.Stop, so only successful batches log their elapsed time.
            Stopwatch sw = new Stopwatch();
            sw.Start();

            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {

                try
                {
                    table.BeginTrans();

                    foreach (var cis in cislist)
                    {
                        try
                        {
                            table.UpdateCIS(cis);
                        }
                        catch (Exception ex)
                        {
                            Log.Write("Ошибка сохранения кода марки " + cis.FullCIS + " в базу данных.", ex, LogType.Error);
                            if (ex is SQLiteException || (ex.InnerException != null && ex.InnerException.GetType().Name.Contains("SQLiteException")))
                            {
                                // Thrown inside the outer try, so the catch below rolls back and
                                // wraps it, just as in SetRecordsState.
                                throw new EmergencyStateException(ex, MarcyroniaConnector.Static.PathConfiguration.MainDataFolder, "d:\\zips");
                            }
                        }
                    }

                    table.CommitTrans();
                }
                catch (Exception ex)
                {
                    table.RollbackTrans();
                    throw new MarcyroniaException("Error saving block to cisinternal table", ex);
                }

                sw.Stop();

                Log.Write($"{sw.Elapsed}", LogType.Firebase);
            }
        }
    }

    #endregion

    internal int TruncateTail(DateTime theDate)
    {
        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {
                // Returns the count reported by the table call; the string overload below does the
                // same for a single item.
                return table.TruncateFullCis(theDate);
            }
        }
    }

    internal int TruncateTail(string item)
    {
        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {
                return table.TruncateFullCis(item);
            }
        }
    }

    public IList<CISInfo> GetCISList(string status, DateTime? fromDate, EmissionType? emssionType)
    {
        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
            {
                // Null fromDate or emssionType are passed on to the table query unchanged.
                return table.Get(status, fromDate, emssionType);
            }
        }
    }

    public List<CISInfo> GetCISList(string orderId)
    {
        lock (_lockObj)
        {
            using (var table = CISTable.Open(_marcyroniaConnector.Id))
                return table.Get(orderId);
        }
    }

    #region Проверка целостности

    /// <summary>
    /// Builds a T by matching each field name to a public property, ignoring case. Fields with no
    /// matching property and null values are skipped, so those properties keep their defaults.
    /// Nullable property types are unwrapped before the checks. Values that fall into none of the
    /// cases below are assigned as they are, and SetValue throws if the type does not fit.
    /// </summary>
    public static T Convert<T>(List<SQLiteFieldValue> row) where T : new()
    {
        T retVal = new T();
        Type tobj = typeof(T);

        foreach (var fv in row)
        {
            PropertyInfo info = tobj.GetProperty(fv.FieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (info != null)
            {
                object value = fv.FieldValue;
                if (value != null)
                {
                    Type type = info.PropertyType;
                    Type nullableType = Nullable.GetUnderlyingType(type);
                    if (nullableType != null)
                    {
                        type = nullableType;
                    }
                    if (type.IsEnum)
                    {
                        // An empty enum value leaves the property at its default; a non-empty name
                        // is parsed with Enum.Parse, which throws on an unknown name.
                        if (string.IsNullOrEmpty(value as string))
                        {
                            continue;
                        }
                        value = Enum.Parse(type, value as string);
                    }
                    else if (type == typeof(DateTime))
                    {
                        // The value is passed with "as string", so a non-string field value
                        // reaches the parser as null.
                        value = Utils.ParseISMPDateTime(value as string);
                    }
                    else if (type == typeof(int) && value is string)
                    {
                        // A failed parse leaves i at 0, so "12a" is stored as 0 rather than
                        // raising an error.
                        int.TryParse(value as string, out var i);
                        value = i;
                    }
                    info.SetValue(retVal, value);
                }
            }
        }
        return retVal;
    }

    /// <summary>
    /// Converts each row through the single-row overload and keeps the rows in their order; no lock
    /// is taken, since no table is touched.
    /// </summary>
    public static List<T> Convert<T>(List<List<SQLiteFieldValue>> rows) where T : new()
    {
        var retVal = new List<T>();
        foreach (var row in rows)
        {
            retVal.Add(Convert<T>(row));
        }
        return retVal;
    }

    #endregion

    /// <summary>
    /// Returns true when there is no source file to copy, or after a successful copy, which also
    /// clears the emergency state. An IOException becomes an EmergencyStateException naming the
    /// backup folder. Any other exception is logged and the method returns false.
    /// </summary>
    public bool Backup()
    {
        lock (_lockObj)
        {
            string backupFolder = GetBackupFolderPath();
            try
            {
                if (!File.Exists(BaseInternalTable.GetSourceFilePath(_marcyroniaConnector.Id)))
                {
                    return true;
                }
                // Pruning runs before the copy, so with the limit of 100 and 100 files present,
                // one is deleted and the new copy brings the count back to 100.
                ValidateBackupedFileCount(backupFolder);

                // The zero-padded stamp, from year down to milliseconds, makes name order match
                // creation order, which the pruning sort depends on.
                string fileName = $"{BaseInternalTable.GetTableName(_marcyroniaConnector.Id)}_{DateTime.Now.ToString("yyyy.MM.dd_HH.mm.ss.fff")}.sqlite";
                fileName = Path.Combine(backupFolder, fileName);
                // Overwrite is on, so a copy made in the same millisecond replaces the earlier
                // file instead of failing.
                File.Copy(BaseInternalTable.GetSourceFilePath(_marcyroniaConnector.Id), fileName, true);
                Log.Write(string.Format("База кодов марок скопирована в резервный файл '{0}'", fileName), LogType.Info);
                EmergencyState.Clear();
                return true;
            }
            catch (IOException ex)
            {
                throw new EmergencyStateException(ex, backupFolder);
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка при резервном копирвании базы кодов марок", ex, LogType.Error);
            }
            return false;
        }
    }

    private void ValidateBackupedFileCount(string folder)
    {
        try
        {
            // Only files named with this connector's table-name prefix and the .sqlite extension
            // are counted, so backups of other connectors in the same folder are left alone.
            var files = Directory.GetFiles(folder, $"{BaseInternalTable.GetTableName(_marcyroniaConnector.Id)}*.sqlite");
            if (files.Length >= _maxBackupCount)
            {
                var fileList = files.ToList();
                fileList.Sort();
                File.Delete(fileList[0]);
                Log.Write(string.Format("Файл бэкапа кодов марок '{0}' удален", fileList[0]));
            }
        }
        catch (Exception ex)
        {
            Log.Write("Ошибка при удалении файла бэкапа кодов марок", ex, LogType.Error);
        }
    }

    private string GetBackupFolderPath()
    {
        // The subfolder is created on demand; if checking or creating it throws, backups fall back
        // to the parent DocumentBackupsPath.
        var backupPath = Path.Combine(MarcyroniaConnector.Static.PathConfiguration.DocumentBackupsPath, "ISMPInternalTableBackup");
        try
        {
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath);
            }
        }
        catch
        {
            return MarcyroniaConnector.Static.PathConfiguration.DocumentBackupsPath;
        }
        return backupPath;
    }
}
}
