/*
 * Refreshes server-side or device-side tables on their own schedule. Each table needs a positive
 * UpdatePeriod and a Method name, and is skipped until UpdatePeriod seconds have passed since its
 * last attempt. It then runs the named server-hosted operation, or asks the server events for an
 * external query result when no operation has that name, and uploads the rows through the tables
 * manager. The static refreshTimes map carries the last attempt time per table name between calls.
 */
using System;
using System.Collections.Generic;
using Alnotor.Execution;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.DataService.Jobs
{
    /// <summary>
    /// Задача по автоматическому обновлению табличных данных.
    /// </summary>
    public class TablesRefreshJob
    {
        /// <summary>
        /// Keyed by table name; a table that is absent here is refreshed on the first call.
        /// </summary>
        static Dictionary<string, DateTime> refreshTimes = new Dictionary<string, DateTime>();

        public static void Refresh(Dictionary<string, string> parameters)
        {
            Process();
        }

        private static void Process()
        {
            foreach (var tableInfo in Environment.Instance.Tables)
            {
                if (tableInfo.ServerSide || tableInfo.DeviceSide)
                {
                    if (tableInfo.UpdatePeriod > 0 && !string.IsNullOrEmpty(tableInfo.Method))
                    {
                        if (refreshTimes.ContainsKey(tableInfo.Name))
                        {
                            // Example: with UpdatePeriod 60 and a last attempt 45 seconds ago, the
                            // table is skipped; at 61 seconds it runs.
                            if ((DateTime.Now - refreshTimes[tableInfo.Name]).TotalSeconds < tableInfo.UpdatePeriod)
                            {
                                continue;
                            }
                        }
                        try
                        {
                            var context = BaseRuntimeContext.Current;
                            var operation = Environment.Instance.Operations.FindByName(tableInfo.Method);

                            if (operation != null)
                            {
                                if (!operation.ServerHosted)
                                {
                                    Alnotor.Log.Write("Операция '" + operation.Name + "' задана как обработчик для автоматического обновления таблиц, но не отмечена как выполняемая на сервере.", Alnotor.Log.LogType.Bad);
                                    // This continue skips the time stamp below, so the message is
                                    // logged again on every run.
                                    continue;
                                }

                                // The operation receives the current table contents as Table and
                                // the table's name as TableName. Result and Overwrite are read
                                // from the session after it runs.
                                ActionSession session = new ActionSession();
                                session["Table"] = session.GetVariableValue(tableInfo.Name);
                                session["TableName"] = tableInfo.Name;

                                var opResult = OperationAction.Execute(operation, session, null);
                                if (opResult.IsSuccess)
                                {
                                    //Получить таблицу 
                                    RowCollection data = session.GetVariableValue("Result") as RowCollection;
                                    bool overwrite = Convertion.ToBoolean(session.GetVariableValue("Overwrite"));

                                    // An empty result without Overwrite leaves the table
                                    // untouched. With Overwrite, even an empty result is uploaded.
                                    if (data != null && (overwrite || data.Count > 0))
                                    {
                                        // Begin, Upload and End form one upload. Any failure calls
                                        // ResetUpload and rethrows to the outer handler, which
                                        // logs it.
                                        context.TablesManager.BeginUpload(tableInfo.Name, overwrite, false, false, true);
                                        try
                                        {
                                            context.TablesManager.Upload(tableInfo.Name, data);
                                            context.TablesManager.EndUpload(tableInfo.Name, overwrite, false);
                                        }
                                        catch
                                        {
                                            context.TablesManager.ResetUpload(tableInfo.Name);
                                            throw;
                                        }
                                    }
                                }
                                else
                                {
                                    Alnotor.Log.Write("Операция '" + operation.Name + "' вернула статус отмены автообновления таблицы: " + opResult.Error, Alnotor.Log.LogType.Bad);
                                }
                            }
                            else
                            {
                                //Пытаемся получить данные из внешнего источника
                                bool isExternalQuery;
                                // External results always upload with overwrite; a null result
                                // leaves the table as it is.
                                RowCollection data = BaseRuntimeContext.Current.ServerEvents.InvokeGetQueryResult(tableInfo, null, "", out isExternalQuery);
                                if (data != null)
                                {
                                    context.TablesManager.BeginUpload(tableInfo.Name, true, false, false, true);
                                    try
                                    {
                                        context.TablesManager.Upload(tableInfo.Name, data);
                                        context.TablesManager.EndUpload(tableInfo.Name, true, false);
                                    }
                                    catch
                                    {
                                        context.TablesManager.ResetUpload(tableInfo.Name);
                                        throw;
                                    }
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            Alnotor.Log.Write("Обновление данных таблицы '" + tableInfo.Name + "' не удалось.", ex, Alnotor.Log.LogType.Error);
                        }
                        // Recorded after success and failure alike, so a failing table is retried
                        // only after its period.
                        refreshTimes[tableInfo.Name] = DateTime.Now;
                    }
                }
            }
        }
    }
}
