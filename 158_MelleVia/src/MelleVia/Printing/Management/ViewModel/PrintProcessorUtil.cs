/*
 * Drives print-processor management by reading the registered processor names through the raw API
 * and passing them to the UpdateList callback. It also registers or unregisters the processor and
 * reports each outcome through the log. UpdateList must be set before any public method runs.
 * FormLoad catches failures, but the refresh after an add or remove runs outside any try.
 */
using MelleVia.Printing;
using MelleVia.Printing.Management;
using System;
using System.Collections.Generic;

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

		public Action<List<String>> UpdateList { get; set; }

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

		void RequestAndRefreshList()
		{
			var names = RawApi.GetRegisteredPrintProcessors();
			UpdateList(names);
		}

		public void AddPrinterProcessor()
		{
			Execute(
				() => RawApi.Register_Clrpprf(),
				"Неудалось добавить.", "Добавлен обработчик печати для Jallaza");

			// The list is refreshed even when registration failed.
			RequestAndRefreshList();
		}

		public void RemovePrinterProcessor()
		{
			Execute(
				() => RawApi.Unregister_Clrpprf(),
				"Неудалось удалить.", "Удален обработчик печати для Jallaza");
			RequestAndRefreshList();
		}

		void Execute(Func<RawPrinterApiResult> func, String errMsg, String okMsg)
		{
			try
			{
				var res = func();
				if (res.Result)
				{
					Log.UpdateStatus(okMsg);
				}
				else
				{
					var description = GetDescription(res.LastWin32Error);
					var resStr = String.Format("LastWin32Error: {0}", res.LastWin32Error);
					var msg = String.Format("{0}, {1}", resStr, description);
					// The log gets the code and its description. The status gets the description
					// alone, or only the code text when the table has no entry; for example, error
					// 5 shows "Доступ запрещен.".
					var shortMsg = description ?? resStr;

					Log.Write(errMsg + " " + msg);
					Log.UpdateStatus(errMsg + " " + shortMsg);
				}
			}
			catch (Exception ex)
			{
				Log.FixError(errMsg, ex);
			}
		}

		public static string GetDescription(int win32Error)
		{
			if (_win32ErrorDEscription.ContainsKey(win32Error))
				return _win32ErrorDEscription[win32Error];
			else
				return null;
		}

		static Dictionary<int, string> _win32ErrorDEscription = new Dictionary<int, string>()
		{
 { 5, "Доступ запрещен."},
 { 126, "Отсутствует файл обработчика." },
 { 1003, "Возможно еще назначен в драйвере." },
 { 1798, "Отсутствует с таким именем." },
		};
	}
}
