/*
 * Drives the print-processor service screen. It asks an IRawRegisterPrinterProcessor to register,
 * unregister or list print processors, and reports each outcome through IAppLog. Each action runs
 * the API call and turns its success flag and Win32 error code into status and log messages. It
 * then reloads the list and hands it to the UpdateList callback. UpdateList must be assigned
 * before FormLoad or either action is called.
 */
using System;
using System.Collections.Generic;

namespace MelleVia.Printing.Management
{
    public struct RawPrinterApiResult
    {
        /// <summary>
        /// Результат обращения к API
        /// </summary>
        public bool Result;

        /// <summary>
        /// Ошибка
        /// </summary>
        public int LastWin32Error;
    }
}

namespace MelleVia.Printing.Management.ViewModel
{
    public class PrintProcessorUtil
    {
        public PrintProcessorUtil(IAppLog log, IRawRegisterPrinterProcessor rawAip)
        {
            Log = log;
            RawApi = rawAip;
        }

        public IAppLog Log { get; set; }
        public IRawRegisterPrinterProcessor RawApi { get; set; }

        /// <summary>
        /// Callback that pushes the fetched names to the view. If it is null, every refresh throws
        /// a NullReferenceException; FormLoad catches and logs that, but the two actions do not.
        /// </summary>
        public Action<List<string>> UpdateList { get; set; }

        public void FormLoad()
        {
            try
            {
                RequestAndRefreshList();
                Log.UpdateStatus("Обновлен список обработчиков печати.");
            }
            catch (Exception ex)
            {
                Log.FixError("Неудалось обновить список обработчиков печати.", ex);
            }
        }

        private void RequestAndRefreshList()
        {
            // получить лист    
            List<string> printProcessors = RawApi.GetRegisteredPrintProcessors();
            // обновить в ui   
            UpdateList(printProcessors);
        }

        public void AddPrinterProcessor()
        {
            Execute(() => RawApi.Register_Clrpprf(), "Неудалось добавить.", "Добавлен обработчик печати для Jallaza");
            // The list is reloaded even when registration failed. This call sits outside the try
            // in Execute, so an exception here reaches the caller.
            RequestAndRefreshList();
        }

        public void RemovePrinterProcessor()
        {
            Execute(() => RawApi.Unregister_Clrpprf(), "Неудалось удалить.", "Удален обработчик печати для Jallaza");
            RequestAndRefreshList();
        }

        /// <summary>
        /// Worked example: error 5 logs errMsg, then "LastWin32Error: 5, " and the mapped text, and
        /// the status shows errMsg plus the mapped text. An unmapped code such as 2 leaves the
        /// description null, so the log line ends after the comma and the status falls back to
        /// "LastWin32Error: 2".
        /// </summary>
        private void Execute(Func<RawPrinterApiResult> func, string errMsg, string okMsg)
        {
            try
            {
                RawPrinterApiResult result = func();
                if (result.Result)
                {
                    Log.UpdateStatus(okMsg);
                }
                else
                {
                    string winerrDescription = GetDescription(result.LastWin32Error);

                    string winerrstr = string.Format("LastWin32Error: {0}", result.LastWin32Error);
                    string logMessage = string.Format("{0}, {1}", winerrstr, winerrDescription);
                    string uiMessage = winerrDescription ?? winerrstr;

                    Log.Write(errMsg + ' ' + logMessage);
                    Log.UpdateStatus(errMsg + ' ' + uiMessage);
                }
            }
            catch (Exception ex)
            {
                Log.FixError(errMsg, ex);
            }
        }

        /// <summary>
        /// Maps four Win32 error codes to short Russian explanations for the user; any other code
        /// gets no description.
        /// </summary>
        static Dictionary<int, string> _win32ErrorDEscription = new Dictionary<int, string>{
            {   5   , "Доступ запрещен."            },
            {   126 , "Отсутствует файл обработчика."},
            { 1003  , "Возможно еще назначен в драйвере."   },
            { 1798  , "Отсутствует с таким именем."         }
        };

        public static string GetDescription(int win32Error)
        {
            if (_win32ErrorDEscription.ContainsKey(win32Error))
                return _win32ErrorDEscription[win32Error];
            // Null marks an unknown code; Execute relies on it to fall back to the numeric text.
            return null;
        }
    }
}
