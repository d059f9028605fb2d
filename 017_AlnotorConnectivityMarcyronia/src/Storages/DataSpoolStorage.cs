/*
 * Reads and updates rows of the "Марки" table in a SQLite-backed storage through static methods.
 * Each method opens its own DataSpoolStorage via Open and disposes it before returning. Rows move
 * between numeric values of the Статус column: GetFreeDmc picks rows in one status and moves them
 * to another, while UpdateDmcStatus and SetDmc write statuses by mark or by UID. Each of these
 * status writes also stamps ВремяСменыСтатуса with the current local time. Every public method
 * except DataSpoolRows and GetVersion serializes on one static lock, and the writing methods wrap
 * their statements in a transaction that is rolled back and rethrown on any exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Alnotor.Barcoding;
using Alnotor.Collections;
using Alnotor.ZalvaVik;
using Alnotor.ZalvaVik.SQLite;
using Alnotor.Storage.Core;
using Alnotor.Warehouse;
using Alnotor.Warehouse.SQLite;

using Alnotor.Platform.Core.Files;

using Alnotor.DataCollection;
using Alnotor.Storage;
using Alnotor.Warehouse.SQLite.DataCollection;
using Alnotor.Platform.Core.Files.Access;

using Microsoft.Extensions.DependencyInjection;




namespace Alnotor.Connectivity.Marcyronia.Storages
{
    /// <summary>
    /// Storage type for the mark table; the constructor is protected, so instances come from Open.
    /// </summary>
    internal class DataSpoolStorage : SQLiteTableCommon
    {
        /// <summary>
        /// Binds the opened table file and its table info to the connector's shared version
        /// generator and path configuration.
        /// </summary>
        protected DataSpoolStorage(SQLiteTableFile sqlFile, DocumentTableInfo dti) : base(sqlFile, dti,
            MarcyroniaConnector.Static.VersionGenerator, MarcyroniaConnector.Static.PathConfiguration)
        {
        }

        /// <summary>
        /// Finds the table named "Марки" in the environment repository and asks the
        /// SQLiteTableManager service for that table's file path. It then opens a new
        /// SQLiteTableFile on that path with the ExclusivePermanent open type. Each call builds a
        /// fresh file object, so the caller owns the result and must dispose it, which each method
        /// here does with a using block.
        /// </summary>
        public static DataSpoolStorage Open()
        {
            var table = MarcyroniaConnector.Static.EnvironmentRepository.Tables.FindByName("Марки");
            var fileName = (MarcyroniaConnector.Static.ServiceProvider.GetRequiredService<SQLiteTableManager>())
                .GetTableFile(table).Filepath;
            var file = new SQLiteTableFile(
                MarcyroniaConnector.Static.ServiceProvider,
                MarcyroniaConnector.Static.VersionGenerator,
                MarcyroniaConnector.Static.ServiceProvider.GetRequiredService<ModelStorageScopedGlobalsThreadIdStub>(),
                
                
                new SimpleFileAccessor(fileName),
                
                ModelStorageOpenType.ExclusivePermanent, table, false,
                MarcyroniaConnector.Static.PathConfiguration);
            return new DataSpoolStorage(file, table);
        }


        /// <summary>
        /// Opens the storage only to read its Version, then closes it again at once.
        /// </summary>
        public static string GetVersion()
        {
            using (var storage = Open())
            {
                return storage.Version;
            }
        }

        /// <summary>
        /// Static lock shared by the row-level methods, so within one process only one of them at a
        /// time opens the storage and runs its statements.
        /// </summary>
        private static object _lockerDmcOperation = new object();

        /// <summary>
        /// Builds a summary with one row per GTIN, emission type and INN. Each row holds the count
        /// of marks in Статус 0 as EMITTED and in Статус 1 as INTRODUCED. Example: one GTIN, type
        /// and INN with 3 rows in status 0 and 5 in status 1 give a single row with EMITTED 3 and
        /// INTRODUCED 5. A group with no status-1 rows gets no INTRODUCED field at all.
        /// </summary>
        public static RowCollection DataSpoolRows()
        {
            // Total row count, taken once from a separate short-lived open before paging starts;
            // zero or less returns an empty collection.
            var Count = -1;
            var result = new RowCollection();
            var temp = new Dictionary<string, int>();
            var newData = new Dictionary<string, Row>();
            using (var dataSpool = Open())
            {
                Count = dataSpool.Count;
            }

            if (Count > 0)
            {
                // Page size; m is the offset. With Count 250000 the loop reads offsets 0, 100000
                // and 200000, reopening the storage for each page and pausing 50 ms between pages.
                var i = 100000;
                var m = 0;
                while (m < Count)
                {
                    var sw = new Stopwatch();
                    sw.Start();
                    using (var dataSpool = Open())
                    {
                        foreach (IDataReader reader in dataSpool.ExecSQLWithReader(
                                     $"SELECT GTIN, ТипЭмиссии, Статус, INN FROM Марки WHERE Статус = 1 OR Статус = 0 limit {i} offset {m}"))
                        {
                            var gtin = reader.GetString(0);
                            var typeEmission = reader.GetString(1);
                            var dmcStatus = reader.GetInt32(2);
                            var inn = reader.GetString(3);
                            // Composite key of all four columns, joined with '&' and split again
                            // below, so temp counts rows per distinct combination.
                            var stringTemp = $"{gtin}&{typeEmission}&{dmcStatus}&{inn}";
                            if (temp.ContainsKey(stringTemp))
                            {
                                temp[stringTemp]++;
                            }
                            else
                            {
                                temp.Add(stringTemp, 1);
                            }
                        }
                    }

                    sw.Stop();
                    // Logs the page range and how long the page took to read.
                    LogHelper.WriteInformation(
                        $"Обновление отчета о пуле марок. Выборка данных с {m} по {m + i} позицию. Завершена за время {sw.Elapsed.TotalSeconds} сек.");
                    m = m + i;
                    Thread.Sleep(50);
                }
                // Second pass folds the status out of the key. Entries that differ only in status
                // land on the same GTIN-type-INN row, and the status part decides which field
                // receives the count.
                foreach (var item in temp)
                {
                    var spit = item.Key.Split('&');
                    // Key for the grouped row leaves out spit[2], the status.
                    var stringTemp = $"{spit[0]}-{spit[1]}-{spit[3]}";
                    if (!newData.ContainsKey(stringTemp))
                    {
                        var tempRow = new Row();
                        tempRow.SetField("GTIN", spit[0]);
                        tempRow.SetField("EMISSION", spit[1]);
                        tempRow.SetField("INN", spit[3]);
                        if (spit[2] == "0")
                        {
                            tempRow.SetField("EMITTED", item.Value);
                        }
                        else
                        {
                            tempRow.SetField("INTRODUCED", item.Value);
                        }
                        newData.Add(stringTemp, tempRow);
                    }
                    else
                    {
                        var rowTemp = newData[stringTemp];
                        if (spit[2] == "0")
                        {
                            rowTemp.SetField("EMITTED", item.Value);
                        }
                        else
                        {
                            rowTemp.SetField("INTRODUCED", item.Value);
                        }
                    }

                }
                foreach (var item in newData)
                {
                    result.Add(item.Value);
                }


            }


            return result;
        }


        /// <summary>
        /// Takes one row with the given GTIN and currentStatus, moves it to nextStatus in one
        /// transaction, and returns it. Throws when the GTIN is null or empty, when no row matches,
        /// or when the update touches no rows. Any failure after BeginTrans rolls the transaction
        /// back and rethrows the exception.
        /// </summary>
        public static Row GetFreeDmc(string gtin, int currentStatus, int nextStatus)
        {

            if (string.IsNullOrEmpty(gtin))
                throw new ArgumentNullException(nameof(gtin));

            Row dmc = null;
            lock (_lockerDmcOperation)
            {
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    dataSpool.BeginTrans();
                    try
                    {
                        // Single quotes in the GTIN are doubled so the value stays one SQL string
                        // literal; limit 1 takes a single matching row, with no ordering.
                        var strSql = $"SELECT * FROM Марки WHERE GTIN = '{gtin.Replace("'", "''")}' AND Статус = {currentStatus} limit 1";
                        var dmcDatas = dataSpool.Select(strSql);
                        if ((dmcDatas != null) && (dmcDatas.Count > 0))
                            dmc = SQLiteTableCommon.GetRowFromValues(dataSpool.File.ServiceProvider, dataSpool.TableInfo, dmcDatas[0]);

                        if (dmc == null)
                            throw new Exception("Для этого товара нет заказанных КМ, необходимо заказать КМ. GTIN: " + gtin);

                        // The returned row object gets the new status here, but its
                        // ВремяСменыСтатуса keeps the value read by the SELECT.
                        dmc.SetField("Статус", nextStatus);
                        // Updates by __UID__, so only the selected row changes.
                        if (dataSpool.ExecSQL($"UPDATE Марки SET Статус = {nextStatus}, ВремяСменыСтатуса = '{SQLiteField.NetValueToSQLite(DateTime.Now)}' WHERE __UID__ = '{dmc.Uid}'") <= 0)
                            throw new Exception("Ошибка получения свободной марки. Статус марки не обновлен. GTIN: " + gtin);

                        dataSpool.CommitTrans();
                        LogHelper.WriteInformation($"DataSpoolStorage:Получена марка из пула. SGTIN: {dmc.GetField("МаркаИСМП")}");
                    }
                    catch (Exception)
                    {
                        dataSpool.RollbackTrans();
                        throw;
                    }
                }
            }
            return dmc;
        }

        /// <summary>
        /// Batch form: each dictionary key is a GTIN and each value, cast to int, is how many rows
        /// to take in currentStatus. All shortages are collected first and reported in one
        /// exception, so either every requested row moves to nextStatus in the same transaction or
        /// none does.
        /// </summary>
        public static RowCollection GetFreeDmc(Dictionary gtins, int currentStatus, int nextStatus)
        {

            if (gtins == null)
                throw new ArgumentNullException(nameof(gtins));

            RowCollection dmc = new RowCollection();
            var strGtin = new StringBuilder();
            lock (_lockerDmcOperation)
            {
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    dataSpool.BeginTrans();
                    try
                    {
                        foreach (var gtin in gtins)
                        {
                            // The key is turned into text with ToString; limit uses the requested
                            // count.
                            var strSql = $"SELECT * FROM Марки WHERE GTIN = '{gtin.Key?.ToString().Replace("'", "''")}' AND Статус = {currentStatus} limit {(int)gtin.Value}";
                            var dmcDatas = dataSpool.Select(strSql);
                            if (dmc == null || dmcDatas.Count != (int)gtin.Value)
                            {
                                // Records the shortfall per GTIN. Example: asking {A: 3, B: 2}
                                // when B has only one row in currentStatus adds "GTIN: B.
                                // Количество: 1." and nothing is written.
                                strGtin.Append($"GTIN: {gtin.Key}. " + $"Количество: {(int)gtin.Value - dmcDatas.Count}.");
                            }
                            for (int i = 0; i < dmcDatas.Count; i++)
                            {
                                dmc.Add(SQLiteTableCommon.GetRowFromValues(dataSpool.File.ServiceProvider, dataSpool.TableInfo, dmcDatas[i]));
                            }
                        }

                        // Throwing here goes to the catch, which rolls back; no UPDATE has run
                        // yet.
                        if (strGtin.Length > 0)
                        {
                            throw new Exception($"Для этого товара нет заказанных КМ, необходимо заказать КМ. {strGtin}");
                        }

                        // Each gathered row is moved by its UID. A zero count throws and rolls
                        // back rows already updated in this transaction.
                        foreach (Row d in dmc)
                        {
                            if (dataSpool.ExecSQL($"UPDATE Марки SET Статус = {nextStatus}, ВремяСменыСтатуса = '{SQLiteField.NetValueToSQLite(DateTime.Now)}' WHERE __UID__ = '{d.Uid}'") <= 0)
                                throw new Exception("Ошибка получения свободной марки. Статус марки не обновлен. Row UID: " + d.Uid);
                            LogHelper.WriteInformation($"DataSpoolStorage:Получена марка из пула. SGTIN: {dmc.GetField("МаркаИСМП")}");
                        }
                        dmc.SetField("Статус", nextStatus);
                        dataSpool.CommitTrans();
                    }
                    catch (Exception)
                    {
                        dataSpool.RollbackTrans();
                        throw;
                    }
                }
            }
            return dmc;
        }

        /// <summary>
        /// Sets Статус to nextStatus for rows whose МаркаИСМП matches sgtin, then returns the first
        /// matching row read back after the update, or null if the read finds none. When clear is
        /// true the same statement also sets Марка to an empty string. When byCompliance is true
        /// the match uses LIKE, so % and _ in sgtin act as wildcards and several rows may change,
        /// though only one is returned.
        /// </summary>
        public static Row UpdateDmcStatus(string sgtin, int nextStatus, bool clear, bool byCompliance)
        {

            if (string.IsNullOrEmpty(sgtin))
                throw new ArgumentNullException(nameof(sgtin));

            Row dmc = null;
            var comparison = "=";
            lock (_lockerDmcOperation)
            {
                // Quotes are doubled once here, and the escaped value is reused in both the UPDATE
                // and the SELECT; it also appears escaped in the log and exception text.
                sgtin = sgtin?.Replace("'", "''");
                if (!byCompliance)
                    comparison = "=";
                else
                    comparison = "LIKE";
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    dataSpool.BeginTrans();
                    try
                    {
                        string strUpdate =
                            $"UPDATE Марки SET Статус = {nextStatus}, " +
                            $"ВремяСменыСтатуса = '{SQLiteField.NetValueToSQLite(DateTime.Now)}' " + $"WHERE МаркаИСМП {comparison} '{sgtin}'";
                        if (clear)
                            strUpdate =
                                $"UPDATE Марки SET Статус = {nextStatus}, " +
                                $"ВремяСменыСтатуса = '{SQLiteField.NetValueToSQLite(DateTime.Now)}', Марка = '' " + $"WHERE МаркаИСМП {comparison} '{sgtin}'";

                        // A statement that matches no rows throws SQLiteException, which rolls
                        // back.
                        if (dataSpool.ExecSQL(strUpdate) == 0)
                            throw new SQLiteException("DataSpoolStorage:Не обновлен статус марки из пула. SGTIN: " + sgtin + ".");

                        // The select runs after the update inside the same transaction, so the
                        // returned row already carries nextStatus and the new timestamp.
                        var strSql = $"SELECT * FROM Марки WHERE МаркаИСМП {comparison} '{sgtin}' limit 1";
                        var dmcDatas = dataSpool.Select(strSql);
                        if ((dmcDatas != null) && (dmcDatas.Count > 0))
                            dmc = SQLiteTableCommon.GetRowFromValues(dataSpool.File.ServiceProvider, dataSpool.TableInfo, dmcDatas[0]);

                        dataSpool.CommitTrans();
                        LogHelper.WriteInformation($"DataSpoolStorage:Обновлен статус марки из пула. SGTIN: {sgtin}. Статус: {nextStatus}");
                    }
                    catch (Exception)
                    {
                        dataSpool.RollbackTrans();
                        throw;
                    }
                }
            }
            return dmc;
        }

        /// <summary>
        /// Adds one to ЭтикетокНапечатано for rows whose МаркаИСМП equals sgtin. The affected row
        /// count is not checked, so an unknown sgtin commits with no change and still logs.
        /// </summary>
        public static void IncrementPrintDmcNumber(string sgtin)
        {
            if (string.IsNullOrEmpty(sgtin))
                throw new ArgumentNullException(nameof(sgtin));

            lock (_lockerDmcOperation)
            {
                sgtin = sgtin?.Replace("'", "''");
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    dataSpool.BeginTrans();
                    try
                    {
                        dataSpool.ExecSQL("UPDATE Марки SET ЭтикетокНапечатано = ЭтикетокНапечатано + 1 WHERE МаркаИСМП = '" + sgtin + "'");
                        dataSpool.CommitTrans();
                        LogHelper.WriteInformation("DataSpoolStorage:Обновлено количество напечатанных этикеток марки из пула. SGTIN: " + sgtin);
                    }
                    catch (Exception)
                    {
                        dataSpool.RollbackTrans();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns all rows with the given OrderId, GTIN and status, read-only and without a
        /// transaction; an empty collection means no match. A null orderId interpolates as an empty
        /// string, so it matches OrderId = ''.
        /// </summary>
        public static RowCollection GetDmcByOrder(string gtin, string orderId, int status)
        {
            if (string.IsNullOrEmpty(gtin))
                throw new ArgumentNullException(nameof(gtin));

            RowCollection dmcList = new RowCollection();
            lock (_lockerDmcOperation)
            {
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    var strSql = $"SELECT * FROM Марки WHERE OrderId = '{orderId?.Replace("'", "''")}' AND GTIN = '{gtin.Replace("'", "''")}' AND Статус = {status}";
                    var dmcDatas = dataSpool.Select(strSql);
                    if ((dmcDatas != null) && (dmcDatas.Count > 0))
                    {
                        foreach (var item in dmcDatas)
                        {
                            dmcList.Add(SQLiteTableCommon.GetRowFromValues(dataSpool.File.ServiceProvider, dataSpool.TableInfo, item));
                        }
                    }
                }
            }
            return dmcList;
        }

        /// <summary>
        /// Same query, capped at count rows; in SQLite a negative LIMIT means no cap.
        /// </summary>
        public static RowCollection GetDmcByOrder(string gtin, string orderId, int status, int count)
        {
            if (string.IsNullOrEmpty(gtin))
                throw new ArgumentNullException(nameof(gtin));

            RowCollection dmcList = new RowCollection();
            lock (_lockerDmcOperation)
            {
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    var strSql = $"SELECT * FROM Марки WHERE OrderId = '{orderId?.Replace("'", "''")}' AND GTIN = '{gtin.Replace("'", "''")}' AND Статус = {status} limit {count}";
                    var dmcDatas = dataSpool.Select(strSql);
                    if ((dmcDatas != null) && (dmcDatas.Count > 0))
                    {
                        foreach (var item in dmcDatas)
                        {
                            dmcList.Add(SQLiteTableCommon.GetRowFromValues(dataSpool.File.ServiceProvider, dataSpool.TableInfo, item));
                        }
                    }
                }
            }
            return dmcList;
        }

        /// <summary>
        /// Splits rows into consecutive batches of chunk rows and writes each batch through
        /// SetDmc(List&lt;Row&gt;) in its own transaction, pausing 200 ms between batches. Example:
        /// 250 rows with chunk 100 give ceil(2.5) = 3 batches of 100, 100 and 50. A chunk of zero
        /// or less writes nothing. Because every batch commits on its own, a failure in a later
        /// batch leaves earlier batches saved.
        /// </summary>
        public static void SetDmc(List<Row> rows, int chunk)
        {
            if (rows == null)
                throw new ArgumentNullException(nameof(rows));

            if (chunk > 0)
            {
                int nChunks = chunk;
                int i = (int)Math.Ceiling((double)rows.Count / nChunks);
                var list = Enumerable.Range(0, i).Select(i => rows.Skip(i*nChunks).Take(nChunks).ToList()).ToList();
                foreach (var item in list)
                {
                    SetDmc(item);
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// Writes ИдРодителя and Статус from each row back to the table by UID in one transaction,
        /// stamping the change time. A null ИдРодителя is written as an empty string. A Статус that
        /// Convert.ToInt32 cannot convert throws and rolls back the whole list. Rows whose UID
        /// matches nothing are passed over without error.
        /// </summary>
        public static void SetDmc(List<Row> rows)
        {
            if (rows == null)
                throw new ArgumentNullException(nameof(rows));

            lock (_lockerDmcOperation)
            {
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    dataSpool.BeginTrans();
                    try
                    {
                        foreach (var row in rows)
                        {
                            var idParent = row.GetField("ИдРодителя") as string;
                            idParent = idParent?.Replace("'", "''");
                            dataSpool.ExecSQL($"UPDATE Марки SET " +
                                                         $"ИдРодителя = '{idParent}', " +
                                                         $"Статус = {Convert.ToInt32(row.GetField("Статус"))}, " +
                                                         $"ВремяСменыСтатуса = '{SQLiteField.NetValueToSQLite(DateTime.Now)}' " +
                                                         $"WHERE __UID__ = '{row.Uid}'");
                        }

                        dataSpool.CommitTrans();
                    }
                    catch (Exception)
                    {
                        dataSpool.RollbackTrans();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Counts rows with the given GTIN and status using a scalar COUNT query on the storage
        /// connection, rather than the storage's Select helper.
        /// </summary>
        public static int GetFreeDmcByGTIN(string gtin, int status)
        {
            if (string.IsNullOrEmpty(gtin))
                throw new ArgumentNullException(nameof(gtin));

            var count = 0;
            var strSql = $"SELECT COUNT(GTIN) FROM Марки WHERE GTIN = '{gtin.Replace("'", "''")}' AND Статус = {status}";
            lock (_lockerDmcOperation)
            {
                using (DataSpoolStorage dataSpool = DataSpoolStorage.Open())
                {
                    // The returned flag decides, in the finally block, whether DisposeConnection
                    // is called after the query, even when the query throws.
                    var wasOpen = dataSpool.CreateOrExistConnection();
                    try
                    {
                        using (var cmd = dataSpool.Connection.CreateCommand())
                        {
                            cmd.CommandText = strSql;
                            // COUNT comes back as a 64-bit integer; Convert.ToInt32 turns it into
                            // the int result.
                            count = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                    }
                    finally
                    {
                        if (wasOpen)
                            dataSpool.DisposeConnection();
                    }
                }
            }
            return count;
        }
    }
}
